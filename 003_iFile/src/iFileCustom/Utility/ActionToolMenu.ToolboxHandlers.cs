/*
 * Handles toolbox actions against the Excel workbook held in CommonData._WORKBOOK: switching tool
 * language, calculating parent domain values for layouts, opening the rule repository and autosave
 * forms, showing the task pane, running XBRL and annexture generation, importing prior-year XBRL
 * data and clearing rich text from text-block cells. Several handlers first call CheckDoubleClick
 * and then resolve the active cell through GetPlaceholderLayoutForActiveCell, which chains
 * SheetEditorBL sheet details, LayoutEditorBL layout lookup and placeholder lookup. The generation
 * handlers record the active sheet, column and row beforehand and reselect that cell afterwards.
 * Shared state lives in static CommonData, DataStructure and FilingInformation members, not in
 * fields of this class.
 */
using FileProcessor;
using iFile.iFileCore.Classes;
using iFile.iFileCore.UI.Forms;
using iFile.iFileCustom.Classes;
using iFile.iFileCustom.UI.UserControls;
using iFile.iFileCustom.UI.Forms;
using System;
using System.Data;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;
using System.IO;
using System.Xml;
using System.Collections.Generic;
using System.Linq;

namespace iFile.iFileCustom.Utility
{
    public partial class ActionToolMenu
    {
        private void ChangeLanguage()
        {
            // When Excel rejects selecting the active sheet, the handler ends silently without
            // asking anything.
            if (!CheckDoubleClick()) return;

            // Only a No answer stops here; any other dialog result goes on to switch the language.
            if (MsgBox.Show("Are you sure want to change tool language?", MessageBoxIcon.Question) == DialogResult.No)
            {
                return;
            }

            GenerateFormat _GenFormat = new GenerateFormat();
            // A value of "ms" runs the English button handler and "en" runs the Arabic one; any
            // other value changes nothing, but the notes preview below is still disposed.
            if (CommonData._ToolLanguage == "ms")
            {
                _GenFormat.CmdEnglishLanguageBtn_Click();
            }
            else if (CommonData._ToolLanguage == "en")
            {
                _GenFormat.CmdArabicLanguageBtn_Click();
            }

            // NotesPreview closed because when PreviewWorkbook will be called, it will take handle of the old activesheet (it is disposed now because of change in langauge) 
            NotesPreview.DisposeNotesPreview();
        }

        /// <summary>
        /// Resolves the active cell to a layout, asks whether to work on that layout or on every
        /// layout of the sheet, runs the parent domain calculation on each chosen layout, and
        /// refreshes row and column visibility only when all of them succeed.
        /// </summary>
        private void CalculateParentDomain()
        {
            if (!CheckDoubleClick()) return;

            Excel.Worksheet activeSheet = (Excel.Worksheet)CommonData._WORKBOOK.ActiveSheet;
            // The startup sheet holds no layouts to calculate, so it is rejected before any cell
            // lookup.
            if (activeSheet.Name == CommonData._PROJECTCONFIG.StartupSheet)
            {
                MsgBox.Show("This option is not available for Startup Sheet", MessageBoxIcon.Asterisk);
                return;
            }

            string colName = ""; int rowNo = 0; Placeholder plc = null; LayoutDetails lyt = null;
            // On success this fills colName, rowNo, plc and lyt from the active cell; false means
            // the cell lies outside any active layout or placeholder.
            if (!GetPlaceholderLayoutForActiveCell(ref colName, ref rowNo, ref plc, ref lyt))
            {
                MsgBox.Show("Please select a Cell that is part of layout", MessageBoxIcon.Asterisk);
                return;
            }
            // A zero row gets the same message as a cell outside any layout.
            if (rowNo == 0)
            {
                MsgBox.Show("Please select a Cell that is part of layout", MessageBoxIcon.Asterisk);
                return;
            }

            // The dialog sets both IsCanceled and ForCurrentLayout, which decide whether anything
            // runs and on which layouts.
            ForLayoutForSheet frmDisplayForForLayoutForSheet = new ForLayoutForSheet(LngLbl.Get("Calculate parent domain values for ", CommonData._ToolLanguage));
            frmDisplayForForLayoutForSheet.ShowDialog();

            if (!frmDisplayForForLayoutForSheet.IsCanceled)
            {
                LayoutDomainAddDelete layDomAdEdt = new LayoutDomainAddDelete();
                SheetEditorBL _SheetEditorBL = new SheetEditorBL();
                // Sheet details are fetched again here because the lookup above only returned the
                // single layout under the cursor.
                SheetDetails sheetDetails = _SheetEditorBL.GetSheetDetails(activeSheet.Name, true, true);
                List<LayoutDetails> lytColl = null;
                if (frmDisplayForForLayoutForSheet.ForCurrentLayout)
                {
                    List<LayoutDetails> allLytForCurrArea = new List<LayoutDetails>();
                    allLytForCurrArea.Add(lyt);  // Add current layout
                    lytColl = allLytForCurrArea;
                }
                else
                {
                    // This is the list held by sheetDetails itself, so the in-place Reverse below
                    // also changes the order seen through sheetDetails.Layouts.
                    lytColl = sheetDetails.Layouts; // all layouts
                }
                // With layouts [A, B, C] the loop runs C, then B, then A.
                lytColl.Reverse(); // reverse, save from detail to summary

                // One list is shared across every layout call, so whatever one call adds is
                // visible to the calls after it.
                List<ExemptHyp> exempHyp = new List<ExemptHyp>();
                bool isSuccessfull = true; // to check whether we have calculated for all the layouts or returning false
                foreach (LayoutDetails layout in lytColl)
                {
                    bool isComplete = layDomAdEdt.GetLayoutDomainParentCalculation(activeSheet, layout, exempHyp, ref isSuccessfull);
                    // A single incomplete layout stops the whole run, so later layouts are skipped
                    // and the show/hide refresh below never happens.
                    if (!isComplete)
                    {
                        MsgBox.Show(LngLbl.Get("Error in the calculation of parent domain in sheet layout", CommonData._ToolLanguage), MessageBoxIcon.Asterisk);
                        return;
                    }
                }

                // If a call cleared isSuccessfull but still returned true, the loop goes on and
                // the method ends with no message and no refresh.
                if (isSuccessfull)
                {
                    ScopingShowHide scopShowHide = new ScopingShowHide();
                    scopShowHide.SetAllShowHideSheetRowColumns(activeSheet.Name);
                    MsgBox.Show(LngLbl.Get("The calculation of parent domain is completed", CommonData._ToolLanguage), MessageBoxIcon.Asterisk);
                }
            }
        }

        #region Accreditation


        /// <summary>
        /// Returns true when a rule repository form is already open; it then shows an error and
        /// restores and focuses the last matching form it found.
        /// </summary>
        private bool CheckForRuleRepository()
        {
            bool isFormOpen = false; Form openForm = null;
            foreach (Form _form in System.Windows.Forms.Application.OpenForms)
            {
                if (_form.GetType() == typeof(FrmEditRuleRepository))
                {
                    openForm = _form;
                    isFormOpen = true;
                }
            }

            if (isFormOpen)
            {
                MsgBox.Show(MessageResource.BP06_10_EM06, MessageBoxIcon.Error);
                // openForm is set in the same branch that sets isFormOpen, so this check holds
                // whenever the outer one does.
                if (openForm != null)
                {
                    openForm.WindowState = FormWindowState.Normal;
                    openForm.Activate();
                }
            }

            return isFormOpen;
        }

        /// <summary>
        /// GenerateReviewCopy and GenerateAGMCopy pass the same workbook and arguments and differ
        /// only in the second argument given to GetWorkBook.
        /// </summary>
        private void GenerateReviewCopy()
        {
            ActionReportGenerator objActionReportGenerator = new ActionReportGenerator();
            objActionReportGenerator.GetWorkBook(CommonData._WORKBOOK, 1, false, string.Empty);
        }

        private void GenerateAGMCopy()
        {
            ActionReportGenerator objActionReportGenerator = new ActionReportGenerator();
            objActionReportGenerator.GetWorkBook(CommonData._WORKBOOK, 3, false, string.Empty);
        }

        /// <summary>
        /// Closes the first open rule repository form, saves company labels for the current
        /// registration number, then builds a fresh form and shows it, or an error when the new
        /// form's m_notToShow is set.
        /// </summary>
        private void EditRuleRepository()
        {
            foreach (Form _form in System.Windows.Forms.Application.OpenForms)
            {
                if (_form.GetType() == typeof(FrmEditRuleRepository))
                {
                    _form.Close();
                    break;
                }
            }

            ActionAutoTag _ActAutoTag = new ActionAutoTag();
            // Labels are saved before the new form is constructed.
            _ActAutoTag.SaveCompanyLabels(DataStructure.CompanyRegistrationNo);

            FrmEditRuleRepository _frmERuleRepository = new FrmEditRuleRepository();
            // m_notToShow is read straight after construction, so it reflects whatever the
            // constructor decided.
            if (!_frmERuleRepository.m_notToShow)
            {
                _frmERuleRepository.Show();
                _frmERuleRepository.Activate();
            }
            else
            {
                MsgBox.Show(MessageResource.BP02_07_EM11, MessageBoxIcon.Error);
            }
        }

        #endregion

        #region Autosave
        /// <summary>
        /// Closes the first open autosave form and shows a new one without a modal dialog, so at
        /// most one such form opened from here stays open.
        /// </summary>
        private void SetAutoSaveTime()
        {
            foreach (Form _form in System.Windows.Forms.Application.OpenForms)
            {
                if (_form.GetType() == typeof(AutoSaveWorkbook))
                {
                    _form.Close();
                    break;
                }
            }

            AutoSaveWorkbook _autoSaveForm = new AutoSaveWorkbook();
            _autoSaveForm.Show();
        }
        #endregion

        #region Right Click Popup
        /// <summary>
        /// Makes the workbook actions pane visible and turns on both the document action task pane
        /// and the "Task Pane" command bar.
        /// </summary>
        private void ShowRightClickPopUp()
        {
            // originally VBA   CommonData._WORKBOOK.ActionsPane.Display is used in place of the below code
            CommonData._WORKBOOK.ActionsPane.Visible = true;
            (CommonData._WORKBOOK.Application).DisplayDocumentActionTaskPane = true;
            (CommonData._WORKBOOK.Application).CommandBars["Task Pane"].Visible = true;
        }
        #endregion

        #region Validate
        /// <summary>
        /// Runs genins.GenerateInstanceAll under a progress form, then closes the annexture report
        /// if it is open and reselects the sheet and cell that were active on entry.
        /// </summary>
        private void ValidateDocument(GenerateInstance genins)
        {
            string sheetName = ((Excel.Worksheet)CommonData._WORKBOOK.ActiveSheet).Name;
            // The column number is turned into a column name that, joined with rowNo, forms the
            // address used to reselect the cell once generation finishes.
            string clmName = ExtensionMethods.Chr((CommonData._WORKBOOK.Application).ActiveCell.Column);
            int rowNo = (CommonData._WORKBOOK.Application).ActiveCell.Row;

            ProgressForm _progress = new ProgressForm(genins.GenerateInstanceAll, "Generate XBRL", "Initialising Generation Process", MessageResource.InsGen_01, "Generating XBRL data");
            // The progress form drives the passed delegate; the closing and reselection steps
            // below run only after RunProgressForm returns.
            _progress.RunProgressForm();

            // annexture report close if opened
            FileProcessor.ExcelSheet.Instance.CloseIfOpened(ValidationForm.annextureReport);

            ((Excel.Worksheet)CommonData._WORKBOOK.Sheets[sheetName]).Select(Type.Missing);
            ((Excel.Worksheet)CommonData._WORKBOOK.Sheets[sheetName])[clmName + rowNo, Type.Missing].Select();
        }

        /// <summary>
        /// Mirrors ValidateDocument but runs ValidateAnnexture and afterwards closes the XBRL
        /// report instead of the annexture report.
        /// </summary>
        private void ValidateAnnextureDocument(GenerateAnnextureCSV genins)
        {
            string sheetName = ((Excel.Worksheet)CommonData._WORKBOOK.ActiveSheet).Name;
            string clmName = ExtensionMethods.Chr((CommonData._WORKBOOK.Application).ActiveCell.Column);
            int rowNo = (CommonData._WORKBOOK.Application).ActiveCell.Row;

            ProgressForm _progress = new ProgressForm(genins.ValidateAnnexture, "Generate TXT Report", "Initialising Generation Process", MessageResource.InsGen_01, "Generating Annexutre report data");
            _progress.RunProgressForm();

            // xbrl report close if opened
            FileProcessor.ExcelSheet.Instance.CloseIfOpened(ValidationForm.xbrlReport);

            ((Excel.Worksheet)CommonData._WORKBOOK.Sheets[sheetName]).Select(Type.Missing);
            ((Excel.Worksheet)CommonData._WORKBOOK.Sheets[sheetName])[clmName + rowNo, Type.Missing].Select();
        }
        #endregion

        #region Document Generation
        /// <summary>
        /// Runs GenerateInstanceAll directly on a new GenerateInstance built with true, with no
        /// progress form, then returns the cursor to the starting cell.
        /// </summary>
        private void GenerateDocument()
        {
            string sheetName = ((Excel.Worksheet)CommonData._WORKBOOK.ActiveSheet).Name;
            string clmName = ExtensionMethods.Chr((CommonData._WORKBOOK.Application).ActiveCell.Column);
            int rowNo = (CommonData._WORKBOOK.Application).ActiveCell.Row;
            GenerateInstance _generateInstance = new GenerateInstance(true);
            _generateInstance.GenerateInstanceAll();

            ((Excel.Worksheet)CommonData._WORKBOOK.Sheets[sheetName]).Select(Type.Missing);
            ((Excel.Worksheet)CommonData._WORKBOOK.Sheets[sheetName])[clmName + rowNo, Type.Missing].Select();
        }
        #endregion

        #region PriorYearData
        /// <summary>
        /// Imports XBRL data from a chosen zip or xml file, either as prior-period data or as data
        /// for all periods, then reloads the taxonomy and copies the imported values into the
        /// workbook.
        /// </summary>
        public void PriorYearData(bool forPriorPeriod)
        {
            try
            {
                // Equivalent to !forPriorPeriod || !CommonData._IsFirstyrIPO: an all-periods
                // import always proceeds, while a prior-period import is refused for a first-year
                // IPO filing.
                if ((forPriorPeriod && !CommonData._IsFirstyrIPO) || !forPriorPeriod)
                {
                    // This flag stays set for the whole import and is cleared in the finally block
                    // whatever the outcome.
                    EditXbrlData.FromToolboxPriorYear = true;
                    PriorYearData _PriorYearData = new PriorYearData();
                    OpenFileDialog dialog = new OpenFileDialog();
                    dialog.Title = "Import XBRL for " + (forPriorPeriod ? "prior period" : "all periods");
                    dialog.Filter = "Zip Files(*.zip)|*.zip|Xml Files(*.xml)|*.xml";
                    if (dialog.ShowDialog() == DialogResult.OK)
                    {
                        // The extension check ignores case, so ".Zip" also matches; a zip must
                        // exist on disk, an xml passes on its extension alone, and any other
                        // extension does nothing.
                        if ((File.Exists(dialog.FileName) && Path.GetExtension(dialog.FileName).ToUpper() == ".ZIP") || Path.GetExtension(dialog.FileName).ToUpper() == ".XML")
                        {
                            // Only OK continues; Cancel leaves the workbook unchanged.
                            if (MsgBox.Show(MessageResource.BP02_05_EM02, MessageBoxIcon.Warning, MessageBoxButtons.OKCancel) == DialogResult.OK)
                            {
                                // The static FilingInformation settings for package, language,
                                // culture and scope filter are set before the file is handed over,
                                // and SetFilesFromZipFile is called for xml files too.
                                FilingInformation.LauncherScreen.PackageName = CommonData._PackageName;
                                FilingInformation.LauncherScreen.ToolLanguage = CommonData._ToolLanguage;
                                FilingInformation.FilingInformationWin.SetApplicationCulture(false);
                                FilingInformation.ScopeFilterMgmt.LoadScopeFilter(CommonData._PackageName);
                                FilingInformation.ImportData.SetFilesFromZipFile(dialog.FileName);

                                Startup _startup = new Startup();
                                bool isLoadSucess = false;
                                if (forPriorPeriod)
                                {
                                    isLoadSucess = FilingInformation.ImportData.CallLoadPriorYearData(dialog.FileName, FilingInformationElementData.GetData());

                                    // The taxonomy is reloaded whether or not the load succeeded.
                                    _startup.LoadTaxonomyAtStart(DataStructure.TaxonomySelectedFilePath);

                                    if (isLoadSucess) // just to ratain the values of the previous year setting
                                    {
                                        // Dates are parsed day first with "/" as the separator; a
                                        // value that fails to parse leaves the matching stored
                                        // date as it was, because dt is assigned only on success.
                                        DateTime dt = DateTime.MinValue;
                                        System.Globalization.DateTimeFormatInfo dtFormat = new System.Globalization.DateTimeFormatInfo();
                                        dtFormat.DateSeparator = "/";
                                        dtFormat.ShortDatePattern = "dd/MM/yyyy";

                                        if (DateTime.TryParse(FilingInformationElementData.GetValue(FilingInfoConstant.ReportStartDateID), dtFormat, System.Globalization.DateTimeStyles.None, out dt))
                                        {
                                            CurrentStartEndDateForImportPrior._CurrStartDate = dt;
                                        }
                                        if (DateTime.TryParse(FilingInformationElementData.GetValue(FilingInfoConstant.ReportEndDateID), dtFormat, System.Globalization.DateTimeStyles.None, out dt))
                                        {
                                            CurrentStartEndDateForImportPrior._CurrEndDate = dt;
                                        }
                                        if (DateTime.TryParse(FilingInformationElementData.GetValue(FilingInfoConstant.PrevStartDateID), dtFormat, System.Globalization.DateTimeStyles.None, out dt))
                                        {
                                            CurrentStartEndDateForImportPrior._PrevStartDate = dt;
                                        }
                                        if (DateTime.TryParse(FilingInformationElementData.GetValue(FilingInfoConstant.PrevEndDateID), dtFormat, System.Globalization.DateTimeStyles.None, out dt))
                                        {
                                            CurrentStartEndDateForImportPrior._PrevEndDate = dt;
                                        }

                                        // Imported values reach the workbook only after a
                                        // successful load.
                                        _PriorYearData.ImportDataValuesFromInstance(false);
                                    }
                                }
                                else
                                {
                                    // The all-periods path uses CallImportFile and sets no stored
                                    // start or end dates.
                                    isLoadSucess = FilingInformation.ImportData.CallImportFile(dialog.FileName, FilingInformationElementData.GetData());

                                    _startup.LoadTaxonomyAtStart(DataStructure.TaxonomySelectedFilePath);

                                    if (isLoadSucess)
                                    {
                                        _PriorYearData.ImportDataValuesFromInstance(false);
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Reached only for a prior-period import on a first-year IPO filing.
                    MsgBox.Show(MessageResource.BP02_01_EM30, MessageBoxIcon.Error);
                }
            }
            catch (Exception ex)
            {
                ApplicationLog.WriteLog(ex);
                ApplicationLog.WriteLog(ex);
                // The exception is logged before the generic error is shown, and the finally block
                // still resets the import flags.
                MsgBox.Show(MessageResource.GEN_02, ex);
            }
            finally
            {
                EditXbrlData.FromToolboxPriorYear = false;
                // Reset on every exit path so that later imports start from a cleared IsImportData
                // value.
                FilingInformation.FilingInformationWin.IsImportData = 0;
            }
        }

        #endregion

        #region GetPlaceholder for Active Cell

        /// <summary>
        /// Serves as a gate for the handlers: it tries to select the active sheet and turns any
        /// exception into false instead of letting it propagate.
        /// </summary>
        public static bool CheckDoubleClick()
        {
            try
            {
                ((Excel.Worksheet)CommonData._WORKBOOK.Application.ActiveSheet).Select(Type.Missing);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Get Placeholder from Activecell
        /// </summary>
        public static bool GetPlaceholderLayoutForActiveCell(ref string colName, ref int rowNo, ref Placeholder plc, ref LayoutDetails lyt)
        {
            // should work from the next version
            if (CommonData._WORKBOOK.Application.ActiveWorkbook.Name != CommonData._WORKBOOK.Name)
                return false;

            // colName and rowNo are set before any lookup, so a caller receives them even when the
            // method later returns false.
            Excel.Worksheet _activeSheet = (Excel.Worksheet)CommonData._WORKBOOK.ActiveSheet;
            int colNo = CommonData._WORKBOOK.Application.ActiveCell.Column;
            int row = CommonData._WORKBOOK.Application.ActiveCell.Row;

            colName = colNo.Chr();
            rowNo = row;

            SheetEditorBL _SheetEditorBL = new SheetEditorBL();
            // The sheet must have details and be marked active; otherwise there is no layout to
            // search.
            SheetDetails sheetDetails = _SheetEditorBL.GetSheetDetails(_activeSheet.Name, true, false);
            if (!(sheetDetails != null && sheetDetails.IsActive))
            {
                return false;
            }
            List<LayoutDetails> currentActiveLaySheet = sheetDetails.Layouts;
            if (!(currentActiveLaySheet != null && currentActiveLaySheet.Count > 0))
            {
                return false;
            }

            LayoutEditorBL _LayoutEditorBL = new LayoutEditorBL();
            // Picks, from the sheet's layouts, the one whose area holds the given column and row;
            // null means the cell is outside every layout.
            lyt = _LayoutEditorBL.GetLayoutForCell(colNo.Chr(), row, ref currentActiveLaySheet);
            if (lyt == null)
            {
                return false;
            }
            // The layout is filled from its coordinates on the sheet before the placeholder
            // lookup, which reads lyt.
            _LayoutEditorBL.GetLayoutDetailsFromLayoutCordinates(ref _activeSheet, ref lyt, true);

            plc = _LayoutEditorBL.GetPlaceholderForCell(colNo.Chr(), row, ref lyt);
            if (plc == null)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// GetPlaceholderForActiveCell
        /// </summary>
        public static bool GetPlaceholderLayoutForCell(ref string colName, ref int rowNo, ref Placeholder plc, ref LayoutDetails lyt, ref SheetDetails shtDet)
        {
            // should work from the next version
            if (CommonData._WORKBOOK.Application.ActiveWorkbook.Name != CommonData._WORKBOOK.Name)
                return false;

            Excel.Worksheet _activeSheet = (Excel.Worksheet)CommonData._WORKBOOK.ActiveSheet;
            // An empty or null column name, or a row below 1, returns false without any lookup.
            if (!(colName == null || colName == string.Empty || rowNo < 1))
            {
                // The column name is turned into a number and back with Chr so the lookups get the
                // same column form as in GetPlaceholderLayoutForActiveCell.
                int colNo = colName.Asc();
                int row = rowNo;

                SheetEditorBL _SheetEditorBL = new SheetEditorBL();
                // Sheet details passed in are reused, and ones fetched here are returned through
                // the ref, so a caller that checks many cells fetches them only once.
                if (shtDet == null)
                {
                    shtDet = _SheetEditorBL.GetSheetDetails(_activeSheet.Name, true, false);
                }

                if (!(shtDet != null && shtDet.IsActive))
                {
                    return false;
                }
                List<LayoutDetails> currentActiveLaySheet = shtDet.Layouts;
                if (!(currentActiveLaySheet != null && currentActiveLaySheet.Count > 0))
                {
                    return false;
                }

                LayoutEditorBL _LayoutEditorBL = new LayoutEditorBL();
                lyt = _LayoutEditorBL.GetLayoutForCell(colNo.Chr(), row, ref currentActiveLaySheet);
                if (lyt == null)
                {
                    return false;
                }
                _LayoutEditorBL.GetLayoutDetailsFromLayoutCordinates(ref _activeSheet, ref lyt, true);

                plc = _LayoutEditorBL.GetPlaceholderForCell(colNo.Chr(), row, ref lyt);
                if (plc == null)
                {
                    return false;
                }
                return true;
            }
            return false;
        }
        #endregion

        #region Clear Richtext
        /// <summary>
        /// Deletes the rich text stored for the active text-block cell after checking the workbook,
        /// the sheet, the layout placeholder and the cell content.
        /// </summary>
        private void ClearRichText()
        {
            if (!CheckDoubleClick()) return;

            // should work from the next version
            if (CommonData._WORKBOOK.Application.ActiveWorkbook.Name != CommonData._WORKBOOK.Name)
                return;

            Excel.Worksheet _activeSheet = (Excel.Worksheet)CommonData._WORKBOOK.ActiveSheet;
            // The startup sheet, a cell outside a layout, a non-table placeholder and a
            // non-text-block cell all get the same BP03_05_EM03 error.
            if (_activeSheet.Name == CommonData._PROJECTCONFIG.StartupSheet)
            {
                MsgBox.Show(MessageResource.BP03_05_EM03, MessageBoxIcon.Error);
                return;
            }

            string colName = string.Empty; int rowNo = 0; Placeholder plc = null; LayoutDetails lyt = null;
            if (!GetPlaceholderLayoutForActiveCell(ref colName, ref rowNo, ref plc, ref lyt))
            {
                MsgBox.Show(MessageResource.BP03_05_EM03, MessageBoxIcon.Error);
                return;
            }

            // Only cells whose placeholder id is "#TABLE#" can hold text blocks that this handler
            // clears.
            if (plc.PlaceholderId != "#TABLE#")
            {
                MsgBox.Show(MessageResource.BP03_05_EM03, MessageBoxIcon.Error);
                return;
            }

            if (CheckPrimaryElement.IsCurrentCellTextBlock(colName, rowNo, ref _activeSheet))
            {
                object cellValue = (CommonData._WORKBOOK.Application).ActiveCell.Value2;
                // An empty cell or one still showing the "Add Text Block" prompt has nothing to
                // clear.
                if (string.IsNullOrEmpty(Convert.ToString(cellValue)) || cellValue.ToString() == "Add Text Block")
                {
                    MsgBox.Show(MessageResource.BP03_05_EM04, MessageBoxIcon.Error);
                    return;
                }


                // Only a cell holding TextData.RichTextKey asks for confirmation, where Cancel or
                // No stops; any other non-empty value is deleted without a prompt.
                if (cellValue != null && cellValue.ToString() == TextData.RichTextKey)
                {
                    DialogResult result = MsgBox.Show(MessageResource.BP03_05_EM01, MessageBoxIcon.Question);
                    if (result == DialogResult.Cancel || result == DialogResult.No)
                    {
                        return;
                    }
                }

                FootNotesBL _footNotesBl = new FootNotesBL(false);
                // The success message appears only when DeleteFootNote returns true; a false
                // result ends the handler without any message.
                if (_footNotesBl.DeleteFootNote(rowNo, colName, ref _activeSheet))
                {
                    MsgBox.Show(MessageResource.BP03_05_EM05, MessageBoxIcon.Asterisk);
                }
            }
            else
            {
                MsgBox.Show(MessageResource.BP03_05_EM03, MessageBoxIcon.Error);
            }
        }
        #endregion

    }

}
