/*
 * Holds one negative-element entry as four independent settable strings: sheet name, element
 * label, line number and column label. It has no logic or validation, and the line number is kept
 * as text rather than as an integer.
 */
namespace ZenvaNia.Classes
{
    public class NegativeElement
    {
        private string m_SheetName;
        public string SheetName
        {
            get { return m_SheetName; }
            set { m_SheetName = value; }
        }
        
        private string m_ElementLabel;
        public string ElementLabel
        {
            get { return m_ElementLabel; }
            set { m_ElementLabel = value; }
        }
        
        private string m_LineNumber;
        public string LineNumber
        {
            get { return m_LineNumber; }
            set { m_LineNumber = value; }
        }
        
        private string m_ColLabel;
        public string ColLabel
        {
            get { return m_ColLabel; }
            set { m_ColLabel = value; }
        }
    }
}
