using System.Collections.Generic;
using TaxonomyLoader;

namespace iFile.iFileCore.Classes
{
    internal partial class PriorYearData
    {
        /// <summary>
        /// Reads the instance at instancePath and fills its facts into the named sheet only, as
        /// when a sheet is regenerated for another view. The flags are those of ImportDataFromZip.
        /// </summary>
        public void ImportDataFromInstance(string instancePath, string sheetName, bool toImportAll, bool forPriorYear)
        {
            InstanceClass instanceClass = new InstanceClass();
            ImportPriorYearArgs args = new ImportPriorYearArgs
            {
                insd = instanceClass.ReadInstance(instancePath),
                flagImportAll = toImportAll,
                flagImportPrior = ImportPriorYear || forPriorYear,
                sheetsForData = new List<string> { sheetName },
                sheetsForCompanyLabel = new List<string> { sheetName },
                OldTemplateDate = new GroupDate(),
                NewTemplateDate = new GroupDate()
            };
            PopulateImportedDataInSheet(args);
        }
    }
}
