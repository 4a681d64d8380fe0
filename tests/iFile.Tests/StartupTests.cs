using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.VisualStudio.Tools.Applications.Runtime;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;

namespace iFile.Tests
{
    public class StartupTests
    {
        // Job 1 and 11: a new workbook from the add-in's template, with the answers FilingInformation.exe left for
        // the sample taxonomy, starts the add-in; it loads the taxonomy, generates a sheet per statement with its
        // line items and puts the toolbox in the task pane.
        [Fact]
        public void NewWorkbookFromTemplateGetsTheTaxonomysSheetsAndTheToolbox()
        {
            string output = AppDomain.CurrentDomain.BaseDirectory;
            // The add-in's folders (BaseFolder "."): the program's Data and Taxonomy folders, with the filing answers,
            // in a folder of the test's own.
            string baseFolder = Path.Combine(Path.GetTempPath(), "ifile-tests-" + Guid.NewGuid().ToString("N"));
            foreach (string folder in new[] { "Data", "Taxonomy" })
            {
                CopyFolder(Path.Combine(output, folder), Path.Combine(baseFolder, folder));
            }
            Environment.CurrentDirectory = baseFolder;

            TestHost host = new TestHost(Path.Combine(output, "iFile.xltx"));
            IEntryPoint workbook = new ThisWorkbook(host, host);
            workbook.Initialize(host);
            workbook.InitializeDataBindings();
            workbook.FinishInitialization();

            // The only dialog is the prompt to save the new workbook.
            Assert.Equal(new[] { "Save workbook: " }, host.Dialogs);
            string[] sheets = host.Workbook.Sheets.Cast<Excel.Worksheet>().Where(s => s.Visible == Excel.XlSheetVisibility.xlSheetVisible).Select(s => s.Name).ToArray();
            Assert.Equal(new[] { "Content Page", "Filinginformation", "Scopingquestions", "Statementofincome", "Directors" }, sheets);
            Assert.Equal(new[] { "Filing information", "Name of reporting entity", "Registration number of reporting entity", "Current reporting period start date", "Current reporting period end date", "Is this the first set of financial statements", "Type of submission" }, Labels(host.Workbook, "Filinginformation"));
            Assert.Equal(new[] { "Statement of income", "Income statement", "*Sales", "Cost of sales", "Total gross profit", "Basic earnings per share", "Cash and cash equivalents" }, Labels(host.Workbook, "Statementofincome"));
            Control toolBox = host.ActionsPane.Controls.Cast<Control>().Single();
            Assert.Equal("StandardToolBox", toolBox.Name);
            Assert.NotEmpty(toolBox.Controls.Find("Toolbox", true));
            Environment.CurrentDirectory = output;
            Directory.Delete(baseFolder, true);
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

        static void CopyFolder(string from, string to)
        {
            foreach (string file in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
            {
                string target = Path.Combine(to, file.Substring(from.Length + 1));
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(file, target);
            }
        }
    }
}
