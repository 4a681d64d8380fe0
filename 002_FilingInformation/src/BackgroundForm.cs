/*
 * Shows a modal wait dialog while a delegate runs, and closes the dialog when the delegate
 * finishes. A BackgroundWorker starts the work, but DoWork passes BgFunction to
 * BackgroundInvokeForm.Invoke, so the delegate runs on the thread that owns that invisible form,
 * not on the worker thread. When the worker completes, it closes the dialog through the same form.
 * The static helpers find the open dialog by name in Application.OpenForms, so code inside
 * BgFunction can relabel or close it.
 */
using System;
using System.Windows.Forms;

namespace FilingInformation
{
    public class BackgroundForm : BaseForm
    {
        /// <summary>
        /// The work to run, started through DoWork.
        /// </summary>
        public VoidDelegate BgFunction;
        /// <summary>
        /// The label text is translated first. The form is then sized to the label width plus 24,
        /// and the bar to the label width.
        /// </summary>
        public BackgroundForm(VoidDelegate _bgFn, string loadingMsg)
        {
            InitializeComponent();
            IntializeValuesCommon();
            BgFunction = _bgFn;

            label1.Text = LngLbl.Get(loadingMsg, LauncherScreen.ToolLanguage);
            this.Width = label1.Width + 24;
            progressBar1.Width = label1.Width;
        }

        /// <summary>
        /// The invoke form is shown before the worker starts so that it can receive Invoke calls.
        /// ShowDialog then blocks this caller until the completed handler closes the dialog.
        /// </summary>
        public void RunBackgroundForm()
        {
            BackgroundInvokeForm.GetInstance().Show();// This window will used to perfrom define tasks on main UI thread using invoke e.g. hiding etc
            System.ComponentModel.BackgroundWorker bgw = new System.ComponentModel.BackgroundWorker();
            bgw.DoWork += new System.ComponentModel.DoWorkEventHandler(bgw_DoWork);
            bgw.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(bgw_RunWorkerCompleted);
            bgw.RunWorkerAsync();
            this.Activate();
            this.ShowDialog();
        }

        void bgw_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            var bgf = GetBackgroundFormInstance();
            if (bgf != null)
            {
                BackgroundInvokeForm.GetInstance().Show();// It must be shown visible and have some dimension else MUI) Thread gets deadlocked
                BackgroundInvokeForm.GetInstance().Invoke(new Action(() =>
                {
                    bgf.Close();
                }));
                BackgroundInvokeForm.GetInstance().Hide();
            }
        }

        /// <summary>
        /// Invoke blocks the worker until BgFunction returns. An exception from BgFunction comes
        /// back through Invoke and is shown in a message box.
        /// </summary>
        void bgw_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            try
            {
                // Most important line of code
                BackgroundInvokeForm.GetInstance().Invoke(this.BgFunction);

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }

        /// <summary>
        /// Looks the dialog up by the Name "BackgroundForm" set in InitializeComponent. It returns
        /// null when no such form is open or when that form is not a BackgroundForm.
        /// </summary>
        static BackgroundForm GetBackgroundFormInstance()
        {
            var frm = Application.OpenForms["BackgroundForm"];
            if (frm == null)
                return null;
            return frm as BackgroundForm;
        }

        /// <summary>
        /// Translates p, resizes the dialog to fit it, re-centres the dialog and brings it forward,
        /// all on the invoke form's thread. DoEvents then lets pending messages, such as the
        /// repaint, run.
        /// </summary>
        public static void SetLabel(string p)
        {
            var bgf = GetBackgroundFormInstance();
            if (bgf != null)
            {
                BackgroundInvokeForm.GetInstance().Show();// This window is used to perfrom define tasks on main UI thread using invoke e.g. hiding etc
                BackgroundInvokeForm.GetInstance().Invoke(new Action(() =>
                {
                    bgf.label1.Text = LngLbl.Get(p, LauncherScreen.ToolLanguage);
                    bgf.Width = bgf.label1.Width + 24;
                    bgf.progressBar1.Width = bgf.label1.Width;
                    bgf.CenterToScreen();
                    bgf.Activate();
                }));
            }
            Application.DoEvents();
        }

        /// <summary>
        /// Does the same as the worker's completed handler, so work can close the dialog early. The
        /// invoke form is hidden again afterwards.
        /// </summary>
        public static void CloseBackgroundForm()
        {
            var bgf = GetBackgroundFormInstance();
            if (bgf != null)
            {
                BackgroundInvokeForm.GetInstance().Show();// It must be shown visible and have some dimension else MUI) Thread gets deadlocked
                BackgroundInvokeForm.GetInstance().Invoke(new Action(() =>
                {
                    bgf.Close();
                }));
                BackgroundInvokeForm.GetInstance().Hide();
            }
        }

        /// <summary>
        /// Hides only the invoke form, and only while a dialog is open; the dialog itself stays.
        /// </summary>
        public static void HideBackFrom()
        {
            var bgf = GetBackgroundFormInstance();
            if (bgf != null)
            {
                BackgroundInvokeForm.GetInstance().Hide();
            }
        }

        public delegate void VoidDelegate();

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Label label1;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BackgroundForm));
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // progressBar1
            this.progressBar1.Location = new System.Drawing.Point(12, 65);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(268, 28);
            this.progressBar1.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.progressBar1.TabIndex = 0;
            this.progressBar1.Visible = false;
            // label1
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(12, 25);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(45, 16);
            this.label1.TabIndex = 1;
            this.label1.Text = "label1";
            // BackgroundForm
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(335, 104);
            this.ControlBox = false;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.progressBar1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "BackgroundForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Please wait, work in progress...";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
