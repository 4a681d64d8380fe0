/*
 * Adds placeholders to, or fills placeholder cells in, the layout that contains the active cell of
 * the Excel workbook. Both methods read the sheet's layouts through LayoutEditorBL and pick the
 * one that covers the active cell. AddNewPlaceholder checks the identifier and type against that
 * layout before saving. SetPlaceholderValue branches on an open mode and a placeholder identifier:
 * it writes scale or unit comments, fills paired start and end date cells, opens a date cell for
 * formula entry, or writes a plain value. The active cell drives both methods, so the target cell
 * must be selected before either is called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using iFile.Classes;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Excel;
using Placeholder = iFile.iFileCore.Classes.Placeholder;

namespace iFile.Project
{
    class SetPlaceHolderValue
    {
        /// <summary>
        /// Returns true only when a layout covers the active cell, the layout accepts the
        /// identifier and type, and AddPlaceholderToLayout reports the save. Every other outcome
        /// shows a message box or returns false.
        /// </summary>
        public static bool AddNewPlaceholder(string sheetName, string plcType ,string pidentifier)
        {
            Range activeCell = CommonData._WORKBOOK.Application.ActiveCell;
            Worksheet sheet = CommonData._WORKBOOK.Sheets[sheetName] as Worksheet;
            LayoutEditorBL layoutBL = new LayoutEditorBL();
            List<LayoutDetails> layouts = layoutBL.GetLayoutDetailsFromSheet(sheetName, true);
            // The numeric column is turned into its letter form with Chr, because the layout
            // lookup takes a column letter and a row number.
            LayoutDetails layout = layoutBL.GetLayoutForCell(activeCell.Column.Chr(), activeCell.Row, ref layouts);
            if (layouts == null || layout == null)
            {
                System.Windows.Forms.MessageBox.Show("Please select a valid Layout.");
                return false;
            }
            Placeholder pl = new Placeholder();
            pl.PlaceholderId = pidentifier;
            // An empty string from IsPlaceholderValid means the placeholder may be added. Any
            // other text is an error message and is shown to the user unchanged.
            string canAdd = layout.IsPlaceholderValid(pl.PlaceholderId,plcType);
            if (canAdd != "")
            {
                System.Windows.Forms.MessageBox.Show(canAdd);
                return false;
            }
            // The new placeholder is anchored at the layout's table placeholder start row and
            // column, not at the active cell.
            bool saved = layoutBL.AddPlaceholderToLayout(pl.PlaceholderId, true, ref layout, ref sheet, layout.TablePlaceholder.StartRow, layout.TablePlaceholder.StartCol,plcType);
            if (saved)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        public static void SetPlaceholderValue(ref Worksheet currWs, string openmode, string plcIdentifier, string cellvalue)
        {

            Range currCell = currWs.Application.ActiveCell;
            string column = currCell.Column.Chr();
            int row = currCell.Row;
            LayoutEditorBL layoutBL = new LayoutEditorBL();
            List<LayoutDetails> layouts = layoutBL.GetLayoutDetailsFromSheet(currWs.Name, true);
            LayoutDetails layout = layoutBL.GetLayoutForCell(column, row, ref layouts);
            // In "Current Cell" mode the layout is not used at all. Only #SCL# and #UN# do
            // anything, storing the value through CommentData on the active cell, and an empty
            // value removes it.
            if (openmode == "Current Cell")
            {
                if (plcIdentifier == "#SCL#")
                {
                    if (cellvalue == "")
                        iFile.Classes.CommentData.RemoveScale(ref currCell);
                    else
                        iFile.Classes.CommentData.SetScale(ref currCell,cellvalue);
                }
                if (plcIdentifier == "#UN#")
                {
                    if (cellvalue == "")
                        iFile.Classes.CommentData.RemoveUnit(ref currCell);
                    else
                        iFile.Classes.CommentData.SetUnit(ref currCell, cellvalue);
                }
            }
            else
            {
                string tempcol;
                int temprow;
                
                // Both lookups run before any branch and tolerate a missing layout or a missing
                // match; every branch below sets its own value before use.
                tempcol = layout?.Placeholders?.Find(p => p.PlaceholderId == plcIdentifier && p.StartRow <= row)?.StartCol;
                temprow = layout?.Placeholders?.Find(p => p.PlaceholderId == plcIdentifier && p.StartCol.Asc() <= column.Asc())?.StartRow ?? 0;
               
                // The #STDT# placeholder covers two adjacent cells, the start date and then the
                // end date. A cellvalue other than "Current", "Previous" or "Formula" writes
                // nothing.
                if (plcIdentifier == "#STDT#")
                {
                    if (cellvalue == "Current")
                    {
                        // For a whole row, the column comes from the single-column placeholder and
                        // the end date goes one column to the right. For example, a start date in
                        // "D" on the active row puts the end date in "E".
                        if (openmode == "Entire Row")
                        {
                            tempcol = layout.Placeholders.Find(p => p.PlaceholderId == plcIdentifier && p.StartCol.Asc() == p.EndCol.Asc()).StartCol;
                            SetPlaceholders.SetPlaceholderCurrentStartDate(tempcol, row, ref currWs);
                            tempcol = (tempcol.Asc() + 1).Chr();
                            SetPlaceholders.SetPlaceholderCurrentEndDate(tempcol, row, ref currWs);
                        }
                        if (openmode == "Entire Col")
                        {
                            // For a whole column, the row comes from the single-row placeholder
                            // and the end date goes one row below it, in the active cell's column.
                            // For example, a start at row 5 puts the end date at row 6.
                            temprow = layout.Placeholders.Find(p => p.PlaceholderId == plcIdentifier && p.StartRow == p.EndRow).StartRow;

                            SetPlaceholders.SetPlaceholderCurrentStartDate(column, temprow, ref currWs);
                            temprow++;
                            SetPlaceholders.SetPlaceholderCurrentEndDate(column, temprow, ref currWs);                            
                        }
                    }
                    if (cellvalue == "Previous")
                    {
                        if (openmode == "Entire Row")
                        {
                            tempcol = layout.Placeholders.Find(p => p.PlaceholderId == plcIdentifier && p.StartCol.Asc() == p.EndCol.Asc()).StartCol;
                            SetPlaceholders.SetPlaceholderPreviousStartDate(tempcol, row, ref currWs);
                            tempcol = (tempcol.Asc() + 1).Chr();
                            SetPlaceholders.SetPlaceholderPreviousEndDate(tempcol, row, ref currWs);
                        }                        
                        if (openmode == "Entire Col")
                        {
                            temprow = layout.Placeholders.Find(p => p.PlaceholderId == plcIdentifier && p.StartRow == p.EndRow).StartRow;

                            SetPlaceholders.SetPlaceholderPreviousStartDate(column, temprow, ref currWs);
                            temprow++;
                            SetPlaceholders.SetPlaceholderPreviousEndDate(column, temprow, ref currWs);
                        }
                    }
                    if (cellvalue == "Formula")
                    {
                        if (openmode == "Entire Row")
                        {
                            tempcol = layout.Placeholders.Find(p => p.PlaceholderId == plcIdentifier && p.StartCol.Asc() == p.EndCol.Asc()).StartCol;
                            // Both date cells are unlocked so they stay editable when the sheet is
                            // protected. Then the start cell is selected before F2 is sent.
                            currWs.get_Range(tempcol + row, (tempcol.Asc() + 1).Chr() + row).Locked = false;
                            currWs.get_Range(tempcol + row, System.Reflection.Missing.Value).Select();
                            // SendKeys types into whichever window is active, so the Select above
                            // must come first for F2 to open this cell in edit mode.
                            System.Windows.Forms.SendKeys.Send("{F2}");
                            
                        }
                        if (openmode == "Entire Col")
                        {
                            temprow = layout.Placeholders.Find(p => p.PlaceholderId == plcIdentifier && p.StartRow == p.EndRow).StartRow;

                            // Unlocks the cells from the placeholder row down to the row below the
                            // active row, in the active column, and then selects the start-date
                            // cell for editing.
                            currWs.get_Range(column + temprow, column + (row + 1)).Locked = false;
                            currWs.get_Range(column + temprow, System.Reflection.Missing.Value).Select();
                            System.Windows.Forms.SendKeys.Send("{F2}");
                        }
                    }
                }
                else
                {
                    // Any identifier other than #STDT# writes cellvalue into one cell. That cell
                    // is where the placeholder column meets the active row, or where the active
                    // column meets the placeholder row.
                    if (openmode == "Entire Row")
                    {
                        tempcol = layout.Placeholders.Find(p => p.PlaceholderId == plcIdentifier && p.StartCol.Asc() == p.EndCol.Asc()).StartCol;
                        currWs.get_Range(tempcol + row, System.Reflection.Missing.Value).Value2 = cellvalue;
                    }
                    if (openmode == "Entire Col")
                    {
                        temprow = layout.Placeholders.Find(p => p.PlaceholderId == plcIdentifier && p.StartRow == p.EndRow).StartRow;
                        
                        
                        currWs.get_Range(column + temprow , System.Reflection.Missing.Value).Value2 = cellvalue;
                    }
                }
            }
        }
    }
}
