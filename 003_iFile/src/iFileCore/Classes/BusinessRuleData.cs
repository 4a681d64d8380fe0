using System;
using System.Collections.Generic;

namespace iFile.iFileCore.Classes
{
    /// <summary>
    /// One Rule of the business rules XML (BusinessRulesExec.GetBusinessRules): its attributes
    /// and the checks read from its child elements.
    /// </summary>
    public class BusinessRules
    {
        public BusinessRules()
        {
            lstChkElmt = new List<CheckElement>();
            lstChkExstElmt = new List<CheckElementExist>();
            lstAtOneValElr = new List<ElrAtleastOneValue>();
            lstCmpElr = new List<ComparitiveELR>();
            lstChkNotExstElmt = new List<CheckElementNotExists>();
            lstChkAtloneTrueCond = new List<CheckForAtleastOneTrueCondition>();
            lstCustRule = new List<CustomRule>();
            ValidateCalculations = new List<string>();
            ValidateCalculationExclude = new List<string>();
            ValidateDomainCalculations = new List<string>();
            ValidateDomainCalculationExclude = new List<string>();
            DomainCalculationElementExcludes = new List<DomainCalculationElementExclude>();
            ContextChecks = new List<ContextCheck>();
            CheckTypeds = new List<CheckTyped>();
        }

        public string ruleId { get; set; }
        public string ruleType { get; set; }
        public string errorMessage { get; set; }

        /// <summary>
        /// Id of the rule that must hold before this one is run.
        /// </summary>
        public string preConId { get; set; }

        /// <summary>
        /// The rule is only a precondition of other rules.
        /// </summary>
        public bool isPreConId { get; set; }

        /// <summary>
        /// A rule is run and reported on its own unless it is only a precondition.
        /// </summary>
        public bool isActive
        {
            get { return !isPreConId; }
        }

        /// <summary>
        /// Name of the last custom check element (CUSTOM1, Custom4 ...).
        /// </summary>
        public string custRuleVal { get; set; }

        public List<CheckElement> lstChkElmt { get; set; }
        public List<CheckElementExist> lstChkExstElmt { get; set; }
        public List<ElrAtleastOneValue> lstAtOneValElr { get; set; }
        public List<ComparitiveELR> lstCmpElr { get; set; }
        public List<CheckElementNotExists> lstChkNotExstElmt { get; set; }
        public List<CheckForAtleastOneTrueCondition> lstChkAtloneTrueCond { get; set; }
        public List<CustomRule> lstCustRule { get; set; }

        public List<string> ValidateCalculations { get; set; }
        public List<string> ValidateCalculationExclude { get; set; }
        public List<string> ValidateDomainCalculations { get; set; }
        public List<string> ValidateDomainCalculationExclude { get; set; }
        public List<DomainCalculationElementExclude> DomainCalculationElementExcludes { get; set; }
        public List<ContextCheck> ContextChecks { get; set; }
        public List<CheckTyped> CheckTypeds { get; set; }

        public bool IsRollForward { get; set; }
        public bool CheckCompanyLabelHidden { get; set; }
        public bool CheckNoteNumberHidden { get; set; }
    }

    /// <summary>
    /// If the If element (or constant) meets IfOperator, the Then element must meet ThenOperator.
    /// </summary>
    public class CheckElement
    {
        public string IfElement { get; set; }
        public string IfConstant { get; set; }
        public string IfOperator { get; set; }
        public string ThenElement { get; set; }
        public string ThenConstant { get; set; }
        public string ThenOperator { get; set; }
        public bool ToCheckContext { get; set; }
    }

    /// <summary>
    /// If the If element is present, the Then element must be present too.
    /// </summary>
    public class CheckElementExist
    {
        public string IfElement { get; set; }
        public string ThenElement { get; set; }
        public bool ToCheckContext { get; set; }
        public string ContextMatch { get; set; }
        public bool IsIgnoreZero { get; set; }
    }

    /// <summary>
    /// If the If element is present, the Then element must not be.
    /// </summary>
    public class CheckElementNotExists
    {
        public string IfElement { get; set; }
        public string ThenElement { get; set; }
        public bool ToCheckContext { get; set; }
    }

    /// <summary>
    /// The extended links whose name contains ELR_Part must hold at least one value.
    /// </summary>
    public class ElrAtleastOneValue
    {
        public string ELR_Part { get; set; }
        public string DateMatch { get; set; }
        public string NotCompType { get; set; }
        public string ExcludeElements { get; set; }
    }

    /// <summary>
    /// Values of the extended link are compared by date, nature of report or restatement.
    /// </summary>
    public class ComparitiveELR
    {
        public string ELR_Part { get; set; }
        public string CompType { get; set; }
        public string NotCompType { get; set; }
        public string TypeofMatch { get; set; }
        public string MatchPara { get; set; }
        public bool IsignoreDim { get; set; }
    }

    /// <summary>
    /// At least one of the checks must hold.
    /// </summary>
    public class CheckForAtleastOneTrueCondition
    {
        public CheckForAtleastOneTrueCondition()
        {
            lstChkElement = new List<CheckElement>();
            lstChkElementExists = new List<CheckElementExist>();
        }

        public List<CheckElement> lstChkElement { get; set; }
        public List<CheckElementExist> lstChkElementExists { get; set; }
    }

    /// <summary>
    /// A check written in code (CUSTOMn) run on the extended links named by its parts.
    /// </summary>
    public class CustomRule
    {
        /// <summary>
        /// The element name of the check (CUSTOM1, Custom4 ...).
        /// </summary>
        public string RuleName { get; set; }

        /// <summary>
        /// The custom check named by RuleName, in any letter case.
        /// </summary>
        public CustomRuleEnum ruleID
        {
            get
            {
                CustomRuleEnum id;
                return Enum.TryParse(RuleName, true, out id) ? id : default(CustomRuleEnum);
            }
        }

        public string ELR_Part { get; set; }
        public string ELR_Part_ToCmp { get; set; }
    }

    /// <summary>
    /// The custom checks, numbered as in the rule file's CUSTOMn elements.
    /// </summary>
    public enum CustomRuleEnum
    {
        Custom1 = 1,
        Custom3 = 3,
        Custom4 = 4,
        Custom5 = 5,
        Custom11 = 11,
        Custom12 = 12
    }

    /// <summary>
    /// The outcome of one check of a rule for one element (and context).
    /// </summary>
    public class BusinessRuleResult
    {
        public string RuleType { get; set; }
        public bool ruleResult { get; set; }
        public string IfelementId { get; set; }
        public string ThenelementId { get; set; }
        public string elementContext { get; set; }
        public string elementVal { get; set; }
        public string elrName { get; set; }
    }

    /// <summary>
    /// A rule with the results of its checks; PrecondRest is false when its precondition failed.
    /// </summary>
    public class FinalBusinessRuleResult
    {
        public BusinessRules businessRule { get; set; }
        public List<BusinessRuleResult> lstRuleResult { get; set; }
        public bool PrecondRest { get; set; }
    }

    /// <summary>
    /// A dimension and its domain members by parent (parent domain href to child hrefs).
    /// </summary>
    public class DefinitionDimensionDomainParCh
    {
        public string DimensionHref { get; set; }
        public Dictionary<string, List<string>> ParentChildDomArcs { get; set; }
    }
}
