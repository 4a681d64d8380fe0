/*
 * A fixed dialog with a message, a link and an OK button. The portal address is read from the
 * application settings when the dialog is built and kept in the link's Tag until the link is
 * clicked.
 */
using System;
using System.Configuration;
using System.Diagnostics;
using System.Windows.Forms;

namespace iFile.iFileCore.UI.Forms
{
    /// <summary>
    /// Shown instead of importing an instance whose schema is listed in FsmSchemas.xml: such a
    /// file cannot be imported into this template. The link opens the portal (PortalURL setting).
    /// </summary>
    public class FsmPopupWithLink : iFile.iFileCustom.UI.Forms.BaseForm
    {
        private Label lblMessage;
        private LinkLabel lnkPortal;
        private Button btnOK;

        public FsmPopupWithLink()
        {
            InitializeComponent();
            IntializeValuesCommon();
            // A missing PortalURL setting leaves Tag null, and clicking the link then does
            // nothing.
            lnkPortal.Tag = ConfigurationManager.AppSettings["PortalURL"];
        }

        private void lnkPortal_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            string target = Convert.ToString(lnkPortal.Tag);
            if (string.IsNullOrEmpty(target))
            {
                return;
            }
            // Process.Start hands the address to the shell, which opens it with its default
            // handler, for example the browser for a web address.
            Process.Start(target);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void InitializeComponent()
        {
            this.lblMessage = new System.Windows.Forms.Label();
            this.lnkPortal = new System.Windows.Forms.LinkLabel();
            this.btnOK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblMessage
            // 
            this.lblMessage.Location = new System.Drawing.Point(12, 12);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(360, 45);
            this.lblMessage.Text = "The selected file was prepared for another form and cannot be imported into this template.";
            // 
            // lnkPortal
            // 
            this.lnkPortal.Location = new System.Drawing.Point(12, 62);
            this.lnkPortal.Name = "lnkPortal";
            this.lnkPortal.Size = new System.Drawing.Size(200, 20);
            this.lnkPortal.Text = "Open the portal";
            this.lnkPortal.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkPortal_LinkClicked);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(297, 88);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // FsmPopupWithLink
            // 
            this.AcceptButton = this.btnOK;
            this.ClientSize = new System.Drawing.Size(384, 123);
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.lnkPortal);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FsmPopupWithLink";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Import";
            this.ResumeLayout(false);
        }
    }
}
