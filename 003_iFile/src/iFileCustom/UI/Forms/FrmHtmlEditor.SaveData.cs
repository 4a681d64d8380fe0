/*
 * Prepares the rich-text editor's content to be stored in a worksheet cell, and handles opening a
 * file into the editor. SaveData first rejects an empty document, then strips images, table row
 * colours, the first paragraph's page break and all headers and footers from the live editor. It
 * saves the result as HTML, checks it against a configured size limit and checks the cell's layout
 * placeholder. It then writes the HTML into the sheet as a footnote or text block, refreshes the
 * notes preview and closes the form. RemoveBlankPages picks one of four page-delete helpers; each
 * deletes by loading an empty plain-text string over a selection.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Windows.Forms;

using iFile.iFileCore.Classes;
using iFile.iFileCore.UI;
using iFile.iFileCustom.UI.UserControls;
using iFile.iFileCustom.Utility;

namespace iFile.iFileCustom.UI.Forms
{
    public partial class FrmHtmlEditor : BaseForm
    {
        /// <summary>
        /// Walks the pages from last to first and treats a page of fewer than six characters as
        /// blank. The first and last pages have their own helpers. A middle page goes to
        /// SameSectionDeletePage when its section's landscape setting matches the next page's
        /// section, and to DifferentSectionPageDelete otherwise. After a middle deletion the loop
        /// counter is recomputed.
        /// </summary>
        private void RemoveBlankPages()
        {
            TXTextControl.PageCollection pages = EditorControl.GetPages();
            bool docInitLoaded = true;
            int count = pages.Count;
            int removedPageCount = 0;
            for (int pagecount = pages.Count; pagecount > 0; pagecount--)
            {
                if (docInitLoaded)
                {
                    // Reports one progress step per visited page, passing the current page count.
                    IncrementProgressForDocumentLoad(pages.Count);
                }

                // The threshold of six characters lets a page holding only a few paragraph marks
                // or breaks count as blank.
                if (pages[pagecount].Length < 6)
                {
                    if (pagecount == 1)
                    {
                        DeleteFirstPage(pages[pagecount]);
                    }
                    else if (pagecount == pages.Count)
                    {
                        DeleteLastPage(pages[pagecount]);
                    }
                    else if (EditorControl.Sections[pages[pagecount].Section].Format.Landscape == EditorControl.Sections[pages[pagecount + 1].Section].Format.Landscape)
                    {
                        // pages[pagecount + 1] is in range here because the last-page case has
                        // already been taken.
                        SameSectionDeletePage(pages[pagecount]);
                        // The counter is rebuilt from pages.Count as read now minus the pages
                        // already visited, plus one for the loop's decrement. Example: with
                        // pages.Count reading 9 and removedPageCount at 3, pagecount becomes 7 and
                        // the next iteration visits page 6.
                        pagecount = (pages.Count - removedPageCount) + 1;

                    }
                    else
                    {
                        DifferentSectionPageDelete(pages[pagecount]);
                        pagecount = (pages.Count - removedPageCount) + 1;

                    }

                }
                // Counts every visited page, deleted or not; the counter resets above depend on
                // this.
                removedPageCount++;
            }
        }

        /// <summary>
        /// Starts the selection two characters before the page so the characters ahead of it are
        /// removed along with the page. Any exception is swallowed so the page scan keeps going.
        /// </summary>
        private void DeleteLastPage(TXTextControl.Page page)
        {
            try
            {
                EditorControl.Selection.Start = page.Start - 2;

                // An empty page gets a one-character selection. Otherwise the page length is
                // applied only when the current selection is already longer than one character.
                if (page.Length == 0)
                {
                    EditorControl.Selection.Length = 1;
                }
                else if (EditorControl.Selection.Length > 1)
                {
                    EditorControl.Selection.Length = page.Length;
                }

                EditorControl.Focus();
                // Loading an empty plain-text string replaces the selected text with nothing;
                // every delete helper here removes text this way.
                EditorControl.Selection.Load(string.Empty, TXTextControl.StringStreamType.PlainText);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Deletes only when the first page's text, after trimming trailing CR, LF and spaces, is
        /// empty. Exceptions are swallowed.
        /// </summary>
        private void DeleteFirstPage(TXTextControl.Page page)
        {
            try
            {
                EditorControl.Selection.Start = page.Start;
                EditorControl.Selection.Length = page.Length;
                if (!string.IsNullOrEmpty(EditorControl.Selection.Text))
                {
                    // Only trailing carriage returns, line feeds and spaces are trimmed, so a tab
                    // or any other character keeps the page.
                    if (EditorControl.Selection.Text.TrimEnd(new char[] { '\r', '\n', ' ' }) == string.Empty)
                    {
                        // The deletion range is moved to begin page.Length characters before
                        // page.Start, keeping the same length.
                        EditorControl.Selection.Start = (page.Start) - page.Length;
                        EditorControl.Selection.Length = page.Length;
                        EditorControl.Focus();
                        EditorControl.Selection.Load(string.Empty, TXTextControl.StringStreamType.PlainText);
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Like DeleteLastPage, the selection starts two characters before the page. It is cleared
        /// only when its text is nothing but trailing CR, LF or spaces.
        /// </summary>
        private void DifferentSectionPageDelete(TXTextControl.Page pg)
        {
            EditorControl.Selection.Start = pg.Start - 2;
            EditorControl.Selection.Length = pg.Length;
            int length;
            if (!string.IsNullOrEmpty(EditorControl.Selection.Text))
            {
                if (EditorControl.Selection.Text.TrimEnd(new char[] { '\r', '\n', ' ' }) == "")
                {
                    length = EditorControl.Text.Length;
                    EditorControl.Focus();
                    EditorControl.Selection.Load(string.Empty, TXTextControl.StringStreamType.PlainText);

                    int length1 = EditorControl.Text.Length;
                }
            }
        }

        /// <summary>
        /// On the form named "frmReviewCopy", a page longer than one character is selected from its
        /// own start rather than two characters earlier. If the first deletion leaves the text
        /// length unchanged, a second attempt is made from two characters earlier.
        /// </summary>
        private void SameSectionDeletePage(TXTextControl.Page pg)
        {
            if (pg.Length <= 1 || this.Name != "frmReviewCopy")//For Review columns to retain one character.
            {
                EditorControl.Selection.Start = pg.Start - 2;
            }
            else
            {
                EditorControl.Selection.Start = pg.Start;
            }
            EditorControl.Selection.Length = pg.Length;
            if (!string.IsNullOrEmpty(EditorControl.Selection.Text))
            {
                if (EditorControl.Selection.Text.TrimEnd(new char[] { '\r', '\n', ' ' }) == string.Empty)
                {
                    int value1 = EditorControl.Text.Length;
                    EditorControl.Selection.Load(string.Empty, TXTextControl.StringStreamType.PlainText);
                    int value2 = EditorControl.Text.Length;
                    // Equal lengths before and after the load mean nothing was removed, so the
                    // wider range is tried.
                    if (value1 == value2)
                    {
                        EditorControl.Selection.Start = pg.Start - 2;
                        EditorControl.Selection.Length = pg.Length;
                        EditorControl.Focus();
                        EditorControl.Selection.Load(string.Empty, TXTextControl.StringStreamType.PlainText);
                    }

                }
            }
        }

        /// <summary>
        /// Activates the text parts, validates that something is present, and strips non-text
        /// content from the editor. It serialises the editor to HTML and writes it into cell
        /// COL/ROW of ws. Each failed check shows a message and returns with the form still open;
        /// only a run that reaches the end closes the form.
        /// </summary>
        private void SaveData()
        {
            TXTextControl.TextPartCollection textParts = EditorControl.TextParts;

            if (textParts != null)
            {
                textParts.Activate(EditorControl);
            }

            // A document that is empty or only one "\r\n" is refused, but only when every header
            // and footer is also empty.
            if (EditorControl.Text == string.Empty || EditorControl.Text.Equals("\r\n"))
            {
                if (IsHeaderFooterEmpty(EditorControl))
                {
                    Utility.MsgBox.Show(MessageResource.BP03_04_EM01, MessageBoxIcon.Hand);
                    return;
                }
            }

            string textUIData = String.Empty;
            try
            {
                int values = CommonData._WORKBOOK.Names.Count;
                FootNotes footNotesObj = new FootNotes();

                IncrementProgressForDocumentLoad(5);
                // A second check also catches whitespace-only text, applied only when the document
                // is marked dirty.
                if (string.IsNullOrEmpty(EditorControl.Text) || string.IsNullOrEmpty(EditorControl.Text.Trim()))
                {
                    if (IsDocumentDirty)
                    {
                        if (IsHeaderFooterEmpty(EditorControl))
                        {
                            Utility.MsgBox.Show(MessageResource.BP03_04_EM01, MessageBoxIcon.Hand);
                            return;
                        }
                    }
                }

                IncrementProgressForDocumentLoad(8);
                // These removals change the live editor content before Save, so the HTML excludes
                // images, row colours, the first page break, headers and footers.
                DeleteImages();
                IncrementProgressForDocumentLoad(8);
                DeleteTableBackColor();
                try
                {
                    // Paragraphs is indexed from 1 here; any failure while clearing the page break
                    // is ignored.
                    EditorControl.Paragraphs[1].Format.PageBreakBefore = false;
                }
                catch
                {
                }
                DeleteHeaderFooterAll();
                if (EditorControl.Selection != null)
                    EditorControl.Selection.Length = 0;

                EditorControl.Save(out textUIData, TXTextControl.StringStreamType.HTMLFormat);
                IncrementProgressForDocumentLoad(3);

                // Convert.ToInt32 returns 0 for a missing setting, so then any non-empty HTML
                // exceeds the limit and the save is refused.
                int limit = Convert.ToInt32(System.Configuration.ConfigurationManager.AppSettings["TextDataLimit"]);

                if (textUIData.Length > limit)
                {
                    //Set position to first location - if not, some issue on double refresh button click
                    EditorControl.Selection.Start = 0;
                    EditorControl.Selection.Length = 0;
                    Utility.MsgBox.Show(MessageResource.GEN_12, MessageBoxIcon.Asterisk);
                    return;
                }

                footNotesObj.HtmlText = textUIData;

                string value = String.Empty;
                try
                {
                    // Reading ws.Name probes whether the worksheet is usable; a failure aborts
                    // with message EM16.
                    value = ws.Name;
                }
                catch
                {
                    Utility.MsgBox.Show(MessageResource.BP03_04_EM16, MessageBoxIcon.Hand);
                    return;
                }
                IncrementProgressForDocumentLoad(5);
                Placeholder primaryPlaceholder = null;
                LayoutEditorBL layoutBL = new LayoutEditorBL();
                LayoutDetails layoutDetails = new LayoutDetails();
                // Loads the sheet's layouts and finds the one covering the cell. The save proceeds
                // only if that cell's placeholder exists and has the id "#TABLE#".
                List<LayoutDetails> layoutList = layoutBL.GetLayoutDetailsFromSheet(ws.Name, true);
                LayoutDetails layout = layoutBL.GetLayoutForCell(COL, ROW, ref layoutList);
                IncrementProgressForDocumentLoad(5);

                if (layout == null)
                {
                    Utility.MsgBox.Show(MessageResource.BP03_04_EM16, MessageBoxIcon.Hand);
                    return;
                }
                else
                {
                    primaryPlaceholder = layoutBL.GetPlaceholderForCell(COL, ROW, ref layout);
                    if (primaryPlaceholder == null || primaryPlaceholder.PlaceholderId != "#TABLE#")
                    {
                        Utility.MsgBox.Show(MessageResource.BP03_04_EM16, MessageBoxIcon.Hand);
                        return;
                    }
                }

                IncrementProgressForDocumentLoad(3);
                FootNotesBL footNotesBL = new FootNotesBL(FootNoteFlag);
                // In footnote mode the target cell must already hold a non-empty value. The sheets
                // are unlocked only for the write and locked again afterwards.
                if (FootNoteFlag)
                {
                    string TextBlockUITypeValues = Convert.ToString(((Microsoft.Office.Interop.Excel._Worksheet)ws).Range[COL + ROW].Value2);
                    if (TextBlockUITypeValues == null || TextBlockUITypeValues == string.Empty)
                    {
                        Utility.MsgBox.Show(MessageResource.BP03_04_EM03, MessageBoxIcon.Hand);
                        return;
                    }
                    Startup.UnlockAllSheets(ws.Name);
                    footNotesBL.SetFootNote(ws, footNotesObj, ROW, COL);
                    Startup.LockAllSheets(ws.Name);
                }
                else
                {
                    TaxonomyLoader.XsdElement elementUI = null;

                    if (primaryPlaceholder == null || primaryPlaceholder.PlaceholderId != "#TABLE#")
                    {
                        Utility.MsgBox.Show(MessageResource.BP03_04_EM16, MessageBoxIcon.Hand);
                        return;
                    }


                    // Replaces the cell placeholder with the layout's placeholder whose Primary
                    // value is "yes" in any letter case. That placeholder is used to resolve the
                    // primary element for the cell.
                    primaryPlaceholder = GetPrimaryPlaceholderFromLayout(layout);
                    PrimaryElement primaryEleUI = GetPlaceholderValue.GetPrimaryElementForCell(COL, ROW, ref ws, ref layout, primaryPlaceholder, true);


                    // The row is looked up only when a primary element was found. A primary
                    // element on a hidden row blocks the save.
                    Microsoft.Office.Interop.Excel.Range cl = primaryEleUI == null ? null : ((Microsoft.Office.Interop.Excel._Worksheet)ws).Range[primaryEleUI.Column + primaryEleUI.Row].EntireRow;
                    if (cl != null && Convert.ToBoolean(cl.EntireRow.Hidden) == true)
                    {
                        Utility.MsgBox.Show(MessageResource.BP03_04_EM16, MessageBoxIcon.Hand);
                        return;
                    }

                    if (primaryEleUI != null)
                    {
                        TaxonomyLoader.TaxonomyManaging elementUIManaging = new TaxonomyLoader.TaxonomyManaging();
                        elementUI = elementUIManaging.GetElementDetailByHref(primaryEleUI.ElHref);

                        // Only an element of text-block type is written. For other types nothing
                        // is stored and isClosingCancelled is left unchanged, but the form still
                        // closes below.
                        if (TaxonomyLoader.XbrlType.IsTextBlockType(elementUI.Type))
                        {
                            Startup.UnlockAllSheets(ws.Name);
                            footNotesBL.SetTextBlock(ws, footNotesObj, ROW, COL);
                            Startup.LockAllSheets(ws.Name);
                            isClosingCancelled = false;
                        }
                    }
                }
                IncrementProgressForDocumentLoad(8);

                #region Preview Notes

                try
                {
                    // Reaches a control named "PanelContainer" three levels into the workbook's
                    // actions pane. If its first child is a NotesPreview, it refreshes it with
                    // false when the toggle button's tag equals the footnote-text constant and
                    // true otherwise. Errors are ignored so a missing pane cannot fail the save.
                    Control ctrl = CommonData._WORKBOOK.ActionsPane.Controls[0].Controls[0].Controls["PanelContainer"];
                    if (ctrl.Controls.Count > 0)
                    {
                        if (ctrl.Controls[0].GetType() == typeof(UserControls.NotesPreview))
                        {
                            UserControls.NotesPreview notePreview = ctrl.Controls[0] as UserControls.NotesPreview;
                            bool _isTextChanged = true;
                            if (notePreview.btnTextToggle.Tag != null && notePreview.btnTextToggle.Tag.ToString() == Classes.Constant.NotesPreview.FootNoteText)
                            {
                                _isTextChanged = false;
                            }
                            ((UserControls.NotesPreview)ctrl.Controls[0]).DisplayCurrentText(_isTextChanged);
                        }

                    }
                }
                catch
                {
                }
                #endregion

                IncrementProgressForDocumentLoad(5);
            }
            catch (Exception ex)
            {
                // Any other failure is logged and reported, and the form stays open.
                Utility.ApplicationLog.WriteLog(ex);
                Utility.MsgBox.Show(MessageResource.GEN_02, ex);
                return;
            }

            // formDisposing is set before Close so this closing path runs only once. Any open
            // ProgressForm has isUICancel cleared first.
            if (!formDisposing)
            {
                Form prgNewForm = System.Windows.Forms.Application.OpenForms["ProgressForm"];
                if (prgNewForm != null)
                {
                    iFile.iFileCore.UI.Forms.ProgressForm prgform = prgNewForm as iFile.iFileCore.UI.Forms.ProgressForm;
                    prgform.isUICancel = false;
                }
                formDisposing = true;
                this.Close();
            }
        }

        /// <summary>
        /// Returns false at the first section whose header or footer has text left after trimming
        /// trailing CR, LF and spaces. It returns true otherwise, including when there are no
        /// sections.
        /// </summary>
        private bool IsHeaderFooterEmpty(TXTextControl.TextControl txc)
        {
            foreach (TXTextControl.Section section in txc.Sections)
            {
                TXTextControl.HeaderFooter defaultHeader = section.HeadersAndFooters.GetItem(TXTextControl.HeaderFooterType.Header);
                TXTextControl.HeaderFooter defaultFooter = section.HeadersAndFooters.GetItem(TXTextControl.HeaderFooterType.Footer);
                if (defaultHeader != null)
                {
                    if (!string.IsNullOrEmpty(defaultHeader.Selection.Text.TrimEnd(new char[] { '\r', '\n', ' ' })))
                    {
                        return false;
                    }
                }
                if (defaultFooter != null)
                {
                    if (!string.IsNullOrEmpty(defaultFooter.Selection.Text.TrimEnd(new char[] { '\r', '\n', ' ' })))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Returns null when no placeholder is marked primary.
        /// </summary>
        private Placeholder GetPrimaryPlaceholderFromLayout(LayoutDetails layout)
        {
            Placeholder primaryPlaceholder = layout.Placeholders.Find(p => p.Primary.ToLower() == "yes");
            return primaryPlaceholder;
        }

        /// <summary>
        /// Sets every table row's background to white unless its colour name equals the literal
        /// checked below. Progress steps fire at table positions that double from a fifth of the
        /// count. Example: with 10 tables, steps fire at tables 2, 4 and 8. With fewer than five
        /// tables the start value is 0, so no step fires.
        /// </summary>
        private void DeleteTableBackColor()
        {
            TXTextControl.TableCollection Tables = EditorControl.Tables;
            int count = Tables.Count / 5; int t = 1;

            foreach (TXTextControl.Table t1 in Tables)
            {
                if (count == t)
                {
                    count = count + count;
                    IncrementProgressForDocumentLoad(4);
                }

                foreach (TXTextControl.TableRow cel in t1.Rows)
                {
                    System.Drawing.Color cl = cel.CellFormat.BackColor;
                    if (cl.Name != "ffffffff")
                    {
                        cel.CellFormat.BackColor = System.Drawing.Color.White;
                    }

                }
                t++;

            }
        }

        /// <summary>
        /// Removes every header and footer type from every section.
        /// </summary>
        private void DeleteHeaderFooterAll()
        {
            foreach (TXTextControl.Section section in EditorControl.Sections)
            {
                section.HeadersAndFooters.Remove(TXTextControl.HeaderFooterType.All);
            }

        }

        /// <summary>
        /// Clears the images of the main text, then of each text part; failures in the per-part
        /// loop are ignored.
        /// </summary>
        private void DeleteImages()
        {
            TXTextControl.ImageCollection images = EditorControl.Images;
            images.Clear();
            try
            {
                foreach (TXTextControl.IFormattedText container in EditorControl.TextParts)
                {
                    container.Images.Clear();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// When importing with unsaved changes, asks the user first. Yes saves through
        /// FileDocuments, but refuses and stops if the text is empty. Cancel stops. Any other
        /// answer, or a completed save, continues to the file dialog.
        /// </summary>
        private void OpenFile()
        {
            if (isImportDocuments)
            {
                DialogResult result;
                if (IsDocumentDirty || IsDocumentChanged)
                {
                    result = DialogResult.None;
                    result = Utility.MsgBox.Show(MessageResource.BP02_03_EM09, MessageBoxIcon.None);
                    if (result == DialogResult.Yes)
                    {
                        if (EditorControl.Text == "")
                        {
                            Utility.MsgBox.Show(MessageResource.BP03_04_EM01, MessageBoxIcon.Hand);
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
                    else if (result == DialogResult.Cancel)
                    {
                        return;
                    }
                }
            }

            FileOpenDialogBox();
        }

        /// <summary>
        /// Loads only when a path was chosen and the file exists. The ProgressForm runs
        /// OpenSelectedFileAndLoad with that path while showing the loading text.
        /// </summary>
        public void FileOpenDialogBox()
        {
            string FILE_NAME = string.Empty;
            FILE_NAME = iFile.iFileCustom.Utility.CommonUtil.OpenFileDialogSelectFile();
            if (!string.IsNullOrEmpty(FILE_NAME) && System.IO.File.Exists(FILE_NAME))
            {
                iFile.iFileCore.UI.Forms.ProgressForm prgForm = new iFile.iFileCore.UI.Forms.ProgressForm(OpenSelectedFileAndLoad, FILE_NAME, string.Empty, "Document is loading", string.Empty, "Please wait...");
                prgForm.RunProgressForm();
            }
        }

    }

}
