/*
 * Runs several business-rule checks against loaded XBRL instance data and returns the outcomes as
 * lists of BusinessRuleResult. Each check resolves a short link name to a full extended link and
 * reads that link's line items from presentation arcs. It looks each item up in the taxonomy held
 * by txm, then inspects the facts in insd.insEls and the contexts in insd.insCtxs. The comparative
 * check filters line items by data type and hands them to the date, nature-of-report or restated
 * matchers, keeping only failed results. The other checks build results directly: an if/then
 * element presence test, a serial-to-note mapping test, and a test that facts carry the configured
 * consolidated member.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using TaxonomyLoader;

namespace iFile.iFileCore.Classes
{
    public partial class BusinessRulesExec
    {
        /// <summary>
        /// Returns only failures: a result is kept only when its ruleResult is false, so an empty
        /// list means every qualifying line item passed. ELR_Part may name several links separated
        /// by commas. Each link is processed on its own, and its failures are appended in the order
        /// the parts are listed. Line items are selected by data type through CompType or
        /// NotCompType, and TypeofMatch picks which matcher runs. A TypeofMatch value the code does
        /// not know yields no results for that item.
        /// </summary>
        private List<BusinessRuleResult> ComparitiveELRRule(ComparitiveELR chkEle, InstanceData insd)
        {
            List<BusinessRuleResult> listResult = new List<BusinessRuleResult>();
            List<string> allComparitiveELR = new List<string>();
            // A value without a comma becomes a one-entry list, so "A,B" gives two parts and "A"
            // gives one. Parts are not trimmed, so spaces around commas stay in the name passed
            // on.
            if (chkEle.ELR_Part.Contains(","))
                allComparitiveELR = chkEle.ELR_Part.Split(',').ToList();
            else
                allComparitiveELR.Add(chkEle.ELR_Part);

            foreach (string compELRPart in allComparitiveELR)
            {
                // Parts that resolve to null or to an empty string are skipped without producing
                // any result.
                string fullElrComp = GetFullExtendedLinkName(compELRPart);
                if (fullElrComp != null && fullElrComp != string.Empty)
                {
                    // Collects the failures for this one link before they are appended to the
                    // overall list.
                    List<BusinessRuleResult> tempresult = new List<BusinessRuleResult>();
                    // getting lineitems from ELR
                    List<string> lineitems = LoadExtensionTaxonomy.GetLineItemsFromPresentationArcs(fullElrComp.ElrPart(), false);

                    List<string> dimHrefs = new List<string>();

                    // The configured value must contain at least one colon. The text between the
                    // first colon and any second one is taken as the element id and then resolved
                    // to its taxonomy href; for example "A:B:C" gives "B".
                    string strNOR = CommonData._APPCONFIG.NatureOfReportConsolidated.Split(':')[1];

                    strNOR = txm.GetHrefById(strNOR);

                    // Parsed the same way as the nature-of-report value: the second
                    // colon-separated part is the id that is turned into an href.
                    string strRest = CommonData._APPCONFIG.RestatedDimDom.Split(':')[1];

                    strRest = txm.GetHrefById(strRest);

                    List<DefinitionElementDimension> listDefElementDims = new List<DefinitionElementDimension>();

                    foreach (string dimId in dimHrefs)
                    {
                        txm.GetDefinitionElementDimensions(ref listDefElementDims, dimId, strNOR, strRest);
                    }

                    // Dimension set carrying both the consolidated nature-of-report href and the
                    // restated href. The Date branch appends it to the dimension list it passes
                    // on, so this combination is always offered to the matcher.
                    DefinitionElementDimension dimNORCons = new DefinitionElementDimension();
                    dimNORCons.DimensionHrefs.Add(strNOR);
                    dimNORCons.DimensionHrefs.Add(strRest);
                    // A null or empty line-item list produces no results for this link.
                    if (lineitems != null && lineitems.Count > 0)
                    {
                        // Removing duplicates stops a line item that appears under several
                        // presentation arcs from being checked, and reported, more than once.
                        lineitems = lineitems.Distinct().ToList();

                        foreach (string item in lineitems)
                        {
                            string itemHref = txm.GetHrefById(item);

                            // Items whose id has no href, or whose href has no element details,
                            // are skipped silently.
                            if (itemHref != null && itemHref != string.Empty)
                            {
                                XsdElement instElementType = txm.GetElementDetailByHref(itemHref);
                                if (instElementType != null)
                                {
                                    // An item qualifies when it matches any listed CompType type
                                    // or any listed NotCompType condition. If neither property is
                                    // set, both flags stay false and the item is skipped.
                                    bool notCompTypeRes = false, chkCompTypeRes = false;
                                    if (chkEle.CompType != null && chkEle.CompType != string.Empty)
                                    {
                                        // CompType is expected as "DataType:" followed by
                                        // comma-separated type names, for example
                                        // "DataType:monetary,percent". A first part other than
                                        // "DataType" turns off the positive type test, and reading
                                        // index 1 requires the colon to be present.
                                        string[] listOfDateTypes = chkEle.CompType.Split(':');
                                        if (listOfDateTypes != null && listOfDateTypes.Length > 0)
                                        {
                                            if (listOfDateTypes[0] == "DataType")
                                            {
                                                string[] dateTypes = listOfDateTypes[1].Split(',');
                                                if (dateTypes != null && dateTypes.Length > 0)
                                                {
                                                    foreach (string strDT in dateTypes)
                                                    {
                                                        // Names are compared in lower case, so "Monetary"
                                                        // and "monetary" both work, and names the code does
                                                        // not know are ignored. The first name that matches
                                                        // the element's type ends the loop. For
                                                        // "DataType:monetary,percent" and an element typed
                                                        // percentItemType, monetary fails, percent matches
                                                        // and the flag becomes true.
                                                        if (strDT.ToLower() == "monetary")
                                                        {
                                                            if (instElementType.Type == "http://www.xbrl.org/2003/instance:monetaryItemType")
                                                            {
                                                                chkCompTypeRes = true;
                                                                break;
                                                            }
                                                        }
                                                        else if (strDT.ToLower() == "share")
                                                        {
                                                            if (instElementType.Type == "http://www.xbrl.org/2003/instance:sharesItemType")
                                                            {
                                                                chkCompTypeRes = true;
                                                                break;
                                                            }
                                                        }
                                                        else if (strDT.ToLower() == "pershare")
                                                        {
                                                            if (instElementType.Type == "http://www.xbrl.org/dtr/type/numeric:perShareItemType")
                                                            {
                                                                chkCompTypeRes = true;
                                                                break;
                                                            }
                                                        }
                                                        else if (strDT.ToLower() == "percent")
                                                        {
                                                            if (instElementType.Type == "http://www.xbrl.org/dtr/type/numeric:percentItemType")
                                                            {
                                                                chkCompTypeRes = true;
                                                                break;
                                                            }
                                                        }
                                                        else if (strDT.ToLower() == "string")
                                                        {
                                                            if (instElementType.Type == "http://www.xbrl.org/2003/instance:stringItemType")
                                                            {
                                                                chkCompTypeRes = true;
                                                                break;
                                                            }
                                                        }
                                                        else if (strDT.ToLower() == "textblock")
                                                        {
                                                            // Deciding what counts as a text block is left to
                                                            // XbrlType rather than to a single type string.
                                                            if (XbrlType.IsTextBlockType(instElementType.Type))
                                                            {
                                                                chkCompTypeRes = true;
                                                                break;
                                                            }
                                                        }
                                                        else if (strDT.ToLower() == "datetime")
                                                        {
                                                            // Both date-only and date-time item types count as
                                                            // "datetime".
                                                            if(instElementType.Type == "http://www.xbrl.org/2003/instance:dateItemType" || instElementType.Type == "http://www.xbrl.org/2003/instance:dateTimeItemType")
                                                            {
                                                                chkCompTypeRes = true;
                                                                break;
                                                            }
                                                            
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    if (chkEle.NotCompType != null && chkEle.NotCompType != string.Empty)
                                    {
                                        // NotCompType uses the same "DataType:" prefix and list
                                        // format. Only "string" and "textblock" are recognised,
                                        // and each sets the flag when the element is not of that
                                        // kind.
                                        string[] listOfDateTypes = chkEle.NotCompType.Split(':');
                                        if (listOfDateTypes != null && listOfDateTypes.Length > 0)
                                        {
                                            if (listOfDateTypes[0] == "DataType")
                                            {
                                                string[] dateTypes = listOfDateTypes[1].Split(',');
                                                if (dateTypes != null && dateTypes.Length > 0)
                                                {
                                                    foreach (string strDT in dateTypes)
                                                    {
                                                        if (strDT.ToLower() == "string")
                                                        {
                                                            // An element with a monetary type, for example,
                                                            // passes "string" here because it is not a string
                                                            // type.
                                                            if (!XbrlType.IsStringType(instElementType.Type))
                                                            {
                                                                notCompTypeRes = true;
                                                                break;
                                                            }
                                                        }
                                                        else if (strDT.ToLower() == "textblock")
                                                        {
                                                            if (XbrlType.IsNotTextBlockType(instElementType.Type))
                                                            {
                                                                notCompTypeRes = true;
                                                                break;
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    // Reached when the item passed either type test; items that
                                    // fail both produce no results.
                                    if (chkCompTypeRes || notCompTypeRes)
                                    {
                                        string[] strMatching = null;

                                        // MatchPara holds the match parameters separated by '|',
                                        // and each is passed in turn to the selected matcher.
                                        // MatchPara must not be null, since it is split without a
                                        // check.
                                        strMatching = chkEle.MatchPara.Split('|');
                                        // TypeofMatch is compared case-sensitively. An empty
                                        // value, or any value other than Date, Natureofreport or
                                        // Restated, runs no matcher.
                                        if (chkEle.TypeofMatch != null && chkEle.TypeofMatch != string.Empty)
                                        {
                                            if (chkEle.TypeofMatch == "Date")
                                            {
                                                // Gathers the definition dimension sets that include
                                                // the consolidated href. FindAll returns an empty
                                                // list rather than null when none match.
                                                List<DefinitionElementDimension> dimNor = listDefElementDims.FindAll(item1 => item1.DimensionHrefs.Contains(strNOR));
                                                if (dimNor == null)
                                                    dimNor = new List<DefinitionElementDimension>();
                                                // Adding dimNORCons after the sets found means the
                                                // matcher always receives at least one dimension
                                                // set, even when no definition set includes the
                                                // consolidated href.
                                                dimNor.Add(dimNORCons);
                                                if (strMatching != null && strMatching.Length > 0)
                                                {
                                                    foreach (string matchString in strMatching)
                                                    {
                                                        // Each match parameter is run separately against the
                                                        // same line item, instance data and dimension list.
                                                        // Only results with ruleResult false are kept, so
                                                        // passing results are dropped.
                                                        List<BusinessRuleResult> tempElementDateResults = ElementDateMatching(matchString, item, insd, "ComparitiveELR", chkEle.IsignoreDim, dimNor);
                                                        if (tempElementDateResults.Count > 0)
                                                        {
                                                            foreach (BusinessRuleResult resElementDate in tempElementDateResults)
                                                            {
                                                                if (!resElementDate.ruleResult)
                                                                    tempresult.Add(resElementDate);
                                                            }
                                                        }
                                                        tempElementDateResults = null;
                                                    }
                                                }
                                                else
                                                {
                                                    List<BusinessRuleResult> tempElementDateResults = ElementDateMatching("Any", item, insd, "ComparitiveELR", chkEle.IsignoreDim, dimNor);
                                                    if (tempElementDateResults.Count > 0)
                                                    {
                                                        foreach (BusinessRuleResult resElementDate in tempElementDateResults)
                                                        {
                                                            if (!resElementDate.ruleResult)
                                                                tempresult.Add(resElementDate);
                                                        }
                                                    }
                                                    tempElementDateResults = null;
                                                }
                                            }
                                            else if (chkEle.TypeofMatch == "Natureofreport")
                                            {
                                                if (strMatching != null && strMatching.Length > 0)
                                                {
                                                    foreach (string matchString in strMatching)
                                                    {
                                                        // Nature-of-report matching receives no dimension
                                                        // list. Each match parameter is evaluated on its
                                                        // own, and only failing results are kept.
                                                        List<BusinessRuleResult> tempElementCompGrpResults = ElementGroupCompanyMatching(matchString, item, insd, chkEle.IsignoreDim);
                                                        if (tempElementCompGrpResults.Count > 0)
                                                        {
                                                            foreach (BusinessRuleResult resElementDate in tempElementCompGrpResults)
                                                            {
                                                                if (!resElementDate.ruleResult)
                                                                    tempresult.Add(resElementDate);
                                                            }
                                                        }
                                                        tempElementCompGrpResults = null;
                                                    }
                                                }
                                            }
                                            else if (chkEle.TypeofMatch == "Restated")
                                            {
                                                if (strMatching != null && strMatching.Length > 0)
                                                {
                                                    foreach (string matchString in strMatching)
                                                    {
                                                        // Restated matching follows the same pattern,
                                                        // keeping only the failing results for each match
                                                        // parameter.
                                                        List<BusinessRuleResult> tempElementRestResults = ElementRestatedMatching(matchString, item, insd, chkEle.IsignoreDim);
                                                        if (tempElementRestResults.Count > 0)
                                                        {
                                                            foreach (BusinessRuleResult resElementDate in tempElementRestResults)
                                                            {
                                                                if (!resElementDate.ruleResult)
                                                                    tempresult.Add(resElementDate);
                                                            }
                                                        }
                                                        tempElementRestResults = null;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // Appending once per link keeps each link's failures together, in line-item
                    // order, in the output.
                    if (tempresult.Count > 0)
                    {
                        listResult.AddRange(tempresult);
                    }
                }
            }
            // The list is never null. It is empty when no link part resolved or no item failed.
            return listResult;
        }

        /// <summary>
        /// Evaluates an if/then presence rule on instance facts. Unlike the comparative check, it
        /// returns passing results as well as failures. A failure is reported when any fact of
        /// IfElement exists. When IfElement is absent, the outcome depends on ThenElement: present
        /// gives a pass, absent gives a failure, and no ThenElement configured gives a pass. An
        /// IfElement containing "LINKDATA:" is not handled here and yields an empty list.
        /// </summary>
        private List<BusinessRuleResult> CheckElementNotExistsRule(CheckElementNotExists chkEle, InstanceData insd)
        {
            List<BusinessRuleResult> listResult = new List<BusinessRuleResult>();
            List<InstanceElement> elements = new List<InstanceElement>();

            if (!chkEle.IfElement.Contains("LINKDATA:"))
            {
                // Facts are matched by comparing ElementId of each fact's prefixed name with
                // ElementId of the configured IfElement.
                elements = insd.insEls.FindAll(item => item.prefixElement.ElementId() == ExtensionMethods.ElementId(chkEle.IfElement));

                if (elements != null && elements.Count > 0)
                {
                    // Each matching fact gives one failure carrying that fact's context. With
                    // ToCheckContext false the loop stops after the first, so three matching facts
                    // give either three failures or just one.
                    foreach (InstanceElement el in elements)
                    {
                        BusinessRuleResult resElement = new BusinessRuleResult();
                        resElement.RuleType = "CheckElementNotExists";
                        resElement.elementContext = el.contextRef;
                        resElement.IfelementId = chkEle.IfElement;
                        resElement.ruleResult = false;
                        listResult.Add(resElement);
                        if (!chkEle.ToCheckContext)
                            break;
                    }
                }
                else
                {
                    // Reached only when no fact of IfElement exists.
                    if (chkEle.ThenElement != null && chkEle.ThenElement != string.Empty)
                    {
                        elements = insd.insEls.FindAll(item => item.prefixElement.ElementId() == ExtensionMethods.ElementId(chkEle.ThenElement));

                        if (elements != null && elements.Count > 0)
                        {
                            // If/then results have no context, because they describe the instance
                            // as a whole rather than a single fact.
                            BusinessRuleResult resElement = new BusinessRuleResult();
                            resElement.RuleType = "CheckElementNotExists";
                            resElement.elementContext = null;
                            resElement.IfelementId = chkEle.IfElement;
                            resElement.ThenelementId = chkEle.ThenElement;
                            resElement.ruleResult = true;
                            listResult.Add(resElement);
                        }
                        else
                        {
                            BusinessRuleResult resElement = new BusinessRuleResult();
                            resElement.RuleType = "CheckElementNotExists";
                            resElement.elementContext = null;
                            resElement.IfelementId = chkEle.IfElement;
                            resElement.ThenelementId = chkEle.ThenElement;
                            resElement.ruleResult = false;
                            listResult.Add(resElement);
                        }
                    }
                    else
                    {
                        // With no ThenElement configured, the absence of IfElement is enough to
                        // count as a pass.
                        BusinessRuleResult resElement = new BusinessRuleResult();
                        resElement.RuleType = "CheckElementNotExists";
                        resElement.elementContext = null;
                        resElement.IfelementId = chkEle.IfElement;
                        resElement.ruleResult = true;
                        listResult.Add(resElement);
                    }
                }
            }
            // The list is empty only for LINKDATA rules, since every other path adds at least one
            // result.
            return listResult;
        }
        /// <summary>
        /// Compares a serial-to-note mapping read from serialXmlDoc for one link with the instance
        /// facts; custRuleId is compared case-insensitively to choose the check. CUSTOM12 reports
        /// mapped elements that have no facts. CUSTOM11 reports line items of the link that have
        /// facts but no mapping entry. Every result is a failure labelled "CUSTOM1", whichever id
        /// ran. Any other id, or a link that does not resolve, returns an empty list.
        /// </summary>
        private List<BusinessRuleResult> CheckSerialToNotesandTextblock(string strLink, InstanceData insd, XDocument serialXmlDoc, string custRuleId)
        {
            List<BusinessRuleResult> listResult = new List<BusinessRuleResult>();
            
            string fullLink = GetFullExtendedLinkName(strLink);

            SerialToNotesBL objSerialBL = new SerialToNotesBL();
            if (fullLink != null && fullLink != string.Empty)
            {
                if (custRuleId.ToUpper() == "CUSTOM12")
                {
                    // Reads the mapping entries for this link; a null or empty list produces no
                    // results.
                    List<PrimaryElement> primElements = objSerialBL.ReadSerialToNote(serialXmlDoc, fullLink);
                    if (primElements != null && primElements.Count > 0)
                    {
                        foreach (PrimaryElement primEle in primElements)
                        {
                            // A mapped element with at least one fact passes and adds nothing;
                            // only mapped elements with no facts are reported.
                            List<InstanceElement> elements = insd.insEls.FindAll(item => item.prefixElement.ElementId() == ExtensionMethods.ElementId(primEle.ElHref));
                            if (elements != null && elements.Count > 0)
                            {

                            }
                            else
                            {
                                // The failure carries the element id of the mapping's href and
                                // uses the mapped SerialNote as its value, so the result shows the
                                // serial note linked to the missing element.
                                BusinessRuleResult resElement = new BusinessRuleResult();
                                resElement.RuleType = "CUSTOM1";
                                resElement.IfelementId = ExtensionMethods.ElementId(primEle.ElHref);
                                resElement.ruleResult = false;
                                resElement.elementVal = primEle.SerialNote;
                                listResult.Add(resElement);
                            }
                        }
                    }
                }
                if (custRuleId.ToUpper() == "CUSTOM11")
                {
                    List<PrimaryElement> primElements = objSerialBL.ReadSerialToNote(serialXmlDoc, fullLink);
                    // In this branch the link's line items drive the check, and the mapping is
                    // used only as a lookup.
                    List<string> lineitems = LoadExtensionTaxonomy.GetLineItemsFromPresentationArcs(fullLink.ElrPart(), false);
                    // Deduplication stops any line item from being reported more than once.
                    if (lineitems != null)
                        lineitems = lineitems.Distinct().ToList();
                    if (lineitems != null && lineitems.Count > 0)
                    {
                        foreach (string lineItem in lineitems)
                        {
                            List<InstanceElement> elements = insd.insEls.FindAll(item => item.prefixElement.ElementId() == ExtensionMethods.ElementId(lineItem));
                            // Line items with no facts in the instance are skipped, so only items
                            // that are reported in the instance are checked against the mapping.
                            if (elements != null && elements.Count > 0)
                            {
                                if (primElements != null && primElements.Count > 0)
                                {
                                    // The mapping is searched by the element id of ElHref equal
                                    // to the element id of the line item.
                                    PrimaryElement primEle = primElements.Find(item => ExtensionMethods.ElementId(item.ElHref) == ExtensionMethods.ElementId(lineItem));
                                    if (primEle == null)
                                    {
                                        BusinessRuleResult resElement = new BusinessRuleResult();
                                        resElement.RuleType = "CUSTOM1";
                                        resElement.IfelementId = lineItem;
                                        resElement.ruleResult = false;
                                        listResult.Add(resElement);
                                    }
                                }
                                else
                                {
                                    // When the link has no mapping entries at all, every line item
                                    // with facts is reported. IfelementId keeps the line item
                                    // string as returned from the presentation arcs.
                                    BusinessRuleResult resElement = new BusinessRuleResult();
                                    resElement.RuleType = "CUSTOM1";
                                    resElement.IfelementId = lineItem;
                                    resElement.ruleResult = false;
                                    listResult.Add(resElement);
                                }
                            }
                        }
                    }
                }
            }
            return listResult;
        }
        /// <summary>
        /// Reports each fact of a non-text-block line item of the link whose context lacks the
        /// configured consolidated nature-of-report member. Each such fact gives a failure labelled
        /// "Custom3" with the fact's context. Only failures are returned, so an empty list means
        /// every such fact carries the member, or that the link did not resolve.
        /// </summary>
        private List<BusinessRuleResult> CheckCompanyOnlyInConsolidated(string strLink, InstanceData insd)
        {
            List<BusinessRuleResult> listResult = new List<BusinessRuleResult>();

            string fullLink = GetFullExtendedLinkName(strLink);

            // The configured value must have at least three colon-separated parts. It is split
            // before the link is checked, so this holds even when the link is empty. For "A:B:C"
            // the dimension id is "B" and the domain id is "C".
            string strNORIdDim = CommonData._APPCONFIG.NatureOfReportConsolidated.Split(':')[1];
            string strNORIdDom = CommonData._APPCONFIG.NatureOfReportConsolidated.Split(':')[2];

            if (fullLink != null && fullLink != string.Empty)
            {
                List<string> lineitems = LoadExtensionTaxonomy.GetLineItemsFromPresentationArcs(fullLink.ElrPart(), false);
                // A null or empty line-item list yields no results.
                if (lineitems != null && lineitems.Count > 0)
                {
                    lineitems = lineitems.Distinct().ToList();

                    foreach (string item in lineitems)
                    {
                        string itemHref = txm.GetHrefById(item);

                        if (itemHref != null && itemHref != string.Empty)
                        {
                            XsdElement instElementType = txm.GetElementDetailByHref(itemHref);
                            if (instElementType != null)
                            {
                                // Text-block items are excluded; items of every other type,
                                // including numeric and string items, are checked.
                                if (TaxonomyLoader.XbrlType.IsNotTextBlockType(instElementType.Type))
                                {
                                    // Facts are matched on their element id equal to the line item string as
                                    // it stands.
                                    List<InstanceElement> instEles = insd.insEls.FindAll(item1 => item1.prefixElement.ElementId() == item);
                                    if (instEles != null && instEles.Count > 0)
                                    {
                                        foreach (InstanceElement instEle in instEles)
                                        {
                                            // get instance element explicit members
                                            InstanceContext instCon = insd.insCtxs.Find(item1 => item1.Id == instEle.contextRef);

                                            bool isCompExplPresent = false;
                                            // The member counts only when both the dimension id
                                            // and the domain id match. A context with the right
                                            // dimension but another domain, or the right domain
                                            // under another dimension, still fails.
                                            foreach (ExplicitMember item1 in instCon.explicitMembers)
                                            {
                                                if (ExtensionMethods.ElementId(item1.prefixDimension) == strNORIdDim && ExtensionMethods.ElementId(item1.prefixDomain) == strNORIdDom)
                                                {
                                                    isCompExplPresent = true;
                                                    break;
                                                }
                                            }
                                            if (!isCompExplPresent)
                                            {
                                                // Each offending fact gives one failure, so a line
                                                // item reported in three contexts that lack the
                                                // member gives three results.
                                                BusinessRuleResult resElement = new BusinessRuleResult();
                                                resElement.IfelementId = item;
                                                resElement.elementContext = instEle.contextRef;
                                                resElement.RuleType = "Custom3";
                                                resElement.ruleResult = false;
                                                listResult.Add(resElement);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // The returned list is never null.
            return listResult;
        }
    }
}
