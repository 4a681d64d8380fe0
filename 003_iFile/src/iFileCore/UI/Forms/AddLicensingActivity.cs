/*
 * An empty Windows Forms dialog whose constructor only builds the designer's components.
 */
using System.Windows.Forms;

using FilingInformation;
namespace iFile.iFileCore.UI.Forms
{
    public partial class AddLicensingActivity : Form
    {
        public AddLicensingActivity()
        {
            InitializeComponent();
        }
    }
}
