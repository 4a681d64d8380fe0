// Stand-in for TX Text Control's Selection (TXTextControl.dll): the selected text of a TextControl or of a
// header/footer with its formatting; a Selection made with new Selection() only holds values to be applied
// by assigning it to TextControl.Selection.
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace TXTextControl
{
    public class Selection
    {
        /// <summary>Formatting attributes for IsCommonValueSelected.</summary>
        public enum Attribute
        {
            All,
            FontName,
            FontSize,
            Bold,
            Italic,
            Underline,
            ForeColor
        }

        private readonly RichTextBox box;
        private readonly TextControl owner;
        // Values of a Selection that belongs to no text, in the order they were set.
        private readonly Dictionary<string, object> values;

        public Selection()
        {
            values = new Dictionary<string, object>();
        }

        internal Selection(RichTextBox box, TextControl owner)
        {
            this.box = box;
            this.owner = owner;
        }

        private T Get<T>(string name, System.Func<T> read)
        {
            if (box != null) return read();
            object value;
            return values.TryGetValue(name, out value) ? (T)value : default(T);
        }

        private void Set<T>(string name, T value, System.Action<T> write)
        {
            if (box != null) write(value);
            else values[name] = value;
        }

        /// <summary>Applies the values set on a Selection made with new Selection() to this text.</summary>
        internal void Apply(Selection other)
        {
            if (other.values == null)
            {
                box.Select(other.Start, other.Length);
                return;
            }
            foreach (var pair in other.values)
                GetType().GetProperty(pair.Key).SetValue(this, pair.Value, null);
        }

        private Font CurrentFont
        {
            get { return box.SelectionFont ?? box.Font; }
        }

        private void SetStyle(FontStyle style, bool on)
        {
            var font = CurrentFont;
            box.SelectionFont = new Font(font, on ? font.Style | style : font.Style & ~style);
        }

        /// <summary>0-based position of the selection.</summary>
        public int Start
        {
            get { return Get("Start", () => box.SelectionStart); }
            // A start of -1 (a search that found nothing) puts the caret at the end of the text, as the report code expects.
            set { Set("Start", value, v => box.Select(v < 0 ? box.TextLength : v, 0)); }
        }

        public int Length
        {
            get { return Get("Length", () => box.SelectionLength); }
            set { Set("Length", value, v => box.SelectionLength = v); }
        }

        public string Text
        {
            get { return Get("Text", () => box.SelectedText); }
            set { Set("Text", value, v => Replace(v ?? "")); }
        }

        private void Replace(string text)
        {
            if (owner != null && owner.Box == box)
            {
                owner.ReplaceText(box.SelectionStart, box.SelectionLength, text);
            }
            else
            {
                box.SelectedText = text;
            }
        }

        public bool Bold
        {
            get { return Get("Bold", () => CurrentFont.Bold); }
            set { Set("Bold", value, v => SetStyle(FontStyle.Bold, v)); }
        }

        public bool Italic
        {
            get { return Get("Italic", () => CurrentFont.Italic); }
            set { Set("Italic", value, v => SetStyle(FontStyle.Italic, v)); }
        }

        public bool Strikeout
        {
            get { return Get("Strikeout", () => CurrentFont.Strikeout); }
            set { Set("Strikeout", value, v => SetStyle(FontStyle.Strikeout, v)); }
        }

        /// <summary>The text box shows one kind of underline; the style last set is reported for underlined text.</summary>
        public FontUnderlineStyle Underline
        {
            get { return Get("Underline", () => CurrentFont.Underline ? UnderlineStyle : FontUnderlineStyle.None); }
            set
            {
                Set("Underline", value, v =>
                {
                    if (v != FontUnderlineStyle.None) UnderlineStyle = v;
                    SetStyle(FontStyle.Underline, v != FontUnderlineStyle.None);
                });
            }
        }

        private FontUnderlineStyle UnderlineStyle
        {
            get { return owner != null ? owner.UnderlineStyle : FontUnderlineStyle.Single; }
            set { if (owner != null) owner.UnderlineStyle = value; }
        }

        /// <summary>Font size in twips.</summary>
        public int FontSize
        {
            get { return Get("FontSize", () => (int)(CurrentFont.SizeInPoints * 20)); }
            set { Set("FontSize", value, v => box.SelectionFont = new Font(CurrentFont.FontFamily, v / 20f, CurrentFont.Style)); }
        }

        public string FontName
        {
            get { return Get("FontName", () => CurrentFont.Name); }
            set { Set("FontName", value, v => box.SelectionFont = new Font(v, CurrentFont.Size, CurrentFont.Style)); }
        }

        public Color ForeColor
        {
            get { return Get("ForeColor", () => box.SelectionColor); }
            set { Set("ForeColor", value, v => box.SelectionColor = v); }
        }

        public Color TextBackColor
        {
            get { return Get("TextBackColor", () => box.SelectionBackColor); }
            set { Set("TextBackColor", value, v => box.SelectionBackColor = v); }
        }

        /// <summary>Baseline shift in twips (15 twips to a pixel).</summary>
        public int Baseline
        {
            get { return Get("Baseline", () => box.SelectionCharOffset * 15); }
            set { Set("Baseline", value, v => box.SelectionCharOffset = v / 15); }
        }

        public CultureInfo Culture
        {
            get { return Get("Culture", () => owner != null ? owner.Culture : CultureInfo.CurrentCulture); }
            set { Set("Culture", value, v => { if (owner != null) owner.Culture = v; }); }
        }

        public ParagraphFormat ParagraphFormat
        {
            get { return new ParagraphFormat(owner, box); }
        }

        /// <summary>True when the selected text has one value of the attribute throughout.</summary>
        public bool IsCommonValueSelected(Attribute attribute)
        {
            bool font = box.SelectionFont != null;
            bool color = box.SelectionColor != Color.Empty;
            switch (attribute)
            {
                case Attribute.ForeColor:
                    return color;
                case Attribute.All:
                    return font && color;
                default:
                    return font;
            }
        }

        public void IncreaseIndent()
        {
            box.SelectionIndent += 24;
        }

        public void DecreaseIndent()
        {
            box.SelectionIndent = System.Math.Max(0, box.SelectionIndent - 24);
        }

        /// <summary>Replaces the selected text with a document held in a string.</summary>
        public void Load(string text, StringStreamType type)
        {
            if (owner != null && owner.Box == box)
            {
                int start = box.SelectionStart;
                owner.ReplaceText(start, box.SelectionLength, "");
                owner.Insert(start, text, type);
            }
            else if (type == StringStreamType.RichTextFormat && text != null && text.TrimStart().StartsWith(@"{\rtf", System.StringComparison.Ordinal))
            {
                box.SelectedRtf = text;
            }
            else
            {
                box.SelectedText = type == StringStreamType.HTMLFormat ? DocumentReaders.ReadHtml(text).GetText() : text;
            }
        }
    }
}
