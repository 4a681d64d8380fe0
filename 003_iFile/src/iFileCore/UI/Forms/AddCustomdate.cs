/*
 * Shows a small dialog for entering a custom start and end date, which on submit is added to, or
 * edited in, the date placeholders of one layout or of all root layouts on an Excel worksheet. The
 * constructor captures the worksheet, the clicked cell's column and row and the add/edit mode,
 * then pre-fills the date boxes. btnSubmit_Click validates both dates, unlocks the sheet, passes
 * each target layout to CustomDateEditor (AddDateToLayout or EditDateInLayout), swaps in date
 * formulas when the range matches the previous or previous-to-previous period, resizes table
 * placeholders and locks the sheet again. CustomDateEditor.prevStDt and prevEndDt are static state
 * read in edit mode and cleared after a submit. The other handlers widen the form to reveal a
 * month calendar and write picked dates into whichever box _isStartDateSelected marks as active.
 */
using iFile.iFileCore.Classes;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Worksheet = Microsoft.Office.Interop.Excel.Worksheet;
using iFile.iFileCustom.Utility;

namespace iFile.iFileCore.UI.Forms
{
    /// <summary>
    /// The form opens 282 pixels wide with the calendar controls placed beyond that width, so they
    /// come into view only when the timer handlers widen the form to 480.
    /// </summary>
    public class AddCustomdate : iFile.iFileCustom.UI.Forms.BaseForm
    {
        #region Constructor
        /// <summary>
        /// ws is the sheet whose layouts are changed, col and row locate the clicked cell used to
        /// find the selected layout, IsEdit switches submit from adding to editing, and IsRestated
        /// hides the submit button and the layout scope options so no submit is offered.
        /// </summary>
        public AddCustomdate(ref Worksheet ws, string col, int row, Boolean IsEdit, Boolean IsRestated)
        {
            InitializeComponent();
            this.IntializeValuesCommon();
           
            if (!IsRestated)
            {
                btnSubmit.Visible = true;
                rdSelectedLayout.Visible = true;
                rbAllLayout.Visible = true;
                
                if (!IsEdit)
                {
                    // New dates start from the current period, formatted dd/MM/yyyy to match the
                    // mask's day-month-year order.
                    txtStartDate.Text = GetPlaceholderValue.GlobalCurrentStartDate().ToString("dd/MM/yyyy");
                    txtEndDate.Text = GetPlaceholderValue.GlobalCurrentEndDate().ToString("dd/MM/yyyy");
                }
                else
                {
                    // In edit mode the boxes show the range being replaced, read from
                    // CustomDateEditor's static fields, which btnSubmit_Click clears after it
                    // applies the edit.
                    txtStartDate.Text = CustomDateEditor.prevStDt;
                    txtEndDate.Text = CustomDateEditor.prevEndDt;
                }

                // Checking this raises rdoPrev_CheckedChanged, which replaces both boxes with the
                // previous-year dates and makes them read-only.
                rdoPrev.Checked = true;

                // A MinValue end date means there is no previous-to-previous period, so its option
                // is hidden; btnSubmit_Click uses the same MinValue test before matching that
                // period.
                if (GetPlaceholderValue.GlobalPreviousToPreviousEndDate() == DateTime.MinValue)
                {
                    rdoPrevToPrev.Visible = false;
                }
            }
            else
            {
                btnSubmit.Visible = false;
                rdSelectedLayout.Visible = false;
                rbAllLayout.Visible = false;


            }

            // _currws holds the reference passed by ref; later calls pass ref _currws, so any
            // replacement they make lands in this field, not in the caller's variable.
            _currws = ws;
            _row = row;
            _col = col;
            _IsEdit = IsEdit;
           
        }
        #endregion

        #region Global Variable
        /// <summary>
        /// _row and _col locate the cell the dialog was opened from; GetLayoutForCell uses them to
        /// pick the target layout.
        /// </summary>
        private int _row;
        private string _col;
        private Worksheet _currws;
        /// <summary>
        /// Selects EditDateInLayout instead of AddDateToLayout in btnSubmit_Click.
        /// </summary>
        private Boolean _IsEdit = false;

        #endregion

        #region Events

        /// <summary>
        /// Validates both boxes, refuses a range that ends before it starts or equals the current
        /// period, writes the dates into the selected layout or every root layout, and closes the
        /// form only if no step returned early. Dates are normalized to dd/MM/yyyy strings before
        /// they are compared, so differently padded texts of the same day compare equal.
        /// </summary>
        private void btnSubmit_Click(object sender, EventArgs e)
        {
            DateTime myDate,myDate1;
            // Accepted dates run from 1900-01-01 to 2050-12-31 inclusive, the same range as the
            // calendar's MinDate and MaxDate.
            DateTime minDate = Convert.ToDateTime("01/01/1900");
            DateTime maxDate = new DateTime(2050, 12, 31);
            int year0; int year1;
            if (!DateTime.TryParse(txtStartDate.Text, out myDate))
            {
                // The 00-00-0000 mask keeps the dashes in the text, so bui[1] and bui[2] are the
                // month and year parts.
                string[] bui = txtStartDate.Text.Split('-');
                if (int.TryParse(bui[1], out year0))
                {
                    if (int.TryParse(bui[2], out year1))
                    {
                        // When month and year parts are numeric and the year is from 1900 to 2049,
                        // a failed repeated TryParse returns without a message; every other
                        // unparsable start date falls to the error message.
                        if ((year1 >= 1900) && (year1 < 2050))
                        {
                            if (!DateTime.TryParse(txtStartDate.Text, out myDate))
                                return;
                        }
                    }
                }
                MsgBox.Show(String.Format(MessageResource.BP02_01_EM33, "Custom Start Date"), MessageBoxIcon.Error);
                return;
            }

            // This block parses the end date into myDate1, so the start range check that follows
            // tests the start date held in myDate.
            string[] vom = txtEndDate.Text.Split('-');
            // Here the year bound includes 2050, while the start check stops at 2049; an
            // unparsable end date outside these cases falls through to the TryParse below, which
            // reports the error.
            if (int.TryParse(vom[1], out year0))
            {
                if (int.TryParse(vom[2], out year1))
                {
                    if ((year1 >= 1900) && (year1 <= 2050))
                    {
                        if (!DateTime.TryParse(txtEndDate.Text, out myDate1))
                            return;
                    }
                }
            }

            if ((myDate < minDate) || (myDate > maxDate))
            {
                MsgBox.Show(String.Format(MessageResource.BP02_01_EM33, "Custom Start Date"), MessageBoxIcon.Error);
                return;
            }

            if (!DateTime.TryParse(txtEndDate.Text, out myDate1))
            {
                MsgBox.Show(String.Format(MessageResource.BP02_01_EM33, "Custom End Date"), MessageBoxIcon.Error);
                return;
            }

            if ((myDate1 < minDate) || (myDate1 > maxDate))
            {
                MsgBox.Show(String.Format(MessageResource.BP02_01_EM33, "Custom End Date"), MessageBoxIcon.Error);
                return;
            }

            // Both texts have already parsed with TryParse under the same culture, so these
            // Convert.ToDateTime calls do not fail here.
            if (Convert.ToDateTime(txtEndDate.Text) < Convert.ToDateTime(txtStartDate.Text))
            {
                MsgBox.Show(MessageResource.BP03_01_EM01, MessageBoxIcon.Error);
            }
            else
            {
                // Submitting exactly the current period, compared as dd/MM/yyyy strings, is
                // refused with BP03_01_EM02.
                string CyStDt = GetPlaceholderValue.GlobalCurrentStartDate().ToString("dd/MM/yyyy");
                string CyEndDt = GetPlaceholderValue.GlobalCurrentEndDate().ToString("dd/MM/yyyy");

                if (CyEndDt == Convert.ToDateTime(txtEndDate.Text).ToString("dd/MM/yyyy") && CyStDt == Convert.ToDateTime(txtStartDate.Text).ToString("dd/MM/yyyy"))
                {
                    MsgBox.Show(MessageResource.BP03_01_EM02, MessageBoxIcon.Error);
                }
                else
                {
                    // The sheet is unlocked before any layout is changed and locked again at the
                    // end, also when an error message returns early.
                    Startup.UnlockAllSheets(_currws.Name);
                    try
                    {

                    LayoutEditorBL layoutEditorBL = new LayoutEditorBL();
                    CustomDateEditor customDateEditor = new CustomDateEditor();
                    List<LayoutDetails> LayoutDetail = null;
                    // edtStartDate and edtEndDate are what gets written and may be replaced by
                    // date formulas below; newStDt and newEndDt keep the plain dates for the
                    // period comparisons and for SetRestatedInLayout.
                    string edtStartDate = Convert.ToDateTime(txtStartDate.Text).ToString("dd/MM/yyyy");
                    string edtEndDate = Convert.ToDateTime(txtEndDate.Text).ToString("dd/MM/yyyy");
                    string newStDt = Convert.ToDateTime(txtStartDate.Text).ToString("dd/MM/yyyy");
                    string newEndDt = Convert.ToDateTime(txtEndDate.Text).ToString("dd/MM/yyyy");

                    if (rbAllLayout.Checked)
                    {
                        string layoutType = null;
                        // In edit mode the layout type is computed once from the clicked cell's
                        // layout and then used when editing every root layout.
                        if (_IsEdit)
                        {
                            LayoutDetail = layoutEditorBL.GetLayoutDetailsFromSheet(_currws.Name, false);
                            LayoutDetails editedLayout = layoutEditorBL.GetLayoutForCell(_col, _row, ref LayoutDetail);

                            layoutEditorBL.GetLayoutDetailsFromLayoutCordinates(ref _currws, ref editedLayout, true);
                            layoutType = GroupCompanyEditor.GetLayoutTypeGroupCompany(_col, editedLayout, _currws);
                        }

                        LayoutDetail = null;
                        // The root layouts are reversed, so the loop visits them in the opposite
                        // order from the one GetRootLayoutDetail returns.
                        LayoutDetail = layoutEditorBL.GetRootLayoutDetail(_currws, true);
                        LayoutDetail.Reverse();

                        for (int layout = 0; layout < LayoutDetail.Count; layout++)
                        {
                            LayoutDetails Layout = LayoutDetail[layout];
                            if (!_IsEdit)
                            {
                                bool isRestated = false;
                                // A range equal to the global previous period is written as the
                                // Previous StartDate and EndDate formulas and marked restated if
                                // that year is restated; the previous-to-previous period is tested
                                // only when it exists.
                                if (newEndDt == GetPlaceholderValue.GlobalPreviousEndDate().ToString("dd/MM/yyyy") && newStDt == GetPlaceholderValue.GlobalPreviousStartDate().ToString("dd/MM/yyyy"))
                                {
                                    if (CommonData._IsPrevYearRestated)
                                    {
                                        isRestated = true;
                                    }
                                    // These are not reset between iterations, but because newStDt
                                    // and newEndDt never change, each layout gets the same values.
                                    edtStartDate = GetPlaceholderValue.GlobalDateFormula("Previous StartDate");
                                    edtEndDate = GetPlaceholderValue.GlobalDateFormula("Previous EndDate");
                                }
                                else
                                {
                                    if (GetPlaceholderValue.GlobalPreviousToPreviousEndDate() != DateTime.MinValue)
                                    {
                                        if (newEndDt == GetPlaceholderValue.GlobalPreviousToPreviousEndDate().ToString("dd/MM/yyyy") && newStDt == GetPlaceholderValue.GlobalPreviousToPreviousStartDate().ToString("dd/MM/yyyy"))
                                        {
                                            if (CommonData._IsPrevToPrevYearRestated)
                                            {
                                                isRestated = true;
                                            }
                                            edtStartDate = GetPlaceholderValue.GlobalDateFormula("PrevToPrev StartDate");
                                            edtEndDate = GetPlaceholderValue.GlobalDateFormula("PrevToPrev EndDate");
                                        }
                                    }
                                }

                                customDateEditor.AddDateToLayout(edtStartDate, edtEndDate, Layout, _currws, null, out int delRows, false);

                                // Restated marking needs both the period's own flag and
                                // CommonData._IsRestated; the layout's coordinates are reloaded
                                // after AddDateToLayout so SetRestatedInLayout works on its
                                // current position.
                                if (isRestated && CommonData._IsRestated)
                                {
                                    layoutEditorBL.GetLayoutDetailsFromLayoutCordinates(ref _currws, ref Layout, true);
                                    customDateEditor.SetRestatedInLayout(newStDt, newEndDt, _currws, Layout, null, false);
                                }
                            }
                            else
                            {

                                // Replaces the old range held in CustomDateEditor.prevStDt and
                                // prevEndDt with the new one, in every layout.
                                customDateEditor.EditDateInLayout(edtStartDate, edtEndDate, CustomDateEditor.prevStDt, CustomDateEditor.prevEndDt, Layout, _currws, layoutType);
                            }

                        }


                        // Cleared once all layouts are done; the next edit-mode dialog reads these
                        // fields for its boxes.
                        CustomDateEditor.prevStDt = null;
                        CustomDateEditor.prevEndDt = null;
                    }
                    else
                    {
                        // Only the layout under the clicked cell is changed, with its coordinates
                        // loaded from the sheet before use.
                        LayoutDetail = layoutEditorBL.GetLayoutDetailsFromSheet(_currws.Name, false);
                        LayoutDetails Layout = layoutEditorBL.GetLayoutForCell(_col, _row, ref LayoutDetail);
                        layoutEditorBL.GetLayoutDetailsFromLayoutCordinates(ref _currws, ref Layout, true);
                        if (!_IsEdit)
                        {
                            bool iterFlag1 = false, iterFlag2 = false;
                            bool isFound;
                            // The add is refused only when the range's placeholder is found in
                            // both the Consolidated and the Separate part; presence in just one of
                            // them still proceeds.
                            if (CustomDateEditor.IsDatePlaceholderPresentInLayout(newStDt, newEndDt, _currws, Layout, "Consolidated", out isFound))
                            {
                                iterFlag1 = true;
                            }
                            if (CustomDateEditor.IsDatePlaceholderPresentInLayout(newStDt, newEndDt, _currws, Layout, "Separate", out isFound))
                            {
                                iterFlag2 = true;
                            }
                            if (iterFlag1 && iterFlag2)
                            {
                                MsgBox.Show(MessageResource.BP03_01_EM02, MessageBoxIcon.Error);
                                return;
                            }
                            bool isRestated = false;
                            if (newEndDt == GetPlaceholderValue.GlobalPreviousEndDate().ToString("dd/MM/yyyy") && newStDt == GetPlaceholderValue.GlobalPreviousStartDate().ToString("dd/MM/yyyy"))
                            {
                                if (CommonData._IsPrevYearRestated)
                                {
                                    isRestated = true;
                                }
                                edtStartDate = GetPlaceholderValue.GlobalDateFormula("Previous StartDate");
                                edtEndDate = GetPlaceholderValue.GlobalDateFormula("Previous EndDate");
                            }
                            else
                            {
                                if (GetPlaceholderValue.GlobalPreviousToPreviousEndDate() != DateTime.MinValue)
                                {
                                    if (newEndDt == GetPlaceholderValue.GlobalPreviousToPreviousEndDate().ToString("dd/MM/yyyy") && newStDt == GetPlaceholderValue.GlobalPreviousToPreviousStartDate().ToString("dd/MM/yyyy"))
                                    {
                                        if (CommonData._IsPrevToPrevYearRestated)
                                        {
                                            isRestated = true;
                                        }
                                        edtStartDate = GetPlaceholderValue.GlobalDateFormula("PrevToPrev StartDate");
                                        edtEndDate = GetPlaceholderValue.GlobalDateFormula("PrevToPrev EndDate");
                                    }
                                }
                            }
                            customDateEditor.AddDateToLayout(edtStartDate, edtEndDate, Layout, _currws, null, out int delRows, false);

                            if (isRestated && CommonData._IsRestated)
                            {
                                // The layout is fetched again by the same cell from the list
                                // loaded before AddDateToLayout.
                                Layout = layoutEditorBL.GetLayoutForCell(_col, _row, ref LayoutDetail);
                                customDateEditor.SetRestatedInLayout(newStDt, newEndDt, _currws, Layout, null, false);
                            }
                        }
                        else
                        {
                            // The layout type comes from this layout at the clicked column.
                            string layoutType = GroupCompanyEditor.GetLayoutTypeGroupCompany(_col, Layout, _currws);
                            customDateEditor.EditDateInLayout(edtStartDate, edtEndDate, CustomDateEditor.prevStDt, CustomDateEditor.prevEndDt, Layout, _currws, layoutType);
                        }

                        CustomDateEditor.prevStDt = null;
                        CustomDateEditor.prevEndDt = null;
                    }

                    SheetEditorBL bL = new SheetEditorBL();
                    // After any change, table placeholders are resized for the whole sheet; extra
                    // row fitting runs only for sheets whose ExtendedLink is listed in
                    // CommonData._AdjSheetWidth.
                    var sheetDetails = bL.GetSheetDetails(_currws.Name, true, true);
                    CommonData.ResizeTablePlaceholdersWithLinkDataInstructions(sheetDetails, _currws);
                    if (CommonData._AdjSheetWidth != null && CommonData._AdjSheetWidth.Count > 0)
                    {
                        if (CommonData._AdjSheetWidth.Contains(sheetDetails.ExtendedLink))
                        {
                            if (sheetDetails.Layouts != null && sheetDetails.Layouts.Count > 0)
                            {
                                for (int i = 0; i < sheetDetails.Layouts.Count; i++)
                                {
                                    LayoutDetails layout = sheetDetails.Layouts[i];
                                    if (layout != null)
                                    {
                                        // Each layout with a #DOM# placeholder in its left region
                                        // has the row of its #PRIM# top placeholder auto-fitted.
                                        if (layout.GetPlaceholderInRegion("#DOM#", PlaceholderType.Left).Count > 0)
                                        {
                                            Placeholder primPlaceholder = layout.TopPlaceholders().Find(p => p.PlaceholderId == "#PRIM#");
                                            _currws.Range[primPlaceholder.StartCol + primPlaceholder.StartRow].EntireRow.AutoFit();
                                        }
                                    }
                                }
                            }
                        }
                    }
                    }
                    finally
                    {
                        Startup.LockAllSheets(_currws.Name);
                    }
                    // Reached only when no branch returned early, so a refused add leaves the
                    // dialog open.
                    this.Close();
                }
            }
        }
        #endregion

        #region Controls

        /// <summary>
        /// Animates the form's width: Tag true means widen to 480 to show the calendar, false means
        /// narrow to 244.
        /// </summary>
        private Timer _timerSelectDate = new Timer();
        /// <summary>
        /// Grows by 15 per tick and only affects when the animation stops; the width itself moves 5
        /// pixels per tick.
        /// </summary>
        private int _timerSpeed = 5;
        /// <summary>
        /// Marks which box the calendar, the year buttons and the Enter key write to; set to true
        /// on load.
        /// </summary>
        private Boolean _isStartDateSelected = false;

        /// <summary>
        /// Starts widening the form and makes the matching box active with its text selected. The
        /// tick handler is attached here and detached by the tick handler itself when the animation
        /// ends.
        /// </summary>
        private void ptDate_Click(object sender, EventArgs e)
        {
            _timerSpeed = 5;
            _timerSelectDate.Interval = 1;
            _timerSelectDate.Tick += new EventHandler(timerShowCalender_Tick);
            _timerSelectDate.Start();
            if ((sender as PictureBox).Name.Equals(ptStartDate.Name))
            {
                _isStartDateSelected = true;
                txtStartDate.Focus();
                txtStartDate.SelectionLength = txtStartDate.Text.Length;
                (sender as PictureBox).Tag = true;
                _timerSelectDate.Tag = true;
            }
            else
            {
                _isStartDateSelected = false;
                this.txtEndDate.Focus();
                this.txtEndDate.SelectionLength = this.txtEndDate.Text.Length;
                (sender as PictureBox).Tag = true;
                _timerSelectDate.Tag = true;
            }
        }

        /// <summary>
        /// The stop test uses the growing _timerSpeed, which starts at 5 and becomes 20, 35, 50 and
        /// so on; for example, at width 400 with _timerSpeed 95, 400 + 95 exceeds 480, so the form
        /// snaps straight to 480 and the timer stops and unsubscribes.
        /// </summary>
        private void timerShowCalender_Tick(object sender, EventArgs e)
        {
            if ((sender as Timer).Tag != null && (bool)(sender as Timer).Tag)
            {
                if (this.Width + _timerSpeed <= 480)
                    Size = new Size(this.Width + 5, this.Height);
                else
                {
                    Size = new Size(480, this.Height);
                    (sender as Timer).Stop();
                    (sender as Timer).Tick -= new EventHandler(timerShowCalender_Tick);
                }
            }

            if ((sender as Timer).Tag != null && !(bool)(sender as Timer).Tag)
            {
                // Narrowing mirrors widening: once width minus _timerSpeed would fall below 244,
                // the width snaps to 244 and the timer stops.
                if (this.Width - _timerSpeed >= 244)
                    Size = new Size(this.Width - 5, this.Height);
                else
                {
                    Size = new Size(244, this.Height);
                    (sender as Timer).Stop();
                    (sender as Timer).Tick -= new EventHandler(timerShowCalender_Tick);
                }
            }
            // Incremented after both checks, so each later tick tests against a larger step.
            _timerSpeed += 15;
        }

        /// <summary>
        /// Writes the picked day to the active box in the format named by the dateFormat app
        /// setting, then starts narrowing the form. Tag is set after Start, which still works
        /// because a Windows Forms timer raises Tick on the UI thread only after this handler
        /// returns.
        /// </summary>
        private void mcDate_DateSelected(object sender, DateRangeEventArgs e)
        {
            if (_isStartDateSelected)
            {
                string date = string.Empty;
                if (mcDate != null)
                {
                    date = mcDate.SelectionStart.ToString(ConfigurationManager.AppSettings["dateFormat"]);
                    txtStartDate.Text = date;
                    _timerSelectDate.Interval = 1;
                    _timerSelectDate.Tick += new EventHandler(timerShowCalender_Tick);
                    _timerSelectDate.Start();
                    // Focus moves to the end box in both branches, but _isStartDateSelected is
                    // left as it was.
                    this.txtEndDate.Focus();
                    this.txtEndDate.SelectionLength = this.txtEndDate.Text.Length;
                    _timerSelectDate.Tag = false;
                }
            }
            else
            {
                if (!_isStartDateSelected)
                {
                    string date = string.Empty;
                    if (mcDate != null)
                    {
                        date = mcDate.SelectionStart.ToString(ConfigurationManager.AppSettings["dateFormat"]);
                        txtEndDate.Text = date;
                        _timerSelectDate.Interval = 1;
                        _timerSelectDate.Tick += new EventHandler(timerShowCalender_Tick);
                        _timerSelectDate.Start();
                        this.txtEndDate.Focus();
                        this.txtEndDate.SelectionLength = this.txtEndDate.Text.Length;
                        _timerSelectDate.Tag = false;
                    }
                }
            }
        }

        /// <summary>
        /// Moves the calendar selection one year back or forward and copies it into the active box.
        /// A result outside the calendar's 1900 to 2050 range makes SetDate throw, and the empty
        /// catch leaves the box unchanged.
        /// </summary>
        private void btnYear_Click(object sender, EventArgs e)
        {
            try
            {
                if (_isStartDateSelected)
                {
                    string date = string.Empty;
                    if (mcDate != null)
                    {
                        // AddYears keeps the month and day, except that 29 February becomes 28
                        // February in a non-leap year.
                        if ((sender as Button).Equals(btnPreviousYear))
                            mcDate.SetDate(mcDate.SelectionStart.AddYears(-1));
                        else
                            mcDate.SetDate(mcDate.SelectionStart.AddYears(1));

                        date = mcDate.SelectionStart.ToString(ConfigurationManager.AppSettings["dateFormat"]);
                        txtStartDate.Text = date;
                    }
                }
                else
                {
                    if (!_isStartDateSelected)
                    {
                        string date = string.Empty;
                        if (mcDate != null)
                        {
                            if ((sender as Button).Equals(btnPreviousYear))
                                mcDate.SetDate(mcDate.SelectionStart.AddYears(-1));
                            else
                                mcDate.SetDate(mcDate.SelectionStart.AddYears(1));

                            date = mcDate.SelectionStart.ToString(ConfigurationManager.AppSettings["dateFormat"]);
                            txtEndDate.Text = date;
                        }
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Escape closes the dialog. Enter checks both boxes again (from 1900-01-01 up to but not
        /// including 2050-12-31, end not before start) and returns silently on any failure;
        /// otherwise it moves the calendar to the active box's date and rewrites that box.
        /// </summary>
        private void txtStartEndDate_KeyUp(object sender, KeyEventArgs e)
        {
            DateTime mydate = new DateTime();

            if (e.KeyCode == Keys.Escape)
            {
                this.Close();
            }

            if (e.KeyCode == Keys.Return)
            {
                string date = string.Empty;
                DateTime minDate = Convert.ToDateTime("01/01/1900");
                DateTime maxDate = new DateTime(2050, 12, 31);

                DateTime myStartDate;
                if (DateTime.TryParse(txtStartDate.Text, out myStartDate) && (myStartDate >= minDate && myStartDate < maxDate))
                { }
                else
                {
                    return;
                }

                DateTime myEndDate;
                if (DateTime.TryParse(txtEndDate.Text, out myEndDate) && (myEndDate >= minDate && myEndDate < maxDate))
                { }
                else
                {
                    return;
                }

                if (Convert.ToDateTime(txtEndDate.Text) < Convert.ToDateTime(txtStartDate.Text))
                {
                    return;
                }

                // The date is rebuilt as a two-digit day, a two-digit month and the year, with no
                // separators, and the mask places the digits around its dashes; for example, day
                // 5, month 3 and year 2021 give 05032021, shown as 05-03-2021.
                if (_isStartDateSelected && DateTime.TryParse(txtStartDate.Text, out mydate))
                {
                    mcDate.SetDate(mydate);

                    String dayPart = mcDate.SelectionStart.Day.ToString();
                    String monthpart = mcDate.SelectionStart.Month.ToString();
                    String yearpart = mcDate.SelectionStart.Year.ToString();

                    if (dayPart.Length == 1)
                    {
                        dayPart = "0" + dayPart;
                    }

                    if (monthpart.Length == 1)
                    {
                        monthpart = "0" + monthpart;
                    }


                    txtStartDate.Text = dayPart + monthpart + yearpart;
                    this.txtEndDate.Focus();
                    this.txtEndDate.SelectionLength = this.txtEndDate.Text.Length;
                    // Once the start box is confirmed, the end box becomes the active one.
                    _isStartDateSelected = false;
                }
                else
                {
                    if (!_isStartDateSelected && DateTime.TryParse(txtEndDate.Text, out mydate))
                    {
                        mcDate.SetDate(mydate);

                        String dayPart = mcDate.SelectionStart.Day.ToString();
                        String monthpart = mcDate.SelectionStart.Month.ToString();
                        String yearpart = mcDate.SelectionStart.Year.ToString();

                        if (dayPart.Length == 1)
                        {
                            dayPart = "0" + dayPart;
                        }

                        if (monthpart.Length == 1)
                        {
                            monthpart = "0" + monthpart;
                        }


                        txtEndDate.Text = dayPart + monthpart + yearpart;
                    }
                }
            }
        }

        /// <summary>
        /// Clicking a box makes it the target of the calendar and the year buttons.
        /// </summary>
        private void txtStartEndDate_MouseDown(object sender, MouseEventArgs e)
        {
            if ((sender as MaskedTextBox).Equals(txtStartDate))
            {
                _isStartDateSelected = true;
            }
            else
            {
                _isStartDateSelected = false;
            }
        }

        private void AddCustomdate_Load(object sender, EventArgs e)
        {
            _isStartDateSelected = true;
        }

        /// <summary>
        /// SelectAll is queued with BeginInvoke so it runs after the Shown event has finished being
        /// handled.
        /// </summary>
        private void AddCustomdate_Shown(object sender, EventArgs e)
        {
            this.BeginInvoke(new MethodInvoker(() =>
            {
                txtStartDate.SelectAll();
            }));
        }

        /// <summary>
        /// Snaps the form back to its narrow width at once, hiding the calendar, without using the
        /// timer.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            this.Width = 244;
            this.Update();
        }

        /// <summary>
        /// Fills both boxes with the global previous period and makes them read-only against
        /// typing.
        /// </summary>
        private void rdoPrev_CheckedChanged(object sender, EventArgs e)
        {
            if (rdoPrev.Checked)
            {
                rdoPrevToPrev.Checked = false;
                txtStartDate.Text = GetPlaceholderValue.GlobalPreviousStartDate().ToString("dd/MM/yyyy");
                txtEndDate.Text = GetPlaceholderValue.GlobalPreviousEndDate().ToString("dd/MM/yyyy");
                txtStartDate.ReadOnly = true;
                txtEndDate.ReadOnly = true;
            }
        }

        /// <summary>
        /// Fills both boxes with the previous-to-previous period and makes them read-only; this
        /// option is hidden when that period does not exist.
        /// </summary>
        private void rdoPrevToPrev_CheckedChanged(object sender, EventArgs e)
        {
            if (rdoPrevToPrev.Checked)
            {
                rdoPrev.Checked = false;
                txtStartDate.Text = GetPlaceholderValue.GlobalPreviousToPreviousStartDate().ToString("dd/MM/yyyy");
                txtEndDate.Text = GetPlaceholderValue.GlobalPreviousToPreviousEndDate().ToString("dd/MM/yyyy");
                txtStartDate.ReadOnly = true;
                txtEndDate.ReadOnly = true;
            }
        }
        #endregion

        #region Designer

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Detaches the form's event handlers through CommonUtil before releasing the designer
        /// components.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            CommonUtil.DetachEvents(this);
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The calendar, year buttons and OK button sit at x 304 and beyond, past the 282-pixel
        /// client width, so they stay out of view until the form is widened; both date boxes use
        /// the 00-00-0000 mask.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.rbAllLayout = new System.Windows.Forms.RadioButton();
            this.rdSelectedLayout = new System.Windows.Forms.RadioButton();
            this.ptEndDate = new System.Windows.Forms.PictureBox();
            this.btnSubmit = new System.Windows.Forms.Button();
            this.ptStartDate = new System.Windows.Forms.PictureBox();
            this.lblFormat = new System.Windows.Forms.Label();
            this.txtStartDate = new System.Windows.Forms.MaskedTextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.txtEndDate = new System.Windows.Forms.MaskedTextBox();
            this.btnNextYear = new System.Windows.Forms.Button();
            this.btnPreviousYear = new System.Windows.Forms.Button();
            this.lblYear = new System.Windows.Forms.Label();
            this.mcDate = new System.Windows.Forms.MonthCalendar();
            this.btnOk = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.rdoPrev = new System.Windows.Forms.RadioButton();
            this.rdoPrevToPrev = new System.Windows.Forms.RadioButton();
            ((System.ComponentModel.ISupportInitialize)(this.ptEndDate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ptStartDate)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Location = new System.Drawing.Point(14, 46);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(61, 15);
            this.label1.TabIndex = 4;
            this.label1.Text = "Start Date";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Location = new System.Drawing.Point(14, 86);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(58, 15);
            this.label2.TabIndex = 5;
            this.label2.Text = "End Date";
            // 
            // rbAllLayout
            // 
            this.rbAllLayout.AutoSize = true;
            this.rbAllLayout.BackColor = System.Drawing.Color.Transparent;
            this.rbAllLayout.Location = new System.Drawing.Point(145, 130);
            this.rbAllLayout.Name = "rbAllLayout";
            this.rbAllLayout.Size = new System.Drawing.Size(86, 34);
            this.rbAllLayout.TabIndex = 3;
            this.rbAllLayout.Text = "All Layouts\r\nin template";
            this.rbAllLayout.UseVisualStyleBackColor = false;
            // 
            // rdSelectedLayout
            // 
            this.rdSelectedLayout.AutoSize = true;
            this.rdSelectedLayout.BackColor = System.Drawing.Color.Transparent;
            this.rdSelectedLayout.Checked = true;
            this.rdSelectedLayout.Location = new System.Drawing.Point(18, 130);
            this.rdSelectedLayout.Name = "rdSelectedLayout";
            this.rdSelectedLayout.Size = new System.Drawing.Size(112, 34);
            this.rdSelectedLayout.TabIndex = 2;
            this.rdSelectedLayout.TabStop = true;
            this.rdSelectedLayout.Text = "Selected Layout\r\nin template";
            this.rdSelectedLayout.UseVisualStyleBackColor = false;
            // 
            // ptEndDate
            // 
            this.ptEndDate.BackgroundImage = global::iFile.Properties.Resources.Date_dropdown;
            this.ptEndDate.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.ptEndDate.Location = new System.Drawing.Point(206, 83);
            this.ptEndDate.Name = "ptEndDate";
            this.ptEndDate.Size = new System.Drawing.Size(17, 21);
            this.ptEndDate.TabIndex = 8;
            this.ptEndDate.TabStop = false;
            this.ptEndDate.Visible = false;
            this.ptEndDate.Click += new System.EventHandler(this.ptDate_Click);
            // 
            // btnSubmit
            // 
            this.btnSubmit.BackColor = System.Drawing.SystemColors.Control;
            this.btnSubmit.BackgroundImage = global::iFile.Properties.Resources.submit;
            this.btnSubmit.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnSubmit.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnSubmit.Location = new System.Drawing.Point(149, 180);
            this.btnSubmit.Name = "btnSubmit";
            this.btnSubmit.Size = new System.Drawing.Size(82, 26);
            this.btnSubmit.TabIndex = 4;
            this.btnSubmit.UseVisualStyleBackColor = false;
            this.btnSubmit.Click += new System.EventHandler(this.btnSubmit_Click);
            // 
            // ptStartDate
            // 
            this.ptStartDate.BackgroundImage = global::iFile.Properties.Resources.Date_dropdown;
            this.ptStartDate.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.ptStartDate.Location = new System.Drawing.Point(206, 44);
            this.ptStartDate.Name = "ptStartDate";
            this.ptStartDate.Size = new System.Drawing.Size(17, 21);
            this.ptStartDate.TabIndex = 9;
            this.ptStartDate.TabStop = false;
            this.ptStartDate.Visible = false;
            this.ptStartDate.Click += new System.EventHandler(this.ptDate_Click);
            // 
            // lblFormat
            // 
            this.lblFormat.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFormat.Location = new System.Drawing.Point(134, 61);
            this.lblFormat.Name = "lblFormat";
            this.lblFormat.Size = new System.Drawing.Size(77, 13);
            this.lblFormat.TabIndex = 18;
            this.lblFormat.Text = "(DD-MM-YYYY)";
            // 
            // txtStartDate
            // 
            this.txtStartDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.txtStartDate.Location = new System.Drawing.Point(134, 44);
            this.txtStartDate.Margin = new System.Windows.Forms.Padding(0);
            this.txtStartDate.Mask = "00-00-0000";
            this.txtStartDate.Name = "txtStartDate";
            this.txtStartDate.Size = new System.Drawing.Size(69, 21);
            this.txtStartDate.TabIndex = 0;
            this.txtStartDate.MouseDown += new System.Windows.Forms.MouseEventHandler(this.txtStartEndDate_MouseDown);
            this.txtStartDate.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtStartEndDate_KeyUp);
            // 
            // label3
            // 
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(134, 100);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(77, 13);
            this.label3.TabIndex = 20;
            this.label3.Text = "(DD-MM-YYYY)";
            // 
            // txtEndDate
            // 
            this.txtEndDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.txtEndDate.Location = new System.Drawing.Point(134, 83);
            this.txtEndDate.Margin = new System.Windows.Forms.Padding(0);
            this.txtEndDate.Mask = "00-00-0000";
            this.txtEndDate.Name = "txtEndDate";
            this.txtEndDate.Size = new System.Drawing.Size(69, 21);
            this.txtEndDate.TabIndex = 1;
            this.txtEndDate.MouseDown += new System.Windows.Forms.MouseEventHandler(this.txtStartEndDate_MouseDown);
            this.txtEndDate.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtStartEndDate_KeyUp);
            // 
            // btnNextYear
            // 
            this.btnNextYear.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(110)))), ((int)(((byte)(108)))), ((int)(((byte)(108)))));
            this.btnNextYear.ForeColor = System.Drawing.Color.White;
            this.btnNextYear.Location = new System.Drawing.Point(412, 8);
            this.btnNextYear.Name = "btnNextYear";
            this.btnNextYear.Size = new System.Drawing.Size(30, 23);
            this.btnNextYear.TabIndex = 25;
            this.btnNextYear.Text = ">>";
            this.btnNextYear.UseVisualStyleBackColor = false;
            this.btnNextYear.Click += new System.EventHandler(this.btnYear_Click);
            // 
            // btnPreviousYear
            // 
            this.btnPreviousYear.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(110)))), ((int)(((byte)(108)))), ((int)(((byte)(108)))));
            this.btnPreviousYear.ForeColor = System.Drawing.Color.White;
            this.btnPreviousYear.Location = new System.Drawing.Point(339, 8);
            this.btnPreviousYear.Name = "btnPreviousYear";
            this.btnPreviousYear.Size = new System.Drawing.Size(30, 23);
            this.btnPreviousYear.TabIndex = 24;
            this.btnPreviousYear.Text = "<<";
            this.btnPreviousYear.UseVisualStyleBackColor = false;
            this.btnPreviousYear.Click += new System.EventHandler(this.btnYear_Click);
            // 
            // lblYear
            // 
            this.lblYear.AutoSize = true;
            this.lblYear.Location = new System.Drawing.Point(375, 14);
            this.lblYear.Name = "lblYear";
            this.lblYear.Size = new System.Drawing.Size(32, 15);
            this.lblYear.TabIndex = 23;
            this.lblYear.Text = "Year";
            // 
            // mcDate
            // 
            this.mcDate.Location = new System.Drawing.Point(304, 34);
            this.mcDate.MaxDate = new System.DateTime(2050, 12, 31, 0, 0, 0, 0);
            this.mcDate.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.mcDate.Name = "mcDate";
            this.mcDate.TabIndex = 22;
            this.mcDate.DateSelected += new System.Windows.Forms.DateRangeEventHandler(this.mcDate_DateSelected);
            // 
            // btnOk
            // 
            this.btnOk.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(110)))), ((int)(((byte)(108)))), ((int)(((byte)(108)))));
            this.btnOk.ForeColor = System.Drawing.Color.White;
            this.btnOk.Location = new System.Drawing.Point(460, 8);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(40, 23);
            this.btnOk.TabIndex = 26;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = false;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.rdoPrevToPrev);
            this.panel1.Controls.Add(this.rdoPrev);
            this.panel1.Location = new System.Drawing.Point(3, 3);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(278, 24);
            this.panel1.TabIndex = 27;
            // 
            // rdoPrev
            // 
            this.rdoPrev.AutoSize = true;
            this.rdoPrev.Location = new System.Drawing.Point(4, 2);
            this.rdoPrev.Name = "rdoPrev";
            this.rdoPrev.Size = new System.Drawing.Size(100, 19);
            this.rdoPrev.TabIndex = 0;
            this.rdoPrev.TabStop = true;
            this.rdoPrev.Text = "Previous Year";
            this.rdoPrev.UseVisualStyleBackColor = true;
            this.rdoPrev.CheckedChanged += new System.EventHandler(this.rdoPrev_CheckedChanged);
            // 
            // rdoPrevToPrev
            // 
            this.rdoPrevToPrev.AutoSize = true;
            this.rdoPrevToPrev.Location = new System.Drawing.Point(108, 2);
            this.rdoPrevToPrev.Name = "rdoPrevToPrev";
            this.rdoPrevToPrev.Size = new System.Drawing.Size(167, 19);
            this.rdoPrevToPrev.TabIndex = 1;
            this.rdoPrevToPrev.TabStop = true;
            this.rdoPrevToPrev.Text = "Previous To Previous Year";
            this.rdoPrevToPrev.UseVisualStyleBackColor = true;
            this.rdoPrevToPrev.CheckedChanged += new System.EventHandler(this.rdoPrevToPrev_CheckedChanged);
            // 
            // AddCustomdate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(282, 214);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.ptStartDate);
            this.Controls.Add(this.ptEndDate);
            this.Controls.Add(this.btnNextYear);
            this.Controls.Add(this.btnPreviousYear);
            this.Controls.Add(this.lblYear);
            this.Controls.Add(this.mcDate);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.txtEndDate);
            this.Controls.Add(this.lblFormat);
            this.Controls.Add(this.txtStartDate);
            this.Controls.Add(this.rdSelectedLayout);
            this.Controls.Add(this.rbAllLayout);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnSubmit);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AddCustomdate";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Load += new System.EventHandler(this.AddCustomdate_Load);
            this.Shown += new System.EventHandler(this.AddCustomdate_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.ptEndDate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ptStartDate)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button btnSubmit;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.RadioButton rbAllLayout;
        private System.Windows.Forms.RadioButton rdSelectedLayout;
        private System.Windows.Forms.PictureBox ptEndDate;
        private System.Windows.Forms.PictureBox ptStartDate;
        private System.Windows.Forms.Label lblFormat;
        /// <summary>
        /// Its masked Text includes the dashes, which the Split calls in btnSubmit_Click depend on.
        /// </summary>
        private System.Windows.Forms.MaskedTextBox txtStartDate;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.MaskedTextBox txtEndDate;
        private System.Windows.Forms.Button btnNextYear;
        private System.Windows.Forms.Button btnPreviousYear;
        private System.Windows.Forms.Label lblYear;
        /// <summary>
        /// Writes into the box marked by _isStartDateSelected; its MinDate and MaxDate are the same
        /// bounds btnSubmit_Click checks.
        /// </summary>
        private System.Windows.Forms.MonthCalendar mcDate;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.RadioButton rdoPrevToPrev;
        private System.Windows.Forms.RadioButton rdoPrev;

        #endregion
    }
}
