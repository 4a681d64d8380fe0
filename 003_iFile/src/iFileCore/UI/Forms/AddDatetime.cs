/*
 * Edits one date through a small pop-up form, for either an Excel worksheet cell or a DataGridView
 * cell. Each constructor reads the current value and preselects it in the calendar and the masked
 * text box. The Load event then wires the handlers. A date chosen in the calendar, typed and
 * confirmed with Enter or OK, or moved by the year buttons is formatted with the "dateFormat" app
 * setting. It is then written to the sheet through DateCustomization.SetDateValue, to the text box
 * and to the grid cell. When the project config's IsAnnexture flag is set, every path except
 * Previous Year and Reset refuses dates after today.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using System.Configuration;
using iFile.iFileCustom.UI.Forms;
using iFile.iFileCustom.Utility;
using iFile.iFileCore.Classes;

namespace iFile.iFileCore.UI.Forms
{
    public class AddDatetime : BaseForm
    {
        /// <summary>
        /// Worksheet row and column of the target cell; in the grid-cell constructor they stay 0
        /// and _ws stays null.
        /// </summary>
        private int _row = 0;
        private int _col = 0;
        private Worksheet _ws;
        /// <summary>
        /// Grid cell that receives the chosen text; null when the form edits a worksheet cell, so
        /// SetDatagridDateTimeValues then does nothing.
        /// </summary>
        private DataGridViewCell _scopingQuestionDateField;
        /// <summary>
        /// True only in the grid-cell constructor; it selects the wording of the validation
        /// messages in SetAndSelectDateFromTextBox.
        /// </summary>
        private bool _calFromScopingQuestion = false;
        private System.ComponentModel.IContainer components = null;
        private MonthCalendar mcDate;
        private System.Windows.Forms.Button btnReset;
        private System.Windows.Forms.Label lblYear;
        private System.Windows.Forms.Button btnPreviousYear;
        private System.Windows.Forms.Button btnNextYear;
        private MaskedTextBox txtDate;
        private System.Windows.Forms.Label lblFormat;
        private System.Windows.Forms.Button button1;
        #region "Constructors"

        /// <summary>
        /// Initializes a new instance of the <see cref="AddDatetime" /> class.
        /// </summary>
        /// <param name="ws">The ws.</param>
        /// <param name="row">The row.</param>
        /// <param name="col">The col.</param>
        public AddDatetime(Worksheet ws, int row, int col)
        {
            _ws = ws;
            _row = row;
            _col = col;
            this.InitializeComponent();
            this.IntializeValuesCommon();
            // The cell address is built from col.Chr() and row; an empty cell gives a null Value2,
            // which Convert.ToString turns into an empty string, so the preselect step is skipped.
            string value = Convert.ToString(ws.Range[col.Chr() + row].Value2);

            if (!string.IsNullOrEmpty(value))
            {
                // Text that Convert.ToDateTime cannot read in the current culture is ignored, and
                // the calendar keeps its initial selection.
                try
                {

                    var date = Convert.ToDateTime(value);

                    this.mcDate.SelectionStart = date;
                    this.mcDate.SelectionEnd = date;
                    // SelectionRange is set on top of SelectionStart and SelectionEnd so the
                    // calendar shows the single day as the whole selection.
                    var dateRange = new SelectionRange(date, date);
                    this.mcDate.SelectionRange = dateRange;
                    this.txtDate.Text = value;
                }
                catch
                {

                }
            }
            // Runs even when parsing failed; if value is non-empty, the box then shows whatever
            // date the calendar holds.
            PopulateDatefieldTextbox(value);
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="AddDatetime" /> class.
        /// </summary>
        /// <param name="scopingQuestionDateField">The scoping question date field.</param>
        /// <param name="val">The val.</param>
        public AddDatetime(DataGridViewCell scopingQuestionDateField, string val)
        {
            _scopingQuestionDateField = scopingQuestionDateField;
            _calFromScopingQuestion = true;
            this.InitializeComponent();
            this.IntializeValuesCommon();
            // Rebuilds the masked box so its mask uses the configured separator before the value
            // is written into it.
            ResetMaskTextBoxControl();
            if (!string.IsNullOrEmpty(val))
            {
                try
                {
                    // The grid value is parsed with a fixed "-" separator and
                    // DateConstant.TemplateDateFormat, not the current culture, so it matches the
                    // text this form writes into grid cells.
                    var dtfi = new System.Globalization.DateTimeFormatInfo
                    {
                        DateSeparator = "-",
                        ShortDatePattern = DateConstant.TemplateDateFormat
                    };
                    var date = Convert.ToDateTime(val, dtfi);

                    this.mcDate.SelectionStart = date;
                    this.mcDate.SelectionEnd = date;
                    var dateRange = new SelectionRange(date, date);
                    this.mcDate.SelectionRange = dateRange;
                    this.txtDate.Text = val;
                }
                catch
                {

                }
            }
            PopulateDatefieldTextbox(val);
        }
        #endregion
        /// <summary>
        /// Handles the DateSelected event of the mcDate control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="DateRangeEventArgs" /> instance containing the event data.</param>
        private void mcDate_DateSelected(object sender, DateRangeEventArgs e)
        {
            // A click or keyboard choice in the calendar commits at once and closes the form,
            // unless the date is rejected.
            SelectDateFromMonthCalenderControl();
        }

        /// <summary>
        /// Loads the events.
        /// </summary>
        private void LoadEvents()
        {
            // Removing first keeps each handler attached once if LoadEvents runs again; removal by
            // a new delegate works because delegates compare by target and method.
            UnLoadEvents();
            // Both year buttons share one KeyUp handler, which only closes the form on Escape.
            this.btnPreviousYear.KeyUp += new KeyEventHandler(btnNextYear_KeyUp);
            this.btnNextYear.KeyUp += new KeyEventHandler(btnNextYear_KeyUp);
            // KeyDown (not KeyUp) is used so Enter is seen by the box before the form handles it.
            this.txtDate.KeyDown += new KeyEventHandler(maskedDateTextBox_KeyUp);
            this.mcDate.PreviewKeyDown += new PreviewKeyDownEventHandler(mcDate_PreviewKeyDown);
            this.KeyUp += new KeyEventHandler(AddDatetime_KeyUp);
            this.btnPreviousYear.Click += new EventHandler(btnPreviousYear_Click);
            this.btnNextYear.Click += new EventHandler(btnNextYear_Click);
            this.btnReset.Click += new EventHandler(btnReset_Click);
            this.mcDate.DateSelected += new DateRangeEventHandler(mcDate_DateSelected);
            // Focus goes to the calendar, so arrow keys move the date straight away.
            mcDate.Focus();
        }

        /// <summary>
        /// UnLoad the events.
        /// </summary>
        private void UnLoadEvents()
        {
            this.btnPreviousYear.KeyUp -= new KeyEventHandler(btnNextYear_KeyUp);
            this.btnNextYear.KeyUp -= new KeyEventHandler(btnNextYear_KeyUp);
            this.txtDate.KeyDown -= new KeyEventHandler(maskedDateTextBox_KeyUp);
            this.mcDate.PreviewKeyDown -= new PreviewKeyDownEventHandler(mcDate_PreviewKeyDown);
            this.KeyUp -= new KeyEventHandler(AddDatetime_KeyUp);
            this.btnPreviousYear.Click -= new EventHandler(btnPreviousYear_Click);
            this.btnNextYear.Click -= new EventHandler(btnNextYear_Click);
            this.btnReset.Click -= new EventHandler(btnReset_Click);
            this.mcDate.DateSelected -= new DateRangeEventHandler(mcDate_DateSelected);
        }

        /// <summary>
        /// Selects the Date from the month calender control.
        /// </summary>
        private void SelectDateFromMonthCalenderControl()
        {
            string strDate = string.Empty;
            DateTime date = mcDate.SelectionStart;
            // Uses SelectionStart only, which is enough because MaxSelectionCount is 1.
            strDate = date.ToString(ConfigurationManager.AppSettings["dateFormat"]);
            // The selected date is compared with today before anything is written.
            if (CommonData._PROJECTCONFIG.IsAnnexture &&
                             date.Date > DateTime.Today)
            {
                MessageBox.Show("Please select date less than or equal to current system date");
            }
            else
            {
                // The order is sheet, then text box, then grid cell; the form closes only after
                // all three are written.
                DateCustomization.SetDateValue(strDate, _row, _col, _ws);
                this.txtDate.Text = strDate;
                this.SetDatagridDateTimeValues(strDate);
                this.Close();
            }
        }

        /// <summary>
        /// Sets the datagrid date time values.
        /// </summary>
        /// <param name="dateVal">The date value.</param>
        private void SetDatagridDateTimeValues(string dateVal)
        {
            if (_scopingQuestionDateField != null)
            {
                _scopingQuestionDateField.Value = dateVal;
                // EndEdit commits the new value to the grid so it is kept after this form closes.
                _scopingQuestionDateField.DataGridView.EndEdit();
            }
        }

        /// <summary>
        /// Handles the Click event of the btnReset control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void btnReset_Click(object sender, EventArgs e)
        {
            // Moves the calendar back to today, then clears the sheet cell, the box and the grid
            // cell with an empty string, and closes.
            this.mcDate.SelectionStart = DateTime.Now;
            DateCustomization.SetDateValue(string.Empty, _row, _col, _ws);
            this.txtDate.Text = string.Empty;
            this.SetDatagridDateTimeValues(string.Empty);
            this.Close();
        }

        /// <summary>
        /// Handles the Click event of the btnNextYear control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void btnNextYear_Click(object sender, EventArgs e)
        {
            try
            {
                string strDate = string.Empty;
                if (this.mcDate != null)
                {
                    // The date one year ahead is checked before moving, so a refused step leaves
                    // the calendar and all targets unchanged.
                    if (CommonData._PROJECTCONFIG.IsAnnexture &&
                        mcDate.SelectionStart.AddYears(1).Date > DateTime.Today)
                    {
                        MessageBox.Show("Please select date less than or equal to current system date");
                        return;
                    }
                    // SetDate past MaxDate (31 Dec 2050) throws; the empty catch below then leaves
                    // everything unchanged, because the writes come after it. Unlike a calendar
                    // pick, this does not close the form.
                    this.mcDate.SetDate(mcDate.SelectionStart.AddYears(1));
                    strDate = mcDate.SelectionStart.ToString(ConfigurationManager.AppSettings["dateFormat"]);
                }
                // If mcDate were null, strDate stays empty and an empty value is written.
                DateCustomization.SetDateValue(strDate, _row, _col, _ws);
                this.txtDate.Text = strDate;
                this.SetDatagridDateTimeValues(strDate);
            }
            catch
            {
            }
        }
        /// <summary>
        /// Handles the Click event of the btnPreviousYear control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void btnPreviousYear_Click(object sender, EventArgs e)
        {
            try
            {
                string strDate = string.Empty;
                if (this.mcDate != null)
                {
                    // No future-date check is needed when going back; a step before MinDate (1 Jan
                    // 1900) throws and is swallowed the same way.
                    this.mcDate.SetDate(mcDate.SelectionStart.AddYears(-1));
                    strDate = mcDate.SelectionStart.ToString(ConfigurationManager.AppSettings["dateFormat"]);
                }
                DateCustomization.SetDateValue(strDate, _row, _col, _ws);
                this.txtDate.Text = strDate;
                this.SetDatagridDateTimeValues(strDate);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Handles the KeyUp event of the AddDatetime control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.KeyEventArgs" /> instance containing the event data.</param>
        private void AddDatetime_KeyUp(object sender, KeyEventArgs e)
        {
            // Escape closes the form without writing anything, and the same holds for the other
            // Escape handlers below.
            if (e.KeyCode == Keys.Escape)
            {
                this.Close();
            }
        }

        /// <summary>
        /// Handles the PreviewKeyDown event of the mcDate control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.PreviewKeyDownEventArgs" /> instance containing the event data.</param>
        private void mcDate_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                this.Close();
            }
        }

        /// <summary>
        /// Handles the KeyUp event of the maskedDateTextBox control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.KeyEventArgs" /> instance containing the event data.</param>
        private void maskedDateTextBox_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                this.Close();
            }
            // Enter validates and commits the typed text through the same routine as the OK
            // button.
            if (e.KeyCode == Keys.Enter)
            {
                this.SetAndSelectDateFromTextBox();
            }
        }

        /// <summary>
        /// Sets the date when enter press in text box.
        /// </summary>
        private void SetAndSelectDateFromTextBox()
        {
            string strDate = string.Empty;
            DateTime date;
            // These bounds equal the calendar's MinDate and MaxDate, so SetDate below cannot throw
            // for a date that passes the range test.
            DateTime minDate = Convert.ToDateTime("01/01/1900");
            DateTime maxDate = new DateTime(2050, 12, 31);
            // Two blanks, separator, two blanks, separator: with "-" this is "  -  -", and a box
            // with that text is treated as having no date entered.
            string chkControl = "  " + ConfigurationManager.AppSettings["dateFormatSeperator"] + "  " + ConfigurationManager.AppSettings["dateFormatSeperator"];
            if (txtDate.Text == chkControl)
            {
                if (!_calFromScopingQuestion)
                {
                    MsgBox.Show("Please enter date", MessageBoxIcon.Error);
                }
                else
                {
                    var _dummy = string.Empty;
                    var errMsg = "Please enter date for";
                    MsgBox.Show(errMsg, MessageBoxIcon.Error, _dummy);

                }
            }
            else if (DateTime.TryParseExact(txtDate.Text, "dd" + ConfigurationManager.AppSettings["dateFormatSeperator"] + "MM" + ConfigurationManager.AppSettings["dateFormatSeperator"] + "yyyy", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out date))
            {
                if (date >= minDate && date <= maxDate)
                {
                    // A future date is refused here without resetting the box, so the typed text
                    // stays for correction.
                    if (CommonData._PROJECTCONFIG.IsAnnexture && date.Date > DateTime.Today)
                    {
                        MessageBox.Show("Please select date less than or equal to current system date");
                        return;
                    }
                    this.mcDate.SetDate(date);
                    // The value is re-read from the calendar and formatted with "dateFormat", so
                    // sheet, box and grid all get the same text.
                    strDate = mcDate.SelectionStart.ToString(ConfigurationManager.AppSettings["dateFormat"]);
                    DateCustomization.SetDateValue(strDate, _row, _col, _ws);
                    this.txtDate.Text = strDate;
                    this.SetDatagridDateTimeValues(strDate);
                    this.Close();
                }
                else
                {
                    if (!_calFromScopingQuestion)
                    {
                        MsgBox.Show(string.Format(MessageResource.BP02_01_EM33, "Date"), MessageBoxIcon.Error);
                    }
                    else
                    {
                        // For grid editing, the message is the part of the resource after its
                        // first ';'; with no ';', IndexOf gives -1 and the whole resource is used.
                        // It is then translated through LngLbl.Get for the tool language.
                        var _dummy = string.Empty; var errMsg = MessageResource.BP02_01_EM33.Substring(MessageResource.BP02_01_EM33.IndexOf(';') + 1);
                        MessageBox.Show(_dummy + " " + LngLbl.Get(errMsg, CommonData._ToolLanguage), "MBRS Preparation Tool", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    // The box is rebuilt empty and focused after an out-of-range date.
                    this.ResetMaskTextBoxControl();
                }
            }
            else
            {
                // Reached when the text does not match the exact pattern, e.g. "31-02-2024". Index
                // 1 and index 2 of the parts are read, so a text with fewer than three parts
                // throws here.
                var splitDate = txtDate.Text.Split(ConfigurationManager.AppSettings["dateFormatSeperator"].ToCharArray());
                int day;
                int year;
                // When both parts are numbers and the year is between 1900 and 2050, a
                // culture-based TryParse failure returns after a "valid date" message, leaving the
                // box as typed. Otherwise the range message below is shown and the box is rebuilt.
                if (int.TryParse(splitDate[1], out day) && int.TryParse(splitDate[2], out year)
                    && year >= 1900 && year <= 2050)
                {
                    if (!DateTime.TryParse(txtDate.Text, out date))
                    {
                        MsgBox.Show("Please enter a valid date", MessageBoxIcon.Error);
                        return;
                    }
                }
                if (!_calFromScopingQuestion)
                {
                    MsgBox.Show(string.Format(MessageResource.BP02_01_EM33, "Date"), MessageBoxIcon.Error);
                }
                else
                {
                    var _dummy = string.Empty;
                    var errMsg = MessageResource.BP02_01_EM33.Substring(MessageResource.BP02_01_EM33.IndexOf(';') + 1);
                    MessageBox.Show(_dummy + " " + LngLbl.Get(errMsg, CommonData._ToolLanguage), "MBRS Preparation Tool", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                this.ResetMaskTextBoxControl();
            }
        }

        /// <summary>
        /// Resets the mask text box control.
        /// </summary>
        private void ResetMaskTextBoxControl()
        {
            // Replacing the control rather than clearing it gives a fresh box whose mask follows
            // the current separator setting; only KeyDown is wired on the new box.
            this.Controls.Remove(this.txtDate);

            this.txtDate = new MaskedTextBox();
            this.txtDate.Font = this.Font;
            this.txtDate.Location = new System.Drawing.Point(4, 2);
            this.txtDate.Margin = new Padding(0);
            // With separator "-" the mask is "00-00-0000": two digits, two digits, four digits,
            // with the separators as fixed literals.
            this.txtDate.Mask = "00" + ConfigurationManager.AppSettings["dateFormatSeperator"] + "00" + ConfigurationManager.AppSettings["dateFormatSeperator"] + "0000";
            this.txtDate.Name = "txtDate";
            this.txtDate.Size = new System.Drawing.Size(69, 21);
            this.txtDate.TabIndex = 2;
            this.txtDate.KeyDown += new KeyEventHandler(maskedDateTextBox_KeyUp);
            this.Controls.Add(this.txtDate);
            this.txtDate.Focus();
            // Selecting all lets the next keystrokes overwrite the whole entry.
            this.txtDate.SelectAll();
        }

        /// <summary>
        /// Handles the Load event of the AddDatetime control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void AddDatetime_Load(object sender, EventArgs e)
        {
            // Handlers are wired on Load, after a constructor has set the initial selection, so
            // that set-up does not trigger DateSelected and commit.
            this.LoadEvents();
        }

        /// <summary>
        /// Populates the datefield textbox.
        /// </summary>
        /// <param name="value">The value.</param>
        private void PopulateDatefieldTextbox(string value)
        {

            // The mask is set before the text because the text holds digits only; the mask
            // supplies the separators.
            this.txtDate.Mask = "00" + ConfigurationManager.AppSettings["dateFormatSeperator"] + "00" + ConfigurationManager.AppSettings["dateFormatSeperator"] + "0000";
            string day, month, year;
            day = mcDate.SelectionStart.Day.ToString();
            month = mcDate.SelectionStart.Month.ToString();
            year = mcDate.SelectionStart.Year.ToString();
            // Day and month are padded to two digits to fill the mask, e.g. 5 March 2024 gives
            // "05032024", shown as 05-03-2024.
            if (day.Length == 1)
            {
                day = "0" + day;
            }
            if (month.Length == 1)
            {
                month = "0" + month;
            }
            // With an empty value the box is left blank instead of showing the calendar's default
            // date.
            if (!string.IsNullOrEmpty(value))
            {
                txtDate.Text = day + month + year;
            }
            // The hint label follows the same separator setting as the mask.
            this.lblFormat.Text = "DD" + ConfigurationManager.AppSettings["dateFormatSeperator"] + "MM" + ConfigurationManager.AppSettings["dateFormatSeperator"] + "YYYY";
        }

        /// <summary>
        /// Handles the KeyUp event of the btnNextYear control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void btnNextYear_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                this.Close();
            }
        }

        /// <summary>
        /// Handles the Shown event of the AddDatetime control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void AddDatetime_Shown(object sender, EventArgs e)
        {
            // BeginInvoke defers the selection until the Shown processing finishes, so the box's
            // text is selected after the form appears.
            this.BeginInvoke((MethodInvoker)delegate { this.txtDate.SelectAll(); });
        }

        /// <summary>
        /// Handles the Click event of the button1 control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void button1_Click(object sender, EventArgs e)
        {
            // The OK button uses the same validation and commit path as Enter in the text box.
            SetAndSelectDateFromTextBox();
        }

        protected override void Dispose(bool disposing)
        {
            // Handlers are removed before CommonUtil.DetachEvents and before the base dispose, so
            // none run while the form is torn down.
            UnLoadEvents();
            CommonUtil.DetachEvents(this);

            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out the calendar, the Reset, OK and year buttons, the masked box and
        /// the labels. It limits the calendar to 1900–2050 with one selected day and wires only OK,
        /// Load and Shown; LoadEvents attaches the other handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.mcDate = new MonthCalendar();
            this.btnReset = new System.Windows.Forms.Button();
            this.lblYear = new System.Windows.Forms.Label();
            this.btnPreviousYear = new System.Windows.Forms.Button();
            this.btnNextYear = new System.Windows.Forms.Button();
            this.txtDate = new MaskedTextBox();
            this.lblFormat = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // mcDate
            // 
            this.mcDate.Location = new System.Drawing.Point(3, 33);
            this.mcDate.MaxDate = new DateTime(2050, 12, 31, 0, 0, 0, 0);
            this.mcDate.MaxSelectionCount = 1;
            this.mcDate.MinDate = new DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.mcDate.Name = "mcDate";
            this.mcDate.TabIndex = 3;
            // 
            // btnReset
            // 
            this.btnReset.BackColor = System.Drawing.Color.FromArgb(191, 161, 47);
            this.btnReset.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnReset.ForeColor = System.Drawing.Color.White;
            this.btnReset.Location = new System.Drawing.Point(6, 195);
            this.btnReset.Name = "btnReset";
            this.btnReset.Size = new System.Drawing.Size(75, 23);
            this.btnReset.TabIndex = 11;
            this.btnReset.Text = "Reset";
            this.btnReset.UseVisualStyleBackColor = false;
            // 
            // lblYear
            // 
            this.lblYear.AutoSize = true;
            this.lblYear.Location = new System.Drawing.Point(132, 12);
            this.lblYear.Name = "lblYear";
            this.lblYear.Size = new System.Drawing.Size(29, 13);
            this.lblYear.TabIndex = 12;
            this.lblYear.Text = "Year";
            // 
            // btnPreviousYear
            // 
            this.btnPreviousYear.BackColor = System.Drawing.Color.FromArgb(191, 161, 47);
            this.btnPreviousYear.ForeColor = System.Drawing.Color.White;
            this.btnPreviousYear.Location = new System.Drawing.Point(96, 6);
            this.btnPreviousYear.Name = "btnPreviousYear";
            this.btnPreviousYear.Size = new System.Drawing.Size(30, 23);
            this.btnPreviousYear.TabIndex = 13;
            this.btnPreviousYear.Text = "<<";
            this.btnPreviousYear.UseVisualStyleBackColor = false;
            // 
            // btnNextYear
            // 
            this.btnNextYear.BackColor = System.Drawing.Color.FromArgb(191, 161, 47);
            this.btnNextYear.ForeColor = System.Drawing.Color.White;
            this.btnNextYear.Location = new System.Drawing.Point(169, 6);
            this.btnNextYear.Name = "btnNextYear";
            this.btnNextYear.Size = new System.Drawing.Size(30, 23);
            this.btnNextYear.TabIndex = 14;
            this.btnNextYear.Text = ">>";
            this.btnNextYear.UseVisualStyleBackColor = false;
            // 
            // txtDate
            // 
            this.txtDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.txtDate.Location = new System.Drawing.Point(4, 2);
            this.txtDate.Margin = new Padding(0);
            this.txtDate.Mask = "00-00-0000";
            this.txtDate.Name = "txtDate";
            this.txtDate.Size = new System.Drawing.Size(69, 21);
            this.txtDate.TabIndex = 2;
            // 
            // lblFormat
            // 
            this.lblFormat.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFormat.Location = new System.Drawing.Point(4, 25);
            this.lblFormat.Name = "lblFormat";
            this.lblFormat.Size = new System.Drawing.Size(77, 13);
            this.lblFormat.TabIndex = 16;
            this.lblFormat.Text = "(DD-MM-YYYY)";
            // 
            // button1
            // 
            this.button1.BackColor = System.Drawing.Color.FromArgb(191, 161, 47);
            this.button1.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button1.ForeColor = System.Drawing.Color.White;
            this.button1.Location = new System.Drawing.Point(81, 195);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 17;
            this.button1.Text = "OK";
            this.button1.UseVisualStyleBackColor = false;
            this.button1.Click += new EventHandler(this.button1_Click);
            // 
            // AddDatetime
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.BackgroundImageLayout = ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(206, 220);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.lblFormat);
            this.Controls.Add(this.txtDate);
            this.Controls.Add(this.btnNextYear);
            this.Controls.Add(this.btnPreviousYear);
            this.Controls.Add(this.lblYear);
            this.Controls.Add(this.btnReset);
            this.Controls.Add(this.mcDate);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AddDatetime";
            this.SizeGripStyle = SizeGripStyle.Hide;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Load += new EventHandler(this.AddDatetime_Load);
            this.Shown += new EventHandler(this.AddDatetime_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
