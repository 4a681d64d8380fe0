/*
 * Shows a small dialog that asks for a count and inserts that many rows into an Excel worksheet's
 * table region, directly below the active cell. The public constructor stores the worksheet and
 * layout, and btn_submit_Click checks the typed text against a positive-integer pattern and a
 * configured maximum. It then turns off screen updating and calls addTypedDoaminRows, which does
 * all the sheet work and closes the form. That method builds a per-column lock template from a
 * template row, inserts and formats the rows, and fills layout-specific columns. If the layout has
 * a #DOM# placeholder, it also shifts and renumbers a linked child layout and resets totals. The
 * layout's TablePlaceholder.EndRow is increased in place, so later code sees the table's new
 * extent.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using iFile.iFileCustom.UI.Forms;
using System.Configuration;
using System.Linq;
using Excel = Microsoft.Office.Interop.Excel;
using iFile.iFileCustom.Utility;
using System.Text.RegularExpressions;

namespace iFile.iFileCore.UI.Forms
{
    /// <summary>
    /// Both fields below are only set by the public constructor, so every sheet operation depends
    /// on the form having been built through it.
    /// </summary>
    public class AddTypeDomainNew : BaseForm
    {


        /// <summary>
        /// Worksheet that receives the inserted rows and is passed by ref to the cell-type checks.
        /// </summary>
        private Microsoft.Office.Interop.Excel.Worksheet _ws;
        /// <summary>
        /// Layout whose TablePlaceholder gives the table's column span and row span, and whose
        /// EndRow is grown by the number of rows added.
        /// </summary>
        private iFile.iFileCore.Classes.LayoutDetails _lyt;
        private TextBox numberOfCurrency_text;
        private Button btn_addTypedDomain;
        private Button btn_cancel;
        private TextBox numberOfItem;
        private Button btn_submit;
        private Button btn_cncl;
        private Label label1;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Private, so callers must go through the constructor that supplies a worksheet and
        /// layout.
        /// </summary>
        private AddTypeDomainNew()
        {
            InitializeComponent();
            IntializeValuesCommon();
        }
        /// <summary>
        /// Chains to the private constructor first, so the controls exist before the worksheet and
        /// layout are stored.
        /// </summary>
        public AddTypeDomainNew(ref Microsoft.Office.Interop.Excel.Worksheet ws, ref iFile.iFileCore.Classes.LayoutDetails lyt)
            : this()
        {
            _ws = ws;
            _lyt = lyt;
        }

        private void dgDimDom_DataError(object sender, System.Windows.Forms.DataGridViewDataErrorEventArgs e)
        {
        }

        /// <summary>
        /// Adds Typed domain rows into the excel sheet
        /// </summary>
        private void addTypedDoaminRows(int rowsToAdd)
        {
            try
            {
                // A count of zero or less inserts nothing and shows no message, but the finally
                // block still closes the form.
                if (rowsToAdd > 0)
                {
                    iFile.iFileCore.Classes.SheetEditorBL sheetedit = new iFile.iFileCore.Classes.SheetEditorBL();
                    // If no sheet details exist for this sheet name, nothing is inserted and no
                    // message appears.
                    iFile.iFileCore.Classes.SheetDetails sheetDtls = sheetedit.GetSheetDetails(_ws.Name);
                    if (sheetDtls != null)
                    {
                        int noOfTpdDomainRow = _lyt.TablePlaceholder.EndRow - _lyt.TablePlaceholder.StartRow + 1;

                        if (iFile.iFileCore.Classes.CommonData.IsARIndebtednessLayout1(_lyt))
                        {
                            noOfTpdDomainRow = noOfTpdDomainRow - 1;
                        }
                        else if (iFile.iFileCore.Classes.CommonData.isARSectionE_ii(_lyt))
                        {
                            noOfTpdDomainRow = noOfTpdDomainRow - 1;
                        }


                        // Both layout checks are evaluated once here and reused for the row
                        // offset, the extra column handling and the renumbering guard.
                        bool isARIndebtednessLayout1 = iFile.iFileCore.Classes.CommonData.IsARIndebtednessLayout1(_lyt);
                        bool isARSectionE_ii = iFile.iFileCore.Classes.CommonData.isARSectionE_ii(_lyt);
                        Dictionary<string, bool> dicRowTemplate = new Dictionary<string, bool>();
                        // Template row whose cell types decide locking: the table's first row, or
                        // the second for IndebtednessLayout1; for example, StartRow 10 gives row
                        // 11 there.
                        int row = _lyt.TablePlaceholder.StartRow;
                        if (isARIndebtednessLayout1)
                        {
                            row = row + 1;
                        }
                        // Maps each table column letter to whether the new cells should be locked:
                        // true when the template cell is a date, formula, text block, text
                        // dropdown or abstract cell, or when the column is a parent column with
                        // filter criteria.
                        for (int column = iFile.iFileCore.Classes.ExtensionMethods.Asc(_lyt.TablePlaceholder.StartCol); column <= iFile.iFileCore.Classes.ExtensionMethods.Asc(_lyt.TablePlaceholder.EndCol); column++)
                        {
                            string chCol = iFile.iFileCore.Classes.ExtensionMethods.Chr(column);
                            if (iFile.iFileCore.Classes.CheckPrimaryElement.IsCurrentCellDate(chCol, row, ref _ws)
                              || iFile.iFileCore.Classes.CheckPrimaryElement.IsCurrentCellFormula(chCol, row, ref _ws) ||
                               iFile.iFileCore.Classes.CheckPrimaryElement.IsCurrentCellTextBlock(chCol, row, ref _ws) ||
                               iFile.iFileCore.Classes.CheckPrimaryElement.IsCurrentCellTextDropDown(chCol, row, ref _ws) || iFile.iFileCore.Classes.CheckPrimaryElement.IsCurrentCellAbstract(chCol, row, ref _ws))
                                dicRowTemplate.Add(chCol, true);
                            else
                                if (iFile.iFileCore.Classes.SheetCustomization.IsParentColWithParentFilterCriteria(chCol, _ws.Name, _lyt.LayoutName))
                                dicRowTemplate.Add(chCol, true);
                            else
                                dicRowTemplate.Add(chCol, false);
                        }

                        // Active cell position is read before any selection changes, because all
                        // inserted rows are anchored just below it.
                        int activeRow = _ws.Application.ActiveCell.Row;
                        string activeCol = iFile.iFileCore.Classes.ExtensionMethods.Chr(_ws.Application.ActiveCell.Column);
                        string currentValue = string.Empty;
                        Excel.Range rangeActive = null;

                        // Inserts rows activeRow+1 through activeRow+rowsToAdd with shift down;
                        // for example, active row 15 and 3 rows inserts 16–18, and the old row 16
                        // moves to 19.
                        _ws.Range[activeCol + (activeRow + 1), System.Reflection.Missing.Value].EntireRow.Select();
                        _ws.Range[activeCol + (activeRow + 1), activeCol + (activeRow + rowsToAdd)].EntireRow.Insert(Microsoft.Office.Interop.Excel.XlInsertShiftDirection.xlShiftDown, false);
                        // Extending EndRow here makes templateTotalRow and the later ranges cover
                        // the new rows.
                        _lyt.TablePlaceholder.EndRow = _lyt.TablePlaceholder.EndRow + rowsToAdd;

                        // For each table column, the new cells get dotted borders. If the active
                        // row's cell is locked and holds a formula starting with "=", that cell is
                        // copied down; otherwise the new cells are emptied.
                        for (int iCol = iFile.iFileCore.Classes.ExtensionMethods.Asc(_lyt.TablePlaceholder.StartCol); iCol <= iFile.iFileCore.Classes.ExtensionMethods.Asc(_lyt.TablePlaceholder.EndCol); iCol++)
                        {
                            Excel.Range newRow = _ws.Range[iFile.iFileCore.Classes.ExtensionMethods.Chr(iCol) + (activeRow + 1), iFile.iFileCore.Classes.ExtensionMethods.Chr(iCol) + (activeRow + rowsToAdd)];
                            newRow.Borders.LineStyle = Microsoft.Office.Interop.Excel.XlLineStyle.xlDot;
                            rangeActive = _ws.Range[iFile.iFileCore.Classes.ExtensionMethods.Chr(iCol) + activeRow];
                            if (Convert.ToBoolean(rangeActive.Locked) && (Convert.ToString(rangeActive.Formula).StartsWith("=")))
                                _ws.Range[iFile.iFileCore.Classes.ExtensionMethods.Chr(iCol) + activeRow].Copy(newRow);
                            else
                                newRow.Value2 = string.Empty;

                            // Every key exists because this loop walks the same StartCol to EndCol
                            // span that filled the template dictionary.
                            newRow.Locked = dicRowTemplate[iFile.iFileCore.Classes.ExtensionMethods.Chr(iCol)];

                            // Only the first inserted row is passed to the dropdown lock call.
                            iFile.iFileCore.Classes.DropdownCustomizations.SetDropdownCellLock(_lyt, iFile.iFileCore.Classes.ExtensionMethods.Chr(iCol), activeRow + 1, _ws, false);
                        }

                        int Endcolumn = iFile.iFileCore.Classes.ExtensionMethods.Asc(_lyt.TablePlaceholder.EndCol);
                        // With more than one row, formats of the first new row are pasted onto the
                        // rest via the clipboard; for active row 15 and 3 rows, row 16 is copied
                        // onto 17–18.
                        if (rowsToAdd > 1)
                        {
                            Excel.Range copyCurrentRange = _ws.Range[_lyt.TablePlaceholder.StartCol + (activeRow + 1), iFile.iFileCore.Classes.ExtensionMethods.Chr(Endcolumn) + (activeRow + 1)];
                            Excel.Range pasteCurrentRange = _ws.Range[_lyt.TablePlaceholder.StartCol + (activeRow + 2), iFile.iFileCore.Classes.ExtensionMethods.Chr(Endcolumn) + (activeRow + rowsToAdd)];
                            copyCurrentRange.Copy(System.Type.Missing);
                            pasteCurrentRange.PasteSpecial(Excel.XlPasteType.xlPasteFormats, Excel.XlPasteSpecialOperation.xlPasteSpecialOperationNone, false, false);
                        }

                        if (isARIndebtednessLayout1)
                        {
                            // Extra columns start three positions past the table's EndCol. They
                            // get the same border and formula copy, but no lock template and no
                            // dropdown call.
                            int firstColumnSectionC = iFile.iFileCore.Classes.ExtensionMethods.Asc(_lyt.TablePlaceholder.EndCol) + 3;
                            int lastColumnSectionC = iFile.iFileCore.Classes.CommonData.getLastColumnOfCurrencyForSectionCLayout1(_lyt, _ws);
                            for (int iCol = firstColumnSectionC; iCol <= lastColumnSectionC; iCol++)
                            {
                                Excel.Range newRow = _ws.Range[iFile.iFileCore.Classes.ExtensionMethods.Chr(iCol) + (activeRow + 1), iFile.iFileCore.Classes.ExtensionMethods.Chr(iCol) + (activeRow + rowsToAdd)];
                                newRow.Borders.LineStyle = Microsoft.Office.Interop.Excel.XlLineStyle.xlDot;
                                rangeActive = _ws.Range[iFile.iFileCore.Classes.ExtensionMethods.Chr(iCol) + activeRow];

                                if (Convert.ToBoolean(rangeActive.Locked) && (Convert.ToString(rangeActive.Formula).StartsWith("=")))
                                    _ws.Range[iFile.iFileCore.Classes.ExtensionMethods.Chr(iCol) + activeRow].Copy(newRow);
                                else
                                    newRow.Value2 = string.Empty;
                            }

                            //Clear Shading column
                            string activeShadingColumnTypedDomainRows = iFile.iFileCore.Classes.ExtensionMethods.Chr(iFile.iFileCore.Classes.ExtensionMethods.Asc(_lyt.StartCol) + 1);
                            // The column right after the layout's StartCol is set to null across
                            // all new rows, removing whatever the loops above put there.
                            Excel.Range activeShadeRows = _ws.Range[activeShadingColumnTypedDomainRows + (activeRow + 1) + ":" + activeShadingColumnTypedDomainRows + (activeRow + rowsToAdd)];
                            activeShadeRows.Value2 = null;
                        }

                        if (iFile.iFileCore.Classes.CommonData.IsARIndebtednessLayout2(_lyt))
                        {
                            //Fill currency value for typed domain addition only for AR-section-d
                            string activeCurrency = _lyt.StartCol;
                            // Currency code is read from the active row; an empty cell gives an
                            // empty string, which is then written to every new row.
                            string currCode = Convert.ToString(_ws.Range[activeCurrency + activeRow, System.Type.Missing].get_Value(System.Reflection.Missing.Value));

                            Excel.Range activeCurrRows = _ws.Range[activeCurrency + (activeRow + 1) + ":" + activeCurrency + (activeRow + rowsToAdd)];
                            activeCurrRows.Value2 = currCode;


                            //Clear Shading column
                            string activeShadingColumnTypedDomainRows = iFile.iFileCore.Classes.ExtensionMethods.Chr(iFile.iFileCore.Classes.ExtensionMethods.Asc(_lyt.StartCol) + 1);
                            Excel.Range activeShadeRows = _ws.Range[activeShadingColumnTypedDomainRows + (activeRow + 1) + ":" + activeShadingColumnTypedDomainRows + (activeRow + rowsToAdd)];
                            activeShadeRows.Value2 = null;
                        }

                        // Moves the selection to the first inserted row in the column the user
                        // started from.
                        _ws.Range[activeCol + (activeRow + 1), System.Reflection.Missing.Value].Select();

                        // Last row for the typed-domain border range, excluding the final table
                        // row when the layout is section E_ii.
                        int templateTotalRow = _lyt.TablePlaceholder.EndRow;
                        if (isARSectionE_ii)
                        {
                            templateTotalRow = templateTotalRow - 1;
                        }

                        // Without a #DOM# left placeholder, renumbering, borders and the total
                        // reset are all skipped, but the success message is still shown.
                        iFile.iFileCore.Classes.Placeholder typedPlaceholder = _lyt.LeftPlaceholders().Find(p => p.PlaceholderId == "#DOM#");
                        if (typedPlaceholder != null)
                        {
                            string typedDomainColumn = typedPlaceholder.StartCol;
                            iFile.iFileCore.Classes.CommonData.ResetTypedDomainMemberAfterDomainChanges(_lyt, _ws, typedDomainColumn);
                            string copyColumn = iFile.iFileCore.Classes.SheetCustomization.GetCopyColumn(typedDomainColumn, _ws.Name, _lyt.LayoutName);

                            // Child-layout shifting runs only when the copy column is a parent
                            // column and the layout is not IndebtednessLayout1.
                            if (iFile.iFileCore.Classes.SheetCustomization.IsParentColCheck(copyColumn, _ws.Name, _lyt.LayoutName) && !isARIndebtednessLayout1)
                            {
                                Excel.Range _rangeTyped = _ws.Range[typedDomainColumn + row + ":" + typedDomainColumn + templateTotalRow];
                                // Active row's typed-domain value is the threshold: child IDs
                                // above it are moved up by the number of inserted rows.
                                currentValue = Convert.ToString(_ws.Range[typedDomainColumn + activeRow, System.Type.Missing].get_Value(System.Reflection.Missing.Value));

                                int maxDomainId = -1;
                                if (sheetDtls != null && sheetDtls.Layouts.Count > 0)
                                {
                                    if (currentValue != null)
                                    {
                                        // TryParse leaves maxDomainId at 0 for non-numeric text,
                                        // so every positive numeric child ID is then shifted.
                                        bool IsNumeric = int.TryParse(currentValue, out maxDomainId);

                                        string LayoutAndChildColumn = iFile.iFileCore.Classes.SheetCustomization.GetLayoutAndChildColumn(copyColumn, _lyt.LayoutName, _ws.Name);

                                        if (!string.IsNullOrEmpty(LayoutAndChildColumn))
                                        {

                                            // Only the text before the first '|' is used as the
                                            // child layout name; text without '|' is used whole.
                                            var chLytNm = LayoutAndChildColumn.Split('|')[0];

                                            iFile.iFileCore.Classes.LayoutDetails chLytDtl = sheetDtls.Layouts.Find(p => p.LayoutName == chLytNm);
                                            if (chLytDtl != null)
                                            {
                                                // Rows inserted above the child layout push it down,
                                                // so its layout bounds and table bounds all move by
                                                // rowsToAdd.
                                                chLytDtl.StartRow = chLytDtl.StartRow + rowsToAdd;
                                                chLytDtl.EndRow = chLytDtl.EndRow + rowsToAdd;
                                                //Update childLayout Table Placeholder 
                                                chLytDtl.TablePlaceholder.EndRow = chLytDtl.TablePlaceholder.EndRow + rowsToAdd;
                                                chLytDtl.TablePlaceholder.StartRow = chLytDtl.TablePlaceholder.StartRow + rowsToAdd;


                                                // Reads the child table's first column over its
                                                // already shifted rows.
                                                var tempRange = _ws.Range[chLytDtl.TablePlaceholder.StartCol + chLytDtl.TablePlaceholder.StartRow, chLytDtl.TablePlaceholder.StartCol + chLytDtl.TablePlaceholder.EndRow];
                                                System.Array tempValues = iFile.iFileCore.Classes.CommonData.ReadAllValues(tempRange);

                                                if (tempValues != null)
                                                {
                                                    // The array is 1-based with one column, so Length
                                                    // equals the row count. For example, with threshold
                                                    // 5 and 3 rows added, "0007" becomes "0010", "0004"
                                                    // stays, and blank or non-numeric cells are left
                                                    // alone.
                                                    for (int i = 1; i <= tempValues.Length; i++)
                                                    {
                                                        string val = Convert.ToString(tempValues.GetValue(i, 1));
                                                        int tmpVal = -1;
                                                        if (!string.IsNullOrEmpty(val))
                                                        {

                                                            if (int.TryParse(val, out tmpVal) && tmpVal > maxDomainId)
                                                            {
                                                                tmpVal = tmpVal + rowsToAdd;
                                                                tempValues.SetValue(tmpVal.ToString("0000"), i, 1);
                                                            }
                                                        }
                                                    }
                                                    // All values are written back in a single range
                                                    // assignment.
                                                    tempRange.Value2 = tempValues;
                                                }
                                            }
                                        }
                                    }
                                }
                            }

                            // Dotted borders cover the typed-domain column through the column just
                            // left of the table, from the template row to templateTotalRow.
                            Excel.Range lastColTyped = _ws.Range[typedDomainColumn + row, iFile.iFileCore.Classes.ExtensionMethods.Chr(iFile.iFileCore.Classes.ExtensionMethods.Asc(_lyt.TablePlaceholder.StartCol) - 1) + templateTotalRow];
                            lastColTyped.Borders.LineStyle = Microsoft.Office.Interop.Excel.XlLineStyle.xlDot;

                            iFile.iFileCore.Classes.CommonData.ResetTotalRowFormulaCalculationForDomainChanges(_lyt, _ws);
                        }
                        // Screen updating is turned back on here because btn_submit_Click turned
                        // it off before calling this method.
                        iFile.iFileCore.Classes.CommonData._WORKBOOK.Application.ScreenUpdating = true;
                        System.Windows.Forms.MessageBox.Show(rowsToAdd + " " + iFile.iFileCore.Classes.LngLbl.Get(MessageResource.AddDelTypedDomain_Msg4, iFile.iFileCore.Classes.CommonData._ToolLanguage));
                    }
                }
               
            }
            catch (Exception ex)
            {
                ApplicationLog.WriteLog(ex);
                // Rethrown after logging, so btn_submit_Click's handler shows the error; the
                // finally below closes the form first.
                throw ex;
            }
            finally
            {
                // Runs on every path, including the early exits for a zero count and for missing
                // sheet details.
                Close();
            }
        }

        private void btn_submit_Click(object sender, EventArgs e)
        {
            try
            {
                // Disabled before validation; the finally block restores it even when a validation
                // branch returns.
                iFile.iFileCore.Classes.CommonData._WORKBOOK.Application.ScreenUpdating = false;

                // Regex pattern : Not zero is starting number and number of digits 
                 var pattern = "^[1-9]\\d*$";

                // Rejects empty text, "0", leading zeros such as "07", signs and spaces.
                var result = Regex.IsMatch(numberOfItem.Text.ToString(), pattern);
                if ( result == false)
                {
                    System.Windows.Forms.MessageBox.Show(iFile.iFileCore.Classes.LngLbl.Get(MessageResource.AddDelTypedDomain_Msg5, iFile.iFileCore.Classes.CommonData._ToolLanguage));
                    return;
                }

                int numOfItem;

                // A digit string too large for int passes the pattern but fails here, for example
                // "99999999999", and gets the same error message.
                if(int.TryParse(numberOfItem.Text.ToString(), out numOfItem))
                {
                    // A missing MaxDomainLimit setting makes ToString throw, and the catch below
                    // shows that exception.
                    int maxDomainLimit = Convert.ToInt32(ConfigurationManager.AppSettings["MaxDomainLimit"].ToString());

                    if (numOfItem > maxDomainLimit)
                    {
                        System.Windows.Forms.MessageBox.Show(string.Format(iFile.iFileCore.Classes.LngLbl.Get(MessageResource.AddDelTypedDomain_Msg3, iFile.iFileCore.Classes.CommonData._ToolLanguage), maxDomainLimit));
                        return;
                    }

                    if (numOfItem > 0)
                    {
                        // On success the form is already closed inside addTypedDoaminRows before
                        // control returns here.
                        addTypedDoaminRows(numOfItem);
                    }
                    else
                    {
                        System.Windows.Forms.MessageBox.Show(iFile.iFileCore.Classes.LngLbl.Get(MessageResource.AddDelTypedDomain_Msg5, iFile.iFileCore.Classes.CommonData._ToolLanguage));
                    }

                    
                }
                else
                {

                    System.Windows.Forms.MessageBox.Show(iFile.iFileCore.Classes.LngLbl.Get(MessageResource.AddDelTypedDomain_Msg5, iFile.iFileCore.Classes.CommonData._ToolLanguage));
                    return;

                }

                
            }
            catch (Exception ex)
            {
                ApplicationLog.WriteLog(ex);
                // Shows the full exception text, including exceptions rethrown from
                // addTypedDoaminRows.
                System.Windows.Forms.MessageBox.Show(ex.ToString());
            }
            finally
            {
                iFile.iFileCore.Classes.CommonData._WORKBOOK.Application.ScreenUpdating = true;
            }
            // Validation failures return before this line, so the dialog stays open for the user
            // to correct the count.
            this.Close();
        }

        private void btn_cncl_Click(object sender, EventArgs e)
        {
            // Closes without changing the sheet.
            this.Close();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of the method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.numberOfItem = new System.Windows.Forms.TextBox();
            this.btn_submit = new System.Windows.Forms.Button();
            this.btn_cncl = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // numberOfItem
            // 
            this.numberOfItem.Location = new System.Drawing.Point(46, 44);
            this.numberOfItem.Name = "numberOfItem";
            this.numberOfItem.Size = new System.Drawing.Size(156, 20);
            this.numberOfItem.TabIndex = 0;
            // 
            // btn_submit
            // 
            this.btn_submit.Location = new System.Drawing.Point(46, 80);
            this.btn_submit.Name = "btn_submit";
            this.btn_submit.Size = new System.Drawing.Size(75, 23);
            this.btn_submit.TabIndex = 1;
            this.btn_submit.Text = "Submit";
            this.btn_submit.UseVisualStyleBackColor = true;
            this.btn_submit.Click += new System.EventHandler(this.btn_submit_Click);
            // 
            // btn_cncl
            // 
            this.btn_cncl.Location = new System.Drawing.Point(127, 80);
            this.btn_cncl.Name = "btn_cncl";
            this.btn_cncl.Size = new System.Drawing.Size(75, 23);
            this.btn_cncl.TabIndex = 2;
            this.btn_cncl.Text = "Cancel";
            this.btn_cncl.UseVisualStyleBackColor = true;
            this.btn_cncl.Click += new System.EventHandler(this.btn_cncl_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(46, 18);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(158, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "Enter Number Of Typed Domain";
            // 
            // AddTypeDomainNew
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(284, 115);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btn_cncl);
            this.Controls.Add(this.btn_submit);
            this.Controls.Add(this.numberOfItem);
            this.Name = "AddTypeDomainNew";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Add Typed Domain";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
