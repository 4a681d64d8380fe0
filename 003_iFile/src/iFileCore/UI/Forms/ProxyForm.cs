/*
 * Proxy settings dialog. The constructor copies the stored ProxySettings into the fields, and the
 * checkbox switches whether those fields can be edited. Save checks the input, builds a new
 * ProxySettings from the fields, writes it with XmlSerializer to ProxySettings.ProxyFilePath and
 * then closes.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;
using TaxonomyLoader;

namespace iFile.iFileCore.UI.Forms
{
    /// <summary>
    /// Edits the proxy the tool uses for its web requests and taxonomy downloads, kept in
    /// Proxy.xml (ProxySettings.ProxyFilePath).
    /// </summary>
    public class ProxyForm : iFile.iFileCustom.UI.Forms.BaseForm
    {
        private CheckBox chkUseProxy;
        private Label lblServer;
        private TextBox txtServer;
        private Label lblPort;
        private TextBox txtPort;
        private Label lblDomain;
        private TextBox txtDomain;
        private Label lblUsername;
        private TextBox txtUsername;
        private Label lblPassword;
        private TextBox txtPassword;
        private Button btnSave;
        private Button btnClose;

        public ProxyForm()
        {
            InitializeComponent();
            IntializeValuesCommon();

            ProxySettings settings = ProxySettings.GetProxySettings();
            // With no stored settings the fields stay empty and the checkbox stays unchecked, so
            // every field ends up disabled.
            if (settings != null)
            {
                chkUseProxy.Checked = settings.UseProxy;
                txtServer.Text = settings.server;
                txtPort.Text = settings.port;
                txtDomain.Text = settings.Domain;
                txtUsername.Text = settings.Username;
                txtPassword.Text = settings.Password;
            }
            // Runs after loading so the enabled state matches the stored UseProxy flag.
            SetFieldsEnabled();
        }

        private void SetFieldsEnabled()
        {
            txtServer.Enabled = txtPort.Enabled = txtDomain.Enabled = txtUsername.Enabled = txtPassword.Enabled = chkUseProxy.Checked;
        }

        private void chkUseProxy_CheckedChanged(object sender, EventArgs e)
        {
            SetFieldsEnabled();
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            int port;
            // Checks only when the proxy is on. A port of "8080" passes and "80a" fails. With the
            // proxy off, a blank server or port is saved as it is. The port is stored as text, and
            // the parsed number is thrown away.
            if (chkUseProxy.Checked && (string.IsNullOrEmpty(txtServer.Text) || !int.TryParse(txtPort.Text, out port)))
            {
                MessageBox.Show(this, "Enter the proxy server and a numeric port.", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            ProxySettings settings = new ProxySettings();
            settings.UseProxy = chkUseProxy.Checked;
            settings.server = txtServer.Text;
            settings.port = txtPort.Text;
            settings.Domain = txtDomain.Text;
            settings.Username = txtUsername.Text;
            settings.Password = txtPassword.Text;

            // StreamWriter cannot create a missing folder, so the folder is created first. Nothing
            // happens if it already exists.
            Directory.CreateDirectory(Path.GetDirectoryName(ProxySettings.ProxyFilePath));
            // The file is overwritten as a whole by the newly built object.
            using (StreamWriter writer = new StreamWriter(ProxySettings.ProxyFilePath))
            {
                new XmlSerializer(typeof(ProxySettings)).Serialize(writer, settings);
            }
            // Reached only after a successful write, so an exception while writing leaves the
            // dialog open.
            Close();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void InitializeComponent()
        {
            this.chkUseProxy = new System.Windows.Forms.CheckBox();
            this.lblServer = new System.Windows.Forms.Label();
            this.txtServer = new System.Windows.Forms.TextBox();
            this.lblPort = new System.Windows.Forms.Label();
            this.txtPort = new System.Windows.Forms.TextBox();
            this.lblDomain = new System.Windows.Forms.Label();
            this.txtDomain = new System.Windows.Forms.TextBox();
            this.lblUsername = new System.Windows.Forms.Label();
            this.txtUsername = new System.Windows.Forms.TextBox();
            this.lblPassword = new System.Windows.Forms.Label();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // chkUseProxy
            // 
            this.chkUseProxy.AutoSize = true;
            this.chkUseProxy.Location = new System.Drawing.Point(12, 12);
            this.chkUseProxy.Name = "chkUseProxy";
            this.chkUseProxy.Text = "Use a proxy server";
            this.chkUseProxy.CheckedChanged += new System.EventHandler(this.chkUseProxy_CheckedChanged);
            // 
            // lblServer
            // 
            this.lblServer.AutoSize = true;
            this.lblServer.Location = new System.Drawing.Point(12, 44);
            this.lblServer.Name = "lblServer";
            this.lblServer.Text = "Server:";
            // 
            // txtServer
            // 
            this.txtServer.Location = new System.Drawing.Point(100, 40);
            this.txtServer.Name = "txtServer";
            this.txtServer.Size = new System.Drawing.Size(200, 20);
            // 
            // lblPort
            // 
            this.lblPort.AutoSize = true;
            this.lblPort.Location = new System.Drawing.Point(12, 72);
            this.lblPort.Name = "lblPort";
            this.lblPort.Text = "Port:";
            // 
            // txtPort
            // 
            this.txtPort.Location = new System.Drawing.Point(100, 68);
            this.txtPort.Name = "txtPort";
            this.txtPort.Size = new System.Drawing.Size(70, 20);
            // 
            // lblDomain
            // 
            this.lblDomain.AutoSize = true;
            this.lblDomain.Location = new System.Drawing.Point(12, 100);
            this.lblDomain.Name = "lblDomain";
            this.lblDomain.Text = "Domain:";
            // 
            // txtDomain
            // 
            this.txtDomain.Location = new System.Drawing.Point(100, 96);
            this.txtDomain.Name = "txtDomain";
            this.txtDomain.Size = new System.Drawing.Size(200, 20);
            // 
            // lblUsername
            // 
            this.lblUsername.AutoSize = true;
            this.lblUsername.Location = new System.Drawing.Point(12, 128);
            this.lblUsername.Name = "lblUsername";
            this.lblUsername.Text = "User name:";
            // 
            // txtUsername
            // 
            this.txtUsername.Location = new System.Drawing.Point(100, 124);
            this.txtUsername.Name = "txtUsername";
            this.txtUsername.Size = new System.Drawing.Size(200, 20);
            // 
            // lblPassword
            // 
            this.lblPassword.AutoSize = true;
            this.lblPassword.Location = new System.Drawing.Point(12, 156);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Text = "Password:";
            // 
            // txtPassword
            // 
            this.txtPassword.Location = new System.Drawing.Point(100, 152);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.PasswordChar = '*';
            this.txtPassword.Size = new System.Drawing.Size(200, 20);
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(144, 186);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 25);
            this.btnSave.Text = "Save";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(225, 186);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 25);
            this.btnClose.Text = "Close";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // ProxyForm
            // 
            this.AcceptButton = this.btnSave;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(314, 224);
            this.Controls.Add(this.chkUseProxy);
            this.Controls.Add(this.lblServer);
            this.Controls.Add(this.txtServer);
            this.Controls.Add(this.lblPort);
            this.Controls.Add(this.txtPort);
            this.Controls.Add(this.lblDomain);
            this.Controls.Add(this.txtDomain);
            this.Controls.Add(this.lblUsername);
            this.Controls.Add(this.txtUsername);
            this.Controls.Add(this.lblPassword);
            this.Controls.Add(this.txtPassword);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ProxyForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Proxy Settings";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
