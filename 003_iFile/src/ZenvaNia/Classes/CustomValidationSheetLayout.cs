/*
 * Plain data holders for validation rules grouped by sheet and layout: a
 * CustomValidationSheetLayout carries a sheet name, a layout name and a list of RuleDetails, each
 * of which stores its rule fields as strings with no parsing or checking.
 */
using System.Collections.Generic;
using TaxonomyLoader;

namespace ZenvaNia.Classes
{
    public class CustomValidationSheetLayout
    {
        private string _sheetName;
        private string _layoutName;
        private List<RuleDetails> _lstCustomValRule;


        public string sheetName
        {
            get { return _sheetName; }
            set { _sheetName = value; }
        }
        public string layoutName
        {
            get { return _layoutName; }
            set { _layoutName = value; }
        }

        public List<RuleDetails> lstCustomValRule
        {
            get { return _lstCustomValRule; }
            set { _lstCustomValRule = value; }
        }

        /// <summary>
        /// Starts the rule list empty so callers can add rules at once; the public setter can still
        /// replace it, including with null.
        /// </summary>
        public CustomValidationSheetLayout()
        {
            lstCustomValRule = new List<RuleDetails>();
        }
    }

    /// <summary>
    /// Every field is a string and starts as null; nothing here checks or converts values, so
    /// callers must handle unset fields.
    /// </summary>
    public class RuleDetails
    {
        private string _ruleTag;
        private string _id;
        private string _colname;
        private string _conditionType;
        private string _precondition;
        private string _value;
        private string _linktext;
        private string _errromesg;


        public string ruleTag
        {
            get { return _ruleTag; }
            set { _ruleTag = value; }
        }
        public string id
        {
            get { return _id; }
            set { _id = value; }
        }
        public string colname
        {
            get { return _colname; }
            set { _colname = value; }
        }
        public string conditionType
        {
            get { return _conditionType; }
            set { _conditionType = value; }
        }
        public string precondition
        {
            get { return _precondition; }
            set { _precondition = value; }
        }
        /// <summary>
        /// Inside this setter, value is the C# setter keyword, not the property itself, so it
        /// stores the assigned string.
        /// </summary>
        public string value
        {
            get { return _value; }
            set { _value = value; }
        }
        public string linktext
        {
            get { return _linktext; }
            set { _linktext = value; }
        }
        public string errromesg
        {
            get { return _errromesg; }
            set { _errromesg = value; }
        }

    }
}
