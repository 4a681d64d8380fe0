namespace iFile.iFileCore.Classes
{
    public partial class Placeholder
    {
        /// <summary>
        /// "RtLtHlk" on the hyperlink placeholder (#HYPERLINK#) right of the table, whose column holds the sheet's
        /// view-switch link in row 3, as LayoutEditorBL reads the placeholders from the sheet; null on the others.
        /// </summary>
        public string PhType { get; set; }
    }
}
