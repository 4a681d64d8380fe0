/*
 * Central store of fixed strings and settings: sheet and cell names, taxonomy file paths, date and
 * number format patterns, question labels and cell comment texts. Fields read from appSettings are
 * filled once, in declaration order, when the class is first used, and a missing key gives null.
 * For NoOfDecimals a missing key gives 0, while non-numeric text throws during type initialization
 * and surfaces as TypeInitializationException on any later access. Fields declared static rather
 * than const can be reassigned at run time and are shared by the whole process.
 */
using System;
using System.Collections.Generic;
using System.Configuration;

namespace iFile.Classes
{
    /// <summary>
    /// Internal, so it is visible only within this assembly; nested classes group related names and
    /// are reached as iFileConstants.Group.Name.
    /// </summary>
    internal class iFileConstants
    {
        #region Introduction sheet constants

        /// <summary>
        /// A const value is copied into each caller at compile time, so changing it takes effect
        /// only where callers are rebuilt.
        /// </summary>
        public const string MISC = "MISC";

        #endregion

        #region iFileConstants

        /// <summary>
        /// Read from appSettings; nothing here checks for null, so a missing key leaves paths built
        /// from this value without a base directory.
        /// </summary>
        public static string FilingQuestionPath = ConfigurationSettings.AppSettings["FilingQuestionPath"];


        public static string Common_dir = ConfigurationSettings.AppSettings["Common_dir"];
        public static string Root_Dir = ConfigurationSettings.AppSettings["Root_Dir"];
        public static string DomainDetailsxmlURL = ConfigurationSettings.AppSettings["DomainDetailsxmlURL"];
        public static string CurrencyDetailsxmlURL = ConfigurationSettings.AppSettings["CurrencyDetailsxmlURL"];
        public static string MasterDataxmlURL = ConfigurationSettings.AppSettings["MasterDataxmlURL"];
        /// <summary>
        /// These field names differ from their config keys: SectordataXmlURL reads "SectorURL",
        /// CurrencyXmlURL reads "CurrencyURL" and CountryXmlURl reads "CountryURl", so edit the
        /// config using the key strings, not the field names.
        /// </summary>
        public static string SectordataXmlURL = ConfigurationSettings.AppSettings["SectorURL"];
        public static string CurrencyXmlURL = ConfigurationSettings.AppSettings["CurrencyURL"];
        public static string CountryXmlURl = ConfigurationSettings.AppSettings["CountryURl"];
        public static string iFileTmpLocks = "iFileTmpLocks";
        public static string FilingFilename = "FilingInformation";
        /// <summary>
        /// Starts as an empty string and is a mutable static, so any assignment sets the value for
        /// the whole process.
        /// </summary>
        public static string DepartmentId = "";

        /// <summary>
        /// A relative path beginning with a backslash, fixed in code instead of being read from
        /// config.
        /// </summary>
        public static string TaxonomyEntryPath = "\\ValidatorTaxonomy\\Taxonomy\\bradeno-full-entry.xsd";
        
        public static string ValidatorBaseDir = ConfigurationSettings.AppSettings["ValidatorBaseDir"];
        /// <summary>
        /// Kept as raw text, so any caller must parse it; a missing key leaves it null.
        /// </summary>
        public static string UseWebservice = ConfigurationSettings.AppSettings["UseWebservice"];
        public static string TaxonomyBaseDir = ConfigurationSettings.AppSettings["TaxonomyBaseDir"];
        public static string StrTaxnomypath = ConfigurationSettings.AppSettings["StrTaxnomypath"];
        public static string Versiondetails = "Versiondetails.xml";
        public static string Currencydetails = "Currencydetails.xml";
        public static string MasterData = "MasterData.xml";
        public static string CountryMasterData = "CountryMasterOutput.xml";
        public static string CurrencyMasterData = "CurrencyMasterOutput.xml";
        public static string SectorsMasterData = "SectorsXmlList.xml";
        /// <summary>
        /// Worksheet cell addresses in A1 style, a column letter followed by a row number.
        /// </summary>
        public static string GuidCell = "Z1";
        public static string ScopingDetailCell = "D27";

        public static string DefinationlinkbaseforFilingQuestion = "filinginfo-definition.xml";

        //Reporting discription
        public static string GuildValue = "{9D464D58-4FAD-4758-A826-6A433BFB4418}";

        /// <summary>
        /// Differs from CommonSheets.SheetNavigator ("Navigator"), so the two names cannot be
        /// swapped.
        /// </summary>
        public static string NavigatorSheet = "Navigation";

        public static string CARScopingQstDefinationlinkbase = "carsq-definition.xml";

        public static string SUPScopingQstDefinationLinkbase = "supsq-definition.xml";

        /// <summary>
        /// A column letter, not a full cell address.
        /// </summary>
        public static string PrimaryLeftCol = "A";

        public static string TaskPane = "Task Pane";

        public static string Documents = "Documentation";

        //Decimals Validation
        public static int NoOfDigitsUpperLimit = 15;
        //iFile1215 - END

        public static int NoOfDecimals = Convert.ToInt32(ConfigurationSettings.AppSettings["NoOfDigits"]);

        /// <summary>
        /// Prefix text: concatenating it with a name, e.g. "ftnt_" + "A1", gives "ftnt_A1".
        /// </summary>
        public static string FootnoteTextPadding = "ftnt_";

        /// <summary>
        /// Built from Common_dir, which is declared above and so is already set when this
        /// initializer runs. If the key is missing, Common_dir is null and the result is just
        /// "\Proxy.xml". The value is computed once, so changing Common_dir later does not update
        /// it.
        /// </summary>
        public static string Proxypath = Common_dir + "\\" + "Proxy.xml";

        public static string TempProxypath = Common_dir + "\\" + "Proxytemp.xml";

        /// <summary>
        /// A mutable List shared by every reader, so adding or removing codes at run time changes
        /// it for the whole process.
        /// </summary>
        public static List<string> ReturnCodes = new List<string> { "CAR0100", "SUP0300" };

        //iFile1216
        public static List<string> CvErrorList = new List<string> { "-2146826246", "-2146826259", "-2146826288", "-2146826252", "-2146826265", "-2146826273" };

        /// <summary>
        /// Six Excel error texts as they appear in cells; the numeric list above also has six
        /// entries, held as strings, so matching against it is a text comparison. "#DIV/0!" is kept
        /// separately below.
        /// </summary>
        public static List<string> CvErrorStringList = new List<string> { "#N/A", "#NAME?", "#NULL!", "#NUM!", "#REF!", "#VALUE!" };

        public static string CvErrorDivString = "#DIV/0!";

        //iFile1216 - Negative Values
        public static string NegativeComment = "[Negative values allowed for this Line no.]";

        /// <summary>
        /// Start, a column list and End concatenate into one comment: Start + "C, D" + End gives
        /// "[Negative values allowed only for Columns C, D]".
        /// </summary>
        public static string NegativeColCommentStart = "[Negative values allowed only for Columns ";

        public static string NegativeColCommentEnd = "]";

        public static string FootnoteComment = "[Footnotes required for this Line no.]";

        /// <summary>
        /// Same pattern as the negative-value texts: Start + "B" + End gives "[Footnotes required
        /// only for Columns B]".
        /// </summary>
        public static string FootnoteColCommentStart = "[Footnotes required only for Columns ";

        public static string FootnoteColCommentEnd = "]";

        public static string FootnoteAddedComment = "Footnote has been added for this cell";

        public class MasterDataFormat
        {
            public const string Predefined = "Predefined";
            public const string Dropdown = "Dropdown";
        }

        /// <summary>
        /// Labels compared as exact text, including case and the space in "Entire Row".
        /// </summary>
        public class OpenMode
        {
            public const string EntireRow = "Entire Row";
            public const string EntireCol = "Entire Col";
            public const string CurrCell = "Current Cell";
        }

        /// <summary>
        /// Unit and Scale here have the same text as Properties.Unit and Properties.Scale.
        /// </summary>
        public class EleType
        {
            public const string PriTag = "Primary Tag";
            public const string DimTag = "Dimension Tag";
            public const string Date = "Date";
            public const string Scale = "Scale";
            public const string Unit = "Unit";
        }

        /// <summary>
        /// In .NET custom format strings a separator wrapped in single quotes is literal, so "/"
        /// stays "/" instead of becoming the current culture's date separator. InstanceDateFormat
        /// puts a four-digit year first, while the other two put the day first.
        /// </summary>
        public class DateFormat
        {
            public const string InstanceDateFormat = "yyyy'-'MM'-'dd";

            public const string TemplateDisplayFormat = "dd'-'MM'-'yyyy";

            public const string iFileStorageFormat = "dd'/'MM'/'yyyy";

            /// <summary>
            /// The same character TemplateDisplayFormat uses, so splitting a displayed date on it
            /// yields day, month and year parts in that order.
            /// </summary>
            public const string TemplateDisplaySeparator = "-";
        }

        public class NumberFormat
        {
            /// <summary>
            /// Zero-padding pattern: 42.ToString("00000") gives "00042", and longer numbers print
            /// in full, so 123456 stays "123456".
            /// </summary>
            public const string BELRINORNumberFormat = "00000";
        }

        public class DateType
        {
            public const string CurrYear = "Current";

            public const string PrevYear = "Previous";

            public const string DateFormula = "Formula";
        }

        /// <summary>
        /// Question texts as written. FilingConstant below has the same labels with spaces removed,
        /// except that Daily_frequency and Reporting_Time differ here ("Reporting Time" and
        /// "Reporting Time (Daily reporting)").
        /// </summary>
        public class FilingQuest
        {
            public const string ToolName = "Tool name";
            public const string ToolVersion = "Tool version";
            public const string Institutioncategory = "Institution category";
            public const string Institutionname = "Institution name";
            public const string Institutioncode = "Institution code";
            public const string Returncode = "Return code";
            public const string Returnname = "Return name";
            public const string Reportingcurrency = "Reporting currency";
            public const string Reporting_Frequency = "Reporting frequency";
            public const string Reportingstartdate = "Reporting start date";
            public const string Reportingenddate = "Reporting end date";
            public const string Daily_frequency = "Reporting Time";
            public const string Reporting_Time = "Reporting Time (Daily reporting)";
            public const string Taxonomyversion = "Taxonomy version";
            public const string Reportingtype = "Reporting type";
        }

        /// <summary>
        /// Daily_frequency and Reporting_Time both equal "ReportingTime", so looking up a name by
        /// its value cannot tell them apart.
        /// </summary>
        public class FilingConstant
        {
            public const string ToolName = "Toolname";
            public const string ToolVersion = "Toolversion";
            public const string Institutioncategory = "Institutioncategory";
            public const string Institutionname = "Institutionname";
            public const string Institutioncode = "Institutioncode";
            public const string Returncode = "Returncode";
            public const string Returnname = "Returnname";
            public const string Reportingcurrency = "Reportingcurrency";
            public const string Reporting_Frequency = "Reportingfrequency";
            public const string Reportingstartdate = "Reportingstartdate";
            public const string Reportingenddate = "Reportingenddate";
            public const string Daily_frequency = "ReportingTime";
            public const string Reporting_Time = "ReportingTime";
            public const string Taxonomyversion = "Taxonomyversion";
            public const string Reportingtype = "Reportingtype";
        }

        //ScopingQuestionnaire
        public class ScopingQuestionConstant
        {
            /// <summary>
            /// Values are case-sensitive under ordinal comparison, so "question" does not equal
            /// "Question".
            /// </summary>
            public const string scopingQuestion = "ScopingQuestion";

            public const string Question = "question";

            public const string value = "value";

            public const string ID = "ID";

            public const string Approach = "Approach";

            public const string Exposure = "Exposure";


            /// <summary>
            /// Alternative_Standardised_Approach below carries an "Option 3 - " prefix, so the two
            /// strings never compare equal.
            /// </summary>
            public const string AlternativeStdApproach = "Alternative Standardised Approach";
            
            /// <summary>
            /// The identifier's spelling has no effect; only the string value has to match the
            /// question text exactly.
            /// </summary>
            public const string Is_your_institution_a_Domestic_Systemically__mportant_bank = "Is your institution a Domestic Systemically Important bank";

            public const string Standalone_or_Consolidated = "Standalone or Consolidated";

            public const string How_many_instruments_need_to_be_reported_in_Main_features_of_capital_instruments = "How many instruments need to be reported in Main features of capital instruments";

            public const string Alternative_Standardised_Approach = "Option 3 - Alternative Standardised Approach";


        }

        public class SubmissionType
        {
            public const string Custom = "Custom";

            public const string Regular = "Regular";
        }
        /// <summary>
        /// Two institution types; TaxonomyEntryPoint has an LLC file and a Branch file for each of
        /// the conventional and takaful licence types.
        /// </summary>
        public class TypeOfInstitution
        {
            public const string LLC = "LLC";

            public const string Branch = "Branch";
        }
        public class CommonSheets
        {
            public const string Introduction = "Introduction";

            public const string SheetNavigator = "Navigator";

            public const string EntityDetails = "Entity Details";

            public const string FilingInfo = "FilingInfo";

            public const string CRR0100 = "CRR0100";

            //Startup sheet not available
            public const string StartUp = "StartUp";

            public const string CAR0110 = "CAR0110";

            public const string CAR0111 = "CAR0111";

            public const string CAR0102 = "CAR0102";

            public const string BLS0104 = "BLS0104";

            /// <summary>
            /// A layout name rather than a sheet name, although it is kept with the sheets.
            /// </summary>
            public const string LayoutName = "Layout1";

            public const string FIM0500 = "FIM0500";

            public const string GroupDetails = "Group Details";

            /// <summary>
            /// The identifier and the value differ; match sheets on "Customer codes".
            /// </summary>
            public const string PrimaryDealers = "Customer codes";

            //eForm 179
            public const string PSC0300_Memorandum = "PSC0300_Memorandum";

            public const string FIM1100 = "FIM1100";

        }

        /// <summary>
        /// Static rather than const, so these sheet names can be changed at run time; the leading
        /// "+" is part of each name.
        /// </summary>
        public class iFileDataSheets
        {
            public static string Mainsheet = "MainSheet";

            public static string FootnoteSheet = "+FootnoteTexts";

            public static string LineItemsSheet = "+LineItems";

            public static string TextblockSheet = "+TextblockTexts";
        }

        public class Group
        {

            public const string GeneralInformation = "General Information";

            public const string Statements = "Statements";

        }

        /// <summary>
        /// Display labels for element properties, compared as exact text including spaces.
        /// </summary>
        public class Properties
        {
            public const string ElementID = "Element Id";

            public const string BalanceType = "Balance Type";

            public const string PeriodType = "Period Type";

            public const string DataType = "Data Type";

            public const string SubstitutionGroup = "Substitution Group";

            public const string Nillable = "Nillable";

            public const string Abstract = "Abstract";

            public const string Unit = "Unit";

            public const string Scale = "Scale";

            public const string StartDate = "Start Date";

            public const string EndDate = "End Date";

            public const string Dimension = "Dimension";

            public const string Domain = "Domain";
        }

        public class DocumentFolder
        {
            public const string Dimension = "Dimension";

            public const string Domain = "Domain";

            public const string Primary = "Primary";
        }

        /// <summary>
        /// Each value joins a category and a subtype with a hyphen, e.g. "Insurance-Takaful".
        /// </summary>
        public class LicenseType
        {
            public const string InsConventional = "Insurance-Conventional";

            public const string InsTakaful = "Insurance-Takaful";

            public const string InsCaptive = "Insurance-Captive";

            public const string ImbHoldMoney = "Intermediary-Hold Client Money";

            public const string ImbdontHoldMoney = "Intermediary-Don't Hold Client Money";

            public const string ImbCaptive = "Intermediary-Captive Manager";
        }

        /// <summary>
        /// Relative paths that begin with a backslash, all in the same insurance reports folder.
        /// Conventional and takaful each have an LLC file and a Branch file, while captive and
        /// intermediary have one file each.
        /// </summary>
        public class TaxonomyEntryPoint
        {
            //For insurance starts here
            public const string InsConventionalLLC =
                "\\ValidatorTaxonomy\\Taxonomy\\reports\\insurance\\cllc-entry.xsd";

            public const string InsConventionalBranch =
                "\\ValidatorTaxonomy\\Taxonomy\\reports\\insurance\\cbr-entry.xsd";

            public const string InsTakafulLLC =
                "\\ValidatorTaxonomy\\Taxonomy\\reports\\insurance\\tllc-entry.xsd";

            public const string InsTakafulBranch =
                "\\ValidatorTaxonomy\\Taxonomy\\reports\\insurance\\tbr-entry.xsd";

            public const string InsCaptiveEntryPoint =
                "\\ValidatorTaxonomy\\Taxonomy\\reports\\insurance\\cap-entry.xsd";

            public const string ImbEntryPoint =
                "\\ValidatorTaxonomy\\Taxonomy\\reports\\insurance\\imb-entry.xsd";

            public const string InsFullEntryPoint = "\\ValidatorTaxonomy\\Taxonomy\\reports\\insurance\\ins-full-entry.xsd";
        }

        /// <summary>
        /// Case-sensitive XML element names; "domainDetailss" and "DomainDetails" differ in more
        /// than case.
        /// </summary>
        public class webservice_xmlelement
        {
            public const string domainCode = "domainCode";

            public const string domainDetailss = "domainDetailss";

            public const string DomainDetails = "DomainDetails";

            public const string formDetails = "formDetails";

            public const string formCode = "formCode";

            public const string formName = "formName";

            public const string taxonomyDetails = "taxonomyDetails";

            public const string entryPointName = "entryPointName";

            public const string validFromDate = "validFromDate";

            public const string versionDesc = "versionDesc";

            public const string versionNum = "versionNum";
        }

        /// <summary>
        /// A struct used only to hold consts, so its instances carry no data; some values contain
        /// spaces, such as "Half yearly" and "Twice daily".
        /// </summary>
        public struct Reporting_Frequency
        {
            public const string Daily = "Daily";
            public const string Weekly = "Weekly";
            public const string Fortnightly = "Fortnightly";
            public const string Monthly = "Monthly";
            public const string Quarterly = "Quarterly";
            public const string Half_yearly = "Half yearly";
            public const string Annually = "Annually";
            public const string twice_daily = "Twice daily";
        }
        #endregion
    }
}
