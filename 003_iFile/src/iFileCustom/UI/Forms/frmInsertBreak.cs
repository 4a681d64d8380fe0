/*
 * Adds a section break to the text control in tx when OK is clicked, beginning at a new page
 * (preselected) or a new line, and flags the editor document as changed; Cancel adds nothing.
 */
using System;
using System.Windows.Forms;
using TXTextControl;

namespace iFile.iFileCustom.UI.Forms
{
    /// <summary>
    /// Inserts a section break at the input position of the editor given in tx: the new section
    /// begins on a new page or on a new line, as chosen.
    /// </summary>
    public class frmInsertBreak : BaseForm
    {
        /// <summary>
        /// Must be set before OK is pressed, as the click handler uses it without a check.
        /// </summary>
        public TextControl tx;
        private RadioButton rbNewPage;
        private RadioButton rbNewLine;
        private Button btnOK;
        private Button btnCancel;

        public frmInsertBreak()
        {
            InitializeComponent();
            IntializeValuesCommon();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            tx.Sections.Add(rbNewPage.Checked ? SectionBreakKind.BeginAtNewPage : SectionBreakKind.BeginAtNewLine);
            FrmHtmlEditor.IsDocumentChanged = true;
            DialogResult = DialogResult.OK;
            Close();
        }

        private void InitializeComponent()
        {
            this.rbNewPage = new System.Windows.Forms.RadioButton();
            this.rbNewLine = new System.Windows.Forms.RadioButton();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // rbNewPage
            // 
            this.rbNewPage.Checked = true;
            this.rbNewPage.Location = new System.Drawing.Point(12, 12);
            this.rbNewPage.Name = "rbNewPage";
            this.rbNewPage.Size = new System.Drawing.Size(220, 20);
            this.rbNewPage.Text = "Section break - new page";
            // 
            // rbNewLine
            // 
            this.rbNewLine.Location = new System.Drawing.Point(12, 36);
            this.rbNewLine.Name = "rbNewLine";
            this.rbNewLine.Size = new System.Drawing.Size(220, 20);
            this.rbNewLine.Text = "Section break - continuous";
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(76, 66);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(157, 66);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.Text = "Cancel";
            // 
            // frmInsertBreak
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(244, 100);
            this.Controls.Add(this.rbNewPage);
            this.Controls.Add(this.rbNewLine);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmInsertBreak";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Insert Break";
            this.ResumeLayout(false);
        }
    }
}
