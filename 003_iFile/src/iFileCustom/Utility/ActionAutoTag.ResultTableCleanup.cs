/*
 * Finds where labelled dimension data starts in a selected text-control table and cleans up the
 * shared auto-map result table held in DataStructure.AutoMapResultTable.
 * GetDimensionDataUpperBoundRowIndex checks column-1 labels against several rule sources in turn
 * and returns the row of the first label that resolves. RemoveTagsNotFoundAndDuplicateTags clears
 * tags on rows with no line item and on tags shared by several rows, then calls
 * DeleteResultWithNoValues to drop rows left fully empty. RemoveAggregateTagsDuplicate blanks the
 * line items of rows whose tag collides with an aggregated rule tag and colours the matching
 * highlighted cells orange.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using iFile.iFileCustom.Classes;
using static TXTextControl.Table;
#pragma warning disable CS0219 // The variable 'isSimilarRuleMapped' is assigned but its value is never used
#pragma warning disable CS0168 // The variable 'ex' is declared but never used
#pragma warning disable CS0219 // The variable 'estimatedAveragePercentage' is assigned but its value is never used
#pragma warning disable CS0168 // The variable 'comparedId' is declared but never used
#pragma warning disable CS0414 // The field 'ActionAutoTag.buttonImg' is assigned but its value is never used


namespace iFile.iFileCustom.Utility
{
    public partial class ActionAutoTag
    {
        /// <summary>
        /// Returns the row of the first cell, in the order of selectedTableCells, whose label
        /// resolves to exactly one rule. It returns 0 when no label resolves.
        /// </summary>
        private int GetDimensionDataUpperBoundRowIndex(TXTextControl.Table selectedTable, List<TXTextControl.TableCell> selectedTableCells, bool isNotesColExist)
        {
            bool isValueExist = false;
            int colCountPlaceholder = selectedTable.Columns.Count;
            int colCount = (selectedTable.Columns.Count - 1);
            if (isNotesColExist == true)
                colCount = colCount - 1;
            // Fetched once before the loop; when it is null, the company master source is skipped
            // for every label.
            CompanyMaster currentCompanyMasterObject = GetCompanyMasterObjectForCurrentUEN();
            foreach (var sec in selectedTableCells)
            {
                // Only non-blank cells in column 1 are treated as labels; cells in other columns
                // are ignored.
                if ((sec.Column == 1) && (!string.IsNullOrEmpty(sec.Text.Trim())))
                {
                    string gridLabel = sec.Text.Trim();

                    if (currentCompanyMasterObject != null)
                    {
                        // Company master rules are tried first, at a threshold of 100.0.
                        if (!string.IsNullOrEmpty(GetCompanyMasterRules(currentCompanyMasterObject, gridLabel, 100.0)))
                        {
                            isValueExist = true;
                            return sec.Row;
                        }
                    }

                    if (!isValueExist)
                    {


                        if (!string.IsNullOrEmpty(gridLabel))
                        {
                            string result = string.Empty;
                            List<string> resultList = new List<string>();
                            resultList = GetRuleFromInputDataset(gridLabel, 100.0);
                            // A lookup counts as a match only when it yields exactly one rule;
                            // zero or several candidates fall through to the next source.
                            if (resultList != null && resultList.Count == 1)
                            {
                                result = resultList[0];
                                return sec.Row;
                            }
                            else
                            {
                                // Synonym rules are tried next at 100.0, before any lower
                                // threshold is used.
                                resultList = GetSynonymMasterRules(gridLabel, 100.0);
                                if (resultList != null && resultList.Count == 1)
                                {
                                    result = resultList[0];
                                }

                                if (!string.IsNullOrEmpty(result))
                                    return sec.Row;
                                else
                                {

                                    double fromUI = 0.0;
                                    // If the setting is missing or does not parse, fromUI stays
                                    // 0.0, so the looser lookups below run at 0.0.
                                    double.TryParse(System.Configuration.ConfigurationManager.AppSettings["AutoTagPercentage"], out fromUI);
                                    // For example, a setting of "85" repeats the synonym lookup
                                    // and then the input dataset lookup at 85. At 100 or more both
                                    // are skipped, and the checks below see the earlier synonym
                                    // list, which already failed the single-result test.
                                    if (fromUI < 100.0)
                                    {
                                        resultList = GetSynonymMasterRules(gridLabel, fromUI);
                                    }
                                    if (resultList != null && resultList.Count == 1)
                                    {
                                        result = resultList[0];
                                    }

                                    if (!string.IsNullOrEmpty(result))
                                    {
                                        return sec.Row;
                                    }

                                    if (fromUI < 100.0)
                                    {
                                        resultList = GetRuleFromInputDataset(gridLabel, fromUI);
                                    }
                                    if (resultList != null && resultList.Count == 1)
                                    {
                                        result = resultList[0];
                                        return sec.Row;
                                    }
                                }
                            }
                        }
                    }

                    // Reset before the next candidate cell.
                    isValueExist = false;
                }
            }
            return 0;
        }

        private void RemoveTagsNotFoundAndDuplicateTags(bool isNotesColExist)
        {
            try
            {
                // Does nothing when the table is null or has no rows, so DeleteResultWithNoValues
                // is not called then.
                if (DataStructure.AutoMapResultTable != null && DataStructure.AutoMapResultTable.Rows.Count > 0)
                {
                    var rowsWithoutLineItem = new List<DataRow>();
                    foreach (DataRow row in DataStructure.AutoMapResultTable.Rows)
                    {
                        if (string.IsNullOrEmpty(Convert.ToString(row["LineItems"])))
                        {
                            rowsWithoutLineItem.Add(row);
                        }
                    }

                    // The predicate is created once and kept in a static field for later calls.
                    if (clearTagPredicate == null)
                        clearTagPredicate = new Predicate<DataRow>(ClearTag);
                    // The return value of Find is discarded; it is used only to run ClearTag on
                    // each collected row.
                    rowsWithoutLineItem.Find(clearTagPredicate);

                    foreach (DataRow item in DataStructure.AutoMapResultTable.Rows)
                    {
                        if (!string.IsNullOrEmpty(Convert.ToString(item["LineItems"])))
                        {
                            var tag = Convert.ToString(item["Tags"]);
                            // The search covers every row, including those whose tags were just
                            // cleared. For example, three rows tagged "X" that have line items all
                            // lose the tag, not just the extra two.
                            var result = DataStructure.AutoMapResultTable.AsEnumerable().ToList().Where(a => a["Tags"].ToString().Equals(tag));
                            if (result.Count() > 1)
                            {
                                foreach (var row in result)
                                {
                                    row["Tags"] = string.Empty;
                                }
                            }
                        }
                    }
                    // Runs after both clearing passes, so rows emptied by them are also removed.
                    DeleteResultWithNoValues(isNotesColExist);
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Shared by all instances; it always wraps ClearTag.
        /// </summary>
        private static Predicate<DataRow> clearTagPredicate;

        /// <summary>
        /// A row without a line item keeps no tag: the tag was not found in the document.
        /// Returns false so that Find visits every row.
        /// </summary>
        private static bool ClearTag(DataRow row)
        {
            row["Tags"] = string.Empty;
            return false;
        }

        /// <summary>
        /// Compares every pair of rows, including a row with itself. When both rows have line
        /// items, row j has no tag, and the aggregated tag for row j's line item equals row i's
        /// tag, both indices are recorded. For example, row 2 tagged "T" and an untagged row 5
        /// whose line item aggregates to "T" both get their line items blanked.
        /// </summary>
        private void RemoveAggregateTagsDuplicate()
        {
            List<string> listOfTags = new List<string>();
            List<int> listOfDataRowIndex = new List<int>();
            for (int i = 0; i < DataStructure.AutoMapResultTable.Rows.Count; i++)
            {
                DataRow mappedRow = DataStructure.AutoMapResultTable.Rows[i];
                string tag = Convert.ToString(mappedRow["Tags"]);
                for (int j = 0; j < DataStructure.AutoMapResultTable.Rows.Count; j++)
                {
                    DataRow dimensionDataRow = DataStructure.AutoMapResultTable.Rows[j];
                    if ((!string.IsNullOrEmpty(Convert.ToString(mappedRow["LineItems"]))) && (!string.IsNullOrEmpty(Convert.ToString(dimensionDataRow["LineItems"]))))
                    {
                        if (string.IsNullOrEmpty(Convert.ToString(dimensionDataRow["Tags"])))
                        {
                            // Called once for each (i, j) pair, so the same line item is looked up
                            // once for every value of i.
                            string lableId = GetAggregatedRuleTagForLabelIfNotDuplicate(Convert.ToString(dimensionDataRow["LineItems"]));
                            if ((tag.Equals(lableId)) && (!listOfDataRowIndex.Contains(i)))
                            {
                                listOfDataRowIndex.Add(i);
                                // A tag is added once per newly recorded row, so the list can hold
                                // repeats; repeats only recolour the same cells.
                                listOfTags.Add(tag);
                            }
                            if ((tag.Equals(lableId)) && (!listOfDataRowIndex.Contains(j)))
                            {
                                listOfDataRowIndex.Add(j);
                                listOfTags.Add(tag);
                            }
                        }
                    }
                }
            }
            // Blanking is done after the scan so every comparison above sees the original line
            // items.
            foreach (var index in listOfDataRowIndex)
            {
                DataStructure.AutoMapResultTable.Rows[index]["LineItems"] = string.Empty;
            }
            foreach (var aggTag in listOfTags)
            {
                foreach (var selectedTableCell in HighlightCell.HighlightCellsList)
                {
                    // Cells are matched to aggregated tags by ElementID.
                    if (selectedTableCell.ElementID.Equals(aggTag))
                    {
                        selectedTableCell.TxTableCell.CellFormat.BackColor = System.Drawing.Color.Orange;
                    }
                }
            }
        }

        /// <summary>
        /// Removes every row in which all columns convert to an empty string; DBNull counts as
        /// empty because Convert.ToString returns an empty string for it.
        /// </summary>
        private void DeleteResultWithNoValues(bool isNotesColExist)
        {
            bool isValuePresent = false;

            // Walks from the last row back to the first so that RemoveAt does not shift rows that
            // have not been checked yet.
            for (int j = (DataStructure.AutoMapResultTable.Rows.Count - 1); j >= 0; j--)
            {
                int i = 0;
                isValuePresent = false;
                DataRow rowValue = DataStructure.AutoMapResultTable.Rows[j];
                // i is always 0, so every column is checked, and the scan stops at the first
                // non-empty value.
                for (int k = i; k < DataStructure.AutoMapResultTable.Columns.Count; k++)
                {
                    if (!string.IsNullOrEmpty(Convert.ToString(rowValue[k])))
                    {
                        isValuePresent = true;
                        break;
                    }
                }

                if (!isValuePresent)
                {
                    DataStructure.AutoMapResultTable.Rows.RemoveAt(j);
                }
            }
        }
    }
}
