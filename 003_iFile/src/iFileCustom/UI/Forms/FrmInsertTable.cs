/*
 * Keeps the text control it is given, and on Insert adds a table of the chosen size there, marks
 * the document changed and closes.
 */
using System;
using System.Windows.Forms;

namespace iFile.iFileCustom.UI.Forms
{
    /// <summary>
    /// Inserts a table of the chosen number of rows and columns at the editor's input position.
    /// </summary>
    public class FrmInsertTable : BaseForm
    {
        private Label lblRows;
        private NumericUpDown nudRows;
        private Label lblColumns;
        private NumericUpDown nudColumns;
        private Button btnInsert;
        private Button btnClose;

        private TXTextControl.TextControl textControl;

        public FrmInsertTable(TXTextControl.TextControl editorControl)
        {
            textControl = editorControl;
            InitializeComponent();
            IntializeValuesCommon();
        }

        private void btnInsert_Click(object sender, EventArgs e)
        {
            // Both boxes have a minimum of 1 and start at 2, so the smallest table is 1 by 1 and
            // the default is 2 by 2.
            textControl.Tables.Add(Convert.ToInt32(nudRows.Value), Convert.ToInt32(nudColumns.Value));
            FrmHtmlEditor.IsDocumentChanged = true;
            Close();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Enter inserts and Escape closes, through AcceptButton and CancelButton.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblRows = new System.Windows.Forms.Label();
            this.nudRows = new System.Windows.Forms.NumericUpDown();
            this.lblColumns = new System.Windows.Forms.Label();
            this.nudColumns = new System.Windows.Forms.NumericUpDown();
            this.btnInsert = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.nudRows)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudColumns)).BeginInit();
            this.SuspendLayout();
            // 
            // lblRows
            // 
            this.lblRows.AutoSize = true;
            this.lblRows.Location = new System.Drawing.Point(12, 16);
            this.lblRows.Name = "lblRows";
            this.lblRows.Text = "Rows:";
            // 
            // nudRows
            // 
            this.nudRows.Location = new System.Drawing.Point(90, 12);
            this.nudRows.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nudRows.Name = "nudRows";
            this.nudRows.Size = new System.Drawing.Size(70, 20);
            this.nudRows.Value = new decimal(new int[] { 2, 0, 0, 0 });
            // 
            // lblColumns
            // 
            this.lblColumns.AutoSize = true;
            this.lblColumns.Location = new System.Drawing.Point(12, 46);
            this.lblColumns.Name = "lblColumns";
            this.lblColumns.Text = "Columns:";
            // 
            // nudColumns
            // 
            this.nudColumns.Location = new System.Drawing.Point(90, 42);
            this.nudColumns.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nudColumns.Name = "nudColumns";
            this.nudColumns.Size = new System.Drawing.Size(70, 20);
            this.nudColumns.Value = new decimal(new int[] { 2, 0, 0, 0 });
            // 
            // btnInsert
            // 
            this.btnInsert.Location = new System.Drawing.Point(14, 76);
            this.btnInsert.Name = "btnInsert";
            this.btnInsert.Size = new System.Drawing.Size(70, 25);
            this.btnInsert.Text = "Insert";
            this.btnInsert.Click += new System.EventHandler(this.btnInsert_Click);
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(90, 76);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(70, 25);
            this.btnClose.Text = "Close";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // FrmInsertTable
            // 
            this.AcceptButton = this.btnInsert;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(176, 114);
            this.Controls.Add(this.lblRows);
            this.Controls.Add(this.nudRows);
            this.Controls.Add(this.lblColumns);
            this.Controls.Add(this.nudColumns);
            this.Controls.Add(this.btnInsert);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmInsertTable";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Insert Table";
            ((System.ComponentModel.ISupportInitialize)(this.nudRows)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudColumns)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
