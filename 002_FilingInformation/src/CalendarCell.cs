/*
 * Lets a DataGridView column edit date answers with a date picker while the cell itself keeps a
 * string. The grid builds a CalendarEditingControl from EditType, and both
 * InitializeEditingControl and PrepareEditingControlForEdit load the cell's text into it through
 * SetDate. When the user picks a date, OnValueChanged marks the cell dirty, and the grid reads the
 * picked date back as text through EditingControlFormattedValue. The isSettingDate flag is what
 * keeps loading a date apart from a user's change.
 */
namespace FilingInformation
{
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// A date answer in the grid, edited with a date picker. The value stays a string in the
    /// short date pattern of FilingInformationWin.dtfi, as the save and load code reads it.
    /// </summary>
    public class CalendarCell : DataGridViewTextBoxCell
    {
        public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
        {
            base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
            // The cast gives null when the grid hosts some other control, so only a calendar
            // control gets the cell's date.
            CalendarEditingControl ctl = DataGridView.EditingControl as CalendarEditingControl;
            if (ctl != null)
                ctl.SetDate(Value);
        }

        public override Type EditType
        {
            get { return typeof(CalendarEditingControl); }
        }

        public override Type ValueType
        {
            // A string value type keeps the formatted text in the cell rather than a DateTime.
            get { return typeof(string); }
        }
    }

    public class CalendarColumn : DataGridViewColumn
    {
        public CalendarColumn() : base(new CalendarCell())
        {
        }
    }

    public class CalendarEditingControl : DateTimePicker, IDataGridViewEditingControl
    {
        bool valueChanged = false;
        bool isSettingDate = false;

        public CalendarEditingControl()
        {
            Format = DateTimePickerFormat.Custom;
            // The picker shows the same pattern that is used for parsing and formatting, so a
            // value round-trips unchanged between cell and picker.
            CustomFormat = FilingInformationWin.dtfi.ShortDatePattern;
        }

        public object EditingControlFormattedValue
        {
            get { return Value.ToString(FilingInformationWin.dtfi.ShortDatePattern, FilingInformationWin.dtfi); }
            set
            {
                DateTime date;
                // Text that does not parse in the short date pattern is ignored, and the picker
                // keeps its current date.
                if (value is string && DateTime.TryParseExact((string)value, FilingInformationWin.dtfi.ShortDatePattern, FilingInformationWin.dtfi, System.Globalization.DateTimeStyles.None, out date))
                    Value = date;
            }
        }

        public object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context)
        {
            return EditingControlFormattedValue;
        }

        public void ApplyCellStyleToEditingControl(DataGridViewCellStyle dataGridViewCellStyle)
        {
            Font = dataGridViewCellStyle.Font;
            CalendarForeColor = dataGridViewCellStyle.ForeColor;
            CalendarMonthBackground = dataGridViewCellStyle.BackColor;
        }

        public int EditingControlRowIndex { get; set; }

        public bool EditingControlWantsInputKey(Keys key, bool dataGridViewWantsInputKey)
        {
            // Arrow, Home, End and page keys stay with the picker to move through the date parts;
            // any other key goes to the grid unless the grid does not want it.
            switch (key & Keys.KeyCode)
            {
                case Keys.Left:
                case Keys.Up:
                case Keys.Down:
                case Keys.Right:
                case Keys.Home:
                case Keys.End:
                case Keys.PageDown:
                case Keys.PageUp:
                    return true;
                default:
                    return !dataGridViewWantsInputKey;
            }
        }

        public void PrepareEditingControlForEdit(bool selectAll)
        {
            // The picker is reloaded from the current cell, so it matches that cell even when the
            // grid reuses the same control.
            if (EditingControlDataGridView != null && EditingControlDataGridView.CurrentCell != null)
                SetDate(EditingControlDataGridView.CurrentCell.Value);
        }

        /// <summary>
        /// Shows the cell's date, or today for an empty cell.
        /// </summary>
        public void SetDate(object cellValue)
        {
            DateTime date;
            // While this flag is set, OnValueChanged does not mark the cell dirty. An empty or
            // unparseable cell falls back to today.
            isSettingDate = true;
            if (DateTime.TryParseExact(Convert.ToString(cellValue), FilingInformationWin.dtfi.ShortDatePattern, FilingInformationWin.dtfi, System.Globalization.DateTimeStyles.None, out date))
                Value = date;
            else
                Value = DateTime.Today;
            isSettingDate = false;
            // Clearing the flag means opening the editor without picking a date does not count as
            // an edit.
            valueChanged = false;
        }

        public bool RepositionEditingControlOnValueChange
        {
            get { return false; }
        }

        public DataGridView EditingControlDataGridView { get; set; }

        public bool EditingControlValueChanged
        {
            get { return valueChanged; }
            set { valueChanged = value; }
        }

        public Cursor EditingPanelCursor
        {
            get { return base.Cursor; }
        }

        protected override void OnValueChanged(EventArgs eventargs)
        {
            // The grid is told the cell is dirty, so the picked date is committed; showing the
            // cell's own date is no change.
            if (!isSettingDate)
            {
                valueChanged = true;
                if (EditingControlDataGridView != null)
                    EditingControlDataGridView.NotifyCurrentCellDirty(true);
            }
            base.OnValueChanged(eventargs);
        }
    }
}
