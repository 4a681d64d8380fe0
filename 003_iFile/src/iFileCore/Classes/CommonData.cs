/*
 * CommonData holds static state shared across the add-in: the workbook, configuration objects,
 * element lists, report-year flags and Excel display settings. It also provides helpers used
 * throughout. GetPath, GetXml and SetXml each read FolderSettings.xml and find a Path element by
 * key. Its IsFile attribute decides whether the target is a file resolved against
 * FolderSettingsPath or a MainSheet cell holding XML text. ReadAllValues, GetListValues and
 * SetAllValues move data between Excel ranges and 1-based two-dimensional arrays.
 * FolderSettingsPath, _WORKBOOK and _PROJECTCONFIG must be assigned before the helpers that read
 * them are called.
 */
using FilingInformation;
using iFile.iFileCustom.Classes;
using iFile.iFileCustom.Utility;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Security;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;
using Microsoft.Office.Interop.Excel;
using TaxonomyLoader;
using Window = Microsoft.Office.Interop.Excel.Window;
using ApplicationLog = iFile.iFileCustom.Utility.ApplicationLog;
using Constant = FilingInformation.Constant;

namespace iFile.iFileCore.Classes
{
    internal partial class CommonData
    {
        public static bool _DisplayFormulaBar;
        /// <summary>
        /// Concatenated directly with "FolderSettings.xml" by the settings helpers, so it must end
        /// with a directory separator, for example "C:\iFile\" giving
        /// "C:\iFile\FolderSettings.xml".
        /// </summary>
        public static string FolderSettingsPath;
        public static string iFileFolder;
        public static string excelTemplateFolder;
        /// <summary>
        /// SetXml writes MainSheet cells through this workbook, and FindStringInExcel unprotects
        /// and reprotects it, so it must be set before either runs.
        /// </summary>
        public static ThisWorkbook _WORKBOOK;
        /// <summary>
        /// Its SecurityCode is turned into a plain string to unprotect and reprotect the workbook
        /// when a hidden sheet is searched.
        /// </summary>
        public static ProjectConfig _PROJECTCONFIG;
        public static ApplicationConfig _APPCONFIG;
        /// <summary>
        /// Fields without initializers, like this one, stay null until assigned, so readers must
        /// allow for null. Fields with initializers start as empty collections.
        /// </summary>
        public static List<string> _LOCKEDSHEETNAMES;
        public static List<NoAttributes> _NOATTRIBUTES;
        public static List<string> _MANDATORYELEMENT;
        public static List<ShowHideCell> _DIMENSIONAL_MANDATORYELEMENT = new List<ShowHideCell>();
        public static List<string> _GUIDANCENOTESELEMENT = new List<string>();
        public static List<Instructions> ElementInstruction = new List<Instructions>();
        public static bool _ISDRAGDROP;
        public static string InstancePathForExtension;
        public static List<string> _BALANCESHEETS;
        public static List<string> _DeftLblColSheets;
        public static string ExtLinkName;
        public static TreeNode SelectedNodes;
        public static bool DoCalculation;
        public static bool DoSorting;
        public static string listitems;
        public string txtFilename;
        public static List<CustomFormulaSheet> _CustomFormulaSheet;
        public static List<string> _COUNTRYELEMENT;
        public static List<string> _CURRENCYELEMENT;
        public static Dictionary<string, string> _COUNTRY;
        public static List<Layout_FileDetails> layoutFileName = new List<Layout_FileDetails>();
        public static Dictionary<string, string> MappedElrParts;

        public static Dictionary<string, string> MappedRoleUriParts;
        public static Dictionary<string, string> MappedTitleParts;
        public static Dictionary<string, string> MappedTaxonomyVersion;
        public static List<string> lstHideElementValueInReport = new List<string>();
        public static List<string> ElementlstToImportOnBlockedCell = new List<string>();
        public static List<SheetAlternate> _ShtAlts;
        private static bool screenUpdate;
        private static bool StatusBarState;
        private static Microsoft.Office.Interop.Excel.XlCalculation calcState;
        private static bool eventsState;
        private static bool IsRestoreCall;
        private static bool _AutoRecoverSetting;
        private static Microsoft.Office.Interop.Excel.XlCommentDisplayMode _CommentSetting;
        public static bool _IsFullSetMinimum = false;
        public static List<LinkData> LINKDATA = new List<LinkData>();
        public static Links LinkElementData;
        public static Links FullViewLinkData;
        public static MinimumTagSheets SheetMinTag;
        public static bool ShowTrvwExpanded;
        public static bool _IsRestated = false;
        public static bool _IsPrevYearRestated = false;
        public static bool _IsPrevToPrevYearRestated = false;
        public static string _NatureofReport = "";
        public static bool _IsFirstyrIPO = false;
        public static string _IsPrevIPOState = "";
        public static string _Restated = "";
        public static string _PrevRestated = "";
        public static string _PrevNatureofReport = "";
        public static string _PreviousYear = "";
        public static string _CurrentYear = "";
        public static DateTime _OldStPrevToPrevYear;
        public static DateTime _OldEndPrevToPrevYear;
        public static string _PrevTaxonomyVersion;
        public static string _CurrTaxonomyVersion;
        public static bool ApplyLoadRestoreSettings = false;
        public static bool _IsExcelAsSourceDoc = false;
        public static bool _IsPromptOpen;
        public static string Guid;
        public static object valWindow;
        public static object newvalWindow;
        public static object AnnexturenewvalWindow;
        public static DataGridView dgView;
        public static Dictionary<string, bool> sheetsToChange = new Dictionary<string, bool>();
        public static List<string> _AdjSheetWidth;
        public static bool linksAlreadyReplaced;
        public static string FullSchemaFileName;
        public static List<string> ListFixSheets = new List<string>();
        public static List<string> _MandatoryList1;
        public static string _ToolLanguage;
        public static string _PrevToolLanguage;
        public static string _PackageName;
        public static string _AnnextureLastColumnm;
        public static int _AnnextureLastRowNo;
        public static string _AnnextureFirstColumnname;
        /// <summary>
        /// Holds a single tab character.
        /// </summary>
        public static string tabseprator = "\t";

        public static List<LanguageLabels> lstLangLabel = new List<LanguageLabels>();
        public static List<LanguageLabels> lstLangLabelAR2016 = new List<LanguageLabels>();

        public static List<LabelDescripttion> _LABELDESC = new List<LabelDescripttion>();

        /// <summary>
        /// Each entry is a text fragment, and most end with an opening parenthesis, so a match hits
        /// a call of that name rather than a longer name sharing its prefix.
        /// </summary>
        public static List<string> lstWarningFormula = new List<string>() { "PrimaryElement_Import(", "PrimaryElement_ImportReadOnly(", "PrimaryElement_WithAlternate(", "PrimaryElement_REF_WithAlternate(", "PrimaryElement(", "PrimaryElement_Read(", "PrimaryElement_BLOCKED(", "Other_PrimaryElement(", "CF_PrimaryElement(", "Reference(", "PrimaryElement_CalculationValue(", "PrimaryElement_Sum_Import(", "PrimaryElement_ && PrimaryElement_", "PrimaryElement_WithAlternate_BLOCKED(", "PrimaryElement_Sum_Import_Read(" };
        public static List<LayoutCellProperties> lytMandatoryList;
        public static List<GroupElement> _lstGroupElementLink = new List<GroupElement>();
        public static List<ElementLink> _lstElementLink = new List<ElementLink>();
        public static string Delimeter;
        public static string IgnoreCharacterDifference;
        public static bool IsImportInstance = false;
        public static List<CMSExcelFormula> lstCMSExcelFormula = new List<CMSExcelFormula>();
        public static List<string> LayoutHeaderTobeHide = new List<string>();
        public static List<NotAllHypercubeData> lstNotAll;
        public static List<AxisToExclude> _lstAxisToExclude = new List<AxisToExclude>();
        public static List<CustomRange> _lstCustomRange = new List<CustomRange>();

        #region "Common Methods"

        /// <summary>
        /// Get path of different folders of specified keys.
        /// </summary>
        /// <param name="key">Key is the folder name</param>
        /// <returns>Path is returned</returns>
        public static string GetPath(string key)
        {
            // Every failure is caught and turned into null, including a missing settings file, a
            // missing attribute or an unknown key. Callers must test for null rather than catch.
            try
            {
                XDocument settingsMap = XDocument.Load(CommonData.FolderSettingsPath + @"FolderSettings.xml");
                // The first Path element whose key matches wins, and later duplicates are never
                // reached.
                foreach (XElement _xelement in settingsMap.Root.Elements("Path"))
                {
                    if (_xelement.Attribute("key").Value == key)
                    {
                        // IsFile must parse as "true" or "false". Any other text makes
                        // Convert.ToBoolean throw, and the method returns null.
                        if (Convert.ToBoolean(_xelement.Attribute("IsFile").Value))
                        {
                            string path = _xelement.Attribute("value").Value;
                            // The [SchemaFile] placeholder becomes the loaded entry schema's name
                            // without extension. For example, "Xml\[SchemaFile]_map.xml" with
                            // entry path "D:\tax\abc.xsd" resolves to "Xml\abc_map.xml".
                            if (path.Contains("[SchemaFile]"))
                            {
                                // If reading the entry path throws, the exception is swallowed and
                                // the placeholder stays in the path literally.
                                try
                                {
                                    string schemaNamewithExtension = TaxonomyLoader.TaxonomyManaging._DTS.EntryPath;
                                    // An empty entry path skips extension stripping, so the
                                    // placeholder is replaced with an empty string.
                                    if (schemaNamewithExtension != string.Empty)
                                    {
                                        schemaNamewithExtension = System.IO.Path.GetFileNameWithoutExtension(schemaNamewithExtension);
                                    }
                                    path = path.Replace("[SchemaFile]", schemaNamewithExtension);
                                }
                                catch (Exception)
                                { }
                            }

                            // Path.Combine lets a rooted value replace FolderSettingsPath
                            // entirely. GetFullPath then resolves segments such as ".." into an
                            // absolute path.
                            string fileName = Path.Combine(CommonData.FolderSettingsPath, path);
                            return Path.GetFullPath(fileName);
                        }
                        else
                        {
                            // Non-file entries yield a sheet-qualified reference, so a value of
                            // "B5" returns "MainSheet!B5". The cell address is not checked here.
                            return "MainSheet!" + _xelement.Attribute("value").Value;
                        }
                    }
                }
                throw new Exception("Invalid Key");
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Sets DataStructure.XMLFolderPath to the patch folder plus the selected taxonomy file's
        /// name, even when the header list file turns out to be absent.
        /// </summary>
        public static void ReadLayoutHeaderTobeHideData()
        {
            string filename = Path.GetFileNameWithoutExtension(DataStructure.TaxonomySelectedFilePath);
            string prefixFile = Constant.PatchFolder + @"\" + filename;
            DataStructure.XMLFolderPath = prefixFile;
            // A missing list file leaves LayoutHeaderTobeHide unchanged. Nothing in this method
            // catches exceptions, so malformed XML or a missing Value attribute propagates to the
            // caller.
            if (!File.Exists(DataStructure.XMLFolderPath + @"\HeadertoHidelist.xml"))
                return;
            XDocument Header = XDocument.Load(DataStructure.XMLFolderPath + @"\HeadertoHidelist.xml");
            if (Header != null)
            {
                foreach (XElement _xelement in Header.Root.Elements("HeaderNameToHide"))
                {
                    // Items are appended without clearing the list first, so calling the method
                    // twice adds each header name twice.
                    LayoutHeaderTobeHide.Add(_xelement.Attribute("Value").Value);
                }
            }
        }

        /// <summary>
        /// Get complete XML file of specified key from settings map
        /// </summary>
        /// <param name="key">Key is the folder name</param>
        /// <returns>
        /// xDocument
        /// </returns>
        public static XDocument GetXml(string key)
        {
            // Uses the same key lookup as GetPath. An unknown key, an unreadable file, an empty
            // cell or unparsable text all return null.
            try
            {
                XDocument settingsMap = XDocument.Load(CommonData.FolderSettingsPath + @"FolderSettings.xml");
                foreach (XElement samplesPathElement in settingsMap.Root.Elements("Path"))
                {
                    if (samplesPathElement.Attribute("key").Value == key)
                    {
                        if (Convert.ToBoolean(samplesPathElement.Attribute("IsFile").Value))
                        {
                            // The path is resolved again through GetPath, which reloads the
                            // settings file. If that returns null, XDocument.Load throws and the
                            // outer catch returns null.
                            XDocument xDoc = XDocument.Load(GetPath(key));
                            return xDoc;
                        }
                        else
                        {
                            Worksheet wsMain = CommonUtilExcel.WorkbookSheet("MainSheet");
                            string cRef = samplesPathElement.Attribute("value").Value;
                            Microsoft.Office.Interop.Excel.Range cTxt;
                            // The retry below is not guarded, so a second failure falls to the
                            // outer catch and the method returns null.
                            try
                            {
                                cTxt = wsMain.get_Range(cRef);
                            }
                            catch
                            {
                                // Retry to access the cell in case an exception was thrown
                                // Sometimes the first call to wsMain.get_Range(value) will thrown an COMException
                                cTxt = wsMain.get_Range(cRef);
                            }
                            object value = null;
                            value = cTxt.Value2;
                            // An empty cell returns null, the same result as a failure, so callers
                            // cannot tell the two apart.
                            if (value == null)
                            {
                                return null;
                            }
                            // The cell text must hold a complete XML document with a single root.
                            // Anything else throws and produces null.
                            XDocument xDoc = XDocument.Parse(value.ToString());
                            return xDoc;
                        }
                    }
                }

                throw new Exception("Invalid Key");
            }
            catch
            {
                return null; ;
            }
        }

        /// <summary>
        /// Sets the xml value to the specified location.
        /// </summary>
        /// <param name="key">Key is the folder name.</param>
        /// <param name="writeDoc">file to be written.</param>
        /// <returns>
        /// true or false depending upon successful execution.
        /// </returns>
        public static bool SetXml(string key, XDocument writeDoc)
        {
            try
            {
                // A null document is rejected by throwing, which the catch turns into a false
                // result.
                if (writeDoc == null)
                {
                    throw new Exception("xdocument passed cannot be null");
                }
                XDocument settingsMap = XDocument.Load(CommonData.FolderSettingsPath + @"FolderSettings.xml");
                foreach (XElement samplesPathElement in settingsMap.Root.Elements("Path"))
                {
                    if (samplesPathElement.Attribute("key").Value == key)
                    {
                        // File targets are saved to the path GetPath returns, overwriting any
                        // existing file. Cell targets get the document text written into the named
                        // MainSheet cell through _WORKBOOK. Any exception along either route
                        // returns false.
                        if (Convert.ToBoolean(samplesPathElement.Attribute("IsFile").Value))
                        {
                            // The path is resolved through GetPath, so the [SchemaFile]
                            // placeholder is replaced the same way as when reading.
                            writeDoc.Save(GetPath(key));
                            return true;
                        }
                        else
                        {
                            (_WORKBOOK.Sheets["MainSheet"] as Worksheet).Range[samplesPathElement.Attribute("value").Value].Value2 = writeDoc.ToString();
                            return true;
                        }
                    }
                }
                // A key with no matching Path element also ends in the catch and returns false.
                throw new Exception("Invalid Key");
            }
            catch { return false; }
        }

        /// <summary>
        /// Generates list of files in a specified directory
        /// </summary>
        /// <param name="Dir">The directory path</param>
        private static ArrayList GenerateFileList(string Dir) //Dir is an absolute directory in your system
        {
            // The listing is depth-first: files directly in Dir come first, followed by the full
            // listing of each subdirectory in turn.
            ArrayList fileList = new ArrayList();
            bool isEmpty = true;
            foreach (string file in Directory.GetFiles(Dir))
            {
                fileList.Add(file);
                isEmpty = false;
            }

            // A directory with neither files nor subdirectories is listed as its own path plus
            // "/", so it still appears. A directory with only subdirectories gets no entry of its
            // own.
            if (isEmpty)
            {
                if (Directory.GetDirectories(Dir).Length == 0)
                {
                    fileList.Add(Dir + @"/");
                }
            }

            foreach (string dirs in Directory.GetDirectories(Dir))
            {
                foreach (object obj in GenerateFileList(dirs))
                {
                    fileList.Add(obj);
                }
            }
            return fileList;
        }

        /// <summary>
        /// Orientation is decided by the range's row count, not by isRngHor. The array is read with
        /// 1-based indexes, as ReadAllValues produces.
        /// </summary>
        public static void SetAllValues(Microsoft.Office.Interop.Excel.Range range, Array arr, bool isRngHor)
        {
            Worksheet sheet = range.Worksheet;
            // For a single row, i runs from 0 to one less than the second dimension's upper bound.
            // An array with upper bound 4 gives i = 0, 1, 2 and writes arr[1,1..3] into the first
            // three cells.
            if (range.Rows.Count == 1)
            {
                for (int i = 0; i <= arr.GetUpperBound(1) - 1; i++)
                {
                    Microsoft.Office.Interop.Excel.Range c = (Microsoft.Office.Interop.Excel.Range)range.Range[ExtensionMethods.Chr(i + 1) + 1];
                    // Cells that already contain a formula are skipped, so the formula is kept and
                    // the array value for that position is dropped.
                    if (!Convert.ToBoolean(c.HasFormula))
                        c.Value2 = arr.GetValue(1, i + 1);
                }
            }
            else
            {
                // For several rows only the range's first column is written, using cells "A1",
                // "A2" and so on relative to the range, with the same upper-bound loop as above.
                for (int i = 0; i <= arr.GetUpperBound(0) - 1; i++)
                {
                    Microsoft.Office.Interop.Excel.Range c = (Microsoft.Office.Interop.Excel.Range)range.Range["A" + (i + 1)];
                    if (!Convert.ToBoolean(c.HasFormula))
                        c.Value2 = arr.GetValue(i + 1, 1);
                }
            }
        }

        /// <summary>
        /// Always returns a 1-based two-dimensional array. A single cell's Value2 is a scalar, so
        /// it is wrapped in a 1×1 array with lower bounds of 1 and callers can index both cases the
        /// same way.
        /// </summary>
        public static Array ReadAllValues(Microsoft.Office.Interop.Excel.Range range)
        {
            Array retA = null;
            int ctr = 0;
            Exception ex = null;
            // Tries up to five times, calling GcCollect after each failed read before the next
            // attempt.
            while (ctr < 5)
            {
                try
                {
                    if (range.Columns.Count == 1 && range.Rows.Count == 1)
                    {
                        retA = Array.CreateInstance(typeof(object), new Int32[2] { 1, 1 }, new Int32[2] { 1, 1 });
                        retA.SetValue(range.Value2, 1, 1);
                    }
                    else
                    {
                        // Multi-cell ranges are read through Value rather than Value2, so date
                        // cells come back as DateTime here but as serial numbers in the
                        // single-cell branch.
                        retA = (Array)range.Value;
                    }
                    return retA;
                }
                catch (Exception e)
                {
                    ex = e;
                    GcCollect();
                    ctr++;
                }
            }
            if (ex == null) throw new Exception("ReadAllValues");
            // After the fifth failure the last exception is logged and rethrown to the caller.
            ApplicationLog.WriteLog(ex);
            throw ex;
        }

        /// <summary>
        /// Null cells become empty strings. A failure inside ReadAllValues happens outside the try
        /// below, so it reaches the caller.
        /// </summary>
        public static List<string> GetListValues(Microsoft.Office.Interop.Excel.Range range, bool isRngHor = false)
        {
            Array valA = ReadAllValues(range);
            List<string> lstVal = new List<string>();
            try
            {
                // The loop runs to the array's total element count, which equals the cell count
                // along a single row or column. For A1:A3, GetValue(1,1) through GetValue(3,1) are
                // read. With several rows and columns the index passes one dimension's bound; the
                // exception is logged and the partly filled list is returned.
                for (int i = 1; i <= valA.Length; i++)
                {
                    object val = null;
                    if (isRngHor)
                        val = valA.GetValue(1, i);
                    else
                        val = valA.GetValue(i, 1);
                    if (val == null)
                        lstVal.Add(string.Empty);
                    else
                        lstVal.Add(val.ToString());
                }
            }
            catch (Exception ex)
            {
                ApplicationLog.WriteLog(ex);
            }
            return lstVal;
        }

        /// <summary>
        /// Matching is case-sensitive, and the search looks in formulas column by column. Each hit
        /// is reported as the sheet name, "!", the value built from its column, ":" and its row
        /// number.
        /// </summary>
        public static List<string> FindStringInExcel(string srchStr, Worksheet currWs, bool matchWhole)
        {
            List<string> srchRes = new List<string>();
            Microsoft.Office.Interop.Excel.XlLookAt srchTyp = matchWhole ? XlLookAt.xlWhole : XlLookAt.xlPart;
            bool needToReHide = false;
            // A sheet that is not visible is made visible for the search, since Select needs it
            // visible. This first requires unprotecting the workbook with the project security
            // code.
            if (currWs.Visible != XlSheetVisibility.xlSheetVisible)
            {
                needToReHide = true;
                _WORKBOOK.Unprotect(SecureStringToString(_PROJECTCONFIG.SecurityCode));
                currWs.Visible = XlSheetVisibility.xlSheetVisible;
            }

            currWs.Select(Type.Missing);
            Microsoft.Office.Interop.Excel.Range srchCell = currWs.Cells.Find(srchStr, currWs.Cells[1, 1], XlFindLookIn.xlFormulas,
                                                                              srchTyp, XlSearchOrder.xlByColumns, XlSearchDirection.xlNext, true, Type.Missing, Type.Missing);
            // Find returns null when nothing matches, and the method then returns an empty list.
            if (srchCell != null)
            {
                // Find and FindNext wrap around the sheet, so the loop stops once the absolute
                // address returns to the first hit. With hits in A2 and C5, both are added, the
                // next call wraps to A2, and the loop ends.
                string fAdd = srchCell.get_Address(true, true, XlReferenceStyle.xlA1, Type.Missing, Type.Missing);
                srchRes.Add(currWs.Name + "!" + ExtensionMethods.Chr(srchCell.Column) + ":" + srchCell.Row);
                srchCell = currWs.Cells.FindNext(srchCell);
                string cAdd = srchCell.get_Address(true, true, XlReferenceStyle.xlA1, Type.Missing, Type.Missing);
                while (cAdd != fAdd)
                {
                    srchRes.Add(currWs.Name + "!" + ExtensionMethods.Chr(srchCell.Column) + ":" + srchCell.Row);
                    srchCell = currWs.Cells.FindNext(srchCell);
                    cAdd = srchCell.get_Address(true, true, XlReferenceStyle.xlA1, Type.Missing, Type.Missing);
                }
            }

            // A sheet that was hidden before the search is set to very hidden, whichever hidden
            // state it had before. The workbook is then protected again, with structure protected
            // and windows not.
            if (needToReHide)
            {
                currWs.Visible = XlSheetVisibility.xlSheetVeryHidden;
                _WORKBOOK.Protect(SecureStringToString(_PROJECTCONFIG.SecurityCode), true, false);
            }

            return srchRes;
        }

        /// <summary>
        /// Returns false only when the cell has list validation and a non-empty value missing from
        /// the list. Empty cells, other validation types and any exception while reading validation
        /// all return true.
        /// </summary>
        public static bool CheckValidationDataValue(Microsoft.Office.Interop.Excel.Range range)
        {
            try
            {
                int valType = range.Validation.Type;
                object val = range.Value2;
                if (val == null)
                    return true;
                string value = val.ToString();
                if (valType == (int)XlDVType.xlValidateList)
                {
                    string formula = range.Validation.Formula1;
                    List<string> listFrm = new List<string>();
                    // A formula starting with "=" names a source that SetPlaceholders.GetListItems
                    // expands. Otherwise the literal items are split on ';' if present, or else on
                    // ','. For example, "Yes,No" gives ["Yes","No"].
                    if (formula.StartsWith("="))
                        listFrm = SetPlaceholders.GetListItems(formula.Trim(new char[] { '=' }));
                    else if (formula.Contains(';'))
                        listFrm = formula.Split(';').ToList();
                    else
                        listFrm = formula.Split(',').ToList();
                    // The comparison is exact and case-sensitive, with no trimming. With "Yes, No"
                    // the second item is " No", so the value "No" fails.
                    if (listFrm.Contains(value))
                        return true;
                    else
                        return false;
                }
                return true;
            }
            catch
            {
                return true;
            }
        }

        /// <summary>
        /// returns the sctring encoded in xml
        /// </summary>
        /// <param name="str">input string</param>
        /// <returns>string in encoded format</returns>
        public static string XmlEncode(string str)
        {
            // A text node's OuterXml escapes characters such as &, < and >, for example "a<b"
            // becomes "a&lt;b".
            string strEnc = new System.Xml.XmlDocument().CreateTextNode(str).OuterXml; ;
            return strEnc;
        }
        #endregion "Common Methods"
    }
}
