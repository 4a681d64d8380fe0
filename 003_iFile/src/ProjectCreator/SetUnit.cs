/*
 * Lets the user view, set or clear the unit for the active Excel cell, for its row or for its
 * column, depending on the mode string passed to the constructor. The constructor captures the
 * active sheet and cell and loads the unit list and the layout that covers the cell. The Load
 * handler then checks that the cell is usable and fills in the global and current unit, closing
 * the form if a check fails. OK and Clear write the chosen or empty unit through
 * SetPlaceHolderValue under the "#UN#" placeholder id, and the filter box narrows the list as the
 * user types.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using iFile.Classes;
using iFile.Project;
using Placeholder = iFile.iFileCore.Classes.Placeholder;

namespace iFile.ProjectCreator
{
    public partial class SetUnit : Form
    {
        /// <summary>
        /// The mode is expected to be "Current Cell", "Entire Row" or "Entire Col", since Load and
        /// the OK and Clear buttons branch on these strings. Everything here reads the workbook's
        /// active sheet and cell at construction time, so the form works on that cell even if the
        /// selection changes while it is open.
        /// </summary>
        public SetUnit(string mode)
        {
            this.openMode = mode;
            InitializeComponent();
            this.currWs = CommonData._WORKBOOK.ActiveSheet as Worksheet;
            // The column number is turned into text with Chr so it can be joined to the row
            // number, for example in the confirmation message on OK.
            this.actCol = CommonData._WORKBOOK.Application.ActiveCell.Column.Chr();
            this.actRow = CommonData._WORKBOOK.Application.ActiveCell.Row;
            this.unitItems = Unit.GetUnits(true, true, true, true);
            this.lbxItems = unitItems.Select(p => p.UnitLabel).ToList();
            this.lytBl = new LayoutEditorBL();
            this.lytList = this.lytBl.GetLayoutDetailsFromSheet(this.currWs.Name, true);
            // lytDetails is the one layout from lytList that contains the active cell, and Load
            // treats null here as a cell outside any layout.
            this.lytDetails = lytBl.GetLayoutForCell(actCol, actRow, ref lytList);
        }

        #region Variables
        private string openMode;
        private string actCol;
        private int actRow;
        private Worksheet currWs;
        private LayoutEditorBL lytBl;
        private List<LayoutDetails> lytList;
        private LayoutDetails lytDetails;
        /// <summary>
        /// The full unit list is kept so that every filter starts from all units again, not from
        /// the list left by the previous filter.
        /// </summary>
        private List<Unit> unitItems;
        private List<string> lbxItems;
        #endregion

        private void SetUnit_Load(object sender, EventArgs e)
        {
            // Appends the mode to the bold heading, giving for example "Set Unit for Entire Row".
            this.lblUnit.Text += this.openMode;
            this.lbxUnits.DataSource = lbxItems;

            Placeholder p = null;

            Placeholder currPlc = lytBl.GetPlaceholderForCell(actCol, actRow, ref lytDetails);

            string unit = null;

            // The checks run in order: a layout must exist, the cell must not sit under the
            // "#CustPlc#" placeholder, and it must lie inside the layout's table.
            if (lytList == null || lytDetails == null)
            {
                MessageBox.Show("Please Select a Valid Layout");
                this.Close();
            }
            else if (currPlc.PlaceholderId == "#CustPlc#")
            {
                MessageBox.Show("Please Select a Valid Cell");
                this.Close();
            }
            else if (GetPlaceholderValue.IsPlaceholderInsideTable(actCol, actRow, ref lytDetails) == false)
            {
                MessageBox.Show("Active cell should be inside the table.");
                this.Close();
            }
            else
            {
                string glblUnit = GetPlaceholderValue.GlobalUnit();
                if (glblUnit != null)
                {
                    this.txtGlblUnit.Text = glblUnit;
                }
                else
                {
                    this.txtGlblUnit.Text = "Global Unit Not Set";
                }

                if (openMode == "Current Cell")
                {
                    Microsoft.Office.Interop.Excel.Range rng = CommonData._WORKBOOK.Application.ActiveCell;

                    unit = CommentData.GetUnitFromComment(ref rng);

                    if (unit != null && unit != "")
                    {
                        txtCurrUnit.Text = unit;
                    }
                    else
                    {
                        txtCurrUnit.Text = "Not Set";
                    }

                }

                // An empty local unit makes the form close and return before the row or column
                // lookups run.
                if (GetPlaceholderValue.GetLocalUnit(actCol, actRow, ref currWs, ref lytDetails) == "")
                {
                    MessageBox.Show("Please set precedence for 'Unit' placeholder.");
                    this.Close();
                    return;
                }

                if (openMode == "Entire Row")
                {
                    // For a row, the unit placeholder is the "#UN#" one that spans a single
                    // column, which the message calls the 'Left' position.
                    p = lytDetails.Placeholders.Find(delegate(Placeholder p2)
                    {
                        return p2.PlaceholderId == "#UN#" && p2.StartCol.Asc() == p2.EndCol.Asc();
                    });

                    if (p == null)
                    {
                        MessageBox.Show("No Placeholder 'Unit' present at 'Left' position.");
                        this.Close();
                        return;
                    }

                    unit = GetPlaceholderValue.GetPlaceholderCellValue(ref currWs, ref p, ref lytDetails);

                    if (unit != null && unit != "")
                    {
                        txtCurrUnit.Text = unit;
                    }
                    else
                    {
                        txtCurrUnit.Text = "Not Set";
                    }
                }

                if (openMode == "Entire Col")
                {
                    // For a column, the unit placeholder is the "#UN#" one that spans a single
                    // row, which the message calls the 'Top' position.
                    p = lytDetails.Placeholders.Find(delegate(Placeholder p2)
                    {
                        return p2.PlaceholderId == "#UN#" && p2.StartRow == p2.EndRow;
                    });

                    if (p == null)
                    {
                        MessageBox.Show("No Placeholder 'Unit' present at 'Top' position.");
                        this.Close();
                        return;
                    }

                    unit = GetPlaceholderValue.GetPlaceholderCellValue(ref currWs, ref p, ref lytDetails);

                    if (unit != null && unit != "")
                    {
                        txtCurrUnit.Text = unit;
                    }
                    else
                    {
                        txtCurrUnit.Text = "Not Set";
                    }

                }

                this.ActiveControl = lbxUnits;
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            DialogResult res;

            // lbxUnits.Text is the label of the selected list item, so the confirmation names the
            // same unit that is then written.
            res = MessageBox.Show("Set Unit as '" + lbxUnits.Text + "' for " + openMode + " on " + actCol + actRow + " cell?", "Confirm Add Unit", MessageBoxButtons.OKCancel);

            if (res == System.Windows.Forms.DialogResult.OK)
            {
                SetPlaceHolderValue.SetPlaceholderValue(ref currWs, openMode, "#UN#", lbxUnits.Text);

                this.Close();
            }
        }

        private void btnClear_Click(object sender, EventArgs e)
        {
            DialogResult res;

            res = MessageBox.Show("Are you sure you want to clear the set Unit?", "Confirm Delete", MessageBoxButtons.OKCancel);

            if (res == System.Windows.Forms.DialogResult.OK)
            {
                // Clearing writes an empty string through the same call as OK. The form stays open
                // and the box shows "Not Set", so the user can still pick a new unit.
                SetPlaceHolderValue.SetPlaceholderValue(ref currWs, openMode, "#UN#", "");
                this.txtCurrUnit.Text = "Not Set";
            }
        }

        private void txtFilter_KeyUp(object sender, KeyEventArgs e)
        {
            // The list is rebuilt from every unit on each key release, so deleting characters
            // widens the results again.
            lbxItems = unitItems.Select(p => p.UnitLabel).ToList();
            lbxItems = UnitSearch(this.txtFilter.Text, lbxItems);
            lbxUnits.DataSource = lbxItems;
        }

        /// <summary>
        /// Keeps the items that contain the text as a substring, ignoring case. For example "kg"
        /// keeps both "Kg" and "KG/m". An empty filter keeps every item, because every string
        /// contains the empty string.
        /// </summary>
        public List<string> UnitSearch(string text, List<string> items)
        {
            List<string> temp = new List<string>();

            foreach (string p in items)
            {
                if (p.ToLower().Contains(text.ToLower()))
                {
                    temp.Add(p);
                }
            }

            return temp;
        }
    }
}
