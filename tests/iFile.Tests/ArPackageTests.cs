using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.IO.Compression;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;

namespace iFile.Tests
{
    // The Annual Return package (AR) on its sample: answers of an AR1 return (Data/AR) on the entry point
    // taxonomy/ar-entry.xsd, whose table linkbase gives the sheet SectionC and its indebtedness layout.
    public class ArPackageTests
    {
        // "Add currency" adds a pair of currency columns beside the indebtedness table, "Delete currency" takes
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

        // A new AR filing whose web service answer (Data/ARService.xml, the Uri of WebserviceMap.xml) is there
        // takes the mapped values into the indebtedness table, each charge in a row of its own below the table's totals
        // row (the map's row mode adds the rows), and the nature of business into the Startup sheet, and the answer is used once.
        [Fact]
        public void NewFilingIsPrefilledFromTheAnnualReturnService()
        {
            TestHost host = TestHost.StartNewFiling(answers: "AR");
            Excel.Worksheet sheet = (Excel.Worksheet)host.Workbook.Sheets["SectionC"];
            Assert.Equal("0001", Convert.ToString(sheet.Range["D15"].Value2));
            Assert.Equal("Term loan secured on land", Convert.ToString(sheet.Range["E15"].Value2));
            Assert.Equal("250000", Convert.ToString(sheet.Range["F15"].Value2));
            Assert.Equal("0002", Convert.ToString(sheet.Range["D16"].Value2));
            Assert.Equal("Overdraft secured on stock", Convert.ToString(sheet.Range["E16"].Value2));
            Assert.Equal("40000", Convert.ToString(sheet.Range["F16"].Value2));
            Assert.Equal("Retail trade", Convert.ToString(((Excel.Worksheet)host.Workbook.Sheets["Startup"]).Range["Q1"].Value2));
            Assert.False(File.Exists(Path.Combine("Data", "ARService.xml")));
            host.Finish();
        }

        // Toolbox > export the current template, on SectionE_i of an AR1 return (where customized validation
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
                // The user waits for the save dialog and answers it; a message before it (an export that failed) is
                // closed as the host's closer does, and the test then finds no file.
                foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal && !f.GetType().FullName.StartsWith("iFile.")).ToList())
                {
                    if (form.Text == "Save File")
                    {
                        user.Stop();
                        TestHost.AnswerFileDialog(form, file);
                        closer.Start();
                    }
                    else if (form.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic) != null)
                    {
                        host.Dialogs.Add(form.Text);
                        form.Close();
                    }
                }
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

        // On an AR1 return: its filing package holds, beside the instance, the members of SectionE_i as a CSV
        // (PM_AR1_<registration>_<end date>.csv, as Generate XBRL document writes it: the first layout's header and rows,
        // a blank line, the second layout's row, which the import leaves out). Imported (the package's files in the
        // import folder, then the import as the start of an imported filing runs it), the CSV lands in the layout the
        // AR1 list names for it, SectionE_i_Layout1.
        [Fact]
        public void ImportPutsThePackagesMembersCsvInItsLayout()
        {
            TestHost host = TestHost.StartNewFiling(answers: "AR");
            string zip = Path.GetFullPath("AR1_201901000001_20241231.zip");
            File.Delete(zip);
            using (ZipArchive archive = ZipFile.Open(zip, ZipArchiveMode.Create))
            {
                using (StreamWriter writer = new StreamWriter(archive.CreateEntry("smp_AR1_201901000001_20241231.xml").Open()))
                {
                    writer.Write("<xbrli:xbrl xmlns:xbrli=\"http://www.xbrl.org/2003/instance\" xmlns:link=\"http://www.xbrl.org/2003/linkbase\" "
                        + "xmlns:xlink=\"http://www.w3.org/1999/xlink\"><link:schemaRef xlink:type=\"simple\" xlink:href=\"ar-entry.xsd\" /></xbrli:xbrl>");
                }
                using (StreamWriter writer = new StreamWriter(archive.CreateEntry("PM_AR1_201901000001_20241231.csv").Open()))
                {
                    writer.Write("D\tE\tF\r\n0001\tAli bin Abu\t1000\r\n\r\n1000");
                }
            }

            FilingInformation.ImportData.SetFilesFromZipFile(zip);
            Type import = typeof(ThisWorkbook).Assembly.GetType("iFile.iFileCore.Classes.PriorYearData");
            Assert.True((bool)import.GetMethod("ImportDataValuesFromInstance").Invoke(Activator.CreateInstance(import, true), new object[] { false }));

            Excel.Worksheet ws = (Excel.Worksheet)host.Workbook.Sheets["SectionE_i"];
            Assert.Equal(new[] { "Ali bin Abu", "1000" }, new[] { "E14", "F14" }.Select(a => Convert.ToString(ws.Range[a].Value2)));
            File.Delete(zip);
            host.Finish();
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
