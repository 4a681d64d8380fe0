using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using iFile.iFileCore.Classes;
using iFile.iFileCore.Utility;
using iFile.iFileCustom.Classes;

namespace iFile.iFileCore.UI.Forms
{
    /// <summary>
    /// State of the import of XBRL data into the workbook, shared by the import window, the
    /// prior-year import, the switch of view and the data migration.
    /// </summary>
    public partial class EditXbrlData : Form
    {
        /// <summary>
        /// The import was started from the toolbox (prior year / all periods).
        /// </summary>
        public static bool FromToolboxPriorYear;

        /// <summary>
        /// An instance is being imported; InsData is the instance read and oldDate the template
        /// dates it was made with.
        /// </summary>
        public static bool InstancePath;
        public static TaxonomyLoader.InstanceData InsData;
        public static GroupDate oldDate;

        /// <summary>
        /// Files that go with an instance that is not in a package: serial-to-note numbers and
        /// company labels.
        /// </summary>
        public static string SerialNotePath;
        public static string CompanyLabelPath;

        /// <summary>
        /// The data is imported again after a change of taxonomy (Tx) or of statements (St).
        /// </summary>
        public static bool EditDataTxChange;
        public static bool EditDataStChange;
        public static bool ScopingOpenedOnEdit;

        /// <summary>
        /// Minimum view sheets that need the full view for the imported data.
        /// </summary>
        public static List<TableXmlSheet> MinSheetsToFull;

        /// <summary>
        /// Validation errors of the instance generated for a switch of view or a migration.
        /// </summary>
        public static List<ErrorsToDisplay> _GenerateInstanceSwitchErrors;

        /// <summary>
        /// The open window, brought to the front, or a new one.
        /// </summary>
        public static EditXbrlData GetActiveInstance()
        {
            for (int i = 0; i < Application.OpenForms.Count; i++)
            {
                Form openform = Application.OpenForms[i];
                if (openform is EditXbrlData)
                {
                    openform.Activate();
                    return openform as EditXbrlData;
                }
            }
            return new EditXbrlData();
        }

        /// <summary>
        /// Imports an instance that is not in a package (data migration): its facts, with the
        /// serial-to-note numbers and company labels from the files beside it, then restores the
        /// content page entries saved with it. templateName names the workbook the task was made
        /// for.
        /// </summary>
        public static bool CallImportFile(bool forPriorYear, string instanceFile, string serialNoteFile, string labelFile, string templateName, string contentPageDataFile)
        {
            bool isImported;
            InstancePath = true;
            SerialNotePath = serialNoteFile;
            CompanyLabelPath = labelFile;
            try
            {
                PriorYearData priorYearData = new PriorYearData();
                isImported = priorYearData.ImportDataFromZip(null, instanceFile, true, false, new GroupDate(), new GroupDate(), forPriorYear);
            }
            finally
            {
                InstancePath = false;
                SerialNotePath = null;
                CompanyLabelPath = null;
            }

            if (isImported && File.Exists(contentPageDataFile))
            {
                List<BackupInformation> contentPageData;
                using (StreamReader reader = new StreamReader(contentPageDataFile))
                {
                    contentPageData = (List<BackupInformation>)new XmlSerializer(typeof(List<BackupInformation>)).Deserialize(reader);
                }
                TableXml tableXml = TableXml.GetTableXml(DataStructure.TableXMLFilePath);
                List<string> allGroups = UtilSheetXml.GetTableXmlSheets(tableXml).Select(sht => sht.Group).Distinct().ToList();
                Microsoft.Office.Interop.Excel.Worksheet navWs = CommonData._WORKBOOK.Sheets[BP61_14.CONST_CONTENTPAGE_SHEET] as Microsoft.Office.Interop.Excel.Worksheet;
                new Startup().FillNavigation(navWs, contentPageData, allGroups);
            }
            return isImported;
        }
    }
}
