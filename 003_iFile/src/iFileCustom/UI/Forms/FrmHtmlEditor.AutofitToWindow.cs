/*
 * Fits table columns to the printable page width, turns form-feed characters into paragraph page
 * breaks, and runs the editor's context menu, search box, save button and disposal. The three
 * AutofitToWindow overloads share one calculation: put the caret in the table's first cell, read
 * the page size and margins of that cell's section in twips, and scale every column by the same
 * ratio so the widths add up to the printable width. They differ in which tables they handle and
 * whether tables with zero-width columns are skipped. Each overload ends by marking the document
 * dirty.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO.Compression;
using System.Linq;
using System.Xml.XPath;
using System.Runtime.ExceptionServices;
using System.Security;
using System.Windows.Forms;
using System.Xml.Linq;
using iFile.iFileCore.UI.Forms;
using iFile.iFileCustom.Classes;
using static iFile.iFileCustom.Classes.Constant;
using iFile.iFileCustom.Utility;
using TXTextControl;
using Table = TXTextControl.Table;

namespace iFile.iFileCustom.UI.Forms
{
    public partial class FrmHtmlEditor : BaseForm
    {
        private void SearchPageBreak()
        {
            // Find returns the position of the match or -1, and a match is left selected, so the
            // loop below works on that selection.
            var PageSearched = EditorControl.Find("\f", 0, FindOptions.Reverse);
            var tabl = EditorControl.Tables.GetItem();
          
            // The form-feed conversion runs only when Tables.GetItem() returns null.
            if (tabl == null)
            {
                while (PageSearched != -1)
                {
                    // Clearing the selected form feed deletes it, and the page break it stood for
                    // moves to the paragraph's PageBreakBefore flag.
                    EditorControl.Selection.Text = "";
                    EditorControl.Selection.ParagraphFormat.PageBreakBefore = true;
                    PageSearched = EditorControl.Find("\f", PageSearched + 1, FindOptions.Reverse);
                }
                // Puts the caret back at the start of the document once no form feed is left to
                // find.
                EditorControl.Selection.Start = 0;
            }


        }
        private void AutofitToWindow(TextControl txc)
        {

            // Twips are set first so page size and margins are read in the unit of the column
            // widths.
            txc.PageUnit = MeasuringUnit.Twips;
            foreach (Table tb in txc.Tables)
            {
                if (tb != null)
                {
                    // A table with any zero-width column is left untouched (see
                    // CheckTableForMergedCells).
                    if (CheckTableForMergedCells(tb))
                        continue;
                    // Only tables whose OuterMostTable is null are scaled.
                    if (tb.OuterMostTable != null)
                        continue;

                    // Moving the caret into cell (1,1) makes InputPosition point at the table, so
                    // the section read next is the one holding the table and its page format.
                    txc.Focus();
                    txc.Selection.Start = tb.Cells.GetItem(1, 1).Start;
                    Section section = txc.Sections[txc.InputPosition.Section];

                    bool boolken = section.Format.Landscape;
                    var margins = section.Format.PageMargins;
                    // Printable width is page width minus left and right margins, e.g. 12240 -
                    // (1440 + 1440) = 9360.
                    double pagewidth = section.Format.PageSize.Width - (margins.Left + margins.Right);
                    double tableWidth = 0;
                    foreach (TableColumn column in tb.Columns)
                    {
                        tableWidth = tableWidth + column.Width;

                    }

                    // Ratio applied to every column, e.g. 9360 / 18720 = 0.5 halves each width. A
                    // zero total gives infinity, so the conversion below throws and that column
                    // keeps its width.
                    double multiplier = pagewidth / tableWidth;

                    foreach (TableColumn column in tb.Columns)
                    {
                        try
                        {
                            // Convert.ToInt32 rounds to the nearest integer, e.g. a 1000-twip
                            // column at ratio 0.5 becomes 500. A NaN or out-of-range product
                            // throws, and the empty catch leaves that column's width unchanged.
                            int mynew = Convert.ToInt32(column.Width * multiplier);
                            column.Width = mynew;
                        }
                        catch
                        {

                        }
                    }
                }
            }
            // Marks the document modified and passes the control's current undo state.
            SetDocumentDirty(true, EditorControl.CanUndo);
        }
        /// <summary>
        /// Scales a single table. Unlike the TextControl overload, it does not skip tables with
        /// zero-width columns and does not focus the control first.
        /// </summary>
        private void AutofitToWindow(Table tb)
        {

            // Twips must be set before reading page size, margins and column widths so all three
            // use the same unit.
            EditorControl.PageUnit = MeasuringUnit.Twips;

            if (tb != null)
            {
                // Only a table whose OuterMostTable is null is scaled.
                if (tb.OuterMostTable != null)
                    return;

                // Placing the caret in the first cell makes InputPosition.Section the section that
                // holds this table.
                EditorControl.Selection.Start = tb.Cells.GetItem(1, 1).Start;
                Section section = EditorControl.Sections[EditorControl.InputPosition.Section];

                var margins = section.Format.PageMargins;
                double pagewidth = section.Format.PageSize.Width - (margins.Left + margins.Right);
                double tableWidth = 0;
                foreach (TableColumn column in tb.Columns)
                {
                    tableWidth = tableWidth + column.Width;

                }

                // For example, a 9360-twip printable width and columns totalling 4680 give 2.0,
                // which doubles every column.
                double multiplier = pagewidth / tableWidth;

                foreach (TableColumn column in tb.Columns)
                {
                    try
                    {
                        int mynew = Convert.ToInt32(column.Width * multiplier);
                        column.Width = mynew;
                    }
                    catch
                    {

                    }
                }
            }
            SetDocumentDirty(true, EditorControl.CanUndo);

        }
        /// <summary>
        /// Works like the TextControl overload, but only scales tables whose first cell is on page
        /// strpg or later.
        /// </summary>
        private void AutofitToWindow(TextControl txc, int strpg)
        {

            txc.PageUnit = MeasuringUnit.Twips;
            foreach (Table tb in txc.Tables)
            {
                if (tb != null)
                {
                    if (CheckTableForMergedCells(tb))
                        continue;
                    if (tb.OuterMostTable != null)
                        continue;

                    txc.Focus();
                    txc.Selection.Start = tb.Cells.GetItem(1, 1).Start;
                    // The page number is read after the caret is moved into cell (1,1), so it is
                    // the page where the table begins.
                    int page = txc.InputPosition.Page;
                    if (page >= strpg)
                    {
                        Section section = txc.Sections[txc.InputPosition.Section];

                        bool boolken = section.Format.Landscape;
                        var margins = section.Format.PageMargins;
                        double pagewidth = section.Format.PageSize.Width - (margins.Left + margins.Right);
                        double tableWidth = 0;
                        foreach (TableColumn column in tb.Columns)
                        {
                            tableWidth = tableWidth + column.Width;

                        }

                        double multiplier = pagewidth / tableWidth;

                        foreach (TableColumn column in tb.Columns)
                        {
                            try
                            {
                                int mynew = Convert.ToInt32(column.Width * multiplier);
                                column.Width = mynew;
                            }
                            catch
                            {

                            }
                        }
                    }
                }
            }
            SetDocumentDirty(true, EditorControl.CanUndo);
        }
        /// <summary>
        /// Returns true as soon as one column has width 0, and false for a table with no zero-width
        /// column.
        /// </summary>
        private bool CheckTableForMergedCells(Table tb)
        {

            foreach (TableColumn column in tb.Columns)
            {
                if (column.Width == 0)
                {
                    return true;
                }
            }
            return false;
        }

        private void ContextMenuEditor_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Cursor.Position is in screen coordinates. It is converted to the editor's client
            // coordinates so it can be offset by the text part's location below.
            Point myPoint = this.EditorControl.PointToClient(Cursor.Position);
            Point outPoint;
            IFormattedText SelectedText = this.EditorControl.TextParts.GetItem(out outPoint);
            // Subtracting the point returned by GetItem makes the cursor position relative to that
            // text part, which is the frame MisspelledWords.GetItem uses.
            Point ChangedPoint = new Point(myPoint.X - outPoint.X, myPoint.Y - outPoint.Y);
            MisspelledWord spellCheckWrd = SelectedText.MisspelledWords.GetItem(ChangedPoint);

            ToolStripMenuItem menuItem;

            // When the cursor is over a misspelled word, the menu is rebuilt with only spelling
            // entries. New menu items with fresh Click handlers are created each time the menu
            // opens.
            if (spellCheckWrd != null)
            {
                ContextMenuEditor.Items.Clear();
                ContextMenuEditor.Items.Add(new ToolStripSeparator());
                menuItem = new ToolStripMenuItem("Spell Check Dialog...");
                menuItem.Click += new EventHandler(spellCheckDialog_Click);
                ContextMenuEditor.Items.Add(menuItem);

                menuItem = new ToolStripMenuItem("Options...");
                menuItem.Click += new EventHandler(optionsDialog_Click);
                ContextMenuEditor.Items.Add(menuItem);
            }
            else
            {
                // Otherwise the standard editing and table items are restored, because the
                // spelling branch may have cleared them on an earlier opening.
                ContextMenuEditor.Items.Clear();
                this.ContextMenuEditor.Items.AddRange(new ToolStripItem[] {
            this.ContextMenuCut,
            this.ContextMenuCopy,
            this.ContextMenuPaste,
            this.ContextMenuChar,
            this.toolStripSeparator6,
            this.splitCellsToolStripMenuItem,
            this.mergeCellsToolStripMenuItem,
            this.ContextAutoFit,
            this.ContextMenuTablePropties,
            this.tableToolStripMenuItem1,
            this.ContextMenuDeleteTable});
                this.ContextMenuEditor.Name = "ContextMenuEditor";
                this.ContextMenuEditor.Size = new System.Drawing.Size(160, 230);
            }

        }

        private void spellCheckDialog_Click(object sender, EventArgs e)
        {
        }

        private void optionsDialog_Click(object sender, EventArgs e)
        {
        }



        private void txtSearchRich_Enter(object sender, EventArgs e)
        {
            RichTextBox sndr = sender as RichTextBox;
            if (sndr != null)
            {
                if (!string.IsNullOrEmpty(sndr.Text))
                {
                    // The box is cleared only while it still shows the placeholder text in regular
                    // style, so text the user typed is kept.
                    if (sndr.Text == EditRuleRepository.TypeToSearchText && sndr.Font.Style == FontStyle.Regular)
                    {
                        sndr.Font = new Font(sndr.Font, FontStyle.Regular);
                        sndr.Text = string.Empty;
                    }
                }
            }
        }

        private void txtSearchRich_KeyDown(object sender, KeyEventArgs e)
        {
            RichTextBox sndr = sender as RichTextBox;
            if (sndr != null)
            {
                try
                {
                    // Ctrl+V is handled by hand so that only plain text from the clipboard goes
                    // into the box. Setting e.Handled stops the default paste.
                    if (e.Control && e.KeyCode == Keys.V)
                    {
                        string clipboardText = (string)Clipboard.GetDataObject().GetData(DataFormats.Text);
                        if (txtSearchRich.SelectedText != null && txtSearchRich.SelectedText != string.Empty)
                        {
                            // string.Replace changes every occurrence of the selected text, not
                            // only the selected span.
                            sndr.Text = sndr.Text.Replace(txtSearchRich.SelectedText, clipboardText);
                        }
                        else
                        {
                            // With no selection, the pasted text is added at the end of the box,
                            // wherever the caret is.
                            sndr.Text = sndr.Text + clipboardText;
                        }
                        e.Handled = true;
                    }

                    // Enter starts a search with the box's current text.
                    if (e.KeyCode == Keys.Enter)
                    {
                        Search(txtSearchRich.Text);
                    }
                }
                catch (Exception ex)
                {
                    // Any failure is logged and then shown to the user with the general error
                    // message.
                    ApplicationLog.WriteLog(ex);
                    MsgBox.Show(MessageResource.GEN_02, ex);
                }
            }
        }

        private void txtSearchRich_Leave(object sender, EventArgs e)
        {
            try
            {
                RichTextBox sndr = sender as RichTextBox;
                if (sndr != null)
                {
                    // An empty box gets the placeholder text back. This is the text that
                    // txtSearchRich_Enter checks for and clears.
                    if (string.IsNullOrEmpty(sndr.Text))
                    {
                        sndr.Font = new Font(sndr.Font, FontStyle.Regular);
                        sndr.Text = EditRuleRepository.TypeToSearchText;
                    }
                }
            }
            catch (Exception ex)
            {
                ApplicationLog.WriteLog(ex);
                MsgBox.Show(MessageResource.GEN_02, ex);
            }
        }


        private void btnSave_Click(object sender, EventArgs e)
        {
            // These two window titles send the document to Save As. Any other title saves in
            // place.
            if (this.Text == "Human Readable Output" || this.Text == "ImportSourceDocument")
                SaveFileAs();
            else
            {
                
                
                    // SaveData runs inside a ProgressForm, which shows a "Saving Document" wait
                    // dialog while the save runs.
                    ProgressForm progress = new ProgressForm(SaveData, string.Empty, "Saving Document", string.Empty, "Please wait...");
                    progress.RunProgressForm();
                

            }
        }
        protected override void Dispose(bool disposing)
        {
            // Event handlers and global resources are released before the designer components and
            // the base form are disposed.
            UnLoadEvents();
            DisposeGlobalResource();
            CommonUtil.DetachEvents(this);
            if (disposing && (null != components))
                components.Dispose();

            base.Dispose(disposing);
            // A garbage collection is forced after the base dispose so the freed editor resources
            // are collected right away.
            GC.Collect();
        }
    }
}
