using System;
using System.Windows.Forms;
using iFile.Classes;

namespace iFile.Project
{
    /// <summary>
    /// Shows the project configuration (package, taxonomy, culture, mode...) for editing. The
    /// values are edited on a copy read from the stored configuration; Save writes the copy and
    /// makes it the current one, Cancel drops it.
    /// </summary>
    public partial class ProjectConfiguration : Form
    {
        private ProjectConfig projConfig;

        public ProjectConfiguration()
        {
            InitializeComponent();
            projConfig = new ProjectConfig();
            propertyGrid1.SelectedObject = projConfig;
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            if (projConfig.WriteProjectConfig())
            {
                CommonData._PROJECTCONFIG = projConfig;
                this.Close();
            }
            else
            {
                MessageBox.Show("The project configuration could not be saved");
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
