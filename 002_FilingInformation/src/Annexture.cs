/*
 * Shows the four annexure choices as rows of a grid with a tick box, and on Submit opens the Excel
 * template for the single ticked row. The constructor fills _lstAnnexure through
 * getListOfAnnexture and getListOfAnnexureRowWise, then builds _dt from it and binds _dt to the
 * grid. btnsubmit_Click reads the ticks back from the grid rows and stores the chosen key in
 * colRowNo, which selects the template path. Once a template starts, the method closes the form
 * and ends the whole process.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace FilingInformation
{
    public class Annexture : BaseForm
    {
        /// <summary>
        /// Maps each annexure key to its display name. The keys become the hidden ColRowNo column,
        /// and btnsubmit_Click uses them to pick a template.
        /// </summary>
        Dictionary<int, string> _lstAnnexure;
        /// <summary>
        /// Written during the scan of ticked rows inside the try block, then read after it to pick
        /// the template, so the value has to outlive that block.
        /// </summary>
        int colRowNo;

        public Annexture()
        {
            InitializeComponent();
            IntializeValuesCommon();
            _lstAnnexure = new Dictionary<int, string>();
            IntilizedIsAnnexureTable();
        }

        private void Cancel_Click(object sender, EventArgs e)
        {

            this.Close();
        }

        /// <summary>
        /// The table bound to the grid: IsAnnexure is the tick box, ColRowNo is hidden, and
        /// AnnexureName is read only.
        /// </summary>
        private DataTable _dt = null;
        private void btnsubmit_Click(object sender, EventArgs e)
        {

            try
            {
                List<int> ll = new List<int>();
                int i = 0;
                // Walks the rows from last to first and records the ColRowNo of each ticked row.
                // IsAnnexure must hold a value, because the code calls ToString on it before
                // Convert.ToBoolean.
                for (i = dataGridView1.Rows.Count - 1; i >= 0; i--)
                {
                    DataGridViewRow dr = dataGridView1.Rows[i];
                    bool isAnnex = Convert.ToBoolean(dr.Cells["IsAnnexure"].Value.ToString());

                    if (isAnnex)
                    {
                        colRowNo = Convert.ToInt32(dr.Cells["ColRowNo"].Value.ToString());
                        ll.Add(colRowNo);
                    }
                }

                // Together the three checks let through only exactly one tick out of several rows.
                // With four rows, ticking 0, 2, 3 or 4 of them shows AnnChk_2 and returns without
                // opening anything.
                if (ll.Count == dataGridView1.Rows.Count)
                {
                    Msg_Box.ShowOK(LngLbl.Get(MessageResource.AnnChk_2, LauncherScreen.ToolLanguage));
                    return;
                }
                else if (ll.Count == 0)
                {
                    Msg_Box.ShowOK(LngLbl.Get(MessageResource.AnnChk_2, LauncherScreen.ToolLanguage));
                    return;
                }
                else if (ll.Count >= 2)
                {
                    Msg_Box.ShowOK(LngLbl.Get(MessageResource.AnnChk_2, LauncherScreen.ToolLanguage));
                    return;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

            // Keys 1 to 4 come from getListOfAnnexureRowWise. A missing template file shows a
            // message, and the form stays open.
            if (colRowNo == 1)
            {
                string inputFile = Constant.BaseDir + "BO_Annexure.xltx";
                if (System.IO.File.Exists(inputFile))
                {
                    System.Diagnostics.Process.Start(inputFile);
                }
                else
                {
                    MessageBox.Show("Template file not found.");
                    return;
                }
            }

            else if (colRowNo == 2)
            {
                string inputFile = Constant.BaseDir + "Senior_Management_Annexure.xltx";
                if (System.IO.File.Exists(inputFile))
                {
                    System.Diagnostics.Process.Start(inputFile);
                }
                else
                {
                    MessageBox.Show("Template file not found.");
                    return;
                }
            }


            else if (colRowNo == 3)
            {
                string inputFile = Constant.BaseDir + "Nominee_Director_Annexure.xltx";
                if (System.IO.File.Exists(inputFile))
                {
                    System.Diagnostics.Process.Start(inputFile);
                }
                else
                {
                    MessageBox.Show("Template file not found.");
                    return;
                }
            }

            else if (colRowNo == 4)
            {
                string inputFile = Constant.BaseDir + "Annexture4.xltx";
                if (System.IO.File.Exists(inputFile))
                {
                    System.Diagnostics.Process.Start(inputFile);
                }
                else
                {
                    MessageBox.Show("Template file not found.");
                    return;
                }
            }
            else
            {
                MessageBox.Show("Template file not found.");
                return;
            }
            // Exit code 0 ends the whole process, not just this form, once the template has been
            // started.
            Close();
            Environment.Exit(0);
        }

        private void getListOfAnnexture()
        {
            getListOfAnnexureRowWise();
        }

        /// <summary>
        /// Fills the dictionary before building the table, and each entry becomes one unticked row.
        /// AllowUserToAddRows is off so that Rows.Count equals the number of annexures, which the
        /// submit check compares against.
        /// </summary>
        private void IntilizedIsAnnexureTable()
        {

            getListOfAnnexture();
            _dt = new DataTable();
            _dt.Columns.Add("IsAnnexure", typeof(System.Boolean));
            _dt.Columns.Add("ColRowNo", typeof(System.Int32));
            _dt.Columns.Add("AnnexureName", typeof(System.String));
            foreach (KeyValuePair<int, string> item in _lstAnnexure)
            {
                _dt.Rows.Add(new object[] { false, item.Key, item.Value });
            }

            dataGridView1.AllowUserToAddRows = false;
            dataGridView1.DataSource = _dt;
            dataGridView1.Columns["ColRowNo"].Visible = false;
            dataGridView1.Columns["AnnexureName"].ReadOnly = true;

            // Every column gets width 300, no sorting and Fill sizing, so the visible columns
            // share the grid width.
            for (var i = 0; i < dataGridView1.Columns.Count; i++)
            {
                dataGridView1.Columns[i].Width = 300;
                dataGridView1.Columns[i].SortMode = DataGridViewColumnSortMode.NotSortable;
                dataGridView1.Columns[i].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            }
            dataGridView1.Focus();
            dataGridView1.DataError += new DataGridViewDataErrorEventHandler(dgDimDom_DataError);
        }


        /// <summary>
        /// Because a handler is attached, the grid raises no default error dialog for these errors.
        /// </summary>
        private void dgDimDom_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            // Suppress data error: occurs when checkboxes change code given on - https://stackoverflow.com/questions/14266511/filter-datagridview-data-on-single-click-checkbox-state-change
        }
        /// <summary>
        /// The while body runs exactly once, as i goes from 1 to 2. Dictionary.Add throws on a
        /// duplicate key, so this may run only once per dictionary.
        /// </summary>
        private void getListOfAnnexureRowWise()
        {

            int i = 1;

            while (i == 1)
            {
                _lstAnnexure.Add(1, "Annexure1");
                _lstAnnexure.Add(2, "Annexure2");
                _lstAnnexure.Add(3, "Annexure3");
                _lstAnnexure.Add(4, "Annexure4");
                i++;
            }
        }

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button btnsubmit;
        private System.Windows.Forms.Button Cancel;
        private System.Windows.Forms.DataGridView dataGridView1;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the Submit and Cancel buttons and the grid, and wires the two click handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnsubmit = new System.Windows.Forms.Button();
            this.Cancel = new System.Windows.Forms.Button();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.SuspendLayout();
            // btnsubmit
            this.btnsubmit.Location = new System.Drawing.Point(348, 300);
            this.btnsubmit.Name = "btnsubmit";
            this.btnsubmit.Size = new System.Drawing.Size(119, 35);
            this.btnsubmit.TabIndex = 1;
            this.btnsubmit.Text = "Submit";
            this.btnsubmit.UseVisualStyleBackColor = true;
            this.btnsubmit.Click += new System.EventHandler(this.btnsubmit_Click);
            // Cancel
            this.Cancel.Location = new System.Drawing.Point(568, 300);
            this.Cancel.Name = "Cancel";
            this.Cancel.Size = new System.Drawing.Size(117, 35);
            this.Cancel.TabIndex = 2;
            this.Cancel.Text = "Cancel";
            this.Cancel.UseVisualStyleBackColor = true;
            this.Cancel.Click += new System.EventHandler(this.Cancel_Click);
            // dataGridView1
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Location = new System.Drawing.Point(311, 62);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.RowTemplate.Height = 28;
            this.dataGridView1.Size = new System.Drawing.Size(414, 192);
            this.dataGridView1.TabIndex = 3;
            // Annexture
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(851, 452);
            this.Controls.Add(this.dataGridView1);
            this.Controls.Add(this.Cancel);
            this.Controls.Add(this.btnsubmit);
            this.Name = "Annexture";
            this.Text = "Annexture";
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
