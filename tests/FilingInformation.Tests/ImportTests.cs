/*
 * Tests importing a filing package, both as the program's start argument and as a prior-year
 * import. PackageBesideToolInfo copies the sample package zip into this run's WorkDir and writes a
 * ToolInfo.xml beside it with the requested tool language. AnswerMissingScopingQuestion is passed
 * to UiThread.Run as the dialog handler: it accepts the prior-period dates dialog, records what
 * the questionnaire shows, answers the missing smp_HasSubsidiaries question and submits. Each test
 * then reads the saved answers through FilingTests.SavedAnswers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace FilingInformation.Tests
{
    public class ImportTests
    {
        /// <summary>
        /// The sample filing package (answers for 2023 without the scoping answer) with the
        /// ToolInfo.xml the caller leaves beside it, naming the given tool language.
        /// </summary>
        static string PackageBesideToolInfo(string language = "en")
        {
            // The package folder lives in WorkDir, which is new for each run, so File.Copy never
            // meets an existing zip.
            string folder = Path.Combine(UiThread.WorkDir, "Package");
            Directory.CreateDirectory(folder);
            string zip = Path.Combine(folder, "filinginfo-package.zip");
            File.Copy(Path.Combine(UiThread.WorkDir, "Taxonomy", "filinginfo", "filinginfo-package.zip"), zip);
            // The template ToolInfo.xml comes from the test's base directory, not from the run's
            // copy.
            string toolInfo = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ToolInfo.xml"));
            // Only an exact match of the English attribute pair is replaced; with the default "en"
            // the text stays as it is.
            File.WriteAllText(Path.Combine(folder, "ToolInfo.xml"), toolInfo.Replace("Name=\"ToolLanguage\" Value=\"en\"", "Name=\"ToolLanguage\" Value=\"" + language + "\""));
            return zip;
        }

        /// <summary>
        /// The user answers the question the package lacks and submits; returns what the shown
        /// window held before.
        /// </summary>
        static Action<Form> AnswerMissingScopingQuestion(Dictionary<string, string> shown)
        {
            // UiThread calls this once for each modal form other than a message box or
            // BackgroundForm.
            return f =>
            {
                DatesForImportPrior dates = f as DatesForImportPrior;
                // The dates dialog is accepted with its preset dates.
                if (dates != null)
                {
                    ((Button)dates.Controls.Find("btnOk", true)[0]).PerformClick();
                    return;
                }
                FilingInformationWin win = f as FilingInformationWin;
                if (win == null)
                    return;
                // Every row's Tag must be a FilingInformationElement. The values are recorded
                // before the answer below changes anything.
                foreach (DataGridViewRow row in win.dgFilingInfo.Rows)
                    shown[((FilingInformationElement)row.Tag).ElementId] = Convert.ToString(row.Cells["Values"].Value);
                // Only the scoping answer is given before the submit; every other value is the one
                // the package supplied.
                QuestionnaireTests.Row(win, "smp_HasSubsidiaries").Cells["Values"].Value = "No";
                win.btnSubmit_Click(null, null);
            };
        }

        [Fact]
        public void StartedWithAPackageTheProgramImportsItsAnswersInItsLanguage()
        {
            Dictionary<string, string> shown = new Dictionary<string, string>();
            Dictionary<string, string> saved = null;
            bool toolInfoLeft = true;
            List<string> messages = UiThread.Run(() =>
            {
                string zip = PackageBesideToolInfo("ms");
                // Main is non-public and static on FilingInformation.Program, and it takes the
                // package path as its only argument.
                MethodInfo main = typeof(ImportData).Assembly.GetType("FilingInformation.Program").GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic);
                main.Invoke(null, new object[] { new[] { zip } });
                saved = FilingTests.SavedAnswers();
                toolInfoLeft = File.Exists(Path.Combine(Path.GetDirectoryName(zip), "ToolInfo.xml"));
            }, AnswerMissingScopingQuestion(shown));
            // The label language is the program's state: the tests after this one read in English again.
            LauncherScreen.ToolLanguage = "en";
            // The window came up with the package's answers, asking only for the missing one.
            Assert.Equal("Contoh Sdn Bhd", shown["smp_EntityName"]);
            // The country is shown by its name, "Malaysia", but saved by its code, "MY", through
            // the custom dropdown.
            Assert.Equal("31/12/2023", shown["smp_CurrentPeriodEndDate"]);
            Assert.Equal("Malaysia", shown["fi_CountryOfIncorporation"]);
            Assert.Equal("", shown["smp_HasSubsidiaries"]);
            // The package's ToolInfo.xml names Malay: the questions are asked with the taxonomy's Malay labels.
            Assert.Contains("Sila jawab soalan wajib: Adakah entiti mempunyai anak syarikat", string.Join("|", messages));
            Assert.Equal("Contoh Sdn Bhd", saved["smp_EntityName"]);
            Assert.Equal("MY", saved["fi_CountryOfIncorporation"]);
            Assert.Equal("No", saved["smp_HasSubsidiaries"]);
            // A 2023 report takes the form version valid then.
            Assert.Equal("2017", saved["TaxonomyVersion"]);
            // The saved answers mark this filing as imported.
            Assert.Equal("1", saved["IsImport"]);
            // ToolInfo.xml beside the package is expected to be gone after Main.
            Assert.False(toolInfoLeft);
        }

        [Fact]
        public void APriorYearImportRollsThePeriodsForward()
        {
            Dictionary<string, string> shown = new Dictionary<string, string>();
            Dictionary<string, string> saved = null;
            bool imported = false;
            UiThread.Run(() =>
            {
                string zip = PackageBesideToolInfo();
                LauncherScreen.PackageName = "FS";
                // The language is set here because the previous test may have left Malay in the
                // program's static state.
                LauncherScreen.ToolLanguage = "en";
                FilingInformationWin.SetApplicationCulture(true);
                FilingInformationWin.IsStartup = false;
                // The package's files are extracted before the prior-year load reads them.
                ImportData.SetFilesFromZipFile(zip);
                imported = ImportData.CallLoadPriorYearData(zip, null);
                saved = FilingTests.SavedAnswers();
            }, AnswerMissingScopingQuestion(shown));
            Assert.True(imported);
            // The package's 2023 period becomes the prior period, and the current period moves one
            // year on, to 2024. A 2024 end date then selects form version 2024.
            Assert.Equal("01/01/2024", saved["smp_CurrentPeriodStartDate"]);
            Assert.Equal("31/12/2024", saved["smp_CurrentPeriodEndDate"]);
            Assert.Equal("01/01/2023", saved["fi_PriorPeriodStartDate"]);
            Assert.Equal("31/12/2023", saved["fi_PriorPeriodEndDate"]);
            Assert.Equal("Subsequent preparation of financial statements", saved["fi_YearOfPreparation"]);
            Assert.Equal("2024", saved["TaxonomyVersion"]);
        }
    }
}
