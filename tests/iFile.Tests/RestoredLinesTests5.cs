using System;
using System.Linq;
using iFile.iFileCustom.Utility;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;

namespace iFile.Tests
{
    public class RestoredLinesTests5
    {
        // Job 28 with the company and serial labels (ClearSheetData's IsDeUsrSrLbl): the label and serial-number columns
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
    }
}
