/*
 * Runs the add-in's workbook behaviour inside Excel. InternalStartup registers the Startup and
 * Shutdown handlers, while other methods respond to Excel events: double-click opens editors and
 * pick-lists for table cells, right-click rebuilds the Cell context menu, hyperlinks open currency
 * and country dialogs, and saving records the active cell address so it can be restored later. A
 * keyboard handler limits Ctrl shortcuts on the add-in's sheets, forcing a text or values-only
 * paste and blocking several reformatting keys. DoStartup builds menus and, in package mode,
 * formats, hides and protects sheets and loads reference lists. Most methods read static state in
 * CommonData that InitializeSettings fills, so they depend on CommonData._WORKBOOK and
 * _PROJECTCONFIG already being set.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Microsoft.VisualStudio.Tools.Applications.Runtime;
using Microsoft.Office.Interop.Excel;
using System.Xml.Linq;
using System.IO;
using System.Diagnostics;
using System.Reflection;
using System.ComponentModel;
using System.Configuration;
using TaxonomyLoader;
using System.Runtime.InteropServices;
using MouseKeyboardActivityMonitor.WinApi;
using MouseKeyboardActivityMonitor;
using iFile.Classes;
using System.Web;
using System.Threading;
using System.Collections.Generic;
using iFile;
using iFile.Project;
using iFile.Project.FormA;
using iFile.Package;
using System.Globalization;
using System.Security.Permissions;
using System.ComponentModel.Design;
using ZenvaNia.Package;
using ZenvaNia.Classes;
using Placeholder = iFile.iFileCore.Classes.Placeholder;
using ApplicationConfig = iFile.iFileCore.Classes.ApplicationConfig;

namespace ZenvaNia
{
    [Microsoft.VisualStudio.Tools.Applications.Runtime.StartupObjectAttribute(0)]
    [System.Security.Permissions.PermissionSet(System.Security.Permissions.SecurityAction.Demand, Name = "FullTrust")]
    public sealed partial class ThisWorkbook : Microsoft.Office.Tools.Excel.Workbook
    {
        #region Private Variables
        /// <summary>
        /// Keyboard hook listener; k_keyListener_KeyDown has the signature of its KeyDown handler.
        /// </summary>
        private MouseKeyboardActivityMonitor.KeyboardHookListener k_keyListener;
        /// <summary>
        /// Set by TakeWriteLock. While this stream stays open, other processes cannot open the same
        /// lock file, and that failure is how a second holder is detected.
        /// </summary>
        private System.IO.FileStream parentLockStream;
        /// <summary>
        /// Filled field by field in writeStartupdetailsToCell, which dereferences it without a null
        /// check, so it must be assigned before that method runs.
        /// </summary>
        private iFile.Project.FormA.StartUpMetaData mdata = null;
        private iFile.Project.FormA.StartupFilingInfo strinfo = null;

        #endregion
        #region External methods

        /// <summary>
        /// Win32 call that returns the handle of the active window attached to the calling thread's
        /// message queue, or zero if there is none.
        /// </summary>
        [DllImport("user32.dll")]
        static extern IntPtr GetActiveWindow();

        /// <summary>
        /// Returns the length of a window's title in characters, not counting the terminating null.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        static extern Int32 GetWindowTextLength(IntPtr hWnd);

        /// <summary>
        /// Copies a window's title into the buffer, writing at most nMaxCount characters including
        /// the terminating null.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        static extern Int32 GetWindowText(IntPtr hWnd, StringBuilder lpString, Int32 nMaxCount);

        #endregion

        /// <summary>
        /// Acts only on the add-in's own sheets and only when Ctrl is the sole modifier held.
        /// Ctrl+V becomes a text or values-only paste into the current selection. Ctrl+X, D, R, L
        /// and U are blocked with an error box. In both cases e.Handled stops Excel from running
        /// its own shortcut.
        /// </summary>
        private void k_keyListener_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            Worksheet activeSheet = Globals.ThisWorkbook.Application.ActiveSheet as Microsoft.Office.Interop.Excel.Worksheet;

            // Sheets that SheetEditorBL does not recognise keep Excel's normal Ctrl shortcuts.
            if (!SheetEditorBL.IsiFileSheet(activeSheet.Name))
                return;

            // This is an exact comparison, so Ctrl+Shift+V or Ctrl+Alt+X do not match and pass
            // through unchanged.
            if (System.Windows.Forms.Control.ModifierKeys == Keys.Control)
            {
                // When the foreground window carries the "BRADENO iFile" caption (the title used by
                // this add-in's message boxes), the key is left alone so the add-in's own dialogs
                // keep normal Ctrl behaviour.
                if (GetActiveWindowText() == "BRADENO iFile")
                {
                    return;
                }

                if (e.KeyCode == Keys.V)
                {
                    // If any WinForms form in this process is active, the paste belongs to that
                    // form. The handler then returns without setting Handled, so the form receives
                    // the keystroke normally.
                    for (int i = 0; i < System.Windows.Forms.Application.OpenForms.Count; i++)
                    {
                        System.Windows.Forms.Form frm = System.Windows.Forms.Application.OpenForms[i];
                        // Reads the non-public Active property through reflection. Single throws
                        // unless exactly one matching property is found on the form's type.
                        PropertyInfo pinfo = frm.GetType().GetProperties(BindingFlags.Instance | BindingFlags.NonPublic).Single(pi => pi.Name == "Active");
                        if ((bool)pinfo.GetValue(frm, null))
                            return;
                    }

                    // Selecting the sheet returns focus to the worksheet before pasting. If Excel
                    // rejects the call, the handler returns without marking the key handled.
                    try
                    {
                        activeSheet.Select(System.Type.Missing);
                    }
                    catch
                    {
                        return;
                    }

                    // Only text clipboard content is pasted. Otherwise the handler skips straight
                    // to Handled = true, so Ctrl+V with, for example, only an image on the
                    // clipboard does nothing.
                    if (System.Windows.Forms.Clipboard.ContainsData(System.Windows.Forms.DataFormats.Text))
                    {
                        // The selection is captured before the first paste so that the second
                        // paste targets the same range.
                        Worksheet currSheet = Globals.ThisWorkbook.ActiveSheet as Microsoft.Office.Interop.Excel.Worksheet;
                        Microsoft.Office.Interop.Excel.Range currSelRange = currSheet.Application.Selection as Microsoft.Office.Interop.Excel.Range;

                        try
                        {
                            // Worksheet.PasteSpecial with the "Text" format pastes the clipboard
                            // as plain text at the selection. Any COM error is ignored, and the
                            // values paste below is still attempted.
                            currSheet.PasteSpecial("Text", false, false, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                        }
                        catch
                        {
                        }
                        try
                        {
                            // Range.PasteSpecial with xlPasteValues pastes only the values of an
                            // Excel copy, without formats. Errors are ignored, so whichever of the
                            // two pastes succeeds takes effect.
                            currSelRange.PasteSpecial(Microsoft.Office.Interop.Excel.XlPasteType.xlPasteValues, Microsoft.Office.Interop.Excel.XlPasteSpecialOperation.xlPasteSpecialOperationNone, false, false);
                        }
                        catch
                        {
                        }
                    }

                    // Marking the key handled keeps Excel's own paste, which would also bring
                    // formatting, from running after the custom paste.
                    e.Handled = true;
                }
                else if (e.KeyCode == Keys.X || e.KeyCode == Keys.D || e.KeyCode == Keys.R || e.KeyCode == Keys.L || e.KeyCode == Keys.U)
                {
                    // These keys include Excel's cut, fill-down and fill-right shortcuts. The box
                    // uses the add-in's caption, which GetActiveWindowText checks above so that
                    // Ctrl keys work normally in the add-in's own dialogs.
                    MessageBox.Show("Option disabled to prevent reformatting of sheets", "BRADENO iFile", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Queries the title length first, then reads the title into a buffer of that size. With no
        /// active window the length is zero and the result is an empty string.
        /// </summary>
        public string GetActiveWindowText()
        {
            IntPtr handle = GetActiveWindow();

            int length = GetWindowTextLength(handle);
            // The extra character leaves room for the terminating null. Without it, GetWindowText
            // would cut off the last character of the title.
            StringBuilder sb = new StringBuilder(length + 1);
            GetWindowText(handle, sb, sb.Capacity);

            return sb.ToString();
        }

        /// <summary>
        /// Opens the file in a separate Excel process. Templates are passed with /t so Excel
        /// creates a new workbook from them. Nothing happens if the file does not exist.
        /// </summary>
        private void OpenExcelFileInNewApplication(string fileName)
        {
            if (File.Exists(fileName))
            {
                FileInfo fi = new FileInfo(fileName);

                // The path is quoted so that spaces in it do not split the command-line argument.
                fileName = "\"" + fileName + "\"";
                // The extension is compared case-insensitively. For C:\R\Form.XLTX the final
                // argument becomes /x  /t "C:\R\Form.XLTX"; for a .xlsx file it is /x
                // "C:\R\Form.xlsx".
                if (fi.Extension.ToLower() == ".xltx" || fi.Extension.ToLower() == ".xlt")
                {
                    fileName = " /t " + fileName;
                }
                // Application.Path is the folder of the running Excel, so the new process uses the
                // same Excel installation.
                string exe = Globals.ThisWorkbook.Application.Path + "\\Excel.exe";
                // Disposing the Process object only releases this side's handle. The started Excel
                // keeps running.
                using (Process externalApp = new Process())
                {
                    externalApp.StartInfo = new ProcessStartInfo();
                    //set the file name of the app
                    externalApp.StartInfo.FileName = exe;
                    externalApp.StartInfo.UseShellExecute = true;
                    //set external app to use the file name as an argument
                    string arg = "/x " + fileName;
                    externalApp.StartInfo.Arguments = arg;

                    //start the external app
                    externalApp.Start();
                }


            }
        }

        /// <summary>
        /// Starts OpenExcelInNewWindow.exe from the add-in folder and passes it the workbook
        /// argument followed by the quoted Excel path. With waitForExit it blocks for up to 60
        /// seconds. Otherwise it closes this workbook or Excel in the background. The method
        /// returns true on every path that completes.
        /// </summary>
        private Boolean CallOpenFileInNewApplicationExe(Boolean isWindowToHide, Boolean waitForExit, string workbookFullPath)
        {
            // to get the commandline application
            string CreateWindowExe = Path.GetDirectoryName(Assembly.GetExecutingAssembly().CodeBase)
                                   .Replace("file:\\", "")
                                   .Replace("/", "\\")
                                   + @"\OpenExcelInNewWindow.exe";

            // Creates the helper's log file in the temp folder if it is missing. File.Create
            // returns an open stream, which is closed at once so the file is not left locked.
            string tmplogpath = Path.GetTempPath() + "OpenExcelInNewWindowLog.txt";
            if (!File.Exists(tmplogpath))
            {
                File.Create(tmplogpath).Close();
            }
            string arg = string.Empty;

            string exe = Globals.ThisWorkbook.Application.Path + "\\Excel.exe";

            string workbookFullpathName = workbookFullPath;

            // A path that does not exist is treated as a name: its last character is dropped and
            // ".xltx" is appended in the add-in folder. For example, "Return1" becomes <add-in
            // folder>\Return.xltx.
            if (!File.Exists(workbookFullpathName))
            {
                workbookFullpathName = Path.GetDirectoryName(Assembly.GetExecutingAssembly().CodeBase)
                                       .Replace("file:\\", "")
                                       .Replace("/", "\\")
                                       + "\\" + workbookFullPath.Substring(0, workbookFullPath.Length - 1) + ".xltx";

                if (!File.Exists(workbookFullpathName))
                    workbookFullpathName = Path.GetDirectoryName(Assembly.GetExecutingAssembly().CodeBase)
                                      .Replace("file:\\", "")
                                      .Replace("/", "\\")
                                      + "\\" + workbookFullPath.Substring(0, workbookFullPath.Length - 1) + ".xltx";

                FileInfo fi = new FileInfo(workbookFullpathName);

                workbookFullpathName = "\"" + workbookFullpathName + "\"";
                // This branch always builds a .xltx name, so the /t prefix is always added, for
                // example  /t "C:\Addin\Return.xltx".
                if (fi.Extension.ToLower() == ".xltx" || fi.Extension.ToLower() == ".xlt")
                {
                    workbookFullpathName = " /t " + workbookFullpathName;
                }
                arg += workbookFullpathName;
            }
            else if (isWindowToHide)
            {
                arg += " /q " + "\"" + workbookFullpathName + "\"";
            }
            else
                arg += "\"" + workbookFullpathName + "\"";

            // The Excel path always comes last. An existing, non-hidden file gives "C:\w\a.xlsx"
            // "C:\Office\Excel.exe".
            arg += " \"" + exe + "\"";

            using (Process externalApp = new Process())
            {
                externalApp.StartInfo = new ProcessStartInfo();

                //set the file name of the app
                externalApp.StartInfo.FileName = CreateWindowExe;
                // The helper is started hidden so no console window flashes on screen.
                externalApp.StartInfo.UseShellExecute = true;

                //set external app to use the file name as an argument
                externalApp.StartInfo.Arguments = arg;

                // disable console window.
                externalApp.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;

                externalApp.Start();

                if (waitForExit)
                {
                    // WaitForExit returns after 60000 ms even if the helper is still running, and
                    // its result is not checked, so execution continues either way.
                    externalApp.WaitForExit(60000);
                }
            }
            // Without waiting, this workbook is closed asynchronously through CloseExcel, so this
            // method returns before the close happens.
            if (!waitForExit)
                CloseExcel();

            return true;
        }

        /// <summary>
        /// Reads the form version through CommonData from App.Config in the add-in assembly's
        /// folder. Any exception produces an empty string.
        /// </summary>
        public string getFormVersion(string entrypoint)
        {
            string formVersion = string.Empty;
            try
            {
                string entrypointPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().CodeBase)
                                   .Replace("file:\\", "")
                                   .Replace("/", "\\");


                formVersion = CommonData.getFormVersion(entrypointPath + "\\App.Config");
                return formVersion;
            }
            catch
            {
                return formVersion;
            }

        }

        /// <summary>
        /// Reads the filing-question XML and copies each answer into mdata, choosing the field by
        /// the HTML-decoded question attribute. Returns true if the file exists. Otherwise it shows
        /// a message and returns false. Every visited element needs both "question" and "value"
        /// attributes, because .Value on a missing attribute throws.
        /// </summary>
        public bool writeStartupdetailsToCell()
        {
            if (File.Exists(iFileConstants.FilingQuestionPath))
            {
                XDocument xDoc = XDocument.Load(iFileConstants.FilingQuestionPath);
                string strCaption = string.Empty;
                foreach (var fileName in xDoc.Root.Descendants(iFileConstants.FilingFilename).
                                                            Select(d => d))
                {
                    // Descendants() visits elements at every nesting depth under each filing
                    // element, not just direct children.
                    foreach (var xele1 in fileName.Descendants())
                    {
                        strCaption = System.Web.HttpUtility.HtmlDecode(xele1.Attribute("question").Value.ToNullString());

                        // Question names not listed in the switch are ignored.
                        switch (strCaption)
                        {
                            case "Returnname":
                                mdata.Returnname = System.Web.HttpUtility.HtmlDecode(xele1.Attribute("value").Value.ToNullString());
                                break;
                            case "Returncode":
                                mdata.Returncode = System.Web.HttpUtility.HtmlDecode(xele1.Attribute("value").Value.ToNullString());
                                break;
                            case "Institutionname":
                                mdata.Institutionname = System.Web.HttpUtility.HtmlDecode(xele1.Attribute("value").Value.ToNullString());
                                break;
                            case "Institutioncategory":
                                mdata.Institutioncategory = System.Web.HttpUtility.HtmlDecode(xele1.Attribute("value").Value.ToNullString());
                                break;
                            case "Institutioncode":
                                mdata.Institutioncode = System.Web.HttpUtility.HtmlDecode(xele1.Attribute("value").Value.ToNullString());
                                break;
                            case "Reportingcurrency":
                                string pResult = System.Web.HttpUtility.HtmlDecode(xele1.Attribute("value").Value.ToNullString());
                                // An empty currency answer falls back to the DefaultCurrency app
                                // setting and sets Reportingcurrency to "false".
                                if (string.IsNullOrEmpty(pResult))
                                {
                                    mdata.GlobalUnit = ConfigurationSettings.AppSettings["DefaultCurrency"];
                                    mdata.Reportingcurrency = "false";
                                }
                                else
                                {
                                    LoadChildElements loadvalue = new LoadChildElements();
                                    List<LoadChildElements> lstMasterReturn = new List<LoadChildElements>();
                                    // The lookup uses mdata.Returncode as already read, so the
                                    // Returncode question must come before Reportingcurrency in
                                    // the XML.
                                    lstMasterReturn = loadvalue.getCurrency(mdata.Returncode);
                                    // Indexing [0] requires getCurrency to return at least one
                                    // entry. If the first entry has an empty Description, the
                                    // default currency is used instead.
                                    if (lstMasterReturn[0].Description != string.Empty)
                                    {
                                        // Find returns null when no entry's value equals the
                                        // decoded answer, and reading .Description would then
                                        // throw.
                                        string pDescription = lstMasterReturn.Find(p => p.value == System.Web.HttpUtility.HtmlDecode(xele1.Attribute("value").Value.ToNullString())).Description;
                                        mdata.GlobalUnit = pDescription;
                                        mdata.Reportingcurrency = "true";
                                    }
                                    else
                                    {
                                        mdata.GlobalUnit = ConfigurationSettings.AppSettings["DefaultCurrency"];
                                        mdata.Reportingcurrency = "false";
                                    }
                                }
                                break;
                            case "Reportingfrequency":
                                mdata.Reportingfrequency = System.Web.HttpUtility.HtmlDecode(xele1.Attribute("value").Value.ToNullString());
                                break;
                            case "Reportingstartdate":
                                mdata.Reportingstartdate = System.Web.HttpUtility.HtmlDecode(xele1.Attribute("value").Value.ToNullString());
                                break;
                            case "Reportingenddate":
                                mdata.Reportingenddate = System.Web.HttpUtility.HtmlDecode(xele1.Attribute("value").Value.ToNullString());
                                break;
                            case "ReportingTime":
                                // The ReportingTime answer is stored in DailyFrequency rather than
                                // in a field of the same name.
                                mdata.DailyFrequency = System.Web.HttpUtility.HtmlDecode(xele1.Attribute("value").Value.ToNullString());
                                break;
                            case "Toolname":
                                mdata.Toolname = System.Web.HttpUtility.HtmlDecode(xele1.Attribute("value").Value.ToNullString());
                                break;
                            case "Toolversion":
                                mdata.Toolversion = System.Web.HttpUtility.HtmlDecode(xele1.Attribute("value").Value.ToNullString());
                                break;
                            case "Taxonomyversion":
                                mdata.Taxonomyversion = System.Web.HttpUtility.HtmlDecode(xele1.Attribute("value").Value.ToNullString());
                                break;
                            case "Reportingtype":
                                mdata.ReportingType = System.Web.HttpUtility.HtmlDecode(xele1.Attribute("value").Value.ToNullString());
                                break;
                            default:
                                break;
                        }
                    }
                }
                // Details are written only when a return name was read.
                if (mdata.Returnname != string.Empty)
                {
                    mdata.WriteStartUpDetails();
                }
                return true;
            }
            else
            {

                MessageBox.Show("Please open Return from BRADENO iFile shortcut", "BRADENO iFile");
                return false;
            }

        }

        /// <summary>
        /// Creates or truncates Root_Dir\&lt;tmp locks folder&gt;\parentlock_&lt;Guid&gt; and keeps
        /// it open in parentLockStream. The return value is inverted: false means the lock was
        /// taken, and true means opening failed, for example because another process holds the file
        /// or the folder is missing.
        /// </summary>
        private bool TakeWriteLock()
        {
            string ParentLockFile;
            string executablePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().CodeBase).Replace("file:\\", "").Replace("/", "\\");
            string ifilePath = System.IO.Directory.GetParent(executablePath).FullName.Replace("/", "\\");
            ParentLockFile = iFileConstants.Root_Dir + "\\" + iFileConstants.iFileTmpLocks + "\\parentlock_" + CommonData.Guid;
            try
            {
                // File.Open without a FileShare argument opens the file with no sharing. Any other
                // open attempt fails for as long as this stream stays open.
                parentLockStream = File.Open(ParentLockFile, FileMode.Create, FileAccess.ReadWrite);
                return false;
            }
            catch
            {
                return true;
            }

        }

        /// <summary>
        /// Deletes Root_Dir\parentlock if it exists; this is a different file from the one
        /// TakeWriteLock creates. Returns false on success or when there is nothing to delete, and
        /// true if the delete throws.
        /// </summary>
        private bool CheckLock()
        {
            string ParentLockFile;
            string executablePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().CodeBase).Replace("file:\\", "").Replace("/", "\\");
            string ifilePath = System.IO.Directory.GetParent(executablePath).FullName.Replace("/", "\\");
            ParentLockFile = iFileConstants.Root_Dir + "\\parentlock";
            try
            {
                if (File.Exists(ParentLockFile))
                {
                    File.Delete(ParentLockFile);
                }
                return false;
            }
            catch
            {
                return true;
            }

        }

        /// <summary>
        /// Workbooks that CommonData identifies as the add-in's are closed without saving. Other
        /// workbooks that exist on disk are closed and reopened in a separate Excel process. New
        /// unsaved workbooks, which have no file, stay open. Errors are ignored.
        /// </summary>
        private void Application_WorkbookOpen(Microsoft.Office.Interop.Excel.Workbook Wb)
        {
            try
            {
                Boolean isAnInstanceWorkbook = CommonData.IsiFileWorkbook(Wb);
                // FullName is read before closing because the workbook COM object cannot be used
                // after Close.
                String workbookFullPath = Wb.FullName;
                if (isAnInstanceWorkbook)
                {
                    // An Instance workbook. Close it.
                    Wb.Close(false, Type.Missing, Type.Missing);
                    return;
                }
                else
                {
                    // A New Template Workbook. Close it. 
                    if (File.Exists(workbookFullPath))
                    {
                        // The workbook is closed without saving before the separate Excel is
                        // started, so only one process has it open.
                        Wb.Close(false, Type.Missing, Type.Missing);
                        OpenExcelFileInNewApplication(workbookFullPath);
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Runs the close on a BackgroundWorker so the calling handler can return first.
        /// </summary>
        private void CloseExcel()
        {
            BackgroundWorker bgWrk = new BackgroundWorker();
            bgWrk.DoWork += new DoWorkEventHandler(bgWrk_DoWork);
            bgWrk.RunWorkerAsync();
        }
        private void bgWrk_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                // Marking the workbook saved stops Excel from prompting to save. If this is the
                // only open workbook Excel quits; otherwise only this workbook closes. Errors are
                // ignored.
                Globals.ThisWorkbook.Saved = true;
                if (Globals.ThisWorkbook.Application.Workbooks.Count == 1)
                    Globals.ThisWorkbook.Application.Quit();
                else
                    Globals.ThisWorkbook.Close(false, Type.Missing, Type.Missing);
            }
            catch
            {
            }
        }

        // Initializes settings variables.
        private void InitializeSettings()
        {
            // The settings folder is the add-in folder plus the iFileAppFolder app setting.
            CommonData.FolderSettingsPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().CodeBase)
                              .Replace("file:\\", "")
                              .Replace("/", "\\")
                              + @"\" + ConfigurationSettings.AppSettings["iFileAppFolder"];
            // These static references are what other classes use to reach this workbook and its
            // configuration.
            iFile.Classes.CommonData._WORKBOOK = this;
            iFile.Classes.CommonData._APPCONFIG = new ApplicationConfig();
            iFile.Classes.CommonData._PROJECTCONFIG = new ProjectConfig();

            iFile.Classes.CommonData._WORKBOOK.ActionsPane.AutoRecover = true;
            iFile.Classes.CommonData._WORKBOOK.Application.WindowState = XlWindowState.xlMaximized;
            // With PrecisionAsDisplayed on, Excel calculates with values as they are displayed,
            // which permanently rounds stored constants to their cell formats.
            iFile.Classes.CommonData._WORKBOOK.PrecisionAsDisplayed = true;

            // Excel Sheet Names in iFile
            iFile.Classes.CommonData._LOCKEDSHEETNAMES = new List<string>() { "MAINSHEET"
                                                                           ,"STARTUPDATASHEET"
                                                                           ,"STARTUP"
                                                                           ,"DATA"
                                                                           ,"+FOOTNOTETEXTS"
                                                                           ,"+TEXTBLOCKTEXTS"
                                                                           ,"+ELEMENTS"
                                                                           ,"+LINEITEMS"
                                                                           ,"+DYNAMICDOMAIN"
                                                                           ,"+CELLLINKS" };

        }

        //set culture as english
        private static void SetApplicationCulture()
        {
            // Both formatting and UI culture are fixed to en-GB whatever the user's Windows
            // settings.
            Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-GB");
            Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("en-GB");
            // Taxonomy labels are read in English.
            TaxonomyManaging.language = "en";
            CommonData.dtfi = new System.Globalization.DateTimeFormatInfo();
            // The hyphens are quoted as literals, so short dates are written as two-digit day,
            // two-digit month and four-digit year joined by '-'.
            CommonData.dtfi.ShortDatePattern = "dd'-'MM'-'yyyy";
            CommonData.dtfi.DateSeparator = "-";
        }



        private void Application_WorkbookActivate(Microsoft.Office.Interop.Excel.Workbook Wb)
        {

        }

        private void Application_WorkbookDeactivate(Microsoft.Office.Interop.Excel.Workbook Wb)
        {
        }

        /// <summary>
        /// Saves the active cell address, then clears the clipboard and runs CommonData.GcCollect.
        /// A failure is shown in a message box. Cancel is never set, so the save still goes ahead.
        /// </summary>
        void Workbook_BeforeSave(bool SaveAsUI, ref bool Cancel)
        {
            try
            {
                // The address is written before the save completes so that
                // ReadCellAddressFromStartUp can restore the same position next time.
                WriteCellAddressInStartup();

                System.Windows.Forms.Clipboard.Clear();
                CommonData.GcCollect();
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("BeforeSave Event Unsuccessful\n" + ex.ToString());
            }
        }

        /// <summary>
        /// Stores the address as sheet name, '~', column text from Chr and row number, for example
        /// "DATA~C12" for sheet DATA, column text "C", row 12. ReadCellAddressFromStartUp passes
        /// the text after '~' to get_Range, so Chr must produce A1-style column letters.
        /// </summary>
        private void WriteCellAddressInStartup()
        {
            try
            {
                iFile.Project.FormA.StartUpMetaData mdata = new iFile.Project.FormA.StartUpMetaData();
                string ws = (CommonData._WORKBOOK.ActiveSheet as Microsoft.Office.Interop.Excel.Worksheet).Name;
                string wsColumn = iFile.Classes.ExtensionMethods.Chr(CommonData._WORKBOOK.Application.ActiveCell.Column);
                string wsRow = CommonData._WORKBOOK.Application.ActiveCell.Row.ToString();
                mdata.CellReferenceAdd = ws + "~" + wsColumn + wsRow;
                mdata.WriteCellAddress();
            }
            catch (Exception)
            {
                // Rethrowing with a bare throw keeps the original stack trace, so the caller sees
                // the same exception.
                throw;
            }
        }

        /// <summary>
        /// With no stored address, the navigator sheet is activated. Otherwise the stored sheet is
        /// activated and the stored cell selected. If either step fails, it falls back to the
        /// navigator sheet, and errors in that fallback are ignored.
        /// </summary>
        public static void ReadCellAddressFromStartUp()
        {
            try
            {
                StartUpMetaData mdata = new StartUpMetaData();
                mdata.ReadCellAddress();
                if (string.IsNullOrEmpty(mdata.CellReferenceAdd))
                {
                    try
                    {
                        (CommonData._WORKBOOK.Sheets[iFileConstants.NavigatorSheet] as Microsoft.Office.Interop.Excel.Worksheet).Activate();
                    }
                    catch
                    { }
                }
                else
                {
                    try
                    {
                        // "DATA~C12" splits into "DATA" and "C12": the sheet name and the range to
                        // select.
                        string[] addDet = mdata.CellReferenceAdd.ToString().Split(new char[] { '~' });
                        (CommonData._WORKBOOK.Sheets[addDet[0]] as Microsoft.Office.Interop.Excel.Worksheet).Activate();
                        (CommonData._WORKBOOK.Sheets[addDet[0]] as Microsoft.Office.Interop.Excel.Worksheet).get_Range(addDet[1]).Select();
                    }
                    catch
                    {
                        try
                        {
                            (CommonData._WORKBOOK.Sheets[iFileConstants.NavigatorSheet] as Microsoft.Office.Interop.Excel.Worksheet).Activate();
                        }
                        catch
                        { }
                    }

                }

            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Order matters. It unprotects, validates the project configuration, recreates the menu,
        /// unlocks all sheets and loads right-click items for the current culture and mode. Package
        /// mode then formats, hides, fills reference lists, generates sheets, relocks and protects.
        /// Project mode shows the actions-pane options and the configuration dialog.
        /// </summary>
        public void DoStartup()
        {
            iFile.Package.Startup _start = new iFile.Package.Startup();

            // Unprotection comes before validation, so if validation fails the method returns
            // without calling Protect and the workbook stays unprotected.
            iFile.Package.Startup.UnProtect();

            if (!CommonData.ProjectConfigValidation())
            {
                return;
            }
            try
            {
                // Deleting before creating means only one add-in menu exists after startup.
                // Errors, such as when there is no menu to delete, are ignored.
                MenuItemManager _menu = new MenuItemManager(CommonData._WORKBOOK);
                _menu.DeleteiFileMenu();
            }
            catch { }

            // Sheets are unlocked first because the package-mode steps below change their
            // formatting and visibility.
            _start.UnlockAllSheets("");

            MenuItemManager mnuctrls = new MenuItemManager(CommonData._WORKBOOK);
            mnuctrls.CreateiFileMenu();

            RightClickItemManager rtitmmgr = new RightClickItemManager();
            // The loaded items go into a shared list that the right-click handling reads later.
            CommonData._RIGHTCLICKLIST = rtitmmgr.ReadRightClickItems(CommonData._PROJECTCONFIG.Culture, CommonData._PROJECTCONFIG.ProjectMode);

            if (CommonData._PROJECTCONFIG.ProjectMode == ProjectModeKeys.Package)
            {
                RightClickPopup.DeleteFromActionPane();

                try
                {
                    // Screen updating is switched off while formatting for speed. The finally
                    // block turns it back on even if formatting throws, and that exception is
                    // swallowed.
                    CommonData._WORKBOOK.Application.ScreenUpdating = false;
                    FormatSheets.OpenAsFormatting(ProjectModeKeys.Package);
                }
                catch (Exception)
                { }
                finally
                {
                    CommonData._WORKBOOK.Application.ScreenUpdating = true;
                }
                // Sheet names are upper-cased before the lookup, so "Data" matches "DATA". Listed
                // sheets become very hidden, which means they cannot be unhidden from Excel's
                // menus. All others allow selection of unlocked cells only.
                foreach (Worksheet ws in CommonData._WORKBOOK.Sheets)
                {
                    if (!CommonData._LOCKEDSHEETNAMES.Contains(ws.Name.ToUpper()))
                        (Globals.ThisWorkbook.Sheets[ws.Name] as Worksheet).EnableSelection = XlEnableSelection.xlUnlockedCells;
                    else
                        (this.Sheets[ws.Name] as Worksheet).Visible = Microsoft.Office.Interop.Excel.XlSheetVisibility.xlSheetVeryHidden;
                }

                StartUpMetaData mdata = new StartUpMetaData();

                // The following calls load XML-backed lists into static CommonData fields for use
                // by the cell handlers.
                CommonData.GetCustomSheet();

                //Load and store customvalidation from xml in List<SheetCustomization> lstCustomValSheet
                CustomValidation c_customval = new CustomValidation();
                CommonData.lstCustomValSheet = c_customval.GetCustomValidationRule();

                //Load and store userinputextension from xml in List<FormDetails> lstFormDet
                FormDetails c_formdet = new FormDetails();
                CommonData.lstFormDet = c_formdet.GetFormDetails();

                //Load and store Fractionelements from xml in List<ExchangeRates> CommonData.lstEleDet
                ExchangeRates c_erates = new ExchangeRates();
                CommonData.lstEleDet = c_erates.GetExchangeRateElementsForDecimal();

                //Load and store masterdatareturnlist from xml in List<MasterDataReturn> CommonData.lstMasterReturn
                MasterDataReturn c_masterdata = new MasterDataReturn();
                CommonData.lstMasterReturn = c_masterdata.GetMasterReturnDetails();

                //Hold list of type dimension for LE
                CommonData.TypeDimelementList = new List<string>() { "Investment in non-resident investment funds"
                                                                     ,"Retained earnings of affiliated non-resident corporations attributable to resident bank"
                                                                     ,"Retained earnings attributable to affiliated non-resident entities holding at least 10% equity in resident bank"
                                                                     ,"Investment held"
                                                        };

                // Each entry names a sheet, layout and column of cells to grey out, with IsChild
                // marking child rows.
                CommonData.gryoutcelllist = new List<DataValidations.Cell>()
                        {
                              new DataValidations.Cell(){sheetName = "BOP0202",layoutName = "Layout1",col = "J",IsChild = true }
                             ,new DataValidations.Cell(){sheetName = "BOP0202",layoutName = "Layout1",col = "k",IsChild = true }
                             ,new DataValidations.Cell(){sheetName = "BOP0202",layoutName = "Layout1",col = "I",IsChild = false}
                             ,new DataValidations.Cell(){sheetName = "BLS0103",layoutName = "Layout3",col = "J",IsChild = false }
                             ,new DataValidations.Cell(){sheetName = "BLS0103",layoutName = "Layout3",col = "W",IsChild = true }
                        };
                // Return codes held in CommonData.lstBlankInstance; some codes appear more than
                // once, which does not change a Contains check.
                CommonData.lstBlankInstance = new List<string>() { "BOP0300", "BLS0010", "FIM0900", "SUP0300",
                    "PSC0103", "PSC0200", "BOP0100", "PSC0102", "BLS0106", "PSC0010", "PSC0020", "PSC0030", "BOP0200",
                    "SUP0900", "SUP0400", "FIM0800", "SUP1000", "SUP1400", "SUP1100", "BLS0700", "BLS0500", "FIM1000",
                    "BLS0600", "SUP1400", "SUP0010", "SUP0800", "SUP1300", "PSC0300", "SUP1200", "SUP0500", "SUP0700",
                    "SUP1300", "SUP1500", "BLS0100", "BLS0300", "BLS0400", "SUP0501", "SUP0103", "FIMO601", "BLS0100", "BLS0300", "BLS0400",
                    "CAR0200", "CUR0100", "FIM0700", "FIM1100"};

                //Load and store ReturnNames from xml in List<GroupDetails> CommonData.lstRetDet
                GroupDetails c_retnames = new GroupDetails();
                CommonData.lstRetDet = c_retnames.GetReturnDetailsFromXMLForGroup();

                //Load and store PrimaryDealers from xml in List<PrimaryDealers> CommonData.lstPrimDels
                PrimaryDealers c_primdealers = new PrimaryDealers();
                CommonData.lstPrimDels = c_primdealers.GetReturnDetailsFromXMLForPrimaryDealer();

                // Generated sheets and title formatting are done while sheets are still unlocked.
                // Locking and protecting come last so these edits are not blocked.
                _start.GenerateEntityCodeSheet();

                _start.ReformatTitleforSheet();

                _start.LockAllSheets("");

                iFile.Package.Startup.Protect();
            }

            if (CommonData._PROJECTCONFIG.ProjectMode == ProjectModeKeys.Project)
            {
                // Project mode adds the popup to the actions pane and shows the More options link.
                RightClickPopup.AddToActionPane();

                // Show the More options link in the actions pane when iFile loads.
                RightClickPopup.ShowMoreOptions(string.Empty);
                ProjectConfiguration frmconf = new ProjectConfiguration();
                // ShowDialog is modal, so DoStartup does not return until the configuration form
                // is closed.
                frmconf.ShowDialog();

            }
        }



        /// <summary>
        /// Setting Cancel to true stops Excel from entering in-cell editing. Only table-placeholder
        /// cells that are not disabled go further. Depending on the cell, the handler opens the
        /// date popup, HTML text-block editor, typed-dimension row dialog, enumeration or YES/NO
        /// picker, or sector, country or currency picker. Any exception ends the handler silently.
        /// </summary>
        private void ThisWorkbook_SheetBeforeDoubleClick(Object Sh, Microsoft.Office.Interop.Excel.Range Target, ref Boolean Cancel)
        {
            try
            {
                Worksheet wSheet = Sh as Worksheet;
                string colname = Target.Column.Chr();
                int rowid = Target.Row;
                Placeholder ph = null;
                LayoutDetails lytDet = null;
                // colname and rowid are passed by ref, so the code below uses whatever values this
                // call leaves in them, along with the placeholder and layout it finds.
                RightClickPopup.GetPlaceholderLayoutForActiveCell(ref colname, ref rowid, ref ph, ref lytDet);
                TaxonomyManaging c_taxOut = new TaxonomyManaging();
                // Cells outside any layout cannot be edited by double-click.
                if (ph == null || lytDet == null)
                {
                    Cancel = true;
                    return;
                }
                // Only cells in the "#TABLE#" placeholder continue; all other placeholders are
                // blocked.
                if (ph.PlaceholderId != "#TABLE#")
                {
                    Cancel = true;
                    return;
                }

                if (CheckPrimaryElement.IsCellDisable(rowid, colname, wSheet))
                {
                    Cancel = true;
                    return;
                }

                CheckPrimaryElement c_check = new CheckPrimaryElement();
                // Cells with a date comment use the date popup instead of in-cell editing.
                if (CommentData.HasDateComment(ref Target))
                {
                    c_check.ShowDatePopup(wSheet, Target);
                    Cancel = true;
                    return;
                }
                {
                    string primaryElementHref = string.Empty;
                    PrimaryElement pEle = null;
                    pEle = GetPlaceholderValue.GetPrimaryElementForCell(colname, rowid, ref wSheet, ref lytDet, null);

                    // Returning without setting Cancel lets Excel's normal in-cell editing go
                    // ahead when no primary element is found.
                    if (pEle == null)
                    {
                        return;
                    }

                    primaryElementHref = pEle.ElHref;

                    // The text-block editor sets Cancel but does not return, so the
                    // typed-dimension and pick-list checks below still run for the same cell.
                    if (CheckPrimaryElement.IsCurrentCellTextBlock(colname, rowid, ref wSheet) && CommonData.IsTextblockType(primaryElementHref))
                    {
                        HtmlEditor tbEdit = new HtmlEditor(false, rowid, colname);
                        tbEdit.ShowDialog();
                        Cancel = true;

                    }

                    //cr_gt_810 changes Start
                    CustomSheetDetails customsheetdet = CommonData.listCustomSheetDetails.Find(p => p.Type == "TypeDim").listSheetRange.Find(p => p.LayoutName == lytDet.LayoutName && p.SheetName == wSheet.Name && !string.IsNullOrEmpty(p.ParentLayountName));

                    // The Find on listCustomSheetDetails must find a "TypeDim" entry; if there is
                    // none, .listSheetRange throws and the outer catch ends the handler.
                    if (customsheetdet != null)
                    {
                        // Only the typed-value column opens the row dialog. Its parent-layout rows
                        // are sorted by ParentColValue before display.
                        if (customsheetdet.TypedValueColName == colname)
                        {
                            Worksheet dummyws = Sh as Worksheet;

                            ParentChildRelations cRelations = new ParentChildRelations();
                            List<ParentChildRelations> cLists = cRelations.GetDataFromParentLayout(ref dummyws, lytDet);

                            if (cLists != null && cLists.Count > 0)
                            {
                                List<ParentChildRelations> list = cLists.OrderBy(f => f.ParentColValue).ToList();
                                LargeExposureRowDataInfo ldInfo = new LargeExposureRowDataInfo(ref dummyws, rowid, colname, list, lytDet.LayoutName);
                                ldInfo.ShowDialog();
                            }
                            else
                            {
                                MessageBox.Show("At least one element should be present in parent layout ", "BRADENO iFile", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            }

                            Cancel = true;
                        }
                    }
                    else
                    {
                        // Fallback lookup: any "TypeDim" range on this sheet with '+' in its
                        // layout name and a parent layout.
                        CustomSheetDetails customsheetdet1 = CommonData.listCustomSheetDetails.Find(p => p.Type == "TypeDim").listSheetRange.Find(p => p.LayoutName.Contains("+")
                                                            && p.SheetName == wSheet.Name && !string.IsNullOrEmpty(p.ParentLayountName));
                        if (customsheetdet1 != null)
                        {
                            string fkLayout = string.Empty;

                            bool isChildLayoutPresent = false;

                            // Each returned set is indexed at position 2, so every set must hold
                            // at least three layout names. The dialog opens only when the current
                            // layout is that third entry in some set.
                            List<CopyTable> clayouts = CopyTable.getlaoutset(wSheet);

                            for (int ctr = 0; ctr < clayouts.Count; ctr++)
                            {
                                CopyTable item = clayouts[ctr];
                                if (item.layouts[2] == lytDet.LayoutName)
                                {
                                    isChildLayoutPresent = true;
                                    break;
                                }

                            }

                            if (isChildLayoutPresent)
                            {
                                if (customsheetdet1.TypedValueColName == colname)
                                {
                                    Worksheet dummyws = Sh as Worksheet;

                                    ParentChildRelations cRelations = new ParentChildRelations();
                                    List<ParentChildRelations> cLists = cRelations.GetDataFromParentLayout(ref dummyws, lytDet);


                                    if (cLists != null && cLists.Count > 0)
                                    {
                                        // In this branch the rows are passed in the order
                                        // returned, unlike the sorted list in the branch above.
                                        LargeExposureRowDataInfo ldInfo = new LargeExposureRowDataInfo(ref dummyws, rowid, colname, cLists, lytDet.LayoutName);
                                        ldInfo.ShowDialog();
                                    }
                                    else
                                    {
                                        MessageBox.Show("At least one element should be present in parent layout ", "BRADENO iFile", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    }

                                    Cancel = true;
                                }
                            }

                        }
                    }

                    //cr_gt_810 changes end
                    SheetCustomization customsheetdet3 = CommonData.listCustomSheetDetails.Find(p => p.Type == "DynamicDim");
                    // elemtDetails is also read at the entity-list step below. A null result there
                    // makes .Type throw, and the outer catch ends the handler.
                    XsdElement elemtDetails = c_taxOut.GetElementDetailByHref(pEle.ElHref);
                    bool isdomain = false;
                    // Drop-down cells can open an enumeration or boolean picker.
                    if (CheckPrimaryElement.IsCurrentCellTextDropDown(colname, rowid, ref wSheet))
                    {
                        // PrimaryElement is compared with the part of the href after '#', for
                        // example "schema.xsd#bot_Amount" gives "bot_Amount". An href without '#'
                        // throws.
                        CustomSheetDetails customsheetdet2 = customsheetdet3.listSheetRange.Find(p => p.SheetName == wSheet.Name
                                                                                            && p.LayoutName == lytDet.LayoutName && p.PrimaryElement == pEle.ElHref.Split(new char[] { '#' })[1]);

                        List<string> r_li = new List<string>();
                        if (elemtDetails != null)
                        {
                            SimpleRestriction rest = null;
                            string type = elemtDetails.Type;
                            if (!TaxonomyLoader.XbrlType.IsKnownXbrlType(type))
                            {
                                string[] temp = type.Split(new char[] { ':' });
                                string typename = temp[temp.Length - 1];
                                string nsppre = "";
                                for (int i = 0; i < temp.Length - 1; i++)
                                {
                                    if (i == 0)
                                        nsppre = temp[i];
                                    else
                                        nsppre = nsppre + ":" + temp[i];
                                }

                                // type is passed by ref, so the boolean comparison below sees the
                                // value this call leaves in it.
                                rest = TaxonomyLoader.XbrlType.GetSimpleRestrictionForType(typename, nsppre, ref type);
                            }

                            // A picker is offered only for types with a simple restriction or for
                            // the XBRL boolean item type.
                            if (rest != null || type == "http://www.xbrl.org/2003/instance:booleanItemType")
                            {
                                isdomain = false;
                                customsheetdet2 = customsheetdet3.listSheetRange.Find(p => p.SheetName == wSheet.Name
                                                                            && p.LayoutName == lytDet.LayoutName && p.PrimaryElement == pEle.ElHref.Split(new char[] { '#' })[1]);

                                string domaincode = string.Empty;

                                // When a DynamicDim range matches, its dimension axis is resolved
                                // to an href and passed to the picker with isdomain set to true.
                                if (customsheetdet2 != null)
                                {
                                    domaincode = c_taxOut.GetHrefById(customsheetdet2.DimensionAxis);
                                    isdomain = true;
                                }

                                if (rest != null)
                                {
                                    r_li = rest.Enumerations;
                                }
                                else if (type == "http://www.xbrl.org/2003/instance:booleanItemType")
                                {
                                    // The boolean type gets a fixed two-value list.
                                    r_li.Add("YES");
                                    r_li.Add("NO");
                                }

                                // An empty enumeration list opens no dialog and leaves Cancel
                                // unchanged at this point.
                                if (r_li != null && r_li.Count > 0)
                                {
                                    AddEnumerationValue dd = new AddEnumerationValue(colname, rowid, lytDet, isdomain, pEle.ElHref, domaincode, r_li, false, false);
                                    dd.ShowDialog();
                                    dd.Activate();
                                    Cancel = true;
                                }
                            }
                        }
                    }

                    // Picks a list source by the element's custom data type: sector master data,
                    // country data or currency data. Each source is matched on the trimmed return
                    // code from the startup details and the trimmed sheet name.
                    List<string> entityList = null;
                    StartUpMetaData mdata = new StartUpMetaData();
                    mdata.ReadStartUpDetails();
                    if (elemtDetails.Type == CustomDatatype.sectordatatype)
                    {
                        //entitycodes
                        // Add Entity code values.
                        entityList = new List<string>();

                        List<string> entitycodelstbinds = new List<string>();

                        if (CommonData.lstMasterData != null && CommonData.lstMasterData.Count > 0)
                        {
                            // FirstOrDefault gives null when no master data exists for the return
                            // code; entityList then stays empty.
                            FormMasterDataDetails formMasterData = CommonData.lstMasterData.Where(p => p.ReturnCode.Trim() == mdata.Returncode.Trim()).FirstOrDefault();
                            if (formMasterData != null && formMasterData.lstSheetDetails != null)
                            {
                                SheetDataDetails bindDataInfo = new SheetDataDetails();
                                bindDataInfo = formMasterData.lstSheetDetails.Where(f => f.SheetName.Trim() == wSheet.Name.Trim()).FirstOrDefault();

                                if (bindDataInfo != null && bindDataInfo.lstChildElements != null && bindDataInfo.lstChildElements.Count > 0)
                                {
                                    var childelem = bindDataInfo.lstChildElements.Select(f => f).ToList();
                                    if (childelem != null)
                                    {
                                        DataXmlList.GetLabel(childelem, ref entitycodelstbinds);
                                    }
                                    entityList = entitycodelstbinds;
                                }
                            }
                        }
                    }
                    else if (elemtDetails.Type == CustomDatatype.countrydatatype)
                    {
                        // Add Country codes values.
                        entityList = new List<string>();
                        CountryMasterData countryMaster = CommonData.countryDataList.Where(p => p.ReturnCode.Trim() == mdata.Returncode.Trim()).FirstOrDefault();
                        CtryChildElementdetails Allelements = null;

                        if (countryMaster != null)
                        {
                            Allelements = countryMaster.sheetwisedetails.Where(f => f.sheetName.Trim() == wSheet.Name.Trim()).FirstOrDefault();
                        }

                        List<string> entitycodelstbinds = new List<string>();
                        if (Allelements != null)
                        {
                            // Country names are offered in upper case.
                            entitycodelstbinds = Allelements.countrydetails.Select(f => f.countryName.ToUpper()).ToList();
                        }

                        entityList = entitycodelstbinds;
                    }
                    else if (elemtDetails.Type == CustomDatatype.currencyDatatype)
                    {
                        // Add currency codes values.
                        entityList = new List<string>();
                        CurrencyMasterData currnecMaster = CommonData.CurrnecyDataList.Where(p => p.ReturnCode.Trim() == mdata.Returncode.Trim()).FirstOrDefault();
                        CurryChildElementdetails Allelements = null;
                        if (currnecMaster != null)
                        {
                            Allelements = currnecMaster.sheetwisedetails.Where(f => f.sheetName.Trim() == wSheet.Name.Trim()).FirstOrDefault();
                        }

                        List<string> entitycodelstbinds = new List<string>();

                        if (Allelements != null)
                        {
                            // Currencies are offered by their short names.
                            entitycodelstbinds = Allelements.CurrencyDetails.Select(f => f.currencyShortName).ToList();
                        }

                        entityList = entitycodelstbinds;
                    }
                    // The picker opens only if there is at least one value.
                    if (entityList != null && entityList.Count > 0)
                    {
                        AddEnumerationValue dd = new AddEnumerationValue(colname, rowid, lytDet, false, string.Empty, string.Empty, entityList, false, true);
                        dd.ShowDialog();
                        dd.Activate();
                    }
                    // Cancel is set whether or not a picker was shown, so any cell that gets this
                    // far can never be edited in place.
                    Cancel = true;

                }
                // The empty catch below swallows every exception from this handler. Cancel keeps
                // whatever value it had when the exception was thrown.
                return;
            }
            catch { }

        }

        /// <summary>
        /// Returns true only for the three non-numeric DTR types: text block, XML nodes and XML. A
        /// null tag string returns false without any lookup. A null result from the taxonomy lookup
        /// makes reading .Type throw to the caller.
        /// </summary>
        public static bool IsTextblockType(string priTagStr)
        {
            PrimaryElement primaryElement = null;
            if (priTagStr != null)
            {
                primaryElement = new PrimaryElement();
                primaryElement.SetElHrfLabRol(priTagStr);
            }

            if (primaryElement != null)
            {
                TaxonomyManaging c_taxOut = new TaxonomyManaging();
                var element = c_taxOut.GetElementDetailByHref(primaryElement.ElHref);
                string elementType = element.Type;

                SimpleRestriction rest = null;
                if (elementType != null)
                {

                    // Custom types are split and resolved the same way as in the double-click
                    // handler. Only the elementType that the call may rewrite through ref affects
                    // the result.
                    if (!TaxonomyLoader.XbrlType.IsKnownXbrlType(elementType))
                    {
                        string[] temp = elementType.Split(new char[] { ':' });
                        string typename = temp[temp.Length - 1];
                        string nsppre = "";
                        for (int i = 0; i < temp.Length - 1; i++)
                        {
                            if (i == 0)
                                nsppre = temp[i];
                            else
                                nsppre = nsppre + ":" + temp[i];
                        }

                        rest = TaxonomyLoader.XbrlType.GetSimpleRestrictionForType(typename, nsppre, ref elementType);
                    }
                }

                if (elementType == "http://www.xbrl.org/dtr/type/non-numeric:textBlockItemType" ||
                    elementType == "http://www.xbrl.org/dtr/type/non-numeric:xmlNodesItemType" ||
                    elementType == "http://www.xbrl.org/dtr/type/non-numeric:xmlItemType")
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Package mode suppresses the context menu entirely. Clicks in row 1 or column 1 are
        /// cancelled. Otherwise Excel's Cell menu is reset and emptied, except for four built-in
        /// items kept in Project mode, and the add-in's items are added for the clicked cell.
        /// </summary>
        private void ThisWorkbook_SheetBeforeRightClick(Object Sh, Microsoft.Office.Interop.Excel.Range Target, ref Boolean Cancel)
        {
            if (CommonData._PROJECTCONFIG.ProjectMode == ProjectModeKeys.Package)
            {
                Cancel = true;
                return;
            }
            // Resetting restores Excel's default Cell menu, so each right-click starts from the
            // same base rather than from what the previous click left.
            Application.CommandBars["Cell"].Reset();
            int colid = Target.Column;
            int rowid = Target.Row;
            if (colid == 1 || rowid == 1)
            {
                Cancel = true;
                return;
            }
            else
            {
                foreach (Microsoft.Office.Core.CommandBarControl ctrl in this.Application.CommandBars["Cell"].Controls)
                {
                    // Captions include the '&' accelerator markers and must match exactly for
                    // these items to be kept. In modes other than Project, every built-in control
                    // is removed.
                    if (CommonData._PROJECTCONFIG.ProjectMode == ProjectModeKeys.Project && (ctrl.Caption == "&Format Cells..." || ctrl.Caption == "Insert Co&mment" || ctrl.Caption == "Delete Co&mment" || ctrl.Caption == "Sh&ow/Hide Comments"))
                        continue;
                    // Delete(true) marks the deletion as temporary.
                    ctrl.Delete(true);
                }
                Worksheet wSheet = Sh as Worksheet;
                // Launch FormU form when a table cell is RightClicked.
                RightClickItemManager rtmgr = new RightClickItemManager();
                rtmgr.AddRightClickMenu(Target.Row, Target.Column, ref wSheet);
            }
        }

        #region VSTO Designer generated code

        /// <summary>
        /// Called from FinishInitialization just before OnStartup, so both handlers are registered
        /// before Startup fires.
        /// </summary>
        private void InternalStartup()
        {
            this.Startup += new System.EventHandler(ThisWorkbook_Startup);
            this.Shutdown += new System.EventHandler(ThisWorkbook_Shutdown);
        }

        #endregion

        /// <summary>
        /// Turns cell drag-and-drop and the formula bar back on and removes the add-in menu. Any
        /// error is ignored so shutdown always continues.
        /// </summary>
        private void ThisWorkbook_Shutdown(object sender, EventArgs e)
        {
            try
            {
                Application.CellDragAndDrop = true;
                Globals.ThisWorkbook.Application.DisplayFormulaBar = true;
                MenuItemManager _menu = new MenuItemManager(this);
                _menu.DeleteiFileMenu();
            }
            catch
            {
            }
        }

        private void ThisWorkbook_SheetFollowHyperlink(object Sh, Microsoft.Office.Interop.Excel.Hyperlink Target)
        {
            Worksheet ws = Sh as Worksheet;
            Microsoft.Office.Interop.Excel.Range currAddr = Globals.ThisWorkbook.Application.ActiveCell;
            int r = Globals.ThisWorkbook.Application.ActiveCell.Row;
            string c = Globals.ThisWorkbook.Application.ActiveCell.Column.Chr();
            // Optimized settings are loaded before the dialogs and restored after the try/catch,
            // so RestoreSettings runs even when a dialog throws.
            iFile.Classes.CommonData.LoadOptimizedSettings();
            try
            {
                // The action is chosen by the hyperlink's display text; links with any other text
                // do nothing.
                if (Target.TextToDisplay == "More Options")
                {
                    RightClickPopup.ShowMoreOptions(Target.TextToDisplay);
                }
                if (Target.TextToDisplay == "Add Currency")
                {
                    SelectCurrency selcurr = new SelectCurrency();
                    // The dialog opens only if its load method returns true.
                    if (selcurr.frmSelCurrLoad())
                        selcurr.ShowDialog();
                }
                if (Target.TextToDisplay == "Add Country")
                {
                    SelectCountry selctry = new SelectCountry();
                    if (selctry.frmSelCountryLoad())
                        selctry.ShowDialog();
                }

            }
            catch (Exception ex)
            {
                // Errors are shown as full exception text and not rethrown.
                MessageBox.Show(ex.ToString());
            }
            iFile.Classes.CommonData.RestoreSettings();
        }

        /// <summary>
        /// Finds the nearest typed-dimension layout below currRow. It keeps layouts that contain a
        /// "#TYPDIM#" placeholder and whose table starts after currRow, then picks the lowest start
        /// row, or returns null if none qualify. With tables at rows 10, 25 and 40 and currRow 12
        /// it returns the 25 layout; with currRow 25 it returns the 40 layout.
        /// </summary>
        public static LayoutDetails GetTypedDimensionLayoutForHyperlink(ref Worksheet ws, int currRow)
        {
            LayoutEditorBL _lBL = new LayoutEditorBL();
            List<LayoutDetails> _availLayouts = _lBL.GetLayoutDetailsFromSheet(ws.Name, true);
            List<LayoutDetails> _TSPLayouts = new List<LayoutDetails>();

            foreach (var item in _availLayouts)
            {
                // The comparison is strict, so a layout whose table starts exactly at currRow is
                // not chosen.
                if (item.Placeholders.Exists(p => p.PlaceholderId == "#TYPDIM#") && item.TablePlaceholder.StartRow > currRow)
                {
                    _TSPLayouts.Add(item);
                }
            }

            LayoutDetails _selLayout;
            if (_TSPLayouts.Any())
            {
                _TSPLayouts = _TSPLayouts.OrderBy(p => p.TablePlaceholder.StartRow).ToList();
                _selLayout = _TSPLayouts[0];
            }

            else
                _selLayout = null;

            return _selLayout;

        }
    }
}
