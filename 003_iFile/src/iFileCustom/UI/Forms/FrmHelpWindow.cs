using Core = iFile.iFileCore;

namespace iFile.iFileCustom.UI.Forms
{
    public partial class FrmHelpWindow
    {
        private FrmHelpWindow()
        {
            InitializeComponent();
            IntializeValuesCommon();
            sheetBL = new Core.Classes.SheetEditorBL();
        }

        /// <summary>
        /// The one help window, made on first use (or again after it was disposed). It follows the
        /// active sheet: its element details are reloaded when the selection there changes.
        /// </summary>
        public static FrmHelpWindow GetInstance()
        {
            if (formObject == null || formObject.IsDisposed)
            {
                formObject = new FrmHelpWindow();
            }
            formObject.RegisterEvent();
            return formObject;
        }

        /// <summary>
        /// Follows the selection of the active sheet, instead of the sheet followed so far.
        /// </summary>
        public void RegisterEvent()
        {
            DeregisterEvent();
            ws = Core.Classes.CommonData._WORKBOOK.ActiveSheet as Microsoft.Office.Interop.Excel.Worksheet;
            if (ws != null)
            {
                ws.SelectionChange += ws_SelectionChange;
            }
        }

        /// <summary>
        /// Stops following the sheet's selection (done before the sheet is deleted or the pane
        /// shows something else).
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
