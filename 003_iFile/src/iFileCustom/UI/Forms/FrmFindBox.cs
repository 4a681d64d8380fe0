/*
 * Searches the editor's text control from the end of its current selection and leaves a match
 * selected, so the next click continues past it.
 */
using System;
using System.Windows.Forms;

namespace iFile.iFileCustom.UI.Forms
{
    /// <summary>
    /// Finds text in the editor's document: each Find Next selects the next match after the
    /// current selection, and says so when there is none.
    /// </summary>
    public class FrmFindBox : BaseForm
    {
        private Label lblFind;
        private TextBox txtFind;
        private Button btnFindNext;
        private Button btnClose;

        private FrmHtmlEditor editor;

        public FrmFindBox(FrmHtmlEditor htmlEditor)
        {
            editor = htmlEditor;
            InitializeComponent();
            IntializeValuesCommon();
        }

        private void btnFindNext_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(txtFind.Text))
            {
                return;
            }
            TXTextControl.TextControl textControl = editor.EditorControl;
            // Starting at the selection end skips the match just found: a selection starting at 40
            // with length 5 makes the search begin at 45.
            int start = textControl.Selection.Start + textControl.Selection.Length;
            // NoMessageBox keeps the control silent, so this form shows its own message when the
            // result is negative.
            if (textControl.Find(txtFind.Text, start, TXTextControl.FindOptions.NoMessageBox) < 0)
            {
                MessageBox.Show(this, "'" + txtFind.Text + "' was not found.", this.Text);
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void InitializeComponent()
        {
            this.lblFind = new System.Windows.Forms.Label();
            this.txtFind = new System.Windows.Forms.TextBox();
            this.btnFindNext = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblFind
            // 
            this.lblFind.AutoSize = true;
            this.lblFind.Location = new System.Drawing.Point(12, 16);
            this.lblFind.Name = "lblFind";
            this.lblFind.Text = "Find what:";
            // 
            // txtFind
            // 
            this.txtFind.Location = new System.Drawing.Point(90, 12);
            this.txtFind.Name = "txtFind";
            this.txtFind.Size = new System.Drawing.Size(200, 20);
            // 
            // btnFindNext
            // 
            this.btnFindNext.Location = new System.Drawing.Point(300, 10);
            this.btnFindNext.Name = "btnFindNext";
            this.btnFindNext.Size = new System.Drawing.Size(80, 25);
            this.btnFindNext.Text = "Find Next";
            this.btnFindNext.Click += new System.EventHandler(this.btnFindNext_Click);
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(300, 40);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(80, 25);
            this.btnClose.Text = "Close";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // FrmFindBox
            // 
            this.AcceptButton = this.btnFindNext;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(392, 76);
            this.Controls.Add(this.lblFind);
            this.Controls.Add(this.txtFind);
            this.Controls.Add(this.btnFindNext);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmFindBox";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Find";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
