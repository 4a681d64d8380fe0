/*
 * Modal question whose buttons carry the DialogResult values Yes, No and Cancel, so ShowDialog
 * returns the one pressed; Enter chooses Yes and Escape chooses Cancel.
 */
using System.Windows.Forms;

namespace iFile.iFileCustom.UI.Forms
{
    /// <summary>
    /// Yes / No / Cancel question shown when text is dropped from the editor on the sheet; the
    /// button pressed is the dialog result (closing the window counts as Cancel).
    /// </summary>
    public class MessageBoxCustom : BaseForm
    {
        private Label lblMessage;
        private Button btnYes;
        private Button btnNo;
        private Button btnCancel;

        public MessageBoxCustom()
        {
            InitializeComponent();
            IntializeValuesCommon();
        }

        private void InitializeComponent()
        {
            this.lblMessage = new System.Windows.Forms.Label();
            this.btnYes = new System.Windows.Forms.Button();
            this.btnNo = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblMessage
            // 
            this.lblMessage.Location = new System.Drawing.Point(12, 12);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(300, 40);
            this.lblMessage.Text = "Do you want to place the dropped text in the selected cells?";
            // 
            // btnYes
            // 
            this.btnYes.DialogResult = System.Windows.Forms.DialogResult.Yes;
            this.btnYes.Location = new System.Drawing.Point(75, 60);
            this.btnYes.Name = "btnYes";
            this.btnYes.Size = new System.Drawing.Size(75, 23);
            this.btnYes.Text = "Yes";
            // 
            // btnNo
            // 
            this.btnNo.DialogResult = System.Windows.Forms.DialogResult.No;
            this.btnNo.Location = new System.Drawing.Point(156, 60);
            this.btnNo.Name = "btnNo";
            this.btnNo.Size = new System.Drawing.Size(75, 23);
            this.btnNo.Text = "No";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(237, 60);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.Text = "Cancel";
            // 
            // MessageBoxCustom
            // 
            this.AcceptButton = this.btnYes;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(324, 95);
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.btnYes);
            this.Controls.Add(this.btnNo);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MessageBoxCustom";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Drag and drop";
            this.ResumeLayout(false);
        }
    }
}
