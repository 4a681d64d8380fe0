namespace iFile.iFileCustom.UI.UserControls
{
    partial class ZoomControl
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
            iFileCustom.Utility.CommonUtil.DetachEvents(this);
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
            this.TrackBarZoom = new System.Windows.Forms.TrackBar();
            this.lblStatus = new System.Windows.Forms.Label();
            this.pbZoomIn = new System.Windows.Forms.PictureBox();
            this.pbZoomOut = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.TrackBarZoom)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbZoomIn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbZoomOut)).BeginInit();
            this.SuspendLayout();
            // 
            // TrackBarZoom
            // 
            this.TrackBarZoom.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.TrackBarZoom.AutoSize = false;
            this.TrackBarZoom.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.TrackBarZoom.LargeChange = 0;
            this.TrackBarZoom.Location = new System.Drawing.Point(47, 1);
            this.TrackBarZoom.Maximum = 1000;
            this.TrackBarZoom.Minimum = 10;
            this.TrackBarZoom.Name = "TrackBarZoom";
            this.TrackBarZoom.Size = new System.Drawing.Size(85, 21);
            this.TrackBarZoom.TabIndex = 7;
            this.TrackBarZoom.TickStyle = System.Windows.Forms.TickStyle.None;
            this.TrackBarZoom.Value = 10;
            // 
            // lblStatus
            // 
            this.lblStatus.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblStatus.AutoSize = true;
            this.lblStatus.Location = new System.Drawing.Point(3, 4);
            this.lblStatus.Margin = new System.Windows.Forms.Padding(0);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.lblStatus.Size = new System.Drawing.Size(33, 13);
            this.lblStatus.TabIndex = 9;
            this.lblStatus.Text = "100%";
            this.lblStatus.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // pbZoomIn
            // 
            this.pbZoomIn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pbZoomIn.Image = global::iFile.Properties.Resources.Zoom_in_20;
            this.pbZoomIn.Location = new System.Drawing.Point(129, 2);
            this.pbZoomIn.Name = "pbZoomIn";
            this.pbZoomIn.Size = new System.Drawing.Size(16, 16);
            this.pbZoomIn.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pbZoomIn.TabIndex = 8;
            this.pbZoomIn.TabStop = false;
            this.pbZoomIn.DoubleClick += new System.EventHandler(this.pbZoomIn_Click);
            this.pbZoomIn.MouseLeave += new System.EventHandler(this.pbZoomOut_MouseLeave);
            this.pbZoomIn.Click += new System.EventHandler(this.pbZoomIn_Click);
            this.pbZoomIn.MouseEnter += new System.EventHandler(this.pbZoomOut_MouseEnter);
            // 
            // pbZoomOut
            // 
            this.pbZoomOut.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.pbZoomOut.Image = global::iFile.Properties.Resources.Zoom_out_20;
            this.pbZoomOut.Location = new System.Drawing.Point(35, 2);
            this.pbZoomOut.Name = "pbZoomOut";
            this.pbZoomOut.Size = new System.Drawing.Size(16, 16);
            this.pbZoomOut.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pbZoomOut.TabIndex = 6;
            this.pbZoomOut.TabStop = false;
            this.pbZoomOut.DoubleClick += new System.EventHandler(this.pbZoomOut_Click);
            this.pbZoomOut.MouseLeave += new System.EventHandler(this.pbZoomOut_MouseLeave);
            this.pbZoomOut.Click += new System.EventHandler(this.pbZoomOut_Click);
            this.pbZoomOut.MouseEnter += new System.EventHandler(this.pbZoomOut_MouseEnter);
            // 
            // ZoomControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.Controls.Add(this.pbZoomIn);
            this.Controls.Add(this.pbZoomOut);
            this.Controls.Add(this.TrackBarZoom);
            this.Controls.Add(this.lblStatus);
            this.MinimumSize = new System.Drawing.Size(149, 21);
            this.Name = "ZoomControl";
            this.Size = new System.Drawing.Size(149, 21);
            ((System.ComponentModel.ISupportInitialize)(this.TrackBarZoom)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbZoomIn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbZoomOut)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        private System.Windows.Forms.PictureBox pbZoomIn;
        private System.Windows.Forms.PictureBox pbZoomOut;
        private System.Windows.Forms.TrackBar TrackBarZoom;
        private System.Windows.Forms.Label lblStatus;
    }
}
