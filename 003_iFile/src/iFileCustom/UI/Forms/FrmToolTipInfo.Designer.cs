using iFile.iFileCustom.UI.UserControls;

namespace iFile.iFileCustom.UI.Forms
{
    partial class FrmToolTipInfo
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button btnMoreInfo;

        private RichTextBoxCustomLink richTextBoxToolTip;
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnMoreInfo = new System.Windows.Forms.Button();           
            this.richTextBoxToolTip = new RichTextBoxCustomLink();
            this.SuspendLayout();
            // 
            // btnMoreInfo
            // 
            this.btnMoreInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnMoreInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnMoreInfo.Location = new System.Drawing.Point(250, 88);
            this.btnMoreInfo.Name = "btnMoreInfo";
            this.btnMoreInfo.Size = new System.Drawing.Size(83, 20);
            this.btnMoreInfo.TabIndex = 1;
            this.btnMoreInfo.Text = "More information";
            this.btnMoreInfo.UseVisualStyleBackColor = true;
            this.btnMoreInfo.Visible = false;
          
            this.btnMoreInfo.Click += new System.EventHandler(this.btnMoreInfo_Click);
            // 
            // richTextBoxToolTip
            // 
            this.richTextBoxToolTip.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.richTextBoxToolTip.BackColor = System.Drawing.SystemColors.Info;
            this.richTextBoxToolTip.Location = new System.Drawing.Point(5, 5);
            this.richTextBoxToolTip.Name = "richTextBoxToolTip";
            this.richTextBoxToolTip.ReadOnly = true;
            this.richTextBoxToolTip.Size = new System.Drawing.Size(328, 103);
            this.richTextBoxToolTip.TabIndex = 2;
            this.richTextBoxToolTip.Text = "";
            this.richTextBoxToolTip.MouseDown += new System.Windows.Forms.MouseEventHandler(this.richTextBoxToolTip_MouseDown);
            // 
            // FrmToolTipInfo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(338, 113);
            this.Controls.Add(this.btnMoreInfo);
            this.Controls.Add(this.richTextBoxToolTip);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximumSize = new System.Drawing.Size(700, 600);
            this.Name = "FrmToolTipInfo";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.Text = "ToolTipInfo";
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.FrmToolTipInfo_MouseMove);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
