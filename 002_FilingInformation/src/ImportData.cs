/*
 * Stages a filing's XBRL instance, alone or inside a zip, in a temporary import folder, reads its
 * filing-information values and then either fills the filing-information window or checks the
 * values against ones already entered. ResetImportFolderPath empties the folder and
 * SetFilesFromZipFile extracts or copies the input into it. In the zip case, CallImportFile and
 * CallLoadPriorYearData find the instance by scanning that folder for a document whose root is
 * xbrl. Both read values through GetFilingInformationDataFromInstance. With no existing values
 * they load FilingInformationWin and submit it unseen unless the submit reports an error; with
 * existing values they compare field by field and list the labels that differ. Shared state lives
 * in statics: tool language and package name on LauncherScreen (set from ToolInfo.xml by
 * SetstaticVariables), flags and values on FilingInformationWin, and the dates picked in
 * DatesForImportPrior.
 */
using System;

using System.Collections.Generic;

using System.Linq;

using System.Xml.Linq;

using System.IO;

using TaxonomyLoader;

using ICSharpCode.SharpZipLib.Zip;



namespace FilingInformation

{

    /// <summary>
    /// All members are static, so state passes between them only through the import folder on disk
    /// and static fields of LauncherScreen, FilingInformationWin and DatesForImportPrior.
    /// </summary>
    public class ImportData

    {

        /// <summary>
        /// Imports a previous year's instance. With no existing values it asks for the new periods,
        /// shifts the instance dates into the previous-period fields and submits the window. With
        /// existing values it only checks the instance against them. Every failed check shows a
        /// message and returns false; exceptions are rethrown.
        /// </summary>
        public static bool CallLoadPriorYearData(string zipOrInstanceFile, Dictionary<string, string> _ExistingValues)

        {

            try

            {

                string tmppath = GetImportFolderPath();

                bool IsZipFile = false;

                // The extension test is case-sensitive, so "DATA.ZIP" is handled as a plain
                // instance path.
                if (zipOrInstanceFile.EndsWith(".zip"))

                {

                    IsZipFile = true;

                }

                string instanceFileName = string.Empty;

                string InstancePath = string.Empty;

                // For a zip the archive itself is not opened here: the instance is picked from
                // files already extracted into the import folder, as SetFilesFromZipFile leaves
                // them. If none qualifies, InstancePath is null and the read below reports an
                // error.
                if (IsZipFile)

                {

                    List<string> files = new List<string>();

                    GetAllFilesRecursive(tmppath, ref files);

                    string[] filespath = files.ToArray();

                    InstancePath = GetInstancePath(filespath, out instanceFileName);

                }

                else

                {

                    InstancePath = zipOrInstanceFile;

                }

                // Shared data is reset and labels are loaded before the taxonomy is read and
                // before any message is looked up with LngLbl.Get.
                CommonData.InitializeVariables();

                LngLbl.ReadSheetLabel();



                // Stored on a static of FilingInformationWin before any window is created; in this
                // method a window is only built when this value is null.
                FilingInformationWin._ExistingValues = _ExistingValues;

                List<FilingInformationElement> filEle = FilingInformationHelper.GetFilingInformationFromTaxonomy();



                bool IsError = false;

                Dictionary<string, string> InstanceValues = GetFilingInformationDataFromInstance(InstancePath, LauncherScreen.PackageName, LauncherScreen.ToolLanguage, ref IsError, filEle);

                if (IsError)

                {

                    Msg_Box.ShowOK(LngLbl.Get(MessageResource.BP02_05_EM09, LauncherScreen.ToolLanguage));

                    return false;

                }

                // Both period dates are required. A missing key or an empty value gets the same
                // generic error as a failed read.
                if (!InstanceValues.Keys.Contains(Constant.ReportStartDateID) || (!InstanceValues.Keys.Contains(Constant.ReportEndDateID)))

                {

                    Msg_Box.ShowOK(LngLbl.Get(MessageResource.BP02_05_EM09, LauncherScreen.ToolLanguage));

                    return false;

                }

                if (string.IsNullOrEmpty(InstanceValues[Constant.ReportStartDateID]) || string.IsNullOrEmpty(InstanceValues[Constant.ReportEndDateID]))

                {

                    Msg_Box.ShowOK(LngLbl.Get(MessageResource.BP02_05_EM09, LauncherScreen.ToolLanguage));

                    return false;

                }

                if (_ExistingValues == null)

                {

                    // Dates are parsed with Constant.dateFormat as the short pattern and "-" as
                    // separator. Text that does not fit makes Convert.ToDateTime throw, and that
                    // exception leaves through the rethrow below.
                    System.Globalization.DateTimeFormatInfo dtfi = new System.Globalization.DateTimeFormatInfo();

                    dtfi.ShortDatePattern = Constant.dateFormat;

                    dtfi.DateSeparator = "-";

                    DateTime SdateFromInstance = Convert.ToDateTime(InstanceValues[Constant.ReportStartDateID], dtfi);

                    DateTime EndDateTime = Convert.ToDateTime(InstanceValues[Constant.ReportEndDateID], dtfi);



                    // The dialog's chosen dates are read afterwards from its static fields by
                    // ChangeInstanceDocCurrentPreviousValues, so that call must come after
                    // ShowDialog returns.
                    DatesForImportPrior prwin = new DatesForImportPrior(SdateFromInstance, EndDateTime);

                    prwin.ShowDialog();

                    if (prwin.isCancelled)

                    {

                        Msg_Box.ShowOK(LngLbl.Get(MessageResource.BP02_05_EM14, LauncherScreen.ToolLanguage));

                        return false;

                    }

                    ChangeInstanceDocCurrentPreviousValues(ref InstanceValues);



                    // The flag is set before the window is constructed. The window is loaded,
                    // hidden and submitted in code, and the user only sees it when the submit sets
                    // IsError.
                    FilingInformationWin.IsImportData = 1;

                    FilingInformationWin win = new FilingInformationWin(InstanceValues, filEle);

                    win.FormLoad(true, filEle);

                    win.Hide();

                    win.btnSubmit_Click(null, null);

                    if (win.IsError)

                        win.ShowDialog();

                    else win.Close();

                }

                else

                {

                    // The instance's current period must equal the existing previous period as
                    // strings, so the same date written in another text format counts as a
                    // mismatch.
                    if (_ExistingValues[Constant.PrevEndDateID] != InstanceValues[Constant.ReportEndDateID] || _ExistingValues[Constant.PrevStartDateID] != InstanceValues[Constant.ReportStartDateID])

                    {

                        Msg_Box.ShowOK(LngLbl.Get(MessageResource.BP02_05_EM11, LauncherScreen.ToolLanguage));

                        return false;

                    }

                   

                    // Prefix/namespace pairs are gathered once and passed to every GetExtEnumValue
                    // call in the loop.
                    TaxonomyManaging tm = new TaxonomyManaging();

                    List<PrefNs> pnss = new List<PrefNs>();

                    var dictpn = tm.GetAllPrefixNamespaces();

                    foreach (string key in dictpn.Keys)

                    {

                        pnss.Add(new PrefNs { Pref = key, Namesp = dictpn[key] });

                    }

                    string Compare_Mismatch = string.Empty;

                    bool IsMatch;

                    // Only keys present in the existing values are checked. A key absent from the
                    // instance counts as a match.
                    foreach (string elID in _ExistingValues.Keys)

                    {

                        IsMatch = false;

                        string val;

                        if (InstanceValues.ContainsKey(elID))

                        {

                            // Period dates, the first-year element, financial year, the
                            // rectification declaration and taxonomy version are skipped and are
                            // never reported as mismatches.
                            if (elID == Constant.PrevStartDateID || elID == Constant.PrevEndDateID || elID == Constant.ReportStartDateID || elID == Constant.ReportEndDateID || elID == Constant.FirstYrElID || elID == "ssmt-dei-1965_FinancialYear" || elID == "ssmt-dei_StatutoryDeclarationForRectification" || elID == "ssmt-dei-1965_TaxonomyVersion" || elID == "ssmt-dei_TaxonomyVersion")

                            {

                                continue;

                            }

                            else

                            {

                                val = tm.GetExtEnumValue(elID, InstanceValues[elID], pnss);

                                if (val == _ExistingValues[elID])

                                    IsMatch = true;

                                else IsMatch = false;

                            }

                        }

                        else

                        {

                            IsMatch = true;

                        }

                        if (!IsMatch)

                        {

                            // Each mismatch appends the element's standard-role label and a
                            // newline, building the list shown in the message below.
                            Compare_Mismatch = Compare_Mismatch + tm.GetLabelValue(tm.GetHrefById(elID), "http://www.xbrl.org/2003/role/label") + Environment.NewLine;



                        }

                    }



                    if (!string.IsNullOrEmpty(Compare_Mismatch))

                    {

                        Msg_Box.ShowOK(LngLbl.Get(MessageResource.BP02_05_EM10, LauncherScreen.ToolLanguage) + Environment.NewLine + Compare_Mismatch);

                        return false;

                    }

                    

                }

                return true;

               

            }

            catch (Exception ex)

            {



                throw ex;

            }

        }



        /// <summary>
        /// Rewrites the instance values for a prior-year import. The first-year element gets a
        /// fixed text, the previous-period dates become the dialog's previous dates and the report
        /// dates become its current dates, all formatted with Constant.dateFormat. It depends on
        /// DatesForImportPrior's static dates having been set by the dialog.
        /// </summary>
        private static void ChangeInstanceDocCurrentPreviousValues(ref Dictionary<string, string> InstanceValues)

        {

            if (InstanceValues.Keys.Contains(Constant.FirstYrElID))

            {

                InstanceValues[Constant.FirstYrElID] = "Subsequent preparation of financial statements";

            }

            // Adds the previous-period key when missing; the copied current value is replaced on
            // the following line.
            if (!InstanceValues.Keys.Contains(Constant.PrevStartDateID))

            {

                string curenttStartDt = InstanceValues[Constant.ReportStartDateID];

                InstanceValues.Add(Constant.PrevStartDateID, curenttStartDt);

            }

            InstanceValues[Constant.PrevStartDateID] = DatesForImportPrior._PrevStartDate.ToString(Constant.dateFormat);

            if (!InstanceValues.Keys.Contains(Constant.PrevEndDateID))

            {

                string curenttEndDt = InstanceValues[Constant.ReportEndDateID];

                InstanceValues.Add(Constant.PrevEndDateID, curenttEndDt);

            }

            InstanceValues[Constant.PrevEndDateID] = DatesForImportPrior._PrevEndDate.ToString(Constant.dateFormat);

            InstanceValues[Constant.ReportStartDateID] = DatesForImportPrior._CurrStartDate.ToString(Constant.dateFormat);

            InstanceValues[Constant.ReportEndDateID] = DatesForImportPrior._CurrEndDate.ToString(Constant.dateFormat);

        }

        /// <summary>
        /// Imports a current filing. With no existing values it fills and submits the
        /// filing-information window; with existing values it compares the instance and lists
        /// differing fields. Unlike CallLoadPriorYearData it neither requires period dates nor
        /// matches them against previous dates, and it logs an exception before rethrowing it.
        /// </summary>
        public static bool CallImportFile(string zipOrInstanceFile, Dictionary<string, string> _ExistingValues)

        {

            try

            {

                string tmppath = GetImportFolderPath();

                bool IsZipFile = false;

                if (zipOrInstanceFile.EndsWith(".zip"))

                {

                    IsZipFile = true;

                }

                string instanceFileName = string.Empty;

                string InstancePath = string.Empty;

                if (IsZipFile)

                {

                    List<string> files = new List<string>();

                    GetAllFilesRecursive(tmppath, ref files);

                    string[] filespath = files.ToArray();

                    InstancePath = GetInstancePath(filespath, out instanceFileName);

                }

                else

                {

                    InstancePath = zipOrInstanceFile;

                }

                CommonData.InitializeVariables();

                LngLbl.ReadSheetLabel();

                // The import flag is set only when filling a new form, before the instance is read
                // and the window built; otherwise it keeps its earlier value.
                if (_ExistingValues == null)

                    FilingInformationWin.IsImportData = 1;

                FilingInformationWin._ExistingValues = _ExistingValues;

                List<FilingInformationElement> filEle = FilingInformationHelper.GetFilingInformationFromTaxonomy();

                bool IsError = false;

                Dictionary<string, string> InstanceValues = GetFilingInformationDataFromInstance(InstancePath, LauncherScreen.PackageName, LauncherScreen.ToolLanguage, ref IsError, filEle);

                if (IsError)

                {

                    Msg_Box.ShowOK(LngLbl.Get(MessageResource.BP02_05_EM09, LauncherScreen.ToolLanguage));

                    return false;

                }

                if (_ExistingValues == null)

                {

                    FilingInformationWin win = new FilingInformationWin(InstanceValues, filEle);

                    win.FormLoad(true, filEle);

                    string repoId = string.Empty;

                    if (InstanceValues.ContainsKey(Constant.RepoForOriginOnlyID))

                    {

                        repoId = InstanceValues[Constant.RepoForOriginOnlyID];

                    }



                    // When the origin-only element is "Yes", the window is loaded but is not
                    // submitted, shown or closed here. Any other value, or a missing element,
                    // takes the automatic submit path.
                    if (!string.IsNullOrEmpty(repoId) && repoId == "Yes")

                    {



                    }

                    else

                    {

                        win.Hide();

                        win.btnSubmit_Click(null, null);

                        if (win.IsError)

                            win.ShowDialog();

                        else win.Close();

                    }

                }

                else

                {



                    TaxonomyManaging tm = new TaxonomyManaging();

                    List<PrefNs> pnss = new List<PrefNs>();

                    var dictpn = tm.GetAllPrefixNamespaces();

                    foreach (string key in dictpn.Keys)

                    {

                        pnss.Add(new PrefNs { Pref = key, Namesp = dictpn[key] });

                    }

                    string Compare_Mismatch = string.Empty;

                    bool IsMatch;

                    foreach (string elID in _ExistingValues.Keys)

                    {

                        IsMatch = false;

                        string val;

                        // The taxonomy ID is left out of the comparison. As in the prior-year
                        // path, keys missing from the instance count as matches.
                        if (InstanceValues.ContainsKey(elID) && elID != Constant.TaxonomyID)

                        {

                            val = tm.GetExtEnumValue(elID, InstanceValues[elID], pnss);

                            if (val == _ExistingValues[elID])

                                IsMatch = true;

                            else IsMatch = false;

                        }

                        else

                        {

                            IsMatch = true;

                        }

                        if (!IsMatch)

                        {

                            // Here each label has a newline on both sides, so entries in the
                            // message are separated by blank lines.
                            Compare_Mismatch = Compare_Mismatch + Environment.NewLine + tm.GetLabelValue(tm.GetHrefById(elID), "http://www.xbrl.org/2003/role/label") + Environment.NewLine;



                        }

                    }

                    if (!string.IsNullOrEmpty(Compare_Mismatch))

                    {

                        Msg_Box.ShowOK(LngLbl.Get(MessageResource.BP02_05_EM10, LauncherScreen.ToolLanguage) + Environment.NewLine + Compare_Mismatch);

                        return false;

                    }

                }

                return true;

            }

            catch (Exception ex)

            {

                ApplicationLog.WriteLog(ex);

                throw ex;

            }

        }



        /// <summary>
        /// Returns the instance's filing-information values keyed by taxonomy element ID, plus
        /// package name and tool language. It returns null with IsError set when the path is empty,
        /// the instance cannot be read, its schema maps to no known form, or the form fails the
        /// package or scope-filter check. Other exceptions are rethrown.
        /// </summary>
        public static Dictionary<string, string> GetFilingInformationDataFromInstance(string instancePath, string PackageName, string ToolLanguage, ref bool IsError,List<FilingInformationElement> filEle)

        {

            if (string.IsNullOrEmpty(instancePath))

            {

                IsError = true;

                return null;

            }

            Dictionary<string, string> dict = new Dictionary<string, string>();

            try

            {

                TaxonomyManaging TM = new TaxonomyManaging();

                InstanceClass insCl = new InstanceClass();

                InstanceData insD = insCl.ReadInstance(instancePath);

                if (insD == null)

                {

                    IsError = true;

                    return null;

                }

                // The form is identified from the first schemaRef's file name without extension,
                // after remapping; for example a schemaRef of "a/b/entry.xsd" gives "entry" before
                // SheetELRMap remaps it.
                string strFile = Path.GetFileNameWithoutExtension(insD.SchemaRef[0]);

                strFile = SheetELRMap.GetReMappedTaxonomyVersionValue(strFile);

                FormVersiondetails FVD = FormVersiondetails._FORMVERSIONDETAILS.Find(p => Path.GetFileNameWithoutExtension(p.EntryPointName) == strFile);

                if (FVD == null)

                {

                    IsError = true;

                    return null;

                }

                // Form names starting with "EA" or "AR" must also start with
                // LauncherScreen.PackageName; other forms pass this check whatever the package.
                if (FVD.formName.StartsWith("EA") || FVD.formName.StartsWith("AR"))

                {

                    if (!FVD.formName.StartsWith(LauncherScreen.PackageName))

                    {

                        IsError = true;

                        return null;

                    }

                }

                // Applies only when a non-null filter list exists for the report-name element, and
                // then the form name must be in that list.
                if (ScopeFilterMgmt._FILTERLIST != null)

                {

                    if (ScopeFilterMgmt._FILTERLIST.ContainsKey(Constant.ReportNameElement))

                    {

                        if (ScopeFilterMgmt._FILTERLIST[Constant.ReportNameElement] != null)

                        {

                            if (!ScopeFilterMgmt._FILTERLIST[Constant.ReportNameElement].Contains(FVD.formName))

                            {

                                IsError = true;

                                return null;

                            }

                        }

                    }

                }

                if (insD != null)

                {

                    // The first context's end date is stored on FilingInformationWin in dd/MM/yyyy
                    // form.
                    if (insD.insCtxs[0].PeriodEndDate != null)

                    {

                        FilingInformationWin.EndDateFromInstanceForEA = insD.insCtxs[0].PeriodEndDate.ToString("dd/MM/yyyy");

                    }

                }

                 foreach (FilingInformationElement el in filEle)

                {

                    // The dictionary being built is passed to the mapping, so values from earlier
                    // elements in filEle are already present when later ones are mapped.
                    string insEl = MapRow.GetMapInstanceElID(el.ElementId, dict);

                    // Split('_')[1] takes the text between the first and second underscores, so
                    // "ssmt-dei_TaxonomyVersion" looks up element "TaxonomyVersion". The mapped ID
                    // therefore needs at least one underscore.
                    InstanceElement insDElement = insD.insEls.Find(p => p.Element == insEl.Split('_')[1]);



                    if (insDElement != null)

                    {

                        // Date and dateTime items are reformatted to the window's short date
                        // pattern. Other items are copied as text, except the two software
                        // name-and-version elements, which are never imported. Add throws on a
                        // repeated ID, so element IDs in filEle must be unique.
                        if (el.DataType == "http://www.xbrl.org/2003/instance:dateItemType" || el.DataType == "http://www.xbrl.org/2003/instance:dateTimeItemType")

                            dict.Add(el.ElementId, Convert.ToDateTime(insDElement.value).ToString(FilingInformationWin.dtfi.ShortDatePattern));

                        else

                        {

                            if (el.ElementId != "ssmt-dei-1965_NameAndVersionOfSoftwareUsedToGenerateXBRLFile" && el.ElementId != "ssmt-dei_NameAndVersionOfSoftwareUsedToGenerateXBRLFile")

                            {

                            dict.Add(el.ElementId, insDElement.value);

                        }

                            }

                    }

                }

                // Add throws if an element with the same ID was already taken from the instance.
                dict.Add(Constant.PackageNameId, PackageName);

                dict.Add(Constant.ToolLanguageId, ToolLanguage);

            }

            catch (Exception ex)

            {

                throw ex;

            }

            return dict;

        }



        /// <summary>
        /// Returns the last .xml or .xbrl file (extension matched case-insensitively) whose root
        /// element is named xbrl, or null if there is none. The loop never stops early, so later
        /// matches replace earlier ones. Files that fail to load are skipped silently.
        /// </summary>
        private static string GetInstancePath(string[] files, out string schemaFile)

        {

            var ofiles = files.Where(f => (f.ToLower().EndsWith(".xml") || f.ToLower().EndsWith(".xbrl")));

            List<string> ls = new List<string>();

            schemaFile = "";

            string instancePath = null;

            foreach (var fx in ofiles)

            {

                try

                {

                    XDocument xdoc = XDocument.Load(fx);

                    if (xdoc.Root.Name.LocalName == "xbrl")

                    {

                        // The path is recorded before the schemaRef is read, so a file with an
                        // xbrl root still counts even if reading its href throws and is swallowed
                        // below.
                        instancePath = fx;

                        foreach (XElement el in xdoc.Root.Elements())

                        {

                            if (el.Name.LocalName == "schemaRef")

                            {

                                // schemaFile keeps the href of the most recent match that had a
                                // schemaRef.
                                schemaFile = el.Attributes().FirstOrDefault(p => p.Name.LocalName == "href").Value;

                                break;

                            }

                        }





                    }

                }

                catch { }

            }

            return instancePath;

        }







        /// <summary>
        /// Walks depth-first: a folder's own files are appended before those of its subfolders.
        /// </summary>
        private static void GetAllFilesRecursive(string tmpFilePath, ref List<string> files)

        {

            string[] filesInDir = Directory.GetFiles(tmpFilePath);

            files.AddRange(filesInDir.ToList());

            string[] folders = Directory.GetDirectories(tmpFilePath);

            if (folders != null && folders.Length > 0)

            {

                foreach (string sfile in folders)

                {

                    GetAllFilesRecursive(sfile, ref files);

                }

            }

        }



        /// <summary>
        /// Extracts each entry from the zip into opFolder. Extraction stops at an entry header that
        /// cannot be read, and entries that resolve outside the folder are skipped.
        /// </summary>
        private static void UnZipFiles(string inpZipFile, string opFolder)

        {

            int bufferSize = 4096;

            FileStream inpFileStream = new FileStream(inpZipFile, FileMode.Open, FileAccess.Read);

            // This sets a library-wide static used to decode entry names, so it also affects any
            // later zip reading in the process.
            ZipConstants.DefaultCodePage = 437;

            ZipInputStream zipinStream = new ZipInputStream(inpFileStream);

            ZipEntry zipEnt = null;

            if (!Directory.Exists(opFolder))

            {

                Directory.CreateDirectory(opFolder);

            }

            // The loop ends when GetNextEntry returns null at the archive's end or the catch below
            // clears zipEnt; both continue statements jump straight to the while test.
            do

            {

                try

                {

                    // If reading the entry throws, zipEnt is cleared. The continue jumps to the
                    // while check, so the loop ends.
                    zipEnt = zipinStream.GetNextEntry();

                }

                catch

                {

                    zipEnt = null;

                    continue;

                }

                if (zipEnt == null)

                {

                    continue;

                }

                // Entry names use '/' and are converted to '\\' before being joined to the output
                // folder.
                string zf = zipEnt.Name.Replace('/', '\\');

                string targetFile = opFolder;

                // An entry such as "..\\..\\x.xml" resolves above opFolder and is skipped.
                if (!IsPathInsideFolder(opFolder + '\\' + zf, opFolder))

                {

                    continue;

                }

                if (zipEnt.IsDirectory)

                {

                    targetFile += '\\' + zf;

                    if (!Directory.Exists(targetFile))

                    {

                        Directory.CreateDirectory(targetFile);

                    }

                }

                else if (zipEnt.IsFile)

                {

                    targetFile += '\\' + zf;



                    // Parent folders are created here for files whose directory entries are absent
                    // from the archive or come after them.
                    if (!Directory.Exists(Path.GetDirectoryName(targetFile)))

                    {

                        Directory.CreateDirectory(Path.GetDirectoryName(targetFile));

                    }

                    // FileMode.Create overwrites any file left by an earlier import.
                    FileStream outputstream = new FileStream(targetFile, FileMode.Create, FileAccess.Write);

                    int size;

                    byte[] buffer = new byte[bufferSize];

                    // Copies the current entry in 4096-byte chunks until Read returns 0 at the
                    // entry's end; the final zero-length Write adds nothing.
                    do

                    {

                        size = zipinStream.Read(buffer, 0, buffer.Length);

                        outputstream.Write(buffer, 0, size);

                    }

                    while (size > 0);

                    outputstream.Close();

                    outputstream.Dispose();

                }

            } while (zipEnt != null);

            zipinStream.Close();

            inpFileStream.Close();

        }



        /// <summary>
        /// Both paths are made absolute, stripped of trailing separators and compared
        /// case-insensitively. Appending the separator before StartsWith keeps siblings out: with
        /// folder C:\\Temp\\DM, C:\\Temp\\DM\\a.xml is inside but C:\\Temp\\DM2\\a.xml is not.
        /// </summary>
        private static bool IsPathInsideFolder(string path, string folder)

        {

            string fullFolder = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);

            string fullPath = Path.GetFullPath(path).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);

            return fullPath.Equals(fullFolder, StringComparison.OrdinalIgnoreCase)

                || fullPath.StartsWith(fullFolder + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase);

        }



        /// <summary>
        /// The result ends with a backslash and is appended directly to
        /// Constant.ApplicationDataPath.
        /// </summary>
        private static string GetImportFolderPath()

        {

            return Constant.ApplicationDataPath + "iFile2Temp\\DM\\";

        }



        /// <summary>
        /// Empties the import folder by deleting and recreating it, and returns false only when
        /// DeleteAndCreateDirectory does.
        /// </summary>
        public static bool ResetImportFolderPath()

        {

            string defPath = Constant.ApplicationDataPath + @"iFile2Temp\DM";

            if (!Directory.Exists(defPath))

            {

                Directory.CreateDirectory(defPath);

            }

            if (!DeleteAndCreateDirectory(GetImportFolderPath())) return false;

            return true;

        }



        /// <summary>
        /// Deletion is tried up to five times with errors ignored, and the loop stops as soon as
        /// the folder is gone. If every attempt fails, CreateDirectory on the existing folder does
        /// nothing, the old contents remain and true is still returned. Only an exception during
        /// creation gives false.
        /// </summary>
        private static bool DeleteAndCreateDirectory(string path)

        {

            try

            {

                int i = 0;

                while (Directory.Exists(path) && i < 5)

                {

                    try

                    {

                        Directory.Delete(path, true);

                    }

                    catch { }

                    i++;

                }

                Directory.CreateDirectory(path);

                DirectoryInfo dirInfo = new DirectoryInfo(path);

                if (!dirInfo.Exists)

                {

                    dirInfo.Create();

                }

            }

            catch

            {

                return false;

            }

            return true;

        }

        /// <summary>
        /// Parses a task file. Each Task element becomes a Tasks.Task with its HTML-decoded Name,
        /// and the Parameter elements inside its Parameters element become its parameters. If the
        /// file cannot be opened or parsed, the reader is closed and null is returned.
        /// </summary>
        internal static Tasks LoadTaks(String path)

        {

            System.Xml.XmlReader reader = null;

            try

            {

                Tasks tsks = new Tasks();

                reader = System.Xml.XmlReader.Create(path);

                while (reader.Read())

                {

                    // Only detect start elements.

                    if (reader.NodeType != System.Xml.XmlNodeType.Element)

                    {

                        continue;

                    }

                    if (reader.LocalName == "Task")

                    {

                        Tasks.Task tsk = new Tasks.Task();

                        string attName = reader.GetAttribute("Name");

                        if (!String.IsNullOrEmpty(attName))

                        {

                            tsk.Name = System.Web.HttpUtility.HtmlDecode(attName);

                        }

                        // Moves exactly one node forward. Parameters are read only if the
                        // Parameters start element is the very next node, so any node in between,
                        // whitespace included, leaves the task with no parameters.
                        reader.Read();

                        if (reader.LocalName == "Parameters")

                        {

                            // Stops at the first later node named Parameters, normally its end
                            // tag.
                            while (reader.Read())

                            {

                                Tasks.Parameter param = new Tasks.Parameter();

                                if (reader.LocalName == "Parameter")

                                {

                                    string name = reader.GetAttribute("Name");

                                    string value = reader.GetAttribute("Value");

                                    param.Name = System.Web.HttpUtility.HtmlDecode(name);

                                    param.Value = System.Web.HttpUtility.HtmlDecode(value);

                                    // End tags named Parameter pass the name test but have no
                                    // attributes, so name is null and nothing is added. A
                                    // Parameter without a Name attribute is dropped the same way.
                                    if (!String.IsNullOrEmpty(name))

                                    {

                                        tsk.Parameters.Add(param);

                                    }

                                }

                                else if (reader.LocalName == "Parameters")

                                {

                                    break;

                                }

                            }

                        }

                        // A task is added even when it had no Name attribute.
                        tsks.TaskList.Add(tsk);

                    }

                }

                reader.Close();

                return tsks;

            }

            catch

            {

                if (reader != null)

                    reader.Close();

                return null;

            }

        }



        /// <summary>
        /// Takes the tool language and package name from ToolInfo.xml by position (the first task's
        /// first and second parameters), then deletes the file so it is read once. These statics
        /// drive the package check and message language in the import methods. A missing task or
        /// parameter, or a null from LoadTaks, throws and is rethrown.
        /// </summary>
        public static void SetstaticVariables(string strPath)

        {

            try

            {

               

                 if (File.Exists(strPath + @"\ToolInfo.xml"))

                {

                    Tasks tasks = LoadTaks(strPath + @"\ToolInfo.xml");

                    Tasks.Parameter par1 = tasks.TaskList[0].Parameters[0];

                    LauncherScreen.ToolLanguage = par1.Value;

                    Tasks.Parameter par2 = tasks.TaskList[0].Parameters[1];

                    LauncherScreen.PackageName = par2.Value;

                    File.Delete(strPath + @"\ToolInfo.xml");

                }

            }

            catch (Exception ex)

            {

                throw ex;

            }

        }

        /// <summary>
        /// Stages the input in the import folder: a .zip (case-sensitive test) is extracted there
        /// and anything else is copied there with overwrite. Neither step removes files already
        /// present; ResetImportFolderPath does that. Errors are logged and shown with the exception
        /// text, and the method still returns normally.
        /// </summary>
        public static void SetFilesFromZipFile(string strFilePath)

        {

            string tmppath = GetImportFolderPath();

            bool IsZipFileInpt = false;

            if (strFilePath.EndsWith(".zip"))

            {

                IsZipFileInpt = true;

            }

            try

            {

                if (IsZipFileInpt)

                {



                    if(strFilePath!= tmppath)

                    UnZipFiles(strFilePath, tmppath);

                }

                else

                {

                    Directory.CreateDirectory(tmppath);

                    // The copy is skipped when the file already sits in the import folder, since
                    // File.Copy onto the same path throws.
                    if (strFilePath != Path.Combine(tmppath, Path.GetFileName(strFilePath)))

                        File.Copy(strFilePath, Path.Combine(tmppath, Path.GetFileName(strFilePath)), true);

                }

            }

            catch (Exception ex)

            {

                ApplicationLog.WriteLog(ex);

                // Labels are loaded before the message is looked up, as the import methods also
                // do.
                LngLbl.ReadSheetLabel();

                Msg_Box.ShowOK(LngLbl.Get(MessageResource.BP02_05_EM09, LauncherScreen.ToolLanguage) + Environment.NewLine + ex.ToString());

            }

        }

    }

    /// <summary>
    /// Holds the tasks LoadTaks reads from ToolInfo.xml. The constructors create the lists, so
    /// parsing can add to them directly.
    /// </summary>
    public class Tasks

    {

        public Tasks()

        {

            TaskList = new List<Task>();

        }

        public List<Task> TaskList { get; set; }

        public class Task

        {

            public Task()

            {

                Parameters = new List<Parameter>();

            }

            public string Name { get; set; }

            public List<Parameter> Parameters { get; set; }

        }

        public class Parameter

        {

            public string Name { get; set; }

            public string Value { get; set; }

        }

    }



}
