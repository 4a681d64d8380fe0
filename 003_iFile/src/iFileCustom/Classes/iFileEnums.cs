namespace iFile.iFileCustom.Classes
{
    public static class iFileEnums
    {
        /// <summary>
        /// The report generated from the workbook (ActionReportGenerator.GetWorkBook).
        /// </summary>
        public enum ReportType
        {
            ReviewCopy = 1,
            AGMCopy = 3
        }
    }
}
