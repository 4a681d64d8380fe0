namespace iFile.iFileCustom.UI.Forms
{
    partial class FrmAutoTagDuplicateLabel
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmAutoTagDuplicateLabel));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.lblNote = new System.Windows.Forms.Label();
            this.dataGrdViewSelectLabel = new System.Windows.Forms.DataGridView();
            this.BtnApplyChanges = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dataGrdViewSelectLabel)).BeginInit();
            this.SuspendLayout();
            // 
            // lblNote
            // 
            this.lblNote.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblNote.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.lblNote.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNote.Location = new System.Drawing.Point(12, 18);
            this.lblNote.Name = "lblNote";
            this.lblNote.Size = new System.Drawing.Size(859, 62);
            this.lblNote.TabIndex = 0;
            this.lblNote.Text = resources.GetString("lblNote.Text");
            // 
            // dataGrdViewSelectLabel
            // 
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGrdViewSelectLabel.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGrdViewSelectLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGrdViewSelectLabel.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGrdViewSelectLabel.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.dataGrdViewSelectLabel.BackgroundColor = System.Drawing.SystemColors.ControlLightLight;
            this.dataGrdViewSelectLabel.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGrdViewSelectLabel.DefaultCellStyle = dataGridViewCellStyle2;
            this.dataGrdViewSelectLabel.EnableHeadersVisualStyles = false;
            this.dataGrdViewSelectLabel.Location = new System.Drawing.Point(12, 83);
            this.dataGrdViewSelectLabel.Name = "dataGrdViewSelectLabel";
            this.dataGrdViewSelectLabel.ReadOnly = true;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGrdViewSelectLabel.RowsDefaultCellStyle = dataGridViewCellStyle3;
            this.dataGrdViewSelectLabel.Size = new System.Drawing.Size(859, 227);
            this.dataGrdViewSelectLabel.TabIndex = 1;
            this.dataGrdViewSelectLabel.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.AutoTagDuplicatelabelDataGrdView_CellContentClick);
            // 
            // BtnApplyChanges
            // 
            this.BtnApplyChanges.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnApplyChanges.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(110)))), ((int)(((byte)(108)))), ((int)(((byte)(108)))));
            this.BtnApplyChanges.Font = new System.Drawing.Font("Verdana", 9F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))));
            this.BtnApplyChanges.ForeColor = System.Drawing.Color.White;
            this.BtnApplyChanges.Location = new System.Drawing.Point(753, 316);
            this.BtnApplyChanges.Name = "BtnApplyChanges";
            this.BtnApplyChanges.Size = new System.Drawing.Size(118, 28);
            this.BtnApplyChanges.TabIndex = 2;
            this.BtnApplyChanges.Text = "Apply changes";
            this.BtnApplyChanges.UseVisualStyleBackColor = false;
            this.BtnApplyChanges.Click += new System.EventHandler(this.BtnApplyChanges_Click);
            // 
            // FrmAutoTagDuplicateLabel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(886, 350);
            this.Controls.Add(this.BtnApplyChanges);
            this.Controls.Add(this.dataGrdViewSelectLabel);
            this.Controls.Add(this.lblNote);
            this.Name = "FrmAutoTagDuplicateLabel";
            this.Load += new System.EventHandler(this.AutoTagDuplicateLabel_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmAutoTagDuplicateLabel_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.dataGrdViewSelectLabel)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button BtnApplyChanges;
        public System.Windows.Forms.DataGridView dataGrdViewSelectLabel;
        private System.Windows.Forms.Label lblNote;
    }
}
