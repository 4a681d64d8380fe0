namespace iFile.iFileCore.Classes
{
    /// <summary>
    /// Element of the filing information that holds a startup value.
    /// </summary>
    public static class StartupElementKeys
    {
        /// <summary>
        /// The element id for a startup key (CurrentStartDate, CurrentEndDate, PreviousStartDate,
        /// PreviousEndDate, GlobalUnit, GlobalScale, _CurrTaxonomyVersion, _IsRestated). Any other
        /// key is already an element id and is returned as it is.
        /// </summary>
        public static string GetElementNameForStartupKey(string key)
        {
            switch (key)
            {
                case "CurrentStartDate":
                    return FilingInfoConstant.ReportStartDateID;
                case "CurrentEndDate":
                    return FilingInfoConstant.ReportEndDateID;
                case "PreviousStartDate":
                    return FilingInfoConstant.PrevStartDateID;
                case "PreviousEndDate":
                    return FilingInfoConstant.PrevEndDateID;
                case "GlobalUnit":
                    return FilingInfoConstant.CurrencyElementId;
                case "GlobalScale":
                    return FilingInfoConstant.ScaleElementId;
                case "_CurrTaxonomyVersion":
                    return FilingInfoConstant.TaxVersionElementId;
                case "_IsRestated":
                    return FilingInfoConstant.RestatedElementId;
                default:
                    return key;
            }
        }
    }
}
