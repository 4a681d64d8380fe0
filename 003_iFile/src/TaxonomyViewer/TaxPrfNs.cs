/*
 * Lets the user enter a taxonomy prefix, pre-filled from the stored generation details, and saves
 * it only if it passes validation. Submit accepts only the letters A to Z, checked after
 * uppercasing so lowercase input also passes, and a length of 2 to 10. It then stores the prefix
 * in lower case, blanks the namespace, scheme and schema file name, writes the details and closes.
 * Cancel closes without saving.
 */
using System;
using System.Windows.Forms;
using iFile.Classes;

namespace iFile.TaxonomyViewer
{
    public class TaxPrfNs : Form
    {
        private Label label1;
        private TextBox txtPrefix;
        private Button btnCancel;
        private Button btnSubmit;
        /// <summary>
        /// Read when the form is constructed to fill the text box, and written back only on a valid
        /// submit.
        /// </summary>
        private GenerationDetails oGenerationDetails = new GenerationDetails();
        private System.ComponentModel.IContainer components = null;

        public TaxPrfNs()
        {
            InitializeComponent();
            txtPrefix.Text = oGenerationDetails.Prefix;
        }

        private void btnSubmit_Click(object sender, EventArgs e)
        {
            string prefix = txtPrefix.Text.ToUpper();
            for (int i = 0; i < prefix.Length; i++)
            {
                int ascii_code = prefix[i];
                // The character check runs before the length checks, so a bad character is
                // reported first. An empty box skips this loop and fails the minimum-length test.
                if (ascii_code < (int)'A' || ascii_code > (int)'Z')
                {
                    MessageBox.Show("Found invalid character '" + prefix[i] + "' in prefix text");
                    txtPrefix.Focus();
                    return;
                }
            }
            if (prefix.Length < 2)
            {
                MessageBox.Show("Prefix must be atleast of 2 characters");
                txtPrefix.Focus();
            }
            else if (prefix.Length > 10)
            {
                MessageBox.Show("Prefix length cannot be more than 10 characters");
                txtPrefix.Focus();
            }
            else
            {
                // Stored in lower case although it was checked in upper case. Clearing the other
                // three fields keeps the saved details from pairing the new prefix with the
                // previous namespace, scheme or schema file name.
                oGenerationDetails.Prefix = txtPrefix.Text.ToLower();
                oGenerationDetails.Namespace = "";
                oGenerationDetails.Scheme = "";
                oGenerationDetails.SchemaFileName = "";
                oGenerationDetails.WriteGenerationDetails();
                this.Close();
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.txtPrefix = new System.Windows.Forms.TextBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnSubmit = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(10, 21);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(38, 15);
            this.label1.TabIndex = 0;
            this.label1.Text = "Prefix";
            this.txtPrefix.Location = new System.Drawing.Point(69, 20);
            this.txtPrefix.Name = "txtPrefix";
            this.txtPrefix.Size = new System.Drawing.Size(102, 20);
            this.txtPrefix.TabIndex = 2;
            this.btnCancel.Location = new System.Drawing.Point(97, 60);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(68, 25);
            this.btnCancel.TabIndex = 8;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            this.btnSubmit.Location = new System.Drawing.Point(18, 60);
            this.btnSubmit.Name = "btnSubmit";
            this.btnSubmit.Size = new System.Drawing.Size(68, 25);
            this.btnSubmit.TabIndex = 9;
            this.btnSubmit.Text = "Submit";
            this.btnSubmit.UseVisualStyleBackColor = true;
            this.btnSubmit.Click += new System.EventHandler(this.btnSubmit_Click);
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(188, 102);
            this.Controls.Add(this.btnSubmit);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.txtPrefix);
            this.Controls.Add(this.label1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TaxPrfNs";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Taxonomy Prefix";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
