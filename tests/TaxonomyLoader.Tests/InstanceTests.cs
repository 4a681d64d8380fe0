/*
 * Reads the sample instance and checks its contexts, units, facts, the Director tuple and its
 * footnote. Two tests write it out again, once compacted with no whitespace between elements and
 * once through GenerateInstance, then read it back and compare the GetXML strings of each part.
 * Reading a file that is not an instance gives null. The last test checks how SetID reuses or
 * makes up a context id. The constructor loads the taxonomy and sets the static
 * namespace-to-prefix map that the instance code names facts with.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using TaxonomyLoader;
using Xunit;

namespace TaxonomyLoader.Tests
{
    public class InstanceTests
    {
        readonly TaxonomyManaging txm = new TaxonomyManaging();
        readonly Dictionary<string, string> prefNs;

        public InstanceTests()
        {
            SampleData.Load();
            // Facts are named with the taxonomy's prefixes, as the callers set it up.
            prefNs = txm.GetAllPrefixNamespaces();
            // Swaps the keys and values of prefNs; ToDictionary throws if two prefixes share one
            // namespace. The map is static, so it stays set across tests.
            InstanceClass.NamespacesPrefix = prefNs.ToDictionary(p => p.Value, p => p.Key);
        }

        [Fact]
        public void ReadsContextsUnitsFactsTupleAndFootnote()
        {
            InstanceData insd = new InstanceClass().ReadInstance(SampleData.Instance);

            // Contexts keep document order: a duration, an instant at year end, one with an
            // explicit segment member and one with a typed branch member.
            Assert.Equal(new[] { "FY2024", "FY2024_END", "FY2024_Retail", "FY2024_KL01" }, insd.insCtxs.Select(c => c.Id));
            InstanceContext instant = insd.insCtxs[1];
            Assert.True(instant.IsInstant);
            Assert.Equal(new DateTime(2024, 12, 31), instant.InstanceDate);
            ExplicitMember retail = Assert.Single(insd.insCtxs[2].explicitMembers);
            Assert.Equal("sample-core.xsd#smp_SegmentAxis", retail.DimensionHref);
            Assert.Equal("sample-core.xsd#smp_RetailMember", retail.DomainHref);
            ExplicitMember branch = Assert.Single(insd.insCtxs[3].explicitMembers);
            // For a typed member, TypedDomian holds the value and prefixTypedDt the prefixed name
            // of the typed element.
            Assert.Equal("KL01", branch.TypedDomian);
            Assert.Equal("smp:BranchCode", branch.prefixTypedDt);

            Assert.Equal("iso4217:MYR", insd.insUns[0].Measure);
            // The second unit is a ratio, and its denominator is shares.
            Assert.Equal("xbrli:shares", insd.insUns[1].UnitDenominator);

            Assert.Equal(13, insd.insEls.Count);
            // Revenue occurs under more than one context, so the fact is found by element id and
            // context together.
            InstanceElement revenue = insd.insEls.Find(e => e.ElementId == "smp_Revenue" && e.contextRef == "FY2024_Retail");
            Assert.Equal("700000", revenue.value);
            Assert.Equal("smp:Revenue", revenue.prefixElement);

            TupleInstance director = Assert.Single(insd.TplTnst);
            Assert.Equal("Director", director.Element);
            Assert.Equal(new[] { "Aminah binti Hassan", "2019-03-01" }, director.ChildElements.Select(e => e.value));

            InstanceFootNote footnote = Assert.Single(insd.insFns);
            Assert.Equal("fact_Revenue", footnote.Id);
            Assert.StartsWith("Revenue includes", footnote.FootnoteText);
        }

        // Written without whitespace between elements, the tuple is followed at once by the footnote link.
        [Fact]
        public void ACompactInstanceReadsTheSame()
        {
            InstanceClass ic = new InstanceClass();
            InstanceData insd = ic.ReadInstance(SampleData.Instance);
            string folder = SampleData.NewTempFolder();
            string path = Path.Combine(folder, "compact.xml");
            // DisableFormatting writes the same document with no whitespace between elements. The
            // same reader is then used on it.
            XDocument.Load(SampleData.Instance).Save(path, SaveOptions.DisableFormatting);
            InstanceData compact = ic.ReadInstance(path);

            // Comparing the GetXML strings compares every fact field that GetXML writes, not just
            // the count.
            Assert.Equal(InstanceElement.GetXML(insd.insEls), InstanceElement.GetXML(compact.insEls));
            Assert.Equal(TupleInstance.GetXmlForTupleInstance(insd.TplTnst), TupleInstance.GetXmlForTupleInstance(compact.TplTnst));
            InstanceFootNote footnote = Assert.Single(compact.insFns);
            Assert.Equal(insd.insFns[0].FootnoteText, footnote.FootnoteText);
            Directory.Delete(folder, true);
        }

        [Fact]
        public void GeneratedInstanceReadsBackTheSame()
        {
            InstanceClass ic = new InstanceClass();
            InstanceData insd = ic.ReadInstance(SampleData.Instance);
            List<string> nsUsed = new List<string> { SampleData.CoreNs };

            string xml = ic.GenerateInstance(insd, "../taxonomy/sample-entry.xsd", prefNs, nsUsed, "");
            // Parse throws on XML that is not well formed, so this fails the test before the
            // output is read back.
            XDocument.Parse(xml);
            string folder = SampleData.NewTempFolder();
            string path = Path.Combine(folder, "generated.xml");
            File.WriteAllText(path, xml);
            InstanceData again = ic.ReadInstance(path);

            Assert.Equal(insd.SchemaRef, again.SchemaRef);
            Assert.Equal(InstanceContext.GetXML(insd.insCtxs), InstanceContext.GetXML(again.insCtxs));
            Assert.Equal(InstanceUnit.GetXML(insd.insUns), InstanceUnit.GetXML(again.insUns));
            Assert.Equal(InstanceElement.GetXML(insd.insEls), InstanceElement.GetXML(again.insEls));
            Assert.Equal(TupleInstance.GetXmlForTupleInstance(insd.TplTnst), TupleInstance.GetXmlForTupleInstance(again.TplTnst));
            Assert.Equal(insd.insFns[0].FootnoteText, again.insFns[0].FootnoteText);
            Directory.Delete(folder, true);
        }

        [Fact]
        public void FileThatIsNotAnInstanceGivesNull()
        {
            // A presentation linkbase is well-formed XML but not an instance.
            Assert.Null(new InstanceClass().ReadInstance(Path.Combine(SampleData.DataFolder, "taxonomy", "sample-pre.xml")));
        }

        [Fact]
        public void NewContextGetsAnIdAndAnEqualOneReusesIt()
        {
            InstanceData insd = new InstanceClass().ReadInstance(SampleData.Instance);
            // A copy of FY2024_Retail equals an existing context, so SetID reports it present and
            // takes its id.
            InstanceContext copy = new InstanceContext(insd.insCtxs[2]);
            bool isPresent = false;
            copy.SetID(insd.insCtxs, ref isPresent);
            Assert.True(isPresent);
            Assert.Equal("FY2024_Retail", copy.Id);

            // With a different period the copy matches no context. isPresent turns false, and the
            // new id is not used by any context in the list.
            copy.PeriodStartDate = new DateTime(2023, 1, 1);
            copy.PeriodEndDate = new DateTime(2023, 12, 31);
            copy.SetID(insd.insCtxs, ref isPresent);
            Assert.False(isPresent);
            Assert.DoesNotContain(insd.insCtxs, c => c.Id == copy.Id);
        }
    }
}
