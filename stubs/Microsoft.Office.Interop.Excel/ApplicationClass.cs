// Stand-in for Microsoft.Office.Interop.Excel (Excel's object model), kept in memory; see README.
// The Excel application: its workbooks, the active workbook/sheet/cell/selection, the settings the add-in switches,
// command bars, the clipboard of Copy/Cut (one for all instances, as Excel's is the system's), and the events. `new Application()` makes a new, empty instance.
// A host calls the RaiseXxx methods for what a user does; the stand-in raises the rest itself.
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Core;
using XlRange = Microsoft.Office.Interop.Excel.Range;

namespace Microsoft.Office.Interop.Excel
{
    public class ApplicationClass : Application
    {
        internal readonly List<WorkbookClass> WorkbookList = new List<WorkbookClass>();
        internal WorkbookClass Active;
        static Clip clipboard;
        internal Clip Clipboard { get { return clipboard; } set { clipboard = value; } }
        internal RangeClass.FindSettings LastFind;
        internal int BookCounter;
        readonly CommandBars commandBars = new CommandBars();
        readonly WorksheetFunction worksheetFunction = new WorksheetFunction();
        readonly AutoCorrect autoCorrect = new AutoCorrect();
        readonly Dictionary<string, object> keys = new Dictionary<string, object>();

        public ApplicationClass()
        {
            ScreenUpdating = true;
            DisplayAlerts = true;
            EnableEvents = true;
            CellDragAndDrop = true;
            DisplayStatusBar = true;
            DisplayFormulaBar = true;
            UserControl = true;
            WindowState = XlWindowState.xlMaximized;
            Calculation = XlCalculation.xlCalculationAutomatic;
            DisplayCommentIndicator = XlCommentDisplayMode.xlCommentIndicatorOnly;
        }

        public Application Application => this;
        public Workbooks Workbooks => new Workbooks(this);
        public Workbook ActiveWorkbook => Active;
        public dynamic ActiveSheet => Active?.Active;

        WorksheetClass ActiveWs => Active?.Active;

        public XlRange ActiveCell
        {
            get
            {
                var s = ActiveWs;
                return s?.RangeOf(new Area(s.ActiveRow, s.ActiveColumn, s.ActiveRow, s.ActiveColumn));
            }
        }

        public dynamic Selection => ActiveWs?.RangeOf(ActiveWs.SelectionArea);
        public Window ActiveWindow => Active?.Window;
        public Sheets Sheets => Active?.Sheets;
        public Windows Windows => new Windows(this, () => WorkbookList.Select(w => w.Window).ToList());
        public CommandBars CommandBars => commandBars;
        public WorksheetFunction WorksheetFunction => worksheetFunction;
        public AutoCorrect AutoCorrect => autoCorrect;
        public string Version => "16.0";

        /// <summary>The folder of the running program (where Excel.exe would be).</summary>
        public string Path => AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\');

        public bool ScreenUpdating { get; set; }
        public bool DisplayAlerts { get; set; }
        public bool EnableEvents { get; set; }
        public bool Visible { get; set; }
        public bool UserControl { get; set; }
        public bool CellDragAndDrop { get; set; }
        public bool DisplayStatusBar { get; set; }
        public bool DisplayFormulaBar { get; set; }
        public bool DisplayDocumentActionTaskPane { get; set; }
        public XlCommentDisplayMode DisplayCommentIndicator { get; set; }
        public XlWindowState WindowState { get; set; }
        public XlCalculation Calculation { get; set; }

        /// <summary>Closes every workbook without saving.</summary>
        public void Quit()
        {
            foreach (var wb in WorkbookList.ToList()) CloseWorkbook(wb);
        }

        /// <summary>The stand-in keeps no undo history.</summary>
        public void Undo() { }

        /// <summary>Remembers the procedure assigned to a key (Type.Missing restores the key); a host may read KeyAssignment.</summary>
        public void OnKey(string Key, object Procedure = null)
        {
            if (Arg.Missing(Procedure)) keys.Remove(Key); else keys[Key] = Procedure;
        }

        /// <summary>Not in Excel's type library: what OnKey assigned to a key ("" disables it), or null for Excel's own action.</summary>
        public object KeyAssignment(string key)
        {
            object p;
            return keys.TryGetValue(key, out p) ? p : null;
        }

        public void SendKeys(object Keys, object Wait = null) { }

        /// <summary>Excel 4 macros (the add-in shows/hides the ribbon with one) have no effect in the stand-in.</summary>
        public object ExecuteExcel4Macro(string String) => true;

        // ---- workbooks ----

        internal void ActivateWorkbook(WorkbookClass wb)
        {
            if (Active == wb) return;
            Active = wb;
        }

        internal void CloseWorkbook(WorkbookClass wb)
        {
            WorkbookList.Remove(wb);
            if (Clipboard != null && Clipboard.Sheet.Book == wb) Clipboard = null;
            if (Active == wb) Active = WorkbookList.LastOrDefault();
        }

        internal void PasteClipboard(RangeClass dest, XlPasteType type, bool transpose, bool worksheetPaste)
        {
            var clip = Clipboard;
            if (clip == null) throw Errors.Com("PasteSpecial method of Range class failed: nothing was copied.");
            if (clip.Cut)
            {
                Clipboard = null;
                new RangeClass(clip.Sheet, clip.Area).Clear();
            }
            clip.PasteInto(dest, type, transpose);
        }

        // ---- events ----

        public event AppEvents_WorkbookOpenEventHandler WorkbookOpen;
        public event AppEvents_NewWorkbookEventHandler NewWorkbook;

        static WorksheetClass Ws(object sh)
        {
            var s = sh as WorksheetClass;
            if (s == null) throw new ArgumentException("not a worksheet of the Excel stand-in", nameof(sh));
            return s;
        }

        /// <summary>The user selected cells: makes them the sheet's selection (active cell = first cell), then raises the sheet's SelectionChange.</summary>
        public void RaiseSheetSelectionChange(object Sh, XlRange Target)
        {
            var s = Ws(Sh);
            var t = (RangeClass)Target;
            if (!s.SelectionArea.Equals(t.Area) || !t.Area.Contains(s.ActiveRow, s.ActiveColumn))
            {
                s.SelectionArea = t.Area;
                s.ActiveRow = t.Area.Row1;
                s.ActiveColumn = t.Area.Col1;
            }
            if (!EnableEvents || s.Book == null) return;
            s.OnSelectionChange(Target);
        }

        /// <summary>The user right-clicked the target; returns true when a handler cancelled Excel's own menu.</summary>
        public bool RaiseSheetBeforeRightClick(object Sh, XlRange Target)
        {
            var s = Ws(Sh);
            bool cancel = false;
            if (!EnableEvents || s.Book == null) return false;
            s.Book.OnSheetBeforeRightClick(s, Target, ref cancel);
            return cancel;
        }

        /// <summary>The user double-clicked the target; returns true when a handler cancelled in-cell editing.</summary>
        public bool RaiseSheetBeforeDoubleClick(object Sh, XlRange Target)
        {
            var s = Ws(Sh);
            bool cancel = false;
            if (!EnableEvents || s.Book == null) return false;
            s.Book.OnSheetBeforeDoubleClick(s, Target, ref cancel);
            return cancel;
        }

        /// <summary>The user clicked a hyperlink. A link inside the workbook (SubAddress) selects its target first, as Excel does.</summary>
        public void RaiseSheetFollowHyperlink(object Sh, Hyperlink Target)
        {
            var s = Ws(Sh);
            if (!string.IsNullOrEmpty(Target.SubAddress) && string.IsNullOrEmpty(Target.Address))
            {
                try
                {
                    var dest = s.Resolve(Target.SubAddress);
                    dest.Sheet.Activate();
                    dest.Select();
                }
                catch (System.Runtime.InteropServices.COMException) { }
            }
            if (!EnableEvents || s.Book == null) return;
            s.Book.OnSheetFollowHyperlink(s, Target);
        }

        internal void RaiseNewWorkbook(WorkbookClass wb)
        {
            if (EnableEvents) NewWorkbook?.Invoke(wb);
        }

        internal void RaiseWorkbookOpen(WorkbookClass wb)
        {
            if (EnableEvents) WorkbookOpen?.Invoke(wb);
        }

        /// <summary>Raises the workbook's BeforeSave; true when cancelled.</summary>
        internal bool RaiseBeforeSave(WorkbookClass wb, bool saveAsUI)
        {
            bool cancel = false;
            if (!EnableEvents) return false;
            wb.OnBeforeSave(saveAsUI, ref cancel);
            return cancel;
        }
    }
}
