using System;
using System.Windows.Forms;
using iFile.Classes;

namespace iFile.Project
{
    /// <summary>
    /// Asks for the package name that package (data-entry) mode needs, and stores it in the
    /// project configuration.
    /// </summary>
    public partial class UpdatePackageName : Form
    {
        public UpdatePackageName()
        {
            InitializeComponent();
            txtPackageName.Text = CommonData._PROJECTCONFIG.PackageName;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // An empty entry leaves the configuration as it was; the caller checks it again.
            if (txtPackageName.Text.Trim() != "")
            {
                CommonData._PROJECTCONFIG.PackageName = txtPackageName.Text.Trim();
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
