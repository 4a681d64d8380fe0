using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using iFile.iFileCustom.Utility;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;
using static iFile.Tests.TestHost;

namespace iFile.Tests
{
    public class HostJobsTests
    {
        // Submit of the filing information on another taxonomy retains the filing's data for FilingInformation.exe:
        // the retain package holds the instance of the values typed in and ToolInfo.xml as FilingInformation.exe reads
        // it (each Task's Parameters straight after it: the language, then the package).
        [Fact]
        public void TaxonomySwitchRetainsTheDataForFilingInformation()
        {
            TestHost host = TestHost.StartNewFiling();
            Excel.Worksheet ws = (Excel.Worksheet)host.Workbook.Sheets["Statementofincome"];
            ws.Range["E10"].Value2 = "B01"; // the typed branch of the value column
            ws.Range["E" + Row(ws, "Revenue")].Value2 = 1000;

            // What Submit runs when the answers name another taxonomy, before it starts FilingInformation.exe.
            Type generate = typeof(ThisWorkbook).Assembly.GetType("iFile.iFileCore.Classes.GenerateInstance");
            object instance = Activator.CreateInstance(generate, true, false);
            generate.GetMethod("GenerateInstanceForTaxonomySwitch").Invoke(instance, null);
            Assert.Null(generate.GetField("externalException").GetValue(instance));
            using (ZipArchive zip = ZipFile.OpenRead(Path.Combine("Data", "iFile2Temp", "DM", "iFile_Retain.zip")))
            {
                XElement task = XDocument.Load(zip.GetEntry("ToolInfo.xml").Open()).Root.Element("Task");
                Assert.Equal("Parameters", ((XElement)task.FirstNode).Name.LocalName);
                Assert.Equal(new[] { "en", "FS" }, task.Descendants("Parameter").Select(p => (string)p.Attribute("Value")));
                using (StreamReader reader = new StreamReader(zip.Entries.Single(e => e.Name != "ToolInfo.xml" && e.Name != "LayoutProperty.xml").Open()))
                {
                    Assert.Contains(">1000</smp:Revenue>", reader.ReadToEnd());
                }
            }
            host.Finish();
        }

        // From the toolbox, with the shipped sheets (Patch): Edit Filing Information, the open questions answered and
        // the period moved into 2023, Submit. The answers name the 2017 form version's entry point, another taxonomy, so
        // the filing is retained and FilingInformation.exe is started on it: it takes every answer from the retained
        // instance, asks nothing, and leaves them for the new filing, which is of the 2017 version and gets the retained
        // values back on its sheets: the note's value and the scoping answer.
        [Fact]
        public void EditedFilingInformationIntoAnotherVersionGivesANewFilingWithTheRetainedValues()
        {
            TestHost host = TestHost.StartNewFiling(patch: "Patch");
            Excel.Worksheet ppe = (Excel.Worksheet)host.Workbook.Sheets["NotePropertyPlantAndEquipment"];
            ppe.Range["E" + Row(ppe, "PropertyPlantAndEquipmentAtCost")].Value2 = 500;
            // The user answers the open questions one at a time, then submits (the host's dialog closer, which would
            // cancel the questionnaire, waits meanwhile).
            Timer closer = (Timer)typeof(TestHost).GetField("dialogCloser", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(host);
            closer.Stop();
            string[][] answers = { new[] { "Is this the first set of financial statements", "Yes" }, new[] { "Type of submission", "Amendment" },
                new[] { "Country of incorporation", "Singapore" }, new[] { "Does the entity have subsidiaries", "No" },
                new[] { "Current reporting period start date", "01/01/2023" }, new[] { "Current reporting period end date", "31/12/2023" } };
            int step = 0;
            Timer answer = new Timer { Interval = 500 };
            answer.Tick += (s, e) =>
            {
                Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "FilingInformationWin" && f.Visible);
                if (form == null) return;
                DataGridView grid = (DataGridView)form.Controls.Find("dgFilingInfo", true).Single();
                if (step < answers.Length)
                {
                    grid.Rows.Cast<DataGridViewRow>().Single(r => Convert.ToString(r.Cells[1].Value) == answers[step][0]).Cells[2].Value = answers[step][1];
                    step++;
                    return;
                }
                answer.Stop();
                ((Button)form.Controls.Find("btnSubmit", true).Single()).PerformClick();
            };
            answer.Start();
            Click(host, "pbxEditFiling");
            answer.Stop();
            closer.Start();

            // FilingInformation.exe, run on the retained filing, writes the answers for the new filing and ends.
            string written = Path.Combine("Data", "FilingInformation.xml");
            for (int i = 0; i < 900 && !File.Exists(written); i++)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(100);
            }
            Assert.True(File.Exists(written), string.Join("; ", host.Dialogs));
            string[] items = XDocument.Load(written).Descendants("item").Select(i => (string)i.Attribute("question") + "=" + (string)i.Attribute("value")).ToArray();
            Assert.Subset(new System.Collections.Generic.HashSet<string>(items), new System.Collections.Generic.HashSet<string> { "fi_ReportName=FS-MFRS",
                "smp_IsFirstFinancialStatements=Yes", "smp_TypeOfSubmission=Amendment", "fi_CountryOfIncorporation=SG", "fi_PriorPeriodEndDate=31/12/2023", "TaxonomyPath=filinginfo/filinginfo-entry-2017.xsd" });
            // The new filing (/t iFile.xltx) in the folder where FilingInformation.exe left the answers and the retained filing.
            string left = Path.Combine(Path.GetTempPath(), "ifile-left-" + Guid.NewGuid().ToString("N"));
            TestHost.CopyFolder(Path.Combine("Data", "iFile2Temp"), Path.Combine(left, "iFile2Temp"));
            File.Copy(written, Path.Combine(left, "FilingInformation.xml"));
            host.Finish();
            host = TestHost.StartNewFiling(answers: left, patch: "Patch");
            Directory.Delete(left, true);
            Assert.Equal(" - 2017", Convert.ToString(((Excel.Worksheet)host.Workbook.Sheets["Content Page"]).Range["B4"].Value2));
            ppe = (Excel.Worksheet)host.Workbook.Sheets["NotePropertyPlantAndEquipment"];
            Assert.Equal(500.0, ppe.Range["E" + Row(ppe, "PropertyPlantAndEquipmentAtCost")].Value2);
            Assert.Contains("smp_HasSubsidiaries=" + ((Excel.Worksheet)host.Workbook.Sheets["SOF"]).Range["E14"].Value2, items);
            host.Finish();
        }

        // With the shipped sheets and element links (Patch), the note's text block has a "See details" link to the
        // statement of income's sales: while the statement is not ticked in, following it offers nothing ("No link
        // found"); ticked in, the statement has one at its sales, and following the note's offers the statement,
        // which, chosen, is shown with the sales' row selected.
        [Fact]
        public void SeeDetailsLinksTheSalesAndTheirNote()
        {
            TestHost host = TestHost.StartNewFiling(patch: "Patch");
            Excel.Worksheet note = (Excel.Worksheet)host.Workbook.Sheets["FullSetOfFinancialStatements"];
            Excel.Hyperlink link = note.Hyperlinks.Cast<Excel.Hyperlink>().Single(h => h.Range.Row == Row(note, "NotesOnIncomeStatementTextBlock"));
            note.Activate();
            link.Range.Select();
            ((dynamic)host.App).RaiseSheetFollowHyperlink(note, link);
            Assert.Contains(host.Dialogs, d => d.Contains("No link found"));
            host.Dialogs.Clear();

            ApplyTemplates(host, true);
            Excel.Worksheet ws = (Excel.Worksheet)host.Workbook.Sheets["Statementofincome"];
            note = (Excel.Worksheet)host.Workbook.Sheets["FullSetOfFinancialStatements"];
            // Each link lies right of its table, on the line item's row.
            Assert.Equal("See details", ws.Hyperlinks.Cast<Excel.Hyperlink>().Single(h => h.Range.Row == Row(ws, "Revenue")).TextToDisplay);
            link = note.Hyperlinks.Cast<Excel.Hyperlink>().Single(h => h.Range.Row == Row(note, "NotesOnIncomeStatementTextBlock"));
            Assert.Equal("See details", link.TextToDisplay);
            note.Activate();
            link.Range.Select();
            ((dynamic)host.App).RaiseSheetFollowHyperlink(note, link);
            Assert.DoesNotContain(host.Dialogs, d => d.Contains("No link found"));
            // The popup's choice (a context menu the program shows at the cursor).
            System.Collections.IEnumerable strips = (System.Collections.IEnumerable)typeof(ToolStripManager).GetField("toolstrips", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
            strips.Cast<WeakReference>().Select(w => w.Target).OfType<ToolStripDropDown>().Where(t => t.Visible).SelectMany(t => t.Items.Cast<ToolStripItem>()).Single(i => i.Text == "Statementofincome : smp_Revenue").PerformClick();
            Assert.Equal("Statementofincome", ((Excel.Worksheet)host.Workbook.ActiveSheet).Name);
            Assert.Equal(Row(ws, "Revenue"), ((Excel.Range)((dynamic)host.App).ActiveCell).Row);
            host.Finish();
        }

        // An optional statement unticked in View Templates is removed by Update Template (answered Yes), and
        // ticked again it is generated again.
        [Fact]
        public void UntickedStatementIsRemovedAndTickedAgainIsGenerated()
        {
            TestHost host = TestHost.StartNewFiling();
            // The sample's sheet list with the statement of income optional, as the program ships it in Patch/.
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Patch", "filinginfo-entry", "TableXml.xml"), Path.Combine("Patch", "filinginfo-entry", "TableXml.xml"), true);

            ApplyTemplates(host, false);
            Assert.DoesNotContain("Statementofincome", Sheets(host));
            ApplyTemplates(host, true);
            Assert.Contains("Statementofincome", Sheets(host));
            Assert.True(Row((Excel.Worksheet)host.Workbook.Sheets["Statementofincome"], "Revenue") > 0);
            host.Finish();
        }

        // In a restated filing (a prior-to-prior period end date given), a statement whose sheet list entry has no
        // customization of its own, only its table's, is generated again when ticked in View Templates.
        [Fact]
        public void StatementWithOnlyItsTablesCustomizationIsGeneratedInARestatedFiling()
        {
            TestHost host = TestHost.StartNewFiling();
            XDocument tableXml = XDocument.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Patch", "filinginfo-entry", "TableXml.xml"));
            XElement sheet = tableXml.Root.Elements("Sheet").Single(s => (string)s.Attribute("SheetName") == "Statementofincome");
            XElement customization = sheet.Element("Customization");
            customization.Remove();
            sheet.Element("Layout").AddFirst(customization);
            tableXml.Save(Path.Combine("Patch", "filinginfo-entry", "TableXml.xml"));
            ((Excel.Worksheet)host.Workbook.Sheets["Startup"]).Range["B6"].Value2 = "2022-12-31";

            ApplyTemplates(host, false);
            // Ticked again with the host's dialog closer on, which notes a failure's message.
            Click(host, "pbViewTemplates");
            TreeView tree = (TreeView)host.ActionsPane.Controls.Find("treeViewSheets", true).Single();
            tree.Nodes.Cast<TreeNode>().SelectMany(n => n.Nodes.Cast<TreeNode>()).Single(n => n.Text.Contains("Statement of income")).Checked = true;
            ((Button)host.ActionsPane.Controls.Find("btnApply", true).Single()).PerformClick();
            Assert.Equal(new[] { "Save workbook: " }, host.Dialogs);
            Assert.Contains("Statementofincome", Sheets(host));
            host.Finish();
        }

        // The filing information sheet starts in its minimum-requirement view; View Templates > Switch View, its
        // row ticked Full view, Apply Changes: the switch ends without an error, the sheet shows the elements the minimum
        // list leaves out and keeps its period and the startup answers.
        [Fact]
        public void SwitchViewShowsTheFullTaxonomyList()
        {
            TestHost host = TestHost.StartNewFiling();
            Assert.Throws<InvalidOperationException>(() => Row((Excel.Worksheet)host.Workbook.Sheets["Filinginformation"], "TypeOfSubmission"));
            Click(host, "pbViewTemplates");
            Timer apply = new Timer { Interval = 100 };
            apply.Tick += (s, e) =>
            {
                Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "SwitchViewOption");
                if (form == null) return;
                apply.Stop();
                DataGridView grid = (DataGridView)form.Controls.Find("dgFullView", true).Single();
                typeof(DataGridView).GetMethod("OnCellContentClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(grid, new object[] { new DataGridViewCellEventArgs(1, 1) });
                ((Button)form.Controls.Find("btnApplyChanges", true).Single()).PerformClick();
            };
            apply.Start();
            Click(host, "btnSwitchView");
            apply.Stop();
            Assert.DoesNotContain(host.Dialogs, d => d.Contains("An error occurred"));
            Excel.Worksheet ws = (Excel.Worksheet)host.Workbook.Sheets["Filinginformation"];
            Assert.True(Row(ws, "TypeOfSubmission") > 0);
            Assert.Equal("Sample Berhad", Convert.ToString(ws.Range["E" + Row(ws, "EntityName")].Value2));
            Assert.Equal("01/01/2024", Convert.ToString(ws.Range["E" + Enumerable.Range(1, 30).First(r => Convert.ToString(ws.Range["C" + r].Value2) == "#STDT#")].Value2));
            host.Finish();
        }

        // From the sheet: a new filing's filing information sheet shows, in row 3, the view-switch link right of
        // the "Edit Filing Information" link; following it switches the sheet to the full taxonomy list.
        [Fact]
        public void FilingInformationSwitchLinkSwitchesTheView()
        {
            TestHost host = TestHost.StartNewFiling();
            Excel.Worksheet ws = (Excel.Worksheet)host.Workbook.Sheets["Filinginformation"];
            Excel.Hyperlink[] links = ws.Hyperlinks.Cast<Excel.Hyperlink>().Where(h => h.Range.Row == 3).ToArray();
            Excel.Hyperlink edit = links.Single(h => h.TextToDisplay == "Edit Filing Information");
            Excel.Hyperlink swtch = links.Single(h => h.TextToDisplay == "Minimum requirement list - Switch to Full taxonomy list");
            Assert.True(swtch.Range.Column > edit.Range.Column);

            ws.Activate();
            ((dynamic)host.App).RaiseSheetFollowHyperlink(ws, swtch);
            ws = (Excel.Worksheet)host.Workbook.Sheets["Filinginformation"];
            Assert.Contains(Enumerable.Range(1, 40), r => Convert.ToString(ws.Range["A" + r].Value2).EndsWith("#smp_TypeOfSubmission"));
            Assert.Contains(ws.Hyperlinks.Cast<Excel.Hyperlink>(), h => h.TextToDisplay == "Full taxonomy list - Switch to Minimum requirement list");
            host.Finish();
        }

        // Delete Cell Value clears the selected value cell only; Clear Sheet Data (answered Yes) clears the
        // sheet's values and keeps its line items.
        [Fact]
        public void DeleteCellValueAndClearSheetDataClearTheValues()
        {
            TestHost host = TestHost.StartNewFiling();
            Excel.Worksheet ws = (Excel.Worksheet)host.Workbook.Sheets["Statementofincome"];
            ws.Activate();
            string revenue = "E" + Row(ws, "Revenue"), cost = "E" + Row(ws, "CostOfSales");
            ws.Range[revenue].Value2 = 1000;
            ws.Range[cost].Value2 = 400;
            ws.Range[revenue].Select();
            Click(host, "btndeletcell");
            Assert.Null(ws.Range[revenue].Value2);
            Assert.Equal(400.0, Convert.ToDouble(ws.Range[cost].Value2));

            AnsweringYes(host, () => Click(host, "pbClearTemplateData"));
            Assert.True(string.IsNullOrEmpty(Convert.ToString(ws.Range[cost].Value2)));
            Assert.Equal("Cost of sales", Convert.ToString(ws.Range["D" + Row(ws, "CostOfSales")].Value2).Trim());
            host.Finish();
        }

        // With the company and serial labels (ClearSheetData's IsDeUsrSrLbl): the label and serial-number columns
        // are shown, the values cleared, the unit and serial placeholders found by name (the unit-scale row is the top
        // unit), and the columns taken away again.
        [Fact]
        public void ClearSheetDataWithLabelsHidesTheLabelColumnsAgain()
        {
            TestHost host = TestHost.StartNewFiling();
            Excel.Worksheet ws = (Excel.Worksheet)host.Workbook.Sheets["Statementofincome"];
            ws.Activate();
            ws.Range["E18"].Value2 = 1000;
            new ActionToolMenu().ClearSheetData(true, ws);
            Assert.Null(ws.Range["E18"].Value2);
            Assert.Equal(new[] { "#PRIM#", null, "#TABLE#" }, new[] { "D8", "E8", "F8" }.Select(c => (string)ws.Range[c].Value2));
            host.Finish();
        }

        // Toolbox > Print prints the active sheet; with no printer, to the sheet's name + ".txt" beside the workbook
        // (a new filing, not saved yet: the current folder).
        [Fact]
        public void PrintWritesTheActiveSheet()
        {
            TestHost host = TestHost.StartNewFiling();
            ((Excel.Worksheet)host.Workbook.Sheets["Directors"]).Activate();
            Click(host, "pbPrintTemplate");
            Assert.Contains("Name of director", File.ReadAllText("Directors.txt"));
            host.Finish();
        }

        // View Templates, the statement of income ticked or unticked, Update Template; the question whether to remove
        // the unticked sheets answered Yes.
        static void ApplyTemplates(TestHost host, bool tick)
        {
            Click(host, "pbViewTemplates");
            TreeView tree = (TreeView)host.ActionsPane.Controls.Find("treeViewSheets", true).Single();
            TreeNode node = tree.Nodes.Cast<TreeNode>().SelectMany(n => n.Nodes.Cast<TreeNode>()).Single(n => n.Text.Contains("Statement of income"));
            node.Checked = tick;
            AnsweringYes(host, () => ((Button)host.ActionsPane.Controls.Find("btnApply", true).Single()).PerformClick());
        }

        // Runs a step whose question (a message box) is answered Yes.
        static void AnsweringYes(TestHost host, Action step)
        {
            Timer closer = (Timer)typeof(TestHost).GetField("dialogCloser", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(host);
            closer.Stop();
            Timer yes = new Timer { Interval = 100 };
            yes.Tick += (s, e) =>
            {
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal && f.GetType().Name == "MessageBoxForm");
                Button button = box == null ? null : box.Controls.OfType<Button>().FirstOrDefault(b => b.Text.Replace("&", "") == "Yes");
                if (button == null) return;
                yes.Stop();
                button.PerformClick();
            };
            yes.Start();
            step();
            yes.Stop();
            closer.Start();
        }

        // Toolbox > Fetch Master Data starts from the backups of the shipped dropdown lists and writes them back
        // with what the service gave; a service that cannot be reached gives nothing, and the ID types of Individual
        // and Body corporate stay as shipped.
        [Fact]
        public void FetchMasterDataKeepsTheIdTypeListsWhenTheServiceGivesNothing()
        {
            TestHost host = TestHost.StartNewFiling();
            string service = FilingInformation.WebServiceMethods.NonSSOWebService;
            FilingInformation.WebServiceMethods.NonSSOWebService = "http://127.0.0.1:9/";
            try
            {
                Click(host, "FetchMaster_Btnbox");
            }
            finally
            {
                FilingInformation.WebServiceMethods.NonSSOWebService = service;
            }
            XElement lists = XDocument.Load(Path.Combine("Data", "DynamicDropdownCustomizations.xml")).Root;
            Assert.Equal(new[] { "Individual:MyKad", "Body corporate:Company registration number" },
                lists.Descendants("Parent").Select(p => (string)p.Attribute("Value") + ":" + string.Join(",", p.Elements("Child").Select(c => (string)c.Attribute("Value")))));
            host.Finish();
        }

        static string[] Sheets(TestHost host)
        {
            return host.Workbook.Sheets.Cast<Excel.Worksheet>().Select(s => s.Name).ToArray();
        }

        // The row of a line item, found by its element (the row's reference in column A).
        static int Row(Excel.Worksheet ws, string element)
        {
            return Enumerable.Range(1, 200).First(r => Convert.ToString(ws.Range["A" + r].Value2).Split('@')[0].EndsWith("#smp_" + element));
        }
    }
}
