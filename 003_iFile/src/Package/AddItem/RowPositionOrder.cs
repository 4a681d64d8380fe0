/*
 * A position dialog that reads each list entry's text before " - ". When isRow is set that text
 * becomes the int RowNo, otherwise it becomes ColName as is. Callers read the field after the
 * dialog closes, and it keeps -1 or "" only when the list was empty.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace iFile.Package.AddItem
{
    /// <summary>
    /// Asks where a new line item goes among the rows (or columns) of its level. Each entry is
    /// "position - label", for example "12 - Revenue" or "F - Revenue"; the picked entry gives
    /// RowNo for rows and ColName for columns. The last entry is picked unless the user chooses
    /// another.
    /// </summary>
    public class RowPositionOrder : Form
    {
        private Label lblElement;

        private ListBox lbxPositions;

        private Button btnOk;

        private bool isRow;

        public int RowNo = -1;

        public string ColName = "";

        public RowPositionOrder(List<string> positions, string label, bool isRow)
        {
            this.InitializeComponent();
            this.isRow = isRow;
            this.lblElement.Text = "Insert '" + label + "' at " + (isRow ? "row" : "column");
            foreach (string pos in positions)
                this.lbxPositions.Items.Add(pos);
            if (this.lbxPositions.Items.Count > 0)
            {
                this.lbxPositions.SelectedIndex = this.lbxPositions.Items.Count - 1;
                SetPosition();
            }
        }

        private void SetPosition()
        {
            string pos = this.lbxPositions.SelectedItem.ToString();
            // For "12 - Revenue" this keeps "12". An entry without " - " makes IndexOf return -1
            // and Substring throw, and a non-numeric prefix for a row makes Convert.ToInt32 throw.
            pos = pos.Substring(0, pos.IndexOf(" - "));
            if (isRow)
                this.RowNo = Convert.ToInt32(pos);
            else
                this.ColName = pos;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // With no selection, OK keeps the position set earlier, which is the last entry's
            // unless the user has changed it. ControlBox is off, so the title bar has no close
            // box.
            if (this.lbxPositions.SelectedIndex > -1)
                SetPosition();
            this.Close();
        }

        private void InitializeComponent()
        {
            this.lblElement = new Label();
            this.lbxPositions = new ListBox();
            this.btnOk = new Button();
            base.SuspendLayout();
            this.lblElement.AutoSize = true;
            this.lblElement.Location = new System.Drawing.Point(12, 12);
            this.lblElement.Name = "lblElement";
            this.lblElement.TabIndex = 0;
            this.lbxPositions.FormattingEnabled = true;
            this.lbxPositions.Location = new System.Drawing.Point(15, 34);
            this.lbxPositions.Name = "lbxPositions";
            this.lbxPositions.Size = new System.Drawing.Size(357, 186);
            this.lbxPositions.TabIndex = 1;
            this.lbxPositions.DoubleClick += new EventHandler(this.btnOk_Click);
            this.btnOk.Location = new System.Drawing.Point(297, 230);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 2;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            base.AcceptButton = this.btnOk;
            base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new System.Drawing.Size(384, 265);
            base.ControlBox = false;
            base.Controls.Add(this.lblElement);
            base.Controls.Add(this.lbxPositions);
            base.Controls.Add(this.btnOk);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.Name = "RowPositionOrder";
            base.StartPosition = FormStartPosition.CenterScreen;
            base.Text = "Position";
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
