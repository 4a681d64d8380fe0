using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using iFile.Classes;

namespace ZenvaNia.Package
{
    /// <summary>
    /// Drop-down list for a cell: enumeration values, YES/NO, or master-data codes. The picked
    /// value is written to the cell; when the dialog picks a currency for a table
    /// (isCurrency), it is handed back in CommonData.CurrencyName instead.
    /// </summary>
    public class AddEnumerationValue : Form
    {
        private ListBox lbxValues;

        private Button btnOk;

        private Button btnCancel;

        private string column;
        private int row;
        private bool isCurrency;

        public AddEnumerationValue(string col, int row, LayoutDetails lytDet, bool isdomain, string elHref, string domainCode, List<string> values, bool isCurrency, bool isMasterData)
        {
            this.InitializeComponent();
            this.column = col;
            this.row = row;
            this.isCurrency = isCurrency;
            foreach (string value in values)
                this.lbxValues.Items.Add(value);
            this.Text = isCurrency ? "Select Currency" : "Select Value";
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            if (this.lbxValues.SelectedIndex < 0) return;
            string value = this.lbxValues.SelectedItem.ToString();
            if (this.isCurrency)
            {
                CommonData.CurrencyName = value;
            }
            else
            {
                Worksheet ws = CommonData._WORKBOOK.ActiveSheet as Worksheet;
                ws.get_Range(this.column + this.row, Type.Missing).Value2 = value;
            }
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void InitializeComponent()
        {
            this.lbxValues = new ListBox();
            this.btnOk = new Button();
            this.btnCancel = new Button();
            base.SuspendLayout();
            this.lbxValues.FormattingEnabled = true;
            this.lbxValues.Location = new System.Drawing.Point(12, 12);
            this.lbxValues.Name = "lbxValues";
            this.lbxValues.Size = new System.Drawing.Size(300, 212);
            this.lbxValues.TabIndex = 0;
            this.lbxValues.DoubleClick += new EventHandler(this.btnOk_Click);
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
            base.Controls.Add(this.lbxValues);
            base.Controls.Add(this.btnOk);
            base.Controls.Add(this.btnCancel);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "AddEnumerationValue";
            base.StartPosition = FormStartPosition.CenterScreen;
            base.ResumeLayout(false);
        }
    }
}
