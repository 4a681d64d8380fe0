/*
 * User control holding a single Properties button whose click shows a fixed message box.
 */
using System;
using System.Windows.Forms;

namespace iFile.Project
{
    public partial class ButtonUC : UserControl
    {
        public ButtonUC()
        {
            InitializeComponent();
        }

        private void btnrtclick_Click(object sender, EventArgs e)
        {
            MessageBox.Show("Clicked");
        }
    }
}
