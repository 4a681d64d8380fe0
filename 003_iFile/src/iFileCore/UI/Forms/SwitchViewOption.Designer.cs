namespace iFile.iFileCore.UI.Forms
{
    partial class SwitchViewOption
    {
        private System.ComponentModel.IContainer components = null;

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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SwitchViewOption));
            this.btnExportToExcel = new System.Windows.Forms.Button();
            this.dgFullView = new System.Windows.Forms.DataGridView();
            this.SwitchFullView = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.SwitchMinimumView = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.btnApplyChanges = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.lblSwitchView = new System.Windows.Forms.Label();
            this.prgSwitchView = new System.Windows.Forms.ProgressBar();
            this.lblPercentageValue = new System.Windows.Forms.Label();
            this.lblWaitMessage = new System.Windows.Forms.Label();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.SheetName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dgFullView)).BeginInit();
            this.SuspendLayout();
            // 
            // btnExportToExcel
            // 
            this.btnExportToExcel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btnExportToExcel.BackColor = System.Drawing.Color.FromArgb(110, 108, 108);
            this.btnExportToExcel.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.btnExportToExcel.ForeColor = System.Drawing.Color.White;
            this.btnExportToExcel.Location = new System.Drawing.Point(488, 5);
            this.btnExportToExcel.Name = "btnExportToExcel";
            this.btnExportToExcel.Size = new System.Drawing.Size(144, 32);
            this.btnExportToExcel.TabIndex = 53;
            this.btnExportToExcel.Text = "Export To Excel";
            this.btnExportToExcel.UseVisualStyleBackColor = false;
            this.btnExportToExcel.Visible = false;
            this.btnExportToExcel.Click += new System.EventHandler(this.btnExportToExcel_Click);
            // 
            // dgFullView
            // 
            this.dgFullView.AllowUserToAddRows = false;
            this.dgFullView.AllowUserToDeleteRows = false;
            this.dgFullView.AllowUserToResizeColumns = false;
            this.dgFullView.AllowUserToResizeRows = false;
            this.dgFullView.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.dgFullView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgFullView.BackgroundColor = System.Drawing.Color.White;
            this.dgFullView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgFullView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.SheetName,
            this.SwitchFullView,
            this.SwitchMinimumView});
            this.dgFullView.Location = new System.Drawing.Point(15, 43);
            this.dgFullView.MinimumSize = new System.Drawing.Size(300, 0);
            this.dgFullView.Name = "dgFullView";
            this.dgFullView.RowHeadersVisible = false;
            this.dgFullView.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dgFullView.Size = new System.Drawing.Size(621, 415);
            this.dgFullView.TabIndex = 54;
            this.dgFullView.MouseClick += new System.Windows.Forms.MouseEventHandler(this.dgFullView_MouseClick);
            this.dgFullView.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgFullView_CellContentClick);
            // 
            // SwitchFullView
            // 
            this.SwitchFullView.DataPropertyName = "CheckFullView";
            this.SwitchFullView.FillWeight = 9.821733F;
            this.SwitchFullView.HeaderText = "Full View";
            this.SwitchFullView.Name = "SwitchFullView";
            // 
            // SwitchMinimumView
            // 
            this.SwitchMinimumView.DataPropertyName = "CheckMinView";
            this.SwitchMinimumView.FillWeight = 10.15744F;
            this.SwitchMinimumView.HeaderText = "Minimum View";
            this.SwitchMinimumView.Name = "SwitchMinimumView";
            this.SwitchMinimumView.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // btnApplyChanges
            // 
            this.btnApplyChanges.BackColor = System.Drawing.Color.FromArgb(110, 108, 108);
            this.btnApplyChanges.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold);
            this.btnApplyChanges.ForeColor = System.Drawing.Color.White;
            this.btnApplyChanges.Location = new System.Drawing.Point(488, 468);
            this.btnApplyChanges.Name = "btnApplyChanges";
            this.btnApplyChanges.Size = new System.Drawing.Size(144, 32);
            this.btnApplyChanges.TabIndex = 55;
            this.btnApplyChanges.Text = "Apply Changes";
            this.btnApplyChanges.UseVisualStyleBackColor = false;
            this.btnApplyChanges.Click += new System.EventHandler(this.btnApplyChanges_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(287, 13);
            this.label1.TabIndex = 56;
            this.label1.Text = "Tick the check box to select type of view for each template";
            // 
            // lblSwitchView
            // 
            this.lblSwitchView.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.lblSwitchView.AutoSize = true;
            this.lblSwitchView.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.lblSwitchView.Location = new System.Drawing.Point(12, 483);
            this.lblSwitchView.Name = "lblSwitchView";
            this.lblSwitchView.Size = new System.Drawing.Size(175, 15);
            this.lblSwitchView.TabIndex = 58;
            this.lblSwitchView.Text = "Switching view for template(s). ";
            this.lblSwitchView.Visible = false;
            // 
            // prgSwitchView
            // 
            this.prgSwitchView.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.prgSwitchView.Location = new System.Drawing.Point(258, 475);
            this.prgSwitchView.Name = "prgSwitchView";
            this.prgSwitchView.Size = new System.Drawing.Size(185, 23);
            this.prgSwitchView.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.prgSwitchView.TabIndex = 57;
            this.prgSwitchView.Visible = false;
            // 
            // lblPercentageValue
            // 
            this.lblPercentageValue.AutoSize = true;
            this.lblPercentageValue.Location = new System.Drawing.Point(449, 483);
            this.lblPercentageValue.Name = "lblPercentageValue";
            this.lblPercentageValue.Size = new System.Drawing.Size(0, 13);
            this.lblPercentageValue.TabIndex = 59;
            this.lblPercentageValue.Visible = false;
            // 
            // lblWaitMessage
            // 
            this.lblWaitMessage.AutoSize = true;
            this.lblWaitMessage.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.lblWaitMessage.Location = new System.Drawing.Point(12, 502);
            this.lblWaitMessage.Name = "lblWaitMessage";
            this.lblWaitMessage.Size = new System.Drawing.Size(304, 15);
            this.lblWaitMessage.TabIndex = 60;
            this.lblWaitMessage.Text = "Please wait...";
            this.lblWaitMessage.Visible = false;
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.DataPropertyName = "SheetName";
            this.dataGridViewTextBoxColumn1.FillWeight = 46.72133F;
            this.dataGridViewTextBoxColumn1.HeaderText = "Sheet Title";
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            this.dataGridViewTextBoxColumn1.Width = 433;
            // 
            // SheetName
            // 
            this.SheetName.DataPropertyName = "SheetName";
            this.SheetName.FillWeight = 46.72133F;
            this.SheetName.HeaderText = "Sheet Title";
            this.SheetName.Name = "SheetName";
            this.SheetName.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumn2
            // 
            this.dataGridViewTextBoxColumn2.DataPropertyName = "SheetName";
            this.dataGridViewTextBoxColumn2.FillWeight = 49.72652F;
            this.dataGridViewTextBoxColumn2.HeaderText = "Sheet Title";
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.ReadOnly = true;
            this.dataGridViewTextBoxColumn2.Width = 423;
            // 
            // SwitchViewOption
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(646, 524);
            this.Controls.Add(this.lblWaitMessage);
            this.Controls.Add(this.lblPercentageValue);
            this.Controls.Add(this.lblSwitchView);
            this.Controls.Add(this.prgSwitchView);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnApplyChanges);
            this.Controls.Add(this.dgFullView);
            this.Controls.Add(this.btnExportToExcel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SwitchViewOption";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Load += new System.EventHandler(this.SwitchViewOption_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SwitchViewOption_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.dgFullView)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private System.Windows.Forms.Button btnExportToExcel;
        private System.Windows.Forms.DataGridView dgFullView;
        private System.Windows.Forms.DataGridViewTextBoxColumn SheetName;
        private System.Windows.Forms.DataGridViewCheckBoxColumn SwitchFullView;
        private System.Windows.Forms.DataGridViewCheckBoxColumn SwitchMinimumView;
        private System.Windows.Forms.Button btnApplyChanges;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.Label lblSwitchView;
        private System.Windows.Forms.ProgressBar prgSwitchView;
        private System.Windows.Forms.Label lblPercentageValue;
        private System.Windows.Forms.Label lblWaitMessage;
    }
}
