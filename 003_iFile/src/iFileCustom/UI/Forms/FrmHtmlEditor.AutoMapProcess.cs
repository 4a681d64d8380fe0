/*
 * Auto-tags the tables selected in the text editor against the active Excel worksheet, and routes
 * the form's edit and file menu commands to editor actions. AutoMapProcess loads the sheet details
 * and the ignore-word list, then handles each selected table in turn. For each table,
 * CreateSelectedTable builds an empty result DataTable, ActionAutoTag fills it, and the result is
 * either applied through aggregation rules or passed to the AutoMap or AutoMapDimension events,
 * whose handlers belong to that run's ActionAutoTag. The run shares form fields (ws, the progress
 * values, isAutoMappingPerformed) and DataStructure statics, and it calls Startup.LockAllSheets at
 * the end. The child-layout helpers sum a dragged table's figure columns with
 * FetchListFromDatatable, then either write those sums into the row range of the #PRIM#
 * placeholder or add them to the values already there.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.IO.IsolatedStorage;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

using Microsoft.CSharp.RuntimeBinder;

using TXTextControl;

using iFile.iFileCore.Classes;
using iFile.iFileCore.UI.Forms;
using iFile.iFileCore.UI.UserControls;
using iFile.iFileCustom.Classes;
using iFile.iFileCustom.UI.UserControls;
using iFile.iFileCustom.Utility;

using DialogResult = System.Windows.Forms.DialogResult;

using HtmlDocument = System.Windows.Forms.HtmlDocument;
using TableCell = TXTextControl.TableCell;

namespace iFile.iFileCustom.UI.Forms
{
    using Range = Microsoft.Office.Interop.Excel.Range;
    using Worksheet = Microsoft.Office.Interop.Excel.Worksheet;

    #region FrmHtmlEditor Class

    public partial class FrmHtmlEditor : BaseForm
    {
        #region Event Handlers

        /// <summary>
        /// Auto Map Process Function
        /// </summary>
        /// <param name="tagValue">Tag Value</param>
        private void AutoMapProcess(string tagValue)
        {
            // Declared outside the try so the finally block can release them and unhook the
            // autoTagObject handlers even when a step throws.
            SheetEditorBL sEditorBL = null;
            SheetDetails _sDetails = null;
            // A fresh ActionAutoTag per run; its obj_AutoMap and obj_AutoMapDimension handlers
            // receive the results raised below.
            ActionAutoTag autoTagObject = new ActionAutoTag();
            List<Table> tableList;
            try
            {
                // The progress counters and the bar are reset and shown before any work, and
                // isAutoMappingPerformed starts false so the closing message reflects only this
                // run.
                progressStepValue = 0;
                calcProgVal = 0;
                this.progressBar.Value = 0;
                this.progressValue = 0;
                this.progressBar.Visible = true;
                this.labelWait.Visible = true;
                isAutoMappingPerformed = false;
                // ws is a form field shared with the child-layout helpers; it is set from the
                // workbook's active sheet and cleared again at the end of the run.
                ws = CommonData._WORKBOOK.ActiveSheet as Worksheet;

                sEditorBL = new SheetEditorBL();
                // Sheet details supply ExtendedLink, and every table is tagged only when that link
                // is present.
                _sDetails = sEditorBL.GetSheetDetails(ws.Name, true, true);

                progressValue = 0;
                tableList = GetMultipleSelectedTables();
                // Integer division gives the per-table step, e.g. 3 tables: 100 / 3 = 33, then 33
                // / 10 = 3; progressStepValue keeps it for CreateSelectedTable.
                progressValue = 100 / tableList.Count / 10;
                progressStepValue = progressValue;

                string IgnoreWordPath;
                 IgnoreWordPath = CommonData.GetPath("IgnoreWords");
                // When the IgnoreWords path is empty or the file does not exist, ignoreWords keeps
                // whatever value it already had.
                if (!string.IsNullOrEmpty(IgnoreWordPath) && File.Exists(IgnoreWordPath))
                {
                    ignoreWords = ActionXMLSerializer<IgnoreWords>.Load(IgnoreWordPath, null);   
                }
                autoTagObject.overWriteData = null;
                try
                {
                    // Unhooking is wrapped in empty catches so a failure here cannot stop the run
                    // before the handlers are added below.
                    AutoMap -= autoTagObject.obj_AutoMap;
                }
                catch
                {

                }
                try
                {
                    AutoMapDimension -= autoTagObject.obj_AutoMapDimension;
                }
                catch
                {

                }
                // Raising AutoMap or AutoMapDimension later in this method hands the result to
                // this run's autoTagObject; the finally block removes both handlers again.
                AutoMap += autoTagObject.obj_AutoMap;
                AutoMapDimension += autoTagObject.obj_AutoMapDimension;

                foreach (Table table in tableList)
                {
                    // The highlight list and the result table are reset per table so that one
                    // table's results never carry over into the next.
                    HighlightCell.HighlightCellsList = new List<HighlightCell>();
                    DataStructure.AutoMapResultTable = new DataTable();
                    List<TableCell> notesWithFigs = null;
                    // The two WithNotes commands build the result table with a NotesNumber column;
                    // any tagValue other than these four leaves notesWithFigs null, so the table
                    // is skipped.
                    if (tagValue.Equals("AutoTag"))
                    {
                        notesWithFigs = CreateSelectedTable(table, false);
                    }
                    else if (tagValue.Equals("AutoTagWithNotes"))
                    {
                        notesWithFigs = CreateSelectedTable(table, true);
                    }
                    else if (tagValue.Equals("AutoTagDimension"))
                    {
                        notesWithFigs = CreateSelectedTable(table, false);
                    }
                    else if (tagValue.Equals("AutoTagDimensionWithNotes"))
                    {
                        notesWithFigs = CreateSelectedTable(table, true);
                    }

                    // A table is processed only when a workbook sheet is active and
                    // CreateSelectedTable returned at least one selected cell.
                    if (CommonData._WORKBOOK != null && CommonData._WORKBOOK.ActiveSheet != null && notesWithFigs != null && notesWithFigs.Count > 0)
                    {
                        // Without an ExtendedLink nothing is tagged, and the message after the
                        // loop is shown.
                        if ( _sDetails != null && !string.IsNullOrEmpty(_sDetails.ExtendedLink))
                        {
                            System.Data.DataSet dsSheetLayout = new System.Data.DataSet();

                            progressValue = 100 / tableList.Count / 3;
                            progressStepValue = progressValue;
                            // progressValue is passed by ref, so the layout build can change it;
                            // the filled layout becomes the shared DataStructure.InputDataSet for
                            // the tagging steps.
                            DataStructure.InputDataSet = autoTagObject.CreateSheetLayoutDataset(
                                    ProgressPollingCheck4Autotagging,
                                    ref progressValue,
                                    dsSheetLayout,
                                    sEditorBL,
                                    _sDetails,
                                    ws, "#PRIM#");

                            ProgressPollingCheck4Autotagging();


                            // Stored in the shared DataStructure before any AutoTag call in this
                            // iteration.
                            DataStructure.ExtendedLinkID = _sDetails.ExtendedLink;

                            progressValue = 100 / tableList.Count / 3;
                            // The table's share is split over its cells, e.g. 2 tables and 4
                            // cells: 100 / 2 / 3 = 16, then 16 / 4 = 4.
                            progressValue = progressValue / notesWithFigs.Count;

                            // The plain and WithNotes branches differ only in the notes flag
                            // passed to AutoTag, UpdateTableWithAggregatedRulesNoDimension and
                            // AutoMap.
                            if (tagValue.Equals("AutoTag"))
                            {
                                if (notesWithFigs != null && notesWithFigs.Count > 0)
                                {
                                    autoTagObject.AutoTag(ProgressPollingCheck4Autotagging, notesWithFigs, false);

                                    if (DataStructure.AutoMapResultTable.Rows.Count > 0)
                                    {
                                        // When CheckIfResultantTagExist is false, the
                                        // aggregated-rules update decides whether mapping counts
                                        // as done; otherwise the result table goes straight to the
                                        // AutoMap handlers.
                                        if (!autoTagObject.CheckIfResultantTagExist())
                                        {
                                            // isAutoMappingPerformed is set only when this update
                                            // returns true.
                                            if (autoTagObject.UpdateTableWithAggregatedRulesNoDimension(false, sEditorBL, _sDetails, ws, false, false))
                                            {
                                                isAutoMappingPerformed = true;
                                            }
                                        }
                                        else
                                        {
                                            AutoMap(false, DataStructure.AutoMapResultTable);
                                            isAutoMappingPerformed = true;
                                        }
                                        // The progress tick after a result runs only when AutoTag
                                        // produced at least one result row.
                                        progressValue = 100 / tableList.Count / 5;
                                        ProgressPollingCheck4Autotagging();
                                    }
                                }
                            }

                            else if (tagValue.Equals("AutoTagWithNotes"))
                            {
                                if (notesWithFigs != null && notesWithFigs.Count > 0)
                                {
                                    autoTagObject.AutoTag(ProgressPollingCheck4Autotagging, notesWithFigs, true);

                                    if (DataStructure.AutoMapResultTable.Rows.Count > 0)
                                    {
                                        if (!autoTagObject.CheckIfResultantTagExist())
                                        {
                                            if (autoTagObject.UpdateTableWithAggregatedRulesNoDimension(true, sEditorBL, _sDetails, ws, false, true))
                                            {
                                                isAutoMappingPerformed = true;
                                            }
                                        }
                                        else
                                        {
                                            AutoMap(true, DataStructure.AutoMapResultTable);
                                            isAutoMappingPerformed = true;
                                        }
                                        progressValue = 100 / tableList.Count / 5;
                                        ProgressPollingCheck4Autotagging();
                                    }
                                }
                            }



                            else if (tagValue.Equals("AutoTagDimension"))
                            {
                                if (notesWithFigs != null && notesWithFigs.Count > 0)
                                {
                                    // The dimension form of AutoTag also takes the table itself
                                    // and returns a list of dimensions instead of filling rows for
                                    // the AutoMap path.
                                    List<DimensionDataAutoTag> listDimensions = autoTagObject.AutoTag(ProgressPollingCheck4Autotagging, table, notesWithFigs, false, true);

                                    // Every selected cell is shaded orange and the document is
                                    // marked changed and dirty, even when no dimension ends up
                                    // mapped.
                                    foreach (TableCell tsCell in notesWithFigs)
                                    {
                                        tsCell.CellFormat.BackColor = Color.Orange;
                                        IsDocumentChanged = true;
                                        IsDocumentDirty = true;
                                        ProgressPollingCheck4Autotagging();
                                    }

                                    ProgressPollingCheck4Autotagging();

                                    // The list reaches the AutoMapDimension handlers only when it
                                    // is non-empty and CheckIfResultantTagExistDimension accepts
                                    // it.
                                    if (listDimensions.Count > 0 && autoTagObject.CheckIfResultantTagExistDimension(listDimensions))
                                    {
                                        AutoMapDimension(false, listDimensions);
                                        isAutoMappingPerformed = true;
                                        progressValue = 100 / tableList.Count / 5;
                                        ProgressPollingCheck4Autotagging();
                                    }
                                }
                                else
                                {
                                    iFile.iFileCustom.Utility.MsgBox.Show(MessageResource.BP02_03_EM04, MessageBoxIcon.Asterisk);
                                }
                            }

                            else if (tagValue.Equals("AutoTagDimensionWithNotes"))
                            {
                                if (notesWithFigs != null && notesWithFigs.Count > 0)
                                {
                                    // Same as the AutoTagDimension branch, except the notes flag
                                    // is true.
                                    List<DimensionDataAutoTag> listDimensions = autoTagObject.AutoTag(ProgressPollingCheck4Autotagging, table, notesWithFigs, true, true);
                                    foreach (TableCell tsCell in notesWithFigs)
                                    {
                                        tsCell.CellFormat.BackColor = Color.Orange;
                                        IsDocumentChanged = true;
                                        IsDocumentDirty = true;
                                        ProgressPollingCheck4Autotagging();
                                    }

                                    ProgressPollingCheck4Autotagging();
                                    if (listDimensions.Count > 0 && autoTagObject.CheckIfResultantTagExistDimension(listDimensions))
                                    {
                                        AutoMapDimension(true, listDimensions);
                                        isAutoMappingPerformed = true;
                                        progressValue = 100 / tableList.Count / 5;
                                        ProgressPollingCheck4Autotagging();
                                    }
                                }
                                else
                                {
                                    iFile.iFileCustom.Utility.MsgBox.Show(MessageResource.BP02_03_EM04, MessageBoxIcon.Asterisk);
                                }
                            }
                        }
                    }
                }
                // The bar is shown full before any closing message, which appears whether or not
                // every table was tagged.
                this.progressBar.Value = 100;

                // The message is shown when no table was mapped, or when the sheet has no details
                // or no ExtendedLink.
                if (!isAutoMappingPerformed || _sDetails == null || string.IsNullOrEmpty(_sDetails.ExtendedLink))
                {
                    iFile.iFileCustom.Utility.MsgBox.Show(MessageResource.BP02_03_EM02, MessageBoxIcon.Asterisk);
                }

                if (ws != null)
                {
                    Startup.LockAllSheets(ws.Name);
                }
                // Clearing ws here keeps the finally block from locking the sheets a second time;
                // when an exception skips these lines, ws is still set, so finally locks them
                // instead.
                sEditorBL = null;
                _sDetails = null;
                ws = null;
            }
            catch (Exception)
            {
                // Any failure in the run shows a single error message; the finally block still
                // hides the progress UI and unhooks the handlers.
                iFile.iFileCustom.Utility.MsgBox.Show(MessageResource.BP02_03_EM01, MessageBoxIcon.Error);
            }
            finally
            {
                if (ws != null)
                {
                    Startup.LockAllSheets(ws.Name);
                }
                HighlightCell.HighlightCellsList = null;
                sEditorBL = null;
                _sDetails = null;
                ws = null;
                progressValue = 0;
                this.progressBar.Value = 0;
                this.labelWait.Visible = false;
                this.progressBar.Visible = false;
                // The null checks skip removal when an event has no subscribers left.
                if (AutoMap != null)
                {
                    AutoMap -= autoTagObject.obj_AutoMap;
                }
                if (AutoMapDimension != null)
                {
                    AutoMapDimension -= autoTagObject.obj_AutoMapDimension;
                }
                autoTagObject = null;
            }
        }

        /// <summary>
        /// Create Table List for Calc Engine
        /// </summary>
        /// <param name="table">Temporary Autotagging Table</param>
        /// <param name="isNotesColExist">Is Notes Column Existing</param>
        private List<TableCell> CreateSelectedTable(Table table, bool isNotesColExist)
        {
            try
            {
                // Each of the three loops below gets a third of the per-table step, split over its
                // own iteration count, e.g. step 9 over 3 cells: 9 / 3 = 3, then 3 / 3 = 1.
                progressValue = progressStepValue / 3;
                // The returned cells are both the input to the row count and the method's result.
                List<TableCell> figsWithNotes = GetMultipleSelectedCells(table);

                int totFigs = 0;
                int totNotesMatching = 0;

                progressValue = progressValue / figsWithNotes.Count;

                foreach (TableCell item in figsWithNotes)
                {
                    ProgressPollingCheck4Autotagging();

                    // Counts each row number that exceeds the highest row seen so far, e.g. cells
                    // in rows 3, 3, 4 and 6 give totFigs 3; it assumes the cells come in row
                    // order.
                    if (totNotesMatching < item.Row)
                    {
                        totNotesMatching = item.Row;
                        totFigs = totFigs + 1;
                    }
                }

                // The result table is rebuilt here, replacing the one set by AutoMapProcess, with
                // LineItems and Tags always as its first two columns.
                DataStructure.AutoMapResultTable = new DataTable("AutoMap Result");
                DataStructure.AutoMapResultTable.Columns.Add("LineItems");
                DataStructure.AutoMapResultTable.Columns.Add("Tags");
                if (isNotesColExist)
                {
                    DataStructure.AutoMapResultTable.Columns.Add("NotesNumber");
                }

                progressValue = progressStepValue / 3;
                progressValue = progressValue / table.Columns.Count;
                for (int i = 0; i < table.Columns.Count; i++)
                {
                    ProgressPollingCheck4Autotagging();

                    // Table columns 0 (and 1 with notes) hold the line item and note number, so
                    // only later columns become figure columns. A 4-column table without notes
                    // gives FigureValue1 to FigureValue3 at indexes 2 to 4.
                    if ((isNotesColExist && i > 1) || (!isNotesColExist && i > 0))
                    {
                        DataStructure.AutoMapResultTable.Columns.Add("FigureValue" + i);
                    }
                }

                progressValue = progressStepValue / 3;
                progressValue = progressValue / totFigs;

                // One blank row is added per counted table row, for AutoTag to fill.
                for (int j = 0; j < totFigs; j++)
                {
                    ProgressPollingCheck4Autotagging();

                    DataRow drXML = DataStructure.AutoMapResultTable.NewRow();
                    DataStructure.AutoMapResultTable.Rows.Add(drXML);
                }

                // AcceptChanges marks the blank rows as unchanged, so they are not reported as
                // added.
                DataStructure.AutoMapResultTable.AcceptChanges();

                return figsWithNotes;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Edit Document Process Function
        /// </summary>
        /// <param name="Command">Command</param>
        private void EditDocument(string Command)
        {
            // Focus goes to the editor first so clipboard and undo commands act on it; an unknown
            // command does nothing.
            EditorControl.Focus();

            switch (Command)
            {
                case "Undo":
                    {
                        this.EditorControl.Undo();
                        break;
                    }
                case "Redo":
                    {
                        this.EditorControl.Redo();
                        break;
                    }
                case "Cut":
                    {
                        this.EditorControl.Cut();
                        break;
                    }
                case "Copy":
                    {
                        this.EditorControl.Copy();
                        break;
                    }
                case "Paste":
                    {
                        // Paste goes through HandlePasteOperation rather than the editor's own
                        // Paste.
                        HandlePasteOperation();
                        break;
                    }
                case "Delete":
                    {
                        this.EditorControl.Clear();
                        break;
                    }
                case "SelectAll":
                    {
                        SelectAll();
                        break;
                    }
                case "Find":
                    {
                        Find();
                        break;
                    }
                case "Replace":
                    {
                        Replace();
                        break;
                    }
                case "JumptoPage":
                    {
                        JumpToPage();
                        break;
                    }
            }
        }

        /// <summary>
        /// File Document Process Function
        /// </summary>
        /// <param name="Command">Command</param>
        private void FileDocuments(string Command)
        {
            ProgressForm pProgressForm;
            frmInsertBreak fBreak;

            switch (Command)
            {
                case "OpenFile":
                    {
                        OpenFile();
                        break;
                    }
                case "SaveText":
                    {
                        // Windows titled "Human Readable Output" or "ImportSourceDocument" always
                        // save through Save As.
                        if ((this.Text == "Human Readable Output") || (this.Text == "ImportSourceDocument"))
                            SaveFileAs();
                        else
                        {
                            // Other documents are saved by SaveData run inside a ProgressForm that
                            // shows the wait text.
                            pProgressForm = new ProgressForm(SaveData, String.Empty, "Saving Document", String.Empty, "Please wait...");
                            pProgressForm.RunProgressForm();
                        }
                        break;
                    }
                case "SaveFileAs":
                    {
                        SaveFileAs(); break;
                    }
                case "PageSetup":
                    {
                        PageSetup();
                        break;
                    }
                case "PrintPrev":
                    {
                        PreviewReport();
                        break;
                    }
                case "Print":
                    {
                        Print();
                        break;
                    }
                case "Exit":
                    {
                        Exit();
                        break;
                    }
                case "LandScape":
                    {
                        LandScape(true);
                        break;
                    }
                case "Portrait":
                    {
                        // Portrait reuses LandScape with false.
                        LandScape(false);
                        break;
                    }
                case "removeHeader":
                    {
                        DeleteHeader();
                        break;
                    }
                case "removeFooter":
                    {
                        DeleteFooter();
                        break;
                    }
                case "horizontalRuler":
                    {
                        ToggleRuler(RulerBarTop, stripMenuHorizontal);
                        break;
                    }
                case "verticalRuler":
                    {
                        ToggleRuler(RulerBarLeft, stripMenuVertical);
                        break;
                    }
                case "SectionBreak":
                    {
                        // The dialog gets the editor through tx and inserts the break itself; its
                        // result is not used.
                        fBreak = new frmInsertBreak();
                        fBreak.tx = EditorControl;
                        if (fBreak.ShowDialog() == DialogResult.OK) { }
                        break;
                    }
            }
        }

        #endregion

        #region Private Functions

        private void ToggleRuler(RulerBar ruler, ToolStripMenuItem strip)
        {
            // Ruler visibility and the menu check are each flipped, so they stay matched only if
            // they start matched.
            ruler.Visible = !ruler.Visible;
            strip.Checked = !strip.Checked;
        }

        private void DeleteFooter()
        {
            // The footer is removed from every section of the document, not only the current one.
            foreach (Section section in EditorControl.Sections)
                section.HeadersAndFooters.Remove(HeaderFooterType.Footer);
        }

        private void DeleteHeader()
        {
            foreach (Section section in EditorControl.Sections)
                section.HeadersAndFooters.Remove(HeaderFooterType.Header);
        }

        private bool LoadSettings()
        {
            var isLoaded = false;
            try
            {
                // Reports whether binding the editor with isFinalReport and curWk succeeded;
                // exceptions pass to the caller.
                isLoaded = BindTextControlData(isFinalReport, curWk);
                if (!isLoaded)
                {
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        private void OverwriteForChildLayout(bool isNotesColumn, Range Target, ActionAutoTag autoTagObject, DataTable dtDrag, LayoutDetails lytMaster)
        {
            bool temp = isNotesColumn;
            try
            {
                // Summing starts at the dragged table's first figure column: 2 without notes and
                // 3 with them, after LineItems, Tags and NotesNumber.
                int figStart = 2;
                if (temp)
                {
                    figStart = figStart + 1;
                }

                // The row-wise target range comes from the master layout's #PRIM# placeholder,
                // measured from Target on ws.
                Placeholder lstPHolder = GetPlaceHolder(lytMaster, "#PRIM#");
                Range subTarget = GetTableRangeOnlyRowWise(lstPHolder, Target, ws, lytMaster);

                // One sum per figure column, in column order, so entry i lines up with the i-th
                // cell of the row range.
                List<string> lstValue = FetchListFromDatatable(dtDrag, figStart);

                int i = 0;
                foreach (Range cell in subTarget.Cells)
                {
                    if (cell != null)
                    {
                        // Cells past the last sum are set to an empty string, so leftover values
                        // in the range are cleared.
                        if (lstValue.Count >= i + 1)
                        {
                            decimal value = 0;
                            // A sum that does not parse writes 0.
                            decimal.TryParse(lstValue[i], out value);
                            // The address is rebuilt from the cell's column and row, and the value
                            // is written through ws.
                            ws.Range[cell.Column.Chr().ToString() + cell.Row, Type.Missing].Value2 = value.ToString();
                        }
                        else
                        {
                            ws.Range[cell.Column.Chr().ToString() + cell.Row, Type.Missing].Value2 = "";
                        }
                        i++;
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        private void ConcatenateForChildLayout(bool isNotesColumn, Range Target, ActionAutoTag autoTagObject, DataTable dtDrag, LayoutDetails lytMaster)
        {
            bool temp = isNotesColumn;
            try
            {
                // Figures start at the same offsets as in OverwriteForChildLayout.
                int figStart = 2;
                if (temp)
                {
                    figStart = figStart + 1;
                }

                Placeholder lstPHolder = GetPlaceHolder(lytMaster, "#PRIM#");
                Range subTarget = GetTableRangeOnlyRowWise(lstPHolder, Target, ws, lytMaster);
                
                List<string> lstValue = FetchListFromDatatable(dtDrag, figStart);

                int i = 0;
                foreach (Range cell in subTarget.Cells)
                {
                    if (cell != null)
                    {
                        decimal value1 = 0;
                        // The current cell value is read first; an empty or non-numeric value
                        // counts as 0.
                        decimal.TryParse(Convert.ToString(ws.Range[cell.Column.Chr().ToString() + cell.Row, Type.Missing].Value2), out value1);

                        if (lstValue.Count >= i + 1)
                        {
                            decimal value2 = 0;
                            decimal.TryParse(lstValue[i], out value2);
                            // Adds the dragged sum to the existing value, e.g. cell 20 and sum 15
                            // give 35.
                            ws.Range[cell.Column.Chr().ToString() + cell.Row, Type.Missing].Value2 = (value1 + value2).ToString();
                        }
                        else
                        {
                            // Unlike the overwrite path, cells past the last sum are left
                            // untouched, and the loop stops.
                            break;
                        }
                        i++;
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        private List<string> FetchListFromDatatable(DataTable dt, int figStart)
        {
            List<string> objReturn = new List<string>();
            // Columns before figStart are skipped; if figStart is at or past the column count, the
            // list is empty.
            for (int i = figStart; i < dt.Columns.Count; i++)
            {
                decimal base1 = new decimal(0);
                decimal base2 = new decimal(0);
                foreach (DataRow dRow in dt.Rows)
                {
                    // TryParse sets base1 to 0 on failure, so blank or text cells add nothing,
                    // e.g. "10", "", "5" sum to 15.
                    decimal.TryParse(Convert.ToString(dRow[i]), out base1);
                    base2 = base2 + base1;
                }
                // With no rows, each figure column yields "0".
                objReturn.Add(base2.ToString());
            }
            return objReturn;
        }

        /// <summary>
        /// Check if User Label Is Locked
        /// </summary>
        private bool IsCompanyLabelLocked(Worksheet ws, Range Target, ActionAutoTag autoTagObject)
        {
            // Looks up the #PRMUSRLBL# placeholder cell that belongs to Target on the given sheet.
            Range companyReportingDate = autoTagObject.GetTargetPlaceholderForCell(ws, Target, "#PRMUSRLBL#");
            // Returns true only when that cell's Locked property equals true.
            if (companyReportingDate.Locked == true)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        #endregion
    }
    #endregion
}
