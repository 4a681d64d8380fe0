/*
 * A dialog whose choices are read back through static flags after ShowDialog, as
 * DeleteDomain.Delete does. The constructor clears both flags, Submit sets DelFrmCurrLyt and also
 * DelNewEl when the checkbox is ticked, and Cancel leaves both false.
 */
using System;
using System.Windows.Forms;

namespace iFile.Package.AddItem
{
    public partial class DeleteOption : Form
    {
        public static bool DelFrmCurrLyt = false;
        public static bool DelNewEl = false;
        public DeleteOption()
        {
            InitializeComponent();
            this.rdbDelCurrLyt.Checked = true;
            DelFrmCurrLyt = false;
            DelNewEl = false;
        }

        private void btnSubmit_Click(object sender, EventArgs e)
        {
            DelFrmCurrLyt = true;
            if (this.chkDelElList.Checked) DelNewEl = true;
            Close();
        }

        private void btnCnlDel_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
