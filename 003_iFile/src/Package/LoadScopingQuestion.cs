/*
 * Shows the scoping questions from the taxonomy in a grid, one row per question. String-typed
 * questions get a free-text cell, and enumerated or boolean ones get a dropdown; saved answers are
 * restored when the form is loaded in status mode. On Submit, every editable value cell must be
 * filled, then the answers are written out as XML through StartUpMetaData and copied into the
 * FilingInfo worksheet's table. After that, sheet show/hide rules are recomputed for the return
 * code that GetInstance stored. LoadScoping fills ScopingElementDetails and dctScopingIndex
 * (question text to grid row), and updatecelldetails and the CellEndEdit handler both rely on
 * them, so LoadScoping must run before any edit or submit. Through those two methods, the answer
 * in grid row 2 decides whether row 3 can be edited.
 */
#region using directives

using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Generic;

using System.Xml.Linq;
using System.Linq;
using System.IO;
using System.Xml.XPath;
using System.Reflection;
using System.Text;
using Microsoft.Office.Interop.Excel;
using iFile.Classes;
using iFile.Project.FormA;
using ZenvaNia.Classes;
using System.Threading;
using iFile.Project;
using Placeholder = iFile.iFileCore.Classes.Placeholder;
using ExcelColor2003 = iFile.iFileCore.Classes.ExcelColor2003;
using CalendarCell = FilingInformation.CalendarCell;
#endregion

namespace iFile.Package
{
    /// <summary>
    /// Form for answering the scoping questions.
    /// </summary>
    public partial class LoadScopingQuestion : Form
    {
        #region Constants

        public struct FilingInfoVar
        {
            public const string solo = "Solo";
            public const string branch = "Branch";
            public const string llc = "LLC";
        }
        public struct ReportingPeriods
        {
            public const string monthly = "Monthly";
            public const string quarterly = "Quarterly";
            public const string sixMonthly = "Semi-Annual";
            public const string annually = "Annually";
        }
        public struct DropDown
        {
            public const string Name = "Name";
            public const string Value = "Value";
        }
        /// <summary>
        /// These names must match the Name values the designer gives the two grid columns, because
        /// cells are looked up by these strings; btnSubmit_Click and updatecelldetails also use the
        /// literal "ScopingValue", which must stay in step.
        /// </summary>
        public struct Columns
        {
            public const string ScopingQuestion = "ScopingQust";
            public const string ScopingValues = "ScopingValue";
        }
        #endregion

        #region Private variables
        //set culture info for application 
        private static void SetApplicationCulture()
        {
            // Both cultures are set on the calling thread, not just for this form, so every date
            // and number conversion that thread does afterwards follows en-GB.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-GB");
            System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("en-GB");
        }
        
        /// <summary>
        /// Single shared instance, created lazily by GetInstance and reused on later calls;
        /// LoadScoping clears its rows and rebuilds them each time it runs.
        /// </summary>
        public static LoadScopingQuestion frmObject = null;
        /// <summary>
        /// Set to true only when the user confirms leaving through the button captioned "Exit";
        /// nothing in this class sets it back to false.
        /// </summary>
        public static bool isFilingShow = false;
        public static bool isNotMatch = false;
        /// <summary>
        /// Receives the answers as an XML string in WriteScopingQuestionXML, which then asks it to
        /// persist them.
        /// </summary>
        StartUpMetaData data = new StartUpMetaData();


        /// <summary>
        /// Question definitions read from the taxonomy in LoadScoping; searched by trimmed question
        /// text when writing XML and handling edits, and by ElementID in SetScopingDetails.
        /// </summary>
        List<ScopingQuestion> ScopingElementDetails = null;

        /// <summary>
        /// Maps trimmed question text to its grid row index. Because entries are added with Add, a
        /// duplicate question text throws and the catch in LoadScoping stops loading at that point.
        /// </summary>
        Dictionary<string, int> dctScopingIndex = null;
        
        string licenceType = string.Empty;
        string typeOfReport = string.Empty;
        string reportingFrequency = string.Empty;
        string typeofInstitution = string.Empty;
        string firmType = string.Empty;
        /// <summary>
        /// Holds the isStatus argument of the last LoadScoping call.
        /// </summary>
        bool flagIsFisrt = false;
        public bool isOnlyScopingCall = false;
        public bool flagIschecked = false;
        public string strScopOldQuestion = string.Empty;
        public string strScopNewQuestion = string.Empty;
        /// <summary>
        /// Grid row indices used by the dependency rule: the answer in row 2 controls whether the
        /// question in row 3 is editable.
        /// </summary>
        public List<int> validationlist = new List<int> { 2, 3 };
        public List<string> lstScopWithNo = null;
        public List<string> lstScopWithNoforFalseValue = null;
        public List<string> lstScopWithYes = null;
        public List<string> lstHiddenSheetsByCategory = null;
        public int rowCount = 0;
        /// <summary>
        /// Static, and overwritten on every GetInstance call even when the existing instance is
        /// returned, so Submit always uses the return code from the most recent call.
        /// </summary>
        private static string _ReturnCode = string.Empty;
        
        #endregion

        public LoadScopingQuestion()
        {
            // The InitializeComponent() call is required for Windows Forms designer support.
            InitializeComponent();
            SetApplicationCulture();
        }
        public static LoadScopingQuestion GetInstance(string ReturnCode)
        {
            // The return code is stored before the instance check, so a second caller with a
            // different code changes it for the already open form too.
            _ReturnCode = ReturnCode;
            if (frmObject == null)
                frmObject = new LoadScopingQuestion();
            return frmObject;
        }

        /// <summary>
        /// Set by the KeyDown handler when Alt+F4 is pressed and consumed by FormClosing;
        /// KeyPreview is on in the designer, so the form sees the key before the grid does.
        /// </summary>
        bool ALT_F4 = false;
        private void btnCancel_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.DialogResult s1 = MessageBox.Show("Do you want to exit BRADENO- Scoping Question ?", "BRADENO iFile", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (s1 == DialogResult.No)
                return;
            else
            {
                try
                {
                    // The caption chosen in LoadScoping picks the path: "Close" only closes, while
                    // "Exit" also raises isFilingShow before closing. Any other caption leaves the
                    // form open after the user confirms.
                    if (btnCancel.Text == "Close")                   
                    {
                        this.Close();
                    }
                    else if(btnCancel.Text== "Exit")                       
                    {
                        isFilingShow = true;
                        this.Close();
                    }
                }
                catch (Exception ex)
                {
                    AppLog.AddtoExceptionLog(ex);
                }
            }
            
        }
        private void btnSubmit_Click(object sender, EventArgs e)
        {
            bool flag = false;
            // Only editable value cells are checked, so a read-only cell, such as row 3 while it
            // is disabled, may stay empty without blocking Submit.
            for (int i = 0; i <= dgScoping.Rows.Count - 1; i++)
            {

                if (!dgScoping.Rows[i].Cells["ScopingValue"].ReadOnly)
                {
                    Object objScoping = dgScoping.Rows[i].Cells["ScopingValue"].Value;
                    // A null value and an empty string both count as unanswered, so one blank
                    // editable cell stops the whole submit.
                    if (string.IsNullOrEmpty((string)objScoping))
                    {
                        flag = true;
                        break;
                    }
                }
            }
            if (flag)
            {
                MessageBox.Show("Please enter the proper scoping Information", "BRADENO iFile", MessageBoxButtons.OK, MessageBoxIcon.Question);
            }
            else
            {
                // SetScopingDetails reloads answers through ScopingQuestionXmlDetails rather than
                // from the grid, so the answers are written first. An exception thrown by the
                // write is not caught in this method.
                WriteScopingQuestionXML();
                SetScopingDetails();

                // The form closes on either path before the show/hide rules are recomputed below.
                if (flagIsFisrt)
                {
                    Close();
                }
                else
                {
                    Close();
                }

                // Show/hide details are fetched for the stored return code. All existing show/hide
                // settings are reset before the new ones are applied, so sheets, rows or columns
                // hidden by earlier answers do not stay hidden.
                ScopingShowHide showHide = new ScopingShowHide();
                iFile.Classes.CommonData.lstScopQuestToSH = showHide.GetScopingShowHideDetails(_ReturnCode);
                if (iFile.Classes.CommonData.lstScopQuestToSH != null && iFile.Classes.CommonData.lstScopQuestToSH.Count > 0)
                {
                    showHide.ResetAllShowHideSheetRowColumns();
                    showHide.SetAllShowHideSheetRowColumns();
                }
            }
        }
        private void chkAll_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (!flagIschecked)
                {

                }
            }
            catch (Exception)
            {

                throw;
            }
        }
        private void dgScoping_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
        }

        private void dgScoping_CellClick(object sender, DataGridViewCellEventArgs e)
        {
        }

        #region "Methods"
        private void dgScoping_VisibleChanged(object sender, EventArgs e)
        {

        }
        public void LoadScoping(bool isStatus, bool isEdit)
        {
           
            try
            {
                // isStatus true restores saved answers and captions the button "Close"; false
                // starts with blank answers and captions it "Exit". isEdit is only stored.
                flagIsFisrt = isStatus;
                isOnlyScopingCall = isEdit;
                if (isStatus)
                {
                    btnCancel.Text = "Close";
                }
                else
                {
                    btnCancel.Text = "Exit";
                }
                dctScopingIndex = new Dictionary<string, int>();
                ScopingElementDetails = ScopingQuestion.getscopingfromtaxonomy();

                // Existing rows are cleared because the shared instance can be loaded more than
                // once.
                if (dgScoping.Rows.Count > 0)
                    dgScoping.Rows.Clear();

                // To implement auto word wrap
                dgScoping.Columns[0].DefaultCellStyle.WrapMode = DataGridViewTriState.True;
                // With wrapping on the question column and rows auto-sized to their displayed
                // cells, long question text spreads over several lines instead of being cut off.
                dgScoping.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.DisplayedCells;
                // Bold Header text
                dgScoping.ColumnHeadersDefaultCellStyle.Font = new System.Drawing.Font(FontFamily.GenericSansSerif, 9f, FontStyle.Bold);

                List<LoadChildElements> dt;
                foreach (ScopingQuestion objScopingQuestion in ScopingElementDetails)
                {
                    if (objScopingQuestion != null)
                    {
                        // The datatype picks the cell kind: "stringItemType" gives a text cell,
                        // while a type starting with "TY" or "booleanItemType" gives a dropdown
                        // filled from the type's child values. Questions of any other datatype get
                        // no row of their own.
                        if (objScopingQuestion.Datatype.Equals("stringItemType"))
                        {
                            dgScoping.Rows.Add();
                            dgScoping.Rows[dgScoping.Rows.Count - 1].Cells[Columns.ScopingQuestion].Value = objScopingQuestion.ScopingQst.ToString().Trim();
                            dgScoping.Rows[dgScoping.Rows.Count - 1].Cells[Columns.ScopingValues].Value = string.Empty;

                        }
                        else if (objScopingQuestion.Datatype.StartsWith("TY") || objScopingQuestion.Datatype.Equals("booleanItemType"))
                        {
                            dt = new List<LoadChildElements>();
                            dt = LoadChildElements.getComplexTypeValues("http://www.bradeno.mu/xbrl/bradeno-type", objScopingQuestion.Datatype);
                            dgScoping.Rows.Add();
                            dgScoping.Rows[dgScoping.Rows.Count - 1].Cells[Columns.ScopingQuestion].Value = objScopingQuestion.ScopingQst.ToString().Trim();
                            // The value cell is replaced by a whole combo cell, so only this row
                            // shows a dropdown even though the column is a text column;
                            // GetComboDatasource preselects the first option.
                            dgScoping.Rows[dgScoping.Rows.Count - 1].Cells[Columns.ScopingValues] = GetComboDatasource(objScopingQuestion, dt);
                        }

                        dctScopingIndex.Add(objScopingQuestion.ScopingQst.ToString().Trim(), dgScoping.Rows.Count - 1);
                    }
                }

                // Column 0 leaves fill sizing so its width can be set directly, and 10 pixels are
                // moved from the value column to the question column.
                dgScoping.Columns[0].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                dgScoping.Columns[0].Width = dgScoping.Columns[0].Width + 10;
                dgScoping.Columns[1].Width = dgScoping.Columns[1].Width - 10;

                foreach (DataGridViewColumn column in dgScoping.Columns)
                {
                    // The question column loses the bold font from the designer; both columns now
                    // use regular 9-point sans serif, while column 0 keeps the wrap mode set
                    // above.
                    column.DefaultCellStyle.Font = new System.Drawing.Font(FontFamily.GenericSansSerif, 9f, FontStyle.Regular);
                }
                List<ScopingQuestionXmlDetails> objScopingElementDetm = new List<ScopingQuestionXmlDetails>();
                if (isStatus)
                {
                    objScopingElementDetm = ScopingQuestionXmlDetails.GetScopingQuestionXMLDetails();
                }
                else
                {
                    objScopingElementDetm = null;
                    // Clearing every value also removes the first option that combo cells
                    // preselect, so in this mode the user must choose each answer before Submit
                    // accepts it.
                    for (int row = 0; row < dgScoping.Rows.Count; row++)
                    {
                        dgScoping.Rows[row].Cells[Columns.ScopingValues].Value = string.Empty;
                    }

                }
                if (objScopingElementDetm != null && objScopingElementDetm.Count > 0)
                {
                    for (int i = 0; i < dgScoping.Rows.Count; i++)
                    {
                        // Saved answers are matched to rows by trimmed question text. Saved names
                        // with no matching row are ignored, and rows without a saved answer keep
                        // their default (empty text or the preselected first option).
                        ScopingQuestionXmlDetails objScopinQuestVal = objScopingElementDetm.Find(p => p.Name == dgScoping.Rows[i].Cells[Columns.ScopingQuestion].Value.ToString().Trim());
                        if (objScopinQuestVal != null)
                        {
                            dgScoping.Rows[i].Cells[Columns.ScopingValues].Value = objScopinQuestVal.Value;
                        }
                    }
                    // Reapplies the row-2/row-3 dependency to the restored values; this runs only
                    // when saved answers exist, so in blank mode the rule first applies on an
                    // edit.
                    updatecelldetails(objScopingElementDetm);
                }
                
                // With no questions loaded, Submit is disabled; otherwise it would save an empty
                // answer set.
                if (dgScoping.Rows.Count == 0)
                {
                    btnSubmit.Enabled = false;
                }
            }
            catch (Exception ex)
            {
                AppLog.AddtoExceptionLog(ex);
            }
        }

        public void updatecelldetails(List<ScopingQuestionXmlDetails> scopXml)
        {
            try
            {
                // Reverse lookup in the dictionary: it finds the question text whose row index is
                // 2, then the one at row 3. First throws if no question sits at that row, and the
                // catch below only logs the error.
                string key = dctScopingIndex.Where(f => f.Value == validationlist[0]).Select(f => f.Key.ToString()).First();
                string dgValue = dgScoping.Rows[dctScopingIndex[key]].Cells["ScopingValue"].Value.ToString();
                string key2 = dctScopingIndex.Where(f => f.Value == validationlist[1]).Select(f => f.Key.ToString().Trim()).First();
                // Example: if row 2 holds "Option 3 - Alternative Standardised Approach", row 3
                // gets a freshly bound dropdown, becomes editable and gets its saved value back.
                // Any other answer grays row 3, clears it and makes it read-only.
                if (dgValue == "Option 3 - Alternative Standardised Approach")
                {
                    dgScoping.Rows[dctScopingIndex[key]].DefaultCellStyle.BackColor = Color.White;
                    dgScoping.Rows[dctScopingIndex[key]].DefaultCellStyle.ForeColor = Color.Black;
                    // Saved answer for the dependent question; if the saved XML has none, the
                    // value assignment below throws and the error is only logged.
                    ScopingQuestionXmlDetails objScopining = scopXml.Find(p => p.Name == key2);
                    ScopingQuestion questObj = ScopingElementDetails.Where(f => f.ScopingQst.ToString() == key2.ToString()).FirstOrDefault();
                    List<LoadChildElements> dt;
                    dt = new List<LoadChildElements>();
                    dt = LoadChildElements.getComplexTypeValues("http://www.bradeno.mu/xbrl/bradeno-type", questObj.Datatype);

                    // The cell is rebuilt so it is bound to the current option list; the saved
                    // value assigned afterwards replaces the first option that GetComboDatasource
                    // preselected.
                    dgScoping.Rows[dctScopingIndex[key2]].Cells[Columns.ScopingValues] = GetComboDatasource(questObj, dt);
                    dgScoping.Rows[dctScopingIndex[key2]].Cells[Columns.ScopingValues].ReadOnly = false;
                    dgScoping.Rows[dctScopingIndex[key2]].Cells[Columns.ScopingValues].Value = objScopining.Value;
                }
                else
                {
                    dgScoping.Rows[dctScopingIndex[key2]].DefaultCellStyle.BackColor = Color.Gray;
                    dgScoping.Rows[dctScopingIndex[key2]].DefaultCellStyle.ForeColor = Color.White;
                    dgScoping.Rows[dctScopingIndex[key2]].Cells[Columns.ScopingValues].Value = string.Empty;
                    dgScoping.Rows[dctScopingIndex[key2]].Cells[Columns.ScopingValues].ReadOnly = true;
                }
            }
            catch (Exception ex)
            {
                AppLog.AddtoExceptionLog(ex);
            }
                                
        }
        /// <summary>
        /// To set the column as Combobox with values inside
        /// </summary>
        /// <param name="questObj">Taxonomy Element object</param>
        /// <param name="objchild">List of values within the element</param>
        /// <returns>Combobox with the values</returns>
        private static DataGridViewCell GetComboDatasource(ScopingQuestion questObj, List<LoadChildElements> objchild)
        {
            DataGridViewComboBoxCell dataGridViewCellStyle = new DataGridViewComboBoxCell();
            try
            {
                // DisplayMember and ValueMember both name "Value", so the text shown and the value
                // stored in the cell come from the same property of each option.
                dataGridViewCellStyle.DataSource = objchild;
                dataGridViewCellStyle.DisplayMember = "Value";
                dataGridViewCellStyle.ValueMember = "Value";
                // The first option is preselected only when the question text is non-empty. An
                // empty option list makes objchild[0] throw; the catch logs it and returns the
                // bound cell with nothing selected.
                if (!string.IsNullOrEmpty(questObj.ScopingQst)) dataGridViewCellStyle.Value = objchild[0].value;
                return dataGridViewCellStyle;
            }
            catch (Exception ex)
            {
                AppLog.AddtoExceptionLog(ex);
                return dataGridViewCellStyle;
            }
        }
        private static DataGridViewCell SetDatePickerCell()
        {
            try
            {
                // Creates a new CalendarCell for a grid cell that edits dates; any failure goes to
                // the caller.
                CalendarCell calCell = new CalendarCell();
                return calCell;
            }
            catch (Exception)
            {
                throw;
            }
        }
        public List<ScopingQuestionXmlDetails> GetScopingQuestionPreferenceDetails()
        {
            try
            {
                // CodeBase is a file URI; GetDirectoryName turns it into a path starting with
                // file:\, which the first Replace strips. The preference file is then looked for
                // in the parent of the assembly's folder: an assembly in C:\app\bin reads
                // C:\app\ScopingQuestionPreference.xml.
                string filepath = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().CodeBase).Replace("file:\\", "").Replace("/", "\\");
                string dllpath = System.IO.Directory.GetParent(filepath).FullName.Replace("/", "\\");
                List<ScopingQuestionXmlDetails> objScopingElementDetm = new List<ScopingQuestionXmlDetails>();
                if (File.Exists(dllpath + "\\ScopingQuestionPreference.xml"))
                {
                    XDocument doc = XDocument.Load(dllpath + "\\ScopingQuestionPreference.xml");
                    if (doc != null)
                    {
                        List<XElement> elements = new List<XElement>();
                        // Each child of the root becomes one answer; every child must carry both
                        // name and value attributes.
                        elements = doc.Root.Elements().Select(xele => xele).ToList();

                        foreach (XElement xele in elements)
                        {
                            objScopingElementDetm.Add(new ScopingQuestionXmlDetails
                            {
                                Name = xele.Attribute("name").Value.ToString(),
                                Value = xele.Attribute("value").Value.ToString()
                            });
                        }
                    }

                }

                return objScopingElementDetm;
            }
            catch (Exception)
            {
                // Any error, such as an element missing its name or value attribute, throws away
                // every entry read so far and returns an empty list instead of a partial one.
                return new List<ScopingQuestionXmlDetails>();
            }
        }

        public void SubmitButtonClickCall(object sender, EventArgs e)
        {            
            // Lets other code run the same validation, saving and sheet update as clicking Submit.
            btnSubmit_Click(sender, e);
        }
        #endregion

        #region Core operations

        /// <summary>
        /// To Write the preferences of the scoping question options
        /// </summary>
        private void WriteScopingQuestionXML()
        {
            try
            {
                System.Text.StringBuilder strSandDxml = new System.Text.StringBuilder();

                // The XML is assembled as text. SecurityElement.Escape escapes the question and
                // the answer so that quotes, ampersands and angle brackets cannot break the
                // attribute values.
                strSandDxml.Append("<ScopingQuestion>");

                foreach (DataGridViewRow dr in dgScoping.Rows)
                {
                    string sheetName = Convert.ToString(dr.Cells[Columns.ScopingQuestion].Value).Trim();
                    string sheetvalue = Convert.ToString(dr.Cells[Columns.ScopingValues].Value);
                    // First throws if a row's question text matches no loaded question, and the
                    // catch below rethrows it, so nothing is saved.
                    string SheetNumber = ScopingElementDetails.Where(f => f.ScopingQst.ToString().Trim() == sheetName).Select(f => f.ElementID.ToString()).First(); ;
                    // The ID is the part of ElementID after the first '#': an ElementID of
                    // a.xsd#q1 gives q1. An ElementID without '#' makes the index throw.
                    strSandDxml.Append("<item question=\"" + System.Security.SecurityElement.Escape(sheetName.Trim()) + "\" value=\"" + System.Security.SecurityElement.Escape(sheetvalue) + "\" ID= \"" + SheetNumber.Split('#')[1] + "\" />");
                }

                strSandDxml.Append("</ScopingQuestion>");

                // The XML string is stored on data first, then data is asked to write the
                // submitted answers.
                data.ScopingQuestion = strSandDxml.ToString();
                data.WriteSubmittedQuestionDetails();
            }
            catch (Exception)
            {

                throw;
            }
        }
        private void WriteScopingQuestionPreferenceInternal(string strXml)
        {
            try
            {
                string strSandD;
                string filepath = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().CodeBase).Replace("file:\\", "").Replace("/", "\\");
                // The folder is found the same way as in GetScopingQuestionPreferenceDetails, so
                // this writes the file that method reads.
                string dllpath = System.IO.Directory.GetParent(filepath).FullName.Replace("/", "\\");
                
                    using (System.IO.StringWriter sw = new System.IO.StringWriter())
                    {
                        sw.Write(strXml);

                        strSandD = sw.ToString();
                    }
                    // If the folder does not exist, nothing is written and no error is raised.
                    if (Directory.Exists(dllpath))
                    {
                        string destPathConsolidated = dllpath + "\\ScopingQuestionPreference.xml";
                        if (File.Exists(destPathConsolidated))
                        {
                            // An existing file is deleted and recreated, so the new XML replaces
                            // it completely rather than being appended.
                            File.Delete(destPathConsolidated);
                        }
                        using (FileStream stream = File.Create(destPathConsolidated))
                        {
                            Byte[] info = new UTF8Encoding(true).GetBytes(strSandD);
                            stream.Write(info, 0, info.Length);
                            stream.Close();
                        }
                    }
                
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// To Delete all Typed Dimension Columns in each sheet
        /// </summary>
        private void DeleteTypedRows()
        {
            SheetDetails sheetDetails;
            int placeholderstartRow = 0;
            int placeholderendRow = 0;
            // Every sheet in the shared workbook is scanned; only layouts containing a placeholder
            // with ID #TYPDIM# contribute rows.
            foreach (Worksheet worksheet in CommonData._WORKBOOK.Sheets)
            {
                SheetEditorBL objLayoutEditor = new SheetEditorBL();
                sheetDetails = objLayoutEditor.GetSheetDetails(worksheet.Name, true, true);
                Worksheet currentSheet = worksheet;
                List<int> lstrownumbers = new List<int>();
                foreach (LayoutDetails objlayoutdetails in sheetDetails.Layouts)
                {
                    if (!objlayoutdetails.Placeholders.Exists(p => p.PlaceholderId == "#TYPDIM#"))
                        continue;
                    placeholderstartRow = objlayoutdetails.TablePlaceholder.StartRow;
                    placeholderendRow = objlayoutdetails.TablePlaceholder.EndRow;
                    // The row right after the table's start row through its end row is collected:
                    // a table from row 10 to row 14 yields rows 11, 12, 13 and 14.
                    for (int intRowIndex = placeholderstartRow + 1; intRowIndex <= placeholderendRow; intRowIndex++)
                    {
                        lstrownumbers.Add(intRowIndex);
                    }
                }
                AddDeleteRow objAddRow = new AddDeleteRow();
                // Within each layout the reversed list runs bottom-up (14, 13, 12, 11), so
                // deleting a row does not shift the row numbers still waiting to be deleted.
                lstrownumbers.Reverse();
                foreach (int rownumbers in lstrownumbers)
                {
                    Range Rg = currentSheet.get_Range("A" + rownumbers.ToString(), Type.Missing);
                    objAddRow.DeleteRowForTypedDimension(ref currentSheet, Rg);
                }
            }
        }
        private bool ResetSheetValue(string sheetName)
        {
            try
            {
                Worksheet worksheet = null;
                try
                {
                    // Looking up a missing sheet name throws; that is reported as false before
                    // anything is unlocked.
                    worksheet = CommonData._WORKBOOK.Sheets[sheetName] as Worksheet;
                }
                catch
                {
                    return false;
                }
                Startup objStartUp = new Startup();
                objStartUp.UnlockAllSheets(sheetName);
                SheetEditorBL objLayoutEditor = new SheetEditorBL();
                SheetDetails sheetDetails = objLayoutEditor.GetSheetDetails(sheetName, true, true);
                foreach (var layoutDetail in sheetDetails.Layouts)
                {
                    // Layout LytBR340_3 is cleared range by range from the country XML; every
                    // other layout is cleared cell by cell, skipping locked cells.
                    if (layoutDetail.LayoutName == "LytBR340_3")
                    {
                        AddDeleteRow objAddDeleteRow = new AddDeleteRow();
                        var continc = objAddDeleteRow.LoadCountryXml();
                        List<string> NotContainPalebluecol = new List<string>();
                        // Only the row after the first country range's RowStart is scanned.
                        // Columns that hold a formula on a pale blue fill there are kept out of
                        // the clearing below for every range.
                        Range r = (Range)worksheet.get_Range(layoutDetail.TablePlaceholder.StartCol + (Convert.ToInt32((continc.First().RowStart)) + 1), layoutDetail.TablePlaceholder.EndCol + (Convert.ToInt32(continc.First().RowStart) + 1));
                        foreach (Range objRange in r.Cells)
                        {
                            if (objRange.Formula.ToString().StartsWith("=") && Convert.ToInt32(objRange.Interior.ColorIndex) == Convert.ToInt32(ExcelColor2003.PaleBlue))
                                NotContainPalebluecol.Add(ExtensionMethods.Chr(objRange.Column));
                        }

                        foreach (var objcont in continc)
                        {
                            for (int column = ExtensionMethods.Asc(layoutDetail.TablePlaceholder.StartCol); column <= ExtensionMethods.Asc(layoutDetail.TablePlaceholder.EndCol); column++)
                            {
                                if (NotContainPalebluecol.Contains(ExtensionMethods.Chr(column)))
                                    continue;
                                // For each country range, rows RowStart+1 through RowEnd of a
                                // column are cleared at once, leaving the row at RowStart itself
                                // untouched.
                                Range rgClean = (Range)worksheet.get_Range(ExtensionMethods.Chr(column) + (Convert.ToInt32(objcont.RowStart) + 1), ExtensionMethods.Chr(column) + objcont.RowEnd);
                                rgClean.Value2 = null;
                            }
                        }
                    }
                    else
                    {
                        for (int row = layoutDetail.TablePlaceholder.StartRow; row <= layoutDetail.TablePlaceholder.EndRow; row++)
                        {
                            for (int column = ExtensionMethods.Asc(layoutDetail.TablePlaceholder.StartCol); column <= ExtensionMethods.Asc(layoutDetail.TablePlaceholder.EndCol); column++)
                            {
                                Range rg = (Range)worksheet.get_Range(ExtensionMethods.Chr(column) + row, Type.Missing);
                                // Locked cells are skipped, so only unlocked input cells are
                                // emptied.
                                if ((bool)rg.Locked)
                                {
                                    continue;
                                }
                                rg.Value2 = string.Empty;
                            }
                        }
                    }
                }
                // The sheet is locked again only on success; if an error is thrown after it was
                // unlocked, false is returned and the sheet stays unlocked.
                objStartUp.LockAllSheets(sheetName);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        private void bgWrk_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                // Marking the workbook as saved lets it close without a save prompt. Excel itself
                // quits only when this is its sole open workbook; otherwise just this workbook
                // closes, unsaved.
                CommonData._WORKBOOK.Saved = true;
                if (CommonData._WORKBOOK.Application.Workbooks.Count == 1)
                    CommonData._WORKBOOK.Application.Quit();
                else
                    CommonData._WORKBOOK.Close(false, Type.Missing, Type.Missing);
            }
            catch
            {

            }

        }
        private void DeleteFilingInfoXmlDetails()
        {
            try
            {
                // The temporary file lives in the roaming application data folder under iFileTemp;
                // nothing happens if the folder or the file is missing.
                string xmlPath = @Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\iFileTemp\\";
                if (Directory.Exists(xmlPath))
                {
                    string srcfilePath = xmlPath + "FilingInfoTemp.xml";
                    if (File.Exists(srcfilePath))
                    {
                        File.Delete(srcfilePath);
                    }
                }
            }
            catch (Exception)
            {
                
                throw;
            }
        }

        /// <summary>
        /// To update the FilingInfo with the scoping question details
        /// </summary>
        /// <returns></returns>
        public Object SetScopingDetails()
        {
            // Copies the saved answers into the table of FilingInfo's second layout, row by row.
            // Each row's primary element is matched to a question by ElementID, and that question
            // to a saved answer by trimmed name. Returns a boxed bool: false if the sheet is
            // missing or any step throws.
            try
            {
                Worksheet worksheet = null;

                try
                {
                    // The sheet is looked up through the application, so it must exist in
                    // whichever workbook the application resolves it from; a missing sheet throws
                    // and gives false below.
                    worksheet = CommonData._WORKBOOK.Application.Sheets["FilingInfo"] as Worksheet;
                }
                catch
                {
                }

                if (worksheet == null)
                    return false;
                Startup objStartUp = new Startup();
                Startup.UnProtect();
                objStartUp.UnlockAllSheets(worksheet.Name);

                // A hidden FilingInfo sheet is made visible; it is not hidden again here.
                if (worksheet.Visible == XlSheetVisibility.xlSheetHidden)
                {
                    worksheet.Visible = XlSheetVisibility.xlSheetVisible;

                }
                LayoutEditorBL objLayoutEditor = new LayoutEditorBL();
                List<LayoutDetails> lstlayoutdetails = objLayoutEditor.GetLayoutDetailsFromSheet(worksheet.Name, true);
                // The second layout is used; a sheet with fewer than two layouts throws and the
                // method returns false.
                LayoutDetails objlayoutdetails = lstlayoutdetails[1];
                Placeholder placeholder = objlayoutdetails.TablePlaceholder;
                List<ScopingQuestionXmlDetails> objScopingElementDetm = new List<ScopingQuestionXmlDetails>();
                objScopingElementDetm = ScopingQuestionXmlDetails.GetScopingQuestionXMLDetails();
                for (int row = placeholder.StartRow; row <= placeholder.EndRow; row++)
                {
                    Range rg = (Range)worksheet.get_Range(placeholder.StartCol + row, Type.Missing);
                    var prel = GetPlaceholderValue.GetPrimaryElementForCell(lstlayoutdetails[1].GetLeftPrimaryCol(), row, ref worksheet, ref objlayoutdetails, null);
                    // If no primary element is found for a row, prel is null, the lookup throws
                    // and the whole method returns false.
                    ScopingQuestion objScopinQuest = ScopingElementDetails.Find(p => p.ElementID == prel.ElHref);
                    
                    bool flagIsFound = false;

                    // Rows whose element has no matching question are cleared, grayed and locked.
                    // Rows whose question has no saved answer are left unchanged because the inner
                    // loop finds no match.
                    if (objScopinQuest != null)
                    {
                        foreach (ScopingQuestionXmlDetails obj in objScopingElementDetm)
                        {
                            if (objScopinQuest.ScopingQst.Trim() == obj.Name.Trim())
                            {
                                try
                                {
                                    // Turning off the in-cell dropdown is tried separately; an
                                    // error here is ignored so the value is still written.
                                    rg.Validation.InCellDropdown = false;
                                }
                                catch
                                { }
                                rg.Value2 = obj.Value;
                                // An empty answer leaves a cleared cell with color index 15, and a
                                // non-empty one gets color index 2 with no pattern. Both are
                                // locked, so the user cannot edit them on the sheet.
                                if (string.IsNullOrEmpty(obj.Value))
                                {
                                    rg.Value2 = string.Empty;
                                    rg.Interior.ColorIndex = 15;
                                    rg.Locked = true;
                                }
                                else
                                {
                                    rg.Interior.ColorIndex = 2;
                                    rg.Interior.Pattern = XlPattern.xlPatternNone;
                                    rg.Locked = true;
                                }
                                break;
                            }
                        }
                    }
                    else
                    {
                        rg.Value2 = string.Empty;
                        rg.Interior.ColorIndex = 15;
                        rg.Locked = true;
                    }
                }
                objStartUp.LockAllSheets(worksheet.Name);
                Startup.UnProtect();
                return true;
            }
            catch (Exception)
            {
                return false;
            }

        }

        #endregion

        #region Validation Methods

        private void LoadScopingQuestion_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only a close that follows Alt+F4 is cancelled; the flag is cleared at once, so the
            // next close from a button goes through. With ControlBox off, the buttons are the
            // intended way out.
            if (ALT_F4)
            {
                e.Cancel = true;
                ALT_F4 = false;
            }
        }

        private void LoadScopingQuestion_KeyDown(object sender, KeyEventArgs e)
        {
            // The flag is recomputed on every key press, so any later key clears it and a stale
            // Alt+F4 cannot block a later close.
            ALT_F4 = e.KeyCode.Equals(Keys.F4) && e.Alt;
        }


        #endregion Validation Methods

        private void panel3_Paint(object sender, PaintEventArgs e)
        {

        }



        private void dgScoping_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                if (e.RowIndex == -1) return;
                
                // Only value-column edits in dropdown cells are handled; text cells and the
                // read-only question column are ignored.
                if (e.ColumnIndex == 1)
                {
                    string valColumnType = dgScoping.Rows[e.RowIndex].Cells[Columns.ScopingValues].GetType().Name;
                    if (valColumnType == "DataGridViewComboBoxCell")
                    {
                        int rowIndex = e.RowIndex;
                        switch (rowIndex)
                        {
                            // Row 2 is the controlling question, the same row as
                            // validationlist[0]. Unlike updatecelldetails, this path restores no
                            // saved value, so a re-enabled row 3 starts on its first option.
                            case 2:
                                string key = dctScopingIndex.Where(f => f.Value == validationlist[0]).Select(f => f.Key.ToString()).First();
                                string dgValue = dgScoping.Rows[dctScopingIndex[key]].Cells["ScopingValue"].Value.ToString();
                                string key2 = dctScopingIndex.Where(f => f.Value == validationlist[1]).Select(f => f.Key.ToString()).First();
                                if (dgValue == "Option 3 - Alternative Standardised Approach")
                                {

                                    dgScoping.Rows[dctScopingIndex[key2]].DefaultCellStyle.BackColor = Color.White;
                                    dgScoping.Rows[dctScopingIndex[key2]].DefaultCellStyle.ForeColor = Color.Black;
                                    ScopingQuestion questObj = ScopingElementDetails.Where(f => f.ScopingQst.ToString() == key2.ToString()).First();
                                    List<LoadChildElements> dt;
                                    dt = new List<LoadChildElements>();
                                    dt = LoadChildElements.getComplexTypeValues("http://www.bradeno.mu/xbrl/bradeno-type", questObj.Datatype);

                                    dgScoping.Rows[dctScopingIndex[key2]].Cells[Columns.ScopingValues] = GetComboDatasource(questObj, dt);
                                    dgScoping.Rows[dctScopingIndex[key2]].Cells[Columns.ScopingValues].ReadOnly = false;
                                }
                                else
                                {
                                    dgScoping.Rows[dctScopingIndex[key2]].DefaultCellStyle.BackColor = Color.Gray;
                                    dgScoping.Rows[dctScopingIndex[key2]].DefaultCellStyle.ForeColor = Color.White;
                                    dgScoping.Rows[dctScopingIndex[key2]].Cells[Columns.ScopingValues].Value = string.Empty;
                                    dgScoping.Rows[dctScopingIndex[key2]].Cells[Columns.ScopingValues].ReadOnly = true;
                                }
                                break;
                            default:
                                break;
                        }
                        Type dgvType = dgScoping.GetType();
                        // Reflection sets the DataGridView's non-public latestEditingControl field
                        // to null, so the grid no longer holds on to the editing control from this
                        // edit. This depends on that internal field name existing; if it does not,
                        // pi is null and SetValue throws, which the catch logs.
                        FieldInfo pi = dgvType.GetField("latestEditingControl", BindingFlags.Instance | BindingFlags.NonPublic);
                        pi.SetValue(dgScoping, null);
                    }
                }
            }
            catch (Exception ex)
            {
                AppLog.AddtoExceptionLog(ex);
            }
            
        }

  
        private void dgScoping_CellMouseEnter(object sender, DataGridViewCellEventArgs e)
        {
            // Header cells have index -1 and are skipped; for data cells the tooltip shows the
            // full cell text, which helps when a value is cut off.
            if (e.ColumnIndex >= 0 && e.RowIndex >= 0)
            {
                    var dgvCell = dgScoping.Rows[e.RowIndex].Cells[e.ColumnIndex];
                    // A cell with a null value, for example a combo cell with no selection,
                    // gets an empty tooltip.
                    dgvCell.ToolTipText =
                    Convert.ToString(dgScoping.Rows[e.RowIndex].Cells[e.ColumnIndex].Value);
            }
        }

    }
}
