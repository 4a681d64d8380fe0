namespace iFile.iFileCore.Classes
{
    /// <summary>
    /// Internal contants for Mandatory options that are to be shown per Sheet
    /// </summary>
    internal static class SheetMandatoryOptions
    {
        /// <summary>
        /// These options are kept apart from LayoutMandatoryOptions, although NotMandatory has the
        /// same string in both, so code comparing raw strings cannot tell which scope a value came
        /// from.
        /// </summary>
        public const string NotMandatory = "NotMandatory";
        /// <summary>
        /// Unlike the layout option, this is satisfied by one value in any layout of the sheet.
        /// </summary>
        public const string AtleastOneValueInAnyLayout = "AtleastOneValueInAnyLayout";
    }
}
