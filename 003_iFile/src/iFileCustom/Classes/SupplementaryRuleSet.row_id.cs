namespace iFile.iFileCustom.Classes
{
    public partial class CompanyRule
    {
        /// <summary>
        /// The row of the rule in the table of sheet labels it was saved from; the auto-tagging gives it to the
        /// highlighted cell the rule tagged (ResultantTableRowID).
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int row_id { get; set; }
    }
}
