// Stand-in for Microsoft.Office.Interop.Excel (Excel's object model), kept in memory; see README.
// Formula text is kept, not calculated (a formula that is one cell's reference reads that cell, see RangeClass.Read). When rows or columns are inserted or deleted, the cell references inside
// formulas and list-validation sources move with the cells, as in Excel.
using System;
using System.Text.RegularExpressions;

namespace Microsoft.Office.Interop.Excel
{
    internal static class Formulas
    {
        static readonly Regex Reference = new Regex(
            @"(?<![A-Za-z0-9_.$'!])(?:(?<sheet>'(?:[^']|'')+'|[A-Za-z_][A-Za-z0-9_.]*)!)?" +
            @"(?<c1>\$?)(?<col1>[A-Z]{1,3})(?<r1>\$?)(?<row1>\d+)(?::(?<c2>\$?)(?<col2>[A-Z]{1,3})(?<r2>\$?)(?<row2>\d+))?(?![A-Za-z0-9_(!])");

        /// <summary>The formula with the sheet prefix of references to a renamed sheet changed, as Excel does on a rename.</summary>
        public static string Rename(string formula, string oldName, string newName)
        {
            var prefix = new Regex(@"(?<![A-Za-z0-9_.'])(?:" + Regex.Escape(NameClass.Quote(oldName)) + "|'" + Regex.Escape(oldName.Replace("'", "''")) + "')!",
                RegexOptions.IgnoreCase);
            var parts = formula.Split('"');
            for (int i = 0; i < parts.Length; i += 2)
                parts[i] = prefix.Replace(parts[i], NameClass.Quote(newName) + "!");
            return string.Join("\"", parts);
        }

        /// <summary>The formula with its references that lie inside 'area' of 'moved' pointed dr rows and dc columns on, as Excel
        /// does for the references to cells that are cut and inserted elsewhere; 'home' is the sheet the formula sits on.</summary>
        public static string Move(string formula, WorksheetClass home, WorksheetClass moved, Area area, int dr, int dc)
        {
            return Rewrite(formula, home, moved, (m, prefix, a) =>
            {
                if (a.Row1 < area.Row1 || a.Row2 > area.Row2 || a.Col1 < area.Col1 || a.Col2 > area.Col2) return m.Value;
                return prefix + Text(m, new Area(a.Row1 + dr, a.Col1 + dc, a.Row2 + dr, a.Col2 + dc));
            });
        }

        /// <summary>The formula with its references to 'shifted' moved; 'home' is the sheet the formula sits on.</summary>
        public static string Shift(string formula, WorksheetClass home, WorksheetClass shifted, bool rows, int at, int count, int from, int to)
        {
            return Rewrite(formula, home, shifted, (m, prefix, a) =>
            {
                if (a.Row1 < 1 || a.Row2 < 1 || a.Row1 > Area.MaxRows || a.Row2 > Area.MaxRows || a.Col1 > Area.MaxColumns || a.Col2 > Area.MaxColumns) return m.Value;
                Area moved;
                if (!a.Shift(rows, at, count, from, to, out moved)) return prefix + "#REF!";
                return prefix + Text(m, moved);
            });
        }

        /// <summary>Each reference outside string literals that points at 'sheet' ('home' when it names none) replaced by 'map',
        /// given the match, its sheet prefix and its area.</summary>
        static string Rewrite(string formula, WorksheetClass home, WorksheetClass sheet, Func<Match, string, Area, string> map)
        {
            if (string.IsNullOrEmpty(formula)) return formula;
            var parts = formula.Split('"');
            for (int i = 0; i < parts.Length; i += 2)
                parts[i] = Reference.Replace(parts[i], m =>
                {
                    var target = home;
                    if (m.Groups["sheet"].Success)
                    {
                        string name = m.Groups["sheet"].Value;
                        if (name.StartsWith("'")) name = name.Substring(1, name.Length - 2).Replace("''", "'");
                        target = home.Book?.FindSheet(name);
                    }
                    if (target != sheet) return m.Value;
                    int col1 = CellAddress.ColumnNumber(m.Groups["col1"].Value), row1 = int.Parse(m.Groups["row1"].Value);
                    bool two = m.Groups["col2"].Success;
                    int col2 = two ? CellAddress.ColumnNumber(m.Groups["col2"].Value) : col1, row2 = two ? int.Parse(m.Groups["row2"].Value) : row1;
                    return map(m, m.Groups["sheet"].Success ? m.Groups["sheet"].Value + "!" : "", new Area(row1, col1, row2, col2));
                });
            return string.Join("\"", parts);
        }

        /// <summary>The reference written for area 'a', keeping the match's "$" marks and its one- or two-cell form.</summary>
        static string Text(Match m, Area a)
        {
            string text = m.Groups["c1"].Value + CellAddress.ColumnName(a.Col1) + m.Groups["r1"].Value + a.Row1;
            if (m.Groups["col2"].Success) text += ":" + m.Groups["c2"].Value + CellAddress.ColumnName(a.Col2) + m.Groups["r2"].Value + a.Row2;
            return text;
        }
    }
}
