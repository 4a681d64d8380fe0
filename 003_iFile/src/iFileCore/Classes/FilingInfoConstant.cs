/*
 * Holds process-wide static settings for filing information, with no instance state. The
 * element-id fields start empty and are filled by
 * FilingInformationExec.InitializeVariablesForPackage. The remaining fields read app settings
 * once, when the type is first used. Any code that reads the element ids before that
 * initialization sees empty strings.
 */
using System.Configuration;
using System.Windows.Forms;

namespace iFile.iFileCore.Classes
{
    public class FilingInfoConstant
    {
        public FilingInfoConstant()
        {
        }
        #region Constants
        /// <summary>
        /// Stays empty until InitializeVariablesForPackage assigns the id resolved for the current
        /// package.
        /// </summary>
        public static string ReportEndDateID = string.Empty;
        public static string ReportStartDateID = string.Empty;
        public static string PrevStartDateID = string.Empty;
        public static string PrevEndDateID = string.Empty;
        public static string CompanyIDElement = string.Empty;
        public static string NewRegIDElement = string.Empty;
        public static string ReportNameElement = string.Empty;
        public static string CurrencyElementId = string.Empty;
        public static string ScaleElementId = string.Empty;
        public static string RestatedElementId = string.Empty;
        public static string ConsolidatedElementId = string.Empty;
        public static string FirstYearElementId = string.Empty;
        public static string ReportingStdID = string.Empty;
        public static string CompanyNameElementID = string.Empty;
        public static string RectificationfilingDateId = string.Empty;
        public static string StatusofcompanyID = string.Empty;
        public static string UNENElement = string.Empty;
        public static string DefaultCurrencyId = string.Empty;
        public static string DefaultScaleId = string.Empty;
        public static string TypeOFsubmmission1965ID = string.Empty;

        public static string TaxonomyID = string.Empty;

        /// <summary>
        /// Read from app settings during static initialization, so a missing key leaves null here
        /// rather than an empty string.
        /// </summary>
        public static string TaxVersionElementId = ConfigurationManager.AppSettings["TaxVersionElementId"];
        public static string ToolLanguageId = ConfigurationManager.AppSettings["ToolLanguageId"];
        /// <summary>
        /// Starts as the raw app-settings text. InitializeVariablesForPackage later replaces it
        /// with the id picked for the current package.
        /// </summary>
        public static string PackageNameId= ConfigurationManager.AppSettings["PackageNameId"];
        public static string IsImportId = ConfigurationManager.AppSettings["IsImportId"];

        public static string dateFormat = ConfigurationManager.AppSettings["dateFormat"];

        public static string dateFormatSeperator = ConfigurationManager.AppSettings["dateFormatSeperator"];

        public static string StartupSheet = "Startup";

        public static string PeriodEndDate = "PeriodEndDate";
        #endregion
    }
}
