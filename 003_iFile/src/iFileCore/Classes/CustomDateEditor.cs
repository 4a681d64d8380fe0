/*
 * Adds a start and end date pair to the table layouts of an Excel worksheet, or replaces an
 * existing pair. AddDateToLayout first checks that the layout can take dates and reads dates given
 * as cell references. It then takes one of three paths, set by the layout's by-date and by-company
 * customization flags: create a new date layout with AddDateLayout, copy the table block for group
 * company columns, or insert partial columns into each related layout. EditDateInLayout finds the
 * columns holding the existing pair with GetDateColumnsForGroupCompany and writes the new pair
 * into them. Once past their early checks, both methods re-read the sheet's related layouts and
 * pass them to ChangeCombineDateFormula.
 */
using Microsoft.Office.Interop.Excel;
using Microsoft.VisualStudio.Tools.Applications.Runtime;
using MouseKeyboardActivityMonitor;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using iFile.iFileCustom.Utility;

namespace iFile.iFileCore.Classes
{
    internal partial class CustomDateEditor
    {
        #region variable declaration
        /// <summary>
        /// Static, so a single pair of values is shared by every CustomDateEditor instance and is
        /// reached through the prevStDt and prevEndDt properties.
        /// </summary>
        private static string _prevStDt;
        private static string _prevEndDt;
        #endregion variable declaration

        #region variable property
        /// <summary>
        /// Reads and writes the static field directly, so a value set through one instance is seen
        /// by all others.
        /// </summary>
        public static string prevStDt { get { return CustomDateEditor._prevStDt; } set { CustomDateEditor._prevStDt = value; } }
        public static string prevEndDt { get { return CustomDateEditor._prevEndDt; } set { CustomDateEditor._prevEndDt = value; } }

        #endregion variable property

        #region "Custom Date Section Functions"
        
        /// <summary>
        /// This function is used to add new date in each layout of the sheet
        /// </summary>
        /// <param name="StDate">start date</param>
        /// <param name="EndDate">end date</param>
        /// <param name="lyt">Layout Object</param>
        /// <param name="currWs">Current Worksheet</param>
        /// <param name="strTag">tag to differentiate between consolidate and partial columns</param>
        /// <param name="retRow">return new row where dates are inserted</param>
        public bool AddDateToLayout(string StDate, string EndDate, LayoutDetails lyt, Worksheet currWs, string strTag, out int retRow, bool IsGenSheet = false)
        {
            // Becomes true only when AddDateLayout returns a new layout. The column-insertion and
            // table-copy paths do their work but leave it false.
            bool retValue = false;
            // Stays 0 unless AddDateLayout sets it through its ref parameter.
            retRow = 0;
            bool checkColLayout = false;
            try
            {
                SheetDetails sheetDetails = new SheetDetails(currWs.Name);
                if (sheetDetails == null)
                    return false;

                // Layouts of type "LytTxb" or "LytTpl" take no dates, so the method returns false
                // without touching the sheet.
                if (lyt.LayoutType == "LytTxb" || lyt.LayoutType == "LytTpl")
                    return false;

                // The sheet's extended link must allow the "Date" attribute, or nothing is added.
                if (CommonData.IsAttributeAllowed(sheetDetails.ExtendedLink, "Date") == false)
                    return false;

                // Date headers need top placeholders. A layout with none, or with only the single
                // "#GRPHEAD#" placeholder, is left unchanged.
                if (lyt.TopPlaceholders().Count == 0)
                {
                    return false;
                }
                else if (lyt.TopPlaceholders().Count == 1 && lyt.TopPlaceholders()[0].PlaceholderId == "#GRPHEAD#")
                {
                    return false;
                }

                // StDt and EndDt hold the resolved values and are used only for the presence
                // checks. The original StDate and EndDate strings, which may be references, are
                // what SetDatesInLayout receives, together with byLink.
                string StDt = StDate;
                string EndDt = EndDate;
                bool byLink = false;
                // A date given as a cell reference, such as "=Sheet1!$B$2", is read from that
                // cell. The part before '!' with '=' and any enclosing quotes removed names the
                // sheet, and the part after it with '$' removed gives the address. This needs both
                // dates to be references, and each needs exactly one '!'.
                if (StDate.Contains("=") && EndDate.Contains("="))
                {
                    string[] arr = StDate.Split('!');
                    // The Replace of "''" undoes the doubling of apostrophes in quoted sheet
                    // names. For example, "='Q1''s Data'!$C$4" gives the sheet Q1's Data and the
                    // range C4. If the cell's Value2 converts to an empty string, StDt keeps the
                    // reference text.
                    string val = Convert.ToString(CommonData._WORKBOOK.Sheets[arr[0].Replace("=", string.Empty).Trim('\'').Replace("''", "'")].Range[arr[1].Replace("$", string.Empty)].Value2);
                    if (!string.IsNullOrEmpty(val))
                        StDt = val;
                    arr = null;
                    arr = EndDate.Split('!');
                    val = Convert.ToString(CommonData._WORKBOOK.Sheets[arr[0].Replace("=", string.Empty).Trim('\'').Replace("''", "'")].Range[arr[1].Replace("$", string.Empty)].Value2);
                    if (!string.IsNullOrEmpty(val))
                        EndDt = val;
                    if (StDt == null || EndDt == null)
                        return false;
                    // Tells SetDatesInLayout that both dates came from cell references.
                    byLink = true;
                }

                // One instance serves every related-layout read below, including the final refresh
                // before ChangeCombineDateFormula.
                LayoutEditorBL layEditorBL = new LayoutEditorBL();

                // By date and by company uses the tag to pick the layout. By date alone adds a
                // consolidated layout, or copies the table for group company if the dates are
                // already present. Without by date, columns are inserted into every related
                // layout.
                if (Convert.ToBoolean(lyt.LytCustomization.LayoutByDate))
                {
                    if (Convert.ToBoolean(lyt.LytCustomization.LayoutByCompany))
                    {
                        // "Consolidated" and "Separate" are checked independently. A null tag or
                        // any other tag adds nothing on this path.
                        if (strTag != null && strTag == "Consolidated")
                        {
                            // A new layout is added only when this pair is not already present for
                            // the tag, so calling again with the same dates adds no duplicate.
                            if (IsDatePlaceholderPresentInLayout(StDt, EndDt, currWs, lyt, "Consolidated", out checkColLayout) == false)
                            {
                                LayoutDetails newLytDet = AddDateLayout(currWs, lyt, "Consolidated", ref retRow);
                                if (newLytDet != null)
                                {
                                    retValue = true;
                                    // The last argument false marks an add. EditDateInLayout
                                    // passes true.
                                    SetDatesInLayout(StDate, EndDate, currWs, newLytDet, "New date-New date", byLink, false);
                                }
                            }
                        }

                        if (strTag != null && strTag == "Separate")
                        {
                            if (IsDatePlaceholderPresentInLayout(StDt, EndDt, currWs, lyt, "Separate", out checkColLayout) == false)
                            {
                                LayoutDetails newLytDet = AddDateLayout(currWs, lyt, "Separate", ref retRow);
                                if (newLytDet != null)
                                {
                                    retValue = true;
                                    SetDatesInLayout(StDate, EndDate, currWs, newLytDet, "New date-New date", byLink, false);
                                }
                            }
                        }
                    }
                    else
                    {
                        // Without company customization the tag is ignored, and the check always
                        // uses "Consolidated".
                        if (IsDatePlaceholderPresentInLayout(StDt, EndDt, currWs, lyt, "Consolidated", out checkColLayout) == false)
                        {
                            LayoutDetails newLytDet = AddDateLayout(currWs, lyt, "Consolidated", ref retRow);
                            if(newLytDet != null)
                            {
                                retValue = true;
                                SetDatesInLayout(StDate, EndDate, currWs, newLytDet, "New date-New date", byLink, false);
                            }
                        }
                        else
                        {
                            // Reached only when the dates are already present. The table is copied
                            // only if the layout has a nature-of-report dimension; the column
                            // returned through col is not used here.
                            if (GroupCompanyEditor.IsNatureOfReportDimensionPresent(lyt, currWs, out int col))
                            {
                                List<LayoutDetails> lstRelLyts = layEditorBL.GetRelatedLayoutDetails(currWs.Name, lyt.LayoutIndex);
                                if (lstRelLyts != null && lstRelLyts.Count > 0)
                                {
                                    // The loop body works on lyt rather than the i-th related
                                    // layout and breaks after the first pass where dCols is not
                                    // null. The copy therefore happens at most once, and the
                                    // related list only limits how many passes are tried.
                                    for (int i = 0; i < lstRelLyts.Count; i++)
                                    {
                                        List<string> dCols = GetDateColumnsForGroupCompany(StDate, EndDate, currWs, lyt, null);
                                        if (dCols != null)
                                        {
                                            GroupCompanyEditor gce = new GroupCompanyEditor();
                                            string stCol = lyt.TablePlaceholder.StartCol;
                                            string endCol = lyt.TablePlaceholder.EndCol;
                                            // If Asc gives a column letter's character code and
                                            // Chr reverses it, then StartCol B and EndCol D give
                                            // totalCol 3, endCol1 E and stCol2 G. Single-letter
                                            // columns are assumed.
                                            int totalCol = ExtensionMethods.Asc(endCol) - ExtensionMethods.Asc(stCol) + 1;
                                            string endCol1 = ExtensionMethods.Chr(ExtensionMethods.Asc(endCol) + 1);
                                            string stCol2 = ExtensionMethods.Chr(ExtensionMethods.Asc(endCol) + totalCol);
                                            if (IsDatePlaceholderPresentInLayout(StDt, EndDt, currWs, lyt, "Consolidated", out checkColLayout) == false)
                                            {
                                                Range rngToCopy = currWs.Range[lyt.TablePlaceholder.StartCol + lyt.GetActualStartRow(), lyt.TablePlaceholder.EndCol + lyt.GetActualEndRow()];
                                                Range rngToInsert = currWs.Range[lyt.TablePlaceholder.StartCol + lyt.GetActualStartRow(), Type.Missing];
                                                // Inserting the copied block at the table's start
                                                // column shifts the existing cells right by the
                                                // block's width. The group company domain is then
                                                // set from endCol1 to stCol2.
                                                rngToInsert.Insert(XlInsertShiftDirection.xlShiftToRight, rngToCopy.Copy(Type.Missing));
                                                gce.SetGroupCompanyDomain(endCol1, stCol2, ref lyt, currWs, "Consolidated");
                                            }
                                            if (IsDatePlaceholderPresentInLayout(StDt, EndDt, currWs, lyt, "Separate", out checkColLayout) == false)
                                            {
                                                Range rngToCopy = currWs.Range[lyt.TablePlaceholder.StartCol + lyt.GetActualStartRow(), lyt.TablePlaceholder.EndCol + lyt.GetActualEndRow()];
                                                // The Separate copy is inserted just past the
                                                // table's current end column, which the Consolidated
                                                // insert above may already have moved.
                                                Range rngToInsert = currWs.Range[ExtensionMethods.Chr(ExtensionMethods.Asc(lyt.TablePlaceholder.EndCol) + 1) + lyt.GetActualStartRow(), Type.Missing];
                                                rngToInsert.Insert(XlInsertShiftDirection.xlShiftToRight, rngToCopy.Copy(Type.Missing));
                                                gce.SetGroupCompanyDomain(endCol1, stCol2, ref lyt, currWs, "Separate");
                                            }
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Not laid out by date: every related layout gets its own date columns, and
                    // the dates are written into each one.
                    List<LayoutDetails> lstRelLyts = layEditorBL.GetRelatedLayoutDetails(currWs.Name, lyt.LayoutIndex);
                    if (lstRelLyts != null && lstRelLyts.Count > 0)
                    {
                        lstRelLyts.Reverse();
                        for (int i = 0; i < lstRelLyts.Count; i++)
                        {
                            LayoutDetails LytObj = lstRelLyts[i];
                            // Text box and template layouts among the related ones are skipped, as
                            // for lyt itself at the start.
                            if(LytObj.LayoutType == "LytTxb" || LytObj.LayoutType == "LytTpl")
                            {
                                continue;
                            }
                            string firstCol = null;
                            string comGrpCol = null;
                            // Separate columns are added only to a layout that has a company
                            // placeholder and does not yet show this pair.
                            if (strTag != null && strTag == "Separate")
                            {
                                if (GroupCompanyEditor.IsComapanyPlaceholderPresent(LytObj, currWs, out comGrpCol))
                                {
                                    if (IsDatePlaceholderPresentInLayout(StDt, EndDt, currWs, LytObj, "Separate", out checkColLayout) == false)
                                    {
                                        firstCol = GetPartialColumnsInLayout(currWs, LytObj, "Separate");
                                        AddColumnsInLayout(currWs, firstCol, LytObj);
                                    }
                                }
                            }

                            // A null tag is treated as Consolidated. A layout whose company or
                            // group column is its table's start column gets no consolidated date
                            // columns.
                            if (strTag == null || strTag == "Consolidated")
                            {
                                bool AddNewDate = true;
                                firstCol = null;
                                GroupCompanyEditor.IsComapanyPlaceholderPresent(LytObj, currWs, out comGrpCol);
                                if(comGrpCol != null)
                                {
                                    if (comGrpCol == LytObj.TablePlaceholder.StartCol)
                                    {
                                        AddNewDate = false;
                                    }
                                }
                                if(AddNewDate == true)
                                {
                                    if (IsDatePlaceholderPresentInLayout(StDt, EndDt, currWs, LytObj, "Consolidated", out checkColLayout) == false)
                                    {
                                        firstCol = GetPartialColumnsInLayout(currWs, LytObj, "Consolidated");
                                        AddColumnsInLayout(currWs, firstCol, LytObj);
                                    }
                                }                    
                            }

                            // After columns are inserted, the cached layout is stale. It is
                            // re-read from the sheet with its placeholders and matched on its table
                            // start column and rows (its end column has moved), then its details
                            // are reloaded.
                            List<LayoutDetails> lstLytDetails = layEditorBL.GetLayoutDetailsFromSheet(currWs.Name, true);

                            // The layout is matched on its start column and start and end rows,
                            // which column insertion does not change.
                            LytObj = lstLytDetails.Find(new Predicate<LayoutDetails>(x => x.TablePlaceholder.StartCol == LytObj.TablePlaceholder.StartCol && x.TablePlaceholder.StartRow == LytObj.TablePlaceholder.StartRow && x.TablePlaceholder.EndRow == LytObj.TablePlaceholder.EndRow));

                            // Loads the matched layout's full details from its coordinates, so the
                            // width and dates below use the updated end column.
                            layEditorBL.GetLayoutDetailsFromLayoutCordinates(ref currWs, ref LytObj, true);

                            // Widens the columns from the layout's start column to its end column
                            // to 22 standard characters before the dates are written.
                            Range curRng = currWs.Range[ExtensionMethods.Chr(ExtensionMethods.Asc(LytObj.TablePlaceholder.StartCol)) + LytObj.TablePlaceholder.StartRow.ToString(), ExtensionMethods.Chr(ExtensionMethods.Asc(LytObj.TablePlaceholder.EndCol)) + lyt.TablePlaceholder.StartRow];
                            curRng.ColumnWidth = 22;
                            // Runs for every related layout that is not skipped, even one that got
                            // no new columns, so the dates are written in each.
                            SetDatesInLayout(StDate, EndDate, currWs, LytObj, "New date-New date", byLink, false);
                        }
                    }
                }

                // Re-read after every change so that ChangeCombineDateFormula sees the columns
                // where they now are.
                List<LayoutDetails> lstLytDtsInSheet = layEditorBL.GetRelatedLayoutDetails(currWs.Name, lyt.LayoutIndex);
                ChangeCombineDateFormula(lstLytDtsInSheet, currWs);
            }
            catch (Exception ex)
            {
                // When IsGenSheet is false the error is shown to the user and the method returns
                // false. When it is true the exception is passed on to the caller.
                ApplicationLog.WriteLog(ex);
                if (IsGenSheet == false)
                {
                    ApplicationLog.WriteLog(ex);
                    MsgBox.Show(MessageResource.GEN_02, ex);
                }
                else
                {
                    throw ex;
                }
            }
            // False after any early check, after any shown error, and after the insertion and copy
            // paths, which do not set retValue.
            return retValue;
        }

        /// <summary>
        /// This function is used to Edit date in the sheet layout
        /// </summary>
        /// <param name="StDate">start date</param>
        /// <param name="EndDate">end date</param>
        /// <param name="lyt">Layout Object</param>
        /// <param name="currWs">Current worksheet</param>
        /// <param name="lytType">tag to differentiate between consolidate and partial columns</param>
        public void EditDateInLayout(string StDate, string EndDate, string extStartDate, string extEnddate, LayoutDetails lyt, Worksheet currWs, string lytType)
        {
            try
            {
                // Text box and template layouts return without any change or message.
                if (lyt.LayoutType == "LytTxb" || lyt.LayoutType == "LytTpl")
                    return;

                // Only an empty top placeholder list stops the edit. Unlike AddDateToLayout, a
                // layout holding only "#GRPHEAD#" is not excluded here.
                if (lyt.TopPlaceholders().Count == 0)
                {
                    return;
                }

                // This method reads no cell references: StDate and EndDate are used as given, and
                // byLink is always passed as false.
                LayoutEditorBL layEditorBL = new LayoutEditorBL();

                if (Convert.ToBoolean(lyt.LytCustomization.LayoutByDate))
                {
                    if (Convert.ToBoolean(lyt.LytCustomization.LayoutByCompany))
                    {
                        // With company customization, the related layouts come from
                        // GroupCompanyEditor and are filtered by lytType, in place of the sheet's
                        // related-layout list.
                        GroupCompanyEditor gce = new GroupCompanyEditor();
                        List<LayoutDetails> lstLytDtls = gce.GetRelatedLayoutsForGroupCompany(lyt, currWs, lytType);
                        for (int i = 0; i < lstLytDtls.Count; i++)
                        {
                            LayoutDetails LytObj = lstLytDtls[i];
                            List<string> dCols = GetDateColumnsForGroupCompany(extStartDate, extEnddate, currWs, LytObj, lytType);
                            // Here an empty list skips the layout. The other two paths accept an
                            // empty list and still call SetDatesInLayout.
                            if (dCols != null && dCols.Count > 0)
                            {
                                // The label joins the existing pair with a hyphen and is passed in
                                // place of "New date-New date". This lets SetDatesInLayout tell
                                // apart the columns holding the old pair.
                                string layDt = extStartDate + "-" + extEnddate;
                                SetDatesInLayout(StDate, EndDate, currWs, LytObj, layDt, false, true);
                            }
                        }
                    }
                    else
                    {
                        List<LayoutDetails> lstLytDtls = layEditorBL.GetRelatedLayoutDetails(currWs.Name, lyt.LayoutIndex);
                        // The reversed order matches AddDateToLayout's column-insertion path.
                        lstLytDtls.Reverse();
                        for (int i = 0; i < lstLytDtls.Count; i++)
                        {
                            LayoutDetails LytObj = lstLytDtls[i];
                            List<string> dCols = GetDateColumnsForGroupCompany(extStartDate, extEnddate, currWs, LytObj, lytType);
                            if (dCols != null)
                            {
                                foreach (string col in dCols)
                                {
                                    // SetNewDateString is applied to each column found for the old
                                    // pair, and then SetDatesInLayout writes the new pair under
                                    // the "New date-New date" label.
                                    SetNewDateString(col, currWs, LytObj, true, false);
                                }
                                SetDatesInLayout(StDate, EndDate, currWs, LytObj, "New date-New date", false, true);
                            }
                        }
                    }
                }
                else
                {
                    // Without by-date customization the steps match the by-date, not-by-company
                    // branch above.
                    List<LayoutDetails> lstLytDtls = layEditorBL.GetRelatedLayoutDetails(currWs.Name, lyt.LayoutIndex);
                    lstLytDtls.Reverse();
                    for (int i = 0; i < lstLytDtls.Count; i++)
                    {
                        LayoutDetails LytObj = lstLytDtls[i];
                        List<string> dCols = GetDateColumnsForGroupCompany(extStartDate, extEnddate, currWs, LytObj, lytType);
                        if (dCols != null)
                        {
                            foreach (string col in dCols)
                            {
                                SetNewDateString(col, currWs, LytObj, true, false);
                            }
                            SetDatesInLayout(StDate, EndDate, currWs, LytObj, "New date-New date", false, true);
                        }
                    }
                }

                // As in AddDateToLayout, the combined date formulas are rebuilt from a fresh read
                // of the related layouts.
                List<LayoutDetails> lstLytDtsInSheet = layEditorBL.GetRelatedLayoutDetails(currWs.Name, lyt.LayoutIndex);
                ChangeCombineDateFormula(lstLytDtsInSheet, currWs);
            }
            catch(Exception ex)
            {
                // Unlike AddDateToLayout, errors here are always logged and shown to the user and
                // are never passed on to the caller.
                ApplicationLog.WriteLog(ex);
                MsgBox.Show(MessageResource.GEN_02, ex);
            }
        }

        #endregion "Custom Date Section Functions"
    }
}
