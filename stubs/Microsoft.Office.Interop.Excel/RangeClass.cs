// Stand-in for Microsoft.Office.Interop.Excel (Excel's object model), kept in memory; see README.
// Range: one rectangular area of a worksheet, with the reads, writes and edits the add-in calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using XlRange = Microsoft.Office.Interop.Excel.Range;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>What a range's indexer and Count walk over: cells, rows or columns (Range.Rows, Range.Columns).</summary>
    public enum RangeKind { Cells, Rows, Columns }

    /// <summary>Excel's indexed properties (ws.Range["A1","B2"], rng.Item[r,c]) as an object with an indexer.</summary>
    public sealed class RangeIndexer
    {
        readonly Func<object, object, XlRange> get;
        public RangeIndexer(Func<object, object, XlRange> get) { this.get = get; }
        public XlRange this[object Cell1, object Cell2 = null] => get(Cell1, Cell2);
    }

    /// <summary>Range.End[direction].</summary>
    public sealed class EndIndexer
    {
        readonly RangeClass range;
        public EndIndexer(RangeClass range) { this.range = range; }
        public XlRange this[XlDirection Direction] => range.get_End(Direction);
    }

    /// <summary>Range.Characters[start, length].</summary>
    public sealed class CharactersIndexer
    {
        readonly RangeClass range;
        public CharactersIndexer(RangeClass range) { this.range = range; }
        public Characters this[object Start = null, object Length = null] => range.get_Characters(Start, Length);
    }

    internal static class Errors
    {
        public static COMException Com(string message) => new COMException(message, unchecked((int)0x800A03EC));
    }

    public class RangeClass : XlRange
    {
        internal readonly WorksheetClass Sheet;
        internal readonly Area Area;
        internal readonly RangeKind Kind;

        public RangeClass(WorksheetClass sheet, Area area, RangeKind kind = RangeKind.Cells)
        {
            Sheet = sheet;
            Area = area;
            Kind = kind;
        }

        ApplicationClass App => Sheet.Book?.App;
        RangeClass At(int row, int col) => new RangeClass(Sheet, new Area(row, col, row, col));
        RangeClass Of(Area a, RangeKind kind = RangeKind.Cells) => new RangeClass(Sheet, a, kind);
        bool Single => Area.Rows == 1 && Area.Columns == 1;

        public Application Application => App;
        public Worksheet Worksheet => Sheet;
        public int Row => Area.Row1;
        public int Column => Area.Col1;

        public int Count
        {
            get
            {
                if (Kind == RangeKind.Rows) return Area.Rows;
                if (Kind == RangeKind.Columns) return Area.Columns;
                // A range of more than int.MaxValue cells gives int.MaxValue here, unlike Excel,
                // where Count raises an overflow error on such a range and CountLarge has to be
                // used.
                return (int)Math.Min(int.MaxValue, (long)Area.Rows * Area.Columns);
            }
        }

        // ---- values ----

        // A formula that is one cell's reference, as =Startup!B1.
        static readonly System.Text.RegularExpressions.Regex OneCell =
            new System.Text.RegularExpressions.Regex(@"^=((?:'(?:[^']|'')+'|[A-Za-z_][A-Za-z0-9_.]*)!)?\$?[A-Z]{1,3}\$?\d+$");

        object Read(int row, int col, bool value2)
        {
            var c = Sheet.GetCell(row, col);
            // Such a formula shows the value of the cell it names; other formulas are not calculated.
            if (c != null && c.Value == null && c.Formula != null && OneCell.IsMatch(c.Formula))
            {
                var target = Sheet.Resolve(c.Formula.Substring(1));
                return target.Read(target.Area.Row1, target.Area.Col1, value2);
            }
            if (c == null || c.Value == null) return null;
            if (c.Value is DateTime)
                return value2 ? (object)((DateTime)c.Value).ToOADate() : c.Value;
            if (!value2 && c.Value is double && Format.IsDate(Sheet.StyleAt(row, col).NumberFormat))
            {
                try { return DateTime.FromOADate((double)c.Value); } catch (ArgumentException) { }
            }
            return c.Value;
        }

        object ReadAll(Func<int, int, object> read)
        {
            if (Single) return read(Area.Row1, Area.Col1);
            var arr = Array.CreateInstance(typeof(object), new[] { Area.Rows, Area.Columns }, new[] { 1, 1 });
            foreach (var kv in Sheet.CellsIn(Area))
            {
                int r = WorksheetClass.KeyRow(kv.Key), c = WorksheetClass.KeyCol(kv.Key);
                arr.SetValue(read(r, c), r - Area.Row1 + 1, c - Area.Col1 + 1);
            }
            return arr;
        }

        /// <summary>Writes a scalar to every cell or an array cell by cell.</summary>
        void WriteAll(object v, Action<int, int, object> write)
        {
            Sheet.Book?.EndCutCopy();
            var arr = v as Array;
            if (arr != null && arr.Rank == 2)
            {
                int lr = arr.GetLowerBound(0), lc = arr.GetLowerBound(1);
                // An array smaller than the range leaves the other cells untouched, unlike Excel,
                // which fills them with #N/A; a larger array is cut to the range, as in Excel.
                int rows = Math.Min(Area.Rows, arr.GetLength(0)), cols = Math.Min(Area.Columns, arr.GetLength(1));
                for (int r = 0; r < rows; r++)
                    for (int c = 0; c < cols; c++)
                        write(Area.Row1 + r, Area.Col1 + c, arr.GetValue(lr + r, lc + c));
            }
            else if (arr != null && arr.Rank == 1 && !(v is string))
            {
                int l = arr.GetLowerBound(0);
                // A one-dimensional array is written into the first row only, unlike Excel, which
                // repeats it in every row of the range.
                for (int c = 0; c < Math.Min(Area.Columns, arr.Length); c++)
                    write(Area.Row1, Area.Col1 + c, arr.GetValue(l + c));
            }
            else
            {
                if (Arg.Missing(v) || (v is string && ((string)v).Length == 0))
                {
                    foreach (var kv in Sheet.CellsIn(Area))
                        write(WorksheetClass.KeyRow(kv.Key), WorksheetClass.KeyCol(kv.Key), null);
                }
                else
                    for (int r = Area.Row1; r <= Area.Row2; r++)
                        for (int c = Area.Col1; c <= Area.Col2; c++)
                            write(r, c, v);
            }
        }

        static readonly System.Text.RegularExpressions.Regex Number =
            new System.Text.RegularExpressions.Regex(@"^[+-]?(\d+\.?\d*|\.\d+)([eE][+-]?\d+)?$");

        /// <summary>Stores what is typed into a cell: "=..." becomes a formula, numeric text a number (unless the format is text).</summary>
        internal void Put(int row, int col, object v)
        {
            v = Arg.CellValue(v);
            var s = v as string;
            if (s != null && s.Length == 0) v = s = null;
            if (v == null)
            {
                var old = Sheet.GetCell(row, col);
                if (old != null) { old.Value = null; old.Formula = null; old.Runs = null; Sheet.Tidy(row, col); }
                return;
            }
            var cell = Sheet.CellAt(row, col);
            cell.Runs = null;
            cell.Formula = null;
            if (s != null)
            {
                double d;
                if (s.Length > 1 && s[0] == '=') { cell.Formula = s; cell.Value = null; return; }
                if (s[0] == '\'') { cell.Value = s.Substring(1); return; }
                // Only plain invariant-culture numbers such as -1.5e3 become numbers, and text
                // such as "1,000", "50%" or a date stays text, unlike Excel, which converts such
                // entries.
                if (Sheet.StyleAt(row, col).NumberFormat != "@" && Number.IsMatch(s) &&
                    double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out d))
                { cell.Value = d; return; }
            }
            cell.Value = v;
            if (v is DateTime && Sheet.StyleAt(row, col).NumberFormat == "General")
            {
                cell.Style = Sheet.StyleAt(row, col).Clone();
                cell.Style.NumberFormat = "m/d/yyyy";
            }
        }

        public object Value2
        {
            get { return ReadAll((r, c) => Read(r, c, true)); }
            set { WriteAll((object)value, Put); }
        }

        public dynamic Value
        {
            get { return ReadAll((r, c) => Read(r, c, false)); }
            set { WriteAll((object)value, Put); }
        }

        public dynamic get_Value(object RangeValueDataType = null) => Value;

        public void set_Value(object RangeValueDataType, object value) => Value = value;

        /// <summary>
        /// This is always the first cell's text, unlike Excel, which gives null when the cells show
        /// different texts and "#" signs where the column is too narrow.
        /// </summary>
        public dynamic Text => Format.Text(Read(Area.Row1, Area.Col1, true), Sheet.StyleAt(Area.Row1, Area.Col1).NumberFormat);

        public dynamic Formula
        {
            get
            {
                return ReadAll((r, c) =>
                {
                    var cell = Sheet.GetCell(r, c);
                    if (cell == null) return "";
                    if (cell.Formula != null) return cell.Formula;
                    var v = Read(r, c, true);
                    return v is double ? ((double)v).ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(v, CultureInfo.InvariantCulture);
                });
            }
            set { WriteAll((object)value, Put); }
        }

        /// <summary>
        /// Only the first cell is looked at, unlike Excel, which answers null for a range that
        /// mixes formulas and constants.
        /// </summary>
        public dynamic HasFormula => Sheet.GetCell(Area.Row1, Area.Col1)?.Formula != null;

        // ---- shape of the range ----

        public XlRange Cells => Of(Area, RangeKind.Cells);
        public XlRange Rows => Of(Area, RangeKind.Rows);
        public XlRange Columns => Of(Area, RangeKind.Columns);
        public XlRange EntireRow => Of(new Area(Area.Row1, 1, Area.Row2, Area.MaxColumns));
        public XlRange EntireColumn => Of(new Area(1, Area.Col1, Area.MaxRows, Area.Col2));

        /// <summary>rng[row, col] relative to the range's first cell (column as number or letters); rng[i] walks cells, rows or columns.</summary>
        [System.Runtime.CompilerServices.IndexerName("_Default")]
        public dynamic this[object RowIndex, object ColumnIndex = null]
        {
            get { return get_Item(RowIndex, ColumnIndex); }
            set { object v = value; get_Item(RowIndex, ColumnIndex).Value2 = v is RangeClass ? ((RangeClass)v).Value2 : v; }
        }

        public RangeIndexer Item => new RangeIndexer((r, c) => get_Item(r, c));

        public XlRange get_Item(object RowIndex, object ColumnIndex = null)
        {
            if (!Arg.Missing(ColumnIndex))
            {
                int col = ColumnIndex is string ? CellAddress.ColumnNumber((string)ColumnIndex) : Arg.Int(ColumnIndex, 1);
                return At(Area.Row1 + Arg.Int(RowIndex, 1) - 1, Area.Col1 + col - 1);
            }
            if (RowIndex is string)
                return Sheet.Resolve(RowIndex);
            int i = Arg.Int(RowIndex, 1);
            if (Kind == RangeKind.Rows)
                return Of(new Area(Area.Row1 + i - 1, Area.Col1, Area.Row1 + i - 1, Area.Col2), RangeKind.Rows);
            if (Kind == RangeKind.Columns)
                return Of(new Area(Area.Row1, Area.Col1 + i - 1, Area.Row2, Area.Col1 + i - 1), RangeKind.Columns);
            int w = Area.Columns;
            return At(Area.Row1 + (i - 1) / w, Area.Col1 + (i - 1) % w);
        }

        /// <summary>rng.Range["A1"]: an address relative to this range's first cell.</summary>
        public RangeIndexer Range => new RangeIndexer(get_Range);

        public XlRange get_Range(object Cell1, object Cell2 = null)
        {
            var r = Sheet.Resolve(Cell1, Cell2) as RangeClass;
            if (Cell1 is RangeClass || (Cell1 is string && ((string)Cell1).Contains("!"))) return r;
            var a = r.Area;
            return Of(new Area(a.Row1 + Area.Row1 - 1, a.Col1 + Area.Col1 - 1, a.Row2 + Area.Row1 - 1, a.Col2 + Area.Col1 - 1));
        }

        public XlRange get_Offset(object RowOffset = null, object ColumnOffset = null)
        {
            int dr = Arg.Int(RowOffset, 0), dc = Arg.Int(ColumnOffset, 0);
            // No bounds check is made, so an offset past the sheet's edge gives an area outside
            // the sheet, unlike Excel, which raises an error.
            return Of(new Area(Area.Row1 + dr, Area.Col1 + dc, Area.Row2 + dr, Area.Col2 + dc), Kind);
        }

        public EndIndexer End => new EndIndexer(this);

        /// <summary>Ctrl+arrow: to the edge of the block of filled cells, or to the next filled cell.</summary>
        public XlRange get_End(XlDirection Direction)
        {
            int dr = 0, dc = 0;
            switch (Direction)
            {
                case XlDirection.xlDown: dr = 1; break;
                case XlDirection.xlUp: dr = -1; break;
                case XlDirection.xlToRight: dc = 1; break;
                default: dc = -1; break;
            }
            int r = Area.Row1, c = Area.Col1;
            Func<int, int, bool> filled = (rr, cc) => { var x = Sheet.GetCell(rr, cc); return x != null && (x.Value != null || x.Formula != null); };
            Func<int, int, bool> inside = (rr, cc) => rr >= 1 && cc >= 1 && rr <= Area.MaxRows && cc <= Area.MaxColumns;
            if (!inside(r + dr, c + dc)) return At(r, c);
            if (filled(r, c) && filled(r + dr, c + dc))
            {
                while (inside(r + dr, c + dc) && filled(r + dr, c + dc)) { r += dr; c += dc; }
                return At(r, c);
            }
            // jump to the next filled cell; the last cell of the sheet when none is left in that direction
            var keys = Sheet.Grid.Where(kv => kv.Value.Value != null || kv.Value.Formula != null).Select(kv => kv.Key);
            int best = -1;
            foreach (long k in keys)
            {
                int kr = WorksheetClass.KeyRow(k), kc = WorksheetClass.KeyCol(k);
                if (dr != 0 && kc == c && (kr - r) * dr > 0) { int d = Math.Abs(kr - r); if (best < 0 || d < best) best = d; }
                if (dc != 0 && kr == r && (kc - c) * dc > 0) { int d = Math.Abs(kc - c); if (best < 0 || d < best) best = d; }
            }
            if (best > 0) return At(r + dr * best, c + dc * best);
            if (dr > 0) return At(Area.MaxRows, c);
            if (dr < 0) return At(1, c);
            return dc > 0 ? At(r, Area.MaxColumns) : At(r, 1);
        }

        public IEnumerator GetEnumerator()
        {
            int n = Count;
            for (int i = 1; i <= n; i++) yield return get_Item(i);
        }

        // ---- merge ----

        public XlRange MergeArea
        {
            get
            {
                var m = Sheet.MergeAt(Area.Row1, Area.Col1);
                return m.HasValue ? Of(m.Value) : At(Area.Row1, Area.Col1);
            }
        }

        public void Merge(object Across = null)
        {
            if (Arg.Bool(Across, false))
            {
                for (int r = Area.Row1; r <= Area.Row2; r++) Of(new Area(r, Area.Col1, r, Area.Col2)).Merge();
                return;
            }
            Sheet.Merges.RemoveAll(m => m.Intersects(Area));
            if (Single) return;
            foreach (var kv in Sheet.CellsIn(Area).ToList())
            {
                int r = WorksheetClass.KeyRow(kv.Key), c = WorksheetClass.KeyCol(kv.Key);
                if (r == Area.Row1 && c == Area.Col1) continue;
                kv.Value.Value = null; kv.Value.Formula = null;
                Sheet.Tidy(r, c);
            }
            Sheet.Merges.Add(Area);
        }

        public void UnMerge() => Sheet.Merges.RemoveAll(m => m.Intersects(Area));

        /// <summary>
        /// This is true as soon as any merge overlaps the range, unlike Excel, which gives null
        /// when the range is only partly merged.
        /// </summary>
        public object MergeCells => Sheet.Merges.Any(m => m.Intersects(Area));

        // ---- find ----

        internal sealed class FindSettings
        {
            public RangeClass Scope;
            public string What;
            public bool Formulas, Whole, ByColumns, MatchCase;
        }

        public XlRange Find(object What, object After = null, object LookIn = null, object LookAt = null, object SearchOrder = null,
            XlSearchDirection SearchDirection = XlSearchDirection.xlNext, object MatchCase = null, object MatchByte = null,
            object SearchFormat = null)
        {
            // An omitted LookIn, LookAt or SearchOrder always falls back to a fixed default,
            // unlike Excel, which reuses the values of the previous Find. SearchDirection,
            // MatchByte and SearchFormat are ignored, so xlPrevious still searches forward.
            var f = new FindSettings
            {
                Scope = this,
                What = Convert.ToString(What, CultureInfo.InvariantCulture) ?? "",
                Formulas = Arg.Int(LookIn, (int)XlFindLookIn.xlFormulas) == (int)XlFindLookIn.xlFormulas,
                Whole = Arg.Int(LookAt, (int)XlLookAt.xlPart) == (int)XlLookAt.xlWhole,
                ByColumns = Arg.Int(SearchOrder, (int)XlSearchOrder.xlByRows) == (int)XlSearchOrder.xlByColumns,
                MatchCase = Arg.Bool(MatchCase, false)
            };
            if (App != null) App.LastFind = f;
            return Search(f, After as RangeClass);
        }

        public XlRange FindNext(object After = null)
        {
            var f = App?.LastFind;
            if (f == null || f.Scope.Sheet != Sheet) return null;
            return Search(f, After as RangeClass);
        }

        static XlRange Search(FindSettings f, RangeClass after)
        {
            var scope = f.Scope;
            var cells = scope.Sheet.CellsIn(scope.Area)
                .Select(kv => new { r = WorksheetClass.KeyRow(kv.Key), c = WorksheetClass.KeyCol(kv.Key), cell = kv.Value })
                .Where(x => Matches(f, scope.Sheet, x.r, x.c, x.cell))
                .OrderBy(x => f.ByColumns ? x.c : x.r).ThenBy(x => f.ByColumns ? x.r : x.c)
                .ToList();
            if (cells.Count == 0) return null;
            int ar = after != null ? after.Area.Row1 : scope.Area.Row1, ac = after != null ? after.Area.Col1 : scope.Area.Col1;
            foreach (var x in cells)
            {
                bool later = f.ByColumns ? (x.c > ac || (x.c == ac && x.r > ar)) : (x.r > ar || (x.r == ar && x.c > ac));
                if (later) return scope.At(x.r, x.c);
            }
            return scope.At(cells[0].r, cells[0].c);
        }

        static bool Matches(FindSettings f, WorksheetClass sheet, int r, int c, Cell cell)
        {
            var texts = new List<string>();
            if (f.Formulas && cell.Formula != null) texts.Add(cell.Formula);
            else if (cell.Value != null)
            {
                texts.Add(cell.Value is double ? ((double)cell.Value).ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(cell.Value, CultureInfo.InvariantCulture));
                texts.Add(Convert.ToString(Format.Text(cell.Value, sheet.StyleAt(r, c).NumberFormat)));
            }
            var cmp = f.MatchCase ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
            foreach (var t in texts)
            {
                if (t == null) continue;
                if (f.Whole ? string.Equals(t, f.What, cmp) : (f.What.Length > 0 && t.IndexOf(f.What, cmp) >= 0)) return true;
            }
            return false;
        }

        public XlRange SpecialCells(XlCellType Type, object Value = null)
        {
            // Type and Value are ignored, so only cells with comments are found, whatever cell
            // type is asked for, unlike Excel.
            var hits = Sheet.CellsIn(Area).Where(kv => kv.Value.Comment != null).ToList();
            if (hits.Count == 0) throw Errors.Com("No cells were found.");
            var a = new Area(WorksheetClass.KeyRow(hits[0].Key), WorksheetClass.KeyCol(hits[0].Key), WorksheetClass.KeyRow(hits[0].Key), WorksheetClass.KeyCol(hits[0].Key));
            // The result is the rectangle around all hits, so the cells between them come along,
            // unlike Excel, which returns only the matching cells as separate areas.
            foreach (var kv in hits) a = a.Union(new Area(WorksheetClass.KeyRow(kv.Key), WorksheetClass.KeyCol(kv.Key), WorksheetClass.KeyRow(kv.Key), WorksheetClass.KeyCol(kv.Key)));
            return Of(a);
        }

        // ---- insert / delete / clear ----

        bool ShiftsRows(object shift, bool insert)
        {
            if (Area.WholeRows) return true;
            if (Area.WholeColumns) return false;
            if (Arg.Missing(shift)) return Area.Columns >= Area.Rows;
            int s = Convert.ToInt32(shift, CultureInfo.InvariantCulture);
            return insert ? s == (int)XlInsertShiftDirection.xlShiftDown : s == (int)XlDeleteShiftDirection.xlShiftUp;
        }

        public object Insert(object Shift = null, object CopyOrigin = null)
        {
            bool rows = ShiftsRows(Shift, true);
            var clip = App?.Clipboard;
            if (clip != null && clip.Sheet.Book == Sheet.Book)
            {
                App.Clipboard = null;
                InsertCopied(clip, rows);
                return true;
            }
            InsertBlank(rows, rows ? Area.Rows : Area.Columns);
            return true;
        }

        void InsertBlank(bool rows, int count)
        {
            if (rows) Sheet.Shift(true, Area.Row1, count, Area.WholeRows ? 1 : Area.Col1, Area.WholeRows ? Area.MaxColumns : Area.Col2);
            else Sheet.Shift(false, Area.Col1, count, Area.WholeColumns ? 1 : Area.Row1, Area.WholeColumns ? Area.MaxRows : Area.Row2);
        }

        // Insert Copied (or Cut) Cells: makes room for the clipboard's cells here and puts them in.
        void InsertCopied(Clip clip, bool rows)
        {
            var src = clip.Area;
            int at = rows ? Area.Row1 : Area.Col1;
            var target = rows
                ? new Area(at, Area.WholeRows ? 1 : Area.Col1, at + src.Rows - 1, Area.WholeRows ? Area.MaxColumns : Area.Col1 + src.Columns - 1)
                : new Area(Area.WholeColumns ? 1 : Area.Row1, at, Area.WholeColumns ? Area.MaxRows : Area.Row1 + src.Rows - 1, at + src.Columns - 1);
            var t = Of(target);
            if (clip.Cut && clip.Sheet == Sheet)
            {
                // moving, as Excel does: room at the target, the references to the cut cells pointed at their new place, the
                // cells (and the hidden state of whole rows or columns) moved there, then the gap they leave closed
                int n = rows ? src.Rows : src.Columns;
                t.InsertBlank(rows, n);
                Area from;
                src.Shift(rows, at, n, rows ? target.Col1 : target.Row1, rows ? target.Col2 : target.Row2, out from);
                int dr = target.Row1 - from.Row1, dc = target.Col1 - from.Col1;
                foreach (var s in Sheet.Book.SheetList)
                    foreach (var cell in s.Grid.Values)
                        if (cell.Formula != null) cell.Formula = Formulas.Move(cell.Formula, s, Sheet, from, dr, dc);
                new Clip(Of(from), true).PasteInto(t, XlPasteType.xlPasteAll, false);
                var hidden = rows ? Sheet.HiddenRows : Sheet.HiddenColumns;
                if (rows ? from.WholeRows : from.WholeColumns)
                    for (int i = 0; i < n; i++)
                        if (hidden.Remove((rows ? from.Row1 : from.Col1) + i)) hidden.Add(at + i);
                Of(from).Delete(rows ? (object)XlDeleteShiftDirection.xlShiftUp : XlDeleteShiftDirection.xlShiftToLeft);
                return;
            }
            if (clip.Cut)
                new RangeClass(clip.Sheet, src).Clear();
            t.InsertBlank(rows, rows ? src.Rows : src.Columns);
            clip.PasteInto(t, XlPasteType.xlPasteAll, false);
        }

        public object Delete(object Shift = null)
        {
            bool rows = ShiftsRows(Shift, false);
            if (rows) Sheet.Shift(true, Area.Row1, -Area.Rows, Area.WholeRows ? 1 : Area.Col1, Area.WholeRows ? Area.MaxColumns : Area.Col2);
            else Sheet.Shift(false, Area.Col1, -Area.Columns, Area.WholeColumns ? 1 : Area.Row1, Area.WholeColumns ? Area.MaxRows : Area.Row2);
            return true;
        }

        public object Clear()
        {
            Sheet.Book?.EndCutCopy();
            foreach (var kv in Sheet.CellsIn(Area).ToList()) Sheet.Grid.Remove(kv.Key);
            if (Area.WholeRows) for (int r = Area.Row1; r <= Area.Row2; r++) Sheet.RowStyles.Remove(r);
            if (Area.WholeColumns) for (int c = Area.Col1; c <= Area.Col2; c++) Sheet.ColumnStyles.Remove(c);
            Sheet.Merges.RemoveAll(m => m.Intersects(Area));
            Sheet.RemoveValidations(Area);
            return true;
        }

        public object ClearContents()
        {
            WriteAll(null, Put);
            return true;
        }

        public object ClearComments()
        {
            foreach (var kv in Sheet.CellsIn(Area).ToList())
            {
                kv.Value.Comment = null;
                Sheet.Tidy(WorksheetClass.KeyRow(kv.Key), WorksheetClass.KeyCol(kv.Key));
            }
            return true;
        }

        // ---- copy / cut / paste ----

        public object Copy(object Destination = null)
        {
            var clip = new Clip(this, false);
            var dest = Destination as RangeClass;
            if (dest == null) { if (App != null) App.Clipboard = clip; return true; }
            clip.PasteInto(dest, XlPasteType.xlPasteAll, false);
            return true;
        }

        public object Cut(object Destination = null)
        {
            var clip = new Clip(this, true);
            var dest = Destination as RangeClass;
            if (dest == null) { if (App != null) App.Clipboard = clip; return true; }
            Clear();
            clip.PasteInto(dest, XlPasteType.xlPasteAll, false);
            return true;
        }

        public object PasteSpecial(XlPasteType Paste = XlPasteType.xlPasteAll,
            XlPasteSpecialOperation Operation = XlPasteSpecialOperation.xlPasteSpecialOperationNone,
            object SkipBlanks = null, object Transpose = null)
        {
            // Operation and SkipBlanks are ignored, so no arithmetic paste is done and blank
            // source cells are not skipped, unlike Excel.
            App?.PasteClipboard(this, Paste, Arg.Bool(Transpose, false), false);
            return true;
        }

        // ---- selection ----

        public object Select()
        {
            Sheet.SelectionArea = Area;
            Sheet.ActiveRow = Area.Row1;
            Sheet.ActiveColumn = Area.Col1;
            App?.RaiseSheetSelectionChange(Sheet, this);
            return true;
        }

        public object Activate()
        {
            if (!Sheet.SelectionArea.Contains(Area)) return Select();
            Sheet.ActiveRow = Area.Row1;
            Sheet.ActiveColumn = Area.Col1;
            return true;
        }

        // ---- rows and columns ----

        public object AutoFit()
        {
            if (Kind == RangeKind.Columns || Area.WholeColumns)
            {
                var used = Sheet.UsedArea();
                for (int c = Area.Col1; c <= Math.Min(Area.Col2, used.Col2); c++)
                {
                    int len = 0;
                    foreach (var kv in Sheet.CellsIn(new Area(1, c, Area.MaxRows, c)))
                        len = Math.Max(len, Convert.ToString(Format.Text(kv.Value.Value, Sheet.StyleAt(WorksheetClass.KeyRow(kv.Key), c).NumberFormat)).Length);
                    // The width is the length of the longest shown text plus one, capped at 255,
                    // not a measure of the rendered font as in Excel.
                    Sheet.ColumnWidths[c] = len == 0 ? Sheet.DefaultColumnWidth : Math.Min(255, len + 1);
                }
            }
            else
            {
                var used = Sheet.UsedArea();
                for (int r = Area.Row1; r <= Math.Min(Area.Row2, used.Row2); r++)
                {
                    int lines = 1;
                    foreach (var kv in Sheet.CellsIn(new Area(r, 1, r, Area.MaxColumns)))
                    {
                        var text = Convert.ToString(kv.Value.Value) ?? "";
                        int n = text.Split('\n').Length;
                        var st = Sheet.StyleAt(r, WorksheetClass.KeyCol(kv.Key));
                        if (st.WrapText)
                        {
                            double w = Math.Max(1, Sheet.ColumnWidthOf(WorksheetClass.KeyCol(kv.Key)));
                            n = Math.Max(n, (int)Math.Ceiling(text.Length / w));
                        }
                        lines = Math.Max(lines, n);
                    }
                    // The height is the default row height times the largest line count, whatever
                    // the font size, unlike Excel, which measures the text.
                    Sheet.RowHeights[r] = Sheet.DefaultRowHeight * lines;
                }
            }
            return true;
        }

        public dynamic Hidden
        {
            get
            {
                if (Area.WholeColumns && !Area.WholeRows)
                    return Enumerable.Range(Area.Col1, Area.Columns).All(c => Sheet.HiddenColumns.Contains(c));
                if (Area.WholeRows)
                    return Enumerable.Range(Area.Row1, Math.Min(Area.Rows, 100000)).All(r => Sheet.HiddenRows.Contains(r));
                return Sheet.HiddenRows.Contains(Area.Row1) || Sheet.HiddenColumns.Contains(Area.Col1);
            }
            set
            {
                bool h = Convert.ToBoolean((object)value);
                HashSet<int> set;
                int lo, hi;
                if (Area.WholeColumns && !Area.WholeRows) { set = Sheet.HiddenColumns; lo = Area.Col1; hi = Area.Col2; }
                else if (Area.WholeRows) { set = Sheet.HiddenRows; lo = Area.Row1; hi = Area.Row2; }
                else throw Errors.Com("Unable to set the Hidden property of the Range class");
                for (int i = lo; i <= hi; i++) { if (h) set.Add(i); else set.Remove(i); }
            }
        }

        public dynamic RowHeight
        {
            // This is the first row's height only, unlike Excel, which gives null when the rows of
            // the range differ in height.
            get { return Sheet.HiddenRows.Contains(Area.Row1) ? 0.0 : Sheet.RowHeightOf(Area.Row1); }
            set
            {
                double h = Convert.ToDouble((object)value, CultureInfo.InvariantCulture);
                if (Area.WholeColumns) { Sheet.DefaultRowHeight = h; Sheet.RowHeights.Clear(); return; }
                for (int r = Area.Row1; r <= Area.Row2; r++) Sheet.RowHeights[r] = h;
            }
        }

        public dynamic ColumnWidth
        {
            // This is the first column's width only, unlike Excel, which gives null when the
            // columns of the range differ in width.
            get { return Sheet.ColumnWidthOf(Area.Col1); }
            set
            {
                double w = Convert.ToDouble((object)value, CultureInfo.InvariantCulture);
                if (Area.WholeRows) { Sheet.DefaultColumnWidth = w; Sheet.ColumnWidths.Clear(); return; }
                for (int c = Area.Col1; c <= Area.Col2; c++) Sheet.ColumnWidths[c] = w;
            }
        }

        public dynamic Left => Enumerable.Range(1, Area.Col1 - 1).Sum(c => Sheet.HiddenColumns.Contains(c) ? 0 : WorksheetClass.WidthPoints(Sheet.ColumnWidthOf(c)));
        public dynamic Top => Enumerable.Range(1, Area.Row1 - 1).Sum(r => Sheet.HiddenRows.Contains(r) ? 0 : Sheet.RowHeightOf(r));
        public dynamic Height => Enumerable.Range(Area.Row1, Math.Min(Area.Rows, 100000)).Sum(r => Sheet.HiddenRows.Contains(r) ? 0 : Sheet.RowHeightOf(r));
        public dynamic Width => Enumerable.Range(Area.Col1, Area.Columns).Sum(c => Sheet.HiddenColumns.Contains(c) ? 0 : WorksheetClass.WidthPoints(Sheet.ColumnWidthOf(c)));

        // ---- formats ----

        T Style<T>(Func<CellStyle, T> read) => read(Sheet.StyleAt(Area.Row1, Area.Col1));
        internal void SetStyle(Action<CellStyle> change) => Sheet.ApplyStyle(Area, change);

        public dynamic NumberFormat
        {
            // This getter and the other format getters below read the first cell only, unlike
            // Excel, which gives null when the cells of the range differ.
            get { return Style(s => s.NumberFormat); }
            set { string f = Convert.ToString((object)value); SetStyle(s => s.NumberFormat = f); }
        }

        public dynamic NumberFormatLocal
        {
            get { return NumberFormat; }
            set { NumberFormat = value; }
        }

        public dynamic Locked
        {
            get { return Style(s => s.Locked); }
            set { bool v = Convert.ToBoolean((object)value); SetStyle(s => s.Locked = v); }
        }

        public dynamic WrapText
        {
            get { return Style(s => s.WrapText); }
            set { bool v = Convert.ToBoolean((object)value); SetStyle(s => s.WrapText = v); }
        }

        public dynamic ShrinkToFit
        {
            get { return Style(s => s.ShrinkToFit); }
            set { bool v = Convert.ToBoolean((object)value); SetStyle(s => s.ShrinkToFit = v); }
        }

        public dynamic IndentLevel
        {
            get { return Style(s => s.IndentLevel); }
            set { int v = Convert.ToInt32((object)value); SetStyle(s => s.IndentLevel = v); }
        }

        public dynamic HorizontalAlignment
        {
            get { return Style(s => s.HorizontalAlignment); }
            set { int v = Convert.ToInt32((object)value); SetStyle(s => s.HorizontalAlignment = v); }
        }

        public dynamic VerticalAlignment
        {
            get { return Style(s => s.VerticalAlignment); }
            set { int v = Convert.ToInt32((object)value); SetStyle(s => s.VerticalAlignment = v); }
        }

        public Interior Interior => new Interior(this);
        public Font Font => new Font(this, null);
        public Borders Borders => new Borders(this);
        public Validation Validation => new Validation(this);

        // ---- comments, characters, hyperlinks ----

        public Comment Comment => Sheet.GetCell(Area.Row1, Area.Col1)?.Comment;

        public Comment AddComment(object Text = null)
        {
            var cell = Sheet.CellAt(Area.Row1, Area.Col1);
            if (cell.Comment != null) throw Errors.Com("The cell already has a comment.");
            cell.Comment = new Comment(Sheet, Area.Row1, Area.Col1, Arg.Str(Text) ?? "");
            return cell.Comment;
        }

        public CharactersIndexer Characters => new CharactersIndexer(this);

        public Characters get_Characters(object Start = null, object Length = null)
            => new Characters(this, null, Arg.Int(Start, 1), Arg.Missing(Length) ? -1 : Arg.Int(Length, 0));

        public Hyperlinks Hyperlinks => new Hyperlinks(Sheet, this);

        // ---- names and addresses ----

        public dynamic Name
        {
            get { return Sheet.Book?.NameList.FirstOrDefault(n => n.Sheet == Sheet && n.Area.Equals(Area)); }
            set { Sheet.Book?.AddName(Convert.ToString((object)value), Sheet, Area, null); }
        }

        public string Address => get_Address();

        public string get_Address(object RowAbsolute = null, object ColumnAbsolute = null,
            XlReferenceStyle ReferenceStyle = XlReferenceStyle.xlA1, object External = null, object RelativeTo = null)
        {
            string a = CellAddress.Format(Area, Arg.Bool(RowAbsolute, true), Arg.Bool(ColumnAbsolute, true), ReferenceStyle);
            // The sheet name is not quoted here, unlike Excel, which quotes the book and sheet
            // part when the sheet name needs it. RelativeTo is ignored.
            if (Arg.Bool(External, false))
                a = "[" + (Sheet.Book?.Name ?? "") + "]" + Sheet.Name + "!" + a;
            return a;
        }

        public override string ToString() => Sheet.Name + "!" + get_Address();
    }
}
