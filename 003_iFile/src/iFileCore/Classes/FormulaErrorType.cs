/*
 * Holds a formula identifier together with an error type as two plain, settable string properties.
 */
namespace iFile.iFileCore.Classes
{
    public class FormulaErrorType
    {
        private string fId;
        private string eType;

        public string FormulaId
        {
            get { return fId; }
            set { fId = value; }
        }

        public string ErrorType
        {
            get { return eType; }
            set { eType = value; }
        }

    }
}
