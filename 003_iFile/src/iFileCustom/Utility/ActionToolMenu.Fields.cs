using iFile.iFileCore.Classes;
using Microsoft.Office.Interop.Excel;
using TaxonomyLoader;

namespace iFile.iFileCustom.Utility
{
    public partial class ActionToolMenu
    {
        /// <summary>
        /// Set while a toolbox command runs (PerformAction, validation, migration), so code that
        /// reacts to sheet changes can tell a command's own changes from the user's.
        /// </summary>
        public static bool flagIsStart;

        /// <summary>
        /// Set when the AGM copy command was refused, so its report window is not brought forward.
        /// </summary>
        private bool isAgmFsh;

        private TaxonomyManaging txm = new TaxonomyManaging();

        /// <summary>
        /// The tool languages, by their language code.
        /// </summary>
        private enum ToolLanguage
        {
            en,
            ms
        }

        /// <summary>
        /// Prints the active sheet.
        /// </summary>
        private void PrintTemplate()
        {
            Worksheet activeSheet = CommonData._WORKBOOK.ActiveSheet as Worksheet;
            activeSheet.PrintOut();
        }
    }
}
