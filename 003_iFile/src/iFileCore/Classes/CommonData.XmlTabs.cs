namespace iFile.iFileCore.Classes
{
    partial class CommonData
    {
        /// <summary>
        /// The add-in's tables (list objects) on a sheet. DplTables is the table of a layout's domain placeholders, made
        /// where LayoutEditorBL prints them and named "&lt;sheet name&gt;_&lt;its name&gt;".
        /// </summary>
        public static XmlTabs _XMLTABS = new XmlTabs();
    }

    public class XmlTabs
    {
        public XmlTab DplTables = new XmlTab { Name = "DplTables" };
    }

    public class XmlTab
    {
        public string Name { get; set; }
    }
}
