using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using iFile.iFileCustom.UI.Forms;
using DocumentFormat.OpenXml.Packaging;
using W = DocumentFormat.OpenXml.Wordprocessing;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;
using static iFile.Tests.TestHost;

namespace iFile.Tests
{
    public class NotesAndHelpTests
    {
        // A Word document with a table, loaded as the source document, fills the editor; Auto Tag on the
        // selected table puts its figures in the sheet's line items.
        [Fact]
        public void SourceDocumentImportLoadsAndAutoTagsTheTable()
        {
            TestHost host = TestHost.StartNewFiling();
            string loaded;
            Assert.Equal(new[] { "1250", "-400" }, AutoTag(host, "201901000001", new[] { "Cost of sales", "(400)" }, out loaded));
            Assert.Contains("Cost of sales", loaded);
            host.Finish();
        }

        // For a company the rule repository does not hold (the branch where the company master list has no entry
        // for it): no company rules and no error; Auto Tag still puts the table's figures in the sheet's line items,
        // tagged from the taxonomy's labels.
        [Fact]
        public void AutoTagOfACompanyWithoutRulesLandsTheValues()
        {
            TestHost host = TestHost.StartNewFiling();
            string loaded;
            Assert.Equal(new[] { "1250", "-400" }, AutoTag(host, "202401999999", new[] { "Cost of sales", "(400)" }, out loaded));
            Assert.DoesNotContain(host.Dialogs, d => d.Contains("Auto tagging could not be completed"));
            host.Finish();
        }

        // With the company's rules: a label renamed in the rule repository (smp_CostOfSales as "Cost of goods
        // sold", as Edit Rule Repository leaves it in memory) places the figure of a line with that label.
        [Fact]
        public void AutoTagPlacesALineByTheCompanysRule()
        {
            TestHost host = TestHost.StartNewFiling();
            iFile.iFileCustom.Utility.CommonUtil.LoadRules();
            iFile.iFileCustom.Classes.DataStructure.CompanyRuleMasterObject.CompanyMaster[0].CompanyRules.Single(r => r.ElementName == "smp_CostOfSales").Label = "Cost of goods sold";
            string loaded;
            Assert.Equal(new[] { "1250", "-1105" }, AutoTag(host, "201901000001", new[] { "Cost of goods sold", "(1,105)" }, out loaded));
            host.Finish();
        }

        // A source document of sales and the line given, loaded for the company in ImportSourceDocument's editor (the
        // host cancels its file dialog, the file is then loaded as picked), its table selected and auto-tagged; the
        // statement's sales and cost of sales, and the text the editor loaded.
        static string[] AutoTag(TestHost host, string company, string[] line, out string loaded)
        {
            Excel.Worksheet sheet = (Excel.Worksheet)host.Workbook.Sheets["Statementofincome"];
            sheet.Activate();
            string docx = Path.Combine(Environment.CurrentDirectory, "income.docx");
            WriteDocx(docx, new[] { "Sales", "1,250" }, line);
            FrmHtmlEditor editor = new FrmHtmlEditor("", new DataSet(), company, "http://www.example.com/sample/2024/role/IncomeStatement",
                ",~.~:~;~(~)~/".Split('~'), 2); // AutoTagDelimeter and IgnoreCharacterDifference of App.config
            editor.OpenSelectedFileAndLoad(docx);
            Application.DoEvents();
            loaded = editor.EditorControl.Text;
            editor.EditorControl.Controls.OfType<RichTextBox>().Single().SelectAll();
            Click(editor, "buttonAutoTag");
            editor.Dispose();
            return new[] { "E18", "E19" }.Select(c => Convert.ToString(sheet.Range[c].Value2)).ToArray();
        }

        // The rule repository shipped with the add-in holds the sample company's rules; Edit Rule Repository
        // shows them.
        [Fact]
        public void EditRuleRepositoryShowsTheCompanysRules()
        {
            TestHost host = TestHost.StartNewFiling();
            Click(host, "btnEditRuleRepository");

            Form editor = Application.OpenForms.Cast<Form>().Single(f => f is FrmEditRuleRepository);
            DataGridView rules = (DataGridView)editor.Controls.Find("dgRules", true).Single();
            Assert.Equal(new[] { "smp_Revenue Sales", "smp_CostOfSales Cost of sales" },
                rules.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value + " " + r.Cells[1].Value));
            Assert.Equal(new[] { "Save workbook: " }, host.Dialogs);
            editor.Close();
            host.Finish();
        }

        // Taxonomy Search shows the active sheet's presentation in the task pane; a search marks the matches;
        // opening one selects its cell.
        [Fact]
        public void TaxonomySearchShowsTheSheetsElementsAndMarksASearch()
        {
            TestHost host = TestHost.StartNewFiling();
            ((Excel.Worksheet)host.Workbook.Sheets["Statementofincome"]).Activate();
            Click(host, "pbTaxonomySearch");

            TreeView tree = (TreeView)host.ActionsPane.Controls.Find("trvwPres", true).Single();
            List<TreeNode> nodes = Nodes(tree.Nodes).ToList();
            Assert.Contains("Cost of sales", nodes.Select(n => n.Text));
            host.ActionsPane.Controls.Find("txtNewSearch", true).Single().Text = "cost";
            Control search = host.ActionsPane.Controls.Find("btnNewSearch", true).Single();
            search.GetType().GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(search, new object[] { EventArgs.Empty });
            Assert.Equal(new[] { "Cost of sales" }, nodes.Where(n => n.BackColor != System.Drawing.Color.White).Select(n => n.Text));
            // Opening the result (a double-click on its node) selects its line item on the sheet.
            tree.GetType().GetMethod("OnNodeMouseDoubleClick", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(tree, new object[] { new TreeNodeMouseClickEventArgs(nodes.Single(n => n.Text == "Cost of sales"), MouseButtons.Left, 2, 0, 0) });
            Assert.Equal("$D$19", ((Excel.Range)((dynamic)host.App).ActiveCell).Address);
            host.Finish();
        }

        // The header buttons of a statement sheet are pictures whose OnAction the host runs: Help shows
        // the element help in the task pane, Legend opens the legend.
        [Fact]
        public void HeaderButtonsRunTheirClicks()
        {
            TestHost host = TestHost.StartNewFiling();
            Excel.Worksheet sheet = (Excel.Worksheet)host.Workbook.Sheets["Statementofincome"];
            sheet.Activate();

            RunOnAction(sheet, "HelpBtn");
            Control help = host.ActionsPane.Controls.Find("FrmHelpWindow", true).Single();
            Assert.True(help.Visible);
            RunOnAction(sheet, "LegendBtn");
            Assert.Contains(Application.OpenForms.Cast<Form>(), f => f.Name == "FrmLegend");
            Assert.Equal(new[] { "Save workbook: " }, host.Dialogs);
            Application.OpenForms["FrmLegend"].Close();
            host.Finish();
        }

        // Return Information shows the return instructions shipped with the add-in.
        [Fact]
        public void ReturnInformationShowsTheReturnInstructions()
        {
            TestHost host = TestHost.StartNewFiling();
            CopyFolder(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "iFile"), Path.Combine(Environment.CurrentDirectory, "iFile"));
            string shown = null;
            Timer reader = new Timer { Interval = 50 };
            reader.Tick += delegate
            {
                Form window = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == "Returns Information");
                if (window == null) return;
                shown = window.Controls.Find("textControl1", true).Single().Text;
                window.Close();
            };
            reader.Start();
            Click(host, "pbxReturnInfo");
            reader.Stop();

            Assert.StartsWith("Return Instructions", shown);
            host.Finish();
        }

        // Footnotes written for two cells are stored on +FootnoteTexts; the footnote preview shows the
        // selected cell's footnote; deleting the selected cell's footnote leaves the other one.
        [Fact]
        public void FootnotesAreStoredPreviewedAndDeleted()
        {
            TestHost host = TestHost.StartNewFiling();
            Excel.Worksheet sheet = (Excel.Worksheet)host.Workbook.Sheets["Statementofincome"];
            sheet.Activate();
            sheet.Range["E18"].Value2 = 1250;
            sheet.Range["E19"].Value2 = 400;
            WriteFootnote(host, sheet, "E18", "Sales include export sales.");
            WriteFootnote(host, sheet, "E19", "Cost of sales at standard cost.");
            Excel.Worksheet footnotes = (Excel.Worksheet)host.Workbook.Sheets["+FootnoteTexts"];
            Assert.Contains("export sales", Convert.ToString(footnotes.Range["D1"].Value2));
            Assert.Contains("standard cost", Convert.ToString(footnotes.Range["D2"].Value2));

            Click(host, "pbxFnPrv");
            Select(host, sheet, "E18");
            Application.DoEvents();
            Assert.Equal("Sales include export sales.", host.ActionsPane.Controls.Find("TextControlPreview", true).Single().Text.Trim());

            Click(host, "btnToolBox");
            Select(host, sheet, "E18");
            Timer yes = new Timer { Interval = 20 };
            yes.Tick += delegate
            {
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal && f.Controls.Cast<Control>().Any(c => c.Text == "Yes"));
                if (box != null) ((Button)box.Controls.Cast<Control>().First(c => c.Text == "Yes")).PerformClick();
            };
            yes.Start();
            Click(host, "pbDeleteSelectedFootnote");
            yes.Stop();
            Assert.True(string.IsNullOrEmpty(Convert.ToString(footnotes.Range["D1"].Value2)));
            Assert.Contains("standard cost", Convert.ToString(footnotes.Range["D2"].Value2));
            host.Finish();
        }

        // A footnote, then a text block, typed in the notes preview longer than the TextDataLimit setting is not stored;
        // Save (Yes to the save prompt) says the text is too long, as the footnote editor does. (The add-in runs with a
        // limit of 1,000 in its settings, in an AppDomain of its own as a host starts it: Mono's text box takes the
        // shipped limit's 19,620,000 characters in no reasonable time.)
        [Fact]
        public void NotesPreviewSaysAnOverlongTextIsTooLong()
        {
            string config = Path.Combine(Path.GetTempPath(), "ifile-limit-" + Guid.NewGuid().ToString("N") + ".config");
            File.WriteAllText(config, File.ReadAllText(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile).Replace("\"TextDataLimit\" value=\"19620000\"", "\"TextDataLimit\" value=\"1000\""));
            AppDomain addIn = AppDomain.CreateDomain("limit", null, new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = config });
            try
            {
                addIn.DoCallBack(SaveOverlongTexts);
                Assert.Equal(2, ((string[])addIn.GetData("dialogs")).Count(d => d == "MBRS Preparation Tool: The text is too long."));
                Assert.Equal("", addIn.GetData("stored"));
            }
            finally
            {
                AppDomain.Unload(addIn);
                File.Delete(config);
            }
        }

        static void SaveOverlongTexts()
        {
            TestHost host = TestHost.StartNewFiling();
            Excel.Worksheet sheet = (Excel.Worksheet)host.Workbook.Sheets["Statementofincome"];
            sheet.Activate();
            sheet.Range["E18"].Value2 = 1250;
            Click(host, "pbxFnPrv");
            Select(host, sheet, "E18");
            Control preview = host.ActionsPane.Controls.Find("TextControlPreview", true).Single();
            Timer yes = new Timer { Interval = 20 };
            yes.Tick += delegate
            {
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal && f.Controls.Cast<Control>().Any(c => c.Text == "Yes"));
                if (box != null) ((Button)box.Controls.Cast<Control>().First(c => c.Text == "Yes")).PerformClick();
            };
            yes.Start();
            // Typed as SelectedText, which the box can undo: the preview counts only such text as an edit.
            preview.Controls.OfType<RichTextBox>().Single().SelectedText = new string('x', 1001);
            Click(host, "btnSave");
            // The text-block cell, and the preview switched to text blocks.
            Select(host, sheet, "E22");
            Click(host, "btnTextToggle");
            preview.Controls.OfType<RichTextBox>().Single().SelectedText = new string('x', 1001);
            Click(host, "btnSave");
            yes.Stop();
            Excel.Worksheet texts = (Excel.Worksheet)host.Workbook.Sheets["+FootnoteTexts"];
            AppDomain.CurrentDomain.SetData("dialogs", host.Dialogs.ToArray());
            AppDomain.CurrentDomain.SetData("stored", Convert.ToString(texts.Range["C1"].Value2) + Convert.ToString(texts.Range["D1"].Value2));
            host.Finish();
        }

        // XBRL Details of a line item's cell shows its element from the taxonomy.
        [Fact]
        public void XbrlDetailsShowsTheElementOfTheCell()
        {
            TestHost host = TestHost.StartNewFiling();
            Excel.Worksheet sheet = (Excel.Worksheet)host.Workbook.Sheets["Statementofincome"];
            sheet.Activate();
            Select(host, sheet, "D19");
            string shown = null;
            Timer reader = new Timer { Interval = 50 };
            reader.Tick += delegate
            {
                Form details = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == "XBRL Details");
                if (details == null) return;
                shown = details.Controls.Find("txtElName", true).Single().Text;
                details.Close();
            };
            reader.Start();
            Click(host, "btnXbrlDetails");
            reader.Stop();

            Assert.Equal("CostOfSales", shown);
            host.Finish();
        }

        // A double-click on a date cell opens the date editor; the date picked goes into the cell. (The filing
        // information sheet is filled from the startup answers and read-only: a director's appointment date is typed.)
        [Fact]
        public void DateCellTakesThePickedDate()
        {
            TestHost host = TestHost.StartNewFiling();
            Excel.Worksheet sheet = (Excel.Worksheet)host.Workbook.Sheets["Directors"];
            sheet.Activate();
            // The first director's row lies two rows below the tuple's headings.
            string cell = "E" + (Enumerable.Range(1, 100).First(r => Convert.ToString(sheet.Range["E" + r].Value2) == "Date of appointment of director") + 2);
            Select(host, sheet, cell);
            Timer picker = new Timer { Interval = 20 };
            picker.Tick += delegate
            {
                Form editor = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "AddDatetime");
                if (editor == null) return;
                editor.Controls.Find("txtDate", true).Single().Text = "15/06/2024";
                ((Button)editor.Controls.Find("button1", true).Single()).PerformClick();
            };
            picker.Start();
            ((dynamic)host.App).RaiseSheetBeforeDoubleClick(sheet, sheet.Range[cell]);
            picker.Stop();

            Assert.Equal("15/06/2024", Convert.ToString(sheet.Range[cell].Text));
            host.Finish();
        }

        // A double-click on a dropdown cell lists the element's values; the value picked goes into the cell. (The
        // filing information sheet is filled from the startup answers and read-only: a scoping question is answered.)
        [Fact]
        public void DropdownCellTakesThePickedValue()
        {
            TestHost host = TestHost.StartNewFiling();
            Excel.Worksheet sheet = (Excel.Worksheet)host.Workbook.Sheets["Scopingquestions"];
            sheet.Activate();
            string cell = "E" + Enumerable.Range(1, 100).First(r => Convert.ToString(sheet.Range["A" + r].Value2).EndsWith("#smp_HasSubsidiaries"));
            Select(host, sheet, cell);
            List<string> listed = null;
            Timer picker = new Timer { Interval = 20 };
            picker.Tick += delegate
            {
                Form list = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f is iFile.iFileCore.UI.Forms.AddEnumerationValue);
                if (list == null) return;
                ListBox values = (ListBox)list.Controls.Find("lstValues", true).Single();
                listed = values.Items.Cast<string>().ToList();
                values.SelectedItem = "Yes";
                ((Button)list.Controls.Find("btnSelect", true).Single()).PerformClick();
            };
            picker.Start();
            ((dynamic)host.App).RaiseSheetBeforeDoubleClick(sheet, sheet.Range[cell]);
            picker.Stop();

            Assert.Equal(new[] { "Yes", "No" }, listed);
            Assert.Equal("Yes", Convert.ToString(sheet.Range[cell].Value2));
            host.Finish();
        }

        // The text-block editor opens on the text-block line item's cell in the table, stores the text typed
        // (+FootnoteTexts, beside the footnotes) and Clear Rich Text removes it.
        [Fact]
        public void TextBlockIsStoredAndCleared()
        {
            TestHost host = TestHost.StartNewFiling();
            Excel.Worksheet sheet = (Excel.Worksheet)host.Workbook.Sheets["Statementofincome"];
            sheet.Activate();
            Click(host, "btnToolBox");
            Select(host, sheet, "E22");
            Click(host, "btnRtx");
            FrmHtmlEditor editor = Application.OpenForms.OfType<FrmHtmlEditor>().Single(f => f.Text == "Note Textblock");
            editor.EditorControl.Controls.OfType<RichTextBox>().Single().Text = "Revenue is recognised on delivery.";
            Control save = editor.Controls.Find("btnSave", true).Single();
            save.GetType().GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(EventArgs) }, null).Invoke(save, new object[] { EventArgs.Empty });
            Excel.Worksheet texts = (Excel.Worksheet)host.Workbook.Sheets["+FootnoteTexts"];
            Assert.Contains("delivery", Convert.ToString(texts.Range["C1"].Value2));
            Assert.False(string.IsNullOrEmpty(Convert.ToString(sheet.Range["E22"].Value2)));

            Timer yes = new Timer { Interval = 20 };
            yes.Tick += delegate
            {
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal && f.Controls.Cast<Control>().Any(c => c.Text == "Yes"));
                if (box != null) ((Button)box.Controls.Cast<Control>().First(c => c.Text == "Yes")).PerformClick();
            };
            yes.Start();
            Click(host, "btnClrRtx");
            yes.Stop();
            Assert.True(string.IsNullOrEmpty(Convert.ToString(sheet.Range["E22"].Value2)));
            Assert.True(string.IsNullOrEmpty(Convert.ToString(texts.Range["C1"].Value2)));
            editor.Close();
            host.Finish();
        }

        // The footnote editor of the selected cell, the text typed, Save.
        static void WriteFootnote(TestHost host, Excel.Worksheet sheet, string cell, string text)
        {
            Select(host, sheet, cell);
            Click(host, "btnFn");
            FrmHtmlEditor editor = Application.OpenForms.OfType<FrmHtmlEditor>().Single(f => f.Text == "Footnote");
            editor.EditorControl.Controls.OfType<RichTextBox>().Single().Text = text;
            editor.Controls.Find("btnSave", true).Single().GetType().GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(EventArgs) }, null)
                .Invoke(editor.Controls.Find("btnSave", true).Single(), new object[] { EventArgs.Empty });
        }

        // A click on the cell, as the host raises it.
        static void Select(TestHost host, Excel.Worksheet sheet, string cell)
        {
            Excel.Range range = sheet.Range[cell];
            range.Select();
            ((dynamic)host.App).RaiseSheetSelectionChange(sheet, range);
        }

        // What the host does on a click on the sheet's picture: run its OnAction macro, the add-in's click kept under it
        // (GenerateFormat.SheetButtonActions).
        static void RunOnAction(Excel.Worksheet sheet, string picture)
        {
            Type buttons = typeof(ThisWorkbook).Assembly.GetType("iFile.iFileCore.Classes.GenerateFormat");
            ((IDictionary<string, Action>)buttons.GetField("SheetButtonActions").GetValue(null))[sheet.Shapes.Item(picture).OnAction]();
        }

        static IEnumerable<TreeNode> Nodes(TreeNodeCollection nodes)
        {
            foreach (TreeNode node in nodes)
            {
                yield return node;
                foreach (TreeNode child in Nodes(node.Nodes)) yield return child;
            }
        }

        static void CopyFolder(string from, string to)
        {
            foreach (string file in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
            {
                string target = Path.Combine(to, file.Substring(from.Length + 1));
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(file, target, true);
            }
        }

        // A Word document of one table, a row per array.
        static void WriteDocx(string path, params string[][] rows)
        {
            using (WordprocessingDocument doc = WordprocessingDocument.Create(path, DocumentFormat.OpenXml.WordprocessingDocumentType.Document))
            {
                W.Table table = new W.Table(rows.Select(r => new W.TableRow(r.Select(c => new W.TableCell(new W.Paragraph(new W.Run(new W.Text(c))))))));
                doc.AddMainDocumentPart().Document = new W.Document(new W.Body(new W.Paragraph(new W.Run(new W.Text("Statement of income"))), table, new W.Paragraph()));
            }
        }
    }
}
