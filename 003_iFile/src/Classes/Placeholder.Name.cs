namespace iFile.iFileCore.Classes
{
    public partial class Placeholder
    {
        /// <summary>
        /// "Monetary" on the layout's primary placeholder once LayoutData.GetLayoutData has read a
        /// monetary item in it (from the element's type in the taxonomy); null otherwise.
        /// </summary>
        public string Name { get; set; }
    }
}
