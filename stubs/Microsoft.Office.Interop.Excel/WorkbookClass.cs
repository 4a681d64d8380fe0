// Stand-in for Microsoft.Office.Interop.Excel (Excel's object model), kept in memory; see README.
// Workbook, Sheets and Workbooks: sheets in order, the active sheet, defined names, save/close with their events,
// and opening/saving the workbook file (XlsxFile).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Microsoft.Office.Interop.Excel
{
    public class WorkbookClass : Workbook
    {
        internal readonly ApplicationClass App;
        internal readonly List<WorksheetClass> SheetList = new List<WorksheetClass>();
        internal readonly List<NameClass> NameList = new List<NameClass>();
        /// <summary>Not in Excel's type library (there CustomDocumentProperties): the file's custom document properties as
        /// text, kept from the file (or the template) and written on save; the host reads the customization's mark from them.</summary>
        public readonly Dictionary<string, string> CustomProperties = new Dictionary<string, string>();
        internal WorksheetClass Active;
        readonly Window window;
        string fullName;
        string structurePassword;

        internal WorkbookClass(ApplicationClass app, string fullName)
        {
            App = app;
            this.fullName = fullName;
            window = new Window(this);
            Saved = true;
        }

        public Application Application => App;
        public string Name => System.IO.Path.GetFileName(fullName.Replace('\\', '/'));
        public string FullName => fullName;
        public string Path
        {
            get
            {
                int i = Math.Max(fullName.LastIndexOf('\\'), fullName.LastIndexOf('/'));
                return i < 0 ? "" : fullName.Substring(0, i);
            }
        }

        public Sheets Sheets => new Sheets(this);
        public Sheets Worksheets => new Sheets(this);
        public dynamic ActiveSheet => Active;
        public Names Names => new Names(this, null);
        public Windows Windows => new Windows(App, () => new List<Window> { window });
        internal Window Window => window;
        public bool Saved { get; set; }
        public bool PrecisionAsDisplayed { get; set; }
        public bool ProtectStructure { get; private set; }

        public void Activate()
        {
            App.ActivateWorkbook(this);
        }

        // ---- sheets ----

        internal WorksheetClass FindSheet(string name) =>
            SheetList.FirstOrDefault(s => string.Equals(s.Name, name, StringComparison.OrdinalIgnoreCase));

        internal string FreeSheetName(string stem)
        {
            for (int i = 1; ; i++)
            {
                string n = stem + i;
                if (FindSheet(n) == null) return n;
            }
        }

        internal WorksheetClass AddSheet(string name, WorksheetClass before, WorksheetClass after)
        {
            var s = new WorksheetClass(this, name ?? FreeSheetName("Sheet"));
            Insert(s, before, after);
            return s;
        }

        void Insert(WorksheetClass s, WorksheetClass before, WorksheetClass after)
        {
            int at = before != null ? SheetList.IndexOf(before) : after != null ? SheetList.IndexOf(after) + 1 : -1;
            if (at < 0 && before == null && after == null && Active != null) at = SheetList.IndexOf(Active);
            if (at < 0 || at > SheetList.Count) SheetList.Add(s); else SheetList.Insert(at, s);
        }

        internal void ActivateSheet(WorksheetClass s)
        {
            Active = s;
            if (App.ActiveWorkbook != this) App.ActivateWorkbook(this);
        }

        internal void DeleteSheet(WorksheetClass s)
        {
            if (SheetList.Count(x => x.Visible == XlSheetVisibility.xlSheetVisible) <= 1 && s.Visible == XlSheetVisibility.xlSheetVisible)
                throw Errors.Com("A workbook must contain at least one visible worksheet.");
            int i = SheetList.IndexOf(s);
            SheetList.Remove(s);
            NameList.RemoveAll(n => n.Scope == s);
            if (Active == s)
                Active = SheetList.Skip(Math.Max(0, i - 1)).Concat(SheetList).FirstOrDefault(x => x.Visible == XlSheetVisibility.xlSheetVisible);
            s.Book = null;
            Saved = false;
        }

        internal void CopySheet(WorksheetClass s, WorksheetClass before, WorksheetClass after)
        {
            string stem = s.Name, name = stem + " (2)";
            for (int i = 3; FindSheet(name) != null; i++) name = stem + " (" + i + ")";
            var copy = s.CloneInto(this, name);
            foreach (var n in NameList.Where(n => n.Scope == s).ToList())
            {
                var c = AddName(n.LocalName, copy, n.Sheet == s ? (Area?)n.Area : null, n.Sheet == s ? null : n.RefersTo);
                if (n.Sheet == s) c.Sheet = copy;
            }
            // With neither Before nor After, the copy goes right after the source sheet in the
            // same workbook in this stub, unlike Excel, which puts the copy in a new workbook.
            if (before == null && after == null) after = s;
            Insert(copy, before, after);
            ActivateSheet(copy);
        }

        // ---- names ----

        internal NameClass FindName(string name, WorksheetClass sheet)
        {
            return NameList.FirstOrDefault(n => n.Scope == sheet && string.Equals(n.LocalName, name, StringComparison.OrdinalIgnoreCase))
                   ?? NameList.FirstOrDefault(n => n.Scope == null && string.Equals(n.LocalName, name, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>Adds or replaces a name, pointing at an area of a sheet or at a reference/formula text.</summary>
        internal NameClass AddName(string name, WorksheetClass scope, Area? area, object refersTo)
        {
            NameList.RemoveAll(n => n.Scope == scope && string.Equals(n.LocalName, name, StringComparison.OrdinalIgnoreCase));
            var nc = new NameClass(this, name) { Scope = scope };
            if (area.HasValue) { nc.Sheet = scope ?? Active; nc.Area = area.Value; }
            else SetNameTarget(nc, refersTo, scope);
            NameList.Add(nc);
            return nc;
        }

        internal NameClass AddName(string name, WorksheetClass sheet, Area area, WorksheetClass scope)
        {
            var nc = AddName(name, scope, (Area?)area, null);
            nc.Sheet = sheet;
            return nc;
        }

        internal void SetNameTarget(NameClass n, object value, WorksheetClass scope)
        {
            var r = value as RangeClass;
            if (r != null) { n.Sheet = r.Sheet; n.Area = r.Area; n.Formula = null; return; }
            string text = Convert.ToString(value) ?? "";
            n.Formula = text.StartsWith("=") ? text : "=" + text;
            n.Sheet = null;
            string reference;
            string sheetName = CellAddress.SplitSheet(text, out reference);
            var sheet = sheetName != null ? FindSheet(sheetName) : (scope ?? Active);
            Area a;
            if (sheet != null && CellAddress.TryParse(reference, out a)) { n.Sheet = sheet; n.Area = a; n.Formula = null; }
        }

        internal void ShiftNames(WorksheetClass sheet, bool rows, int at, int count, int from, int to)
        {
            foreach (var n in NameList.ToList())
            {
                if (n.Sheet != sheet) continue;
                Area na;
                if (n.Area.Shift(rows, at, count, from, to, out na)) n.Area = na;
                else { n.Sheet = null; n.Formula = "=#REF!"; }
            }
        }

        internal void EndCutCopy()
        {
            if (App != null && App.Clipboard != null && App.Clipboard.Sheet.Book == this) App.Clipboard = null;
            Saved = false;
        }

        // ---- protection ----

        public void Protect(object Password = null, object Structure = null, object Windows = null)
        {
            // The Windows argument is ignored in this stub, unlike Excel, where it also protects
            // the workbook's windows.
            structurePassword = Arg.Str(Password);
            ProtectStructure = Arg.Bool(Structure, true);
        }

        public void Unprotect(object Password = null)
        {
            if (!string.IsNullOrEmpty(structurePassword) && Arg.Str(Password) != structurePassword)
                throw Errors.Com("The password you supplied is not correct.");
            ProtectStructure = false;
            structurePassword = null;
        }

        // ---- save / close ----

        public void Save()
        {
            if (App.RaiseBeforeSave(this, false)) return;
            XlsxFile.Save(this, fullName);
            Saved = true;
        }

        public void SaveAs(object Filename = null, object FileFormat = null, object Password = null, object WriteResPassword = null,
            object ReadOnlyRecommended = null, object CreateBackup = null,
            XlSaveAsAccessMode AccessMode = XlSaveAsAccessMode.xlExclusive, object ConflictResolution = null,
            object AddToMru = null, object TextCodepage = null, object TextVisualLayout = null, object Local = null)
        {
            if (App.RaiseBeforeSave(this, true)) return;
            // FileFormat, Password, WriteResPassword, AccessMode and the other options are ignored
            // in this stub: the file is always written by XlsxFile, unlike Excel, which picks the
            // format from FileFormat and applies the passwords.
            string file = Arg.Str(Filename) ?? fullName;
            XlsxFile.Save(this, file);
            fullName = System.IO.Path.GetFullPath(file.Replace('\\', '/'));
            Saved = true;
        }

        public void SaveCopyAs(object Filename = null)
        {
            XlsxFile.Save(this, Arg.Str(Filename));
        }

        public void Close(object SaveChanges = null, object Filename = null, object RouteWorkbook = null)
        {
            // An omitted SaveChanges closes without saving in this stub, unlike Excel, which asks
            // the user when the workbook has unsaved changes.
            if (Arg.Bool(SaveChanges, false))
            {
                string file = Arg.Str(Filename);
                if (file != null) SaveAs(file); else Save();
            }
            App.CloseWorkbook(this);
        }

        /// <summary>Not in Excel's type library: where a new workbook gets its name (Book1) before it is saved.</summary>
        internal void Rename(string name) => fullName = name;

        // ---- events (WorkbookEvents) ----

        public event WorkbookEvents_BeforeSaveEventHandler BeforeSave;
        public event WorkbookEvents_SheetBeforeRightClickEventHandler SheetBeforeRightClick;
        public event WorkbookEvents_SheetBeforeDoubleClickEventHandler SheetBeforeDoubleClick;
        public event WorkbookEvents_SheetFollowHyperlinkEventHandler SheetFollowHyperlink;

        internal void OnBeforeSave(bool saveAsUI, ref bool cancel) => BeforeSave?.Invoke(saveAsUI, ref cancel);
        internal void OnSheetBeforeRightClick(object sh, Range target, ref bool cancel) => SheetBeforeRightClick?.Invoke(sh, target, ref cancel);
        internal void OnSheetBeforeDoubleClick(object sh, Range target, ref bool cancel) => SheetBeforeDoubleClick?.Invoke(sh, target, ref cancel);
        internal void OnSheetFollowHyperlink(object sh, Hyperlink target) => SheetFollowHyperlink?.Invoke(sh, target);

        public override string ToString() => Name;
    }

    /// <summary>The sheets of a workbook in tab order. Index by 1-based position or by name; an unknown one throws as in Excel.</summary>
    public class Sheets : IEnumerable
    {
        readonly WorkbookClass book;
        internal Sheets(WorkbookClass book) { this.book = book; }

        public int Count => book.SheetList.Count;

        [System.Runtime.CompilerServices.IndexerName("_Default")]
        public Worksheet this[object Index] => get_Item(Index);

        public Worksheet get_Item(object Index)
        {
            if (Index is string)
            {
                var s = book.FindSheet((string)Index);
                if (s == null) throw Errors.Com("Subscript out of range: no sheet " + Index);
                return s;
            }
            int i = Convert.ToInt32(Index);
            if (i < 1 || i > book.SheetList.Count) throw Errors.Com("Subscript out of range");
            return book.SheetList[i - 1];
        }

        /// <summary>Adds Count new sheets before/after a sheet (before the active one when neither is given); returns the last added, now active.</summary>
        public Worksheet Add(object Before = null, object After = null, object Count = null, object Type = null)
        {
            WorksheetClass s = null;
            // Type is ignored and only worksheets are added in this stub, unlike Excel, where Type
            // can add other kinds of sheet, such as charts. A Before or After that is not a
            // worksheet is also treated as not given.
            int n = Arg.Int(Count, 1);
            var before = Before as WorksheetClass;
            var after = After as WorksheetClass;
            for (int i = 0; i < n; i++)
            {
                s = book.AddSheet(null, before, after);
                if (after != null) after = s;
            }
            book.ActivateSheet(s);
            book.Saved = false;
            return s;
        }

        public IEnumerator GetEnumerator() => book.SheetList.ToList().GetEnumerator();
    }

    public class Workbooks : IEnumerable
    {
        readonly ApplicationClass app;
        internal Workbooks(ApplicationClass app) { this.app = app; }

        public int Count => app.WorkbookList.Count;

        public Workbook this[object Index]
        {
            get
            {
                if (Index is string)
                {
                    var wb = app.WorkbookList.FirstOrDefault(w => string.Equals(w.Name, (string)Index, StringComparison.OrdinalIgnoreCase));
                    if (wb == null) throw Errors.Com("Subscript out of range");
                    return wb;
                }
                // A number out of range throws ArgumentOutOfRangeException from the list in this
                // stub, unlike Excel, which throws a COM "Subscript out of range" error.
                return app.WorkbookList[Convert.ToInt32(Index) - 1];
            }
        }

        /// <summary>A new workbook with one sheet (Sheet1), named Book1, Book2...; raises NewWorkbook.</summary>
        public Workbook Add(object Template = null)
        {
            string file = Arg.Str(Template);
            WorkbookClass wb;
            if (file != null && File.Exists(file.Replace('\\', '/')))
            {
                wb = XlsxFile.Load(app, file);
                wb.Rename("Book" + (++app.BookCounter));
            }
            else
            {
                // Without a template, the new workbook always has one sheet in this stub, unlike
                // Excel, which creates as many sheets as Application.SheetsInNewWorkbook gives.
                wb = new WorkbookClass(app, "Book" + (++app.BookCounter));
                wb.AddSheet("Sheet1", null, null);
            }
            app.WorkbookList.Add(wb);
            wb.ActivateSheet(wb.SheetList.FirstOrDefault(s => s.Visible == XlSheetVisibility.xlSheetVisible) ?? wb.SheetList[0]);
            app.RaiseNewWorkbook(wb);
            return wb;
        }

        /// <summary>Reads a .xlsx/.xlsm file into a new workbook; raises the application's WorkbookOpen.</summary>
        public Workbook Open(string Filename, object UpdateLinks = null, object ReadOnly = null, object Format = null,
            object Password = null, object WriteResPassword = null, object IgnoreReadOnlyRecommended = null, object Origin = null,
            object Delimiter = null, object Editable = null, object Notify = null, object Converter = null, object AddToMru = null,
            object Local = null, object CorruptLoad = null)
        {
            string full = System.IO.Path.GetFullPath(Filename.Replace('\\', '/'));
            var open = app.WorkbookList.FirstOrDefault(w => w.FullName == full);
            if (open != null) { open.Activate(); return open; }
            // ReadOnly, Password, UpdateLinks and the other options are ignored in this stub,
            // unlike Excel, which applies them when it opens the file.
            var wb = XlsxFile.Load(app, full);
            app.WorkbookList.Add(wb);
            wb.ActivateSheet(wb.Active ?? wb.SheetList.FirstOrDefault(s => s.Visible == XlSheetVisibility.xlSheetVisible) ?? wb.SheetList[0]);
            app.RaiseWorkbookOpen(wb);
            return wb;
        }

        public IEnumerator GetEnumerator() => app.WorkbookList.ToList().GetEnumerator();
    }
}
