/*
 * Shows and edits, in a rich text editor, the text block or the footnote attached to the active
 * Excel cell, through a single shared instance of this control that GetNotePreview hands out. When
 * the selection changes, ws_SelectionChange first saves any edit of the cell being left through
 * SaveText, then DisplayCurrentText shows the new cell in the view chosen by btnTextToggle.Tag.
 * GetCurrentElementInfo and GetCurrentElementInfoForFootNote resolve the active cell through its
 * layout and placeholders into an ElementInfo, which is kept in TextControlPreview.Tag so that the
 * save methods later know which cell to write. The fields initialEditorText, isTxtChanged and
 * savingTextblock carry the loaded snapshot, the dirty flag and the save-in-progress guard between
 * these calls. The next and previous buttons save first and then select another cell taken from
 * GetAddedTextblock or GetAddedFootNote.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using Microsoft.VisualBasic;
using iFile.iFileCore.Classes;
using iFile.iFileCustom.Classes;
using iFile.iFileCustom.UI.Forms;
using iFile.iFileCustom.Utility;
using TaxonomyLoader;
using TXTextControl;
using Excel = Microsoft.Office.Interop.Excel;

namespace iFile.iFileCustom.UI.UserControls
{
    public partial class NotesPreview : UserControl
    {
        /// <summary>
        /// The one instance GetNotePreview returns. DisposeNotesPreview clears it, and so does
        /// Dispose, so the next call to GetNotePreview builds a fresh control.
        /// </summary>
        private static NotesPreview notesInstance = null;

        /// <summary>
        /// Describes one worksheet cell and the notes loaded for it. The display methods store an
        /// instance in TextControlPreview.Tag, and SaveTextBlock and SaveTextFootNote read it back
        /// as the target of their writes.
        /// </summary>
        public class ElementInfo  //nested class to store each text blc and related information
        {
            private FootNotes textBlock;
            private FootNotes footNote;
            private string col;
            private int rw;
            private string element;

            /// <summary>
            /// Set only for a cell showing "[Text block added]" whose stored text is not an empty
            /// string. It stays null for a text-block cell with nothing stored yet, and
            /// SaveTextBlock creates it on the first save.
            /// </summary>
            public FootNotes TextBlock
            {
                get { return textBlock; }
                set { textBlock = value; }
            }

            /// <summary>
            /// Set only when the cell carries a footnote comment and the stored footnote text is
            /// not an empty string. Otherwise it is null until SaveTextFootNote creates it.
            /// </summary>
            public FootNotes FootNote
            {
                get { return footNote; }
                set { footNote = value; }
            }
            /// <summary>
            /// Holds the column as the letters made by Chr(). The save methods and SelectRange join
            /// it with row, as column + row, to build the address passed to Range.
            /// </summary>
            public string column
            {
                get { return col; }
                set { col = value; }
            }
            public int row
            {
                get { return rw; }
                set { rw = value; }
            }
            public string ElementName
            {
                get { return element; }
                set { element = value; }
            }
        }


        /// <summary>
        /// setPrvAndNextBtn and SaveFootNote read this list through indx. A null, empty or one-item
        /// list disables both arrow buttons.
        /// </summary>
        public List<ElementInfo> elesInfo = null;
        public int indx;
        /// <summary>
        /// Every lookup and every write in this control goes through this worksheet and its
        /// Application's ActiveCell, so it must be set before any display, save or navigation
        /// method runs.
        /// </summary>
        Excel.Worksheet ws = null;
        SheetEditorBL sheetBL = null;
        SheetDetails sheetDt = null;

        /// <summary>
        /// The HTML the editor held right after the current note was loaded. It is captured with
        /// Save, so it has the editor's own form. SaveTextFootNote compares it with the current
        /// HTML to detect edits, and a declined save restores the editor from it. Null means
        /// nothing was loaded.
        /// </summary>
        private string initialEditorText = null;
        /// <summary>
        /// Guard that is true while a save writes to the sheet. Both save methods return false at
        /// once while it is set, so a save started before the previous one finishes does not write
        /// a second time. The finally blocks always reset it.
        /// </summary>
        private bool savingTextblock = false;
        /// <summary>
        /// Dirty flag. TextControlPreview_Changed and SetDocumentDirty set it, and every display
        /// and save path clears it. SaveTextBlock prompts only when it is true.
        /// </summary>
        private bool isTxtChanged = false;



        /// <summary>
        /// The constructor is private, so GetNotePreview is the only way to get an instance.
        /// </summary>
        private NotesPreview()
        {
            InitializeComponent();
            BaseForm.IntializeValuesCommon(this);
            this.CreateControl();
            // InitializeComponent already attaches this handler, so each change runs it twice. The
            // handler only sets the dirty flag, which gives the same result either way.
            TextControlPreview.Changed += new EventHandler(TextControlPreview_Changed);
            // The text-block and footnote toggle is shown only when the package name is "FS" or
            // "FS1965". For every other package it is hidden.
            if (CommonData._PackageName == "FS" || CommonData._PackageName == "FS1965")
            {
                btnTextToggle.Visible = true;
            }
            else
            {
                btnTextToggle.Visible = false;
            }
        }

        /// <summary>
        /// Handles a change of the worksheet selection.
        /// </summary>
        private void ws_SelectionChange(Excel.Range Target)
        {
            try
            {
                // SaveText runs before anything is redisplayed because TextControlPreview.Tag
                // still describes the cell being left. Loading the new cell first would overwrite
                // unsaved edits. SaveText may show a Yes or No prompt here.
                SaveText();
                if (CommonData._WORKBOOK.Application.DisplayDocumentActionTaskPane)
                {
                    bool blFootNote = true;
                    // A Tag equal to FootNoteText means the text-block view is on screen, so
                    // blFootNote becomes false and the same view is kept for the new cell.
                    if (btnTextToggle.Tag != null && btnTextToggle.Tag.ToString() == Constant.NotesPreview.FootNoteText)
                    {
                        blFootNote = false;
                    }
                    DisplayCurrentText(blFootNote);
                }
            }
            catch (Exception ex)
            {
                ApplicationLog.WriteLog(ex);
                MsgBox.Show(MessageResource.GEN_02, ex);
            }
        }

        /// <summary>
        /// The import button is enabled only when an open form named "ImportSourceDocument" is an
        /// FrmHtmlEditor whose isFrmClosing is false. The first such form ends the search. If none
        /// is found, the button is disabled.
        /// </summary>
        private void SetSwitchToSourceDocumentButton()
        {
            foreach (System.Windows.Forms.Form InstanceCaller in System.Windows.Forms.Application.OpenForms)
            {
                if (InstanceCaller.Name.Equals("ImportSourceDocument"))
                {
                    if ((InstanceCaller.GetType() == typeof(FrmHtmlEditor)))
                    {
                        if ((InstanceCaller as FrmHtmlEditor).isFrmClosing == false)
                        {
                            this.btnImportSourceDocument.Enabled = true;
                            return;
                        }
                    }
                }
            }
            this.btnImportSourceDocument.Enabled = false;
        }

        /// <summary>
        /// Get Preview Note control object
        /// </summary>
        /// <returns></returns>
        public static NotesPreview GetNotePreview()
        {
            // The instance is created lazily, once. The import button's state is refreshed on
            // every call, not only at creation, because the editor form can open or close between
            // calls.
            if (notesInstance == null)
            {
                notesInstance = new NotesPreview();
            }
            // Runs on every call, after the instance is known to exist.
            notesInstance.SetSwitchToSourceDocumentButton();
            return notesInstance;
        }

        /// <summary>
        /// Does nothing when no instance exists. Dispose also nulls notesInstance, so clearing it
        /// here afterwards has the same effect.
        /// </summary>
        public static void DisposeNotesPreview()
        {
            if (notesInstance != null)
            {
                notesInstance.Dispose();
                notesInstance = null;
            }
        }

        /// <summary>
        /// Reset content of RTE and linked text box element name
        /// </summary>
        public void ResetContent()
        {
            // The section at index 1 is switched back to portrait before the text is cleared, so a
            // landscape page left by the previous note does not carry over. With the snapshot
            // nulled, a later declined save has nothing to restore.
            TextControlPreview.Sections[1].Format.Landscape = false;
            initialEditorText = null;
            TextControlPreview.ResetText();
            txtElementName.Text = string.Empty;

        }

        /// <summary>
        /// Get RTE width and decide page width accordingly
        /// </summary>
        private void CalculateZoomFactor()
        {
            // Derives the zoom factor from the editor's pixel width.
            double width = TextControlPreview.Width / 9.3; // 9.3 is to save margin for the RTE obj
            if (width < 10)
            {
                width = 10;
            }

            // Casting to int truncates first, and integer division by 10 then floors the value to
            // a multiple of 10. For example, a width of 397 gives 397 / 9.3 = 42.69, which becomes
            // 42, then 4, then a zoom of 40. Any width under 93 is clamped to 10 and gives a zoom
            // of 10.
            int tmp = (int)width / 10;
            width = tmp * 10;

            TextControlPreview.ZoomFactor = Convert.ToInt32(Convert.ToString( Math.Round(width)));
        }

        /// <summary>
        /// Combine textblock and footnote and make it an RTE readable formatted text
        /// </summary>
        /// <param name="eleInfo">Textblock information</param>
        /// <returns>Combined rtf text to display</returns>
        private string CombineTextBlkAndFootNote(ElementInfo eleInfo)
        {
            // Builds one string: a "Text Block" heading followed by the text block HTML, then a
            // "Foot Note" heading followed by the footnote HTML. Each part is added only when its
            // note is present, so the result is empty when both are null.
            StringBuilder combinedHtmlContent = new StringBuilder();
            if (eleInfo.TextBlock != null)
            {
                combinedHtmlContent.Append(GetHeaderRtf("Text Block", false));
                combinedHtmlContent.Append(eleInfo.TextBlock.HtmlText);
            }
            if (eleInfo.FootNote != null)
            {
                // The footnote heading starts with a line break only when a text block comes
                // before it, which keeps the two parts apart. A footnote shown alone starts at the
                // top.
                if (eleInfo.TextBlock != null)
                {
                    combinedHtmlContent.Append(GetHeaderRtf("Foot Note", true));
                }
                else
                {
                    combinedHtmlContent.Append(GetHeaderRtf("Foot Note", false));
                }
               
                combinedHtmlContent.Append(eleInfo.FootNote.HtmlText);
            }
            var combineRtRet = combinedHtmlContent.ToString();
            return combineRtRet;
        }

        /// <summary>
        /// Resets the position to the first entry and refreshes the arrows before handing over to
        /// DisplayNextText. DisplayNextText saves and then moves the selection forward from the
        /// active cell.
        /// </summary>
        public void DisplayTextBlock()
        {
            indx = 0;
            setPrvAndNextBtn();
            DisplayNextText();
        }

        public List<string> GetAddedTextblock()
        {
            // Collects the addresses of cells on the active sheet that are locked and show exactly
            // "[Text block added]". The scan covers each layout's table placeholder range, row by
            // row and left to right within a row. That row-major order is what the next and
            // previous navigation relies on. Hidden columns are skipped, and only layouts that
            // have a "#PRIM#" placeholder contribute addresses.
            List<string> lstResult = new List<string>();
            Excel.Worksheet eleWS = CommonData._WORKBOOK.ActiveSheet as Excel.Worksheet;
            SheetEditorBL sheetBL = new SheetEditorBL();
            SheetDetails sheetDet = sheetBL.GetSheetDetails(eleWS.Name, true, true);
            if (sheetDet != null && sheetDet.Layouts != null)
            {
                for (int i = 0; i < sheetDet.Layouts.Count; i++)
                {
                    LayoutDetails layout = sheetDet.Layouts[i];
                    Placeholder tablePlc = layout.TablePlaceholder;
                    // The column bounds are turned into numbers with Asc() so that they can be
                    // looped over, and back into letters with Chr() to build addresses such as
                    // "C12".
                    for (int row = tablePlc.StartRow; row <= tablePlc.EndRow; row++)
                    {
                        for (int col = tablePlc.StartCol.Asc(); col <= tablePlc.EndCol.Asc(); col++)
                        {
                            Excel.Range cell = eleWS.Range[col.Chr() + row];
                            if (!Convert.ToBoolean(cell.EntireColumn.Hidden))
                            {
                                if (cell.Value2 == null)
                                {
                                    continue;
                                }
                                string value = Convert.ToString(cell.Value2);
                                // A cell is kept only when both conditions hold. A locked cell
                                // with other text, or an unlocked cell showing the marker, is
                                // skipped.
                                if (!(Convert.ToBoolean(cell.Locked) && value == "[Text block added]"))
                                {
                                    continue;
                                }
                                Placeholder plc = layout.Placeholders.Find(p => p.PlaceholderId == "#PRIM#");
                                if (plc != null)
                                {
                                    PrimaryElement prim = GetPlaceholderValue.GetPrimaryElementForCell(col.Chr(), row, ref eleWS, ref layout, plc, true);
                                    lstResult.Add(col.Chr() + Convert.ToString(row));
                                }
                            }
                        }
                    }
                }
            }
            return lstResult;
        }

        public List<string> GetAddedFootNote()
        {
            // Lists the visible, non-empty cells in each layout's table range, in row-major order,
            // as candidates for footnote navigation. Both hidden rows and hidden columns are
            // skipped. A locked formula cell whose value is 0 is kept only when
            // ZeroFormulaCalculation reports that its related child cells contain zero.
            List<string> lstResult = new List<string>();
            Excel.Worksheet eleWS = CommonData._WORKBOOK.ActiveSheet as Excel.Worksheet;
            SheetEditorBL sheetBL = new SheetEditorBL();
            SheetDetails sheetDet = sheetBL.GetSheetDetails(eleWS.Name, true, true);
            if (sheetDet != null && sheetDet.Layouts != null)
            {
                for (int i = 0; i < sheetDet.Layouts.Count; i++)
                {
                    LayoutDetails layout = sheetDet.Layouts[i];

                    Placeholder tablePlc = layout.Placeholders.Find(p => p.PlaceholderId == "#PRIM#");

                    // Built once per layout, for sheets not in ListFixSheets, so the per-cell loop
                    // below can look up a cell's related formulas instead of parsing each cell
                    // again. The dictionary is recreated for every layout, and each key is visited
                    // once, so Add never meets a duplicate.
                    Dictionary<string, List<string>> DicSharedFormulas = new Dictionary<string, List<string>>();
                    // Decides the key scheme. A horizontal placeholder keys by column letters,
                    // using the formula of each column's cell in the first table row. A vertical
                    // one keys by row number, using the formula of each row's cell in the first
                    // table column.
                    bool hrzPlaceholder = layout.IsPlaceholderHorizontal(tablePlc);

                    if (!CommonData.ListFixSheets.Contains(sheetDet.SheetName))
                    {
                        Excel.Range refCell = null;
                        if (hrzPlaceholder)
                        {
                            #region SingleRowChilds

                            for (int col = layout.TablePlaceholder.StartCol.Asc(); col <= layout.TablePlaceholder.EndCol.Asc(); col++)
                            {
                                // Child and child-copy columns get no dictionary entry, so later
                                // lookups for zero cells in those columns leave lstRelatedFormulas
                                // null.
                                if (SheetCustomization.IsChildColumnCheck(sheetDet.SheetName, layout.LayoutName, col.Chr()) || SheetCustomization.IsChildCopyColumnCheck(sheetDet.SheetName, layout.LayoutName, col.Chr()))
                                {
                                    continue;
                                }

                                refCell = eleWS.Range[col.Chr() + layout.TablePlaceholder.StartRow];
                                List<string> lstRelatedFormulas = new List<string>();
                                string formulaToModify = ZeroFormulaCalculation.GetFormulaForCell(ref refCell);
                                if (!string.IsNullOrEmpty(formulaToModify))
                                {
                                    // Drops the first character, the leading "=", before the
                                    // formula text is parsed for related formulas. For example,
                                    // "=SUM(B5:B9)" becomes "SUM(B5:B9)".
                                    formulaToModify = formulaToModify.Substring(1);
                                    ZeroFormulaCalculation.GetRelatedFormula(formulaToModify, eleWS, ref lstRelatedFormulas, hrzPlaceholder, layout.TablePlaceholder.StartRow.ToString());
                                }
                                DicSharedFormulas.Add(col.Chr(), lstRelatedFormulas);
                            }
                            #endregion
                        }
                        else
                        {
                            #region SingleColumnChilds

                            for (int row = layout.TablePlaceholder.StartRow; row <= layout.TablePlaceholder.EndRow; row++)
                            {
                                // StartCol is a column-letter string, so adding the row number
                                // builds the address directly. For example, "B" + 7 gives "B7".
                                refCell = eleWS.Range[layout.TablePlaceholder.StartCol + row];
                                List<string> lstRelatedFormulas = new List<string>();
                                string formulaToModify = ZeroFormulaCalculation.GetFormulaForCell(ref refCell);
                                if (!string.IsNullOrEmpty(formulaToModify))
                                {
                                    formulaToModify = formulaToModify.Substring(1);
                                    ZeroFormulaCalculation.GetRelatedFormula(formulaToModify, eleWS, ref lstRelatedFormulas, hrzPlaceholder, layout.TablePlaceholder.StartCol);
                                }
                                DicSharedFormulas.Add(row.ToString(), lstRelatedFormulas);
                            }
                            #endregion
                        }
                    }
                 
                    // Second pass over the same table range. This pass decides which cells are
                    // listed.
                    for (int row = layout.TablePlaceholder.StartRow; row <= layout.TablePlaceholder.EndRow; row++)
                    {
                        for (int col = layout.TablePlaceholder.StartCol.Asc(); col <= layout.TablePlaceholder.EndCol.Asc(); col++)
                        {
                            Excel.Range cell = eleWS.Range[col.Chr() + row];
                            // A cell in either a hidden row or a hidden column is never listed.
                            if (Convert.ToBoolean(cell.EntireColumn.Hidden) || Convert.ToBoolean(cell.EntireRow.Hidden))
                            {
                                continue;
                            }
                            if (cell.Value2 == null)
                                continue;
                            string value = Convert.ToString(cell.Value2);
                            // Only locked cells holding a formula go through the zero check.
                            // Literal values and unlocked cells skip it.
                            if (Convert.ToBoolean(cell.Locked) && cell.Formula != null && Convert.ToString(cell.Formula).StartsWith("="))
                            {
                                #region Skip zero formula cells whose child cells are not zero

                                double numValue = 0;
                                if (double.TryParse(value, out numValue) && numValue == 0)
                                {
                                    List<string> lstRelatedFormulas = null;
                                    bool IsChildeCellWithEqualsZero = false;
                                    // Sheets not in ListFixSheets, with a formula that does not
                                    // reach another sheet (no "!"), use the precomputed list. The
                                    // parent key is the row number for a horizontal placeholder
                                    // and the column letters otherwise. All other cells parse
                                    // their own formula and are checked without a key.
                                    if (!CommonData.ListFixSheets.Contains(sheetDet.SheetName) && !Convert.ToString(cell.Formula).Contains("!"))
                                    {
                                        string keyParentCell = string.Empty;
                                        if (hrzPlaceholder)
                                        {
                                            if (DicSharedFormulas.ContainsKey(col.Chr()))
                                                lstRelatedFormulas = DicSharedFormulas[col.Chr()];
                                            keyParentCell = row.ToString();
                                        }
                                        else
                                        {
                                            if (DicSharedFormulas.ContainsKey(row.ToString()))
                                                lstRelatedFormulas = DicSharedFormulas[row.ToString()];
                                            keyParentCell = col.Chr();
                                        }
                                        IsChildeCellWithEqualsZero = ZeroFormulaCalculation.CheckIfChildCellContains0(eleWS, lstRelatedFormulas, keyParentCell, hrzPlaceholder);
                                    }
                                    else
                                    {
                                        lstRelatedFormulas = new List<string>();
                                        string formulaToModify = Convert.ToString(cell.Formula);
                                        if (!string.IsNullOrEmpty(formulaToModify))
                                        {
                                            formulaToModify = formulaToModify.Substring(1);
                                            ZeroFormulaCalculation.GetRelatedFormula(formulaToModify, eleWS, ref lstRelatedFormulas, hrzPlaceholder, layout.TablePlaceholder.StartCol);
                                        }
                                        IsChildeCellWithEqualsZero = ZeroFormulaCalculation.CheckIfChildCellContains0(eleWS, lstRelatedFormulas, null, hrzPlaceholder);
                                    }

                                    if (!IsChildeCellWithEqualsZero)
                                        continue;
                                }

                                #endregion
                            }

                            // Convert.ToString of a non-null Value2 can still be an empty string,
                            // and such a cell is not listed.
                            if (!string.IsNullOrEmpty(value))
                            {
                                PrimaryElement prim = GetPlaceholderValue.GetPrimaryElementForCell(col.Chr(), row, ref eleWS, ref layout, tablePlc, true);
                                lstResult.Add(col.Chr() + Convert.ToString(row));
                            }
                        }
                    }
                }
            }
            return lstResult;
        }

        /// <summary>
        /// Display the current content(textblock or footnote) in the panel
        /// </summary>
        /// <returns>Flag whether the content is text block or footnote</returns>
        public bool DisplayCurrentTextBlock()
        {
            // Shows the text block of the active cell, but only while the document action task
            // pane is displayed. It returns false when the pane is hidden or the cell is not a
            // text-block cell. In the second case it also clears the editor and disables every
            // button. It returns true for any text-block cell, including one with nothing stored,
            // where the editor is emptied.
            if (CommonData._WORKBOOK.Application.DisplayDocumentActionTaskPane)
            {
                ElementInfo elementInfo = GetCurrentElementInfo();

                if (elementInfo == null)
                {
                    ResetContent();
                    btnSave.Enabled = false;
                    btnClear.Enabled = false;
                    btnNext.Enabled = false;
                    btnPrev.Enabled = false;
                    TextControlPreview.Enabled = false;
                }
                else if (elementInfo != null)
                {
                    // Placing the ElementInfo in the Tag is what makes a later SaveText write to
                    // this cell.
                    TextControlPreview.Tag = elementInfo;
                    btnSave.Enabled = true;
                    btnClear.Enabled = true;
                    btnNext.Enabled = true;
                    btnPrev.Enabled = true;
                    TextControlPreview.Enabled = true;

                    if (string.IsNullOrEmpty(elementInfo.ElementName))
                    {
                        txtElementName.Text = string.Empty;
                    }
                    else
                    {
                        txtElementName.Text = elementInfo.ElementName;
                    }

                    // Both a null note and empty HTML fall through to the empty-editor branch
                    // below.
                    if (elementInfo.TextBlock != null && !string.IsNullOrEmpty(elementInfo.TextBlock.HtmlText))
                    {
                        TextControlPreview.Load(elementInfo.TextBlock.HtmlText, StringStreamType.HTMLFormat);
                        // The snapshot is taken from the editor after loading, not from the stored
                        // string, so it has the same form as later Save output. Unchanged content
                        // then compares equal.
                        TextControlPreview.Save(out initialEditorText, StringStreamType.HTMLFormat);
                        return true;
                    }

                    // A text-block cell with no stored text gets an empty portrait editor. The
                    // null snapshot means a declined save clears the editor again.
                    TextControlPreview.Sections[1].Format.Landscape = false;
                    TextControlPreview.ResetText();
                    initialEditorText = null;
                    return true;
                }
                else
                {
                    ResetContent();
                    initialEditorText = null;
                    return false;
                }
            }
            return false;
        }

        /// <summary>
        /// Footnote counterpart of DisplayCurrentTextBlock. It returns true only when footnote HTML
        /// was loaded. It returns false for an eligible cell with no footnote yet, although the
        /// editor is then enabled for typing a new one.
        /// </summary>
        public bool DisplayCurrentFootNote()
        {
            if (CommonData._WORKBOOK.Application.DisplayDocumentActionTaskPane)
            {
                ElementInfo elementInfo = GetCurrentElementInfoForFootNote();

                if (elementInfo == null)
                {
                    ResetContent();
                    // Set after ResetContent, which would otherwise blank the label again.
                    txtElementName.Text = "No Footnote added";
                    btnSave.Enabled = false;
                    btnClear.Enabled = false;
                    btnNext.Enabled = false;
                    btnPrev.Enabled = false;
                    TextControlPreview.Enabled = false;
                }
                else if (elementInfo != null)
                {
                    TextControlPreview.Tag = elementInfo;
                    btnSave.Enabled = true;
                    btnClear.Enabled = true;
                    btnNext.Enabled = true;
                    btnPrev.Enabled = true;
                    TextControlPreview.Enabled = true;

                    if (string.IsNullOrEmpty(elementInfo.ElementName))
                    {
                        txtElementName.Text = string.Empty;
                    }
                    else
                    {
                        txtElementName.Text = elementInfo.ElementName;
                    }

                    if (elementInfo.FootNote != null && !string.IsNullOrEmpty(elementInfo.FootNote.HtmlText))
                    {
                        TextControlPreview.Load(elementInfo.FootNote.HtmlText, StringStreamType.HTMLFormat);
                        // Tables are scaled to the page before the snapshot is taken, so the
                        // snapshot already includes the new widths. Autofitting alone therefore
                        // does not count as an edit in SaveTextFootNote.
                        AutofitToWindow(TextControlPreview);
                        TextControlPreview.Save(out initialEditorText, StringStreamType.HTMLFormat);
                        return true;
                    }

                    TextControlPreview.Sections[1].Format.Landscape = false;
                    TextControlPreview.ResetText();
                    initialEditorText = null;
                    // The Tag is already set, so typing here creates a new footnote for this cell
                    // on save.
                    return false;
                }
                else
                {
                    ResetContent();
                    initialEditorText = null;
                    return false;
                }
            }
            return false;
        }

        /// <summary>
        /// Switches the editor to the active cell. ForFootNote false shows the text block and sets
        /// the Tag to FootNoteText, so the toggle then offers the footnote view. True does the
        /// reverse. The Tag therefore always names the view the button switches to.
        /// </summary>
        public void DisplayCurrentText(bool ForFootNote)
        {
            ElementInfo elementInfoForNote = GetCurrentElementInfoForFootNote();
            ElementInfo elementInfo = GetCurrentElementInfo();
            if (!ForFootNote)
            {
                DisplayCurrentTextBlock();
                btnTextToggle.Text = "Switch to footnote";
                btnTextToggle.Tag = Constant.NotesPreview.FootNoteText;
            }
            else
            {

                DisplayCurrentFootNote();
                btnTextToggle.Text = "Switch to text block";
                btnTextToggle.Tag = Constant.NotesPreview.TextBlockText;

            }
            // Cleared after loading, so the newly shown content starts clean whatever the loading
            // and autofitting did to the flag.
            isTxtChanged = false;
        }

        /// <summary>
        /// Resolves the active cell to a text-block element. The cell must lie in a layout, inside
        /// the "#TABLE#" placeholder. The layout must have a "#PRIM#" placeholder, the primary
        /// element must have an href, and its taxonomy type must be a text-block type. Any failure
        /// returns null.
        /// </summary>
        private ElementInfo GetCurrentElementInfo()
        {
            // Uses the application's active cell, not a cell passed in, so the result follows
            // whatever is selected at call time.
            Excel.Range rng = ws.Application.ActiveCell;
            LayoutEditorBL layBL = new LayoutEditorBL();
            List<LayoutDetails> layDetailsLst = layBL.GetLayoutDetailsFromSheet(ws.Name, true);

            LayoutDetails sLay = layBL.GetLayoutForCell(rng.Column.Chr(), rng.Row, ref layDetailsLst);
            if (sLay != null)
            {
                Placeholder pl = layBL.GetPlaceholderForCell(rng.Column.Chr(), rng.Row, ref sLay);
                // Cells outside the table placeholder, such as headers, never resolve to an
                // element.
                if (pl != null && pl.PlaceholderId == "#TABLE#")
                {
                    Placeholder plc = null;
                    foreach (Placeholder p in sLay.Placeholders)
                    {
                        if (p.PlaceholderId == "#PRIM#")
                        {
                            plc = p;
                            break;
                        }
                    }
                    if (plc != null)
                    {

                        TaxonomyManaging managing = new TaxonomyManaging();
                        PrimaryElement prim = GetPlaceholderValue.GetPrimaryElementForCell(rng.Column.Chr(), rng.Row, ref ws, ref sLay, plc, true);

                        if (prim != null && !string.IsNullOrEmpty(prim.ElHref))
                        {
                            var ele = managing.GetElementDetailByHref(prim.ElHref);

                            // Only elements whose taxonomy type is a text block are offered in the
                            // text-block view. Other elements return null.
                            if (XbrlType.IsTextBlockType(ele.Type))
                            {
                                ElementInfo eleInfo = new ElementInfo();
                                eleInfo.column = rng.Column.Chr();
                                eleInfo.row = rng.Row;
                                eleInfo.ElementName = prim.LabelValue;

                                string value = Convert.ToString(rng.Value2);
                                // A cell showing the marker must also have stored text. A marker
                                // cell whose stored note is missing or empty returns null.
                                if (value == "[Text block added]")
                                {

                                    FootNotesBL fnBL = new FootNotesBL(false);
                                    FootNotes fnNotes = fnBL.GetFootNote(rng.Row, rng.Column.Chr(), ref ws);
                                    if (fnNotes != null && fnNotes.HtmlText != "")
                                    {
                                        eleInfo.TextBlock = fnNotes;
                                        return eleInfo;
                                    }
                                }
                                else
                                {
                                    // Any other value, including an empty cell, gives an
                                    // ElementInfo without a TextBlock, so a new block can be typed
                                    // and saved there.
                                    return eleInfo;
                                }
                            }
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Resolves the active cell to an element for the footnote view. It returns null unless ws
        /// is the active sheet and is not the filing information sheet. The cell must be non-empty,
        /// lie in the table placeholder of a layout with "#PRIM#", and map to a primary element
        /// with an href.
        /// </summary>
        private ElementInfo GetCurrentElementInfoForFootNote()
        {
            // Compares sheet names, so a footnote is never resolved against a different active
            // sheet.
            if (ws.Name == (ws.Application.ActiveSheet as Excel.Worksheet).Name && ws.Name != Constant.WorkBookSheetNames.FilingInformation)
            {
                Excel.Range rng = ws.Application.ActiveCell;
                LayoutEditorBL layBL = new LayoutEditorBL();
                List<LayoutDetails> layDetailsLst = layBL.GetLayoutDetailsFromSheet(ws.Name, true);

                LayoutDetails sLay = layBL.GetLayoutForCell(rng.Column.Chr(), rng.Row, ref layDetailsLst);
                if (sLay != null)
                {
                    Placeholder pl = layBL.GetPlaceholderForCell(rng.Column.Chr(), rng.Row, ref sLay);
                    if (pl != null && pl.PlaceholderId == "#TABLE#")
                    {
                        Placeholder plc = null;
                        foreach (Placeholder p in sLay.Placeholders)
                        {
                            if (p.PlaceholderId == "#PRIM#")
                            {
                                plc = p;
                                break;
                            }
                        }
                        if (plc != null)
                        {
                            PrimaryElement prim = GetPlaceholderValue.GetPrimaryElementForCell(rng.Column.Chr(), rng.Row, ref ws, ref sLay, plc, true);

                            if (prim != null && !string.IsNullOrEmpty(prim.ElHref))
                            {
                                string formulaString = Convert.ToString(rng.Value2);
                                // Repeats the table placeholder test from above and adds the
                                // non-empty value test. An empty cell cannot carry a footnote
                                // here.
                                if (pl != null && pl.PlaceholderId == "#TABLE#" && !string.IsNullOrEmpty(formulaString))
                                {
                                    // A locked formula cell displaying "0" is eligible only when
                                    // its related child cells contain zero. This matches the rule
                                    // GetAddedFootNote uses when it lists cells.
                                    if (Convert.ToBoolean(rng.Locked) && rng.Formula != null && Convert.ToString(rng.Formula).StartsWith("=") && formulaString == "0")
                                    {
                                        Placeholder primPlc = sLay.GetPrecedencePlaceholder("#PRIM#");
                                        bool hrzPlaceholder = sLay.IsPlaceholderHorizontal(primPlc);

                                        string keyParentCell = string.Empty;
                                        // The parent key is the row number for a horizontal
                                        // "#PRIM#" placeholder and the column letters otherwise.
                                        // This matches the keys used in GetAddedFootNote.
                                        if (hrzPlaceholder)
                                            keyParentCell = rng.Row.ToString();
                                        else
                                            keyParentCell = rng.Column.Chr();

                                        List<string> lstRelatedFormulas = new List<string>();
                                        string formulaToModify = ZeroFormulaCalculation.GetFormulaForCell(ref rng);
                                        if (!string.IsNullOrEmpty(formulaToModify))
                                        {
                                            formulaToModify = formulaToModify.Substring(1);
                                            ZeroFormulaCalculation.GetRelatedFormula(formulaToModify, ws, ref lstRelatedFormulas, hrzPlaceholder, sLay.TablePlaceholder.StartCol);
                                        }
                                        bool IsChildeCellWithEqualsZero = false;

                                        // Here the stripped formula is tested for "!", so a
                                        // formula that references another sheet, or any cell on a
                                        // sheet in ListFixSheets, is checked without a parent key.
                                        if (!CommonData.ListFixSheets.Contains(ws.Name) && !formulaToModify.Contains("!"))
                                            IsChildeCellWithEqualsZero = ZeroFormulaCalculation.CheckIfChildCellContains0(ws, lstRelatedFormulas, keyParentCell, hrzPlaceholder);
                                        else
                                            IsChildeCellWithEqualsZero = ZeroFormulaCalculation.CheckIfChildCellContains0(ws, lstRelatedFormulas, null, hrzPlaceholder);

                                        // A zero cell whose children are not zero gets no footnote
                                        // view at all, and the caller shows "No Footnote added".
                                        if (!IsChildeCellWithEqualsZero)
                                            return null;
                                    }

                                    ElementInfo eleInfo = new ElementInfo();
                                    eleInfo.column = rng.Column.Chr();
                                    eleInfo.row = rng.Row;
                                    eleInfo.ElementName = prim.LabelValue;
                                    // With a footnote comment present, the stored footnote must
                                    // exist and be non-empty, or the method returns null.
                                    if (CommentData.HasFootnoteComment(ref rng))
                                    {
                                        FootNotesBL fnBL = new FootNotesBL(true);
                                        FootNotes fnNotes = fnBL.GetFootNote(rng.Row, rng.Column.Chr(), ref ws);
                                        if (fnNotes != null && fnNotes.HtmlText != "")
                                        {
                                            eleInfo.FootNote = fnNotes;
                                            return eleInfo;
                                        }
                                    }
                                    else
                                    {
                                        // Without a footnote comment, the ElementInfo has no
                                        // FootNote, so a first footnote can be written.
                                        return eleInfo;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Saves the text block shown in the editor to its cell. It returns false when nothing is
        /// displayed, when another save is in progress, or when the save is rejected or fails. It
        /// returns true when there was nothing to save, when the user declined, or when the write
        /// succeeded. A false result is what stops next and previous navigation.
        /// </summary>
        public bool SaveTextBlock()
        {
            if (TextControlPreview.Tag != null && !savingTextblock)
            {
                ElementInfo currentETxtTag = TextControlPreview.Tag as ElementInfo;


                // Images and row background colours are stripped before the HTML is taken, so they
                // never reach the stored note. They stay removed from the editor even if the user
                // then declines.
                DeleteImages();
                DeleteTableBackColor();

                string htmlContent;
                TextControlPreview.Save(out htmlContent, StringStreamType.HTMLFormat);

                // Only the dirty flag decides whether to prompt. Unlike the footnote save, there
                // is no comparison with the snapshot.
                if (isTxtChanged)
                {
                    if (MsgBox.Show(MessageResource.BP03_05_EM08, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        // An editor holding only a single paragraph break ("\r\n") counts as
                        // empty. The user is told, the stored text is reloaded and false is
                        // returned, so navigation stops.
                        if ((TextControlPreview.Text == "") || TextControlPreview.Text.Equals("\r\n"))
                        {
                            initialEditorText = null;
                            isTxtChanged = false;

                            MsgBox.Show(MessageResource.BP03_04_EM01, MessageBoxIcon.Error);
                            DisplayCurrentTextBlock();
                            return false;

                        }
                        else
                        {
                            try
                            {
                                // Set before any write and reset in finally, so an early return or
                                // an exception never leaves saves blocked.
                                savingTextblock = true;

                                if (null == currentETxtTag.TextBlock)
                                {
                                    currentETxtTag.TextBlock = new FootNotes();
                                    currentETxtTag.TextBlock.HtmlText = htmlContent;
                                }
                                else
                                {
                                    currentETxtTag.TextBlock.HtmlText = htmlContent;
                                }
                                // TextDataLimit is read from the app settings on every save. Text
                                // longer than this, after trimming, is not written to the sheet:
                                // the user is told it is too long and false is returned. The
                                // finally block still clears the saving flag.
                                int intLimit = Convert.ToInt32(ConfigurationManager.AppSettings["TextDataLimit"]);

                                // Convert.ToInt32 turns a missing TextDataLimit setting into 0, so
                                // then any non-blank text is over the limit and rejected. For
                                // example, with a limit of 4000, trimmed text of 4001 characters
                                // is rejected.
                                if (TextControlPreview.Text.Trim().Length > intLimit)
                                {
                                    MsgBox.Show(MessageResource.GEN_12, MessageBoxIcon.Asterisk);
                                    return false;
                                }
                                //Other wise save the text block
                                if (!string.IsNullOrEmpty(TextControlPreview.Text) && !string.IsNullOrEmpty(TextControlPreview.Text.Trim()))
                                {
                                    FootNotesBL fnBL = new FootNotesBL(false);
                                    string sheetId = currentETxtTag.column;
                                    int rw = currentETxtTag.row;
                                    // The text block is written at column + row of the Tag's cell,
                                    // not at the active cell.
                                    fnBL.SetTextBlock(ws, currentETxtTag.TextBlock, rw, sheetId);
                                    // Reloads the stored HTML, so the editor shows exactly what
                                    // was saved.
                                    TextControlPreview.Load(currentETxtTag.TextBlock.HtmlText, StringStreamType.HTMLFormat);
                                }
                                else
                                {
                                    isTxtChanged = false;
                                    MsgBox.Show(MessageResource.BP03_04_EM01, MessageBoxIcon.Error);
                                    return false;
                                }

                                if (string.IsNullOrEmpty(currentETxtTag.ElementName))
                                {
                                    txtElementName.Text = string.Empty;
                                }
                                else
                                {
                                    txtElementName.Text = currentETxtTag.ElementName;
                                }
                                isTxtChanged = false;
                            }
                            catch (Exception ex)
                            {
                                ApplicationLog.WriteLog(ex);
                                MsgBox.Show(MessageResource.GEN_02, ex);
                                return false;
                            }
                            finally
                            {
                                savingTextblock = false;
                                // Runs on every exit from the write, after the guard is cleared.
                                RegisterEvent();
                            }
                        }
                    }
                    else
                    {
                        // On "No", edits are discarded by reloading the snapshot and re-saving it,
                        // so the snapshot stays in the editor's own form. Without a snapshot, the
                        // editor is emptied.
                        if (!string.IsNullOrEmpty(initialEditorText))
                        {
                            TextControlPreview.Load(initialEditorText, StringStreamType.HTMLFormat);
                            TextControlPreview.Save(out initialEditorText, StringStreamType.HTMLFormat);
                        }
                        else
                        {
                            TextControlPreview.Sections[1].Format.Landscape = false;
                            TextControlPreview.ResetText();
                        }
                    }
                }
                isTxtChanged = false;
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Returns true at the first column whose width reads 0. AutofitToWindow takes that as a
        /// sign of merged cells and leaves the table unscaled.
        /// </summary>
        private bool CheckTableForMergedCells(Table tb)
        {
            foreach (TableColumn tc in tb.Columns)
            {
                if (tc.Width == 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Scales each eligible table so its columns fill the page width between the margins.
        /// </summary>
        private void AutofitToWindow(TextControl txc)
        {

            // Twips, the unit of the column widths, so page size and margins are read in it too.
            txc.PageUnit = TXTextControl.MeasuringUnit.Twips;

            foreach (Table tb in txc.Tables)
            {
                // Tables with a zero-width column are skipped, which also keeps a zero total width
                // away from the division below.
                if (tb != null)
                {
                    if (CheckTableForMergedCells(tb) == true)
                    {
                        continue;
                    }
                    // A table that reports an outermost table is skipped, so only tables without
                    // one are rescaled.
                    if (tb.OuterMostTable != null)
                    {
                        continue;
                    }

                    // get reference to current section
                    txc.Focus();
                    // The section is found through the caret, so the caret is placed at the start
                    // of the table's first cell before InputPosition is read.
                    txc.Selection.Start = tb.Cells.GetItem(1, 1).Start;

                    Section section = txc.Sections[txc.InputPosition.Section];

                    bool bLandscape = section.Format.Landscape;
                    PageMargins pageMargins = section.Format.PageMargins;

                    // Subtract the page margins of the section
                    double clientWidth = (section.Format.PageSize.Width -
                            (pageMargins.Left + pageMargins.Right));

                    // The sum of the current column widths, in twips.
                    double totalWidth = 0;
                    foreach (TableColumn tc in tb.Columns)
                    {
                        totalWidth += tc.Width;
                    }

                    // The column widths are scaled so the table fills the width between the
                    // margins. For example, a client width of 9360 and a total width of 11520
                    // give a factor of 0.8125, and a column of 2880 becomes 2340.
                    double zoomFactor = clientWidth / totalWidth;

                    foreach (TableColumn tc in tb.Columns)
                    {
                        try
                        {
                            // Each width is rounded to a whole number of twips. If setting one
                            // column fails, the error is ignored and that column keeps its old
                            // width.
                            tc.Width = Convert.ToInt32(tc.Width * zoomFactor);
                        }
                        catch { }
                    }

                }
            }
            // Marks the editor dirty only when the scaling can be undone. SetDocumentDirty treats
            // a state with nothing to undo as clean.
            SetDocumentDirty(true, TextControlPreview.CanUndo);
        }

        /// <summary>
        /// Every row of every table gets a white cell background unless its colour name is
        /// "ffffffff", the name .NET gives opaque white built from an ARGB value. Color.White
        /// itself is named "White", so such rows are set to white again with the same result. Any
        /// error leaves the remaining rows as they are.
        /// </summary>
        private void DeleteTableBackColor()
        {
            try
            {
                TableCollection tableCol = TextControlPreview.Tables;
                foreach (Table tb in tableCol)
                {
                    foreach (TableRow tRow in tb.Rows)
                    {
                        Color bc = tRow.CellFormat.BackColor;
                        // Compared by name, so any colour other than that exact ARGB white is
                        // replaced.
                        if (bc.Name != "ffffffff")
                        {
                            tRow.CellFormat.BackColor = Color.White;
                        }
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Removes every image from the editor so that images are never saved into a note. Any
        /// failure is ignored and the save goes on.
        /// </summary>
        private void DeleteImages()
        {
            try
            {
                foreach (FrameBase fb in TextControlPreview.Images)
                {
                }
                int cnt = TextControlPreview.Images.Count;

                ImageCollection img = TextControlPreview.Images;
                img.Clear();
            }
            catch { }

        }

        /// <summary>
        /// Saves the footnote shown in the editor to its cell. The guard, the empty-text rule and
        /// the limit rule match SaveTextBlock. It returns false on rejection or failure, and true
        /// when there was nothing to save, the user declined, or the save finished.
        /// </summary>
        public bool SaveTextFootNote()
        {
            if (TextControlPreview.Tag != null && !savingTextblock)
            {
                ElementInfo currentETxtTag = TextControlPreview.Tag as ElementInfo;

                DeleteImages();
                DeleteTableBackColor();

                string htmlContent;
                TextControlPreview.Save(out htmlContent, StringStreamType.HTMLFormat);

                // An edit is detected when the HTML differs from the snapshot, or when the cell
                // has no footnote yet and the dirty flag is set. For example, if the snapshot
                // equals the current HTML after an autofit, there is no prompt even though the
                // flag is set.
                if ((initialEditorText != null && !initialEditorText.Equals(htmlContent)) || (currentETxtTag.FootNote == null && isTxtChanged))
                {
                    if (MsgBox.Show(MessageResource.BP03_04_EM02, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        // Same rule as in SaveTextBlock: a lone paragraph break counts as empty,
                        // and the stored footnote is redisplayed.
                        if ((TextControlPreview.Text == "") || TextControlPreview.Text.Equals("\r\n"))
                        {
                            initialEditorText = null;
                            isTxtChanged = false;

                            MsgBox.Show(MessageResource.BP03_04_EM01, MessageBoxIcon.Error);
                            DisplayCurrentFootNote();
                            return false;
                        }
                        // The snapshot moves to the new HTML before the write, and the catch block
                        // puts the previous value back. A failed save therefore does not make the
                        // new text look unchanged.
                        string previousEditorText = initialEditorText;
                        initialEditorText = htmlContent;
                        try
                        {
                            // The sheets are unlocked for the write. The finally block relocks
                            // them on every exit, including the over-limit return and any
                            // exception.
                            Startup.UnlockAllSheets(ws.Name);
                            savingTextblock = true;

                            if (null == currentETxtTag.FootNote)
                            {
                                currentETxtTag.FootNote = new FootNotes();
                                currentETxtTag.FootNote.HtmlText = htmlContent;
                            }
                            else
                            {
                                currentETxtTag.FootNote.HtmlText = htmlContent;
                            }
                            // As in SaveTextBlock, a missing TextDataLimit setting converts to 0
                            // and rejects any non-blank text.
                            int intLimit = Convert.ToInt32(ConfigurationManager.AppSettings["TextDataLimit"]);
                            if (TextControlPreview.Text.Trim().Length > intLimit)
                            {
                                MsgBox.Show(MessageResource.GEN_12, MessageBoxIcon.Asterisk);
                                return false;
                            }
                            //Other wise save the text block
                            if (!string.IsNullOrEmpty(TextControlPreview.Text) && !string.IsNullOrEmpty(TextControlPreview.Text.Trim()))
                            {
                                FootNotesBL fnBL = new FootNotesBL(true);
                                string sheetId = currentETxtTag.column;
                                int rw = currentETxtTag.row;
                                string rangeName = string.Empty;


                                Excel.Range range = ws.Range[sheetId + rw];
                                // A footnote is written only to a cell that has a value. For an
                                // empty cell the user is shown an error, but the method still
                                // clears the dirty flag and returns true, so navigation goes on.
                                if (range.Value2 != null)
                                {
                                    fnBL.SetFootNote(ws, currentETxtTag.FootNote, rw, sheetId);
                                    TextControlPreview.Load(currentETxtTag.FootNote.HtmlText, StringStreamType.HTMLFormat);
                                }
                                else
                                {
                                    MsgBox.Show(MessageResource.BP03_04_EM03, MessageBoxIcon.Error);
                                }

                            }
                            else
                            {
                                isTxtChanged = false;
                                MsgBox.Show(MessageResource.BP03_04_EM01, MessageBoxIcon.Error);
                                return false;
                            }
                            if (string.IsNullOrEmpty(currentETxtTag.ElementName))
                            {
                                txtElementName.Text = string.Empty;
                            }
                            else
                            {
                                txtElementName.Text = currentETxtTag.ElementName;
                            }
                            isTxtChanged = false;

                        }
                        catch (Exception ex)
                        {
                            // Restores the snapshot taken before this attempt, so the next
                            // comparison still sees the unsaved edit.
                            initialEditorText = previousEditorText;
                            ApplicationLog.WriteLog(ex);
                            MsgBox.Show(MessageResource.GEN_02, ex);
                            return false;
                        }
                        finally
                        {
                            Startup.LockAllSheets(ws.Name);
                            savingTextblock = false;
                            RegisterEvent();
                        }
                    }
                    else
                    {
                        // On "No", the snapshot is reloaded and re-saved to keep its form. Without
                        // a snapshot, the editor is emptied.
                        if (!string.IsNullOrEmpty(initialEditorText))
                        {
                            TextControlPreview.Load(initialEditorText, StringStreamType.HTMLFormat);
                            TextControlPreview.Save(out initialEditorText, StringStreamType.HTMLFormat);
                        }
                        else
                        {
                            TextControlPreview.Sections[1].Format.Landscape = false;
                            TextControlPreview.ResetText();
                        }
                    }
                }
                isTxtChanged = false;
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Chooses the save by view. A Tag equal to FootNoteText means the text-block view is
        /// showing, so the text block is saved. Any other Tag, including null, saves the footnote.
        /// The result is returned unchanged to the navigation methods.
        /// </summary>
        public bool SaveText()
        {
            bool boolStatus = false;
            if (btnTextToggle.Tag != null && btnTextToggle.Tag.ToString() == Constant.NotesPreview.FootNoteText)
            {
                boolStatus = SaveTextBlock();
            }
            else
            {
                boolStatus = SaveTextFootNote();
            }
            return boolStatus;
        }

        /// <summary>
        /// Returns a complete RTF group holding the header in bold and underlined. With
        /// newLineAtStart, a line break comes first. The header is inserted unescaped, so it must
        /// not contain RTF control characters such as braces or backslashes.
        /// </summary>
        private string GetHeaderRtf(string header, bool newLineAtStart)
        {
            if (newLineAtStart)
                return @"{\rtf1\ansi{\fonttbl\f0\fswiss Helvetica;}\f0\pard\line\b\ul " + header + @"\b0\ul0\par}";
            else
                return @"{\rtf1\ansi{\fonttbl\f0\fswiss Helvetica;}\f0\pard\b\ul " + header + @"\b0\ul0\par}";
        }

        /// <summary>
        /// Saves first. Only when the save succeeds does it move the selection to the first added
        /// text block after the active cell. If the save fails, the stored text block is reloaded,
        /// which drops the editor's unsaved content.
        /// </summary>
        public void DisplayNextTxBlock()
        {
            if (SaveText() == true)
            {

                List<string> lstTextBlokcs = GetAddedTextblock();
                Excel.Range rng = ws.Application.ActiveCell;
                int row = rng.Row;
                int col = rng.Column;

                foreach (string cell in lstTextBlokcs)
                {

                    // "After" means a later row, or the same row with a higher column number. For
                    // example, with C5 active and the list [B5, D5, A6], B5 is passed over (column
                    // 2 is not above 3) and D5 is selected.
                    if ((cell.GetRowFromCellAddress() > row || (cell.GetRowFromCellAddress() == row && cell.GetColumnFromCellAddress().Asc() > col)))
                    {
                        try
                        {
                            // If selecting the cell fails, the error is ignored and the search
                            // goes on with the next candidate.
                            ws.Range[cell].Select();
                            return;
                        }
                        catch { }
                    }
                }
                // Reached when no candidate lies after the active cell, or every selection failed.
                MsgBox.Show(MessageResource.BP03_05_EM10, MessageBoxIcon.Error);
            }
            else
            {
                DisplayCurrentTextBlock();
            }
        }

        /// <summary>
        /// Same pattern as DisplayNextTxBlock, over the candidate cells from GetAddedFootNote. A
        /// failed save reloads the stored footnote instead.
        /// </summary>
        public void DisplayNextFootNote()
        {
            if (SaveText() == true)
            {

                List<string> lstFootnotes = GetAddedFootNote();
                Excel.Range rng = ws.Application.ActiveCell;
                int row = rng.Row;
                int col = rng.Column;

                foreach (string cell in lstFootnotes)
                {

                    if ((cell.GetRowFromCellAddress() > row || (cell.GetRowFromCellAddress() == row && cell.GetColumnFromCellAddress().Asc() > col)))
                    {
                        try
                        {
                            ws.Range[cell].Select();
                            return;
                        }
                        catch { }
                    }
                }
                MsgBox.Show(MessageResource.BP03_04_EM08, MessageBoxIcon.Error);
            }
            else
            {
                DisplayCurrentFootNote();
            }
        }

        public void DisplayNextText()
        {
            // showFootNote is false only when the Tag equals FootNoteText, that is, while the
            // text-block view is showing. A null Tag counts as the footnote view.
            bool showFootNote = btnTextToggle.Tag == null || btnTextToggle.Tag.ToString() != Constant.NotesPreview.FootNoteText;
            if (!showFootNote)
                DisplayNextTxBlock();
            else
                DisplayNextFootNote();
        }

        /// <summary>
        /// Moves to the nearest added text block before the active cell, after a successful save.
        /// </summary>
        public void DisplayPrevTxBlock()
        {
            //Save the current text
            if (SaveText() == true)
            {

                List<string> lstTextBlokcs = GetAddedTextblock();
                Excel.Range rng = ws.Application.ActiveCell;
                int col = rng.Column;
                int row = rng.Row;
                // The list is reversed so that the first match is the nearest earlier cell. For
                // example, with C5 active, the reversed list [A6, D5, B5] passes over A6 and D5
                // and selects B5.
                lstTextBlokcs.Reverse();

                foreach (string cell in lstTextBlokcs)
                {

                    // "Before" means an earlier row, or the same row with a lower column number.
                    if ((cell.GetRowFromCellAddress() == row && cell.GetColumnFromCellAddress().Asc() < col) || cell.GetRowFromCellAddress() < row)
                    {
                        try
                        {
                            ws.Range[cell].Select();
                            return;
                        }
                        catch { }
                    }
                }
                MsgBox.Show(MessageResource.BP03_05_EM10, MessageBoxIcon.Error);
            }
            else
            {
                DisplayCurrentTextBlock();
            }
        }

        /// <summary>
        /// Mirror of DisplayPrevTxBlock over the footnote candidates. A failed save reloads the
        /// stored footnote.
        /// </summary>
        public void DisplayPrevFootNote()
        {
            //Save the current text
            if (SaveText() == true)
            {

                List<string> lstFootnotes = GetAddedFootNote();
                Excel.Range rng = ws.Application.ActiveCell;
                int col = rng.Column;
                int row = rng.Row;
                lstFootnotes.Reverse();

                foreach (string cell in lstFootnotes)
                {

                    if ((cell.GetRowFromCellAddress() == row && cell.GetColumnFromCellAddress().Asc() < col) || cell.GetRowFromCellAddress() < row)
                    {
                        try
                        {
                            ws.Range[cell].Select();
                            return;
                        }
                        catch { }
                    }
                }
                MsgBox.Show(MessageResource.BP03_04_EM08, MessageBoxIcon.Error);
            }
            else
            {
                DisplayCurrentFootNote();
            }
        }

        /// <summary>
        /// Uses the same view test as DisplayNextText.
        /// </summary>
        public void DisplayPrevText()
        {
            bool showFootNote = btnTextToggle.Tag == null || btnTextToggle.Tag.ToString() != Constant.NotesPreview.FootNoteText;
            if (!showFootNote)
                DisplayPrevTxBlock();
            else
                DisplayPrevFootNote();
        }

        /// <summary>
        /// Selects the cell behind an ElementInfo. The footnote takes priority and is selected by
        /// its own sheet ID and range name. The text block cell is selected on the active sheet
        /// only when there is no footnote. When neither is present, nothing is selected.
        /// </summary>
        private void SelectRange(ElementInfo eleInfo)
        {
            bool footNoteSelected = false;
            if (eleInfo.FootNote != null)
            {
                Excel.Worksheet eleWS = CommonData._WORKBOOK.Sheets[eleInfo.FootNote.SheetID] as Excel.Worksheet;
                eleWS.Range[eleInfo.FootNote.RangeName].Select();
                footNoteSelected = true;
            }
            if (!footNoteSelected && eleInfo.TextBlock != null)
            {
                Excel.Worksheet eleWS = CommonData._WORKBOOK.ActiveSheet as Excel.Worksheet;
                eleWS.Range[eleInfo.column + eleInfo.row].Select();
            }
        }

        /// <summary>
        /// Saves the list entry at curIndx, which must be a valid index into elesInfo. It acts only
        /// when the dirty flag is set and the list has entries. Declining leaves the flag set.
        /// </summary>
        private void SaveFootNote(int curIndx)
        {
            if (isTxtChanged && elesInfo != null && elesInfo.Count > 0)
            {
                ElementInfo eleInfo = elesInfo[curIndx];
                DeleteImages();
                DeleteTableBackColor();
                string htmlContent;
                TextControlPreview.Save(out htmlContent, StringStreamType.HTMLFormat);

                if (MsgBox.Show(MessageResource.BP03_05_EM08, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    // The entry's TextBlock is written without a null check, so the entry must
                    // already carry a text block.
                    eleInfo.TextBlock.HtmlText = htmlContent;
                    FootNotesBL fnBL = new FootNotesBL(false);
                    Excel.Worksheet eleWS = CommonData._WORKBOOK.ActiveSheet as Excel.Worksheet;
                    string sheetId = eleInfo.column;
                    int rw = eleInfo.row;
                    // A blank editor deletes the stored note at column + row and reports the
                    // change through App_SheetChange, instead of writing empty text.
                    if (string.IsNullOrEmpty(TextControlPreview.Text.Trim()))
                    {
                        fnBL.DeleteFootNote(rw, sheetId, ref eleWS); //Delete the textblck if there is no text in RTE
                        CommonData._WORKBOOK.App_SheetChange(eleWS);
                    }
                    else
                    {
                        fnBL.SetTextBlock(eleWS, eleInfo.TextBlock, rw, sheetId);
                        TextControlPreview.Load(eleInfo.TextBlock.HtmlText, StringStreamType.HTMLFormat);
                        if (string.IsNullOrEmpty(eleInfo.ElementName))
                        {
                            txtElementName.Text = string.Empty;
                        }
                        else
                        {
                            txtElementName.Text = eleInfo.ElementName;
                        }
                    }
                    isTxtChanged = false;
                }
            }
        }

        /// <summary>
        /// Enables the arrow buttons from indx and the list size. For example, with 3 entries, indx
        /// 0 enables only next, indx 2 enables only previous, and indx 1 enables both. The display
        /// methods later set both buttons again from the active cell.
        /// </summary>
        public void setPrvAndNextBtn()
        {
            if (elesInfo == null || elesInfo.Count == 0 || elesInfo.Count == 1)
            {
                btnNext.Enabled = false;
                btnPrev.Enabled = false;
            }
            else if ((indx - 1) < 0)
            {
                btnPrev.Enabled = false;
                btnNext.Enabled = true;
            }
            else if ((indx + 1) >= elesInfo.Count)
            {
                btnNext.Enabled = false;
                btnPrev.Enabled = true;
            }
            else
            {
                btnPrev.Enabled = true;
                btnNext.Enabled = true;
            }
        }

        /// <summary>
        /// Errors from navigation are logged and shown instead of reaching the caller.
        /// </summary>
        private void btnNext_Click(object sender, EventArgs e)
        {
            try
            {
                DisplayNextText();
            }
            catch (Exception ex)
            {
                ApplicationLog.WriteLog(ex);
                MsgBox.Show(MessageResource.GEN_02, ex);
            }
        }

        private void btnPrev_Click(object sender, EventArgs e)
        {
            try
            {
                DisplayPrevText();
            }
            catch (Exception ex)
            {
                ApplicationLog.WriteLog(ex);
                MsgBox.Show(MessageResource.GEN_02, ex);
            }
        }

        /// <summary>
        /// The save result is not used here. Messages are shown inside the save methods.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                SaveText();
            }
            catch (Exception ex)
            {
                ApplicationLog.WriteLog(ex);
                MsgBox.Show(MessageResource.GEN_02, ex);
            }
        }

        /// <summary>
        /// Any edit sets the flag, and SetDocumentDirty then clears it again when the editor has
        /// nothing to undo.
        /// </summary>
        private void TextControlPreview_Changed(object sender, EventArgs e)
        {
            try
            {
                isTxtChanged = true;
                SetDocumentDirty(true, TextControlPreview.CanUndo);
            }
            catch (Exception ex)
            {
                ApplicationLog.WriteLog(ex);
                MsgBox.Show(MessageResource.GEN_02, ex);
            }
        }

        /// <summary>
        /// canUndo wins: with nothing to undo, the editor counts as clean whatever isDirty says.
        /// Otherwise the flag takes the value of isDirty. For example, (true, true) gives true,
        /// (false, true) gives false, and (true, false) gives false.
        /// </summary>
        public void SetDocumentDirty(bool isDirty, bool canUndo)
        {
            if (canUndo == false)
            {
                isTxtChanged = false;
            }
            else if (isDirty == true)
            {
                isTxtChanged = true;
            }
            else
            {
                isTxtChanged = false;
            }
        }

        /// <summary>
        /// The slider value is copied to the editor's zoom. If the editor is already gone, nothing
        /// happens.
        /// </summary>
        private void TrackBarZoom_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                if (TextControlPreview != null)
                {
                    TextControlPreview.ZoomFactor = zoomControl.Value;
                }
            }
            catch (Exception ex)
            {
                ApplicationLog.WriteLog(ex);
                MsgBox.Show(MessageResource.GEN_02, ex);
            }
        }

        private void TextControlPreview_Zoomed_1(object sender, EventArgs e)
        {
            // The slider follows the editor only strictly inside the limits. A zoom outside them
            // is pulled back to the nearest limit. A zoom exactly equal to a limit matches no
            // branch and leaves the slider unchanged.
            if ((TextControlPreview.ZoomFactor > Constant.NotesPreview.MinZoomFactor) && (TextControlPreview.ZoomFactor < Constant.NotesPreview.MaxZoomFactor))
            {
                zoomControl.Value = TextControlPreview.ZoomFactor;
            }
            else if (TextControlPreview.ZoomFactor < Constant.NotesPreview.MinZoomFactor)
            {
                TextControlPreview.ZoomFactor = Constant.NotesPreview.MinZoomFactor;
            }
            else if (TextControlPreview.ZoomFactor > Constant.NotesPreview.MaxZoomFactor)
            {
                TextControlPreview.ZoomFactor = Constant.NotesPreview.MaxZoomFactor;
            }
        }

        /// <summary>
        /// Saves pending edits before handing over to ActionAutoTag. Whatever the save result, the
        /// hand-over still happens.
        /// </summary>
        private void btnImportSourceDocument_Click(object sender, EventArgs e)
        {
            SaveText();
            var autoTag = new ActionAutoTag();
            autoTag.IsImportSourceDocumentInstanceRunning();
        }

        /// <summary>
        /// Saves the current view, then shows the other one and flips the button's Tag and text.
        /// The save result is ignored, so the view switches even after a declined or failed save.
        /// </summary>
        private void btnTextToggle_Click(object sender, EventArgs e)
        {
            SaveText();
            // A Tag equal to FootNoteText means the text-block view was showing, so the footnote
            // view is loaded next.
            bool showFootNote = btnTextToggle.Tag != null && btnTextToggle.Tag.ToString() == Constant.NotesPreview.FootNoteText;
            if (showFootNote)
            {
                DisplayCurrentFootNote();
            }
            else
            {
                DisplayCurrentTextBlock();
            }
            isTxtChanged = false;
            // For example, the Tag FootNoteText becomes TextBlockText with the text "Switch to
            // text block", and the other way round.
            if (btnTextToggle.Tag != null && btnTextToggle.Tag.ToString() == Constant.NotesPreview.FootNoteText)
            {
                btnTextToggle.Text = "Switch to text block";
                btnTextToggle.Tag = Constant.NotesPreview.TextBlockText;
            }
            else
            {
                btnTextToggle.Text = "Switch to footnote";
                btnTextToggle.Tag = Constant.NotesPreview.FootNoteText;
            }
        }

        /// <summary>
        /// Removes the headers selected by the combined flags from every section of the editor.
        /// </summary>
        private void DeleteHeaderFooterAll()
        {
            foreach (Section section in TextControlPreview.Sections)
            {
                section.HeadersAndFooters.Remove(HeaderFooterType.Header | HeaderFooterType.FirstPage | HeaderFooterType.LinkToPrevious);
            }
        }

        /// <summary>
        /// Editor shortcuts handled when the key is released.
        /// </summary>
        private void TextControlPreview_KeyUp(object sender, KeyEventArgs e)
        {
            // Matches only when Control is the sole modifier held, so Ctrl+Shift combinations are
            // ignored.
            if (ModifierKeys == Keys.Control)
            {
                if (e.KeyCode == Keys.A)
                {
                    TextControlPreview.SelectAll();
                }
                else if (e.KeyCode == Keys.B)
                {
                    TextControlPreview.Selection.Bold = !TextControlPreview.Selection.Bold;
                }
                else if (e.KeyCode == Keys.U)
                {
                    // Ctrl+U swaps between the two combined underline values. Any other underline
                    // value is left as it is.
                    if (TextControlPreview.Selection.Underline == (FontUnderlineStyle.Double | FontUnderlineStyle.Bold | FontUnderlineStyle.Italic))
                    {
                        TextControlPreview.Selection.Underline = (FontUnderlineStyle.Single | FontUnderlineStyle.Bold | FontUnderlineStyle.Italic); //remove double
                    }
                    else if (TextControlPreview.Selection.Underline == (FontUnderlineStyle.Single | FontUnderlineStyle.Bold | FontUnderlineStyle.Italic))
                    {
                        TextControlPreview.Selection.Underline = (FontUnderlineStyle.Double | FontUnderlineStyle.Bold | FontUnderlineStyle.Italic);
                    }
                }
                else if (e.KeyCode == Keys.S)
                {
                    SaveText();
                }
            }
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            bool isKeyCmdProcessed = false;
            switch (keyData)
            {
                case (Keys.Control | Keys.H):
                    {
                        isKeyCmdProcessed = true;
                        break;
                    }
                case (Keys.Control | Keys.I):
                    {
                        TextControlPreview.Selection.Italic = !TextControlPreview.Selection.Italic;
                        isKeyCmdProcessed = true;
                        break;
                    }
                case (Keys.Control | Keys.J):
                    {
                        isKeyCmdProcessed = true;
                        break;
                    }
            }

            if (!isKeyCmdProcessed)
            {
                return base.ProcessCmdKey(ref msg, keyData);
            }

            return true;
        }

        /// <summary>
        /// Clears according to the view. In the text-block view, with the Tag equal to
        /// FootNoteText, it runs "ClearRichText"; otherwise it runs "DeleteSelectedFootnote"
        /// through ActionToolMenu. Pending editor changes are not saved first.
        /// </summary>
        private void btnClear_Click(object sender, EventArgs e)
        {
            ActionToolMenu actionmenu1 = new ActionToolMenu();
            if (btnTextToggle.Tag != null && btnTextToggle.Tag.ToString() == Constant.NotesPreview.FootNoteText)
            {
                actionmenu1.PerformAction("ClearRichText");
            }
            else
            {

                actionmenu1.PerformAction("DeleteSelectedFootnote");
            }
        }
    }
}
