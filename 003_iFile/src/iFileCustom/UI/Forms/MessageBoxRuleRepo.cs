/*
 * Merge returns Yes, Replace returns No and Cancel returns Cancel through the buttons'
 * DialogResult, so callers read Yes as merge and No as replace; Enter merges, Escape cancels.
 */
using System.Windows.Forms;

namespace iFile.iFileCustom.UI.Forms
{
    /// <summary>
    /// Asked when an imported rule file holds a company that the rule repository already has:
    /// Yes merges the imported rules with the existing ones, No replaces them, Cancel stops the
    /// import.
    /// </summary>
    public class MessageBoxRuleRepo : BaseForm
    {
        private Label lblMessage;
        private Button btnMerge;
        private Button btnReplace;
        private Button btnCancel;

        public MessageBoxRuleRepo()
        {
            InitializeComponent();
            IntializeValuesCommon();
        }

        private void InitializeComponent()
        {
            this.lblMessage = new System.Windows.Forms.Label();
            this.btnMerge = new System.Windows.Forms.Button();
            this.btnReplace = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblMessage
            // 
            this.lblMessage.Location = new System.Drawing.Point(12, 12);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(306, 48);
            this.lblMessage.Text = "The rule repository already holds rules for a company in this file. Merge the imported rules with the existing ones, or replace them?";
            // 
            // btnMerge
            // 
            this.btnMerge.DialogResult = System.Windows.Forms.DialogResult.Yes;
            this.btnMerge.Location = new System.Drawing.Point(81, 70);
            this.btnMerge.Name = "btnMerge";
            this.btnMerge.Size = new System.Drawing.Size(75, 25);
            this.btnMerge.Text = "Merge";
            // 
            // btnReplace
            // 
            this.btnReplace.DialogResult = System.Windows.Forms.DialogResult.No;
            this.btnReplace.Location = new System.Drawing.Point(162, 70);
            this.btnReplace.Name = "btnReplace";
            this.btnReplace.Size = new System.Drawing.Size(75, 25);
            this.btnReplace.Text = "Replace";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(243, 70);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 25);
            this.btnCancel.Text = "Cancel";
            // 
            // MessageBoxRuleRepo
            // 
            this.AcceptButton = this.btnMerge;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(330, 107);
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.btnMerge);
            this.Controls.Add(this.btnReplace);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MessageBoxRuleRepo";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Import Rule Repository";
            this.ResumeLayout(false);
        }
    }
}
