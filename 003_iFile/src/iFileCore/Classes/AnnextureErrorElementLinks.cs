/*
 * A plain data holder with seven string values and one flag, each kept in a private field and read
 * or written unchanged through a matching public property; it has no checks or other logic.
 */
namespace iFile.iFileCore.Classes
{
    /// <summary>
    /// No constructor is declared, so a new instance starts with every string null and ShowPrimary
    /// false until a caller sets them.
    /// </summary>
    public class AnnextureErrorElementLinks
    {

        private string _linkelementId;


        private string _linkelementContext;


        private string _linkelementExcelAddr;


        private string _linkelementLabel;


        private string _linkelementVal;


        private string _linkelrName;

        private string _linkTextToDisp;

        private bool _showPrimary;


        /// <summary>
        /// Like every setter here, this stores whatever it is given, including null or an empty
        /// string, so readers of these values must handle both.
        /// </summary>
        public string linkelementId
        {
            get
            {
                return _linkelementId;
            }
            set
            {
                _linkelementId = value;
            }
        }


        public string linkelementContext
        {
            get
            {
                return _linkelementContext;
            }
            set
            {
                _linkelementContext = value;
            }
        }


        /// <summary>
        /// Kept as a plain string; nothing here parses or checks its format, so any text is
        /// accepted.
        /// </summary>
        public string linkelementExcelAddr
        {
            get
            {
                return _linkelementExcelAddr;
            }
            set
            {
                _linkelementExcelAddr = value;
            }
        }


        public string linkelementLabel
        {
            get
            {
                return _linkelementLabel;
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
                return _linkelementVal;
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
                return _linkelrName;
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
                return _linkTextToDisp;
            }
            set
            {
                _linkTextToDisp = value;
            }
        }

        /// <summary>
        /// Reads and writes _showPrimary directly; nothing in this class changes it on its own.
        /// </summary>
        public bool ShowPrimary
        {
            get
            {
                return _showPrimary;
            }
            set
            {
                _showPrimary = value;
            }
        }
    }
}
