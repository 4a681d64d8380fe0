namespace iFile.Project
{
    partial class ButtonUC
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnrtclick = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // btnrtclick
            // 
            this.btnrtclick.Location = new System.Drawing.Point(24, 54);
            this.btnrtclick.Name = "btnrtclick";
            this.btnrtclick.Size = new System.Drawing.Size(87, 38);
            this.btnrtclick.TabIndex = 0;
            this.btnrtclick.Text = "Properties";
            this.btnrtclick.UseVisualStyleBackColor = true;
            this.btnrtclick.Click += new System.EventHandler(this.btnrtclick_Click);
            // 
            // ButtonUC
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnrtclick);
            this.Name = "ButtonUC";
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button btnrtclick;
    }
}
