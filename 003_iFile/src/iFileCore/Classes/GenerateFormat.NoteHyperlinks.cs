/*
 * Adjusts number formats and manages note hyperlinks and button images on Excel worksheets through
 * the Interop API. DecDecimal trims one decimal place from the number formats of a selected block
 * on the active sheet, unlocking all sheets before the edit and locking them after. AddNotes walks
 * link items and, when one of an item's role URIs equals the sheet's extended link, puts
 * cross-reference hyperlinks either in the two columns right of each layout's table or in the
 * fixed cells G3 and H3. DeleteNotes clears the same column blocks and cells. CreateToolBoxImage
 * and CreateHelpImage place a clickable image near the top of a sheet and return its right edge.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Excel = Microsoft.Office.Interop.Excel;

namespace iFile.iFileCore.Classes
{
    partial class GenerateFormat
    {

        /// <summary>
        /// Lowers the decimal count of each cell in selRange whose format begins with "#" or ends
        /// with "%" and contains a point; other cells keep their format.
        /// </summary>
        public void DecDecimal(Excel.Range selRange)
        {
            Excel.Worksheet WS = (Excel.Worksheet)CommonData._WORKBOOK.ActiveSheet;
            // All sheets are unlocked so NumberFormat can be written, and they are locked again at
            // the end of the method.
            Startup.UnlockAllSheets(WS.Name);

            // These are exclusive end bounds: a selection starting at row 5 with 3 rows gives 8,
            // so rows 5, 6 and 7 are visited.
            int NoOfRows = selRange.Rows.Count + selRange.Row;
            int NoOfCols = selRange.Columns.Count + selRange.Column;

            // A selection whose end passes 10000 rows or columns, such as a whole-column
            // selection, is skipped as a whole and no format changes.
            if (NoOfRows <= 10000 && NoOfCols <= 10000)
            {
                for (int RowCnt = selRange.Row; RowCnt < NoOfRows; RowCnt++)
                {
                    for (int ColCnt = selRange.Column; ColCnt < NoOfCols; ColCnt++)
                    {
                        // Each cell is addressed as text built from Chr of the column number
                        // followed by the row number, and its format is read on its own.
                        String fullString = ExtensionMethods.Chr(ColCnt) + RowCnt;
                        string formatStr = WS.get_Range(fullString).NumberFormat;

                        // Formats without a point have no decimals to remove and are left alone;
                        // null is tested before the string checks.
                        if (formatStr != null && (formatStr.StartsWith("#") || formatStr.EndsWith("%")) && formatStr.Contains("."))
                        {
                            bool percent = false;
                            if (formatStr.EndsWith("%"))
                            {
                                // The percent sign is taken off first so the pattern works on the
                                // digits only, then added back below.
                                formatStr = formatStr.Substring(0, formatStr.Length - 1);
                                percent = true;
                            }
                            // In each section of the format, the count of decimals decides how
                            // much to cut. With exactly one decimal, both the digit and the point
                            // are removed, so "#,##0.0" becomes "#,##0". Otherwise only the last
                            // decimal goes, so "#,##0.00" becomes "#,##0.0".
                            formatStr = System.Text.RegularExpressions.Regex.Replace(formatStr, @"\.0+", m => m.Value.Length == 2 ? "" : m.Value.Substring(0, m.Value.Length - 1));
                            // Trace: "0.00%" becomes "0.00", then "0.0", then "0.0%"; "0.0%"
                            // becomes "0.0", then "0", then "0%".
                            if (percent)
                            {
                                formatStr = formatStr + "%";
                            }
                            WS.get_Range(fullString).NumberFormat = formatStr;
                        }

                    }
                }                    
            }
            Startup.LockAllSheets(WS.Name);

        }

        /// <summary>
        /// For each item, the first of its three role URIs that equals the sheet's ExtendedLink
        /// picks the branch, since the tests are chained with else-if. Nothing is done when
        /// linkData is null.
        /// </summary>
        public void AddNotes(Excel.Worksheet ws, SheetDetails shtDet, Links linkData)
        {
            string sheetLink = TableXml.GetExtLinkFromSheetName(ws.Name);
            string shtExtLink = shtDet.ExtendedLink;
            List<string> colsToSet = new List<string>();
            
            if (linkData != null)
            {
                foreach (LinksLink linkElemData in linkData.Items)
                {
                    #region Footnote Hyperlinks
                    // Here the sheet holds the item's element: rows are matched against ElementId,
                    // and links point to the textblock and detail notes.
                    if (linkElemData.ElementExtLinkRoleUri == shtExtLink)
                    {
                        for (int l = 0; l < shtDet.Layouts.Count; l++)
                        {
                            LayoutDetails layout = shtDet.Layouts[l];
                            foreach (Placeholder ph in layout.Placeholders)
                            {
                                // Only the first vertical placeholder with the primary statements
                                // ID in each layout is used; the break below ends the search once
                                // it is handled.
                                if (layout.IsPlaceholderVertical(ph) && ph.PlaceholderId == TextData.PrimaryStatementsPlaceholderID)
                                {
                                    string leftPrimaryCol = layout.GetLeftPrimaryCol();
                                    for (int r = layout.TablePlaceholder.StartRow; r <= layout.TablePlaceholder.EndRow; r++)
                                    {
                                        if (ws.Range[leftPrimaryCol + r].Value2 == linkElemData.ElementId)
                                        {
                                            string l1 = layout.TablePlaceholder.EndCol;
                                            // The links go in the two columns just after the
                                            // table's EndCol, found by adding 1 and 2 to Asc of
                                            // EndCol and turning the result back with Chr.
                                            string l2 = ExtensionMethods.Chr(ExtensionMethods.Asc(l1) + 1);
                                            string l3 = ExtensionMethods.Chr(ExtensionMethods.Asc(l1) + 2);
                                            if (!string.IsNullOrEmpty(linkElemData.TextBlockHref))
                                            {
                                                // Hyperlinks.Add takes the anchor cell, an empty
                                                // address and sub-address, then the screen tip and
                                                // display text, both set to the note anchor text.
                                                ws.Hyperlinks.Add(ws.Range[l2 + r], string.Empty, string.Empty, TextData.TextblockNoteAnchor, TextData.TextblockNoteAnchor);
                                            }
                                            if (!string.IsNullOrEmpty(linkElemData.DetailExtLinkRoleUri))
                                            {
                                                ws.Hyperlinks.Add(ws.Range[l3 + r], string.Empty, string.Empty, TextData.DetailNoteAnchor, TextData.DetailNoteAnchor);
                                            }   
                                            // Both columns are recorded even when neither link was
                                            // added, so they are still widened at the end.
                                            colsToSet.Add(l2);
                                            colsToSet.Add(l3);
                                        }
                                    }
                                    break;
                                }
                            }
                        }
                    }
                    #endregion
                    #region TextBlock Hyperlinks
                    else if (linkElemData.TextBlockExtLinkRoleUri == shtExtLink)
                    {
                        // Here the sheet is the item's textblock note: rows are matched by cell
                        // text against TextBlockHref, and links point to the primary statements
                        // and the detail note.
                        for (int l = 0; l < shtDet.Layouts.Count; l++)
                        {
                            LayoutDetails layout = shtDet.Layouts[l];
                            foreach (Placeholder ph in layout.Placeholders)
                            {
                                if (layout.IsPlaceholderVertical(ph) && ph.PlaceholderId == TextData.PrimaryStatementsPlaceholderID)
                                {
                                    string leftPrimaryCol = layout.GetLeftPrimaryCol();
                                    for (int r = layout.TablePlaceholder.StartRow; r <= layout.TablePlaceholder.EndRow; r++)
                                    {
                                        // Value2 is null-checked before ToString because an empty
                                        // cell gives null.
                                        if (ws.Range[leftPrimaryCol + r].Value2 != null && ws.Range[leftPrimaryCol + r].Value2.ToString() == linkElemData.TextBlockHref)
                                        {
                                            string l1 = layout.TablePlaceholder.EndCol;
                                            string l2 = ExtensionMethods.Chr(ExtensionMethods.Asc(l1) + 1);
                                            string l3 = ExtensionMethods.Chr(ExtensionMethods.Asc(l1) + 2);
                                            if (!string.IsNullOrEmpty(linkElemData.ElementId))
                                            {
                                                ws.Hyperlinks.Add(ws.Range[l2 + r], string.Empty, string.Empty, TextData.PrimaryStatementsAnchor, TextData.PrimaryStatementsAnchor);
                                            }
                                            if (!string.IsNullOrEmpty(linkElemData.DetailExtLinkRoleUri))
                                            {
                                                ws.Hyperlinks.Add(ws.Range[l3 + r], string.Empty, string.Empty, TextData.DetailNoteAnchor, TextData.DetailNoteAnchor);
                                            }
                                            colsToSet.Add(l2);
                                            colsToSet.Add(l3);
                                        }
                                    }
                                    break;
                                }
                            }
                        }
                    }
                    #endregion
                    #region Detail Hyperlinks
                    else if (linkElemData.DetailExtLinkRoleUri == shtExtLink)
                    {
                        // Detail sheets use the fixed cells G3 and H3 instead of table rows.
                        if (!string.IsNullOrEmpty(linkElemData.ElementId))
                        {
                            ws.Hyperlinks.Add(ws.Range["G3"], string.Empty, string.Empty, TextData.PrimaryStatementsAnchor, TextData.PrimaryStatementsAnchor);
                            colsToSet.Add("G");
                        }
                        if (!string.IsNullOrEmpty(linkElemData.TextBlockHref))
                        {
                            ws.Hyperlinks.Add(ws.Range["H3"], string.Empty, string.Empty, TextData.TextblockNoteAnchor, TextData.TextblockNoteAnchor);
                            colsToSet.Add("H");
                        }
                    }
                    #endregion
                }
                // Duplicates from several rows or items are removed so each column is widened
                // once, to 22.
                colsToSet = colsToSet.Distinct().ToList();
                foreach (string s in colsToSet)
                {
                    ws.Range[s + "1"].EntireColumn.ColumnWidth = 22;
                   
                }
            }
        }
        /// <summary>
        /// No role URI is compared here: for every item in CommonData.LinkElementData the same
        /// cells are cleared, so the result does not depend on which items exist, only on there
        /// being at least one.
        /// </summary>
        public void DeleteNotes(Excel.Worksheet ws, SheetDetails shtDet)
        {
            string sheetLink = TableXml.GetExtLinkFromSheetName(ws.Name);
            string shtExtLink = shtDet.ExtendedLink;
            List<string> colsToSet = new List<string>();

            foreach (LinksLink linkElemData in CommonData.LinkElementData.Items)
            {
                #region Footnote Hyperlinks response actions -- on hide action taken
                for (int l = 0; l < shtDet.Layouts.Count; l++)
                {
                    LayoutDetails layout = shtDet.Layouts[l];
                    foreach (Placeholder ph in layout.Placeholders)
                    {
                        if (layout.IsPlaceholderVertical(ph) && ph.PlaceholderId == TextData.PrimaryStatementsPlaceholderID)
                        {
                            string leftPrimaryCol = layout.GetLeftPrimaryCol();
                            string l1 = layout.TablePlaceholder.EndCol;
                            string l2 = ExtensionMethods.Chr(ExtensionMethods.Asc(l1) + 1);
                            string l3 = ExtensionMethods.Chr(ExtensionMethods.Asc(l1) + 2);
                            // Clears the block from column EndCol+1 at StartRow to column EndCol+2
                            // at EndRow, which covers every table-row cell AddNotes can link for
                            // this layout.
                            ws.Range[l2 + layout.TablePlaceholder.StartRow, l3 + layout.TablePlaceholder.EndRow].Clear();
                            break;
                        }
                    }
                }
                #endregion
                #region TextBlock Hyperlinks response actions -- on hide action taken
                for (int l = 0; l < shtDet.Layouts.Count; l++)
                {
                    LayoutDetails layout = shtDet.Layouts[l];
                    foreach (Placeholder ph in layout.Placeholders)
                    {
                        if (layout.IsPlaceholderVertical(ph) && ph.PlaceholderId == TextData.PrimaryStatementsPlaceholderID)
                        {
                            string leftPrimaryCol = layout.GetLeftPrimaryCol();
                            string l1 = layout.TablePlaceholder.EndCol;
                            string l2 = ExtensionMethods.Chr(ExtensionMethods.Asc(l1) + 1);
                            string l3 = ExtensionMethods.Chr(ExtensionMethods.Asc(l1) + 2);
                            // The same block as in the first region is cleared again.
                            ws.Range[l2 + layout.TablePlaceholder.StartRow, l3 + layout.TablePlaceholder.EndRow].Clear();
                            break;
                        }
                    }
                }
                #endregion
                #region Detail Hyperlinks response actions -- on hide action taken
                // G3 and H3, both of which AddNotes can set, are cleared here.
                ws.Range["G3"].Clear();
                ws.Range["H3"].Clear();
                #endregion
                colsToSet = colsToSet.Distinct().ToList();
                foreach (string s in colsToSet)
                {
                    ws.Range[s + "1"].EntireColumn.ColumnWidth = 22;

                }
            }
        }
        /// <summary>
        /// Puts the toolbox image at an offset of 10 from margin horizontally and at 10 vertically,
        /// and returns the position of its right edge.
        /// </summary>
        public int CreateToolBoxImage(Excel.Worksheet ws, int margin, bool forEnglish)
        {
            //  get files path

            

                int imgWidthRightBorder = 0;
                int XLocation = margin + 10;
                int YLocation = 10;
                
                string btnPath = string.Empty;
                // Either value of forEnglish yields Images\Toolbox.png under
                // CommonData.iFileFolder.
                if (!forEnglish)
                    btnPath = CommonData.iFileFolder + @"\Images\Toolbox.png"; 
                else 
                    btnPath = CommonData.iFileFolder + @"\Images\Toolbox.png";
                 
                // The image is named ToolboxBtn and wired to CmdToolBoxBtn_Click; the numbers 33
                // and 42 go straight to AddControlToWorksheet.
                AddControlToWorksheet(btnPath, "ToolboxBtn", XLocation, YLocation, 33, 42, ws, CmdToolBoxBtn_Click);
                
                // Example: margin 0 gives XLocation 10 and a return value of 10 plus
                // ToolboxImgWidth, converted to int.
                imgWidthRightBorder = Convert.ToInt32(XLocation + ToolboxImgWidth);
            

                return imgWidthRightBorder;



        }


        /// <summary>
        /// Same placement as CreateToolBoxImage, with help.png, the name HelpBtn and the handler
        /// CmdHelpBtn_Click.
        /// </summary>
        public int CreateHelpImage(Excel.Worksheet ws, int margin, bool forEnglish)
        {
            //  get files path



            int imgWidthRightBorder = 0;
            int XLocation = margin + 10;
            int YLocation = 10;

            string btnPath = string.Empty;
            if (!forEnglish)
                btnPath = CommonData.iFileFolder + @"\Images\help.png";
            else
                btnPath = CommonData.iFileFolder + @"\Images\help.png";

            AddControlToWorksheet(btnPath, "HelpBtn", XLocation, YLocation, 33, 42, ws, CmdHelpBtn_Click);

            // The right edge is computed from ToolboxImgWidth, as for the toolbox image.
            imgWidthRightBorder = Convert.ToInt32(XLocation + ToolboxImgWidth);


            return imgWidthRightBorder;



        }


    }
}
