/*
 * Builds one grid row per sheet: first the given minimum sheets, ticked, then the rows passed in,
 * each numbered by its position. It binds that list to a grid with a tick box and a read-only
 * name. OK turns the ticked rows back into sheet entries. Cancel closes through the button's
 * DialogResult and leaves OutputList untouched.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using iFile.iFileCore.Classes;

namespace iFile.iFileCore.UI.Forms
{
    /// <summary>
    /// Asks, when an instance is edited, which sheets are to be shown in full view: the minimum
    /// tagging sheets that need it (ticked) and the full view sheets of the workbook (not ticked).
    /// OutputList holds the ticked sheets after OK; Cancel keeps the list that was given.
    /// </summary>
    public class InstanceFullViewSheet : iFile.iFileCustom.UI.Forms.BaseForm
    {
        private DataGridView dgFullView;
        private DataGridViewCheckBoxColumn clmCheck;
        private DataGridViewTextBoxColumn clmSheetName;
        private Button btnOK;
        private Button btnCancel;
        /// <summary>
        /// This is the grid's data source; ticking a box in the grid changes the Check flag of
        /// these objects in place.
        /// </summary>
        private List<GridCheck> rows = new List<GridCheck>();

        public List<TableXmlSheet> OutputList { get; private set; }

        public InstanceFullViewSheet(List<TableXmlSheet> minSheetsToFull, List<GridCheck> gridChecks)
        {
            InitializeComponent();
            IntializeValuesCommon();
            // OutputList is set before any choice, so Cancel returns the given list, which may be
            // null.
            OutputList = minSheetsToFull;
            if (minSheetsToFull != null)
            {
                foreach (TableXmlSheet sheet in minSheetsToFull)
                {
                    // The sheet's title is shown when it has one, else its name.
                    rows.Add(new GridCheck() { id = rows.Count, shtx = sheet, SheetName = sheet.SheetTitle ?? sheet.SheetName, Check = true });
                }
            }
            foreach (GridCheck grid in gridChecks)
            {
                // Ids carry on after the minimum sheets. With two minimum sheets, the rows passed
                // in get ids 2, 3 and so on. The objects passed in are themselves changed.
                grid.id = rows.Count;
                rows.Add(grid);
            }
            dgFullView.DataSource = rows;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Commits a tick still being edited in the current cell, so the last click is counted.
            dgFullView.EndEdit();
            List<TableXmlSheet> output = new List<TableXmlSheet>();
            foreach (GridCheck grid in rows)
            {
                if (grid.Check)
                {
                    // A sheet of the workbook has no taxonomy sheet entry yet; it is named by its title.
                    output.Add(grid.shtx ?? new TableXmlSheet() { SheetName = grid.SheetName });
                }
            }
            // When nothing is ticked, OutputList is an empty list, not null.
            OutputList = output;
            DialogResult = DialogResult.OK;
            Close();
        }

        private void InitializeComponent()
        {
            this.dgFullView = new System.Windows.Forms.DataGridView();
            this.clmCheck = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.clmSheetName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dgFullView)).BeginInit();
            this.SuspendLayout();
            // 
            // dgFullView
            // 
            this.dgFullView.AllowUserToAddRows = false;
            this.dgFullView.AllowUserToDeleteRows = false;
            this.dgFullView.AutoGenerateColumns = false;
            this.dgFullView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { this.clmCheck, this.clmSheetName });
            this.dgFullView.Location = new System.Drawing.Point(12, 12);
            this.dgFullView.Name = "dgFullView";
            this.dgFullView.RowHeadersVisible = false;
            this.dgFullView.Size = new System.Drawing.Size(460, 280);
            // 
            // clmCheck
            // 
            this.clmCheck.DataPropertyName = "Check";
            this.clmCheck.HeaderText = "Full View";
            this.clmCheck.Name = "clmCheck";
            this.clmCheck.Width = 70;
            // 
            // clmSheetName
            // 
            this.clmSheetName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.clmSheetName.DataPropertyName = "SheetName";
            this.clmSheetName.HeaderText = "Sheet";
            this.clmSheetName.Name = "clmSheetName";
            this.clmSheetName.ReadOnly = true;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(316, 300);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(397, 300);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.Text = "Cancel";
            // 
            // InstanceFullViewSheet
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(484, 335);
            this.Controls.Add(this.dgFullView);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "InstanceFullViewSheet";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Full View Sheets";
            ((System.ComponentModel.ISupportInitialize)(this.dgFullView)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
