using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Windows.Forms;

namespace iFile.iFileCore.Classes
{
    /// <summary>
    /// Settings read from and written back to the "AppConf" XML store as a flat list of add
    /// elements keyed by property name.
    /// </summary>
    class ApplicationConfig
    {
        #region Properties
        public string DefaultNamespace { get; set; }
        public string UseLogin { get; set; }
        public string UseProxy { get; set; }
        public string ProxyServer { get; set; }
        public string ProxyPort { get; set; }
        public string Username { get; set; }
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
        public bool UseGlobalPath { get; set; }
        #endregion

        /// <summary>
        /// Loads every setting from the store. If the store is absent, every property stays null.
        /// </summary>
        public ApplicationConfig()
        {
            try
            {
                XDocument configXDoc = CommonData.GetXml("AppConf");
                if (configXDoc != null)
                {
                    // Each key must be present: First throws on a missing key, and a missing key
                    // or value attribute throws too. The empty catch then leaves that property and
                    // all later ones null, while earlier ones keep their values.
                    DefaultNamespace = configXDoc.Root.Elements("add").First(p => p.Attribute("key").Value == "DefaultNamespace").Attribute("value").Value;
                    UseLogin = configXDoc.Root.Elements("add").First(p => p.Attribute("key").Value == "UseLogin").Attribute("value").Value;
                    UseProxy = configXDoc.Root.Elements("add").First(p => p.Attribute("key").Value == "UseProxy").Attribute("value").Value;
                    ProxyServer = configXDoc.Root.Elements("add").First(p => p.Attribute("key").Value == "ProxyServer").Attribute("value").Value;
                    ProxyPort = configXDoc.Root.Elements("add").First(p => p.Attribute("key").Value == "ProxyPort").Attribute("value").Value;
                    Username = configXDoc.Root.Elements("add").First(p => p.Attribute("key").Value == "Username").Attribute("value").Value;
                    // The stored password is encrypted, so it is decrypted here.
                    // WriteApplicationConfig encrypts it again on save.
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

                    // The keys from here to PrevToPrevEndDate are read last. In a store written
                    // without them, every property above still loads and these four stay null.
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
                    NegatedDomainMember = configXDoc.Root.Elements("add").First(p => p.Attribute("key").Value == "NegatedDomainMember").Attribute("value").Value.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(v => v.Trim()).ToList();
                    ShowPreconditionOnce = configXDoc.Root.Elements("add").First(p => p.Attribute("key").Value == "ShowPreconditionOnce").Attribute("value").Value.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(v => v.Trim()).ToList();
                    ShowPreconditionFromOutput = configXDoc.Root.Elements("add").First(p => p.Attribute("key").Value == "ShowPreconditionFromOutput").Attribute("value").Value.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(v => v.Trim()).ToList();
                    ShowPreconditionWithValue = configXDoc.Root.Elements("add").First(p => p.Attribute("key").Value == "ShowPreconditionWithValue").Attribute("value").Value.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(v => v.Trim()).ToList();
                    ExcludeComparativeElement = configXDoc.Root.Elements("add").First(p => p.Attribute("key").Value == "ExcludeComparativeElement").Attribute("value").Value.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(v => v.Trim()).ToList();
                    DurationPreviousElements = configXDoc.Root.Elements("add").First(p => p.Attribute("key").Value == "DurationPreviousElements").Attribute("value").Value.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(v => v.Trim()).ToList();
                    OnlyCompanyElr = configXDoc.Root.Elements("add").First(p => p.Attribute("key").Value == "OnlyCompanyElr").Attribute("value").Value.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(v => v.Trim()).ToList();
                    MandatoryDefinitionRoles = configXDoc.Root.Elements("add").First(p => p.Attribute("key").Value == "MandatoryDefinitionRoles").Attribute("value").Value.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(v => v.Trim()).ToList();
                    UseGlobalPath = configXDoc.Root.Elements("add").First(p => p.Attribute("key").Value == "UseGlobalPath").Attribute("value").Value.ToLower() == "true";
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Saves all properties as one document under "AppConf". Returns false instead of throwing
        /// if anything fails.
        /// </summary>
        public bool WriteApplicationConfig()
        {
            try
            {
                // Values are joined into single-quoted attributes with no escaping. A value
                // holding an apostrophe, "<" or "&" makes Parse throw, so the method returns false
                // and nothing is saved. A null property is written as an empty value.
                string configXmlString = "<ApplicationConfig>" +
                    "<add key='DefaultNamespace' value='" + DefaultNamespace + "' />" +
                    "<add key='UseLogin' value='" + UseLogin + "' />" +
                    "<add key='UseProxy' value='" + UseProxy + "' />" +
                    "<add key='ProxyServer' value='" + ProxyServer + "' />" +
                    "<add key='ProxyPort' value='" + ProxyPort + "' />" +
                    "<add key='Username' value='" + Username + "' />" +
                    "<add key='Password' value='" + EncryptDecrypt.Encrypt(Password) + "' />" +
                    "<add key='Domain' value='" + Domain + "' />" +
                    "<add key='Version' value='" + Version + "' />" +
                    "<add key='AppDesc' value='" + AppDesc + "' />" +
                    "<add key='PublisherUrl' value='" + PublisherUrl + "' />" +
                    "<add key='DeveloperUrl' value='" + DeveloperUrl + "' />" +
                    "<add key='GlobalUnit' value='" + GlobalUnit + "' />" +
                    "<add key='GlobalScale' value='" + GlobalScale + "' />" +
                    "<add key='CurrentStartDate' value='" + CurrentStartDate + "' />" +
                    "<add key='CurrentEndDate' value='" + CurrentEndDate + "' />" +
                    "<add key='PreviousStartDate' value='" + PreviousStartDate + "' />" +
                    "<add key='PreviousEndDate' value='" + PreviousEndDate + "' />" +

                    "<add key='IdentifierCell' value='" + IdentifierCell + "' />" +
                    "<add key='LanguageCell' value='" + LanguageCell + "' />" +
                    "<add key='PrevToPrevStartDate' value='" + PrevToPrevStartDate + "' />" +
                    "<add key='PrevToPrevEndDate' value='" + PrevToPrevEndDate + "' />" +

                    "<add key='NatureOfReportConsolidated' value='" + NatureOfReportConsolidated + "' />" +
                    "<add key='NatureOfReportStandalone' value='" + NatureOfReportStandalone + "' />" +
                    "<add key='RestatedDimDom' value='" + RestatedDimDom + "' />" +
                    "<add key='DefaultPrefix' value='" + DefaultPrefix + "' />" +
                    "<add key='DefaultScheme' value='" + DefaultScheme + "' />" +
                    "<add key='DefaultHypercubeCons' value='" + DefaultHypercubeCons + "' />" +
                    "<add key='DefaultHypercubeRes' value='" + DefaultHypercubeRes + "' />" +
                    "<add key='ErrorHeader' value='" + ErrorHeader + "' />" +
                    "<add key='GlobalUnitScale' value='" + GlobalUnitScale + "' />" +
                    "<add key='ViewGlobalUnit' value='" + ViewGlobalUnit + "' />" +
                    "<add key='ViewGlobalScale' value='" + ViewGlobalScale + "' />" +
                    "<add key='ScaleElementId' value='" + ScaleElementId + "' />" +
                    "<add key='GlobalPath' value='" + GlobalPath + "' />" +
                    "<add key='EasheetElementId' value='" + EasheetElementId + "' />" +
                    "<add key='FixedSheets' value='" + FixedSheets + "' />" +
                    "<add key='NegatedDomainMember' value='" + (NegatedDomainMember == null ? "" : string.Join(",", NegatedDomainMember)) + "' />" +
                    "<add key='ShowPreconditionOnce' value='" + (ShowPreconditionOnce == null ? "" : string.Join(",", ShowPreconditionOnce)) + "' />" +
                    "<add key='ShowPreconditionFromOutput' value='" + (ShowPreconditionFromOutput == null ? "" : string.Join(",", ShowPreconditionFromOutput)) + "' />" +
                    "<add key='ShowPreconditionWithValue' value='" + (ShowPreconditionWithValue == null ? "" : string.Join(",", ShowPreconditionWithValue)) + "' />" +
                    "<add key='ExcludeComparativeElement' value='" + (ExcludeComparativeElement == null ? "" : string.Join(",", ExcludeComparativeElement)) + "' />" +
                    "<add key='DurationPreviousElements' value='" + (DurationPreviousElements == null ? "" : string.Join(",", DurationPreviousElements)) + "' />" +
                    "<add key='OnlyCompanyElr' value='" + (OnlyCompanyElr == null ? "" : string.Join(",", OnlyCompanyElr)) + "' />" +
                    "<add key='MandatoryDefinitionRoles' value='" + (MandatoryDefinitionRoles == null ? "" : string.Join(",", MandatoryDefinitionRoles)) + "' />" +
                    "<add key='UseGlobalPath' value='" + UseGlobalPath.ToString().ToLower() + "' />" +

                    "</ApplicationConfig>";

                // The string is parsed before SetXml, so malformed markup stops the write before
                // the store is touched.
                XDocument root = XDocument.Parse(configXmlString);
                CommonData.SetXml("AppConf", root);
                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
