/*
 * Builds a fixed-size dialog with a caption, one text box and OK/Cancel buttons, leaving the
 * title, caption and the storing step to subclasses. A subclass passes its title and caption to
 * the base constructor, can then prefill or mask txtValue, and implements Save. OK calls Save at
 * most once and then closes the form.
 */
using System;
using System.Windows.Forms;

namespace iFile.Project
{
    /// <summary>
    /// Asks for one value of the project configuration, with OK and Cancel. OK with a non-empty
    /// entry hands it to Save; an empty entry leaves the configuration as it was (the callers
    /// check it again).
    /// </summary>
    public abstract class ProjectConfigValueForm : Form
    {
        /// <summary>
        /// Protected so subclass constructors, which run after this one has created it, can prefill
        /// it or set a password mask.
        /// </summary>
        protected TextBox txtValue;

        protected ProjectConfigValueForm(string title, string caption)
        {
            Label lblCaption = new Label();
            lblCaption.AutoSize = true;
            lblCaption.Location = new System.Drawing.Point(12, 15);
            lblCaption.Text = caption;
            this.txtValue = new TextBox();
            this.txtValue.SetBounds(15, 35, 257, 20);
            Button btnOk = new Button();
            btnOk.Text = "OK";
            btnOk.SetBounds(116, 66, 75, 23);
            btnOk.Click += new EventHandler(btnOk_Click);
            Button btnCancel = new Button();
            btnCancel.Text = "Cancel";
            btnCancel.SetBounds(197, 66, 75, 23);
            btnCancel.Click += new EventHandler(btnCancel_Click);
            this.Controls.Add(lblCaption);
            this.Controls.Add(this.txtValue);
            this.Controls.Add(btnOk);
            this.Controls.Add(btnCancel);
            this.AcceptButton = btnOk;
            this.CancelButton = btnCancel;
            this.ClientSize = new System.Drawing.Size(284, 101);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = title;
        }

        /// <summary>
        /// Receives the text as typed, not trimmed, so each subclass decides whether to trim.
        /// </summary>
        protected abstract void Save(string value);

        private void btnOk_Click(object sender, EventArgs e)
        {
            // Only the check trims: "  " skips Save, while " abc " reaches Save with its spaces.
            if (this.txtValue.Text.Trim() != "")
                this.Save(this.txtValue.Text);
            // Closes whether or not Save ran, so an entry of spaces ends the dialog without any
            // message.
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
