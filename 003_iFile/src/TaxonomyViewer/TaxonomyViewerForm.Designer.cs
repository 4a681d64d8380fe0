namespace iFile.iFileCore.UI.Forms
{
    partial class TaxonomyViewerForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TaxonomyViewerForm));
            this.chkTopMost = new System.Windows.Forms.CheckBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.gbApplyTag = new System.Windows.Forms.GroupBox();
            this.btnNext = new System.Windows.Forms.Button();
            this.btnSetTag = new System.Windows.Forms.Button();
            this.rbRowWise = new System.Windows.Forms.RadioButton();
            this.cbDimension = new System.Windows.Forms.CheckBox();
            this.rbColumnWise = new System.Windows.Forms.RadioButton();
            this.rbCellWise = new System.Windows.Forms.RadioButton();
            this.panelUc = new System.Windows.Forms.Panel();
            this.panel1.SuspendLayout();
            this.gbApplyTag.SuspendLayout();
            this.SuspendLayout();
            // 
            // chkTopMost
            // 
            this.chkTopMost.AutoSize = true;
            this.chkTopMost.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.chkTopMost.Location = new System.Drawing.Point(414, 6);
            this.chkTopMost.Name = "chkTopMost";
            this.chkTopMost.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.chkTopMost.Size = new System.Drawing.Size(71, 17);
            this.chkTopMost.TabIndex = 0;
            this.chkTopMost.Text = "Top Most";
            this.chkTopMost.UseVisualStyleBackColor = true;
            this.chkTopMost.CheckedChanged += new System.EventHandler(this.chkTopMost_CheckedChanged);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.LightGray;
            this.panel1.Controls.Add(this.gbApplyTag);
            this.panel1.Controls.Add(this.chkTopMost);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 664);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(488, 59);
            this.panel1.TabIndex = 1;
            // 
            // gbApplyTag
            // 
            this.gbApplyTag.Controls.Add(this.btnNext);
            this.gbApplyTag.Controls.Add(this.btnSetTag);
            this.gbApplyTag.Controls.Add(this.rbRowWise);
            this.gbApplyTag.Controls.Add(this.cbDimension);
            this.gbApplyTag.Controls.Add(this.rbColumnWise);
            this.gbApplyTag.Controls.Add(this.rbCellWise);
            this.gbApplyTag.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.gbApplyTag.Location = new System.Drawing.Point(12, 3);
            this.gbApplyTag.Name = "gbApplyTag";
            this.gbApplyTag.Size = new System.Drawing.Size(396, 52);
            this.gbApplyTag.TabIndex = 2;
            this.gbApplyTag.TabStop = false;
            // 
            // btnNext
            // 
            this.btnNext.Location = new System.Drawing.Point(321, 16);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(59, 23);
            this.btnNext.TabIndex = 5;
            this.btnNext.Text = "Next";
            this.btnNext.UseVisualStyleBackColor = true;
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // btnSetTag
            // 
            this.btnSetTag.Location = new System.Drawing.Point(254, 16);
            this.btnSetTag.Name = "btnSetTag";
            this.btnSetTag.Size = new System.Drawing.Size(54, 23);
            this.btnSetTag.TabIndex = 4;
            this.btnSetTag.Text = "Set Tag";
            this.btnSetTag.UseVisualStyleBackColor = true;
            this.btnSetTag.Click += new System.EventHandler(this.SetTag_Click);
            // 
            // rbRowWise
            // 
            this.rbRowWise.AutoSize = true;
            this.rbRowWise.Location = new System.Drawing.Point(120, 19);
            this.rbRowWise.Name = "rbRowWise";
            this.rbRowWise.Size = new System.Drawing.Size(47, 17);
            this.rbRowWise.TabIndex = 3;
            this.rbRowWise.TabStop = true;
            this.rbRowWise.Text = "Row";
            this.rbRowWise.UseVisualStyleBackColor = true;
            // 
            // cbDimension
            // 
            this.cbDimension.AutoSize = true;
            this.cbDimension.Location = new System.Drawing.Point(173, 18);
            this.cbDimension.Name = "cbDimension";
            this.cbDimension.Size = new System.Drawing.Size(75, 17);
            this.cbDimension.TabIndex = 2;
            this.cbDimension.Text = "Dimension";
            this.cbDimension.UseVisualStyleBackColor = true;
            // 
            // rbColumnWise
            // 
            this.rbColumnWise.AutoSize = true;
            this.rbColumnWise.Location = new System.Drawing.Point(54, 20);
            this.rbColumnWise.Name = "rbColumnWise";
            this.rbColumnWise.Size = new System.Drawing.Size(60, 17);
            this.rbColumnWise.TabIndex = 1;
            this.rbColumnWise.TabStop = true;
            this.rbColumnWise.Text = "Column";
            this.rbColumnWise.UseVisualStyleBackColor = true;
            // 
            // rbCellWise
            // 
            this.rbCellWise.AutoSize = true;
            this.rbCellWise.Location = new System.Drawing.Point(6, 20);
            this.rbCellWise.Name = "rbCellWise";
            this.rbCellWise.Size = new System.Drawing.Size(42, 17);
            this.rbCellWise.TabIndex = 0;
            this.rbCellWise.TabStop = true;
            this.rbCellWise.Text = "Cell";
            this.rbCellWise.UseVisualStyleBackColor = true;
            // 
            // panelUc
            // 
            this.panelUc.BackColor = System.Drawing.SystemColors.Control;
            this.panelUc.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelUc.Location = new System.Drawing.Point(0, 0);
            this.panelUc.MinimumSize = new System.Drawing.Size(488, 649);
            this.panelUc.Name = "panelUc";
            this.panelUc.Size = new System.Drawing.Size(488, 664);
            this.panelUc.TabIndex = 2;
            // 
            // TaxonomyViewerForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(488, 723);
            this.Controls.Add(this.panelUc);
            this.Controls.Add(this.panel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "TaxonomyViewerForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Taxonomy Viewer";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.TaxonomyViewerForm_FormClosing);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.gbApplyTag.ResumeLayout(false);
            this.gbApplyTag.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.CheckBox chkTopMost;
        private System.Windows.Forms.Panel panel1;
        public System.Windows.Forms.Panel panelUc;
        private System.Windows.Forms.GroupBox gbApplyTag;
        private System.Windows.Forms.Button btnSetTag;
        private System.Windows.Forms.RadioButton rbRowWise;
        private System.Windows.Forms.CheckBox cbDimension;
        private System.Windows.Forms.RadioButton rbColumnWise;
        private System.Windows.Forms.RadioButton rbCellWise;
        private System.Windows.Forms.Button btnNext;
    }
}
