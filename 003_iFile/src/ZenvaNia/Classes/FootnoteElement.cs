/*
 * Holds one footnote entry as four settable strings (sheet name, label, cell address, column
 * label) and derives the row number and column letters from the stored address each time Row or
 * Col is read.
 */
using iFile.Classes;

namespace ZenvaNia.Classes
{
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

        /// <summary>
        /// Row of CellAddress, for example 12 for "F12".
        /// </summary>
        public int Row
        {
            // Computed on every read rather than stored, so assigning a new CellAddress changes
            // Row and Col at once.
            get { return m_CellAddress.GetRowFromCellAddress(); }
        }

        /// <summary>
        /// Column letters of CellAddress, for example "F" for "F12".
        /// </summary>
        public string Col
        {
            get { return m_CellAddress.GetColumnFromCellAddress(); }
        }

        private string m_ColLabel;
        public string ColLabel
        {
            get { return m_ColLabel; }
            set { m_ColLabel = value; }
        }
    }
}
