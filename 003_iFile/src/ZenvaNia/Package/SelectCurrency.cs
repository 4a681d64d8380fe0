using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using iFile.Classes;
using iFile.Package;

namespace ZenvaNia.Package
{
    /// <summary>
    /// "Add Currency": each currency of the currency master list has its own column in the
    /// layout, hidden until the currency is added. The dialog offers the currencies whose column
    /// is hidden and shows the picked one's column.
    /// </summary>
    public class SelectCurrency : Form
    {
        private ListBox lbxCurrencies;

        private Button btnOk;

        private Button btnCancel;

        private Worksheet ws;
        private List<CurrencyLabel> hiddenCurrencies = new List<CurrencyLabel>();

        public SelectCurrency()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Fills the list for the layout at the active cell. False, with a message, when the cell
        /// is in no layout, the master list is missing or every currency is already shown.
        /// </summary>
        public bool frmSelCurrLoad()
        {
            ws = CommonData._WORKBOOK.ActiveSheet as Worksheet;
            string col = CommonData._WORKBOOK.Application.ActiveCell.Column.Chr();
            int row = CommonData._WORKBOOK.Application.ActiveCell.Row;
            LayoutEditorBL lytBl = new LayoutEditorBL();
            List<LayoutDetails> lytList = lytBl.GetLayoutDetailsFromSheet(ws.Name, true);
            LayoutDetails lytDet = lytBl.GetLayoutForCell(col, row, ref lytList);
            if (lytDet == null)
            {
                MessageBox.Show("Please select a valid Layout", "BRADENO iFile");
                return false;
            }
            List<CurrencyLabel> currList = null;
            new AddDeleteRow().GetExistingCurrencyLabelsFromLayout(lytDet, ref ws, ref currList);
            if (currList == null) return false;
            foreach (CurrencyLabel curr in currList)
            {
                if ((bool)ws.get_Range(curr.ColumnName + curr.RowNo, Type.Missing).EntireColumn.Hidden)
                {
                    hiddenCurrencies.Add(curr);
                    this.lbxCurrencies.Items.Add(curr.Label);
                }
            }
            if (hiddenCurrencies.Count == 0)
            {
                MessageBox.Show("All currencies are already added.", "BRADENO iFile");
                return false;
            }
            return true;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            if (this.lbxCurrencies.SelectedIndex < 0) return;
            CurrencyLabel curr = hiddenCurrencies[this.lbxCurrencies.SelectedIndex];
            ws.get_Range(curr.ColumnName + curr.RowNo, Type.Missing).EntireColumn.Hidden = false;
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void InitializeComponent()
        {
            this.lbxCurrencies = new ListBox();
            this.btnOk = new Button();
            this.btnCancel = new Button();
            base.SuspendLayout();
            this.lbxCurrencies.FormattingEnabled = true;
            this.lbxCurrencies.Location = new System.Drawing.Point(12, 12);
            this.lbxCurrencies.Name = "lbxCurrencies";
            this.lbxCurrencies.Size = new System.Drawing.Size(300, 212);
            this.lbxCurrencies.TabIndex = 0;
            this.lbxCurrencies.DoubleClick += new EventHandler(this.btnOk_Click);
            this.btnOk.Location = new System.Drawing.Point(156, 232);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 1;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            this.btnCancel.Location = new System.Drawing.Point(237, 232);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            base.AcceptButton = this.btnOk;
            base.CancelButton = this.btnCancel;
            base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new System.Drawing.Size(324, 267);
            base.Controls.Add(this.lbxCurrencies);
            base.Controls.Add(this.btnOk);
            base.Controls.Add(this.btnCancel);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "SelectCurrency";
            base.StartPosition = FormStartPosition.CenterScreen;
            base.Text = "Add Currency";
            base.ResumeLayout(false);
        }
    }
}
