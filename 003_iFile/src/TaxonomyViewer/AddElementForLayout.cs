using System;
using System.Collections.Generic;
using System.Windows.Forms;
using TaxonomyLoader;

namespace iFile.TaxonomyViewer
{
    /// <summary>
    /// Dialog that lists the elements of the loaded taxonomy by standard label and lets the user
    /// pick one. SelectedHref holds the picked element's href ("schemaFile#id"), or "" when the
    /// dialog is closed without a pick.
    /// </summary>
    public class AddElementForLayout : Form
    {
        private ListBox lsBxElements;

        private Button btnOk;

        private Button btnCancel;

        private List<string> elementHrefs = new List<string>();

        public string SelectedHref = "";

        public AddElementForLayout(string title)
        {
            this.InitializeComponent();
            this.Text = title;
            TaxonomyManaging txm = new TaxonomyManaging();
            if (TaxonomyManaging._DTS != null)
            {
                foreach (XsdSchema xsd in TaxonomyManaging._DTS.XsdSchemas)
                {
                    foreach (XsdElement xel in xsd.Elements)
                    {
                        string href = xsd.FileName + "#" + xel.Id;
                        elementHrefs.Add(href);
                        this.lsBxElements.Items.Add(txm.GetLabelValue(href, "http://www.xbrl.org/2003/role/label") + " (" + xel.Id + ")");
                    }
                }
            }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            if (this.lsBxElements.SelectedIndex > -1)
            {
                this.SelectedHref = elementHrefs[this.lsBxElements.SelectedIndex];
            }
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void InitializeComponent()
        {
            this.lsBxElements = new ListBox();
            this.btnOk = new Button();
            this.btnCancel = new Button();
            base.SuspendLayout();
            this.lsBxElements.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lsBxElements.FormattingEnabled = true;
            this.lsBxElements.Location = new System.Drawing.Point(12, 12);
            this.lsBxElements.Name = "lsBxElements";
            this.lsBxElements.Size = new System.Drawing.Size(460, 355);
            this.lsBxElements.TabIndex = 0;
            this.lsBxElements.DoubleClick += new EventHandler(this.btnOk_Click);
            this.btnOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnOk.Location = new System.Drawing.Point(316, 377);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 1;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnCancel.Location = new System.Drawing.Point(397, 377);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.CancelButton = this.btnCancel;
            base.ClientSize = new System.Drawing.Size(484, 412);
            base.Controls.Add(this.lsBxElements);
            base.Controls.Add(this.btnOk);
            base.Controls.Add(this.btnCancel);
            base.MinimizeBox = false;
            base.Name = "AddElementForLayout";
            base.StartPosition = FormStartPosition.CenterParent;
            base.ResumeLayout(false);
        }
    }
}
