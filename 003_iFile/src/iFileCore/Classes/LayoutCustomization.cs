namespace iFile.iFileCore.Classes
{
    /// <summary>
    /// Class containing info about the custom dropdowns and cancel dropdown and remove dropdown functions
    /// </summary>
    public class LayoutCustomization
    {
        /// <summary>
        /// the sheetname
        /// </summary>
        public string SheetName { get; set; }
        /// <summary>
        /// Heaer ID of the layout
        /// </summary>
        public string LayoutName { get; set; }
        /// <summary>
        /// column of the element
        /// </summary>
        public string ColumnName { get; set; }
        /// <summary>
        /// To cancel the custom dropdown functionality on special cases
        /// </summary>
        public string CancelDropdown { get; set; }
        /// <summary>
        /// To remove the custom dropdown value for special cases
        /// </summary>
        public string RemoveDropdownValue { get; set; }
    }
}
