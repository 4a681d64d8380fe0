/*
 * Supports auto tagging of dimension data in three ways: it checks that domain members appear
 * among an item's auto tags, writes a tag value into a placeholder cell on the worksheet, and
 * finds a primary element that appears twice in a placeholder. The cell write shares the class
 * member overWriteData. While that member is unset, the first write over existing data asks the
 * user once, and the answer then governs every later write. The caller passes in rngUpdatedList,
 * which collects the cells written, so a cell already in it is not written again.
 * LayoutDetails.IsPlaceholderVertical decides whether a placeholder's rows or its columns are
 * addressed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using iFile.iFileCore.Classes;
using iFile.iFileCustom.Classes;
using Microsoft.Office.Interop.Excel;

namespace iFile.iFileCustom.Utility
{
    public partial class ActionAutoTag
    {
        #region "Private Methods"

        /// <summary>
        /// Selects error highlight color for domain member tags, that are auto Tagged.
        /// </summary>
        /// <param name="item"></param>
        private void SetHighlightColorForDomainmember(DimensionDataAutoTag item)
        {
            // Find returns the first highlighted domain member, or null when none is highlighted.
            DomainMemberAutoTag autoTag = item.DomainMembers.Find(
                delegate(DomainMemberAutoTag dmAuto)
                {
                              return dmAuto.Highlighted;
                });
        }

        /// <summary>
        /// Gets the domain value & if domain member not found then sets the flag as false
        /// </summary>
        private string GetDomainValAndCheck(List<DomainElement> domEleList, DimensionDataAutoTag item,
            ref bool flagFoundDomain)
        {
            // Nothing is appended to this builder, so the returned string is empty.
            var domainTags = new StringBuilder();
            foreach (DomainElement domEle in domEleList)
            {
                // A domain element counts as used when its href equals the DomainMemberTag of any
                // auto-tagged member of the item.
                bool isDomUsedInUtr = item.DomainMembers.Exists(
                    delegate(DomainMemberAutoTag dmAuto) { return getDomEleValue(domEle).Equals(dmAuto.DomainMemberTag); });
                if (!isDomUsedInUtr)
                {
                    // The flag is only ever cleared here, never set to true, so the caller's
                    // starting value survives when every element is found.
                    flagFoundDomain = false;
                }
            }
            return domainTags.ToString();
        }

        /// <summary>
        /// The tag of a domain member, as the auto tagging writes it: the member's href.
        /// </summary>
        private string getDomEleValue(DomainElement domEle)
        {
            return domEle.DomHref;
        }

        /// <summary>
        /// Checks if the data already exists and accordingly modifies data for target
        /// </summary>
        private void CheckDataExistAndUpdateValueForTarget(List<Range> rngUpdatedList,
            Placeholder plcHld, Range Target, Worksheet ws, LayoutDetails lytMaster, string value)
        {
            try
            {
                // The first branch needs a vertical placeholder and an overWriteData that is null
                // or true. Any other non-null placeholder, including a vertical one once
                // overWriteData is false, falls to the second branch.
                if (plcHld != null && lytMaster.IsPlaceholderVertical(plcHld) && overWriteData != false)
                {
                    // For a vertical placeholder the cell is the placeholder's start column on the
                    // target's row, for example "C" and row 7 give "C7". Locked cells are never
                    // written.
                    bool isLocked = (bool)ws.Range[plcHld.StartCol + Target.Row].Locked;
                    if (!isLocked)
                    {
                        // Duplicates are matched by comparing the address of the written cell.
                        // A target already in the list is skipped.
                        if (rngUpdatedList.Exists(
                            delegate(Range rng) { return rng.get_Address().Equals(ws.Range[(plcHld.StartCol + Target.Row)].get_Address()); }))
                        { }
                        else
                        {
                            // The prompt is shown only while overWriteData is unset and the cell
                            // already holds data. The answer is stored, so later calls skip the
                            // prompt.
                            if (!overWriteData.HasValue &&
                                CheckIfDataExists(ws, lytMaster, ws.Range[(plcHld.StartCol + Target.Row)], plcHld))
                            {
                                // Yes sets overWriteData to true. Any other answer sets it to
                                // false, because it was unset on entry to this block.
                                if (MsgBox.Show(MessageResource.BP02_03_EM07, MessageBoxIcon.Question) ==
                                    DialogResult.Yes)
                                    overWriteData = true;
                                else if (!overWriteData.HasValue)
                                    overWriteData = false;
                            }

                            // Writing goes ahead when no answer has been given, which means no
                            // existing data was found, or when the user chose to overwrite. The
                            // cell is recorded before its value is set.
                            if (!overWriteData.HasValue || overWriteData.Value)
                            {
                                rngUpdatedList.Add(ws.Range[(plcHld.StartCol + Target.Row)]);
                                ws.Range[(plcHld.StartCol + Target.Row)].Value2 = value;
                            }
                        }
                    }
                }
                // because data row has already been inserted
                else if (!(plcHld == null))
                {
                    // For this branch the cell is the column text that Chr gives for the target's
                    // column, joined with the placeholder's start row.
                    var isLocked =
                        (bool) ws.Range[ExtensionMethods.Chr(Target.Column) + plcHld.StartRow].Locked;
                    if (!isLocked)
                    {
                        // Cells are matched by address, so a cell that was already written earlier
                        // in this auto tagging run is skipped.
                        if (rngUpdatedList.Exists(
                            delegate(Range rng) { return rng.get_Address().Equals(ws.Range[ExtensionMethods.Chr(Target.Column) + plcHld.StartRow].get_Address()); }))
                        {
                            // dont do anything since this data has already been auto tagged
                        }
                        else
                        {
                            // only the first time alone this check should happen
                            if (!overWriteData.HasValue &&
                                CheckIfDataExists(ws, lytMaster,
                                    ws.Range[ExtensionMethods.Chr(Target.Column) + plcHld.StartRow], plcHld))
                            {
                                if (MsgBox.Show(MessageResource.BP02_03_EM07, MessageBoxIcon.Question) ==
                                    DialogResult.Yes)
                                    overWriteData = true;
                                else if (!overWriteData.HasValue)
                                    overWriteData = false;
                            }

                            // This is the same write rule as the vertical branch: write when unset
                            // or when overwrite was confirmed.
                            if (!overWriteData.HasValue || overWriteData.Value)
                            {
                                rngUpdatedList.Add(
                                    ws.Range[ExtensionMethods.Chr(Target.Column) + plcHld.StartRow]);
                                ws.Range[ExtensionMethods.Chr(Target.Column) + plcHld.StartRow].Value2 = value;
                            }
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Checks if the primary element is a duplicate element in the layout
        /// </summary>
        private bool Check4DuplicateElementsInLayout(string primaryTagCellVal, Placeholder primaryPlaceHld,
            Worksheet ws, LayoutDetails lytTemp)
        {
            // This list only ever holds the one element id that matches primaryTagCellVal, the
            // first time it is seen.
            var primaryElIdArray = new List<string>();
            bool flagDuplicateElmntFound = false;

            // A null placeholder skips both scans, so the result is false.
            if (primaryPlaceHld != null && lytTemp.IsPlaceholderVertical(primaryPlaceHld))
            {
                // The vertical scan reads every row from StartRow to EndRow in the placeholder's
                // start column.
                for (int iCnt = primaryPlaceHld.StartRow; iCnt <= primaryPlaceHld.EndRow; iCnt++)
                {
                    PrimaryElement primaryEl = GetPlaceholderValue.GetPrimaryElementForCell(primaryPlaceHld.StartCol,
                        iCnt, ref ws, ref lytTemp, primaryPlaceHld, true);
                    // compare to get matching cells
                    if (!primaryElIdArray.Contains(primaryEl.ElHref.ElementId()) &&
                        primaryTagCellVal.Equals(primaryEl.ElHref.ElementId()))
                    {
                        // The first match is recorded. For example, with ids A, B, A and a tag of
                        // A, the first A is added, B is ignored, and the second A reaches the
                        // duplicate branch.
                        primaryElIdArray.Add(primaryEl.ElHref.ElementId());
                    }
                        // a second matching cell found
                    else if (primaryTagCellVal.Equals(primaryEl.ElHref.ElementId()))
                    {
                        // A second cell carrying the same element id is a duplicate, and the scan
                        // stops there.
                        flagDuplicateElmntFound = true;
                        break;
                    }
                }
            }
            else if (primaryPlaceHld != null && !lytTemp.IsPlaceholderVertical(primaryPlaceHld))
            {
                // The horizontal scan steps through the numeric column values that Asc gives, from
                // StartCol to EndCol, and turns each back into column text with Chr on the start
                // row.
                for (int iCnt = primaryPlaceHld.StartCol.Asc();
                    iCnt <= primaryPlaceHld.EndCol.Asc();
                    iCnt++)
                {
                    PrimaryElement primaryEl = GetPlaceholderValue.GetPrimaryElementForCell(iCnt.Chr(),
                        primaryPlaceHld.StartRow, ref ws, ref lytTemp, primaryPlaceHld, true);
                    // compare to get matching cells
                    if (!primaryElIdArray.Contains(primaryEl.ElHref.ElementId()) &&
                        primaryTagCellVal.Equals(primaryEl.ElHref.ElementId()))
                    {
                        primaryElIdArray.Add(primaryEl.ElHref.ElementId());
                    }
                        // a second matching cell found
                    else if (primaryTagCellVal.Equals(primaryEl.ElHref.ElementId()))
                    {
                        flagDuplicateElmntFound = true;
                        break;
                    }
                }
            }

            return flagDuplicateElmntFound;
        }

        #endregion
    }
}
