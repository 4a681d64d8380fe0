/*
 * Checks what loading the sample taxonomy puts in the static taxonomy set, queried through
 * TaxonomyManaging. The constructor reloads the sample before every test. Some tests then load a
 * changed copy from a temporary folder, which replaces the loaded set for the rest of that test.
 * Because the state is static, a test that changes the label language restores English in a
 * finally block.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using TaxonomyLoader;
using Xunit;

namespace TaxonomyLoader.Tests
{
    public class TaxonomyLoadingTests
    {
        /// <summary>
        /// Every href in the sample's core schema begins with this prefix.
        /// </summary>
        const string Core = "sample-core.xsd#";
        readonly TaxonomyManaging txm = new TaxonomyManaging();

        public TaxonomyLoadingTests()
        {
            SampleData.Load();
        }

        [Fact]
        public void LoadsTheSchemasReachedByImportsWithTheirElements()
        {
            // The standard XBRL schemas, imported by URL, are not in the download folder and are left out.
            Assert.Equal(new List<string> { "sample-core.xsd", "sample-entry.xsd" }, txm.GetSchemaFileNames(false));

            XsdElement revenue = txm.GetElementDetailByHref(Core + "smp_Revenue");
            Assert.Equal(XbrlType.Monetary, revenue.Type);
            Assert.Equal("credit", revenue.Balance);
            Assert.Equal(SampleData.CoreNs, revenue.TargetNamespace);
            // BranchAxis is a typed dimension whose domain is the BranchCode element.
            Assert.Equal(Core + "smp_BranchCode", txm.GetElementDetailByHref(Core + "smp_BranchAxis").TypedDomainRef);

            TupleChildData director = txm.GetTupleChildDataByHref(Core + "smp_Director");
            // The tuple's children come back in their schema order.
            Assert.Equal(new[] { "DirectorName", "DirectorAppointmentDate" }, director.TupleChild.Select(t => t.ParentElement.Name));
            // A schema found next to the entry point maps to its bare file name; compare the
            // download-folder case further down.
            Assert.Equal("sample-core.xsd", TaxonomyLoading.SchemaNameRelPaths["sample-core.xsd"]);
        }

        [Fact]
        public void LabelsAreFoundByRoleAndLanguage()
        {
            Assert.Equal("Revenue", txm.GetLabelValue(Core + "smp_Revenue", LabelRole.Label));
            // One element carries different text under different label roles.
            Assert.Equal("Sales", txm.GetLabelValue(Core + "smp_Revenue", LabelRole.TerseLabel));
            // The " [abstract]" ending is cut off by the label reader.
            Assert.Equal("Statement of income", txm.GetLabelValue(Core + "smp_IncomeStatementAbstract", LabelRole.Label));
            try
            {
                TaxonomyManaging.language = "ms";
                Assert.Equal("Jumlah untung kasar", txm.GetLabelValue(Core + "smp_GrossProfit", LabelRole.TotalLabel));
                // A language the sample has no labels in falls back to the href, or to English.
                TaxonomyManaging.language = "zh";
                // With no label in the chosen language, GetLabelValue returns the href unchanged,
                // while GetLabelValueDefaultEn falls back to English.
                Assert.Equal(Core + "smp_Cash", txm.GetLabelValue(Core + "smp_Cash", LabelRole.Label));
                Assert.Equal("Cash and cash equivalents", txm.GetLabelValueDefaultEn(Core + "smp_Cash", LabelRole.Label));
            }
            finally
            {
                TaxonomyManaging.language = "en";
            }
        }

        [Fact]
        public void PresentationTreesFollowTheOrderAttribute()
        {
            List<string> titles = txm.GetExtendedLinks(LinkbaseRole.Presentation).Select(l => l.Title).ToList();
            // Extended links are listed by title in the order shown, each with its bracketed
            // number.
            Assert.Equal(new List<string> { "[000010] Filing information", "[000020] Scoping questions", "[100000] Statement of income", "[200000] Directors", "[300000] Full Set Of Financial Statements", "[400000] Note Property Plant And Equipment" }, titles);

            List<PresentationArc> roots = txm.GetPresentationArcs(SampleData.RoleBase + "IncomeStatement");
            PresentationArc root = Assert.Single(roots);
            Assert.Equal(new[] { "smp_SegmentTable", "smp_LineItems", "smp_Cash" }, root.Children.Select(a => a.ToHref.ElId()));
            PresentationArc lineItems = root.Children[1];
            Assert.Equal(new[] { "smp_Revenue", "smp_CostOfSales", "smp_GrossProfit", "smp_EarningsPerShare", "smp_NotesOnIncomeStatementTextBlock" }, lineItems.Children.Select(a => a.ToHref.ElId()));
            // Each child keeps its own preferred label role, which is Label where no other role is
            // expected.
            Assert.Equal(new[] { LabelRole.TerseLabel, LabelRole.Label, LabelRole.TotalLabel, LabelRole.Label, LabelRole.Label }, lineItems.Children.Select(a => a.PreferredLabel));
        }

        // A taxonomy whose linkbases close each locator with an end tag loads as the sample does.
        [Fact]
        public void LocatorsWithEndTagsLoadTheSame()
        {
            string folder = SampleData.NewTempFolder();
            string entry = SampleData.CopyTaxonomy(folder);
            foreach (string file in Directory.GetFiles(folder, "*.xml"))
                File.WriteAllText(file, Regex.Replace(File.ReadAllText(file), @"(<link:loc [^>]*?)\s*/>", "$1></link:loc>"));

            // The changed copy is loaded with no download folder and replaces the loaded sample.
            new TaxonomyLoading(null, null, null).LoadEntireTaxonomy(entry, true, true);

            PresentationArc root = Assert.Single(txm.GetPresentationArcs(SampleData.RoleBase + "IncomeStatement"));
            Assert.Equal(new[] { "smp_SegmentTable", "smp_LineItems", "smp_Cash" }, root.Children.Select(a => a.ToHref.ElId()));
            // Presentation, calculation, label and definition results must match the ones from the
            // unchanged sample.
            Assert.Equal(new[] { 1.0, -1.0 }, Assert.Single(txm.GetCalculationArcs(SampleData.RoleBase + "IncomeStatement")).Children.Select(a => a.Weight));
            Assert.Equal("Sales", txm.GetLabelValue(Core + "smp_Revenue", LabelRole.TerseLabel));
            List<DefinitionArc> domains = new List<DefinitionArc>();
            txm.GetAllDomainsForDimension(Core + "smp_SegmentAxis", ref domains, SampleData.RoleBase + "IncomeStatement");
            Assert.Equal(new[] { "smp_RetailMember", "smp_WholesaleMember", "smp_AllSegmentsMember" }, domains.Select(a => a.ToHref.ElId()));
            Directory.Delete(folder, true);
        }

        [Fact]
        public void CalculationArcsCarryTheirWeights()
        {
            CalculationArc grossProfit = Assert.Single(txm.GetCalculationArcs(SampleData.RoleBase + "IncomeStatement"));
            Assert.Equal(Core + "smp_GrossProfit", grossProfit.ToHref);
            Assert.Equal(new[] { 1.0, -1.0 }, grossProfit.Children.Select(a => a.Weight));
            // CostOfSales is listed because its calculation arc has a weight of -1.
            Assert.Equal(new List<string> { "smp_CostOfSales" }, txm.GetNegativeMultiplierElementIds());
        }

        [Fact]
        public void DimensionsAndTheirDomainsComeFromTheDefinitionLinkbase()
        {
            // The definition linkbase has no role on its linkbaseRef; the loader finds it by its links.
            Assert.Equal(new List<string> { Core + "smp_BranchAxis", Core + "smp_ClassesOfPropertyPlantAndEquipmentAxis", Core + "smp_ConsolidatedAndSeparateAxis", Core + "smp_RestatementAxis", Core + "smp_SegmentAxis" }, txm.GetAllDimensionElements());

            List<DefinitionArc> domains = new List<DefinitionArc>();
            // domains is filled through ref with the members of the axis in that role, in the
            // order shown.
            txm.GetAllDomainsForDimension(Core + "smp_SegmentAxis", ref domains, SampleData.RoleBase + "IncomeStatement");
            Assert.Equal(new[] { "smp_RetailMember", "smp_WholesaleMember", "smp_AllSegmentsMember" }, domains.Select(a => a.ToHref.ElId()));
            Assert.NotNull(txm.GetDefArcForDomain(Core + "smp_SegmentAxis", Core + "smp_RetailMember"));
            // Revenue is not a member of the segment axis, so no arc is found for that pair.
            Assert.Null(txm.GetDefArcForDomain(Core + "smp_SegmentAxis", Core + "smp_Revenue"));

            // The default member is declared in another link role.
            Assert.True(TaxonomyManaging.CheckDimensionWithTotal(Core + "smp_SegmentAxis"));
            // BranchAxis has no default member.
            Assert.False(TaxonomyManaging.CheckDimensionWithTotal(Core + "smp_BranchAxis"));
        }

        [Fact]
        public void CustomItemTypeGivesTheChoicesOfAQuestion()
        {
            string baseType = "";
            // baseType is set through ref to the XBRL type the custom item type restricts, and the
            // restriction carries the allowed answers in order.
            SimpleRestriction restriction = XbrlType.GetSimpleRestrictionForType("TypeOfSubmissionItemType", SampleData.CoreNs, ref baseType);
            Assert.Equal(XbrlType.String, baseType);
            Assert.Equal(new List<string> { "Original", "Amendment" }, restriction.Enumerations);
        }

        // A schema type that is no XBRL type and no custom type has no base to follow: it is its own.
        [Fact]
        public void PlainSchemaTypeIsItsOwnKnownBase()
        {
            Assert.Equal("http://www.w3.org/2001/XMLSchema:string", XbrlType.GetKnownBaseType("http://www.w3.org/2001/XMLSchema:string"));
        }

        [Fact]
        public void WithoutAllLinkbasesOnlyLabelsAreRead()
        {
            // The false flag loads only the label linkbases, yet labels are still found.
            new TaxonomyLoading(null, null, null).LoadEntireTaxonomy(SampleData.EntryPoint, false, true);

            Assert.Equal(2, TaxonomyManaging._DTS.LabelLinkbases.Count);
            Assert.Empty(TaxonomyManaging._DTS.PresentationLinkbases);
            Assert.Empty(TaxonomyManaging._DTS.DefinitionLinkbases);
            Assert.Equal("Gross profit", txm.GetLabelValue(Core + "smp_GrossProfit", LabelRole.Label));
        }

        [Fact]
        public void SchemaLocationUrlIsReadFromTheDownloadFolder()
        {
            string folder = SampleData.NewTempFolder();
            // The core schema is moved under a download folder laid out like its URL, and the
            // entry point is changed to import it by that URL. Loading succeeds only if the URL
            // resolves to the file in the download folder.
            string entry = SampleData.CopyTaxonomy(Path.Combine(folder, "taxonomy"));
            string download = Path.Combine(folder, "download");
            string packageFolder = Path.Combine(download, "www.example.com", "sample", "2024");
            Directory.CreateDirectory(packageFolder);
            File.Move(Path.Combine(folder, "taxonomy", "sample-core.xsd"), Path.Combine(packageFolder, "sample-core.xsd"));
            File.WriteAllText(entry, File.ReadAllText(entry).Replace("schemaLocation=\"sample-core.xsd\"", "schemaLocation=\"http://www.example.com/sample/2024/sample-core.xsd\""));

            new TaxonomyLoading(download, null, null).LoadEntireTaxonomy(entry, true, true);

            Assert.Equal("Revenue", txm.GetLabelValue(Core + "smp_Revenue", LabelRole.Label));
            // The relative path now carries the host and path of the URL.
            Assert.Equal("www.example.com/sample/2024/sample-core.xsd", TaxonomyLoading.SchemaNameRelPaths["sample-core.xsd"]);
            Directory.Delete(folder, true);
        }

        [Fact]
        public void MissingLinkedFileIsLeftOutAndTheRestIsLoaded()
        {
            string folder = SampleData.NewTempFolder();
            string entry = SampleData.CopyTaxonomy(folder);
            File.Delete(Path.Combine(folder, "sample-cal.xml"));

            // Read in parallel, as a failing file must not stop the other linkbases.
            new TaxonomyLoading(null, null, null).LoadEntireTaxonomy(entry, true, true, true);

            // Only the deleted calculation linkbase is missing; presentations and labels still
            // load.
            Assert.Empty(TaxonomyManaging._DTS.CalculationLinkbases);
            Assert.Equal(2, TaxonomyManaging._DTS.PresentationLinkbases.Count);
            Assert.Equal("Revenue", txm.GetLabelValue(Core + "smp_Revenue", LabelRole.Label));
            Directory.Delete(folder, true);
        }

        [Fact]
        public void CopyToSecondSetKeepsItWhenAnotherTaxonomyIsLoaded()
        {
            TaxonomyLoading loading = new TaxonomyLoading(null, null, null);
            // The set loaded by the constructor is copied to the second set before a labels-only
            // load replaces the first.
            loading.CopyDTSToDTS2();
            loading.LoadEntireTaxonomy(SampleData.EntryPoint, false, true);

            // The second set is a separate object and still holds both presentation linkbases,
            // read through GetElementDetailByHref2.
            Assert.NotSame(TaxonomyManaging._DTS, TaxonomyManaging._DTS2);
            Assert.Equal(2, TaxonomyManaging._DTS2.PresentationLinkbases.Count);
            Assert.Equal("Revenue", txm.GetElementDetailByHref2(Core + "smp_Revenue").Name);
        }

        [Fact]
        public void MissingEntryPointThrows()
        {
            // An entry point that does not exist raises FileNotFoundException instead of loading
            // nothing.
            Assert.Throws<FileNotFoundException>(() =>
                new TaxonomyLoading(null, null, null).LoadEntireTaxonomy(Path.Combine(SampleData.DataFolder, "taxonomy", "no-such-entry.xsd"), true, true));
        }
    }
}
