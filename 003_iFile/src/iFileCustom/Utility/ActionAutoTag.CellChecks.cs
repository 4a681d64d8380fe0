/*
 * Holds the cell checks used by auto-tagging on an Excel worksheet, each answering yes or no for a
 * target cell or the current selection. The layout-based checks load the sheet's stored details by
 * worksheet name, find the layout that holds the cell, and test the cell against that layout's
 * table placeholder or its placeholders. The four internal checks swallow any exception and return
 * false, so a failed lookup reads as "no". The private checks either inspect a table range or
 * compare the live Excel selection with a given row and column. Each call creates its own
 * business-logic objects, so no state is shared between calls.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using iFile.iFileCore.Classes;
using Microsoft.Office.Interop.Excel;

namespace iFile.iFileCustom.Utility
{
    public partial class ActionAutoTag
    {
        /// <summary>
        /// Returns true at the first cell in target whose value is non-empty as text. An empty or
        /// all-blank range gives false, and ws is only checked for null.
        /// </summary>
        internal bool CheckIfFigureValueExistInRowCol(Microsoft.Office.Interop.Excel.Worksheet ws,
            Microsoft.Office.Interop.Excel.Range target)
        {
            try
            {
                if (ws != null && target != null)
                {
                    foreach (Microsoft.Office.Interop.Excel.Range r in target)
                    {
                        // Convert.ToString turns a null Value2, which is a blank cell, into an
                        // empty string, so blank cells are skipped.
                        string cellValue = Convert.ToString(r.Value2);
                        if (!String.IsNullOrEmpty(cellValue))
                            return true;
                    }
                }
            }
            catch
            {
            }

            return false;
        }

        /// <summary>
        /// True only when the cell lies inside the layout's table placeholder, is not a dropdown
        /// cell, and is unlocked.
        /// </summary>
        internal bool CheckIfFigureValueCellForEdit(Microsoft.Office.Interop.Excel.Worksheet ws, Microsoft.Office.Interop.Excel.Range target)
        {
            try
            {
                if (ws != null && target != null)
                {
                    SheetEditorBL seBL = new SheetEditorBL();
                    SheetDetails sheetDets = seBL.GetSheetDetails(ws.Name);
                    var lyEDtor = new LayoutEditorBL();
                    List<LayoutDetails> layouts = sheetDets.Layouts;
                    // The column number is passed through Chr for the lookup, while the bounds
                    // below compare it with Asc of the placeholder columns. If no layout is found,
                    // ld is null, the member access throws, and the result is false.
                    LayoutDetails ld = lyEDtor.GetLayoutForCell(((target.Column).Chr()).ToString(), target.Row, ref layouts);
                    // Both bounds are inclusive. For example, StartRow 5 and EndRow 10 accept rows
                    // 5 through 10.
                    if (((ld.TablePlaceholder.EndRow >= (int)target.Row) && (ld.TablePlaceholder.StartRow <= (int)target.Row) &&
                            ((ld.TablePlaceholder.EndCol).Asc() >= (int)target.Column) && ((ld.TablePlaceholder.StartCol).Asc() <= (int)target.Column))
                       )
                    {
                        // The dropdown and lock tests use the address rebuilt from target's first
                        // row and column, so for a multi-cell range only its top-left cell is
                        // tested.
                        if (!CommonUtilExcel.CheckIfDropdownCell(ws.Range[target.Column.Chr() + target.Row, Missing.Value], ws))
                        {
                            if (!ws.Range[target.Column.Chr() + target.Row, Missing.Value].Locked)
                                return true;
                        }
                    }
                }
            }
            catch
            {
            }

            return false;
        }

        /// <summary>
        /// Finds the placeholder whose TextBox.Target equals the row and whose column span covers
        /// the column. The result is true only if that placeholder's label cell on the same row has
        /// a value.
        /// </summary>
        internal bool CheckIfLabelValueExistInCellTargetLayout(Microsoft.Office.Interop.Excel.Worksheet ws,
            Microsoft.Office.Interop.Excel.Range target)
        {
            try
            {
                if (ws != null && target != null)
                {
                    SheetEditorBL seBL = new SheetEditorBL();
                    SheetDetails sheetDets = seBL.GetSheetDetails(ws.Name);
                    var lyEDtor = new LayoutEditorBL();
                    List<LayoutDetails> layouts = sheetDets.Layouts;
                    LayoutDetails ld = lyEDtor.GetLayoutForCell(((target.Column).Chr()).ToString(), target.Row, ref layouts);
                    Placeholder plc = ld.Placeholders.Find(
                        g => (g.TextBox.Target == target.Row) && ((g.StartCol.Asc() <= target.Column) && ((g.EndCol).Asc() >= target.Column)));
                    if (plc != null)
                    {
                        // The address is the placeholder's StartCol joined with the target row.
                        // For example, StartCol "B" and row 7 read B7.
                        var lblval = ws.Range[plc.StartCol + target.Row].Value2;
                        if (!string.IsNullOrEmpty(Convert.ToString(lblval)))
                            return true;
                    }
                }
            }
            catch
            {
            }

            return false;
        }

        /// <summary>
        /// Uses the same table-placeholder bounds test as CheckIfFigureValueCellForEdit but skips
        /// the dropdown and lock tests. The sheet details are loaded with two extra true arguments.
        /// </summary>
        internal bool CheckIfFigureValueCell(Microsoft.Office.Interop.Excel.Worksheet ws, Microsoft.Office.Interop.Excel.Range target)
        {
            try
            {
                if (ws != null && target != null)
                {
                    SheetEditorBL seBL = new SheetEditorBL();
                    SheetDetails sheetDets = seBL.GetSheetDetails(ws.Name, true, true);
                    var lyEDtor = new LayoutEditorBL();
                    List<LayoutDetails> layouts = sheetDets.Layouts;
                    LayoutDetails ld = lyEDtor.GetLayoutForCell(((target.Column).Chr()).ToString(), target.Row, ref layouts);

                    if (((ld.TablePlaceholder.EndRow >= (int)target.Row) && (ld.TablePlaceholder.StartRow <= (int)target.Row) &&
                            ((ld.TablePlaceholder.EndCol).Asc() >= (int)target.Column) && ((ld.TablePlaceholder.StartCol).Asc() <= (int)target.Column))
                       )
                    {
                        return true;
                    }
                }
            }
            catch
            {
            }

            return false;
        }

        /// <summary>
        /// True if any cell of the table range found for primaryTagCellVal is locked. There is no
        /// try block here, so exceptions reach the caller.
        /// </summary>
        private bool CheckIfHeaderTag(Microsoft.Office.Interop.Excel.Worksheet ws, LayoutDetails lyt, string primaryTagCellVal)
        {
            var lyEDtor = new LayoutEditorBL();
            Microsoft.Office.Interop.Excel.Range clTbl = lyEDtor.GetTableRngForElement(ws, lyt, primaryTagCellVal);
            if ((clTbl != null) && (clTbl.Cells != null) && ((clTbl.Cells).Count >= 1))
            {
                foreach (Microsoft.Office.Interop.Excel.Range clsCl in (clTbl.Cells))
                {
                    if (clsCl.Locked)
                        return true;
                }
            }

            return false;
        }

        /// <summary>
        /// True only when the selection is not the whole sheet, holds 2 to 300 cells, and does not
        /// contain the given cell. For example, with A1:B2 selected, row 3 and column "A" give
        /// true.
        /// </summary>
        private bool Check4SelectiveAutoTag(int row, string col, Microsoft.Office.Interop.Excel.Worksheet ws)
        {
            var lyEDtor = new LayoutEditorBL();
            if ((ws != null) && !lyEDtor.isWholeSheetSelected())
            {
                // A selection that is not a Range makes this cast throw, and nothing in this
                // method catches it.
                Microsoft.Office.Interop.Excel.Range slr_range = (Microsoft.Office.Interop.Excel.Range)ws.Application.Selection;

                if ((slr_range != null) && (slr_range.Cells != null) && ((slr_range.Cells).Count > 1) && ((slr_range.Cells).Count <= 300))
                {
                    foreach (Microsoft.Office.Interop.Excel.Range slr_cell in (slr_range.Cells))
                    {
                        if ((slr_cell.Row == row) && (slr_cell.Column == col.Asc()))
                            return false;
                    }
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Stricter than Check4SelectiveAutoTag: any selected cell sharing the row or the column
        /// gives false. For example, with A1:B2 selected, row 3 and column "A" give false because
        /// A1 is in column A.
        /// </summary>
        private bool Check4SelectiveRowsAutoTag(int row, string col, Microsoft.Office.Interop.Excel.Worksheet ws)
        {
            var lyEDtor = new LayoutEditorBL();
            if ((ws != null) && !lyEDtor.isWholeSheetSelected())
            {
                Microsoft.Office.Interop.Excel.Range slr_range = (Microsoft.Office.Interop.Excel.Range)ws.Application.Selection;

                if ((slr_range != null) && (slr_range.Cells != null) && ((slr_range.Cells).Count > 1) && ((slr_range.Cells).Count <= 300))
                {
                    foreach (Microsoft.Office.Interop.Excel.Range slr_cell in (slr_range.Cells))
                    {
                        if ((slr_cell.Row == row) || (slr_cell.Column == col.Asc()))
                            return false;
                    }
                    return true;
                }
            }
            return false;
        }
    }
}
