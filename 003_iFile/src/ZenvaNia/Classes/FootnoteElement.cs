namespace ZenvaNia.Classes
{
    /// <summary>
    /// Plain holder for one footnote cell, filled from the settings XML; every member is an
    /// unvalidated string taken straight from an attribute.
    /// </summary>
    public class FootnoteElement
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

        private string m_CellAddress;
        public string CellAddress
        {
            get { return m_CellAddress; }
            set { m_CellAddress = value; }
        }

        private string m_ColLabel;
        public string ColLabel
        {
            get { return m_ColLabel; }
            set { m_ColLabel = value; }
        }
    }
}
