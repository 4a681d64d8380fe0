namespace iFile.iFileCore.Classes
{
    /// <summary>
    /// Class for containing the Table Valid Format types
    /// </summary>
    public static class TableFormatType
    {
        /// <summary>
        /// The value strings are compared exactly, and String and Decimal here are plain text, not
        /// the .NET type names.
        /// </summary>
        public const string Abstract = "Abstract";
        public const string List = "List";
        public const string String = "String";
        public const string Date = "Date";
        public const string Decimal = "Decimal";
        /// <summary>
        /// Percentage is listed as a format of its own, separate from Decimal.
        /// </summary>
        public const string Percentage = "Percentage";
    }
}
