/*
 * Shows the errors that block a pending switch (view, report nature, statements, taxonomy or
 * migration of an older saved file) in a read-only grid inside the task-pane toolbox, and carries
 * out that switch when the user clicks Continue. The static Data must be assigned before an
 * instance is built, because the constructor binds the grid from Data.ErrsToDisp and the Load
 * handler and Continue handler both branch on Data.Type. After the switch runs, the control takes
 * itself out of the toolbox panel unless FoundErrorOnContinue was raised meanwhile, and the
 * toolbox then falls back to the command kept in the panel's Tag. The two static helpers locate
 * instances of this control inside the PanelContainer of the StandardToolBox held as the first
 * ActionsPane control. Double-clicking a link row jumps to the worksheet cell stored in that row's
 * tag.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using iFile.iFileCore.Classes;
using iFile.iFileCore.UI.Forms;
using iFile.iFileCustom.UI.Forms;
using iFile.iFileCustom.Utility;
using iFile.iFileCustom.UI.UserControls;
using FilingInformation;
using System.Diagnostics;
using System.IO;
using Font = System.Drawing.Font;
using ApplicationLog = iFile.iFileCustom.Utility.ApplicationLog;
using BaseForm = iFile.iFileCustom.UI.Forms.BaseForm;
using CommonData = iFile.iFileCore.Classes.CommonData;
namespace iFile.iFileCore.UI.UserControls
{
    /// <summary>
    /// Task-pane view of switch-blocking errors; its state for the switch lives in the static
    /// fields below, so all instances share one Data and one set of flags.
    /// </summary>
    public class SwitchValidationUserControl : UserControl
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.DataGridView dgErrorView;
        private System.Windows.Forms.Panel pnlHdr;
        private System.Windows.Forms.Panel pnlButton;
        private System.Windows.Forms.Button btnContinue;
        /// <summary>
        /// Rich-text control used only to show the HTML instruction text built in the Load handler.
        /// </summary>
        private TXTextControl.TextControl textControl1;

        /// <summary>
        /// Shared input set by the caller before construction; the constructor dereferences it, so
        /// a null value here throws when the control is created.
        /// </summary>
        public static SwitchValidationData Data = null;
        /// <summary>
        /// Reset to false at the start and end of each Continue click and read in between, after
        /// the switch action has run; if true at that point, the control stays in the toolbox
        /// instead of being removed.
        /// </summary>
        public static bool FoundErrorOnContinue = false;
        /// <summary>
        /// True while the Continue click runs its switch action; reset to false afterwards, except
        /// on the migration path, which returns early and leaves it true.
        /// </summary>
        public static bool IsSwitchValidationContinue = false;
        public static List<ErrorsToDisplay> ConsolidatedSwitchErros = null;

        /// <summary>
        /// initialize the controls, values and grid with given data
        /// </summary>
        public SwitchValidationUserControl()
        {
            // The designer-built grid must exist before BindErrorGrid adds columns and rows to it.
            InitializeComponent();
            BaseForm.IntializeValuesCommon(this);//This method will set the font, label etc
            this.Dock = DockStyle.Fill;
            // Binding happens here rather than on Load, so the rows reflect Data as it was when
            // the control was created.
            this.BindErrorGrid(Data.ErrsToDisp);
            dgErrorView.ReadOnly = true;//set the value as non editable
            // The header text depends on Data.Type and is written when the control loads, not in
            // the constructor.
            this.Load += new EventHandler(SwitchValidationUserControl_Load);
        }

        private void SwitchValidationUserControl_Load(object sender, EventArgs e)
        {
            // For any Type not matched below the red span in the message stays empty.
            string activityText = string.Empty;
            if ((Data.Type == "ErrMinViewLinkSwitch") || (Data.Type == "ErrMinViewWindowSwitch"))
            {
                activityText = "Switching View";
            }
            else if (Data.Type == "ErrScopingNatureSwitch")
            {
                activityText = "Switching Nature of Report";
            }
            else if (Data.Type == "ErrScopingStatementSwitch")
            {
                activityText = "Switching Statements";
            }
            else if (Data.Type == "ErrScopingTaxonomySwitch")
            {
                activityText = "Switching Taxonomy";
            }
            else if (Data.Type == "ErrMigrationSwitch")
            {
                activityText = "opening the saved file of previous version";
            }
            // Clearing first drops the designer placeholder text before the HTML is loaded;
            // read-only mode keeps the user from editing the instructions.
            textControl1.Clear();
            textControl1.EditMode = TXTextControl.EditMode.ReadOnly;
            textControl1.Load(@"<font face=""calibri"" size=""3"">Some genuine errors are found. Before the tool can proceed with </font><font face=""calibri"" color=""red"" size=""3"">" + activityText + @"</font><font face=""calibri"" size=""3"">, please rectify the errors and click continue. The errors are displayed below. Double click on the element name to navigate to the errors and rectify them.</font>", TXTextControl.StringStreamType.HTMLFormat);
        }

        /// <summary>
        /// This method will continue the actions
        /// </summary>
        private void btnContinue_Click(object sender, EventArgs e)
        {
            // Cleared up front so that only a flag set during this click's switch action keeps the
            // control open.
            FoundErrorOnContinue = false;
            IsSwitchValidationContinue = true;
            // These scoping types run no action here and go straight to removing the control.
            if(Data.Type == "ErrScopingNatureSwitch" || Data.Type == "ErrScopingStatementSwitch")
            {
                // No further action is needed before continuing
            }
            else if (Data.Type == "ErrScopingTaxonomySwitch")
            {
                // No further action is needed before continuing
            }
            else if (Data.Type == "ErrMinViewLinkSwitch")
            {
                // The workbook is unprotected for the view switch and protected again in the
                // finally block, even when the switch throws.
                Startup StartupObj = new Startup();
                StartupObj.UnProtect();
                // ApplyLoadRestoreSettings is raised only around LoadOptimizedSettings and lowered
                // again before the switch runs; it is raised once more before RestoreSettings
                // after the switch.
                CommonData.ApplyLoadRestoreSettings = true;
                CommonData.LoadOptimizedSettings();
                CommonData.ApplyLoadRestoreSettings = false;
                try
                {
                    // The progress form runs CommonData.SwitchView with Data.DataForSwitch as its
                    // argument.
                    ProgressForm uf = new ProgressForm((ProgressForm.FuncDelegate)CommonData.SwitchView, Data.DataForSwitch, String.Empty, "Switching View", String.Empty, "Switching View, Please wait");
                    uf.RunProgressForm();
                    // For this Type, DataForSwitch must be a Hashtable whose "shtnam" entry names
                    // a worksheet; that sheet is then activated with A1 selected.
                    string sheetname = (Data.DataForSwitch as Hashtable)["shtnam"] as string;
                    Worksheet ws = CommonData._WORKBOOK.Worksheets[sheetname] as Worksheet;
                    ws.Select();
                    ws.Range["A1"].Select();
                }
                catch (Exception ex)
                {
                    // Any failure in the switch or the sheet selection is logged and not rethrown,
                    // so the click still goes on to remove the control.
                    ApplicationLog.WriteLog(ex);
                }
                finally 
                {
                    StartupObj.Protect();
                }
                // Settings are restored after the workbook is protected again, outside the try.
                CommonData.ApplyLoadRestoreSettings = true;
                CommonData.RestoreSettings();                
            }
            else if (Data.Type == "ErrMinViewWindowSwitch")
            {
                try
                {
                    // With no dgView the option dialog is not shown, but the finally block still
                    // restores settings.
                    if (CommonData.dgView != null)
                    {
                        SwitchViewOption switchViewForm = new SwitchViewOption(null, null, null);
                        // For this Type DataForSwitch is a Dictionary<string, bool>; it is handed
                        // to the dialog through CommonData.sheetsToChange before the modal dialog
                        // opens.
                        CommonData.sheetsToChange = Data.DataForSwitch as Dictionary<string, bool>;
                        switchViewForm.ShowDialog();
                    }
                }
                catch (Exception ex)
                {
                    ApplicationLog.WriteLog(ex);
                }
                finally
                {
                    CommonData.ApplyLoadRestoreSettings = true;
                    CommonData.RestoreSettings();
                }
            }
            else if (Data.Type == "ErrMigrationSwitch")
            {
                bool isRequired = false;
                // When no migration is required this branch does nothing and the control is
                // removed as for the other types.
                CommonData._WORKBOOK.CheckForDataMigration(out isRequired);
                if (isRequired)
                {
                    Process proc = new Process();
                    // The migration program is expected in Constant.BaseDir and receives the path
                    // of Instance.xml in the migration folder.
                    string migrationExePath = Path.Combine(Constant.BaseDir, "FilingInformation.exe");
                    string migrationInstancePath = TempFolderPath.GetMigrationFolderPath() + "Instance.xml";
                    // The argument is quoted so that spaces in it survive as one argument; the program
                    // is named as it is (Mono takes quotes as part of its file name).
                    proc.StartInfo = new ProcessStartInfo(migrationExePath, "\"" + migrationInstancePath + "\"");
                    proc.Start();
                    // Excel is closed after the migration program starts, and the early return
                    // skips resetting IsSwitchValidationContinue and removing the control.
                    CommonData._WORKBOOK.CloseExcel();
                    return;
                }                
            }
            IsSwitchValidationContinue = false;

            // FoundErrorOnContinue can only have become true through code run by the switch action
            // above; in that case the control stays visible for the user to keep fixing errors.
            if (!FoundErrorOnContinue)
            {
                RemoveSwitchValidationFromStdToolBox();
            }
            FoundErrorOnContinue = false;
        }

        //Added to remove SwitchValidationUserControl from iFile Custom Tool Box
        public static bool ToContinueFromSwitchViewValidationWindow()
        {
            // Assumes the first ActionsPane control is the StandardToolBox; returns true at once
            // when the pane is empty or the panel has no controls.
            if (CommonData._WORKBOOK.ActionsPane.Controls.Count > 0)
            {
                StandardToolBox iFileCustomToolBoxUC = CommonData._WORKBOOK.ActionsPane.Controls[0] as StandardToolBox;
                int controlCount = iFileCustomToolBoxUC.PanelContainer.Controls.Count;
                if (controlCount > 0)
                {
                    bool SwitchViewUCisVisible = false;
                    // Stops at the first instance found; on finding one, the task pane is made
                    // visible and docked on the right so the user sees the pending errors before
                    // answering.
                    foreach (Control control in iFileCustomToolBoxUC.PanelContainer.Controls)
                    {
                        if (control.GetType() == typeof(SwitchValidationUserControl))
                        {
                            SwitchViewUCisVisible = true;
                            CommonData._WORKBOOK.ActionsPane.Visible = true;
                            CommonData._WORKBOOK.Application.DisplayDocumentActionTaskPane = true;
                            CommonData._WORKBOOK.ActionsPane.Show();
                            CommonData._WORKBOOK.Application.CommandBars["Task Pane"].Visible = true;
                            CommonData._WORKBOOK.Application.CommandBars["Task Pane"].Position = Microsoft.Office.Core.MsoBarPosition.msoBarRight;
                            break;
                        }
                    }
                    if (SwitchViewUCisVisible)
                    {
                        // When CheckTemplateVersion returns true the user only gets the EM16
                        // error, and false is returned without removing the control.
                        if (DataMigration.CheckTemplateVersion())
                        {
                            MsgBox.Show(MessageResource.BP02_05_EM16, MessageBoxIcon.Error);
                            return false;
                        }
                        else if (MsgBox.Show(MessageResource.BP02_05_EM15, MessageBoxIcon.Question) == DialogResult.No)
                        {
                            return false;
                        }
                        RemoveSwitchValidationFromStdToolBox();
                    }
                }
            }
            return true;
        }
        //Added to remove SwitchValidationUserControl UC from iFile Custom Tool Box
        public static void RemoveSwitchValidationFromStdToolBox()
        {
            if (CommonData._WORKBOOK.ActionsPane.Controls.Count > 0)
            {
                StandardToolBox iFileCustomToolBoxUC = CommonData._WORKBOOK.ActionsPane.Controls[0] as StandardToolBox;
                int i;
                // After RemoveAt the next control shifts into index i, so i is stepped back to
                // check it too; with [A, S, S, B] both S entries are removed, leaving [A, B].
                for (i = 0; i < iFileCustomToolBoxUC.PanelContainer.Controls.Count; i++)
                {
                    if (iFileCustomToolBoxUC.PanelContainer.Controls[i].GetType() == typeof(SwitchValidationUserControl))
                    {
                        iFileCustomToolBoxUC.PanelContainer.Controls.RemoveAt(i);
                        i--;
                    }
                }
                // An empty panel is refilled by running the command named in the panel's Tag, or
                // "SelectSheetCntrl" when that text is empty.
                if (iFileCustomToolBoxUC.PanelContainer.Controls.Count == 0)  //If No UserControl in Panel Create Instance of Selection Tool Kit
                {
                    if (string.IsNullOrEmpty(iFileCustomToolBoxUC.PanelContainer.Tag.ToString()))
                    {
                        iFileCustomToolBoxUC.ExecuteCommand("SelectSheetCntrl");
                    }
                    else
                    {
                        iFileCustomToolBoxUC.ExecuteCommand(iFileCustomToolBoxUC.PanelContainer.Tag.ToString());
                    }
                }                
            }
        }

        private void dgErrorView_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Header cells report index -1 and are ignored.
            if (e.RowIndex == -1 || e.ColumnIndex == -1)
            {
                return;
            }
            // Only column 2 holds the link text; double-clicks elsewhere do nothing.
            if (e.ColumnIndex != 2)
            {
                return;
            }
            try
            {
                DataGridViewRow objRow = dgErrorView.Rows[e.RowIndex];
                // Only element-link rows get a non-empty address in their tag, so double-clicks on
                // message, spacer or header rows fall through with no effect.
                if (objRow.Tag != null)
                {
                    RowTagValue objRowTag = (RowTagValue)objRow.Tag;
                    if (objRowTag != null)
                    {
                        // The address is expected as "Sheet:Cell"; "Sheet1:B5" splits into the
                        // sheet "Sheet1" and the cell "B5", and any other number of parts is
                        // ignored.
                        string strLinkedElementName = Convert.ToString(objRowTag.linkelementExcelAddr);
                        if (!string.IsNullOrEmpty(strLinkedElementName))
                        {
                            // The "NotFound" marker shows the EM01 error instead of navigating.
                            if (strLinkedElementName != "NotFound")
                            {
                                string[] strArray = strLinkedElementName.Split(':');
                                if (strArray.Length == 2)
                                {
                                    Worksheet objsheet = CommonData._WORKBOOK.Sheets[strArray[0]] as Worksheet;
                                    objsheet.Select();
                                    Range cel = objsheet.Range[strArray[1]];
                                    try
                                    {
                                        // A locked cell with interior colour index 36 is unlocked,
                                        // with the sheet unprotected around the change, so the
                                        // user can edit it after landing there; failures in this
                                        // check are ignored and the cell is still selected.
                                        if (Convert.ToBoolean(cel.Locked) && Convert.ToInt32(cel.Interior.ColorIndex) == 36)
                                        {
                                            Startup.UnlockAllSheets(objsheet.Name);
                                            cel.Locked = false;
                                            Startup.LockAllSheets(objsheet.Name);
                                        }
                                    }
                                    catch
                                    { }
                                    cel.Select();
                                }
                            }
                            else
                            {
                                MsgBox.Show(MessageResource.BP05_02_EM01, MessageBoxIcon.Error);
                                return;
                            }
                        }       
                    }
                }
            }
            catch
            {
            }
        }

        private void dgErrorView_CellMouseLeave(object sender, DataGridViewCellEventArgs e)
        {
            // Row 0 and header cells are skipped; after binding, row 0 is the first error's blank
            // spacer row.
            if (e.RowIndex > 0 && e.ColumnIndex > -1)
            {
                DataGridViewRow objRow = dgErrorView.Rows[e.RowIndex];
                if (objRow != null)
                {
                    // Resets only a cell the enter handler turned blue, back to the black every
                    // link row starts with.
                    if (objRow.Cells[2].Style.ForeColor == Color.Blue)
                    {
                        objRow.Cells[2].Style.ForeColor = Color.Black;
                    }
                }
            }
            else
            {
                return;
            }
        }

        private void dgErrorView_CellMouseEnter(object sender, DataGridViewCellEventArgs e)
        {
            // Highlighting uses the same rule as navigation: column 2 of a row whose tag has a
            // non-empty address.
            if (e.RowIndex > 0 && e.ColumnIndex > -1)
            {
                if (e.ColumnIndex == 2)
                {
                    DataGridViewRow objRow = dgErrorView.Rows[e.RowIndex];
                    if (objRow != null)
                    {
                        if (objRow.Tag != null)
                        {
                            RowTagValue objRowTag = (RowTagValue)objRow.Tag;
                            if (objRowTag != null)
                            {
                                string strLinkedElementName = Convert.ToString(objRowTag.linkelementExcelAddr);
                                if (!string.IsNullOrEmpty(strLinkedElementName))
                                {
                                    objRow.Cells[2].Style.ForeColor = Color.Blue;
                                }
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

        /// <summary>
        /// Builds the grid only when the list has entries; an empty or null list leaves the grid
        /// with no columns.
        /// </summary>
        private void BindErrorGrid(List<ErrorsToDisplay> lstErrtoDisp)
        {
            if (lstErrtoDisp != null && lstErrtoDisp.Count > 0)
            {
                // Column 0 holds the error number, column 1 the hyphen of link rows, column 2 the
                // message or link text, and column 3 the element name.
                dgErrorView.Columns.Add("No", "No");
                dgErrorView.Columns.Add("Hyphen", "");
                dgErrorView.Columns.Add("ErrMesg", "Error Message");
                dgErrorView.Columns.Add("Section", "Section");
                dgErrorView.CellBorderStyle = DataGridViewCellBorderStyle.SingleVertical;
                // Kept on while binding so that the grid has a row at index 0 to clone before any
                // real row exists; it is turned off after the last row is added.
                dgErrorView.AllowUserToAddRows = true;
                dgErrorView.ColumnHeadersVisible = true;
                //For Setting the Column Header back color
                dgErrorView.ColumnHeadersDefaultCellStyle.BackColor = Color.FromArgb(187, 176, 46);

                //Setup for Fonts, also set the width/height, disable sorting etc
                Font linkFont = new Font(dgErrorView.DefaultCellStyle.Font, FontStyle.Underline);
                Font normal = new Font(dgErrorView.DefaultCellStyle.Font, FontStyle.Regular);
                Font bold = new Font(dgErrorView.DefaultCellStyle.Font, FontStyle.Bold);
                // Fixed widths with auto-size turned off override the designer's AllCells column
                // sizing.
                for (var cCount = 0; cCount < dgErrorView.Columns.Count; cCount++)
                {
                    if (cCount == 0)
                    {
                        dgErrorView.Columns[cCount].Width = 30;
                    }
                    else if (cCount == 1)
                    {
                        dgErrorView.Columns[cCount].Width = 12;
                    }
                    else if (cCount == 2)
                    {
                        dgErrorView.Columns[cCount].Width = 400;
                    }
                    else if (cCount == 3)
                    {
                        dgErrorView.Columns[cCount].Width = 200;
                    }
                    dgErrorView.Columns[cCount].SortMode = DataGridViewColumnSortMode.NotSortable;
                    dgErrorView.Columns[cCount].HeaderCell.Style.Font = bold;
                    dgErrorView.Columns[cCount].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                }
                //Binding Error values into datagrid
                int incNo = 1; // binding the no's
                // Each error produces, in order: a blank spacer; a red numbered question row, or,
                // without a question, a red numbered message row; when both exist, a spacer and a
                // black message row; another spacer; then, if it has links, an underlined header
                // and one row per link. An error with a question, a message and two links
                // therefore adds 8 rows.
                foreach (ErrorsToDisplay objError in lstErrtoDisp)
                {
                    ///This is to set the alternative row colors
                    Color gridRowColor;
                    // Every row of an error shares one background colour: odd-numbered errors are
                    // white and even-numbered ones light grey, so error 2's rows are all grey.
                    if ((incNo % 2) == 0)
                    {
                        gridRowColor = Color.FromArgb(237, 237, 237);
                    }
                    else
                    {
                        gridRowColor = Color.White;
                    }
                    // Rows[0] is the template for every new row, cloned and then styled; each row
                    // gets a tag with a null address, so it can never be navigated.
                    DataGridViewRow objDrLk = (DataGridViewRow)dgErrorView.Rows[0].Clone();
                    RowTagValue objRowTag = new RowTagValue();
                    objRowTag.linkelementExcelAddr = null;
                    objRowTag.IsBottomPaint = true;
                    objRowTag.srno = incNo;
                    objDrLk.Tag = objRowTag;
                    objDrLk.Cells[0].Style.Font = normal;
                    objDrLk.Cells[1].Style.Font = normal;
                    objDrLk.Cells[3].Style.Font = normal;
                    objDrLk.DefaultCellStyle.BackColor = gridRowColor;
                    // Adding an empty row, so that we have some gap between each set of error records
                    dgErrorView.Rows.Add(objDrLk);

                    bool flag = false;
                    // A non-empty question takes the numbered red row and moves the message, if
                    // any, to a second, black row below it.
                    if (objError.errorQuest != null && objError.errorQuest != string.Empty)
                    {
                        DataGridViewRow drNew = (DataGridViewRow)dgErrorView.Rows[0].Clone();
                        drNew.Cells[0].Value = incNo;
                        drNew.Cells[2].Value = "Question:" + objError.errorQuest;
                        drNew.Cells[2].Style.ForeColor = Color.Red;
                        drNew.Cells[2].Style.Font = normal;
                        drNew.Cells[0].Style.Font = normal;
                        drNew.Cells[1].Style.Font = normal;
                        drNew.Cells[3].Style.Font = normal;
                        drNew.DefaultCellStyle.BackColor = gridRowColor;
                        drNew.ReadOnly = true;
                        objRowTag = new RowTagValue();
                        objRowTag.linkelementExcelAddr = null;
                        objRowTag.IsBottomPaint = true;
                        objRowTag.srno = incNo;
                        drNew.Tag = objRowTag;
                        dgErrorView.Rows.Add(drNew);
                        flag = true;
                    }
                    
                    //Binding only When error message found for the error
                    if (!flag)
                    {
                        DataGridViewRow dr = (DataGridViewRow)dgErrorView.Rows[0].Clone();
                        dr.Cells[0].Value = incNo;
                        dr.Cells[2].Value = objError.errorMesg;
                        dr.Cells[2].Style.ForeColor = Color.Red;
                        dr.Cells[2].Style.Font = normal;
                        dr.Cells[0].Style.Font = normal;
                        dr.Cells[1].Style.Font = normal;
                        dr.Cells[3].Style.Font = normal;
                        dr.DefaultCellStyle.BackColor = gridRowColor;
                        dr.ReadOnly = true;
                        objRowTag = new RowTagValue();
                        objRowTag.linkelementExcelAddr = null;
                        objRowTag.IsBottomPaint = true;
                        objRowTag.srno = incNo;
                        dr.Tag = objRowTag;
                        dgErrorView.Rows.Add(dr);
                    }
                    else if (objError.errorMesg != null && objError.errorMesg != string.Empty)
                    {
                        objDrLk = (DataGridViewRow)dgErrorView.Rows[0].Clone();
                        objRowTag = new RowTagValue();
                        objRowTag.linkelementExcelAddr = null;
                        objRowTag.IsBottomPaint = true;
                        objRowTag.srno = incNo;
                        objDrLk.Tag = objRowTag;
                        objDrLk.Cells[0].Style.Font = normal;
                        objDrLk.Cells[1].Style.Font = normal;
                        objDrLk.Cells[3].Style.Font = normal;
                        objDrLk.DefaultCellStyle.BackColor = gridRowColor;
                        dgErrorView.Rows.Add(objDrLk);

                        DataGridViewRow dr = (DataGridViewRow)dgErrorView.Rows[0].Clone();
                        // With the tool language "ms" the secondary row shows errorMesgar; the
                        // numbered red row above always uses errorMesg.
                        if (CommonData._ToolLanguage == "ms")
                        {
                            dr.Cells[2].Value = objError.errorMesgar;
                        }
                        else
                        {
                            dr.Cells[2].Value = objError.errorMesg;
                        }
                        dr.Cells[2].Style.ForeColor = Color.Black;
                        dr.Cells[2].Style.Font = normal;
                        dr.Cells[0].Style.Font = normal;
                        dr.Cells[1].Style.Font = normal;
                        dr.Cells[3].Style.Font = normal;
                        dr.DefaultCellStyle.BackColor = gridRowColor;
                        dr.ReadOnly = true;
                        objRowTag = new RowTagValue();
                        objRowTag.linkelementExcelAddr = null;
                        objRowTag.IsBottomPaint = true;
                        objRowTag.srno = incNo;
                        dr.Tag = objRowTag;
                        dgErrorView.Rows.Add(dr);
                    }

                    // again adding empty rown, so that it will look like
                    //error msg
                    //empty row
                    //linked element
                    objDrLk = (DataGridViewRow)dgErrorView.Rows[0].Clone();
                    objRowTag = new RowTagValue();
                    objRowTag.linkelementExcelAddr = null;
                    objRowTag.IsBottomPaint = true;
                    objRowTag.srno = incNo;
                    objDrLk.Tag = objRowTag;
                    objDrLk.Cells[0].Style.Font = normal;
                    objDrLk.Cells[1].Style.Font = normal;
                    objDrLk.Cells[3].Style.Font = normal;
                    objDrLk.DefaultCellStyle.BackColor = gridRowColor;
                    dgErrorView.Rows.Add(objDrLk);
                    
                    //Header for linked element
                    if (objError.lstEleLink != null && objError.lstEleLink.Count > 0)
                    {
                        objDrLk = (DataGridViewRow)dgErrorView.Rows[0].Clone();
                        objDrLk.Cells[2].Value = "Element(s) to check";
                        objDrLk.Cells[2].Style.ForeColor = Color.Black;
                        objDrLk.Cells[2].Style.Font = linkFont;
                        objDrLk.Cells[0].Style.Font = normal;
                        objDrLk.Cells[1].Style.Font = normal;
                        objDrLk.Cells[3].Style.Font = normal;
                        objDrLk.DefaultCellStyle.BackColor = gridRowColor;
                        objDrLk.ReadOnly = true;
                        objRowTag = new RowTagValue();
                        objRowTag.linkelementExcelAddr = null;
                        objRowTag.IsBottomPaint = true;
                        objRowTag.srno = incNo;
                        objDrLk.Tag = objRowTag;
                        dgErrorView.Rows.Add(objDrLk);
                    }
                    if (objError.lstEleLink != null && objError.lstEleLink.Count > 0)
                    {
                        int cnt = 0;
                        foreach (var objeleLinks in objError.lstEleLink)
                        {
                            objDrLk = (DataGridViewRow)dgErrorView.Rows[0].Clone();
                            // A link with empty display text still gets a row and its address, but
                            // shows no hyphen, text or element name.
                            if (objeleLinks.linkTextToDisp != null && objeleLinks.linkTextToDisp != string.Empty)
                            {
                                objDrLk.Cells[1].Value = "-";
                                objDrLk.Cells[2].Value = objeleLinks.linkTextToDisp;  //error message linked element, this is the hyperlink to navigate to the element present in the template
                                objDrLk.Cells[3].Value = objeleLinks.linkelrName;   //Element Name
                            }
                            objDrLk.Cells[2].Style.ForeColor = Color.Black;
                            objDrLk.Cells[2].Style.Font = normal;
                            objDrLk.Cells[0].Style.Font = normal;
                            objDrLk.Cells[1].Style.Font = normal;
                            objDrLk.Cells[3].Style.Font = normal;
                            objDrLk.DefaultCellStyle.BackColor = gridRowColor;
                            objDrLk.ReadOnly = true;
                            objRowTag = new RowTagValue();
                            // The address stored here is what the double-click handler splits into
                            // sheet and cell.
                            objRowTag.linkelementExcelAddr = objeleLinks.linkelementExcelAddr;
                            // The last link of each error gets IsBottomPaint false; every other
                            // row in the grid gets true.
                            if (cnt == objError.lstEleLink.Count - 1)
                            {
                                objRowTag.IsBottomPaint = false;
                            }
                            else
                            {
                                objRowTag.IsBottomPaint = true;
                            }
                            objRowTag.srno = incNo;
                            objDrLk.Tag = objRowTag;
                            dgErrorView.Rows.Add(objDrLk);
                            cnt++;
                        }
                    }
                    
                    incNo++; //no binding
                }

                // Wrapping plus AutoResizeRows lets long messages grow rows in height within the
                // fixed 400-pixel message column.
                dgErrorView.RowsDefaultCellStyle.WrapMode = DataGridViewTriState.True;

                // Turning this off after binding removes the placeholder row that served as the
                // clone template.
                dgErrorView.AllowUserToAddRows = false;
                dgErrorView.AutoResizeRows();
            }
        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Releases only the designer container's components; the control's child controls are
            // released by the base class.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Controls are added as grid, button panel, header panel; docking is laid out in reverse
        /// order of adding, so the header takes the top and the button panel the bottom before the
        /// grid fills what remains.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle rowHeadersCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle rowsCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            this.dgErrorView = new System.Windows.Forms.DataGridView();
            this.pnlHdr = new System.Windows.Forms.Panel();
            this.textControl1 = new TXTextControl.TextControl();
            this.pnlButton = new System.Windows.Forms.Panel();
            this.btnContinue = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dgErrorView)).BeginInit();
            this.pnlHdr.SuspendLayout();
            this.pnlButton.SuspendLayout();
            this.SuspendLayout();
            // 
            // dgErrorView
            // 
            this.dgErrorView.AllowUserToAddRows = false;
            this.dgErrorView.AllowUserToDeleteRows = false;
            this.dgErrorView.AllowUserToResizeRows = false;
            this.dgErrorView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.dgErrorView.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.dgErrorView.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this.dgErrorView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgErrorView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgErrorView.Location = new System.Drawing.Point(0, 86);
            this.dgErrorView.Name = "dgErrorView";
            rowHeadersCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            rowHeadersCellStyle.BackColor = System.Drawing.SystemColors.Control;
            rowHeadersCellStyle.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            rowHeadersCellStyle.ForeColor = System.Drawing.SystemColors.WindowText;
            rowHeadersCellStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            rowHeadersCellStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            rowHeadersCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgErrorView.RowHeadersDefaultCellStyle = rowHeadersCellStyle;
            this.dgErrorView.RowHeadersVisible = false;
            rowsCellStyle.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dgErrorView.RowsDefaultCellStyle = rowsCellStyle;
            this.dgErrorView.Size = new System.Drawing.Size(292, 300);
            this.dgErrorView.TabIndex = 0;
            this.dgErrorView.CellMouseLeave += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgErrorView_CellMouseLeave);
            this.dgErrorView.CellMouseEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgErrorView_CellMouseEnter);
            this.dgErrorView.CellMouseDoubleClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgErrorView_CellMouseDoubleClick);
            // 
            // pnlHdr
            // 
            this.pnlHdr.BackColor = System.Drawing.Color.White;
            this.pnlHdr.Controls.Add(this.textControl1);
            this.pnlHdr.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlHdr.Location = new System.Drawing.Point(0, 0);
            this.pnlHdr.Name = "pnlHdr";
            this.pnlHdr.Padding = new System.Windows.Forms.Padding(5);
            this.pnlHdr.Size = new System.Drawing.Size(292, 86);
            this.pnlHdr.TabIndex = 1;
            // 
            // textControl1
            // 
            this.textControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textControl1.Font = new System.Drawing.Font("Arial", 10F);
            this.textControl1.Location = new System.Drawing.Point(5, 5);
            this.textControl1.Name = "textControl1";
            this.textControl1.PageSize.Height = 850D;
            this.textControl1.PageSize.Width = 590D;
            this.textControl1.Size = new System.Drawing.Size(282, 76);
            this.textControl1.TabIndex = 0;
            this.textControl1.Text = "textControl1";
            this.textControl1.ViewMode = TXTextControl.ViewMode.SimpleControl;
            // 
            // pnlButton
            // 
            this.pnlButton.BackColor = System.Drawing.Color.White;
            this.pnlButton.Controls.Add(this.btnContinue);
            this.pnlButton.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlButton.Location = new System.Drawing.Point(0, 386);
            this.pnlButton.Name = "pnlButton";
            this.pnlButton.Size = new System.Drawing.Size(292, 60);
            this.pnlButton.TabIndex = 2;
            // 
            // btnContinue
            // 
            this.btnContinue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnContinue.BackColor = System.Drawing.Color.FromArgb(110, 108, 108);
            this.btnContinue.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnContinue.ForeColor = System.Drawing.Color.White;
            this.btnContinue.Location = new System.Drawing.Point(6, 15);
            this.btnContinue.Name = "btnContinue";
            this.btnContinue.Size = new System.Drawing.Size(197, 33);
            this.btnContinue.TabIndex = 25;
            this.btnContinue.Text = "Continue";
            this.btnContinue.UseVisualStyleBackColor = false;
            this.btnContinue.Click += new System.EventHandler(this.btnContinue_Click);
            // 
            // SwitchValidationUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.dgErrorView);
            this.Controls.Add(this.pnlButton);
            this.Controls.Add(this.pnlHdr);
            this.Name = "SwitchValidationUserControl";
            this.Size = new System.Drawing.Size(292, 446);
            ((System.ComponentModel.ISupportInitialize)(this.dgErrorView)).EndInit();
            this.pnlHdr.ResumeLayout(false);
            this.pnlButton.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
