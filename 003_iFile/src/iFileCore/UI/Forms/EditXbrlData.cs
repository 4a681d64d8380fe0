using System.Collections.Generic;
using System.Windows.Forms;
using iFile.iFileCore.Classes;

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
    }
}
