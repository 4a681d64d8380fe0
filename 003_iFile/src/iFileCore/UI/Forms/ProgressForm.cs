/*
 * Shows a modal progress dialog while a caller-supplied delegate runs, and rethrows any error from
 * that delegate to the caller once the dialog closes. RunProgressForm starts a BackgroundWorkerF
 * and then blocks in ShowDialog. The worker thread waits for the window handle and marshals the
 * delegate back onto the form's thread with Invoke, so the work itself runs there. Progress
 * reaches the bar through BackgroundWorkerF.ReportProgress, which calls _bgWorker_ProgressChanged
 * directly, and ReportProgress can also start a timer that creeps the bar toward an expected
 * maximum. The isCancel and isUICancel flags decide whether a close request is allowed, cancels
 * the worker, or is refused.
 */
using iFile.iFileCore.Classes;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using System.Configuration;
using Microsoft.Office.Interop.Excel;
using Timer = System.Windows.Forms.Timer;
using Application = System.Windows.Forms.Application;

namespace iFile.iFileCore.UI.Forms
{
    /// <summary>
    /// Each instance is run through RunProgressForm; the constructors only set the labels and
    /// choose which delegate DoWork will call.
    /// </summary>
    public class ProgressForm : iFile.iFileCustom.UI.Forms.BaseForm
    {
        #region Class Members

        #region Private Members

        /// <summary>
        /// Created by RunProgressForm; ReportProgress, t_Tick and FormClosing dereference it, so
        /// RunProgressForm must run first.
        /// </summary>
        public BackgroundWorkerF _bgWorker;
        /// <summary>
        /// Each constructor sets exactly one of these two delegates; DoWork uses the data-taking
        /// one when it is non-null.
        /// </summary>
        private VoidDelegate _bgFunction;
        private FuncDelegate _bgDataFunction;

        private System.Windows.Forms.Label lblValue;
        private System.Windows.Forms.ProgressBar progressBar;
        private System.Windows.Forms.Label lblAction;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.Label lblWaitMessage;

        /// <summary>
        /// Win32 class style CS_NOCLOSE, which disables the window's close button.
        /// </summary>
        private const int CP_NOCLOSE_BUTTON = 0x200;

        /// <summary>
        /// The style is read when the window handle is created, so isCancel must be set before
        /// then. Constructors without isCancelEnable leave isCancel false, and the close button
        /// disabled.
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams CP = base.CreateParams;
                if (!isCancel)
                    CP.ClassStyle = CP.ClassStyle | CP_NOCLOSE_BUTTON;
                return CP;
            }
        }

        /// <summary>
        /// The data to be passed on to the Background function
        /// </summary>
        private object FuncData = null;

        /// <summary>
        /// When true, the close button stays enabled and a user close cancels the worker instead of
        /// being refused.
        /// </summary>
        private bool isCancel = false;
        /// <summary>
        /// A close is treated as a user request while this is true; code that closes the form
        /// itself clears it first so FormClosing lets the close through.
        /// </summary>
        public bool isUICancel = true;
        /// <summary>
        /// Timer that advances the bar one percent per tick; each ReportProgress call that yields a
        /// positive interval replaces it.
        /// </summary>
        private Timer t = null;
        /// <summary>
        /// Captured from the completed worker and rethrown by RunProgressForm after ShowDialog
        /// returns.
        /// </summary>
        private Exception _bgError = null;

        /// <summary>
        /// private: Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #endregion

        #region Protected Members

        #endregion

        #endregion

        #region Class Constructors

        /// <summary>
        /// Data is handed unchanged to bgFunc when DoWork runs it; each label text is looked up
        /// through LngLbl.Get in the tool's current language.
        /// </summary>
        public ProgressForm(FuncDelegate bgFunc, object data, string frmTitle, string title, string waitMessage, string actionName, bool isCancelEnable)
        {
            InitializeComponentForCancel(isCancelEnable);
            _bgDataFunction = bgFunc;
            FuncData = data;
            _bgFunction = null;

            lblTitle.Text = LngLbl.Get(title, CommonData._ToolLanguage);
            // Repaints at once so the title shows before the other labels are filled in.
            Update();

            lblWaitMessage.Text = LngLbl.Get(waitMessage, CommonData._ToolLanguage);
            lblAction.Text = LngLbl.Get(actionName, CommonData._ToolLanguage);
        }

        /// <summary>
        /// Like the cancel-aware data constructor, but isCancel stays false, so the user cannot
        /// close the dialog.
        /// </summary>
        public ProgressForm(FuncDelegate bgFunc, object data, string frmTitle, string title, string waitMessage, string actionName)
        {
            InitializeComponent();
            IntializeValuesCommon();

            this._bgDataFunction = bgFunc;
            this.FuncData = data;
            this._bgFunction = null;

            lblTitle.Text = LngLbl.Get(title, CommonData._ToolLanguage);
            Update();

            lblWaitMessage.Text = LngLbl.Get(waitMessage, CommonData._ToolLanguage);
            lblAction.Text = LngLbl.Get(actionName, CommonData._ToolLanguage);
        }

        public ProgressForm(VoidDelegate bgFunc, string frmTitle, string title, string waitMessage, string actionName)
        {
            InitializeComponent();
            IntializeValuesCommon();

            this._bgFunction = bgFunc;
            this._bgDataFunction = null;

            lblTitle.Text = LngLbl.Get(title, CommonData._ToolLanguage);
            Update();

            lblWaitMessage.Text = LngLbl.Get(waitMessage, CommonData._ToolLanguage);
            lblAction.Text = LngLbl.Get(actionName, CommonData._ToolLanguage);
        }

        public ProgressForm(VoidDelegate bgFunc, string frmTitle, string title, string waitMessage, string actionName, bool isCancelEnable)
        {
            InitializeComponentForCancel(isCancelEnable);
            this._bgFunction = bgFunc;
            this._bgDataFunction = null;

            lblTitle.Text = LngLbl.Get(title, CommonData._ToolLanguage);
            Update();

            lblWaitMessage.Text = LngLbl.Get(waitMessage, CommonData._ToolLanguage);
            lblAction.Text = LngLbl.Get(actionName, CommonData._ToolLanguage);
        }

        /// <summary>
        /// Builds the controls, then records whether user cancelling is allowed, before any handle
        /// exists.
        /// </summary>
        private void InitializeComponentForCancel(bool isCancelEnable)
        {
            InitializeComponent();
            IntializeValuesCommon();
            isCancel = isCancelEnable;

            SuspendLayout();
            ResumeLayout();
        }

        #endregion

        #region Class Properties
        #endregion

        #region Event Handlers

        /// <summary>
        /// Raised through the synchronization context installed by RunProgressForm, so it runs on
        /// the thread pumping ShowDialog.
        /// </summary>
        void _bgWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Cleared first so the Close below passes FormClosing even when isCancel is false.
            isUICancel = false;
            _bgError = e.Error;
            if (t != null)
            {
                t.Stop();
                t.Enabled = false;
            }
            // Closing ends ShowDialog in RunProgressForm, which then rethrows _bgError if it is
            // set.
            Close();
            // Bringing the workbook's Excel window forward is best effort; any failure is ignored.
            try
            {
                BringExcelToFront.Get(CommonData._WORKBOOK.Application);
            }
            catch { }
        }

        /// <summary>
        /// Runs on a worker thread. Invoke needs the window handle, which only exists once
        /// ShowDialog creates it after RunWorkerAsync, so the loop polls every 500 ms until then.
        /// </summary>
        void _bgWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            if (!this.IsHandleCreated)
            {
                while (!this.IsHandleCreated)
                {
                    System.Threading.Thread.Sleep(500);
                }
            }
            // Invoke runs the delegate on the form's thread and blocks here until it returns; an
            // exception from the delegate comes back out of Invoke and reaches RunWorkerCompleted
            // as e.Error.
            if (_bgDataFunction == null)
            {
                Invoke(_bgFunction);
            }
            else
            {
                try
                {
                    Invoke(_bgDataFunction, FuncData);
                }
                catch (Exception ex)
                {
                    // Only this path logs before rethrowing; both paths end in e.Error.
                    iFileCustom.Utility.ApplicationLog.WriteLog(ex);
                    throw ex;
                }
            }
        }
        #endregion

        #region Public Methods

        public void RunProgressForm()
        {
            // Installed on the calling thread before RunWorkerAsync so the worker captures it and
            // raises RunWorkerCompleted back on this thread.
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            _bgWorker = new BackgroundWorkerF(this);
            _bgWorker.DoWork += new DoWorkEventHandler(_bgWorker_DoWork);
            _bgWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(_bgWorker_RunWorkerCompleted);

            // Without this, the base ReportProgress call in BackgroundWorkerF throws.
            _bgWorker.WorkerReportsProgress = true;
            _bgWorker.WorkerSupportsCancellation = true;
            _bgWorker.RunWorkerAsync();

            ShowDialog();
            // Rethrows the delegate's failure to the caller after the dialog is gone.
            if (_bgError != null)
                throw _bgError;
        }

        /// <summary>
        /// Closes the dialog from code: the Close runs on the form's thread with isUICancel
        /// cleared, so FormClosing does not refuse it.
        /// </summary>
        public void CloseProgressForm()
        {
            this.Invoke(new Action(() =>
            {
                isUICancel = false;
                Close();
            }));
        }

        /// <summary>
        /// Moves the bar up one step per tick, toward one below the timer's target. With Tag 60 and
        /// the bar at 58, it reports 59; on the next tick 59 is not below 59, so the timer stops
        /// and unhooks. A target of 100 stops the timer on its first tick.
        /// </summary>
        void t_Tick(object sender, EventArgs e)
        {
            int limit = Convert.ToInt16((sender as Timer).Tag);
            int percent = CompletedProgress();
            if (percent < limit - 1 && limit != 100)
            {
                // An int argument binds to BackgroundWorkerF.ReportProgress(double), because C#
                // prefers applicable methods of the most derived type.
                _bgWorker.ReportProgress(percent + 1);
            }
            else
            {
                this.Invoke(new Action(() =>
                {
                    t.Enabled = false;
                    t.Stop();
                    t.Tick -= new EventHandler(t_Tick);
                }));

            }
        }

        public void ReportProgress(int percentage, int maxPercentage, int appxTime)
        {
            _bgWorker.ReportProgress(percentage);

            // Milliseconds per one-percent step. With percentage 20, maxPercentage 60 and appxTime
            // 8, this gives 8000 / 40 = 200 ms, so t_Tick moves the bar from 20 to 59 in about
            // eight seconds. An equal maxPercentage gives 0 and a lower one gives a negative
            // value, so no timer starts.
            int appxTimer = maxPercentage != percentage ? (appxTime * 1000) / (maxPercentage - percentage) : 0;

            if (appxTimer > 0)
            {
                // Detaching the previous timer's handler stops it from driving the bar before the
                // replacement takes over.
                if (t != null)
                {
                    t.Tick -= new EventHandler(t_Tick);
                }
                t = new Timer();
                t.Interval = appxTimer;
                t.Tag = maxPercentage;
                t.Tick += new EventHandler(t_Tick);
                t.Start();
            }
        }

        /// <summary>
        /// Bundles the three ReportProgress inputs so RegisterTimer can take them as one object.
        /// </summary>
        private class ReportProgressArgs
        {
            public int Percentage { get; set; }
            public int MaxPercentage { get; set; }
            public int AppxTime { get; set; }
        }

        /// <summary>
        /// Same timer setup as ReportProgress, but it takes its inputs boxed as ReportProgressArgs
        /// and does not report the current percentage first.
        /// </summary>
        private void RegisterTimer(object data)
        {
            ReportProgressArgs e = data as ReportProgressArgs;

            int appxTime = e.AppxTime;
            int maxPercentage = e.MaxPercentage;
            int percentage = e.Percentage;
            int appxTimer = (appxTime * 1000) / (maxPercentage - percentage);

            if (appxTimer > 0)
            {
                if (t != null)
                {
                    t.Tick -= new EventHandler(t_Tick);
                }
                t = new Timer();
                t.Interval = appxTimer;
                t.Tag = maxPercentage;
                t.Tick += new EventHandler(t_Tick);
                t.Start();
            }
        }
        /// <summary>
        /// Called directly by BackgroundWorkerF.ReportProgress. Values above 100 are ignored, and a
        /// negative value makes the ProgressBar throw, which that caller swallows.
        /// </summary>
        public void _bgWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (e.ProgressPercentage <= 100)
            {
                progressBar.Value = e.ProgressPercentage;
                lblValue.Text = e.ProgressPercentage + " %";
                Update();
            }
        }

        /// <summary>
        /// t_Tick builds its next step on the bar's current value.
        /// </summary>
        public int CompletedProgress()
        {
            int result = 0;

            result = progressBar.Value;
            return result;
        }

        /// <summary>
        /// Returns the first open form named ProgressForm and asks every later one to close. Such a
        /// close can be refused by FormClosing. The result is null if no such form is open or the
        /// first one is not a ProgressForm.
        /// </summary>
        public static ProgressForm ActiveInstance()
        {
            ProgressForm result = null;
            bool foundFirst = false;
            Form first = null;
            foreach (Form frm in Application.OpenForms)
            {
                if (frm.Name == "ProgressForm")
                {
                    if (!foundFirst)
                    {
                        foundFirst = true;
                        first = frm;
                    }
                    else
                    {
                        frm.Close();
                    }
                }
            }

            if (first != null)
            {
                result = first as ProgressForm;
            }

            return result;
        }

        public void SetFormTitle(string frmTitle)
        {
            this.Invoke(new Action(() =>
            {
                Update();
            }));
        }

        /// <summary>
        /// Marshals the label change onto the form's thread, so it can be called from the running
        /// work.
        /// </summary>
        public void SetActionName(string actionName, bool ToTranslate)
        {
            this.Invoke(new Action(() =>
            {
                // Caps the label at 55 characters: a 60-character name becomes its first 52
                // characters plus "...".
                if (actionName.Length > 55)
                    actionName = actionName.Substring(0, 52) + "...";

                // Truncation happens first, so the shortened text is the lookup key.
                if (ToTranslate)
                    lblAction.Text = LngLbl.Get(actionName, CommonData._ToolLanguage);
                else
                    lblAction.Text = actionName;
                Update();
            }));
        }
        #endregion

        #region Protected Methods
        #endregion

        #region Private Methods
        /// <summary>
        /// Minimizes both this dialog and the workbook's Excel window; any failure is ignored.
        /// </summary>
        private void lblMinimize_Click(object sender, EventArgs e)
        {
            this.Invoke(new Action(() =>
            {
                try
                {
                    this.WindowState = FormWindowState.Minimized;
                    CommonData._WORKBOOK.Application.WindowState = XlWindowState.xlMinimized;
                }
                catch { }
            }));
        }
        #endregion

        /// <summary>
        /// A user close with cancelling enabled flags the worker through CancelAsync and lets the
        /// form close. A user close with cancelling disabled is refused. Once isUICancel is
        /// cleared, the close always goes through.
        /// </summary>
        private void ProgressForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if ((isCancel && isUICancel))
            {
                _bgWorker.CancelAsync();
            }
            else
            {
                if (isUICancel && !isCancel)
                {
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// The value passed comes from the AppName application setting.
        /// </summary>
        private void ProgressForm_Load(object sender, EventArgs e)
        {
              SetFormTitle(ConfigurationManager.AppSettings["AppName"]);
        }

        protected override void Dispose(bool disposing)
        {
            // Event handlers are detached before the designer components are disposed.
            iFileCustom.Utility.CommonUtil.DetachEvents(this);
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lblValue = new System.Windows.Forms.Label();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.lblAction = new System.Windows.Forms.Label();
            this.lblTitle = new System.Windows.Forms.Label();
            this.lblWaitMessage = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblValue
            // 
            this.lblValue.AutoSize = true;
            this.lblValue.BackColor = System.Drawing.Color.Transparent;
            this.lblValue.Location = new System.Drawing.Point(322, 71);
            this.lblValue.Name = "lblValue";
            this.lblValue.Size = new System.Drawing.Size(24, 13);
            this.lblValue.TabIndex = 8;
            this.lblValue.Text = "0 %";
            // 
            // progressBar
            // 
            this.progressBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.progressBar.Location = new System.Drawing.Point(12, 66);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(304, 23);
            this.progressBar.TabIndex = 6;
            // 
            // lblAction
            // 
            this.lblAction.BackColor = System.Drawing.Color.Transparent;
            this.lblAction.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAction.Location = new System.Drawing.Point(9, 94);
            this.lblAction.Name = "lblAction";
            this.lblAction.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lblAction.Size = new System.Drawing.Size(338, 16);
            this.lblAction.TabIndex = 7;
            this.lblAction.Text = "Writing XML files";
            // 
            // lblTitle
            // 
            this.lblTitle.BackColor = System.Drawing.SystemColors.Control;
            this.lblTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblTitle.Font = new System.Drawing.Font("Verdana", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTitle.Location = new System.Drawing.Point(0, 0);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(360, 38);
            this.lblTitle.TabIndex = 5;
            this.lblTitle.Text = "Generating Instance Document";
            this.lblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblWaitMessage
            // 
            this.lblWaitMessage.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblWaitMessage.Location = new System.Drawing.Point(10, 44);
            this.lblWaitMessage.Name = "lblWaitMessage";
            this.lblWaitMessage.Size = new System.Drawing.Size(338, 19);
            this.lblWaitMessage.TabIndex = 9;
            this.lblWaitMessage.Text = "Please wait...";
            // 
            // ProgressForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.ClientSize = new System.Drawing.Size(360, 115);
            this.Controls.Add(this.lblWaitMessage);
            this.Controls.Add(this.lblValue);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.lblAction);
            this.Controls.Add(this.lblTitle);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ProgressForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Load += new System.EventHandler(this.ProgressForm_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ProgressForm_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Signature for work that receives the data object given to the constructor.
        /// </summary>
        public delegate void FuncDelegate(object data);
        public delegate void VoidDelegate();
    }

    /// <summary>
    /// BackgroundWorker that pushes each progress value straight into its parent ProgressForm as
    /// well as through the base ReportProgress.
    /// </summary>
    public class BackgroundWorkerF : BackgroundWorker
    {
        /// <summary>
        /// Last unrounded value passed to ReportProgress; GetExactPercentage returns it.
        /// </summary>
        private double m_totalPercentage;
        private ProgressForm m_parentForm = null;
        public BackgroundWorkerF(ProgressForm parentForm)
        {
            // Sets the workbook's application culture when the worker is created, before any work
            // runs.
            CommonData._WORKBOOK.SetApplicationCulture();
            this.m_parentForm = parentForm;
        }

        public void ReportProgress(double percentageProgress)
        {
            try
            {
                m_totalPercentage = percentageProgress;
                // Convert.ToInt16 rounds to the nearest integer, halves going to even, so 42.5
                // becomes 42 and 42.6 becomes 43. Values outside the short range throw, and the
                // catch below swallows them.
                int progressPercentage = Convert.ToInt16(m_totalPercentage);
                ProgressChangedEventArgs eventArgs = new ProgressChangedEventArgs(progressPercentage, null);
                base.ReportProgress(progressPercentage);
                // Updates the bar right away on the calling thread rather than waiting for the
                // ProgressChanged event.
                m_parentForm._bgWorker_ProgressChanged(null, eventArgs);
            }
            catch { }
        }

        /// <summary>
        /// Unrounded counterpart of the bar value, for example 42.5 while the bar shows 42.
        /// </summary>
        public double GetExactPercentage()
        {
            double result = m_totalPercentage;
            return result;
        }
    }
}
