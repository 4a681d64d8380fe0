/*
 * Runs the right-click popup actions for footnotes, textblocks, clearing a cell's text and copying
 * a table layout on the active Excel worksheet. Each handler reads the active cell's row and
 * column string and resolves the placeholder and layout around it through
 * GetPlaceholderLayoutForActiveCell. If the cell does not qualify, the handler shows a message box
 * and returns. Adding a footnote or textblock opens a modal HtmlEditor for the cell; deleting
 * removes the stored text through LayoutData and then updates the cell between UnlockAllSheets and
 * LockAllSheets. The two footnote handlers bracket their work with
 * CommonData.LoadOptimizedSettings and a finally that calls RestoreSettings, so early returns and
 * swallowed exceptions still restore the settings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using iFile.Classes;
using ZenvaNia.Classes;
using Excel = Microsoft.Office.Interop.Excel;
using Placeholder = iFile.iFileCore.Classes.Placeholder;

namespace iFile.Package
{
    public partial class RightClickPopup : UserControl
    {
        /// <summary>
        /// The checks run in this order: the cell fill, the layout lookup, the disabled-cell check,
        /// then the footnote elements reloaded from XML. The cell then qualifies either because its
        /// exact sheet, row and column is listed, or because its sheet is listed and its row is
        /// among the cells from ChkToApplyFootnote. In both branches the placeholder must be
        /// "#TABLE#" and the cell must hold a non-blank value before the footnote editor opens.
        /// </summary>
        private void pxbAddFootnote_Click(object sender, EventArgs e)
        {
            // The `as` cast yields null when the active sheet is not a worksheet; the first use
            // inside the try then throws, and that exception is swallowed by the empty catch.
            Excel.Worksheet wSheet = CommonData._WORKBOOK.Application.ActiveSheet as Excel.Worksheet;
            try
            {

                // Must come before any early return so that the finally's RestoreSettings always
                // has a matching call.
                CommonData.LoadOptimizedSettings();

                int actRow = wSheet.Application.ActiveCell.Row;
                // actcol is the string produced by Chr for the column, and it is compared below
                // against the stored Col values of footnote elements.
                string actcol = wSheet.Application.ActiveCell.Column.Chr();
                Excel.Range curr = wSheet.Application.ActiveCell;


                // A cell with the Gray16 pattern or a fill ColorIndex of 15 is rejected before any
                // layout lookup; Convert.ToInt32 turns the COM variant values into comparable
                // integers.
                if ((Convert.ToInt32(curr.Interior.Pattern) == Convert.ToInt32(Excel.XlPattern.xlPatternGray16))
                       || (Convert.ToInt32(curr.Interior.ColorIndex) == Convert.ToInt32(15)))
                {
                    MessageBox.Show("Invalid Cell or Sheet for Addition of Footnote", "Contoso iFile", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                Placeholder placeholder = null;
                LayoutDetails layoutdetails = new LayoutDetails();
                // The ref arguments let the lookup overwrite actcol and actRow as well as fill
                // placeholder and layoutdetails, so every later check uses the values it leaves
                // behind rather than necessarily the raw active cell.
                if (GetPlaceholderLayoutForActiveCell(ref actcol, ref actRow, ref placeholder, ref layoutdetails))
                {
                    if (CheckPrimaryElement.IsCellDisable(actRow, actcol, wSheet))
                    {
                        MessageBox.Show("Invalid Cell or Sheet for Addition of Textblock", "Contoso iFile", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                    // The list is reloaded from XML on every click, so CommonData.FootnoteElements
                    // reflects the stored elements at the moment of the click.
                    CommonData.FootnoteElements = FootnoteElementValue.GetFootnoteElementsFromXml();
                    // This is an exact match on sheet name, row and column string together; a
                    // match on the sheet alone falls to the layout-based branch below.
                    if (CommonData.FootnoteElements.Find(item => item.SheetName == wSheet.Name && item.Row == actRow && item.Col == actcol) != null)
                    {
                        if (placeholder.PlaceholderId == "#TABLE#")
                        {
                            // The null check and the trimmed-empty check together reject both a
                            // missing value and one made only of whitespace; for example "   "
                            // trims to "" and is refused.
                            string strFootnoteText = curr.Value2.ToNullString();
                            if (strFootnoteText == null)
                            {
                                MessageBox.Show("Footnote Addition is permitted only if cell contains value", "Contoso iFile", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                return;
                            }
                            strFootnoteText = strFootnoteText.Trim();
                            if (String.IsNullOrEmpty(strFootnoteText))
                            {
                                MessageBox.Show("Footnote Addition is permitted only if cell contains value", "Contoso iFile", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                return;
                            }
                            // The true flag opens the editor for a footnote, where the textblock
                            // handler passes false; ShowDialog blocks until the editor closes.
                            var htmleditor = new HtmlEditor(true, actRow, actcol);
                            htmleditor.ShowDialog();
                            return;
                        }
                        else
                        {
                            MessageBox.Show("Invalid Cell or Sheet for Addition of Footnote", "Contoso iFile", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }
                    }
                    else if (CommonData.FootnoteElements.Find(item => item.SheetName == wSheet.Name) != null)
                    {
                        DataValidations DataValidations = new DataValidations();
                        int CurrentIndex = 0;
                        string CurrentPlaceHolderId = string.Empty;
                        List<DataValidations.Cell> selectedCells = new List<DataValidations.Cell>();
                        // ChkToApplyFootnote fills selectedCells through the ref parameter with
                        // the cells of this layout that can take a footnote.
                        DataValidations.ChkToApplyFootnote(wSheet, layoutdetails, ref selectedCells);
                        DataValidations.Cell cur = new DataValidations.Cell() { row = actRow, col = actcol };
                        int IsValidCell = selectedCells.Where(item => item.row == actRow && item.col == actcol).Count();
                        // Only the row is tested here: if selectedCells holds a cell at row 12,
                        // column "D", an active cell at row 12, column "F" still passes.
                        if (selectedCells.Where(item => item.row == actRow).Count() == 0)
                        {
                            MessageBox.Show("Invalid Cell or Sheet for Addition of Footnote", "Contoso iFile", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }
                        if (placeholder.PlaceholderId == "#TABLE#")
                        {
                            string strFootnoteText = curr.Value2.ToNullString();
                            if (strFootnoteText == null)
                            {
                                MessageBox.Show("Footnote Addition is permitted only if cell contains value", "Contoso iFile", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                return;
                            }
                            strFootnoteText = strFootnoteText.Trim();
                            if (String.IsNullOrEmpty(strFootnoteText))
                            {
                                MessageBox.Show("Footnote Addition is permitted only if cell contains value", "Contoso iFile", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                return;
                            }
                            var htmleditor = new HtmlEditor(true, actRow, actcol);
                            htmleditor.ShowDialog();
                            return;
                        }
                        else
                        {
                            MessageBox.Show("Invalid Cell or Sheet for Addition of Footnote", "Contoso iFile", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }
                    }
                    else
                    {
                        // The sheet has no footnote elements at all, so no cell on it can take a
                        // footnote.
                        MessageBox.Show("Invalid Cell or Sheet for Addition of Footnote", "Contoso iFile", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                }
                else
                {
                    MessageBox.Show("Invalid Cell or Sheet for Addition of Footnote", "Contoso iFile", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
            }
            catch { }
            finally
            {
                CommonData.RestoreSettings();
            }
        }

        /// <summary>
        /// Deletes the footnote stored for the active cell after the user confirms. The cell must
        /// pass the same fill check, resolve to a layout and sit in a "#TABLE#" placeholder.
        /// </summary>
        private void pxbDeleteFootnote_Click(object sender, EventArgs e)
        {
            Excel.Worksheet wSheet = CommonData._WORKBOOK.Application.ActiveSheet as Excel.Worksheet;
            try
            {
                CommonData.LoadOptimizedSettings();

                int actRow = wSheet.Application.ActiveCell.Row;

                string actcol = wSheet.Application.ActiveCell.Column.Chr();

                Excel.Range curr = wSheet.Application.ActiveCell;
                if ((Convert.ToInt32(curr.Interior.Pattern) == Convert.ToInt32(Excel.XlPattern.xlPatternGray16))
                       || (Convert.ToInt32(curr.Interior.ColorIndex) == Convert.ToInt32(15)))
                {
                    MessageBox.Show("Invalid Cell or Sheet for Deletion of Footnote", "Contoso iFile", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                Placeholder placeholder = null;
                LayoutDetails layoutdetails = new LayoutDetails();

                if (GetPlaceholderLayoutForActiveCell(ref actcol, ref actRow, ref placeholder, ref layoutdetails))
                {
                    if (placeholder.PlaceholderId == "#TABLE#")
                    {

                        // The lookup uses curr's own column and row, not actcol and actRow, which
                        // the layout lookup above may have changed.
                        FootnoteText footnoteText = LayoutData.GetSingleFootnoteText(wSheet.Name, curr.Column.Chr(), curr.Row);

                        // A null result means nothing is stored for this cell, and the user is
                        // told so instead of being asked to confirm.
                        if (footnoteText != null)
                        {
                            if (MessageBox.Show("Are you sure you want to Delete the Footnote for current cell?", "Contoso iFile", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
                            {
                                // The cell is changed only when LayoutData reports that the stored
                                // text was deleted; on failure the cell keeps its marker.
                                if (LayoutData.DeleteFootnoteText(footnoteText))
                                {
                                    Startup st = new Startup();

                                    st.UnlockAllSheets(wSheet.Name);

                                    // The cell update runs between UnlockAllSheets and
                                    // LockAllSheets for this sheet name, so the sheets are locked
                                    // again once it is done.
                                    CommonData.ClearFootnoteTextAddedComment(ref curr);

                                    st.LockAllSheets(wSheet.Name);
                                }
                            }
                        }
                        else
                        {
                            MessageBox.Show("No Footnote present on selected cell", "Contoso iFile", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }
                    }
                    else
                    {
                        MessageBox.Show("Invalid Cell or Sheet for Deletion of Footnote", "Contoso iFile", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                }
                else
                {
                    MessageBox.Show("Invalid Cell or Sheet for Deletion of Footnote", "Contoso iFile", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
            }
            catch { }
            finally
            {
                CommonData.RestoreSettings();
            }
        }
        /// <summary>
        /// Opens the textblock editor for the active cell. This handler has no try block and does
        /// not call LoadOptimizedSettings, so an exception raised by a lookup propagates to the
        /// caller.
        /// </summary>
        private void pxbAddTextblock_Click(object sender, EventArgs e)
        {
            Excel.Worksheet wSheet = CommonData._WORKBOOK.Application.ActiveSheet as Excel.Worksheet;
            int actRow = wSheet.Application.ActiveCell.Row;
            string actcol = wSheet.Application.ActiveCell.Column.Chr();
            Excel.Range curr = wSheet.Application.ActiveCell;
            Placeholder placeholder = null;
            LayoutDetails layoutdetails = null;
            // The bool result is ignored; success is judged instead by both outputs being
            // non-null, which is why layoutdetails starts as null here rather than as a new
            // LayoutDetails.
            GetPlaceholderLayoutForActiveCell(ref actcol, ref actRow, ref placeholder, ref layoutdetails);
            if (placeholder == null || layoutdetails == null)
            {

                MessageBox.Show("Invalid Cell or Sheet for Addition of Textblock", "Contoso iFile", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            if (CheckPrimaryElement.IsCellDisable(actRow, actcol, wSheet))
            {
                MessageBox.Show("Invalid Cell or Sheet for Addition of Textblock", "Contoso iFile", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            CheckPrimaryElement cpe = new CheckPrimaryElement();
            string elhref = string.Empty;
            // The primary element supplies the ElHref that IsTextblockType checks below; a null
            // result means the cell maps to no element.
            PrimaryElement pe = iFile.Project.GetPlaceholderValue.GetPrimaryElementForCell(actcol, actRow, ref wSheet, ref layoutdetails, placeholder);
            if (pe == null)
            {
                MessageBox.Show("Invalid Cell or Sheet for Addition of Textblock", "Contoso iFile", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            elhref = pe.ElHref;

            // Both conditions must hold: the cell itself must be a textblock cell, and the
            // element's href must be of a textblock type.
            if ((CheckPrimaryElement.IsCurrentCellTextBlock(actcol, actRow, ref wSheet)) && CommonData.IsTextblockType(elhref))
            {
                var htmleditor = new HtmlEditor(false, actRow, actcol);
                htmleditor.ShowDialog();
                return;
            }
            else
            {
                MessageBox.Show("Addition of Textblock is not allowed for current cell", "Contoso iFile", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
        }

        private void pxbDelTextblock_Click(object sender, EventArgs e)
        {
            Excel.Worksheet wSheet = CommonData._WORKBOOK.Application.ActiveSheet as Excel.Worksheet;
            int actRow = wSheet.Application.ActiveCell.Row;
            string actcol = wSheet.Application.ActiveCell.Column.Chr();
            Excel.Range curr = wSheet.Application.ActiveCell;
            // The raw cell value is captured before the layout lookup and later compared with
            // TextData.RichTextKey to confirm that the cell holds a textblock marker.
            string strRichTextType = curr.Value2.ToNullString();
            Placeholder placeholder = null;
            LayoutDetails layoutdetails = null;
            GetPlaceholderLayoutForActiveCell(ref actcol, ref actRow, ref placeholder, ref layoutdetails);
            if (placeholder == null || layoutdetails == null)
            {
                MessageBox.Show("Invalid Cell or Sheet for Deletion of Textblock", "Contoso iFile", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            CheckPrimaryElement cpe = new CheckPrimaryElement();
            string Rowproperty = string.Empty;
            string Colproperty = string.Empty;
            string strdescription = string.Empty;
            // The column heading is read from the cell's column at the layout's top primary row,
            // and the row heading from the left primary column at the cell's row; for column "E",
            // top row 5, left column "B" and row 12, the cells read are "E5" and "B12".
            Colproperty = ((Excel.Worksheet)wSheet).get_Range(curr.Column.Chr() + layoutdetails.GetTopPrimaryRow()).Value2.ToNullString();
            strdescription = ((Excel.Worksheet)wSheet).get_Range(layoutdetails.GetLeftPrimaryCol() + curr.Row).Value2.ToNullString();

            // The row heading is used when present; otherwise the column heading is used.
            if (!String.IsNullOrEmpty(strdescription)) Rowproperty = strdescription; else  Rowproperty = Colproperty;

            TextblockText textblockText = LayoutData.GetSingleTextblockText(wSheet.Name, actcol, actRow);
            // Deletion needs both the marker value in the cell and a stored TextblockText for this
            // sheet and cell; if either is missing, the user is told that no textblock is present.
            if ((strRichTextType == TextData.RichTextKey) && textblockText != null)
            {
                if (MessageBox.Show("Are you sure you want to Delete the Textblock for current cell?", "Contoso iFile", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
                {
                    // If the stored text cannot be deleted, a warning is shown and the cell value
                    // and lock state are left as they were.
                    if (!LayoutData.DeleteTextblockText(textblockText))
                    {
                        MessageBox.Show("Clearing Texblock data failed", "Contoso iFile", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    else
                    {

                        st.UnlockAllSheets(wSheet.Name);
                        // After a successful delete the marker value is blanked and the cell is
                        // locked again, so it cannot be edited directly until new text is added.
                        curr.Value2 = string.Empty;
                        curr.Locked = true;

                        st.LockAllSheets(wSheet.Name);
                    }
                }
                return;
            }
            else
            {
                MessageBox.Show("No Textblock present on current cell", "Contoso iFile", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
        }

        /// <summary>
        /// Clears the text of the active cell. The cell must not be on the FilingInfo sheet, must
        /// resolve to a "#TABLE#" placeholder, and must be neither a default-value cell nor a
        /// greyed-out cell. A locked formula cell is cleared only when it carries a date comment.
        /// </summary>
        private void pxbDelDate_Click(object sender, EventArgs e)
        {
            Excel.Worksheet wSheet = CommonData._WORKBOOK.Application.ActiveSheet as Excel.Worksheet;
            int actRow = wSheet.Application.ActiveCell.Row;
            string actcol = wSheet.Application.ActiveCell.Column.Chr();
            Excel.Range curr = wSheet.Application.ActiveCell;
            string strRichTextType = curr.Value2.ToNullString();
            // The FilingInfo sheet is rejected by name before any layout lookup is done.
            if ((wSheet.Name == "FilingInfo"))
            {
                MessageBox.Show("Invalid Cell or Sheet for Clear Text", "Contoso iFile", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            Placeholder placeholder = null;
            LayoutDetails layoutdetails = null;
            GetPlaceholderLayoutForActiveCell(ref actcol, ref actRow, ref placeholder, ref layoutdetails);
            if (placeholder == null || layoutdetails == null)
            {
                MessageBox.Show("Invalid Cell or Sheet for Clear Text", "Contoso iFile", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            else if (placeholder.PlaceholderId != "#TABLE#")
            {
                MessageBox.Show("Invalid Cell or Sheet for Clear Text", "Contoso iFile", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            else if (CheckPrimaryElement.IsCurrentCellWithDefaultValue(actcol, actRow, ref wSheet))
            {
                MessageBox.Show("Invalid Cell or Sheet for Clear Text", "Contoso iFile", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            else if (CheckPrimaryElement.IsCurrentCellGrayout(actcol, actRow, ref wSheet))
            {
                MessageBox.Show("Invalid Cell or Sheet for Clear Text", "Contoso iFile", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            else
            {
                string strFormula = string.Empty;
                // If reading the formula throws, strFormula stays empty, so the formula check
                // below is skipped.
                try
                {
                    strFormula = curr.Formula.ToString();
                }
                catch { }

                // Only locked cells whose formula starts with "=" are tested; they are cleared
                // only when HasDateComment finds a date comment on the cell.
                if (strFormula.StartsWith("=") && Convert.ToBoolean(curr.Locked))
                {
                    if (!CommentData.HasDateComment(ref curr))
                    {
                        MessageBox.Show("Invalid Cell or Sheet for Clear Text", "Contoso iFile", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                }
                // An empty cell has nothing to clear, so the handler returns without a message.
                if (string.IsNullOrEmpty(strRichTextType)) return;
                CommonData.ClearCellText(wSheet, actRow, actcol, layoutdetails);
                return;
            }
        }

        /// <summary>
        /// Adds a copy of a table layout on the active sheet. The sheet needs an entry in
        /// CommonData.tblcpydetails that is not from scoping, must not be FilingInfo, and the
        /// cell's layout must not be listed in skipLayout. The copy is placed below a template
        /// layout chosen from the same table set.
        /// </summary>
        private void pbxCopyTable_Click(Object sender, EventArgs e)
        {

            Excel.Worksheet wsheet = CommonData._WORKBOOK.Application.ActiveSheet as Excel.Worksheet;

            int actRow = wsheet.Application.ActiveCell.Row;
            string actcol = wsheet.Application.ActiveCell.Column.Chr();

            // An empty tblcpydetails and a list with no entry for this sheet give the same
            // message.
            if (CommonData.tblcpydetails.Count == 0)
            {
                MessageBox.Show("Invalid Cell or Sheet for Addition of Table", "Contoso iFile", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            else if (CommonData.tblcpydetails.Where(x => x.SheetName == wsheet.Name).Count() == 0)
            {
                MessageBox.Show("Invalid Cell or Sheet for Addition of Table", "Contoso iFile", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            else
            {
                // isfromScoping is a string, and only the exact value "true" blocks the copy.
                string isONScoping = CommonData.tblcpydetails.Find(x => x.SheetName == wsheet.Name).isfromScoping;
                if (wsheet.Name == "FilingInfo" || isONScoping == "true")
                {
                    MessageBox.Show("Invalid Cell or Sheet for Addition of Table", "Contoso iFile", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                Placeholder placeholder = null;
                LayoutDetails layoutdetails = null;
                GetPlaceholderLayoutForActiveCell(ref actcol, ref actRow, ref placeholder, ref layoutdetails);
                if (placeholder == null || layoutdetails == null)
                {
                    MessageBox.Show("Invalid Cell or Sheet for Addition of Table", "Contoso iFile", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                else
                {
                    var CopyTable = CommonData.tblcpydetails.Find(x => x.SheetName == wsheet.Name);
                    // A null skipLayout means no layout is excluded for this sheet.
                    if (CopyTable.skipLayout != null && CopyTable.skipLayout.Contains(layoutdetails.LayoutName))
                    {
                        MessageBox.Show("Invalid Layout for Addition of Table", "Contoso iFile", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }

                    else
                    {
                        // For sheets listed in ReturnCodes, CurrencyName is reset and a currency
                        // is picked in the modal AddEnumerationValue dialog before copying;
                        // Activate runs only after that dialog closes.
                        if (iFileConstants.ReturnCodes.Contains(wsheet.Name))
                        {
                            CommonData.CurrencyName = string.Empty;
                            List<string> currency = ZenvaNia.Classes.CopyTable.GetCurrencyDetails();
                            ZenvaNia.Package.AddEnumerationValue AEV = new ZenvaNia.Package.AddEnumerationValue(actcol, actRow, layoutdetails, false, string.Empty, string.Empty, currency, true, false);
                            AEV.ShowDialog(); AEV.Activate();
                        }

                        SheetEditorBL sheetEditor = new SheetEditorBL();
                        SheetDetails currentSheet;
                        currentSheet = sheetEditor.GetSheetDetails(wsheet.Name, true, false);

                        List<ZenvaNia.Classes.CopyTable> currenttables = ZenvaNia.Classes.CopyTable.getlaoutset(wsheet);
                        List<LayoutDetails> curlayouts = new List<LayoutDetails>();
                        string index = string.Empty;

                        // First throws when no table set lists the current layout; the catch turns
                        // that into an empty index, so no copy is made.
                        try
                        {
                            // The SheetName of the first matching set is taken here and is later
                            // converted to an integer to index currenttables.
                            index = currenttables.Where(f => f.layouts.Contains(layoutdetails.LayoutName)).Select(f => f.SheetName).First();
                        }
                        catch
                        {
                            index = string.Empty;
                        }
                        if (index != string.Empty)
                        {


                            // Collects the sheet's layouts that belong to the chosen set, in the
                            // order currentSheet.Layouts gives them.
                            foreach (LayoutDetails detls in currentSheet.Layouts)
                            {
                                if (currenttables[Convert.ToInt32(index)].layouts.Contains(detls.LayoutName))
                                {
                                    curlayouts.Add(detls);
                                }
                            }


                            LayoutDetails templateLayout = null;

                            List<LayoutDetails> poplayoutlist = ZenvaNia.Classes.CopyTable.getlayouttoDelete(wsheet, actRow, actcol, layoutdetails);

                            // The template is the last layout from getlayouttoDelete when that
                            // list is not empty, otherwise the last layout of the set; if both
                            // lists are empty, indexing at Count - 1 throws, and nothing here
                            // catches it.
                            if (poplayoutlist.Count > 0)
                            {
                                templateLayout = poplayoutlist[poplayoutlist.Count - 1];
                            }
                            else
                            {
                                templateLayout = curlayouts[curlayouts.Count - 1];
                            }

                            // The copy starts six rows below the template's actual end row and in
                            // its start column; for example, an end row of 40 gives a start row of
                            // 46.
                            actRow = templateLayout.GetActualEndRow() + 6;
                            actcol = templateLayout.GetActualStartCol();

                            ZenvaNia.Classes.CopyTable.CopyLayouts(wsheet, actRow, actcol);
                        }
                    }
                }
            }

        }
    }
}
