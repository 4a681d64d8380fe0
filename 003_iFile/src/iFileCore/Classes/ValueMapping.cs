/*
 * Pairs two strings, SerVal and ExcelVal, with no checks or conversion, and either may be null.
 */
namespace iFile.iFileCore.Classes
{
    public class ValueMapping
    {
        string _SerVal;
        public string SerVal
        {
            get { return _SerVal; }
            set { _SerVal = value; }
        }
        string _ExcelVal;
        public string ExcelVal
        {
            get { return _ExcelVal; }
            set { _ExcelVal = value; }
        }
    }
}
