/*
 * Shows the legend image scaled to fill a borderless form. A click on it, the pointer leaving it,
 * or the form losing activation closes it.
 */
using System;
using System.Windows.Forms;

namespace iFile.iFileCore.UI.Forms
{
    /// <summary>
    /// The legend of the sheet colours and icons, opened from the sheet's Legend button at the
    /// cursor. It closes as soon as the cursor leaves it or it loses focus.
    /// </summary>
    public class FrmLegend : iFile.iFileCustom.UI.Forms.BaseForm
    {
        private PictureBox pbLegend;

        public FrmLegend()
        {
            InitializeComponent();
        }

        /// <summary>
        /// One handler serves the picture's Click and MouseLeave and the form's Deactivate.
        /// </summary>
        private void FrmLegend_Close(object sender, EventArgs e)
        {
            Close();
        }

        private void InitializeComponent()
        {
            this.pbLegend = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pbLegend)).BeginInit();
            this.SuspendLayout();
            // 
            // pbLegend
            // 
            this.pbLegend.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pbLegend.Image = global::iFile.Properties.Resources.LegendContent;
            this.pbLegend.Name = "pbLegend";
            this.pbLegend.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pbLegend.TabStop = false;
            this.pbLegend.MouseLeave += new System.EventHandler(this.FrmLegend_Close);
            this.pbLegend.Click += new System.EventHandler(this.FrmLegend_Close);
            // 
            // FrmLegend
            // 
            this.ClientSize = new System.Drawing.Size(320, 260);
            this.Controls.Add(this.pbLegend);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FrmLegend";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Legend";
            this.Deactivate += new System.EventHandler(this.FrmLegend_Close);
            ((System.ComponentModel.ISupportInitialize)(this.pbLegend)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
