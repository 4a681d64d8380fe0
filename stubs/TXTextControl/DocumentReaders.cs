// Stand-in for TX Text Control (TXTextControl.dll): reads HTML (through HtmlAgilityPack) and
// WordprocessingML (.docx) documents into text and tables.
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using HtmlAgilityPack;

namespace TXTextControl
{
    /// <summary>
    /// These readers keep only text and table cells, plus the background colors of HTML cells,
    /// whereas TX Text Control loading the same HTML or .docx also keeps character and paragraph
    /// formatting, images and the rest of the document's content.
    /// </summary>
    internal static class DocumentReaders
    {
        private static readonly HashSet<string> blockTags = new HashSet<string>
        {
            "p", "div", "h1", "h2", "h3", "h4", "h5", "h6", "li", "ul", "ol", "pre", "blockquote",
            "table", "tr", "hr", "title", "address", "center"
        };

        internal static DocumentBuilder ReadHtml(string html)
        {
            var doc = new HtmlDocument();
            doc.LoadHtml(html ?? "");
            var root = doc.DocumentNode.SelectSingleNode("//body") ?? doc.DocumentNode;
            var builder = new DocumentBuilder();
            var line = new StringBuilder();
            ReadHtmlNode(root, builder, line);
            if (line.Length > 0) builder.AddParagraph(line.ToString().Trim());
            return builder;
        }

        private static void ReadHtmlNode(HtmlNode node, DocumentBuilder builder, StringBuilder line)
        {
            foreach (var child in node.ChildNodes)
            {
                if (child.NodeType == HtmlNodeType.Text)
                {
                    AppendText(line, HtmlEntity.DeEntitize(child.InnerText));
                    continue;
                }
                if (child.NodeType != HtmlNodeType.Element) continue;
                string name = child.Name.ToLowerInvariant();
                if (name == "script" || name == "style" || name == "head" || name == "title") continue;
                if (name == "br")
                {
                    builder.AddParagraph(line.ToString().Trim());
                    line.Length = 0;
                    continue;
                }
                if (name == "table")
                {
                    if (line.Length > 0) builder.AddParagraph(line.ToString().Trim());
                    line.Length = 0;
                    ReadHtmlTable(child, builder);
                    continue;
                }
                bool block = blockTags.Contains(name);
                if (block && line.Length > 0)
                {
                    builder.AddParagraph(line.ToString().Trim());
                    line.Length = 0;
                }
                ReadHtmlNode(child, builder, line);
                if (block)
                {
                    builder.AddParagraph(line.ToString().Trim());
                    line.Length = 0;
                }
            }
        }

        private static void ReadHtmlTable(HtmlNode table, DocumentBuilder builder)
        {
            builder.BeginTable();
            // Rows of this table only, not of tables nested in its cells.
            foreach (var tr in table.Descendants("tr").Where(r => r.Ancestors("table").First() == table))
            {
                var cells = new List<string>();
                var colors = new List<Color>();
                foreach (var td in tr.ChildNodes.Where(c => c.Name == "td" || c.Name == "th"))
                {
                    cells.Add(CellText(td));
                    colors.Add(CellColor(td));
                }
                if (cells.Count > 0) builder.AddRow(cells, colors);
            }
            builder.EndTable();
        }

        /// <summary>The text of a cell: its paragraphs joined by blanks, so the cell stays on its row's line.</summary>
        private static string CellText(HtmlNode td)
        {
            var inner = new DocumentBuilder();
            var line = new StringBuilder();
            ReadHtmlNode(td, inner, line);
            if (line.Length > 0) inner.AddParagraph(line.ToString().Trim());
            return string.Join(" ", inner.GetText().Split('\n', '\t').Where(s => s.Length > 0));
        }

        private static Color CellColor(HtmlNode td)
        {
            string value = td.GetAttributeValue("bgcolor", null);
            string style = td.GetAttributeValue("style", "");
            foreach (string part in style.Split(';'))
            {
                var pair = part.Split(':');
                if (pair.Length == 2 && pair[0].Trim().ToLowerInvariant() == "background-color") value = pair[1].Trim();
            }
            if (string.IsNullOrEmpty(value)) return Color.Empty;
            try { return ColorTranslator.FromHtml(value); }
            catch (System.Exception) { return Color.Empty; }
        }

        private static void AppendText(StringBuilder line, string text)
        {
            foreach (char c in text)
            {
                bool space = c == ' ' || c == '\r' || c == '\n' || c == '\t';
                if (space)
                {
                    if (line.Length > 0 && line[line.Length - 1] != ' ') line.Append(' ');
                }
                else
                {
                    line.Append(c == '\u00a0' ? ' ' : c);
                }
            }
        }

        private static readonly XNamespace w = "http://schemas.openxmlformats.org/wordprocessingml/2006/main";

        /// <summary>
        /// This reader reads only the paragraphs and tables of the main document part, whereas TX
        /// Text Control also loads headers, footers, styles and list numbering from a .docx.
        /// </summary>
        internal static DocumentBuilder ReadDocx(string path)
        {
            XDocument xml;
            using (var zip = ZipFile.OpenRead(path))
            using (var stream = zip.GetEntry("word/document.xml").Open())
            {
                xml = XDocument.Load(stream);
            }
            var builder = new DocumentBuilder();
            var body = xml.Root.Element(w + "body");
            foreach (var element in body.Elements())
            {
                if (element.Name == w + "p")
                {
                    builder.AddParagraph(ParagraphText(element));
                }
                else if (element.Name == w + "tbl")
                {
                    builder.BeginTable();
                    foreach (var tr in element.Elements(w + "tr"))
                    {
                        var cells = tr.Elements(w + "tc")
                            .Select(tc => string.Join(" ", tc.Descendants(w + "p").Select(ParagraphText)))
                            .ToList();
                        // Cell shading from the .docx is dropped here, so every cell keeps
                        // Color.Empty, whereas TX Text Control keeps the cell's background color.
                        builder.AddRow(cells, null);
                    }
                    builder.EndTable();
                }
            }
            return builder;
        }

        private static string ParagraphText(XElement p)
        {
            var text = new StringBuilder();
            foreach (var e in p.Descendants())
            {
                if (e.Name == w + "t") text.Append(e.Value);
                else if (e.Name == w + "tab") text.Append('\t');
                else if (e.Name == w + "br") text.Append(' ');
            }
            return text.ToString();
        }
    }
}
