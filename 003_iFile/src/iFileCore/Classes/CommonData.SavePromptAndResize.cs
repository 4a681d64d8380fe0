using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;

namespace iFile.iFileCore.Classes
{
    partial class CommonData
    {
        /// <summary>
        /// Set to false while the Content Page is rewritten, so group navigation does not relock
        /// the sheets.
        /// </summary>
        public static bool _UnlockOnClickGroupNavigation;

        /// <summary>
        /// The sheet last viewed in each workbook, keyed by workbook name.
        /// </summary>
        public static Dictionary<string, string> _RecentViewedSheets = new Dictionary<string, string>();

        /// <summary>
        /// Records wsName as the sheet last viewed in the workbook wbName.
        /// </summary>
        public static void SheetManage_UpdateRecentViewedSheet(string wbName, string wsName)
        {
            _RecentViewedSheets[wbName] = wsName;
        }

        /// <summary>
        /// A workbook made from the template (or not yet on disk) is saved under a name the user
        /// picks; the proposed name comes from the filing information. _IsPromptOpen stays set
        /// while the dialog is open, so BeforeSave lets this save through.
        /// </summary>
        public static void PromptForSaveExcelTemplate()
        {
            _IsPromptOpen = true;
            try
            {
                bool isExcel2003 = _WORKBOOK.Application.Version.Contains("11.0");
                SaveFileDialog saveFileDialog = new SaveFileDialog();
                saveFileDialog.Title = "Save workbook";
                saveFileDialog.Filter = isExcel2003 ? "Excel Workbook(*.xls)|*.xls" : "Excel Workbook(*.xlsx)|*.xlsx";
                saveFileDialog.FileName = _PROJECTCONFIG.IsAnnexture ? GetAnnexureFileNameForSave() : GetExcelFileNameForSave();

                if (saveFileDialog.ShowDialog() == DialogResult.OK && saveFileDialog.FileName != string.Empty)
                {
                    object fileFormat = isExcel2003 ? (object)XlFileFormat.xlWorkbookNormal : Type.Missing;
                    _WORKBOOK.SaveAs(saveFileDialog.FileName, fileFormat, Type.Missing, Type.Missing, Type.Missing, Type.Missing, XlSaveAsAccessMode.xlExclusive, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                }
            }
            finally
            {
                _IsPromptOpen = false;
            }
        }

        /// <summary>
        /// For each table of the sheet, shows the columns right of the table that hold link data
        /// (the first and second link columns) or instructions (the third), and all but hides the
        /// empty link columns, unless another table on the sheet reaches into them.
        /// </summary>
        public static void ResizeTablePlaceholdersWithLinkDataInstructions(SheetDetails shtDet, Worksheet curWs)
        {
            int maxEndCol = 0;
            foreach (LayoutDetails lyt in shtDet.Layouts)
            {
                if (lyt.TablePlaceholder != null && !string.IsNullOrEmpty(lyt.TablePlaceholder.EndCol))
                {
                    maxEndCol = Math.Max(maxEndCol, lyt.TablePlaceholder.EndCol.Asc());
                }
            }

            foreach (LayoutDetails lyt in shtDet.Layouts)
            {
                if (lyt.TablePlaceholder == null || string.IsNullOrEmpty(lyt.TablePlaceholder.EndCol))
                {
                    continue;
                }
                string endCol = lyt.TablePlaceholder.EndCol;
                int lastRow = lyt.TablePlaceholder.EndRow;
                bool hasLinkData = ColumnHasData(curWs, (endCol.Asc() + 1).Chr(), lastRow);
                bool hasLinkData1 = ColumnHasData(curWs, (endCol.Asc() + 2).Chr(), lastRow);
                bool hasInstrData = ColumnHasData(curWs, (endCol.Asc() + 3).Chr(), lastRow);
                ResizeTablePlaceholderEndColumns(curWs, endCol, hasLinkData, hasLinkData1, hasInstrData, maxEndCol);
            }
        }

        /// <summary>
        /// True when any cell of the column from row 1 to lastRow holds a value.
        /// </summary>
        private static bool ColumnHasData(Worksheet curWs, string col, int lastRow)
        {
            for (int row = 1; row <= lastRow; row++)
            {
                if (!string.IsNullOrEmpty(Convert.ToString(curWs.Range[col + row].Value2)))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
