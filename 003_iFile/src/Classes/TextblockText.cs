/*
 * Holds one text block entry as four strings: cell address, sheet name, line number and block
 * text. Each is stored unchecked in its own private field, matching FootnoteText but without a
 * formula.
 */
namespace iFile.Classes
{
    public class TextblockText
    {
        private string cellAddress;
        public string CellAddress
        {
            get { return cellAddress; }
            set { cellAddress = value; }
        }

        private string sheetName;
        public string SheetName
        {
            get { return sheetName; }
            set { sheetName = value; }
        }

        private string lineNumber;
        public string LineNumber
        {
            get { return lineNumber; }
            set { lineNumber = value; }
        }

        private string textblockValue;
        public string TextblockValue
        {
            get { return textblockValue; }
            set { textblockValue = value; }
        }
    }
}
