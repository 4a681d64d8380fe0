/*
 * Holds one rule's error settings: its ids, the type, message and question texts, the element to
 * display, a single axis id and a list of axis ids, a field name, and two string lists. The
 * constructor creates all three lists empty and turns ShowAllContext on, so a new instance starts
 * with non-null lists, ShowAllContext true and every string null. Each property reads or writes
 * its backing field with no checks.
 */
using System.Collections.Generic;

namespace iFile.iFileCore.Classes
{
    public class RuleErrorMesg
    {
        /// <summary>
        /// These strings start null; nothing in the constructor sets them.
        /// </summary>
        private string
            _ruleId,
            _dispRuleId,
            _errorType,
            _errorMesg,
            _errorQuest,
            _elementToDisp;

        /// <summary>
        /// A list form of axis ids, kept apart from the single _axisId string; neither value is
        /// derived from the other here.
        /// </summary>
        private List<string>
            _axisIdList;

        private string

            _axisId;


        /// <summary>
        /// Starts true because the constructor sets it; it is the only value here that does not
        /// keep its type's default.
        /// </summary>
        private bool
            _showAllContext;


        private string
            _fieldNeedToShow;


        /// <summary>
        /// Element names for the error and for its preconditions, held as two separate lists that
        /// the constructor creates empty.
        /// </summary>
        private System.Collections.Generic.List<string>
            _errElements;


        private System.Collections.Generic.List<string>
            _precondElements;


        /// <summary>
        /// Returns the stored list itself, so a caller's additions land in this instance; the
        /// lstErrElements and lstPrecondElements getters behave the same way.
        /// </summary>
        public System.Collections.Generic.List<string> AxisIDlst
        {
            get
            {
                System.Collections.Generic.List<string> a = _axisIdList;
                return a;
            }
            set
            {
                _axisIdList = value;
            }
        }

        public string AxisID
        {
            get
            {
                string a = _axisId;
                return a;
            }
            set
            {
                _axisId = value;
            }
        }

        public string DispRuleId
        {
            get
            {
                string a = _dispRuleId;
                return a;
            }
            set
            {
                _dispRuleId = value;
            }
        }

        public string ElementToDisp
        {
            get
            {
                string a = _elementToDisp;
                return a;
            }
            set
            {
                _elementToDisp = value;
            }
        }

        public string ErrorMesg
        {
            get
            {
                string a = _errorMesg;
                return a;
            }
            set
            {
                _errorMesg = value;
            }
        }

        public string ErrorQuest
        {
            get
            {
                string a = _errorQuest;
                return a;
            }
            set
            {
                _errorQuest = value;
            }
        }

        public string ErrorType
        {
            get
            {
                string a = _errorType;
                return a;
            }
            set
            {
                _errorType = value;
            }
        }

        public string FieldNeedToShow
        {
            get
            {
                string a = _fieldNeedToShow;
                return a;
            }
            set
            {
                _fieldNeedToShow = value;
            }
        }

        public List<string> lstErrElements

        {
            get
            {
                List<string> a = _errElements;
                return a;
            }
            set
            {
                _errElements = value;
            }
        }

        public List<string> lstPrecondElements

        {
            get
            {
                List<string> a = _precondElements;
                return a;
            }
            set
            {
                _precondElements = value;
            }
        }

        public bool ShowAllContext
        {
            get
            {
                bool a = _showAllContext;
                return a;
            }
            set
            {
                _showAllContext = value;
            }
        }

        public string RuleId
        {
            get
            {
                string a = _ruleId;
                return a;
            }
            set
            {
                _ruleId = value;
            }
        }

        /// <summary>
        /// Creates the three lists so callers can add to them at once, though any setter can still
        /// replace a list with null afterwards.
        /// </summary>
        public RuleErrorMesg()
        {
            lstErrElements = new List<string>();
            lstPrecondElements = new List<string>();
            AxisIDlst = new List<string>();
            // Set last, after the lists; FieldNeedToShow and the other strings stay null.
            ShowAllContext = true;
        }
    }
}
