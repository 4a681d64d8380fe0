/*
 * Collects a current reporting period alongside the prior period it was derived from, checks the
 * order of the four dates and publishes them through static fields once they pass. The constructor
 * proposes each current date one year after the given prior date. The user then edits the dates by
 * typing, by pressing Enter to step through the fields, or by picking from a month calendar that
 * comes into view as the form widens. Four flags record which field is active, and every calendar,
 * keyboard, mouse and year-button handler reads or advances them. One timer drives both the
 * widening and the narrowing, with its Tag choosing the direction. After the form closes, callers
 * read the static dates or isCancelled.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace FilingInformation
{
    public partial class DatesForImportPrior : BaseForm
    {
        #region Variables

        /// <summary>
        /// These hold the result of the last accepted dialog and are shared by every instance. The
        /// constructor clears them through ResetDates, so they stay MinValue unless OK passes every
        /// check.
        /// </summary>
        public static DateTime _CurrStartDate = DateTime.MinValue;
        public static DateTime _CurrEndDate = DateTime.MinValue;
        public static DateTime _PrevStartDate = DateTime.MinValue;
        public static DateTime _PrevEndDate = DateTime.MinValue;

        /// <summary>
        /// Current period start and end as parsed by the last OK press, kept even when a later
        /// check rejected them. A failed TryParseExact leaves MinValue here, and Cancel resets both
        /// to MinValue.
        /// </summary>
        public DateTime stdt = DateTime.MinValue;
        public DateTime endt = DateTime.MinValue;
        /// <summary>
        /// Threshold step for the slide animation. The width always moves by 5 per tick, but this
        /// value grows by 15 each tick and is what gets compared against the width limits. So the
        /// slide stops early and snaps to the limit. Only an icon click resets it to 5.
        /// </summary>
        private int _timerSpeed = 5;
        /// <summary>
        /// These mark which of the four date fields the calendar, Enter key and year buttons act
        /// on, and every handler that changes them sets exactly one true. All start false, since
        /// the unwritten initializers take the bool default, until Load marks the start field.
        /// </summary>
        private bool _isStartDateSelected, _isEndDateSelected, _isPriorStartDateSelected, _isPriorEndDateSelected = false;
        /// <summary>
        /// A single timer serves both directions: its Tag is true to widen the form to 576 and
        /// false to narrow it to 329.
        /// </summary>
        private Timer _timerSelectDate = new Timer();

        /// <summary>
        /// Set only by Cancel, which Escape also reaches through PerformClick. Closing through OK
        /// leaves it false.
        /// </summary>
        public bool isCancelled = false;

        #endregion

        #region Constructor

        /// <summary>
        /// prstdt and prenddt are the prior period. The current period is proposed as each date
        /// plus one year, so 01-04-2023..31-03-2024 becomes 01-04-2024..31-03-2025.
        /// </summary>
        public DatesForImportPrior(DateTime prstdt, DateTime prenddt)
        {
            InitializeComponent();

            IntializeValuesCommon();

            // AddYears clamps leap days, so a prior date of 29-02-2024 proposes 28-02-2025 here.
            this.dtCurrStDt.Text = SetDateTimeTextValue(prstdt.AddYears(1));
            this.dtCurrEnDt.Text = SetDateTimeTextValue(prenddt.AddYears(1));

            this.dtPrvStDt.Text = SetDateTimeTextValue(prstdt);
            this.dtPrvEnDt.Text = SetDateTimeTextValue(prenddt);

            // Clears results left by an earlier dialog, so a caller reading the statics after
            // Cancel sees MinValue rather than old dates.
            ResetDates();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Builds an eight-digit ddMMyyyy string with no separators, e.g. 5 March 2024 gives
        /// 05032024. The masked boxes insert the dashes from their 00-00-0000 mask, so the box then
        /// reads 05-03-2024 and parses as dd-MM-yyyy.
        /// </summary>
        private string SetDateTimeTextValue(DateTime dateTime)
        {
            string strDay = dateTime.Day.ToString();
            string strMonth = dateTime.Month.ToString();
            string strYear = dateTime.Year.ToString();

            if (strDay.Length == 1) strDay = "0" + strDay;
            if (strMonth.Length == 1) strMonth = "0" + strMonth;

            return (strDay + strMonth + strYear);
        }

        /// <summary>
        /// Parses the text as dd-MM-yyyy whatever the current culture. It
        /// throws instead of returning a default. The calendar-sync callers swallow that, so a bad
        /// date leaves the calendar where it was.
        /// </summary>
        private DateTime GetDateTimeFromTextValue(string value)
        {
            DateTime parsedDt;
            if (DateTime.TryParseExact(value, "dd-MM-yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out parsedDt))
            {
                return parsedDt;
            }
            else { throw new Exception("Invalid Date - " + value); }
        }

        /// <summary>
        /// Normalizes a typed field. When the text parses as dd-MM-yyyy, the calendar moves to that
        /// date and the field is rewritten from the calendar. Otherwise both are left as they were,
        /// so a half-typed date survives Enter.
        /// </summary>
        private void SetDateTimeTextValue(string value, Control cntrl)
        {
            DateTime parsedValue;
            if (DateTime.TryParseExact(value, "dd-MM-yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out parsedValue))
            {
                this.mcDate.SetDate(parsedValue);

                // The text is read back later with the dd-MM-yyyy parse, so Constant.dateFormat
                // must produce text the mask and that parse accept.
                cntrl.Text = mcDate.SelectionStart.ToString(Constant.dateFormat);
            }
        }

        #endregion

        #region Events
        /// <summary>
        /// The checks run in order, and the first failure shows one message and keeps the form
        /// open. They are: unparseable current start or end, start after end, prior start after
        /// prior end, then current start on or before prior end. Only when all pass are the four
        /// statics published and the form closed.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            string errorMsg = string.Empty;

            if (!DateTime.TryParseExact(dtCurrStDt.Text, "dd-MM-yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out stdt))
            {
                errorMsg = LngLbl.Get(MessageResource.BP02_01_EM33, LauncherScreen.ToolLanguage);
                Msg_Box.ShowOK(errorMsg);
                return;
            }
            if (!DateTime.TryParseExact(dtCurrEnDt.Text, "dd-MM-yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out endt))
            {
                errorMsg = LngLbl.Get(MessageResource.BP02_01_EM33, LauncherScreen.ToolLanguage);
                Msg_Box.ShowOK(errorMsg);
                return;
            }

            stdt = GetDateTimeFromTextValue(dtCurrStDt.Text).Date;
            endt = GetDateTimeFromTextValue(dtCurrEnDt.Text).Date;

            // The prior fields get no TryParseExact pre-check like the current ones. They are
            // disabled in the designer and filled by the constructor or the calendar, and
            // unparseable text there throws from GetDateTimeFromTextValue.
            DateTime pstdt = GetDateTimeFromTextValue(dtPrvStDt.Text).Date;
            DateTime pendt = GetDateTimeFromTextValue(dtPrvEnDt.Text).Date;

            if (stdt > endt)
            {
                errorMsg = LngLbl.Get(MessageResource.BP02_01_EM10, LauncherScreen.ToolLanguage);
                Msg_Box.ShowOK(errorMsg);
            }
            else if (pstdt > pendt)
            {
                errorMsg = LngLbl.Get(MessageResource.BP02_01_EM11, LauncherScreen.ToolLanguage);
                Msg_Box.ShowOK(errorMsg);
            }
            else if (stdt <= pendt)
            {
                errorMsg = LngLbl.Get(MessageResource.BP02_01_EM12, LauncherScreen.ToolLanguage);
                Msg_Box.ShowOK(errorMsg);
            }
            else
            {
                _CurrStartDate = stdt;
                _CurrEndDate = endt;
                _PrevStartDate = pstdt;
                _PrevEndDate = pendt;

                this.Close();
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // The statics need no reset here: ResetDates cleared them in the constructor and OK
            // never published, so a caller sees MinValue both there and in stdt and endt.
            stdt = DateTime.MinValue;
            endt = DateTime.MinValue;
            isCancelled = true;
            this.Close();
        }

        /// <summary>
        /// By Default Focus set on Start date Textbox
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CurrentStartEndDateForImportPrior_Load(object sender, EventArgs e)
        {
            // Marks the start field active so that a calendar pick or Enter before any click acts
            // on it.
            this._isStartDateSelected = true;
            this.dtCurrStDt.Focus();
        }

        /// <summary>
        /// Display the calenderbox by Sliding from left to Right
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ptDate_Click(object sender, EventArgs e)
        {
            DateCalenderIconClick(sender);
        }

        /// <summary>
        /// Start time to show the calender
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void timerShowCalender_Tick(object sender, EventArgs e)
        {
            TimerTickEvent(sender);
        }

        /// <summary>
        /// Selected Date from Monthcalender box set to Start/End date Text Boxes
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mcDate_DateSelected(object sender, DateRangeEventArgs e)
        {
            // MonthCalendar raises DateSelected for the user's explicit pick, while SetDate raises
            // DateChanged instead. So syncing the calendar from a field's text never writes back
            // into a field.
            MonthCalenderDateSelectAndSetFocus();
        }

        /// <summary>
        /// Handles KeyUp event on the date Textboxes
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dtPrvEnDt_KeyUp(object sender, KeyEventArgs e)
        {
            // Wired to KeyUp on all four date boxes, not only the prior end box.
            SetControlTextBoxOnKeyUP(e);
        }

        /// <summary>
        /// Set the date decrement or increment 1 year based on previous or next button click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnPreviousNextYear_Click(object sender, EventArgs e)
        {
            SetDateOnNextPreviousButtonClick(sender);
        }

        /// <summary>
        /// Select the Start Date Text
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CurrentStartEndDateForImportPrior_Shown(object sender, EventArgs e)
        {
            // BeginInvoke posts the selection to the message queue, so it runs after Shown
            // returns, once the form is visible and the start field has the focus requested in
            // Load.
            this.BeginInvoke((MethodInvoker)delegate
            {
                this.dtCurrStDt.SelectAll();
            });
        }

        private void dtTextBox_MouseDown(object sender, MouseEventArgs e)
        {
            SetControlOnTextBoxMouseDown(sender);
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // Snaps the form back to a narrow width at once, hiding the calendar area placed from
            // x 320, with no animation. This width is 323, while the timer's narrow limit is 329.
            // The active field is left unchanged.
            this.Width = 323;
            this.Update();
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Starts the widening and points the calendar at the field whose icon was clicked. Each
        /// call adds another Tick subscription before starting the timer; TimerTickEvent removes
        /// one subscription when a slide reaches its limit.
        /// </summary>
        private void DateCalenderIconClick(object sender)
        {
            this._timerSpeed = 5;
            this._timerSelectDate.Interval = 1;
            this._timerSelectDate.Tick += timerShowCalender_Tick;
            this._timerSelectDate.Start();

            // Matched by control Name. The two prior icons are disabled in the designer, so while
            // they stay disabled only the first two branches are reached from a click.
            if ((sender as PictureBox).Name.Equals(this.ptStartDate.Name))
            {
                this._isStartDateSelected = true;
                this._isEndDateSelected = false;
                this._isPriorStartDateSelected = false;
                this._isPriorEndDateSelected = false;

                // Only this branch checks the text length before parsing. In all four branches,
                // text that fails dd-MM-yyyy throws and the empty catch leaves the calendar on its
                // previous date.
                if (!string.IsNullOrEmpty(this.dtCurrStDt.Text) && this.dtCurrStDt.Text.Length >= 8)
                {
                    try
                    {
                        mcDate.SetDate(GetDateTimeFromTextValue(this.dtCurrStDt.Text));
                    }
                    catch { }
                }
                this.dtCurrStDt.Focus();
                this.dtCurrStDt.SelectionStart = 0;
                this.dtCurrStDt.SelectionLength = this.dtCurrStDt.Text.Length;
                (sender as PictureBox).Tag = true;
                // Tag true makes each tick widen the form. Setting it after Start still works
                // because a Windows Forms timer ticks on the UI thread, only after this handler
                // returns.
                this._timerSelectDate.Tag = true;
            }
            else if ((sender as PictureBox).Name.Equals(this.ptEndDate.Name))
            {
                this._isStartDateSelected = false;
                this._isEndDateSelected = true;
                this._isPriorStartDateSelected = false;
                this._isPriorEndDateSelected = false;
                try
                {
                    this.mcDate.SetDate(GetDateTimeFromTextValue(this.dtCurrEnDt.Text));
                }
                catch { }
                this.dtCurrEnDt.Focus();
                this.dtCurrEnDt.SelectionStart = 0;
                this.dtCurrEnDt.SelectionLength = this.dtCurrEnDt.Text.Length;
                (sender as PictureBox).Tag = true;
                this._timerSelectDate.Tag = true;
            }
            else if ((sender as PictureBox).Name.Equals(this.ptPriorStartDate.Name))
            {
                this._isStartDateSelected = false;
                this._isEndDateSelected = false;
                this._isPriorStartDateSelected = true;
                this._isPriorEndDateSelected = false;

                try
                {
                    this.mcDate.SetDate(GetDateTimeFromTextValue(this.dtPrvStDt.Text));
                }
                catch { }
                this.dtPrvStDt.Focus();
                this.dtPrvStDt.SelectionStart = 0;
                this.dtPrvStDt.SelectionLength = this.dtPrvStDt.Text.Length;
                (sender as PictureBox).Tag = true;
                this._timerSelectDate.Tag = true;
            }
            else if ((sender as PictureBox).Name.Equals(this.ptPriorEndDate.Name))
            {
                this._isStartDateSelected = false;
                this._isEndDateSelected = false;
                this._isPriorStartDateSelected = false;
                this._isPriorEndDateSelected = true;
                try
                {
                    this.mcDate.SetDate(GetDateTimeFromTextValue(this.dtPrvEnDt.Text));
                }
                catch { }
                this.dtPrvEnDt.Focus();
                this.dtPrvEnDt.SelectionStart = 0;
                this.dtPrvEnDt.SelectionLength = this.dtPrvEnDt.Text.Length;
                (sender as PictureBox).Tag = true;
                this._timerSelectDate.Tag = true;
            }
        }

        /// <summary>
        /// Each tick moves the width by 5 toward 576 (Tag true) or 329 (Tag false). The limit test
        /// uses _timerSpeed, which runs 5, 20, 35 and so on. Widening from 329 takes thirteen steps
        /// to 394, where 394 + 200 exceeds 576. It then snaps to 576, stops and unsubscribes.
        /// </summary>
        private void TimerTickEvent(object sender)
        {
            if ((sender as Timer).Tag != null && (bool)(sender as Timer).Tag)
            {
                if ((this.Width + _timerSpeed > 576) == false)
                {
                    this.Size = new Size(this.Width + 5, this.Height);
                }
                else
                {
                    this.Size = new Size(576, this.Height);
                    (sender as Timer).Stop();
                    (sender as Timer).Tick -= timerShowCalender_Tick;
                }
            }
            // Collapsing reuses the speed the expansion left, 215 in the example above. From 576
            // it steps to 571, then 566, and on the third tick 566 - 245 falls below 329, so it
            // snaps there and stops.
            if ((sender as Timer).Tag != null && !(bool)(sender as Timer).Tag)
            {
                if ((this.Width - _timerSpeed < 329) == false)
                {
                    this.Size = new Size(this.Width - 5, this.Height);
                }
                else
                {
                    this.Size = new Size(329, this.Height);
                    (sender as Timer).Stop();
                    (sender as Timer).Tick -= timerShowCalender_Tick;
                }
            }

            // Never reset here: only DateCalenderIconClick sets it back to 5, so a collapse
            // continues from the speed the expansion reached.
            _timerSpeed = _timerSpeed + 15;
        }

        /// <summary>
        /// Writes the picked day into the active field, narrows the form and advances the active
        /// flag one step along start, end, prior start, prior end. From prior end the flag stays
        /// there and focus moves to OK.
        /// </summary>
        private void MonthCalenderDateSelectAndSetFocus()
        {
            if (this._isStartDateSelected)
            {
                SelectDateAndSetNextControl(this.dtCurrStDt, this.dtCurrEnDt);

                this._isStartDateSelected = false;
                this._isEndDateSelected = true;
                this._isPriorStartDateSelected = false;
                this._isPriorEndDateSelected = false;
            }
            else if (this._isEndDateSelected)
            {
                SelectDateAndSetNextControl(this.dtCurrEnDt, this.dtPrvStDt);

                this._isStartDateSelected = false;
                this._isEndDateSelected = false;
                this._isPriorStartDateSelected = true;
                this._isPriorEndDateSelected = false;
            }
            else if (this._isPriorStartDateSelected)
            {
                SelectDateAndSetNextControl(this.dtPrvStDt, this.dtPrvEnDt);

                this._isStartDateSelected = false;
                this._isEndDateSelected = false;
                this._isPriorStartDateSelected = false;
                this._isPriorEndDateSelected = true;
            }
            else if (this._isPriorEndDateSelected)
            {
                // Passing the same box as next keeps the prior end active; the btnOk.Focus call
                // below then takes the focus away from it.
                SelectDateAndSetNextControl(this.dtPrvEnDt, this.dtPrvEnDt);

                this._isStartDateSelected = false;
                this._isEndDateSelected = false;
                this._isPriorStartDateSelected = false;
                this._isPriorEndDateSelected = true;

                this.btnOk.Focus();
            }
        }

        /// <summary>
        /// Escape cancels from any date box. Enter normalizes the active field through the calendar
        /// and moves focus one field along, in the same order a calendar pick follows, ending on
        /// OK. Unlike a calendar pick, it does not narrow the form.
        /// </summary>
        private void SetControlTextBoxOnKeyUP(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                this.btnCancel.PerformClick();
            }

            if (e.KeyCode == Keys.Return)
            {
                string strDate = string.Empty;
                if (this._isStartDateSelected)
                {
                    this._isStartDateSelected = false;
                    this._isEndDateSelected = true;
                    this._isPriorStartDateSelected = false;
                    this._isPriorEndDateSelected = false;

                    this.SetDateTimeTextValue(this.dtCurrStDt.Text, this.dtCurrStDt);
                    this.dtCurrEnDt.Focus();
                    this.dtCurrEnDt.SelectAll();
                }
                else if (this._isEndDateSelected)
                {
                    this._isStartDateSelected = false;
                    this._isEndDateSelected = false;
                    this._isPriorStartDateSelected = true;
                    this._isPriorEndDateSelected = false;

                    SetDateTimeTextValue(this.dtCurrEnDt.Text, this.dtCurrEnDt);
                    this.dtPrvStDt.Focus();
                    this.dtPrvStDt.SelectAll();
                }
                else if (this._isPriorStartDateSelected)
                {
                    this._isStartDateSelected = false;
                    this._isEndDateSelected = false;
                    this._isPriorStartDateSelected = false;
                    this._isPriorEndDateSelected = true;

                    SetDateTimeTextValue(this.dtPrvStDt.Text, this.dtPrvStDt);
                    this.dtPrvEnDt.Focus();
                    this.dtPrvEnDt.SelectAll();
                }
                else if (this._isPriorEndDateSelected)
                {
                    this._isStartDateSelected = false;
                    this._isEndDateSelected = false;
                    this._isPriorStartDateSelected = false;
                    this._isPriorEndDateSelected = true;

                    SetDateTimeTextValue(this.dtPrvEnDt.Text, this.dtPrvEnDt);
                    this.dtPrvEnDt.Focus();
                    this.btnOk.Focus();
                }
            }
        }

        /// <summary>
        /// Clicking a date box makes it the active field and moves the calendar to its date if the
        /// text parses. Unparseable text leaves the calendar where it was. The form width is not
        /// changed, so the calendar only follows along if it is already showing.
        /// </summary>
        private void SetControlOnTextBoxMouseDown(object sender)
        {
            if ((sender as MaskedTextBox).Equals(this.dtCurrStDt))
            {
                this._isStartDateSelected = true;
                this._isEndDateSelected = false;
                this._isPriorStartDateSelected = false;
                this._isPriorEndDateSelected = false;

                try
                {
                    this.mcDate.SetDate(GetDateTimeFromTextValue(this.dtCurrStDt.Text));
                }
                catch { }
            }
            else if ((sender as MaskedTextBox).Equals(this.dtCurrEnDt))
            {
                this._isStartDateSelected = false;
                this._isEndDateSelected = true;
                this._isPriorStartDateSelected = false;
                this._isPriorEndDateSelected = false;
                try
                {
                    this.mcDate.SetDate(GetDateTimeFromTextValue(this.dtCurrEnDt.Text));
                }
                catch { }
            }
            else if ((sender as MaskedTextBox).Equals(this.dtPrvStDt))
            {
                this._isStartDateSelected = false;
                this._isEndDateSelected = false;
                this._isPriorStartDateSelected = true;
                this._isPriorEndDateSelected = false;

                try
                {
                    this.mcDate.SetDate(GetDateTimeFromTextValue(this.dtPrvStDt.Text));
                }
                catch { }
            }
            else if ((sender as MaskedTextBox).Equals(this.dtPrvEnDt))
            {
                this._isStartDateSelected = false;
                this._isEndDateSelected = false;
                this._isPriorStartDateSelected = false;
                this._isPriorEndDateSelected = true;
                try
                {
                    this.mcDate.SetDate(GetDateTimeFromTextValue(this.dtPrvEnDt.Text));
                }
                catch { }
            }
        }

        /// <summary>
        /// Besides filling the field and moving focus, this starts the collapse. The Tag is set to
        /// false after Start, which is fine because ticks run on the UI thread only after this
        /// method returns.
        /// </summary>
        private void SelectDateAndSetNextControl(MaskedTextBox currentControl, MaskedTextBox nextControl)
        {
            string strDate = string.Empty;
            if (this.mcDate != null)
            {
                strDate = this.mcDate.SelectionStart.ToString(Constant.dateFormat);
                currentControl.Text = strDate;
                this._timerSelectDate.Interval = 1;
                this._timerSelectDate.Tick += timerShowCalender_Tick;
                this._timerSelectDate.Start();
                nextControl.Focus();
                nextControl.SelectionLength = nextControl.Text.Length;
                this._timerSelectDate.Tag = false;
            }
        }

        /// <summary>
        /// Moves the calendar one year back or forward and copies the new date into the active
        /// field. AddYears clamps leap days, so 29-02-2024 steps back to 28-02-2023. If SetDate
        /// throws because the date is beyond the calendar's MinDate or MaxDate, the empty catch
        /// skips the field update.
        /// </summary>
        private void SetDateOnNextPreviousButtonClick(object sender)
        {
            try
            {
                if ((sender as Button).Equals(btnPreviousYear))
                {
                    string strDate = string.Empty;
                    if (this.mcDate != null)
                    {
                        this.mcDate.SetDate(this.mcDate.SelectionStart.AddYears(-1));
                        strDate = this.mcDate.SelectionStart.ToString(Constant.dateFormat);

                    }
                    // When no flag is set, which is possible only before Load, the calendar moves
                    // but no field is written.
                    if (this._isStartDateSelected)
                    {
                        this.dtCurrStDt.Text = strDate;
                    }
                    else if (this._isEndDateSelected)
                    {
                        this.dtCurrEnDt.Text = strDate;
                    }
                    else if (this._isPriorStartDateSelected)
                    {
                        this.dtPrvStDt.Text = strDate;
                    }
                    else if (this._isPriorEndDateSelected)
                    {
                        this.dtPrvEnDt.Text = strDate;
                    }
                }
                else
                {
                    // Any sender other than btnPreviousYear is handled as the next-year button.
                    string strDate = string.Empty;
                    if (this.mcDate != null)
                    {
                        this.mcDate.SetDate(this.mcDate.SelectionStart.AddYears(1));
                        strDate = this.mcDate.SelectionStart.ToString(Constant.dateFormat);
                    }
                    if (this._isStartDateSelected)
                    {
                        this.dtCurrStDt.Text = strDate;
                    }
                    else if (this._isEndDateSelected)
                    {
                        this.dtCurrEnDt.Text = strDate;
                    }
                    else if (this._isPriorStartDateSelected)
                    {
                        this.dtPrvStDt.Text = strDate;
                    }
                    else if (this._isPriorEndDateSelected)
                    {
                        this.dtPrvEnDt.Text = strDate;
                    }
                }
            }
            catch { }
        }

        #endregion

        /// <summary>
        /// Clears the shared results. Every constructor calls it, and because it is public a caller
        /// can clear stale dates before reading them.
        /// </summary>
        public static void ResetDates()
        {
            _CurrStartDate = DateTime.MinValue;
            _CurrEndDate = DateTime.MinValue;
            _PrevStartDate = DateTime.MinValue;
            _PrevEndDate = DateTime.MinValue;
        }

    }
}
