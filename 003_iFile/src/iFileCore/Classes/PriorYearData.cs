/*
 * Imports XBRL data into the workbook's sheets, either from a zip package or, when a serial-note
 * path is set, from a single instance file. ImportDataFromZip picks the eligible sheets and finds
 * the instance and schema among the candidate files. It then validates the FSM schema list, the
 * taxonomy version and, for prior-year imports, the UEN, currency and dates, and loads the
 * instance, serial notes, labels, layout properties and presentations into class and static state
 * such as insData, serialXmlDoc and EditXbrlData. It finally runs PopulateImportedDataInSheet
 * inside a progress form and restores settings in a finally block. GetFilingInfoTags flattens a
 * presentation link's arcs into element ids, and PopulateImportedCustomizedDataInSheet loads
 * per-layout CSV files into sheets.
 */
using System;
using Microsoft.Office.Interop.Excel;
using System.Collections.Generic;
using TaxonomyLoader;
using System.IO;
using FilingInformation;
using iFile.iFileCustom;
using iFile;
using iFile.iFileCustom.Classes;
using iFile.iFileCustom.Utility;
using System.Xml.Linq;
using System.Windows.Forms;
using System.Linq;
using iFile.iFileCore.UI.Forms;
using ApplicationLog = iFile.iFileCustom.Utility.ApplicationLog;

namespace iFile.iFileCore.Classes
{
    internal partial class PriorYearData
    {
        /**** prior import data code start here ***/
        //**passing sheetnames which we want to retain for statement switching,it will help in comapany label import**//
        public bool ImportDataFromZip(List<string> sheetsRetainForStatementSwitch, string ZipFileName, bool toImportAll, bool taxonomySwitch, GroupDate oldDates, GroupDate newDates, bool forPriorYear)
        {
            // The date holder and _gpOldDate are class-level state, so they are reset or replaced
            // at the start of every import before any check can fail.
            CurrentStartEndDateForImportPrior.ResetDates();
            _gpOldDate = oldDates;
            List<string> sheetsForData = new List<string>();
            List<string> sheetsForCompanyLabel = new List<string>();
            // A sheet is considered only in selective mode, and only if it is an iFile sheet that
            // is not locked (name compared upper-cased), is visible and is marked active in its
            // sheet details.
            if (!toImportAll)
            {
                foreach (Worksheet ws in CommonData._WORKBOOK.Sheets)
                {
                    if (CommonData._LOCKEDSHEETNAMES.Contains(ws.Name.ToUpper()))
                        continue;
                    if (!SheetEditorBL.IsiFileSheet(ws.Name))
                        continue;
                    if (ws.Visible != XlSheetVisibility.xlSheetVisible) continue;
                    SheetEditorBL sheetBL = new SheetEditorBL();
                    SheetDetails sheetDetails = sheetBL.GetSheetDetails(ws.Name, false, false);
                    if (!sheetDetails.IsActive)
                        continue;
                    // Every eligible sheet gets data unless a statement-only change is in progress
                    // (EditDataStChange true, EditDataTxChange false); then sheets in the retain
                    // list are skipped.
                    if (!EditXbrlData.EditDataStChange || EditXbrlData.EditDataTxChange)
                        sheetsForData.Add(ws.Name);
                    else if (!sheetsRetainForStatementSwitch.Contains(ws.Name))
                        sheetsForData.Add(ws.Name);
                    // Company labels go to every eligible sheet on a taxonomy switch; otherwise
                    // only to sheets not in the retain list, and never on a prior-year import.
                    if (taxonomySwitch)
                        sheetsForCompanyLabel.Add(ws.Name);
                    else if (!sheetsRetainForStatementSwitch.Contains(ws.Name) && !forPriorYear)
                        sheetsForCompanyLabel.Add(ws.Name);
                }
            }
            // A missing input file fails here, before the temp folder is touched.
            if (!File.Exists(ZipFileName))
            {
                MsgBox.Show(MessageResource.BP02_05_EM09, MessageBoxIcon.Error);
                return false;
            }
            string InstanceName = string.Empty;
            string pathName = TempFolderPath.GetTempZipFolderPath();
            // An empty SerialNotePath means the input is a zip: the temp folder is reset and the
            // zip extracted into it, and a failed reset or extraction aborts with the same error
            // message.
            if (string.IsNullOrEmpty(EditXbrlData.SerialNotePath))
            {
                if (!TempFolderPath.ResetTempZipFolderPath())
                {
                    MsgBox.Show(MessageResource.BP02_05_EM09, MessageBoxIcon.Error);
                    return false;
                }
                try
                {
                    CommonUtil.UnZipFiles(ZipFileName, pathName);
                }
                catch
                {
                    MsgBox.Show(MessageResource.BP02_05_EM09, MessageBoxIcon.Error);
                    return false;
                }
            }

            var priorYearDataHelper = new PriorYearDataHelper();
            string[] filenames = null;
            // In zip mode every extracted file, searched recursively, is a candidate. Otherwise
            // the input file itself is the only candidate.
            if (string.IsNullOrEmpty(EditXbrlData.SerialNotePath))
            {
                var RecursiveFilenames = new List<string>();
                priorYearDataHelper.GetAllFilesRecursive(pathName, ref RecursiveFilenames);
                filenames = RecursiveFilenames.ToArray();
            }
            else
            {
                filenames = new string[1];
                filenames[0] = ZipFileName;
            }

            string InstanceFilePath = string.Empty;
            string schemaFile = string.Empty;
            // Returns the instance's taxonomy version and outputs the instance path and schema
            // file; an empty instance path means no instance was found among the candidates.
            var taxVerInstance = priorYearDataHelper.GetTaxonomyVersionFromInstance(filenames, out InstanceFilePath, out schemaFile);

            if (string.IsNullOrEmpty(InstanceFilePath))
            {
                MsgBox.Show(MessageResource.BP02_05_EM09, MessageBoxIcon.Error);
                return false;
            }
            // CheckNotFSMFile shows its own popup before returning false, so no further message is
            // needed here.
            if (!CheckNotFSMFile(InstanceFilePath, schemaFile))
                return false;

            // load actions if any specified for re-showed missing elements //
            iFileCustom.Utility.ActionRetainViewOnImport.GetInstance().ReadRetainOrderMapping(InstanceFilePath);
            var startUpObj = new iFileCore.Classes.Startup();
            bool checkTaxVersion = false;
            // Import-all loads the taxonomy that matches the instance. Selective import instead
            // requires the loaded taxonomy to match the instance's version, except when the input
            // sits in the retain folder.
            if (toImportAll)
            {
                if (!priorYearDataHelper.LoadTaxonomyBeforeImport(InstanceFilePath, taxVerInstance,schemaFile))
                {
                    return false;
                }
            }
            else
            {
                var currentTaxDoc = System.IO.Path.GetDirectoryName(ZipFileName);
                var migFolderPath = TempFolderPath.GetTempRetainFolderPath();
                // GetDirectoryName returns the folder without a trailing separator, so the retain
                // folder path is trimmed of backslashes before the string comparison.
                if (currentTaxDoc != migFolderPath.Trim('\\'))
                {
                    // validate current taxonomy and data taxonomy
                    var taxVer = txm.GetXsdElementById(StartupElementKeys.GetElementNameForStartupKey("_CurrTaxonomyVersion"));
                    // The element type must split into at least three parts on ':'. Parts 0 and 1
                    // are rejoined as the type name and part 2 is the value, e.g. "a:b:c"
                    // validates "c" against type "a:b" and the instance version.
                    var strArr = taxVer.Type.Split(':');
                    if (!XbrlType.ValidateStringData(strArr[2], strArr[0] + ":" + strArr[1], taxVerInstance))
                    {
                        //Current Taxonomy Version does not match the Taxonomy version of the imported data
                        MsgBox.Show(MessageResource.BP02_05_EM13, MessageBoxIcon.Error);
                        return false;
                    }
                }
                //else the current taxonomy is retaintax which was used to extract the data
            }

            // The static prefix map is recreated for each import and filled inverted: each value
            // of the taxonomy's map becomes a key, and its key becomes the value.
            InstanceClass.NamespacesPrefix = new Dictionary<string, string>();
            InstanceClass instance = new InstanceClass();
            Dictionary<string, string> ns = txm.GetAllPrefixNamespaces();
            foreach (var elem in ns.Keys)
                InstanceClass.NamespacesPrefix.Add(ns[elem], elem);

            if (string.IsNullOrEmpty(EditXbrlData.SerialNotePath))
            {
                // Read the contents into instance object //
                foreach (var instanceDoc in filenames)
                {
                    var fInfo = new FileInfo(instanceDoc);
                    // Only .xml and .xbrl files, compared case-insensitively, are read as instance
                    // or serial-note documents.
                    if (fInfo.Extension.ToLower() != ".xml" && fInfo.Extension.ToLower() != ".xbrl")
                        continue;
                    // The instance is read only when insData holds no contexts yet, so data
                    // already loaded by an earlier step is kept. A read failure is logged and
                    // aborts the import.
                    if (instanceDoc == InstanceFilePath && (insData == null || insData.insCtxs == null || insData.insCtxs.Count == 0))
                    {
                        try
                        {
                            insData = instance.ReadInstance(instanceDoc);
                        }
                        catch (Exception ex)
                        {
                            ApplicationLog.WriteLog(ex);
                            MsgBox.Show(MessageResource.BP02_05_EM03, MessageBoxIcon.Error);
                            return false;
                        }
                    }
                    // The first file whose lower-cased base name ends with the serial-notes word
                    // becomes serialXmlDoc; later matches are ignored once it is set.
                    if (serialXmlDoc == null)
                    {
                        var fileName = string.Empty;

                        fileName = Path.GetFileNameWithoutExtension(instanceDoc);

                        if (fileName.ToLower().EndsWith(iFileCustom.Classes.Constant.PriorYearData.SerialNotesWrod))
                            serialXmlDoc = XDocument.Load(instanceDoc);
                    }
                }
            }
            else
            {
                // In serial-note mode the instance is read straight from the input file, and notes
                // are loaded only when the notes file exists.
                insData = instance.ReadInstance(ZipFileName);
                if (File.Exists(EditXbrlData.SerialNotePath))
                    serialXmlDoc = XDocument.Load(EditXbrlData.SerialNotePath);
            }

            // An instance with no contexts ends the import; the error message is shown only in
            // import-all mode.
            if (insData == null || insData.insCtxs == null || insData.insCtxs.Count == 0)
            {
                if (toImportAll)
                    MsgBox.Show(MessageResource.BP02_05_EM09, MessageBoxIcon.Error);
                return false;
            }


            // Only required the current for tax version //
            if (InstanceFilePath.StartsWith(TempFolderPath.GetMigrationFolderPath()))
            {
                // The pre-migration taxonomy version is taken from the instance only when the
                // instance came from the migration folder; otherwise it is cleared so an older
                // value is not carried into this import.
                var tmVer = insData.insEls.Find(elem => elem.ElementId == StartupElementKeys.GetElementNameForStartupKey("_CurrTaxonomyVersion"));
                if (tmVer != null)
                    TaxonomyVersionBeforeDataMigration = tmVer.value;
            }
            else
                TaxonomyVersionBeforeDataMigration = string.Empty;
            // Prior-year imports must pass the taxonomy, UEN, currency and date checks, and the
            // user may decline at the first two.
            if (forPriorYear)
            {
                if (!CheckImportPreviousYear())
                    return false;
            }

            if (string.IsNullOrEmpty(EditXbrlData.SerialNotePath))
            {
                // In zip mode company labels are read only when the instance has exactly one
                // schema reference. The path is that reference combined with the parent folder of
                // the temp zip path.
                if (insData.SchemaRef.Count == 1)
                {
                    string companyLabel = insData.SchemaRef[0];
                    string path = Path.Combine(Path.GetDirectoryName(pathName), companyLabel);
                    ImpLblLinkBase.ReadLabelLinkBase(path);
                }
            }
            else if (File.Exists(EditXbrlData.CompanyLabelPath))
            {
                ImpLblLinkBase.ReadLabelLinkBaseFromFile(EditXbrlData.CompanyLabelPath);
            }

            // LayoutProperty.xml is optional and read from the instance's own folder.
            string layoutCustomizationFile = Path.Combine(Path.GetDirectoryName(InstanceFilePath), "LayoutProperty.xml");
            if (File.Exists(layoutCustomizationFile))
                GenDataInstance.lytElrProperties = LayoutCustomPropertiesElr.ReadXML(layoutCustomizationFile);

            /** Read the extension and standard presentation linkbases **/
            var instPresn = new ImportExtensionPresentation();
            // The presentation loaded here is cleared again on the failure returns below and in
            // the finally block.
            instPresn.LoadPresentation(schemaFile, InstanceFilePath);
            ImportPriorYearArgs args = null;

            TypedAxisDefaultLinItmHrefs = txm.GetTypedAxisDefaultLineItems();

            if (toImportAll)
            {
                if (ImportPriorYear)
                {
                    // CheckImportPriorYear takes insData by ref and may change or replace it
                    // before it is published below.
                    if (!priorYearDataHelper.CheckImportPriorYear(ref insData))
                    {
                        ImportExtensionPresentation.ClearPresentation();
                        return false;
                    }
                }
                // These static EditXbrlData fields expose the instance to the filing-information
                // steps below and are reset to null and false once those steps succeed.
                EditXbrlData.InstancePath = true;
                EditXbrlData.InsData = insData;
                EditXbrlData.oldDate = oldDates;

                /** Validate the existing date for report and registration id **/
                var filingInfoElements = FilingInformationHelper.GetFilingInformationFromTaxonomy();

                FilingInformation.ScopeFilterMgmt.LoadScopeFilter(CommonData._PackageName);
                Dictionary<string, string> fiDataFromInstance = FilingInformation.ImportData.GetFilingInformationDataFromInstance(InstanceFilePath, CommonData._PackageName, CommonData._ToolLanguage, ref checkTaxVersion, filingInfoElements);
                FilingInformationElementData.SetData(fiDataFromInstance);
                FilingInformation.ScopeFilterMgmt.LoadScopeFilter(CommonData._PackageName);

                // The filing window is built and hidden, and its submit handler is called directly
                // to validate the data. The window is shown as a dialog only when validation
                // reports errors.
                FilingInformation.FilingInformationWin filingWin = new FilingInformation.FilingInformationWin(fiDataFromInstance, filingInfoElements);
                filingWin.FormLoad(true, filingInfoElements);
                filingWin.Hide();

                filingWin.btnSubmit_Click(null, null);
                if (filingWin.IsError)
                {
                    filingWin.ShowDialog();
                    ImportExtensionPresentation.ClearPresentation();
                    return false;
                }
                if (!filingWin.IsError)
                {
                    // After successful validation, common data is taken from the instance and
                    // package startup reruns before filing information is pushed into the
                    // templates.
                    priorYearDataHelper.SetCommonDataFromInstance(insData, dtfi);
                    startUpObj.DoPackageStartup(false);
                    CommonData.SetFillingInfoinTemplates();
                }

                EditXbrlData.InstancePath = false; //** restore **//
                EditXbrlData.InsData = null; //** restore **//
                EditXbrlData.oldDate = null; //** restore **//
                args = new ImportPriorYearArgs
                {
                    flagImportAll = true
                };

            }
            else
            {
                args = new ImportPriorYearArgs
                {
                    flagImportAll = false,
                    sheetsForData = sheetsForData,
                    sheetsForCompanyLabel = sheetsForCompanyLabel,
                    OldTemplateDate = oldDates,
                    NewTemplateDate = newDates
                };
            }

            // flagImportPrior is true whenever ImportPriorYear is set; otherwise it follows
            // forPriorYear.
            if (ImportPriorYear)
                args.flagImportPrior = true; //flag added for enhancement 9743 (Import Prior Year Data)
            else
                args.flagImportPrior = forPriorYear;

            // The scale adjustment is computed only for prior-year or import-all runs. When both
            // scales are equal, AdjustmentScale is not assigned here and keeps its current value.
            if (forPriorYear || toImportAll)
            {

                // get the global scale from instance and template
                string globalScaleInst = priorYearDataHelper.GetValueFromInstanceForElementName(insData, StartupElementKeys.GetElementNameForStartupKey("GlobalScale"), null);
                string globalScaleTemp = GetPlaceholderValue.GlobalScale();

                double InstanceMultiplier = 1;
                double templateMultiplier = 1;

                if (globalScaleInst != globalScaleTemp)
                {
                    // Each label can match a scale's English or Arabic label, and an unmatched
                    // label leaves its multiplier at 1. E.g. an instance multiplier of 1000
                    // against a template multiplier of 1 gives AdjustmentScale 1000 / 1 = 1000.
                    List<ScaleDetails> scaleList = ScaleDetails.GetScales();
                    foreach (var scale in scaleList)
                    {
                        if (scale.ScaleLabel == globalScaleInst)
                            InstanceMultiplier = Convert.ToDouble(scale.ScaleMultiplier);
                        if (scale.ScaleLabel == globalScaleTemp)
                            templateMultiplier = Convert.ToDouble(scale.ScaleMultiplier);

                        if (scale.ScaleArabicLabel == globalScaleInst)
                            InstanceMultiplier = Convert.ToDouble(scale.ScaleMultiplier);
                        if (scale.ScaleArabicLabel == globalScaleTemp)
                            templateMultiplier = Convert.ToDouble(scale.ScaleMultiplier);
                    }

                    AdjustmentScale = InstanceMultiplier / templateMultiplier;
                }
            }

            /** Run in a progress form **/
            try
            {
                // ApplyLoadRestoreSettings is true only for the load call. The finally block sets
                // it true again before RestoreSettings.
                CommonData.ApplyLoadRestoreSettings = true;
                CommonData.LoadOptimizedSettings();
                CommonData.ApplyLoadRestoreSettings = false;
                // The progress form runs PopulateImportedDataInSheet with the args built above.
                // Unmatched elements are shown only after it returns.
                var pFMigrator = new ProgressForm(PopulateImportedDataInSheet, args, String.Empty, "Importing XBRL File Data",
                    "Please wait...", "Importing XBRL File Data");
                pFMigrator.RunProgressForm();

                ViewUnmatchedElements(args.flagImportAll, forPriorYear);
            }
            catch (Exception ex)
            {
                ApplicationLog.WriteLog(ex);
                MsgBox.Show(MessageResource.GEN_02, ex);
                return false;
            }
            finally
            {
                // This cleanup runs on success as well as failure, so the temp zip folder,
                // settings and loaded presentation never outlive the import.
                TempFolderPath.ResetTempZipFolderPath();
                CommonData.ApplyLoadRestoreSettings = true;
                CommonData.RestoreSettings();
                ImportExtensionPresentation.ClearPresentation();
            }
            return true;
        }

        /// <summary>
        /// Compares schemaFile exactly against the value attribute of each SchemaRef in
        /// FsmSchemas.xml from the settings folder. A match opens a non-modal popup and returns
        /// false.
        /// </summary>
        private bool CheckNotFSMFile(string instancePath, string schemaFile)
        {
            if (string.IsNullOrEmpty(instancePath))
            {
                MsgBox.Show(MessageResource.BP02_05_EM09, MessageBoxIcon.Error);
                return false;
            }
            // Check if it is FSM data import
            if (!string.IsNullOrEmpty(instancePath))
            {
                var fsmSchemas = XDocument.Load(CommonData.FolderSettingsPath + "FsmSchemas.xml");
                foreach (var item in fsmSchemas.Root.Elements("SchemaRef"))
                {
                    if (schemaFile == item.Attribute("value").Value)
                    {
                        var fsmLink = new iFileCore.UI.Forms.FsmPopupWithLink();
                        fsmLink.Show();
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Taxonomy and UEN mismatches only ask the user, and answering No cancels; currency and
        /// date mismatches always stop the import. mismatchType is reused by each check, which
        /// fills it through ref.
        /// </summary>
        private bool CheckImportPreviousYear()
        {
            // first - check for tax versions
            if (!MatchTaxonomyVersion())
            {
                var result = MsgBox.Show(MessageResource.BP02_05_EM13, MessageBoxIcon.Question);
                if (result == DialogResult.No)
                    return false;
            }
            string mismatchType = string.Empty;
            if (!MatchUEN(ref mismatchType))
            {
                // Removing "()" drops the empty parentheses the message would otherwise show when
                // mismatchType is empty.
                var result = MsgBox.Show(string.Format(MessageResource.BP02_05_EM06, mismatchType).Replace("()", ""), MessageBoxIcon.Question);
                if (result == DialogResult.No)
                    return false;
            }

            if (!MatchCurrency(ref mismatchType))
            {
                MsgBox.Show(string.Format(MessageResource.BP02_05_EM05, mismatchType), MessageBoxIcon.Error);
                return false;
            }

            if (!MatchCurrentPreviousDates(ref mismatchType))
            {
                // The date check must leave two comma-separated values, e.g. "X,Y" fills the
                // message's first and second placeholders with X and Y.
                MsgBox.Show(string.Format(MessageResource.BP02_05_EM11, mismatchType.Split(',')[0], mismatchType.Split(',')[1]), MessageBoxIcon.Error);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns null when no taxonomy is loaded or no presentation link has the given role. The
        /// role is compared case-insensitively, and the first linkbase holding a match wins.
        /// </summary>
        internal List<string> GetFilingInfoTags(string strLinkName)
        {
            List<string> tags = null;
            if (TaxonomyManaging._DTS != null)
            {
                PresentationLink filingInfoPresentationLink = null;
                foreach (var presentationLinkbase in TaxonomyManaging._DTS.PresentationLinkbases)
                {
                    if (presentationLinkbase != null && presentationLinkbase.PresentationLinks != null && presentationLinkbase.PresentationLinks.Count > 0)
                    {
                        filingInfoPresentationLink = presentationLinkbase.PresentationLinks.Find(ll =>
                            ll.Role.Equals(strLinkName, StringComparison.OrdinalIgnoreCase));
                        if (filingInfoPresentationLink != null)
                        {
                            break;
                        }
                    }
                }
                if (filingInfoPresentationLink != null)
                {
                    tags = GetAllTagsInPresentationLink(filingInfoPresentationLink.PresArcs);
                }
            }

            return tags;
        }

        private List<string> GetAllTagsInPresentationLink(List<PresentationArc> listOfArcs)
        {
            var tags = new List<string>();
            PresentationArc filingArc = null;
            // The sort happens in place, so the caller's arc list is reordered by order id.
            PresentationArc_SortByOrderID pc = new PresentationArc_SortByOrderID();
            listOfArcs.Sort(pc);
            // Find is used only to walk the arcs: the predicate always returns false, so filingArc
            // stays null and every arc target id is collected in sort order.
            filingArc = listOfArcs.Find(ll =>
            {
                tags.Add(ll.ToHref.ElId());
                if (ll.Children.Count > 0)
                    GetAllTagsInPresentationLink(ll.Children);
                return false;
            });
            return tags;
        }

        /// <summary>
        /// Runs as a progress-form callback and expects an ImportCustomizedDataArgs. The directory
        /// path is stored in the Directorypath field before the loop.
        /// </summary>
        private void PopulateImportedCustomizedDataInSheet(Object _args)
        {
            var packageName = FilingInformationElementData.GetValue(FilingInfoConstant.ReportNameElement);
            ProgressForm progForm = ProgressForm.ActiveInstance();
            ImportCustomizedDataArgs args = _args as ImportCustomizedDataArgs;
            Directorypath = args.DirectoryPath;
            foreach (var item in CommonData.layoutFileName)
            {
                //compare pakage name and sheetname from the filter
                if (item.PackageName != packageName)
                    continue;
                Worksheet _sheet = null;
                // The Sheets indexer throws when no sheet has that name, so the entry is skipped
                // rather than failing the whole import.
                try
                {
                    _sheet = CommonData._WORKBOOK.Application.Sheets[item.SheetName] as Worksheet;
                }
                catch
                {
                    continue;
                }

                if (_sheet.Visible != XlSheetVisibility.xlSheetVisible) continue;
                var registrationID = FilingInformationElementData.GetValue(FilingInfoConstant.NewRegIDElement);

                // The CSV name is built as layout file name, package name, registration id and
                // current end date in yyyyMMdd, joined by underscores, with a .csv extension. A
                // file that does not exist is skipped silently.
                var primaryReference = item.FileName + "_" + packageName + "_" + registrationID + "_" + GetPlaceholderValue.GlobalCurrentEndDate().ToString("yyyyMMdd");
                var fileName = primaryReference + ".csv";
                var fullPath = Path.Combine(Directorypath, fileName);
                if (File.Exists(fullPath))
                {
                    LayoutEditorBL laybl = new LayoutEditorBL();
                    var AreaIndexDetails = laybl.GetLayoutDetailsFromSheet(item.SheetName, true);
                    // Only the area whose layout name matches the entry is imported. A CSV that
                    // imports zero rows clears flagImportAll on the shared args object, which the
                    // caller can read afterwards.
                    var areaDetails = AreaIndexDetails.Find(ll => ll.LayoutName == item.LayoutName);
                    _sheet = CommonData._WORKBOOK.Application.Sheets[item.SheetName] as Worksheet;
                    if (areaDetails != null && _sheet.Name == item.SheetName)
                    {
                        var cnt = CommonData.importARCSV(fullPath, item.SheetName, areaDetails);
                        if (cnt == 0)
                            args.flagImportAll = false;
                    }
                }
            }
        }
    }
}
