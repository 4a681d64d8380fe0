// Stand-in for Microsoft.Office.Interop.Excel (Excel's object model), kept in memory; see README.
// The smaller objects: comments, hyperlinks, shapes, names, windows, WorksheetFunction, AutoCorrect, list objects, and
// the clipboard of Copy/Cut.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.Office.Core;
using XlRange = Microsoft.Office.Interop.Excel.Range;

namespace Microsoft.Office.Interop.Excel
{
    public class Comment
    {
        readonly WorksheetClass sheet;
        internal string TextValue;
        Shape shape;

        internal Comment(WorksheetClass sheet, int row, int col, string text)
        {
            this.sheet = sheet;
            TextValue = text;
        }

        /// <summary>Sets the text (at Start, overwriting or inserting) when Text is given; returns the whole text.</summary>
        public string Text(object Text = null, object Start = null, object Overwrite = null)
        {
            string t = Arg.Str(Text);
            if (t != null)
            {
                int start = Arg.Int(Start, 1);
                if (Arg.Missing(Start)) TextValue = t;
                else
                {
                    int s = Math.Min(Math.Max(0, start - 1), TextValue.Length);
                    int cut = Arg.Bool(Overwrite, false) ? Math.Min(t.Length, TextValue.Length - s) : 0;
                    TextValue = TextValue.Substring(0, s) + t + TextValue.Substring(s + cut);
                }
            }
            return TextValue;
        }

        /// <summary>
        /// The box always sits at 0,0 with a fixed size, unlike Excel, which places a comment's box
        /// beside its cell.
        /// </summary>
        public Shape Shape => shape ?? (shape = new Shape(sheet, "Comment", 0, 0, 108, 59.25f) { TextSource = this });

        public bool Visible { get; set; }

        public void Delete()
        {
            foreach (var kv in sheet.Grid.Where(kv => kv.Value.Comment == this).ToList())
            {
                kv.Value.Comment = null;
                sheet.Tidy(WorksheetClass.KeyRow(kv.Key), WorksheetClass.KeyCol(kv.Key));
            }
        }
    }

    public class Hyperlink
    {
        internal readonly WorksheetClass Sheet;

        internal Hyperlink(WorksheetClass sheet) { Sheet = sheet; }

        internal Hyperlink(WorksheetClass sheet, Hyperlink from)
        {
            Sheet = sheet;
            Address = from.Address; SubAddress = from.SubAddress; ScreenTip = from.ScreenTip; TextToDisplay = from.TextToDisplay;
        }

        public string Address { get; set; }
        public string SubAddress { get; set; }
        public string ScreenTip { get; set; }
        public string TextToDisplay { get; set; }
        public string Name => TextToDisplay ?? Address;

        /// <summary>The cell the hyperlink sits on.</summary>
        public XlRange Range
        {
            get
            {
                foreach (var kv in Sheet.Grid)
                    if (kv.Value.Hyperlink == this)
                    {
                        int r = WorksheetClass.KeyRow(kv.Key), c = WorksheetClass.KeyCol(kv.Key);
                        return Sheet.RangeOf(new Area(r, c, r, c));
                    }
                return null;
            }
        }

        public void Delete()
        {
            foreach (var kv in Sheet.Grid.Where(kv => kv.Value.Hyperlink == this).ToList())
            {
                kv.Value.Hyperlink = null;
                Sheet.Tidy(WorksheetClass.KeyRow(kv.Key), WorksheetClass.KeyCol(kv.Key));
            }
        }
    }

    /// <summary>The hyperlinks of a sheet or of a range.</summary>
    public class Hyperlinks : IEnumerable
    {
        readonly WorksheetClass sheet;
        readonly RangeClass range;

        internal Hyperlinks(WorksheetClass sheet, RangeClass range) { this.sheet = sheet; this.range = range; }

        List<Hyperlink> All()
        {
            var cells = range == null ? sheet.Grid.OrderBy(kv => kv.Key).ToList() : sheet.CellsIn(range.Area).ToList();
            return cells.Where(kv => kv.Value.Hyperlink != null).Select(kv => kv.Value.Hyperlink).ToList();
        }

        public int Count => All().Count;

        public Hyperlink this[object Index] => All()[Convert.ToInt32(Index) - 1];

        /// <summary>Puts a hyperlink on the anchor's first cell; the cell shows TextToDisplay (or the address).</summary>
        public object Add(object Anchor, string Address, object SubAddress = null, object ScreenTip = null, object TextToDisplay = null)
        {
            var a = (RangeClass)Anchor;
            var link = new Hyperlink(a.Sheet)
            {
                Address = Address ?? "",
                SubAddress = Arg.Str(SubAddress) ?? "",
                ScreenTip = Arg.Str(ScreenTip),
                TextToDisplay = Arg.Str(TextToDisplay)
            };
            var cell = a.Sheet.CellAt(a.Area.Row1, a.Area.Col1);
            cell.Hyperlink = link;
            string shown = link.TextToDisplay ?? (link.Address.Length > 0 ? link.Address : link.SubAddress);
            if (cell.Value == null || link.TextToDisplay != null) cell.Value = shown;
            return link;
        }

        public void Delete()
        {
            foreach (var h in All()) h.Delete();
        }

        public IEnumerator GetEnumerator() => All().GetEnumerator();
    }

    public class ColorFormat
    {
        public int RGB { get; set; }
        public int SchemeColor { get; set; }
    }

    public class FillFormat
    {
        public ColorFormat ForeColor { get; } = new ColorFormat();
        public MsoTriState Visible { get; set; } = MsoTriState.msoTrue;
    }

    public class LineFormat
    {
        public ColorFormat ForeColor { get; } = new ColorFormat();
        public MsoTriState Visible { get; set; } = MsoTriState.msoTrue;
    }

    public class TextFrame
    {
        readonly Shape shape;
        internal TextFrame(Shape shape) { this.shape = shape; }

        public Characters Characters(object Start = null, object Length = null)
            => new Characters(null, shape, Arg.Int(Start, 1), Arg.Missing(Length) ? -1 : Arg.Int(Length, 0));

        public XlHAlign HorizontalAlignment { get; set; } = XlHAlign.xlHAlignLeft;
        public XlVAlign VerticalAlignment { get; set; } = XlVAlign.xlVAlignTop;
        public MsoTextOrientation Orientation { get; set; } = MsoTextOrientation.msoTextOrientationHorizontal;
        public bool AutoSize { get; set; }
    }

    /// <summary>A picture, an autoshape or a comment's box on a sheet.</summary>
    public class Shape
    {
        readonly WorksheetClass sheet;
        string text = "";
        internal Comment TextSource;
        internal readonly FontData TextFont = new FontData();
        TextFrame frame;

        internal Shape(WorksheetClass sheet, string name, float left, float top, float width, float height)
        {
            this.sheet = sheet;
            Name = name; Left = left; Top = top; Width = width; Height = height;
        }

        public string Name { get; set; }
        public float Left { get; set; }
        public float Top { get; set; }
        public float Width { get; set; }
        public float Height { get; set; }
        public XlPlacement Placement { get; set; } = XlPlacement.xlFreeFloating;
        /// <summary>Selecting a shape activates its sheet (the stand-in keeps cell selections only).</summary>
        public void Select(object Replace = null) => sheet.Activate();
        /// <summary>The macro a click on the shape runs (the host runs it).</summary>
        public string OnAction { get; set; }
        public MsoAutoShapeType AutoShapeType { get; internal set; }
        /// <summary>The picture file of an AddPicture shape.</summary>
        public string PictureFile { get; internal set; }
        public FillFormat Fill { get; } = new FillFormat();
        public LineFormat Line { get; } = new LineFormat();
        public TextFrame TextFrame => frame ?? (frame = new TextFrame(this));

        internal string Text
        {
            get { return TextSource != null ? TextSource.TextValue : text; }
            set { if (TextSource != null) TextSource.TextValue = value; else text = value; }
        }

        public void ZOrder(MsoZOrderCmd ZOrderCmd)
        {
            // Only msoSendToBack changes anything here, and the other commands such as
            // msoBringToFront are ignored, unlike Excel, which reorders the shape for each of
            // them.
            if (ZOrderCmd == MsoZOrderCmd.msoSendToBack && sheet.ShapeList.Remove(this)) sheet.ShapeList.Insert(0, this);
        }

        public void ScaleHeight(float Factor, MsoTriState RelativeToOriginalSize, object Scale = null)
        {
            // RelativeToOriginalSize and Scale are ignored, so the height is always multiplied
            // from its current value, unlike Excel, where msoTrue scales from the shape's original
            // size.
            Height *= Factor;
        }

        public void Delete()
        {
            sheet.ShapeList.Remove(this);
        }
    }

    public class Shapes : IEnumerable
    {
        readonly WorksheetClass sheet;
        internal Shapes(WorksheetClass sheet) { this.sheet = sheet; }

        public int Count => sheet.ShapeList.Count;

        public Shape Item(object Index)
        {
            if (Index is string)
            {
                var s = sheet.ShapeList.FirstOrDefault(x => string.Equals(x.Name, (string)Index, StringComparison.OrdinalIgnoreCase));
                if (s == null) throw Errors.Com("The item with the specified name wasn't found.");
                return s;
            }
            return sheet.ShapeList[Convert.ToInt32(Index) - 1];
        }

        string NextName(string kind) => kind + " " + (sheet.ShapeList.Count + 1);

        public Shape AddPicture(string Filename, MsoTriState LinkToFile, MsoTriState SaveWithDocument, float Left, float Top,
            float Width, float Height)
        {
            // LinkToFile and SaveWithDocument are ignored, and the shape keeps only the file name,
            // unlike Excel, which links or embeds the picture as asked.
            var s = new Shape(sheet, NextName("Picture"), Left, Top, Width, Height) { PictureFile = Filename };
            if (Width < 0 || Height < 0)
            {
                try
                {
                    using (var img = System.Drawing.Image.FromFile(Filename))
                    {
                        if (Width < 0) s.Width = img.Width * 0.75f;
                        if (Height < 0) s.Height = img.Height * 0.75f;
                    }
                }
                catch (Exception) { if (Width < 0) s.Width = 0; if (Height < 0) s.Height = 0; }
            }
            sheet.ShapeList.Add(s);
            return s;
        }

        public Shape AddShape(MsoAutoShapeType Type, float Left, float Top, float Width, float Height)
        {
            // Every autoshape is named "Rectangle" plus a number, whatever its Type, unlike Excel,
            // which names a shape after its kind.
            var s = new Shape(sheet, NextName("Rectangle"), Left, Top, Width, Height) { AutoShapeType = Type };
            sheet.ShapeList.Add(s);
            return s;
        }

        public IEnumerator GetEnumerator() => sheet.ShapeList.ToList().GetEnumerator();
    }

    /// <summary>A defined name: workbook-level (Sheet null scope) or sheet-level.</summary>
    public class NameClass : Name
    {
        internal readonly WorkbookClass Book;
        internal WorksheetClass Scope;
        internal WorksheetClass Sheet;
        internal Area Area;
        internal string Formula;
        string name;

        internal NameClass(WorkbookClass book, string name)
        {
            Book = book;
            this.name = name;
            Visible = true;
        }

        /// <summary>"Sheet1!name" for a sheet-level name, else the name.</summary>
        public string Name
        {
            get { return Scope == null ? name : Quote(Scope.Name) + "!" + name; }
            set { name = value.Contains("!") ? value.Substring(value.LastIndexOf('!') + 1) : value; }
        }

        internal string LocalName => name;

        public string NameLocal { get { return Name; } set { Name = value; } }

        public object RefersTo
        {
            get { return Sheet != null ? "=" + Quote(Sheet.Name) + "!" + CellAddress.Format(Area, true, true, XlReferenceStyle.xlA1) : Formula; }
            set { Book.SetNameTarget(this, value, Scope); }
        }

        public XlRange RefersToRange
        {
            get
            {
                if (Sheet == null || !Book.SheetList.Contains(Sheet)) throw Errors.Com("The name does not refer to a range.");
                return Sheet.RangeOf(Area);
            }
        }

        public bool Visible { get; set; }

        public void Delete() => Book.NameList.Remove(this);

        internal static string Quote(string sheet) =>
            Regex.IsMatch(sheet, "^[A-Za-z_][A-Za-z0-9_.]*$") ? sheet : "'" + sheet.Replace("'", "''") + "'";

        public override string ToString() => Convert.ToString(RefersTo);
    }

    /// <summary>The names of a workbook (all of them) or of one sheet (its sheet-level names).</summary>
    public class Names : IEnumerable
    {
        readonly WorkbookClass book;
        readonly WorksheetClass sheet;

        internal Names(WorkbookClass book, WorksheetClass sheet) { this.book = book; this.sheet = sheet; }

        List<NameClass> All() => book.NameList.Where(n => sheet == null || n.Scope == sheet).ToList();

        public int Count => All().Count;

        public Name Add(object Name = null, object RefersTo = null, object Visible = null, object MacroType = null,
            object ShortcutKey = null, object Category = null, object NameLocal = null, object CategoryLocal = null,
            object RefersToR1C1 = null, object RefersToR1C1Local = null, object RefersToLocal = null)
        {
            // MacroType, ShortcutKey, Category and CategoryLocal are ignored here, unlike Excel,
            // which stores them with the name.
            string n = Arg.Str(Name) ?? Arg.Str(NameLocal);
            object target = !Arg.Missing(RefersTo) ? RefersTo : !Arg.Missing(RefersToLocal) ? RefersToLocal
                : !Arg.Missing(RefersToR1C1) ? RefersToR1C1 : RefersToR1C1Local;
            var scope = sheet;
            if (n.Contains("!"))
            {
                string rest;
                string sn = CellAddress.SplitSheet(n, out rest);
                scope = book.FindSheet(sn) ?? sheet;
                n = rest;
            }
            var added = book.AddName(n, scope, null, target);
            added.Visible = Arg.Bool(Visible, true);
            return added;
        }

        /// <summary>By 1-based index or by name (sheet-level names also by their short name).</summary>
        public Name Item(object Index = null, object IndexLocal = null, object RefersTo = null)
        {
            object key = !Arg.Missing(Index) ? Index : IndexLocal;
            var all = All();
            if (key is string)
            {
                string k = (string)key;
                var n = all.FirstOrDefault(x => string.Equals(x.Name, k, StringComparison.OrdinalIgnoreCase))
                        ?? all.FirstOrDefault(x => string.Equals(x.LocalName, k, StringComparison.OrdinalIgnoreCase));
                if (n == null) throw Errors.Com("The name " + k + " was not found.");
                return n;
            }
            if (!Arg.Missing(RefersTo))
            {
                string rt = Convert.ToString(RefersTo);
                var n = all.FirstOrDefault(x => string.Equals(Convert.ToString(x.RefersTo), rt, StringComparison.OrdinalIgnoreCase));
                if (n == null) throw Errors.Com("The name was not found.");
                return n;
            }
            return all[Convert.ToInt32(key) - 1];
        }

        public IEnumerator GetEnumerator() => All().GetEnumerator();
    }

    public class Window
    {
        internal readonly WorkbookClass Book;
        internal Window(WorkbookClass book) { Book = book; }

        public Application Application => Book.App;
        /// <summary>
        /// Setting this only stores the flag and freezes nothing, unlike Excel, where True freezes
        /// the panes at the active cell.
        /// </summary>
        public bool FreezePanes { get; set; }
        public bool DisplayGridlines { get; set; } = true;
        public bool Visible { get; set; } = true;
        public XlWindowState WindowState { get; set; } = XlWindowState.xlMaximized;
        public string Caption => Book.Name;

        WorksheetClass Sheet => Book.ActiveSheet as WorksheetClass;

        public XlRange RangeSelection => Sheet?.RangeOf(Sheet.SelectionArea);

        public XlRange ActiveCell => Sheet?.RangeOf(new Area(Sheet.ActiveRow, Sheet.ActiveColumn, Sheet.ActiveRow, Sheet.ActiveColumn));

        public void Activate() => Book.Activate();
    }

    public class Windows : IEnumerable
    {
        readonly Func<IList<Window>> list;
        readonly ApplicationClass app;
        internal Windows(ApplicationClass app, Func<IList<Window>> list) { this.app = app; this.list = list; }

        public Application Application => app;
        public int Count => list().Count;

        public Window this[object Index]
        {
            get
            {
                var l = list();
                if (Index is string) return l.First(w => string.Equals(w.Caption, (string)Index, StringComparison.OrdinalIgnoreCase));
                return l[Convert.ToInt32(Index) - 1];
            }
        }

        public IEnumerator GetEnumerator() => list().GetEnumerator();
    }

    public class WorksheetFunction
    {
        /// <summary>Removes the non-printable characters (codes 0-31) from text.</summary>
        public string Clean(object Arg1)
        {
            string s = Convert.ToString(Arg1, CultureInfo.InvariantCulture) ?? "";
            return new string(s.Where(ch => ch >= 32).ToArray());
        }
    }

    public class AutoCorrect
    {
        public bool ReplaceText { get; set; } = true;
        public bool CorrectSentenceCap { get; set; } = true;
    }

    /// <summary>A table (list object) of a sheet: its name and the area it was made over.</summary>
    public class ListObject
    {
        public string Name { get; set; }
        internal Area Area;
    }

    /// <summary>The tables of a sheet, kept with the sheet and saved with the workbook as table parts.</summary>
    public class ListObjects : IEnumerable
    {
        internal readonly List<ListObject> items = new List<ListObject>();
        public int Count => items.Count;
        public IEnumerator GetEnumerator() => items.GetEnumerator();

        public ListObject Add(XlListObjectSourceType SourceType, object Source, object LinkSource, XlYesNoGuess XlListObjectHasHeaders)
        {
            // SourceType, LinkSource and the headers argument are ignored, and no check is made
            // for a table that overlaps another, unlike Excel, which refuses an overlapping table.
            var table = new ListObject { Name = "Table" + (items.Count + 1), Area = ((RangeClass)Source).Area };
            items.Add(table);
            return table;
        }
    }

    /// <summary>What Copy or Cut took: the cells of an area, kept until pasted or until the workbook changes.</summary>
    internal sealed class Clip
    {
        public readonly WorksheetClass Sheet;
        public readonly Area Area;
        public readonly bool Cut;
        readonly List<KeyValuePair<long, Cell>> cells = new List<KeyValuePair<long, Cell>>();
        readonly List<Area> merges;
        readonly List<ValidationRule> rules;
        readonly Dictionary<int, double> heights = new Dictionary<int, double>();

        public Clip(RangeClass source, bool cut)
        {
            Sheet = source.Sheet;
            Area = source.Area;
            Cut = cut;
            foreach (var kv in Sheet.CellsIn(Area))
            {
                Cell copy = kv.Value.Clone(Sheet, WorksheetClass.KeyRow(kv.Key), WorksheetClass.KeyCol(kv.Key));
                copy.Hyperlink = kv.Value.Hyperlink;
                cells.Add(new KeyValuePair<long, Cell>(kv.Key, copy));
            }
            merges = Sheet.Merges.Where(m => Area.Contains(m)).ToList();
            rules = Sheet.Validations.Where(v => v.Area.Intersects(Area)).Select(v => v.CloneAt(v.Area)).ToList();
            if (Area.WholeRows)
                foreach (var kv in Sheet.RowHeights) if (kv.Key >= Area.Row1 && kv.Key <= Area.Row2) heights[kv.Key] = kv.Value;
        }

        /// <summary>Puts the cells at the destination's first cell (all, values only or formats only; optionally transposed).</summary>
        public void PasteInto(RangeClass dest, XlPasteType type, bool transpose)
        {
            var ds = dest.Sheet;
            int r0 = dest.Area.Row1, c0 = dest.Area.Col1;
            Func<int, int, int[]> map = (r, c) => transpose
                ? new[] { r0 + (c - Area.Col1), c0 + (r - Area.Row1) }
                : new[] { r0 + (r - Area.Row1), c0 + (c - Area.Col1) };
            int rows = transpose ? Area.Columns : Area.Rows, cols = transpose ? Area.Rows : Area.Columns;
            var target = new Area(r0, c0, Math.Min(Area.MaxRows, r0 + rows - 1), Math.Min(Area.MaxColumns, c0 + cols - 1));
            if (type == XlPasteType.xlPasteAll)
            {
                foreach (var kv in ds.CellsIn(target).ToList()) ds.Grid.Remove(kv.Key);
                ds.Merges.RemoveAll(m => m.Intersects(target));
                ds.RemoveValidations(target);
            }
            foreach (var kv in cells)
            {
                int r = WorksheetClass.KeyRow(kv.Key), c = WorksheetClass.KeyCol(kv.Key);
                var p = map(r, c);
                if (p[0] > Area.MaxRows || p[1] > Area.MaxColumns) continue;
                var src = kv.Value;
                if (type == XlPasteType.xlPasteAll)
                {
                    var copy = src.Clone(ds, p[0], p[1]);
                    if (copy.Formula != null && !Cut) copy.Formula = MoveFormula(copy.Formula, p[0] - r, p[1] - c);
                    if (src.Hyperlink != null) copy.Hyperlink = new Hyperlink(ds, src.Hyperlink);
                    ds.Grid[WorksheetClass.Key(p[0], p[1])] = copy;
                }
                else if (type == XlPasteType.xlPasteValues)
                {
                    var cell = ds.CellAt(p[0], p[1]);
                    cell.Value = src.Value; cell.Formula = null;
                    ds.Tidy(p[0], p[1]);
                }
                else
                {
                    var cell = ds.CellAt(p[0], p[1]);
                    cell.Style = src.Style?.Clone();
                    ds.Tidy(p[0], p[1]);
                }
            }
            if (type != XlPasteType.xlPasteValues && !transpose)
            {
                int dr = r0 - Area.Row1, dc = c0 - Area.Col1;
                foreach (var m in merges) ds.Merges.Add(new Area(m.Row1 + dr, m.Col1 + dc, m.Row2 + dr, m.Col2 + dc));
                foreach (var v in rules)
                {
                    var a = new Area(Math.Max(v.Area.Row1, Area.Row1) + dr, Math.Max(v.Area.Col1, Area.Col1) + dc,
                        Math.Min(v.Area.Row2, Area.Row2) + dr, Math.Min(v.Area.Col2, Area.Col2) + dc);
                    ds.Validations.Add(v.CloneAt(a));
                }
                if (Area.WholeRows)
                    foreach (var kv in heights) ds.RowHeights[kv.Key + dr] = kv.Value;
            }
        }

        /// <summary>Moves the relative (no $) A1 references of a formula by the paste offset, as Excel does.</summary>
        internal static string MoveFormula(string formula, int dr, int dc)
        {
            if (dr == 0 && dc == 0) return formula;
            var parts = formula.Split('"');
            for (int i = 0; i < parts.Length; i += 2)
                parts[i] = Regex.Replace(parts[i], @"(?<![A-Za-z0-9_.$])(\$?)([A-Z]{1,3})(\$?)(\d+)(?![A-Za-z0-9_(])", m =>
                {
                    int col = CellAddress.ColumnNumber(m.Groups[2].Value), row = int.Parse(m.Groups[4].Value);
                    if (m.Groups[1].Value == "") col += dc;
                    if (m.Groups[3].Value == "") row += dr;
                    if (col < 1 || row < 1) return "#REF!";
                    return m.Groups[1].Value + CellAddress.ColumnName(col) + m.Groups[3].Value + row;
                });
            return string.Join("\"", parts);
        }
    }
}
