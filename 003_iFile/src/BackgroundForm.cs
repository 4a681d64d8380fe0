/*
 * Shows a modal wait dialog while a delegate runs. RunBackgroundForm starts a BackgroundWorker
 * whose DoWork passes the delegate, through Invoke, to a hidden singleton BackgroundInvokeForm.
 * The delegate therefore runs on the thread that owns that form, while ShowDialog's message loop
 * keeps the dialog up; on completion the dialog is closed the same way. IsBackgroundFormCall marks
 * a run in progress, and static helpers find the open dialog by name to relabel, close or hide it.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace iFile
{
    public partial class BackgroundForm : Form
    {
        public delegate void VoidDelegate();
        public VoidDelegate BgFunction;
        public BackgroundForm(VoidDelegate _bgFn, string loadingMsg)
        {
            InitializeComponent();
            BgFunction = _bgFn;
            this.label1.Text = loadingMsg;
            // Width follows the auto-sized label plus 24 pixels of margin, and the bar matches the
            // label width.
            this.Width = label1.Width + 24;
            progressBar1.Width = label1.Width;
        }

        public void RunBackgroundForm()
        {
            if (!BackgroundInvokeForm.IsBackgroundFormCall)
            {
                BackgroundInvokeForm.GetInstance().Show();
                BackgroundWorker bgw = new BackgroundWorker();
                bgw.DoWork += new DoWorkEventHandler(bgw_DoWork);
                bgw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bgw_RunWorkerCompleted);
                // Set before the worker starts, so a nested RunBackgroundForm made from inside the
                // delegate takes the else branch and runs directly, without a second dialog.
                BackgroundInvokeForm.IsBackgroundFormCall = true;
                bgw.RunWorkerAsync();
                Activate();
                // Blocks until bgw_RunWorkerCompleted closes the dialog; only then is the flag
                // cleared.
                ShowDialog();
                BackgroundInvokeForm.IsBackgroundFormCall = false;
            }
            else
            {
                BgFunction.Invoke();
                Close();
            }
        }
        private void bgw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            BackgroundForm bgf = GetBackgroundFormInstance();
            if (bgf != null)
            {
                BackgroundInvokeForm.GetInstance().Show();
                BackgroundInvokeForm.GetInstance().Invoke(new Action(() => bgf.Close()));
                BackgroundInvokeForm.GetInstance().Hide();
            }
        }

        private void bgw_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                // A failure of Show is ignored so the Invoke below still runs. Exceptions thrown
                // by the delegate come back through Invoke and are shown as text.
                try
                {
                    BackgroundInvokeForm.GetInstance().Show();
                }
                catch
                {
                    
                }
                BackgroundInvokeForm.GetInstance().Invoke(new MethodInvoker(BgFunction));
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }

        public static void SetLabel(string p)
        {
            BackgroundForm bgf = GetBackgroundFormInstance();
            if (bgf != null)
            {
                BackgroundInvokeForm.GetInstance().Show();
                BackgroundInvokeForm.GetInstance().Invoke(new Action(() =>
                    {
                        bgf.label1.Text = p;
                        bgf.Width = bgf.label1.Width + 24;
                        bgf.progressBar1.Width = bgf.label1.Width;
                        bgf.CenterToScreen();
                        bgf.Activate();
                    }));
            }
            // Lets pending window messages be processed so the new text is drawn.
            Application.DoEvents();
        }
        public static void CloseBackgroundForm()
        {
            BackgroundForm bgf = GetBackgroundFormInstance();
            if (bgf != null)
            {
                BackgroundInvokeForm.GetInstance().Show();
                BackgroundInvokeForm.GetInstance().Invoke(new Action(() => bgf.Close()));
                BackgroundInvokeForm.GetInstance().Hide();
            }
        }
        public static void HideBackFrom()
        {
            BackgroundForm bgf = GetBackgroundFormInstance();
            if (bgf != null)
            {
                BackgroundInvokeForm.GetInstance().Hide();
            }
        }
        /// <summary>  Finds an instance of BackgroundForm 
        ///  below the application's list of open forms.</summary>
        /// <returns>An instance of BackgroundForm if one is found; Otherwise null</returns>
        private static BackgroundForm GetBackgroundFormInstance()
        {
            // Looks up by form Name, which the designer sets to "BackgroundForm"; only the first
            // open form with that name is returned.
            Form bgf = Application.OpenForms["BackgroundForm"];
            if (bgf == null) return null;
            else return bgf as BackgroundForm;
        }
    }
    public partial class BackgroundInvokeForm : Form
    {
        public static bool IsBackgroundFormCall = false;
        public static BackgroundInvokeForm GetInstance()
        {
            // Created on first use and reused after that.
            if (_obj == null) _obj = new BackgroundInvokeForm();
            return _obj;
        }
        public static BackgroundInvokeForm _obj = null;
        private BackgroundInvokeForm()
        {
            InitializeComponent();
        }
    }
}
