// Stand-in for TX Text Control (TXTextControl.dll): writes the document as HTML or WordprocessingML (.docx).
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml.Linq;

namespace TXTextControl
{
    internal static class DocumentWriters
    {
        /// <summary>
        /// Walks the document: calls paragraph for each line of text outside tables, table for each table,
        /// in document order.
        /// </summary>
        private static void Walk(TextControl control, System.Action<string> paragraph, System.Action<Table> table)
        {
            string text = control.Box.Text;
            var tables = control.TableList.Where(t => t.AllCells.Any()).OrderBy(t => t.AllCells.First().Position).ToList();
            int pos = 0;
            foreach (var t in tables)
            {
                int tableStart = t.AllCells.First().Position;
                var last = t.AllCells.Last();
                int tableEnd = last.Position + last.TextLength;
                if (tableStart < pos) continue;
                EmitLines(text.Substring(pos, tableStart - pos), paragraph);
                table(t);
                pos = tableEnd < text.Length && text[tableEnd] == '\n' ? tableEnd + 1 : tableEnd;
            }
            if (pos < text.Length || pos == 0) EmitLines(text.Substring(pos), paragraph);
        }

        private static void EmitLines(string text, System.Action<string> paragraph)
        {
            if (text.EndsWith("\n")) text = text.Substring(0, text.Length - 1);
            if (text.Length == 0) return;
            foreach (string line in text.Split('\n'))
                paragraph(line);
        }

        /// <summary>
        /// The HTML holds only paragraph text, table cell text and cell background colors, with no
        /// fonts, alignment or other character and paragraph formatting, unlike a TX Text Control
        /// HTML export, which carries that formatting over.
        /// </summary>
        internal static string WriteHtml(TextControl control)
        {
            var html = new StringBuilder();
            html.Append("<html><head><meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\" /></head><body>\n");
            Walk(control,
                line => html.Append("<p>").Append(line.Length == 0 ? "&nbsp;" : WebUtility.HtmlEncode(line)).Append("</p>\n"),
                table =>
                {
                    html.Append("<table border=\"1\" cellspacing=\"0\">\n");
                    foreach (var row in table.RowList)
                    {
                        html.Append("<tr>");
                        foreach (var cell in row)
                        {
                            html.Append("<td");
                            if (!cell.CellFormat.BackColor.IsEmpty)
                                html.Append(" style=\"background-color:").Append(ColorTranslator.ToHtml(Color.FromArgb(cell.CellFormat.BackColor.ToArgb()))).Append('"');
                            html.Append('>').Append(WebUtility.HtmlEncode(cell.Text)).Append("</td>");
                        }
                        html.Append("</tr>\n");
                    }
                    html.Append("</table>\n");
                });
            html.Append("</body></html>");
            return html.ToString();
        }

        private static readonly XNamespace w = "http://schemas.openxmlformats.org/wordprocessingml/2006/main";

        internal static void WriteDocx(TextControl control, string path)
        {
            var body = new XElement(w + "body");
            Walk(control,
                line => body.Add(Paragraph(line)),
                table => body.Add(new XElement(w + "tbl",
                    table.RowList.Select(row => new XElement(w + "tr",
                        row.Select(cell => new XElement(w + "tc", Paragraph(cell.Text))))))));
            var document = new XDocument(new XElement(w + "document", new XAttribute(XNamespace.Xmlns + "w", w.NamespaceName), body));

            if (File.Exists(path)) File.Delete(path);
            using (var zip = ZipFile.Open(path, ZipArchiveMode.Create))
            {
                Write(zip, "[Content_Types].xml",
                    "<?xml version=\"1.0\" encoding=\"UTF-8\"?><Types xmlns=\"http://schemas.openxmlformats.org/package/2006/content-types\">" +
                    "<Default Extension=\"rels\" ContentType=\"application/vnd.openxmlformats-package.relationships+xml\"/>" +
                    "<Default Extension=\"xml\" ContentType=\"application/xml\"/>" +
                    "<Override PartName=\"/word/document.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.wordprocessingml.document.main+xml\"/></Types>");
                Write(zip, "_rels/.rels",
                    "<?xml version=\"1.0\" encoding=\"UTF-8\"?><Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\">" +
                    "<Relationship Id=\"rId1\" Type=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships/officeDocument\" Target=\"word/document.xml\"/></Relationships>");
                Write(zip, "word/document.xml", document.Declaration + document.ToString(SaveOptions.DisableFormatting));
            }
        }

        private static XElement Paragraph(string text)
        {
            return new XElement(w + "p", new XElement(w + "r", new XElement(w + "t", new XAttribute(XNamespace.Xml + "space", "preserve"), text)));
        }

        private static void Write(ZipArchive zip, string name, string content)
        {
            using (var writer = new StreamWriter(zip.CreateEntry(name).Open(), new UTF8Encoding(false)))
                writer.Write(content);
        }
    }
}
