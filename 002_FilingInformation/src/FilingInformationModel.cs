/*
 * Loads and resolves per-package configuration for a filing tool: element ids from app settings,
 * form version records from a taxonomy package or a version-details XML, and a read-only document
 * viewer window. CommonData.InitializeVariables reads each setting and narrows any comma-separated
 * "package:value" list to the entry for the current launcher package. It then stores the result in
 * Constant. FormVersiondetails.LoadVersionDetails fills the shared static _FORMVERSIONDETAILS
 * list, which the lookup methods search by version, by report end date or by schema file name;
 * before it is loaded they return null. HtmlToolTipWindow shows an HTML file, or failing that a
 * WordprocessingML document, in a read-only text control that closes on Escape.
 */
namespace FilingInformation
{
    using System;
    using System.Collections.Generic;
    using System.Configuration;
    using System.IO;
    using System.Linq;
    using System.Windows.Forms;
    using System.Xml;
    using System.Xml.Linq;

    /// <summary>
    /// This is used to pass the xml element values
    /// </summary>
    public class FilingInformationElement
    {
        ///<summary>reporting for the element </summary>
        public string Question { get; set; }

        ///<summary>name of the element i.e. name tag </summary>
        public string ElementId { get; set; }

        /// <summary>
        /// C = Character, M = Monetary,D = Date,B = Boolean ,O = Text,I=Integer,PS=Partial Scoping Elements
        /// </summary>
        public string DataType { get; set; }

        public bool IsScoping { get; set; }

        public string PeriodType { get; set; }

        ///<summary>element value </summary>
        public List<string> ElementValue { get; set; }

    }

    /// <summary>
    /// Static helpers for the filing screens; InitializeVariables goes through GetElementValue,
    /// which reads LauncherScreen.PackageName, so the package name must be set before
    /// InitializeVariables runs.
    /// </summary>
    public class CommonData
    {
        /// <summary>
        /// Initialize element variables like Reporting Entity
        /// Reporting Period Start Date
        /// Reporting Period End Date
        /// </summary>
        public static void InitializeVariables()
        {
            try
            {
                // Each setting is read and resolved for the current package in turn. A missing key
                // yields null, GetElementValue then throws on Contains, and the catch logs and
                // rethrows, so the Constant fields after that point keep their previous values.
                string tempRptEle = ConfigurationManager.AppSettings["ReportNameID"];
                Constant.ReportNameElement = GetElementValue( tempRptEle);

                tempRptEle = ConfigurationManager.AppSettings["ReportEndDateID"];
                Constant.ReportEndDateID = GetElementValue( tempRptEle);

                tempRptEle = ConfigurationManager.AppSettings["ReportStartDateID"];
                Constant.ReportStartDateID = GetElementValue( tempRptEle);

                tempRptEle = ConfigurationManager.AppSettings["FirstYearElementId"];
                Constant.FirstYrElID = GetElementValue( tempRptEle);

                tempRptEle = ConfigurationManager.AppSettings["PrevStartDateID"];
                Constant.PrevStartDateID = GetElementValue( tempRptEle);

                tempRptEle = ConfigurationManager.AppSettings["PrevEndDateID"];
                Constant.PrevEndDateID = GetElementValue( tempRptEle);
                tempRptEle = ConfigurationManager.AppSettings["RectificationfilingDateId"];
                Constant.RectificationfilingDate_ElementId = GetElementValue( tempRptEle);

                tempRptEle = ConfigurationManager.AppSettings["StatusofcompanyID"];
                Constant.StatusofcompanyID_ElementId = GetElementValue( tempRptEle);

                tempRptEle = ConfigurationManager.AppSettings["ReportForOriginOnlyId"];
                Constant.RepoForOriginOnlyID = GetElementValue( tempRptEle);

                tempRptEle = ConfigurationManager.AppSettings["TaxonomyID"];
                Constant.TaxonomyID = GetElementValue( tempRptEle);

                FilingInformationHelper.NonMandatoryEID = ScopeFilterMgmt._OPTIONALROWS;
            }
            catch (Exception e)
            {
                // Logs before rethrowing so the failure is recorded even if the caller does not
                // handle it.
                ApplicationLog.WriteLog(e);
                throw e;
            }
        }



        /// <summary>
        /// Picks the value for the current package out of a setting shaped like
        /// "name:value,name:value". Example: with PackageName P2, "P1:a,P2:b" returns "b". A
        /// setting with no comma comes back whole, even "P1:a", and so does a list with no entry
        /// for the package, so a single package-independent value works as is. Empty entries, such
        /// as one after a trailing comma, are skipped, and only the first matching entry is used.
        /// </summary>
        public static string GetElementValue( string tempRptEle)
        {
            List<string> eleNames = null;
            string eleVal = tempRptEle;
            if (tempRptEle.Contains(","))
            {
                eleNames = tempRptEle.Split(',').ToList();
                if (eleNames != null && eleNames.Count > 0)
                {
                    foreach (string e in eleNames)
                    {
                        if (!string.IsNullOrEmpty(e))
                        {
                            if (e.Split(':')[0] == LauncherScreen.PackageName)
                            {
                                eleVal = e.Split(':')[1];
                                break;
                            }
                        }
                    }
                }
            }
            return eleVal;

        }
        /// <summary>
        /// Relies on the XmlDocument serializer to escape the text; the document only creates the
        /// node and is never saved.
        /// </summary>
        public static string XmlEncode(string str)
        {
            // Returns the text escaped as XML element content, e.g. "a<b&c" becomes
            // "a&lt;b&amp;c".
            XmlDocument xmlDoc = new XmlDocument();
            XmlText textNode = xmlDoc.CreateTextNode(str);
            return textNode.OuterXml;
        }
    }

    /// <summary>
    /// It loads details from version details
    /// </summary>
    public class FormVersiondetails
    {
        /// <summary>
        /// Shared cache of form versions. It is null until LoadVersionDetails runs and is replaced
        /// on each call; every lookup below reads it and returns null while it is null.
        /// </summary>
        public static List<FormVersiondetails> _FORMVERSIONDETAILS = null;

        /// <summary>
        /// Entry Point Name
        /// </summary>
        public string EntryPointName { get; set; }
        /// <summary>
        /// Valid From
        /// </summary>
        public DateTime ValidFrom { get; set; }
        /// <summary>
        /// Upto Valid
        /// </summary>
        public DateTime ValidUpTo { get; set; }
        /// <summary>
        /// form name for P N L, Balance Sheet
        /// </summary>
        public string formName { get; set; }

        /// <summary>
        /// form Description will get filled up from taxonomy package
        /// </summary>
        public string formDesc { get; set; }

        /// <summary>
        /// version number is identifier. example 101.10, 101.20, 101.30
        /// </summary>
        public string Version_Number { get; set; }

        /// <summary>
        /// Form frequency i.e Annual or Halfyearly
        /// </summary>
        public string formFrequency { get; set; }

        /// <summary>
        /// Namespace in braces, so concatenating it with a local name gives an XName in the
        /// taxonomy-package namespace.
        /// </summary>
        private const string tpNs = "{http://xbrl.org/2016/taxonomy-package}";

        /// <summary>
        /// load from Taxonomy package path - if the taxonomy package exists use it - if not use the version details xml 
        /// </summary>
        /// <param name="versionDetailPath"></param>
        /// <returns></returns>
        public static bool LoadVersionDetails(string versionDetailPath)
        {
            try
            {
                // Reset to an empty list first, so if neither file exists, or a load throws,
                // lookups search an empty list instead of keeping the previous entries.
                _FORMVERSIONDETAILS = new List<FormVersiondetails>();
                string _TaxonomypackagePath = Path.Combine(Constant.BaseTaxonomy, ConfigurationSettings.AppSettings["TaxonomyPackagePath"]);
                XDocument xDoc = null;
                // The taxonomy package file is preferred; versionDetailPath is used only when the
                // package file is absent, not when it exists but fails to parse.
                if (File.Exists(_TaxonomypackagePath))
                {
                    xDoc = XDocument.Load(_TaxonomypackagePath);
                    _FORMVERSIONDETAILS = ReadVersionfromTaxonomyPackage(xDoc);
                }
                else if (File.Exists(versionDetailPath))
                {
                    xDoc = XDocument.Load(versionDetailPath);
                    _FORMVERSIONDETAILS = ReadVersionfromXDoc(xDoc);
                }

            }
            catch (Exception e)
            {
                ApplicationLog.WriteLog(e);
                throw e;
            }
            // Returns true on every path that does not throw; a missing file is not reported as
            // false.
            return true;
        }

        /// <summary>
        /// read the form version details from taxonomy package
        /// https://specifications.xbrl.org/work-product-index-taxonomy-packages-taxonomy-package.html
        /// </summary>
        /// <param name="xDoc"></param>
        /// <returns></returns>
        private static List<FormVersiondetails> ReadVersionfromTaxonomyPackage(XDocument xDoc)
        {
            //ValidFrom & ValidUpTo Date both come from the configured ValidFromDate
            DateTime _ValidFrom = Convert.ToDateTime(ConfigurationManager.AppSettings["ValidFromDate"]);
            DateTime _ValidUpTo = Convert.ToDateTime(ConfigurationManager.AppSettings["ValidFromDate"]);

            List<FormVersiondetails> _FormVersionDetails = new List<FormVersiondetails>();
            string name = string.Empty;
            // Package-level name, description and version serve as fallbacks for entry points that
            // lack their own.
            if (xDoc.Root.Element(tpNs + "name") != null)
                name = xDoc.Root.Element(tpNs + "name").Value;
            string description = string.Empty;
            if (xDoc.Root.Element(tpNs + "description") != null)
                description = xDoc.Root.Element(tpNs + "description").Value;
            string version = string.Empty;
            if (xDoc.Root.Element(tpNs + "version") != null)
                version = xDoc.Root.Element(tpNs + "version").Value;

            foreach (XElement xl in xDoc.Root.Descendants(tpNs + "entryPoint"))
            {
                FormVersiondetails _templiversion = new FormVersiondetails();
                // Each entry point needs a name and an entryPointDocument with an href attribute;
                // if one is missing, reading Value on null throws, and LoadVersionDetails logs and
                // rethrows.
                _templiversion.formName = xl.Element(tpNs + "name").Value;
                _templiversion.EntryPointName = xl.Element(tpNs + "entryPointDocument").Attribute("href").Value;

                if (xl.Element(tpNs + "description") != null)
                    _templiversion.formDesc = xl.Element(tpNs + "description").Value;
                else
                    _templiversion.formDesc = (!string.IsNullOrEmpty(name) ? name : description) + " - " + _templiversion.formName;

                string version_tmp = string.Empty;
                if (xl.Element(tpNs + "version") != null)
                    version_tmp = xl.Element(tpNs + "version").Value;
                // Every entry point gets the same dates, so when GetValidFormVersionDetails
                // compares records of one form, ties keep the first one listed.
                _templiversion.ValidFrom = _ValidFrom;
                _templiversion.ValidUpTo = _ValidUpTo;
                _templiversion.Version_Number = !string.IsNullOrEmpty(version_tmp) ? version_tmp : version;
                // formFrequency is looked up without the package namespace, so only an unqualified
                // child element of the entry point is found.
                if (xl.Element("formFrequency") != null)
                    _templiversion.formFrequency = xl.Element("formFrequency").Value;
                _FormVersionDetails.Add(_templiversion);
            }
            return _FormVersionDetails;
        }


        /// <summary>
        /// Loads From Above Details from Document
        /// </summary>
        /// <param name="xDoc"></param>
        /// <returns></returns>
        public static List<FormVersiondetails> ReadVersionfromXDoc(XDocument xDoc)
        {
            List<FormVersiondetails> _FormVersionDetails = new List<FormVersiondetails>();
            // Expects root/formDetails/taxonomyDetails; each taxonomyDetails becomes one record
            // that takes formName and formFrequency from its parent formDetails. ValidUpTo and
            // formDesc are not set, so they keep their defaults, DateTime.MinValue and null.
            foreach (XElement xl in xDoc.Root.Elements("formDetails"))
            {
                foreach (XElement xn in xl.Elements("taxonomyDetails"))
                {
                    _FormVersionDetails.Add(new FormVersiondetails
                    {
                        formName = xl.Element("formName").Value,
                        EntryPointName = xn.Element("entryPointName").Value,
                        ValidFrom = Convert.ToDateTime(xn.Element("validFromDate").Value),
                        Version_Number = xn.Element("versionNum").Value,
                        formFrequency = xl.Element("formFrequency").Value
                    });
                }
            }
            return _FormVersionDetails;
        }

        /// <summary>
        /// Return Form Version Based on Version Number of the Report
        /// </summary>
        /// <param name="rptName"></param>
        /// <param name="version"></param>
        /// <returns></returns>
        public static FormVersiondetails GetFormVersionDetailsByVersion(string rptName, string version)
        {
            if (_FORMVERSIONDETAILS == null)
                return null;

            foreach (FormVersiondetails _fVersionDetails in _FORMVERSIONDETAILS)
            {
                // Both comparisons are exact, case-sensitive string equality; the first match in
                // load order is returned.
                if (_fVersionDetails.formName == rptName && _fVersionDetails.Version_Number == version)
                    return _fVersionDetails;
            }
            return null;
        }

        /// <summary>
        /// Get Form Version Based on Report End Date
        /// </summary>
        /// <param name="rptName"></param>
        /// <param name="rptEndDate"></param>
        /// <returns></returns>
        public static FormVersiondetails GetValidFormVersionDetails(string rptName, DateTime rptEndDate, out DateTime minDtVal, out DateTime maxDtval)
        {
            // The out values start at opposite extremes so the first matching record replaces
            // them. Only one of the two is updated, depending on the branch, and the other keeps
            // its start value, as both do when no record matches rptName.
            minDtVal = DateTime.MaxValue;
            maxDtval = DateTime.MinValue;

            if (_FORMVERSIONDETAILS == null)
                return null;

            FormVersiondetails _PossibleVersionDetails = null;
            // The two named packages choose a version by the end of its validity; all other
            // packages choose by its start.
            if (LauncherScreen.PackageName == "AR1965" || LauncherScreen.PackageName == "FS1965")
            {
                // DateTime.MaxValue as the end date is treated as no date; mapping it to MinValue
                // lets every version qualify, so the one with the latest ValidUpTo is chosen.
                if (rptEndDate == DateTime.MaxValue)
                    rptEndDate = DateTime.MinValue;
                foreach (FormVersiondetails _fVersionDetails in _FORMVERSIONDETAILS)
                {
                    // Form Versioning Logic: the version whose ValidUpTo lies after the report end date is used
                    FormVersiondetails e = _fVersionDetails;
                    if (e.formName == rptName)
                    {
                        if (e.ValidUpTo > maxDtval)
                            maxDtval = e.ValidUpTo;
                        // AR1965 needs ValidUpTo strictly after the end date while FS1965 also
                        // accepts equality: a version valid up to exactly the end date is chosen
                        // for FS1965 but skipped for AR1965. Among candidates the largest
                        // ValidUpTo wins, and ties keep the earlier record.
                        if (e.ValidUpTo > rptEndDate && LauncherScreen.PackageName == "AR1965")
                        {
                            if (_PossibleVersionDetails == null)
                                _PossibleVersionDetails = e;
                            else if (_PossibleVersionDetails.ValidUpTo < e.ValidUpTo)
                                _PossibleVersionDetails = e;
                        }
                        else if (e.ValidUpTo >= rptEndDate && LauncherScreen.PackageName == "FS1965")
                        {
                            if (_PossibleVersionDetails == null)
                                _PossibleVersionDetails = e;
                            else if (_PossibleVersionDetails.ValidUpTo < e.ValidUpTo)
                                _PossibleVersionDetails = e;
                        }
                    }
                }
            }
            else
            {
                // Mirror of the sentinel above: MinValue is treated as no date and widened to
                // MaxValue, so every version qualifies and the latest ValidFrom wins.
                if (rptEndDate == DateTime.MinValue)
                    rptEndDate = DateTime.MaxValue;
                foreach (FormVersiondetails _fVersionDetails in _FORMVERSIONDETAILS)
                {
                    // the latest version whose ValidFrom lies on or before the report end date is used
                    FormVersiondetails e = _fVersionDetails;
                    if (e.formName == rptName)
                    {
                        if (e.ValidFrom < minDtVal)
                            minDtVal = e.ValidFrom;
                        // Example: versions valid from T1 and T2, with T1 before the end date and
                        // T2 after it, give T1; if the end date is also past T2, T2 is returned.
                        // When no version starts on or before the end date, the result is null.
                        if (e.ValidFrom <= rptEndDate)
                        {
                            if (_PossibleVersionDetails == null)
                                _PossibleVersionDetails = e;
                            else if (_PossibleVersionDetails.ValidFrom < e.ValidFrom)
                                _PossibleVersionDetails = e;
                        }
                    }

                }
            }
            return _PossibleVersionDetails;
        }
        /// <summary>
        /// Returns the first record whose EntryPointName ends with the given file name, so a bare
        /// file name matches an entry point stored with a directory path. Matching is by suffix
        /// only, so when one stored name ends with another, list order decides.
        /// </summary>
        public static FormVersiondetails GetFormVersionBySchemaHref(string schemaFileName)
        {
            if (_FORMVERSIONDETAILS == null)
                return null;

            foreach (FormVersiondetails _fVersionDetails in _FORMVERSIONDETAILS)
            {
                //This EntryPointName has schema path with name. if there is no path, using end with.
                if (_fVersionDetails.EntryPointName.EndsWith(schemaFileName))
                {
                    return _fVersionDetails;
                }
            }
            return null;
        }
    }


    /// <summary>
    /// Fixed-size window with no maximize or minimize box that displays a document read-only; the
    /// caller sets its size.
    /// </summary>
    public class HtmlToolTipWindow : BaseForm
    {
        private TXTextControl.TextControl textControl1;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private string htmlPath = "";
        private string docPath = "";
        /// <summary>
        /// The paths are stored before the form is shown because the Load handler reads them; Width
        /// and Height are set last, so they replace the designer's 336x298 size.
        /// </summary>
        public HtmlToolTipWindow(string _htmlPath, string _docPath, int _width, int _height)
        {
            htmlPath = _htmlPath;
            docPath = _docPath;
            LngLbl.ReadSheetLabel();
            InitializeComponent();
            IntializeValuesCommon();

            StartPosition = FormStartPosition.CenterScreen;
            Width = _width;
            Height = _height;
        }

        /// <summary>
        /// Escape closes the window whether the key-up event is raised on the text control or on
        /// the form.
        /// </summary>
        private void textControl1_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                Close();
            }
        }
        private void HtmlToolTipWindow_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                Close();
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }
        private void HtmlToolTipWindow_Load(object sender, EventArgs e)
        {
            // The HTML file wins when both exist; if neither exists nothing is loaded, but the
            // view settings below are still applied.
            if (File.Exists(htmlPath))
                textControl1.Load(htmlPath, TXTextControl.StreamType.HTMLFormat);
            else if (File.Exists(docPath))
                textControl1.Load(docPath, TXTextControl.StreamType.WordprocessingML);

            // Read-only mode is set after loading, so the content shown cannot be edited.
            textControl1.ViewMode = TXTextControl.ViewMode.PageView;
            textControl1.EditMode = TXTextControl.EditMode.ReadOnly;
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components is never assigned by InitializeComponent, so it stays null and only the
            // base disposal runs.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.textControl1 = new TXTextControl.TextControl();
            this.SuspendLayout();
            // 
            // textControl1
            // 
            this.textControl1.BorderStyle = TXTextControl.BorderStyle.FixedSingle;
            this.textControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textControl1.Font = new System.Drawing.Font("Arial", 10F);
            this.textControl1.Location = new System.Drawing.Point(0, 0);
            this.textControl1.Name = "textControl1";
            this.textControl1.Size = new System.Drawing.Size(336, 298);
            this.textControl1.TabIndex = 3;
            this.textControl1.Text = "textControl1";
            this.textControl1.ViewMode = TXTextControl.ViewMode.Normal;
            this.textControl1.KeyUp += new System.Windows.Forms.KeyEventHandler(this.textControl1_KeyUp);
            // 
            // HtmlToolTipWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(336, 298);
            this.Controls.Add(this.textControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "HtmlToolTipWindow";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Returns Information";
            this.Load += new System.EventHandler(this.HtmlToolTipWindow_Load);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.HtmlToolTipWindow_KeyUp);
            this.ResumeLayout(false);

        }

        #endregion
    }

}
