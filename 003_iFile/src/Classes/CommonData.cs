using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Web;
using System.Windows.Forms;
using System.Xml.Linq;
using System.Xml;
using ZenvaNia.Classes;
using iFile.Package;
using iFile.Project;
using TaxonomyLoader;
using Microsoft.Office.Interop.Excel;
using iFile;
using ICSharpCode.SharpZipLib.Zip;
using Microsoft.Office.Core;
using Placeholder = iFile.iFileCore.Classes.Placeholder;
using ApplicationConfig = iFile.iFileCore.Classes.ApplicationConfig;



namespace iFile.Classes
{
    class CommonData
    {
        public static string FolderSettingsPath;
        public static ZenvaNia.ThisWorkbook _WORKBOOK;
        public static ProjectConfig _PROJECTCONFIG;
        public static ApplicationConfig _APPCONFIG;
        public static List<string> _LOCKEDSHEETNAMES;
        public static List<RightClickMenuItem> _RIGHTCLICKLIST;
        public static List<ZenvaNia.Classes.FootnoteElement> FootnoteElements;
        public static string ExtLinkName;
        public static System.Windows.Forms.TreeNode SelectedNodes;
        public static int tabSelectedIndex;
        public static TaxonomyTabType TbTyp;
        public static System.Drawing.Color labelcolor;
        public static List<iFile.Template_Specific_Data.TypedDimValidation> RulesForTypDim;
        public static System.Globalization.DateTimeFormatInfo dtfi = null;
        public static bool _ISDRAGDROP = false;
        public static string InstancePathForExtension = "";
        public static bool isValueNegative = false;
        public static bool DoCalculation = true;
        public static bool DoSorting = true;
        public static bool isOnlyValidate = true;
        public static bool ShowTrvwExpanded = false;
        public static bool _IsRestated = false;
        public static string _NatureofReport = "";
        public static string CurrencyName=string.Empty;
        public static List<ErrorResult> FootnoteErrors = null;
        public static List<FormulaRelation> FormulaRelList = null;
        public static List<LayoutCellProperties> LayoutCellPropertiesList = null;
        public static List<FilingInfo> FilingInfoDetails = null;
        public static List<FilingInfoXmlDetails> ScopingXmlDetails = null;        
        public static string CellReferanceAdd = null;
        public static List<YearToDateMap> YearToDateMapping = null;
        public static object newvalWindow = null;
        public static bool IsSaveTemplate = false;
        public static bool isBR330VisiblePrev = false;
        public static List<string> RegularExtendedSheets = null;
        public static List<SheetCustomization> listCustomSheetDetails = null;
        public static List<CustomValidationSheetLayout> lstCustomValSheet = null;
        public static List<FormDetails> lstFormDet = null;

        public static List<ElementDetailsForDecimal> lstEleDet = null;
        public static List<ZenvaNia.Classes.CopyTable> tblcpydetails = null;
        public static List<ScopingQuestionForShowHide> lstScopQuestToSH = null;
        public static List<SheetdetailForDataValidation> lstSheetdetailsfordatavalidation = null;
        public static List<FormMasterDataDetails> lstMasterData = null;
        public static List<MasterDataReturn> lstMasterReturn = null;
        public static List<string> sectorDatalist = null;
        public static List<ZenvaNia.Classes.CurrencyMasterData> CurrnecyDataList = null;
        public static List<ZenvaNia.Classes.CountryMasterData> countryDataList = null;
        public static string strReturnCode = string.Empty;
        public static String Guid = null;
        public static List<string> TypeDimelementList = null;
        public static List<DataValidations.Cell> gryoutcelllist = null;
        public static List<string> lstBlankInstance = null;
        public static List<ReturnDetails> lstRetDet = null;
        public static List<ReturnDetails> lstPrimDels = null;
        public static List<Calculationdetails> formulacalculation = null;
        public static List<string> BlsReturnLst = new List<string> { "BLS0100,BLS0300,BLS0400" };
        public static List<string> LayoutMandatory = new List<string> { "FIM0700" };

        /// <summary>
        /// Gets the path configured in settings file for the given key
        /// </summary>
        /// <param name="key">Key for which the path is required</param>
        /// <returns>File Path Corresponding to the key</returns>
        public static string GetPath(string key)
        {
            // Every failure, including a missing FolderSettings.xml or a missing attribute, ends
            // in a null return rather than an exception.
            try
            {
                // FolderSettingsPath is joined by plain concatenation, so it must already end with
                // a directory separator.
                XDocument xd = XDocument.Load(FolderSettingsPath + "FolderSettings.xml");
                foreach (XElement ele in xd.Root.Elements("Path"))
                {
                    if (ele.Attribute("key").Value == key)
                    {
                        if (Convert.ToBoolean(ele.Attribute("IsFile").Value))
                        {
                            string fPath = ele.Attribute("value").Value;
                            // A value starting with "[SchemaFile]" has that token replaced by the
                            // taxonomy entry file name without extension, so a value
                            // "[SchemaFile]_calc.xml" with entry "c:\tax\abc.xsd" becomes
                            // "abc_calc.xml".
                            if (fPath.StartsWith("[SchemaFile]"))
                            {
                                // If no taxonomy is loaded, reading the entry path fails and the
                                // token is simply left in place; the lookup still returns a path.
                                try
                                {
                                    string entryPath = TaxonomyManaging._DTS.EntryPath;
                                    if (entryPath != "") entryPath = Path.GetFileNameWithoutExtension(entryPath);
                                    fPath = fPath.Replace("[SchemaFile]", "").Insert(0, entryPath);
                                }
                                catch { }

                            }
                            return FolderSettingsPath + fPath;
                        }
                        else
                        {
                            // Non-file keys return a sheet reference such as "MainSheet!A5" rather
                            // than a file path.
                            return "MainSheet!" + ele.Attribute("value").Value;
                        }
                    }
                }
                // An unknown key is thrown and caught below, so callers only ever see null for a
                // missing key or a broken settings file.
                throw new Exception("Invalid Key");
            }
            catch
            {

            }
            return null;
        }

        /// <summary>
        /// Gets the XML corresponding to the fileName/file corresponding 
        /// to the key in the MainSheet
        /// </summary>
        /// <param name="key">key in the settings file</param>
        /// <returns>XDocument of the file corresponding to the key</returns>
        public static XDocument GetXml(string key)
        {
            // As with GetPath, every failure here returns null; callers must check for it.
            try
            {
                XDocument xd = XDocument.Load(FolderSettingsPath + "FolderSettings.xml");
                foreach (XElement ele in xd.Root.Elements("Path"))
                {
                    if (ele.Attribute("key").Value == key)
                    {
                        // A key marked as a file is loaded from disk through GetPath; any other
                        // key names a MainSheet range whose text holds the XML.
                        if (Convert.ToBoolean(ele.Attribute("IsFile").Value))
                        {
                            XDocument xdoc = XDocument.Load(GetPath(key));
                            return xdoc;
                        }
                        else
                        {

                            // The XML is stored as text in a cell of the data sheet; an empty cell
                            // gives null instead of a parse error.
                            object xmlStr = (_WORKBOOK.Sheets[iFileConstants.iFileDataSheets.Mainsheet] as Worksheet).get_Range(ele.Attribute("value").Value).Value2;
                            if (xmlStr == null) return null;
                            XDocument xdoc = XDocument.Parse(xmlStr.ToString());
                            return xdoc;
                        }
                    }
                }
                throw new Exception("Invalid Key");
            }
            catch
            {

            }
            return null;
        }


        /// <summary>
        /// Inserts flag string in the comment corresponding to flag added through footnote
        /// </summary>
        /// <param name="oRng">Range Object containing the cell conatining the footnote</param>
        public static void SetFootnoteTextAddedComment(ref Microsoft.Office.Interop.Excel.Range oRng)
        {
            // Stays empty when the cell has no comment, because reading a missing comment throws
            // and is swallowed.
            string commentText = string.Empty;
            try
            {
                // Clean removes non-printing characters, so the rebuilt comment loses line breaks
                // that were in the original.
                commentText = _WORKBOOK.Application.WorksheetFunction.Clean(oRng.Comment.Text(Type.Missing, Type.Missing, Type.Missing));
            }
            catch
            {

            }

            // The comment is removed and re-added because its text is rebuilt in full rather than
            // edited in place.
            oRng.ClearComments();

            if (string.IsNullOrEmpty(commentText))
            {
                commentText = iFileConstants.FootnoteAddedComment;
            }
            else
            {
                // The flag is only appended once, so repeated calls do not duplicate it.
                if (!commentText.Contains(iFileConstants.FootnoteAddedComment)) commentText = commentText + Environment.NewLine + iFileConstants.FootnoteAddedComment;
            }
            oRng.AddComment(commentText);
            // Comments that carry a date-format hint are doubled in height so the longer text
            // stays visible.
            if (commentText.Contains("dd/MMM/yyyy"))
            {
                float scale = 2.0f;
                oRng.Comment.Shape.ScaleHeight(scale, MsoTriState.msoFalse, MsoScaleFrom.msoScaleFromTopLeft);
            }
        }

        /// <summary>
        /// Removes flag string in the comment corresponding to flag added through footnote
        /// </summary>
        /// <param name="oRng">Range Object containing the cell conatining the footnote</param>
        public static void ClearFootnoteTextAddedComment(ref Microsoft.Office.Interop.Excel.Range oRng)
        {
            string commentText = string.Empty;
            try
            {
                commentText = _WORKBOOK.Application.WorksheetFunction.Clean(oRng.Comment.Text(Type.Missing, Type.Missing, Type.Missing));
            }
            catch
            {

            }
            // A cell with no comment is left untouched.
            if (!string.IsNullOrEmpty(commentText))
            {
                oRng.ClearComments();
                commentText = commentText.Replace(iFileConstants.FootnoteAddedComment, string.Empty);
                commentText = commentText.Trim();
                // If the flag was the only content, the comment is dropped completely instead of
                // being re-added empty.
                if (!string.IsNullOrEmpty(commentText)) oRng.AddComment(commentText);
            }
        }

        /// <summary>
        /// Get the list of sheets that are hidden in the excel
        /// </summary>
        /// <returns>List of sheets that are hidden</returns>
        public static List<string> GetListOfHiddenSheets()
        {
            List<string> items = new List<string>();
            SheetEditorBL shedBL = new SheetEditorBL();
            foreach (Worksheet sheet in _WORKBOOK.Worksheets)
            {
                // _LOCKEDSHEETNAMES holds upper-case names, so the sheet name is upper-cased
                // before the lookup.
                if (_LOCKEDSHEETNAMES.Contains(sheet.Name.ToUpper()))
                // Check whether the current sheet is iFile generated or custom sheet.
                {
                    continue;
                }
                SheetDetails shDet = shedBL.GetSheetDetails(sheet.Name, false, false);
                if (shDet == null || !shDet.IsActive)
                // Check whether the current sheet is active for the current project configuration.
                {
                    continue;
                }
                // Both hidden and very hidden sheets count as hidden here.
                if (sheet.Visible != XlSheetVisibility.xlSheetVisible) items.Add(sheet.Name);
            }
            return items;
        }
        /// <summary>
        /// Get the list of sheets that are visible in the excel
        /// </summary>
        /// <returns>List of sheets that are  visible</returns>
        public static List<string> GetListOfVisibleSheets()
        {
            List<string> items = new List<string>();
            SheetEditorBL shedBL = new SheetEditorBL();
            foreach (Worksheet sheet in _WORKBOOK.Worksheets)
            {
                // Same filters as GetListOfHiddenSheets, so together the two lists cover every
                // active, unlocked sheet.
                if (_LOCKEDSHEETNAMES.Contains(sheet.Name.ToUpper()))
                // Check whether the current sheet is iFile generated or custom sheet.
                {
                    continue;
                }
                SheetDetails shDet = shedBL.GetSheetDetails(sheet.Name, false, false);
                if (shDet == null || !shDet.IsActive)
                // Check whether the current sheet is active for the current project configuration.
                {
                    continue;
                }
                if (sheet.Visible == XlSheetVisibility.xlSheetVisible) items.Add(sheet.Name);
            }
            return items;
        }
        /// <summary>
        /// Sets the XML corresponding to the fileName/file corresponding 
        /// to the key in the MainSheet
        /// </summary>
        /// <param name="key">key to be set</param>
        /// <param name="writeDoc">Xdocument to be saved</param>
        /// <returns></returns>
        public static bool SetXml(string key, XDocument writeDoc)
        {
            // Returns false for a null document, an unknown key or any save failure; true only
            // after the write.
            try
            {
                if (writeDoc == null) throw new Exception("xdocument passed cannot be null");
                XDocument xd = XDocument.Load(FolderSettingsPath + "FolderSettings.xml");
                foreach (XElement ele in xd.Root.Elements("Path"))
                {
                    if (ele.Attribute("key").Value == key)
                    {
                        if (Convert.ToBoolean(ele.Attribute("IsFile").Value))
                        {
                            // File keys are written to the raw configured value, with no
                            // "[SchemaFile]" substitution as GetPath does.
                            writeDoc.Save(FolderSettingsPath + ele.Attribute("value").Value);
                            return true;
                        }
                        else
                        {
                            (_WORKBOOK.Sheets[iFileConstants.iFileDataSheets.Mainsheet] as Worksheet).get_Range(ele.Attribute("value").Value).Value2 = writeDoc.ToString();
                            return true;
                        }
                    }
                }
                throw new Exception("Invalid Key");
            }
            catch
            {

            }
            return false;
        }

        /// <summary>
        /// Sets the previous year formula in the corresponding cell as per the configuration file
        /// PreviousYearConfig.xml
        /// </summary>
        /// <param name="reportingFrequency">Reporting Frequency of the project</param>
        /// <param name="startDate">Start Date</param>
        /// <param name="endDate">End Date</param>
        public static void SetPreviousYearFormula(string reportingFrequency, string startDate, string endDate)
        {
            // The path is concatenated onto FolderSettingsPath, which already ends with a
            // separator, so the result holds a doubled separator that Windows path handling
            // tolerates.
            string filePath = FolderSettingsPath + "//PreviousYearConfig.xml";
            if (!File.Exists(filePath)) return;
            XDocument xd = XDocument.Load(filePath);
            if (xd == null) return;

            Startup objStartup = new Startup();

            string customDateFormat = "dd-MMM-yyyy";

            // Parsed with the current culture, so the date strings must match the machine's date
            // format.
            DateTime cDateStart = Convert.ToDateTime(startDate);
            DateTime cDateEnd = Convert.ToDateTime(endDate);
            DateTime dlPDStart = DateTime.MinValue;
            DateTime dlPDEnd = DateTime.MinValue;

            // AddYears adjusts 29 Feb down to 28 Feb, so it does not throw for any date in the
            // year range DateTime supports; the fallback only runs if that call fails.
            try
            {
                dlPDStart = cDateStart.AddYears(-1);
            }
            catch
            {
                dlPDStart = cDateStart.AddDays(-1).AddYears(-1);
            }
            try
            {
                dlPDEnd = cDateEnd.AddYears(-1);
            }
            catch
            {
                dlPDEnd = cDateEnd.AddDays(-1).AddYears(-1);
            }

            // Each child element names a sheet and the two cells that receive the prior-period
            // start and end dates.
            foreach (XElement ele in xd.Root.Elements())
            {
                string sheetName = (ele.Attribute("sheetname").Value).ToNullString();
                string startDateCell = (ele.Attribute("startDateCell").Value).ToNullString();
                string endDateCell = (ele.Attribute("endDateCell").Value).ToNullString();

                Worksheet ws = null;
                // A sheet named in the config but missing from the workbook is skipped.
                try { ws = (_WORKBOOK.Sheets[sheetName] as Worksheet); }
                catch { }

                if (ws != null)
                {
                    // Sheets are unlocked for the write and locked again afterwards; an exception
                    // in between leaves the sheet unlocked.
                    objStartup.UnlockAllSheets(ws.Name);
                    // The cells are set to text format first so Excel keeps "dd-MMM-yyyy" as typed
                    // rather than converting it to a date serial.
                    ws.get_Range(startDateCell).NumberFormat = "@";
                    ws.get_Range(startDateCell).Formula = dlPDStart.ToString(customDateFormat);
                    ws.get_Range(endDateCell).NumberFormat = "@";
                    ws.get_Range(endDateCell).Formula = dlPDEnd.ToString(customDateFormat);
                    objStartup.LockAllSheets(ws.Name);
                }
            }
        }

        /// <summary>
        /// Zips a specified directory
        /// </summary>
        /// <param name="tempDir">Directory to be zippped</param>
        /// <param name="zipFile">Destination folder</param>
        public static void PackageZipFiles(string tempDir, string zipFile)
        {
            ArrayList ar = GenerateFileList(tempDir); // generate file list
            // Entry names are made relative to the parent of tempDir, so the archive contains the
            // folder itself; with tempDir "C:\a\tmp" the trim length is 5 and "C:\a\tmp\x.xml"
            // becomes "tmp\x.xml".
            int TrimLength = (System.IO.Directory.GetParent(tempDir)).ToString().Length;
            // find number of chars to remove     // from orginal file path
            TrimLength += 1; //remove '\'
            FileStream fs;
            Byte[] buffer;
            string[] file = tempDir.Split('\\');
            string filePath = zipFile;
            // File.Create overwrites any existing archive at the destination.
            ICSharpCode.SharpZipLib.Zip.ZipOutputStream s = new ICSharpCode.SharpZipLib.Zip.ZipOutputStream(File.Create(filePath));
            s.SetLevel(9); // 0 - store only to 9 - means best compression
            ICSharpCode.SharpZipLib.Zip.ZipEntry entry;
            foreach (string temp in ar)
            {
                entry = new ICSharpCode.SharpZipLib.Zip.ZipEntry(temp.Remove(0, TrimLength));
                s.PutNextEntry(entry);
                // Paths ending in "/" mark empty directories from GenerateFileList; they get an
                // entry but no data.
                if (!temp.EndsWith("/"))
                {
                    using (fs = File.OpenRead(temp))
                    {
                        // Each file is read whole into memory, so very large files cost their full
                        // size in RAM.
                        buffer = new byte[fs.Length];
                        fs.Read(buffer, 0, buffer.Length);
                        s.Write(buffer, 0, buffer.Length);
                    }
                }
            }
            // Finish writes the central directory; without it the archive cannot be opened.
            s.Finish();
            s.Close();
            s = null;
            s = null;
        }

        /// <summary>
        /// Gets all the list of files within a specified directory
        /// </summary>
        /// <param name="Dir">The directory whose file list is to be fetched</param>
        /// <returns>An arralist containing list of files under the directory</returns>
        private static ArrayList GenerateFileList(string Dir)
        {
            // Returns file paths recursively; a directory with neither files nor subdirectories is
            // listed as its path plus "/" so it survives in the zip.
            ArrayList list = new ArrayList();
            bool Empty = true;
            foreach (string file in Directory.GetFiles(Dir))
            {
                list.Add(file);
                Empty = false;
            }
            if (Empty)
            {
                if (Directory.GetDirectories(Dir).Length == 0)
                {

                    list.Add(Dir + "/");
                }
            }
            foreach (string dirs in Directory.GetDirectories(Dir))
            {
                foreach (object obj in GenerateFileList(dirs))
                {
                    list.Add(obj);
                }
            }
            return list;
        }

        /// <summary>
        /// Finds a string in a worksheet
        /// </summary>
        /// <param name="srchStr">String to be searched</param>
        /// <param name="currWs">Worksheet in which the string has to be searched</param>
        /// <param name="matchWhole">Match case</param>
        /// <returns>A list of strings containing the address of the cells where the string is found</returns>
        public static List<string> FindStringInExcel(string srchStr,
                                                            Microsoft.Office.Interop.Excel.Worksheet currWs,
                                                            bool matchWhole)
        {
            List<string> findResult = new List<string>();
            Microsoft.Office.Interop.Excel.Range searchResults, cell;
            var matchWholeSetting = matchWhole ? Microsoft.Office.Interop.Excel.XlLookAt.xlWhole : Microsoft.Office.Interop.Excel.XlLookAt.xlPart;

            bool isSheetHidden = false;
            // A hidden sheet has to be made visible and selected before Find can run on it; the
            // workbook is unprotected to allow the change.
            if (currWs.Visible != XlSheetVisibility.xlSheetVisible)
            {
                isSheetHidden = true;
                _WORKBOOK.Unprotect(_PROJECTCONFIG.SecurityCode);
                currWs.Visible = XlSheetVisibility.xlSheetVisible;
            }

            currWs.Select();
            // Starting after A1 and searching by columns, Find wraps around the sheet; the loop
            // stops when it returns to the first hit.
            searchResults = currWs.Cells.Find(srchStr, After: currWs.Cells[1, 1],
            LookIn: XlFindLookIn.xlFormulas, LookAt: matchWholeSetting,
            SearchOrder: XlSearchOrder.xlByColumns,
            SearchDirection: Microsoft.Office.Interop.Excel.XlSearchDirection.xlNext,
            MatchCase: true);

            if (searchResults != null)
            {
                string firstFound = searchResults.get_Address(true, true, XlReferenceStyle.xlA1, Type.Missing, Type.Missing);
                // Results use the form "Sheet!Col:Row", for example "Data!C:12", not a standard A1
                // address.
                findResult.Add(currWs.Name + "!" + searchResults.Column.Chr() + ":" + searchResults.Row);
                // Setting the order of searchResults.Column and searchResults.Row as searchResults.Row and searchResults.Column
                // will crash sometimes.
                searchResults = currWs.Cells.FindNext(After: searchResults);
                String nextAddr = searchResults.get_Address(true, true, XlReferenceStyle.xlA1, Type.Missing, Type.Missing);
                // FindNext cycles through matches indefinitely, so the first address is the only
                // stop condition.
                while (!nextAddr.Equals(firstFound))
                {
                    findResult.Add(currWs.Name + "!" + searchResults.Column.Chr() + ":" + searchResults.Row);
                    searchResults = currWs.Cells.FindNext(After: searchResults);
                    nextAddr = searchResults.get_Address(true, true, XlReferenceStyle.xlA1, Type.Missing, Type.Missing);
                }
            }

            // Any previously hidden sheet is restored as very hidden, even if it was only hidden
            // before, and the workbook is protected again.
            if (isSheetHidden)
            {
                currWs.Visible = XlSheetVisibility.xlSheetVeryHidden;
                _WORKBOOK.Protect(_PROJECTCONFIG.SecurityCode, true, false);
            }

            return findResult;
        }

        /// <summary>
        /// Copies one instance file to the directory chosen as target by the user
        /// </summary>
        public static void CopyInstanceFile()
        {
            // Any open validation windows are closed before the file dialog is shown.
            ZenvaNia.Package.ValidationWindow.CloseExistingWindows();

            // Creating an XML file
            string tempInstanceFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\iFile2Temp\";
            DirectoryInfo dir = new DirectoryInfo(tempInstanceFolder);
            GenerationDetails objGenDet = new GenerationDetails();
            // The instance is expected in %AppData%\iFile2Temp under the schema file name with an
            // .xml extension.
            string instanceFilePath = dir.FullName + @"\" + Path.GetFileNameWithoutExtension(objGenDet.SchemaFileName) + ".xml";

            SaveFileDialog objSaveFileDialog = new SaveFileDialog();
            objSaveFileDialog.Filter = "XML(*.xml)|*.xml";
            objSaveFileDialog.FileName = GenerateInstanceFileName("xml"); // Default File Name
            DialogResult objDialogResult = objSaveFileDialog.ShowDialog();
            if (objDialogResult == DialogResult.OK)
            {
                if (objSaveFileDialog.FileName != string.Empty)
                {
                    if (Path.GetExtension(objSaveFileDialog.FileName).ToLower() != ".xml")
                    {
                        objSaveFileDialog.FileName = objSaveFileDialog.FileName + ".xml";
                    }
                }
                try
                {
                    // A missing or empty setting converts to false, so encryption only runs when
                    // explicitly enabled.
                    if (Convert.ToBoolean(ConfigurationManager.AppSettings["EnableInstanceEncryption"]))
                    {
                        string filePath = dir.FullName + @"\" + Path.GetFileNameWithoutExtension(objGenDet.SchemaFileName) + ".xml";
                        byte[] TxtReader = System.IO.File.ReadAllBytes(filePath);
                        string key = System.Configuration.ConfigurationManager.AppSettings["InstanceGenerationKey"];
                        // The stored key is itself decrypted before it is used to encrypt the
                        // instance bytes.
                        string strDecrypted = EncryptDecrypt.Decrypt(key);
                        byte[] Writer = EncryptDecrypt.Encrypt(TxtReader, strDecrypted);
                        System.IO.File.WriteAllBytes(objSaveFileDialog.FileName, Writer);
                    }
                    else
                    {
                        using (TextReader sr = new StreamReader(instanceFilePath))
                        {
                            string lines = sr.ReadToEnd();
                            // The references "&#x160;" and "&#xA0;" are rewritten in decimal first,
                            // because the next line would otherwise turn "&#x160;" into "&#160;"
                            // and change its meaning.
                            lines = lines.Replace("&#x160;", "&#352;");
                            lines = lines.Replace("&#xA0;", "&#160;");
                            // Every remaining hexadecimal reference prefix becomes a decimal one
                            // without converting its digits, so a hex reference such as "&#xA9;"
                            // ends up as "&#A9;".
                            lines = lines.Replace("&#x", "&#");
                            sr.Close();
                            using (TextWriter tw = new StreamWriter(objSaveFileDialog.FileName))
                            {
                                tw.Write(lines);
                                tw.Close();
                            }
                        }
                    }

                    MessageBox.Show("XBRL Instance saved successfully",
                          "BRADENO iFile", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                catch (Exception)
                {
                    MessageBox.Show("Failed to save Generated XBRL Instance",
                          "BRADENO iFile", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                finally
                {
                    // The temp folder is emptied and recreated whether the save succeeded or
                    // failed, so the instance can only be saved once per generation.
                    System.IO.Directory.Delete(dir.FullName, true);
                    System.IO.Directory.CreateDirectory(dir.FullName);
                }
            }
            else
            {
                MessageBox.Show("Generation of XBRL Instance has been cancelled by the user",
                        "BRADENO iFile", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }


        /// <summary>
        /// Performs validation selection for formatting
        /// </summary>
        /// <param name="wsName">Worksheet name on which operation is to be performed</param>
        /// <param name="plc">Placeholder on which operation is to be performed</param>
        /// <param name="lyt">Layout On which opertion is to be performed</param>
        /// <param name="plcIdentifier">Placeholder Required for the operation </param>
        /// <returns>true if the selection is valid else false</returns>
        public static bool LayoutAndTableValidations(string wsName, ref Placeholder plc, ref LayoutDetails lyt, string plcIdentifier)
        {
            // Reverse lookup from a PlaceholderIdentifier constant value to its field name, used
            // only for the error message.
            FieldInfo[] fields = typeof(PlaceholderIdentifier).GetFields();
            string actualPlcIdent = "";
            foreach (FieldInfo field in fields)
            {
                if ((string)field.GetValue(null) == plcIdentifier) actualPlcIdent = field.Name;
            }

            // Checks run in order and stop at the first failure, each showing its own message.
            if (wsName == _PROJECTCONFIG.StartupSheet)
            {
                MessageBox.Show("Please select a valid iFile Sheet", "BRADENO iFile");
                return false;
            }
            // Fills plc and lyt for the active cell; later checks read plc, so this must run
            // before the identifier comparison.
            if (!RightClickPopup.CheckPlaceholderLayoutForActiveCell(ref plc, ref lyt))
            {
                MessageBox.Show("Please select a valid Cell", "BRADENO iFile");
                return false;
            }
            if (TaxonomyManaging._DTS == null)
            {
                MessageBox.Show("Please load a Taxonomy", "BRADENO iFile");
                return false;
            }
            if (plc.PlaceholderId != plcIdentifier)
            {
                MessageBox.Show("Please select a valid " + "'" + actualPlcIdent + "'" + " Cell", "BRADENO iFile");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Checks for layout availability
        /// </summary>
        /// <param name="ws">Worksheet Object on which the layout check is to be performed</param>
        /// <param name="actRange">Range Object on which the layout check is to be performed</param>
        /// <param name="lytDet">Layout Details Object of the selected layout</param>
        /// <returns></returns>
        public static bool CheckLayout(ref Microsoft.Office.Interop.Excel.Worksheet ws, ref Microsoft.Office.Interop.Excel.Range actRange, ref LayoutDetails lytDet)
        {
            // Ignores the values passed in and replaces ws and actRange with the active sheet and
            // cell.
            ws = _WORKBOOK.Application.ActiveSheet as Worksheet;
            actRange = ws.Application.ActiveCell;
            LayoutEditorBL lytBL = new LayoutEditorBL();

            if (!SheetEditorBL.IsiFileSheet(ws.Name))
            {
                MessageBox.Show("Please select a valid iFile Sheet", "BRADENO iFile");
                return false;
            }
            List<LayoutDetails> lytLst = lytBL.GetLayoutDetailsFromSheet(ws.Name, true);
            if (lytLst == null || lytLst.Count == 0)
            {
                MessageBox.Show("Please select a valid iFile Layout.", "BRADENO iFile");
                return false;
            }
            string colLetter = actRange.Column.Chr();
            // Layout lookup uses the column letter and row of the active cell against the sheet's
            // layout list.
            lytDet = lytBL.GetLayoutForCell(actRange.Column.Chr(), actRange.Row, ref lytLst);
            if (lytDet == null)
            {
                MessageBox.Show("Please select a valid Cell", "BRADENO iFile");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Checks whether the value of the given cell is one of the items of its list validation
        /// </summary>
        /// <param name="range">Cell to be checked</param>
        /// <returns>false if the value is not in the validation list, else true</returns>
        public static bool CheckValidationDataValue(Microsoft.Office.Interop.Excel.Range range)
        {
            try
            {
                // Reading Validation.Type throws when the cell has no validation; the catch then
                // treats the value as valid.
                int cType = range.Validation.Type;
                object txtValue = range.Value2;
                // Empty cells always pass.
                if (txtValue == null) return true;
                string txtValueStr = txtValue.ToString();
                if (cType == (int)XlDVType.xlValidateList)
                //selected cell has a list validation.
                {
                    //Getting the list value
                    string formula1 = range.Validation.Formula1;

                    List<string> Formula1List = new List<string>();
                    // A formula starting with "=" refers to a named list; otherwise it is an
                    // inline list split on ";" if present, else on ",".
                    if (formula1.StartsWith("="))
                    {
                        // if the lookup is based on a named list
                        Formula1List = iFile.Project.SetPlaceholders.GetListItems(formula1.Trim(new[] { '=' }));
                    }
                    else
                    {
                        // if the lookup is based on custom list
                        if (formula1.Contains(';')) Formula1List = formula1.Split(new[] { ';' }).ToList();
                        else Formula1List = formula1.Split(new[] { ',' }).ToList();
                    }
                    // Comparison is exact and case-sensitive, with no trimming of list items.
                    return Formula1List.Contains(txtValueStr);
                }
                return true;
            }
            catch { return true; }
        }

        /// <summary>
        /// Returns true if the project is corporategovernanceproject
        /// </summary>
        public static bool IsCorporateGovernanceReport()
        {
            if (_PROJECTCONFIG.PackageName == "UAE-CORGOV") return true;
            else return false;
        }

        /// <summary>
        /// Returns a xml supported string from a string containing special xml characters
        /// </summary>
        /// <param name="str">String for which xml supported string is required</param>
        /// <returns>xml supported string</returns>
        public static string XmlEncode(string str)
        {
            XmlDocument doc = new XmlDocument();
            // Creating a text node and reading its OuterXml escapes &, < and > the way XML text
            // requires.
            return doc.CreateTextNode(str).OuterXml;
        }

        /// <summary>
        /// Gets the name of the named range corresponding to the selected cell
        /// </summary>
        /// <param name="ws">Worksheet containing the selected cell</param>
        /// <param name="rng">Range corresponding the selected cell</param>
        /// <returns>String corresponding the name of the named range corresponding to the selected cell</returns>
        public static string GetRangeName(ref Worksheet ws, ref Microsoft.Office.Interop.Excel.Range rng)
        {
            foreach (Microsoft.Office.Interop.Excel.Name nm in ws.Names)
            {
                if (nm == null) continue;
                try
                {
                    Microsoft.Office.Interop.Excel.Range r = nm.RefersToRange;
                    // Only the top-left cell of each name is compared, so a multi-cell name
                    // matches when rng is its first cell.
                    if (r.Row == rng.Row && r.Column == rng.Column)
                    {
                        // Sheet-scoped names come back as "Sheet!Name"; only the part after "!" is
                        // returned.
                        return nm.Name.Split('!')[1];
                    }
                }
                catch { }
            }
            // An empty string means no name starts at that cell.
            return "";
        }

        /// <summary>
        /// Gets the short form of the reporting frequency
        /// </summary>
        /// <returns>Abbreviated form of the reporting frequency of the current project</returns>
        public static string GetReportingFrequencyAbbreviation()
        {
            string reportingFrequency = string.Empty;
            iFile.Project.FormA.StartUpMetaData stDet = new iFile.Project.FormA.StartUpMetaData();
            stDet.ReadStartUpDetails();
            // Spaces are removed, so "Half Yearly" becomes "HalfYearly".
            reportingFrequency = stDet.ReportingFrequency.Replace(" ", string.Empty);
            return reportingFrequency;
        }


        /// <summary>
        /// Generates the insatance file name for the current project
        /// </summary>
        /// <param name="extn">extension of the instance file required</param>
        /// <returns>Name of the instance file</returns>
        public static string GenerateInstanceFileName(string extn)
        {
            string format1 = "yyyy-MM-dd";

            string IndustryCode = GetPlaceholderValue.GetIdentifier();
            DateTime endDate = GetPlaceholderValue.GlobalCurrentEndDate();
            iFile.Project.FormA.StartUpMetaData stDet = new iFile.Project.FormA.StartUpMetaData();
            stDet.ReadStartUpDetails();
            DateTime currentEndDate = iFile.Project.GetPlaceholderValue.GlobalCurrentEndDate();

            string instanceFileName = string.Empty;

            // With no current end date set, today's date is used instead; for example
            // "RET_INST_2024-03-31.zip".
            if (currentEndDate == DateTime.MinValue)
            {
                instanceFileName = stDet.Returncode + "_" + stDet.Institutioncode + "_" + DateTime.Now.ToString(format1) + "." + extn;
            }
            else
            {
                instanceFileName = stDet.Returncode + "_" + stDet.Institutioncode + "_" + currentEndDate.ToString(format1) + "." + extn;
            }


            return instanceFileName;
        }

        /// <summary>
        /// Garbage collection mechanism for iFile
        /// </summary>
        public static void GcCollect()
        {

            //Adding some pressure to the Garbage Collector..
            GC.AddMemoryPressure(200 * 1024 * 1024);

            // Forcing garbage collection by calling the collector
            // wait two times to clean staff from PreFinilizations
            GC.Collect();
            // Waiting for finalizers between collections lets objects freed by finalizers, such as
            // COM wrappers, be reclaimed by the next pass.
            GC.WaitForPendingFinalizers();
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();
            GC.WaitForFullGCComplete(-1);
            GC.Collect();
        }

        /// <summary>
        /// Loads the optimized performance settings
        /// </summary>
        public static void LoadOptimizedSettings()
        {
            // Must be paired with RestoreSettings; skipping it leaves Excel with events and screen
            // updating off.
            _WORKBOOK.Application.ScreenUpdating = false;
            _WORKBOOK.Application.DisplayStatusBar = false;
            _WORKBOOK.Application.EnableEvents = false;
        }

        /// <summary>
        /// Restores the Optimized Performance Settings
        /// </summary>
        public static void RestoreSettings()
        {
            _WORKBOOK.Application.ScreenUpdating = true;
            _WORKBOOK.Application.DisplayStatusBar = true;
            _WORKBOOK.Application.EnableEvents = true;
        }

        /// <summary>
        /// Validates the project configuration to check if the project can open IF in Package mode
        /// </summary>
        /// <returns>True if the project configuration is suitable for packge mode else false</returns>
        public static bool ProjectConfigValidation()
        {
            // Each missing value first prompts the user; the checks below run again because the
            // dialogs may be closed without supplying it.
            if (CommonData._PROJECTCONFIG.SecurityCode == "")
            {
                iFile.Project.UpdatePassword obj1 = new iFile.Project.UpdatePassword();
                obj1.ShowDialog();

            }
            if (CommonData._PROJECTCONFIG.PackageName == "")
            {
                iFile.Project.UpdatePackageName obj1 = new iFile.Project.UpdatePackageName();
                obj1.ShowDialog();

            }
            if (CommonData._PROJECTCONFIG.SecurityCode == "")
            {
                MessageBox.Show(LngLbl.Get("Please provide a excel password to lock the sheets in order to open excel in package(data-entry) mode"));
                return false;
            }
            if (CommonData._PROJECTCONFIG.PackageName == "")
            {
                MessageBox.Show(LngLbl.Get("Please provide a Package-Name in order to open excel in package(data-entry) mode"));
                return false;
            }
            return true;
        }

        /// <summary>
        /// Saves the generated instance document as a zip folder
        /// </summary>
        public static void SaveInstanceDocument()
        {
            string tempInstanceFolder = iFile.Package.InsGen.TempFolderPath.GetTempInstanceFolderPath();
            DirectoryInfo dir = new DirectoryInfo(tempInstanceFolder);
            GenerationDetails objGenDet = new GenerationDetails();
            string instanceFilePath = dir.FullName + Path.GetFileNameWithoutExtension(objGenDet.SchemaFileName) + ".xml";
            
            try
            {
                //Clearing the temp directory of files that are not in the final file list
                if (iFile.Package.InsGen.GenerateInstance.lstFinalFile != null)
                {
                    string[] files = Directory.GetFiles(dir.FullName);

                    foreach (string s in files)
                    {
                        string file = Path.GetFileName(s);
                        if (!iFile.Package.InsGen.GenerateInstance.lstFinalFile.Contains(file))
                        {
                            if (File.Exists(dir.FullName + @"\" + file))
                            {
                                File.Delete(dir.FullName + @"\" + file);
                            }
                        }
                    }
                    iFile.Package.InsGen.GenerateInstance.lstFinalFile = null;
                }

            }
            catch { }

            //to replace the absolute path mentioned in the instance file to relative path
            string srcValue = File.ReadAllText(instanceFilePath);
            // The absolute taxonomy path in the instance's schema reference is rewritten as
            // relative to TaxonomyBaseDir, with forward slashes.
            string taxonomyPath = TaxonomyManaging._DTS.EntryPath;
            string replaceValue = TaxonomyManaging._DTS.EntryPath;
            string xlink = "xlink:href=\"" + taxonomyPath + "\"";

            string basTax = iFileConstants.TaxonomyBaseDir;

            replaceValue = replaceValue.Replace(basTax, string.Empty);
            // For example "C:\Base\tax\entry.xsd" with base "C:\Base" becomes "tax/entry.xsd".
            replaceValue = replaceValue.TrimStart(@"\".ToCharArray());
            replaceValue = replaceValue.Replace("\\", "/");
            string xlinkReplace = "xlink:href=\"" + replaceValue + "\"";
            srcValue = srcValue.Replace(xlink, xlinkReplace);

            File.WriteAllText(instanceFilePath, srcValue);


            SaveFileDialog objSaveFileDialog = new SaveFileDialog();
            objSaveFileDialog.Title = "Save XBRL document";
            try
            {
                // Brings the dialog to the front so it is not hidden behind the Excel window.
                iFile.iFileCore.Classes.BringExcelToFront.BringWindowToFront(objSaveFileDialog.Title);
            }
            catch { }
            objSaveFileDialog.Filter = "Zip folder(*.zip)|*.zip";
            objSaveFileDialog.FileName = GenerateInstanceFileName("zip"); // Default File Name
            DialogResult objDialogResult = objSaveFileDialog.ShowDialog();
            if (objDialogResult == DialogResult.OK)
            {
                if (objSaveFileDialog.FileName != string.Empty)
                // If the user has specified the file name otherwise assigning default name.       
                {
                    try
                    {
                        if (Path.GetExtension(objSaveFileDialog.FileName).ToLower() != ".zip")
                        {
                            objSaveFileDialog.FileName = objSaveFileDialog.FileName + ".zip";
                        }
                        string saveFolder = Path.GetDirectoryName(objSaveFileDialog.FileName);
                        string zipFileName = Path.GetFileName(objSaveFileDialog.FileName);

                        try
                        {
                            // Runs of spaces in the chosen file name become single underscores, so
                            // "my return.zip" is saved as "my_return.zip".
                            string[] words = zipFileName.Split(new string[] { " " }, StringSplitOptions.RemoveEmptyEntries);
                            if (words != null && words.Length > 0)
                            {
                                zipFileName = string.Empty;
                                foreach (string word in words)
                                {
                                    zipFileName = zipFileName + word + "_";
                                }
                                zipFileName = zipFileName.TrimEnd(new[] { '_' });
                            }
                        }
                        catch { }

                        // The archive holds the temp instance folder and everything left in it.
                        PackageZipFiles(dir.FullName, saveFolder + @"\" + zipFileName);


                        MessageBox.Show("XBRL Instance saved successfully",
                            "BRADENO iFile", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                    catch
                    {
                        MessageBox.Show("Failed to save Generated XBRL Instance",
                              "BRADENO iFile", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    finally
                    {

                    }
                }
            }
            else
            {
                MessageBox.Show("Generation of XBRL Instance has been cancelled by the user",
                        "BRADENO iFile", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }



        /// <summary>
        /// Sets an array of values to a range of excel cells
        /// </summary>
        /// <param name="range">Range of cells where the values are to be set</param>
        /// <param name="arr">Array containing the values to be set to cells</param>
        /// <param name="isRngHor">Is Horizontal</param>
        public static void SetAllValues(Microsoft.Office.Interop.Excel.Range range, Array arr, bool isRngHor)
        {
            // A single-row range is filled across columns; any other shape is filled down its
            // first column only.
            if (range.Rows.Count == 1)
            {
                // The loop stops before the upper bound, so for a 1-based array the last item is
                // not written.
                for (int i = 0; i < arr.GetUpperBound(1); i++)
                {
                    Microsoft.Office.Interop.Excel.Range cell = range.get_Range((i + 1).Chr() + "1");
                    // Locked cells are skipped so protected formulas and labels keep their values.
                    if (!(bool)cell.Locked)
                    {
                        cell.Value2 = arr.GetValue(1, (i + 1));

                    }
                }
            }
            else
            {
                for (int i = 0; i < arr.GetUpperBound(0); i++)
                {
                    
                    Microsoft.Office.Interop.Excel.Range cell = range.get_Range("A" + (i + 1));
                    if (!(bool)cell.Locked)
                    {                        
                        cell.Value2 = arr.GetValue((i + 1), 1);
                    }
                }
            }
        }

        /// <summary>
        /// Reads all the values from a given cell range into an array
        /// </summary>
        /// <param name="range">Cell range from which the values are required</param>
        /// <returns>Array of values from the given range</returns>
        public static Array ReadAllValues(Microsoft.Office.Interop.Excel.Range range)
        {
            Array arr = null;
            try
            {
                // A single cell's Value2 is a scalar, not an array, so it is wrapped in a 1-based
                // 1x1 array to match the multi-cell shape.
                if (range.Columns.Count == 1 && range.Rows.Count == 1)
                {
                    arr = Array.CreateInstance(typeof(object), new[] { 1, 1 }, new[] { 1, 1 });
                    arr.SetValue(range.Value2, 1, 1);
                }
                else arr = (Array)range.Value;
            }
            catch (Exception ex)
            {
                // On failure a message is shown and null is returned.
                MessageBox.Show("Range Details" + range.Worksheet.Name + ", " + range.Column + range.Row + Environment.NewLine + ex.ToString());
            }
            return arr;
        }

        /// <summary>
        /// Gets the list of all the values which the given range.
        /// </summary>
        /// <param name="range">Excel Range from which the values are to be fetched</param>
        /// <param name="isRngHor">Is Horizontal</param>
        /// <returns>List of all the values which the given range.</returns>
        public static List<string> GetListValues(Microsoft.Office.Interop.Excel.Range range, bool isRngHor = false)
        {
            Array arr = ReadAllValues(range);
            List<string> strValueList = new List<string>();


            try
            {
                // Uses the total element count, so the range must be a single row or column; other
                // shapes stop at the first out-of-range index, which is swallowed.
                for (int i = 1; i <= arr.Length; i++)
                {
                    Object value = null;
                    if (isRngHor)
                        value = arr.GetValue(1, i);
                    else
                        value = arr.GetValue(i, 1);

                    strValueList.Add(value == null ? string.Empty : value.ToString());

                }
            }
            catch { }
            return strValueList;
        }

        /// <summary>
        /// Gets the list of all the values which the given range.
        /// </summary>
        /// <param name="range">Excel Range from which the values are to be fetched</param>
        /// <param name="isRngHor">Is Horizontal</param>
        /// <returns>List of all the values which the given range.</returns>
        public static List<string> GetMergedListValues(Microsoft.Office.Interop.Excel.Range range, bool isRngHor = false)
        {
            Array arr = ReadAllValues(range);
            List<string> strValueList = new List<string>();


            try
            {
                string strText = string.Empty;
                // Empty cells repeat the last non-empty value, so merged cells report their text
                // for every row or column they span.
                for (int i = 1; i <= arr.Length; i++)
                {
                    Object value = null;
                    if (isRngHor)
                        value= arr.GetValue(1, i);
                    else                        
                        value= arr.GetValue(i, 1);

                    // Empty cells before the first value give empty strings.
                    if (value == null) strValueList.Add(strText);
                    else
                    {
                        strValueList.Add(value.ToString());
                        strText = value.ToString();
                    }

                }
            }
            catch { }
            return strValueList;
        }

        /// <summary>
        /// Method to update filing info
        /// </summary>
        public static void GetFilingInfo()
        {
            try
            {
                FilingInfo filingInfo = new FilingInfo();
                FilingInfoDetails = filingInfo.GetFilingInfoDetails();
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Method to update scoping value
        /// </summary>
        public static void GetScopingByXml()
        {
            try
            {
                ScopingXmlDetails = FilingInfoXmlDetails.GetFilingInfoXMLDetails();
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Checks if the given excel workbook is an iFile generated workbook.
        /// </summary>
        /// <param name="Wb">Excel Workbook to be checked.</param>
        /// <returns>True or False, Based on iFile generation status.</returns>
        internal static bool IsiFileWorkbook(Workbook Wb)
        {
            try
            {
                // A workbook counts as an iFile workbook only when MainSheet exists and its GUID
                // cell holds the expected value; anything else returns false.
                if (Wb != null)
                {
                    var wSheet = Wb.Sheets[iFileConstants.iFileDataSheets.Mainsheet] as Worksheet;
                    string currGuid = wSheet.get_Range(iFileConstants.GuidCell).Value2.ToNullString();
                    if (currGuid == iFileConstants.GuildValue) return true;
                }
            }
            catch { }
            return false;
        }

        /// <summary>
        //Method to Get address of current active cell.
        /// </summary>
        public static void SetCellAddress()
        {
            try
            {
                string wsName = (_WORKBOOK.ActiveSheet as Worksheet).Name;
                string colName = _WORKBOOK.Application.ActiveCell.Column.Chr();
                string rowNum = _WORKBOOK.Application.ActiveCell.Row.ToString();
                // Stored as "Sheet~ColRow", for example "Data~C12", so GetCellAddress can split on
                // "~".
                CellReferanceAdd = wsName + "~" + colName + rowNum;

            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Method to locate specified cell address.
        /// </summary>
        public static void GetCellAddress()
        {
            try
            {
                // The sheet name must not contain "~", or the split takes the wrong parts.
                string[] arrCell = CellReferanceAdd.Split('~');
                (_WORKBOOK.Sheets[arrCell[0]] as Worksheet).Activate();
                (_WORKBOOK.Sheets[arrCell[0]] as Worksheet).get_Range(arrCell[1]).Select();
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Method to check if the Primary Element is a textblock type
        /// </summary>
        /// <param name="priTagStr"></param>
        /// <returns></returns>
        public static bool IsTextblockType(string priTagStr)
        {
            PrimaryElement priEle = null;
            if (priTagStr != null)
            {
                priEle = new PrimaryElement();
                priEle.SetElHrfLabRol(priTagStr);
            }
            if (priEle != null)
            {
                TaxonomyManaging tltOpr = new TaxonomyManaging();
                XsdElement elem = tltOpr.GetElementDetailByHref(priEle.ElHref);
                string typeValue = elem.Type;
                SimpleRestriction objComplx = null;
                if (typeValue != null)
                {

                    if (!XbrlType.IsKnownXbrlType(typeValue))
                    {
                        // A prefixed type such as "a:b:type" is split into the last part as the
                        // local name and the rest as the namespace; the lookup may rewrite
                        // typeValue to its resolved base type.
                        string[] TypeArr = typeValue.Split(':');
                        string typ = TypeArr[TypeArr.Length - 1];
                        String ns = "";
                        for (int j = 0; j < TypeArr.Length - 1; j++)
                        {
                            if (j == 0)
                                ns = TypeArr[j];
                            else
                                ns = ns + ":" + TypeArr[j];
                        }
                        objComplx = XbrlType.GetSimpleRestrictionForType(typ, ns, ref typeValue);
                    }
                }
                // Only these three text-block and XML node types count as text blocks.
                if (typeValue == "http://www.xbrl.org/dtr/type/non-numeric:textBlockItemType" || typeValue == "http://www.xbrl.org/dtr/type/non-numeric:xmlNodesItemType" || typeValue == "http://www.xbrl.org/dtr/type/non-numeric:xmlItemType")
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Method to set custom sheets
        /// </summary>
        public static void GetCustomSheet()
        {
            CustomSheets cSheet = new CustomSheets();
            listCustomSheetDetails = cSheet.GetCustomSheetDetails().listSh;
        }

        /// <summary>
        /// Clears the text present in the cell. 
        /// If Primary element present in the cell, it will clear the text for the cell.
        /// If Primary element not present, it will clear the text of the cell without clearing the placeholder
        /// </summary>
        /// <param name="wSheet">Worksheet as object</param>
        /// <param name="actRow">Active row number</param>
        /// <param name="actCol">Active colum name</param>
        /// <param name="lytDet">Layout details object</param>
        public static void ClearCellText(Microsoft.Office.Interop.Excel.Worksheet wSheet, int actRow, string actCol, LayoutDetails lytDet)
        {
            Placeholder plc = null;
            PrimaryElement prel = GetPlaceholderValue.GetPrimaryElementForCell(actCol, actRow, ref wSheet, ref lytDet, plc);

            CheckPrimaryElement objCheckPrimaryEle = new CheckPrimaryElement();
            TaxonomyManaging taxFunc = new TaxonomyManaging();

            Microsoft.Office.Interop.Excel.Range cell = wSheet.Application.ActiveCell as Microsoft.Office.Interop.Excel.Range;
            string cellValue = cell.Value2.ToNullString();

            // Only cells mapped to a primary element are cleared; the sheet is unlocked around the
            // change.
            if (prel != null)
            {
                Startup objStartup = new Startup();
                objStartup.UnlockAllSheets(wSheet.Name);
                // Date cells are cleared directly without touching their comment.
                if (CommentData.HasDateComment(ref cell))
                {
                    cell.Value2 = null;
                }
                else if (CheckPrimaryElement.IsCurrentCellTextDropDown(actCol, actRow, ref wSheet))
                {

                    // For drop-down cells on a dynamic-dimension sheet, the matching member is
                    // also removed from the domain list kept in the left domain column.
                    SheetCustomization custSheetListTyp = listCustomSheetDetails.Find(p => p.Type == "DynamicDim");
                    CustomSheetDetails custSheetTyp = custSheetListTyp.listSheetRange.Find(p => p.SheetName == wSheet.Name && p.LayoutName == lytDet.LayoutName &&
                                p.PrimaryElement == prel.ElHref.Split('#')[1]);
                    if (custSheetTyp != null)
                    {
                        List<DomainElement> lstDom = new List<DomainElement>();
                        string leftCell = wSheet.get_Range(lytDet.GetLeftDomainCol() + actRow).Value2.ToNullString();
                        string dmnHref = taxFunc.GetHrefById(custSheetTyp.DimensionAxis);
                        if (leftCell != null && leftCell != string.Empty) lstDom = DomainElement.GetDomainList(leftCell);

                        List<DefinitionArc> lstDimDom = new List<DefinitionArc>();
                        taxFunc.GetAllDomainsForDimension(dmnHref, ref lstDimDom);
                        //lstDimDom contains all members                            
                        Placeholder typhplc = null;

                        List<Placeholder> typhplclst = lytDet.GetPlaceholderInRegion("#DYNDOM#", PlaceholderType.Left);
                        // The domain cleanup only runs when exactly one dynamic domain placeholder
                        // exists; otherwise the cell is still cleared and the sheet locked again.
                        if (typhplclst != null && typhplclst.Count == 1) typhplc = typhplclst[0];

                        string strDom = string.Empty;
                        bool isFound = false;
                        string hrfvalue = string.Empty;

                        if (lstDimDom != null && lstDimDom.Count > 0)
                        {
                            foreach (DefinitionArc defArc in lstDimDom)
                            {
                                if (defArc.Children != null && defArc.Children.Count > 0)
                                {
                                    foreach (DefinitionArc domArc in defArc.Children)
                                    {
                                        string memberVal = domArc.DisplayLabel;
                                        strDom = memberVal;
                                        memberVal = memberVal.Replace("[member]", string.Empty);
                                        memberVal = memberVal.TrimEnd();
                                        // Member labels are matched case-insensitively after
                                        // removing "[member]" and trailing spaces.
                                        if (memberVal.ToLower() == cellValue.ToLower())
                                        {
                                            hrfvalue = domArc.ToHref;

                                            isFound = true;
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                        if (isFound && typhplc != null)
                        {
                            foreach (DomainElement ele in lstDom)
                            {
                                if (ele.DimHref == dmnHref && ele.DomHref == hrfvalue)
                                {
                                    lstDom.Remove(ele);
                                    break;
                                }
                            }
                            string leftcelltext = DomainElement.GetDomainString(lstDom);
                            wSheet.get_Range(typhplc.StartCol + actRow).Value2 = null;
                            wSheet.get_Range(lytDet.GetLeftDomainCol() + actRow).Value2 = leftcelltext;
                        }
                    }
                    // When the cleared column is the parent of the greyed-out cells, each child
                    // cell in the row is reformatted.
                    DataValidations.Cell cells = CommonData.gryoutcelllist.Where(f => f.IsChild == false).FirstOrDefault();
                    if (cells.col == actCol)
                    {
                        foreach (DataValidations.Cell c in CommonData.gryoutcelllist.Where(f => f.IsChild == true).ToList())
                        {
                            DataValidations.fomatcell(actRow, c.col, wSheet, false, lytDet);
                        }
                    }
                    cell.Value2 = null;
                }
                else if (CheckPrimaryElement.IsCurrentCellTextBlock(actCol, actRow, ref wSheet) && IsTextblockType(prel.ElHref))
                {
                    MessageBox.Show("Please use Delete Textblock option to clear text",
                               "BRADENO iFile", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                    return;
                }
                else
                {
                    cell.Value2 = null;
                }


                objStartup.LockAllSheets(wSheet.Name);
            }
            else
            {
                MessageBox.Show("No primary element present on current cell",
                                 "BRADENO iFile", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }


        /// <summary>
        /// Fetchs the VersionName from the specified template`s config file
        /// </summary>
        /// <param name="filePath">The template path</param>
        /// <returns></returns>
        public static string getFormVersion(string filePath)
        {
            string formVersion = string.Empty;
            XmlDocument xmlDoc = new XmlDocument();
            // Clearing the resolver keeps external DTDs and entities from being fetched while
            // loading.
            xmlDoc.XmlResolver = null;
            xmlDoc.Load(filePath);
            XmlNode appSettings = xmlDoc.SelectSingleNode("/configuration/appSettings");
            foreach (XmlNode node in appSettings.ChildNodes)
            {
                // Relies on attribute order: the first attribute is the key and the second its
                // value.
                if (node.Attributes[0].Value == "Version")
                {
                    formVersion = node.Attributes[1].Value;
                }
            }
            return formVersion;
        }


        /// <summary>
        /// Get top and left labels for the respective current cell address if string passed is empty
        /// </summary>
        /// <param name="lyt"></param>
        /// <param name="wSheet"></param>
        /// <param name="lstLeftCustomStr"></param>
        /// <param name="lstTopCustomStr"></param>
        public static void GetTopLeftLabelForCell(LayoutDetails lyt, Worksheet wSheet, ref List<string> lstLeftCustomStr, ref List<string> lstTopCustomStr)
        {
            try
            {
                Range range = null;
                List<Placeholder> plclst = null;

                // Each custom placeholder column gives one list; values at the same row index are
                // joined with "~", for example "Bank~Retail".
                plclst = lyt.GetPlaceholderInRegion("#CustPlc#", PlaceholderType.Left);
                if (plclst != null && plclst.Count > 0)
                {
                    List<List<string>> lstOfList = new List<List<string>>();
                    int lstCount = 0;
                    foreach (Placeholder plc in plclst)
                    {
                        Placeholder leftPlc = plc;

                        range = wSheet.get_Range(leftPlc.StartCol + lyt.TablePlaceholder.StartRow, leftPlc.StartCol + lyt.TablePlaceholder.EndRow);
                        List<string> lstStr = GetMergedListValues(range, false);
                        lstOfList.Add(lstStr);
                        // All lists are assumed the same length; the last one sets the row count.
                        lstCount = lstStr.Count;
                    }
                    for (int i = 0; i < lstCount; i++)
                    {
                        string jnStr = string.Empty;
                        for (int j = 0; j < lstOfList.Count; j++)
                        {
                            if (j == 0) jnStr = jnStr + lstOfList[j][i];
                            else jnStr = jnStr + "~" + lstOfList[j][i];
                        }
                        // Line breaks from wrapped cell text are removed so labels compare as
                        // single lines.
                        jnStr = jnStr.Replace("\n", string.Empty);
                        lstLeftCustomStr.Add(jnStr);
                    }
                }

                plclst = null;
                // Top labels are built the same way, reading across the table columns on each
                // placeholder row.
                plclst = lyt.GetPlaceholderInRegion("#CustPlc#", PlaceholderType.Top);
                if (plclst != null && plclst.Count > 0)
                {
                    List<List<string>> lstOfList = new List<List<string>>();
                    int lstCount = 0;
                    foreach (Placeholder plc in plclst)
                    {
                        Placeholder leftPlc = plc;

                        range = wSheet.get_Range(lyt.TablePlaceholder.StartCol + leftPlc.StartRow, lyt.TablePlaceholder.EndCol + leftPlc.StartRow);
                        List<string> lstStr = GetMergedListValues(range, true);
                        lstOfList.Add(lstStr);
                        lstCount = lstStr.Count;
                    }
                    for (int i = 0; i < lstCount; i++)
                    {
                        string jnStr = string.Empty;
                        for (int j = 0; j < lstOfList.Count; j++)
                        {
                            if (j == 0) jnStr = jnStr + lstOfList[j][i];
                            else jnStr = jnStr + "~" + lstOfList[j][i];
                        }
                        jnStr = jnStr.Replace("\n", string.Empty);
                        lstTopCustomStr.Add(jnStr);
                    }
                }

            }
            catch { }
        }

        /// <summary>
        /// Returns the version from the taxonomy package file, or an empty string when the file is
        /// missing or unreadable.
        /// </summary>
        public static string GetTaxonomyPackage()
        {
            string taxtVersion = string.Empty;
            try
            {
                string pkgPath = Path.Combine(iFileConstants.StrTaxnomypath, ".taxonomyPackage.xml");
                if (File.Exists(pkgPath))
                {
                    XDocument xd = XDocument.Load(pkgPath);
                    foreach (var xele in xd.Elements())
                    {
                        if (xele.Name.LocalName == "taxonomyPackage")
                        {
                            foreach (var childele in xele.Elements())
                            {
                                if (childele.Name.LocalName == "version")
                                {
                                    taxtVersion = childele.Value;
                                    // Only the first version element is used.
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            catch { }
            return taxtVersion;
        }

    }
}
