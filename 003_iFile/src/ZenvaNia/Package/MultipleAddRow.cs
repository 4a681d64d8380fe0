/*
 * Shows a small fixed dialog that asks for a row count from 1 to 1000 and then either inserts or
 * deletes that many rows in one layout table of an Excel worksheet. The button's text picks the
 * mode: "Add" or "Delete". The constructor only stores the layout, the worksheet and the
 * customization type, and btnAdd_Click does all the work when the button is pressed. Both modes
 * look up the typed-dimension serial column for the layout and unlock the sheets. They then change
 * rows through AddDeleteRow, renumber serials and call CommonData.RestoreSettings before closing.
 * Delete also checks the requested count against the table bounds, warns when child tables hold
 * data, and clears or removes the dependent child rows before it deletes each parent row.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;

using System.Windows.Forms;

using Excel = Microsoft.Office.Interop.Excel;
using iFile.Classes;
using iFile.Package;

namespace ZenvaNia.Package
{
    /// <summary>
    /// Form to get number of rows needed
    /// </summary>
    public class MultipleAddRow : System.Windows.Forms.Form
    {
        /// <summary>
        /// Count entered by the user; InitializeComponent limits it to 1 to 1000 with a default of
        /// 1, so the handler always gets at least one row.
        /// </summary>
        private System.Windows.Forms.NumericUpDown numUpDownAddRows;
        /// <summary>
        /// Public so the caller can switch the dialog to delete mode; btnAdd_Click acts only when
        /// the text is exactly "Add" or "Delete", and any other text makes the click do nothing.
        /// </summary>
        public System.Windows.Forms.Button btnAdd;
        /// <summary>
        /// Layout being edited; its TablePlaceholder gives StartRow, EndRow, StartCol and EndCol,
        /// which all bounds checks and the hidden-last-row test use.
        /// </summary>
        LayoutDetails tempLytDt = null;
        /// <summary>
        /// Holds the same worksheet reference the caller passed; methods later take the field by
        /// ref, so any reassignment they make changes this field and not the caller's variable.
        /// </summary>
        Excel.Worksheet currws = null;
        /// <summary>
        /// When this is "DynamicDim", Add skips serial renumbering; Delete does not read it.
        /// </summary>
        private string CustomizationType = string.Empty;
        /// <summary>
        /// Disposed together with the form when non-null; InitializeComponent leaves it null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Constructor for the form.
        /// </summary>
        /// <param name="LytDt">Layout object</param>
        /// <param name="ws">current Worksheet</param>
        public MultipleAddRow(LayoutDetails LytDt, ref Excel.Worksheet ws, string type)
        {
            InitializeComponent();

            // Only references are stored here; the active cell is read when the button is clicked,
            // so the user's selection at that moment decides where rows go.
            tempLytDt = LytDt;
            currws = ws;
            CustomizationType = type;
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            // The spinner holds a decimal; its 1 to 1000 bounds keep this conversion in int range.
            int numberOfRowsToBeAddedDeleted = Convert.ToInt32(numUpDownAddRows.Value);

            // Supplies UnlockAllSheets and LockAllSheets, which wrap every sheet edit below.
            Startup objStart = new Startup();

            // Anchor row for both modes: Add inserts below it, and Delete removes rows from it
            // downward.
            int actRow = (currws.Application.ActiveCell).Row;
            string actCol = ((currws.Application.ActiveCell)).Column.Chr();

            iFile.Classes.SheetEditorBL objsaBL = new iFile.Classes.SheetEditorBL();
            iFile.Classes.SheetDetails objsd = objsaBL.GetSheetDetails(currws.Name, true, false);

            // Only failures from this point on reach the catch block, which logs them and relocks
            // the sheets.
            try
            {
                if (btnAdd.Text == "Add")
                {
                    string begin_serial = string.Empty;
                    // List.Find returns null when no "TypeDim" entry exists; the next line then
                    // throws, and the catch block reports it.
                    ZenvaNia.Classes.SheetCustomization typedDimCustom = CommonData.listCustomSheetDetails.Find(p => p.Type == "TypeDim");
                    List<ZenvaNia.Classes.CustomSheetDetails> listSerials = typedDimCustom.listSheetRange.FindAll(p => p.SheetName == currws.Name);

                    if (listSerials != null)
                    {
                        foreach (ZenvaNia.Classes.CustomSheetDetails item in listSerials)
                        {
                            ZenvaNia.Classes.CustomSheetDetails tempDetails = item;

                            // Three rules pick the serial column; a later matching entry
                            // overwrites an earlier one, so the last match wins.
                            if (tempDetails.LayoutName.Contains("Even"))
                            {
                                // The layout name must be "Layout" plus a number: "Layout4"
                                // becomes 4, which is even, so this entry's column is used;
                                // "Layout3" is skipped, and a non-numeric remainder throws a
                                // FormatException into the catch block.
                                string result = tempLytDt.LayoutName.Replace("Layout", string.Empty);
                                int resultInt = Convert.ToInt32(result);

                                if (resultInt > 0 && ((resultInt % 2) == 0))
                                {
                                    begin_serial = tempDetails.TypedColName;
                                }
                            }
                            else if (tempDetails.LayoutName.Contains("+"))
                            {
                                // Entries with "+" cover combined layouts: being the layout in
                                // slot 1 of a layout set selects the first serial entry of this
                                // sheet, and slot 2 selects the second.
                                List<ZenvaNia.Classes.CopyTable> listCopyTables = ZenvaNia.Classes.CopyTable.getlaoutset(currws);

                                for (int i = 0; i < listCopyTables.Count; i++)
                                {
                                    ZenvaNia.Classes.CopyTable item2 = listCopyTables[i];

                                    if (item2.layouts[1] == tempLytDt.LayoutName)
                                    {
                                        begin_serial = listSerials[0].TypedColName;
                                        break;
                                    }
                                    if (item2.layouts[2] == tempLytDt.LayoutName)
                                    {
                                        begin_serial = listSerials[1].TypedColName;
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                // Plain entries apply only when their layout name matches the
                                // current layout exactly.
                                if (tempDetails.LayoutName == tempLytDt.LayoutName)
                                {
                                    begin_serial = tempDetails.TypedColName;
                                }
                            }
                        }
                    }

                    AddDeleteRow objAddRow = new AddDeleteRow();
                    // Sheets are unlocked before any row is inserted.
                    objStart.UnlockAllSheets(currws.Name);

                    // Each pass inserts with the same row pair, so with active row 10 and a count
                    // of 3 there are three calls with (10, 11).
                    for (int i = 0; i < numberOfRowsToBeAddedDeleted; i++)
                        objAddRow.AddRowForTypedDimensions(ref currws, tempLytDt, actRow, actRow + 1);

                    // Serials are renumbered once after all inserts, and only when a serial column
                    // was found and the type is not "DynamicDim".
                    if (begin_serial != string.Empty)
                    {
                        if (CustomizationType != "DynamicDim")
                        {
                            if (!string.IsNullOrEmpty(begin_serial))
                            {
                                objAddRow.UpdatedTypedSerialNumber(tempLytDt.LayoutName, begin_serial, ref currws);
                            }
                        }
                    }

                    // Settings are restored before the form closes.
                    CommonData.RestoreSettings();

                    Close();
                }
                else if (btnAdd.Text == "Delete")
                {

                    string begin_serial = string.Empty;
                    // Replaced inside the delete loop by the column-A cell of each row being
                    // removed.
                    Excel.Range actCell = (currws.Application.ActiveCell);

                    // Same serial-column choice as in Add, so both modes renumber the same column.
                    ZenvaNia.Classes.SheetCustomization typedDimCustom = CommonData.listCustomSheetDetails.Find(p => p.Type == "TypeDim");
                    List<ZenvaNia.Classes.CustomSheetDetails> listSerials = typedDimCustom.listSheetRange.FindAll(p => p.SheetName == currws.Name);

                    if (listSerials != null)
                    {
                        foreach (ZenvaNia.Classes.CustomSheetDetails item in listSerials)
                        {
                            ZenvaNia.Classes.CustomSheetDetails tempDetails = item;

                            if (tempDetails.LayoutName.Contains("Even"))
                            {
                                string result = tempLytDt.LayoutName.Replace("Layout", string.Empty);
                                int resultInt = Convert.ToInt32(result);

                                if (resultInt > 0 && ((resultInt % 2) == 0))
                                {
                                    begin_serial = tempDetails.TypedColName;
                                }
                            }
                            else if (tempDetails.LayoutName.Contains("+"))
                            {
                                List<ZenvaNia.Classes.CopyTable> listCopyTables = ZenvaNia.Classes.CopyTable.getlaoutset(currws);

                                for (int i = 0; i < listCopyTables.Count; i++)
                                {
                                    ZenvaNia.Classes.CopyTable item2 = listCopyTables[i];

                                    if (item2.layouts[1] == tempLytDt.LayoutName)
                                    {
                                        begin_serial = listSerials[0].TypedColName;
                                        break;
                                    }
                                    if (item2.layouts[2] == tempLytDt.LayoutName)
                                    {
                                        begin_serial = listSerials[1].TypedColName;
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                if (tempDetails.LayoutName == tempLytDt.LayoutName)
                                {
                                    begin_serial = tempDetails.TypedColName;
                                }
                            }
                        }
                    }

                    // Covers the table's last row, from StartCol to EndCol on EndRow, for example
                    // "B" + 9 to "F" + 9; when that row is hidden it is treated as a non-data row,
                    // so the limits below use EndRow - 1.
                    Excel.Range totalRowCount = currws.Range[tempLytDt.TablePlaceholder.StartCol + tempLytDt.TablePlaceholder.EndRow, tempLytDt.TablePlaceholder.EndCol + tempLytDt.TablePlaceholder.EndRow];
                    bool flag = false;
                    if (Convert.ToBoolean(totalRowCount.EntireRow.Hidden))
                    {
                        flag = true;
                    }

                    AddDeleteRow objAddDelete = new AddDeleteRow();

                    if (flag == true)
                    {
                        // With a hidden last row the data rows run from StartRow to EndRow - 1, so
                        // StartRow + 1 == EndRow means a single data row, which cannot be deleted.
                        if (tempLytDt.TablePlaceholder.StartRow + 1 == tempLytDt.TablePlaceholder.EndRow)
                        {
                            MessageBox.Show("One row in current layout is compulsory", "BRADENO iFile", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }

                        // Rows from the active row to EndRow - 1: StartRow 5, hidden EndRow 9 and
                        // active row 6 give 8 - 6 + 1 = 3, so a count of 4 is refused.
                        if (numberOfRowsToBeAddedDeleted > (tempLytDt.TablePlaceholder.EndRow - 1) - actRow + 1)
                        {
                            MessageBox.Show("No of rows present in current layout below selected cell is less than '" + numberOfRowsToBeAddedDeleted + "'", "BRADENO iFile", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }

                        // Deleting every data row is refused, so at least one row remains.
                        if (numberOfRowsToBeAddedDeleted == (tempLytDt.TablePlaceholder.EndRow - 1) - tempLytDt.TablePlaceholder.StartRow + 1)
                        {
                            MessageBox.Show("No of Rows to delete should be less than the number of rows present in current layout", "BRADENO iFile", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }
                    }
                    else
                    {
                        // This sheet keeps at least five rows: StartRow + 4 == EndRow means
                        // exactly five remain.
                        if (currws.Name == "BLS0104")
                        {
                            if (tempLytDt.TablePlaceholder.StartRow + 4 == tempLytDt.TablePlaceholder.EndRow)
                            {
                                MessageBox.Show("Five rows in current layout are compulsory", "BRADENO iFile", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                return;
                            }

                            // Here EndRow is a data row, so rows from the active row through
                            // EndRow are counted.
                            if (numberOfRowsToBeAddedDeleted > tempLytDt.TablePlaceholder.EndRow - actRow + 1)
                            {
                                MessageBox.Show("No of rows present in current layout below selected cell is less than '" + numberOfRowsToBeAddedDeleted + "'", "BRADENO iFile", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                return;
                            }

                            if (numberOfRowsToBeAddedDeleted == tempLytDt.TablePlaceholder.EndRow - (tempLytDt.TablePlaceholder.StartRow + 3))
                            {
                                MessageBox.Show("No of Rows to delete should be less than the number of rows present in current layout", "BRADENO iFile", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                return;
                            }
                            // Together with the check above, the count may be at most EndRow -
                            // StartRow - 4; StartRow 10 and EndRow 20 give 11 rows, so up to 6 may
                            // go and 5 stay.
                            if (numberOfRowsToBeAddedDeleted > tempLytDt.TablePlaceholder.EndRow - (tempLytDt.TablePlaceholder.StartRow + 4))
                            {
                                MessageBox.Show("No of Rows to delete should be less than the number of rows present in current layout", "BRADENO iFile", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                return;
                            }
                        }
                        else
                        {
                            // For other sheets a table whose start and end row are the same has
                            // one row, and that row is kept.
                            if (tempLytDt.TablePlaceholder.StartRow == tempLytDt.TablePlaceholder.EndRow)
                            {
                                MessageBox.Show("One row in current layout is compulsory", "BRADENO iFile", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                return;
                            }

                            if (numberOfRowsToBeAddedDeleted > tempLytDt.TablePlaceholder.EndRow - actRow + 1)
                            {
                                MessageBox.Show("No of rows present in current layout below selected cell is less than '" + numberOfRowsToBeAddedDeleted + "'", "BRADENO iFile", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                return;
                            }

                            // A count equal to all rows from StartRow to EndRow is refused so the
                            // table keeps a row.
                            if (numberOfRowsToBeAddedDeleted == tempLytDt.TablePlaceholder.EndRow - tempLytDt.TablePlaceholder.StartRow + 1)
                            {
                                MessageBox.Show("No of Rows to delete should be less than the number of rows present in current layout", "BRADENO iFile", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                return;
                            }
                        }
                    }

                    // Every validation return above happens before this unlock, so refused
                    // requests leave the sheet untouched.
                    objStart.UnlockAllSheets(currws.Name);

                    int numOfChildRows = 0;
                    ZenvaNia.Classes.ParentChildRelations objParentChild = null;
                    List<ZenvaNia.Classes.ParentChildRelations> listParentChild = null;
                    string SheetName = currws.Name;
                    // The current layout counts as a parent only when this sheet has a top-level
                    // entry for it, meaning one with an empty ParentLayountName.
                    ZenvaNia.Classes.CustomSheetDetails tempCustSheetDtls = typedDimCustom.listSheetRange.Find(p => p.LayoutName == tempLytDt.LayoutName && p.SheetName == SheetName
                        && string.IsNullOrEmpty(p.ParentLayountName));

                    if (tempCustSheetDtls == null)
                    {
                        // If there is no such entry, any top-level combined ("+") entry on this
                        // sheet is used as the parent entry instead.
                        ZenvaNia.Classes.CustomSheetDetails tmpPrevCustSheetDtls = typedDimCustom.listSheetRange.Find(p => p.LayoutName.Contains("+") && p.SheetName == SheetName
                        && string.IsNullOrEmpty(p.ParentLayountName));

                        if (tmpPrevCustSheetDtls != null)
                        {
                            tempCustSheetDtls = tmpPrevCustSheetDtls;
                        }
                    }

                    if (tempCustSheetDtls != null)
                    {
                        objParentChild = new ZenvaNia.Classes.ParentChildRelations();
                        // Gives the parent rows that have relations; ElementRowNo links each one
                        // to a worksheet row.
                        listParentChild = objParentChild.GetDataFromChildLayout(ref currws, tempLytDt);
                        Predicate<ZenvaNia.Classes.ParentChildRelations> checkForSaveData = null;

                        // Counts child rows for the rows to be deleted, from the bottom up: active
                        // row 10 and a count of 3 check rows 12, 11 and 10.
                        for (int i = Convert.ToInt32(numberOfRowsToBeAddedDeleted); i > 0; i--)
                        {
                            checkForSaveData = delegate (ZenvaNia.Classes.ParentChildRelations p)
                            {
                                return p.ElementRowNo == actRow + i - 1;
                            };

                            ZenvaNia.Classes.ParentChildRelations obj1 = listParentChild.Find(checkForSaveData);

                            if (obj1 != null)
                            {
                                List<LayoutDetails> listDependentLayouts = new List<LayoutDetails>();
                                // Keys are child row numbers and values are child layout names;
                                // when the first lookup finds nothing, a second call that also
                                // passes the current layout is tried.
                                Dictionary<int, string> keyValuePairs = objParentChild.GetDataFromDependentChildren(ref currws, obj1, ref listDependentLayouts);

                                if (keyValuePairs.Count != 0)
                                {
                                    numOfChildRows = numOfChildRows + keyValuePairs.Count;
                                }
                                else
                                {
                                    listDependentLayouts = new List<LayoutDetails>();
                                    keyValuePairs = objParentChild.GetDataFromDependentChildren(ref currws, obj1, ref listDependentLayouts, tempLytDt);
                                    if (keyValuePairs.Count != 0)
                                    {
                                        numOfChildRows = numOfChildRows + keyValuePairs.Count;
                                    }
                                }
                            }
                        }
                    }

                    // If any selected row has child data, the user must confirm before anything is
                    // deleted.
                    if (numOfChildRows != 0)
                    {
                        if (MessageBox.Show("Selected rows have details in the Child table. Do you want to continue?", "BRADENO iFile", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != DialogResult.OK)
                        {
                            return;
                        }
                    }

                    // Deletes from the bottom row up, so removing row 12 does not shift rows 10
                    // and 11, which are still waiting to be deleted.
                    for (int i = Convert.ToInt32(numberOfRowsToBeAddedDeleted); i > 0; i--)
                    {
                        Predicate<ZenvaNia.Classes.ParentChildRelations> checkForSaveData = null;

                        int tempRow = 0;
                        // For a single row this is the active row; otherwise it is active row + i
                        // - 1, matching the counting loop above.
                        if (numberOfRowsToBeAddedDeleted == 1)
                            tempRow = actRow;
                        else
                            tempRow = actRow + i - 1;

                        // Null when no parent entry was found; then only the row itself is
                        // deleted.
                        if (listParentChild != null)
                        {
                            checkForSaveData = delegate (ZenvaNia.Classes.ParentChildRelations p)
                            {
                                return p.ElementRowNo == tempRow;
                            };

                            ZenvaNia.Classes.ParentChildRelations obj1 = listParentChild.Find(checkForSaveData);

                            if (obj1 != null)
                            {
                                List<LayoutDetails> listDependentLayouts = new List<LayoutDetails>();
                                Dictionary<int, string> keyValuePairs = objParentChild.GetDataFromDependentChildren(ref currws, obj1, ref listDependentLayouts);

                                // Same two-step lookup as in the counting loop, so the same child
                                // rows are found.
                                if (keyValuePairs.Count == 0)
                                {
                                    listDependentLayouts = new List<LayoutDetails>();
                                    keyValuePairs = objParentChild.GetDataFromDependentChildren(ref currws, obj1, ref listDependentLayouts, tempLytDt);
                                }

                                if (keyValuePairs.Count != 0)
                                {
                                    foreach (int item in keyValuePairs.Keys)
                                    {
                                        string tmplytName = keyValuePairs[item];

                                        // Layout details are read again from the sheet for every
                                        // child row, so earlier deletions are reflected in the
                                        // bounds.
                                        LayoutEditorBL objLyBl = new LayoutEditorBL();
                                        List<LayoutDetails> lyDtl = objLyBl.GetLayoutDetailsFromSheet(currws.Name, true);
                                        LayoutDetails tmplyDtl = lyDtl.Find(p => p.LayoutName == tmplytName);

                                        if (tmplyDtl != null)
                                        {
                                            int rowDiff = 0;
                                            // Uses the parent table's hidden-last-row state: a
                                            // child with StartRow 20 and EndRow 23, not hidden,
                                            // gives 23 - 21 = 2, so the whole row is deleted; with
                                            // EndRow 22 the result is 1, and the cells are cleared
                                            // instead so the child table keeps its row.
                                            if (Convert.ToBoolean(totalRowCount.EntireRow.Hidden))
                                            {
                                                rowDiff = (tmplyDtl.TablePlaceholder.EndRow - 1) - (tmplyDtl.TablePlaceholder.StartRow + 1);
                                            }
                                            else
                                            {
                                                rowDiff = (tmplyDtl.TablePlaceholder.EndRow) - (tmplyDtl.TablePlaceholder.StartRow + 1);
                                            }

                                            if (rowDiff > 1)
                                            {
                                                Excel.Range range = currws.Range["A" + item, Type.Missing];
                                                objAddDelete.DeleteRowForTypedDimension(ref currws, range);
                                            }
                                            else
                                            {
                                                Excel.Range range = null;
                                                // Walks the child table's columns by letter code;
                                                // cells whose interior ColorIndex is 37 keep their
                                                // value and formula.
                                                for (int j = tmplyDtl.TablePlaceholder.StartCol.Asc(); j <= tmplyDtl.TablePlaceholder.EndCol.Asc(); j++)
                                                {
                                                    range = (currws.Range[j.Chr() + item, Type.Missing]);
                                                    if ((int)range.Interior.ColorIndex != 37)
                                                    {
                                                        range.Value2 = null;
                                                        range.Formula = null;
                                                    }
                                                }

                                                string parentColName = string.Empty;
                                                Predicate<ZenvaNia.Classes.CustomSheetDetails> checkForParent = delegate (ZenvaNia.Classes.CustomSheetDetails p)
                                                {
                                                    return p.LayoutName == tmplytName && p.SheetName == SheetName;
                                                };

                                                // Looks up the child layout's entry for its parent
                                                // column; if there is none, any entry on this sheet
                                                // that has a parent layout is used.
                                                ZenvaNia.Classes.CustomSheetDetails tempDetails = typedDimCustom.listSheetRange.Find(checkForParent);

                                                if (tempDetails != null)
                                                {
                                                    parentColName = tempDetails.ParentTypedColName;
                                                }
                                                else
                                                {
                                                    tempDetails = typedDimCustom.listSheetRange.Find(p => !string.IsNullOrEmpty(p.ParentLayountName) && p.SheetName == SheetName);
                                                    if (tempDetails != null)
                                                    {
                                                        parentColName = tempDetails.ParentTypedColName;
                                                    }
                                                }
                                                range = (currws.Range[parentColName + item, Type.Missing]);
                                                if ((int)range.Interior.ColorIndex != 37)
                                                {
                                                    // Clears the value in the parent column of the child
                                                    // row, with the same ColorIndex 37 exception.
                                                    range.set_Value(System.Reflection.Missing.Value, null);
                                                    range.Formula = null;
                                                }
                                            }
                                        }
                                    }

                                    // After child rows change, the serial column of each dependent
                                    // layout is renumbered, using that layout's entry or any child
                                    // entry on this sheet.
                                    foreach (LayoutDetails item in listDependentLayouts)
                                    {
                                        Predicate<ZenvaNia.Classes.CustomSheetDetails> checkForChild = null;
                                        string updateCol = string.Empty;

                                        checkForChild = delegate (ZenvaNia.Classes.CustomSheetDetails p)
                                        {
                                            return p.LayoutName == item.LayoutName && p.SheetName == SheetName;
                                        };

                                        ZenvaNia.Classes.CustomSheetDetails tempDetails = typedDimCustom.listSheetRange.Find(checkForChild);

                                        if (tempDetails != null)
                                        {
                                            updateCol = tempDetails.TypedColName;
                                        }
                                        else
                                        {
                                            tempDetails = typedDimCustom.listSheetRange.Find(p => !string.IsNullOrEmpty(p.ParentLayountName) && p.SheetName == SheetName);
                                            if (tempDetails != null)
                                            {
                                                updateCol = tempDetails.TypedColName;
                                            }
                                        }

                                        if (!string.IsNullOrEmpty(updateCol))
                                            objAddDelete.UpdatedTypedSerialNumber(item.LayoutName, updateCol, ref currws);
                                    }
                                }
                            }
                        }

                        // The parent row is deleted through its column-A cell after its children
                        // have been handled.
                        Excel.Range range1 = currws.Range["A" + tempRow, Type.Missing];
                        actCell = range1;
                        objAddDelete.DeleteRowForTypedDimension(ref currws, actCell);

                        // The parent serial column is renumbered after each single deletion, so
                        // the numbers stay in sequence while later rows are removed.
                        if (begin_serial != string.Empty)
                            objAddDelete.UpdatedTypedSerialNumber(tempLytDt.LayoutName, begin_serial, ref currws);
                    }

                    // Footnotes that became invalid after the deletions are removed before the
                    // sheets are locked again.
                    LayoutData.DeleteInvalidFootnotes(true, false, false);

                    // Relocks the sheets, then restores settings and closes.
                    objStart.LockAllSheets(currws.Name);
                    CommonData.RestoreSettings();

                    Close();
                }
            }
            catch (Exception ex)
            {
                // Logs the error and keeps the dialog open so the user can retry; sheets are
                // relocked and settings restored whichever mode failed.
                ZenvaNia.Classes.AppLog.AddtoExceptionLog(ex);
                MessageBox.Show("A technical error has occured, please retry the action you had performed", "BRADENO iFile", MessageBoxButtons.OK, MessageBoxIcon.Error);
                objStart.LockAllSheets(currws.Name);
                CommonData.RestoreSettings();
            }
        }

        /// <summary>
        /// Standard form disposal: owned components are released only on an explicit dispose, then
        /// the base form cleans up its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: a spinner limited to 1 to 1000 with a default of 1, and an "Add"
        /// button wired to btnAdd_Click, on a fixed-size, centered dialog without minimize or
        /// maximize buttons.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MultipleAddRow));
            this.numUpDownAddRows = new System.Windows.Forms.NumericUpDown();
            this.btnAdd = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.numUpDownAddRows)).BeginInit();
            this.SuspendLayout();
            // 
            // numUpDownAddRows
            // 
            this.numUpDownAddRows.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.numUpDownAddRows.Location = new System.Drawing.Point(13, 13);
            this.numUpDownAddRows.Margin = new System.Windows.Forms.Padding(4);
            this.numUpDownAddRows.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.numUpDownAddRows.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numUpDownAddRows.Name = "numUpDownAddRows";
            this.numUpDownAddRows.Size = new System.Drawing.Size(160, 22);
            this.numUpDownAddRows.TabIndex = 1;
            this.numUpDownAddRows.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // btnAdd
            // 
            this.btnAdd.BackColor = System.Drawing.Color.Gray;
            this.btnAdd.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.btnAdd.ForeColor = System.Drawing.Color.White;
            this.btnAdd.Location = new System.Drawing.Point(182, 6);
            this.btnAdd.Margin = new System.Windows.Forms.Padding(5);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(100, 35);
            this.btnAdd.TabIndex = 23;
            this.btnAdd.Text = "Add";
            this.btnAdd.UseVisualStyleBackColor = false;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // MultipleAddRow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(294, 48);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.numUpDownAddRows);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MultipleAddRow";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Select Number of Rows";
            ((System.ComponentModel.ISupportInitialize)(this.numUpDownAddRows)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
