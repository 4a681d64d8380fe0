// Stand-in for Microsoft.Office.Interop.Word (Word is a host program): the classes Application, Documents and
// Document, the enums WdSaveFormat and WdBreakType, and classes behind the interfaces that 003_iFile declares in
// src/Microsoft/Office/Interop/Word/Microsoft.Office.Interop.Word.cs (that file is compiled into this project).
// A document keeps its text only: a page break is the character '\f', a line break '\v', a paragraph mark '\r',
// as in Word. Paste and Copy go through the Windows Forms clipboard as plain text, so a document holds no tables.
// SaveAs writes the text as RTF, which Word opens whatever the file name, and which is what the add-in loads back.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;

namespace Microsoft.Office.Interop.Word
{
    public enum WdSaveFormat
    {
        wdFormatDocument = 0
    }

    public enum WdBreakType
    {
        wdLineBreak = 6,
        wdPageBreak = 7
    }

    public class Application : _Application
    {
        public Application()
        {
            Documents = new Documents();
        }

        public Documents Documents { get; private set; }

        // Closes every open document without saving: documents are written only by SaveAs.
        public void Quit(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument)
        {
            Documents.CloseAll();
        }
    }

    public class Documents : IEnumerable
    {
        private readonly List<Document> documents = new List<Document>();

        // A new empty document; the template and type arguments are not used.
        public Document Add(ref object Template, ref object NewTemplate, ref object DocumentType, ref object Visible)
        {
            Document document = new Document();
            documents.Add(document);
            return document;
        }

        internal void CloseAll()
        {
            documents.Clear();
        }

        public IEnumerator GetEnumerator()
        {
            return documents.GetEnumerator();
        }
    }

    public class Document : _Document
    {
        internal readonly StringBuilder Content = new StringBuilder();
        private readonly DocumentWindow window;

        public Document()
        {
            PageSetup = new DocumentPageSetup();
            window = new DocumentWindow(this);
        }

        public Tables Tables
        {
            get { return new DocumentTables(); }
        }

        public PageSetup PageSetup { get; set; }

        public Window ActiveWindow
        {
            get { return window; }
        }

        // Start and End default to the start and the end of the document.
        public Range Range(ref object Start, ref object End)
        {
            int start = Start == null || Start is Missing ? 0 : Convert.ToInt32(Start);
            int end = End == null || End is Missing ? Content.Length : Convert.ToInt32(End);
            return new DocumentRange(this, start, end);
        }

        // Writes the document to FileName as RTF; the other arguments are not used.
        public void SaveAs(ref object FileName, ref object FileFormat, ref object LockComments, ref object Password,
            ref object AddToRecentFiles, ref object WritePassword, ref object ReadOnlyRecommended, ref object EmbedTrueTypeFonts,
            ref object SaveNativePictureFormat, ref object SaveFormsData, ref object SaveAsAOCELetter, ref object Encoding,
            ref object InsertLineBreaks, ref object AllowSubstitutions, ref object LineEnding, ref object AddBiDiMarks)
        {
            File.WriteAllText(Convert.ToString(FileName), ToRtf(), System.Text.Encoding.ASCII);
        }

        internal int Clamp(int position)
        {
            return Math.Max(0, Math.Min(position, Content.Length));
        }

        private string ToRtf()
        {
            StringBuilder rtf = new StringBuilder(@"{\rtf1\ansi\deff0{\fonttbl{\f0 Arial;}}");
            if (PageSetup.Orientation == WdOrientation.wdOrientLandscape) rtf.Append(@"\landscape");
            rtf.Append(@"\f0 ");
            string text = Content.ToString();
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                switch (c)
                {
                    case '\\':
                    case '{':
                    case '}':
                        rtf.Append('\\').Append(c);
                        break;
                    case '\t':
                        rtf.Append(@"\tab ");
                        break;
                    case '\v':
                        rtf.Append(@"\line ");
                        break;
                    case '\f':
                        rtf.Append(@"\page ");
                        break;
                    case '\n':
                        if (i == 0 || text[i - 1] != '\r') rtf.Append(@"\par ");
                        break;
                    case '\r':
                        rtf.Append(@"\par ");
                        break;
                    default:
                        if (c < 128) rtf.Append(c);
                        else rtf.Append(@"\u").Append((short)c).Append('?');
                        break;
                }
            }
            return rtf.Append('}').ToString();
        }
    }

    internal class DocumentRange : Range
    {
        private readonly Document document;
        private int start;
        private int end;

        internal DocumentRange(Document document, int start, int end)
        {
            this.document = document;
            this.start = document.Clamp(start);
            this.end = Math.Max(this.start, document.Clamp(end));
        }

        // Setting the text replaces the range's text; the range then spans the new text.
        public string Text
        {
            get
            {
                int from = document.Clamp(start);
                return document.Content.ToString(from, document.Clamp(end) - from);
            }
            set { Replace(value ?? string.Empty); }
        }

        // A start past the end moves the end with it, and an end before the start moves the start.
        public int Start
        {
            get { return start; }
            set
            {
                start = document.Clamp(value);
                if (end < start) end = start;
            }
        }

        public int End
        {
            get { return end; }
            set
            {
                end = document.Clamp(value);
                if (start > end) start = end;
            }
        }

        // Replaces the range with the clipboard's text; the range then spans what was pasted.
        public void Paste()
        {
            Replace(System.Windows.Forms.Clipboard.ContainsText() ? System.Windows.Forms.Clipboard.GetText() : string.Empty);
        }

        public void InsertBreak(ref object Type)
        {
            bool lineBreak = Type is WdBreakType && (WdBreakType)Type == WdBreakType.wdLineBreak;
            document.Content.Insert(start, lineBreak ? "\v" : "\f");
            end = Math.Max(end + 1, start + 1);
        }

        private void Replace(string text)
        {
            int from = document.Clamp(start);
            document.Content.Remove(from, document.Clamp(end) - from);
            document.Content.Insert(from, text);
            start = from;
            end = from + text.Length;
        }
    }

    internal class DocumentSelection : Selection
    {
        private readonly Document document;
        private int start;
        private int end;

        internal DocumentSelection(Document document)
        {
            this.document = document;
        }

        // Puts the selected text on the clipboard (an empty selection empties the clipboard).
        public void Copy()
        {
            int from = document.Clamp(start);
            string text = document.Content.ToString(from, document.Clamp(end) - from);
            if (text.Length == 0) System.Windows.Forms.Clipboard.Clear();
            else System.Windows.Forms.Clipboard.SetText(text);
        }

        public void WholeStory()
        {
            start = 0;
            end = document.Content.Length;
        }
    }

    internal class DocumentWindow : Window
    {
        private readonly DocumentSelection selection;

        internal DocumentWindow(Document document)
        {
            selection = new DocumentSelection(document);
        }

        public Selection Selection
        {
            get { return selection; }
        }
    }

    internal class DocumentPageSetup : PageSetup
    {
        public WdOrientation Orientation { get; set; }
    }

    // A text-only document has no tables.
    internal class DocumentTables : Tables
    {
        public IEnumerator GetEnumerator()
        {
            return new List<Table>().GetEnumerator();
        }
    }
}
