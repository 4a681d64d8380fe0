/*
 * Find-and-replace dialog tied to one editor window. Each handler reads the editor's text control
 * when clicked and ignores an empty search string. Find Next and Replace search forward from the
 * end of the current selection through FindNext. Replace All starts at the document's beginning
 * and counts what it changes. Any replacement sets the shared FrmHtmlEditor.IsDocumentChanged
 * flag.
 */
using System;
using System.Windows.Forms;

namespace iFile.iFileCustom.UI.Forms
{
    /// <summary>
    /// Replaces text in the editor's document: Replace changes the selected match (when the
    /// selection is one) and selects the next, Replace All changes every match and counts them.
    /// </summary>
    public class FrmReplace : BaseForm
    {
        private Label lblFind;
        private TextBox txtFind;
        private Label lblReplace;
        private TextBox txtReplace;
        private Button btnFindNext;
        private Button btnReplace;
        private Button btnReplaceAll;
        private Button btnClose;

        private FrmHtmlEditor editor;

        public FrmReplace(FrmHtmlEditor htmlEditor)
        {
            editor = htmlEditor;
            InitializeComponent();
            IntializeValuesCommon();
        }

        private bool FindNext()
        {
            TXTextControl.TextControl textControl = editor.EditorControl;
            // Searching from the end of the selection skips a match that is already selected: with
            // selection start 10 and length 3, the search begins at 13.
            int start = textControl.Selection.Start + textControl.Selection.Length;
            return textControl.Find(txtFind.Text, start, TXTextControl.FindOptions.NoMessageBox) >= 0;
        }

        private void btnFindNext_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(txtFind.Text))
            {
                return;
            }
            if (!FindNext())
            {
                MessageBox.Show(this, "'" + txtFind.Text + "' was not found.", this.Text);
            }
        }

        private void btnReplace_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(txtFind.Text))
            {
                return;
            }
            TXTextControl.TextControl textControl = editor.EditorControl;
            // Only a selection exactly equal to the search text (case-sensitive) is replaced, so a
            // first click with nothing matching selected just finds the next match.
            if (textControl.Selection.Text == txtFind.Text)
            {
                textControl.Selection.Text = txtReplace.Text;
                FrmHtmlEditor.IsDocumentChanged = true;
            }
            if (!FindNext())
            {
                MessageBox.Show(this, "'" + txtFind.Text + "' was not found.", this.Text);
            }
        }

        private void btnReplaceAll_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(txtFind.Text))
            {
                return;
            }
            TXTextControl.TextControl textControl = editor.EditorControl;
            int count = 0;
            int position = textControl.Find(txtFind.Text, 0, TXTextControl.FindOptions.NoMessageBox);
            while (position >= 0)
            {
                textControl.Selection.Text = txtReplace.Text;
                count++;
                // The next search starts after the inserted text, so a replacement containing the
                // search text is not matched again: replacing "a" with "ab" found at 0 resumes at
                // 2.
                position = textControl.Find(txtFind.Text, position + txtReplace.Text.Length, TXTextControl.FindOptions.NoMessageBox);
            }
            // The document is flagged changed only when something was replaced, but the count is
            // reported either way, including 0.
            if (count > 0)
            {
                FrmHtmlEditor.IsDocumentChanged = true;
            }
            MessageBox.Show(this, count + " occurrence(s) replaced.", this.Text);
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void InitializeComponent()
        {
            this.lblFind = new System.Windows.Forms.Label();
            this.txtFind = new System.Windows.Forms.TextBox();
            this.lblReplace = new System.Windows.Forms.Label();
            this.txtReplace = new System.Windows.Forms.TextBox();
            this.btnFindNext = new System.Windows.Forms.Button();
            this.btnReplace = new System.Windows.Forms.Button();
            this.btnReplaceAll = new System.Windows.Forms.Button();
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
            this.txtFind.Location = new System.Drawing.Point(95, 12);
            this.txtFind.Name = "txtFind";
            this.txtFind.Size = new System.Drawing.Size(200, 20);
            // 
            // lblReplace
            // 
            this.lblReplace.AutoSize = true;
            this.lblReplace.Location = new System.Drawing.Point(12, 46);
            this.lblReplace.Name = "lblReplace";
            this.lblReplace.Text = "Replace with:";
            // 
            // txtReplace
            // 
            this.txtReplace.Location = new System.Drawing.Point(95, 42);
            this.txtReplace.Name = "txtReplace";
            this.txtReplace.Size = new System.Drawing.Size(200, 20);
            // 
            // btnFindNext
            // 
            this.btnFindNext.Location = new System.Drawing.Point(305, 10);
            this.btnFindNext.Name = "btnFindNext";
            this.btnFindNext.Size = new System.Drawing.Size(85, 25);
            this.btnFindNext.Text = "Find Next";
            this.btnFindNext.Click += new System.EventHandler(this.btnFindNext_Click);
            // 
            // btnReplace
            // 
            this.btnReplace.Location = new System.Drawing.Point(305, 40);
            this.btnReplace.Name = "btnReplace";
            this.btnReplace.Size = new System.Drawing.Size(85, 25);
            this.btnReplace.Text = "Replace";
            this.btnReplace.Click += new System.EventHandler(this.btnReplace_Click);
            // 
            // btnReplaceAll
            // 
            this.btnReplaceAll.Location = new System.Drawing.Point(305, 70);
            this.btnReplaceAll.Name = "btnReplaceAll";
            this.btnReplaceAll.Size = new System.Drawing.Size(85, 25);
            this.btnReplaceAll.Text = "Replace All";
            this.btnReplaceAll.Click += new System.EventHandler(this.btnReplaceAll_Click);
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(305, 100);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(85, 25);
            this.btnClose.Text = "Close";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // FrmReplace
            // 
            this.AcceptButton = this.btnFindNext;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(402, 136);
            this.Controls.Add(this.lblFind);
            this.Controls.Add(this.txtFind);
            this.Controls.Add(this.lblReplace);
            this.Controls.Add(this.txtReplace);
            this.Controls.Add(this.btnFindNext);
            this.Controls.Add(this.btnReplace);
            this.Controls.Add(this.btnReplaceAll);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmReplace";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Replace";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
