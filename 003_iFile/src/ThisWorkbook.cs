using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using Microsoft.Office.Interop.Excel;
using Microsoft.Office.Core;
using Microsoft.VisualBasic;
using System.Diagnostics;
using System.Threading;
using System.Globalization;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading.Tasks;
using System.Configuration;
using System.Drawing;

using iFile.iFileCore.Classes;
using iFile.iFileCore.UI.Forms;
using iFile.iFileCore.UI.UserControls;
using iFile.iFileCustom.Classes;
using iFile.iFileCustom.UI.UserControls;
using iFileConstant = FilingInformation.Constant;
using Excel = Microsoft.Office.Interop.Excel;
using TaxonomyLoader;


using MouseKeyboardActivityMonitor;
using iFile.iFileCustom.Utility;

namespace iFile
{
    #region logic sheet
    [Microsoft.VisualStudio.Tools.Applications.Runtime.StartupObject(0)]
    [System.Security.Permissions.PermissionSet(System.Security.Permissions.SecurityAction.Demand, Name = "FullTrust")]
    public sealed partial class ThisWorkbook : Microsoft.Office.Tools.Excel.WorkbookBase
    {

        #region "Private members"
        private PasteSpecial objPasteSpecial = new PasteSpecial();
        public System.Windows.Forms.Timer timer = null;

        private FileStream lockStream;

        private bool isWorkbookClosing = false;
        private bool IsNavigator = false;

        #endregion

        #region Fields

        public const float HdrRowHeight = 60f;
        public const float HdrWidth = 141f;
        public const string SpaceStr = "";

        private KeyboardHookListener k_keyListener;

        public bool FromSaveCopy = false;

        #endregion

        #region "Event Handlers"

        /// <summary>
        /// Thisworkbook Startup Will Call Initialize Values
        /// </summary>
        private void ThisWorkbook_Startup(object sender, System.EventArgs e)
        {
            if (CommonData._IsExcelAsSourceDoc)
            {
                CommonData._IsExcelAsSourceDoc = false;
                return;
            }

            SetApplicationCulture();

            int workbooks = 0;

            foreach (Microsoft.Office.Interop.Excel.Workbook wb in this.Application.Workbooks)
            {
                try
                {
                    bool foundWorkbook = CommonData.IsiFileWorkbook(wb);
                    if (foundWorkbook)
                    {
                        this.Application.Windows[wb.Name].Visible = true;
                        this.Application.ActiveWindow.Visible = true;
                    }
                    wb.Activate();

                    workbooks++;
                }
                catch { } // Exception if wb.Name not found
            }

            CommonData._WORKBOOK = this;


            // Pass the current instance of template to Var in iFileCustom as well. 
            // This is to avoid referrence of iFileCore.Classes from iFileCustomDll
            iFile.iFileCustom.Classes.DataStructure.WORKBOOK = this;
            CommonData.FolderSettingsPath = iFileConstant.ConfigurationFolder;

            #region Template Load Startup

            // set the CommonData._PROJECTCONFIG object
            CommonData._PROJECTCONFIG = new ProjectConfig();

            #region Open Link File In New Application

            if (!(workbooks <= 1 && this.Application.ActiveWindow != null))
            {
                bool isOpenedNew = CallOpenFileInNewApplicationExe(false, false, this.FullName);
                if (isOpenedNew)
                {
                    return;
                }
            }

            #endregion

            if (CheckLock())
            {
                MsgBox.Show(MessageResource.BP07_EM04, MessageBoxIcon.Error);
                CloseExcel();
                return;
            }

            bool CanContinue = TakeWriteLock();
            if (CanContinue)
            {
                MsgBox.Show(MessageResource.BP07_EM04, MessageBoxIcon.Error);
                CloseExcel();
                return;
            }

            try
            {
                string shtname = null;

                CommonData.iFileFolder = iFileConstant.iFileFolder;
                CommonData.excelTemplateFolder = iFileConstant.BaseDir + "ExcelTemplates";

                // Load the form version details
                FilingInformation.FormVersiondetails.LoadVersionDetails(iFileConstant.CommonDir + "VersionDetails.xml");

                bool IsPrompUserFilingInfo = false;
                Startup startup = new Startup();

                // Sets the filing info selected by user
                // IsPrompUserFilingInfo will be set in this method
                if (!CommonData._PROJECTCONFIG.IsAnnexture)
                {
                    startup.SetFilingInfoList(ref IsPrompUserFilingInfo);
                }

                // Set  CommonData._APPCONFIG 
                CommonData._APPCONFIG = new ApplicationConfig();

                // Sets the version and package from FilingInfo.FormVersionPath
                if (!CommonData._PROJECTCONFIG.IsAnnexture)
                {
                    startup.SetTaxonomyPath();
                }
                InitializeValues();
                startup.LoadCommonStartupXmls(this.FullName);


                if (CommonData._PROJECTCONFIG.IsAnnexture)
                {
                    startup.DoPackageStartup(IsPrompUserFilingInfo);

                    Microsoft.Office.Interop.Excel.Worksheet AnnextureSheet = null;


                    string messageString = "";
                    shtname = CommonData.GetAnnextureSheetName();
                    if (!string.IsNullOrEmpty(shtname))
                    {
                        try
                        {
                            AnnextureSheet = Sheets[shtname] as Worksheet;
                        }
                        catch
                        {
                            this.Close(Type.Missing, Type.Missing, Type.Missing);
                            return;
                        }
                    }
                    else
                    {
                        this.Close(Type.Missing, Type.Missing, Type.Missing);
                        return;
                    }
                    if (CommonData._PROJECTCONFIG.AnnextureName == AnnextureNameKey.BOAnnexure)
                    {
                        messageString = "Annexure_Benefical Owner";
                    }
                    else if (CommonData._PROJECTCONFIG.AnnextureName == AnnextureNameKey.SeniorManagementAnnexure)
                    {
                        messageString = "Annexure_Name of Senior Management in Place of Beneficial Owner";
                    }
                    else if (CommonData._PROJECTCONFIG.AnnextureName == AnnextureNameKey.NomineeDirectorAnnexure)
                    {
                        messageString = "Annexure_Nominee Director";
                    }
                    else
                    {
                        CloseExcel();
                        return;
                    }

                    if (!File.Exists(this.FullName))
                    {
                        Range headerRng = AnnextureSheet.get_Range("A1");
                        headerRng.EntireRow.RowHeight = HdrRowHeight;
                        try
                        {
                            iFileCore.Classes.Startup.UnlockAllSheets(shtname);
                            Microsoft.Office.Interop.Excel.Shape Image = (Microsoft.Office.Interop.Excel.Shape)AnnextureSheet.Shapes.AddPicture(CommonData.iFileFolder + "\\Images\\Templateheader.png", MsoTriState.msoTrue, MsoTriState.msoCTrue, 5, 2, HdrWidth, 58);
                            Image.Placement = Microsoft.Office.Interop.Excel.XlPlacement.xlFreeFloating;
                            Image.ZOrder(MsoZOrderCmd.msoSendToBack);

                            Range profileTitleRng = AnnextureSheet.get_Range("A2", Type.Missing);
                            profileTitleRng.EntireRow.RowHeight = HdrRowHeight;

                            AnnextureSheet.get_Range("A2", "DZ2").Interior.Color = GenerateFormat.BlueHeaderColor;
                            AnnextureSheet.get_Range("A2", Type.Missing).EntireRow.RowHeight = 18;
                            AnnextureSheet.get_Range("A2", Type.Missing).Font.Name = "Verdana";
                            AnnextureSheet.get_Range("A2", Type.Missing).Font.Color = GenerateFormat.FontColorWhite;
                            AnnextureSheet.get_Range("A2", Type.Missing).VerticalAlignment = XlVAlign.xlVAlignCenter;
                            AnnextureSheet.get_Range("A2", Type.Missing).Value2 = messageString ?? "";
                            AnnextureSheet.get_Range("A2", Type.Missing).Select();
                            Range A1 = AnnextureSheet.get_Range("A1", Type.Missing);
                        }
                        catch (Exception ex)
                        {
                            throw ex;
                        }
                        finally
                        {
                            iFileCore.Classes.Startup.LockAllSheets(shtname);
                        }
                    }
                    iFileCore.Classes.Startup.UnlockAllSheets(shtname);
                    GenerateFormat fmt = new GenerateFormat();

                    fmt.DeleteToolboxShapes(AnnextureSheet);
                    int intToolposition = 180;
                    intToolposition = fmt.CreateToolBoxImage(AnnextureSheet, intToolposition, CommonData._ToolLanguage == "en");
                    fmt.CreateLegendImage(AnnextureSheet, intToolposition, CommonData._ToolLanguage == "en");

                    iFileCore.Classes.Startup.LockAllSheets(shtname);
                    CommonData._AnnextureLastRowNo = CommonData.GetLastRowOFAnnexture(ref AnnextureSheet);

                    if (!File.Exists(this.FullName))
                    {
                        CommonData.UpdateSerialNumber();
                    }
                }
                else
                {
                    startup.InitialStartup(IsPrompUserFilingInfo);

                    bool isAppNeedToClose;
                    CheckForDataMigration(out isAppNeedToClose);
                    if (isAppNeedToClose)
                    {

                        Process proc = new Process();
                        string icmdPath = System.IO.Path.Combine(FilingInformation.Constant.BaseDir, "FilingInformation.exe");
                        string xmlPath = TempFolderPath.GetMigrationFolderPath() + "Instance.xml";
                        proc.StartInfo = new ProcessStartInfo(icmdPath, "\"" + xmlPath + "\"");
                        proc.Start();
                        //Close the excel
                        CloseExcel();
                        return;
                    }
                }

                CommonData._WORKBOOK.Unprotect(CommonData.SecureStringToString(CommonData._PROJECTCONFIG.SecurityCode));
                ((Worksheet)CommonData._WORKBOOK.Sheets["Introduction"]).Visible = XlSheetVisibility.xlSheetVeryHidden;

                CommonData.LoadAcraTemplateSettings();

                if (IsPrompUserFilingInfo)
                {
                    GenerateFormat fmts = new iFileCore.Classes.GenerateFormat();
                    fmts.CreateTopMenuButtons(null);
                }


                #region Hide Extended Link Sheets

                if (!CommonData._PROJECTCONFIG.IsAnnexture)
                {
                    if (!IsPrompUserFilingInfo)
                    {
                        string strFileName = Path.GetFileName(TaxonomyManaging._DTS.EntryPath);
                        if (strFileName.Contains("-ea8_"))
                        {
                            startup.UnProtect();
                            foreach (Worksheet sht in CommonData._WORKBOOK.Sheets)
                            {
                                SheetDetails sheetDetails = new SheetDetails(sht.Name);
                                if (sheetDetails == null || !sheetDetails.IsActive)
                                {
                                    continue;
                                }

                                if (sht.Name != iFileCustom.Classes.Constant.ControlsUI.GeneralInfoSheet && sht.Name != "EA8")
                                {
                                    sht.Visible = XlSheetVisibility.xlSheetHidden;
                                }
                            }

                            startup.ReloadNavigatorSheet();
                            startup.Protect();
                        }

                    }


                    if (CommonData.IsImportInstance)
                    {
                        PriorYearData priorYearData = new iFileCore.Classes.PriorYearData();
                        priorYearData.ImportDataValuesFromInstance(false);
                    }

                    //Generate web service mapping to update data in Annual return sheet.
                    if (!IsPrompUserFilingInfo && !CommonData.IsImportInstance && CommonData._PackageName == "AR")
                    {
                        string reportName = FilingInformationElementData.GetValue(FilingInfoConstant.ReportNameElement);

                        if (reportName != "AR4")
                        {
                            string filePath = iFileConstant.CommonDir;
                            XDocument ddoc = XDocument.Load(filePath + "WebserviceMap.xml");
                            string WebserviceFileName = ddoc.Root.Element("ARService").Attribute("Uri").Value;
                            string strWebserviceMapPath = filePath + WebserviceFileName + ".xml";

                            if (File.Exists(strWebserviceMapPath))
                            {
                                BackgroundForm bgForm = new BackgroundForm(SElement.DoARMapping, LngLbl.Get(MessageResource.Prepop_1, CommonData._ToolLanguage));
                                bgForm.RunBackgroundForm();
                                File.Delete(strWebserviceMapPath);
                            }
                        }
                    }
                }

                #endregion

                // Load Application Setting Xml to Common DataStructure class
                LoadApplicationSettings();

                ProtectWorkbook();

                if (CommonData._PROJECTCONFIG.IsAnnexture)
                {
                    startup.Protect();
                    iFileCore.Classes.Startup.LockAllSheets(shtname);
                }

                // Protect the Template
                else
                {
                    ProtectWorkbook();
                }
                EnableAutoTemplateSave();

                if (!IsPrompUserFilingInfo)
                {
                    CommonData.SetFillingInfoinTemplates();
                }
                RestoreLastSheetState();

                if (!File.Exists(this.FullName))
                {
                    CommonData.PromptForSaveExcelTemplate();
                }
            }

            #endregion

            #region Catch Exception

            // Catch for the Custom Exception
            catch (InvalidTemplateException)
            {
                MsgBox.Show(MessageResource.GEN_09, MessageBoxIcon.Error);
            }
            catch (Exception ex)
            {
                ApplicationLog.WriteLog(ex);
                MsgBox.Show(MessageResource.GEN_02, ex);
            }

            #endregion

            try
            {
                string logFilePath = Path.GetTempPath() + "OpenExcelInNewWindowLog.txt";
                if (File.Exists(logFilePath))
                {
                    File.Delete(logFilePath);
                }
            }
            catch { }

            if (!File.Exists(this.FullName))
            {
                try
                {
                    Worksheet ws = iFileCustom.Utility.CommonUtilExcel.WorkbookSheet("Content Page");
                    ws.Activate();


                }
                catch
                {
                    try
                    {
                        Worksheet ws = iFileCustom.Utility.CommonUtilExcel.WorkbookSheet(iFileCustom.Classes.Constant.ControlsUI.GeneralInfoSheet);
                        ws.Activate();

                    }
                    catch { }
                }
            }
        }

        /// <summary>
        /// Thisworkbook Before Double Click
        /// </summary>
        private void ThisWorkbook_SheetBeforeDoubleClick_Migration(object Sh, Excel.Range Target, ref bool Cancel)
        {
            Worksheet ws = Target.Worksheet;
            if (CheckPrimaryElement.IsCurrentCellDate(Target.Column.Chr(), Target.Row, ref ws))
            {
                AddDatetime adddate = new AddDatetime(Target.Worksheet, Target.Row, Target.Column);
                adddate.ShowDialog();
                Cancel = true;
            }
            else if (CheckPrimaryElement.IsCurrentCellTextDropDown(Target.Column.Chr(), Target.Row, ref ws))
            {
                List<string> values = CommonData.getDrodpdownValues(Target.Column.Chr(), Target.Row, ref ws);
                if (values != null && values.Count > 0)
                    new AddEnumerationValue(Target.Column.Chr(), Target.Row, values, string.Empty, ws).ShowDialog();
                Cancel = true;
            }

        }


        public void CloseExcel()
        {

            BackgroundWorker bgw = new BackgroundWorker();
            bgw.DoWork += new DoWorkEventHandler(bgw_DoWork);
            bgw.RunWorkerAsync();
        }

        void bgw_DoWork(object sender, DoWorkEventArgs e)
        {
            int workbooks = 0;
            try
            {
                try
                {
                    this.Saved = true;
                }
                catch { }

                foreach (Excel.Workbook wb in this.Application.Workbooks)
                {
                    try
                    {
                        wb.Activate();
                        workbooks++;
                    }
                    catch { } // Exception if wb.Name not found
                }

                if (workbooks <= 1)
                {
                    this.Application.DisplayAlerts = false;
                    try
                    {
                        this.Application.Quit();
                    }
                    catch
                    {
                    }

                }
                else
                {
                    this.Close(false, Type.Missing, Type.Missing);
                }
            }
            catch { }

        }


        public void CheckForDataMigration(out bool isAppNeedToClose)
        {
            // AP-0018 Auto Migration
            DataMigration dataMigration = new DataMigration();
            dataMigration.HandleMigration(out isAppNeedToClose);

            if (isAppNeedToClose || (SwitchValidationUserControl.Data != null && SwitchValidationUserControl.Data.Type == "ErrMigrationSwitch" && EditXbrlData._GenerateInstanceSwitchErrors != null && EditXbrlData._GenerateInstanceSwitchErrors.Count > 0))
            {
                return;
            }

            DataMigrationHelper dHelper = new DataMigrationHelper();
            dHelper.WriteTemplateVersion();
        }

        private void EnableAutoTemplateSave()
        {
            timer = new System.Windows.Forms.Timer();
            List<AllowedAutoSave> autoSaveDetails = AllowedAutoSave.GetAutoSavedetails();
            int interval = 0;
            bool isAllowed = false;

            foreach (AllowedAutoSave autoSave in autoSaveDetails)
            {
                interval = autoSave.Interval;
                isAllowed = autoSave.IsAllowed;
            }

            timer.Interval = interval * 1000 * 60;
            timer.Tick += new EventHandler(StandardToolBox.timerInterval_Tick);
            timer.Start();
            timer.Enabled = isAllowed;
        }

        private bool TakeWriteLock()
        {
            string lockFilePath = iFileConstant.BaseDir + "\\parentlock";
            try
            {
                lockStream = File.Open(lockFilePath, FileMode.Create, FileAccess.ReadWrite);
                return false;
            }
            catch
            {
                return true;
            }
        }

        public void ReleaseLock()
        {
            try
            {
                if (lockStream != null)
                {
                    lockStream.Close();
                    lockStream.Dispose();
                    lockStream = null;
                }
            }
            catch { }
        }

        private bool CheckLock()
        {
            string lockFilePath = iFileConstant.BaseDir + "\\parentlock";
            try
            {
                if (File.Exists(lockFilePath))
                {
                    File.Delete(lockFilePath);
                }
                return false;
            }
            catch
            {
                return true;
            }
        }

        private void ProtectWorkbook()
        {
            Startup startup = new Startup();
            startup.Protect();
            iFileCore.Classes.Startup.LockAllSheets("Introduction");
        }

        private void InitializeValues()
        {
            if (Screen.PrimaryScreen.WorkingArea.Width > 1400)
            {
                double ratio = Screen.PrimaryScreen.WorkingArea.Width / 1300d;
                StandardToolBox.TaskPaneWidth = Convert.ToInt32(Math.Floor(350d * ratio));
                StandardToolBox.TaskPaneValidtorWidth = Convert.ToInt32(Math.Floor(500d * ratio));
                StandardToolBox.TaskPaneHelpWidth = Convert.ToInt32(Math.Floor(400d * ratio));
                StandardToolBox.TaskPaneFnPrevWidth = Convert.ToInt32(Math.Floor(400d * ratio));
                StandardToolBox.TaskPaneSrcDocWidth = Convert.ToInt32(Math.Floor(400d * ratio));
            }

            CommonData.GetLockSheetNames();
            Startup startup = new Startup();
            startup.UnProtect();

            Worksheet footnoteSheet = Sheets[FootNotes.FootnoteSheetName] as Worksheet;
            for (int i = 0; i < 5; i++)
            {
                Worksheet footnoteCopy = null;
                bool isMissing = false;
                try
                {
                    footnoteCopy = Sheets[FootNotes.FootnoteSheetName + i] as Worksheet;
                }
                catch
                {
                    isMissing = true;
                }

                if (isMissing)
                {
                    footnoteCopy = Sheets.Add(footnoteSheet, Type.Missing, 1, XlSheetType.xlWorksheet) as Worksheet;
                    footnoteCopy.Name = FootNotes.FootnoteSheetName + i;
                    footnoteCopy.Visible = XlSheetVisibility.xlSheetVeryHidden;
                }

                CommonData._LOCKEDSHEETNAMES.Add((FootNotes.FootnoteSheetName + i).ToUpper());
            }

            iFileCore.Classes.Startup.LockAllSheets("Introduction");
            LngLbl.ReadSheetLabel();
            if (CommonData._PackageName == "AR")
            {
                LngLbl.ReadAR2016SheetLabel();
            }

            CommonData.Delimeter = System.Configuration.ConfigurationManager.AppSettings["AutoTagDelimeter"];
            CommonData.IgnoreCharacterDifference = System.Configuration.ConfigurationManager.AppSettings["IgnoreCharacterDifference"];

            InstanceContext.RestatedDimensionId = CommonData._APPCONFIG.RestatedDimDom.Split(':')[1];
            if (!string.IsNullOrEmpty(CommonData._APPCONFIG.NatureOfReportConsolidated))
            {
                InstanceContext.ConsolidatedDimensionId = CommonData._APPCONFIG.NatureOfReportConsolidated.Split(':')[1];
            }

            CommonData.LoadMapElrs();
            CommonData._ShtAlts = SheetAlternate.GetAlternateSheets();
            FootNotes.SetFootNoteCellLimit();

            k_keyListener = new KeyboardHookListener(new MouseKeyboardActivityMonitor.WinApi.AppHooker());
            k_keyListener.Enabled = true;
        }

        private void CreateIntroductionAndSheetIcons()
        {
            this.Application.ScreenUpdating = false;
            try
            {
                GenerateFormat fmt = new GenerateFormat();
                fmt.CreateTopMenuButtons(null);
                fmt.AddIntroductionImageButton();
            }
            finally
            {
                this.Application.ScreenUpdating = true;
            }
        }

        private void MinimizeRibbon()
        {
            if (this.Application.Version.Contains("11.0"))
            {
                this.Application.ExecuteExcel4Macro("show.toolbar(\"ribbon\",true)");
                CommandBars commandBars = this.Application.CommandBars;
                foreach (CommandBar commandBar in commandBars)
                {
                    if (commandBar.Name == "Ribbon" && commandBar.Height > 90)
                    {
                        this.Application.ActiveWindow.Activate();
                        this.Application.SendKeys("^{F1}", true);
                    }
                }
            }
        }

        private void OpenExcelFileInNewApplication(string fileName)
        {
            if (File.Exists(fileName))
            {
                FileInfo fileInfo = new FileInfo(fileName);
                fileName = "\"" + fileName + "\"";
                if (fileInfo.Extension.ToLower() == ".xltx" || fileInfo.Extension.ToLower() == ".xlt")
                {
                    fileName = " /t " + fileName;
                }

                string excelPath = CommonData._WORKBOOK.Application.Path + "\\Excel.exe";
                using (Process process = new Process())
                {
                    process.StartInfo = new ProcessStartInfo();
                    process.StartInfo.FileName = excelPath;
                    process.StartInfo.UseShellExecute = true;
                    process.StartInfo.Arguments = "/x " + fileName;
                    process.Start();
                }
            }
        }

        private bool CallOpenFileInNewApplicationExe(bool isWindowToHide, bool waitForExit, string workbookFullPath)
        {
            string assemblyFolder = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().CodeBase).Replace("file:\\", "").Replace("file:", "").Replace("/", "\\");
            string exePath = assemblyFolder + "\\OpenExcelInNewWindow.exe";
            string logFilePath = Path.GetTempPath() + "OpenExcelInNewWindowLog.txt";

            if (!File.Exists(logFilePath))
            {
                File.Create(logFilePath).Close();
            }

            if (File.Exists(logFilePath))
            {
                string logText = File.ReadAllText(logFilePath);
                if (!string.IsNullOrEmpty(logText))
                {
                    logText = logText.Trim();
                    string[] openedFiles = logText.Split('\n');
                    if (openedFiles.Count() >= 2)
                    {
                        for (int i = 0; i < openedFiles.Count(); i++)
                        {
                            openedFiles[i] = openedFiles[i].Trim();
                        }

                        if (openedFiles.Distinct().Count() == 1)
                        {
                            return false;
                        }

                        File.WriteAllText(logFilePath, "");
                    }
                }

                string arguments = string.Empty;
                string excelPath = this.Application.Path + "\\Excel.exe";
                string filePath = workbookFullPath;

                if (!File.Exists(filePath))
                {
                    string templateName = System.Configuration.ConfigurationManager.AppSettings["TemplateName"];
                    if (CommonData._PROJECTCONFIG.IsAnnexture)
                    {
                        if (CommonData._PROJECTCONFIG.AnnextureName == AnnextureNameKey.BOAnnexure)
                        {
                            templateName = "BO_Annexure";
                        }
                        else if (CommonData._PROJECTCONFIG.AnnextureName == AnnextureNameKey.SeniorManagementAnnexure)
                        {
                            templateName = "Senior_Management_Annexure";
                        }
                        else if (CommonData._PROJECTCONFIG.AnnextureName == AnnextureNameKey.NomineeDirectorAnnexure)
                        {
                            templateName = "Nominee_Director_Annexure";
                        }
                    }

                    filePath = assemblyFolder + "\\" + templateName + ".xltx";
                    if (!File.Exists(filePath))
                    {
                        filePath = assemblyFolder + "\\" + templateName + ".xlt";
                    }

                    FileInfo fileInfo = new FileInfo(filePath);
                    filePath = "\"" + filePath + "\"";
                    if (fileInfo.Extension.ToLower() == ".xltx" || fileInfo.Extension.ToLower() == ".xlt")
                    {
                        filePath = " /t " + filePath;
                    }
                    arguments = arguments + filePath;
                }
                else
                {
                    if (isWindowToHide)
                    {
                        arguments = arguments + " /q \"" + filePath + "\"";
                    }
                    else
                    {
                        arguments = arguments + "\"" + filePath + "\"";
                    }
                }

                arguments = arguments + " \"" + excelPath + "\"";

                using (Process process = new Process())
                {
                    process.StartInfo = new ProcessStartInfo();
                    process.StartInfo.FileName = exePath;
                    process.StartInfo.UseShellExecute = true;
                    process.StartInfo.Arguments = arguments;
                    process.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                    process.Start();
                    if (waitForExit)
                    {
                        process.WaitForExit(60000);
                    }
                }

                if (!waitForExit)
                {
                    CloseExcel();
                }

                logText = logText + "\n" + workbookFullPath + "\n";
                File.WriteAllText(logFilePath, logText);
            }

            return true;
        }

        private void Application_WorkbookOpen(Excel.Workbook Wb)
        {
            try
            {
                bool isiFileWorkbook = CommonData.IsiFileWorkbook(Wb);
                string fullName = Wb.FullName;
                if (isiFileWorkbook)
                {
                    Wb.Close(false, Type.Missing, Type.Missing);
                    return;
                }

                if (File.Exists(fullName))
                {
                    Wb.Close(false, Type.Missing, Type.Missing);
                    OpenExcelFileInNewApplication(fullName);
                    CommonData._WORKBOOK.ActionsPane.Visible = true;
                    CommonData._WORKBOOK.Application.DisplayDocumentActionTaskPane = true;
                    CommonData._WORKBOOK.ActionsPane.Show();
                    CommonData._WORKBOOK.Application.CommandBars["Task Pane"].Visible = true;
                }
                else
                {
                    OpenEmbededObjectInNewExcel(Wb);
                }
            }
            catch { }
        }

        private void OpenEmbededObjectInNewExcel(Excel.Workbook Wb)
        {
            string tempFilePath = Path.GetTempPath() + "abc.xls";
            if (!File.Exists(tempFilePath))
            {
                return;
            }

            Wb.Application.UserControl = false;
            Wb.Application.DisplayAlerts = false;
            Excel.Application excelApp = null;
            try
            {
                try
                {
                    object missingType = Type.Missing;
                    object missingValue = System.Reflection.Missing.Value;
                    excelApp = (Excel.Application)Activator.CreateInstance
                                (System.Runtime.InteropServices.Marshal.GetTypeFromCLSID
                                (new Guid("00024500-0000-0000-C000-000000000046")));
                    Excel.Workbook tempWorkbook = excelApp.Workbooks.Open(tempFilePath, missingType, false, missingType, missingType, missingType, missingType, missingType, missingType, missingType, missingType, missingType, missingType, missingType, missingType);
                    excelApp.DisplayAlerts = false;
                    excelApp.UserControl = false;

                    Worksheet newSheet = (Worksheet)tempWorkbook.Sheets.Add(missingValue, missingValue, tempWorkbook.Sheets.Count, missingValue);
                    Range usedRange = ((Worksheet)Wb.ActiveSheet).UsedRange;
                    usedRange.Copy(Type.Missing);
                    newSheet.PasteSpecial("Html", false, false, Type.Missing, Type.Missing, Type.Missing, Type.Missing);

                    List<Worksheet> emptySheets = new List<Worksheet>();
                    for (int i = 1; i <= tempWorkbook.Sheets.Count; i++)
                    {
                        Worksheet sheet = (Worksheet)tempWorkbook.Sheets[i];
                        bool hasContent = sheet.UsedRange != null && sheet.UsedRange.Cells != null && sheet.UsedRange.Cells.Count > 1;
                        if (!hasContent)
                        {
                            emptySheets.Add(sheet);
                        }
                    }

                    for (int i = emptySheets.Count - 1; i >= 0; i--)
                    {
                        emptySheets[i].Delete();
                    }

                    newSheet.Name = tempWorkbook.Sheets.Count.ToString();
                    tempWorkbook.SaveAs(tempFilePath, XlFileFormat.xlWorkbookNormal, missingValue, missingValue, missingValue, missingValue, XlSaveAsAccessMode.xlExclusive, missingValue, missingValue, missingValue, missingValue, missingValue);
                    tempWorkbook.Close(true, tempFilePath, Type.Missing);
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(tempWorkbook);
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(Wb);
                    Wb = null;
                    tempWorkbook = null;

                    foreach (Excel.Window window in Globals.ThisWorkbook.Windows)
                    {
                        if (window.WindowState != XlWindowState.xlMaximized)
                        {
                            window.WindowState = XlWindowState.xlMaximized;
                        }
                    }
                }
                catch { }
            }
            finally
            {
                if (excelApp != null)
                {
                    excelApp.Quit();
                    excelApp.Application.Quit();
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(excelApp);
                    GC.Collect();
                    excelApp = null;
                }
            }
        }

        /// <summary>
        /// Forces garbage collection when the application is not busy
        /// </summary>
        private void AutoCleanUp(object data)
        {
            if (!iFileCore.Classes.Startup.IssAppRun)
            {
                GC.Collect();
                GC.Collect();
            }
        }

        public void SetApplicationCulture()
        {
            Thread.CurrentThread.CurrentCulture = new CultureInfo(System.Configuration.ConfigurationManager.AppSettings["ApplicationCulture"]);
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(System.Configuration.ConfigurationManager.AppSettings["ApplicationCulture"]);
        }


        /// <summary>
        /// Annexture sheet double click event
        /// </summary>
        public void AnnextureDoubleClickEvent(string col, int row, ref Worksheet ws)
        {
            if (CheckPrimaryElement.IsCurrentCellTextDropDown(col, row, ref ws))
            {
                List<string> strDropdownItem = new List<string>();
                var anorwsItem = AnnextureTemplateDetails._AnnextureTemplateElement.Find(p => p.ColNo == col);
                // A column without a template element has no list to offer.
                if (anorwsItem == null)
                    return;
                if (anorwsItem.IsDynamic == false)
                {
                    AnnextureDropdownItem objDropdownItem = AnnextureDropdownItems.getAnnextureDropdownItems(anorwsItem.dropdownItem);

                    foreach (var item in objDropdownItem.DropdwonItem)
                    {
                        strDropdownItem.Add(item.value);
                    }
                }
                else
                {
                    strDropdownItem = FilingInformation.CustomDropdown.GetAllDescByDropDownType(anorwsItem.dropdownItem);
                }


                bool isMuiltselect = false;
                if ((CommonData._PROJECTCONFIG.AnnextureName == AnnextureNameKey.BOAnnexure && col == "AF") || col == "AH")
                {
                    isMuiltselect = true;
                    if (isMuiltselect)
                    {
                        AddMultipleDropdownValue add = new AddMultipleDropdownValue(col, row, Convert.ToString(ws.get_Range(col + row, Type.Missing).Value2), ref ws, strDropdownItem);
                        add.ShowDialog();

                    }
                }
                else
                {
                    AddEnumerationValue add = new AddEnumerationValue(col, row, strDropdownItem, "", null);
                    add.ShowDialog();
                }
            }
            else if (CheckPrimaryElement.IsCurrentCellDate(col, row, ref ws))
            {
                AddDatetime adddate = new AddDatetime(ws, row, col.Asc());
                adddate.ShowDialog();
            }
        }

        private void ViewElementDetails()
        {
            StandardToolBox ToolboxControl = StandardToolBox.GetStandardToolbox();
            ToolboxControl.ExecuteCommand("Help");
        }


        private void workbook_BeforeSave(bool SaveAsUI, ref bool Cancel)
        {
            if (FromSaveCopy)
            {
                return;
            }

            if (!FromSaveCopy && Path.GetExtension(CommonData._WORKBOOK.FullName).ToUpper().Trim('.') == "XLTX")
            {
                if (!CommonData._IsPromptOpen)
                {
                    SaveAsUI = false;
                    Cancel = true;
                    CommonData.PromptForSaveExcelTemplate();
                    return;
                }
            }

            if (isWorkbookClosing)
            {
                ActionsPane.Clear();
            }

            SaveLastSheetState();
            GC.Collect();
            GC.Collect();
        }

        private void ThisWorkbook_SheetBeforeRightClick(object Sh, Excel.Range Target, ref bool Cancel)
        {
            if (CommonData._PROJECTCONFIG.ProjectMode == ProjectModeKeys.Package)
            {
                Cancel = true;
                MsgBox.Show(MessageResource.BP02_01_EM32, MessageBoxIcon.Error);
            }

        }

        private void ThisWorkbook_Shutdown(object sender, EventArgs e)
        {
            try
            {
                if (CommonData.Guid != null)
                {
                    TempFolderPath.DeleteGuidFolder(CommonData.Guid);
                }

                CommonData.RestoreAcraTemplateSettings();

                this.Application.OnKey("^v", Type.Missing);
                this.Application.AutoCorrect.ReplaceText = true;
                this.Application.CellDragAndDrop = true;
                this.Application.AutoCorrect.ReplaceText = true;
                this.Application.AutoCorrect.CorrectSentenceCap = true;

            }
            catch
            {
            }
        }

        #endregion

        #region Misc Methods
        private void SaveLastSheetState()
        {
            Worksheet MainSheet = CommonData._WORKBOOK.Sheets["MainSheet"] as Worksheet;
            string LastActiveExcelSheetCol = Convert.ToString(System.Configuration.ConfigurationManager.AppSettings["LastUsedShtColumn"]);
            if (!string.IsNullOrEmpty(LastActiveExcelSheetCol))
            {
                MainSheet.get_Range("Y1", Type.Missing).Value2 = (CommonData._WORKBOOK.ActiveSheet as Worksheet).Name;

            }
        }

        public void RestoreLastSheetState()
        {
            try
            {
                Worksheet MainSheet = CommonData._WORKBOOK.Sheets["MainSheet"] as Worksheet;
                string LastActiveExcelSheetCol = Convert.ToString(System.Configuration.ConfigurationManager.AppSettings["LastUsedShtColumn"]);
                object sheetname;
                if (!string.IsNullOrEmpty(LastActiveExcelSheetCol))
                {
                    sheetname = MainSheet.get_Range(LastActiveExcelSheetCol, Type.Missing).Value2;
                    if (!string.IsNullOrEmpty(Convert.ToString(sheetname)))
                    {
                        Worksheet sheet = CommonData._WORKBOOK.Sheets[sheetname.ToString()] as Worksheet;
                        sheet.Select(Type.Missing);
                    }

                    MainSheet.get_Range(LastActiveExcelSheetCol, Type.Missing).Value2 = string.Empty;
                }
            }
            catch
            { }
        }

        private void DoDropAction(string[] dragData, Excel.Range target)
        {
            for (int i = 0; i < dragData.Length; i++)
            {
                target.get_Offset(target.Row, target.Column + i).Value2 = dragData[i];
            }
        }

        #endregion

        private void ThisWorkbook_NewWorkbook(Excel.Workbook Wb)
        {
            try
            {
                Wb.Close(false, Type.Missing, Type.Missing);
                Excel.Application excelNewApp = (Excel.Application)Activator.CreateInstance
                            (System.Runtime.InteropServices.Marshal.GetTypeFromCLSID
                            (new Guid("00024500-0000-0000-C000-000000000046")));
                excelNewApp.Visible = true;
                var workbookNew = excelNewApp.Workbooks.Add(Type.Missing);
            }
            catch (Exception ex)
            {
                ApplicationLog.WriteLog(ex);
                MsgBox.Show(MessageResource.GEN_02, ex);
            }

        }

        void objPasteSpecial_SearchPerformed()
        {
            try
            {
                Worksheet ws = CommonData._WORKBOOK.ActiveSheet as Worksheet;
                ws.Cells.Find(Type.Missing, Type.Missing, Type.Missing, XlLookAt.xlPart, Type.Missing, XlSearchDirection.xlNext, false, Type.Missing, Type.Missing);
            }
            catch (Exception ex)
            {
                ApplicationLog.WriteLog(ex);
                MsgBox.Show(MessageResource.GEN_02, ex);
            }
        }

        private void ThisWorkbook_SheetFollowHyperlink(object Sh, Excel.Hyperlink Target)
        {
            if (!SwitchValidationUserControl.ToContinueFromSwitchViewValidationWindow())
            {
                return;
            }

            iFileCore.Classes.Startup.IssAppRun = true;
            try
            {
            Worksheet ws = Sh as Worksheet;


            if (Target.Address != null)
                Target.Range.Select();

            string cellValue = Target.TextToDisplay;

            int row = ws.Application.ActiveCell.Row;
            string column = ws.Application.ActiveCell.Column.Chr() + "";

            List<LinksLink> lstLinksLink = new List<LinksLink>();
            PrimaryElement prel = null;
            SheetDetails sht = new SheetDetails(ws.Name);
            if (Target.TextToDisplay == "See details" ||
                Target.TextToDisplay == LngLbl.Get("See details", "ms"))
            {
                GroupElement ge = ElementLink.GetElementLinksForCell(row, column, ref ws);
                if (ge == null)
                {
                    MsgBox.Show("No link found", MessageBoxIcon.Warning);
                    return;
                }
                ElementLink.DisplayElementLinksPopup(ge, ws.Name);
            }
            else
            {
                if (Target.TextToDisplay == TextData.TextblockNoteAnchor)
                {
                    Placeholder plh = null;
                    LayoutDetails ly = null;

                    iFileCore.UI.UserControls.Toolbox.GetPlaceholderLayoutForActiveCell(ref column, ref row, ref plh, ref ly);

                    if (ly == null && plh == null)
                    {
                        lstLinksLink = CommonData.LinkElementData.Items.Where(xel => xel.DetailExtLinkRoleUri == sht.ExtendedLink).ToList();
                        bool IsFound = false;
                        foreach (LinksLink sel in lstLinksLink)
                        {
                            if (sel.TextBlockHref != "")
                            {
                                try
                                {
                                    Worksheet xlSht = CommonData._WORKBOOK.Sheets[TableXml.GetSheetNameFromExtLink(sel.TextBlockExtLinkRoleUri)] as Worksheet;
                                    string strCellLocation = LinkData.FindCellLocation(sel.TextBlockHref, xlSht);
                                    if (strCellLocation != "")
                                    {
                                        xlSht.get_Range(strCellLocation).Select();
                                        IsFound = true;
                                        return;
                                    }

                                    ws.Select(Type.Missing);


                                }
                                catch
                                {
                                    MsgBox.Show(MessageResource.BP06_12_EM02, MessageBoxIcon.Information);
                                    return;
                                }
                            }
                        }
                        if (!IsFound)
                        {
                            MsgBox.Show(MessageResource.BP03_05_EM06, MessageBoxIcon.Information);
                        }
                    }
                    else
                    {
                        prel = GetPlaceholderValue.GetPrimaryElementForCell(column, row, ref ws, ref ly, plh, true);
                        lstLinksLink = CommonData.LinkElementData.Items.Where(xel => xel.ElementExtLinkRoleUri == sht.ExtendedLink).ToList();
                        bool IsFound = false;
                        foreach (LinksLink sel in lstLinksLink)
                        {
                            if (sel.ElementId == prel.ElHref && sel.TextBlockExtLinkRoleUri != "")
                            {
                                try
                                {
                                    Worksheet xlSht = CommonData._WORKBOOK.Sheets[TableXml.GetSheetNameFromExtLink(sel.TextBlockExtLinkRoleUri)] as Worksheet;
                                    string strCellLocation = LinkData.FindCellLocation(sel.TextBlockHref, xlSht);
                                    if (strCellLocation != "")
                                    {
                                        xlSht.get_Range(strCellLocation).Select();
                                        IsFound = true;
                                        return;
                                    }


                                    ws.Select(Type.Missing);

                                }
                                catch
                                {
                                    MsgBox.Show(MessageResource.BP06_12_EM02, MessageBoxIcon.Information);
                                    return;
                                }
                            }
                        }
                        if (!IsFound)
                        {
                            MsgBox.Show(MessageResource.BP03_05_EM06, MessageBoxIcon.Information);
                        }

                    }
                }
                else if (Target.TextToDisplay == TextData.DetailNoteAnchor)
                {
                    Placeholder plh = null;
                    LayoutDetails ly = null;

                    iFileCore.UI.UserControls.Toolbox.GetPlaceholderLayoutForActiveCell(ref column, ref row, ref plh, ref ly);
                    prel = GetPlaceholderValue.GetPrimaryElementForCell(column, row, ref ws, ref ly, plh, true);

                    lstLinksLink = new List<LinksLink>();
                    sht = new SheetDetails(ws.Name);

                    string type = LinkData.ReturnMappingType(ws.Name, prel.ElHref, Target.TextToDisplay);
                    bool IsFound = false;
                    if (type == TextData.PrimaryStatementsAnchor)
                    {
                        lstLinksLink = CommonData.LinkElementData.Items.Where(xel => xel.ElementExtLinkRoleUri == sht.ExtendedLink).ToList();
                        if (lstLinksLink.Count != 0)
                        {
                            foreach (LinksLink sel in lstLinksLink)
                            {
                                if (sel.ElementId != "" && sel.ElementId == prel.ElHref && sel.DetailExtLinkRoleUri != "")
                                {
                                    try
                                    {
                                        Worksheet xlSht = CommonData._WORKBOOK.Sheets[TableXml.GetSheetNameFromExtLink(sel.DetailExtLinkRoleUri)] as Worksheet;
                                    }
                                    catch
                                    {
                                        MsgBox.Show(MessageResource.BP06_12_EM02, MessageBoxIcon.Information);
                                        return;
                                    }
                                }
                            }
                        }
                    }

                    else if (type == TextData.TextblockNoteAnchor)
                    {
                        lstLinksLink = CommonData.LinkElementData.Items.Where(xel => xel.TextBlockExtLinkRoleUri == sht.ExtendedLink).ToList();
                        if (lstLinksLink.Count != 0)
                        {
                            foreach (LinksLink sel in lstLinksLink)
                            {
                                if ((sel.TextBlockHref == prel.ElHref) && (sel.DetailExtLinkRoleUri != ""))
                                {
                                    try
                                    {
                                        Worksheet xlSht = CommonData._WORKBOOK.Sheets[TableXml.GetSheetNameFromExtLink(sel.DetailExtLinkRoleUri)] as Worksheet;
                                        xlSht.Select(Type.Missing);
                                        IsFound = true;
                                        return;
                                    }
                                    catch
                                    {
                                    }
                                }
                            }

                            if (!IsFound)
                            {
                                MsgBox.Show(MessageResource.BP06_12_EM02, MessageBoxIcon.Information);
                                return;
                            }
                        }

                    }

                    else if (type == "Add Note (detail)")
                    {
                        lstLinksLink = CommonData.LinkElementData.Items.Where(xel => xel.ElementExtLinkRoleUri == sht.ExtendedLink).ToList();
                        if (lstLinksLink.Count != 0)
                        {
                            foreach (LinksLink sel in lstLinksLink)
                            {
                                if (sel.ElementId != "" && sel.ElementId == prel.ElHref && sel.DetailExtLinkRoleUri != "")
                                {
                                    try
                                    {
                                        Worksheet xlSht = CommonData._WORKBOOK.Sheets[TableXml.GetSheetNameFromExtLink(sel.DetailExtLinkRoleUri)] as Worksheet;
                                        string strCellLocation = LinkData.FindCellLocation(sel.DetailHref, xlSht);
                                        if (strCellLocation != "")
                                        {
                                            xlSht.get_Range(strCellLocation).Select();
                                            return;
                                        }

                                        xlSht.get_Range("D3").Select();
                                        return;
                                    }
                                    catch
                                    {
                                    }
                                }
                            }
                            if (!IsFound)
                            {
                                MsgBox.Show(MessageResource.BP06_12_EM02, MessageBoxIcon.Information);
                            }
                        }
                    }

                }
                else if (Target.TextToDisplay == TextData.PrimaryStatementsAnchor)
                {
                    Placeholder plh = null;
                    LayoutDetails ly = null;
                    lstLinksLink = new List<LinksLink>();
                    sht = new SheetDetails(ws.Name);

                    iFileCore.UI.UserControls.Toolbox.GetPlaceholderLayoutForActiveCell(ref column, ref row, ref plh, ref ly);
                    if (ly == null && plh == null)
                    {
                        lstLinksLink = CommonData.LinkElementData.Items.Where(xel => xel.DetailExtLinkRoleUri == sht.ExtendedLink).ToList();
                        if (lstLinksLink.Count != 0)
                        {
                            bool IsFound = false;
                            foreach (LinksLink sel in lstLinksLink)
                            {
                                if (sel.ElementExtLinkRoleUri != "")
                                {
                                    try
                                    {
                                        Worksheet xlSht = CommonData._WORKBOOK.Sheets[TableXml.GetSheetNameFromExtLink(sel.ElementExtLinkRoleUri)] as Worksheet;
                                        string strCellLocation = LinkData.FindCellLocation(sel.ElementId, xlSht);
                                        if (strCellLocation != "")
                                        {
                                            xlSht.get_Range(strCellLocation).Select();
                                            IsFound = true;
                                            return;
                                        }
                                    }
                                    catch
                                    {
                                    }
                                }
                            }
                            if (!IsFound)
                            {
                                MsgBox.Show(MessageResource.BP06_12_EM03, MessageBoxIcon.Information);
                            }
                        }
                    }
                    else
                    {
                        prel = GetPlaceholderValue.GetPrimaryElementForCell(column, row, ref ws, ref ly, plh, true);


                        lstLinksLink = CommonData.LinkElementData.Items.Where(xel => xel.TextBlockHref == prel.ElHref).ToList();
                        if (lstLinksLink.Count != 0)
                        {
                            bool IsFound = false;
                            foreach (LinksLink sel in lstLinksLink)
                            {
                                if (sel.ElementExtLinkRoleUri != "")
                                {
                                    try
                                    {
                                        Worksheet xlSht = CommonData._WORKBOOK.Sheets[TableXml.GetSheetNameFromExtLink(sel.ElementExtLinkRoleUri)] as Worksheet;
                                        string strCellLocation = LinkData.FindCellLocation(sel.ElementId, xlSht);
                                        if (strCellLocation != "")
                                        {
                                            xlSht.get_Range(strCellLocation).Select();
                                            IsFound = true;
                                            return;
                                        }
                                    }
                                    catch
                                    {
                                    }
                                }
                            }
                            if (!IsFound)
                            {
                                MsgBox.Show(MessageResource.BP06_12_EM03, MessageBoxIcon.Information);
                            }
                        }
                    }
                }
                else if (Target.TextToDisplay == TextData.ListofNotesAnchor)
                {
                    Placeholder plh = null;
                    LayoutDetails ly = null;

                    iFileCore.UI.UserControls.Toolbox.GetPlaceholderLayoutForActiveCell(ref column, ref row, ref plh, ref ly);


                    prel = GetPlaceholderValue.GetPrimaryElementForCell(column, row, ref ws, ref ly, plh, true);

                    lstLinksLink = new List<LinksLink>();
                    sht = new SheetDetails(ws.Name);

                    lstLinksLink = CommonData.LinkElementData.Items.Where(xel => xel.DetailExtLinkRoleUri == sht.ExtendedLink).ToList();

                    if (lstLinksLink.Count != 0)
                    {
                        foreach (LinksLink sel in lstLinksLink)
                        {
                            if ((sel.ElementId != "") && (sel.DetailHref == prel.ElHref))
                            {
                                if (sel.TextBlockExtLinkRoleUri != "")
                                {
                                    try
                                    {
                                        Worksheet xlSht = CommonData._WORKBOOK.Sheets[TableXml.GetSheetNameFromExtLink(sel.TextBlockExtLinkRoleUri)] as Worksheet;
                                        string strCellLocation = LinkData.FindCellLocation(sel.TextBlockHref, xlSht);
                                        if (strCellLocation != "")
                                        {
                                            xlSht.get_Range(strCellLocation).Select();
                                            return;
                                        }

                                    }
                                    catch
                                    {
                                        MsgBox.Show(MessageResource.BP06_12_EM02, MessageBoxIcon.Information);
                                        return;
                                    }
                                }
                            }
                        }
                    }

                }
                else if (Target.TextToDisplay == LngLbl.Get("Edit Filing Information", CommonData._ToolLanguage))
                {
                    CommonData.EditFilingInformation();
                }
                else if (Target.TextToDisplay == "Minimum requirement list - Switch to Full taxonomy list" ||
                        Target.TextToDisplay == "Full taxonomy list - Switch to Minimum requirement list")
                {
                    try
                    {
                        bool isMinimumList = false;
                        if (Target.TextToDisplay == "Full taxonomy list - Switch to Minimum requirement list")
                        {
                            if (MsgBox.Show(MessageResource.BP02_01_EM34, MessageBoxIcon.Question) == DialogResult.No)
                            {
                                return;
                            }
                            isMinimumList = true;
                        }
                        CommonData._WORKBOOK.Unprotect(CommonData.SecureStringToString(CommonData._PROJECTCONFIG.SecurityCode));

                        CommonData.ApplyLoadRestoreSettings = true;
                        CommonData.LoadOptimizedSettings();
                        CommonData.ApplyLoadRestoreSettings = false;

                        string shtnam = ws.Name;
                        Hashtable ht = new Hashtable();
                        ht.Add("shtnam", shtnam);
                        ht.Add("ismin", isMinimumList);

                        ProgressForm progressForm = new ProgressForm(CommonData.SwitchView, ht,
                                                                  string.Empty, "Switching View",
                                                                  string.Empty, "Switching View, Please wait");

                        progressForm.RunProgressForm();
                        EditXbrlData._GenerateInstanceSwitchErrors = null;

                        ws = (Worksheet)CommonData._WORKBOOK.Worksheets[shtnam];
                        CommonData._WORKBOOK.Protect(CommonData.SecureStringToString(CommonData._PROJECTCONFIG.SecurityCode), true, false);
                        CommonData.ReplaceNotes();

                        try
                        {
                            ws.Select(Type.Missing);
                            ws.get_Range("A1", Type.Missing).Select();
                        }
                        catch
                        {
                        }
                    }
                    catch
                    {
                        MsgBox.Show(MessageResource.BP02_01_EM08, MessageBoxIcon.Error);
                    }
                    finally
                    {
                        CommonData.ApplyLoadRestoreSettings = true;
                        CommonData.RestoreSettings();
                    }

                    #region Refresh Popup Window

                    try
                    {
                        Control container = CommonData._WORKBOOK.ActionsPane.Controls[0].Controls[0].Controls["PanelContainer"];
                        if (container.Controls.Count > 0)
                        {
                            if (container.Controls[0].GetType() == typeof(NotesPreview))
                            {
                                NotesPreview p = container.Controls[0] as NotesPreview;

                                bool isCellClick = true;
                                if ((p.btnTextToggle.Tag != null) && (p.btnTextToggle.Tag.ToString() == iFileCustom.Classes.Constant.NotesPreview.FootNoteText))
                                {
                                    isCellClick = false;
                                }

                                (container.Controls[0] as NotesPreview).RegisterEvent();
                                (container.Controls[0] as NotesPreview).DisplayCurrentText(isCellClick);

                            }
                        }
                    }
                    catch { }
                    #endregion
                }



                else if (Target.TextToDisplay.Contains(@"Edit "))
                {
                    if (IsTupleLayoutType())
                        ActionToolMenu.AddTuple();
                    else
                        ActionToolMenu.AddDom();
                }
                else if (Target.TextToDisplay == "[i]")
                {
                    ViewElementDetails();
                }
                else if (Target.TextToDisplay.Contains(@"Auto Calculate Total"))
                {
                    DimDomBL dimDomBL = new DimDomBL();
                    dimDomBL.AutoCalculateDomainValue("NotePropertyPlantAndEquipment");
                }
                else if (Target.TextToDisplay == "More Options (Document Actions)" ||
                        Target.TextToDisplay == LngLbl.Get("More Options (Document Actions)", "ms"))
                {
                    ShowMoreOptions("More Options (Document Actions)");
                }
                else if (Target.TextToDisplay == "Generate Instance")
                {
                    StandardToolBox.ValidateInstance();
                }
                else if (Target.TextToDisplay == LngLbl.Get(MessageResource.AddDelCurr_Lbl1, CommonData._ToolLanguage))
                {
                    bool isWithInLimit = ActionToolMenu.CheckDoubleClick();
                    if (!isWithInLimit) return;

                    Placeholder plh = null;
                    LayoutDetails lytDet = null;
                    string currencyColumn = "D";
                    int currencyRow = row + 7;
                    SheetDetails prelCurr = null;
                    ActionToolMenu.GetPlaceholderLayoutForCell(ref currencyColumn, ref currencyRow, ref plh, ref lytDet, ref prelCurr);

                    AddCurrencyForm frm = new AddCurrencyForm(ref ws, ref lytDet);
                    frm.ShowDialog();
                }
                else if (Target.TextToDisplay == LngLbl.Get(MessageResource.AddDelCurr_Lbl2, CommonData._ToolLanguage))
                {
                    bool isWithInLimit = ActionToolMenu.CheckDoubleClick();
                    if (!isWithInLimit) return;

                    Placeholder plh = null;
                    LayoutDetails lytDet = null;
                    string currencyColumn = "D";
                    int currencyRow = row + 7;
                    SheetDetails prelCurr = null;
                    ActionToolMenu.GetPlaceholderLayoutForCell(ref currencyColumn, ref currencyRow, ref plh, ref lytDet, ref prelCurr);

                    if (lytDet != null)
                    {
                        DeleteCurrencyForm frm = new DeleteCurrencyForm(ref ws, ref lytDet);
                        frm.ShowDialog();
                    }
                }
            }
            }
            finally
            {
                iFileCore.Classes.Startup.IssAppRun = false;
            }
        }

        public List<string> ThisWorkbook_DropdownListValues(object Sh, Excel.Range Target, Placeholder prPlc, LayoutDetails lytDet, ref bool Cancel)
        {
            List<string> strreturn = new List<string>();
            try
            {
                Worksheet ws = Sh as Worksheet;
                int row = Target.Row;
                string column = Target.Column.Chr() + "";

                if (prPlc == null)
                    Cancel = true;

                PrimaryElement prel = GetPlaceholderValue.GetPrimaryElementForCell_WOLbl(column, row, ref ws, ref lytDet, prPlc);
                XsdElement xmlXsdElement = null;

                TaxonomyManaging tx = new TaxonomyManaging();
                if (lytDet.isTupleLayout())
                {
                    string strval = Convert.ToString(((Worksheet)Sh).get_Range(column + "" + lytDet.GetTupleRelationRow(), Type.Missing).Value2);
                    string strElementhref = strval.Split(':').Last();
                    xmlXsdElement = tx.GetElementDetailByHref(strElementhref);


                }
                else
                {
                    if (prel != null)
                        xmlXsdElement = tx.GetElementDetailByHref(prel.ElHref);
                }

                if (Convert.ToBoolean(Target.Locked) == true)
                {
                    if (lytDet != null && (prPlc.PlaceholderId == "#PRMUSRLBL#" || prPlc.PlaceholderId == "#DIMUSRLBL#"))
                    {
                        Cancel = true;
                    }

                    if (lytDet != null && prPlc.PlaceholderId == "#TABLE#")
                    {
                        Range activeCell = CommonData._WORKBOOK.Application.ActiveCell;
                        object LeftPrimaryCellValue = ((Worksheet)Sh).get_Range(lytDet.GetLeftPrimaryCol() + row, Type.Missing).Value2;
                        object TopPrimaryCellValue = ((Worksheet)Sh).get_Range(column + lytDet.GetTopPrimaryRow(), Type.Missing).Value2;
                        TaxonomyHelper th = new TaxonomyHelper();
                        TaxonomyManaging tm = new TaxonomyManaging();
                        XsdElement Xel = null;

                        if (prel != null)
                        {
                            Xel = tm.GetElementDetailByHref(prel.ElHref);
                        }
                        else if (LeftPrimaryCellValue != null)
                        {
                            var tmpprf = new PrimaryElement();
                            tmpprf.SetElHrfLabRol(Convert.ToString(LeftPrimaryCellValue));
                            Xel = tm.GetElementDetailByHref(tmpprf.ElHref);
                        }
                        else if (TopPrimaryCellValue != null)
                        {
                            var tmpprf = new PrimaryElement();
                            tmpprf.SetElHrfLabRol(Convert.ToString(TopPrimaryCellValue));
                            Xel = tm.GetElementDetailByHref(tmpprf.ElHref);
                        }

                        if ((Xel != null) && (Xel.Type.IndexOf(":") >= 0))
                        {
                            if (CheckPrimaryElement.IsCurrentCellTextDropDown(Target))
                            {
                                SimpleRestriction srest = null;


                                string StrRealLoad = Xel.Type;
                                if (XbrlType.IsKnownXbrlType(StrRealLoad) == false)
                                {
                                    string[] values = StrRealLoad.Split(':');
                                    string last = values[values.Length - 1];
                                    string sPrefix = "";

                                    for (int m = 0; m < values.Length - 1; m++)
                                    {

                                        if (m == 0)
                                        {
                                            sPrefix = values[m];
                                        }
                                        else
                                        {
                                            sPrefix = sPrefix + ":" + values[m];
                                        }
                                    }


                                    srest = XbrlType.GetSimpleRestrictionForType(last, sPrefix, ref StrRealLoad);



                                }

                                bool isCustomDropdown = FilingInformation.CustomDropdown.IsCustomDropdown(Xel.Id);

                                if (!((srest == null) && (StrRealLoad != "http://www.xbrl.org/2003/instance:booleanItemType") && (Xel.Type != "http://xbrl.org/2014/extensible-enumerations:enumerationItemType") && (isCustomDropdown == false)))
                                {
                                    if (srest != null)
                                        strreturn = XbrlType.GetEnumsByLang(srest, CommonData._ToolLanguage);
                                    else if (StrRealLoad == "http://www.xbrl.org/2003/instance:booleanItemType")
                                    {
                                        strreturn.Add("Yes");
                                        strreturn.Add("No");
                                    }
                                    // If Types attribute of Element is Extensible Enumeration then fetch the values from the Reference XML
                                    else if (StrRealLoad == "http://xbrl.org/2014/extensible-enumerations:enumerationItemType")
                                    {
                                        if (!string.IsNullOrEmpty(Xel.Enum_DomainName) && !string.IsNullOrEmpty(Xel.Enum_DomainPrefNs) && !string.IsNullOrEmpty(Xel.Enum_LinkRole))
                                        {
                                            string DefPath = tx.GetHrefByPrefixName(Xel.Enum_DomainPrefNs, Xel.Enum_DomainName);
                                            List<string> lstErrMember = new List<string>();
                                            strreturn = tx.GetExtensionEnumerationsFromDefinition(DefPath, Xel.Enum_LinkRole, Xel.Enum_HeadUsable, ref lstErrMember);
                                        }
                                    }
                                    else if (isCustomDropdown)
                                    {
                                        strreturn = FilingInformation.CustomDropdown.GetAllDesc(Xel.Id);
                                    }
                                }

                                if (strreturn != null)
                                {
                                    string customizationResult = DropdownCustomizations.ApplyDropdownCustomization(ws, lytDet, column, row, Xel.Id, ref strreturn);
                                    if (customizationResult == "CancelDropdown")
                                    {
                                        Cancel = true;
                                        return new List<string>();
                                    }
                                    if (customizationResult == "ParentNotSelected")
                                    {
                                        Cancel = true;
                                        return new List<string>();
                                    }
                                }
                            }
                            Cancel = true;
                        }
                    }
                    Cancel = true;
                }

                return strreturn;
            }
            catch (Exception ex)
            {
                if (!ex.ToString().Contains("DBNull"))
                {
                    ApplicationLog.WriteLog(ex);
                    MsgBox.Show(MessageResource.GEN_02, ex);
                }
                return strreturn;
            }
        }

        private bool IsTupleLayoutType()
        {
            Worksheet sht = CommonData._WORKBOOK.ActiveSheet as Worksheet;

            string col = string.Empty;
            int row = 0;
            Placeholder plh = null;
            LayoutDetails lytDet = null;

            ActionToolMenu.GetPlaceholderLayoutForActiveCell(ref col,
                                                                       ref row,
                                                                       ref plh,
                                                                       ref lytDet);

            if (lytDet.isTupleLayout())
            {
                sht.get_Range(lytDet.TablePlaceholder.StartCol + "" + lytDet.TablePlaceholder.StartRow, Type.Missing).Select();
                return true;
            }
            else
            {
                return false;
            }
        }

        public void ShowMoreOptions(string textToDisplay)
        {
            if (!CommonData._WORKBOOK.Application.CommandBars["Task Pane"].Visible)
            {
                if (textToDisplay == "More Options (Document Actions)")
                {
                    CommonData._WORKBOOK.ActionsPane.Visible = true;
                    CommonData._WORKBOOK.Application.DisplayDocumentActionTaskPane = true;
                    CommonData._WORKBOOK.Application.CommandBars["Task Pane"].Visible = true;
                    try
                    {
                        CommonData._WORKBOOK.Application.CommandBars["Task Pane"].Width = StandardToolBox.TaskPaneWidth;
                    }
                    catch (Exception ex)
                    {
                        iFileCustom.Utility.ApplicationLog.WriteLog(ex);
                    }
                    if (CommonData._ToolLanguage == "ms")
                    {

                        CommonData._WORKBOOK.Application.CommandBars["Task Pane"].Position = MsoBarPosition.msoBarRight;
                    }
                    else
                    {

                        CommonData._WORKBOOK.Application.CommandBars["Task Pane"].Position = MsoBarPosition.msoBarRight;
                    }
                    StandardToolBox sCtrl = new StandardToolBox(string.Empty);
                    CommonData._WORKBOOK.ActionsPane.Controls.Clear();

                    CommonData._WORKBOOK.ActionsPane.Controls.Add(sCtrl);
                    sCtrl.ExecuteCommand("XbrlToolBox");


                    sCtrl.Dock = DockStyle.Fill;
                }
            }
            else
            {
                if (textToDisplay == "More Options (Document Actions)")
                {
                    var container = CommonData._WORKBOOK.ActionsPane.Controls[0].Controls.Find("PanelContainer", true);

                    if (container[0].Controls.Count == 1)
                    {
                        if (!container[0].Controls.ContainsKey("XbrlToolBox"))
                        {
                            ((StandardToolBox)CommonData._WORKBOOK.ActionsPane.Controls[0]).ExecuteCommand("XbrlToolBox");
                        }
                    }
                    else
                    {
                        ((StandardToolBox)CommonData._WORKBOOK.ActionsPane.Controls[0]).ExecuteCommand("XbrlToolBox");
                    }
                }
            }
        }

        public void App_SheetChange(object sh)
        {
            try
            {
                Worksheet ws = sh as Worksheet;
                if (ws.Name == "Introduction")
                {
                    CommonData._WORKBOOK.Application.CommandBars["Task Pane"].Visible = false;
                    IsNavigator = true;
                }
                else
                {
                    if (IsNavigator)
                    {
                        CommonData._WORKBOOK.ActionsPane.Visible = true;
                        CommonData._WORKBOOK.Application.DisplayDocumentActionTaskPane = true;
                        CommonData._WORKBOOK.Application.CommandBars["Task Pane"].Visible = true;
                        IsNavigator = false;
                    }
                    if (CommonData._WORKBOOK.Application.DisplayDocumentActionTaskPane)
                    {
                        if (CommonData._WORKBOOK.ActionsPane.Controls.Count > 0)
                        {
                            StandardToolBox sTool = CommonData._WORKBOOK.ActionsPane.Controls[0] as StandardToolBox;
                            if (sTool != null)
                            {
                                if (ActionsPane.Controls[0].Controls[0].Controls["PanelContainer"].Controls.Contains(iFileCore.UI.Forms.TaxonomyViewerForm.GetTaxonomyViewerUC()))
                                {
                                    TaxonomySearchUserControl tV = ActionsPane.Controls[0].Controls[0].Controls["PanelContainer"].Controls[0] as TaxonomySearchUserControl;

                                    Worksheet wst = sh as Worksheet;
                                    SheetEditorBL BAL = new SheetEditorBL();
                                    SheetDetails shtd = BAL.GetSheetDetails(wst.Name, false, false);
                                    if (!string.IsNullOrEmpty(shtd.ExtendedLink))
                                    {
                                        tV.SelectExtendedLink(shtd.ExtendedLink, wst);
                                    }
                                }
                            }

                        }
                    }

                }
            }
            catch { }
            return;
        }

        public void SaveWorkbook(string fileName)
        {
            FromSaveCopy = true;
            CommonData._WORKBOOK.SaveCopyAs(fileName);
            FromSaveCopy = false;
        }

        private void InternalStartup()
        {
            this.Startup += new System.EventHandler(ThisWorkbook_Startup);
            this.Shutdown += new System.EventHandler(ThisWorkbook_Shutdown);
        }

        #region VSTO Generated Code
        internal Microsoft.Office.Tools.ActionsPane ActionsPane;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "12.0.0.0")]
        internal Microsoft.Office.Interop.Excel.Application ThisApplication;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "12.0.0.0")]
        private object missing = System.Reflection.Missing.Value;

        /// <summary>
        /// Initializes the inner and user controls that are associated with this document.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "12.0.0.0")]
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void Initialize()
        {
            base.Initialize();
            ThisApplication = this.GetHostItem<Microsoft.Office.Interop.Excel.Application>(typeof(Microsoft.Office.Interop.Excel.Application), "Application");
            Globals.ThisWorkbook = this;

            System.Windows.Forms.Application.EnableVisualStyles();
            InitializeCachedData();
            InitializeControls();
            InitializeComponents();
            InitializeData();
        }

        /// <summary>
        /// Allows for any code that requires the other parts of the document.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "12.0.0.0")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        protected override void FinishInitialization()
        {
            this.InternalStartup();
            this.OnStartup();
        }

        /// <summary>
        /// Called after inner and user controls are instantiated but before
        /// the document is initialized.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "12.0.0.0")]
        [System.Diagnostics.DebuggerNonUserCode()]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        protected override void InitializeDataBindings()
        {
            this.BeginInitialization();
            this.BindToData();
            this.EndInitialization();
        }

        /// <summary>
        /// Performs initialization and binding of fill-at-startup cached data.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "12.0.0.0")]
        [System.Diagnostics.DebuggerNonUserCode()]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        private void InitializeCachedData()
        {
            if ((this.DataHost == null))
            {
                return;
            }
            if (((Microsoft.Office.Tools.ICachedDataProvider)(this.DataHost)).IsCacheInitialized)
            {
                ((Microsoft.Office.Tools.ICachedDataProvider)(this.DataHost)).FillCachedData(this);
            }
        }

        /// <summary>
        /// Instantiates initial list-data objects using Fill methods of TableAdapter instances.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "12.0.0.0")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [System.Diagnostics.DebuggerNonUserCode()]
        private void InitializeData()
        {
        }

        /// <summary>
        /// Performs data-binding for controls and components that are bound
        /// using simple (non-list) data-binding.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "12.0.0.0")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [System.Diagnostics.DebuggerNonUserCode()]
        private void BindToData()
        {
        }

        /// <summary>
        /// Invoke in the Startup event handler.  This method starts caching the data
        /// for the members listed.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        [System.Diagnostics.DebuggerNonUserCode()]
        private void StartCaching(string MemberName)
        {
            ((Microsoft.Office.Tools.ICachedDataProvider)(this.DataHost)).StartCaching(this, MemberName);
        }

        /// <summary>
        /// Invoke in the Startup event handler.  This method stops caching the data
        /// for the members listed.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        [System.Diagnostics.DebuggerNonUserCode()]
        private void StopCaching(string MemberName)
        {
            ((Microsoft.Office.Tools.ICachedDataProvider)(this.DataHost)).StopCaching(this, MemberName);
        }

        /// <summary>
        /// Reports whether or not the cached data for the specified member is cached or not.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        [System.Diagnostics.DebuggerNonUserCode()]
        private bool IsCached(string MemberName)
        {
            return ((Microsoft.Office.Tools.ICachedDataProvider)(this.DataHost)).IsCached(this, MemberName);
        }

        /// <summary>
        /// Performs any initialization of the host and its controls that is required
        /// before data-binding.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "12.0.0.0")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [System.Diagnostics.DebuggerNonUserCode()]
        private void BeginInitialization()
        {
            this.BeginInit();
            this.ActionsPane.BeginInit();
        }

        /// <summary>
        /// Performs any tasks that are required after the host and its controls are
        /// data-bound.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "12.0.0.0")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [System.Diagnostics.DebuggerNonUserCode()]
        private void EndInitialization()
        {
            this.ActionsPane.EndInit();
            this.EndInit();
        }

        /// <summary>
        /// Creates the Inner and User controls for the host.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "12.0.0.0")]
        [System.Diagnostics.DebuggerNonUserCode()]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        private void InitializeControls()
        {
            this.ActionsPane = Globals.Factory.CreateActionsPane(null, null, "ActionsPane", "ActionsPane", this);
        }

        /// <summary>
        /// Creates and initializes each component that was added onto the design surface.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "12.0.0.0")]
        [System.Diagnostics.DebuggerNonUserCode()]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        private void InitializeComponents()
        {
        }

        /// <summary>
        /// Returns a value indicating whether the specified data source member requires
        /// caching.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        [System.Diagnostics.DebuggerNonUserCode()]
        private bool NeedsFill(string MemberName)
        {
            return ((Microsoft.Office.Tools.ICachedDataProvider)(this.DataHost)).NeedsFill(this, MemberName);
        }

        /// <summary>
        /// Disposes any controls that need disposing.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "12.0.0.0")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void OnShutdown()
        {
            this.ActionsPane.Dispose();
            base.OnShutdown();
        }
        #endregion

    }
    #endregion
}
