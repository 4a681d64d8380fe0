namespace iFile.ProjectCreator
{
    partial class AddLayout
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

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.gb_LayoutDatails = new System.Windows.Forms.GroupBox();
            this.cmb_HypCub = new System.Windows.Forms.ComboBox();
            this.lbl_Hypcub = new System.Windows.Forms.Label();
            this.txt_NoOfCol = new System.Windows.Forms.TextBox();
            this.lbl_NoOfCol = new System.Windows.Forms.Label();
            this.txt_NoOfRow = new System.Windows.Forms.TextBox();
            this.lbl_NoOfRow = new System.Windows.Forms.Label();
            this.txt_LayoutName = new System.Windows.Forms.TextBox();
            this.lbl_LayoutName = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.btnCancel = new System.Windows.Forms.Button();
            this.gb_LayoutDatails.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // gb_LayoutDatails
            // 
            this.gb_LayoutDatails.BackColor = System.Drawing.Color.White;
            this.gb_LayoutDatails.Controls.Add(this.cmb_HypCub);
            this.gb_LayoutDatails.Controls.Add(this.lbl_Hypcub);
            this.gb_LayoutDatails.Controls.Add(this.txt_NoOfCol);
            this.gb_LayoutDatails.Controls.Add(this.lbl_NoOfCol);
            this.gb_LayoutDatails.Controls.Add(this.txt_NoOfRow);
            this.gb_LayoutDatails.Controls.Add(this.lbl_NoOfRow);
            this.gb_LayoutDatails.Controls.Add(this.txt_LayoutName);
            this.gb_LayoutDatails.Controls.Add(this.lbl_LayoutName);
            this.gb_LayoutDatails.Location = new System.Drawing.Point(3, 2);
            this.gb_LayoutDatails.Name = "gb_LayoutDatails";
            this.gb_LayoutDatails.Size = new System.Drawing.Size(361, 158);
            this.gb_LayoutDatails.TabIndex = 0;
            this.gb_LayoutDatails.TabStop = false;
            this.gb_LayoutDatails.Text = "Layout Details";
            // 
            // cmb_HypCub
            // 
            this.cmb_HypCub.FormattingEnabled = true;
            this.cmb_HypCub.Location = new System.Drawing.Point(144, 120);
            this.cmb_HypCub.Name = "cmb_HypCub";
            this.cmb_HypCub.Size = new System.Drawing.Size(181, 21);
            this.cmb_HypCub.TabIndex = 7;
            // 
            // lbl_Hypcub
            // 
            this.lbl_Hypcub.AutoSize = true;
            this.lbl_Hypcub.Location = new System.Drawing.Point(9, 124);
            this.lbl_Hypcub.Name = "lbl_Hypcub";
            this.lbl_Hypcub.Size = new System.Drawing.Size(92, 13);
            this.lbl_Hypcub.TabIndex = 6;
            this.lbl_Hypcub.Text = "Select Hypercube";
            // 
            // txt_NoOfCol
            // 
            this.txt_NoOfCol.Location = new System.Drawing.Point(144, 90);
            this.txt_NoOfCol.Name = "txt_NoOfCol";
            this.txt_NoOfCol.Size = new System.Drawing.Size(62, 20);
            this.txt_NoOfCol.TabIndex = 5;
            // 
            // lbl_NoOfCol
            // 
            this.lbl_NoOfCol.AutoSize = true;
            this.lbl_NoOfCol.Location = new System.Drawing.Point(9, 93);
            this.lbl_NoOfCol.Name = "lbl_NoOfCol";
            this.lbl_NoOfCol.Size = new System.Drawing.Size(129, 13);
            this.lbl_NoOfCol.TabIndex = 4;
            this.lbl_NoOfCol.Text = "Enter Number Of Columns";
            // 
            // txt_NoOfRow
            // 
            this.txt_NoOfRow.Location = new System.Drawing.Point(144, 57);
            this.txt_NoOfRow.Name = "txt_NoOfRow";
            this.txt_NoOfRow.Size = new System.Drawing.Size(62, 20);
            this.txt_NoOfRow.TabIndex = 3;
            // 
            // lbl_NoOfRow
            // 
            this.lbl_NoOfRow.AutoSize = true;
            this.lbl_NoOfRow.Location = new System.Drawing.Point(9, 60);
            this.lbl_NoOfRow.Name = "lbl_NoOfRow";
            this.lbl_NoOfRow.Size = new System.Drawing.Size(116, 13);
            this.lbl_NoOfRow.TabIndex = 2;
            this.lbl_NoOfRow.Text = "Enter Number Of Rows";
            // 
            // txt_LayoutName
            // 
            this.txt_LayoutName.Location = new System.Drawing.Point(144, 26);
            this.txt_LayoutName.Name = "txt_LayoutName";
            this.txt_LayoutName.Size = new System.Drawing.Size(181, 20);
            this.txt_LayoutName.TabIndex = 1;
            // 
            // lbl_LayoutName
            // 
            this.lbl_LayoutName.AutoSize = true;
            this.lbl_LayoutName.Location = new System.Drawing.Point(9, 29);
            this.lbl_LayoutName.Name = "lbl_LayoutName";
            this.lbl_LayoutName.Size = new System.Drawing.Size(98, 13);
            this.lbl_LayoutName.TabIndex = 0;
            this.lbl_LayoutName.Text = "Enter Layout Name";
            // 
            // button1
            // 
            this.button1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button1.Location = new System.Drawing.Point(115, 166);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 24);
            this.button1.TabIndex = 1;
            this.button1.Text = "OK";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // errorProvider
            // 
            this.errorProvider.ContainerControl = this;
            // 
            // btnCancel
            // 
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCancel.Location = new System.Drawing.Point(196, 166);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 24);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // AddLayout
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(368, 199);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.gb_LayoutDatails);
            this.Name = "AddLayout";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "AddLayout";
            this.Load += new System.EventHandler(this.AddLayout_Load);
            this.gb_LayoutDatails.ResumeLayout(false);
            this.gb_LayoutDatails.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.GroupBox gb_LayoutDatails;
        private System.Windows.Forms.TextBox txt_NoOfRow;
        private System.Windows.Forms.Label lbl_NoOfRow;
        private System.Windows.Forms.TextBox txt_LayoutName;
        private System.Windows.Forms.Label lbl_LayoutName;
        private System.Windows.Forms.TextBox txt_NoOfCol;
        private System.Windows.Forms.Label lbl_NoOfCol;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.ErrorProvider errorProvider;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.ComboBox cmb_HypCub;
        private System.Windows.Forms.Label lbl_Hypcub;
    }
}
