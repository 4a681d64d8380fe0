namespace iFile.iFileCore.Classes
{
    /// <summary>
    /// Placeholder ids shared by the layout editors.
    /// </summary>
    internal static class CommonConstants
    {
        /// <summary>
        /// The Name to Identify the Chart placeholder
        /// </summary>
        public const string PLCH_CHART = "#CHART#";

        /// <summary>
        /// The Name to Identify the Different Date placeholder
        /// </summary>
        public const string PLCH_DIFFDATE = "#DIFFDATE#";
    }
}
