/*
 * Limits the page box to the editor's page count when opened, and on Go To moves the input
 * position to the start of the chosen page and closes.
 */
using System;
using System.Windows.Forms;

namespace iFile.iFileCustom.UI.Forms
{
    /// <summary>
    /// Moves the editor's input position to the start of the page number typed in.
    /// </summary>
    public class FrmGoToPage : BaseForm
    {
        private Label lblPage;
        private NumericUpDown nudPage;
        private Button btnGo;
        private Button btnClose;

        private FrmHtmlEditor editor;

        public FrmGoToPage(FrmHtmlEditor htmlEditor)
        {
            editor = htmlEditor;
            InitializeComponent();
            IntializeValuesCommon();
            // Math.Max keeps the maximum at least 1, the box's minimum, even when the control
            // reports no pages.
            nudPage.Maximum = Math.Max(1, editor.EditorControl.GetPages().Count);
            lblPage.Text = "Page number (1 - " + nudPage.Maximum + "):";
        }

        private void btnGo_Click(object sender, EventArgs e)
        {
            TXTextControl.TextControl textControl = editor.EditorControl;
            // The box's range keeps this between 1 and the page count read when the form opened.
            int page = Convert.ToInt32(nudPage.Value);
            textControl.InputPosition = new TXTextControl.InputPosition(textControl.GetPages()[page].Start);
            Close();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void InitializeComponent()
        {
            this.lblPage = new System.Windows.Forms.Label();
            this.nudPage = new System.Windows.Forms.NumericUpDown();
            this.btnGo = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.nudPage)).BeginInit();
            this.SuspendLayout();
            // 
            // lblPage
            // 
            this.lblPage.AutoSize = true;
            this.lblPage.Location = new System.Drawing.Point(12, 16);
            this.lblPage.Name = "lblPage";
            // 
            // nudPage
            // 
            this.nudPage.Location = new System.Drawing.Point(170, 12);
            this.nudPage.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nudPage.Name = "nudPage";
            this.nudPage.Size = new System.Drawing.Size(70, 20);
            this.nudPage.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // btnGo
            // 
            this.btnGo.Location = new System.Drawing.Point(84, 46);
            this.btnGo.Name = "btnGo";
            this.btnGo.Size = new System.Drawing.Size(75, 25);
            this.btnGo.Text = "Go To";
            this.btnGo.Click += new System.EventHandler(this.btnGo_Click);
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(165, 46);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 25);
            this.btnClose.Text = "Close";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // FrmGoToPage
            // 
            this.AcceptButton = this.btnGo;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(254, 84);
            this.Controls.Add(this.lblPage);
            this.Controls.Add(this.nudPage);
            this.Controls.Add(this.btnGo);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmGoToPage";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Go To Page";
            ((System.ComponentModel.ISupportInitialize)(this.nudPage)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
