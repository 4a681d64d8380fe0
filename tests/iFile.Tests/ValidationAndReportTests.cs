using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;

namespace iFile.Tests
{
    public class ValidationAndReportTests
    {
        // The annexure buttons outside an annexure sheet: the add-rows button on a statement cell finds no "#EndRow"
        // marker, so the add-in refuses the cell instead of opening the annexure form.
        [Fact]
        public void AnnexureAddRowsOnAStatementCellIsRefused()
        {
            TestHost host = TestHost.StartNewFiling();
            Select(host, "Statementofincome", "E16");

            Click(host, "pictureBoxannexture");

            Assert.Contains(": Invalid cell to add rows", host.Dialogs);
            Assert.DoesNotContain(Application.OpenForms.Cast<Form>(), f => f.GetType().Name == "AddAnnextureForm");
            host.Finish();
        }

        // Job 46: the review copy button opens the "Human Readable Output" window with the cover (company name,
        // year end) and the table of contents.
        [Fact]
        public void ReviewCopyShowsTheCoverAndTheTableOfContents()
        {
            TestHost host = TestHost.StartNewFiling();

            Click(host, "pbReviewCopy");

            string text = ReportText();
            Assert.Contains("Company Name: Sample Berhad", text);
            Assert.Contains("Year ended 31 December 2024", text);
            Assert.Contains("Table of Contents", text);
            Assert.Equal(new[] { "Save workbook: " }, host.Dialogs);
            CloseReport();
            host.Finish();
        }

        // Job 47: the AGM copy names the company on its cover next to the registration number.
        [Fact]
        public void AgmCopyNamesTheCompanyOnItsCover()
        {
            TestHost host = TestHost.StartNewFiling();

            Click(host, "pbSaveAgmCopy");

            string text = ReportText();
            Assert.Contains("Company Name: Sample Berhad Registration Number: 201901000001", text);
            Assert.Equal(new[] { "Save workbook: " }, host.Dialogs);
            CloseReport();
            host.Finish();
        }

        // Job 51: the proxy settings the user saves in the proxy window come back when the window is opened again.
        [Fact]
        public void ProxySettingsAreSavedAndReadBack()
        {
            TestHost host = TestHost.StartNewFiling();
            string[] shown = null;
            OnProxyWindow(f =>
            {
                ((CheckBox)f.Controls.Find("chkUseProxy", true).Single()).Checked = true;
                f.Controls.Find("txtServer", true).Single().Text = "proxy.example.com";
                f.Controls.Find("txtPort", true).Single().Text = "3128";
                ((Button)f.Controls.Find("btnSave", true).Single()).PerformClick();
            });
            Click(host, "pbxProxSet");
            OnProxyWindow(f =>
            {
                shown = new[] { ((CheckBox)f.Controls.Find("chkUseProxy", true).Single()).Checked.ToString(), f.Controls.Find("txtServer", true).Single().Text, f.Controls.Find("txtPort", true).Single().Text };
                f.Close();
            });
            Click(host, "pbxProxSet");

            Assert.Equal(new[] { "True", "proxy.example.com", "3128" }, shown);
            host.Finish();
        }

        // What the user does in the proxy window once it is open.
        static void OnProxyWindow(Action<Form> act)
        {
            Timer timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                Form proxy = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == "Proxy Settings");
                if (proxy == null) return;
                timer.Stop();
                act(proxy);
            };
            timer.Start();
        }

        static void Select(TestHost host, string sheet, string cell)
        {
            Excel.Worksheet ws = (Excel.Worksheet)host.Workbook.Sheets[sheet];
            ws.Activate();
            ((dynamic)host.App).RaiseSheetSelectionChange(ws, ws.Range[cell]);
        }

        // A toolbox picture box clicked as the user does.
        static void Click(TestHost host, string name)
        {
            Control box = host.ActionsPane.Controls.Find(name, true).Single();
            typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(box, new object[] { EventArgs.Empty });
        }

        // The text of the report window, its spaces run together.
        static string ReportText()
        {
            Form report = Application.OpenForms.Cast<Form>().Single(f => f.Text == "Human Readable Output");
            Control editor = report.Controls.Find("EditorControl", true).Single();
            return string.Join(" ", editor.Controls.OfType<RichTextBox>().Single().Text.Split(new[] { ' ', '\n', '\t', '\f' }, StringSplitOptions.RemoveEmptyEntries));
        }

        static void CloseReport()
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Text == "Human Readable Output").ToList())
            {
                f.Close();
            }
        }
    }
}
