namespace iFile.ProjectCreator
{
    partial class AddPrimaryTag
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
            this.components = new System.ComponentModel.Container();
            this.panel1 = new System.Windows.Forms.Panel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btn_Get = new System.Windows.Forms.Button();
            this.lbl_CurrCell = new System.Windows.Forms.Label();
            this.btn_Clear = new System.Windows.Forms.Button();
            this.txt_CurrLblRole = new System.Windows.Forms.TextBox();
            this.txt_CurrCell = new System.Windows.Forms.TextBox();
            this.lbl_CurrLblRole = new System.Windows.Forms.Label();
            this.txt_CurrLabel = new System.Windows.Forms.TextBox();
            this.lbl_CurrPriTag = new System.Windows.Forms.Label();
            this.txt_CurrPriTag = new System.Windows.Forms.TextBox();
            this.lbl_CurrLabel = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btn_SetNewPrimaryTag = new System.Windows.Forms.Button();
            this.list_SchemaElements = new System.Windows.Forms.ListBox();
            this.lbl_filter = new System.Windows.Forms.Label();
            this.txt_SearchPrim = new System.Windows.Forms.TextBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.prpGrdPnl = new System.Windows.Forms.Panel();
            this.panel1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.Controls.Add(this.groupBox1);
            this.panel1.Location = new System.Drawing.Point(3, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(267, 230);
            this.panel1.TabIndex = 0;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btn_Get);
            this.groupBox1.Controls.Add(this.lbl_CurrCell);
            this.groupBox1.Controls.Add(this.btn_Clear);
            this.groupBox1.Controls.Add(this.txt_CurrLblRole);
            this.groupBox1.Controls.Add(this.txt_CurrCell);
            this.groupBox1.Controls.Add(this.lbl_CurrLblRole);
            this.groupBox1.Controls.Add(this.txt_CurrLabel);
            this.groupBox1.Controls.Add(this.lbl_CurrPriTag);
            this.groupBox1.Controls.Add(this.txt_CurrPriTag);
            this.groupBox1.Controls.Add(this.lbl_CurrLabel);
            this.groupBox1.Location = new System.Drawing.Point(4, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(260, 224);
            this.groupBox1.TabIndex = 9;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Current Primary Tag";
            // 
            // btn_Get
            // 
            this.btn_Get.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btn_Get.Location = new System.Drawing.Point(182, 23);
            this.btn_Get.Name = "btn_Get";
            this.btn_Get.Size = new System.Drawing.Size(72, 24);
            this.btn_Get.TabIndex = 4;
            this.btn_Get.Text = "Get";
            this.btn_Get.UseVisualStyleBackColor = true;
            this.btn_Get.Click += new System.EventHandler(this.btn_Get_Click);
            // 
            // lbl_CurrCell
            // 
            this.lbl_CurrCell.AutoSize = true;
            this.lbl_CurrCell.Location = new System.Drawing.Point(8, 30);
            this.lbl_CurrCell.Name = "lbl_CurrCell";
            this.lbl_CurrCell.Size = new System.Drawing.Size(61, 13);
            this.lbl_CurrCell.TabIndex = 0;
            this.lbl_CurrCell.Text = "Current Cell";
            // 
            // btn_Clear
            // 
            this.btn_Clear.Enabled = false;
            this.btn_Clear.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btn_Clear.Location = new System.Drawing.Point(182, 196);
            this.btn_Clear.Name = "btn_Clear";
            this.btn_Clear.Size = new System.Drawing.Size(72, 25);
            this.btn_Clear.TabIndex = 8;
            this.btn_Clear.Text = "Clear";
            this.btn_Clear.UseVisualStyleBackColor = true;
            this.btn_Clear.Click += new System.EventHandler(this.btn_Clear_Click);
            // 
            // txt_CurrLblRole
            // 
            this.txt_CurrLblRole.Location = new System.Drawing.Point(11, 160);
            this.txt_CurrLblRole.Name = "txt_CurrLblRole";
            this.txt_CurrLblRole.ReadOnly = true;
            this.txt_CurrLblRole.Size = new System.Drawing.Size(243, 20);
            this.txt_CurrLblRole.TabIndex = 7;
            // 
            // txt_CurrCell
            // 
            this.txt_CurrCell.Location = new System.Drawing.Point(75, 27);
            this.txt_CurrCell.Name = "txt_CurrCell";
            this.txt_CurrCell.ReadOnly = true;
            this.txt_CurrCell.Size = new System.Drawing.Size(98, 20);
            this.txt_CurrCell.TabIndex = 4;
            // 
            // lbl_CurrLblRole
            // 
            this.lbl_CurrLblRole.AutoSize = true;
            this.lbl_CurrLblRole.Location = new System.Drawing.Point(8, 144);
            this.lbl_CurrLblRole.Name = "lbl_CurrLblRole";
            this.lbl_CurrLblRole.Size = new System.Drawing.Size(95, 13);
            this.lbl_CurrLblRole.TabIndex = 3;
            this.lbl_CurrLblRole.Text = "Current Label Role";
            // 
            // txt_CurrLabel
            // 
            this.txt_CurrLabel.Location = new System.Drawing.Point(11, 117);
            this.txt_CurrLabel.Name = "txt_CurrLabel";
            this.txt_CurrLabel.ReadOnly = true;
            this.txt_CurrLabel.Size = new System.Drawing.Size(243, 20);
            this.txt_CurrLabel.TabIndex = 6;
            // 
            // lbl_CurrPriTag
            // 
            this.lbl_CurrPriTag.AutoSize = true;
            this.lbl_CurrPriTag.Location = new System.Drawing.Point(8, 57);
            this.lbl_CurrPriTag.Name = "lbl_CurrPriTag";
            this.lbl_CurrPriTag.Size = new System.Drawing.Size(100, 13);
            this.lbl_CurrPriTag.TabIndex = 1;
            this.lbl_CurrPriTag.Text = "Current Primary Tag";
            // 
            // txt_CurrPriTag
            // 
            this.txt_CurrPriTag.Location = new System.Drawing.Point(11, 75);
            this.txt_CurrPriTag.Name = "txt_CurrPriTag";
            this.txt_CurrPriTag.ReadOnly = true;
            this.txt_CurrPriTag.Size = new System.Drawing.Size(243, 20);
            this.txt_CurrPriTag.TabIndex = 5;
            // 
            // lbl_CurrLabel
            // 
            this.lbl_CurrLabel.AutoSize = true;
            this.lbl_CurrLabel.Location = new System.Drawing.Point(8, 101);
            this.lbl_CurrLabel.Name = "lbl_CurrLabel";
            this.lbl_CurrLabel.Size = new System.Drawing.Size(70, 13);
            this.lbl_CurrLabel.TabIndex = 2;
            this.lbl_CurrLabel.Text = "Current Label";
            // 
            // panel2
            // 
            this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.panel2.Controls.Add(this.btn_SetNewPrimaryTag);
            this.panel2.Controls.Add(this.list_SchemaElements);
            this.panel2.Controls.Add(this.lbl_filter);
            this.panel2.Controls.Add(this.txt_SearchPrim);
            this.panel2.Location = new System.Drawing.Point(272, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(402, 230);
            this.panel2.TabIndex = 1;
            // 
            // btn_SetNewPrimaryTag
            // 
            this.btn_SetNewPrimaryTag.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btn_SetNewPrimaryTag.Location = new System.Drawing.Point(311, 199);
            this.btn_SetNewPrimaryTag.Name = "btn_SetNewPrimaryTag";
            this.btn_SetNewPrimaryTag.Size = new System.Drawing.Size(80, 25);
            this.btn_SetNewPrimaryTag.TabIndex = 2;
            this.btn_SetNewPrimaryTag.Text = "Set New";
            this.btn_SetNewPrimaryTag.UseVisualStyleBackColor = true;
            this.btn_SetNewPrimaryTag.Click += new System.EventHandler(this.btn_SetNewPrimaryTag_Click);
            // 
            // list_SchemaElements
            // 
            this.list_SchemaElements.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.list_SchemaElements.FormattingEnabled = true;
            this.list_SchemaElements.HorizontalScrollbar = true;
            this.list_SchemaElements.Location = new System.Drawing.Point(0, 35);
            this.list_SchemaElements.Name = "list_SchemaElements";
            this.list_SchemaElements.Size = new System.Drawing.Size(402, 160);
            this.list_SchemaElements.TabIndex = 1;
            this.list_SchemaElements.SelectedValueChanged += new System.EventHandler(this.list_SchemaElements_SelectedValueChanged);
            // 
            // lbl_filter
            // 
            this.lbl_filter.AutoSize = true;
            this.lbl_filter.Location = new System.Drawing.Point(4, 12);
            this.lbl_filter.Name = "lbl_filter";
            this.lbl_filter.Size = new System.Drawing.Size(112, 13);
            this.lbl_filter.TabIndex = 3;
            this.lbl_filter.Text = "Filter Primary Elements";
            // 
            // txt_SearchPrim
            // 
            this.txt_SearchPrim.Location = new System.Drawing.Point(122, 9);
            this.txt_SearchPrim.Name = "txt_SearchPrim";
            this.txt_SearchPrim.Size = new System.Drawing.Size(323, 20);
            this.txt_SearchPrim.TabIndex = 0;
            this.txt_SearchPrim.TextChanged += new System.EventHandler(this.txt_SearchPrim_TextChanged_1);
            // 
            // prpGrdPnl
            // 
            this.prpGrdPnl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.prpGrdPnl.Location = new System.Drawing.Point(3, 230);
            this.prpGrdPnl.Name = "prpGrdPnl";
            this.prpGrdPnl.Size = new System.Drawing.Size(671, 180);
            this.prpGrdPnl.TabIndex = 2;
            // 
            // AddPrimaryTag
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(229)))), ((int)(((byte)(247)))));
            this.ClientSize = new System.Drawing.Size(675, 412);
            this.Controls.Add(this.prpGrdPnl);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "AddPrimaryTag";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "AddPrimaryTag";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.AddPrimaryTag_Load);
            this.panel1.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.TextBox txt_CurrCell;
        private System.Windows.Forms.Label lbl_CurrLblRole;
        private System.Windows.Forms.Label lbl_CurrLabel;
        private System.Windows.Forms.Label lbl_CurrPriTag;
        private System.Windows.Forms.Label lbl_CurrCell;
        private System.Windows.Forms.TextBox txt_CurrLblRole;
        private System.Windows.Forms.TextBox txt_CurrLabel;
        private System.Windows.Forms.TextBox txt_CurrPriTag;
        private System.Windows.Forms.ListBox list_SchemaElements;
        private System.Windows.Forms.TextBox txt_SearchPrim;
        private System.Windows.Forms.Button btn_SetNewPrimaryTag;
        private System.Windows.Forms.Button btn_Clear;
        private System.Windows.Forms.Label lbl_filter;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button btn_Get;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Panel prpGrdPnl;
    }
}
