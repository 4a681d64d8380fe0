/*
 * Moves the data of the open Excel workbook into XML files in the migration folder, and later
 * imports those files back. HandleMigration checks the template version and loads settings. It
 * then runs GenerateAutomateCode under a progress form. That method extracts each active sheet's
 * cell values, contexts, footnotes and user labels into TemplateData and round-trips it through
 * TemplateData.xml. It then builds the instance and writes the layout, presentation, tool info,
 * task and content page files. CheckAndDoMigration, called separately, runs the queued
 * ImportInstance task from Task.xml once. State passes through static members of CommonData,
 * GenDataInstance, EditXbrlData and DataStructure, so the call order inside GenerateAutomateCode
 * matters.
 */
using iFile.iFileCore.UI.Forms;
using iFile.iFileCore.Utility;
using iFile.iFileCustom.Classes;
using static iFile.iFileCustom.Classes.Constant;
using iFile.iFileCustom.Utility;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using TaxonomyLoader;
using Tasks = FilingInformation.Tasks;

namespace iFile.iFileCore.Classes
{
    class DataMigration
    {
        /// <summary>
        /// Per-sheet readers for serial-to-note and user-defined labels; only
        /// ExtractLabelNotesFromWorksheet calls them, once for each sheet that has an extended
        /// link.
        /// </summary>
        SerialNotes m_SerialNotes = new SerialNotes();
        UserLabels m_userLabels = new UserLabels();
        /// <summary>
        /// Reads and writes the migration XML files (template data, tasks, content page data) at
        /// the paths the methods below build from GetMigrationFolderPath.
        /// </summary>
        DataMigrationHelper m_DataMigrationHelper = new DataMigrationHelper();
        /// <summary>
        /// Set by GenerateAutomateCode when it catches an exception, and read by HandleMigration
        /// after RunProgressForm returns. The worker swallows its exception, so this flag is how
        /// the failure reaches the caller. It is reset just before each run.
        /// </summary>
        bool m_MigrationFailed = false;

        /// <summary>
        /// Footnote lists are loaded at the start of ExtractTemplateData and set back to null at
        /// its end, and ExtractElementInfoFromLayout searches them for every cell, so that method
        /// only works inside that window. fnsWithoutText, loaded with flag true, feeds
        /// ElementInfo.FootNote; txtsWithoutText, loaded with flag false, feeds ElementInfo.Value.
        /// </summary>
        List<FootNotes> fnsWithoutText = null;
        List<FootNotes> txtsWithoutText = null;
        /// <summary>
        /// Maps a cell key made of the column letters plus the row number, such as "C12", to the
        /// part of a sheet-scoped name after '!', so "Sheet1!Note3" gives "Note3". It is rebuilt
        /// for each sheet.
        /// </summary>
        Dictionary<string, string> ColRowRangeNames = null;

        /// <summary>
        /// isAppNeedToClose ends up true only when the version check passes, the worker did not
        /// fail and no switch errors were recorded. CheckTemplateVersion is called outside the try,
        /// so its InvalidTemplateException goes straight to the caller and no settings are loaded
        /// or restored.
        /// </summary>
        public void HandleMigration(out bool isAppNeedToClose)
        {
            isAppNeedToClose = false;
            bool versionIsCorrect = CheckTemplateVersion();
            if (versionIsCorrect)
            {
                // Set as soon as the version is accepted; each failure path below clears it again.
                isAppNeedToClose = true;
                try
                {
                    // All files below are built from GetMigrationFolderPath, so the folder path is
                    // reset before any of them is written.
                    TempFolderPath.ResetMigrationFolderPath();

                    // The flag is on only while LoadOptimizedSettings runs and again for
                    // RestoreSettings at the end; during the migration itself it is false.
                    CommonData.ApplyLoadRestoreSettings = true;
                    CommonData.LoadOptimizedSettings();
                    CommonData.ApplyLoadRestoreSettings = false;

                    // Custom sheet details must be loaded before extraction, because
                    // ExtractElementInfoFromLayout asks SheetCustomization which columns are child
                    // or child-copy columns.
                    SheetCustomization.ReadCustomSheetDetails();

                    // The progress form gets GenerateAutomateCode as its work delegate; the four
                    // strings are only messages it displays.
                    ProgressForm progressForm = new ProgressForm(new ProgressForm.VoidDelegate(GenerateAutomateCode), "Performing data migration, please wait..", "Performing data migration, please wait..", "Please wait...", "Performing data migration, please wait..");
                    m_MigrationFailed = false;
                    progressForm.RunProgressForm();
                    // The worker reports failure only through m_MigrationFailed, so the flag is
                    // checked after the form has run.
                    if (m_MigrationFailed)
                    {
                        isAppNeedToClose = false;
                    }

                    // Instance generation can record switch errors without throwing. They still
                    // count as a failure, and the message is shown here rather than in the worker.
                    if (EditXbrlData._GenerateInstanceSwitchErrors != null && EditXbrlData._GenerateInstanceSwitchErrors.Count > 0)
                    {
                        CommonData.DisplaySwitchInstanceError("ErrMigrationSwitch");
                        isAppNeedToClose = false;
                    }
                }
                catch (Exception e)
                {
                    ApplicationLog.WriteLog(e);
                    ApplicationLog.WriteLog(e);
                    MsgBox.Show(MessageResource.GEN_02, e);
                    isAppNeedToClose = false;
                }

                // Runs after success and after a caught exception alike, so the settings loaded
                // above are always restored once the version check has passed.
                CommonData.ApplyLoadRestoreSettings = true;
                CommonData.RestoreSettings();

            }
        }

        /// <summary>
        /// The work delegate run by the progress form. Any exception sets m_MigrationFailed and
        /// shows a message. The finally block drops the shared layout list and forces a collection
        /// whether the run succeeded or not.
        /// </summary>
        private void GenerateAutomateCode()
        {
            try
            {

                ProgressForm activeProgressForm = ProgressForm.ActiveInstance();
                List<string> _SheetsWithData = new List<string>();
                List<string> _SheetsWithFullView = new List<string>();
               

                // ExtractTemplateData appends one LayoutCustomPropertiesElr for each sheet with an
                // extended link, so the list must exist before extraction starts; the finally
                // block sets it back to null.
                GenDataInstance.lytElrProperties = new List<LayoutCustomPropertiesElr>();

                // Extract data from workbook
                TemplateData templateData = ExtractTemplateData(ref _SheetsWithData, ref _SheetsWithFullView);

                // Save to xml file
                m_DataMigrationHelper.SaveTemplateData(templateData, TempFolderPath.GetMigrationFolderPath() + "TemplateData.xml");

                // The data just saved is loaded back from the same file, and that loaded copy, not
                // the in-memory object, drives instance generation. The instance therefore
                // reflects exactly what was serialized to TemplateData.xml.
                string xmlPath = TempFolderPath.GetMigrationFolderPath() + "TemplateData.xml";

                // Load from xml file
                TemplateData templateData_old = m_DataMigrationHelper.LoadTemplateData(xmlPath);

                // Generate instance file
                DataMigrationInstance dataMigrationInstance = new DataMigrationInstance();
                // Generation can add entries to EditXbrlData._GenerateInstanceSwitchErrors. When
                // any exist, none of the follow-up files below are written, including Task.xml, so
                // no import is queued.
                dataMigrationInstance.CreateFileFromTemplateData(templateData_old);

                if (!(EditXbrlData._GenerateInstanceSwitchErrors != null && EditXbrlData._GenerateInstanceSwitchErrors.Count > 0))
                {
                    // The layout and presentation files are optional for the import, so a failure
                    // writing either is only logged and the run goes on. RunAutomateCode checks
                    // whether each file exists before loading it.
                    try
                    {
                        LayoutCustomPropertiesElr.WriteXML(TempFolderPath.GetMigrationFolderPath() + "LayoutProperty.xml");
                    }
                    catch (Exception ee)
                    {
                        ApplicationLog.WriteLog(ee);
                    }

                    // Generate Presentation File
                    try
                    {
                        CreatePresentationLinkbase(_SheetsWithData, _SheetsWithFullView);
                    }
                    catch (Exception ee)
                    {
                        ApplicationLog.WriteLog(ee);
                    }

                    // ToolInfo.xml is needed: once Instance.xml exists, RunAutomateCode reads the
                    // first task of this file without checking for it.
                    WriteToolInfoXml(TempFolderPath.GetMigrationFolderPath());

                    // Task.xml is written after the instance, layout, presentation and tool info
                    // files. Its presence is what CheckAndDoMigration tests to decide that an
                    // import is pending.
                    WriteTaskXml();

                    // Reads the table XML at DataStructure.TableXMLFilePath, which
                    // ExtractTemplateData sets only while it processes the filing information
                    // sheet.
                    List<BackupInformation> contentPageData = CreateContentPageData();

                    // ContentPageData.xml is written only when navigation data came back; the
                    // import is still given its path and must cope with the file being absent.
                    if (contentPageData != null && contentPageData.Count > 0)
                    {
                        m_DataMigrationHelper.SaveContentPageData(contentPageData, TempFolderPath.GetMigrationFolderPath() + "ContentPageData.xml");
                    }
                }
            }
            catch (Exception ex)
            {
                // The flag tells HandleMigration not to close the application; the exception is
                // not rethrown, so the progress form ends normally.
                m_MigrationFailed = true;
                ApplicationLog.WriteLog(ex);
                MsgBox.Show(MessageResource.GEN_02, ex);
                ApplicationLog.WriteLog(ex);
            }
            finally
            {
                // Runs on both paths and releases the per-ELR layout list that extraction filled.
                GenDataInstance.lytElrProperties = null;
                CommonData.GcCollect();
            }
        }

        /// <summary>
        /// Queues one ImportInstance task whose Instance parameter points at Instance.xml and whose
        /// TemplateName is the workbook's full path. RunAutomateCode finds both parameters by these
        /// exact names.
        /// </summary>
        private void WriteTaskXml()
        {
            Tasks tasks = new Tasks();
            Tasks.Task task = new Tasks.Task();
            task.Name = "ImportInstance";
            task.Parameters.Add(new Tasks.Parameter { Name = "Instance", Value = TempFolderPath.GetMigrationFolderPath() + "Instance.xml" });
            task.Parameters.Add(new Tasks.Parameter { Name = "TemplateName", Value = CommonData._WORKBOOK.FullName });

            tasks.TaskList.Add(task);

            m_DataMigrationHelper.SaveTasks(tasks, TempFolderPath.GetMigrationFolderPath() + "Task.xml");
        }
        /// <summary>
        /// Writes one task into ToolInfo.xml under ParentFolder. Both parameters are named "Name",
        /// and the tool language value is added first. A lookup that takes the first "Name"
        /// parameter, as RunAutomateCode does, therefore gets the tool language.
        /// </summary>
        public void WriteToolInfoXml(string ParentFolder)
        {
            Tasks tasks = new Tasks();
            Tasks.Task task = new Tasks.Task();
            task.Name = "ToolLanguage";
            task.Parameters.Add(new Tasks.Parameter { Name = "Name", Value = GetPlaceholderValue.GetToolLanguage() });
            task.Name = "PackageName";
            task.Parameters.Add(new Tasks.Parameter { Name = "Name", Value = GetPlaceholderValue.GetPackageName() });

            tasks.TaskList.Add(task);

            m_DataMigrationHelper.SaveTasks(tasks, Path.Combine(ParentFolder, "ToolInfo.xml"));
        }
        /// <summary>
        /// Loads Task.xml and deletes it at once, so a queued import is attempted at most once even
        /// if the import throws. For each ImportInstance task it restores the presentation
        /// extension, the layout properties and the tool language, and then imports Instance.xml
        /// with its label, serial note and content page files from the migration folder.
        /// </summary>
        private void RunAutomateCode()
        {
            Tasks tasks = m_DataMigrationHelper.LoadTaks(TempFolderPath.GetMigrationFolderPath() + "Task.xml");

            File.Delete(TempFolderPath.GetMigrationFolderPath() + "Task.xml");

            foreach (Tasks.Task task in tasks.TaskList)
            {
                if (task.Name == "ImportInstance")
                {
                    string templateName = "";
                    string instancePath = "";
                    if (task.Parameters != null)
                    {
                        // Both parameters must be in the task. Find returns null for a missing
                        // name, and reading Value on that null throws, which CheckAndDoMigration
                        // turns into a rethrow after deleting Task.xml.
                        instancePath = task.Parameters.Find(p => p.Name == "Instance").Value;
                        templateName = task.Parameters.Find(p => p.Name == "TemplateName").Value;
                    }

                    // Fixed file names in the migration folder that match the names
                    // GenerateAutomateCode and its helpers write.
                    string instanceFile = TempFolderPath.GetMigrationFolderPath() + "Instance.xml";
                    string labelFile = TempFolderPath.GetMigrationFolderPath() + "Label.xml";
                    string serialNoteFile = TempFolderPath.GetMigrationFolderPath() + "SerialNote.xml";
                    string contentPageDataFile = TempFolderPath.GetMigrationFolderPath() + "ContentPageData.xml";

                    // If Instance.xml is missing, the task is skipped without a message. Task.xml
                    // is already deleted, so it will not run again.
                    if (File.Exists(instanceFile))
                    {
                        // These edit flags stay set for the whole import and are cleared
                        // afterwards. CheckAndDoMigration clears EditDataTxChange again in its
                        // finally block in case the import throws.
                        EditXbrlData.EditDataTxChange = true;
                        EditXbrlData.ScopingOpenedOnEdit = false;

                        // GenerateExtension
                        string presentationFile = TempFolderPath.GetMigrationFolderPath() + "Presentation.xml";
                        // The extended presentation is loaded before the instance import so the
                        // imported facts can be placed under it; when generation failed to write
                        // the file, this step is skipped.
                        if (File.Exists(presentationFile))
                        {
                            ImportExtensionPresentation importExtensionPresentation = new ImportExtensionPresentation();
                            importExtensionPresentation.LoadExtendedPresentation(presentationFile);
                        }
                        string customLayoutFile = TempFolderPath.GetMigrationFolderPath() + "LayoutProperty.xml";
                        // Restores the same per-ELR layout list that GenerateAutomateCode built
                        // and wrote out, this time for use by the import.
                        if (File.Exists(customLayoutFile))
                        {
                            GenDataInstance.lytElrProperties = LayoutCustomPropertiesElr.ReadXML(customLayoutFile);
                        }

                        // Change the tool language to the one migrated Instance is generated in for DataMigration
                        Tasks toolInfoData = m_DataMigrationHelper.LoadTaks(TempFolderPath.GetMigrationFolderPath() + "ToolInfo.xml");
                        // The first parameter named "Name" in the first task is the tool language
                        // written by WriteToolInfoXml. Both CommonData and TaxonomyManaging get
                        // it, so the import uses the language the instance was generated in.
                        Tasks.Parameter param = toolInfoData.TaskList[0].Parameters.Find(p => p.Name == "Name");
                        CommonData._ToolLanguage = param.Value;
                        TaxonomyLoader.TaxonomyManaging.language = param.Value;

                        // Call the import file
                        // This is required only for Data Migration. Because we handle the Flow Label explicitly.
                        EditXbrlData.CallImportFile(false, instanceFile, serialNoteFile, labelFile, templateName, contentPageDataFile);

                        // Reset only on normal completion; on an exception the finally block in
                        // CheckAndDoMigration handles EditDataTxChange.
                        EditXbrlData.EditDataTxChange = false;
                        EditXbrlData.ScopingOpenedOnEdit = false;
                    }

                }
            }
        }

        public static bool CheckTemplateVersion()
        {
            try
            {
                ProjectConfig projectConfig = new ProjectConfig();
                if (!string.IsNullOrEmpty(projectConfig.VersionNo))
                {
                    // "v1.0" is matched as plain text because the Version constructor cannot parse
                    // the leading 'v'.
                    if (projectConfig.VersionNo == "v1.0")
                    {
                        // Before version 1.0.3.26, TemplateData.xml file and other required files were not generated.
                        // So, following version check is implemented
                        return true;
                    }
                    else
                    {
                        Version _XsmVersion = new Version(projectConfig.VersionNo);
                        Version _ToolVersion = new Version(ConfigurationManager.AppSettings["AppVersion"]);
                        int versionResult = _XsmVersion.CompareTo(_ToolVersion);
                        if (versionResult < 0)
                        {
                            return true;
                        }
                        else if (versionResult > 0)
                        {
                            throw new HigherVersionException();
                        }
                    }
                }
            }
            catch
            {
                throw new InvalidTemplateException();
            }
            // Equal versions and an empty VersionNo reach here, and HandleMigration then does
            // nothing.
            return false;
        }

        /// <summary>
        /// Generates taxonomy extensions for each active, unlocked sheet into GenDataInstance's
        /// static lists, then reorders and renumbers the presentation arcs and writes
        /// Presentation.xml. The helper lists are set to null right after the sheet loop, and
        /// _PrLinks and _allHycs after writing. Nothing may read them once this method returns.
        /// </summary>
        private void CreatePresentationLinkbase(List<string> _SheetsWithData, List<string> _SheetsWithFullView)
        {
            // Every list starts empty, so only the extensions generated in this run end up in the
            // presentation linkbase.
            GenDataInstance._allHycs = new List<string>();
            GenDataInstance._defaultDefArcs = new List<DefinitionArc>();
            GenDataInstance._DfLinks = new List<DefinitionLink>();
            GenDataInstance._CaLinks = new List<CalculationLink>();
            GenDataInstance._PrLinks = new List<PresentationLink>();
            GenDataInstance._NewHypercubesElements = new List<NewElement>();

            // Generate Extension according to Template
            foreach (Microsoft.Office.Interop.Excel.Worksheet ws in CommonData._WORKBOOK.Worksheets)
            {
                // Locked sheet names are compared in upper case, as in ExtractTemplateData, so
                // both passes skip the same sheets.
                if (CommonData._LOCKEDSHEETNAMES.Contains(ws.Name.ToUpper()))
                {
                    continue;
                }

                SheetEditorBL objSheetEditor = new SheetEditorBL();
                SheetDetails shtDet = objSheetEditor.GetSheetDetails(ws.Name, false, false);
                // Sheets without details or marked inactive add nothing to the extension.
                if (!(shtDet != null && shtDet.IsActive))
                {
                    continue;
                }

                int _index = 0;

                // Up to five attempts per sheet, with a forced collection after each. Unlike
                // extraction, failures are only logged. A sheet that fails five times adds
                // nothing, and the loop moves on to the next sheet.
                while (_index < 5)
                {
                    try
                    {                        
                        GenExtension genExtension = new GenExtension();
                        genExtension.CreateTaxonomyExtension(ws);
                        break;
                    }
                    catch (Exception ex)
                    {                        
                        ApplicationLog.WriteLog(ex);
                    }
                    finally
                    {
                        _index++;
                        CommonData.GcCollect();
                    }
                }
            }

            GenDataInstance._defaultDefArcs = null;
            GenDataInstance._DfLinks = null;
            GenDataInstance._CaLinks = null;
            GenDataInstance._NewHypercubesElements = null;


            // In each link, arcs whose target is a hypercube href are moved to the front. Removing
            // at i and inserting at 0 shifts the earlier arcs right by one, so i+1 is still the
            // next unvisited arc. Example: [a, H1, b, H2] becomes [H1, a, b, H2] and then [H2, H1,
            // a, b], so hypercube arcs end up first in reverse of their original order.
            foreach (PresentationLink p in GenDataInstance._PrLinks)
            {
                for (int i = 0; i < p.PresArcs.Count; i++)
                {
                    if (GenDataInstance._allHycs.Contains(p.PresArcs[i].ToHref))
                    {
                        PresentationArc pa = p.PresArcs[i];
                        p.PresArcs.RemoveAt(i);
                        p.PresArcs.Insert(0, pa);
                    }
                }

                // Orders are then renumbered from 1 for each parent label, following the list
                // order after the move. Example: arcs from A, A, B, A get orders 1, 2, 1, 3.
                List<string> uniqueLabelList = new List<string>();
                foreach (PresentationArc pa in p.PresArcs)
                {
                    if (!uniqueLabelList.Contains(pa.FromLabel))
                        uniqueLabelList.Add(pa.FromLabel);
                }

                foreach (string fromLabel in uniqueLabelList)
                {
                    int sequence = 1;
                    for (int i = 0; i < p.PresArcs.Count; i++)
                    {
                        if (p.PresArcs[i].FromLabel == fromLabel)
                        {
                            p.PresArcs[i].Order = sequence++;
                        }
                    }
                }
            }

            string xsdName = "abc.xsd";

            List<RoleType> lstRoles = new List<RoleType>();

            List<RoleRef> lstLblRefs = new List<RoleRef>();

            // Label role references are collected only when a DTS is loaded; otherwise the writer
            // gets an empty list.
            if (TaxonomyLoader.TaxonomyManaging._DTS != null)
            {
                TaxonomyManaging tm = new TaxonomyManaging();
                lstLblRefs = tm.GetAllUniqueLabelRoleRefs();
            }

            // With no presentation links, no Presentation.xml is written, and the import skips
            // that step.
            if (GenDataInstance._PrLinks.Count > 0)
            {
                try
                {
                    string pre_content = TaxonomyLoader.PresentationClasses.WritePresentationLinkbase(ref lstRoles, lstLblRefs, GenDataInstance._PrLinks, xsdName, _SheetsWithData, _SheetsWithFullView);

                    string file_patch = TempFolderPath.GetMigrationFolderPath() + "Presentation.xml";
                    XDocument preDoc = XDocument.Parse(pre_content);
                    string errorStr = string.Empty;

                    // Collects arcs whose from and to labels are equal, and in the next loop pairs
                    // of arcs in the same link with identical from and to, as text in errorStr.
                    foreach (XElement e in preDoc.Descendants("{http://www.xbrl.org/2003/linkbase}presentationArc"))
                    {
                        if (e.Attribute("{http://www.w3.org/1999/xlink}from").Value == e.Attribute("{http://www.w3.org/1999/xlink}to").Value)
                        {
                            errorStr += "FROM TO SAME " + e.Attribute("{http://www.w3.org/1999/xlink}from").Value + Environment.NewLine;
                        }
                    }

                    foreach (XElement pl in preDoc.Root.Elements("{http://www.xbrl.org/2003/linkbase}presentationLink"))
                    {
                        List<XElement> PresArcList = pl.Elements("{http://www.xbrl.org/2003/linkbase}presentationArc").ToList();
                        for (int i = 0; i < PresArcList.Count; ++i)
                        {
                            for (int j = i + 1; j < PresArcList.Count; ++j)
                            {
                                if (PresArcList[i].Attribute("{http://www.w3.org/1999/xlink}from").Value == PresArcList[j].Attribute("{http://www.w3.org/1999/xlink}from").Value
                                    && PresArcList[i].Attribute("{http://www.w3.org/1999/xlink}to").Value == PresArcList[j].Attribute("{http://www.w3.org/1999/xlink}to").Value)
                                {
                                    errorStr += "ROLE " + pl.Attribute("{http://www.w3.org/1999/xlink}role").Value + " " + PresArcList[i].Attribute("{http://www.w3.org/1999/xlink}from").Value + PresArcList[i].Attribute("{http://www.w3.org/1999/xlink}to").Value + Environment.NewLine;
                                }
                            }
                        }
                    }

                    // A failure to build or save the file is logged, not rethrown, so the
                    // migration goes on without Presentation.xml.
                    preDoc.Save(file_patch);
                }
                catch (Exception ex)
                {
                    ApplicationLog.WriteEvent("Failed to Write Presentation File in Migration");
                    ApplicationLog.WriteLog(ex);
                }
            }
            // Released even when writing was skipped or failed.
            GenDataInstance._PrLinks = null;
            GenDataInstance._allHycs = null;

        }

        /// <summary>
        /// For each sheet, applies the mapped role URI and ELR renames to the sheet details and
        /// builds the cell name map. It records full-view sheets and extracts element data with up
        /// to five attempts, then stores layout properties. The lists are passed by ref, so the
        /// caller sees any change, including _SheetsWithFullView becoming null.
        /// </summary>
        private TemplateData ExtractTemplateData(ref List<string> _SheetsWithData, ref List<string> _SheetsWithFullView)
        {
            TemplateData templateData = new TemplateData();
            SheetEditorBL objSheetEditor = new SheetEditorBL();

            fnsWithoutText = FootNotes.GetAllFootnotesWithoutText(true);
            txtsWithoutText = FootNotes.GetAllFootnotesWithoutText(false);

            bool swapExtendedLinks = true;

            // process all the worksheets
            foreach (Microsoft.Office.Interop.Excel.Worksheet ws in CommonData._WORKBOOK.Worksheets)
            {
                if (CommonData._LOCKEDSHEETNAMES.Contains(ws.Name.ToUpper()))
                {
                    continue;
                }

                SheetDetails shtDet = objSheetEditor.GetSheetDetails(ws.Name, true, true);

                // A sheet is processed only when its details load, it is active and it has a
                // SheetID.
                if(!(shtDet != null&& shtDet.IsActive && !string.IsNullOrEmpty(shtDet.SheetID) && !CommonData._LOCKEDSHEETNAMES.Contains(ws.Name.ToUpper())))
                {
                    continue;
                }

                // ws_New refers to the same worksheet object as ws. A separate variable is needed
                // because WriteSheetInformation takes it by ref.
                Microsoft.Office.Interop.Excel.Worksheet ws_New = ws;

                // Code Changed for ElrString and Long Name
                if (CommonData.MappedRoleUriParts.Count > 0)
                {
                    foreach (string key in CommonData.MappedRoleUriParts.Keys)
                    {
                        if (shtDet.ExtendedLink.StartsWith(key))
                        {
                            Startup.UnlockAllSheets(ws.Name);
                            shtDet.ExtendedLink = CommonData.MappedRoleUriParts[key] + shtDet.ExtendedLink.ElrPart();
                            shtDet.WriteSheetInformation(ref ws_New, swapExtendedLinks);
                            Startup.LockAllSheets(ws.Name);
                            break;
                        }
                    }
                }

                // Example: a link "a/b/Old" whose ElrPart maps to "New" renames the sheet to "New"
                // and turns the link into "a/b/New". The workbook is unprotected only for the
                // rename. ws is the same object, so ws.Name already holds the new name for the
                // unlock and lock calls.
                if (CommonData.MappedElrParts.ContainsKey(shtDet.ExtendedLink.ElrPart()))
                {
                    Startup objStartup = new Startup();

                    objStartup.UnProtect();
                    ws_New.Name = CommonData.MappedElrParts[shtDet.ExtendedLink.ElrPart()];
                    objStartup.Protect();
                    Startup.UnlockAllSheets(ws.Name);
                    var ext = shtDet.ExtendedLink;
                    ext = ext.Substring(0, ext.LastIndexOf('/'));
                    shtDet.ExtendedLink = ext + '/' + ws_New.Name;
                    shtDet.WriteSheetInformation(ref ws_New, swapExtendedLinks);
                    Startup.LockAllSheets(ws.Name);
                }
              

                // Names that do not resolve to a single range, or that lack '!', throw and are
                // skipped. A second name on a cell that is already mapped throws in Add, so the
                // first name wins.
                ColRowRangeNames = new Dictionary<string, string>();
                foreach (Microsoft.Office.Interop.Excel.Name xlName in ws.Names)
                {
                    if (xlName != null)
                    {
                        try
                        {
                            ColRowRangeNames.Add(xlName.RefersToRange.Column.Chr() + xlName.RefersToRange.Row, xlName.Name.Split('!')[1]);
                        }
                        catch
                        {
                        }

                    }
                }

                // Once a sheet without MinimumTagStatus appears, the caller's list is set to null.
                // No later sheet is recorded, and null is then passed on to
                // ExtractDataFromWorksheet and to the presentation writer.
                if (_SheetsWithFullView != null)
                {
                    if (!String.IsNullOrEmpty(shtDet.MinimumTagStatus))
                    {
                        if (shtDet.MinimumTagStatus == "FullView")
                        {
                            _SheetsWithFullView.Add(shtDet.SheetName);
                        }
                    }
                    else
                        _SheetsWithFullView = null;
                }

                TemplateData.GlobalVariables globalVariables = GetGlobalVariables();

                // for the sheet
                if (!String.IsNullOrEmpty(shtDet.ExtendedLink))
                {
                    ProgressForm activeProgressForm = ProgressForm.ActiveInstance();
                    activeProgressForm.SetActionName(LngLbl.Get("Performing data migration for", CommonData._ToolLanguage) + " " + ws.Name, false);

                    // Progress moves up by a fixed share per sheet, 100 divided by the worksheet
                    // count minus five, on top of the current exact percentage.
                    double sheetAction = 100.00 / (CommonData._WORKBOOK.Worksheets.Count - 5);
                    sheetAction = sheetAction + activeProgressForm._bgWorker.GetExactPercentage();
                    activeProgressForm._bgWorker.ReportProgress(sheetAction);

                    // Up to five attempts. Success clears innerException and leaves the loop.
                    // After five failures the last exception is rethrown, which aborts the whole
                    // extraction and so GenerateAutomateCode.
                    int i = 0;
                    Exception innerException = null;
                    while (i < 5)
                    {                        
                        try
                        {
                            TemplateData.ExtendedLink extendedLink = ExtractDataFromWorksheet(ws, shtDet, globalVariables, ref _SheetsWithData, ref _SheetsWithFullView);

                            // need to add check which substracts meta data extended link
                            if ((extendedLink != null && !string.IsNullOrEmpty(extendedLink.Name)))
                            {
                                templateData.ExtendedLinks.Add(extendedLink);
                            }
                            innerException = null;
                            break;
                        }
                        catch (Exception ex)
                        {                           
                            innerException = ex;                            
                        }
                        finally
                        {
                            i++;
                            CommonData.GcCollect();
                        }
                    }
                    if (innerException != null)
                        throw innerException;

                    #region PriorYearData Mapping Check
                    // Only for the filing information sheet: the taxonomy path is taken from the
                    // project config and swapped for its mapped replacement if
                    // MappedTaxonomyVersion has one. The table XML paths are then built from the
                    // taxonomy file name under the patch folder. Example: a path ending in
                    // "tax2020.xsd" gives the folder PatchFolder\tax2020 and
                    // PatchFolder\tax2020\TableXml.xml. CreateContentPageData relies on this
                    // having run.
                    if (ws.Name == WorkBookSheetNames.FilingInformation)
                    {
                        DataStructure.TaxonomySelectedFilePath = CommonData._PROJECTCONFIG.TaxonomyPath;
                        string taxVersion = GetPlaceholderValue.GetTaxonomyVersion();
                        if (CommonData.MappedTaxonomyVersion != null && CommonData.MappedTaxonomyVersion.Count > 0)
                        {
                            if (CommonData.MappedTaxonomyVersion.ContainsKey(DataStructure.TaxonomySelectedFilePath))
                            {
                                DataStructure.TaxonomySelectedFilePath = CommonData.MappedTaxonomyVersion[DataStructure.TaxonomySelectedFilePath];
                            }
                        }

                        string taxonomyName = Path.GetFileNameWithoutExtension(DataStructure.TaxonomySelectedFilePath);

                        string TableXMLNewPath = FilingInformation.Constant.PatchFolder + "\\" + taxonomyName;
                        DataStructure.TableXMLFilePath = TableXMLNewPath + "\\TableXml.xml";
                        DataStructure.XMLFolderPath = TableXMLNewPath;

                        PriorYearDataHelper priorYearDataHelper = new PriorYearDataHelper();
                        bool unMappedElementFound = priorYearDataHelper.LoadTaxonomyBeforeImport("abc", taxVersion, "abc");
                    }
                    #endregion

                    

                    #region *** Code Added for fixing update issue in @domain column sheets ***
                    // Layout details for this sheet are stored under its ElrPart in the shared
                    // list that GenerateAutomateCode writes to LayoutProperty.xml.
                    GenerateTemplate generateTemplate = new GenerateTemplate();
                    LayoutCustomPropertiesElr lytCustomPro = new LayoutCustomPropertiesElr();
                    lytCustomPro.ElrPart = shtDet.ExtendedLink.ElrPart();
                    lytCustomPro.layoutCustomProperties = generateTemplate.GetLayoutDetailsForViewToggling(ws, false);
                    GenDataInstance.lytElrProperties.Add(lytCustomPro);

                    #endregion
                }// if no empty
            }// foreach

            // The per-run caches are cleared so they do not outlive this extraction.
            fnsWithoutText = null;
            txtsWithoutText = null;
            ColRowRangeNames = null;

            List<ErrorsToDisplay> errorDisplay = new List<ErrorsToDisplay>();
            ErrorsToDisplay element = new ErrorsToDisplay();
            element.errorId = "XBRL Error";
            element.errorType = "Error";
            element.errorMesg = "No primary element but value present";
            element.errorMesgar = LngLbl.Get("No primary element but value present", "ms");

            return templateData;
        }

        /// <summary>
        /// Workbook-wide defaults. Each layout copies them through the LayoutVariables constructor
        /// and overrides only the values it defines itself.
        /// </summary>
        private TemplateData.GlobalVariables GetGlobalVariables()
        {
            TemplateData.GlobalVariables globalVariables = new TemplateData.GlobalVariables();
            globalVariables.StartDate = GetPlaceholderValue.GlobalCurrentStartDate();
            globalVariables.EndDate = GetPlaceholderValue.GlobalCurrentEndDate();
            globalVariables.Scale = GetPlaceholderValue.GlobalScale();
            globalVariables.Unit = GetPlaceholderValue.GlobalUnit();

            return globalVariables;
        }

        /// <summary>
        /// Builds one ExtendedLink per sheet, named after the sheet's extended link, holding
        /// element data from every layout plus the sheet's label notes. A null shtDet returns null,
        /// which ExtractTemplateData ignores. Exceptions go up to the retry loop in
        /// ExtractTemplateData.
        /// </summary>
        private TemplateData.ExtendedLink ExtractDataFromWorksheet(Microsoft.Office.Interop.Excel.Worksheet ws, SheetDetails shtDet, TemplateData.GlobalVariables globalVariables, ref List<string> _SheetsWithData, ref List<string> _SheetsWithFullView)
        {
            try
            {
                if (shtDet == null)
                {
                    return null;
                }

                TemplateData.ExtendedLink extendedLink = new TemplateData.ExtendedLink();
                extendedLink.Name = shtDet.ExtendedLink;

                Dictionary<int, List<CalculationPart>> multipleCalculationParts = null;

                if (TaxonomyLoader.TaxonomyManaging._DTS != null)
                {
                    CalculationSheetHelper calSheetHelper = new CalculationSheetHelper();
                }

                List<LayoutDetails> lytDet = shtDet.Layouts;
                for (int i = 0; i < lytDet.Count; i++)
                {
                    LayoutDetails lyt = lytDet[i];

                    // A layout date overrides the global one only when it is not
                    // DateTime.MinValue, and scale or unit only when non-empty; otherwise the
                    // global value stays.
                    TemplateData.LayoutVariables layoutVariables = new TemplateData.LayoutVariables(globalVariables);
                    DateTime startDate = GetPlaceholderValue.GetLayoutStartDate(ref ws, ref lyt);
                    if (startDate != DateTime.MinValue)
                    {
                        layoutVariables.StartDate = startDate;
                    }

                    DateTime endDate = GetPlaceholderValue.GetLayoutEndDate(ref ws, ref lyt);
                    if (endDate != DateTime.MinValue)
                    {
                        layoutVariables.EndDate = endDate;
                    }

                    string scale = GetPlaceholderValue.GetLayoutScale(ref ws, ref lyt);
                    if (!string.IsNullOrEmpty(scale))
                    {
                        layoutVariables.Scale = scale;
                    }

                    string unit = GetPlaceholderValue.GetLayoutUnit(ref ws, ref lyt);
                    if (!string.IsNullOrEmpty(unit))
                    {
                        layoutVariables.Unit = unit;
                    }
                    // lstMultCal stays null when there are no calculation parts or none for this
                    // layout index; the exception for a missing key is swallowed.
                    List<CalculationPart> lstMultCal = null;
                    try
                    {
                        if (multipleCalculationParts != null)
                            lstMultCal = multipleCalculationParts[lyt.LayoutIndex];
                    }
                    catch
                    {
                    }

                    List<TemplateData.ElementInfo> elementInfos = ExtractElementInfoFromLayout(ws, lyt, layoutVariables, lstMultCal);
                    if (elementInfos != null)
                    {
                        extendedLink.ElementInfos.AddRange(elementInfos);
                    }
                }

                // A sheet counts as having data only when at least one cell produced an
                // ElementInfo; this list later goes to the presentation linkbase writer.
                if (extendedLink.ElementInfos != null && extendedLink.ElementInfos.Count > 0)
                {
                    _SheetsWithData.Add(ws.Name);
                }

                TemplateData.LabelNotes labelNotes = ExtractLabelNotesFromWorksheet(ws, shtDet);
                extendedLink.LabelNotes = labelNotes;

                return extendedLink;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Returns null when the layout has no #PRIM# placeholder. Otherwise it returns one
        /// ElementInfo for each visible, non-empty table cell that maps to a primary element with
        /// an href. Value, scale, unit, period and dimensions each come from the cell first and
        /// fall back to the layout values, which themselves fall back to the globals.
        /// </summary>
        private List<TemplateData.ElementInfo> ExtractElementInfoFromLayout(Microsoft.Office.Interop.Excel.Worksheet ws, LayoutDetails lyt, TemplateData.LayoutVariables layoutVariables, List<CalculationPart> lstMultCal)
        {
            try
            {
                List<TemplateData.ElementInfo> lstElementInfo = null;
                string wsName = ws.Name;

                // Get the primary placeholder in the layout
                Placeholder plcHolder = lyt.GetPlaceholderInRegion("#PRIM#", null).FirstOrDefault();
                if (plcHolder == null)
                {
                    return lstElementInfo;
                }

                // Check if the primary elements are either horizontally formatted or vertically formatted.

                bool isHorizontalPrimaryPlaceholder = lyt.IsPlaceholderHorizontal(plcHolder);

                // Orientation decides whether the zero-formula map is keyed by column letter
                // (horizontal) or by row number (vertical), and which coordinate is passed as the
                // cell address later.
                bool isHorizontal;
                if (isHorizontalPrimaryPlaceholder)
                {
                    isHorizontal = true;
                }
                else
                {
                    isHorizontal = false;
                }

                // Added for Zero Formula Calculation - START
                Dictionary<string, List<string>> dicFormulaRelatedToPrimaryElement = new Dictionary<string, List<string>>();
                // For sheets not in ListFixSheets, the formula in the table's first row
                // (horizontal) or first column (vertical) is parsed once per line for its related
                // cells. Fix sheets instead parse each zero cell's own formula later. Each key is
                // added once per pass, so Add never meets a duplicate.
                if (!CommonData.ListFixSheets.Contains(ws.Name))
                {
                    Microsoft.Office.Interop.Excel.Range cell = null;
                    if (isHorizontal)
                    {
                        for (int col = lyt.TablePlaceholder.StartCol.Asc(); col <= lyt.TablePlaceholder.EndCol.Asc(); col++)
                        {
                            // Child and child-copy columns get no entry, so a zero cell in them
                            // finds no related list.
                            if (SheetCustomization.IsChildColumnCheck(wsName, lyt.LayoutName, col.Chr()) || SheetCustomization.IsChildCopyColumnCheck(wsName, lyt.LayoutName, col.Chr()))
                            {
                                continue;
                            }

                            cell = ws.Range[col.Chr() + lyt.TablePlaceholder.StartRow];
                            List<string> cell_related_cells = new List<string>();

                            string formula = ZeroFormulaCalculation.GetFormulaForCell(ref cell);
                            if (formula != "" && formula != null)
                            {
                                // Drops the leading '=' before the formula is parsed for related
                                // cells.
                                formula = formula.Substring(1);
                                ZeroFormulaCalculation.GetRelatedFormula(formula, ws, ref cell_related_cells, isHorizontal, lyt.TablePlaceholder.StartRow.ToString());
                            }

                            dicFormulaRelatedToPrimaryElement.Add(col.Chr(), cell_related_cells);
                        }
                    }
                    else
                    {
                        for (int row = lyt.TablePlaceholder.StartRow; row <= lyt.TablePlaceholder.EndRow; row++)
                        {
                            cell = ws.Range[lyt.TablePlaceholder.StartCol + row];
                            List<string> cell_related_cells = new List<string>();

                            string formula = ZeroFormulaCalculation.GetFormulaForCell(ref cell);
                            if (formula != "" && formula != null)
                            {
                                formula = formula.Substring(1);
                                ZeroFormulaCalculation.GetRelatedFormula(formula, ws, ref cell_related_cells, isHorizontal, lyt.TablePlaceholder.StartCol);
                            }

                            dicFormulaRelatedToPrimaryElement.Add(row.ToString(), cell_related_cells);
                        }
                    }
                }
                // Added for Zero Formula Calculation - END

                lstElementInfo = new List<TemplateData.ElementInfo>();

                for (int row = lyt.TablePlaceholder.StartRow; row <= lyt.TablePlaceholder.EndRow; row++)
                {
                    // Rows are skipped entirely when hidden; the test uses the cell in the table's
                    // start column.
                    if (Convert.ToBoolean(ws.Range[lyt.TablePlaceholder.StartCol + row].EntireRow.Hidden))
                    {
                        continue;
                    }

                    int columnUpperBound = lyt.TablePlaceholder.EndCol.Asc();

                    // For this layout the column range extends to the last currency column, and
                    // the first table row is skipped.
                    if (CommonData.IsARIndebtednessLayout1(lyt))
                    {
                        columnUpperBound = CommonData.getLastColumnOfCurrencyForSectionCLayout1(lyt, ws);

                        if (row == lyt.TablePlaceholder.StartRow)
                        {
                            continue;
                        }
                    }

                    for (int col = lyt.TablePlaceholder.StartCol.Asc(); col <= columnUpperBound; col++)
                    {
                        if (col == lyt.TablePlaceholder.EndCol.Asc() + 1 || col == lyt.TablePlaceholder.EndCol.Asc() + 2)
                        {
                            // A hidden column was added (just for the drawing of a border - beyond the normal table), don't transfer its data!
                            continue;
                        }

                        string strCol = col.Chr();
                        Microsoft.Office.Interop.Excel.Range cell = ws.Range[strCol + row];
                        // Hidden columns are skipped cell by cell, since the row loop does not
                        // check them.
                        if (Convert.ToBoolean(cell.EntireColumn.Hidden))
                        {
                            continue;
                        }                        

                        // Value2 is the raw stored value; an empty value means there is nothing to
                        // migrate.
                        string cellValue = Convert.ToString(cell.Value2);
                        if (string.IsNullOrEmpty(cellValue))
                        {
                            continue;
                        }

                        string cellFormula = string.Empty;
                        // Reading Formula can throw for some cells; the cell is then treated as
                        // having no formula.
                        try
                        {
                            cellFormula = cell.Formula.ToString();
                        }
                        catch
                        {
                        }

                        // A locked formula cell that shows "0" is kept only when
                        // CheckIfChildCellContains0 reports true for its related cells; otherwise
                        // it is skipped as a computed zero. Non-zero results and unlocked formula
                        // cells always go on.
                        if (cellFormula.StartsWith("=") && Convert.ToBoolean(cell.Locked))
                        {
                            if (cellValue == "0")
                            {
                                List<string> lstRelatedFormula = null;
                                bool containsZeroNumber = false;

                                // Formulas that refer to other sheets ('!') and cells on fix
                                // sheets use their own formula. All others reuse the list prepared
                                // for their column or row, with the other coordinate as the cell
                                // address.
                                if (!CommonData.ListFixSheets.Contains(ws.Name) && !cellFormula.Contains("!"))
                                {
                                    string cellAddress = string.Empty;
                                    if (isHorizontal)
                                    {
                                        if (dicFormulaRelatedToPrimaryElement.ContainsKey(strCol))
                                        {
                                            lstRelatedFormula = dicFormulaRelatedToPrimaryElement[strCol];
                                        }
                                        cellAddress = row.ToString();
                                    }
                                    else
                                    {
                                        if (dicFormulaRelatedToPrimaryElement.ContainsKey(row.ToString()))
                                        {
                                            lstRelatedFormula = dicFormulaRelatedToPrimaryElement[row.ToString()];
                                        }
                                        cellAddress = strCol;
                                    }
                                    containsZeroNumber = ZeroFormulaCalculation.CheckIfChildCellContains0(ws, lstRelatedFormula, cellAddress, isHorizontal);
                                }
                                else
                                {
                                    List<string> cell_related_cells = new List<string>();
                                    string formula = cellFormula;
                                    if (!string.IsNullOrEmpty(formula))
                                    {
                                        formula = formula.Substring(1);
                                        ZeroFormulaCalculation.GetRelatedFormula(formula, ws, ref cell_related_cells, isHorizontal, lyt.TablePlaceholder.StartCol);
                                    }
                                    containsZeroNumber = ZeroFormulaCalculation.CheckIfChildCellContains0(ws, cell_related_cells, null, isHorizontal);
                                }

                                if (!containsZeroNumber)
                                {
                                    continue;
                                }
                            }
                        }

                        // Cells without a primary element, or whose element has no href, are not
                        // migrated.
                        PrimaryElement prmEle = GetPlaceholderValue.GetPrimaryElementForCell(strCol, row, ref ws, ref lyt, plcHolder, true);
                        if (prmEle == null)
                        {
                            continue;
                        }
                        if (string.IsNullOrEmpty(prmEle.ElHref))
                        {
                            continue;
                        }
                        
                        TemplateData.ElementInfo eleInfo = new TemplateData.ElementInfo();
                        // ElementId() of the href is the id used for the taxonomy lookup and for
                        // multiplier matching below.
                        eleInfo.Id = prmEle.ElHref.ElementId();
                        eleInfo.LabelRole = prmEle.LabelRole;

                        if (TaxonomyLoader.TaxonomyManaging._DTS != null)
                        {
                            TaxonomyManaging tm = new TaxonomyManaging();
                            XsdElement xsdEle = tm.GetXsdElementById(eleInfo.Id);

                            // For date and dateTime items, a numeric value is read as an OLE
                            // Automation date serial, which is how Excel stores dates, and
                            // anything else is parsed as text. The result is written as
                            // yyyy-MM-dd. Example: 2 becomes 1900-01-01. Text that will not parse
                            // throws and uses up one of the sheet's retry attempts.
                            if (xsdEle != null && (xsdEle.Type == "http://www.xbrl.org/2003/instance:dateItemType" || xsdEle.Type == "http://www.xbrl.org/2003/instance:dateTimeItemType"))
                            {
                                DateTime date;
                                double serial;
                                if (double.TryParse(cellValue, out serial))
                                    date = DateTime.FromOADate(serial);
                                else
                                    date = Convert.ToDateTime(cellValue);
                                cellValue = date.ToString("yyyy-MM-dd");

                            }

                            // String items in drop-down cells take the displayed text rather than
                            // the stored value.
                            if (xsdEle != null && XbrlType.IsStringType(xsdEle.Type))
                            {
                                bool IsCurrentCellTextDropDown = CheckPrimaryElement.IsCurrentCellTextDropDown(strCol, row, ref ws);
                                if (IsCurrentCellTextDropDown)
                                {
                                    cellValue = CommonData.GetExcelTextVal(cell).ReplaceHtmlEntities();
                                }
                            }

                        }

                        // For Text merging dependecy issue
                        if (CheckPrimaryElement.IsCurrentCellText(strCol, row, ref ws))
                        {
                            // Text cells take the displayed text whatever the element type, which
                            // overrides the date and drop-down handling above.
                            cellValue = CommonData.GetExcelTextVal(cell).ReplaceHtmlEntities();
                        }

                        // The multiplier stays 1 for period start and period end label roles.
                        // Otherwise it comes from the first CalculationPart with the same element
                        // id and label role.
                        double multiplier = 1;
                        if (!(eleInfo.LabelRole.ToLower().Contains(iFile.iFileCustom.Classes.Constant.CalculationSheetHelper.PeriodStartWord) || eleInfo.LabelRole.ToLower().Contains(iFile.iFileCustom.Classes.Constant.CalculationSheetHelper.PeriodEndWord)))
                        {
                            if (lstMultCal != null && lstMultCal.Count > 0)
                            {
                                foreach (CalculationPart cp in lstMultCal)
                                {
                                    if (cp.ElHref.ElementId() == eleInfo.Id && cp.LabelRole == eleInfo.LabelRole)
                                    {
                                        multiplier = cp.Multiplier;
                                        break;
                                    }
                                }
                            }

                        }

                        bool foundRTFValue = false;

                        string cellKey = strCol + row;
                        FootNotes fns = null;
                        // The cell's range name is looked up in the text list, and the first entry
                        // for this sheet and name is used. Any match stops the plain cell value
                        // being used below, even when the stored HtmlText is empty.
                        if (ColRowRangeNames.ContainsKey(cellKey))
                        {
                            string rangeName_footNote = ColRowRangeNames[cellKey];
                            fns = null;
                            foreach (FootNotes fn in txtsWithoutText)
                            {
                                if (fn.SheetID == wsName && fn.RangeName == rangeName_footNote)
                                {
                                    fns = fn;
                                    foundRTFValue = true;
                                    break;
                                }
                            }

                            if (fns != null)
                            {
                                FootNotes fsObj = FootNotes.GetFootnote(fns.SheetID, fns.RangeName, fns.RowNo, false);
                                if (!string.IsNullOrEmpty(fsObj.HtmlText))
                                {
                                    eleInfo.Value = fsObj.HtmlText;
                                }
                            }
                        }

                        // Without rich text the cell value is used. Numeric cells are rewritten as
                        // decimal times multiplier, so "250" with multiplier -1 becomes "-250".
                        if (!foundRTFValue)
                        {
                            eleInfo.Value = cellValue;

                            // For 1.0E+3 case
                            if (CheckPrimaryElement.IsCurrentCellNumber(strCol, row, ref ws))
                            {
                                double dblResult = 0;
                                if (double.TryParse(cellValue, out dblResult))
                                {
                                    // Convert.ToDecimal with the default number style rejects
                                    // exponent notation such as "1E+3", so such strings go through
                                    // ToLongString first.
                                    if (cellValue.Contains("E"))
                                    {
                                        cellValue = cellValue.ToLongString();
                                    }
                                    eleInfo.Value = ((decimal)multiplier * Convert.ToDecimal(cellValue)).ToString();
                                }
                            }
                        }

                        // A scale set on the cell wins; otherwise the layout scale is used, which
                        // may itself be the global one.
                        string scale = GetPlaceholderValue.GetLocalScale(strCol, row, ref ws, ref lyt);
                        if (string.IsNullOrEmpty(scale))
                        {
                            scale = layoutVariables.Scale;
                        }
                        eleInfo.Scale = scale;

                        string unit = GetPlaceholderValue.GetLocalUnit(strCol, row, ref ws, ref lyt);
                        if (string.IsNullOrEmpty(unit))
                        {
                            unit = layoutVariables.Unit;
                        }
                        eleInfo.Unit = unit;

                        // The same range name lookup runs against the footnote list, and the
                        // result goes to FootNote rather than Value.
                        if (ColRowRangeNames.ContainsKey(cellKey))
                        {
                            string rangeName_footNote = ColRowRangeNames[cellKey];
                            fns = null;
                            foreach (FootNotes fn in fnsWithoutText)
                            {
                                if (fn.SheetID == wsName && fn.RangeName == rangeName_footNote)
                                {
                                    fns = fn;
                                    break;
                                }
                            }

                            if (fns != null)
                            {
                                FootNotes fsObj = FootNotes.GetFootnote(fns.SheetID, fns.RangeName, fns.RowNo, true);
                                if (!string.IsNullOrEmpty(fsObj.HtmlText))
                                {
                                    eleInfo.FootNote = fsObj.HtmlText;
                                }
                            }
                        }

                        eleInfo.ContextInfo = new TemplateData.ContextInfo();

                        // A DateTime.MinValue start or end date means the cell sets no period of
                        // its own, so the layout dates are used.
                        DateTime startDate = GetPlaceholderValue.GetLocalStartDate(strCol, row, ref ws, ref lyt);
                        DateTime endDate = GetPlaceholderValue.GetLocalEndDate(strCol, row, ref ws, ref lyt);
                        if (DateTime.MinValue == startDate)
                        {
                            startDate = layoutVariables.StartDate;
                        }
                        if (DateTime.MinValue == endDate)
                        {
                            endDate = layoutVariables.EndDate;
                        }

                        eleInfo.ContextInfo.StartDate = startDate.ToString("yyyy-MM-dd");
                        eleInfo.ContextInfo.EndDate = endDate.ToString("yyyy-MM-dd");
                        string sheetName = ws.Name;

                        eleInfo.ContextInfo.HypercubeId = "";
                        List<DomainElement> doms = new List<DomainElement>();
                        // Explicit and typed dimensions for the cell are merged into one list.
                        List<DomainElement> allDmensions = GetPlaceholderValue.GetDimensionDomainForCell(strCol, row, ref ws, ref lyt, true);
                        List<DomainElement> typedDimensions = GetPlaceholderValue.GetTypedDimensionDomainForCell(strCol, row, ref ws, ref lyt);

                        if (allDmensions != null && allDmensions.Count > 0)
                        {
                            doms.AddRange(allDmensions);
                        }

                        if (typedDimensions != null && typedDimensions.Count > 0)
                        {
                            doms.AddRange(typedDimensions);
                        }

                        if (doms != null)
                        {
                            foreach (DomainElement de in doms)
                            {
                                // The restated dimension is never written into the context.
                                if (de.DimHref == TaxonomyLoader.InstanceContext.RestatedDimensionId)
                                    continue;

                                // The hypercube id comes from the first dimension that has a
                                // non-empty HycHref.
                                if (!string.IsNullOrEmpty(de.HycHref) && string.IsNullOrEmpty(eleInfo.ContextInfo.HypercubeId))
                                {
                                    eleInfo.ContextInfo.HypercubeId = de.HycHref.ElementId();
                                }

                                TemplateData.Dimension dimension = new TemplateData.Dimension();
                                dimension.Id = de.DimHref.ElementId();
                                // An empty DomHref marks a typed dimension: DomainId then holds
                                // the literal LabelValue instead of an element id.
                                if (string.IsNullOrEmpty(de.DomHref))
                                {
                                    dimension.DomainId = de.LabelValue;
                                    dimension.IsTyped = true;
                                }
                                else
                                {
                                    dimension.DomainId = de.DomHref.ElementId();
                                }

                                eleInfo.ContextInfo.Dimensions.Add(dimension);
                            }
                        }

                        // The cell reference in letters plus row, such as "C12", together with the
                        // sheet name, locates the fact in the workbook.
                        eleInfo.CellNo = strCol + row;
                        eleInfo.SheetName = sheetName;
                        eleInfo.Label = prmEle.LabelValue;

                        lstElementInfo.Add(eleInfo);
                    }
                }

                return lstElementInfo;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        private bool isRichTextCell(string cellValue)
        {
            if (cellValue == TextData.RichTextKey)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Gathers serial-to-note and user labels for primary elements and user labels for domain
        /// members. Each entry with an href becomes one TemplateData.Element in the sheet's
        /// LabelNotes.
        /// </summary>
        private TemplateData.LabelNotes ExtractLabelNotesFromWorksheet(Microsoft.Office.Interop.Excel.Worksheet ws, SheetDetails shtDet)
        {
            TemplateData.LabelNotes labelNotes = new TemplateData.LabelNotes();

            // Get the Serial to notes information
            List<PrimaryElement> lstSerialToNotes = m_SerialNotes.GetSerialToNotes(ws, shtDet);

            // Get the User defined labels information from all type of user labels
            List<PrimaryElement> lstUserLabels = m_userLabels.GetUserDefPrimLabel(ws, shtDet);

            Dictionary<string, List<DomainElement>> lstDomElements = m_userLabels.GetUserDefDomLabel(ws, shtDet);

            // Merge both user label and serial to note to write a single element - this is an optimization
            List<PrimaryElement> prmUserInfo = CombineUserLabelsAndNotes(lstSerialToNotes, lstUserLabels);

            List<DomainElement> domUserInfo = CombineDomainElement(lstDomElements);

            // add it to the template data
            foreach (PrimaryElement prmEle in prmUserInfo)
            {
                // Entries without an href are dropped.
                if (!string.IsNullOrEmpty(prmEle.ElHref))
                {
                    TemplateData.Element ele = new TemplateData.Element();

                    ele.Id = prmEle.ElHref.ElementId();
                    ele.PreferredLabel = prmEle.LabelRole;
                    ele.SerialToNote = prmEle.SerialNote;
                    ele.CompanyLabel = prmEle.UserLabel;

                    labelNotes.Elements.Add(ele);
                }
            }

            foreach (DomainElement domEle in domUserInfo)
            {
                if (!string.IsNullOrEmpty(domEle.DomHref))
                {
                    TemplateData.Element ele = new TemplateData.Element();

                    ele.Id = domEle.DomHref.ElementId();
                    // Domain member labels are always stored under the standard label role.
                    ele.PreferredLabel = "http://www.xbrl.org/2003/role/label";
                    ele.CompanyLabel = domEle.UserLabel;

                    labelNotes.Elements.Add(ele);
                }
            }

            return labelNotes;
        }

        /// <summary>
        /// Merges the two lists into the user label list. If only one list is non-null, it is
        /// returned as it is; if both are null, the result is null. Example: labels [X/r1, Y/r1]
        /// and notes [X/r1 note 5, Z/r2] give [X/r1 note 5, Y/r1, Z/r2]. Both inputs are changed:
        /// matched notes are removed, and the rest are appended to the label list.
        /// </summary>
        private List<PrimaryElement> CombineUserLabelsAndNotes(List<PrimaryElement> prmNotesInfo, List<PrimaryElement> prmuserLabelsInfo)
        {
            if (prmNotesInfo == null && prmuserLabelsInfo == null)
            {
                return null;
            }
            else if (prmNotesInfo == null && prmuserLabelsInfo != null)
            {
                return prmuserLabelsInfo;
            }
            else if (prmNotesInfo != null && prmuserLabelsInfo == null)
            {
                return prmNotesInfo;
            }

            foreach (PrimaryElement prmEle in prmuserLabelsInfo)
            {
                // Find an element in serial note
                PrimaryElement item = prmNotesInfo.Find(p => p.ElHref == prmEle.ElHref && p.LabelRole == prmEle.LabelRole);
                if (item != null)
                {
                    prmEle.SerialNote = item.SerialNote;
                }

                // Remove the found element in serial note
                prmNotesInfo.Remove(item);
            }

            // Add all the element of serial note to user labels
            prmuserLabelsInfo.AddRange(prmNotesInfo);

            return prmuserLabelsInfo;
        }

        /// <summary>
        /// Flattens every list in the dictionary and keeps the first element for each DomHref. A
        /// null dictionary gives an empty list.
        /// </summary>
        private List<DomainElement> CombineDomainElement(Dictionary<string, List<DomainElement>> domUserLabelsInfo)
        {
            List<DomainElement> allDomUserLabelsInfo = new List<DomainElement>();

            if (domUserLabelsInfo != null)
            {
                foreach (KeyValuePair<string, List<DomainElement>> entry in domUserLabelsInfo)
                {
                    foreach (DomainElement domEle in entry.Value)
                    {
                        DomainElement item = allDomUserLabelsInfo.Find(p => p.DomHref == domEle.DomHref);
                        if (item == null)
                        {
                            allDomUserLabelsInfo.Add(domEle);
                        }
                    }
                }
            }

            return allDomUserLabelsInfo;
        }

        /// <summary>
        /// Reads the table XML at the path ExtractTemplateData set and collects the distinct sheet
        /// groups. It returns the navigation data that Startup.ReadNavigation builds for those
        /// groups, which replaces the empty list assigned just before.
        /// </summary>
        private List<BackupInformation> CreateContentPageData()
        {
            List<BackupInformation> lstBackupInfo = null;

            Startup objStartup = new Startup();

            TableXml tableXml = TableXml.GetTableXml(DataStructure.TableXMLFilePath);

            List<TableXmlSheet> sheets = UtilSheetXml.GetTableXmlSheets(tableXml);

            List<string> allGroups = sheets.Select(sht => sht.Group).Distinct().ToList();

            lstBackupInfo = new List<BackupInformation>();

            lstBackupInfo = objStartup.ReadNavigation(allGroups);

            return lstBackupInfo;
        }

        /// <summary>
        /// Runs a pending import only when Task.xml exists and the workbook file is still on disk.
        /// flagIsStart stays on during the import. The finally block resets it, EditDataTxChange
        /// and TaxonomyVersionBeforeDataMigration whether the import succeeds or fails.
        /// </summary>
        internal void CheckAndDoMigration()
        {
            if (File.Exists(TempFolderPath.GetMigrationFolderPath() + "Task.xml") && File.Exists(CommonData._WORKBOOK.FullName))
            {
                try
                {
                    ActionToolMenu.flagIsStart = true;
                    RunAutomateCode();
                }
                catch (Exception ex)
                {
                    ActionToolMenu.flagIsStart = false;
                    // Covers failures before RunAutomateCode's own delete, such as an unreadable
                    // Task.xml, so a broken task is not retried. File.Delete raises no error when
                    // the file is already gone.
                    File.Delete(TempFolderPath.GetMigrationFolderPath() + "Task.xml");
                    throw ex;
                }
                finally
                {
                    PriorYearData.TaxonomyVersionBeforeDataMigration = string.Empty;
                    ActionToolMenu.flagIsStart = false;
                    EditXbrlData.EditDataTxChange = false;                   
                }
            }
        }
    }
}
