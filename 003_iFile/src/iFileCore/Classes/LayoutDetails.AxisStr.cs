using System;
using System.Text;
using Microsoft.Office.Interop.Excel;

namespace iFile.iFileCore.Classes
{
    public partial class LayoutDetails
    {
        /// <summary>
        /// The layout's column axis as its header shows it: for each table column "@@C" (a consolidated column) or "@@S"
        /// (a company column, GroupCompanyEditor.IsCompanyPresentInColumn), then for a column holding its own period
        /// "d" and its start and end dates as "start@end" with "/" written "-": "@@Cd01-01-2023@31-12-2023@@C".
        /// LayoutEditorBL sets it from the sheet (ReadAxisStr) each time it reads the layout.
        /// </summary>
        public string AxisStr { get; set; }

        /// <summary>
        /// Table columns are those with no tag in the reference row before "#TABLE#"; their dates are in the #STDT#
        /// row and the row below it, as CustomDateEditor reads them.
        /// </summary>
        internal void ReadAxisStr(Worksheet ws)
        {
            StringBuilder axis = new StringBuilder();
            int dateRow = 0;
            for (int r = StartRow; r <= EndRow && dateRow == 0; r++)
                if (Convert.ToString(ws.Range[GetReferenceCol() + r].Value2) == "#STDT#") dateRow = r;
            for (int c = StartCol.Asc(); c <= EndCol.Asc(); c++)
            {
                string tag = Convert.ToString(ws.Range[c.Chr() + GetReferenceRow()].Value2);
                if (tag == "#TABLE#") break;
                if (!string.IsNullOrEmpty(tag)) continue;
                axis.Append(GroupCompanyEditor.IsCompanyPresentInColumn(this, c.Chr(), ws) ? "@@S" : "@@C");
                string stDate = dateRow == 0 ? null : Convert.ToString(ws.Range[c.Chr() + dateRow].Value2);
                string endDate = dateRow == 0 ? null : Convert.ToString(ws.Range[c.Chr() + (dateRow + 1)].Value2);
                if (!string.IsNullOrEmpty(stDate) && !string.IsNullOrEmpty(endDate))
                    axis.Append("d" + stDate.Replace("/", "-") + "@" + endDate.Replace("/", "-"));
            }
            AxisStr = axis.ToString();
        }
    }
}
