/*
 * Auto-tags rows of a selected TX Text Control table. AutoTag loads the rules and finds the
 * company entry for DataStructure.CompanyRegistrationNo. It then builds a DimensionDataAutoTag
 * list from matches that start at column-1 labels, runs a domain pass over the rows above the
 * dimension row bound, and paints orange each row whose entries have no DomainMembers. Each lookup
 * tries the company's own rules by exact label first, then the input dataset and the synonym
 * master at 100 percent, then both again at the AutoTagPercentage setting; dataset and synonym
 * results count only when exactly one tag comes back. Cells are coloured PaleGreen or Orange as
 * figures are read, highlight records go into the static HighlightCell.HighlightCellsList, and the
 * row painters dispatch on whether they get a Table, a TableCellCollection or a List<TableCell>.
 */
using iFile.iFileCustom.Classes;
using iFile.iFileCustom.UI.Forms;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using TXTextControl;

namespace iFile.iFileCustom.Utility
{
    public partial class ActionAutoTag
    {
        /// <summary>
        /// Returns an empty list unless isDimensionalData is true and
        /// GetDimensionDataUpperBoundRowIndex gives a positive bound, since num stays 0 otherwise
        /// and the main block is skipped. The primary pass must run first because the domain pass
        /// receives its list. ProgressPolling fires between stages and once per entry in the final
        /// loop, so the number of callbacks grows with the list size.
        /// </summary>
        public List<DimensionDataAutoTag> AutoTag(ProgressPollingCheck4Autotagging functDel, Table selectedTable, List<TableCell> selectedTableCells, bool isNotesColExist, bool isDimensionalData)
        {
            // A null callback leaves any ProgressPolling set by an earlier call in place; every
            // later call site checks for null before invoking it.
            if (functDel != null)
            {
                this.ProgressPolling = new ProgressPollingCheck4Autotagging(functDel);
            }
            // CommonUtil.LoadRules runs before GetCompanyMasterObjectForCurrentUEN and the
            // matching helpers read the shared rule data.
            CommonUtil.LoadRules();
            List<DimensionDataAutoTag> list = new List<DimensionDataAutoTag>();
            try
            {
                // Stays 0 when isDimensionalData is false, which makes the guard below skip all
                // tagging.
                int num = 0;
                if (isDimensionalData)
                {
                    // Get the nos of rows where dimensional data is present
                    num = this.GetDimensionDataUpperBoundRowIndex(selectedTable, selectedTableCells, isNotesColExist);
                }
                if (this.ProgressPolling != null)
                {
                    this.ProgressPolling();
                }
                // May be null, in which case the exact company-rule match on column-1 labels is
                // skipped and the domain pass skips the company lookup.
                CompanyMaster companyMasterObject = this.GetCompanyMasterObjectForCurrentUEN();
                // num is the exclusive upper row bound handed to the domain pass, which reads rows
                // 1 to num - 1.
                if (selectedTable != null && selectedTableCells != null && selectedTable.Rows.Count > 0 && num > 0)
                {
                    // Get the primary dimensional tag
                    list = this.GetDimensionalDataPrimaryTag(selectedTable, selectedTableCells, isNotesColExist, companyMasterObject);
                    if (this.ProgressPolling != null)
                    {
                        this.ProgressPolling();
                    }
                    // Get the dimensional domain tags
                    this.GetDimensionalDataDomainTag(selectedTableCells, num, selectedTable, list, isNotesColExist, companyMasterObject);
                    if (this.ProgressPolling != null)
                    {
                        this.ProgressPolling();
                    }
                    // Each entry is checked on its own, so a row with several figure-column
                    // entries is repainted once per entry with no DomainMembers. The painting
                    // covers every cell of that row in the whole table, not only the selected
                    // cells.
                    foreach (var item in list)
                    {
                        if (this.ProgressPolling != null)
                        {
                            this.ProgressPolling();
                        }
                        if (item.DomainMembers == null || item.DomainMembers.Count == 0)
                        {
                            this.HighlightRowWithUnTag(item.DataRowIndex, selectedTable);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return list;
        }

        /// <summary>
        /// Returns true at the first row of DataStructure.AutoMapResultTable whose Tags column is
        /// non-empty. Convert.ToString turns DBNull into an empty string, so null database values
        /// count as untagged. Returns false when the table is null or has no rows.
        /// </summary>
        public bool CheckIfResultantTagExist()
        {
            bool isTagExist = false;
            if (DataStructure.AutoMapResultTable != null && DataStructure.AutoMapResultTable.Rows.Count > 0)
            {
                foreach (DataRow item in DataStructure.AutoMapResultTable.Rows)
                {
                    if (!string.IsNullOrEmpty(Convert.ToString(item["Tags"])))
                    {
                        isTagExist = true;
                        break;
                    }
                }
            }
            return isTagExist;
        }

        public bool CheckIfResultantTagExistDimension(List<DimensionDataAutoTag> dimensionDataAutoTag)
        {
            // True only when at least one entry has a non-empty DomainTag; a null or empty list
            // gives false without calling Exists.
            return dimensionDataAutoTag != null && dimensionDataAutoTag.Count > 0 ? dimensionDataAutoTag.Exists(x => x.DomainTag != null && x.DomainTag != string.Empty) : false;
        }

        /// <summary>
        /// Walks the table column by column from the first column after the labels to the last. TX
        /// Text Control indices start at 1, so the upper bound is inclusive. For each row above
        /// dimensionRowIndexUpperBound that has a selected cell, it looks up a tag for the text of
        /// that row's cell in the current column. The lookup order is company rules, exact dataset,
        /// exact synonyms, fuzzy synonyms, then fuzzy dataset.
        /// </summary>
        private void GetDimensionalDataDomainTag(List<TableCell> selectedTableCells, int dimensionRowIndexUpperBound, Table selectedTable, List<DimensionDataAutoTag> dimensionDataList, bool isNotesColExist, CompanyMaster cmpMstObject)
        {
            int labelColumnIndex = 2; // index is start from '2' because 1st column is already checked for primary tag
            // With a notes column the scan starts one column later, at column 3 instead of 2.
            if (isNotesColExist)
                labelColumnIndex = labelColumnIndex + 1;

            string tag = string.Empty;
            for (int colIndex = labelColumnIndex; colIndex <= selectedTable.Columns.Count; colIndex++)
            {
                tag = string.Empty;
                // rowIndex stops before dimensionRowIndexUpperBound, so a bound of 4 reads rows 1,
                // 2 and 3 only.
                for (int rowIndex = 1; rowIndex < dimensionRowIndexUpperBound; rowIndex++)
                {
                    // Selected cells only decide whether a row takes part. The first selected cell
                    // found on the row triggers the lookup of the table cell in colIndex, and the
                    // break ends the scan, so each row is looked up at most once per column.
                    foreach (TableCell cell in selectedTableCells)
                    {
                        if (cell.Row == rowIndex)
                        {
                            TableCell cell2 = selectedTable.Cells.GetItem(rowIndex, colIndex);
                            // Reset per row so a tag found for an earlier row never carries over.
                            tag = string.Empty;
                            if (cell2 != null && !string.IsNullOrEmpty(cell2.Text.Trim()))
                            {
                                // Matching with company master data first
                                if (cmpMstObject != null)
                                {
                                    // The company lookup compares trimmed, lower-cased labels for
                                    // equality and returns an empty string when nothing matches.
                                    tag = GetCompanyMasterRules(cmpMstObject, cell2.Text.Trim(), 100);
                                }

                                // Matching with domain master data now  
                                if (string.IsNullOrEmpty(tag))
                                {
                                    List<string> browsedTag = new List<string>();
                                    browsedTag = GetRuleFromInputDataset(cell2.Text.Trim(), 100);
                                    // A single exact dataset hit is taken at once in the else
                                    // branch; zero or several hits fall through to the synonym
                                    // master.
                                    if (browsedTag != null && browsedTag.Count != 1)
                                    {
                                        List<String> similarTags = new List<string>();
                                        similarTags = GetSynonymMasterRules(cell2.Text.Trim(), 100);
                                        // Only a unique synonym counts; with one element, index
                                        // Count - 1 is 0.
                                        if (similarTags != null && similarTags.Count == 1)
                                        {
                                            tag = similarTags[similarTags.Count - 1];
                                        }

                                        if (string.IsNullOrEmpty(tag))
                                        {
                                            double accuracyLevel = 0.0;
                                            // A missing or unparsable AutoTagPercentage leaves
                                            // accuracyLevel at 0, which is still below 100, so the
                                            // fuzzy lookups then run with 0.
                                            double.TryParse(ConfigurationManager.AppSettings["AutoTagPercentage"], out accuracyLevel);
                                            // At 100 or above the fuzzy synonym call is skipped
                                            // and similarTags keeps the exact result, which
                                            // already failed the single-hit test.
                                            if (accuracyLevel < 100)
                                            {
                                                similarTags = GetSynonymMasterRules(cell2.Text.Trim(), accuracyLevel);
                                            }
                                            if (similarTags != null && similarTags.Count == 1)
                                            {
                                                tag = similarTags[similarTags.Count - 1];
                                            }

                                            if (string.IsNullOrEmpty(tag))
                                            {
                                                // The fuzzy dataset lookup is the last fallback and
                                                // again needs exactly one hit.
                                                if (accuracyLevel < 100)
                                                {
                                                    browsedTag = GetRuleFromInputDataset(cell2.Text.Trim(), accuracyLevel);
                                                    if (browsedTag != null && browsedTag.Count == 1)
                                                    {
                                                        tag = browsedTag[browsedTag.Count - 1];
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        tag = browsedTag[browsedTag.Count - 1];
                                    }
                                }
                                dimensionDataList.Find(x => x.DataRowIndex == cell2.Row);
                            }
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds the entry list starting from the column-1 cells of the selection. A label found
        /// verbatim in the company's rules gives one row-level entry. Otherwise every selected cell
        /// on that row is matched through the tiered lookups, and AddDimensionObject adds one entry
        /// per figure column for each match. Each blank selected cell on the row adds an entry that
        /// reads column 2, so several entries can share one row.
        /// </summary>
        private List<DimensionDataAutoTag> GetDimensionalDataPrimaryTag(Table selectedTable, List<TableCell> selectedTableCells, bool isNotesColExist, CompanyMaster cmpMstObject)
        {
            List<DimensionDataAutoTag> listDimensionData = new List<DimensionDataAutoTag>();

            try
            {
                bool isCompanyLabelFound = false;
                // Example: five columns with a notes column give 5 - 1 - 1 = 3 figure columns;
                // four columns without notes also give 3.
                int figColCount = selectedTable.Columns.Count - 1; // Columns.Count starts from 1
                string tags = string.Empty;
                if (isNotesColExist)
                    figColCount = figColCount - 1;

                // Each selected cell is visited once. The results are gathered through side
                // effects on listDimensionData and HighlightCell.HighlightCellsList.
                selectedTableCells.FindAll(cell =>
                {
                    // Only column-1 cells start a row; the other selected cells are reached
                    // through the row scan below.
                    if (cell.Column != 1)
                        return false;

                    bool isTagFound = false; // make it true when tag found

                    CompanyRule cmpMstObject_item = null;
                    if (cmpMstObject != null) // First match with Company Master Data (User Defined Data)
                    {
                        // Labels are compared after trimming and lower-casing, so " Revenue " and
                        // "revenue" match.
                        cmpMstObject_item = cmpMstObject.CompanyRules.Find(rule => rule.Label.ToLower().Trim() == cell.Text.ToLower().Trim());
                    }
                    if (cmpMstObject_item != null && !string.IsNullOrEmpty(cmpMstObject_item.ElementName))// If tag is found in company master object (User Defined Data)... use it
                    {
                        // Reuses an entry already made for this row, if any.
                        Classes.DimensionDataAutoTag dimensionData = (from item in listDimensionData
                                                                      where item.DataRowIndex == cell.Row
                                                                      select item).FirstOrDefault<DimensionDataAutoTag>();

                        HighlightCell autoTagObject = new HighlightCell();
                        autoTagObject.ResultantTableRowID = cmpMstObject_item.row_id;
                        autoTagObject.TxtCellRow = cell.Row;
                        autoTagObject.TxTableCell = cell;
                        // The label cell is painted PaleGreen, and its HighlightCell carries the
                        // company rule's row_id rather than the table row.
                        autoTagObject.TxTableCell.CellFormat.BackColor = System.Drawing.Color.PaleGreen;
                        autoTagObject.ElementID = cmpMstObject_item.ElementName;
                        autoTagObject.ItemName = cmpMstObject_item.Label;

                        // Only a new entry is added to the list; one reused from it is there
                        // already.
                        if (dimensionData == null)
                        {
                            dimensionData = new Classes.DimensionDataAutoTag();
                            listDimensionData.Add(dimensionData);
                        }

                        // This branch sets only row-level fields; DataIndex, DataColIndex and Data
                        // keep whatever the entry already had.
                        dimensionData.PrimaryTag = cmpMstObject_item.ElementName;
                        dimensionData.PrimaryLabel = cell.Text.Trim();
                        dimensionData.DataRowIndex = cell.Row;
                        dimensionData.TableColCount = selectedTable.Columns.Count;
                        dimensionData.TableRowCount = selectedTable.Rows.Count;
                        dimensionData.IsNoteColumnExist = isNotesColExist;
                        dimensionData.NotesData = string.Empty;
                        dimensionData.LabelCell = cell;
                        HighlightCell.HighlightCellsList.Add(autoTagObject);
                        isCompanyLabelFound = true;
                        isTagFound = true;

                        // Now this is the case, where we have found the primary tag, so we don't need to check further.
                    }
                    else
                    {
                        // Includes the label cell itself, so the label and each figure cell of the
                        // row are all tried as tag candidates.
                        List<TableCell> eachRowCellsData = (from item in selectedTableCells
                                                            where item.Row == cell.Row
                                                            select item).ToList<TableCell>();

                        // Overwritten for each cell by GetCompanyMasterRules, which returns an
                        // empty string rather than null when nothing matches.
                        string ruleElementID = string.Empty;
                        foreach (TableCell eachCell in eachRowCellsData)
                        {
                            bool indexExist = false;

                            if (!string.IsNullOrWhiteSpace(eachCell.Text.Trim()))
                            {

                                // When cmpMstObject is null, GetCompanyMasterRules only tries its
                                // fallback search of DataStructure.CompanyRuleMasterObject.
                                ruleElementID = this.GetCompanyMasterRules(cmpMstObject, eachCell.Text.Trim(), 100);
                                if (!string.IsNullOrEmpty(ruleElementID))
                                {
                                    // Company matches skip CheckPrimaryItemExist here, but
                                    // AddDimensionObject repeats that test and adds nothing when
                                    // it fails.
                                    AddDimensionObject(listDimensionData, figColCount, eachCell, isNotesColExist, ruleElementID, selectedTable);
                                    indexExist = true;
                                }

                                if (!indexExist)
                                {
                                    List<string> list = new List<string>();
                                    List<string> rules = new List<string>();
                                    rules = GetRuleFromInputDataset(eachCell.Text.Trim(), 100);

                                    // A single exact dataset hit is used only when
                                    // CheckPrimaryItemExist finds it on the sheet; otherwise synonyms
                                    // are tried instead. The same test guards every later stage.
                                    if (rules != null && rules.Count == 1 && CheckPrimaryItemExist(rules[0]))
                                    {
                                        list = rules;
                                    }
                                    else
                                    {
                                        list = GetSynonymMasterRules(eachCell.Text.Trim(), 100);
                                    }

                                    // Takes the single candidate from whichever source was chosen
                                    // above; otherwise ruleElementID is still the empty company
                                    // result.
                                    if (list != null && list.Count == 1 && CheckPrimaryItemExist(list[0]))
                                    {
                                        ruleElementID = list[0];// No need to populate rules because it have only one item
                                    }

                                    // indexExist is always false at this point, so the test turns
                                    // only on ruleElementID.
                                    if (!indexExist && !string.IsNullOrEmpty(ruleElementID))
                                    {
                                        AddDimensionObject(listDimensionData, figColCount, eachCell, isNotesColExist, ruleElementID, selectedTable);
                                        indexExist = true;
                                    }
                                    else
                                    {
                                        double accuracyLevel = 0.0;
                                        // As in the domain pass, a missing setting parses as 0 and
                                        // still enables the fuzzy stages.
                                        double.TryParse(ConfigurationManager.AppSettings["AutoTagPercentage"], out accuracyLevel);
                                        if (accuracyLevel < 100)
                                        {
                                            list = GetSynonymMasterRules(eachCell.Text.Trim(), accuracyLevel);
                                            // Needs a single fuzzy synonym that also passes
                                            // CheckPrimaryItemExist.
                                            if (list.Count == 1 && CheckPrimaryItemExist(list[0]))
                                            {
                                                ruleElementID = list[0];
                                                AddDimensionObject(listDimensionData, figColCount, eachCell, isNotesColExist, ruleElementID, selectedTable);
                                                indexExist = true;
                                            }
                                        }

                                        // The fuzzy dataset lookup runs only when the fuzzy
                                        // synonym stage added nothing.
                                        if (!indexExist && accuracyLevel < 100)
                                        {
                                            list = GetRuleFromInputDataset(eachCell.Text.Trim(), accuracyLevel);

                                            if (list != null && list.Count == 1 && CheckPrimaryItemExist(list[0]))
                                            {
                                                ruleElementID = list[0];
                                                AddDimensionObject(listDimensionData, figColCount, eachCell, isNotesColExist, ruleElementID, selectedTable);
                                                indexExist = true;
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Handles a blank cell on the row. It reuses this row's entry when
                                // one exists or starts a new one, clears the primary tag, and adds
                                // the object to the list at the end of the branch in either case.
                                Classes.DimensionDataAutoTag autoTagObject = (from item in listDimensionData
                                                                              where item.DataRowIndex == eachCell.Row
                                                                              select item).FirstOrDefault<DimensionDataAutoTag>();

                                if (autoTagObject == null)
                                {
                                    autoTagObject = new Classes.DimensionDataAutoTag();
                                }
                                // DataIndex goes one past the figure columns, e.g. 4 when
                                // figColCount is 3, and DataColIndex is the column right after the
                                // blank cell.
                                autoTagObject.DataIndex = figColCount + 1;
                                autoTagObject.PrimaryTag = "";

                                autoTagObject.PrimaryLabel = "";
                                autoTagObject.DataRowIndex = eachCell.Row;
                                autoTagObject.TableColCount = selectedTable.Columns.Count;
                                autoTagObject.TableRowCount = selectedTable.Rows.Count;
                                autoTagObject.IsNoteColumnExist = isNotesColExist;
                                autoTagObject.NotesData = string.Empty;
                                autoTagObject.DataColIndex = eachCell.Column + 1;

                                HighlightCell autoTagObject2 = new HighlightCell();
                                autoTagObject2.ResultantTableRowID = eachCell.Row;
                                autoTagObject2.TxtCellCol = 1;
                                autoTagObject2.TxtCellRow = eachCell.Row;
                                // This HighlightCell points at column 1 of the row, painted white,
                                // with an empty ElementID.
                                autoTagObject2.TxTableCell = selectedTable.Cells.GetItem(eachCell.Row, 1);
                                autoTagObject2.TxTableCell.CellFormat.BackColor = System.Drawing.Color.White;
                                autoTagObject2.ElementID = "";
                                autoTagObject2.ItemName = "This is not describe in taxonomy element";


                                // Data comes from column 2 of the row, whichever cell was blank
                                // and whether or not column 2 holds notes.
                                autoTagObject.Data = selectedTable.Cells.GetItem(eachCell.Row, 2).Text;
                                autoTagObject.DataCell = selectedTable.Cells.GetItem(eachCell.Row, 2);
                                // A plain hyphen or an en dash is stored as "0".
                                if (autoTagObject.Data.Equals("-") || autoTagObject.Data.Equals("–"))
                                {
                                    autoTagObject.Data = "0";
                                }

                                string value = autoTagObject.Data;

                                if (autoTagObject.Data != null)
                                {
                                    value = autoTagObject.Data.Trim();
                                }

                                // When the text holds both brackets it becomes negative, and
                                // thousands separators are dropped: "(1,234)" becomes "-1234".
                                int startIndex = value.IndexOf("(");
                                int endIndex = value.IndexOf(")");
                                if ((endIndex >= 0) && (startIndex >= 0))
                                {
                                    value = value.Replace("(", "-");
                                    value = value.Replace(")", "");
                                }
                                value = value.Replace(",", "");


                                decimal result;
                                // Parsing uses the current culture and the parsed value is
                                // re-rendered with decimal.ToString. An empty string also counts
                                // as valid. Any other text paints the blank cell orange and stores
                                // null as Data.
                                if (decimal.TryParse(value, out result))
                                {
                                    value = result.ToString();
                                    eachCell.CellFormat.BackColor = System.Drawing.Color.PaleGreen;
                                }
                                else if (value.Equals(string.Empty))
                                {
                                    eachCell.CellFormat.BackColor = System.Drawing.Color.PaleGreen;
                                }
                                else
                                {
                                    eachCell.CellFormat.BackColor = System.Drawing.Color.Orange;
                                    value = null;
                                }

                                autoTagObject.Data = value;
                                listDimensionData.Add(autoTagObject);
                                HighlightCell.HighlightCellsList.Add(autoTagObject2);
                            }
                        }
                    }
                    return isTagFound;
                });
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return listDimensionData;
        }

        /// <summary>
        /// Paints the cells of one row whose text is non-empty. Column 1, and any text that parses
        /// as a decimal once parentheses are removed, go PaleGreen; the rest go Orange, and every
        /// change sets FrmHtmlEditor.IsDocumentChanged. T is matched on its exact runtime type, so
        /// a subclass or any other type leaves the table unchanged.
        /// </summary>
        private void HighlightRowForTaggedOne<T>(int rowIndex, T selectedTable) where T : class
        {
            if (selectedTable.GetType().Equals(typeof(TableCellCollection)))
            {
                foreach (TableCell cell in (TableCellCollection)(object)selectedTable)
                {
                    if (cell.Row == rowIndex && !string.IsNullOrEmpty(cell.Text))
                    {
                        decimal check;
                        // Parentheses are removed here rather than turned into a minus sign, so
                        // "(500)" is tested as "500".
                        if (cell.Column == 1 || decimal.TryParse(cell.Text.Trim().Replace("(", "").Replace(")", ""), out check))
                        {
                            cell.CellFormat.BackColor = System.Drawing.Color.PaleGreen;
                            FrmHtmlEditor.IsDocumentChanged = true;
                        }
                        else
                        {
                            cell.CellFormat.BackColor = System.Drawing.Color.Orange;
                            FrmHtmlEditor.IsDocumentChanged = true;
                        }
                    }
                }
            }
            else if (selectedTable.GetType().Equals(typeof(List<TableCell>)))
            {
                foreach (TableCell cell in (List<TableCell>)(object)selectedTable)
                {
                    if (cell.Row == rowIndex && !string.IsNullOrEmpty(cell.Text))
                    {
                        decimal check;
                        if (cell.Column == 1 || decimal.TryParse(cell.Text.Trim().Replace("(", "").Replace(")", ""), out check))
                        {
                            cell.CellFormat.BackColor = System.Drawing.Color.PaleGreen;
                            FrmHtmlEditor.IsDocumentChanged = true;
                        }
                        else
                        {
                            cell.CellFormat.BackColor = System.Drawing.Color.Orange;
                            FrmHtmlEditor.IsDocumentChanged = true;
                        }
                    }
                }
            }
            else if (selectedTable.GetType().Equals(typeof(Table)))
            {
                foreach (TableCell cell in ((Table)(object)selectedTable).Cells)
                {
                    if (cell.Row == rowIndex && !string.IsNullOrEmpty(cell.Text))
                    {
                        decimal check;
                        if (cell.Column == 1 || decimal.TryParse(cell.Text.Trim().Replace("(", "").Replace(")", ""), out check))
                        {
                            cell.CellFormat.BackColor = System.Drawing.Color.PaleGreen;
                            FrmHtmlEditor.IsDocumentChanged = true;
                        }
                        else
                        {
                            cell.CellFormat.BackColor = System.Drawing.Color.Orange;
                            FrmHtmlEditor.IsDocumentChanged = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Paints every cell of the row orange, empty or not, and flags the document as changed,
        /// with the same exact-type dispatch. Exceptions are swallowed, so a failure can leave the
        /// row partly painted without the caller knowing.
        /// </summary>
        public void HighlightRowWithUnTag<T>(int rowIndex, T selectedTable) where T : class
        {
            try
            {
                if (selectedTable.GetType().Equals(typeof(TableCellCollection)))
                {
                    foreach (TableCell cell in (TableCellCollection)(object)selectedTable)
                    {
                        if (cell.Row == rowIndex)
                        {
                            cell.CellFormat.BackColor = System.Drawing.Color.Orange;
                            FrmHtmlEditor.IsDocumentChanged = true;
                        }
                    }
                }
                else if (selectedTable.GetType().Equals(typeof(List<TableCell>)))
                {
                    foreach (TableCell cell in (List<TableCell>)(object)selectedTable)
                    {
                        if (cell.Row == rowIndex)
                        {
                            cell.CellFormat.BackColor = System.Drawing.Color.Orange;
                            FrmHtmlEditor.IsDocumentChanged = true;
                        }
                    }
                }
                else if (selectedTable.GetType().Equals(typeof(Table)))
                {
                    foreach (TableCell cell in ((Table)(object)selectedTable).Cells)
                    {
                        if (cell.Row == rowIndex)
                        {
                            cell.CellFormat.BackColor = System.Drawing.Color.Orange;
                            FrmHtmlEditor.IsDocumentChanged = true;
                        }
                    }
                }
            }
            catch
            { }
        }

        /// <summary>
        /// Resets one row to white with the same exact-type dispatch. Unlike the other painters, it
        /// does not set FrmHtmlEditor.IsDocumentChanged and lets exceptions propagate.
        /// </summary>
        public void HighlightRowWithWhite<T>(int rowIndex, T selectedTable) where T : class
        {
            if (selectedTable.GetType().Equals(typeof(TableCellCollection)))
            {
                foreach (TableCell cell in (TableCellCollection)(object)selectedTable)
                {
                    if (cell.Row == rowIndex)
                    {
                        cell.CellFormat.BackColor = System.Drawing.Color.White;
                    }
                }
            }
            else if (selectedTable.GetType().Equals(typeof(List<TableCell>)))
            {
                foreach (TableCell cell in (List<TableCell>)(object)selectedTable)
                {
                    if (cell.Row == rowIndex)
                    {
                        cell.CellFormat.BackColor = System.Drawing.Color.White;
                    }
                }
            }
            else if (selectedTable.GetType().Equals(typeof(Table)))
            {
                foreach (TableCell cell in ((Table)(object)selectedTable).Cells)
                {
                    if (cell.Row == rowIndex)
                    {
                        cell.CellFormat.BackColor = System.Drawing.Color.White;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the ElementName of the first rule whose trimmed, lower-cased Label equals the
        /// text, or an empty string, never null.
        /// </summary>
        private string GetCompanyMasterRules(CompanyMaster cmpMstObject, string browsedText, double percentToMatch)
        {
            string tags = string.Empty;
            try
            {
                bool autotaggingSequence = false;
                bool.TryParse(ConfigurationManager.AppSettings["AutoTaggingSequence"], out autotaggingSequence);

                // Match each cell data's having "Element Id" or "Description" in 'Company Master'
                if (cmpMstObject != null)
                {
                    tags = cmpMstObject.CompanyRules.Where(rule => rule.Label.ToLower().Trim() == browsedText.ToLower().Trim()).Select(rule => rule.ElementName).FirstOrDefault() ?? string.Empty;
                }
                if (string.IsNullOrEmpty(tags)) // If no tag is found in the company rules, look in the company master list
                {
                    // The fallback searches the global master list for the company with the same
                    // CompanyRegNo. With a null cmpMstObject it looks for a company whose
                    // CompanyRegNo is null. A null at any step of the chain collapses to an empty
                    // string.
                    tags = DataStructure.CompanyRuleMasterObject.CompanyMaster.Find(item => item.CompanyRegNo == cmpMstObject?.CompanyRegNo)?.CompanyRules.Where(rule => rule.Label.ToLower().Trim() == browsedText.ToLower().Trim()).Select(rule => rule.ElementName).FirstOrDefault() ?? string.Empty;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return tags;
        }

        /// <summary>
        /// List form of GetCompanyMasterRules. The text first goes through
        /// RemoveMinusSignInBrackets and GetClearText, and then the ElementName of every matching
        /// rule is returned in rule order, duplicates included.
        /// </summary>
        private List<string> GetCompanyMasterRuleList(CompanyMaster cmpMstObject, string browsedText, double percentToMatch)
        {
            List<string> tags = new List<string>();
            try
            {
                bool autotaggingSequence = false;
                browsedText = RemoveMinusSignInBrackets(browsedText);
                browsedText = GetClearText(browsedText);
                bool.TryParse(ConfigurationManager.AppSettings["AutoTaggingSequence"], out autotaggingSequence);

                // Match each cell data's having "Element Id" or "Description" in 'Company Master'
                if (cmpMstObject != null)
                {
                    tags = cmpMstObject.CompanyRules.FindAll(rule => rule.Label.ToLower().Trim() == browsedText.ToLower().Trim()).Select(rule => rule.ElementName).ToList();
                }
                if (tags != null && tags.Count == 0) // If no tag is found in the company rules, look in the company master list
                {
                    // If no company in the master list shares the CompanyRegNo, ?? keeps the empty
                    // list from above, so the result is never null on this path.
                    tags = DataStructure.CompanyRuleMasterObject.CompanyMaster.Find(item => item.CompanyRegNo == cmpMstObject?.CompanyRegNo)?.CompanyRules.FindAll(rule => rule.Label.ToLower().Trim() == browsedText.ToLower().Trim()).Select(rule => rule.ElementName).ToList() ?? tags;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return tags;
        }

        /// <summary>
        /// Returns null when no rule object is loaded or no company has a CompanyRegNo equal to the
        /// company registration number.
        /// </summary>
        private CompanyMaster GetCompanyMasterObjectForCurrentUEN()
        {
            // Runs CommonUtil.LoadRules, as AutoTag does, before reading
            // DataStructure.CompanyRuleMasterObject.
            CommonUtil.LoadRules();
            // Picks the first company whose CompanyRegNo equals
            // DataStructure.CompanyRegistrationNo under ordinal string equality.
            return DataStructure.CompanyRuleMasterObject != null ? DataStructure.CompanyRuleMasterObject.CompanyMaster.Find(item => item.CompanyRegNo == DataStructure.CompanyRegistrationNo) : null;
        }

        /// <summary>
        /// Adds one entry per figure column for a matched cell, and repeats the
        /// CheckPrimaryItemExist test so nothing is added when the tag fails it. Each entry reads
        /// its figure from a column offset from the matched cell and normalises it the same way as
        /// the blank-cell branch. Afterwards every column of the row is registered in
        /// HighlightCell.HighlightCellsList with the tag.
        /// </summary>
        private void AddDimensionObject(List<DimensionDataAutoTag> listDimensionData, int figColCount, TableCell cell, bool isNotesColExist, string ruleElementID, Table selectedTable)
        {
            if (CheckPrimaryItemExist(ruleElementID))
            {
                DimensionDataAutoTag dimensionData = null;
                for (int cnt1 = 1; cnt1 <= figColCount; cnt1++)
                {
                    dimensionData = new Classes.DimensionDataAutoTag();
                    dimensionData.DataIndex = cnt1;
                    dimensionData.PrimaryTag = ruleElementID;
                    dimensionData.PrimaryLabel = cell.Text.Trim();
                    dimensionData.DataRowIndex = cell.Row;
                    dimensionData.TableColCount = selectedTable.Columns.Count;
                    dimensionData.TableRowCount = selectedTable.Rows.Count;
                    dimensionData.IsNoteColumnExist = isNotesColExist;
                    dimensionData.NotesData = string.Empty;
                    dimensionData.LabelCell = cell;
                    if (isNotesColExist)
                    {
                        // With notes the figures start two columns after the matched cell: a label
                        // in column 1 with figColCount 3 gives DataColIndex 3, 4 and 5, skipping
                        // notes column 2.
                        dimensionData.DataColIndex = cell.Column + cnt1 + 1;
                        if (selectedTable.Rows.Count >= cell.Row && selectedTable.Columns.Count >= 2 && selectedTable.Cells.GetItem(cell.Row, 2) != null)
                        {
                            // Notes text comes from column 2 only when the matched cell is the
                            // label in column 1.
                            if (cell.Column == 1)
                            {
                                dimensionData.NotesData = selectedTable.Cells.GetItem(cell.Row, 2).Text;
                                dimensionData.NoteCell = selectedTable.Cells.GetItem(cell.Row, 2);
                            }
                        }
                    }
                    else
                    {
                        // Without notes, a label in column 1 with figColCount 3 gives DataColIndex
                        // 2, 3 and 4.
                        dimensionData.DataColIndex = cell.Column + cnt1;
                    }

                    // When the matched cell sits to the right of column 1, the offset can pass the
                    // last column. Such entries are still added, but this block does not assign
                    // their Data.
                    if (selectedTable.Rows.Count >= dimensionData.DataRowIndex && selectedTable.Columns.Count >= dimensionData.DataColIndex)
                    {
                        dimensionData.Data = selectedTable.Cells.GetItem(dimensionData.DataRowIndex, dimensionData.DataColIndex).Text;
                        dimensionData.DataCell = selectedTable.Cells.GetItem(dimensionData.DataRowIndex, dimensionData.DataColIndex);
                        if (dimensionData.Data.Equals("-") || dimensionData.Data.Equals("–"))
                        {
                            dimensionData.Data = "0";
                        }
                        string value = dimensionData.Data;
                        if (dimensionData.Data != null)
                        {
                            value = dimensionData.Data.Trim();
                        }
                        int startIndex = value.IndexOf("(");
                        int endIndex = value.IndexOf(")");
                        if ((endIndex >= 0) && (startIndex >= 0))
                        {
                            value = value.Replace("(", "-");
                            value = value.Replace(")", "");
                        }
                        value = value.Replace(",", "");
                        decimal result;
                        // The parse outcome colours the matched cell, not the data cell, so each
                        // figure column repaints that same cell in turn.
                        if (decimal.TryParse(value, out result))
                        {
                            value = result.ToString();
                            cell.CellFormat.BackColor = System.Drawing.Color.PaleGreen;
                        }
                        else if (value.Equals(string.Empty))
                        {
                            cell.CellFormat.BackColor = System.Drawing.Color.PaleGreen;
                        }
                        else
                        {
                            cell.CellFormat.BackColor = System.Drawing.Color.Orange;
                            value = null;
                        }
                        dimensionData.Data = value;
                    }
                    listDimensionData.Add(dimensionData);
                }
                // figColCount is a by-value parameter, so this changes only the local count: 3
                // figure columns + 1 label + 1 notes gives 5, the table's full column count.
                figColCount = figColCount + 1;
                if (isNotesColExist)
                    figColCount = figColCount + 1;
                // add notes structure
                for (int cnt1 = 1; cnt1 <= figColCount; cnt1++)
                {
                    // Every column of the row from 1 to that count gets a HighlightCell carrying
                    // the tag and is painted PaleGreen, after the per-column colouring above.
                    HighlightCell autoTagObject2 = new HighlightCell();
                    autoTagObject2.ResultantTableRowID = cell.Row;
                    autoTagObject2.TxtCellCol = cnt1;
                    autoTagObject2.TxtCellRow = cell.Row;
                    autoTagObject2.TxTableCell = selectedTable.Cells.GetItem(cell.Row, cnt1);
                    autoTagObject2.TxTableCell.CellFormat.BackColor = System.Drawing.Color.PaleGreen;
                    autoTagObject2.ElementID = ruleElementID;
                    HighlightCell.HighlightCellsList.Add(autoTagObject2);
                }
            }
        }
    }
}
