/*
 * Handles user actions in the editor form that wraps a TX Text Control editor: finding which table
 * cells a selection covers, stepping a progress bar, docking the form into and out of the
 * workbook's actions pane, tracking unsaved changes, clamping zoom, toggling a draft-copy header,
 * guarded pasting, shortcut keys, text search and a one-shot format painter. The table-cell
 * helpers find cells by moving the editor's caret to each end of the selection and reading the
 * cell under it, so they change EditorControl.Selection as a side effect. AttachForm saves the
 * window size and state into formSize and frmStoreWindowState, and DetachForm restores them from
 * there, so attach must run before detach. copyFormat fills the sel field, and pasteFormat applies
 * it and then clears it. ChangeProgressValue adds progressValue into calcProgVal, always on the UI
 * thread.
 */
#region

using iFile.iFileCore.Classes;
using iFile.iFileCustom.Classes;
using iFile.iFileCustom.UI.UserControls;
using iFile.iFileCustom.Utility;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using TXTextControl;
using Control = System.Windows.Forms.Control;
using Page = TXTextControl.Page;
using Section = TXTextControl.Section;
using TableCell = TXTextControl.TableCell;

#endregion

namespace iFile.iFileCustom.UI.Forms
{
    /// <summary>
    /// Class FrmHtmlEditor.
    /// </summary>
    /// <seealso cref="iFile.iFileCustom.UI.Forms.BaseForm" />
    public partial class FrmHtmlEditor : BaseForm
    {
        /// <summary>
        /// Returns the selected cells4 drag drop.
        /// </summary>
        /// <param name="curTable">The cur table.</param>
        /// <returns>List&lt;TableCell&gt;.</returns>
        private List<TableCell> ReturnSelectedCells4DragDrop(Table curTable)
        {
            // Builds the rectangle of cells between the cell at the selection start and the cell
            // at its last character, and accepts the columns in either order; points keep the row
            // in X and the column in Y. Any exception returns the cells gathered so far, so a null
            // curTable throws on its first cell lookup and yields an empty list. Example: a
            // selection from cell (2,3) to cell (4,1) gives rows 2 to 4 by columns 1 to 3, nine
            // cells.
            List<TableCell> lstCells = new List<TableCell>();
            try
            {
                // selEnd is one past the last selected character, so selEnd - 1 below is the last
                // character inside the selection.
                int selStart = this.EditorControl.Selection.Start;
                int selEnd = this.EditorControl.Selection.Start + this.EditorControl.Selection.Length;
                // Collapsing the selection puts the input position at the selection start, so the
                // parameterless Cells.GetItem() below reads the cell there.
                this.EditorControl.Selection.Start = selStart;
                this.EditorControl.Selection.Length = 0;
                Point startPoint = new Point(0);
                // The selection is now zero-length, so GetMouseClickRowIndex returns 1 and this
                // fallback is always row 1, column 1.
                if (curTable != null && curTable.Cells.GetItem() != null && curTable.Cells.GetItem() != null)
                {
                    startPoint = new Point(curTable.Cells.GetItem().Row, curTable.Cells.GetItem().Column);
                }
                else if (curTable != null)
                {
                    startPoint = new Point(this.GetMouseClickRowIndex(curTable), 1);
                }
                // Moves the caret onto the last selected character to read the end cell; on the
                // normal path the selection is left collapsed here when the method returns.
                this.EditorControl.Selection.Start = selEnd - 1;
                this.EditorControl.Selection.Length = 0;

                Point endPoint = new Point(0);
                // Unlike the start check, the end cell must also have a positive row and column
                // before it is used.
                if (curTable != null && curTable.Cells.GetItem() != null && curTable.Cells.GetItem() != null && curTable.Cells.GetItem().Row > 0 && curTable.Cells.GetItem().Column > 0)
                {
                    endPoint = new Point(curTable.Cells.GetItem().Row, curTable.Cells.GetItem().Column);
                }
                else if (curTable != null)
                {
                    endPoint = new Point(this.GetMouseClickRowIndex(curTable), 1);
                }
                for (int i = startPoint.X; i <= endPoint.X; i++)
                {
                    // When the end column lies left of the start column, the columns run from the
                    // end column up to the start column, so the same rectangle results either way.
                    if (startPoint.Y >= endPoint.Y)
                    {
                        for (int j = endPoint.Y; j <= startPoint.Y; j++)
                        {
                            lstCells.Add(curTable.Cells.GetItem(i, j));
                        }
                    }
                    else
                    {
                        for (int j = startPoint.Y; j <= endPoint.Y; j++)
                        {
                            lstCells.Add(curTable.Cells.GetItem(i, j));
                        }
                    }
                }
                // If the end row is above the start row, the loop above added nothing. The caret
                // goes back to the selection start with zero length, so ReturnNoSelectedCells
                // takes its empty-selection path and returns only the start cell.
                if (startPoint.X > endPoint.X)
                {
                    this.EditorControl.Selection.Start = selStart;
                    lstCells = this.ReturnNoSelectedCells(curTable);
                }
            }
            catch
            {
            }
            return lstCells;
        }

        /// <summary>
        /// Returns the selected cells.
        /// </summary>
        /// <param name="curTable">The cur table.</param>
        /// <returns>List&lt;TableCell&gt;.</returns>
        private List<TableCell> GetSelectedCells(Table curTable)
        {
            // Uses the same caret walk as ReturnSelectedCells4DragDrop, but it takes columns only
            // in ascending order and has no reversed-row fallback. When the end row or end column
            // is smaller than the start one, the loops run zero times and the list is empty.
            // Example: start (1,2) and end (3,2) give (1,2), (2,2) and (3,2); start (1,3) and end
            // (2,1) give nothing.
            List<TableCell> lstCells = new List<TableCell>();
            try
            {
                int selStart = this.EditorControl.Selection.Start;
                int selEnd = this.EditorControl.Selection.Start + this.EditorControl.Selection.Length;
                // Collapsing to the start lets the parameterless Cells.GetItem() read the start
                // cell; the selection stays collapsed at selEnd - 1 on return.
                this.EditorControl.Selection.Start = selStart;
                this.EditorControl.Selection.Length = 0;
                Point startPoint = new Point(0);
                if (curTable != null && curTable.Cells.GetItem() != null && curTable.Cells.GetItem() != null)
                {
                    startPoint = new Point(curTable.Cells.GetItem().Row, curTable.Cells.GetItem().Column);
                }
                else if (curTable != null)
                {
                    // GetMouseClickRowIndex sees the zero-length selection set just above and
                    // returns 1, so this fallback is row 1, column 1.
                    startPoint = new Point(this.GetMouseClickRowIndex(curTable), 1);
                }
                this.EditorControl.Selection.Start = selEnd - 1;
                this.EditorControl.Selection.Length = 0;

                Point endPoint = new Point(0);
                if (curTable != null && curTable.Cells.GetItem() != null && curTable.Cells.GetItem() != null && curTable.Cells.GetItem().Row > 0 && curTable.Cells.GetItem().Column > 0)
                {
                    endPoint = new Point(curTable.Cells.GetItem().Row, curTable.Cells.GetItem().Column);
                }
                else if (curTable != null)
                {
                    endPoint = new Point(this.GetMouseClickRowIndex(curTable), 1);
                }
                for (int i = startPoint.X; i <= endPoint.X; i++)
                {
                    for (int j = startPoint.Y; j <= endPoint.Y; j++)
                    {
                        // This test holds for every pair the two loops produce.
                        if (j >= startPoint.Y && j <= endPoint.Y && i >= startPoint.X && i <= endPoint.X)
                        {
                            lstCells.Add(curTable.Cells.GetItem(i, j));
                        }
                    }
                }
            }
            catch
            {
            }
            return lstCells;
        }

        /// <summary>
        /// Gets the mouse click row index.
        /// </summary>
        /// <param name="table">The table.</param>
        /// <returns>System.Int32.</returns>
        private int GetMouseClickRowIndex(Table table)
        {
            // Returns the row of the first cell, in the table's enumeration order, that starts at
            // Selection.Start + 1 or spans that position. A missing or zero-length selection, no
            // matching cell or any exception gives 1. Example: with Selection.Start 9 and length
            // 4, a cell with Start 6 and Length 5 covers 6 to 11, which includes 10, so its row is
            // returned.
            try
            {
                bool isSelection = false;
                if (this.EditorControl.Selection != null && this.EditorControl.Selection.Length > 0)
                {
                    foreach (TableCell cell in table.Cells)
                    {
                        // isSelection is never set to true, so the second clause is a plain
                        // containment test on Selection.Start + 1.
                        if (cell.Start == this.EditorControl.Selection.Start + 1 || (cell.Start <= this.EditorControl.Selection.Start + 1 && cell.Start + cell.Length >= this.EditorControl.Selection.Start + 1 && !isSelection))
                        {
                            return cell.Row;
                        }
                    }
                }
            }
            catch
            {
            }

            return 1;
        }

        /// <summary>
        /// Returns the no selected cells row wise.
        /// </summary>
        /// <param name="table">The table.</param>
        /// <returns>List&lt;TableCell&gt;.</returns>
        private List<TableCell> ReturnNoSelectedCellsRowWise(Table table)
        {
            // Collects, in enumeration order, every cell that starts at Selection.Start + 1 or
            // overlaps the range Selection.Start + 1 to Selection.Start + Length, and leaves the
            // selection unmoved. Example: with Start 9 and Length 6, a cell is kept when its Start
            // + Length reaches 10 and its Start is at most 15. A null table throws on its Cells
            // and gives an empty list.
            List<TableCell> lstCells = new List<TableCell>();
            try
            {
                if (this.EditorControl.Selection != null)
                {
                    foreach (TableCell cell in table.Cells)
                    {
                        // With a zero-length selection, the overlap test needs a cell Start of at
                        // most Selection.Start and an end at or beyond Selection.Start + 1.
                        if (cell.Start == this.EditorControl.Selection.Start + 1 || (cell.Start + cell.Length >= this.EditorControl.Selection.Start + 1 && cell.Start <= this.EditorControl.Selection.Start + this.EditorControl.Selection.Length))
                        {
                            lstCells.Add(cell);
                        }
                    }
                }
            }
            catch
            {
            }
            return lstCells;
        }

        /// <summary>
        /// Returns the no selected cells.
        /// </summary>
        /// <param name="table">The table.</param>
        /// <returns>List&lt;TableCell&gt;.</returns>
        private List<TableCell> ReturnNoSelectedCells(Table table)
        {
            // Finds the start cell and, for a non-empty selection, the end cell, then returns the
            // rectangle between them. Some reversed orders that would give an empty rectangle
            // still return the start cell alone. The selection is left collapsed: at the start for
            // an empty selection and at selEnd - 1 otherwise. Exceptions are swallowed, and the
            // cells gathered so far are returned.
            List<TableCell> list_Cells = new List<TableCell>();
            try
            {
                if (this.EditorControl.Selection != null)
                {
                    List<TableCell> lstCells = new List<TableCell>();
                    int selStart = this.EditorControl.Selection.Start;
                    int selLength = this.EditorControl.Selection.Length;
                    int selEnd = this.EditorControl.Selection.Start + this.EditorControl.Selection.Length;
                    // Collapses to the original start so the parameterless Cells.GetItem() reads
                    // the start cell.
                    this.EditorControl.Selection.Length = 0;
                    Point startPoint = new Point(0);
                    if (table != null && table.Cells.GetItem() != null && table.Cells.GetItem() != null && table.Cells.GetItem().Row > 0 && table.Cells.GetItem().Column > 0)
                    {
                        // When the table allows splitting, the start cell is instead the one that
                        // begins exactly at selStart + 1; if no cell matches, startPoint stays at
                        // row 0, column 0.
                        if (table.CanSplitCells || table.CanSplit)
                        {
                            lstCells = new List<TableCell>();
                            foreach (TableCell cell in table.Cells)
                            {
                                if (cell.Start == selStart + 1)
                                {
                                    // Clearing before each add keeps only the last matching cell,
                                    // so lstCells never holds more than one entry.
                                    if (lstCells.Count > 0)
                                    {
                                        lstCells.Clear();
                                    }
                                    lstCells.Add(cell);
                                }
                            }
                            if (lstCells != null && lstCells.Count > 0)
                            {
                                try
                                {
                                    // Points keep the row in X and the column in Y, matching the
                                    // GetItem(row, column) lookups below.
                                    startPoint.X = lstCells[0].Row;
                                    startPoint.Y = lstCells[0].Column;
                                }
                                catch
                                {
                                    // If reading the matched cell's row or column throws, the cell
                                    // under the caret is used instead.
                                    startPoint = new Point(table.Cells.GetItem().Row, table.Cells.GetItem().Column);
                                }
                            }
                        }
                        else
                        {
                            startPoint = new Point(table.Cells.GetItem().Row, table.Cells.GetItem().Column);
                        }
                    }
                    // An empty selection stops here with one entry for the start point, which is
                    // looked up even when the start point was left at 0, 0.
                    if (selEnd == selStart)
                    {
                        list_Cells.Add(table.Cells.GetItem(startPoint.X, startPoint.Y));
                        return list_Cells;
                    }
                    else
                    {
                        // Moves the caret onto the last selected character so the next lookup
                        // reads the end cell.
                        this.EditorControl.Selection.Start = selEnd - 1;
                    }
                    this.EditorControl.Selection.Length = 0;
                    Point endPoint = new Point(0);
                    if (table != null && table.Cells.GetItem() != null && table.Cells.GetItem() != null && table.Cells.GetItem().Row > 0 && table.Cells.GetItem().Column > 0)
                    {
                        endPoint = new Point(table.Cells.GetItem().Row, table.Cells.GetItem().Column);
                    }
                    // Adds the start cell alone in three cases where the loop below produces
                    // nothing: the end is left of the start on the same row, the end is above and
                    // to the right, or no end cell was found (end row 0) while the start row and
                    // column are nonzero. Example: start (3,2) and end (3,1) add only (3,2). An
                    // end above and to the left matches none of these cases, and the result is
                    // empty.
                    if ((endPoint.X == startPoint.X && endPoint.Y < startPoint.Y) || (endPoint.X < startPoint.X && endPoint.Y > startPoint.Y) || (endPoint.X == 0 && endPoint.X == 0 && startPoint.X != 0 && startPoint.Y != 0))
                    {
                        list_Cells.Add(table.Cells.GetItem(startPoint.X, startPoint.Y));
                    }
                    for (int i = startPoint.X; i <= endPoint.X; i++)
                    {
                        for (int j = startPoint.Y; j <= endPoint.Y; j++)
                        {
                            if (j >= startPoint.Y && j <= endPoint.Y && i >= startPoint.X && i <= endPoint.X)
                            {
                                list_Cells.Add(table.Cells.GetItem(i, j));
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
                // Setting the parameter to null affects only this method's copy of the reference;
                // the caller's table is unchanged.
                table = null;
            }
            return list_Cells;
        }

        /// <summary>
        /// Buttons the automatic tag click.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void buttonAutoTag_Click(object sender, EventArgs e)
        {
            // Does the same as the auto-tag menu item.
            this.RunAutoTaggingAlgorithm();
        }

        /// <summary>
        /// Progresses the polling check4 autotagging.
        /// </summary>
        private void ProgressPollingCheck4Autotagging()
        {
            // Shows the progress bar and wait label before the first step is added.
            this.progressBar.Visible = true;
            this.labelWait.Visible = true;
            this.ChangeProgressValue();
        }

        /// <summary>
        /// Changes the progress value.
        /// </summary>
        private void ChangeProgressValue()
        {
            // A negative progressValue disables stepping. Off the UI thread, the method posts
            // itself with BeginInvoke and returns at once, so the step is applied later on the
            // thread that owns the form. If BeginInvoke throws, for example because the window
            // handle does not exist yet, that step is dropped.
            if (this.progressValue >= 0)
            {
                if (this.InvokeRequired)
                {
                    try
                    {
                        this.BeginInvoke(new SetProgressValueDelegate(this.ChangeProgressValue));
                    }
                    catch
                    {
                    }
                }
                else
                {
                    // A step that would pass 100 pins the bar at 100 and leaves calcProgVal
                    // unchanged. Example: bar 90 and step 15 set the bar to 100; bar 40 with
                    // calcProgVal 40 and step 20 give calcProgVal 60 and bar 60.
                    if ((this.progressValue + this.progressBar.Value) > 100)
                    {
                        this.progressBar.Value = 100;
                    }
                    else if ((this.progressBar.Value + this.progressValue) <= 100)
                    {
                        // calcProgVal keeps the running total and the bar shows it cast to int, so
                        // any fractional part carried in calcProgVal still adds up over later
                        // steps.
                        this.calcProgVal += this.progressValue;
                        this.progressBar.Value = (int)this.calcProgVal;
                    }
                }
            }
        }

        /// <summary>
        /// Autoes the tag tool strip menu item_ click click.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void autoTagToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.RunAutoTaggingAlgorithm();
        }

        /// <summary>
        /// Buttons the attach detach click.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void btnAttachDetach_Click(object sender, EventArgs e)
        {
            this.AttachDetachForm();
        }

        /// <summary>
        /// Attaches the detach form.
        /// </summary>
        internal void AttachDetachForm()
        {
            // The toggle runs only if the switch-validation flag is already set or the validation
            // check says to continue; because of the short-circuit, the check runs only when the
            // flag is false.
            if ((iFileCore.UI.UserControls.SwitchValidationUserControl.IsSwitchValidationContinue || iFileCore.UI.UserControls.SwitchValidationUserControl.ToContinueFromSwitchViewValidationWindow()))
            {
                string checkAttach = iFileCore.Classes.LngLbl.Get("Attach", iFileCore.Classes.CommonData._ToolLanguage);
                // The button text picks the direction. It is compared case-insensitively with both
                // the English word and its tool-language translation, so either label means the
                // form is currently detached.
                if (this.btnAttachDetach.Text.ToLower().Equals("Attach".ToLower()) || this.btnAttachDetach.Text.ToLower().Equals(checkAttach.ToLower()))
                {
                    try
                    {
                        // Before attaching, if the first control in the actions pane's
                        // PanelContainer is a NotesPreview, its text is saved; if the pane lacks
                        // these nested controls, the lookup throws and the save is skipped.
                        Control panel = iFileCore.Classes.CommonData._WORKBOOK.ActionsPane.Controls[0].Controls[0].Controls["PanelContainer"];

                        if (panel.Controls.Count > 0)
                        {
                            if (panel.Controls[0].GetType() == typeof(iFile.iFileCustom.UI.UserControls.NotesPreview))
                            {
                                (panel.Controls[0] as NotesPreview).SaveText();
                            }
                        }
                    }
                    catch
                    {
                    }
                    // The button label switches to the opposite action only after the attach or
                    // detach call returns.
                    this.AttachForm();
                    this.btnAttachDetach.Text = iFileCore.Classes.LngLbl.Get("Detach", iFileCore.Classes.CommonData._ToolLanguage);
                }
                else
                {
                    this.DetachForm();
                    this.btnAttachDetach.Text = iFileCore.Classes.LngLbl.Get("Attach", iFileCore.Classes.CommonData._ToolLanguage);
                }
            }
        }

        /// <summary>
        /// Detaches the form.
        /// </summary>
        internal void DetachForm()
        {
            // Runs only while the form sits in a parent's Controls under its own Name; otherwise
            // nothing happens. The form is removed from the parent, made top-level again and shown
            // with the size and window state that AttachForm stored. Any exception is swallowed.
            try
            {
                if (Parent != null && Parent.Controls.Count > 0 && Parent.Controls.ContainsKey(Name))
                {
                    Parent.Controls.RemoveByKey(Name);
                    // WinForms throws when a top-level form is added as a child control, and a
                    // form must be top-level to show as its own window, so this switch happens
                    // only after removal.
                    TopLevel = true;
                    Size = formSize;
                    WindowState = frmStoreWindowState;
                    FormBorderStyle = FormBorderStyle.Sizable;
                    ShowInTaskbar = true;
                    Show();
                    // If the pane's first control is a StandardToolBox whose PanelContainer now
                    // holds exactly one control and has a Tag, the command named by that Tag is
                    // executed.
                    if (iFileCore.Classes.CommonData._WORKBOOK.ActionsPane.Controls.Count > 0)
                    {
                        iFile.iFileCustom.UI.UserControls.StandardToolBox stbox = iFileCore.Classes.CommonData._WORKBOOK.ActionsPane.Controls[0] as UserControls.StandardToolBox;
                        if (stbox.PanelContainer.Controls.Count > 0)
                        {
                            if (stbox.PanelContainer.Controls.Count == 1)
                            {
                                if (stbox.PanelContainer.Tag != null)
                                {
                                    stbox.ExecuteCommand(stbox.PanelContainer.Tag.ToString());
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

        /// <summary>
        /// Attaches the form.
        /// </summary>
        internal void AttachForm()
        {
            // Size and window state are stored before the toolbox takes the form, because
            // DetachForm restores them from these fields. After EditorFormAttach, the border
            // becomes a fixed tool window and the toolbox runs its Attach command.
            this.frmStoreWindowState = this.WindowState;
            this.formSize = this.Size;
            iFileCustom.UI.UserControls.StandardToolBox standardToolbox = iFileCustom.UI.UserControls.StandardToolBox.GetStandardToolbox();
            standardToolbox.EditorFormAttach(this);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            standardToolbox.ExecuteCommand("Attach");
        }

        /// <summary>
        /// Handles the Changed event of the EditorControl control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void EditorControl_Changed(object sender, EventArgs e)
        {
            try
            {
                // SetDocumentDirty overrides the flag set here, so after a change the document
                // counts as dirty only while the editor can undo.
                this.IsDocumentDirty = true;
                this.SetDocumentDirty(true, this.EditorControl.CanUndo);

            }
            catch (Exception ex)
            {
                ApplicationLog.WriteLog(ex);
                MsgBox.Show(MessageResource.GEN_02, ex);
            }
        }

        /// <summary>
        /// Sets the document dirty.
        /// </summary>
        /// <param name="isDirty">if set to <c>true</c> [is dirty].</param>
        /// <param name="canUndo">if set to <c>true</c> [can undo].</param>
        public void SetDocumentDirty(bool isDirty, bool canUndo)
        {
            // IsDocumentDirty ends as isDirty AND canUndo, so with nothing to undo the document is
            // clean whatever isDirty says. Example: (true, false) gives false, (true, true) gives
            // true and (false, true) gives false.
            if (canUndo == false)
            {
                this.IsDocumentDirty = false;
            }
            else
            {
                if (isDirty == true)
                {
                    this.IsDocumentDirty = true;
                }
                else
                {
                    this.IsDocumentDirty = false;
                }
            }
        }



        /// <summary>
        /// Handles the ValueChanged event of the zoomControl1 control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void zoomControl1_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                // Passes the zoom control's value to the editor without a range check; the
                // clamping is done in EditorControl_Zoomed.
                EditorControl.ZoomFactor = zoomControl1.Value;
            }
            catch (Exception ex)
            {
                ApplicationLog.WriteLog(ex);
                MsgBox.Show(MessageResource.GEN_02, ex);
            }
        }

        /// <summary>
        /// Handles the Zoomed event of the EditorControl control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void EditorControl_Zoomed(object sender, EventArgs e)
        {
            try
            {
                // Keeps the editor zoom within the NotesPreview minimum and maximum, then copies
                // the result back to zoomControl1 so both show the same value.
                if (EditorControl.ZoomFactor < Constant.NotesPreview.MinZoomFactor)
                {
                    EditorControl.ZoomFactor = Constant.NotesPreview.MinZoomFactor;
                }
                else
                {
                    if (EditorControl.ZoomFactor > Constant.NotesPreview.MaxZoomFactor)
                    {
                        EditorControl.ZoomFactor = Constant.NotesPreview.MaxZoomFactor;
                    }
                }

                zoomControl1.Value = EditorControl.ZoomFactor;
            }
            catch (Exception ex)
            {
                ApplicationLog.WriteLog(ex);
                MsgBox.Show(MessageResource.GEN_02, ex);
            }
        }

        /// <summary>
        /// Changes the checked state of the draftCopy control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void draftCopy_CheckedChanged_1(object sender, EventArgs e)
        {
            try
            {
                // Each toggle marks the document dirty directly rather than through
                // SetDocumentDirty. Undo is switched off so the header edits below are not kept
                // for undo.
                this.IsDocumentDirty = true;
                this.EditorControl.AllowUndo = false;
                TextControl headerFooter = new TextControl();
                headerFooter.CreateControl();
                if (draftCopy.Checked)
                {
                    foreach (Section section in this.EditorControl.Sections)
                    {
                        // Section 1 never gets the draft header; the removal branch also skips it.
                        if (section.Number != 1)
                        {
                            var tbcPrimary = section.HeadersAndFooters.GetItem(HeaderFooterType.Header);
                            var tbcFooter = section.HeadersAndFooters.GetItem(HeaderFooterType.Footer);

                            // The draft header is added only to sections that have no header yet,
                            // so an existing header is kept without the marker. Unchecking removes
                            // only headers after the first section that hold the draft-copy text.
                            if (tbcPrimary == null)
                            {
                                section.HeadersAndFooters.Add(HeaderFooterType.Header);
                                tbcPrimary = section.HeadersAndFooters.GetItem(HeaderFooterType.Header);
                                tbcPrimary.Selection.Load("<p style='font-size:9.0pt;font-family:\"Times New Roman\"' align=\"right\">[ Draft Copy ]</p>", StringStreamType.HTMLFormat);
                            }
                        }
                    }
                }
                else
                {
                    foreach (Section section in this.EditorControl.Sections)
                    {
                        var draftHeader = section.HeadersAndFooters.GetItem(HeaderFooterType.Header);
                        // Removal deletes the section's whole header, including any other text
                        // placed in it next to the marker.
                        if (section.Number != 1 && draftHeader != null && draftHeader.Selection.Text.Contains("[ Draft Copy ]"))
                        {
                            section.HeadersAndFooters.Remove(HeaderFooterType.Header);
                        }
                    }
                }
                // Undo is switched back on only after every section has been processed.
                this.EditorControl.AllowUndo = true;
            }
            catch (Exception ex)
            {
                ApplicationLog.WriteLog(ex);
                MsgBox.Show(MessageResource.GEN_02, ex);
            }
        }

        /// <summary>
        /// Handles the paste operation.
        /// </summary>
        public void HandlePasteOperation()
        {
            // Pastes from the clipboard into the editor, and any failing paste shows GEN_10
            // instead of throwing. Inside a table, the clipboard's RTF is first loaded into a
            // temporary RichTextBox, and the paste is refused with GEN_11 when that box's RTF
            // exceeds 200000 characters. Outside a table, no size check is made.
            Table cur = this.EditorControl.Tables.GetItem();

            if (cur != null)
            {
                RichTextBox rtb = new RichTextBox();
                rtb.Rtf = Clipboard.GetText(TextDataFormat.Rtf);

                // The length measured is the RTF that the RichTextBox generates, not the raw
                // clipboard string.
                if (rtb.Rtf.Length > 200000)
                {
                    MsgBox.Show(MessageResource.GEN_11, MessageBoxIcon.Asterisk);
                }
                else
                {
                    try
                    {
                        this.EditorControl.Paste();
                    }
                    catch
                    {
                        MsgBox.Show(MessageResource.GEN_10, MessageBoxIcon.Asterisk);
                    }
                }
            }
            else
            {
                try
                {
                    this.EditorControl.Paste();
                }
                catch
                {
                    MsgBox.Show(MessageResource.GEN_10, MessageBoxIcon.Asterisk);
                }
            }
        }

        /// <summary>
        /// Processes a command key.
        /// </summary>
        /// <param name="msg">A <see cref="T:System.Windows.Forms.Message" />, passed by reference, that represents the window message to process.</param>
        /// <param name="keyData">One of the <see cref="T:System.Windows.Forms.Keys" /> values that represents the key to process.</param>
        /// <returns>true if the character was processed by the control; otherwise, false.</returns>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            bool bRet = false;

            switch (keyData)
            {
                case Keys.H | Keys.Control:
                    bRet = true;
                    break;
                case Keys.I | Keys.Control:
                    EditorControl.Selection.Italic = !EditorControl.Selection.Italic;
                    bRet = true;
                    break;
                case Keys.J | Keys.Control:
                    bRet = true;
                    break;
                case Keys.V | Keys.Control:
                    // Ctrl+V is handled here only when the editor has focus, and elsewhere it
                    // falls through to the normal handling. A document target at the input
                    // position is removed before the paste goes through HandlePasteOperation's
                    // size check.
                    if (this.EditorControl.Focused)
                    {
                        DocumentTarget target = this.EditorControl.DocumentTargets.GetItem();
                        if (target != null)
                        {
                            this.EditorControl.DocumentTargets.Remove(target);
                        }
                        this.HandlePasteOperation();
                        bRet = true;
                    }
                    break;
            }
            // Keys not consumed above go to the base form's key processing.
            if (!bRet)
            {
                bRet = base.ProcessCmdKey(ref msg, keyData);
            }
            return bRet;
        }

        #region "Paint events"

        /// <summary>
        /// Handles the Paint event of the pbSearch control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="PaintEventArgs" /> instance containing the event data.</param>
        private void pbSearch_Paint(object sender, PaintEventArgs e)
        {
            try
            {
                // Draws the top, right and bottom edges of the search picture box in one colour,
                // with pen widths 1, 2 and 4, on a frame about 22 by 23 pixels.
                e.Graphics.DrawLine(new Pen(Color.FromArgb(171, 173, 179), 1), 0, 0, 22, 0);
                e.Graphics.DrawLine(new Pen(Color.FromArgb(171, 173, 179), 2), 22, 0, 22, 22);
                e.Graphics.DrawLine(new Pen(Color.FromArgb(171, 173, 179), 4), 22, 23, 0, 23);
            }
            catch (Exception ex)
            {
                ApplicationLog.WriteLog(ex);
                MsgBox.Show(MessageResource.GEN_02, ex);
            }
        }

        /// <summary>
        /// Handles the Click event of the pbSearch control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void pbSearch_Click(object sender, EventArgs e)
        {
            try
            {
                // Searches for the current text of the search box.
                this.Search(txtSearchRich.Text);
            }
            catch (Exception ex)
            {
                ApplicationLog.WriteLog(ex);
                MsgBox.Show(MessageResource.GEN_02, ex);
            }
        }

        /// <summary>
        /// Searches the specified tobe search.
        /// </summary>
        /// <param name="tobeSearch">To be search.</param>
        private void Search(string tobeSearch)
        {
            // Blank or whitespace-only text that is not the placeholder does nothing, and the
            // placeholder only clears the local copy, so no search runs for it. Otherwise the
            // search runs forward from the input position and, if that finds nothing, again from
            // position 0, so it wraps around. Example: with the caret at 50 and the only match at
            // 10, the first Find returns -1, the second returns 10, and the text from 10 is
            // selected.
            if (tobeSearch == null || !string.IsNullOrEmpty(tobeSearch.Trim()) || tobeSearch == Constant.EditRuleRepository.TypeToSearchText)
            {
                if (tobeSearch == Constant.EditRuleRepository.TypeToSearchText)
                {
                    tobeSearch = string.Empty;
                }
                else
                {
                    // FindOptions.NoMessageBox stops the editor from showing its own not-found
                    // message; this method shows GEN_05 itself when both attempts fail.
                    int position = this.EditorControl.Find(tobeSearch, this.EditorControl.InputPosition.TextPosition, FindOptions.NoMessageBox);

                    if (position != -1)
                    {
                        this.EditorControl.Select(position, tobeSearch.Length);
                    }

                    if (position == -1)
                    {
                        position = this.EditorControl.Find(tobeSearch, 0, FindOptions.NoMessageBox);

                        if (position != -1)
                        {
                            this.EditorControl.Select(position, tobeSearch.Length);
                        }
                        else
                        {
                            MsgBox.Show(MessageResource.GEN_05, System.Windows.Forms.MessageBoxIcon.Error);
                            this.txtSearchRich.Focus();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Handles the Click event of the formatPainter control.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void formatPainter_Click(object sender, EventArgs e)
        {
            // formatPressed is set after copyFormat even when copyFormat captured nothing because
            // the selection had mixed formatting.
            formatPainter.BackColor = Color.Azure;
            copyFormat();
            formatPressed = true;
        }

        /// <summary>
        /// Copies the format.
        /// </summary>
        private void copyFormat()
        {
            // Formatting is captured only when every attribute has one common value across the
            // selection. With mixed formatting, sel keeps whatever it held before, which may be
            // null or an earlier snapshot. Otherwise nine character attributes are copied into a
            // new, separate Selection.
            EditorControl.Selection.Culture = CultureInfo.InvariantCulture;
            if (EditorControl.Selection.IsCommonValueSelected(Selection.Attribute.All))
            {
                sel = new Selection();
                sel.Baseline = EditorControl.Selection.Baseline;
                sel.Bold = EditorControl.Selection.Bold;
                sel.FontName = EditorControl.Selection.FontName;
                sel.FontSize = EditorControl.Selection.FontSize;
                sel.ForeColor = EditorControl.Selection.ForeColor;
                sel.Italic = EditorControl.Selection.Italic;
                sel.Strikeout = EditorControl.Selection.Strikeout;
                sel.TextBackColor = EditorControl.Selection.TextBackColor;
                sel.Underline = EditorControl.Selection.Underline;
            }
        }

        /// <summary>
        /// Pastes the format.
        /// </summary>
        private void pasteFormat()
        {
            try
            {
                // Assigns the stored Selection to the editor once and then clears it, so later
                // calls do nothing until copyFormat captures again.
                if (EditorControl != null && sel != null)
                {
                    EditorControl.Selection = sel;
                    sel = null;
                }
            }
            catch (Exception ex)
            {
                ApplicationLog.WriteLog(ex);
                MsgBox.Show(MessageResource.GEN_02, ex);
            }
        }

        /// <summary>
        /// Handles the DragDrop event of the EditorControl control.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="DragEventArgs" /> instance containing the event data.</param>
        private void EditorControl_DragDrop(object sender, DragEventArgs e)
        {
            try
            {
                // During a document import the drop is left alone; otherwise
                // ActionAutoTag.UnLoadEventsOfSourceDocument is called.
                bool isImport = false;
                isImport = isImportDocuments;
                if (!isImport)
                {
                    iFile.iFileCustom.Utility.ActionAutoTag.UnLoadEventsOfSourceDocument();
                }
            }
            catch (Exception ex)
            {
                iFile.iFileCustom.Utility.ApplicationLog.WriteLog(ex);
                iFile.iFileCustom.Utility.MsgBox.Show(MessageResource.GEN_02, ex);
            }
        }

        /// <summary>
        /// Gets the source document window form.
        /// </summary>
        /// <returns>Form.</returns>
        public static Form GetSourceDocumentWindowForm()
        {
            // Returns the first open form whose Name is exactly ImportSourceDocument, compared
            // case-sensitively, or null when no such form is open.
            foreach (Form form in Application.OpenForms)
            {
                if (form.Name.Equals("ImportSourceDocument"))
                {
                    return form;
                }
            }

            return null;
        }

        #endregion "Paint events"

        /// <summary>
        /// Handles the ImageRightClicked event of the EditorControl control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="ImageEventArgs" /> instance containing the event data.</param>
        private void EditorControl_ImageRightClicked(object sender, ImageEventArgs e)
        {
            try
            {
                // The cursor position is converted to this form's client coordinates because Show
                // places the menu relative to the control passed to it.
                this.contextMenuImageRightClick.Show(this, this.PointToClient(Cursor.Position));
            }
            catch (Exception ex)
            {
                iFile.iFileCustom.Utility.ApplicationLog.WriteLog(ex);
                iFile.iFileCustom.Utility.MsgBox.Show(MessageResource.GEN_02, ex);
            }
        }

        /// <summary>
        /// Enables every table command when the input position is inside a table and disables all
        /// of them otherwise, the insert-table item included.
        /// </summary>
        private void MenuTable_Popup(object sender, EventArgs e)
        {
            try
            {
                Table curTable = this.EditorControl.Tables.GetItem();
                if (curTable != null)
                {
                    StripMenuDeleteTable.Enabled = true;
                    StripMenuInsTable.Enabled = true;
                    StripMenuInsCols.Enabled = true;
                    StripMenuInsRows.Enabled = true;
                    StripMenuMergeCells.Enabled = true;
                    StripMenuSplitCells.Enabled = true;
                    StripMenuTablePropert.Enabled = true;
                    StripMenuColumnLeft.Enabled = true;
                    StripMenuColumnRight.Enabled = true;
                    StripMenuRowAbove.Enabled = true;
                    StripMenuRowBelow.Enabled = true;
                }
                else
                {
                    StripMenuDeleteTable.Enabled = false;
                    StripMenuInsTable.Enabled = false;
                    StripMenuInsCols.Enabled = false;
                    StripMenuInsRows.Enabled = false;
                    StripMenuMergeCells.Enabled = false;
                    StripMenuSplitCells.Enabled = false;
                    StripMenuTablePropert.Enabled = false;
                    StripMenuColumnLeft.Enabled = false;
                    StripMenuColumnRight.Enabled = false;
                    StripMenuRowAbove.Enabled = false;
                    StripMenuRowBelow.Enabled = false;
                }
            }
            catch (Exception ex)
            {
                iFile.iFileCustom.Utility.ApplicationLog.WriteLog(ex);
                iFile.iFileCustom.Utility.MsgBox.Show(MessageResource.GEN_02, ex);
            }
        }
    }
}
