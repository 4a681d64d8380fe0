/*
 * Turns an instance XML text into an encoded ".encs" text. A header carrying version, QFC number,
 * reporting end date and status is put in front of the XML, and the whole text is XOR-ed twice,
 * first with sKey1 and then with sKey2. EncryptInstanceFile drives this through open and save
 * dialogs. EncryptFile does the same on a string and reports failure through a return value
 * prefixed with "Error>>". XorC is the shared routine and signals empty input with a fixed message
 * string that callers compare against.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;
using iFile.Classes;
using iFile.Project.FormA;
using iFile.Project;

namespace iFile.Project
{
    class Encrypt
    {
        public const string sKey1 = "KEY1_PLACEHOLDER";
        public const string sKey2 = "KEY2_PLACEHOLDER";

        /// <summary>
        /// XORs the UTF-16 bytes of sData with those of sKey. The loop steps by two, so only the
        /// even-index byte of each character changes. The key index also steps by two and returns
        /// to 0 once it passes the key's last byte. For example, data "AB" has bytes 0 to 3, so
        /// bytes 0 and 2 change, and with a one-character key both use the key's byte 0. Because
        /// XOR undoes itself, passing the output through again with the same key restores the
        /// input.
        /// </summary>
        public static string XorC(string sData, string sKey)
        {
            string strReturningText = "";
            try
            {
                long lngLoop1;
                long lngLoop2 = 0;
                byte[] arrCrypt;
                byte[] arrStr;
                byte[] arrKey;
                // Empty data or an empty key returns this message text instead of a result, and
                // callers detect failure by comparing against it.
                if (sData.Length == 0 | sKey.Length == 0)
                {
                    strReturningText = "Invalid argument(s) used";
                    return strReturningText;
                }

                bool addprefix = false;
                if (sData.Substring(0, 3) == "xxx")
                {
                    addprefix = false;
                    sData = sData.Substring(7, sData.Length - 6);
                }
                else
                {
                    addprefix = true;
                }

                arrCrypt = System.Text.Encoding.Unicode.GetBytes(sData);
                arrStr = System.Text.Encoding.Unicode.GetBytes(sData);
                arrKey = System.Text.Encoding.Unicode.GetBytes(sKey);

                for (lngLoop1 = arrCrypt.GetLowerBound(0); lngLoop1 <= arrCrypt.GetUpperBound(0) - 1; lngLoop1 = lngLoop1 + 2)
                {
                    arrStr[lngLoop1] = (byte)(arrCrypt[lngLoop1] ^ arrKey[lngLoop2]);
                    lngLoop2 = lngLoop2 + 2;
                    if (lngLoop2 > arrKey.GetUpperBound(0))
                    {
                        lngLoop2 = 0;
                    }
                }

                strReturningText = System.Text.Encoding.Unicode.GetString(arrStr);
            }
            catch (Exception ex)
            {
                // Any exception is shown in a message box and the result stays empty. For example,
                // data shorter than three characters makes the prefix check throw.
                System.Windows.Forms.MessageBox.Show(ex.Message, "BRADENO iFile Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
            return strReturningText;
        }

        /// <summary>
        /// The header starts and ends with "#End#", in the form
        /// "#End#Version:&lt;version&gt;,QFCNo:&lt;number&gt;,ReportingDate:&lt;date&gt;,ReportingStatus:Final#End#".
        /// Its values come from the project config and the start-up metadata, and the status is
        /// always Final.
        /// </summary>
        public string GetCertificateIdentificationString()
        {
            string val = "";
            string reportingStatus = "Final";
            StartUpMetaData meta = new StartUpMetaData();
            meta.ReadStartUpDetails();
            val = "#End#Version:"+CommonData._PROJECTCONFIG.VersionNo + ",QFCNo:" + meta.QFCNo + ",ReportingDate:" + meta.ReportingEndDate + ",ReportingStatus:" + reportingStatus + "#End#";
            return val;
        }

        /// <summary>
        /// Asks for an XML file, encodes its trimmed text with the header, and after the user
        /// confirms asks where to save. The suggested name is the input's name without extension,
        /// with "Instance" replaced by "Encrypt", plus ".encs", so "QInstance.xml" suggests
        /// "QEncrypt.encs". Cancelling any dialog stops without writing.
        /// </summary>
        public void EncryptInstanceFile(bool isBrowse)
        {
            Encrypt enc = new Encrypt();
            string _Extension = "";
            string encText_withIndentification = "";
            string encText = "";

            OpenFileDialog opendialog = new OpenFileDialog();
            opendialog.Filter = "XML File(*.xml)|*.xml";
            string InstanceData = "";
            if (opendialog.ShowDialog() == DialogResult.OK)
            {
                if (opendialog.FileName != "" || opendialog.FileName != string.Empty)
                {
                    InstanceData = File.ReadAllText(opendialog.FileName);
                    _Extension = Path.GetFileNameWithoutExtension(opendialog.FileName);
                    if (_Extension.Contains("Instance"))
                    {
                        _Extension = _Extension.Replace("Instance", "Encrypt");
                    }
                    string DigitalCertificate = enc.GetCertificateIdentificationString();
                    if (DigitalCertificate != "")
                    {
                        encText_withIndentification = DigitalCertificate + InstanceData.Trim();
                        encText = XorC(encText_withIndentification, sKey1);
                        if (encText == "Invalid argument(s) used")
                        {
                            MessageBox.Show("Invalid argument(s) used", "BRADENO iFile Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                            return;
                        }
                        encText = XorC(encText, sKey2);

                        System.Windows.Forms.SaveFileDialog sfd = new SaveFileDialog();
                        sfd.FileName = _Extension + ".encs";
                        sfd.Title = "Save an Encrypted File";

                        System.Windows.Forms.DialogResult dr = MessageBox.Show("File encrypted successfully." + Environment.NewLine + "Please click OK to save the encrypted file.", "BRADENO iFile", System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Information);
                        if (dr == DialogResult.OK)
                        {
                            if (sfd.ShowDialog() == DialogResult.OK)
                            {
                                if (sfd.FileName != "" || sfd.FileName != null)
                                {
                                    // The encoded text is written followed by a line break. On a
                                    // write error the writer is closed and an error message shown.
                                    StreamWriter swInstance = new StreamWriter(sfd.FileName);
                                    try
                                    {
                                        swInstance.Write(encText);
                                        swInstance.WriteLine();
                                        swInstance.Flush();
                                        swInstance.Close();
                                        MessageBox.Show("File Saved", "BRADENO iFile", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                                    }
                                    catch
                                    {
                                        MessageBox.Show("Error in encrypting file", "BRADENO iFile");
                                        swInstance.Close();
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        MessageBox.Show("Invalid argument(s) used", "BRADENO iFile Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                    }
                }
            }
        }

        /// <summary>
        /// Applies the same header and two XOR passes as EncryptInstanceFile, but without dialogs
        /// or trimming the input. Failure comes back as text starting with "Error&gt;&gt;" rather
        /// than as an exception, so callers must check for that prefix.
        /// </summary>
        public string EncryptFile(string instanceData, string extn)
        {
            string encText_withIndentification = "";
            string encText = "";
            string instanceData1 = instanceData;
            string _Extension = extn;
            string DigitalCertificate = GetCertificateIdentificationString();
            if (DigitalCertificate != "")
            {
                encText_withIndentification = DigitalCertificate + instanceData1;
                encText = XorC(encText_withIndentification, sKey1);
                if (encText == "Invalid argument(s) used")
                {
                    return "Error>> Invalid argument(s) used";
                }
                encText = XorC(encText, sKey2);
            }
            else
            {
                return "Error>> Invalid argument(s) used";
            }
            return encText;
        }
    }
}
