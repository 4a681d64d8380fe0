/*
 * Dialog with two radio buttons, symmetric encryption or digital certificate, plus an OK button;
 * the constructor stores its string argument in the instance field.
 */
using System;
using System.Windows.Forms;
using ICSharpCode.SharpZipLib.Zip;
using iFile.Classes;
using System.Security.Cryptography.X509Certificates;

namespace iFile.Package.DigitalSignature
{
    public partial class EncryptionMethod : Form
    {
        public EncryptionMethod(string inst)
        {
            InitializeComponent();
            instance = inst;
        }
        string instance = "";
        private void button1_Click(object sender, EventArgs e)
        {
        }
    }
}
