/*
 * Shows the product name and the version read from the AppVersion setting, with an OK button that
 * closes the form.
 */
using System;
using System.Configuration;
using System.Windows.Forms;

namespace iFile.iFileCustom.UI.Forms
{
    /// <summary>
    /// The About box: the tool's name and the version from the AppVersion setting.
    /// </summary>
    public class AboutiFile : BaseForm
    {
        private Label lblProduct;
        private Label lblVersion;
        private Button btnOk;

        public AboutiFile()
        {
            InitializeComponent();
            IntializeValuesCommon();
            // A missing AppVersion key gives null, and the concatenation then shows just "Version
            // ".
            lblVersion.Text = "Version " + ConfigurationManager.AppSettings["AppVersion"];
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void InitializeComponent()
        {
            this.lblProduct = new System.Windows.Forms.Label();
            this.lblVersion = new System.Windows.Forms.Label();
            this.btnOk = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblProduct
            // 
            this.lblProduct.AutoSize = true;
            this.lblProduct.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Bold);
            this.lblProduct.Location = new System.Drawing.Point(20, 20);
            this.lblProduct.Name = "lblProduct";
            this.lblProduct.Text = "iFile";
            // 
            // lblVersion
            // 
            this.lblVersion.AutoSize = true;
            this.lblVersion.Location = new System.Drawing.Point(20, 55);
            this.lblVersion.Name = "lblVersion";
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(215, 90);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 25);
            this.btnOk.Text = "OK";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // AboutiFile
            // 
            this.AcceptButton = this.btnOk;
            this.ClientSize = new System.Drawing.Size(310, 130);
            this.Controls.Add(this.lblProduct);
            this.Controls.Add(this.lblVersion);
            this.Controls.Add(this.btnOk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AboutiFile";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "About iFile";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
