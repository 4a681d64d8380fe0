// Stand-in for Microsoft.Office.Interop.Excel (Excel's object model), kept in memory; see README.
// The in-memory grid: cell areas, A1/R1C1 addresses, cell contents and cell formats.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>A rectangle of cells, 1-based and inclusive.</summary>
    public struct Area
    {
        public const int MaxRows = 1048576;
        public const int MaxColumns = 16384;

        public int Row1, Col1, Row2, Col2;

        public Area(int row1, int col1, int row2, int col2)
        {
            Row1 = Math.Min(row1, row2); Row2 = Math.Max(row1, row2);
            Col1 = Math.Min(col1, col2); Col2 = Math.Max(col1, col2);
        }

        public int Rows => Row2 - Row1 + 1;
        public int Columns => Col2 - Col1 + 1;
        public bool WholeRows => Col1 == 1 && Col2 == MaxColumns;
        public bool WholeColumns => Row1 == 1 && Row2 == MaxRows;
        public bool Contains(int row, int col) => row >= Row1 && row <= Row2 && col >= Col1 && col <= Col2;
        public bool Contains(Area a) => Contains(a.Row1, a.Col1) && Contains(a.Row2, a.Col2);
        public bool Intersects(Area a) => a.Row1 <= Row2 && a.Row2 >= Row1 && a.Col1 <= Col2 && a.Col2 >= Col1;
        public Area Union(Area a) => new Area(Math.Min(Row1, a.Row1), Math.Min(Col1, a.Col1), Math.Max(Row2, a.Row2), Math.Max(Col2, a.Col2));

        /// <summary>This area less another one, as up to four rectangles.</summary>
        public IEnumerable<Area> Subtract(Area a)
        {
            if (!Intersects(a)) { yield return this; yield break; }
            if (a.Row1 > Row1) yield return new Area(Row1, Col1, a.Row1 - 1, Col2);
            if (a.Row2 < Row2) yield return new Area(a.Row2 + 1, Col1, Row2, Col2);
            int r1 = Math.Max(Row1, a.Row1), r2 = Math.Min(Row2, a.Row2);
            if (a.Col1 > Col1) yield return new Area(r1, Col1, r2, a.Col1 - 1);
            if (a.Col2 < Col2) yield return new Area(r1, a.Col2 + 1, r2, Col2);
        }

        /// <summary>
        /// The area after cells were inserted (count &gt; 0) or deleted (count &lt; 0) at row/column 'at', shifting the
        /// band between from..to of the other axis (whole rows or columns when the band is the full axis).
        /// Returns false when the area was deleted completely.
        /// </summary>
        public bool Shift(bool rows, int at, int count, int from, int to, out Area result)
        {
            result = this;
            int lo = rows ? Row1 : Col1, hi = rows ? Row2 : Col2;
            int bandLo = rows ? Col1 : Row1, bandHi = rows ? Col2 : Row2;
            if (bandLo < from || bandHi > to)
                return true;
            if (count > 0)
            {
                if (lo >= at) { lo += count; hi += count; }
                else if (hi >= at) hi += count;
            }
            else
            {
                int d1 = at, d2 = at - count - 1;
                if (hi < d1) { }
                else if (lo > d2) { lo += count; hi += count; }
                else
                {
                    int keepBefore = Math.Max(0, d1 - lo), keepAfter = Math.Max(0, hi - d2);
                    if (keepBefore + keepAfter == 0) return false;
                    lo = Math.Min(lo, d1); hi = lo + keepBefore + keepAfter - 1;
                }
            }
            int max = rows ? MaxRows : MaxColumns;
            hi = Math.Min(hi, max);
            if (lo > max) return false;
            result = rows ? new Area(lo, Col1, hi, Col2) : new Area(Row1, lo, Row2, hi);
            return true;
        }

        public override string ToString() => CellAddress.Format(this, true, true, XlReferenceStyle.xlA1);
    }

    /// <summary>Reading and writing cell addresses.</summary>
    public static class CellAddress
    {
        public static string ColumnName(int col)
        {
            var sb = new StringBuilder();
            while (col > 0) { int m = (col - 1) % 26; sb.Insert(0, (char)('A' + m)); col = (col - 1) / 26; }
            return sb.ToString();
        }

        public static int ColumnNumber(string letters)
        {
            int n = 0;
            foreach (char ch in letters.ToUpperInvariant()) n = n * 26 + (ch - 'A' + 1);
            return n;
        }

        public static string Format(Area a, bool rowAbs, bool colAbs, XlReferenceStyle style)
        {
            // In R1C1 style rowAbs and colAbs are ignored, so the result is always absolute, such
            // as R2C3. Excel writes relative R[n]C[n] parts for an address that is not absolute.
            if (style == XlReferenceStyle.xlR1C1)
            {
                if (a.WholeRows) return a.Rows == 1 ? "R" + a.Row1 : "R" + a.Row1 + ":R" + a.Row2;
                if (a.WholeColumns) return a.Columns == 1 ? "C" + a.Col1 : "C" + a.Col1 + ":C" + a.Col2;
                string one = "R" + a.Row1 + "C" + a.Col1;
                return a.Rows == 1 && a.Columns == 1 ? one : one + ":R" + a.Row2 + "C" + a.Col2;
            }
            string r = rowAbs ? "$" : "", c = colAbs ? "$" : "";
            if (a.WholeRows) return r + a.Row1 + ":" + r + a.Row2;
            if (a.WholeColumns) return c + ColumnName(a.Col1) + ":" + c + ColumnName(a.Col2);
            string first = c + ColumnName(a.Col1) + r + a.Row1;
            return a.Rows == 1 && a.Columns == 1 ? first : first + ":" + c + ColumnName(a.Col2) + r + a.Row2;
        }

        /// <summary>Splits "'Sheet 1'!A1:B2" into sheet name (or null) and the reference.</summary>
        public static string SplitSheet(string text, out string reference)
        {
            text = text.Trim();
            if (text.StartsWith("=")) text = text.Substring(1).Trim();
            int bang = text.LastIndexOf('!');
            if (bang < 0) { reference = text; return null; }
            reference = text.Substring(bang + 1);
            string sheet = text.Substring(0, bang);
            if (sheet.StartsWith("'") && sheet.EndsWith("'") && sheet.Length >= 2)
                sheet = sheet.Substring(1, sheet.Length - 2).Replace("''", "'");
            int bracket = sheet.IndexOf(']');
            if (bracket >= 0) sheet = sheet.Substring(bracket + 1);
            return sheet;
        }

        /// <summary>Parses a reference without sheet name: A1, $A$1:$B$2, A:C, 3:5, R1C1, R1C1:R2C2, R3, C2. Lists (A1,B2) give their bounding area.</summary>
        public static bool TryParse(string reference, out Area area)
        {
            area = default(Area);
            bool any = false;
            // Each part is folded into one bounding rectangle by Union. Excel keeps a list as
            // separate areas, so "A1,C3" holds 2 cells in Excel but the 9 cells of A1:C3 here.
            foreach (string part in reference.Split(','))
            {
                Area a;
                if (!TryParseArea(part.Trim(), out a)) return false;
                area = any ? area.Union(a) : a;
                any = true;
            }
            return any;
        }

        static bool TryParseArea(string text, out Area area)
        {
            area = default(Area);
            string[] ends = text.Split(':');
            if (ends.Length > 2 || ends.Length == 0) return false;
            int r1, c1, r2, c2;
            if (!TryParseEnd(ends[0], out r1, out c1)) return false;
            if (ends.Length == 2) { if (!TryParseEnd(ends[1], out r2, out c2)) return false; }
            else { r2 = r1; c2 = c1; }
            if ((r1 == 0) != (r2 == 0) || (c1 == 0) != (c2 == 0)) return false;
            if (r1 == 0) { r1 = 1; r2 = Area.MaxRows; }
            if (c1 == 0) { c1 = 1; c2 = Area.MaxColumns; }
            if (r2 > Area.MaxRows || c2 > Area.MaxColumns) return false;
            area = new Area(r1, c1, r2, c2);
            return true;
        }

        // One end of an area; 0 for a missing row (whole columns) or column (whole rows).
        static bool TryParseEnd(string s, out int row, out int col)
        {
            row = 0; col = 0;
            s = s.Trim().ToUpperInvariant();
            if (s.Length == 0) return false;
            var m = System.Text.RegularExpressions.Regex.Match(s, @"^R(\d+)C(\d+)$");
            if (m.Success)
            {
                row = int.Parse(m.Groups[1].Value); col = int.Parse(m.Groups[2].Value);
                return row > 0 && col > 0;
            }
            int p = 0;
            if (p < s.Length && s[p] == '$') p++;
            int ls = p;
            while (p < s.Length && s[p] >= 'A' && s[p] <= 'Z') p++;
            string letters = s.Substring(ls, p - ls);
            if (p < s.Length && s[p] == '$') p++;
            string digits = s.Substring(p);
            if (letters.Length > 3) return false;
            if (digits.Length > 0)
            {
                foreach (char ch in digits) if (!char.IsDigit(ch)) return false;
                if (!int.TryParse(digits, out row) || row < 1) return false;
            }
            if (letters.Length > 0) col = ColumnNumber(letters);
            return letters.Length > 0 || digits.Length > 0;
        }
    }

    /// <summary>The font of a cell or of a run of characters.</summary>
    public class FontData
    {
        public string Name = "Calibri";
        public double Size = 11;
        public bool Bold, Italic, Strikethrough;
        public int Underline = (int)XlUnderlineStyle.xlUnderlineStyleNone;
        public int Color;
        public FontData Clone() => (FontData)MemberwiseClone();
    }

    public class BorderData
    {
        public int LineStyle = (int)XlLineStyle.xlLineStyleNone;
        public int Weight = (int)XlBorderWeight.xlThin;
        public int Color;
        public BorderData Clone() => (BorderData)MemberwiseClone();
    }

    /// <summary>The format of a cell, row or column.</summary>
    public class CellStyle
    {
        public string NumberFormat = "General";
        public bool Locked = true;
        public int HorizontalAlignment = (int)XlHAlign.xlHAlignGeneral;
        public int VerticalAlignment = (int)XlVAlign.xlVAlignBottom;
        public bool WrapText, ShrinkToFit;
        public int IndentLevel;
        public int Pattern = (int)XlPattern.xlPatternNone;
        public int InteriorColor = 16777215;
        public int PatternColorIndex = -4105;
        public FontData Font = new FontData();
        public Dictionary<XlBordersIndex, BorderData> Borders = new Dictionary<XlBordersIndex, BorderData>();

        public CellStyle Clone()
        {
            var c = (CellStyle)MemberwiseClone();
            c.Font = Font.Clone();
            c.Borders = new Dictionary<XlBordersIndex, BorderData>();
            foreach (var kv in Borders) c.Borders[kv.Key] = kv.Value.Clone();
            return c;
        }

        public BorderData Border(XlBordersIndex index)
        {
            BorderData b;
            if (!Borders.TryGetValue(index, out b)) Borders[index] = b = new BorderData();
            return b;
        }

        public static readonly CellStyle Default = new CellStyle();
    }

    /// <summary>A run of characters of a cell's text with its own font.</summary>
    public class CharacterRun
    {
        public int Start, Length;
        public FontData Font;
    }

    /// <summary>One cell's content and format.</summary>
    public class Cell
    {
        public object Value;
        public string Formula;
        public CellStyle Style;
        public Comment Comment;
        public Hyperlink Hyperlink;
        public List<CharacterRun> Runs;

        public bool IsEmpty => Value == null && Formula == null && Style == null && Comment == null && Hyperlink == null;

        public Cell Clone(WorksheetClass sheet, int row, int col)
        {
            var c = new Cell { Value = Value, Formula = Formula, Style = Style?.Clone() };
            if (Comment != null) c.Comment = new Comment(sheet, row, col, Comment.TextValue);
            if (Runs != null) { c.Runs = new List<CharacterRun>(); foreach (var r in Runs) c.Runs.Add(new CharacterRun { Start = r.Start, Length = r.Length, Font = r.Font.Clone() }); }
            return c;
        }
    }

    /// <summary>A validation rule on an area (Range.Validation.Add).</summary>
    public class ValidationRule
    {
        public Area Area;
        public XlDVType Type;
        public string Formula1;
        public bool IgnoreBlank = true, InCellDropdown = true, ShowError = true;
        public string ErrorMessage = "", ErrorTitle = "";

        public ValidationRule CloneAt(Area area) { var v = (ValidationRule)MemberwiseClone(); v.Area = area; return v; }
    }

    /// <summary>The 56-colour palette behind ColorIndex, as RGB values in Excel's order (red in the low byte).</summary>
    public static class Palette
    {
        static readonly int[] Rgb =
        {
            0x000000, 0xFFFFFF, 0xFF0000, 0x00FF00, 0x0000FF, 0xFFFF00, 0xFF00FF, 0x00FFFF, 0x800000, 0x008000, 0x000080,
            0x808000, 0x800080, 0x008080, 0xC0C0C0, 0x808080, 0x9999FF, 0x993366, 0xFFFFCC, 0xCCFFFF, 0x660066, 0xFF8080,
            0x0066CC, 0xCCCCFF, 0x000080, 0xFF00FF, 0xFFFF00, 0x00FFFF, 0x800080, 0x800000, 0x008080, 0x0000FF, 0x00CCFF,
            0xCCFFFF, 0xCCFFCC, 0xFFFF99, 0x99CCFF, 0xFF99CC, 0xCC99FF, 0xFFCC99, 0x3366FF, 0x33CCCC, 0x99CC00, 0xFFCC00,
            0xFF9900, 0xFF6600, 0x666699, 0x969696, 0x003366, 0x339966, 0x003300, 0x333300, 0x993300, 0x993366, 0x333399,
            0x333333
        };

        /// <summary>Excel colour value (R + G*256 + B*65536) of a palette index 1..56.</summary>
        public static int ToColor(int index)
        {
            if (index < 1 || index > 56) return index == -4142 ? 16777215 : 0;
            int rgb = Rgb[index - 1];
            int r = (rgb >> 16) & 255, g = (rgb >> 8) & 255, b = rgb & 255;
            return r | (g << 8) | (b << 16);
        }

        /// <summary>The nearest palette index of an Excel colour value.</summary>
        public static int ToIndex(int color)
        {
            int best = 1; long bestD = long.MaxValue;
            int r = color & 255, g = (color >> 8) & 255, b = (color >> 16) & 255;
            for (int i = 1; i <= 56; i++)
            {
                int c = ToColor(i);
                long d = Sq(r - (c & 255)) + Sq(g - ((c >> 8) & 255)) + Sq(b - ((c >> 16) & 255));
                if (d < bestD) { bestD = d; best = i; }
            }
            return best;
        }

        static long Sq(int x) => (long)x * x;
    }

    /// <summary>Conversions of the loosely typed arguments that Excel's methods take.</summary>
    internal static class Arg
    {
        public static bool Missing(object o) => o == null || o is System.Reflection.Missing || o == Type.Missing;

        public static bool Bool(object o, bool dflt) => Missing(o) ? dflt : Convert.ToBoolean(o, CultureInfo.InvariantCulture);

        public static int Int(object o, int dflt) => Missing(o) ? dflt : Convert.ToInt32(o, CultureInfo.InvariantCulture);

        public static double Double(object o, double dflt) => Missing(o) ? dflt : Convert.ToDouble(o, CultureInfo.InvariantCulture);

        public static string Str(object o) => Missing(o) ? null : Convert.ToString(o, CultureInfo.InvariantCulture);

        /// <summary>A value as Excel stores it: numbers as double, dates kept, strings, booleans.</summary>
        public static object CellValue(object v)
        {
            if (v == null || v is DBNull || Missing(v)) return null;
            if (v is string || v is bool || v is double || v is DateTime) return v;
            if (v is byte || v is sbyte || v is short || v is ushort || v is int || v is uint || v is long || v is ulong
                || v is float || v is decimal)
                return Convert.ToDouble(v, CultureInfo.InvariantCulture);
            if (v is Enum) return Convert.ToDouble(Convert.ToInt64(v));
            return v.ToString();
        }
    }
}
