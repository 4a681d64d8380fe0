/*
 * Reads and writes user-defined labels for the primary and domain elements of each layout on a
 * worksheet. A layout's labels come either from label placeholder cells on the sheet itself or
 * from a block of tag/label pairs kept in columns D and E of the "MAINSHEET" worksheet. Each block
 * is laid out as a #LBLSTART# row, the layout ID row, the pairs, and a #LBLEND# row, and #LEND#
 * marks the row after the last block. SetUserLabelsInBackEnd writes a block and
 * GetHiddenUserLabelInfo reads one back. The GetLyt... methods turn sheet cells and stored pairs
 * into element lists for one layout, and the GetUserDef... methods merge those lists over all
 * layouts of a sheet. Create and CallCreateMultiple gather the labels of many sheets into two
 * shared lists, HTML-encoding each label as it is added and retrying sheets that throw.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using iFile.iFileCustom.Utility;
using Microsoft.Office.Interop.Excel;

using FilingInformation;
using System.Windows.Forms;
using System.Text.RegularExpressions;

using iFile.iFileCore.UI.Forms;
using System.Web;
using ApplicationLog = iFile.iFileCustom.Utility.ApplicationLog;
using AddUserLabel = iFile.Project.UsrLabelPlc.AddUserLabel;

#region UserLabel
namespace iFile.iFileCore.Classes
{
    /// <summary>
    /// Holds no fields, so every method works only on its arguments, the shared workbook in
    /// CommonData._WORKBOOK and its MAINSHEET worksheet.
    /// </summary>
    internal class UserLabels
    {
        /// <summary>
        /// Provides all primary labels user defined
        /// </summary>
        /// <returns></returns>
        
        public List<PrimaryElement> GetUserDefPrimLabel(Microsoft.Office.Interop.Excel.Worksheet ws)
        {
            // Gets the sheet's layouts from SheetEditorBL and concatenates the labelled primary
            // elements of each layout, in layout order.
            List<PrimaryElement> prmEles = new List<PrimaryElement>();
            LayoutEditorBL lytBS = new LayoutEditorBL();
            SheetEditorBL shtBS = new SheetEditorBL();
            SheetDetails shtDet = shtBS.GetSheetDetails(ws.Name, true, true);

            for (int i = 0; i < shtDet.Layouts.Count; i++)
            {
                List<PrimaryElement> lytUsrLbl = GetLytUserDefPrimLabel(ws, shtDet.Layouts[i]);

                if (lytUsrLbl.Count != 0)
                {
                    for (int j = 0; j < lytUsrLbl.Count; j++)
                    {
                        // Drops an element whose ElHref was already taken from an earlier layout,
                        // so the first layout to label an ElHref wins. j is stepped back after
                        // RemoveAt so the element that slides into slot j is also checked.
                        // Duplicates inside one layout's list are not removed, because the check
                        // only looks at elements already merged.
                        if (prmEles.Find(p => lytUsrLbl[j].ElHref == p.ElHref)!=null)
                        {
                            lytUsrLbl.RemoveAt(j);
                            j--;
                        }
                    }
                    prmEles.AddRange(lytUsrLbl);
                }
            }
            return prmEles;
        }

        /// <summary>
        /// Does the same merge as the overload above, but for SheetDetails the caller has already
        /// loaded.
        /// </summary>
        public List<PrimaryElement> GetUserDefPrimLabel(Microsoft.Office.Interop.Excel.Worksheet ws, SheetDetails shtDet)
        {
            List<PrimaryElement> prmEles = new List<PrimaryElement>();
            // A null SheetDetails gives an empty list rather than an exception.
            if (shtDet != null)
            {
                for (int i = 0; i < shtDet.Layouts.Count; i++)
                {
                    List<PrimaryElement> lytUsrLbl = GetLytUserDefPrimLabel(ws, shtDet.Layouts[i]);

                    if (lytUsrLbl.Count != 0)
                    {
                        for (int j = 0; j < lytUsrLbl.Count; j++)
                        {
                            if (prmEles.Find(p => lytUsrLbl[j].ElHref == p.ElHref) != null)
                            {
                                lytUsrLbl.RemoveAt(j);
                                j--;
                            }
                        }
                        prmEles.AddRange(lytUsrLbl);
                    }
                }
            }

            return prmEles;
        }

        /// <summary>
        /// Set user defined label in the hidden range in the excel
        /// </summary>
        /// <param name="ws"></param>
        /// <param name="prmEles"></param>
        /// <param name="domEles"></param>
        /// <returns></returns>
        public bool SetUserLabelsInBackEnd(Microsoft.Office.Interop.Excel.Worksheet ws, LayoutDetails lyt, List<PrimaryElement> prmEles, List<DomainElement> domEles)
        {
            // Returns false only when both lists are null. When at least one list is non-null but
            // both are empty, the method returns true at the end without touching MAINSHEET.
            if (prmEles != null || domEles != null)
            {
                if ((prmEles != null && prmEles.Count > 0) || (domEles != null && domEles.Count > 0))
                {
                    // All label blocks live in columns D:E of this sheet, whatever the worksheet
                    // ws is.
                    Microsoft.Office.Interop.Excel.Worksheet mainSheet = CommonData._WORKBOOK.Sheets["MAINSHEET"] as Microsoft.Office.Interop.Excel.Worksheet;
                    int mainSheetRow = 1;
                    bool enterNewData = false;
                    // Range.Find begins after D1 and searches column by column with whole-cell,
                    // case-sensitive matching, wrapping round the sheet. It can therefore return a
                    // match in a column other than D, or return null when the layout has no stored
                    // block.
                    Microsoft.Office.Interop.Excel.Range rangeAddRptLabelProperites = mainSheet.Cells.Find(lyt.LayoutID, mainSheet.Cells[1, 4],
                                                                                                   Microsoft.Office.Interop.Excel.XlFindLookIn.xlValues, Microsoft.Office.Interop.Excel.XlLookAt.xlWhole,
                                                                                                   Microsoft.Office.Interop.Excel.XlSearchOrder.xlByColumns, Microsoft.Office.Interop.Excel.XlSearchDirection.xlNext, true,
                                                                                                   Type.Missing, Type.Missing);
                    // Only a hit in column D (4) counts as this layout's block header. A hit
                    // elsewhere is treated as no earlier block, and the new block is simply
                    // appended.
                    if (rangeAddRptLabelProperites != null && rangeAddRptLabelProperites.Column == 4)
                    {
                        int rowValue = rangeAddRptLabelProperites.Row;
                        // Scanning starts on the row below the layout ID, where the tag/label
                        // pairs begin.
                        mainSheetRow = rowValue + 1;

                        Microsoft.Office.Interop.Excel.Range range = mainSheet.Cells.Find("#LEND#", mainSheet.Cells[1, 4],
                                                                                           Microsoft.Office.Interop.Excel.XlFindLookIn.xlValues, Microsoft.Office.Interop.Excel.XlLookAt.xlWhole,
                                                                                           Microsoft.Office.Interop.Excel.XlSearchOrder.xlByColumns, Microsoft.Office.Interop.Excel.XlSearchDirection.xlNext, true,
                                                                                           Type.Missing, Type.Missing);
                        // Row of the current #LEND# marker.
                        int oldInsrVal = range.Row;

                        // Walks down column D from the first pair row until it meets this block's
                        // #LBLEND#. The loop has no other exit, so it depends on every stored
                        // block ending with that marker.
                        do
                        {
                            // Convert.ToString turns an empty cell (null Value2) into an empty
                            // string, so empty rows just move the scan on.
                            string layoutInfo = Convert.ToString(mainSheet.Range["D" + mainSheetRow, System.Type.Missing].Value2);
                            if (layoutInfo == "#LBLEND#")
                            {
                                mainSheet.Range["D" + mainSheetRow, System.Type.Missing].Value2 = "#LEND#";
                                // The old block (#LBLSTART# row through #LBLEND#, columns D:E) is
                                // removed and the rows below shift up, so a fresh block is then
                                // written at #LEND# after every other stored block.
                                mainSheet.Range["D" + (rowValue - 1), "E" + mainSheetRow].Delete(Microsoft.Office.Interop.Excel.XlDeleteShiftDirection.xlShiftUp);
                                enterNewData = false;
                                break;
                            }
                            mainSheetRow=mainSheetRow+1;

                        } while (true);
                    }

                    // Searched again after any removal, because removing the block shifts where
                    // #LEND# sits.
                    Microsoft.Office.Interop.Excel.Range findRng = mainSheet.Cells.Find("#LEND#", mainSheet.Cells[1, 4],
                                                                                   Microsoft.Office.Interop.Excel.XlFindLookIn.xlValues, Microsoft.Office.Interop.Excel.XlLookAt.xlWhole,
                                                                                   Microsoft.Office.Interop.Excel.XlSearchOrder.xlByColumns, Microsoft.Office.Interop.Excel.XlSearchDirection.xlNext, true,
                                                                                   Type.Missing, Type.Missing);
                    // mainSheetRow now points at the #LEND# row, and the new block overwrites it,
                    // starting with #LBLSTART#.
                    mainSheetRow = findRng.Row;

                    // No earlier block for this layout (or it was removed), so a fresh one opens
                    // at #LEND# with a #LBLSTART# row and then the layout ID row. Tag/label pairs
                    // follow.
                    if (!enterNewData)
                    {
                        mainSheet.Range["D" + mainSheetRow, System.Type.Missing].Value2 = "#LBLSTART#";
                        mainSheetRow=mainSheetRow+1;
                        mainSheet.Range["D" + mainSheetRow, System.Type.Missing].Value2 = lyt.LayoutID;
                        mainSheetRow=mainSheetRow+1;
                    }

                    #region setting layout tag value
                    // Primary labels are written only when the layout has a #PRIM# placeholder and
                    // the caller passed at least one primary element.
                    Placeholder pch = lyt.Placeholders.Find(p => p.PlaceholderId == "#PRIM#");

                    if (pch != null && prmEles != null && prmEles.Count>0)
                    {
                        // The orientation of the #PRIM# placeholder decides whether the table is
                        // walked by column (horizontal) or by row (vertical).
                        if (lyt.IsPlaceholderHorizontal(pch))
                        {
                            //For Horizontal Focused Column;

                            for (int colCount = ExtensionMethods.Asc(lyt.TablePlaceholder.StartCol); colCount <= ExtensionMethods.Asc(lyt.TablePlaceholder.EndCol); colCount++)
                            {
                                // The cell on the top primary row in the current column is the tag
                                // that becomes the key in column D. GetHiddenUserLabelInfo later
                                // returns it, and GetLytUserDefPrimLabel matches it against the
                                // same cell.
                                string tagValue = Convert.ToString(ws.Range[ExtensionMethods.Chr(colCount) + lyt.GetTopPrimaryRow(), System.Type.Missing].Value2);
                                if (String.IsNullOrEmpty(tagValue)) { continue; }
                                // Finds which primary element the table column stands for, using
                                // the table's first row. A column that resolves to no element is
                                // skipped.
                                PrimaryElement prmEle = GetPlaceholderValue.GetPrimaryElementForCell(ExtensionMethods.Chr(colCount), lyt.TablePlaceholder.StartRow, ref ws, ref lyt, pch,true);
                                if (prmEle == null)
                                {
                                    continue;
                                }
                                // An element gets a row only if the caller's list has the same
                                // ElHref and LabelRole. Columns with a tag but no user label write
                                // nothing.
                                PrimaryElement prmSet = prmEles.Find(p => p.ElHref == prmEle.ElHref && p.LabelRole == prmEle.LabelRole);
                                if (prmSet != null)
                                {
                                    // The tag goes in D and the label in E, and the row counter
                                    // then moves on so the next pair lands directly below.
                                    mainSheet.Range["D" + mainSheetRow, System.Type.Missing].Value2 = tagValue;
                                    mainSheet.Range["E" + mainSheetRow, System.Type.Missing].Value2 = prmSet.UserLabel;
                                    mainSheetRow=mainSheetRow+1;
                                }
                            }

                        }
                        else
                        {
                            //For Vertical Focused Rows;
                            for (int rowCount = lyt.TablePlaceholder.StartRow; rowCount <= lyt.TablePlaceholder.EndRow; rowCount++)
                            {
                                // Vertical case: the tag comes from the left primary column of the
                                // same row, and the element is looked up at the table's start
                                // column for that row.
                                string tagValue = Convert.ToString(ws.Range[lyt.GetLeftPrimaryCol() + rowCount, System.Type.Missing].Value2);
                                if (String.IsNullOrEmpty(tagValue)) { continue; }
                                PrimaryElement prmEle = GetPlaceholderValue.GetPrimaryElementForCell(lyt.TablePlaceholder.StartCol, rowCount, ref ws, ref lyt, pch,true);
                                if (prmEle == null)
                                {
                                    continue;
                                }
                                PrimaryElement prmSet = prmEles.Find(p => p.ElHref == prmEle.ElHref && p.LabelRole == prmEle.LabelRole);
                                if (prmSet != null)
                                {
                                    mainSheet.Range["D" + mainSheetRow, System.Type.Missing].Value2 = tagValue;
                                    mainSheet.Range["E" + mainSheetRow, System.Type.Missing].Value2 = prmSet.UserLabel;
                                    mainSheetRow=mainSheetRow+1;
                                }
                            }
                        }

                    }
                    #endregion

                    #region setting domain tag value

                    // Domain labels use the #DOM# placeholder and run after the primary pairs.
                    // Both kinds of pair therefore share the one block, told apart only by their
                    // tag cells.
                    Placeholder dch = lyt.Placeholders.Find(p => p.PlaceholderId == "#DOM#");

                    if (dch != null && domEles != null && domEles.Count>0)
                    {
                        if (lyt.IsPlaceholderHorizontal(dch))
                        {
                            //For Horizontal Focused Column;

                            for (int colCount = ExtensionMethods.Asc(lyt.TablePlaceholder.StartCol); colCount <= ExtensionMethods.Asc(lyt.TablePlaceholder.EndCol); colCount++)
                            {
                                string tagValue = Convert.ToString(ws.Range[ExtensionMethods.Chr(colCount) + lyt.GetTopDomainRow(), System.Type.Missing].Value2);
                                if (String.IsNullOrEmpty(tagValue)) { continue; }
                                string usrLbl = string.Empty;
                                // A single table cell can stand for several dimension/domain
                                // elements, and one combined label is built for all of them.
                                List<DomainElement> dimdomEle = GetPlaceholderValue.GetDimensionDomainForCell(ExtensionMethods.Chr(colCount), lyt.TablePlaceholder.StartRow, ref ws, ref lyt,true);
                                if (dimdomEle != null)
                                {
                                    foreach (DomainElement dom in dimdomEle)
                                    {
                                        // A domain element is matched on DomHref, DimHref and
                                        // HycHref together, so the same domain under a different
                                        // dimension or hypercube does not match.
                                        DomainElement domSet = domEles.Find(p => p.DomHref == dom.DomHref && p.DimHref == dom.DimHref
                                                         && p.HycHref == dom.HycHref);
                                        if (domSet != null)
                                        {
                                            // Labels are joined with ':' in the order
                                            // GetDimensionDomainForCell returns the elements. An
                                            // element with no label adds just the separator, so
                                            // for labels "X", none and "Z" the text so far is
                                            // "X::Z:".
                                            usrLbl = usrLbl + domSet.UserLabel + ':';
                                        }
                                        else
                                        {
                                            usrLbl = usrLbl + ':';
                                        }
                                    }
                                    // Trim(':') removes separators from both ends, so "X::Z:"
                                    // becomes "X::Z". If no element matched, nothing but colons
                                    // remain and the string becomes empty.
                                    usrLbl = usrLbl.Trim(':');
                                    // Cells where none of the elements had a user label write no
                                    // pair.
                                    if (!string.IsNullOrEmpty(usrLbl))
                                    {
                                        mainSheet.Range["D" + mainSheetRow, System.Type.Missing].Value2 = tagValue;
                                        mainSheet.Range["E" + mainSheetRow, System.Type.Missing].Value2 = usrLbl;
                                        mainSheetRow=mainSheetRow+1;
                                    }
                                }
                            }

                        }
                        else
                        {
                            //For Vertical Focused Rows;
                            for (int rowCount = lyt.TablePlaceholder.StartRow; rowCount <= lyt.TablePlaceholder.EndRow; rowCount++)
                            {
                                // Vertical domain case: the tag is read from the left domain
                                // column and the elements from the table's start column of the
                                // same row.
                                string tagValue = Convert.ToString(ws.Range[lyt.GetLeftDomainCol() + rowCount, System.Type.Missing].Value2);
                                if (String.IsNullOrEmpty(tagValue)) { continue; }
                                string usrLbl = string.Empty;
                                List<DomainElement> dimdomEle = GetPlaceholderValue.GetDimensionDomainForCell(lyt.TablePlaceholder.StartCol, rowCount, ref ws, ref lyt, true);
                                if (dimdomEle != null)
                                {
                                    foreach (DomainElement dom in dimdomEle)
                                    {
                                        DomainElement domSet = domEles.Find(p => p.DomHref == dom.DomHref && p.DimHref == dom.DimHref
                                                         && p.HycHref == dom.HycHref);
                                        if (domSet != null)
                                        {
                                            usrLbl = usrLbl + domSet.UserLabel + ':';
                                        }
                                        else
                                        {
                                            usrLbl = usrLbl + ':';
                                        }
                                    }
                                    usrLbl = usrLbl.Trim(':');
                                    if (!string.IsNullOrEmpty(usrLbl))
                                    {
                                        mainSheet.Range["D" + mainSheetRow, System.Type.Missing].Value2 = tagValue;
                                        mainSheet.Range["E" + mainSheetRow, System.Type.Missing].Value2 = usrLbl;
                                        mainSheetRow=mainSheetRow+1;
                                    }
                                }
                            }
                        }

                    }
                    #endregion

                    // Closes this layout's block and writes a new #LEND# on the following row, so
                    // the next call appends after this block.
                    mainSheet.Range["D" + mainSheetRow, System.Type.Missing].Value2 = "#LBLEND#";
                    mainSheetRow=mainSheetRow+1;
                    mainSheet.Range["D" + mainSheetRow, System.Type.Missing].Value2 = "#LEND#";

                    return true;
                }

                // Both lists were empty, or one was null and the other empty: nothing is written,
                // but the call still counts as handled.
                return true;
            }

            return false;
        }

        /// <summary>
        /// Get the hidden user userdata from excel
        /// </summary>
        /// <param name="lytDet"></param>
        /// <returns></returns>
        public List<SavePlcInfoBL.PlcData> GetHiddenUserLabelInfo(LayoutDetails lytDet)
        {
            // Reads this layout's stored tag/label pairs in sheet order. The result is empty when
            // MAINSHEET has no block for the layout.
            List<SavePlcInfoBL.PlcData> prmUserInfo = new List<SavePlcInfoBL.PlcData>();

            Microsoft.Office.Interop.Excel.Worksheet mainSheet = CommonData._WORKBOOK.Sheets["MAINSHEET"] as Microsoft.Office.Interop.Excel.Worksheet;
            int mainSheetRow = 1;
            // Uses the same Find settings as SetUserLabelsInBackEnd, so reads and writes locate
            // the same layout ID cell.
            Microsoft.Office.Interop.Excel.Range rangeAddRptLabelProperites = mainSheet.Cells.Find(lytDet.LayoutID, mainSheet.Cells[1, 4],
                                                                           Microsoft.Office.Interop.Excel.XlFindLookIn.xlValues, Microsoft.Office.Interop.Excel.XlLookAt.xlWhole,
                                                                           Microsoft.Office.Interop.Excel.XlSearchOrder.xlByColumns, Microsoft.Office.Interop.Excel.XlSearchDirection.xlNext, true,
                                                                           Type.Missing, Type.Missing);

            // Only a match in column D is taken as the block header, just as on the write side.
            if (rangeAddRptLabelProperites != null && rangeAddRptLabelProperites.Column == 4)
            {
                int rowValue = rangeAddRptLabelProperites.Row;
                mainSheetRow = rowValue + 1;
                // Reading stops at #LBLEND# or, failing that, after sheet row 15000.
                int limit = 15000;
                for (int i = mainSheetRow; i <= limit; i++)
                {
                    string tag = Convert.ToString(mainSheet.Range["D" + i, System.Type.Missing].Value2);
                    // The #LBLEND# row ends this layout's pairs. Blank rows before it are still
                    // returned, with an empty tag.
                    if (tag == "#LBLEND#") { break; }
                    // PlcData holds one stored row: the tag from column D and the label from
                    // column E.
                    SavePlcInfoBL.PlcData plc = new SavePlcInfoBL.PlcData();
                    plc.tag = tag;
                    plc.value = Convert.ToString(mainSheet.Range["E" + i, System.Type.Missing].Value2);
                    prmUserInfo.Add(plc);
                }
            }

            return prmUserInfo;
        }

        /// <summary>
        /// provides all the user labels of the particular layout
        /// </summary>
        /// <param name="lytDet"></param>
        /// <returns></returns>
        public List<PrimaryElement> GetLytUserDefPrimLabel(Microsoft.Office.Interop.Excel.Worksheet ws, LayoutDetails lytDet)
        {
            // Loads the stored pairs first, so the lookup by tag below can fall back to them for
            // each cell.
            List<SavePlcInfoBL.PlcData> prmUserInfo = GetHiddenUserLabelInfo(lytDet);
            List<PrimaryElement> prmEles = new List<PrimaryElement>();

            #region "Primary Label in Horizontal Placeholder"
            Placeholder pch = lytDet.Placeholders.Find(p => p.PlaceholderId == "#PRIM#");
            // When the layout has a #PRMUSRLBL# placeholder, the label is read straight from that
            // column or row of the sheet, and the stored pairs are not used.
            Placeholder uch = lytDet.Placeholders.Find(p => p.PlaceholderId == "#PRMUSRLBL#");

            // Only root layouts that have a #PRIM# placeholder give primary labels. Any other
            // layout gives an empty list.
            if (pch != null && lytDet.IsRoot)
            {
                if (lytDet.IsPlaceholderVertical(pch))
                {
                    // Vertical #PRIM#: every row of the placeholder in its start column is one
                    // element.
                    string colName = pch.StartCol;
                    for (int i = pch.StartRow; i <= pch.EndRow; i++)
                    {
                        PrimaryElement prmEle = GetPlaceholderValue.GetPrimaryElementForCell(colName, i, ref ws, ref lytDet, pch, true);
                        if (prmEle == null)
                        {
                            continue;
                        }

                        string usrLbl;

                        if (uch != null)
                        {
                            // The user label sits in the #PRMUSRLBL# placeholder's column, on the
                            // same row as the element.
                            usrLbl = Convert.ToString(ws.Range[uch.StartCol + i.ToString(), System.Type.Missing].Value2);
                        }
                        else
                        {
                            string tag = Convert.ToString(ws.Range[lytDet.GetLeftPrimaryCol() + i.ToString(), System.Type.Missing].Value2);
                            // PlcData is a struct: when no stored row matches the tag, Find gives
                            // a default whose value is null, so that row gets no label.
                            usrLbl = prmUserInfo.Find(p => p.tag == tag).value;
                        }
                        // UserLabel is set on every resolved element, even one that is then left
                        // out of the result.
                        prmEle.UserLabel = usrLbl;
                        // Elements whose label is null, empty or only whitespace are left out, so
                        // the result holds only labelled elements.
                        if(!String.IsNullOrEmpty(usrLbl) && !String.IsNullOrEmpty(prmEle.UserLabel.Trim())){ prmEles.Add(prmEle); }
                    }
                }
                else
                {
                    // Horizontal #PRIM#: every column of the placeholder on its start row is one
                    // element.
                    int row = pch.StartRow;
                    for (int i = ExtensionMethods.Asc(pch.StartCol); i <= ExtensionMethods.Asc(pch.EndCol); i++)
                    {
                        PrimaryElement prmEle = GetPlaceholderValue.GetPrimaryElementForCell(ExtensionMethods.Chr(i), row, ref ws, ref lytDet, pch, true);
                        if (prmEle == null)
                        {
                            continue;
                        }

                        string usrLbl;

                        if (uch != null)
                        {
                            // The user label sits in the same column, on the #PRMUSRLBL#
                            // placeholder's start row.
                            usrLbl = Convert.ToString(ws.Range[ExtensionMethods.Chr(i) + uch.StartRow.ToString(), System.Type.Missing].Value2);
                        }
                        else
                        {
                            string tag = Convert.ToString(ws.Range[ExtensionMethods.Chr(i) + lytDet.GetTopPrimaryRow(), System.Type.Missing].Value2);
                            // Same lookup as the vertical case: a missing tag row gives no label.
                            usrLbl = prmUserInfo.Find(p => p.tag == tag).value;
                        }
                        prmEle.UserLabel = usrLbl;
                        if (!String.IsNullOrEmpty(usrLbl) && !String.IsNullOrEmpty(prmEle.UserLabel.Trim())) { prmEles.Add(prmEle); }
                    }

                }
            }
            #endregion

            return prmEles;
        }

        /// <summary>
        /// provides all the user labels of the particular layout
        /// </summary>
        /// <param name="lytDet"></param>
        /// <returns></returns>
        public Dictionary<string, List<DomainElement>> GetLytUserDefDomLabel(Microsoft.Office.Interop.Excel.Worksheet ws, LayoutDetails lytDet)
        {
            // Builds a map from DimHref to the labelled domain elements of that dimension. Row
            // headers come from the left #DOM# placeholder and column headers from the top one.
            List<SavePlcInfoBL.PlcData> prmUserInfo = GetHiddenUserLabelInfo(lytDet);
            Dictionary<string, List<DomainElement>> dmEles = new Dictionary<string, List<DomainElement>>();
            // Reused by both passes and reset to the current #DOM# placeholder count on each row
            // or column.
            int cnt = 0;

            Placeholder lytBtmCh = null;
            Placeholder lytTopCh = null;
            // The left-side pass runs only when a #DOM# placeholder is among the layout's left
            // placeholders.
            Placeholder lytDimUserLbl = lytDet.LeftPlaceholders().Find(p => p.PlaceholderId == "#DOM#");
            if (lytDimUserLbl != null)
            {
                lytBtmCh = lytDimUserLbl;
            }

            // The top-side pass runs only when a #DOM# placeholder is among the layout's top
            // placeholders.
            Placeholder lytDmtUserLbl = lytDet.TopPlaceholders().Find(p => p.PlaceholderId == "#DOM#");
            if (lytDmtUserLbl != null)
            {
                lytTopCh = lytDmtUserLbl;
            }



            #region Dimension User Label
            if (lytBtmCh != null)
            {
                // When a left #DIMUSRLBL# placeholder exists, the combined label is read from the
                // sheet instead of from the stored pairs.
                Placeholder lytLeftCh = lytDet.LeftPlaceholders().Find(p => p.PlaceholderId == "#DIMUSRLBL#");

                #region Left Dimension User Label in Vertical Placeholder
                int endRow = lytDet.TablePlaceholder.EndRow;
                int startRow = lytDet.TablePlaceholder.StartRow;

                for (int rowCount = startRow; rowCount <= endRow; rowCount++)
                {
                    // Any exception for a row is swallowed, so that row gets no labels and the
                    // loop moves on to the next row.
                    try
                    {
                        // Gets the dimension/domain elements this table row stands for. Their
                        // order decides which split label part and which placeholder value each
                        // one receives.
                        List<DomainElement> domEles = GetPlaceholderValue.GetLftDimenstionDomainForCell(lytDet.TablePlaceholder.StartCol, rowCount, ref ws, ref lytDet);
                        string tag = null;

                        if (lytLeftCh != null)
                        {
                            // The label is read from the column just left of the table's start
                            // column. With a table starting at column D, row 10 reads C10.
                            tag = Convert.ToString(ws.Range[ExtensionMethods.Chr(ExtensionMethods.Asc(lytDet.TablePlaceholder.StartCol) - 1) + rowCount, System.Type.Missing].Value2);
                        }
                        else
                        {
                            // Without a label column, the left domain cell's text is the tag used
                            // to find the stored label. An empty stored label leaves tag null, and
                            // the row then gets no user labels.
                            string lblTag = Convert.ToString(ws.Range[lytDet.GetLeftDomainCol() + rowCount, System.Type.Missing].Value2);
                            string usrLbl = prmUserInfo.Find(p => p.tag == lblTag).value;
                            if (!string.IsNullOrEmpty(usrLbl))
                            {
                                tag = usrLbl;
                            }
                        }

                        //Dimension Values
                        List<Placeholder> phs = lytDet.LeftPlaceholders().FindAll(p => p.PlaceholderId == "#DOM#");
                        if (phs != null)
                        {
                            // Sorting by StartCol puts the placeholders in left-to-right order, so
                            // placeholder r matches part r of the auto label below.
                            phs.Sort((x, y) => x.StartCol.CompareTo(y.StartCol));
                        }

                        cnt = phs.Count;

                        // The left domain cell's text is split on DomainElement.S_DimCom into one
                        // part per #DOM# placeholder. A null cell leaves autoLabel null, and then
                        // no LabelValue is set.
                        string autoLbl = Convert.ToString(ws.Range[lytDet.GetLeftDomainCol() + rowCount, System.Type.Missing].Value2);
                        string[] autoLabel = null;
                        if (autoLbl != null)
                        {
                            autoLabel = Regex.Split(autoLbl, DomainElement.S_DimCom);
                        }

                        // lblIndx moves forward only for placeholders that receive a value. With
                        // parts ["x", "Total", "y"] and all three cells filled, domEles[0] gets
                        // placeholder 0's value and domEles[1] gets placeholder 2's.
                        int lblIndx = 0;
                        for (int r = 0; r < cnt; r++)
                        {
                            object itmObj = ws.Range[phs[r].StartCol + rowCount, System.Type.Missing].Value2;

                            if (domEles != null && itmObj != null)
                            {
                                // Parts that are "0" or "Total" are skipped, so those columns give
                                // no element value.
                                if (autoLabel != null && autoLabel[r] != "0" && autoLabel[r] != "Total")
                                {
                                    domEles[lblIndx].LabelValue = itmObj.ToString();
                                    lblIndx++;
                                }
                            }
                        }

                        if (tag != null)
                        {
                            // The user label is split by AddUserLabel.s_Lbl, and part c goes to
                            // domEles[c]. Empty, whitespace or missing parts leave that element
                            // without a label.
                            string[] strEles = tag.Split(AddUserLabel.s_Lbl);

                            // Label parts past the end of domEles, or elements past the last part,
                            // are left alone.
                            for (int c = 0; c < domEles.Count && c < strEles.Length; c++)
                            {
                                if (!string.IsNullOrEmpty(strEles[c]) && !string.IsNullOrEmpty(strEles[c].Trim()))
                                {
                                    domEles[c].UserLabel = strEles[c];
                                    // Elements are grouped by DimHref. Within a dimension only the
                                    // first element with a given DomHref is kept, so a domain
                                    // repeated on later rows is not added again.
                                    if (dmEles.Keys.Contains(domEles[c].DimHref))
                                    {
                                        if (dmEles[domEles[c].DimHref].Find(p => p.DomHref == domEles[c].DomHref) == null)
                                        {
                                            dmEles[domEles[c].DimHref].Add(domEles[c]);
                                        }
                                    }
                                    else
                                    {
                                        List<DomainElement> dmttt = new List<DomainElement>();
                                        dmttt.Add(domEles[c]);
                                        dmEles.Add(domEles[c].DimHref, dmttt);
                                    }
                                }
                            }
                        }
                    }
                    catch { }
                }
                #endregion
            }
            #endregion

            #region Horizontal Dimension User Label
            // The top-side pass mirrors the left one, but walks the table's columns and takes
            // values from rows.
            if (lytTopCh != null)
            {
                Placeholder lytTopDomCh = lytDet.TopPlaceholders().Find(p => p.PlaceholderId == "#DIMUSRLBL#");

                #region top dimension user label in horizontal placeholder
                int endCol = ExtensionMethods.Asc(lytDet.TablePlaceholder.EndCol);
                int startCol = ExtensionMethods.Asc(lytDet.TablePlaceholder.StartCol);

                for (int colCount = startCol; colCount <= endCol; colCount++)
                {
                    try
                    {
                        // The column letter works out to Chr(colCount), because the start column
                        // and the offset cancel. The elements are looked up on the table's start
                        // row.
                        List<DomainElement> domEles = GetPlaceholderValue.GetTopDimensionDomainForCell(ExtensionMethods.Chr(ExtensionMethods.Asc(lytDet.TablePlaceholder.StartCol) + (colCount - startCol)), lytDet.TablePlaceholder.StartRow, ref ws, ref lytDet);
                        string tag = null;

                        if (lytTopDomCh != null)
                        {
                            // The label is read in the same column, on the #DIMUSRLBL#
                            // placeholder's start row.
                            tag = Convert.ToString(ws.Range[ExtensionMethods.Chr(ExtensionMethods.Asc(lytDet.TablePlaceholder.StartCol) + (colCount - startCol)) + lytTopDomCh.StartRow, System.Type.Missing].Value2);
                        }
                        else
                        {
                            string lblTag = Convert.ToString(ws.Range[ExtensionMethods.Chr(ExtensionMethods.Asc(lytDet.TablePlaceholder.StartCol) + (colCount - startCol)) + lytDet.GetTopDomainRow(), System.Type.Missing].Value2);
                            string usrLbl = prmUserInfo.Find(p => p.tag == lblTag).value;
                            if (!string.IsNullOrEmpty(usrLbl))
                            {
                                tag = usrLbl;
                            }
                        }

                        //Dimension Values
                        List<Placeholder> phs = lytDet.TopPlaceholders().FindAll(p => p.PlaceholderId == "#DOM#");
                        if (phs != null)
                        {
                            // Sorting by StartRow puts the top placeholders in top-to-bottom
                            // order, so placeholder r matches auto label part r.
                            phs.Sort((x, y) => x.StartRow.CompareTo(y.StartRow));
                        }

                        cnt = phs.Count;

                        string autoLbl = Convert.ToString(ws.Range[ExtensionMethods.Chr(colCount) + lytDet.GetTopDomainRow(), System.Type.Missing].Value2);
                        string[] autoLabel = null;
                        // Here an empty string also leaves autoLabel null, where the left pass
                        // tested only for null.
                        if (!string.IsNullOrEmpty(autoLbl))
                        {
                            autoLabel = Regex.Split(autoLbl, DomainElement.S_DimCom);
                        }

                        int lblIndx = 0;
                        for (int r = 0; r < cnt; r++)
                        {
                            // Each top placeholder's value cell is in the current table column
                            // shifted by that placeholder's own start column, on the placeholder's
                            // start row.
                            object itmObj = ws.Range[ExtensionMethods.Chr(ExtensionMethods.Asc(phs[r].StartCol) + (colCount - startCol)) + phs[r].StartRow, System.Type.Missing].Value2;

                            if (domEles != null && itmObj != null)
                            {
                                if (autoLabel != null && autoLabel[r] != "0" && autoLabel[r] != "Total")
                                {
                                    domEles[lblIndx].LabelValue = itmObj.ToString();
                                    lblIndx++;
                                }
                            }
                        }

                        // Part c of the label goes to domEles[c], and the grouping by DimHref and
                        // DomHref is the same as in the left pass.
                        if (tag != null)
                        {
                            string[] strEles = tag.Split(AddUserLabel.s_Lbl);

                            for (int c = 0; c < domEles.Count && c < strEles.Length; c++)
                            {

                                if (!string.IsNullOrEmpty(strEles[c]) && !string.IsNullOrEmpty(strEles[c].Trim()))
                                {
                                    domEles[c].UserLabel = strEles[c];
                                    if (dmEles.Keys.Contains(domEles[c].DimHref))
                                    {
                                        if (dmEles[domEles[c].DimHref].Find(p => p.DomHref == domEles[c].DomHref) == null)
                                        {
                                            dmEles[domEles[c].DimHref].Add(domEles[c]);
                                        }
                                    }
                                    else
                                    {
                                        List<DomainElement> dmttt = new List<DomainElement>();
                                        dmttt.Add(domEles[c]);
                                        dmEles.Add(domEles[c].DimHref, dmttt);
                                    }

                                }
                            }
                        }
                    }
                    catch
                    {
                    }
                }

                #endregion

            }
            #endregion



            return dmEles;
        }

        /// <summary>
        /// Provides all domain user label
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, List<DomainElement>> GetUserDefDomLabel(Microsoft.Office.Interop.Excel.Worksheet ws)
        {
            // Merges the per-layout maps of every layout on the sheet by DimHref. A layout's list
            // is appended as is, so the same DomHref can appear more than once under one key.
            Dictionary<string, List<DomainElement>> dmEles = new Dictionary<string, List<DomainElement>>();
            LayoutEditorBL lytBS = new LayoutEditorBL();
            SheetEditorBL shtBS = new SheetEditorBL();
            SheetDetails shtDet = shtBS.GetSheetDetails(ws.Name, true, true);

            for (int i = 0; i < shtDet.Layouts.Count; i++)
            {
                Dictionary<string, List<DomainElement>> lytUsrLbl = GetLytUserDefDomLabel(ws, shtDet.Layouts[i]);

                if (lytUsrLbl.Count != 0)
                {
                    for (int j = 0; j < lytUsrLbl.Count; j++)
                    {
                        string key = lytUsrLbl.ElementAt(j).Key;
                        if (dmEles.Keys.Contains(key))
                        {
                            // The later layout's list is appended to the list already stored under
                            // that DimHref.
                            dmEles[key].AddRange(lytUsrLbl[key]);
                        }
                        else
                        {
                            dmEles.Add(key, lytUsrLbl[key]);
                        }
                    }
                }
            }

            return dmEles;
        }

        /// <summary>
        /// Provides all domain user label
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, List<DomainElement>> GetUserDefDomLabel(Microsoft.Office.Interop.Excel.Worksheet ws, SheetDetails shtDet)
        {
            // Same merge for SheetDetails already loaded, but skipping domain elements whose
            // DomHref is already under that DimHref. A null SheetDetails gives an empty map.
            Dictionary<string, List<DomainElement>> dmEles = new Dictionary<string, List<DomainElement>>();
            if (shtDet != null)
            {
                for (int i = 0; i < shtDet.Layouts.Count; i++)
                {
                    Dictionary<string, List<DomainElement>> lytUsrLbl = GetLytUserDefDomLabel(ws, shtDet.Layouts[i]);

                    if (lytUsrLbl.Count != 0)
                    {
                        for (int j = 0; j < lytUsrLbl.Count; j++)
                        {
                            var dickey = lytUsrLbl.ElementAt(j).Key;
                            string key = dickey;
                            if (dmEles.Keys.Contains(key))
                            {
                                List<DomainElement> tmpD=dmEles[key];
                                // Duplicates are removed from the layout's own list before
                                // AddRange, with k stepped back so the element shifted into slot k
                                // is checked too. This also changes the list the layout method
                                // returned.
                                for (int k = 0; k < lytUsrLbl[key].Count; k++)
                                {
                                    if (tmpD.Find(p => p.DomHref == lytUsrLbl[key].ElementAt(k).DomHref) != null)
                                    {
                                        lytUsrLbl[key].RemoveAt(k);
                                        k--;
                                    }
                                }
                                dmEles[key].AddRange(lytUsrLbl[key]);
                            }
                            else
                            {
                                dmEles.Add(key, lytUsrLbl[key]);
                            }
                        }
                    }
                }
            }
            return dmEles;
        }

        /// <summary>
        /// create all the user labels in the backend sheet for arrow
        /// </summary>
        internal void Create(ref List<DomainElement> allDomEles, ref List<PrimaryElement> allPrimEles,
                List<string> SheetsToRetain, List<string> SheetsForNotesCompanyLabel)
        {
            // Collects the names of the sheets to process, then fills allDomEles and allPrimEles
            // with their labels, trying each failing sheet again in up to five passes in all.
            List<String> allSheets = new List<String>();

            for (int i = 1; i <= CommonData._WORKBOOK.Worksheets.Count; ++i)
            {
                Microsoft.Office.Interop.Excel.Worksheet wkSheet = CommonData._WORKBOOK.Worksheets[i] as Microsoft.Office.Interop.Excel.Worksheet;

                //To skip sheets which are locked
                if (CommonData._LOCKEDSHEETNAMES.Contains(wkSheet.Name.ToUpper()))
                {
                    continue;
                }

                // Once SheetsToRetain is non-null, only sheets named in SheetsForNotesCompanyLabel
                // are processed. The name is compared as written, without changing its case.
                if (SheetsToRetain != null)
                {
                    if (!SheetsForNotesCompanyLabel.Contains(wkSheet.Name))
                    {
                        continue;
                    }
                }
                allSheets.Add(wkSheet.Name);
            }

            int counter = 0;
            Exception expection = null;
            // Each pass gets back only the sheets that threw, so a sheet that succeeds is never
            // processed twice. The loop stops after five passes or as soon as none fail.
            while (counter < 5 && allSheets.Count > 0)
            {
                allSheets = CallCreateMultiple(allSheets, ref allDomEles, ref allPrimEles, ref expection);
                counter++;
            }
            // Sheets still failing after the last pass are reported together with the exception
            // from the most recent failure.
            if (allSheets.Count > 0)
            {
                ApplicationLog.WriteLog(expection);
                ApplicationLog.WriteLog(expection);
                MsgBox.Show(MessageResource.GEN_02 + System.Environment.NewLine + "CompanyLabel-failed for: " + System.Environment.NewLine + String.Join(",", allSheets.ToArray()), expection);
            }
        }

        /// <summary>
        /// Processes each named sheet and adds its new labels to the shared lists. It returns the
        /// names of sheets that threw, for Create to retry.
        /// </summary>
        private List<String> CallCreateMultiple(List<String> allSheets, ref List<DomainElement> allDomEles, ref List<PrimaryElement> allPrimEles, ref Exception expection)
        {
            List<String> lstReturn = new List<string>();
            foreach (String sheetName in allSheets)
            {
                try
                {

                    Microsoft.Office.Interop.Excel.Worksheet ws = CommonData._WORKBOOK.Sheets[sheetName] as Microsoft.Office.Interop.Excel.Worksheet;
                    // Domain labels are read before primary labels. If reading throws, the sheet
                    // adds nothing to either list in this pass.
                    Dictionary<string, List<DomainElement>> dmEles = GetUserDefDomLabel(ws);
                    List<PrimaryElement> prmEles = GetUserDefPrimLabel(ws);

                    //Generating Label for the Domain Elements
                    foreach (KeyValuePair<string, List<DomainElement>> pair in dmEles)
                    {
                        foreach (DomainElement de in pair.Value)
                        {
                            // A domain element joins the shared list only if no element already
                            // there has the same DomHref, DimHref and HycHref. A retry therefore
                            // does not add elements a sheet gave before it failed.
                            if (allDomEles.Find(p => p.DomHref == de.DomHref && p.DimHref == de.DimHref
                                             && p.HycHref == de.HycHref) == null)
                            {
                                // The label is HTML-encoded only when the element is added.
                                // Elements already in the list keep the label they had.
                                de.UserLabel = HttpUtility.HtmlEncode(de.UserLabel);
                                allDomEles.Add(de);
                            }
                        }
                    }

                    //Generating Label for the Primary Elements
                    foreach (PrimaryElement pe in prmEles)
                    {
                        // Primary elements are matched on ElHref and LabelRole, and only the first
                        // one seen gets in and is encoded.
                        if (allPrimEles.Find(p => p.ElHref == pe.ElHref && p.LabelRole == pe.LabelRole) == null)
                        {
                            pe.UserLabel = HttpUtility.HtmlEncode(pe.UserLabel);
                            allPrimEles.Add(pe);
                        }
                    }

                }
                catch (Exception ex) //Handle exceptions for COM memory alloc/dealloc 
                {
                    // Only the last exception is kept for the report, and the sheet is queued for
                    // the next pass.
                    expection = ex; lstReturn.Add(sheetName);
                    CommonData.GcCollect();
                }
                finally
                {
                    // A garbage collection runs after every sheet, whether it succeeded or failed.
                    CommonData.GcCollect();
                }
            }
            return lstReturn;
        }
    }
}
#endregion
