namespace iFile.iFileCore.Classes
{
    public partial class Placeholder
    {
        /// <summary>
        /// The name of the sheet's list object that holds the placeholder: "&lt;sheet name&gt;_&lt;DplTables name&gt;"
        /// on a domain placeholder, which LayoutEditorBL reads from its sheet; null on the others.
        /// </summary>
        public string TableId { get; set; }
    }
}
