using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Xml.Linq;
using System.Reflection;
using System.Windows.Forms;
using iFile.iFileCustom.UI.Forms;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;
using static iFile.Tests.TestHost;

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
            Select(host, "Statementofincome", "E18");

            Click(host, "pictureBoxannexture");

            Assert.Contains(": Invalid cell to add rows", host.Dialogs);
            Assert.DoesNotContain(Application.OpenForms.Cast<Form>(), f => f.GetType().Name == "AddAnnextureForm");
            host.Finish();
        }

        // The review copy button opens the "Human Readable Output" window with the cover (company name,
        // year end), the table of contents and the statements' line items reported, with their values.
        [Fact]
        public void ReviewCopyShowsTheCoverAndTheTableOfContents()
        {
            TestHost host = TestHost.StartNewFiling();
            Excel.Worksheet ws = (Excel.Worksheet)host.Workbook.Sheets["Statementofincome"];
            ws.Range["E" + ValidationJobsTests.Row(ws, "Cost of sales")].Value2 = "400";
            ws.Range["E" + ValidationJobsTests.Row(ws, "Total gross profit")].Value2 = "700";

            string text = Report(host, "pbReviewCopy");
            Assert.Contains("Company Name: Sample Berhad", text);
            Assert.Contains("Year ended 31 December 2024", text);
            Assert.Contains("Table of Contents", text);
            Assert.Contains("STATEMENT OF INCOME", text);
            Assert.Contains("Cost of sales 400.00 Total gross profit 700.00", text);
            Assert.DoesNotContain("Basic earnings per share", text);
            Assert.Equal(new[] { "Save workbook: " }, host.Dialogs);
            host.Finish();
        }

        // The AGM copy names the company on its cover next to the registration number, and its body is the
        // text typed into the text block of the full set of financial statements.
        [Fact]
        public void AgmCopyNamesTheCompanyOnItsCover()
        {
            TestHost host = TestHost.StartNewFiling();
            Excel.Worksheet ws = (Excel.Worksheet)host.Workbook.Sheets["FullSetOfFinancialStatements"];
            ws.Activate();
            Click(host, "btnToolBox");
            string cell = "E" + ValidationJobsTests.Row(ws, "Notes on the income statement");
            ws.Range[cell].Select();
            Select(host, "FullSetOfFinancialStatements", cell);
            Click(host, "btnRtx");
            FrmHtmlEditor editor = Application.OpenForms.OfType<FrmHtmlEditor>().Single(f => f.Text == "Note Textblock");
            editor.EditorControl.Controls.OfType<RichTextBox>().Single().Text = "The directors approved these statements.";
            Control save = editor.Controls.Find("btnSave", true).Single();
            typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(save, new object[] { EventArgs.Empty });
            editor.Close();

            string text = Report(host, "pbSaveAgmCopy");
            Assert.Contains("Company Name: Sample Berhad Registration Number: 201901000001", text);
            Assert.Contains("The directors approved these statements.", text);
            Assert.Equal(new[] { "Save workbook: " }, host.Dialogs);
            host.Finish();
        }

        // The report the toolbox button named opens: its text; the report window is closed again.
        static string Report(TestHost host, string button)
        {
            Click(host, button);
            string text = ReportText();
            CloseReport();
            return text;
        }

        // The proxy settings the user saves in the proxy window come back when the window is opened again.
        [Fact]
        public void ProxySettingsAreSavedAndReadBack()
        {
            TestHost host = TestHost.StartNewFiling();
            string[] shown = null;
            OnWindow("Proxy Settings", f =>
            {
                ((CheckBox)f.Controls.Find("chkUseProxy", true).Single()).Checked = true;
                f.Controls.Find("txtServer", true).Single().Text = "proxy.example.com";
                f.Controls.Find("txtPort", true).Single().Text = "3128";
                ((Button)f.Controls.Find("btnSave", true).Single()).PerformClick();
            });
            Click(host, "pbxProxSet");
            OnWindow("Proxy Settings", f =>
            {
                shown = new[] { ((CheckBox)f.Controls.Find("chkUseProxy", true).Single()).Checked.ToString(), f.Controls.Find("txtServer", true).Single().Text, f.Controls.Find("txtPort", true).Single().Text };
                f.Close();
            });
            Click(host, "pbxProxSet");

            Assert.Equal(new[] { "True", "proxy.example.com", "3128" }, shown);
            host.Finish();
        }

        // What the user does in a window once it is open (before the host's dialog closer sees it).
        static void OnWindow(string title, Action<Form> act)
        {
            Timer timer = new Timer { Interval = 20 };
            timer.Tick += (s, e) =>
            {
                Form proxy = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == title);
                if (proxy == null) return;
                timer.Stop();
                act(proxy);
            };
            timer.Start();
        }

        // Generate XBRL document writes an instance of the values typed in: their context (the period of the
        // filing), their unit and the facts (the filing information's first), against the form's entry point.
        [Fact]
        public void GenerateXbrlDocumentWritesTheContextsUnitsAndFactsTypedIn()
        {
            TestHost host = TestHost.StartNewFiling();
            // Writing the instance, the add-in makes its own folder the current one (CommonData.convertIntoXHTML), as
            // the host's folder is: the filing works from there from the start.
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            Excel.Worksheet ws = (Excel.Worksheet)host.Workbook.Sheets["Statementofincome"];
            Assert.Equal("Total", Convert.ToString(ws.Range["E10"].Value2));
            ws.Range["E10"].Value2 = "B01"; // the typed branch of the value column
            ws.Range["E18"].Value2 = "1000";
            ws.Range["E19"].Value2 = "400";
            ws.Range["E20"].Value2 = "600";
            ws.Range["E21"].Value2 = "0.25"; // basic earnings per share, a decimal: unit pure, two decimals

            string zipPath;
            string instance = GenerateDocument(host, out zipPath);
            File.Delete(zipPath);
            XNamespace xbrli = "http://www.xbrl.org/2003/instance", smp = "http://www.example.com/sample/2024/core", xlink = "http://www.w3.org/1999/xlink";
            XElement root = XElement.Parse(instance);
            Assert.Equal("filinginfo/filinginfo-entry.xsd", (string)root.Element((XNamespace)"http://www.xbrl.org/2003/linkbase" + "schemaRef").Attribute(xlink + "href"));
            // Two contexts of the filing's period: the filing information's, and the statement's with its branch.
            XElement[] contexts = root.Elements(xbrli + "context").ToArray();
            Assert.Equal(2, contexts.Length);
            Assert.All(contexts, c => Assert.Equal(new[] { "2024-01-01", "2024-12-31" }, c.Descendants().Where(e => e.Name.LocalName.EndsWith("Date")).Select(e => e.Value)));
            Assert.Equal(new[] { "iso4217:MYR", "xbrli:pure" }, root.Elements(xbrli + "unit").Select(u => u.Element(xbrli + "measure").Value));
            Assert.Equal(new[] { "EntityName=Sample Berhad", "EntityRegistrationNumber=201901000001", "CurrentPeriodStartDate=2024-01-01", "CurrentPeriodEndDate=2024-12-31", "Revenue=1000", "CostOfSales=400", "GrossProfit=600", "EarningsPerShare=0.25" },
                root.Elements().Where(e => e.Name.Namespace == smp).Select(e => e.Name.LocalName + "=" + e.Value));
            Assert.Equal("2", (string)root.Element(smp + "EarningsPerShare").Attribute("decimals"));
            Assert.Equal(new[] { "", "", "", "", "B01", "B01", "B01", "B01" }, root.Elements().Where(e => e.Name.Namespace == smp)
                .Select(e => contexts.Single(c => (string)c.Attribute("id") == (string)e.Attribute("contextRef")).Descendants(smp + "BranchCode").Select(b => b.Value).SingleOrDefault() ?? ""));
            host.Finish();
        }

        // Generate XBRL document, the zip saved under the name offered in the current folder (the host's dialog closer,
        // which would cancel the save prompt, waits meanwhile); the instance in it.
        static string GenerateDocument(TestHost host, out string zipPath)
        {
            string zip = zipPath = Path.GetFullPath("FS-MFRS_201901000001_20241231.zip");
            File.Delete(zip);
            Timer closer = (Timer)typeof(TestHost).GetField("dialogCloser", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(host);
            closer.Stop();
            OnWindow("Save XBRL document", f =>
            {
                closer.Start();
                AnswerFileDialog(f, zip);
            });
            Click(host, "pbGenerateXbrlDocument");

            Assert.Contains("MBRS Preparation Tool: The file was saved.", host.Dialogs);
            using (ZipArchive archive = ZipFile.OpenRead(zip))
            using (StreamReader reader = new StreamReader(archive.Entries.Single().Open()))
            {
                return reader.ReadToEnd();
            }
        }

        // Importing the filing's XBRL document for all periods, back into the filing. On the host's layout of the
        // statement (DomainPatch: segment columns E Retail, F Wholesale, G Total) its facts carry the segment and the
        // branch typed in (a typed member); the import takes the axes of the layout's domain placeholders (the branch row
        // among them, PriorYearData.GetAxis), so each value goes back into the column whose segment and branch cells
        // name its own. (The statement's line items, basic EPS among them, are those of the taxonomy's TypedAxisDefaults
        // role, so a new filing's branch cells start at the default, Total, which reports them without a branch.)
        [Fact]
        public void ImportCurrentPeriodPutsTheBranchsValuesBackInItsColumn()
        {
            TestHost host = TestHost.StartNewFiling(patch: "DomainPatch");
            // The filing's XBRL document, written as Generate XBRL document writes it (from the add-in's folder, see there), then the
            // values cleared.
            string filingFolder = Environment.CurrentDirectory;
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            Excel.Worksheet ws = (Excel.Worksheet)host.Workbook.Sheets["Statementofincome"];
            Assert.Equal("Total", Convert.ToString(ws.Range["E10"].Value2));
            ws.Range["E10"].Value2 = "B01"; // the typed branches of the Retail and Wholesale columns; Total's stays Total
            ws.Range["F10"].Value2 = "B02";
            ws.Range["E18"].Value2 = "1000";
            ws.Range["E19"].Value2 = "400";
            ws.Range["E20"].Value2 = "600";
            ws.Range["F18"].Value2 = "2000";
            ws.Range["F19"].Value2 = "800";
            ws.Range["F20"].Value2 = "1200";
            ws.Range["G18"].Value2 = "3000";
            ws.Range["G19"].Value2 = "1200";
            ws.Range["G20"].Value2 = "1800";
            ws.Range["G21"].Value2 = "0.44"; // basic EPS
            string instance;
            string document = GenerateDocument(host, out instance);
            Assert.Contains("typedMember", document);
            ws.Range["E18:G21"].Value2 = null;
            Environment.CurrentDirectory = filingFolder;
            // The user picks the document, confirms the import and answers the result (the host's dialog closer, which
            // would cancel them, waits meanwhile).
            Timer closer = (Timer)typeof(TestHost).GetField("dialogCloser", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(host);
            closer.Stop();
            OnWindow("Import XBRL for all periods", f =>
            {
                AnswerFileDialog(f, instance);
            });
            Timer confirm = OnMessage("The data of the current template will be replaced", "OK");
            Timer placed = OnMessage("All elements of the imported file were placed in the template.", "OK");
            Timer unplaced = OnMessage("Some elements of the imported file have no place in the template.", "No");

            Click(host, Captioned(host, "Import XBRL Document"));
            closer.Start();

            bool answered = !confirm.Enabled && !placed.Enabled && unplaced.Enabled;
            foreach (Timer t in new[] { confirm, placed, unplaced }) t.Stop();
            Assert.True(answered);
            Assert.Equal(new[] { "Retail", "B01", "1000", "400", "600" }, new[] { "E9", "E10", "E18", "E19", "E20" }.Select(a => Convert.ToString(ws.Range[a].Value2)));
            Assert.Equal(new[] { "Wholesale", "B02", "2000", "800", "1200" }, new[] { "F9", "F10", "F18", "F19", "F20" }.Select(a => Convert.ToString(ws.Range[a].Value2)));
            Assert.Equal(new[] { "Total", "Total", "3000", "1200", "1800", "0.44" }, new[] { "G9", "G10", "G18", "G19", "G20", "G21" }.Select(a => Convert.ToString(ws.Range[a].Value2)));
            File.Delete(instance);
            host.Finish();
        }

        // Importing last year's filing (the sample instance as the company's 2023 filing, with its directors'
        // tuple) for the prior period runs through: the statement has no prior period column, so its values are offered
        // as elements without a place, and this year's value stays.
        [Fact]
        public void ImportPriorYearPutsLastYearsValuesInThePriorPeriodColumn()
        {
            TestHost host = TestHost.StartNewFiling();
            // The sample instance as the company's filing package of the form FS-MFRS for 2023: a zip holding the
            // instance, whose schemaRef names the form's entry point (the import finds the form by it).
            string instance = Path.GetFullPath("prior-filing.zip");
            File.Delete(instance);
            using (ZipArchive zip = ZipFile.Open(instance, ZipArchiveMode.Create))
            using (StreamWriter writer = new StreamWriter(zip.CreateEntry("prior-instance.xml").Open()))
            {
                writer.Write(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "instance", "sample-instance.xml"))
                    .Replace("../taxonomy/sample-entry.xsd", "filinginfo/filinginfo-entry.xsd").Replace("2024", "2023")
                    .Replace("Contoh Berhad", "Sample Berhad").Replace("201901000123", "201901000001")
                    // A fact of two members, wholesale and the branch JB03 (no column names that branch).
                    .Replace("  <xbrli:unit id=\"MYR\">", "  <xbrli:context id=\"WS_JB03\"><xbrli:entity><xbrli:identifier scheme=\"http://www.example.com/entity\">201901000001</xbrli:identifier><xbrli:segment>"
                        + "<xbrldi:explicitMember dimension=\"smp:SegmentAxis\">smp:WholesaleMember</xbrldi:explicitMember><xbrldi:typedMember dimension=\"smp:BranchAxis\"><smp:BranchCode>JB03</smp:BranchCode></xbrldi:typedMember>"
                        + "</xbrli:segment></xbrli:entity><xbrli:period><xbrli:startDate>2023-01-01</xbrli:startDate><xbrli:endDate>2023-12-31</xbrli:endDate></xbrli:period></xbrli:context>\n  <xbrli:unit id=\"MYR\">")
                    .Replace("  <smp:Cash ", "  <smp:GrossProfit contextRef=\"WS_JB03\" unitRef=\"MYR\" decimals=\"0\">3999</smp:GrossProfit>\n  <smp:Cash "));
            }
            Excel.Worksheet ws = (Excel.Worksheet)host.Workbook.Sheets["Statementofincome"];
            Assert.Equal("Total", Convert.ToString(ws.Range["E10"].Value2));
            ws.Range["E10"].Value2 = "B01"; // the typed branch of the value column
            ws.Range["E18"].Value2 = "1100";
            // The user picks the document and confirms the import (the host's dialog closer, which would cancel them,
            // waits meanwhile).
            Timer closer = (Timer)typeof(TestHost).GetField("dialogCloser", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(host);
            closer.Stop();
            OnWindow("Import XBRL for prior period", f =>
            {
                AnswerFileDialog(f, instance);
            });
            Timer confirm = OnMessage("The data of the current template will be replaced", "OK");
            Timer result = OnMessage("Some elements of the imported file have no place in the template.", "Yes");

            Click(host, Captioned(host, "Import Prior Year Data"));
            closer.Start();

            // The statement has this year's column only, and the toolbox's import adds no columns: last year's values
            // are offered as elements without a place; this year's stay as they are.
            bool answered = !confirm.Enabled && !result.Enabled;
            confirm.Stop();
            result.Stop();
            Assert.True(answered);
            Assert.Equal(new[] { "Save workbook: " }, host.Dialogs);
            Assert.Equal(new object[] { 1100.0, null, null }, new[] { "E18", "E19", "F18" }.Select(a => ws.Range[a].Value2));
            // The list of elements without a place shows the two-member fact's element (its name and context) and value on its row.
            Form list = Application.OpenForms.Cast<Form>().Single(f => f.Name == "UnMatchedElement");
            DataGridViewRow row = Controls(list).OfType<DataGridView>().Single().Rows.Cast<DataGridViewRow>()
                .First(r => r.Cells.Cast<DataGridViewCell>().Any(c => Equals(c.Value, "3999")));
            Assert.Equal(new object[] { "GrossProfitWS_JB03", "3999" }, new[] { "clmElementName", "clmValue" }.Select(c => row.Cells[c].Value));
            // The user exports the list to a workbook and closes the list: within a few seconds the export says it is
            // complete, and the workbook holds that row.
            string export = Path.GetFullPath("unmatched.xls");
            OnWindow("Save As", f => AnswerFileDialog(f, export));
            Click(list, "btnExport");
            list.Close();
            for (int i = 0; i < 100 && !host.Dialogs.Any(d => d.Contains("The export is complete.")); i++)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(50);
            }
            Assert.Contains(host.Dialogs, d => d.Contains("The export is complete."));
            Excel.Worksheet exported = (Excel.Worksheet)new Excel.Application().Workbooks.Open(export).Sheets[1];
            Assert.Contains(Enumerable.Range(3, 20), r => Row(exported, r, "B", "C").SequenceEqual(new[] { "GrossProfitWS_JB03", "3999" }));
            File.Delete(export);
            File.Delete(instance);
            host.Finish();
        }

        // The toolbox button the user knows by its caption (its tooltip): its name.
        static string Captioned(TestHost host, string caption)
        {
            Control toolbox = host.ActionsPane.Controls.Find("Toolbox", true).Single();
            ToolTip tip = (ToolTip)toolbox.GetType().GetField("toolTip", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(toolbox);
            return Controls(toolbox).OfType<PictureBox>().Single(p => tip.GetToolTip(p) == caption).Name;
        }

        // Answers the message box whose text starts so with the button named, once it is open; the timer stops then.
        static Timer OnMessage(string text, string button)
        {
            Timer timer = new Timer { Interval = 20 };
            timer.Tick += (s, e) =>
            {
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f =>
                    Convert.ToString(f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(f)).StartsWith(text));
                if (box == null) return;
                timer.Stop();
                Controls(box).OfType<Button>().First(b => b.Text == button).PerformClick();
            };
            timer.Start();
            return timer;
        }

        static void Select(TestHost host, string sheet, string cell)
        {
            Excel.Worksheet ws = (Excel.Worksheet)host.Workbook.Sheets[sheet];
            ws.Activate();
            ((dynamic)host.App).RaiseSheetSelectionChange(ws, ws.Range[cell]);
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
            // Closed without the prompt to save the document (the window's own forced close).
            foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Text == "Human Readable Output").ToList())
            {
                f.Text = "forcedClose";
                f.Close();
            }
        }
    }
}
