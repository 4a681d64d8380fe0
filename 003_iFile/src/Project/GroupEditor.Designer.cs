namespace iFile.Project
{
    partial class GroupEditor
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

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.grpBxGrpNames = new System.Windows.Forms.GroupBox();
            this.btnDelete = new System.Windows.Forms.Button();
            this.btnEditGrp = new System.Windows.Forms.Button();
            this.btnAddGrp = new System.Windows.Forms.Button();
            this.lsBxGrpNames = new System.Windows.Forms.ListBox();
            this.grpBxGroupProp = new System.Windows.Forms.GroupBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.label8 = new System.Windows.Forms.Label();
            this.rdbIsActNo = new System.Windows.Forms.RadioButton();
            this.rdbIsActYes = new System.Windows.Forms.RadioButton();
            this.label7 = new System.Windows.Forms.Label();
            this.trVwSheets = new System.Windows.Forms.TreeView();
            this.label6 = new System.Windows.Forms.Label();
            this.cmbxParentGrpNames = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label4 = new System.Windows.Forms.Label();
            this.rdbIsMutExclNo = new System.Windows.Forms.RadioButton();
            this.rdbIsMutExclYes = new System.Windows.Forms.RadioButton();
            this.txtGrpId = new System.Windows.Forms.TextBox();
            this.txtGrpName = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.grpBxGrpNames.SuspendLayout();
            this.grpBxGroupProp.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // grpBxGrpNames
            // 
            this.grpBxGrpNames.Controls.Add(this.btnDelete);
            this.grpBxGrpNames.Controls.Add(this.btnEditGrp);
            this.grpBxGrpNames.Controls.Add(this.btnAddGrp);
            this.grpBxGrpNames.Controls.Add(this.lsBxGrpNames);
            this.grpBxGrpNames.Location = new System.Drawing.Point(12, 12);
            this.grpBxGrpNames.Name = "grpBxGrpNames";
            this.grpBxGrpNames.Size = new System.Drawing.Size(294, 461);
            this.grpBxGrpNames.TabIndex = 0;
            this.grpBxGrpNames.TabStop = false;
            this.grpBxGrpNames.Text = "Group Names";
            // 
            // btnDelete
            // 
            this.btnDelete.BackColor = System.Drawing.Color.Red;
            this.btnDelete.Location = new System.Drawing.Point(194, 420);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(65, 26);
            this.btnDelete.TabIndex = 3;
            this.btnDelete.Text = "Delete";
            this.btnDelete.UseVisualStyleBackColor = false;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // btnEditGrp
            // 
            this.btnEditGrp.BackColor = System.Drawing.Color.Coral;
            this.btnEditGrp.Location = new System.Drawing.Point(108, 420);
            this.btnEditGrp.Name = "btnEditGrp";
            this.btnEditGrp.Size = new System.Drawing.Size(65, 26);
            this.btnEditGrp.TabIndex = 2;
            this.btnEditGrp.Text = "Edit";
            this.btnEditGrp.UseVisualStyleBackColor = false;
            this.btnEditGrp.Click += new System.EventHandler(this.btnEditGrp_Click);
            // 
            // btnAddGrp
            // 
            this.btnAddGrp.BackColor = System.Drawing.Color.PaleGreen;
            this.btnAddGrp.Location = new System.Drawing.Point(28, 420);
            this.btnAddGrp.Name = "btnAddGrp";
            this.btnAddGrp.Size = new System.Drawing.Size(65, 26);
            this.btnAddGrp.TabIndex = 1;
            this.btnAddGrp.Text = "Add";
            this.btnAddGrp.UseVisualStyleBackColor = false;
            this.btnAddGrp.Click += new System.EventHandler(this.btnAddGrp_Click);
            // 
            // lsBxGrpNames
            // 
            this.lsBxGrpNames.FormattingEnabled = true;
            this.lsBxGrpNames.Location = new System.Drawing.Point(7, 20);
            this.lsBxGrpNames.Name = "lsBxGrpNames";
            this.lsBxGrpNames.Size = new System.Drawing.Size(281, 394);
            this.lsBxGrpNames.TabIndex = 0;
            // 
            // grpBxGroupProp
            // 
            this.grpBxGroupProp.Controls.Add(this.btnCancel);
            this.grpBxGroupProp.Controls.Add(this.btnSave);
            this.grpBxGroupProp.Controls.Add(this.panel2);
            this.grpBxGroupProp.Controls.Add(this.label7);
            this.grpBxGroupProp.Controls.Add(this.trVwSheets);
            this.grpBxGroupProp.Controls.Add(this.label6);
            this.grpBxGroupProp.Controls.Add(this.cmbxParentGrpNames);
            this.grpBxGroupProp.Controls.Add(this.label5);
            this.grpBxGroupProp.Controls.Add(this.panel1);
            this.grpBxGroupProp.Controls.Add(this.txtGrpId);
            this.grpBxGroupProp.Controls.Add(this.txtGrpName);
            this.grpBxGroupProp.Controls.Add(this.label3);
            this.grpBxGroupProp.Controls.Add(this.label2);
            this.grpBxGroupProp.Controls.Add(this.label1);
            this.grpBxGroupProp.Location = new System.Drawing.Point(312, 12);
            this.grpBxGroupProp.Name = "grpBxGroupProp";
            this.grpBxGroupProp.Size = new System.Drawing.Size(519, 461);
            this.grpBxGroupProp.TabIndex = 1;
            this.grpBxGroupProp.TabStop = false;
            this.grpBxGroupProp.Text = "Properties of the selected Group";
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = System.Drawing.Color.Tomato;
            this.btnCancel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnCancel.Location = new System.Drawing.Point(254, 415);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(106, 28);
            this.btnCancel.TabIndex = 14;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnSave
            // 
            this.btnSave.BackColor = System.Drawing.Color.PaleGreen;
            this.btnSave.Location = new System.Drawing.Point(122, 415);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(106, 28);
            this.btnSave.TabIndex = 13;
            this.btnSave.Text = "Save";
            this.btnSave.UseVisualStyleBackColor = false;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.label8);
            this.panel2.Controls.Add(this.rdbIsActNo);
            this.panel2.Controls.Add(this.rdbIsActYes);
            this.panel2.Location = new System.Drawing.Point(100, 360);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(381, 37);
            this.panel2.TabIndex = 12;
            // 
            // label8
            // 
            this.label8.ForeColor = System.Drawing.Color.Maroon;
            this.label8.Location = new System.Drawing.Point(98, 3);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(271, 28);
            this.label8.TabIndex = 3;
            this.label8.Text = "If group is inactive, all its sub groups will also not be included in \"Select Shee" +
    "ts\"";
            // 
            // rdbIsActNo
            // 
            this.rdbIsActNo.AutoSize = true;
            this.rdbIsActNo.Location = new System.Drawing.Point(53, 8);
            this.rdbIsActNo.Name = "rdbIsActNo";
            this.rdbIsActNo.Size = new System.Drawing.Size(39, 17);
            this.rdbIsActNo.TabIndex = 1;
            this.rdbIsActNo.TabStop = true;
            this.rdbIsActNo.Text = "No";
            this.rdbIsActNo.UseVisualStyleBackColor = true;
            // 
            // rdbIsActYes
            // 
            this.rdbIsActYes.AutoSize = true;
            this.rdbIsActYes.Location = new System.Drawing.Point(4, 8);
            this.rdbIsActYes.Name = "rdbIsActYes";
            this.rdbIsActYes.Size = new System.Drawing.Size(43, 17);
            this.rdbIsActYes.TabIndex = 0;
            this.rdbIsActYes.TabStop = true;
            this.rdbIsActYes.Text = "Yes";
            this.rdbIsActYes.UseVisualStyleBackColor = true;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(30, 368);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(48, 13);
            this.label7.TabIndex = 11;
            this.label7.Text = "Is Active";
            // 
            // trVwSheets
            // 
            this.trVwSheets.CheckBoxes = true;
            this.trVwSheets.Location = new System.Drawing.Point(99, 186);
            this.trVwSheets.Name = "trVwSheets";
            this.trVwSheets.Size = new System.Drawing.Size(382, 168);
            this.trVwSheets.TabIndex = 10;
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(27, 186);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(67, 34);
            this.label6.TabIndex = 9;
            this.label6.Text = "Sheets in the Group";
            // 
            // cmbxParentGrpNames
            // 
            this.cmbxParentGrpNames.FormattingEnabled = true;
            this.cmbxParentGrpNames.Location = new System.Drawing.Point(100, 154);
            this.cmbxParentGrpNames.Name = "cmbxParentGrpNames";
            this.cmbxParentGrpNames.Size = new System.Drawing.Size(259, 21);
            this.cmbxParentGrpNames.TabIndex = 8;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(27, 157);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(70, 13);
            this.label5.TabIndex = 7;
            this.label5.Text = "Parent Group";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.label4);
            this.panel1.Controls.Add(this.rdbIsMutExclNo);
            this.panel1.Controls.Add(this.rdbIsMutExclYes);
            this.panel1.Location = new System.Drawing.Point(100, 106);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(381, 41);
            this.panel1.TabIndex = 6;
            // 
            // label4
            // 
            this.label4.ForeColor = System.Drawing.Color.Maroon;
            this.label4.Location = new System.Drawing.Point(107, 4);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(271, 28);
            this.label4.TabIndex = 2;
            this.label4.Text = "This group will allow only one sheet to be selected from its children if Mutually" +
    " Exclusive is Yes";
            // 
            // rdbIsMutExclNo
            // 
            this.rdbIsMutExclNo.AutoSize = true;
            this.rdbIsMutExclNo.Location = new System.Drawing.Point(4, 2);
            this.rdbIsMutExclNo.Name = "rdbIsMutExclNo";
            this.rdbIsMutExclNo.Size = new System.Drawing.Size(39, 17);
            this.rdbIsMutExclNo.TabIndex = 1;
            this.rdbIsMutExclNo.TabStop = true;
            this.rdbIsMutExclNo.Text = "No";
            this.rdbIsMutExclNo.UseVisualStyleBackColor = true;
            // 
            // rdbIsMutExclYes
            // 
            this.rdbIsMutExclYes.AutoSize = true;
            this.rdbIsMutExclYes.Location = new System.Drawing.Point(49, 2);
            this.rdbIsMutExclYes.Name = "rdbIsMutExclYes";
            this.rdbIsMutExclYes.Size = new System.Drawing.Size(43, 17);
            this.rdbIsMutExclYes.TabIndex = 0;
            this.rdbIsMutExclYes.TabStop = true;
            this.rdbIsMutExclYes.Text = "Yes";
            this.rdbIsMutExclYes.UseVisualStyleBackColor = true;
            // 
            // txtGrpId
            // 
            this.txtGrpId.Location = new System.Drawing.Point(100, 37);
            this.txtGrpId.Name = "txtGrpId";
            this.txtGrpId.ReadOnly = true;
            this.txtGrpId.Size = new System.Drawing.Size(259, 20);
            this.txtGrpId.TabIndex = 5;
            // 
            // txtGrpName
            // 
            this.txtGrpName.Location = new System.Drawing.Point(100, 71);
            this.txtGrpName.Name = "txtGrpName";
            this.txtGrpName.Size = new System.Drawing.Size(259, 20);
            this.txtGrpName.TabIndex = 4;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(27, 111);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(67, 27);
            this.label3.TabIndex = 3;
            this.label3.Text = "Is Mutually Exclusive";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(27, 37);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(50, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Group ID";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(27, 71);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(67, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Group Name";
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // GroupEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.ClientSize = new System.Drawing.Size(843, 484);
            this.Controls.Add(this.grpBxGroupProp);
            this.Controls.Add(this.grpBxGrpNames);
            this.MaximizeBox = false;
            this.Name = "GroupEditor";
            this.Text = "GroupEditor";
            this.grpBxGrpNames.ResumeLayout(false);
            this.grpBxGroupProp.ResumeLayout(false);
            this.grpBxGroupProp.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox grpBxGrpNames;
        private System.Windows.Forms.GroupBox grpBxGroupProp;
        private System.Windows.Forms.ListBox lsBxGrpNames;
        private System.Windows.Forms.Button btnAddGrp;
        private System.Windows.Forms.Button btnDelete;
        private System.Windows.Forms.Button btnEditGrp;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtGrpName;
        private System.Windows.Forms.TextBox txtGrpId;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.RadioButton rdbIsMutExclNo;
        private System.Windows.Forms.RadioButton rdbIsMutExclYes;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ComboBox cmbxParentGrpNames;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TreeView trVwSheets;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.RadioButton rdbIsActNo;
        private System.Windows.Forms.RadioButton rdbIsActYes;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.ErrorProvider errorProvider1;
    }
}
