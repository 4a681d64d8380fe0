using System.Drawing;
using System.Windows.Forms;

namespace iFile.iFileCore.UI.Forms
{
    /// <summary>
    /// Shared borderless preview of a cell's long content (a text block or a footnote): a caption
    /// line and the content below it. One instance serves every caller; GetInstance(caption, text)
    /// fills it, Show(point) places it at the pointer, Hide() takes it away.
    /// </summary>
    public class PreviewRTF : Form
    {
        private static PreviewRTF instance;
        private Label lblCaption;
        private RichTextBox rtbContent;

        private PreviewRTF()
        {
            InitializeComponent();
        }

        public static PreviewRTF GetInstance()
        {
            if (instance == null || instance.IsDisposed)
            {
                instance = new PreviewRTF();
            }
            return instance;
        }

        public static PreviewRTF GetInstance(string caption, string text)
        {
            PreviewRTF preview = GetInstance();
            preview.lblCaption.Text = caption;
            // Text already in rich text format is shown formatted, anything else as plain text.
            if (text != null && text.StartsWith(@"{\rtf"))
            {
                preview.rtbContent.Rtf = text;
            }
            else
            {
                preview.rtbContent.Text = text ?? string.Empty;
            }
            return preview;
        }

        public void Show(Point location)
        {
            Location = new Point(location.X + 10, location.Y + 10);
            if (!Visible)
            {
                Show();
            }
            BringToFront();
        }

        private void InitializeComponent()
        {
            this.lblCaption = new System.Windows.Forms.Label();
            this.rtbContent = new System.Windows.Forms.RichTextBox();
            this.SuspendLayout();
            // 
            // lblCaption
            // 
            this.lblCaption.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblCaption.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblCaption.Height = 34;
            this.lblCaption.Name = "lblCaption";
            // 
            // rtbContent
            // 
            this.rtbContent.BackColor = System.Drawing.SystemColors.Info;
            this.rtbContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rtbContent.Name = "rtbContent";
            this.rtbContent.ReadOnly = true;
            // 
            // PreviewRTF
            // 
            this.BackColor = System.Drawing.SystemColors.Info;
            this.ClientSize = new System.Drawing.Size(400, 250);
            this.Controls.Add(this.rtbContent);
            this.Controls.Add(this.lblCaption);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "PreviewRTF";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.TopMost = true;
            this.ResumeLayout(false);
        }
    }
}
