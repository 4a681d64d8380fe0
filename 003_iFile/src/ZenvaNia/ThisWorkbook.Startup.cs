using MouseKeyboardActivityMonitor;
using MouseKeyboardActivityMonitor.WinApi;

namespace ZenvaNia
{
    public sealed partial class ThisWorkbook
    {
        /// <summary>
        /// Startup of the workbook (subscribed in InternalStartup): culture and settings, the iFile
        /// session (menu, right-click items and start-up sheets, DoStartup), the cell last worked
        /// on, and the Excel events and keys this workbook handles.
        /// </summary>
        private void ThisWorkbook_Startup(object sender, System.EventArgs e)
        {
            SetApplicationCulture();
            InitializeSettings();
            DoStartup();
            ReadCellAddressFromStartUp();

            this.BeforeSave += Workbook_BeforeSave;
            this.SheetBeforeDoubleClick += ThisWorkbook_SheetBeforeDoubleClick;
            this.SheetBeforeRightClick += ThisWorkbook_SheetBeforeRightClick;
            this.SheetFollowHyperlink += ThisWorkbook_SheetFollowHyperlink;
            this.Application.WorkbookOpen += Application_WorkbookOpen;

            k_keyListener = new KeyboardHookListener(new AppHooker());
            k_keyListener.KeyDown += k_keyListener_KeyDown;
            k_keyListener.Enabled = true;
        }
    }
}
