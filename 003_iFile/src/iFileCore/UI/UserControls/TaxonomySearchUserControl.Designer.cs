using TaxonomyLoader;
using iFile.iFileCore.Classes;

namespace iFile.iFileCore.UI.UserControls
{
    partial class TaxonomySearchUserControl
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
            this.components = new System.ComponentModel.Container();
            this.panel11 = new System.Windows.Forms.Panel();
            this.btnNewSearch = new System.Windows.Forms.Button();
            this.txtNewSearch = new System.Windows.Forms.TextBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.txtNameOfTemplate = new System.Windows.Forms.TextBox();
            this.lblNameOfTemplate = new System.Windows.Forms.Label();
            this.cmbxNewPrsLink = new System.Windows.Forms.ComboBox();
            this.panel4 = new System.Windows.Forms.Panel();
            this.trvwResult = new System.Windows.Forms.TreeView();
            this.panel6 = new System.Windows.Forms.Panel();
            this.lblRelatedChildElements = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.trvwPres = new System.Windows.Forms.TreeView();
            this.panel5 = new System.Windows.Forms.Panel();
            this.lblElementsWithinTemplate = new System.Windows.Forms.Label();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.pnlLegend = new System.Windows.Forms.Panel();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.panel11.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel6.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel5.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.pnlLegend.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel11
            // 
            this.panel11.Controls.Add(this.btnNewSearch);
            this.panel11.Controls.Add(this.txtNewSearch);
            this.panel11.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel11.Location = new System.Drawing.Point(0, 0);
            this.panel11.Name = "panel11";
            this.panel11.Size = new System.Drawing.Size(384, 27);
            this.panel11.TabIndex = 24;
            this.panel11.Visible = false;
            // 
            // btnNewSearch
            // 
            this.btnNewSearch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnNewSearch.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnNewSearch.Location = new System.Drawing.Point(325, 2);
            this.btnNewSearch.Margin = new System.Windows.Forms.Padding(1);
            this.btnNewSearch.Name = "btnNewSearch";
            this.btnNewSearch.Size = new System.Drawing.Size(55, 26);
            this.btnNewSearch.TabIndex = 21;
            this.btnNewSearch.Text = "Search";
            this.btnNewSearch.UseVisualStyleBackColor = true;
            this.btnNewSearch.Click += new System.EventHandler(this.btnNewSearch_Click);
            // 
            // txtNewSearch
            // 
            this.txtNewSearch.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtNewSearch.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtNewSearch.Location = new System.Drawing.Point(3, 4);
            this.txtNewSearch.Margin = new System.Windows.Forms.Padding(1);
            this.txtNewSearch.Name = "txtNewSearch";
            this.txtNewSearch.Size = new System.Drawing.Size(317, 21);
            this.txtNewSearch.TabIndex = 20;
            this.txtNewSearch.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtNewSearch_KeyDown);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.txtNameOfTemplate);
            this.panel1.Controls.Add(this.lblNameOfTemplate);
            this.panel1.Controls.Add(this.cmbxNewPrsLink);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 51);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(384, 30);
            this.panel1.TabIndex = 25;
            // 
            // txtNameOfTemplate
            // 
            this.txtNameOfTemplate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtNameOfTemplate.BackColor = System.Drawing.Color.White;
            this.txtNameOfTemplate.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtNameOfTemplate.Location = new System.Drawing.Point(97, 5);
            this.txtNameOfTemplate.Name = "txtNameOfTemplate";
            this.txtNameOfTemplate.ReadOnly = true;
            this.txtNameOfTemplate.Size = new System.Drawing.Size(280, 21);
            this.txtNameOfTemplate.TabIndex = 21;
            // 
            // lblNameOfTemplate
            // 
            this.lblNameOfTemplate.AutoSize = true;
            this.lblNameOfTemplate.Location = new System.Drawing.Point(2, 8);
            this.lblNameOfTemplate.Name = "lblNameOfTemplate";
            this.lblNameOfTemplate.Size = new System.Drawing.Size(90, 13);
            this.lblNameOfTemplate.TabIndex = 0;
            this.lblNameOfTemplate.Text = "Name of template";
            // 
            // cmbxNewPrsLink
            // 
            this.cmbxNewPrsLink.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbxNewPrsLink.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbxNewPrsLink.Enabled = false;
            this.cmbxNewPrsLink.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmbxNewPrsLink.FormattingEnabled = true;
            this.cmbxNewPrsLink.Location = new System.Drawing.Point(3, 6);
            this.cmbxNewPrsLink.Name = "cmbxNewPrsLink";
            this.cmbxNewPrsLink.Size = new System.Drawing.Size(378, 23);
            this.cmbxNewPrsLink.TabIndex = 22;
            this.cmbxNewPrsLink.Visible = false;
            this.cmbxNewPrsLink.SelectedIndexChanged += new System.EventHandler(this.cmbxPrsLink_SelectedIndexChanged);
            // 
            // panel4
            // 
            this.panel4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel4.Controls.Add(this.trvwResult);
            this.panel4.Controls.Add(this.panel6);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel4.Location = new System.Drawing.Point(0, 0);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(384, 112);
            this.panel4.TabIndex = 1;
            // 
            // trvwResult
            // 
            this.trvwResult.CheckBoxes = true;
            this.trvwResult.Dock = System.Windows.Forms.DockStyle.Fill;
            this.trvwResult.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.trvwResult.HideSelection = false;
            this.trvwResult.Location = new System.Drawing.Point(0, 25);
            this.trvwResult.Name = "trvwResult";
            this.trvwResult.Size = new System.Drawing.Size(382, 85);
            this.trvwResult.TabIndex = 3;
            // 
            // panel6
            // 
            this.panel6.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel6.Controls.Add(this.lblRelatedChildElements);
            this.panel6.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel6.Location = new System.Drawing.Point(0, 0);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(382, 25);
            this.panel6.TabIndex = 1;
            // 
            // lblRelatedChildElements
            // 
            this.lblRelatedChildElements.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lblRelatedChildElements.AutoSize = true;
            this.lblRelatedChildElements.Font = new System.Drawing.Font("Calibri", 12F, System.Drawing.FontStyle.Bold);
            this.lblRelatedChildElements.Location = new System.Drawing.Point(108, 2);
            this.lblRelatedChildElements.Name = "lblRelatedChildElements";
            this.lblRelatedChildElements.Size = new System.Drawing.Size(164, 19);
            this.lblRelatedChildElements.TabIndex = 0;
            this.lblRelatedChildElements.Text = "Related child elements";
            // 
            // panel3
            // 
            this.panel3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel3.Controls.Add(this.trvwPres);
            this.panel3.Controls.Add(this.panel5);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(384, 298);
            this.panel3.TabIndex = 0;
            // 
            // trvwPres
            // 
            this.trvwPres.Dock = System.Windows.Forms.DockStyle.Fill;
            this.trvwPres.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.trvwPres.HideSelection = false;
            this.trvwPres.Location = new System.Drawing.Point(0, 25);
            this.trvwPres.Name = "trvwPres";
            this.trvwPres.Size = new System.Drawing.Size(382, 271);
            this.trvwPres.TabIndex = 2;
            this.trvwPres.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.NodeMouseDoubleClick);
            this.trvwPres.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this.BeforeExpand);
            this.trvwPres.BeforeCollapse += new System.Windows.Forms.TreeViewCancelEventHandler(this.BeforeCollapse);
            this.trvwPres.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.trvwPres_AfterSelect);
            // 
            // panel5
            // 
            this.panel5.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel5.Controls.Add(this.lblElementsWithinTemplate);
            this.panel5.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel5.Location = new System.Drawing.Point(0, 0);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(382, 25);
            this.panel5.TabIndex = 0;
            // 
            // lblElementsWithinTemplate
            // 
            this.lblElementsWithinTemplate.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lblElementsWithinTemplate.AutoSize = true;
            this.lblElementsWithinTemplate.Font = new System.Drawing.Font("Calibri", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblElementsWithinTemplate.Location = new System.Drawing.Point(98, 2);
            this.lblElementsWithinTemplate.Name = "lblElementsWithinTemplate";
            this.lblElementsWithinTemplate.Size = new System.Drawing.Size(185, 19);
            this.lblElementsWithinTemplate.TabIndex = 0;
            this.lblElementsWithinTemplate.Text = "Elements within template";
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 81);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.panel3);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.panel4);
            this.splitContainer1.Size = new System.Drawing.Size(384, 414);
            this.splitContainer1.SplitterDistance = 298;
            this.splitContainer1.TabIndex = 3;
            // 
            // textBox1
            // 
            this.textBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBox1.BackColor = System.Drawing.Color.White;
            this.textBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBox1.Location = new System.Drawing.Point(97, 5);
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.Size = new System.Drawing.Size(280, 21);
            this.textBox1.TabIndex = 21;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(2, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(90, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Name of template";
            // 
            // comboBox1
            // 
            this.comboBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox1.Enabled = false;
            this.comboBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Location = new System.Drawing.Point(3, 6);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(378, 23);
            this.comboBox1.TabIndex = 22;
            this.comboBox1.Visible = false;
            // 
            // pnlLegend
            // 
            this.pnlLegend.Controls.Add(this.label3);
            this.pnlLegend.Controls.Add(this.label2);
            this.pnlLegend.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlLegend.Location = new System.Drawing.Point(0, 27);
            this.pnlLegend.Name = "pnlLegend";
            this.pnlLegend.Size = new System.Drawing.Size(384, 24);
            this.pnlLegend.TabIndex = 26;
            this.pnlLegend.Visible = false;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(62, 5);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(250, 13);
            this.label3.TabIndex = 1;
            this.label3.Text = "Possible element(s) to be mapped to within template";
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(232)))), ((int)(((byte)(197)))), ((int)(((byte)(79)))));
            this.label2.Location = new System.Drawing.Point(8, 3);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(51, 18);
            this.label2.TabIndex = 0;
            // 
            // TaxonomySearchUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.pnlLegend);
            this.Controls.Add(this.panel11);
            this.MinimumSize = new System.Drawing.Size(280, 365);
            this.Name = "TaxonomySearchUserControl";
            this.Size = new System.Drawing.Size(384, 495);
            this.panel11.ResumeLayout(false);
            this.panel11.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel4.ResumeLayout(false);
            this.panel6.ResumeLayout(false);
            this.panel6.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.pnlLegend.ResumeLayout(false);
            this.pnlLegend.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel11;
        private System.Windows.Forms.Button btnNewSearch;
        private System.Windows.Forms.TextBox txtNewSearch;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label lblNameOfTemplate;
        private System.Windows.Forms.TextBox txtNameOfTemplate;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.Label lblElementsWithinTemplate;
        private System.Windows.Forms.Panel panel6;
        private System.Windows.Forms.Label lblRelatedChildElements;
        public System.Windows.Forms.TreeView trvwPres;
        private System.Windows.Forms.SplitContainer splitContainer1;
        public System.Windows.Forms.TreeView trvwResult;
        public System.Windows.Forms.ComboBox cmbxNewPrsLink;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Label label1;
        public System.Windows.Forms.ComboBox comboBox1;
        private System.Windows.Forms.Panel pnlLegend;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ToolTip toolTip1;

    }
}
