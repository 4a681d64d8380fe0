/*
 * A dialog that writes a chosen scale label into the "#SCL#" placeholder for the scope named by
 * the mode string, or clears it. The constructor captures the active worksheet, the active column
 * converted with Chr, the active row and the layout containing that cell. It also fills the list
 * with scale labels and the read-only box with the global scale. On Load the dialog closes itself
 * when no layout holds the cell or the cell lies outside the table. OK and Clear each confirm
 * first and then call SetPlaceholderValue with the captured worksheet and mode.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using iFile.Classes;
using iFile.Project;

namespace iFile.ProjectCreator
{
    /// <summary>
    /// Sets the scale ("#SCL#" placeholder) for the entire row, the entire column or the current
    /// cell of the active cell, the counterpart of SetUnit for scales. The active sheet, cell and
    /// layout are captured when the dialog is built.
    /// </summary>
    public class SetScale : Form
    {
        private Label lblScale;

        private TextBox txtGlblScale;

        private ListBox lbxScales;

        private Button btnOk;

        private Button btnClear;

        private Button btnCancel;

        private string openMode;
        private string actCol;
        private int actRow;
        private Worksheet currWs;
        private LayoutDetails lytDetails;

        public SetScale(string mode)
        {
            this.openMode = mode;
            this.InitializeComponent();
            this.currWs = CommonData._WORKBOOK.ActiveSheet as Worksheet;
            this.actCol = CommonData._WORKBOOK.Application.ActiveCell.Column.Chr();
            this.actRow = CommonData._WORKBOOK.Application.ActiveCell.Row;
            LayoutEditorBL lytBl = new LayoutEditorBL();
            List<LayoutDetails> lytList = lytBl.GetLayoutDetailsFromSheet(this.currWs.Name, true);
            // The result is null when no layout covers the active cell. That case is handled in
            // SetScale_Load, not here.
            this.lytDetails = lytBl.GetLayoutForCell(actCol, actRow, ref lytList);
            this.lblScale.Text = "Scale for " + this.openMode;
            this.lbxScales.DataSource = ScaleDetails.GetScales().Select(p => p.ScaleLabel).ToList();
            string glblScale = GetPlaceholderValue.GlobalScale();
            // A null global scale means none is set, so the box shows a notice instead of a value.
            this.txtGlblScale.Text = glblScale != null ? glblScale : "Global Scale Not Set";
        }

        private void SetScale_Load(object sender, EventArgs e)
        {
            // Both checks close the form as soon as it loads, so OK and Clear are only reached for
            // a cell inside a layout's table.
            if (this.lytDetails == null)
            {
                MessageBox.Show("Please Select a Valid Layout");
                this.Close();
            }
            else if (GetPlaceholderValue.IsPlaceholderInsideTable(actCol, actRow, ref lytDetails) == false)
            {
                MessageBox.Show("Active cell should be inside the table.");
                this.Close();
            }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            DialogResult res = MessageBox.Show("Set Scale as '" + lbxScales.Text + "' for " + openMode + " on " + actCol + actRow + " cell?", "Confirm Add Scale", MessageBoxButtons.OKCancel);
            if (res == System.Windows.Forms.DialogResult.OK)
            {
                // The selected list label is written as the placeholder value. The cell shown in
                // the prompt is the one captured when the dialog was built.
                SetPlaceHolderValue.SetPlaceholderValue(ref currWs, openMode, "#SCL#", lbxScales.Text);
                this.Close();
            }
        }

        private void btnClear_Click(object sender, EventArgs e)
        {
            DialogResult res = MessageBox.Show("Are you sure you want to clear the set Scale?", "Confirm Delete", MessageBoxButtons.OKCancel);
            if (res == System.Windows.Forms.DialogResult.OK)
            {
                // Writing an empty value clears the scale. Unlike OK, the dialog stays open
                // afterwards.
                SetPlaceHolderValue.SetPlaceholderValue(ref currWs, openMode, "#SCL#", "");
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void InitializeComponent()
        {
            this.lblScale = new Label();
            this.txtGlblScale = new TextBox();
            this.lbxScales = new ListBox();
            this.btnOk = new Button();
            this.btnClear = new Button();
            this.btnCancel = new Button();
            base.SuspendLayout();
            this.lblScale.AutoSize = true;
            this.lblScale.Location = new System.Drawing.Point(12, 12);
            this.lblScale.Name = "lblScale";
            this.lblScale.TabIndex = 0;
            this.txtGlblScale.Location = new System.Drawing.Point(15, 32);
            this.txtGlblScale.Name = "txtGlblScale";
            this.txtGlblScale.ReadOnly = true;
            this.txtGlblScale.Size = new System.Drawing.Size(257, 20);
            this.txtGlblScale.TabIndex = 1;
            this.lbxScales.FormattingEnabled = true;
            this.lbxScales.Location = new System.Drawing.Point(15, 60);
            this.lbxScales.Name = "lbxScales";
            this.lbxScales.Size = new System.Drawing.Size(257, 160);
            this.lbxScales.TabIndex = 2;
            this.btnOk.Location = new System.Drawing.Point(35, 230);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 3;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            this.btnClear.Location = new System.Drawing.Point(116, 230);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(75, 23);
            this.btnClear.TabIndex = 4;
            this.btnClear.Text = "Clear";
            this.btnClear.UseVisualStyleBackColor = true;
            this.btnClear.Click += new EventHandler(this.btnClear_Click);
            this.btnCancel.Location = new System.Drawing.Point(197, 230);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            base.CancelButton = this.btnCancel;
            base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new System.Drawing.Size(284, 265);
            base.Controls.Add(this.lblScale);
            base.Controls.Add(this.txtGlblScale);
            base.Controls.Add(this.lbxScales);
            base.Controls.Add(this.btnOk);
            base.Controls.Add(this.btnClear);
            base.Controls.Add(this.btnCancel);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "SetScale";
            base.StartPosition = FormStartPosition.CenterScreen;
            base.Text = "Set Scale";
            base.Load += new EventHandler(this.SetScale_Load);
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
