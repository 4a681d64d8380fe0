using iFile.iFileCore.Classes;
using Excel = Microsoft.Office.Interop.Excel;

namespace iFile.iFileCustom.UI.UserControls
{
    public partial class NotesPreview
    {
        /// <summary>
        /// Follows the selection of the active sheet, instead of the sheet followed so far, so the
        /// preview shows the note of the selected cell.
        /// </summary>
        public void RegisterEvent()
        {
            DeregisterEvent();
            ws = CommonData._WORKBOOK.ActiveSheet as Excel.Worksheet;
            if (ws != null)
            {
                ws.SelectionChange += ws_SelectionChange;
            }
        }

        /// <summary>
        /// Stops following the sheet's selection.
        /// </summary>
        public void DeregisterEvent()
        {
            if (ws != null)
            {
                ws.SelectionChange -= ws_SelectionChange;
                ws = null;
            }
        }
    }
}
