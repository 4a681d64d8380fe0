/*
 * Task-pane panel with three link labels whose targets are read from appSettings and kept in each
 * label's Tag. One shared click handler reads the clicked label's Tag and starts that value as a
 * process, skipping empty targets.
 */
using System;
using System.Configuration;
using System.Diagnostics;
using System.Windows.Forms;

namespace iFile.iFileCustom.UI.UserControls
{
    /// <summary>
    /// The useful links pane of the task pane: the portal, the user manual and the other useful
    /// links, each opened from its appSettings entry (PortalURL, UserManual, UsefulLinks).
    /// </summary>
    public class UsefulLinks : UserControl
    {
        private Label lblTitle;
        private LinkLabel lnkPortal;
        private LinkLabel lnkUserManual;
        private LinkLabel lnkUsefulLinks;

        public UsefulLinks()
        {
            InitializeComponent();
            lblTitle.BackColor = iFile.iFileCustom.UI.Forms.BaseForm.Ctrl_BackColor;
            // Settings are read once here, so config changes apply only to a new instance; a
            // missing key leaves the Tag null.
            lnkPortal.Tag = ConfigurationManager.AppSettings["PortalURL"];
            lnkUserManual.Tag = ConfigurationManager.AppSettings["UserManual"];
            lnkUsefulLinks.Tag = ConfigurationManager.AppSettings["UsefulLinks"];
        }

        private void Link_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // A null or empty Tag converts to an empty string, so a link without a setting returns
            // here and starts nothing.
            string target = Convert.ToString((sender as LinkLabel).Tag);
            if (string.IsNullOrEmpty(target))
            {
                return;
            }
            Process p = new Process();
            p.StartInfo = new ProcessStartInfo();
            p.StartInfo.FileName = target;
            p.Start();
        }

        private void InitializeComponent()
        {
            this.lblTitle = new System.Windows.Forms.Label();
            this.lnkPortal = new System.Windows.Forms.LinkLabel();
            this.lnkUserManual = new System.Windows.Forms.LinkLabel();
            this.lnkUsefulLinks = new System.Windows.Forms.LinkLabel();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblTitle.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold);
            this.lblTitle.ForeColor = System.Drawing.Color.White;
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(300, 28);
            this.lblTitle.Text = "Useful Links";
            this.lblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lnkPortal
            // 
            this.lnkPortal.AutoSize = true;
            this.lnkPortal.Location = new System.Drawing.Point(10, 45);
            this.lnkPortal.Name = "lnkPortal";
            this.lnkPortal.Text = "Portal";
            this.lnkPortal.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.Link_LinkClicked);
            // 
            // lnkUserManual
            // 
            this.lnkUserManual.AutoSize = true;
            this.lnkUserManual.Location = new System.Drawing.Point(10, 75);
            this.lnkUserManual.Name = "lnkUserManual";
            this.lnkUserManual.Text = "User Guide";
            this.lnkUserManual.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.Link_LinkClicked);
            // 
            // lnkUsefulLinks
            // 
            this.lnkUsefulLinks.AutoSize = true;
            this.lnkUsefulLinks.Location = new System.Drawing.Point(10, 105);
            this.lnkUsefulLinks.Name = "lnkUsefulLinks";
            this.lnkUsefulLinks.Text = "Other Useful Links";
            this.lnkUsefulLinks.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.Link_LinkClicked);
            // 
            // UsefulLinks
            // 
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.lnkUsefulLinks);
            this.Controls.Add(this.lnkUserManual);
            this.Controls.Add(this.lnkPortal);
            this.Controls.Add(this.lblTitle);
            this.Name = "UsefulLinks";
            this.Size = new System.Drawing.Size(300, 400);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
