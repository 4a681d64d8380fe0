// Stand-in for TX Text Control's TextControl (TXTextControl.dll / TXTextControl.Windows.Forms.dll):
// a WinForms control that shows the document in a RichTextBox and keeps its tables and section
// breaks as positions in the text. Page breaks are form feeds ('\f') in the text.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace TXTextControl
{
    public class TextControl : Control, IFormattedText
    {
        // Field initialisers run before the base constructor, which may already read Text.
        internal readonly RichTextBox Box = new RichTextBox();
        internal readonly List<Table> TableList = new List<Table>();
        private readonly SectionCollection sections;
        private readonly ImageCollection images = new ImageCollection();
        private readonly DocumentTargetCollection documentTargets;
        private readonly TextFieldCollection textFields = new TextFieldCollection();
        private ViewMode viewMode = ViewMode.PageView;
        private EditMode editMode = EditMode.Edit;
        private BorderStyle borderStyle = BorderStyle.None;
        private int zoomFactor = 100;
        private int suppressChanged;
        private int lastLength;
        internal CultureInfo Culture = CultureInfo.CurrentCulture;
        internal FontUnderlineStyle UnderlineStyle = FontUnderlineStyle.Single;
        internal int LineSpacing = 100;

        public TextControl()
        {
            sections = new SectionCollection(this);
            documentTargets = new DocumentTargetCollection(this);
            Box.Dock = DockStyle.Fill;
            Box.BorderStyle = System.Windows.Forms.BorderStyle.None;
            Box.DetectUrls = false;
            Box.HideSelection = false;
            Box.WordWrap = true;
            Box.KeyUp += (s, e) => OnKeyUp(e);
            Box.KeyDown += (s, e) =>
            {
                OnKeyDown(e);
                if ((e.KeyCode == Keys.Delete || e.KeyCode == Keys.Back) && InLockedCell()) e.SuppressKeyPress = true;
            };
            Box.KeyPress += (s, e) =>
            {
                OnKeyPress(e);
                if (InLockedCell()) e.Handled = true;
            };
            Box.MouseUp += (s, e) => OnMouseUp(e);
            Box.MouseDown += (s, e) => OnMouseDown(e);
            Box.MouseClick += (s, e) => OnMouseClick(e);
            Box.MouseMove += (s, e) => OnMouseMove(e);
            Box.DragOver += (s, e) => OnDragOver(e);
            Box.DragDrop += (s, e) => OnDragDrop(e);
            Box.TextChanged += Box_TextChanged;
            Controls.Add(Box);
        }

        /// <summary>A size of its own: the text box keeps no selection while it has no area.</summary>
        protected override Size DefaultSize
        {
            get { return new Size(300, 200); }
        }

        public event EventHandler Changed;
        public event EventHandler Zoomed;
        public event ImageEventHandler ImageRightClicked;

        public override string Text
        {
            get { return Box.Text; }
            set { SetDocument(value ?? ""); }
        }

        public Selection Selection
        {
            get { return new Selection(Box, this); }
            set { new Selection(Box, this).Apply(value); }
        }

        public TableCollection Tables
        {
            get { return new TableCollection(this); }
        }

        public SectionCollection Sections
        {
            get { return sections; }
        }

        public ParagraphCollection Paragraphs
        {
            get { return new ParagraphCollection(this); }
        }

        public ParagraphFormat ParagraphFormat
        {
            get { return new ParagraphFormat(this, null); }
        }

        public InputPosition InputPosition
        {
            get { return new InputPosition(this, Box.SelectionStart); }
            set { Box.Select(value.TextPosition, 0); }
        }

        public PageSize PageSize
        {
            get { return Sections.GetItem().Format.PageSize; }
        }

        public PageMargins PageMargins
        {
            get { return Sections.GetItem().Format.PageMargins; }
        }

        public MeasuringUnit PageUnit { get; set; }

        /// <summary>Zoom in percent.</summary>
        public int ZoomFactor
        {
            get { return zoomFactor; }
            set
            {
                zoomFactor = value;
                Box.ZoomFactor = value / 100f;
                Zoomed?.Invoke(this, EventArgs.Empty);
            }
        }

        public ViewMode ViewMode
        {
            get { return viewMode; }
            // Setting the view mode only stores it and the display stays the same, unlike TX Text
            // Control, where the view mode changes how the document is laid out on screen.
            set { viewMode = value; }
        }

        public EditMode EditMode
        {
            get { return editMode; }
            set
            {
                editMode = value;
                Box.ReadOnly = value != EditMode.Edit;
            }
        }

        public BorderStyle BorderStyle
        {
            get { return borderStyle; }
            set
            {
                borderStyle = value;
                Box.BorderStyle = value == BorderStyle.FixedSingle ? System.Windows.Forms.BorderStyle.FixedSingle
                    : value == BorderStyle.Fixed3D ? System.Windows.Forms.BorderStyle.Fixed3D
                    : System.Windows.Forms.BorderStyle.None;
            }
        }

        public override Font Font
        {
            get { return base.Font; }
            set
            {
                base.Font = value;
                Box.Font = value;
            }
        }

        public override bool AllowDrop
        {
            get { return base.AllowDrop; }
            set
            {
                base.AllowDrop = value;
                Box.AllowDrop = value;
            }
        }

        public override ContextMenuStrip ContextMenuStrip
        {
            get { return base.ContextMenuStrip; }
            set
            {
                base.ContextMenuStrip = value;
                Box.ContextMenuStrip = value;
            }
        }

        public Color TextBackColor
        {
            get { return Box.BackColor; }
            set { Box.BackColor = value; }
        }

        public bool HideSelection
        {
            get { return Box.HideSelection; }
            set { Box.HideSelection = value; }
        }

        /// <summary>True while the control or its text area has the focus.</summary>
        public new bool Focused
        {
            get { return base.Focused || Box.Focused; }
        }

        public new bool Focus()
        {
            return Box.Focus();
        }

        /// <summary>
        /// Turning this off only makes CanUndo false, while Undo still undoes, unlike TX Text
        /// Control, where it turns undo off.
        /// </summary>
        public bool AllowUndo { get; set; } = true;

        public bool CanUndo
        {
            get { return AllowUndo && Box.CanUndo; }
        }

        public string[] UserNames { get; set; }
        /// <summary>
        /// ScrollLocation and InsertionMode only store their values here: setting ScrollLocation
        /// does not scroll, and the overwrite mode does not overwrite typed text, unlike TX Text
        /// Control.
        /// </summary>
        public Point ScrollLocation { get; set; }
        public InsertionMode InsertionMode { get; set; }
        public BackgroundStyle BackgroundStyle { get; set; }
        public bool AllowDrag { get; set; }
        public bool IsSpellCheckingEnabled { get; set; }
        public System.ComponentModel.IComponent SpellChecker { get; set; }
        public RulerBar RulerBar { get; set; }
        public RulerBar VerticalRulerBar { get; set; }

        public ButtonBar ButtonBar
        {
            get { return buttonBar; }
            set
            {
                buttonBar = value;
                if (value != null) value.Target = this;
            }
        }

        private ButtonBar buttonBar;

        public ImageCollection Images
        {
            get { return images; }
        }

        public TextFieldCollection TextFields
        {
            get { return textFields; }
        }

        public DocumentTargetCollection DocumentTargets
        {
            get { return documentTargets; }
        }

        public TextPartCollection TextParts
        {
            get { return new TextPartCollection(this); }
        }

        MisspelledWordCollection IFormattedText.MisspelledWords
        {
            // A new empty collection is given each time, so no word is ever reported as
            // misspelled, even with spell checking enabled, unlike TX Text Control.
            get { return new MisspelledWordCollection(); }
        }

        ImageCollection IFormattedText.Images
        {
            get { return images; }
        }

        public PageCollection GetPages()
        {
            return new PageCollection(this);
        }

        public void SelectAll()
        {
            Box.SelectAll();
        }

        /// <summary>Selects length characters from a 0-based position.</summary>
        public void Select(int start, int length)
        {
            Box.Select(start, length);
        }

        public void Undo()
        {
            Box.Undo();
        }

        public void Redo()
        {
            Box.Redo();
        }

        public void Cut()
        {
            Box.Cut();
        }

        public void Copy()
        {
            Box.Copy();
        }

        public void Paste()
        {
            Box.Paste();
        }

        /// <summary>Deletes the selected text.</summary>
        public void Clear()
        {
            ReplaceText(Box.SelectionStart, Box.SelectionLength, "");
        }

        public void ClearUndo()
        {
            Box.ClearUndo();
        }

        /// <summary>
        /// Searches text from a 0-based position (backwards with FindOptions.Reverse), selects it and
        /// returns its position, or -1 (no box of its own: the callers say what is not found).
        /// </summary>
        public int Find(string text, int start, FindOptions options)
        {
            string all = Box.Text;
            int found;
            if ((options & FindOptions.Reverse) != 0)
                found = all.Length == 0 ? -1 : all.LastIndexOf(text, Math.Max(0, Math.Min(start, all.Length - 1)), StringComparison.Ordinal);
            else
                found = start > all.Length ? -1 : all.IndexOf(text, Math.Max(0, start), StringComparison.Ordinal);
            if (found >= 0)
                Box.Select(found, text.Length);
            return found;
        }

        /// <summary>Loads a document file, replacing the current document.</summary>
        public void Load(string path, StreamType type)
        {
            switch (type)
            {
                case StreamType.HTMLFormat:
                    SetDocument(DocumentReaders.ReadHtml(File.ReadAllText(path)));
                    break;
                case StreamType.WordprocessingML:
                    SetDocument(DocumentReaders.ReadDocx(path));
                    break;
                case StreamType.RichTextFormat:
                case StreamType.MSWord:
                    // Documents are saved as RTF for both types (see Save), so both read RTF.
                    LoadRtf(File.ReadAllText(path));
                    break;
                default:
                    throw new NotSupportedException("Loading " + type + " files is not supported.");
            }
        }

        /// <summary>Loads a document held in a string, replacing the current document.</summary>
        public void Load(string text, StringStreamType type)
        {
            switch (type)
            {
                case StringStreamType.HTMLFormat:
                    SetDocument(DocumentReaders.ReadHtml(text));
                    break;
                case StringStreamType.RichTextFormat:
                    LoadRtf(text);
                    break;
                default:
                    SetDocument(text ?? "");
                    break;
            }
        }

        /// <summary>Adds a document held in a string at the end of the document.</summary>
        public void Append(string text, StringStreamType type, AppendSettings settings)
        {
            // The settings are ignored and the text goes straight after the last character, unlike
            // TX Text Control, which applies the AppendSettings, such as starting a new section.
            Insert(Box.TextLength, text, type);
        }

        /// <summary>Saves the document to a file.</summary>
        public void Save(string path, StreamType type)
        {
            switch (type)
            {
                case StreamType.HTMLFormat:
                    File.WriteAllText(path, DocumentWriters.WriteHtml(this));
                    break;
                case StreamType.RichTextFormat:
                case StreamType.MSWord:
                    // Word reads RTF, so the Word format is written as RTF.
                    File.WriteAllText(path, Box.Rtf);
                    break;
                case StreamType.WordprocessingML:
                    DocumentWriters.WriteDocx(this, path);
                    break;
                default:
                    throw new NotSupportedException("Saving " + type + " files is not supported.");
            }
        }

        /// <summary>Saves the document to a string.</summary>
        public void Save(out string text, StringStreamType type)
        {
            switch (type)
            {
                case StringStreamType.HTMLFormat:
                    text = DocumentWriters.WriteHtml(this);
                    break;
                case StringStreamType.RichTextFormat:
                    text = Box.Rtf;
                    break;
                default:
                    text = Box.Text;
                    break;
            }
        }

        public void Save(out string text, StringStreamType type, SaveSettings settings)
        {
            // The settings are ignored here, unlike TX Text Control, which applies them when
            // saving.
            Save(out text, type);
        }

        public DialogResult FontDialog()
        {
            var selection = Selection;
            using (var dialog = new FontDialog { Font = Box.SelectionFont ?? Box.Font, Color = Box.SelectionColor, ShowColor = true })
            {
                var result = dialog.ShowDialog(this);
                if (result == DialogResult.OK)
                {
                    Box.SelectionFont = dialog.Font;
                    Box.SelectionColor = dialog.Color;
                }
                return result;
            }
        }

        public DialogResult ParagraphFormatDialog()
        {
            return FormatDialog("Paragraph", ParagraphFormat);
        }

        public DialogResult ListFormatDialog()
        {
            return FormatDialog("Bullets and Numbering", new ListFormat(Box));
        }

        public DialogResult TableFormatDialog()
        {
            var table = Tables.GetItem();
            var cell = table == null ? null : table.Cells.GetItem();
            return cell == null ? DialogResult.Cancel : FormatDialog("Table", cell.CellFormat);
        }

        public DialogResult SectionFormatDialog(int tab)
        {
            // The tab argument is ignored, so the dialog does not open at the requested page as it
            // does in TX Text Control.
            return FormatDialog("Section", Sections.GetItem().Format);
        }

        /// <summary>Shows the properties of a format object for editing.</summary>
        private DialogResult FormatDialog(string title, object format)
        {
            using (var form = new Form { Text = title, Size = new Size(360, 320), StartPosition = FormStartPosition.CenterParent })
            {
                var grid = new PropertyGrid { Dock = DockStyle.Fill, SelectedObject = format, ToolbarVisible = false };
                var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
                form.Controls.Add(grid);
                form.Controls.Add(ok);
                form.AcceptButton = ok;
                return form.ShowDialog(this);
            }
        }

        public void Print(string documentName)
        {
            using (var document = CreatePrintDocument(documentName))
                document.Print();
        }

        public void PrintPreview(string documentName)
        {
            using (var document = CreatePrintDocument(documentName))
            using (var dialog = new PrintPreviewDialog { Document = document })
                dialog.ShowDialog(this);
        }

        /// <summary>Prints the text line by line, starting a new page at each page break.</summary>
        private PrintDocument CreatePrintDocument(string documentName)
        {
            var document = new PrintDocument { DocumentName = documentName };
            var pages = Box.Text.Split('\f');
            int page = 0, line = 0;
            document.BeginPrint += (s, e) => { page = 0; line = 0; };
            document.PrintPage += (s, e) =>
            {
                var lines = pages[page].Split('\n');
                float y = e.MarginBounds.Top;
                float height = Box.Font.GetHeight(e.Graphics);
                while (line < lines.Length && y + height <= e.MarginBounds.Bottom)
                {
                    e.Graphics.DrawString(lines[line].Replace('\t', ' '), Box.Font, Brushes.Black, e.MarginBounds.Left, y);
                    y += height;
                    line++;
                }
                if (line >= lines.Length)
                {
                    page++;
                    line = 0;
                }
                e.HasMorePages = page < pages.Length;
            };
            return document;
        }

        internal void OnImageRightClicked(ImageEventArgs e)
        {
            ImageRightClicked?.Invoke(this, e);
        }

        internal void LoadRtf(string rtf)
        {
            suppressChanged++;
            TableList.Clear();
            sections.Reset();
            if (rtf != null && rtf.TrimStart().StartsWith(@"{\rtf", StringComparison.Ordinal))
                Box.Rtf = rtf;
            else
                Box.Text = rtf ?? "";
            suppressChanged--;
            lastLength = Box.TextLength;
            Changed?.Invoke(this, EventArgs.Empty);
        }

        internal void SetDocument(string text)
        {
            var builder = new DocumentBuilder();
            // GetText drops one closing line break, so one is added.
            builder.Text.Append(text).Append('\n');
            SetDocument(builder);
        }

        internal void SetDocument(DocumentBuilder builder)
        {
            suppressChanged++;
            TableList.Clear();
            sections.Reset();
            Box.Text = builder.GetText();
            foreach (var layout in builder.Tables)
                TableList.Add(new Table(this, layout, 0));
            suppressChanged--;
            lastLength = Box.TextLength;
            Changed?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>Inserts a document held in a string at a 0-based position, with its tables.</summary>
        internal void Insert(int position, string text, StringStreamType type)
        {
            switch (type)
            {
                case StringStreamType.HTMLFormat:
                    var builder = DocumentReaders.ReadHtml(text);
                    if (position < Box.TextLength)
                    {
                        // The inserted paragraphs end with a line break, so the text after them keeps its own paragraph.
                        ReplaceText(position, 0, builder.Text.ToString());
                    }
                    else
                    {
                        // At the end, the inserted paragraphs start on a line of their own; the last cell does not grow.
                        string inserted = builder.GetText();
                        if (position > 0 && Box.Text[position - 1] != '\n')
                        {
                            inserted = "\n" + inserted;
                            position++;
                            EditStructure(position - 1, 0, inserted, null);
                        }
                        else
                        {
                            EditStructure(position, 0, inserted, null);
                        }
                    }
                    foreach (var layout in builder.Tables)
                        TableList.Add(new Table(this, layout, position));
                    break;
                case StringStreamType.RichTextFormat:
                    if (text != null && text.TrimStart().StartsWith(@"{\rtf", StringComparison.Ordinal))
                    {
                        // Mono's RichTextBox.SelectedRtf fails at the end of the text or in an empty box and
                        // mixes up the lines it inserts: the document is read to its text, which is inserted.
                        using (var reader = new RichTextBox { Rtf = text })
                            ReplaceText(position, 0, reader.Text);
                    }
                    else
                    {
                        ReplaceText(position, 0, text ?? "");
                    }
                    break;
                default:
                    ReplaceText(position, 0, text ?? "");
                    break;
            }
        }

        /// <summary>Replaces a range of the text (0-based) and moves the tables and sections behind it.</summary>
        internal void ReplaceText(int start, int length, string text)
        {
            bool readOnly = Box.ReadOnly;
            suppressChanged++;
            Box.ReadOnly = false;
            Box.Select(start, length);
            Box.SelectedText = text;
            Box.ReadOnly = readOnly;
            suppressChanged--;
            Shift(start, length, text.Length);
            Changed?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Replaces a range of the text for a change of a table's layout: cells from the end of the range on
        /// move with the text, except the one given; the caller updates the cells of the range.
        /// </summary>
        internal void EditStructure(int start, int length, string text, TableCell stay)
        {
            bool readOnly = Box.ReadOnly;
            suppressChanged++;
            Box.ReadOnly = false;
            Box.Select(start, length);
            Box.SelectedText = text;
            Box.ReadOnly = readOnly;
            suppressChanged--;
            lastLength = Box.TextLength;
            int delta = text.Length - length;
            foreach (var table in TableList)
                foreach (var cell in table.AllCells)
                    if (cell != stay && cell.Position >= start + length)
                        cell.Position += delta;
            sections.Shift(start, length, delta);
            Changed?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>True when the selection touches a locked table cell.</summary>
        private bool InLockedCell()
        {
            int start = Box.SelectionStart, end = start + Box.SelectionLength;
            return TableList.SelectMany(t => t.AllCells).Any(c => c.Locked && start <= c.Position + c.TextLength && end >= c.Position);
        }

        /// <summary>Text typed or pasted by the user: the change is taken to end at the caret.</summary>
        private void Box_TextChanged(object sender, EventArgs e)
        {
            if (suppressChanged > 0) return;
            int delta = Box.TextLength - lastLength;
            if (delta > 0)
                Shift(Math.Max(0, Box.SelectionStart - delta), 0, delta);
            else if (delta < 0)
                Shift(Box.SelectionStart, -delta, 0);
            else
                lastLength = Box.TextLength;
            Changed?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Moves the cells and section starts after a replaced range; a cell that holds the range
        /// grows or shrinks with it.
        /// </summary>
        private void Shift(int start, int length, int newLength)
        {
            lastLength = Box.TextLength;
            int delta = newLength - length;
            foreach (var table in TableList)
                foreach (var cell in table.AllCells)
                {
                    int end = cell.Position + cell.TextLength;
                    if (cell.Position <= start && start + length <= end)
                    {
                        cell.TextLength += delta;
                        continue;
                    }
                    // A cell before, behind or partly inside the replaced range: its ends move with the text.
                    int newStart = cell.Position < start ? cell.Position : cell.Position >= start + length ? cell.Position + delta : start + newLength;
                    int newEnd = end <= start ? end : end >= start + length ? end + delta : start;
                    cell.Position = newStart;
                    cell.TextLength = Math.Max(0, newEnd - newStart);
                }
            sections.Shift(start, length, delta);
        }

        /// <summary>Twips per unit of PageUnit.</summary>
        internal double TwipsPerUnit
        {
            get { return PageUnit == MeasuringUnit.Inch ? 1440 : PageUnit == MeasuringUnit.Centimeter ? 1440 / 2.54 : 1; }
        }
    }
}
