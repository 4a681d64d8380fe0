/*
 * Copies layouts on an Excel worksheet and works out which table columns share the same start and
 * end dates. CopyLayout inserts a copy of a root layout's rows below another layout, reads the
 * copy back from the sheet, gives it a new ID and writes it, then empties its table cells and
 * certain placeholders. AddDateLayout finds the last layout related to a group or company root and
 * copies the root below it with CopyLayout, then resets the date string of each column.
 * GetDifferentDate and GetDateColumnsForGroupCompany read the date cells column by column.
 * SetRestatedInLayout and ClearRestatedInLayout gather related layouts, reverse their order, and
 * pass each one to AddRestateDomain or DeleteRestatedDomain.
 */
using iFile.iFileCustom.Utility;
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace iFile.iFileCore.Classes
{
    partial class CustomDateEditor
    {
        /// <summary>
        /// Copies the layout to next available space.
        /// </summary>
        /// <param name="currWs">The curr ws.</param>
        /// <param name="rootLyt">The root lyt.</param>
        /// <param name="tempLyt">The temporary lyt.</param>
        /// <param name="rowNo">No of the row.</param>
        /// <returns></returns>
        public LayoutDetails CopyLayout(Microsoft.Office.Interop.Excel.Worksheet currWs, LayoutDetails rootLyt, LayoutDetails tempLyt, ref int rowNo)
        {
            // newLyt stays null when tempLyt is null, or when an exception is raised before it is
            // assigned; AddDateLayout checks for that null.
            LayoutDetails newLyt = null;
            try
            {
                if (tempLyt != null)
                {
                    LayoutEditorBL layEdtBL = new LayoutEditorBL();
                    // Column letter and row number are joined as strings to build the cell
                    // address, e.g. "B" + 5 gives "B5". With root rows 5 to 20, EntireRow widens
                    // the block to whole rows 5 to 22, since two rows past the end are included.
                    Microsoft.Office.Interop.Excel.Range sourceLytRange = currWs.Range[rootLyt.GetActualStartCol() + rootLyt.GetActualStartRow(), rootLyt.GetActualEndCol() + (rootLyt.GetActualEndRow() + 2)].EntireRow;

                    // The insertion point is four rows below tempLyt.EndRow, e.g. EndRow 40 gives
                    // row 44. Inserting with xlShiftDown pushes the rows already there downward,
                    // so the copied rows land at that point.
                    Microsoft.Office.Interop.Excel.Range targetLytRange = currWs.Range[tempLyt.GetActualStartCol() + (tempLyt.EndRow + 4), Type.Missing].EntireRow;
                    targetLytRange.Insert(Microsoft.Office.Interop.Excel.XlInsertShiftDirection.xlShiftDown, sourceLytRange.Copy(Type.Missing));

                    // The sheet is read again after the insert so the list reflects the shifted
                    // rows and includes the copy. The copy is then found through the cell where it
                    // was inserted.
                    List<LayoutDetails> lytDetailList = layEdtBL.GetLayoutDetailsFromSheet(currWs.Name, false);
                    newLyt = layEdtBL.GetLayoutForCell(tempLyt.GetActualStartCol(), tempLyt.EndRow + 4, ref lytDetailList);
                    // newLyt is passed by ref, so this call can complete or replace the found
                    // layout from its sheet coordinates.
                    layEdtBL.GetLayoutDetailsFromLayoutCordinates(ref currWs, ref newLyt, true);
                    // The copy is marked non-root and given a fresh GUID before
                    // WriteLayoutInformation runs, so the written information carries the new
                    // identity instead of the root's.
                    newLyt.IsRoot = false;

                    newLyt.LayoutID = Guid.NewGuid().ToString();
                    newLyt.WriteLayoutInformation(ref currWs);

                    // rowNo reports the row four below the copy's end, the same gap used for the
                    // insertion above.
                    rowNo = newLyt.EndRow + 4;
                    // The table area is cleared cell by cell, and columns are stepped through by
                    // converting the column letters with Asc and Chr. Unlocked cells lose their
                    // values. Locked cells keep theirs unless the text starts with
                    // TextData.RichTextKey. Comments are cleared from every cell in the area.
                    for (int row = newLyt.TablePlaceholder.StartRow; row <= newLyt.TablePlaceholder.EndRow; row++)
                    {
                        for (int col = ExtensionMethods.Asc(newLyt.TablePlaceholder.StartCol); col <= ExtensionMethods.Asc(newLyt.TablePlaceholder.EndCol); col++)
                        {
                            Microsoft.Office.Interop.Excel.Range currRange = currWs.Range[ExtensionMethods.Chr(col) + row, Type.Missing];
                            if (currRange.Locked == false)
                            {
                                currRange.Value2 = null;
                            }
                            else
                            {
                                // Appending string.Empty turns the cell value into text, so the
                                // prefix test can run on numbers as well as strings.
                                if ((currRange.Value2 != null) && ((currRange.Value2 + string.Empty).StartsWith(TextData.RichTextKey)))
                                {
                                    currRange.Value2 = null;
                                }
                            }
                            currRange.ClearComments();
                        }
                    }

                    if (!newLyt.IsRoot)
                    {
                        // Placeholders with either of these two IDs get the same treatment as the
                        // chart placeholder below: value emptied, hatched with a light-down
                        // pattern, and locked.
                        List<Placeholder> currPlaceholders = newLyt.Placeholders.FindAll(delegate (Placeholder currPlch)
                        {
                            return ((currPlch.PlaceholderId == "#ETPHDAT#" || currPlch.PlaceholderId == "#ETPHDAY#"));
                        });

                        if (currPlaceholders != null)
                        {
                            foreach (Placeholder currPlaceholder in currPlaceholders)
                            {
                                // Each placeholder's range runs from StartCol+StartRow to
                                // EndCol+EndRow, and the same address is built for all three
                                // writes.
                                currWs.Range[currPlaceholder.StartCol + currPlaceholder.StartRow, currPlaceholder.EndCol + currPlaceholder.EndRow].Value2 = null;
                                currWs.Range[currPlaceholder.StartCol + currPlaceholder.StartRow, currPlaceholder.EndCol + currPlaceholder.EndRow].Interior.Pattern = Microsoft.Office.Interop.Excel.XlPattern.xlPatternLightDown;
                                currWs.Range[currPlaceholder.StartCol + currPlaceholder.StartRow, currPlaceholder.EndCol + currPlaceholder.EndRow].Locked = true;
                            }
                        }
                        // Find returns only the first chart placeholder, or null when there is
                        // none, so the block below is skipped.
                        Placeholder currChartPlaceholder = newLyt.Placeholders.Find(delegate (Placeholder currPlch)
                        {
                            return (currPlch.PlaceholderId == CommonConstants.PLCH_CHART);
                        });

                        if (currChartPlaceholder != null)
                        {
                            currWs.Range[currChartPlaceholder.StartCol + currChartPlaceholder.StartRow, currChartPlaceholder.EndCol + currChartPlaceholder.EndRow].Value2 = null;
                            currWs.Range[currChartPlaceholder.StartCol + currChartPlaceholder.StartRow, currChartPlaceholder.EndCol + currChartPlaceholder.EndRow].Interior.Pattern = Microsoft.Office.Interop.Excel.XlPattern.xlPatternLightDown;
                            currWs.Range[currChartPlaceholder.StartCol + currChartPlaceholder.StartRow, currChartPlaceholder.EndCol + currChartPlaceholder.EndRow].Locked = true;
                        }
                    }
                }
            }
            catch
            {
                // do nothing
            }
            return newLyt;
        }

        /// <summary>
        /// Gets the different date.
        /// </summary>
        /// <param name="ws">The ws.</param>
        /// <param name="lyt">The lyt.</param>
        /// <param name="strTag">The string tag.</param>
        /// <returns></returns>
        public int GetDifferentDate(Microsoft.Office.Interop.Excel.Worksheet ws, LayoutDetails lyt, string strTag)
        {
            // -1 is returned only when a start column cannot be found. A layout with no
            // PLCH_DIFFDATE placeholder returns 1 straight away.
            int returnVal = -1;
            Placeholder plch = lyt.Placeholders.Find(delegate (Placeholder curPlch)
            {
                return curPlch.PlaceholderId.Equals(CommonConstants.PLCH_DIFFDATE);
            });
            if (plch == null)
            {
                returnVal = 1;
                return returnVal;
            }
            string startCol = lyt.TablePlaceholder.StartCol;
            // For "Separate", startCol is replaced by the out column from
            // IsComapanyPlaceholderPresent. That value may be null, which leaves the result at -1.
            if (strTag == "Separate")
            {
                GroupCompanyEditor.IsComapanyPlaceholderPresent(lyt, ws, out startCol);
            }

            if (startCol != null)
            {
                returnVal = 1;
                // The first column's start date and end date are joined as text to form a key that
                // later columns are compared with.
                DateTime currStDate = GetPlaceholderValue.GetLocalStartDate(startCol, lyt.TablePlaceholder.StartRow, ref ws, ref lyt);

                string currdateColSt = (currStDate).ToString();
                DateTime currEndDate = GetPlaceholderValue.GetLocalEndDate(startCol, lyt.TablePlaceholder.StartRow, ref ws, ref lyt);
                currdateColSt = currdateColSt + (currEndDate).ToString();

                // Each following column adds one to the count until its date key equals the first
                // column's. Example: table B..G with periods P1, P2, P3, P1 from B gives C = 2, D
                // = 3, then E matches and stops at 3. If no column repeats, the result is the
                // number of columns from startCol to EndCol.
                for (int currCol = ExtensionMethods.Asc(startCol) + 1; currCol <= ExtensionMethods.Asc(lyt.TablePlaceholder.EndCol); currCol++)
                {
                    string dateCol = string.Empty;
                    currStDate = GetPlaceholderValue.GetLocalStartDate(ExtensionMethods.Chr(currCol), lyt.TablePlaceholder.StartRow, ref ws, ref lyt);
                    dateCol = currStDate.ToString();
                    currEndDate = GetPlaceholderValue.GetLocalEndDate(ExtensionMethods.Chr(currCol), lyt.TablePlaceholder.StartRow, ref ws, ref lyt);
                    dateCol = dateCol + (currEndDate).ToString();

                    if (currdateColSt == dateCol)
                        break;
                    else
                        returnVal += 1;
                }
            }
            return returnVal;
        }

        /// <summary>
        /// Gets the date columns for group company.
        /// </summary>
        /// <param name="StDate">The st date.</param>
        /// <param name="EndDate">The end date.</param>
        /// <param name="currWs">The curr ws.</param>
        /// <param name="lyt">The lyt.</param>
        /// <param name="strTag">The string tag.</param>
        /// <returns></returns>
        private List<string> GetDateColumnsForGroupCompany(string StDate, string EndDate, Microsoft.Office.Interop.Excel.Worksheet currWs,
            LayoutDetails lyt, string strTag)
        {
            // The result is null for "Separate" when there is no company column, or on any
            // exception. Otherwise it is a list, which may be empty.
            List<string> retColumns = null;
            try
            {
                string compPlch, startCol = string.Empty, endCol = string.Empty;
                bool compPresent;
                // compPlch receives the company column letter, which sets the column range for
                // each tag below.
                compPresent = GroupCompanyEditor.IsComapanyPlaceholderPresent(lyt, currWs, out compPlch);

                // "Separate" scans from the company column to the table end. "Consolidated" scans
                // from the table start to the column before the company column, or to the table
                // end when there is none. A null tag scans the whole table.
                if (strTag == "Separate")
                {
                    if (null != compPlch && compPlch != string.Empty)
                    {
                        startCol = compPlch;
                    }
                    else
                    {
                        retColumns = null;
                        return retColumns;
                    }
                    endCol = lyt.TablePlaceholder.EndCol;
                }
                else if (strTag == "Consolidated")
                {
                    startCol = lyt.TablePlaceholder.StartCol;
                    if (null != compPlch && compPlch != string.Empty)
                    {
                        // Example: company column "E" gives endCol "D".
                        endCol = ExtensionMethods.Chr(ExtensionMethods.Asc(compPlch) - 1);
                    }
                    else
                    {
                        endCol = lyt.TablePlaceholder.EndCol;
                    }
                }
                else if (strTag == null)
                {
                    startCol = lyt.TablePlaceholder.StartCol;
                    endCol = lyt.TablePlaceholder.EndCol;
                }

                retColumns = new List<string>();

                for (int i = ExtensionMethods.Asc(startCol); i <= ExtensionMethods.Asc(endCol); i++)
                {
                    // Only the first "#STDT#" top placeholder is used for each column, because of
                    // the break below. Its row holds the start date and the next row holds the end
                    // date.
                    foreach (Placeholder plch in lyt.TopPlaceholders())
                    {
                        if (plch.PlaceholderId == "#STDT#")
                        {
                            Microsoft.Office.Interop.Excel.Range stDateRange = currWs.Range[ExtensionMethods.Chr
                                (i) + plch.StartRow, Type.Missing];
                            Microsoft.Office.Interop.Excel.Range endDateRange = currWs.Range[ExtensionMethods.Chr
                                (i) + (plch.StartRow + 1), Type.Missing];

                            // The cell values are compared as text, exactly as given, with the
                            // StDate and EndDate arguments.
                            string stDate = Convert.ToString(Convert.ToString(stDateRange.Value2));
                            string endDate = Convert.ToString(Convert.ToString(endDateRange.Value2));

                            if (!string.IsNullOrEmpty(stDate) && !string.IsNullOrEmpty(endDate))
                            {
                                if (stDate == StDate && endDate == EndDate)
                                {
                                    retColumns.Add(ExtensionMethods.Chr(i));
                                }
                            }
                            else if (string.IsNullOrEmpty(stDate) && string.IsNullOrEmpty(endDate) && StDate == "01/01/0001" && EndDate == "01/01/0001")
                            {
                                retColumns.Add(ExtensionMethods.Chr(i));
                            }

                            break;
                        }
                    }
                }
            }
            catch
            {

            }
            return retColumns;
        }

        /// <summary>
        /// Adds the layout.
        /// </summary>
        /// <param name="currWs">The curr ws.</param>
        /// <param name="lyt">The lyt.</param>
        /// <param name="strTag">The string tag.</param>
        /// <param name="retRow">The ret row.</param>
        /// <returns></returns>
        private LayoutDetails AddDateLayout(Microsoft.Office.Interop.Excel.Worksheet currWs, LayoutDetails lyt, string strTag, ref int retRow)
        {
            LayoutDetails newLayout = null;
            // With no root layout for this group or company, null is returned and retRow is left
            // untouched.
            LayoutDetails rootLyt = GetRootLayoutForGroupOrCompany(lyt, currWs, strTag);
            if (rootLyt != null)
            {
                GroupCompanyEditor grpCompBL = new GroupCompanyEditor();
                List<LayoutDetails> existingLayouts = grpCompBL.GetRelatedLayoutsForGroupCompany(rootLyt, currWs, strTag);
                if (existingLayouts == null || existingLayouts.Count == 0)
                    return null;

                // The last related layout is the anchor, so the copy is inserted below it.
                LayoutDetails tempLyt = existingLayouts[existingLayouts.Count - 1];
                newLayout = CopyLayout(currWs, rootLyt, tempLyt, ref retRow);

                if (newLayout != null)
                {
                    // Each column of the new table, from its start letter to its end letter, gets
                    // SetNewDateString with both flags false.
                    for (int currCol = ExtensionMethods.Asc(newLayout.TablePlaceholder.StartCol); currCol <=
                        ExtensionMethods.Asc(newLayout.TablePlaceholder.EndCol); currCol++)
                    {
                        SetNewDateString(ExtensionMethods.Chr(currCol), currWs, newLayout, false, false);
                    }

                }
            }
            return newLayout;
        }

        /// <summary>
        /// Sets the restated in layout.
        /// </summary>
        /// <param name="StDate">The st date.</param>
        /// <param name="EndDate">The end date.</param>
        /// <param name="currWs">The curr ws.</param>
        /// <param name="lyt">The lyt.</param>
        /// <param name="strTag">The string tag.</param>
        /// <param name="IsGensheet">if set to <c>true</c> [is gensheet].</param>
        public void SetRestatedInLayout(string StDate, string EndDate, Microsoft.Office.Interop.Excel.Worksheet currWs, LayoutDetails lyt, string strTag, bool IsGensheet = false)
        {
            try
            {
                // Text-box and template layout types, and layouts with no top placeholders, are
                // left unchanged.
                if ((lyt.LayoutType == "LytTxb" || lyt.LayoutType == "LytTpl")
                    || lyt.TopPlaceholders().Count == 0)
                {
                    return;
                }

                LayoutEditorBL layEdtBL = new LayoutEditorBL();

                GroupCompanyEditor grpCompBL = new GroupCompanyEditor();
                List<LayoutDetails> relatedLayouts;

                // When LayoutByDate is set, related layouts come from the group/company lookup if
                // a tag is given, or otherwise from the sheet name and layout index. Only layouts
                // whose table column range passes CheckWhetherDateIsPresentInCurrentColumnRange
                // then get the restated domain.
                if (Convert.ToBoolean(lyt.LytCustomization.LayoutByDate) == true)
                {
                    relatedLayouts = new List<LayoutDetails>();
                    if (strTag != null)
                    {
                        relatedLayouts = grpCompBL.GetRelatedLayoutsForGroupCompany(lyt, currWs, strTag);
                    }
                    else
                    {
                        relatedLayouts = layEdtBL.GetRelatedLayoutDetails(currWs.Name, lyt.LayoutIndex);
                    }
                    if (relatedLayouts != null && relatedLayouts.Count > 0)
                    {
                        // Reverse works in place, so the layouts are handled in the opposite order
                        // to the one the lookup returned.
                        relatedLayouts.Reverse();

                        for (int i = 0; i < relatedLayouts.Count; i++)
                        {
                            LayoutDetails currRLayout = relatedLayouts[i];
                            bool isPresent;
                            if (CheckWhetherDateIsPresentInCurrentColumnRange(StDate, EndDate, currRLayout.TablePlaceholder.StartCol, currRLayout.TablePlaceholder.EndCol, currWs, currRLayout, out isPresent))
                            {
                                AddRestateDomain(StDate, EndDate, currWs, ref currRLayout, strTag);
                            }
                        }
                    }
                }
                else
                {
                    // Without LayoutByDate, every related layout found by sheet name and index
                    // gets the restated domain, with no date check.
                    List<LayoutDetails> relatedLayouts2 = layEdtBL.GetRelatedLayoutDetails(currWs.Name, lyt.LayoutIndex);
                    if (relatedLayouts2 != null && relatedLayouts2.Count > 0)
                    {
                        relatedLayouts2.Reverse();

                        for (int i = 0; i < relatedLayouts2.Count; i++)
                        {
                            LayoutDetails currRLayout = relatedLayouts2[i];
                            AddRestateDomain(StDate, EndDate, currWs, ref currRLayout, strTag);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is always logged. For a gensheet run it is rethrown to the caller.
                // Otherwise it is logged a second time and shown to the user with the GEN_02
                // message.
                ApplicationLog.WriteLog(ex);
                if (IsGensheet)
                {
                    throw;
                }
                else
                {
                    ApplicationLog.WriteLog(ex);
                    MsgBox.Show(MessageResource.GEN_02, ex);
                }
            }
        }

        /// <summary>
        /// Clears the restated in layout.
        /// </summary>
        /// <param name="StDate">The st date.</param>
        /// <param name="EndDate">The end date.</param>
        /// <param name="currWs">The curr ws.</param>
        /// <param name="lyt">The lyt.</param>
        /// <param name="strTag">The string tag.</param>
        /// <param name="IsClearAll">if set to <c>true</c> [is clear all].</param>
        public void ClearRestatedInLayout(string StDate, string EndDate, Microsoft.Office.Interop.Excel.Worksheet currWs, LayoutDetails lyt, string strTag, bool IsClearAll = false)
        {
            try
            {
                if ((lyt.LayoutType == "LytTxb" || lyt.LayoutType == "LytTpl")
                    || lyt.TopPlaceholders().Count == 0)
                {
                    return;
                }

                LayoutEditorBL layEdtBL = new LayoutEditorBL();

                GroupCompanyEditor grpCompBL = new GroupCompanyEditor();
                List<LayoutDetails> relatedLayouts;
                // The same lookup rules as SetRestatedInLayout apply. However, every related
                // layout goes to DeleteRestatedDomain without a date check, and IsClearAll is
                // passed through unchanged.
                if (Convert.ToBoolean(lyt.LytCustomization.LayoutByDate) == true)
                {
                    relatedLayouts = new List<LayoutDetails>();
                    if (strTag != null)
                    {
                        relatedLayouts = grpCompBL.GetRelatedLayoutsForGroupCompany(lyt, currWs, strTag);
                    }
                    else
                    {
                        relatedLayouts = layEdtBL.GetRelatedLayoutDetails(currWs.Name, lyt.LayoutIndex);
                    }

                    // The list is reversed so layouts are cleared in the opposite order to the one
                    // the lookup returned.
                    relatedLayouts.Reverse();

                    for (int i = 0; i < relatedLayouts.Count; i++)
                    {
                        LayoutDetails currRLayout = relatedLayouts[i];
                        DeleteRestatedDomain(StDate, EndDate, currWs, ref currRLayout, strTag, IsClearAll);
                    }
                }
                else
                {
                    List<LayoutDetails> RelatedLayouts = layEdtBL.GetRelatedLayoutDetails(currWs.Name, lyt.LayoutIndex);
                    if (RelatedLayouts != null && RelatedLayouts.Count > 0)
                    {
                        RelatedLayouts.Reverse();

                        for (int i = 0; i < RelatedLayouts.Count; i++)
                        {
                            LayoutDetails currRLayout = RelatedLayouts[i];
                            DeleteRestatedDomain(StDate, EndDate, currWs, ref currRLayout, strTag, IsClearAll);
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                // Unlike SetRestatedInLayout, errors here are never rethrown. They are logged and
                // shown to the user with the GEN_02 message.
                ApplicationLog.WriteLog(ex);
                MsgBox.Show(MessageResource.GEN_02, ex);
            }
        }
    }
}
