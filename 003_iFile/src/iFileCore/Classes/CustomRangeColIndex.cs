namespace iFile.iFileCore.Classes
{
    /// <summary>
    /// Describe all the properties with its index value.
    /// Make changes with care since this constants will be used globally throughout the application.
    /// </summary>
    public static class CustomRangeColIndex
    {
        /// <summary>
        /// These indexes start at 1, not 0, which fits the 1-based addressing of spreadsheet cells
        /// and arrays; they name the order of the fields stored for a custom range, so renumbering
        /// one changes where every reader finds that field.
        /// </summary>
        public const int CellAddress = 1;
        public const int SheetName = 2;
        public const int LayoutName = 3;
        public const int PrimaryHref = 4;
        public const int DimensionHref = 5;
        public const int Scale = 6;
        public const int Unit = 7;
    }
}
