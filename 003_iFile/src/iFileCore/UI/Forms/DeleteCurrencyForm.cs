/*
 * A dialog that lists the currency blocks of a sheet and deletes the ones the user ticks. Each
 * block takes two rows or two columns. The constructor collects each block's name, keyed by its
 * first row or column number, and binds the list to a grid with a checkbox per currency. The
 * layout depends on sheet and report name: SectionB with AR3 is row-wise, while SectionB with AR2
 * and SectionC with AR1 or AR3 are column-wise. The Delete handler gathers the ticked keys and
 * refuses to delete none or all. After confirmation it unlocks the sheet, removes each block,
 * recomputes totals and locks the sheet again.
 */
using iFile.iFileCore.Classes;
using iFile.iFileCustom.UI.Forms;
using iFile.iFileCustom.Utility;
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using DataTable = System.Data.DataTable;
using Worksheet = Microsoft.Office.Interop.Excel.Worksheet;

namespace iFile.iFileCore.UI.Forms
{
    public class DeleteCurrencyForm : BaseForm
    {
        private Worksheet _ws;
        private LayoutDetails _lytDet;
        private string _rptName = "";
        private DataTable _dt = null;
        /// <summary>
        /// Maps the sheet row (row-wise) or column number (column-wise) of each currency block to
        /// the name read from its header cell.
        /// </summary>
        private Dictionary<int, string> _lstCurrency;
        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.Button btn_DeleteCurrency;
        private System.Windows.Forms.Button btn_Cancel;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Reached only through the public constructor's chain, so the grid exists before
        /// IntilizedCurrencyTable binds data to it.
        /// </summary>
        private DeleteCurrencyForm()
        {
            InitializeComponent();
            IntializeValuesCommon();
        }

        public DeleteCurrencyForm(ref Worksheet ws, ref LayoutDetails lytDet) : this()
        {
            _ws = ws;
            _lytDet = lytDet;
            _rptName = FilingInformationElementData.GetValue(FilingInfoConstant.ReportNameElement);
            _lstCurrency = new Dictionary<int, string>();
            IntilizedCurrencyTable();
        }

        /// <summary>
        /// Any sheet and report pairing not matched here leaves the list empty, and the grid shows
        /// no rows.
        /// </summary>
        private void getListOfCurrency()
        {
            if (_ws.Name == "SectionB")
            {
                if (_rptName == "AR3")
                    getListOfCurrencyRowWise();
                else if (_rptName == "AR2")
                    getListOfCurrencyColumnWise();
            }
            else if (_ws.Name == "SectionC")
            {
                if (_rptName == "AR1" || _rptName == "AR3")
                    getListOfCurrencyColumnWise();
            }
        }

        private void getListOfCurrencyRowWise()
        {
            // Steps two rows at a time from StartRow to EndRow, because each currency occupies a
            // pair of rows. The key is the first row of the pair, and deleteCurrencyRowWise
            // removes that row together with the next.
            int sr = _lytDet.TablePlaceholder.StartRow; ;
            while (sr <= _lytDet.TablePlaceholder.EndRow)
            {
                string cct = Convert.ToString(_ws.Range[(_lytDet.TablePlaceholder.StartCol.Asc() - 1).Chr() + sr].Value2);
                _lstCurrency.Add(sr, cct);
                sr = sr + 2;
            }
        }

        private void getListOfCurrencyColumnWise()
        {
            // The scan starts one column past the actual end column, and each block spans two
            // columns. The name comes from four rows above StartRow. The first block is added
            // before any check, so at least one entry is always recorded.
            int sc = (_lytDet.GetActualEndCol()).Asc() + 1;
            while (true)
            {
                string cct = Convert.ToString(_ws.Range[(sc).Chr() + (_lytDet.StartRow - 4)].Value2);

                _lstCurrency.Add(sc, cct);

                sc = sc + 2;

                // The loop stops when the cell on StartRow in the next block's first column is
                // empty.
                string cc = Convert.ToString(_ws.Range[(sc).Chr() + _lytDet.StartRow].Value);
                if (string.IsNullOrEmpty(cc))
                    break;
            }
        }

        private void IntilizedCurrencyTable()
        {
            getListOfCurrency();
            _dt = new DataTable();
            // IsDeleteing is the tick box, ColRowNo the hidden sheet key and CurrencyName the
            // read-only label.
            _dt.Columns.Add("IsDeleteing", typeof(bool));
            _dt.Columns.Add("ColRowNo", typeof(int));
            _dt.Columns.Add("CurrencyName", typeof(string));

            foreach (var value in _lstCurrency)
            {
                _dt.Rows.Add(false, value.Key, value.Value);
            }

            // With no blank new row, the grid's row count equals the currency count, which the
            // delete handler compares against.
            dataGridView1.AllowUserToAddRows = false;
            dataGridView1.DataSource = _dt;

            dataGridView1.Columns["ColRowNo"].Visible = false;
            dataGridView1.Columns["CurrencyName"].ReadOnly = true;

            for (int index = 0; index < dataGridView1.Columns.Count; index++)
            {
                dataGridView1.Columns[index].Width = 300;
                dataGridView1.Columns[index].SortMode = DataGridViewColumnSortMode.NotSortable;
                dataGridView1.Columns[index].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

            }
            dataGridView1.Focus();
            // Grid data errors go to a handler that does nothing, so the grid shows no default
            // error dialog.
            this.dataGridView1.DataError += new DataGridViewDataErrorEventHandler(this.dgDimDom_DataError);

        }

        private void dgDimDom_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {

        }

        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void btn_DeleteCurrency_Click(object sender, EventArgs e)
        {
            try
            {
                CommonData._WORKBOOK.Application.ScreenUpdating = false;

                List<int> colNos = new List<int>();
                // Walking the rows backwards makes colNos run from the highest key to the lowest,
                // so later blocks are removed before earlier ones shift them. For example, with
                // keys 8 and 12 ticked, 12–13 go first; deleting 8–9 first would move the block at
                // 12 to 10.
                for (int dRow = dataGridView1.Rows.Count - 1; dRow >= 0; dRow--)
                {
                    DataGridViewRow row = (DataGridViewRow)dataGridView1.Rows[dRow];
                    bool IsDeleteing = Convert.ToBoolean(row.Cells["IsDeleteing"].Value.ToString());
                    if (IsDeleteing)
                    {
                        int colNo = Convert.ToInt32(row.Cells["ColRowNo"].Value.ToString());
                        colNos.Add(colNo);
                    }
                }

                // Deleting every currency is refused.
                if (colNos.Count == dataGridView1.Rows.Count)
                {
                    MessageBox.Show(LngLbl.Get(MessageResource.AddDelCurr_Msg1, CommonData._ToolLanguage));
                    return;
                }
                else if (colNos.Count == 0)
                {
                    MessageBox.Show(LngLbl.Get(MessageResource.AddDelCurr_Msg6, CommonData._ToolLanguage));
                    return;
                }
                else if (MsgBox.Show(LngLbl.Get(MessageResource.AddDelCurr_Msg7, CommonData._ToolLanguage), MessageBoxIcon.Question) == DialogResult.No)
                    return;

                // The sheet is unlocked only after the user confirms.
                Startup.UnlockAllSheets(_ws.Name);

                foreach (int colNo in colNos)
                {
                    if (_ws.Name == "SectionC" && (_rptName == "AR1" || _rptName == "AR3"))
                        deleteCurrencyColumnWise(colNo);
                    else if (_ws.Name == "SectionB")
                    {
                        if (_rptName == "AR3")
                            deleteCurrencyRowWise(colNo);
                        else if (_rptName == "AR2")
                            deleteCurrencyColumnWise(colNo);
                    }
                }
                // Totals are recomputed once, after all blocks are gone.
                CommonData.Totalcurrencycolumnwise(_ws, _lytDet);
                MessageBox.Show(LngLbl.Get(MessageResource.AddDelCurr_Msg8, CommonData._ToolLanguage));
                this.Close();
            }
            catch (Exception ex)
            {
                ApplicationLog.WriteLog(ex);
                // The exception is shown, not rethrown. The finally block restores screen updating
                // and relocks the sheet, and the form then closes.
                MessageBox.Show(ex.ToString());
            }
            finally
            {
                CommonData._WORKBOOK.Application.ScreenUpdating = true;
                Startup.LockAllSheets(_ws.Name);
            }
            this.Close();
        }

        private void deleteCurrencyRowWise(int rowNo)
        {
            // Removes the whole two-row block that starts at rowNo.
            _ws.Range["D" + rowNo, "D" + (rowNo + 1)].EntireRow.Delete();
        }
        private void deleteCurrencyColumnWise(int colNo)
        {
            // Removes the two entire columns colNo and colNo+1; row 1 serves only to form the
            // range address.
            _ws.Range[colNo.Chr() + 1, (colNo + 1).Chr() + 1].EntireColumn.Delete();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.btn_DeleteCurrency = new System.Windows.Forms.Button();
            this.btn_Cancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // dataGridView1
            // 
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Location = new System.Drawing.Point(12, 37);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.Size = new System.Drawing.Size(339, 171);
            this.dataGridView1.TabIndex = 0;
            // 
            // btn_DeleteCurrency
            // 
            this.btn_DeleteCurrency.Location = new System.Drawing.Point(191, 219);
            this.btn_DeleteCurrency.Name = "btn_DeleteCurrency";
            this.btn_DeleteCurrency.Size = new System.Drawing.Size(75, 23);
            this.btn_DeleteCurrency.TabIndex = 1;
            this.btn_DeleteCurrency.Text = "Delete";
            this.btn_DeleteCurrency.UseVisualStyleBackColor = true;
            this.btn_DeleteCurrency.Click += new System.EventHandler(this.btn_DeleteCurrency_Click);
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.Location = new System.Drawing.Point(287, 219);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(75, 23);
            this.btn_Cancel.TabIndex = 2;
            this.btn_Cancel.Text = "Cancel";
            this.btn_Cancel.UseVisualStyleBackColor = true;
            this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
            // 
            // DeleteCurrencyForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(374, 255);
            this.Controls.Add(this.btn_Cancel);
            this.Controls.Add(this.btn_DeleteCurrency);
            this.Controls.Add(this.dataGridView1);
            this.Name = "DeleteCurrencyForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "DeleteCurrencyForm";
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
