// Stand-in for TX Text Control's tables (TXTextControl.dll): Table, TableCell, TableRow, TableColumn and their
// collections. A table is laid out in the TextControl's text as lines of tab-separated cells; each cell keeps
// its range of the text.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace TXTextControl
{
    public class Table
    {
        internal readonly TextControl Owner;
        internal readonly List<List<TableCell>> RowList = new List<List<TableCell>>();
        // Column widths in twips that were set; other columns take a width from their text.
        internal readonly Dictionary<int, int> Widths = new Dictionary<int, int>();

        internal Table(TextControl owner, List<List<DocumentBuilder.CellLayout>> layout, int offset)
        {
            Owner = owner;
            foreach (var cells in layout)
            {
                var row = new List<TableCell>();
                foreach (var cell in cells)
                    row.Add(new TableCell(this, cell.Start + offset, cell.Length, cell.BackColor));
                RowList.Add(row);
            }
        }

        public TableCellCollection Cells
        {
            get { return new TableCellCollection(this); }
        }

        public TableRowCollection Rows
        {
            get { return new TableRowCollection(this); }
        }

        public TableColumnCollection Columns
        {
            get { return new TableColumnCollection(this); }
        }

        /// <summary>The table that holds this one. Tables nested in HTML cells are kept as cell text, so there is none.</summary>
        public Table OuterMostTable
        {
            get { return null; }
        }

        /// <summary>True when the cell at the input position was made by merging cells.</summary>
        public bool CanSplitCells
        {
            get
            {
                var cell = Cells.GetItem();
                return cell != null && cell.Span > 1;
            }
        }

        /// <summary>True when the input position is in a row below the first, where the table can be split.</summary>
        public bool CanSplit
        {
            get
            {
                var cell = Cells.GetItem();
                return cell != null && cell.Row > 1;
            }
        }

        /// <summary>Merges the selected cells of the row at the input position into its first selected cell.</summary>
        public void MergeCells()
        {
            int selStart = Owner.Box.SelectionStart, selEnd = selStart + Owner.Box.SelectionLength;
            var current = Cells.GetItem();
            if (current == null) return;
            var row = RowList[current.Row - 1];
            var cells = row.Where(c => c.Position <= selEnd && c.Position + c.TextLength >= selStart).ToList();
            if (cells.Count < 2) return;
            var first = cells[0];
            var last = cells[cells.Count - 1];
            string merged = string.Join(" ", cells.Select(c => c.Text).Where(t => t.Length > 0));
            int from = first.Position, to = last.Position + last.TextLength;
            foreach (var cell in cells.Skip(1))
            {
                first.Span += cell.Span;
                row.Remove(cell);
            }
            Owner.EditStructure(from, to - from, merged, first);
            first.TextLength = merged.Length;
        }

        /// <summary>Splits the merged cell at the input position back into single cells.</summary>
        public void SplitCells()
        {
            var cell = Cells.GetItem();
            if (cell == null || cell.Span < 2) return;
            var row = RowList[cell.Row - 1];
            int index = row.IndexOf(cell);
            int end = cell.Position + cell.TextLength;
            int added = cell.Span - 1;
            Owner.EditStructure(end, 0, new string('\t', added), cell);
            for (int i = 1; i <= added; i++)
                row.Insert(index + i, new TableCell(this, end + i, 0, cell.CellFormat.BackColor));
            cell.Span = 1;
        }

        internal IEnumerable<TableCell> AllCells
        {
            get { return RowList.SelectMany(r => r); }
        }

        internal int ColumnCount
        {
            get { return RowList.Count == 0 ? 0 : RowList.Max(r => r.Count); }
        }

        internal int RowOf(TableCell cell)
        {
            return RowList.FindIndex(r => r.Contains(cell)) + 1;
        }

        internal int ColumnOf(TableCell cell)
        {
            int row = RowOf(cell);
            return row == 0 ? 0 : RowList[row - 1].IndexOf(cell) + 1;
        }

        /// <summary>0-based range of a row's text with the line break that ends it.</summary>
        internal void RowRange(List<TableCell> row, out int start, out int length)
        {
            start = row[0].Position;
            int end = row[row.Count - 1].Position + row[row.Count - 1].TextLength;
            string text = Owner.Box.Text;
            if (end < text.Length && text[end] == '\n') end++;
            else if (start > 0 && text[start - 1] == '\n') start--;
            length = end - start;
        }

        /// <summary>Removes a row and its text; a table without rows leaves the document.</summary>
        internal void RemoveRow(List<TableCell> row)
        {
            int start, length;
            RowRange(row, out start, out length);
            RowList.Remove(row);
            Owner.EditStructure(start, length, "", null);
            if (RowList.Count == 0) Owner.TableList.Remove(this);
        }

        /// <summary>Width of a column in twips: as set, or from the longest text in it.</summary>
        internal int WidthOf(int column)
        {
            int width;
            if (Widths.TryGetValue(column, out width)) return width;
            int chars = RowList.Where(r => r.Count >= column).Select(r => r[column - 1].TextLength).DefaultIfEmpty(0).Max();
            return Math.Max(1440, chars * 100 + 200);
        }
    }

    public class TableCell
    {
        private readonly Table table;
        internal int Position;      // 0-based position of the first character in the text
        internal int TextLength;
        internal int Span = 1;      // number of cells merged into this one
        private readonly TableCellFormat format;

        internal TableCell(Table table, int position, int length, Color backColor)
        {
            this.table = table;
            Position = position;
            TextLength = length;
            format = new TableCellFormat(null);
            format.BackColor = backColor;
        }

        /// <summary>1-based row number.</summary>
        public int Row
        {
            get { return table.RowOf(this); }
        }

        /// <summary>1-based column number.</summary>
        public int Column
        {
            get { return table.ColumnOf(this); }
        }

        /// <summary>1-based position of the cell's first character.</summary>
        public int Start
        {
            get { return Position + 1; }
        }

        public int Length
        {
            get { return TextLength; }
        }

        public string Text
        {
            get { return table.Owner.Box.Text.Substring(Position, TextLength); }
            set { table.Owner.ReplaceText(Position, TextLength, value ?? ""); }
        }

        public TableCellFormat CellFormat
        {
            get { return format; }
            set { format.BackColor = value.BackColor; }
        }

        /// <summary>The user's typing does not change a locked cell (see TextControl's key handling).</summary>
        public bool Locked { get; set; }

        public void Select()
        {
            table.Owner.Box.Select(Position, TextLength);
        }
    }

    /// <summary>Format of a cell, or of all cells of a row.</summary>
    public class TableCellFormat
    {
        private readonly List<TableCell> row;
        private Color backColor;

        internal TableCellFormat(List<TableCell> row)
        {
            this.row = row;
        }

        public Color BackColor
        {
            get { return row == null ? backColor : row[0].CellFormat.BackColor; }
            set
            {
                if (row == null) backColor = value;
                else foreach (var cell in row) cell.CellFormat.BackColor = value;
            }
        }
    }

    public class TableCellCollection : IEnumerable
    {
        private readonly Table table;

        internal TableCellCollection(Table table)
        {
            this.table = table;
        }

        public int Count
        {
            get { return table.AllCells.Count(); }
        }

        /// <summary>The cell at a 1-based row and column, or null.</summary>
        public TableCell GetItem(int row, int column)
        {
            if (row < 1 || row > table.RowList.Count) return null;
            var cells = table.RowList[row - 1];
            return column >= 1 && column <= cells.Count ? cells[column - 1] : null;
        }

        /// <summary>The cell that holds the input position, or null.</summary>
        public TableCell GetItem()
        {
            int pos = table.Owner.Box.SelectionStart;
            return table.AllCells.FirstOrDefault(c => pos >= c.Position && pos <= c.Position + c.TextLength);
        }

        public IEnumerator GetEnumerator()
        {
            return table.AllCells.GetEnumerator();
        }
    }

    public class TableRow
    {
        private readonly Table table;
        private readonly List<TableCell> cells;

        internal TableRow(Table table, List<TableCell> cells)
        {
            this.table = table;
            this.cells = cells;
        }

        /// <summary>Format of all cells of the row.</summary>
        public TableCellFormat CellFormat
        {
            get { return new TableCellFormat(cells); }
        }

        public void Select()
        {
            var last = cells[cells.Count - 1];
            table.Owner.Box.Select(cells[0].Position, last.Position + last.TextLength - cells[0].Position);
        }
    }

    public class TableRowCollection : IEnumerable
    {
        private readonly Table table;

        internal TableRowCollection(Table table)
        {
            this.table = table;
        }

        public int Count
        {
            get { return table.RowList.Count; }
        }

        /// <summary>The row with a 1-based number, or null.</summary>
        public TableRow GetItem(int row)
        {
            return row >= 1 && row <= table.RowList.Count ? new TableRow(table, table.RowList[row - 1]) : null;
        }

        /// <summary>The row that holds the input position, or null.</summary>
        public TableRow GetItem()
        {
            var cell = table.Cells.GetItem();
            return cell == null ? null : GetItem(cell.Row);
        }

        /// <summary>Adds empty rows before or after the row at the input position.</summary>
        public bool Add(TableAddPosition position, int count)
        {
            var cell = table.Cells.GetItem();
            if (cell == null) return false;
            int index = cell.Row - 1;
            var row = table.RowList[index];
            int columns = row.Count;
            string line = new string('\t', columns - 1);
            string text = table.Owner.Box.Text;
            int at;
            bool lineBreakFirst = false;
            if (position == TableAddPosition.Before)
            {
                at = row[0].Position;
            }
            else
            {
                var last = row[row.Count - 1];
                at = last.Position + last.TextLength;
                if (at < text.Length && text[at] == '\n') at++;
                else lineBreakFirst = true;
                index++;
            }
            var inserted = string.Concat(Enumerable.Repeat(lineBreakFirst ? "\n" + line : line + "\n", count));
            table.Owner.EditStructure(at, 0, inserted, lineBreakFirst ? row[row.Count - 1] : null);
            for (int r = 0; r < count; r++)
            {
                int pos = at + r * (line.Length + 1) + (lineBreakFirst ? 1 : 0);
                var newRow = new List<TableCell>();
                for (int c = 0; c < columns; c++)
                    newRow.Add(new TableCell(table, pos + c, 0, Color.Empty));
                table.RowList.Insert(index + r, newRow);
            }
            return true;
        }

        /// <summary>Removes the row at the input position.</summary>
        public bool Remove()
        {
            var cell = table.Cells.GetItem();
            if (cell == null) return false;
            table.RemoveRow(table.RowList[cell.Row - 1]);
            return true;
        }

        public IEnumerator GetEnumerator()
        {
            return table.RowList.Select(r => new TableRow(table, r)).ToList().GetEnumerator();
        }
    }

    public class TableColumn
    {
        private readonly Table table;
        private readonly int column;

        internal TableColumn(Table table, int column)
        {
            this.table = table;
            this.column = column;
        }

        /// <summary>Width in the TextControl's PageUnit.</summary>
        public int Width
        {
            get { return (int)Math.Round(table.WidthOf(column) / table.Owner.TwipsPerUnit); }
            set { table.Widths[column] = (int)Math.Round(value * table.Owner.TwipsPerUnit); }
        }
    }

    public class TableColumnCollection : IEnumerable
    {
        private readonly Table table;

        internal TableColumnCollection(Table table)
        {
            this.table = table;
        }

        public int Count
        {
            get { return table.ColumnCount; }
        }

        /// <summary>The column that holds the input position, or null.</summary>
        public TableColumn GetItem()
        {
            var cell = table.Cells.GetItem();
            return cell == null ? null : new TableColumn(table, cell.Column);
        }

        /// <summary>Adds an empty column before or after the column at the input position.</summary>
        public bool Add(TableAddPosition position)
        {
            var current = table.Cells.GetItem();
            if (current == null) return false;
            int column = current.Column;
            foreach (var row in table.RowList)
            {
                if (position == TableAddPosition.Before && column <= row.Count)
                {
                    var cell = row[column - 1];
                    int at = cell.Position;
                    table.Owner.EditStructure(at, 0, "\t", null);
                    row.Insert(column - 1, new TableCell(table, at, 0, Color.Empty));
                }
                else
                {
                    var cell = row[Math.Min(column, row.Count) - 1];
                    int at = cell.Position + cell.TextLength;
                    table.Owner.EditStructure(at, 0, "\t", cell);
                    row.Insert(row.IndexOf(cell) + 1, new TableCell(table, at + 1, 0, Color.Empty));
                }
            }
            return true;
        }

        /// <summary>Removes the column at the input position.</summary>
        public bool Remove()
        {
            var current = table.Cells.GetItem();
            if (current == null) return false;
            int column = current.Column;
            foreach (var row in table.RowList.ToList())
            {
                if (column > row.Count) continue;
                if (row.Count == 1)
                {
                    table.RemoveRow(row);
                    continue;
                }
                var cell = row[column - 1];
                row.Remove(cell);
                if (column <= row.Count)
                    table.Owner.EditStructure(cell.Position, cell.TextLength + 1, "", null);      // the cell and the tab after it
                else
                    table.Owner.EditStructure(cell.Position - 1, cell.TextLength + 1, "", null);  // the tab before it and the cell
            }
            return true;
        }

        public IEnumerator GetEnumerator()
        {
            return Enumerable.Range(1, table.ColumnCount).Select(c => new TableColumn(table, c)).ToList().GetEnumerator();
        }
    }

    public class TableCollection : IEnumerable
    {
        private readonly TextControl owner;

        internal TableCollection(TextControl owner)
        {
            this.owner = owner;
        }

        /// <summary>Inserts an empty table of the given size at the input position.</summary>
        public bool Add(int rows, int columns)
        {
            if (rows < 1 || columns < 1) return false;
            var html = new System.Text.StringBuilder("<table>");
            for (int r = 0; r < rows; r++)
            {
                html.Append("<tr>");
                for (int c = 0; c < columns; c++) html.Append("<td></td>");
                html.Append("</tr>");
            }
            html.Append("</table>");
            owner.Insert(owner.Box.SelectionStart, html.ToString(), StringStreamType.HTMLFormat);
            return true;
        }

        public int Count
        {
            get { return owner.TableList.Count; }
        }

        /// <summary>The table that holds the input position, or null.</summary>
        public Table GetItem()
        {
            return owner.TableList.FirstOrDefault(t => t.Cells.GetItem() != null);
        }

        /// <summary>Removes the table at the input position with its text.</summary>
        public bool Remove()
        {
            var table = GetItem();
            if (table == null) return false;
            foreach (var row in table.RowList.ToList())
                table.RemoveRow(row);
            return true;
        }

        /// <summary>The tables in document order.</summary>
        public IEnumerator GetEnumerator()
        {
            return owner.TableList.OrderBy(t => t.AllCells.Select(c => c.Position).DefaultIfEmpty(0).First()).ToList().GetEnumerator();
        }
    }
}
