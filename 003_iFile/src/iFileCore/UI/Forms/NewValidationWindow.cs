/*
 * Shows the errors and warnings from a validation run in a grid, lets the user narrow it with
 * drop-down filters held in a frozen first row or with a free-text search, and selects the linked
 * workbook cell when an element row's text is double-clicked. The constructor closes any window
 * still held in CommonData.newvalWindow; then BindErrorGrid or BindAnnextureErrorGrid builds one
 * block of rows per error, all sharing one RowTagValue.srno, and ends with CreateFilter turning
 * row 0 into the filter row. FilterRowColumn and ShowSearchResult show or hide whole blocks by
 * that srno. The window is either docked into the workbook's task pane through AttachForm or
 * floating, and the handlers read the text of btnAttachDetach to tell which. The static
 * IsFormCloseEvent decides whether FormClosing asks for confirmation, so each programmatic close
 * in this class sets it to false first.
 */
using iFile.iFileCore.Classes;
using iFile.iFileCore.UI.UserControls;
using static iFile.iFileCustom.Classes.Constant;
using NotesPreview = iFile.iFileCustom.UI.UserControls.NotesPreview;
using iFile.iFileCustom.UI.Forms;
using iFile.iFileCustom.UI.UserControls;
using iFile.iFileCustom.Utility;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Drawing;
using System.IO;
using System.Web;
using System.Windows.Forms;
using TextField = TXTextControl.TextField;
using Worksheet = Microsoft.Office.Interop.Excel.Worksheet;
using XlWindowState = Microsoft.Office.Interop.Excel.XlWindowState;

namespace iFile.iFileCore.UI.Forms
{
    public partial class NewValidationWindow : BaseForm
    {
        /// <summary>
        /// Static, so it must be set before the window is built. When true, panel6 (textXBRLError)
        /// is the information panel that ShowHeader and HideHeader toggle, panel4 is hidden at
        /// construction, and Re-Validate follows IsFromValidate. When false, panel4
        /// (textValidationError) takes that role and panel6 is hidden. The value is also handed to
        /// the Excel export.
        /// </summary>
        public static Boolean IsGenuine = false;
        /// <summary>
        /// Size of the form captured by AttachForm just before the window is docked.
        /// </summary>
        private Size formSize;
        /// <summary>
        /// Last window state that was not Minimized. NewValidationWindow_Resize updates it on every
        /// resize and AttachForm records it before docking; it starts as Maximized.
        /// </summary>
        public FormWindowState frmStoreWindowState = FormWindowState.Maximized;
        /// <summary>
        /// When true, NewValidationWindow_FormClosing asks the user to confirm before closing. The
        /// constructor, btnRevalidate_Click and btnSaveInstance_Click set it to false before they
        /// close a window themselves, so those closes skip the question. Being static, the value is
        /// shared by every instance.
        /// </summary>
        public static bool IsFormCloseEvent = true;
        /// <summary>
        /// Snapshot of the value each filter combo in row 0 held after the last filtering, starting
        /// as the column header text, which means no filter. FilterRowColumn compares these against
        /// the combos to see whether anything changed and rewrites all four in its finally block;
        /// CellMouseDown rewrites them after clearing a filter. BindAnnextureErrorGrid sets only
        /// errMesgFilter and errTypeFilter, so SectionFilter and errIdFilter stay empty until the
        /// first FilterRowColumn run.
        /// </summary>
        private string errMesgFilter = string.Empty;
        private string SectionFilter = string.Empty;
        private string errIdFilter = string.Empty;
        private string errTypeFilter = string.Empty;
        /// <summary>
        /// Read only when IsGenuine is true, where it decides whether Re-Validate is shown.
        /// </summary>
        public static bool IsFromValidate = true;
        /// <summary>
        /// Text field that was under the mouse at the previous MouseMove over textValidationError,
        /// or null. It lets the handler tell a move onto a new field from a move inside the same
        /// one.
        /// </summary>
        private TextField tfCurField = null;
        /// <summary>
        /// Tooltip built in code for textValidationError's text fields, separate from the
        /// designer's balloon toolTip2 used on the buttons.
        /// </summary>
        private ToolTip toolTip1 = new ToolTip();

        public NewValidationWindow(List<ErrorsToDisplay> lstErrtoDisp)
        {
            // Only one validation window is kept: any window registered in CommonData.newvalWindow
            // is closed before this one builds its controls. IsFormCloseEvent is dropped to false
            // around the Close so the old window's FormClosing skips the confirmation, then
            // restored to true so this new window will ask when the user closes it.
            if (CommonData.newvalWindow != null)
            {
                NewValidationWindow newValWinLocal = (NewValidationWindow)CommonData.newvalWindow;
                if (newValWinLocal != null)
                {
                    //---Close already open win
                    IsFormCloseEvent = false;
                    // Close runs the old window's FormClosing, which undoes its docking if it was
                    // attached and sets CommonData.newvalWindow back to null.
                    newValWinLocal.Close();
                    IsFormCloseEvent = true;
                }
            }
            // InitializeComponent must come first; every later line here reads or changes the
            // controls it creates.
            InitializeComponent();
            IntializeValuesCommon();

            // Replaces the designer's 6.25 pt Verdana on the four note labels with 8 pt, keeping
            // each label's own style, so label2 stays bold.
            Single fontsz = 8;

            this.label1.Font = new Font("Verdana", fontsz, label1.Font.Style);
            this.label2.Font = new Font("Verdana", fontsz, label2.Font.Style);
            this.label3.Font = new Font("Verdana", fontsz, label3.Font.Style);
            this.label4.Font = new Font("Verdana", fontsz, label4.Font.Style);

            // The English sentence is the lookup key passed to LngLbl.Get, so its wording must
            // match the translation table exactly. The returned text replaces the designer text.
            this.label3.Text = LngLbl.Get("Errors – Company needs to provide the correction to the information.", CommonData._ToolLanguage);
            this.label4.Text = LngLbl.Get("Warnings – Company needs to recheck the information provided but may still proceed to zip the document.", CommonData._ToolLanguage);

            // Picks which information panel and buttons are visible. Example: IsGenuine true with
            // IsFromValidate false hides panel4 and Re-Validate, leaving panel6; IsGenuine false
            // hides panel6 and shows Re-Validate whatever IsFromValidate holds.
            if (IsGenuine)
            {
                panel4.Visible = false;
                if (IsFromValidate == true)
                {
                    btnRevalidate.Visible = true;
                }
                else
                {
                    btnRevalidate.Visible = false;
                }
            }
            else
            {
                panel6.Visible = false;
                btnRevalidate.Visible = true;
            }

            // Types are compared in lower case, so "Error" and "ERROR" both count; each item's
            // errorType must be non-null because ToLower is called on it. Items typed "genuine" or
            // "error" are the blocking ones.
            List<ErrorsToDisplay> CustErrorstobeDisplayed = lstErrtoDisp.FindAll(p => p.errorType.ToLower() == "genuine");
            List<ErrorsToDisplay> StdErrorstobeDisplayed = lstErrtoDisp.FindAll(p => p.errorType.ToLower() == "error");

            // Save XBRL Zip File stays visible only when no blocking item is present; for example,
            // a list holding only "warning" and "possible" items keeps it.
            // NewValidationWindow_Load later rearranges the buttons according to this visibility.
            if ((CustErrorstobeDisplayed != null && CustErrorstobeDisplayed.Count > 0) || (StdErrorstobeDisplayed != null && StdErrorstobeDisplayed.Count > 0))
            {
                btnSaveInstance.Visible = false;
            }

            // The Tag on labelSyn's parent (panel21) is the state TogglePanel reads and flips
            // between "Open" and "Close".
            this.labelSyn.Parent.Tag = "Close";
            // IsAnnexture chooses between the two binders, which build the same row layout. The
            // annexure one writes no start and end log lines and leaves SectionFilter and
            // errIdFilter unset.
            if (!CommonData._PROJECTCONFIG.IsAnnexture)
            {
                BindErrorGrid(lstErrtoDisp);
            }
            else
            {
                BindAnnextureErrorGrid(lstErrtoDisp);
            }

            // Puts the placeholder prompt in the search box, translated for the "ms" tool
            // language. txtSearchRich_Enter clears it when the box gains focus, and SearchOnGrid
            // treats it as an empty search.
            string strVal = EditRuleRepository.TypeToSearchText;
            if (CommonData._ToolLanguage == "ms")
            {
                strVal = LngLbl.Get(strVal, CommonData._ToolLanguage);
            }
            txtSearchRich.Text = strVal;
        }


        /// <summary>
        /// Fills the error grid with the errors to display
        /// </summary>
        private void BindErrorGrid(List<ErrorsToDisplay> lstErrtoDisp)
        {
            // Writes a start timestamp to the application log. A matching end line is written at
            // the bottom even when the list is null or empty and nothing is bound.
            String s = "Bind to Grid start ";
            ApplicationLog.WriteEvent(s + DateTime.Now.ToString());
            // With a null or empty list no columns are added, so the grid stays empty and
            // CreateFilter is not called.
            if (lstErrtoDisp != null && lstErrtoDisp.Count > 0)
            {
                // Sorts the caller's list in place by the default ordering of ErrorsToDisplay. The
                // srno numbers follow that order, and the caller's list is left sorted.
                lstErrtoDisp.Sort();

                //Add columns
                dgErrorView.Columns.Add("No", LngLbl.Get("Sr.No", CommonData._ToolLanguage));
                dgErrorView.Columns.Add("Hyphen", "");
                dgErrorView.Columns.Add("ErrMesg", LngLbl.Get("Error Message/Description", CommonData._ToolLanguage));
                dgErrorView.Columns.Add("Section", LngLbl.Get("Error Section", CommonData._ToolLanguage));
                dgErrorView.Columns.Add("ErrId", LngLbl.Get("Error ID", CommonData._ToolLanguage));
                dgErrorView.Columns.Add("ErrType", LngLbl.Get("Error Classification", CommonData._ToolLanguage));
                dgErrorView.CellBorderStyle = DataGridViewCellBorderStyle.SingleVertical;
                // Switched on only while binding. With columns present, the grid then holds its
                // new-row placeholder at index 0, which gives the first Clone below a row with the
                // right cells. It is switched off again at the end.
                dgErrorView.AllowUserToAddRows = true;
                dgErrorView.ColumnHeadersVisible = true;
                dgErrorView.ColumnHeadersDefaultCellStyle.BackColor = Color.FromArgb(187, 176, 46);
                // The header texts form the initial filter snapshot: a filter combo that shows its
                // header text means that column is not filtered.
                errMesgFilter = dgErrorView.Columns[2].HeaderText;
                SectionFilter = dgErrorView.Columns[3].HeaderText;
                errIdFilter = dgErrorView.Columns[4].HeaderText;
                errTypeFilter = (dgErrorView.Columns[5].HeaderText);
                // Three fonts derived from the grid's default cell font: underline for the
                // "Element(s) to check" label, regular for ordinary cells, and bold for the column
                // headers and the filter row.
                Font fnt = new Font(dgErrorView.DefaultCellStyle.Font, FontStyle.Underline);
                Font fntStd = new Font(dgErrorView.DefaultCellStyle.Font, FontStyle.Regular);
                Font fntBold = new Font(dgErrorView.DefaultCellStyle.Font, FontStyle.Bold);

                // Sets starting widths of 20, 10, 430, 180, 80 and 90 for the six columns and
                // turns off header sorting, so the row order built here stays as built: filter row
                // first, with each error's rows kept together.
                for (Int32 n = 0; n < dgErrorView.Columns.Count; n++)
                {
                    if (n == 0)
                    {
                        dgErrorView.Columns[n].Width = 20;
                    }
                    else if (n == 1)
                    {
                        dgErrorView.Columns[n].Width = 10;
                    }
                    else if (n == 2)
                    {
                        dgErrorView.Columns[n].Width = 430;
                    }
                    else if (n == 3)
                    {
                        dgErrorView.Columns[n].Width = 180;
                    }
                    else if (n == 4)
                    {
                        dgErrorView.Columns[n].Width = 80;
                    }
                    else if (n == 5)
                    {
                        dgErrorView.Columns[n].Width = 90;
                    }

                    dgErrorView.Columns[n].SortMode = DataGridViewColumnSortMode.NotSortable;
                    dgErrorView.Columns[n].HeaderCell.Style.Font = fntBold;
                }

                // After this Add, rowNew sits at index 0 ahead of the placeholder, so every later
                // Clone of Rows[0] copies this header row, including its bold font and blue back
                // color. Each cloned row therefore sets its own ReadOnly flag, back color and cell
                // fonts. CreateFilter later turns this row into the filter row.
                DataGridViewRow rowNew = (DataGridViewRow)dgErrorView.Rows[0].Clone();

                rowNew.ReadOnly = false;
                rowNew.DefaultCellStyle.Font = fntBold;
                rowNew.DefaultCellStyle.BackColor = Color.FromArgb(162, 188, 216);
                dgErrorView.Rows.Add(rowNew);
                // srno numbers the errors from 1 and is stored in every row of an error's block;
                // filtering and search gather rows by it.
                int srno = 1;
                foreach (ErrorsToDisplay item in lstErrtoDisp)
                {
                    Color crtRowColor;
                    // Alternates block shading: odd srno gets white and even srno light grey, so
                    // errors 1, 2 and 3 get white, grey and white.
                    if ((srno) % 2 == 0)
                    {
                        crtRowColor = Color.FromArgb(237, 237, 237);
                    }
                    else
                    {
                        crtRowColor = Color.White;
                    }

                    // Every block opens with an empty spacer row tagged IsBlnk. Several filter and
                    // search paths leave such rows hidden because of that flag.
                    DataGridViewRow rowMesg = (DataGridViewRow)dgErrorView.Rows[0].Clone();

                    rowMesg.Tag = new RowTagValue
                    {
                        linkelementExcelAddr = null,
                        IsBottomPaint = true,
                        srno = srno,
                        IsBlnk = true
                    };

                    rowMesg.Cells[0].Style.Font = fntStd;
                    rowMesg.Cells[1].Style.Font = fntStd;
                    rowMesg.Cells[3].Style.Font = fntStd;
                    rowMesg.Cells[4].Style.Font = fntStd;
                    rowMesg.Cells[5].Style.Font = fntStd;

                    rowMesg.DefaultCellStyle.BackColor = crtRowColor;
                    rowMesg.ReadOnly = true;
                    dgErrorView.Rows.Add(rowMesg);

                    Boolean isQuestdesp = false;

                    // With a question, the block's first text row shows the question and carries
                    // the srno, error id and classification. The message, if any, follows below it
                    // in black without those cells.
                    if (item.errorQuest != null && item.errorQuest != string.Empty)
                    {
                        //Custom rule type question
                        DataGridViewRow rowQues = (DataGridViewRow)dgErrorView.Rows[0].Clone();

                        rowQues.Cells[0].Value = srno;

                        // Doubled quotes are collapsed; for example, say ""yes"" becomes say
                        // "yes".
                        rowQues.Cells[2].Value = "Question:" + item.errorQuest.Replace("\"\"", "\"");

                        rowQues.Cells[4].Value = item.errorId;
                        // "error" and "genuine" show as Error in red; "warning" and "possible"
                        // show as Warning in dark orange. Any other type leaves the classification
                        // cell empty and colours the text red. For the "ms" tool language the
                        // classification text comes from LngLbl.Get.
                        if (item.errorType.ToLower() == "error" || item.errorType.ToLower() == "genuine")
                        {
                            rowQues.Cells[5].Value = "Error";
                            if (CommonData._ToolLanguage == "ms")
                            {
                                rowQues.Cells[5].Value = LngLbl.Get("Error", "ms");
                            }

                            rowQues.Cells[2].Style.ForeColor = Color.Red;
                        }
                        else if (item.errorType.ToLower() == "warning" || item.errorType.ToLower() == "possible")
                        {
                            rowQues.Cells[5].Value = "Warning";
                            if (CommonData._ToolLanguage == "ms")
                            {
                                rowQues.Cells[5].Value = LngLbl.Get("Warning", "ms");
                            }
                            rowQues.Cells[2].Style.ForeColor = Color.DarkOrange;
                        }
                        else
                        {
                            rowQues.Cells[2].Style.ForeColor = Color.Red;
                        }

                        rowQues.Cells[2].Style.Font = fntStd;
                        rowQues.Cells[0].Style.Font = fntStd;
                        rowQues.Cells[1].Style.Font = fntStd;
                        rowQues.Cells[3].Style.Font = fntStd;
                        rowQues.Cells[4].Style.Font = fntStd;
                        rowQues.Cells[5].Style.Font = fntStd;

                        rowQues.DefaultCellStyle.BackColor = crtRowColor;
                        rowQues.ReadOnly = true;
                        rowQues.Tag = new RowTagValue
                        {
                            linkelementExcelAddr = null,
                            IsBottomPaint = true,
                            IsBlnk = false,
                            srno = srno
                        };
                        dgErrorView.Rows.Add(rowQues);
                        isQuestdesp = true;
                    }

                    // Without a question, this single row carries the message, srno, error id and
                    // classification. For the "ms" tool language errorMesgar is shown instead of
                    // errorMesg.
                    if (!isQuestdesp)
                    {
                        DataGridViewRow rowErr = (DataGridViewRow)dgErrorView.Rows[0].Clone();
                        rowErr.Cells[0].Value = srno;
                        if (CommonData._ToolLanguage == "ms")
                        {
                            rowErr.Cells[2].Value = item.errorMesgar.Replace("\"\"", "\"");
                        }
                        else
                        {
                            rowErr.Cells[2].Value = item.errorMesg.Replace("\"\"", "\"");
                        }

                        rowErr.Cells[4].Value = item.errorId;
                        if (item.errorType.ToLower() == "error" || item.errorType.ToLower() == "genuine")
                        {
                            rowErr.Cells[5].Value = "Error";
                            if (CommonData._ToolLanguage == "ms")
                            {
                                rowErr.Cells[5].Value = LngLbl.Get("Error", "ms");
                            }
                            rowErr.Cells[2].Style.ForeColor = Color.Red;
                        }
                        else if (item.errorType.ToLower() == "warning" || item.errorType.ToLower() == "possible")
                        {
                            rowErr.Cells[5].Value = "Warning";
                            if (CommonData._ToolLanguage == "ms")
                            {
                                rowErr.Cells[5].Value = LngLbl.Get("Warning", "ms");
                            }
                            rowErr.Cells[2].Style.ForeColor = Color.DarkOrange;
                        }
                        else
                        {
                            rowErr.Cells[2].Style.ForeColor = Color.Red;
                        }

                        rowErr.Cells[2].Style.Font = fntStd;
                        rowErr.Cells[0].Style.Font = fntStd;
                        rowErr.Cells[1].Style.Font = fntStd;
                        rowErr.Cells[3].Style.Font = fntStd;
                        rowErr.Cells[4].Style.Font = fntStd;
                        rowErr.Cells[5].Style.Font = fntStd;

                        rowErr.DefaultCellStyle.BackColor = crtRowColor;
                        rowErr.ReadOnly = true;
                        rowErr.Tag = new RowTagValue
                        {
                            linkelementExcelAddr = null,
                            IsBottomPaint = true,
                            srno = srno,
                            IsBlnk = false
                        };
                        dgErrorView.Rows.Add(rowErr);
                    }
                    else
                    {

                        // The question was shown above, so the message, when present, gets its own
                        // spacer and a plain black row with no srno in column 0. FilterColumn
                        // therefore lists the question, not this message, in the message filter.
                        if (item.errorMesg != null && item.errorMesg != string.Empty)
                        {
                            DataGridViewRow rowMesg1 = (DataGridViewRow)dgErrorView.Rows[0].Clone();

                            rowMesg1.Tag = new RowTagValue
                            {
                                linkelementExcelAddr = null,
                                IsBottomPaint = true,
                                srno = srno,
                                IsBlnk = true
                            };

                            rowMesg1.Cells[0].Style.Font = fntStd;
                            rowMesg1.Cells[1].Style.Font = fntStd;
                            rowMesg1.Cells[3].Style.Font = fntStd;
                            rowMesg1.Cells[4].Style.Font = fntStd;
                            rowMesg1.Cells[5].Style.Font = fntStd;

                            rowMesg1.DefaultCellStyle.BackColor = crtRowColor;
                            rowMesg1.ReadOnly = true;
                            dgErrorView.Rows.Add(rowMesg1);

                            DataGridViewRow rowErr = (DataGridViewRow)dgErrorView.Rows[0].Clone();
                            if (CommonData._ToolLanguage == "ms")
                            {
                                rowErr.Cells[2].Value = item.errorMesgar.Replace("\"\"", "\"");
                            }
                            else
                            {
                                rowErr.Cells[2].Value = item.errorMesg.Replace("\"\"", "\"");
                            }

                            rowErr.Cells[2].Style.ForeColor = Color.Black;
                            rowErr.Cells[2].Style.Font = fntStd;
                            rowErr.Cells[0].Style.Font = fntStd;
                            rowErr.Cells[1].Style.Font = fntStd;
                            rowErr.Cells[3].Style.Font = fntStd;
                            rowErr.Cells[4].Style.Font = fntStd;
                            rowErr.Cells[5].Style.Font = fntStd;

                            rowErr.DefaultCellStyle.BackColor = crtRowColor;
                            rowErr.ReadOnly = true;
                            rowErr.Tag = new RowTagValue
                            {
                                linkelementExcelAddr = null,
                                IsBottomPaint = true,
                                srno = srno,
                                IsBlnk = false
                            };
                            dgErrorView.Rows.Add(rowErr);
                        }
                    }

                    // Closing spacer of the block's text part, added for every error.
                    DataGridViewRow rowMesg2 = (DataGridViewRow)dgErrorView.Rows[0].Clone();

                    rowMesg2.Tag = new RowTagValue
                    {
                        linkelementExcelAddr = null,
                        IsBottomPaint = true,
                        srno = srno,
                        IsBlnk = true
                    };

                    rowMesg2.Cells[0].Style.Font = fntStd;
                    rowMesg2.Cells[1].Style.Font = fntStd;
                    rowMesg2.Cells[3].Style.Font = fntStd;
                    rowMesg2.Cells[4].Style.Font = fntStd;
                    rowMesg2.Cells[5].Style.Font = fntStd;

                    rowMesg2.DefaultCellStyle.BackColor = crtRowColor;
                    rowMesg2.ReadOnly = true;
                    dgErrorView.Rows.Add(rowMesg2);

                    // The underlined label row appears only when the error has element links, and
                    // it acts as their heading.
                    if (item.lstEleLink != null && item.lstEleLink.Count > 0)
                    {
                        DataGridViewRow rowElemn = (DataGridViewRow)dgErrorView.Rows[0].Clone();
                        String str = "Element(s) to check";
                        if (CommonData._ToolLanguage == "ms")
                        {
                            str = LngLbl.Get(str, CommonData._ToolLanguage);
                        }
                        rowElemn.Cells[2].Value = str;
                        rowElemn.Cells[2].Style.ForeColor = Color.Black;
                        rowElemn.Cells[2].Style.Font = fnt;
                        rowElemn.Cells[0].Style.Font = fntStd;
                        rowElemn.Cells[1].Style.Font = fntStd;
                        rowElemn.Cells[3].Style.Font = fntStd;
                        rowElemn.Cells[4].Style.Font = fntStd;
                        rowElemn.Cells[5].Style.Font = fntStd;

                        rowElemn.DefaultCellStyle.BackColor = crtRowColor;
                        rowElemn.ReadOnly = true;
                        rowElemn.Tag = new RowTagValue
                        {
                            linkelementExcelAddr = null,
                            IsBottomPaint = true,
                            srno = srno,
                            IsBlnk = false
                        };
                        dgErrorView.Rows.Add(rowElemn);
                    }

                    if (item.lstEleLink != null && item.lstEleLink.Count > 0)
                    {
                        // numToShowBotLine counts the link rows so that the last one in the block
                        // is tagged IsBottomPaint false and the others true; three links give
                        // true, true, false.
                        int numToShowBotLine = 0;
                        foreach (ErrorElementLinks eleLink in item.lstEleLink)
                        {
                            Boolean isBlankNew = true;
                            DataGridViewRow rowElink = (DataGridViewRow)dgErrorView.Rows[0].Clone();
                            // A link with display text fills the hidden hyphen column, the link
                            // text, and its section name (linkelrName). A link without text stays
                            // an empty row tagged IsBlnk, though it still carries the link's cell
                            // address.
                            if (eleLink.linkTextToDisp != null && eleLink.linkTextToDisp != string.Empty)
                            {
                                rowElink.Cells[1].Value = "-";
                                rowElink.Cells[2].Value = eleLink.linkTextToDisp;
                                rowElink.Cells[3].Value = eleLink.linkelrName;
                                isBlankNew = false;
                            }
                            rowElink.Cells[2].Style.ForeColor = Color.Black;
                            rowElink.Cells[2].Style.Font = fntStd;
                            rowElink.Cells[0].Style.Font = fntStd;
                            rowElink.Cells[1].Style.Font = fntStd;
                            rowElink.Cells[3].Style.Font = fntStd;
                            rowElink.Cells[4].Style.Font = fntStd;
                            rowElink.Cells[5].Style.Font = fntStd;

                            rowElink.DefaultCellStyle.BackColor = crtRowColor;
                            rowElink.ReadOnly = true;

                            // Only link rows carry linkelementExcelAddr and ShowPrimary.
                            // Double-click, hover colouring and the message filter tell link rows
                            // from the others by whether this address is null.
                            rowElink.Tag = new RowTagValue
                            {
                                linkelementExcelAddr = eleLink.linkelementExcelAddr,
                                IsBottomPaint = (numToShowBotLine == (item.lstEleLink.Count - 1) ? false : true),
                                ShowPrimary = eleLink.ShowPrimary,
                                srno = srno,
                                IsBlnk = isBlankNew
                            };
                            dgErrorView.Rows.Add(rowElink);
                            numToShowBotLine++;
                        }
                    }
                    srno++;
                }
                // Once all rows exist, wrapping is turned on and rows are sized to their wrapped
                // text. Switching AllowUserToAddRows off removes the placeholder, so the last row
                // is the final link or spacer row.
                dgErrorView.RowsDefaultCellStyle.WrapMode = DataGridViewTriState.True;
                dgErrorView.AllowUserToAddRows = false;
                dgErrorView.AutoResizeRows();
                // Column 1 keeps its "-" values but is hidden; column 0 is widened to 50 for the
                // serial numbers.
                dgErrorView.Columns[1].Visible = false;
                dgErrorView.Columns[0].Width = 50;
                // Converts row 0 into the filter row. This must run after all rows are added,
                // because the filter lists are read from them.
                CreateFilter(true);
            }
            String s1 = "Bind to Gridend ";
            ApplicationLog.WriteEvent(s1 + DateTime.Now.ToString());
        }

        private void BindAnnextureErrorGrid(List<ErrorsToDisplay> lstErrtoDisp)
        {
            // Builds the same columns and block layout as BindErrorGrid, including the in-place
            // sort of the caller's list. It writes no log lines, and a null or empty list leaves
            // the grid empty.
            if (lstErrtoDisp != null && lstErrtoDisp.Count > 0)
            {
                lstErrtoDisp.Sort();

                //Add columns
                dgErrorView.Columns.Add("No", LngLbl.Get("Sr.No", CommonData._ToolLanguage));
                dgErrorView.Columns.Add("Hyphen", "");
                dgErrorView.Columns.Add("ErrMesg", LngLbl.Get("Error Message/Description", CommonData._ToolLanguage));
                dgErrorView.Columns.Add("Section", LngLbl.Get("Error Section", CommonData._ToolLanguage));
                dgErrorView.Columns.Add("ErrId", LngLbl.Get("Error ID", CommonData._ToolLanguage));
                dgErrorView.Columns.Add("ErrType", LngLbl.Get("Error Classification", CommonData._ToolLanguage));
                dgErrorView.CellBorderStyle = DataGridViewCellBorderStyle.SingleVertical;
                dgErrorView.AllowUserToAddRows = true;
                dgErrorView.ColumnHeadersVisible = true;
                dgErrorView.ColumnHeadersDefaultCellStyle.BackColor = Color.FromArgb(187, 176, 46);
                errMesgFilter = dgErrorView.Columns[2].HeaderText;
                errTypeFilter = (dgErrorView.Columns[5].HeaderText);
                Font fnt = new Font(dgErrorView.DefaultCellStyle.Font, FontStyle.Underline);
                Font fntStd = new Font(dgErrorView.DefaultCellStyle.Font, FontStyle.Regular);
                Font fntBold = new Font(dgErrorView.DefaultCellStyle.Font, FontStyle.Bold);

                for (Int32 n = 0; n < dgErrorView.Columns.Count; n++)
                {
                    if (n == 0)
                    {
                        dgErrorView.Columns[n].Width = 20;
                    }
                    else if (n == 1)
                    {
                        dgErrorView.Columns[n].Width = 10;
                    }
                    else if (n == 2)
                    {
                        dgErrorView.Columns[n].Width = 430;
                    }
                    else if (n == 3)
                    {
                        dgErrorView.Columns[n].Width = 180;
                    }
                    else if (n == 4)
                    {
                        dgErrorView.Columns[n].Width = 80;
                    }
                    else if (n == 5)
                    {
                        dgErrorView.Columns[n].Width = 90;
                    }

                    dgErrorView.Columns[n].SortMode = DataGridViewColumnSortMode.NotSortable;
                    dgErrorView.Columns[n].HeaderCell.Style.Font = fntBold;
                }

                // As in BindErrorGrid, after this Add the header row is Rows[0] and serves as the
                // template for every later Clone.
                DataGridViewRow rowNew = (DataGridViewRow)dgErrorView.Rows[0].Clone();

                rowNew.ReadOnly = false;
                rowNew.DefaultCellStyle.Font = fntBold;
                rowNew.DefaultCellStyle.BackColor = Color.FromArgb(162, 188, 216);
                dgErrorView.Rows.Add(rowNew);
                int srno = 1;
                // Each error becomes a block of rows sharing one srno: a spacer, the question or
                // message row, an optional spacer and message, another spacer, then the element
                // label and one row per link.
                foreach (ErrorsToDisplay item in lstErrtoDisp)
                {
                    Color crtRowColor;
                    if ((srno) % 2 == 0)
                    {
                        crtRowColor = Color.FromArgb(237, 237, 237);
                    }
                    else
                    {
                        crtRowColor = Color.White;
                    }

                    DataGridViewRow rowMesg = (DataGridViewRow)dgErrorView.Rows[0].Clone();

                    rowMesg.Tag = new RowTagValue
                    {
                        linkelementExcelAddr = null,
                        IsBottomPaint = true,
                        srno = srno,
                        IsBlnk = true
                    };

                    rowMesg.Cells[0].Style.Font = fntStd;
                    rowMesg.Cells[1].Style.Font = fntStd;
                    rowMesg.Cells[3].Style.Font = fntStd;
                    rowMesg.Cells[4].Style.Font = fntStd;
                    rowMesg.Cells[5].Style.Font = fntStd;

                    rowMesg.DefaultCellStyle.BackColor = crtRowColor;
                    rowMesg.ReadOnly = true;
                    dgErrorView.Rows.Add(rowMesg);

                    Boolean isQuestdesp = false;

                    // Question and message handling, colours and the classification mapping match
                    // BindErrorGrid, so both grids read the same to the filter and search code.
                    if (item.errorQuest != null && item.errorQuest != string.Empty)
                    {
                        //Custom rule type question
                        DataGridViewRow rowQues = (DataGridViewRow)dgErrorView.Rows[0].Clone();

                        rowQues.Cells[0].Value = srno;

                        rowQues.Cells[2].Value = "Question:" + item.errorQuest.Replace("\"\"", "\"");

                        rowQues.Cells[4].Value = item.errorId;
                        if (item.errorType.ToLower() == "error" || item.errorType.ToLower() == "genuine")
                        {
                            rowQues.Cells[5].Value = "Error";
                            if (CommonData._ToolLanguage == "ms")
                            {
                                rowQues.Cells[5].Value = LngLbl.Get("Error", "ms");
                            }

                            rowQues.Cells[2].Style.ForeColor = Color.Red;
                        }
                        else if (item.errorType.ToLower() == "warning" || item.errorType.ToLower() == "possible")
                        {
                            rowQues.Cells[5].Value = "Warning";
                            if (CommonData._ToolLanguage == "ms")
                            {
                                rowQues.Cells[5].Value = LngLbl.Get("Warning", "ms");
                            }
                            rowQues.Cells[2].Style.ForeColor = Color.DarkOrange;
                        }
                        else
                        {
                            rowQues.Cells[2].Style.ForeColor = Color.Red;
                        }

                        rowQues.Cells[2].Style.Font = fntStd;
                        rowQues.Cells[0].Style.Font = fntStd;
                        rowQues.Cells[1].Style.Font = fntStd;
                        rowQues.Cells[3].Style.Font = fntStd;
                        rowQues.Cells[4].Style.Font = fntStd;
                        rowQues.Cells[5].Style.Font = fntStd;

                        rowQues.DefaultCellStyle.BackColor = crtRowColor;
                        rowQues.ReadOnly = true;
                        rowQues.Tag = new RowTagValue
                        {
                            linkelementExcelAddr = null,
                            IsBottomPaint = true,
                            IsBlnk = false,
                            srno = srno
                        };
                        dgErrorView.Rows.Add(rowQues);
                        isQuestdesp = true;
                    }

                    if (!isQuestdesp)
                    {
                        DataGridViewRow rowErr = (DataGridViewRow)dgErrorView.Rows[0].Clone();
                        rowErr.Cells[0].Value = srno;
                        if (CommonData._ToolLanguage == "ms")
                        {
                            rowErr.Cells[2].Value = item.errorMesgar.Replace("\"\"", "\"");
                        }
                        else
                        {
                            rowErr.Cells[2].Value = item.errorMesg.Replace("\"\"", "\"");
                        }

                        rowErr.Cells[4].Value = item.errorId;
                        if (item.errorType.ToLower() == "error" || item.errorType.ToLower() == "genuine")
                        {
                            rowErr.Cells[5].Value = "Error";
                            if (CommonData._ToolLanguage == "ms")
                            {
                                rowErr.Cells[5].Value = LngLbl.Get("Error", "ms");
                            }
                            rowErr.Cells[2].Style.ForeColor = Color.Red;
                        }
                        else if (item.errorType.ToLower() == "warning" || item.errorType.ToLower() == "possible")
                        {
                            rowErr.Cells[5].Value = "Warning";
                            if (CommonData._ToolLanguage == "ms")
                            {
                                rowErr.Cells[5].Value = LngLbl.Get("Warning", "ms");
                            }
                            rowErr.Cells[2].Style.ForeColor = Color.DarkOrange;
                        }
                        else
                        {
                            rowErr.Cells[2].Style.ForeColor = Color.Red;
                        }

                        rowErr.Cells[2].Style.Font = fntStd;
                        rowErr.Cells[0].Style.Font = fntStd;
                        rowErr.Cells[1].Style.Font = fntStd;
                        rowErr.Cells[3].Style.Font = fntStd;
                        rowErr.Cells[4].Style.Font = fntStd;
                        rowErr.Cells[5].Style.Font = fntStd;

                        rowErr.DefaultCellStyle.BackColor = crtRowColor;
                        rowErr.ReadOnly = true;
                        rowErr.Tag = new RowTagValue
                        {
                            linkelementExcelAddr = null,
                            IsBottomPaint = true,
                            srno = srno,
                            IsBlnk = false
                        };
                        dgErrorView.Rows.Add(rowErr);
                    }
                    else
                    {

                        if (item.errorMesg != null && item.errorMesg != string.Empty)
                        {
                            DataGridViewRow rowMesg1 = (DataGridViewRow)dgErrorView.Rows[0].Clone();

                            rowMesg1.Tag = new RowTagValue
                            {
                                linkelementExcelAddr = null,
                                IsBottomPaint = true,
                                srno = srno,
                                IsBlnk = true
                            };

                            rowMesg1.Cells[0].Style.Font = fntStd;
                            rowMesg1.Cells[1].Style.Font = fntStd;
                            rowMesg1.Cells[3].Style.Font = fntStd;
                            rowMesg1.Cells[4].Style.Font = fntStd;
                            rowMesg1.Cells[5].Style.Font = fntStd;

                            rowMesg1.DefaultCellStyle.BackColor = crtRowColor;
                            rowMesg1.ReadOnly = true;
                            dgErrorView.Rows.Add(rowMesg1);

                            DataGridViewRow rowErr = (DataGridViewRow)dgErrorView.Rows[0].Clone();
                            if (CommonData._ToolLanguage == "ms")
                            {
                                rowErr.Cells[2].Value = item.errorMesgar.Replace("\"\"", "\"");
                            }
                            else
                            {
                                rowErr.Cells[2].Value = item.errorMesg.Replace("\"\"", "\"");
                            }

                            rowErr.Cells[2].Style.ForeColor = Color.Black;
                            rowErr.Cells[2].Style.Font = fntStd;
                            rowErr.Cells[0].Style.Font = fntStd;
                            rowErr.Cells[1].Style.Font = fntStd;
                            rowErr.Cells[3].Style.Font = fntStd;
                            rowErr.Cells[4].Style.Font = fntStd;
                            rowErr.Cells[5].Style.Font = fntStd;

                            rowErr.DefaultCellStyle.BackColor = crtRowColor;
                            rowErr.ReadOnly = true;
                            rowErr.Tag = new RowTagValue
                            {
                                linkelementExcelAddr = null,
                                IsBottomPaint = true,
                                srno = srno,
                                IsBlnk = false
                            };
                            dgErrorView.Rows.Add(rowErr);
                        }
                    }

                    DataGridViewRow rowMesg2 = (DataGridViewRow)dgErrorView.Rows[0].Clone();

                    rowMesg2.Tag = new RowTagValue
                    {
                        linkelementExcelAddr = null,
                        IsBottomPaint = true,
                        srno = srno,
                        IsBlnk = true
                    };

                    rowMesg2.Cells[0].Style.Font = fntStd;
                    rowMesg2.Cells[1].Style.Font = fntStd;
                    rowMesg2.Cells[3].Style.Font = fntStd;
                    rowMesg2.Cells[4].Style.Font = fntStd;
                    rowMesg2.Cells[5].Style.Font = fntStd;

                    rowMesg2.DefaultCellStyle.BackColor = crtRowColor;
                    rowMesg2.ReadOnly = true;
                    dgErrorView.Rows.Add(rowMesg2);

                    // Element label and link rows carry the same tags as in BindErrorGrid, so
                    // filtering, search and double-click treat both grids alike.
                    if (item.lstEleLink != null && item.lstEleLink.Count > 0)
                    {
                        DataGridViewRow rowElemn = (DataGridViewRow)dgErrorView.Rows[0].Clone();
                        String str = "Element(s) to check";
                        if (CommonData._ToolLanguage == "ms")
                        {
                            str = LngLbl.Get(str, CommonData._ToolLanguage);
                        }
                        rowElemn.Cells[2].Value = str;
                        rowElemn.Cells[2].Style.ForeColor = Color.Black;
                        rowElemn.Cells[2].Style.Font = fnt;
                        rowElemn.Cells[0].Style.Font = fntStd;
                        rowElemn.Cells[1].Style.Font = fntStd;
                        rowElemn.Cells[3].Style.Font = fntStd;
                        rowElemn.Cells[4].Style.Font = fntStd;
                        rowElemn.Cells[5].Style.Font = fntStd;

                        rowElemn.DefaultCellStyle.BackColor = crtRowColor;
                        rowElemn.ReadOnly = true;
                        rowElemn.Tag = new RowTagValue
                        {
                            linkelementExcelAddr = null,
                            IsBottomPaint = true,
                            srno = srno,
                            IsBlnk = false
                        };
                        dgErrorView.Rows.Add(rowElemn);
                    }

                    if (item.lstEleLink != null && item.lstEleLink.Count > 0)
                    {
                        int numToShowBotLine = 0;
                        foreach (ErrorElementLinks eleLink in item.lstEleLink)
                        {
                            Boolean isBlankNew = true;
                            DataGridViewRow rowElink = (DataGridViewRow)dgErrorView.Rows[0].Clone();
                            if (eleLink.linkTextToDisp != null && eleLink.linkTextToDisp != string.Empty)
                            {
                                rowElink.Cells[1].Value = "-";
                                rowElink.Cells[2].Value = eleLink.linkTextToDisp;
                                rowElink.Cells[3].Value = eleLink.linkelrName;
                                isBlankNew = false;
                            }
                            rowElink.Cells[2].Style.ForeColor = Color.Black;
                            rowElink.Cells[2].Style.Font = fntStd;
                            rowElink.Cells[0].Style.Font = fntStd;
                            rowElink.Cells[1].Style.Font = fntStd;
                            rowElink.Cells[3].Style.Font = fntStd;
                            rowElink.Cells[4].Style.Font = fntStd;
                            rowElink.Cells[5].Style.Font = fntStd;

                            rowElink.DefaultCellStyle.BackColor = crtRowColor;
                            rowElink.ReadOnly = true;

                            rowElink.Tag = new RowTagValue
                            {
                                linkelementExcelAddr = eleLink.linkelementExcelAddr,
                                IsBottomPaint = (numToShowBotLine == (item.lstEleLink.Count - 1) ? false : true),
                                ShowPrimary = eleLink.ShowPrimary,
                                srno = srno,
                                IsBlnk = isBlankNew
                            };
                            dgErrorView.Rows.Add(rowElink);
                            numToShowBotLine++;
                        }
                    }
                    srno++;
                }
                dgErrorView.RowsDefaultCellStyle.WrapMode = DataGridViewTriState.True;
                dgErrorView.AllowUserToAddRows = false;
                dgErrorView.AutoResizeRows();
                dgErrorView.Columns[1].Visible = false;
                dgErrorView.Columns[0].Width = 50;
                // Row 0 becomes the filter row here too, after all rows exist.
                CreateFilter(true);
            }
        }

        private void dgErrorView_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {

            // Only double-clicks on a data cell of column 2 act; header cells (index -1) and the
            // other columns are ignored.
            if (e.RowIndex != -1 && e.ColumnIndex != -1)
            {
                if (e.ColumnIndex == 2)
                {
                    try
                    {
                        DataGridViewRow row = dgErrorView.Rows[e.RowIndex];

                        if (row.Tag != null)
                        {

                            RowTagValue rtv = (RowTagValue)row.Tag;

                            if (rtv != null)
                            {

                                // Rows without a link address do nothing: messages, labels,
                                // spacers, and the filter row with its null Tag. The address
                                // "NotFound" shows error BP05_02_EM01 instead of selecting
                                // anything.
                                String strCelRef = Convert.ToString(rtv.linkelementExcelAddr);
                                if (!string.IsNullOrEmpty(strCelRef))
                                {
                                    if (strCelRef != "NotFound")
                                    {
                                        // The address has the form "sheet:cell"; for example,
                                        // "Data:C15" selects sheet Data and then cell C15.
                                        // Anything that does not split into exactly two parts,
                                        // such as a sheet name containing a colon, selects
                                        // nothing.
                                        String[] strActSheetAndAdd = strCelRef.Split(':');
                                        if (strActSheetAndAdd.Length == 2)
                                        {
                                            ((Worksheet)CommonData._WORKBOOK.Sheets[strActSheetAndAdd[0]]).Select();
                                            // With ShowPrimary, the target moves to the layout's
                                            // #PRIM# placeholder in line with the linked cell. Any
                                            // missing piece returns after the sheet has already
                                            // been selected, so the user lands on the sheet
                                            // without a cell change. The missing pieces are: sheet
                                            // details null or inactive, no layouts, or no layout
                                            // containing the cell.
                                            if (rtv.ShowPrimary)
                                            {
                                                SheetEditorBL objSheet = new SheetEditorBL();
                                                SheetDetails sheetObj = objSheet.GetSheetDetails(strActSheetAndAdd[0], true, true);
                                                if (sheetObj == null || sheetObj.IsActive == false)
                                                {
                                                    return;
                                                }
                                                List<LayoutDetails> lstLayouts = sheetObj.Layouts;
                                                if (lstLayouts == null || lstLayouts.Count == 0)
                                                {
                                                    return;
                                                }
                                                LayoutEditorBL objLayout = new LayoutEditorBL();
                                                // The row and column parts of the address are taken
                                                // separately so that one of them can be swapped for
                                                // the placeholder's position.
                                                Int32 iRow = strActSheetAndAdd[1].GetRowFromCellAddress();
                                                String iCol = strActSheetAndAdd[1].GetColumnFromCellAddress();
                                                LayoutDetails objSelectedLayout = objLayout.GetLayoutForCell(iCol, iRow, ref lstLayouts);
                                                if (objSelectedLayout == null)
                                                {
                                                    return;
                                                }
                                                Placeholder pholder = objSelectedLayout.GetPrecedencePlaceholder("#PRIM#");
                                                // A horizontal placeholder keeps the linked column
                                                // and takes the placeholder's StartRow; otherwise
                                                // the linked row is kept and paired with the
                                                // placeholder's StartCol. For a linked cell in
                                                // column D, row 12: a horizontal placeholder with
                                                // StartRow 5 selects D5, and a vertical one with
                                                // StartCol B selects B12.
                                                if (objSelectedLayout.IsPlaceholderHorizontal(pholder))
                                                {
                                                    ((Worksheet)CommonData._WORKBOOK.Sheets[strActSheetAndAdd[0]]).Range[iCol + pholder.StartRow].Select();
                                                }
                                                else
                                                {
                                                    ((Worksheet)CommonData._WORKBOOK.Sheets[strActSheetAndAdd[0]]).Range[pholder.StartCol + iRow].Select();
                                                }
                                            }
                                            else
                                            {
                                                ((Worksheet)CommonData._WORKBOOK.Sheets[strActSheetAndAdd[0]]).Range[strActSheetAndAdd[1]].Select();
                                            }
                                        }
                                    }
                                    else
                                    {
                                        MsgBox.Show(MessageResource.BP05_02_EM01, MessageBoxIcon.Error);
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any failure while selecting, for example a sheet name not present in the
                        // workbook, is logged and the grid stays as it is.
                        ApplicationLog.WriteLog(ex);
                    }
                }
            }
        }

        private void btnRevalidate_Click(object sender, EventArgs e)
        {
            // Re-Validate, like Attach/Detach, first asks SwitchValidationUserControl whether to
            // go on, unless IsSwitchValidationContinue is already set. A false answer ends the
            // click.
            if (!SwitchValidationUserControl.IsSwitchValidationContinue)
            {
                if (!SwitchValidationUserControl.ToContinueFromSwitchViewValidationWindow())
                {
                    return;
                }
            }

            if (MsgBox.Show("Do you want to re-validate?", MessageBoxIcon.Question) == DialogResult.No)
            {
                return;
            }

            // Remembers the active sheet and cell so they can be reselected after generation.
            // ExtensionMethods.Chr turns the column number into the text that is joined with the
            // row number to form the range address.
            String activeSheetName = ((Worksheet)CommonData._WORKBOOK.ActiveSheet).Name;
            String colHeaderName = ExtensionMethods.Chr(CommonData._WORKBOOK.Application.ActiveCell.Column);
            int rowHeaderName = CommonData._WORKBOOK.Application.ActiveCell.Row;

            // Non-annexure projects regenerate the XBRL instance; annexure projects rerun the
            // annexure validation. Both run inside a ProgressForm and end by restoring the
            // workbook view.
            if (!CommonData._PROJECTCONFIG.IsAnnexture)
            {
                // flagIsStart and ApplyLoadRestoreSettings stay set for the whole run. The finally
                // block clears them and calls RestoreSettings to undo LoadOptimizedSettings, even
                // when generation throws.
                ActionToolMenu.flagIsStart = true;
                GenerateInstance objGenerateInstance = new GenerateInstance(true, true);
                try
                {
                    CommonData.ApplyLoadRestoreSettings = true;
                    CommonData.LoadOptimizedSettings();

                    // RunProgressForm drives GenerateInstanceAll with progress display. Exceptions
                    // from it are swallowed here, so a failed run falls through to the same
                    // restore and save-check steps.
                    ProgressForm objPrgsForm = new ProgressForm(objGenerateInstance.GenerateInstanceAll, "Generate XBRL", "Initialising Generation Process", MessageResource.InsGen_01, "Generating XBRL data", true);
                    objPrgsForm.RunProgressForm();
                }
                catch
                {
                }
                finally
                {
                    CommonData.RestoreSettings();
                    ActionToolMenu.flagIsStart = false;
                    CommonData.ApplyLoadRestoreSettings = false;
                }

                // Brings the workbook to the front, maximises Excel, and reselects the saved sheet
                // and cell. Failures here, such as the sheet having been removed, are ignored.
                try
                {
                    CommonData._WORKBOOK.Activate();
                    CommonData._WORKBOOK.Application.WindowState = XlWindowState.xlMaximized;
                    ((Worksheet)CommonData._WORKBOOK.Sheets[activeSheetName]).Select();
                    ((Worksheet)CommonData._WORKBOOK.Sheets[activeSheetName]).Range[colHeaderName + rowHeaderName].Select();
                }
                catch
                {
                }
                CommonUtil.HideFrmHelpWindow();
                // When the generator reports ShowSaveFilePrompt, the instance document is saved
                // into the temporary instance folder and this window closes without the
                // confirmation question.
                if (objGenerateInstance.ShowSaveFilePrompt)
                {
                    IsFormCloseEvent = false;
                    DirectoryInfo dirInfoObj = new DirectoryInfo(TempFolderPath.GetTempInstanceFolderPath());
                    CommonData.SaveInstanceDocument(dirInfoObj.FullName, null);
                    this.Close();
                }

            }
            else
            {
                // Annexure projects run ValidateAnnexture in the progress form and reselect the
                // saved cell both inside the try and again after it.
                GenerateAnnextureCSV objGenAnthXbrl = new GenerateAnnextureCSV();
                try
                {
                    ProgressForm objPrgsForm = new ProgressForm(objGenAnthXbrl.ValidateAnnexture, "Generate TXT Report", "Initialising Generation Process", MessageResource.InsGen_01, "Generating Annexutre report data", true);
                    objPrgsForm.RunProgressForm();

                    ((Worksheet)CommonData._WORKBOOK.Sheets[activeSheetName]).Select();
                    ((Worksheet)CommonData._WORKBOOK.Sheets[activeSheetName]).Range[colHeaderName + rowHeaderName].Select();
                }
                catch
                {

                }
                finally
                {
                    CommonData.RestoreSettings();
                    ActionToolMenu.flagIsStart = false;
                    CommonData.ApplyLoadRestoreSettings = false;
                }
                try
                {
                    CommonData._WORKBOOK.Activate();
                    CommonData._WORKBOOK.Application.WindowState = XlWindowState.xlMaximized;
                    ((Worksheet)CommonData._WORKBOOK.Sheets[activeSheetName]).Select();
                    ((Worksheet)CommonData._WORKBOOK.Sheets[activeSheetName]).Range[colHeaderName + rowHeaderName].Select();
                }
                catch
                {
                }
                CommonUtil.HideFrmHelpWindow();
                // On a successful annexure validation, the TXT document is saved into the
                // temporary TXT folder and the window closes without confirmation.
                if (objGenAnthXbrl.IsValidatedSuccessfully)
                {
                    IsFormCloseEvent = false;

                    DirectoryInfo dirInfoObj = new DirectoryInfo(TempFolderPath.GetTempTXTFolderPath());
                    CommonData.SaveTXTDocument(dirInfoObj.FullName, null);
                    this.Close();
                }
            }
        }

        private void btnAttachDetach_Click(object sender, EventArgs e)
        {
            if (!SwitchValidationUserControl.IsSwitchValidationContinue)
            {
                if (!SwitchValidationUserControl.ToContinueFromSwitchViewValidationWindow())
                {
                    return;
                }
            }

            // The click handler only adds the SwitchValidationUserControl check. AttachDetachForm
            // does the switching and, being internal, can be called elsewhere in the assembly
            // without that check.
            AttachDetachForm();
        }
        internal void AttachDetachForm()
        {
            try
            {

                // GenerateInstanceHyperlink in app settings enables docking: a missing or empty
                // value or "1" enables it, and any other value disables it. When disabled, every
                // call takes the detach branch.
                Boolean isGenIns = true;
                if (!string.IsNullOrEmpty(ConfigurationSettings.AppSettings["GenerateInstanceHyperlink"]))
                {
                    isGenIns = (ConfigurationSettings.AppSettings["GenerateInstanceHyperlink"] == "1");
                }


                // The button text, compared case-insensitively with "Attach" and its "ms"
                // translation, is the docked state: "Attach" means the window is floating now.
                String str = LngLbl.Get("Attach", "ms");
                if ((btnAttachDetach.Text.ToLower().Equals("Attach".ToLower()) || btnAttachDetach.Text.ToLower().Equals(str.ToLower())) && isGenIns)
                {
                    try
                    {
                        // Before docking, a NotesPreview shown in the task pane's PanelContainer
                        // saves its text. The lookup walks fixed child indexes, and any failure is
                        // ignored so docking still goes ahead.
                        Control pnl = CommonData._WORKBOOK.ActionsPane.Controls[0].Controls[0].Controls["PanelContainer"];
                        if (pnl.Controls.Count > 0)
                        {
                            if (pnl.Controls[0].GetType() == typeof(NotesPreview))
                            {
                                (pnl.Controls[0] as NotesPreview).SaveText();
                            }
                        }
                    }
                    catch { }
                    AttachForm();
                    String label = "Detach";
                    if (CommonData._ToolLanguage == "ms")
                    {
                        label = LngLbl.Get(label, CommonData._ToolLanguage);
                    }
                    btnAttachDetach.Text = label;
                }
                else
                {
                    // Detaching, or any click while docking is disabled, calls DetachForm. With
                    // docking disabled, the form is also pinned by setting MinimumSize and
                    // MaximumSize to its Size after it is maximized.
                    DetachForm();
                    if (!isGenIns)
                    {
                        this.Width = 800;
                        this.Height = 600;
                        this.WindowState = FormWindowState.Maximized;
                        this.MinimumSize = this.Size;
                        this.MaximumSize = this.Size;
                    }
                    String label = "Attach";

                    if (CommonData._ToolLanguage == "ms")
                    {
                        label = LngLbl.Get(label, CommonData._ToolLanguage);
                    }
                    btnAttachDetach.Text = label;
                }

            }
            catch (Exception ex)
            {
                ApplicationLog.WriteLog(ex);
            }

        }
        internal void AttachForm()
        {
            // Size and window state are captured before the toolbox takes the form over.
            formSize = this.Size;
            frmStoreWindowState = this.WindowState;
            StandardToolBox objUserControl = StandardToolBox.GetStandardToolbox();
            objUserControl.ValidationWindowFormAttach(this);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.ShowInTaskbar = true;

            // The value left in place is false, so the docked window has no taskbar entry.
            this.ShowInTaskbar = false;
            // Docked view: panel10 (the re-validate note) is hidden; HidePanel shows the Detach
            // hint and hides the Information bar and panel; the toggle state is reset.
            panel10.Visible = false;
            HidePanel();
            this.labelSyn.Parent.Tag = "Close";

            objUserControl.ExecuteCommand("Attach");
            try
            {
                // The task pane width is 400, scaled by the primary screen's working-area width
                // over 1300 when that width exceeds 1400, and rounded down. At 1920, 1920/1300 ≈
                // 1.4769 gives a width of 590; at 1366 the width stays 400.
                Double resC = 1.0;
                if (System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Width > 1400)
                {
                    resC = (System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Width) / 1300.0;
                }
                CommonData._WORKBOOK.Application.CommandBars["Task Pane"].Width = Convert.ToInt32(Math.Floor(400.0 * resC));
            }
            catch (Exception exp)
            {
                ApplicationLog.WriteLog(exp);
            }
            // Any help window is hidden after docking, as it is after Re-Validate.
            CommonUtil.HideFrmHelpWindow();
        }
        private void btnSave_Click(object sender, EventArgs e)
        {
            ActionExportToExcel objSaveTo = new ActionExportToExcel();
            String strHdr = String.Empty;
            if (IsGenuine)
            {
                strHdr = HttpUtility.HtmlDecode(CommonData._APPCONFIG.ErrorHeader);
            }
            else
            {
                strHdr = HttpUtility.HtmlDecode(CommonData._APPCONFIG.ErrorHeader);
            }
            // The configured ErrorHeader is HTML-decoded before export, so "&amp;" becomes "&".
            // The grid itself is handed to the exporter together with IsGenuine.
            objSaveTo.ExportToExcel(dgErrorView, false, false, strHdr, IsGenuine);
        }
        private void CollapseAllPanel()
        {
            TogglePanel(this.labelSyn);

        }
        private void TogglePanel(Control label)
        {
            // panel21's Tag is a two-state switch. "Open" closes (hides the information panel and
            // shows the down arrow); "Close" opens (shows the panel and the up arrow). A null Tag
            // or any other value changes nothing.
            if (label.Parent.Tag != null)
            {
                if (label.Parent.Tag.ToString().Equals("Open"))
                {
                    label.Parent.Tag = "Close";
                    if (label != null)
                    {
                        HideHeader(false);
                    }
                    labelSyn.Image = Properties.Resources.bullet_arrow_down;
                }
                else
                {
                    if (label.Parent.Tag != null)
                    {
                        if (label.Parent.Tag.ToString().Equals("Close"))
                        {
                            label.Parent.Tag = "Open";
                            if (label != null)
                            {
                                ShowHeader();
                            }

                            labelSyn.Image = Properties.Resources.bullet_arrow_Up;
                        }
                    }
                }
            }
        }
        private void panelToggle_Click(object sender, EventArgs e)
        {
            try
            {
                ActionToggleControl objToggle = new ActionToggleControl();
                // Only Label senders are toggled, and through ActionToggleControl rather than this
                // class's TogglePanel. Exceptions are ignored.
                if (sender.GetType().Equals(typeof(Label)))
                {
                    objToggle.TogglePanel(sender as Label);

                }
                objToggle = null;
            }
            catch { }
        }
        private void ShowPanel()
        {
            // panel8 holds the "click Detach" hint and panel21 holds the Information bar; the two
            // are shown alternately.
            panel8.Visible = false;
            panel21.Visible = true;
        }
        private void HidePanel()
        {
            // Used when docking: shows the hint, hides the current information panel through
            // HideHeader(false), and hides the Information bar.
            panel8.Visible = true;
            HideHeader(false);
            panel21.Visible = false;
        }
        private void ShowHeader()
        {
            try
            {
                // Shows the information panel chosen by IsGenuine: panel6 (textXBRLError) when
                // true, panel4 (textValidationError) otherwise.
                if (IsGenuine)
                {
                    panel6.Visible = true;
                }
                else
                {
                    panel4.Visible = true;
                }
            }
            catch { }
        }
        private void HideHeader(Boolean allPanel)
        {
            // false hides only the panel chosen by IsGenuine; true hides both.
            if (!allPanel)
            {
                if (IsGenuine)
                {
                    panel6.Visible = false;
                }
                else
                {
                    panel4.Visible = false;
                }
            }
            else
            {
                panel6.Visible = false;
                panel4.Visible = false;
            }
        }
        private void labelSyn_Click(object sender, EventArgs e)
        {
            CollapseAllPanel();
        }
        private void NewValidationWindow_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The confirmation BP02_09_EM02 appears only while IsFormCloseEvent is true. Answering
            // No cancels the close and brings the window back to the front.
            if (IsFormCloseEvent)
            {
                if (MsgBox.Show(MessageResource.BP02_09_EM02, MessageBoxIcon.Question) == DialogResult.No)
                {
                    e.Cancel = true;
                    this.Activate();
                    return;
                }
            }
            // If the window is docked when it closes, the first StandardToolBox in the actions
            // pane re-runs the command named by its PanelContainer.Tag.
            String str = LngLbl.Get("Detach", "ms");
            if (btnAttachDetach.Text.ToLower().Equals("Detach".ToLower()) || btnAttachDetach.Text.ToLower().Equals(str.ToLower()))
            {
                if (CommonData._WORKBOOK.ActionsPane.Controls.Count > 0)
                {
                    StandardToolBox objToolBox = CommonData._WORKBOOK.ActionsPane.Controls[0] as StandardToolBox;
                    if (objToolBox != null && objToolBox.PanelContainer.Tag != null)
                    {
                        objToolBox.ExecuteCommand(objToolBox.PanelContainer.Tag.ToString());
                    }
                }
            }
            // Clearing the registration keeps the next constructor from trying to close this
            // window again.
            CommonData.newvalWindow = null;
        }

        private void panel5_Resize(object sender, EventArgs e)
        {
            try
            {
                // Above 450 px the columns fill the grid width. Narrower than that, each column
                // sizes to its content and the grid scrolls sideways instead of squeezing the
                // message column.
                if (this.dgErrorView.Width > 450)
                {
                    dgErrorView.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
                }
                else
                {
                    dgErrorView.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
                }
            }
            catch (Exception ex)
            {
                ApplicationLog.WriteLog(ex);
            }
        }

        private List<String> FilterColumn(Int32 indx)
        {
            // Builds the choices for one filter combo: the distinct non-empty values of column
            // indx from row 1 on, sorted, with the column header text inserted first as the "no
            // filter" entry. For example, classifications Error, Warning, Error give [header,
            // Error, Warning].
            List<String> lstFilter = new List<string>();
            int RowCnt = dgErrorView.Rows.Count;
            for (int rowChanger = 1; rowChanger < RowCnt; rowChanger++)
            {
                RowTagValue rowTag = (RowTagValue)dgErrorView.Rows[rowChanger].Tag;
                // The Tag is read only for the message column, where every row from 1 on must
                // carry a RowTagValue, as both binders ensure.
                if (indx != 2)
                {
                    if (dgErrorView[indx, rowChanger].Value != null)
                    {
                        String celValue = Convert.ToString(dgErrorView[indx, rowChanger].Value);
                        if (!string.IsNullOrEmpty(celValue))
                        {
                            if (lstFilter.Find(p => p == celValue) == null)
                            {
                                lstFilter.Add(celValue);
                            }
                        }
                    }
                }
                else
                {
                    // For the message column, only non-link rows with a serial number in column 0
                    // count, which means the message row or, when a question exists, the question
                    // row. The "Element(s) to check" label, in English or "ms", is skipped.
                    if (rowTag.linkelementExcelAddr == null)
                    {
                        if (dgErrorView[indx, rowChanger].Value != null)
                        {
                            if (dgErrorView[0, rowChanger].Value != null)
                            {
                                String celValue = Convert.ToString(dgErrorView[indx, rowChanger].Value);
                                if (!string.IsNullOrEmpty(celValue))
                                {
                                    if (celValue != "Element(s) to check" && celValue != LngLbl.Get("Element(s) to check", "ms"))
                                    {
                                        if (lstFilter.Find(p => p == celValue) == null)
                                        {
                                            lstFilter.Add(celValue);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // The values are sorted before the header is inserted, so the header stays first
            // whatever its text.
            lstFilter.Sort();
            lstFilter.Insert(0, dgErrorView.Columns[indx].HeaderText);
            return lstFilter;
        }
        private void CreateFilter(Boolean hasFilter)
        {
            if (hasFilter)
            {
                // The real column headers are hidden; row 0, frozen at the top, takes their place.
                dgErrorView.ColumnHeadersVisible = false;
                String strSrNo = "No";
                if (CommonData._ToolLanguage == "ms")
                {
                    strSrNo = LngLbl.Get("No", CommonData._ToolLanguage);
                }

                // Cells 0 and 1 of row 0 become fixed text; cells 2 to 5 are swapped for flat
                // combo boxes.
                dgErrorView[0, 0].Value = strSrNo;
                dgErrorView[0, 0].ReadOnly = true;
                dgErrorView[1, 0].Value = "";
                dgErrorView[1, 0].ReadOnly = true;
                for (int colChanger = 2; colChanger < dgErrorView.Columns.Count; colChanger++)
                {
                    DataGridViewComboBoxCell cmbxCell = new DataGridViewComboBoxCell();
                    cmbxCell.FlatStyle = FlatStyle.Flat;
                    // Each combo lists FilterColumn's values and starts on the header text,
                    // meaning unfiltered.
                    List<String> lstColData = FilterColumn(colChanger);
                    cmbxCell.DataSource = lstColData;
                    try
                    {
                        cmbxCell.Value = lstColData[0];
                    }
                    catch
                    {
                        cmbxCell.Value = dgErrorView.Columns[colChanger].HeaderText;
                    }
                    // Assigning a new cell object replaces the text cell in row 0. The new cell is
                    // made editable, while the grid's last row is set read-only.
                    dgErrorView[colChanger, 0] = cmbxCell;
                    dgErrorView[colChanger, 0].ReadOnly = false;
                    if (dgErrorView.Rows.Count > 0)
                    {
                        dgErrorView.Rows[dgErrorView.Rows.Count - 1].ReadOnly = true;
                    }
                }
                // Frozen keeps the filter row in view when the grid scrolls.
                dgErrorView.Rows[0].Frozen = true;
            }
        }

        private void dgErrorView_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            // A click on a filter cell in row 0 (any column but the serial column) opens the combo
            // at once, instead of needing a second click to start editing.
            if (e.RowIndex == 0 && e.ColumnIndex > 0)
            {
                if (!(sender as DataGridView).IsCurrentCellInEditMode)
                {
                    (sender as DataGridView).CurrentCell = (sender as DataGridView)[e.ColumnIndex, e.RowIndex];
                    if (!(sender as DataGridView)[e.ColumnIndex, e.RowIndex].ReadOnly)
                    {
                        // BeginEdit(false) creates the combo editing control; dropping it down
                        // right away shows the list on the first click.
                        if ((sender as DataGridView)[e.ColumnIndex, e.RowIndex].GetType() == typeof(DataGridViewComboBoxCell))
                        {
                            bool b = (sender as DataGridView).BeginEdit(false);
                            if ((sender as DataGridView).EditingControl.GetType() == typeof(DataGridViewComboBoxEditingControl))
                            {
                                ComboBox cmbx = (ComboBox)(sender as DataGridView).EditingControl;
                                cmbx.Select();
                                cmbx.DroppedDown = true;
                            }
                        }
                    }
                    else
                    {
                        // A read-only filter cell means another column's filter is active, because
                        // CellEndEdit locks the rest. If the user agrees through GEN_16, every
                        // filter cell is unlocked and the filtered column is reset to its header.
                        if (e.ColumnIndex > 1)
                        {
                            if (MsgBox.Show(MessageResource.GEN_16, MessageBoxIcon.Question) == DialogResult.Yes)
                            {
                                // szColFilter ends as the last column whose combo shows something
                                // other than its header. Only one can, because the others were
                                // locked.
                                Int32 szColFilter = -1;
                                for (int i = 2; i < dgErrorView.Columns.Count; i++)
                                {
                                    dgErrorView[i, 0].ReadOnly = false;
                                    if (dgErrorView[i, 0].Value != null)
                                    {
                                        if (dgErrorView[i, 0].Value.ToString() != dgErrorView.Columns[i].HeaderText)
                                        {
                                            szColFilter = i;
                                        }
                                    }
                                }
                                // If no column was filtered, the cells are only unlocked.
                                // Otherwise all rows are shown and the snapshot is set to the
                                // header texts, so a later FilterRowColumn sees no change.
                                if (szColFilter > 1)
                                {
                                    dgErrorView[szColFilter, 0].Value = dgErrorView.Columns[szColFilter].HeaderText;
                                    dgErrorView.SuspendLayout();
                                    ShowAllRows();
                                    dgErrorView.ResumeLayout();
                                    errMesgFilter = dgErrorView[2, 0].Value.ToString();
                                    SectionFilter = dgErrorView[3, 0].Value.ToString();
                                    errIdFilter = dgErrorView[4, 0].Value.ToString();
                                    errTypeFilter = dgErrorView[5, 0].Value.ToString();
                                }
                            }
                        }
                    }
                }
            }
        }

        private void dgErrorView_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            // The grid reuses one combo editing control, so this handler is added each time an
            // editor is shown and removes itself after its first run.
            if (e.Control.GetType() == typeof(DataGridViewComboBoxEditingControl))
            {
                ComboBox cmbx = e.Control as ComboBox;
                cmbx.SelectedIndexChanged += new EventHandler(cmbx_SelectedIndexChanged);
            }
        }

        private void cmbx_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(Convert.ToString((sender as ComboBox).SelectedValue)))
            {
                // EndEdit is posted with BeginInvoke so the commit runs after the combo has
                // finished processing the selection. Committing raises CellEndEdit, which starts
                // the filtering. An empty selection is not committed.
                dgErrorView.BeginInvoke(new Action(() =>
                {
                    dgErrorView.EndEdit(DataGridViewDataErrorContexts.Commit);
                }));
            }
            (sender as ComboBox).SelectedIndexChanged -= new EventHandler(cmbx_SelectedIndexChanged);
        }

        private void dgErrorView_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // Only edits in the filter row matter. Choosing the header text unlocks all filter
            // columns; choosing a value locks every other filter column, so only one column
            // filters at a time.
            if (e.RowIndex == 0)
            {
                if (dgErrorView[e.ColumnIndex, 0].Value != null && dgErrorView[e.ColumnIndex, 0].Value.ToString() == dgErrorView.Columns[e.ColumnIndex].HeaderText)
                {
                    for (int s = 2; s < dgErrorView.Columns.Count; s++)
                    {
                        dgErrorView[s, 0].ReadOnly = false;
                    }
                }
                else
                {
                    for (int s = 2; s < dgErrorView.Columns.Count; s++)
                    {
                        if (s != e.ColumnIndex)
                        {
                            dgErrorView[s, 0].ReadOnly = true;
                        }
                    }
                }
                // FilterRowColumn is posted rather than called, so it runs after the edit has
                // fully ended and the cell value is committed.
                this.BeginInvoke(new delFilter(FilterRowColumn));
            }
        }

        /// <summary>
        /// Parameterless delegate used to post FilterRowColumn through BeginInvoke.
        /// </summary>
        private delegate void delFilter();
        private void FilterRowColumn()
        {
            // Rebuilds row visibility from the four filter combos. isToLoadDefault records that
            // the window was docked and must be re-attached at the end. AlreadyHidden records that
            // the section filter changed, which stops the last pass from re-showing rows that the
            // section pass hid.
            Boolean isToLoadDefault = false;
            Boolean isToCall = true;
            Boolean AlreadyHidden = false;
            try
            {
                // isToCall stays true only when all four combos equal the snapshot. In that case
                // nothing is refiltered, though the snapshot is still rewritten in finally.
                if (errMesgFilter != dgErrorView[2, 0].Value.ToString())
                {
                    isToCall = false;
                }

                if (SectionFilter != dgErrorView[3, 0].Value.ToString())
                {
                    AlreadyHidden = true;
                    isToCall = false;
                }

                if (errIdFilter != dgErrorView[4, 0].Value.ToString())
                {
                    isToCall = false;
                }

                if (errTypeFilter != dgErrorView[5, 0].Value.ToString())
                {
                    isToCall = false;
                }

                if (!isToCall)
                {
                    //hide grid on detach
                    String str1 = LngLbl.Get("Detach", "ms");
                    // A docked window is hidden and detached while rows change, then re-attached
                    // and shown in finally.
                    if (btnAttachDetach.Text == "Detach" || btnAttachDetach.Text == str1)
                    {
                        isToLoadDefault = true;
                        this.Hide();
                        DetachForm();
                    }

                    // Filtering always starts from every row visible, so choosing the header text
                    // in all combos leaves the full grid showing.
                    dgErrorView.SuspendLayout();
                    ShowAllRows();
                    int colCount = dgErrorView.Columns.Count;
                    int rowCount = dgErrorView.Rows.Count;
                    List<int> lstElemRowHide = new List<int>();
                    for (int c = 2; c < colCount; c++)
                    {
                        if (dgErrorView[c, 0].Value != null)
                        {
                            if (dgErrorView[c, 0].Value.ToString() != dgErrorView.Columns[c].HeaderText)
                            {
                                // Section pass: a visible row whose section differs is hidden, and
                                // a matching row adds its srno to the kept list. A row with no
                                // section is hidden only if it is a spacer (IsBlnk). Messages and
                                // labels of matching blocks therefore stay, while spacers and
                                // links from other sections go.
                                if (c == 3)
                                {
                                    for (int r = 1; r < rowCount; r++)
                                    {
                                        if (dgErrorView.Rows[r].Visible)
                                        {
                                            if (dgErrorView[c, r].Value != null)
                                            {
                                                if (dgErrorView[c, r].Value.ToString() != dgErrorView[c, 0].Value.ToString())
                                                {
                                                    dgErrorView.Rows[r].Visible = false;
                                                }
                                                else
                                                {
                                                    RowTagValue rTag = (RowTagValue)dgErrorView.Rows[r].Tag;
                                                    if (rTag != null)
                                                    {
                                                        if (!lstElemRowHide.Contains(rTag.srno))
                                                        {
                                                            lstElemRowHide.Add(rTag.srno);
                                                        }
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                RowTagValue rTag = (RowTagValue)dgErrorView.Rows[r].Tag;
                                                if (rTag != null)
                                                {
                                                    if (rTag.IsBlnk)
                                                    {
                                                        dgErrorView.Rows[r].Visible = false;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // Any block with no link in the chosen section is hidden entirely. Example:
                    // blocks 1 and 3 have a link in the section and block 2 does not; all of block
                    // 2 is hidden, while blocks 1 and 3 keep only their matching links, messages
                    // and labels.
                    if (lstElemRowHide.Count > 0)
                    {
                        for (int r = 1; r < rowCount; r++)
                        {
                            RowTagValue rTag = (RowTagValue)dgErrorView.Rows[r].Tag;
                            if (!lstElemRowHide.Contains(rTag.srno))
                            {
                                dgErrorView.Rows[r].Visible = false;
                            }
                        }
                    }

                    // Pass for the message, error id and classification filters: every row whose
                    // cell equals the chosen value adds its block's srno. Those values sit mostly
                    // on each block's first text row.
                    for (int c = 2; c < colCount; c++)
                    {
                        if (dgErrorView[c, 0].Value != null)
                        {
                            if (dgErrorView[c, 0].Value.ToString() != dgErrorView.Columns[c].HeaderText)
                            {
                                if (c != 3)
                                {
                                    for (int r = 1; r < rowCount; r++)
                                    {
                                        if (dgErrorView[c, r].Value != null)
                                        {
                                            if (dgErrorView[c, r].Value.ToString() == dgErrorView[c, 0].Value.ToString())
                                            {
                                                RowTagValue rTag = (RowTagValue)dgErrorView.Rows[r].Tag;
                                                if (rTag != null)
                                                {
                                                    if (!lstElemRowHide.Contains(rTag.srno))
                                                    {
                                                        lstElemRowHide.Add(rTag.srno);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // Rows outside the kept blocks are hidden. Hidden non-spacer rows inside the
                    // kept blocks are shown again, unless the section filter changed in this call.
                    // Choosing Warning, for example, leaves only the warning blocks, shown whole,
                    // spacers included.
                    if (lstElemRowHide.Count > 0)
                    {
                        for (int r = 1; r < rowCount; r++)
                        {
                            RowTagValue rTag = (RowTagValue)dgErrorView.Rows[r].Tag;
                            if (!lstElemRowHide.Contains(rTag.srno))
                            {
                                dgErrorView.Rows[r].Visible = false;
                            }
                            else
                            {
                                if (!dgErrorView.Rows[r].Visible && !rTag.IsBlnk && !AlreadyHidden)
                                {
                                    dgErrorView.Rows[r].Visible = true;
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
            }
            finally
            {
                // Runs even after an exception: the snapshot takes the current combo values,
                // layout resumes, and a window detached above is docked and shown again.
                errMesgFilter = dgErrorView[2, 0].Value.ToString();
                SectionFilter = dgErrorView[3, 0].Value.ToString();
                errIdFilter = dgErrorView[4, 0].Value.ToString();
                errTypeFilter = dgErrorView[5, 0].Value.ToString();

                dgErrorView.ResumeLayout();
                if (isToLoadDefault)
                {
                    AttachForm();
                    this.Show();
                }
            }
        }

        private void ShowAllRows()
        {
            // Includes row 0, the filter row.
            int rowCount = dgErrorView.Rows.Count;
            for (int r = 0; r < rowCount; r++)
            {
                dgErrorView.Rows[r].Visible = true;
            }
        }

        private void HideAllRows()
        {
            // Starts at row 1 so the filter row stays visible.
            int rowCount = dgErrorView.Rows.Count;
            for (int r = 1; r < rowCount; r++)
            {
                dgErrorView.Rows[r].Visible = false;
            }
        }

        private void txtSearchRich_KeyDown(object sender, KeyEventArgs e)
        {
            RichTextBox rtb = sender as RichTextBox;
            if (rtb != null)
            {
                try
                {
                    // Ctrl+V is handled here and marked Handled, so only plain clipboard text
                    // reaches the box. With a selection, the selected text is replaced through
                    // string.Replace; otherwise the text is appended.
                    if (e.Control && e.KeyCode == Keys.V)
                    {
                        string text = (string)Clipboard.GetDataObject().GetData(DataFormats.Text);
                        if (txtSearchRich.SelectedText != null && txtSearchRich.SelectedText != string.Empty)
                        {
                            rtb.Text = rtb.Text.Replace(txtSearchRich.SelectedText, text);
                        }
                        else
                        {
                            rtb.Text = rtb.Text + text;
                        }
                        e.Handled = true;
                    }
                    // Enter runs the search with the box's current text, the same as clicking the
                    // search icon.
                    if (e.KeyCode == Keys.Enter)
                    {
                        SearchOnGrid(txtSearchRich.Text);
                    }
                }
                catch (Exception ex)
                {
                    ApplicationLog.WriteLog(ex);
                    MsgBox.Show(MessageResource.GEN_02, ex);
                }
            }
        }

        private void SearchOnGrid(String strToSearch)
        {
            String strSearchTxt = LngLbl.Get(EditRuleRepository.TypeToSearchText, "ms");
            // Whitespace-only input does nothing. The placeholder prompt, in English or "ms",
            // becomes an empty search that leaves the rows as they are.
            if (strToSearch != null && string.IsNullOrEmpty(strToSearch.Trim()) && (strToSearch != EditRuleRepository.TypeToSearchText || strToSearch != strSearchTxt))
            {
                return;
            }

            if (strToSearch == EditRuleRepository.TypeToSearchText || strToSearch == strSearchTxt)
            {
                strToSearch = string.Empty;
            }
            else
            {
                // TextSearch.Search returns each matching grid row with the column indexes where
                // the text was found. Those indexes decide how ShowSearchResult reveals the row's
                // block.
                TextSearch objSearch = new TextSearch();

                Dictionary<DataGridViewRow, List<int>> srchRes = objSearch.Search(strToSearch, dgErrorView);

                // No match hides every row below the filter row and shows GEN_01. When a ';'
                // appears past index 0, only the text after the first one is kept; that text is
                // translated, the "['input text']" marker is replaced by the quoted search text,
                // and focus returns to the box.
                if (srchRes == null || srchRes.Count <= 0)
                {
                    HideAllRows();
                    String strNoSearch = MessageResource.GEN_01;
                    if (strNoSearch.IndexOf(";") > 0)
                    {
                        strNoSearch = strNoSearch.Substring(strNoSearch.IndexOf(';') + 1);
                    }
                    strNoSearch = LngLbl.Get(strNoSearch, CommonData._ToolLanguage);
                    strNoSearch = strNoSearch.Replace("['input text']", "'" + strToSearch + "'");
                    MessageBox.Show(strNoSearch, "MBRS Preparation Tool", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    txtSearchRich.Focus();
                    return;
                }
                ShowSearchResult(srchRes);
            }
        }

        private void ShowSearchResult(Dictionary<DataGridViewRow, List<int>> srchRes)
        {
            // As in FilterRowColumn, a docked window is detached and hidden while rows change,
            // then re-attached and shown.
            Boolean isToLoadDefault = false;
            String str1 = LngLbl.Get("Detach", "ms");
            if (btnAttachDetach.Text == "Detach" || btnAttachDetach.Text == str1)
            {
                isToLoadDefault = true;
                this.Hide();
                DetachForm();
            }

            dgErrorView.SuspendLayout();
            // Starts with every row hidden except the filter row, then reveals blocks. Each srno
            // is handled once, by the first matched row met for it, and the matched column picks
            // the rule in the order 4, 5, 3, 2.
            HideAllRows();
            int colCount = dgErrorView.Columns.Count;
            int rowCount = dgErrorView.Rows.Count;
            List<int> srchResRow = new List<int>();
            foreach (DataGridViewRow row in srchRes.Keys)
            {
                if (row != null)
                {
                    RowTagValue rTag = (RowTagValue)row.Tag;
                    if (rTag != null)
                    {
                        if (!srchResRow.Contains(rTag.srno))
                        {
                            List<int> corxSrch = srchRes[row];
                            // A match in the error id column (4) or the classification column (5)
                            // shows the whole block, spacers included.
                            if (corxSrch.Contains(4))
                            {
                                for (int r = 1; r < rowCount; r++)
                                {
                                    RowTagValue firstRow = (RowTagValue)dgErrorView.Rows[r].Tag;
                                    if (rTag.srno == firstRow.srno)
                                    {
                                        dgErrorView.Rows[r].Visible = true;
                                    }
                                }
                                srchResRow.Add(rTag.srno);
                                continue;
                            }
                            else if (corxSrch.Contains(5))
                            {
                                for (int r = 1; r < rowCount; r++)
                                {
                                    RowTagValue firstRow = (RowTagValue)dgErrorView.Rows[r].Tag;
                                    if (rTag.srno == firstRow.srno)
                                    {
                                        dgErrorView.Rows[r].Visible = true;
                                    }
                                }
                                srchResRow.Add(rTag.srno);
                                continue;
                            }
                            else if (corxSrch.Contains(3))
                            {
                                // A section match (column 3) shows the block's rows whose section
                                // contains the search text, ignoring case, plus its non-spacer
                                // rows that have no section, such as the message and label rows.
                                for (int r = 1; r < rowCount; r++)
                                {
                                    RowTagValue firstRow1 = (RowTagValue)dgErrorView.Rows[r].Tag;
                                    if (rTag.srno == firstRow1.srno)
                                    {
                                        if (dgErrorView[3, r].Value != null)
                                        {
                                            // Compares with the box's current text, which equals
                                            // the searched text because both callers search
                                            // txtSearchRich.Text.
                                            if (dgErrorView[3, r].Value.ToString().ToLower().Contains(txtSearchRich.Text.ToLower()))
                                            {
                                                dgErrorView.Rows[r].Visible = true;
                                            }
                                        }
                                        else
                                        {
                                            if (!firstRow1.IsBlnk)
                                            {
                                                dgErrorView.Rows[r].Visible = true;
                                            }
                                        }
                                    }
                                }
                                srchResRow.Add(rTag.srno);
                                continue;
                            }
                            else if (corxSrch.Contains(2))
                            {
                                // A message-column match (column 2) shows the block's non-link,
                                // non-spacer rows. If the matched row is itself a link row, only
                                // links whose text contains the search text are added; otherwise
                                // every link row with text is shown. A hit on a link "Cash at
                                // bank" shows the message, the label, that link and any other link
                                // containing the search text.
                                Boolean bCompareText = false;
                                if (rTag.linkelementExcelAddr != null)
                                {
                                    bCompareText = true;
                                }
                                for (int r = 1; r < rowCount; r++)
                                {
                                    RowTagValue firstRow1 = (RowTagValue)dgErrorView.Rows[r].Tag;
                                    if (firstRow1 != null)
                                    {
                                        if (rTag.srno == firstRow1.srno)
                                        {
                                            if (firstRow1.linkelementExcelAddr == null)
                                            {
                                                if (!firstRow1.IsBlnk)
                                                {
                                                    dgErrorView.Rows[r].Visible = true;
                                                }
                                            }
                                            else
                                            {
                                                if (bCompareText)
                                                {
                                                    if (dgErrorView[2, r].Value != null)
                                                    {
                                                        if (dgErrorView[2, r].Value.ToString().ToLower().Contains(txtSearchRich.Text.ToLower()))
                                                        {
                                                            dgErrorView.Rows[r].Visible = true;
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    if (dgErrorView[2, r].Value != null)
                                                    {
                                                        dgErrorView.Rows[r].Visible = true;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                // Rows whose matches lie only in columns 0 or 1 add no srno, so
                                // another matched row of the same block can still reveal it.
                                srchResRow.Add(rTag.srno);
                            }
                        }
                    }
                }
            }
            dgErrorView.ResumeLayout();
            if (isToLoadDefault)
            {
                AttachForm();
                this.Show();
            }
        }

        private void pbSearch_Click(object sender, EventArgs e)
        {
            // Same entry point as pressing Enter in the search box.
            SearchOnGrid(txtSearchRich.Text);
        }

        private void txtSearchRich_TextChanged(object sender, EventArgs e)
        {
            // Attached only by the Enter and Leave handlers; clearing the box after a search
            // brings every row back.
            if (string.IsNullOrEmpty(txtSearchRich.Text))
            {
                ShowAllRows();
            }
        }

        protected override void WndProc(ref Message m)
        {
            // WM_SYSCOMMAND values carry flags in their low four bits, so the command is masked
            // with 0xfff0 before comparing. Any value from 0xF010 to 0xF01F therefore counts as
            // SC_MOVE.
            const int WM_SYSCOMMAND = 0x0112;
            const int SC_MOVE = 0xF010;
            switch (m.Msg)
            {
                case WM_SYSCOMMAND:
                    int command = m.WParam.ToInt32() & 0xfff0;
                    if (command == SC_MOVE)
                    {
                        String str = LngLbl.Get("Detach", "ms");
                        // While docked, move commands are dropped, so the window cannot be moved
                        // with the system move command. Every other message goes to the base
                        // handler.
                        if (btnAttachDetach.Text.ToLower().Equals("Detach".ToLower()) || btnAttachDetach.Text.ToLower().Equals(str.ToLower()))
                        {
                            return;
                        }
                    }
                    break;
            }
            base.WndProc(ref m);
        }

        private void dgErrorView_CellMouseLeave(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex > 0 && e.ColumnIndex > -1)
            {

                DataGridViewRow linkRow = dgErrorView.Rows[e.RowIndex];
                if (linkRow != null)
                {
                    // Undoes the hover colour set by CellMouseMove. Only blue is reset, so red and
                    // orange messages keep their colour.
                    if (linkRow.Cells[2].Style.ForeColor == Color.Blue)
                    {
                        linkRow.Cells[2].Style.ForeColor = Color.Black;
                    }

                }
            }
            else
            {

                return;
            }
        }

        private void dgErrorView_CellMouseMove(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Column 2 of a row with a link address turns blue while the mouse is over it, marking
            // the rows that a double-click can follow.
            if (e.RowIndex > 0 && e.ColumnIndex > -1)
            {
                if (e.ColumnIndex == 2)
                {
                    DataGridViewRow linkRow = dgErrorView.Rows[e.RowIndex];
                    if (linkRow != null)
                    {
                        if (linkRow.Tag != null)
                        {

                            RowTagValue rtv = (RowTagValue)linkRow.Tag;

                            if (rtv != null)
                            {

                                String strCelRef = Convert.ToString(rtv.linkelementExcelAddr);
                                if (!string.IsNullOrEmpty(strCelRef))
                                {
                                    linkRow.Cells[2].Style.ForeColor = Color.Blue;
                                }
                            }
                        }
                    }
                }
                else
                {
                    return;
                }
            }
            else
            {

                return;
            }
        }
        private TextField GetTextFieldFromLocation(Point Location)
        {
            Graphics g = textValidationError.CreateGraphics();

            // Twips per pixel are computed from the horizontal DPI with integer division. At 96
            // DPI, 1440/96 gives 15, so a mouse point (10, 20) becomes (150, 300). The same factor
            // is applied to both axes.
            int currentUnit = (int)(1440 / g.DpiX);

            Point ptLocation = new Point(Location.X * currentUnit, Location.Y * currentUnit);

            foreach (TextField textField in this.textValidationError.TextFields)
            {
                // Each field's bounds are shifted by the current scroll position so they compare
                // with the visible point. The first field containing the point wins, edges
                // included; with no hit, null is returned.
                Rectangle rect = new Rectangle(textField.Bounds.X - textValidationError.ScrollLocation.X, textField.Bounds.Y - textValidationError.ScrollLocation.Y, textField.Bounds.Width, textField.Bounds.Height);

                if (ptLocation.X >= rect.X && ptLocation.X <= rect.X + rect.Width)
                {
                    if (ptLocation.Y >= rect.Y && ptLocation.Y <= rect.Y + rect.Height)
                        return textField;
                }
            }
            return null;
        }

        private void textValidationError_MouseMove(object sender, MouseEventArgs e)
        {

            TextField tf = GetTextFieldFromLocation(e.Location);
            if (tf != null)
            {
                // Show is called with an empty string, and only on entering a different field,
                // compared by Bounds. Moving off every field hides the tooltip.
                if (tfCurField == null || tf.Bounds != tfCurField.Bounds)
                {
                    this.toolTip1.Show("", this.textValidationError, e.Location);
                }
            }
            else
            {
                this.toolTip1.Hide(this.textValidationError);
            }
            tfCurField = tf;
        }

        private void textValidationError_MouseClick(object sender, MouseEventArgs e)
        {
        }

        private void txtSearchRich_Enter(object sender, EventArgs e)
        {
            try
            {
                RichTextBox rtb = sender as RichTextBox;
                if (!string.IsNullOrEmpty(rtb.Text))
                {
                    String strToSt = LngLbl.Get(EditRuleRepository.TypeToSearchText, "ms");
                    // Clears the placeholder on focus. TextChanged is detached during the clear so
                    // emptying the box does not show all rows, then attached again. The
                    // remove-then-add pair keeps a single subscription however often focus moves.
                    if ((rtb.Text == EditRuleRepository.TypeToSearchText || rtb.Text == strToSt) && rtb.Font.Style == FontStyle.Regular)
                    {
                        rtb.Font = new Font(rtb.Font, FontStyle.Regular);
                        try
                        {
                            rtb.TextChanged -= new EventHandler(txtSearchRich_TextChanged);
                        }
                        catch { }
                        rtb.Text = String.Empty;
                        rtb.TextChanged += new EventHandler(txtSearchRich_TextChanged);
                    }
                }
            }
            catch (Exception ex)
            {
                ApplicationLog.WriteLog(ex);
                MsgBox.Show(MessageResource.GEN_02, ex);
            }
        }

        private void txtSearchRich_Leave(object sender, EventArgs e)
        {
            try
            {
                RichTextBox rtb = sender as RichTextBox;
                // When the box is empty on leaving, the placeholder is put back (translated for
                // "ms") with TextChanged detached while it is set, and focus moves to the search
                // icon.
                if (string.IsNullOrEmpty(rtb.Text))
                {
                    rtb.Font = new Font(rtb.Font, FontStyle.Regular);
                    try
                    {
                        rtb.TextChanged -= new EventHandler(txtSearchRich_TextChanged);
                    }
                    catch { }
                    String strSrcTxt = EditRuleRepository.TypeToSearchText;
                    if (CommonData._ToolLanguage == "ms")
                    {
                        strSrcTxt = LngLbl.Get(strSrcTxt, CommonData._ToolLanguage);
                    }
                    rtb.Text = strSrcTxt;
                    rtb.TextChanged += new EventHandler(txtSearchRich_TextChanged);
                    pbSearch.Focus();
                }
            }
            catch (Exception ex)
            {
                ApplicationLog.WriteLog(ex);
                MsgBox.Show(MessageResource.GEN_02, ex);
            }
        }

        private void NewValidationWindow_Resize(object sender, EventArgs e)
        {
            try
            {
                // Minimized is never stored, so frmStoreWindowState keeps the last normal or
                // maximized state.
                if (this.WindowState != FormWindowState.Minimized)
                {
                    frmStoreWindowState = this.WindowState;
                }
            }
            catch (Exception)
            { }
        }

        private void btnSaveInstance_Click(object sender, EventArgs e)
        {
            // Saves without re-validating. The confirmation is skipped, CustomizedValidation adds
            // the CSV file name, the instance document is written to the temporary instance
            // folder, and the window closes.
            IsFormCloseEvent = false;
            DirectoryInfo dirInfoObj = new DirectoryInfo(TempFolderPath.GetTempInstanceFolderPath());
            CustomizedValidation.AddCSVFileNameToAddInInstance();
            CommonData.SaveInstanceDocument(dirInfoObj.FullName, null);
            this.Close();
        }

        private void NewValidationWindow_Load(object sender, EventArgs e)
        {
            if (btnSaveInstance.Visible)
            {
                // When Save XBRL Zip File shows, it swaps places with Export To Excel: it takes
                // btnSave's left of 635, and btnSave moves to 256 − 15 = 241. panel7 grows by 15.
                Int32 tempLeft = btnSaveInstance.Left;
                btnSaveInstance.Left = btnSave.Left;
                btnSave.Left = (tempLeft - 15);
                panel7.Width = panel7.Width + 15;

                // On working areas wider than 1400 px, the form is widened by the factor
                // width/1300. btnSave keeps its left position as the same fraction of the form
                // width, and the other buttons follow left to right with 15 px gaps, each width
                // scaled by the same factor. At 1920 (factor ≈ 1.4769), btnSave's left becomes
                // about 356 and its width 192, so btnAttachDetach starts near 563.
                if (System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Width > 1400)
                {
                    Double ratio = ((double)btnSave.Left / ((double)this.Width)) * 100;

                    Double resC = (System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Width) / 1300.0;

                    this.Width = Convert.ToInt32(resC * this.Width);
                    btnSave.Left = Convert.ToInt32((this.Width) * ratio / 100);
                    btnSave.Width = (Convert.ToInt32(resC * btnSave.Width));

                    btnAttachDetach.Left = btnSave.Left + btnSave.Width + 15;
                    btnAttachDetach.Width = (Convert.ToInt32(resC * btnAttachDetach.Width));

                    btnRevalidate.Left = btnAttachDetach.Left + btnAttachDetach.Width + 15;
                    btnRevalidate.Width = (Convert.ToInt32(resC * btnRevalidate.Width));

                    btnSaveInstance.Left = btnRevalidate.Left + btnRevalidate.Width + 15;
                    btnSaveInstance.Width = (Convert.ToInt32(resC * btnSaveInstance.Width));
                }
            }
            else
            {
                // Without the save button, the row starts at btnAttachDetach (left 412, about 608
                // at 1920) and continues with Re-Validate and Export To Excel. At 1400 px or less
                // nothing moves.
                if (System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Width > 1400)
                {
                    Double ratio = ((double)btnAttachDetach.Left / ((double)this.Width)) * 100;

                    Double resC = (System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Width) / 1300.0;

                    this.Width = Convert.ToInt32(resC * this.Width);
                    btnAttachDetach.Left = Convert.ToInt32((this.Width) * ratio / 100);
                    btnAttachDetach.Width = (Convert.ToInt32(resC * btnAttachDetach.Width));

                    btnRevalidate.Left = btnAttachDetach.Left + btnAttachDetach.Width + 15;
                    btnRevalidate.Width = (Convert.ToInt32(resC * btnRevalidate.Width));

                    btnSave.Left = btnRevalidate.Left + btnRevalidate.Width + 15;
                    btnSave.Width = (Convert.ToInt32(resC * btnSave.Width));

                }
            }

        }

        private void panel1_Paint(object sender, PaintEventArgs e)
        {

        }
    }
}
