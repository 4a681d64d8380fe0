using System;
using Xunit;
using iFile.iFileCore.Classes;
using iFile.iFileCore.UI.UserControls;
using Excel = Microsoft.Office.Interop.Excel;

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

            Placeholder plc = Lookup(ws, "E16", out LayoutDetails lyt);
            Assert.Equal("#TABLE#", plc.PlaceholderId);
            Placeholder table = lyt.TablePlaceholder;
            Assert.Equal("E14:E21", table.StartCol + table.StartRow + ":" + table.EndCol + table.EndRow);
            Assert.Equal("#PRIM#", Lookup(ws, "D17", out lyt).PlaceholderId);
            Assert.Equal("#UNITSCALE#", Lookup(ws, "E10", out lyt).PlaceholderId);
            host.Finish();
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
