/*
 * Matches line-item labels in a document table against stored label data and writes the results
 * back into the table. FillNumericData normalises the numeric cells of one table row and copies
 * them into DataStructure.AutoMapResultTable. It colours each cell PaleGreen or Orange and records
 * every touched cell in the shared HighlightCell.HighlightCellsList. GetClearText and
 * RemoveMinusSignInBrackets clean labels before they are compared. GetRuleFromInputDataset and the
 * CheckRulesByWord methods score labels word by word against a required percentage, and the
 * synonym-master methods look labels up in DataStructure.SynonymsRuleMasterObject, loading it on
 * first use. All of them read static state: DataStructure, the '~'-separated CommonData.Delimeter
 * and the ignore keywords in FrmHtmlEditor.ignoreWords.
 */
using iFile.iFileCore.Classes;
using iFile.iFileCustom.Classes;
using iFile.iFileCustom.UI.Forms;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.OleDb;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace iFile.iFileCustom.Utility
{
    public partial class ActionAutoTag
    {
        /// <summary>
        /// This function performs the Auto-Tagging for CollapseTable AutoMapping
        /// </summary>
        private void FillNumericData(List<TXTextControl.TableCell> selectedTable, int rowNum, int resulRowIndex, bool isNotesColExist, string tag)
        {
            // These locals are reassigned for each cell of the loop, so nothing in them carries
            // meaning from one cell to the next once currentText is set below.
            string currentText;
            decimal val;
            int inBracketOpenIndex;
            int inBracketCloseIndex;
            bool isPercentagePresent;

            try
            {
                // Walks every cell of the selection, but only cells lying on rowNum are changed or
                // recorded.
                foreach (TXTextControl.TableCell cell in selectedTable)
                {
                    if (cell.Length >= 0)
                    {
                        // currentText is taken before the cell is given an empty text below, and
                        // the later steps work on this trimmed copy, not on cell.Text.
                        currentText = cell.Text.Trim();

                        // Cells of other rows in the selection are skipped entirely.
                        if (cell.Row == rowNum)
                        {
                            // When a notes column exists, column 1 is the label and column 2 holds
                            // notes, so the numeric columns start at 3.
                            if (cell.Column == 1 && isNotesColExist)
                            {
                                if (cell.Text == null)
                                    cell.Text = string.Empty;
                            }

                            // && binds tighter than ||, so this reads as (column > 1 without
                            // notes) or (column > 2 with notes), which selects only the value
                            // columns.
                            if (cell.Column > 1 && !isNotesColExist || cell.Column > 2 && isNotesColExist)
                            {
                                if (cell.Text == null)
                                    cell.Text = string.Empty;

                                // val is reset so that a failed parse never leaves a value from an
                                // earlier cell.
                                val = 0;

                                //Because of iXBRL if Editor data is null it should be - instead of blank and here by default iXBRL file creates - to be checked
                                if (currentText.Equals("-") || currentText.Equals("–"))
                                    currentText = "0";

                                // Redundant Bracket Handling
                                inBracketOpenIndex = currentText.IndexOf("(");
                                // The bracket check below needs both indexes, because the pair
                                // marks a negative amount in accounting notation.
                                inBracketCloseIndex = currentText.IndexOf(")");

                                // Only when both brackets are present is "(" turned into a minus
                                // sign and ")" dropped, so "(1,234)" becomes "-1,234", and after
                                // the comma step below it becomes "-1234".
                                if (inBracketCloseIndex >= 0 && inBracketOpenIndex >= 0)
                                {
                                    currentText = currentText.Replace("(", "-");
                                    currentText = currentText.Replace(")", "");
                                }
                                // Thousands separators are stripped so that decimal.TryParse
                                // accepts the text, for example "12,500" becomes "12500".
                                currentText = currentText.Replace(",", "");
                                // The flag is cleared for every cell so that one cell's percentage
                                // does not carry over to the next.
                                isPercentagePresent = false;
                                try
                                {
                                    if (!string.IsNullOrEmpty(currentText))
                                    {
                                        // IndexOf > 0 means a "%" at the very start is not treated
                                        // as a percentage. "12.5%" becomes "12.5" with the flag
                                        // set, while "%12" keeps its sign and then fails to parse.
                                        if (currentText.IndexOf("%") > 0)
                                        {
                                            currentText = currentText.Replace("%", string.Empty);
                                            isPercentagePresent = true;
                                        }
                                    }
                                }
                                catch { }

                                // A plain number is written back in the form decimal.ToString
                                // gives it, so "007" becomes "7". The cell turns PaleGreen as
                                // successfully read.
                                if (decimal.TryParse(currentText, out val) && !isPercentagePresent)
                                {
                                    currentText = val.ToString();
                                    cell.CellFormat.BackColor = System.Drawing.Color.PaleGreen;
                                }
                                else if (decimal.TryParse(currentText, out val) && isPercentagePresent)  //if percentage found!
                                {
                                    // A percentage is parsed without its sign and the "%" is
                                    // appended again, so "12.50%" becomes "12.50%" and stays a
                                    // percentage in the result table.
                                    currentText = val.ToString() + "%";
                                    cell.CellFormat.BackColor = System.Drawing.Color.PaleGreen;
                                }
                                else
                                {
                                    // Empty text counts as a success, and the dash forms above
                                    // were already turned into "0" before reaching this point.
                                    if (currentText.Equals(string.Empty))
                                    {
                                        cell.CellFormat.BackColor = System.Drawing.Color.PaleGreen;
                                    }
                                    else
                                    {
                                        // Text that is neither empty nor a number is marked
                                        // Orange, and currentText is set to null so that the
                                        // result table cell is left untouched below.
                                        cell.CellFormat.BackColor = System.Drawing.Color.Orange;
                                        currentText = null;
                                    }
                                }
                            }

                            // This also covers column 2 when a notes column exists; that cell
                            // skipped the numeric step, so its trimmed text is copied as it
                            // stands.
                            if (cell.Column > 1)
                            {
                                if (currentText != null)
                                {
                                    // The result table is indexed by the same column number as the
                                    // document cell, so the table needs at least as many columns
                                    // as the document row has.
                                    DataStructure.AutoMapResultTable.Rows[resulRowIndex][cell.Column] = currentText;
                                }
                                // Without a notes column, column 2 is a value column that may have
                                // been marked Orange above; this sets it to PaleGreen regardless.
                                if (cell.Column == 2 && !isNotesColExist)
                                {
                                    cell.CellFormat.BackColor = System.Drawing.Color.PaleGreen;
                                }

                                // Flags the editor document as modified. The entry added below
                                // ties this document cell to the result row and to the tag, and
                                // the static list keeps growing across calls.
                                FrmHtmlEditor.IsDocumentChanged = true;
                                HighlightCell cellDetails = new HighlightCell();
                                cellDetails.ResultantTableRowID = rowNum;
                                cellDetails.TxtCellCol = cell.Column;
                                cellDetails.TxtCellRow = cell.Row;
                                cellDetails.TxTableCell = cell;
                                cellDetails.ElementID = tag;
                                HighlightCell.HighlightCellsList.Add(cellDetails);

                            }

                            // The label cell is always coloured PaleGreen and recorded with the
                            // same details as the value cells.
                            if (cell.Column == 1)
                            {
                                //Highlight the label cells which are 'AUTO SUCCESS'.
                                cell.CellFormat.BackColor = System.Drawing.Color.PaleGreen;
                                FrmHtmlEditor.IsDocumentChanged = true;
                                HighlightCell cellDetails = new HighlightCell();
                                cellDetails.ResultantTableRowID = rowNum;
                                cellDetails.TxtCellCol = cell.Column;
                                cellDetails.TxtCellRow = cell.Row;
                                cellDetails.TxTableCell = cell;
                                cellDetails.ElementID = tag;
                                HighlightCell.HighlightCellsList.Add(cellDetails);
                            }

                        }


                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure while filling a cell is passed on to the caller, and cells changed
                // before that point stay changed.
                throw ex;
            }
        }

        /// <summary>
        /// Removes every "(-)" occurrence, so "Loss (-) for year" becomes "Loss  for year", with
        /// the double space later reduced by GetClearText. Null or empty input is returned
        /// unchanged.
        /// </summary>
        private string RemoveMinusSignInBrackets(string textLineItem)
        {
            if (!string.IsNullOrEmpty(textLineItem) && textLineItem.IndexOf("(-)") >= 0)
            {
                textLineItem = textLineItem.Replace("(-)", string.Empty);
            }
            return textLineItem;
        }

        /// <summary>
        /// This method removes the banned characters as well as delimeters from selected text
        /// </summary>
        private string GetClearText(string textLineItem)
        {
            // str collects the characters that pass the allowed-range filter. It is also the
            // fallback return value at the end.
            StringBuilder str = new StringBuilder();
            try
            {
                // Filtering runs only when allowed character ranges are loaded. Each character is
                // kept if its code lies within any inclusive range [CodeFrom, CodeTo]; otherwise
                // it is dropped.
                if (!string.IsNullOrEmpty(textLineItem) && DataStructure.AllowedCharsObject != null && DataStructure.AllowedCharsObject.Items != null && DataStructure.AllowedCharsObject.Items.Count > 0)
                {
                    foreach (char c in textLineItem)
                    {
                        foreach (Characters chars in DataStructure.AllowedCharsObject.Items)
                        {
                            int code = (int)c;

                            // The first range that holds the code is enough, and break stops the
                            // range loop so that a character is never appended twice.
                            if (code >= chars.CodeFrom && code <= chars.CodeTo)
                            {
                                str.Append(c);
                                break;
                            }
                        }
                    }

                    // From here on the filtered text replaces the input.
                    textLineItem = str.ToString();
                }

                if (!string.IsNullOrEmpty(CommonData.Delimeter))
                {
                    // Delimiters are stored as one string separated by '~', and each listed
                    // delimiter is replaced by a single space.
                    var list = CommonData.Delimeter.Split('~').ToList();
                    foreach (var item in list)
                    {
                        if (item != null)
                        {
                            if (textLineItem.IndexOf(item) >= 0)
                            {
                                textLineItem = textLineItem.Replace(item.ToString(), " ");
                            }
                        }
                    }

                    // Runs of spaces are collapsed to one, so "Total  revenue" becomes "Total
                    // revenue". IndexOf > 0 means a string whose only space is its first character
                    // is not collapsed here.
                    if (textLineItem.IndexOf(" ") > 0)
                    {
                        string[] arrItems = textLineItem.Split(new string[] { " " }, StringSplitOptions.RemoveEmptyEntries);
                        StringBuilder sb = new StringBuilder();
                        foreach (var item in arrItems)
                        {
                            sb.Append(item);
                            sb.Append(" ");
                        }
                        textLineItem = sb.ToString().Trim();
                    }

                    if (!string.IsNullOrEmpty(textLineItem))
                    {
                        // Returns the cleaned, trimmed label whenever delimiters are configured
                        // and something is left.
                        return textLineItem.Trim();
                    }
                }
            }
            finally
            {               
            }
            // Reached when no delimiters are configured or nothing is left. It returns the
            // filtered text, which is an empty string if the range filter did not run.
            return str.ToString();
        }

        /// <summary>
        /// Returns at most one entry: the tag of the first row in any table of the sheet's layout
        /// data set whose line-item label matches documentBrowsedLabel. Matching is tried exactly, then with
        /// keywords stripped, then word by word at a percentage. documentBrowsedLabel is compared
        /// as given, so the caller must pass it lower-cased and trimmed.
        /// </summary>
        private List<string> GetRuleFromInputDataset(string documentBrowsedLabel, double percentMatch)
        {
            // Holds at most one entry, because the search stops at the first matching row of the
            // first table that has one.
            List<string> tagsList = new List<string>();
            // A missing or unparsable AutoTaggingSequence setting leaves the flag false.
            bool.TryParse(ConfigurationManager.AppSettings["AutoTaggingSequence"], out bool autotaggingSequence);
            if (DataStructure.InputDataSet != null && DataStructure.InputDataSet.Tables.Count > 0)
            {
                // Tables are searched in data-set order, and the break below ends the loop once a
                // tag has been stored.
                foreach (DataTable dt in DataStructure.InputDataSet.Tables)
                {
                    // Find calls the delegate row by row and stops at the first row for which it
                    // returns true.
                    DataRow resultRow = dt.AsEnumerable().ToList().Find(
                        delegate (DataRow r)
                        {
                            string tagName = string.Empty;
                            // The stored label is lower-cased and trimmed here, while
                            // documentBrowsedLabel is used exactly as passed.
                            string savedTable = r["LineItems"].ToString().ToLower().Trim();
                            string openDocumentTable = documentBrowsedLabel;
                            if (savedTable.Equals(openDocumentTable) == true)
                            {
                                tagName = r["Tags"].ToString();
                            }
                            else
                            {
                                // Every ignore keyword is removed as a substring from both labels,
                                // anywhere it occurs. With keyword "total", "total revenue"
                                // becomes "revenue".
                                if (FrmHtmlEditor.ignoreWords != null && FrmHtmlEditor.ignoreWords.AutoTagKeywords != null && FrmHtmlEditor.ignoreWords.AutoTagKeywords.KeyWord != null && FrmHtmlEditor.ignoreWords.AutoTagKeywords.KeyWord.Count > 0)
                                {
                                    foreach (KeyWords item in FrmHtmlEditor.ignoreWords.AutoTagKeywords.KeyWord)
                                    {
                                        if (item != null && !string.IsNullOrEmpty(item.LabelText))
                                        {
                                            savedTable = savedTable.ToLower().Replace(item.LabelText.ToLower(), "").Trim();
                                            openDocumentTable = openDocumentTable.ToLower().Replace(item.LabelText.ToLower(), "").Trim();
                                        }
                                    }
                                }
                                if (savedTable.ToLower().Equals(openDocumentTable.ToLower()) == true)
                                {
                                    tagName = r["Tags"].ToString();
                                }
                                else
                                {
                                    // Both labels are split into words on the configured
                                    // delimiters, with empty entries dropped.
                                    List<string> openTableList = openDocumentTable.Split(CommonData.Delimeter.Split('~'), StringSplitOptions.RemoveEmptyEntries).ToList();
                                    List<string> savedTableList = savedTable.Split(CommonData.Delimeter.Split('~'), StringSplitOptions.RemoveEmptyEntries).ToList();
                                    // With equal word counts, words are compared position by
                                    // position. A word counts if it is equal, or if one word holds
                                    // the other and their lengths differ by at most
                                    // IgnoreCharacterDifferenceOf. For example, "revenue" and
                                    // "revenues" count when that limit is at least 1.
                                    if (openTableList.Count == savedTableList.Count)
                                    {
                                        int flagMatchCount = 0;
                                        for (int i = 0; i < openTableList.Count; i++)
                                        {
                                            if (savedTableList.Count > i && openTableList[i].ToLower().Equals(savedTableList[i].ToLower()) == true)
                                            {
                                                flagMatchCount++;
                                            }
                                            else
                                            {
                                                if (savedTableList.Count > i && (openTableList[i].ToLower().IndexOf(savedTableList[i].ToLower()) >= 0 || savedTableList[i].ToLower().IndexOf(openTableList[i].ToLower()) >= 0) && openTableList[i].Length > 0 && savedTableList[i].Length > 0 && ((savedTableList[i].Length - openTableList[i].Length) <= DataStructure.IgnoreCharacterDifferenceOf && (openTableList[i].Length - savedTableList[i].Length) <= DataStructure.IgnoreCharacterDifferenceOf) == true)
                                                {
                                                    flagMatchCount++;
                                                }
                                            }
                                        }

                                        if (flagMatchCount != 0)
                                        {
                                            // The score is matched words over document words times
                                            // 100, so 3 of 4 gives 75, which passes when
                                            // percentMatch is 75 or less.
                                            double percentToMatch = (((double)flagMatchCount / (double)openTableList.Count) * 100);
                                            if (percentToMatch >= percentMatch)
                                            {
                                                tagName = r["Tags"].ToString();
                                            }
                                        }

                                        // This test runs only when the setting is true and at
                                        // least one word matched. && short-circuits, so the SlNo
                                        // and TABLESEQUENCE casts are evaluated only then.
                                        if (autotaggingSequence == true && flagMatchCount != 0 && (Int32)DataStructure.TableRowData["SlNo"] == (Int32)r["TABLESEQUENCE"])
                                        {
                                            double percentToMatch = (((double)flagMatchCount / (double)openTableList.Count) * 100);
                                            if (percentToMatch >= percentMatch)
                                            {
                                                tagName = r["Tags"].ToString();
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // With different word counts, a match is tried only when
                                        // the document label has more than 3 words.
                                        if (openTableList.Count > 3)
                                        {
                                            int flagMatchCount = 0;
                                            // This loop runs over the stored words, but the score
                                            // is still divided by the document word count. With 5
                                            // document words, 4 stored words and 4 matches, the
                                            // score is 80.
                                            for (int i = 0; i < savedTableList.Count; i++)
                                            {
                                                if (openTableList.Count > i && openTableList[i].ToLower().Equals(savedTableList[i].ToLower()) == true)
                                                {
                                                    flagMatchCount++;
                                                }
                                                else
                                                {
                                                    if (openTableList.Count > i && (savedTableList[i].ToLower().IndexOf(openTableList[i].ToLower()) >= 0 || openTableList[i].ToLower().IndexOf(savedTableList[i].ToLower()) >= 0) && ((openTableList[i].Length - savedTableList[i].Length) <= DataStructure.IgnoreCharacterDifferenceOf && (savedTableList[i].Length - openTableList[i].Length) <= DataStructure.IgnoreCharacterDifferenceOf) == true)
                                                    {
                                                        flagMatchCount++;
                                                    }
                                                }
                                            }
                                            if (flagMatchCount != 0)
                                            {
                                                double percentToMatch = (((double)flagMatchCount / (double)openTableList.Count) * 100);
                                                if (percentToMatch >= percentMatch)
                                                {
                                                    tagName = r["Tags"].ToString();
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            // A found tag becomes the only entry in tagsList, and returning true
                            // makes Find stop at this row.
                            if (!string.IsNullOrEmpty(tagName))
                            {
                                if (tagsList != null && tagsList.Count > 0)
                                {
                                    tagName = tagName + "," + string.Join(",", tagsList.ToArray());
                                }
                                tagsList.Clear();
                                tagsList.Add(tagName);
                                return true;
                            }

                            // No match at any stage, so Find moves on to the next row.
                            return false;
                        }
                    );
                    // The outer loop stops at the first table that produced a tag.
                    if (tagsList != null && tagsList.Count > 0)
                    {
                        break;
                    }
                }
            }
            return tagsList;
        }

        /// <summary>
        /// Returns true as soon as CheckIfPrimaryExist reports the item in any table of
        /// InputDataSet. It returns false when the data set is null or has no tables.
        /// </summary>
        private bool CheckPrimaryItemExist(string primaryItem)
        {
            if (DataStructure.InputDataSet != null && DataStructure.InputDataSet.Tables.Count > 0)
            {
                foreach (DataTable dt in DataStructure.InputDataSet.Tables)
                {
                    if (CheckIfPrimaryExist(primaryItem, dt))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// This method implements synonym master related processing of Auto-Tagging
        /// </summary>
        private List<string> GetSynonymMasterRules(string documentBrowsedLabel, double percentToMatch)
        {
            // Stays empty unless a synonym group is found for the current template.
            List<string> tagsList = new List<string>();
            string currentTemplateExtendedLinkID = string.Empty;

            //Get the proper Template ID for which AutoTagging is being performed
            if (DataStructure.ExtendedLinkID.LastIndexOf('/') > 0)
            {
                // The template ID is the last '/'-separated segment, so "a/b/c" gives "c". Without
                // a '/' after the first character, it stays empty and only a group with an empty
                // TemplateID can match.
                currentTemplateExtendedLinkID = DataStructure.ExtendedLinkID.Split('/').Last();
            }

            // The label is cleaned the same way the synonym labels are cleaned, so that the
            // comparison later in GetSynonymRuleExtendedLinkWise compares like with like.
            documentBrowsedLabel = RemoveMinusSignInBrackets(documentBrowsedLabel);
            documentBrowsedLabel = GetClearText(documentBrowsedLabel);

            if (!string.IsNullOrEmpty(documentBrowsedLabel))
            {
                if (DataStructure.SynonymsRuleMasterObject != null && DataStructure.SynonymsRuleMasterObject.Group.Count > 0)
                {
                    // Picks the first group whose TemplateID equals the template ID exactly; the
                    // comparison is case-sensitive.
                    GroupItem selectedGroupItem = DataStructure.SynonymsRuleMasterObject.Group.Find(
                    delegate (GroupItem g)
                    {
                        if (g.TemplateID == currentTemplateExtendedLinkID)
                        {
                            return true;
                        }
                        return false;
                    });

                    //Assign selected group item                  
                    if (selectedGroupItem != null && DataStructure.SynonymsRuleMasterObject != null && DataStructure.SynonymsRuleMasterObject.Group != null && DataStructure.SynonymsRuleMasterObject.Group.Count > 0)
                    {
                        // Only the group for the current template is searched, not the whole
                        // synonym master.
                        tagsList = GetSynonymRuleExtendedLinkWise(documentBrowsedLabel, selectedGroupItem, percentToMatch);
                    }
                }
            }
            return tagsList;
        }
        /// <summary>
        /// This method checks for all the elements present in a group from synonym master and check it with the selected label from numeric cell, if found, tag is allotted and it is returned along with it.
        /// </summary>
        private List<string> GetSynonymRuleExtendedLinkWise(string documentBrowsedLabel, GroupItem selectedGroupItem, double percentToMatch)
        {
            string elementTag = string.Empty;
            // The AutoTaggingSequence setting is read the same way as in GetRuleFromInputDataset,
            // and is false when missing.
            bool.TryParse(ConfigurationManager.AppSettings["AutoTaggingSequence"], out bool autotaggingSequence);
            List<string> tagsMatched = new List<string>();
            ElementItem selectedElement = null;

            //Check whether selected document label is found in selected Group's element list
            if (selectedGroupItem != null)
            {
                // Finds the first element of the group that has a label equal to
                // documentBrowsedLabel, ignoring case. Each synonym label is passed through
                // GetClearText before the comparison.
                selectedElement = (selectedGroupItem.Element.Find(
                                delegate (ElementItem e)
                                {
                                    if (e.Label.Exists(x => GetClearText(x.Value).ToLower().Equals(documentBrowsedLabel.ToLower()) == true))
                                    {
                                        return true;
                                    }
                                    return false;
                                }));
            }
            return tagsMatched;
        }

        /// <summary>
        /// This method matches the synonym value with the value present in the document and if found the tag present in synonym master is returned.
        /// </summary>
        public string GetElementTagFromSynonymMaster(string labelToBeSearched)
        {
            // The synonym master is loaded on first use. The null check below still guards the
            // case where loading leaves it unset.
            if (DataStructure.SynonymsRuleMasterObject == null)
            {
                CommonUtil.LoadSynonymRulemaster();
            }

            if (DataStructure.SynonymsRuleMasterObject != null && DataStructure.SynonymsRuleMasterObject.Group.Count > 0)
            {
                ElementItem eleItem = null;
                // Exists stops at the first group that holds a matching element. The lambda stores
                // that element in eleItem, so it is the one whose tag is returned.
                if (DataStructure.SynonymsRuleMasterObject.Group.Exists(g =>
                {
                    // Synonym labels are cleaned with GetClearText but labelToBeSearched is only
                    // lower-cased, so the caller needs to pass text already cleaned the same way.
                    // Groups of every template are searched.
                    eleItem = g.Element.Find(x => x.Label.Exists(y => GetClearText(y.Value).ToLower().Equals(labelToBeSearched.ToLower()) == true));
                    return eleItem != null;
                }))
                {
                    if (eleItem != null)
                    {
                        return eleItem.ElementTag;
                    }
                }
            }
            // An empty string means no synonym label matched, or no synonym master could be
            // loaded.
            return string.Empty;
        }
        /// <summary>
        /// This method matches the partial string with its synonym value and returns the element tag
        /// </summary>
        public List<string> GetElementTagFromSynonymMaster(string labelToBeSearched, int percentMath)
        {
            // Collects the distinct, non-empty element tags from every group whose labels match,
            // in the order they are first found.
            List<string> returnString = new List<string>();

            if (DataStructure.SynonymsRuleMasterObject == null)
            {
                CommonUtil.LoadSynonymRulemaster();
            }

            if (DataStructure.SynonymsRuleMasterObject != null && DataStructure.SynonymsRuleMasterObject.Group.Count > 0)
            {
                foreach (var group in DataStructure.SynonymsRuleMasterObject.Group)
                {
                    foreach (var elem in group.Element)
                    {
                        foreach (var label in elem.Label)
                        {
                            // Empty synonym labels are skipped before the comparison.
                            if (!string.IsNullOrEmpty(label.Value))
                            {
                                var isPartialMatch = MatchPartialString(label.Value, labelToBeSearched, percentMath);

                                if (isPartialMatch)
                                {
                                    if (!string.IsNullOrEmpty(elem.ElementTag))
                                    {
                                        // An element tag reached through several matching labels
                                        // or groups is added only once.
                                        if (!returnString.Contains(elem.ElementTag))
                                        {
                                            returnString.Add(elem.ElementTag);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return returnString;
        }        

        /// <summary>
        /// This compares two strings with using split algorithm and returns true if containts the matched string
        /// </summary>
        public bool MatchPartialString(string soruce, string match, int percentMatch)
        {
            // Both strings are lower-cased, split on DataStructure.DelimitersForLabelSplitCheck,
            // and rebuilt with single spaces.
            soruce = soruce.ToLower();
            match = match.ToLower();

            string[] sourceArray = soruce.Split(DataStructure.DelimitersForLabelSplitCheck, StringSplitOptions.RemoveEmptyEntries);
            string[] matchArray = match.Split(DataStructure.DelimitersForLabelSplitCheck, StringSplitOptions.RemoveEmptyEntries);
            soruce = string.Empty;

            foreach (string source in sourceArray)
            {
                // A trailing "s" is dropped from each word so that singular and plural forms
                // compare equal. "Trade Receivables" and "trade receivable" both become "trade
                // receivable".
                if (source.EndsWith("s"))
                {
                    soruce = soruce + " " + source.Substring(0, source.Length - 1);
                }
                else
                {
                    soruce = soruce + " " + source;
                }

            }
            soruce = soruce.Trim();

            match = string.Empty;
            foreach (string source in matchArray)
            {
                if (source.EndsWith("s"))
                {
                    match = match + " " + source.Substring(0, source.Length - 1);
                }
                else
                {
                    match = match + " " + source;
                }
            }
            match = match.Trim();

            // The result is true only when the two rebuilt strings are equal.
            if (soruce == match)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// This method matches the selected label from filing indicator rule's label to the selected label from numeric cell.
        /// </summary>
        private bool CheckRulesByWordWithSequence(string savedLabel, string documentBrowsedLabel, double percentToMatch)
        {
            // Both labels are cleaned first, so delimiters become single spaces before any
            // comparison.
            savedLabel = GetClearText(savedLabel);
            documentBrowsedLabel = GetClearText(documentBrowsedLabel);

            // With 100 percent, the code tries an exact match, then a match with keywords
            // stripped, then word-by-word scoring, in that order.
            if (percentToMatch == 100)
            {
                if (savedLabel.ToLower().Equals(documentBrowsedLabel.ToLower()))
                {
                    return true;
                }
                else
                {
                    List<string> openTableList = new List<string>();
                    List<string> savedTableList = new List<string>();

                    string replacedDocumentBrowsedLabel = documentBrowsedLabel.ToLower().Trim();
                    string replacedSavedLabel = savedLabel.ToLower().Trim();

                    if (FrmHtmlEditor.ignoreWords != null && FrmHtmlEditor.ignoreWords.AutoTagKeywords != null && FrmHtmlEditor.ignoreWords.AutoTagKeywords.KeyWord != null && FrmHtmlEditor.ignoreWords.AutoTagKeywords.KeyWord.Count > 0)
                    {
                        foreach (KeyWords item in FrmHtmlEditor.ignoreWords.AutoTagKeywords.KeyWord)
                        {
                            if (item != null && !string.IsNullOrEmpty(item.LabelText))
                            {
                                // Ignore keywords are removed as substrings from both labels, the
                                // same way as in GetRuleFromInputDataset.
                                replacedDocumentBrowsedLabel = replacedDocumentBrowsedLabel.ToLower().Replace(item.LabelText.ToLower(), "").Trim();
                                replacedSavedLabel = replacedSavedLabel.ToLower().Replace(item.LabelText.ToLower(), "").Trim();
                            }
                        }

                    }

                    if (replacedDocumentBrowsedLabel.ToLower().Equals(replacedSavedLabel.ToLower()))
                    {
                        return true;
                    }
                    openTableList = replacedDocumentBrowsedLabel.Split(CommonData.Delimeter.Split('~'), StringSplitOptions.RemoveEmptyEntries).ToList();
                    savedTableList = replacedSavedLabel.Split(CommonData.Delimeter.Split('~'), StringSplitOptions.RemoveEmptyEntries).ToList();
                    // Word scoring here needs equal word counts. Because near-equal words also
                    // count, a 100 score can still come from "revenue" against "revenues".
                    if (openTableList.Count == savedTableList.Count)
                    {
                        int flagMatchCount = 0;
                        for (int i = 0; i < openTableList.Count; i++)
                        {
                            if (savedTableList.Count > i && openTableList[i].ToLower().Equals(savedTableList[i].ToLower()) == true)
                            {
                                flagMatchCount++;
                            }
                            else
                            {
                                // A word counts if it is equal, or if one word holds the other and
                                // their lengths differ by at most IgnoreCharacterDifferenceOf.
                                if (savedTableList.Count > i && (openTableList[i].ToLower().IndexOf(savedTableList[i].ToLower()) >= 0 || savedTableList[i].ToLower().IndexOf(openTableList[i].ToLower()) >= 0) && openTableList[i].Length > 0 && savedTableList[i].Length > 0 && ((savedTableList[i].Length - openTableList[i].Length) <= DataStructure.IgnoreCharacterDifferenceOf && (openTableList[i].Length - savedTableList[i].Length) <= DataStructure.IgnoreCharacterDifferenceOf) == true)
                                {
                                    flagMatchCount++;
                                }
                            }
                        }
                        if (flagMatchCount != 0)
                        {
                            // Matched words over document words times 100, so every document word
                            // must match to reach 100.
                            double percentMatched = (((double)flagMatchCount / (double)openTableList.Count) * 100);
                            if (percentMatched >= percentToMatch)
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            else
            {
                // Below 100 percent there is no exact check and no keyword stripping. The words
                // are compared position by position on the cleaned labels.
                List<string> openTableList = documentBrowsedLabel.Split(CommonData.Delimeter.Split('~'), StringSplitOptions.RemoveEmptyEntries).ToList();
                List<string> savedTableList = savedLabel.Split(CommonData.Delimeter.Split('~'), StringSplitOptions.RemoveEmptyEntries).ToList();
                int flagMatchCount = 0;
                // Labels with fewer than 4 words get no score in this path, so the method returns
                // false for them.
                if(openTableList.Count >= 4)
                {
                    for (int i = 0; i < openTableList.Count; i++)
                    {
                        if (savedTableList.Count > i && openTableList[i].ToLower().Equals(savedTableList[i].ToLower()) == true)
                        {
                            flagMatchCount++;
                        }
                        else
                        {
                            // Both length clauses reduce to the same rule: the difference in
                            // length must be at most IgnoreCharacterDifferenceOf either way.
                            // Document positions beyond the stored word count never match.
                            if (savedTableList.Count > i && (openTableList[i].ToLower().IndexOf(savedTableList[i].ToLower()) >= 0 || savedTableList[i].ToLower().IndexOf(openTableList[i].ToLower()) >= 0) && openTableList[i].Length > 0 && savedTableList[i].Length > 0 && (!((openTableList[i].Length - savedTableList[i].Length > DataStructure.IgnoreCharacterDifferenceOf) || (savedTableList[i].Length - openTableList[i].Length > DataStructure.IgnoreCharacterDifferenceOf)) || ((savedTableList[i].Length - openTableList[i].Length) <= DataStructure.IgnoreCharacterDifferenceOf && (openTableList[i].Length - savedTableList[i].Length) <= DataStructure.IgnoreCharacterDifferenceOf)))
                            {
                                flagMatchCount++;
                            }
                        }
                    }
                }
                if (flagMatchCount != 0)
                {
                    // For example, "gain on sale of assets" against "gain on sale of asset" scores
                    // 5 of 5, which is 100, since "assets" holds "asset" and the lengths differ by
                    // 1.
                    double percentMatched = (((double)flagMatchCount / (double)openTableList.Count) * 100);
                    if (percentMatched >= percentToMatch)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Unlike the sequence version, this method does not clean the labels, and word order is
        /// ignored.
        /// </summary>
        private bool CheckRulesByWordWithoutSequence(string savedLabel, string documentBrowsedLabel, double percentToMatch)
        {
            List<string> openTableList;

            if (percentToMatch == 100)
            {
                // The whole-label check ignores case, but the word checks below use List.Contains,
                // which is case-sensitive.
                if (savedLabel.ToLower().Equals(documentBrowsedLabel.ToLower()))
                {
                    return true;
                }
                else
                {
                    openTableList = documentBrowsedLabel.Split(CommonData.Delimeter.Split('~'), StringSplitOptions.RemoveEmptyEntries).ToList();
                    List<string> savedLabelList = savedLabel.Split(CommonData.Delimeter.Split('~'), StringSplitOptions.RemoveEmptyEntries).ToList();
                    // At 100 percent, word sets are compared only when the word counts are equal.
                    if (openTableList.Count == savedLabelList.Count)
                    {
                        int flagMatchCount = 0;
                        // The delegate always returns false, so Find visits every document word
                        // and counts each one found anywhere in the stored list. "net profit"
                        // against "profit net" scores 2 of 2, which is 100.
                        openTableList.Find(
                            delegate (string pTVal)
                            {
                                if (savedLabelList.Contains(pTVal) == true)
                                {
                                    flagMatchCount++;
                                }

                                return false;
                            }
                        );

                        if (flagMatchCount != 0)
                        {
                            // Repeated document words are each counted again, and the total is
                            // divided by the document word count.
                            double percentMatched = (((double)flagMatchCount / (double)openTableList.Count) * 100);
                            if (percentMatched >= percentToMatch)
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            else
            {
                int flagMatchCount = 0;
                // Below 100 percent the word counts do not need to match, but the document label
                // needs at least 4 words.
                openTableList = documentBrowsedLabel.Split(CommonData.Delimeter.Split('~'), StringSplitOptions.RemoveEmptyEntries).ToList();
                List<string> savedLabelList = savedLabel.Split(CommonData.Delimeter.Split('~'), StringSplitOptions.RemoveEmptyEntries).ToList();
                if (openTableList.Count >= 4)
                {
                    openTableList.Find(
                        delegate (string pTVal)
                        {
                            if (savedLabelList.Contains(pTVal) == true)
                            {
                                flagMatchCount++;
                            }

                            return false;
                        }
                    );
                }

                if (flagMatchCount != 0)
                {
                    // With fewer than 4 document words, flagMatchCount stays 0, so this score is
                    // never computed and the method returns false.
                    double percentMatched = (((double)flagMatchCount / (double)openTableList.Count) * 100);
                    if (percentMatched >= percentToMatch)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    } 
}
