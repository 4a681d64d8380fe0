/*
 * Holds named string keys as compile-time constants, each equal to its member name except
 * MandatoryList; because C# copies const values into calling code when it compiles, a changed
 * value reaches other assemblies only after they are rebuilt.
 */
namespace iFile.iFileCore.Classes
{
    public static class FolderSettingKeys
    {
        public const string Menu = "Menu";
        public const string RightClickMenu = "RightClickMenu";
        public const string Layout = "Layout";
        public const string Taxonomy = "Taxonomy";
        public const string AppConf = "AppConf";
        public const string ProjectConfig = "ProjectConfig";
        public const string CountryList = "CountryList";
        public const string Units = "Units";
        public const string Scale = "Scale";
        public const string Groups = "Groups";
        public const string PrefixNamespace = "PrefixNamespace";
        /// <summary>
        /// The value is "MandatoryElement", not "MandatoryList", so stored settings and lookups use
        /// that spelling, and renaming the member leaves the key text unchanged.
        /// </summary>
        public const string MandatoryList = "MandatoryElement";
        public const string Tablexml = "Tablexml";
        public const string DefaultSheets = "DefaultSheets";
        public const string NoAttributes = "NoAttributes";
        public const string TypedDomain = "TypedDomain";
        public const string GroupDefault = "GroupDefault";
        public const string BalanceSheets = "BalanceSheets";
        public const string CountryElement = "CountryElement";
        public const string CurrencyElement = "CurrencyElement";
        public const string CustomFormula = "CustomFormula";
        public const string CustomExcelFormula = "CustomExcelFormula";
        public const string WidthAdjustSheet = "WidthAdjustSheet";
        public const string NGBTaxonomy = "NGBTaxonomy";
        /// <summary>
        /// "LinkData" is a leading substring of "LinkDataFullView", as "GuidanceNotes" is of
        /// "GuidanceNotesMapping" and "ArabicLabels" of "ArabicLabelsAR2016", so only a
        /// whole-string comparison tells these keys apart.
        /// </summary>
        public const string LinkData = "LinkData";
        public const string LinkDataFullView = "LinkDataFullView";
        public const string MinimumTagging = "MinimumTagging";
        public const string DefaultCompanyLabel = "DefaultCompanyLabel";
        public const string SheetRestriction = "SheetRestriction";
        public const string BusinessRules = "BusinessRules";
        public const string ErrorDetail = "ErrorDetail";
        public const string GuidanceNotes = "GuidanceNotes";
        public const string GuidanceNotesMapping = "GuidanceNotesMapping";
        public const string Instructions = "Instructions";
        public const string IgnoreWords = "IgnoreWords";
        public const string ExemptHypercube = "ExemptHypercube";
        public const string ScopingShowHide = "ScopingShowHide";
        public const string ArabicLabels = "ArabicLabels";
        public const string ArabicLabelsAR2016 = "ArabicLabelsAR2016";
        public const string WarningFormula = "WarningFormula";
        public const string ElementLinks = "ElementLinks";
        public const string DropdownCustomizations = "DropdownCustomizations";
        public const string DropdownCellLock = "DropdownCellLock";
        /// <summary>
        /// No two values here differ only in letter case, so a case-insensitive lookup still maps
        /// each key to a single setting.
        /// </summary>
        public const string AxisToExclude = "AxisToExclude";
    }
}
