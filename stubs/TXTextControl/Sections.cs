// Stand-in for TX Text Control's sections, page formats, headers and footers (TXTextControl.dll).
// A section starts at a position of the text; the first section starts at 0.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace TXTextControl
{
    public class Section
    {
        private readonly SectionCollection collection;
        internal int Position;      // 0-based start in the text
        internal SectionBreakKind Kind;
        private readonly SectionFormat format;
        private readonly HeaderFooterCollection headersAndFooters = new HeaderFooterCollection();

        internal Section(SectionCollection collection, int position, SectionBreakKind kind, SectionFormat format)
        {
            this.collection = collection;
            Position = position;
            Kind = kind;
            this.format = format;
        }

        /// <summary>1-based number of the section.</summary>
        public int Number
        {
            get { return collection.List.IndexOf(this) + 1; }
        }

        public SectionFormat Format
        {
            get { return format; }
        }

        public HeaderFooterCollection HeadersAndFooters
        {
            get { return headersAndFooters; }
        }
    }

    public class SectionCollection : IEnumerable
    {
        private readonly TextControl owner;
        internal readonly List<Section> List = new List<Section>();

        internal SectionCollection(TextControl owner)
        {
            this.owner = owner;
            Reset();
        }

        /// <summary>A new document has one section with the default page format.</summary>
        internal void Reset()
        {
            var format = List.Count > 0 ? List[0].Format : new SectionFormat(owner);
            List.Clear();
            List.Add(new Section(this, 0, SectionBreakKind.BeginAtNewPage, format));
        }

        internal void Shift(int start, int length, int delta)
        {
            foreach (var section in List.Skip(1))
            {
                if (section.Position >= start + length) section.Position += delta;
                else if (section.Position > start) section.Position = start;
            }
        }

        /// <summary>The section with a 1-based number.</summary>
        public Section this[int number]
        {
            get { return List[number - 1]; }
        }

        public int Count
        {
            get { return List.Count; }
        }

        /// <summary>The section that holds the input position.</summary>
        public Section GetItem()
        {
            return At(owner.Box.SelectionStart);
        }

        internal Section At(int position)
        {
            return List.Last(s => s.Position <= position);
        }

        /// <summary>Starts a new section at the input position.</summary>
        public bool Add(SectionBreakKind kind)
        {
            return Add(kind, owner.Box.SelectionStart);
        }

        /// <summary>Starts a new section at a 0-based position; it takes the page format of the section it splits.</summary>
        public bool Add(SectionBreakKind kind, int position)
        {
            if (position <= 0 || position > owner.Box.TextLength || List.Any(s => s.Position == position)) return false;
            var section = new Section(this, position, kind, At(position).Format.Clone());
            List.Add(section);
            List.Sort((a, b) => a.Position.CompareTo(b.Position));
            owner.Box.Select(position, 0);
            return true;
        }

        public IEnumerator GetEnumerator()
        {
            return List.ToList().GetEnumerator();
        }
    }

    public class SectionFormat
    {
        private readonly TextControl owner;
        internal int WidthTwips = 12240, HeightTwips = 15840;       // 8.5 x 11 inches
        private readonly PageMargins margins;

        internal SectionFormat(TextControl owner)
        {
            this.owner = owner;
            margins = new PageMargins(owner);
        }

        internal SectionFormat Clone()
        {
            var copy = new SectionFormat(owner)
            {
                WidthTwips = WidthTwips,
                HeightTwips = HeightTwips,
                Landscape = Landscape,
                RestartPageNumbering = RestartPageNumbering
            };
            copy.margins.CopyFrom(margins);
            return copy;
        }

        /// <summary>A landscape page reports its sides swapped.</summary>
        public bool Landscape { get; set; }

        public bool RestartPageNumbering { get; set; }

        public PageSize PageSize
        {
            get { return new PageSize(owner, this); }
        }

        public PageMargins PageMargins
        {
            get { return margins; }
        }
    }

    /// <summary>Page size in the TextControl's PageUnit.</summary>
    public class PageSize
    {
        private readonly TextControl owner;
        private readonly SectionFormat format;

        internal PageSize(TextControl owner, SectionFormat format)
        {
            this.owner = owner;
            this.format = format;
        }

        public double Width
        {
            get { return (format.Landscape ? format.HeightTwips : format.WidthTwips) / owner.TwipsPerUnit; }
            set
            {
                int twips = (int)Math.Round(value * owner.TwipsPerUnit);
                if (format.Landscape) format.HeightTwips = twips; else format.WidthTwips = twips;
            }
        }

        public double Height
        {
            get { return (format.Landscape ? format.WidthTwips : format.HeightTwips) / owner.TwipsPerUnit; }
            set
            {
                int twips = (int)Math.Round(value * owner.TwipsPerUnit);
                if (format.Landscape) format.WidthTwips = twips; else format.HeightTwips = twips;
            }
        }
    }

    /// <summary>Page margins in the TextControl's PageUnit; one inch each by default.</summary>
    public class PageMargins
    {
        private readonly TextControl owner;
        private int left = 1440, right = 1440, top = 1440, bottom = 1440;

        internal PageMargins(TextControl owner)
        {
            this.owner = owner;
        }

        internal void CopyFrom(PageMargins other)
        {
            left = other.left;
            right = other.right;
            top = other.top;
            bottom = other.bottom;
        }

        public double Left
        {
            get { return left / owner.TwipsPerUnit; }
            set { left = (int)Math.Round(value * owner.TwipsPerUnit); }
        }

        public double Right
        {
            get { return right / owner.TwipsPerUnit; }
            set { right = (int)Math.Round(value * owner.TwipsPerUnit); }
        }

        public double Top
        {
            get { return top / owner.TwipsPerUnit; }
            set { top = (int)Math.Round(value * owner.TwipsPerUnit); }
        }

        public double Bottom
        {
            get { return bottom / owner.TwipsPerUnit; }
            set { bottom = (int)Math.Round(value * owner.TwipsPerUnit); }
        }
    }

    /// <summary>A header or footer: a small text of its own, selected as a whole.</summary>
    public class HeaderFooter : IFormattedText
    {
        internal readonly RichTextBox Box = new RichTextBox();
        private readonly PageNumberFieldCollection pageNumberFields;
        private readonly ImageCollection images = new ImageCollection();

        internal HeaderFooter(HeaderFooterType type)
        {
            Type = type;
            pageNumberFields = new PageNumberFieldCollection(this);
        }

        internal HeaderFooterType Type { get; }

        /// <summary>The whole text of the header or footer.</summary>
        public Selection Selection
        {
            get
            {
                Box.SelectAll();
                return new Selection(Box, null);
            }
        }

        public PageNumberFieldCollection PageNumberFields
        {
            get { return pageNumberFields; }
        }

        MisspelledWordCollection IFormattedText.MisspelledWords
        {
            // A new, empty collection comes back on each call in this stub, which has no spell
            // checker, unlike TX Text Control, where a header or footer lists the words its spell
            // checker marks.
            get { return new MisspelledWordCollection(); }
        }

        ImageCollection IFormattedText.Images
        {
            get { return images; }
        }
    }

    public class HeaderFooterCollection : IEnumerable
    {
        private static readonly HeaderFooterType[] kinds =
            { HeaderFooterType.Header, HeaderFooterType.Footer, HeaderFooterType.FirstPage, HeaderFooterType.FooterFirstPage };
        private readonly List<HeaderFooter> list = new List<HeaderFooter>();

        /// <summary>Adds the headers and footers named by the flags that the section does not have yet.</summary>
        public bool Add(HeaderFooterType type)
        {
            bool added = false;
            foreach (var kind in kinds.Where(k => (type & k) != 0 && GetItem(k) == null))
            {
                list.Add(new HeaderFooter(kind));
                added = true;
            }
            return added;
        }

        /// <summary>Removes the headers and footers named by the flags.</summary>
        public void Remove(HeaderFooterType type)
        {
            list.RemoveAll(h => (type & h.Type) != 0);
        }

        /// <summary>The header or footer of one kind, or null.</summary>
        public HeaderFooter GetItem(HeaderFooterType type)
        {
            return list.FirstOrDefault(h => h.Type == type);
        }

        public IEnumerator GetEnumerator()
        {
            return list.ToList().GetEnumerator();
        }
    }

    /// <summary>A page number shown in a header or footer.</summary>
    public class PageNumberField
    {
        public PageNumberField(int startNumber, NumberFormat numberFormat)
        {
            StartNumber = startNumber;
            NumberFormat = numberFormat;
        }

        internal int StartNumber { get; }
        internal NumberFormat NumberFormat { get; }

        /// <summary>The number as shown on the first page.</summary>
        internal string Text
        {
            get { return NumberFormat == NumberFormat.UppercaseRoman ? Roman(StartNumber) : StartNumber.ToString(); }
        }

        private static string Roman(int number)
        {
            var values = new[] { 1000, 900, 500, 400, 100, 90, 50, 40, 10, 9, 5, 4, 1 };
            var letters = new[] { "M", "CM", "D", "CD", "C", "XC", "L", "XL", "X", "IX", "V", "IV", "I" };
            var text = new System.Text.StringBuilder();
            for (int i = 0; i < values.Length; i++)
                for (; number >= values[i]; number -= values[i])
                    text.Append(letters[i]);
            return text.ToString();
        }
    }

    public class PageNumberFieldCollection : IEnumerable
    {
        private readonly HeaderFooter owner;
        private readonly List<PageNumberField> list = new List<PageNumberField>();

        internal PageNumberFieldCollection(HeaderFooter owner)
        {
            this.owner = owner;
        }

        /// <summary>Adds a page number at the end of the header or footer text.</summary>
        public bool Add(PageNumberField field)
        {
            list.Add(field);
            // The field becomes plain fixed text showing its start number, so every page shows the
            // same number and later edits never update it, unlike TX Text Control, where a page
            // number field shows the number of the page it is printed on.
            owner.Box.AppendText(field.Text);
            return true;
        }

        public IEnumerator GetEnumerator()
        {
            return list.GetEnumerator();
        }
    }
}
