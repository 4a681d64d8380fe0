/*
 * Loads a project package's settings from the 'ProjectConfig' XML obtained through CommonData into
 * properties, and writes them back as a newly built XML document. The constructor looks up each
 * 'add' element by its 'key' attribute and copies its 'value'. It decrypts the stored security
 * code only when cell X1 of MainSheet has content. It then fills in defaults and widens two-letter
 * culture codes. WriteProjectConfig reverses the mapping, encrypting the security code and
 * escaping string values before handing the document back to CommonData.SetXml.
 */
using System;
using System.Linq;
using System.Security;
using Microsoft.Office.Interop.Excel;
using Microsoft.Win32;

namespace iFile.iFileCore.Classes
{
    class ProjectConfig
    {
        #region Private member variables

        /// <summary>
        /// Backing fields for the properties below; each one matches the 'add' key of the same name
        /// in the ProjectConfig XML.
        /// </summary>
        private string mPackageName;
        private string mPackageDescription;
        private string mPackageAuthor;
        private string mCreatedOn;
        private string mPackageVersion;
        /// <summary>
        /// Held as a SecureString in memory; it becomes plain text only briefly, when
        /// WriteProjectConfig encrypts it for storage.
        /// </summary>
        private SecureString mSecurityCode;
        private string mTaxonomyPath;
        private string mPublishPath;
        private string mCulture;
        private string mScheme;
        private string mProjectMode;
        private string mStartupSheet;
        private string mVersionNo;
        /// <summary>
        /// Kept as the raw text of its key, unlike mIsAnnexture, which is parsed into a bool.
        /// </summary>
        private string mIsTriggered;
        private bool mIsAnnexture;
        private string mAnnextureName;

        #endregion
        #region Public properties

        public string PackageName
        {
            get => mPackageName;
            set => mPackageName = value;
        }
        public string PackageDescription
        {
            get => mPackageDescription;
            set => mPackageDescription = value;
        }
        public string PackageAuthor
        {
            get => mPackageAuthor;
            set => mPackageAuthor = value;
        }
        public string CreatedOn
        {
            get => mCreatedOn;
            set => mCreatedOn = value;
        }
        public string PackageVersion
        {
            get => mPackageVersion;
            set => mPackageVersion = value;
        }
        public SecureString SecurityCode
        {
            get => mSecurityCode;
            set => mSecurityCode = value;
        }
        public string TaxonomyPath
        {
            get => mTaxonomyPath;
            set => mTaxonomyPath = value;
        }
        public string PublishPath
        {
            get => mPublishPath;
            set => mPublishPath = value;
        }
        public string Culture
        {
            get => mCulture;
            set => mCulture = value;
        }
        public string Scheme
        {
            get => mScheme;
            set => mScheme = value;
        }
        public string ProjectMode
        {
            get => mProjectMode;
            set => mProjectMode = value;
        }
        public string StartupSheet
        {
            get => mStartupSheet;
            set => mStartupSheet = value;
        }
        public string VersionNo
        {
            get => mVersionNo;
            set => mVersionNo = value;
        }
        public string IsTriggered
        {
            get => mIsTriggered;
            set => mIsTriggered = value;
        }
        public bool IsAnnexture
        {
            get => mIsAnnexture;
            set => mIsAnnexture = value;
        }
        public string AnnextureName
        {
            get => mAnnextureName;
            set => mAnnextureName = value;
        }

        #endregion
        /// <summary>
        /// Reads every setting in a fixed order inside one try block, then applies defaults that
        /// run whether the read succeeded, failed partway or found no XML.
        /// </summary>
        public ProjectConfig()
        {
            try
            {
                // A null result means no stored config, which sends control to the else branch
                // that sets only ProjectMode and Culture.
                var projectConfigXml = CommonData.GetXml("ProjectConfig");
                if (projectConfigXml != null)
                {
                    // First throws when a key is absent. The empty catch below swallows that, so
                    // this property and every one assigned after it keep their previous values
                    // (null for strings, false for IsAnnexture).
                    PackageName = projectConfigXml.Root.Elements("add").First(p => p.Attribute("key").Value == "PackageName").Attribute("value").Value;
                    PackageDescription = projectConfigXml.Root.Elements("add").First(p => p.Attribute("key").Value == "PackageDescription").Attribute("value").Value;
                    PackageAuthor = projectConfigXml.Root.Elements("add").First(p => p.Attribute("key").Value == "PackageAuthor").Attribute("value").Value;
                    CreatedOn = projectConfigXml.Root.Elements("add").First(p => p.Attribute("key").Value == "CreatedOn").Attribute("value").Value;
                    PackageVersion = projectConfigXml.Root.Elements("add").First(p => p.Attribute("key").Value == "PackageVersion").Attribute("value").Value;
                    // Value2 of X1 is converted to text, so a blank cell gives an empty string.
                    // That selects the fixed default code instead of decrypting the stored
                    // SecurityCode value.
                    if (!string.IsNullOrEmpty(Convert.ToString((CommonData._WORKBOOK.Worksheets["MainSheet"] as Worksheet).Range["X1"].Value2)))
                    {
                        SecurityCode = CommonData.ConvertToSecureString(EncryptDecrypt.Decrypt(projectConfigXml.Root.Elements("add").First(p => p.Attribute("key").Value == "SecurityCode").Attribute("value").Value));
                    }
                    else
                    {
                        // In this branch the stored SecurityCode entry is never read, so a missing
                        // or undecryptable entry cannot make the constructor fail here.
                        SecurityCode = CommonData.ConvertToSecureString("123");
                    }
                    TaxonomyPath = projectConfigXml.Root.Elements("add").First(p => p.Attribute("key").Value == "TaxonomyPath").Attribute("value").Value;
                    PublishPath = projectConfigXml.Root.Elements("add").First(p => p.Attribute("key").Value == "PublishPath").Attribute("value").Value;
                    Culture = projectConfigXml.Root.Elements("add").First(p => p.Attribute("key").Value == "Culture").Attribute("value").Value;
                    Scheme = projectConfigXml.Root.Elements("add").First(p => p.Attribute("key").Value == "Scheme").Attribute("value").Value;
                    ProjectMode = projectConfigXml.Root.Elements("add").First(p => p.Attribute("key").Value == "ProjectMode").Attribute("value").Value;
                    StartupSheet = projectConfigXml.Root.Elements("add").First(p => p.Attribute("key").Value == "StartupSheet").Attribute("value").Value;
                    VersionNo = projectConfigXml.Root.Elements("add").First(p => p.Attribute("key").Value == "VersionNo").Attribute("value").Value;
                    IsTriggered = projectConfigXml.Root.Elements("add").First(p => p.Attribute("key").Value == "IsTriggered").Attribute("value").Value;
                    if (projectConfigXml.Root.Elements("add").First(p => p.Attribute("key").Value == "IsAnnexture") != null)
                    {
                        // Convert.ToBoolean accepts "True" and "False" in any letter case, which
                        // matches the text WriteProjectConfig writes for this key.
                        IsAnnexture = Convert.ToBoolean(projectConfigXml.Root.Elements("add").First(p => p.Attribute("key").Value == "IsAnnexture").Attribute("value").Value);
                    }
                    else
                    {
                        IsAnnexture = false;
                    }
                    if (projectConfigXml.Root.Elements("add").First(p => p.Attribute("key").Value == "AnnextureName") != null)
                    {
                        AnnextureName = projectConfigXml.Root.Elements("add").First(p => p.Attribute("key").Value == "AnnextureName").Attribute("value").Value;
                    }
                    else
                    {
                        AnnextureName = null;
                    }
                }
                else
                {
                    // These defaults apply only when no ProjectConfig XML exists; the other string
                    // properties stay null, apart from StartupSheet, which is set below.
                    ProjectMode = ProjectModeKeys.Project;
                    Culture = CultureKeys.English;
                }
            }
            catch { }
            // This sits outside the try, so it also covers a read that threw before reaching the
            // StartupSheet key.
            if (StartupSheet == null)
            {
                StartupSheet = FilingInfoConstant.StartupSheet;
            }
            // Widens bare language codes to specific cultures: "en" becomes "en-GB" and "ar"
            // becomes "ar-AE". Other values, such as "fr" or an already specific "en-US", pass
            // through unchanged.
            if (Culture == "en")
            {
                Culture = "en-GB";
            }
            if (Culture == "ar")
            {
                Culture = "ar-AE";
            }
        }
        #region Public methods
        /// <summary>
        /// Rebuilds the whole config from the current property values rather than editing the
        /// stored XML, so every key is written each time. Returns true once CommonData.SetXml has
        /// been called, and false if any step throws.
        /// </summary>
        public bool WriteProjectConfig()
        {
            try
            {
                // Values sit in single-quoted attributes, so Escape is needed: a value such as
                // it's becomes it&apos;s, and < and & are escaped as well. Without this, the Parse
                // below would fail. The security code is encrypted before escaping. IsAnnexture is
                // written as "True" or "False" without escaping, since a bool's text needs none.
                string newProjectConfig = "<ProjectConfig><add key='PackageName' value='" + SecurityElement.Escape(this.PackageName) + "' />"
                                       + "<add key='PackageDescription' value='" + SecurityElement.Escape(this.PackageDescription) + "' />"
                                       + "<add key='PackageAuthor' value='" + SecurityElement.Escape(this.PackageAuthor) + "' />"
                                       + "<add key='CreatedOn' value='" + SecurityElement.Escape(this.CreatedOn) + "' />"
                                       + "<add key='PackageVersion' value='" + SecurityElement.Escape(this.PackageVersion) + "' />"
                                       + "<add key='SecurityCode' value='" + SecurityElement.Escape(EncryptDecrypt.Encrypt(CommonData.SecureStringToString(this.SecurityCode))) + "' />"
                                       + "<add key='TaxonomyPath' value='" + SecurityElement.Escape(this.TaxonomyPath) + "' />"
                                       + "<add key='PublishPath' value='" + SecurityElement.Escape(this.PublishPath) + "' />"
                                       + "<add key='Culture' value='" + SecurityElement.Escape(this.Culture) + "' />"
                                       + "<add key='Scheme' value='" + SecurityElement.Escape(this.Scheme) + "' />"
                                       + "<add key='ProjectMode' value='" + SecurityElement.Escape(this.ProjectMode) + "' />"
                                       + "<add key='StartupSheet' value='" + SecurityElement.Escape(this.StartupSheet) + "' />"
                                       + "<add key='VersionNo' value='" + SecurityElement.Escape(this.VersionNo) + "' />"
                                       + "<add key='IsTriggered' value='" + SecurityElement.Escape(this.IsTriggered) + "' />"
                                       + "<add key='IsAnnexture' value='" + this.IsAnnexture + "' />"
                                       + "<add key='AnnextureName' value='" + SecurityElement.Escape(this.AnnextureName) + "' /></ProjectConfig>";
                // Parsing turns the string into the XDocument that SetXml expects. If the text is
                // not well-formed XML, it throws, and the catch turns that into a false return.
                var projectConfig = System.Xml.Linq.XDocument.Parse(newProjectConfig);
                CommonData.SetXml("ProjectConfig", projectConfig);
                return true;
            }
            catch { return false; }
        }
        #endregion
    }
}
