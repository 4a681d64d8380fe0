/*
 * Gathers constant values shared across the program: protocol enum values made from raw numbers,
 * string keys for folder settings, option names for sheet and layout mandatory settings, table
 * format names, placeholder tokens for templates, and one-based column positions for a custom
 * range. None of it holds state or runs code. Every member is a compile-time constant or an enum
 * member, so its value is copied into each caller when that caller is built, and a changed value
 * only reaches code that is rebuilt. The two enums, ReadyState and TaxonomyTabType, number their
 * members from zero in declared order.
 */
using System;

namespace iFile.Classes
{
    /// <summary>
    /// Casts raw numbers into SslProtocols so these constants can be passed wherever that enum type
    /// is expected, with the name standing in for the number.
    /// </summary>
    public static class SslProtocolsExtensions
    {
        public const System.Security.Authentication.SslProtocols Tls12 = (System.Security.Authentication.SslProtocols)0x00000C00;
        public const System.Security.Authentication.SslProtocols Tls11 = (System.Security.Authentication.SslProtocols)0x00000300;
    }

    /// <summary>
    /// Same casts for SecurityProtocolType. SystemDefault is zero, so ORing it with Tls12 or Tls11
    /// leaves their value unchanged.
    /// </summary>
    public static class SecurityProtocolTypeExtensions
    {
        public const System.Net.SecurityProtocolType Tls12 = (System.Net.SecurityProtocolType)0x00000C00;
        public const System.Net.SecurityProtocolType Tls11 = (System.Net.SecurityProtocolType)0x00000300;
        public const System.Net.SecurityProtocolType SystemDefault = (System.Net.SecurityProtocolType)0x00000000;
    }

    /// <summary>
    /// Members take the values 0 to 4 in order. A separate ReadyState in iFile.Package has the same
    /// names but is a distinct type, so code that imports both namespaces must qualify the name.
    /// </summary>
    public enum ReadyState
    {
        Uninitialized,
        Loading,
        Loaded,
        Interactive,
        Complete
    }

    /// <summary>
    /// Keys for named folder settings. Most values equal their member names, but Datavalidation
    /// maps to "DataValidation" and culculation maps to "Calculations", so check the value and not
    /// the name.
    /// </summary>
    public static class FolderSettingKeys
    {
        public const string Menu = "Menu";
        public const string RightClickMenu = "RightClickMenu";
        public const string Layout = "Layout";
        public const string Download = "Download";
        public const string Taxonomy = "Taxonomy";
        public const string AppConf = "AppConf";
        public const string ProjectConfig = "ProjectConfig";
        public const string Units = "Units";
        public const string Scale = "Scale";
        public const string SpecialChars = "SpecialChars";
        public const string NewSpecialChars = "NewSpecialChars";
        public const string GroupSheet = "GroupSheet";
        public const string Groups = "Groups";
        public const string PrefixNamespace = "PrefixNamespace";
        public const string DropDownList = "DropDownList";
        public const string Tablexml = "Tablexml";
        public const string DefaultSheets = "DefaultSheets";
        public const string DependentDropDown = "";
        public const string ValidationRulesForTypedDim = "";
        public const string CurrencyMaster = "";
        public const string CountryCodeMaster = "";
        public const string BranchCodeMaster = "";
        public const string BranchWithCountryMaster = "BranchWithCountryMaster";
        public const string FilingInfo = "FilingInfo";
        public const string SheetCustomization = "SheetCustomization";
        public const string EntityDetails = "EntityDetails";
        public const string CustomValidation = "CustomValidation";
        public const string FormDetails = "FormDetails";
        public const string ExchangeElement = "ExchangeElement";
        public const string ScopingShowHide = "ScopingShowHide";
        public const string Datavalidation = "DataValidation";
        public const string LoadScoping = "LoadScoping";
        public const string FormWiseCurrency = "FormWiseCurrency";
        public const string CurrencyList = "CurrencyList";
        public const string CountryList = "CountryList";
        public const string GroupDetails = "GroupDetails";
        public const string PrimaryDealers = "PrimaryDealers";
        /// <summary>
        /// Differs from FilingInfo only in case, so the two keys stay distinct under a
        /// case-sensitive comparison and collide under a case-insensitive one.
        /// </summary>
        public const string filingInfo = "filinginfo";
        public const string reports = "reports";
        public const string concepts = "concepts";
        public const string ErrorDetail = "ErrorDetail";
        public const string culculation = "Calculations";
    }

    /// <summary>
    /// Option names for a sheet-level mandatory setting. LayoutMandatoryOptions below repeats
    /// NotMandatory with the same text and adds AllValues.
    /// </summary>
    internal static class SheetMandatoryOptions
    {
        public const string NotMandatory = "NotMandatory";
        public const string AtleastOneValueInAnyLayout = "AtleastOneValueInAnyLayout";
    }

    internal static class LayoutMandatoryOptions
    {
        public const string NotMandatory = "NotMandatory";
        public const string AtleastOneValueInTheLayout = "AtleastOneValueInTheLayout";
        public const string AllValues = "AllValues";
    }

    public static class TableFormatType
    {
        public const string Abstract = "Abstract";
        public const string List = "List";
        public const string String = "String";
        public const string Date = "Date";
        public const string Decimal = "Decimal";
        public const string Percentage = "Percentage"; 
    }

    /// <summary>
    /// Underlying values run from 0 to 4 in declared order, so inserting or reordering members
    /// changes the number behind every existing tab value.
    /// </summary>
    internal enum TaxonomyTabType
    {
        ElementTab,
        LabelTab,
        PresentationTab,
        CalculationTab,
        DefinitionTab
    };

    /// <summary>
    /// Each token starts and ends with #, so replacing a whole token such as #SCL# leaves #GLSCL#
    /// untouched. Two tokens, #CustPlc# and #TblHeadPlc#, use mixed case, so a case-sensitive
    /// search must match that casing exactly.
    /// </summary>
    internal static class PlaceholderIdentifier
    {
        public const string LayoutSCSR = "#LAYOUTSCSR#";
        public const string LayoutECSR = "#LAYOUTECSR#";
        public const string LayoutSCER = "#LAYOUTSCER#";
        public const string LayoutECER = "#LAYOUTECER#";
        public const string Table = "#TABLE#";
        public const string GlobalStartDate = "#GLSTDT#";
        public const string GlobalEndDate = "#GLENDT#";
        public const string GlobalScale = "#GLSCL#";
        public const string GlobalUnit = "#GLUN#";
        public const string GlobalDomain = "#GLDOM#";
        public const string StartDate = "#STDT#";
        public const string EndDate = "#ENDT#";
        public const string Scale = "#SCL#";
        public const string Unit = "#UN#";
        public const string ExtDomain = "#EXTDOM#";
        public const string DynDomain = "#DYNDOM#";
        public const string Domain = "#DOM#";
        public const string Primary = "#PRIM#";
        public const string Serial = "#SERIAL#";
        public const string SerialToNotes = "#SERIALTONOTES#";
        public const string PrmUserLabel = "#PRMUSRLBL#";
        /// <summary>
        /// Each field has its own token, named as the field is, so a template can tell a domain
        /// user label from a dimension user label.
        /// </summary>
        public const string DomUserLabel = "#DOMUSRLBL#";
        public const string DimUserLabel = "#DIMUSRLBL#";
        public const string CustomPlaceholder = "#CustPlc#";
        public const string TypedDimension = "#TYPDIM#";
        public const string LineNumber = "#LINENUMBER#";
        public const string TableHeader = "#TblHeadPlc#";
    }

    /// <summary>
    /// Column positions start at 1, so CellAddress is the first column. Indexing a zero-based array
    /// with these values needs one subtracted, so Unit 7 becomes index 6.
    /// </summary>
    public static class CustomRangeColIndex
    {
        public const int CellAddress = 1;
        public const int SheetName = 2; //name of the sheet tab
        public const int LayoutName = 3;
        public const int PrimaryHref = 4;
        public const int DimensionHref = 5;
        public const int Scale = 6;
        public const int Unit = 7;
    }
}
