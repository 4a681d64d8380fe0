/*
 * Shows a DataTable in a read-only, full-row-select grid and reports the row the user picks
 * through the public SelectedIndex field. Ok stores the row index of the first selected cell and
 * closes the form; Cancel closes it and leaves SelectedIndex unchanged. Callers read SelectedIndex
 * once the form has closed.
 */
using iFile.iFileCustom.UI.Forms;
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace iFile.iFileCore.Classes
{
    public class DropdownGrid : BaseForm
    {
        private DataGridView dataGridView1;
        private Panel panel2;
        private Panel panel4;
        private Button btnok;
        private Button btnclose;
        /// <summary>
        /// -1 means no row was chosen; it stays -1 after Cancel.
        /// </summary>
        public int SelectedIndex = -1;
        private System.ComponentModel.IContainer components = null;

        public DropdownGrid(DataTable dt)
        {
            InitializeComponent();
            this.dataGridView1.DataSource = dt;
        }
        /// <summary>
        /// To add the selected value to the cel.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnok_Click(object sender, EventArgs e)
        {
            // If nothing is selected, Ok returns at once and the form stays open.
            if (this.dataGridView1.SelectedCells == null || this.dataGridView1.SelectedCells.Count == 0)
                return;
            SelectedIndex = this.dataGridView1.SelectedCells[0].RowIndex;
            this.Close();
        }
        /// <summary>
        /// Cancelling the dropdown without any inputs
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnclose_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this.dataGridView1 = new DataGridView();
            this.panel2 = new Panel();
            this.panel4 = new Panel();
            this.btnok = new Button();
            this.btnclose = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.panel2.SuspendLayout();
            this.panel4.SuspendLayout();
            this.SuspendLayout();
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.AllowUserToOrderColumns = true;
            this.dataGridView1.AllowUserToResizeRows = false;
            this.dataGridView1.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.DisplayedCells;
            this.dataGridView1.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllHeaders;
            this.dataGridView1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Dock = DockStyle.Fill;
            this.dataGridView1.Location = new System.Drawing.Point(0, 0);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.ReadOnly = true;
            this.dataGridView1.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView1.Size = new System.Drawing.Size(775, 161);
            this.dataGridView1.TabIndex = 4;
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.White;
            this.panel2.Controls.Add(this.panel4);
            this.panel2.Dock = DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(0, 161);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(775, 45);
            this.panel2.TabIndex = 13;
            // 
            // panel4
            // 
            this.panel4.BackColor = System.Drawing.Color.White;
            this.panel4.Controls.Add(this.btnok);
            this.panel4.Controls.Add(this.btnclose);
            this.panel4.Dock = DockStyle.Right;
            this.panel4.Location = new System.Drawing.Point(599, 0);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(176, 45);
            this.panel4.TabIndex = 13;
            // 
            // btnok
            // 
            this.btnok.BackColor = System.Drawing.Color.FromArgb(191, 161, 47);
            this.btnok.Font = new Font("Verdana", 9f, System.Drawing.FontStyle.Bold);
            this.btnok.ForeColor = System.Drawing.Color.White;
            this.btnok.Location = new System.Drawing.Point(3, 5);
            this.btnok.Name = "btnok";
            this.btnok.Size = new System.Drawing.Size(85, 34);
            this.btnok.TabIndex = 9;
            this.btnok.Text = "Ok";
            this.btnok.UseVisualStyleBackColor = false;
            this.btnok.Click += new EventHandler(btnok_Click);
            // 
            // btnclose
            // 
            this.btnclose.BackColor = System.Drawing.Color.FromArgb(191, 161, 47);
            this.btnclose.Font = new Font("Verdana", 9f, System.Drawing.FontStyle.Bold);
            this.btnclose.ForeColor = System.Drawing.Color.White;
            this.btnclose.Location = new System.Drawing.Point(88, 5);
            this.btnclose.Name = "btnclose";
            this.btnclose.Size = new System.Drawing.Size(85, 34);
            this.btnclose.TabIndex = 8;
            this.btnclose.Text = "Cancel";
            this.btnclose.UseVisualStyleBackColor = false;
            this.btnclose.Click += new EventHandler(btnclose_Click);
            // 
            // DropdownGrid
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(775, 206);
            this.ControlBox = false;
            this.Controls.Add(this.dataGridView1);
            this.Controls.Add(this.panel2);
            this.Name = "DropdownGrid";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "DropdownGrid";
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
