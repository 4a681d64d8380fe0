// Stand-in for UIComponents.XPPanel (UIComponents.dll): a Panel with a caption bar that collapses it to the
// caption or opens it to the height given to its constructor.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace UIComponents
{
    /// <summary>
    /// Setting PanelState to a new value resizes the panel to the 25-pixel caption or to the
    /// constructor's height, repaints it and raises Expanded, whichever way the state changes;
    /// setting the current value does nothing. A click with its Y in the caption toggles the state.
    /// Moving into or out of the caption repaints only that strip, switching the caption text to or
    /// from the highlight colour. Painting skips the body gradient when the panel is no taller than
    /// the caption, and the arrow points up while opened and down while collapsed.
    /// </summary>
    public enum XPPanelState
    {
        Opened,
        Collapsed
    }

    public enum CornerType
    {
        None,
        TopLeftAndRight
    }

    public enum XPPanelStyle
    {
        Default
    }

    /// <summary>Start and end colours of a gradient.</summary>
    public class GradientColor
    {
        public Color Start { get; set; } = SystemColors.Control;
        public Color End { get; set; } = SystemColors.Control;
    }

    public class PanelTextColors
    {
        public Color Foreground { get; set; } = SystemColors.ControlText;
    }

    public class PanelImageItems
    {
        public ImageList ImageSet { get; set; }
    }

    public class XPPanel : Panel
    {
        private const int CaptionHeight = 25;
        private readonly int expandedHeight;
        private XPPanelState panelState = XPPanelState.Opened;
        private bool hot;

        public XPPanel(int expandedHeight)
        {
            this.expandedHeight = expandedHeight;
            Height = expandedHeight;
            Padding = new Padding(0, CaptionHeight, 0, 0);
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint, true);
        }

        /// <summary>Raised when the panel opens or collapses.</summary>
        public event EventHandler Expanded;

        public string Caption { get; set; } = "";
        public CornerType CaptionCornerType { get; set; }
        public GradientColor CaptionGradient { get; } = new GradientColor();
        public LinearGradientMode CaptionGradientMode { get; set; }
        public Color CaptionUnderline { get; set; }
        public GradientColor PanelGradient { get; } = new GradientColor();
        public LinearGradientMode PanelGradientMode { get; set; }
        public Color OutlineColor { get; set; } = SystemColors.ControlDark;
        public PanelTextColors TextColors { get; } = new PanelTextColors();
        public PanelTextColors TextHighlightColors { get; } = new PanelTextColors();
        public PanelImageItems ImageItems { get; } = new PanelImageItems();
        public StringAlignment HorzAlignment { get; set; }
        public StringAlignment VertAlignment { get; set; }
        public XPPanelStyle XPPanelStyle { get; set; }

        public XPPanelState PanelState
        {
            get { return panelState; }
            set
            {
                if (panelState == value) return;
                panelState = value;
                Height = value == XPPanelState.Collapsed ? CaptionHeight : expandedHeight;
                Invalidate();
                Expanded?.Invoke(this, EventArgs.Empty);
            }
        }

        public void TogglePanelState()
        {
            PanelState = panelState == XPPanelState.Opened ? XPPanelState.Collapsed : XPPanelState.Opened;
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            if (e.Y < CaptionHeight) TogglePanelState();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            bool overCaption = e.Y < CaptionHeight;
            if (overCaption != hot)
            {
                hot = overCaption;
                Invalidate(new Rectangle(0, 0, Width, CaptionHeight));
            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            hot = false;
            Invalidate(new Rectangle(0, 0, Width, CaptionHeight));
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (Width <= 0 || Height <= 0) return;
            var caption = new Rectangle(0, 0, Width, CaptionHeight);
            if (Height > CaptionHeight)
            {
                var body = new Rectangle(0, CaptionHeight, Width, Height - CaptionHeight);
                using (var brush = new LinearGradientBrush(body, PanelGradient.Start, PanelGradient.End, PanelGradientMode))
                    e.Graphics.FillRectangle(brush, body);
            }
            using (var brush = new LinearGradientBrush(caption, CaptionGradient.Start, CaptionGradient.End, CaptionGradientMode))
                e.Graphics.FillRectangle(brush, caption);
            using (var pen = new Pen(CaptionUnderline))
                e.Graphics.DrawLine(pen, 0, CaptionHeight - 1, Width, CaptionHeight - 1);
            using (var pen = new Pen(OutlineColor))
                e.Graphics.DrawRectangle(pen, 0, 0, Width - 1, Height - 1);
            var format = new StringFormat { Alignment = HorzAlignment, LineAlignment = VertAlignment };
            var textArea = new Rectangle(6, 0, Width - 30, CaptionHeight);
            using (var brush = new SolidBrush(hot ? TextHighlightColors.Foreground : TextColors.Foreground))
            using (var bold = new Font(Font, FontStyle.Bold))
                e.Graphics.DrawString(Caption, bold, brush, textArea, format);
            // An arrow shows whether a click opens or collapses the panel.
            int x = Width - 18, y = CaptionHeight / 2;
            var arrow = panelState == XPPanelState.Opened
                ? new[] { new Point(x, y + 3), new Point(x + 8, y + 3), new Point(x + 4, y - 3) }
                : new[] { new Point(x, y - 3), new Point(x + 8, y - 3), new Point(x + 4, y + 3) };
            using (var brush = new SolidBrush(TextColors.Foreground))
                e.Graphics.FillPolygon(brush, arrow);
        }
    }
}
