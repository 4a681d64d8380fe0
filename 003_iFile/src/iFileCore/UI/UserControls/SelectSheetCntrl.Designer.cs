namespace iFile.iFileCore.UI.UserControls
{
    partial class SelectSheetCntrl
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
           this.TableLayoutPanelTree = new System.Windows.Forms.TableLayoutPanel();
           this.treeViewSheets = new System.Windows.Forms.TreeView();
           this.label1 = new System.Windows.Forms.Label();
           this.TableLayoutPanelHead = new System.Windows.Forms.TableLayoutPanel();
           this.TableLayoutPanelBtns = new System.Windows.Forms.TableLayoutPanel();
           this.btnApply = new System.Windows.Forms.Button();
           this.btnSelAllSheets = new System.Windows.Forms.Button();
           this.label2 = new System.Windows.Forms.Label();
           this.btnSwitchView = new System.Windows.Forms.Button();
           this.TableLayoutPanelTree.SuspendLayout();
           this.TableLayoutPanelHead.SuspendLayout();
           this.TableLayoutPanelBtns.SuspendLayout();
           this.SuspendLayout();
           // 
           // TableLayoutPanelTree
           // 
           this.TableLayoutPanelTree.BackColor = System.Drawing.Color.Transparent;
           this.TableLayoutPanelTree.ColumnCount = 1;
           this.TableLayoutPanelTree.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
           this.TableLayoutPanelTree.Controls.Add(this.treeViewSheets, 0, 0);
           this.TableLayoutPanelTree.Dock = System.Windows.Forms.DockStyle.Fill;
           this.TableLayoutPanelTree.Location = new System.Drawing.Point(0, 67);
           this.TableLayoutPanelTree.Name = "TableLayoutPanelTree";
           this.TableLayoutPanelTree.RowCount = 1;
           this.TableLayoutPanelTree.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
           this.TableLayoutPanelTree.Size = new System.Drawing.Size(364, 490);
           this.TableLayoutPanelTree.TabIndex = 2;
           // 
           // treeViewSheets
           // 
           this.treeViewSheets.CheckBoxes = true;
           this.treeViewSheets.Dock = System.Windows.Forms.DockStyle.Fill;
           this.treeViewSheets.FullRowSelect = true;
           this.treeViewSheets.Location = new System.Drawing.Point(3, 3);
           this.treeViewSheets.Name = "treeViewSheets";
           this.treeViewSheets.Size = new System.Drawing.Size(358, 484);
           this.treeViewSheets.TabIndex = 0;
           // 
           // label1
           // 
           this.label1.AutoSize = true;
           this.label1.BackColor = System.Drawing.Color.Transparent;
           this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
           this.label1.ForeColor = System.Drawing.Color.Black;
           this.label1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
           this.label1.Location = new System.Drawing.Point(3, 0);
           this.label1.Name = "label1";
           this.label1.Size = new System.Drawing.Size(0, 13);
           this.label1.TabIndex = 5;
           // 
           // TableLayoutPanelHead
           // 
           this.TableLayoutPanelHead.BackColor = System.Drawing.Color.Transparent;
           this.TableLayoutPanelHead.ColumnCount = 1;
           this.TableLayoutPanelHead.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
           this.TableLayoutPanelHead.Controls.Add(this.label1, 0, 0);
           this.TableLayoutPanelHead.Dock = System.Windows.Forms.DockStyle.Top;
           this.TableLayoutPanelHead.Location = new System.Drawing.Point(0, 0);
           this.TableLayoutPanelHead.Name = "TableLayoutPanelHead";
           this.TableLayoutPanelHead.RowCount = 1;
           this.TableLayoutPanelHead.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
           this.TableLayoutPanelHead.Size = new System.Drawing.Size(364, 22);
           this.TableLayoutPanelHead.TabIndex = 8;
           this.TableLayoutPanelHead.Visible = false;
           // 
           // TableLayoutPanelBtns
           // 
           this.TableLayoutPanelBtns.ColumnCount = 4;
           this.TableLayoutPanelBtns.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 120F));
           this.TableLayoutPanelBtns.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 137F));
           this.TableLayoutPanelBtns.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 98F));
           this.TableLayoutPanelBtns.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
           this.TableLayoutPanelBtns.Controls.Add(this.btnApply, 0, 0);
           this.TableLayoutPanelBtns.Controls.Add(this.btnSelAllSheets, 1, 0);
           this.TableLayoutPanelBtns.Controls.Add(this.label2, 3, 0);
           this.TableLayoutPanelBtns.Controls.Add(this.btnSwitchView, 2, 0);
           this.TableLayoutPanelBtns.Dock = System.Windows.Forms.DockStyle.Top;
           this.TableLayoutPanelBtns.Location = new System.Drawing.Point(0, 22);
           this.TableLayoutPanelBtns.Name = "TableLayoutPanelBtns";
           this.TableLayoutPanelBtns.RowCount = 1;
           this.TableLayoutPanelBtns.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
           this.TableLayoutPanelBtns.Size = new System.Drawing.Size(364, 45);
           this.TableLayoutPanelBtns.TabIndex = 9;
           this.TableLayoutPanelBtns.Visible = false;
           // 
           // btnApply
           // 
           this.btnApply.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(161)))), ((int)(((byte)(47)))));
           this.btnApply.Dock = System.Windows.Forms.DockStyle.Fill;
           this.btnApply.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
           this.btnApply.ForeColor = System.Drawing.Color.White;
           this.btnApply.ImeMode = System.Windows.Forms.ImeMode.NoControl;
           this.btnApply.Location = new System.Drawing.Point(3, 3);
           this.btnApply.Name = "btnApply";
           this.btnApply.Size = new System.Drawing.Size(114, 39);
           this.btnApply.TabIndex = 4;
           this.btnApply.Text = "Update Template";
           this.btnApply.UseVisualStyleBackColor = false;
           this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
           // 
           // btnSelAllSheets
           // 
           this.btnSelAllSheets.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(161)))), ((int)(((byte)(47)))));
           this.btnSelAllSheets.Dock = System.Windows.Forms.DockStyle.Fill;
           this.btnSelAllSheets.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
           this.btnSelAllSheets.ForeColor = System.Drawing.Color.White;
           this.btnSelAllSheets.ImeMode = System.Windows.Forms.ImeMode.NoControl;
           this.btnSelAllSheets.Location = new System.Drawing.Point(123, 3);
           this.btnSelAllSheets.Name = "btnSelAllSheets";
           this.btnSelAllSheets.Size = new System.Drawing.Size(131, 39);
           this.btnSelAllSheets.TabIndex = 6;
           this.btnSelAllSheets.Text = "Select All Templates";
           this.btnSelAllSheets.UseVisualStyleBackColor = false;
           this.btnSelAllSheets.Click += new System.EventHandler(this.btnSelAllSheets_Click);
           // 
           // label2
           // 
           this.label2.AutoSize = true;
           this.label2.Location = new System.Drawing.Point(358, 0);
           this.label2.Name = "label2";
           this.label2.Size = new System.Drawing.Size(3, 45);
           this.label2.TabIndex = 7;
           this.label2.Text = "Select All Templates";
           this.label2.Visible = false;
           // 
           // btnSwitchView
           // 
           this.btnSwitchView.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(161)))), ((int)(((byte)(47)))));
           this.btnSwitchView.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
           this.btnSwitchView.ForeColor = System.Drawing.Color.White;
           this.btnSwitchView.Location = new System.Drawing.Point(260, 3);
           this.btnSwitchView.Name = "btnSwitchView";
           this.btnSwitchView.Size = new System.Drawing.Size(92, 39);
           this.btnSwitchView.TabIndex = 8;
           this.btnSwitchView.Text = "Switch View";
           this.btnSwitchView.UseVisualStyleBackColor = false;
           this.btnSwitchView.Click += new System.EventHandler(this.btnSwitchView_Click);
           // 
           // SelectSheetCntrl
           // 
           this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
           this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
           this.BackColor = System.Drawing.Color.Transparent;
           this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
           this.Controls.Add(this.TableLayoutPanelTree);
           this.Controls.Add(this.TableLayoutPanelBtns);
           this.Controls.Add(this.TableLayoutPanelHead);
           this.Name = "SelectSheetCntrl";
           this.Size = new System.Drawing.Size(364, 557);
           this.TableLayoutPanelTree.ResumeLayout(false);
           this.TableLayoutPanelHead.ResumeLayout(false);
           this.TableLayoutPanelHead.PerformLayout();
           this.TableLayoutPanelBtns.ResumeLayout(false);
           this.TableLayoutPanelBtns.PerformLayout();
           this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel TableLayoutPanelTree;
        private System.Windows.Forms.Button btnSelAllSheets;
        private System.Windows.Forms.Label label1;
        public System.Windows.Forms.Button btnApply;
        private System.Windows.Forms.TableLayoutPanel TableLayoutPanelBtns;
        private System.Windows.Forms.TableLayoutPanel TableLayoutPanelHead;
        private System.Windows.Forms.TreeView treeViewSheets;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button btnSwitchView;
    }
}
