/*
 * Holds the data behind a list of errors: each ErrorsToDisplay row carries an error's id, type,
 * message texts and element details, plus a list of ErrorElement entries and a list of
 * ErrorElementLinks entries. The constructor creates both of those lists empty. ErrorsToDisplay
 * implements IComparable, so List.Sort can order rows by error id, with rows that have no id
 * placed first. ErrorElement pairs an element id with a context, and ErrorElementLinks holds the
 * strings and ShowPrimary flag for one link. RowTagValue is a separate holder of an address, a
 * number and three flags. Every property reads or writes its backing field directly with no
 * checks, so null values pass straight through.
 */
using System;
using System.Collections.Generic;

namespace iFile.iFileCore.Classes
{
    public class ErrorsToDisplay : IComparable<ErrorsToDisplay>
    {
        /// <summary>
        /// String details of one error row; all of them start null, because the constructor sets
        /// only the two lists.
        /// </summary>
        private string
            _errorId,
            _errorType,
            _errorMesg,
            _errorMesgar,
            _errorQuest,
            _elementId,
            _elementContext,
            _elrNamePart;

        /// <summary>
        /// Elements tied to this error; the constructor creates this list empty, and AllElementId
        /// can replace it with any list, null included.
        /// </summary>
        private List<ErrorElement>

            _allElementId;


        /// <summary>
        /// Link entries for this error, reached through lstEleLink; the constructor also creates
        /// this list empty.
        /// </summary>
        private List<ErrorElementLinks>

            _eleLinks;


        /// <summary>
        /// Returns the stored list itself, so a caller that adds to it changes this row's list.
        /// </summary>
        public List<ErrorElement> AllElementId
        {
            get
            {
                System.Collections.Generic.List<ErrorElement> a = _allElementId;
                return a;
            }
            set
            {
                _allElementId = value;
            }
        }

        public string elementContext
        {
            get
            {
                string a = _elementContext;
                return a;
            }
            set
            {
                _elementContext = value;
            }
        }

        public string elementId
        {
            get
            {
                string a = _elementId;
                return a;
            }
            set
            {
                _elementId = value;
            }
        }

        public string elrNamePart
        {
            get
            {
                string a = _elrNamePart;
                return a;
            }
            set
            {
                _elrNamePart = value;
            }
        }

        public string errorId
        {
            get
            {
                string a = _errorId;
                return a;
            }
            set
            {
                _errorId = value;
            }
        }

        public string errorType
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

        public string errorMesg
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

        public string errorMesgar
        {
            get
            {
                string a = _errorMesgar;
                return a;
            }
            set
            {
                _errorMesgar = value;
            }
        }

        public string errorQuest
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

        /// <summary>
        /// Like AllElementId, this hands out the stored list itself and not a copy.
        /// </summary>
        public List<ErrorElementLinks> lstEleLink

        {
            get
            {
                List<ErrorElementLinks> a = _eleLinks;
                return a;
            }
            set
            {
                _eleLinks = value;
            }
        }

        /// <summary>
        /// Sets both lists through their properties, so a new row has empty, non-null lists while
        /// its strings stay null.
        /// </summary>
        public ErrorsToDisplay()
        {
            lstEleLink = new List<ErrorElementLinks>();
            AllElementId = new List<ErrorElement>();
        }

        /// <summary>
        /// Orders rows by errorId and places rows without an id first. For example, ids "B", null
        /// and "A" sort to null, "A", "B". A null other always returns 1; an other with a null or
        /// empty id returns 1, or 0 when this row also has no id. Keep the checks in this order: the other
        /// row's id is tested before the reference-equality test, and this row's id is tested after
        /// it.
        /// </summary>
        public int CompareTo(ErrorsToDisplay other)
        {
            bool d;
            // A null other counts the same as an other with no id here; only a null other always gives 1 below.
            if (other != null) d = !string.IsNullOrEmpty(other.errorId);
            else d = false;
            int a;
            // c is reused as the branch flag: first it says whether the other row has an id, then
            // whether the two are different objects, then whether this row has an id.
            bool c = d;
            // Reached when other is null or has no id. For example, this id "A" against other id
            // "" gives 1, so "A" sorts after the row without an id; two null ids give 0; a null
            // other gives 1 even when this row has no id.
            if (!c) a = (other != null && string.IsNullOrEmpty(errorId)) ? 0 : 1;
            else
            {
                // Only reached when the other row has an id. The object casts make this a
                // reference test, so a row compared with itself gives 0 before any string
                // comparison.
                c = !((object)this == (object)other);
                if (!c) a = 0;
                else
                {
                    // If this row lacks an id but the other has one, this row goes first with -1.
                    // When both ids are present, string.CompareTo decides using the current
                    // culture, so "a" and "B" are ordered by culture rules and not by character
                    // code.
                    c = !string.IsNullOrEmpty(errorId);
                    if (!c) a = -1;
                    else a = errorId.CompareTo(other.errorId);
                }
            }

            return a;
        }
    }

    /// <summary>
    /// An element id and context pair, used as the item type of AllElementId; both values start
    /// null.
    /// </summary>
    public class ErrorElement
    {
        private string _elementId;
        private string _elementContext;

        public string elementId
        {
            get
            {
                string a = _elementId;
                return a;
            }
            set
            {
                _elementId = value;
            }
        }

        public string elementContext
        {
            get
            {
                string a = _elementContext;
                return a;
            }
            set
            {
                _elementContext = value;
            }
        }
    }

    /// <summary>
    /// Details of one link shown for an error, stored in lstEleLink; each property reads or writes
    /// its field with no checks.
    /// </summary>
    public class ErrorElementLinks
    {
        private string
            _linkelementId,
            _linkelementContext,
            _linkelementExcelAddr,
            _linkelementLabel,
            _linkelementVal,
            _linkelrName,
            _linkTextToDisp;

        /// <summary>
        /// Starts false, as a bool field does, until ShowPrimary is set.
        /// </summary>
        private bool
            _showPrimary;


        public bool ShowPrimary
        {
            get
            {
                bool a = _showPrimary;
                return a;
            }
            set
            {
                _showPrimary = value;
            }
        }

        public string linkelementContext
        {
            get
            {
                string a = _linkelementContext;
                return a;
            }
            set
            {
                _linkelementContext = value;
            }
        }

        public string linkelementExcelAddr
        {
            get
            {
                string a = _linkelementExcelAddr;
                return a;
            }
            set
            {
                _linkelementExcelAddr = value;
            }
        }

        public string linkelementId
        {
            get
            {
                string a = _linkelementId;
                return a;
            }
            set
            {
                _linkelementId = value;
            }
        }

        public string linkelementLabel
        {
            get
            {
                string a = _linkelementLabel;
                return a;
            }
            set
            {
                _linkelementLabel = value;
            }
        }


        public string linkelementVal
        {
            get
            {
                string a = _linkelementVal;
                return a;
            }
            set
            {
                _linkelementVal = value;
            }
        }


        public string linkelrName
        {
            get
            {
                string a = _linkelrName;
                return a;
            }
            set
            {
                _linkelrName = value;
            }
        }


        public string linkTextToDisp
        {
            get
            {
                string a = _linkTextToDisp;
                return a;
            }
            set
            {
                _linkTextToDisp = value;
            }
        }
    }

    /// <summary>
    /// Holds values for one row: a link address, a number and three flags. It shares the
    /// ShowPrimary and linkelementExcelAddr names with ErrorElementLinks, but it is a separate type
    /// and holds no reference to it.
    /// </summary>
    public class RowTagValue
    {
        private bool _showPrimary;
        private string _linkelementExcelAddr;
        private bool _isBottomPaint;
        /// <summary>
        /// srno starts at 0 and every flag starts false until set, since no constructor assigns
        /// them.
        /// </summary>
        private int _srno;
        private bool _isBlnk;

        public bool ShowPrimary
        {
            get
            {
                bool a = _showPrimary;
                return a;
            }
            set
            {
                _showPrimary = value;
            }
        }

        public string linkelementExcelAddr
        {
            get
            {
                string a = _linkelementExcelAddr;
                return a;
            }
            set
            {
                _linkelementExcelAddr = value;
            }
        }

        public bool IsBottomPaint
        {
            get
            {
                bool a = _isBottomPaint;
                return a;
            }
            set
            {
                _isBottomPaint = value;
            }
        }

        public int srno
        {
            get
            {
                int a = _srno;
                return a;
            }
            set
            {
                _srno = value;
            }
        }

        public bool IsBlnk
        {
            get
            {
                bool a = _isBlnk;
                return a;
            }
            set
            {
                _isBlnk = value;
            }
        }
    }
}
