using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using iFile.iFileCore.Classes;
using iFile.iFileCore.UI.UserControls;
using Excel = Microsoft.Office.Interop.Excel;
using static iFile.Tests.TestHost;

namespace iFile.Tests
{
    public class LayoutTests
    {
        // The layout generated for a table and the reader of layouts agree: a value cell of Statementofincome is in its
        // table, the line-item label beside it is the layout's #PRIM# column, and a top date row is one of its tags.
        [Fact]
        public void ACellOfAGeneratedTableIsFoundInItsLayout()
        {
            TestHost host = TestHost.StartNewFiling();
            Excel.Worksheet ws = (Excel.Worksheet)host.Workbook.Sheets["Statementofincome"];
            ws.Activate();

            Placeholder plc = Lookup(ws, "E18", out LayoutDetails lyt);
            Assert.Equal("#TABLE#", plc.PlaceholderId);
            Placeholder table = lyt.TablePlaceholder;
            Assert.Equal("E16:E23", table.StartCol + table.StartRow + ":" + table.EndCol + table.EndRow);
            Assert.Equal("#PRIM#", Lookup(ws, "D19", out lyt).PlaceholderId);
            Assert.Equal("#UNITSCALE#", Lookup(ws, "E12", out lyt).PlaceholderId);
            host.Finish();
        }

        // A value cell's format gets one more decimal in each section, and one fewer again.
        [Fact]
        public void IncreaseAndDecreaseDecimalsChangeEachSectionOfTheFormat()
        {
            TestHost host = TestHost.StartNewFiling();
            Excel.Worksheet ws = Select(host, "E18");
            ws.Range["E18"].Value2 = 1234.5;
            Assert.Equal("#,##0.00_);[Red](#,##0.00)", ws.Range["E18"].NumberFormat);
            Click(host, "pbIncDecimal");
            Assert.Equal("#,##0.000_);[Red](#,##0.000)", ws.Range["E18"].NumberFormat);
            Click(host, "pbDecDecimal");
            Click(host, "pbDecDecimal");
            Assert.Equal("#,##0.0_);[Red](#,##0.0)", ws.Range["E18"].NumberFormat);
            host.Finish();
        }

        // Rows without a value are hidden, and shown again.
        [Fact]
        public void HiddenUntaggedRowsAreShownAgain()
        {
            TestHost host = TestHost.StartNewFiling();
            Excel.Worksheet ws = Select(host, "E18");
            ws.Range["E18"].Value2 = 1234.5;
            Click(host, "pbHideUntagRow");
            Assert.True((bool)ws.Range["E19"].EntireRow.Hidden);
            Assert.False((bool)ws.Range["E18"].EntireRow.Hidden);
            Click(host, "pbShowUntagRow");
            Assert.False((bool)ws.Range["E19"].EntireRow.Hidden);
            host.Finish();
        }

        // Move Up on cost of sales puts it above sales; gross profit, the total of both, still adds them up from
        // their new rows (the rows are cut and inserted, and the references follow the cut cells).
        [Fact]
        public void MovedLineItemKeepsItsTotalFormula()
        {
            TestHost host = TestHost.StartNewFiling(patch: "DomainPatch");
            Excel.Worksheet ws = (Excel.Worksheet)host.Workbook.Sheets["Statementofincome"];
            ws.Activate();
            ws.Range["E19"].Select();
            Click(host, "btnMoveup");
            Assert.Equal(new[] { "Cost of sales", "*Sales", "Total gross profit" }, new[] { 18, 19, 20 }.Select(r => Convert.ToString(ws.Range["D" + r].Value2)));
            Assert.Equal("=1*E19+-1*E18", Convert.ToString(ws.Range["E20"].Formula));
            host.Finish();
        }

        // The company-label column is added beside the line items, the domain rows' "Edit" links moved into it;
        // a label typed there is deleted by Delete Selected; the column is taken away again.
        [Fact]
        public void CompanyLabelsAreShownDeletedAndHidden()
        {
            TestHost host = TestHost.StartNewFiling(patch: "DomainPatch");
            Excel.Worksheet ws = Select(host, "E18");
            Click(host, "btnShowUsrLbl");
            Assert.Equal("#PRMUSRLBL#", Lookup(ws, "E18", out LayoutDetails lyt).PlaceholderId);
            Assert.Equal("F", lyt.TablePlaceholder.StartCol);
            Assert.Equal("Edit Segments", Convert.ToString(ws.Range["E9"].Value2));
            Assert.Equal(1, ws.Range["E9"].Hyperlinks.Count);

            ws.Range["E19"].Value2 = "Own sales";
            ws.Range["E19"].Select();
            Click(host, "pbDeleteSelected");
            Assert.Null(ws.Range["E19"].Value2);
            Assert.Equal("*Sales", Convert.ToString(ws.Range["D19"].Value2));

            Click(host, "btnHideUsrLbl");
            Assert.Equal("#TABLE#", Lookup(ws, "E18", out lyt).PlaceholderId);
            Assert.Empty(host.Dialogs.Where(d => d.StartsWith("MBRS")));
            host.Finish();
        }

        // A company label typed in that column is saved as the company's rule for its line item when the rule
        // repository is opened. The repository lives beside iFile.dll: the shipped one is put back.
        [Fact]
        public void CompanyLabelIsSavedAsTheCompanysRule()
        {
            string repository = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "CompanyRuleMaster.xml");
            string shipped = File.ReadAllText(repository);
            try
            {
                TestHost host = TestHost.StartNewFiling(patch: "DomainPatch");
                Excel.Worksheet ws = Select(host, "E18");
                Click(host, "btnShowUsrLbl");
                ws.Range["E20"].Value2 = "Cost of goods sold";
                Click(host, "btnEditRuleRepository");

                Form editor = Application.OpenForms.Cast<Form>().Single(f => f.Name == "FrmEditRuleRepository");
                DataGridView rules = (DataGridView)editor.Controls.Find("dgRules", true).Single();
                Assert.Contains("smp_CostOfSales Cost of goods sold", rules.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value + " " + r.Cells[1].Value));
                editor.Close();
                host.Finish();
            }
            finally
            {
                File.WriteAllText(repository, shipped);
            }
        }

        // Generating templates prints each layout after making room beside it: a layout to the right that starts
        // lower down (its rows H12:H26 meet only the new layout's lower rows, 5 to 20) is still the nearest one there.
        [Fact]
        public void PrintingALayoutFindsTheRightNeighbourBesideItsLowerRows()
        {
            Type bl = typeof(ThisWorkbook).Assembly.GetType("iFile.iFileCore.Classes.LayoutEditorBL");
            var layouts = new System.Collections.Generic.List<LayoutDetails> { new LayoutDetails { StartCol = "K", EndCol = "M", StartRow = 16, EndRow = 25 } };
            object[] args = { layouts, 5, 20, 4 };
            object col = bl.GetMethod("NearestColToRightForLayout", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Activator.CreateInstance(bl), args);
            Assert.Equal(8, col);
        }

        // With the statement of income's line items on top, an element's instruction (Data/Instructions.xml) goes in
        // the row above the table body, in its line item's column: sales, shown with its terse label (a tag with a
        // label role), gets its note above the body's first cell F14.
        [Fact]
        public void InstructionOfATopLineItemWithALabelRoleIsPlacedAboveIt()
        {
            string folder = Path.Combine(Path.GetTempPath(), "ifile-top-" + Guid.NewGuid().ToString("N"));
            CopyFolder(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DomainPatch"), Path.Combine(folder, "Patch"));
            string tableXml = Path.Combine(folder, "Patch", "filinginfo-entry", "TableXml.xml");
            File.WriteAllText(tableXml, File.ReadAllText(tableXml).Replace("PrimaryPosition=\"Left\" DimensionPosition=\"Top\"", "PrimaryPosition=\"Top\" DimensionPosition=\"Left\""));
            Directory.CreateDirectory(Path.Combine(folder, "Data"));
            File.WriteAllText(Path.Combine(folder, "Data", "Instructions.xml"), "<Instructions><Element elId=\"smp_Revenue\" sheetId=\"Statementofincome\">Sales of goods only</Element></Instructions>");
            TestHost host = TestHost.StartNewFiling(answers: Path.Combine(folder, "Data"), patch: Path.Combine(folder, "Patch"));
            Directory.Delete(folder, true);
            Excel.Worksheet ws = (Excel.Worksheet)host.Workbook.Sheets["Statementofincome"];
            Assert.Equal("sample-core.xsd#smp_Revenue@http://www.xbrl.org/2003/role/terseLabel", Convert.ToString(ws.Range["F6"].Value2));
            Assert.Equal("Sales of goods only", Convert.ToString(ws.Range["F13"].Value2));
            host.Finish();
        }

        // The older layer's custom datapoints (+LineItems, from row 2) are read back beside a primary tag that the
        // older taxonomy viewer keeps in that sheet's first free row (a range name in column A, no sheet reference):
        // adding the datapoints of a second sheet keeps those of the first.
        [Fact]
        public void CustomDatapointsOfEachSheetAreKeptBesideAPrimaryTag()
        {
            TestHost host = TestHost.StartNewFiling();
            StartOlderLayer(host);
            Excel.Worksheet ws = (Excel.Worksheet)host.Workbook.Sheets["Statementofincome"];
            CustomLineItem tag = CustomLineItem.GetLineItemData(ws.Name, "fn_E18_0_01012024", 18, "E", ref ws);
            tag.href = "sample-core.xsd#smp_Revenue";
            tag.SetLineItems(tag);
            iFile.Classes.LayoutData.AddCustomDatapointToSheet(new System.Collections.Generic.List<iFile.Classes.CustomRange> { new iFile.Classes.CustomRange { CellAddress = "E18", SheetName = ws.Name, LayoutName = "Income", PrimaryHref = "sample-core.xsd#smp_Revenue", Unit = "USD" } });
            iFile.Classes.LayoutData.AddCustomDatapointToSheet(new System.Collections.Generic.List<iFile.Classes.CustomRange> { new iFile.Classes.CustomRange { CellAddress = "F5", SheetName = "Directors", LayoutName = "Board" } });

            Assert.Equal(new[] { "Directors!F5", "Statementofincome!E18" }, iFile.Classes.LayoutData.GetCustomDatapointList("", "").Select(d => d.SheetName + "!" + d.CellAddress));
            Assert.Equal("USD", iFile.Classes.LayoutData.GetCustomDatapointListLayoutWise("Income", ws.Name).Single().Unit);
            Assert.Equal("sample-core.xsd#smp_Revenue", iFile.Classes.LayoutData.GetSingleCustomDatapoint("Income", "E", 18, ws.Name).PrimaryHref);
            host.Finish();
        }

        // A note that the older layer's settings put in a cell's comment stays when markers are set after it.
        [Fact]
        public void CommentNoteStaysWhenMarkersAreSet()
        {
            TestHost host = TestHost.StartNewFiling();
            StartOlderLayer(host);
            Type commentData = typeof(ThisWorkbook).Assembly.GetType("iFile.Classes.CommentData");
            object[] cell = { ((Excel.Worksheet)host.Workbook.Sheets["Statementofincome"]).Range["E12"] };
            string note = "[This value is default unit for all monetary values]";
            commentData.GetMethod("AddCustomComment").Invoke(null, new[] { cell[0], note });
            commentData.GetMethod("AddFootnoteComment").Invoke(null, cell);
            commentData.GetMethod("SetUnit").Invoke(null, new[] { cell[0], "USD" });
            Assert.Equal("[This value has footnote][Unit: USD]" + note, commentData.GetMethod("GetAllCommentText").Invoke(null, cell));
            host.Finish();
        }

        // The older layer's workbook, as its start sets it (ZenvaNia.ThisWorkbook's settings), on the host's workbook.
        static void StartOlderLayer(TestHost host)
        {
            ZenvaNia.ThisWorkbook older = new ZenvaNia.ThisWorkbook();
            typeof(Microsoft.Office.Tools.Excel.WorkbookBase).GetProperty("InnerObject").SetValue(older, host.Workbook);
            typeof(ThisWorkbook).Assembly.GetType("iFile.Classes.CommonData").GetField("_WORKBOOK").SetValue(null, older);
        }

        static Excel.Worksheet Select(TestHost host, string cell)
        {
            Excel.Worksheet ws = (Excel.Worksheet)host.Workbook.Sheets["Statementofincome"];
            ws.Activate();
            ws.Range[cell].Select();
            return ws;
        }

        static Placeholder Lookup(Excel.Worksheet ws, string cell, out LayoutDetails lyt)
        {
            ws.Range[cell].Select();
            string col = null;
            int row = 0;
            Placeholder plc = null;
            lyt = null;
            Assert.True(Toolbox.GetPlaceholderLayoutForActiveCell(ref col, ref row, ref plc, ref lyt), cell + " is in no layout");
            return plc;
        }
    }
}
