using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;

namespace iFile.Tests
{
    public class HostTests
    {
        // The auto-save interval chosen in the toolbox's Auto Save window is stored, and the window shows it again.
        [Fact]
        public void AutoSaveIntervalIsStoredAndShownAgain()
        {
            TestHost host = TestHost.StartNewFiling();
            Form window = new iFile.iFileCustom.UI.Forms.AutoSaveWorkbook();
            window.Show();
            ((CheckBox)window.Controls.Find("chkAutoSave", true).Single()).Checked = true;
            ((NumericUpDown)window.Controls.Find("nudInterval", true).Single()).Value = 3;
            ((Button)window.Controls.Find("btnSave", true).Single()).PerformClick();

            Form again = new iFile.iFileCustom.UI.Forms.AutoSaveWorkbook();
            Assert.True(((CheckBox)again.Controls.Find("chkAutoSave", true).Single()).Checked);
            Assert.Equal(3, ((NumericUpDown)again.Controls.Find("nudInterval", true).Single()).Value);
            again.Dispose();
            host.Finish();
        }

        // The auto-save timer's tick saves a filing on disk that was edited since it was saved.
        [Fact]
        public void AutoSaveTickSavesTheEditedFiling()
        {
            string saved;
            TestHost host = StartSavedFiling(out saved);
            ((Excel.Worksheet)host.Workbook.Sheets["Statementofincome"]).Range["E18"].Value2 = 1000;
            Assert.False(host.Workbook.Saved);
            iFile.iFileCustom.UI.UserControls.StandardToolBox.timerInterval_Tick(null, EventArgs.Empty);
            Assert.True(host.Workbook.Saved, string.Join("; ", host.Dialogs));
            host.Finish();
            File.Delete(saved);
        }

        // Reopening a saved filing: the add-in starts from the saved workbook without an error and shows its toolbox. The
        // workbook keeps the customization's mark, by which the host starts the add-in in it, and its links: a Content Page
        // link still leads to its sheet, and Filinginformation keeps Edit Filing Information and the view switch.
        [Fact]
        public void SavedFilingReopensWithItsSheetsAndToolbox()
        {
            string saved;
            TestHost host = StartSavedFiling(out saved);
            Assert.Empty(host.Dialogs);
            Assert.Contains("Directors", host.Workbook.Sheets.Cast<Excel.Worksheet>().Where(s => s.Visible == Excel.XlSheetVisibility.xlSheetVisible).Select(s => s.Name));
            Assert.NotEmpty(host.ActionsPane.Controls.Find("Toolbox", true));
            Assert.Contains("_AssemblyName", ((Excel.WorkbookClass)host.Workbook).CustomProperties.Keys);
            Excel.Worksheet contents = (Excel.Worksheet)host.Workbook.Sheets["Content Page"];
            Excel.Hyperlink directors = contents.Hyperlinks.Cast<Excel.Hyperlink>().Single(h => h.TextToDisplay.Trim() == "Directors");
            // What the host does when the user clicks the link.
            ((Excel.ApplicationClass)host.App).RaiseSheetFollowHyperlink(contents, directors);
            Assert.Equal("Directors", ((Excel.Worksheet)host.Workbook.ActiveSheet).Name);
            Excel.Worksheet filingInformation = (Excel.Worksheet)host.Workbook.Sheets["Filinginformation"];
            Assert.Equal("Edit Filing Information", filingInformation.Range["E3"].Hyperlinks[1].TextToDisplay);
            Assert.Equal(1, filingInformation.Range["G3"].Hyperlinks.Count);
            host.Finish();
            File.Delete(saved);
        }

        // A new filing saved to a file of its own (saved), then opened again by the host.
        static TestHost StartSavedFiling(out string saved)
        {
            saved = Path.Combine(Path.GetTempPath(), "ifile-saved-" + Guid.NewGuid().ToString("N") + ".xlsx");
            TestHost first = TestHost.StartNewFiling();
            first.Workbook.SaveCopyAs(saved);
            first.Finish();
            return TestHost.StartNewFiling(saved);
        }

        // Changing the tool language to Malay relabels every statement, the Directors sheet with its tuple
        // layout (which has no #PRIM#) among them.
        [Fact]
        public void LanguageChangeRelabelsTheStatements()
        {
            TestHost host = TestHost.StartNewFiling();
            // What the toolbox's Change Language does once the user answers Yes (GenerateFormat is internal).
            Type generateFormat = typeof(ThisWorkbook).Assembly.GetType("iFile.iFileCore.Classes.GenerateFormat");
            generateFormat.GetMethod("CmdArabicLanguageBtn_Click").Invoke(Activator.CreateInstance(generateFormat, true), null);
            Assert.Equal("Pengarah", ((Excel.Worksheet)host.Workbook.Sheets["Directors"]).Range["D10"].Value2);
            Assert.Equal("Kos jualan", ((Excel.Worksheet)host.Workbook.Sheets["Statementofincome"]).Range["D19"].Value2);
            host.Finish();
        }

        // A filing saved by an older version (VersionNo 0.9.0) is migrated: its values, the Directors sheet's
        // tuple layout passed over, become the XBRL instance that FilingInformation.exe is then started on; here the
        // retail sales of the statement of income (a segment column of DomainPatch's sheet, no branch given). The filing
        // then started on FilingInformation's answers (IsImport) imports that instance from the migration folder
        // (ThisWorkbook's start: PriorYearData.ImportDataValuesFromInstance): the sales are back.
        [Fact]
        public void AnOlderFilingIsMigratedAndItsValuesImportedBack()
        {
            TestHost host = TestHost.StartNewFiling(patch: "DomainPatch");
            Excel.Worksheet ws = (Excel.Worksheet)host.Workbook.Sheets["Statementofincome"];
            ((Excel.Worksheet)host.Workbook.Sheets["Filinginformation"]).Range["E15"].Value2 = "201901000001";
            ws.Range["E18"].Value2 = 1000;
            // The period end as Excel keeps a date typed in: its serial number (31/12/2024).
            ((Excel.Worksheet)host.Workbook.Sheets["Filinginformation"]).Range["E17"].Value2 = 45657.0;
            Excel.Range config = ((Excel.Worksheet)host.Workbook.Sheets["MainSheet"]).Range["A1"];
            config.Value2 = ((string)config.Value2).Replace("key=\"VersionNo\" value=\"1.0.0\"", "key=\"VersionNo\" value=\"0.9.0\"");

            Type migration = typeof(ThisWorkbook).Assembly.GetType("iFile.iFileCore.Classes.DataMigration");
            object[] args = { false };
            migration.GetMethod("HandleMigration").Invoke(Activator.CreateInstance(migration, true), args);
            Assert.True((bool)args[0], string.Join("; ", host.Dialogs));
            string instance = File.ReadAllText(Path.Combine("Data", "iFile2Temp", "DM", "Instance.xml"));
            Assert.Contains(">1000</smp:Revenue>", instance);
            Assert.Contains(">2024-12-31</smp:CurrentPeriodEndDate>", instance);

            ws.Range["E18"].Value2 = null;
            Type import = typeof(ThisWorkbook).Assembly.GetType("iFile.iFileCore.Classes.PriorYearData");
            Assert.True((bool)import.GetMethod("ImportDataValuesFromInstance").Invoke(Activator.CreateInstance(import, true), new object[] { false }));
            Assert.Equal("1000", Convert.ToString(ws.Range["E18"].Value2));
            host.Finish();
        }
    }
}
