/*
 * Builds one table of labels, tags and figure value column counts for each layout on an Excel
 * worksheet. Tables that get rows are added to the caller's DataSet, and duplicate rows are then
 * pruned. CreateSheetLayoutDataset first sums the primary placeholder spans of all layouts so it
 * can split the caller's progress step. It then walks each layout's primary placeholder cells
 * (down rows when vertical, across columns otherwise) and its domain placeholder, resolving
 * elements through GetPlaceholderValue and TaxonomyManaging and writing rows through
 * SetDatatableRow. DeleteDuplicateLabels runs last over every table in the DataSet, so tables that
 * were there before the call are pruned too.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Microsoft.Office.Interop.Excel;
using iFile.iFileCore.Classes;

namespace iFile.iFileCustom.Utility
{
    public partial class ActionAutoTag
    {
        #region GetValue

        /// <summary>
        /// Returns the DataSet it was given, with one table added for each layout that produced
        /// rows. If sheetDt, sheetBL or dsAutoMapInput is null, no tables are added but
        /// DeleteDuplicateLabels still runs. Through the ref parameter, progressStepCount comes
        /// back divided by the summed primary placeholder spans of all layouts, but only when the
        /// sheet has at least one layout.
        /// </summary>
        public DataSet CreateSheetLayoutDataset(ProgressPollingCheck4Autotagging functDel,ref double progressStepCount, DataSet dsAutoMapInput, SheetEditorBL sheetBL, SheetDetails sheetDt, Worksheet ws, string primaryPlaceHolder)
        {
            #region Declaration

            // Each layout gets its own lookup of the placeholder whose id equals
            // primaryPlaceHolder and the one whose id is "#DOM#". Both are reset at the start of
            // every layout, so a match from an earlier layout never carries over.
            Placeholder plcholder = null;
            Placeholder plcholder_Dom = null;
            Double progressStepValueTemp = progressStepCount;
            DataTable dataTable = null;
            string label = string.Empty;
            string value = string.Empty;
            LayoutEditorBL oLayoutEditorBL = new LayoutEditorBL();

            #endregion

            try
            {
                if (functDel != null)
                {
                    // ProgressPolling lives on the instance. When functDel is null, any delegate
                    // set by an earlier call stays in use and is still invoked below.
                    this.ProgressPolling = new ProgressPollingCheck4Autotagging(functDel);
                }

                #region Add datatable to dataset
                if (sheetDt != null && sheetBL != null && dsAutoMapInput != null)
                {
                    dataTable = new DataTable();
                    dataTable.Columns.AddRange(new DataColumn[] { new DataColumn("LineItems"), new DataColumn("Tags"), new DataColumn("FigureValueColumnCount") });

                    #region CALCUALTE NUMBER OF PLACEHOLDER DOMAINS IN THE WHOLE SHEET (as there are many layouts in a sheet)
                    //Counting the number of rows and columns of the whole sheet
                    int totalTreeViewLeafNodesCount = 0;
                    // First pass only counts; it builds no rows and does not validate the domain
                    // placeholder.
                    foreach (LayoutDetails layout in sheetDt.Layouts)
                    {
                        plcholder = null;
                        plcholder_Dom = null;
                        foreach (Placeholder plcHolder in layout.Placeholders)
                        {
                            if (plcHolder.PlaceholderId.Equals(primaryPlaceHolder))
                            {
                                plcholder = plcHolder;
                            }
                            if (plcHolder.PlaceholderId.Equals("#DOM#"))
                            {
                                plcholder_Dom = plcHolder;
                            }
                            // Scanning stops once both are found. If the primary id occurs again
                            // before "#DOM#" is reached, the later placeholder replaces the
                            // earlier one.
                            if (plcholder != null && plcholder_Dom != null)
                            {
                                break;
                            }
                        }

                        // A single-column primary placeholder counts its rows, otherwise its
                        // columns. The count is end minus start, so rows 5 through 12 add 7. A
                        // layout without the primary placeholder adds nothing.
                        if (plcholder != null && plcholder.StartCol == plcholder.EndCol)
                        {
                            totalTreeViewLeafNodesCount += plcholder.EndRow - plcholder.StartRow;
                        }
                        else if (plcholder != null)
                        {
                            totalTreeViewLeafNodesCount += (plcholder.EndCol.Asc() - plcholder.StartCol.Asc());
                        }
                    }

                    if (sheetDt != null && sheetDt.Layouts != null && sheetDt.Layouts.Count > 0)
                    {
                        // The divided value replaces the caller's step through the ref parameter,
                        // so the caller sees the step per counted cell.
                        progressStepCount = progressStepCount / totalTreeViewLeafNodesCount;
                    }

                    #endregion

                    // Second pass: each layout gets a fresh table with the same three columns,
                    // filled from its primary and domain placeholders.
                    foreach (LayoutDetails layout in sheetDt.Layouts)
                    {
                        plcholder = null;
                        plcholder_Dom = null;
                        dataTable = new DataTable();
                        dataTable.Columns.AddRange(new DataColumn[] { new DataColumn("LineItems"), new DataColumn("Tags"), new DataColumn("FigureValueColumnCount") });

                        foreach (Placeholder plcHolder in layout.Placeholders)
                        {
                            if (plcHolder.PlaceholderId.Equals(primaryPlaceHolder))
                            {
                                plcholder = plcHolder;
                            }
                            if (plcHolder.PlaceholderId.Equals("#DOM#"))
                            {
                                plcholder_Dom = plcHolder;
                                // A "#DOM#" placeholder that fails IsValidDomainPlaceholder is
                                // discarded and the scan goes on. A later valid "#DOM#" in the
                                // same layout can therefore still be picked.
                                if (!LayoutDetails.IsValidDomainPlaceholder(ws, plcholder_Dom, layout))
                                {
                                    plcholder_Dom = null;
                                    continue;
                                }
                            }
                            if (plcholder != null && plcholder_Dom != null)
                            {
                                break;
                            }
                        }

                        // IsPlaceholderVertical chooses the direction. The vertical branch walks
                        // the rows of the primary placeholder's start column; the else branch
                        // walks the columns of its start row. A layout with no primary placeholder
                        // takes neither branch, and its empty table is not added below.
                        if (plcholder!=null && layout.IsPlaceholderVertical(plcholder))  // PRIMARY LABEL IS VERTICAL
                        {
                            #region VERTICAL TREEVIEW NODES

                            LayoutDetails layoutDataEntrySearch = null;
                            string tagXbrl = string.Empty;
                            int figureValueColumnCount = 0;


                            // The row range is inclusive. Progress is polled once per row before
                            // the skip checks, so skipped rows still advance progress.
                            for (int i = plcholder.StartRow; i <= plcholder.EndRow; i++)
                            {
                                if (ProgressPolling != null)
                                {
                                    this.ProgressPolling();
                                }

                                // Rows for which Check4SelectiveAutoTag returns true are skipped
                                // entirely. The horizontal branch makes no such check.
                                if (Check4SelectiveAutoTag(i, plcholder.StartCol, ws))
                                    continue;

                                // Only cells for which IsCellRangeVisible returns false go on to
                                // the element lookup.
                                if (!CommonUtilExcel.IsCellRangeVisible(ws.Range[string.Concat(plcholder.StartCol, i)]))
                                {

                                    // layoutDataEntrySearch is reset to this layout before every
                                    // call because it is passed by ref and the lookup may replace
                                    // it.
                                    layoutDataEntrySearch = layout;
                                    PrimaryElement tup = GetPlaceholderValue.GetPrimaryElementForCell(plcholder.StartCol, i, ref ws, ref layoutDataEntrySearch, plcholder, true);

                                    #region IF PRIMARY LABEL IS NUMERIC VALUE
                                    TaxonomyLoader.TaxonomyManaging taxonomyManaging = new TaxonomyLoader.TaxonomyManaging();

                                    TaxonomyLoader.XsdElement xsdElement = taxonomyManaging.GetElementDetailByHref(tup.ElHref);

                                    tagXbrl = tup.ElHref.ElementId();
                                    // The row passes when the element's schema type is one of the
                                    // listed numeric XBRL item types. A null element also passes
                                    // this test, but in this branch the inner check then adds
                                    // nothing for it.
                                    if (xsdElement == null || (xsdElement.Type.Equals("http://www.xbrl.org/2003/instance:decimalItemType") || xsdElement.Type.Equals("http://www.xbrl.org/2003/instance:monetaryItemType") || xsdElement.Type.Equals("http://www.xbrl.org/2003/instance:pureItemType") || xsdElement.Type.Equals("http://www.xbrl.org/2003/instance:sharesItemType") || xsdElement.Type.Equals("http://www.xbrl.org/dtr/type/numeric:percentItemType") || xsdElement.Type.Equals("http://www.xbrl.org/dtr/type/numeric:perShareItemType") || xsdElement.Type.Equals("http://www.xbrl.org/2003/instance:positiveIntegerItemType")))
                                    {

                                        if (xsdElement != null)
                                        {
                                            if (!string.IsNullOrEmpty(tagXbrl))
                                            {
                                                // Only the vertical branch normalises the primary
                                                // tag with SplitHashAndRemoveAtTheRate; domain tags
                                                // are normalised in both branches.
                                                CommonUtil.SplitHashAndRemoveAtTheRate(ref tagXbrl);
                                            }

                                            label = Convert.ToString(Convert.ToString(ws.Range[string.Concat(plcholder.StartCol, i)].Value2));
                                            // This is the number of columns in the table
                                            // placeholder, counted inclusively, so a table whose
                                            // start and end column are the same gives 1.
                                            // CheckIfHeaderTag returning true forces the count to
                                            // 0.
                                            figureValueColumnCount = layout.TablePlaceholder.EndCol.Asc() - layout.TablePlaceholder.StartCol.Asc() + 1;
                                            if (CheckIfHeaderTag(ws, layout, tagXbrl))
                                                figureValueColumnCount = 0;
                                            SetDatatableRow(dataTable, tagXbrl, label, figureValueColumnCount);
                                        }
                                    }
                                    #endregion
                                }
                            }

                            #region COLUMN DOMAIN NODES

                            if (plcholder_Dom != null)
                            {
                                // Domain placeholder columns are walked as integer positions. Chr
                                // turns each one back into the column part of a cell reference,
                                // and each domain lookup uses the table placeholder's first row.
                                for (int i = plcholder_Dom.StartCol.Asc(); i <= plcholder_Dom.EndCol.Asc(); i++)
                                {
                                    layoutDataEntrySearch = layout;
                                    // Domain loops neither poll progress nor check visibility or
                                    // selective tagging.
                                    List<DomainElement> domainElements = GetPlaceholderValue.GetDimensionDomainForCell(i.Chr(),layout.TablePlaceholder.StartRow, ref ws, ref layoutDataEntrySearch, false);

                                    if (domainElements != null && domainElements.Count > 0)
                                    {
                                        foreach (var domainElement in domainElements)
                                        {
                                            if (domainElement != null && domainElement.DomHref != null)
                                            {
                                                tagXbrl = domainElement.DomHref;
                                                CommonUtil.SplitHashAndRemoveAtTheRate(ref tagXbrl);

                                                // Every domain element found for a column gets the
                                                // same label: the trimmed text in the domain
                                                // placeholder's first row of that column.
                                                value = Convert.ToString(Convert.ToString(ws.Range[string.Concat(i.Chr(), plcholder_Dom.StartRow)].Value2));
                                                 if(!string.IsNullOrEmpty(value)) 
                                                 value = value.Trim();
                                                // Domain rows always get the table's inclusive
                                                // column span as their count, with no header check.
                                                SetDatatableRow(dataTable, tagXbrl, value, layout.TablePlaceholder.EndCol.Asc() - layout.TablePlaceholder.StartCol.Asc() + 1);
                                            }
                                        }
                                    }

                                }
                            }


                            #endregion

                            #endregion
                        }
                        else if (plcholder != null)
                        {
                            #region HORZONTAL TREEVIEW NODES

                            LayoutDetails layoutDataEntrySearch = null;
                            string tagXbrl = string.Empty;
                            int figureValueColumnCount = 0;

                            // Columns of the primary placeholder are walked inclusively along its
                            // start row, with progress polled once per column.
                            for (int i = plcholder.StartCol.Asc(); i <= plcholder.EndCol.Asc(); i++)
                            {
                                if (ProgressPolling != null)
                                {
                                    this.ProgressPolling();
                                }

                                if (!CommonUtilExcel.IsCellRangeVisible(ws.Range[string.Concat(i.Chr(), plcholder.StartRow)]))
                                {
                                    layoutDataEntrySearch = layout;
                                    PrimaryElement tup = GetPlaceholderValue.GetPrimaryElementForCell(i.Chr(), plcholder.StartRow, ref ws, ref layoutDataEntrySearch, plcholder, true);

                                    #region IF PRIMARY LABEL IS NUMERIC VALUE
                                    TaxonomyLoader.TaxonomyManaging taxonomyManaging = new TaxonomyLoader.TaxonomyManaging();

                                    TaxonomyLoader.XsdElement xsdElement = taxonomyManaging.GetElementDetailByHref(tup.ElHref);

                                    tagXbrl = tup.ElHref.ElementId();
                                    // Unlike the vertical branch, a null element passes straight
                                    // through here and still adds a row. Its tag is taken from
                                    // ElementId with no hash splitting.
                                    if (xsdElement == null || (xsdElement.Type.Equals("http://www.xbrl.org/2003/instance:decimalItemType") || xsdElement.Type.Equals("http://www.xbrl.org/2003/instance:monetaryItemType") || xsdElement.Type.Equals("http://www.xbrl.org/2003/instance:pureItemType") || xsdElement.Type.Equals("http://www.xbrl.org/2003/instance:sharesItemType") || xsdElement.Type.Equals("http://www.xbrl.org/dtr/type/numeric:percentItemType") || xsdElement.Type.Equals("http://www.xbrl.org/dtr/type/numeric:perShareItemType") || xsdElement.Type.Equals("http://www.xbrl.org/2003/instance:positiveIntegerItemType")))
                                    {
                                        label = Convert.ToString(Convert.ToString(ws.Range[string.Concat(i.Chr(), plcholder.StartRow)].Value2));
                                        // The horizontal counterpart of the column span above: the
                                        // table placeholder's rows, counted inclusively.
                                        figureValueColumnCount = layout.TablePlaceholder.EndRow - layout.TablePlaceholder.StartRow + 1;
                                        if (CheckIfHeaderTag(ws, layout, tagXbrl))
                                            figureValueColumnCount = 0;
                                        SetDatatableRow(dataTable, tagXbrl, label, figureValueColumnCount);
                                    }

                                    #endregion

                                }
                            }

                            #region RBOWS DOMAIN NODES

                            if (plcholder_Dom != null)
                            {
                                // Domain placeholder rows are walked inclusively. The domain
                                // lookup uses the table placeholder's first column, and the label
                                // comes from the domain placeholder's first column in the same
                                // row.
                                for (int i = plcholder_Dom.StartRow; i <= plcholder_Dom.EndRow; i++)
                                {
                                    layoutDataEntrySearch = layout;
                                    List<DomainElement> domainElements = GetPlaceholderValue.GetDimensionDomainForCell(layout.TablePlaceholder.StartCol, i, ref ws, ref layoutDataEntrySearch, false);

                                    if (domainElements != null && domainElements.Count > 0)
                                    {
                                        foreach (var domainElement in domainElements)
                                        {
                                            if (domainElement != null && domainElement.DomHref != null)
                                            {
                                                tagXbrl = domainElement.DomHref;
                                                CommonUtil.SplitHashAndRemoveAtTheRate(ref tagXbrl);

                                                value = Convert.ToString(Convert.ToString(ws.Range[string.Concat(plcholder_Dom.StartCol, i)].Value2));
                                                if (!string.IsNullOrEmpty(value))
                                                    value = value.Trim();
                                                SetDatatableRow(dataTable, tagXbrl, value, layout.TablePlaceholder.EndRow - layout.TablePlaceholder.StartRow + 1);
                                            }
                                        }
                                    }

                                }
                            }


                            #endregion

                            #endregion
                        }

                        // A table is added only when it received rows, so a layout that yielded
                        // nothing leaves no table behind.
                        if (dataTable != null && dataTable.Rows.Count > 0)
                        {
                            dsAutoMapInput.Tables.Add(dataTable);
                        }
                    }
                }
                #endregion

                // Runs on every table in the DataSet, including any the caller added before this
                // call.
                DeleteDuplicateLabels(dsAutoMapInput);
            }
            catch (Exception ex)
            {

                // Exceptions from the lookups or the Excel calls propagate to the caller.
                throw ex;
            }

            return dsAutoMapInput;
        }

        /// <summary>
        /// Prunes each table in three passes, each ending with AcceptChanges. Pass one removes
        /// repeated labels but keeps one row; pass two removes every row of a repeated tag; pass
        /// three removes every row of a repeated label. Only rows whose Tags value is not null act
        /// as the reference row i, but rows of any kind can be removed as matches.
        /// </summary>
        private void DeleteDuplicateLabels(DataSet dsAutoMapInput)
        {

            // An exception not caught per row ends all remaining passes. The tables are left as
            // far as they were pruned, and nothing is reported.
            try
            {
                #region DELETE DUPLICATE DATATABLE ROWS
                // Pass 1 runs on rows that have a tag. It removes every other row whose label equals
                // row i's, ignoring case. Labels "consolidated" and "separate" are exempt, so
                // repeated rows with those labels stay.
                for (int k = 0; k < dsAutoMapInput.Tables.Count; k++)
                {
                    DataTable dt = dsAutoMapInput.Tables[k];
                    if (dt != null)
                    {
                        // Walks from the last row toward the first. After any deletion the scan
                        // restarts, because removals shift the positions of the rows already
                        // visited.
                        for (int i = dt.Rows.Count - 1; i >= 0; i--)
                        {
                            bool isDeleted = false;
                            if (!dt.Rows[i].IsNull("Tags"))
                            {
                                string label = Convert.ToString(dt.Rows[i]["LineItems"]);
                                string value = Convert.ToString(dt.Rows[i]["Tags"]);
                                DataRow currRow = dt.Rows[i];
                                for (int j = dt.Rows.Count - 1; j >= 0; j--)
                                {
                                    DataRow nextRow = dt.Rows[j];
                                    try
                                    {
                                        if (i != j && nextRow != null && Convert.ToString(nextRow["LineItems"]).ToLower().Equals(label.ToLower()) && (!label.ToLower().Equals("consolidated") && !label.ToLower().Equals("separate")))
                                        {
                                            if (dt.Rows.Count > j)
                                            {
                                                dt.Rows.RemoveAt(j);
                                            }
                                            nextRow = null;
                                            isDeleted = true;

                                        }
                                    }
                                    catch
                                    {
                                        // A failure while comparing one row skips only that row;
                                        // the outer catch is not reached.
                                        continue;
                                    }
                                }

                            }


                            if (isDeleted)
                            {
                                // Setting i to the row count lets the loop's decrement land on the
                                // new last row.
                                i = dt.Rows.Count;
                                isDeleted = false;
                            }
                        }
                        // RemoveAt has already taken the rows out of the collection. AcceptChanges
                        // then marks the remaining rows as unchanged before the next pass.
                        dt.AcceptChanges();
                    }
                }


                // Pass two removes every row carrying a tag value that appears on more than one
                // row, compared ignoring case, including row i itself, so no copy survives. For
                // tags A, B, A: at i = 0 the row at index 2 is removed, then row 0, leaving only
                // B.
                for (int k = 0; k < dsAutoMapInput.Tables.Count; k++)
                {
                    DataTable dt = dsAutoMapInput.Tables[k];
                    if (dt != null)
                    {
                        for (int i = 0; i < dt.Rows.Count; i++)
                        {
                            bool isDeleted = false;
                            if (!dt.Rows[i].IsNull("Tags"))
                            {
                                string value = Convert.ToString(dt.Rows[i]["Tags"]);
                                DataRow currRow = dt.Rows[i];
                                for (int j = dt.Rows.Count - 1; j >= 0; j--)
                                {
                                    DataRow nextRow = dt.Rows[j];
                                    try
                                    {
                                        // No label exemption applies here, so rows labelled
                                        // consolidated or separate are removed when their tags
                                        // repeat.
                                        if (i != j && nextRow != null && Convert.ToString(nextRow["Tags"]).ToLower().Equals(value.ToLower()))
                                        {
                                            if (dt.Rows.Count > j)
                                            {
                                                dt.Rows.RemoveAt(j);
                                            }
                                            nextRow = null;
                                            isDeleted = true;

                                        }
                                    }
                                    catch
                                    {
                                        continue;
                                    }
                                }

                            }


                            if (isDeleted)
                            {
                                // Row i is removed only if its index still lies within the
                                // shrunken table.
                                if (dt.Rows.Count > i)
                                {
                                    dt.Rows.RemoveAt(i);
                                }
                                // Resetting i to -1 makes the loop's increment restart the scan at
                                // row 0 after each removal.
                                i = -1;
                                isDeleted = false;
                            }
                        }
                        dt.AcceptChanges();
                    }
                }

                // Pass three repeats pass two on the LineItems column. Any label found on two or
                // more rows, compared ignoring case, loses all of them. Unlike pass one there is
                // no exemption, so two rows both labelled consolidated are both removed here.
                for (int k = 0; k < dsAutoMapInput.Tables.Count; k++)
                {
                    DataTable dt = dsAutoMapInput.Tables[k];
                    if (dt != null)
                    {
                        for (int i = 0; i < dt.Rows.Count; i++)
                        {
                            bool isDeleted = false;
                            if (!dt.Rows[i].IsNull("Tags"))
                            {
                                // Here value holds the row's label, not its tag.
                                string value = Convert.ToString(dt.Rows[i]["LineItems"]);
                                DataRow currRow = dt.Rows[i];
                                for (int j = dt.Rows.Count - 1; j >= 0; j--)
                                {
                                    DataRow nextRow = dt.Rows[j];
                                    try
                                    {
                                        // The match ignores the other row's Tags value, so a row
                                        // with a null tag is removed when its label repeats that
                                        // of a tagged row.
                                        if (i != j && nextRow != null && Convert.ToString(nextRow["LineItems"]).ToLower().Equals(value.ToLower()))
                                        {
                                            if (dt.Rows.Count > j)
                                            {
                                                dt.Rows.RemoveAt(j);
                                            }
                                            nextRow = null;
                                            isDeleted = true;

                                        }
                                    }
                                    catch
                                    {
                                        continue;
                                    }
                                }

                            }


                            if (isDeleted)
                            {
                                if (dt.Rows.Count > i)
                                {
                                    dt.Rows.RemoveAt(i);
                                }
                                i = -1;
                                isDeleted = false;
                            }
                        }
                        // The last AcceptChanges leaves every surviving row unchanged before the
                        // DataSet is returned to the caller.
                        dt.AcceptChanges();
                    }
                }
                #endregion
            }
            catch
            {
            }

        }

        #endregion

    }
}
