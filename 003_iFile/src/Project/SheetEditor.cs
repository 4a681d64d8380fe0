/*
 * Shows one editable grid row per sheet returned by SheetEditorBL and writes the edits back on
 * Save. Rows are added in list order, and Save pairs row i with sheets[i]. It then copies the
 * row's extended link, mandatory option and active flag into that SheetDetails and has it write
 * itself into the worksheet of the same name in the shared workbook.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using iFile.Classes;

namespace iFile.Project
{
    /// <summary>
    /// Lists the iFile sheets of the workbook with their sheet information (extended link,
    /// mandatory option, status) for editing; Save writes each sheet's information back to its
    /// cell A1.
    /// </summary>
    public class SheetEditor : Form
    {
        private DataGridView dgvSheets;

        private Button btnSave;

        private Button btnClose;

        private List<SheetDetails> sheets;

        public SheetEditor()
        {
            this.InitializeComponent();
            sheets = new SheetEditorBL().GetWorksheets(false, false, false);
            foreach (SheetDetails sht in sheets)
                this.dgvSheets.Rows.Add(sht.SheetName, sht.ExtendedLink, sht.MandatoryOption, sht.IsActive);
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // The user cannot add or delete grid rows, so the row count matches sheets.Count.
            for (int i = 0; i < sheets.Count; i++)
            {
                DataGridViewRow row = this.dgvSheets.Rows[i];
                sheets[i].ExtendedLink = Convert.ToString(row.Cells[1].Value);
                sheets[i].MandatoryOption = Convert.ToString(row.Cells[2].Value);
                // An unset cell gives false here, and an empty string for the text columns above.
                sheets[i].IsActive = Convert.ToBoolean(row.Cells[3].Value);
                // The sheet is found by name. The name column is read-only, so the name still
                // matches the workbook.
                Worksheet ws = CommonData._WORKBOOK.Sheets[sheets[i].SheetName] as Worksheet;
                sheets[i].WriteSheetInformation(ref ws);
            }
            this.Close();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void InitializeComponent()
        {
            this.dgvSheets = new DataGridView();
            this.btnSave = new Button();
            this.btnClose = new Button();
            ((System.ComponentModel.ISupportInitialize)this.dgvSheets).BeginInit();
            base.SuspendLayout();
            this.dgvSheets.AllowUserToAddRows = false;
            this.dgvSheets.AllowUserToDeleteRows = false;
            this.dgvSheets.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.dgvSheets.Columns.Add(new DataGridViewTextBoxColumn() { Name = "SheetName", HeaderText = "Sheet", ReadOnly = true });
            this.dgvSheets.Columns.Add(new DataGridViewTextBoxColumn() { Name = "ExtendedLink", HeaderText = "Extended link", Width = 300 });
            DataGridViewComboBoxColumn mandatoryCol = new DataGridViewComboBoxColumn() { Name = "MandatoryOption", HeaderText = "Mandatory", Width = 180 };
            mandatoryCol.Items.Add(SheetMandatoryOptions.NotMandatory);
            mandatoryCol.Items.Add(SheetMandatoryOptions.AtleastOneValueInAnyLayout);
            this.dgvSheets.Columns.Add(mandatoryCol);
            this.dgvSheets.Columns.Add(new DataGridViewCheckBoxColumn() { Name = "IsActive", HeaderText = "Active" });
            this.dgvSheets.Location = new System.Drawing.Point(12, 12);
            this.dgvSheets.Name = "dgvSheets";
            this.dgvSheets.Size = new System.Drawing.Size(700, 300);
            this.dgvSheets.TabIndex = 0;
            this.btnSave.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnSave.Location = new System.Drawing.Point(556, 322);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 23);
            this.btnSave.TabIndex = 1;
            this.btnSave.Text = "Save";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new EventHandler(this.btnSave_Click);
            this.btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnClose.Location = new System.Drawing.Point(637, 322);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 2;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new System.Drawing.Size(724, 357);
            base.Controls.Add(this.dgvSheets);
            base.Controls.Add(this.btnSave);
            base.Controls.Add(this.btnClose);
            base.Name = "SheetEditor";
            base.StartPosition = FormStartPosition.CenterScreen;
            base.Text = "Sheet Editor";
            ((System.ComponentModel.ISupportInitialize)this.dgvSheets).EndInit();
            base.ResumeLayout(false);
        }
    }
}
