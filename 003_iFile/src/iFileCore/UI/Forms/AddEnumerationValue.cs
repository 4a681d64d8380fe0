/*
 * A dialog that lists the given values. Choosing one by the Select button, Enter or a double-click
 * writes it as text into the cell named by the column letters and row number. The sheets are
 * unlocked for that write and locked again after the dialog closes. Close or Escape leaves the
 * cell as it was.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using iFile.iFileCore.Classes;
using Microsoft.Office.Interop.Excel;

namespace iFile.iFileCore.UI.Forms
{
    /// <summary>
    /// Picks one value from a dropdown list for the cell at column ActCol, row ActRow, and writes
    /// it into the cell. The list shows selectedValue (or the cell's current value) selected.
    /// Without a sheet, the active sheet is used.
    /// </summary>
    public class AddEnumerationValue : iFile.iFileCustom.UI.Forms.BaseForm
    {
        private ListBox lstValues;
        private Button btnSelect;
        private Button btnClose;

        private string ActCol;
        private int ActRow;
        private Worksheet actWs;

        public AddEnumerationValue(string col, int row, List<string> dataSource, string selectedValue, Worksheet ws)
        {
            ActCol = col;
            ActRow = row;
            actWs = ws ?? CommonData._WORKBOOK.ActiveSheet as Worksheet;
            InitializeComponent();
            IntializeValuesCommon();

            foreach (string item in dataSource)
            {
                lstValues.Items.Add(item);
            }
            // The cell address joins the column letters and the row, so "C" and 12 give "C12". The
            // list item is matched to this value by string equality.
            string current = string.IsNullOrEmpty(selectedValue) ? Convert.ToString(actWs.Range[ActCol + ActRow].Value2) : selectedValue;
            lstValues.SelectedItem = current;
        }

        private void btnSelect_Click(object sender, EventArgs e)
        {
            // With nothing selected, nothing is written and the dialog stays open.
            if (lstValues.SelectedItem == null)
            {
                return;
            }
            // The sheets are unlocked before the write and locked again after it, so the value can
            // go into the cell.
            Startup.UnlockAllSheets(actWs.Name);
            actWs.Range[ActCol + ActRow].Value2 = Convert.ToString(lstValues.SelectedItem);
            Close();
            Startup.LockAllSheets(actWs.Name);
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void InitializeComponent()
        {
            this.lstValues = new System.Windows.Forms.ListBox();
            this.btnSelect = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lstValues
            // 
            this.lstValues.Location = new System.Drawing.Point(12, 12);
            this.lstValues.Name = "lstValues";
            this.lstValues.Size = new System.Drawing.Size(360, 240);
            this.lstValues.DoubleClick += new System.EventHandler(this.btnSelect_Click);
            // 
            // btnSelect
            // 
            this.btnSelect.Location = new System.Drawing.Point(216, 262);
            this.btnSelect.Name = "btnSelect";
            this.btnSelect.Size = new System.Drawing.Size(75, 25);
            this.btnSelect.Text = "Select";
            this.btnSelect.Click += new System.EventHandler(this.btnSelect_Click);
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(297, 262);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 25);
            this.btnClose.Text = "Close";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // AddEnumerationValue
            // 
            this.AcceptButton = this.btnSelect;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(384, 300);
            this.Controls.Add(this.lstValues);
            this.Controls.Add(this.btnSelect);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AddEnumerationValue";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Select Value";
            this.ResumeLayout(false);
        }
    }
}
