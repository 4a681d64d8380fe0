/*
 * Resolves spreadsheet line-item labels to aggregation tags from the company rule set, collects
 * the note numbers behind each tag, and finds the sheet layouts that carry a given tag. All
 * lookups read shared static state: the rules in DataStructure.CompanyRuleMasterObject, the rows
 * of DataStructure.AutoMapResultTable and the current UserConfig.Instance.CompanyName. Label
 * lookups use the rules of the first company with that exact name and use global companies only
 * when no company has the name. AutoTag loads the rules before tagging, and
 * UpdateTableWithAggregatedRulesNoDimension then walks the auto-map rows using GetClearText,
 * GetAggregatedRuleTagForLabelIfNotDuplicate and GetAggregatedNotes.
 */
using iFile.iFileCore.Classes;
using iFile.iFileCustom.Classes;
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using TXTextControl;
using static iFile.iFileCore.Classes.ExtensionMethods;
using System.Windows.Forms;
using TableCell = TXTextControl.TableCell;

namespace iFile.iFileCustom.Utility
{
    public partial class ActionAutoTag
    {
        /// <summary>
        /// Gets the aggregation rule from the list whose tag is same to provided tag
        /// </summary>
        private AggregationRule CheckAndGetCompanyRulesForAggregation(string tag, List<AggregationRule> list)
        {
            // Matching is an exact, case-sensitive equality on ElementName, and the first matching
            // rule wins. A null list, an empty list or an empty tag gives null, and rules with an
            // empty ElementName never match.
            AggregationRule compMaster = list != null && list.Count > 0 && !string.IsNullOrEmpty(tag) ? list.Find(x => !string.IsNullOrEmpty(x.ElementName) && x.ElementName.Equals(tag)) : null;
            return compMaster;

        }
        /// <summary>
        /// The callback is wrapped in a new ProgressPollingCheck4Autotagging only when one is
        /// given, so a null argument leaves any earlier ProgressPolling in place.
        /// </summary>
        public void AutoTag(ProgressPollingCheck4Autotagging functDel, List<TableCell> selectedTable, bool isNotesColExist)
        {
            try
            {
                if (functDel != null)
                    ProgressPolling = new ProgressPollingCheck4Autotagging(functDel);

         
                // Rules have to be loaded before RunRulesForNonDimensional reads them.
                CommonUtil.LoadRules();

                RunRulesForNonDimensional(selectedTable, isNotesColExist);
                // This runs after tagging, so it sees the tags that were just applied.
                RemoveTagsNotFoundAndDuplicateTags(isNotesColExist);
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }
        
        /// <summary>
        /// Turns off screen updating and makes the user label and serial-to-note columns visible.
        /// It then walks the auto-map rows, considering only untagged rows whose cleaned line item
        /// resolves to exactly one aggregation tag, and handles each such tag once. The finally
        /// block restores column visibility and screen updating even after an exception.
        /// </summary>
        internal bool UpdateTableWithAggregatedRulesNoDimension(bool isNotesColExist , SheetEditorBL sheetBL, SheetDetails sheetDt, Worksheet ws, bool isOverwriteDragDrop, bool isNotes)
        {
            bool dataInserted = false;
            ws.Application.ScreenUpdating = false;
            UserLabelsBL ulbl = new UserLabelsBL();
            SerialToNotesBL stnbl = new SerialToNotesBL();
            // Each flag is set when the matching Show call returns false, and then the finally
            // block skips hiding that column. When the call returns true, sheetDt is refreshed and
            // the column is hidden again at the end.
            bool flkHideN = false;
            bool dockHideN = false;
            //Get all data in auto map result table after doing auto tagging
            try
            {
                List<string> tagInput = new List<string>();

                List<Dictionary<int, AggregateFootnote>> lstAggregateFootnoteResult = new List<Dictionary<int, AggregateFootnote>>();

                // Failures while showing the columns are swallowed so the row walk still runs.
                // Flags that were never set leave the hide calls in finally active.
                try
                {
                    bool flagIsVisible = ulbl.ShowUserLabel(ws, true);

                    if (!flagIsVisible)
                        flkHideN = true;
                    else
                        sheetDt = sheetBL.GetSheetDetails(ws.Name, true, true);//If user switch on flag then need to refeshed sheet Details

                    flagIsVisible = stnbl.ShowSerialToNote(ws, true);

                    if (!flagIsVisible)
                        dockHideN = true;
                    else
                        sheetDt = sheetBL.GetSheetDetails(ws.Name, true, true);//If user switch on flag then need to refeshed sheet Details

                }
                catch { }

                // Without an active aggregation rule set or an auto-map table nothing is scanned,
                // but the finally block still restores the sheet.
                if (DataStructure.CompanyRuleMasterObject != null && DataStructure.CompanyRuleMasterObject.IsAggregationRuleActive && DataStructure.AutoMapResultTable != null)
                {


                    LayoutEditorBL lytEdtBL = new LayoutEditorBL();

                    foreach (DataRow dr in DataStructure.AutoMapResultTable.Rows)
                    {
                        if (!string.IsNullOrEmpty(Convert.ToString(dr["LineItems"])))
                        {

                            string notesItem = string.Empty;
                            string lineItem = Convert.ToString(dr["LineItems"]);

                            if (!string.IsNullOrEmpty(Convert.ToString(dr["Tags"])))//Need to handle tages originally provided ...and should not take for aggregation
                                continue;


                            lineItem = GetClearText(lineItem);
                            // The lookup returns empty when the label maps to no tag or to
                            // several, so ambiguous labels are passed over here. The same lookup
                            // is repeated on the next line to get the tag.
                            if (!string.IsNullOrEmpty(GetAggregatedRuleTagForLabelIfNotDuplicate(lineItem)) && DataStructure.CompanyRuleMasterObject != null && DataStructure.CompanyRuleMasterObject.CompanyMaster != null && DataStructure.CompanyRuleMasterObject.CompanyMaster.Count > 0)
                            {

                                CompanyMaster compMst = null;
                                string tag = GetAggregatedRuleTagForLabelIfNotDuplicate(lineItem);

                                if (isNotes)
                                {
                                    // Note numbers are gathered from every row whose label belongs
                                    // to this tag, not just the current row.
                                    notesItem = GetAggregatedNotes(isNotes, tag);
                                }

                                // Only the first row that resolves to a tag is handled. For
                                // example, two rows both resolving to "Revenue" give one entry in
                                // tagInput.
                                if (!tagInput.Exists(x => x.Equals(tag)))//ignore duplicate tags
                                {
                                    tagInput.Add(tag);
                                    // The company is matched by exact equality with the configured
                                    // company name.
                                    compMst = DataStructure.CompanyRuleMasterObject.CompanyMaster.Find(x => x.CompanyName.Equals(UserConfig.Instance.CompanyName));

                                    if (compMst != null)
                                    {
                                        if (compMst.AggregationRules != null)
                                        {
                                            compMst.AggregationRules.Exists(x => x.ElementName.Equals(tag));
                                        }
                                    }
                                    else
                                    {
                                        DataStructure.CompanyRuleMasterObject.CompanyMaster.Find(x => x.IsGlobalCompany);
                                    }


                                }
                            }
                        }
                    }

                }
            }
            catch { }
            finally
            {
                // These calls undo the Show calls above, and they run whether the body finished or
                // threw.
                if (!flkHideN && ws != null)
                    ulbl.HideUserLabel(ws, true);

                if (!dockHideN && ws != null)
                    stnbl.HideSerialToNote(ws, true);

                if (ws != null)
                    ws.Application.ScreenUpdating = true;

                // Clearing ws affects only this method's copy of the reference, not the caller's
                // variable.
                ws = null;
            }
            return dataInserted;
        }

      

        /// <summary>
        /// Scans every auto-map row. For each row whose cleaned label is one of the tag's labels
        /// for the current company, its NotesNumber is appended, separated by commas. Later empty
        /// numbers are skipped. Because an empty first number leaves the builder empty, the next
        /// number is treated as the first. For example, the numbers "", "5", "7" give "5,7".
        /// </summary>
        private string GetAggregatedNotes(bool isNotes, string tag)
        {
            StringBuilder notesItem = new StringBuilder();

            if (!string.IsNullOrEmpty(tag))
            {
                //Insert Aggregated Notes here
                foreach (DataRow drInner in DataStructure.AutoMapResultTable.Rows)
                {
                    if (!string.IsNullOrEmpty(Convert.ToString(drInner["LineItems"])))
                    {

                        string lineItem = Convert.ToString(drInner["LineItems"]);
                        string notesItem1 = string.Empty;

                        lineItem = GetClearText(lineItem);

                        if (CheckAggregatedRuleLabelExist(lineItem, tag))
                        {
                            if (string.IsNullOrEmpty(notesItem.ToString()))
                            {

                                notesItem.Append(Convert.ToString(drInner["NotesNumber"]));
                            }
                            else
                            {
                                if (!string.IsNullOrEmpty(Convert.ToString(drInner["NotesNumber"])))
                                {

                                    notesItem.Append(",");
                                    notesItem.Append(Convert.ToString(drInner["NotesNumber"]));
                                }
                            }

                        }

                    }
                }

            }
            string notesItemText = notesItem.ToString();
            return notesItemText;
        }

        private bool CheckAggregatedRuleLabelExist(string lineItem, string tag)
        {
            // Only the rules of a company whose name equals the configured company name are
            // consulted, not global ones. An empty lineItem gives false without touching the rule
            // set. A non-empty one needs CompanyRuleMasterObject and its CompanyMaster list to be
            // non-null.
            bool lineItemExists = !string.IsNullOrEmpty(lineItem) ? DataStructure.CompanyRuleMasterObject.CompanyMaster.Exists(x=>x.CompanyName.Equals(UserConfig.Instance.CompanyName) && x.AggregationRules != null && x.AggregationRules.Exists(y=>(y.ElementName.Equals(tag) && y.AggregationLabels != null && y.AggregationLabels.Exists(z => !string.IsNullOrEmpty(z.Value) && z.Value.Equals(lineItem))))) : false;

            return lineItemExists;
        }

        /// <summary>
        /// Returns each layout, at most once, whose primary row-header placeholder ("#PRIM#") has a
        /// header cell that equals the tag after stripping. Layouts without that placeholder are
        /// ignored, and a null or empty sheetDt gives an empty list.
        /// </summary>
        public List<LayoutDetails> GetLayoutDetailForTag(SheetDetails sheetDt, Worksheet ws, string tag)
        {
            List<LayoutDetails> layout = new List<LayoutDetails>();

            if (sheetDt != null && sheetDt.Layouts.Count > 0)
            {
                Placeholder rowHeader = null;
                string parentTag = string.Empty, startCol = string.Empty, endCol = string.Empty;
                foreach (LayoutDetails obj in sheetDt.Layouts)
                {
                    rowHeader = null;

                    foreach (Placeholder placeH in obj.Placeholders)
                    {
                        if (placeH.PlaceholderId == "#PRIM#")
                        {
                            rowHeader = placeH;
                            break;
                        }
                    }

                   

                    // A single-column header is read as a vertical run. The tags are taken from
                    // column A for rows StartRow up to EndRow, not including EndRow. For example,
                    // StartRow 5 and EndRow 8 read A5, A6 and A7.
                    if (rowHeader != null && rowHeader.StartCol == rowHeader.EndCol)
                    {
                        //Checkingn from start to end
                        for (int i = rowHeader.StartRow, j = 0; i < rowHeader.EndRow; i++, j++)
                        {
                            parentTag = Convert.ToString(Convert.ToString(ws.Range["A" + i].Value2));
                            startCol = Convert.ToString(Convert.ToString(ws.Range[rowHeader.StartCol + i].Value2));

                            //Checking which parents has provided tags(which we are looking for only ,not all tags are in parent tag)
                            if (!string.IsNullOrEmpty(parentTag))
                            {
                                CommonUtil.SplitHashAndRemoveAtTheRate(ref parentTag);
                            }

                            // The comparison is case-sensitive and runs on the stripped cell text.
                            // An empty cell only matches an empty tag.
                            if (tag.Equals(parentTag))
                            {
                                if (!layout.Contains(obj))
                                {
                                    layout.Add(obj);
                                }
                            }

                        }
                    }
                    else if (rowHeader != null)//Checking how many column is layout and after that row
                    {
                        // Otherwise tags are read across the columns from StartCol up to, but not
                        // including, EndCol, taken from the row three above the layout's StartRow.
                        // ExtensionMethods.Asc and Chr map column names to numbers and back.
                        for (int i = ExtensionMethods.Asc(rowHeader.StartCol), j = 0; i < ExtensionMethods.Asc(rowHeader.EndCol); i++, j++)
                        {
                            // For example, StartCol "B", EndCol "E" and a layout StartRow of 10
                            // read B7, C7 and D7.
                            parentTag = Convert.ToString(Convert.ToString(ws.Range[ExtensionMethods.Chr(i) + (obj.StartRow - 3)].Value2));

                            startCol = Convert.ToString(Convert.ToString(ws.Range[ExtensionMethods.Chr(i) + rowHeader.StartRow].Value2));

                            //Checking which parents has provided tags(which we are looking for only ,not all tags are in parent tag)
                            if (!string.IsNullOrEmpty(parentTag))
                            {
                                CommonUtil.SplitHashAndRemoveAtTheRate(ref parentTag);
                            }

                            if (tag.Equals(parentTag))
                            {
                                if (!layout.Contains(obj))
                                {
                                    layout.Add(obj);
                                }
                            }

                        }
                    }

                }
            }
            return layout;
        }

        private Dictionary<int, AggregateFootnote> GetMatchedLabelAndAutoSum(List<AggregationLabel> list, string tag, DataRow drParent, bool isNotesColExist)
        {
            AggregateFootnote aggrDradropObject = new AggregateFootnote();
            Dictionary<int, AggregateFootnote> aggregateFootnoteResult = new Dictionary<int, AggregateFootnote>();

            foreach (DataRow dr in DataStructure.AutoMapResultTable.Rows)//Getting automap result table
            {
                list.Find(x => !string.IsNullOrEmpty(x.Value) && Convert.ToString(dr["LineItems"]).Equals(x.Value));
            }

            // An empty result is turned into null, so callers test for null rather than for a
            // count.
            if (aggregateFootnoteResult == null || aggregateFootnoteResult.Count == 0)
            {
                aggregateFootnoteResult = null;
            }
            return aggregateFootnoteResult;
        }

        /// <summary>
        /// Exists stops at the first company whose name equals the configured name, whether or not
        /// its rules match the label. Global companies are searched only when no company has that
        /// name. That lambda always returns false, so every global company is visited and the last
        /// one that matches sets the tag.
        /// </summary>
        private string GetAggregatedRuleTagForLabel(string lineItem)
        {
            string tag = string.Empty;
            if (!string.IsNullOrEmpty(lineItem) &&  DataStructure.CompanyRuleMasterObject != null)
            {
                if (!DataStructure.CompanyRuleMasterObject.CompanyMaster.Exists(x =>
                {
                    if (!x.CompanyName.Equals(UserConfig.Instance.CompanyName))
                        return false;
                    if (x.AggregationRules != null && x.AggregationRules.Exists(y => y.AggregationLabels != null && y.AggregationLabels.Exists(z => !string.IsNullOrEmpty(z.Value) && z.Value.Equals(lineItem))))
                        tag = x.AggregationRules[0].ElementName;
                    return true;
                }))
                {
                    DataStructure.CompanyRuleMasterObject.CompanyMaster.Exists(x =>
                    {
                        if (x.IsGlobalCompany && x.AggregationRules != null && x.AggregationRules.Exists(y => y.AggregationLabels != null && y.AggregationLabels.Exists(z => !string.IsNullOrEmpty(z.Value) && z.Value.Equals(lineItem))))
                            tag = x.AggregationRules[0].ElementName;
                        return false;
                    });
                }

            }
            return tag;
        }

        /// <summary>
        /// Works like GetAggregatedRuleTagForLabel, but it cleans both the line item and each label
        /// value, and it collects candidate tags instead of overwriting one. The named-company
        /// branch stops at the first name match and adds at most one tag. Several tags can only
        /// come from more than one global company matching.
        /// </summary>
        private string GetAggregatedRuleTagForLabelIfNotDuplicate(string lineItem)
        {
            List<string> tags = new List<string>();


            string tag = string.Empty;
            lineItem = GetClearText(lineItem);//Cleaning useless text
            if (!string.IsNullOrEmpty(lineItem) && DataStructure.CompanyRuleMasterObject != null)
            {
                if (!DataStructure.CompanyRuleMasterObject.CompanyMaster.Exists(x =>
                {
                    if (!x.CompanyName.Equals(UserConfig.Instance.CompanyName))
                        return false;
                    if (x.AggregationRules != null && x.AggregationRules.Exists(y => y.AggregationLabels != null && y.AggregationLabels.Exists(z => !string.IsNullOrEmpty(z.Value) && GetClearText(z.Value).Equals(lineItem))))
                    {
                        // Empty element names are left out, so they never count toward the
                        // single-tag rule below.
                        if (!string.IsNullOrEmpty(x.AggregationRules[0].ElementName)) tags.Add(x.AggregationRules[0].ElementName);
                    }
                    return true;
                }))
                {
                    DataStructure.CompanyRuleMasterObject.CompanyMaster.Exists(x =>
                    {
                        if (x.IsGlobalCompany && x.AggregationRules != null && x.AggregationRules.Exists(y => y.AggregationLabels != null && y.AggregationLabels.Exists(z => !string.IsNullOrEmpty(z.Value) && GetClearText(z.Value).Equals(lineItem))))
                        {
                            if (!string.IsNullOrEmpty(x.AggregationRules[0].ElementName)) tags.Add(x.AggregationRules[0].ElementName);
                        }
                        return false;
                    });
                }
            }

            // Exactly one candidate is required. For example, ["Revenue"] gives "Revenue", while
            // ["Revenue", "Revenue"] from two global companies or ["Revenue", "Sales"] gives an
            // empty string, and no candidates also gives an empty string.
            if (tags.Count > 1 || tags.Count == 0)
            {
                tag = string.Empty;
            }
            else
            {
                tag = tags[0];
            }
            return tag;
        }
    }
}
