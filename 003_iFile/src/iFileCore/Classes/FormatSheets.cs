/*
 * Writes a title banner across the first row of a worksheet. Sheets are left untouched if their
 * upper-cased name is in the locked list, if they fail the iFile sheet check, or if their details
 * are inactive. Otherwise the sheet's extended link role URI selects a title from the taxonomy,
 * the title goes into merged cells E1:I1, and columns A to C are hidden. Two helpers scan a
 * sheet's layouts for the furthest end column and the furthest end row.
 */
using iFile.iFileCore;
using iFile.iFileCore.Classes;
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using TaxonomyLoader;
using MessageBox = System.Windows.Forms.MessageBox;

namespace iFile.iFileCore.Classes
{
    class FormatSheets
    {
        /// <summary>
        /// Every call on this instance reads the taxonomy's extended link list through this shared
        /// manager.
        /// </summary>
        TaxonomyManaging txm = new TaxonomyManaging();

        public FormatSheets()
        {
            
        }

        private string GetMaxColumn(SheetEditorBL sheetBL, SheetDetails sheetDt)
        {
            // Starts empty, so with no layouts the result stays empty; otherwise the EndCol that
            // Asc() ranks highest is kept.
            string maxCol = string.Empty;
            foreach (LayoutDetails lyDt in sheetDt.Layouts)
            {
                if(maxCol.Asc() < lyDt.EndCol.Asc())
                {
                    maxCol = lyDt.EndCol;
                }
            }

            return maxCol;
        }

        private int GetMaxRow(SheetEditorBL sheetBL, SheetDetails sheetDt)
        {
            // With no layouts this stays 0; layouts ending at rows 12 and 40 give 40.
            int maxRow = 0;
            foreach (LayoutDetails lyDt in sheetDt.Layouts)
            {
                if (maxRow < lyDt.EndRow)
                {
                    maxRow = lyDt.EndRow;
                }
            }
            return maxRow;
        }

        public void WriteTitleForAllSheets(Worksheet ws)
        {
            Range rg = null;
            List<TaxonomyManaging.ExtendedLink> lstExtLinks = txm.GetExtendedLinks("");
            if (CommonData._LOCKEDSHEETNAMES.Contains(ws.Name.ToUpper()))
            { //do nothing
            }
            else
            {
                if (SheetEditorBL.IsiFileSheet(ws.Name))
                {
                    SheetEditorBL sheetBL = new SheetEditorBL();
                    SheetDetails shtDt = sheetBL.GetSheetDetails(ws.Name, false, false);

                    if (shtDt.IsActive)
                    {
                        string extLinkName = shtDt.ExtendedLink;
                        // Takes the first link whose RoleUri equals the sheet's ExtendedLink.
                        TaxonomyManaging.ExtendedLink extLink = lstExtLinks.Find(
                          delegate (TaxonomyManaging.ExtendedLink p)
                          { return p.RoleUri == extLinkName; }
                        );
                        rg = ws.Range["E1", "I1"];

                        ws.Range["G1", "I1"].ColumnWidth = 22;
                        rg.EntireRow.RowHeight = 25;
                        rg.Merge(true);
                        // Drops everything up to the first "]", so "[A] Balance" becomes "
                        // Balance"; with no "]" IndexOf gives -1, plus one is 0, and the whole
                        // title is kept.
                        rg.Value2 = extLink.Title.Substring(extLink.Title.IndexOf("]") + 1);
                        rg.Font.ColorIndex = ExcelColor2003.White;
                        rg.Font.Size = 14;
                        rg.Interior.ColorIndex = 45;
                        ws.Range["A1", "C1"].EntireColumn.Select();
                        ws.Range["A1", "C1"].EntireColumn.Hidden = true;
                    }
                }
            }
        }
    }
}
