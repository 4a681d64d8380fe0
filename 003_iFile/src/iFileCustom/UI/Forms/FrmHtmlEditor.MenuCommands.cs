/*
 * Sets up the editor form and routes its menu commands. On load, the form picks which menus to
 * show and the zoom to use, based on its title text and on whether documents are being imported.
 * If settings fail to load, it closes itself instead. Menu and context-menu clicks pass the
 * clicked item's Tag string to ExecuteCommand, which forwards it to the file, edit, view, format
 * and table handlers. Save-as writes the TextControl document as PDF or Word and keeps the shared
 * IsDocumentDirty flag in step with each save's outcome. For the review-copy form, the Word save
 * runs inside a progress form through ReviewCopySaveMS.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;

using iFile.iFileCustom.Utility;
using System.Web;
using System.IO;
using static iFile.iFileCustom.Classes.Constant;
using iFile.iFileCustom.Classes;
using TXTextControl;
using iFile.iFileCore.Classes;
using iFile.iFileCore.UI.Forms;
using static iFile.iFileCore.UI.Forms.ProgressForm;
using System.Security.Policy;
using System.Drawing.Imaging;
using Point = System.Drawing.Point;
using PointF = System.Drawing.PointF;
using iFile.iFileCustom.UI.UserControls;
using System.Reflection;
using Button = System.Windows.Forms.Button;
using CheckBox = System.Windows.Forms.CheckBox;

namespace iFile.iFileCustom.UI.Forms
{
    public partial class FrmHtmlEditor : BaseForm
    {
        /// <summary>
        /// Turns on the auto-tag UI: shows the auto-tag and attach/detach buttons, the legend and
        /// the row-wise option, hides the note-column box and disables Save. Each mouse-up and
        /// drag-over handler is removed before it is added. .NET delegate removal matches on target
        /// and method, so calling this more than once still leaves exactly one subscription per
        /// event, and the handlers never fire twice.
        /// </summary>
        private void EnableAutotaging()
        {

            buttonAutoTag.Enabled = true;
            buttonAutoTag.Visible = true;
            btnAttachDetach.Visible = true;
            chkBoxNoteColumn.Visible = false;
            StripMenuSave.Enabled = false;
            EditorControl.MouseUp -= new MouseEventHandler(EditorControl_MouseUp);
            EditorControl.MouseUp += new MouseEventHandler(EditorControl_MouseUp);
            EditorControl.DragOver -= new DragEventHandler(EditorControl_DragOver);
            EditorControl.DragOver += new DragEventHandler(EditorControl_DragOver);
            legendToolStripMenuItem.Visible = true;
            chkBoxRowWise.Visible = true;
        }

        private void FrmHtmlEditor_Load(object sender, EventArgs e)
        {
            try
            {
                // When settings fail to load, the rest of the setup is skipped. The close is
                // queued with BeginInvoke so it runs after Load returns, not from inside the Load
                // event. The forceClosed flag is set before closing, and the title is swapped to a
                // marker string in the meantime.
                var _bLoadedSettings = LoadSettings();
                if (!_bLoadedSettings)
                {
                    this.BeginInvoke((System.Action)(delegate ()
                    {
                        this._eVent.forceClosed = true;
                        this.Close();
                    }));
                    this.Text = "forcedClose";

                    return;
                }
                tableLayoutPanel1.Visible = false;
                txtSearchRich.Text = EditRuleRepository.TypeToSearchText;
                txtSearchRich.Font = new System.Drawing.Font(txtSearchRich.Font, FontStyle.Regular);
                // The active sheet of the shared workbook is cast with "as". If the active sheet
                // is not a Worksheet, curWk is null, and reading Name throws into the general
                // handler below, which logs the error and shows the message.
                curWk = CommonData._WORKBOOK.ActiveSheet as Worksheet;
                var curWkName = curWk.Name;
                if (!isImportDocuments)
                {
                    // The window title selects the mode. The "Human Readable Output" title hides
                    // Save, ticks the draft-copy item, disables New and fixes zoom at 100. Any
                    // other title shows Save and hides the draft-copy item.
                    if (this.Text == "Human Readable Output")
                    {
                        this.StripMenuSave.Visible = false;
                        this.draftCopy.Checked = true;
                        this.EditorControl.ZoomFactor = 100;
                        this.zoomControl1.Value = EditorControl.ZoomFactor;
                        this.StripMenuNew.Enabled = false;
                    }
                    else
                    {
                        this.EditorControl.ZoomFactor = 100;
                        this.StripMenuSave.Visible = true;
                        this.draftCopy.Visible = false;
                    }
                    // Note and footnote editors hide "Save As" and reuse the zoom factor stored
                    // from an earlier session. A stored value of 0 means nothing was kept, so it
                    // falls back to 100. For example, storedZoomFactor 75 gives zoom 75, and the
                    // zoom control is then synced to it.
                    if (this.Text == "Note Textblock" || this.Text == "Footnote")
                    {
                        this.saveFileAsToolStripMenuItem.Visible = false;
                        if (storedZoomFactor == 0)
                        {
                            this.EditorControl.ZoomFactor = 100;
                        }
                        else
                        {
                            this.EditorControl.ZoomFactor = storedZoomFactor;
                        }
                        this.zoomControl1.Value = EditorControl.ZoomFactor;
                    }
                    else
                    {
                        this.saveFileAsToolStripMenuItem.Visible = true;
                        this.StripMenuNew.Visible = true;
                    }
                }
                else
                {
                    // In import mode, the title checks are skipped. Only the draft-copy item is
                    // hidden and zoom is reset to 100.
                    this.draftCopy.Visible = false;
                    this.EditorControl.ZoomFactor = 100;
                }
                // The caret moves to the document start and the dirty flag is cleared before
                // tables are auto-fitted. This way, the setup steps above do not count as user
                // edits.
                this.EditorControl.InputPosition = new InputPosition(0);
                IsDocumentDirty = false;
                ExecuteCommand("AutoFitTable");
            }
            catch (System.Reflection.TargetInvocationException exc)
            {
                throw exc.InnerException;
            }
            catch (Exception exc)
            {
                ApplicationLog.WriteLog(exc);
                MsgBox.Show(MessageResource.GEN_02, exc);
            }
        }

        /// <summary>
        /// Central dispatcher for the Tag strings of menu items. Matching is exact and
        /// case-sensitive, so "removeHeader" and "RemoveHeader" are different commands. Each known
        /// tag is passed unchanged to one handler group. An unknown tag matches no case and does
        /// nothing. Page orientation, section break, header and footer removal and the ruler tags
        /// are grouped with the table commands but go to FileDocuments.
        /// </summary>
        private void ExecuteCommand(string Command)
        {
            switch (Command)
            {
                //File
                case "OpenFile":
                    FileDocuments("OpenFile");
                    break;
                case "SaveText":
                    FileDocuments("SaveText");
                    break;
                case "SaveFileAs":
                    FileDocuments("SaveFileAs");
                    break;
                case "PageSetup":
                    FileDocuments("PageSetup");
                    break;
                case "Print":
                    FileDocuments("Print");
                    break;
                case "PrintPrev":
                    FileDocuments("PrintPrev");
                    break;
                case "Exit":
                    FileDocuments("Exit");
                    break;
                //Edit
                case "Undo":
                    EditDocument("Undo");
                    break;
                case "Redo":
                    EditDocument("Redo");
                    break;
                case "Cut":
                    EditDocument("Cut");
                    break;
                case "Copy":
                    EditDocument("Copy");
                    break;
                case "Paste":
                    EditDocument("Paste");
                    break;
                case "Delete":
                    EditDocument("Delete");
                    break;
                case "SelectAll":
                    EditDocument("SelectAll");
                    break;
                case "Find":
                    EditDocument("Find");
                    break;
                case "Replace":
                    EditDocument("Replace");
                    break;
                case "JumptoPage":
                    EditDocument("JumptoPage");
                    break;
                //View
                case "FormatBr":
                    ShowHideBars("FormatBr");
                    break;
                case "StatusBr":
                    ShowHideBars("StatusBr");
                    break;
                case "HrRular":
                    ShowHideBars("HrRular");
                    break;
                case "VrRular":
                    ShowHideBars("VrRular");
                    break;
                case "25%":
                    SetZoomFactor("25%");
                    break;
                case "50%":
                    SetZoomFactor("50%");
                    break;
                case "75%":
                    SetZoomFactor("75%");
                    break;
                case "100%":
                    SetZoomFactor("100%");
                    break;
                //Format
                case "FontDlg":
                    DocumentFormatting("FontDlg");
                    break;
                case "Para":
                    DocumentFormatting("Para");
                    break;
                case "BulNum":
                    DocumentFormatting("BulNum");
                    break;
                case "TextColor":
                    DocumentFormatting("TextColor");
                    break;
                case "TextBgColor":
                    DocumentFormatting("TextBgColor");
                    break;
                case "DocumentBg":
                    DocumentFormatting("DocumentBg");
                    break;
                case "IncIndent":
                    DocumentFormatting("IncIndent");
                    break;
                case "DecIndent":
                    DocumentFormatting("DecIndent");
                    break;
                //Table
                case "InsTable":
                    TableFormatting("InsTable");
                    break;
                case "ColumnLeft":
                    TableFormatting("ColumnLeft");
                    break;
                case "ColRight":
                    TableFormatting("ColRight");
                    break;
                case "RowAbove":
                    TableFormatting("RowAbove");
                    break;
                case "RowBelow":
                    TableFormatting("RowBelow");
                    break;
                case "DelTable":
                    TableFormatting("DelTable");
                    break;
                case "AutoFitTable":
                    TableFormatting("AutoFitTable");
                    break;
                case "AutoFitSingleTable":
                    TableFormatting("AutoFitSingleTable");
                    break;
                case "DeleteCol":
                    TableFormatting("DeleteCol");
                    break;
                case "DelRow":
                    TableFormatting("DelRow");
                    break;
                case "MergeCells":
                    TableFormatting("MergeCells");
                    break;
                case "SplitCells":
                    TableFormatting("SplitCells");
                    break;
                case "TableProp":
                    TableFormatting("TableProp");
                    break;
                case "AutoTag":
                    TableFormatting("AutoTag");
                    break;
                case "AutoTagWithNotes":
                    TableFormatting("AutoTagWithNotes");
                    break;
                case "AutoTagDimension":
                    TableFormatting("AutoTagDimension");
                    break;
                case "AutoTagDimensionWithNotes":
                    TableFormatting("AutoTagDimensionWithNotes");
                    break;
                case "LandScape":
                    FileDocuments("LandScape");
                    break;
                case "SectionBreak":
                    FileDocuments("SectionBreak");
                    break;
                case "Portrait":
                    FileDocuments("Portrait");
                    break;
                case "removeHeader":
                    FileDocuments("removeHeader");
                    break;
                case "removeFooter":
                    FileDocuments("removeFooter");
                    break;
                case "horizontalRuler":
                    FileDocuments("horizontalRuler");
                    break;
                case "verticalRuler":
                    FileDocuments("verticalRuler");
                    break;

            }
        }

        /// <summary>
        /// Runs the command named by the clicked item's Tag. Unlike ContextMenu_Click, there is no
        /// null check. An item without a Tag, or a sender that is not a ToolStripMenuItem, throws a
        /// NullReferenceException, which is logged and reported as a general error.
        /// </summary>
        private void Menu_Click(object sender, EventArgs e)
        {
            try
            {
                ToolStripMenuItem objMenu = sender as ToolStripMenuItem;
                ExecuteCommand(objMenu.Tag.ToString());
            }
            catch (Exception exc)
            {
                ApplicationLog.WriteLog(exc);
                MsgBox.Show(MessageResource.GEN_02, exc);
            }
        }

        private void SaveFileAs()
        {
            // A document holding only a single line break counts as empty, so the user gets an
            // error and no dialog opens.
            if (EditorControl.Text == "" || EditorControl.Text.Equals("\r\n"))
            {
                MsgBox.Show(MessageResource.BP03_04_EM01, MessageBoxIcon.Error);
            }
            else
            {
                SaveFileDialog diagSaveConfig = new SaveFileDialog();
                diagSaveConfig.Filter = "PDF Files | *.pdf|MS-Word File (*.doc)| *.doc";
                diagSaveConfig.Title = "Save file as";
                DialogResult result = diagSaveConfig.ShowDialog();
                if (result == DialogResult.OK)
                {
                    string saveFilePath = diagSaveConfig.FileName;
                    try
                    {
                        // The format is chosen from the extension of the chosen file, lower-cased
                        // so that ".PDF" and ".Doc" also match. A name typed with any other
                        // extension reaches the default case and is rejected with GEN_15.
                        switch (Path.GetExtension(diagSaveConfig.FileName).ToLower())
                        {
                            case ".doc":
                                // The review-copy form does not save directly. It hands the path
                                // to ReviewCopySaveMS, which runs inside a progress form. The
                                // break inside the if leaves the switch, so the direct Word save
                                // below is skipped for that form.
                                if (this.Name == "frmReviewCopy")
                                {
                                    object saveasFile = saveFilePath as object;
                                    ProgressForm pf = new ProgressForm(ReviewCopySaveMS, saveasFile, "", "Saving Review Copy", string.Empty, "Please Wait");
                                    pf.RunProgressForm();
                                    break;
                                }
                                try
                                {
                                    EditorControl.Save(saveFilePath, StreamType.MSWord);
                                    MsgBox.Show(MessageResource.GEN_07, MessageBoxIcon.Information);
                                    IsDocumentDirty = false;
                                }
                                catch (Exception ex)
                                {
                                    // A file locked by another process is detected by the
                                    // exception message prefix and gets the GEN_17 message without
                                    // logging. Every other failure is logged and shown as a
                                    // general error.
                                    if (ex.Message.StartsWith("The process cannot access the file"))
                                    {
                                        MsgBox.Show(MessageResource.GEN_17, MessageBoxIcon.Error);
                                    }
                                    else
                                    {
                                        ApplicationLog.WriteLog(ex);
                                        MsgBox.Show(MessageResource.GEN_02, ex);
                                    }
                                }
                                break;
                            case ".pdf":
                                try
                                {
                                    EditorControl.Save(saveFilePath, StreamType.AdobePDF);
                                    MsgBox.Show(MessageResource.GEN_07, MessageBoxIcon.Information);
                                    IsDocumentDirty = false;
                                }
                                catch
                                {
                                    MsgBox.Show(MessageResource.GEN_17, MessageBoxIcon.Error);
                                }
                                break;
                            default:
                                MsgBox.Show(MessageResource.GEN_15, MessageBoxIcon.Error);
                                break;
                        }
                    }
                    catch (Exception exc)
                    {
                        ApplicationLog.WriteLog(exc);
                        MsgBox.Show(MessageResource.GEN_02, exc);
                    }
                }
                else if (result == DialogResult.Cancel)
                {
                    // Cancelling the dialog marks the document dirty, so it still counts as
                    // unsaved. Any other non-OK result leaves the flag as it was.
                    IsDocumentDirty = true;
                }
                diagSaveConfig.Dispose();
            }
        }

        /// <summary>
        /// Runs as the progress form's work method, with the target path passed as an object.
        /// Progress advances in fixed steps before and after the save.
        /// </summary>
        public void ReviewCopySaveMS(object objFileName)
        {
            IncrementProgressForDocumentLoad(11);
            string saveFilePath = Convert.ToString(objFileName);
            IncrementProgressForDocumentLoad(2);
            try
            {
                // A document with at least one table goes through ActionWordPageNumbers.ReadData.
                // A failure there is logged and shown and sets dirty, and nothing is retried. A
                // document without tables is saved as plain Word.
                bool hasTable = EditorControl.Tables.Count > 0 ? true : false;
                if (hasTable)
                {
                    try
                    {
                        ActionWordPageNumbers.ReadData(EditorControl, saveFilePath);
                        IsDocumentDirty = false;

                    }
                    catch (Exception Ex)
                    {
                        IsDocumentDirty = true;
                        ApplicationLog.WriteLog(Ex);
                        MsgBox.Show(MessageResource.GEN_02, Ex);
                    }
                }
                else
                {
                    try
                    {
                        EditorControl.Save(saveFilePath, StreamType.MSWord);
                        IsDocumentDirty = false;
                    }
                    catch
                    {
                        IsDocumentDirty = true;
                        throw;
                    }
                }
            }
            catch
            {
                // Fallback for errors raised outside the table branch: a failed table-free save,
                // or an exception from reading the table count. A second failure sets dirty and is
                // reported; a locked file is told apart by its message prefix.
                try
                {
                    EditorControl.Save(saveFilePath, StreamType.MSWord);
                    IsDocumentDirty = false;
                }
                catch (Exception Ex)
                {
                    IsDocumentDirty = true;
                    if (Ex.Message.StartsWith("The process cannot access the file"))
                    {
                        MsgBox.Show(MessageResource.GEN_17, MessageBoxIcon.Error);
                    }
                    else
                    {
                        ApplicationLog.WriteLog(Ex);
                        MsgBox.Show(MessageResource.GEN_02, Ex);
                    }
                }
            }
            IncrementProgressForDocumentLoad(1);
        }

        /// <summary>
        /// Writes page numbers into column 2 of the first table only, because the loop breaks after
        /// one pass. The TextControl passed in is returned.
        /// </summary>
        private TextControl ChangeIndexPageNumbers(List<int> pgNumList, TextControl txc)
        {
            TableCollection tables = txc.Tables;
            int index = 0, k = 0;
            foreach (Table tb in tables)
            {
                index = 0;
                k = 0;
                // Rows are walked from row 1, with two counters: index for the row and k for the
                // next page number. A row whose column-1 text is one of the listed section
                // captions, or starts with one of the listed prefixes, gets no number. For such a
                // row, k is decremented before the shared increment, so it stays put. The loop
                // ends once every number is placed, so it visits pgNumList.Count rows plus the
                // heading rows. For example, with [3, 5] and rows "Notes", "Cash", "Revenue", row
                // 1 is skipped and rows 2 and 3 receive "     3" and "     5". An empty list
                // writes nothing.
                while (k < pgNumList.Count)
                {
                    string tbCaption = tb.Cells.GetItem(index + 1, 1).Text.TrimStart();
                    if (tbCaption == "Notes" || tbCaption == "Disclosure"
                        || tbCaption == "General" || tbCaption == "Statement"
                        || tbCaption == "Nota-nota" || tbCaption == "Pendedahan"
                         || tbCaption == "Am" || tbCaption == "Penyata-penyata")
                    {
                        k = k - 1;
                    }
                    else if (tbCaption.StartsWith("Notes to financial statements ") || tbCaption.StartsWith("Detailed Tagging")
                        || tbCaption.StartsWith("Text Block(s)"))
                    {
                        k = k - 1;
                    }
                    else
                    {
                        // Each number is written with five leading spaces and replaces the cell's
                        // previous text.
                        tb.Cells.GetItem(index + 1, 2).Text = "     " + pgNumList[k];
                    }
                    index++;
                    k++;
                }
                break;
            }
            return txc;
        }

        private void ContextMenu_Click(object sender, EventArgs e)
        {
            try
            {
                var objMenu = sender as ToolStripMenuItem;
                // Items without a Tag are ignored, so clicking them runs no command and raises no
                // error.
                if (objMenu.Tag != null)
                    ExecuteCommand(objMenu.Tag.ToString());
            }
            catch (Exception exc)
            {
                ApplicationLog.WriteLog(exc);
                MsgBox.Show(MessageResource.GEN_02, exc);
            }
        }

        private void EditorControl_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                // Only acts in row-wise mode. The Up key moves the selection to the row above.
                // Every other released key, including Down and ordinary typing, runs the
                // row-select logic for the current position.
                if (chkBoxRowWise.Checked)
                {
                    if (e.KeyCode == Keys.Up)
                    {
                        RowUpperOnClick();
                    }
                    else
                    {
                        RowSelectOnClick();

                    }
                }
            }
            catch (Exception exc)
            {
                ApplicationLog.WriteLog(exc);
                MsgBox.Show(MessageResource.GEN_02, exc);
            }
        }
        private void JumpToPage()
        {
            // Opens the go-to-page dialog modally and passes this form to its constructor. The
            // method returns once the dialog is closed.
            FrmGoToPage goToPage = new FrmGoToPage(this);
            goToPage.ShowDialog();

        }
    }
}
