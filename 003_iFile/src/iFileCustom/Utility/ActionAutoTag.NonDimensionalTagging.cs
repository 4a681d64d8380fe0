/*
 * Automatically tags the label rows of a selected non-dimensional table. Each column 1 label runs
 * through a chain of rule lookups: company master rules with a primary tag, then the input data
 * set and synonym rules at an exact 100 threshold, then the same sources at the configured fuzzy
 * percentage. A tag is written, with the label and its figures, into
 * DataStructure.AutoMapResultTable only when CheckPrimaryItemExist accepts it, and the table's
 * rows must already exist in label order. Cells are painted as they go: green for aggregate
 * matches, orange for figure columns past the tag's column count, HighlightRowWithUnTag for
 * duplicates and failures, and white for blank labels. dicRuleToLabel gathers the label cells for
 * each tag so that, after the pass, a tag shared by several labels is resolved by clearing or
 * deleting result rows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using TXTextControl;
using System.Configuration;
using iFile.iFileCustom.Classes;
using iFile.iFileCustom.UI.Forms;
using TreeViewDataGrid;

namespace iFile.iFileCustom.Utility
{
    public partial class ActionAutoTag
    {
        /// <summary>
        /// Walks every cell of the selected table once. Only column 1 cells are treated as labels;
        /// the other cells are reached through FillNumericData and the highlight helpers.
        /// </summary>
        private void RunRulesForNonDimensional(List<TableCell> selectedTable, Boolean isNotesColExist)
        {
            try
            {
                var dicCompanyMasterRules = new Dictionary<string, string>();
                var objCompanyMaster = GetCompanyMasterObjectForCurrentUEN();
                // Index into AutoMapResultTable.Rows. It advances only when a new table row yields
                // a qualifying label, so label rows 0, 2 and 5 map to result rows 0, 1 and 2. Rows
                // are never added here, so the result table must already hold one row for each
                // qualifying label, or the indexer throws.
                int intResulRowIndex = -1;
                int intRowIndex = -1;
                // Maps each tag to the label cells that reached it during the pass. A list with
                // more than one cell means several labels competed for one tag; those lists are
                // resolved after the loop.
                Dictionary<string, List<TableCell>> dicRuleToLabel = new Dictionary<string, List<TableCell>>();
                double dblMatchPercentage;
                // Threshold for the fuzzy stages. A missing or unparsable setting leaves 0, which
                // is below 100, so the fuzzy stages still run with 0 as their threshold. A value
                // of 100 or more switches them off.
                double.TryParse(ConfigurationManager.AppSettings["AutoTagPercentage"], out dblMatchPercentage);
                // Aggregate tags already given to an earlier label, used to detect a later label
                // that reaches the same aggregate tag.
                List<string> lstAggregarteTagsAlredyAdded = new List<string>();
                foreach (TableCell tableCell in selectedTable)
                {
                    ProgressPolling();
                    // A cell counts as a label only in column 1, with non-blank text and no other
                    // row holding the same cleaned text. IsDuplicateLabelsExist paints duplicate
                    // rows itself, so duplicates match neither branch here and get no further
                    // work.
                    if (tableCell.Column == 1 && tableCell.Length >= 0 && !string.IsNullOrEmpty(tableCell.Text) && !string.IsNullOrEmpty(tableCell.Text.Trim()) && !IsDuplicateLabelsExist(tableCell, selectedTable))
                    {
                        bool isTagForLabelAdded = false;
                        if (intRowIndex != tableCell.Row)
                        {
                            intRowIndex = tableCell.Row;
                            intResulRowIndex++;
                        }
                        // The label cell is column 1, so the label goes into result column 0 and
                        // its tag into result column 1.
                        int index = tableCell.Column - 1;
                        int indexForTags = tableCell.Column;
                        if (!string.IsNullOrEmpty(tableCell.Text.Trim()) && tableCell.Text.Trim().Length > 0)
                        {
                            var labelText = tableCell.Text.Trim();
                            // Matching uses the cleaned label, while the result table receives the
                            // trimmed original cell text.
                            labelText = RemoveMinusSignInBrackets(labelText);
                            labelText = GetClearText(labelText);
                            if (DataStructure.CompanyRuleMasterObject != null && DataStructure.CompanyRuleMasterObject.CompanyMaster != null && DataStructure.CompanyRuleMasterObject.CompanyMaster.Count() >= 0 && !string.IsNullOrEmpty(labelText))
                            {
                                string tag = string.Empty;
                                List<string> lstCatRuleTags = GetCompanyMasterRuleList(objCompanyMaster, labelText, 100);//To Get exact match Rule
                                string PrimaryTag = GetAggregatedRuleTagForLabelIfNotDuplicate(labelText);  //To Primary match Rule(In Base Taxonomy)
                                // When the non-duplicate aggregate lookup finds nothing,
                                // GetAggregatedRuleTagForLabel is tried as a fallback for the
                                // primary tag.
                                if (string.IsNullOrEmpty(PrimaryTag))
                                {
                                    PrimaryTag = GetAggregatedRuleTagForLabel(labelText);
                                }
                                // If any match happen to CompanyMasterRules or Primary rule in Base taxonomy then (1)Duplicate values will be removed and then (2)Primary tag added as last tag
                                if (!string.IsNullOrEmpty(PrimaryTag) && lstCatRuleTags.Count >= 1)
                                {
                                    // The primary tag is appended unless the company list already
                                    // holds it. Example: company tags [A] with primary B give [A,
                                    // B], which takes the several-tags branch below; primary A
                                    // leaves [A], and A becomes the tag.
                                    bool isPrimaryTagExists = false;
                                    foreach (string strTag in lstCatRuleTags)
                                    {
                                        if (strTag.Equals(PrimaryTag))
                                        {
                                            isPrimaryTagExists = true;
                                        }
                                    }
                                    if (!isPrimaryTagExists)
                                    {
                                        lstCatRuleTags.Add(PrimaryTag);
                                    }
                                }
                                else if (!string.IsNullOrEmpty(PrimaryTag))
                                {
                                    tag = PrimaryTag;// Assing Primary tag in "tag" Varible explicitly if lstCatRuleTags doesnt have anything.
                                }
                                // A primary tag with no company tags writes nothing here. The tag
                                // is cleared and the label is marked handled, so every fallback
                                // stage below is skipped and the label is left to the aggregate
                                // step.
                                if (!string.IsNullOrEmpty(PrimaryTag) && lstCatRuleTags.Count == 0)
                                {
                                    isTagForLabelAdded = true;
                                    tag = string.Empty;
                                }
                                // With several company tags, the cell is filed under the first of
                                // them but tag stays empty. Nothing is written to the result row
                                // at this stage, and the fallback stages still run.
                                if (lstCatRuleTags != null && lstCatRuleTags.Count > 1)
                                {
                                    var dicCategoryLabel = new List<TableCell>();
                                    dicCategoryLabel.Add(tableCell);
                                  
                                    if (!dicRuleToLabel.ContainsKey(lstCatRuleTags[0]))
                                    {
                                        dicRuleToLabel.Add(lstCatRuleTags[0], dicCategoryLabel);
                                    }
                                    else
                                    {
                                        dicRuleToLabel[lstCatRuleTags[0]].AddRange(dicCategoryLabel);
                                    }
                                }
                                else if (lstCatRuleTags != null && lstCatRuleTags.Count == 1)
                                {
                                    tag = lstCatRuleTags[0];
                                }
                                if (dicRuleToLabel.Keys.Contains(tag))
                                {
                                    var dicCategoryLabel = new List<TableCell>();
                                    dicCategoryLabel.Add(tableCell);
                                    dicRuleToLabel[tag].AddRange(dicCategoryLabel);
                                }
                                else if (!string.IsNullOrEmpty(tag))
                                {
                                    var dicCategoryLabel = new List<TableCell>();
                                    dicCategoryLabel.Add(tableCell);
                                    dicRuleToLabel.Add(tag, dicCategoryLabel);
                                }
                                if (dicRuleToLabel.Keys.Contains(PrimaryTag))
                                {
                                    var dicCategoryLabel = new List<TableCell>();
                                    dicCategoryLabel.Add(tableCell);
                                    dicRuleToLabel[PrimaryTag].AddRange(dicCategoryLabel);
                                }
                                // A tag is written only when CheckPrimaryItemExist accepts it. The
                                // label text, the tag and the row's figures (through
                                // FillNumericData) are filled together, and the label is marked
                                // handled so the later stages skip it.
                                if (!string.IsNullOrEmpty(tag) && CheckPrimaryItemExist(tag))
                                {
                                    DataStructure.AutoMapResultTable.Rows[intResulRowIndex][index] = tableCell.Text.Trim();
                                    isTagForLabelAdded = true;
                                    DataStructure.AutoMapResultTable.Rows[intResulRowIndex][indexForTags] = tag;
                                    FillNumericData(selectedTable, tableCell.Row, intResulRowIndex, isNotesColExist, tag);
                                }
                            }
                            // Second stage: an exact lookup in the input data set. It runs only
                            // when nothing is tagged yet and the result row's tag cell is still
                            // empty; Convert.ToString turns a DBNull cell into an empty string, so
                            // an unset cell passes. Only a single match is used, so zero or
                            // several matches leave the tag empty.
                            if (!isTagForLabelAdded && string.IsNullOrEmpty(Convert.ToString(DataStructure.AutoMapResultTable.Rows[intResulRowIndex][indexForTags])))
                            {
                                string inputDataSetTag = string.Empty;
                                List<string> inputDataSetTags = GetRuleFromInputDataset(labelText, 100);
                                if (inputDataSetTags != null && inputDataSetTags.Count == 1)
                                {
                                    inputDataSetTag = inputDataSetTags[0];
                                }
                                if (dicRuleToLabel.Keys.Contains(inputDataSetTag))
                                {
                                    var dicCategoryLabel = new List<TableCell>();
                                    dicCategoryLabel.Add(tableCell);
                                    dicRuleToLabel[inputDataSetTag].AddRange(dicCategoryLabel);
                                }
                                else if (!string.IsNullOrEmpty(inputDataSetTag))
                                {
                                    var dicCategoryLabel = new List<TableCell>();
                                    dicCategoryLabel.Add(tableCell);
                                    dicRuleToLabel.Add(inputDataSetTag, dicCategoryLabel);
                                }
                                if (!string.IsNullOrEmpty(inputDataSetTag) && CheckPrimaryItemExist(inputDataSetTag))
                                {
                                    DataStructure.AutoMapResultTable.Rows[intResulRowIndex][index] = tableCell.Text.Trim();
                                    isTagForLabelAdded = true;
                                    DataStructure.AutoMapResultTable.Rows[intResulRowIndex][indexForTags] = inputDataSetTag;
                                    FillNumericData(selectedTable, tableCell.Row, intResulRowIndex, isNotesColExist, inputDataSetTag);
                                }
                            }
                            // Third stage: an exact synonym match. As before, only a single match
                            // counts, and the tag must pass CheckPrimaryItemExist before anything
                            // is written.
                            if (!isTagForLabelAdded && !string.IsNullOrEmpty(labelText))
                            {
                                string tag = string.Empty;
                                List<string> dblRate = new List<string>();
                                dblRate = GetSynonymMasterRules(labelText, 100);
                                if (dblRate != null && dblRate.Count == 1)
                                {
                                    tag = dblRate[0];
                                }
                                if (dicRuleToLabel.Keys.Contains(tag))
                                {
                                    var dicCategoryLabel = new List<TableCell>();
                                    dicCategoryLabel.Add(tableCell);
                                    dicRuleToLabel[tag].AddRange(dicCategoryLabel);
                                }
                                else if (!string.IsNullOrEmpty(tag))
                                {
                                    var dicCategoryLabel = new List<TableCell>();
                                    dicCategoryLabel.Add(tableCell);
                                    dicRuleToLabel.Add(tag, dicCategoryLabel);
                                }
                                if (!string.IsNullOrEmpty(tag) && CheckPrimaryItemExist(tag))
                                {
                                    DataStructure.AutoMapResultTable.Rows[intResulRowIndex][index] = tableCell.Text.Trim();
                                    DataStructure.AutoMapResultTable.Rows[intResulRowIndex][indexForTags] = tag;
                                    FillNumericData(selectedTable, tableCell.Row, intResulRowIndex, isNotesColExist, tag);
                                    isTagForLabelAdded = true;
                                }
                                else
                                {
                                    tag = string.Empty;
                                }
                            }
                            // Fourth stage: the same synonym lookup at the configured fuzzy
                            // threshold, skipped when that threshold is 100 or more.
                            if (!isTagForLabelAdded && !string.IsNullOrEmpty(labelText) && dblMatchPercentage < 100)
                            {
                                string tag = string.Empty;
                                List<string> dblRate = new List<string>();
                                dblRate = GetSynonymMasterRules(labelText, dblMatchPercentage);
                                if (dblRate != null && dblRate.Count == 1)
                                {
                                    tag = dblRate[0];
                                }
                                if (dicRuleToLabel.Keys.Contains(tag))
                                {
                                    var dicCategoryLabel = new List<TableCell>();
                                    dicCategoryLabel.Add(tableCell);
                                    dicRuleToLabel[tag].AddRange(dicCategoryLabel);
                                }
                                else if (!string.IsNullOrEmpty(tag))
                                {
                                    var dicCategoryLabel = new List<TableCell>();
                                    dicCategoryLabel.Add(tableCell);
                                    dicRuleToLabel.Add(tag, dicCategoryLabel);
                                }
                                if (!string.IsNullOrEmpty(tag) && CheckPrimaryItemExist(tag))
                                {
                                    DataStructure.AutoMapResultTable.Rows[intResulRowIndex][index] = tableCell.Text.Trim();
                                    DataStructure.AutoMapResultTable.Rows[intResulRowIndex][indexForTags] = tag;
                                    FillNumericData(selectedTable, tableCell.Row, intResulRowIndex, isNotesColExist, tag);
                                    isTagForLabelAdded = true;
                                }
                                else
                                {
                                    tag = string.Empty;
                                }
                            }
                             // Last stage: the input data set lookup at the fuzzy threshold. Like
                             // the exact one, it runs only while the tag cell is still empty.
                             if (!isTagForLabelAdded && string.IsNullOrEmpty(Convert.ToString(DataStructure.AutoMapResultTable.Rows[intResulRowIndex][indexForTags])) && dblMatchPercentage < 100)
                            {
                                string inputDataSetTag = string.Empty;
                                List<string> inputDataSetTags = GetRuleFromInputDataset(labelText, dblMatchPercentage);
                                if (inputDataSetTags != null && inputDataSetTags.Count == 1)
                                {
                                    inputDataSetTag = inputDataSetTags[0];
                                }
                                if (dicRuleToLabel.Keys.Contains(inputDataSetTag))
                                {
                                    var dicCategoryLabel = new List<TableCell>();
                                    dicCategoryLabel.Add(tableCell);
                                    dicRuleToLabel[inputDataSetTag].AddRange(dicCategoryLabel);
                                }
                                else if (!string.IsNullOrEmpty(inputDataSetTag))
                                {
                                    var dicCategoryLabel = new List<TableCell>();
                                    dicCategoryLabel.Add(tableCell);
                                    dicRuleToLabel.Add(inputDataSetTag, dicCategoryLabel);
                                }
                                if (!string.IsNullOrEmpty(inputDataSetTag) && CheckPrimaryItemExist(inputDataSetTag))
                                {
                                    DataStructure.AutoMapResultTable.Rows[intResulRowIndex][index] = tableCell.Text.Trim();
                                    isTagForLabelAdded = true;
                                    DataStructure.AutoMapResultTable.Rows[intResulRowIndex][indexForTags] = inputDataSetTag;
                                    FillNumericData(selectedTable, tableCell.Row, intResulRowIndex, isNotesColExist, inputDataSetTag);
                                }
                            }
                            // Set when the aggregate step below accepts a tag. Without it, and
                            // with an empty tag cell, the row is marked untagged after that step.
                            var exactMatchFlag = false;
                            // The aggregate step runs for every label that some earlier stage
                            // handled, including the primary-only case. It recomputes the
                            // aggregated tag from the cleaned label and, when that tag is
                            // accepted, refills the label and figures, paints the label cell
                            // PaleGreen and flags the document as changed. It does not write the
                            // tag cell.
                            if (isTagForLabelAdded)
                            {
                                string tag = GetAggregatedRuleTagForLabelIfNotDuplicate(labelText);
                                if (!string.IsNullOrEmpty(tag) && CheckPrimaryItemExist(tag))
                                {
                                    DataStructure.AutoMapResultTable.Rows[intResulRowIndex][index] = tableCell.Text.Trim();
                                    exactMatchFlag = true;
                                    FillNumericData(selectedTable, tableCell.Row, intResulRowIndex, isNotesColExist, tag);
                                    tableCell.CellFormat.BackColor = Color.PaleGreen;
                                    FrmHtmlEditor.IsDocumentChanged = true;
                                    // Cells beyond the tag's figure column count are painted
                                    // orange; HighlightExtraColumn holds the column arithmetic.
                                    var count = GetColumnCount(tag);
                                    HighlightExtraColumn(selectedTable, tableCell.Row, intResulRowIndex, isNotesColExist, count);
                                    int dataIndex = 1;
                                    // Figure columns in the result table start after the tag
                                    // column, one further on when there is a Notes column. A row
                                    // with no figure in any of them is marked untagged even though
                                    // it matched.
                                    dataIndex = indexForTags + 1;
                                    // Example: indexForTags is 1, so figures start at result
                                    // column 2, or at column 3 when a Notes column sits between.
                                    if (isNotesColExist) { dataIndex = indexForTags + 2; }
                                    bool FigFilled = false;
                                    for (int i = dataIndex; i < DataStructure.AutoMapResultTable.Columns.Count; i++)
                                    {
                                        if (!string.IsNullOrEmpty(Convert.ToString(DataStructure.AutoMapResultTable.Rows[intResulRowIndex][i])))
                                        {
                                            FigFilled = true;
                                        }
                                    }
                                    if (!FigFilled) { HighlightRowWithUnTag(tableCell.Row, selectedTable); }
                                    // If any key in dicRuleToLabel is an aggregate tag that was
                                    // already used by an earlier label, this row's label is
                                    // cleared and the row is marked untagged. The current tag is
                                    // recorded as used only after this check.
                                    foreach (string duplicateAggregateTag in dicRuleToLabel.Keys)
                                    {
                                        if (lstAggregarteTagsAlredyAdded.Contains(duplicateAggregateTag))
                                        {
                                            DataStructure.AutoMapResultTable.Rows[intResulRowIndex][index] = string.Empty;
                                            HighlightRowWithUnTag(tableCell.Row, selectedTable);
                                        }
                                    }
                                    if (!lstAggregarteTagsAlredyAdded.Contains(tag))
                                    {
                                        lstAggregarteTagsAlredyAdded.Add(tag);
                                    }
                                }
                            }
                            // Table row 0 is never marked here, even when no tag was found for it.
                            if (!exactMatchFlag && string.IsNullOrEmpty(Convert.ToString(DataStructure.AutoMapResultTable.Rows[intResulRowIndex][indexForTags])) && tableCell.Row > 0)
                            {
                                HighlightRowWithUnTag(tableCell.Row, selectedTable);
                            }
                        }
                        // Runs for every qualifying label, so any tag in the result row drives the
                        // orange highlighting, whether a stage above wrote it or it was already
                        // there.
                        if (!string.IsNullOrEmpty(Convert.ToString(DataStructure.AutoMapResultTable.Rows[intResulRowIndex][indexForTags])))
                        {
                            var count = GetColumnCount(Convert.ToString(DataStructure.AutoMapResultTable.Rows[intResulRowIndex][indexForTags]));
                            HighlightExtraColumn(selectedTable, tableCell.Row, intResulRowIndex, isNotesColExist, count);
                        }
                    }
                    else if (tableCell != null && tableCell.Length >= 0 && string.IsNullOrEmpty(tableCell.Text.Trim()) &&  tableCell.Column == 1)
                    {
                        HighlightRowWithWhite(tableCell.Row, selectedTable);
                    }
                }
                RemoveAggregateTagsDuplicate();
                StringBuilder strBuilder = new StringBuilder();
                // Conflict pass: each tag that collected more than one label cell is checked to
                // decide which result rows keep it. A tag with a single label keeps it untouched.
                foreach (string key in dicRuleToLabel.Keys)
                {
                    if (dicRuleToLabel[key].Count > 1)
                    {
                        foreach (TableCell cellTemp in dicRuleToLabel[key])
                        {
                            if (cellTemp.Length >= 0)
                            {
                                // Each competing cell is cleaned the same way as in the main pass
                                // before its aggregated tag is recomputed.
                                String txt = RemoveMinusSignInBrackets(cellTemp.Text);
                                txt = GetClearText(txt);
                                var dataTag = GetAggregatedRuleTagForLabelIfNotDuplicate(txt);
                                // A competing label with no aggregated tag of its own loses. Its
                                // row is marked untagged, and every result row carrying this key
                                // in Tags is deleted.
                                if (string.IsNullOrEmpty(dataTag))
                                {
                                    HighlightRowWithUnTag(cellTemp.Row, selectedTable);
                                    // Deleting rows shrinks AutoMapResultTable. This is safe for
                                    // the loop because the main pass, which indexed rows by
                                    // position, is already finished.
                                    RemoveTagFromDataTable(key, DataStructure.AutoMapResultTable);
                                }
                                else
                                {
                                    // The cell also loses when any other cell in the group has no
                                    // aggregated tag. Cells that compare equal to it through
                                    // TableCell.Equals are skipped in this check.
                                    bool isFound = false;
                                    foreach (TableCell subCellTemp in dicRuleToLabel[key])
                                    {
                                        if (!subCellTemp.Equals(cellTemp))
                                        {
                                            txt = RemoveMinusSignInBrackets(subCellTemp.Text);
                                            txt = GetClearText(txt);
                                            dataTag = GetAggregatedRuleTagForLabelIfNotDuplicate(txt);
                                            if (string.IsNullOrEmpty(dataTag))
                                            {
                                                isFound = true;
                                                break;
                                            }
                                        }
                                    }
                                    if (isFound)
                                    {
                                        HighlightRowWithUnTag(cellTemp.Row, selectedTable);
                                        RemoveTagFromDataTable(key, DataStructure.AutoMapResultTable);
                                    }
                                    else
                                    {
                                        // When every cell in the group has an aggregated tag, no
                                        // row is deleted. Instead, Tags is cleared on each result
                                        // row equal to dataTag, which now holds the tag computed
                                        // for the last other cell examined. Example: for group [X,
                                        // Y] with aggregated tags P and Q, handling X clears rows
                                        // tagged Q, and handling Y clears rows tagged P.
                                        for (int j = 0; j < DataStructure.AutoMapResultTable.Rows.Count; j++)
                                        {
                                            String tag = Convert.ToString(DataStructure.AutoMapResultTable.Rows[j]["Tags"]);
                                            if (!string.IsNullOrEmpty(tag) && dataTag.Equals(tag))
                                            {
                                                DataStructure.AutoMapResultTable.Rows[j]["Tags"] = string.Empty;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        /// <summary>
        /// Deletes every row of the given table whose Tags value equals the tag, using ordinal,
        /// case-sensitive equality. The table must have a Tags column, or the DataRow indexer
        /// throws.
        /// </summary>
        private void RemoveTagFromDataTable(string tag, DataTable dataTable)
        {
            // The loop runs from the last row down so that RemoveAt never shifts a row still to be
            // visited. Example: with rows 0 to 3 where rows 1 and 2 match, row 2 is removed first
            // and row 1 keeps its index.
            for (int i = dataTable.Rows.Count - 1; i >= 0; i--)
            {
                var dataTag = Convert.ToString(dataTable.Rows[i]["Tags"]);
                if (!string.IsNullOrEmpty(dataTag) && tag.Equals(dataTag))
                {
                    dataTable.Rows.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// Checks and removes the duplicates label depending upon the assigned tag/category
        /// </summary>
        /// <param name="duplicateLabelCell"></param>
        /// <param name="selectedTable"></param>
        /// <returns></returns>
        private bool IsDuplicateLabelsExist(TableCell duplicateLabelCell, List<TableCell> selectedTable)
        {
            // Compares the label's cleaned text, lowercased and trimmed, with the text of every
            // cell in any column of the other rows; cells in the label's own row are never
            // compared. Each match marks the matching row untagged, and the label's own row is
            // marked once, on the first match. The result is true when any match was found. Since
            // this runs for every label, the whole table is scanned once per label.
            var isDuplicateFoundForLabel = false;
            foreach (TableCell cell in selectedTable)
            {
                // Null cells on either side are passed over.
                if (cell != null && cell.Length >= 0 && duplicateLabelCell != null && cell.Row != duplicateLabelCell.Row)
                {
                    var duplicateLabelCellCurentRowText = GetClearText(duplicateLabelCell.Text);
                    var cellcurentRowText = GetClearText(cell.Text);
                    if (!string.IsNullOrEmpty(duplicateLabelCellCurentRowText) && !string.IsNullOrEmpty(cellcurentRowText))
                    {
                        if (duplicateLabelCellCurentRowText.ToLower().Trim().Equals(cellcurentRowText.ToLower().Trim()))
                        {
                            HighlightRowWithUnTag(cell.Row, selectedTable);
                            if (!isDuplicateFoundForLabel)
                            {
                                HighlightRowWithUnTag(duplicateLabelCell.Row, selectedTable);
                            }
                            isDuplicateFoundForLabel = true;
                            continue;
                        }
                    }
                }
            }
            return isDuplicateFoundForLabel;
        }

        private void HighlightExtraColumn(List<TableCell> selectedTable, int resulRowIndex, int rowNum, Boolean isNotesColExist, int countColumn)
        {
            try
            {
                // Coloring starts past the label column, past the Notes column when present, and
                // past the tag's figure columns. Example: with Notes and a count of 2 the start is
                // 4, so columns 5 onward in that row turn orange. The second argument is matched
                // against TableCell.Row, and the callers pass the table row there.
                int colToStartHighlight = 1;
                if (isNotesColExist) { colToStartHighlight++; }
                colToStartHighlight = colToStartHighlight + countColumn;
                foreach (TableCell tableCell in selectedTable)
                {
                    if (tableCell != null && tableCell.Column > colToStartHighlight && tableCell.Row == resulRowIndex)
                    {
                        tableCell.CellFormat.BackColor = Color.Orange;
                        FrmHtmlEditor.IsDocumentChanged = true;
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Searches each table of DataStructure.InputDataSet in turn and returns
        /// FigureValueColumnCount from the first row whose Tags equals the tag. A table with no
        /// match, or whose first matching row holds a value that does not parse as an int, is
        /// passed over and the next table is tried. With no data set, no tables or no usable value,
        /// the count defaults to 1. Each searched table needs a Tags column, and a matching table
        /// needs a FigureValueColumnCount column, since the DataRow indexer throws for a missing
        /// column.
        /// </summary>
        private int GetColumnCount(string tag)
        {
            if (DataStructure.InputDataSet != null && DataStructure.InputDataSet.Tables.Count > 0)
            {
                foreach (DataTable dataTable in DataStructure.InputDataSet.Tables)
                {
                    List<DataRow> rows = dataTable.AsEnumerable().ToList();
                    // matchingRows is a deferred query, so Count and First each run IsRowForTag
                    // over the rows again.
                    var matchingRows = rows.Where(row => IsRowForTag(row, tag));
                    if (matchingRows != null && matchingRows.Count() > 0 && matchingRows.First() != null)
                    {
                        string columnCountText = Convert.ToString(matchingRows.First()["FigureValueColumnCount"]);
                        int columnCount;
                        if (int.TryParse(columnCountText, out columnCount))
                        {
                            return columnCount;
                        }
                    }
                }
            }
            return 1;
        }

        /// <summary>
        /// A row of the layout data set belongs to the tag when its Tags column holds it.
        /// </summary>
        private bool IsRowForTag(DataRow row, string tag)
        {
            // Convert.ToString turns DBNull into an empty string, so a row without a tag never
            // matches a non-empty tag. The comparison is ordinal and case-sensitive.
            return Convert.ToString(row["Tags"]).Equals(tag);
        }
    }
}
