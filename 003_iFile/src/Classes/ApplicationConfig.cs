/*
 * Loads application settings from the "AppConf" XML document that CommonData.GetXml returns, and
 * writes them back through CommonData.SetXml under the same name. The document is a root element
 * holding add children, each with a key and a value attribute. The constructor looks up each key
 * by name and copies its value into a property, and WriteApplicationConfig rebuilds the whole
 * document from the properties. Most values stay raw strings, the list properties are split on
 * commas, and UseGlobalPath is parsed to a bool. Password passes through EncryptDecrypt.Decrypt on
 * load and EncryptDecrypt.Encrypt on save, so a caller constructs the object, changes properties,
 * then calls WriteApplicationConfig to store them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Security;
using System.Windows.Forms;

namespace iFile.iFileCore.Classes
{
    /// <summary>
    /// Nothing is cached in this class: each new ApplicationConfig calls CommonData.GetXml again
    /// and repeats every lookup, and properties set on one instance are not seen by any other
    /// instance.
    /// </summary>
    class ApplicationConfig
    {
        #region Properties
        /// <summary>
        /// Every string property holds the attribute text exactly as stored, so settings such as
        /// UseLogin, UseProxy, ProxyPort and the dates are not parsed here and callers must convert
        /// them; only the list properties and UseGlobalPath are converted on load.
        /// </summary>
        public string DefaultNamespace { get; set; }
        public string UseLogin { get; set; }
        public string UseProxy { get; set; }
        public string ProxyServer { get; set; }
        public string ProxyPort { get; set; }
        public string Username { get; set; }
        /// <summary>
        /// Holds the decrypted form: the constructor passes the stored text through
        /// EncryptDecrypt.Decrypt, and WriteApplicationConfig passes this value through
        /// EncryptDecrypt.Encrypt before escaping it, so code that sets this property must supply
        /// the plain value, not the stored text.
        /// </summary>
        public string Password { get; set; }
        public string Domain { get; set; }
        public string Version { get; set; }
        public string AppDesc { get; set; }
        public string PublisherUrl { get; set; }
        public string DeveloperUrl { get; set; }
        public string GlobalUnit { get; set; }
        public string GlobalScale { get; set; }
        public string CurrentStartDate { get; set; }
        public string CurrentEndDate { get; set; }
        public string PreviousStartDate { get; set; }
        public string PreviousEndDate { get; set; }

        public string IdentifierCell { get; set; }
        public string LanguageCell { get; set; }
        public string PrevToPrevStartDate { get; set; }
        public string PrevToPrevEndDate { get; set; }

        public string NatureOfReportConsolidated { get; set; }
        public string NatureOfReportStandalone { get; set; }
        public string RestatedDimDom { get; set; }
        public string DefaultPrefix { get; set; }
        public string DefaultScheme { get; set; }
        public string DefaultHypercubeCons { get; set; }
        public string DefaultHypercubeRes { get; set; }
        public string ErrorHeader { get; set; }
        public string GlobalUnitScale { get; set; }
        public string ViewGlobalUnit { get; set; }
        public string ViewGlobalScale { get; set; }
        public string ScaleElementId { get; set; }
        public string GlobalPath { get; set; }
        public string EasheetElementId { get; set; }
        public string FixedSheets { get; set; }
        // Lists are stored as one comma separated value.
        public List<string> NegatedDomainMember { get; set; }
        public List<string> ShowPreconditionOnce { get; set; }
        public List<string> ShowPreconditionFromOutput { get; set; }
        public List<string> ShowPreconditionWithValue { get; set; }
        public List<string> ExcludeComparativeElement { get; set; }
        public List<string> DurationPreviousElements { get; set; }
        public List<string> OnlyCompanyElr { get; set; }
        public List<string> MandatoryDefinitionRoles { get; set; }
        /// <summary>
        /// Read last, so it stays false whenever no document is found or any earlier lookup fails.
        /// </summary>
        public bool UseGlobalPath { get; set; }
        #endregion

        /// <summary>
        /// Reads the keys one at a time in the order below. If the wanted key or its value
        /// attribute is missing, or an add element the lookup passes has no key attribute, an
        /// exception is thrown and swallowed by the empty catch. That property and every later one
        /// then keep their default of null (false for UseGlobalPath), while the earlier ones stay
        /// set.
        /// </summary>
        public ApplicationConfig()
        {
            // The catch below is empty, so a failure in GetXml, in a lookup or in
            // EncryptDecrypt.Decrypt leaves the object partly filled and reports no error.
            try
            {
                XDocument configXDoc = CommonData.GetXml("AppConf");
                // A null document leaves every property at its default, including null lists,
                // rather than falling back to built-in values.
                if (configXDoc != null)
                {
                    // Each lookup scans the add elements from the start and takes the first one
                    // whose key matches exactly, case-sensitively. With duplicate keys the earlier
                    // element wins; otherwise the order of elements in the document does not
                    // matter.
                    DefaultNamespace = configXDoc.Root.Elements("add").First(p => p.Attribute("key").Value == "DefaultNamespace").Attribute("value").Value;
                    UseLogin = configXDoc.Root.Elements("add").First(p => p.Attribute("key").Value == "UseLogin").Attribute("value").Value;
                    UseProxy = configXDoc.Root.Elements("add").First(p => p.Attribute("key").Value == "UseProxy").Attribute("value").Value;
                    ProxyServer = configXDoc.Root.Elements("add").First(p => p.Attribute("key").Value == "ProxyServer").Attribute("value").Value;
                    ProxyPort = configXDoc.Root.Elements("add").First(p => p.Attribute("key").Value == "ProxyPort").Attribute("value").Value;
                    Username = configXDoc.Root.Elements("add").First(p => p.Attribute("key").Value == "Username").Attribute("value").Value;
                    // Decrypt runs on the stored text; if it throws, the catch ends loading here,
                    // so Domain and every key after it stay null.
                    Password = EncryptDecrypt.Decrypt(configXDoc.Root.Elements("add").First(p => p.Attribute("key").Value == "Password").Attribute("value").Value);
                    Domain = configXDoc.Root.Elements("add").First(p => p.Attribute("key").Value == "Domain").Attribute("value").Value;
                    Version = configXDoc.Root.Elements("add").First(p => p.Attribute("key").Value == "Version").Attribute("value").Value;
                    AppDesc = configXDoc.Root.Elements("add").First(p => p.Attribute("key").Value == "AppDesc").Attribute("value").Value;
                    PublisherUrl = configXDoc.Root.Elements("add").First(p => p.Attribute("key").Value == "PublisherUrl").Attribute("value").Value;
                    DeveloperUrl = configXDoc.Root.Elements("add").First(p => p.Attribute("key").Value == "DeveloperUrl").Attribute("value").Value;
                    GlobalUnit = configXDoc.Root.Elements("add").First(p => p.Attribute("key").Value == "GlobalUnit").Attribute("value").Value;
                    GlobalScale = configXDoc.Root.Elements("add").First(p => p.Attribute("key").Value == "GlobalScale").Attribute("value").Value;
                    CurrentStartDate = configXDoc.Root.Elements("add").First(p => p.Attribute("key").Value == "CurrentStartDate").Attribute("value").Value;
                    CurrentEndDate = configXDoc.Root.Elements("add").First(p => p.Attribute("key").Value == "CurrentEndDate").Attribute("value").Value;
                    PreviousStartDate = configXDoc.Root.Elements("add").First(p => p.Attribute("key").Value == "PreviousStartDate").Attribute("value").Value;
                    PreviousEndDate = configXDoc.Root.Elements("add").First(p => p.Attribute("key").Value == "PreviousEndDate").Attribute("value").Value;

                    IdentifierCell = configXDoc.Root.Elements("add").First(p => p.Attribute("key").Value == "IdentifierCell").Attribute("value").Value;
                    LanguageCell = configXDoc.Root.Elements("add").First(p => p.Attribute("key").Value == "LanguageCell").Attribute("value").Value;
                    PrevToPrevStartDate = configXDoc.Root.Elements("add").First(p => p.Attribute("key").Value == "PrevToPrevStartDate").Attribute("value").Value;
                    PrevToPrevEndDate = configXDoc.Root.Elements("add").First(p => p.Attribute("key").Value == "PrevToPrevEndDate").Attribute("value").Value;

                    // The filing settings below are read after all the keys above.
                    NatureOfReportConsolidated = configXDoc.Root.Elements("add").First(p => p.Attribute("key").Value == "NatureOfReportConsolidated").Attribute("value").Value;
                    NatureOfReportStandalone = configXDoc.Root.Elements("add").First(p => p.Attribute("key").Value == "NatureOfReportStandalone").Attribute("value").Value;
                    RestatedDimDom = configXDoc.Root.Elements("add").First(p => p.Attribute("key").Value == "RestatedDimDom").Attribute("value").Value;
                    DefaultPrefix = configXDoc.Root.Elements("add").First(p => p.Attribute("key").Value == "DefaultPrefix").Attribute("value").Value;
                    DefaultScheme = configXDoc.Root.Elements("add").First(p => p.Attribute("key").Value == "DefaultScheme").Attribute("value").Value;
                    DefaultHypercubeCons = configXDoc.Root.Elements("add").First(p => p.Attribute("key").Value == "DefaultHypercubeCons").Attribute("value").Value;
                    DefaultHypercubeRes = configXDoc.Root.Elements("add").First(p => p.Attribute("key").Value == "DefaultHypercubeRes").Attribute("value").Value;
                    ErrorHeader = configXDoc.Root.Elements("add").First(p => p.Attribute("key").Value == "ErrorHeader").Attribute("value").Value;
                    GlobalUnitScale = configXDoc.Root.Elements("add").First(p => p.Attribute("key").Value == "GlobalUnitScale").Attribute("value").Value;
                    ViewGlobalUnit = configXDoc.Root.Elements("add").First(p => p.Attribute("key").Value == "ViewGlobalUnit").Attribute("value").Value;
                    ViewGlobalScale = configXDoc.Root.Elements("add").First(p => p.Attribute("key").Value == "ViewGlobalScale").Attribute("value").Value;
                    ScaleElementId = configXDoc.Root.Elements("add").First(p => p.Attribute("key").Value == "ScaleElementId").Attribute("value").Value;
                    GlobalPath = configXDoc.Root.Elements("add").First(p => p.Attribute("key").Value == "GlobalPath").Attribute("value").Value;
                    EasheetElementId = configXDoc.Root.Elements("add").First(p => p.Attribute("key").Value == "EasheetElementId").Attribute("value").Value;
                    FixedSheets = configXDoc.Root.Elements("add").First(p => p.Attribute("key").Value == "FixedSheets").Attribute("value").Value;
                    // Splits on commas, drops empty pieces, then trims each piece. A stored " a,
                    // b,,c " gives ["a", "b", "c"]. A stored " , a" gives ["", "a"], because the
                    // whitespace-only piece is not empty when the split runs and becomes empty
                    // only after trimming. A blank value gives an empty list.
                    NegatedDomainMember = configXDoc.Root.Elements("add").First(p => p.Attribute("key").Value == "NegatedDomainMember").Attribute("value").Value.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(v => v.Trim()).ToList();
                    ShowPreconditionOnce = configXDoc.Root.Elements("add").First(p => p.Attribute("key").Value == "ShowPreconditionOnce").Attribute("value").Value.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(v => v.Trim()).ToList();
                    ShowPreconditionFromOutput = configXDoc.Root.Elements("add").First(p => p.Attribute("key").Value == "ShowPreconditionFromOutput").Attribute("value").Value.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(v => v.Trim()).ToList();
                    ShowPreconditionWithValue = configXDoc.Root.Elements("add").First(p => p.Attribute("key").Value == "ShowPreconditionWithValue").Attribute("value").Value.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(v => v.Trim()).ToList();
                    ExcludeComparativeElement = configXDoc.Root.Elements("add").First(p => p.Attribute("key").Value == "ExcludeComparativeElement").Attribute("value").Value.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(v => v.Trim()).ToList();
                    DurationPreviousElements = configXDoc.Root.Elements("add").First(p => p.Attribute("key").Value == "DurationPreviousElements").Attribute("value").Value.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(v => v.Trim()).ToList();
                    OnlyCompanyElr = configXDoc.Root.Elements("add").First(p => p.Attribute("key").Value == "OnlyCompanyElr").Attribute("value").Value.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(v => v.Trim()).ToList();
                    MandatoryDefinitionRoles = configXDoc.Root.Elements("add").First(p => p.Attribute("key").Value == "MandatoryDefinitionRoles").Attribute("value").Value.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(v => v.Trim()).ToList();
                    // The stored text is lowercased before the comparison, so "True" and "TRUE"
                    // give true, while "1", "yes", an empty value or " true" with a leading space
                    // give false.
                    UseGlobalPath = configXDoc.Root.Elements("add").First(p => p.Attribute("key").Value == "UseGlobalPath").Attribute("value").Value.ToLower() == "true";
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Rebuilds the whole "AppConf" document from the current property values and hands it to
        /// CommonData.SetXml, returning true once SetXml returns and false if anything throws on
        /// the way. It writes exactly the keys the constructor reads, so a new setting needs a line
        /// in both places. A key the constructor expects but this method omits would make the next
        /// load stop at that key.
        /// </summary>
        public bool WriteApplicationConfig()
        {
            // SecurityElement.Escape turns &, <, >, " and ' into entity references, so any value
            // can sit inside the single-quoted attributes, and XDocument.Parse turns them back:
            // a'b&c round-trips unchanged. Lists are joined with "," and no spaces, so ["a", "b"]
            // is stored as "a,b", and an item that itself contains a comma comes back as two items
            // on the next load.
            try
            {
                // Values are escaped and joined into single-quoted attributes.
                // A null property is written as an empty value.
                string configXmlString = "<ApplicationConfig>" +
                    "<add key='DefaultNamespace' value='" + SecurityElement.Escape(DefaultNamespace) + "' />" +
                    "<add key='UseLogin' value='" + SecurityElement.Escape(UseLogin) + "' />" +
                    "<add key='UseProxy' value='" + SecurityElement.Escape(UseProxy) + "' />" +
                    "<add key='ProxyServer' value='" + SecurityElement.Escape(ProxyServer) + "' />" +
                    "<add key='ProxyPort' value='" + SecurityElement.Escape(ProxyPort) + "' />" +
                    "<add key='Username' value='" + SecurityElement.Escape(Username) + "' />" +
                    "<add key='Password' value='" + SecurityElement.Escape(EncryptDecrypt.Encrypt(Password)) + "' />" +
                    "<add key='Domain' value='" + SecurityElement.Escape(Domain) + "' />" +
                    "<add key='Version' value='" + SecurityElement.Escape(Version) + "' />" +
                    "<add key='AppDesc' value='" + SecurityElement.Escape(AppDesc) + "' />" +
                    "<add key='PublisherUrl' value='" + SecurityElement.Escape(PublisherUrl) + "' />" +
                    "<add key='DeveloperUrl' value='" + SecurityElement.Escape(DeveloperUrl) + "' />" +
                    "<add key='GlobalUnit' value='" + SecurityElement.Escape(GlobalUnit) + "' />" +
                    "<add key='GlobalScale' value='" + SecurityElement.Escape(GlobalScale) + "' />" +
                    "<add key='CurrentStartDate' value='" + SecurityElement.Escape(CurrentStartDate) + "' />" +
                    "<add key='CurrentEndDate' value='" + SecurityElement.Escape(CurrentEndDate) + "' />" +
                    "<add key='PreviousStartDate' value='" + SecurityElement.Escape(PreviousStartDate) + "' />" +
                    "<add key='PreviousEndDate' value='" + SecurityElement.Escape(PreviousEndDate) + "' />" +

                    "<add key='IdentifierCell' value='" + SecurityElement.Escape(IdentifierCell) + "' />" +
                    "<add key='LanguageCell' value='" + SecurityElement.Escape(LanguageCell) + "' />" +
                    "<add key='PrevToPrevStartDate' value='" + SecurityElement.Escape(PrevToPrevStartDate) + "' />" +
                    "<add key='PrevToPrevEndDate' value='" + SecurityElement.Escape(PrevToPrevEndDate) + "' />" +

                    "<add key='NatureOfReportConsolidated' value='" + SecurityElement.Escape(NatureOfReportConsolidated) + "' />" +
                    "<add key='NatureOfReportStandalone' value='" + SecurityElement.Escape(NatureOfReportStandalone) + "' />" +
                    "<add key='RestatedDimDom' value='" + SecurityElement.Escape(RestatedDimDom) + "' />" +
                    "<add key='DefaultPrefix' value='" + SecurityElement.Escape(DefaultPrefix) + "' />" +
                    "<add key='DefaultScheme' value='" + SecurityElement.Escape(DefaultScheme) + "' />" +
                    "<add key='DefaultHypercubeCons' value='" + SecurityElement.Escape(DefaultHypercubeCons) + "' />" +
                    "<add key='DefaultHypercubeRes' value='" + SecurityElement.Escape(DefaultHypercubeRes) + "' />" +
                    "<add key='ErrorHeader' value='" + SecurityElement.Escape(ErrorHeader) + "' />" +
                    "<add key='GlobalUnitScale' value='" + SecurityElement.Escape(GlobalUnitScale) + "' />" +
                    "<add key='ViewGlobalUnit' value='" + SecurityElement.Escape(ViewGlobalUnit) + "' />" +
                    "<add key='ViewGlobalScale' value='" + SecurityElement.Escape(ViewGlobalScale) + "' />" +
                    "<add key='ScaleElementId' value='" + SecurityElement.Escape(ScaleElementId) + "' />" +
                    "<add key='GlobalPath' value='" + SecurityElement.Escape(GlobalPath) + "' />" +
                    "<add key='EasheetElementId' value='" + SecurityElement.Escape(EasheetElementId) + "' />" +
                    "<add key='FixedSheets' value='" + SecurityElement.Escape(FixedSheets) + "' />" +
                    "<add key='NegatedDomainMember' value='" + SecurityElement.Escape(NegatedDomainMember == null ? "" : string.Join(",", NegatedDomainMember)) + "' />" +
                    "<add key='ShowPreconditionOnce' value='" + SecurityElement.Escape(ShowPreconditionOnce == null ? "" : string.Join(",", ShowPreconditionOnce)) + "' />" +
                    "<add key='ShowPreconditionFromOutput' value='" + SecurityElement.Escape(ShowPreconditionFromOutput == null ? "" : string.Join(",", ShowPreconditionFromOutput)) + "' />" +
                    "<add key='ShowPreconditionWithValue' value='" + SecurityElement.Escape(ShowPreconditionWithValue == null ? "" : string.Join(",", ShowPreconditionWithValue)) + "' />" +
                    "<add key='ExcludeComparativeElement' value='" + SecurityElement.Escape(ExcludeComparativeElement == null ? "" : string.Join(",", ExcludeComparativeElement)) + "' />" +
                    "<add key='DurationPreviousElements' value='" + SecurityElement.Escape(DurationPreviousElements == null ? "" : string.Join(",", DurationPreviousElements)) + "' />" +
                    "<add key='OnlyCompanyElr' value='" + SecurityElement.Escape(OnlyCompanyElr == null ? "" : string.Join(",", OnlyCompanyElr)) + "' />" +
                    "<add key='MandatoryDefinitionRoles' value='" + SecurityElement.Escape(MandatoryDefinitionRoles == null ? "" : string.Join(",", MandatoryDefinitionRoles)) + "' />" +
                    "<add key='UseGlobalPath' value='" + UseGlobalPath.ToString().ToLower() + "' />" +

                    "</ApplicationConfig>";

                // Parsing checks that the built string is well-formed before anything is stored; a
                // throw here or from Encrypt above reaches the catch, and the method returns false
                // without calling SetXml.
                XDocument root = XDocument.Parse(configXmlString);
                // Stores the parsed document under "AppConf", the same name the constructor passes
                // to GetXml.
                CommonData.SetXml("AppConf", root);
                return true;
            }
            catch
            {
                // Any failure, including an exception from EncryptDecrypt.Encrypt or
                // CommonData.SetXml, ends here, and the caller gets false with no error details.
                return false;
            }
        }
    }
}
