namespace iFile.Package.AddItem
{
    partial class DeleteLineitem
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DeleteLineitem));
            this.label1 = new System.Windows.Forms.Label();
            this.btnDelSelItm = new System.Windows.Forms.Button();
            this.lsbxNewLineItems = new System.Windows.Forms.ListBox();
            this.btnXbrlDetails = new System.Windows.Forms.Button();
            this.btnVwLab = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // btnDelSelItm
            // 
            this.btnDelSelItm.BackColor = System.Drawing.Color.Gray;
            resources.ApplyResources(this.btnDelSelItm, "btnDelSelItm");
            this.btnDelSelItm.ForeColor = System.Drawing.Color.White;
            this.btnDelSelItm.Name = "btnDelSelItm";
            this.btnDelSelItm.UseVisualStyleBackColor = false;
            this.btnDelSelItm.Click += new System.EventHandler(this.btnDelSelItm_Click);
            // 
            // lsbxNewLineItems
            // 
            this.lsbxNewLineItems.FormattingEnabled = true;
            resources.ApplyResources(this.lsbxNewLineItems, "lsbxNewLineItems");
            this.lsbxNewLineItems.Name = "lsbxNewLineItems";
            // 
            // btnXbrlDetails
            // 
            this.btnXbrlDetails.BackColor = System.Drawing.Color.Gray;
            resources.ApplyResources(this.btnXbrlDetails, "btnXbrlDetails");
            this.btnXbrlDetails.ForeColor = System.Drawing.Color.White;
            this.btnXbrlDetails.Name = "btnXbrlDetails";
            this.btnXbrlDetails.UseVisualStyleBackColor = false;
            this.btnXbrlDetails.Click += new System.EventHandler(this.btnXbrlDetails_Click);
            // 
            // btnVwLab
            // 
            this.btnVwLab.BackColor = System.Drawing.Color.Gray;
            resources.ApplyResources(this.btnVwLab, "btnVwLab");
            this.btnVwLab.ForeColor = System.Drawing.Color.White;
            this.btnVwLab.Name = "btnVwLab";
            this.btnVwLab.UseVisualStyleBackColor = false;
            this.btnVwLab.Click += new System.EventHandler(this.btnVwLab_Click);
            // 
            // DeleteLineitem
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnVwLab);
            this.Controls.Add(this.btnXbrlDetails);
            this.Controls.Add(this.btnDelSelItm);
            this.Controls.Add(this.lsbxNewLineItems);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DeleteLineitem";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnDelSelItm;
        private System.Windows.Forms.ListBox lsbxNewLineItems;
        private System.Windows.Forms.Button btnXbrlDetails;
        private System.Windows.Forms.Button btnVwLab;
    }
}
