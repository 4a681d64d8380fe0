/*
 * Edits Excel worksheet layouts so that a table reports by the consolidated dimension, with its
 * figures split into Consolidated and Separate parts, and undoes that edit. AddCompanyToLayout
 * either copies each related layout's column block to its right or copies whole layouts through
 * CustomDateEditor.CopyLayout. SetGroupCompanyDomain then writes the chosen domain string into
 * each column's top domain cell and a localized label into the nature-of-report row.
 * DeleteCompanyFromLayout removes those columns or rows and calls ClearGroupCompanyDomain, which
 * deletes the dimension row and puts back the #GRPHEAD# header through AddGroupHeader. The static
 * Is… helpers find the dimension by reading domain cells, and the editing methods use them to tell
 * whether a layout is already split.
 */
using iFile.iFileCustom.Utility;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Excel = Microsoft.Office.Interop.Excel;

namespace iFile.iFileCore.Classes
{
    /// <summary>
    /// Holds no instance state: each call creates its own LayoutEditorBL, and the only state shared
    /// between calls is the static cached domain string and the CommonData globals it reads.
    /// </summary>
    class GroupCompanyEditor
    {
        /// <summary>
        /// Cache for GetCompanyDomainString and assigned only there; a null result leaves it null,
        /// so the next call computes the value again.
        /// </summary>
        private static string CompanyDomainString = null;

        /// <summary>
        /// Function to add the Company / Group Members items.
        /// </summary>
        /// <param name="lytDet"></param>
        /// <param name="currWs"></param>
        /// <param name="retRow"></param>
        /// <param name="IsGenSheet"></param>
        /// <returns></returns>
        public bool AddCompanyToLayout(LayoutDetails lytDet, Excel.Worksheet currWs, out int retRow, bool IsGenSheet = false)
        {
            // Returns true only from the branch that copies whole layouts, once at least one copy
            // has been made. Every guard exit, the company-only branch and the side-by-side branch
            // return false, even after they have changed the sheet. retRow is filled only by
            // CopyLayout.
            bool retVal = false;
            retRow = 0;
            SheetDetails sheetDetails = new SheetDetails(currWs.Name);
            if (sheetDetails != null)
            {
                try
                {
                    // Nothing is added unless the workbook's report nature is Consolidated and the
                    // layout is a table, not a text block (LytTxb) or a template (LytTpl).
                    if (CommonData._NatureofReport != "Consolidated")
                    {
                        return false;
                    }
                    else
                    {
                        if (lytDet.LayoutType == "LytTxb" || lytDet.LayoutType == "LytTpl")
                            return false;
                    }

                    // The sheet's extended link must also allow the Consolidated attribute.
                    if (!CommonData.IsAttributeAllowed(sheetDetails.ExtendedLink, "Consolidated"))
                    {
                        return false;
                    }

                    int natureOfReportRow;
                    // If the dimension row already exists, the layout was split before, so the
                    // call changes nothing; repeat calls therefore do not add columns twice.
                    if (IsNatureOfReportDimensionPresent(lytDet, currWs, out natureOfReportRow))
                    {
                        return false;
                    }
                    LayoutEditorBL layoutEditorBL = new LayoutEditorBL();
                    // Extended links listed in OnlyCompanyElr get no extra columns: every related
                    // layout is relabelled Separate in place and the method returns false. A text
                    // or template layout met in the loop ends the call at once, and the layouts
                    // handled before it stay relabelled.
                    if (CommonData._APPCONFIG.OnlyCompanyElr.Contains(sheetDetails.ExtendedLink.ElrPart()))
                    {
                        List<LayoutDetails> layoutDetailsList = layoutEditorBL.GetRelatedLayoutDetails(currWs.Name, lytDet.LayoutIndex);
                        if (layoutDetailsList != null && layoutDetailsList.Count > 0)
                        {
                            layoutDetailsList.Reverse();
                            for (int i = 0; i < layoutDetailsList.Count; i++)
                            {
                                LayoutDetails tmpLytDet = layoutDetailsList[i];
                                if (tmpLytDet.LayoutType == "LytTxb" || tmpLytDet.LayoutType == "LytTpl")
                                {
                                    return false;
                                }
                                string stCol = tmpLytDet.TablePlaceholder.StartCol;
                                string edCol = tmpLytDet.TablePlaceholder.EndCol;
                                SetGroupCompanyDomain(stCol, edCol, ref tmpLytDet, currWs, "Separate");
                            }
                        }
                        return false;
                    }

                    // LayoutByCompany false means a side-by-side split, where each table's column
                    // block is copied and inserted directly to its right. A text or template
                    // layout anywhere in the list returns false at once, leaving the layouts
                    // already handled in their edited state.
                    if (!Convert.ToBoolean(lytDet.LytCustomization.LayoutByCompany))
                    {
                        layoutEditorBL = new LayoutEditorBL();
                        List<LayoutDetails> layoutDetailsList = layoutEditorBL.GetRelatedLayoutDetails(currWs.Name, lytDet.LayoutIndex);

                        if (layoutDetailsList != null && layoutDetailsList.Count > 0)
                        {
                            layoutDetailsList.Reverse();

                            for (int i = 0; i < layoutDetailsList.Count; i++)
                            {
                                LayoutDetails tmpLytDet = layoutDetailsList[i];
                                if (tmpLytDet.LayoutType == "LytTxb" || tmpLytDet.LayoutType == "LytTpl")
                                {
                                    return false;
                                }
                                // Any #GRPHEAD# header row is removed before the dimension row is
                                // added; AddGroupHeader refuses to add a header where the
                                // dimension exists, so the two never stand together.
                                DeleteGroupHeader(tmpLytDet.TablePlaceholder.StartCol, tmpLytDet.TablePlaceholder.EndCol, ref tmpLytDet, currWs);
                                string cmpCol;
                                // Layouts that already have a column tagged with the consolidated
                                // dimension are skipped, so a second call does not copy their
                                // block again.
                                if (!IsComapanyPlaceholderPresent(tmpLytDet, currWs, out cmpCol))
                                {
                                    Excel.Range copyRange = currWs.Range[tmpLytDet.TablePlaceholder.StartCol + tmpLytDet.GetActualStartRow(), tmpLytDet.TablePlaceholder.EndCol + tmpLytDet.GetActualEndRow()];
                                    // The insertion point is the first column after the table;
                                    // inserting with xlShiftToRight pushes whatever stood there
                                    // further right instead of overwriting it.
                                    Excel.Range tmpLE = currWs.Range[(tmpLytDet.TablePlaceholder.EndCol.Asc() + 1).Chr() + tmpLytDet.GetActualStartRow()];
                                    tmpLE.Insert(Excel.XlInsertShiftDirection.xlShiftToRight, copyRange.Copy());

                                    string startCol = tmpLytDet.TablePlaceholder.StartCol;
                                    string endCol = tmpLytDet.TablePlaceholder.EndCol;
                                    // Worked example: a table spanning B..D gives colOffset 3, so
                                    // the copied block is E..G (cStartCol E, cEndCol G), and the
                                    // layout's EndCol moves three columns to the right.
                                    int colOffset = endCol.Asc() - startCol.Asc() + 1;

                                    string cStartCol = (endCol.Asc() + 1).Chr();
                                    string cEndCol = (endCol.Asc() + colOffset).Chr();

                                    // The new block gets its column widths set, its unlocked table
                                    // cells emptied and its copied comments removed, so the copy
                                    // keeps its structure but none of the original's values.
                                    SetNewCompanyColumns(cStartCol, cEndCol, tmpLytDet, currWs);
                                    tmpLytDet.EndCol = (tmpLytDet.EndCol.Asc() + colOffset).Chr();

                                    // Coordinates are read again from the sheet with the widened
                                    // EndCol, so SetGroupCompanyDomain works on the layout as it
                                    // now stands.
                                    layoutEditorBL.GetLayoutDetailsFromLayoutCordinates(ref currWs, ref tmpLytDet, true);

                                    // The original columns get the Consolidated tag and the copied
                                    // columns get Separate; the first call also creates the
                                    // dimension row when it does not exist yet.
                                    SetGroupCompanyDomain(startCol, endCol, ref tmpLytDet, currWs, "Consolidated");
                                    SetGroupCompanyDomain(cStartCol, cEndCol, ref tmpLytDet, currWs, "Separate");
                                }
                            }
                        }
                    }
                    else
                    {
                        // LayoutByCompany true: the existing layouts are tagged Consolidated in
                        // place, and then each one is copied as a whole new layout tagged
                        // Separate.
                        layoutEditorBL = new LayoutEditorBL();
                        List<LayoutDetails> layoutDetailsList = layoutEditorBL.GetRelatedLayoutDetails(currWs.Name, lytDet.LayoutIndex);
                        List<LayoutDetails> tmpLytsList = new List<LayoutDetails>();
                        if (layoutDetailsList != null && layoutDetailsList.Count > 0)
                        {
                            layoutDetailsList.Reverse();
                            for (int t = 0; t < layoutDetailsList.Count; t++)
                            {
                                LayoutDetails tmpLytDet = layoutDetailsList[t];
                                if (tmpLytDet.LayoutType == "LytTxb" || tmpLytDet.LayoutType == "LytTpl")
                                {
                                    return false;
                                }
                                DeleteGroupHeader(tmpLytDet.TablePlaceholder.StartCol, tmpLytDet.TablePlaceholder.EndCol, ref tmpLytDet, currWs);

                                string startCol = tmpLytDet.TablePlaceholder.StartCol;
                                string endCol = tmpLytDet.TablePlaceholder.EndCol;

                                SetGroupCompanyDomain(startCol, endCol, ref tmpLytDet, currWs, "Consolidated");
                                layoutDetailsList[t] = tmpLytDet;
                            }
                            for (int t = 0; t < layoutDetailsList.Count; t++)
                            {
                                LayoutDetails tmpLytDet = layoutDetailsList[t];
                                // Each layout is looked up again by LayoutID in a fresh read of
                                // the sheet and its coordinates refreshed, so the copy starts from
                                // the layout as stored after the tagging above, not from the
                                // in-memory object.
                                LayoutDetails layoutDetails = layoutEditorBL.GetLayoutDetailsFromSheet(currWs.Name, false).Find(p => p.LayoutID == tmpLytDet.LayoutID);
                                layoutEditorBL.GetLayoutDetailsFromLayoutCordinates(ref currWs, ref layoutDetails, true);
                                tmpLytsList.Add(layoutDetails);
                            }
                            // Reversing a second time puts the layouts back in the order
                            // GetRelatedLayoutDetails returned.
                            tmpLytsList.Reverse();
                            LayoutDetails prevLytDet = null;
                            for (int j = 0; j < tmpLytsList.Count; j++)
                            {
                                CustomDateEditor customDateEditor = new CustomDateEditor();
                                // The first copy is chained after the last layout in the list, and
                                // each later copy after the copy made just before it, so
                                // prevLytDet carries the position from one CopyLayout call to the
                                // next; retRow is passed along by ref to each call.
                                if (j == 0)
                                {
                                    prevLytDet = tmpLytsList[tmpLytsList.Count - 1];
                                }
                                LayoutDetails tmpLytDet = customDateEditor.CopyLayout(currWs, tmpLytsList[j], prevLytDet, ref retRow);
                                prevLytDet = null;
                                prevLytDet = tmpLytDet;
                                retVal = true;
                                // A null result from CopyLayout leaves nothing to tag, but retVal
                                // has already been set to true.
                                if (tmpLytDet != null)
                                {
                                    string startCol = tmpLytDet.TablePlaceholder.StartCol;
                                    string endCol = tmpLytDet.TablePlaceholder.EndCol;
                                    SetGroupCompanyDomain(startCol, endCol, ref tmpLytDet, currWs, "Separate");
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // With IsGenSheet false the error is logged and shown to the user, and retVal
                    // as reached so far is returned. With IsGenSheet true, which
                    // AddRemoveCompanyInDefaultExtLink passes, it is thrown again after logging so
                    // that the caller sees it.
                    ApplicationLog.WriteLog(ex);
                    if (!IsGenSheet)
                    {
                        ApplicationLog.WriteLog(ex);
                        MsgBox.Show(MessageResource.GEN_02, ex);
                    }
                    else
                    {
                        throw ex;
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// Function to remove the Company / Group Members items from the layout.
        /// </summary>
        public void DeleteCompanyFromLayout(LayoutDetails lytDet, Excel.Worksheet currWs)
        {
            try
            {
                int rowNo;
                LayoutEditorBL layoutEditorBL = new LayoutEditorBL();

                // Only layouts that carry the dimension row are changed; for any other layout the
                // call does nothing.
                if (IsNatureOfReportDimensionPresent(lytDet, currWs, out rowNo))
                {
                    SheetDetails sheetDetails = new SheetDetails(currWs.Name);
                    if (sheetDetails != null)
                    {
                        // Company-only extended links got no extra columns or layouts, so only the
                        // domain tags are cleared, on the layouts that have a tagged company
                        // column.
                        if (CommonData._APPCONFIG.OnlyCompanyElr.Contains(sheetDetails.ExtendedLink.ElrPart()))
                        {
                            List<LayoutDetails> layoutDetailsList = GetRelatedLayoutsForGroupCompany(lytDet, currWs, "Separate");
                            if (layoutDetailsList != null && layoutDetailsList.Count != 0)
                            {
                                layoutDetailsList.Reverse();
                                for (int j = 0; j < layoutDetailsList.Count; j++)
                                {
                                    LayoutDetails layoutDetails = layoutDetailsList[j];
                                    ClearGroupCompanyDomain(layoutDetails.TablePlaceholder.StartCol, layoutDetails.TablePlaceholder.EndCol, layoutDetails, currWs, null);
                                }
                            }
                            return;
                        }
                        // LayoutByCompany true: the Separate layouts are whole copies, so their
                        // entire rows are deleted, from their start row through two rows past
                        // their end row, with the cells below shifted up.
                        if (Convert.ToBoolean(lytDet.LytCustomization.LayoutByCompany))
                        {
                            List<LayoutDetails> layoutDetailsList = GetRelatedLayoutsForGroupCompany(lytDet, currWs, "Separate");
                            if (layoutDetailsList != null && layoutDetailsList.Count != 0)
                            {
                                layoutDetailsList.Reverse();
                                for (int j = 0; j < layoutDetailsList.Count; j++)
                                {
                                    LayoutDetails layoutDetails = layoutDetailsList[j];
                                    Excel.Range layoutArea = currWs.Range[layoutDetails.GetActualStartCol() + layoutDetails.GetActualStartRow(), layoutDetails.GetActualEndCol() + (layoutDetails.GetActualEndRow() + 2)].EntireRow;
                                    layoutArea.Delete(Excel.XlDeleteShiftDirection.xlShiftUp);
                                }
                                // The Consolidated layouts are fetched anew after the row
                                // deletions and their tags cleared; this step runs only when
                                // Separate layouts were found.
                                layoutDetailsList = GetRelatedLayoutsForGroupCompany(lytDet, currWs, "Consolidated");
                                layoutDetailsList.Reverse();
                                for (int j = 0; j < layoutDetailsList.Count; j++)
                                {
                                    LayoutDetails layoutDetails = layoutDetailsList[j];
                                    ClearGroupCompanyDomain(layoutDetails.TablePlaceholder.StartCol, layoutDetails.TablePlaceholder.EndCol, layoutDetails, currWs, null);
                                }
                            }
                        }
                        else
                        {
                            // Side-by-side split: in each layout the cells from the first tagged
                            // company column through the table's end column are deleted over the
                            // table rows, with a left shift, which removes the block
                            // AddCompanyToLayout inserted. Example: table B..G with company column
                            // E deletes E..G.
                            List<LayoutDetails> layoutDetailsList = layoutEditorBL.GetRelatedLayoutDetails(currWs.Name, lytDet.LayoutIndex);
                            if (layoutDetailsList != null && layoutDetailsList.Count != 0)
                            {
                                layoutDetailsList.Reverse();
                                for (int j = 0; j < layoutDetailsList.Count; j++)
                                {
                                    LayoutDetails layoutDetails = layoutDetailsList[j];
                                    string cmpCol;
                                    if (IsComapanyPlaceholderPresent(layoutDetails, currWs, out cmpCol))
                                    {
                                        Excel.Range grRange = currWs.Range[cmpCol + layoutDetails.GetActualStartRow(), layoutDetails.TablePlaceholder.EndCol + layoutDetails.GetActualEndRow()];
                                        grRange.Delete(Excel.XlDeleteShiftDirection.xlShiftToLeft);
                                    }
                                    ClearGroupCompanyDomain(layoutDetails.TablePlaceholder.StartCol, layoutDetails.TablePlaceholder.EndCol, layoutDetails, currWs, null);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and shown to the user and are not thrown again.
                ApplicationLog.WriteLog(ex);
                MsgBox.Show(MessageResource.GEN_02, ex);
            }
        }

        /// <summary>
        /// Function to clear the Group / Company header in a layout column
        /// </summary>
        /// <param name="lytDet"></param>
        /// <param name="currWs"></param>
        public void ClearGroupCompanyDomain(string startCol, string EndCol, LayoutDetails lytDet, Excel.Worksheet currWs, string strTag)
        {
            int natureOfReportRow;
            // Any failure is swallowed, leaving the sheet in whatever state it had reached.
            try
            {
                // Does nothing unless the dimension row exists; natureOfReportRow then gives the
                // row whose placeholder is deleted, after the dimension entry in the left domain
                // column at StartRow has been blanked.
                if (IsNatureOfReportDimensionPresent(lytDet, currWs, out natureOfReportRow))
                {
                    LayoutEditorBL layoutEditorBL = new LayoutEditorBL();
                    currWs.Range[lytDet.GetLeftDomainCol() + lytDet.StartRow].Value2 = null;
                    Excel.Range grLE = currWs.Range[lytDet.TablePlaceholder.StartCol + natureOfReportRow];
                    // DeletePlaceholderFromLayout is given no cell, so the sheet is activated and
                    // the placeholder cell in the table's first column is selected before the
                    // call.
                    currWs.Select(System.Reflection.Missing.Value);
                    grLE.Select();
                    string placeholderid = layoutEditorBL.DeletePlaceholderFromLayout();
                    // While the report is still Consolidated, the layout is read again by
                    // LayoutID, its coordinates refreshed after the row deletion, and the
                    // #GRPHEAD# header is added back in place of the dimension row.
                    if (CommonData._NatureofReport == "Consolidated")
                    {
                        layoutEditorBL = new LayoutEditorBL();
                        List<LayoutDetails> layoutDetailsList = layoutEditorBL.GetLayoutDetailsFromSheet(currWs.Name, false);
                        lytDet = layoutDetailsList.Find(p => p.LayoutID == lytDet.LayoutID);
                        layoutEditorBL.GetLayoutDetailsFromLayoutCordinates(ref currWs, ref lytDet, true);
                        AddGroupHeader(lytDet.TablePlaceholder.StartCol, lytDet.TablePlaceholder.EndCol, ref lytDet, currWs);
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// This method is to add the stylish formating for the new company columns.
        /// </summary>
        /// <param name="startCol"></param>
        /// <param name="EndCol"></param>
        /// <param name="lytDet"></param>
        /// <param name="currWs"></param>
        /// <returns></returns>
        private void SetNewCompanyColumns(string startCol, string EndCol, LayoutDetails lytDet, Excel.Worksheet currWs)
        {
            // Failures are swallowed, so a partly styled block is left as it is.
            try
            {
                // Each column of the new block gets width 22. Its table cells are emptied unless
                // locked, so locked cells keep the text copied from the original block, and any
                // comment copied along with a cell is removed.
                for (int i = startCol.Asc(); i <= EndCol.Asc(); i++)
                {
                    currWs.Range[i.Chr() + lytDet.StartRow].EntireColumn.ColumnWidth = 22;

                    for (int j = lytDet.TablePlaceholder.StartRow; j <= lytDet.TablePlaceholder.EndRow; j++)
                    {
                        Excel.Range currRange = currWs.Range[i.Chr() + j];
                        if (!currRange.Locked)
                            currRange.Value2 = null;
                        string strComment = string.Empty;
                        // A cell with no comment makes the Text call throw; the empty catch leaves
                        // strComment empty, so nothing is cleared for that cell.
                        try
                        {
                            // Clean strips non-printable characters, so a comment holding only
                            // such characters counts as empty and stays.
                            strComment = CommonData._WORKBOOK.Application.WorksheetFunction.Clean(currRange.Comment.Text());
                        }
                        catch { }
                        if (strComment != string.Empty)
                            currRange.ClearComments();
                    }
                }
                // The four columns from EndCol to three past it are also set to width 22;
                // ColumnWidth set on a range applies to the whole columns. Example: EndCol G
                // covers G..J.
                Excel.Range lastPreview = currWs.Range[EndCol + lytDet.TablePlaceholder.StartRow, (EndCol.Asc() + 3).Chr() + lytDet.TablePlaceholder.StartRow];
                lastPreview.ColumnWidth = 22;
            }
            catch
            {
            }
        }

        /// <summary>
        /// This method inserts the domains in the layout.
        /// </summary>
        /// <param name="startCol"></param>
        /// <param name="EndCol"></param>
        /// <param name="lytDet"></param>
        /// <param name="currWs"></param>
        /// <returns></returns>
        public bool SetGroupCompanyDomain(string startCol, string EndCol, ref LayoutDetails lytDet, Excel.Worksheet currWs, string strTag)
        {
            // Always returns true, even when an exception stops the work part-way; callers cannot
            // tell success from failure by the result.
            int natureOfReportRow;
            string strGroupCompany;
            try
            {
                // The company string is read first because it also fills the dimension row itself
                // when that row has to be created.
                strGroupCompany = GetCompanyDomainString();
                // If the layout has no dimension row, a #DOM# placeholder row is added at
                // StartRow. The left domain cell of that row gets the first two S_HycDimDom
                // segments of the company string, which is the form
                // IsNatureOfReportDimensionPresent checks; later segments are dropped, and fewer
                // than two segments throw into the catch.
                if (!IsNatureOfReportDimensionPresent(lytDet, currWs, out natureOfReportRow))
                {
                    LayoutEditorBL layoutEditorBL = new LayoutEditorBL();
                    layoutEditorBL.AddPlaceholderToLayout("#DOM#", true, ref lytDet, ref currWs, lytDet.StartRow, lytDet.TablePlaceholder.StartCol, PlaceholderType.Top);
                    string[] arrArchr1 = Regex.Split(strGroupCompany, DomainElement.S_HycDimDom);
                    currWs.Range[lytDet.GetLeftDomainCol() + lytDet.StartRow].Value2 = arrArchr1[0] + DomainElement.S_HycDimDom + arrArchr1[1];
                    natureOfReportRow = lytDet.StartRow;
                }
                int topDomainRow = lytDet.GetTopDomainRow();

                // Consolidated takes GetGroupDomainString and Separate takes
                // GetCompanyDomainString; any other tag keeps the company string read above.
                if (strTag == "Consolidated")
                {
                    strGroupCompany = null;
                    strGroupCompany = GetGroupDomainString();
                }
                else if (strTag == "Separate")
                {
                    strGroupCompany = null;
                    strGroupCompany = GetCompanyDomainString();
                }


                for (int i = startCol.Asc(); i <= EndCol.Asc(); i++)
                {
                    string domValue = Convert.ToString(currWs.Range[i.Chr() + topDomainRow].Value2);

                    List<String> lstDomVal = new List<string>();
                    // The placeholder describing the dimension row is built so the layout can
                    // report at which index its domain belongs within the S_DimCom-joined list of
                    // a column; it is the same for every column.
                    Placeholder placeholder = new Placeholder();
                    placeholder.PlaceholderId = "#DOM#";
                    placeholder.StartRow = natureOfReportRow;
                    placeholder.EndRow = natureOfReportRow;
                    placeholder.StartCol = lytDet.TablePlaceholder.StartCol;
                    placeholder.EndCol = lytDet.TablePlaceholder.EndCol;
                    int domainPosition = lytDet.GetCurrentDomainPosition(placeholder);
                    // An existing entry at that index is replaced: parts [A, B, C] with
                    // domainPosition 1 become [A, new, C]. An empty cell starts from an empty
                    // list, so the insert works only at position 0; any other position throws and
                    // the catch ends the loop.
                    if (!string.IsNullOrEmpty(domValue))
                    {
                        lstDomVal = Regex.Split(domValue, DomainElement.S_DimCom).ToList();
                        lstDomVal.RemoveAt(domainPosition);
                    }
                    lstDomVal.Insert(domainPosition, strGroupCompany);
                    currWs.Range[i.Chr() + topDomainRow].Value2 = string.Join(DomainElement.S_DimCom, lstDomVal.ToArray());
                    currWs.Range[i.Chr() + natureOfReportRow].HorizontalAlignment = Excel.XlHAlign.xlHAlignCenter;
                    // The label is localized through LngLbl in CommonData._ToolLanguage; a tag
                    // other than these two leaves the label cell unchanged.
                    if (strTag == "Consolidated")
                    {
                        currWs.Range[i.Chr() + natureOfReportRow].Value2 = LngLbl.Get("Consolidated", CommonData._ToolLanguage);
                    }
                    else if (strTag == "Separate")
                    {
                        currWs.Range[i.Chr() + natureOfReportRow].Value2 = LngLbl.Get("Separate", CommonData._ToolLanguage);
                    }
                }
            }
            catch
            {
            }
            return true;
        }


        /// <summary>
        /// This method is the group header cell. This will comes in the layout wen the user selects Company not resent.
        /// </summary>
        /// <param name="startCol"></param>
        /// <param name="EndCol"></param>
        /// <param name="lytDet"></param>
        /// <param name="currWs"></param>
        /// <returns></returns>
        public bool AddGroupHeader(string startCol, string EndCol, ref LayoutDetails lytDet, Excel.Worksheet currWs)
        {
            // Returns false without changes for text or template layouts, when the dimension row
            // exists, when a #GRPHEAD# is already in the top region, or when the layout's
            // hypercube does not list the consolidated dimension.
            try
            {
                if (lytDet.LayoutType == "LytTxb" || lytDet.LayoutType == "LytTpl")
                {
                    return false; //if continue with text or template sheet return false.
                }
                int natureOfReportRow;
                if (IsNatureOfReportDimensionPresent(lytDet, currWs, out natureOfReportRow))
                {
                    return false;
                }
                if (lytDet.GetPlaceholderInRegion("#GRPHEAD#", PlaceholderType.Top).Count > 0)
                {
                    return false;
                }
                // The hypercube check runs only when LayoutHycHref is set. The consolidated
                // dimension must be a direct child of the hypercube's definition arc, and a null
                // arc counts as not listing it.
                if (!string.IsNullOrEmpty(lytDet.LayoutHycHref))
                {
                    bool isConsPresent = false;
                    TaxonomyLoader.TaxonomyManaging taxonomyManaging = new TaxonomyLoader.TaxonomyManaging();
                    TaxonomyLoader.DefinitionArc defArc = taxonomyManaging.GetDefinitionArcForHypercube(lytDet.LayoutHycHref);
                    if (defArc != null)
                    {
                        foreach (TaxonomyLoader.DefinitionArc defArcChild in defArc.Children)
                        {
                            if (TaxonomyLoader.ExtensionMethods.ElId(defArcChild.ToHref) == TaxonomyLoader.InstanceContext.ConsolidatedDimensionId)
                            {
                                isConsPresent = true;
                                break;
                            }
                        }
                    }
                    if (!isConsPresent)
                    {
                        return false;
                    }
                }
                LayoutEditorBL layoutEditorBL = new LayoutEditorBL();
                // The header placeholder is added at StartRow, and every table column of that row
                // gets the fixed text Consolidated, centered and locked; this text is not passed
                // through LngLbl.
                layoutEditorBL.AddPlaceholderToLayout("#GRPHEAD#", true, ref lytDet, ref currWs, lytDet.StartRow, lytDet.TablePlaceholder.StartCol, PlaceholderType.Top);
                int topDomainRow = lytDet.StartRow;
                for (int i = startCol.Asc(); i <= EndCol.Asc(); i++)
                {
                    currWs.Range[i.Chr() + topDomainRow].HorizontalAlignment = Excel.XlHAlign.xlHAlignCenter;
                    currWs.Range[i.Chr() + topDomainRow].Value2 = "Consolidated";

                    currWs.Range[i.Chr() + topDomainRow].Locked = true;
                }
                return true;
            }
            catch (Exception exp)
            {
                // Errors are logged and reported as false.
                ApplicationLog.WriteLog(exp);
                return false;
            }
        }

        /// <summary>
        /// This method deletes the group header in the layout
        /// </summary>
        /// <param name="startCol"></param>
        /// <param name="EndCol"></param>
        /// <param name="lytDet"></param>
        /// <param name="currWs"></param>
        /// <returns></returns>
        public bool DeleteGroupHeader(string startCol, string EndCol, ref LayoutDetails lytDet, Excel.Worksheet currWs)
        {
            // Returns false when the layout is a text or template layout, when there is no
            // #GRPHEAD# in the top region, or on any exception; otherwise true.
            try
            {
                //if continue with text or template sheet return false.
                if (lytDet.LayoutType == "LytTxb" || lytDet.LayoutType == "LytTpl")
                {
                    return false;
                }
                if (lytDet.GetPlaceholderInRegion("#GRPHEAD#", PlaceholderType.Top).Count == 0)
                {
                    return false;
                }
                // Takes the row of the first top placeholder with the id #GRPHEAD#. A row of 0
                // means TopPlaceholders held none even though the region check passed, and the
                // method still returns true.
                int groupPlaceRow = 0;
                foreach (Placeholder placeholder in lytDet.TopPlaceholders())
                {
                    if (placeholder.PlaceholderId == "#GRPHEAD#")
                    {
                        groupPlaceRow = placeholder.StartRow;
                        break;
                    }
                }

                if (groupPlaceRow != 0)
                {
                    LayoutEditorBL layoutEditorBL = new LayoutEditorBL();
                    Excel.Range grLE = currWs.Range[lytDet.TablePlaceholder.StartCol + groupPlaceRow];
                    // As in ClearGroupCompanyDomain, the target of DeletePlaceholderFromLayout is
                    // given by selecting the placeholder's first table cell.
                    grLE.Select();
                    string placeholderId = layoutEditorBL.DeletePlaceholderFromLayout();
                    // When the call returns an empty id, the in-memory StartRow is reduced by one;
                    // callers pass the layout by ref and see this change.
                    if (placeholderId == string.Empty)
                    {
                        lytDet.StartRow = lytDet.StartRow - 1;
                    }
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Method to add or remove the Company elements in the extention linkrole sheets.
        /// </summary>
        /// <param name="sheetName"></param>
        public void AddRemoveCompanyInDefaultExtLink(string sheetName)
        {
            // The sheet is looked up by name in CommonData._WORKBOOK; a name that does not give a
            // worksheet yields null, and the next line throws.
            Excel.Worksheet currWs = CommonData._WORKBOOK.Sheets[sheetName] as Excel.Worksheet;

            LayoutEditorBL layoutEditorBL = new LayoutEditorBL();
            SheetDetails sheetDetails = new SheetDetails(currWs.Name);
            if (sheetDetails == null)
            {
                return;
            }
            TaxonomyLoader.TaxonomyManaging taxonomyManaging = new TaxonomyLoader.TaxonomyManaging();
            // In a consolidated report, every root layout whose hypercube allows standalone use on
            // this extended link gets the split. IsGenSheet true makes AddCompanyToLayout throw
            // its errors again instead of showing a message.
            if (CommonData._NatureofReport == "Consolidated")
            {
                SheetEditorBL sheetEditorBL = new SheetEditorBL();
                SheetDetails sDet = sheetEditorBL.GetSheetDetails(currWs.Name, true, true);
                List<LayoutDetails> layoutDetailsList = layoutEditorBL.GetRootLayoutDetail(currWs, true);
                if (layoutDetailsList != null && layoutDetailsList.Count > 0)
                {
                    layoutDetailsList.Reverse();
                    for (int i = 0; i < layoutDetailsList.Count; i++)
                    {
                        LayoutDetails layoutDetails = layoutDetailsList[i];
                        if (!taxonomyManaging.IsStandaloneAllowed(layoutDetails.LayoutHycHref, sheetDetails.ExtendedLink))
                        {
                            continue;
                        }
                        int retRow;
                        AddCompanyToLayout(layoutDetails, currWs, out retRow, IsGenSheet : true);
                    }
                }
            }
            else
            {
                // Otherwise the split is undone: layouts without the dimension row only lose their
                // #GRPHEAD# header, and those with it go through DeleteCompanyFromLayout.
                List<LayoutDetails> layoutDetailsList = layoutEditorBL.GetRootLayoutDetail(currWs, true);
                if (layoutDetailsList != null && layoutDetailsList.Count > 0)
                {
                    layoutDetailsList.Reverse();
                    for (int i = 0; i < layoutDetailsList.Count; i++)
                    {
                        LayoutDetails lytDet = layoutDetailsList[i];
                        int natureOfReportRow = 0;
                        if (!IsNatureOfReportDimensionPresent(lytDet, currWs, out natureOfReportRow))
                        {
                            DeleteGroupHeader(lytDet.TablePlaceholder.StartCol, lytDet.TablePlaceholder.EndCol, ref lytDet, currWs);
                        }
                        else
                        {
                            DeleteCompanyFromLayout(lytDet, currWs);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Function to get the list of related layouts elements. This list will contain both consolidated and separate domains based on strtag value.
        /// In the case of Group Element lytdet must the comapny element and returns the Consolidated and Separate.
        /// In the case of Company Element lytdet may be either of the comapy or group and returns the complete list having both group and company.
        /// </summary>
        /// <param name="lytDet"></param>
        /// <param name="currWs"></param>
        /// <param name="strTag"></param>
        /// <returns></returns>
        public List<LayoutDetails> GetRelatedLayoutsForGroupCompany(LayoutDetails lytDet, Excel.Worksheet currWs, string strTag)
        {
            // Returns null only if creating LayoutEditorBL fails; a later failure returns whatever
            // had been collected so far.
            List<LayoutDetails> lytDetList = null;
            try
            {
                LayoutEditorBL layoutEditorBL = new LayoutEditorBL();
                lytDetList = new List<LayoutDetails>();
                List<LayoutDetails> tmpLayoutDetails = layoutEditorBL.GetRelatedLayoutDetails(currWs.Name, lytDet.LayoutIndex);
                bool isNatureOfReportDimensionPresent = GroupCompanyEditor.IsNatureOfReportDimensionPresent(lytDet, currWs, out int natureOfReportRow);
                string cmpCol;
                // Consolidated with the dimension row keeps layouts with no tagged company column,
                // and layouts whose company column is not their first column. Example: B..G with
                // company column E is kept, but a layout tagged from its first column B is not.
                // Without the dimension row, every related layout is returned, as the same list
                // object.
                if (strTag == "Consolidated")
                {
                    if (isNatureOfReportDimensionPresent)
                    {
                        foreach (LayoutDetails tmpLytDet in tmpLayoutDetails)
                        {
                            if (!IsComapanyPlaceholderPresent(tmpLytDet, currWs, out cmpCol))
                            {
                                lytDetList.Add(tmpLytDet);
                            }
                            else
                            {
                                // Compare the start column with the cmpCol. If they differ the layout still holds consolidated columns before the company columns.
                                if (tmpLytDet.TablePlaceholder.StartCol != cmpCol)
                                {
                                    lytDetList.Add(tmpLytDet);
                                }
                            }
                        }
                    }
                    else
                    {
                        lytDetList = tmpLayoutDetails;
                    }
                }
                else if (strTag == "Separate")
                {
                    // Separate keeps every related layout that has a tagged company column,
                    // whether or not the dimension row exists; any other tag gives an empty list.
                    foreach (LayoutDetails tmpLytDet in tmpLayoutDetails)
                    {
                        if (IsComapanyPlaceholderPresent(tmpLytDet, currWs, out cmpCol))
                        {
                            lytDetList.Add(tmpLytDet);
                        }
                    }
                }
            }
            catch
            {
                //Avoid any unhandled exception.
            }
            return lytDetList;
        }


        /// <summary>
        /// This method will check whether NatureOfReport dimension is present.
        /// </summary>
        /// <param name="lyt"></param>
        /// <param name="currWs"></param>
        /// <param name="rowno"></param>
        /// <returns></returns>
        public static bool IsNatureOfReportDimensionPresent(LayoutDetails lyt, Excel.Worksheet currWs, out int rowno)
        {
            // Scans the left domain column from StartRow down to the row before the table
            // placeholder's start row. It reports the first row whose domain cell, split on
            // S_HycDimDom, has a second segment whose ElementId is the consolidated dimension id.
            // rowno stays 0 when nothing matches or when StartRow is not above the table.
            rowno = 0;
            for (int i = lyt.StartRow; i < lyt.TablePlaceholder.StartRow; i++)
            {
                string dom = Convert.ToString(currWs.Range[lyt.GetLeftDomainCol() + i].Value2);
                if (!string.IsNullOrEmpty(dom))
                {
                    string[] dQuery = Regex.Split(dom, DomainElement.S_HycDimDom);
                    // Cells with a single segment are skipped, and segments past the second are
                    // ignored.
                    if (dQuery.Length > 1)
                    {
                        if (dQuery[1].ElementId() == TaxonomyLoader.InstanceContext.ConsolidatedDimensionId)
                        {
                            rowno = i;
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// This method will check whether a company is present in the row.
        /// </summary>
        /// <param name="lyt"></param>
        /// <param name="currWs"></param>
        /// <returns></returns>
        public static bool IsComapanyPlaceholderPresent(LayoutDetails lyt, Excel.Worksheet currWs, out string stcol)
        {
            // Same test as IsNatureOfReportDimensionPresent, but run along the top domain row
            // across the table's columns from left to right. stcol is the first matching column
            // letter, or null. Example: a table B..G where only E..G carry the dimension gives E.
            stcol = null;
            int natureOfReportRow = lyt.GetTopDomainRow();

            for (int i = lyt.TablePlaceholder.StartCol.Asc(); i <= lyt.TablePlaceholder.EndCol.Asc(); i++)
            {
                string dom = Convert.ToString(currWs.Range[i.Chr() + natureOfReportRow].Value2);
                if (!string.IsNullOrEmpty(dom))
                {
                    string[] dQuery = Regex.Split(dom, DomainElement.S_HycDimDom);
                    if (dQuery.Length > 1)
                    {
                        if (dQuery[1].ElementId() == TaxonomyLoader.InstanceContext.ConsolidatedDimensionId)
                        {
                            stcol = i.Chr();
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// This method will check whether a company is present in the row.
        /// </summary>
        /// <param name="lyt"></param>
        /// <param name="currWs"></param>
        /// <returns></returns>
        public static bool IsCompanyPresentInColumn(LayoutDetails lyt, string stcol, Excel.Worksheet ws)
        {
            // Single-column form of the same test, applied to the given column letter in the top
            // domain row; nothing is caught, so a bad column letter throws to the caller.
            int natureOfReportRow = lyt.GetTopDomainRow();

            string dom = Convert.ToString(ws.Range[stcol + natureOfReportRow].Value2);
            if (!string.IsNullOrEmpty(dom))
            {
                string[] dQuery = Regex.Split(dom, DomainElement.S_HycDimDom);
                if (dQuery.Length > 1)
                {
                    if (dQuery[1].ElementId() == TaxonomyLoader.InstanceContext.ConsolidatedDimensionId)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// This method will get the group company type based on the cell location.
        /// </summary>
        /// <param name="selCol"></param>
        /// <param name="lyt"></param>
        /// <param name="currWs"></param>
        /// <returns></returns>
        public static string GetLayoutTypeGroupCompany(string selCol, LayoutDetails lyt, Excel.Worksheet currWs)
        {
            // Returns Separate only when the dimension row exists, a tagged company column is
            // found, and selCol lies from that column through the table's EndCol; every other case
            // gives Consolidated, and null means an exception. Example: company column E and
            // EndCol G: F gives Separate, C or H gives Consolidated.
            int natureOfReportRow;
            string cmpCol;
            try
            {
                if (IsNatureOfReportDimensionPresent(lyt, currWs, out natureOfReportRow))
                {
                    if (IsComapanyPlaceholderPresent(lyt, currWs, out cmpCol))
                    {
                        if (selCol.Asc() < cmpCol.Asc() || selCol.Asc() > lyt.TablePlaceholder.EndCol.Asc())
                        {
                            return "Consolidated";
                        }
                        else return "Separate";
                    }
                    else
                    {
                        return "Consolidated";
                    }
                }
                else
                {
                    return "Consolidated";
                }
            }
            catch
            {
            }
            return null;
        }

        /// <summary>
        /// This method will return a generic domain string used across the tool.
        /// </summary>
        /// <returns></returns>
        public static string GetCompanyDomainString()
        {
            // Served from the cache once a non-null value has been computed.
            if (CompanyDomainString != null)
            {
                return CompanyDomainString;
            }
            TaxonomyLoader.TaxonomyManaging taxonomyManaging = new TaxonomyLoader.TaxonomyManaging();
            string strGoupCompany = string.Empty;
            string[] npComp = new string[0];
            // NatureOfReportConsolidated is read as three colon-separated ids. Each id other than
            // 0 is resolved to an href through GetHrefById, while 0 is kept as literal text.
            // Example: X:0:Y gives HycHref from X, DimHref 0 and DomHref from Y.
            if (!string.IsNullOrEmpty(CommonData._APPCONFIG.NatureOfReportConsolidated))
                npComp = CommonData._APPCONFIG.NatureOfReportConsolidated.Split(':');

            DomainElement domainElement = new DomainElement();
            if (npComp.Length == 3)
            {
                if (npComp[0] != "0")
                {
                    domainElement.HycHref = taxonomyManaging.GetHrefById(npComp[0]);
                }
                else
                {
                    domainElement.HycHref = npComp[0];
                }

                if (npComp[1] != "0")
                {
                    domainElement.DimHref = taxonomyManaging.GetHrefById(npComp[1]);
                }
                else
                {
                    domainElement.DimHref = npComp[1];
                }

                if (npComp[2] != "0")
                {
                    domainElement.DomHref = taxonomyManaging.GetHrefById(npComp[2]);
                }
                else
                {
                    domainElement.DomHref = npComp[2];
                }

                // If the three parts build an empty string, or the setting does not have exactly
                // three parts, the raw setting is returned instead; a null setting leaves the
                // cache null.
                strGoupCompany = DomainElement.GetDomainString(domainElement);
                if (strGoupCompany == string.Empty)
                {
                    strGoupCompany = CommonData._APPCONFIG.NatureOfReportConsolidated;
                }
            }
            else
            {
                strGoupCompany = CommonData._APPCONFIG.NatureOfReportConsolidated;
            }
            CompanyDomainString = strGoupCompany;

            return strGoupCompany;
        }

        /// <summary>
        /// This method will return a generic domain string used across the tool.
        /// </summary>
        /// <returns></returns>
        public static DomainElement GetCompanyDomainElement()
        {
            // Same parsing as GetCompanyDomainString, but without caching and without a fallback:
            // a setting that does not have exactly three parts yields a freshly constructed
            // DomainElement.
            TaxonomyLoader.TaxonomyManaging taxonomyManaging = new TaxonomyLoader.TaxonomyManaging();
            string strGoupCompany = string.Empty;
            string[] npComp = new string[0];
            if (!string.IsNullOrEmpty(CommonData._APPCONFIG.NatureOfReportConsolidated))
                npComp = CommonData._APPCONFIG.NatureOfReportConsolidated.Split(':');

            DomainElement domainElement = new DomainElement();
            if (npComp.Length == 3)
            {
                if (npComp[0] != "0")
                {
                    domainElement.HycHref = taxonomyManaging.GetHrefById(npComp[0]);
                }
                else
                {
                    domainElement.HycHref = npComp[0];
                }

                if (npComp[1] != "0")
                {
                    domainElement.DimHref = taxonomyManaging.GetHrefById(npComp[1]);
                }
                else
                {
                    domainElement.DimHref = npComp[1];
                }

                if (npComp[2] != "0")
                {
                    domainElement.DomHref = taxonomyManaging.GetHrefById(npComp[2]);
                }
                else
                {
                    domainElement.DomHref = npComp[2];
                }
            }
            return domainElement;
        }

        /// <summary>
        /// This method will return the domain strings based on either company is present or not.
        /// </summary>
        /// <param name="isCmpnyPres">if Company is not present do not select lowest company of the DC</param>
        /// <param name="isRestPres">enter dimensional intersection default</param>
        /// <returns></returns>
        public static string GetDefaultHypercube(bool isCmpnyPres, bool isRestPres)
        {
            // isCmpnyPres selects DefaultHypercubeCons, otherwise DefaultHypercubeRes; the chosen
            // id is resolved to an href through GetHrefById and returned.
            string strHycdf = string.Empty;
            string defaultHypercube = string.Empty;
            if (isCmpnyPres)
            {
                defaultHypercube = CommonData._APPCONFIG.DefaultHypercubeCons;
            }
            else
            {
                defaultHypercube = CommonData._APPCONFIG.DefaultHypercubeRes;
            }
            TaxonomyLoader.TaxonomyManaging taxonomyManaging = new TaxonomyLoader.TaxonomyManaging();
            strHycdf = taxonomyManaging.GetHrefById(defaultHypercube);
            return strHycdf;
        }

        /// <summary>
        /// This method will return a generic domain string used across the tool.
        /// </summary>
        /// <returns></returns>
        public static string GetGroupDomainString()
        {
            // Returns the NatureOfReportStandalone setting unchanged, with no href lookup or
            // caching; SetGroupCompanyDomain writes it for the Consolidated tag.
            string groupDomain = string.Empty;
            groupDomain = CommonData._APPCONFIG.NatureOfReportStandalone;

            string grp = groupDomain;
            return grp;
        }
    }
}
