/*
 * Base dialog for picking from a list. A subclass fills lbxItems in its own constructor, which
 * runs after InitializeComponent has created the list, and it receives the picked position through
 * OnPick.
 */
using System;
using System.Windows.Forms;

namespace iFile.Classes
{
    /// <summary>
    /// A list to pick one entry from, with OK and Cancel. OK (or a double click) with an entry
    /// selected hands its index to OnPick and closes the dialog; Cancel only closes it.
    /// </summary>
    public abstract class ListPickForm : Form
    {
        protected ListBox lbxItems;

        private Button btnOk;

        private Button btnCancel;

        protected ListPickForm()
        {
            this.InitializeComponent();
        }

        protected abstract void OnPick(int index);

        private void btnOk_Click(object sender, EventArgs e)
        {
            // With nothing selected, OK or a double click does nothing and the dialog stays open,
            // so OnPick never sees -1.
            if (this.lbxItems.SelectedIndex < 0) return;
            this.OnPick(this.lbxItems.SelectedIndex);
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void InitializeComponent()
        {
            this.lbxItems = new ListBox();
            this.btnOk = new Button();
            this.btnCancel = new Button();
            base.SuspendLayout();
            this.lbxItems.FormattingEnabled = true;
            this.lbxItems.Location = new System.Drawing.Point(12, 12);
            this.lbxItems.Name = "lbxItems";
            this.lbxItems.Size = new System.Drawing.Size(360, 212);
            this.lbxItems.TabIndex = 0;
            this.lbxItems.DoubleClick += new EventHandler(this.btnOk_Click);
            this.btnOk.Location = new System.Drawing.Point(216, 232);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 1;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            this.btnCancel.Location = new System.Drawing.Point(297, 232);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            base.AcceptButton = this.btnOk;
            base.CancelButton = this.btnCancel;
            base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new System.Drawing.Size(384, 267);
            base.Controls.Add(this.lbxItems);
            base.Controls.Add(this.btnOk);
            base.Controls.Add(this.btnCancel);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.StartPosition = FormStartPosition.CenterScreen;
            base.ResumeLayout(false);
        }
    }
}
