namespace iFile.iFileCustom.Classes
{
    public partial class CompanyMaster
    {
        private bool isGlobalCompanyField;

        /// <summary>
        /// Marks the company entry whose aggregation rules apply to every company; the
        /// auto-tagging falls back to it when the current company has no entry.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool IsGlobalCompany
        {
            get
            {
                return this.isGlobalCompanyField;
            }
            set
            {
                this.isGlobalCompanyField = value;
            }
        }
    }
}
