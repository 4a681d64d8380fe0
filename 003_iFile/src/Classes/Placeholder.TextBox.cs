namespace iFile.iFileCore.Classes
{
    public partial class Placeholder
    {
        private LabelCell _TextBox = new LabelCell();
        /// <summary>
        /// The cell of the placeholder's label (GetLabelForExcel's text), where LayoutDetails writes it: left of a
        /// row placeholder's first cell, above a column placeholder's first cell.
        /// </summary>
        public LabelCell TextBox { get { return _TextBox; } }

        public class LabelCell
        {
            /// <summary>
            /// The label cell's row: a row placeholder's own row, the row above a column placeholder's first row, as
            /// LayoutEditorBL reads the placeholders from the sheet.
            /// </summary>
            public int Target { get; set; }
        }
    }
}
