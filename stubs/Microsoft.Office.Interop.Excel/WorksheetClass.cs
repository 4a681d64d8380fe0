// Stand-in for Microsoft.Office.Interop.Excel (Excel's object model), kept in memory; see README.
// A worksheet: its sparse cell grid, row and column properties, merges, validations, shapes, protection,
// insert/delete with shifting, and the sheet-level members the add-in calls.
using System;
using System.Collections.Generic;
using System.Linq;
using XlRange = Microsoft.Office.Interop.Excel.Range;

namespace Microsoft.Office.Interop.Excel
{
    public class WorksheetClass : Worksheet
    {
        internal WorkbookClass Book;
        string name;

        internal readonly Dictionary<long, Cell> Grid = new Dictionary<long, Cell>();
        internal readonly Dictionary<int, double> RowHeights = new Dictionary<int, double>();
        internal readonly Dictionary<int, double> ColumnWidths = new Dictionary<int, double>();
        internal readonly HashSet<int> HiddenRows = new HashSet<int>();
        internal readonly HashSet<int> HiddenColumns = new HashSet<int>();
        internal readonly Dictionary<int, CellStyle> RowStyles = new Dictionary<int, CellStyle>();
        internal readonly Dictionary<int, CellStyle> ColumnStyles = new Dictionary<int, CellStyle>();
        internal readonly List<Area> Merges = new List<Area>();
        internal readonly List<ValidationRule> Validations = new List<ValidationRule>();
        internal readonly List<Shape> ShapeList = new List<Shape>();
        internal double DefaultRowHeight = 15, DefaultColumnWidth = 8.43;
        internal string Password;
        internal bool Protected;

        /// <summary>Selection and active cell of this sheet (Excel keeps one per sheet).</summary>
        internal Area SelectionArea = new Area(1, 1, 1, 1);
        internal int ActiveRow = 1, ActiveColumn = 1;

        public WorksheetClass(WorkbookClass book, string name)
        {
            Book = book;
            this.name = name;
            Visible = XlSheetVisibility.xlSheetVisible;
            EnableSelection = XlEnableSelection.xlNoRestrictions;
        }

        internal static long Key(int row, int col) => (long)row * 20000 + col;
        internal static int KeyRow(long key) => (int)(key / 20000);
        internal static int KeyCol(long key) => (int)(key % 20000);

        internal Cell GetCell(int row, int col)
        {
            Cell c;
            Grid.TryGetValue(Key(row, col), out c);
            return c;
        }

        internal Cell CellAt(int row, int col)
        {
            long k = Key(row, col);
            Cell c;
            if (!Grid.TryGetValue(k, out c)) Grid[k] = c = new Cell();
            return c;
        }

        internal void Tidy(int row, int col)
        {
            var c = GetCell(row, col);
            if (c != null && c.IsEmpty) Grid.Remove(Key(row, col));
        }

        /// <summary>The existing cells inside an area, row by row.</summary>
        internal IEnumerable<KeyValuePair<long, Cell>> CellsIn(Area a)
        {
            if ((long)a.Rows * a.Columns <= Grid.Count)
            {
                var list = new List<KeyValuePair<long, Cell>>();
                for (int r = a.Row1; r <= a.Row2; r++)
                    for (int c = a.Col1; c <= a.Col2; c++)
                    {
                        Cell cell;
                        long k = Key(r, c);
                        if (Grid.TryGetValue(k, out cell)) list.Add(new KeyValuePair<long, Cell>(k, cell));
                    }
                return list;
            }
            return Grid.Where(kv => a.Contains(KeyRow(kv.Key), KeyCol(kv.Key))).OrderBy(kv => kv.Key).ToList();
        }

        internal CellStyle StyleAt(int row, int col)
        {
            var c = GetCell(row, col);
            if (c != null && c.Style != null) return c.Style;
            CellStyle s;
            if (RowStyles.TryGetValue(row, out s)) return s;
            if (ColumnStyles.TryGetValue(col, out s)) return s;
            return CellStyle.Default;
        }

        /// <summary>Changes the format of an area: rows or columns keep their own format, cells get one when needed.</summary>
        internal void ApplyStyle(Area a, Action<CellStyle> change)
        {
            Book?.EndCutCopy();
            if (a.WholeRows || a.WholeColumns)
            {
                bool rows = a.WholeRows && !a.WholeColumns;
                var styles = rows ? RowStyles : ColumnStyles;
                int lo = rows ? a.Row1 : a.Col1, hi = rows ? a.Row2 : a.Col2;
                if (a.WholeRows && a.WholeColumns) { styles = ColumnStyles; lo = 1; hi = Area.MaxColumns; }
                for (int i = lo; i <= hi; i++)
                {
                    CellStyle s;
                    if (!styles.TryGetValue(i, out s))
                    {
                        if (hi - lo > 20000) continue;
                        styles[i] = s = new CellStyle();
                    }
                    change(s);
                }
                if (a.WholeRows && a.WholeColumns)
                    foreach (var rs in RowStyles.Values) change(rs);
                else if (!rows)
                {
                    // Cells of formatted rows crossing these columns get their own format, as rows come before columns.
                    foreach (var rs in RowStyles.ToList())
                        for (int col = a.Col1; col <= a.Col2 && a.Columns <= 1000; col++)
                        {
                            var cell = CellAt(rs.Key, col);
                            if (cell.Style == null) cell.Style = rs.Value.Clone();
                        }
                }
                foreach (var kv in CellsIn(a))
                    if (kv.Value.Style != null) change(kv.Value.Style);
                return;
            }
            for (int r = a.Row1; r <= a.Row2; r++)
                for (int c = a.Col1; c <= a.Col2; c++)
                {
                    var cell = CellAt(r, c);
                    if (cell.Style == null) cell.Style = StyleAt(r, c).Clone();
                    change(cell.Style);
                }
        }

        internal double RowHeightOf(int row)
        {
            double h;
            return RowHeights.TryGetValue(row, out h) ? h : DefaultRowHeight;
        }

        internal double ColumnWidthOf(int col)
        {
            double w;
            return ColumnWidths.TryGetValue(col, out w) ? w : DefaultColumnWidth;
        }

        /// <summary>Points of a column of the given width in characters.</summary>
        internal static double WidthPoints(double chars) => chars <= 0 ? 0 : (chars * 7 + 5) * 0.75;

        internal Area? MergeAt(int row, int col)
        {
            foreach (var m in Merges) if (m.Contains(row, col)) return m;
            return null;
        }

        internal ValidationRule ValidationAt(int row, int col)
        {
            for (int i = Validations.Count - 1; i >= 0; i--)
                if (Validations[i].Area.Contains(row, col)) return Validations[i];
            return null;
        }

        internal void RemoveValidations(Area a)
        {
            var keep = new List<ValidationRule>();
            foreach (var v in Validations)
                foreach (var part in v.Area.Subtract(a)) keep.Add(v.CloneAt(part));
            Validations.Clear();
            Validations.AddRange(keep);
        }

        /// <summary>Bounding area of every cell that holds something; A1 for an empty sheet.</summary>
        internal Area UsedArea()
        {
            if (Grid.Count == 0) return new Area(1, 1, 1, 1);
            int r1 = int.MaxValue, c1 = int.MaxValue, r2 = 0, c2 = 0;
            foreach (var k in Grid.Keys)
            {
                int r = KeyRow(k), c = KeyCol(k);
                if (r < r1) r1 = r; if (r > r2) r2 = r;
                if (c < c1) c1 = c; if (c > c2) c2 = c;
            }
            return new Area(r1, c1, r2, c2);
        }

        /// <summary>
        /// Inserts (count &gt; 0) or deletes (count &lt; 0) rows (or columns) at 'at', moving the cells whose other
        /// coordinate lies in from..to; whole rows/columns also move their heights, widths, hidden flags and formats.
        /// Merges, validations and names that point here follow.
        /// </summary>
        internal void Shift(bool rows, int at, int count, int from, int to)
        {
            Book?.EndCutCopy();
            int max = rows ? Area.MaxRows : Area.MaxColumns;
            var moved = new Dictionary<long, Cell>();
            foreach (var kv in Grid.ToList())
            {
                int r = KeyRow(kv.Key), c = KeyCol(kv.Key);
                int pos = rows ? r : c, band = rows ? c : r;
                if (band < from || band > to || pos < at) continue;
                Grid.Remove(kv.Key);
                if (count < 0 && pos < at - count) continue;
                int np = pos + count;
                if (np > max) continue;
                moved[rows ? Key(np, c) : Key(r, np)] = kv.Value;
            }
            foreach (var kv in moved) Grid[kv.Key] = kv.Value;

            bool whole = from == 1 && to == (rows ? Area.MaxColumns : Area.MaxRows);
            if (whole)
            {
                if (rows) { ShiftKeys(RowHeights, at, count); ShiftKeys(RowStyles, at, count); ShiftSet(HiddenRows, at, count); }
                else { ShiftKeys(ColumnWidths, at, count); ShiftKeys(ColumnStyles, at, count); ShiftSet(HiddenColumns, at, count); }
            }
            if (count > 0 && at > 1)
                CopyFormatFrom(rows, at - 1, at, count, from, to, whole);

            ShiftAreas(Merges, rows, at, count, from, to);
            var rules = new List<ValidationRule>();
            foreach (var v in Validations)
            {
                Area na;
                if (v.Area.Shift(rows, at, count, from, to, out na)) rules.Add(v.CloneAt(na));
            }
            Validations.Clear();
            Validations.AddRange(rules);
            Book?.ShiftNames(this, rows, at, count, from, to);
            if (Book != null)
                foreach (var s in Book.SheetList)
                {
                    foreach (var cell in s.Grid.Values)
                        if (cell.Formula != null) cell.Formula = Formulas.Shift(cell.Formula, s, this, rows, at, count, from, to);
                    foreach (var v in s.Validations)
                        if (v.Formula1 != null && v.Formula1.StartsWith("=")) v.Formula1 = Formulas.Shift(v.Formula1, s, this, rows, at, count, from, to);
                }
        }

        // Inserted rows/columns take the format of the one before them, as Excel does by default.
        void CopyFormatFrom(bool rows, int source, int at, int count, int from, int to, bool whole)
        {
            if (whole)
            {
                var styles = rows ? RowStyles : ColumnStyles;
                CellStyle s;
                if (styles.TryGetValue(source, out s))
                    for (int i = 0; i < count; i++) styles[at + i] = s.Clone();
            }
            foreach (var kv in Grid.ToList())
            {
                int r = KeyRow(kv.Key), c = KeyCol(kv.Key);
                if ((rows ? r : c) != source || kv.Value.Style == null) continue;
                int band = rows ? c : r;
                if (band < from || band > to) continue;
                for (int i = 0; i < count; i++)
                {
                    var cell = rows ? CellAt(at + i, c) : CellAt(r, at + i);
                    cell.Style = kv.Value.Style.Clone();
                }
            }
        }

        static void ShiftKeys<T>(Dictionary<int, T> d, int at, int count)
        {
            var items = d.ToList();
            d.Clear();
            foreach (var kv in items)
            {
                if (kv.Key < at) d[kv.Key] = kv.Value;
                else if (count > 0) d[kv.Key + count] = kv.Value;
                else if (kv.Key >= at - count) d[kv.Key + count] = kv.Value;
            }
        }

        static void ShiftSet(HashSet<int> s, int at, int count)
        {
            var items = s.ToList();
            s.Clear();
            foreach (int k in items)
            {
                if (k < at) s.Add(k);
                else if (count > 0) s.Add(k + count);
                else if (k >= at - count) s.Add(k + count);
            }
        }

        internal static void ShiftAreas(List<Area> list, bool rows, int at, int count, int from, int to)
        {
            var result = new List<Area>();
            foreach (var a in list)
            {
                Area na;
                if (a.Shift(rows, at, count, from, to, out na)) result.Add(na);
            }
            list.Clear();
            list.AddRange(result);
        }

        internal RangeClass RangeOf(Area a) => new RangeClass(this, a);

        /// <summary>Resolves an address, a sheet-qualified address or a name, as Worksheet.Range[] does.</summary>
        internal RangeClass Resolve(object cell)
        {
            var rc = cell as RangeClass;
            if (rc != null) return rc;
            string text = Convert.ToString(cell);
            string reference;
            string sheetName = CellAddress.SplitSheet(text, out reference);
            var sheet = this;
            if (sheetName != null)
            {
                sheet = Book?.FindSheet(sheetName);
                if (sheet == null) throw Errors.Com("Range: no sheet " + sheetName);
            }
            Area a;
            if (CellAddress.TryParse(reference, out a)) return sheet.RangeOf(a);
            var n = Book?.FindName(reference, sheet);
            if (n != null && n.RefersToRange != null) return (RangeClass)n.RefersToRange;
            throw Errors.Com("Range: cannot read the reference '" + text + "'");
        }

        internal RangeClass Resolve(object cell1, object cell2)
        {
            var a = Resolve(cell1);
            if (Arg.Missing(cell2)) return a;
            var b = Resolve(cell2);
            return a.Sheet.RangeOf(a.Area.Union(b.Area));
        }

        // ---- _Worksheet ----

        public Application Application => Book?.App;
        public Workbook Parent => Book;

        public string Name
        {
            get { return name; }
            set
            {
                string old = name;
                // Only a clash with another sheet's name, ignoring case, is refused here. Excel
                // also rejects an empty name, one longer than 31 characters, and one that contains
                // any of : \ / ? * [ ].
                if (Book != null && Book.Sheets.Cast<WorksheetClass>().Any(s => s != this && string.Equals(s.name, value, StringComparison.OrdinalIgnoreCase)))
                    throw Errors.Com("Cannot rename a sheet to the same name as another sheet.");
                name = value;
                if (Book != null && old != null && old != value)
                    foreach (var s in Book.SheetList)
                    {
                        foreach (var cell in s.Grid.Values)
                            if (cell.Formula != null) cell.Formula = Formulas.Rename(cell.Formula, old, value);
                        foreach (var v in s.Validations)
                            if (v.Formula1 != null && v.Formula1.StartsWith("=")) v.Formula1 = Formulas.Rename(v.Formula1, old, value);
                    }
            }
        }

        public int Index => Book == null ? 1 : Book.SheetList.IndexOf(this) + 1;

        XlSheetVisibility visible;

        /// <summary>Hiding the active sheet moves Excel to the next visible sheet (the one before it at the end).</summary>
        public XlSheetVisibility Visible
        {
            get { return visible; }
            set
            {
                // In this stub any sheet can be hidden, even the last visible one; the active
                // sheet then stays as it is because no other visible sheet is found. Excel refuses
                // to hide the last visible sheet and throws instead.
                visible = value;
                if (value == XlSheetVisibility.xlSheetVisible || Book == null || Book.Active != this) return;
                int i = Book.SheetList.IndexOf(this);
                var next = Book.SheetList.Skip(i + 1).Concat(Book.SheetList.Take(i).Reverse()).FirstOrDefault(x => x.visible == XlSheetVisibility.xlSheetVisible);
                if (next != null) Book.Active = next;
            }
        }

        public RangeIndexer Range => new RangeIndexer((c1, c2) => Resolve(c1, c2));

        public XlRange get_Range(object Cell1, object Cell2 = null) => Resolve(Cell1, Cell2);

        [System.Runtime.CompilerServices.IndexerName("_Default")]
        public XlRange this[object Cell1, object Cell2 = null] => Resolve(Cell1, Cell2);

        public XlRange Cells => new RangeClass(this, new Area(1, 1, Area.MaxRows, Area.MaxColumns), RangeKind.Cells);
        public XlRange Rows => new RangeClass(this, new Area(1, 1, Area.MaxRows, Area.MaxColumns), RangeKind.Rows);
        public XlRange Columns => new RangeClass(this, new Area(1, 1, Area.MaxRows, Area.MaxColumns), RangeKind.Columns);

        public XlRange UsedRange => RangeOf(UsedArea());

        public Hyperlinks Hyperlinks => new Hyperlinks(this, null);

        public Shapes Shapes => new Shapes(this);

        public Names Names => new Names(Book, this);

        public ListObjects ListObjects { get; } = new ListObjects();

        /// <summary>
        /// Replace is ignored and the sheet is simply activated. In Excel, Select(false) adds the
        /// sheet to the current group of selected sheets instead of replacing that group.
        /// </summary>
        public void Select(object Replace = null) => Activate();

        public void Activate()
        {
            Book?.ActivateSheet(this);
        }

        public void Delete()
        {
            Book?.DeleteSheet(this);
        }

        public void Copy(object Before = null, object After = null)
        {
            Book?.CopySheet(this, Before as WorksheetClass, After as WorksheetClass);
        }

        internal WorksheetClass CloneInto(WorkbookClass book, string newName)
        {
            var s = new WorksheetClass(book, newName);
            foreach (var kv in Grid) s.Grid[kv.Key] = kv.Value.Clone(s, KeyRow(kv.Key), KeyCol(kv.Key));
            foreach (var kv in RowHeights) s.RowHeights[kv.Key] = kv.Value;
            foreach (var kv in ColumnWidths) s.ColumnWidths[kv.Key] = kv.Value;
            foreach (var kv in RowStyles) s.RowStyles[kv.Key] = kv.Value.Clone();
            foreach (var kv in ColumnStyles) s.ColumnStyles[kv.Key] = kv.Value.Clone();
            s.HiddenRows.UnionWith(HiddenRows);
            s.HiddenColumns.UnionWith(HiddenColumns);
            s.Merges.AddRange(Merges);
            foreach (var v in Validations) s.Validations.Add(v.CloneAt(v.Area));
            foreach (var kv in Grid)
                if (kv.Value.Hyperlink != null)
                    s.Grid[kv.Key].Hyperlink = new Hyperlink(s, kv.Value.Hyperlink);
            s.Visible = Visible;
            s.DisplayRightToLeft = DisplayRightToLeft;
            s.DefaultRowHeight = DefaultRowHeight;
            s.DefaultColumnWidth = DefaultColumnWidth;
            return s;
        }

        public void Protect(object Password = null, object DrawingObjects = null, object Contents = null, object Scenarios = null,
            object UserInterfaceOnly = null, object AllowFormattingCells = null, object AllowFormattingColumns = null,
            object AllowFormattingRows = null, object AllowInsertingColumns = null, object AllowInsertingRows = null,
            object AllowInsertingHyperlinks = null, object AllowDeletingColumns = null, object AllowDeletingRows = null,
            object AllowSorting = null, object AllowFiltering = null, object AllowUsingPivotTables = null)
        {
            // Only Password and Contents are kept. DrawingObjects, Scenarios, UserInterfaceOnly
            // and every Allow option are accepted and ignored here. Excel records these options
            // and reports them through members such as ProtectDrawingObjects and Protection.
            this.Password = Arg.Str(Password);
            Protected = Arg.Bool(Contents, true);
        }

        public void Unprotect(object Password = null)
        {
            string given = Arg.Str(Password);
            if (!string.IsNullOrEmpty(this.Password) && given != this.Password)
                throw Errors.Com("The password you supplied is not correct.");
            Protected = false;
            this.Password = null;
        }

        /// <summary>True while the sheet is protected. Code may still write to locked cells (as with UserInterfaceOnly); a host
        /// refuses user edits of locked cells then.</summary>
        public bool ProtectContents => Protected;

        public bool DisplayRightToLeft { get; set; }
        public bool DisplayPageBreaks { get; set; }
        public XlEnableSelection EnableSelection { get; set; }

        /// <summary>The stand-in has no printer: it writes the used range's text (tab-separated lines) to PrToFileName with
        /// PrintToFile, otherwise to the sheet's name + ".txt" beside the workbook (for a workbook not saved yet, the current folder).</summary>
        public void PrintOut(object From = null, object To = null, object Copies = null, object Preview = null, object ActivePrinter = null,
            object PrintToFile = null, object Collate = null, object PrToFileName = null, object IgnorePrintAreas = null)
        {
            string file = Arg.Str(PrToFileName);
            if (!Arg.Bool(PrintToFile, false) || file == null) file = System.IO.Path.Combine(Book.Path, Name + ".txt");
            var a = UsedArea();
            var lines = new List<string>();
            for (int r = a.Row1; r <= a.Row2; r++)
            {
                if (HiddenRows.Contains(r)) continue;
                var cells = new List<string>();
                for (int c = a.Col1; c <= a.Col2; c++)
                    if (!HiddenColumns.Contains(c))
                        cells.Add(Convert.ToString(Format.Text(GetCell(r, c)?.Value, StyleAt(r, c).NumberFormat)));
                lines.Add(string.Join("\t", cells));
            }
            System.IO.File.WriteAllLines(file.Replace('\\', '/'), lines);
        }

        public void Paste(object Destination = null, object Link = null)
        {
            // With no Destination, this stub pastes at the active cell alone. Excel pastes into
            // the current selection instead. Link is ignored here, while in Excel it pastes a link
            // to the copied data.
            var dest = Destination as RangeClass ?? RangeOf(new Area(ActiveRow, ActiveColumn, ActiveRow, ActiveColumn));
            Book?.App?.PasteClipboard(dest, XlPasteType.xlPasteAll, false, true);
        }

        public void PasteSpecial(object Format = null, object Link = null, object DisplayAsIcon = null, object IconFileName = null,
            object IconIndex = null, object IconLabel = null, object NoHTMLFormatting = null)
        {
            // Every argument is ignored, so this stub always pastes the whole clipboard at the
            // active cell. In Excel, Format chooses a clipboard format (such as text or a
            // picture), and Link pastes a link to the source.
            var dest = RangeOf(new Area(ActiveRow, ActiveColumn, ActiveRow, ActiveColumn));
            Book?.App?.PasteClipboard(dest, XlPasteType.xlPasteAll, false, false);
        }

        // ---- events (DocEvents) ----

        public event DocEvents_SelectionChangeEventHandler SelectionChange;

        internal void OnSelectionChange(XlRange target) => SelectionChange?.Invoke(target);

        public override string ToString() => name;
    }
}
