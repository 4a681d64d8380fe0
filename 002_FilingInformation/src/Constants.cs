/*
 * Holds the tool's shared settings and an in-memory table of custom dropdown options. Constant
 * mixes fixed strings, paths built once from the app settings when the type is first used, and
 * public static fields that start empty and are shared by every caller. CustomDropdown keeps one
 * static list that ReadCustomDropdown fills from an XML file under CommonDir. The lookup methods
 * search that list by element ID or dropdown type, and ChangeCustomDropdownFromMasterData can
 * replace option lists from MasterDataDropdown before WriteCustomDropdown saves the list back.
 * Until a read succeeds, the list is empty, so every lookup returns false, an empty string, an
 * empty list or null.
 */
namespace FilingInformation
{
    using System;
    using System.Collections.Generic;
    using System.Configuration;
    using System.IO;
    using System.Linq;
    using System.Xml.Linq;
    /// <summary>
    /// Static field initializers run in textual order on first use of the class.
    /// ConfigurationManager.AppSettings returns null for a missing key, and string concatenation
    /// treats null as empty. So a missing key silently drops out of a path rather than throwing.
    /// </summary>
    public class Constant
    {
        public const string InstanceDateSeparator = "-";
        public const string Arabic = "ms";
        public const string English = "en";
        public const string EnglishCulture = "en-GB";
        public const string yes = "Yes";
        public const string no = "No";

        public const string FS = "FS";
        public const string EA = "EA";
        public const string AR = "AR";
        public const string AR1965 = "AR1965";
        public const string FS1965 = "FS1965";
        public const string ToolName = "MBRS Preparation Tool";
        public const char DelimeterBackSlash = '\\';
        public const char DelimeterForwardSlash = '/';

        public const string Annexture1 = "BO Annexure";
        public const string Annexture2 = "Senior Management Annexure";
        public const string Annexture3 = "Nominee Director Annexure";


        /// <summary>
        /// These start as empty strings and nothing in this class assigns them. Because they are
        /// public static, a value stored by one caller is what every later reader sees.
        /// </summary>
        public static string ReportEndDateID = string.Empty;
        public static string ReportStartDateID = string.Empty;
        public static string ReportNameElement = string.Empty;

        public static string PrevStartDateID = string.Empty;
        public static string PrevEndDateID = string.Empty;

        public static string FirstYrElID = string.Empty;

        public static string RectificationfilingDate_ElementId = string.Empty;
        public static string StatusofcompanyID_ElementId = string.Empty;
        public static string UENElementId = string.Empty;
        public static string NewRegistrationElementId = string.Empty;
        public static string TypeOFsubmmission1965ID = string.Empty;
        /// <summary>
        /// Unlike its neighbours, this ID comes straight from the config file at type
        /// initialization. It is null if the ConsolidatedElementId key is absent.
        /// </summary>
        public static string ConsolidatedElementId = ConfigurationManager.AppSettings["ConsolidatedElementId"];
        public static string RepoForOriginOnlyID = string.Empty;
        public static string TaxonomyID = string.Empty;

        /// <summary>
        /// Paths are joined by plain concatenation with no separator inserted. BaseFolder must
        /// therefore end with a separator or each relative setting must start with one. For
        /// example, "X\" + "Common\" gives "X\Common\", but "X" + "Common\" gives "XCommon\".
        /// </summary>
        public static string BaseDir = ConfigurationManager.AppSettings["BaseFolder"];
        /// <summary>
        /// This relies on BaseDir being initialized first, which holds because it is declared
        /// above. If BaseFolder is missing, CommonDir is just the CommonFolder value.
        /// </summary>
        public static string CommonDir = BaseDir + ConfigurationManager.AppSettings["CommonFolder"];
        public static string BaseTaxonomy = BaseDir + ConfigurationManager.AppSettings["BaseTaxonomyFolder"];
        public static string TaxonomyDownloads = BaseDir + ConfigurationManager.AppSettings["Download"];
        public static string PatchFolder = BaseDir + ConfigurationManager.AppSettings["PatchFolder"];
        public static string ConfigurationFolder = BaseDir + ConfigurationManager.AppSettings["ConfigurationFolder"];
        public static string iFileFolder = BaseDir + ConfigurationManager.AppSettings["iFileFolder"];
        public static string LngLabelsFilePath = BaseDir + ConfigurationManager.AppSettings["LngLblFilePath"];

        /// <summary>
        /// A leading backslash is added here, so this path stays well-formed even when CommonDir
        /// has no trailing separator.
        /// </summary>
        public static string proxypath = CommonDir + @"\Proxy.xml";

        public static string VersionDetailsxmlURL = ConfigurationManager.AppSettings["VersionDetailsxmlURL"];

        public static string UseWebservice = ConfigurationManager.AppSettings["UseWebservice"];
        public static string DumpMasterData = ConfigurationManager.AppSettings["DumpMasterData"];
        public static string ToolLanguageId = ConfigurationManager.AppSettings["ToolLanguageId"];
        public static string PackageNameId = ConfigurationManager.AppSettings["PackageNameId"];
        public static string NatureOfReportElementName = ConfigurationManager.AppSettings["NatureOfReportElementName"];
        public static string NatureOfReportElementID = ConfigurationManager.AppSettings["NatureOfReportElementID"];
        public static string dateFormat = ConfigurationManager.AppSettings["dateFormat"];
        public static string dateFormatSeperator = ConfigurationManager.AppSettings["dateFormatSeperator"];

        /// <summary>
        /// This follows the file-dialog filter format of alternating description and pattern pairs
        /// separated by "|": here a zip choice and an xml choice.
        /// </summary>
        public static string BrowseFileTypeXbrl = "Zip Files(*.zip)|*.zip|Xml Files(*.xml)|*.xml";
        /// <summary>
        /// This captures CommonDir's value at initialization. Reassigning CommonDir later does not
        /// change ApplicationDataPath.
        /// </summary>
        public static string ApplicationDataPath = CommonDir;
    }

    /// <summary>
    /// Each instance is one Dropdown element from the config file. Several element IDs can share
    /// one option list, and DropdownType names the master-data list that may later replace those
    /// options.
    /// </summary>
    public class CustomDropdown
    {
        private List<string> ElementIds { get; set; }
        private List<string> DataTypeIds { get; set; }
        private List<DisplayValue> DisplayValues { get; set; }

        private string DropdownType { get; set; }

        /// <summary>
        /// This is shared by all callers and starts empty. ReadCustomDropdown swaps in a new list
        /// object rather than clearing this one.
        /// </summary>
        private static List<CustomDropdown> _CustomDropdowns = new List<CustomDropdown>();



        /// <summary>
        /// The method chooses the main or backup file name, then rebuilds the list only if that
        /// file exists. A missing file leaves the current list untouched rather than emptying it.
        /// </summary>
        public static void ReadCustomDropdown(bool readFromBackup)
        {
            string fileName = "CustomDropdown.xml";
            if (readFromBackup)
            {
                fileName = "CustomDropdown_Backup.xml";
            }

            // The directory and file name are joined with no separator. The file is found only
            // when CommonDir ends with one; otherwise File.Exists is false and nothing is loaded.
            string configpath = Constant.CommonDir + fileName;
            if (File.Exists(configpath))
            {
                // The list is replaced before parsing starts. If an attribute is missing,
                // Attribute returns null and .Value throws, leaving the list holding only the
                // entries read so far.
                _CustomDropdowns = new List<CustomDropdown>();
                XDocument baseConfig = XDocument.Load(configpath);
                CustomDropdown customDropdown;
                // Only the root's child elements named Dropdown are read. The root element's own
                // name is not checked.
                foreach (XElement dropdown in baseConfig.Root.Elements("Dropdown"))
                {
                    customDropdown = new CustomDropdown();
                    // The attribute is split on "|" to get the element IDs, so "a|b" becomes ["a",
                    // "b"]. An empty attribute yields one empty string, which then matches a
                    // lookup for "".
                    customDropdown.ElementIds = dropdown.Attribute("ElementID").Value.Split('|').ToList();
                    customDropdown.DataTypeIds = dropdown.Attribute("DataType").Value.Split('|').ToList();
                    customDropdown.DropdownType = dropdown.Attribute("DropdownType").Value;

                    customDropdown.DisplayValues = new List<DisplayValue>();
                    // Value children are kept in document order. That order is the order
                    // GetAllDesc and GetAllCode return them in.
                    foreach (XElement displayValue in dropdown.Elements("Value"))
                    {
                        customDropdown.DisplayValues.Add(new DisplayValue { Desc = displayValue.Attribute("Desc").Value, Code = displayValue.Attribute("Code").Value });
                    }
                    _CustomDropdowns.Add(customDropdown);
                }
            }
        }

        /// <summary>
        /// This serializes the current list in the shape ReadCustomDropdown expects: "|"-joined IDs
        /// and data types plus Value children. It always writes CustomDropdown.xml, never the
        /// backup, and replaces any existing file. Any failure is logged through ApplicationLog and
        /// then rethrown to the caller.
        /// </summary>
        public static void WriteCustomDropdown()
        {
            try
            {
                XDocument baseConfig = new XDocument(new XElement("CustomDropdown"));
                XElement dropdown;
                XElement displayValue = null;
                foreach (CustomDropdown customDropdown in _CustomDropdowns)
                {
                    dropdown = new XElement("Dropdown");
                    // ElementIds and DataTypeIds are joined back with "|", mirroring the split in
                    // ReadCustomDropdown, so a read followed by a write keeps the same IDs.
                    dropdown.SetAttributeValue("ElementID", string.Join("|", customDropdown.ElementIds));
                    dropdown.SetAttributeValue("DataType", string.Join("|", customDropdown.DataTypeIds));
                    dropdown.SetAttributeValue("DropdownType", customDropdown.DropdownType);

                    foreach (DisplayValue dv in customDropdown.DisplayValues)
                    {
                        displayValue = new XElement("Value");
                        displayValue.SetAttributeValue("Desc", dv.Desc);
                        displayValue.SetAttributeValue("Code", dv.Code);
                        dropdown.Add(displayValue);
                    }

                    baseConfig.Root.Add(dropdown);
                }
                // Here a backslash is added before the file name, unlike the read path, so the
                // save location does not depend on CommonDir ending with a separator.
                baseConfig.Save(Constant.CommonDir + @"\CustomDropdown.xml");
            }
            catch (Exception ex)
            {
                ApplicationLog.WriteLog(ex);
                throw ex;
            }
        }

        /// <summary>
        /// This returns true when any loaded entry lists elId. List.Contains compares strings
        /// exactly, so "abc" and "ABC" are different IDs.
        /// </summary>
        public static bool IsCustomDropdown(string elId)
        {
            return _CustomDropdowns.Find(p => p.ElementIds.Contains(elId)) == null ? false : true;
        }

        /// <summary>
        /// Find returns the first matching entry in file order. If one ID appears in two Dropdown
        /// elements, the earlier one wins here and in every other lookup by element ID. An unknown
        /// ID gives an empty string, not null.
        /// </summary>
        public static string GetDropdownType(string elId)
        {
            CustomDropdown customDropdown = _CustomDropdowns.Find(p => p.ElementIds.Contains(elId));
            return customDropdown == null ? string.Empty : customDropdown.DropdownType;
        }

        /// <summary>
        /// The result is a new list each call, so callers can change it without touching the cached
        /// options. An unknown ID gives an empty list.
        /// </summary>
        public static List<string> GetAllDesc(string elId)
        {
            List<string> displayValues = new List<string>();
            CustomDropdown customDropdown = _CustomDropdowns.Find(p => p.ElementIds.Contains(elId));
            if (customDropdown == null)
            {
                return displayValues;
            }
            else
            {
                foreach (DisplayValue displayValue in customDropdown.DisplayValues)
                {
                    displayValues.Add(displayValue.Desc);
                }
                return displayValues;
            }
        }

        /// <summary>
        /// This matches on DropdownType instead of element ID and uses the first entry of that
        /// type. Other entries sharing the type are ignored.
        /// </summary>
        public static List<string> GetAllDescByDropDownType(string DropdownType)
        {
            List<string> displayValues = new List<string>();
            CustomDropdown customDropdown = _CustomDropdowns.Find(p => p.DropdownType == DropdownType);
            if (customDropdown == null)
            {
                return displayValues;
            }
            else
            {
                foreach (DisplayValue displayValue in customDropdown.DisplayValues)
                {
                    displayValues.Add(displayValue.Desc);
                }
                return displayValues;
            }
        }

        /// <summary>
        /// Codes come back in the same order as GetAllDesc for the same ID. The item at index i in
        /// each list therefore belongs to the same option.
        /// </summary>
        public static List<string> GetAllCode(string elId)
        {
            List<string> displays = new List<string>();
            CustomDropdown customDropdown = _CustomDropdowns.Find(p => p.ElementIds.Contains(elId));
            if (customDropdown == null)
            {
                return displays;
            }
            else
            {
                foreach (DisplayValue displayValue in customDropdown.DisplayValues)
                {
                    displays.Add(displayValue.Code);
                }
                return displays;
            }
        }

        /// <summary>
        /// This maps a stored code to its display text within the entry for elId. It returns the
        /// first option with that exact code, or null when the ID or the code is not found.
        /// </summary>
        public static string GetDesc(string elId, string code)
        {
            CustomDropdown customDropdown = _CustomDropdowns.Find(p => p.ElementIds.Contains(elId));
            if (customDropdown != null)
            {
                DisplayValue displayValue = customDropdown.DisplayValues.Find(p => p.Code == code);
                if (displayValue != null)
                    return displayValue.Desc;
            }
            return null;
        }

        /// <summary>
        /// This is the reverse of GetDesc: display text to code, first exact match, null when not
        /// found. For types filled from master data with the name as both fields, it returns the
        /// text passed in.
        /// </summary>
        public static string GetCode(string elId, string desc)
        {
            CustomDropdown customDropdown = _CustomDropdowns.Find(p => p.ElementIds.Contains(elId));
            if (customDropdown != null)
            {
                DisplayValue displayValue = customDropdown.DisplayValues.Find(p => p.Desc == desc);
                if (displayValue != null)
                    return displayValue.Code;
            }
            return null;
        }

        /// <summary>
        /// This walks every loaded entry and, for the recognised DropdownType names, rebuilds its
        /// options from the matching MasterDataDropdown list. Entries with other types keep the
        /// values read from the file. The change is only in memory until WriteCustomDropdown is
        /// called.
        /// </summary>
        public static void ChangeCustomDropdownFromMasterData()
        {
            List<DisplayValue> dvs;
            DisplayValue dv;
            foreach (CustomDropdown customDropdown in _CustomDropdowns)
            {
                if (customDropdown.DropdownType == "Country")
                {
                    dvs = new List<DisplayValue>();
                    foreach (County county in MasterDataDropdown._CountyList)
                    {
                        dv = new DisplayValue();
                        // Country is one of only two types here that keep a separate code and
                        // name. Most of the branches below use the name for both fields.
                        dv.Code = county.countryCode;
                        dv.Desc = county.countryName;
                        dvs.Add(dv);
                    }
                    // An empty master-data list leaves the options from the file in place. If
                    // master data has not been loaded, for example, the dropdown still shows the
                    // configured values instead of nothing.
                    if (dvs.Count > 0)
                    {
                        customDropdown.DisplayValues = dvs;
                    }
                }

                else if (customDropdown.DropdownType == "DescriptionOfFunctionalCurrency")
                {
                    dvs = new List<DisplayValue>();
                    foreach (Currency currency in MasterDataDropdown._CurrencyList)
                    {
                        dv = new DisplayValue();
                        // Currency is the other type that keeps a separate code and name, so
                        // GetCode and GetDesc translate between two different strings here.
                        dv.Code = currency.currencyCode;
                        dv.Desc = currency.currencyName;
                        dvs.Add(dv);
                    }
                    if (dvs.Count > 0)
                    {
                        customDropdown.DisplayValues = dvs;
                    }
                }

                else if (customDropdown.DropdownType == "Race")
                {
                    dvs = new List<DisplayValue>();
                    foreach (Race race in MasterDataDropdown._RaceList)
                    {
                        dv = new DisplayValue();
                        // The race name is stored as both Code and Desc. A lookup such as
                        // GetCode(id, name) therefore returns the same name, and GetDesc does the
                        // reverse unchanged.
                        dv.Code = race.raceName;
                        dv.Desc = race.raceName;
                        dvs.Add(dv);
                    }
                    if (dvs.Count > 0)
                    {
                        customDropdown.DisplayValues = dvs;
                    }
                }

                else if (customDropdown.DropdownType == "Gender")
                {
                    dvs = new List<DisplayValue>();
                    foreach (Gender gender in MasterDataDropdown._GenderList)
                    {
                        dv = new DisplayValue();
                        dv.Code = gender.genderName;
                        dv.Desc = gender.genderName;
                        dvs.Add(dv);
                    }
                    if (dvs.Count > 0)
                    {
                        customDropdown.DisplayValues = dvs;
                    }
                }

                else if (customDropdown.DropdownType == "State")
                {
                    dvs = new List<DisplayValue>();
                    foreach (State state in MasterDataDropdown._StateList)
                    {
                        dv = new DisplayValue();
                        dv.Code = state.stateName;
                        dv.Desc = state.stateName;
                        dvs.Add(dv);
                    }
                    if (dvs.Count > 0)
                    {
                        customDropdown.DisplayValues = dvs;
                    }
                }

                else if (customDropdown.DropdownType == "Title")
                {
                    dvs = new List<DisplayValue>();
                    foreach (Title title in MasterDataDropdown._TitleList)
                    {
                        dv = new DisplayValue();
                        dv.Code = title.titleName;
                        dv.Desc = title.titleName;
                        dvs.Add(dv);
                    }
                    if (dvs.Count > 0)
                    {
                        customDropdown.DisplayValues = dvs;
                    }
                }

                else if (customDropdown.DropdownType == "ProfessionalType")
                {
                    dvs = new List<DisplayValue>();
                    foreach (ProfessionalType professionalType in MasterDataDropdown._ProfessionalTypeList)
                    {
                        dv = new DisplayValue();
                        dv.Code = professionalType.professionalTypeName;
                        dv.Desc = professionalType.professionalTypeName;
                        dvs.Add(dv);
                    }
                    if (dvs.Count > 0)
                    {
                        customDropdown.DisplayValues = dvs;
                    }
                }

                else if (customDropdown.DropdownType == "Nationality")
                {
                    dvs = new List<DisplayValue>();
                    foreach (Nationality nationality in MasterDataDropdown._NationalityList)
                    {
                        dv = new DisplayValue();
                        dv.Code = nationality.nationalityName;
                        dv.Desc = nationality.nationalityName;
                        dvs.Add(dv);
                    }
                    if (dvs.Count > 0)
                    {
                        customDropdown.DisplayValues = dvs;
                    }
                }

                else if (customDropdown.DropdownType == "CategoryOfObjectivesOfCompanyLimitedByGuarantee")
                {
                    dvs = new List<DisplayValue>();
                    foreach (CatObjofCLBG catObjofCLBG in MasterDataDropdown._CatObjofCLBGList)
                    {
                        dv = new DisplayValue();
                        dv.Code = catObjofCLBG.catObjName;
                        dv.Desc = catObjofCLBG.catObjName;
                        dvs.Add(dv);
                    }
                    if (dvs.Count > 0)
                    {
                        customDropdown.DisplayValues = dvs;
                    }
                }

                else if (customDropdown.DropdownType == "SubCategoryOfObjectivesOfCompanyLimitedByGuarantee")
                {
                    dvs = new List<DisplayValue>();
                    foreach (DisSubCat disSubCat in MasterDataDropdown._DisSubCatList)
                    {
                        dv = new DisplayValue();
                        dv.Code = disSubCat.disSubCatName;
                        dv.Desc = disSubCat.disSubCatName;
                        dvs.Add(dv);
                    }
                    if (dvs.Count > 0)
                    {
                        customDropdown.DisplayValues = dvs;
                    }
                }

                else if (customDropdown.DropdownType == "AuditExemptionCategory")
                {
                    dvs = new List<DisplayValue>();
                    // The audit exemption categories follow the same pattern: the name serves as
                    // both code and description, and the file's options are kept when the master
                    // list is empty.
                    foreach (AuditExemptCat auditExemptCat in MasterDataDropdown._AuditExemptCatList)
                    {
                        dv = new DisplayValue();
                        dv.Code = auditExemptCat.auditExCatName;
                        dv.Desc = auditExemptCat.auditExCatName;
                        dvs.Add(dv);
                    }
                    if (dvs.Count > 0)
                    {
                        customDropdown.DisplayValues = dvs;
                    }
                }

                else if (customDropdown.DropdownType == "TypeOfIdentification")
                {
                    dvs = new List<DisplayValue>();
                    // Identification types are handled the same way. Only a non-empty master list
                    // replaces what the file supplied.
                    foreach (IdType idType in MasterDataDropdown._idTypeList)
                    {
                        dv = new DisplayValue();
                        dv.Code = idType.idTypeName;
                        dv.Desc = idType.idTypeName;
                        dvs.Add(dv);
                    }
                    if (dvs.Count > 0)
                    {
                        customDropdown.DisplayValues = dvs;
                    }
                }

                else if (customDropdown.DropdownType == "CertifyThatCategoryOfCompanyExemptedFromBeneficialOwnerReporting")
                {
                    dvs = new List<DisplayValue>();
                    // This is the last recognised type. Any DropdownType not matched by one of the
                    // branches above keeps the options read from the file.
                    foreach (ExemptedCatList exemptedCat in MasterDataDropdown._ExemptedCatList)
                    {
                        dv = new DisplayValue();
                        dv.Code = exemptedCat.exemptedCatName;
                        dv.Desc = exemptedCat.exemptedCatName;
                        dvs.Add(dv);
                    }
                    if (dvs.Count > 0)
                    {
                        customDropdown.DisplayValues = dvs;
                    }
                }
            }
        }
    }

    /// <summary>
    /// This holds one option: Code is the value matched by GetDesc and returned by GetCode and
    /// GetAllCode, and Desc is the text returned by GetAllDesc.
    /// </summary>
    public class DisplayValue
    {
        public string Code { get; set; }
        public string Desc { get; set; }
    }
}
