namespace iFile.Package.DigitalSignature
{
    partial class EncryptionMethod
    {
        private System.ComponentModel.IContainer components = null;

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
            this.button1 = new System.Windows.Forms.Button();
            this.rbDigiSign = new System.Windows.Forms.RadioButton();
            this.rbSymEnc = new System.Windows.Forms.RadioButton();
            this.SuspendLayout();
            // 
            // button1
            // 
            this.button1.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.button1.Location = new System.Drawing.Point(180, 33);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(81, 33);
            this.button1.TabIndex = 7;
            this.button1.Text = "OK";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // rbDigiSign
            // 
            this.rbDigiSign.AutoSize = true;
            this.rbDigiSign.Location = new System.Drawing.Point(23, 59);
            this.rbDigiSign.Name = "rbDigiSign";
            this.rbDigiSign.Size = new System.Drawing.Size(104, 17);
            this.rbDigiSign.TabIndex = 6;
            this.rbDigiSign.TabStop = true;
            this.rbDigiSign.Text = "Digital Certificate";
            this.rbDigiSign.UseVisualStyleBackColor = true;
            // 
            // rbSymEnc
            // 
            this.rbSymEnc.AutoSize = true;
            this.rbSymEnc.Location = new System.Drawing.Point(23, 23);
            this.rbSymEnc.Name = "rbSymEnc";
            this.rbSymEnc.Size = new System.Drawing.Size(126, 17);
            this.rbSymEnc.TabIndex = 4;
            this.rbSymEnc.TabStop = true;
            this.rbSymEnc.Tag = "";
            this.rbSymEnc.Text = "Symmetric Encryption";
            this.rbSymEnc.UseVisualStyleBackColor = true;
            // 
            // EncryptionMethod
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 100);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.rbDigiSign);
            this.Controls.Add(this.rbSymEnc);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EncryptionMethod";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Encryption Method";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.RadioButton rbDigiSign;
        private System.Windows.Forms.RadioButton rbSymEnc;
    }
}
