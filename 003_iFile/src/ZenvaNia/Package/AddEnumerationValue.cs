using System;
using System.Collections.Generic;
using Microsoft.Office.Interop.Excel;
using iFile.Classes;

namespace ZenvaNia.Package
{
    /// <summary>
    /// Drop-down list for a cell: enumeration values, YES/NO, or master-data codes. The picked
    /// value is written to the cell; when the dialog picks a currency for a table
    /// (isCurrency), it is handed back in CommonData.CurrencyName instead.
    /// </summary>
    public class AddEnumerationValue : ListPickForm
    {
        private string column;
        private int row;
        private bool isCurrency;

        public AddEnumerationValue(string col, int row, LayoutDetails lytDet, bool isdomain, string elHref, string domainCode, List<string> values, bool isCurrency, bool isMasterData)
        {
            this.column = col;
            this.row = row;
            this.isCurrency = isCurrency;
            foreach (string value in values)
                this.lbxItems.Items.Add(value);
            this.Text = isCurrency ? "Select Currency" : "Select Value";
        }

        protected override void OnPick(int index)
        {
            string value = this.lbxItems.Items[index].ToString();
            if (this.isCurrency)
            {
                CommonData.CurrencyName = value;
            }
            else
            {
                Worksheet ws = CommonData._WORKBOOK.ActiveSheet as Worksheet;
                ws.get_Range(this.column + this.row, Type.Missing).Value2 = value;
            }
        }
    }
}
