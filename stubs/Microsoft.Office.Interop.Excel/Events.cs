// Stand-in for Microsoft.Office.Interop.Excel (Excel's object model), kept in memory; see README.
// The event delegates and event interfaces of Excel's Application, Workbook and Worksheet, as Excel names them.
// The stand-in raises them itself (value writes, Select, Save, Close, Open, Add) and through ApplicationClass.RaiseXxx,
// which a host calls for what a user does (edit, right-click, double-click, hyperlink click).
namespace Microsoft.Office.Interop.Excel
{
    public delegate void AppEvents_SheetChangeEventHandler(object Sh, Range Target);
    public delegate void AppEvents_SheetSelectionChangeEventHandler(object Sh, Range Target);
    public delegate void AppEvents_SheetBeforeRightClickEventHandler(object Sh, Range Target, ref bool Cancel);
    public delegate void AppEvents_SheetBeforeDoubleClickEventHandler(object Sh, Range Target, ref bool Cancel);
    public delegate void AppEvents_SheetFollowHyperlinkEventHandler(object Sh, Hyperlink Target);
    public delegate void AppEvents_SheetActivateEventHandler(object Sh);
    public delegate void AppEvents_SheetDeactivateEventHandler(object Sh);
    public delegate void AppEvents_WorkbookOpenEventHandler(Workbook Wb);
    public delegate void AppEvents_NewWorkbookEventHandler(Workbook Wb);
    public delegate void AppEvents_WorkbookActivateEventHandler(Workbook Wb);
    public delegate void AppEvents_WorkbookBeforeSaveEventHandler(Workbook Wb, bool SaveAsUI, ref bool Cancel);
    public delegate void AppEvents_WorkbookBeforeCloseEventHandler(Workbook Wb, ref bool Cancel);

    public delegate void WorkbookEvents_OpenEventHandler();
    public delegate void WorkbookEvents_BeforeSaveEventHandler(bool SaveAsUI, ref bool Cancel);
    public delegate void WorkbookEvents_BeforeCloseEventHandler(ref bool Cancel);
    public delegate void WorkbookEvents_SheetChangeEventHandler(object Sh, Range Target);
    public delegate void WorkbookEvents_SheetSelectionChangeEventHandler(object Sh, Range Target);
    public delegate void WorkbookEvents_SheetBeforeRightClickEventHandler(object Sh, Range Target, ref bool Cancel);
    public delegate void WorkbookEvents_SheetBeforeDoubleClickEventHandler(object Sh, Range Target, ref bool Cancel);
    public delegate void WorkbookEvents_SheetFollowHyperlinkEventHandler(object Sh, Hyperlink Target);
    public delegate void WorkbookEvents_SheetActivateEventHandler(object Sh);
    public delegate void WorkbookEvents_SheetDeactivateEventHandler(object Sh);

    public delegate void DocEvents_ChangeEventHandler(Range Target);
    public delegate void DocEvents_SelectionChangeEventHandler(Range Target);
    public delegate void DocEvents_BeforeRightClickEventHandler(Range Target, ref bool Cancel);
    public delegate void DocEvents_BeforeDoubleClickEventHandler(Range Target, ref bool Cancel);
    public delegate void DocEvents_FollowHyperlinkEventHandler(Hyperlink Target);

    public interface AppEvents_Event
    {
        event AppEvents_SheetChangeEventHandler SheetChange;
        event AppEvents_SheetSelectionChangeEventHandler SheetSelectionChange;
        event AppEvents_SheetBeforeRightClickEventHandler SheetBeforeRightClick;
        event AppEvents_SheetBeforeDoubleClickEventHandler SheetBeforeDoubleClick;
        event AppEvents_SheetFollowHyperlinkEventHandler SheetFollowHyperlink;
        event AppEvents_SheetActivateEventHandler SheetActivate;
        event AppEvents_SheetDeactivateEventHandler SheetDeactivate;
        event AppEvents_WorkbookOpenEventHandler WorkbookOpen;
        event AppEvents_NewWorkbookEventHandler NewWorkbook;
        event AppEvents_WorkbookActivateEventHandler WorkbookActivate;
        event AppEvents_WorkbookBeforeSaveEventHandler WorkbookBeforeSave;
        event AppEvents_WorkbookBeforeCloseEventHandler WorkbookBeforeClose;
    }

    public interface WorkbookEvents_Event
    {
        event WorkbookEvents_OpenEventHandler Open;
        event WorkbookEvents_BeforeSaveEventHandler BeforeSave;
        event WorkbookEvents_BeforeCloseEventHandler BeforeClose;
        event WorkbookEvents_SheetChangeEventHandler SheetChange;
        event WorkbookEvents_SheetSelectionChangeEventHandler SheetSelectionChange;
        event WorkbookEvents_SheetBeforeRightClickEventHandler SheetBeforeRightClick;
        event WorkbookEvents_SheetBeforeDoubleClickEventHandler SheetBeforeDoubleClick;
        event WorkbookEvents_SheetFollowHyperlinkEventHandler SheetFollowHyperlink;
        event WorkbookEvents_SheetActivateEventHandler SheetActivate;
        event WorkbookEvents_SheetDeactivateEventHandler SheetDeactivate;
    }

    public interface DocEvents_Event
    {
        event DocEvents_ChangeEventHandler Change;
        event DocEvents_SelectionChangeEventHandler SelectionChange;
        event DocEvents_BeforeRightClickEventHandler BeforeRightClick;
        event DocEvents_BeforeDoubleClickEventHandler BeforeDoubleClick;
        event DocEvents_FollowHyperlinkEventHandler FollowHyperlink;
    }
}
