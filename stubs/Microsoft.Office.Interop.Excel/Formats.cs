// Stand-in for Microsoft.Office.Interop.Excel (Excel's object model), kept in memory; see README.
// Cell formats as the add-in reaches them: Interior, Font, Borders/Border, Characters, Validation, and the display text
// of a value under a number format.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace Microsoft.Office.Interop.Excel
{
    public class Interior
    {
        readonly RangeClass range;
        internal Interior(RangeClass range) { this.range = range; }

        CellStyle Read() => range.Sheet.StyleAt(range.Area.Row1, range.Area.Col1);

        /// <summary>dynamic as with Excel's embedded interop types: the add-in compares it with numbers directly.</summary>
        public dynamic ColorIndex
        {
            // Reads only the top-left cell of the range, unlike Excel, which gives null when the
            // cells of the range hold different fill colors.
            get { var s = Read(); return s.Pattern == (int)XlPattern.xlPatternNone ? -4142 : Palette.ToIndex(s.InteriorColor); }
            set
            {
                int i = Convert.ToInt32((object)value);
                range.SetStyle(s =>
                {
                    if (i == -4142 || i == 0) { s.Pattern = (int)XlPattern.xlPatternNone; s.InteriorColor = 16777215; }
                    else { if (s.Pattern == (int)XlPattern.xlPatternNone) s.Pattern = (int)XlPattern.xlPatternSolid; s.InteriorColor = Palette.ToColor(i); }
                });
            }
        }

        public dynamic Color
        {
            get { return (double)Read().InteriorColor; }
            set
            {
                int c = Convert.ToInt32((object)value);
                range.SetStyle(s => { if (s.Pattern == (int)XlPattern.xlPatternNone) s.Pattern = (int)XlPattern.xlPatternSolid; s.InteriorColor = c; });
            }
        }

        public dynamic Pattern
        {
            get { return Read().Pattern; }
            set { int p = Convert.ToInt32((object)value); range.SetStyle(s => s.Pattern = p); }
        }

        public dynamic PatternColorIndex
        {
            get { return Read().PatternColorIndex; }
            set { int p = Convert.ToInt32((object)value); range.SetStyle(s => s.PatternColorIndex = p); }
        }
    }

    /// <summary>The font of a range, of some characters of a cell, or of a shape's text.</summary>
    public class Font
    {
        readonly Func<FontData> read;
        readonly Action<Action<FontData>> write;

        internal Font(RangeClass range, Characters chars)
        {
            if (chars != null) { read = chars.ReadFont; write = chars.WriteFont; }
            else
            {
                // Every getter of this Font reads the top-left cell only, where Excel gives null
                // for a range whose cells differ in that font property.
                read = () => range.Sheet.StyleAt(range.Area.Row1, range.Area.Col1).Font;
                write = change => range.SetStyle(s => change(s.Font));
            }
        }

        internal Font(Func<FontData> read, Action<Action<FontData>> write) { this.read = read; this.write = write; }

        public dynamic Bold { get { return read().Bold; } set { bool v = Convert.ToBoolean((object)value); write(f => f.Bold = v); } }
        public dynamic Italic { get { return read().Italic; } set { bool v = Convert.ToBoolean((object)value); write(f => f.Italic = v); } }
        public dynamic Strikethrough { get { return read().Strikethrough; } set { bool v = Convert.ToBoolean((object)value); write(f => f.Strikethrough = v); } }
        public dynamic Size { get { return read().Size; } set { double v = Convert.ToDouble((object)value); write(f => f.Size = v); } }
        public dynamic Name { get { return read().Name; } set { string v = Convert.ToString((object)value); write(f => f.Name = v); } }
        public dynamic Color { get { return (double)read().Color; } set { int v = Convert.ToInt32((object)value); write(f => f.Color = v); } }

        public dynamic ColorIndex
        {
            get { return Palette.ToIndex(read().Color); }
            set { int v = Convert.ToInt32((object)value); write(f => f.Color = v < 1 ? 0 : Palette.ToColor(v)); }
        }

        /// <summary>True/false or an XlUnderlineStyle value.</summary>
        public dynamic Underline
        {
            get { return read().Underline; }
            set
            {
                int v = value is bool ? ((bool)value ? (int)XlUnderlineStyle.xlUnderlineStyleSingle : (int)XlUnderlineStyle.xlUnderlineStyleNone) : Convert.ToInt32((object)value);
                write(f => f.Underline = v);
            }
        }
    }

    public class Borders : System.Collections.IEnumerable
    {
        readonly RangeClass range;
        internal Borders(RangeClass range) { this.range = range; }

        public Border this[XlBordersIndex Index] => new Border(range, Index);

        static readonly XlBordersIndex[] Edges = { XlBordersIndex.xlEdgeLeft, XlBordersIndex.xlEdgeTop, XlBordersIndex.xlEdgeBottom, XlBordersIndex.xlEdgeRight };

        /// <summary>All four edges of every cell.</summary>
        public dynamic LineStyle
        {
            // Reads the top edge alone, while Excel's Borders.LineStyle gives null when the
            // borders of the range are not all alike.
            get { return this[XlBordersIndex.xlEdgeTop].LineStyle; }
            set { int v = Convert.ToInt32((object)value); range.SetStyle(s => { foreach (var e in Edges) s.Border(e).LineStyle = v; }); }
        }

        public dynamic Weight
        {
            get { return this[XlBordersIndex.xlEdgeTop].Weight; }
            set { int v = Convert.ToInt32((object)value); range.SetStyle(s => { foreach (var e in Edges) s.Border(e).Weight = v; }); }
        }

        public System.Collections.IEnumerator GetEnumerator() => Edges.Select(e => this[e]).GetEnumerator();
    }

    public class Border
    {
        readonly RangeClass range;
        readonly XlBordersIndex index;
        internal Border(RangeClass range, XlBordersIndex index) { this.range = range; this.index = index; }

        // The cells whose own border 'index' this border of the range is, and the border they store it as.
        IEnumerable<KeyValuePair<Area, XlBordersIndex>> Parts()
        {
            var a = range.Area;
            switch (index)
            {
                case XlBordersIndex.xlEdgeTop: yield return Part(new Area(a.Row1, a.Col1, a.Row1, a.Col2), index); break;
                case XlBordersIndex.xlEdgeBottom: yield return Part(new Area(a.Row2, a.Col1, a.Row2, a.Col2), index); break;
                case XlBordersIndex.xlEdgeLeft: yield return Part(new Area(a.Row1, a.Col1, a.Row2, a.Col1), index); break;
                case XlBordersIndex.xlEdgeRight: yield return Part(new Area(a.Row1, a.Col2, a.Row2, a.Col2), index); break;
                case XlBordersIndex.xlInsideHorizontal:
                    if (a.Rows > 1) yield return Part(new Area(a.Row1, a.Col1, a.Row2 - 1, a.Col2), XlBordersIndex.xlEdgeBottom);
                    break;
                case XlBordersIndex.xlInsideVertical:
                    if (a.Columns > 1) yield return Part(new Area(a.Row1, a.Col1, a.Row2, a.Col2 - 1), XlBordersIndex.xlEdgeRight);
                    break;
                default: yield return Part(a, index); break;
            }
        }

        static KeyValuePair<Area, XlBordersIndex> Part(Area a, XlBordersIndex i) => new KeyValuePair<Area, XlBordersIndex>(a, i);

        BorderData Read()
        {
            var p = Parts().FirstOrDefault();
            BorderData b;
            var st = range.Sheet.StyleAt(p.Key.Row1 == 0 ? range.Area.Row1 : p.Key.Row1, p.Key.Col1 == 0 ? range.Area.Col1 : p.Key.Col1);
            return st.Borders.TryGetValue(p.Key.Row1 == 0 ? index : p.Value, out b) ? b : new BorderData();
        }

        void Write(Action<BorderData> change)
        {
            foreach (var p in Parts().ToList())
            {
                var idx = p.Value;
                range.Sheet.ApplyStyle(p.Key, s => change(s.Border(idx)));
            }
        }

        /// <summary>dynamic, and read back as an XlLineStyle, as the add-in compares it with XlLineStyle values directly.</summary>
        public dynamic LineStyle { get { return (XlLineStyle)Read().LineStyle; } set { int v = Convert.ToInt32((object)value); Write(b => b.LineStyle = v); } }
        public dynamic Weight { get { return Read().Weight; } set { int v = Convert.ToInt32((object)value); Write(b => b.Weight = v); } }
        public dynamic Color { get { return (double)Read().Color; } set { int v = Convert.ToInt32((object)value); Write(b => b.Color = v); } }
        public dynamic ColorIndex { get { return Palette.ToIndex(Read().Color); } set { int v = Convert.ToInt32((object)value); Write(b => b.Color = v < 1 ? 0 : Palette.ToColor(v)); } }
    }

    /// <summary>Some characters of a cell's text (Range.Characters) or of a shape's text (TextFrame.Characters).</summary>
    public class Characters
    {
        readonly RangeClass range;
        readonly Shape shape;
        readonly int start, length;

        internal Characters(RangeClass range, Shape shape, int start, int length)
        {
            this.range = range; this.shape = shape; this.start = Math.Max(1, start); this.length = length;
        }

        string Whole
        {
            get { return shape != null ? shape.Text : Convert.ToString(range.Sheet.GetCell(range.Area.Row1, range.Area.Col1)?.Value, CultureInfo.InvariantCulture) ?? ""; }
            set
            {
                if (shape != null) shape.Text = value;
                else range.Put(range.Area.Row1, range.Area.Col1, value);
            }
        }

        int Len(string text) => length < 0 ? Math.Max(0, text.Length - start + 1) : Math.Max(0, Math.Min(length, text.Length - start + 1));

        public string Text
        {
            get { var t = Whole; return start - 1 >= t.Length ? "" : t.Substring(start - 1, Len(t)); }
            set { Insert(value); }
        }

        public object Count => Len(Whole);

        public Font Font => shape != null ? new Font(() => shape.TextFont, change => change(shape.TextFont)) : new Font(range, this);

        internal FontData ReadFont()
        {
            var cell = range.Sheet.GetCell(range.Area.Row1, range.Area.Col1);
            var run = cell?.Runs?.LastOrDefault(r => r.Start <= start && start < r.Start + r.Length);
            return run != null ? run.Font : range.Sheet.StyleAt(range.Area.Row1, range.Area.Col1).Font;
        }

        internal void WriteFont(Action<FontData> change)
        {
            var cell = range.Sheet.CellAt(range.Area.Row1, range.Area.Col1);
            int len = Len(Whole);
            if (cell.Runs == null) cell.Runs = new List<CharacterRun>();
            var run = cell.Runs.FirstOrDefault(r => r.Start == start && r.Length == len);
            if (run == null)
            {
                run = new CharacterRun { Start = start, Length = len, Font = ReadFont().Clone() };
                cell.Runs.Add(run);
            }
            change(run.Font);
        }

        /// <summary>Replaces these characters with the text.</summary>
        public string Insert(string String)
        {
            var t = Whole;
            int s = Math.Min(start - 1, t.Length);
            Whole = t.Substring(0, s) + String + t.Substring(s + Len(t));
            return Whole;
        }

        public string Delete()
        {
            var t = Whole;
            int s = Math.Min(start - 1, t.Length);
            Whole = t.Substring(0, s) + t.Substring(s + Len(t));
            return Whole;
        }
    }

    /// <summary>The data validation of a range (Range.Validation); rules are kept per area on the sheet.</summary>
    public class Validation
    {
        readonly RangeClass range;
        internal Validation(RangeClass range) { this.range = range; }

        ValidationRule Rule => range.Sheet.ValidationAt(range.Area.Row1, range.Area.Col1);

        ValidationRule Existing
        {
            get { var r = Rule; if (r == null) throw Errors.Com("The range has no data validation."); return r; }
        }

        void Set(Action<ValidationRule> change)
        {
            var rules = range.Sheet.Validations.Where(v => v.Area.Intersects(range.Area)).ToList();
            if (rules.Count == 0) throw Errors.Com("The range has no data validation.");
            foreach (var v in rules) change(v);
        }

        public void Add(XlDVType Type, object AlertStyle = null, object Operator = null, object Formula1 = null, object Formula2 = null)
        {
            range.Sheet.RemoveValidations(range.Area);
            // Only Type and Formula1 are kept: AlertStyle, Operator and Formula2 are ignored,
            // unlike Excel, which stores them on the rule.
            range.Sheet.Validations.Add(new ValidationRule
            {
                Area = range.Area,
                Type = Type,
                Formula1 = Arg.Str(Formula1)
            });
        }

        public void Delete() => range.Sheet.RemoveValidations(range.Area);

        public int Type => (int)Existing.Type;
        public string Formula1 => Existing.Formula1;

        public bool IgnoreBlank { get { return Rule?.IgnoreBlank ?? true; } set { Set(v => v.IgnoreBlank = value); } }
        public bool InCellDropdown { get { return Rule?.InCellDropdown ?? true; } set { Set(v => v.InCellDropdown = value); } }
        public bool ShowError { get { return Rule?.ShowError ?? true; } set { Set(v => v.ShowError = value); } }
        public string ErrorMessage { get { return Rule?.ErrorMessage ?? ""; } set { Set(v => v.ErrorMessage = value); } }
        public string ErrorTitle { get { return Rule?.ErrorTitle ?? ""; } set { Set(v => v.ErrorTitle = value); } }

        /// <summary>Not in Excel's type library: the items of a list validation (Formula1 as a list or a reference), for a host's drop-down.</summary>
        public string[] ListItems()
        {
            var r = Rule;
            if (r == null || r.Type != XlDVType.xlValidateList || r.Formula1 == null) return new string[0];
            string f = r.Formula1.Trim();
            if (f.StartsWith("="))
            {
                try
                {
                    var src = range.Sheet.Resolve(f.Substring(1));
                    return src.Sheet.CellsIn(src.Area).Select(kv => Convert.ToString(kv.Value.Value, CultureInfo.InvariantCulture)).Where(s => !string.IsNullOrEmpty(s)).ToArray();
                }
                catch (System.Runtime.InteropServices.COMException) { return new string[0]; }
            }
            return f.Split(new[] { System.Globalization.CultureInfo.CurrentCulture.TextInfo.ListSeparator, "," }, StringSplitOptions.None).Select(s => s.Trim()).ToArray();
        }
    }

    /// <summary>How a value shows under a number format (Range.Text), for the formats a workbook commonly holds.</summary>
    public static class Format
    {
        public static bool IsDate(string fmt)
        {
            if (string.IsNullOrEmpty(fmt) || fmt == "General" || fmt == "@") return false;
            string f = Regex.Replace(fmt, "\"[^\"]*\"|\\[[^\\]]*\\]|\\\\.", "");
            return Regex.IsMatch(f, "[dDyY]") || Regex.IsMatch(f, "^[hHmMsS:. AP/]+$");
        }

        public static object Text(object value, string fmt)
        {
            if (value == null) return "";
            if (value is bool) return (bool)value ? "TRUE" : "FALSE";
            if (value is string) return value;
            if (value is DateTime) value = ((DateTime)value).ToOADate();
            if (!(value is double)) return Convert.ToString(value, CultureInfo.InvariantCulture);
            double d = (double)value;
            // General shows at most ten decimals and never switches to exponent notation, whereas
            // Excel's General shows about eleven significant digits and turns very large or very
            // small numbers into scientific form.
            if (string.IsNullOrEmpty(fmt) || fmt == "General" || fmt == "@")
                return d.ToString("0.##########", CultureInfo.InvariantCulture);
            // Only the first section serves zero and positive values and the second serves
            // negatives; Excel shows zero with a third section and text with a fourth, and neither
            // is used here.
            string f = fmt.Split(';')[0];
            f = Regex.Replace(f, "\\[[^\\]]*\\]|_.|\\*.", "");
            try
            {
                if (IsDate(fmt))
                {
                    // Bracketed tokens such as Excel's elapsed-hours [h] were stripped above, so
                    // they show nothing here, and Excel's A/P marker is not translated the way
                    // AM/PM is.
                    string nf = Regex.Replace(f, "m+", m => IsMinute(f, m.Index) ? m.Value : m.Value.ToUpperInvariant());
                    nf = nf.Replace("AM/PM", "tt");
                    return DateTime.FromOADate(d).ToString(nf, CultureInfo.InvariantCulture);
                }
                if (d < 0 && fmt.Contains(";"))
                    return Math.Abs(d).ToString(Regex.Replace(fmt.Split(';')[1], "\\[[^\\]]*\\]|_.|\\*.", ""), CultureInfo.InvariantCulture);
                return d.ToString(f, CultureInfo.InvariantCulture);
            }
            catch (FormatException) { return d.ToString(CultureInfo.InvariantCulture); }
            catch (ArgumentException) { return d.ToString(CultureInfo.InvariantCulture); }
        }

        // "m" after h or before s is minutes, otherwise months.
        static bool IsMinute(string f, int i)
        {
            string before = f.Substring(0, i).TrimEnd(':', ' ');
            string after = f.Substring(i).TrimStart('m', 'M').TrimStart(':', ' ');
            return before.EndsWith("h", StringComparison.OrdinalIgnoreCase) || after.StartsWith("s", StringComparison.OrdinalIgnoreCase);
        }
    }
}
