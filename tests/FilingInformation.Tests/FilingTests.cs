/*
 * Tests the questionnaire's submit, the form version lookup, the custom dropdowns and the
 * two-language labels by driving the program's static classes and a FilingInformationWin inside
 * UiThread.Run. Each run works in a fresh copy of the program's folder, so SavedAnswers and the
 * FilingInformationXml path read only what that run wrote. Answer and AnswerAll fill grid cells
 * the way a user's edit would, and SubmitWritesTheAnswersToFilingInformationXml then reads the
 * result back from Data/FilingInformation.xml. Values are copied into locals inside the run and
 * asserted after Run returns, so the asserts run outside the UI thread's queue.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Xunit;

namespace FilingInformation.Tests
{
    public class FilingTests
    {
        /// <summary>
        /// Built on each read because WorkDir changes with every Run; read it within or right after
        /// the run whose file it names.
        /// </summary>
        static string FilingInformationXml
        {
            get { return Path.Combine(UiThread.WorkDir, "Data", "FilingInformation.xml"); }
        }

        /// <summary>
        /// Maps each item's question attribute to its value attribute. ToDictionary throws if two
        /// items share a question, and an item without either attribute throws as well. ImportTests
        /// reuses this.
        /// </summary>
        internal static Dictionary<string, string> SavedAnswers()
        {
            return XDocument.Load(FilingInformationXml).Root.Element("FilingInformation").Elements("item")
                .ToDictionary(i => i.Attribute("question").Value, i => i.Attribute("value").Value);
        }

        static void Answer(FilingInformationWin win, string elID, string value)
        {
            // Writes the value, makes that cell current, then runs the window's recalculation with
            // the same value, following the steps of a user's edit of that cell.
            QuestionnaireTests.Row(win, elID).Cells["Values"].Value = value;
            win.dgFilingInfo.CurrentCell = QuestionnaireTests.Row(win, elID).Cells["Values"];
            win.CalculateDataForAllRows(value);
        }

        static void AnswerAll(FilingInformationWin win, string entityName)
        {
            // The report name is answered first: QuestionnaireTests shows that the type of
            // submission has no choices until the report is named, so "Amendment" comes after it.
            Answer(win, "fi_ReportName", "FS-MFRS");
            // The entity name is a parameter so the mandatory-answer test can leave it empty while
            // every other answer stays valid.
            Answer(win, "smp_EntityName", entityName);
            Answer(win, "smp_EntityRegistrationNumber", "201901000005");
            Answer(win, "smp_CurrentPeriodStartDate", "01/01/2024");
            Answer(win, "smp_CurrentPeriodEndDate", "31/12/2024");
            Answer(win, "smp_IsFirstFinancialStatements", "Yes");
            Answer(win, "smp_TypeOfSubmission", "Amendment");
            Answer(win, "fi_CountryOfIncorporation", "Singapore");
            Answer(win, "smp_HasSubsidiaries", "No");
        }

        [Fact]
        public void SubmitWritesTheAnswersToFilingInformationXml()
        {
            Dictionary<string, string> saved = null;
            bool cancelled = true;
            UiThread.Run(() =>
            {
                FilingInformationWin win = QuestionnaireTests.OpenQuestionnaire("FS", "en");
                // The ampersand checks that the name survives being written to XML and read back
                // unchanged.
                AnswerAll(win, "Contoh & Co Sdn Bhd");
                // The click handler is called directly; it uses neither sender nor event args
                // here.
                win.btnSubmit_Click(null, null);
                cancelled = win.IsCancelled;
                saved = SavedAnswers();
            });
            Assert.False(cancelled);
            Assert.Equal("Contoh & Co Sdn Bhd", saved["smp_EntityName"]);
            Assert.Equal("31/12/2024", saved["smp_CurrentPeriodEndDate"]);
            Assert.Equal("Amendment", saved["smp_TypeOfSubmission"]);
            // The custom dropdown shows the country and saves its code.
            Assert.Equal("SG", saved["fi_CountryOfIncorporation"]);
            // The taxonomy version is answered with the form's (the Content Page heading finds the form by it).
            Assert.Equal("2024", saved["fi_TaxonomyVersion"]);
            // These three are written beside the answers but are not questions. The end date
            // 31/12/2024 selects version 2024 with entry point filinginfo/filinginfo-entry.xsd,
            // matching TheFormVersionIsChosenByTheReportEndDate.
            Assert.Equal("2024", saved["TaxonomyVersion"]);
            Assert.Equal("filinginfo/filinginfo-entry.xsd", saved["TaxonomyPath"]);
            Assert.Equal("FS", saved["PackageName"]);
        }

        [Fact]
        public void ARequiredAnswerLeftEmptyStopsTheSubmit()
        {
            bool isError = false;
            bool written = true;
            List<string> messages = UiThread.Run(() =>
            {
                FilingInformationWin win = QuestionnaireTests.OpenQuestionnaire("FS", "en");
                AnswerAll(win, "");
                win.btnSubmit_Click(null, null);
                isError = win.IsError;
                // WorkDir is new for this run, so an existing file could only come from this
                // submit.
                written = File.Exists(FilingInformationXml);
            });
            Assert.True(isError);
            Assert.False(written);
            // Single() also asserts that exactly one message box was shown.
            Assert.Contains("Please answer the mandatory question: Name of reporting entity", messages.Single());
        }

        [Fact]
        public void TheFormVersionIsChosenByTheReportEndDate()
        {
            var versions = new List<string>();
            UiThread.Run(() =>
            {
                LauncherScreen.PackageName = "FS";
                // PackageName is set first, before the version details load for the given package.
                FormVersiondetails.LoadVersionDetails(Constant.CommonDir + "VersionDetails.xml");
                DateTime from, to;
                foreach (DateTime end in new[] { new DateTime(2016, 12, 31), new DateTime(2020, 6, 30), new DateTime(2024, 12, 31) })
                {
                    // The from and to dates are not checked. With 31/12/2016 no version matches,
                    // 30/06/2020 gives 2017 and 31/12/2024 gives 2024.
                    FormVersiondetails v = FormVersiondetails.GetValidFormVersionDetails("FS-MFRS", end, out from, out to);
                    // A null result becomes "none", so the no-version case is compared in the same
                    // list.
                    versions.Add(v == null ? "none" : v.Version_Number + " " + v.EntryPointName);
                }
            });
            Assert.Equal(new[] { "none", "2017 filinginfo/filinginfo-entry-2017.xsd", "2024 filinginfo/filinginfo-entry.xsd" }, versions);
        }

        [Fact]
        public void CustomDropdownsAreReadAndWrittenBackWithTheMasterData()
        {
            string before = null, after = null, code = null;
            UiThread.Run(() =>
            {
                CustomDropdown.ReadCustomDropdown(false);
                before = string.Join(",", CustomDropdown.GetAllDesc("fi_CountryOfIncorporation"));
                // The dump goes under CommonDir/iFile2Temp/Dump, where getMasterDataFromDump reads
                // MasterDataDump.txt.
                string dump = Path.Combine(Constant.CommonDir, "iFile2Temp", "Dump");
                Directory.CreateDirectory(dump);
                File.WriteAllText(Path.Combine(dump, "MasterDataDump.txt"),
                    "<masterData><countryList><country><countryName>Thailand</countryName><countryCode>TH</countryCode></country>"
                    + "<country><countryName>Malaysia</countryName><countryCode>MY</countryCode></country></countryList></masterData>");
                MasterData.getMasterDataFromDump();
                CustomDropdown.ChangeCustomDropdownFromMasterData();
                CustomDropdown.WriteCustomDropdown();
                // Reading again after WriteCustomDropdown makes "after" come from what was
                // written, not from the lists changed in memory. The new list keeps the dump's
                // order: Thailand, then Malaysia.
                CustomDropdown.ReadCustomDropdown(false);
                after = string.Join(",", CustomDropdown.GetAllDesc("fi_CountryOfIncorporation"));
                code = CustomDropdown.GetCode("fi_CountryOfIncorporation", "Thailand");
            });
            Assert.Equal("Malaysia,Singapore,Brunei Darussalam", before);
            Assert.Equal("Thailand,Malaysia", after);
            Assert.Equal("TH", code);
        }

        [Fact]
        public void LabelsComeInBothLanguagesAndNewOnesAreRecorded()
        {
            string malay = null, english = null;
            bool recorded = false;
            UiThread.Run(() =>
            {
                LngLbl.ReadSheetLabel();
                malay = LngLbl.Get("Submit", "ms");
                english = LngLbl.Get("Hantar", "en");
                // An unknown label is looked up only so that it is recorded; the check below
                // expects it written with an empty ValueArb.
                LngLbl.Get("A label not seen before", "ms");
                recorded = File.ReadAllText(Constant.LngLabelsFilePath).Contains("ValueEng=\"A label not seen before\" ValueArb=\"\"");
            });
            Assert.Equal("Hantar", malay);
            Assert.Equal("Submit", english);
            Assert.True(recorded);
        }
    }
}
