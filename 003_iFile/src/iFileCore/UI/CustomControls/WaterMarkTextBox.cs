using System.Drawing;
using System.Windows.Forms;

namespace iFile.iFileCore.UI.CustomControls
{
    /// <summary>
    /// Text box that shows a grey hint (WaterMarkText) while it is empty and has no focus.
    /// The hint is only drawn, never put in Text, so callers still read an empty Text.
    /// </summary>
    public class WaterMarkTextBox : TextBox
    {
        private const int WM_PAINT = 0x000F;
        private string waterMarkText = string.Empty;
        private Color waterMarkColor = Color.Gray;

        public string WaterMarkText
        {
            get { return waterMarkText; }
            set { waterMarkText = value; Invalidate(); }
        }

        public Color WaterMarkColor
        {
            get { return waterMarkColor; }
            set { waterMarkColor = value; Invalidate(); }
        }

        protected override void OnTextChanged(System.EventArgs e)
        {
            base.OnTextChanged(e);
            Invalidate();
        }

        protected override void OnGotFocus(System.EventArgs e)
        {
            base.OnGotFocus(e);
            Invalidate();
        }

        protected override void OnLostFocus(System.EventArgs e)
        {
            base.OnLostFocus(e);
            Invalidate();
        }

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            if (m.Msg == WM_PAINT && string.IsNullOrEmpty(Text) && !Focused && !string.IsNullOrEmpty(waterMarkText))
            {
                using (Graphics g = CreateGraphics())
                {
                    TextRenderer.DrawText(g, waterMarkText, Font, ClientRectangle, waterMarkColor, TextFormatFlags.Left | TextFormatFlags.VerticalCenter);
                }
            }
        }
    }
}
