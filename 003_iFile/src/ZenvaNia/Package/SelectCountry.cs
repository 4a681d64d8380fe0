using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using iFile.Classes;
using iFile.Package;

namespace ZenvaNia.Package
{
    /// <summary>
    /// "Add Country": each country of the country master list has its own block of rows
    /// (RowStart to RowEnd) in the layout, hidden until the country is added. The dialog offers
    /// the countries not yet shown and shows the picked one's rows.
    /// </summary>
    public class SelectCountry : ListPickForm
    {
        private Worksheet ws;
        private List<CountryLabel> hiddenCountries = new List<CountryLabel>();

        public SelectCountry()
        {
            this.Text = "Add Country";
        }

        /// <summary>
        /// Fills the list for the layout at the active cell. False, with a message, when the cell
        /// is in no layout, the master list is missing or every country is already shown.
        /// </summary>
        public bool frmSelCountryLoad()
        {
            LayoutDetails lytDet = GetLayoutAtActiveCell(out ws);
            if (lytDet == null) return false;
            List<CountryLabel> countryList = null;
            List<string> shownCountries = new AddDeleteRow().GetExistingCountryLabelsFromLayout(lytDet, ref ws, ref countryList);
            if (countryList == null) return false;
            foreach (CountryLabel country in countryList)
            {
                if (shownCountries == null || !shownCountries.Contains(country.Label))
                {
                    hiddenCountries.Add(country);
                    this.lbxItems.Items.Add(country.Label);
                }
            }
            if (hiddenCountries.Count == 0)
            {
                MessageBox.Show("All countries are already added.", "BRADENO iFile");
                return false;
            }
            return true;
        }

        /// <summary>
        /// The layout at the active cell of the active sheet (handed back in ws); null, with a
        /// message, when the cell is in no layout.
        /// </summary>
        internal static LayoutDetails GetLayoutAtActiveCell(out Worksheet ws)
        {
            ws = CommonData._WORKBOOK.ActiveSheet as Worksheet;
            string col = CommonData._WORKBOOK.Application.ActiveCell.Column.Chr();
            int row = CommonData._WORKBOOK.Application.ActiveCell.Row;
            LayoutEditorBL lytBl = new LayoutEditorBL();
            List<LayoutDetails> lytList = lytBl.GetLayoutDetailsFromSheet(ws.Name, true);
            LayoutDetails lytDet = lytBl.GetLayoutForCell(col, row, ref lytList);
            if (lytDet == null)
                MessageBox.Show("Please select a valid Layout", "BRADENO iFile");
            return lytDet;
        }

        protected override void OnPick(int index)
        {
            CountryLabel country = hiddenCountries[index];
            ws.get_Range("A" + country.RowStart, "A" + country.RowEnd).EntireRow.Hidden = false;
        }
    }
}
