/*
 * Updates the sheets of the open Excel workbook when report settings change: previous-year and
 * previous-to-previous-year date columns, restated and company columns, and the language of
 * labels, alignment and hyperlinks. The four bulk operations (first-year IPO, previous-to-previous
 * date, restated, company) each gather the unlocked, active sheets and hand them to a per-sheet
 * worker. The worker is called up to five times, and each pass retries only the sheets that threw
 * in the pass before. Sheets still failing are logged and listed in a message box with the last
 * exception caught. Shared state comes from CommonData: the workbook, locked sheet names, tool
 * language, flags and configuration. ChangeLabelsForLanguage unlocks and unprotects the workbook,
 * rewrites header and taxonomy labels sheet by sheet through the static helpers, rebuilds the
 * actions pane, and relocks in a finally block.
 */
using iFile.iFileCustom.Classes;
using static iFile.iFileCustom.Classes.Constant;
using iFile.iFileCustom.Utility;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.OleDb;
using System.Linq;
using Microsoft.Office.Interop.Excel;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using TaxonomyLoader;
using iFile.iFileCustom.UI.Forms;
using iFile.iFileCustom.UI.UserControls;
using System.Resources;
using TXTextControl;
using iFile.iFileCore.UI.Forms;
using System.Windows.Forms;
using Application = Microsoft.Office.Interop.Excel.Application;
using Excel = Microsoft.Office.Interop.Excel;
using Microsoft.Office.Core;
using System.Reflection.Emit;
using TreeViewDataGrid;
using Microsoft.Vbe.Interop.Forms;
using iFile.iFileCore.UI.UserControls;
using System.Security.Policy;

namespace iFile.iFileCore.Classes
{
    /// <summary>
    /// Holds no per-sheet state between calls. The only instance state is the progress form
    /// captured at construction and the approximate time value passed along with every progress
    /// report.
    /// </summary>
    internal class SelectSheetCtrlHelper
    {
        /// <summary>
        /// Passed unchanged as the third argument of each bgFrm.ReportProgress call. It stays 0
        /// unless a caller sets it before starting an operation.
        /// </summary>
        public int apprxTime = 0;
        /// <summary>
        /// Bound once, when the helper is constructed, to whatever ProgressForm.ActiveInstance
        /// returns at that moment. Later progress calls go to that same form, even if another form
        /// has become active since.
        /// </summary>
        private ProgressForm bgFrm = ProgressForm.ActiveInstance();

        /// <summary>
        /// Adds or removes the previous-year date columns on every active sheet, depending on
        /// CommonData._IsFirstyrIPO. The sheet-level work is done by CallHandleFirstYearIPOMultiple
        /// inside the shared five-pass retry loop.
        /// </summary>
        public void HandleFirstYearIPO()
        {
            // Starts as the list of candidate sheets. After each pass it is replaced by the names
            // that failed in that pass, so it ends up holding only the sheets that never
            // succeeded.
            List<string> errSheets = new List<string>();
            SheetEditorBL shtEditBL = new SheetEditorBL();
            foreach (Microsoft.Office.Interop.Excel.Worksheet ws in CommonData._WORKBOOK.Sheets)
            {
                // The sheet name is upper-cased before the lookup, so _LOCKEDSHEETNAMES must hold
                // upper-case names for a sheet to be excluded.
                if (CommonData._LOCKEDSHEETNAMES.Contains(ws.Name.ToUpper())) { continue; }
                var sheet = shtEditBL.GetSheetDetails(ws.Name, false, false);
                // Comparing with != true skips both sheets for which GetSheetDetails returned null
                // and sheets whose details say they are inactive.
                if (sheet?.IsActive != true) { continue; }
                errSheets.Add(ws.Name);
            }
            // Keeps only the most recent exception from any sheet in any pass. When several sheets
            // fail, only the last failure's exception is logged and shown.
            Exception expection = null;
            // Runs at most five passes and stops as soon as a pass returns an empty list. For
            // example, with 12 sheets where 2 throw in pass 1, pass 2 retries just those 2. A
            // sheet that throws in all five passes is reported.
            for (int i = 0; i < 5 && errSheets.Count > 0; i++)
            {
                errSheets = CallHandleFirstYearIPOMultiple(errSheets, ref expection);
            }
            if (errSheets.Count > 0)
            {
                ApplicationLog.WriteLog(expection);
                ApplicationLog.WriteLog(expection);
                // The failing sheet names are joined with commas after the generic GEN_02 message.
                // The exception is handed to MsgBox.Show as well.
                MsgBox.Show(MessageResource.GEN_02 + Environment.NewLine + "HandleFirstYearIPO failed for: " + Environment.NewLine + string.Join(",", errSheets.ToArray()), expection);
            }

        }

        /// <summary>
        /// Processes one pass over the given sheets and returns the names that threw. Sheets that
        /// finish, or that are skipped because they have no SheetID, are not returned, so the
        /// caller does not retry them.
        /// </summary>
        private List<string> CallHandleFirstYearIPOMultiple(List<string> allSheets, ref Exception expection)
        {
            // The old previous-year dates are formatted dd/MM/yyyy, the form in which
            // DeleteDateFromLayout receives the dates of columns to remove. The new dates are
            // formulas, computed once per pass rather than once per sheet.
            string OldStPrevYear = GetPlaceholderValue.GlobalPreviousStartDate().ToString("dd/MM/yyyy");
            string OldEndPrevYear = GetPlaceholderValue.GlobalPreviousEndDate().ToString("dd/MM/yyyy");
            // GlobalDateFormula returns the formula text for the named date. AddDateToLayout
            // writes these into newly added date columns.
            string startDate = GetPlaceholderValue.GlobalDateFormula("Previous StartDate");
            string endDate = GetPlaceholderValue.GlobalDateFormula("Previous EndDate");
            List<string> errSheets = new List<string>();
            foreach (string sheetName in allSheets)
            {
                try
                {
                    // Any exception from the sheet lookup onward is caught below, marking this
                    // sheet as failed for the next pass.
                    Excel.Worksheet ws1 = CommonData._WORKBOOK.Sheets[sheetName] as Excel.Worksheet;
                    SheetDetails sht = new SheetDetails(ws1.Name);
                    // A continue inside the try moves straight to the next sheet. It counts the
                    // sheet as a success and also skips the GcCollect call that follows the catch.
                    if (sht.SheetID == null || sht.SheetID == string.Empty) { continue; }

                    // The sheet is unlocked before any layout is edited, because the date editor
                    // changes cells and columns on it.
                    Startup.UnlockAllSheets(sheetName);
                    LayoutEditorBL lytEditBL = new LayoutEditorBL();
                    CustomDateEditor cusDateEditor = new CustomDateEditor();
                    List<LayoutDetails> lytDetailsCol = null;
                    lytDetailsCol = lytEditBL.GetRootLayoutDetail(ws1, true);
                    // The root layouts are processed in the reverse of the order
                    // GetRootLayoutDetail returns them.
                    lytDetailsCol.Reverse();
                    for (int s = 0; s < lytDetailsCol.Count; s++)
                    {
                        LayoutDetails lytDetails = lytDetailsCol[s];
                        // Only sheets whose customization DefaultDates value is "2" get dates
                        // added or removed. Any other value leaves every layout on the sheet
                        // unchanged.
                        if (sht.shtCustomization.DefaultDates == "2")
                        {
                            // When _IsFirstyrIPO converts to false, the previous-year columns are
                            // added from the date formulas. When it is true, the columns matching
                            // the old previous-year dates are deleted. A null value converts to
                            // false.
                            if (!Convert.ToBoolean(CommonData._IsFirstyrIPO))
                                cusDateEditor.AddDateToLayout(startDate, endDate, lytDetails, ws1, null, out _, false);
                            else
                                cusDateEditor.DeleteDateFromLayout(OldStPrevYear, OldEndPrevYear, lytDetails, ws1, null);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // The exception is stored for the caller's final report. The sheet name is
                    // collected so the next pass retries it.
                    expection = ex;
                    errSheets.Add(sheetName);
                    CommonData.GcCollect();
                }
                // Runs after every sheet that reaches the end of the loop body. A sheet that
                // failed has therefore triggered GcCollect twice, once in the catch and once here.
                CommonData.GcCollect();
            }
            return errSheets;
        }

        /// <summary>
        /// Adds or removes previous-to-previous-year date columns. It uses the same candidate
        /// gathering, five-pass retry and failure report as HandleFirstYearIPO, with
        /// CallHandlePreviousToPreviousYearOMultiple as the per-sheet worker.
        /// </summary>
        public void HandlePreviousToPreviousDate()
        {
            List<string> errSheets = new List<string>();
            SheetEditorBL shtEditBL = new SheetEditorBL();
            foreach (Microsoft.Office.Interop.Excel.Worksheet ws in CommonData._WORKBOOK.Sheets)
            {
                if (CommonData._LOCKEDSHEETNAMES.Contains(ws.Name.ToUpper())) { continue; }
                var sheet = shtEditBL.GetSheetDetails(ws.Name, false, false);
                if (sheet?.IsActive != true) { continue; }
                errSheets.Add(ws.Name);
            }
            Exception expection = null;
            for (int i = 0; i < 5 && errSheets.Count > 0; i++)
            {
                errSheets = CallHandlePreviousToPreviousYearOMultiple(errSheets, ref expection);
            }
            if (errSheets.Count > 0)
            {
                ApplicationLog.WriteLog(expection);
                ApplicationLog.WriteLog(expection);
                MsgBox.Show(MessageResource.GEN_02 + Environment.NewLine + "HandlePreviousToPreviousDate failed for: " + Environment.NewLine + string.Join(",", errSheets.ToArray()), expection);
            }
        }

        /// <summary>
        /// Decides per sheet whether previous-to-previous dates must be added or removed. It
        /// compares the old global date held in CommonData with the current global date, where
        /// DateTime.MinValue means no date.
        /// </summary>
        private List<string> CallHandlePreviousToPreviousYearOMultiple(List<string> allSheets, ref Exception expection)
        {
            // The table XML is read once for the whole batch. Each sheet then finds its entry by
            // link name instead of querying again.
            List<TableXmlSheet> allTableXmlSheet = TableXml.GetSheetXmlForSheets(allSheets);
            // When no table XML is found for any sheet, there is nothing to change, so an empty
            // failure list is returned.
            if (allTableXmlSheet == null || allTableXmlSheet.Count == 0) { return new List<string>(); }
            // The old previous-to-previous dates are formatted here, but the delete call below
            // passes empty strings instead of these values.
            string OldStPPYear = CommonData._OldStPrevToPrevYear.ToString("dd/MM/yyyy");
            string OldEndPPYear = CommonData._OldEndPrevToPrevYear.ToString("dd/MM/yyyy");
            string startDate = GetPlaceholderValue.GlobalDateFormula("PrevToPrev StartDate");
            string endDate = GetPlaceholderValue.GlobalDateFormula("PrevToPrev EndDate");
            List<string> errSheets = new List<string>();
            foreach (string sheetName in allSheets)
            {
                try
                {
                    Excel.Worksheet ws1 = CommonData._WORKBOOK.Sheets[sheetName] as Excel.Worksheet;
                    SheetDetails sht = new SheetDetails(ws1.Name);
                    if (sht.SheetID == null || sht.SheetID == string.Empty) { continue; }
                    // A sheet is matched to its table XML entry when the entry's LinkName equals
                    // the sheet's ExtendedLink. A sheet with no entry is skipped and counted as a
                    // success.
                    var sheetconfig = allTableXmlSheet.Find(p => p.LinkName == sht.ExtendedLink);
                    if (sheetconfig == null) { continue; }


                    Startup.UnlockAllSheets(sheetName);
                    LayoutEditorBL lytEditBL = new LayoutEditorBL();
                    CustomDateEditor cusDateEditor = new CustomDateEditor();
                    List<LayoutDetails> lytDetailsCol = null;
                    lytDetailsCol = lytEditBL.GetRootLayoutDetail(ws1, true);
                    lytDetailsCol.Reverse();
                    for (int s = 0; s < lytDetailsCol.Count; s++)
                    {
                        LayoutDetails lytDetails = lytDetailsCol[s];
                        // This is the add case: there was no old previous-to-previous end date
                        // (MinValue), but the global one is now set. The condition does not depend
                        // on the layout, so it is true or false for every layout of the sheet
                        // alike.
                        if (CommonData._OldEndPrevToPrevYear == DateTime.MinValue
                        && GetPlaceholderValue.GlobalPreviousToPreviousEndDate() != DateTime.MinValue)
                        {
                            // Only sheets whose table XML group is "Statements" get the new
                            // columns. For any other group, the break ends the layout loop at the
                            // first layout, so none of that sheet's layouts are changed.
                            if (sheetconfig.Group == "Statements")
                            {
                                cusDateEditor.AddDateToLayout(startDate, endDate, lytDetails, ws1, null, out _, false);
                            }
                            else
                            {
                                break;
                            }
                        }

                        // This is the remove case: an old end date existed but the global one is
                        // now MinValue. When both dates are set, or both are MinValue, neither
                        // branch runs and the layout is left as it is.
                        if (CommonData._OldEndPrevToPrevYear != DateTime.MinValue
                        && GetPlaceholderValue.GlobalPreviousToPreviousEndDate() == DateTime.MinValue)
                        {
                            //Remove date.
                            cusDateEditor.DeleteDateFromLayout(string.Empty, string.Empty, lytDetails, ws1, null);
                        }
                    }
                }
                catch (Exception ex)
                {
                    expection = ex;
                    errSheets.Add(sheetName);
                    CommonData.GcCollect();
                }
                CommonData.GcCollect();
            }
            return errSheets;
        }

        /// <summary>
        /// Adds or removes restated columns through CustomDateEditor. The workbook-wide sheet list
        /// is used unless Addsheets is given, and failures are retried in up to five passes.
        /// </summary>
        public void AddRemoveRestated(List<string> Addsheets)
        {
            // The progress form is updated with the action name and the values 80 and 88 before
            // any sheet is touched.
            bgFrm.SetActionName("Making changes to templates", true);
            bgFrm.ReportProgress(80, 88, apprxTime);

            SheetEditorBL shtEditBL = new SheetEditorBL();
            List<string> errSheets = new List<string>();
            foreach (Microsoft.Office.Interop.Excel.Worksheet ws in CommonData._WORKBOOK.Sheets)
            {
                if (CommonData._LOCKEDSHEETNAMES.Contains(ws.Name.ToUpper())) { continue; }
                var sheet = shtEditBL.GetSheetDetails(ws.Name, false, false);
                if (sheet?.IsActive != true) { continue; }
                errSheets.Add(ws.Name);
            }
            // A non-empty Addsheets replaces the gathered list entirely. Those names are then
            // processed without the locked-sheet or active checks. The caller's list itself is not
            // changed, because each pass returns a new list.
            if (Addsheets != null && Addsheets.Count > 0)
            {
                errSheets = Addsheets;
            }
            Exception expection = null;
            for (int i = 0; i < 5 && errSheets.Count > 0; i++)
            {
                errSheets = CallAddRemoveRestatedMultiple(errSheets, ref expection);
            }
            if (errSheets.Count > 0)
            {
                ApplicationLog.WriteLog(expection);
                ApplicationLog.WriteLog(expection);
                MsgBox.Show(MessageResource.GEN_02 + Environment.NewLine + "AddRemoveRestated failed for: " + Environment.NewLine + string.Join(",", errSheets.ToArray()), expection);
            }
        }

        /// <summary>
        /// Sends each sheet to CustomDateEditor.AddRemoveRestatedInDefaultExtLink, which does all
        /// the work for that sheet. Sheets whose call throws are returned for the next pass.
        /// </summary>
        private List<string> CallAddRemoveRestatedMultiple(List<string> allSheets, ref Exception expection)
        {
            List<string> errSheets = new List<string>();
            foreach (string sheetName in allSheets)
            {
                try
                {
                    CustomDateEditor cusDateEditor = new CustomDateEditor();
                    cusDateEditor.AddRemoveRestatedInDefaultExtLink(sheetName);
                }
                catch (Exception ex)
                {
                    expection = ex;
                    errSheets.Add(sheetName);
                    CommonData.GcCollect();
                }
                CommonData.GcCollect();

            }
            return errSheets;
        }

        /// <summary>
        /// Adds or removes company columns on the sheets and can first clear the sheet data.
        /// Clearing is requested by toClearSheetData but only happens when the workbook has a
        /// "Content Page" sheet.
        /// </summary>
        public void AddRemoveCompany(bool toClearSheetData, List<string> addSheets)
        {
            bgFrm.SetActionName("Making changes to templates", true);
            bgFrm.ReportProgress(84, 88, apprxTime);

            // The sheet is searched by exact, case-sensitive name among worksheets only. When it
            // is absent, clearing is turned off for the whole run.
            Microsoft.Office.Interop.Excel.Worksheet contentWorksheet = CommonData._WORKBOOK.Sheets.OfType<Excel.Worksheet>().FirstOrDefault(s => s.Name == "Content Page");
            if (contentWorksheet == null) { toClearSheetData = false; }

            List<string> errSheets = new List<string>();
            SheetEditorBL shtEditBL = new SheetEditorBL();
            foreach (Microsoft.Office.Interop.Excel.Worksheet ws in CommonData._WORKBOOK.Sheets)
            {
                if (CommonData._LOCKEDSHEETNAMES.Contains(ws.Name.ToUpper())) { continue; }
                var sheet = shtEditBL.GetSheetDetails(ws.Name, false, false);
                if (sheet?.IsActive != true) { continue; }
                errSheets.Add(ws.Name);
            }
            // As in AddRemoveRestated, a non-empty addSheets list replaces the gathered
            // candidates. Its names skip the locked and active checks.
            if (addSheets != null && addSheets.Count > 0)
            {
                errSheets = addSheets;
            }
            Exception expection = null;
            for (int i = 0; i < 5 && errSheets.Count > 0; i++)
            {
                errSheets = CallAddRemoveCompanyMultiple(errSheets, toClearSheetData, ref expection);
            }
            if (errSheets.Count > 0)
            {
                ApplicationLog.WriteLog(expection);
                ApplicationLog.WriteLog(expection);
                MsgBox.Show(MessageResource.GEN_02 + Environment.NewLine + "AddRemoveCompany failed for: " + Environment.NewLine + string.Join(",", errSheets.ToArray()), expection);
            }
        }

        /// <summary>
        /// Optionally clears each sheet's data, then unlocks the sheet and lets GroupCompanyEditor
        /// rebuild its company columns from the default extended link. Exceptions mark the sheet
        /// for a retry.
        /// </summary>
        private List<string> CallAddRemoveCompanyMultiple(List<string> allSheets, bool toClearSheetData, ref Exception expection)
        {
            List<string> errSheets = new List<string>();
            foreach (string sheetName in allSheets)
            {
                try
                {

                    Excel.Worksheet ws1 = CommonData._WORKBOOK.Sheets[sheetName] as Excel.Worksheet;
                    SheetDetails sht = new SheetDetails(ws1.Name);
                    if (toClearSheetData == true)
                    {
                        ActionToolMenu actionToolMenu = new ActionToolMenu();
                        // When CommonData._NOATTRIBUTES is set, data is cleared only if the
                        // "Consolidated" attribute is allowed for the sheet's extended link. When
                        // it is null, data is cleared unconditionally.
                        if (CommonData._NOATTRIBUTES != null)
                        {
                            if (CommonData.IsAttributeAllowed(sht.ExtendedLink, "Consolidated"))
                            {
                                actionToolMenu.ClearSheetData(false, ws1);
                            }
                        }
                        else
                        {
                            actionToolMenu.ClearSheetData(false, ws1);
                        }
                    }
                    // The sheet is unlocked by name right before the company editor changes it.
                    // The data clearing above runs before this call.
                    Startup.UnlockAllSheets(ws1.Name);
                    GroupCompanyEditor CompanyEditor = new GroupCompanyEditor();
                    CompanyEditor.AddRemoveCompanyInDefaultExtLink(sheetName);
                }
                catch (Exception ex)
                {
                    expection = ex;
                    errSheets.Add(sheetName);
                    CommonData.GcCollect();
                }
                CommonData.GcCollect();

            }
            return errSheets;
        }

        /// <summary>
        /// Switches the workbook's labels to the tool language. For each visible, unlocked sheet it
        /// translates header labels. For active sheets, restricted to Addsheets when that list is
        /// non-empty, it also inserts the title and rewrites the taxonomy labels. It then refreshes
        /// the actions pane and the sheet presentation.
        /// </summary>
        public void ChangeLabelsForLanguage(string strLanguage, bool fromIntroSheet, List<string> Addsheets = null)
        {
            ProgressForm frm = null;
            // When called from the intro sheet, bgFrm does not receive an action name or a
            // progress report. Otherwise progress is reported with the values 90 and 94.
            if (fromIntroSheet == true)
            {
                frm = ProgressForm.ActiveInstance();
            }
            else
            {
                bgFrm.SetActionName("Making Changes for Language", true);
                bgFrm.ReportProgress(90, 94, apprxTime);
            }

            SheetEditorBL shtEditBL = new SheetEditorBL();

            Startup objStartUp = new Startup();
            // All sheets are unlocked and the workbook unprotected before editing. The finally
            // block below relocks and reprotects them even when an exception is rethrown.
            Startup.UnlockAllSheets(string.Empty);
            objStartUp.UnProtect();
            //-code to establish common format
            GenerateFormat objGenFormat = new GenerateFormat();
            try
            {
                foreach (Excel.Worksheet ws1 in CommonData._WORKBOOK.Sheets)
                {
                    if (CommonData._LOCKEDSHEETNAMES.Contains(ws1.Name.ToUpper())) { continue; }
                    // Hidden sheets are skipped before any change, so they keep their old labels.
                    if (ws1.Visible != XlSheetVisibility.xlSheetVisible) { continue; }
                    // The foreach variable cannot be passed by ref, so it is copied into a local
                    // that can be passed to the ref parameters below.
                    Worksheet worksheet = ws1;
                    // Header labels are translated before the active check, so visible sheets that
                    // are inactive or not in Addsheets still get their header labels changed.
                    ChangeWorkbookLanguage(strLanguage, ref worksheet);
                    var sheet = shtEditBL.GetSheetDetails(ws1.Name, false, false);
                    if (sheet?.IsActive != true) { continue; }
                    // A non-empty Addsheets limits the title and taxonomy work to those names. A
                    // null or empty list means every active sheet.
                    if (Addsheets != null && Addsheets.Count > 0)
                    {
                        if (!Addsheets.Contains(ws1.Name))
                        {
                            continue;
                        }
                    }

                    // The title is inserted first, then ChangeTaxonomyLabels rewrites the layout
                    // labels on the same sheet object.
                    objGenFormat.InsertSheetTitle(worksheet, null);
                    ChangeTaxonomyLabels(strLanguage, ref worksheet);
                }
                // The Task Pane command bar is docked on the right for every tool language value.
                if (CommonData._ToolLanguage == "en")
                {
                    CommonData._WORKBOOK.Application.CommandBars["Task Pane"].Position = MsoBarPosition.msoBarRight;
                }
                else
                {
                    CommonData._WORKBOOK.Application.CommandBars["Task Pane"].Position = MsoBarPosition.msoBarRight;
                }
                if (CommonData._WORKBOOK.ActionsPane.Controls.Count > 0)
                {
                    // The first actions pane control is cast with as. When it is not a
                    // StandardToolBox, the result is null and the pane is left unchanged.
                    StandardToolBox actionPane = CommonData._WORKBOOK.ActionsPane.Controls[0] as StandardToolBox;
                    if (actionPane != null && actionPane.PanelContainer.Controls.Count > 0)
                    {
                        BaseForm.IntializeValuesCommon(actionPane);
                        foreach (System.Windows.Forms.Control item in actionPane.PanelContainer.Controls)
                        {
                            // A Toolbox or SelectSheetCntrl found in the panel is replaced by a
                            // newly constructed instance. The new instance fills the panel and is
                            // brought to the front. Other controls are re-initialised in place
                            // through BaseForm.IntializeValuesCommon.
                            if (item.GetType() == typeof(Toolbox))
                            {
                                actionPane.PanelContainer.Controls.Clear();
                                actionPane.PanelContainer.Controls.Add(new Toolbox());
                                actionPane.PanelContainer.Controls[0].Dock = System.Windows.Forms.DockStyle.Fill;
                                actionPane.PanelContainer.Controls[0].BringToFront();
                            }
                            else if (item.GetType() == typeof(SelectSheetCntrl))
                            {
                                actionPane.PanelContainer.Controls.Clear();
                                actionPane.PanelContainer.Controls.Add(new SelectSheetCntrl());
                                actionPane.PanelContainer.Controls[0].Dock = System.Windows.Forms.DockStyle.Fill;
                                actionPane.PanelContainer.Controls[0].BringToFront();
                            }
                            else
                                BaseForm.IntializeValuesCommon(item);
                        }
                    }
                }
                // After all sheets are done, fixed text is added to the sheets and
                // SelectSheetCntrl reloads the presentation.
                DropdownCustomizations.AddFixTextToSheets();
                SelectSheetCntrl.LoadNewPresentation();
            }
            catch (Exception ex)
            {
                // The exception is logged and rethrown to the caller. The finally block still
                // relocks the sheets and protects the workbook.
                ApplicationLog.WriteLog(ex);
                throw ex;
            }
            finally
            {
                Startup.LockAllSheets(string.Empty);
                objStartUp.Protect();
            }

        }

        /// <summary>
        /// Sets the sheet's reading direction, aligns placeholder and table cells for that
        /// direction, translates header labels, and on the General Information sheet rewrites its
        /// heading cells and "See details" links. isRTL is true only when strLanguage is "ms".
        /// </summary>
        private void ChangeWorkbookLanguage_(string strLanguage, ref Worksheet ws1)
        {
            try
            {
                TaxonomyManaging taxManager = new TaxonomyManaging();
                SheetEditorBL shtEditBL = new SheetEditorBL();
                bool isRTL = false;
                if (strLanguage == "ms")
                {
                    isRTL = true;
                }
                else
                {
                    isRTL = false;
                }
                if (isRTL)
                {
                    ws1.DisplayRightToLeft = true;
                }
                else
                {
                    ws1.DisplayRightToLeft = false;
                }
                //Aligning placeholder cells for the language direction
                var sheet = shtEditBL.GetSheetDetails(ws1.Name, true, true);
                if (sheet != null && sheet.Layouts != null && sheet.Layouts.Count > 0)
                {
                    for (int l = 0; l < sheet.Layouts.Count; l++)
                    {
                        LayoutDetails layout = sheet.Layouts[l];
                        foreach (Placeholder plh in layout.Placeholders)
                        {
                            // The #UNITSCALE# and #STDTENDTDATE# placeholders keep their current
                            // alignment.
                            if (plh.PlaceholderId == "#UNITSCALE#" || plh.PlaceholderId == "#STDTENDTDATE#") { continue; }
                            // Range addresses are built by joining a column letter and a row
                            // number, for example StartCol "B" with StartRow 5 gives "B5".
                            // Vertical placeholders always get the language-adjusted left
                            // alignment. Horizontal ones get it only for RTL and are centred
                            // otherwise.
                            if (layout.IsPlaceholderVertical(plh))
                            {
                                (ws1.Range[(plh.StartCol + plh.StartRow), (plh.EndCol + plh.EndRow)].HorizontalAlignment)
                               = LngLbl.GetHorizontalAlignmentForLanguage(XlHAlign.xlHAlignLeft);
                            }
                            else if (layout.IsPlaceholderHorizontal(plh))
                            {
                                if (isRTL)
                                {
                                    //For RTL both period and elements should be appear in the left coner i.e firt cell in the left merged cells row.
                                    (ws1.Range[(plh.StartCol + plh.StartRow), (plh.EndCol + plh.EndRow)].HorizontalAlignment)
                                  = LngLbl.GetHorizontalAlignmentForLanguage(XlHAlign.xlHAlignLeft);
                                }
                                else
                                {
                                    (ws1.Range[(plh.StartCol + plh.StartRow), (plh.EndCol + plh.EndRow)].HorizontalAlignment)
                                  = XlHAlign.xlHAlignCenter;
                                }
                            }
                        }
                        // The #PRIM# precedence placeholder decides the walk. When it is vertical,
                        // each table row is aligned as one range. Otherwise each table column is
                        // aligned as one range.
                        Placeholder precedencePLH = layout.GetPrecedencePlaceholder("#PRIM#");
                        if (layout.IsPlaceholderVertical(precedencePLH))
                        {
                            PrimaryElement primaryEle;
                            int rowNumber = layout.TablePlaceholder.StartRow;
                            while (rowNumber <= layout.TablePlaceholder.EndRow)
                            {
                                Range range = (Range)ws1.Range[(layout.TablePlaceholder.StartCol + rowNumber),
                                    (layout.TablePlaceholder.EndCol + rowNumber)];
                                // Only the first cell's NumberFormatLocal is read. "General" and
                                // "@" (text format) take one branch, and every other format takes
                                // the other.
                                var cellType = ws1.Range[(layout.TablePlaceholder.StartCol + rowNumber), System.Reflection.Missing.Value].NumberFormatLocal;
                                if (cellType.ToString() == "General" || cellType.ToString() == "@")
                                {
                                    // For RTL, text-formatted rows get the language-adjusted left
                                    // alignment without any taxonomy lookup.
                                    if (isRTL)
                                    {
                                        range.HorizontalAlignment =
                                        LngLbl.GetHorizontalAlignmentForLanguage(XlHAlign.xlHAlignLeft);
                                    }
                                    else
                                    {
                                        // For left-to-right, alignment follows the row's primary
                                        // element type. A type unknown to XbrlType is first
                                        // replaced by its known base type. Numeric types are
                                        // aligned right, text blocks centred, and other
                                        // non-numeric types left.
                                        primaryEle = GetPlaceholderValue.GetPrimaryElementForCell(layout.TablePlaceholder.StartCol, rowNumber, ref ws1, ref layout, precedencePLH, true);
                                        if (primaryEle != null)
                                        {
                                            TaxonomyLoader.XsdElement EleInfo = taxManager.GetElementDetailByHref(primaryEle.ElHref);
                                            var xmlType = EleInfo.Type;
                                            if (!XbrlType.IsKnownXbrlType(xmlType))
                                            {
                                                xmlType = XbrlType.GetKnownBaseType(xmlType);
                                            }

                                            // An empty or null type, even after base type mapping,
                                            // leaves the row's alignment unchanged.
                                            if (xmlType != null && xmlType != string.Empty)
                                            {
                                                if (!XbrlType.IsNumericType(xmlType))
                                                {
                                                    if (XbrlType.IsTextBlockType(xmlType))
                                                    {
                                                        range.HorizontalAlignment = XlHAlign.xlHAlignCenter;
                                                    }
                                                    else
                                                    {
                                                        range.HorizontalAlignment = XlHAlign.xlHAlignLeft;
                                                    }
                                                }
                                                else
                                                {
                                                    range.HorizontalAlignment = XlHAlign.xlHAlignRight;
                                                }
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    if (isRTL)
                                    {
                                        // For RTL, rows with a non-text number format are
                                        // justified rather than left-aligned.
                                        range.HorizontalAlignment = XlHAlign.xlHAlignJustify;
                                    }
                                    else
                                    {
                                        // For left-to-right, rows with a non-text number format
                                        // use the same type-driven alignment as text-formatted
                                        // rows.
                                        primaryEle = GetPlaceholderValue.GetPrimaryElementForCell(layout.TablePlaceholder.StartCol, rowNumber, ref ws1, ref layout, precedencePLH, true);
                                        if (primaryEle != null)
                                        {
                                            TaxonomyLoader.XsdElement EleInfo = taxManager.GetElementDetailByHref(primaryEle.ElHref);
                                            var xmlType = EleInfo.Type;
                                            if (!XbrlType.IsKnownXbrlType(xmlType))
                                            {
                                                xmlType = XbrlType.GetKnownBaseType(xmlType);
                                            }

                                            if (xmlType != null && xmlType != string.Empty)
                                            {
                                                if (!XbrlType.IsNumericType(xmlType))
                                                {
                                                    if (XbrlType.IsTextBlockType(xmlType))
                                                    {
                                                        range.HorizontalAlignment = XlHAlign.xlHAlignCenter;
                                                    }
                                                    else
                                                    {
                                                        range.HorizontalAlignment = XlHAlign.xlHAlignLeft;
                                                    }
                                                }
                                                else
                                                {
                                                    range.HorizontalAlignment = XlHAlign.xlHAlignRight;
                                                }
                                            }
                                        }
                                    }
                                }
                                rowNumber = rowNumber + 1;
                            }
                        }
                        else
                        {
                            PrimaryElement primaryEle;
                            // Column letters are turned into numbers with ExtensionMethods.Asc so
                            // they can be stepped, and back into letters with Chr for each
                            // address.
                            int columnNumber = ExtensionMethods.Asc(layout.TablePlaceholder.StartCol);
                            while (columnNumber <= ExtensionMethods.Asc(layout.TablePlaceholder.EndCol))
                            {
                                Range range = (Range)ws1.Range[(ExtensionMethods.Chr(columnNumber) + layout.TablePlaceholder.StartRow),
                                    (ExtensionMethods.Chr(columnNumber) + layout.TablePlaceholder.EndRow)];
                                // The format is read from the column's top cell, on the table's
                                // start row, and it decides the alignment of the whole column
                                // range.
                                var cellType = ws1.Range[(ExtensionMethods.Chr(columnNumber) + layout.TablePlaceholder.StartRow), System.Reflection.Missing.Value].NumberFormatLocal;
                                if (cellType.ToString() == "General" || cellType.ToString() == "@")
                                {
                                    if (isRTL)
                                    {
                                        range.HorizontalAlignment =
                                        LngLbl.GetHorizontalAlignmentForLanguage(XlHAlign.xlHAlignLeft);
                                    }
                                    else
                                    {
                                        primaryEle = GetPlaceholderValue.GetPrimaryElementForCell(ExtensionMethods.Chr(columnNumber), layout.TablePlaceholder.StartRow, ref ws1, ref layout, precedencePLH, true);
                                        if (primaryEle != null)
                                        {
                                            TaxonomyLoader.XsdElement EleInfo = taxManager.GetElementDetailByHref(primaryEle.ElHref);
                                            var xmlType = EleInfo.Type;
                                            if (!XbrlType.IsKnownXbrlType(xmlType))
                                            {
                                                xmlType = XbrlType.GetKnownBaseType(xmlType);
                                            }

                                            if (xmlType != null && xmlType != string.Empty)
                                            {
                                                if (!XbrlType.IsNumericType(xmlType))
                                                {
                                                    if (XbrlType.IsTextBlockType(xmlType))
                                                    {
                                                        range.HorizontalAlignment = XlHAlign.xlHAlignCenter;
                                                    }
                                                    else
                                                    {
                                                        range.HorizontalAlignment = XlHAlign.xlHAlignLeft;
                                                    }
                                                }
                                                else
                                                {
                                                    range.HorizontalAlignment = XlHAlign.xlHAlignRight;
                                                }
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    if (isRTL)
                                    {
                                        range.HorizontalAlignment = XlHAlign.xlHAlignJustify;
                                    }
                                    else
                                    {
                                        primaryEle = GetPlaceholderValue.GetPrimaryElementForCell(ExtensionMethods.Chr(columnNumber), layout.TablePlaceholder.StartRow, ref ws1, ref layout, precedencePLH, true);
                                        if (primaryEle != null)
                                        {
                                            TaxonomyLoader.XsdElement EleInfo = taxManager.GetElementDetailByHref(primaryEle.ElHref);
                                            var xmlType = EleInfo.Type;
                                            if (!XbrlType.IsKnownXbrlType(xmlType))
                                            {
                                                xmlType = XbrlType.GetKnownBaseType(xmlType);
                                            }

                                            if (xmlType != null && xmlType != string.Empty)
                                            {
                                                if (!XbrlType.IsNumericType(xmlType))
                                                {
                                                    if (XbrlType.IsTextBlockType(xmlType))
                                                    {
                                                        range.HorizontalAlignment = XlHAlign.xlHAlignCenter;
                                                    }
                                                    else
                                                    {
                                                        range.HorizontalAlignment = XlHAlign.xlHAlignLeft;
                                                    }
                                                }
                                                else
                                                {
                                                    range.HorizontalAlignment = XlHAlign.xlHAlignRight;
                                                }
                                            }
                                        }
                                    }
                                }
                                columnNumber = columnNumber + 1;
                            }
                        }
                        // Only the #DOM#, #PRIM#, #STDT# and #ENDT# placeholders have a header
                        // label to handle here.
                        foreach (Placeholder plh in layout.Placeholders)
                        {
                            if (plh.PlaceholderId != "#DOM#" && plh.PlaceholderId != "#PRIM#"
                                && plh.PlaceholderId != "#STDT#" && plh.PlaceholderId != "#ENDT#")
                            {
                                continue;
                            }
                            Range range1 = null;
                            if (layout.IsPlaceholderVertical(plh))
                            {
                                // A vertical placeholder's label sits one row above its start, for
                                // example start C10 gives label cell C9.
                                range1 = (Range)ws1.Range[(plh.StartCol + (plh.StartRow - 1)), System.Reflection.Missing.Value];
                                range1.HorizontalAlignment = LngLbl.GetHorizontalAlignmentForLanguage(XlHAlign.xlHAlignLeft);
                            }
                            else if (layout.IsPlaceholderHorizontal(plh))
                            {
                                // A horizontal placeholder's label sits one column to the left of
                                // its start, for example start D7 gives label cell C7. It is
                                // right-aligned for the language in RTL and centred otherwise.
                                range1 = (Range)ws1.Range[(ExtensionMethods.Chr(ExtensionMethods.Asc(plh.StartCol) - 1)) + (plh.StartRow), System.Reflection.Missing.Value];
                                if (isRTL)
                                {
                                    range1.HorizontalAlignment = LngLbl.GetHorizontalAlignmentForLanguage(XlHAlign.xlHAlignRight);
                                }
                                else
                                {
                                    range1.HorizontalAlignment = XlHAlign.xlHAlignCenter;
                                }
                            }
                            // If the placeholder is neither vertical nor horizontal, range1 stays
                            // null when it is read here.
                            object cellValue = range1.Value2;
                            if (cellValue != null)
                            {
                                // #DOM# labels are aligned but keep their text. The other
                                // placeholders' labels are replaced with their LngLbl translation
                                // in the tool language.
                                if (plh.PlaceholderId != "#DOM#")
                                {
                                    range1.Value2 = LngLbl.Get(cellValue.ToString(), CommonData._ToolLanguage);
                                }
                            }
                        }
                        //If sheet is startup sheet, translate the primary placeholder labels
                        if (sheet.SheetName == CommonData._PROJECTCONFIG.StartupSheet)
                        {
                            int rowNumber = precedencePLH.StartRow;
                            while (rowNumber <= precedencePLH.EndRow)
                            {
                                Range range = (Range)ws1.Range[(precedencePLH.StartCol + rowNumber), System.Reflection.Missing.Value];
                                if (range.Value2 != null)
                                {
                                    range.Value2 = LngLbl.Get(range.Value2.ToString(), CommonData._ToolLanguage);
                                }
                                rowNumber = rowNumber + 1;
                            }
                        }
                        //Change heading of General information
                        if (sheet.SheetName == ControlsUI.GeneralInfoSheet)
                        {
                            // The General Information heading uses row 3: the table's start column
                            // and the column after it. The two cells swap left and right alignment
                            // between RTL and left-to-right.
                            Range rng1 = (Range)ws1.Range[(layout.TablePlaceholder.StartCol + 3), System.Reflection.Missing.Value];
                            Range rng2 = (Range)ws1.Range[ExtensionMethods.Chr(ExtensionMethods.Asc(layout.TablePlaceholder.StartCol) + 1) + 3, System.Reflection.Missing.Value];
                            if (isRTL)
                            {
                                rng1.HorizontalAlignment = XlHAlign.xlHAlignLeft;
                                rng2.HorizontalAlignment = XlHAlign.xlHAlignRight;
                            }
                            else
                            {
                                rng1.HorizontalAlignment = XlHAlign.xlHAlignRight;
                                rng2.HorizontalAlignment = XlHAlign.xlHAlignLeft;
                            }
                            //Edit startup
                            string msg1 = "Edit Startup";
                            if (CommonData._ToolLanguage == "ms")
                            {
                                msg1 = LngLbl.Get(msg1, "ms");
                            }
                            // Hyperlinks.Add takes anchor, address, sub-address, screen tip and
                            // display text. With empty addresses, the link only shows the "Edit
                            // Startup" tip and the translated text that was already in the cell.
                            ws1.Hyperlinks.Add(rng1, String.Empty, String.Empty, msg1, LngLbl.Get(rng1.Value2.ToString(), CommonData._ToolLanguage));
                            rng2.Value2 = LngLbl.Get(rng2.Value2.ToString(), CommonData._ToolLanguage);
                        }
                    }
                    //Changing See Details hyperlink for the sheet General Information
                    if (sheet.SheetName != ControlsUI.GeneralInfoSheet) { return; }
                    if (ws1.Hyperlinks != null && ws1.Hyperlinks.Count > 0)
                    {
                        foreach (Excel.Hyperlink link in ws1.Hyperlinks)
                        {
                            if (link == null) { continue; }
                            // Links are matched on either the English text or its "ms"
                            // translation, so the rename works whichever language was applied
                            // last.
                            if (link.TextToDisplay == "See details" || link.TextToDisplay == LngLbl.Get("See details", "ms"))
                            {
                                string textToDisplay = link.TextToDisplay;
                                string screenTip = link.ScreenTip;
                                link.TextToDisplay = LngLbl.Get(textToDisplay, CommonData._ToolLanguage);
                                link.ScreenTip = LngLbl.Get(screenTip, CommonData._ToolLanguage);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Translates each layout's header labels on the sheet. When the FixedsheetTypedTotalAdded
        /// setting is true, it also puts the "Edit Startup" hyperlink on the General Information
        /// heading. It then renames that sheet's "See details" links. Unlike
        /// ChangeWorkbookLanguage_, it changes no alignment or reading direction.
        /// </summary>
        private void ChangeWorkbookLanguage(string strLanguage, ref Worksheet ws1)
        {
            try
            {
                SheetEditorBL shtEditBL = new SheetEditorBL();
                var sheet = shtEditBL.GetSheetDetails(ws1.Name, true, true);
                if (sheet != null && sheet.Layouts != null && sheet.Layouts.Count > 0)
                {
                    for (int l = 0; l < sheet.Layouts.Count; l++)
                    {
                        LayoutDetails layout = sheet.Layouts[l];

                        foreach (Placeholder plh in layout.Placeholders)
                        {
                            // Only the #DOM#, #PRIM#, #STDT# and #ENDT# labels are considered. The
                            // label cell is found as in the alignment variant, above a vertical
                            // placeholder or left of a horizontal one, and #DOM# text is left
                            // untranslated.
                            if ((plh.PlaceholderId != "#DOM#" &&
                                plh.PlaceholderId != "#PRIM#" && plh.PlaceholderId != "#STDT#" && plh.PlaceholderId != "#ENDT#")) { continue; }
                            Range range1 = null;

                            if (layout.IsPlaceholderVertical(plh))
                            {
                                range1 = (Range)ws1.Range[(plh.StartCol + (plh.StartRow - 1)), System.Reflection.Missing.Value];
                            }
                            else if (layout.IsPlaceholderHorizontal(plh))
                            {
                                range1 = (Range)ws1.Range[(ExtensionMethods.Chr(ExtensionMethods.Asc(plh.StartCol) - 1)) + (plh.StartRow), System.Reflection.Missing.Value];
                            }
                            object cellValue = range1.Value2;
                            if (cellValue != null)
                            {
                                if (plh.PlaceholderId != "#DOM#")
                                {
                                    range1.Value2 = LngLbl.Get(cellValue.ToString(), CommonData._ToolLanguage);
                                }
                            }
                        }

                        //Change heading of General information
                        if (sheet.SheetName == ControlsUI.GeneralInfoSheet)
                        {
                            // The FixedsheetTypedTotalAdded application setting must exist and
                            // hold a value that Convert.ToBoolean accepts, such as "true" or
                            // "false". A missing key makes the ToString call fail.
                            if (Convert.ToBoolean(ConfigurationManager.AppSettings["FixedsheetTypedTotalAdded"].ToString()))
                            {

                                // The heading cell is on row 3 in the column after the layout's
                                // own start column, not the table's. For example, layout StartCol
                                // "B" gives "C3".
                                Range rng2 = (Range)ws1.Range[ExtensionMethods.Chr(ExtensionMethods.Asc(layout.StartCol) + 1) + 3, System.Reflection.Missing.Value];

                                //Edit startup
                                string msg1 = "Edit Startup";
                                if (CommonData._ToolLanguage == "ms")
                                {
                                    msg1 = LngLbl.Get(msg1, "ms");
                                }
                                // The cell's current text, translated into the tool language,
                                // becomes the hyperlink's display text. The screen tip is "Edit
                                // Startup", translated only when the tool language is "ms".
                                ws1.Hyperlinks.Add(rng2, String.Empty, String.Empty, msg1, LngLbl.Get(rng2.Value2.ToString(), CommonData._ToolLanguage));
                            }
                        }
                    }
                    //Changing See Details hyperlink for the sheet General Information
                    if (sheet.SheetName != ControlsUI.GeneralInfoSheet) { return; }
                    // Each "See details" link on the General Information sheet gets its display
                    // text and screen tip translated into the tool language.
                    if (ws1.Hyperlinks != null && ws1.Hyperlinks.Count > 0)
                    {
                        foreach (Excel.Hyperlink link in ws1.Hyperlinks)
                        {
                            if (link == null) { continue; }
                            if (link.TextToDisplay == "See details" || link.TextToDisplay == LngLbl.Get("See details", "ms"))
                            {
                                string textToDisplay = link.TextToDisplay;
                                string screenTip = link.ScreenTip;
                                link.TextToDisplay = LngLbl.Get(textToDisplay, CommonData._ToolLanguage);
                                link.ScreenTip = LngLbl.Get(screenTip, CommonData._ToolLanguage);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Re-translates the note cells beside a vertical table and highlights the leading asterisk
        /// of mandatory labels in the primary placeholder. It works along table rows for a vertical
        /// placeholder and along table columns otherwise.
        /// </summary>
        public static void AddAstrikForMandatoryLable(Placeholder prPlc, LayoutDetails lyt, Excel.Worksheet ws1)
        {
            if (lyt.IsPlaceholderVertical(prPlc))
            {
                int rowNumber = lyt.TablePlaceholder.StartRow;
                while (rowNumber <= lyt.TablePlaceholder.EndRow)
                {
                    // The note cell is the one just right of the table's end column, for example
                    // EndCol "F" and row 12 give "G12". Escaped "\n" text from the translation
                    // becomes a real line break.
                    string contentInBetween = Convert.ToString(ws1.Range[(ExtensionMethods.Chr(ExtensionMethods.Asc(lyt.TablePlaceholder.EndCol) + 1) + rowNumber), System.Reflection.Missing.Value].Value2);
                    if (!String.IsNullOrEmpty(contentInBetween))
                    {
                        contentInBetween = LngLbl.Get(contentInBetween, CommonData._ToolLanguage);
                        contentInBetween = contentInBetween.Replace("\\n", "\n");
                        ws1.Range[(ExtensionMethods.Chr(ExtensionMethods.Asc(lyt.TablePlaceholder.EndCol) + 1) + rowNumber), System.Reflection.Missing.Value].Value2 = contentInBetween;
                    }
                    string cellVal = Convert.ToString(ws1.Range[(prPlc.StartCol + rowNumber), System.Reflection.Missing.Value].Value2);
                    if (!String.IsNullOrEmpty(cellVal))
                    {
                        // A label starting with "*" gets colour index 1 for the whole cell and
                        // then colour index 3 for its first character only. The order matters,
                        // because the second call overrides the first for that character.
                        if (cellVal.StartsWith("*"))
                        {
                            ws1.Range[(prPlc.StartCol + rowNumber), System.Reflection.Missing.Value].Font.ColorIndex = 1;
                            ws1.Range[(prPlc.StartCol + rowNumber), System.Reflection.Missing.Value].Characters[1, 1].Font.ColorIndex = 3;
                        }
                    }
                    rowNumber = rowNumber + 1;
                }
            }
            else
            {
                // For a horizontal placeholder, the labels lie in the placeholder's start row
                // across the table columns. The text there is set to colour index 2, and the
                // asterisk again to 3.
                int i = ExtensionMethods.Asc(lyt.TablePlaceholder.StartCol);
                while (i <= ExtensionMethods.Asc(lyt.TablePlaceholder.EndCol))
                {
                    string cellVal = Convert.ToString(ws1.Range[(ExtensionMethods.Chr(i) + prPlc.StartRow), System.Reflection.Missing.Value].Value2);
                    if (!String.IsNullOrEmpty(cellVal))
                    {
                        if (cellVal.StartsWith("*"))
                        {
                            ws1.Range[(ExtensionMethods.Chr(i) + prPlc.StartRow), System.Reflection.Missing.Value].Font.ColorIndex = 2;
                            ws1.Range[(ExtensionMethods.Chr(i) + prPlc.StartRow), System.Reflection.Missing.Value].Characters[1, 1].Font.ColorIndex = 3;
                        }
                    }
                    i = i + 1;
                }
            }
        }

        /// <summary>
        /// Adds two clickable labels, translated from AddDelCurr_Lbl1 and AddDelCurr_Lbl2, in
        /// columns D and E. They are used for the two currency layouts, and other layouts get
        /// nothing.
        /// </summary>
        public static void addCurrencyHyperLink(LayoutDetails lytDetails, Excel.Worksheet ws)
        {
            string blankLbl = LngLbl.Get(MessageResource.AddDelCurr_Lbl1, CommonData._ToolLanguage);
            string measuredLbl = LngLbl.Get(MessageResource.AddDelCurr_Lbl2, CommonData._ToolLanguage);
            if (CommonData.IsARIndebtednessLayout1(lytDetails))
            {
                // For the indebtedness layout, the links go on the row above the actual start row,
                // for example start row 20 gives D19 and E19. The Section B layout uses the start
                // row itself, D20 and E20.
                Range range = (Range)ws.Range["D" + (lytDetails.GetActualStartRow() - 1), System.Reflection.Missing.Value];
                // Empty address and sub-address make these text-only links. The same translated
                // label serves as both screen tip and display text.
                ws.Hyperlinks.Add(range, String.Empty, String.Empty, blankLbl, blankLbl);
                range = (Range)ws.Range["E" + (lytDetails.GetActualStartRow() - 1), System.Reflection.Missing.Value];
                ws.Hyperlinks.Add(range, String.Empty, String.Empty, measuredLbl, measuredLbl);
            }
            else if (CommonData.IsARSectionBLayout1(lytDetails))
            {
                Range range = (Range)ws.Range["D" + lytDetails.GetActualStartRow(), System.Reflection.Missing.Value];
                ws.Hyperlinks.Add(range, String.Empty, String.Empty, blankLbl, blankLbl);
                range = (Range)ws.Range["E" + lytDetails.GetActualStartRow(), System.Reflection.Missing.Value];
                ws.Hyperlinks.Add(range, String.Empty, String.Empty, measuredLbl, measuredLbl);
            }
        }

        /// <summary>
        /// Rewrites a sheet's labels in the current language. Fixed sheets, those listed in
        /// CommonData.ListFixSheets, have their existing cell text translated through
        /// LngLbl.GetAR2016 and then return. Other sheets get domain and primary labels rebuilt
        /// from the taxonomy, custom labels translated, mandatory markers coloured and value
        /// comments recreated.
        /// </summary>
        public static void ChangeTaxonomyLabels(string strLanguage, ref Worksheet ws1)
        {
            try
            {
                // Only this sheet is unlocked before its cells are rewritten.
                Startup.UnlockAllSheets(ws1.Name);
                TaxonomyManaging taxManager = new TaxonomyManaging();
                SheetEditorBL shtEditBL = new SheetEditorBL();

                var sheet = shtEditBL.GetSheetDetails(ws1.Name, true, true);
                bool isFixSheet = false;
                //for fix sheets
                if (CommonData.ListFixSheets.Contains(ws1.Name))
                {
                    isFixSheet = true;
                    if (sheet != null && sheet.Layouts != null && sheet.Layouts.Count > 0)
                    {
                        if (!Convert.ToBoolean(ConfigurationManager.AppSettings["FixedsheetTypedTotalAdded"].ToString()))
                        {
                            // When FixedsheetTypedTotalAdded is false, GetAR2016 is called with a
                            // marker string made from the sheet name and language, before and
                            // after the sheet's labels. The returned value is discarded.
                            LngLbl.GetAR2016($"==={ws1.Name}=====" + TaxonomyManaging.language, TaxonomyManaging.language, ws1.Name);
                        }
                        if (sheet != null && sheet.Layouts != null && sheet.Layouts.Count > 0)
                        {
                            for (int l = 0; l < sheet.Layouts.Count; l++)
                            {
                                LayoutDetails layout = sheet.Layouts[l];
                                var topPLHCol = sheet.Layouts[l].TopPlaceholders();
                                var leftPLHCol = sheet.Layouts[l].LeftPlaceholders();



                                // The indebtedness and Section E (ii) layouts have one extra title
                                // cell in the layout's start column. It is on the table's start
                                // row for indebtedness and on its end row for Section E (ii), and
                                // columnNUmber holds that row number.
                                if (CommonData.IsARIndebtednessLayout1(layout) || CommonData.isARSectionE_ii(layout))
                                {
                                    int columnNUmber = 0;
                                    if (CommonData.IsARIndebtednessLayout1(layout))
                                    {
                                        columnNUmber = layout.TablePlaceholder.StartRow;
                                    }
                                    else
                                    {
                                        columnNUmber = layout.TablePlaceholder.EndRow;
                                    }
                                    Range rngCell = (Range)ws1.Range[layout.StartCol + columnNUmber, System.Reflection.Missing.Value];
                                    string stringValue = Convert.ToString(rngCell.Value2);
                                    if (!string.IsNullOrEmpty(stringValue))
                                    {
                                        string strLbl = LngLbl.GetAR2016(stringValue, TaxonomyManaging.language, ws1.Name);
                                        // A label is replaced only when GetAR2016 returns
                                        // non-empty text. Otherwise the original cell text stays.
                                        if (!string.IsNullOrEmpty(strLbl))
                                        {
                                            rngCell.Value2 = strLbl;
                                        }
                                    }
                                }

                                // Top placeholders of the #CustPlc#, #PRIM# and #TblHeadPlc# kinds
                                // have every cell in their start row translated, first across the
                                // table columns and then across the columns left of the table.
                                foreach (Placeholder plh in topPLHCol)
                                {
                                    if (plh.PlaceholderId != "#CustPlc#" && plh.PlaceholderId != "#PRIM#" && plh.PlaceholderId != "#TblHeadPlc#")
                                    {
                                        continue;
                                    }
                                    int maxcolumn = ExtensionMethods.Asc(layout.TablePlaceholder.EndCol);
                                    // For the indebtedness layout, the last column comes from
                                    // getLastColumnOfCurrencyForSectionCLayout1 instead of the
                                    // table's end column, so the added currency columns are
                                    // included.
                                    if (CommonData.IsARIndebtednessLayout1(layout))
                                    {
                                        maxcolumn = CommonData.getLastColumnOfCurrencyForSectionCLayout1(layout, ws1);
                                    }
                                    for (int i = ExtensionMethods.Asc(layout.TablePlaceholder.StartCol); i <= maxcolumn; i++)
                                    {
                                        Range rngCell = (Range)ws1.Range[(ExtensionMethods.Chr(i) + Convert.ToString(plh.StartRow)), System.Reflection.Missing.Value];
                                        string stringValue = Convert.ToString(rngCell.Value2);
                                        if (!string.IsNullOrEmpty(stringValue))
                                        {
                                            string strLbl = LngLbl.GetAR2016(stringValue, TaxonomyManaging.language, ws1.Name);
                                            if (!string.IsNullOrEmpty(strLbl))
                                            {
                                                rngCell.Value2 = strLbl;
                                            }
                                        }

                                        // For the #PRIM# row, AddAstrikForMandatoryLable runs once
                                        // for each column visited, after that column's cell has
                                        // been translated.
                                        if (plh.PlaceholderId == "#PRIM#")
                                        {
                                            AddAstrikForMandatoryLable(plh, layout, ws1);
                                        }
                                    }

                                    for (int i = ExtensionMethods.Asc(layout.StartCol); i < ExtensionMethods.Asc(layout.TablePlaceholder.StartCol); i++)
                                    {
                                        Range rngCell = (Range)ws1.Range[(ExtensionMethods.Chr(i) + Convert.ToString(plh.StartRow)), System.Reflection.Missing.Value];
                                        string stringValue = Convert.ToString(rngCell.Value2);
                                        if (!string.IsNullOrEmpty(stringValue))
                                        {
                                            string strLbl = LngLbl.GetAR2016(stringValue, TaxonomyManaging.language, ws1.Name);
                                            if (!string.IsNullOrEmpty(strLbl))
                                            {
                                                rngCell.Value2 = strLbl;
                                            }
                                        }
                                    }
                                }
                                // Left placeholders of the #CustPlc# and #PRIM# kinds have their
                                // start-column cell translated on each table row, and mandatory
                                // markers are coloured after each row.
                                foreach (Placeholder plh in leftPLHCol)
                                {
                                    if (plh.PlaceholderId != "#CustPlc#" && plh.PlaceholderId != "#PRIM#")
                                    {
                                        continue;
                                    }
                                    for (int i = layout.TablePlaceholder.StartRow; i <= layout.TablePlaceholder.EndRow; i++)
                                    {
                                        Range rngCell = (Range)ws1.Range[(plh.StartCol + Convert.ToString(i)), System.Reflection.Missing.Value];
                                        string stringValue = Convert.ToString(rngCell.Value2);
                                        if (!string.IsNullOrEmpty(stringValue))
                                        {
                                            string strLbl = LngLbl.GetAR2016(stringValue, TaxonomyManaging.language, ws1.Name);
                                            if (!string.IsNullOrEmpty(strLbl))
                                            {
                                                rngCell.Value2 = strLbl;
                                            }
                                        }
                                        if (plh.PlaceholderId == "#PRIM#" || plh.PlaceholderId == "#CustPlc#")
                                        {
                                            AddAstrikForMandatoryLable(plh, layout, ws1);
                                        }
                                        // In "SectionE_i_Layout1", the last table row also carries
                                        // text in the column right of the placeholder, and that
                                        // text is translated as well.
                                        if (layout.LayoutName == "SectionE_i_Layout1" && i == layout.TablePlaceholder.EndRow)
                                        {
                                            Range nextCell = (Range)ws1.Range[(ExtensionMethods.Chr(ExtensionMethods.Asc(plh.StartCol) + 1) + Convert.ToString(i)), System.Reflection.Missing.Value];
                                            string stringValue1 = Convert.ToString(nextCell.Value2);
                                            if (!string.IsNullOrEmpty(stringValue1))
                                            {
                                                string strLbl1 = LngLbl.GetAR2016(stringValue1, TaxonomyManaging.language, ws1.Name);
                                                if (!string.IsNullOrEmpty(strLbl1))
                                                {
                                                    nextCell.Value2 = strLbl1;
                                                }
                                            }
                                        }
                                    }
                                }
                                // Currency links are added again after translation, because
                                // translation rewrites the header cells where they sit.
                                if (CommonData.IsARIndebtednessLayout1(layout) || CommonData.IsARSectionBLayout1(layout))
                                {
                                    addCurrencyHyperLink(layout, ws1);
                                }
                            }
                        }

                        if (!Convert.ToBoolean(ConfigurationManager.AppSettings["FixedsheetTypedTotalAdded"].ToString()))
                        {
                            LngLbl.GetAR2016("================" + ws1.Name + "===================" + TaxonomyManaging.language, TaxonomyManaging.language, ws1.Name);
                        }

                        return;
                    }
                    return;
                }
                // This path rebuilds labels from taxonomy references stored in the sheet. The left
                // domain column and top domain row hold the dimension and domain references. The
                // precedence placeholder holds the visible primary labels.
                if (sheet != null && sheet.Layouts != null && sheet.Layouts.Count > 0)
                {
                    for (int l = 0; l < sheet.Layouts.Count; l++)
                    {
                        LayoutDetails layout = sheet.Layouts[l];
                        // A tuple layout has no #PRIM# placeholder: its labels are not taxonomy rows.
                        if (layout.isTupleLayout()) { continue; }
                        // These calls give the row or column holding the reference data for each
                        // placeholder kind. Domain references are read from them below, and
                        // primary references from the left primary column or top primary row.
                        int topPrimaryRowNumber = layout.GetTopPrimaryRow();
                        int topDomainRowNumber = layout.GetTopDomainRow();
                        string leftPrimaryColNumber = layout.GetLeftPrimaryCol();
                        string leftDomainColNumber = layout.GetLeftDomainCol();
                        bool hasDomain = false;
                        int currentCol = 0;
                        List<DomainElement> domainEle;
                        List<List<DomainElement>> domainList = null;
                        #region horizontal
                        // In the horizontal pass, each table row's domain reference string is
                        // parsed into a list of DomainElement. hasDomain is set when at least one
                        // row holds a value other than "" or "0".
                        List<string> cbxVal = CommonData.GetListValues((Range)ws1.Range[(leftDomainColNumber + layout.TablePlaceholder.StartRow), (leftDomainColNumber + layout.TablePlaceholder.EndRow)], false);
                        domainList = new List<List<DomainElement>>();
                        for (int i = layout.TablePlaceholder.StartRow; i <= layout.TablePlaceholder.EndRow; i++)
                        {
                            // For the indebtedness layout, the table's first row is left out of
                            // domainList. The #DOM# write below starts one row lower for the same
                            // layout, so domainList[0] stays paired with the first written row.
                            if (CommonData.IsARIndebtednessLayout1(layout) && i == layout.TablePlaceholder.StartRow)
                            {
                                continue;
                            }
                            if (cbxVal[i - layout.TablePlaceholder.StartRow] != "" && cbxVal[i - layout.TablePlaceholder.StartRow] != "0")
                            {
                                hasDomain = true;
                            }
                            domainEle = DomainElement.GetDomainList(cbxVal[i - layout.TablePlaceholder.StartRow]);
                            domainList.Add(domainEle);
                        }
                        if (hasDomain)
                        {
                            // currentCol chooses which element of each row's domain list feeds the
                            // current #DOM# placeholder. The first #DOM# uses index 0, the next
                            // uses 1, and so on.
                            foreach (Placeholder domainRow in layout.LeftPlaceholders())
                            {
                                if (domainRow.PlaceholderId == "#DOM#")
                                {
                                    int startrow = domainRow.StartRow;
                                    if (CommonData.IsARIndebtednessLayout1(layout))
                                    {
                                        startrow = startrow + 1;
                                    }
                                    List<string> lblForDomain = CommonData.GetListValues((Range)ws1.Range[domainRow.StartCol + startrow, (domainRow.EndCol + domainRow.EndRow)], false);
                                    // The labels are built in a rows-by-1 array and written in one
                                    // set_Value call. For example, a domain from row 10 to row 14
                                    // gives a 5 by 1 array.
                                    object[,] stringsLblForDomain = new object[domainRow.EndRow - startrow + 1, 1];
                                    for (int t = startrow; t <= domainRow.EndRow; t++)
                                    {
                                        DomainElement ele = domainList[t - startrow][currentCol];
                                        // Empty elements, and elements on the consolidated or
                                        // restated dimension, keep their existing cell text
                                        // translated through LngLbl rather than a taxonomy label.
                                        if (ele.IsDomainElementEmpty())
                                        {
                                            stringsLblForDomain[t - startrow, 0] = LngLbl.Get(lblForDomain[t - startrow], CommonData._ToolLanguage);
                                            continue;
                                        }
                                        if (ele.DimHref != null && ExtensionMethods.ElementId(ele.DimHref) == InstanceContext.ConsolidatedDimensionId)
                                        {
                                            stringsLblForDomain[t - startrow, 0] = LngLbl.Get(lblForDomain[t - startrow], CommonData._ToolLanguage);
                                            continue;
                                        }
                                        if (ele.DimHref != null && ExtensionMethods.ElementId(ele.DimHref) == InstanceContext.RestatedDimensionId)
                                        {
                                            stringsLblForDomain[t - startrow, 0] = LngLbl.Get(lblForDomain[t - startrow], CommonData._ToolLanguage);
                                            continue;
                                        }
                                        // The taxonomy label is looked up first with a role ending
                                        // in "ReportingLabel". A result equal to the href itself
                                        // counts as not found, and the standard label role is
                                        // tried next. If that is empty too, the cell keeps its
                                        // current untranslated text.
                                        string labelValue = taxManager.GetLabelValueEndsWithLblRol(ele.DomHref, "ReportingLabel");
                                        if (labelValue == ele.DomHref)
                                        {
                                            labelValue = taxManager.GetLabelValue(ele.DomHref, "http://www.xbrl.org/2003/role/label");
                                            if (labelValue != "" && labelValue != null)
                                            {
                                                stringsLblForDomain[t - startrow, 0] = labelValue;
                                                continue;
                                            }
                                            stringsLblForDomain[t - startrow, 0] = lblForDomain[t - startrow];
                                        }
                                        else
                                        {
                                            if (!string.IsNullOrEmpty(labelValue))
                                            {
                                                stringsLblForDomain[t - startrow, 0] = labelValue;
                                            }
                                            else
                                            {
                                                stringsLblForDomain[t - startrow, 0] = lblForDomain[t - startrow];
                                            }
                                        }
                                    }//end inner Loop
                                    // The whole column of domain labels is written back in one
                                    // call, replacing the cell-by-cell values read into
                                    // lblForDomain.
                                    ws1.Range[(domainRow.StartCol + startrow), (domainRow.EndCol + domainRow.EndRow)].set_Value(System.Reflection.Missing.Value, stringsLblForDomain);
                                    currentCol = currentCol + 1;
                                }
                            }
                        }
                        #endregion
                        #region vertical
                        // The vertical pass resets the flag, column index and list, then repeats
                        // the same logic along the top domain row. Each table column's reference
                        // is read across the row.
                        hasDomain = false;
                        currentCol = 0;
                        domainList = new List<List<DomainElement>>();
                        cbxVal = CommonData.GetListValues((Range)ws1.Range[(layout.TablePlaceholder.StartCol + topDomainRowNumber), (layout.TablePlaceholder.EndCol + topDomainRowNumber)], true);
                        for (int i = ExtensionMethods.Asc(layout.TablePlaceholder.StartCol); i <= ExtensionMethods.Asc(layout.TablePlaceholder.EndCol); i++)
                        {
                            // Values are indexed by column offset from the table start, for
                            // example StartCol "C" and column "E" give index 2.
                            if (cbxVal[i - ExtensionMethods.Asc(layout.TablePlaceholder.StartCol)] != "" && cbxVal[i - ExtensionMethods.Asc(layout.TablePlaceholder.StartCol)] != "0")
                            {
                                hasDomain = true;
                            }
                            domainEle = DomainElement.GetDomainList(cbxVal[i - ExtensionMethods.Asc(layout.TablePlaceholder.StartCol)]);
                            domainList.Add(domainEle);
                        }
                        if (hasDomain)
                        {
                            foreach (Placeholder domainCol in layout.TopPlaceholders())
                            {
                                if (domainCol.PlaceholderId == "#DOM#")
                                {
                                    List<string> lblForDomain = CommonData.GetListValues((Range)ws1.Range[(domainCol.StartCol + domainCol.StartRow), (domainCol.EndCol + domainCol.EndRow)], true);
                                    // Top domain labels form a 1-by-columns array. For example,
                                    // columns C to F give a 1 by 4 array.
                                    object[,] stringsLblForDomain = new object[1, ExtensionMethods.Asc(domainCol.EndCol) - ExtensionMethods.Asc(domainCol.StartCol) + 1];
                                    for (int t = ExtensionMethods.Asc(domainCol.StartCol); t <= ExtensionMethods.Asc(domainCol.EndCol); t++)
                                    {
                                        DomainElement ele = domainList[t - ExtensionMethods.Asc(domainCol.StartCol)][currentCol];
                                        if (ele.IsDomainElementEmpty())
                                        {
                                            stringsLblForDomain[0, t - ExtensionMethods.Asc(domainCol.StartCol)] = LngLbl.Get(lblForDomain[t - ExtensionMethods.Asc(domainCol.StartCol)], CommonData._ToolLanguage);
                                            continue;
                                        }
                                        if (ele.DimHref != null && ExtensionMethods.ElementId(ele.DimHref) == InstanceContext.ConsolidatedDimensionId)
                                        {
                                            stringsLblForDomain[0, t - ExtensionMethods.Asc(domainCol.StartCol)] = LngLbl.Get(lblForDomain[t - ExtensionMethods.Asc(domainCol.StartCol)], CommonData._ToolLanguage);
                                            continue;
                                        }
                                        if (ele.DimHref != null && ExtensionMethods.ElementId(ele.DimHref) == InstanceContext.RestatedDimensionId)
                                        {
                                            stringsLblForDomain[0, t - ExtensionMethods.Asc(domainCol.StartCol)] = LngLbl.Get(lblForDomain[t - ExtensionMethods.Asc(domainCol.StartCol)], CommonData._ToolLanguage);
                                            continue;
                                        }
                                        string labelValue = taxManager.GetLabelValueEndsWithLblRol(ele.DomHref, "ReportingLabel");
                                        if (labelValue == ele.DomHref)
                                        {
                                            labelValue = taxManager.GetLabelValue(ele.DomHref, "http://www.xbrl.org/2003/role/label");
                                            if (!string.IsNullOrEmpty(labelValue))
                                            {
                                                stringsLblForDomain[0, t - ExtensionMethods.Asc(domainCol.StartCol)] = labelValue;
                                                continue;
                                            }
                                            stringsLblForDomain[0, t - ExtensionMethods.Asc(domainCol.StartCol)] = lblForDomain[t - ExtensionMethods.Asc(domainCol.StartCol)]; ;
                                        }
                                        else
                                        {
                                            if (!string.IsNullOrEmpty(labelValue))
                                            {
                                                stringsLblForDomain[0, t - ExtensionMethods.Asc(domainCol.StartCol)] = labelValue;
                                            }
                                            else
                                            {
                                                stringsLblForDomain[0, t - ExtensionMethods.Asc(domainCol.StartCol)] = lblForDomain[t - ExtensionMethods.Asc(domainCol.StartCol)]; ;
                                            }
                                        }
                                    }
                                    ws1.Range[domainCol.StartCol + domainCol.StartRow, (domainCol.EndCol + domainCol.EndRow)].set_Value(System.Reflection.Missing.Value, stringsLblForDomain);
                                    currentCol = currentCol + 1;
                                }
                            }
                        }
                        #endregion

                        Placeholder precedencePLH = layout.GetPrecedencePlaceholder("#PRIM#");

                        List<string> leftPrimaries = null;
                        List<string> topPrimaries = null;
                        List<string> primaries = null;
                        bool isVerticalPrecedence = false;
                        bool isDomainVertical = false;
                        // For a vertical precedence placeholder, references come from the left
                        // primary column and visible labels from the placeholder's rows. For a
                        // horizontal one, both are read along rows: the top primary row and the
                        // placeholder's own row.
                        if (layout.IsPlaceholderVertical(precedencePLH))
                        {
                            isVerticalPrecedence = true;
                            leftPrimaries = CommonData.GetListValues((Range)ws1.Range[(leftPrimaryColNumber + precedencePLH.StartRow), (leftPrimaryColNumber + precedencePLH.EndRow)], false);
                            topPrimaries = CommonData.GetListValues((Range)ws1.Range[(precedencePLH.StartCol + precedencePLH.StartRow), (precedencePLH.EndCol + precedencePLH.EndRow)], false);

                            if (isFixSheet)
                            {
                                string rightsheetdata = Convert.ToString(ws1.Range[(precedencePLH.StartCol + (layout.TablePlaceholder.StartRow - 3)), System.Reflection.Missing.Value].Value2);
                                if (!string.IsNullOrEmpty(rightsheetdata))
                                    ws1.Range[(precedencePLH.StartCol + (layout.TablePlaceholder.StartRow - 3)), System.Reflection.Missing.Value].Value2 = LngLbl.Get(rightsheetdata, CommonData._ToolLanguage);
                            }
                        }
                        else
                        {
                            leftPrimaries = CommonData.GetListValues((Range)ws1.Range[(precedencePLH.StartCol + topPrimaryRowNumber), (precedencePLH.EndCol + topPrimaryRowNumber)], true);
                            topPrimaries = CommonData.GetListValues((Range)ws1.Range[(precedencePLH.StartCol + precedencePLH.StartRow), (precedencePLH.EndCol + precedencePLH.EndRow)], true);
                        }
                        object[,] primaryLbls = null;
                        if (isVerticalPrecedence)
                        {
                            // The array shape follows the orientation: rows by 1 for vertical, 1
                            // by columns for horizontal. Each is filled by index i and written
                            // with one set_Value call.
                            primaryLbls = new object[precedencePLH.EndRow - precedencePLH.StartRow + 1, 1];
                        }
                        else
                        {
                            primaryLbls = new object[1, ExtensionMethods.Asc(precedencePLH.EndCol) - ExtensionMethods.Asc(precedencePLH.StartCol) + 1];
                        }
                        #region leftPrimary
                        if (leftPrimaries != null)
                        {
                            if (!isFixSheet)
                            {
                                for (int i = 0; i < leftPrimaries.Count; i++)
                                {
                                    PrimaryElement primaryEle = new PrimaryElement();
                                    // Each reference string is split into an element href and a
                                    // label role by SetElHrfLabRol, and the label is fetched for
                                    // that pair. Elements in _MANDATORYELEMENT get a "*" prefix.
                                    primaryEle.SetElHrfLabRol(leftPrimaries[i]);
                                    string strLbl = taxManager.GetLabelValue(primaryEle.ElHref, primaryEle.LabelRole);
                                    if (CommonData._MANDATORYELEMENT.Contains(primaryEle.ElHref))
                                    {
                                        strLbl = ("*") + strLbl;
                                    }
                                    if (!string.IsNullOrEmpty(strLbl))
                                    {
                                        if (isVerticalPrecedence)
                                        {
                                            primaryLbls[i, 0] = strLbl;
                                        }
                                        else
                                        {
                                            primaryLbls[0, i] = strLbl;
                                        }
                                    }
                                    else
                                    {
                                        // When no taxonomy label is found, the cell keeps the text
                                        // that was already shown at the same position.
                                        if (isVerticalPrecedence)
                                        {
                                            primaryLbls[i, 0] = topPrimaries[i];
                                        }
                                        else
                                        {
                                            primaryLbls[0, i] = topPrimaries[i];
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // This branch translates the visible label text itself. A leading
                                // "*" is removed before the lookup and put back afterwards, so the
                                // marker survives translation.
                                for (int k = 0; k < topPrimaries.Count; k++)
                                {
                                    bool isMendatory = false;
                                    string primaryElLable = topPrimaries[k];
                                    if (primaryElLable.StartsWith("*"))
                                    {
                                        isMendatory = true;
                                        primaryElLable = primaryElLable.Substring(1);
                                    }
                                    string labelVal = LngLbl.Get(primaryElLable, CommonData._ToolLanguage);
                                    if (!string.IsNullOrEmpty(labelVal))
                                    {
                                        if (isMendatory)
                                        {
                                            labelVal = ("*") + labelVal;
                                        }
                                        if (isVerticalPrecedence)
                                        {
                                            primaryLbls[k, 0] = labelVal;
                                        }
                                        else
                                        {
                                            primaryLbls[0, k] = labelVal;
                                        }
                                    }
                                    else
                                    {
                                        if (isVerticalPrecedence)
                                        {
                                            primaryLbls[k, 0] = topPrimaries[k];
                                        }
                                        else
                                        {
                                            primaryLbls[0, k] = topPrimaries[k];
                                        }
                                    }
                                }
                            }
                            ws1.Range[(precedencePLH.StartCol + precedencePLH.StartRow), (precedencePLH.EndCol + precedencePLH.EndRow)].set_Value(System.Reflection.Missing.Value, primaryLbls);
                        }
                        #endregion leftPrimary
                        // #CustPlc# placeholders have each cell's text translated through LngLbl,
                        // keeping the original text when no translation is found. User label
                        // placeholders (#PRMUSRLBL#, #DIMUSRLBL#) get a fixed heading instead.
                        foreach (Placeholder custPlh in layout.Placeholders)
                        {
                            if (custPlh.PlaceholderId == "#CustPlc#")
                            {
                                object[,] custPlhTex = null;
                                if (custPlh != null)
                                {
                                    if (layout.IsPlaceholderVertical(custPlh))
                                    {
                                        // isDomainVertical is set for each #CustPlc# from its own
                                        // orientation.
                                        isDomainVertical = true;
                                        // The orientation of each #CustPlc# decides how its values
                                        // are read: down rows for vertical, across columns
                                        // otherwise. It also decides the shape of the output
                                        // array.
                                        primaries = CommonData.GetListValues((Range)ws1.Range[(custPlh.StartCol + custPlh.StartRow), (custPlh.EndCol + custPlh.EndRow)], false);
                                    }
                                    else
                                    {
                                        isDomainVertical = false;
                                        primaries = CommonData.GetListValues((Range)ws1.Range[(custPlh.StartCol + custPlh.StartRow), (custPlh.EndCol + custPlh.EndRow)], true);
                                    }
                                    if (isDomainVertical)
                                    {
                                        custPlhTex = new object[custPlh.EndRow - custPlh.StartRow + 1, 1];
                                    }
                                    else
                                    {
                                        custPlhTex = new object[1, ExtensionMethods.Asc(custPlh.EndCol) - ExtensionMethods.Asc(custPlh.StartCol) + 1];
                                    }
                                }
                                if (primaries != null && custPlhTex != null)
                                {
                                    for (int i = 0; i < primaries.Count; i++)
                                    {
                                        string labelVal = LngLbl.Get(primaries[i], CommonData._ToolLanguage);
                                        if (labelVal != null && labelVal != "")
                                        {
                                            if (isDomainVertical)
                                            {
                                                custPlhTex[i, 0] = labelVal;
                                            }
                                            else
                                            {
                                                custPlhTex[0, i] = labelVal;
                                            }
                                        }
                                        else
                                        {
                                            if (isDomainVertical)
                                            {
                                                custPlhTex[i, 0] = primaries[i];
                                            }
                                            else
                                            {
                                                custPlhTex[0, i] = primaries[i];
                                            }
                                        }
                                    }
                                    ws1.Range[(custPlh.StartCol + custPlh.StartRow), (custPlh.EndCol + custPlh.EndRow)].set_Value(System.Reflection.Missing.Value, custPlhTex);
                                }
                            }
                            else if (custPlh.PlaceholderId == "#PRMUSRLBL#" || custPlh.PlaceholderId == "#DIMUSRLBL#")
                            {
                                // The heading cell sits one row above the placeholder's start. The
                                // label from GetLabelForExcel may have the form "heading|info",
                                // for example "Name|Required". The first part becomes the cell
                                // text and the second replaces the cell's comments.
                                Range rng = (Range)ws1.Range[(custPlh.StartCol + (custPlh.StartRow - 1)), System.Reflection.Missing.Value];
                                string tableHeadingValue = Placeholder.GetLabelForExcel(custPlh.PlaceholderId);
                                if (!string.IsNullOrEmpty(tableHeadingValue))
                                {
                                    string[] strArr = tableHeadingValue.Split('|');
                                    tableHeadingValue = LngLbl.Get(strArr[0], CommonData._ToolLanguage);
                                    if (strArr.Length > 1)
                                    {
                                        string mendatoryinfo = LngLbl.Get(strArr[1], CommonData._ToolLanguage);
                                        rng.ClearComments();
                                        CommentData.AddCustomComment(ref rng, mendatoryinfo);
                                    }
                                    rng.Value2 = tableHeadingValue;
                                }
                            }

                        }

                        // The vertical table's note column, right of the end column, is
                        // re-translated with "\n" turned into line breaks. Primary labels starting
                        // with "*" have that character recoloured, as in
                        // AddAstrikForMandatoryLable.
                        if (isVerticalPrecedence)
                        {
                            int r = layout.TablePlaceholder.StartRow;
                            while (r <= layout.TablePlaceholder.EndRow)
                            {
                                string strCell = Convert.ToString(ws1.Range[(ExtensionMethods.Chr(ExtensionMethods.Asc(layout.TablePlaceholder.EndCol) + 1) + r), System.Reflection.Missing.Value].Value2);

                                if (!string.IsNullOrEmpty(strCell))
                                {
                                    strCell = LngLbl.Get(strCell, CommonData._ToolLanguage);
                                    strCell = strCell.Replace("\\n", "\n");
                                    ws1.Range[(ExtensionMethods.Chr(ExtensionMethods.Asc(layout.TablePlaceholder.EndCol) + 1) + r), System.Reflection.Missing.Value].Value2 = strCell;
                                }
                                string cellVal = Convert.ToString(ws1.Range[(precedencePLH.StartCol + r), System.Reflection.Missing.Value].Value2);
                                if (!string.IsNullOrEmpty(cellVal))
                                {
                                    if (cellVal.StartsWith("*"))
                                    {
                                        ws1.Range[(precedencePLH.StartCol + r), System.Reflection.Missing.Value].Font.ColorIndex = 1;
                                        ws1.Range[(precedencePLH.StartCol + r), System.Reflection.Missing.Value].Characters[1, 1].Font.ColorIndex = 3;
                                    }
                                }
                                r = r + 1;
                            }
                        }
                        else
                        {
                            // Horizontal tables colour each starred label in the precedence row
                            // across the table columns: the text with index 2, then its first
                            // character with index 3.
                            int i = ExtensionMethods.Asc(layout.TablePlaceholder.StartCol);
                            while (i <= ExtensionMethods.Asc(layout.TablePlaceholder.EndCol))
                            {
                                string cellVal = Convert.ToString(ws1.Range[(ExtensionMethods.Chr(i) + precedencePLH.StartRow), System.Reflection.Missing.Value].Value2);
                                if (!string.IsNullOrEmpty(cellVal))
                                {
                                    if (cellVal.StartsWith("*"))
                                    {
                                        ws1.Range[(ExtensionMethods.Chr(i) + precedencePLH.StartRow), System.Reflection.Missing.Value].Font.ColorIndex = 2;
                                        ws1.Range[(ExtensionMethods.Chr(i) + precedencePLH.StartRow), System.Reflection.Missing.Value].Characters[1, 1].Font.ColorIndex = 3;
                                    }
                                }
                                i = i + 1;
                            }
                        }

                        Range range1 = null;
                        try
                        {
                            // SpecialCells raises an error when the used range has no comments.
                            // The empty catch swallows that, and any error while recreating
                            // comments, so the sheet moves on to its next layout.
                            range1 = (Range)ws1.UsedRange.SpecialCells(XlCellType.xlCellTypeComments);
                            if (range1 != null)
                            {
                                foreach (Range rng in range1)
                                {
                                    if (rng == null) { continue; }
                                    // Only comments on visible rows are recreated. Negative and
                                    // positive value comments are deleted and added again. A
                                    // footnote comment is replaced with the footnote text chosen
                                    // by the tool language.
                                    if (Convert.ToBoolean(rng.EntireRow.Hidden) == false)
                                    {
                                        Range commentRange = rng;
                                        if (CommentData.HasNegativeComment(ref commentRange))
                                        {
                                            CommentData.DeleteNegativeValueComment(ref commentRange);
                                            CommentData.AddNegativeValueComment(ref commentRange);
                                        }
                                        if (CommentData.HasPositiveComment(ref commentRange))
                                        {
                                            CommentData.DeletePositiveValueComment(ref commentRange);
                                            CommentData.AddPositiveValueComment(ref commentRange);
                                        }
                                        if (CommentData.HasFootnoteComment(ref commentRange))
                                        {
                                            rng.ClearComments();
                                            if (CommonData._ToolLanguage == "ms")
                                            {
                                                CommentData.AddCommentForRange(ref commentRange, iFile.iFileCustom.Classes.Constant.CommentData.FootnoteArComment);
                                            }
                                            else
                                            {
                                                CommentData.AddCommentForRange(ref commentRange, iFile.iFileCustom.Classes.Constant.CommentData.FootnoteComment);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        catch
                        {
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure outside the comment step is logged and rethrown, so
                // ChangeLabelsForLanguage logs it again and still relocks in its finally block.
                ApplicationLog.WriteLog(ex);
                throw ex;
            }
        }


    }
}
