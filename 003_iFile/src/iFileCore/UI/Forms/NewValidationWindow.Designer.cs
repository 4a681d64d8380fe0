namespace iFile.iFileCore.UI.Forms
{
    partial class NewValidationWindow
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
            System.GC.Collect();
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.toolTip2 = new System.Windows.Forms.ToolTip(this.components);
            this.btnSaveInstance = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnAttachDetach = new System.Windows.Forms.Button();
            this.btnRevalidate = new System.Windows.Forms.Button();
            this.pbSearch = new System.Windows.Forms.PictureBox();
            this.panel5 = new System.Windows.Forms.Panel();
            this.dgErrorView = new System.Windows.Forms.DataGridView();
            this.panel6 = new System.Windows.Forms.Panel();
            this.textXBRLError = new TXTextControl.TextControl();
            this.panel4 = new System.Windows.Forms.Panel();
            this.textValidationError = new TXTextControl.TextControl();
            this.panel21 = new System.Windows.Forms.Panel();
            this.labelSyn = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel7 = new System.Windows.Forms.Panel();
            this.panel8 = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.panel9 = new System.Windows.Forms.Panel();
            this.label4 = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.txtSearchRich = new System.Windows.Forms.RichTextBox();
            this.panel10 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.panel11 = new System.Windows.Forms.Panel();
            this.label3 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pbSearch)).BeginInit();
            this.panel5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgErrorView)).BeginInit();
            this.panel6.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel21.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel7.SuspendLayout();
            this.panel8.SuspendLayout();
            this.panel9.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel10.SuspendLayout();
            this.panel11.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolTip2
            // 
            this.toolTip2.IsBalloon = true;
            // 
            // btnSaveInstance
            // 
            this.btnSaveInstance.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSaveInstance.BackColor = System.Drawing.Color.FromArgb(191, 161, 47);
            this.btnSaveInstance.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSaveInstance.ForeColor = System.Drawing.Color.White;
            this.btnSaveInstance.Location = new System.Drawing.Point(256, 3);
            this.btnSaveInstance.Name = "btnSaveInstance";
            this.btnSaveInstance.Size = new System.Drawing.Size(150, 38);
            this.btnSaveInstance.TabIndex = 27;
            this.btnSaveInstance.Text = "Save XBRL Zip File ";
            this.toolTip2.SetToolTip(this.btnSaveInstance, "Generate XBRL Instance Document with Warnings");
            this.btnSaveInstance.UseVisualStyleBackColor = false;
            this.btnSaveInstance.Click += new System.EventHandler(this.btnSaveInstance_Click);
            // 
            // btnSave
            // 
            this.btnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSave.BackColor = System.Drawing.Color.FromArgb(191, 161, 47);
            this.btnSave.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSave.ForeColor = System.Drawing.Color.White;
            this.btnSave.Location = new System.Drawing.Point(635, 3);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(130, 38);
            this.btnSave.TabIndex = 26;
            this.btnSave.Text = "Export To Excel";
            this.toolTip2.SetToolTip(this.btnSave, "Export the error list to excel file");
            this.btnSave.UseVisualStyleBackColor = false;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnAttachDetach
            // 
            this.btnAttachDetach.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAttachDetach.BackColor = System.Drawing.Color.FromArgb(191, 161, 47);
            this.btnAttachDetach.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnAttachDetach.ForeColor = System.Drawing.Color.White;
            this.btnAttachDetach.Location = new System.Drawing.Point(412, 3);
            this.btnAttachDetach.Name = "btnAttachDetach";
            this.btnAttachDetach.Size = new System.Drawing.Size(109, 38);
            this.btnAttachDetach.TabIndex = 25;
            this.btnAttachDetach.Text = "Attach";
            this.toolTip2.SetToolTip(this.btnAttachDetach, "Expand / Collapse the Validation Window");
            this.btnAttachDetach.UseVisualStyleBackColor = false;
            this.btnAttachDetach.Click += new System.EventHandler(this.btnAttachDetach_Click);
            // 
            // btnRevalidate
            // 
            this.btnRevalidate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRevalidate.BackColor = System.Drawing.Color.FromArgb(191, 161, 47);
            this.btnRevalidate.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnRevalidate.ForeColor = System.Drawing.Color.White;
            this.btnRevalidate.Location = new System.Drawing.Point(527, 3);
            this.btnRevalidate.Name = "btnRevalidate";
            this.btnRevalidate.Size = new System.Drawing.Size(102, 38);
            this.btnRevalidate.TabIndex = 24;
            this.btnRevalidate.Text = "Re-Validate";
            this.toolTip2.SetToolTip(this.btnRevalidate, "To perform XBRL Validations again to resolve errors and Save XBRL Instance Document");
            this.btnRevalidate.UseVisualStyleBackColor = false;
            this.btnRevalidate.Click += new System.EventHandler(this.btnRevalidate_Click);
            // 
            // pbSearch
            // 
            this.pbSearch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pbSearch.Image = global::iFile.Properties.Resources.search_icon_mini;
            this.pbSearch.Location = new System.Drawing.Point(760, 2);
            this.pbSearch.Name = "pbSearch";
            this.pbSearch.Size = new System.Drawing.Size(26, 22);
            this.pbSearch.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbSearch.TabIndex = 7;
            this.pbSearch.TabStop = false;
            this.toolTip2.SetToolTip(this.pbSearch, "Search in grid below");
            this.pbSearch.Click += new System.EventHandler(this.pbSearch_Click);
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.dgErrorView);
            this.panel5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel5.Location = new System.Drawing.Point(0, 517);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(790, 64);
            this.panel5.TabIndex = 29;
            this.panel5.Resize += new System.EventHandler(this.panel5_Resize);
            // 
            // dgErrorView
            // 
            this.dgErrorView.AllowUserToDeleteRows = false;
            this.dgErrorView.AllowUserToResizeRows = false;
            this.dgErrorView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgErrorView.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.dgErrorView.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this.dgErrorView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dgErrorView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgErrorView.Location = new System.Drawing.Point(0, 0);
            this.dgErrorView.Name = "dgErrorView";
            this.dgErrorView.RowHeadersVisible = false;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dgErrorView.RowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dgErrorView.Size = new System.Drawing.Size(790, 64);
            this.dgErrorView.TabIndex = 25;
            this.dgErrorView.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgErrorView_CellEndEdit);
            this.dgErrorView.CellMouseDoubleClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgErrorView_CellMouseDoubleClick);
            this.dgErrorView.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgErrorView_CellMouseDown);
            this.dgErrorView.CellMouseLeave += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgErrorView_CellMouseLeave);
            this.dgErrorView.CellMouseMove += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgErrorView_CellMouseMove);
            this.dgErrorView.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.dgErrorView_EditingControlShowing);
            // 
            // panel6
            // 
            this.panel6.Controls.Add(this.textXBRLError);
            this.panel6.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel6.Location = new System.Drawing.Point(0, 435);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(790, 82);
            this.panel6.TabIndex = 33;
            // 
            // textXBRLError
            // 
            this.textXBRLError.Dock = System.Windows.Forms.DockStyle.Top;
            this.textXBRLError.EditMode = ((TXTextControl.EditMode)(2));
            this.textXBRLError.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textXBRLError.Location = new System.Drawing.Point(0, 0);
            this.textXBRLError.Name = "textXBRLError";
            this.textXBRLError.PageSize.Height = 300D;
            this.textXBRLError.PageSize.Width = 1200D;
            this.textXBRLError.Size = new System.Drawing.Size(790, 82);
            this.textXBRLError.TabIndex = 1;
            this.textXBRLError.UserNames = null;
            this.textXBRLError.ViewMode = ((TXTextControl.ViewMode)(512));
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.textValidationError);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel4.Location = new System.Drawing.Point(0, 266);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(790, 169);
            this.panel4.TabIndex = 31;
            // 
            // textValidationError
            // 
            this.textValidationError.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textValidationError.EditMode = ((TXTextControl.EditMode)(2));
            this.textValidationError.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textValidationError.Location = new System.Drawing.Point(0, 0);
            this.textValidationError.Name = "textValidationError";
            this.textValidationError.PageSize.Height = 250D;
            this.textValidationError.PageSize.Width = 1200D;
            this.textValidationError.Size = new System.Drawing.Size(790, 169);
            this.textValidationError.TabIndex = 1;
            this.textValidationError.UserNames = null;
            this.textValidationError.ViewMode = ((TXTextControl.ViewMode)(512));
            this.textValidationError.MouseClick += new System.Windows.Forms.MouseEventHandler(this.textValidationError_MouseClick);
            this.textValidationError.MouseMove += new System.Windows.Forms.MouseEventHandler(this.textValidationError_MouseMove);
            // 
            // panel21
            // 
            this.panel21.BackColor = System.Drawing.Color.White;
            this.panel21.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.panel21.Controls.Add(this.labelSyn);
            this.panel21.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel21.Location = new System.Drawing.Point(0, 245);
            this.panel21.Name = "panel21";
            this.panel21.Padding = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.panel21.Size = new System.Drawing.Size(790, 21);
            this.panel21.TabIndex = 26;
            // 
            // labelSyn
            // 
            this.labelSyn.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.labelSyn.BackColor = System.Drawing.Color.FromArgb(237, 237, 237);
            this.labelSyn.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelSyn.ForeColor = System.Drawing.Color.Black;
            this.labelSyn.Image = global::iFile.Properties.Resources.bullet_arrow_Up;
            this.labelSyn.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.labelSyn.Location = new System.Drawing.Point(1, 1);
            this.labelSyn.Name = "labelSyn";
            this.labelSyn.Size = new System.Drawing.Size(787, 17);
            this.labelSyn.TabIndex = 27;
            this.labelSyn.Text = "Information";
            this.labelSyn.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelSyn.Click += new System.EventHandler(this.labelSyn_Click);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.panel1);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 200);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(790, 45);
            this.panel2.TabIndex = 30;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.panel7);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(790, 45);
            this.panel1.TabIndex = 29;
            this.panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.panel1_Paint);
            // 
            // panel7
            // 
            this.panel7.AutoScroll = true;
            this.panel7.Controls.Add(this.btnSaveInstance);
            this.panel7.Controls.Add(this.btnSave);
            this.panel7.Controls.Add(this.btnAttachDetach);
            this.panel7.Controls.Add(this.btnRevalidate);
            this.panel7.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel7.Location = new System.Drawing.Point(0, 0);
            this.panel7.Name = "panel7";
            this.panel7.Size = new System.Drawing.Size(790, 45);
            this.panel7.TabIndex = 32;
            // 
            // panel8
            // 
            this.panel8.Controls.Add(this.label2);
            this.panel8.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel8.Location = new System.Drawing.Point(0, 160);
            this.panel8.Margin = new System.Windows.Forms.Padding(0, 10, 0, 0);
            this.panel8.Name = "panel8";
            this.panel8.Size = new System.Drawing.Size(790, 40);
            this.panel8.TabIndex = 29;
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.label2.Font = new System.Drawing.Font("Verdana", 6.25F, System.Drawing.FontStyle.Bold);
            this.label2.ForeColor = System.Drawing.Color.Blue;
            this.label2.Location = new System.Drawing.Point(1, 3);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(785, 37);
            this.label2.TabIndex = 32;
            this.label2.Text = "Additional information on the errors is available. Please click on \"Detach\" to see the information.";
            // 
            // panel9
            // 
            this.panel9.Controls.Add(this.label4);
            this.panel9.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel9.Location = new System.Drawing.Point(0, 120);
            this.panel9.Margin = new System.Windows.Forms.Padding(0);
            this.panel9.Name = "panel9";
            this.panel9.Size = new System.Drawing.Size(790, 40);
            this.panel9.TabIndex = 33;
            // 
            // label4
            // 
            this.label4.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.label4.Font = new System.Drawing.Font("Verdana", 6.25F);
            this.label4.Location = new System.Drawing.Point(3, 0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(784, 40);
            this.label4.TabIndex = 34;
            this.label4.Text = "Warnings – company needs to recheck the information provided but may still proceed to zip the document.";
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.txtSearchRich);
            this.panel3.Controls.Add(this.pbSearch);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Margin = new System.Windows.Forms.Padding(0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(790, 27);
            this.panel3.TabIndex = 28;
            // 
            // txtSearchRich
            // 
            this.txtSearchRich.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtSearchRich.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtSearchRich.Location = new System.Drawing.Point(4, 3);
            this.txtSearchRich.MaxLength = 40;
            this.txtSearchRich.Multiline = false;
            this.txtSearchRich.Name = "txtSearchRich";
            this.txtSearchRich.Size = new System.Drawing.Size(752, 21);
            this.txtSearchRich.TabIndex = 8;
            this.txtSearchRich.Text = "";
            this.txtSearchRich.Enter += new System.EventHandler(this.txtSearchRich_Enter);
            this.txtSearchRich.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtSearchRich_KeyDown);
            this.txtSearchRich.Leave += new System.EventHandler(this.txtSearchRich_Leave);
            // 
            // panel10
            // 
            this.panel10.Controls.Add(this.label1);
            this.panel10.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel10.Location = new System.Drawing.Point(0, 27);
            this.panel10.Margin = new System.Windows.Forms.Padding(0);
            this.panel10.Name = "panel10";
            this.panel10.Size = new System.Drawing.Size(790, 53);
            this.panel10.TabIndex = 34;
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.Font = new System.Drawing.Font("Verdana", 6.25F);
            this.label1.Location = new System.Drawing.Point(3, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(784, 53);
            this.label1.TabIndex = 34;
            this.label1.Text = "Any changes to the template layout may change the links to the elements found under errors. Please Re-Validate to update the links.";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panel11
            // 
            this.panel11.Controls.Add(this.label3);
            this.panel11.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel11.Location = new System.Drawing.Point(0, 80);
            this.panel11.Margin = new System.Windows.Forms.Padding(0);
            this.panel11.Name = "panel11";
            this.panel11.Size = new System.Drawing.Size(790, 40);
            this.panel11.TabIndex = 35;
            // 
            // label3
            // 
            this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.label3.Font = new System.Drawing.Font("Verdana", 6.25F);
            this.label3.Location = new System.Drawing.Point(3, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(784, 40);
            this.label3.TabIndex = 34;
            this.label3.Text = "Errors – company needs to provide the correction to the information.";
            // 
            // NewValidationWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(11F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(790, 581);
            this.Controls.Add(this.panel5);
            this.Controls.Add(this.panel6);
            this.Controls.Add(this.panel4);
            this.Controls.Add(this.panel21);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel8);
            this.Controls.Add(this.panel9);
            this.Controls.Add(this.panel11);
            this.Controls.Add(this.panel10);
            this.Controls.Add(this.panel3);
            this.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "NewValidationWindow";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.NewValidationWindow_FormClosing);
            this.Load += new System.EventHandler(this.NewValidationWindow_Load);
            this.Resize += new System.EventHandler(this.NewValidationWindow_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.pbSearch)).EndInit();
            this.panel5.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgErrorView)).EndInit();
            this.panel6.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.panel21.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel7.ResumeLayout(false);
            this.panel8.ResumeLayout(false);
            this.panel9.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel10.ResumeLayout(false);
            this.panel11.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Panel panel21;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.PictureBox pbSearch;
        private System.Windows.Forms.DataGridView dgErrorView;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Panel panel6;
        private System.Windows.Forms.Label labelSyn;
        private System.Windows.Forms.Panel panel8;
        private System.Windows.Forms.Label label2;
        private TXTextControl.TextControl textValidationError;
        private TXTextControl.TextControl textXBRLError;
        private System.Windows.Forms.Panel panel9;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel7;
        private System.Windows.Forms.Button btnSave;
        public System.Windows.Forms.Button btnAttachDetach;
        private System.Windows.Forms.Button btnRevalidate;
        private System.Windows.Forms.RichTextBox txtSearchRich;
        private System.Windows.Forms.Button btnSaveInstance;
        private System.Windows.Forms.ToolTip toolTip2;
        private System.Windows.Forms.Panel panel10;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel panel11;
        private System.Windows.Forms.Label label3;
    }
}
