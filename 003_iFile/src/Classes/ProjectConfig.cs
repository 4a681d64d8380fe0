/*
 * Loads the project settings from the "ProjectConfig" XML that CommonData.GetXml returns, and
 * saves them back through CommonData.SetXml. The XML is a flat list of add elements with key and
 * value attributes. The constructor reads each key into a property, fills defaults for
 * ProjectMode, Culture and StartupSheet, and widens the short culture codes. WriteProjectConfig
 * rebuilds the same key list from the current properties. SecurityCode is decrypted on read and
 * encrypted on write through EncryptDecrypt, so the property holds the plain value.
 */
using System;
using System.Linq;
using System.Xml.Linq;

namespace iFile.Classes
{
    internal class ProjectConfig
    {
        #region [local Vars]
        private string _PackageName;
        private string _PackageDescription;
        private string _PackageAuthor;
        private string _CreatedOn;
        private string _PackageVersion;
        /// <summary>
        /// Holds the decrypted value. Only the stored XML carries the encrypted form.
        /// </summary>
        private string _SecurityCode;
        private string _TaxonomyPath;
        private string _PublishPath;
        /// <summary>
        /// After construction this may hold "en-GB" or "ar-AE" in place of "en" or "ar", and that
        /// longer form is what WriteProjectConfig stores.
        /// </summary>
        private string _Culture;
        private string _Scheme;
        private string _ProjectMode;
        private string _StartupSheet;
        private string _VersionNo;
        private string _TaxonomyVersionNo;
        #endregion

        #region [Properties]
        public string PackageName
        {
            get { return _PackageName; }
            set { _PackageName = value; }
        }
        public string PackageDescription
        {
            get { return _PackageDescription; }
            set { _PackageDescription = value; }
        }
        public string PackageAuthor
        {
            get { return _PackageAuthor; }
            set { _PackageAuthor = value; }
        }

        public string CreatedOn
        {
            get { return _CreatedOn; }
            set { _CreatedOn = value; }
        }
        public string PackageVersion
        {
            get { return _PackageVersion; }
            set { _PackageVersion = value; }
        }

        public string SecurityCode
        {
            get { return _SecurityCode; }
            set { _SecurityCode = value; }
        }
        public string TaxonomyPath
        {
            get { return _TaxonomyPath; }
            set { _TaxonomyPath = value; }
        }

        public string PublishPath
        {
            get { return _PublishPath; }
            set { _PublishPath = value; }
        }
        public string Culture
        {
            get { return _Culture; }
            set { _Culture = value; }
        }

        public string Scheme
        {
            get { return _Scheme; }
            set { _Scheme = value; }
        }
        public string ProjectMode
        {
            get { return _ProjectMode; }
            set { _ProjectMode = value; }
        }
        public string StartupSheet
        {
            get { return _StartupSheet; }
            set { _StartupSheet = value; }
        }
        public string VersionNo
        {
            get { return _VersionNo; }
            set { _VersionNo = value; }
        }
        public string TaxonomyVersionNo
        {
            get { return _TaxonomyVersionNo; }
            set { _TaxonomyVersionNo = value; }
        }

        #endregion

        #region [Constructors and Destructors]
        /// <summary>
        /// Never throws. A missing document, a missing key or an add element without a key
        /// attribute all end in defaults or in properties left null.
        /// </summary>
        public ProjectConfig()
        {
            try
            {
                // A null result takes the default branch below, with only ProjectMode and Culture
                // set.
                XDocument projCon = CommonData.GetXml("ProjectConfig");
                if (projCon != null)
                {
                    // First() throws when a key is missing. The catch then keeps the keys read so
                    // far, gives ProjectMode and Culture their defaults if they were not read, and
                    // leaves the rest null, so a config that lacks a later key loads only partly.
                    PackageName = projCon.Root.Elements("add").First(p => p.Attribute("key").Value == "PackageName").Attribute("value").Value;
                    PackageDescription = projCon.Root.Elements("add").First(p => p.Attribute("key").Value == "PackageDescription").Attribute("value").Value;
                    PackageAuthor = projCon.Root.Elements("add").First(p => p.Attribute("key").Value == "PackageAuthor").Attribute("value").Value;
                    CreatedOn = projCon.Root.Elements("add").First(p => p.Attribute("key").Value == "CreatedOn").Attribute("value").Value;
                    PackageVersion = projCon.Root.Elements("add").First(p => p.Attribute("key").Value == "PackageVersion").Attribute("value").Value;
                    // A failing Decrypt also lands in the catch, leaving SecurityCode and every
                    // later key unread.
                    SecurityCode = EncryptDecrypt.Decrypt(projCon.Root.Elements("add").First(p => p.Attribute("key").Value == "SecurityCode").Attribute("value").Value);

                    TaxonomyPath = projCon.Root.Elements("add").First(p => p.Attribute("key").Value == "TaxonomyPath").Attribute("value").Value;
                    PublishPath = projCon.Root.Elements("add").First(p => p.Attribute("key").Value == "PublishPath").Attribute("value").Value;
                    Culture = projCon.Root.Elements("add").First(p => p.Attribute("key").Value == "Culture").Attribute("value").Value;
                    Scheme = projCon.Root.Elements("add").First(p => p.Attribute("key").Value == "Scheme").Attribute("value").Value;
                    ProjectMode = projCon.Root.Elements("add").First(p => p.Attribute("key").Value == "ProjectMode").Attribute("value").Value;
                    StartupSheet = projCon.Root.Elements("add").First(p => p.Attribute("key").Value == "StartupSheet").Attribute("value").Value;
                    VersionNo = projCon.Root.Elements("add").First(p => p.Attribute("key").Value == "VersionNo").Attribute("value").Value;
                    TaxonomyVersionNo = projCon.Root.Elements("add").First(p => p.Attribute("key").Value == "TaxonomyVersionNo").Attribute("value").Value;
                }
                else
                {
                    ProjectMode = ProjectModeKeys.Project;
                    Culture = CultureKeys.English;
                }
            }
            catch {
                if (ProjectMode == null) ProjectMode = ProjectModeKeys.Project;
                if (Culture == null) Culture = CultureKeys.English;
            }

            // Runs after both the normal path and the catch, so a partial or absent config still
            // gets a startup sheet name.
            if(StartupSheet == null) StartupSheet = "Startup";
            // Only these two exact short codes are widened. For example, a stored "ar" becomes
            // "ar-AE", and any other value is kept as read.
            if (Culture == "en") Culture = "en-GB";
            if (Culture == "ar") Culture = "ar-AE";
        }

        /// <summary>
        /// Returns false instead of throwing when any step fails, whether that is encrypting,
        /// encoding, parsing or storing. Nothing is stored unless the whole document parses.
        /// </summary>
        public bool WriteProjectConfig() {
            try
            {
                // Each value is passed through CommonData.XmlEncode before it goes inside a
                // single-quoted attribute. The keys match the names the constructor searches for,
                // so a saved file reads back through the same First lookups.
                string projConfigRev = "<ProjectConfig>" +
                        "<add key='PackageName' value='" + CommonData.XmlEncode(PackageName) + "' />" +
                        "<add key='PackageDescription' value='" + CommonData.XmlEncode(PackageDescription) + "' />" +
                        "<add key='PackageAuthor' value='" + CommonData.XmlEncode(PackageAuthor) + "' />" +
                        "<add key='CreatedOn' value='" + CommonData.XmlEncode(CreatedOn) + "' />" +
                        "<add key='PackageVersion' value='" + CommonData.XmlEncode(PackageVersion) + "' />" +
                        "<add key='SecurityCode' value='" + CommonData.XmlEncode(EncryptDecrypt.Encrypt(SecurityCode)) + "' />" +
                        "<add key='TaxonomyPath' value='" + CommonData.XmlEncode(TaxonomyPath) + "' />" +

                        "<add key='PublishPath' value='" + CommonData.XmlEncode(PublishPath) + "' />" +
                        "<add key='Culture' value='" + CommonData.XmlEncode(Culture) + "' />" +
                        "<add key='Scheme' value='" + CommonData.XmlEncode(Scheme) + "' />" +

                        "<add key='ProjectMode' value='" + CommonData.XmlEncode(ProjectMode) + "' />" +
                        "<add key='StartupSheet' value='" + CommonData.XmlEncode(StartupSheet) + "' />" +
                        "<add key='VersionNo' value='" + CommonData.XmlEncode(VersionNo) + "' />" +
                        "<add key='TaxonomyVersionNo' value='" + CommonData.XmlEncode(TaxonomyVersionNo) + "' />" +
                    "</ProjectConfig>";

                // Parsing the built string checks that it is well-formed XML before it replaces
                // the stored config.
                XDocument projCon = XDocument.Parse(projConfigRev);
                CommonData.SetXml("ProjectConfig", projCon);
                return true;
            }
            catch {
                return false;
            }
        }
        #endregion
    }
}
