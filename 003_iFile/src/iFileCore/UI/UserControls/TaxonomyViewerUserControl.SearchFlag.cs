namespace iFile.iFileCore.UI.UserControls
{
    public partial class TaxonomyViewerUserControl
    {
        /// <summary>
        /// Search flag of the older version's tree builders (TaxonomyViewer/TaxonomyHelper): while
        /// set, the next tree built highlights the nodes matching Srchtxt.
        /// </summary>
        public static bool IsSearching;
    }
}
