/*
 * Turns content dragged into the HTML editor into DataTables that line up with a template table in
 * the Excel worksheet, and sets the editor's zoom. One builder reads Text Control table cells. The
 * other splits the plain text held in dragDropText. Both builders fill LineItems with the label,
 * Tags with a primary element id, an optional NotesNumber, and then FigureValue columns. In those
 * columns parentheses become a leading minus, and percent signs survive only on values that parse
 * as decimals. The cell-based builder also colours source cells orange or pale green to flag
 * problems such as a locked or dropdown target cell, a missing placeholder, or text that does not
 * parse. The helpers it calls each fetch the sheet details for ws, find the layout and table
 * placeholder containing Target, and look up the primary element on Target's row or column.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using TXTextControl;
using System.Data.SqlClient;
using TidyNet;

using iFile.iFileCore.Classes;
using iFile.iFileCustom.Utility;

using TaxonomyLoader;
using System.Xml.XPath;
using Excel = Microsoft.Office.Interop.Excel;

using Microsoft.Win32;

using System.Security.Principal;
using ICSharpCode.SharpZipLib.Zip;
using System.Web;
using TableCell = TXTextControl.TableCell;

namespace iFile.iFileCustom.UI.Forms
{
    public partial class FrmHtmlEditor : BaseForm
    {
        /// <summary>
        /// Builds the table from dropped cells, with chkBoxNoteColumn deciding whether source
        /// column 2 is a note number. Source column c always lands at DataTable index c. Column 1
        /// goes to LineItems (index 0), and the primary tag goes to Tags (index 1). With notes and
        /// a widest cell column of 5, the columns are LineItems, Tags, NotesNumber, FigureValue3,
        /// FigureValue4 and FigureValue5. SetScaleForTag and GetPrimaryTagFromRange run outside any
        /// try block, so their failures reach the caller.
        /// </summary>
        private System.Data.DataTable GetDatatableForDragDrop(Excel.Range Target, ActionAutoTag autoTagObject, List<TableCell> cells)
        {
            var isNotes = chkBoxNoteColumn.Checked;
            var dt = new DataTable();
            var colCount = dragDropTableColumnCount;
            // Index of the first FigureValue column: 2 after LineItems and Tags, or 3 once
            // NotesNumber is added below.
            var colIndexStartAt = 2;
            // Column limit handed to HighlightCellsForTaggedOne, computed below as the smaller of
            // the widest cell column and the adjusted template count.
            var maxColumn = 0;

            dt.Columns.Add("LineItems");
            dt.Columns.Add("Tags");
            var primaryTag = GetPrimaryTagFromRange(Target);
            // Called only for its effect on ScaleDictionary, before any cell is read.
            SetScaleForTag(Target);

            // Counts the unlocked, non-dropdown template cells on Target's row; the branches below
            // adjust this count.
            var nColumnCount = GetTemplateFigureRowColumnCount(Target);
            if (!isNotes)
            {
            }
            else
            {
                colIndexStartAt = colIndexStartAt + 1;
                dt.Columns.Add("NotesNumber");
            }

            var maxCol = 0;
            var counter = 0;

            // With no cells, the table keeps only its header columns and gets no rows, so the
            // final blank-row pass has nothing to remove.
            if (cells != null && cells.Count > 0)
            {
                // The widest cell column fixes how many FigureValue columns exist, so every cell
                // column has a matching index.
                foreach (var item in cells)
                {
                    if (maxCol < item.Column)
                    {
                        maxCol = item.Column;
                    }
                }

                var listColumns = new List<int>();
                var nMaxColumn = maxCol;
                // Adds 2 with notes or 1 without to the template count, then keeps the smaller of
                // that and maxCol. For example, a template count of 4 with notes gives 6; against
                // a maxCol of 5, maxColumn becomes 5.
                if (isNotes)
                {
                    nColumnCount = nColumnCount + 2;

                    if (nColumnCount > maxCol)
                    {
                        maxColumn = maxCol;
                    }
                    else
                    {
                        maxColumn = nColumnCount;
                    }
                }
                else
                {
                    if (!isNotes)
                    {
                        nColumnCount = nColumnCount + 1;
                        if (nColumnCount > maxCol)
                        {
                            maxColumn = maxCol;
                        }
                        else
                        {
                            maxColumn = nColumnCount;
                        }
                    }
                }

                // Creating FigureValue columns from colIndexStartAt through maxCol keeps source
                // column c at index c. For example, without notes and a maxCol of 4, the columns
                // are FigureValue2 to FigureValue4 at indices 2 to 4.
                for (int k = colIndexStartAt; k <= maxCol; k++)
                {
                    dt.Columns.Add("FigureValue" + k);
                }

                // counter starts at 0, so the first cell opens a row unless its Row is 0. Cells
                // are expected in row order: a row number seen again after a different one starts
                // a separate DataRow.
                var row = dt.NewRow();
                foreach (var item in cells)
                {
                    // Any exception while filling one cell abandons only that cell, and the loop
                    // goes on to the next.
                    try
                    {
                        if (item.Row != counter)
                        {
                            row = dt.NewRow();
                            counter = item.Row;
                            dt.Rows.Add(row);
                        }

                        if (item.Column == 1 && item.Length >= 0)
                        {
                            row[0] = item.Text;
                            row[1] = primaryTag;
                        }
                        if (item.Length >= 0 && !string.IsNullOrEmpty(item.Text) && !string.IsNullOrEmpty(item.Text.Trim()))
                        {
                            // With notes, non-blank text in column 2 goes to NotesNumber at index
                            // 2 and is not treated as a figure.
                            if (isNotes)
                            {
                                if (item.Column == 2)
                                {
                                    row[item.Column] = item.Text;
                                }
                            }
                        }

                        // Figure cells are those after the label column, and after the note column
                        // too when notes are on.
                        if (item.Length >= 0 && ((isNotes && item.Column > 2) || (!isNotes && item.Column > 1)))
                        {
                            var val = string.Empty;
                            if (!string.IsNullOrEmpty(item.Text))
                            {
                                // All spaces are removed, so "1 234" becomes "1234". A lone hyphen
                                // or en dash is read as zero. A cell left empty after this is
                                // tinted pale green.
                                val = item.Text.Replace(" ", "");
                                val = val.Trim();
                                if (val.Equals("-") || val.Equals("–"))
                                {
                                    val = "0";
                                }

                                if (string.IsNullOrEmpty(val))
                                {
                                    item.CellFormat.BackColor = Color.PaleGreen;
                                }
                            }
                            else
                            {
                                item.CellFormat.BackColor = Color.PaleGreen;
                            }

                            bool bIsNegativeValue = false;

                            // A "(" anywhere marks the value as negative. For example, "(500)"
                            // becomes "500" here and then "-500" once the minus is added below.
                            if (val.IndexOf("(") >= 0)
                            {
                                val = val.Replace("(", string.Empty);
                                bIsNegativeValue = true;
                            }

                            // A ")" is stripped only when it is not the first character.
                            if (val.IndexOf(")") > 0)
                            {
                                val = val.Replace(")", string.Empty);
                            }

                            decimal decValue;

                            bool bIsPercentValue = false;

                            try
                            {
                                if (!string.IsNullOrEmpty(val))
                                {
                                    // A "%" is stripped and remembered only when it is not the
                                    // first character. For example, "12.5%" becomes "12.5" with
                                    // the percent flag set, and is stored as "12.5%".
                                    if (val.IndexOf("%") > 0)
                                    {
                                        val = val.Replace("%", string.Empty);
                                        bIsPercentValue = true;
                                    }
                                }
                            }
                            catch
                            {
                            }

                            // The minus is added after the percent sign is removed. For example,
                            // "(5%)" becomes "5%", then "5" with the flag set, then "-5", and is
                            // stored as "-5%".
                            if (bIsNegativeValue)
                            {
                                val = "-" + val;
                            }

                            // Only values that parse as decimals are kept; anything else is stored
                            // as an empty string.
                            if (decimal.TryParse(val, out decValue) && !bIsPercentValue)
                            {
                                row[item.Column] = val;
                            }
                            else if (decimal.TryParse(val, out decValue) && bIsPercentValue)
                            {
                                row[item.Column] = val + "%";
                            }
                            else
                            {
                                row[item.Column] = string.Empty;

                            }

                            // Non-empty text that still fails to parse, such as "n/a", is tinted
                            // orange, while its DataTable cell stays empty.
                            if (!string.IsNullOrEmpty(val) && !decimal.TryParse(val, out decValue))
                            {
                                item.CellFormat.BackColor = Color.Orange;
                            }
                        }
                    }
                    catch { }
                }

                autoTagObject.HighlightCellsForTaggedOne(cells, maxColumn, isNotes);

                // An exception anywhere in these placeholder and lock checks silently skips the
                // remaining checks; the table itself is already filled.
                try
                {
                    // If the label placeholder cell for Target is locked, every label cell in
                    // column 1 turns orange.
                    Excel.Range targetPlaceHolder = autoTagObject.GetTargetPlaceholderForCell(ws, Target, "#PRMUSRLBL#");
                    if (targetPlaceHolder != null && (bool)targetPlaceHolder.Locked)
                    {
                        foreach (var item in cells)
                        {
                            if (item.Column == 1)
                            {
                                item.CellFormat.BackColor = Color.Orange;
                            }
                        }
                    }

                    bool bSerialExist = autoTagObject.CheckIfPlaceholderExist(ws, Target, "#SERIAL#");
                    var targetPlaceHolderSerialno = autoTagObject.GetTargetPlaceholderForCell(ws, Target, "#SERIAL#");

                    // Without notes, a missing #SERIAL# placeholder turns column 2 cells orange.
                    // The dropdown test has no column condition, so when it is true every dropped
                    // cell turns orange.
                    if (!bSerialExist && !isNotes)
                    {
                        foreach (var item in cells)
                        {
                            if (item.Column == 2)
                            {
                                item.CellFormat.BackColor = Color.Orange;
                            }

                            if (targetPlaceHolderSerialno != null && (bool)targetPlaceHolderSerialno.Locked && item.Column == 2)
                            {
                                item.CellFormat.BackColor = Color.Orange;
                            }

                            if (CommonUtilExcel.CheckIfDropdownCell(targetPlaceHolderSerialno, ws, false) == true)
                            {
                                item.CellFormat.BackColor = Color.Orange;
                            }
                        }
                    }

                    if (isNotes)
                    {
                        foreach (var item in cells)
                        {
                            if (targetPlaceHolderSerialno != null && (bool)targetPlaceHolderSerialno.Locked && item.Column == 2)
                            {
                                item.CellFormat.BackColor = Color.Orange;
                            }

                            if (CommonUtilExcel.CheckIfDropdownCell(targetPlaceHolderSerialno, ws, false) == true)
                            {
                                item.CellFormat.BackColor = Color.Orange;
                            }
                        }
                    }

                    // bSerialExist is reused here for the #PRMUSRLBL# placeholder; when that
                    // placeholder is missing, all label cells turn orange.
                    bSerialExist = autoTagObject.CheckIfPlaceholderExist(ws, Target, "#PRMUSRLBL#");
                    if (!bSerialExist)
                    {
                        foreach (var item in cells)
                        {
                            if (item.Column == 1)
                            {
                                item.CellFormat.BackColor = Color.Orange;
                            }
                        }
                    }

                    // start is the first figure column in the source cells: 3 with notes, 2
                    // without.
                    int start = 0;
                    if (isNotes)
                    {
                        start = 3;
                    }
                    else
                    {
                        start = 2;
                    }

                    // pRange is null when the lookup fails, and the loop below then throws into
                    // the catch above.
                    var pRange = GetTableRangeOnlyRowWise(Target);
                    int colPosition = 0;
                    int rowPosition = 0;

                    int count = cells.Count;
                    if (isNotes)
                    {
                        count = count - 2;
                    }

                    // Pairs figure cells with pRange cells by position. rowPosition counts the
                    // figure cells seen so far, and the inner loop stops at the pRange cell with
                    // that index. For example, the third figure cell is checked against
                    // pRange.Cells index 2. Figure cells beyond the end of pRange are not checked.
                    foreach (var item in cells)
                    {
                        if (item.Column >= start)
                        {
                            colPosition = 0;
                            foreach (Excel.Range cell in pRange.Cells)
                            {
                                if (rowPosition == colPosition)
                                {
                                    if ((bool)cell.Locked)
                                    {
                                        item.CellFormat.BackColor = Color.Orange;
                                    }

                                    if (CommonUtilExcel.CheckIfDropdownCell(cell, ws, false) == true)
                                    {
                                        item.CellFormat.BackColor = Color.Orange;
                                    }
                                    rowPosition = rowPosition + 1;
                                    break;
                                }
                                colPosition = colPosition + 1;
                            }
                        }
                    }
                }
                catch
                {
                }

                int currentRow = 0;
                foreach (var item in cells)
                {
                    var celtem = item;
                    if (celtem.Row != currentRow)
                    {
                        var col = celtem.Column;
                        var row1 = celtem.Row;

                        currentRow = celtem.Row;
                        bool found = false;
                        var pCell = cells.FindAll(p => { if (p.Column == col && p.Row == row1) { found = true; return false; } else { return p.Locked && !found; } });
                        if (!found && pCell != null && (pCell.Count - 1 >= maxColumn || pCell.Count >= maxColumn))
                        {
                            pCell.FindAll(p => { if (p.Column <= maxColumn - 1 && p.Locked && found) { return true; } else { return false; } });
                        }
                    }
                }
            }

            // Walks the rows backwards, so RemoveAt never shifts a row that has not yet been
            // visited. A row with a blank label is kept only if some column from index 2 onward,
            // NotesNumber included, is non-blank.
            bool bValidRow = false;
            int rowNo = dt.Rows.Count - 1;
            while (rowNo >= 0)
            {
                var row = dt.Rows[rowNo];
                if (!string.IsNullOrEmpty(Convert.ToString(row[0])) && !string.IsNullOrEmpty(Convert.ToString(row[0]).Trim()))
                {
                }
                else
                {
                    bValidRow = false;
                    for (int colNo = 2; colNo < row.ItemArray.Count(); colNo++)
                    {
                        if (string.IsNullOrEmpty(Convert.ToString(row[colNo])) || string.IsNullOrEmpty(Convert.ToString(row[colNo]).Trim()))
                        {
                        }
                        else
                        {
                            bValidRow = true;
                        }
                    }

                    if (!bValidRow)
                    {
                        dt.Rows.RemoveAt(rowNo);
                    }
                }
                rowNo = rowNo - 1;
            }

            return dt;
        }

        /// <summary>
        /// Finds the table placeholder in the layout containing Target and delegates to the
        /// overload. Any exception is swallowed, and null is returned.
        /// </summary>
        private Excel.Range GetTableRangeOnlyRowWise(Excel.Range Target)
        {
            Excel.Range pRange = null;
            try
            {
                var temp = new SheetEditorBL();
                var sd = temp.GetSheetDetails(ws.Name, true, true) as SheetDetails;
                var layoutEditorBL = new LayoutEditorBL();
                var layouts = sd.Layouts;
                var layoutDetail = layoutEditorBL.GetLayoutForCell(Target.Column.Chr(), Target.Row, ref layouts);
                Placeholder pTable = layoutDetail.Placeholders.Find(p => p.PlaceholderMode == Placeholder.PlaceholderModes.Table);
                pRange = GetTableRangeOnlyRowWise(pTable, Target, ws, layoutDetail);
            }
            catch
            { }
            return pRange;
        }

        /// <summary>
        /// When the primary element for Target is not of the XBRL monetaryItemType, this method
        /// sets that element's ScaleDictionary entry to 1. For a vertical table placeholder, the
        /// element is looked up at the table's start column on Target's row. Otherwise, it is
        /// looked up at Target's column on the table's start row. No table placeholder or no
        /// element leaves ScaleDictionary unchanged.
        /// </summary>
        private void SetScaleForTag(Excel.Range Target)
        {
            var temp = new SheetEditorBL();
            var sd = temp.GetSheetDetails(ws.Name, true, true) as SheetDetails;
            var layoutEditorBL = new LayoutEditorBL();
            var layouts = sd.Layouts;
            var layoutDetail = layoutEditorBL.GetLayoutForCell(Target.Column.Chr(), Target.Row, ref layouts);
            Placeholder pTable = layoutDetail.Placeholders.Find(p => p.PlaceholderMode == Placeholder.PlaceholderModes.Table);
            if (pTable != null && layoutDetail.IsPlaceholderVertical(pTable))
            {
                PrimaryElement pElement = GetPlaceholderValue.GetPrimaryElementForCell(pTable.StartCol, Target.Row, ref this.ws, ref layoutDetail, pTable, true);
                if (pElement != null)
                {
                    TaxonomyManaging taxoMan = new TaxonomyManaging();
                    var xsdElement = taxoMan.GetElementDetailByHref(pElement.ElHref);
                    if (!xsdElement.Type.Equals("http://www.xbrl.org/2003/instance:monetaryItemType"))
                    {
                        // Adds the entry or overwrites it, so dropping onto the same element again
                        // still leaves exactly one entry set to 1.
                        if (!ScaleDictionary.ContainsKey(pElement.ElHref.ElementId()))
                        {
                            ScaleDictionary.Add(pElement.ElHref.ElementId(), 1);
                        }
                        else
                        {
                            ScaleDictionary[pElement.ElHref.ElementId()] = 1;
                        }
                    }
                }
            }
            else
            {
                if (pTable != null)
                {
                    // For non-vertical tables, the element is found in Target's column on the
                    // table's start row.
                    PrimaryElement pElement1 = GetPlaceholderValue.GetPrimaryElementForCell(((int)Target.Column).Chr(), pTable.StartRow, ref this.ws, ref layoutDetail, pTable, true);
                    if (pElement1 != null)
                    {
                        TaxonomyManaging taxoMan = new TaxonomyManaging();
                        var xsdElement = taxoMan.GetElementDetailByHref(pElement1.ElHref);
                        if (!xsdElement.Type.Equals("http://www.xbrl.org/2003/instance:monetaryItemType"))
                        {
                            if (!ScaleDictionary.ContainsKey(pElement1.ElHref.ElementId()))
                            {
                                ScaleDictionary.Add(pElement1.ElHref.ElementId(), 1);
                            }
                            else
                            {
                                ScaleDictionary[pElement1.ElHref.ElementId()] = 1;
                            }
                        }
                    }
                }
            }
        }



        /// <summary>
        /// Uses the same vertical and horizontal lookup as SetScaleForTag and returns the element
        /// id. It returns an empty string when no table placeholder or primary element is found.
        /// </summary>
        private string GetPrimaryTagFromRange(Excel.Range Target)
        {
            var temp = new SheetEditorBL();
            var sd = temp.GetSheetDetails(ws.Name, true, true) as SheetDetails;
            var layoutEditorBL = new LayoutEditorBL();
            var layouts = sd.Layouts;
            var layoutDetail = layoutEditorBL.GetLayoutForCell(Target.Column.Chr(), Target.Row, ref layouts);
            Placeholder pTable = layoutDetail.Placeholders.Find(p => p.PlaceholderMode == Placeholder.PlaceholderModes.Table);
            if (pTable != null && layoutDetail.IsPlaceholderVertical(pTable))
            {
                PrimaryElement pElement = GetPlaceholderValue.GetPrimaryElementForCell(pTable.StartCol, Target.Row, ref this.ws, ref layoutDetail, pTable, true);
                if (pElement != null)
                {
                    return pElement.ElHref.ElementId();
                }
            }
            else
            {
                if (pTable != null)
                {
                    PrimaryElement pElement1 = GetPlaceholderValue.GetPrimaryElementForCell(((int)Target.Column).Chr(), pTable.StartRow, ref this.ws, ref layoutDetail, pTable, true);
                    if (pElement1 != null)
                    {
                        return pElement1.ElHref.ElementId();
                    }
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Counts cells on Target's row, from TablePlaceholder.StartCol to EndCol, that are neither
        /// dropdowns nor locked. The layout lookup is the same as in the other helpers.
        /// </summary>
        private int GetTemplateFigureRowColumnCount(Excel.Range Target)
        {
            var temp = new SheetEditorBL();
            var sd = temp.GetSheetDetails(ws.Name, true, true) as SheetDetails;
            var layoutEditorBL = new LayoutEditorBL();
            var layouts = sd.Layouts;
            var layoutDetail = layoutEditorBL.GetLayoutForCell(Target.Column.Chr(), Target.Row, ref layouts);
            Placeholder pTable = layoutDetail.Placeholders.Find(p => p.PlaceholderMode == Placeholder.PlaceholderModes.Table);
            var count = 0;
            for (int k = layoutDetail.TablePlaceholder.StartCol.Asc(); k <= layoutDetail.TablePlaceholder.EndCol.Asc(); k++)
            {
                // Dropdown cells are skipped even when unlocked, so they never add to the count.
                if (CommonUtilExcel.CheckIfDropdownCell(((Excel._Worksheet)ws).Range[k.Chr() + Target.Row], ws, false) == true)
                {
                    continue;
                }

                if ((bool)((Excel._Worksheet)ws).Range[k.Chr() + Target.Row].Locked == false)
                {
                    count += 1;
                }
            }
            return count;
        }



        /// <summary>
        /// Builds the table from dragDropText, reading colCount items per row. Item r*colCount is
        /// the label, item r*colCount+1 is the note number, and figure column k reads item
        /// r*colCount+k-1. For example, with colCount 4 and no notes, row 1 takes its label from
        /// item 4 and FigureValue2, FigureValue3 and FigureValue4 from items 5, 6 and 7. Text
        /// without both "\r" and "\n" returns a table with no columns.
        /// </summary>
        private System.Data.DataTable GetDatatableForDragDrop(List<string> primaryItems, bool isNotes)
        {
            var dt = new DataTable();
            if (!string.IsNullOrEmpty(dragDropText) && dragDropText.IndexOf("\n") >= 0 && dragDropText.IndexOf("\r") >= 0)
            {
                // Only one trailing CRLF is removed, so the split does not end in an extra empty
                // item.
                if (dragDropText.EndsWith("\r\n"))
                {
                    dragDropText = dragDropText.Substring(0, dragDropText.LastIndexOf("\r\n"));
                }
                var arrItems = dragDropText.Split(new string[] { "\r\n" }, StringSplitOptions.None);
                if (arrItems.Count() > 0)
                {
                    var colCount = dragDropTableColumnCount;
                    var rowCount = dragDropTableRowCount;
                    var colIndexStartAt = 0;
                    dt.Columns.Add("LineItems");
                    dt.Columns.Add("Tags");
                    colIndexStartAt = colIndexStartAt + 2;

                    // tempList collects the items that survive the filter below, keeping every
                    // blank item and only as many non-blank ones as fit.
                    var tempList = new List<string>();
                    // FindAll is used only for its side effect. Blank items are always kept.
                    // Non-blank items are kept only while fewer items have been gathered than
                    // there are primary items times the column count, so text past that point
                    // is dropped.
                    arrItems.ToList().FindAll(x =>
                    {
                        if (string.IsNullOrEmpty(x.Trim()))
                        {
                            tempList.Add(x);
                        }
                        else if (primaryItems.Count * colCount > tempList.Count)
                        {
                            tempList.Add(x);
                        }

                        return true;
                    });

                    arrItems = tempList.ToArray();

                    // NotesNumber shifts the first figure column to index 3, and with notes figure
                    // column k then reads item r*colCount+k-1.
                    if (isNotes)
                    {
                        colIndexStartAt = colIndexStartAt + 1;
                        dt.Columns.Add("NotesNumber");
                    }

                    // If colCount is below colIndexStartAt, no FigureValue columns are made, and
                    // rows get only a label, tag and note.
                    for (int k = colIndexStartAt; k <= colCount; k++)
                    {
                        dt.Columns.Add("FigureValue" + k);
                    }

                    DataRow row = null;
                    // Stops at rowCount rows or when a row's first item would fall past the end of
                    // the items, whichever comes first.
                    for (int r = 0; r < rowCount && (r * colCount) < arrItems.Length; r++)
                    {
                        row = dt.NewRow();

                        if (r != 0)
                        {
                            if (arrItems.Length > (r * colCount))
                            {
                                row["LineItems"] = arrItems[r * colCount];
                            }
                        }
                        else
                        {
                            row["LineItems"] = arrItems[0];
                        }

                        // Rows beyond the primaryItems list get no tag.
                        if (primaryItems.Count > r)
                        {
                            row["Tags"] = primaryItems[r];
                        }

                        if (isNotes)
                        {
                            if (r != 0)
                            {
                                if (arrItems.Length > (1 + (r * colCount)))
                                {
                                    row["NotesNumber"] = arrItems[1 + (r * colCount)];
                                }
                            }
                            else if (arrItems.Length > 1)
                            {
                                row["NotesNumber"] = arrItems[1];
                            }
                        }

                        // A missing item gives an empty figure. A lone dash fails to parse and is
                        // stored as an empty string, because this path does not map dashes to
                        // zero.
                        for (int k = colIndexStartAt; k < dt.Columns.Count; k++)
                        {
                            if (arrItems.Length > ((r * colCount) + (k - 1)))
                            {
                                var val = arrItems[(r * colCount) + (k - 1)].Trim();
                                bool bIsNegativeValue = false;

                                // Here the minus is added before the percent sign is checked. For
                                // example, "(5%)" becomes "-5%", then "-5" with the flag set, and
                                // is stored as "-5%", the same result as the cell-based path.
                                if (val.IndexOf("(") >= 0)
                                {
                                    val = val.Replace("(", string.Empty);
                                    bIsNegativeValue = true;
                                }

                                if (val.IndexOf(")") > 0)
                                {
                                    val = val.Replace(")", string.Empty);
                                }

                                if (bIsNegativeValue)
                                {
                                    val = "-" + val;
                                }

                                decimal decValue;

                                bool bIsPercentValue = false;

                                try
                                {
                                    if (!string.IsNullOrEmpty(val))
                                    {
                                        if (val.IndexOf("%") > 0)
                                        {
                                            val = val.Replace("%", string.Empty);
                                            bIsPercentValue = true;
                                        }
                                    }
                                }
                                catch
                                {
                                }

                                // Only decimal text is stored, with its "%" restored when it had
                                // one; everything else is stored as an empty string.
                                if (decimal.TryParse(val, out decValue) && !bIsPercentValue)
                                {
                                    row[k] = val;
                                }
                                else if (decimal.TryParse(val, out decValue) && bIsPercentValue)
                                {
                                    row[k] = val + "%";
                                }
                                else
                                {
                                    row[k] = string.Empty;

                                }
                            }
                            else
                            {
                                row[k] = string.Empty;
                            }
                        }

                        dt.Rows.Add(row);                        
                    }
                }
            }
            return dt;
        }

        /// <summary>
        /// Sets the zoom from the editor width: width divided by 11.3, raised to at least 10, then
        /// rounded down to a multiple of 10. For example, a width of 1000 gives 88.5, which becomes
        /// 80. A width of 50 gives 4.4, raised to 10. Nothing happens while the form is minimized
        /// or the editor is null, and exceptions are swallowed.
        /// </summary>
        private void CalculateZoomFactor()
        {
            try
            {
                if (base.WindowState != FormWindowState.Minimized && EditorControl != null)
                {
                    double factor = EditorControl.Width / 11.3;
                    if (factor < 10)
                    {
                        factor = 10;
                    }

                    // The cast applies before the division, so this is integer division that drops
                    // the units digit.
                    int range = (int)factor / 10;
                    factor = range * 10;

                    EditorControl.ZoomFactor = Convert.ToInt32(Convert.ToString(Math.Round(factor)));
                }
            }
            catch
            {
            }
        }
    }
}
