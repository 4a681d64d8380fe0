/*
 * Shows the filing-information questions in a grid and keeps them consistent as the user answers.
 * FormLoad fills the rows through FilingInformationHelper, applies the default answers of
 * ScopeFilterMgmt, then runs CalculateDataForAllRows. That method rebuilds the choices, locks,
 * labels and messages from every answer, and a user's change to the Values column runs it again.
 * The isCalculating flag stops the cell writes made by code from starting another calculation. On
 * submit, the answers are checked against the mandatory marks, the patterns and the date
 * comparisons, and the static fields decide whether they are written to the file or kept in
 * _ExistingValues.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;

namespace FilingInformation
{
    /// <summary>
    /// The filing-information questionnaire. The rows come from FilingInformationHelper, the
    /// choices, locks and labels that depend on other answers from ScopeFilterMgmt. Submit
    /// checks the answers and saves them, to FilingInformation.xml when the program runs on its
    /// own or imports a package, otherwise into _ExistingValues.
    /// </summary>
    public class FilingInformationWin : BaseForm
    {
        /// <summary>
        /// 1 while a filing package is imported.
        /// </summary>
        public static int IsImportData = 0;
        /// <summary>
        /// The answers the grid starts from; a submit made for a caller holding answers fills it
        /// again.
        /// </summary>
        public static Dictionary<string, string> _ExistingValues = null;
        public static string EndDateFromInstanceForEA = string.Empty;
        /// <summary>
        /// Date format of the grid: en-GB with the configured pattern and separator.
        /// </summary>
        public static DateTimeFormatInfo dtfi = null;
        /// <summary>
        /// True when the program was started on its own, from the launcher.
        /// </summary>
        public static bool IsStartup = false;

        /// <summary>
        /// Reset at the start of each submit; set when a check fails or saving throws.
        /// </summary>
        public bool IsError = false;
        /// <summary>
        /// Starts true and only a successful submit clears it, so closing the window in any other
        /// way reads as cancelled; LauncherScreen shows itself again when this is true.
        /// </summary>
        public bool IsCancelled = true;

        /// <summary>
        /// The questions a caller supplies; when it is null, FormLoad has the dropdowns read again
        /// before the helper fills the grid.
        /// </summary>
        private List<FilingInformationElement> _FilingInfoElements = null;
        /// <summary>
        /// Set at the start of FormLoad so the Load event does not fill the grid a second time; it
        /// also lets the messages be shown.
        /// </summary>
        private bool isLoaded = false;
        /// <summary>
        /// True while the form's own code writes cells, so CellValueChanged does not start a nested
        /// calculation, and no messages pop up during loading.
        /// </summary>
        private bool isCalculating = false;
        /// <summary>
        /// True only while the helper fills the grid; during that time CalculateDataForAllRows
        /// leaves the cell values alone.
        /// </summary>
        private bool isLoadingGrid = false;
        /// <summary>
        /// Message texts already shown by this form; because they are keyed by text, two rules with
        /// the same text show it only once.
        /// </summary>
        private List<string> shownMessages = new List<string>();

        /// <summary>
        /// The form versions and the custom dropdowns are read once, when the form class is first
        /// used.
        /// </summary>
        static FilingInformationWin()
        {
            // An exception that escaped a static constructor would make every later use of the
            // class throw TypeInitializationException, so a failure here is only logged.
            try
            {
                // False leaves the thread culture alone and only builds dtfi.
                SetApplicationCulture(false);
                FormVersiondetails.LoadVersionDetails(Constant.CommonDir + "VersionDetails.xml");
                CustomDropdown.ReadCustomDropdown(false);
            }
            catch (Exception ex)
            {
                ApplicationLog.WriteLog(ex);
            }
        }

        /// <summary>
        /// Builds dtfi from en-GB with the configured date pattern and separator. With
        /// setThreadCulture, as in this program's own process, the thread takes that culture too;
        /// inside another host only dtfi is set.
        /// </summary>
        public static void SetApplicationCulture(bool setThreadCulture)
        {
            CultureInfo culture = new CultureInfo(Constant.EnglishCulture);
            // An empty setting keeps the en-GB pattern or separator.
            if (!string.IsNullOrEmpty(Constant.dateFormat))
                culture.DateTimeFormat.ShortDatePattern = Constant.dateFormat;
            if (!string.IsNullOrEmpty(Constant.dateFormatSeperator))
                culture.DateTimeFormat.DateSeparator = Constant.dateFormatSeperator;
            // The parsing in getTaxonomyVersion and the date comparisons of submit use this
            // format.
            dtfi = culture.DateTimeFormat;
            if (setThreadCulture)
            {
                Thread.CurrentThread.CurrentCulture = culture;
                Thread.CurrentThread.CurrentUICulture = culture;
            }
        }

        /// <summary>
        /// Only stores its arguments; the grid is filled later by FormLoad, either called directly
        /// or from the Load event. _ExistingValues is static, so a new form replaces the answers
        /// every other reader sees.
        /// </summary>
        public FilingInformationWin(Dictionary<string, string> existingValues, List<FilingInformationElement> filEle)
        {
            _ExistingValues = existingValues;
            _FilingInfoElements = filEle;
            InitializeComponent();
            IntializeValuesCommon();
        }

        private void FilingInformationWin_Load(object sender, EventArgs e)
        {
            // A caller that only shows the form leaves the loading to this event.
            if (!isLoaded)
                FormLoad(_ExistingValues != null, _FilingInfoElements);
        }

        /// <summary>
        /// Fills the grid: the questions of the taxonomy (or filEle), the saved answers, the
        /// dependent choices, and the default answers of ScopeFilter.xml.
        /// </summary>
        public void FormLoad(bool isFromSaveData, List<FilingInformationElement> filEle)
        {
            // Set before anything can fail, so even a failed load is not run again by the Load
            // event.
            isLoaded = true;
            // Keeps the helper's cell writes from running a calculation for each row.
            isCalculating = true;
            try
            {
                // The element ids of the settings (report name, period dates), which the answers are
                // checked and saved with; the add-in shows this window without the launcher setting them.
                CommonData.InitializeVariables();
                if (filEle != null)
                    _FilingInfoElements = filEle;
                // Questions read anew from the taxonomy take the dropdowns as they are now.
                if (_FilingInfoElements == null)
                    CustomDropdown.ReadCustomDropdown(false);
                // Cleared so that a second call does not add the rows again.
                dgFilingInfo.Rows.Clear();
                isLoadingGrid = true;
                FilingInformationHelper.SetFilingInformationGrid(ref dgFilingInfo, isFromSaveData, this, _FilingInfoElements);
                isLoadingGrid = false;
                // A fixed entry always overwrites the saved answer with its default; any other
                // entry fills only an empty answer. For example, a row that is not fixed and holds
                // "X" keeps "X". The tool language chooses the Arabic or the English default.
                if (ScopeFilterMgmt._DROPDOWNLIST != null)
                {
                    foreach (dropDownRow drw in ScopeFilterMgmt._DROPDOWNLIST)
                    {
                        DataGridViewRow row = FilingInformationHelper.GetDatagridRow(dgFilingInfo, drw.ElID);
                        if (row == null)
                            continue;
                        if (drw.isFixed || string.IsNullOrEmpty(Convert.ToString(row.Cells["Values"].Value)))
                            row.Cells["Values"].Value = LauncherScreen.ToolLanguage == Constant.Arabic ? drw.DefaultvalueAr : drw.DefaultvalueEn;
                    }
                }
            }
            finally
            {
                // The flags are reset even when filling throws; the exception itself still
                // propagates to the caller.
                isCalculating = false;
                isLoadingGrid = false;
            }
            // Run after the flags are reset, so the rules may now clear or change answers,
            // including those of rows added late in the filling.
            CalculateDataForAllRows(null);
            // Column 2 is Values. An empty grid is skipped because the indexer would throw.
            if (dgFilingInfo.Rows.Count > 0)
                dgFilingInfo.CurrentCell = dgFilingInfo[2, 0];
        }

        /// <summary>
        /// Works out, from all the answers in the grid, the choices, locks, labels and messages of
        /// ScopeFilter.xml. value is the answer just given in the current cell, which may not be
        /// committed to the cell yet.
        /// </summary>
        public void CalculateDataForAllRows(string value)
        {
            // Saved and restored, so a call nested in FormLoad keeps the flag true and does not
            // show messages.
            bool wasCalculating = isCalculating;
            isCalculating = true;
            try
            {
                List<string> elIdList = new List<string>();
                List<string> valueList = new List<string>();
                List<DataGridViewRow> rows = new List<DataGridViewRow>();
                foreach (DataGridViewRow row in dgFilingInfo.Rows)
                {
                    FilingInformationElement el = row.Tag as FilingInformationElement;
                    if (el == null)
                        continue;
                    rows.Add(row);
                    elIdList.Add(el.ElementId);
                    // The uncommitted value replaces the cell's value only for the row being
                    // edited; every other row gives its committed value.
                    if (value != null && dgFilingInfo.IsCurrentCellInEditMode && dgFilingInfo.CurrentCell.RowIndex == row.Index)
                        valueList.Add(value);
                    else
                        valueList.Add(Convert.ToString(row.Cells["Values"].Value));
                }

                // Each link whose parent answer equals parentKey forces the dependent's answer to
                // dependentKey before the rules run. The links run in list order and read the
                // updated list, so a dependent that is also a later link's parent passes on its
                // forced value.
                if (VersionRowLink.VersionRowLinks != null)
                {
                    foreach (VersionRowLink link in VersionRowLink.VersionRowLinks)
                    {
                        int parent = elIdList.IndexOf(link.parentElID);
                        int dependent = elIdList.IndexOf(link.dependentElID);
                        if (parent != -1 && dependent != -1 && valueList[parent] == link.parentKey)
                            valueList[dependent] = link.dependentKey;
                    }
                }

                // Without scope rules nothing is written back, not even the values the links set.
                if (ScopeFilterMgmt._SCOPEFILTER == null)
                    return;
                // The loop below writes whatever valueList holds after this call back into the
                // cells.
                ScopeFilterMgmt.CalculateElementDropdown(elIdList, valueList);

                for (int i = 0; i < rows.Count; i++)
                {
                    DataGridViewRow row = rows[i];
                    string elID = elIdList[i];
                    FilingInformationElement el = row.Tag as FilingInformationElement;
                    DataGridViewComboBoxCell combo = row.Cells["Values"] as DataGridViewComboBoxCell;
                    // Only dropdown cells that have an entry get new choices. The copied list
                    // replaces the DataSource only when it differs, so unchanged choices are not
                    // assigned again on every calculation.
                    if (combo != null && ScopeFilterMgmt._ELEMENTLIST.ContainsKey(elID))
                    {
                        List<string> choices = new List<string>(ScopeFilterMgmt._ELEMENTLIST[elID]);
                        if (!(combo.DataSource is List<string>) || !EqualLists((List<string>)combo.DataSource, choices))
                            combo.DataSource = choices;
                    }
                    // While the grid is being filled, an answer is not cleared for a rule whose
                    // question has no row yet; the calculation after the filling does that.
                    string newValue = string.IsNullOrEmpty(valueList[i]) ? null : valueList[i];
                    // An empty answer is written as null. Convert.ToString turns null into "", so
                    // a cell holding "" and a null newValue count as equal and nothing is written.
                    // The cell being edited is skipped while its value equals the typed one, so
                    // typing is not interrupted.
                    if (!isLoadingGrid && Convert.ToString(row.Cells["Values"].Value) != Convert.ToString(newValue) && !(row.Cells["Values"].IsInEditMode && newValue == value))
                        row.Cells["Values"].Value = newValue;

                    // A row is locked by the lock list, by being a version-link dependent, or by a
                    // fixed dropdown entry; the unlock list overrides all three.
                    bool isLocked = ScopeFilterMgmt._LOCKELEMENTLIST.Contains(elID) || VersionRowLink.IsDependentElIDThenLock(elID)
                        || (ScopeFilterMgmt._DROPDOWNLIST != null && ScopeFilterMgmt._DROPDOWNLIST.Exists(p => p.ElID == elID && p.isFixed));
                    if (ScopeFilterMgmt._UNLOCKELEMENTLIST.Contains(elID))
                        isLocked = false;
                    row.ReadOnly = isLocked;
                    // A read-only row is also never treated as mandatory by submit.
                    row.DefaultCellStyle.BackColor = isLocked ? Color.LightGray : Color.White;

                    // When no label rule applies, the original question is put back, so a label
                    // disappears once its rule stops applying.
                    if (ScopeFilterMgmt._LABELLIST.ContainsKey(elID) && !string.IsNullOrEmpty(ScopeFilterMgmt._LABELLIST[elID]))
                        row.Cells["Question"].Value = ScopeFilterMgmt._LABELLIST[elID];
                    else if (el != null)
                        row.Cells["Question"].Value = el.Question;
                }

                // A message is shown once, when the user's answer first brings it in.
                if (isLoaded && !wasCalculating && Visible)
                {
                    foreach (MessageRow msg in ScopeFilterMgmt._MESSAGELIST)
                    {
                        if (!shownMessages.Contains(msg.MessageInfo))
                        {
                            shownMessages.Add(msg.MessageInfo);
                            Msg_Box.ShowOK(msg.MessageInfo);
                        }
                    }
                }
            }
            finally
            {
                isCalculating = wasCalculating;
            }
        }

        /// <summary>
        /// Order matters: ["A","B"] and ["B","A"] count as different, which sets the DataSource
        /// again.
        /// </summary>
        private static bool EqualLists(List<string> a, List<string> b)
        {
            if (a.Count != b.Count)
                return false;
            for (int i = 0; i < a.Count; i++)
            {
                if (a[i] != b[i])
                    return false;
            }
            return true;
        }

        /// <summary>
        /// The taxonomy version of the form version chosen by the report name and the report end
        /// date, taken from the grid or else from the answers the form started with.
        /// </summary>
        public string getTaxonomyVersion()
        {
            // GetAnswer gives the displayed text of the cell, so the date is parsed in the grid's
            // format.
            string rptName = GetAnswer(Constant.ReportNameElement);
            string endDate = GetAnswer(Constant.ReportEndDateID);
            DateTime rptEndDate = DateTime.MinValue;
            // When parsing fails, TryParseExact leaves rptEndDate at DateTime.MinValue, and that
            // value is passed on.
            DateTime.TryParseExact(endDate, dtfi.ShortDatePattern, dtfi, DateTimeStyles.None, out rptEndDate);
            DateTime minDate, maxDate;
            FormVersiondetails version = FormVersiondetails.GetValidFormVersionDetails(rptName, rptEndDate, out minDate, out maxDate);
            // Gives an empty string when no form version matches.
            return version == null ? string.Empty : version.Version_Number;
        }

        /// <summary>
        /// Looks first for the grid row, then in _ExistingValues, and otherwise gives an empty
        /// string, so a question without a row can still answer.
        /// </summary>
        private string GetAnswer(string elID)
        {
            DataGridViewRow row = FilingInformationHelper.GetDatagridRow(dgFilingInfo, elID);
            if (row != null)
                return Convert.ToString(row.Cells["Values"].FormattedValue);
            if (_ExistingValues != null && _ExistingValues.ContainsKey(elID))
                return _ExistingValues[elID];
            return string.Empty;
        }

        /// <summary>
        /// Checks the answers: every row marked * answered, the patterns and the compared dates
        /// of ScopeFilter.xml. Without a mistake the answers are saved and the form closes;
        /// otherwise IsError is set and the user is told.
        /// </summary>
        public void btnSubmit_Click(object sender, EventArgs e)
        {
            IsError = false;
            // Commits any text still being typed so that it is checked too.
            dgFilingInfo.EndEdit();
            string errorMsg = string.Empty;
            foreach (DataGridViewRow row in dgFilingInfo.Rows)
            {
                FilingInformationElement el = row.Tag as FilingInformationElement;
                if (el == null)
                    continue;
                // Trimmed, so an answer made only of spaces counts as empty.
                string answer = Convert.ToString(row.Cells["Values"].Value).Trim();
                // Column 0 holds the mark; a locked row is never mandatory.
                bool isMandatory = Convert.ToString(row.Cells[0].Value).Trim() == "*" && !row.ReadOnly;
                if (isMandatory && string.IsNullOrEmpty(answer))
                {
                    errorMsg += LngLbl.Get(MessageResource.BP02_01_EM01, LauncherScreen.ToolLanguage) + " " + Convert.ToString(row.Cells["Question"].Value) + Environment.NewLine;
                    // After a missing answer the row's pattern is not checked, so each row adds at
                    // most one error of this kind.
                    row.Cells["Values"].Style.BackColor = Color.MistyRose;
                    continue;
                }
                // Clears the mark left by an earlier failed submit.
                row.Cells["Values"].Style.BackColor = Color.Empty;
                MatchPattern pattern = MatchPattern._MatchPattern == null ? null : MatchPattern._MatchPattern.Find(p => p.elID == el.ElementId);
                // Only non-empty answers are matched. Regex.IsMatch succeeds on a match anywhere
                // in the answer unless the pattern is anchored.
                if (pattern != null && !string.IsNullOrEmpty(answer) && !string.IsNullOrEmpty(pattern.Pattern) && !Regex.IsMatch(answer, pattern.Pattern))
                {
                    errorMsg += LngLbl.Get(MessageResource.BP02_01_EM02, LauncherScreen.ToolLanguage) + " " + Convert.ToString(row.Cells["Question"].Value) + Environment.NewLine;
                    row.Cells["Values"].Style.BackColor = Color.MistyRose;
                }
            }
            // A comparison adds an error only when both answers parse with its Format. "Less"
            // needs date1 before date2, while "LessOrEqual" also accepts the same day: equal dates
            // fail "Less" and pass "LessOrEqual". Any other Type never adds an error.
            if (CompareValue._CompareValue != null)
            {
                foreach (CompareValue compare in CompareValue._CompareValue)
                {
                    DateTime date1, date2;
                    if (DateTime.TryParseExact(GetAnswer(compare.elID1), compare.Format, dtfi, DateTimeStyles.None, out date1)
                        && DateTime.TryParseExact(GetAnswer(compare.elID2), compare.Format, dtfi, DateTimeStyles.None, out date2))
                    {
                        if ((compare.Type == "Less" && date1 >= date2) || (compare.Type == "LessOrEqual" && date1 > date2))
                            errorMsg += LngLbl.Get(MessageResource.BP02_01_EM10, LauncherScreen.ToolLanguage) + Environment.NewLine;
                    }
                }
            }
            // All the errors found are shown together in one message, and the form stays open.
            if (!string.IsNullOrEmpty(errorMsg))
            {
                IsError = true;
                Msg_Box.ShowOK(errorMsg);
                return;
            }

            try
            {
                // Run on its own or for an import, the answers go to FilingInformation.xml;
                // for a caller holding answers, into _ExistingValues.
                Dictionary<string, string> values = (IsStartup || IsImportData == 1) ? null : _ExistingValues;
                FilingInformationHelper.WriteFilingInformationXMLorExistingVal(dgFilingInfo, ref values);
                // The helper receives values by ref; a non-null result becomes the new
                // _ExistingValues.
                if (values != null)
                    _ExistingValues = values;
            }
            catch (Exception ex)
            {
                // A failed save is logged and reported; the form stays open and IsCancelled keeps
                // its value.
                ApplicationLog.WriteLog(ex);
                IsError = true;
                Msg_Box.ShowOK(LngLbl.Get(MessageResource.BP02_01_EM05, LauncherScreen.ToolLanguage));
                return;
            }
            // The only place where IsCancelled becomes false.
            IsCancelled = false;
            // Submit is public and can be run on a form that is not shown; in that case the form
            // is not closed.
            if (Visible)
                Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            IsCancelled = true;
            Close();
        }

        /// <summary>
        /// Committing raises CellValueChanged, which runs the calculation while the list is still
        /// open.
        /// </summary>
        private void dgFilingInfo_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            // A choice in a dropdown counts at once, not only when the cell is left.
            if (dgFilingInfo.IsCurrentCellDirty && dgFilingInfo.CurrentCell is DataGridViewComboBoxCell)
                dgFilingInfo.CommitEdit(DataGridViewDataErrorContexts.Commit);
        }

        private void dgFilingInfo_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Changes made by the form's own code, by the header row, or by any column other than
            // Values (2) start no calculation.
            if (isCalculating || e.RowIndex < 0 || e.ColumnIndex != 2)
                return;
            // The committed value is passed, so the edited row uses it in the calculation.
            CalculateDataForAllRows(Convert.ToString(dgFilingInfo[e.ColumnIndex, e.RowIndex].Value));
        }

        private void dgFilingInfo_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // One click opens an answer for editing, and a dropdown's list.
            if (e.RowIndex < 0 || e.ColumnIndex != 2 || dgFilingInfo[e.ColumnIndex, e.RowIndex].ReadOnly)
                return;
            // True selects all the text in the cell.
            dgFilingInfo.BeginEdit(true);
            ComboBox combo = dgFilingInfo.EditingControl as ComboBox;
            if (combo != null)
                combo.DroppedDown = true;
        }

        /// <summary>
        /// When the pattern has AutoCapLastChr, only the last character is upper-cased after
        /// editing: "abc1x" becomes "abc1X". Writing the cell raises CellValueChanged, and that
        /// runs the calculation.
        /// </summary>
        private void dgFilingInfo_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex != 2)
                return;
            FilingInformationElement el = dgFilingInfo.Rows[e.RowIndex].Tag as FilingInformationElement;
            MatchPattern pattern = (el == null || MatchPattern._MatchPattern == null) ? null : MatchPattern._MatchPattern.Find(p => p.elID == el.ElementId);
            string answer = Convert.ToString(dgFilingInfo[e.ColumnIndex, e.RowIndex].Value);
            if (pattern != null && pattern.AutoCapLastChr && answer.Length > 0)
                dgFilingInfo[e.ColumnIndex, e.RowIndex].Value = answer.Substring(0, answer.Length - 1) + answer.Substring(answer.Length - 1).ToUpper();
        }

        /// <summary>
        /// The grid reuses one editing TextBox for every cell. So the key handler is removed and
        /// MaxLength is reset to 32767, the TextBox default, before the current row's pattern is
        /// applied. Without this, handlers would pile up and one row's limit would carry over to
        /// the next.
        /// </summary>
        private void dgFilingInfo_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            TextBox txt = e.Control as TextBox;
            if (txt == null)
                return;
            txt.KeyPress -= txtAnswer_KeyPress;
            txt.MaxLength = 32767;
            FilingInformationElement el = dgFilingInfo.CurrentRow.Tag as FilingInformationElement;
            MatchPattern pattern = (el == null || MatchPattern._MatchPattern == null) ? null : MatchPattern._MatchPattern.Find(p => p.elID == el.ElementId);
            if (pattern == null)
                return;
            // A limit of zero or less keeps the default length.
            if (pattern.MaxKeyLengthAllowed > 0)
                txt.MaxLength = pattern.MaxKeyLengthAllowed;
            txt.KeyPress += txtAnswer_KeyPress;
        }

        /// <summary>
        /// The allowed characters are stored as code points. An empty list allows every key, and
        /// control keys such as Backspace always pass. Setting Handled drops the key.
        /// </summary>
        private void txtAnswer_KeyPress(object sender, KeyPressEventArgs e)
        {
            FilingInformationElement el = dgFilingInfo.CurrentRow.Tag as FilingInformationElement;
            MatchPattern pattern = (el == null || MatchPattern._MatchPattern == null) ? null : MatchPattern._MatchPattern.Find(p => p.elID == el.ElementId);
            if (pattern == null || pattern.AsciKeyCharsAllowed.Count == 0 || char.IsControl(e.KeyChar))
                return;
            if (!pattern.AsciKeyCharsAllowed.Contains((int)e.KeyChar))
                e.Handled = true;
        }

        private void dgFilingInfo_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            // An answer that is no longer among the choices shows as empty until changed.
            e.ThrowException = false;
        }

        private System.ComponentModel.IContainer components = null;
        public DataGridView dgFilingInfo;
        private DataGridViewTextBoxColumn Mandatory;
        private DataGridViewTextBoxColumn Question;
        private DataGridViewTextBoxColumn Values;
        private DataGridViewTextBoxColumn Action;
        private Button btnSubmit;
        private Button btnCancel;
        private Label lblTitle;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The order of the columns fixes the indexes the code uses: 0 is Mandatory, 1 Question, 2
        /// Values, 3 Action.
        /// </summary>
        private void InitializeComponent()
        {
            this.dgFilingInfo = new System.Windows.Forms.DataGridView();
            this.Mandatory = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Question = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Values = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Action = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btnSubmit = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.lblTitle = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.dgFilingInfo)).BeginInit();
            this.SuspendLayout();
            // lblTitle
            this.lblTitle.AutoSize = true;
            this.lblTitle.Location = new System.Drawing.Point(12, 12);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Text = "Please answer the filing information questions (* mandatory)";
            // dgFilingInfo
            this.dgFilingInfo.AllowUserToAddRows = false;
            this.dgFilingInfo.AllowUserToDeleteRows = false;
            this.dgFilingInfo.AllowUserToResizeRows = false;
            this.dgFilingInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgFilingInfo.BackgroundColor = System.Drawing.Color.White;
            this.dgFilingInfo.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgFilingInfo.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Mandatory,
            this.Question,
            this.Values,
            this.Action});
            this.dgFilingInfo.Location = new System.Drawing.Point(12, 40);
            this.dgFilingInfo.MultiSelect = false;
            this.dgFilingInfo.Name = "dgFilingInfo";
            this.dgFilingInfo.RowHeadersVisible = false;
            this.dgFilingInfo.Size = new System.Drawing.Size(960, 520);
            this.dgFilingInfo.TabIndex = 0;
            this.dgFilingInfo.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgFilingInfo_CellClick);
            this.dgFilingInfo.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgFilingInfo_CellEndEdit);
            this.dgFilingInfo.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgFilingInfo_CellValueChanged);
            this.dgFilingInfo.CurrentCellDirtyStateChanged += new System.EventHandler(this.dgFilingInfo_CurrentCellDirtyStateChanged);
            this.dgFilingInfo.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dgFilingInfo_DataError);
            this.dgFilingInfo.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.dgFilingInfo_EditingControlShowing);
            // Mandatory
            this.Mandatory.HeaderText = "";
            this.Mandatory.Name = "Mandatory";
            this.Mandatory.ReadOnly = true;
            this.Mandatory.Width = 30;
            // Question
            this.Question.DefaultCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.Question.HeaderText = "Question";
            this.Question.Name = "Question";
            this.Question.ReadOnly = true;
            this.Question.Width = 480;
            // Values
            this.Values.HeaderText = "Values";
            this.Values.Name = "Values";
            this.Values.Width = 380;
            // Action
            this.Action.HeaderText = "";
            this.Action.Name = "Action";
            this.Action.ReadOnly = true;
            this.Action.Width = 50;
            // btnSubmit
            this.btnSubmit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSubmit.Location = new System.Drawing.Point(736, 572);
            this.btnSubmit.Name = "btnSubmit";
            this.btnSubmit.Size = new System.Drawing.Size(115, 35);
            this.btnSubmit.TabIndex = 1;
            this.btnSubmit.Text = "Submit";
            this.btnSubmit.Click += new System.EventHandler(this.btnSubmit_Click);
            // btnCancel
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.Location = new System.Drawing.Point(857, 572);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(115, 35);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // FilingInformationWin
            this.ClientSize = new System.Drawing.Size(984, 619);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.dgFilingInfo);
            this.Controls.Add(this.btnSubmit);
            this.Controls.Add(this.btnCancel);
            this.Name = "FilingInformationWin";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Load += new System.EventHandler(this.FilingInformationWin_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgFilingInfo)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
