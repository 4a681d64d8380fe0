/*
 * Holds one footnote entry as five plain strings: a cell formula, the cell's address and sheet, a
 * line number and the footnote text. Each property passes values straight to a private field
 * without validation.
 */
namespace iFile.Classes
{
    public class FootnoteText
    {
        private string cellFormula;
        public string CellFormula
        {
            get { return cellFormula; }
            set { cellFormula = value; }
        }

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

        /// <summary>
        /// The line number is stored as a string, so sorting or arithmetic on it needs parsing
        /// first.
        /// </summary>
        private string lineNumber;
        public string LineNumber
        {
            get { return lineNumber; }
            set { lineNumber = value; }
        }

        private string footnoteValue;
        public string FootnoteValue
        {
            get { return footnoteValue; }
            set { footnoteValue = value; }
        }      
    }
}
