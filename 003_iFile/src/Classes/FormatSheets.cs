/*
 * Applies formatting and checks to the sheets of the workbook held in CommonData._WORKBOOK. Each
 * method walks every sheet and skips those whose upper-cased name is in _LOCKEDSHEETNAMES or that
 * SheetEditorBL does not treat as an iFile sheet. For the rest it loads SheetDetails and works
 * through its layouts. The cycle check compares primary placeholder cells with the parts of the
 * layout's "::"-separated href and shows the collected messages. OpenAsFormatting switches column
 * visibility, font colour and shrink-to-fit by project mode between an unlock and a final lock or
 * unlock. WriteTitleForAllSheets writes a merged title band taken from taxonomy extended links.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Microsoft.Office.Interop.Excel;
using TaxonomyLoader;
using System.Text.RegularExpressions;
using iFile.Package;
using Placeholder = iFile.iFileCore.Classes.Placeholder;
using iFile.XML;
using ExcelColor2003 = iFile.iFileCore.Classes.ExcelColor2003;


namespace iFile.Classes
{
    class FormatSheets
    {
        /// <summary>
        /// Only the instance method WriteTitleForAllSheets uses this field; the static methods
        /// cannot reach it.
        /// </summary>
        TaxonomyManaging txm = new TaxonomyManaging();

        /// <summary>
        /// Cycles the primary element check.
        /// </summary>
        public static void CyclicPrimaryElementCheck()
        {
            // Collects one message line per matching cell; it stays empty when nothing matches.
            string pEl = "";
            foreach (Worksheet ws in CommonData._WORKBOOK.Sheets)
            {
                if (CommonData._LOCKEDSHEETNAMES.Contains(ws.Name.ToUpper())) continue;
                if (!SheetEditorBL.IsiFileSheet(ws.Name)) continue;
                // Each checked sheet is made visible as a side effect, so hidden iFile sheets
                // remain visible after the check.
                ws.Visible = Microsoft.Office.Interop.Excel.XlSheetVisibility.xlSheetVisible;

                SheetEditorBL objEditor = new SheetEditorBL();
                SheetDetails sd = objEditor.GetSheetDetails(ws.Name, true, true);
                for (int i = 0; i < sd.Layouts.Count; i++)
                {
                    LayoutDetails ld = sd.Layouts[i];
                    string lPrCol = ld.GetLeftPrimaryCol();
                    int tPrRw = ld.GetTopPrimaryRow();
                    string absPrHrf = ld.LayoutAbsPrHref;

                    // The pattern has no regex metacharacters, so the split is a literal one:
                    // "a::b::c" becomes ["a","b","c"].
                    List<string> cycleCheckArr = (Regex.Split(absPrHrf, "::")).ToList<string>();
                    Placeholder plhPr = ld.GetPrecedencePlaceholder("#PRIM#");

                    // A vertical placeholder is scanned down its rows in the left primary column,
                    // and a horizontal one across its columns (through Asc and Chr) in the top
                    // primary row.
                    if (ld.IsPlaceholderVertical(plhPr))
                    {
                        for (int j = plhPr.StartRow; j <= plhPr.EndRow; j++)
                        {
                            // Blank cells are skipped, and List.Contains uses ordinal string
                            // equality, so a cell counts only when it exactly matches, case
                            // included, one of the href parts.
                            string pData = ws.get_Range(lPrCol + j).Value2.ToNullString();
                            if (pData != null && pData != "")
                            {
                                if (cycleCheckArr.Contains(pData))
                                {
                                    pEl = pEl + "Error>> Primary Element Cycle Error at [" + ws.Name + ":" + plhPr.StartCol + j + "] for element " + pData + Environment.NewLine;
                                }

                            }
                        }
                    }
                    else if (ld.IsPlaceholderHorizontal(plhPr))
                    {
                        for (int j = plhPr.StartCol.Asc(); j <= plhPr.EndCol.Asc(); j++)
                        {
                            string pData = ws.get_Range(j.Chr() + tPrRw).Value2.ToNullString();
                            if (pData != null && pData != "")
                            {
                                if (cycleCheckArr.Contains(pData))
                                {
                                    // For example, a sheet named Sheet1 with column F, row 5 and
                                    // element x gives "Error>> Primary Element Cycle Error at
                                    // [Sheet1:F5] for element x".
                                    pEl = pEl + "Error>> Primary Element Cycle Error at [" + ws.Name + ":" + j.Chr() + tPrRw + "] for element " + pData + Environment.NewLine;
                                }

                            }
                        }
                    }


                }
            }
            // The window opens even when pEl is empty, that is, when no cycle was found.
            ErrorWindow ew = new ErrorWindow(pEl);
            ew.Show();
        }
       
        /// <summary>
        /// Opens the formatting.
        /// </summary>
        /// <param name="projMode">The project mode.</param>
        public static void OpenAsFormatting(string projMode)
        {
            // Unlock all sheets
            Startup sob = new Startup();
            // Sheets are unlocked before any column or format change. At the end they are locked
            // again in non-project mode or unlocked again in project mode.
            sob.UnlockAllSheets("");

            foreach (Worksheet ws in CommonData._WORKBOOK.Sheets)
            {
                if (CommonData._LOCKEDSHEETNAMES.Contains(ws.Name.ToUpper())) continue;
                if (!SheetEditorBL.IsiFileSheet(ws.Name)) continue;
                // Visible sheets are selected. Hidden ones are made visible and selected only in
                // project mode; otherwise they are skipped entirely and keep their formatting.
                if (ws.Visible == Microsoft.Office.Interop.Excel.XlSheetVisibility.xlSheetVisible) ws.Select();
                else
                {
                    if (projMode == ProjectModeKeys.Project)
                    {
                        ws.Visible = Microsoft.Office.Interop.Excel.XlSheetVisibility.xlSheetVisible;
                        ws.Select();
                    }
                    else continue;
                }
                try
                {
                    // The empty catch below swallows failures from the column operations, so the
                    // sheet still gets its layout formatting.
                    if (projMode == ProjectModeKeys.Project)
                    {
                        // UnHiding the columns (C,B and A)
                        ws.get_Range("C1").Select();
                        (CommonData._WORKBOOK.Application.Selection as Range).EntireColumn.Hidden = false;
                        // In project mode columns C, B and A are each selected and then unhidden
                        // one at a time.
                        ws.get_Range("B1").Select();
                        ws.get_Range("B1").EntireColumn.Hidden = false;
                        ws.get_Range("A1").Select();
                        ws.get_Range("A1").EntireColumn.Hidden = false;
                    }
                    else
                    {
                        // In any other mode columns A to C are hidden together as one range.
                        ws.get_Range("A1", "C1").EntireColumn.Select();
                        ws.get_Range("A1", "C1").EntireColumn.Hidden = true;
                    }
                }
                catch { }

                SheetEditorBL objEditor = new SheetEditorBL();
                SheetDetails sd = objEditor.GetSheetDetails(ws.Name, true, true);

                // Each layout gets the same two settings on four ranges: start column to reference
                // column over the actual rows; start column to actual end column down to the
                // reference row; the rows below EndRow; and the columns past EndCol.
                for (int i = 0; i < sd.Layouts.Count; i++)
                {
                    LayoutDetails ld = sd.Layouts[i];

                    Range rg = ws.get_Range(ld.GetActualStartCol() + ld.GetActualStartRow(), ld.GetReferenceCol() + ld.GetActualEndRow());
                    if (projMode == ProjectModeKeys.Project)
                    {
                        rg.Font.ColorIndex = 1;
                        rg.ShrinkToFit = false;
                    }
                    else
                    {
                        rg.Font.ColorIndex = 2;
                        rg.ShrinkToFit = true;
                    }
                    rg = ws.get_Range(ld.GetActualStartCol() + ld.GetActualStartRow(), ld.GetActualEndCol() + ld.GetReferenceRow());
                    if (projMode == ProjectModeKeys.Project)
                    {
                        rg.Font.ColorIndex = 1;
                        rg.ShrinkToFit = false;
                    }
                    else
                    {
                        rg.Font.ColorIndex = 2;
                        rg.ShrinkToFit = true;
                    }
                    // The third range starts one row after the layout's EndRow, so an EndRow of 20
                    // gives a range beginning at row 21.
                    rg = ws.get_Range(ld.GetActualStartCol() + (ld.EndRow + 1), ld.GetActualEndCol() + ld.GetActualEndRow());
                    if (projMode == ProjectModeKeys.Project)
                    {
                        rg.Font.ColorIndex = 1;
                        rg.ShrinkToFit = false;
                    }
                    else
                    {
                        rg.Font.ColorIndex = 2;
                        rg.ShrinkToFit = true;
                    }
                    rg = ws.get_Range((ld.EndCol.Asc() + 1).Chr() + ld.GetActualStartRow(), ld.GetActualEndCol() + ld.GetActualEndRow());
                    if (projMode == ProjectModeKeys.Project)
                    {
                        rg.Font.ColorIndex = 1;
                        rg.ShrinkToFit = false;
                    }
                    else
                    {
                        rg.Font.ColorIndex = 2;
                        rg.ShrinkToFit = true;
                    }

                }
            }
            // Both branches show the formula bar, so only the final lock state depends on
            // projMode.
            if (projMode == ProjectModeKeys.Project)
            {
                CommonData._WORKBOOK.Application.DisplayFormulaBar = true;
                // Unlock all sheets
                sob.UnlockAllSheets("");
            }
            else
            {
                CommonData._WORKBOOK.Application.DisplayFormulaBar = true;
                sob.LockAllSheets("");
            }
        }

        /// <summary>
        /// Writes the title for all sheets.
        /// </summary>
        public void WriteTitleForAllSheets(List<SheetTablesSheet> shtXml)
        {
            Range rng = null;
            // The extended links are fetched once before the loop and searched per sheet by role
            // URI.
            List<TaxonomyManaging.ExtendedLink> tempList1 = txm.GetExtendedLinks("");
            foreach (Worksheet ws in CommonData._WORKBOOK.Sheets)
            {
                if (CommonData._LOCKEDSHEETNAMES.Contains(ws.Name.ToUpper())) continue;
                if (!SheetEditorBL.IsiFileSheet(ws.Name)) continue;
                // A null shtXml means every qualifying sheet is titled; otherwise only sheets
                // whose name appears as a SheetName in the list are titled.
                if (shtXml != null && shtXml.Find(p => p.SheetName == ws.Name) == null) continue;
                SheetEditorBL objEditor = new SheetEditorBL();
                SheetDetails sd = objEditor.GetSheetDetails(ws.Name, true, true);
                // Inactive sheets get no title.
                if (!sd.IsActive) continue;
                string extLinkName = sd.ExtendedLink;
                // If no extended link has a matching role URI, el1 is null and the sheet is
                // skipped.
                TaxonomyManaging.ExtendedLink el1 = tempList1.Find(p => p.RoleUri == extLinkName);
                if (el1 == null) continue;
                // D1:H1 is merged across with Merge(true) into a title band 28 points high,
                // holding the extended link's title in white 14-point text on interior colour
                // index 49.
                rng = ws.get_Range("D1", "H1");
                rng.EntireRow.RowHeight = 28;
                rng.Merge(true);
                rng.Value2 = el1.Title;
                rng.Font.ColorIndex = ExcelColor2003.White;
                rng.Font.Size = 14;
                rng.Interior.ColorIndex = 49;

                // Hide all unwanted columns i.e. A,B and C
                ws.Select();
                // The sheet is selected first because Excel's Range.Select works only on the
                // active sheet. Columns A to C are then hidden.
                ws.get_Range("A1", "C1").EntireColumn.Select();
                ws.get_Range("A1", "C1").EntireColumn.Hidden = true;
            }
        }
    }
}
