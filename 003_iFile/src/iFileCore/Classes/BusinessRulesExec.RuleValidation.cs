/*
 * Runs the active business rules read from the rule XML against an instance and returns the
 * failures as XML text. ValidateCustomBusinessRules first gets everything the rule checks need:
 * the rule list, an optional serial-to-notes document, the scales, the instance scale and the four
 * period dates, which it stores in instance fields, and the extension presentation found in the
 * temp instance folder. It then walks each active rule, applies its precondition, and hands the
 * rule to one checker. The custom value picks the checker; without one, the first rule list that
 * is filled in decides. Each rule's results, with its precondition outcome, go into one
 * FinalBusinessRuleResult. GenerateBusinessOutputXml turns those into Result, Rule and RuleErrMesg
 * elements, listing only the failed checks.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using TaxonomyLoader;
using System.Xml.Linq;
using System.Web;
using System.IO;
using iFile.iFileCustom.Utility;

namespace iFile.iFileCore.Classes
{
    public partial class BusinessRulesExec
    {
        /// <summary>
        /// Method for validating custom business rules
        /// </summary>
        /// <param name="insd">instance information</param>
        /// <returns>validation result</returns>
        public StringBuilder ValidateCustomBusinessRules(InstanceData insd, string srnoPath)
        {
            // When this list is null or empty, no rule runs and the output is just an empty Result
            // element.
            var lstBusinessRule = GetBusinessRulesFromXml();
            XDocument srnoDoc = null;
            // The serial-to-notes document is loaded only if the file exists and its lowercased
            // name, without extension, ends with the SerialNotesWrod constant. Otherwise srnoDoc
            // stays null and the serial-number rules below are skipped. A null or empty srnoPath
            // fails File.Exists, so it is never loaded.
            if (srnoDoc == null)
            {
                string fileTitle = string.Empty;
                fileTitle = Path.GetFileNameWithoutExtension(srnoPath);
                if (File.Exists(srnoPath))
                {
                    if (fileTitle.ToLower().EndsWith(iFile.iFileCustom.Classes.Constant.PriorYearData.SerialNotesWrod))
                    {
                        srnoDoc = XDocument.Load(srnoPath);
                    }
                }

            }
            // These fields are set before any rule runs, so the rule checks called later in the
            // loop see the scales, scale and period dates of this instance.
            m_scales = ScaleDetails.GetScales();
            scale = GetInstanceScale(insd);
            currentStartDate = GetPlaceholderValue.GlobalCurrentStartDate();
            currentEndDate = GetPlaceholderValue.GlobalCurrentEndDate();
            previousStartDate = GetPlaceholderValue.GlobalPreviousStartDate();
            previousEndDate = GetPlaceholderValue.GlobalPreviousEndDate();
            string extpresent = string.Empty;
            // Takes the first file whose full path ends in "_pre.xml". GetFiles returns files in
            // no guaranteed order, so if there are several matches, any one of them may be picked.
            DirectoryInfo directoryInfo = new DirectoryInfo(TempFolderPath.GetTempInstanceFolderPath());
            foreach (FileInfo file in directoryInfo.GetFiles())
            {
                if (file.FullName.EndsWith(@"_pre.xml"))
                {
                    extpresent = file.FullName;
                    break;
                }
            }
            // With no presentation file, SetBlank clears the extension presentation, so a
            // presentation loaded in an earlier run is not used for this instance.
            if (extpresent == string.Empty)
            {
                LoadExtensionTaxonomy.SetBlank();
            }
            else
            {
                LoadExtensionTaxonomy.LoadExtendedPresentation(extpresent);
            }
            StringBuilder sb = new StringBuilder();
            List<FinalBusinessRuleResult> lstFinalResult = new List<FinalBusinessRuleResult>();
            if (lstBusinessRule != null && lstBusinessRule.Count > 0)
            {
                // Only active rules are evaluated. The precondition lookup below searches the full
                // list, so an inactive rule can still act as a precondition.
                List<BusinessRules> lstActiveRule = lstBusinessRule.FindAll(i => i.isActive == true);
                if (lstActiveRule != null && lstActiveRule.Count > 0)
                {
                    foreach (BusinessRules busRuleEle in lstActiveRule)
                    {
                        // Each active rule normally adds exactly one final result, even when it
                        // yields no checks. The two "continue" statements below are the
                        // exceptions.
                        FinalBusinessRuleResult finResult = new FinalBusinessRuleResult();
                        List<BusinessRuleResult> lstRuleResult = new List<BusinessRuleResult>();
                        bool isRuleValid = true;
                        try
                        {
                            // If the precondition id is set and names a known rule,
                            // ExecutePrecondition decides whether the rule runs. An id that
                            // matches no rule leaves isRuleValid true, so the rule runs. The
                            // outcome is stored in PrecondRest either way.
                            if (busRuleEle.preConId != null && busRuleEle.preConId != string.Empty && busRuleEle.preConId != string.Empty)
                            {
                                BusinessRules busPreCondRule = lstBusinessRule.Find(i => i.ruleId == busRuleEle.preConId);
                                if (busPreCondRule != null)
                                {
                                    isRuleValid = ExecutePrecondition(busPreCondRule, insd);
                                }
                            }
                            if (isRuleValid)
                            {
                                // A non-empty custom value picks a custom branch by
                                // case-insensitive match. A value that matches no branch gives a
                                // rule with no results.
                                if (busRuleEle.custRuleVal != null && busRuleEle.custRuleVal != string.Empty)
                                {
                                    // Both CUSTOM11 and CUSTOM12 read the custom-rule entry with
                                    // id Custom11, and the original custom value is passed on to
                                    // the checker.
                                    if (busRuleEle.custRuleVal.ToUpper() == "CUSTOM11" || busRuleEle.custRuleVal.ToUpper() == "CUSTOM12")
                                    {
                                        #region Report Serial Number to Notes
                                        CustomRule custRule = busRuleEle.lstCustRule.Find(i => i.ruleID == CustomRuleEnum.Custom11);
                                        // The "continue" skips the code that records the final
                                        // result, so when no serial-to-notes document was loaded
                                        // this rule is left out of the output entirely, not listed
                                        // as empty.
                                        if (srnoDoc == null)
                                        {
                                            continue;
                                        }
                                        if (custRule != null)
                                        {
                                            if (custRule.ELR_Part != null && custRule.ELR_Part != string.Empty)
                                            {
                                                lstRuleResult.AddRange(CheckSerialToNotesandTextblock(custRule.ELR_Part, insd, srnoDoc, busRuleEle.custRuleVal));
                                            }
                                        }
                                        #endregion
                                    }
                                    else if (busRuleEle.custRuleVal.ToUpper() == "CUSTOM3")
                                    {
                                        #region Consolidated company only
                                        // CUSTOM3 runs the consolidated company-only check for the
                                        // link given in ELR_Part.
                                        CustomRule custRule = busRuleEle.lstCustRule.Find(i => i.ruleID == CustomRuleEnum.Custom3);
                                        if (custRule != null)
                                        {
                                            if (custRule.ELR_Part != null && custRule.ELR_Part != string.Empty)
                                            {
                                                lstRuleResult.AddRange(CheckCompanyOnlyInConsolidated(custRule.ELR_Part, insd));
                                            }
                                        }
                                        #endregion
                                    }

                                    else if (busRuleEle.custRuleVal.ToUpper() == "CUSTOM4")
                                    {
                                        #region Check Serial Number To Notes
                                        // CUSTOM4 needs two links. ELR_Part_ToCmp is expanded to a
                                        // full extended link name and read from the
                                        // serial-to-notes document, and the statements in ELR_Part
                                        // are then checked against that data.
                                        CustomRule custRule = busRuleEle.lstCustRule.Find(i => i.ruleID == CustomRuleEnum.Custom4);
                                        if (srnoDoc == null)
                                        {
                                            continue;
                                        }
                                        if (custRule != null)
                                        {
                                            if (custRule.ELR_Part != null && custRule.ELR_Part != string.Empty)
                                            {
                                                SerialToNotesBL obj = new SerialToNotesBL();
                                                string cmpPart = GetFullExtendedLinkName(custRule.ELR_Part_ToCmp);
                                                var srNoData = obj.ReadSerialToNote(srnoDoc, cmpPart);
                                                lstRuleResult.AddRange(CheckSerialToNotesInStatements(custRule.ELR_Part, srnoDoc, srNoData));
                                            }

                                        }
                                        #endregion
                                    }
                                    else if (busRuleEle.custRuleVal.ToUpper() == "CUSTOM5")
                                    {
                                        #region Check Concept Have Footnote
                                        // For CUSTOM5, ELR_Part only has to be non-empty for the
                                        // check to run; CheckFootNoteAggregatedValues itself uses
                                        // only the instance.
                                        CustomRule custRule = busRuleEle.lstCustRule.Find(i => i.ruleID == CustomRuleEnum.Custom5);
                                        if (custRule != null)
                                        {
                                            if (custRule.ELR_Part != null && custRule.ELR_Part != string.Empty)
                                            {
                                                lstRuleResult.AddRange(CheckFootNoteAggregatedValues(insd));
                                            }
                                        }
                                        #endregion
                                    }
                                }
                                else
                                {
                                    // This is an else-if chain, so a rule that fills several lists
                                    // is checked only against the first one in this order, and the
                                    // rest are ignored.
                                    if (busRuleEle.lstChkElmt != null && busRuleEle.lstChkElmt.Count > 0)
                                    {
                                        foreach (var chkElements in busRuleEle.lstChkElmt)
                                        {
                                            lstRuleResult.AddRange(CheckElementRule(chkElements, insd));
                                        }
                                    }
                                    else if (busRuleEle.lstChkExstElmt != null && busRuleEle.lstChkExstElmt.Count > 0)
                                    {
                                        foreach (var chkElements in busRuleEle.lstChkExstElmt)
                                        {
                                            lstRuleResult.AddRange(CheckElementExistRule(chkElements, insd));
                                        }
                                    }
                                    else if (busRuleEle.lstAtOneValElr != null && busRuleEle.lstAtOneValElr.Count > 0)
                                    {
                                        foreach (var val1 in busRuleEle.lstAtOneValElr)
                                        {
                                            // This checker returns a single result or null, and
                                            // nulls are dropped.
                                            BusinessRuleResult lstRes = ElrAtleastOneValueRule(val1, insd);
                                            if (lstRes != null)
                                            {
                                                lstRuleResult.Add(lstRes);
                                            }

                                        }
                                    }
                                    else if (busRuleEle.lstCmpElr != null && busRuleEle.lstCmpElr.Count > 0)
                                    {
                                        foreach (var cmpelrchk in busRuleEle.lstCmpElr)
                                        {
                                            lstRuleResult.AddRange(ComparitiveELRRule(cmpelrchk, insd));
                                        }
                                    }
                                    else if (busRuleEle.lstChkNotExstElmt != null && busRuleEle.lstChkNotExstElmt.Count > 0)
                                    {
                                        foreach (var chknotexistrule in busRuleEle.lstChkNotExstElmt)
                                        {
                                            lstRuleResult.AddRange(CheckElementNotExistsRule(chknotexistrule, insd));
                                        }
                                    }
                                    else if (busRuleEle.ValidateCalculations.Count > 0)
                                    {
                                        BusinessRulesHelper ruleHelper = new BusinessRulesHelper();
                                        List<BusinessRuleResult> ruleResult = ruleHelper.ValidateCalculationParentChild(busRuleEle.ValidateCalculations, busRuleEle.ValidateCalculationExclude, insd);
                                        if (ruleResult.Count > 0)
                                        {
                                            lstRuleResult.AddRange(ruleResult);
                                        }
                                    }
                                    else if (busRuleEle.ContextChecks.Count > 0)
                                    {
                                        BusinessRulesHelper ruleHelper = new BusinessRulesHelper();
                                        List<BusinessRuleResult> finalRuleResult = new List<BusinessRuleResult>();
                                        foreach (ContextCheck check in busRuleEle.ContextChecks)
                                        {
                                            // Each context check pairs one dimension with its
                                            // required elements and is validated separately.
                                            // Results are added in the order of the checks.
                                            List<BusinessRuleResult> ruleResult = ruleHelper.ValidateContextCheck(check.DimensionId, check.RequiredElementIds, insd);
                                            finalRuleResult.AddRange(ruleResult);
                                            if (ruleResult.Count > 0)
                                            {
                                                lstRuleResult.AddRange(ruleResult);
                                            }
                                        }

                                    }
                                    else if (busRuleEle.ValidateDomainCalculations.Count > 0)
                                    {
                                        BusinessRulesHelper ruleHelper = new BusinessRulesHelper();
                                        List<BusinessRuleResult> ruleResult = ruleHelper.ValidateDomains(busRuleEle.ValidateDomainCalculations, busRuleEle.ValidateDomainCalculationExclude, busRuleEle.DomainCalculationElementExcludes, insd);
                                        if (ruleResult.Count > 0)
                                        {
                                            lstRuleResult.AddRange(ruleResult);
                                        }
                                    }



                                    else if (busRuleEle.IsRollForward)
                                    {
                                        BusinessRulesHelper ruleHelper = new BusinessRulesHelper();
                                        // The roll-forward definitions are read from
                                        // BusinessRulesRollForward.xml, in the same directory as
                                        // the configured business-rules path. The path is joined
                                        // with a backslash.
                                        string A = CommonData.GetPath("BusinessRules");
                                        string FileName = Path.GetDirectoryName(A) + @"\BusinessRulesRollForward.xml";
                                        List<BusinessRuleResult> ruleResult = ruleHelper.BusinessRulesRollForward(FileName, insd, busRuleEle);
                                        if (ruleResult.Count > 0)
                                        {
                                            lstRuleResult.AddRange(ruleResult);
                                        }
                                    }
                                    else if (busRuleEle.CheckTypeds != null && busRuleEle.CheckTypeds.Count > 0)
                                    {
                                        BusinessRulesHelper ruleHelper = new BusinessRulesHelper();
                                        List<BusinessRuleResult> ruleResult = new List<BusinessRuleResult>();
                                        foreach (CheckTyped typd in busRuleEle.CheckTypeds)
                                        {
                                            // The check type is compared case-sensitively.
                                            // CheckAtleastOneTyped runs two checks, the
                                            // at-least-one check and then the total check. Any
                                            // other type adds nothing.
                                            if (typd.TypeOfCheckTyped == "CalculateTypedTotal")
                                            {
                                                ruleResult.AddRange(ruleHelper.CalculateTypedTotal(typd, insd));
                                            }
                                            else if (typd.TypeOfCheckTyped == "CheckAtleastOneTyped")
                                            {
                                                ruleResult.AddRange(ruleHelper.CheckAtleastOneTyped(typd, insd));
                                                ruleResult.AddRange(ruleHelper.CheckTypedForTotal(typd, insd));
                                            }
                                        }
                                        if (ruleResult.Count > 0)
                                        {
                                            lstRuleResult.AddRange(ruleResult);
                                        }
                                    }
                                    else if (busRuleEle.CheckNoteNumberHidden)
                                    {
                                        // This check and the company-label check below take no
                                        // instance data, and they run only when their flag is set
                                        // and every earlier list is empty.
                                        BusinessRulesHelper ruleHelper = new BusinessRulesHelper();
                                        List<BusinessRuleResult> ruleResult = ruleHelper.CheckNoteNumberHidden();
                                        if (ruleResult.Count > 0)
                                        {
                                            lstRuleResult.AddRange(ruleResult);
                                        }
                                    }
                                    else if (busRuleEle.CheckCompanyLabelHidden)
                                    {
                                        BusinessRulesHelper ruleHelper = new BusinessRulesHelper();
                                        List<BusinessRuleResult> ruleResult = ruleHelper.CheckCompanyLabelHidden();
                                        if (ruleResult.Count > 0)
                                        {
                                            lstRuleResult.AddRange(ruleResult);
                                        }
                                    }
                                    else if (busRuleEle.lstChkAtloneTrueCond != null && busRuleEle.lstChkAtloneTrueCond.Count > 0)
                                    {
                                        foreach (var chkatoneTrueCond in busRuleEle.lstChkAtloneTrueCond)
                                        {
                                            bool isv = false;
                                            // Only the returned list is used; the out flag isv is
                                            // not read here.
                                            List<BusinessRuleResult> lstRes = CheckForAtleastOneTrueConditionRule(chkatoneTrueCond, insd, out isv);

                                            if (lstRes != null && lstRes.Count > 0)
                                            {
                                                lstRuleResult.AddRange(lstRes);
                                            }

                                        }
                                    }

                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // The exception is logged and not rethrown, so one failing rule does
                            // not stop the others. The code after the catch still records the
                            // rule.
                            ApplicationLog.WriteLog(ex);
                        }
                        //Final result is stored here
                        finResult.businessRule = busRuleEle;
                        finResult.PrecondRest = isRuleValid;
                        finResult.lstRuleResult = lstRuleResult;
                        lstFinalResult.Add(finResult);
                    }
                }
            }

            // The output covers every recorded rule, including those whose precondition failed,
            // which appear with no error lines.
            StringBuilder xmlString = GenerateBusinessOutputXml(lstFinalResult);
            return xmlString;
        }

        /// <summary>
        /// Method for business rule validation
        /// </summary>
        /// <param name="lstFinalResult">final result</param>
        /// <returns>validation result</returns>
        private StringBuilder GenerateBusinessOutputXml(List<FinalBusinessRuleResult> lstFinalResult)
        {
            // The XML is built by joining strings, with attribute values in single quotes, so
            // every value placed inside an attribute must not contain a bare apostrophe.
            StringBuilder sb = new StringBuilder();
            sb.Append("<Result>\n");
            if (lstFinalResult != null && lstFinalResult.Count > 0)
            {

                foreach (FinalBusinessRuleResult finalResult in lstFinalResult)
                {
                    BusinessRules businessRule = finalResult.businessRule;
                    // A Rule element is written for each final result, so rules that pass appear
                    // as empty Rule elements.
                    sb.Append("<Rule Id='" + businessRule.ruleId + "' Type='" + businessRule.ruleType + "'>\n");
                    foreach (BusinessRuleResult result in finalResult.lstRuleResult)
                    {
                        // Only failed checks (ruleResult false) produce RuleErrMesg lines.
                        if (!result.ruleResult)
                        {
                            // The label and message use the "then" element when one is set, and
                            // the "if" element otherwise. The ElementId attribute below always
                            // uses the "if" element. For example, if "a" and then "b" gives a
                            // message about b with ElementId a.
                            string elementId = ExtensionMethods.ElementId(result.IfelementId);
                            string errorLabelId = ExtensionMethods.ElementId(result.IfelementId);
                            if (result.ThenelementId != null && result.ThenelementId != string.Empty)
                            {
                                elementId = ExtensionMethods.ElementId(result.ThenelementId);
                                errorLabelId = ExtensionMethods.ElementId(result.ThenelementId);
                            }
                            // The href comes from the taxonomy by element id, and the label lookup
                            // below needs it.
                            string href = txm.GetHrefById(errorLabelId);
                            string erromsg = businessRule.errorMessage;
                            // [ElementID] is always replaced with the element id. [ElementLabel]
                            // is replaced only when an href is found; otherwise the placeholder
                            // stays in the message as literal text.
                            erromsg = erromsg.Replace("[ElementID]", errorLabelId);
                            // The null check makes sure contextRef is written as an empty string
                            // when the result has no context.
                            string context = Convert.ToString(result.elementContext);
                            if (context == null)
                            {
                                context = "";
                            }

                            if (href != null && href != string.Empty)
                            {
                                if (erromsg.Contains("[ElementLabel]"))
                                {
                                    // The label comes from the standard XBRL label role.
                                    elementId = txm.GetLabelValue(href, "http://www.xbrl.org/2003/role/label");
                                    erromsg = erromsg.Replace("[ElementLabel]", elementId);
                                }
                            }
                            #region fix for special char
                            string ELRName = string.Empty;
                            if(result.elrName != null && result.elrName != string.Empty)
                            {
                                // SecurityElement.Escape replaces <, >, &, ' and " with XML
                                // entities, so the link name cannot end the quoted attribute. An
                                // empty name is written as an empty attribute.
                                ELRName = System.Security.SecurityElement.Escape(result.elrName);
                            }
                            // The message is HTML-encoded, and any apostrophes left after encoding
                            // are then removed so they cannot end the single-quoted ErrMessage
                            // attribute. For example, "it's <x>" becomes "its &lt;x&gt;".
                            erromsg = System.Web.HttpUtility.HtmlEncode(erromsg).Replace("'", "");
                            sb.Append("<RuleErrMesg ElementId='" +
                                ExtensionMethods.ElementId(result.IfelementId) + "' "
                                + "contextRef='" + context + "' "
                                + "ELRName='" + ELRName + "' "
                                + "ErrMessage='" + erromsg + "' />\n");
                            #endregion
                        }

                    }

                    // Closes the Rule element opened for this final result, after all its error
                    // lines.
                    sb.Append(" </Rule>\n");
                }


            }
            // The root is closed and the text is returned as a StringBuilder for the caller to
            // parse or save.
            sb.Append("</Result>");
            return sb;
        }

    }
}
