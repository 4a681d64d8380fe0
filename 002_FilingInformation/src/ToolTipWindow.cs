/*
 * Shows a single borderless, topmost tooltip form near a given point. The static tt tracks the
 * current window. cannotClose is true for about 100 ms after a window loads, so closing is
 * cancelled during that time and a new tooltip request in that period is ignored.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace FilingInformation
{
    public partial class ToolTipWindow : Form
    {
        /// <summary>
        /// The window being shown; cleared in FormClosing when the close is allowed.
        /// </summary>
        static ToolTipWindow tt = null;
        /// <summary>
        /// Set in Load and cleared by the one-shot timer. While it is true, FormClosing cancels
        /// every close.
        /// </summary>
        static bool cannotClose = false;
        private ToolTipWindow()
        {
            InitializeComponent();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        /// <summary>
        /// This function is used to show the tooltip window which has given text
        /// </summary>
        /// <param name="text">text should be displayed in tooltip window</param>
        /// <param name="pLoc">Location of the tooltip window</param>
        /// <param name="isErr">Boolean value to change color of text</param>
        public static void ShowToolTipWindow(string text, Point pLoc, bool isErr)
        {
            // If the previous window loaded less than 100 ms ago, this close is cancelled and the
            // check below returns, so the old window stays and the new text is not shown.
            if (tt != null)
            {
                tt.Close();
                tt = null;
            }
            if (cannotClose) return;
            // ToArray takes a snapshot first, because closing a form removes it from OpenForms
            // during the loop.
            foreach (var _form in Application.OpenForms.Cast<Form>().ToArray())
            {
                Form f = _form as Form;
                if (f as ToolTipWindow != null)
                {
                    f.Close();
                }
            }
            tt = new ToolTipWindow();
            tt.StartPosition = FormStartPosition.Manual;
            tt.Location = new Point(pLoc.X + 10, pLoc.Y + 10);
            if (isErr) tt.label1.ForeColor = Color.Red;
            tt.label1.Text = text;
            // The window grows by 30 pixels for every 50 characters. For 120 characters, m =
            // 120/50 + 1 = 3, so the label is 90 and the form is 110 high.
            int m = (text.Length / 50) + 1;
            tt.label1.Height = 30 * m;
            tt.Height = (30 * m) + 20;
            tt.Show();
        }

        private void ToolTipWindow_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                this.Close();
            }
        }

        public static void CloseToolTipWindow()
        {
            for (int i = 0; i < Application.OpenForms.Count; i++)
            {
                if (Application.OpenForms[i] as ToolTipWindow != null)
                {
                    Application.OpenForms[i].Close();
                }
            }
        }

        private void ToolTipWindow_FormClosing(object sender, FormClosingEventArgs e)
        {
            // A cancelled close leaves tt pointing at this window; an allowed close clears it.
            if (cannotClose) e.Cancel = true;
            else tt = null;
        }

        private void ToolTipWindow_Leave(object sender, EventArgs e)
        {
            if (tt != null) tt.Close();
        }

        private void ToolTipWindow_Load(object sender, EventArgs e)
        {
            // The timer fires once; its first tick clears cannotClose, then stops and disposes
            // itself.
            Timer t = new Timer();
            t.Interval = 100;
            cannotClose = true;
            t.Tick += new EventHandler(t_Tick);
            t.Start();
        }

        private void t_Tick(object sender, EventArgs e)
        {
            Timer temp = sender as Timer;
            cannotClose = false;
            temp.Stop();
            temp.Dispose();
        }
    }
}
