/*
 * Shows a checkbox list of allowed values for one worksheet cell and writes the checked values
 * back into that cell as one comma-joined string. On open, values already in the cell are split on
 * the same separator and the matching items are pre-checked. Select unlocks the sheet, writes the
 * cell at column plus row, closes the form and relocks the sheet. Reset unchecks every item after
 * a confirmation prompt. Checked items are highlighted light blue, and Escape closes the form from
 * the form, the list or the Select button.
 */
using iFile.iFileCore.Classes;
using iFile.iFileCustom.UI.Forms;
using iFile.iFileCustom.Utility;
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace iFile.iFileCore.UI.Forms
{
    public class AddMultipleDropdownValue : BaseForm
    {
        private System.Windows.Forms.Button btnsubmit;
        private System.Windows.Forms.Button btnReset;
        /// <summary>
        /// The initializer reads Excel's active sheet before the constructor body runs, and the
        /// constructor then replaces it with the sheet passed in.
        /// </summary>
        private Worksheet actWs = ((_Application)CommonData._WORKBOOK.Application).ActiveSheet as Worksheet;
        private string ActCol = string.Empty;
        private int ActRow = 0;
        private string val = string.Empty;
        private ListView MulSelListView;
        /// <summary>
        /// The same separator is used to split the existing cell value and to join the output.
        /// </summary>
        private char sepRator = ',';
        private ColumnHeader columnHeader1;
        private bool disableItmCheckEvent = false;

        private System.ComponentModel.IContainer components = null;

        public AddMultipleDropdownValue(string Col, int Row, string val, ref Worksheet ws, List<string> dataSource)
        {
            actWs = ws;
            ActCol = Col;
            ActRow = Row;
            // The controls must exist before PopulateSelectedItemInListView adds items to the list
            // view.
            InitializeComponent();
            IntializeValuesCommon();

            PopulateSelectedItemInListView(val, dataSource);
        }

        /// <summary>
        /// Matching is exact and case-sensitive, with no trimming. A cell value "A, B" yields " B",
        /// which does not match an item "B". An item that appears twice in dataSource is added and
        /// checked twice.
        /// </summary>
        private void PopulateSelectedItemInListView(string val, List<string> dataSource)
        {
            List<string> selectedVal = new List<string>();
            if (!string.IsNullOrEmpty(val))
            {
                selectedVal = val.Split(sepRator).ToList<string>();
            }

            foreach (string lvlItem in dataSource)
            {
                MulSelListView.Items.Add(lvlItem);

                // Gets the item just added so its check state and colour can be set.
                ListViewItem li = MulSelListView.Items[MulSelListView.Items.Count - 1];

                if (selectedVal.Contains(lvlItem))
                {
                    li.Checked = true;
                    li.BackColor = System.Drawing.Color.LightBlue;
                }
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Unchecking each item raises ItemChecked, which resets its colour to white.
        /// </summary>
        private void btnReset_Click(object sender, EventArgs e)
        {
            if (MsgBox.Show(LngLbl.Get("Do you want to reset the selection!", CommonData._ToolLanguage), MessageBoxIcon.Question) == DialogResult.Yes)
            {
                foreach (ListViewItem li in MulSelListView.Items)
                {
                    li.Checked = false;
                }
            }
        }

        /// <summary>
        /// Builds ",A,B" and then strips the leading separator to get "A,B". If nothing is checked,
        /// an empty string is written and the cell is cleared.
        /// </summary>
        private void btnsubmit_Click(object sender, EventArgs e)
        {
            string assignedVal = string.Empty;

            foreach (ListViewItem li in MulSelListView.Items)
            {
                if (li.Checked)
                {
                    assignedVal += sepRator + li.Text;
                }
            }
            assignedVal = assignedVal.TrimStart(sepRator);

            Startup.UnlockAllSheets(actWs.Name);

            // The address is the column letters followed by the row, for example "C" and 7 give
            // "C7".
            actWs.Range[ActCol + ActRow].Value2 = assignedVal;
            // Close does not end this method, so the sheet is still relocked afterwards.
            Close();
            //after populate data lock the sheet back
            Startup.LockAllSheets(actWs.Name);
        }

        /// <summary>
        /// re-arrange background color of list items when checked/unchecked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MulSelListView_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            // Lets the colour update be skipped while this flag is set.
            if (disableItmCheckEvent) { return; }
            if (e.Item.Checked)
            {
                e.Item.BackColor = System.Drawing.Color.LightBlue;
            }
            else
            {
                e.Item.BackColor = System.Drawing.Color.White;
            }
        }

        /// <summary>
        /// The same Escape-to-close handling is attached separately to the form, the list view and
        /// the Select button.
        /// </summary>
        private void AddMultipleDropdownValue_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                Close();
            }
        }

        private void AddMulSelActivity_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                Close();
            }
        }

        private void btnSubmit_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                Close();
            }
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container only on an explicit Dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnsubmit = new System.Windows.Forms.Button();
            this.btnReset = new System.Windows.Forms.Button();
            this.MulSelListView = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // btnsubmit
            // 
            this.btnsubmit.Location = new System.Drawing.Point(18, 315);
            this.btnsubmit.Name = "btnsubmit";
            this.btnsubmit.Size = new System.Drawing.Size(140, 51);
            this.btnsubmit.TabIndex = 0;
            this.btnsubmit.Text = "Select";
            this.btnsubmit.UseVisualStyleBackColor = true;
            this.btnsubmit.Click += new System.EventHandler(this.btnsubmit_Click);
            this.btnsubmit.KeyUp += new KeyEventHandler(btnSubmit_KeyUp);
            // 
            // btnReset
            // 
            this.btnReset.Location = new System.Drawing.Point(210, 315);
            this.btnReset.Name = "btnReset";
            this.btnReset.Size = new System.Drawing.Size(140, 51);
            this.btnReset.TabIndex = 2;
            this.btnReset.Text = "Reset";
            this.btnReset.UseVisualStyleBackColor = true;
            this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
            // 
            // MulSelListView
            // 
            this.MulSelListView.CheckBoxes = true;
            this.MulSelListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
            this.MulSelListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.MulSelListView.Location = new System.Drawing.Point(18, 17);
            this.MulSelListView.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.MulSelListView.Name = "MulSelListView";
            this.MulSelListView.Size = new System.Drawing.Size(330, 272);
            this.MulSelListView.TabIndex = 3;
            this.MulSelListView.UseCompatibleStateImageBehavior = false;
            this.MulSelListView.View = System.Windows.Forms.View.Details;
            this.MulSelListView.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.MulSelListView_ItemChecked);
            this.MulSelListView.KeyUp += new System.Windows.Forms.KeyEventHandler(this.AddMulSelActivity_KeyUp);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "col";
            this.columnHeader1.Width = 400;
            // 
            // AddMultipleDropdownValue
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(366, 383);
            this.Controls.Add(this.MulSelListView);
            this.Controls.Add(this.btnReset);
            this.Controls.Add(this.btnsubmit);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "AddMultipleDropdownValue";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Please select ";
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.AddMultipleDropdownValue_KeyUp);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
