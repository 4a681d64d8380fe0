namespace iFile.Project
{
    partial class AddPlaceholder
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
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.lblPrItmPlc = new System.Windows.Forms.Label();
            this.lblUnitPlc = new System.Windows.Forms.Label();
            this.lblToDtPlc = new System.Windows.Forms.Label();
            this.lblDomItmPlc = new System.Windows.Forms.Label();
            this.lblScalePlc = new System.Windows.Forms.Label();
            this.lblDynItmPlc = new System.Windows.Forms.Label();
            this.lblFromDtPlc = new System.Windows.Forms.Label();
            this.lblExtItmPlc = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.rbRight = new System.Windows.Forms.RadioButton();
            this.rbBtm = new System.Windows.Forms.RadioButton();
            this.rbLeft = new System.Windows.Forms.RadioButton();
            this.rbTop = new System.Windows.Forms.RadioButton();
            this.rbGlobal = new System.Windows.Forms.RadioButton();
            this.btnAddPlc = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.rdbRtBlw = new System.Windows.Forms.RadioButton();
            this.rdbLeftAbv = new System.Windows.Forms.RadioButton();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.lblPrItmPlc);
            this.groupBox1.Controls.Add(this.lblUnitPlc);
            this.groupBox1.Controls.Add(this.lblToDtPlc);
            this.groupBox1.Controls.Add(this.lblDomItmPlc);
            this.groupBox1.Controls.Add(this.lblScalePlc);
            this.groupBox1.Controls.Add(this.lblDynItmPlc);
            this.groupBox1.Controls.Add(this.lblFromDtPlc);
            this.groupBox1.Controls.Add(this.lblExtItmPlc);
            this.groupBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox1.Location = new System.Drawing.Point(13, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(318, 244);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Placeholders that can be added";
            // 
            // lblPrItmPlc
            // 
            this.lblPrItmPlc.BackColor = System.Drawing.Color.PaleTurquoise;
            this.lblPrItmPlc.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblPrItmPlc.Cursor = System.Windows.Forms.Cursors.SizeAll;
            this.lblPrItmPlc.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPrItmPlc.Location = new System.Drawing.Point(6, 24);
            this.lblPrItmPlc.Name = "lblPrItmPlc";
            this.lblPrItmPlc.Size = new System.Drawing.Size(306, 20);
            this.lblPrItmPlc.TabIndex = 68;
            this.lblPrItmPlc.Tag = "Primary Item";
            this.lblPrItmPlc.Text = "Primary (Line) Items";
            this.lblPrItmPlc.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lblPrItmPlc_MouseDown);
            // 
            // lblUnitPlc
            // 
            this.lblUnitPlc.BackColor = System.Drawing.Color.Olive;
            this.lblUnitPlc.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblUnitPlc.Cursor = System.Windows.Forms.Cursors.SizeAll;
            this.lblUnitPlc.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblUnitPlc.Location = new System.Drawing.Point(6, 189);
            this.lblUnitPlc.Name = "lblUnitPlc";
            this.lblUnitPlc.Size = new System.Drawing.Size(306, 20);
            this.lblUnitPlc.TabIndex = 74;
            this.lblUnitPlc.Tag = "Unit Item";
            this.lblUnitPlc.Text = "Unit Items";
            this.lblUnitPlc.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lblPrItmPlc_MouseDown);
            // 
            // lblToDtPlc
            // 
            this.lblToDtPlc.BackColor = System.Drawing.Color.Yellow;
            this.lblToDtPlc.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblToDtPlc.Cursor = System.Windows.Forms.Cursors.SizeAll;
            this.lblToDtPlc.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblToDtPlc.Location = new System.Drawing.Point(6, 162);
            this.lblToDtPlc.Name = "lblToDtPlc";
            this.lblToDtPlc.Size = new System.Drawing.Size(306, 20);
            this.lblToDtPlc.TabIndex = 73;
            this.lblToDtPlc.Tag = "To-Date Item";
            this.lblToDtPlc.Text = "End Dates";
            this.lblToDtPlc.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lblPrItmPlc_MouseDown);
            // 
            // lblDomItmPlc
            // 
            this.lblDomItmPlc.BackColor = System.Drawing.Color.MidnightBlue;
            this.lblDomItmPlc.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblDomItmPlc.Cursor = System.Windows.Forms.Cursors.SizeAll;
            this.lblDomItmPlc.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDomItmPlc.ForeColor = System.Drawing.Color.White;
            this.lblDomItmPlc.Location = new System.Drawing.Point(6, 51);
            this.lblDomItmPlc.Name = "lblDomItmPlc";
            this.lblDomItmPlc.Size = new System.Drawing.Size(306, 20);
            this.lblDomItmPlc.TabIndex = 69;
            this.lblDomItmPlc.Tag = "Domain Item";
            this.lblDomItmPlc.Text = "Domain Items";
            this.lblDomItmPlc.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lblPrItmPlc_MouseDown);
            // 
            // lblScalePlc
            // 
            this.lblScalePlc.BackColor = System.Drawing.Color.Olive;
            this.lblScalePlc.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblScalePlc.Cursor = System.Windows.Forms.Cursors.SizeAll;
            this.lblScalePlc.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblScalePlc.Location = new System.Drawing.Point(6, 215);
            this.lblScalePlc.Name = "lblScalePlc";
            this.lblScalePlc.Size = new System.Drawing.Size(306, 20);
            this.lblScalePlc.TabIndex = 75;
            this.lblScalePlc.Tag = "Scale Item";
            this.lblScalePlc.Text = "Scale Items";
            this.lblScalePlc.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lblPrItmPlc_MouseDown);
            // 
            // lblDynItmPlc
            // 
            this.lblDynItmPlc.BackColor = System.Drawing.Color.LightGreen;
            this.lblDynItmPlc.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblDynItmPlc.Cursor = System.Windows.Forms.Cursors.SizeAll;
            this.lblDynItmPlc.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDynItmPlc.Location = new System.Drawing.Point(6, 78);
            this.lblDynItmPlc.Name = "lblDynItmPlc";
            this.lblDynItmPlc.Size = new System.Drawing.Size(306, 20);
            this.lblDynItmPlc.TabIndex = 70;
            this.lblDynItmPlc.Tag = "Dynamic Item";
            this.lblDynItmPlc.Text = "Dynamic Domain Items";
            this.lblDynItmPlc.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lblPrItmPlc_MouseDown);
            // 
            // lblFromDtPlc
            // 
            this.lblFromDtPlc.BackColor = System.Drawing.Color.Yellow;
            this.lblFromDtPlc.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblFromDtPlc.Cursor = System.Windows.Forms.Cursors.SizeAll;
            this.lblFromDtPlc.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFromDtPlc.Location = new System.Drawing.Point(6, 134);
            this.lblFromDtPlc.Name = "lblFromDtPlc";
            this.lblFromDtPlc.Size = new System.Drawing.Size(306, 20);
            this.lblFromDtPlc.TabIndex = 72;
            this.lblFromDtPlc.Tag = "From-Date Item";
            this.lblFromDtPlc.Text = "Start Dates";
            this.lblFromDtPlc.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lblPrItmPlc_MouseDown);
            // 
            // lblExtItmPlc
            // 
            this.lblExtItmPlc.BackColor = System.Drawing.Color.PaleGreen;
            this.lblExtItmPlc.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblExtItmPlc.Cursor = System.Windows.Forms.Cursors.SizeAll;
            this.lblExtItmPlc.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblExtItmPlc.Location = new System.Drawing.Point(6, 106);
            this.lblExtItmPlc.Name = "lblExtItmPlc";
            this.lblExtItmPlc.Size = new System.Drawing.Size(306, 20);
            this.lblExtItmPlc.TabIndex = 71;
            this.lblExtItmPlc.Tag = "Extensible Item";
            this.lblExtItmPlc.Text = "Extensible Domain Items";
            this.lblExtItmPlc.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lblPrItmPlc_MouseDown);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.rbRight);
            this.groupBox2.Controls.Add(this.rbBtm);
            this.groupBox2.Controls.Add(this.rbLeft);
            this.groupBox2.Controls.Add(this.rbTop);
            this.groupBox2.Controls.Add(this.rbGlobal);
            this.groupBox2.Location = new System.Drawing.Point(337, 17);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(97, 164);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Region";
            // 
            // rbRight
            // 
            this.rbRight.AutoSize = true;
            this.rbRight.Location = new System.Drawing.Point(14, 134);
            this.rbRight.Name = "rbRight";
            this.rbRight.Size = new System.Drawing.Size(50, 17);
            this.rbRight.TabIndex = 4;
            this.rbRight.TabStop = true;
            this.rbRight.Text = "Right";
            this.rbRight.UseVisualStyleBackColor = true;
            // 
            // rbBtm
            // 
            this.rbBtm.AutoSize = true;
            this.rbBtm.Location = new System.Drawing.Point(14, 74);
            this.rbBtm.Name = "rbBtm";
            this.rbBtm.Size = new System.Drawing.Size(58, 17);
            this.rbBtm.TabIndex = 3;
            this.rbBtm.TabStop = true;
            this.rbBtm.Text = "Bottom";
            this.rbBtm.UseVisualStyleBackColor = true;
            // 
            // rbLeft
            // 
            this.rbLeft.AutoSize = true;
            this.rbLeft.Location = new System.Drawing.Point(14, 104);
            this.rbLeft.Name = "rbLeft";
            this.rbLeft.Size = new System.Drawing.Size(43, 17);
            this.rbLeft.TabIndex = 2;
            this.rbLeft.TabStop = true;
            this.rbLeft.Text = "Left";
            this.rbLeft.UseVisualStyleBackColor = true;
            // 
            // rbTop
            // 
            this.rbTop.AutoSize = true;
            this.rbTop.Location = new System.Drawing.Point(14, 46);
            this.rbTop.Name = "rbTop";
            this.rbTop.Size = new System.Drawing.Size(44, 17);
            this.rbTop.TabIndex = 1;
            this.rbTop.TabStop = true;
            this.rbTop.Text = "Top";
            this.rbTop.UseVisualStyleBackColor = true;
            // 
            // rbGlobal
            // 
            this.rbGlobal.AutoSize = true;
            this.rbGlobal.Location = new System.Drawing.Point(14, 20);
            this.rbGlobal.Name = "rbGlobal";
            this.rbGlobal.Size = new System.Drawing.Size(55, 17);
            this.rbGlobal.TabIndex = 0;
            this.rbGlobal.TabStop = true;
            this.rbGlobal.Text = "Global";
            this.rbGlobal.UseVisualStyleBackColor = true;
            // 
            // btnAddPlc
            // 
            this.btnAddPlc.BackColor = System.Drawing.Color.LightGreen;
            this.btnAddPlc.Location = new System.Drawing.Point(54, 324);
            this.btnAddPlc.Name = "btnAddPlc";
            this.btnAddPlc.Size = new System.Drawing.Size(142, 30);
            this.btnAddPlc.TabIndex = 3;
            this.btnAddPlc.Text = "Add Placeholder";
            this.btnAddPlc.UseVisualStyleBackColor = false;
            this.btnAddPlc.Click += new System.EventHandler(this.btnAddPlc_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = System.Drawing.Color.Tomato;
            this.btnCancel.Location = new System.Drawing.Point(256, 324);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(138, 29);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "Close";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // panel1
            // 
            this.panel1.AllowDrop = true;
            this.panel1.BackColor = System.Drawing.Color.Gainsboro;
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Location = new System.Drawing.Point(11, 283);
            this.panel1.Name = "panel1";
            this.panel1.Padding = new System.Windows.Forms.Padding(5);
            this.panel1.Size = new System.Drawing.Size(405, 29);
            this.panel1.TabIndex = 5;
            this.panel1.DragDrop += new System.Windows.Forms.DragEventHandler(this.pnlPlc_DragDrop);
            this.panel1.DragEnter += new System.Windows.Forms.DragEventHandler(this.pnlPlc_DragEnter);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(10, 263);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(219, 15);
            this.label1.TabIndex = 0;
            this.label1.Text = "Drag the placeholder in the gray region";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.rdbRtBlw);
            this.groupBox3.Controls.Add(this.rdbLeftAbv);
            this.groupBox3.Location = new System.Drawing.Point(337, 187);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(101, 69);
            this.groupBox3.TabIndex = 6;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Shift Option";
            // 
            // rdbRtBlw
            // 
            this.rdbRtBlw.AutoSize = true;
            this.rdbRtBlw.Location = new System.Drawing.Point(8, 43);
            this.rdbRtBlw.Name = "rdbRtBlw";
            this.rdbRtBlw.Size = new System.Drawing.Size(94, 17);
            this.rdbRtBlw.TabIndex = 1;
            this.rdbRtBlw.TabStop = true;
            this.rdbRtBlw.Text = "Right or Below";
            this.rdbRtBlw.UseVisualStyleBackColor = true;
            // 
            // rdbLeftAbv
            // 
            this.rdbLeftAbv.AutoSize = true;
            this.rdbLeftAbv.Location = new System.Drawing.Point(8, 20);
            this.rdbLeftAbv.Name = "rdbLeftAbv";
            this.rdbLeftAbv.Size = new System.Drawing.Size(89, 17);
            this.rdbLeftAbv.TabIndex = 0;
            this.rdbLeftAbv.TabStop = true;
            this.rdbLeftAbv.Text = "Left or Above";
            this.rdbLeftAbv.UseVisualStyleBackColor = true;
            // 
            // AddPlaceholder
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.ClientSize = new System.Drawing.Size(448, 361);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnAddPlc);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Name = "AddPlaceholder";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "AddPlaceholder";
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Button btnAddPlc;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.RadioButton rbGlobal;
        private System.Windows.Forms.RadioButton rbTop;
        private System.Windows.Forms.RadioButton rbLeft;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lblPrItmPlc;
        private System.Windows.Forms.Label lblUnitPlc;
        private System.Windows.Forms.Label lblToDtPlc;
        private System.Windows.Forms.Label lblDomItmPlc;
        private System.Windows.Forms.Label lblScalePlc;
        private System.Windows.Forms.Label lblDynItmPlc;
        private System.Windows.Forms.Label lblFromDtPlc;
        private System.Windows.Forms.Label lblExtItmPlc;
        private System.Windows.Forms.RadioButton rbBtm;
        private System.Windows.Forms.RadioButton rbRight;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.RadioButton rdbRtBlw;
        private System.Windows.Forms.RadioButton rdbLeftAbv;
    }
}
