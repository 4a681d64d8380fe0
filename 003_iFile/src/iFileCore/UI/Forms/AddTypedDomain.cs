/*
 * Edits the member rows of a layout's dimensions on an Excel worksheet and writes them back to the
 * sheet and to saved typed-domain xml. The constructor builds a DataTable with one column per
 * layout dimension, fills it from the sheet and binds it to the grid. A cell click swaps in a
 * combo-box cell listing that column's members and opens the editor. When the edit ends, a
 * deferred EndEdit call puts a text cell back and re-arms the click handler. Add, delete, up and
 * down all act on the bound table. Save either inserts or deletes worksheet rows and rebuilds sum
 * formulas ("AR" package), or saves the table into every related layout, then writes the typed
 * members to xml.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using iFile.iFileCore.Classes;
using iFile.iFileCore.UI.Forms;
using iFile.iFileCustom.Utility;
using TaxonomyLoader;
using Excel = Microsoft.Office.Interop.Excel;

namespace iFile.iFileCore.UI.Forms
{
    /// <summary>
    /// The grid, the bound table and the per-dimension member lists are built once in the
    /// constructor and then shared by every handler below; the grid's edit mode is programmatic, so
    /// editors open only through the BeginEdit calls in this class.
    /// </summary>
    public class AddTypedDomain : iFile.iFileCustom.UI.Forms.BaseForm
    {
        /// <summary>
        /// Worksheet holding the layout; every cell read, row insert and row delete in this form
        /// targets it.
        /// </summary>
        private Excel.Worksheet currWs = null;
        /// <summary>
        /// Layout being edited; btnSave_Click replaces it with a reloaded or related layout while
        /// it works, so later reads see the updated placeholder rows.
        /// </summary>
        private LayoutDetails lyt = null;
        /// <summary>
        /// Each layout dimension, in layout order, mapped to its explicit members; the keys define
        /// the table columns and are found again by matching their label to a grid column's header
        /// text.
        /// </summary>
        private Dictionary<LabelHref, List<LabelHref>> globDimDoms = null;
        /// <summary>
        /// Hrefs resolved from the XSD elements passed to the constructor, in the same order; used
        /// to load saved typed members and passed on when saving.
        /// </summary>
        private List<string> lstTypedDimHref = null;
        private int _rowNo = 0;
        /// <summary>
        /// Table bound to the grid; grid row indexes are used directly as indexes into this table,
        /// which holds because sorting is turned off on every column.
        /// </summary>
        private DataTable dt = null;
        /// <summary>
        /// Row of the last clicked data cell.
        /// </summary>
        private int rowIndex = -1;
        /// <summary>
        /// Text typed into the open combo editor; cleared each time an editor is shown and used by
        /// EndEdit for typed columns only while IsEdit is true.
        /// </summary>
        private string result = string.Empty;
        /// <summary>
        /// Set by dgDimDom_CellClick just before BeginEdit so dgDimDom_EditingControlShowing makes
        /// the combo editable and preselects the value; reset there.
        /// </summary>
        private bool IsTyped = false;
        /// <summary>
        /// Typed dimension href mapped to the values offered in its drop-down; EndEdit appends
        /// newly typed values so they are offered on later clicks.
        /// </summary>
        private Dictionary<string, List<string>> globTypedDom = null;
        private LayoutEditorBL lytBl = new LayoutEditorBL();
        private TaxonomyManaging txm = new TaxonomyManaging();
        /// <summary>
        /// True when one of the layout's primary elements is a typed-axis default line item from
        /// the taxonomy; it turns on the rule that a row whose every cell reads "Total" cannot be
        /// edited, moved or deleted.
        /// </summary>
        private bool IsDefTypedAxPres = false;
        /// <summary>
        /// Text of the last clicked cell, or "" for a null cell, used to preselect the matching
        /// combo item.
        /// </summary>
        private string cellValue = "";
        /// <summary>
        /// True after the user types in the combo and false after picking an item, which tells
        /// EndEdit whether to keep the typed text or the committed cell value.
        /// </summary>
        private bool IsEdit = false;

        public AddTypedDomain(ref LayoutDetails lytDet, ref Excel.Worksheet ws, List<XsdElement> xelelst)
        {
            // Designer setup must come first so the grid exists; the screen initialisation then
            // creates dt, which has to be done before the grid is bound to it.
            InitializeComponent();

            // set Form title
            this.IntializeValuesCommon();

            currWs = ws;
            this.lyt = lytDet;

            _rowNo = CommonData._WORKBOOK.Application.ActiveCell.Row;
            InitizlizeTypedDomainScreen(lyt, ws, xelelst);

            // Rows are added only through the Add button, so the grid's empty new-row line is
            // hidden.
            dgDimDom.AllowUserToAddRows = false;

            // set data source
            dgDimDom.DataSource = dt;
            // Every column gets a width of 300, fill sizing and no sorting; an unsortable grid
            // keeps grid row order equal to table row order, which the move, delete and
            // sequence-number code relies on.
            for (int count = 0; count < dgDimDom.Columns.Count; count++)
            {
                dgDimDom.Columns[count].Width = 300;
                dgDimDom.Columns[count].SortMode = DataGridViewColumnSortMode.NotSortable;
                dgDimDom.Columns[count].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            }
            dgDimDom.Focus();
            // Attached after binding, so errors raised while the grid first binds are not routed
            // here.
            dgDimDom.DataError += new DataGridViewDataErrorEventHandler(dgDimDom_DataError);
        }

        /// <summary>
        /// Having any handler stops the grid from showing its default data-error dialog; errors
        /// such as a cell value missing from its combo list are ignored.
        /// </summary>
        private void dgDimDom_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
        }

        /// <summary>
        /// Loads everything the form needs, in this order: typed hrefs, layout dimensions and their
        /// order, saved typed members, the table columns, the current values from the sheet, and
        /// finally the flag for a default typed-axis line item.
        /// </summary>
        public void InitizlizeTypedDomainScreen(LayoutDetails lytDet, Excel.Worksheet ws, List<XsdElement> xelelst)
        {
            IsDefTypedAxPres = false;
            lstTypedDimHref = new List<string>();
            // Each XSD element id is turned into an href, keeping the input order.
            foreach (XsdElement xel in xelelst)
            {
                string href = txm.GetHrefById(xel.Id);
                lstTypedDimHref.Add(href);
            }

            // get List of Dimension and it's type members list in current search layout
            Dictionary<LabelHref, List<LabelHref>> dimdomlist = TypedMembers.GetimensionDomainListInLayout(currWs, lytDet);

            // Get dimension in order as per defined in layout
            globDimDoms = TypedMembers.SetDimensionOrderAccordingToLayout(currWs, ref lytDet, dimdomlist);

            // get saved typed domain from xml
            globTypedDom = TypedMembers.GetSavedTypedDomainFromXml(lstTypedDimHref);

            // create new data table
            dt = new DataTable();

            // Add typed dimension coloumn from saved layout info
            foreach (LabelHref en in globDimDoms.Keys)
            {
                DataColumn column = new DataColumn();
                column.Caption = LngLbl.Get(en.strLabel, CommonData._ToolLanguage);
                column.ColumnName = en.strLabel;
                dt.Columns.Add(column);
            }

            // Fills dt from the sheet by reference; a non-empty message means the read failed, so
            // it is shown and initialisation stops with IsDefTypedAxPres still false and no blank
            // row added.
            string msg = TypedMembers.GetTypedDomainValue(currWs, lytDet, ref dt);
            if (msg != string.Empty)
            {
                MsgBox.Show(msg, MessageBoxIcon.Error);
                return;
            }

            // For these two layouts, the first or the last sheet row is left out of the grid;
            // btnSave_Click subtracts the same row from its count and rebuilds sum formulas in
            // that row.
            if (CommonData.IsARIndebtednessLayout1(lytDet))
            {
                // delete first row
                if (dt.Rows.Count > 0)
                {
                    dt.Rows.RemoveAt(0);
                }
            }
            else if(CommonData.isARSectionE_ii(lytDet))
            {
                // delete last row
                if (dt.Rows.Count > 0)
                {
                    dt.Rows.RemoveAt(dt.Rows.Count - 1);
                }
            }

            // Is no typed domaim values found then set empty row
            if (dt.Rows.Count == 0)
            {
                // The table gets one blank row when none were read, so the user has a cell to
                // click.
                DataRow newRow1 = dt.NewRow();
                for (int i = 0; i < dt.Columns.Count; i++)
                {
                    newRow1[i] = null;
                }
                dt.Rows.Add(newRow1);
            }

            List<string> typedAxisItemsFromTax = txm.GetTypedAxisDefaultLineItems();

            // get current table and get new parent primary element map
            // This is to get all primary elements

            LayoutTaxonomy lytax = new LayoutTaxonomy(lyt);
            List<PrimaryElement> parentPE = new List<PrimaryElement>();

            // The primary-element placeholder decides where primary elements sit: read from the
            // left side when it runs vertically, otherwise from the top.
            Placeholder primposhldr = lytDet.GetPrecedencePlaceholder("#PRIM#");
            if (lyt.IsPlaceholderVertical(primposhldr))
            {
                parentPE = lytax.GetLeftPrimaryElements(ref currWs, primposhldr);
            }
            else
            {
                parentPE = lytax.GetTopPrimaryElements(ref currWs, primposhldr);
            }
            // The scan stops at the first primary element whose href is in the taxonomy's default
            // list.
            if (parentPE != null && parentPE.Count > 0)
            {
                foreach (PrimaryElement pe in parentPE)
                {
                    if (pe != null)
                    {
                        if (typedAxisItemsFromTax.Contains(pe.ElHref))
                        {
                            IsDefTypedAxPres = true;
                            break;
                        }
                    }
                }
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        // add new row (row get appended to last in data grid
        private void btnAdd_Click(object sender, EventArgs e)
        {
            // With exactly one whole row selected, the new row takes its index and pushes it down
            // (selected index 2 of 5 puts the new row at 2). Otherwise, with the Total rule on, it
            // goes before the last row (4 rows puts it at index 3, so the last row stays last); in
            // all other cases it is appended.
            int selinde = 0;

            // add new row, where all cell values are null
            DataRow newrow = dt.NewRow();
            for (int i = 0; i < dt.Columns.Count; i++)
            {
                newrow[i] = null;
            }


            DataGridViewSelectedRowCollection selRow = dgDimDom.SelectedRows;

            if (selRow != null && selRow.Count == 1)
            {
                selinde = selRow[0].Index;
                dt.Rows.InsertAt(newrow, selinde);
            }
            else if (IsDefTypedAxPres)
            {
                // append new row above "Total" , that is at last 2nd row from bottom
                if (dt.Rows.Count > 0)
                {
                    selinde = dt.Rows.Count - 1;
                    dt.Rows.InsertAt(newrow, selinde);
                }
                else
                {
                    dt.Rows.Add(newrow);
                }
            }
            else
            {
                dt.Rows.Add(newrow);
            }

            // set Sequence no
            for (int i = 0; i < dt.Columns.Count; i++)
            {
                foreach (LabelHref lbl in globDimDoms.Keys)
                {
                    // Grid column i is matched to table column i by header text, which assumes
                    // both are in the same order.
                    if (lbl.strLabel == dgDimDom.Columns[i].HeaderText && lbl.IsNumeric == true)
                    {
                        // set number
                        for (int j = 0; j < dt.Rows.Count; j++)
                        {
                            dt.Rows[j][i] = (j + 1).ToString("0000");
                        }
                        break;
                    }
                }
            }
            // Rebinding through null makes the grid regenerate its columns, so the width, sort and
            // fill settings are applied again below.
            dgDimDom.DataSource = null;
            dgDimDom.DataSource = dt;
            for (int count = 0; count < dgDimDom.Columns.Count; count++)
            {
                dgDimDom.Columns[count].Width = 300;
                dgDimDom.Columns[count].SortMode = DataGridViewColumnSortMode.NotSortable;
                dgDimDom.Columns[count].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            }
            dgDimDom.ClearSelection();
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            // Delete needs at least one selected cell; otherwise an information message is shown
            // and nothing changes.
            if (dgDimDom.SelectedCells.Count < 1)
            {
                MsgBox.Show(MessageResource.BP06_11_EM03, MessageBoxIcon.Information);
            }
            else
            {
                bool isDefaultMemberSelected = false;

                if (IsDefTypedAxPres)
                {
                    // Selected cells are scanned from last to first; if any of them belongs to a
                    // row where every column reads "Total" (case-insensitive), the whole delete is
                    // refused.
                    for (int i = dgDimDom.SelectedCells.Count - 1; i >= 0; i--)
                    {
                        DataGridViewRow row = dgDimDom.Rows[dgDimDom.SelectedCells[i].RowIndex];

                        if (row != null)
                        {
                            bool isAllRow = true;
                            for (int j = 0; j < dgDimDom.Columns.Count; j++)
                            {
                                if (Convert.ToString(row.Cells[j].Value).ToLower() != "Total".ToLower())
                                {
                                    isAllRow = false;
                                    break;
                                }
                            }
                            if (isAllRow == true)
                            {
                                isDefaultMemberSelected = true;
                                break;
                            }
                        }
                    }
                }

                if (isDefaultMemberSelected == true)
                {
                    MsgBox.Show(MessageResource.BP06_11_EM15, MessageBoxIcon.Hand);
                    dgDimDom.ClearSelection();
                    return;
                }

                string parentColno = string.Empty;
                // The active Excel cell's column letter selects the parent column: either that
                // column is a parent column itself, or its copy column, when it differs from the
                // active column, is one.
                string activeColno = CommonData._WORKBOOK.Application.ActiveCell.Column.Chr();

                // is parent Column
                if (iFile.iFileCore.Classes.SheetCustomization.IsParentColCheck(activeColno, currWs.Name, lyt.LayoutName))
                {
                    parentColno = activeColno;
                }
                else
                {
                    // is copy Column
                    string copycol = iFile.iFileCore.Classes.SheetCustomization.GetCopyColumn(activeColno, currWs.Name, lyt.LayoutName);
                    if (copycol != activeColno)
                    {
                        if (iFile.iFileCore.Classes.SheetCustomization.IsParentColCheck(copycol, currWs.Name, lyt.LayoutName))
                        {
                            parentColno = copycol;
                        }
                    }
                }

                // check if parent column and its value are in use
                if (!string.IsNullOrEmpty(parentColno))
                {
                    // Each selected value is checked against the parent column's use; one value in
                    // use stops the delete before anything is removed.
                    for (int i = 0; i < dgDimDom.SelectedCells.Count; i++)
                    {
                        string msg = iFile.iFileCore.Classes.SheetCustomization.IsParentCellValueInUse(parentColno, Convert.ToString(dgDimDom.SelectedCells[i].Value), currWs.Name, lyt.LayoutName);
                        // parent Column and its value are in use
                        if (!string.IsNullOrEmpty(msg))
                        {
                            MsgBox.Show(MessageResource.BP03_07_EM05, MessageBoxIcon.Information);
                            dgDimDom.ClearSelection();
                            return;
                        }
                    }
                }

                // Rows are removed only after the user answers Yes to the confirmation.
                if (MsgBox.Show(MessageResource.BP06_11_EM02, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    // Removes each row with a selected cell once, from the bottom up, so that removing a
                    // row does not shift the indices of rows still to be removed. The rows go from the
                    // bound table: under Mono the grid's RemoveAt leaves the table as it was.
                    foreach (int r in dgDimDom.SelectedCells.Cast<DataGridViewCell>().Select(c => c.RowIndex).Distinct().OrderByDescending(x => x).ToList())
                    {
                        dt.Rows.RemoveAt(r);
                    }
                    dgDimDom.ClearSelection();
                }
            }
        }

        private void dgDimDom_CellClick(object sender, System.Windows.Forms.DataGridViewCellEventArgs e)
        {
            // Clicks on row or column headers report index -1 and are ignored.
            if (e.RowIndex == -1 || e.ColumnIndex == -1)
            {
                return;
            }

            if (dgDimDom.Rows[e.RowIndex].Cells[e.ColumnIndex].Value == null)
            {
                cellValue = "";
            }
            else
            {
                cellValue = dgDimDom.Rows[e.RowIndex].Cells[e.ColumnIndex].Value.ToString();
            }
            rowIndex = e.RowIndex;

            // continue only when no whole row is selected
            if (dgDimDom.SelectedRows.Count > 0 || (e.RowIndex == -1 || e.ColumnIndex == -1))
            {
                return;
            }

            // With the Total rule on, a row where every cell reads "Total" never gets an editor.
            if (IsDefTypedAxPres)
            {
                DataGridViewRow row = dgDimDom.Rows[rowIndex];
                if (row != null)
                {
                    bool isAllRow = true;
                    for (int j = 0; j < dgDimDom.Columns.Count; j++)
                    {
                        if (Convert.ToString(row.Cells[j].Value).ToLower() != "Total".ToLower())
                        {
                            isAllRow = false;
                            break;
                        }
                    }
                    if (isAllRow == true)
                    {
                        return;
                    }
                }
            }

            // The handler is detached before the cell is swapped, so further clicks cannot rebuild
            // the cell while it is being edited; EndEdit, or the read-only branch below, attaches
            // it again.
            dgDimDom.CellClick -= new System.Windows.Forms.DataGridViewCellEventHandler(dgDimDom_CellClick);

            DataGridViewComboBoxCell oCell = new DataGridViewComboBoxCell();
            LabelHref lbl = new LabelHref();
            // The dimension is found by matching its label to the column header; if nothing
            // matches, lbl stays a default LabelHref.
            foreach (LabelHref en in globDimDoms.Keys)
            {
                if (en.strLabel == dgDimDom.Columns[e.ColumnIndex].HeaderText)
                {
                    lbl = en;
                    break;
                }
            }

            if (!lbl.IsTyped)
            {
                // for not typed domain
                if (globDimDoms[lbl].Count > 0)
                {
                    // set DataSource
                    oCell.ValueMember = "strLabel";
                    oCell.DisplayMember = "strLabel";
                    oCell.DataSource = globDimDoms[lbl];

                    dgDimDom.Rows[e.RowIndex].Cells.RemoveAt(e.ColumnIndex); // under Mono the indexer adds the cell beside the old one
                    dgDimDom.Rows[e.RowIndex].Cells.Insert(e.ColumnIndex, oCell);
                    dgDimDom.Rows[e.RowIndex].Cells[e.ColumnIndex].ReadOnly = false;

                    IsTyped = false;
                    dgDimDom.BeginEdit(false);
                }
            }
            else
            {
                // for typed domain
                // if is numeric then set readonly
                if (lbl.IsNumeric)
                {
                    dgDimDom.Rows[e.RowIndex].Cells[e.ColumnIndex].ReadOnly = true;
                    // A read-only cell opens no editor, so no EndEdit attaches the handler again.
                    if (!dgDimDom.BeginEdit(false))
                        dgDimDom.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(dgDimDom_CellClick);
                }
                else
                {
                    dgDimDom.Rows[e.RowIndex].Cells[e.ColumnIndex].ReadOnly = false;
                    // The dictionary indexer throws a KeyNotFoundException when the href has no
                    // saved entry.
                    List<string> lst = globTypedDom[lbl.strHref];
                    if (lst.Count > 0)
                    {
                        // An empty entry is put at position 0 of the shared list, so a blank can
                        // be picked and dgDimDom_EditingControlShowing can select index 0 for an
                        // empty cell; because the list itself is changed, later clicks find the
                        // entry already there.
                        if (!lst.Contains(""))
                        {
                            lst.Insert(0, "");
                        }
                        oCell.DataSource = null;
                        oCell.DataSource = lst;

                        // Set Cell
                        dgDimDom.Rows[e.RowIndex].Cells.RemoveAt(e.ColumnIndex); // under Mono the indexer adds the cell beside the old one
                        dgDimDom.Rows[e.RowIndex].Cells.Insert(e.ColumnIndex, oCell);
                    }

                    // With an empty list the cell stays a text cell but becomes editable;
                    // BeginEdit(true) opens the editor with its text selected.
                    IsTyped = true;
                    dgDimDom.BeginEdit(true);
                }
            }
        }

        private void btmUp_Click(object sender, EventArgs e)
        {
            // Moving needs exactly one whole row selected, and row 0 cannot move up.
            if (dgDimDom.SelectedRows.Count == 1)
            {
                // Get index of selected row
                int index = dgDimDom.SelectedRows[0].Index;

                if (index > 0)
                {

                    // get selected row from data table
                    DataRow _row = dt.Rows[index];

                    // With the Total rule on, a row where every cell reads "Total" is not moved.
                    if (IsDefTypedAxPres)
                    {
                        bool isAllRow = true;
                        for (int j = 0; j < dt.Columns.Count; j++)
                        {
                            if (Convert.ToString(_row[j]).ToLower() != "Total".ToLower())
                            {
                                isAllRow = false;
                                break;
                            }
                        }
                        if (isAllRow == true)
                        {
                            return;
                        }
                    }

                    // remove datatable
                    dgDimDom.DataSource = null;

                    // Get prev/above row
                    DataRow newrow = dt.Rows[index - 1];

                    // create new row
                    DataRow _newrow = dt.NewRow();

                    // The rows are swapped by copying the row above into a new row, removing the
                    // original and inserting the copy at the selected index. For index 3, row 2 is
                    // copied and removed, so the selected row drops to 2, and the copy goes to 3;
                    // the selection then follows to index 2.
                    for (int i = 0; i < dt.Columns.Count; i++)
                    {
                        _newrow[i] = newrow[i];
                    }

                    // move new rew 1 row down
                    dt.Rows.Remove(newrow);
                    dt.Rows.InsertAt(_newrow, index);

                    // Rebinding regenerates the columns, so their settings are applied again
                    // before the selection is set.
                    dgDimDom.DataSource = dt;
                    for (int count = 0; count < dgDimDom.Columns.Count; count++)
                    {
                        dgDimDom.Columns[count].Width = 300;
                        dgDimDom.Columns[count].SortMode = DataGridViewColumnSortMode.NotSortable;
                        dgDimDom.Columns[count].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                    }

                    dgDimDom.Rows[index - 1].Selected = true;
                }
            }

        }

        private void btnDown_Click(object sender, EventArgs e)
        {
            if (dgDimDom.SelectedRows.Count == 1)
            {
                // Get index of selected row
                int index = dgDimDom.SelectedRows[0].Index;

                // The last row cannot move down.
                if (index != dgDimDom.Rows.Count - 1)
                {

                    // get selected row from data table
                    DataRow _row = dt.Rows[index];

                    // With the Total rule on, neither the selected row nor the row below it may be
                    // a row where every cell reads "Total", so such a row always stays below the
                    // others.
                    if (IsDefTypedAxPres)
                    {
                        bool isAllRow = true;
                        for (int j = 0; j < dt.Columns.Count; j++)
                        {
                            if (Convert.ToString(_row[j]).ToLower() != "Total".ToLower())
                            {
                                isAllRow = false;
                                break;
                            }
                        }
                        if (isAllRow == true)
                        {
                            return;
                        }

                        // Get next row
                        DataRow newrow = dt.Rows[index + 1];

                        isAllRow = true;
                        for (int j = 0; j < dt.Columns.Count; j++)
                        {
                            if (Convert.ToString(newrow[j]).ToLower() != "Total".ToLower())
                            {
                                isAllRow = false;
                                break;
                            }
                        }
                        if (isAllRow == true)
                        {
                            return;
                        }
                    }

                    // remove datatable
                    dgDimDom.DataSource = null;

                    // Get next/below row
                    DataRow tmprow = dt.Rows[index + 1];

                    // create new row
                    DataRow _newrow = dt.NewRow();

                    // This is the mirror of the move up: the row below is copied, removed and
                    // reinserted at the selected index. For index 1, row 2's copy lands at 1 and
                    // the selected row ends at 2, which is then selected.
                    for (int i = 0; i < dt.Columns.Count; i++)
                    {
                        _newrow[i] = tmprow[i];
                    }

                    // move next row 1 row up
                    dt.Rows.Remove(tmprow);
                    dt.Rows.InsertAt(_newrow, index);

                    dgDimDom.DataSource = dt;
                    for (int count = 0; count < dgDimDom.Columns.Count; count++)
                    {
                        dgDimDom.Columns[count].Width = 300;
                        dgDimDom.Columns[count].SortMode = DataGridViewColumnSortMode.NotSortable;
                        dgDimDom.Columns[count].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                    }

                    dgDimDom.Rows[index + 1].Selected = true;
                }
            }
        }

        private void dgDimDom_CellEndEdit(object sender, System.Windows.Forms.DataGridViewCellEventArgs e)
        {
            if (e.RowIndex == -1 || e.ColumnIndex == -1)
            {
                return;
            }
            // BeginInvoke queues EndEdit to run after this event returns, so the cell swap happens
            // once the grid has finished ending the edit.
            dgDimDom.BeginInvoke(new delEndEdit(EndEdit), e.ColumnIndex, e.RowIndex);
        }

        private void dgDimDom_EditingControlShowing(object sender, System.Windows.Forms.DataGridViewEditingControlShowingEventArgs e)
        {
            // Only combo cells produce a ComboBox editor; text-cell editors skip all of this
            // except clearing result.
            ComboBox cbo = e.Control as ComboBox;
            result = string.Empty;

            if (cbo != null)
            {
                cbo.AutoCompleteMode = AutoCompleteMode.None;
                // A typed column uses an editable drop-down, so values outside the list can be
                // typed. An empty cell selects index 0, which is the blank entry added on click;
                // otherwise the text is set and the first item with equal text is selected.
                if (IsTyped)
                {
                    cbo.DropDownStyle = ComboBoxStyle.DropDown;
                    if (cellValue == "")
                    {
                        cbo.SelectedIndex = 0;
                    }
                    else
                    {
                        cbo.Text = cellValue;
                        for (int i = 0; i < cbo.Items.Count; i++)
                        {
                            if (cbo.Items[i].ToString() == cellValue)
                            {
                                cbo.SelectedIndex = i;
                                break;
                            }
                        }

                    }
                }

                cbo.FlatStyle = FlatStyle.Flat;
                IsTyped = false;

                // to get autocomplete text

                ((ComboBox)e.Control).TextUpdate -= new EventHandler(cmb_TextUpdate);
                ((ComboBox)e.Control).TextUpdate += new EventHandler(cmb_TextUpdate);

                ((ComboBox)e.Control).SelectedIndexChanged -= new EventHandler(cmb_SelectedIndexChanged);
                ((ComboBox)e.Control).SelectedIndexChanged += new EventHandler(cmb_SelectedIndexChanged);

            }
        }

        private void cmb_TextUpdate(object sender, EventArgs e)
        {
            // Typed text is kept, and IsEdit marks that typing happened after the last item pick.
            result = ((ComboBox)sender).Text.ToString();
            IsEdit = true;
        }

        private void cmb_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Picking an item after typing clears IsEdit, so EndEdit keeps the picked value rather
            // than the typed text.
            IsEdit = false;
        }

        private void EndEdit(int columnIndex, int rowIndex)
        {
            // The committed value is read as a string before the combo cell is replaced at the
            // same index by a plain text cell, so the grid shows text until the next click.
            DataGridViewTextBoxCell cell = new DataGridViewTextBoxCell();
            object obj = Convert.ToString(dgDimDom[columnIndex, rowIndex].Value);
            dgDimDom.Rows[rowIndex].Cells.RemoveAt(columnIndex); // under Mono the indexer adds the cell beside the old one
            dgDimDom.Rows[rowIndex].Cells.Insert(columnIndex, cell);

            LabelHref modu = new LabelHref();
            foreach (LabelHref en in globDimDoms.Keys)
            {
                if (en.strLabel == dgDimDom.Columns[columnIndex].HeaderText)
                {
                    modu = en;
                    break;
                }
            }

            // For a typed column the new cell gets the typed text only if the user typed last and
            // the text differs from the committed value: committed "A" and typed "Ab" gives "Ab".
            // Otherwise nothing is assigned.
            if (modu.IsTyped)
            {
                if (IsEdit)
                {
                    if (Convert.ToString(obj) != result)
                    {
                        cell.Value = result;
                    }
                }
            }
            else
            {
                // For an explicit column the committed value is copied to the new cell when it is
                // not empty.
                if (obj != null && Convert.ToString(obj) != string.Empty)
                {
                    cell.Value = obj.ToString();
                }
            }

            if (modu.strHref != null)
            {
                if (modu.IsTyped)
                {
                    // A non-empty typed value missing from its drop-down list is appended, so
                    // later clicks in this form offer it.
                    if (!string.IsNullOrEmpty(Convert.ToString(cell.Value)))
                    {
                        List<string> lst = globTypedDom[modu.strHref];
                        if (!lst.Contains(Convert.ToString(cell.Value)))
                        {
                            lst.Add(Convert.ToString(cell.Value));
                            globTypedDom.Remove(modu.strHref);
                            globTypedDom.Add(modu.strHref, lst);
                        }
                    }
                }
            }
            // The cell is made read-only again and the click handler re-armed, so only the next
            // click opens an editor; IsEdit is reset for that edit.
            dgDimDom[columnIndex, rowIndex].ReadOnly = true;
            dgDimDom.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(dgDimDom_CellClick);
            IsEdit = false;
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // Passed to the layout save; it becomes false only on the empty-table path.
            bool isBlank = true;

            // get current WS
            SheetDetails cwshldr = new SheetDetails(currWs.Name);
            if (cwshldr == null)
            {
                return;
            }

            // The grid's data source is the same table that the Add, Delete and move handlers
            // change.
            DataTable dt_1 = (DataTable)dgDimDom.DataSource;
            if (dt_1.Rows.Count == 0)
            {
                // An empty table only shows a message; nothing is saved and the form stays open.
                MsgBox.Show(MessageResource.BP06_11_EM01, MessageBoxIcon.Hand);
            }
            else
            {
                List<LayoutDetails> lstLtDet = lytBl.GetRelatedLayoutDetails(currWs.Name, lyt.LayoutIndex);

                if (CommonData._PackageName == "AR")
                {
                    // len counts sheet rows in the table placeholder, minus the sum-formula row
                    // for the two special layouts: StartRow 10 and EndRow 14 gives 5, or 4 for
                    // those layouts.
                    int len = lyt.TablePlaceholder.EndRow - lyt.TablePlaceholder.StartRow + 1;
                    if (CommonData.IsARIndebtednessLayout1(lyt))
                    {
                        len = len - 1;
                    }
                    else if (CommonData.isARSectionE_ii(lyt))
                    {
                        len = len - 1;
                    }

                    int enDimendRowCount = dt_1.Rows.Count;
                    // The table row count minus len is the number of sheet rows to insert (7 table
                    // rows against len 5 inserts 2); zero or less goes to the delete branch
                    // instead.
                    int datarowsCount = enDimendRowCount - len;
                    if (datarowsCount > 0)
                    {
                        // lock state of each column of the new rows
                        Dictionary<string, bool> columnLockState = new Dictionary<string, bool>();

                        int RowNo = lyt.TablePlaceholder.StartRow;
                        // Lock states are sampled from the first data row, one past StartRow when
                        // the sum row is on top. A column stays unlocked only if its cell is not a
                        // date, formula, text block, text drop-down or abstract cell.
                        if (CommonData.IsARIndebtednessLayout1(lyt))
                        {
                            ++RowNo;
                        }
                        for (int i = lyt.TablePlaceholder.StartCol.Asc(); i <= lyt.TablePlaceholder.EndCol.Asc(); i++)
                        {
                            string colNo = i.Chr();
                            if (CheckPrimaryElement.IsCurrentCellDate(colNo, RowNo, ref currWs) == false && CheckPrimaryElement.IsCurrentCellFormula(colNo, RowNo, ref currWs) == false &&
                                CheckPrimaryElement.IsCurrentCellTextBlock(colNo, RowNo, ref currWs) == false && CheckPrimaryElement.IsCurrentCellTextDropDown(colNo, RowNo, ref currWs) == false
                                 && CheckPrimaryElement.IsCurrentCellAbstract(colNo, RowNo, ref currWs) == false)
                            {
                                columnLockState.Add(colNo, false);
                            }
                            else
                            {
                                columnLockState.Add(colNo, true);
                            }
                        }

                        // Perform add row operation
                        for (int i = 0; i < datarowsCount; i++)
                        {
                            // Each pass inserts a copy of the first data row at EndRow + 1, or at
                            // EndRow for Section E(ii) so it lands above the sum row. For example,
                            // EndRow 14 inserts at 14 and pushes the sum row to 15.
                            int rno = lyt.TablePlaceholder.StartRow;
                            if (CommonData.IsARIndebtednessLayout1(lyt))
                            {
                                ++rno;
                            }

                            int endRno = lyt.TablePlaceholder.EndRow + 1;
                            if (CommonData.isARSectionE_ii(lyt))
                            {
                                --endRno;
                            }

                            Excel.Range selectedRow = currWs.Range[lyt.GetActualStartCol() + rno, Type.Missing].EntireRow;
                            Excel.Range endCell = currWs.Range[lyt.GetActualStartCol() + endRno, Type.Missing];

                            // insert a copy of the first data row
                            endCell.Insert(Excel.XlInsertShiftDirection.xlShiftDown, selectedRow.Copy(Type.Missing));

                            // EndRow grows with each inserted row, so the next pass and the
                            // formula rebuild see the new extent.
                            ++lyt.TablePlaceholder.EndRow;

                            // moidfy last col index

                            endRno = lyt.TablePlaceholder.EndRow;
                            if (CommonData.isARSectionE_ii(lyt))
                            {
                                endRno = endRno - 1;
                            }

                            // The #DOM# left placeholder column of the new row gets the next
                            // sequence number: len 5 and i 0 gives "0006".
                            Placeholder lheader = lyt.LeftPlaceholders().Find(p => p.PlaceholderId == "#DOM#");
                            Excel.Range cell = currWs.Range[lheader.StartCol + endRno, Type.Missing];
                            cell.Value2 = (len + i + 1).ToString("0000");
                            //set margin of added row
                            for (int s = lyt.TablePlaceholder.StartCol.Asc(); s <= lyt.TablePlaceholder.EndCol.Asc(); s++)
                            {
                                Excel.Range endRnoCell = currWs.Range[s.Chr() + endRno, Type.Missing];

                                endRnoCell.Borders[Excel.XlBordersIndex.xlDiagonalUp].LineStyle = Excel.XlLineStyle.xlLineStyleNone;
                                endRnoCell.Borders[Excel.XlBordersIndex.xlDiagonalDown].LineStyle = Excel.XlLineStyle.xlLineStyleNone;

                                if (!(bool)endRnoCell.Locked)
                                {
                                    endRnoCell.Value2 = null;
                                }
                                else if (Convert.ToBoolean(endRnoCell.HasFormula) == false)
                                {
                                    endRnoCell.Value2 = null;
                                }
                                endRnoCell.Locked = columnLockState[s.Chr()];
                            }

                            string strReportName = FilingInformationElementData.GetValue(FilingInfoConstant.ReportNameElement);
                            // Indebtedness layout 1 also clears columns from three past the
                            // table's end column up to its last currency column in the new last
                            // row, keeping only locked formulas.
                            if (CommonData.IsARIndebtednessLayout1(lyt))
                            {
                                int startColumnCorrection = lyt.TablePlaceholder.EndCol.Asc() + 3;
                                int endColumnCorrection = CommonData.getLastColumnOfCurrencyForSectionCLayout1(lyt, currWs);

                                for (int s = startColumnCorrection; s <= endColumnCorrection; s++)
                                {
                                    Excel.Range endRnoCell = currWs.Range[s.Chr() + lyt.TablePlaceholder.EndRow, Type.Missing];

                                    endRnoCell.Borders[Excel.XlBordersIndex.xlDiagonalUp].LineStyle = Excel.XlLineStyle.xlLineStyleNone;
                                    endRnoCell.Borders[Excel.XlBordersIndex.xlDiagonalDown].LineStyle = Excel.XlLineStyle.xlLineStyleNone;

                                    if (!(bool)endRnoCell.Locked)
                                    {
                                        endRnoCell.Value2 = null;
                                    }
                                    else if (Convert.ToBoolean(endRnoCell.HasFormula) == false)
                                    {
                                        endRnoCell.Value2 = null;
                                    }
                                }
                            }

                            // reload layout and copy columns of the new row
                            SheetEditorBL bl = new SheetEditorBL();
                            SheetDetails sd = bl.GetSheetDetails(currWs.Name, true, true);
                            lyt = sd.Layouts.Find(p => p.LayoutName == lyt.LayoutName);

                            if (lyt != null)
                            {
                                for (int s = lyt.TablePlaceholder.StartCol.Asc(); s <= lyt.TablePlaceholder.EndCol.Asc(); s++)
                                {
                                    iFile.iFileCore.Classes.SheetCustomization.CheckAndCopyColumn(currWs.Name, lyt.LayoutName, s.Chr());
                                }
                            }
                            iFile.iFileCore.Classes.SheetCustomization.LockChildColumns(currWs.Name, lyt);
                        }

                    }
                    else
                    {
                        List<int> rowsToDelete = new List<int>();

                        // The sheet's domain rows are read and trimmed by the same first or last
                        // row as at load. Each sheet row whose domain matches no value in the
                        // table's first column is marked for deletion; for Indebtedness layout 1,
                        // the text before the first comma also counts, so "X,Y" matches "X".
                        List<TypedDimLayoutData> lstDom = TypedMembers.GetLayoutDomain(currWs, lyt);

                        if (CommonData.IsARIndebtednessLayout1(lyt))
                        {
                            lstDom.RemoveAt(0);
                        }
                        else if(CommonData.isARSectionE_ii(lyt))
                        {
                            lstDom.RemoveAt(lstDom.Count - 1);
                        }

                        foreach (var dim in lstDom)
                        {
                            bool isFound = false;
                            for (int i = 0; i < dt_1.Rows.Count; i++)
                            {
                                string domValue = Convert.ToString(dt_1.Rows[i][0]);
                                if (dim.strDom == domValue)
                                {
                                    isFound = true;
                                    break;
                                }
                                else
                                {
                                    if (CommonData.IsARIndebtednessLayout1(lyt))
                                    {
                                        if (dim.strDom.Split(',')[0] == domValue)
                                        {
                                            isFound = true;
                                            break;
                                        }
                                    }
                                }
                            }
                            if (isFound == false)
                            {
                                rowsToDelete.Add(dim.primData[0].Row);
                            }
                        }

                        // delete from the bottom up
                        rowsToDelete.Reverse();
                        foreach (int rno in rowsToDelete)
                        {
                            Excel.Range selectedRow = currWs.Range[lyt.GetActualStartCol() + rno, Type.Missing].EntireRow;
                            selectedRow.Delete(Excel.XlDeleteShiftDirection.xlShiftUp);

                            --lyt.TablePlaceholder.EndRow;
                        }
                    }

                    // rebuild total formulas
                    if (CommonData.IsARIndebtednessLayout1(lyt))
                    {
                        // For Indebtedness layout 1, each column whose StartRow cell has interior
                        // color index 37 gets a sum of the rows below it. With column C and rows
                        // 10 to 13 the formula is "=C11+C12+C13".
                        for (int col = lyt.TablePlaceholder.StartCol.Asc(); col <= lyt.TablePlaceholder.EndCol.Asc(); col++)
                        {
                            string formula = "=";
                            Excel.Range totalCell = currWs.Range[col.Chr() + lyt.TablePlaceholder.StartRow, Type.Missing];
                            if (Convert.ToInt32(totalCell.Interior.ColorIndex) == 37)
                            {
                                for (int r = lyt.TablePlaceholder.StartRow + 1; r <= lyt.TablePlaceholder.EndRow; r++)
                                {
                                    formula = formula + col.Chr() + r;
                                    if (r < lyt.TablePlaceholder.EndRow)
                                    {
                                        formula = formula + "+";
                                    }
                                }
                                currWs.Range[col.Chr() + lyt.TablePlaceholder.StartRow, Type.Missing].Value2 = formula;
                            }
                        }
                    }
                    else if (CommonData.isARSectionE_ii(lyt))
                    {
                        // For Section E(ii) the sum sits in EndRow and covers StartRow to EndRow -
                        // 1: with StartRow 10 and EndRow 14, C14 gets "=C10+C11+C12+C13".
                        for (int col = lyt.TablePlaceholder.StartCol.Asc(); col <= lyt.TablePlaceholder.EndCol.Asc(); col++)
                        {
                            string formula = "=";
                            Excel.Range totalCell = currWs.Range[col.Chr() + lyt.TablePlaceholder.EndRow, Type.Missing];
                            if (Convert.ToInt32(totalCell.Interior.ColorIndex) == 37)
                            {
                                for (int r = lyt.TablePlaceholder.StartRow; r <= lyt.TablePlaceholder.EndRow - 1; r++)
                                {
                                    formula = formula + col.Chr() + r;
                                    if (r < lyt.TablePlaceholder.EndRow - 1)
                                    {
                                        formula = formula + "+";
                                    }
                                }
                                currWs.Range[col.Chr() + lyt.TablePlaceholder.EndRow, Type.Missing].Value2 = formula;
                            }
                        }
                    }
                }
                else
                {
                    bool dimIsEnum65 = false;
                    // Set for a consolidated report whose extended link is in the company-only
                    // list and where any related layout has the nature-of-report dimension.
                    if (CommonData._NatureofReport == "Consolidated")
                    {
                        if (CommonData._APPCONFIG.OnlyCompanyElr.Contains(cwshldr.ExtendedLink.ElrPart()))
                        {
                            if (lstLtDet != null && lstLtDet.Count > 0)
                            {
                                int nature_x;
                                for (int i = 0; i < lstLtDet.Count; i++)
                                {
                                    LayoutDetails ltDet = lstLtDet[i];
                                    if (GroupCompanyEditor.IsNatureOfReportDimensionPresent(ltDet, currWs, out nature_x))
                                    {
                                        dimIsEnum65 = true;
                                        break;
                                    }
                                }
                            }
                        }
                    }

                    // For an empty table, the layout is reset from the dimensions and saved with
                    // isBlank false into each related layout; this path returns before the xml
                    // write.
                    if (dt_1.Rows.Count == 0)
                    {
                        isBlank = false;
                        dt_1 = TypedMembers.ResetTypedDomainLayout(currWs, lyt, this.globDimDoms);
                        if (dt_1.Rows.Count != 0)
                        {
                            lstLtDet.Reverse();
                            for (int i = 0; i < lstLtDet.Count; i++)
                            {
                                this.lyt = lstLtDet[i];
                                TypedMembers.SaveTypedDimensionDomainInLayout(currWs, lyt, dt_1, this.globDimDoms, lstTypedDimHref, true, isBlank, null);
                            }
                            this.Close();
                        }
                        return;
                    }
                    else
                    {
                        // Every cell is rewritten as its string form, so DBNull values become
                        // empty strings before validation and saving.
                        for (int i = 0; i < dt_1.Rows.Count; i++)
                        {
                            for (int j = 0; j < dt_1.Columns.Count; j++)
                            {
                                if (Convert.ToString(dt_1.Rows[i][j]) != null)
                                {
                                    string strVal = Convert.ToString(dt_1.Rows[i][j]);
                                    dt_1.Rows[i][j] = strVal;
                                }
                            }
                        }

                        // A duplicate-member message aborts the save and leaves the form open.
                        string strMsg = TypedMembers.ValidateDuplicateTyepedDomainLabel(ref dt_1, this.globDimDoms);
                        if (strMsg != string.Empty)
                        {
                            MsgBox.Show(strMsg, MessageBoxIcon.Hand);
                            return;
                        }
                        else
                        {
                            // The related layouts are reversed in place and each gets the same
                            // table, so lyt ends as the first layout of the original list.
                            lstLtDet.Reverse();
                            for (int i = 0; i < lstLtDet.Count; i++)
                            {
                                this.lyt = lstLtDet[i];
                                TypedMembers.SaveTypedDimensionDomainInLayout(currWs, lyt, dt_1, this.globDimDoms, lstTypedDimHref, true, isBlank, null);
                            }
                        }
                    }
                }

                // Child tables are relinked after both the AR and the non-AR paths.
                iFile.iFileCore.Classes.SheetCustomization.CheckAndLinkChildTable(currWs.Name);

                #region Save dimension in xml

                // Typed members are collected from the saved table, not from the drop-down lists,
                // before they are written to xml.
                Dictionary<string, List<string>> lstTypDom = TypedMembers.GetTypedDomainFromLayout(globDimDoms, dt_1);

                TypedMembers.SaveTypedDomainXml(lstTypDom);
                this.Close();
                #endregion
            }
        }
        private void btnExportToExcel_Click(object sender, EventArgs e)
        {
            ActionExportToExcel exp = new ActionExportToExcel();
            // Exports this form's grid content to Excel.
            exp.ExportToExcel(this, true, true);
        }

        private void dgDimDom_KeyDown(object sender, KeyEventArgs e)
        {
            // The Delete key removes every row with a selected cell, bottom up, after
            // confirmation. It skips the Total-row and parent-column checks done by
            // btnDelete_Click.
            if (e.KeyCode == Keys.Delete)
            {
                if (dgDimDom.SelectedCells.Count < 1)
                {
                    MsgBox.Show(MessageResource.BP06_11_EM03, MessageBoxIcon.Information);
                }
                else
                {
                    if (MsgBox.Show(MessageResource.BP06_11_EM02, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        foreach (int r in dgDimDom.SelectedCells.Cast<DataGridViewCell>().Select(c => c.RowIndex).Distinct().OrderByDescending(x => x).ToList())
                        {
                            dt.Rows.RemoveAt(r);
                        }
                        // Column settings are reapplied; the grid is not rebound here.
                        for (int count = 0; count < dgDimDom.Columns.Count; count++)
                        {
                            dgDimDom.Columns[count].Width = 300;
                            dgDimDom.Columns[count].SortMode = DataGridViewColumnSortMode.NotSortable;
                            dgDimDom.Columns[count].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                        }
                        dgDimDom.ClearSelection();
                    }
                }
            }
        }

        private void AddTypedDomain_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is on, so Alt+A and Alt+D reach the form even while the grid has focus;
            // the handlers do not read their arguments, so null is passed.
            if (e.Alt == true && e.KeyCode == Keys.A)
            {
                btnAdd_Click(null, null);
            }
            else if (e.Alt == true && e.KeyCode == Keys.D)
            {
                btnDelete_Click(null, null);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // detach unhandled events.
            iFile.iFileCustom.Utility.CommonUtil.DetachEvents(this);

            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Signature used to queue EndEdit through BeginInvoke from dgDimDom_CellEndEdit.
        /// </summary>
        private delegate void delEndEdit(int columnIndex, int rowIndex);
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.dgDimDom = new System.Windows.Forms.DataGridView();
            this.btnClose = new System.Windows.Forms.Button();
            this.btnDelete = new System.Windows.Forms.Button();
            this.btnAdd = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel5 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.dgDimDom)).BeginInit();
            this.panel1.SuspendLayout();
            this.panel5.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // dgDimDom
            // 
            this.dgDimDom.AllowUserToDeleteRows = false;
            this.dgDimDom.AllowUserToResizeRows = false;
            this.dgDimDom.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgDimDom.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgDimDom.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.dgDimDom.Location = new System.Drawing.Point(0, 0);
            this.dgDimDom.Name = "dgDimDom";
            this.dgDimDom.Size = new System.Drawing.Size(668, 331);
            this.dgDimDom.TabIndex = 41;
            this.dgDimDom.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgDimDom_CellEndEdit);
            this.dgDimDom.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgDimDom_CellClick);
            this.dgDimDom.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.dgDimDom_EditingControlShowing);
            this.dgDimDom.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dgDimDom_KeyDown);
            // 
            // btnClose
            // 
            this.btnClose.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(161)))), ((int)(((byte)(47)))));
            this.btnClose.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnClose.ForeColor = System.Drawing.Color.White;
            this.btnClose.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnClose.Location = new System.Drawing.Point(88, 0);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(85, 34);
            this.btnClose.TabIndex = 38;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = false;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.BackColor = System.Drawing.Color.FromArgb(191, 161, 47);
            this.btnDelete.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnDelete.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnDelete.ForeColor = System.Drawing.Color.White;
            this.btnDelete.Location = new System.Drawing.Point(87, 0);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(85, 34);
            this.btnDelete.TabIndex = 50;
            this.btnDelete.Text = "Delete";
            this.btnDelete.UseVisualStyleBackColor = false;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // btnAdd
            // 
            this.btnAdd.BackColor = System.Drawing.Color.FromArgb(191, 161, 47);
            this.btnAdd.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnAdd.ForeColor = System.Drawing.Color.White;
            this.btnAdd.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnAdd.Location = new System.Drawing.Point(1, 0);
            this.btnAdd.Margin = new System.Windows.Forms.Padding(2);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(85, 34);
            this.btnAdd.TabIndex = 42;
            this.btnAdd.Text = "Add";
            this.btnAdd.UseVisualStyleBackColor = false;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnSave
            // 
            this.btnSave.BackColor = System.Drawing.Color.FromArgb(191, 161, 47);
            this.btnSave.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnSave.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSave.ForeColor = System.Drawing.Color.White;
            this.btnSave.Location = new System.Drawing.Point(2, 0);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(85, 34);
            this.btnSave.TabIndex = 51;
            this.btnSave.Text = "Save";
            this.btnSave.UseVisualStyleBackColor = false;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.panel5);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(668, 34);
            this.panel1.TabIndex = 52;
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.btnDelete);
            this.panel5.Controls.Add(this.btnAdd);
            this.panel5.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel5.Location = new System.Drawing.Point(494, 0);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(174, 34);
            this.panel5.TabIndex = 53;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.panel4);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(0, 365);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(668, 34);
            this.panel2.TabIndex = 53;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.btnClose);
            this.panel4.Controls.Add(this.btnSave);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel4.Location = new System.Drawing.Point(492, 0);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(176, 34);
            this.panel4.TabIndex = 54;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.dgDimDom);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(0, 34);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(668, 331);
            this.panel3.TabIndex = 54;
            // 
            // AddTypedDomain
            // 
            this.AcceptButton = this.btnSave;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(668, 399);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AddTypedDomain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.AddTypedDomain_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.dgDimDom)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel5.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Grid bound to dt; user row deletion is off, so rows leave only through the delete
        /// handlers.
        /// </summary>
        private System.Windows.Forms.DataGridView dgDimDom;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.Button btnDelete;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Panel panel5;
    }
}
