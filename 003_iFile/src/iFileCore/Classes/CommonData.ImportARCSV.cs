using Microsoft.CSharp.RuntimeBinder;
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using iFile.iFileCore.Classes;
using iFile.iFileCustom.Utility;
using iFile.Properties;
using System.Runtime.CompilerServices;

namespace iFile.iFileCore.Classes
{
    internal partial class CommonData
    {
        /// <summary>
        /// Imports a tab-separated export into the layout's table area of the named sheet. Returns
        /// 1 on success, 0 on a column mismatch or any exception. The sheets are unlocked for the
        /// whole import and relocked in the finally block, even on failure.
        /// </summary>
        public static int importARCSV(string instDocPath, string sheetName, LayoutDetails _lyt)
        {
            Microsoft.Office.Interop.Excel.Worksheet worksheet = default(Microsoft.Office.Interop.Excel.Worksheet);
            worksheet = _WORKBOOK.Application.Sheets[sheetName] as Microsoft.Office.Interop.Excel.Worksheet;
            PasteSpecial csvPast = new PasteSpecial();
            bool rowInserted = false;
            int activeRow = 0;
            activeRow = worksheet.Application.ActiveCell.Row;
            int asc = ExtensionMethods.Asc(_lyt.TablePlaceholder.StartCol);
            char startColChar = Convert.ToChar(65 + asc - 1);
            string chr = startColChar.ToString();
            int rowSize = _lyt.TablePlaceholder.EndRow;
            int nonStaticRow = _lyt.TablePlaceholder.StartRow;
            int colStartAsc = ExtensionMethods.Asc(_lyt.TablePlaceholder.StartCol);
            int colEndAsc = ExtensionMethods.Asc(_lyt.TablePlaceholder.EndCol);
            int colSize = 0;
            try
            {
                Startup.UnlockAllSheets(worksheet.Name);
                // The file is read as UTF-8, so '+' and non-ASCII characters in the data are kept
                // as literal text.
                string[] lines = File.ReadAllLines(instDocPath, Encoding.UTF8);
                if (rowInserted == false)
                {
                    nonStaticRow = _lyt.TablePlaceholder.StartRow;
                }
                else
                {
                    nonStaticRow = _lyt.TablePlaceholder.StartRow;
                }

                //// BEGIN logic to skip 1st row in the exported file if the file has a line "MBRS Preparation Tool_Version:##.##".
                string firstRow = lines[0];
                bool containSharedCompatibilityVersionRow = false;
                if (firstRow.StartsWith("MBRS Preparation Tool_"))
                {
                    containSharedCompatibilityVersionRow = true;
                }
                ////
                int headerRowIndex = 1;
                if (containSharedCompatibilityVersionRow)
                {
                    // With the preparation-tool line present, the header is the second line and
                    // data starts at the third (index 2), because k starts at headerRowIndex.
                    headerRowIndex = 2;
                }
                // The width is measured from the layout's StartCol, while the cell loop below also
                // writes from _lyt.StartCol. For example, StartCol "D" and EndCol "H" give 5
                // columns.
                colSize = (ExtensionMethods.Asc(_lyt.TablePlaceholder.EndCol) - ExtensionMethods.Asc(_lyt.StartCol)) + 1; // Table Placeholder of client layout
                int flatFileColCount = lines[headerRowIndex - 1].Split(tabseprator.ToCharArray()).Length; // Core
                // Only the header line's field count is checked against the layout. Data lines are
                // checked per line further down, and only when no preparation-tool line is
                // present.
                if (colSize != flatFileColCount || lines.Length < headerRowIndex)
                {
                    // If Not the same, CSV cannot be imported since the `Formula layout` is not the same. We need to remove one or the other and try again.
                    ApplicationLog.WriteEvent($"Column count in CSV {flatFileColCount} is not matching with Layout Column count{colSize}");
                    return 0;
                }

                // For example, StartRow 10 and EndRow 12 give 3 layout rows.
                int layoutRowSize = (rowSize - nonStaticRow) + 1; // Layout sheet current Row size contains entire value of range
                int flatDataCount = lines.Length - headerRowIndex; // Number of row data in CSV
                if (flatDataCount != 0)
                {

                    //// case added get all Brief header in Flat File
                    if (isAr1SectionE_i_Layout1(_lyt))
                    {
                        // For this layout the last line of the file is not data; size is cut by
                        // one below for the same reason.
                        flatDataCount = flatDataCount - 1;
                    }

                    if (isAr1SectionE_i_Layout1(_lyt) || isAr3SectionE_i_Layout1(_lyt))
                    {
                        // Check if tempary Insertion of Row required in layout sheet or Not
                        if (flatDataCount > 1 && layoutRowSize == 1)
                        {
                            // A single-row table is first grown to two rows by copying the
                            // template row, so the rows inserted after it are inside the table.
                            worksheet.Range["D" + (nonStaticRow + 1), Type.Missing].EntireRow.Insert(XlInsertShiftDirection.xlShiftDown, worksheet.Range["D" + _lyt.TablePlaceholder.StartRow, Type.Missing].EntireRow.Copy(Type.Missing));
                            layoutRowSize = layoutRowSize + 1;
                            _lyt.TablePlaceholder.EndRow = _lyt.TablePlaceholder.EndRow + 1;
                        }
                        int rowDifference = flatDataCount - layoutRowSize;
                        if (rowDifference > 0)
                        {
                            rowInserted = true;
                            string start = chr + (_lyt.TablePlaceholder.StartRow + 1);
                            Range tempRange = worksheet.Range[start, chr + (_lyt.TablePlaceholder.StartRow + rowDifference)];
                            // New rows go right after StartRow, so the formatted last row and any
                            // total row below it stay at the end of the table.
                            tempRange.EntireRow.Insert(XlInsertShiftDirection.xlShiftDown, false);
                            _lyt.TablePlaceholder.EndRow = _lyt.TablePlaceholder.EndRow + rowDifference;
                        }
                        else if (rowDifference < 0)
                        {

                            // Surplus layout rows are removed only when IsLeftTyedDimesionPresent
                            // is true; otherwise extra rows stay, and rowInserted stays false, so
                            // they are not trimmed later either.
                            if (IsLeftTyedDimesionPresent(ref _lyt, ref worksheet))
                            {
                                // The delete span is computed from rowSize, which is EndRow as
                                // read at entry. For example, rowSize 20 and rowDifference -3
                                // delete rows 18 to 20.
                                Range deleteRange = worksheet.Range["A" + (rowSize + rowDifference + 1), "A" + rowSize];
                                deleteRange.EntireRow.Delete(System.Reflection.Missing.Value);
                                _lyt.TablePlaceholder.EndRow = _lyt.TablePlaceholder.EndRow + rowDifference;
                            }
                        }
                    }

                    // This runs after the row count changes so that the total-row formulas are
                    // reset for the new row span.
                    ResetTotalRowFormulaCalculationForDomainChanges(_lyt, worksheet);


                    // Check if tempary Insertion of Row required in layout sheet or Not
                    rowSize = _lyt.TablePlaceholder.EndRow; // re init current end row.
                    int size = lines.Length;
                    if (isAr1SectionE_i_Layout1(_lyt))
                    {
                        size = size - 1;
                    }

                    //// Set-up variable of the value of the first row of the data
                    int k = headerRowIndex;

                    //// Populate the Context Excel file using the index k from the input csv file
                    for (; k < size; ++k)
                    {
                        // A blank line is skipped without advancing nonStaticRow, so it takes no
                        // sheet row.
                        if (lines[k].Length == 0)
                        {
                            continue;
                        }

                        // Lines beyond the table's EndRow are dropped.
                        if (nonStaticRow > rowSize)
                        {
                            break;
                        }

                        if (containSharedCompatibilityVersionRow == false)
                        {
                            //// This condition verifies that the number of elements in the current input row "k" is the same
                            ////   as the number of elements in the header line
                            //// and skips this current line "k" if the number doesn't match
                            if (lines[k].Split(tabseprator.ToCharArray()).Length != lines[headerRowIndex - 1].Split(tabseprator.ToCharArray()).Length)
                            {
                                continue;
                            }

                        }

                        ////dropdown required
                        List<int> listOfDropdownIdx = new List<int>();
                        //// Populate the Excel file using the column value "j" from the input csv file
                        for (int j = 0; j < colSize; ++j)
                        {
                            // Logic of read flat file values
                            string newValue = lines[k].Split(tabseprator.ToCharArray())[j].ToString();
                            // If a cell value in CSV contains text qualifier(") and separator(,), then we cannot directly read this text value from CSV.
                            Range newCellRange = worksheet.Range[ExtensionMethods.Chr(ExtensionMethods.Asc(_lyt.StartCol) + j) + nonStaticRow, Type.Missing];
                            // check isdisabled for ar2 table.
                            if (ScopingShowHide.IsCellDisable(newCellRange))
                            {
                                // Cells that are disabled at this point are deferred. They are
                                // retried after the whole row is written, because writing the
                                // other cells may enable them, as with dependent dropdowns. Cells
                                // still disabled then are left empty.
                                listOfDropdownIdx.Add(j);
                            }
                            else
                            {
                                newCellRange.Borders[Microsoft.Office.Interop.Excel.XlBordersIndex.xlDiagonalUp].LineStyle =
                                    Microsoft.Office.Interop.Excel.XlLineStyle.xlLineStyleNone;
                                newCellRange.Borders[Microsoft.Office.Interop.Excel.XlBordersIndex.xlDiagonalDown].LineStyle =
                                    Microsoft.Office.Interop.Excel.XlLineStyle.xlLineStyleNone;
                                // A formula in a locked cell is never overwritten. Locked cells
                                // without a formula, and all unlocked cells, take the file value
                                // as text.
                                if (!(bool)newCellRange.Locked)
                                {
                                    newCellRange.Value2 = newValue;
                                }
                                else
                                {//If cell is Locked
                                    if (Convert.ToBoolean(newCellRange.HasFormula) == false)
                                    {//If cell has no Formula then update Value
                                        newCellRange.Value2 = newValue;
                                    }
                                }
                                // The lock state is set after the value is written, so setting the
                                // lock does not block the write.
                                DropdownCustomizations.SetDropdownCellLock(_lyt, ExtensionMethods.Chr(newCellRange.Column), newCellRange.Row, worksheet, false);
                            }
                        }
                        foreach (var idx in listOfDropdownIdx)
                        {
                            // Logic of read flat file values
                            string newValue = lines[k].Split(tabseprator.ToCharArray())[idx].ToString();
                            // If a cell value in CSV contains text qualifier(") and separator(,), then we cannot directly read this text value from CSV.
                            Range newCellRange = worksheet.Range[ExtensionMethods.Chr(ExtensionMethods.Asc(_lyt.StartCol) + idx) + nonStaticRow, Type.Missing];
                            if (!ScopingShowHide.IsCellDisable(newCellRange))
                            {
                                newCellRange.Borders[Microsoft.Office.Interop.Excel.XlBordersIndex.xlDiagonalUp].LineStyle =
                                    Microsoft.Office.Interop.Excel.XlLineStyle.xlLineStyleNone;
                                newCellRange.Borders[Microsoft.Office.Interop.Excel.XlBordersIndex.xlDiagonalDown].LineStyle =
                                    Microsoft.Office.Interop.Excel.XlLineStyle.xlLineStyleNone;
                                if (!(bool)newCellRange.Locked)
                                {
                                    newCellRange.Value2 = newValue;
                                }
                                else
                                {//If cell is Locked
                                    if (Convert.ToBoolean(newCellRange.HasFormula) == false)
                                    {//If cell has no Formula then update Value
                                        newCellRange.Value2 = newValue;
                                    }
                                }
                                DropdownCustomizations.SetDropdownCellLock(_lyt, ExtensionMethods.Chr(newCellRange.Column), newCellRange.Row, worksheet, false);
                            }
                        }
                        // The sheet row advances only for written lines, so skipped lines leave no
                        // gaps in the table.
                        nonStaticRow++;
                    }

                    // Rows left unused are trimmed only when rows were inserted, for example when
                    // lines were skipped after the table was grown to fit them.
                    if (rowInserted)
                    {
                        int writesingincell = nonStaticRow - 1;
                        int diff = _lyt.TablePlaceholder.EndRow - writesingincell;
                        if (diff > 0)
                        {
                            // Rows are deleted by column D, whatever the table's start column is,
                            // matching the insert above.
                            Range deleteRange = worksheet.Range["D" + (writesingincell + 1), "D" + _lyt.TablePlaceholder.EndRow].EntireRow;
                            deleteRange.Delete(XlDeleteShiftDirection.xlShiftUp);
                            _lyt.TablePlaceholder.EndRow = writesingincell;
                        }
                    }
                }
                return 1;
            }
            catch (Exception ex)
            {
                ApplicationLog.WriteLog(ex);
                MessageBox.Show(ex.ToString());
            }
            finally
            {
                // worksheet is taken outside the try block. If the sheet name is not found, it is
                // null, and this line throws before the finally block can relock anything.
                Startup.LockAllSheets(worksheet.Name);
            }
            return 0;
        }
    }
}
