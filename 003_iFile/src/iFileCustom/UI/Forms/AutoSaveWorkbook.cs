/*
 * Shows the stored auto-save setting when opened. On Save it writes the checkbox and interval back
 * through AllowedAutoSave, then matches the workbook's timer interval and on/off state when that
 * timer exists, and closes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using iFile.iFileCore.Classes;
using iFile.iFileCustom.Classes;

namespace iFile.iFileCustom.UI.Forms
{
    /// <summary>
    /// Turns the workbook's auto save on or off and sets its interval in minutes. The choice is
    /// saved in AutoSave.xml and applied to the running auto-save timer at once.
    /// </summary>
    public class AutoSaveWorkbook : BaseForm
    {
        private CheckBox chkAutoSave;
        private Label lblInterval;
        private NumericUpDown nudInterval;
        private Button btnSave;
        private Button btnClose;

        public AutoSaveWorkbook()
        {
            InitializeComponent();
            IntializeValuesCommon();

            // Each stored entry overwrites the controls, so the last one wins; with no entries the
            // designer defaults stay: unchecked, 10 minutes.
            foreach (AllowedAutoSave autoSave in AllowedAutoSave.GetAutoSavedetails())
            {
                chkAutoSave.Checked = autoSave.IsAllowed;
                // Clamped to the control's 1 to 120 range because a NumericUpDown throws when
                // given a value outside it; a stored 0 shows as 1.
                nudInterval.Value = Math.Max(nudInterval.Minimum, Math.Min(nudInterval.Maximum, autoSave.Interval));
            }
            nudInterval.Enabled = chkAutoSave.Checked;
        }

        private void chkAutoSave_CheckedChanged(object sender, EventArgs e)
        {
            nudInterval.Enabled = chkAutoSave.Checked;
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            int interval = Convert.ToInt32(nudInterval.Value);
            AllowedAutoSave.setAutoSaveDeatials(interval, chkAutoSave.Checked);

            Timer timer = CommonData._WORKBOOK.timer;
            if (timer != null)
            {
                // Minutes to milliseconds: 10 becomes 600,000.
                timer.Interval = interval * 1000 * 60;
                timer.Enabled = chkAutoSave.Checked;
            }
            Close();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void InitializeComponent()
        {
            this.chkAutoSave = new System.Windows.Forms.CheckBox();
            this.lblInterval = new System.Windows.Forms.Label();
            this.nudInterval = new System.Windows.Forms.NumericUpDown();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.nudInterval)).BeginInit();
            this.SuspendLayout();
            // 
            // chkAutoSave
            // 
            this.chkAutoSave.AutoSize = true;
            this.chkAutoSave.Location = new System.Drawing.Point(12, 12);
            this.chkAutoSave.Name = "chkAutoSave";
            this.chkAutoSave.Text = "Save the workbook automatically";
            this.chkAutoSave.CheckedChanged += new System.EventHandler(this.chkAutoSave_CheckedChanged);
            // 
            // lblInterval
            // 
            this.lblInterval.AutoSize = true;
            this.lblInterval.Location = new System.Drawing.Point(12, 44);
            this.lblInterval.Name = "lblInterval";
            this.lblInterval.Text = "Every (minutes):";
            // 
            // nudInterval
            // 
            this.nudInterval.Location = new System.Drawing.Point(130, 40);
            this.nudInterval.Maximum = new decimal(new int[] { 120, 0, 0, 0 });
            this.nudInterval.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nudInterval.Name = "nudInterval";
            this.nudInterval.Size = new System.Drawing.Size(60, 20);
            this.nudInterval.Value = new decimal(new int[] { 10, 0, 0, 0 });
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(74, 76);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 25);
            this.btnSave.Text = "Save";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(155, 76);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 25);
            this.btnClose.Text = "Close";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // AutoSaveWorkbook
            // 
            this.AcceptButton = this.btnSave;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(244, 114);
            this.Controls.Add(this.chkAutoSave);
            this.Controls.Add(this.lblInterval);
            this.Controls.Add(this.nudInterval);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AutoSaveWorkbook";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Auto Save";
            ((System.ComponentModel.ISupportInitialize)(this.nudInterval)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
