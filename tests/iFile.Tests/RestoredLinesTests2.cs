using System;
using System.Linq;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;

namespace iFile.Tests
{
    public class RestoredLinesTests2
    {
        // Job 12 from the sheet: a new filing's filing information sheet shows, in row 3, the view-switch link right of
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
    }
}
