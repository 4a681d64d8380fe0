using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;
using static iFile.Tests.TestHost;

namespace iFile.Tests
{
    public class HostSweepTests
    {
        // Job 21: the company (separate) columns added beside the group's take the group columns' period: their start
        // and end date formulas name the filing's period cells, not cells beside them.
        [Fact]
        public void ConsolidatedColumnsTakeThePeriodOfTheGroupColumns()
        {
            TestHost host = TestHost.StartNewFiling(patch: "DomainPatch");
            typeof(ThisWorkbook).Assembly.GetType("iFile.iFileCore.Classes.CommonData").GetField("_NatureofReport").SetValue(null, "Consolidated");
            Excel.Worksheet ws = (Excel.Worksheet)host.Workbook.Sheets["Statementofincome"];
            ws.Activate();
            ws.Range["E18"].Select();
            Click(host, "btnAddConsolidate");
            Assert.Equal("#STDT#", Convert.ToString(ws.Range["C14"].Value2));
            Assert.Equal(Enumerable.Repeat("01/01/2024", 6), Row(ws, 14, "E", "J"));
            Assert.Equal(Enumerable.Repeat("31/12/2024", 6), Row(ws, 15, "E", "J"));
            host.Finish();
        }

        // Job 22: Move Up on cost of sales puts it above sales; gross profit, the total of both, still adds them up from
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

        // Job 23: Show User Labels puts the company-label column beside the table, the domain rows' "Edit" links moved
        // into it; a label typed there is deleted by Delete Selected.
        [Fact]
        public void CompanyLabelIsShownAndTheSelectedLabelDeleted()
        {
            TestHost host = TestHost.StartNewFiling(patch: "DomainPatch");
            Excel.Worksheet ws = (Excel.Worksheet)host.Workbook.Sheets["Statementofincome"];
            ws.Activate();
            ws.Range["E18"].Select();
            Click(host, "btnShowUsrLbl");
            Assert.Equal("#PRMUSRLBL#", Convert.ToString(ws.Range["E8"].Value2));
            Assert.Equal("Edit Segments", Convert.ToString(ws.Range["E9"].Value2));
            Assert.Equal(1, ws.Range["E9"].Hyperlinks.Count);

            ws.Range["E19"].Value2 = "Own sales";
            ws.Range["E19"].Select();
            Click(host, "pbDeleteSelected");
            Assert.Null(ws.Range["E19"].Value2);
            Assert.Equal("*Sales", Convert.ToString(ws.Range["D19"].Value2));
            host.Finish();
        }
    }
}
