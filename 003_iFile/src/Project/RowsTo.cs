/*
 * A small dialog that asks for a count from 1 to 1000 and, when table rows or columns are added,
 * which side of the active cell they go on. The three constructor flags choose the title, the
 * label and whether the side choice is shown. The answer is left in the public fields Count and
 * LftAbv, which OK sets. Cancel, Escape and the close box all leave Count at 0.
 */
using System;
using System.Windows.Forms;

namespace iFile.Project
{
    /// <summary>
    /// Asks how many rows or columns to add or delete in a table, or how many placeholders to add.
    /// When adding rows or columns it also asks on which side of the active cell they go. Count
    /// stays 0 when the dialog is cancelled.
    /// </summary>
    public class RowsTo : Form
    {
        private Label lblCount;

        private NumericUpDown nudCount;

        private RadioButton rdbLftAbv;

        private RadioButton rdbRgtBlw;

        private Button btnOk;

        private Button btnCancel;

        /// <summary>
        /// Number of rows, columns or placeholders asked for; 0 when cancelled.
        /// </summary>
        public int Count = 0;

        /// <summary>
        /// True when the new rows or columns go above or to the left of the active cell.
        /// </summary>
        public bool LftAbv = false;

        public RowsTo(bool isRow, bool isAdd, bool isPlaceholder)
        {
            this.InitializeComponent();
            // The placeholder flag overrides the others. For example, isRow true, isAdd false and
            // isPlaceholder true gives the title "Add Placeholders", because the placeholder case
            // always adds.
            string items = isPlaceholder ? "Placeholders" : (isRow ? "Rows" : "Columns");
            this.Text = (isPlaceholder || isAdd ? "Add " : "Delete ") + items;
            this.lblCount.Text = "Number of " + items.ToLower();
            // The side is asked only when table rows or columns are added.
            this.rdbLftAbv.Visible = isAdd && !isPlaceholder;
            this.rdbRgtBlw.Visible = isAdd && !isPlaceholder;
            // The radio texts are set even when the buttons are hidden. For columns they read Left
            // and Right.
            this.rdbLftAbv.Text = isRow ? "Above" : "Left";
            this.rdbRgtBlw.Text = isRow ? "Below" : "Right";
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // nudCount runs from 1 to 1000, so a confirmed Count is never 0. That keeps 0 free to
            // mean cancelled.
            this.Count = Convert.ToInt32(this.nudCount.Value);
            // This is read even when the radios are hidden. Because rdbLftAbv starts checked,
            // deletes and placeholders always report LftAbv as true.
            this.LftAbv = this.rdbLftAbv.Checked;
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Count = 0;
            this.Close();
        }

        private void InitializeComponent()
        {
            this.lblCount = new Label();
            this.nudCount = new NumericUpDown();
            this.rdbLftAbv = new RadioButton();
            this.rdbRgtBlw = new RadioButton();
            this.btnOk = new Button();
            this.btnCancel = new Button();
            ((System.ComponentModel.ISupportInitialize)this.nudCount).BeginInit();
            base.SuspendLayout();
            this.lblCount.AutoSize = true;
            this.lblCount.Location = new System.Drawing.Point(12, 16);
            this.lblCount.Name = "lblCount";
            this.lblCount.TabIndex = 0;
            this.nudCount.Location = new System.Drawing.Point(150, 14);
            this.nudCount.Minimum = new decimal(1);
            this.nudCount.Maximum = new decimal(1000);
            this.nudCount.Name = "nudCount";
            this.nudCount.Size = new System.Drawing.Size(80, 20);
            this.nudCount.TabIndex = 1;
            this.nudCount.Value = new decimal(1);
            this.rdbLftAbv.AutoSize = true;
            this.rdbLftAbv.Checked = true;
            this.rdbLftAbv.Location = new System.Drawing.Point(15, 45);
            this.rdbLftAbv.Name = "rdbLftAbv";
            this.rdbLftAbv.TabIndex = 2;
            this.rdbLftAbv.TabStop = true;
            this.rdbRgtBlw.AutoSize = true;
            this.rdbRgtBlw.Location = new System.Drawing.Point(150, 45);
            this.rdbRgtBlw.Name = "rdbRgtBlw";
            this.rdbRgtBlw.TabIndex = 3;
            this.btnOk.Location = new System.Drawing.Point(74, 78);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 4;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            this.btnCancel.Location = new System.Drawing.Point(155, 78);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            base.AcceptButton = this.btnOk;
            base.CancelButton = this.btnCancel;
            base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new System.Drawing.Size(244, 113);
            base.Controls.Add(this.lblCount);
            base.Controls.Add(this.nudCount);
            base.Controls.Add(this.rdbLftAbv);
            base.Controls.Add(this.rdbRgtBlw);
            base.Controls.Add(this.btnOk);
            base.Controls.Add(this.btnCancel);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "RowsTo";
            base.StartPosition = FormStartPosition.CenterScreen;
            ((System.ComponentModel.ISupportInitialize)this.nudCount).EndInit();
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
