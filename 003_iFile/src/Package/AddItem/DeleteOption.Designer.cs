namespace iFile.Package.AddItem
{
    partial class DeleteOption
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DeleteOption));
            this.rdbDelCurrLyt = new System.Windows.Forms.RadioButton();
            this.chkDelElList = new System.Windows.Forms.CheckBox();
            this.btnSubmit = new System.Windows.Forms.Button();
            this.btnCnlDel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // rdbDelCurrLyt
            // 
            resources.ApplyResources(this.rdbDelCurrLyt, "rdbDelCurrLyt");
            this.rdbDelCurrLyt.Name = "rdbDelCurrLyt";
            this.rdbDelCurrLyt.TabStop = true;
            this.rdbDelCurrLyt.UseVisualStyleBackColor = true;
            // 
            // chkDelElList
            // 
            resources.ApplyResources(this.chkDelElList, "chkDelElList");
            this.chkDelElList.Name = "chkDelElList";
            this.chkDelElList.UseVisualStyleBackColor = true;
            // 
            // btnSubmit
            // 
            this.btnSubmit.BackColor = System.Drawing.Color.Gray;
            resources.ApplyResources(this.btnSubmit, "btnSubmit");
            this.btnSubmit.ForeColor = System.Drawing.Color.White;
            this.btnSubmit.Name = "btnSubmit";
            this.btnSubmit.UseVisualStyleBackColor = false;
            this.btnSubmit.Click += new System.EventHandler(this.btnSubmit_Click);
            // 
            // btnCnlDel
            // 
            this.btnCnlDel.BackColor = System.Drawing.Color.Gray;
            resources.ApplyResources(this.btnCnlDel, "btnCnlDel");
            this.btnCnlDel.ForeColor = System.Drawing.Color.White;
            this.btnCnlDel.Name = "btnCnlDel";
            this.btnCnlDel.UseVisualStyleBackColor = false;
            this.btnCnlDel.Click += new System.EventHandler(this.btnCnlDel_Click);
            // 
            // DeleteOption
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ControlBox = false;
            this.Controls.Add(this.btnCnlDel);
            this.Controls.Add(this.btnSubmit);
            this.Controls.Add(this.chkDelElList);
            this.Controls.Add(this.rdbDelCurrLyt);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "DeleteOption";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.RadioButton rdbDelCurrLyt;
        private System.Windows.Forms.CheckBox chkDelElList;
        private System.Windows.Forms.Button btnSubmit;
        private System.Windows.Forms.Button btnCnlDel;
    }
}
