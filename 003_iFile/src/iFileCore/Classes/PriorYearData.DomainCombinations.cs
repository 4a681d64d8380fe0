/*
 * Reshapes worksheet layouts to match instance contexts, and matches single contexts against sheet
 * columns. AddRestatedAndConsolidated and AddNeededDomComb change the sheet, then re-read the
 * affected layouts. They merge these into the caller's layout list by LayoutID through
 * UpdateLayoutDetails and hand the refreshed layout back through ref parameters. isDateMatchHor
 * and IsGroupCompanyMatch test one context against one column's period header and company
 * presence. ReturnRTFfromAGMCopy returns an RTF file's content with the page at index 1 cleared,
 * and GetScaleMultiplier maps a scale label to its multiplier.
 */
using iFile.iFileCore.Classes;
using iFile.iFileCustom.Classes;
using iFile.iFileCustom.Utility;
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml.Linq;
using TaxonomyLoader;
using TXTextControl;

namespace iFile.iFileCore.Classes
{
    partial class PriorYearData
    {
        /// <summary>
        /// Loads the RTF file into an off-screen TextControl, blanks the text of the page at index
        /// 1 and returns the rest as an RTF string. CreateControl is needed before Load and
        /// GetPages can be used on a control that is never shown.
        /// </summary>
        private string ReturnRTFfromAGMCopy(string path)
        {

            TXTextControl.TextControl tx = new TXTextControl.TextControl();
            tx.CreateControl();
            tx.ViewMode = TXTextControl.ViewMode.PageView;
            tx.PageUnit = TXTextControl.MeasuringUnit.Centimeter;
            string RTFdata = string.Empty;
            tx.Load(path, TXTextControl.StreamType.RichTextFormat);
            TXTextControl.PageCollection pc = tx.GetPages();
            TXTextControl.Page p1 = pc[1];
            // Page.Start is shifted down by one to form the start position for Select, so the
            // selection covers exactly that page's characters before they are replaced with an
            // empty string.
            tx.Select(p1.Start - 1, p1.Length);
            tx.Selection.Text = "";
            tx.Save(out RTFdata, TXTextControl.StringStreamType.RichTextFormat);
            // The control is emptied only after Save has copied the document into RTFdata, so the
            // returned string is unaffected.
            tx.Text = string.Empty;
            return RTFdata;
        }
        /// <summary>
        /// Returns the multiplier of the first entry whose label equals scale exactly, which is
        /// case-sensitive. For example, a label whose multiplier is 1000 yields 1000.0. An empty
        /// list or an unknown label yields 1, which leaves values unscaled.
        /// </summary>
        private double GetScaleMultiplier(List<ScaleDetails> scales, string scale)
        {
            foreach (var item in scales)
            {
                if (item.ScaleLabel == scale)
                {
                    return Convert.ToDouble(item.ScaleMultiplier);
                }

            }
            return 1;
        }
        /// <summary>
        /// adds required combinations in restated & consolidated dates
        /// </summary>
        private bool AddRestatedAndConsolidated(Worksheet ws, ref List<LayoutDetails> lytDet, ref LayoutDetails lyt, RestatementInfo addRestated, bool addColsolidate, ref int lytLoopIndex, out bool skipLyt)
        {
            // The sheet is unlocked before the layout edits below and again at the end, after the
            // column inserts.
            Startup.UnlockAllSheets(ws.Name);
            // flg is never set to true on any path, so this method returns false. Callers learn of
            // a consolidated insert only through skipLyt and lytLoopIndex.
            bool flg = false;
            skipLyt = false;
            try
            {
                if (CommonData._IsRestated && addRestated != null)
                {
                    // The company type comes from the restatement's own context and is applied to
                    // every restated column added in the loop.
                    string companyType = pydh.GetGroupCompanyType(addRestated.ContextInfo);
                    foreach (var date in addRestated.RestatedDates)
                    {
                        string sDate = date.StartDate;
                        string eDate = date.EndDate;
                        // Dates are compared as dd/MM/yyyy strings, so RestatedDates must hold
                        // that format. The pair equal to the current reporting period is skipped
                        // because the layout already carries it.
                        if (sDate == GetPlaceholderValue.GlobalCurrentStartDate().ToString("dd/MM/yyyy") && eDate == GetPlaceholderValue.GlobalCurrentEndDate().ToString("dd/MM/yyyy"))
                        {
                            continue;
                        }
                        // Each restated insert changes the sheet's columns. The related layouts
                        // are re-read and lyt is found again by LayoutID, so the next iteration
                        // works on current positions rather than stale ones.
                        cde.SetRestatedInLayout(sDate, eDate, ws, lyt, companyType, true);
                        var relatedLyt = lytBl.GetRelatedLayoutDetails(ws.Name, lyt.LayoutIndex);  
                        string lytId = lyt.LayoutID;
                        // If no related layout keeps the same LayoutID, lyt becomes null here.
                        lyt = relatedLyt.Find(x => x.LayoutID == lytId);
                        lytDet = UpdateLayoutDetails(lytDet, relatedLyt);
                    }
                }
                if (CommonData._NatureofReport == "Consolidated" && addColsolidate)
                {
                    // This starting value is overwritten by AddCompanyToLayout's out parameter
                    // before it is read.
                    int index = lyt.TablePlaceholder.StartCol.Asc();
                    var added = gce.AddCompanyToLayout(lyt, ws, out index, true);
                    if (added)
                    {
                        // After a company column is added, the whole sheet's layouts are reloaded,
                        // not just the related ones, because the insert can move every layout on
                        // the sheet.
                        lytDet = lytBl.GetLayoutDetailsFromSheet(ws.Name, true);
                        string lytId = lyt.LayoutID;
                        int lytIndex = lyt.LayoutIndex;
                        lyt = lytDet.Find(x => x.LayoutID == lytId);
                        // The reloaded list is reversed, and lytLoopIndex is set to one less than
                        // the reversed position of the layout with the same LayoutIndex. If none
                        // matches, IndexOf gives -1 and lytLoopIndex becomes -2. skipLyt tells the
                        // caller the list and index were replaced.
                        lytDet.Reverse();
                        lytLoopIndex = lytDet.IndexOf(lytDet.Find(x => x.LayoutIndex == lytIndex)) - 1;
                        skipLyt = true;
                    }
                    else
                    {
                        // When no company column was added, only the related layouts are
                        // refreshed, as in the restated branch.
                        var relatedLyt = lytBl.GetRelatedLayoutDetails(ws.Name, lyt.LayoutIndex);
                        string lytId = lyt.LayoutID;
                        lyt = relatedLyt.Find(x => x.LayoutID == lytId);
                        lytDet = UpdateLayoutDetails(lytDet, relatedLyt);
                    }
                }
            }
            catch
            {
                // Any exception is swallowed. lyt and lytDet keep whatever state they reached
                // before the failure, and the second unlock still runs.
                flg = false;
            }
            Startup.UnlockAllSheets(ws.Name);
            return flg;
        }
        /// <summary>
        /// adds missing combinations when extra combinations in prior year
        /// </summary>
        private void AddNeededDomComb(Worksheet ws, ref LayoutDetails lyt, List<InstanceElement> mtchEles, List<string> axisWithHyc, string exLink, ref List<LayoutDetails> lytDet)
        {
            Startup.UnlockAllSheets(ws.Name);
            // dims collects one combination string per matched element. Each string has one
            // segment per axis in axisWithHyc, joined by S_DimCom.
            List<string> dims = new List<string>();
            foreach (var ele in mtchEles)
            {
                var insCntx = insData.insCtxs.Find(x => x.Id == ele.contextRef);
                // A context without explicit members gets an empty list, so every axis then falls
                // to the "0" segment below.
                if (insCntx.explicitMembers == null)
                {
                    insCntx.explicitMembers = new List<ExplicitMember>();
                }
                if (insCntx.explicitMembers != null)
                {
                    string cmb = string.Empty;
                    foreach (var item in axisWithHyc)
                    {
                        // Each axis entry is a hypercube-prefixed string, and the dimension id is
                        // taken after its last '#' to compare with DimensionHref.
                        var axis = item.Substring(item.LastIndexOf('#') + 1);
                        var em = insCntx.explicitMembers.Find(x => x.DimensionHref == axis);
                        if (em != null)
                        {
                            if (em.DomainHref != null && em.DomainHref != string.Empty)
                            {
                                if (TypedMembers.IsDimensionTyped(em.DimensionHref))
                                {
                                    // Typed dimensions are written as "0", as if no member were
                                    // present, because only explicit domain members are placed in
                                    // combinations.
                                    cmb = cmb + "0" + DomainElement.S_DimCom;
                                }
                                else
                                {
                                    // A member with a null or empty DomainHref adds no segment at
                                    // all, so that string ends up with fewer segments than there
                                    // are axes.
                                    cmb = cmb + item + DomainElement.S_HycDimDom + em.DomainHref + DomainElement.S_DimCom;
                                }
                            }
                        }
                        else
                        {
                            cmb = cmb + "0" + DomainElement.S_DimCom;
                        }
                    }
                    // TrimEnd removes the trailing run of any characters that occur in S_DimCom,
                    // stripping the separator left after the last segment.
                    cmb = cmb.TrimEnd(DomainElement.S_DimCom.ToCharArray());
                    if (!string.IsNullOrEmpty(cmb))
                    {
                        dims.Add(cmb);
                    }
                }
            }
            // Duplicate combinations from elements sharing a member set collapse here, so each
            // combination is written once.
            dims = dims.Distinct().ToList();
            List<ColumnInfo> colInfo = new List<ColumnInfo>();
            List<string> existingLytCmb = new List<string>();
            Dictionary<string, List<string>> existingLytDompro = new Dictionary<string, List<string>>();
            // The layout is changed only when it has a #PRIM# placeholder. Without one, nothing is
            // written, though the sheet was still unlocked.
            var plcholder = lyt.Placeholders.Find(x => x.PlaceholderId == "#PRIM#");
            if (plcholder != null)
            {
                DimDomBL dimdomBl = new DimDomBL();
                // The existing combinations and their per-dimension label lists are read along the
                // primary placeholder's orientation. existingLytDompro holds one label list per
                // dimension, in dimension order.
                if (lyt.IsPlaceholderHorizontal(plcholder))
                {
                    dimdomBl.GetExistingLytDomComb(ws, lyt, colInfo, ref existingLytCmb, ref existingLytDompro, true);
                }
                else
                {
                    dimdomBl.GetExistingLytDomComb(ws, lyt, colInfo, ref existingLytCmb, ref existingLytDompro, false);
                }
                for (int i = 0; i < dims.Count; i++)
                {
                    string existCmb = dims[i];
                    // Combinations already on the layout are dropped. The index steps back after
                    // Remove so the element shifted into position i is still checked.
                    if (existingLytCmb.Contains(existCmb))
                    {
                        dims.Remove(existCmb);
                        i--;
                    }
                }
                if (dims.Count > 0)
                {
                    for (int w = 0; w < dims.Count; w++)
                    {
                        // Each new combination is split into segments. Segment n gets a label
                        // inserted at the front of the nth label list, which relies on the
                        // dictionary's enumeration order matching segment order. ElementAt throws
                        // if there are more segments than dimensions.
                        List<string> dimsDom = Regex.Split(dims[w], DomainElement.S_DimCom).ToList<string>();
                        int dimIndex = 0;
                        foreach (string dim in dimsDom)
                        {
                            // A "0" segment has no dimension-domain separator, so it keeps the
                            // label "Total".
                            string label = "Total";
                            if (dim.Contains(DomainElement.S_HycDimDom))
                            {
                                var s = dim.Substring(dim.LastIndexOf(DomainElement.S_HycDimDom)
                                        + DomainElement.S_HycDimDom.Length);
                                string domainLabel = String.Empty;
                                // The label role is the presentation arc's preferred label for
                                // that domain under this hypercube, falling back to the standard
                                // label role when no arc is found.
                                var prArc = txm.GetPresentationArcsForDomainHref(exLink, lyt.LayoutHycHref, s);
                                if (prArc != null)
                                {
                                    domainLabel = txm.GetLabelValue(s, prArc.PreferredLabel);
                                }
                                else
                                {
                                    domainLabel = txm.GetLabelValue(s, "http://www.xbrl.org/2003/role/label");
                                }
                                label = domainLabel;
                            }
                            var existing = existingLytDompro.ElementAt(dimIndex++);
                            existing.Value.Insert(0, label);
                        }
                        // New combinations go to the front of the list, so after the loop they
                        // appear in reverse of their order in dims, ahead of the existing ones.
                        // Their labels were inserted at the front the same way and stay aligned.
                        existingLytCmb.Insert(0, dims[w]);
                    }
                    foreach (var item in existingLytDompro)
                    {
                        for (int i = 0; i < item.Value.Count; i++)
                        {
                            // Blank labels read from the sheet are shown as "Total" when
                            // rewritten.
                            if (string.IsNullOrEmpty(item.Value[i]))
                            {
                                item.Value[i] = "Total";
                            }
                        }
                    }
                    ImportExtensionPresentation iImpPre = new ImportExtensionPresentation();
                    SheetDetails lytAllDet = new SheetDetails(ws.Name);
                    PresentationLink pLink = null;
                    // The presentation link comes from the imported extension presentation when
                    // one is loaded, otherwise from the taxonomy. The same choice is made below
                    // for the hypercube's dimension-domain list.
                    if (ImportExtensionPresentation.IsPresentationLoaded())
                    {
                        pLink = iImpPre.GetPresentationLinkForELR(lytAllDet.ExtendedLink);
                    }
                    else
                    {
                        pLink = txm.GetPresentationLink(lytAllDet.ExtendedLink);
                    }
                    // Without a presentation link, the combinations are written in the
                    // front-inserted order built above. With one, they are regenerated in
                    // presentation order.
                    if (pLink != null)
                    {
                        List<string> newCmbNew = new List<string>();
                        Dictionary<string, List<string>> orgdomJsonOrder = new Dictionary<string, List<string>>();
                        Dictionary<string, string> domLabel = new Dictionary<string, string>();
                        Dictionary<string, List<string>> orgdomPropWise = new Dictionary<string, List<string>>();
                        foreach (string key in existingLytDompro.Keys)
                        {
                            // Both dictionaries are keyed by the same dimensions as
                            // existingLytDompro, so they keep its key order.
                            orgdomJsonOrder.Add(key, new List<string>());
                            orgdomPropWise.Add(key, new List<string>());
                        }
                        bool defaultMemberOfDomain = false;
                        for (int i = 0; i < existingLytCmb.Count; i++)
                        {
                            List<DomainElement> lstDomElements = new List<DomainElement>();
                            lstDomElements = DomainElement.GetDomainList(existingLytCmb[i]);
                            if (lstDomElements != null && lstDomElements.Count > 0)
                            {
                                foreach (DomainElement domain in lstDomElements)
                                {
                                    if (domain.DomHref != null)
                                    {
                                        // Each domain's label is resolved once and cached in
                                        // domLabel by DomHref.
                                        if (!domLabel.Keys.Contains(domain.DomHref))
                                        {
                                            string labelDomain = String.Empty;
                                            var prArc = txm.GetPresentationArcsForDomainHref(exLink, lyt.LayoutHycHref, domain.DomHref);
                                            if (prArc != null)
                                            {
                                                labelDomain = txm.GetLabelValue(domain.DomHref, prArc.PreferredLabel);
                                            }
                                            else
                                            {
                                                labelDomain = txm.GetLabelValue(domain.DomHref, "http://www.xbrl.org/2003/role/label");
                                            }
                                            string dmprop = labelDomain;
                                            domLabel.Add(domain.DomHref, dmprop);
                                        }
                                        // domain.DimHref must be one of the existing dimension
                                        // keys, or the indexer throws KeyNotFoundException.
                                        // Domains are inserted at the front, so the list builds in
                                        // reverse of the combination order.
                                        orgdomJsonOrder[domain.DimHref].Insert(0, domain.DomHref);
                                    }
                                    else
                                    {
                                        // A segment without a domain means some combination uses a
                                        // default member. This is remembered so an all-default row
                                        // can be appended after regeneration.
                                        defaultMemberOfDomain = true;
                                    }
                                }
                            }
                        }
                        if (orgdomJsonOrder != null && !(orgdomJsonOrder.Count <= 0))
                        {
                            // When the retain-view option is on and a saved view with hypercube
                            // details exists for this extended link, the saved dimension-domain
                            // order is applied. Otherwise the domains are reordered to follow the
                            // hypercube's presentation structure.
                            if (DataStructure.IsRetainOrder && ActionRetainViewOnImport.GetInstance().IsExtendedLinkExist(lytAllDet.ExtendedLink) && ActionRetainViewOnImport.GetInstance().RetainViewImportObj != null && ActionRetainViewOnImport.GetInstance().RetainViewImportObj.HypercubeDetails != null && ActionRetainViewOnImport.GetInstance().RetainViewImportObj.HypercubeDetails.Count > 0)
                            {
                                GenerateSheet genSho = new GenerateSheet();
                                orgdomJsonOrder = genSho.ReturnLayoutPropertyDimDom(orgdomJsonOrder, ActionRetainViewOnImport.GetInstance().RetainViewImportObj, lyt.LayoutHycHref.ElementId(), lytAllDet.ExtendedLink);
                            }
                            else
                            {
                                Dictionary<string, List<string>> HypercubeDimensionsDomains = null;
                                if (ImportExtensionPresentation.IsPresentationLoaded())
                                {
                                    HypercubeDimensionsDomains = iImpPre.GetFlatExtHypercubeElements(pLink, lyt.LayoutHycHref);
                                }
                                else
                                {
                                    HypercubeDimensionsDomains = txm.GetDimensionDomainList(lyt.LayoutHycHref, lytAllDet.ExtendedLink);
                                }
                                if (HypercubeDimensionsDomains != null && HypercubeDimensionsDomains.Count > 0)
                                {
                                    iImpPre.GetReoderedDomainList(ref orgdomJsonOrder, HypercubeDimensionsDomains, true);
                                }
                            }

                        }
                        List<string> combinations = new List<string>();
                        GenerateSheet genBl = new GenerateSheet();
                        Dictionary<string, List<string>> prefLableNew = new Dictionary<string, List<string>>();
                        // Generates every domain combination from the ordered dimension lists.
                        // Only those already in existingLytCmb are kept below, so the result holds
                        // the existing and added combinations in presentation order.
                        genBl.CreateDomainCombinations(lyt.LayoutHycHref, orgdomJsonOrder, domLabel, orgdomJsonOrder.Keys.ToList(), ref combinations, ref prefLableNew, false, false, false);
                        if (combinations != null && !(combinations.Count <= 0))
                        {
                            foreach (string comb in combinations)
                            {
                                {
                                    bool IsPresent = false;
                                    foreach (string cmb in existingLytCmb)
                                    {
                                        if (comb == cmb)
                                        {
                                            IsPresent = true;
                                            break;
                                        }
                                    }
                                    if (IsPresent)
                                    {
                                        // Labels for a kept combination are appended per dimension
                                        // position, keeping orgdomPropWise aligned one-to-one with
                                        // newCmbNew.
                                        newCmbNew.Add(comb);
                                        var cmDetails = Regex.Split(comb, DomainElement.S_DimCom).ToList<string>();
                                        int cmIndex = 0;
                                        foreach (string dim in cmDetails)
                                        {
                                            string label = "Total";
                                            if (dim.Contains(DomainElement.S_HycDimDom))
                                            {
                                                var s = dim.Substring(dim.LastIndexOf(DomainElement.S_HycDimDom)
                                                        + DomainElement.S_HycDimDom.Length);
                                                string domainLabel = String.Empty;
                                                var prArc = txm.GetPresentationArcsForDomainHref(exLink, lyt.LayoutHycHref, s);
                                                if (prArc != null)
                                                {
                                                    domainLabel = txm.GetLabelValue(s, prArc.PreferredLabel);
                                                }
                                                else
                                                {
                                                    domainLabel = txm.GetLabelValue(s, "http://www.xbrl.org/2003/role/label");
                                                }
                                                label = domainLabel;
                                            }
                                            var existing = orgdomPropWise.ElementAt(cmIndex++);
                                            existing.Value.Add(label);
                                        }
                                    }
                                }
                            }
                            // If no generated combination matched, the earlier lists are written
                            // unchanged.
                            if (newCmbNew != null && !(newCmbNew.Count <= 0))
                            {
                                existingLytCmb = newCmbNew;
                                existingLytDompro = orgdomPropWise;
                                // The default-member row is appended last, with "0" and "Total"
                                // for each dimension. With two dimensions it is "0", S_DimCom,
                                // "0".
                                if (defaultMemberOfDomain)
                                {
                                    string cmb = string.Empty;
                                    foreach (string key in existingLytDompro.Keys)
                                    {
                                        cmb = cmb + "0" + DomainElement.S_DimCom;
                                        existingLytDompro[key].Add("Total");
                                    }
                                    cmb = cmb.TrimEnd(DomainElement.S_DimCom.ToCharArray());
                                    existingLytCmb.Add(cmb);
                                }
                            }

                        }
                        orgdomJsonOrder = null;
                        domLabel = null;
                        orgdomPropWise = null;
                    }
                    List<LayoutDetails> updLyt = new List<LayoutDetails>();
                    // A horizontal primary placeholder is paired with WriteVerticalDomains and a
                    // vertical one with WriteHorizontalDomains. The writer updates lyt and returns
                    // the layouts it changed.
                    if (lyt.IsPlaceholderHorizontal(plcholder))
                    {
                        updLyt = dimdomBl.WriteVerticalDomains(ws, ref lyt, existingLytCmb, existingLytDompro, true);
                    }
                    else
                    {
                        updLyt = dimdomBl.WriteHorizontalDomains(ws, ref lyt, existingLytCmb, existingLytDompro, true);
                    }
                    dimdomBl = null;
                    // Rewritten layouts are merged into the caller's list by LayoutID, so later
                    // lookups see the new ranges.
                    if (lytDet != null)
                    {
                        lytDet = UpdateLayoutDetails(lytDet, updLyt);
                    }
                    Startup.UnlockAllSheets(ws.Name);
                }
            }
        }

        /// <summary>
        /// Replaces, in place, each entry of oldLytDet whose LayoutID appears in newLytDet with the
        /// matching entry from newLytDet. Entries with no match stay, extra new entries are not
        /// added, and the same list instance is returned.
        /// </summary>
        private List<LayoutDetails> UpdateLayoutDetails(List<LayoutDetails> oldLytDet, List<LayoutDetails> newLytDet)
        {
            for (int i = 0; i < oldLytDet.Count; i++)
            {
                var lytId = oldLytDet[i].LayoutID;
                var oldLyt = newLytDet.Find(x => x.LayoutID == lytId);
                if (oldLyt != null)
                {
                    oldLytDet[i] = oldLyt;
                }
            }
            return oldLytDet;
        }

        /// <summary>
        /// Returns whether the context's period fits the column. Durations must match startDate and
        /// endDate exactly, and instants are tested against the column's header text.
        /// </summary>
        private bool isDateMatchHor(Worksheet ws, LayoutDetails lyt, InstanceContext insCntx, string col, DateTime startDate, DateTime endDate)
        {
            bool isPriod = false;
            if (insCntx.IsInstant)
            {
                // The header cell address is the column letter joined to the layout's top primary
                // row number.
                var dateValue = Convert.ToString(ws.Range[col + lyt.GetTopPrimaryRow()].Value2);
                // An instant shown under a period-start label header is matched to the day before
                // startDate, which is the opening balance. Any other header, including an empty
                // one, is matched to endDate.
                if (!string.IsNullOrEmpty(dateValue) && dateValue.Contains("@http://www.xbrl.org/2003/role/periodStartLabel"))
                {
                    if (insCntx.InstanceDate == startDate.AddDays(-1))
                    {
                        isPriod = true;
                    }
                }
                else
                {
                    if (insCntx.InstanceDate == endDate)
                    {
                        isPriod = true;
                    }
                }
            }
            else
            {
                if (insCntx.PeriodStartDate == startDate &&
                    insCntx.PeriodEndDate == endDate)
                {
                    isPriod = true;
                }
            }
            return isPriod;
        }

        /// <summary>
        /// Returns true when the context's use of the group-company axis matches the column. A
        /// context with a company member matches a column that shows a company, and a context
        /// without one matches a column that shows none. It returns false when no company domain
        /// string is defined.
        /// </summary>
        private bool IsGroupCompanyMatch(Worksheet ws, LayoutDetails lyt, InstanceContext insCntx, string col)
        {
            bool isMatch = false;
            var axisName = GroupCompanyEditor.GetCompanyDomainString();
            if (axisName != null)
            {
                // The axis id is the text between the first and second '#' of the part after the
                // first dimension-domain separator. If either separator is missing, the array
                // index throws.
                axisName = Regex.Split(axisName, DomainElement.S_HycDimDom).ToArray()[1];
                axisName = axisName.Split('#')[1];
                // A context with no explicit members is treated as having no company member.
                var em = insCntx.explicitMembers != null ? insCntx.explicitMembers.Find(x => x.DimensionHref == axisName) : null;
                if (em != null)
                {
                    var colInfo = GroupCompanyEditor.IsCompanyPresentInColumn(lyt, col, ws);
                    if (colInfo)
                    {
                        isMatch = true;
                    }
                    else
                    {
                        isMatch = false;
                    }
                }
                else
                {
                    var colInfo = GroupCompanyEditor.IsCompanyPresentInColumn(lyt, col, ws);
                    if (colInfo)
                    {
                        isMatch = false;
                    }
                    else
                    {
                        isMatch = true;
                    }
                }
            }
            return isMatch;
        }
    }
}
