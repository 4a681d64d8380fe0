/*
 * Handles the right-click popup actions on a layout sheet of the Excel workbook held in
 * CommonData._WORKBOOK. The actions are: moving a primary element row down, adding, editing or
 * deleting custom date columns, setting, clearing, adding or deleting restated columns, and
 * setting, adding or deleting consolidated and standalone domains. Every button handler follows
 * the same path. It passes the CheckDoubleClick guard, resolves the column, start row, placeholder
 * and layout for the active cell through GetPlaceholderLayoutForActiveCell, and rejects the cell
 * when that fails or the row is 0. It then checks report-wide settings in CommonData and wraps any
 * sheet change between UnlockAllSheets and LockAllSheets. The two recursive helpers at the end
 * walk the PrimaryElement tree for the move-down action only.
 */
using iFile.Classes;
using iFile.Project;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;
using UIComponents;
using Placeholder = iFile.iFileCore.Classes.Placeholder;
using AddCustomdate = iFile.iFileCore.UI.Forms.AddCustomdate;

namespace iFile.Package
{
    /// <summary>
    /// Class is used for Right Click popup to perform functions.
    /// Step 1 : Get the Workbook object and active sheet object
    /// Step 2 : Get the Placeholder and LayoutDetails object and placeholders string and place holder startrow for active cell.
    /// Step 3 : Perform the required functionality
    /// </summary>
    public partial class RightClickPopup : UserControl
    {
        #region Button Click Functionality

        #region btnMovedown_Click
        /// <summary>
        /// This function is callled on click of button on Move Down context menu. And used to 
        /// move the elements in the down direaction one by one.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnMovedown_Click(object sender, EventArgs e)
        {
            // Each click handler in this class begins with this guard and does nothing further
            // when CheckDoubleClick returns false.
            if (!CheckDoubleClick()) return;
            Excel.Worksheet activeSheet = CommonData._WORKBOOK.ActiveSheet as Excel.Worksheet;
            // The startup sheet has no layout rows to reorder, so the action is refused there
            // before any placeholder lookup is attempted.
            if (activeSheet.Name == CommonData._PROJECTCONFIG.StartupSheet)
            {
                MessageBox.Show(LngLbl.Get("This option is not available for ") + " Startup Sheet");
            }
            else
            {
                Placeholder plc = null;
                LayoutDetails ld = null;
                string colId = "";
                int sRowId = 0;
                // Fills colId (column letters), sRowId (row number), plc and ld by reference from
                // the active cell. All later range addresses are built by joining colId and a row
                // number, e.g. "C" + 12 gives "C12".
                if (!GetPlaceholderLayoutForActiveCell(ref colId, ref sRowId, ref plc, ref ld))
                {
                    MessageBox.Show(LngLbl.Get("Invalid Cell or Sheet"));
                    return;
                }
                //check if the sRowId is 0
                if (sRowId == 0)
                {
                    MessageBox.Show(LngLbl.Get("Please select a Cell that is part of layout"));
                    return;
                }
                // Only rows of the primary placeholder carry the indented element hierarchy that
                // the move below rearranges.
                if (plc.PlaceholderId != "#PRIM#")
                {
                    MessageBox.Show(LngLbl.Get("Please select a Cell in Primary placeholder only"));
                    return;
                }

                // get primary element of selected row in excel
                if (activeSheet.get_Range(colId + sRowId).Value2 == null) return;
                // The cell's text is later matched against element labels, so the selected element
                // is found by label and not by row. An empty cell has already ended the handler
                // above, before any sheet was unlocked.
                string value = activeSheet.get_Range(colId + sRowId).Value2.ToString();
                // The element tree is built from the layout. Only the vertical (left-side) list is
                // used for the move below; for a horizontal placeholder the handler reaches the
                // unlock and relock with no rows moved.
                LayoutTaxonomy ltax = new LayoutTaxonomy(ld);
                List<PrimaryElement> vprels = new List<PrimaryElement>();
                List<PrimaryElement> hprels = new List<PrimaryElement>();
                bool isVertical = false;
                if (plc.PlaceholderId == "#PRIM#")
                {
                    // A null result is replaced by an empty list so the recursive helpers can
                    // iterate it without a null check.
                    if (ld.IsPlaceholderVertical(plc))
                    {
                        isVertical = true;
                        vprels = ltax.GetLeftPrimaryElements(ref activeSheet, plc);
                        if (vprels == null) vprels = new List<PrimaryElement>();
                    }
                    else if (ld.IsPlaceholderHorizontal(plc))
                    {
                        isVertical = false;
                        hprels = ltax.GetTopPrimaryElements(ref activeSheet, plc);
                        if (hprels == null) hprels = new List<PrimaryElement>();
                    }
                }
                // Protection is lifted before the cut and insert, because Excel rejects both on
                // protected sheets. The matching relock at the end runs on every path that gets
                // this far without an exception.
                Startup s = new Startup();
                Startup.UnProtect();
                s.UnlockAllSheets(activeSheet.Name);
                // prel is the element shown in the selected row, and nxtprel the element in the
                // row directly below it.
                PrimaryElement prel = GetPlaceholderValue.GetPrimaryElementForCell(colId, sRowId,
                                        ref activeSheet, ref ld, plc);

                // nxtprel is read only to compare indent levels and decide whether the selected
                // element has anything after it at its own level or deeper.
                PrimaryElement nxtprel = GetPlaceholderValue.GetPrimaryElementForCell(colId, sRowId + 1,
                                        ref activeSheet, ref ld, plc);

                if (isVertical)
                {
                    // A larger IndentLevel means a deeper element, as GetExpansionOfElement's <=
                    // test shows. The move continues when the next row is a sibling or a child of
                    // the selection. It stops when the next row is shallower, which means the
                    // selection is the last entry under its parent.
                    if (nxtprel.IndentLevel >= prel.IndentLevel)
                    {
                        /* Condition written to ensure that the next row element
                         * is not a subelement */
                        List<PrimaryElement> samelvlele = new List<PrimaryElement>();
                        PrimaryElement nxtsamelvlele = new PrimaryElement();
                        PrimaryElement prvsamelvlele = new PrimaryElement();
                        PrimaryElement prvsamelvleleexpend = new PrimaryElement();

                        /* Store element with same indentation level in list */
                        GetSameLevelElementList(vprels, prel, ref samelvlele);
                        /* Expandabe row of previous row element */
                        GetExpansionOfElement(vprels, prel, ref prvsamelvlele);

                        // temp refers to the same list as samelvlele, not a copy, so both names
                        // see the same elements in tree order.
                        List<PrimaryElement> temp = samelvlele;

                        /* Re-arrange rows */
                        PrimaryElement prevele = temp.Find(delegate(PrimaryElement p)
                                                { return p.LabelValue == value; });
                        /* Get next element with same indent level of prel 
                         * in samelevellist */
                        foreach (var item in samelvlele)
                        {
                            // Elements carrying the selected label are skipped, so with duplicate
                            // labels every copy is passed over. The first later-row element of the
                            // same level becomes nxtsamelvlele, and it may sit under a different
                            // parent.
                            if (item.LabelValue != prevele.LabelValue)
                            {
                                // samelvlele is in depth-first order, which matches row order, so
                                // the first element with a higher row is the nearest following
                                // element of that level.
                                if (prevele.Row < item.Row)
                                {
                                    nxtsamelvlele = item;
                                    break;
                                }
                            }
                        }

                        /* Expandabe rows of next row element */
                        GetExpansionOfElement(vprels, prvsamelvlele,
                                              ref prvsamelvleleexpend);
                        // If no later same-level element exists under the same parent, the selection
                        // is already the last of its level and nothing moves.
                        if (nxtsamelvlele.LabelValue != null && prvsamelvlele.LabelValue != null
                            && prvsamelvlele.IndentLevel == prel.IndentLevel)
                        {
                            // Worked example: the selection is at row 10 (indent 1) with children
                            // in rows 11–12, a sibling at row 13 with a child at row 14, and the
                            // next shallower-or-equal row is 15. Then strtRow=13, endRow=14 and
                            // the insert row is 10, so rows 13–14 are cut and inserted at row 10.
                            // The selection and its children end up at rows 12–14.
                            bool na = false;
                            int strtRow = 0, endRow = 0;
                            int strtRowInsert = 0, endRowInsert = 0;
                            // The block to move up starts at prvsamelvlele, the first element
                            // after the selection that is not deeper than it, so the selection's
                            // own children stay attached to it.
                            strtRow = prvsamelvlele.Row;
                            // The block ends one row before the next element that is not deeper
                            // than prvsamelvlele. When no such element exists, it runs to the row
                            // before the layout's EndRow.
                            if (prvsamelvleleexpend.LabelValue != null)
                                endRow = prvsamelvleleexpend.Row - 1;
                            else
                                endRow = ld.EndRow - 1; // If at end

                            // The insert target is the single selected row. Excel shifts it and
                            // everything below it down by the height of the inserted block.
                            strtRowInsert = prevele.Row;
                            endRowInsert = prevele.Row;

                            // Both ranges span only the layout's own columns, from
                            // GetActualStartCol to GetActualEndCol, so cells outside the layout in
                            // the same rows are not shifted.
                            Excel.Range r1 = activeSheet.get_Range(ld.GetActualStartCol() + strtRow,
                                                    ld.GetActualEndCol() + endRow);

                            Excel.Range r2 = activeSheet.get_Range(ld.GetActualStartCol() + strtRowInsert,
                                                    ld.GetActualEndCol() + endRowInsert);

                            // Cut places r1 on the clipboard as a cut selection. Inserting at r2
                            // moves those cells there and closes the gap they leave, which swaps
                            // the following sibling block above the selected block.
                            r2.Insert(Excel.XlDirection.xlDown, // Move cell down
                                         r1.Cut(Type.Missing));

                        }
                    }
                }
                // Relocking runs in the reverse order of unlocking: sheets are locked first, then
                // Startup protection is restored.
                s.LockAllSheets(activeSheet.Name);
                Startup.Protect();


            }
        }
        #endregion

        #region btnDateAdd_Click
        /// <summary>
        /// Opens the custom date dialog for the selected column, with its two mode flags both
        /// false. The edit handler passes true for the first flag, and the restated add handler
        /// passes true for the second.
        /// </summary>
        private void btnDateAdd_Click(object sender, EventArgs e)
        {
            if (!CheckDoubleClick()) return;
            Excel.Worksheet activeSheet = CommonData._WORKBOOK.ActiveSheet as Excel.Worksheet;
            Placeholder plc = null;
            LayoutDetails ld = null;
            string colId = "";
            int sRowId = 0;
            if (!GetPlaceholderLayoutForActiveCell(ref colId, ref sRowId, ref plc, ref ld))
            {
                MessageBox.Show(LngLbl.Get("Invalid Cell or Sheet"));
                return;
            }
            //check if the sRowId is 0
            if (sRowId == 0)
            {
                MessageBox.Show(LngLbl.Get("Please select a Cell that is part of layout"));
                return;
            }
            // The dialog opens only when IsCurrentDatePlaceholderPresent succeeds for this column
            // and row. Otherwise the user is told to add or fully remove the current date
            // placeholder first.
            if(CustomDate.IsCurrentDatePlaceholderPresent(ref activeSheet, colId, sRowId))
            {
                AddCustomdate ac = new AddCustomdate(ref activeSheet, colId, sRowId, false, false);
                ac.ShowDialog();
            }
            else
            {
                MessageBox.Show(LngLbl.Get("Please add current date placeholder or remove it completely."));
            }

        }
        #endregion

        #region btnDateDelete_Click
        /// <summary>
        /// Deletes the custom date column at the selected cell after confirmation, using the start
        /// and end dates read from that placeholder.
        /// </summary>
        private void btnDateDelete_Click(object sender, EventArgs e)
        {
            if (!CheckDoubleClick()) return;
            Excel.Worksheet activeSheet = CommonData._WORKBOOK.ActiveSheet as Excel.Worksheet;
            Placeholder plc = null;
            LayoutDetails ld = null;
            string colId = "";
            int sRowId = 0;
            if (!GetPlaceholderLayoutForActiveCell(ref colId, ref sRowId, ref plc, ref ld))
            {
                MessageBox.Show(LngLbl.Get("Invalid Cell or Sheet"));
                return;
            }
            //check if the sRowId is 0
            if (sRowId == 0)
            {
                MessageBox.Show(LngLbl.Get("Please select a Cell that is part of layout"));
                return;
            }
            string startDate, endDate;
            startDate = ""; endDate = "";
            Excel.Range xlCell =  activeSheet.get_Range(colId + sRowId);
            // IsCustomDatePlaceholder writes the placeholder's start and end dates back through
            // the ref parameters. They start as empty strings, and the check below treats a null
            // from that call as a failed read.
            if (CustomDate.IsCustomDatePlaceholder(ref activeSheet, colId, sRowId, ref startDate, ref endDate))
            {
                // The dates are shown in the confirmation and passed to DeleteDatePlaceholder, so
                // both must be present before the user is asked.
                if (startDate != null && endDate != null)
                {
                    if (MessageBox.Show(LngLbl.Get("Do you want to the delete date-column for dates "
                        + startDate + " to " + endDate), LngLbl.Get("Confirm Delete"),
                        MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        // Sheets are unlocked only after the user answers Yes, so a No leaves
                        // protection untouched.
                        Startup s = new Startup();
                        s.UnlockAllSheets(activeSheet.Name);
                        CustomDate.DeleteDatePlaceholder(ref activeSheet, colId, sRowId, startDate, endDate);
                        s.LockAllSheets(activeSheet.Name);
                    }
                }
                else
                {
                    MessageBox.Show(LngLbl.Get("Error in deleting date plceholder"));
                }
            }
            else
            {
                MessageBox.Show(LngLbl.Get("Delete Custom Date is not available for this placeholder"));
            }
        }
        #endregion

        #region btnDateEdit_Click
        /// <summary>
        /// Edits an existing custom date column. The dialog receives the current range through
        /// CustomDate's static fields and not through its constructor.
        /// </summary>
        private void btnDateEdit_Click(object sender, EventArgs e)
        {
            if (!CheckDoubleClick()) return;
            Excel.Worksheet activeSheet = CommonData._WORKBOOK.ActiveSheet as Excel.Worksheet;
            Placeholder plc = null;
            LayoutDetails ld = null;
            string colId = "";
            int sRowId = 0;
            if (!GetPlaceholderLayoutForActiveCell(ref colId, ref sRowId, ref plc, ref ld))
            {
                MessageBox.Show(LngLbl.Get("Invalid Cell or Sheet"));
                return;
            }
            //check if the sRowId is 0
            if (sRowId == 0)
            {
                MessageBox.Show(LngLbl.Get("Please select a Cell that is part of layout"));
                return;
            }
            string startDate, endDate;
            startDate = ""; endDate = "";
            Excel.Range xlCell = activeSheet.get_Range(colId + sRowId);
            // When either date comes back null the handler ends silently, unlike the delete
            // handler, which shows an error.
            if (CustomDate.IsCustomDatePlaceholder(ref activeSheet, colId, sRowId, ref startDate, ref endDate))
            {
                if (startDate != null && endDate != null)
                {
                    // These static fields must be assigned before the dialog is created, because
                    // the constructor call below carries no dates.
                    CustomDate.startDt = startDate;
                    CustomDate.endDt = endDate;
                    // The first flag is true here, which selects edit mode in place of the add
                    // mode used by btnDateAdd_Click.
                    AddCustomdate ac = new AddCustomdate(ref activeSheet, colId, sRowId, true, false);
                    ac.ShowDialog();
                }
            }
            else
            {
                MessageBox.Show(LngLbl.Get("Edit Custom Date is not available for this placeholder"));
            }
        }
        #endregion

        #region btnSet_Click
        /// <summary>
        /// Adds a restated domain to the layout for the selected column when the report type is
        /// restated and the column is not the current period.
        /// </summary>
        private void btnSet_Click(object sender, EventArgs e)
        {
            if (!CheckDoubleClick()) return;
            Excel.Worksheet activeSheet = CommonData._WORKBOOK.ActiveSheet as Excel.Worksheet;
            Placeholder plc = null;
            LayoutDetails ld = null;
            string colId = "";
            int sRowId = 0;
            if (!GetPlaceholderLayoutForActiveCell(ref colId, ref sRowId, ref plc, ref ld))
            {
                MessageBox.Show(LngLbl.Get("Invalid Cell or Sheet"));
                return;
            }
            //check if the sRowId is 0
            if (sRowId == 0)
            {
                MessageBox.Show(LngLbl.Get("Please select a Cell that is part of layout"));
                return;
            }
            // Restated actions need CommonData._IsRestated. All four restated handlers here (set,
            // clear, add, delete) apply this same check.
            if (!CommonData._IsRestated)
            {
                MessageBox.Show(LngLbl.Get("Report type is not set to restated so this option is not available."));
                return;
            }
           
            string startDate, endDate;
            startDate = ""; endDate = "";
            // Both global current dates are formatted as day/month/four-digit year strings, and
            // IsDatePlaceholder compares the selected column against them.
            string dtfmt = "dd/MM/yyyy";
            string dt1 = GetPlaceholderValue.GlobalCurrentStartDate().ToString(dtfmt);
            string dt2 = GetPlaceholderValue.GlobalCurrentEndDate().ToString(dtfmt);
            /* Cannot add restated column for current date placeholder */
            if (CustomDate.IsDatePlaceholder(ref activeSheet, colId, sRowId, dt1, dt2))
            {
                // A column holding the global current start and end dates cannot be turned into a
                // restated column.
                MessageBox.Show(LngLbl.Get("Can't set restated option to current date."));
                return;
            }

            // Sheets are unlocked before the presence check and relocked at the end whether or not
            // a domain was added.
            Startup s = new Startup();
            s.UnlockAllSheets(activeSheet.Name);
            // A restated domain is added only when none is present yet for this column, so
            // repeated clicks do not add it twice.
            if (!GenerateTemplate.IsRestatedPlaceholderPresent(ld, colId, ref activeSheet))
            {
                // The #STDT# top placeholder holds the start date in its StartRow and the end date
                // in the row below, both in the selected column. Only the first such placeholder
                // is read.
                foreach (Placeholder p in ld.TopPlaceholders())
                {
                    if (p.PlaceholderId == "#STDT#")
                    {
                        // For example, with colId "E" and a #STDT# StartRow of 3, the start date
                        // is read from E3 and the end date from E4.
                        Excel.Range x1 = activeSheet.get_Range(colId + p.StartRow);
                        Excel.Range x2 = activeSheet.get_Range(colId + (p.StartRow + 1));
                        startDate = x1.Value2.ToNullString();
                        endDate = x2.Value2.ToNullString();
                        break;
                    }
                }
                // Both dates must be non-null and non-empty; otherwise nothing is added and the
                // sheets are simply relocked.
                if (startDate != null && endDate != null)
                {
                    if (startDate != "" && endDate != "")
                    {
                        GenerateTemplate.AddRestatedDomain(ld, ref activeSheet, startDate, endDate);
                    }
                }
            }
            s.LockAllSheets(activeSheet.Name);

        }
        #endregion

        #region btnClear_Click
        /// <summary>
        /// Clears the restated columns for the selected column after confirmation. It passes false
        /// as RemoveRestatedDomain's last argument, where btnDelete_Click passes true.
        /// </summary>
        private void btnClear_Click(object sender, EventArgs e)
        {
            if (!CheckDoubleClick()) return;
            Excel.Worksheet activeSheet = CommonData._WORKBOOK.ActiveSheet as Excel.Worksheet;
            Placeholder plc = null;
            LayoutDetails ld = null;
            string colId = "";
            int sRowId = 0;
            if (!GetPlaceholderLayoutForActiveCell(ref colId, ref sRowId, ref plc, ref ld))
            {
                MessageBox.Show(LngLbl.Get("Invalid Cell or Sheet"));
                return;
            }
            //check if the sRowId is 0
            if (sRowId == 0)
            {
                MessageBox.Show(LngLbl.Get("Please select a Cell that is part of layout"));
                return;
            }
            if (!CommonData._IsRestated)
            {
                MessageBox.Show(LngLbl.Get("Report type is not set to restated so this option is not available."));
                return;
            }
            string startDate, endDate;
            startDate = ""; endDate = "";
            // The confirmation comes before unlocking, so answering No leaves the sheets locked.
            if (MessageBox.Show("Do you really want to clear restated columns?", "Confrim", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                Startup s = new Startup();
                s.UnlockAllSheets(activeSheet.Name);
                
                // Restated columns are removed only when IsRestatedPlaceholderPresent finds them
                // for this column.
                if (GenerateTemplate.IsRestatedPlaceholderPresent(ld, colId, ref activeSheet))
                {
                    // This loop has no break, so if several #STDT# top placeholders exist, the
                    // dates come from the last one.
                    foreach (Placeholder p in ld.TopPlaceholders())
                    {
                        if (p.PlaceholderId == "#STDT#")
                        {
                            Excel.Range x1 = activeSheet.get_Range(colId + p.StartRow);
                            Excel.Range x2 = activeSheet.get_Range(colId + (p.StartRow + 1));
                            startDate = x1.Value2.ToNullString();
                            endDate = x2.Value2.ToNullString();
                        }
                    }
                    // Empty or null dates skip the removal, and the sheets are still relocked.
                    if (startDate != null && endDate != null)
                    {
                        if (startDate != "" && endDate != "")
                            GenerateTemplate.RemoveRestatedDomain(ld, ref activeSheet, startDate, endDate, false);
                    }
                }
                s.LockAllSheets(activeSheet.Name);
            }
        }
        #endregion
        
        #region btnAdd_Click
        /// <summary>
        /// Opens the custom date dialog in restated mode for the selected column, once the report
        /// type is confirmed as restated.
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            if (!CheckDoubleClick()) return;
            Excel.Worksheet activeSheet = CommonData._WORKBOOK.ActiveSheet as Excel.Worksheet;
            Placeholder plc = null;
            LayoutDetails ld = null;
            string colId = "";
            int sRowId = 0;
            if (!GetPlaceholderLayoutForActiveCell(ref colId, ref sRowId, ref plc, ref ld))
            {
                MessageBox.Show(LngLbl.Get("Invalid Cell or Sheet"));
                return;
            }
            //check if the sRowId is 0
            if (sRowId == 0)
            {
                MessageBox.Show(LngLbl.Get("Please select a Cell that is part of layout"));
                return;
            }
            if (!CommonData._IsRestated)
            {
                MessageBox.Show(LngLbl.Get("Report type is not set to restated so this option is not available."));
                return;

            }
            // The second flag is true here, which is the restated-add setting, unlike the
            // (false,false) used by btnDateAdd_Click.
            AddCustomdate ac = new AddCustomdate(ref activeSheet, colId, sRowId, false, true);
            ac.ShowDialog();
        }
        #endregion

        #region btnDelete_Click
        /// <summary>
        /// Deletes the restated columns for the selected column after a localized confirmation. It
        /// passes true as RemoveRestatedDomain's last argument.
        /// </summary>
        private void btnDelete_Click(object sender, EventArgs e)
        {
            if (!CheckDoubleClick()) return;
            Excel.Worksheet activeSheet = CommonData._WORKBOOK.ActiveSheet as Excel.Worksheet;
            Placeholder plc = null;
            LayoutDetails ld = null;
            string colId = "";
            int sRowId = 0;
            if (!GetPlaceholderLayoutForActiveCell(ref colId, ref sRowId, ref plc, ref ld))
            {
                MessageBox.Show(LngLbl.Get("Invalid Cell or Sheet"));
                return;
            }
            //check if the sRowId is 0
            if (sRowId == 0)
            {
                MessageBox.Show(LngLbl.Get("Please select a Cell that is part of layout"));
                return;
            }
            if (!CommonData._IsRestated)
            {
                MessageBox.Show(LngLbl.Get("Report type is not set to restated so this option is not available."));
                return;

            }
            string startDate, endDate;
            startDate = ""; endDate = "";
            if (MessageBox.Show(LngLbl.Get("Do you really want to delete restated columns?"), LngLbl.Get("Confrim Delete"), MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                Startup s = new Startup();
                s.UnlockAllSheets(activeSheet.Name);
                // The date lookup below matches btnClear_Click: no break, so the last #STDT#
                // placeholder supplies the dates.
                if (GenerateTemplate.IsRestatedPlaceholderPresent(ld, colId, ref activeSheet))
                {
                    foreach (Placeholder p in ld.TopPlaceholders())
                    {
                        if (p.PlaceholderId == "#STDT#")
                       {
                           Excel.Range x1 = activeSheet.get_Range(colId + p.StartRow);
                           Excel.Range x2 = activeSheet.get_Range(colId + (p.StartRow + 1));
                           startDate = x1.Value2.ToNullString();
                           endDate = x2.Value2.ToNullString();
                        }
                    }
                    // Both dates must be non-null and non-empty before RemoveRestatedDomain is
                    // called.
                    if (startDate != null && endDate != null)
                    {
                        if (startDate != "" && endDate != "")
                            GenerateTemplate.RemoveRestatedDomain(ld, ref activeSheet, startDate, endDate, true);
                    }
                }
                s.LockAllSheets(activeSheet.Name);

            }
        }
        #endregion

        #region btnSetConsolidate_Click
        /// <summary>
        /// Applies the consolidated domain across the table placeholder's full column span, from
        /// StartCol to EndCol.
        /// </summary>
        private void btnSetConsolidate_Click(object sender, EventArgs e)
        {
            if (!CheckDoubleClick()) return;
            Excel.Worksheet activeSheet = CommonData._WORKBOOK.ActiveSheet as Excel.Worksheet;
            Placeholder plc = null;
            LayoutDetails ld = null;
            string colId = "";
            int sRowId = 0;
            if (!GetPlaceholderLayoutForActiveCell(ref colId, ref sRowId, ref plc, ref ld))
            {
                MessageBox.Show(LngLbl.Get("Invalid Cell or Sheet"));
                return;
            }
            //check if the sRowId is 0
            if (sRowId == 0)
            {
                MessageBox.Show(LngLbl.Get("Please select a Cell that is part of layout"));
                return;
            }
            // Consolidated and standalone actions check CommonData._NatureofReport against the
            // exact string "Consolidated". This includes the standalone ones.
            if (CommonData._NatureofReport != "Consolidated")
            {
                MessageBox.Show(LngLbl.Get("Nature of Report is not set to consolidated so this option is not available."));
                return;
            }
            Startup s = new Startup();
            s.UnlockAllSheets(activeSheet.Name);
            // The layout's table placeholder supplies the column bounds, so the selected cell's
            // column does not limit which columns are changed.
            GenerateTemplate.SetConsolidatedDomain(ld, ld.TablePlaceholder.StartCol, 
                                                    ld.TablePlaceholder.EndCol, ref activeSheet);
            s.LockAllSheets(activeSheet.Name);
        }
        #endregion

        #region btnAddConsolidate_Click
        /// <summary>
        /// Adds a consolidated nature-of-report dimension when the layout does not already have
        /// one.
        /// </summary>
        private void btnAddConsolidate_Click(object sender, EventArgs e)
        {
            if (!CheckDoubleClick()) return;
            Excel.Worksheet activeSheet = CommonData._WORKBOOK.ActiveSheet as Excel.Worksheet;
            Placeholder plc = null;
            LayoutDetails ld = null;
            string colId = "";
            int sRowId = 0;
            if (!GetPlaceholderLayoutForActiveCell(ref colId, ref sRowId, ref plc, ref ld))
            {
                MessageBox.Show(LngLbl.Get("Invalid Cell or Sheet"));
                return;
            }
            //check if the sRowId is 0
            if (sRowId == 0)
            {
                MessageBox.Show(LngLbl.Get("Please select a Cell that is part of layout"));
                return;
            }
            if (CommonData._NatureofReport != "Consolidated")
            {
                MessageBox.Show(LngLbl.Get("Nature of Report is not set to consolidated so this option is not available."));
                return;
            }
            string msg = "";
            // The message filled in by IsConsolidatedPlaceholderPresent is not shown. A separate
            // fixed message is used when the domain already exists.
            if (!GenerateTemplate.IsConsolidatedPlaceholderPresent(ld, ref activeSheet, ref msg))
            {
                Startup s = new Startup();
                s.UnlockAllSheets(activeSheet.Name);
                LayoutEditorBL layeditbl = new LayoutEditorBL();
                // The layouts are re-read from the sheet after unlocking and passed by reference
                // to AddNatureOfReportDimension, together with the current layout.
                List<LayoutDetails> newlds = layeditbl.GetLayoutDetailsFromSheet(activeSheet.Name, true);
                GenerateTemplate.AddNatureOfReportDimension(ld, ref activeSheet, ref newlds, "Consolidated");
                s.LockAllSheets(activeSheet.Name);
            }
            else
            {
                MessageBox.Show(LngLbl.Get("Consolidated domain already present in the layout."));
            }
        }
        #endregion

        #region btnDeleteConsolidated_Click
        /// <summary>
        /// Removes the consolidated domain from the layout after confirmation, with
        /// RemoveNatureOfReportDomain's last argument set to true.
        /// </summary>
        private void btnDeleteConsolidated_Click(object sender, EventArgs e)
        {
            if (!CheckDoubleClick()) return;
            Excel.Worksheet activeSheet = CommonData._WORKBOOK.ActiveSheet as Excel.Worksheet;
            Placeholder plc = null;
            LayoutDetails ld = null;
            string colId = "";
            int sRowId = 0;
            if (!GetPlaceholderLayoutForActiveCell(ref colId, ref sRowId, ref plc, ref ld))
            {
                MessageBox.Show(LngLbl.Get("Invalid Cell or Sheet"));
                return;
            }
            //check if the sRowId is 0
            if (sRowId == 0)
            {
                MessageBox.Show(LngLbl.Get("Please select a Cell that is part of layout"));
                return;
            }
            if (CommonData._NatureofReport != "Consolidated")
            {
                MessageBox.Show(LngLbl.Get("Nature of Report is not set to consolidated so this option is not available."));
            }
            if (MessageBox.Show(LngLbl.Get("Do you really want to delete consolidated columns?"), LngLbl.Get("Confrim Delete"), 
                MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                Startup s = new Startup();
                s.UnlockAllSheets(activeSheet.Name);
                LayoutEditorBL layeditbl = new LayoutEditorBL();
                List<LayoutDetails> newlds = layeditbl.GetLayoutDetailsFromSheet(activeSheet.Name, true);
                // The removal works on ld, the layout found for the active cell, and targets the
                // "Consolidated" domain by name.
                GenerateTemplate.RemoveNatureOfReportDomain(ld, ref activeSheet, "Consolidated", true);
                s.LockAllSheets(activeSheet.Name);
            }
        }
        #endregion

        #region btnSetStandalone_Click
        /// <summary>
        /// Applies the standalone domain across the table placeholder's columns, in the same way as
        /// btnSetConsolidate_Click.
        /// </summary>
        private void btnSetStandalone_Click(object sender, EventArgs e)
        {
            if (!CheckDoubleClick()) return;
            Excel.Worksheet activeSheet = CommonData._WORKBOOK.ActiveSheet as Excel.Worksheet;
            Placeholder plc = null;
            LayoutDetails ld = null;
            string colId = "";
            int sRowId = 0;
            if (!GetPlaceholderLayoutForActiveCell(ref colId, ref sRowId, ref plc, ref ld))
            {
                MessageBox.Show(LngLbl.Get("Invalid Cell or Sheet"));
                return;
            }
            //check if the sRowId is 0
            if (sRowId == 0)
            {
                MessageBox.Show(LngLbl.Get("Please select a Cell that is part of layout"));
                return;
            }
            // Standalone options are offered only when the nature of the report is "Consolidated",
            // because standalone columns are handled as a second domain beside the consolidated
            // one.
            if (CommonData._NatureofReport != "Consolidated")
            {
                MessageBox.Show(LngLbl.Get("Nature of Report is not set to consolidated so this option is not available."));
                return;
            }
            Startup s = new Startup();
            s.UnlockAllSheets(activeSheet.Name);
            // The column span again comes from the layout's table placeholder and not from the
            // selected cell.
            GenerateTemplate.SetStandaloneDomain(ld, ld.TablePlaceholder.StartCol,
                                                    ld.TablePlaceholder.EndCol, ref activeSheet);
            s.LockAllSheets(activeSheet.Name);
        }
        #endregion

        #region btnAddStandalone_Click
        /// <summary>
        /// Adds a standalone nature-of-report dimension when IsStandaloneDomainPresent reports
        /// none, following the same flow as btnAddConsolidate_Click.
        /// </summary>
        private void btnAddStandalone_Click(object sender, EventArgs e)
        {
            if (!CheckDoubleClick()) return;
            Excel.Worksheet activeSheet = CommonData._WORKBOOK.ActiveSheet as Excel.Worksheet;
            Placeholder plc = null;
            LayoutDetails ld = null;
            string colId = "";
            int sRowId = 0;
            if (!GetPlaceholderLayoutForActiveCell(ref colId, ref sRowId, ref plc, ref ld))
            {
                MessageBox.Show(LngLbl.Get("Invalid Cell or Sheet"));
                return;
            }
            //check if the sRowId is 0
            if (sRowId == 0)
            {
                MessageBox.Show(LngLbl.Get("Please select a Cell that is part of layout"));
                return;
            }
            if (CommonData._NatureofReport != "Consolidated")
            {
                MessageBox.Show(LngLbl.Get("Nature of Report is not set to consolidated so this option is not available."));
                return;
            }
            string msg = "";
            // When the domain already exists, nothing is unlocked and only the message below is
            // shown.
            if (!GenerateTemplate.IsStandaloneDomainPresent(ld, ref activeSheet, ref msg))
            {
                Startup s = new Startup();
                s.UnlockAllSheets(activeSheet.Name);
                LayoutEditorBL layeditbl = new LayoutEditorBL();
                List<LayoutDetails> newlds = layeditbl.GetLayoutDetailsFromSheet(activeSheet.Name, true);
                // The layouts re-read from the sheet and the current layout go to
                // AddNatureOfReportDimension with the domain name "Standalone".
                GenerateTemplate.AddNatureOfReportDimension(ld, ref activeSheet, ref newlds, "Standalone");
                s.LockAllSheets(activeSheet.Name);
            }
            else
            {
                MessageBox.Show(LngLbl.Get("Standalone domain is already present in the layout."));
            }
        }
        #endregion

        #region btnDeleteStandalone_Click
        /// <summary>
        /// Removes the standalone domain from the layout after confirmation, mirroring
        /// btnDeleteConsolidated_Click.
        /// </summary>
        private void btnDeleteStandalone_Click(object sender, EventArgs e)
        {
            if (!CheckDoubleClick()) return;
            Excel.Worksheet activeSheet = CommonData._WORKBOOK.ActiveSheet as Excel.Worksheet;
            Placeholder plc = null;
            LayoutDetails ld = null;
            string colId = "";
            int sRowId = 0;
            if (!GetPlaceholderLayoutForActiveCell(ref colId, ref sRowId, ref plc, ref ld))
            {
                MessageBox.Show(LngLbl.Get("Invalid Cell or Sheet"));
                return;
            }
            //check if the sRowId is 0
            if (sRowId == 0)
            {
                MessageBox.Show(LngLbl.Get("Please select a Cell that is part of layout"));
                return;
            }
            if (CommonData._NatureofReport != "Consolidated")
            {
                MessageBox.Show(LngLbl.Get("Nature of Report is not set to consolidated so this option is not available."));
            }
            if (MessageBox.Show(LngLbl.Get("Do you really want to delete standalone columns?"), LngLbl.Get("Confrim Delete"), 
                MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                Startup s = new Startup();
                s.UnlockAllSheets(activeSheet.Name);
                LayoutEditorBL layeditbl = new LayoutEditorBL();
                List<LayoutDetails> newlds = layeditbl.GetLayoutDetailsFromSheet(activeSheet.Name, true);
                // The "Standalone" domain is removed from ld with the last argument true, as in
                // the consolidated delete.
                GenerateTemplate.RemoveNatureOfReportDomain(ld, ref activeSheet, "Standalone", true);
                s.LockAllSheets(activeSheet.Name);
            }
        }
        #endregion

        #endregion

        #region Helper Functions

        #region GetSameLevelElementList
        /// <summary>
        /// Recursively go through every primary element and retrieve the elements which has same indent level as PrimaryElement prelNew
        /// and store it in prelList
        /// </summary>
        /// <param name="PrimaryElements"></param>
        /// <param name="prelNew"></param>
        /// <param name="prelList"></param>
        private void GetSameLevelElementList(List<PrimaryElement> PrimaryElements, PrimaryElement prelNew, ref List<PrimaryElement> prelList)
        {
            // Walks the tree depth-first and appends to prelList without clearing it, so the
            // result follows row order. For example, with A(0){B(1),C(1){D(2)}}, E(0){F(1)} and a
            // target indent of 1, the result is B, C, F.
            foreach (PrimaryElement pr in PrimaryElements)
            {
                // A matching element is added and its children are not searched, so the list never
                // holds a matching element together with its own descendants.
                if (pr.IndentLevel == prelNew.IndentLevel)
                {
                    prelList.Add(pr);
                }
                else
                    GetSameLevelElementList(pr.Children, prelNew, ref prelList);
            }
        }
        #endregion

        #region GetExpansionOfElement
        /// <summary>
        /// Recursively go through every primary element and retrieve the first element after PrimaryElement prelNew
        /// whose indent level is not deeper than that of prelNew
        /// and store it in PrimaryElement prel
        /// </summary>
        /// <param name="PrimaryElements"></param>
        /// <param name="prelNew"></param>
        /// <param name="prel"></param>
        private void GetExpansionOfElement(List<PrimaryElement> PrimaryElements, PrimaryElement prelNew, ref PrimaryElement prel)
        {
            foreach (PrimaryElement pr in PrimaryElements)
            {
                // Elements whose label equals the reference element's are skipped along with their
                // children. With duplicate labels, every same-labelled block is passed over.
                if (pr.LabelValue != prelNew.LabelValue)
                {
                    // The first element in depth-first order that lies below the reference row and
                    // is not deeper marks the end of the reference element's block. For example,
                    // with the reference at row 10 (indent 1), children at rows 11–12 and a
                    // sibling at row 13, the result is row 13.
                    if (prelNew.Row < pr.Row && pr.IndentLevel <= prelNew.IndentLevel)
                    {
                        prel = pr;
                        break;
                    }
                    else
                        GetExpansionOfElement(pr.Children, prelNew, ref prel);
                }
                // A non-null LabelValue on the output is the found flag. Once a recursive call
                // sets it, every enclosing loop stops too, so only the first match is kept.
                if (prel.LabelValue != null)
                    break;
            }
        }
        #endregion
        #endregion

        private void xpPanel1_Expanded(object sender, EventArgs e)
        {
            if ((sender as XPPanel).PanelState == XPPanelState.Opened)
            {
            }
        }
    }
}
