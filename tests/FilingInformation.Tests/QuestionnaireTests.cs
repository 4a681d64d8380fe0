/*
 * Opens the filing questionnaire the way the launcher does and checks the rows and cells it builds
 * from the sample taxonomy. OpenQuestionnaire and Row are shared with FilingTests, ImportTests and
 * AnnexureAndUpdateTests. Values are copied out on the UI thread and asserted after the run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace FilingInformation.Tests
{
    public class QuestionnaireTests
    {
        /// <summary>
        /// What the launcher does after the package and language are picked.
        /// </summary>
        internal static FilingInformationWin OpenQuestionnaire(string package, string language)
        {
            // These are program-wide statics, so each call resets what an earlier test left.
            // Package and language are set before the culture and labels load, and all setup is
            // done before the window is built. FormLoad(false, null) then fills the grid.
            LauncherScreen.PackageName = package;
            LauncherScreen.ToolLanguage = language;
            FilingInformationWin.SetApplicationCulture(true);
            // IsStartup true with IsImportData 0 marks a fresh start, unlike the prior-year
            // import, which sets IsStartup false.
            FilingInformationWin.IsStartup = true;
            FilingInformationWin.IsImportData = 0;
            LngLbl.ReadSheetLabel();
            CommonData.InitializeVariables();
            FilingInformationWin win = new FilingInformationWin(null, null);
            win.FormLoad(false, null);
            return win;
        }

        internal static DataGridViewRow Row(FilingInformationWin win, string elID)
        {
            return FilingInformationHelper.GetDatagridRow(win.dgFilingInfo, elID);
        }

        [Fact]
        public void TheWindowAsksTheFilingAndScopingQuestionsOfTheTaxonomy()
        {
            List<string> ids = null;
            string reportChoices = null, dateCell = null, star = null, optionalStar = null, submissionChoices = null;
            bool priorLocked = false;
            UiThread.Run(() =>
            {
                FilingInformationWin win = OpenQuestionnaire("FS", "en");
                // Each row's Tag holds its element. The list keeps grid order, so the last id is
                // the last question asked.
                ids = win.dgFilingInfo.Rows.Cast<DataGridViewRow>().Select(r => ((FilingInformationElement)r.Tag).ElementId).ToList();
                reportChoices = string.Join(",", (List<string>)((DataGridViewComboBoxCell)Row(win, "fi_ReportName").Cells["Values"]).DataSource);
                submissionChoices = string.Join(",", (List<string>)((DataGridViewComboBoxCell)Row(win, "smp_TypeOfSubmission").Cells["Values"]).DataSource);
                dateCell = Row(win, "smp_CurrentPeriodEndDate").Cells["Values"].GetType().Name;
                // Cell 0 holds the mandatory marker; it is trimmed, so a blank cell reads as "".
                star = Convert.ToString(Row(win, "smp_EntityName").Cells[0].Value).Trim();
                optionalStar = Convert.ToString(Row(win, "fi_PriorPeriodStartDate").Cells[0].Value).Trim();
                // The lock is read from the row's ReadOnly flag.
                priorLocked = Row(win, "fi_PriorPeriodStartDate").ReadOnly;
                win.Close();
            });
            // The filing questions (the entity's, then the questionnaire's own), then the scoping question; no abstract rows.
            Assert.Contains("smp_EntityName", ids);
            Assert.Contains("fi_ReportName", ids);
            Assert.Equal("smp_HasSubsidiaries", ids.Last());
            Assert.DoesNotContain("smp_FilingInformationAbstract", ids);
            Assert.Equal("FS-MFRS,FS-MPERS", reportChoices);
            Assert.Equal("CalendarCell", dateCell);
            Assert.Equal("*", star);
            Assert.Equal("", optionalStar);
            // The first year of preparation (the default answer) locks the prior period dates,
            // and the type of submission has no choice until the report is named.
            Assert.True(priorLocked);
            Assert.Equal("", submissionChoices);
        }
    }
}
