/*
 * Static helpers for an Excel-hosted add-in. They build configuration file paths, load and save
 * rule masters into shared DataStructure fields, prune rule lists, validate strings, read taxonomy
 * labels and elements, and wrap clipboard and form calls. They also extract zip files within a
 * target folder and strip event handlers from control trees by reflection.
 * GetApplicationStartupPath feeds GetApplicationStartupPathConfigurationFolder, which every
 * file-name getter and loader prefixes to an AppSettings value. The load methods store results in
 * DataStructure static fields, so they must run before code that reads those fields. UnZipFiles
 * vets each entry with IsPathInsideFolder, and DetachEvents recurses through child controls,
 * collecting each control's private handler list via BuildList and BuildListWalk before removing
 * the handlers.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.IO;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using iFile.iFileCore.Classes;
using iFile.iFileCustom.Classes;
using iFile.iFileCustom.UI.Forms;
using ICSharpCode.SharpZipLib.Zip;
using TXTextControl;
using TaxonomyLoader;

namespace iFile.iFileCustom.Utility
{
    public static class CommonUtil
    {

        /// <summary>
        /// Removes every rule whose ElementName equals tag (ordinal, case-sensitive) from whichever
        /// collection the argument holds. The argument may be a CompanyMaster, a
        /// List&lt;CompanyRule&gt; or a List&lt;AggregationRule&gt;, matched by exact runtime type,
        /// so subclasses match nothing. Key "Aggregate" prunes company rules; key "OneToOne" prunes
        /// aggregation rules; any other key changes nothing. Example: key "Aggregate" with a
        /// List&lt;AggregationRule&gt; removes nothing, because both company-rule sources stay
        /// null.
        /// </summary>
        public static void CheckDuplicateRuleAndDelete<T>(T cmpMstOrCompanyRuleList, String tag, String KEyForDeletingRules)
          where T : class
        {
            // Any exception, such as a null argument at GetType, is swallowed, and the caller gets
            // no signal that nothing or only part was removed.
            try
            {

                CompanyMaster cmpMst = null;
                List<CompanyRule> cmpRuleList = null;
                List<AggregationRule> aggRuleList = null;
                int count = 0;
                if (cmpMstOrCompanyRuleList.GetType().Equals(typeof(CompanyMaster)))
                {
                    cmpMst = cmpMstOrCompanyRuleList as CompanyMaster;
                    if (cmpMst != null && cmpMst.CompanyRules != null)
                    {
                        count = cmpMst.CompanyRules.Count;
                    }
                }
                if (cmpMstOrCompanyRuleList.GetType().Equals(typeof(List<CompanyRule>)))
                {
                    cmpRuleList = cmpMstOrCompanyRuleList as List<CompanyRule>;
                    if (cmpRuleList != null)
                    {
                        count = cmpRuleList.Count;
                    }
                }

                if (cmpMstOrCompanyRuleList.GetType().Equals(typeof(List<AggregationRule>)))
                {
                    aggRuleList = cmpMstOrCompanyRuleList as List<AggregationRule>;
                    if (aggRuleList != null)
                    {
                        count = aggRuleList.Count;
                    }
                }

                // Each branch resets count from the collection it will edit, since the count taken
                // above may belong to the other rule kind of a CompanyMaster.
                if (KEyForDeletingRules == "Aggregate")
                {
                    if (cmpMst != null && cmpMst.CompanyRules != null && cmpMst.CompanyRules.Count > 0)
                    {
                        count = cmpMst.CompanyRules.Count;
                    }
                    if (cmpRuleList != null && cmpRuleList.Count > 0)
                    {
                        count = cmpRuleList.Count;
                    }
                    // Walks backwards so RemoveAt only shifts items already visited; with rules A,
                    // B, A and tag A, index 2 then index 0 are removed, leaving B.
                    for (int i = (count - 1); i >= 0; i--)
                    {
                        if (cmpMst != null && cmpMst.CompanyRules != null && cmpMst.CompanyRules.Count > 0 && cmpMst.CompanyRules[i].ElementName == tag)
                        {
                            cmpMst.CompanyRules.RemoveAt(i);
                        }
                        if (cmpRuleList != null && cmpRuleList.Count > 0 && cmpRuleList[i].ElementName == tag)
                        {
                            cmpRuleList.RemoveAt(i);
                        }
                    }
                }
                else if (KEyForDeletingRules == "OneToOne")
                {
                    if (cmpMst != null && cmpMst.AggregationRules != null && cmpMst.AggregationRules.Count > 0)
                    {
                        count = cmpMst.AggregationRules.Count;
                    }
                    if (aggRuleList != null && aggRuleList.Count > 0)
                    {
                        count = aggRuleList.Count;
                    }
                    // Same backward walk as above, applied to aggregation rules.
                    for (int i = (count - 1); i >= 0; i--)
                    {
                        if (cmpMst != null && cmpMst.AggregationRules != null && cmpMst.AggregationRules.Count > 0 && cmpMst.AggregationRules[i].ElementName == tag)
                        {
                            cmpMst.AggregationRules.RemoveAt(i);
                        }
                        if (aggRuleList != null && aggRuleList.Count > 0 && aggRuleList[i].ElementName == tag)
                        {
                            aggRuleList.RemoveAt(i);
                        }
                    }

                }
            }
            catch { }

        }
        /// <summary>
        /// Only the text form of dataValue reaches the clipboard; a null value becomes an empty
        /// string through Convert.ToString.
        /// </summary>
        public static void SetClipboardData(String format, Object dataValue)
        {
            Clipboard.SetText(Convert.ToString(dataValue), TextDataFormat.Text);
        }

        /// <summary>
        /// Hides rather than closes the help form, so the same instance can be shown again later.
        /// </summary>
        public static void HideFrmHelpWindow()
        {
            try
            {
                foreach (Form fr in System.Windows.Forms.Application.OpenForms)
                {
                    // Matches on the window caption, and only the first match is hidden. If a form
                    // of another type has this caption, the cast fails and the empty catch hides
                    // the error.
                    if (fr.Text == @"HelpWindow")
                    {
                        FrmHelpWindow frm = (FrmHelpWindow)fr;
                        frm.Hide();
                        break; ;
                    }
                }
            }
            catch { };

        }
        /// <summary>
        /// Returns true for a null master or when no CompanyMaster entry has any company or
        /// aggregation rules. One non-empty list in any entry makes it false.
        /// </summary>
        public static bool IsCompanyMasterEmpty(CompanyRuleMaster CompanyRuleMasterObject)
        {
            bool empty = true;
            if (CompanyRuleMasterObject != null)
            {

                foreach (var cmpMst in CompanyRuleMasterObject.CompanyMaster)
                {
                    if ((cmpMst.CompanyRules != null && cmpMst.CompanyRules.Count > 0) || (cmpMst.AggregationRules != null && cmpMst.AggregationRules.Count > 0))//This Change for OneToMany Support
                    {
                        empty = false;
                        break;
                    }
                }
            }
            return empty;
        }
        /// <summary>
        /// Returns true when textToCheck contains any of the listed characters. Null or empty text
        /// gives false, and "a/b" gives true. The loop does not stop at the first hit, so the whole
        /// string is always scanned.
        /// </summary>
        public static bool Check4SpecialCharacters(string textToCheck, String errorMsg)
        {
            bool specialCharacterPresent = false;

            List<string> invalidCharacterList = new List<string>()
                                                    {
                                                        "<",
                                                        ">",
                                                        "*",
                                                        "?",
                                                        "/",
                                                        "\"",
                                                        "\\",
                                                        ":",
                                                        "|"
                                                    };


            if (!String.IsNullOrEmpty(textToCheck))
            {
                foreach (char c in textToCheck)
                {
                    if (invalidCharacterList.Contains(c.ToString()))
                    {
                        specialCharacterPresent = true;
                    }
                }
            }
            else
            {
                specialCharacterPresent = false;
            }
            return specialCharacterPresent;
        }

        /// <summary>
        /// Accepts exactly 11 characters: three letters followed by eight digits, so "ABC12345678"
        /// passes and "AB123456789" fails at index 2. Char.IsLetter and Char.IsDigit accept Unicode
        /// letters and digits, not just ASCII, and a null val throws at the Length check.
        /// </summary>
        public static bool IsCompanyFileNumberValid(String val)
        {

            if (val.Length != 11)
                return false;

            for (int i = 0; i < val.Length; i++)
            {
                //If characters are digits / letters: Return true
                //Else Return False

                if (i >= 3)
                {
                    if (!(Char.IsDigit(val[i])))
                    {
                        return false;
                    }
                }
                else
                {
                    if (!(Char.IsLetter(val[i])))
                    {
                        return false;
                    }
                }


            }
            return true;
        }

        /// <summary>
        /// Reduces a tag cell value in place. It keeps the segment after the first '#' (up to any
        /// second '#'), then cuts at the first '@'. Example: "ns#Tag@ctx" becomes "Tag@ctx" and
        /// then "Tag"; "a#b#c" becomes "b".
        /// </summary>
        public static void SplitHashAndRemoveAtTheRate(ref String primaryTagCellVal)
        {
            if (!String.IsNullOrEmpty(primaryTagCellVal))
            {
                // The test is > 0, so a '#' or '@' in the first position is left untouched.
                if (primaryTagCellVal.IndexOf('#') > 0)
                    primaryTagCellVal = Convert.ToString(primaryTagCellVal.Split('#').GetValue(1));

                if (primaryTagCellVal.IndexOf("@") > 0)
                {
                    primaryTagCellVal = primaryTagCellVal.Substring(0, primaryTagCellVal.IndexOf("@"));
                }

            }
        }
        /// <summary>
        /// Loads RTF or HTML into an off-screen TX Text Control and returns one marker per laid-out
        /// page with its orientation. Example for two pages: "&lt;page num='1' layout='portrait'
        /// /&gt;&lt;page num='2' layout='landscape' /&gt;".
        /// </summary>
        public static String GetPageDetailsFromHtml(String htmlText)
        {
            String htmlTextUpdate = "";

            try
            {

                // The control is created and switched to page view before loading, so GetPages
                // reflects a paginated layout.
                TextControl tx = new TextControl();
                tx.CreateControl();
                tx.ViewMode = ViewMode.PageView;
                //Load the selected HTML file into the Text Control using the Load method.
                if (htmlText.StartsWith(Constant.PriorYearData.RtfStart))
                {
                    tx.Load(htmlText, StringStreamType.RichTextFormat);
                }
                else
                {
                    tx.Load(htmlText, StringStreamType.HTMLFormat);
                }



                var sects = tx.Sections;
                // Each page is looked up in the section collection by its Section value, and that
                // section's format decides the layout attribute.
                PageCollection pages = tx.GetPages();
                foreach (Page p in pages)
                {
                    Section s = sects[p.Section];
                    if (s.Format.Landscape)
                    {
                        htmlTextUpdate = htmlTextUpdate + "<page num='" + p.Number + "' layout='landscape' />";
                    }
                    else
                    {
                        htmlTextUpdate = htmlTextUpdate + "<page num='" + p.Number + "' layout='portrait' />";
                    }
                }
            }
            catch
            {
            }
            // Any failure, including a null htmlText, is swallowed, and the markers built so far
            // are returned, which may be an empty string.
            return htmlTextUpdate;
        }
        /// <summary>
        /// Reads only the plain-text clipboard format and returns null instead of an empty string
        /// when no text is present.
        /// </summary>
        public static Object GetClipboardData(String format)
        {
            var val = String.Empty;
            val = Clipboard.GetText(TextDataFormat.Text);

            if (!String.IsNullOrEmpty(val))
            {
                return val;
            }
            return null;
        }





        /// <summary>
        /// Shows the workbook's actions pane docked to the left and tells Excel to display the
        /// document actions task pane.
        /// </summary>
        public static void ShowExtendedLinkPane()
        {
            DataStructure.WORKBOOK.ActionsPane.Visible = true;
            DataStructure.WORKBOOK.ActionsPane.Show();
            DataStructure.WORKBOOK.ActionsPane.Dock = System.Windows.Forms.DockStyle.Left;
            DataStructure.WORKBOOK.Application.DisplayDocumentActionTaskPane = true;
        }

        /// <summary>
        /// Get the Application startup path
        /// </summary>
        /// <returns>Application Start-Up Path</returns>
        public static String GetApplicationStartupPath()
        {
            // CodeBase is a file URI. Stripping the "file:" prefix and turning forward slashes
            // into backslashes yields a local directory without a trailing separator.
            String value = Path.GetDirectoryName(Assembly.GetExecutingAssembly().CodeBase).Replace(@"file:\", @"").Replace("file:", "").Replace(@"/", @"\");
            String proposedValue = value;
            return proposedValue;
        }

        /// <summary>
        /// Get the Configuration Folder
        /// </summary>
        /// <returns>Configuration Folder Name</returns>
        public static String GetApplicationStartupPathConfigurationFolder()
        {
            // Plain concatenation, so the ConfigurationFolder setting must start with its own
            // separator. A missing key adds nothing, leaving just the startup path.
            String proposedValue = GetApplicationStartupPath() + ConfigurationManager.AppSettings["ConfigurationFolder"];
            return proposedValue;
        }
        public static String GetUnitsXMLFileName()
        {
            return GetApplicationStartupPathConfigurationFolder() + ConfigurationManager.AppSettings["UnitsXML"];
        }
        public static String GetMenuXMLFileName()
        {
            return GetApplicationStartupPathConfigurationFolder() + ConfigurationManager.AppSettings["MenuItems"];
        }
        public static String GetCompanyRuleMasterFileName()
        {
            // Also caches the resolved path in DataStructure.CompanyRuleFileName, so later saves
            // and loads share it.
            Classes.DataStructure.CompanyRuleFileName = GetApplicationStartupPathConfigurationFolder() + ConfigurationManager.AppSettings["CompanyRuleFileName"];
            return Classes.DataStructure.CompanyRuleFileName;
        }
        public static String GetSynonymRuleMasterFileName()
        {
            DataStructure.SynonymRuleFileName = GetApplicationStartupPathConfigurationFolder() + ConfigurationManager.AppSettings["SynonymRuleFileName"];
            return DataStructure.SynonymRuleFileName;
        }

        /// <summary>
        /// Loads the company rules first; if that throws, the synonym rules are not loaded and the
        /// exception is only logged.
        /// </summary>
        public static void LoadRules()
        {
            try
            {
                LoadCompanyRuleMaster();
                LoadSynonymRulemaster();
            }
            catch (Exception ex)
            {

                ApplicationLog.WriteLog(ex);

            }
        }

        /// <summary>
        /// The company rule master is read only when no object is loaded yet, so a second call
        /// keeps the in-memory copy even if the file changed.
        /// </summary>
        public static void LoadCompanyRuleMaster()
        {

            // The allowed-character sets are loaded lazily, once, alongside the first company rule
            // load.
            if (Classes.DataStructure.AllowedCharsObject == null)
                Classes.DataStructure.AllowedCharsObject = GetAllowedCharacterSets();

            Classes.DataStructure.CompanyRuleFileName = GetApplicationStartupPathConfigurationFolder() + ConfigurationManager.AppSettings["CompanyRuleFileName"];
            if (!String.IsNullOrEmpty(Classes.DataStructure.CompanyRuleFileName) && File.Exists(Classes.DataStructure.CompanyRuleFileName) && Classes.DataStructure.CompanyRuleMasterObject == null)
            {

                Classes.DataStructure.CompanyRuleMasterObject = ActionXMLSerializer<CompanyRuleMaster>.Load(Classes.DataStructure.CompanyRuleFileName, null);
            }
        }
        public static void LoadSynonymRulemaster()
        {
            // Unlike the company master, the synonym master is reloaded from disk on every call
            // when the file exists.
            DataStructure.SynonymRuleFileName = GetApplicationStartupPathConfigurationFolder() + ConfigurationManager.AppSettings["SynonymRuleFileName"];
            if (!String.IsNullOrEmpty(DataStructure.SynonymRuleFileName) && File.Exists(DataStructure.SynonymRuleFileName))
            {

                DataStructure.SynonymsRuleMasterObject = ActionXMLSerializer<SynonymsRuleMaster>.Load(DataStructure.SynonymRuleFileName, null);
            }
        }
        /// <summary>
        /// Returns null when the configured help file is absent, so callers must handle a missing
        /// result.
        /// </summary>
        public static ScopingIconHelp GetScopingIconHelp()
        {
            String fileName = GetApplicationStartupPathConfigurationFolder() + ConfigurationManager.AppSettings["ScopingIconHelp"];
            if (!String.IsNullOrEmpty(fileName) && File.Exists(fileName))
            {
                return ActionXMLSerializer<ScopingIconHelp>.Load(fileName, null);
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        /// Serializes the in-memory company rule master back to the configured company rule file.
        /// </summary>
        public static void SaveCompanyMaster()
        {
            Classes.DataStructure.CompanyRuleFileName = GetApplicationStartupPathConfigurationFolder() + ConfigurationManager.AppSettings["CompanyRuleFileName"];

            // The write is gated on SynonymRuleFileName being set, not on the company file name.
            if (!String.IsNullOrEmpty(DataStructure.SynonymRuleFileName))
            {
                ActionXMLSerializer<CompanyRuleMaster>.Save(Classes.DataStructure.CompanyRuleMasterObject, Classes.DataStructure.CompanyRuleFileName);
            }
        }
        public static AllowedCharacters GetAllowedCharacterSets()
        {
            // No existence check here, so a missing CharactersAllowed file surfaces as whatever
            // ActionXMLSerializer.Load does with it.
            AllowedCharacters objAllowedCharacters = ActionXMLSerializer<AllowedCharacters>.Load(GetApplicationStartupPathConfigurationFolder() + ConfigurationManager.AppSettings["CharactersAllowed"], null);
            return objAllowedCharacters;
        }


        public static void SetNavigateSheet()
        {
            // Selects the worksheet named "Content Page". If the item is not a Worksheet, the "as"
            // cast gives null and Select throws.
            var sheet = DataStructure.WORKBOOK.Worksheets["Content Page"] as Microsoft.Office.Interop.Excel.Worksheet;
            sheet.Select();
        }
        /// <summary>
        /// Quits the whole Excel application through CommonData._WORKBOOK, a different static from
        /// the DataStructure.WORKBOOK used elsewhere here.
        /// </summary>
        internal static void CloseApplication()
        {
            CommonData._WORKBOOK.Application.Quit();
        }

        /// <summary>
        /// Lets the user pick one Word or Excel file and returns its path, or an empty string if
        /// the dialog is cancelled.
        /// </summary>
        internal static String OpenFileDialogSelectFile()
        {

            OpenFileDialog openFileDialogObj = new OpenFileDialog();
            openFileDialogObj.Filter = @"MS-Word Files (*.doc,*.docx)| *.doc;*.docx|MS-Excel Files (*.xls,*.xlsx) | *.xls;*.xlsx";
            var fileName = String.Empty;


            if (openFileDialogObj.ShowDialog() == DialogResult.OK)
            {
                fileName = openFileDialogObj.FileName;
            }

            return fileName;
        }

        /// <summary>
        /// Prefers a number in square brackets when the text also has parentheses; otherwise it
        /// parses the text with parentheses removed. Example: "(1,234) [-1234]" returns -1234 from
        /// the bracket.
        /// </summary>
        public static decimal GetNumericValueFromSquareBrackets(String cellvalText)
        {
            decimal numVal;
            // The capture group takes everything between '[' and ']' that contains no ')'. With no
            // brackets, the group is empty, the parse fails, and control falls to the else branch.
            if (cellvalText.IndexOf("(") >= 0 && cellvalText.IndexOf(")") >= 0 && Decimal.TryParse(Regex.Match(cellvalText, @"\[([^)]*)\]").Groups[1].Value, out numVal))
            {
                return numVal;
            }
            else
            {
                // Parentheses are only removed, so "(500)" parses as positive 500. Text that still
                // fails leaves numVal at 0, which is returned.
                cellvalText = cellvalText.Replace("(", string.Empty);
                cellvalText = cellvalText.Replace(")", string.Empty);
                Decimal.TryParse(cellvalText, out numVal);
                return numVal;
            }
        }
        /// <summary>
        /// Resolves the tag to its label link and fetches the label text for the role. A result
        /// equal to the link itself is treated as no label and becomes an empty string.
        /// </summary>
        public static String GetLabel(String Tag, String labelRole)
        {
            String tagValue = String.Empty;
            var objTaxonomy = new TaxonomyManaging();
            var labelLink = objTaxonomy.GetHrefById(Tag);
            tagValue = objTaxonomy.GetLabelValue(labelLink, labelRole);

            if (tagValue == labelLink)
            {
                tagValue = string.Empty;
            }
            return tagValue;
        }

        /// <summary>
        /// Scans every schema in the shared DTS and returns the first element whose trimmed,
        /// lower-cased Id equals the lower-cased tag, or null if none matches. The tag itself is
        /// not trimmed.
        /// </summary>
        public static XsdElement GetElementDetails(string tag)
        {
            XsdElement eleProperty = null;
            // Nested Exists calls are used as searches that stop at the first match, with the hit
            // captured in eleProperty by the inner lambda.
            TaxonomyManaging._DTS.XsdSchemas.Exists(xsdItem =>
            {
                var m = (xsdItem.Elements.Exists(eleItem =>
                    {
                        if (eleItem.Id != null && eleItem.Id.ToLower().Trim().Equals(tag.ToLower()))
                        {
                            eleProperty = eleItem;
                            return true;
                        }
                        return false;
                    }));
                return m;

            });
            return eleProperty;

        }
        /// <summary>
        /// Form helpers: a GDI import that builds a rounded-rectangle region handle for shaping
        /// forms, and a grid read-only setter.
        /// </summary>
        public static class FormUtil
        {

            //Create Rounded Form
            //return Region object  
            [DllImport("Gdi32.dll", EntryPoint = "CreateRoundRectRgn")]

            public static extern IntPtr CreateRoundRectRgn
                    (
                    int nLeftRect, // x-coordinate of upper-left corner 
                    int nTopRect, // y-coordinate of upper-left corner
                    int nRightRect, // x-coordinate of lower-right corner 
                    int nBottomRect, // y-coordinate of lower-right corner
                    int nWidthEllipse, // width of ellipse
                    int nHeightEllipse // height of ellipse
                    );

            public static void SetGridColumnReadOnly(List<Int32> columnIndexes, DataGridView dg)
            {
                // The lambda always returns false, so Exists visits every index like a ForEach.
                // Indexes at or beyond the column count are skipped, but a negative index throws.
                columnIndexes.Exists(colIndex =>
                    {
                        if (dg.Columns.Count > colIndex)
                        {
                            dg.Columns[colIndex].ReadOnly = true;
                        }
                        return false;
                    });

            }
        }

        /// <summary>
        /// Works like GetLabel but for documentation labels. The role is first reduced to its last
        /// '/' segment, so "a/b/documentation" becomes "documentation", and a role without '/' is
        /// unchanged.
        /// </summary>
        public static String GetDoumentationLabel(String Tag, String labelRole)
        {
            String tagValue = String.Empty;
            var label = labelRole.Split('/');
            labelRole = label[label.Length - 1];
            var objTaxonomy = new TaxonomyManaging();
            var labelLink = objTaxonomy.GetHrefById(Tag);
            tagValue = objTaxonomy.GetDocumentationLabelValue(labelLink, labelRole);

            if (tagValue == labelLink)
            {
                tagValue = string.Empty;
            }
            return tagValue;
        }

        /// <summary>
        /// Extracts every entry of inpZipFile into opFolder, creating directories as needed and
        /// overwriting existing files. Entries whose resolved path falls outside opFolder are
        /// skipped silently.
        /// </summary>
        public static void UnZipFiles(string inpZipFile, string opFolder)
        {
            int chunkSize = 4096;
            FileStream ipFs = new FileStream(inpZipFile, FileMode.Open, FileAccess.Read);
            // Sets the static SharpZipLib code page used to decode entry names. This is
            // process-wide and affects other zip operations too.
            ZipConstants.DefaultCodePage = 437;
            var zipStream = new ZipInputStream(ipFs);
            ZipEntry zipEntry = null;
            if (!Directory.Exists(opFolder))
                Directory.CreateDirectory(opFolder);
            do
            {
                try
                {
                    try
                    {
                        zipEntry = zipStream.GetNextEntry();
                    }
                    catch
                    {
                        throw;
                    }
                    // A null entry means the archive is exhausted; the break exits the do-while.
                    if (zipEntry == null)
                        break;
                    // Zip entry names use '/' (char 47); they are converted to Windows '\' (char
                    // 92) before joining with the output folder.
                    string fpath = zipEntry.Name.Replace((char)(47), (char)(92));
                    string fullPath = opFolder;
                    // Rejects entries such as "../x.txt" that would resolve above opFolder. The
                    // continue re-tests the loop condition, which still holds because zipEntry is
                    // non-null.
                    if (!IsPathInsideFolder(fullPath + (char)(92) + fpath, opFolder))
                        continue;
                    if (zipEntry.IsDirectory)
                    {
                        fullPath = fullPath + (char)(92) + fpath;
                        if (!Directory.Exists(fullPath))
                            Directory.CreateDirectory(fullPath);
                    }
                    else if (zipEntry.IsFile)
                    {
                        fullPath = fullPath + (char)(92) + fpath;
                        // Parent folders are created for file entries too, since an archive may
                        // list a file without a separate directory entry.
                        if (!Directory.Exists(Path.GetDirectoryName(fullPath)))
                            Directory.CreateDirectory(Path.GetDirectoryName(fullPath));
                        using (FileStream fs = new FileStream(fullPath, FileMode.Create, FileAccess.Write))
                        {
                            byte[] buffer = new byte[chunkSize];
                            int readBytes;
                            // Copies the current entry's data in 4096-byte chunks until Read
                            // returns 0. The final zero-length Write is a no-op.
                            do
                            {
                                readBytes = zipStream.Read(buffer, 0, buffer.Length);
                                fs.Write(buffer, 0, readBytes);
                            } while (readBytes > 0);
                            fs.Close();
                            fs.Dispose();
                        }
                    }
                }
                catch (Exception ex)
                {
                    throw ex;
                }

            } while (zipEntry != null);

            zipStream.Close();
            ipFs.Close();
        }

        /// <summary>
        /// Returns true when path resolves inside folder or to folder itself. Example with folder
        /// "C:\out": "C:\out\a.txt" passes, while "C:\out2\a.txt" and "C:\x.txt" fail.
        /// </summary>
        private static bool IsPathInsideFolder(string path, string folder)
        {
            try
            {
                // Appending a single trailing backslash to the base stops a sibling such as
                // "C:\out2" from matching the prefix "C:\out".
                string basePath = Path.GetFullPath(folder).TrimEnd((char)(92)) + (char)(92);
                string targetPath = Path.GetFullPath(path);
                // The second test accepts a target equal to the folder itself, for example a "./"
                // directory entry, which lacks the trailing backslash.
                return targetPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase)
                    || (targetPath.TrimEnd((char)(92)) + (char)(92)).Equals(basePath, StringComparison.OrdinalIgnoreCase);
            }
            catch (Exception)
            {
                // Paths that GetFullPath cannot resolve, such as ones with invalid characters,
                // count as outside, so their entries are skipped.
                return false;
            }
        }

        #region Disable Events on Form
        /// <summary>
        /// Remove control's event to avoid set text issue
        /// </summary>
        /// <param name="control"></param>
        public static void DetachEvents(Control control)
        {
            try
            {
                // Only descendants are processed; the control passed in keeps its own handlers.
                // Any exception ends the whole walk and is swallowed.
                foreach (Control c in control.Controls)
                {
                    EventSuppressor(c);

                    if (c.Controls.Count > 0) { DetachEvents(c); }
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Null is ignored. Unlike DetachEvents, this method does not catch reflection failures, so
        /// callers see them.
        /// </summary>
        public static void EventSuppressor(Control control)
        {
            if (control != null)
            {
                Suppress(control);
            }

        }

        /// <summary>
        /// Collects every event key and its delegates from a control's EventHandlerList into
        /// _handlers. It reads the list's private head entry by reflection; the caller must pass a
        /// non-null dictionary, because the one created here is never returned.
        /// </summary>
        private static void BuildList(System.Collections.Generic.Dictionary<object, Delegate[]> _handlers, System.ComponentModel.EventHandlerList _sourceEventHandlerList, System.Reflection.FieldInfo _headFI)
        {
            if (_handlers == null)
            {
                _handlers = new System.Collections.Generic.Dictionary<object, Delegate[]>();
            }

            var entry = _headFI.GetValue(_sourceEventHandlerList);
            if (entry != null)
            {
                var eventHandlerEntryType = entry.GetType();
                // Reads the private "handler", "key" and "next" fields of the list's entry type;
                // the walk below relies on these names.
                var delegateFI = eventHandlerEntryType.GetField("handler", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                var keyFI = eventHandlerEntryType.GetField("key", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                var nextFI = eventHandlerEntryType.GetField("next", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);

                BuildListWalk(entry, delegateFI, keyFI, nextFI, _handlers);
            }
        }
        /// <summary>
        /// Follows the entry chain recursively, adding each key with its full invocation list. The
        /// walk stops at the first entry with a null delegate or key, even if later entries exist.
        /// </summary>
        private static void BuildListWalk(object entry, System.Reflection.FieldInfo delegateFI, System.Reflection.FieldInfo keyFI, System.Reflection.FieldInfo nextFI, System.Collections.Generic.Dictionary<object, Delegate[]> _handlers)
        {
            if ((entry != null) && (delegateFI != null))
            {
                var del = (Delegate)delegateFI.GetValue(entry);
                var key = keyFI.GetValue(entry);
                var nextEntry = nextFI.GetValue(entry);

                if ((del != null) && (key != null))
                {
                    var delegates = del.GetInvocationList();
                    if ((delegates != null) && (delegates.Length > 0))
                    {
                        // Dictionary.Add throws on a repeated key, and that exception leaves this
                        // method.
                        _handlers.Add(key, delegates);
                    }
                    if (nextEntry != null)
                    {
                        BuildListWalk(nextEntry, delegateFI, keyFI, nextFI, _handlers);
                    }
                }
            }
        }
        /// <summary>
        /// Removes all handlers from one control. Handlers are snapshotted into a dictionary first,
        /// so removing them does not disturb the list being walked.
        /// </summary>
        private static void Suppress(Control control)
        {
            var _handlers = new System.Collections.Generic.Dictionary<object, Delegate[]>();
            var c2 = control;
            System.ComponentModel.EventHandlerList eventHandlerList;
            System.Reflection.FieldInfo headField;
            System.Reflection.PropertyInfo property;
            Type controlType = c2.GetType();
            // Reads the protected Events property by reflection, because the handler list is not
            // public.
            property = controlType.GetProperty("Events", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            eventHandlerList = (System.ComponentModel.EventHandlerList)property.GetValue(c2, null);

            Type eventHandlerListType = eventHandlerList.GetType();
            headField = eventHandlerListType.GetField("head", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);

            BuildList(_handlers, eventHandlerList, headField);

            if (_handlers != null && _handlers.Count > 0)
            {
                foreach (var kvp in _handlers)
                {
                    // Each delegate of a multicast handler is removed separately, newest first, so
                    // every subscription under that key is detached.
                    for (int i = (kvp.Value.Length - 1); i >= 0; i--)
                    {
                        eventHandlerList.RemoveHandler(kvp.Key, kvp.Value[i]);
                    }
                }
            }
        }
        #endregion

    }
}
