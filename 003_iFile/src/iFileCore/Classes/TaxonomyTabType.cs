namespace iFile.iFileCore.Classes
{
    /// <summary>
    /// Enumeration for Taxonomy tabs
    /// </summary>
    internal enum TaxonomyTabType
    {
        /// <summary>
        /// The members take their default values of 0 to 4 in the order listed, so reordering them
        /// changes the value stored or compared for each tab.
        /// </summary>
        ElementTab,
        LabelTab,
        PresentationTab,
        CalculationTab,
        DefinitionTab
    }
}
