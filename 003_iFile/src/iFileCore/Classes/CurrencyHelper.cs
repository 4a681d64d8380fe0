/*
 * Adds and removes currency blocks in a worksheet, either as column pairs to the right of the last
 * currency column or as row pairs below the table. Column-wise adds paste the MainSheet template
 * C16:D23 into two new columns, then copy its last row down for each further table row. Row-wise
 * adds insert a copy of the table's first two rows after its end and clear their values. Every
 * method works on the layout and sheet given to the constructor, and each row-wise add moves the
 * layout's table end row down by two so the next block lands below it.
 */
using System;
using System.Linq;
using System.Windows;
using iFile.iFileCustom.Utility;
using Microsoft.Office.Tools.Excel;
using Microsoft.Office.Interop.Excel;
using System.Windows.Forms;
using Worksheet = Microsoft.Office.Interop.Excel.Worksheet;

namespace iFile.iFileCore.Classes
{
    public class CurrencyHelper
    {
        /// <summary>
        /// Layout whose start row, start column and table bounds drive every range computed here;
        /// when it is null, the public methods leave the sheet untouched.
        /// </summary>
        LayoutDetails _lyt;
        Worksheet _ws;

        public CurrencyHelper(LayoutDetails lyt, Worksheet ws)
        {
            _lyt = lyt;
            _ws = ws;
        }

        #region "Add Delete Column wise"
        public string AddCurrencyColumnWise(int value)
        {
            string messageToDisplay = string.Empty;
            if (_lyt != null)
            {
                // The new block starts one column after the last currency column, and each block
                // fills colNo and colNo + 1, so colNo steps by 2, e.g. last column 6 gives blocks
                // at 7–8 and then 9–10.
                int colNo = CommonData.getLastColumnOfCurrencyForSectionCLayout1(_lyt, _ws);
                colNo = colNo + 1;
                int rowNo = _lyt.GetActualStartRow();
                int repeatCount = value;
                for (int i = 0; i < repeatCount; i++)
                {
                    AddSingleCurrencyColumnWise(colNo, rowNo);
                    colNo = colNo + 2;
                }

                ((Microsoft.Office.Interop.Excel._Worksheet)_ws).get_Range("D" + _lyt.StartRow, System.Reflection.Missing.Value).EntireRow.RowHeight = 51;
                // Selecting the sheet and cell only positions the cursor, so any failure is
                // swallowed and the pasted columns and the message still stand.
                try
                {
                    ((Microsoft.Office.Interop.Excel._Worksheet)_ws).Select(Type.Missing);
                    int selectRow = _lyt.GetActualStartRow() - 1;
                    ((Microsoft.Office.Interop.Excel._Worksheet)_ws).get_Range("D" + selectRow, Type.Missing).Select();
                }
                catch { }
               
                // The count reported is the requested value, so zero or a negative value reports
                // that number with no columns added.
                messageToDisplay = repeatCount + " " + LngLbl.Get(MessageResource.AddDelCurr_Msg4, CommonData._ToolLanguage);
            }
            else
            {
                messageToDisplay = LngLbl.Get(MessageResource.AddDelCurr_Msg9, CommonData._ToolLanguage);
            }
            return messageToDisplay;
        }

        private void AddSingleCurrencyColumnWise(int colNo, int rowNo)
        {
            try
            {
                int endRow = _lyt.TablePlaceholder.EndRow;
                // The template is 8 rows by 2 columns, so the target spans rowNo to rowNo + 7 in
                // two adjacent columns to match it cell for cell.
                Range copyFrom = ((Worksheet)CommonData._WORKBOOK.Sheets["MainSheet"]).get_Range("C16:D23", System.Reflection.Missing.Value);
                Range PasteTo = ((Microsoft.Office.Interop.Excel._Worksheet)_ws).get_Range(ExtensionMethods.Chr(colNo) + rowNo,
                                             ExtensionMethods.Chr(colNo + 1) + (rowNo + 7));

                copyFrom.Copy(System.Reflection.Missing.Value);
                PasteTo.PasteSpecial(XlPasteType.xlPasteAll, XlPasteSpecialOperation.xlPasteSpecialOperationNone, false, false);

                // For the "ms" language only the label cells four rows below the block start, one
                // in each column, are translated after the paste.
                if (CommonData._ToolLanguage == "ms")
                {
                    this.ChangeLabelToBhasaMalaysia(rowNo + 4, colNo);
                    this.ChangeLabelToBhasaMalaysia(rowNo + 4, colNo + 1);
                }

                ((Microsoft.Office.Interop.Excel._Worksheet)_ws).get_Range(ExtensionMethods.Chr(colNo) + "1", Type.Missing).EntireColumn.ColumnWidth = 25;
                ((Microsoft.Office.Interop.Excel._Worksheet)_ws).get_Range(ExtensionMethods.Chr(colNo + 1) + "1", Type.Missing).EntireColumn.ColumnWidth = 25;

                //Add Formula to the New Row
                int repeatCount = 0;
                // One copy of the template's last row C23:D23 goes into each table row after the
                // start row, e.g. StartRow 10 and EndRow 14 give 4 copies into rows 11–14; when
                // EndRow is not above StartRow nothing is copied.
                int startRow = _lyt.TablePlaceholder.StartRow;
                if (startRow < endRow) { repeatCount = endRow - startRow; }

                copyFrom = ((Worksheet)CommonData._WORKBOOK.Sheets["MainSheet"]).get_Range("C23:D23", System.Reflection.Missing.Value);

                for (int i = 0; i < repeatCount; i++)
                {
                    startRow = startRow + 1;
                    PasteTo = ((Microsoft.Office.Interop.Excel._Worksheet)_ws).get_Range(ExtensionMethods.Chr(colNo) + startRow, ExtensionMethods.Chr(colNo + 1) + startRow);
                    copyFrom.Copy(System.Reflection.Missing.Value);
                    PasteTo.PasteSpecial(XlPasteType.xlPasteAll, XlPasteSpecialOperation.xlPasteSpecialOperationNone, false, false);
                }
            }
            catch (Exception ex)
            {
                ApplicationLog.WriteLog(ex);
                // The exception is logged and passed to the caller, so the add loop stops at the
                // failing block and earlier blocks stay on the sheet.
                throw ex;
            }
        }

        /// <summary>
        /// Add the currency header with empty value
        /// </summary>
        public string AddCurrencyRowWise(int value)
        {
            string messageToDisplay = string.Empty;
            if (_lyt != null)
            {
                int rowNo = 0;
                int colNo = 0;
                // New blocks start the row after the table end; each single add grows the table
                // end by 2, and rowNo advances by 2 in step with it.
                rowNo = _lyt.TablePlaceholder.EndRow;
                rowNo = rowNo + 1;
                colNo = ExtensionMethods.Asc(_lyt.GetActualStartCol());
                int repeatCount = value;
                for (int i = 0; i < repeatCount; i++)
                {
                    AddSingleCurrencyRowWise(colNo, rowNo);
                    rowNo = rowNo + 2;
                }

                try
                {
                    ((Microsoft.Office.Interop.Excel._Worksheet)_ws).Select(Type.Missing);
                    int selectRow = _lyt.GetActualStartRow();   
                    ((Microsoft.Office.Interop.Excel._Worksheet)_ws).get_Range("D" + selectRow, Type.Missing).Select();
                }
                catch { }

                messageToDisplay = repeatCount + " " + LngLbl.Get(MessageResource.AddDelCurr_Msg4, CommonData._ToolLanguage);
            }
            else
            {
                messageToDisplay = LngLbl.Get(MessageResource.AddDelCurr_Msg9, CommonData._ToolLanguage);
            }
            return messageToDisplay;
        }

        private void AddSingleCurrencyRowWise(int colNo, int rowNo)
        {
            try
            {
                // The table's first two rows are copied and inserted at rowNo, shifting the rows
                // below down.
                Range rowToCopy = _ws.Rows[(_lyt.TablePlaceholder.StartRow) + ":" + (_lyt.TablePlaceholder.StartRow + 1)] as Range;
                Range rowToPaste = _ws.Rows[rowNo] as Range;
                rowToPaste.Insert(XlInsertShiftDirection.xlShiftDown, rowToCopy.Copy(Type.Missing));

                for (int j = ExtensionMethods.Asc(_lyt.TablePlaceholder.StartCol) - 1; j <= ExtensionMethods.Asc(_lyt.TablePlaceholder.EndCol) - 1; j++)
                {
                    // Rows EndRow + 1 and EndRow + 2 are the rows just inserted, because rowNo is
                    // always the old end plus one, e.g. EndRow 20 gives an insert at 21, rows
                    // 21–22 cleared, and EndRow 22, so the next insert goes to 23.
                    for (int i = _lyt.TablePlaceholder.EndRow + 1; i <= _lyt.TablePlaceholder.EndRow + 0 + 2; i++)
                    {
                        ((Microsoft.Office.Interop.Excel._Worksheet)_ws).get_Range(ExtensionMethods.Chr(j) + i, Type.Missing).Value2 = null;
                    }
                }
                // This must follow the clearing loop, which uses the old end row to find the
                // inserted rows.
                _lyt.TablePlaceholder.EndRow = _lyt.TablePlaceholder.EndRow + 2;
            }
            catch (Exception ex)
            {
                ApplicationLog.WriteLog(ex);
                throw ex;
            }
        }

        /// <summary>
        /// Deletes the whole of columns colNo and colNo + 1, shifting later columns left.
        /// </summary>
        private void deleteCurrencyColumnWise(int colNo)
        {
            ((Microsoft.Office.Interop.Excel._Worksheet)_ws).Range[ExtensionMethods.Chr(colNo) + 1, ExtensionMethods.Chr(colNo + 1) + 1].EntireColumn.Delete(Type.Missing);
        }

        private void deleteCurrencyRowWise(int rowNo)
        {
            ((Microsoft.Office.Interop.Excel._Worksheet)_ws).Range["D" + rowNo, "D" + (rowNo + 1)].EntireRow.Delete();
        }

        public string DeleteCurrencyColumnWise(int value)
        {
            string messageToDisplay = string.Empty;
            if (_lyt != null)
            {
                int colNo = CommonData.getLastColumnOfCurrencyForSectionCLayout1(_lyt, _ws);
                // The pair removed is the last currency column and the one before it; stepping
                // back 2 removes the previous pair, e.g. last column 10 deletes 9–10 and then 7–8.
                colNo = colNo - 1;
                int repeatCount = value;
                for (int i = 0; i < repeatCount; i++)
                {
                    deleteCurrencyColumnWise(colNo);
                    colNo = colNo - 2;
                }
            }

            // The same message is returned whether or not anything was deleted, including when the
            // layout is null.
            messageToDisplay = LngLbl.Get(MessageResource.AddDelCurr_Msg8, CommonData._ToolLanguage);
            return messageToDisplay;
        }

        public string DeleteCurrencyRowWise(int value)
        {
            string messageToDisplay = string.Empty;
            if (_lyt != null)
            {
                // Deletion starts with rows EndRow - 1 and EndRow and moves up two rows for each
                // further block.
                int rowNo = _lyt.TablePlaceholder.EndRow - 1;
                int repeatCount = value;
                for (int i = 0; i < repeatCount; i++)
                {
                    deleteCurrencyRowWise(rowNo);
                    rowNo = rowNo - 2;
                }
            }

            messageToDisplay = LngLbl.Get(MessageResource.AddDelCurr_Msg8, CommonData._ToolLanguage);
            return messageToDisplay;
        }
        #endregion

        private void showSuccessMessage(string MessageToDisplay)
        {
            // Screen updating is turned back on first so the sheet is redrawn behind the message
            // box.
            CommonData._WORKBOOK.Application.ScreenUpdating = true;
            System.Windows.Forms.MessageBox.Show(MessageToDisplay);
        }

        private void ChangeLabelToBhasaMalaysia(int rowNo, int colNo)
        {
            Range excelCell;

            excelCell = ((Microsoft.Office.Interop.Excel._Worksheet)_ws).get_Range(ExtensionMethods.Chr(colNo) + rowNo, Type.Missing);
            // An empty or missing cell value is left alone; otherwise the text is looked up with
            // the sheet name for its "ms" label, and the cell changes only when a non-empty label
            // comes back.
            string labelEnglish = Convert.ToString(excelCell.Value2);
            if (!string.IsNullOrEmpty(labelEnglish))
            {
                var LabelToChange = LngLbl.GetAR2016(labelEnglish, "ms", _ws.Name);
                if (!string.IsNullOrEmpty(LabelToChange)) { excelCell.Value2 = LabelToChange; }
            }
        }
    }
}
