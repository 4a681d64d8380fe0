// Stand-in for TX Text Control (TXTextControl.dll): paragraphs and paragraph formats, text parts, images,
// text fields, document targets and misspelled words.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace TXTextControl
{
    /// <summary>A part of a document that holds text: the main text, a header or a footer.</summary>
    public interface IFormattedText
    {
        MisspelledWordCollection MisspelledWords { get; }
        ImageCollection Images { get; }
    }

    public class Paragraph
    {
        private readonly TextControl owner;
        private readonly int position;
        private readonly int length;

        internal Paragraph(TextControl owner, int position, int length)
        {
            this.owner = owner;
            this.position = position;
            this.length = length;
        }

        public ParagraphFormat Format
        {
            get { return new ParagraphFormat(owner, owner.Box, position, length); }
        }
    }

    /// <summary>The paragraphs of the text: its lines.</summary>
    public class ParagraphCollection : IEnumerable
    {
        private readonly List<Paragraph> list = new List<Paragraph>();

        internal ParagraphCollection(TextControl owner)
        {
            int start = 0;
            foreach (string line in owner.Box.Text.Split('\n'))
            {
                list.Add(new Paragraph(owner, start, line.Length));
                start += line.Length + 1;
            }
        }

        /// <summary>The paragraph with a 1-based number.</summary>
        public Paragraph this[int number]
        {
            get { return list[number - 1]; }
        }

        public int Count
        {
            get { return list.Count; }
        }

        public IEnumerator GetEnumerator()
        {
            return list.GetEnumerator();
        }
    }

    /// <summary>Format of the paragraphs of a range, or of the selection.</summary>
    public class ParagraphFormat
    {
        private readonly TextControl owner;
        private readonly RichTextBox box;
        private readonly int position = -1;
        private readonly int length;

        internal ParagraphFormat(TextControl owner, RichTextBox box)
        {
            this.owner = owner;
            this.box = box ?? owner.Box;
        }

        internal ParagraphFormat(TextControl owner, RichTextBox box, int position, int length)
            : this(owner, box)
        {
            this.position = position;
            this.length = length;
        }

        /// <summary>Runs an action with the range selected, then selects again what was selected.</summary>
        private T OnRange<T>(Func<T> action)
        {
            if (position < 0) return action();
            int start = box.SelectionStart, selected = box.SelectionLength;
            box.Select(position, length);
            T result = action();
            box.Select(start, selected);
            return result;
        }

        public HorizontalAlignment Alignment
        {
            get
            {
                return OnRange(() => box.SelectionAlignment == System.Windows.Forms.HorizontalAlignment.Right ? HorizontalAlignment.Right
                    : box.SelectionAlignment == System.Windows.Forms.HorizontalAlignment.Center ? HorizontalAlignment.Center
                    : HorizontalAlignment.Left);
            }
            set
            {
                OnRange(() => box.SelectionAlignment = value == HorizontalAlignment.Right ? System.Windows.Forms.HorizontalAlignment.Right
                    : value == HorizontalAlignment.Center ? System.Windows.Forms.HorizontalAlignment.Center
                    : System.Windows.Forms.HorizontalAlignment.Left);
            }
        }

        /// <summary>Left indent in twips (15 twips to a pixel).</summary>
        public int LeftIndent
        {
            get { return OnRange(() => box.SelectionIndent * 15); }
            set { OnRange(() => box.SelectionIndent = value / 15); }
        }

        /// <summary>Line spacing in percent. The text box shows one spacing for all its text, so the value last set holds for every paragraph.</summary>
        public int LineSpacing
        {
            get { return owner != null ? owner.LineSpacing : 100; }
            set { if (owner != null) owner.LineSpacing = value; }
        }

        /// <summary>A page break before the paragraph is a form feed at its start.</summary>
        public bool PageBreakBefore
        {
            get
            {
                int start = ParagraphStart;
                return start < box.TextLength && box.Text[start] == '\f';
            }
            set
            {
                if (value == PageBreakBefore) return;
                int start = ParagraphStart;
                if (owner != null && owner.Box == box)
                    owner.ReplaceText(start, value ? 0 : 1, value ? "\f" : "");
                else
                {
                    box.Select(start, value ? 0 : 1);
                    box.SelectedText = value ? "\f" : "";
                }
            }
        }

        private int ParagraphStart
        {
            get
            {
                if (position >= 0) return position;
                int caret = box.SelectionStart;
                return caret == 0 ? 0 : box.Text.LastIndexOf('\n', caret - 1) + 1;
            }
        }
    }

    /// <summary>Bullets of the selected paragraphs, edited by TextControl.ListFormatDialog.</summary>
    internal class ListFormat
    {
        private readonly RichTextBox box;

        internal ListFormat(RichTextBox box)
        {
            this.box = box;
        }

        public bool Bullets
        {
            get { return box.SelectionBullet; }
            set { box.SelectionBullet = value; }
        }
    }

    /// <summary>The parts of a document that hold text: the main text and the headers and footers.</summary>
    public class TextPartCollection : IEnumerable
    {
        private readonly TextControl owner;

        internal TextPartCollection(TextControl owner)
        {
            this.owner = owner;
        }

        /// <summary>The part being edited (the main text) and its location in the control.</summary>
        public IFormattedText GetItem(out Point location)
        {
            location = owner.Box.Location;
            return owner;
        }

        /// <summary>Makes a part the one being edited: the main text takes the focus.</summary>
        public void Activate(IFormattedText part)
        {
            if (part == owner) owner.Box.Focus();
        }

        public IEnumerator GetEnumerator()
        {
            var parts = new List<IFormattedText> { owner };
            foreach (Section section in owner.Sections)
                parts.AddRange(section.HeadersAndFooters.Cast<IFormattedText>());
            return parts.GetEnumerator();
        }
    }

    /// <summary>Base of the objects placed in the text, such as images.</summary>
    public abstract class FrameBase
    {
        public Size Size { get; set; }
    }

    public class Image : FrameBase
    {
        public System.Drawing.Image Picture { get; set; }
    }

    /// <summary>Images placed in the text. Loaded documents bring their text only, so it fills from code alone.</summary>
    public class ImageCollection : IEnumerable
    {
        private readonly List<Image> list = new List<Image>();

        public int Count
        {
            get { return list.Count; }
        }

        public void Clear()
        {
            list.Clear();
        }

        public IEnumerator GetEnumerator()
        {
            return list.ToList().GetEnumerator();
        }
    }

    public class ImageEventArgs : EventArgs
    {
        public ImageEventArgs(Image image)
        {
            Image = image;
        }

        public Image Image { get; }
    }

    public delegate void ImageEventHandler(object sender, ImageEventArgs e);

    /// <summary>A field in the text with the place it takes on screen.</summary>
    public class TextField
    {
        public Rectangle Bounds { get; set; }
        public string Text { get; set; }
    }

    /// <summary>Fields in the text. Loaded documents bring their text only, so it fills from code alone.</summary>
    public class TextFieldCollection : IEnumerable
    {
        private readonly List<TextField> list = new List<TextField>();

        public int Count
        {
            get { return list.Count; }
        }

        public IEnumerator GetEnumerator()
        {
            return list.ToList().GetEnumerator();
        }
    }

    /// <summary>A named place in the text (a bookmark).</summary>
    public class DocumentTarget
    {
        public DocumentTarget(string targetName, int start)
        {
            TargetName = targetName;
            Start = start;
        }

        public string TargetName { get; }
        public int Start { get; }
    }

    public class DocumentTargetCollection : IEnumerable
    {
        private readonly TextControl owner;
        private readonly List<DocumentTarget> list = new List<DocumentTarget>();

        internal DocumentTargetCollection(TextControl owner)
        {
            this.owner = owner;
        }

        public bool Add(DocumentTarget target)
        {
            list.Add(target);
            return true;
        }

        /// <summary>The target at the input position, or null.</summary>
        public DocumentTarget GetItem()
        {
            int caret = owner.Box.SelectionStart;
            return list.FirstOrDefault(t => t.Start == caret);
        }

        public bool Remove(DocumentTarget target)
        {
            return list.Remove(target);
        }

        public IEnumerator GetEnumerator()
        {
            return list.ToList().GetEnumerator();
        }
    }

    /// <summary>A word that the spell checker marks.</summary>
    public class MisspelledWord
    {
        public string Text { get; set; }
        public Rectangle Bounds { get; set; }
    }

    /// <summary>Words that the spell checker marks. The stand-in has no dictionary, so it marks none.</summary>
    public class MisspelledWordCollection : IEnumerable
    {
        private readonly List<MisspelledWord> list = new List<MisspelledWord>();

        public int Count
        {
            get { return list.Count; }
        }

        /// <summary>The marked word at a point, or null.</summary>
        public MisspelledWord GetItem(Point point)
        {
            return list.FirstOrDefault(w => w.Bounds.Contains(point));
        }

        public IEnumerator GetEnumerator()
        {
            return list.GetEnumerator();
        }
    }
}
