// Stand-in for NRtfTree's RtfTree (namespace Net.RTF.NRtfTree.Core): loads RTF text and gives its plain text,
// read by a small reader of RTF groups, control words and control symbols.
using System;
using System.Text;

namespace Net.RTF.NRtfTree.Core
{
    /// <summary>
    /// Unlike NRtfTree's RtfTree, which parses the RTF into a tree of nodes that can be walked and
    /// changed, this stub keeps only the plain text it reads from the document.
    /// </summary>
    public class RtfTree
    {
        private string text = "";

        /// <summary>Loads RTF text. Returns 0, or -1 when the text is not RTF (it is then kept as plain text).</summary>
        public int LoadRtfText(string rtf)
        {
            rtf = rtf ?? "";
            bool isRtf = rtf.TrimStart().StartsWith(@"{\rtf", StringComparison.Ordinal);
            text = isRtf ? ReadPlainText(rtf) : rtf;
            return isRtf ? 0 : -1;
        }

        /// <summary>The plain text of the loaded document.</summary>
        public string Text
        {
            get { return text; }
        }

        // Groups whose content is not document text.
        private static readonly string[] skippedDestinations =
        {
            "fonttbl", "colortbl", "stylesheet", "info", "pict", "object", "themedata", "colorschememapping",
            "latentstyles", "datastore", "xmlnstbl", "listtable", "listoverridetable", "rsidtbl", "generator",
            "header", "footer", "headerl", "headerr", "headerf", "footerl", "footerr", "footerf", "fldinst"
        };

        private static string ReadPlainText(string rtf)
        {
            var output = new StringBuilder();
            var bytes = new System.Collections.Generic.List<byte>();
            var encoding = Encoding.GetEncoding(1252);
            // Per group: whether its content is skipped, and how many characters follow a \u value.
            var skipStack = new System.Collections.Generic.Stack<bool>();
            var ucStack = new System.Collections.Generic.Stack<int>();
            bool skip = false;
            int uc = 1, pendingSkip = 0;
            int i = 0;
            Action flush = () =>
            {
                if (bytes.Count > 0)
                {
                    output.Append(encoding.GetString(bytes.ToArray()));
                    bytes.Clear();
                }
            };
            Action<char> emit = c =>
            {
                if (pendingSkip > 0) { pendingSkip--; return; }
                if (skip) return;
                flush();
                output.Append(c);
            };
            while (i < rtf.Length)
            {
                char c = rtf[i];
                if (c == '{')
                {
                    skipStack.Push(skip);
                    ucStack.Push(uc);
                    i++;
                }
                else if (c == '}')
                {
                    skip = skipStack.Count > 0 ? skipStack.Pop() : false;
                    uc = ucStack.Count > 0 ? ucStack.Pop() : 1;
                    i++;
                }
                else if (c == '\\' && i + 1 < rtf.Length)
                {
                    char next = rtf[i + 1];
                    if (char.IsLetter(next))
                    {
                        int start = i + 1;
                        i = start;
                        while (i < rtf.Length && char.IsLetter(rtf[i])) i++;
                        string word = rtf.Substring(start, i - start);
                        int paramStart = i;
                        if (i < rtf.Length && (rtf[i] == '-' || char.IsDigit(rtf[i])))
                        {
                            i++;
                            while (i < rtf.Length && char.IsDigit(rtf[i])) i++;
                        }
                        string param = rtf.Substring(paramStart, i - paramStart);
                        if (i < rtf.Length && rtf[i] == ' ') i++;
                        if (Array.IndexOf(skippedDestinations, word) >= 0) skip = true;
                        else if (word == "par" || word == "line" || word == "row") emit('\n');
                        else if (word == "tab" || word == "cell") emit('\t');
                        else if (word == "emdash") emit('\u2014');
                        else if (word == "endash") emit('\u2013');
                        else if (word == "bullet") emit('\u2022');
                        else if (word == "lquote") emit('\u2018');
                        else if (word == "rquote") emit('\u2019');
                        else if (word == "ldblquote") emit('\u201c');
                        else if (word == "rdblquote") emit('\u201d');
                        else if (word == "uc" && param.Length > 0) uc = int.Parse(param);
                        else if (word == "u" && param.Length > 0)
                        {
                            int code = int.Parse(param);
                            emit((char)(code < 0 ? code + 65536 : code));
                            pendingSkip = skip ? 0 : uc;
                        }
                    }
                    else if (next == '\'' && i + 3 < rtf.Length)
                    {
                        byte value = Convert.ToByte(rtf.Substring(i + 2, 2), 16);
                        i += 4;
                        if (pendingSkip > 0) pendingSkip--;
                        else if (!skip) bytes.Add(value);
                    }
                    else
                    {
                        i += 2;
                        if (next == '*') skip = true;
                        else if (next == '~') emit('\u00a0');
                        else if (next == '_') emit('-');
                        else if (next == '\\' || next == '{' || next == '}') emit(next);
                        else if (next == '\n' || next == '\r') emit('\n');
                    }
                }
                else
                {
                    i++;
                    if (c != '\r' && c != '\n') emit(c);
                }
            }
            flush();
            return output.ToString();
        }
    }
}
