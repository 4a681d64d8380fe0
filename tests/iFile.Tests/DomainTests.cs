using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;
using static iFile.Tests.TestHost;

namespace iFile.Tests
{
    // The domain jobs on Statementofincome, whose sheet list (DomainPatch) shows every segment member: columns E Retail,
    // F Wholesale, G Total; row 9 the segments, row 10 the typed branches (and every class of the PPE note).
    public class DomainTests
    {
        // The "Edit Segments" link (column D) opens the table's domain combinations (the layout has a
        // typed branch, so the typed-domain dialog); a branch given to each member is written to the branch row. Then
        // Toolbox > Domain > Delete Current Domain on a member's column leaves the other member and one Total column.
        [Fact]
        public void EditLinkOpensTheDomainCombinationsAndWritesTypedMembers()
        {
            Excel.Worksheet ws;
            TestHost host = StartOn("Statementofincome", out ws);
            string[] rows = null;
            EditSegments(host, ws, (f, grid) =>
            {
                rows = grid.Rows.Cast<DataGridViewRow>().Select(r => Convert.ToString(r.Cells[0].Value)).ToArray();
                for (int r = 0; r < grid.Rows.Count; r++) grid.Rows[r].Cells[1].Value = "B0" + (r + 1);
            });

            Assert.Equal(new[] { "Retail", "Wholesale", "Total" }, rows);
            Assert.Equal(new[] { "B01", "B02", "B03" }, new[] { "E10", "F10", "G10" }.Select(c => Convert.ToString(ws.Range[c].Value2)));
            Assert.Equal(new[] { "Save workbook: " }, host.Dialogs);

            // Saved again with the same branches, the dialog keeps the values the columns hold.
            ws.Range["E18"].Value2 = 100;
            EditSegments(host, ws, (f, grid) => { });
            Assert.Equal("100", Convert.ToString(ws.Range["E18"].Value2));

            ws.Range["F9"].Select();
            Click(host.ActionsPane, "btnDelCurrDom");
            Assert.Equal(new[] { "Retail", "Total", "" }, Row(ws, 9, "E", "G"));
            Assert.Equal(new[] { "B01", "B03" }, Row(ws, 10, "E", "F"));
            Assert.Equal("#TABLE#", Convert.ToString(ws.Range["G8"].Value2));
            // The generator's Total gross profit formulas stay in the columns left.
            Assert.Equal(new[] { "=1*E18+-1*E19", "=1*F18+-1*F19" }, new[] { "E20", "F20" }.Select(c => Convert.ToString(ws.Range[c].Formula)));
            host.Finish();
        }

        // In the typed-domain dialog: a click on a member cell swaps its drop-down in (the row keeps its two
        // cells), Add appends an empty row and leaves the branches given, Delete takes the selected rows only, and Save
        // writes what the table holds.
        [Fact]
        public void TypedDomainDialogAddsAndDeletesRows()
        {
            Excel.Worksheet ws;
            TestHost host = StartOn("Statementofincome", out ws);
            int cells = 0;
            string[] added = null;
            EditSegments(host, ws, (f, grid) =>
            {
                for (int r = 0; r < grid.Rows.Count; r++) grid.Rows[r].Cells[1].Value = "B0" + (r + 1);
                grid.CurrentCell = grid[0, 0];
                typeof(DataGridView).GetMethod("OnCellClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(grid, new object[] { new DataGridViewCellEventArgs(0, 0) });
                cells = grid.Rows[0].Cells.Count;
                grid.EndEdit();
                Application.DoEvents();
                Click(f, "btnAdd");
                added = grid.Rows.Cast<DataGridViewRow>().Select(r => Convert.ToString(r.Cells[0].Value) + "|" + Convert.ToString(r.Cells[1].Value)).ToArray();
                grid.CurrentCell = grid[0, 1];
                grid.ClearSelection();
                grid.Rows[1].Selected = true;
                grid.Rows[3].Selected = true;
                Answer(host, () => Click(f, "btnDelete"), null, null);
            });

            Assert.Equal(2, cells);
            Assert.Equal(new[] { "Retail|B01", "Wholesale|B02", "Total|B03", "|" }, added);
            Assert.Equal(new[] { "Retail", "Total", "" }, Row(ws, 9, "E", "G"));
            Assert.Equal(new[] { "B01", "B03" }, Row(ws, 10, "E", "F"));
            Assert.Equal(new[] { "=1*E18+-1*E19", "=1*F18+-1*F19", "" }, new[] { "E20", "F20", "G20" }.Select(c => Convert.ToString(ws.Range[c].Formula)));
            host.Finish();
        }

        // On an explicit axis: the note's "Edit Classes" link opens the members dialog; an unticked class leaves
        // the sheet with Apply, the others and the Total stay.
        [Fact]
        public void EditLinkOfAnExplicitAxisRemovesAnUntickedClass()
        {
            Excel.Worksheet ppe;
            TestHost host = StartOn("NotePropertyPlantAndEquipment", out ppe);
            OnDialog("AddDimDom", f =>
            {
                DataGridView grid = (DataGridView)f.Controls.Find("dgAvilDom", true).Single();
                grid[grid.Columns.Count - 1, 2].Value = false;
                Click(f, "btnApply");
            });
            ppe.Range["D9"].Select();
            ((dynamic)host.App).RaiseSheetSelectionChange(ppe, ppe.Range["D9"]);
            ((dynamic)host.App).RaiseSheetFollowHyperlink(ppe, ppe.Range["D9"].Hyperlinks[1]);
            // The dialog is not modal: its Apply runs while the test waits.
            for (DateTime end = DateTime.Now.AddSeconds(30); DateTime.Now < end && Convert.ToString(ppe.Range["F9"].Value2) == "Machinery";) Application.DoEvents();
            Assert.Equal(new[] { "Land and buildings", "Total", "" }, Row(ppe, 9, "E", "G"));
            host.Finish();
        }

        // Save Domain Combination writes the layout's combinations (its instant-period dimensions) to the file
        // the user names.
        [Fact]
        public void SaveDomainCombinationWritesTheLayoutsCombinations()
        {
            Excel.Worksheet ws;
            TestHost host = StartOn("Statementofincome", out ws);
            ws.Range["E18"].Select();
            string file = Path.Combine(Environment.CurrentDirectory, "combinations.xml");
            Answer(host, () => Click(host.ActionsPane, "btnSaveDomComb"), "Save As", file);

            XElement segments = XDocument.Load(file).Descendants("Dimension").Single(d => d.Element("Name").Value.EndsWith("#smp_SegmentAxis"));
            Assert.Equal(new[] { "Retail", "Wholesale", "Total" }, segments.Descendants("Value").Select(v => v.Value));
            host.Finish();
        }

        // In a consolidated filing, the company (separate) columns are added beside the group's, with the group
        // columns' period (their start and end date formulas name the filing's period cells), and deleted.
        [Fact]
        public void ConsolidatedColumnsAreAddedAndDeleted()
        {
            Excel.Worksheet ws;
            TestHost host = StartOn("Statementofincome", out ws);
            // The filing's answer to the nature of report (FilingInformation.xml) as a consolidated filing gives it.
            typeof(ThisWorkbook).Assembly.GetType("iFile.iFileCore.Classes.CommonData").GetField("_NatureofReport").SetValue(null, "Consolidated");
            ws.Range["E18"].Select();
            Click(host.ActionsPane, "btnAddConsolidate");
            Assert.Equal(new[] { "Consolidated", "Consolidated", "Consolidated", "Separate", "Separate", "Separate" }, Row(ws, 9, "E", "J"));
            Assert.Equal(new[] { "Retail", "Wholesale", "Total", "Retail", "Wholesale", "Total" }, Row(ws, 10, "E", "J"));
            Assert.Equal("#STDT#", Convert.ToString(ws.Range["C14"].Value2));
            Assert.Equal(Enumerable.Repeat("01/01/2024", 6), Row(ws, 14, "E", "J"));
            Assert.Equal(Enumerable.Repeat("31/12/2024", 6), Row(ws, 15, "E", "J"));

            ws.Range["E19"].Select();
            Answer(host, () => Click(host.ActionsPane, "btnDeleteConsolidated"), null, null);
            Assert.Equal(new[] { "Retail", "Wholesale", "Total", "" }, Row(ws, 10, "E", "H"));
            Assert.Equal("#TABLE#", Convert.ToString(ws.Range["H8"].Value2));
            host.Finish();
        }

        // Toolbox > Date > Add on a value cell adds a column of the period the user gives beside each column of
        // the table; the date panel's Set sets that period restated and Clear clears it.
        [Fact]
        public void CustomPeriodColumnIsAddedThenRestatedAndCleared()
        {
            Excel.Worksheet ws;
            TestHost host = StartOn("Statementofincome", out ws);
            ws.Range["E18"].Select();
            OnDialog("AddCustomdate", f =>
            {
                f.Controls.Find("txtStartDate", true).Single().Text = "01-01-2023";
                f.Controls.Find("txtEndDate", true).Single().Text = "31-12-2023";
                Click(f, "btnSubmit");
            });
            Click(host.ActionsPane, "btnDateAdd");

            Assert.Equal(new[] { "Retail", "Retail", "Wholesale", "Wholesale", "Total", "Total" }, Row(ws, 9, "E", "J"));
            Assert.Equal(new[] { "01/01/2024", "01/01/2023", "01/01/2024", "01/01/2023", "01/01/2024", "01/01/2023" }, Row(ws, 13, "E", "J"));
            Assert.Equal(new[] { "31/12/2024", "31/12/2023", "31/12/2024", "31/12/2023", "31/12/2024", "31/12/2023" }, Row(ws, 14, "E", "J"));
            Assert.Equal("#TABLE#", Convert.ToString(ws.Range["K8"].Value2));
            Assert.Equal(new[] { "Save workbook: " }, host.Dialogs);

            // In a restated filing (the filing information's answer), the new period is set restated (a
            // restated row over its columns) and cleared again.
            typeof(ThisWorkbook).Assembly.GetType("iFile.iFileCore.Classes.CommonData").GetField("_IsRestated").SetValue(null, true);
            ws.Range["F18"].Select();
            Click(host.ActionsPane, "btnSet");
            Assert.Equal(new[] { "#DOM#", "Domain", "", "Restated", "", "Restated", "", "Restated" }, Row(ws, 13, "C", "J"));
            ws.Range["F18"].Select();
            Answer(host, () => Click(host.ActionsPane, "btnClear"), null, null);
            Assert.Equal("#STDT#", Convert.ToString(ws.Range["C13"].Value2));
            Assert.Equal(new[] { "Save workbook: " }, host.Dialogs);
            host.Finish();
        }

        // Toolbox > Calculate Parent Domain on the current layout writes each line item's Total column as the sum
        // of its segment columns (same branch), and keeps the columns and their formulas.
        [Fact]
        public void ParentDomainCalculationWritesTheTotalColumn()
        {
            Excel.Worksheet ws;
            TestHost host = StartOn("Statementofincome", out ws);
            foreach (string c in new[] { "E10", "F10", "G10" }) ws.Range[c].Value2 = "B01";
            ws.Range["E18"].Value2 = 1000;
            ws.Range["F18"].Value2 = 500;
            ws.Range["E18"].Select();
            OnDialog("ForLayoutForSheet", f => Click(f, "btnOk"));
            Click(host.ActionsPane, "pbCalcParaDom");

            Assert.Equal(new[] { "Retail", "Wholesale", "Total" }, Row(ws, 9, "E", "G"));
            Assert.Equal(new[] { "1000", "500", "1500" }, Row(ws, 18, "E", "G"));
            Assert.Equal("#TABLE#", Convert.ToString(ws.Range["H8"].Value2));
            Assert.Equal(new[] { "=1*E18+-1*E19", "=1*F18+-1*F19", "=1*G18+-1*G19" }, new[] { "E20", "F20", "G20" }.Select(c => Convert.ToString(ws.Range[c].Formula)));
            host.Finish();
        }

        // From the sheet: the "Auto Calculate Total" link rolls each class's reported value (its own member of the
        // axis with a default) up to the Total column of the property, plant and equipment note (columns E Land and
        // buildings, F Machinery, G Total), the sheet the templates carry the link on; followed from another sheet, it
        // still totals the note and leaves that sheet as it is.
        [Fact]
        public void AutoCalculateTotalLinkSumsTheClassesIntoTheNotesTotal()
        {
            Excel.Worksheet ppe;
            TestHost host = StartOn("NotePropertyPlantAndEquipment", out ppe);
            ppe.Range["E17"].Value2 = 1000;
            ppe.Range["F17"].Value2 = 500;
            Excel.Hyperlink link = (Excel.Hyperlink)ppe.Hyperlinks.Add(ppe.Range["D14"], "", "", "Auto Calculate Total", "Auto Calculate Total");
            ((dynamic)host.App).RaiseSheetFollowHyperlink(ppe, link);
            Assert.Equal(new[] { "1000", "500", "1500" }, Row(ppe, 17, "E", "G"));

            Excel.Worksheet ws = (Excel.Worksheet)host.Workbook.Sheets["Statementofincome"];
            ws.Activate();
            foreach (string c in new[] { "E10", "F10", "G10" }) ws.Range[c].Value2 = "B01";
            ws.Range["E18"].Value2 = 1000;
            ws.Range["F18"].Value2 = 500;
            ppe.Range["E18"].Value2 = 200;
            ppe.Range["F18"].Value2 = 100;
            link = (Excel.Hyperlink)ws.Hyperlinks.Add(ws.Range["D12"], "", "", "Auto Calculate Total", "Auto Calculate Total");
            ((dynamic)host.App).RaiseSheetFollowHyperlink(ws, link);
            Assert.Equal(new[] { "200", "100", "300" }, Row(ppe, 18, "E", "G"));
            Assert.Equal(new[] { "1000", "500", "" }, Row(ws, 18, "E", "G"));
            host.Finish();
        }

        // A new filing with every segment member on its sheets (DomainPatch), the sheet named active.
        static TestHost StartOn(string sheet, out Excel.Worksheet ws)
        {
            TestHost host = TestHost.StartNewFiling(patch: "DomainPatch");
            ws = (Excel.Worksheet)host.Workbook.Sheets[sheet];
            ws.Activate();
            return host;
        }

        // The statement's "Edit Segments" link (D9) followed: in the typed-domain dialog it opens, act on its table,
        // then Save.
        static void EditSegments(TestHost host, Excel.Worksheet ws, Action<Form, DataGridView> act)
        {
            OnDialog("AddTypedDomain", f =>
            {
                act(f, (DataGridView)f.Controls.Find("dgDimDom", true).Single());
                Click(f, "btnSave");
            });
            ((dynamic)host.App).RaiseSheetFollowHyperlink(ws, ws.Range["D9"].Hyperlinks[1]);
        }

        // The user answers Yes to the add-in's questions while act runs, and names file in the save dialog titled save
        // (the host's dialog closer, which would cancel both, waits meanwhile).
        static void Answer(TestHost host, Action act, string save, string file)
        {
            Timer closer = (Timer)typeof(TestHost).GetField("dialogCloser", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(host);
            closer.Stop();
            Timer answer = new Timer { Interval = 50 };
            answer.Tick += delegate
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(x => x.Modal).ToList())
                {
                    Button yes = Controls(f).OfType<Button>().FirstOrDefault(b => b.Text == "Yes");
                    if (yes != null) yes.PerformClick();
                    else if (f.Text == save)
                    {
                        AnswerFileDialog(f, file);
                    }
                }
            };
            answer.Start();
            act();
            answer.Stop();
            closer.Start();
        }

        // Acts on the add-in's dialog named form once it is shown (the host's dialog closer leaves the add-in's own).
        static void OnDialog(string form, Action<Form> act)
        {
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += delegate
            {
                Form f = Application.OpenForms.Cast<Form>().FirstOrDefault(x => x.Name == form && x.Visible);
                if (f == null) return;
                timer.Stop();
                act(f);
                if (!f.IsDisposed) f.Close();
            };
            timer.Start();
        }
    }
}
