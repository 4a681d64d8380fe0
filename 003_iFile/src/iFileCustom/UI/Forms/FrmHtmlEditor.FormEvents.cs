/*
 * Runs the closing, mouse, keyboard and table-selection logic of a rich-text editor form built on
 * a TX Text Control editor that sits beside an Excel workbook. When the form closes, the window
 * caption and the dirty flags decide which save prompt appears, and the answer either saves
 * through FileDocuments, cancels the close or discards the changes. Unless the dialog stops the
 * close, the workbook's action pane toolbox or note preview is then restored and the workbook is
 * told about a sheet change. While editing, mouse and key handlers switch the edit mode, show or
 * hide the table context menu items and map Ctrl shortcuts. The table helpers share the 1-based
 * cell positions of the editor. They extend a selection to whole rows, find the bounds of a row
 * and rewrite a single selected cell so its tabs and line breaks become spaces.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;
using TidyNet;
using TXTextControl;
using iFile.iFileCore.Classes;
using iFile.iFileCustom.UI.UserControls;
using iFile.iFileCustom.Utility;
using TableCell = TXTextControl.TableCell;

namespace iFile.iFileCustom.UI.Forms
{
    public partial class FrmHtmlEditor : BaseForm
    {
        #region EVENTS

        #region EVENTS TRIGGERED OUT OF FORM

        /// <summary>
        /// Form_Closing Event of Since BP03_04 control
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FrmHtmlEditor_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Any exception is logged and shown but does not set e.Cancel, so the form still
            // closes after an error.
            try
            {
                DialogResult getDialogRes;
                // A caption of "forcedClose" skips every save prompt and only restores the
                // toolbox.
                if (this.Text != "forcedClose")
                {
                    try
                    {
                        // While formDisposing is set, no prompt is shown and
                        // RestoreStandardToolBox is skipped, but the sheet change notification
                        // below still runs.
                        if (!formDisposing)
                        {
                            // The caption picks one of three prompt branches: "Human Readable
                            // Output", "Note Textblock" or "Footnote", and every other caption.
                            if (this.Text == "Human Readable Output")
                            {
                                // Every path inside this dirty branch returns. For this caption,
                                // the toolbox restore, the sheet change and the dirty reset below
                                // therefore run only when the document was clean.
                                if (IsDocumentDirty)
                                {
                                    if (isNewTextWindow)
                                    {
                                        // isNewTextWindow is cleared once the first prompt has
                                        // been shown, so a later close of the same window uses the
                                        // other messages.
                                        getDialogRes = iFile.iFileCustom.Utility.MsgBox.Show(MessageResource.BP04_01_EM01, MessageBoxIcon.Question);
                                        isNewTextWindow = false;
                                    }
                                    else
                                    {
                                        // The form's Name, not its caption, chooses between the
                                        // two message resources here.
                                        if (this.Name == "frmReviewCopy")
                                            getDialogRes = iFile.iFileCustom.Utility.MsgBox.Show(MessageResource.BP04_01_EM05, MessageBoxIcon.None);
                                        else
                                            getDialogRes = iFile.iFileCustom.Utility.MsgBox.Show(MessageResource.BP04_01_EM03, MessageBoxIcon.None);
                                    }
                                    // Yes saves, Cancel aborts the close, and No falls through to
                                    // the return without saving.
                                    if (getDialogRes == DialogResult.Yes)
                                    {
                                        // Text that is empty or only a single "\r\n" counts as
                                        // empty. An error is shown, the close is cancelled and
                                        // isClosingCancelled records that for other code.
                                        if (EditorControl.Text == "" || EditorControl.Text.Equals("\r\n"))
                                        {
                                            iFile.iFileCustom.Utility.MsgBox.Show(MessageResource.BP03_04_EM01, MessageBoxIcon.Error);
                                            e.Cancel = true;
                                            isClosingCancelled = true;
                                            return;
                                        }
                                        // Only this branch saves with "SaveFileAs" no matter the
                                        // import or final report flags.
                                        FileDocuments("SaveFileAs");
                                    }
                                    else if (getDialogRes == DialogResult.Cancel)
                                    {
                                        e.Cancel = true;
                                        isClosingCancelled = true;
                                        return;
                                    }
                                    return;
                                }
                            }
                            else if (this.Text == "Note Textblock" || this.Text == "Footnote")
                            {
                                if (IsDocumentDirty)
                                {
                                    // The zoom factor is kept before the prompt. It is stored
                                    // again after the sheet change for these two captions.
                                    storedZoomFactor = EditorControl.ZoomFactor;
                                    if (isNewTextWindow)
                                    {
                                        // A new window gets a different message, shown with a
                                        // question icon.
                                        getDialogRes = iFile.iFileCustom.Utility.MsgBox.Show(MessageResource.BP04_01_EM04, MessageBoxIcon.Question);
                                        isNewTextWindow = false;
                                    }
                                    else
                                    {
                                        if (this.Text == "Note Textblock")
                                            getDialogRes = iFile.iFileCustom.Utility.MsgBox.Show(MessageResource.BP03_05_EM09, MessageBoxIcon.None);
                                        else
                                            getDialogRes = iFile.iFileCustom.Utility.MsgBox.Show(MessageResource.BP03_04_EM04, MessageBoxIcon.None);
                                    }
                                    if (getDialogRes == DialogResult.Yes)
                                    {
                                        // Trim is used here, so text that is only whitespace
                                        // counts as empty. The other two branches test
                                        // differently.
                                        if (EditorControl.Text.Trim() == "")
                                        {
                                            iFile.iFileCustom.Utility.MsgBox.Show(MessageResource.BP03_04_EM01, MessageBoxIcon.Error);
                                            e.Cancel = true;
                                            isClosingCancelled = true;
                                            return;
                                        }
                                        // Import and final report mode both save with
                                        // "SaveFileAs". Otherwise the text is saved with
                                        // "SaveText".
                                        if (isImportDocuments)
                                        {
                                            FileDocuments("SaveFileAs");
                                        }
                                        else if (isFinalReport)
                                        {
                                            FileDocuments("SaveFileAs");
                                        }
                                        else
                                        {
                                            FileDocuments("SaveText");
                                        }
                                    }
                                    else if (getDialogRes == DialogResult.Cancel)
                                    {
                                        e.Cancel = true;
                                        isClosingCancelled = true;
                                        return;
                                    }
                                    else if (getDialogRes == DialogResult.No)
                                        isClosingCancelled = false;
                                }
                            }
                            else
                            {
                                // Unlike the note branches, IsDocumentChanged also triggers the
                                // prompt here.
                                if (IsDocumentDirty || IsDocumentChanged)
                                {
                                    storedZoomFactor = EditorControl.ZoomFactor;
                                    if (isNewTextWindow)
                                    {
                                        getDialogRes = iFile.iFileCustom.Utility.MsgBox.Show(MessageResource.BP04_01_EM04, MessageBoxIcon.Question);
                                        isNewTextWindow = false;
                                    }
                                    else
                                    {
                                        getDialogRes = iFile.iFileCustom.Utility.MsgBox.Show(MessageResource.BP02_03_EM09, MessageBoxIcon.None);
                                    }
                                    if (getDialogRes == DialogResult.Yes)
                                    {
                                        // This is an exact empty-string test, so text that is only
                                        // "\r\n" is saved rather than rejected.
                                        if (EditorControl.Text == "")
                                        {
                                            iFile.iFileCustom.Utility.MsgBox.Show(MessageResource.BP03_04_EM01, MessageBoxIcon.Error);
                                            e.Cancel = true;
                                            isClosingCancelled = true;
                                            return;
                                        }
                                        if (isImportDocuments)
                                        {
                                            FileDocuments("SaveFileAs");
                                        }
                                        else if (isFinalReport)
                                        {
                                            FileDocuments("SaveFileAs");
                                        }
                                        else
                                        {
                                            FileDocuments("SaveText");
                                        }
                                    }
                                    else if (getDialogRes == DialogResult.Cancel)
                                    {
                                        e.Cancel = true;
                                        isClosingCancelled = true;
                                        return;
                                    }
                                }
                            }
                            // Reached when no prompt returned early, which covers clean documents
                            // and the No or Yes paths of the note and default branches.
                            RestoreStandardToolBox();
                        }
                        // Runs even while formDisposing is set. It passes the worksheet that
                        // MouseDown captured in import mode, which may still be unset if no such
                        // click happened.
                        CommonData._WORKBOOK.App_SheetChange(ws);
                        if (this.Text == "Note Textblock" || this.Text == "Footnote")
                        {
                            storedZoomFactor = EditorControl.ZoomFactor;
                        }
                    }
                    catch
                    {
                        // Any failure in the prompt or save path is swallowed here, and the
                        // toolbox is restored anyway.
                        RestoreStandardToolBox();
                    }
                }
                else
                {
                    RestoreStandardToolBox();
                }
                // Cleared on every path that reaches this line, so a second FormClosing on the
                // same form does not prompt again.
                IsDocumentDirty = false;
            }
            catch (Exception oException)
            {
                iFile.iFileCustom.Utility.ApplicationLog.WriteLog(oException);
                iFile.iFileCustom.Utility.MsgBox.Show(MessageResource.GEN_02, oException);
            }
        }
        /// <summary>
        /// Restore standard tool box  
        /// </summary>
        public void RestoreStandardToolBox()
        {
            // The attach/detach button is compared case-insensitively against both the literal
            // "Detach" and its label in the tool language.
            string bpLabel = iFile.iFileCore.Classes.LngLbl.Get("Detach", iFile.iFileCore.Classes.CommonData._ToolLanguage);
            if (btnAttachDetach.Text.ToLower().Equals("Detach".ToLower()) || btnAttachDetach.Text.ToLower().Equals(bpLabel.ToLower()))
            {
                // The first action pane control is taken as the StandardToolBox. The as-cast
                // yields null for any other control, and then nothing happens.
                if (CommonData._WORKBOOK.ActionsPane.Controls.Count > 0)
                {
                    StandardToolBox oStandardToolBox = CommonData._WORKBOOK.ActionsPane.Controls[0] as UserControls.StandardToolBox;
                    if (oStandardToolBox != null && oStandardToolBox.PanelContainer.Tag != null)
                    {
                        // isFrmClosing is set before the command stored in the panel container's
                        // Tag is executed again. The Tag is converted to a string.
                        isFrmClosing = true;
                        oStandardToolBox.ExecuteCommand(Convert.ToString(oStandardToolBox.PanelContainer.Tag));
                    }
                }
            }
            else
            {
                // When the button shows any other text, the note preview is refreshed instead,
                // again with isFrmClosing set first.
                isFrmClosing = true;
                NotesPreview.GetNotePreview();
            }
        }

        #endregion

        #region EVENTS BETWEEN THE FORM

        /// <summary>
        /// Editor_Control MouseDown event of Since BP03_01 control
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void EditorControl_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                // While formatPressed is true, the whole handler does nothing, including the menu
                // updates.
                if (!formatPressed)
                {
                    // Each click that is not a format action puts the editor into read-and-select
                    // mode.
                    EditorControl.EditMode = EditMode.ReadAndSelect;
                    if (isImportDocuments)
                    {
                        // The active sheet is captured here for FormClosing's App_SheetChange
                        // call.
                        ws = iFile.iFileCore.Classes.CommonData._WORKBOOK.ActiveSheet as Microsoft.Office.Interop.Excel.Worksheet;
                        isDragDropEventFired = false;
                        // Only a non-empty selection is handed to DragItem. If reading the
                        // selection text throws, an empty string is dragged instead.
                        if (EditorControl.Selection.Length > 0)
                        {
                            string dragText=string.Empty;
                            try
                            {
                                dragText = EditorControl.Selection.Text;
                            }
                            catch
                            {
                                dragText = string.Empty;
                            }
                            DragItem(dragText);
                        }
                    }
                    // Table.GetItem returns the table at the input position. The nine
                    // table-related context menu items are shown only when the click lands inside
                    // a table.
                    if (EditorControl.Tables.GetItem() != null)
                    {
                        mergeCellsToolStripMenuItem.Visible = true;
                        splitCellsToolStripMenuItem.Visible = true;
                        ContextMenuTablePropties.Visible = true;
                        ContextMenuDeleteTable.Visible = true;
                        columnToTheLeftToolStripMenuItem.Visible = true;
                        columnToTheLeftToolStripMenuItem1.Visible = true;
                        rowsAboveToolStripMenuItem.Visible = true;
                        rowsBelowToolStripMenuItem.Visible = true;
                        ContextAutoFit.Visible = true;
                    }
                    else
                    {
                        mergeCellsToolStripMenuItem.Visible = false;
                        splitCellsToolStripMenuItem.Visible = false;
                        ContextMenuTablePropties.Visible = false;
                        ContextMenuDeleteTable.Visible = false;
                        columnToTheLeftToolStripMenuItem.Visible = false;
                        columnToTheLeftToolStripMenuItem1.Visible = false;
                        rowsAboveToolStripMenuItem.Visible = false;
                        rowsBelowToolStripMenuItem.Visible = false;
                        ContextAutoFit.Visible = false;
                    }
                    if (isImportDocuments)
                    {
                        // With false, CellSelectMode only records the text of the current cell
                        // into cellSelectedValue.
                        CellSelectMode(false);
                    }
                }
            }
            catch (Exception oException)
            {
                iFile.iFileCustom.Utility.ApplicationLog.WriteLog(oException);
                iFile.iFileCustom.Utility.MsgBox.Show(MessageResource.GEN_02, oException);
            }
        }
        /// <summary>
        /// Landscape parameter helps in change the layout to landscape mode.
        /// If someother formats has to be added, this is file to be going with.
        /// (PS: Make sure all of them come under section operations)
        /// </summary>
        /// <param name="isLandScape"></param>
        private void LandScape(bool isLandScape)
        {
            // A page-break section is added first. The section that GetItem then reports is looked
            // up again by its Number, and only its orientation is set.
            EditorControl.Sections.Add(SectionBreakKind.BeginAtNewPage);
            Section section = EditorControl.Sections.GetItem();
            EditorControl.Sections[section.Number].Format.Landscape = isLandScape;
            section = null;
        }
        /// <summary>
        /// Editor_Control KeyDown event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void EditorControl_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                Table curTable;
                // The test is equality, not a flag check, so Ctrl combined with Shift or Alt
                // matches none of these shortcuts.
                if (Control.ModifierKeys == Keys.Control)
                {
                    // The key checks are separate ifs rather than else-ifs, but only one KeyCode
                    // can match per event.
                    if (e.KeyCode == Keys.A)
                    {
                        EditorControl.SelectAll();
                    }
                    if (e.KeyCode == Keys.F)
                    {
                        Find();
                    }
                    if (e.KeyCode == Keys.R)
                    {
                        Replace();
                    }
                    if (e.KeyCode == Keys.G)
                    {
                        JumpToPage();
                    }
                    if (e.KeyCode == Keys.B)
                    {
                        // Ctrl+B toggles bold on the current selection instead of always setting
                        // it.
                        EditorControl.Selection.Bold = !EditorControl.Selection.Bold;
                    }
                    if (e.KeyCode == Keys.D)
                    {
                        DocumentFormatting("FontDlg");
                    }
                    if (e.KeyCode == Keys.S)
                    {
                        SaveFileAs();
                    }
                    // Ctrl+T opens table properties only when the input position is inside a
                    // table.
                    if (e.KeyCode == Keys.T)
                    {
                        curTable = EditorControl.Tables.GetItem();
                        if (curTable != null)
                        {
                            TableFormatting("TableProp");
                        }
                    }
                }
            }
            catch (Exception oException)
            {
                iFile.iFileCustom.Utility.ApplicationLog.WriteLog(oException);
                iFile.iFileCustom.Utility.MsgBox.Show(MessageResource.GEN_02, oException);
            }
        }
        /// <summary>
        /// Cell Select off
        /// </summary>
        /// <param name="isSelectCell"></param>
        private void CellSelectMode(bool isSelectCell)
        {
            InputPosition iPosition = null;
            Table curTable = null;
            try
            {
                // With false, the current cell's text is stored in cellSelectedValue and the
                // method returns. Only when there is no current cell does the normalisation path
                // below run.
                if (!isSelectCell)
                {
                    if (EditorControl.Tables.GetItem() != null
                        && EditorControl.Tables.GetItem().Cells != null
                        && EditorControl.Tables.GetItem().Cells.Count > 0
                        && EditorControl.Tables.GetItem().Cells.GetItem() != null)
                    {
                        cellSelectedValue = EditorControl.Tables.GetItem().Cells.GetItem().Text;
                        return;
                    }
                }
                iPosition = EditorControl.InputPosition;
                curTable = EditorControl.Tables.GetItem();
                if (curTable != null)
                {
                    // A selection that starts at character 0 is never handled.
                    if (EditorControl.Selection != null && EditorControl.Selection.Start != 0)
                    {
                        List<TableCell> oSelectedCellList = new List<TableCell>();
                        foreach (TableCell oTmp2 in curTable.Cells)
                        {
                            // Cell Start is 1-based and Selection.Start is 0-based, hence the +1.
                            // A cell is taken when it starts at the caret or overlaps the range
                            // from Start+1 to Start+Length. For example, a caret at 9 with length
                            // 0 tests position 10, so a cell at Start 5 with Length 8 matches.
                            if (oTmp2.Start == EditorControl.Selection.Start + 1
                            || (!(oTmp2.Start + oTmp2.Length < EditorControl.Selection.Start + 1
                            || oTmp2.Start > EditorControl.Selection.Start + EditorControl.Selection.Length)))
                            {
                                oSelectedCellList.Add(oTmp2);
                                // With an empty selection only the first matching cell is
                                // collected.
                                if (EditorControl.Selection.Length == 0)
                                    break;
                            }
                        }
                        // Normalisation runs only when exactly one non-empty cell is found. A
                        // selection spanning several cells is left untouched.
                        if (oSelectedCellList.Count == 1)
                        {
                            if (oSelectedCellList[0].Length > 0)
                            {
                                // The selection's colours and bold state are read before the cell
                                // text is replaced and applied again afterwards.
                                Color foreColor = EditorControl.Selection.ForeColor;
                                Color backColor = EditorControl.Selection.TextBackColor;
                                Boolean bold = EditorControl.Selection.Bold;
                                if (isSelectCell)
                                {
                                    // With true, the selection is first reset to 0 and then moved
                                    // over the whole cell, converting its 1-based Start back to
                                    // 0-based.
                                    EditorControl.Selection.Start = 0;
                                    EditorControl.Selection.Length = 0;
                                    EditorControl.Selection.Start = oSelectedCellList[0].Start - 1;
                                    EditorControl.Selection.Length = oSelectedCellList[0].Length;
                                }
                                // Only non-blank text containing a tab, LF or CR is rewritten. For
                                // example, "A\tB\r\n" becomes "A B\r\n", then "A B\r ", then "A B
                                // ", and finally "A B" after the single-pass double-space replace
                                // and Trim.
                                if (!string.IsNullOrEmpty(oSelectedCellList[0].Text) && !string.IsNullOrEmpty(oSelectedCellList[0].Text.Trim())
                                    && (oSelectedCellList[0].Text.IndexOf("\t") >= 0 || oSelectedCellList[0].Text.IndexOf("\n") >= 0 || oSelectedCellList[0].Text.IndexOf("\r") >= 0))
                                {
                                    string strCurCellValue = oSelectedCellList[0].Text;
                                    oSelectedCellList[0].Text = strCurCellValue.Replace("\t", " ").Replace("\n", " ").Replace("\r", "").Replace("  ", " ").Trim();
                                    EditorControl.Selection.Bold = bold;
                                    EditorControl.Selection.ForeColor = foreColor;
                                    EditorControl.Selection.TextBackColor = backColor;
                                }
                            }
                        }
                    }
                }
            }
            catch
            {

            }
            finally
            {
                iPosition = null;
                curTable = null;
            }
        }
        /// <summary>
        /// On Click Event of Row Selector
        /// </summary>
        private void RowSelectOnClick()
        {
            InputPosition iPosition = null;
            Table curTable = null;
            List<TableCell> selectedTableCell = null;
            List<TableCell> oSelectedCell = null;
            List<TableCell> oSelectedCellClear = null;
            try
            {
                iPosition = EditorControl.InputPosition;
                curTable = EditorControl.Tables.GetItem();
                if (curTable != null && EditorControl.Selection != null && EditorControl.Selection.Start >= 0)
                {
                    // intStart starts at the document length as an upper bound, so any row start
                    // found replaces it.
                    int intStart = EditorControl.Text.Length;
                    int intLength = 0;
                    selectedTableCell = ReturnNoSelectedCellsRowWise(curTable);
                    // A single non-empty selected cell gets the same tab and line-break clean-up
                    // as in CellSelectMode, with its formatting kept.
                    if (selectedTableCell != null && selectedTableCell.Count == 1 && selectedTableCell[0].Length > 0)
                    {
                        Color foreColor = EditorControl.Selection.ForeColor;
                        Color backColor = EditorControl.Selection.TextBackColor;
                        Boolean bold = EditorControl.Selection.Bold;
                        if (!string.IsNullOrEmpty(selectedTableCell[0].Text) && !string.IsNullOrEmpty(selectedTableCell[0].Text.Trim())
                            && (selectedTableCell[0].Text.IndexOf("\t") >= 0 || selectedTableCell[0].Text.IndexOf("\n") >= 0 || selectedTableCell[0].Text.IndexOf("\r") >= 0))
                        {
                            string strCurCellValue = selectedTableCell[0].Text;
                            selectedTableCell[0].Text = strCurCellValue.Replace("\t", " ").Replace("\n", " ").Replace("\r", "").Replace("  ", " ").Trim();
                            EditorControl.Selection.Bold = bold;
                            EditorControl.Selection.ForeColor = foreColor;
                            EditorControl.Selection.TextBackColor = backColor;
                        }
                    }
                    // oSelectedCell refers to the same list as selectedTableCell, so the cells
                    // added below also show up in the loop at 505. oSelectedCellClear is a
                    // separate copy, so the outer loop does not enumerate the list it grows.
                    oSelectedCell = selectedTableCell;
                    oSelectedCellClear = new List<TableCell>();
                    oSelectedCellClear.AddRange(selectedTableCell);
                    foreach (TableCell item in oSelectedCellClear)
                    {
                        foreach (TableCell oTmp2 in curTable.Cells)
                        {
                            // Every other cell in the same row is added unless a cell with the
                            // same row and column is already in the list. This widens the
                            // selection to whole rows.
                            if (oTmp2.Row == item.Row && item.Column != oTmp2.Column)
                            {
                                Boolean isExists = false;
                                foreach (TableCell oTmp3 in selectedTableCell)
                                {
                                    if (oTmp2.Row == oTmp3.Row && oTmp2.Column == oTmp3.Column)
                                    {
                                        isExists = true;
                                        break;
                                    }
                                }
                                if (!isExists)
                                {
                                    selectedTableCell.Add(oTmp2);
                                }
                            }
                        }
                    }
                    // intLengthOuter adds up the text length of each collected cell and counts an
                    // empty cell as 1. For example, cells "ab", "" and "cde" give 2+1+3 = 6.
                    int intLengthOuter = 0;
                    foreach (TableCell oTmp in selectedTableCell)
                    {
                        if (oTmp.Length > 0)
                        {
                            intLengthOuter = intLengthOuter + oTmp.Text.Length;
                        }
                        else
                        {
                            intLengthOuter = intLengthOuter + 1;
                        }
                    }
                    foreach (TableCell oTmp in oSelectedCell)
                    {
                        // intStart becomes the smallest cell start of the row and intLength the
                        // end of that row's last cell. Despite its name, intLength is an end
                        // position, not a length.
                        if (intStart > oTmp.Start)
                        {
                            intStart = GetMinPositionOfRow(curTable, oTmp.Row);
                        }
                        if (intLength < oTmp.Start)
                        {
                            intLength = GetMaxPositionOfRow(curTable, oTmp.Row);
                        }
                    }
                    // The 1-based start is shifted to 0-based. For example, row cells at 10 and
                    // 15, the last with length 4, give intStart 10 and intLength 19, so the
                    // selection is Start 9 with Length 10.
                    EditorControl.Selection.Start = intStart - 1;
                    EditorControl.Selection.Length = intLength - intStart + 1;
                    // If the editor still reports a zero length, the selection is retried one
                    // character shorter. When the cells hold text, the summed cell text length is
                    // used instead.
                    if (EditorControl.Selection.Length == 0)
                    {
                        if (EditorControl.Selection.Length == 0)
                        {
                            EditorControl.Selection.Start = intStart - 1;
                            EditorControl.Selection.Length = intLength - intStart;
                        }
                        if (intLengthOuter != 0)
                        {
                            EditorControl.Selection.Start = intStart - 1;
                            EditorControl.Selection.Length = intLengthOuter;
                        }
                    }
                }
            }
            catch
            {
            }
            finally
            {
                if (selectedTableCell != null)
                {
                    // Clearing this list also empties oSelectedCell, which refers to the same
                    // list.
                    selectedTableCell.Clear();
                }
                iPosition = null;
                curTable = null;
                selectedTableCell = null;
                oSelectedCell = null;
                oSelectedCellClear = null;
            }
        }
        /// <summary>
        /// On Click Event of Row Upper
        /// </summary>
        private void RowUpperOnClick()
        {
            try
            {
                InputPosition iPosition = EditorControl.InputPosition;
                Table curTable = EditorControl.Tables.GetItem();
                // Uses the same row logic as RowSelectOnClick but targets the row above. It also
                // refuses a selection that starts at 0.
                if (curTable != null && EditorControl.Selection != null && EditorControl.Selection.Start != 0)
                {
                    int intStart = EditorControl.Text.Length;
                    int intLength = 0;
                    // The original selection start is kept for the fallback at 610.
                    int intmaxEnd = EditorControl.Selection.Start;
                    var ssTable = ReturnNoSelectedCellsRowWise(curTable);
                    // A snapshot is taken before ssTable is extended, so the position loop below
                    // sees only the originally selected cells.
                    TableCell[] tmpRowWiseCell = ssTable.ToList().ToArray<TableCell>();
                    // The loop works over a ToList copy so that ssTable can be added to during it.
                    // Cells are matched by Start and Length.
                    foreach (TableCell item in ssTable.ToList())
                    {
                        foreach (TableCell cellAll in curTable.Cells)
                        {
                            if (cellAll.Row == item.Row)
                            {
                                if (!ssTable.Exists(x => x.Start == cellAll.Start && x.Length == cellAll.Length))
                                {
                                    ssTable.Add(cellAll);
                                }
                            }
                        }
                    }
                    Boolean isFirstRow = false;
                    foreach (TableCell oTmp in tmpRowWiseCell.ToList())
                    {
                        if (intStart > oTmp.Start)
                        {
                            // Row numbers start at 1, so a cell in row 1 has no row above. That
                            // sets isFirstRow and leaves the selection unchanged.
                            if (oTmp.Row > 1)
                            {
                                intStart = GetMinPositionOfRow(curTable, oTmp.Row - 1);
                            }
                            else
                            {
                                isFirstRow = true;
                            }
                        }
                        if (intLength < oTmp.Start)
                        {
                            if (oTmp.Row > 1)
                            {
                                intLength = GetMaxPositionOfRow(curTable, oTmp.Row - 1);
                            }
                            else
                            {
                                isFirstRow = true;
                            }
                        }
                    }
                    if (!isFirstRow)
                    {
                        EditorControl.Selection.Start = intStart - 1;
                        EditorControl.Selection.Length = intLength - intStart + 1;
                        if (EditorControl.Selection.Length == 0)
                        {
                            // When the row-above range yields nothing, the selection runs from the
                            // old start to one character before the computed end.
                            EditorControl.Selection.Start = intmaxEnd;
                            EditorControl.Selection.Length = intLength - intmaxEnd - 1;
                        }
                    }
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Get Min Position of Row in a textblock
        /// </summary>
        /// <param name="table"></param>
        /// <param name="row"></param>
        /// <returns></returns>
        private int GetMinPositionOfRow(Table table, int row)
        {
            // Starts at the document length, which is also returned when the row has no cells.
            // Cells (10,3) and (15,4) in the row give 10.
            int startPosition = EditorControl.Text.Length;
            try
            {
                foreach (TableCell cell in table.Cells)
                {
                    if (startPosition > cell.Start && row == cell.Row)
                    {
                        startPosition = cell.Start;
                    }
                }
            }
            catch
            {

            }
            finally
            {
                // Setting the parameter to null affects only this local copy, not the caller's
                // table.
                table = null;
            }
            return startPosition;
        }
        /// <summary>
        /// Get Max Position of Row in a text block
        /// </summary>
        /// <param name="table"></param>
        /// <param name="row"></param>
        /// <returns></returns>
        private int GetMaxPositionOfRow(Table table, int row)
        {
            // Returns 0 when the row has no cells. The end is updated only for a cell that starts
            // past the end recorded so far. For example, cells (10,3) and (15,4) give 13 and then
            // 19.
            int endPosition = 0;
            try
            {
                foreach (TableCell cell in table.Cells)
                {
                    if (endPosition < cell.Start && row == cell.Row)
                    {
                        endPosition = cell.Start + cell.Length;
                    }
                }
            }
            catch
            {

            }
            finally
            {
                table = null;
            }
            return endPosition;
        }
        /// <summary>
        /// Get Max Column Count
        /// </summary>
        /// <param name="table"></param>
        /// <returns></returns>
        private int GetMaxColCount(Table table)
        {
            // Returns the highest Column number of any cell, or 0 for a null table or one with no
            // cells.
            int colCount = 0;
            if (table != null)
                foreach (TableCell cell in table.Cells)
                {
                    if (colCount < cell.Column)
                        colCount = cell.Column;
                }
            return colCount;
        }
        /// <summary>
        /// Returns collection of selected cells
        /// </summary>
        /// <param name="curTable"></param>
        /// <returns></returns>
        private List<TableCell> ReturnSelectedCells(Table curTable)
        {
            // If ReturnNoSelectedCells throws, the assignment never happens and the empty list
            // created here is returned.
            List<TableCell> selectedTableCell = new List<TableCell>();
            try
            {
                selectedTableCell = ReturnNoSelectedCells(curTable);
                return selectedTableCell;
            }
            catch
            {

            }
            return selectedTableCell;
        }
        #endregion

        #endregion
    }
}
