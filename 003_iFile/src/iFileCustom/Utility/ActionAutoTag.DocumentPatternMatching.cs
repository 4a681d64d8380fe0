/*
 * Matches labels from the loaded groups and elements against the label patterns of the FUN
 * document patterns, and walks linked Excel data for the selected document. HasMatchingTags cleans
 * each element label, then scores it with CheckRulesByWordWithSequence (patterns scored one
 * document at a time) or CheckRulesByWordWithoutSequence (all patterns pooled). Both scorers split
 * the label into words and count the words that match the pattern pieces related to the browsed
 * document label. All methods read shared state on ExecutionController, chiefly dataStructure
 * (groups, document patterns, linked Excel settings, tagging paths) and the link data table
 * dtLinkExcelData. PopulateAutotagDataInLinkedExcel builds link tables for the active linked
 * files, then resolves each linked row's member against dimension label rows and the member label
 * mapping. GetTaggingMandatoryCheck reports whether a mandatory interactive tagging run lacks a
 * usable tagging file path.
 */
namespace iFile.iFileCustom.Utility
{
    using iFile.iFileCore.Classes;
    using iFile.iFileCore.Utility;
    using iFile.iFileCustom.Classes;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.Reflection;
    using System.Text.RegularExpressions;

    /// <summary>
    /// This Class is used for Tagging to be performed on Excel
    /// </summary>
    public partial class ActionAutoTag
    {
        /// <summary>
        /// Checks whether a group carries the given extended link id
        /// </summary>
        /// <param name="currentTemplateExtendedLinkID">TemplateLinkedID</param>
        /// <returns>Returns true or false</returns>
        public bool SetTemplateLinkedIDtoBeSet(string currentTemplateExtendedLinkID)
        {
            // Returns true as soon as any group's extended link ID ends in a segment equal to the
            // given ID, ignoring case; with no groups the result is false.
            return ExecutionController.dataStructure.GroupItems.Any(grpItem =>
            {
                string linkId = string.Empty;
                // Only IDs holding a '/' after position 0 yield a segment: "a/b/Cash" gives
                // "Cash", while "Cash" or "/Cash" leave linkId empty and are compared as an empty
                // string.
                if (grpItem.ExtendedLinkID.LastIndexOf('/') > 0)
                {
                    linkId = grpItem.ExtendedLinkID.Split(new char[] { '/' }).Last();
                }
                // Both sides are lowered before Equals, so "CASH" and "cash" match; a null
                // argument would throw here.
                return linkId.ToLower().Equals(currentTemplateExtendedLinkID.ToLower());
            });
        }

        /// <summary>
        /// Collects the element tags whose labels match the browsed document label
        /// </summary>
        /// <param name="documentBrowsedLabel">labelName for Linkedlabel</param>
        /// <param name="primaryTag">PrimaryTag</param>
        /// <param name="autotaggingSequence">isAutoTaggingSequence in Generate.tsv</param>
        /// <param name="percentToMatch">percentage to match</param>
        /// <returns></returns>
        public List<string> HasMatchingTags(string documentBrowsedLabel, string primaryTag, bool autotaggingSequence, double percentToMatch)
        {
            // Results are gathered through this closure rather than from the LINQ query, whose own
            // output is always empty.
            List<string> tagsMatched = new List<string>();
            // The label predicate always returns false, so Exists visits every label of every
            // element and Where keeps nothing; ToList is what forces the lazy query to run and
            // fill tagsMatched.
            ExecutionController.dataStructure.GroupItems.SelectMany(grp => grp.Element).Where(item => item.Label.Exists(label =>
            {
                if (!string.IsNullOrEmpty(label.Value))
                {
                    // The label is cleaned first, then minus signs inside its first bracket pair
                    // are removed, so "Loss (-net)" is scored as "Loss (net)" once the scorer
                    // strips the brackets.
                    string clearText = this.GetClearText(label.Value);
                    clearText = this.RemoveMinusSignInBrackets(clearText);
                    if (autotaggingSequence)
                    {
                        // A tag is added only when the label passes the word score and
                        // CheckPrimaryItemExist finds the tag. Returning false keeps scanning the
                        // element's remaining labels, so an element with two matching labels adds
                        // its tag twice.
                        if (this.CheckRulesByWordWithSequence(clearText, documentBrowsedLabel, percentToMatch) && this.CheckPrimaryItemExist(item.ElementTag))
                        {
                            tagsMatched.Add(item.ElementTag);
                            return false;
                        }
                    }
                    else
                    {
                        // Same gate as above, but scored against all document patterns pooled into
                        // one list instead of one document at a time.
                        if (this.CheckRulesByWordWithoutSequence(clearText, documentBrowsedLabel, percentToMatch) && this.CheckPrimaryItemExist(item.ElementTag))
                        {
                            tagsMatched.Add(item.ElementTag);
                            return false;
                        }
                    }
                }
                // Empty or null label values are skipped without scoring.
                return false;
            })).ToList();
            return tagsMatched;
        }

        /// <summary>
        /// Check Element contain the Label to Search
        /// </summary>
        /// <param name="labelToBeSearched"></param>
        /// <param name="group"></param>
        /// <returns></returns>
        public GroupItem CheckElementContainLabel(string labelToBeSearched, GroupItem group)
        {
            // Only written by the search below; the method returns the group, not this element.
            ElementItem eleItem = new ElementItem();
            // The incoming group argument is not read; it is replaced by the first group holding
            // any element with a label equal to labelToBeSearched, compared case-insensitively.
            group = ExecutionController.dataStructure.GroupItems.FirstOrDefault(grpItem => grpItem.Element.Exists(item =>
            {
                if (item.Label.Exists(label => !string.IsNullOrEmpty(label.Value) && label.Value.ToLower().Equals(labelToBeSearched.ToLower())))
                {
                    eleItem = item;
                    return true;
                }
                return false;
            }));
            // Null when no group has a matching label, since FirstOrDefault is used.
            return group;
        }

        /// <summary>
        /// Label rule Matching
        /// </summary>
        /// <param name="label"></param>
        /// <param name="doclabel"></param>
        /// <param name="percentToMatch"></param>
        /// <returns></returns>
        public bool CheckRulesByWordWithSequence(string label, string doclabel, double percentToMatch)
        {
            try
            {
                if (!string.IsNullOrEmpty(label))
                {
                    // Parentheses and periods are removed, so "Cash (net)." becomes "Cash net".
                    label = Regex.Replace(label, @"[\(\)\.]+", string.Empty);
                }
                // Splits on single spaces only; a null label throws here and is turned into false
                // by the catch below.
                string[] strArray = label.Split(new char[] { ' ' });
                // One entry per document pattern, holding the pattern pieces related to doclabel,
                // so each document is scored on its own list.
                List<DocParentChild> source = new List<DocParentChild>();
                foreach (FUNDocumentPattern pattern in ExecutionController.dataStructure.FUNDocumentPatterns)
                {
                    DocParentChild child = new DocParentChild
                    {
                        Document = pattern,
                        DocumentLabel = new List<string>()
                    };
                    // Entries are added even when no piece matches; the scoring loop skips those
                    // with an empty list.
                    source.Add(child);
                    if (pattern.LabelPatterns != null && pattern.LabelPatterns.Count > 0)
                    {
                        foreach (LabelPatterns current in pattern.LabelPatterns)
                        {
                            if (!string.IsNullOrEmpty(current.LabelPattern))
                            {
                                char[] chArray2 = new char[] { ',' };
                                // A pattern may hold several comma-separated alternatives, each
                                // tested on its own.
                                foreach (string str in current.LabelPattern.Split(chArray2))
                                {
                                    if (!string.IsNullOrEmpty(str))
                                    {
                                        // First test: the trimmed piece contains doclabel,
                                        // ignoring case; the trimmed piece is kept.
                                        if (str.Trim().ToLower().Contains(doclabel.ToLower().Trim()))
                                        {
                                            child.DocumentLabel.Add(str.Trim());
                                        }
                                        else if (doclabel.ToLower().Trim().Contains(current.LabelPattern.ToLower().Trim()))
                                        {
                                            // Second test compares doclabel against the whole
                                            // comma-separated pattern, not the piece, and adds the
                                            // whole pattern untrimmed, once for each piece that
                                            // failed the first test, which also enlarges the
                                            // denominator below.
                                            child.DocumentLabel.Add(current.LabelPattern);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // Documents are tried in FUNDocumentPatterns order and the first one reaching the
                // threshold ends the search with true.
                foreach (DocParentChild child3 in source)
                {
                    if (child3.DocumentLabel.Any())
                    {
                        List<string> savedLabelList = child3.DocumentLabel;
                        int flagMatchCount = 0;
                        // The callback always returns false, so Exists acts as a loop over every
                        // word of the label.
                        Array.Exists(strArray, word =>
                        {
                            // A word counts when the list holds it exactly (case-sensitive), or
                            // else when some entry and the word contain one another ignoring case,
                            // both are non-empty and their lengths differ by at most
                            // IgnoreCharacterDifferenceOf. The length checks keep empty words out,
                            // since IndexOf of an empty string is 0.
                            if (savedLabelList.Contains(word))
                            {
                                flagMatchCount++;
                            }
                            else if (savedLabelList.Exists(labelByIndexOf =>
                                (labelByIndexOf.ToLower().IndexOf(word.ToLower()) >= 0 || word.ToLower().IndexOf(labelByIndexOf.ToLower()) >= 0)
                                && labelByIndexOf.Length > 0 && word.Length > 0
                                && labelByIndexOf.Length - word.Length <= iFile.iFileCustom.Classes.DataStructure.IgnoreCharacterDifferenceOf
                                && word.Length - labelByIndexOf.Length <= iFile.iFileCustom.Classes.DataStructure.IgnoreCharacterDifferenceOf))
                            {
                                // Example: the word "equivalent" (10 letters) and the entry
                                // "equivalents" (11) differ by 1, so they match whenever
                                // IgnoreCharacterDifferenceOf is at least 1.
                                flagMatchCount++;
                            }
                            return false;
                        });
                        // Matched words divided by list entries. With doclabel "cash" and pattern
                        // "Cash,Cash equivalents" the list is ["Cash","Cash equivalents"]; the
                        // label "Cash" matches once, giving 1/2 = 50%. Several words can match the
                        // same entry, so the ratio can exceed 1.
                        double num2 = ((double) flagMatchCount) / ((double) savedLabelList.Count);
                        iFile.iFileCore.Utility.Logger.GetWriter(true).Log("HasMatchingTags", LoggingType.Debug, "Label: [" + label + $"], doclabel: [{doclabel}], sequence, flagCnt: [{flagMatchCount}],Total: [{savedLabelList.Count}], match%: [{num2 * 100.0}]");
                        // percentToMatch is on a 0 to 100 scale, since the ratio is multiplied by
                        // 100 before the comparison.
                        if ((num2 * 100.0) >= percentToMatch)
                        {
                            child3.DocumentPercent = num2 * 100.0;
                            return true;
                        }
                    }
                }
                return false;
            }
            catch (Exception exception)
            {
                // Any exception, such as a null label or doclabel, is logged and scored as no
                // match.
                Logger.Log(exception.Message, LoggingType.Error);
                return false;
            }
        }

        /// <summary>
        /// Match Rule without Sequence
        /// </summary>
        /// <param name="label"></param>
        /// <param name="doclabel"></param>
        /// <param name="percentToMatch"></param>
        /// <returns></returns>
        public bool CheckRulesByWordWithoutSequence(string label, string doclabel, double percentToMatch)
        {
            try
            {
                if (!string.IsNullOrEmpty(label))
                {
                    label = Regex.Replace(label, @"[\(\)\.]+", string.Empty);
                }
                string[] strArray = label.Split(new char[] { ' ' });
                // Unlike the sequence variant, pieces from every document pattern are pooled into
                // this single list and scored once.
                List<string> savedLabelList = new List<string>();
                int flagMatchCount = 0;
                foreach (FUNDocumentPattern pattern in ExecutionController.dataStructure.FUNDocumentPatterns)
                {
                    if (pattern.LabelPatterns != null && pattern.LabelPatterns.Count > 0)
                    {
                        foreach (LabelPatterns current in pattern.LabelPatterns)
                        {
                            if (!string.IsNullOrEmpty(current.LabelPattern))
                            {
                                char[] chArray2 = new char[] { ',' };
                                foreach (string str in current.LabelPattern.Split(chArray2))
                                {
                                    if (!string.IsNullOrEmpty(str))
                                    {
                                        // Same two inclusion tests as the sequence variant: the
                                        // trimmed piece contains doclabel, or doclabel contains
                                        // the whole untrimmed pattern.
                                        if (str.Trim().ToLower().Contains(doclabel.ToLower().Trim()))
                                        {
                                            savedLabelList.Add(str.Trim());
                                        }
                                        else if (doclabel.ToLower().Trim().Contains(current.LabelPattern.ToLower().Trim()))
                                        {
                                            savedLabelList.Add(current.LabelPattern);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // Counts each word that matches the pooled list exactly or by the bounded
                // substring test; the callback's false keeps every word visited.
                Array.Exists(strArray, word =>
                {
                    if (savedLabelList.Contains(word))
                    {
                        flagMatchCount++;
                    }
                    else if (savedLabelList.Exists(labelByIndexOf =>
                        (labelByIndexOf.ToLower().IndexOf(word.ToLower()) >= 0 || word.ToLower().IndexOf(labelByIndexOf.ToLower()) >= 0)
                        && labelByIndexOf.Length > 0 && word.Length > 0
                        && labelByIndexOf.Length - word.Length <= iFile.iFileCustom.Classes.DataStructure.IgnoreCharacterDifferenceOf
                        && word.Length - labelByIndexOf.Length <= iFile.iFileCustom.Classes.DataStructure.IgnoreCharacterDifferenceOf))
                    {
                        flagMatchCount++;
                    }
                    return false;
                });
                // When no piece relates to doclabel the list is empty and 0/0 gives NaN, which
                // fails the comparison below, so the result is false.
                double num2 = ((double) flagMatchCount) / ((double) savedLabelList.Count);
                iFile.iFileCore.Utility.Logger.GetWriter(true).Log("HasMatchingTags", LoggingType.Debug, "Label: [" + label + $"], doclabel: [{doclabel}], noSequence, flagCnt: [{flagMatchCount}],Total: [{savedLabelList.Count}], match%: [{num2 * 100.0}]");
                // True when the matched share reaches percentToMatch, for example 2 matches over 4
                // entries passes a threshold of 50.
                return ((num2 * 100.0) >= percentToMatch);
            }
            catch (Exception exception)
            {
                // Exceptions, including a null label reaching Split, are logged and reported as no
                // match.
                Logger.Log(exception.Message, LoggingType.Error);
                return false;
            }
        }

        /// <summary>
        /// remove - sign on brackets
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        private string RemoveMinusSignInBrackets(string s)
        {
            // Only the first '(' and the first ')' are considered; later bracket pairs are left
            // unchanged.
            if (s.Contains("("))
            {
                int index = s.IndexOf("(");
                // The ')' position is looked up again on each pass because every removal shifts it
                // left by one. Without a ')', or with ')' before '(', the loop does not run.
                // Example: "Profit (-12)" becomes "Profit (12)".
                while (index < s.IndexOf(")"))
                {
                    if (string.Equals(s.Substring(index, 1), "-"))
                    {
                        // The index is not advanced after a removal, so consecutive minus signs
                        // such as "(--5)" are all removed.
                        s = s.Substring(0, index) + s.Substring(index + 1, s.Length - (index + 1));
                    }
                    else
                    {
                        index++;
                    }
                }
            }
            return s;
        }

        /// <summary>
        /// Checks whether the primary item exists
        /// </summary>
        /// <param name="primaryItem"></param>
        /// <returns></returns>
        private bool CheckPrimaryItemExist(string primaryItem)
        {
            // True when GetPrimaryItemCount reports more than zero occurrences of the tag.
            return this.GetPrimaryItemCount(primaryItem) > 0;
        }

        /// <summary>
        /// Get the MethodName
        /// </summary>
        /// <returns></returns>
        private string GetMethodName()
        {
            // Returns the name of the class declaring this method, not the method's own name.
            return MethodBase.GetCurrentMethod().DeclaringType.Name;
        }

        /// <summary>
        /// Escapes a value placed inside a DataTable filter expression
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string EscapeFilterValue(string value)
        {
            // Doubles each single quote so the value can sit inside a quoted DataTable.Select
            // literal, e.g. "it's" becomes "it''s"; null stays null and becomes empty text when
            // concatenated.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Update auto tag data in linked excel
        /// </summary>
        private void PopulateAutotagDataInLinkedExcel()
        {
            // Carries success between stages: link table setup, then row matching, then the member
            // mapping lookups.
            bool isValid = false;
            if (ExecutionController.dataStructure.AutoTaggingFUNDocumentUsed)
            {
                // The selected document's name, stripped of everything but letters, digits and
                // spaces, is compared with FilingIndicator values below; Regex.Replace failures
                // are swallowed and leave the name unchanged.
                string currentDocName = ExecutionController.dataStructure.SelectedFUNDocument.PatternName;
                try
                {
                    currentDocName = Regex.Replace(currentDocName, @"[^a-zA-Z0-9 ]", "");
                }
                catch (Exception) { }
                // In this branch each active linked file is set up and then walked before the next
                // file is handled.
                foreach (var excel in ExecutionController.dataStructure.LinkExcelFilePathList.FindAll(a => a.IsActive == true))
                {
                    // The three setup steps run in order and each runs only if the previous one
                    // succeeded; only all three passing enables the row walk.
                    if (ExportToExcelFromView.CreateLinkTable(excel.ExcelFilePathValue))
                    {
                        // Map table with Template
                        if (ExportToExcelFromView.MapTableWithTemplateForLink(excel.ExcelFilePathValue))
                        {
                            // Set mapping column with table
                            if (ExportToExcelFromView.SetMappingColumnListForLink(excel.ExcelFilePathValue))
                            {
                                isValid = true;
                            }
                        }
                    }
                    if (isValid)
                    {
                        // Reset so the next stages start from false.
                        isValid = false;
                        // Distinct filing indicators in the link data; only the one equal to the
                        // document name, ignoring case and surrounding spaces, is processed.
                        var uniqueValues = ExecutionController.dtLinkExcelData.AsEnumerable().Select(r => r.Field<string>("FilingIndicator")).Distinct().ToList();
                        foreach (string linkdoc in uniqueValues)
                        {
                            if (linkdoc == null || linkdoc.ToLower().Trim() != currentDocName.ToLower().Trim())
                            {
                                continue;
                            }
                            // Rows whose label column, named by the selected document, equals the
                            // filing indicator.
                            DataRow[] rows = ExecutionController.dtLinkExcelData.Select(ExecutionController.dataStructure.SelectedFUNDocument.LabelColumnName + " = '" + EscapeFilterValue(linkdoc) + "'");
                            if (rows != null && rows.Length > 0)
                            {
                                // Dimension label rows for this filing indicator, whose report
                                // type is the parent or child label master name followed by the
                                // indicator.
                                DataRow[] dmlist = ExecutionController.dtLinkExcelData.Select("ExcelReportType = 'DimensionalParentLabelMaster" + EscapeFilterValue(linkdoc) + "' or ExcelReportType = 'DimensionalChildLabelMaster" + EscapeFilterValue(linkdoc) + "'");
                                foreach (DataRow row in rows)
                                {

                                    // The first link row for the same indicator and the same
                                    // ExcelRangeValue as the current row; it supplies
                                    // CommunicationSubject2 for the lookups below.
                                    DataRow linkrow = ExecutionController.dtLinkExcelData.Select(ExecutionController.dataStructure.SelectedFUNDocument.LabelColumnName + " = '" + EscapeFilterValue(linkdoc) + "' and ExcelRangeValue = '" + EscapeFilterValue(Convert.ToString(row["ExcelRangeValue"])) + "'").FirstOrDefault();
                                    if (linkrow != null && dmlist != null && dmlist.Length > 0)
                                    {
                                        foreach (DataRow dr in dmlist)
                                        {
                                            int matchCount = ExecutionController.dialogwithinputstateController.CheckMatchingByWordInSequence(row["MemberItemValue"].ToString().ToLower(), dr["Label"].ToString().ToLower(), 1.0);
                                            if (matchCount > 0)
                                            {
                                                isValid = true;
                                                break;
                                            }
                                        }

                                        isValid = true;
                                        if (isValid)
                                        {
                                            isValid = false;
                                            // Defaults to the row's own member value; the first
                                            // dimension label that matches it by word sequence,
                                            // threshold 1.0, replaces it.
                                            string highestRange = row["MemberItemValue"].ToString();
                                            foreach (DataRow drinner in dmlist)
                                            {
                                                int matchCount = ExecutionController.dialogwithinputstateController.CheckMatchingByWordInSequence(row["MemberItemValue"].ToString().ToLower(), drinner["Label"].ToString().ToLower(), 1.0);
                                                if (matchCount > 0)
                                                {
                                                    highestRange = drinner["Label"].ToString();
                                                    isValid = true;
                                                    break;
                                                }
                                            }
                                            if (isValid)
                                            {
                                                isValid = false;
                                                // Lookup key of the form
                                                // "CommunicationSubject2/member", e.g.
                                                // "Assets/Total" when the subject is "Assets" and
                                                // the resolved member is "Total".
                                                string communicationSubjectMemberValue = linkrow["CommunicationSubject2"].ToString() + "/" + highestRange;
                                                DataRow[] dimDetails = ExecutionController.WDataSet.FUNMemberLabelMapping.Select("Communication_Subject = '" + EscapeFilterValue(communicationSubjectMemberValue) + "'");
                                                if (dimDetails != null && dimDetails.Length > 0)
                                                {
                                                    isValid = true;
                                                }
                                            }
                                            if (!isValid)
                                            {
                                                // When no mapping matched, members that are "total"
                                                // in any case or blank fall back to mapping rows for
                                                // Total.
                                                if (row["MemberItemValue"].ToString().ToLower() == "total" || row["MemberItemValue"].ToString().Trim() == "")
                                                {
                                                    // DataTable LIKE with a leading % selects subjects
                                                    // ending in "/Total".
                                                    foreach (DataRow rowdimmember in ExecutionController.WDataSet.FUNMemberLabelMapping.Select("Communication_Subject like '%/Total'"))
                                                    {
                                                        string[] objcommsub = rowdimmember["Communication_Subject"].ToString().Split('/');
                                                        // Only mapping rows whose first '/' segment equals
                                                        // the link row's CommunicationSubject2, compared
                                                        // exactly and case-sensitively, are checked.
                                                        if (!objcommsub[0].Equals(linkrow["CommunicationSubject2"].ToString()))
                                                        {
                                                            continue;
                                                        }
                                                        try
                                                        {
                                                            // Checks the mapping row's member label against
                                                            // "Total" with a threshold of 100; an exception from
                                                            // one mapping row skips that row.
                                                            int matchCnt = CheckMatchingByWordInSequence("Total", rowdimmember["Member_Label"].ToString(), 100.00);
                                                            if (matchCnt > 0)
                                                            {
                                                                isValid = true;
                                                                break;
                                                            }
                                                        }
                                                        catch
                                                        {
                                                        }
                                                    }
                                                }

                                            }
                                        }

                                    }
                                }
                            }
                        }
                    }
                }
            }
            else if ((!ExecutionController.dataStructure.AutoTaggingFUNDocumentUsed) && ExecutionController.dataStructure.LinkExcelFilePathList.Exists(item => item.IsActive == true))
            {
                // Without an auto tagging document the name comes from the first FUN document,
                // while column names below still come from SelectedFUNDocument.
                string currentDocName = ExecutionController.WDataSet.FUNDocument[0].PatternName;
                try
                {
                    currentDocName = Regex.Replace(currentDocName, @"[^a-zA-Z0-9 ]", "");
                }
                catch (Exception) { }
                // Here every active file is set up first and isValid is never reset between files,
                // so the row walk below runs once if any file's setup succeeded.
                foreach (var excel in ExecutionController.dataStructure.LinkExcelFilePathList.FindAll(a => a.IsActive == true))
                {
                    if (ExportToExcelFromView.CreateLinkTable(excel.ExcelFilePathValue))
                    {
                        // Map table with Template
                        if (ExportToExcelFromView.MapTableWithTemplateForLink(excel.ExcelFilePathValue))
                        {
                            // Set mapping column with table
                            if (ExportToExcelFromView.SetMappingColumnListForLink(excel.ExcelFilePathValue))
                            {
                                isValid = true;
                            }
                        }
                    }
                }

                if (isValid)
                {
                    isValid = false;
                    // From here the walk matches the first branch, but resolves members with
                    // CheckMatchingByWordWithoutSequence instead of the in-sequence check.
                    var uniqueValues = ExecutionController.dtLinkExcelData.AsEnumerable().Select(r => r.Field<string>("FilingIndicator")).Distinct().ToList();
                    foreach (string linkdoc in uniqueValues)
                    {
                        if (linkdoc == null || linkdoc.ToLower().Trim() != currentDocName.ToLower().Trim()) continue;

                        DataRow[] rows = ExecutionController.dtLinkExcelData.Select(ExecutionController.dataStructure.SelectedFUNDocument.LabelColumnName + " = '" + EscapeFilterValue(linkdoc) + "'");
                        if (rows != null && rows.Length > 0)
                        {
                            DataRow[] dmlist = ExecutionController.dtLinkExcelData.Select("ExcelReportType = 'DimensionalParentLabelMaster" + EscapeFilterValue(linkdoc) + "' or ExcelReportType = 'DimensionalChildLabelMaster" + EscapeFilterValue(linkdoc) + "'");
                            foreach (DataRow row in rows)
                            {
                                DataRow linkrow = ExecutionController.dtLinkExcelData.Select(ExecutionController.dataStructure.SelectedFUNDocument.LabelColumnName + " = '" + EscapeFilterValue(linkdoc) + "' and ExcelRangeValue = '" + EscapeFilterValue(Convert.ToString(row["ExcelRangeValue"])) + "'").FirstOrDefault();
                                if (linkrow != null && dmlist != null && dmlist.Length > 0)
                                {
                                    foreach (DataRow dr in dmlist)
                                    {
                                        int matchCount = CheckMatchingByWordWithoutSequence(row["MemberItemValue"].ToString().ToLower(), dr["Label"].ToString().ToLower(), 1.0);
                                        if (matchCount > 0)
                                        {
                                            isValid = true;
                                            break;
                                        }
                                    }

                                    isValid = true;
                                    if (isValid)
                                    {
                                        isValid = false;
                                        // Defaults to the row's member value; the first dimension
                                        // label matching it without regard to word order,
                                        // threshold 1.0, replaces it.
                                        string highestRange = row["MemberItemValue"].ToString();
                                        foreach (DataRow drinner in dmlist)
                                        {
                                            int matchCount = CheckMatchingByWordWithoutSequence(row["MemberItemValue"].ToString().ToLower(), drinner["Label"].ToString().ToLower(), 1.0);
                                            if (matchCount > 0)
                                            {
                                                highestRange = drinner["Label"].ToString();
                                                isValid = true;
                                                break;
                                            }
                                        }
                                        if (isValid)
                                        {
                                            isValid = false;
                                            string communicationSubjectMemberValue = linkrow["CommunicationSubject2"].ToString() + "/" + highestRange;
                                            // Looks up "CommunicationSubject2/member" in the
                                            // member label mapping with quotes escaped; a hit sets
                                            // isValid.
                                            DataRow[] dimDetails = ExecutionController.WDataSet.FUNMemberLabelMapping.Select("Communication_Subject = '" + EscapeFilterValue(communicationSubjectMemberValue) + "'");
                                            if (dimDetails != null && dimDetails.Length > 0)
                                            {
                                                isValid = true;
                                            }
                                        }
                                        if (!isValid)
                                        {
                                            // Same Total fallback as the first branch: only for
                                            // members that are "total" or blank, scanning mapping
                                            // subjects ending in "/Total".
                                            if (row["MemberItemValue"].ToString().ToLower() == "total" || row["MemberItemValue"].ToString().Trim() == "")
                                            {
                                                foreach (DataRow rowdimmember in ExecutionController.WDataSet.FUNMemberLabelMapping.Select("Communication_Subject like '%/Total'"))
                                                {
                                                    string[] objcommsub = rowdimmember["Communication_Subject"].ToString().Split('/');
                                                    if (!objcommsub[0].Equals(linkrow["CommunicationSubject2"].ToString()))
                                                        continue;

                                                    try
                                                    {
                                                        int matchCnt = CheckMatchingByWordInSequence("Total", rowdimmember["Member_Label"].ToString(), 100.00);
                                                        if (matchCnt > 0)
                                                        {
                                                            isValid = true;
                                                            break;
                                                        }
                                                    }
                                                    catch
                                                    {

                                                    }
                                                }
                                            }

                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns true only for the "1 - Interactive Tagging" entry point with mandatory tagging
        /// when a required tagging file path is blank or has the wrong extension; otherwise false.
        /// </summary>
        public bool GetTaggingMandatoryCheck()
        {
            // The entry point must equal this text exactly, including case and spacing.
            if (ExecutionController.dataStructure.selectedTaggingEntryPoint != "1 - Interactive Tagging")
            {
                return false;
            }
            if (!ExecutionController.dataStructure.IsTaggingMandatory)
            {
                return false;
            }
            // For HTML formatted input the HTML path must end in ".htm" ignoring case;
            // "report.html" does not, so it returns true.
            if (ExecutionController.dataStructure.IsHTMLFormated)
            {
                if (string.IsNullOrWhiteSpace(ExecutionController.dataStructure.HTMLTaggingFilePath) || ExecutionController.dataStructure.HTMLTaggingFilePath.ToLower().EndsWith(".htm") == false)
                {
                    return true;
                }
            }
            // Checked even when the HTML path is valid, so an HTML run also needs a tagging path
            // ending in ".xbrl".
            if (string.IsNullOrWhiteSpace(ExecutionController.dataStructure.TaggingFilePath) || ExecutionController.dataStructure.TaggingFilePath.ToLower().EndsWith(".xbrl") == false)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// CheckRulesByWord
        /// </summary>
        /// <param name="label"></param>
        /// <param name="doclabel"></param>
        /// <returns></returns>
        public bool CheckRulesByWord(string label, string doclabel)
        {
            // Same cleanup and list building as the pooled scorer, but with no try block, so a
            // null label or doclabel throws to the caller.
            if (!string.IsNullOrEmpty(label))
            {
                label = Regex.Replace(label, @"[\(\)\.]+", string.Empty);
            }
            List<string> savedLabelList = new List<string>();
            int flagMatchCount = 0;
            // Words of the cleaned label, split on single spaces.
            string[] strArray = label.Split(new char[] { ' ' });
            foreach (FUNDocumentPattern pattern in ExecutionController.dataStructure.FUNDocumentPatterns)
            {
                if (pattern.LabelPatterns != null && pattern.LabelPatterns.Count > 0)
                {
                    foreach (LabelPatterns current in pattern.LabelPatterns)
                    {
                        if (!string.IsNullOrEmpty(current.LabelPattern))
                        {
                            char[] chArray2 = new char[] { ',' };
                            foreach (string str in current.LabelPattern.Split(chArray2))
                            {
                                if (!string.IsNullOrEmpty(str))
                                {
                                    // A trimmed piece containing doclabel is kept; otherwise the
                                    // whole pattern is kept if doclabel contains it.
                                    if (str.Trim().ToLower().Contains(doclabel.ToLower().Trim()))
                                    {
                                        savedLabelList.Add(str.Trim());
                                    }
                                    else if (doclabel.ToLower().Trim().Contains(current.LabelPattern.ToLower().Trim()))
                                    {
                                        savedLabelList.Add(current.LabelPattern);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Counts words matching exactly or by the bounded substring test; every word is
            // visited.
            Array.Exists(strArray, word =>
            {
                if (savedLabelList.Contains(word))
                {
                    flagMatchCount++;
                }
                else if (savedLabelList.Exists(labelByIndexOf =>
                    (labelByIndexOf.ToLower().IndexOf(word.ToLower()) >= 0 || word.ToLower().IndexOf(labelByIndexOf.ToLower()) >= 0)
                    && labelByIndexOf.Length > 0 && word.Length > 0
                    && labelByIndexOf.Length - word.Length <= iFile.iFileCustom.Classes.DataStructure.IgnoreCharacterDifferenceOf
                    && word.Length - labelByIndexOf.Length <= iFile.iFileCustom.Classes.DataStructure.IgnoreCharacterDifferenceOf))
                {
                    flagMatchCount++;
                }
                return false;
            });
            // Requires the matched word count to equal the list size exactly: 2 words over 2
            // entries passes, 3 over 2 fails. When no piece relates to doclabel, both are 0 and
            // the result is true.
            if (savedLabelList.Count == flagMatchCount)
            {
                return true;
            }
            return false;
        }
    }
}
