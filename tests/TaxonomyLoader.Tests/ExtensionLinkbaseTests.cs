/*
 * Checks that extension linkbases round-trip. Each test starts from the sample taxonomy loaded by
 * SampleData.Load, takes the income-statement tree for one linkbase kind, and flattens it with
 * Descendants. It passes each arc through the arc-taking constructor, writes the linkbase text
 * with the static writer, saves it to a temporary folder and reads it back with the matching
 * reader. Presentation trees are compared in pre-order, calculation trees by weight and definition
 * trees by the hypercube arc. The label test builds its locator, arc and node by hand.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TaxonomyLoader;
using Xunit;

namespace TaxonomyLoader.Tests
{
    /// <summary>
    /// Extension linkbases are written from flat arc lists (the descendants of each tree, as the
    /// callers hand them over) and read back into the same trees.
    /// </summary>
    public class ExtensionLinkbaseTests
    {
        /// <summary>
        /// TaxonomyManaging queries the static set filled by SampleData.Load in the constructor.
        /// </summary>
        readonly TaxonomyManaging txm = new TaxonomyManaging();
        readonly string role = SampleData.RoleBase + "IncomeStatement";
        readonly string folder;

        public ExtensionLinkbaseTests()
        {
            SampleData.Load();
            folder = SampleData.NewTempFolder();
        }

        /// <summary>
        /// Collects every arc below the roots, leaving out the roots themselves. For root R with
        /// children A and B, where A has child C, the children of R give A and B, the recursion
        /// then adds C, and the result is A, B, C.
        /// </summary>
        static List<T> Descendants<T>(List<T> roots, System.Func<T, List<T>> children)
        {
            List<T> flat = new List<T>();
            foreach (T arc in roots)
            {
                flat.AddRange(children(arc));
                flat.AddRange(Descendants(children(arc), children));
            }
            return flat;
        }

        /// <summary>
        /// Depth-first pre-order of href and preferred label, so two equal sequences mean the same
        /// order, nesting depth aside, and the same preferred labels.
        /// </summary>
        static IEnumerable<string> PreOrder(List<PresentationArc> arcs)
        {
            foreach (PresentationArc arc in arcs)
            {
                yield return arc.ToHref + "|" + arc.PreferredLabel;
                foreach (string s in PreOrder(arc.Children)) yield return s;
            }
        }

        [Fact]
        public void PresentationLinkbaseIsWrittenAndReadBack()
        {
            List<PresentationArc> tree = txm.GetPresentationArcs(role);
            PresentationLink link = new PresentationLink { Role = role, Title = "Statement of income" };
            link.PresArcs = Descendants(tree, a => a.Children).Select(a => new PresentationArc(a)).ToList();
            List<RoleType> roleTypes = new List<RoleType>();

            // roleTypes is filled through ref; the list of "IncomeStatement" is expected back both
            // as the single roleType's Id and as FilledDataElrs.
            string text = PresentationClasses.WritePresentationLinkbase(ref roleTypes, null, new List<PresentationLink> { link }, "ext.xsd", new List<string> { "IncomeStatement" }, null);
            string path = Path.Combine(folder, "ext-pre.xml");
            File.WriteAllText(path, text);
            PresentationLinkbase back = new PresentationClasses().ReadPresentationLinkbase(path);

            // The flat arc list that was written must read back into the same tree that was
            // loaded.
            Assert.Equal(PreOrder(tree), PreOrder(back.PresentationLinks[0].PresArcs));
            Assert.Equal(new List<string> { "IncomeStatement" }, back.FilledDataElrs);
            RoleType roleType = Assert.Single(roleTypes);
            Assert.Equal("IncomeStatement", roleType.Id);
            Assert.Equal(new List<string> { "link:presentationLink" }, roleType.UsedOn);
            // The folder is only removed when every assert above has passed.
            Directory.Delete(folder, true);
        }

        [Fact]
        public void CalculationLinkbaseKeepsWeights()
        {
            List<CalculationArc> tree = txm.GetCalculationArcs(role);
            CalculationLink link = new CalculationLink { Role = role };
            link.CalcArcs = Descendants(tree, a => a.Children).Select(a => new CalculationArc(a)).ToList();
            List<RoleType> roleTypes = new List<RoleType>();

            string path = Path.Combine(folder, "ext-cal.xml");
            File.WriteAllText(path, CalculationClasses.WriteCalculationLinkbase(ref roleTypes, new List<CalculationLink> { link }, "ext.xsd"));
            // Only one root arc is expected back, GrossProfit, with the flat arcs rebuilt into its
            // children.
            CalculationArc root = Assert.Single(new CalculationClasses().ReadCalculationLinkbase(path, "ext.xsd").CalculationLinks[0].CalcArcs);

            Assert.Equal("sample-core.xsd#smp_GrossProfit", root.ToHref);
            // ElId turns an href such as sample-core.xsd#smp_Revenue into smp_Revenue. A double
            // weight of 1 or -1 is concatenated as "1" or "-1".
            Assert.Equal(new[] { "smp_Revenue:1", "smp_CostOfSales:-1" }, root.Children.Select(a => a.ToHref.ElId() + ":" + a.Weight));
            Directory.Delete(folder, true);
        }

        [Fact]
        public void DefinitionLinkbaseKeepsTheHypercube()
        {
            List<DefinitionArc> tree = txm.GetDefinitionArcs(role);
            DefinitionLink link = new DefinitionLink { Role = role };
            link.DefArcs = Descendants(tree, a => a.Children).Select(a => new DefinitionArc(a)).ToList();
            List<RoleType> roleTypes = new List<RoleType>();

            string path = Path.Combine(folder, "ext-def.xml");
            File.WriteAllText(path, DefinitionClasses.WriteDefinitionLinkbase(ref roleTypes, new List<DefinitionLink> { link }, "ext.xsd"));
            // Line items are the single root, and the hypercube arc hangs below them.
            DefinitionArc lineItems = Assert.Single(new DefinitionClasses().ReadDefinitionLinkbase(path, "ext.xsd").DefinitionLinks[0].DefArcs);

            // The all arc must keep its closed flag, its segment context element and the order of
            // its four axes.
            DefinitionArc all = lineItems.Children.Single(a => a.ArcRole == ArcRoleType.Hyc_All);
            Assert.True(all.Closed);
            Assert.Equal("segment", all.ContextElement);
            Assert.Equal(new[] { "smp_SegmentAxis", "smp_BranchAxis", "smp_ConsolidatedAndSeparateAxis", "smp_RestatementAxis" }, all.Children.Select(a => a.ToHref.ElId()));
            Directory.Delete(folder, true);
        }

        [Fact]
        public void LabelLinkbaseIsWrittenAndReadBack()
        {
            // The locator label smp_Cash joins the arc's from end, and lab_smp_Cash joins its to
            // end to the label node. Reading back resolves both, giving the arc its href, language
            // and text.
            List<Locator> locs = new List<Locator> { new Locator { Href = "sample-core.xsd#smp_Cash", Label = "smp_Cash" } };
            List<LabelArc> arcs = new List<LabelArc> { new LabelArc { FromLabel = "smp_Cash", To = "lab_smp_Cash" } };
            List<LabelNode> nodes = new List<LabelNode> { new LabelNode { Label = "lab_smp_Cash", Role = LabelRole.Label, Language = "ms", Id = "lab_smp_Cash_ms", LabelValue = "Tunai" } };

            string path = Path.Combine(folder, "ext-lab.xml");
            File.WriteAllText(path, LabelLinkbase.GetLabelLinkbaseString(locs, arcs, nodes, null));
            LabelArc arc = Assert.Single(new LabelClasses().ReadLabelLinkbase(path).LabelLinks[0].LabArcs);

            Assert.Equal("sample-core.xsd#smp_Cash", arc.FromHref);
            Assert.Equal("ms", arc.Language);
            Assert.Equal("Tunai", arc.LabelValue);
            Directory.Delete(folder, true);
        }
    }
}
