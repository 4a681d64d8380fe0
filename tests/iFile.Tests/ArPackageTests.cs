using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;

namespace iFile.Tests
{
    // The Annual Return package (AR) on its sample: answers of an AR1 return (Data/AR) on the entry point
    // taxonomy/ar-entry.xsd, whose table linkbase gives the sheet SectionC and its indebtedness layout.
    public class ArPackageTests
    {
        // Job 29: "Add currency" adds a pair of currency columns beside the indebtedness table, "Delete currency" takes
        // the picked pair away.
        [Fact]
        public void CurrencyColumnsAreAddedAndDeleted()
        {
            TestHost host = TestHost.StartNewFiling(answers: "AR");
            Excel.Worksheet sheet = (Excel.Worksheet)host.Workbook.Sheets["SectionC"];
            sheet.Activate();
            Assert.Equal("Amount in currency", Convert.ToString(sheet.Range["I9"].Value2));
            Assert.True(string.IsNullOrEmpty(Convert.ToString(sheet.Range["K9"].Value2)));

            Answer(host, sheet, "D4", "AddCurrencyForm", form =>
            {
                form.Controls.Find("numberOfCurrency_text", true).Single().Text = "1";
                ((Button)form.Controls.Find("btn_addCurrency", true).Single()).PerformClick();
            });
            Assert.Equal("Amount in currency", Convert.ToString(sheet.Range["K9"].Value2));
            Assert.Equal("Currency", Convert.ToString(sheet.Range["K5"].Value2));

            Answer(host, sheet, "E4", "DeleteCurrencyForm", form =>
            {
                DataGridView grid = (DataGridView)form.Controls.Find("dataGridView1", true).Single();
                Assert.Equal(2, grid.Rows.Count);
                grid.Rows[1].Cells["IsDeleteing"].Value = true;
                ((Button)form.Controls.Find("btn_DeleteCurrency", true).Single()).PerformClick();
            });
            Assert.Equal("Amount in currency", Convert.ToString(sheet.Range["I9"].Value2));
            Assert.True(string.IsNullOrEmpty(Convert.ToString(sheet.Range["K9"].Value2)));
            Assert.Contains(": The selected currency was deleted.", host.Dialogs);
            host.Finish();
        }

        // Job 8: a new AR filing whose web service answer (Data/ARService.xml, the Uri of WebserviceMap.xml) is there
        // takes the mapped values into the indebtedness table and the nature of business into the Startup sheet, and
        // the answer is used once.
        [Fact]
        public void NewFilingIsPrefilledFromTheAnnualReturnService()
        {
            TestHost host = TestHost.StartNewFiling(answers: "AR");
            Excel.Worksheet sheet = (Excel.Worksheet)host.Workbook.Sheets["SectionC"];
            Assert.Equal("Term loan secured on land", Convert.ToString(sheet.Range["E14"].Value2));
            Assert.Equal("250000", Convert.ToString(sheet.Range["F14"].Value2));
            Assert.Equal("Retail trade", Convert.ToString(((Excel.Worksheet)host.Workbook.Sheets["Startup"]).Range["Q1"].Value2));
            Assert.False(File.Exists(Path.Combine("Data", "ARService.xml")));
            host.Finish();
        }

        // Job 48: Toolbox > export the current template, on SectionE_i of an AR1 return (where customized validation
        // applies), writes the sheet's layout headers to a workbook of its own, saved under the name offered in the
        // current folder; on SectionC the export is refused.
        [Fact]
        public void ExportWritesTheSheetsTemplateWhereCustomizedValidationApplies()
        {
            TestHost host = TestHost.StartNewFiling(answers: "AR");
            Control export = host.ActionsPane.Controls.Find("pictureBox7", true).Single();
            System.Reflection.MethodInfo click = typeof(Control).GetMethod("OnClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            ((Excel.Worksheet)host.Workbook.Sheets["SectionC"]).Activate();
            click.Invoke(export, new object[] { EventArgs.Empty });
            Assert.Contains(": This feature is not available for this sheet", host.Dialogs);

            string file = Path.GetFullPath("SectionE_i_Export.xls");
            Timer closer = (Timer)typeof(TestHost).GetField("dialogCloser", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(host);
            closer.Stop();
            Timer user = new Timer { Interval = 20 };
            user.Tick += delegate
            {
                // The save dialog is answered; a message before it (an export that failed) is left to the host's closer.
                Form save = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal && !f.GetType().FullName.StartsWith("iFile."));
                if (save == null) return;
                user.Stop();
                closer.Start();
                if (save.Text != "Save File") return;
                Controls(save).OfType<ComboBox>().Single(c => c.Text == "SectionE_i_Export").Text = file;
                Controls(save).OfType<Button>().First(b => b.Text == "Save").PerformClick();
            };
            user.Start();
            ((Excel.Worksheet)host.Workbook.Sheets["SectionE_i"]).Activate();
            click.Invoke(export, new object[] { EventArgs.Empty });

            Excel.Worksheet exported = (Excel.Worksheet)new Excel.Application().Workbooks.Open(file).Worksheets[1];
            Assert.Equal("SectionE_i", exported.Name);
            Assert.Equal(new[] { "Shareholder", "Name of shareholder", "Paid-up capital held (RM)" },
                new[] { "A5", "B5", "C5" }.Select(c => Convert.ToString(exported.Range[c].Value2)));
            host.Finish();
        }

        static System.Collections.Generic.IEnumerable<Control> Controls(Control parent)
        {
            return parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Controls(c)));
        }

        // A user's click on the link in cell: the add-in's dialog of that type is answered once, a question box is
        // answered Yes (the host closes any other message).
        static void Answer(TestHost host, Excel.Worksheet sheet, string cell, string dialog, Action<Form> answer)
        {
            var answered = new System.Collections.Generic.HashSet<Form>();
            Timer user = new Timer { Interval = 20 };
            user.Tick += delegate
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal && !answered.Contains(f)).ToList())
                {
                    Control yes = form.Controls.Cast<Control>().FirstOrDefault(c => c.Text == "Yes");
                    if (yes == null && form.GetType().Name != dialog) continue;
                    answered.Add(form);
                    if (yes != null) ((Button)yes).PerformClick();
                    else answer(form);
                }
            };
            user.Start();
            Excel.Range range = sheet.Range[cell];
            range.Select();
            ((dynamic)host.App).RaiseSheetFollowHyperlink(sheet, range.Hyperlinks[1]);
            user.Stop();
            Assert.Contains(answered, f => f.GetType().Name == dialog);
        }
    }
}
