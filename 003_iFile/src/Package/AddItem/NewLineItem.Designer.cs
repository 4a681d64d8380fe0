namespace iFile.Package.AddItem
{
    partial class NewLineItem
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NewLineItem));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.button2 = new System.Windows.Forms.Button();
            this.btnApply = new System.Windows.Forms.Button();
            this.btnAddSheet = new System.Windows.Forms.Button();
            this.lsbxNewLineItems = new System.Windows.Forms.ListBox();
            this.grpBxDetail = new System.Windows.Forms.GroupBox();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.lsBxLabs = new System.Windows.Forms.ListBox();
            this.btnDel = new System.Windows.Forms.Button();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.btnDelLabAr = new System.Windows.Forms.Button();
            this.lsbxLabArabic = new System.Windows.Forms.ListBox();
            this.label9 = new System.Windows.Forms.Label();
            this.txtArabicLabel = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.ddlBalType = new System.Windows.Forms.ComboBox();
            this.ddlPerType = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.ddlDataType = new System.Windows.Forms.ComboBox();
            this.label8 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.ddlLabelRole = new System.Windows.Forms.ComboBox();
            this.txtLabel = new System.Windows.Forms.TextBox();
            this.btnAddLabel = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.txtElName = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.labCurrPar = new System.Windows.Forms.Label();
            this.txtParLineItem = new System.Windows.Forms.TextBox();
            this.chkCalc = new System.Windows.Forms.CheckBox();
            this.chkSibling = new System.Windows.Forms.CheckBox();
            this.chkOverridePos = new System.Windows.Forms.CheckBox();
            this.chkAdjSign = new System.Windows.Forms.CheckBox();
            this.btnClose = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.grpBxDetail.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.AccessibleDescription = null;
            this.groupBox1.AccessibleName = null;
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.BackgroundImage = null;
            this.groupBox1.Controls.Add(this.button2);
            this.groupBox1.Controls.Add(this.btnApply);
            this.groupBox1.Controls.Add(this.btnAddSheet);
            this.groupBox1.Controls.Add(this.lsbxNewLineItems);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // button2
            // 
            this.button2.AccessibleDescription = null;
            this.button2.AccessibleName = null;
            resources.ApplyResources(this.button2, "button2");
            this.button2.BackColor = System.Drawing.Color.Khaki;
            this.button2.BackgroundImage = null;
            this.button2.Font = null;
            this.button2.Name = "button2";
            this.button2.UseVisualStyleBackColor = false;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // btnApply
            // 
            this.btnApply.AccessibleDescription = null;
            this.btnApply.AccessibleName = null;
            resources.ApplyResources(this.btnApply, "btnApply");
            this.btnApply.BackColor = System.Drawing.Color.PaleGreen;
            this.btnApply.BackgroundImage = null;
            this.btnApply.Font = null;
            this.btnApply.Name = "btnApply";
            this.btnApply.UseVisualStyleBackColor = false;
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            // 
            // btnAddSheet
            // 
            this.btnAddSheet.AccessibleDescription = null;
            this.btnAddSheet.AccessibleName = null;
            resources.ApplyResources(this.btnAddSheet, "btnAddSheet");
            this.btnAddSheet.BackColor = System.Drawing.Color.Khaki;
            this.btnAddSheet.BackgroundImage = null;
            this.btnAddSheet.Font = null;
            this.btnAddSheet.Name = "btnAddSheet";
            this.btnAddSheet.UseVisualStyleBackColor = false;
            this.btnAddSheet.Click += new System.EventHandler(this.btnAddSheet_Click);
            // 
            // lsbxNewLineItems
            // 
            this.lsbxNewLineItems.AccessibleDescription = null;
            this.lsbxNewLineItems.AccessibleName = null;
            resources.ApplyResources(this.lsbxNewLineItems, "lsbxNewLineItems");
            this.lsbxNewLineItems.BackgroundImage = null;
            this.lsbxNewLineItems.FormattingEnabled = true;
            this.lsbxNewLineItems.Name = "lsbxNewLineItems";
            this.lsbxNewLineItems.SelectedIndexChanged += new System.EventHandler(this.lsbxNewLineItems_SelectedIndexChanged);
            // 
            // grpBxDetail
            // 
            this.grpBxDetail.AccessibleDescription = null;
            this.grpBxDetail.AccessibleName = null;
            resources.ApplyResources(this.grpBxDetail, "grpBxDetail");
            this.grpBxDetail.BackgroundImage = null;
            this.grpBxDetail.Controls.Add(this.tabControl1);
            this.grpBxDetail.Controls.Add(this.label9);
            this.grpBxDetail.Controls.Add(this.txtArabicLabel);
            this.grpBxDetail.Controls.Add(this.label2);
            this.grpBxDetail.Controls.Add(this.ddlBalType);
            this.grpBxDetail.Controls.Add(this.ddlPerType);
            this.grpBxDetail.Controls.Add(this.label5);
            this.grpBxDetail.Controls.Add(this.ddlDataType);
            this.grpBxDetail.Controls.Add(this.label8);
            this.grpBxDetail.Controls.Add(this.label7);
            this.grpBxDetail.Controls.Add(this.label6);
            this.grpBxDetail.Controls.Add(this.ddlLabelRole);
            this.grpBxDetail.Controls.Add(this.txtLabel);
            this.grpBxDetail.Controls.Add(this.btnAddLabel);
            this.grpBxDetail.Controls.Add(this.label4);
            this.grpBxDetail.Controls.Add(this.label3);
            this.grpBxDetail.Controls.Add(this.txtElName);
            this.grpBxDetail.Controls.Add(this.label1);
            this.grpBxDetail.Controls.Add(this.button1);
            this.grpBxDetail.Controls.Add(this.btnCancel);
            this.grpBxDetail.Font = null;
            this.grpBxDetail.Name = "grpBxDetail";
            this.grpBxDetail.TabStop = false;
            // 
            // tabControl1
            // 
            this.tabControl1.AccessibleDescription = null;
            this.tabControl1.AccessibleName = null;
            resources.ApplyResources(this.tabControl1, "tabControl1");
            this.tabControl1.BackgroundImage = null;
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Font = null;
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            // 
            // tabPage1
            // 
            this.tabPage1.AccessibleDescription = null;
            this.tabPage1.AccessibleName = null;
            resources.ApplyResources(this.tabPage1, "tabPage1");
            this.tabPage1.BackgroundImage = null;
            this.tabPage1.Controls.Add(this.lsBxLabs);
            this.tabPage1.Controls.Add(this.btnDel);
            this.tabPage1.Font = null;
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // lsBxLabs
            // 
            this.lsBxLabs.AccessibleDescription = null;
            this.lsBxLabs.AccessibleName = null;
            resources.ApplyResources(this.lsBxLabs, "lsBxLabs");
            this.lsBxLabs.BackgroundImage = null;
            this.lsBxLabs.FormattingEnabled = true;
            this.lsBxLabs.Name = "lsBxLabs";
            // 
            // btnDel
            // 
            this.btnDel.AccessibleDescription = null;
            this.btnDel.AccessibleName = null;
            resources.ApplyResources(this.btnDel, "btnDel");
            this.btnDel.BackColor = System.Drawing.Color.Salmon;
            this.btnDel.BackgroundImage = null;
            this.btnDel.Font = null;
            this.btnDel.Name = "btnDel";
            this.btnDel.UseVisualStyleBackColor = false;
            this.btnDel.Click += new System.EventHandler(this.btnDel_Click);
            // 
            // tabPage2
            // 
            this.tabPage2.AccessibleDescription = null;
            this.tabPage2.AccessibleName = null;
            resources.ApplyResources(this.tabPage2, "tabPage2");
            this.tabPage2.BackgroundImage = null;
            this.tabPage2.Controls.Add(this.btnDelLabAr);
            this.tabPage2.Controls.Add(this.lsbxLabArabic);
            this.tabPage2.Font = null;
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // btnDelLabAr
            // 
            this.btnDelLabAr.AccessibleDescription = null;
            this.btnDelLabAr.AccessibleName = null;
            resources.ApplyResources(this.btnDelLabAr, "btnDelLabAr");
            this.btnDelLabAr.BackColor = System.Drawing.Color.Salmon;
            this.btnDelLabAr.BackgroundImage = null;
            this.btnDelLabAr.Font = null;
            this.btnDelLabAr.Name = "btnDelLabAr";
            this.btnDelLabAr.UseVisualStyleBackColor = false;
            this.btnDelLabAr.Click += new System.EventHandler(this.btnDelLabAr_Click);
            // 
            // lsbxLabArabic
            // 
            this.lsbxLabArabic.AccessibleDescription = null;
            this.lsbxLabArabic.AccessibleName = null;
            resources.ApplyResources(this.lsbxLabArabic, "lsbxLabArabic");
            this.lsbxLabArabic.BackgroundImage = null;
            this.lsbxLabArabic.FormattingEnabled = true;
            this.lsbxLabArabic.Name = "lsbxLabArabic";
            // 
            // label9
            // 
            this.label9.AccessibleDescription = null;
            this.label9.AccessibleName = null;
            resources.ApplyResources(this.label9, "label9");
            this.label9.Font = null;
            this.label9.ForeColor = System.Drawing.Color.DarkRed;
            this.label9.Name = "label9";
            // 
            // txtArabicLabel
            // 
            this.txtArabicLabel.AccessibleDescription = null;
            this.txtArabicLabel.AccessibleName = null;
            resources.ApplyResources(this.txtArabicLabel, "txtArabicLabel");
            this.txtArabicLabel.BackgroundImage = null;
            this.txtArabicLabel.Name = "txtArabicLabel";
            // 
            // label2
            // 
            this.label2.AccessibleDescription = null;
            this.label2.AccessibleName = null;
            resources.ApplyResources(this.label2, "label2");
            this.label2.Font = null;
            this.label2.Name = "label2";
            // 
            // ddlBalType
            // 
            this.ddlBalType.AccessibleDescription = null;
            this.ddlBalType.AccessibleName = null;
            resources.ApplyResources(this.ddlBalType, "ddlBalType");
            this.ddlBalType.BackgroundImage = null;
            this.ddlBalType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ddlBalType.FormattingEnabled = true;
            this.ddlBalType.Name = "ddlBalType";
            // 
            // ddlPerType
            // 
            this.ddlPerType.AccessibleDescription = null;
            this.ddlPerType.AccessibleName = null;
            resources.ApplyResources(this.ddlPerType, "ddlPerType");
            this.ddlPerType.BackgroundImage = null;
            this.ddlPerType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ddlPerType.FormattingEnabled = true;
            this.ddlPerType.Name = "ddlPerType";
            // 
            // label5
            // 
            this.label5.AccessibleDescription = null;
            this.label5.AccessibleName = null;
            resources.ApplyResources(this.label5, "label5");
            this.label5.Font = null;
            this.label5.Name = "label5";
            // 
            // ddlDataType
            // 
            this.ddlDataType.AccessibleDescription = null;
            this.ddlDataType.AccessibleName = null;
            resources.ApplyResources(this.ddlDataType, "ddlDataType");
            this.ddlDataType.BackgroundImage = null;
            this.ddlDataType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ddlDataType.FormattingEnabled = true;
            this.ddlDataType.Name = "ddlDataType";
            // 
            // label8
            // 
            this.label8.AccessibleDescription = null;
            this.label8.AccessibleName = null;
            resources.ApplyResources(this.label8, "label8");
            this.label8.Font = null;
            this.label8.Name = "label8";
            // 
            // label7
            // 
            this.label7.AccessibleDescription = null;
            this.label7.AccessibleName = null;
            resources.ApplyResources(this.label7, "label7");
            this.label7.Font = null;
            this.label7.Name = "label7";
            // 
            // label6
            // 
            this.label6.AccessibleDescription = null;
            this.label6.AccessibleName = null;
            resources.ApplyResources(this.label6, "label6");
            this.label6.Font = null;
            this.label6.Name = "label6";
            // 
            // ddlLabelRole
            // 
            this.ddlLabelRole.AccessibleDescription = null;
            this.ddlLabelRole.AccessibleName = null;
            resources.ApplyResources(this.ddlLabelRole, "ddlLabelRole");
            this.ddlLabelRole.BackgroundImage = null;
            this.ddlLabelRole.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ddlLabelRole.FormattingEnabled = true;
            this.ddlLabelRole.Name = "ddlLabelRole";
            // 
            // txtLabel
            // 
            this.txtLabel.AccessibleDescription = null;
            this.txtLabel.AccessibleName = null;
            resources.ApplyResources(this.txtLabel, "txtLabel");
            this.txtLabel.BackgroundImage = null;
            this.txtLabel.Name = "txtLabel";
            this.txtLabel.Leave += new System.EventHandler(this.txtLabel_Leave);
            // 
            // btnAddLabel
            // 
            this.btnAddLabel.AccessibleDescription = null;
            this.btnAddLabel.AccessibleName = null;
            resources.ApplyResources(this.btnAddLabel, "btnAddLabel");
            this.btnAddLabel.BackColor = System.Drawing.Color.LightYellow;
            this.btnAddLabel.BackgroundImage = null;
            this.btnAddLabel.Name = "btnAddLabel";
            this.btnAddLabel.UseVisualStyleBackColor = false;
            this.btnAddLabel.Click += new System.EventHandler(this.btnAddLabel_Click);
            // 
            // label4
            // 
            this.label4.AccessibleDescription = null;
            this.label4.AccessibleName = null;
            resources.ApplyResources(this.label4, "label4");
            this.label4.Font = null;
            this.label4.Name = "label4";
            // 
            // label3
            // 
            this.label3.AccessibleDescription = null;
            this.label3.AccessibleName = null;
            resources.ApplyResources(this.label3, "label3");
            this.label3.Font = null;
            this.label3.Name = "label3";
            // 
            // txtElName
            // 
            this.txtElName.AccessibleDescription = null;
            this.txtElName.AccessibleName = null;
            resources.ApplyResources(this.txtElName, "txtElName");
            this.txtElName.BackColor = System.Drawing.Color.SeaShell;
            this.txtElName.BackgroundImage = null;
            this.txtElName.Name = "txtElName";
            this.txtElName.ReadOnly = true;
            // 
            // label1
            // 
            this.label1.AccessibleDescription = null;
            this.label1.AccessibleName = null;
            resources.ApplyResources(this.label1, "label1");
            this.label1.Font = null;
            this.label1.Name = "label1";
            // 
            // button1
            // 
            this.button1.AccessibleDescription = null;
            this.button1.AccessibleName = null;
            resources.ApplyResources(this.button1, "button1");
            this.button1.BackColor = System.Drawing.Color.PaleGreen;
            this.button1.BackgroundImage = null;
            this.button1.Font = null;
            this.button1.Name = "button1";
            this.button1.UseVisualStyleBackColor = false;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.AccessibleDescription = null;
            this.btnCancel.AccessibleName = null;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.BackColor = System.Drawing.Color.Salmon;
            this.btnCancel.BackgroundImage = null;
            this.btnCancel.Font = null;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // labCurrPar
            // 
            this.labCurrPar.AccessibleDescription = null;
            this.labCurrPar.AccessibleName = null;
            resources.ApplyResources(this.labCurrPar, "labCurrPar");
            this.labCurrPar.Font = null;
            this.labCurrPar.Name = "labCurrPar";
            // 
            // txtParLineItem
            // 
            this.txtParLineItem.AccessibleDescription = null;
            this.txtParLineItem.AccessibleName = null;
            resources.ApplyResources(this.txtParLineItem, "txtParLineItem");
            this.txtParLineItem.BackColor = System.Drawing.Color.SeaShell;
            this.txtParLineItem.BackgroundImage = null;
            this.txtParLineItem.Font = null;
            this.txtParLineItem.Name = "txtParLineItem";
            this.txtParLineItem.ReadOnly = true;
            // 
            // chkCalc
            // 
            this.chkCalc.AccessibleDescription = null;
            this.chkCalc.AccessibleName = null;
            resources.ApplyResources(this.chkCalc, "chkCalc");
            this.chkCalc.BackgroundImage = null;
            this.chkCalc.Checked = true;
            this.chkCalc.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkCalc.Font = null;
            this.chkCalc.Name = "chkCalc";
            this.chkCalc.UseVisualStyleBackColor = true;
            this.chkCalc.CheckedChanged += new System.EventHandler(this.chkCalc_CheckedChanged);
            // 
            // chkSibling
            // 
            this.chkSibling.AccessibleDescription = null;
            this.chkSibling.AccessibleName = null;
            resources.ApplyResources(this.chkSibling, "chkSibling");
            this.chkSibling.BackgroundImage = null;
            this.chkSibling.Font = null;
            this.chkSibling.Name = "chkSibling";
            this.chkSibling.UseVisualStyleBackColor = true;
            this.chkSibling.CheckedChanged += new System.EventHandler(this.chkSibling_CheckedChanged);
            // 
            // chkOverridePos
            // 
            this.chkOverridePos.AccessibleDescription = null;
            this.chkOverridePos.AccessibleName = null;
            resources.ApplyResources(this.chkOverridePos, "chkOverridePos");
            this.chkOverridePos.BackgroundImage = null;
            this.chkOverridePos.Font = null;
            this.chkOverridePos.Name = "chkOverridePos";
            this.chkOverridePos.UseVisualStyleBackColor = true;
            // 
            // chkAdjSign
            // 
            this.chkAdjSign.AccessibleDescription = null;
            this.chkAdjSign.AccessibleName = null;
            resources.ApplyResources(this.chkAdjSign, "chkAdjSign");
            this.chkAdjSign.BackgroundImage = null;
            this.chkAdjSign.Font = null;
            this.chkAdjSign.Name = "chkAdjSign";
            this.chkAdjSign.UseVisualStyleBackColor = true;
            // 
            // btnClose
            // 
            this.btnClose.AccessibleDescription = null;
            this.btnClose.AccessibleName = null;
            resources.ApplyResources(this.btnClose, "btnClose");
            this.btnClose.BackColor = System.Drawing.Color.Salmon;
            this.btnClose.BackgroundImage = null;
            this.btnClose.Font = null;
            this.btnClose.Name = "btnClose";
            this.btnClose.UseVisualStyleBackColor = false;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // NewLineItem
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.ControlBox = false;
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.chkAdjSign);
            this.Controls.Add(this.chkOverridePos);
            this.Controls.Add(this.chkSibling);
            this.Controls.Add(this.chkCalc);
            this.Controls.Add(this.txtParLineItem);
            this.Controls.Add(this.labCurrPar);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.grpBxDetail);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = null;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NewLineItem";
            this.groupBox1.ResumeLayout(false);
            this.grpBxDetail.ResumeLayout(false);
            this.grpBxDetail.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox grpBxDetail;
        private System.Windows.Forms.ListBox lsbxNewLineItems;
        private System.Windows.Forms.Button btnAddSheet;
        private System.Windows.Forms.Button btnApply;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.TextBox txtElName;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox ddlLabelRole;
        private System.Windows.Forms.TextBox txtLabel;
        private System.Windows.Forms.Button btnAddLabel;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ListBox lsBxLabs;
        private System.Windows.Forms.ComboBox ddlBalType;
        private System.Windows.Forms.ComboBox ddlPerType;
        private System.Windows.Forms.ComboBox ddlDataType;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label labCurrPar;
        private System.Windows.Forms.TextBox txtParLineItem;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button btnDel;
        public System.Windows.Forms.CheckBox chkCalc;
        public System.Windows.Forms.CheckBox chkSibling;
        private System.Windows.Forms.CheckBox chkOverridePos;
        public System.Windows.Forms.CheckBox chkAdjSign;
        private System.Windows.Forms.TextBox txtArabicLabel;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.ListBox lsbxLabArabic;
        private System.Windows.Forms.Button btnDelLabAr;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnClose;
    }
}
