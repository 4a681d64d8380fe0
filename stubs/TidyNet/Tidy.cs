// Stand-in for TidyNet (the .NET port of HTML Tidy): Tidy.Parse turns HTML into well-formed XHTML through
// HtmlAgilityPack. Input that is already well-formed XML needs no repair and is written out unchanged.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using HtmlAgilityPack;

namespace TidyNet
{
    public enum DocType
    {
        Omit,
        Auto,
        Strict,
        Loose
    }

    public enum CharEncoding
    {
        ASCII,
        Latin1,
        UTF8
    }

    public class TidyOptions
    {
        public DocType DocType { get; set; } = DocType.Auto;
        public bool Xhtml { get; set; }
        public bool XmlOut { get; set; }
        public bool MakeClean { get; set; }
        public bool TidyMark { get; set; } = true;
        public bool QuoteNbsp { get; set; } = true;
        public bool LogicalEmphasis { get; set; }
        public bool LiteralAttribs { get; set; }
        public bool FixBackslash { get; set; } = true;
        public bool DropEmptyParas { get; set; } = true;
        public bool QuoteAmpersand { get; set; } = true;
        public CharEncoding CharEncoding { get; set; } = CharEncoding.ASCII;
    }

    public class TidyMessage
    {
        public TidyMessage(int line, int column, string message)
        {
            Line = line;
            Column = column;
            Message = message;
        }

        public int Line { get; }
        public int Column { get; }
        public string Message { get; }

        public override string ToString()
        {
            return "line " + Line + " column " + Column + " - " + Message;
        }
    }

    public class TidyMessageCollection : IEnumerable
    {
        private readonly List<TidyMessage> list = new List<TidyMessage>();

        public int Count
        {
            get { return list.Count; }
        }

        public void Add(TidyMessage message)
        {
            list.Add(message);
        }

        public IEnumerator GetEnumerator()
        {
            return list.GetEnumerator();
        }
    }

    public class Tidy
    {
        private readonly TidyOptions options = new TidyOptions();

        public TidyOptions Options
        {
            get { return options; }
        }

        private Encoding Encoding
        {
            get
            {
                return options.CharEncoding == CharEncoding.UTF8 ? (Encoding)new UTF8Encoding(false)
                    : options.CharEncoding == CharEncoding.Latin1 ? Encoding.GetEncoding(28591)
                    : Encoding.ASCII;
            }
        }

        /// <summary>Reads HTML from input and writes it to output as tidied (X)HTML; problems found go to messages.</summary>
        public void Parse(Stream input, Stream output, TidyMessageCollection messages)
        {
            string html;
            using (var reader = new StreamReader(input, Encoding, true, 4096, true))
                html = reader.ReadToEnd();

            // Input that parses as XML is written back with none of the options applied, unlike
            // HTML Tidy, which still processes such input.
            string result = IsWellFormedXml(html) ? html : Clean(html, messages);
            // With ASCII, each non-ASCII character becomes '?', unlike HTML Tidy, which writes
            // such characters as entities.
            var bytes = Encoding.GetBytes(result);
            output.Write(bytes, 0, bytes.Length);
        }

        private static bool IsWellFormedXml(string text)
        {
            try
            {
                XDocument.Parse(text);
                return true;
            }
            catch (System.Xml.XmlException)
            {
                return false;
            }
        }

        private string Clean(string html, TidyMessageCollection messages)
        {
            var doc = new HtmlDocument
            {
                OptionFixNestedTags = true,
                OptionAutoCloseOnEnd = true,
                OptionOutputAsXml = options.XmlOut || options.Xhtml,
                OptionWriteEmptyNodes = options.XmlOut || options.Xhtml
            };
            doc.LoadHtml(html);
            foreach (var error in doc.ParseErrors)
                messages?.Add(new TidyMessage(error.Line, error.LinePosition, error.Reason));

            var root = doc.DocumentNode;
            if (options.LogicalEmphasis)
            {
                Rename(root, "i", "em");
                Rename(root, "b", "strong");
            }
            if (options.MakeClean)
            {
                foreach (var font in root.Descendants("font").ToList())
                {
                    var style = new List<string>();
                    if (font.Attributes["color"] != null) style.Add("color:" + font.Attributes["color"].Value);
                    if (font.Attributes["face"] != null) style.Add("font-family:" + font.Attributes["face"].Value);
                    var span = doc.CreateElement("span");
                    if (style.Count > 0) span.SetAttributeValue("style", string.Join(";", style));
                    foreach (var child in font.ChildNodes.ToList()) span.AppendChild(child);
                    font.ParentNode.ReplaceChild(span, font);
                }
                foreach (var center in root.Descendants("center").ToList())
                {
                    center.Name = "div";
                    center.SetAttributeValue("style", "text-align:center");
                }
            }
            if (options.DropEmptyParas)
            {
                foreach (var p in root.Descendants("p").ToList())
                    if (!p.ChildNodes.Any(n => n.NodeType == HtmlNodeType.Element) && string.IsNullOrWhiteSpace(HtmlEntity.DeEntitize(p.InnerText)))
                        p.Remove();
            }
            if (options.FixBackslash)
            {
                foreach (var node in root.Descendants())
                    foreach (var attribute in node.Attributes.Where(a => a.Name == "href" || a.Name == "src"))
                        attribute.Value = attribute.Value.Replace('\\', '/');
            }
            if (options.TidyMark)
            {
                var head = root.Descendants("head").FirstOrDefault();
                if (head != null)
                {
                    var meta = doc.CreateElement("meta");
                    meta.SetAttributeValue("name", "generator");
                    meta.SetAttributeValue("content", "TidyNet");
                    head.PrependChild(meta);
                }
            }

            // Entities become characters; only &, < and > are written escaped, and a no-break space as
            // its number when quoted (HTML's named entities are not XML's).
            foreach (var node in root.DescendantsAndSelf().OfType<HtmlTextNode>().ToList())
            {
                if (node.ParentNode != null && (node.ParentNode.Name == "script" || node.ParentNode.Name == "style")) continue;
                string text = HtmlEntity.DeEntitize(node.Text).Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;");
                node.Text = options.QuoteNbsp ? text.Replace("\u00a0", "&#160;") : text;
            }

            var writer = new StringWriter();
            doc.Save(writer);
            string result = writer.ToString();
            if (options.Xhtml && options.DocType != DocType.Omit && root.Descendants("html").Any() && !result.Contains("<!DOCTYPE"))
            {
                // DocType.Auto gets the Strict doctype here, unlike HTML Tidy, which chooses the
                // doctype from the content for Auto.
                string doctype = options.DocType == DocType.Loose
                    ? "<!DOCTYPE html PUBLIC \"-//W3C//DTD XHTML 1.0 Transitional//EN\" \"http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd\">"
                    : "<!DOCTYPE html PUBLIC \"-//W3C//DTD XHTML 1.0 Strict//EN\" \"http://www.w3.org/TR/xhtml1/DTD/xhtml1-strict.dtd\">";
                int afterDeclaration = result.StartsWith("<?xml") ? result.IndexOf("?>") + 2 : 0;
                result = result.Insert(afterDeclaration, doctype);
            }
            return result;
        }

        private static void Rename(HtmlNode root, string from, string to)
        {
            foreach (var node in root.Descendants(from).ToList())
                node.Name = to;
        }
    }
}
