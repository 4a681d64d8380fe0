using iFile.iFileCustom.Utility;

namespace iFile.iFileCustom.UI.UserControls
{
    partial class StandardToolBox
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
            CommonUtil.DetachEvents(this);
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
            this.TableLayoutPanelCont = new System.Windows.Forms.TableLayoutPanel();
            this.PanelContainer = new System.Windows.Forms.Panel();
            this.hidden = new System.Windows.Forms.Button();
            this.TableLayoutPanelButtons = new System.Windows.Forms.TableLayoutPanel();
            this.btnSrcDoc = new System.Windows.Forms.Button();
            this.btnValidate = new System.Windows.Forms.Button();
            this.btnToolBox = new System.Windows.Forms.Button();
            this.timerInterval = new System.Windows.Forms.Timer(this.components);
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.TableLayoutPanelCont.SuspendLayout();
            this.PanelContainer.SuspendLayout();
            this.TableLayoutPanelButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // TableLayoutPanelCont
            // 
            this.TableLayoutPanelCont.AutoScroll = true;
            this.TableLayoutPanelCont.ColumnCount = 1;
            this.TableLayoutPanelCont.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.TableLayoutPanelCont.Controls.Add(this.PanelContainer, 0, 0);
            this.TableLayoutPanelCont.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TableLayoutPanelCont.Location = new System.Drawing.Point(0, 0);
            this.TableLayoutPanelCont.Name = "TableLayoutPanelCont";
            this.TableLayoutPanelCont.RowCount = 1;
            this.TableLayoutPanelCont.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.TableLayoutPanelCont.Size = new System.Drawing.Size(320, 408);
            this.TableLayoutPanelCont.TabIndex = 2;
            // 
            // PanelContainer
            // 
            this.PanelContainer.AutoScroll = true;
            this.PanelContainer.BackColor = System.Drawing.Color.Transparent;
            this.PanelContainer.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.PanelContainer.Controls.Add(this.hidden);
            this.PanelContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PanelContainer.Location = new System.Drawing.Point(3, 3);
            this.PanelContainer.Name = "PanelContainer";
            this.PanelContainer.Size = new System.Drawing.Size(314, 402);
            this.PanelContainer.TabIndex = 1;
            // 
            // hidden
            // 
            this.hidden.Location = new System.Drawing.Point(147, 476);
            this.hidden.Name = "hidden";
            this.hidden.Size = new System.Drawing.Size(75, 23);
            this.hidden.TabIndex = 0;
            this.hidden.Text = "btn1";
            this.hidden.UseVisualStyleBackColor = true;
            this.hidden.Visible = false;
            // 
            // TableLayoutPanelButtons
            // 
            this.TableLayoutPanelButtons.ColumnCount = 5;
            this.TableLayoutPanelButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.TableLayoutPanelButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.TableLayoutPanelButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.TableLayoutPanelButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.TableLayoutPanelButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.TableLayoutPanelButtons.Controls.Add(this.btnSrcDoc, 2, 0);
            this.TableLayoutPanelButtons.Controls.Add(this.btnValidate, 3, 0);
            this.TableLayoutPanelButtons.Controls.Add(this.btnToolBox, 1, 0);
            this.TableLayoutPanelButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.TableLayoutPanelButtons.Location = new System.Drawing.Point(0, 408);
            this.TableLayoutPanelButtons.Name = "TableLayoutPanelButtons";
            this.TableLayoutPanelButtons.RowCount = 1;
            this.TableLayoutPanelButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.TableLayoutPanelButtons.Size = new System.Drawing.Size(320, 42);
            this.TableLayoutPanelButtons.TabIndex = 3;
            // 
            // btnSrcDoc
            // 
            this.btnSrcDoc.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(161)))), ((int)(((byte)(47)))));
            this.btnSrcDoc.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnSrcDoc.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSrcDoc.ForeColor = System.Drawing.Color.White;
            this.btnSrcDoc.Location = new System.Drawing.Point(113, 3);
            this.btnSrcDoc.Name = "btnSrcDoc";
            this.btnSrcDoc.Size = new System.Drawing.Size(99, 36);
            this.btnSrcDoc.TabIndex = 0;
            this.btnSrcDoc.TabStop = false;
            this.btnSrcDoc.Tag = "ButtonSourceDocument";
            this.btnSrcDoc.Text = "Source Document";
            this.toolTip1.SetToolTip(this.btnSrcDoc, "Open Source Document for Auto-Tagging");
            this.btnSrcDoc.UseCompatibleTextRendering = true;
            this.btnSrcDoc.UseVisualStyleBackColor = false;
            this.btnSrcDoc.Click += new System.EventHandler(this.ToolButton_Click);
            // 
            // btnValidate
            // 
            this.btnValidate.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(161)))), ((int)(((byte)(47)))));
            this.btnValidate.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnValidate.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnValidate.ForeColor = System.Drawing.Color.White;
            this.btnValidate.Location = new System.Drawing.Point(218, 3);
            this.btnValidate.Name = "btnValidate";
            this.btnValidate.Size = new System.Drawing.Size(99, 36);
            this.btnValidate.TabIndex = 0;
            this.btnValidate.TabStop = false;
            this.btnValidate.Tag = "ButtonValidate";
            this.btnValidate.Text = "Generate XBRL";
            this.toolTip1.SetToolTip(this.btnValidate, "To save excel statements in XBRL format");
            this.btnValidate.UseVisualStyleBackColor = false;
            this.btnValidate.Click += new System.EventHandler(this.ToolButton_Click);
            // 
            // btnToolBox
            // 
            this.btnToolBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(161)))), ((int)(((byte)(47)))));
            this.btnToolBox.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnToolBox.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnToolBox.ForeColor = System.Drawing.Color.White;
            this.btnToolBox.Location = new System.Drawing.Point(8, 3);
            this.btnToolBox.Name = "btnToolBox";
            this.btnToolBox.Size = new System.Drawing.Size(99, 36);
            this.btnToolBox.TabIndex = 0;
            this.btnToolBox.TabStop = false;
            this.btnToolBox.Tag = "ButtonToolBox";
            this.btnToolBox.Text = "Tool Box";
            this.toolTip1.SetToolTip(this.btnToolBox, "Open Tool Box Panel");
            this.btnToolBox.UseVisualStyleBackColor = false;
            this.btnToolBox.Click += new System.EventHandler(this.ToolButton_Click);
            // 
            // toolTip1
            // 
            this.toolTip1.IsBalloon = true;
            // 
            // StandardToolBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.AutoScrollMinSize = new System.Drawing.Size(300, 0);
            this.BackColor = System.Drawing.Color.Transparent;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.Controls.Add(this.TableLayoutPanelCont);
            this.Controls.Add(this.TableLayoutPanelButtons);
            this.Name = "StandardToolBox";
            this.Size = new System.Drawing.Size(320, 450);
            this.TableLayoutPanelCont.ResumeLayout(false);
            this.PanelContainer.ResumeLayout(false);
            this.TableLayoutPanelButtons.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        public System.Windows.Forms.Panel PanelContainer;
        private System.Windows.Forms.TableLayoutPanel TableLayoutPanelCont;
        public System.Windows.Forms.TableLayoutPanel TableLayoutPanelButtons;
        public System.Windows.Forms.Timer timerInterval;
        private System.Windows.Forms.Button hidden;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Button btnToolBox;
        private System.Windows.Forms.Button btnSrcDoc;
        private System.Windows.Forms.Button btnValidate;
    }
}
