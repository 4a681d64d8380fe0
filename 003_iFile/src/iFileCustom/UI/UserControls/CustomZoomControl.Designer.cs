namespace iFile.iFileCustom.UI.UserControls
{
    #region Using Directives

    using System.ComponentModel;
    using System.Windows.Forms;
    using Utility;

    #endregion

    public partial class CustomZoomControl
    {
        #region Fields

        private IContainer components = null;
        private PictureBox pbZoomOut;
        private PictureBox pbZoomIn;
        private Label lblZoom;

        #endregion

        #region Constructors

        /// <summary>
        /// Custom Zoom Control
        /// </summary>
        public CustomZoomControl()
        {
            this.InitializeComponent();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">True if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            CommonUtil.DetachEvents(this);
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify the
        /// contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(CustomZoomControl));
            this.lblZoom = new Label();
            this.pbZoomIn = new PictureBox();
            this.pbZoomOut = new PictureBox();

            ((ISupportInitialize)(this.pbZoomIn)).BeginInit();
            ((ISupportInitialize)(this.pbZoomOut)).BeginInit();

            this.SuspendLayout();

            // lblZoom.
            this.lblZoom.AutoSize = true;
            this.lblZoom.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblZoom.ForeColor = System.Drawing.Color.Transparent;
            this.lblZoom.Image = ((System.Drawing.Image)(resources.GetObject("lblZoom.Image")));
            this.lblZoom.Location = new System.Drawing.Point(31, 1);
            this.lblZoom.MinimumSize = new System.Drawing.Size(50, 22);
            this.lblZoom.Name = "lblZoom";
            this.lblZoom.Size = new System.Drawing.Size(50, 22);
            this.lblZoom.TabIndex = 10;

            // pbZoomIn
            this.pbZoomIn.Anchor = ((AnchorStyles)((AnchorStyles.Right)));
            this.pbZoomIn.Image = global::iFile.Properties.Resources.zoom_in;
            this.pbZoomIn.Location = new System.Drawing.Point(82, 1);
            this.pbZoomIn.Name = "pbZoomIn";
            this.pbZoomIn.Size = new System.Drawing.Size(22, 22);
            this.pbZoomIn.SizeMode = PictureBoxSizeMode.CenterImage;
            this.pbZoomIn.TabIndex = 9;
            this.pbZoomIn.TabStop = false;
            this.pbZoomIn.Click += new System.EventHandler(this.pbZoomIn_Click);
            // 
            // pbZoomOut
            // 
            this.pbZoomOut.Anchor = ((AnchorStyles)((AnchorStyles.Left)));
            this.pbZoomOut.Image = global::iFile.Properties.Resources.zoom_out;
            this.pbZoomOut.Location = new System.Drawing.Point(9, 1);
            this.pbZoomOut.Name = "pbZoomOut";
            this.pbZoomOut.Size = new System.Drawing.Size(22, 22);
            this.pbZoomOut.SizeMode = PictureBoxSizeMode.CenterImage;
            this.pbZoomOut.TabIndex = 7;
            this.pbZoomOut.TabStop = false;
            this.pbZoomOut.Click += new System.EventHandler(this.pbZoomOut_Click);
            // 
            // CustomZoomControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.lblZoom);
            this.Controls.Add(this.pbZoomIn);
            this.Controls.Add(this.pbZoomOut);
            this.MinimumSize = new System.Drawing.Size(110, 23);
            this.Name = "CustomZoomControl";
            this.RightToLeft = RightToLeft.Yes;
            this.Size = new System.Drawing.Size(110, 23);

            ((ISupportInitialize)(this.pbZoomIn)).EndInit();
            ((ISupportInitialize)(this.pbZoomOut)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
