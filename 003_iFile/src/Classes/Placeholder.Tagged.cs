namespace iFile.iFileCore.Classes
{
    public partial class Placeholder
    {
        /// <summary>
        /// True on a column placeholder whose tag cell (its column in the layout's top domain row) holds a value, as
        /// LayoutEditorBL reads it from the sheet.
        /// </summary>
        public bool bIsPlaceHolderTagged { get; set; }

        /// <summary>
        /// The separator that groups that tag cell's value: DomainElement.S_HycDimDom for one "hypercube::dimension"
        /// pair (a domain placeholder's dimension), DomainElement.S_DimCom for a list of several; null otherwise.
        /// </summary>
        public string HyGrpTag { get; set; }
    }
}
