namespace iFile.Package
{
    partial class StandardToolBox
    {
        private System.Windows.Forms.TableLayoutPanel TableLayoutPanelButtons;
        private System.Windows.Forms.Button ButtonToolBox;
        private System.Windows.Forms.Button ButtonHelp;
        public System.Windows.Forms.Timer timerInterval;
        public System.Windows.Forms.Panel PanelContainer;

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
            this.PanelContainer = new System.Windows.Forms.Panel();
            this.TableLayoutPanelButtons = new System.Windows.Forms.TableLayoutPanel();
            this.ButtonHelp = new System.Windows.Forms.Button();
            this.ButtonToolBox = new System.Windows.Forms.Button();
            this.timerInterval = new System.Windows.Forms.Timer(this.components);
            this.TableLayoutPanelButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // PanelContainer
            // 
            this.PanelContainer.AutoScroll = true;
            this.PanelContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PanelContainer.Location = new System.Drawing.Point(0, 0);
            this.PanelContainer.Name = "PanelContainer";
            this.PanelContainer.Size = new System.Drawing.Size(236, 496);
            this.PanelContainer.TabIndex = 1;
            // 
            // TableLayoutPanelButtons
            // 
            this.TableLayoutPanelButtons.ColumnCount = 4;
            this.TableLayoutPanelButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.TableLayoutPanelButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 110F));
            this.TableLayoutPanelButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 110F));
            this.TableLayoutPanelButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.TableLayoutPanelButtons.Controls.Add(this.ButtonHelp, 2, 0);
            this.TableLayoutPanelButtons.Controls.Add(this.ButtonToolBox, 1, 0);
            this.TableLayoutPanelButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.TableLayoutPanelButtons.Location = new System.Drawing.Point(0, 496);
            this.TableLayoutPanelButtons.Name = "TableLayoutPanelButtons";
            this.TableLayoutPanelButtons.RowCount = 1;
            this.TableLayoutPanelButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.TableLayoutPanelButtons.Size = new System.Drawing.Size(236, 40);
            this.TableLayoutPanelButtons.TabIndex = 3;
            // 
            // ButtonHelp
            // 
            this.ButtonHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ButtonHelp.BackColor = System.Drawing.Color.Gray;
            this.ButtonHelp.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.ButtonHelp.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ButtonHelp.ForeColor = System.Drawing.Color.White;
            this.ButtonHelp.Location = new System.Drawing.Point(121, 3);
            this.ButtonHelp.Name = "ButtonHelp";
            this.ButtonHelp.Size = new System.Drawing.Size(104, 34);
            this.ButtonHelp.TabIndex = 3;
            this.ButtonHelp.Tag = "Help";
            this.ButtonHelp.Text = "Help";
            this.ButtonHelp.UseVisualStyleBackColor = false;
            this.ButtonHelp.Click += new System.EventHandler(this.ToolButton_Click);
            // 
            // ButtonToolBox
            // 
            this.ButtonToolBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ButtonToolBox.BackColor = System.Drawing.Color.Gray;
            this.ButtonToolBox.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.ButtonToolBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ButtonToolBox.ForeColor = System.Drawing.Color.White;
            this.ButtonToolBox.Location = new System.Drawing.Point(11, 3);
            this.ButtonToolBox.Name = "ButtonToolBox";
            this.ButtonToolBox.Size = new System.Drawing.Size(104, 34);
            this.ButtonToolBox.TabIndex = 1;
            this.ButtonToolBox.Tag = "XbrlToolBox";
            this.ButtonToolBox.Text = "Tool Box";
            this.ButtonToolBox.UseVisualStyleBackColor = false;
            this.ButtonToolBox.Click += new System.EventHandler(this.ToolButton_Click);
            // 
            // StandardToolBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(229)))), ((int)(((byte)(247)))));
            this.Controls.Add(this.PanelContainer);
            this.Controls.Add(this.TableLayoutPanelButtons);
            this.Name = "StandardToolBox";
            this.Size = new System.Drawing.Size(236, 536);
            this.TableLayoutPanelButtons.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
