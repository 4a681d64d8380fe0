/*
 * Fixed-size dialog that shows a list of label strings in a scrollable list box, bound once when
 * the form is built.
 */
namespace iFile.Package.AddItem
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class AllLabels : Form
    {
        private ListBox listBox1;
        private IContainer components = null;

        public AllLabels(List<string> labels)
        {
            this.InitializeComponent();
            // A bound List<string> shows its items as they are now; later additions are not shown,
            // since List<T> raises no change events.
            this.listBox1.DataSource = labels;
        }

        private void button1_Click(object sender, EventArgs e)
        {
            base.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.listBox1 = new ListBox();
            base.SuspendLayout();
            this.listBox1.FormattingEnabled = true;
            this.listBox1.HorizontalScrollbar = true;
            this.listBox1.Location = new Point(12, 0x12);
            this.listBox1.Name = "listBox1";
            this.listBox1.ScrollAlwaysVisible = true;
            this.listBox1.Size = new Size(0x17a, 0xba);
            this.listBox1.TabIndex = 0;
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(0x192, 0xda);
            base.Controls.Add(this.listBox1);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "AllLabels";
            base.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "All Labels";
            base.ResumeLayout(false);
        }
    }
}
