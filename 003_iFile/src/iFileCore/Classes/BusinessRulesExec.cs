/*
 * Reads the business-rule definitions from an XML document and turns each Rule element into a
 * BusinessRules object for the validation code to use. GetBusinessRulesFromXml walks every Rule,
 * copies its own attributes, then scans all nested elements and sorts each one by element name
 * into typed check lists or flag settings on that rule. The static predicates further down pick
 * single entries out of those lists: the rule with id AS03, three named custom rules, and some
 * date-related instance elements. The four date fields are instance state of this partial class
 * and are not read or written by the XML reader.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Windows.Forms;
using System.Xml.Linq;
using System.Web;
using TxT = TXTextControl;




namespace iFile.iFileCore.Classes
{
    public partial class BusinessRulesExec
    {
        /// <summary>
        /// This method returns the list of BusinessRules Object by reading the BusinessRules.xml
        /// </summary>
        /// <returns>List<BusinessRules>Object</returns>
        public List<BusinessRules> GetBusinessRulesFromXml()
        {
            #region Local Variables
            // One entry is added per Rule element, in document order, so a caller can rely on the
            // list order matching the XML.
            List<BusinessRules> lstBusinessRules = new List<BusinessRules>();
            // The document comes from CommonData under the key BusinessRules; when that lookup
            // yields null the method returns null, not an empty list, so callers must check for
            // both cases.
            XDocument xDoc = CommonData.GetXml("BusinessRules");
            #endregion

            #region Read XML
            // A loaded document with no Rule elements skips the loop and returns an empty list.
            if (xDoc != null)
            {
                // Descendants finds Rule elements at any depth below the root, not only direct
                // children.
                foreach (XElement xElmnt in xDoc.Descendants("Rule"))
                {
                    #region Variable Initialization
                    // Any attribute missing from the Rule leaves the matching field at whatever
                    // default BusinessRules gives it.
                    BusinessRules objBRExec = new BusinessRules();
                    if (xElmnt.Attribute("Id") != null)
                    {
                        objBRExec.ruleId = xElmnt.Attribute("Id").Value.ToString();
                    }
                    if (xElmnt.Attribute("Message") != null)
                    {
                        objBRExec.errorMessage = xElmnt.Attribute("Message").Value.ToString();
                    }


                    if (xElmnt.Attribute("PreCondition") != null)
                    {
                        objBRExec.preConId = xElmnt.Attribute("PreCondition").Value.ToString();
                    }
                    if (xElmnt.Attribute("IsPreConditon") != null)
                    {
                        // Convert.ToBoolean on a string accepts only "true" or "false"
                        // (case-insensitive, surrounding whitespace allowed); any other text,
                        // including an empty value, throws a FormatException and stops loading all
                        // rules.
                        objBRExec.isPreConId = Convert.ToBoolean(xElmnt.Attribute("IsPreConditon").Value.ToString());
                    }


                    if (xElmnt.Attribute("Type") != null)
                    {
                        objBRExec.ruleType = xElmnt.Attribute("Type").Value.ToString();
                    }
                   
                    #region Generic Checks Declaration
                    // These lists are filled while scanning this one rule's children and are only
                    // attached to the rule object after the scan, so each rule gets its own fresh
                    // set.
                    List<CheckElement> lstCheckElement = new List<CheckElement>();
                    List<CheckElementExist> lstChkExlElement = new List<CheckElementExist>();
                    List<ElrAtleastOneValue> lstAtleastOneValue = new List<ElrAtleastOneValue>();
                    List<ComparitiveELR> lstCompareElr = new List<ComparitiveELR>();
                    List<CheckElementNotExists> lstCheckElementNotExists = new List<CheckElementNotExists>();
                    List<CheckForAtleastOneTrueCondition> lstCheckElementAtleastOneTrue = new List<CheckForAtleastOneTrueCondition>();
                    List<CustomRule> lstCustomRule = new List<CustomRule>();
                    #endregion

                    #endregion
                    #region Read Attributes
                    // Descendants visits nested elements at every depth, so a check wrapped inside
                    // a container such as CheckForAtleastOneTrueCondition is also seen here; the
                    // parent-name tests below keep those nested checks from also landing in the
                    // top-level lists.
                    foreach (XElement xSubElement in xElmnt.Descendants())
                    {
                        #region Check Element
                        // Only a CheckElement whose direct parent is not
                        // CheckForAtleastOneTrueCondition goes into the top-level list; one that
                        // sits directly under that container is picked up by the inner loop
                        // further down instead.
                        if (xSubElement.Name == "CheckElement" && xSubElement.Parent.Name != "CheckForAtleastOneTrueCondition")
                        {

                            #region Variable Initialization
                            CheckElement objEmp = new CheckElement();
                            if (xSubElement.Attribute("IfElement") != null)
                            {
                                objEmp.IfElement = xSubElement.Attribute("IfElement").Value.ToString();
                            }
                            if (xSubElement.Attribute("IfConstant") != null)
                            {
                                objEmp.IfConstant = xSubElement.Attribute("IfConstant").Value.ToString();
                            }

                            if (xSubElement.Attribute("IfOperator") != null)
                            {
                                // XML parsing decodes one level of entities before HtmlDecode
                                // decodes a second. An attribute written as "&amp;lt;=" arrives
                                // here as "&lt;=" and is stored as "<=".
                                objEmp.IfOperator = HttpUtility.HtmlDecode(xSubElement.Attribute("IfOperator").Value.ToString());

                            }

                            if (xSubElement.Attribute("ThenElement") != null)
                            {
                                objEmp.ThenElement = xSubElement.Attribute("ThenElement").Value.ToString();
                            }
                            if (xSubElement.Attribute("ThenConstant") != null)
                            {
                                objEmp.ThenConstant = xSubElement.Attribute("ThenConstant").Value.ToString();
                            }

                            if (xSubElement.Attribute("ThenOperator") != null)
                            {
                                // ThenOperator is decoded the same way as IfOperator, so both
                                // operators are stored as plain text such as "<=" or ">".
                                objEmp.ThenOperator = HttpUtility.HtmlDecode(xSubElement.Attribute("ThenOperator").Value.ToString());
                            }

                            if (xSubElement.Attribute("ToCheckContext") != null)
                            {
                                // ToCheckContext stays at its default when the attribute is
                                // absent; when present, it must parse as a boolean or loading
                                // fails.
                                objEmp.ToCheckContext = Convert.ToBoolean(xSubElement.Attribute("ToCheckContext").Value.ToString());
                            }


                            #endregion
                            lstCheckElement.Add(objEmp);
                        }
                        #endregion
                        #region Check Element Exists
                        else if (xSubElement.Name == "CheckElementExist" && xSubElement.Parent.Name != "CheckForAtleastOneTrueCondition")
                        {
                            #region Variable Initialization
                            // CheckElementExist gets the same direct-parent filter as
                            // CheckElement, so its copies nested in an at-least-one-true container
                            // are not counted twice.
                            CheckElementExist objEmp = new CheckElementExist();
                            if (xSubElement.Attribute("IfElement") != null)
                            {
                                objEmp.IfElement = xSubElement.Attribute("IfElement").Value.ToString();
                            }
                            if (xSubElement.Attribute("ThenElement") != null)
                            {
                                objEmp.ThenElement = xSubElement.Attribute("ThenElement").Value.ToString();
                            }

                            if (xSubElement.Attribute("ToCheckContext") != null)
                            {
                                objEmp.ToCheckContext = Convert.ToBoolean(xSubElement.Attribute("ToCheckContext").Value.ToString());
                            }
                            if (xSubElement.Attribute("ContextMatch") != null)
                            {
                                objEmp.ContextMatch = xSubElement.Attribute("ContextMatch").Value.ToString();
                            }
                            if (xSubElement.Attribute("IsIgnoreZero") != null)
                            {
                                // IsIgnoreZero must be "true" or "false" when present; there is no
                                // empty-string guard here, unlike IsignoreDim below.
                                objEmp.IsIgnoreZero = Convert.ToBoolean(xSubElement.Attribute("IsIgnoreZero").Value.ToString());
                            }


                            #endregion
                            lstChkExlElement.Add(objEmp);
                        }
                        #endregion
                        #region AtLeastOneValue
                        else if (xSubElement.Name == "ElrAtleastOneValue")
                        {
                            #region Variable Init
                            // ElrAtleastOneValue has no parent-name filter, so it is collected
                            // wherever it appears inside the Rule.
                            ElrAtleastOneValue objEmp = new ElrAtleastOneValue();
                            if (xSubElement.Attribute("ELR_Part") != null)
                            {
                                objEmp.ELR_Part = xSubElement.Attribute("ELR_Part").Value.ToString();
                            }
                            if (xSubElement.Attribute("DateMatch") != null)
                            {
                                objEmp.DateMatch = xSubElement.Attribute("DateMatch").Value.ToString();
                            }
                            if (xSubElement.Attribute("NotCompType") != null)
                            {
                                objEmp.NotCompType = xSubElement.Attribute("NotCompType").Value.ToString();
                            }
                            if (xSubElement.Attribute("ExcludeElements") != null)
                            {
                                objEmp.ExcludeElements = xSubElement.Attribute("ExcludeElements").Value.ToString();
                            }

                            #endregion
                            lstAtleastOneValue.Add(objEmp);

                        }
                        #endregion
                        #region ComparitiveELR
                        else if (xSubElement.Name == "ComparitiveELR")
                        {
                            #region Variable Init
                            // All ComparitiveELR attributes are optional strings except
                            // IsignoreDim, which is parsed as a boolean.
                            ComparitiveELR objEmp = new ComparitiveELR();
                            if (xSubElement.Attribute("ELR_Part") != null)
                            {
                                objEmp.ELR_Part = xSubElement.Attribute("ELR_Part").Value.ToString();
                            }
                            if (xSubElement.Attribute("CompType") != null)
                            {
                                objEmp.CompType = xSubElement.Attribute("CompType").Value.ToString();
                            }
                            if (xSubElement.Attribute("NotCompType") != null)
                            {
                                objEmp.NotCompType = xSubElement.Attribute("NotCompType").Value.ToString();
                            }
                            if (xSubElement.Attribute("TypeofMatch") != null)
                            {
                                objEmp.TypeofMatch = xSubElement.Attribute("TypeofMatch").Value.ToString();
                            }
                            if (xSubElement.Attribute("MatchPara") != null)
                            {
                                objEmp.MatchPara = xSubElement.Attribute("MatchPara").Value.ToString();
                            }
                            // Both a missing attribute and an empty one fall through to false, so
                            // IsignoreDim="" does not throw; any other non-boolean text still
                            // raises a FormatException.
                            if (xSubElement.Attribute("IsignoreDim") != null && xSubElement.Attribute("IsignoreDim").Value != string.Empty)
                            {
                                objEmp.IsignoreDim = Convert.ToBoolean(xSubElement.Attribute("IsignoreDim").Value.ToString());
                            }
                            else
                            {
                                objEmp.IsignoreDim = false;
                            }

                            #endregion
                            lstCompareElr.Add(objEmp);
                        }
                        #endregion
                        #region CheckElementNotExists
                        else if (xSubElement.Name == "CheckElementNotExists")
                        {
                            #region Variable Initialization
                            // CheckElementNotExists has no parent-name filter and no handling in
                            // the inner container loop, so it is always collected into the rule's
                            // top-level list.
                            CheckElementNotExists objEmp = new CheckElementNotExists();
                            if (xSubElement.Attribute("IfElement") != null)
                            {
                                objEmp.IfElement = xSubElement.Attribute("IfElement").Value.ToString();
                            }
                            if (xSubElement.Attribute("ThenElement") != null)
                            {
                                objEmp.ThenElement = xSubElement.Attribute("ThenElement").Value.ToString();
                            }

                            if (xSubElement.Attribute("ToCheckContext") != null)
                            {
                                objEmp.ToCheckContext = Convert.ToBoolean(xSubElement.Attribute("ToCheckContext").Value.ToString());
                            }

                 
                            lstCheckElementNotExists.Add(objEmp);
                            #endregion
                        }
                        #endregion
                        #region CheckForAtleastOneTrueCondition
                        else if (xSubElement.Name == "CheckForAtleastOneTrueCondition")
                        {
                            #region Variable Init
                            // Each container becomes one CheckForAtleastOneTrueCondition object
                            // holding the CheckElement and CheckElementExist entries found under
                            // it; other element types inside it are ignored by this inner loop.
                            CheckForAtleastOneTrueCondition objEmp = new CheckForAtleastOneTrueCondition();
                            // This inner walk also uses Descendants, so checks nested at any depth
                            // under the container belong to it; the outer loop skips only those
                            // whose direct parent is the container.
                            foreach (XElement xSub1Element in xSubElement.Descendants())
                            {
                               
                                #region Check Element
                                if (xSub1Element.Name == "CheckElement")
                                {

                                    #region Variable Initialization
                                    CheckElement objEmp1 = new CheckElement();
                                    if (xSub1Element.Attribute("IfElement") != null)
                                    {
                                        objEmp1.IfElement = xSub1Element.Attribute("IfElement").Value.ToString();
                                    }
                                    if (xSub1Element.Attribute("IfConstant") != null)
                                    {
                                        objEmp1.IfConstant = xSub1Element.Attribute("IfConstant").Value.ToString();
                                    }

                                    if (xSub1Element.Attribute("IfOperator") != null)
                                    {
                                        objEmp1.IfOperator = HttpUtility.HtmlDecode(xSub1Element.Attribute("IfOperator").Value.ToString());
                                     
                                    }

                                    if (xSub1Element.Attribute("ThenElement") != null)
                                    {
                                        objEmp1.ThenElement = xSub1Element.Attribute("ThenElement").Value.ToString();
                                    }
                                    if (xSub1Element.Attribute("ThenConstant") != null)
                                    {
                                        objEmp1.ThenConstant = xSub1Element.Attribute("ThenConstant").Value.ToString();
                                    }

                                    if (xSub1Element.Attribute("ThenOperator") != null)
                                    {
                                        objEmp1.ThenOperator = HttpUtility.HtmlDecode(xSub1Element.Attribute("ThenOperator").Value.ToString());
                                    }

                                    if (xSub1Element.Attribute("ToCheckContext") != null)
                                    {
                                        objEmp1.ToCheckContext = Convert.ToBoolean(xSub1Element.Attribute("ToCheckContext").Value.ToString());
                                    }


                                    #endregion
                                    // The lstChkElement and lstChkElementExists collections are
                                    // used without being created here, so the
                                    // CheckForAtleastOneTrueCondition constructor or initializer
                                    // must supply them.
                                    objEmp.lstChkElement.Add(objEmp1);
                                }
                                #endregion
                                #region Check Element Exists
                                else if (xSub1Element.Name == "CheckElementExist")
                                {
                                    #region Variable Initialization
                                    CheckElementExist objEmp1 = new CheckElementExist();
                                    if (xSub1Element.Attribute("IfElement") != null)
                                    {
                                        objEmp1.IfElement = xSub1Element.Attribute("IfElement").Value.ToString();
                                    }
                                    if (xSub1Element.Attribute("ThenElement") != null)
                                    {
                                        objEmp1.ThenElement = xSub1Element.Attribute("ThenElement").Value.ToString();
                                    }

                                    if (xSub1Element.Attribute("ToCheckContext") != null)
                                    {
                                        objEmp1.ToCheckContext = Convert.ToBoolean(xSub1Element.Attribute("ToCheckContext").Value.ToString());
                                    }
                                    if (xSub1Element.Attribute("ContextMatch") != null)
                                    {
                                        objEmp1.ContextMatch = xSub1Element.Attribute("ContextMatch").Value.ToString();
                                    }
                                    if (xSub1Element.Attribute("IsIgnoreZero") != null)
                                    {
                                        objEmp1.IsIgnoreZero = Convert.ToBoolean(xSub1Element.Attribute("IsIgnoreZero").Value.ToString());
                                    }


                                    #endregion
                                    objEmp.lstChkElementExists.Add(objEmp1);
                                }
                                #endregion
                            }
                            // The container object is added even when it holds no checks, so an
                            // empty CheckForAtleastOneTrueCondition still shows up as one entry.
                            lstCheckElementAtleastOneTrue.Add(objEmp);
                            #endregion
                        }
                        #endregion
                        #region ValidateCalculations
                        else if (xSubElement.Name == "ValidateCalculation")
                        {
                            // ElrPartIfPresent is required on this element; reading Value through
                            // a missing attribute throws a NullReferenceException and stops
                            // loading all rules.
                            objBRExec.ValidateCalculations.Add(xSubElement.Attribute("ElrPartIfPresent").Value);
                        }
                        #endregion
                        #region ValidateCalculationExclude
                        else if (xSubElement.Name == "ValidateCalculationExclude")
                        {
                            // Same required ElrPartIfPresent attribute as ValidateCalculation,
                            // collected into the exclusion list for that check.
                            objBRExec.ValidateCalculationExclude.Add(xSubElement.Attribute("ElrPartIfPresent").Value);
                        }
                        #endregion
                        #region DomainCalculation
                        else if (xSubElement.Name == "DomainCalculation")
                        {
                            // Domain calculation entries follow the same pattern: one required
                            // ElrPartIfPresent value per element, kept in document order.
                            objBRExec.ValidateDomainCalculations.Add(xSubElement.Attribute("ElrPartIfPresent").Value);
                        }
                        #endregion
                        #region DomainCalculationExclude
                        else if (xSubElement.Name == "DomainCalculationExclude")
                        {
                            // Exclusions for domain calculations are stored separately from the
                            // entries above; duplicates are kept as they appear.
                            objBRExec.ValidateDomainCalculationExclude.Add(xSubElement.Attribute("ElrPartIfPresent").Value);
                        }
                        #endregion
                        #region DomainCalculationElementExclude
                        else if (xSubElement.Name == "DomainCalculationElementExclude")
                        {
                            // PrimaryElementId, DimensionId and DomainId are all required; missing
                            // any one throws while building the object.
                            objBRExec.DomainCalculationElementExcludes.Add(new DomainCalculationElementExclude()
                            {
                                PrimaryElementId=xSubElement.Attribute("PrimaryElementId").Value,
                                DimensionId = xSubElement.Attribute("DimensionId").Value,
                                DomainId = xSubElement.Attribute("DomainId").Value

                            });
                        }
                        #endregion
                        #region ContextCheck
                        else if (xSubElement.Name == "ContextCheck")
                        {
                            ContextCheck checkContext = new ContextCheck();
                            checkContext.DimensionId = xSubElement.Attribute("Dimension").Value;
                            // RequiredElement is split on commas with no trimming, so "A,B" gives
                            // ["A","B"] while "A, B" gives ["A"," B"], with a leading space kept
                            // on the second id.
                            checkContext.RequiredElementIds = xSubElement.Attribute("RequiredElement").Value.Split(',').ToList();
                            objBRExec.ContextChecks.Add(checkContext);
                        }
                        #endregion
                        #region CheckTyped
                        else if (xSubElement.Name == "CheckTyped")
                        {
                            CheckTyped checkTyped = new CheckTyped();
                            checkTyped.DimensionName = xSubElement.Attribute("TypedDimension").Value;
                            checkTyped.TypeOfCheckTyped = xSubElement.Attribute("Type").Value;
                            // Elements returns only direct Primary children, unlike the
                            // Descendants walks above, so Primary elements nested deeper are not
                            // collected.
                            foreach (XElement elPrimary in xSubElement.Elements("Primary"))
                            {
                                checkTyped.PrimaryIds.Add(elPrimary.Attribute("Id").Value);
                            }
                            objBRExec.CheckTypeds.Add(checkTyped);
                        }
                        #endregion
                        #region BusinessRulesRollForward
                        else if (xSubElement.Name == "BusinessRulesRollForward")
                        {
                            // The flag elements are markers: only their presence counts, any
                            // attributes on them are ignored, and nothing here sets the flags back
                            // to false.
                            objBRExec.IsRollForward = true;
                        }
                        #endregion
                        #region CheckCompanyLabelHidden
                        else if (xSubElement.Name == "CheckCompanyLabelHidden")
                        {
                            // Presence of a CheckCompanyLabelHidden element anywhere inside the
                            // Rule turns this check on for the whole rule.
                            objBRExec.CheckCompanyLabelHidden = true;
                        }
                        #endregion
                        #region CheckNoteNumberHidden
                        else if (xSubElement.Name == "CheckNoteNumberHidden")
                        {
                            // Works the same way as CheckCompanyLabelHidden: one element anywhere
                            // in the Rule is enough to turn the flag on.
                            objBRExec.CheckNoteNumberHidden = true;
                        }
                        #endregion
                        #region Custom Rule
                        // This is a separate if, not part of the else-if chain above, so it runs
                        // for every element; any element name whose upper-cased form contains CUST
                        // becomes a custom rule, e.g. CustomRuleDeferredTaxMismatch upper-cases to
                        // CUSTOMRULEDEFERREDTAXMISMATCH.
                        if (Convert.ToString(xSubElement.Name).ToUpper().Contains("CUST"))
                        {
                            #region Variable Initialization
                            CustomRule objCust = new CustomRule();
                            // The element name itself is the rule name, and the static predicates
                            // below match on it by exact comparison.
                            objCust.RuleName = Convert.ToString(xSubElement.Name);
                            if (xSubElement.Attribute("ELR_Part") != null)
                                objCust.ELR_Part = xSubElement.Attribute("ELR_Part").Value.ToString();
                            if (xSubElement.Attribute("ELR_Part_ToCmp") != null)
                                objCust.ELR_Part_ToCmp = xSubElement.Attribute("ELR_Part_ToCmp").Value.ToString();
                            // custRuleVal is overwritten for each custom element, so when a Rule
                            // holds several, it ends up with the name of the last one in document
                            // order.
                            objBRExec.custRuleVal = Convert.ToString(xSubElement.Name);
                            #endregion

                            #region Checks
                            lstCustomRule.Add(objCust);
                            #endregion
                        }
                        #endregion

                    }
                    #endregion

                    #region Generic Checks Assignment
                    // The lists are assigned even when empty, so after loading, these properties
                    // of a rule hold lists rather than null.
                    objBRExec.lstChkElmt = lstCheckElement;
                    objBRExec.lstChkExstElmt = lstChkExlElement;
                    objBRExec.lstAtOneValElr = lstAtleastOneValue;
                    objBRExec.lstChkNotExstElmt = lstCheckElementNotExists;
                    objBRExec.lstCmpElr = lstCompareElr;
                    objBRExec.lstChkAtloneTrueCond = lstCheckElementAtleastOneTrue;
                    objBRExec.lstCustRule = lstCustomRule;
                    #endregion

                    lstBusinessRules.Add(objBRExec);
                }
                // Returned only on the path where a document was loaded, with one object for each
                // Rule found.
                return lstBusinessRules;
            }
            #endregion
            else
            {
                // Returned when CommonData supplied no document; callers must treat null
                // differently from an empty rule list.
                return null;
            }
            


         
        }
        #region Dates Declaration
        /// <summary>
        /// Start and end dates for the current and previous periods; the XML loading above neither
        /// reads nor sets them.
        /// </summary>
        private DateTime currentStartDate;
        private DateTime currentEndDate;
        private DateTime previousStartDate;
        private DateTime previousEndDate;

        #region Methods for Predicates
        /// <summary>
        /// Matches only the rule whose ruleId is exactly "AS03"; the empty-string test cannot
        /// change that outcome, and a null ruleId simply gives false.
        /// </summary>
        static Predicate<BusinessRules> isOperator = delegate(BusinessRules p) { return (p.ruleId != "" && p.ruleId == "AS03"); };
       
      

        /// <summary>
        /// True only when RuleName equals "CustomRuleParentPnLRelations" exactly; the
        /// case-insensitive CUST test always holds for that name, so equality decides the result.
        /// </summary>
        static Predicate<CustomRule> isOperatorCust = delegate (CustomRule p)
        {
            return (p.RuleName != "" && p.RuleName.ToUpper().Contains("CUST") && p.RuleName == "CustomRuleParentPnLRelations");
        };

        /// <summary>
        /// Same shape as isOperatorCust, matching the exact name
        /// "CustomRuleParentPnLRelationValues".
        /// </summary>
        static Predicate<CustomRule> isOperatorCust1 = delegate (CustomRule p)
        {
            return (p.RuleName != "" && p.RuleName.ToUpper().Contains("CUST") && p.RuleName == "CustomRuleParentPnLRelationValues");
        };

        /// <summary>
        /// Same shape again, matching the exact name "CustomRuleDeferredTaxMismatch".
        /// </summary>
        static Predicate<CustomRule> isOperatorCust2 = delegate (CustomRule p)
        {
            return (p.RuleName != "" && p.RuleName.ToUpper().Contains("CUST") && p.RuleName == "CustomRuleDeferredTaxMismatch");
        };

        /// <summary>
        /// Selects instance elements by their Element name for the period and date checks.
        /// </summary>
        static Predicate<TaxonomyLoader.InstanceElement> thEOperator = delegate (TaxonomyLoader.InstanceElement p)
        {
            // Because && binds tighter than ||, the ElementId length test applies only together
            // with IssuanceDate; an element named DatesAxis or ReportingPeriod matches whatever
            // its ElementId is.
            return (p.ElementId.Length > 0 && p.Element == "IssuanceDate" || p.Element == "DatesAxis" || p.Element == "ReportingPeriod" || (p.Element == "StartDateOfPreviousInterimPeriod" && p.Element == "StartDateOfCurrentInterimPeriod"));
        };
        #endregion
        #endregion
    }
}
