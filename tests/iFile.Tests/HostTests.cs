using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;

namespace iFile.Tests
{
    public class HostTests
    {
        // Job 1: the toolbox of a new filing is shown in the task pane, and the pane's three buttons lie inside the pane
        // and below the toolbox, not over it.
        [Fact]
        public void ToolboxAndItsButtonsLieInsideThePane()
        {
            TestHost host = TestHost.StartNewFiling();
            Rectangle pane = host.ActionsPane.RectangleToScreen(host.ActionsPane.ClientRectangle);
            Control toolbox = host.ActionsPane.Controls.Find("Toolbox", true).Single();
            Rectangle toolboxBounds = toolbox.RectangleToScreen(toolbox.ClientRectangle);
            Assert.True(toolbox.Visible);
            Assert.True(toolboxBounds.Width > 100 && toolboxBounds.Height > 100, toolboxBounds.ToString());
            Assert.True(pane.Contains(toolboxBounds), pane + " " + toolboxBounds);
            foreach (string name in new[] { "btnToolBox", "btnSrcDoc", "btnValidate" })
            {
                Control button = host.ActionsPane.Controls.Find(name, true).Single();
                Rectangle bounds = button.RectangleToScreen(button.ClientRectangle);
                Assert.True(pane.Contains(bounds), name + " " + pane + " " + bounds);
                Assert.False(bounds.IntersectsWith(toolboxBounds), name + " " + toolboxBounds + " " + bounds);
            }
            host.Finish();
        }

        // Reopening a saved filing: the add-in starts from the saved workbook without an error and shows its toolbox.
        [Fact]
        public void SavedFilingReopensWithItsSheetsAndToolbox()
        {
            string saved = Path.Combine(Path.GetTempPath(), "ifile-saved-" + Guid.NewGuid().ToString("N") + ".xlsx");
            TestHost first = TestHost.StartNewFiling();
            first.Workbook.SaveCopyAs(saved);
            first.Finish();

            TestHost host = TestHost.StartNewFiling(saved);
            Assert.Empty(host.Dialogs);
            Assert.Contains("Directors", host.Workbook.Sheets.Cast<Excel.Worksheet>().Where(s => s.Visible == Excel.XlSheetVisibility.xlSheetVisible).Select(s => s.Name));
            Assert.NotEmpty(host.ActionsPane.Controls.Find("Toolbox", true));
            host.Finish();
            File.Delete(saved);
        }
    }
}
