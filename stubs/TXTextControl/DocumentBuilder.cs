// Stand-in for TX Text Control (TXTextControl.dll): builds the text and the table layout of a loaded document.
using System.Collections.Generic;
using System.Text;

namespace TXTextControl
{
    /// <summary>
    /// The document as the stand-in keeps it: plain text, with each table laid out as lines of
    /// tab-separated cells; the cell ranges are remembered so tables can be read and changed later.
    /// </summary>
    internal class DocumentBuilder
    {
        internal class CellLayout
        {
            public int Start;       // 0-based position in the text
            public int Length;
            public System.Drawing.Color BackColor = System.Drawing.Color.Empty;
        }

        internal readonly StringBuilder Text = new StringBuilder();
        internal readonly List<List<List<CellLayout>>> Tables = new List<List<List<CellLayout>>>();
        private List<List<CellLayout>> table;

        internal void AddParagraph(string text)
        {
            Text.Append(text).Append('\n');
        }

        internal void BeginTable()
        {
            table = new List<List<CellLayout>>();
        }

        internal void AddRow(IList<string> cells, IList<System.Drawing.Color> colors)
        {
            var row = new List<CellLayout>();
            for (int i = 0; i < cells.Count; i++)
            {
                if (i > 0) Text.Append('\t');
                var cell = new CellLayout { Start = Text.Length, Length = cells[i].Length };
                if (colors != null) cell.BackColor = colors[i];
                Text.Append(cells[i]);
                row.Add(cell);
            }
            Text.Append('\n');
            table.Add(row);
        }

        internal void EndTable()
        {
            if (table.Count > 0) Tables.Add(table);
            table = null;
        }

        /// <summary>The text without the line break that closes the last paragraph.</summary>
        internal string GetText()
        {
            if (Text.Length > 0 && Text[Text.Length - 1] == '\n') Text.Length--;
            return Text.ToString();
        }
    }
}
