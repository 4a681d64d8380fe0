namespace iFile.ProjectCreator
{
    partial class SetUnit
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
            this.lblUnit = new System.Windows.Forms.Label();
            this.lblCurrUnit = new System.Windows.Forms.Label();
            this.lblNewUnit = new System.Windows.Forms.Label();
            this.txtCurrUnit = new System.Windows.Forms.TextBox();
            this.lbxUnits = new System.Windows.Forms.ListBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnClear = new System.Windows.Forms.Button();
            this.txtGlblUnit = new System.Windows.Forms.TextBox();
            this.lblGlblUnit = new System.Windows.Forms.Label();
            this.txtFilter = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // lblUnit
            // 
            this.lblUnit.AutoSize = true;
            this.lblUnit.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblUnit.Location = new System.Drawing.Point(12, 9);
            this.lblUnit.Name = "lblUnit";
            this.lblUnit.Size = new System.Drawing.Size(83, 15);
            this.lblUnit.TabIndex = 0;
            this.lblUnit.Text = "Set Unit for ";
            // 
            // lblCurrUnit
            // 
            this.lblCurrUnit.AutoSize = true;
            this.lblCurrUnit.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCurrUnit.Location = new System.Drawing.Point(12, 73);
            this.lblCurrUnit.Name = "lblCurrUnit";
            this.lblCurrUnit.Size = new System.Drawing.Size(75, 15);
            this.lblCurrUnit.TabIndex = 1;
            this.lblCurrUnit.Text = "Current Unit:";
            // 
            // lblNewUnit
            // 
            this.lblNewUnit.AutoSize = true;
            this.lblNewUnit.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNewUnit.Location = new System.Drawing.Point(12, 126);
            this.lblNewUnit.Name = "lblNewUnit";
            this.lblNewUnit.Size = new System.Drawing.Size(62, 15);
            this.lblNewUnit.TabIndex = 2;
            this.lblNewUnit.Text = "Filter Unit:";
            // 
            // txtCurrUnit
            // 
            this.txtCurrUnit.Location = new System.Drawing.Point(15, 91);
            this.txtCurrUnit.Name = "txtCurrUnit";
            this.txtCurrUnit.ReadOnly = true;
            this.txtCurrUnit.Size = new System.Drawing.Size(170, 20);
            this.txtCurrUnit.TabIndex = 4;
            // 
            // lbxUnits
            // 
            this.lbxUnits.FormattingEnabled = true;
            this.lbxUnits.Location = new System.Drawing.Point(-1, 153);
            this.lbxUnits.Name = "lbxUnits";
            this.lbxUnits.Size = new System.Drawing.Size(279, 160);
            this.lbxUnits.TabIndex = 5;
            // 
            // btnOk
            // 
            this.btnOk.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnOk.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnOk.Location = new System.Drawing.Point(52, 321);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 25);
            this.btnOk.TabIndex = 6;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCancel.Location = new System.Drawing.Point(151, 321);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 25);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnClear
            // 
            this.btnClear.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnClear.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnClear.Location = new System.Drawing.Point(191, 89);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(75, 25);
            this.btnClear.TabIndex = 8;
            this.btnClear.Text = "Clear";
            this.btnClear.UseVisualStyleBackColor = true;
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // txtGlblUnit
            // 
            this.txtGlblUnit.Location = new System.Drawing.Point(15, 50);
            this.txtGlblUnit.Name = "txtGlblUnit";
            this.txtGlblUnit.ReadOnly = true;
            this.txtGlblUnit.Size = new System.Drawing.Size(251, 20);
            this.txtGlblUnit.TabIndex = 9;
            // 
            // lblGlblUnit
            // 
            this.lblGlblUnit.AutoSize = true;
            this.lblGlblUnit.Location = new System.Drawing.Point(12, 34);
            this.lblGlblUnit.Name = "lblGlblUnit";
            this.lblGlblUnit.Size = new System.Drawing.Size(62, 13);
            this.lblGlblUnit.TabIndex = 10;
            this.lblGlblUnit.Text = "Global Unit:";
            // 
            // txtFilter
            // 
            this.txtFilter.Location = new System.Drawing.Point(99, 124);
            this.txtFilter.Name = "txtFilter";
            this.txtFilter.Size = new System.Drawing.Size(167, 20);
            this.txtFilter.TabIndex = 11;
            this.txtFilter.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtFilter_KeyUp);
            // 
            // SetUnit
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(229)))), ((int)(((byte)(247)))));
            this.ClientSize = new System.Drawing.Size(278, 352);
            this.Controls.Add(this.txtFilter);
            this.Controls.Add(this.lblGlblUnit);
            this.Controls.Add(this.txtGlblUnit);
            this.Controls.Add(this.btnClear);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.lbxUnits);
            this.Controls.Add(this.txtCurrUnit);
            this.Controls.Add(this.lblNewUnit);
            this.Controls.Add(this.lblCurrUnit);
            this.Controls.Add(this.lblUnit);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "SetUnit";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Set Unit";
            this.Load += new System.EventHandler(this.SetUnit_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblUnit;
        private System.Windows.Forms.Label lblCurrUnit;
        private System.Windows.Forms.Label lblNewUnit;
        private System.Windows.Forms.TextBox txtCurrUnit;
        private System.Windows.Forms.ListBox lbxUnits;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnClear;
        private System.Windows.Forms.TextBox txtGlblUnit;
        private System.Windows.Forms.Label lblGlblUnit;
        private System.Windows.Forms.TextBox txtFilter;
    }
}
