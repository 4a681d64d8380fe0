using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;
using FI = FilingInformation;

namespace iFile.Tests
{
    public class StartupTests
    {
        // A new workbook from the add-in's template, with the answers FilingInformation.exe's questionnaire
        // wrote and the program's Patch, starts the add-in; it loads the taxonomy the answers name, generates the shipped
        // sheet list (the optional statement of income left out), puts the filing information answers (the questionnaire's
        // own among them) on their sheet and the scoping answer on the scoping sheet, heads the Content Page with the form's
        // version and puts the toolbox in the task pane, the pane's three buttons inside the pane and below the toolbox.
        [Fact]
        public void NewWorkbookFromTemplateGetsTheTaxonomysSheetsAndTheToolbox()
        {
            string answers = AnswerTheQuestionnaire();
            TestHost host = TestHost.StartNewFiling(answers: answers, patch: "Patch");
            Directory.Delete(Path.GetDirectoryName(answers), true);

            // The only dialog is the prompt to save the new workbook.
            Assert.Equal(new[] { "Save workbook: " }, host.Dialogs);
            string[] sheets = host.Workbook.Sheets.Cast<Excel.Worksheet>().Where(s => s.Visible == Excel.XlSheetVisibility.xlSheetVisible).Select(s => s.Name).ToArray();
            Assert.Equal(new[] { "Content Page", "Filinginformation", "SOF", "Directors", "FullSetOfFinancialStatements", "NotePropertyPlantAndEquipment" }, sheets);
            Assert.Equal(" - 2024", Convert.ToString(((Excel.Worksheet)host.Workbook.Sheets["Content Page"]).Range["B4"].Value2));
            // The filing information sheet starts in its minimum-requirement view (MinimumTagging.xml).
            Assert.Equal(new[] { "Filing information", "Name of reporting entity=Sample Berhad", "Registration number of reporting entity=201901000001",
                "Current reporting period start date=01/04/2024", "Current reporting period end date=31/03/2025", "Name of report=FS-MFRS",
                "Taxonomy version=2024", "Year of preparation of financial statements=First preparation of financial statements",
                "Prior reporting period start date", "Prior reporting period end date", "Country of incorporation=Malaysia",
                "Reporting currency=MYR", "Level of rounding=Actuals" }, Labels(host.Workbook, "Filinginformation"));
            Assert.Equal(new[] { "Scoping questions", "Does the entity have subsidiaries=Yes" }, Labels(host.Workbook, "SOF"));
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

        // What the user does in FilingInformation.exe before the host starts: picks the FS package in English, answers the
        // questionnaire and submits. Submit writes Data/FilingInformation.xml in the program's folder (a copy of the test
        // output's Data and Taxonomy); the folder holding it is returned, for the new filing's start.
        static string AnswerTheQuestionnaire()
        {
            string output = AppDomain.CurrentDomain.BaseDirectory;
            string folder = Path.Combine(Path.GetTempPath(), "ifile-questionnaire-" + Guid.NewGuid().ToString("N"));
            foreach (string f in new[] { "Data", "Taxonomy" }) TestHost.CopyFolder(Path.Combine(output, f), Path.Combine(folder, f));
            Environment.CurrentDirectory = folder;
            // As TestHost does first: Mono's System.Web would otherwise take over the configuration the program reads.
            System.Web.Util.HttpEncoder.Current = new System.Web.Util.HttpEncoder();
            FI.LauncherScreen.PackageName = "FS";
            FI.LauncherScreen.ToolLanguage = "en";
            FI.FilingInformationWin.SetApplicationCulture(false);
            FI.FilingInformationWin.IsStartup = true;
            FI.FilingInformationWin.IsImportData = 0;
            FI.LngLbl.ReadSheetLabel();
            FI.CommonData.InitializeVariables();
            FI.FilingInformationWin win = new FI.FilingInformationWin(null, null);
            win.FormLoad(false, null);
            foreach (string[] answer in new[] { new[] { "fi_ReportName", "FS-MFRS" }, new[] { "smp_EntityName", "Sample Berhad" },
                new[] { "smp_EntityRegistrationNumber", "201901000001" }, new[] { "smp_CurrentPeriodStartDate", "01/04/2024" },
                new[] { "smp_CurrentPeriodEndDate", "31/03/2025" }, new[] { "smp_IsFirstFinancialStatements", "Yes" },
                new[] { "smp_TypeOfSubmission", "Original" }, new[] { "fi_CountryOfIncorporation", "Malaysia" }, new[] { "smp_HasSubsidiaries", "Yes" } })
            {
                DataGridViewCell cell = FI.FilingInformationHelper.GetDatagridRow(win.dgFilingInfo, answer[0]).Cells["Values"];
                cell.Value = answer[1];
                win.dgFilingInfo.CurrentCell = cell;
                win.CalculateDataForAllRows(answer[1]);
            }
            win.btnSubmit_Click(null, null);
            Assert.False(win.IsError);
            string answers = Path.Combine(folder, "Answers");
            Directory.CreateDirectory(answers);
            File.Move(Path.Combine(folder, "Data", "FilingInformation.xml"), Path.Combine(answers, "FilingInformation.xml"));
            return answers;
        }

        // The line items of a sheet's table: the labels (column D) of the rows tagged with an element (column A), each with
        // its value (column E) after "=" where it has one.
        static string[] Labels(Excel.Workbook workbook, string sheet)
        {
            Excel.Worksheet ws = (Excel.Worksheet)workbook.Sheets[sheet];
            return Enumerable.Range(1, 60)
                .Where(r => Convert.ToString(((Excel.Range)ws.Cells[r, 1]).Value2).Contains(".xsd#"))
                .Select(r => Convert.ToString(((Excel.Range)ws.Cells[r, 4]).Value2) + (Convert.ToString(((Excel.Range)ws.Cells[r, 5]).Value2) is string v && v != "" ? "=" + v : ""))
                .ToArray();
        }
    }
}
