// Stand-in for TX Text Control's pages and input position (TXTextControl.dll). There is no page layout:
// a page ends at a page break ('\f') or where a section begins at a new page.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace TXTextControl
{
    public class Page
    {
        internal Page(int number, int position, int length, int section)
        {
            Number = number;
            Start = position + 1;
            Length = length;
            Section = section;
        }

        /// <summary>1-based page number.</summary>
        public int Number { get; }

        /// <summary>1-based position of the page's first character.</summary>
        public int Start { get; }

        public int Length { get; }

        /// <summary>Number of the section the page belongs to.</summary>
        public int Section { get; }
    }

    public class PageCollection : IEnumerable
    {
        private readonly List<Page> list = new List<Page>();

        internal PageCollection(TextControl owner)
        {
            string text = owner.Box.Text;
            var starts = new SortedSet<int> { 0 };
            for (int i = text.IndexOf('\f'); i >= 0; i = text.IndexOf('\f', i + 1))
                starts.Add(i + 1);
            foreach (var section in owner.Sections.List.Where(s => s.Kind == SectionBreakKind.BeginAtNewPage))
                starts.Add(section.Position);
            var sorted = starts.Where(s => s == 0 || s <= text.Length).ToList();
            for (int i = 0; i < sorted.Count; i++)
            {
                int end = i + 1 < sorted.Count ? sorted[i + 1] : text.Length;
                list.Add(new Page(i + 1, sorted[i], end - sorted[i], owner.Sections.At(sorted[i]).Number));
            }
        }

        /// <summary>The page with a 1-based number.</summary>
        public Page this[int number]
        {
            get { return list[number - 1]; }
        }

        public int Count
        {
            get { return list.Count; }
        }

        internal Page At(int position)
        {
            return list.Last(p => p.Start - 1 <= position);
        }

        public IEnumerator GetEnumerator()
        {
            return list.GetEnumerator();
        }
    }

    /// <summary>A position in the text, with the page, line and section that hold it.</summary>
    public class InputPosition
    {
        public InputPosition(int textPosition)
        {
            TextPosition = textPosition;
        }

        internal InputPosition(TextControl owner, int textPosition)
        {
            TextPosition = textPosition;
            string text = owner.Box.Text;
            Line = 1 + text.Take(textPosition).Count(c => c == '\n');
            Page = new PageCollection(owner).At(textPosition).Number;
            Section = owner.Sections.At(textPosition).Number;
        }

        /// <summary>0-based position in the text.</summary>
        public int TextPosition { get; }

        /// <summary>1-based page number.</summary>
        public int Page { get; }

        /// <summary>1-based line number.</summary>
        public int Line { get; }

        /// <summary>1-based section number.</summary>
        public int Section { get; }
    }
}
