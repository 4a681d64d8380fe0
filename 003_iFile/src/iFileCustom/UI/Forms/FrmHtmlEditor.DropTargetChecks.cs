/*
 * Three checks on the form that support dropping content onto the worksheet held in the shared ws
 * field. CheckTargetDataType finds the placeholder layout of a target cell and the primary element
 * for that cell, then looks up the element's XSD type; numeric types require the cell text to
 * parse as a decimal. CheckIfFullRowSelected tests whether a list of editor table cells covers
 * whole rows of the table. GetDropDatatable finds the sheet layout that holds the target, reads
 * its labels with dragDropTableRowCount as the scan length, and trims the table that
 * GetDatatableForDragDrop builds.
 */
using iFile.iFileCore.Classes;
using iFile.iFileCustom.Utility;
using Excel = Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace iFile.iFileCustom.UI.Forms
{
    public partial class FrmHtmlEditor : BaseForm
    {
        /// <summary>
        /// Returns false only when the cell lies inside a layout's table area, maps to a primary
        /// element with one of the listed numeric types, and holds non-empty text that fails
        /// decimal parsing after normalising. Every other path returns true, including cells
        /// outside any placeholder layout.
        /// </summary>
        private bool CheckTargetDataType(Excel.Range Target)
        {
            bool _isValid;
            Placeholder placeholder = null;
            LayoutDetails layout = null;
            // Chr turns the 1-based column number into column letters, and Asc turns letters back
            // into a number, so bounds below are compared as numbers.
            string _column = ExtensionMethods.Chr(Target.Column);
            int _row = Target.Row;
            // Column and row are passed by ref, so the call may change them; placeholder and
            // layout are filled in only when it returns true.
            if (ActionToolMenu.GetPlaceholderLayoutForActiveCell(
                ref _column,
                ref _row, ref placeholder,
                ref layout))
            {
                
                TaxonomyLoader.XsdElement _xsd = null;
                // If the layout has no primary-value placeholder, _xsd stays null and the cell is
                // accepted.
                var _placeholder = layout.Placeholders.Find(ph => ph.PlaceholderId == PlaceholderType.PrimaryValue);
                // All four bounds are inclusive, so cells on the table area's edge rows and
                // columns are checked as well.
                if (ExtensionMethods.Asc(layout.TablePlaceholder.StartCol) <= Target.Column && ExtensionMethods.Asc(layout.TablePlaceholder.EndCol) >= Target.Column && layout.TablePlaceholder.StartRow <= Target.Row && layout.TablePlaceholder.EndRow >= Target.Row)
                {
                    // For a horizontal primary placeholder, the element is read from the
                    // placeholder's start column at the target row. The vertical branch below
                    // reads it from the target column at the placeholder's start row.
                    if (_placeholder != null && !layout.IsPlaceholderVertical(_placeholder))
                    {

                        PrimaryElement _prim = GetPlaceholderValue.GetPrimaryElementForCell(_placeholder.StartCol, Target.Row, ref ws, ref layout, _placeholder, true);
                        if (_prim != null)
                        {
                            TaxonomyLoader.TaxonomyManaging _mgr = new TaxonomyLoader.TaxonomyManaging();
                            _xsd = _mgr.GetElementDetailByHref(_prim.ElHref);
                        }
                    }
                    else if (_placeholder != null)
                    {
                        PrimaryElement _prim = GetPlaceholderValue.GetPrimaryElementForCell(ExtensionMethods.Chr(Target.Column), _placeholder.StartRow, ref ws, ref layout, _placeholder, true);
                        if (_prim != null)
                        {
                            TaxonomyLoader.TaxonomyManaging _mgr = new TaxonomyLoader.TaxonomyManaging();
                            _xsd = _mgr.GetElementDetailByHref(_prim.ElHref);
                        }
                    }

                    // Only these numeric item types are validated; any other type, or a missing
                    // element, passes.
                    if (_xsd != null
                        && (_xsd.Type.Equals("http://www.xbrl.org/2003/instance:decimalItemType")
                        || _xsd.Type.Equals("http://www.xbrl.org/2003/instance:monetaryItemType")
                        || _xsd.Type.Equals("http://www.xbrl.org/2003/instance:pureItemType")
                        || _xsd.Type.Equals("http://www.xbrl.org/2003/instance:sharesItemType")
                        || _xsd.Type.Equals("http://www.xbrl.org/dtr/type/numeric:percentItemType")
                        || _xsd.Type.Equals("http://www.xbrl.org/dtr/type/numeric:perShareItemType")
                        || _xsd.Type.Equals("http://www.xbrl.org/2003/instance:positiveIntegerItemType")))
                    {
                        // An empty cell is accepted, so clearing a value is never rejected.
                        if (!string.IsNullOrEmpty(Convert.ToString(ws.Range[ExtensionMethods.Chr(Target.Column) + Target.Row].Value2)))
                        {
                            string _value = Convert.ToString(ws.Range[ExtensionMethods.Chr(Target.Column) + Target.Row].Value2);
                            // Converts accounting-style negatives: "(1,234)" becomes "1,234)",
                            // then "-1,234)", then "-1,234".
                            if (_value.IndexOf("(") >= 0)
                            {
                                _value = _value.Replace("(", "");
                                _value = "-" + _value;
                                _value = _value.Replace(")", "");
                            }
                            // Removes every inner space as well, so "( 500 )" ends up as "-500".
                            _value = _value.Replace(" ", "");
                            _value = _value.Trim();

                            // decimal.TryParse uses the current culture, so group separators such
                            // as the comma in "-1,234" parse only where that culture uses them.
                            if (!string.IsNullOrEmpty(_value) && decimal.TryParse(_value, out decimal _decimal))
                                _isValid = true;
                            else
                                _isValid = false;
                        }
                        else
                            _isValid = true;
                    }
                    else
                        _isValid = true;
                }
                else
                    _isValid = true;
            }
            else
                _isValid = true;
            return _isValid;
        }

        /// <summary>
        /// Check if all the columns the datatable are selected in excel.
        /// </summary>
        /// <param name="cells">List of Table cells.</param>
        /// <returns>True if all the columns are selected else retun false.</returns>
        private bool CheckIfFullRowSelected(List<TXTextControl.TableCell> cells)
        {
            bool _retVal;
            if (cells.Count > 0)
            {
                // The column count comes from the table returned by Tables.GetItem(), not from the
                // cells passed in.
                var _firstTable = EditorControl.Tables.GetItem();
                int _columnCount = GetMaxColCount(_firstTable);

                // With 4 columns, 12 cells give 3 rows and pass this check; 10 cells give 2 rows,
                // and 2 * 4 is not 10, so the result is false.
                int _rowCount = cells.Count / _columnCount;
                if (_rowCount * _columnCount == cells.Count)
                {
                    // Only the first _columnCount cells are tested: they must be columns 1 to n in
                    // order, so the list must start at a row's first column.
                    for (int _col = 0; _col < _columnCount; _col++)
                    {
                        if (cells[_col].Column != _col + 1)
                        {
                            return false;
                        }
                    }
                    _retVal = true;
                }
                else
                    _retVal = false;
            }
            else
                _retVal = false;

            return _retVal;
        }

        /// <summary>
        /// Show drag and drop options.
        /// </summary>
        /// <returns>DialogResult as Yes/ No / Cancel.</returns>
        private DialogResult ShowDragDropOptions()
        {
            // Whatever result the custom dialog returns is handed to the caller unchanged.
            MessageBoxCustom _messageBox = new MessageBoxCustom();
            var result = _messageBox.ShowDialog();
            return result;
        }

        /// <summary>
        /// Get the drop datatable to display.
        /// </summary>
        /// <param name="Target">Targt range on which user dropped the text.</param>
        /// <param name="sheetBL">SheetEdotorBusiness logic instance.</param>
        /// <param name="sheetDt">Sheet details.</param>
        /// <param name="autoTagObject">ActionAutoTag object.</param>
        /// <param name="dragDropText">Text on which user has drag and dropped the text.</param>
        /// <param name="isNotes">Is Note table.</param>
        private DataTable GetDropDatatable(Excel.Range Target, SheetEditorBL sheetBL, SheetDetails sheetDt, ActionAutoTag autoTagObject, string dragDropText, bool isNotes)
        {
            // Stays null when autoTagObject is null, when no layout contains the target, or when
            // no layout yields any label.
            DataTable _dropTable = null;
            try
            {
                string _colValue = string.Empty;
                List<string> _columns = new List<string>();
                if (autoTagObject != null)
                {
                    Placeholder _placeholderPrimElement = null;
                    foreach (LayoutDetails _layoutItem in sheetDt.Layouts)
                    {
                        // Reset for each layout, so a primary placeholder found in an earlier
                        // layout is not reused.
                        _placeholderPrimElement = null;

                        if (Target.Column >= ExtensionMethods.Asc(_layoutItem.StartCol) && Target.Column <= ExtensionMethods.Asc(_layoutItem.EndCol) && Target.Row >= _layoutItem.StartRow && Target.Row <= _layoutItem.EndRow)
                        {
                            // The scan stops at the first placeholder whose id is "#PRIM#".
                            foreach (Placeholder _ph in _layoutItem.Placeholders)
                            {
                                if (_ph.PlaceholderId == "#PRIM#")
                                {
                                    _placeholderPrimElement = _ph;
                                }

                                if (_placeholderPrimElement != null)
                                {
                                    break;
                                }
                            }

                            // A primary placeholder spanning a single column means labels are read
                            // down column A, starting at the target row. Otherwise they are read
                            // across the row three above the layout's start row, starting at the
                            // target column.
                            if (_placeholderPrimElement.StartCol == _placeholderPrimElement.EndCol)
                            {
                                 for (int iRow = 0; iRow < dragDropTableRowCount; iRow++)
                                 {
                                    _colValue = Convert.ToString(ws.Range[$"A{Target.Row + iRow}"].Value2);

                                    if (!string.IsNullOrEmpty(_colValue))
                                    {
                                        // Labels are normalised before the duplicate check, so
                                        // each normalised label appears only once and keeps its
                                        // first position.
                                        CommonUtil.SplitHashAndRemoveAtTheRate(ref _colValue);
                                        if (!_columns.Contains(_colValue))
                                        {
                                            _columns.Add(_colValue);
                                        }
                                    }
                                 }
                                 if (_columns.Count > 0)
                                {
                                    _dropTable = GetDatatableForDragDrop(_columns, isNotes);
                                    // Width follows the table placeholder's column span; for
                                    // example, B to E gives 5 - 2 + 2 + 1 = 6 columns, or 7 for
                                    // notes.
                                    int _countCol = ExtensionMethods.Asc(_layoutItem.TablePlaceholder.EndCol) - ExtensionMethods.Asc(_layoutItem.TablePlaceholder.StartCol) + 2 + 1; // Added 1 extra for Prim Element Column

                                    if (isNotes)
                                        _countCol++;

                                    // Columns are removed from the right, so the indices of the
                                    // columns still to be checked do not shift.
                                    for (int i = _dropTable.Columns.Count; i > _countCol; i--)
                                    {
                                        _dropTable.Columns.RemoveAt(i - 1);
                                    }
                                    // The first layout that contains the target and yields labels
                                    // ends the search.
                                    _dropTable.AcceptChanges();
                                    break;
                                }
                                else
                                {
                                    // With no labels found, the list is reset and the loop moves
                                    // on to the next layout that contains the target.
                                    _columns = new List<string>();
                                }
                            }
                            else
                            {
                                 // The same dragDropTableRowCount bounds how many columns are
                                 // scanned to the right of the target.
                                 for (int iCol = 0; iCol < dragDropTableRowCount; iCol++)
                                 {
                                    _colValue = Convert.ToString(ws.Range[$"{ExtensionMethods.Chr(Target.Column + iCol)}{_layoutItem.StartRow - 3}"].Value2);
                                    if (!string.IsNullOrEmpty(_colValue))
                                    {
                                        CommonUtil.SplitHashAndRemoveAtTheRate(ref _colValue);
                                        if (!_columns.Contains(_colValue))
                                        {
                                            _columns.Add(_colValue);
                                        }
                                    }
                                 }
                                 if (_columns.Count > 0)
                                {
                                    _dropTable = GetDatatableForDragDrop(_columns, isNotes);

                                    // In this orientation width follows the row span; for example,
                                    // rows 10 to 14 give 4 + 2 + 1 = 7 columns.
                                    int _countCol = _layoutItem.TablePlaceholder.EndRow - _layoutItem.TablePlaceholder.StartRow + 2 + 1; // Added 1 extra for Prim Element Column    

                                    if (isNotes)
                                        _countCol++;

                                    for (int i = _dropTable.Columns.Count; i > _countCol; i--)
                                    {
                                        _dropTable.Columns.RemoveAt(i - 1);
                                    }

                                    _dropTable.AcceptChanges();
                                    break;
                                }
                                else
                                {
                                    _columns = new List<string>();
                                }
                            }
                        }
                    }
                }
                return _dropTable;
            }
            catch (Exception ex)
            {
                // Any failure while reading the sheet or building the table reaches the caller as
                // an exception; nothing is returned.
                throw ex;
            }
        }
    }
}
