namespace iFile.iFileCore.Classes
{
    public partial class Placeholder
    {
        public enum PlaceholderModes { Table }

        private string _Primary = "No";
        /// <summary>
        /// "Yes" on the primary-item placeholder (#PRIM#), whose tags give the table's rows or columns their elements,
        /// as LayoutEditorBL reads the placeholders from the sheet; "No" on the others.
        /// </summary>
        public string Primary { get { return _Primary; } set { _Primary = value; } }

        /// <summary>Table on that primary-item placeholder, which lays out the table; null on the others.</summary>
        public PlaceholderModes? PlaceholderMode { get; set; }
    }
}
