/*
 * Builds a review or AGM report from the open workbook and opens it in an HTML editor form.
 * GetWorkBook walks every worksheet, turns each into a DataSet with the generator for the chosen
 * report type, and sorts the results into lists by the DataSet's Namespace tag. After the loop the
 * lists are merged in a fixed order and passed to FinalReport, which returns the HTML. When the
 * full set counts as minimum and text-block names were collected, a table of those names goes into
 * CompletedTextBlocks and the names are appended to sheetList. The active ProgressForm, when there
 * is one, receives progress and can cancel the run.
 */
using iFile.iFileCore.Classes;
using iFile.iFileCore.UI.Forms;
using iFile.iFileCore.UI.UserControls;
using iFile.iFileCustom.Classes;
using static iFile.iFileCustom.Classes.Constant;
using FrmHtmlEditor = iFile.iFileCustom.UI.Forms.FrmHtmlEditor;
using iFile.iFileCustom.UI.Forms;
using iFile.iFileCustom.UI.UserControls;
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Collections.Generic;
using Worksheet = Microsoft.Office.Interop.Excel.Worksheet;

namespace iFile.iFileCustom.Utility
{
    public partial class ActionReportGenerator
    {
        /// <summary>
        /// Replaced on every GetWorkBook call; it receives a table only in the minimum full-set
        /// case, holding the collected text-block sheet names.
        /// </summary>
        public DataSet CompletedTextBlocks = new DataSet();
        /// <summary>
        /// Text-block sheet names prefixed with eight &amp;nbsp; entities, added to sheetList after
        /// FinalReport runs.
        /// </summary>
        List<string> textBlockSheets = new List<string>();

        public void GetWorkBook(ThisWorkbook wb, int repType, bool viaGenerate, string FolderPath)
        {
            // Every per-run collection is replaced, so nothing from an earlier call carries into
            // this report.
            textblockDict = new Dictionary<string, string>();
            fullSetTextblockDict = new Dictionary<string, string>();
            notesTextblockDict = new Dictionary<string, string>();
            NotesDataTable = new DataTable();
            _ListofTextblocksIfMinimum = new List<string>();
            CompletedTextBlocks = new DataSet();
            textBlockSheets = new List<string>();
            // Decided once before the loop; it is true unless the FullSetOfFinancialStatements
            // sheet loads with more than one layout, and it controls the text-block table built
            // after the loop.
            CommonData._IsFullSetMinimum = CheckIfSheetIsMinimum("FullSetOfFinancialStatements");
            CompletedTextBlocks.Namespace = "COMPLETEDTEXTBLOCKS";

            // Any other repType leaves ReviewCopy at its earlier value, and no generator runs in
            // the loop, so dsReportData stays the empty DataSet created below and every sheet is
            // skipped.
            if (repType == (int)iFileEnums.ReportType.ReviewCopy)
            {
                ReviewCopy = true;
            }
            else if (repType == (int)iFileEnums.ReportType.AGMCopy)
            {
                ReviewCopy = false;
            }

            var dsReportData = new DataSet();

            // Workbook events stay off while sheets are read and come back on once the loop
            // finishes, including on a return on cancellation inside the loop.
            CommonData._WORKBOOK.UnloadEvents();

            // Holds FULL-NOTCOMPLETED sets during the loop; afterwards they go to the end of
            // FULLSETOFDETAILS and the variable is reused for the merged list.
            List<DataSet> fullNotCompleted = new List<DataSet>();

            FULLSETOFDETAILS = new List<DataSet>();
            FILLEDDATASET = new List<DataSet>();
            BLANKDATASET = new List<DataSet>();
            FULLCOMPLETE = new List<DataSet>();
            FULLNOTCOMPLETE = new List<DataSet>();
            BLANKDATASET = new List<DataSet>();

            // May be null; every progress and cancellation step below checks for that.
            ProgressForm ObjProgress = ProgressForm.ActiveInstance();

            var _with1 = wb.Worksheets;
            try
            {
                foreach (Worksheet wsSheet in _with1)
                {
                    // Returning here still runs the finally block, so events are reloaded, but no
                    // report is built or shown.
                    if (ObjProgress != null && ObjProgress._bgWorker.CancellationPending)
                        return;
                    
                    // Names are compared in upper case, so the locked-name list must hold
                    // upper-case names.
                    if (CommonData._LOCKEDSHEETNAMES.Contains(wsSheet.Name.ToUpper()))
                        continue;

                    string SheetName = wsSheet.Name;

                    if (repType == (int)iFileEnums.ReportType.ReviewCopy)
                        dsReportData = GenerateFinancialStatements(wsSheet);
                    if (repType == (int)iFileEnums.ReportType.AGMCopy)
                    {
                        // For AGM copies these two sheets are skipped before any generation.
                        if (wsSheet.Name == ReportGenerator.elrFiling | wsSheet.Name == " Validation Errors")
                            continue;
                        dsReportData = GenerateAGMReport(wsSheet);
                    }

                    // A DataSet whose Namespace matches none of the five tags is dropped.
                    if (dsReportData.Tables.Count > 0)
                    {
                        if (dsReportData.Namespace == "FullSetOfFinancialStatements")
                        {
                            FULLSETOFDETAILS.Add(dsReportData);
                        }
                        else if (dsReportData.Namespace == "COMPLETED")
                        {
                            FILLEDDATASET.Add(dsReportData);
                        }
                        else if (dsReportData.Namespace == "NOTCOMPLETED")
                        {
                            BLANKDATASET.Add(dsReportData);
                        }
                        else if (dsReportData.Namespace == "FULL-COMPLETED")
                        {
                            if (dsReportData.Tables.Count > 0 && dsReportData.Tables[0].Rows.Count > 0)
                            {
                                // Only the first row of the default view is checked; a title of
                                // "Notes" becomes "Notes - Text Blocks".
                                if (Convert.ToString(dsReportData.Tables[0].DefaultView[0][0]).Trim() == "Notes")
                                {
                                    dsReportData.Tables[0].DefaultView[0][0] = dsReportData.Tables[0].DefaultView[0][0] + " - Text Blocks";
                                }
                            }

                            FULLCOMPLETE.Add(dsReportData);
                        }
                        else if (dsReportData.Namespace == "FULL-NOTCOMPLETED")
                        {
                            fullNotCompleted.Add(dsReportData);
                        }
                    }

                    // For AGM copies the loop stops after the full-set sheet, so later sheets are
                    // never read and this sheet reports no progress.
                    if (wsSheet.Name == "FullSetOfFinancialStatements" && repType == (int)iFileEnums.ReportType.AGMCopy)
                        break;

                    if (ObjProgress != null)
                    {
                        double fixedProgress = 75d;
                        if (repType == (int)iFileEnums.ReportType.ReviewCopy)
                        {
                            ObjProgress.SetActionName(LngLbl.Get("Generating Review Copy for", CommonData._ToolLanguage) + " " + wsSheet.Name, false);
                        }
                        else if (repType == (int)iFileEnums.ReportType.AGMCopy)
                        {
                            ObjProgress.SetActionName(LngLbl.Get("Generating AGM Copy for", CommonData._ToolLanguage) + " " + wsSheet.Name, false);
                        }

                        // Each processed sheet adds 75 divided by (sheet count minus 5) percent;
                        // with 20 sheets that is 5 percent per sheet. Sheets skipped by continue
                        // add nothing.
                        double unitProgress = fixedProgress / (CommonData._WORKBOOK.Sheets.Count - 5);
                        double progress = unitProgress + ObjProgress._bgWorker.GetExactPercentage();
                        ObjProgress._bgWorker.ReportProgress(progress);
                    }
                }
            }
            finally
            {
                CommonData._WORKBOOK.LoadEvents();
            }

            // The final order is full-set details, then full-not-completed, completed,
            // full-completed and blank sets, and FinalReport receives them in that order.
            FULLSETOFDETAILS.AddRange(fullNotCompleted);
            fullNotCompleted = new List<DataSet>();

            fullNotCompleted.AddRange(FULLSETOFDETAILS);
            fullNotCompleted.AddRange(FILLEDDATASET);
            fullNotCompleted.AddRange(FULLCOMPLETE);
            fullNotCompleted.AddRange(BLANKDATASET);

            if (CommonData._IsFullSetMinimum)
            {
                if (_ListofTextblocksIfMinimum.Count > 0)
                {
                    DataTable dtNewTables = new DataTable();

                    // Three string columns; row 0 holds the full-set label with "F" in column 1,
                    // row 1 holds the column headings marked BOLDITALIC through RowError, and each
                    // later row holds one text-block sheet name in column 0.
                    for (int i = 1, loopTo = 3; i <= loopTo; i++)
                        dtNewTables.Columns.Add(ExtensionMethods.Chr(i), typeof(string));
                    var _with5 = dtNewTables;
                    DataRow r1 = _with5.NewRow();
                    _with5.Rows.Add(r1);
                    _with5.Rows[0][0] = LngLbl.Get(CommonData.getFullStatmentLabelAsPerPackageName(false), CommonData._ToolLanguage);
                    _with5.Rows[0][1] = "F";
                    DataRow r2 = _with5.NewRow();
                    r2.RowError = "BOLDITALIC";
                    _with5.Rows.Add(r2);
                    _with5.Rows[1][1] = "Company Label";
                    _with5.Rows[1][2] = "Note";
                    for (int i = 0, loopTo1 = _ListofTextblocksIfMinimum.Count - 1; i <= loopTo1; i++)
                    {
                        var _with6 = _with5;
                        var row = _with6.NewRow();
                        string sheetName = _ListofTextblocksIfMinimum[i];
                        row[0] = sheetName;
                        // The same name is kept with an indent so it can be appended to sheetList
                        // later.
                        textBlockSheets.Add("&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;" + sheetName);
                        _with6.Rows.Add(row);
                    }
                    // A copy of the built table is what goes into CompletedTextBlocks, with its
                    // title cell set again.
                    var ds1 = _with5.Copy();
                    ds1.Rows[0][0] = LngLbl.Get(CommonData.getFullStatmentLabelAsPerPackageName(false), CommonData._ToolLanguage);
                    CompletedTextBlocks.Tables.Add(ds1);
                }
            }

            // sheetList is extended only after FinalReport has run, so the report is built before
            // the text-block names are added.
            StringBuilder HTMLtags = FinalReport(fullNotCompleted);
            sheetList.AddRange(textBlockSheets);

            // Cancellation is checked before the editor form is created and again before it is
            // shown, so a cancelled run opens no window.
            if (ObjProgress != null)
            {
                if (ObjProgress._bgWorker.CancellationPending)
                    return;
            }

            var Template = new FrmHtmlEditor(HTMLtags, ReviewCopy);

            if (ObjProgress != null)
            {
                if (ObjProgress._bgWorker.CancellationPending)
                    return;
            }

            Template.Show();
        }

        /// <summary>
        /// Returns false only when the sheet loads and has more than one layout. A missing sheet or
        /// any exception returns true.
        /// </summary>
        private bool CheckIfSheetIsMinimum(string sheetName)
        {
            var obSheetEditorBL = new SheetEditorBL();
            try
            {
                // Indexing Worksheets with a name that does not exist throws, which the catch
                // turns into true.
                var objSheet = (Worksheet)iFile.iFileCore.Classes.CommonData._WORKBOOK.Worksheets[sheetName];
                var sheetDetails = obSheetEditorBL.GetSheetDetails(objSheet.Name, true, true);
                // A sheet with one layout or none counts as minimum.
                if (sheetDetails.Layouts.Count > 1)
                    return false;
            }
            catch
            {
                return true;
            }
            return true;
        }
    }

}
