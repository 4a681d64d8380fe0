using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using ZenvaNia.Classes;

namespace ZenvaNia.Package
{
    /// <summary>
    /// Lists the rows of the parent layout (serial number and parent value) for a typed-value cell
    /// of a child layout; the picked row's data is copied into the cell's row through
    /// CopyPasteData.SetParentChildData.
    /// </summary>
    public class LargeExposureRowDataInfo : Form
    {
        private ListBox lbxRows;

        private Button btnOk;

        private Button btnCancel;

        private Worksheet ws;
        private int row;
        private string layoutName;
        private List<ParentChildRelations> parentRows;

        public LargeExposureRowDataInfo(ref Worksheet ws, int row, string col, List<ParentChildRelations> parentRows, string layoutName)
        {
            this.InitializeComponent();
            this.ws = ws;
            this.row = row;
            this.layoutName = layoutName;
            this.parentRows = parentRows;
            this.Text = "Select parent row for " + col + row;
            foreach (ParentChildRelations rel in parentRows)
                this.lbxRows.Items.Add(rel.ElementSrNo + " - " + rel.ParentColValue);
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            if (this.lbxRows.SelectedIndex < 0) return;
            CopyPasteData.SetParentChildData(parentRows[this.lbxRows.SelectedIndex], row, layoutName, ref ws);
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void InitializeComponent()
        {
            this.lbxRows = new ListBox();
            this.btnOk = new Button();
            this.btnCancel = new Button();
            base.SuspendLayout();
            this.lbxRows.FormattingEnabled = true;
            this.lbxRows.Location = new System.Drawing.Point(12, 12);
            this.lbxRows.Name = "lbxRows";
            this.lbxRows.Size = new System.Drawing.Size(400, 212);
            this.lbxRows.TabIndex = 0;
            this.lbxRows.DoubleClick += new EventHandler(this.btnOk_Click);
            this.btnOk.Location = new System.Drawing.Point(256, 232);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 1;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            this.btnCancel.Location = new System.Drawing.Point(337, 232);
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
            base.ClientSize = new System.Drawing.Size(424, 267);
            base.Controls.Add(this.lbxRows);
            base.Controls.Add(this.btnOk);
            base.Controls.Add(this.btnCancel);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "LargeExposureRowDataInfo";
            base.StartPosition = FormStartPosition.CenterScreen;
            base.ResumeLayout(false);
        }
    }
}
