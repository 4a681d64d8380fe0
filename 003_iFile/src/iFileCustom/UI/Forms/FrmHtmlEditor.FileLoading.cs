/*
 * Loads a Word or Excel file into the form's TX Text Control editor and handles the editor's menu
 * and toolbar commands. OpenSelectedFileAndLoad picks a path by file extension. Word files are
 * copied to a temp file and loaded by stream type, and Excel files go through ActionAutoTag. Both
 * are then normalised by AssignParagraphHeight and related helpers, while
 * IncrementProgressForDocumentLoad moves the active progress form forward. Load errors show a
 * message and call ForcedFormClose. The remaining methods map string command keys to
 * EditorControl, its dialogs and its tables, and PageSetup and the load path keep IsDocumentDirty
 * in step with changes.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using iFile.iFileCore.Classes;
using iFile.iFileCore.UI.Forms;
using iFile.iFileCustom.Utility;
using iFile.iFileCustom.UI.UserControls;
using TXTextControl;

namespace iFile.iFileCustom.UI.Forms
{
    public partial class FrmHtmlEditor : BaseForm
    {
        #region New Methods
        /// <summary>
        /// Loads the file and sets flagLoadDocument to show whether a document was taken in. It
        /// then updates the dirty flags and, for imports, checks table counts to decide whether
        /// auto-tagging is offered. Convert.ToString turns a null argument into an empty string,
        /// which takes the no-file branch. Any uncaught exception ends in an error message and
        /// ForcedFormClose.
        /// </summary>
        public void OpenSelectedFileAndLoad(Object fileToLoad)
        {
            string currentFile = Convert.ToString(fileToLoad);
            // Declared outside the try so the finally block can release it whichever path is
            // taken.
            ActionAutoTag autotagobj = null;
            try
            {
                if (!string.IsNullOrEmpty(currentFile))
                {
                    // Lower-casing makes the match case-insensitive, so "Report.DOCX" takes the
                    // .docx branch.
                    var extenstion = Path.GetExtension(currentFile).ToLower();
                    switch (extenstion)
                    {

                        case ".doc":
                            {
                                flagLoadDocument = true;
                                FileInfo file = new FileInfo(currentFile);
                                // GetTempFileName creates an empty .tmp file and returns its path.
                                // The copy target reuses its folder and base name with the
                                // source's extension, so tmp1A2B.tmp becomes tmp1A2B.doc, and the
                                // editor reads a copy rather than the user's file.
                                string sourceFileName = Path.GetTempFileName();
                                FileInfo original = new FileInfo(sourceFileName);
                                string destFileName = original.DirectoryName + "\\" + Path.GetFileNameWithoutExtension(original.Name) + file.Extension;
                                // Each call moves the progress bar a fifteenth of the way from its
                                // current value towards 100, once before and once after the copy.
                                IncrementProgressForDocumentLoad(15);
                                // File.Copy without the overwrite flag throws if the target
                                // already exists. An IOException here, such as the source being
                                // held by another process, is handled by the outer catch.
                                File.Copy(currentFile, destFileName);
                                IncrementProgressForDocumentLoad(15);
                                EditorControl.Load(destFileName, TXTextControl.StreamType.MSWord);
                                // Empty text after loading is treated as an unreadable document:
                                // the user is told, and the form closes without running the
                                // clean-up steps.
                                if (EditorControl.Text == string.Empty)
                                {
                                    MsgBox.Show(MessageResource.BP02_03_EM11, MessageBoxIcon.Error);
                                    ForcedFormClose();
                                    return;
                                }
                                else
                                {
                                    // Post-load normalisation. AssignParagraphHeight also resets
                                    // the caret and clears the undo history, and the caret is
                                    // moved to the start again once the page steps are done.
                                    AssignParagraphHeight();
                                    SearchPageBreak();
                                    RemoveBlankPages();
                                    EditorControl.Selection.Start = 0;
                                }
                            }
                            break;
                        // Same steps as the .doc branch, except that the copy is loaded with the
                        // WordprocessingML stream type.
                        case ".docx":
                            {
                                flagLoadDocument = true;
                                FileInfo file = new FileInfo(currentFile);

                                string sourceFileName = Path.GetTempFileName();
                                FileInfo original = new FileInfo(sourceFileName);
                                string destFileName = original.DirectoryName + "\\" + Path.GetFileNameWithoutExtension(original.Name) + file.Extension;
                                IncrementProgressForDocumentLoad(15);
                                File.Copy(currentFile, destFileName);
                                IncrementProgressForDocumentLoad(15);
                                EditorControl.Load(destFileName, TXTextControl.StreamType.WordprocessingML);
                                if (EditorControl.Text == string.Empty)
                                {
                                    MsgBox.Show(MessageResource.BP02_03_EM11, MessageBoxIcon.Error);
                                    ForcedFormClose();
                                    return;
                                }
                                else
                                {
                                    AssignParagraphHeight();
                                    SearchPageBreak();
                                    RemoveBlankPages();
                                    EditorControl.Selection.Start = 0;
                                }
                            }
                            break;
                        // Excel files are not copied. ActionAutoTag loads the workbook straight
                        // into EditorControl and returns false when it cannot.
                        case ".xls":
                            {
                                try
                                {
                                    flagLoadDocument = true;
                                    autotagobj = new ActionAutoTag();
                                    // Progress advances a tenth of the remaining range before and
                                    // after the workbook is loaded.
                                    IncrementProgressForDocumentLoad(10);

                                    if (!autotagobj.OpenAndLoadExcelFile(currentFile, EditorControl))
                                    {
                                        MsgBox.Show(MessageResource.BP02_03_EM08, MessageBoxIcon.Error);
                                        ForcedFormClose();
                                        return;
                                    }
                                    IncrementProgressForDocumentLoad(10);
                                    // Tables are fitted to the window before paragraph spacing is
                                    // reset. The page-break search used for Word files is not run
                                    // here.
                                    AutofitToWindow(EditorControl);
                                    AssignParagraphHeight();
                                    RemoveBlankPages();
                                    EditorControl.Selection.Start = 0;
                                    autotagobj = null;
                                }
                                catch
                                {

                                    // Any exception while loading the workbook shows the Excel
                                    // error and closes the form. With no return, control still
                                    // continues to the dirty-flag and import checks below.
                                    MsgBox.Show(MessageResource.BP02_03_EM08, MessageBoxIcon.Error);
                                    ForcedFormClose();
                                }
                            }
                            break;
                        // Identical to the .xls branch; handling of the workbook format is left to
                        // ActionAutoTag.
                        case ".xlsx":
                            {
                                try
                                {
                                    flagLoadDocument = true;
                                    autotagobj = new ActionAutoTag();
                                    IncrementProgressForDocumentLoad(10);

                                    if (!autotagobj.OpenAndLoadExcelFile(currentFile, EditorControl))
                                    {
                                        MsgBox.Show(MessageResource.BP02_03_EM08, MessageBoxIcon.Error);
                                        ForcedFormClose();
                                        return;
                                    }
                                    IncrementProgressForDocumentLoad(10);
                                    AutofitToWindow(EditorControl);
                                    AssignParagraphHeight();
                                    RemoveBlankPages();
                                    EditorControl.Selection.Start = 0;
                                    autotagobj = null;
                                }
                                catch
                                {

                                    MsgBox.Show(MessageResource.BP02_03_EM08, MessageBoxIcon.Error);
                                    ForcedFormClose();
                                }
                            }
                            break;
                        // An unsupported extension only shows a message and clears
                        // flagLoadDocument; the form stays open.
                        default:
                            MsgBox.Show(MessageResource.GEN_15, MessageBoxIcon.Error);
                            flagLoadDocument = false;
                            break;
                    }
                    // Imported documents start clean, with both flags cleared. Any other load,
                    // including the unsupported-extension case, marks the document dirty.
                    if (isImportDocuments)
                    {
                        IsDocumentDirty = false;
                        IsDocumentChanged = false;
                    }
                    else
                        IsDocumentDirty = true;

                }
                else
                {
                    // A null or empty path loads nothing; for imports, the code below may still
                    // open the notes preview.
                    flagLoadDocument = false;
                }

                // Both table checks read the same setting. If it is missing or not an integer,
                // TryParse fails and neither the warning nor EnableAutotaging runs.
                if (isImportDocuments)
                {
                    int minimumImportDocumntTableCount;
                    if (int.TryParse(ConfigurationManager.AppSettings["MinimumImportDocumntTableCount"], out minimumImportDocumntTableCount))
                    {
                        // Warns only when the editor has text and fewer tables than the minimum.
                        // With a minimum of 2, a document with one table shows the message and
                        // hides the AutoTag button.
                        if (EditorControl == null || string.IsNullOrEmpty(EditorControl.Text) || EditorControl.Tables.Count >= minimumImportDocumntTableCount)
                        { }
                        else
                        {
                            MsgBox.Show(MessageResource.BP02_03_EM05, MessageBoxIcon.Error);
                            buttonAutoTag.Visible = false;
                        }
                    }

                    int minimumImportDocTableCount;
                    if (int.TryParse(ConfigurationManager.AppSettings["MinimumImportDocumntTableCount"], out minimumImportDocTableCount))
                    {
                        // The opposite case: with text and at least the minimum number of tables,
                        // such as 3 tables against a minimum of 2, auto-tagging is enabled. An
                        // empty editor triggers neither branch.
                        if (EditorControl == null || string.IsNullOrEmpty(EditorControl.Text) || EditorControl.Tables.Count < minimumImportDocTableCount)
                        { }
                        else
                        {
                            EnableAutotaging();
                        }
                    }

                    // When an import has no file, the first control of the workbook's actions pane
                    // is inspected. If its panel has a Tag and its nested first child is a
                    // NotesPreview, that command is run on the toolbox.
                    if (string.IsNullOrEmpty(currentFile))
                    {
                        // Any failure while walking the nested Controls collections, such as an
                        // empty collection, is swallowed, so it cannot close the form.
                        try
                        {
                            StandardToolBox taskpane = CommonData._WORKBOOK.ActionsPane.Controls[0] as StandardToolBox;
                            if (taskpane != null && taskpane.PanelContainer.Tag != null)
                            {
                                if (taskpane.Controls[0] != null && taskpane.Controls[0].Controls[0].Controls.Count > 0 && (taskpane.Controls[0].Controls[0].Controls[0]).GetType() == typeof(NotesPreview))
                                {
                                    taskpane.ExecuteCommand(nameof(NotesPreview));
                                }
                            }
                        }
                        catch { }
                    }
                }


            }
            catch (Exception ex)
            {
                // Recognises a file held by another process by the start of the exception message.
                // This matches the English text of the IOException .NET raises in that case; other
                // message texts fall through to the general error.
                if (ex.Message.StartsWith("The process"))
                {
                    MsgBox.Show(string.Format("File '{0}' is already open. Please close the document before opening it in {1}.", currentFile, ConfigurationManager.AppSettings["AppName"]), MessageBoxIcon.Error);
                }
                else
                {
                    MsgBox.Show(MessageResource.BP02_03_EM11, MessageBoxIcon.Error);
                }
                // Every exception that reaches here closes the form after its message.
                ForcedFormClose();
            }
            finally
            {
                // Drops the ActionAutoTag reference on every exit path, including the early
                // returns inside the branches.
                autotagobj = null;
            }


        }

        /// <summary>
        /// Overwrites the form caption with a fixed marker value, then closes the form. It is
        /// called from the load error paths of OpenSelectedFileAndLoad.
        /// </summary>
        private void ForcedFormClose()
        {
            this.Text = "forcedClose";
            this.Close();
        }

        /// <summary>
        /// Sets every paragraph's line spacing to 100 and reports load progress as the loop passes
        /// growing thresholds. Does nothing when the editor is null or has no text.
        /// </summary>
        private void AssignParagraphHeight()
        {
            if (EditorControl != null && !string.IsNullOrEmpty(EditorControl.Text))
            {
                var paras = EditorControl.Paragraphs;
                // The threshold doubles each time it is reached, so with 100 paragraphs progress
                // is reported at paragraphs 20, 40 and 80. With fewer than five paragraphs the
                // threshold is 0, which cnt (starting at 1) never equals, so no progress is
                // reported.
                int progUpdtCnt = paras.Count / 5;
                int cnt = 1;
                foreach (Paragraph item in paras)
                {
                    if (progUpdtCnt == cnt)
                    {
                        progUpdtCnt = progUpdtCnt + progUpdtCnt;
                        // Each report advances the bar by a quarter of what remains to 100.
                        IncrementProgressForDocumentLoad(4);
                    }

                    item.Format.LineSpacing = 100;
                    cnt = cnt + 1;
                }
                // Returns the caret to the start, then clears the undo history so the spacing
                // change cannot be undone like a user edit.
                InputPosition ip = new InputPosition(0);
                EditorControl.InputPosition = ip;
                EditorControl.ClearUndo();
                ip = null;
                paras = null;
            }
        }

        /// <summary>
        /// Advances the active progress form by 1/noOfProcessCount of the distance still left to
        /// 100. Repeated calls therefore move closer to 100 in shrinking steps.
        /// </summary>
        private void IncrementProgressForDocumentLoad(int noOfProcessCount)
        {
            // Any exception from finding the progress form or reporting to it is ignored, so the
            // progress display never interrupts loading.
            try
            {
                ProgressForm pbar = ProgressForm.ActiveInstance();

                // For example, at 40 percent with noOfProcessCount 15: (100 - 40) / 15 = 4, so 44
                // is reported.
                double partOf100 = (100 - pbar._bgWorker.GetExactPercentage()) / noOfProcessCount;

                partOf100 = pbar._bgWorker.GetExactPercentage() + partOf100;

                pbar._bgWorker.ReportProgress(partOf100);

            }
            catch { }
        }

        #endregion
        /// <summary>
        /// Shows the section format dialog for section 0. When the document is still clean, it is
        /// marked dirty only if some section's landscape flag changed.
        /// </summary>
        private void PageSetup()
        {
            if (!IsDocumentDirty)
            {
                // Snapshot of each section's orientation before the dialog, compared by position
                // with the list taken afterwards.
                List<bool> section = new List<bool>();

                foreach (Section sec in this.EditorControl.Sections)
                {
                    section.Add(sec.Format.Landscape);
                }
                // The dialog result is not used. A changed orientation is detected by the
                // comparison whichever button closed the dialog, and changes to other section
                // settings do not mark the document dirty.
                if (this.EditorControl.SectionFormatDialog(0) == DialogResult.OK) { }
                List<bool> newsection = new List<bool>();
                foreach (Section sec in this.EditorControl.Sections)
                {
                    newsection.Add(sec.Format.Landscape);

                }
                // SequenceEqual also returns false if the number of sections differs between the
                // two snapshots.
                var chg = Enumerable.SequenceEqual(section, newsection);
                if (!chg)
                    IsDocumentDirty = true;
            }
            else
            {
                // The document is already dirty, so no comparison is made.
                if (this.EditorControl.SectionFormatDialog(0) == DialogResult.OK) { }
            }
        }

        /// <summary>
        /// Print Document
        /// </summary>
        private void Print()
        {
            // Prints the document, passing an empty string as the document name.
            this.EditorControl.Print(string.Empty);
        }

        /// <summary>
        /// Print Preview Document
        /// </summary>
        private void PreviewReport()
        {
            // The form's caption is passed to the print preview.
            this.EditorControl.PrintPreview(this.Text);
        }

        /// <summary>
        /// Exit from this form
        /// </summary>
        private void Exit()
        {
            this.Close();
        }

        /// <summary>
        /// Undo operation in Editable documentPane
        /// </summary>
        private void Undo()
        {
            this.EditorControl.Undo();
        }

        /// <summary>
        /// Redo Operation in Editable Documentpane
        /// </summary>
        private void Redo()
        {
            this.EditorControl.Redo();
        }

        /// <summary>
        /// Cut operation in Editable Documentpane
        /// </summary>
        private void Cut()
        {
            this.EditorControl.Cut();
        }

        /// <summary>
        /// Copy operation in Editable Documentpane
        /// </summary>
        private void Copy()
        {
            this.EditorControl.Copy();
        }

        /// <summary>
        /// Paste operation in Editable Documentpane
        /// </summary>
        private void Paste()
        {
            this.EditorControl.Paste();
        }

        /// <summary>
        /// Delete operation in Editable Documentpane
        /// </summary>
        private void Delete()
        {
            this.EditorControl.Clear();
        }

        /// <summary>
        /// Select all the content in Editable Documentpane
        /// </summary>
        private void SelectAll()
        {
            this.EditorControl.SelectAll();
        }

        /// <summary>
        /// Find operation in Editable Documentpane
        /// </summary>
        private void Find()
        {
            // The modal dialog receives this form, and focus is returned to the form once the
            // dialog closes.
            FrmFindBox find = new FrmFindBox(this);
            find.ShowDialog();
            this.Focus();
        }

        /// <summary>
        /// Replace Operation in Editable Documentpane
        /// </summary>
        private void Replace()
        {
            // Same pattern as Find: modal dialog, then focus back to this form.
            FrmReplace replace = new FrmReplace(this);
            replace.ShowDialog();
            this.Focus();
        }

        /// <summary>
        /// Only "FormatBr" is handled. It flips the formatting panel's visibility and the menu
        /// check mark together so they stay in step; other values do nothing.
        /// </summary>
        private void ShowHideBars(string BarInfo)
        {
            switch (BarInfo)
            {
                case "FormatBr":
                    if (StripMenuFormat.Checked)
                    {
                        this.tableLayoutPanel1.Visible = false;
                        StripMenuFormat.Checked = false;
                    }
                    else
                    {
                        this.tableLayoutPanel1.Visible = true;
                        StripMenuFormat.Checked = true;
                    }
                    break;
            }
        }

        /// <summary>
        /// Only the four listed strings change the zoom; any other value leaves the current factor
        /// unchanged.
        /// </summary>
        private void SetZoomFactor(string Zoom)
        {
            switch (Zoom)
            {
                case "25%":
                    this.EditorControl.ZoomFactor = 25;
                    break;
                case "50%":
                    this.EditorControl.ZoomFactor = 50;
                    break;
                case "75%":
                    this.EditorControl.ZoomFactor = 75;
                    break;
                case "100%":
                    this.EditorControl.ZoomFactor = 100;
                    break;
            }
        }
        /// <summary>
        /// Maps a command key to an editor dialog, a colour change or an indent change; unknown
        /// keys are ignored.
        /// </summary>
        private void DocumentFormatting(string FormatCommand)
        {
            ColorDialog objColorDlg = null;
            switch (FormatCommand)
            {
                case "FontDlg":
                    EditorControl.FontDialog();
                    break;
                case "Para":
                    EditorControl.ParagraphFormatDialog();
                    break;
                case "BulNum":
                    EditorControl.ListFormatDialog();
                    break;
                case "TextColor":
                    // The colour is applied only when the dialog is confirmed with OK.
                    objColorDlg = new ColorDialog();
                    if (objColorDlg.ShowDialog() == DialogResult.OK)
                        EditorControl.Selection.ForeColor = objColorDlg.Color;
                    break;
                // Background colour of the selected text, not of the whole document.
                case "TextBgColor":
                    objColorDlg = new ColorDialog();
                    if (objColorDlg.ShowDialog() == DialogResult.OK)
                        EditorControl.Selection.TextBackColor = objColorDlg.Color;
                    break;
                // Sets the control's own BackColor rather than formatting any text.
                case "DocumentBg":
                    objColorDlg = new ColorDialog();
                    if (objColorDlg.ShowDialog() == DialogResult.OK)
                        EditorControl.BackColor = objColorDlg.Color;
                    break;
                case "IncIndent":
                    EditorControl.Selection.IncreaseIndent();
                    break;
                case "DecIndent":
                    EditorControl.Selection.DecreaseIndent();
                    break;
            }
        }
        /// <summary>
        /// Dispatches table command keys against the table at the input position. Most cases are
        /// skipped by a null check when no table is found there.
        /// </summary>
        private void TableFormatting(string TableCommand)
        {
            TXTextControl.Table objSelectedTable = null;
            switch (TableCommand)
            {
                case "InsTable":
                    FrmInsertTable objInsertTable = new FrmInsertTable(EditorControl);
                    objInsertTable.ShowDialog();
                    break;
                case "ColumnLeft":
                    // The caret is saved before GetSelectedCells so it can be restored when no
                    // cells are returned.
                    int _cursor = EditorControl.Selection.Start;

                    objSelectedTable = EditorControl.Tables.GetItem();
                    if (objSelectedTable != null)
                    {
                        List<TXTextControl.TableCell> cells = GetSelectedCells(objSelectedTable);
                        if (cells.Count > 0)
                        {
                            // Selecting the first returned cell and collapsing the selection puts
                            // the caret in that cell, so the new column is placed next to it. The
                            // add runs only if a column is found at that position.
                            cells[0].Select();
                            EditorControl.Selection.Length = 0;
                            if (objSelectedTable.Columns.GetItem() != null)
                            {
                                objSelectedTable.Columns.Add(TXTextControl.TableAddPosition.Before);
                            }
                        }
                        else
                        {
                            // No cells returned: restore the saved caret and insert next to the
                            // column at that position.
                            EditorControl.Selection.Start = _cursor;
                            objSelectedTable.Columns.Add(TXTextControl.TableAddPosition.Before);
                        }
                    }
                    break;
                // Same flow as ColumnLeft, but the column is inserted after the current one.
                case "ColRight":
                    int _cursor2 = EditorControl.Selection.Start;
                    objSelectedTable = EditorControl.Tables.GetItem();
                    if (objSelectedTable != null)
                    {
                        List<TXTextControl.TableCell> cells = GetSelectedCells(objSelectedTable);
                        if (cells.Count > 0)
                        {
                            cells[0].Select();
                            EditorControl.Selection.Length = 0;
                            if (objSelectedTable.Columns.GetItem() != null)
                            {
                                objSelectedTable.Columns.Add(TXTextControl.TableAddPosition.After);
                            }
                        }
                        else
                        {
                            EditorControl.Selection.Start = _cursor2;
                            objSelectedTable.Columns.Add(TXTextControl.TableAddPosition.After);
                        }
                    }
                    break;
                // Same pattern for rows, adding one row above the current row.
                case "RowAbove":
                    int _cursor3 = EditorControl.Selection.Start;
                    objSelectedTable = EditorControl.Tables.GetItem();
                    if (objSelectedTable != null)
                    {
                        List<TXTextControl.TableCell> cells = GetSelectedCells(objSelectedTable);
                        if (cells.Count > 0)
                        {
                            cells[0].Select();
                            EditorControl.Selection.Length = 0;
                            if (objSelectedTable.Rows.GetItem() != null)
                            {
                                objSelectedTable.Rows.Add(TXTextControl.TableAddPosition.Before, 1);
                            }
                        }
                        else
                        {
                            EditorControl.Selection.Start = _cursor3;
                            objSelectedTable.Rows.Add(TXTextControl.TableAddPosition.Before, 1);
                        }
                    }
                    break;
                // Adds one row below the current row, by the same steps.
                case "RowBelow":
                    int _cursor4 = EditorControl.Selection.Start;
                    objSelectedTable = EditorControl.Tables.GetItem();
                    if (objSelectedTable != null)
                    {
                        List<TXTextControl.TableCell> cells = GetSelectedCells(objSelectedTable);
                        if (cells.Count > 0)
                        {
                            cells[0].Select();
                            EditorControl.Selection.Length = 0;
                            if (objSelectedTable.Rows.GetItem() != null)
                            {
                                objSelectedTable.Rows.Add(TXTextControl.TableAddPosition.After, 1);
                            }
                        }
                        else
                        {
                            EditorControl.Selection.Start = _cursor4;
                            objSelectedTable.Rows.Add(TXTextControl.TableAddPosition.After, 1);
                        }
                    }
                    break;
                case "DelTable":
                    // Removes the table at the input position.
                    EditorControl.Tables.Remove();
                    break;
                case "AutoFitTable":
                    // Passes the whole editor to AutofitToWindow, unlike AutoFitSingleTable, which
                    // passes one table.
                    AutofitToWindow(EditorControl);
                    break; 
                case "AutoFitSingleTable":
                    int loc = (EditorControl.Selection.Start);
                    objSelectedTable = EditorControl.Tables.GetItem();
                    if (objSelectedTable != null)
                    {
                        // When CheckTableForMergedCells returns true, the table is left unchanged.
                        bool hascellssplit = CheckTableForMergedCells(objSelectedTable);
                        if (!hascellssplit)
                        {
                            AutofitToWindow(objSelectedTable);
                        }
                    }
                    break;
                case "DeleteCol":
                    objSelectedTable = EditorControl.Tables.GetItem();
                    if (objSelectedTable != null)
                    {
                        objSelectedTable.Columns.Remove();
                    }
                    break;
                case "DelRow":
                    objSelectedTable = EditorControl.Tables.GetItem();
                    if (objSelectedTable != null)
                    {
                        objSelectedTable.Rows.Remove();
                    }
                    break;
                case "MergeCells":
                    // If GetItem yields null, the resulting exception is swallowed here along with
                    // any from MergeCells, so the command silently does nothing.
                    try
                    {
                        EditorControl.Tables.GetItem().MergeCells();
                    }
                    catch
                    {
                    }
                    break;
                case "SplitCells":
                    // Same guarded call as MergeCells, splitting the selected cells instead.
                    try
                    {
                        EditorControl.Tables.GetItem().SplitCells();
                    }
                    catch
                    {
                    }
                    break;
                case "TableProp":
                    // Any exception from the table format dialog is ignored.
                    try
                    {
                        EditorControl.TableFormatDialog();
                    }
                    catch
                    {
                    }
                    break;
                case "AutoTag":
                    // Exceptions from RunAutoTaggingAlgorithm are swallowed, so a failed auto-tag
                    // leaves the form open without a message.
                    try
                    {
                        RunAutoTaggingAlgorithm();
                    }
                    catch
                    {
                    }
                    break;
            }
        }


    }
}
