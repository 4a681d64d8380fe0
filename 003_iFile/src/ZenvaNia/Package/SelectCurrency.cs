using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using iFile.Classes;
using iFile.Package;

namespace ZenvaNia.Package
{
    /// <summary>
    /// "Add Currency": each currency of the currency master list has its own column in the
    /// layout, hidden until the currency is added. The dialog offers the currencies whose column
    /// is hidden and shows the picked one's column.
    /// </summary>
    public class SelectCurrency : ListPickForm
    {
        private Worksheet ws;
        private List<CurrencyLabel> hiddenCurrencies = new List<CurrencyLabel>();

        public SelectCurrency()
        {
            this.Text = "Add Currency";
        }

        /// <summary>
        /// Fills the list for the layout at the active cell. False, with a message, when the cell
        /// is in no layout, the master list is missing or every currency is already shown.
        /// </summary>
        public bool frmSelCurrLoad()
        {
            LayoutDetails lytDet = SelectCountry.GetLayoutAtActiveCell(out ws);
            if (lytDet == null) return false;
            List<CurrencyLabel> currList = null;
            new AddDeleteRow().GetExistingCurrencyLabelsFromLayout(lytDet, ref ws, ref currList);
            if (currList == null) return false;
            foreach (CurrencyLabel curr in currList)
            {
                if ((bool)ws.get_Range(curr.ColumnName + curr.RowNo, Type.Missing).EntireColumn.Hidden)
                {
                    hiddenCurrencies.Add(curr);
                    this.lbxItems.Items.Add(curr.Label);
                }
            }
            if (hiddenCurrencies.Count == 0)
            {
                MessageBox.Show("All currencies are already added.", "BRADENO iFile");
                return false;
            }
            return true;
        }

        protected override void OnPick(int index)
        {
            CurrencyLabel curr = hiddenCurrencies[index];
            ws.get_Range(curr.ColumnName + curr.RowNo, Type.Missing).EntireColumn.Hidden = false;
        }
    }
}
