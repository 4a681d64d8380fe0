// Stand-in for TX Text Control's RulerBar and ButtonBar controls (TXTextControl.dll / TXTextControl.Windows.Forms.dll).
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TXTextControl
{
    public class RulerBarColors
    {
        public Color BackColor { get; set; } = SystemColors.Control;
        public Color GradientBackColor { get; set; } = SystemColors.Control;
    }

    /// <summary>A ruler with a mark every half inch.</summary>
    public class RulerBar : Control
    {
        private readonly RulerBarColors displayColors = new RulerBarColors();

        public RulerBar()
        {
            Size = new Size(200, 25);
        }

        public RulerBarColors DisplayColors
        {
            get { return displayColors; }
        }

        public RulerBarAlignment Alignment { get; set; }

        /// <summary>
        /// This stub only draws gray marks every half inch on the back color, whereas TX Text
        /// Control's RulerBar also shows the connected TextControl's margins, indents and tab stops
        /// and lets the user drag them.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.Clear(displayColors.BackColor);
            float step = e.Graphics.DpiX / 2;
            bool vertical = Height > Width;
            int length = vertical ? Height : Width;
            for (int i = 1; i * step < length; i++)
            {
                float at = i * step;
                float mark = i % 2 == 0 ? 8 : 4;
                if (vertical) e.Graphics.DrawLine(Pens.Gray, Width - mark, at, Width, at);
                else e.Graphics.DrawLine(Pens.Gray, at, Height - mark, at, Height);
            }
        }
    }

    /// <summary>A bar of formatting buttons (bold, italic, underline) for the TextControl it is given to.</summary>
    public class ButtonBar : ToolStrip
    {
        internal TextControl Target;

        /// <summary>
        /// This stub offers only bold, italic and underline buttons, whereas TX Text Control's
        /// ButtonBar also has font name, font size and paragraph alignment controls.
        /// </summary>
        public ButtonBar()
        {
            AddButton("B", FontStyle.Bold);
            AddButton("I", FontStyle.Italic);
            AddButton("U", FontStyle.Underline);
        }

        private void AddButton(string text, FontStyle style)
        {
            var button = new ToolStripButton(text) { Font = new Font(Font, style) };
            button.Click += (s, e) =>
            {
                if (Target == null) return;
                var selection = Target.Selection;
                if (style == FontStyle.Bold) selection.Bold = !selection.Bold;
                else if (style == FontStyle.Italic) selection.Italic = !selection.Italic;
                else selection.Underline = selection.Underline == FontUnderlineStyle.None ? FontUnderlineStyle.Single : FontUnderlineStyle.None;
            };
            Items.Add(button);
        }
    }
}
