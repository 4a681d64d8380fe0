/*
 * Removes date rows and columns from report layouts on an Excel worksheet, clears the restated
 * row, re-applies restated markings, and inserts comparative date columns. DeleteDateFromLayout
 * picks a strategy from the layout's by-date and by-company customization and from whether a
 * nature-of-report dimension is present. It then either deletes whole row blocks of related
 * layouts or deletes single date columns with a left shift, and finally rebuilds the combined-date
 * formulas. AddColumnsInLayout asks IsComparitiveDateColumnToBeAdded about each column and
 * corrects later column letters for each insert. The restated methods depend on the shared
 * CommonData._IsRestated flag and, for the default extended link, on CommonData._WORKBOOK.
 */
using System.Linq;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.Vbe.Interop;
using iFile.iFileCore.Classes;
using iFile.iFileCustom.Utility;
using iFile.iFileCore;
using Microsoft.Office.Interop.Excel;
using Excel = Microsoft.Office.Interop.Excel;
using TaxonomyLoader;
namespace iFile.iFileCore.Classes
{
    partial class CustomDateEditor
    {
        /// <summary>
        /// Removes the period from StDate to EndDate from the layout lyt and its related layouts on
        /// currWs. lytType limits the group-company branches to "Consolidated" or "Separate", and
        /// null means both. Any exception is logged and shown rather than thrown, and deletions
        /// made before the failure stay on the sheet.
        /// </summary>
        public void DeleteDateFromLayout(string StDate, string EndDate, LayoutDetails lyt, Worksheet currWs, string lytType)
        {
            try
            {
                // Layouts of type "LytTxb" and "LytTpl" are left untouched.
                if ((lyt.LayoutType != "LytTxb" && lyt.LayoutType != "LytTpl"))
                {
                    SheetDetails sheetDtl = new SheetDetails(currWs.Name);
                    if (sheetDtl != null)
                    {
                        // Nothing is deleted unless the sheet's extended link allows the "Date"
                        // attribute.
                        if (CommonData.IsAttributeAllowed(sheetDtl.ExtendedLink, "Date"))
                        {
                            // Layouts with no top placeholders, or with no customization, are
                            // skipped, and so is the formula update at the end.
                            if (!(lyt.TopPlaceholders().Count == 0) && lyt.LytCustomization != null)
                            {
                                LayoutEditorBL _LayoutBL = new LayoutEditorBL();
                                GroupCompanyEditor objGroupCmpyEditor = new GroupCompanyEditor();

                                // By-date layouts lose a whole block of rows per related layout or
                                // a set of date columns. Other layouts lose date columns in every
                                // related layout.
                                if (System.Convert.ToBoolean(lyt.LytCustomization.LayoutByDate))
                                {
                                    if (System.Convert.ToBoolean(lyt.LytCustomization.LayoutByCompany))
                                    {
                                        int natureDimensionStRow;
                                        // With no nature-of-report dimension, only the
                                        // consolidated related layouts are checked, and only when
                                        // lytType is "Consolidated" or null.
                                        if (!GroupCompanyEditor.IsNatureOfReportDimensionPresent(lyt, currWs, out natureDimensionStRow))
                                        {
                                            if (lytType == "Consolidated" || lytType == null)
                                            {
                                                // A null result means nothing is deleted in this
                                                // branch.
                                                var relatedLayouts = objGroupCmpyEditor.GetRelatedLayoutsForGroupCompany(lyt, currWs, "Consolidated");
                                                if (relatedLayouts != null)
                                                {
                                                    foreach (LayoutDetails itmlyt in relatedLayouts)
                                                    {
                                                        bool IsDatePresentInCurrColumnRange;

                                                        // The method's return value decides the deletion;
                                                        // the out flag is not read here.
                                                        if (CheckWhetherDateIsPresentInCurrentColumnRange(StDate, EndDate, itmlyt.TablePlaceholder.StartCol, itmlyt.TablePlaceholder.EndCol, currWs, itmlyt, out IsDatePresentInCurrColumnRange))
                                                        {
                                                            // Addresses are built by joining a column letter and
                                                            // a row number. With start "B" and row 10 and end
                                                            // "F" and row 20, the range is "B10:F22", widened to
                                                            // whole rows 10 to 22, so the two rows below the
                                                            // layout go as well.
                                                            Range drange = currWs.Range[itmlyt.GetActualStartCol() + itmlyt.GetActualStartRow(), itmlyt.GetActualEndCol() + (itmlyt.GetActualEndRow() + 2)].EntireRow;
                                                            drange.Delete(XlDeleteShiftDirection.xlShiftUp);
                                                        }
                                                    }
                                                }

                                            }
                                        }
                                        else
                                        {
                                            //Consolidated

                                            if (lytType == "Consolidated" || lytType == null)
                                            {
                                                // Same deletion as the branch above, taken when the
                                                // nature-of-report dimension is present.
                                                var relatedLayouts = objGroupCmpyEditor.GetRelatedLayoutsForGroupCompany(lyt, currWs, "Consolidated");
                                                if (relatedLayouts != null)
                                                {
                                                    foreach (LayoutDetails itmlyt in relatedLayouts)
                                                    {
                                                        bool IsDatePresentInCurrColumnRange;

                                                        if (CheckWhetherDateIsPresentInCurrentColumnRange(StDate, EndDate, itmlyt.TablePlaceholder.StartCol, itmlyt.TablePlaceholder.EndCol, currWs, itmlyt, out IsDatePresentInCurrColumnRange))
                                                        {
                                                            Range drange = currWs.Range[itmlyt.GetActualStartCol() + itmlyt.GetActualStartRow(), itmlyt.GetActualEndCol() + (itmlyt.GetActualEndRow() + 2)].EntireRow;
                                                            drange.Delete(XlDeleteShiftDirection.xlShiftUp);
                                                        }
                                                    }
                                                }

                                            }
                                            //Separate
                                            if (lytType == "Separate" || lytType == null)
                                            {
                                                // With the dimension present, the separate related
                                                // layouts are handled after the consolidated ones
                                                // when lytType is null.
                                                var relatedLayouts = objGroupCmpyEditor.GetRelatedLayoutsForGroupCompany(lyt, currWs, "Separate");
                                                if (relatedLayouts != null)
                                                {
                                                    foreach (LayoutDetails itmlyt in relatedLayouts)
                                                    {
                                                        bool IsDatePresentInCurrColumnRange;
                                                        if (CheckWhetherDateIsPresentInCurrentColumnRange(StDate, EndDate, itmlyt.TablePlaceholder.StartCol, itmlyt.TablePlaceholder.EndCol, currWs, itmlyt, out IsDatePresentInCurrColumnRange))
                                                        {
                                                            Range drange = currWs.Range[itmlyt.GetActualStartCol() + itmlyt.GetActualStartRow(), itmlyt.GetActualEndCol() + (itmlyt.GetActualEndRow() + 2)].EntireRow;
                                                            drange.Delete(XlDeleteShiftDirection.xlShiftUp);
                                                        }
                                                    }
                                                }
                                            }

                                        }
                                    }
                                    else
                                    {
                                        int natureDimensionStRow;
                                        // A by-date layout that is not by company falls back to
                                        // the consolidated row deletion when no nature-of-report
                                        // dimension is present.
                                        if (!GroupCompanyEditor.IsNatureOfReportDimensionPresent(lyt, currWs, out natureDimensionStRow))
                                        {
                                            var relatedLayouts = objGroupCmpyEditor.GetRelatedLayoutsForGroupCompany(lyt, currWs, "Consolidated");
                                            if (relatedLayouts != null)
                                            {
                                                foreach (LayoutDetails itmlyt in relatedLayouts)
                                                {
                                                    bool IsDatePresentInCurrColumnRange;

                                                    if (CheckWhetherDateIsPresentInCurrentColumnRange(StDate, EndDate, itmlyt.TablePlaceholder.StartCol, itmlyt.TablePlaceholder.EndCol, currWs, itmlyt, out IsDatePresentInCurrColumnRange))
                                                    {
                                                        Range drange = currWs.Range[itmlyt.GetActualStartCol() + itmlyt.GetActualStartRow(), itmlyt.GetActualEndCol() + (itmlyt.GetActualEndRow() + 2)].EntireRow;
                                                        drange.Delete(XlDeleteShiftDirection.xlShiftUp);
                                                    }
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // Otherwise the date columns to remove are looked up
                                            // in lyt alone.
                                            List<string> DateColumns = GetDateColumnsForGroupCompany(StDate, EndDate, currWs, lyt, lytType);
                                            if (DateColumns != null)
                                            {
                                                // The table width is the character distance from
                                                // StartCol to EndCol plus one, so B to E gives 4.
                                                // Columns are deleted only while some non-date
                                                // columns remain. If all 4 are date columns, the
                                                // whole row block goes instead.
                                                if (DateColumns.Count != (ExtensionMethods.Asc(lyt.TablePlaceholder.EndCol) - ExtensionMethods.Asc(lyt.TablePlaceholder.StartCol)) + 1)
                                                {
                                                    // Deleting from the rightmost column first keeps the
                                                    // letters still in the list valid, because a left
                                                    // shift only moves cells to the right of the deleted
                                                    // column.
                                                    DateColumns.Reverse();
                                                    foreach (string currCol in DateColumns)
                                                    {
                                                        Range drange = currWs.Range[currCol + lyt.GetActualStartRow(), currCol + lyt.GetActualEndRow()];
                                                        drange.Delete(XlDeleteShiftDirection.xlShiftToLeft);
                                                    }
                                                }
                                                else
                                                {
                                                    // Every column matched a date, so the layout's rows
                                                    // plus the two rows below are removed whole.
                                                    Range drange = currWs.Range[lyt.GetActualStartCol() + lyt.GetActualStartRow(), lyt.GetActualEndCol() + (lyt.GetActualEndRow() + 2)].EntireRow;
                                                    drange.Delete(XlDeleteShiftDirection.xlShiftUp);
                                                }
                                            }

                                        }
                                    }
                                }
                                else
                                {
                                    // For layouts that are not by date, date columns are removed
                                    // in each related layout.
                                    List<LayoutDetails> lstLayouts = _LayoutBL.GetRelatedLayoutDetails(currWs.Name, lyt.LayoutIndex);
                                    // The related layouts are handled in reverse of the order the
                                    // list returns.
                                    lstLayouts.Reverse();
                                    for (int idx = 0; idx < lstLayouts.Count; ++idx)
                                    {
                                        LayoutDetails itmlyt = lstLayouts[idx];
                                        List<string> DateColumns = GetDateColumnsForGroupCompany(StDate, EndDate, currWs, itmlyt, lytType);
                                        if (DateColumns != null)
                                        {
                                            // Right to left again, so the remaining column letters
                                            // of this layout stay valid.
                                            DateColumns.Reverse();
                                            foreach (string currCol in DateColumns)
                                            {
                                                // Only the layout's own rows shift left, so cells
                                                // outside those rows keep their places.
                                                Range drange = currWs.Range[currCol + itmlyt.GetActualStartRow(), currCol + itmlyt.GetActualEndRow()];
                                                drange.Delete(XlDeleteShiftDirection.xlShiftToLeft);
                                            }
                                        }

                                    }
                                }
                                // The related layouts are fetched again after the deletions, so
                                // the formula update sees the current positions.
                                var lytRelated = _LayoutBL.GetRelatedLayoutDetails(currWs.Name, lyt.LayoutIndex);
                                ChangeCombineDateFormula(lytRelated, currWs);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The error is logged, then reported to the user through the general message.
                ApplicationLog.WriteLog(ex);
                MsgBox.Show(MessageResource.GEN_02, ex);
            }
        }

        /// <summary>
        /// When the restated flag is set and the layout has no restated domain, deletes the sheet
        /// row directly above the layout's first "#STDT#" placeholder. Errors are logged and shown,
        /// not thrown.
        /// </summary>
        public void ClearRestatedRow(LayoutDetails lyt, Worksheet currWs)
        {
            try
            {
                string hiddenCell = string.Empty;

                if (CommonData._IsRestated)
                {
                    // The hidden cell returned through the out parameter is not used here.
                    if (!IsRestatedDomainPresentInLayout(lyt, currWs, out hiddenCell))
                    {
                        foreach (Placeholder plcHld in lyt.Placeholders)
                        {
                            // Only the first "#STDT#" placeholder is used; the loop stops after
                            // it.
                            if (plcHld.PlaceholderId == "#STDT#")
                            {
                                // A placeholder starting at row 8 removes row 7. The column letter
                                // only completes the cell address, since the entire row is
                                // deleted.
                                int sRow = plcHld.StartRow - 1;
                                currWs.Range[lyt.GetActualStartCol() + sRow].EntireRow.Delete(XlDeleteShiftDirection.xlShiftUp);
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ApplicationLog.WriteLog(ex);
                MsgBox.Show(MessageResource.GEN_02, ex);
            }
        }

        /// <summary>
        /// Rebuilds the restated markings in every root layout of the named sheet from the global
        /// restated flag. Unlike the delete methods, this method has no catch, so exceptions reach
        /// the caller.
        /// </summary>
        public void AddRemoveRestatedInDefaultExtLink(string sheetName)
        {
            // The sheet is looked up by name in the shared workbook.
            Excel.Worksheet currws = CommonData._WORKBOOK.Sheets[sheetName] as Excel.Worksheet;

            LayoutEditorBL _LayoutBL = new LayoutEditorBL();

            if (CommonData._IsRestated)
            {
                // The second argument is true in both branches, so both work on the same set of
                // root layouts.
                var rootLayout = _LayoutBL.GetRootLayoutDetail(currws, true);
                if (rootLayout != null && rootLayout.Count != 0)
                {
                    // Root layouts are handled in reverse of the returned order.
                    rootLayout.Reverse();
                    for (int idx = 0; idx < rootLayout.Count; ++idx)
                    {
                        LayoutDetails itmlyt = rootLayout[idx];

                        // The global previous period is formatted as day/month/four-digit year
                        // before it is handed to the clear and set calls.
                        string prevStDateStr = GetPlaceholderValue.GlobalPreviousStartDate().ToString("dd/MM/yyyy");
                        string prevEnDateStr = GetPlaceholderValue.GlobalPreviousEndDate().ToString("dd/MM/yyyy");

                        // Existing restated markings are cleared first, so setting them again does
                        // not add to ones already there.
                        ClearRestatedInLayout(prevStDateStr, prevEnDateStr, currws, itmlyt, null, true);

                        //CHecking is restated is there, then add here
                        if (CommonData._IsRestated)
                        {
                            // The flag is read again after the clear, just before the markings are
                            // set.
                            SetRestatedInLayout(prevStDateStr, prevEnDateStr, currws, itmlyt, null, true);
                        }
                    }
                }
            }
            else
            {
                var rootLayout = _LayoutBL.GetRootLayoutDetail(currws, true);
                if (rootLayout != null && rootLayout.Count != 0)
                {
                    rootLayout.Reverse();
                    for (int idx = 0; idx < rootLayout.Count; ++idx)
                    {
                        LayoutDetails itmlyt = rootLayout[idx];
                        // With restated off, markings are only cleared, and empty strings are
                        // passed as the dates.
                        ClearRestatedInLayout(string.Empty, string.Empty, currws, itmlyt, null, true);
                    }
                }
            }
        }

        /// <summary>
        /// Inserts a comparative date column to the right of each listed column that qualifies,
        /// fills it by copying the column, and writes its new date header.
        /// </summary>
        private void AddColumnsInLayout(Worksheet currWs, string strCol, LayoutDetails lytDet)
        {
            // strCol is a comma-separated list of column letters, given right to left; an empty
            // string yields one empty entry.
            List<string> lstColStrings = strCol.Split(",".ToCharArray()).ToList();
            // The list is walked left to right, in the reverse of the given order.
            lstColStrings.Reverse();

            string currCol = string.Empty;
            int idx = 0;

            for (int i = 0; i < lstColStrings.Count; i++)
            {
                currCol = lstColStrings[i];

                bool IsCurrentColMergelable = false;
                // The out flag passes on whether a numeric primary was found, and SetNewDateString
                // receives it as its last argument.
                if ((IsComparitiveDateColumnToBeAdded(currCol, currWs, lytDet, out IsCurrentColMergelable)))
                {
                    //This indicate that add up this column
                    Range sourceRange = currWs.Range[currCol + lytDet.GetActualStartRow(), currCol + lytDet.GetActualEndRow()];
                    // The new column's letter is the current letter moved up one character code,
                    // so "C" gives "D". The range covers only the layout's actual rows.
                    Range destinyRange = currWs.Range[ExtensionMethods.Chr(ExtensionMethods.Asc(currCol) + 1) + lytDet.GetActualStartRow(), ExtensionMethods.Chr(ExtensionMethods.Asc(currCol) + 1) + lytDet.GetActualEndRow()];
                    // Cells from the new column to the right in those rows shift right, and the
                    // copied source fills the inserted space.
                    destinyRange.Insert(XlInsertShiftDirection.xlShiftToRight, sourceRange.Copy());
                    // The date header is written into the new column, not the source.
                    SetNewDateString(ExtensionMethods.Chr(ExtensionMethods.Asc(currCol) + 1), currWs, lytDet, false, IsCurrentColMergelable);
                    if (i + 1 < lstColStrings.Count)
                    {
                        idx = idx + 1;
                        // After a column is inserted to the right, every column still to be
                        // handled has moved one letter further right. idx counts the inserts so
                        // far and is added to the next letter: with "D,B" reversed to "B,D" and B
                        // receiving a column, D becomes E.
                        lstColStrings[i + 1] = ExtensionMethods.Chr(ExtensionMethods.Asc(lstColStrings[i + 1]) + idx);
                    }
                }
                else if (i + 1 < lstColStrings.Count)
                {
                    // A column that gets no comparative column still has the earlier inserts to
                    // its left, so the next letter moves by them all the same.
                    lstColStrings[i + 1] = ExtensionMethods.Chr(ExtensionMethods.Asc(lstColStrings[i + 1]) + idx);
                }
            }
        }

        /// <summary>
        /// This will indicate whether a comparative date column is to be added in the layout
        /// </summary>
        private bool IsComparitiveDateColumnToBeAdded(string col, Worksheet currWs, LayoutDetails lytDet, out bool IsCmpRowHandle)
        {
            // The flag stays false unless a vertical primary scan finds a numeric element.
            IsCmpRowHandle = false;
            // The primary checks run only for layouts that are not by date and have comparative
            // dates switched on.
            if (!Convert.ToBoolean(lytDet.LytCustomization.LayoutByDate))
            {
                if (Convert.ToBoolean(lytDet.LytCustomization.ComparitiveDate))
                {
                    var taxoxManagen = new TaxonomyManaging();
                    // Whether primaries run down a column or across a row decides which cells are
                    // checked.
                    Placeholder primPlcHld = lytDet.GetPrecedencePlaceholder("#PRIM#");
                    PrimaryElement primEl = null;
                    // For vertical primaries, col is not used; the whole table's row range is
                    // scanned in the left primary column.
                    if (lytDet.IsPlaceholderVertical(primPlcHld))
                    {
                        bool isPresent = false;
                        for (int currRow = lytDet.TablePlaceholder.StartRow; currRow <= lytDet.TablePlaceholder.EndRow; currRow++)
                        {
                            // Convert.ToString turns an empty cell's null Value2 into an empty
                            // string, and that row is skipped.
                            string strPrimary = System.Convert.ToString(((Worksheet)currWs).Range[lytDet.GetLeftPrimaryCol() + (currRow), Type.Missing].Value2);
                            if (!string.IsNullOrEmpty(strPrimary))
                            {
                                primEl = new PrimaryElement();
                                // The cell text is parsed into the element's href, label and role,
                                // and the href is used for the taxonomy lookup.
                                primEl.SetElHrfLabRol(strPrimary);

                                if (primEl != null)
                                {
                                    TaxonomyLoader.XsdElement drElement;
                                    drElement = taxoxManagen.GetElementDetailByHref(primEl.ElHref);

                                    string xbrlType = drElement.Type;
                                    // Types that are not known are mapped to their known base type
                                    // before the numeric test.
                                    if (!XbrlType.IsKnownXbrlType(xbrlType))
                                    {
                                        xbrlType = XbrlType.GetKnownBaseType(xbrlType);
                                    }
                                    if ((xbrlType != null) && xbrlType != string.Empty)
                                    {
                                        // The first numeric primary is enough: the flag and the
                                        // result are set and the scan stops.
                                        if (XbrlType.IsNumericType(xbrlType))
                                        {
                                            IsCmpRowHandle = true;
                                            isPresent = true;
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                        // The result is false when no row in the table holds a numeric primary.
                        return isPresent;
                    }
                    else
                    {
                        // For horizontal primaries, only the primary in column col, top primary
                        // row, is checked.
                        string strPrimary = System.Convert.ToString(((Worksheet)currWs).Range[col + lytDet.GetTopPrimaryRow(), Type.Missing].Value2);
                        if (!string.IsNullOrEmpty(strPrimary))
                        {
                            primEl = new PrimaryElement();
                            primEl.SetElHrfLabRol(strPrimary);

                            if (primEl != null)
                            {
                                TaxonomyLoader.XsdElement drElement;
                                drElement = taxoxManagen.GetElementDetailByHref(primEl.ElHref);

                                string xbrlType = drElement.Type;
                                if (!XbrlType.IsKnownXbrlType(xbrlType))
                                {
                                    xbrlType = XbrlType.GetKnownBaseType(xbrlType);
                                }

                                if ((xbrlType != null) && xbrlType != string.Empty)
                                {
                                    // A resolved type that is not numeric blocks the column. An
                                    // empty cell, or a type that resolves to null or empty, falls
                                    // through to true.
                                    if (!XbrlType.IsNumericType(xbrlType))
                                    {
                                        return false;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Reached when the layout is by date, when comparative dates are off, or when the
            // horizontal check did not return false.
            return true;
        }
    }
}
