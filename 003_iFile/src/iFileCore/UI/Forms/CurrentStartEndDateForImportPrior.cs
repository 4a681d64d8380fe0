/*
 * Collects a current-period start and end date, prefilled from the prior-period dates passed in
 * and shifted forward one year, and shows those prior dates alongside for reference. Dates can be
 * typed into the masked boxes, confirmed with Enter, or picked from a month calendar that sits
 * outside the visible area until a timer widens the form to reveal it. Four flags record which box
 * the calendar, the year buttons and the Enter key act on, and they advance start, end, prior
 * start, prior end as dates are confirmed. OK validates the dates and leaves them in stdt and
 * endt; Cancel sets both to DateTime.MinValue before closing, so the caller reads them after the
 * dialog closes.
 */
using iFile.iFileCustom.UI.Forms;
using iFile.iFileCustom.Utility;
using System;
using System.Configuration;
using System.Windows.Forms;
using iFile.iFileCore.Classes;

namespace iFile.iFileCore.UI.Forms
{
    public partial class CurrentStartEndDateForImportPrior : BaseForm
    {
        #region-->Properties and Fields Declaration
        /// <summary>
        /// Static, so shared by every instance of the dialog; ResetDates sets all four back to
        /// DateTime.MinValue and the constructor calls it.
        /// </summary>
        public static DateTime _CurrStartDate = DateTime.MinValue;
        public static DateTime _CurrEndDate = DateTime.MinValue;
        public static DateTime _PrevStartDate = DateTime.MinValue;
        public static DateTime _PrevEndDate = DateTime.MinValue;

        /// <summary>
        /// Results read by the caller once the dialog closes: the validated current dates after a
        /// successful OK, DateTime.MinValue after Cancel.
        /// </summary>
        public DateTime stdt = DateTime.MinValue;
        public DateTime endt = DateTime.MinValue;

        /// <summary>
        /// Grows by 15 on every timer tick and decides only when the resize animation snaps to its
        /// final width; the per-tick width step itself stays at 5 pixels.
        /// </summary>
        private int _timerSpeed = 5;
        /// <summary>
        /// At most one of these four flags is set by any one handler; the set one names the box
        /// that calendar picks, year buttons and Enter will write to.
        /// </summary>
        private bool _isStartDateSelected = false;
        private bool _isEndDateSelected = false;
        private bool _isPriorStartDateSelected = false;
        private bool _isPriorEndDateSelected = false;

        /// <summary>
        /// One timer drives both the widening and the narrowing animation; its Tag picks the
        /// direction (true widens, false narrows, null does nothing).
        /// </summary>
        private Timer _timerSelectDate = new Timer();

        #endregion--<

        #region-->Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="CurrentStartEndDateForImportPrior"/> class.
        /// </summary>
        /// <param name="prstdt">The previous instance start date.</param>
        /// <param name="prenddt">The previous instance end date.</param>
        public CurrentStartEndDateForImportPrior(DateTime prstdt, DateTime prenddt)
        {
            // InitializeComponent must run first, because the lines below write into controls it
            // creates.
            InitializeComponent();
            IntializeValuesCommon();
            // Example: prstdt 1 Apr 2022 and prenddt 31 Mar 2023 give "01042023" and "31032024",
            // which the 00-00-0000 mask shows as 01-04-2023 and 31-03-2024; AddYears turns 29 Feb
            // into 28 Feb.
            dtCurrStDt.Text = SetDateTimeTextValue(prstdt.AddYears(1));
            dtCurrEnDt.Text = SetDateTimeTextValue(prenddt.AddYears(1));
            // The prior-period boxes keep the dates passed in unchanged; InitializeComponent
            // creates them disabled, so the user cannot edit them.
            dtPrvStDt.Text = SetDateTimeTextValue(prstdt);
            dtPrvEnDt.Text = SetDateTimeTextValue(prenddt);
            // Clears the four static dates so no values remain from earlier use of the dialog.
            ResetDates();
        }


        #endregion-->

        #region-->Control Events
        /// <summary>
        /// Handles the Click event of the btnOk control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void btnOk_Click(object sender, EventArgs e)
        {
            // TryParse reads the masked text with its dashes, such as "05-03-2023", using
            // current-culture rules, so whether the first part counts as day or month depends on
            // the culture. On failure the out parameter is set to DateTime.MinValue.
            if (!DateTime.TryParse(dtCurrStDt.Text, out stdt))
            {
                MsgBox.Show(string.Format(MessageResource.BP02_01_EM33, "Current period start date"), MessageBoxIcon.Error);
                return;
            }
            else if (!DateTime.TryParse(dtCurrEnDt.Text, out endt))
            {
                MsgBox.Show(string.Format(MessageResource.BP02_01_EM33, "Current period end date"), MessageBoxIcon.Error);
                return;
            }

            // Parses again and drops the time part. The two current dates passed TryParse above,
            // so these calls do not throw here; the prior dates are parsed without that check.
            stdt = GetDateTimeFromTextValue(dtCurrStDt.Text).Date;
            endt = GetDateTimeFromTextValue(dtCurrEnDt.Text).Date;
            DateTime prevStDt = GetDateTimeFromTextValue(dtPrvStDt.Text).Date;
            DateTime prevEnDt = GetDateTimeFromTextValue(dtPrvEnDt.Text).Date;

            // Equal start and end dates pass; only a start after the end is rejected. The dialog
            // stays open so the user can correct the dates.
            if (stdt > endt)
            {
                MsgBox.Show(string.Format(MessageResource.BP02_01_EM10, stdt.ToString(DateConstant.TemplateDateFormat), endt.ToString(DateConstant.TemplateDateFormat)), MessageBoxIcon.Error);
                // Both results go back to MinValue, so a half-validated value is never left in
                // them.
                stdt = DateTime.MinValue;
                endt = DateTime.MinValue;
                return;
            }

            // Same ordering rule applied to the read-only prior-period dates.
            if (prevStDt > prevEnDt)
            {
                MsgBox.Show(string.Format(MessageResource.BP02_01_EM11, prevStDt.ToString(DateConstant.TemplateDateFormat), prevEnDt.ToString(DateConstant.TemplateDateFormat)), MessageBoxIcon.Error);
                stdt = DateTime.MinValue;
                endt = DateTime.MinValue;
                return;
            }

            // The dialog closes only on this path, leaving both validated dates in stdt and endt.
            this.Close();
        }


        /// <summary>
        /// Handles the Click event of the btnCancel control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Cancel always leaves MinValue in both results, which lets the caller tell a cancel
            // apart from a confirmed range.
            stdt = DateTime.MinValue;
            endt = DateTime.MinValue;
            this.Close();
        }

        /// <summary>
        /// Handles the Load event of the CurrentStartEndDateForImportPrior control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void CurrentStartEndDateForImportPrior_Load(object sender, EventArgs e)
        {
            // The start-date flag starts set to match the initial focus, so the first Enter or
            // calendar pick acts on the current start date.
            _isStartDateSelected = true;
            dtCurrStDt.Focus();
        }

        /// <summary>
        /// Handles the Click event of the ptDate control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void ptDate_Click(object sender, EventArgs e)
        {
            DateCalenderIconClick(sender);
        }

        /// <summary>
        /// Handles the Tick event of the timerShowCalender control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void timerShowCalender_Tick(object sender, EventArgs e)
        {
            // Runs once per tick for each subscription on the timer; see TimerTickEvent for how
            // the width changes.
            TimerTickEvent(sender);
        }

        /// <summary>
        /// Handles the DateSelected event of the mcDate control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="DateRangeEventArgs"/> instance containing the event data.</param>
        private void mcDate_DateSelected(object sender, DateRangeEventArgs e)
        {
            // Fires when the user picks a day; MonthCalenderDateSelectAndSetFocus writes it into
            // the flagged box and moves to the next one.
            MonthCalenderDateSelectAndSetFocus();
        }

        /// <summary>
        /// Handles the KeyUp event of the dtPrvEnDt control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="KeyEventArgs"/> instance containing the event data.</param>
        private void dtPrvEnDt_KeyUp(object sender, KeyEventArgs e)
        {
            // Wired to all four date boxes, not only dtPrvEnDt; the flags, not the sender, decide
            // which box Enter normalizes.
            SetControlTextBoxOnKeyUP(e);
        }

        /// <summary>
        /// Handles the Click event of the btnPreviousNextYear control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void btnPreviousNextYear_Click(object sender, EventArgs e)
        {
            // Shared by both year buttons; the sender tells which way to move.
            SetDateOnNextPreviousButtonClick(sender);
        }

        /// <summary>
        /// Handles the Shown event of the CurrentStartEndDateForImportPrior control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void CurrentStartEndDateForImportPrior_Shown(object sender, EventArgs e)
        {
            // BeginInvoke queues SelectAll to run after the current message finishes, so the
            // selection is applied after showing and focus changes have settled instead of being
            // replaced by them.
            this.BeginInvoke(new MethodInvoker(() => dtCurrStDt.SelectAll()));
        }

        /// <summary>
        /// Handles the MouseDown event of the dtTextBox control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="MouseEventArgs"/> instance containing the event data.</param>
        private void dtTextBox_MouseDown(object sender, MouseEventArgs e)
        {
            // Keeps the flags and the calendar in step with whichever box was clicked.
            SetControlOnTextBoxMouseDown(sender);
        }
        private void button1_Click(object sender, EventArgs e)
        {
            // Narrows the form so the calendar, placed at x 320 just past the 313-pixel client
            // width, and the year controls to its right leave view again.
            this.Width = 323;
            // Update repaints at once rather than waiting for the next paint message.
            this.Update();
        }
        #endregion-->

        #region -->Common Methods
        /// <summary>
        /// Formats a date as eight digits, day then month then year, with no separators, to suit
        /// the 00-00-0000 mask. Example: 5 March 2023 gives "05", "03", "2023" and returns
        /// "05032023", shown as 05-03-2023.
        /// </summary>
        private string SetDateTimeTextValue(DateTime dateTime)
        {
            string day; string month; string year; string vleToSEt;

            day = dateTime.Day.ToString();
            month = dateTime.Month.ToString();
            year = dateTime.Year.ToString();
            // Pads one-digit days and months to two digits; without it 5 March would become
            // "532023" and shift into the wrong mask slots.
            if (day.Length == 1)
            {
                day = "0" + day;
            }
            if (month.Length == 1)
            {
                month = "0" + month;
            }
            vleToSEt = day + month + year;
            return vleToSEt;
        }

        /// <summary>
        /// Like DateTime.TryParse but throws on bad text; callers that can meet partial input wrap
        /// it in an empty catch.
        /// </summary>
        private DateTime GetDateTimeFromTextValue(string value)
        {
            DateTime dateTime;
            DateTime returnValue;

            if (DateTime.TryParse(value, out dateTime))
            {
                returnValue = dateTime;
            }
            else
            {
                throw new Exception("Invalid Date - " + value);
            }

            return returnValue;
        }

        /// <summary>
        /// Normalizes typed text: on a successful parse it moves the calendar to that date and
        /// rewrites the box in the configured format. Unparsable text leaves both the box and the
        /// calendar unchanged.
        /// </summary>
        private void SetDateTimeTextValue(string value, Control cntrl)
        {
            DateTime dateTime;
            if (DateTime.TryParse(value, out dateTime))
            {
                mcDate.SetDate(dateTime);
                // The text comes from the calendar's selection, not from the typed value. If the
                // "dateFormat" app setting is missing, ToString(null) falls back to the general
                // format; the format has to fit the 00-00-0000 mask to show a whole date.
                cntrl.Text = mcDate.SelectionStart.ToString(ConfigurationManager.AppSettings["dateFormat"]);
            }
        }
        /// <summary>
        /// Resets the dates.
        /// </summary>
        public static void ResetDates()
        {
            _CurrStartDate = DateTime.MinValue;
            _CurrEndDate = DateTime.MinValue;
            _PrevStartDate = DateTime.MinValue;
            _PrevEndDate = DateTime.MinValue;
        }
        #endregion-->

        #region-->Private Methods

        /// <summary>
        /// Calenders the icon click.
        /// </summary>
        /// <param name="sender">The sender.</param>
        private void DateCalenderIconClick(object sender)
        {
            // Restarts the speed counter so each widening begins from the same thresholds. Each
            // call adds another Tick subscription, and each subscription runs TimerTickEvent once
            // per tick.
            _timerSpeed = 5;
            _timerSelectDate.Interval = 1;
            _timerSelectDate.Tick += new EventHandler(timerShowCalender_Tick);
            _timerSelectDate.Start();

            // Picks a branch by comparing the clicked picture box's Name with the four icons; a
            // click on any other control starts the timer with whatever Tag it already had.
            if ((sender as PictureBox).Name.Equals(ptStartDate.Name))
            {
                _isStartDateSelected = true;
                _isEndDateSelected = false;
                _isPriorStartDateSelected = false;
                _isPriorEndDateSelected = false;

                // Skips the parse while the box holds less than a full date; the catch below also
                // covers text that will not parse and dates that MonthCalendar.SetDate rejects as
                // out of range.
                if (!String.IsNullOrEmpty(dtCurrStDt.Text) && dtCurrStDt.Text.Length >= 8)
                {
                    try
                    {
                        mcDate.SetDate(GetDateTimeFromTextValue(dtCurrStDt.Text));
                    }
                    catch { }
                }

                // Focuses the matching box and selects all of its text, so typing replaces the
                // whole date.
                dtCurrStDt.Focus();
                dtCurrStDt.SelectionStart = 0;
                dtCurrStDt.SelectionLength = dtCurrStDt.Text.Length;

                (sender as PictureBox).Tag = true;
                // Setting Tag after Start still works: the Windows Forms timer ticks on the UI
                // thread, so its first tick cannot run before this handler returns.
                _timerSelectDate.Tag = true;
            }
            else if ((sender as PictureBox).Name.Equals(ptEndDate.Name))
            {
                _isStartDateSelected = false;
                _isEndDateSelected = true;
                _isPriorStartDateSelected = false;
                _isPriorEndDateSelected = false;

                try
                {
                    mcDate.SetDate(GetDateTimeFromTextValue(dtCurrEnDt.Text));
                }
                catch { }

                dtCurrEnDt.Focus();
                dtCurrEnDt.SelectionStart = 0;
                dtCurrEnDt.SelectionLength = dtCurrEnDt.Text.Length;


                (sender as PictureBox).Tag = true;
                _timerSelectDate.Tag = true;
            }
            else if ((sender as PictureBox).Name.Equals(ptPriorStartDate.Name)) //Select the BP start date from Instances for importing data
            {
                // InitializeComponent creates this icon disabled, so this branch runs only if it
                // is enabled somewhere else.
                _isStartDateSelected = false;
                _isEndDateSelected = false;
                _isPriorStartDateSelected = true;
                _isPriorEndDateSelected = false;

                try
                {
                    mcDate.SetDate(GetDateTimeFromTextValue(dtPrvStDt.Text));
                }
                catch { }

                dtPrvStDt.Focus();
                dtPrvStDt.SelectionStart = 0;
                dtPrvStDt.SelectionLength = dtPrvStDt.Text.Length;


                (sender as PictureBox).Tag = true;
                _timerSelectDate.Tag = true;
            }
            else if ((sender as PictureBox).Name.Equals(ptPriorEndDate.Name)) //Select the BP end date from Instances for importing data
            {
                // Same steps as the other branches, applied to the prior-period end date.
                _isStartDateSelected = false;
                _isEndDateSelected = false;
                _isPriorStartDateSelected = false;
                _isPriorEndDateSelected = true;

                try
                {
                    mcDate.SetDate(GetDateTimeFromTextValue(dtPrvEnDt.Text));
                }
                catch { }

                dtPrvEnDt.Focus();
                dtPrvEnDt.SelectionStart = 0;
                dtPrvEnDt.SelectionLength = dtPrvEnDt.Text.Length;

                (sender as PictureBox).Tag = true;
                _timerSelectDate.Tag = true;
            }
        }

        /// <summary>
        /// Times the tick event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        private void TimerTickEvent(object sender)
        {
            // Widening: each run adds 5 pixels until Width plus _timerSpeed would pass 576, then
            // snaps to 576. Example: starting at Width 329, the check holds for 13 runs (Width
            // reaches 394), then 394 + 200 > 576 snaps it to 576.
            if ((sender as Timer).Tag != null && (bool)(sender as Timer).Tag == true)
            {
                if (this.Width + _timerSpeed <= 576)
                {
                    // The step is a fixed 5 pixels; _timerSpeed only brings the snap forward.
                    this.Size = new System.Drawing.Size(this.Width + 5, this.Height);
                }
                else
                {
                    //Width Stabilizer
                    this.Size = new System.Drawing.Size(576, this.Height);

                    //Stop the timer
                    (sender as Timer).Stop();
                    (sender as Timer).Tick -= new EventHandler(timerShowCalender_Tick);
                }
            }
            // Narrowing toward 329 works the same way. _timerSpeed is not reset before narrowing,
            // so after a widening it is already large. Example: at 576 with speed 215 the form
            // shrinks to 571, then 566, then 566 - 245 < 329 snaps it to 329.
            if ((sender as Timer).Tag != null && (bool)(sender as Timer).Tag == false)
            {
                if (this.Width - _timerSpeed >= 329)
                {
                    this.Size = new System.Drawing.Size(this.Width - 5, this.Height);
                }
                else
                {
                    //Width Stabilizer
                    this.Size = new System.Drawing.Size(329, this.Height);

                    //Stop the timer
                    (sender as Timer).Stop();
                    (sender as Timer).Tick += new EventHandler(timerShowCalender_Tick);
                }
            }
            // Runs on every tick whatever the Tag, so the snap thresholds come sooner on each
            // tick.
            _timerSpeed = _timerSpeed + 15;
        }

        /// <summary>
        /// Months the calender date select and set focus.
        /// </summary>
        private void MonthCalenderDateSelectAndSetFocus()
        {
            // Writes the picked day into the flagged box and moves the flag and focus one step
            // along start, end, prior start, prior end.
            if (_isStartDateSelected)
            {
                SelectDateAndSetNextControl(dtCurrStDt, dtCurrEnDt);

                //For Handling calender
                _isStartDateSelected = false;
                _isEndDateSelected = true;
                _isPriorStartDateSelected = false;
                _isPriorEndDateSelected = false;
            }
            else if (_isEndDateSelected)
            {
                SelectDateAndSetNextControl(dtCurrEnDt, dtPrvStDt);

                //For Handling calender
                _isStartDateSelected = false;
                _isEndDateSelected = false;
                _isPriorStartDateSelected = true;
                _isPriorEndDateSelected = false;
            }
            else if (_isPriorStartDateSelected)
            {
                SelectDateAndSetNextControl(dtPrvStDt, dtPrvEnDt);

                //For Handling calender
                _isStartDateSelected = false;
                _isEndDateSelected = false;
                _isPriorStartDateSelected = false;
                _isPriorEndDateSelected = true;
            }
            else if (_isPriorEndDateSelected)
            {
                // The last box has no successor, so it is passed as its own next control, its flag
                // stays set, and focus goes to OK.
                SelectDateAndSetNextControl(dtPrvEnDt, dtPrvEnDt);

                //For Handling calender
                _isStartDateSelected = false;
                _isEndDateSelected = false;
                _isPriorStartDateSelected = false;
                _isPriorEndDateSelected = true;
                this.btnOk.Focus();
            }
        }

        /// <summary>
        /// Sets the control text box on key up.
        /// </summary>
        /// <param name="e">The <see cref="KeyEventArgs"/> instance containing the event data.</param>
        private void SetControlTextBoxOnKeyUP(KeyEventArgs e)
        {
            // Escape cancels through the Cancel button, so stdt and endt are cleared exactly as a
            // click would clear them.
            if (e.KeyCode == Keys.Escape)
            {
                btnCancel.PerformClick();
            }
            // Enter normalizes the flagged box through the calendar and advances to the next box,
            // mirroring a calendar pick but without the narrowing animation.
            if (e.KeyCode == Keys.Return)
            {
                if (_isStartDateSelected)
                {
                    _isStartDateSelected = false;
                    _isEndDateSelected = true;
                    _isPriorStartDateSelected = false;
                    _isPriorEndDateSelected = false;

                    // Example: typed "05-03-2023" that parses is rewritten from the calendar in
                    // the "dateFormat" layout; text that will not parse is left as typed.
                    SetDateTimeTextValue(this.dtCurrStDt.Text, dtCurrStDt);

                    this.dtCurrEnDt.Focus();
                    this.dtCurrEnDt.SelectAll();
                }
                else if (_isEndDateSelected)
                {
                    _isStartDateSelected = false;
                    _isEndDateSelected = false;
                    _isPriorStartDateSelected = true;
                    _isPriorEndDateSelected = false;

                    SetDateTimeTextValue(this.dtCurrEnDt.Text, dtCurrEnDt);

                    this.dtPrvStDt.Focus();
                    this.dtPrvStDt.SelectAll();
                }
                else if (_isPriorStartDateSelected)
                {
                    _isStartDateSelected = false;
                    _isEndDateSelected = false;
                    _isPriorStartDateSelected = false;
                    _isPriorEndDateSelected = true;
                    SetDateTimeTextValue(this.dtPrvStDt.Text, dtPrvStDt);

                    this.dtPrvEnDt.Focus();
                    this.dtPrvEnDt.SelectAll();
                }
                else if (_isPriorEndDateSelected)
                {
                    _isStartDateSelected = false;
                    _isEndDateSelected = false;
                    _isPriorStartDateSelected = false;
                    _isPriorEndDateSelected = true;
                    SetDateTimeTextValue(this.dtPrvEnDt.Text, dtPrvEnDt);

                    this.dtPrvEnDt.Focus();
                    // Focus ends on OK, so a further Enter can confirm the dialog.
                    this.btnOk.Focus();
                }
            }
        }

        /// <summary>
        /// Sets the control on text box mouse down.
        /// </summary>
        /// <param name="sender">The sender.</param>
        private void SetControlOnTextBoxMouseDown(object sender)
        {
            // Matches the clicked box by reference, sets only its flag, and moves the calendar to
            // its date; partial text is ignored by the empty catch.
            if ((sender as MaskedTextBox).Equals(this.dtCurrStDt))
            {
                _isStartDateSelected = true;
                _isEndDateSelected = false;
                _isPriorStartDateSelected = false;
                _isPriorEndDateSelected = false;

                try
                {
                    mcDate.SetDate(GetDateTimeFromTextValue(dtCurrStDt.Text));
                }
                catch { }
            }
            else if ((sender as MaskedTextBox).Equals(this.dtCurrEnDt))
            {
                _isStartDateSelected = false;
                _isEndDateSelected = true;
                _isPriorStartDateSelected = false;
                _isPriorEndDateSelected = false;

                try
                {
                    mcDate.SetDate(GetDateTimeFromTextValue(dtCurrEnDt.Text));
                }
                catch { }
            }
            else if ((sender as MaskedTextBox).Equals(this.dtPrvStDt))
            {
                _isStartDateSelected = false;
                _isEndDateSelected = false;
                _isPriorStartDateSelected = true;
                _isPriorEndDateSelected = false;

                try
                {
                    mcDate.SetDate(GetDateTimeFromTextValue(dtPrvStDt.Text));
                }
                catch { }
            }
            else if ((sender as MaskedTextBox).Equals(this.dtPrvEnDt))
            {
                _isStartDateSelected = false;
                _isEndDateSelected = false;
                _isPriorStartDateSelected = false;
                _isPriorEndDateSelected = true;

                try
                {
                    mcDate.SetDate(GetDateTimeFromTextValue(dtPrvEnDt.Text));
                }
                catch { }
            }
        }

        /// <summary>
        /// Selects the date and set next control.
        /// </summary>
        /// <param name="currentControl">The current control.</param>
        /// <param name="nextControl">The next control.</param>
        private void SelectDateAndSetNextControl(MaskedTextBox currentControl, MaskedTextBox nextControl)
        {
            // If mcDate were null, nothing happens at all: no text, no animation, no focus change.
            string val = string.Empty;
            if (this.mcDate != null)
            {
                // Uses the calendar's current selection in the configured format, the same
                // formatting that Enter and the year buttons use.
                val = mcDate.SelectionStart.ToString(ConfigurationManager.AppSettings["dateFormat"]);
                currentControl.Text = val;

                // Restarts the timer with another Tick subscription; with Tag false below, the
                // ticks narrow the form and hide the calendar.
                _timerSelectDate.Interval = 1;
                _timerSelectDate.Tick += new EventHandler(timerShowCalender_Tick);
                _timerSelectDate.Start();

                nextControl.Focus();
                // Only SelectionLength is set here, without setting SelectionStart.
                nextControl.SelectionLength = nextControl.Text.Length;

                // Set after Start; as with the widening, no tick can run before this handler
                // returns.
                _timerSelectDate.Tag = false;
            }
        }

        /// <summary>
        /// Sets the date on next previous button click.
        /// </summary>
        /// <param name="sender">The sender.</param>
        private void SetDateOnNextPreviousButtonClick(object sender)
        {
            // Any exception here, such as a date outside the calendar's range, is swallowed,
            // leaving the calendar and the boxes as they were at that point.
            try
            {
                // Every sender other than btnPreviousYear, meaning btnNextYear, takes the forward
                // branch.
                if ((sender as Button).Equals(this.btnPreviousYear))
                {
                    string str = string.Empty;
                    if (this.mcDate != null)
                    {
                        // Moves the selection back one year through AddYears, so 29 Feb 2024
                        // becomes 28 Feb 2023, and reads the result back in the configured format.
                        this.mcDate.SetDate(this.mcDate.SelectionStart.AddYears(-1));
                        str = this.mcDate.SelectionStart.ToString(ConfigurationManager.AppSettings["dateFormat"]);
                    }

                    // Only the flagged box receives the new date; with no flag set, the calendar
                    // moves but no box changes.
                    if (this._isStartDateSelected)
                    {
                        this.dtCurrStDt.Text = str;
                    }
                    else if (this._isEndDateSelected)
                    {
                        this.dtCurrEnDt.Text = str;
                    }
                    else if (this._isPriorStartDateSelected)
                    {
                        this.dtPrvStDt.Text = str;
                    }
                    else if (this._isPriorEndDateSelected)
                    {
                        this.dtPrvEnDt.Text = str;
                    }
                }
                else
                {
                    string str = string.Empty;
                    if (this.mcDate != null)
                    {
                        // The forward branch mirrors the backward one: 28 Feb 2023 becomes 28 Feb
                        // 2024, not 29 Feb.
                        this.mcDate.SetDate(this.mcDate.SelectionStart.AddYears(1));
                        str = this.mcDate.SelectionStart.ToString(ConfigurationManager.AppSettings["dateFormat"]);
                    }

                    if (this._isStartDateSelected)
                    {
                        this.dtCurrStDt.Text = str;
                    }
                    else if (this._isEndDateSelected)
                    {
                        this.dtCurrEnDt.Text = str;
                    }
                    else if (this._isPriorStartDateSelected)
                    {
                        this.dtPrvStDt.Text = str;
                    }
                    else if (this._isPriorEndDateSelected)
                    {
                        this.dtPrvEnDt.Text = str;
                    }
                }
            }
            catch { }
        }

        #endregion-->
    }
}
