namespace iFile.ProjectCreator
{
    partial class ListOfDimensions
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.lbl_SearchDim = new System.Windows.Forms.Label();
            this.txt_Dim = new System.Windows.Forms.TextBox();
            this.list_Dim = new System.Windows.Forms.ListBox();
            this.btn_SetDim = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.txt_CurrDim = new System.Windows.Forms.TextBox();
            this.btn_cancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lbl_SearchDim
            // 
            this.lbl_SearchDim.AutoSize = true;
            this.lbl_SearchDim.Location = new System.Drawing.Point(8, 48);
            this.lbl_SearchDim.Name = "lbl_SearchDim";
            this.lbl_SearchDim.Size = new System.Drawing.Size(93, 13);
            this.lbl_SearchDim.TabIndex = 0;
            this.lbl_SearchDim.Text = "Search Dimension";
            // 
            // txt_Dim
            // 
            this.txt_Dim.Location = new System.Drawing.Point(107, 45);
            this.txt_Dim.Name = "txt_Dim";
            this.txt_Dim.Size = new System.Drawing.Size(223, 20);
            this.txt_Dim.TabIndex = 1;
            this.txt_Dim.TextChanged += new System.EventHandler(this.txt_Dim_TextChanged);
            // 
            // list_Dim
            // 
            this.list_Dim.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.list_Dim.FormattingEnabled = true;
            this.list_Dim.HorizontalScrollbar = true;
            this.list_Dim.Location = new System.Drawing.Point(0, 71);
            this.list_Dim.Name = "list_Dim";
            this.list_Dim.Size = new System.Drawing.Size(339, 173);
            this.list_Dim.TabIndex = 2;
            // 
            // btn_SetDim
            // 
            this.btn_SetDim.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(229)))), ((int)(((byte)(247)))));
            this.btn_SetDim.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btn_SetDim.Location = new System.Drawing.Point(160, 250);
            this.btn_SetDim.Name = "btn_SetDim";
            this.btn_SetDim.Size = new System.Drawing.Size(75, 23);
            this.btn_SetDim.TabIndex = 3;
            this.btn_SetDim.Text = "Set";
            this.btn_SetDim.UseVisualStyleBackColor = false;
            this.btn_SetDim.Click += new System.EventHandler(this.btn_SetDim_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(8, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(93, 13);
            this.label1.TabIndex = 4;
            this.label1.Text = "Current Dimension";
            // 
            // txt_CurrDim
            // 
            this.txt_CurrDim.Location = new System.Drawing.Point(107, 15);
            this.txt_CurrDim.Name = "txt_CurrDim";
            this.txt_CurrDim.ReadOnly = true;
            this.txt_CurrDim.Size = new System.Drawing.Size(223, 20);
            this.txt_CurrDim.TabIndex = 5;
            // 
            // btn_cancel
            // 
            this.btn_cancel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(229)))), ((int)(((byte)(247)))));
            this.btn_cancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btn_cancel.Location = new System.Drawing.Point(252, 249);
            this.btn_cancel.Name = "btn_cancel";
            this.btn_cancel.Size = new System.Drawing.Size(75, 23);
            this.btn_cancel.TabIndex = 6;
            this.btn_cancel.Text = "Cancel";
            this.btn_cancel.UseVisualStyleBackColor = false;
            this.btn_cancel.Click += new System.EventHandler(this.btn_cancel_Click);
            // 
            // ListOfDimensions
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(229)))), ((int)(((byte)(247)))));
            this.ClientSize = new System.Drawing.Size(341, 282);
            this.Controls.Add(this.btn_cancel);
            this.Controls.Add(this.txt_CurrDim);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btn_SetDim);
            this.Controls.Add(this.list_Dim);
            this.Controls.Add(this.txt_Dim);
            this.Controls.Add(this.lbl_SearchDim);
            this.Name = "ListOfDimensions";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ListOfDimensions";
            this.Load += new System.EventHandler(this.ListOfDimensions_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lbl_SearchDim;
        private System.Windows.Forms.TextBox txt_Dim;
        private System.Windows.Forms.ListBox list_Dim;
        private System.Windows.Forms.Button btn_SetDim;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txt_CurrDim;
        private System.Windows.Forms.Button btn_cancel;
    }
}
