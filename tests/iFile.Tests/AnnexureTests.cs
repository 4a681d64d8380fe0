using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;

namespace iFile.Tests
{
    public class AnnexureTests
    {
        // An annexure template starts as an annexure workbook: its one sheet with the header labels, a first row
        // and the end marker, the title, its dropdown lists on double-click (the list's dialog is the first the user
        // sees), and the pane's validate button turned into "Generate txt". (The other annexure templates start the same way.)
        [Fact]
        public void AnAnnexureTemplateStartsAsItsAnnexure()
        {
            string sheet = "BO Annexure";
            using (User user = new User("BO_Annexure.xltx"))
            {
                TestHost host = user.host;
                Excel.Worksheet ws = (Excel.Worksheet)host.Workbook.Sheets[sheet];
                string[] visible = host.Workbook.Sheets.Cast<Excel.Worksheet>().Where(s => s.Visible == Excel.XlSheetVisibility.xlSheetVisible).Select(s => s.Name).ToArray();
                Assert.Equal(new[] { sheet }, visible);
                Assert.Equal("Annexure_Benefical Owner", Text(ws, "A2"));
                Assert.Equal(new[] { "1", "#EndRow" }, new[] { Text(ws, "A7"), Text(ws, "A8") });
                Assert.Equal("Generate txt", host.ActionsPane.Controls.Find("btnValidate", true).Single().Text);

                string listed = null;
                user.OnForm = f =>
                {
                    if (f.Name != "AddEnumerationValue") return false;
                    listed = string.Join(",", ((ListBox)f.Controls.Find("lstValues", true).Single()).Items.Cast<object>());
                    f.Close();
                    return true;
                };
                ((Excel.ApplicationClass)host.App).RaiseSheetBeforeDoubleClick(ws, ws.Range["C7"]);
                Assert.Equal("Malaysian,Non-Malaysian", listed);
            }
        }

        // On the BO annexure: two rows added below the first, the middle one deleted, then a TXT file of two
        // rows imported over them, with a blank line between the rows (skipped); the serial numbers follow. The file is
        // laid out as Generate txt writes it: the hidden labels of row 6 (A to AF) for its header, columns G to AF empty.
        // The first owner's NRIC begins with a zero, and Generate txt writes it with its 12 digits.
        // The second owner's name has a letter outside ASCII, which the import keeps as Generate txt writes it (UTF-8).
        [Fact]
        public void RowsAreAddedAndDeletedAndATxtFileImported()
        {
            using (User user = new User("BO_Annexure.xltx"))
            {
                TestHost host = user.host;
                Excel.Worksheet ws = (Excel.Worksheet)host.Workbook.Sheets["BO Annexure"];
                string file = Path.Combine(Environment.CurrentDirectory, "owners.txt");
                string header = string.Join("\t", Enumerable.Range(1, 32).Select(c => Convert.ToString(((Excel.Range)ws.Cells[6, c]).Value2)));
                string rest = new string('\t', 26);
                File.WriteAllText(file, header + "\n1\tAli bin Abu\tMalaysian\t020614105533\t\t01-02-2020" + rest + "\n\n2\tJos\u00e9 Smith\tNon-Malaysian\t\tA1234567\t15-06-2021" + rest + "\n");
                user.OnForm = f => f.GetType().Name == "AddAnnextureForm" ? user.Submit(f, "textBox1", "2", "btnnnex")
                    : f.GetType().Name == "DeleteAnnextureForm" ? user.Submit(f, "txtdeleannexture", "1", "btnAnnexDelete")
                    : f.GetType().Name == "ImportCsvForm" && user.Submit(f, "waterMarkTextBox2", file, "btnProc");

                ((Excel.Range)ws.Range["B7"]).Select();
                user.Click("pictureBoxannexture");
                Assert.Equal(new[] { "1", "2", "3", "#EndRow" }, Column(ws, "A", 7, 10));
                ((Excel.Range)ws.Range["B8"]).Select();
                user.Click("pictureBoxdeleteann");
                Assert.Equal(new[] { "1", "2", "#EndRow" }, Column(ws, "A", 7, 9));
                user.Click("pictureBoxAnex9");
                Assert.Equal(new[] { "Data imported" }, user.Messages);
                Assert.Equal(new[] { "Ali bin Abu", "Jos\u00e9 Smith", "" }, Column(ws, "B", 7, 9));
                Assert.Equal(new[] { "1", "2", "#EndRow" }, Column(ws, "A", 7, 9));
                // The Malaysian owner's passport column is cleared and locked; the other owner's stays open.
                Assert.Equal(new[] { true, false }, new[] { (bool)((Excel.Range)ws.Range["E7"]).Locked, (bool)((Excel.Range)ws.Range["E8"]).Locked });
                ((Button)host.ActionsPane.Controls.Find("btnValidate", true).Single()).PerformClick();
                Assert.Equal(new[] { "Data imported", "Do you want to generate  TXT document?", "The files were saved." }, user.Messages);
                Assert.Equal("1\tAli bin Abu\tMalaysian\t020614105533\t\t01-02-2020" + rest,
                    File.ReadAllLines(Path.Combine(Environment.CurrentDirectory, "BO_Annexure.txt"))[1]);
            }
        }

        // On the BO annexure: two criteria ticked in the multi-select dialog of AF7 (double-click) go into
        // the cell comma-separated and pass the check; Generate txt writes the hidden header labels (A to AF) and each
        // row, tab-separated, to the file the user saves.
        [Fact]
        public void GenerateTxtWritesTheAnnexureToTheSavedFile()
        {
            using (User user = new User("BO_Annexure.xltx"))
            {
                TestHost host = user.host;
                Excel.Worksheet ws = Owner(host);
                user.OnForm = f =>
                {
                    if (f.Name != "AddMultipleDropdownValue") return false;
                    ListView choices = (ListView)f.Controls.Find("MulSelListView", true).Single();
                    choices.Items[0].Checked = choices.Items[2].Checked = true;
                    ((Button)f.Controls.Find("btnsubmit", true).Single()).PerformClick();
                    return true;
                };
                ((Excel.ApplicationClass)host.App).RaiseSheetBeforeDoubleClick(ws, ws.Range["AF7"]);
                string criteria = "Holds 20% or more of the shares,Appoints or removes most directors";
                Assert.Equal(criteria, Text(ws, "AF7"));
                ((Excel.Range)ws.Range["B7"]).Select();
                ((Button)host.ActionsPane.Controls.Find("btnValidate", true).Single()).PerformClick();
                Assert.Equal(new[] { "Do you want to generate  TXT document?", "The files were saved." }, user.Messages);
                string[] saved = File.ReadAllLines(Path.Combine(Environment.CurrentDirectory, "BO_Annexure.txt"));
                Assert.Equal(2, saved.Length);
                Assert.StartsWith("SerialNo\tName\tNationality\tNRIC\tPassport\tDateOfBecomingBO\tDateOfBirth\t", saved[0]);
                Assert.EndsWith("\tCriteria", saved[0]);
                Assert.Equal("1\tAli bin Abu\tMalaysian\t800101145678\t\t01-02-2020" + new string('\t', 26) + criteria, saved[1]);
            }
        }

        // The error path of Delete Cell Value and Generate txt: Delete Cell Value clears the owner's nationality (and opens the passport column it
        // had locked); Generate txt then lists the required cell left empty and writes no file.
        [Fact]
        public void ARequiredCellClearedByDeleteCellValueIsListedAndNoTxtWritten()
        {
            using (User user = new User("BO_Annexure.xltx"))
            {
                TestHost host = user.host;
                Excel.Worksheet ws = Owner(host);
                ((Excel.Range)ws.Range["C7"]).Select();
                user.Click("btndeletcell");
                Assert.Equal("", Text(ws, "C7") ?? "");
                Assert.False((bool)((Excel.Range)ws.Range["E7"]).Locked);
                ((Button)host.ActionsPane.Controls.Find("btnValidate", true).Single()).PerformClick();
                Form window = Application.OpenForms.Cast<Form>().Single(f => f.GetType().Name == "NewValidationWindow");
                DataGridView errors = (DataGridView)window.Controls.Find("dgErrorView", true).Single();
                string[] listed = errors.Rows.Cast<DataGridViewRow>().SelectMany(r => r.Cells.Cast<DataGridViewCell>()).Select(c => Convert.ToString(c.Value)).ToArray();
                Assert.Contains("Following cells Must be reported ", listed);
                Assert.Contains("Nationality", listed);
                Assert.False(File.Exists(Path.Combine(Environment.CurrentDirectory, "BO_Annexure.txt")));
                window.Close();
                window.Dispose();
            }
        }

        // One owner typed into the first row, with the passport column locked as a Malaysian owner's is.
        static Excel.Worksheet Owner(TestHost host)
        {
            Excel.Worksheet ws = (Excel.Worksheet)host.Workbook.Sheets["BO Annexure"];
            ws.Range["B7"].Value2 = "Ali bin Abu";
            ws.Range["C7"].Value2 = "Malaysian";
            ws.Range["D7"].Value2 = "800101145678";
            ws.Range["F7"].Value2 = "01-02-2020";
            ws.Range["E7"].Locked = true;
            return ws;
        }

        static string[] Column(Excel.Worksheet ws, string col, int from, int to)
        {
            return Enumerable.Range(from, to - from + 1).Select(r => Text(ws, col + r) ?? "").ToArray();
        }

        // The VSTO runtime gives each workbook's customization an AppDomain of its own, so its statics start empty; in
        // the one domain of the tests, what a workbook left in them is let go before the start and after the end.
        static TestHost Start(string template)
        {
            LetGo();
            return TestHost.StartNewFiling(template);
        }

        static void LetGo()
        {
            Assembly addIn = typeof(ThisWorkbook).Assembly;
            foreach (string field in new[] { "iFile.Globals _ThisWorkbook", "iFile.Globals _factory", "iFile.iFileCore.Classes.FilingInformationElementData _FilInfoDict",
                "iFile.iFileCore.Classes.CommonData newvalWindow",
                "iFile.iFileCore.Classes.AnnextureTemplateDetails _AnnextureTemplateElement", "iFile.iFileCore.Classes.AnnextureDropdownItems _AnnextureDropdownItem" })
            {
                string[] typeAndField = field.Split(' ');
                FieldInfo f = addIn.GetType(typeAndField[0]).GetField(typeAndField[1], BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public);
                f.SetValue(null, typeAndField[1].StartsWith("_Annexture") ? Activator.CreateInstance(f.FieldType) : null);
            }
        }

        static string Text(Excel.Worksheet ws, string cell)
        {
            return Convert.ToString(((Excel.Range)ws.Range[cell]).Value2);
        }

        // The user at the host: clicks the toolbox's pictures, answers the add-in's dialogs as OnForm says, says Yes to
        // a question and OK to a message (noted in Messages), and saves a file where the dialog proposes. The host's own
        // closer (which would cancel them) is stopped meanwhile. The dialogs are disposed at the end.
        class User : IDisposable
        {
            public readonly TestHost host;
            readonly Timer timer = new Timer { Interval = 100 };
            readonly Timer hostCloser;
            readonly List<Form> seen = new List<Form>();
            public readonly List<string> Messages = new List<string>();
            public Func<Form, bool> OnForm = f => false;

            public User(string template)
            {
                host = Start(template);
                hostCloser = (Timer)typeof(TestHost).GetField("dialogCloser", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(host);
                hostCloser.Stop();
                timer.Tick += (s, e) => Answer();
                timer.Start();
            }

            void Answer()
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (!f.Visible || seen.Contains(f)) continue;
                    var text = f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                    if (text != null)
                    {
                        seen.Add(f);
                        Messages.Add((string)text.GetValue(f));
                        Button answer = f.Controls.OfType<Button>().FirstOrDefault(b => b.Text == "Yes") ?? f.Controls.OfType<Button>().First();
                        answer.PerformClick();
                    }
                    else if (f.Text == "Save TXT document")
                    {
                        // The file name box holds the proposed name; the file goes to the test's folder.
                        seen.Add(f);
                        TestHost.AnswerFileDialog(f, Path.Combine(Environment.CurrentDirectory, "BO Annexure.txt"));
                    }
                    else if (f.Modal && OnForm(f)) seen.Add(f);
                }
            }

            public bool Submit(Form f, string box, string value, string button)
            {
                f.Controls.Find(box, true).Single().Text = value;
                // Clicked from the dialog's own loop, after this tick: the click's work may show a message to answer.
                Button b = (Button)f.Controls.Find(button, true).Single();
                f.BeginInvoke(new Action(b.PerformClick));
                return true;
            }

            public void Click(string control)
            {
                Control c = host.ActionsPane.Controls.Find(control, true).Single();
                typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { EventArgs.Empty });
            }

            public void Dispose()
            {
                timer.Stop();
                foreach (Form f in seen) f.Dispose();
                hostCloser.Start();
                host.Finish();
                LetGo();
            }
        }
    }
}
