/*
 * Wraps MessageBox.Show with a fixed caption, offering an OK-only dialog and a Yes/No dialog, each
 * returning the button the user clicked.
 */
using System.Windows.Forms;

namespace FilingInformation
{
    public class Msg_Box
    {
        public static DialogResult ShowOK(string errorMessage)
        {
            return MessageBox.Show(errorMessage, "MBRS Preparation Tool", MessageBoxButtons.OK);
        }
        public static DialogResult ShowYesNO(string errorMessage)
        {
            return MessageBox.Show(errorMessage, "MBRS Preparation Tool", MessageBoxButtons.YesNo);
        }
    }
}
