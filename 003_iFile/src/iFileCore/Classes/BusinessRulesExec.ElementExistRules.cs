/*
 * Evaluates "element exists" business rules against a loaded instance and returns pass or fail
 * BusinessRuleResult entries. CheckElementExistRule takes one of two paths. A LINKDATA path picks
 * link records from CommonData.LinkElementData by a parsed key and checks the facts tied to each
 * link. A plain path looks up facts by the IfElement name under an "Any" or "NonDimensional"
 * context match. Links whose detail role carries the minimum-tagging marker are handed to
 * ElrAtleastOneValueRule, which passes only if some presentation line item of that role has a fact
 * reported present by CheckWhetherElementPresentInInstance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using iFile.iFileCore.Utility;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace iFile.iFileCore.Classes
{
    public partial class BusinessRulesExec
    {
        /// <summary>
        /// Returns zero or more results. An empty list means nothing was evaluated, for example
        /// unparsable LINKDATA text, no matching link records, or a ContextMatch other than "Any"
        /// or "NonDimensional". Element names are compared case-insensitively through ToUpper
        /// throughout.
        /// </summary>
        private List<BusinessRuleResult> CheckElementExistRule(CheckElementExist chkEle, TaxonomyLoader.InstanceData insd)
        {
            List<BusinessRuleResult> lstResult = new List<BusinessRuleResult>();
            // LINKDATA rules address link records rather than one element. Traced example:
            // "LINKDATA:ElementExtLinkRoleUri=abc,ElementId=" yields the parts
            // "ElementExtLinkRoleUri=abc" and "ElementId=", giving the role "ElementId" and the
            // key "abc".
            if (chkEle.IfElement.Contains("LINKDATA:"))
            {
                string strRole = string.Empty;
                string strRoleURI = string.Empty;
                string[] strArr = Regex.Split(chkEle.IfElement, "LINKDATA:");
                if (strArr != null && strArr.Length > 1)
                {
                    string[] strArr2 = Regex.Split(strArr[1], ",");
                    if (strArr2 != null && strArr2.Length > 1)
                    {
                        // The second comma part must equal the marker exactly. Any other text,
                        // including extra spaces, leaves strRole empty, so no link is selected and
                        // the list stays empty.
                        if (strArr2[1]== "ElementId=")
                        {
                            strRole = "ElementId";
                        }
                        else if (strArr2[1] == "TextBlockHref=")
                        {
                            strRole = "TextBlockHref";
                        }
                        // The key is the text after "ElementExtLinkRoleUri=" in the first part. If
                        // that marker is absent, strRoleURI stays empty.
                        string[] strArr3 = Regex.Split(strArr2[0].Trim(), "ElementExtLinkRoleUri=");
                        if (strArr3 != null && strArr3.Length > 1)
                        {
                            strRoleURI = strArr3[1];
                        }
                    }
                    // llinks stays null when the link table has no items or the role was not
                    // recognised, and that skips all link processing.
                    List<LinksLink> llinks = null;
                    if (strRole == "ElementId")
                    {
                        // The key is compared with the record's ElementId or TextBlockHref by
                        // exact, case-sensitive equality.
                        if (CommonData.LinkElementData.Items != null)
                           llinks = CommonData.LinkElementData.Items.FindAll(x => x.ElementId == strRoleURI);
                    }
                    else if (strRole == "TextBlockHref")
                    {
                        if (CommonData.LinkElementData.Items != null)
                            llinks = CommonData.LinkElementData.Items.FindAll(x => x.TextBlockHref == strRoleURI);
                    }
                    if (llinks != null && llinks.Count > 0)
                    {
                        foreach (LinksLink lnk in llinks)
                        {
                            // Any exception while handling one link is swallowed. That link keeps
                            // only the results added before the failure, and the loop moves on to
                            // the next link.
                            try
                            {
                                // A link counts only when the instance holds at least one fact for
                                // its ElementId. Links without such facts add no result at all,
                                // neither pass nor fail.
                                List<TaxonomyLoader.InstanceElement> underContext = insd.insEls.FindAll(x => x.prefixElement.ToUpper() == lnk.ElementId.ToUpper());
                                if (underContext != null && underContext.Count > 0)
                                {
                                    // With no ThenElement, the presence of the link's element
                                    // alone is a pass, which the final else branch records.
                                    if (chkEle.ThenElement != null && chkEle.ThenElement != string.Empty)
                                    {
                                        // ThenElement must equal this marker exactly. The rule
                                        // then requires a fact for the element named by the link's
                                        // TextBlockHref, comparing the ElementId() form of both
                                        // names.
                                        if (chkEle.ThenElement == "LINKDATA:TextBlockHref=" && lnk.TextBlockHref != null && lnk.TextBlockHref != string.Empty)
                                        {
                                            foreach (TaxonomyLoader.InstanceElement instEle in underContext)
                                            {
                                                List<TaxonomyLoader.InstanceElement> temp = null;
                                                BusinessRuleResult res = new BusinessRuleResult();
                                                // With ToCheckContext, the companion fact must share
                                                // the context of the triggering fact; without it, a
                                                // fact in any context satisfies the rule.
                                                if (chkEle.ToCheckContext)
                                                    temp = insd.insEls.FindAll(x => x.contextRef == instEle.contextRef && x.prefixElement.ElementId().ToUpper() == lnk.TextBlockHref.ElementId().ToUpper());
                                                else
                                                    temp = insd.insEls.FindAll(x => x.prefixElement.ElementId().ToUpper() == lnk.TextBlockHref.ElementId().ToUpper());

                                                // One result is added per triggering fact and
                                                // carries that fact's context. IfelementId holds the
                                                // ElementId() form of the link's element.
                                                if (temp != null && temp.Count > 0)
                                                {
                                                    res.RuleType = "CheckElementExist";
                                                    res.elementContext = instEle.contextRef;
                                                    res.IfelementId = lnk.ElementId.ElementId();
                                                    res.ThenelementId = chkEle.ThenElement;
                                                    res.ruleResult = true;
                                                    lstResult.Add(res);
                                                }
                                                else
                                                {
                                                    res.RuleType = "CheckElementExist";
                                                    res.elementContext = instEle.contextRef;
                                                    res.IfelementId = lnk.ElementId.ElementId();
                                                    res.ThenelementId = chkEle.ThenElement;
                                                    res.ruleResult = false;
                                                    lstResult.Add(res);
                                                }
                                                // Without context checking, every triggering fact
                                                // would give the same answer, so only the first one
                                                // is evaluated and reported.
                                                if (!chkEle.ToCheckContext)
                                                    break;
                                            }
                                        }
                                        else if (chkEle.ThenElement.Contains("LINKDATA:DetailExtLinkRoleUri"))
                                        {
                                            // Only this exact text is handled. Other
                                            // DetailExtLinkRoleUri variants fall through and add
                                            // nothing for the link.
                                            if (chkEle.ThenElement == "LINKDATA:DetailExtLinkRoleUri(MIN)=(ElrAtleastOneValue)")
                                            {
                                                MinimumTagSheetsMinimumTagSheet mts = null;
                                                // The link's detail role must have a minimum-tagging
                                                // sheet. Otherwise the link is skipped with no
                                                // result, and the same happens when the call returns
                                                // true but leaves mts null.
                                                if (minTagBL.IsMinimumTaggingPresentInExtLink(lnk.DetailExtLinkRoleUri, ref mts))
                                                {
                                                    if (mts != null)
                                                    {
                                                        BusinessRuleResult res = new BusinessRuleResult();
                                                        // Builds a rule for the detail role on the fly, with
                                                        // no date filter. The role is reduced with ElrPart()
                                                        // so that ElrAtleastOneValueRule can expand it to
                                                        // the full name.
                                                        ElrAtleastOneValue temp = new ElrAtleastOneValue();
                                                        temp.DateMatch = string.Empty;
                                                        temp.ELR_Part = lnk.DetailExtLinkRoleUri.ElrPart();
                                                        var res1 = this.ElrAtleastOneValueRule(temp, insd);
                                                        // A null result means the role name could not be
                                                        // resolved, and it is reported as a failure. The
                                                        // context stays null because the check spans the
                                                        // whole role, not one fact.
                                                        if (res1 != null)
                                                        {
                                                            res.RuleType = "CheckElementExist";
                                                            res.elementContext = null;
                                                            res.IfelementId = lnk.ElementId.ElementId();
                                                            res.ThenelementId = chkEle.ThenElement;
                                                            res.ruleResult = res1.ruleResult;
                                                            lstResult.Add(res);
                                                        }
                                                        else
                                                        {
                                                            res.RuleType = "CheckElementExist";
                                                            res.elementContext = null;
                                                            res.IfelementId = lnk.ElementId.ElementId();
                                                            res.ThenelementId = chkEle.ThenElement;
                                                            res.ruleResult = false;
                                                            lstResult.Add(res);
                                                        }
                                                    }
                                                }
                                                else
                                                    continue;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Records a pass using the raw link ElementId, not the
                                        // ElementId() form used by the branches above.
                                        BusinessRuleResult res = new BusinessRuleResult();
                                        res.RuleType = "CheckElementExist";
                                        res.elementContext = null;
                                        res.IfelementId = lnk.ElementId;
                                        res.ThenelementId = null;
                                        res.ruleResult = true;
                                        lstResult.Add(res);
                                    }
                                }
                            }
                            catch { }
                        }
                    }
                }
            }
            else
            {
                // Non-LINKDATA rules name the triggering element directly in IfElement.
                List<TaxonomyLoader.InstanceElement> temp = null;
                if (chkEle.ContextMatch == "Any")
                {
                    // "Any" ignores contexts when finding triggering facts. ToCheckContext affects
                    // only the ThenElement lookup below.
                    temp = insd.insEls.FindAll(x => x.prefixElement.ToUpper() == chkEle.IfElement.ToUpper());
                    if (temp != null && temp.Count > 0)
                    {
                        if (chkEle.ThenElement != null && chkEle.ThenElement != string.Empty)
                        {
                            foreach (TaxonomyLoader.InstanceElement instEle in temp)
                            {
                                List<TaxonomyLoader.InstanceElement> temp2 = null;
                                BusinessRuleResult res = new BusinessRuleResult();
                                // Pairs facts as the LINKDATA branch does, but ThenElement is
                                // matched against the full prefixed element name rather than its
                                // ElementId() form.
                                if (chkEle.ToCheckContext)
                                    temp2 = insd.insEls.FindAll(x => x.prefixElement.ToUpper() == chkEle.ThenElement.ToUpper() && x.contextRef == instEle.contextRef);
                                else
                                    temp2 = insd.insEls.FindAll(x => x.prefixElement.ToUpper() == chkEle.ThenElement.ToUpper());

                                if (temp2 != null && temp2.Count > 0)
                                {
                                    res.RuleType = "CheckElementExist";
                                    res.elementContext = instEle.contextRef;
                                    res.IfelementId = instEle.prefixElement;
                                    res.ThenelementId = chkEle.ThenElement;
                                    res.ruleResult = true;
                                    lstResult.Add(res);
                                }
                                else
                                {
                                    res.RuleType = "CheckElementExist";
                                    res.elementContext = instEle.contextRef;
                                    res.IfelementId = instEle.prefixElement;
                                    res.ThenelementId = chkEle.ThenElement;
                                    res.ruleResult = false;
                                    lstResult.Add(res);
                                }
                                // Only the first triggering fact is reported when contexts are not
                                // compared, since the outcome cannot differ between facts.
                                if (!chkEle.ToCheckContext)
                                    break;
                            }
                        }
                        else
                        {
                            // With no ThenElement, one pass is recorded whatever the number of
                            // facts found, naming the first fact's element.
                            TaxonomyLoader.InstanceElement instEle = temp[0];
                            BusinessRuleResult res = new BusinessRuleResult();
                            res.elementContext = null;
                            res.RuleType = "CheckElementExist";
                            res.IfelementId = instEle.prefixElement;
                            res.ThenelementId = null;
                            res.ruleResult = true;
                            lstResult.Add(res);
                        }
                    }
                    else
                    {
                        // A missing IfElement is a failure here, unlike the LINKDATA path, where a
                        // missing element adds no result.
                        BusinessRuleResult res = new BusinessRuleResult();
                        res.elementContext = null;
                        res.RuleType = "CheckElementExist";
                        res.IfelementId = chkEle.IfElement;
                        res.ruleResult = false;
                        lstResult.Add(res);
                    }
                }
                else if (chkEle.ContextMatch == "NonDimensional")
                {
                    // IsIgnoreZero drops facts whose value text is exactly "0" or "0.0". Other
                    // spellings of zero, such as "0.00", still count.
                    if (chkEle.IsIgnoreZero)
                        temp = insd.insEls.FindAll(x => x.prefixElement.ToUpper() == chkEle.IfElement.ToUpper() && !(x.value == "0" || x.value == "0.0"));
                    else
                        temp = insd.insEls.FindAll(x => x.prefixElement.ToUpper() == chkEle.IfElement.ToUpper());

                    // Passes when some fact sits in a context that has no qualifying dimension and
                    // whose period is the current or previous one. Exactly one result is added
                    // either way.
                    if (temp != null && temp.Count > 0)
                    {
                        bool found = false;
                        foreach (TaxonomyLoader.InstanceElement inst in temp)
                        {
                            // Facts whose contextRef has no matching context are skipped.
                            TaxonomyLoader.InstanceContext ctx = insd.insCtxs.Find(x => x.Id == inst.contextRef);
                            if (ctx != null)
                            {
                                bool bTest = true;
                                foreach (TaxonomyLoader.ExplicitMember expMem in ctx.explicitMembers)
                                {
                                    // A context is non-dimensional only if no explicit member's
                                    // dimension passes TypedMembers.isValidDim. A single passing
                                    // dimension disqualifies it.
                                    bool flag = TypedMembers.isValidDim(expMem.prefixDimension.ElementId());
                                    if (flag)
                                    {
                                        bTest = false;
                                        break;
                                    }
                                }
                                if (bTest)
                                {
                                    bool isCurrent = false;
                                    // Instant contexts match on either end date. Duration contexts
                                    // need the start and end of the same period, so current start
                                    // paired with previous end does not match.
                                    if (ctx.IsInstant)
                                    {
                                        if (ctx.InstanceDate == currentEndDate || ctx.InstanceDate == previousEndDate)
                                        {
                                            isCurrent = true;
                                        }
                                    }
                                    else
                                    {
                                        if ((ctx.PeriodStartDate == currentStartDate && ctx.PeriodEndDate == currentEndDate) || (ctx.PeriodStartDate == previousStartDate && ctx.PeriodEndDate == previousEndDate))
                                        {
                                            isCurrent = true;
                                        }
                                    }
                                    if (isCurrent)
                                    {
                                        found = true;
                                        break;
                                    }
                                }
                            }
                            if (found)
                                break;
                        }
                        // NonDimensional results carry neither a context nor a ThenelementId.
                        if (found)
                        {
                            BusinessRuleResult res = new BusinessRuleResult();
                            res.RuleType = "CheckElementExist";
                            res.IfelementId = chkEle.IfElement;
                            res.ruleResult = true;
                            lstResult.Add(res);
                        }
                        else
                        {
                            BusinessRuleResult res = new BusinessRuleResult();
                            res.RuleType = "CheckElementExist";
                            res.IfelementId = chkEle.IfElement;
                            res.ruleResult = false;
                            lstResult.Add(res);
                        }
                    }
                    else
                    {
                        BusinessRuleResult res = new BusinessRuleResult();
                        res.RuleType = "CheckElementExist";
                        res.IfelementId = chkEle.IfElement;
                        res.ruleResult = false;
                        lstResult.Add(res);
                    }
                }
            }

            return lstResult;
        }
        /// <summary>
        /// Returns null when the short role part cannot be expanded to a full extended link name.
        /// Otherwise it returns a single result that passes when at least one eligible presentation
        /// line item of that role has a fact the instance check reports as present.
        /// </summary>
        private BusinessRuleResult ElrAtleastOneValueRule(ElrAtleastOneValue chkEle, TaxonomyLoader.InstanceData insd)
        {
            BusinessRuleResult result = null;
            string strELR = GetFullExtendedLinkName(chkEle.ELR_Part);
            if (strELR != null && strELR != string.Empty)
            {
                bool found = false;
                // Line items come from the presentation arcs of the role. Duplicates are removed
                // below, so each item is checked once.
                List<string> lstLineItems = LoadExtensionTaxonomy.GetLineItemsFromPresentationArcs(strELR.ElrPart(),true);

                List<string> lstDefinitionLineItems = txm.GetDefinitionLinksForExtendedLink(strELR);
                // Each config value is split on ':', and its second piece is turned into a
                // taxonomy href. The same is done for the restated dimension value below.
                string NOR = CommonData._APPCONFIG.NatureOfReportConsolidated.Split(':')[1];
                NOR = txm.GetHrefById(NOR);
                string strRestatedDimDom = CommonData._APPCONFIG.RestatedDimDom.Split(':')[1];
                strRestatedDimDom = txm.GetHrefById(strRestatedDimDom);

                // Gathers dimension entries from every definition link of the role, passing both
                // hrefs to the helper.
                List<TaxonomyLoader.DefinitionElementDimension> dims = new List<TaxonomyLoader.DefinitionElementDimension>();
                foreach (string link in lstDefinitionLineItems)
                    txm.GetDefinitionElementDimensions(ref dims, link, NOR, strRestatedDimDom);

                TaxonomyLoader.DefinitionElementDimension dims1 = new TaxonomyLoader.DefinitionElementDimension();
                dims1.DimensionHrefs.Add(NOR);
                dims1.DimensionHrefs.Add(strRestatedDimDom);
                if (lstLineItems != null && lstLineItems.Count > 0)
                {
                    lstLineItems = lstLineItems.Distinct().ToList();
                    foreach (string strPref in lstLineItems)
                    {
                        // ExcludeElements is a comma list matched exactly against line item ids,
                        // with no trimming. Listed items are skipped.
                        if ((chkEle.ExcludeElements == null || chkEle.ExcludeElements == string.Empty) || !(chkEle.ExcludeElements.Split(',').ToList().Contains(strPref)))
                        {
                            List<BusinessRuleResult> res = new List<BusinessRuleResult>();
                            // Items with no href are not checked, and found keeps its current
                            // value.
                            string strHref = txm.GetHrefById(strPref);
                            if (strHref != null && strHref != string.Empty)
                            {
                                List<TaxonomyLoader.DefinitionElementDimension> dimCtx = dims.FindAll(x => x.ElementHref == strHref);
                                if (dimCtx == null)
                                    dimCtx = new List<TaxonomyLoader.DefinitionElementDimension>();
                                dimCtx.Add(dims1);

                                bool isStr = false;
                                // NotCompType, for example "DataType:string,textblock", restricts
                                // which items are checked; without it every item is eligible.
                                // Items whose element detail cannot be found are skipped.
                                if (chkEle.NotCompType != null && chkEle.NotCompType != string.Empty)
                                {
                                    TaxonomyLoader.XsdElement ele = txm.GetElementDetailByHref(strHref);
                                    if (ele != null)
                                    {
                                        string[] Data = chkEle.NotCompType.Split(':');
                                        if (Data != null && Data.Length > 0)
                                        {
                                            // Unless the first piece is "DataType", isStr stays
                                            // false and the item is skipped.
                                            if (Data[0] == "DataType")
                                            {
                                                string[] DataTypes = Data[1].Split(',');
                                                if (DataTypes != null && DataTypes.Length > 0)
                                                {
                                                    foreach (string str in DataTypes)
                                                    {
                                                        // An item qualifies under "string" when its type is
                                                        // not a string type, and under "textblock" when
                                                        // IsNotTextBlockType holds. The first qualifying
                                                        // entry ends the scan, and other entries are
                                                        // ignored.
                                                        if (str.ToLower() == "string")
                                                        {
                                                            if (!TaxonomyLoader.XbrlType.IsStringType(ele.Type))
                                                            {
                                                                isStr = true;
                                                                break;
                                                            }
                                                        }
                                                        else if (str.ToLower() == "textblock")
                                                        {
                                                            if (TaxonomyLoader.XbrlType.IsNotTextBlockType(ele.Type))
                                                            {
                                                                isStr = true;
                                                                break;
                                                            }
                                                        }

                                                    }
                                                }
                                            }
                                        }
                                    }
                                    else
                                        continue;
                                }
                                else
                                    isStr = true;

                                // Items that did not pass the type filter are skipped.
                                if (!isStr)
                                    continue;

                                if (chkEle.DateMatch != null && chkEle.DateMatch != string.Empty)
                                {
                                    // DateMatch holds alternative dates separated by '|', and a
                                    // true result for any of them marks the item found. Later
                                    // dates do not reset found, so checking the remaining dates
                                    // does not change the outcome.
                                    string[] strDates = chkEle.DateMatch.Split('|');
                                    if (strDates != null && strDates.Length > 0)
                                    {
                                        found = false;
                                        foreach (string strDate in strDates)
                                        {
                                            // Each date is checked with the "Any" context match.
                                            res = this.CheckWhetherElementPresentInInstance(strPref, strDate, "Any", insd);
                                            foreach (BusinessRuleResult result1 in res)
                                            {
                                                if (result1.ruleResult)
                                                {
                                                    found = true;
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // Without DateMatch, the presence check runs once with an
                                    // empty date argument.
                                    res = this.CheckWhetherElementPresentInInstance(strPref, string.Empty, "Any", insd);
                                    foreach (BusinessRuleResult result1 in res)
                                    {
                                        if (result1.ruleResult)
                                        {
                                            found = true;
                                            break;
                                        }
                                    }
                                }
                            }
                            res = null;
                            // The first item found ends the search, so the overall rule passes as
                            // soon as one line item has a value.
                            if (found)
                            {
                                break;
                            }
                        }
                    }
                }

                // If there are no line items, or every one was excluded, filtered out or absent,
                // the result fails. Either way it is named by the short role part.
                result = new BusinessRuleResult();
                result.RuleType = "ElrAtleastOneValue";
                result.elrName = chkEle.ELR_Part;
                result.ruleResult = found;
            }
            return result;
        }
    }
}
