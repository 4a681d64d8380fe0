using System;
using System.Windows.Forms;

namespace iFile.Package
{
    /// <summary>
    /// Asks where a tag or value applies: to the entire row, the entire column or the current cell
    /// of the active cell.
    /// </summary>
    public class SelectOrientation : Form
    {
        private ComboBox cmbOrientation;
        private string selected = "";

        /// <param name="purpose">What is being set, for example "Primary Tag" or "Scale"; shown in
        /// the title</param>
        public SelectOrientation(string purpose)
        {
            this.Text = "Apply " + purpose + " to";
            this.Width = 300;
            this.Height = 140;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.MaximizeBox = false;
            this.MinimizeBox = false;

            cmbOrientation = new ComboBox();
            cmbOrientation.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbOrientation.Items.AddRange(new object[] { "Entire Row", "Entire Col", "Current Cell" });
            cmbOrientation.SelectedIndex = 0;
            cmbOrientation.SetBounds(12, 12, 260, 21);
            Button btnOk = new Button();
            btnOk.Text = "OK";
            btnOk.SetBounds(92, 60, 85, 28);
            btnOk.Click += new EventHandler(btnOk_Click);
            Button btnCancel = new Button();
            btnCancel.Text = "Cancel";
            btnCancel.SetBounds(187, 60, 85, 28);
            btnCancel.Click += new EventHandler(btnCancel_Click);
            this.Controls.Add(cmbOrientation);
            this.Controls.Add(btnOk);
            this.Controls.Add(btnCancel);
            this.AcceptButton = btnOk;
            this.CancelButton = btnCancel;
        }

        /// <summary>
        /// Shows the dialog and returns the choice ("Entire Row", "Entire Col" or "Current Cell"),
        /// or an empty string when it is cancelled.
        /// </summary>
        public string GetPrompt()
        {
            this.ShowDialog();
            return selected;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            selected = cmbOrientation.SelectedItem.ToString();
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            selected = "";
            this.Close();
        }
    }
}
