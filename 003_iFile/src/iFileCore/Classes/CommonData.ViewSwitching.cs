/*
 * Loads country and currency element lists from XML into shared static lists, looks up units, and
 * builds instance file names. It also turns Excel application settings off around bulk work and
 * back on afterwards, writes filing information answers into template sheets, and saves or prompts
 * to save the workbook. Its main job is switching a sheet between two views: the sheet is checked,
 * deleted, regenerated and refilled. Everything works on the shared _WORKBOOK and static flags, so
 * LoadOptimizedSettings and RestoreSettings are meant to be called as a pair.
 */
using Microsoft.Office.Interop.Excel;
using iFile.iFileCustom.Utility;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using iFile.iFileCore.UI.Forms;

namespace iFile.iFileCore.Classes
{
    internal partial class CommonData
    {
        /// <summary>
        /// The list is reset first, so a missing file leaves _COUNTRYELEMENT empty rather than
        /// holding an earlier load.
        /// </summary>
        public static void GetCountryElementList()
        {
            _COUNTRYELEMENT = new List<string>();
            string xmlFile = Path.Combine(FilingInformation.Constant.CommonDir + "\\CountryElement.xml");
            if (File.Exists(xmlFile))
            {
                XDocument doc = XDocument.Load(xmlFile);
                if (doc == null)
                {
                    _COUNTRYELEMENT = new List<string>();
                }
                else
                {
                    // Only direct children of the root named Element are taken, in document order,
                    // one string per element text; other nodes are ignored.
                    List<string> nodeValues = doc.Root.Elements("Element").Select(x => x.Value).ToList();
                    _COUNTRYELEMENT = new List<string>();
                    if (nodeValues != null)
                    {
                        _COUNTRYELEMENT = nodeValues;
                    }
                }
            }
        }

        /// <summary>
        /// Works like the country list, but the document comes from GetXml("CurrencyElement"), and
        /// a null result leaves _CURRENCYELEMENT empty.
        /// </summary>
        public static void GetCurrencyElementList()
        {
            _CURRENCYELEMENT = new List<string>();
            XDocument document = GetXml("CurrencyElement");
            if (document == null)
            {
                _CURRENCYELEMENT = new List<string>();
            }
            else
            {
                List<string> nodeValues = document.Root.Elements("Element").Select(p => p.Value).ToList();
                _CURRENCYELEMENT = new List<string>();
                if (nodeValues != null)
                {
                    _CURRENCYELEMENT = nodeValues;
                }
            }
        }

        /// <summary>
        /// Each call rebuilds the full unit list with all four GetUnits flags true and scans it
        /// linearly. The exact, case-sensitive label match is used, the first match wins, and null
        /// means no unit has that label.
        /// </summary>
        public static iFile.iFileCore.Classes.Unit GetUnit(string unitStr)
        {
            List<iFile.iFileCore.Classes.Unit> units = iFile.iFileCore.Classes.Unit.GetUnits(true, true, true, true);

            foreach (iFile.iFileCore.Classes.Unit unit in units)
            {
                if (unit.UnitLabel == unitStr)
                    return unit;
            }

            return null;
        }

        /// <summary>
        /// Same scan as GetUnit, but matched on UnitID instead of the label.
        /// </summary>
        public static iFile.iFileCore.Classes.Unit GetUnitFromID(string unitStr)
        {
            List<iFile.iFileCore.Classes.Unit> units = iFile.iFileCore.Classes.Unit.GetUnits(true, true, true, true);

            foreach (iFile.iFileCore.Classes.Unit unit in units)
            {
                if (unit.UnitID == unitStr)
                    return unit;
            }

            return null;
        }

        #region Performance Optimization

        /// <summary>
        /// Does nothing unless ApplyLoadRestoreSettings is set. When IsRestoreCall is true, the
        /// current screen updating, status bar, calculation and events values are saved into shared
        /// fields, the status bar and events are turned off, and the flag is cleared. Later calls
        /// therefore do not overwrite the saved state with values that are already off.
        /// </summary>
        public static void LoadOptimizedSettings()
        {
            if (ApplyLoadRestoreSettings)
            {
                try
                {
                    if (IsRestoreCall)//Apply the existing settings once
                    {
                        screenUpdate = _WORKBOOK.Application.ScreenUpdating;
                        StatusBarState = _WORKBOOK.Application.DisplayStatusBar;
                        calcState = _WORKBOOK.Application.Calculation;
                        eventsState = _WORKBOOK.Application.EnableEvents;

                        _WORKBOOK.Application.DisplayStatusBar = false;
                        _WORKBOOK.Application.EnableEvents = false;

                        IsRestoreCall = false;
                    }
                    // Screen updating is switched off on every call, including calls after the
                    // settings were already captured.
                    _WORKBOOK.Application.ScreenUpdating = false;
                }
                catch (Exception ex)
                {
                    // Interop failures are logged and swallowed, so the caller goes on with
                    // whatever settings were applied before the failure.
                    ApplicationLog.WriteLog(ex);
                }
            }
        }

        /// <summary>
        /// Restores the settings turned off by LoadOptimizedSettings, and only when
        /// ApplyLoadRestoreSettings is set.
        /// </summary>
        public static void RestoreSettings()
        {
            if (ApplyLoadRestoreSettings)
            {
                try
                {
                    // Set before the interop calls so the next LoadOptimizedSettings captures
                    // fresh values even if one of the calls below throws.
                    IsRestoreCall = true;
                    _WORKBOOK.Application.ScreenUpdating = true;
                    _WORKBOOK.Application.DisplayStatusBar = StatusBarState;
                    _WORKBOOK.Application.EnableEvents = true;
                }
                catch (Exception ex)
                {
                    ApplicationLog.WriteLog(ex);
                }
            }
        }

        #endregion

        #region   Get Initial File Name Of Instance

        /// <summary>
        /// The name is report name, identifier and period end date as yyyyMMdd, joined by
        /// underscores. For example, report name R and identifier X give R_X_ followed by the
        /// eight-digit date. When no end date is known (DateTime.MinValue), today's date is used.
        /// </summary>
        public static string GetInitialFileName()
        {
            string identifierValue = GetPlaceholderValue.GetIdentifier();
            DateTime periodDate = GetPlaceholderValue.GlobalCurrentEndDate();
            if (periodDate == DateTime.MinValue)
                periodDate = DateTime.Now;

            string fileName = FilingInformationElementData.GetValue(FilingInfoConstant.ReportNameElement) + "_" + identifierValue + "_" + periodDate.ToString("yyyyMMdd");
            return fileName;
        }

        #endregion

        #region "Load/Restore Settings for ACRA Templates"
        /// <summary>
        /// Saves the comment indicator, actions pane AutoRecover and formula bar settings into
        /// shared fields, then applies fixed values. There is no exception handling here, so an
        /// interop failure reaches the caller.
        /// </summary>
        public static void LoadAcraTemplateSettings()
        {
            _CommentSetting = _WORKBOOK.Application.DisplayCommentIndicator;
            _AutoRecoverSetting = _WORKBOOK.ActionsPane.AutoRecover;
            _DisplayFormulaBar = _WORKBOOK.Application.DisplayFormulaBar;

            _WORKBOOK.Application.DisplayCommentIndicator = XlCommentDisplayMode.xlCommentIndicatorOnly;
            _WORKBOOK.ActionsPane.AutoRecover = false;
            _WORKBOOK.Application.WindowState = XlWindowState.xlMaximized;
            _WORKBOOK.Application.Calculation = XlCalculation.xlCalculationAutomatic;
        }

        /// <summary>
        /// Writes fixed values rather than the fields saved by LoadAcraTemplateSettings. Any
        /// failure is ignored.
        /// </summary>
        public static void RestoreAcraTemplateSettings()
        {

            try
            {
                _WORKBOOK.Application.DisplayFormulaBar = true;
                _WORKBOOK.Application.DisplayCommentIndicator = XlCommentDisplayMode.xlCommentIndicatorOnly;
                _WORKBOOK.ActionsPane.AutoRecover = false;
            }
            catch
            {
            }
        }

        /// <summary>
        /// The scope-of-filing sheet is filled first, then the general info sheet; a sheet missing
        /// from the workbook is skipped.
        /// </summary>
        public static void SetFillingInfoinTemplates()
        {
            Worksheet ws = CommonUtilExcel.WorkbookSheet(iFile.iFileCustom.Classes.Constant.ControlsUI.ScopeOfFilingQuestions);
            if (ws != null)
            {
                SetGeneralInfoSheet(ws);
            }

            ws = CommonUtilExcel.WorkbookSheet(iFile.iFileCustom.Classes.Constant.ControlsUI.GeneralInfoSheet);
            if (ws != null)
            {
                SetGeneralInfoSheet(ws);
            }
        }

        /// <summary>
        /// For each layout, walks the rows of its table placeholder and finds the element in the
        /// start column. The stored filing information value is written into that cell when the
        /// element is non-abstract and its ID is a key of FilingInformationElementData. Sheets are
        /// unlocked for the whole pass and relocked in finally, even when an exception propagates.
        /// </summary>
        public static void SetGeneralInfoSheet(Worksheet ws)
        {
            Startup.UnlockAllSheets(ws.Name);
            try
            {
                if (ws != null)
                {
                    SheetDetails sheetDetail = new SheetEditorBL().GetSheetDetails(ws.Name, true, true);
                    LayoutEditorBL obj_layoutEditorBL = new LayoutEditorBL();

                    TaxonomyLoader.TaxonomyManaging taxonomyManaging = new TaxonomyLoader.TaxonomyManaging();


                    foreach (LayoutDetails layout in sheetDetail.Layouts)
                    {
                        // Layouts of type LytHyc are skipped unless the sheet is listed in
                        // ListFixSheets.
                        if (layout.LayoutType == "LytHyc" && !ListFixSheets.Contains(sheetDetail.SheetName))
                            continue;

                        Placeholder placeHolder = layout.TablePlaceholder;

                        for (int row = placeHolder.StartRow; row <= placeHolder.EndRow; row++)
                        {
                            // A local copy is needed because a foreach variable cannot be passed
                            // by ref; GetPrimaryElementForCell may reassign only this copy.
                            var layoutDetail = layout;
                            PrimaryElement element = GetPlaceholderValue.GetPrimaryElementForCell(placeHolder.StartCol, row, ref ws, ref layoutDetail, placeHolder, true);
                            if (element != null)
                            {
                                TaxonomyLoader.XsdElement xsElement = taxonomyManaging.GetElementDetailByHref(element.ElHref);
                                // Abstract elements get no value, and the continue also skips the
                                // Locked step for this row.
                                if (xsElement.IsAbstract)
                                    continue;

                                // The data dictionary is fetched again for every row that has an
                                // element.
                                Dictionary<string, string> filingElementData = FilingInformationElementData.GetData();
                                foreach (string elementKey in filingElementData.Keys)
                                {
                                    if (elementKey == element.ElHref.ElementId())
                                    {
                                        // Text format "@" is set before writing, so Excel keeps
                                        // values such as leading-zero codes or date-like strings
                                        // exactly as stored.
                                        ws.Range[layout.TablePlaceholder.StartCol + row.ToString(), Missing.Value].NumberFormat = "@";
                                        // Custom dropdown elements show the description returned
                                        // by GetDesc instead of the stored code.
                                        if(FilingInformation.CustomDropdown.IsCustomDropdown(elementKey))
                                        {
                                            ws.Range[layout.TablePlaceholder.StartCol + row.ToString(), Missing.Value].Value2 = FilingInformation.CustomDropdown.GetDesc(elementKey, filingElementData[elementKey]);
                                        }
                                        else
                                            ws.Range[layout.TablePlaceholder.StartCol + row.ToString(), Missing.Value].Value2 = filingElementData[elementKey];
                                        if (ws.Name == iFile.iFileCustom.Classes.Constant.ControlsUI.ScopeOfFilingQuestions)
                                        {
                                            // On the scope sheet an empty answer is marked with
                                            // dotted diagonal borders in both directions, using
                                            // colour index 16.
                                            if (string.IsNullOrEmpty(filingElementData[elementKey]))
                                            {
                                                Range cell = ws.Range[layout.TablePlaceholder.StartCol + row.ToString(), Missing.Value];
                                                cell.Borders[XlBordersIndex.xlDiagonalUp].ColorIndex = 16;
                                                cell.Borders[XlBordersIndex.xlDiagonalDown].ColorIndex = 16;

                                                cell.Borders[XlBordersIndex.xlDiagonalUp].LineStyle = XlLineStyle.xlDot;
                                                cell.Borders[XlBordersIndex.xlDiagonalDown].LineStyle = XlLineStyle.xlDot;
                                            }
                                        }
                                        // Only the first matching key is written.
                                        break;
                                    }
                                }
                                // On other sheets, every row that has a non-abstract element loses
                                // its data validation and gets a solid fill with colour index 2,
                                // whether or not a value was written.
                                if (ws.Name != iFile.iFileCustom.Classes.Constant.ControlsUI.ScopeOfFilingQuestions)
                                {
                                    ws.Range[layout.TablePlaceholder.StartCol + row.ToString(), Missing.Value].Validation.Delete();
                                    ws.Range[layout.TablePlaceholder.StartCol + row.ToString(), Missing.Value].Interior.Pattern = XlPattern.xlPatternSolid;
                                    ws.Range[layout.TablePlaceholder.StartCol + row.ToString(), Missing.Value].Interior.ColorIndex = 2;
                                }
                            }
                            // Each row reached is marked Locked, including rows with no element;
                            // in Excel this takes effect only while the sheet is protected.
                            ws.Range[layout.TablePlaceholder.StartCol + row.ToString(), Missing.Value].Locked = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                Startup.LockAllSheets(ws.Name);
            }
        }


        /// <summary>
        /// IdentifierCell has the form "Sheet!Cell", and the cell value must convert to a boolean
        /// such as "True". A missing '!', a missing sheet, an empty cell or any other text makes
        /// the method return false.
        /// </summary>
        public static bool StartupDataSaved()
        {
            string[] idenifer = null;
            try
            {
                idenifer = _APPCONFIG.IdentifierCell.Split('!');
                Range rng = (_WORKBOOK.Sheets[idenifer[0]] as Worksheet).Range[idenifer[1], Missing.Value];
                return System.Convert.ToBoolean(System.Convert.ToString(rng.Value2));
            }
            catch
            {
                return false;
            }
        }

        #endregion

        #region "Thread Memory Management"

        /// <summary>
        /// Declares extra memory pressure, runs several full collections and waits for a full
        /// collection where the runtime supports it. Collecting more than once lets memory held by
        /// objects finalized in an earlier pass be reclaimed in a later one. Afterwards the
        /// workbook is reactivated, and failures there are ignored.
        /// </summary>
        public static void GcCollect()
        {
            GC.AddMemoryPressure(209715200);
            GC.Collect();
            GC.Collect();
            GC.Collect();
            try { GC.WaitForFullGCComplete(); } catch (NotImplementedException) { } // not implemented on Mono
            GC.Collect();

            try
            {
                _WORKBOOK.Activate();
            }
            catch
            {

            }
        }


        #endregion

        /// <summary>
        /// Returns true only when the workbook has a sheet named MainSheet whose Z1 value equals
        /// the marker string exactly. A missing sheet or any other interop failure yields false.
        /// </summary>
        internal static Boolean IsiFileWorkbook(Workbook Wb)
        {
            try
            {
                if (Wb != null)
                {
                    Worksheet xlsTemp1 = (Worksheet)Wb.Sheets["MainSheet"];
                    string wbGuid = Convert.ToString(((Microsoft.Office.Interop.Excel._Worksheet)xlsTemp1).get_Range("Z1", Missing.Value).Value2);
                    if (wbGuid == "{9D464D58-4FAD-4758-A826-6A433BFB4418}")
                        return true;

                }
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// Depth-first search that checks the files of a folder before descending into its
        /// subfolders, in the order GetDirectories returns them. The name match is exact and
        /// case-sensitive, the first hit is returned, and null means not found. An unreadable
        /// directory throws to the caller.
        /// </summary>
        public static string SearchFile(string fileName, string baseDir)
        {

            DirectoryInfo dirInfo = new DirectoryInfo(baseDir);
            foreach (FileInfo file in dirInfo.GetFiles())
            {
                if (file.Name == fileName)
                    return file.FullName;
            }
            foreach (DirectoryInfo dir in dirInfo.GetDirectories())
            {
                string path = SearchFile(fileName, dir.FullName);
                if (path != null) return path;
            }
            return null;
        }

        /// <summary>
        /// A failure while building the instance, or any reported switch errors, stops the method
        /// before the sheet is touched. On success the layout properties are read, the sheet is
        /// deleted and regenerated in the requested view, and its restated and company data are
        /// re-added. Facts and filing information are then re-imported. The layout properties must
        /// be read before deletion because they are reapplied afterwards.
        /// </summary>
        public static void SwitchView(object args)
        {
            //Argument holds name and min view type
            Hashtable htArgs = args as Hashtable;
            string shtName = htArgs["shtnam"] as string;
            // Unboxing happens outside the try, so a missing "ismin" key throws straight to the
            // caller.
            bool isMin = (bool)htArgs["ismin"];

            Worksheet ws = _WORKBOOK.Worksheets[shtName] as Worksheet;

            List<string> lstSheets = new List<string>();
            lstSheets.Add(ws.Name);

            // Progress text is updated only when a progress form is active.
            iFile.iFileCore.UI.Forms.ProgressForm frm = iFile.iFileCore.UI.Forms.ProgressForm.ActiveInstance();
            if (frm != null)
                frm.SetActionName("Switching View for " + ws.Name, false);
            try
            {
                GenerateInstance gi = new GenerateInstance(true);
                // The second argument is false here, while SwitchViewMultipleCheck passes true for
                // the same sheet-level call.
                gi.GenerateInstanceForMinTagFullTag(ws.Name, false);

                // A message reported through externalException is turned into an exception so it
                // takes the same error path as a thrown one.
                if((gi.externalException != null && gi.externalException != string.Empty))
                {                    
                    throw new Exception(gi.externalException);
                }
            }
            catch (Exception ex)
            {
                // The flag is forced true so RestoreSettings really turns screen updating and
                // events back on. OutOfMemoryException is neither logged nor shown.
                ApplyLoadRestoreSettings = true;
                RestoreSettings();
                if (ex.GetType() != typeof(OutOfMemoryException))
                {
                    ApplicationLog.WriteLog(ex);
                    MsgBox.Show(MessageResource.GEN_02, ex);
                }
                return;
            }

            // Non-null switch errors are shown under the key ErrMinViewLinkSwitch with the
            // original arguments, and the sheet is left as it was.
            if (iFile.iFileCore.UI.Forms.EditXbrlData._GenerateInstanceSwitchErrors != null)
            {
                DisplaySwitchInstanceError("ErrMinViewLinkSwitch", iFile.iFileCore.UI.Forms.EditXbrlData._GenerateInstanceSwitchErrors, args as Hashtable);
                return;
            }
            GenerateTemplate generateTemplate = new GenerateTemplate();
            // Captured while the old sheet still exists; the list is reused in steps 8 and 9 after
            // the sheet is rebuilt.
            List<LayoutCustomProperties> layoutCustomPropertiesList = generateTemplate.GetLayoutDetailsForViewToggling(ws, true);

            string viewName = ws.Name;

            //1. Delete sheet
            SheetEditorBL objSheet = new SheetEditorBL();
            // After this, ws points at a deleted sheet until it is fetched again, so only the
            // saved names are used for the next steps.
            objSheet.DeleteWorksheet(ws.Name);

            //2. Load pres if any
            if (!string.IsNullOrEmpty(TextData.PresPath))
            {
                ImportExtensionPresentation iPres = new ImportExtensionPresentation();
                iPres.LoadPresentation(TextData.PresPath);
            }

            Dictionary<string, bool> dsShtMin = new Dictionary<string, bool>();
            // This single-entry map tells GenerateSelectedTemplate which view to build for this
            // sheet.
            dsShtMin.Add(viewName, isMin);
            //3. Regenerate template
            generateTemplate.GenerateSelectedTemplate(lstSheets, dsShtMin, true);

            //4. Adding restated fields
            try
            {
                // UnlockAllSheets is called again before each editor step and before the sheet is
                // fetched again.
                Startup.UnlockAllSheets(viewName);
                CustomDateEditor objCustomDateEditor = new CustomDateEditor();
                objCustomDateEditor.AddRemoveRestatedInDefaultExtLink(viewName);

                //5. Update Company Date Details
                Startup.UnlockAllSheets(viewName);
                GroupCompanyEditor objCompanyEditor = new GroupCompanyEditor();
                objCompanyEditor.AddRemoveCompanyInDefaultExtLink(viewName);

                //7 Refresh the workbook for applied worksheet and re assing the updated instance of worksheet
                Startup.UnlockAllSheets(viewName);
                // The sheet is looked up again by name because the old reference belongs to the
                // deleted sheet.
                ws = _WORKBOOK.Worksheets[viewName] as Worksheet;

                //8. set here last save value formatting and note no. etc
                generateTemplate.SetLayoutDetailsForViewToggling(ws, layoutCustomPropertiesList, isMin);

            }
            catch (Exception ex)
            {
                // The failure is logged, and the regenerated sheet is looked up again so the
                // import below does not work on the deleted one.
                ApplicationLog.WriteLog(ex);
                ws = _WORKBOOK.Worksheets[viewName] as Worksheet;
            }
            Startup.UnlockAllSheets(viewName);
            //9. import focts data from instance
            PriorYearData priorData = new PriorYearData();
            ImportPriorYearArgs obj_ImportPriorYearArgs = new ImportPriorYearArgs();
            // Facts are read from TextData.instPath into the regenerated sheet.
            priorData.ImportDataFromInstance(TextData.instPath, ws.Name, false, false);
            // The import leaves out the filing information facts; they come from the startup answers.
            SetFillingInfoinTemplates();
            // Company and serial notes are restored from the list captured before deletion.
            generateTemplate.SetCompanyandSerialNotes(ws, layoutCustomPropertiesList);
            Startup.LockAllSheets(viewName);

            FootNotesBL footNotesBL = new FootNotesBL(false);
            // Text block footnotes are synced with other worksheets after the sheet is relocked.
            footNotesBL.SyncTextBlockWithOtherWorksheet(ws);

            // Both paths are cleared, so a later switch without a new presentation path skips step
            // 2.
            TextData.instPath = "";
            TextData.PresPath = "";

            // When the first actions pane control is the standard toolbox and its PanelContainer
            // is tagged "Help", the Help command is run again.
            if (_WORKBOOK.ActionsPane.Controls.Count > 0)
            {
                iFile.iFileCustom.UI.UserControls.StandardToolBox stb = _WORKBOOK.ActionsPane.Controls[0] as iFile.iFileCustom.UI.UserControls.StandardToolBox;
                if (stb != null)
                {
                    System.Windows.Forms.Panel panel = stb.Controls.Find("PanelContainer", true)[0] as System.Windows.Forms.Panel;
                    if (Convert.ToString(panel.Tag) == "Help")
                    {
                        stb.ExecuteCommand("Help");
                    }
                }
            }
        }

        #region "Fill Country with country Code"
        /// <summary>
        /// Each country entry is expected as "Name (CC...)". The text before the first '(' is
        /// trimmed into the name, and the two characters after it become the key, so "Singapore
        /// (SG)" maps "SG" to "Singapore". An entry without '(' makes Substring throw, and a
        /// repeated code makes Add throw.
        /// </summary>
        public static void FillCountryWithCode()
        {
            List<string> countryList = null;

            _COUNTRY = new Dictionary<string, string>();

            countryList = GetCountryListFromXML();

            string countryName = string.Empty;
            string countryCode = string.Empty;

            foreach (string Element in countryList)
            {
                int pos = Element.IndexOf("(");

                countryName = Element.Substring(0, pos).Trim();
                countryCode = Element.Substring(pos + 1, 2);

                _COUNTRY.Add(countryCode, countryName);
            }

        }

        #endregion

        /// <summary>
        /// Only checks sheets and does not change them; the dictionary's bool values are not read.
        /// The shared error list is replaced first, then each sheet's switch errors are appended to
        /// it. The first exception ends the loop, and errors gathered so far are kept.
        /// </summary>
        public static void SwitchViewMultipleCheck(object args)
        {
            Dictionary<string, bool> sheetList = args as Dictionary<string, bool>;

            iFile.iFileCore.UI.UserControls.SwitchValidationUserControl.ConsolidatedSwitchErros = new List<ErrorsToDisplay>();

            foreach (string sheet in sheetList.Keys)
            {
                try
                {
                    GenerateInstance gi = new GenerateInstance(true);
                    gi.GenerateInstanceForMinTagFullTag(sheet, true);

                    if ((gi.externalException != null && gi.externalException != string.Empty))
                    {
                        throw new Exception(gi.externalException);
                    }
                }
                catch (Exception ex)
                {
                    if (ex.GetType() != typeof(OutOfMemoryException))
                    {
                        ApplicationLog.WriteLog(ex);
                        ApplicationLog.WriteLog(ex);
                        MsgBox.Show(MessageResource.GEN_02, ex);
                    }
                    break;
                }

                if (iFile.iFileCore.UI.Forms.EditXbrlData._GenerateInstanceSwitchErrors != null)
                {

                    iFile.iFileCore.UI.UserControls.SwitchValidationUserControl.ConsolidatedSwitchErros.AddRange(iFile.iFileCore.UI.Forms.EditXbrlData._GenerateInstanceSwitchErrors);
                    // The per-sheet field is reset so the next sheet's errors are not appended on
                    // top of these.
                    iFile.iFileCore.UI.Forms.EditXbrlData._GenerateInstanceSwitchErrors = null;
                }
            }
        }

        #region "Check If Excel is alredy saved"
        /// <summary>
        /// Returns at once while any modal form is open. isTemplateOpen is set when the workbook is
        /// an existing file on disk that is not .xltx; such a workbook is saved quietly when it has
        /// unsaved changes, with save errors ignored. New or .xltx workbooks go to
        /// PromptForSaveExcelTemplate, unless a prompt is already open.
        /// </summary>
        public static void SaveThisExcelFile()
        {
            bool isTemplateOpen = false;


            foreach (Form frm in System.Windows.Forms.Application.OpenForms)
            {
                if (frm.Modal == true)
                    return;
            }
            
            //Check if it is an existing workbook other than an XLTX template
            if ((_WORKBOOK != null) && !string.IsNullOrEmpty(_WORKBOOK.FullName) && File.Exists(_WORKBOOK.FullName))
            {
                // The extension is upper-cased and the dot trimmed, so "Report.XLTX" and
                // "report.xltx" both count as .xltx.
                if (System.IO.Path.GetExtension(_WORKBOOK.FullName).ToUpper().Trim('.') != "XLTX")
                {
                    isTemplateOpen = true;
                }
            }

            if (isTemplateOpen)
            {
                if (!_WORKBOOK.Saved)
                {
                    try
                    {
                        _WORKBOOK.Save();
                    }
                    catch { }
                }
                return;
            }
            else
            {
                if (!_IsPromptOpen)
                    PromptForSaveExcelTemplate();
            }
        }
        #endregion
    }
}
