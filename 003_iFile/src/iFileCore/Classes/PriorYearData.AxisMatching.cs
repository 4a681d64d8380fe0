/*
 * Matches prior-year instance facts against the layout of an Excel worksheet. GetAxis gathers
 * dimension identifiers from three places: the #DOM# placeholder cells, the top domain row across
 * the table and the left domain column down the table. It leaves out the restated and company
 * domains. GetMatchedEles uses such a list to keep only the instance elements whose contexts use
 * no other real axis, with an extra rule for typed axes. isDateMatchVer tests a context's period
 * against a start and end date. The methods read the insData instance facts and the txm taxonomy
 * held by the class.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows.Forms;
using System.Data.Common;
using TaxonomyLoader;
using ICSharpCode.SharpZipLib.Zip;
using FilingInformation;

namespace iFile.iFileCore.Classes
{
    partial class PriorYearData
    {
        /// <summary>
        /// Instant contexts are compared on one date, and the row's label decides which date that
        /// is. Duration contexts must match both dates exactly, so a context that only overlaps the
        /// period fails.
        /// </summary>
        private bool isDateMatchVer(Microsoft.Office.Interop.Excel.Worksheet ws, LayoutDetails lyt, InstanceContext insCntx, int row, DateTime startDate, DateTime endDate)
        {
            bool isMatch = false;
            
            if (insCntx.IsInstant)
            {
               // The left primary column of the row holds the label text, and a periodStartLabel
               // role in it marks an opening-balance row.
               string preferredLabel = Convert.ToString(ws.get_Range(lyt.GetLeftPrimaryCol() + row).Value2);
                if (!string.IsNullOrEmpty(preferredLabel)&&preferredLabel.Contains("@http://www.xbrl.org/2003/role/periodStartLabel"))
                {
                    // An opening balance is the instant one day before the period starts, so a
                    // start date of 1 April matches an instant of 31 March.
                    if (insCntx.InstanceDate == startDate.AddDays(-1.0)) { isMatch = true; }
                }
                else
                {
                    // Any other instant row is compared with the period end date.
                    if (insCntx.InstanceDate == endDate) { isMatch = true; }
                }
            }
            else
            {
                if (insCntx.PeriodStartDate == startDate && insCntx.PeriodEndDate == endDate) { isMatch = true; }
            }

            return isMatch;
        }

        /// <summary>
        /// Elements are appended to the caller's mtchEles list rather than replacing it, and
        /// anything already in the list is filtered too. The method returns true when at least one
        /// element survives the filtering.
        /// </summary>
        private bool GetMatchedEles(string eleId, List<string> axisIds, List<InstanceElement> mtchEles, bool IsTypedDef)
        {
            bool doesMatch = false;

            mtchEles.AddRange(insData.insEls.FindAll(delegate(InstanceElement iEl)
            { return iEl.ElementId == eleId; }));

            // typedIds holds the members of axisIds whose taxonomy element has a TypedDomainRef.
            List<string> typedIds = new List<string>();

            foreach (string axisId in axisIds)
            {
                XsdElement xsdEle = this.txm.GetXsdElementById(axisId);
                if (xsdEle.TypedDomainRef != null)
                {
                    typedIds.Add(axisId);
                }
            }
            // The list shrinks while it is walked, so each RemoveAt is followed by i-- so that the
            // next element is not skipped.
            for (int i = 0; i < mtchEles.Count; i++)
            {
                // The element's context is found by matching its contextRef against the context
                // Id.
                InstanceContext insCntx = insData.insCtxs.Find(delegate(InstanceContext currInsCtx)
                {
                    return currInsCtx.Id == mtchEles[i].contextRef;
                });
                bool InTuple = true;
                // An element is rejected when its context has a real axis that is not in axisIds.
                // A context may still use fewer axes than the list: with axisIds {A,B}, a context
                // on A alone passes, but one on A and C fails.
                for (int j = 0; j < insCntx.explicitMembers.Count; j++)
                {
                    ExplicitMember expM = insCntx.explicitMembers[j];
                    if (isValidAxis(expM.DimensionId))
                    {
                        if (!axisIds.Contains(expM.DimensionId))
                        {
                            InTuple = false;
                            break;
                        }
                    }
                }
                if (!InTuple)
                {
                    mtchEles.RemoveAt(i);
                    i--;
                }
                else if (typedIds.Count > 0)
                {
                    // Only the first typed axis found in the context's explicit members decides.
                    // If one is found, the element is kept only when IsTypedDef is true. If none
                    // is found, MatchedAxis stays true and the element is kept.
                    bool MatchedAxis = true;
                    foreach (string typedId in typedIds)
                    {
                        bool isMem = false;
                        for (int j = 0; j < insCntx.explicitMembers.Count; j++)
                        {
                            if (insCntx.explicitMembers[j].DimensionId == typedId)
                            {
                                isMem = true;
                                break;
                            }
                        }
                        if (isMem)
                        {
                            if (IsTypedDef)
                            {
                                MatchedAxis = true;
                            }
                            else
                            {
                                MatchedAxis = false;
                            }
                            break;
                        }
                    }
                    if (!MatchedAxis && i >= 0)
                    {

                        mtchEles.RemoveAt(i);
                        i--;
                    }
                }
            }
            if (mtchEles.Count > 0)
            {
                doesMatch = true;
            }
            return doesMatch;
        }

        /// <summary>
        /// The consolidated and restated dimensions are not counted as real axes, so a context that
        /// carries them can still match an axis list that lacks them.
        /// </summary>
        private bool isValidAxis(string dimensionId)
        {
            return (dimensionId != InstanceContext.ConsolidatedDimensionId && dimensionId != InstanceContext.RestatedDimensionId);
        }

        /// <summary>
        /// Returns the Axis(Domain Members) from the Worksheet. Range to check is based on placholders
        /// </summary>
        /// <param name="ws">The Current Worksheet</param>
        /// <param name="lyt">Layout of the worksheet</param>
        /// <returns>List of strings. Each string is the Domain Member Id</returns>
        private List<string> GetAxis(Microsoft.Office.Interop.Excel.Worksheet ws, LayoutDetails lyt,bool withHyp=false)
        {
            // With withHyp true, entries keep their full text. Otherwise only the text after the
            // last '#' is kept, so "abc#Segment" becomes "Segment". When there is no '#',
            // LastIndexOf gives -1 and the whole string is kept.
            List<string> axisIds = new List<string>();

            {

                #region first check if there are dbs in the table block header

                // A horizontal #DOM# placeholder is read from the left domain column at its start
                // row. Any other is read at its start column in the top domain row.
                List<Placeholder> dbPhlders = lyt.Placeholders.FindAll(delegate(Placeholder phldr)
                { return phldr.PlaceholderId == "#DOM#"; });

                Placeholder primaryPh = lyt.GetPrecedencePlaceholder("#PRIM#");

                string claimedDom = null;
                if (dbPhlders != null && dbPhlders.Count > 0)
                {
                    foreach (Placeholder dbPh in dbPhlders)
                    {
                        claimedDom = null;
                        if (lyt.IsPlaceholderHorizontal(dbPh))
                        {
                            claimedDom = Convert.ToString(ws.get_Range(lyt.GetLeftDomainCol() + dbPh.StartRow).Value2);
                        }
                        else
                        {
                            claimedDom = Convert.ToString(ws.get_Range(dbPh.StartCol + lyt.GetTopDomainRow()).Value2);
                        }
                        if(string.IsNullOrEmpty(claimedDom)){ continue; }
                        // A cell is skipped when its text is a prefix of the restated or company
                        // domain string. Values from placeholders are added without a duplicate
                        // check, unlike in the two scans below.
                        if(CustomDateEditor.GetRestatedDomainString().StartsWith(claimedDom)||GroupCompanyEditor.GetCompanyDomainString().StartsWith(claimedDom)) { continue; }

                        if(withHyp)
                        {
                            axisIds.Add(claimedDom);
                        }
                        else
                        {
                            claimedDom = claimedDom.Substring(claimedDom.LastIndexOf('#') + 1);
                            axisIds.Add(claimedDom);
                        }
                    }
                }

                #endregion
                #region then check the Domain row
                // Asc turns the column letters into numbers and Chr turns them back, so the loop
                // can walk the table's columns along the top domain row.
                for (int colIndx = ExtensionMethods.Asc(lyt.TablePlaceholder.StartCol)
                    ; colIndx <= ExtensionMethods.Asc(lyt.TablePlaceholder.EndCol); colIndx++)
                {
                    claimedDom = null;

                    claimedDom = Convert.ToString(ws.get_Range(ExtensionMethods.Chr(colIndx) + lyt.GetTopDomainRow()).Value2);
                    if (string.IsNullOrEmpty(claimedDom)) { continue; }
                    else
                    {
                        // One cell can hold several domain elements. Each element that is not
                        // empty and is not a restated or company domain adds its dimension once.
                        List<DomainElement> domList = DomainElement.GetDomainList(claimedDom);
                        if (domList == null || domList.Count <= 0) { continue; }
                        foreach (DomainElement domEle in domList)
                        {
                            if (domEle.IsDomainElementEmpty()) { continue; }
                            if (CustomDateEditor.GetRestatedDomainString().StartsWith(DomainElement.GetDomainString(domEle)) || GroupCompanyEditor.GetCompanyDomainString().StartsWith(DomainElement.GetDomainString(domEle))) { continue; }

                            if (withHyp)
                            {
                                // The full form joins the hypercube href, the S_HycDimDom
                                // separator and the dimension href.
                                string axId = domEle.HycHref + DomainElement.S_HycDimDom + domEle.DimHref;
                                if (!axisIds.Contains(axId)) { axisIds.Add(axId); }
                            }
                            else
                            {
                                string axId = domEle.DimHref.Substring(domEle.DimHref.LastIndexOf('#') + 1);
                                if (!axisIds.Contains(axId)) { axisIds.Add(axId); }
                            }
                        }
                    }
                    
                }
                #endregion

                #region else check the Domain Column
                for (int rowIndx = lyt.TablePlaceholder.StartRow; rowIndx <= lyt.TablePlaceholder.EndRow; rowIndx++)
                {
                    claimedDom = null;

                    claimedDom = Convert.ToString(ws.get_Range(lyt.GetLeftDomainCol() + rowIndx).Value2);
                    // Only a null cell is skipped here. An empty string goes on to GetDomainList
                    // and is then caught by the count check.
                    if (claimedDom == null) { continue; }
                    else
                    {
                        List<DomainElement> domList = DomainElement.GetDomainList(claimedDom);
                        if (domList == null || domList.Count <= 0) { continue; }
                        foreach (DomainElement domEle in domList)
                        {
                            if (domEle.IsDomainElementEmpty()) { continue; }
                            // This test uses the whole cell text rather than each element's domain
                            // string, so a matching cell drops all of its elements together.
                            if (CustomDateEditor.GetRestatedDomainString().StartsWith(claimedDom) || GroupCompanyEditor.GetCompanyDomainString().StartsWith(claimedDom)) { continue; }
                            if (withHyp)
                            {
                                string axId = domEle.HycHref + DomainElement.S_HycDimDom + domEle.DimHref;
                                if (!axisIds.Contains(axId)) { axisIds.Add(axId); }
                            }
                            else
                            {
                                string axId = domEle.DimHref.Substring(domEle.DimHref.LastIndexOf('#') + 1);
                                if (!axisIds.Contains(axId)) { axisIds.Add(axId); }
                            }
                        }
                    }
                }
                #endregion
            }
            // The list is ordered with placeholder values first, then the top row from left to
            // right, then the left column from top to bottom.
            return axisIds;
        }
    }
}
