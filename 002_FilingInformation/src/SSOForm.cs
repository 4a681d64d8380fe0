/*
 * Shows the address read-only and, on Sign in, fetches it once and closes; the caller reads
 * outData after the dialog ends. Enter triggers Sign in and Escape triggers Cancel through
 * AcceptButton and CancelButton.
 */
using System;
using System.Windows.Forms;

namespace FilingInformation
{
    /// <summary>
    /// Sign-in dialog in front of a web-service request. The sign-in service cannot be had, so
    /// this plain stand-in shows the address, and when the user confirms it fetches the address
    /// and hands the answer back in outData. When chkOutData is given, an answer that does not
    /// contain it counts as a failed sign-in and outData stays empty.
    /// </summary>
    public class SSOForm : BaseForm
    {
        /// <summary>
        /// Stays empty after Cancel, a failed fetch or a rejected answer, so an empty value is the
        /// caller's only sign that sign-in did not succeed.
        /// </summary>
        public string outData = string.Empty;
        private string url = string.Empty;
        private string chkOutData = string.Empty;

        public SSOForm(string _url, string _chkOutData)
        {
            url = _url;
            chkOutData = _chkOutData;
            InitializeComponent();
            IntializeValuesCommon();
            // Runs after InitializeComponent, which creates txtUrl.
            txtUrl.Text = url;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            try
            {
                string data = WebServiceMethods.GetData(url);
                // An empty check text keeps any answer; otherwise the match is case-sensitive, so
                // check text "OK" rejects an answer holding only "ok".
                if (string.IsNullOrEmpty(chkOutData) || data.Contains(chkOutData))
                    outData = data;
            }
            catch (Exception ex)
            {
                ApplicationLog.WriteLog(ex);
                Msg_Box.ShowOK(LngLbl.Get(MessageResource.VerChk_06, LauncherScreen.ToolLanguage));
            }
            // Closes on every path, including after the error message.
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private System.ComponentModel.IContainer components = null;
        private Label lblSignIn;
        private TextBox txtUrl;
        private Button btnOk;
        private Button btnCancel;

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
            this.lblSignIn = new System.Windows.Forms.Label();
            this.txtUrl = new System.Windows.Forms.TextBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // lblSignIn
            this.lblSignIn.AutoSize = true;
            this.lblSignIn.Location = new System.Drawing.Point(12, 15);
            this.lblSignIn.Name = "lblSignIn";
            this.lblSignIn.Text = "Sign in to continue to";
            // txtUrl
            this.txtUrl.Location = new System.Drawing.Point(12, 45);
            this.txtUrl.Name = "txtUrl";
            this.txtUrl.ReadOnly = true;
            this.txtUrl.Size = new System.Drawing.Size(456, 22);
            this.txtUrl.TabIndex = 2;
            // btnOk
            this.btnOk.Location = new System.Drawing.Point(236, 85);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(110, 32);
            this.btnOk.TabIndex = 0;
            this.btnOk.Text = "Sign in";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // btnCancel
            this.btnCancel.Location = new System.Drawing.Point(358, 85);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(110, 32);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // SSOForm
            this.AcceptButton = this.btnOk;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(480, 130);
            this.Controls.Add(this.lblSignIn);
            this.Controls.Add(this.txtUrl);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SSOForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
