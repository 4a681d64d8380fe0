using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Collections;
using System.Xml.Linq;
using iFile.iFileCore.Classes;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;
using static iFile.Tests.TestHost;

namespace iFile.Tests
{
    public class ValidationJobsTests
    {
        // With the mandatory line item (sales) left empty and the gross profit not the sum of its items, the
        // validation window lists both: the business rule on the mandatory element and the validator's calculation check.
        [Fact]
        public void ValidationListsAnEmptyMandatoryItemAndAWrongCalculation()
        {
            TestHost host = TestHost.StartNewFiling();
            // Validating, the add-in works from its own folder, as the host's is (see the generate test).
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            Excel.Worksheet ws = (Excel.Worksheet)host.Workbook.Sheets["Statementofincome"];
            ws.Range["E10"].Value2 = "B01"; // the typed branch of the value column
            ws.Range["E" + Row(ws, "Cost of sales")].Value2 = "400";
            ws.Range["E" + Row(ws, "Total gross profit")].Value2 = "700";

            Timer confirm = OnMessage("Do you want to generate XBRL instance document?", "Yes");
            Control button = host.ActionsPane.Controls.Find("btnValidate", true).Single();
            typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(button, new object[] { EventArgs.Empty });
            confirm.Stop();

            Form window = Application.OpenForms.Cast<Form>().Single(f => f.GetType().Name == "NewValidationWindow");
            string[] errors = ((DataGridView)window.Controls.Find("dgErrorView", true).Single()).Rows.Cast<DataGridViewRow>()
                .Select(r => string.Join(" | ", r.Cells.Cast<DataGridViewCell>().Select(c => Convert.ToString(c.Value)))).ToArray();
            Assert.Contains(errors, e => e.Contains("Please fill value for mandatory elements | ") && e.Contains("cma_Mandatory"));
            Assert.Contains(errors, e => e.Contains("Sales") && e.Contains("Statement of income"));
            Assert.Contains(errors, e => e.Contains("inconsistent with calculation") && e.Contains("GrossProfit = 700") && e.Contains("actual-sum-of-children = -400"));
            window.Close();
            host.Finish();
        }

        // The serial-number-to-notes rule (Custom4): a statement line whose link (Config/LinkData.xml, its
        // element id made an href by the taxonomy) leads to a note text block is reported when the index of notes
        // gives that text block another serial number than the line's, and not when both give the same; a link of
        // the same element id in another schema file is not the line's.
        [Fact]
        public void SerialToNotesRuleComparesTheLinesNoteNumberWithTheIndex()
        {
            TestHost host = TestHost.StartNewFiling();
            Excel.Worksheet ws = (Excel.Worksheet)host.Workbook.Sheets["Statementofincome"];
            // Validating, the rules read the presentation of the instance's taxonomy.
            typeof(ThisWorkbook).Assembly.GetType("iFile.iFileCore.Classes.LoadExtensionTaxonomy").GetMethod("LoadExtendedPresentation")
                .Invoke(null, new object[] { System.IO.Path.GetFullPath(@"Taxonomy/taxonomy/sample-pre.xml") });
            string role = "http://www.example.com/sample/2024/role/IncomeStatement";
            // The line's href as the sheet holds it in its primary column (with its label role), which the serial
            // notes are saved with.
            PrimaryElement line = new PrimaryElement();
            line.SetElHrfLabRol(Convert.ToString(ws.Range["A18"].Value2));
            string href = line.ElHref;
            string textBlock = "sample-core.xsd#smp_NotesOnIncomeStatementTextBlock";
            XDocument serial = new XDocument(new XElement("SerialNotes", new XElement("ExtendedLink", new XAttribute("Name", role),
                new XElement("Element", new XAttribute("href", href), new XAttribute("serialNote", "3"),
                    new XAttribute("LabelRole", "http://www.xbrl.org/2003/role/label")))));
            Func<string, string, int> results = (elementHref, indexSerial) =>
            {
                typeof(ThisWorkbook).Assembly.GetType("iFile.iFileCore.Classes.CommonData").GetField("LinkElementData").SetValue(null,
                    new Links { Items = new List<LinksLink> { new LinksLink { ElementExtLinkRoleUri = role, ElementId = elementHref, TextBlockHref = textBlock } } });
                var index = new List<PrimaryElement> { new PrimaryElement { ElHref = textBlock, SerialNote = indexSerial } };
                var found = (IList)typeof(BusinessRulesExec).GetMethod("CheckSerialToNotesInStatements", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(new BusinessRulesExec(), new object[] { "IncomeStatement", serial, index });
                Assert.All(found.Cast<BusinessRuleResult>(), b => Assert.Equal("smp_Revenue", b.IfelementId));
                return found.Count;
            };
            string linked = new TaxonomyLoader.TaxonomyManaging().GetHrefById("smp_Revenue");
            Assert.Equal(1, results(linked, "4"));
            Assert.Equal(0, results(linked, "3"));
            Assert.Equal(0, results("other.xsd#smp_Revenue", "4"));

            // The Custom11 rule (every statement line reported needs a serial note): the line saved with its note is
            // not reported, the cost of sales, reported without one, is.
            var insd = new TaxonomyLoader.InstanceData { insEls = new List<TaxonomyLoader.InstanceElement> {
                new TaxonomyLoader.InstanceElement { prefixElement = "smp:Revenue" }, new TaxonomyLoader.InstanceElement { prefixElement = "smp:CostOfSales" } } };
            var custom11 = (IList)typeof(BusinessRulesExec).GetMethod("CheckSerialToNotesandTextblock", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(new BusinessRulesExec(), new object[] { "IncomeStatement", insd, serial, "CUSTOM11" });
            Assert.Equal(new[] { "smp_CostOfSales" }, custom11.Cast<BusinessRuleResult>().Select(b => b.IfelementId));
            host.Finish();
        }

        // A CheckElement rule written with the elements' value forms (an opening parenthesis): when sales are
        // reported, the cost of sales must be 40; the rule passes on 40 and fails, naming the cost of sales, on 30.
        [Fact]
        public void CheckElementRuleOfValueFormsComparesTheThenElement()
        {
            Func<string, BusinessRuleResult> check = cost => CheckElementRuleResult(
                new CheckElement { IfElement = "smp_Revenue()", IfOperator = "!=", IfConstant = "0",
                    ThenElement = "smp_CostOfSales()", ThenOperator = "=", ThenConstant = "40" },
                new TaxonomyLoader.InstanceElement { prefixElement = "smp:Revenue", value = "100" },
                new TaxonomyLoader.InstanceElement { prefixElement = "smp:CostOfSales", value = cost });
            Assert.True(check("40").ruleResult);
            BusinessRuleResult failed = check("30");
            Assert.False(failed.ruleResult);
            Assert.Equal("smp_CostOfSales", failed.ThenelementId);
        }

        // A CheckElement rule of explicit elements: when sales are reported (context C1), the cost of sales must be
        // 40. Checked by context, only the cost of sales of C1 (40) is compared and the rule passes; checked across
        // contexts, the cost of sales of C2 (30) fails it, though C1's 40 is compared after it.
        [Fact]
        public void CheckElementRuleOfExplicitElementsComparesEachThenFactOfItsContexts()
        {
            Func<bool, BusinessRuleResult> check = byContext => CheckElementRuleResult(
                new CheckElement { IfElement = "smp_Revenue", IfOperator = "!=", IfConstant = "0",
                    ThenElement = "smp:CostOfSales", ThenOperator = "=", ThenConstant = "40", ToCheckContext = byContext },
                new TaxonomyLoader.InstanceElement { prefixElement = "smp:Revenue", value = "100", contextRef = "C1" },
                new TaxonomyLoader.InstanceElement { prefixElement = "smp:CostOfSales", value = "30", contextRef = "C2" },
                new TaxonomyLoader.InstanceElement { prefixElement = "smp:CostOfSales", value = "40", contextRef = "C1" });
            BusinessRuleResult byContextResult = check(true);
            Assert.True(byContextResult.ruleResult);
            Assert.Equal("C1", byContextResult.elementContext);
            BusinessRuleResult failed = check(false);
            Assert.False(failed.ruleResult);
            Assert.Equal("smp_CostOfSales", failed.ThenelementId);
        }

        private static BusinessRuleResult CheckElementRuleResult(CheckElement rule, params TaxonomyLoader.InstanceElement[] facts)
        {
            var insd = new TaxonomyLoader.InstanceData { insEls = new List<TaxonomyLoader.InstanceElement>(facts) };
            var found = (IList)typeof(BusinessRulesExec).GetMethod("CheckElementRule", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(new BusinessRulesExec(), new object[] { rule, insd });
            return found.Cast<BusinessRuleResult>().Single();
        }

        // On an AR1 return, a formula's reference to an empty cell of SectionE_i (where customized validation
        // applies) with nothing below it gives that one cell as the input.
        [Fact]
        public void CustomizedValidationSheetsEmptyReferenceIsOneInput()
        {
            TestHost host = TestHost.StartNewFiling(answers: "AR");
            Excel.Worksheet ws = (Excel.Worksheet)host.Workbook.Sheets["SectionC"];
            object[] args = { "SectionE_i!Z10", ws, new List<string>(), false, "C" };
            typeof(ThisWorkbook).Assembly.GetType("iFile.iFileCore.Classes.ZeroFormulaCalculation").GetMethod("GetRelatedFormula").Invoke(null, args);
            Assert.Equal(new[] { "SECTIONE_I!Z10" }, (List<string>)args[2]);
            host.Finish();
        }

        // A filing saved by an older version whose cost of sales holds text is not migrated: the pane shows the
        // error list, which names the value's error and its line item, and the continue button.
        [Fact]
        public void MigrationWithAnInvalidValueListsTheErrorInThePane()
        {
            TestHost host = TestHost.StartNewFiling();
            ((Excel.Worksheet)host.Workbook.Sheets["Filinginformation"]).Range["E15"].Value2 = "201901000001";
            Excel.Worksheet ws = (Excel.Worksheet)host.Workbook.Sheets["Statementofincome"];
            ws.Range["E" + Row(ws, "Cost of sales")].Value2 = "abc";
            Excel.Range config = ((Excel.Worksheet)host.Workbook.Sheets["MainSheet"]).Range["A1"];
            config.Value2 = ((string)config.Value2).Replace("key=\"VersionNo\" value=\"1.0.0\"", "key=\"VersionNo\" value=\"0.9.0\"");

            Type migration = typeof(ThisWorkbook).Assembly.GetType("iFile.iFileCore.Classes.DataMigration");
            object[] args = { true };
            migration.GetMethod("HandleMigration").Invoke(Activator.CreateInstance(migration, true), args);

            Assert.False((bool)args[0]);
            Control list = host.ActionsPane.Controls.Find("SwitchValidationUserControl", true).Single();
            string[] errors = ((DataGridView)list.Controls.Find("dgErrorView", true).Single()).Rows.Cast<DataGridViewRow>()
                .Select(r => string.Join(" | ", r.Cells.Cast<DataGridViewCell>().Select(c => Convert.ToString(c.Value)))).ToArray();
            Assert.Contains(errors, e => e.Contains("Data entered  must be of type 'NUMERIC' only"));
            Assert.Contains(errors, e => e.Contains("Cost of sales"));
            Assert.True(list.Controls.Find("btnContinue", true).Single().Visible);
            host.Finish();
        }

        // From a plain instance file: the sample instance, as the company's XBRL document of this year, imported
        // for all periods puts its undimensioned values in the statement's value column, on the rows of their elements,
        // and its director in the Directors sheet's tuple table.
        [Fact]
        public void ImportCurrentPeriodFromAPlainInstanceFile()
        {
            TestHost host = TestHost.StartNewFiling();
            string instance = Path.GetFullPath("current-instance.xml");
            File.WriteAllText(instance, File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "instance", "sample-instance.xml"))
                .Replace("../taxonomy/sample-entry.xsd", "filinginfo/filinginfo-entry.xsd")
                .Replace("Contoh Berhad", "Sample Berhad").Replace("201901000123", "201901000001"));
            Excel.Worksheet ws = (Excel.Worksheet)host.Workbook.Sheets["Statementofincome"];
            Timer closer = (Timer)typeof(TestHost).GetField("dialogCloser", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(host);
            closer.Stop();
            Timer open = OnWindow("Import XBRL for all periods", f =>
            {
                AnswerFileDialog(f, instance);
            });
            Timer confirm = OnMessage("The data of the current template will be replaced", "OK");
            Timer placed = OnMessage("All elements of the imported file were placed in the template.", "OK");
            Timer unplaced = OnMessage("Some elements of the imported file have no place in the template.", "No");
            // The sales of a segment and of a branch come to the sales cell too: the user keeps the total there.
            Timer keep = new Timer { Interval = 20 };
            keep.Tick += (s, e) => Answer("The cell already holds a value.", "No");
            keep.Start();

            Control box = host.ActionsPane.Controls.Find("pictureBox1", true).Single();
            typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(box, new object[] { EventArgs.Empty });
            closer.Start();

            bool answered = !open.Enabled && !confirm.Enabled && (!placed.Enabled || !unplaced.Enabled);
            foreach (Timer t in new[] { open, confirm, placed, unplaced, keep }) t.Stop();
            Assert.True(answered);
            Assert.Equal(new[] { "1000000", "600000", "400000" }, new[] { "*Sales", "Cost of sales", "Total gross profit" }.Select(l => Convert.ToString(ws.Range["E" + Row(ws, l)].Value2)));
            // The director (a tuple) in a row of the Directors sheet's tuple table: name and date of appointment.
            Excel.Worksheet directors = (Excel.Worksheet)host.Workbook.Sheets["Directors"];
            Assert.Contains("Aminah binti Hassan | 01/03/2019", Enumerable.Range(1, 60).Select(r => directors.Range["D" + r].Value2 + " | " + directors.Range["E" + r].Value2));
            File.Delete(instance);
            host.Finish();
        }

        // What the user does in a window once it is open; the timer stops then.
        static Timer OnWindow(string title, Action<Form> act)
        {
            Timer timer = new Timer { Interval = 20 };
            timer.Tick += (s, e) =>
            {
                Form window = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == title);
                if (window == null) return;
                timer.Stop();
                act(window);
            };
            timer.Start();
            return timer;
        }

        // The row of the statement's line item labelled so (column D).
        internal static int Row(Excel.Worksheet ws, string label)
        {
            return Enumerable.Range(1, 60).First(r => Convert.ToString(ws.Range["D" + r].Value2) == label);
        }

        // Answers the message box whose text starts so with the button named, once it is open; the timer stops then.
        static Timer OnMessage(string text, string button)
        {
            Timer timer = new Timer { Interval = 20 };
            timer.Tick += (s, e) => { if (Answer(text, button)) timer.Stop(); };
            timer.Start();
            return timer;
        }

        static bool Answer(string text, string button)
        {
            Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f =>
                Convert.ToString(f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(f)).StartsWith(text));
            if (box == null) return false;
            Controls(box).OfType<Button>().First(b => b.Text == button).PerformClick();
            return true;
        }
    }
}
