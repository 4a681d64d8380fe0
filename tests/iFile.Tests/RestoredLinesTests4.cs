using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using iFile.iFileCore.Classes;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;

namespace iFile.Tests
{
    public class RestoredLinesTests4
    {
        // Job 41, the serial-number-to-notes rule (Custom4): a statement line whose link (Config/LinkData.xml, its
        // element id made an href by the taxonomy) leads to a note text block is reported when the index of notes
        // gives that text block another serial number than the line's, and not when both give the same; a link of
        // the same element id in another schema file is not the line's.
        [Fact]
        public void SerialToNotesRuleComparesTheLinesNoteNumberWithTheIndex()
        {
            TestHost host = TestHost.StartNewFiling();
            Excel.Worksheet ws = (Excel.Worksheet)host.Workbook.Sheets["Statementofincome"];
            // Validating, the rules read the presentation of the instance's taxonomy.
            typeof(ThisWorkbook).Assembly.GetType("iFile.iFileCore.Classes.LoadExtensionTaxonomy").GetMethod("LoadExtendedPresentation")
                .Invoke(null, new object[] { System.IO.Path.GetFullPath(@"Taxonomy/taxonomy/sample-pre.xml") });
            string role = "http://www.example.com/sample/2024/role/IncomeStatement";
            // The line's href as the sheet holds it in its primary column (with its label role), which the serial
            // notes are saved with.
            PrimaryElement line = new PrimaryElement();
            line.SetElHrfLabRol(Convert.ToString(ws.Range["A18"].Value2));
            string href = line.ElHref;
            string textBlock = "sample-core.xsd#smp_NotesOnIncomeStatementTextBlock";
            XDocument serial = new XDocument(new XElement("SerialNotes", new XElement("ExtendedLink", new XAttribute("Name", role),
                new XElement("Element", new XAttribute("href", href), new XAttribute("serialNote", "3"),
                    new XAttribute("LabelRole", "http://www.xbrl.org/2003/role/label")))));
            Func<string, string, int> results = (elementHref, indexSerial) =>
            {
                typeof(ThisWorkbook).Assembly.GetType("iFile.iFileCore.Classes.CommonData").GetField("LinkElementData").SetValue(null,
                    new Links { Items = new List<LinksLink> { new LinksLink { ElementExtLinkRoleUri = role, ElementId = elementHref, TextBlockHref = textBlock } } });
                var index = new List<PrimaryElement> { new PrimaryElement { ElHref = textBlock, SerialNote = indexSerial } };
                var found = (IList)typeof(BusinessRulesExec).GetMethod("CheckSerialToNotesInStatements", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(new BusinessRulesExec(), new object[] { "IncomeStatement", serial, index });
                Assert.All(found.Cast<BusinessRuleResult>(), b => Assert.Equal("smp_Revenue", b.IfelementId));
                return found.Count;
            };
            string linked = new TaxonomyLoader.TaxonomyManaging().GetHrefById("smp_Revenue");
            Assert.Equal(1, results(linked, "4"));
            Assert.Equal(0, results(linked, "3"));
            Assert.Equal(0, results("other.xsd#smp_Revenue", "4"));
            host.Finish();
        }
    }
}
