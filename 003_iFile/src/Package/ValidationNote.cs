/*
 * Shows a fixed-size confirmation dialog before an XBRL instance is generated and records the
 * user's choice in toContinue. Each button sets the flag and then closes the form, so the flag
 * only holds the answer once the form has closed.
 */
using System;
using System.Windows.Forms;

namespace ZenvaNia.Package
{
    /// <summary>
    /// Note shown before an XBRL instance is generated; toContinue tells whether the user chose to
    /// go on.
    /// </summary>
    public class ValidationNote : Form
    {
        /// <summary>
        /// Starts false, so closing the form with the title-bar close box, without pressing either
        /// button, counts as declining.
        /// </summary>
        public bool toContinue = false;

        public ValidationNote()
        {
            this.Text = "Generate XBRL Instance";
            this.Width = 460;
            this.Height = 200;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.MaximizeBox = false;
            this.MinimizeBox = false;

            Label lblNote = new Label();
            lblNote.Text = "The template is validated before the XBRL instance is generated. Validation errors are listed in the validation window and stop the generation.";
            lblNote.SetBounds(12, 12, 420, 80);

            Button btnContinue = new Button();
            btnContinue.Text = "Continue";
            btnContinue.SetBounds(250, 110, 85, 28);
            btnContinue.Click += new EventHandler(btnContinue_Click);

            Button btnCancel = new Button();
            btnCancel.Text = "Cancel";
            btnCancel.SetBounds(345, 110, 85, 28);
            btnCancel.Click += new EventHandler(btnCancel_Click);

            this.Controls.Add(lblNote);
            this.Controls.Add(btnContinue);
            this.Controls.Add(btnCancel);
            // Enter clicks Continue and Escape clicks Cancel. Keyboard answers therefore run the
            // same handlers and set the flag the same way as mouse clicks.
            this.AcceptButton = btnContinue;
            this.CancelButton = btnCancel;
        }

        private void btnContinue_Click(object sender, EventArgs e)
        {
            // The flag is set before Close, so it already holds the answer when the form finishes
            // closing.
            toContinue = true;
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            toContinue = false;
            this.Close();
        }
    }
}
