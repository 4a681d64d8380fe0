/*
 * Shows each sheet in a grid with a full-view and a minimum-view tick box, then switches the
 * sheets whose view the user changed. Row 0 is a "Select All" row with no sheet behind it, and two
 * counters track how many sheet rows are in each view so that row 0 can mirror the rest.
 * ApplyChanges compares each row's full-view flag with the snapshot in check and fills
 * CommonData.sheetsToChange. It then calls CommonData.SwitchView once per entry, with the first
 * 10% of the progress bar for collecting and the remaining 90% for switching. Its finally block
 * restores the workbook, closes the form and clears shared state. When the constructor gets a null
 * list, Load rebinds the grid from CommonData.dgView and runs ApplyChanges right away.
 */
using iFile.iFileCore.Classes;
using iFile.iFileCore.UI.UserControls;
using iFile.iFileCore.Utility;
using iFile.iFileCustom.Classes;
using iFile.iFileCustom.UI.Forms;
using iFile.iFileCustom.Utility;
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace iFile.iFileCore.UI.Forms
{
    public partial class SwitchViewOption : iFile.iFileCustom.UI.Forms.BaseForm
    {
        #region Field
        /// <summary>
        /// Set true when ApplyChanges starts work; while true, the export button does nothing.
        /// </summary>
        private bool IsProcessExec = false;
        /// <summary>
        /// Number of sheet rows currently in full view, not counting the Select All row. It is
        /// compared with dataSource.Count - 1, so with 3 sheets (4 rows) all of them are full when
        /// it reaches 3.
        /// </summary>
        private int fullviewcounter = 0;
        /// <summary>
        /// Number of sheet rows currently in minimum view, kept in the same way as fullviewcounter.
        /// </summary>
        private int minviewcounter = 0;
        /// <summary>
        /// Snapshot of each row's CheckFullView taken when the grid is bound. ApplyChanges treats a
        /// row as changed only when its current flag differs from this entry. The size of 20 is
        /// replaced by the row count once rows exist.
        /// </summary>
        private bool[] check = new bool[20];
        /// <summary>
        /// True when the constructor got a null list; Load then takes its rows from
        /// CommonData.dgView and applies them at once.
        /// </summary>
        private bool IsFromCont = false;
        #endregion
        /// <summary>
        /// Set true in ApplyChanges' finally block; until then FormClosing cancels any close that
        /// follows an Apply Changes click.
        /// </summary>
        bool altF4Pressed = false;
        /// <summary>
        /// Set by the Apply Changes button and checked in FormClosing, so a close is blocked only
        /// after the user has applied changes.
        /// </summary>
        bool applyChangesClicked = false;
        /// <summary>
        /// Progress reached at the end of the collection phase (at most 10). The switching phase
        /// adds its 90% on top of this value.
        /// </summary>
        double exactPercentage = 0;
        /// <summary>
        /// Builds the grid rows from SwitchView, marking each sheet by its membership in
        /// minViewSheets or FullViewSheets. Passing null for SwitchView selects the rerun path
        /// handled in Load.
        /// </summary>
        public SwitchViewOption(List<TableXmlSheet> SwitchView, List<TableXmlSheet> minViewSheets, List<TableXmlSheet> FullViewSheets)
        {
            InitializeComponent();
            IntializeValuesCommon();
            if (SwitchView == null)
            {
                IsFromCont = true;
            }
            else
            {
                IsFromCont = false;
                // With an empty list the grid gets no data source, and check keeps its 20 default
                // entries.
                if (SwitchView != null && SwitchView.Count > 0)
                {
                    // Row 0 has a null shtx; ApplyChanges uses that null to skip it.
                    List<GridCheckForSwitchView> lstSwitchView = new List<GridCheckForSwitchView>();
                    //Select all Row
                    lstSwitchView.Add(new GridCheckForSwitchView()
                    {
                        shtx = null,
                        SheetName = "Select All",
                        CheckFullView = false,
                        CheckMinView = false
                    });
                    System.Drawing.Font setFontBold = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 9, System.Drawing.FontStyle.Bold);
                    System.Drawing.Font setFontRegular = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 9, System.Drawing.FontStyle.Regular);
                    foreach (TableXmlSheet item in SwitchView)
                    {
                        // These two checks are independent: a sheet in both lists gets two rows,
                        // and a sheet in neither gets no row. Each counter counts rows, not
                        // sheets.
                        if (minViewSheets.Contains(item))
                        {
                            lstSwitchView.Add(new GridCheckForSwitchView()
                            {
                                shtx = item,
                                SheetName = item.SheetTitle,
                                CheckFullView = false,
                                CheckMinView = true
                            });
                            minviewcounter++;
                        }
                        if (FullViewSheets.Contains(item))
                        {
                            lstSwitchView.Add(new GridCheckForSwitchView()
                            {
                                shtx = item,
                                SheetName = item.SheetTitle,
                                CheckFullView = true,
                                CheckMinView = false
                            });
                            fullviewcounter++;
                        }
                    }
                    // The Select All row starts ticked only when every sheet is in the same view,
                    // e.g. 3 sheets that are all in minViewSheets give minviewcounter 3 == 3.
                    if (minviewcounter == SwitchView.Count)
                    {
                        lstSwitchView.ElementAt(0).CheckMinView = true;
                        lstSwitchView.ElementAt(0).CheckFullView = false;
                    }
                    else if (fullviewcounter == SwitchView.Count)
                    {
                        lstSwitchView.ElementAt(0).CheckMinView = false;
                        lstSwitchView.ElementAt(0).CheckFullView = true;
                    }
                    // AutoGenerateColumns is off, so only the designer columns show, bound through
                    // their DataPropertyName values (SheetName, CheckFullView, CheckMinView).
                    dgFullView.AutoGenerateColumns = false;
                    dgFullView.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
                    dgFullView.DataSource = lstSwitchView;
                    // The loop runs over Rows.Count, which equals the list count here because
                    // AllowUserToAddRows is false and no blank new row is added.
                    this.check = new bool[lstSwitchView.Count];
                    for (int t = 0; t < dgFullView.Rows.Count; t++)
                    {
                        this.check[t] = lstSwitchView.ElementAt(t).CheckFullView;
                    }
                }
            }
            this.altF4Pressed = false;
        }

        /// <summary>
        /// Shows the progress controls and resets the bar to 1 before the two progress phases in
        /// ApplyChanges.
        /// </summary>
        public void ProgressVisibleProcess()
        {
            this.lblSwitchView.Visible = true;
            this.lblWaitMessage.Visible = true;
            this.prgSwitchView.Visible = true;
            this.lblPercentageValue.Visible = true;
            this.prgSwitchView.Value = 1;
            this.prgSwitchView.Step = 1;
            this.prgSwitchView.Style = ProgressBarStyle.Blocks;
            this.prgSwitchView.Show();
        }
        /// <summary>
        /// Export is allowed only before ApplyChanges has started.
        /// </summary>
        private void btnExportToExcel_Click(object sender, EventArgs e)
        {
            if (!IsProcessExec)
            {
                ActionExportToExcel exportToExcel = new ActionExportToExcel();
                exportToExcel.ExportToExcel(this, true, true);
            }
        }

        private void dgFullView_MouseClick(object sender, MouseEventArgs e)
        {

        }

        /// <summary>
        /// Returns the result of isFullViewCheck only when the count of BackupInformation entries
        /// read for all sheet groups equals the count of tree-node sheets; otherwise returns false.
        /// </summary>
        public bool LinkDataForSwitchView()
        {
            bool ismismatch = false;
            bool bret = false;
            SelectSheetCntrl mtn = new SelectSheetCntrl();

            //Check Mismatch in Minimum View
            ismismatch = mtn.isFullViewCheck();

            //Remaining Sheet Checking
            TableXml tableXml = TableXml.GetTableXml(iFile.iFileCustom.Classes.DataStructure.TableXMLFilePath);
            List<TableXmlSheet> tableXmlSheets = UtilSheetXml.GetTableXmlSheets(tableXml);
            Startup sts = new Startup();
            List<TableXmlSheet> lstTableSheets = tableXmlSheets;
            // Each group is passed once to ReadNavigation, however many sheets share it.
            List<string> distinctGroup = lstTableSheets.Select(sht => sht.Group).Distinct().ToList();
            List<BackupInformation> utilexcelworkbooks = sts.ReadNavigation(distinctGroup);
            List<string> lstSheets = mtn.TreeNodeSheets();
            // Only the two counts are compared, not their contents.
            if (utilexcelworkbooks.Count == lstSheets.Count)
            {
                bret = true;
            }
            if (bret == true)
            {
                return ismismatch;
            }
            else
                return false;
        }

        /// <summary>
        /// Keeps each row's two tick boxes mutually exclusive and keeps the Select All row and the
        /// counters in step. Column 1 is full view and column 2 is minimum view, following the
        /// designer column order SheetName, SwitchFullView, SwitchMinimumView.
        /// </summary>
        private void dgFullView_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            var dataSource = dgFullView.DataSource as List<GridCheckForSwitchView>;
            if (dataSource == null || e.ColumnIndex == -1 || e.RowIndex == -1)
                return;

            #region Grid Check
            //Header Level Selection - Header Row
            if (e.RowIndex == 0)
            {
                //Header Level Selection - Header Row - Full View Select
                if (e.ColumnIndex == 1)
                {
                    // A header click flips all rows to minimum view only when every sheet is
                    // already full and the header shows it. Otherwise every row, row 0 included,
                    // becomes full.
                    if (fullviewcounter == dataSource.Count - 1 && dataSource.ElementAt(0).CheckFullView == true)
                    {
                        foreach (GridCheckForSwitchView dbrow in dataSource)
                        {
                            dbrow.CheckMinView = true;
                            dbrow.CheckFullView = false;
                        }
                        fullviewcounter = 0;
                        minviewcounter = dataSource.Count - 1;
                        // The grid is bound to a plain List, which raises no change events, so it
                        // must be refreshed to show the new tick states.
                        dgFullView.Refresh();
                    }
                    else
                    {
                        foreach (GridCheckForSwitchView dbrow in dataSource)
                        {
                            dbrow.CheckFullView = true;
                            dbrow.CheckMinView = false;
                        }
                        minviewcounter = 0;
                        fullviewcounter = dataSource.Count - 1;
                        dgFullView.Refresh();
                    }
                }
                //Header Level Selection - Header Row - Minimum View Select
                if (e.ColumnIndex == 2)
                {
                    // Mirror of the full-view header logic for the minimum-view column. The shared
                    // Refresh at the end of the method redraws the grid.
                    if (minviewcounter == dataSource.Count - 1 && dataSource.ElementAt(0).CheckMinView == true)
                    {
                        foreach (GridCheckForSwitchView dbrow in dataSource)
                        {
                            dbrow.CheckFullView = true;
                            dbrow.CheckMinView = false;
                        }
                        minviewcounter = 0;
                        fullviewcounter = dataSource.Count - 1;
                    }
                    else
                    {
                        foreach (GridCheckForSwitchView dbrow in dataSource)
                        {
                            dbrow.CheckMinView = true;
                            dbrow.CheckFullView = false;
                        }
                        fullviewcounter = 0;
                        minviewcounter = dataSource.Count - 1;
                    }
                }
            }
            else
            {
                //Row Level Selection - Full View Select
                if (e.ColumnIndex == 1)
                {
                    // Any click on a sheet row first clears the header tick in either column; the
                    // check after the row update ticks it again if all rows still agree.
                    if (dataSource.ElementAt(0).CheckMinView == true)
                    {
                        dataSource.ElementAt(0).CheckMinView = false;
                    }
                    else if (dataSource.ElementAt(0).CheckFullView == true)
                    {
                        dataSource.ElementAt(0).CheckFullView = false;
                    }
                    // A click in either column flips the row to the other view, so exactly one box
                    // stays ticked per row. Both counters stop at zero. Example: 4 sheets all
                    // full, clicking row 2 here leaves full 3, minimum 1.
                    if (dataSource.ElementAt(e.RowIndex).CheckFullView == true)
                    {
                        dataSource.ElementAt(e.RowIndex).CheckFullView = false;
                        dataSource.ElementAt(e.RowIndex).CheckMinView = true;
                        if (fullviewcounter != 0) fullviewcounter--;
                        minviewcounter++;
                    }
                    else
                    {
                        dataSource.ElementAt(e.RowIndex).CheckFullView = true;
                        dataSource.ElementAt(e.RowIndex).CheckMinView = false;
                        fullviewcounter++;
                        if (minviewcounter != 0) minviewcounter--;
                    }
                }

                //Row Level Selection - Minimum View Select
                if (e.ColumnIndex == 2)
                {
                    if (dataSource.ElementAt(0).CheckFullView == true)
                    {
                        dataSource.ElementAt(0).CheckFullView = false;
                    }
                    else if (dataSource.ElementAt(0).CheckMinView == true)
                    {
                        dataSource.ElementAt(0).CheckMinView = false;
                    }
                    if (dataSource.ElementAt(e.RowIndex).CheckMinView == true)
                    {
                        dataSource.ElementAt(e.RowIndex).CheckMinView = false;
                        dataSource.ElementAt(e.RowIndex).CheckFullView = true;
                        fullviewcounter++;
                        if (minviewcounter != 0) minviewcounter--;
                    }
                    else
                    {
                        dataSource.ElementAt(e.RowIndex).CheckMinView = true;
                        dataSource.ElementAt(e.RowIndex).CheckFullView = false;
                        if (fullviewcounter != 0) fullviewcounter--;
                        minviewcounter++;
                    }
                }
                // Ticks the header again once every sheet shares one view, e.g. with 3 sheets, a
                // third minimum-view click gives minviewcounter 3 == Count - 1.
                if (minviewcounter == dataSource.Count - 1 && dataSource.ElementAt(0).CheckMinView != true)
                {
                    dataSource.ElementAt(0).CheckMinView = true;
                    dataSource.ElementAt(0).CheckFullView = false;
                }
                else if (fullviewcounter == dataSource.Count - 1 && dataSource.ElementAt(0).CheckFullView != true)
                {
                    dataSource.ElementAt(0).CheckMinView = false;
                    dataSource.ElementAt(0).CheckFullView = true;
                }
            }
            dgFullView.Refresh();
            #endregion
        }

        /// <summary>
        /// Setting this first makes FormClosing block closes until ApplyChanges finishes.
        /// </summary>
        private void btnApplyChanges_Click(object sender, EventArgs e)
        {
            applyChangesClicked = true;
            this.ApplyChanges(null);
        }
        /// <summary>
        /// Collects the changed rows, confirms the minimum-view switch once, validates the
        /// collected sheets, then switches each sheet with progress. Its finally block restores
        /// workbook state and closes the form.
        /// </summary>
        public void ApplyChanges(DataGridView dgView)
        {
            // Stops edits to the tick boxes while processing; the finally block hooks the handler
            // up again and clears ReadOnly.
            dgFullView.CellContentClick -= dgFullView_CellContentClick;
            dgFullView.ReadOnly = true;
            this.btnApplyChanges.Enabled = false;

            bool exeError = false;
            string activesheet = string.Empty;
            List<GridCheckForSwitchView> dataSource = dgFullView.DataSource as List<GridCheckForSwitchView>;
            #region Select All Switch View
            bool isView = false;
            // Current full-view flags, compared index by index with check to find rows the user
            // changed.
            bool[] resetCheck = new bool[dataSource.Count];
            bool isCommentsRemovalAuthorized = false;

            for (int t = 0; t < dgFullView.Rows.Count; t++)
            {
                resetCheck[t] = dataSource.ElementAt(t).CheckFullView;
            }
            #endregion

            // to check the skip errors
            bool isSkipError = false;
            try
            {
                #region Apply Changes
                ProgressVisibleProcess();
                try
                {
                    // A failed Activate is ignored so the rest of the run can go ahead.
                    CommonData._WORKBOOK.Activate();
                }
                catch { }
                // Unprotected here and protected again in the finally block, whatever the outcome.
                CommonData._WORKBOOK.Unprotect(CommonData.SecureStringToString(CommonData._PROJECTCONFIG.SecurityCode));
                // Remembered so the finally block can select this sheet again.
                activesheet = (CommonData._WORKBOOK.ActiveSheet as Worksheet).Name;
                // Hides the title-bar buttons while the switch runs.
                ControlBox = false;
                this.IsProcessExec = true;
                DataGridView dgTemp = new DataGridView();
                int rowIndex = 0;
                int containerIndex = 0;
                int prgRange = 1;
                foreach (GridCheckForSwitchView dbr in dataSource)
                {
                    if (check[rowIndex] != resetCheck[rowIndex])
                    {
                        // rowIndex still advances on this path, so check and resetCheck stay
                        // aligned with the list.
                        if (dbr.shtx == null) { rowIndex++; continue; }
                        if (dbr.CheckFullView)
                        {
                            isView = false;
                        }
                        else if (dbr.CheckMinView)
                        {
                            // isView becomes the "ismin" value passed to SwitchView for this
                            // sheet.
                            isView = true;

                            //to confirmation only one time
                            if (containerIndex == 0)
                            {
                                // Answering No ends the collection loop. Sheets already collected
                                // stay in sheetsToChange, and isCommentsRemovalAuthorized later
                                // skips ReplaceNotes.
                                if (MsgBox.Show(MessageResource.BP02_01_EM34, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.No)
                                {
                                    isCommentsRemovalAuthorized = true;
                                    break;
                                }
                                containerIndex++;
                            }
                        }
                        // Dictionary.Add throws on a repeated sheet name (two rows for one sheet);
                        // the exception is caught below.
                        if (dbr.CheckFullView || dbr.CheckMinView)
                            CommonData.sheetsToChange.Add(dbr.shtx.SheetName, isView);
                    }
                    rowIndex++;
                    // The first phase fills up to 10%: with 5 rows the bar shows 2, 4, 6, 8, 10.
                    // The ProgressBar default maximum is 100.
                    double prg = (prgRange * 10.0) / dataSource.Count;
                    exactPercentage = prg;
                    this.prgSwitchView.Value = Convert.ToInt32(exactPercentage);
                    this.lblPercentageValue.Text = Convert.ToString(prgSwitchView.Value + "%");
                    this.prgSwitchView.Update();
                    prgRange++;
                }
                #endregion

                // The flag is true only while optimized settings load; the finally block sets it
                // again for RestoreSettings.
                CommonData.ApplyLoadRestoreSettings = true;
                CommonData.LoadOptimizedSettings();
                CommonData.ApplyLoadRestoreSettings = false;

                //This method check the multiple template checkout by template name.
                CommonData.SwitchViewMultipleCheck(CommonData.sheetsToChange);

                //Validation to check for removing comments while switching to the minimum view
                if (SwitchValidationUserControl.ConsolidatedSwitchErros != null && SwitchValidationUserControl.ConsolidatedSwitchErros.Count > 0)
                {
                    //Display error
                    CommonData.DisplaySwitchInstanceError("ErrMinViewWindowSwitch", SwitchValidationUserControl.ConsolidatedSwitchErros, CommonData.sheetsToChange);
                    // On validation errors nothing is switched, and the grid is kept in
                    // CommonData.dgView; Load reads it when the form is later built with a null
                    // list.
                    SwitchValidationUserControl.ConsolidatedSwitchErros = null;
                    exeError = true;
                    CommonData.dgView = dgFullView;
                }
                else
                {
                    if (!exeError)
                    {
                        prgRange = 1;
                        foreach (string keyVal in CommonData.sheetsToChange.Keys)
                        {

                            // Each sheet is handed to SwitchView as a Hashtable with the keys
                            // "shtnam" and "ismin".
                            Hashtable ht = new Hashtable();
                            ht.Add("shtnam", keyVal);
                            ht.Add("ismin", CommonData.sheetsToChange[keyVal]);
                            CommonData.SwitchView(ht);
                            System.GC.Collect();
                            // The second phase adds up to 90 on top of exactPercentage: from 10
                            // with 3 sheets the bar shows 40, 70, 100.
                            double prg = (prgRange * 90.0) / CommonData.sheetsToChange.Count;
                            prg = exactPercentage + prg;
                            this.prgSwitchView.Value = Convert.ToInt32(prg);
                            this.lblPercentageValue.Text = Convert.ToString(prgSwitchView.Value + "%");
                            this.prgSwitchView.Update();
                            prgRange++;
                        }
                        // The completion message after closing is shown only if at least one sheet
                        // was switched.
                        if (CommonData.sheetsToChange.Count > 0)
                            isSkipError = true;
                    }
                }

            }
            catch (Exception ex)
            {
                // Any failure is reported here; the finally block still restores the workbook and
                // closes the form.
                MsgBox.Show(MessageResource.GEN_02, ex);
            }
            finally
            {
                // Cleared on every path so the next run starts empty.
                CommonData.sheetsToChange = new Dictionary<string, bool>();
                if (!string.IsNullOrEmpty(activesheet))
                {
                    (CommonData._WORKBOOK.Sheets[activesheet] as Worksheet).Select();
                }
                CommonData.ApplyLoadRestoreSettings = true;
                CommonData.RestoreSettings();
                dgFullView.CellContentClick += dgFullView_CellContentClick;
                dgFullView.ReadOnly = false;
                CommonData._WORKBOOK.Protect(CommonData.SecureStringToString(CommonData._PROJECTCONFIG.SecurityCode), true, false);
                // On a validation error dgView keeps the grid for the rerun.
                if (!exeError)
                    CommonData.dgView = null;

                // Lets the Close call below pass FormClosing.
                this.altF4Pressed = true;

                // Captured after settings are restored, so cell A1 of this sheet is selected once
                // the form has closed.
                var ws = (CommonData._WORKBOOK.ActiveSheet as Worksheet);
                if (!isCommentsRemovalAuthorized)
                {
                    CommonData.ReplaceNotes();
                }

                prgSwitchView.Visible = false;
                lblSwitchView.Visible = false;
                lblWaitMessage.Visible = false;
                lblPercentageValue.Visible = false;
                // The form closes before the final message, and the button is enabled again after
                // the message.
                this.Close();
                try
                {
                    ws.Select();
                    ws.get_Range("A1").Select();
                }
                catch { }
                if (isSkipError)
                {
                    MsgBox.Show(MessageResource.BP02_01_EM03, MessageBoxIcon.Asterisk);
                    this.btnApplyChanges.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Runs only on the rerun path. check becomes all false, so ApplyChanges treats every row
        /// whose full-view flag is set as changed.
        /// </summary>
        private void SwitchViewOption_Load(object sender, EventArgs e)
        {
            if (IsFromCont)
            {
                dgFullView.AutoGenerateColumns = false;
                dgFullView.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
                dgFullView.DataSource = CommonData.dgView.DataSource;
                this.check = new bool[(dgFullView.DataSource as List<GridCheckForSwitchView>).Count];
                ApplyChanges(dgFullView);
            }
        }

        /// <summary>
        /// Cancels closing after Apply Changes was clicked unless ApplyChanges has already reached
        /// its finally block.
        /// </summary>
        private void SwitchViewOption_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!this.altF4Pressed && applyChangesClicked)
                e.Cancel = true;
        }

    }
}
