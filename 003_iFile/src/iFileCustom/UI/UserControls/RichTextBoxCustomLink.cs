using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace iFile.iFileCustom.UI.UserControls
{
    /// <summary>
    /// Rich text box whose inserted links are shown blue and underlined; a click on one raises
    /// LinkClicked with the link's text (the tooltip opens the matching attached file).
    /// </summary>
    public class RichTextBoxCustomLink : RichTextBox
    {
        private readonly List<KeyValuePair<int, string>> links = new List<KeyValuePair<int, string>>();

        public RichTextBoxCustomLink()
        {
            DetectUrls = false;
        }

        /// <summary>
        /// Inserts text at the given character position (clamped to the text) and marks it as a link.
        /// </summary>
        public void InsertLink(string text, int position)
        {
            if (position < 0)
                position = 0;
            if (position > TextLength)
                position = TextLength;

            // links after the insertion point move along with the text
            for (int i = 0; i < links.Count; i++)
            {
                if (links[i].Key >= position)
                    links[i] = new KeyValuePair<int, string>(links[i].Key + text.Length, links[i].Value);
            }

            Select(position, 0);
            SelectedText = text;
            Select(position, text.Length);
            SelectionColor = Color.Blue;
            SelectionFont = new Font(Font, FontStyle.Underline);
            Select(position + text.Length, 0);
            SelectionColor = ForeColor;
            SelectionFont = Font;
            links.Add(new KeyValuePair<int, string>(position, text));
        }

        protected override void OnTextChanged(System.EventArgs e)
        {
            base.OnTextChanged(e);
            if (TextLength == 0)
                links.Clear();
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            int index = GetCharIndexFromPosition(e.Location);
            foreach (KeyValuePair<int, string> link in links)
            {
                if (index >= link.Key && index < link.Key + link.Value.Length)
                {
                    OnLinkClicked(new LinkClickedEventArgs(link.Value));
                    break;
                }
            }
        }
    }
}
