using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;

namespace iFile.Tests
{
    public class RestoredLinesTests3
    {
        // Job 50 on an AR1 return: its filing package holds, beside the instance, the members of SectionE_i as a CSV
        // (PM_AR1_<registration>_<end date>.csv, as Generate XBRL document writes it: the first layout's header and rows,
        // a blank line, the second layout's row, which the import leaves out). Imported (the package's files in the
        // import folder, then the import as the start of an imported filing runs it), the CSV lands in the layout the
        // AR1 list names for it, SectionE_i_Layout1.
        [Fact]
        public void ImportPutsThePackagesMembersCsvInItsLayout()
        {
            TestHost host = TestHost.StartNewFiling(answers: "AR");
            string zip = Path.GetFullPath("AR1_201901000001_20241231.zip");
            File.Delete(zip);
            using (ZipArchive archive = ZipFile.Open(zip, ZipArchiveMode.Create))
            {
                using (StreamWriter writer = new StreamWriter(archive.CreateEntry("smp_AR1_201901000001_20241231.xml").Open()))
                {
                    writer.Write("<xbrli:xbrl xmlns:xbrli=\"http://www.xbrl.org/2003/instance\" xmlns:link=\"http://www.xbrl.org/2003/linkbase\" "
                        + "xmlns:xlink=\"http://www.w3.org/1999/xlink\"><link:schemaRef xlink:type=\"simple\" xlink:href=\"ar-entry.xsd\" /></xbrli:xbrl>");
                }
                using (StreamWriter writer = new StreamWriter(archive.CreateEntry("PM_AR1_201901000001_20241231.csv").Open()))
                {
                    writer.Write("D\tE\tF\r\n0001\tAli bin Abu\t1000\r\n\r\n1000");
                }
            }

            FilingInformation.ImportData.SetFilesFromZipFile(zip);
            Type import = typeof(ThisWorkbook).Assembly.GetType("iFile.iFileCore.Classes.PriorYearData");
            Assert.True((bool)import.GetMethod("ImportDataValuesFromInstance").Invoke(Activator.CreateInstance(import, true), new object[] { false }));

            Excel.Worksheet ws = (Excel.Worksheet)host.Workbook.Sheets["SectionE_i"];
            Assert.Equal(new[] { "Ali bin Abu", "1000" }, new[] { "E14", "F14" }.Select(a => Convert.ToString(ws.Range[a].Value2)));
            File.Delete(zip);
            host.Finish();
        }
    }
}
