/*
 * A mutable record of how one rule's errors are shown. FinalResult matches ruleId against an
 * incoming error id, then uses displayId, message, question and type to override the error's own
 * values, and uses the two id lists to rebuild its element list. The constructor starts both lists
 * empty rather than null.
 */
using System.Collections.Generic;

namespace ZenvaNia.Classes
    {
public class ErrorDetails
    {
        private string _ruleId;
        private string _displayId;
        private string _errType;
        private string _errMsg;
        private string _errQuest;
        private string _elementToDisp;
        private string _fieldNeedToShow;
        /// <summary>
        /// These element ids are flagged as preconditions when shown. To match parsed elements they
        /// must use underscores instead of colons, because FinalResult converts ids that way.
        /// </summary>
        private List<string> _preconditionElementsList;
        /// <summary>
        /// Normal element ids. When this list is empty, FinalResult keeps the parsed elements and
        /// drops any precondition entries.
        /// </summary>
        private List<string> _elementList;

        public string ruleId
        {
            get { return _ruleId; }
            set { _ruleId = value; }
        }

        public string displayId
        {
            get { return _displayId; }
            set { _displayId = value; }
        }

        public string errorType
        {
            get { return _errType; }
            set { _errType = value; }
        }

        public string errorMeassage
        {
            get { return _errMsg; }
            set { _errMsg = value; }
        }

        public string errorQuest
        {
            get { return _errQuest; }
            set { _errQuest = value; }
        }

        public string elementToDisp
        {
            get { return _elementToDisp; }
            set { _elementToDisp = value; }
        }

        public string fieldNeedToShow
        {
            get { return _fieldNeedToShow; }
            set { _fieldNeedToShow = value; }
        }

        public List<string> preconditionElementsList
        {
            get { return _preconditionElementsList; }
            set { _preconditionElementsList = value; }
        }

        public List<string> elementList
        {
            get { return _elementList; }
            set { _elementList = value; }
        }

        public ErrorDetails()
        {
            elementList = new List<string>();
            preconditionElementsList = new List<string>();
        }
    }
}
