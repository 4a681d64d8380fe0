/*
 * A Windows Forms dialog edits the dimension–domain pairs stored for one row or one column of a
 * table laid out on an Excel worksheet, chosen by the type string passed to GetInstance. On
 * opening it lists the first standard label of each taxonomy dimension, and ReadDomainElements
 * parses any text already in the table's domain cell into dataForGrid, which PopulateGrid sorts
 * and binds to the grid. Picking a dimension fills the domain list, and Add To List appends the
 * selected pair. Apply, Remove and Clear All find the table placeholder through
 * RightClickPopup.GetPlaceholderLayoutForActiveCell and write the domain cell for that row (left
 * domain column) or column (top domain row). SetDomainString builds that text from the grid's
 * rows, not from dataForGrid, so the grid must be rebound before it runs.
 */
using iFile.Classes;
using iFile.Package;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using TaxonomyLoader;
using Microsoft.Office.Interop.Excel;
using System.Text.RegularExpressions;
using Placeholder = iFile.iFileCore.Classes.Placeholder;

namespace iFile.ProjectCreator
{
    /// <summary>
    /// This form is used for associating dimensions with domains. You need to select a
    /// cell and thereafter you can associate dimensions to it.
    /// </summary>
    public class Add_Domain_Combinations : Form
    {
        #region Members 

        /// <summary>
        /// takes the form instance. Is used in singleton pattern.
        /// </summary>
        public static Add_Domain_Combinations frmObj = null;

        /// <summary>
        /// Datasource of the dataGridView to which selected combinations 
        /// are added.
        /// </summary>
        private List<DataGridHelper> dataForGrid = new List<DataGridHelper>();

        /// <summary>
        /// List of all dimension hrefs in the project
        /// </summary>
        private List<string> dimHrefLst = new List<string>();

        /// <summary>
        /// List of all definition arcs in the project
        /// </summary>
        private List<DefinitionArc> allDefArc = new List<DefinitionArc>();

        /// <summary>
        /// TaxonomyManager object for getting Taxonomy element details.
        /// </summary>
        private TaxonomyManaging txm = new TaxonomyManaging();

        /// <summary>
        /// Holds the type of combinations that need to be associated to a table.
        /// </summary>
        private string _setDomComType = "";

        /// <summary>
        /// current worksheet which contains the table, and the placeholder
        /// of which is selected and active.
        /// </summary>
        private Worksheet _currWs = null;

        /// <summary>
        /// list of all dimensions in the project
        /// </summary>
        private List<LabelArc> allLblArc = new List<LabelArc>();

        /// <summary>
        /// Layout details of the table
        /// </summary>
        private LayoutDetails lyt = null;

        /// <summary>
        /// the value is passed to the property grid and displays the
        /// label of the dimension/domains
        /// </summary>
        private ReadOnlyPropertyGrid propertyGrid1 = new ReadOnlyPropertyGrid();

        #endregion Members 

        #region Constructors

        /// <summary>
        /// overloaded constructor. Sets the controls.
        /// </summary>
        /// <param name="domComType"></param>
        public Add_Domain_Combinations(String domComType, LayoutDetails LytDt)
        {
            // InitializeComponent must run first, because LoadControls binds lsbxDim and adds the
            // property grid to gridPnl, and ReadDomainElements fills the grid, and all of these
            // controls are created there.
            InitializeComponent();

            // Kept for SetDomainString, which passes this field by ref to
            // GetPlaceholderLayoutForActiveCell, so the layout found for the active cell may
            // replace it.
            lyt = LytDt;

            // Compared against SetDomRow, SetDomCol and SetDomCell in the switches below; with any
            // other value, reading, writing and clearing all do nothing.
            this._setDomComType = domComType;

            LoadControls();
            //set and get the dimension and domain combinations of the particuler
            //cell
            ReadDomainElements();
        }

        #endregion

        /// <summary>
        /// returns the instance of this form
        /// </summary>
        /// <param name="domComType"></param>
        /// <returns></returns>
        public static Add_Domain_Combinations GetInstance(String domComType, LayoutDetails LytDt)
        {
            // Only one dialog is kept in the static frmObj: a call while one exists closes it and
            // builds a fresh form, so the new type and layout take effect and the old grid
            // contents are dropped. The form is not shown here; the caller displays it.
            if (frmObj == null)
            {
                frmObj = new Add_Domain_Combinations(domComType, LytDt);
                return frmObj;
            }
            else
            {
                frmObj.Close();
                frmObj = new Add_Domain_Combinations(domComType, LytDt);
                return frmObj;
            }
        }

        #region Methods

        /// <summary>
        /// loads all the controls
        /// </summary>
        private void LoadControls()
        {
            // Every dimension href in the taxonomy; the loop keeps one LabelArc per dimension, and
            // the FromHref of the LabelArc picked from lsbxDim is what later identifies the
            // dimension in the stored string.
            dimHrefLst = txm.GetAllDimensionElements();

            foreach (String href in dimHrefLst)
            {
                // Takes the first standard label of each dimension and skips a dimension that has
                // none.
                List<LabelArc> dimLbls = txm.GetLabelArcs("", href, "http://www.xbrl.org/2003/role/label");
                if (dimLbls.Count > 0)
                    allLblArc.Add(dimLbls[0]);
            }

            // The active cell of the active sheet when the dialog opens fixes the cell shown in
            // txtCurCell until Get is pressed.
            int col = (CommonData._WORKBOOK.ActiveSheet as Worksheet).Application.ActiveCell.Column;
            int row = (CommonData._WORKBOOK.ActiveSheet as Worksheet).Application.ActiveCell.Row;

            // Sorted by label text before binding, and kept sorted in allLblArc so that clearing
            // the dimension filter restores the same order.
            allLblArc = allLblArc.OrderBy(p => p.LabelValue).ToList();
            lsbxDim.DisplayMember = "LabelValue";
            lsbxDim.DataSource = allLblArc;

            // The column number goes through the Chr extension and the row number is appended;
            // SetDomainString later splits this text back into leading letters and trailing
            // digits.
            txtCurCell.Text = col.Chr() + row;
            txtCurCell.Enabled = false;

            //add property grid to the group control.
            gridPnl.Controls.Add(propertyGrid1);
            propertyGrid1.HelpVisible = false;
            propertyGrid1.Dock = DockStyle.Bottom;
            propertyGrid1.ReadOnly = true;
            propertyGrid1.ToolbarVisible = false;
            propertyGrid1.Height = 150;

            // The designer title names rows, so only the column type needs a new title; SetDomCell
            // keeps the row title.
            if (_setDomComType == "SetDomCol")
            {
                this.Text = "Set Domain Combination For Column";
            }
        }

        /// <summary>
        /// dimension list selected index changed event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmbDim_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// filters the domain list
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtFilter_TextChanged(object sender, EventArgs e)
        {
            // Filters the domains of the currently selected dimension held in allDefArc, not the
            // sorted list shown in lsbxDom.
            String _filter = txtFilter.Text;

            // With an empty filter allDefArc is rebound whole; since lsbxDim_SelectedIndexChanged
            // stores allDefArc before sorting, the list then appears in the order the taxonomy
            // returned, not by label.
            if (_filter.Length == 0)
            {
                // Setting DataSource to null first makes the ListBox rebind even when the same
                // list reference is assigned again.
                lsbxDom.DataSource = null;
                lsbxDom.DataSource = allDefArc;
                lsbxDom.DisplayMember = "DisplayLabel";
                // Clears the selection so no domain is preselected; lsbxDom_SelectedIndexChanged
                // leaves the property grid empty when it runs for index -1.
                lsbxDom.SelectedIndex = -1;
            }
            else
            {
                // Matching is case-insensitive and every space-separated word must occur in the
                // label, in any order: "CASH EQ" keeps "Cash and cash equivalents" but drops
                // "Cash". Repeated spaces give empty words, which every label contains, so they
                // change nothing.
                _filter = _filter.ToUpper();

                List<String> splitWords = _filter.Split(' ').ToList();

                List<DefinitionArc> filteredDefArc = allDefArc;

                foreach (var spls in splitWords)
                {
                    // Each pass narrows the previous result, so the words combine as AND; FindAll
                    // returns a new list, leaving allDefArc itself unchanged.
                    filteredDefArc = filteredDefArc.FindAll(p => p.DisplayLabel.ToUpper().Contains(spls));
                }

                lsbxDom.DataSource = null;
                lsbxDom.DataSource = filteredDefArc;
                lsbxDom.DisplayMember = "DisplayLabel";
                lsbxDom.SelectedIndex = -1;
            }
        }

        /// <summary>
        /// adds an entry to dgrview based on selection made from dim/dom
        /// list boxes.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnAddToGrid_Click(object sender, EventArgs e)
        {
            // Duplicates are judged by the dimension's label text, so this button refuses a second
            // row whose label matches, even when two different dimensions share that label.
            bool alreadyPresent = false;
            LabelArc dimension = lsbxDim.SelectedValue as LabelArc;

            if (dimension == null)
            {
                MessageBox.Show("Please select dimension from dimension list");
            }
            else
            {
                if (dataForGrid.Count > 0)
                {
                    foreach (DataGridHelper dimArc in dataForGrid)
                    {
                        if (dimArc.Dimensions == dimension.LabelValue)
                        {
                            alreadyPresent = true;
                            break;
                        }
                    }

                    if (alreadyPresent)
                    {
                        MessageBox.Show((lsbxDim.SelectedValue as LabelArc).LabelValue +
                                            " is already added.You can not add duplicate dimensions");
                        return;
                    }
                }

                // PopulateGrid(false) appends the pair only when a domain is also selected; with
                // no domain selected it just rebinds the grid, and nothing is added with no
                // message.
                PopulateGrid(false);
            }
        }

        /// <summary>
        /// populates the datagridview with the items added to list.
        /// 
        /// if forReading is true then, directly the dataForGrid variable
        /// is used to populate the grid, because in that case the list is directly 
        /// populated from the worksheet
        /// 
        /// if forReading is false then, we are adding elements to the list.
        /// hence, we need to create a new DataGridHelper yype variable and
        /// add it to dataForGrid
        /// </summary>
        private void PopulateGrid(bool forReading)
        {
            // Unbinding first lets the grid take up the list that is rebuilt and replaced below.
            dGrVwDimDomComb.DataSource = null;

            DataGridHelper dgDt = new DataGridHelper();

            // false appends the current list-box selection; true shows dataForGrid as it stands,
            // as used after reading from the sheet, removing rows or pressing Get.
            if (!forReading)
            {
                if (lsbxDom.SelectedItem != null)
                {
                    List<DataGridHelper> addToDgHt = new List<DataGridHelper>();

                    dgDt.Dimension = lsbxDim.SelectedValue as LabelArc;
                    dgDt.Domain = lsbxDom.SelectedItem as DefinitionArc;

                    dgDt.Dimensions = dgDt.Dimension.LabelValue;
                    dgDt.Domains = dgDt.Domain.DisplayLabel;

                    addToDgHt.Add(dgDt);

                    dataForGrid.AddRange(addToDgHt);
                }
            }

            // OrderBy produces a new list, so dataForGrid is replaced on every call; rows whose
            // dimension had no label have null Dimensions and sort ahead of the others.
            dataForGrid = dataForGrid.OrderBy(p => p.Dimensions).ToList();

            dGrVwDimDomComb.DataSource = dataForGrid;

            // Columns are named after DataGridHelper's properties: the LabelArc and DefinitionArc
            // objects stay in hidden columns so SetDomainString can read them back by name, while
            // only the two label strings are shown.
            dGrVwDimDomComb.Columns["Dimension"].Visible = false;
            dGrVwDimDomComb.Columns["Domain"].Visible = false;

            dGrVwDimDomComb.Columns["Dimensions"].ReadOnly = true;
            dGrVwDimDomComb.Columns["Domains"].ReadOnly = true;

            // Header sorting is turned off, leaving the order set by the OrderBy above.
            dGrVwDimDomComb.Columns["Dimensions"].SortMode = DataGridViewColumnSortMode.NotSortable;
            dGrVwDimDomComb.Columns["Domains"].SortMode = DataGridViewColumnSortMode.NotSortable;
        }

        /// <summary>
        /// sets the domain string 
        /// </summary>
        public void SetDomainString()
        {
            Placeholder ph = null;
            String col = "";
            int row = 0;

            // When this lookup succeeds it fills col, row, ph and lyt by reference; lyt here is
            // the field, so the layout found for the active cell can replace the one given to the
            // constructor.
            if (RightClickPopup.GetPlaceholderLayoutForActiveCell(ref col, ref row, ref ph, ref lyt))
            {
                // The cell in txtCurCell, not the active cell, picks the target: the pattern takes
                // the leading letters as the column and the following digits as the row, so "D12"
                // gives col "D" and row 12, overriding the values from the lookup.
                if (txtCurCell.Text != null || txtCurCell.Text == "")
                {
                    Regex reg = new Regex("(?<Alpha>[a-zA-Z]*)(?<Numeric>[0-9]*)");
                    Match mt = reg.Match(txtCurCell.Text);
                    col = mt.Groups["Alpha"].Value;
                    row = Convert.ToInt32(mt.Groups["Numeric"].Value);
                }

                String cmb = "";

                List<DomainElement> domList = new List<DomainElement>();
                // Pairs are read from the grid rows rather than from dataForGrid, so callers must
                // rebind the grid first, as btnRemoveComb_Click does with PopulateGrid(true).
                for (int i = 0; i < dGrVwDimDomComb.Rows.Count; i++)
                {
                    LabelArc dimensionArc = dGrVwDimDomComb.Rows[i].Cells["Dimension"].Value as LabelArc;
                    DefinitionArc dominArc = dGrVwDimDomComb.Rows[i].Cells["Domain"].Value as DefinitionArc;

                    // Rows read from the sheet whose dimension label or domain could not be found
                    // hold nulls and are left out, so writing back drops those pairs from the
                    // cell.
                    if (dimensionArc == null || dominArc == null)
                        continue;

                    DomainElement domEle = new DomainElement();
                    // The dimension is stored as the label arc's FromHref and the domain as the
                    // definition arc's ToHref; ReadDomainElements resolves these same two hrefs
                    // back into arcs.
                    domEle.DimHref = dimensionArc.FromHref;
                    domEle.DomHref = dominArc.ToHref;

                    domList.Add(domEle);
                }

                cmb = DomainElement.GetDomainString(domList);

                // SetDomRow writes into the left domain column on the chosen row and SetDomCol
                // into the top domain row of the chosen column; if GetLeftDomainCol returned "B"
                // and row were 12, the address would be "B12". SetDomCell writes nothing.
                switch (_setDomComType)
                {
                    case "SetDomRow":
                        (CommonData._WORKBOOK.ActiveSheet as Worksheet).Range[lyt.GetLeftDomainCol() + row].Value2 = cmb;
                        break;

                    case "SetDomCol":
                        (CommonData._WORKBOOK.ActiveSheet as Worksheet).Range[col + lyt.GetTopDomainRow() ].Value2 = cmb;
                        break;

                    case "SetDomCell":
                        break;
                }
            }
            else
            {
                // When the lookup fails but a placeholder was still returned, no message is shown
                // and nothing is written.
                if (ph == null)
                    MessageBox.Show("Please Select the Table Placeholder Cell of iFile Sheet.");
            }
        }

        /// <summary>
        /// returns the string range if the cell has a name attached to it
        /// </summary>
        /// <returns></returns>
        private String GetNameRange()
        {
            String addNm = "";

            foreach (var nam in _currWs.Names)
            {
                if (nam != null)
                {
                    try
                    {
                        Microsoft.Office.Interop.Excel.Range rng = (nam as Microsoft.Office.Interop.Excel.Name).RefersToRange;

                        if (rng.Row == (_currWs.Application.ActiveCell.Row) &&
                            rng.Column.Chr() == _currWs.Application.ActiveCell.Column.Chr())
                        {
                            addNm = (nam as Microsoft.Office.Interop.Excel.Name).Name.Split('!')[1];
                            break;
                        }
                    }
                    catch { }
                }
            }

            return addNm;
        }

        /// <summary>
        /// sets the dimension domain string to the combination cell
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnApplyComb_Click(object sender, EventArgs e)
        {
            // Counts grid rows, so a grid holding only rows that SetDomainString will skip still
            // passes this check.
            if (dGrVwDimDomComb.Rows.Count > 0)
            {
                if (MessageBox.Show("Do you want to Set the Dimension Domain Combination" + Environment.NewLine +
                                          " to the cell " + txtCurCell.Text +
                                          " ?", "Confirmation Box",
                                          MessageBoxButtons.YesNo,
                                          MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    SetDomainString();
                }
            }
            else
            {
                MessageBox.Show("Please Add the Dimension-Domain Combination.");
            }
        }

        /// <summary>
        /// clears the doamin string
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnClearDom_Click(object sender, EventArgs e)
        {
            Placeholder ph = null;
            // A local layout, so the lookup below leaves the layout field unchanged.
            LayoutDetails lyt = null;
            String col = "";
            int row = 0;

            // Unlike SetDomainString, the cell cleared is addressed by the col and row this lookup
            // returns, not by the text in txtCurCell.
            if (RightClickPopup.GetPlaceholderLayoutForActiveCell(ref col, ref row, ref ph, ref lyt))
            {
                if (dGrVwDimDomComb.Rows.Count > 0)
                {
                    if (MessageBox.Show("Do you want to clear the Dimension-Domain " + Environment.NewLine +
                                        "combinations for cell " + txtCurCell.Text +
                                        " ?. All applied Dimension-Domain Combination will be cleared.", "Confirm Delete",
                                        MessageBoxButtons.YesNo,
                                        MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        // Both cases unbind the grid, write an empty string to the domain cell and
                        // empty dataForGrid; for SetDomCell the confirmed request changes neither
                        // the sheet nor the list.
                        switch (_setDomComType)
                        {
                            case "SetDomRow":
                                dGrVwDimDomComb.DataSource = null;
                                dGrVwDimDomComb.Refresh();
                                (CommonData._WORKBOOK.ActiveSheet as Worksheet).Range[lyt.GetLeftDomainCol() + row].Value2 = "";
                                dataForGrid.Clear();
                                break;

                            case "SetDomCol":
                                dGrVwDimDomComb.DataSource = null;
                                dGrVwDimDomComb.Refresh();
                                (CommonData._WORKBOOK.ActiveSheet as Worksheet).Range[col + lyt.GetTopDomainRow()].Value2 = "";
                                dataForGrid.Clear();
                                break;
                        }

                    }
                }
                else
                {
                    MessageBox.Show("No Dimension-Domain Combinations are added.");
                }
            }
            else
            {
                if (ph == null)
                    MessageBox.Show("Please Select the Table Placeholder Cell of iFile Sheet.");
            }
        }

        /// <summary>
        /// reads a dimension domain string of a cell
        /// </summary>
        private void ReadDomainElements()
        {
            Placeholder ph = null;
            // Another local layout: reading never uses the layout passed to the constructor.
            LayoutDetails lyt = null;
            String col = "";
            int row = 0;

            if (RightClickPopup.GetPlaceholderLayoutForActiveCell(ref col, ref row, ref ph, ref lyt))
            {
                object value;
                switch (_setDomComType)
                {
                    case "SetDomRow":
                        value = (CommonData._WORKBOOK.ActiveSheet as Worksheet).Range[lyt.GetLeftDomainCol() + row].Value2;

                        // A null Value2 means the domain cell is empty; the grid is then left as
                        // it was, which is why btnGet_Click empties it before calling here.
                        if (value != null)
                        {
                            // GetDomainList parses the stored text into elements whose DimHref and
                            // DomHref are resolved to arcs below.
                            List<DomainElement> domElemList = DomainElement.GetDomainList(value.ToString());

                            List<DataGridHelper> forDgHelp = new List<DataGridHelper>();

                            for (int i = 0; i < domElemList.Count; i++)
                            {
                                DataGridHelper dh = new DataGridHelper();

                                List<LabelArc> lblArc = txm.GetLabelArcs("", domElemList[i].DimHref,
                                                                        "http://www.xbrl.org/2003/role/label");

                                // A dimension href with no label leaves Dimension and Dimensions
                                // null; the row is still added so that the stored pair stays listed.
                                if (lblArc.Count > 0)
                                {
                                    dh.Dimension = lblArc[0];
                                    dh.Dimensions = dh.Dimension.LabelValue;
                                }

                                dh.Domain = txm.GetDefArcForDomain(domElemList[i].DimHref, domElemList[i].DomHref);

                                // A domain that cannot be found leaves Domain null, and
                                // SetDomainString then leaves that row out when it is written
                                // back.
                                if (dh.Domain != null)
                                {
                                    dh.Domains = dh.Domain.DisplayLabel;
                                }

                                forDgHelp.Add(dh);
                            }

                            //make the gridview datasource as the read values.
                            dataForGrid = forDgHelp;
                            // true shows dataForGrid as read, without appending the list-box
                            // selection.
                            PopulateGrid(true);
                        }
                        break;

                    // Same as the SetDomRow case, except that the stored text is read from the top
                    // domain row of the placeholder's column.
                    case "SetDomCol":
                        value = (CommonData._WORKBOOK.ActiveSheet as Worksheet).Range[col + lyt.GetTopDomainRow()].Value2;

                        if (value != null)
                        {
                            List<DomainElement> domElemList = DomainElement.GetDomainList(value.ToString());

                            List<DataGridHelper> forDgHelp = new List<DataGridHelper>();

                            for (int i = 0; i < domElemList.Count; i++)
                            {
                                DataGridHelper dh = new DataGridHelper();

                                List<LabelArc> lblArc = txm.GetLabelArcs("", domElemList[i].DimHref,
                                                                        "http://www.xbrl.org/2003/role/label");

                                if (lblArc.Count > 0)
                                {
                                    dh.Dimension = lblArc[0];
                                    dh.Dimensions = dh.Dimension.LabelValue;
                                }

                                dh.Domain = txm.GetDefArcForDomain(domElemList[i].DimHref, domElemList[i].DomHref);

                                if (dh.Domain != null)
                                {
                                    dh.Domains = dh.Domain.DisplayLabel;
                                }

                                forDgHelp.Add(dh);
                            }

                            //make the gridview datasource as the read values.
                            dataForGrid = forDgHelp;
                            PopulateGrid(true);
                        }
                        break;
                }
            }
            else
            {
                if (ph == null)
                    MessageBox.Show("Please Select the Table Placeholder Cell of iFile Sheet.");
            }
        }

        /// <summary>
        /// removes the selected dimension domain combination
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnRemoveComb_Click(object sender, EventArgs e)
        {
            Placeholder ph = null;
            LayoutDetails lyt = null;
            String col = "";
            int row = 0;

            // A failed lookup stops the removal only when no placeholder was found; otherwise the
            // handler goes on.
            if (!RightClickPopup.GetPlaceholderLayoutForActiveCell(ref col, ref row, ref ph, ref lyt))
            {
                if (ph == null)
                {
                    MessageBox.Show("Please Select the Table Placeholder Cell of iFile Sheet.");
                    return;
                }
            }

            // Works on whole selected rows; cells selected without their row count as zero and
            // give the message below.
            if (dGrVwDimDomComb.SelectedRows.Count > 0)
            {
                if (MessageBox.Show("Do you want to remove the selected Dimension-Domain" + Environment.NewLine +
                                    "combinations for cell " + txtCurCell.Text +
                                    " ?", "Confirm Delete",
                                    MessageBoxButtons.YesNo,
                                    MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    List<DataGridHelper> tobeRemoved = new List<DataGridHelper>();

                    for (int i = 0; i < dGrVwDimDomComb.SelectedRows.Count; i++)
                    {
                        int index = dGrVwDimDomComb.SelectedRows[i].Index;
                        // Column 1 holds the Dimensions text, as the columns are generated from
                        // DataGridHelper's properties in the order Dimension, Dimensions, Domain,
                        // Domains; the matching entry of dataForGrid is found by this label.
                        String dimension = dGrVwDimDomComb[1, index].Value.ToString();

                        DataGridHelper dgHelp = dataForGrid.Find(p => p.Dimensions == dimension);

                        // Find already returns the first match and this loop overwrites it with
                        // the last; since btnAddToGrid_Click refuses duplicate labels, there is
                        // normally only one.
                        foreach (DataGridHelper dg in dataForGrid)
                        {
                            if (dg.Dimensions == dimension)
                            {
                                dgHelp = dg;
                            }
                        }

                        tobeRemoved.Add(dgHelp);
                    }

                    // Entries are removed only after all selected rows are read, so dataForGrid
                    // does not change while SelectedRows is still being walked.
                    foreach (DataGridHelper dg in tobeRemoved)
                    {
                        dataForGrid.Remove(dg);
                    }

                    // The grid is rebound before SetDomainString because that method reads the
                    // grid rows; the remaining pairs are written to the sheet at once, with no
                    // separate Apply.
                    PopulateGrid(true);
                    SetDomainString();
                }
            }
            else
            {
                MessageBox.Show("Please Select the Rows to Delete.");
            }
        }

        /// <summary>
        /// selected index changed on the domain combination list
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lsbxDom_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Cleared first so that a cleared selection (index -1) leaves the property grid empty.
            propertyGrid1.SelectedObject = null;
            if (lsbxDom.SelectedIndex >= 0)
            {
                DefinitionArc obj = lsbxDom.SelectedItem as DefinitionArc;
                // Details of the domain member element, found by the arc's ToHref, are shown
                // read-only in the property grid added by LoadControls.
                XsdElement xEle = txm.GetElementDetailByHref(obj.ToHref);
                propertyGrid1.SelectedObject = xEle;
            }
        }

        /// <summary>
        /// gets the active cell on the worksheet
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnGet_Click(object sender, EventArgs e)
        {
            // Points the dialog at whatever cell is now active, using the same letters-then-digits
            // text that LoadControls builds.
            Range foundRange = (CommonData._WORKBOOK.ActiveSheet as Worksheet).Application.ActiveCell;
            String col = foundRange.Column.Chr();
            int row = foundRange.Row;

            txtCurCell.Text = col + row;
            // dataForGrid is emptied and the grid rebound before reading, so a cell with no stored
            // combinations shows an empty grid instead of the previous cell's pairs.
            dataForGrid.Clear();
            PopulateGrid(true);
            ReadDomainElements();
        }

        /// <summary>
        /// Having a DataError handler, even an empty one, stops DataGridView from showing its
        /// default error dialog, so such errors pass silently.
        /// </summary>
        private void dGrVwDimDomComb_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {

        }

        /// <summary>
        /// Loads the domains of the chosen dimension through its FromHref; index -1, set when a
        /// filter rebinds lsbxDim, is ignored, so the domain list keeps the previous dimension's
        /// domains.
        /// </summary>
        private void lsbxDim_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lsbxDim.SelectedIndex >= 0)
            {
                List<DefinitionArc> domList = new List<DefinitionArc>();

                txm.GetAllDomainsForDimension((lsbxDim.SelectedValue as LabelArc).FromHref, ref domList);

                lsbxDom.DataSource = null;
                lsbxDom.Items.Clear();

                // Distinct drops repeats as DefinitionArc's equality defines them.
                domList = domList.Distinct().ToList();

                // allDefArc keeps the unsorted list for the domain filter while lsbxDom shows a
                // sorted copy; text already in txtFilter is not applied to the new list until it
                // changes.
                allDefArc = domList;
                domList = domList.OrderBy(p => p.DisplayLabel).ToList();

                lsbxDom.DataSource = domList;
                lsbxDom.DisplayMember = "DisplayLabel";

                lsbxDom.SelectedIndex = -1;
            }
        }

        /// <summary>
        /// Same word-by-word, case-insensitive AND filter as txtFilter_TextChanged, applied to the
        /// dimension labels in allLblArc; an empty filter rebinds allLblArc, which LoadControls
        /// sorted by label.
        /// </summary>
        private void txtFilDimension_TextChanged(object sender, EventArgs e)
        {
            String _filter = txtFilDimension.Text;

            if (_filter.Length == 0)
            {
                lsbxDim.DataSource = null;
                lsbxDim.DataSource = allLblArc;
                lsbxDim.DisplayMember = "LabelValue";
                lsbxDim.SelectedIndex = -1;
            }
            else
            {
                _filter = _filter.ToUpper();

                List<String> splitWords = _filter.Split(' ').ToList();

                List<LabelArc> filteredDefArc = allLblArc;

                foreach (var spls in splitWords)
                {
                    filteredDefArc = filteredDefArc.FindAll(p => p.LabelValue.ToUpper().Contains(spls));
                }

                lsbxDim.DataSource = null;
                lsbxDim.DataSource = filteredDefArc;
                lsbxDim.DisplayMember = "LabelValue";
                lsbxDim.SelectedIndex = -1;
            }
        }

        #endregion Methods

        #region Designer

        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.DataGridView dGrVwDimDomComb;
        private System.Windows.Forms.TextBox txtCurCell;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtFilter;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Button btnGet;
        private System.Windows.Forms.Button btnAddToGrid;
        private System.Windows.Forms.Button btnApplyComb;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ListBox lsbxDom;
        private System.Windows.Forms.Button btnClearDom;
        private System.Windows.Forms.Button btnRemoveComb;
        private System.Windows.Forms.SplitContainer splitContainer3;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Panel gridPnl;
        private System.Windows.Forms.ListBox lsbxDim;
        private System.Windows.Forms.TextBox txtFilDimension;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The combinations grid fills the top. Below it, the left side holds the current cell, Get
        /// button, domain filter and domain list, and the right side holds the action buttons and
        /// gridPnl with the dimension filter and list; LoadControls docks the property grid at the
        /// bottom of gridPnl. TopMost keeps the dialog above other windows.
        /// </summary>
        private void InitializeComponent()
        {
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.dGrVwDimDomComb = new System.Windows.Forms.DataGridView();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.panel1 = new System.Windows.Forms.Panel();
            this.splitContainer3 = new System.Windows.Forms.SplitContainer();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.txtCurCell = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.txtFilter = new System.Windows.Forms.TextBox();
            this.btnGet = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.lsbxDom = new System.Windows.Forms.ListBox();
            this.gridPnl = new System.Windows.Forms.Panel();
            this.txtFilDimension = new System.Windows.Forms.TextBox();
            this.lsbxDim = new System.Windows.Forms.ListBox();
            this.label2 = new System.Windows.Forms.Label();
            this.btnClearDom = new System.Windows.Forms.Button();
            this.btnRemoveComb = new System.Windows.Forms.Button();
            this.btnApplyComb = new System.Windows.Forms.Button();
            this.btnAddToGrid = new System.Windows.Forms.Button();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dGrVwDimDomComb)).BeginInit();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.splitContainer3.Panel1.SuspendLayout();
            this.splitContainer3.Panel2.SuspendLayout();
            this.splitContainer3.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.gridPnl.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainer1.Panel1.Controls.Add(this.groupBox2);
            this.splitContainer1.Panel2.Controls.Add(this.splitContainer2);
            this.splitContainer1.Size = new System.Drawing.Size(675, 571);
            this.splitContainer1.SplitterDistance = 179;
            this.splitContainer1.TabIndex = 0;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.dGrVwDimDomComb);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox2.Location = new System.Drawing.Point(0, 0);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(675, 179);
            this.groupBox2.TabIndex = 5;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Domain Combinations";
            // 
            // dGrVwDimDomComb
            // 
            this.dGrVwDimDomComb.AllowUserToAddRows = false;
            this.dGrVwDimDomComb.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dGrVwDimDomComb.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dGrVwDimDomComb.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dGrVwDimDomComb.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dGrVwDimDomComb.GridColor = System.Drawing.SystemColors.Window;
            this.dGrVwDimDomComb.Location = new System.Drawing.Point(3, 16);
            this.dGrVwDimDomComb.Name = "dGrVwDimDomComb";
            this.dGrVwDimDomComb.ReadOnly = true;
            this.dGrVwDimDomComb.Size = new System.Drawing.Size(669, 160);
            this.dGrVwDimDomComb.TabIndex = 0;
            this.dGrVwDimDomComb.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dGrVwDimDomComb_DataError);
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.Location = new System.Drawing.Point(0, 0);
            this.splitContainer2.Name = "splitContainer2";
            this.splitContainer2.Panel1.Controls.Add(this.panel1);
            this.splitContainer2.Panel2.Controls.Add(this.gridPnl);
            this.splitContainer2.Panel2.Controls.Add(this.btnClearDom);
            this.splitContainer2.Panel2.Controls.Add(this.btnRemoveComb);
            this.splitContainer2.Panel2.Controls.Add(this.btnApplyComb);
            this.splitContainer2.Panel2.Controls.Add(this.btnAddToGrid);
            this.splitContainer2.Size = new System.Drawing.Size(675, 388);
            this.splitContainer2.SplitterDistance = 247;
            this.splitContainer2.TabIndex = 9;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.splitContainer3);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(247, 388);
            this.panel1.TabIndex = 8;
            // 
            // splitContainer3
            // 
            this.splitContainer3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer3.Location = new System.Drawing.Point(0, 0);
            this.splitContainer3.Name = "splitContainer3";
            this.splitContainer3.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainer3.Panel1.Controls.Add(this.groupBox1);
            this.splitContainer3.Panel2.Controls.Add(this.lsbxDom);
            this.splitContainer3.Size = new System.Drawing.Size(247, 388);
            this.splitContainer3.SplitterDistance = 80;
            this.splitContainer3.TabIndex = 5;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.txtCurCell);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.txtFilter);
            this.groupBox1.Controls.Add(this.btnGet);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(247, 80);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Set Domain";
            // 
            // txtCurCell
            // 
            this.txtCurCell.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.txtCurCell.Location = new System.Drawing.Point(81, 20);
            this.txtCurCell.Name = "txtCurCell";
            this.txtCurCell.ReadOnly = true;
            this.txtCurCell.Size = new System.Drawing.Size(86, 20);
            this.txtCurCell.TabIndex = 2;
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(61, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Current Cell";
            // 
            // txtFilter
            // 
            this.txtFilter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.txtFilter.Location = new System.Drawing.Point(81, 52);
            this.txtFilter.Name = "txtFilter";
            this.txtFilter.Size = new System.Drawing.Size(151, 20);
            this.txtFilter.TabIndex = 3;
            this.txtFilter.TextChanged += new System.EventHandler(this.txtFilter_TextChanged);
            // 
            // btnGet
            // 
            this.btnGet.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnGet.BackColor = System.Drawing.SystemColors.Control;
            this.btnGet.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnGet.Location = new System.Drawing.Point(173, 17);
            this.btnGet.Name = "btnGet";
            this.btnGet.Size = new System.Drawing.Size(59, 25);
            this.btnGet.TabIndex = 4;
            this.btnGet.Text = "Get";
            this.btnGet.UseVisualStyleBackColor = false;
            this.btnGet.Click += new System.EventHandler(this.btnGet_Click);
            // 
            // label3
            // 
            this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(6, 46);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(69, 26);
            this.label3.TabIndex = 2;
            this.label3.Text = "Filter Domain\r\nList By Name";
            // 
            // lsbxDom
            // 
            this.lsbxDom.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lsbxDom.FormattingEnabled = true;
            this.lsbxDom.HorizontalScrollbar = true;
            this.lsbxDom.Location = new System.Drawing.Point(0, 0);
            this.lsbxDom.Name = "lsbxDom";
            this.lsbxDom.Size = new System.Drawing.Size(247, 303);
            this.lsbxDom.TabIndex = 0;
            this.lsbxDom.SelectedIndexChanged += new System.EventHandler(this.lsbxDom_SelectedIndexChanged);
            // 
            // gridPnl
            // 
            this.gridPnl.Controls.Add(this.txtFilDimension);
            this.gridPnl.Controls.Add(this.lsbxDim);
            this.gridPnl.Controls.Add(this.label2);
            this.gridPnl.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.gridPnl.Location = new System.Drawing.Point(0, 43);
            this.gridPnl.Name = "gridPnl";
            this.gridPnl.Size = new System.Drawing.Size(424, 345);
            this.gridPnl.TabIndex = 11;
            // 
            // txtFilDimension
            // 
            this.txtFilDimension.Location = new System.Drawing.Point(66, 7);
            this.txtFilDimension.Name = "txtFilDimension";
            this.txtFilDimension.Size = new System.Drawing.Size(350, 20);
            this.txtFilDimension.TabIndex = 3;
            this.txtFilDimension.TextChanged += new System.EventHandler(this.txtFilDimension_TextChanged);
            // 
            // lsbxDim
            // 
            this.lsbxDim.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.lsbxDim.FormattingEnabled = true;
            this.lsbxDim.Location = new System.Drawing.Point(0, 37);
            this.lsbxDim.Name = "lsbxDim";
            this.lsbxDim.Size = new System.Drawing.Size(424, 160);
            this.lsbxDim.TabIndex = 2;
            this.lsbxDim.SelectedIndexChanged += new System.EventHandler(this.lsbxDim_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(4, 5);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(56, 26);
            this.label2.TabIndex = 1;
            this.label2.Text = "Filter \r\nDimension";
            // 
            // btnClearDom
            // 
            this.btnClearDom.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClearDom.BackColor = System.Drawing.SystemColors.Control;
            this.btnClearDom.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnClearDom.Location = new System.Drawing.Point(357, 7);
            this.btnClearDom.Name = "btnClearDom";
            this.btnClearDom.Size = new System.Drawing.Size(64, 30);
            this.btnClearDom.TabIndex = 10;
            this.btnClearDom.Text = "Clear All";
            this.btnClearDom.UseVisualStyleBackColor = false;
            this.btnClearDom.Click += new System.EventHandler(this.btnClearDom_Click);
            // 
            // btnRemoveComb
            // 
            this.btnRemoveComb.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btnRemoveComb.BackColor = System.Drawing.SystemColors.Control;
            this.btnRemoveComb.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnRemoveComb.Location = new System.Drawing.Point(253, 7);
            this.btnRemoveComb.Name = "btnRemoveComb";
            this.btnRemoveComb.Size = new System.Drawing.Size(98, 30);
            this.btnRemoveComb.TabIndex = 9;
            this.btnRemoveComb.Text = "Remove Seleted ";
            this.btnRemoveComb.UseVisualStyleBackColor = false;
            this.btnRemoveComb.Click += new System.EventHandler(this.btnRemoveComb_Click);
            // 
            // btnApplyComb
            // 
            this.btnApplyComb.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btnApplyComb.BackColor = System.Drawing.SystemColors.Control;
            this.btnApplyComb.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnApplyComb.Location = new System.Drawing.Point(97, 7);
            this.btnApplyComb.Name = "btnApplyComb";
            this.btnApplyComb.Size = new System.Drawing.Size(150, 30);
            this.btnApplyComb.TabIndex = 3;
            this.btnApplyComb.Text = "Apply Current Combinations";
            this.btnApplyComb.UseVisualStyleBackColor = false;
            this.btnApplyComb.Click += new System.EventHandler(this.btnApplyComb_Click);
            // 
            // btnAddToGrid
            // 
            this.btnAddToGrid.BackColor = System.Drawing.SystemColors.Control;
            this.btnAddToGrid.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnAddToGrid.Location = new System.Drawing.Point(8, 7);
            this.btnAddToGrid.Name = "btnAddToGrid";
            this.btnAddToGrid.Size = new System.Drawing.Size(83, 30);
            this.btnAddToGrid.TabIndex = 1;
            this.btnAddToGrid.Text = "Add To List";
            this.btnAddToGrid.UseVisualStyleBackColor = false;
            this.btnAddToGrid.Click += new System.EventHandler(this.btnAddToGrid_Click);
            // 
            // Add_Domain_Combinations
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(212, 229, 247);
            this.ClientSize = new System.Drawing.Size(675, 571);
            this.Controls.Add(this.splitContainer1);
            this.Name = "Add_Domain_Combinations";
            this.Text = "Add Domain Combinations For Row";
            this.TopMost = true;
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dGrVwDimDomComb)).EndInit();
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.splitContainer3.Panel1.ResumeLayout(false);
            this.splitContainer3.Panel2.ResumeLayout(false);
            this.splitContainer3.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.gridPnl.ResumeLayout(false);
            this.gridPnl.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion Designer

        #region DataGridHelper

        /// <summary>
        /// One grid row: the dimension LabelArc and domain DefinitionArc, plus their label texts.
        /// The grid generates one column per property; PopulateGrid hides the two object columns,
        /// SetDomainString reads them by name, and the duplicate check and removal match on the
        /// Dimensions text.
        /// </summary>
        public class DataGridHelper
        {
            /// <summary>
            /// dimension selected
            /// </summary>
            public LabelArc Dimension { get; set; }

            /// <summary>
            /// string version of the dimension
            /// </summary>
            public string Dimensions { get; set; }

            /// <summary>
            /// domain selected for the dimension
            /// </summary>
            public DefinitionArc Domain { get; set; }

            /// <summary>
            /// string version of the domain
            /// </summary>
            public string Domains { get; set; }
        }

        #endregion DataGridHelper
    }
}
