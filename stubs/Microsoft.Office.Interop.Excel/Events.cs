// Stand-in for Microsoft.Office.Interop.Excel (Excel's object model), kept in memory; see README.
// The event delegates and event interfaces of Excel's Application, Workbook and Worksheet, as Excel names them.
// Only the events the project subscribes: the stand-in raises them itself (Select, Save, Open, Add) and through
// ApplicationClass.RaiseXxx, which a host calls for what a user does (selection, right-click, double-click, hyperlink click).
namespace Microsoft.Office.Interop.Excel
{
    public delegate void AppEvents_WorkbookOpenEventHandler(Workbook Wb);
    public delegate void AppEvents_NewWorkbookEventHandler(Workbook Wb);

    public delegate void WorkbookEvents_BeforeSaveEventHandler(bool SaveAsUI, ref bool Cancel);
    public delegate void WorkbookEvents_SheetBeforeRightClickEventHandler(object Sh, Range Target, ref bool Cancel);
    public delegate void WorkbookEvents_SheetBeforeDoubleClickEventHandler(object Sh, Range Target, ref bool Cancel);
    public delegate void WorkbookEvents_SheetFollowHyperlinkEventHandler(object Sh, Hyperlink Target);

    public delegate void DocEvents_SelectionChangeEventHandler(Range Target);

    public interface AppEvents_Event
    {
        event AppEvents_WorkbookOpenEventHandler WorkbookOpen;
        event AppEvents_NewWorkbookEventHandler NewWorkbook;
    }

    public interface WorkbookEvents_Event
    {
        event WorkbookEvents_BeforeSaveEventHandler BeforeSave;
        event WorkbookEvents_SheetBeforeRightClickEventHandler SheetBeforeRightClick;
        event WorkbookEvents_SheetBeforeDoubleClickEventHandler SheetBeforeDoubleClick;
        event WorkbookEvents_SheetFollowHyperlinkEventHandler SheetFollowHyperlink;
    }

    public interface DocEvents_Event
    {
        event DocEvents_SelectionChangeEventHandler SelectionChange;
    }
}
