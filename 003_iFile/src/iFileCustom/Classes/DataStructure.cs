using System.Data;

namespace iFile.iFileCustom.Classes
{
    /// <summary>
    /// Application-wide state shared by the workbook, the templates and the auto-tagging of
    /// source documents: the workbook, the taxonomy and table XML paths, the company, the rule
    /// repositories and the auto-map data.
    /// </summary>
    public static class DataStructure
    {
        /// <summary>
        /// The iFile workbook, set at startup.
        /// </summary>
        public static ThisWorkbook WORKBOOK { get; set; }

        /// <summary>
        /// Entry point of the selected taxonomy.
        /// </summary>
        public static string TaxonomySelectedFilePath { get; set; }

        /// <summary>
        /// Folder of the table XML, and the table XML file (TableXml.xml) in it.
        /// </summary>
        public static string XMLFolderPath { get; set; }
        public static string TableXMLFilePath { get; set; }

        public static string CompanyName { get; set; }
        public static string CompanyRegistrationNo { get; set; }

        /// <summary>
        /// Extended link (role URI) of the template the source document is tagged for.
        /// </summary>
        public static string ExtendedLinkID { get; set; }

        /// <summary>
        /// Company rule repository: file and loaded object.
        /// </summary>
        public static string CompanyRuleFileName { get; set; }
        public static CompanyRuleMaster CompanyRuleMasterObject { get; set; }

        /// <summary>
        /// Synonym rule repository: file and loaded object.
        /// </summary>
        public static string SynonymRuleFileName { get; set; }
        public static SynonymsRuleMaster SynonymsRuleMasterObject { get; set; }

        public static AllowedCharacters AllowedCharsObject { get; set; }

        /// <summary>
        /// Label matching: the delimiters a label is split on, and the number of characters two
        /// labels may differ by and still match.
        /// </summary>
        public static string[] DelimitersForLabelSplitCheck { get; set; }
        public static int IgnoreCharacterDifferenceOf { get; set; }

        /// <summary>
        /// Auto-tagging: the template's layout data, the result of the auto-map (one row per line
        /// item: LineItems, NotesNumber, FigureValue columns, Tags) and the table row being
        /// matched.
        /// </summary>
        public static DataSet InputDataSet { get; set; }
        public static DataTable AutoMapResultTable { get; set; }
        public static DataRow TableRowData { get; set; }

        /// <summary>
        /// Keep the order of domain members of an imported layout (ElrToRetainOrder.xml).
        /// </summary>
        public static bool IsRetainOrder { get; set; }
    }
}
