/*
 * Asks the user how many currency blocks to add to the worksheet passed in, then adds them to that
 * sheet. The button handler checks the input against a pattern, then int parsing, then the
 * configured maximum. It then unlocks the sheet and picks a column-wise or row-wise add in
 * CurrencyHelper, based on the sheet name and the filing's report name. After a column-wise add it
 * recomputes the totals. Screen updating is turned off during the work, and the sheet is always
 * relocked and screen updating restored in the finally block. The private constructor builds the
 * controls, and the public one chains to it before storing the sheet and the layout.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using Microsoft.Office.Interop.Excel;
using System.Configuration;

using iFile.iFileCore.Classes;
using iFile.iFileCustom.Utility;
using iFile.iFileCustom.UI.Forms;

using core = iFile.iFileCore.Classes;

namespace iFile.iFileCore.UI.Forms
{
    public class AddCurrencyForm : BaseForm
    {
        private Worksheet _ws;
        private LayoutDetails _lyt;

        private System.Windows.Forms.TextBox numberOfCurrency_text;
        private System.Windows.Forms.Button btn_addCurrency;
        private System.Windows.Forms.Button btn_cancel;
        private System.Windows.Forms.Label label1;
        private System.ComponentModel.IContainer components = null;

        private AddCurrencyForm()
        {
            InitializeComponent();
            IntializeValuesCommon();
        }

        /// <summary>
        /// Chaining to this() creates the controls before the fields are set. The ref parameters
        /// are only read and copied into fields, never reassigned.
        /// </summary>
        public AddCurrencyForm(ref Worksheet ws, ref LayoutDetails lyt) : this()
        {
            _ws = ws;
            _lyt = lyt;
        }

        private void dgDimDom_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
        }

        private void btn_addCurrency_Click(object sender, EventArgs e)
        {
            // Only a column-wise add sets this to true, so only that path triggers the totals
            // recalculation after the add.
            bool redraw = false;
            try
            {
                CommonData._WORKBOOK.Application.ScreenUpdating = false;

                int numberOfCurrency;

                // Accepts only a positive integer with no leading zero, sign or spaces: "12"
                // passes, while "012", "-3" and " 5" fail.
                string pattern = @"^[1-9]\d*$";

                if (Regex.IsMatch(numberOfCurrency_text.Text.ToString(), pattern))
                {
                    // Parsing is still needed because the pattern accepts digit strings longer
                    // than int can hold. For example, "99999999999" fails here and shows Msg5.
                    if (int.TryParse(numberOfCurrency_text.Text.ToString(), out numberOfCurrency))
                    {
                        // The limit is read from app settings on every click. If the key is
                        // missing, the exception is caught, logged and shown below. Example: with
                        // a limit of 10, an input of 12 shows Msg3 filled with 10.
                        int maxCurrencyLimit = Convert.ToInt32(ConfigurationManager.AppSettings["MaxCurrencyLimit"].ToString());
                        if (numberOfCurrency > maxCurrencyLimit)
                        {
                            MessageBox.Show(string.Format(LngLbl.Get(MessageResource.AddDelCurr_Msg3, CommonData._ToolLanguage), maxCurrencyLimit));
                            // Returning early still runs the finally block, but it skips Close, so
                            // the form stays open and the user can correct the number.
                            return;
                        }
                        else if (numberOfCurrency <= 0)
                        {
                            MessageBox.Show(LngLbl.Get(MessageResource.AddDelCurr_Msg5, CommonData._ToolLanguage));
                        }
                        else
                        {
                            // The sheet is unlocked so the add can edit protected cells. The
                            // finally block locks it again.
                            Startup.UnlockAllSheets(_ws.Name);
                            redraw = false;
                            string reportName = FilingInformationElementData.GetValue(FilingInfoConstant.ReportNameElement);
                            // Dispatch rules: SectionC with AR1 or AR3 adds column-wise, SectionB
                            // with AR3 adds row-wise, and SectionB with AR2 adds column-wise. Any
                            // other combination changes nothing, but the form still closes.
                            if ((_ws.Name == "SectionC") && (reportName == "AR1" || reportName == "AR3"))
                            {
                                AddCurrencyColumnWise(numberOfCurrency);
                                redraw = true;
                            }
                            else if (_ws.Name == "SectionB")
                            {
                                if (reportName == "AR3")
                                {
                                    AddCurrencyRowWise(numberOfCurrency);
                                    redraw = false;
                                }
                                else if (reportName == "AR2")
                                {
                                    AddCurrencyColumnWise(numberOfCurrency);
                                    redraw = true;
                                }
                            }
                            if (redraw)
                            {
                                CommonData.Totalcurrencycolumnwise(_ws, _lyt);
                            }
                        }
                    }
                    else
                    {
                        MessageBox.Show(LngLbl.Get(MessageResource.AddDelCurr_Msg5, CommonData._ToolLanguage));
                        return;
                    }
                }
                else
                {
                    MessageBox.Show(LngLbl.Get(MessageResource.AddDelCurr_Msg5, CommonData._ToolLanguage));
                    return;
                }
            }
            catch (Exception ex)
            {
                // The full exception text is shown to the user. The finally block still relocks
                // the sheet, and the form then closes.
                ApplicationLog.WriteLog(ex);
                MessageBox.Show(ex.ToString());
            }
            finally
            {
                core.Startup.LockAllSheets(_ws.Name);
                CommonData._WORKBOOK.Application.ScreenUpdating = true;
            }
            // Reached after an add attempt or a caught exception, but never after a validation
            // failure, because those paths return first.
            Close();
        }

        /// <summary>
        /// Each call builds a new CurrencyHelper over the form's layout and sheet, and shows the
        /// message string that the helper returns.
        /// </summary>
        private void AddCurrencyColumnWise(int value)
        {
            CurrencyHelper c = new CurrencyHelper(_lyt, _ws);
            string result = c.AddCurrencyColumnWise(value);
            showResultMessage(result);
        }

        private void AddCurrencyRowWise(int value)
        {
            CurrencyHelper c = new CurrencyHelper(_lyt, _ws);
            string result = c.AddCurrencyRowWise(value);
            showResultMessage(result);
        }

        /// <summary>
        /// Pastes the ten-row, two-column template block C16:D25 from MainSheet into columns colNo
        /// and colNo+1. Starting at rowNo 5, it fills rows 5 to 14, then widens both columns to 25.
        /// </summary>
        private void AddSingleCurrencyColumnWise(int colNo, int rowNo)
        {
            try
            {
                // Row fill example: with TablePlaceholder.StartRow 10 and EndRow 16, totalrow is
                // 15, so the loop below pastes the single row C25:D25 into rows 11 through 15.
                int totalrow = _lyt.EndRow - 1;

                Worksheet wsTemp = CommonData._WORKBOOK.Sheets["MainSheet"] as Worksheet;

                Range rngTempCopy = wsTemp.Range["C16:D25"];

                Range rngPaste = _ws.Range[core.ExtensionMethods.Chr(colNo) + rowNo.ToString(), core.ExtensionMethods.Chr(colNo + 1) + Convert.ToInt32(rowNo + 9).ToString()];

                rngTempCopy.Copy();
                rngPaste.PasteSpecial(XlPasteType.xlPasteAll, XlPasteSpecialOperation.xlPasteSpecialOperationNone, false, false);
                _ws.Range[core.ExtensionMethods.Chr(colNo) + "1"].EntireColumn.ColumnWidth = 25;
                _ws.Range[core.ExtensionMethods.Chr(colNo + 1) + "1"].EntireColumn.ColumnWidth = 25;
                int IterationCount_2 = 0;
                int CheckrowCount_2 = _lyt.TablePlaceholder.StartRow;
                if (CheckrowCount_2 < totalrow)
                {
                    IterationCount_2 = totalrow - CheckrowCount_2;
                }

                wsTemp = CommonData._WORKBOOK.Sheets["MainSheet"] as Worksheet;
                rngTempCopy = wsTemp.Range["C25:D25"];

                for (int i = 0; i < IterationCount_2; i++)
                {
                    CheckrowCount_2 += 1;
                    Range rngPaste_2 = _ws.Range[core.ExtensionMethods.Chr(colNo) + CheckrowCount_2.ToString(), core.ExtensionMethods.Chr(colNo + 1) + CheckrowCount_2.ToString()];

                    rngTempCopy.Copy();
                    rngPaste_2.PasteSpecial(XlPasteType.xlPasteAll, XlPasteSpecialOperation.xlPasteSpecialOperationNone, false, false);
                }
            }
            catch (Exception ex)
            {
                ApplicationLog.WriteLog(ex);
                throw ex;
            }
        }

        /// <summary>
        /// Inserts a copy of the placeholder's first two rows above rowNo, pushing existing rows
        /// down. It then clears the values in the two rows just below the placeholder's EndRow,
        /// across the placeholder's columns.
        /// </summary>
        private void AddSingleCurrencyRowWise(int colNo, int rowNo)
        {
            try
            {
                Range SourceRange = _ws.Rows[_lyt.TablePlaceholder.StartRow + ":" + (_lyt.TablePlaceholder.StartRow + 1)];

                Range TargetRange = _ws.Rows[rowNo];

                TargetRange.Insert(XlInsertShiftDirection.xlShiftDown, SourceRange.Copy());

                for (int i = core.ExtensionMethods.Asc(_lyt.TablePlaceholder.StartCol) - 1; i <= core.ExtensionMethods.Asc(_lyt.TablePlaceholder.EndCol) - 1; i++)
                {
                    for (int j = (_lyt.TablePlaceholder.EndRow) + 1; j <= (_lyt.TablePlaceholder.EndRow + 2); j++)
                    {
                        Range rng = _ws.Range[core.ExtensionMethods.Chr(i) + j.ToString()];
                        rng.Value2 = null;
                    }
                }
            }
            catch (Exception ex)
            {
                ApplicationLog.WriteLog(ex);
                throw ex;
            }
        }

        private void btn_cancel_Click(object sender, EventArgs e)
        {
            Close();
        }
        /// <summary>
        /// Screen updating is turned back on before the message so the sheet shows the added
        /// currencies while the dialog is open. The finally block in the caller sets it to true
        /// again.
        /// </summary>
        private void showResultMessage(string MessageToDisplay)
        {
            CommonData._WORKBOOK.Application.ScreenUpdating = true;
            MessageBox.Show(MessageToDisplay);
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container only on an explicit Dispose, not when called from
            // the finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region WindowsFormDesign
        private void InitializeComponent()
        {
            this.numberOfCurrency_text = new System.Windows.Forms.TextBox();
            this.btn_addCurrency = new System.Windows.Forms.Button();
            this.btn_cancel = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // numberOfCurrency_text
            // 
            this.numberOfCurrency_text.Location = new System.Drawing.Point(46, 37);
            this.numberOfCurrency_text.Name = "numberOfCurrency_text";
            this.numberOfCurrency_text.Size = new System.Drawing.Size(156, 20);
            this.numberOfCurrency_text.TabIndex = 0;
            // 
            // btn_addCurrency
            // 
            this.btn_addCurrency.Location = new System.Drawing.Point(46, 63);
            this.btn_addCurrency.Name = "btn_addCurrency";
            this.btn_addCurrency.Size = new System.Drawing.Size(75, 23);
            this.btn_addCurrency.TabIndex = 1;
            this.btn_addCurrency.Text = "Submit";
            this.btn_addCurrency.UseVisualStyleBackColor = true;
            this.btn_addCurrency.Click += new System.EventHandler(this.btn_addCurrency_Click);
            // 
            // btn_cancel
            // 
            this.btn_cancel.Location = new System.Drawing.Point(127, 63);
            this.btn_cancel.Name = "btn_cancel";
            this.btn_cancel.Size = new System.Drawing.Size(75, 23);
            this.btn_cancel.TabIndex = 2;
            this.btn_cancel.Text = "Cancel";
            this.btn_cancel.UseVisualStyleBackColor = true;
            this.btn_cancel.Click += new System.EventHandler(this.btn_cancel_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(46, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(131, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "Enter Number Of Currency";
            // 
            // AddCurrencyForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 115);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btn_cancel);
            this.Controls.Add(this.btn_addCurrency);
            this.Controls.Add(this.numberOfCurrency_text);
            this.Name = "AddCurrencyForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Add Currency Form";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
