namespace iFile.iFileCore.UI.Forms
{
    partial class CurrentStartEndDateForImportPrior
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
            iFile.iFileCustom.Utility.CommonUtil.DetachEvents(this);
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.ptStartDate = new System.Windows.Forms.PictureBox();
            this.lblFormat = new System.Windows.Forms.Label();
            this.dtCurrStDt = new System.Windows.Forms.MaskedTextBox();
            this.ptEndDate = new System.Windows.Forms.PictureBox();
            this.label5 = new System.Windows.Forms.Label();
            this.dtCurrEnDt = new System.Windows.Forms.MaskedTextBox();
            this.ptPriorStartDate = new System.Windows.Forms.PictureBox();
            this.label6 = new System.Windows.Forms.Label();
            this.dtPrvStDt = new System.Windows.Forms.MaskedTextBox();
            this.ptPriorEndDate = new System.Windows.Forms.PictureBox();
            this.label7 = new System.Windows.Forms.Label();
            this.dtPrvEnDt = new System.Windows.Forms.MaskedTextBox();
            this.btnNextYear = new System.Windows.Forms.Button();
            this.btnPreviousYear = new System.Windows.Forms.Button();
            this.lblYear = new System.Windows.Forms.Label();
            this.mcDate = new System.Windows.Forms.MonthCalendar();
            this.button1 = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.ptStartDate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ptEndDate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ptPriorStartDate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ptPriorEndDate)).BeginInit();
            this.SuspendLayout();
            // 
            // btnOk
            // 
            this.btnOk.BackColor = System.Drawing.Color.Gray;
            this.btnOk.ForeColor = System.Drawing.Color.White;
            this.btnOk.Location = new System.Drawing.Point(110, 172);
            this.btnOk.Margin = new System.Windows.Forms.Padding(4);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(87, 26);
            this.btnOk.TabIndex = 4;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = false;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = System.Drawing.Color.Gray;
            this.btnCancel.ForeColor = System.Drawing.Color.White;
            this.btnCancel.Location = new System.Drawing.Point(214, 172);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(4);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(87, 26);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(11, 14);
            this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(189, 16);
            this.label1.TabIndex = 2;
            this.label1.Text = "Enter Current Period Start Date";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(11, 50);
            this.label2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(186, 16);
            this.label2.TabIndex = 3;
            this.label2.Text = "Enter Current Period End Date";
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(11, 134);
            this.label3.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(177, 33);
            this.label3.TabIndex = 7;
            this.label3.Text = "Prior Period End Date from instance [Read Only]";
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(11, 92);
            this.label4.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(189, 35);
            this.label4.TabIndex = 6;
            this.label4.Text = "Prior Period Start Date from instance [Read Only]";
            // 
            // ptStartDate
            // 
            this.ptStartDate.BackgroundImage = iFile.Properties.Resources.Date_dropdown;
            this.ptStartDate.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.ptStartDate.Location = new System.Drawing.Point(284, 11);
            this.ptStartDate.Name = "ptStartDate";
            this.ptStartDate.Size = new System.Drawing.Size(17, 21);
            this.ptStartDate.TabIndex = 20;
            this.ptStartDate.TabStop = false;
            this.ptStartDate.Click += new System.EventHandler(this.ptDate_Click);
            // 
            // lblFormat
            // 
            this.lblFormat.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFormat.Location = new System.Drawing.Point(212, 28);
            this.lblFormat.Name = "lblFormat";
            this.lblFormat.Size = new System.Drawing.Size(77, 13);
            this.lblFormat.TabIndex = 21;
            this.lblFormat.Text = "(DD-MM-YYYY)";
            // 
            // dtCurrStDt
            // 
            this.dtCurrStDt.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.dtCurrStDt.Location = new System.Drawing.Point(214, 11);
            this.dtCurrStDt.Margin = new System.Windows.Forms.Padding(0);
            this.dtCurrStDt.Mask = "00-00-0000";
            this.dtCurrStDt.Name = "dtCurrStDt";
            this.dtCurrStDt.Size = new System.Drawing.Size(69, 21);
            this.dtCurrStDt.TabIndex = 0;
            this.dtCurrStDt.MouseDown += new System.Windows.Forms.MouseEventHandler(this.dtTextBox_MouseDown);
            this.dtCurrStDt.KeyUp += new System.Windows.Forms.KeyEventHandler(this.dtPrvEnDt_KeyUp);
            // 
            // ptEndDate
            // 
            this.ptEndDate.BackgroundImage = iFile.Properties.Resources.Date_dropdown;
            this.ptEndDate.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.ptEndDate.Location = new System.Drawing.Point(286, 47);
            this.ptEndDate.Name = "ptEndDate";
            this.ptEndDate.Size = new System.Drawing.Size(17, 21);
            this.ptEndDate.TabIndex = 23;
            this.ptEndDate.TabStop = false;
            this.ptEndDate.Click += new System.EventHandler(this.ptDate_Click);
            // 
            // label5
            // 
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(214, 64);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(77, 13);
            this.label5.TabIndex = 24;
            this.label5.Text = "(DD-MM-YYYY)";
            // 
            // dtCurrEnDt
            // 
            this.dtCurrEnDt.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.dtCurrEnDt.Location = new System.Drawing.Point(214, 47);
            this.dtCurrEnDt.Margin = new System.Windows.Forms.Padding(0);
            this.dtCurrEnDt.Mask = "00-00-0000";
            this.dtCurrEnDt.Name = "dtCurrEnDt";
            this.dtCurrEnDt.Size = new System.Drawing.Size(69, 21);
            this.dtCurrEnDt.TabIndex = 1;
            this.dtCurrEnDt.MouseDown += new System.Windows.Forms.MouseEventHandler(this.dtTextBox_MouseDown);
            this.dtCurrEnDt.KeyUp += new System.Windows.Forms.KeyEventHandler(this.dtPrvEnDt_KeyUp);
            // 
            // ptPriorStartDate
            // 
            this.ptPriorStartDate.BackgroundImage = iFile.Properties.Resources.Date_dropdown;
            this.ptPriorStartDate.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.ptPriorStartDate.Enabled = false;
            this.ptPriorStartDate.Location = new System.Drawing.Point(286, 89);
            this.ptPriorStartDate.Name = "ptPriorStartDate";
            this.ptPriorStartDate.Size = new System.Drawing.Size(17, 21);
            this.ptPriorStartDate.TabIndex = 26;
            this.ptPriorStartDate.TabStop = false;
            this.ptPriorStartDate.Click += new System.EventHandler(this.ptDate_Click);
            // 
            // label6
            // 
            this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.Location = new System.Drawing.Point(214, 106);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(77, 13);
            this.label6.TabIndex = 27;
            this.label6.Text = "(DD-MM-YYYY)";
            // 
            // dtPrvStDt
            // 
            this.dtPrvStDt.Enabled = false;
            this.dtPrvStDt.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.dtPrvStDt.Location = new System.Drawing.Point(214, 89);
            this.dtPrvStDt.Margin = new System.Windows.Forms.Padding(0);
            this.dtPrvStDt.Mask = "00-00-0000";
            this.dtPrvStDt.Name = "dtPrvStDt";
            this.dtPrvStDt.Size = new System.Drawing.Size(69, 21);
            this.dtPrvStDt.TabIndex = 2;
            this.dtPrvStDt.MouseDown += new System.Windows.Forms.MouseEventHandler(this.dtTextBox_MouseDown);
            this.dtPrvStDt.KeyUp += new System.Windows.Forms.KeyEventHandler(this.dtPrvEnDt_KeyUp);
            // 
            // ptPriorEndDate
            // 
            this.ptPriorEndDate.BackgroundImage = iFile.Properties.Resources.Date_dropdown;
            this.ptPriorEndDate.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.ptPriorEndDate.Enabled = false;
            this.ptPriorEndDate.Location = new System.Drawing.Point(286, 131);
            this.ptPriorEndDate.Name = "ptPriorEndDate";
            this.ptPriorEndDate.Size = new System.Drawing.Size(17, 21);
            this.ptPriorEndDate.TabIndex = 29;
            this.ptPriorEndDate.TabStop = false;
            this.ptPriorEndDate.Click += new System.EventHandler(this.ptDate_Click);
            // 
            // label7
            // 
            this.label7.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label7.Location = new System.Drawing.Point(214, 148);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(77, 13);
            this.label7.TabIndex = 30;
            this.label7.Text = "(DD-MM-YYYY)";
            // 
            // dtPrvEnDt
            // 
            this.dtPrvEnDt.Enabled = false;
            this.dtPrvEnDt.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.dtPrvEnDt.Location = new System.Drawing.Point(214, 131);
            this.dtPrvEnDt.Margin = new System.Windows.Forms.Padding(0);
            this.dtPrvEnDt.Mask = "00-00-0000";
            this.dtPrvEnDt.Name = "dtPrvEnDt";
            this.dtPrvEnDt.Size = new System.Drawing.Size(69, 21);
            this.dtPrvEnDt.TabIndex = 3;
            this.dtPrvEnDt.MouseDown += new System.Windows.Forms.MouseEventHandler(this.dtTextBox_MouseDown);
            this.dtPrvEnDt.KeyUp += new System.Windows.Forms.KeyEventHandler(this.dtPrvEnDt_KeyUp);
            // 
            // btnNextYear
            // 
            this.btnNextYear.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(110)))), ((int)(((byte)(108)))), ((int)(((byte)(108)))));
            this.btnNextYear.ForeColor = System.Drawing.Color.White;
            this.btnNextYear.Location = new System.Drawing.Point(465, 12);
            this.btnNextYear.Name = "btnNextYear";
            this.btnNextYear.Size = new System.Drawing.Size(30, 23);
            this.btnNextYear.TabIndex = 34;
            this.btnNextYear.Text = ">>";
            this.btnNextYear.UseVisualStyleBackColor = false;
            this.btnNextYear.Click += new System.EventHandler(this.btnPreviousNextYear_Click);
            // 
            // btnPreviousYear
            // 
            this.btnPreviousYear.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(110)))), ((int)(((byte)(108)))), ((int)(((byte)(108)))));
            this.btnPreviousYear.ForeColor = System.Drawing.Color.White;
            this.btnPreviousYear.Location = new System.Drawing.Point(386, 12);
            this.btnPreviousYear.Name = "btnPreviousYear";
            this.btnPreviousYear.Size = new System.Drawing.Size(30, 23);
            this.btnPreviousYear.TabIndex = 33;
            this.btnPreviousYear.Text = "<<";
            this.btnPreviousYear.UseVisualStyleBackColor = false;
            this.btnPreviousYear.Click += new System.EventHandler(this.btnPreviousNextYear_Click);
            // 
            // lblYear
            // 
            this.lblYear.AutoSize = true;
            this.lblYear.Location = new System.Drawing.Point(422, 15);
            this.lblYear.Name = "lblYear";
            this.lblYear.Size = new System.Drawing.Size(37, 16);
            this.lblYear.TabIndex = 32;
            this.lblYear.Text = "Year";
            // 
            // mcDate
            // 
            this.mcDate.Location = new System.Drawing.Point(320, 36);
            this.mcDate.Name = "mcDate";
            this.mcDate.TabIndex = 31;
            this.mcDate.DateSelected += new System.Windows.Forms.DateRangeEventHandler(this.mcDate_DateSelected);
            // 
            // button1
            // 
            this.button1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(110)))), ((int)(((byte)(108)))), ((int)(((byte)(108)))));
            this.button1.ForeColor = System.Drawing.Color.White;
            this.button1.Location = new System.Drawing.Point(501, 12);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(46, 23);
            this.button1.TabIndex = 35;
            this.button1.Text = "OK";
            this.button1.UseVisualStyleBackColor = false;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // CurrentStartEndDateForImportPrior
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(313, 208);
            this.ControlBox = false;
            this.Controls.Add(this.button1);
            this.Controls.Add(this.btnNextYear);
            this.Controls.Add(this.btnPreviousYear);
            this.Controls.Add(this.lblYear);
            this.Controls.Add(this.mcDate);
            this.Controls.Add(this.ptPriorEndDate);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.dtPrvEnDt);
            this.Controls.Add(this.ptPriorStartDate);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.dtPrvStDt);
            this.Controls.Add(this.ptEndDate);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.dtCurrEnDt);
            this.Controls.Add(this.ptStartDate);
            this.Controls.Add(this.lblFormat);
            this.Controls.Add(this.dtCurrStDt);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "CurrentStartEndDateForImportPrior";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Load += new System.EventHandler(this.CurrentStartEndDateForImportPrior_Load);
            this.Shown += new System.EventHandler(this.CurrentStartEndDateForImportPrior_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.ptStartDate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ptEndDate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ptPriorStartDate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ptPriorEndDate)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.PictureBox ptStartDate;
        private System.Windows.Forms.Label lblFormat;
        private System.Windows.Forms.MaskedTextBox dtCurrStDt;
        private System.Windows.Forms.PictureBox ptEndDate;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.MaskedTextBox dtCurrEnDt;
        private System.Windows.Forms.PictureBox ptPriorStartDate;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.MaskedTextBox dtPrvStDt;
        private System.Windows.Forms.PictureBox ptPriorEndDate;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.MaskedTextBox dtPrvEnDt;
        private System.Windows.Forms.Button btnNextYear;
        private System.Windows.Forms.Button btnPreviousYear;
        private System.Windows.Forms.Label lblYear;
        private System.Windows.Forms.MonthCalendar mcDate;
        private System.Windows.Forms.Button button1;
    }
}
