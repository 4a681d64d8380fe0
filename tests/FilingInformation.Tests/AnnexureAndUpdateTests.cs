using System;
using System.Configuration;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace FilingInformation.Tests
{
    public class AnnexureAndUpdateTests
    {
        // The annexure picker with "BO Annexure" ticked finds the template beside the program (the base folder)
        // and hands it to the system to open. No program opens .xltx files here (PATH holds none), so that start
        // fails with Win32Exception; a template it cannot find gives the "not found" message instead.
        [Fact]
        public void ThePickerHandsTheTickedAnnexureTemplateToTheSystem()
        {
            Exception started = null;
            string path = Environment.GetEnvironmentVariable("PATH");
            var messages = UiThread.Run(() =>
            {
                File.WriteAllText("BO_Annexure.xltx", "");
                Environment.SetEnvironmentVariable("PATH", UiThread.WorkDir);
                AnnextureSelectionForm picker = new AnnextureSelectionForm();
                picker.Show();
                ListView list = (ListView)picker.Controls.Find("listView1", true).Single();
                list.Items.Cast<ListViewItem>().Single(i => i.Text == "BO Annexure").Checked = true;
                try
                {
                    ((Button)picker.Controls.Find("btn_Submit", true).Single()).PerformClick();
                }
                catch (Exception ex) { started = ex; }
                finally { Environment.SetEnvironmentVariable("PATH", path); }
                picker.Close();
            });
            Assert.Empty(messages);
            Assert.IsType<Win32Exception>(started);
        }

        // In Malay the questionnaire asks every question of the sample taxonomy by its Malay label, none by its href.
        [Fact]
        public void TheMalayQuestionnaireAsksByMalayLabels()
        {
            string[] questions = null;
            UiThread.Run(() =>
            {
                FilingInformationWin win = QuestionnaireTests.OpenQuestionnaire("FS", "ms");
                questions = win.dgFilingInfo.Rows.Cast<DataGridViewRow>().Select(r => Convert.ToString(r.Cells["Question"].Value)).ToArray();
                win.Close();
            });
            // The label language is the program's state: the tests after this one read in English again.
            LauncherScreen.ToolLanguage = "en";
            Assert.DoesNotContain(questions, q => q.Contains(".xsd#"));
            Assert.Contains("Nombor pendaftaran entiti pelapor", questions);
            Assert.Contains("Adakah entiti mempunyai anak syarikat", questions);
        }

        // In Malay the launcher's buttons carry Malay tooltips.
        [Fact]
        public void TheMalayLauncherShowsMalayTooltips()
        {
            string tip = null;
            UiThread.Run(() =>
            {
                LauncherScreen.ToolLanguage = "ms";
                LauncherScreen launcher = new LauncherScreen();
                tip = launcher.FrmToolTip.GetToolTip(launcher.Controls.Find("btnVersionCheck", true).Single());
                launcher.Close();
            });
            LauncherScreen.ToolLanguage = "en";
            Assert.Equal("Semak kemas kini", tip);
        }

        // The installer the version check offers is downloaded after the sign-in dialog and stored beside the
        // program under the name it has on the server, byte for byte as served (an installer is binary); also
        // from the add-in, whose BaseFolder is "." (no separator).
        [Fact]
        public void TheDownloadedInstallerIsStoredBesideTheProgram()
        {
            HttpListener server = new HttpListener();
            server.Prefixes.Add("http://127.0.0.1:18089/sso/installer/");
            server.Start();
            Func<string, byte[]> installer = path => new byte[] { 0xD0, 0xCF, 0x11, 0xE0, 0xA1, 0xB1, 0x1A, 0xE1, 0x00, 0xFF }.Concat(System.Text.Encoding.UTF8.GetBytes(path)).ToArray();
            new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        HttpListenerContext c = server.GetContext();
                        byte[] body = installer(c.Request.Url.AbsolutePath);
                        c.Response.OutputStream.Write(body, 0, body.Length);
                        c.Response.Close();
                    }
                }
                catch (Exception) { }
            }) { IsBackground = true }.Start();
            byte[] stored = null;
            try
            {
                var messages = UiThread.Run(() =>
                {
                    Constant.BaseDir = ".";
                    VersionChecking.InstallerPath = "http://127.0.0.1:18089/sso/installer/FilingTool-1.0.1-x86.msi";
                    typeof(VersionChecking).GetMethod("DownloadAndSaveInstaller", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
                    stored = File.ReadAllBytes(Path.Combine(UiThread.WorkDir, "FilingTool-1.0.1-x86.msi"));
                }, dialog => ((Button)dialog.Controls.Find("btnOk", true).Single()).PerformClick());
                Assert.Equal(new[] { "The installer was downloaded. Please close the tool and run it." }, messages);
            }
            finally
            {
                server.Stop();
                Constant.BaseDir = ConfigurationManager.AppSettings["BaseFolder"];
            }
            Assert.Equal(installer("/sso/installer/FilingTool-1.0.1-x86.msi"), stored);
        }
    }
}
