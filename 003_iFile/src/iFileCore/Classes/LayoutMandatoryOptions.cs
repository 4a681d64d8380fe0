namespace iFile.iFileCore.Classes
{
    /// <summary>
    /// Internal contants for Mandatory options that are to be shown per Layout
    /// </summary>
    internal static class LayoutMandatoryOptions
    {
        /// <summary>
        /// The options apply per layout; AtleastOneValueInTheLayout requires one or more values
        /// within that single layout.
        /// </summary>
        public const string NotMandatory = "NotMandatory";
        public const string AtleastOneValueInTheLayout = "AtleastOneValueInTheLayout";
        /// <summary>
        /// AllValues requires every value in the layout to be present.
        /// </summary>
        public const string AllValues = "AllValues";
    }
}
