using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace iFile.Package.AddItem
{
    /// <summary>
    /// Lets the user pick one of an element's labels (label role to text). SelectedLabel holds the
    /// picked text, or "" when the dialog is closed without a pick.
    /// </summary>
    public class SelectLabel : Form
    {
        private ListBox lbxLabels;

        private Button btnOk;

        private Button btnCancel;

        public static string SelectedLabel = "";

        public SelectLabel(Dictionary<string, string> labels)
        {
            this.InitializeComponent();
            SelectedLabel = "";
            foreach (string label in labels.Values)
                this.lbxLabels.Items.Add(label);
            if (this.lbxLabels.Items.Count > 0)
                this.lbxLabels.SelectedIndex = 0;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            if (this.lbxLabels.SelectedIndex > -1)
                SelectedLabel = this.lbxLabels.SelectedItem.ToString();
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            SelectedLabel = "";
            this.Close();
        }

        private void InitializeComponent()
        {
            this.lbxLabels = new ListBox();
            this.btnOk = new Button();
            this.btnCancel = new Button();
            base.SuspendLayout();
            this.lbxLabels.FormattingEnabled = true;
            this.lbxLabels.Location = new System.Drawing.Point(12, 12);
            this.lbxLabels.Name = "lbxLabels";
            this.lbxLabels.Size = new System.Drawing.Size(360, 160);
            this.lbxLabels.TabIndex = 0;
            this.lbxLabels.DoubleClick += new EventHandler(this.btnOk_Click);
            this.btnOk.Location = new System.Drawing.Point(216, 182);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 1;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            this.btnCancel.Location = new System.Drawing.Point(297, 182);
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
            base.ClientSize = new System.Drawing.Size(384, 217);
            base.Controls.Add(this.lbxLabels);
            base.Controls.Add(this.btnOk);
            base.Controls.Add(this.btnCancel);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "SelectLabel";
            base.StartPosition = FormStartPosition.CenterScreen;
            base.Text = "Select Label";
            base.ResumeLayout(false);
        }
    }
}
