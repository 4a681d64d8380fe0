using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;

namespace iFile.Tests
{
    public class StartupTests
    {
        // Job 1 and 11: a new workbook from the add-in's template, with the answers FilingInformation.exe left for
        // the sample taxonomy, starts the add-in; it loads the taxonomy, generates a sheet per statement with its
        // line items and puts the toolbox in the task pane, the pane's three buttons inside the pane and below the
        // toolbox, not over it.
        [Fact]
        public void NewWorkbookFromTemplateGetsTheTaxonomysSheetsAndTheToolbox()
        {
            TestHost host = TestHost.StartNewFiling();

            // The only dialog is the prompt to save the new workbook.
            Assert.Equal(new[] { "Save workbook: " }, host.Dialogs);
            string[] sheets = host.Workbook.Sheets.Cast<Excel.Worksheet>().Where(s => s.Visible == Excel.XlSheetVisibility.xlSheetVisible).Select(s => s.Name).ToArray();
            Assert.Equal(new[] { "Content Page", "Filinginformation", "Scopingquestions", "Statementofincome", "Directors", "FullSetOfFinancialStatements", "NotePropertyPlantAndEquipment" }, sheets);
            // The filing information sheet starts in its minimum-requirement view (MinimumTagging.xml).
            Assert.Equal(new[] { "Filing information", "Name of reporting entity", "Registration number of reporting entity", "Current reporting period start date", "Current reporting period end date" }, Labels(host.Workbook, "Filinginformation"));
            Assert.Equal(new[] { "Statement of income", "Income statement", "*Sales", "Cost of sales", "Total gross profit", "Basic earnings per share", "Notes on the income statement", "Cash and cash equivalents" }, Labels(host.Workbook, "Statementofincome"));
            Control toolBox = host.ActionsPane.Controls.Cast<Control>().Single();
            Assert.Equal("StandardToolBox", toolBox.Name);
            Rectangle pane = host.ActionsPane.RectangleToScreen(host.ActionsPane.ClientRectangle);
            Control toolbox = toolBox.Controls.Find("Toolbox", true).Single();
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

        // The line items of a sheet's table: the labels (column D) of the rows tagged with an element (column A).
        static string[] Labels(Excel.Workbook workbook, string sheet)
        {
            Excel.Worksheet ws = (Excel.Worksheet)workbook.Sheets[sheet];
            return Enumerable.Range(1, 60)
                .Where(r => Convert.ToString(((Excel.Range)ws.Cells[r, 1]).Value2).Contains(".xsd#"))
                .Select(r => Convert.ToString(((Excel.Range)ws.Cells[r, 4]).Value2))
                .ToArray();
        }
    }
}
