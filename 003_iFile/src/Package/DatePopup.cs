/*
 * A small modal calendar form that puts one chosen date into an Excel cell as dd-MM-yyyy text,
 * unlocking the sheets only for that write.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Microsoft.Office.Interop.Excel;

namespace iFile.Package
{
    public class DatePopup : System.Windows.Forms.Form
    {
        private System.Windows.Forms.MonthCalendar monthCalendar1;
        private Worksheet _currWs = null;
        /// <summary>
        /// Static, so it holds the target of the most recently constructed popup and is shared by
        /// all instances.
        /// </summary>
        public static Range cell = null;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The calendar opens on the cell's current value when that text parses as a date;
        /// otherwise it keeps its default and the parse error is ignored.
        /// </summary>
        public DatePopup(Worksheet currWs, Range Target)
        {
            this.InitializeComponent();

            System.Drawing.Point p = Control.MousePosition;
            this.Location = p;

            cell = Target;
            _currWs = currWs;
            try
            {
                if (cell.Value2 != null)
                {
                    monthCalendar1.SetDate(DateTime.Parse(cell.Value2.ToString()));
                }
            }
            catch { }
        }

        /// <summary>
        /// The quotes keep the hyphens literal whatever the culture's date separator, so the fifth
        /// of March becomes "05-03-" followed by the four-digit year. Sheets are relocked before
        /// the form closes.
        /// </summary>
        private void monthCalendar1_DateSelected(object sender, DateRangeEventArgs e)
        {
            DateTime selectDate = new DateTime();
            selectDate = monthCalendar1.SelectionStart;
            Startup stp = new Startup();
            stp.UnlockAllSheets(_currWs.Name);
            cell.Value2 = selectDate.ToString("dd'-'MM'-'yyyy");
            stp.LockAllSheets(_currWs.Name);
            this.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// MaxSelectionCount 1 limits the pick to one day, so SelectionStart is the chosen date.
        /// </summary>
        private void InitializeComponent()
        {
            this.monthCalendar1 = new System.Windows.Forms.MonthCalendar();
            this.SuspendLayout();
            // 
            // monthCalendar1
            // 
            this.monthCalendar1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.monthCalendar1.Location = new System.Drawing.Point(0, 0);
            this.monthCalendar1.MaxSelectionCount = 1;
            this.monthCalendar1.Name = "monthCalendar1";
            this.monthCalendar1.TabIndex = 5;
            this.monthCalendar1.DateSelected += new System.Windows.Forms.DateRangeEventHandler(this.monthCalendar1_DateSelected);
            // 
            // DatePopup
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ClientSize = new System.Drawing.Size(227, 164);
            this.Controls.Add(this.monthCalendar1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DatePopup";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Select Date";
            this.ResumeLayout(false);

        }

    }
}
