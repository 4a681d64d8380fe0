/*
 * Evaluates element-level business rules over an InstanceData's facts (insEls) and contexts
 * (insCtxs), and each method returns a new list of BusinessRuleResult entries.
 * ElementGroupCompanyMatching and ElementRestatedMatching share one pipeline. They pick facts by
 * element id, optionally drop those whose context carries a dimension accepted by
 * TypedMembers.isValidDim, and then split the facts by whether their context holds the
 * dimension/domain pair configured in NatureOfReportConsolidated. ElementGroupCompanyMatching
 * reports facts found in one group while the other group is empty; ElementRestatedMatching reports
 * a group that lacks facts for the current period, the previous period or some other period.
 * CheckElementRule evaluates an if/then condition from a CheckElement, using ProcessElementValue
 * for bracketed element expressions and IsValueCompare for every comparison.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using TaxonomyLoader;

namespace iFile.iFileCore.Classes
{
    /// <summary>
    /// This class is used to execute the business rules that are defined inside the taxonomyextension xml file.
    /// </summary>
    public partial class BusinessRulesExec
    {
        #region Business Rules

        /// <summary>
        /// This method process the rule which applies to the elements and gives out the resultant list.
        /// </summary>
        /// <param name="strTag">strTag specifies the nature of the report</param>
        /// <param name="elementId">elementId specifies the specific element id </param>
        /// <param name="insd">insd specifies a instance file which contains inside elements and contexts</param>
        /// <param name="IsignoreDim">IsignoreDim specifies whether to ignore dimension if it is present</param>
        /// <returns>List<BusinessRuleResult></returns>
        private List<BusinessRuleResult> ElementGroupCompanyMatching(string strTag, string elementId, InstanceData insd, bool IsignoreDim)
        {
            // Stays empty when no fact qualifies or when strTag is neither "Consolidated" nor
            // "Separate".
            List<BusinessRuleResult> result = new List<BusinessRuleResult>();

            // This list is to store all the elements that belong to the current document type and has the specific id provided.
            List<InstanceElement> allMatchingElement = new List<InstanceElement>();

            // This list is to store all the elements that relates to the current document type and has the specific element id provided.
            List<InstanceElement> refMatchingElement = new List<InstanceElement>();

            // These two strings specifies the dimension and domain id used solely to extend the rule feature of the tool. 

            string strTypedDim = CommonData._APPCONFIG.NatureOfReportConsolidated.Split(':')[1];
            // Both ids come from the colon-separated NatureOfReportConsolidated setting: part 1,
            // read on the line above, is the dimension and part 2 is the domain. The setting
            // therefore needs at least three parts, or the indexing throws.
            string strTypedDom = CommonData._APPCONFIG.NatureOfReportConsolidated.Split(':')[2];

            // This list is used to fetch all elements in the generated instance that have the specific element id.
            List<InstanceElement> instmElement = insd.insEls.FindAll(m => m.prefixElement.ElementId() == elementId);
            // Holds the candidate facts that survive the optional dimension filter below; every
            // later step works from this list.
            List<InstanceElement> instmeleNdim = new List<InstanceElement>();

            // The below code panel is to handle all the elements which does not have any dimension and is just a month bound element.
            if (IsignoreDim)
            {

                if (instmElement != null && instmElement.Count > 0)
                {

                    foreach (InstanceElement instEle in instmElement)
                    {

                        // A fact's context is the first one whose Id equals the fact's contextRef.
                        InstanceContext instCtx = insd.insCtxs.Find(m => m.Id == instEle.contextRef);

                        bool instFlage = false;

                        // One explicit member whose dimension passes isValidDim is enough to drop
                        // the fact. A context with no explicit members keeps its fact.
                        foreach (ExplicitMember _expMem in instCtx.explicitMembers)
                        {
                            if (TypedMembers.isValidDim(_expMem.prefixDimension.ElementId()))
                            {
                                instFlage = true;
                                break;
                            }
                        }
                        if (!instFlage)
                        {
                            instmeleNdim.Add(instEle);
                        }
                    }
                }
            

            }
            else
            {
                // Without the filter, the same list object is used, so every fact with the element
                // id goes on to the period check.
                instmeleNdim = instmElement;
            }

            if (instmeleNdim != null && instmeleNdim.Count > 0)
            {
                foreach (InstanceElement instEle in instmeleNdim)
                {
                    InstanceContext instCtx = insd.insCtxs.Find(m => m.Id == instEle.contextRef);

                    bool instFlage = false;

                    // An instant fact is kept only when it falls on the current or the previous
                    // period end date.
                    if (instCtx.IsInstant)
                    {
                        if (instCtx.InstanceDate != currentEndDate && instCtx.InstanceDate != previousEndDate)
                        {
                            continue;
                        }
                    }
                    else
                    {
                        if (!(instCtx.IsInstant))
                        {
                            // A duration fact is kept only when its start and end both match the
                            // current period, or both match the previous one. For example, a
                            // current start paired with a previous end fails both tests and is
                            // skipped.
                            if (instCtx.PeriodStartDate != currentStartDate || instCtx.PeriodEndDate != currentEndDate)
                            {
                                if (instCtx.PeriodStartDate != previousStartDate || instCtx.PeriodEndDate != previousEndDate)
                                {
                                    continue;
                                }
                            }
                        }
                    }

                    // A fact joins the reference group only when one explicit member matches both
                    // the configured dimension and the configured domain; a dimension match with a
                    // different domain does not count.
                    foreach (ExplicitMember _expMem in instCtx.explicitMembers)
                    {
                        if (_expMem.prefixDimension.ElementId() == strTypedDim && _expMem.prefixDomain.ElementId() == strTypedDom)
                        {
                            instFlage = true;
                            break;
                        }
                    }

                    // refMatchingElement collects facts carrying the configured pair, and
                    // allMatchingElement collects the rest.
                    if (instFlage)
                    {
                        refMatchingElement.Add(instEle);
                    }
                    else
                    {
                        allMatchingElement.Add(instEle);
                    }

                }
            }

            // The below panel of code handles the elements MUST appear in either standalone, consolidated or both.
            if (strTag == "Consolidated")
            {
                // Consolidated: each fact without the configured pair needs a counterpart that has
                // it.
                if (allMatchingElement != null && allMatchingElement.Count > 0)
                {
                    foreach (InstanceElement instElement in allMatchingElement)
                    {

                        // Every fact in refMatchingElement already has this element id, so this
                        // lookup is empty exactly when no fact carries the configured pair.
                        // Example: two facts without the pair and none with it give two failing
                        // results, one per context.
                        List<InstanceElement> strMtcRefs = refMatchingElement.FindAll(m => m.prefixElement.ElementId() == elementId);

                        if (strMtcRefs == null || strMtcRefs.Count <= 0)
                        {
                            BusinessRuleResult _buR = new BusinessRuleResult();

                            _buR.IfelementId = elementId;
                            _buR.elementContext = instElement.contextRef;

                            // Results from this method carry the "ComparitiveELR" label and are
                            // always failures.
                            _buR.RuleType = "ComparitiveELR";
                            _buR.ruleResult = false;

                            result.Add(_buR);
                        }
                    }
                }
            }
            else if (strTag == "Separate")
            {
                // Separate mirrors the Consolidated case: each fact with the configured pair fails
                // when no fact without it exists.
                if (refMatchingElement != null && refMatchingElement.Count > 0)
                {
                    foreach (InstanceElement instMtchEle in refMatchingElement)
                    {

                        List<InstanceElement> strMtcRefs = allMatchingElement.FindAll(m => m.prefixElement.ElementId() == elementId);

                        if (strMtcRefs == null || strMtcRefs.Count <= 0)
                        {
                            BusinessRuleResult _buR = new BusinessRuleResult();

                            _buR.IfelementId = elementId;
                            _buR.elementContext = instMtchEle.contextRef;

                            _buR.RuleType = "ComparitiveELR";
                            _buR.ruleResult = false;

                            result.Add(_buR);
                        }
                    }
                }
            }
            // Holds only failures, one for each fact in the group that has no counterpart.
            return result;

        }

        /// <summary>
        /// This method process the rule which applies to restated elements and gives out the resultant list.
        /// </summary>
        /// <param name="strTag">strTag strTag specifies the nature of the report</param>
        /// <param name="elementId">elementId specifies the specific element id </param>
        /// <param name="insd">insd specifies a instance file which contains inside elements and contexts</param>
        /// <param name="IsignoreDim">IsignoreDim specifies whether to ignore dimension if it is present</param>
        /// <returns></returns>
        private List<BusinessRuleResult> ElementRestatedMatching(string strTag, string elementId, InstanceData insd, bool IsignoreDim)
        {
            List<BusinessRuleResult> result = new List<BusinessRuleResult>();

            // The element id is mapped to its taxonomy href, because the mandatory list is keyed
            // by href.
            string strElementHref = txm.GetHrefById(elementId);

            // Only elements listed in _MANDATORYELEMENT are checked; an unknown or non-mandatory
            // element returns an empty list.
            if (strElementHref == null || !CommonData._MANDATORYELEMENT.Contains(strElementHref))
            {
                return result;
            }

            List<InstanceElement> allMatchingElement = new List<InstanceElement>();

            List<InstanceElement> refMatchingElement = new List<InstanceElement>();            

            string strTypedDim = CommonData._APPCONFIG.NatureOfReportConsolidated.Split(':')[1];
            // The same colon-separated setting supplies the dimension (part 1) and the domain
            // (part 2) as in ElementGroupCompanyMatching.
            string strTypedDom = CommonData._APPCONFIG.NatureOfReportConsolidated.Split(':')[2];

            List<InstanceElement> instmElement = insd.insEls.FindAll(m => m.prefixElement.ElementId() == elementId);
            List<InstanceElement> instmeleNdim = new List<InstanceElement>();

            // The below code panel is to handle all the elements which does not have any dimension and is just a month bound element.     
            if (IsignoreDim)
            {
                if (instmElement != null && instmElement.Count > 0)
                {
                    foreach (InstanceElement instEle in instmElement)
                    {

                        InstanceContext instCtx = insd.insCtxs.Find(m => m.Id == instEle.contextRef);

                        bool instFlage = false;

                        foreach (ExplicitMember _expMem in instCtx.explicitMembers)
                        {
                            if (TypedMembers.isValidDim(_expMem.prefixDimension.ElementId()))
                            {
                                instFlage = true;
                                break;
                            }
                        }
                        if (!instFlage)
                        {
                            instmeleNdim.Add(instEle);
                        }
                    }
                }
            
            }
            else
            {
                // Unfiltered, every fact with the element id is classified.
                instmeleNdim = instmElement;
            }

            // There is no period filter here, unlike ElementGroupCompanyMatching, because every
            // period is sorted into one of three classes below.
            if (instmeleNdim != null && instmeleNdim.Count > 0)
            {
                foreach (InstanceElement instEle in instmeleNdim)
                {
                    InstanceContext instCtx = insd.insCtxs.Find(m => m.Id == instEle.contextRef);

                    bool instFlage = false;

                    foreach (ExplicitMember _expMem in instCtx.explicitMembers)
                    {
                        if (_expMem.prefixDimension.ElementId() == strTypedDim && _expMem.prefixDomain.ElementId() == strTypedDom)
                        {
                            instFlage = true;
                            break;
                        }
                    }
                    if (instFlage)
                    {
                        refMatchingElement.Add(instEle);
                    }
                    else
                    {
                        allMatchingElement.Add(instEle);
                    }

                }

                // tgFlag marks a current-period fact, prFlag a previous-period fact and atFlag a
                // fact for any other period.
                bool tgFlag = false, prFlag = false, atFlag = false;

                string tgCurrentElements = string.Empty;
                string tgPrevElements = string.Empty;
                string tgAllElements = string.Empty;
                string tgElementRef = string.Empty;

                if (allMatchingElement != null && allMatchingElement.Count > 0)
                {
                    foreach (InstanceElement instEle in allMatchingElement)
                    {
                        InstanceContext instCtx = insd.insCtxs.Find(m => m.Id == instEle.contextRef);

                        // An instant fact is classed by its date alone: the current end date, then
                        // the previous end date, otherwise "other".
                        if (instCtx.IsInstant)
                        {
                            if (instCtx.InstanceDate == currentEndDate)
                            {
                                // Each class keeps only the context of the last fact seen in it.
                                tgCurrentElements = instEle.contextRef;
                                tgFlag = true;
                            }
                            else if (instCtx.InstanceDate == previousEndDate)
                            {
                                tgPrevElements = instEle.contextRef;
                                prFlag = true;
                            }
                            else
                            {
                                tgAllElements = instEle.contextRef;
                                atFlag = true;
                            }
                        }
                        else
                        {
                            // A duration fact needs both its start and its end to match before it
                            // is classed as current or previous; any partial match counts as
                            // "other".
                            if (instCtx.PeriodEndDate == currentEndDate && instCtx.PeriodStartDate == currentStartDate)
                            {
                                tgCurrentElements = instEle.contextRef;
                                tgFlag = true;
                            }
                            else if (instCtx.PeriodEndDate == previousEndDate && instCtx.PeriodStartDate == previousStartDate)
                            {
                                tgPrevElements = instEle.contextRef;
                                prFlag = true;
                            }
                            else
                            {
                                tgAllElements = instEle.contextRef;
                                atFlag = true;
                            }
                        }

                        // This value is replaced below before any result uses it.
                        tgElementRef = instEle.contextRef;

                    }

                    // A result is raised unless the group has facts in all three classes. Example:
                    // facts for the current and previous periods only leave atFlag false, so one
                    // failing result names the current-period context.
                    if (!(prFlag) || !(tgFlag) || !(atFlag))
                    {
                        // The reported context is chosen by preference: current, then previous,
                        // then other.
                        if (tgFlag)
                            tgElementRef = tgCurrentElements;
                        else if (prFlag)
                            tgElementRef = tgPrevElements;
                        else
                            tgElementRef = tgAllElements;

                        BusinessRuleResult _buR = new BusinessRuleResult();

                        _buR.IfelementId = elementId;
                        _buR.elementContext = tgElementRef;
                        // No RuleType is set here, unlike the other methods in this class.
                        _buR.ruleResult = false;

                        // At most one result is added for this group.
                        result.Add(_buR);
                    }
                }

                // The flags and contexts are reset so that the reference group is judged on its
                // own facts only.
                tgFlag = false;
                prFlag = false;
                atFlag = false;

                tgCurrentElements = string.Empty;
                tgPrevElements = string.Empty;
                tgAllElements = string.Empty;
                tgElementRef = string.Empty;

                // The same three-class test is applied to the facts carrying the configured pair;
                // an empty group adds nothing.
                if (refMatchingElement != null && refMatchingElement.Count > 0)
                {
                    foreach (InstanceElement instEle in refMatchingElement)
                    {
                        InstanceContext instCtx = insd.insCtxs.Find(m => m.Id == instEle.contextRef);

                        if (instCtx.IsInstant)
                        {
                            if (instCtx.InstanceDate == currentEndDate)
                            {
                                tgCurrentElements = instEle.contextRef;
                                tgFlag = true;
                            }
                            else if (instCtx.InstanceDate == previousEndDate)
                            {
                                tgPrevElements = instEle.contextRef;
                                prFlag = true;
                            }
                            else
                            {
                                tgAllElements = instEle.contextRef;
                                atFlag = true;
                            }
                        }
                        else
                        {
                            if (instCtx.PeriodEndDate == currentEndDate && instCtx.PeriodStartDate == currentStartDate)
                            {
                                tgCurrentElements = instEle.contextRef;
                                tgFlag = true;
                            }
                            else if (instCtx.PeriodEndDate == previousEndDate && instCtx.PeriodStartDate == previousStartDate)
                            {
                                tgPrevElements = instEle.contextRef;
                                prFlag = true;
                            }
                            else
                            {
                                tgAllElements = instEle.contextRef;
                                atFlag = true;
                            }
                        }

                    }

                    if (!(prFlag) || !(tgFlag) || !(atFlag))
                    {
                        if (tgFlag)
                            tgElementRef = tgCurrentElements;
                        else if (prFlag)
                            tgElementRef = tgPrevElements;
                        else
                            tgElementRef = tgAllElements;

                        BusinessRuleResult _buR = new BusinessRuleResult();

                        _buR.IfelementId = elementId;
                        _buR.elementContext = tgElementRef;
                        _buR.ruleResult = false;

                        result.Add(_buR);
                    }
                }

                allMatchingElement = null;
                refMatchingElement = null;
                instmeleNdim = null;
            }
            // Holds zero, one or two failures, at most one for each group.
            return result;
        }

        /// <summary>
        /// This method process the custom defined check element rule.
        /// </summary>
        /// <param name="chkEle">chkEle is a reference to custom rule which specifies the corresponding rule.</param>
        /// <param name="insd">insd specifies the instance data which is used to apply the rule.</param>
        /// <returns>List<BusinessRuleResult></returns>
        private List<BusinessRuleResult> CheckElementRule(CheckElement chkEle, InstanceData insd)
        {
            // Receives at most one result in the bracketed form, and at most one per if-fact in
            // the plain form.
            List<BusinessRuleResult> brs = new List<BusinessRuleResult>();

            string strIfEle = string.Empty;
            string strIfCons = string.Empty;
            BusinessRuleResult _br;

            // A "(" in IfElement selects the expression form resolved by ProcessElementValue;
            // otherwise IfElement is a plain element id or an "any:" type selector.
            if (chkEle.IfElement.Contains("("))
            {
                // This panel handles when the IfElement has a typed dimension so that the operator is checked against these dimensions for a value or duration.

                strIfEle = ProcessElementValue(chkEle.IfElement, false, insd);

                // A null or empty if-value yields no result at all.
                if (strIfEle != null && strIfEle != string.Empty)
                {
                    // A constant containing "EL:" is itself resolved as an element value (second
                    // argument true); any other constant is compared literally, without splitting
                    // on '|'.
                    if (chkEle.IfConstant.Contains("EL:"))
                        strIfCons = ProcessElementValue(chkEle.IfConstant, true, insd);
                    else
                        strIfCons = chkEle.IfConstant;

                    _br = new BusinessRuleResult();

                    // In this form, a single comparison decides the if-condition.
                    if (IsValueCompare(chkEle.IfOperator, strIfEle, strIfCons))
                    {

                        if (chkEle.ThenElement != null && chkEle.ThenElement != string.Empty)
                        {

                            // The then-step is handled only for a bracketed then-element;
                            // otherwise _br keeps the RuleType it was constructed with.
                            if (chkEle.ThenElement.Contains("("))
                            {
                                // The then-value is compared with each pipe-separated then-constant,
                                // as for explicit elements; a then-element not in the instance
                                // leaves the rule not applicable.
                                strIfEle = ProcessElementValue(chkEle.ThenElement, false, insd);

                                // Only a null then-value skips the check; an empty string is still
                                // compared against the constants.
                                if (strIfEle != null)
                                {
                                    bool thCondFlag = false;

                                    // The then-condition passes when any pipe-separated
                                    // then-constant matches.
                                    foreach (string strCons in chkEle.ThenConstant.Split('|'))
                                    {
                                        if (IsValueCompare(chkEle.ThenOperator, strIfEle, strCons))
                                        {
                                            thCondFlag = true;
                                            break;
                                        }
                                    }

                                    _br.RuleType = "CheckElement";
                                    _br.elementContext = null;
                                    // The reported ids are the text before the first "(".
                                    _br.IfelementId = chkEle.IfElement.Split('(')[0];
                                    _br.ThenelementId = chkEle.ThenElement.Split('(')[0];
                                    _br.ruleResult = thCondFlag;
                                }
                            }
                        }
                    }
                    else
                    {
                        // A failed if-condition with a then-element means the rule does not apply,
                        // so RuleType is null. Without a then-element, the failure is recorded
                        // with the if-element on both sides.
                        if (chkEle.ThenElement != null && chkEle.ThenElement != string.Empty)
                            _br.RuleType = null;
                        else
                        {
                            _br.RuleType = "CheckElement";
                            _br.elementContext = null;
                            _br.IfelementId = chkEle.IfElement.Split('(')[0];
                            _br.ThenelementId = chkEle.IfElement.Split('(')[0];

                            _br.ruleResult = false;
                        }
                    }

                    // A null RuleType marks a rule that does not apply, so it adds no entry.
                    if (_br.RuleType != null)
                    {
                        brs.Add(_br);
                    }
                }
            }
            else
            {
                List<InstanceElement> chkElements = new List<InstanceElement>();


                // The "any:" selector is matched without regard to case. The text after the first
                // colon names a type, and only "monetary" collects facts.
                if (chkEle.IfElement.ToLower().Contains("any:"))
                {
                    if (chkEle.IfElement.ToUpper().Contains(":"))
                    {
                        // Example: "any:monetary" splits into "any" and "monetary", and
                        // conditionType becomes "monetary".
                        string[] ifconditions = chkEle.IfElement.Split(':');

                        if (ifconditions.Length > 1)
                        {
                            string conditionType = ifconditions[1];

                            foreach (InstanceElement _insTanceLement in insd.insEls)
                            {

                                // Each fact's element is resolved through its href to schema
                                // details; a fact lacking either is skipped.
                                string _href = txm.GetHrefById(_insTanceLement.prefixElement.ElementId());

                                if (_href != null && _href != string.Empty)
                                {
                                    XsdElement _elementdetails = txm.GetElementDetailByHref(_href);

                                    if (_elementdetails != null)
                                    {
                                        if (conditionType.ToLower() == "monetary")
                                        {
                                            // Only an exact match on the XBRL monetaryItemType
                                            // string selects a fact.
                                            if (_elementdetails.Type == "http://www.xbrl.org/2003/instance:monetaryItemType")
                                            {
                                                chkElements.Add(_insTanceLement);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    // A plain IfElement selects facts by exact element id.
                    chkElements = insd.insEls.FindAll(m => m.prefixElement.ElementId() == chkEle.IfElement);
                }
                             

                if (chkElements != null && chkElements.Count > 0)
                {
                    string strIfConstant = chkEle.IfConstant;

                    // Example: IfConstant "A|B" passes a fact when IsValueCompare holds for "A" or
                    // for "B".
                    string[] constantList = strIfConstant.Split('|');

                    foreach (InstanceElement instEle in chkElements)
                    {
                        _br = new BusinessRuleResult();

                        bool ifCondFlag = false;

                        foreach (string strCons in constantList)
                        {
                            // The comparison uses the fact's raw value string.
                            if (IsValueCompare(chkEle.IfOperator, instEle.value, strCons))
                            {
                                ifCondFlag = true;
                                break;
                            }
                        }

                        if (ifCondFlag)
                        {
                            if (chkEle.ThenElement != null && chkEle.ThenElement != string.Empty)
                            {
                                List<InstanceElement> allCheEle;

                                if (chkEle.ToCheckContext)
                                {
                                    // Context checking takes only the then-element's facts
                                    // reported in the if-element's context.
                                    allCheEle = insd.insEls.FindAll(m => m.prefixElement == (chkEle.ThenElement) && m.contextRef == instEle.contextRef);
                                }
                                else
                                {
                                    // Then-facts are matched by comparing prefixElement directly
                                    // with ThenElement, not by ElementId() as for the if-element,
                                    // so ThenElement must be written as the prefixed name.
                                    allCheEle = insd.insEls.FindAll(m => m.prefixElement == (chkEle.ThenElement));
                                }

                                // When no then-fact is found, the rule does not apply to this
                                // if-fact.
                                if (allCheEle != null && allCheEle.Count > 0)
                                {
                                    foreach (InstanceElement thenEle in allCheEle)
                                    {
                                        string _tmConsParam = chkEle.ThenConstant;
                                        // The then-constants are split on '|' in the same way as
                                        // the if-constants.
                                        string[] constantListt = _tmConsParam.Split('|');

                                        bool thCondFlag = false;

                                        foreach (string strCons in constantListt)
                                        {
                                            if (IsValueCompare(chkEle.ThenOperator, thenEle.value, strCons))
                                            {
                                                thCondFlag = true;
                                                break;
                                            }
                                        }

                                        // The result is overwritten on every pass until a
                                        // then-element fails the then-condition, so the rule passes
                                        // only when every matching then-element meets it, and a
                                        // failure keeps the failing element id.
                                        _br.RuleType = "CheckElement";
                                        _br.elementContext = instEle.contextRef;
                                        _br.IfelementId = instEle.prefixElement.ElementId();
                                        _br.ThenelementId = thenEle.prefixElement.ElementId();
                                        _br.ruleResult = thCondFlag;

                                        // Stopping here keeps the failing then-element in the
                                        // result.
                                        if (!thCondFlag)
                                            break;
                                    }
                                }
                                else
                                {
                                    // No then-fact to test, so this if-fact yields no entry.
                                    _br.RuleType = null;
                                }
                            }
                            else
                            {
                                // With no then-element, a satisfied if-condition is recorded as a
                                // pass with the if-element on both sides.
                                _br.RuleType = "CheckElement";
                                _br.elementContext = instEle.contextRef;
                                _br.IfelementId = instEle.prefixElement.ElementId();
                                _br.ThenelementId = instEle.prefixElement.ElementId();
                                _br.ruleResult = ifCondFlag;
                            }
                        }
                        else
                        {
                            // If the condition failed: a then-element makes the rule inapplicable,
                            // and without one the failure is recorded.
                            if (chkEle.ThenElement != null && chkEle.ThenElement != string.Empty)
                                _br.RuleType = null;
                            else
                            {
                                _br.RuleType = "CheckElement";
                                _br.elementContext = instEle.contextRef;
                                _br.IfelementId = instEle.prefixElement.ElementId();
                                _br.ThenelementId = instEle.prefixElement.ElementId();
                                _br.ruleResult = ifCondFlag;
                            }
                        }

                        // Only results with a RuleType are added.
                        if (_br.RuleType != null)
                        {
                            brs.Add(_br);
                        }

                        // Without context checking, only the first if-fact is evaluated and its
                        // then-check spans every context. With it, each if-fact is checked against
                        // its own context.
                        if (!chkEle.ToCheckContext)
                        {
                            break;
                        }
                    }
                }
            }
            // For plain elements, the list holds up to one entry per evaluated if-fact; in the
            // bracketed form, it holds at most one.
            return brs;
        }

        #endregion
    }
}
