using System;
using System.Windows.Forms;
using iFile.Classes;

namespace iFile.Project
{
    /// <summary>
    /// Asks for the excel password (the project's SecurityCode) that locks the sheets in package
    /// mode, and stores it in the project configuration.
    /// </summary>
    public partial class UpdatePassword : Form
    {
        public UpdatePassword()
        {
            InitializeComponent();
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // An empty entry leaves the configuration as it was; the caller checks it again.
            if (txtPassword.Text != "")
            {
                CommonData._PROJECTCONFIG.SecurityCode = txtPassword.Text;
                CommonData._PROJECTCONFIG.WriteProjectConfig();
            }
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
