using System;
using System.IO;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;

namespace iFile.Tests
{
    public class MigrationTests
    {
        // Job 4, the re-import: a filing saved by an older version (VersionNo 0.9.0) is migrated to an instance of its
        // values, here the retail sales of the statement of income (a segment column of DomainPatch's sheet, no branch
        // given). The filing then started on FilingInformation's answers (IsImport) imports that instance from the
        // migration folder (ThisWorkbook's start: PriorYearData.ImportDataValuesFromInstance): the sales are back.
        [Fact]
        public void MigratedValuesAreImportedBack()
        {
            TestHost host = TestHost.StartNewFiling(patch: "DomainPatch");
            Excel.Worksheet ws = (Excel.Worksheet)host.Workbook.Sheets["Statementofincome"];
            ((Excel.Worksheet)host.Workbook.Sheets["Filinginformation"]).Range["E15"].Value2 = "201901000001";
            ws.Range["E18"].Value2 = 1000;
            Excel.Range config = ((Excel.Worksheet)host.Workbook.Sheets["MainSheet"]).Range["A1"];
            config.Value2 = ((string)config.Value2).Replace("key=\"VersionNo\" value=\"1.0.0\"", "key=\"VersionNo\" value=\"0.9.0\"");
            Type migration = typeof(ThisWorkbook).Assembly.GetType("iFile.iFileCore.Classes.DataMigration");
            object[] args = { false };
            migration.GetMethod("HandleMigration").Invoke(Activator.CreateInstance(migration, true), args);
            Assert.True((bool)args[0], string.Join("; ", host.Dialogs));

            ws.Range["E18"].Value2 = null;
            Type import = typeof(ThisWorkbook).Assembly.GetType("iFile.iFileCore.Classes.PriorYearData");
            Assert.True((bool)import.GetMethod("ImportDataValuesFromInstance").Invoke(Activator.CreateInstance(import, true), new object[] { false }));
            Assert.Equal("1000", Convert.ToString(ws.Range["E18"].Value2));
            host.Finish();
        }
    }
}
