namespace iFile.iFileCustom.UI.UserControls
{
    partial class NotesPreview
    {
        private System.ComponentModel.IContainer components = null;
        public TXTextControl.TextControl TextControlPreview;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Button btnNext;
        private System.Windows.Forms.Button btnPrev;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.TextBox txtElementName;
        private ZoomControl zoomControl;
        private System.Windows.Forms.Button btnImportSourceDocument;
        public System.Windows.Forms.Button btnTextToggle;
        private System.Windows.Forms.Button btnClear;

        protected override void Dispose(bool disposing)
        {
            notesInstance = null;
            iFile.iFileCustom.Utility.CommonUtil.DetachEvents(this);
            try
            {
                if (TextControlPreview != null)
                {
                    try
                    {
                        TextControlPreview.Dispose();
                    }
                    catch { }
                    TextControlPreview = null;
                }
            }
            catch { }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.TextControlPreview = new TXTextControl.TextControl();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.txtElementName = new System.Windows.Forms.TextBox();
            this.zoomControl = new ZoomControl();
            this.btnNext = new System.Windows.Forms.Button();
            this.btnPrev = new System.Windows.Forms.Button();
            this.btnClear = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnImportSourceDocument = new System.Windows.Forms.Button();
            this.btnTextToggle = new System.Windows.Forms.Button();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // TextControlPreview
            // 
            this.TextControlPreview.BackgroundStyle = TXTextControl.BackgroundStyle.Flat;
            this.tableLayoutPanel1.SetColumnSpan(this.TextControlPreview, 6);
            this.TextControlPreview.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TextControlPreview.Font = new System.Drawing.Font("Arial", 10F);
            this.TextControlPreview.Location = new System.Drawing.Point(3, 47);
            this.TextControlPreview.Name = "TextControlPreview";
            this.TextControlPreview.PageSize.Height = 1150D;
            this.TextControlPreview.PageSize.Width = 910D;
            this.TextControlPreview.Size = new System.Drawing.Size(397, 467);
            this.TextControlPreview.TabIndex = 0;
            this.TextControlPreview.UserNames = null;
            this.TextControlPreview.ZoomFactor = 80;
            this.TextControlPreview.Changed += new System.EventHandler(this.TextControlPreview_Changed);
            this.TextControlPreview.Zoomed += new System.EventHandler(this.TextControlPreview_Zoomed_1);
            this.TextControlPreview.KeyUp += new System.Windows.Forms.KeyEventHandler(this.TextControlPreview_KeyUp);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.tableLayoutPanel1.ColumnCount = 6;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 180F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 21F));
            this.tableLayoutPanel1.Controls.Add(this.TextControlPreview, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.txtElementName, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.zoomControl, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.btnNext, 5, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnPrev, 4, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnClear, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnSave, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnImportSourceDocument, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnTextToggle, 1, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 5;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(403, 561);
            this.tableLayoutPanel1.TabIndex = 3;
            // 
            // txtElementName
            // 
            this.txtElementName.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(127)))), ((int)(((byte)(127)))));
            this.tableLayoutPanel1.SetColumnSpan(this.txtElementName, 6);
            this.txtElementName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtElementName.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtElementName.ForeColor = System.Drawing.Color.White;
            this.txtElementName.Location = new System.Drawing.Point(0, 24);
            this.txtElementName.Margin = new System.Windows.Forms.Padding(0);
            this.txtElementName.Name = "txtElementName";
            this.txtElementName.ReadOnly = true;
            this.txtElementName.Size = new System.Drawing.Size(403, 22);
            this.txtElementName.TabIndex = 7;
            // 
            // zoomControl
            // 
            this.zoomControl.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.tableLayoutPanel1.SetColumnSpan(this.zoomControl, 6);
            this.zoomControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.zoomControl.Font = new System.Drawing.Font("Verdana", 9F);
            this.zoomControl.Location = new System.Drawing.Point(4, 520);
            this.zoomControl.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.zoomControl.MinimumSize = new System.Drawing.Size(70, 21);
            this.zoomControl.Name = "zoomControl";
            this.zoomControl.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.zoomControl.Size = new System.Drawing.Size(395, 21);
            this.zoomControl.TabIndex = 8;
            this.zoomControl.Value = 80;
            this.zoomControl.ValueChanged += new System.EventHandler(this.TrackBarZoom_ValueChanged);
            // 
            // btnNext
            // 
            this.btnNext.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(161)))), ((int)(((byte)(47)))));
            this.btnNext.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnNext.ForeColor = System.Drawing.Color.White;
            this.btnNext.Location = new System.Drawing.Point(384, 0);
            this.btnNext.Margin = new System.Windows.Forms.Padding(2, 0, 0, 0);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(19, 24);
            this.btnNext.TabIndex = 5;
            this.btnNext.Text = ">";
            this.btnNext.UseVisualStyleBackColor = false;
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // btnPrev
            // 
            this.btnPrev.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(161)))), ((int)(((byte)(47)))));
            this.btnPrev.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnPrev.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnPrev.ForeColor = System.Drawing.Color.White;
            this.btnPrev.Location = new System.Drawing.Point(365, 0);
            this.btnPrev.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.btnPrev.Name = "btnPrev";
            this.btnPrev.Size = new System.Drawing.Size(17, 24);
            this.btnPrev.TabIndex = 4;
            this.btnPrev.Text = "<";
            this.btnPrev.UseVisualStyleBackColor = false;
            this.btnPrev.Click += new System.EventHandler(this.btnPrev_Click);
            // 
            // btnClear
            // 
            this.btnClear.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(161)))), ((int)(((byte)(47)))));
            this.btnClear.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnClear.ForeColor = System.Drawing.Color.White;
            this.btnClear.Location = new System.Drawing.Point(264, 0);
            this.btnClear.Margin = new System.Windows.Forms.Padding(2, 0, 0, 0);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(48, 24);
            this.btnClear.TabIndex = 11;
            this.btnClear.Text = "Clear";
            this.btnClear.UseVisualStyleBackColor = false;
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // btnSave
            // 
            this.btnSave.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(161)))), ((int)(((byte)(47)))));
            this.btnSave.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSave.ForeColor = System.Drawing.Color.White;
            this.btnSave.Location = new System.Drawing.Point(314, 0);
            this.btnSave.Margin = new System.Windows.Forms.Padding(2, 0, 0, 0);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(48, 24);
            this.btnSave.TabIndex = 6;
            this.btnSave.Text = "Save";
            this.btnSave.UseVisualStyleBackColor = false;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnImportSourceDocument
            // 
            this.btnImportSourceDocument.Location = new System.Drawing.Point(0, 0);
            this.btnImportSourceDocument.Margin = new System.Windows.Forms.Padding(0);
            this.btnImportSourceDocument.Name = "btnImportSourceDocument";
            this.btnImportSourceDocument.Size = new System.Drawing.Size(82, 24);
            this.btnImportSourceDocument.TabIndex = 9;
            this.btnImportSourceDocument.Text = "Switch to Source Document";
            this.btnImportSourceDocument.UseVisualStyleBackColor = true;
            this.btnImportSourceDocument.Visible = false;
            this.btnImportSourceDocument.Click += new System.EventHandler(this.btnImportSourceDocument_Click);
            // 
            // btnTextToggle
            // 
            this.btnTextToggle.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnTextToggle.AutoSize = true;
            this.btnTextToggle.Location = new System.Drawing.Point(151, 0);
            this.btnTextToggle.Margin = new System.Windows.Forms.Padding(0);
            this.btnTextToggle.Name = "btnTextToggle";
            this.btnTextToggle.Size = new System.Drawing.Size(111, 24);
            this.btnTextToggle.TabIndex = 10;
            this.btnTextToggle.Tag = "TextBlock";
            this.btnTextToggle.Text = "Switch to text block";
            this.btnTextToggle.UseVisualStyleBackColor = true;
            this.btnTextToggle.Click += new System.EventHandler(this.btnTextToggle_Click);
            // 
            // NotesPreview
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "NotesPreview";
            this.Size = new System.Drawing.Size(403, 561);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
