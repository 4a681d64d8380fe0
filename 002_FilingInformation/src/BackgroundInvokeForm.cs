/*
 * Supplies one shared, borderless 5 by 5 form with no taskbar entry, which BackgroundForm uses as
 * the target of its Invoke calls.
 */
using System.Drawing;
using System.Windows.Forms;

namespace FilingInformation
{
    public class BackgroundInvokeForm : BaseForm
    {
        static BackgroundInvokeForm _obj = null;
        /// <summary>
        /// Created on the first call and reused afterwards.
        /// </summary>
        public static BackgroundInvokeForm GetInstance()
        {
            if (_obj == null)
                _obj = new BackgroundInvokeForm();
            return _obj;
        }

        BackgroundInvokeForm()
        {
            InitializeComponent();
            IntializeValuesCommon();
        }

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BackgroundInvokeForm));
            this.SuspendLayout();
            // BackgroundInvokeForm
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(5, 5);
            this.ControlBox = false;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "BackgroundInvokeForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "BackgroundInvokeForm";
            this.ResumeLayout(false);
        }
    }
}
