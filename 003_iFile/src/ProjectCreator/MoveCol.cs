/*
 * Moves the table column under the active cell left or right by a chosen number of columns within
 * its layout. The constructor reads the active sheet and cell and finds the layout that contains
 * that cell. OK checks the offset and direction, then computes the destination column. It then
 * cuts the column's interior rows into place with an Insert that shifts cells right.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using iFile.Classes;
using Excel = Microsoft.Office.Interop.Excel;

namespace iFile.ProjectCreator
{
    public partial class MoveCol : Form
    {
        private string actCol;
        private int actRow;
        private Excel.Worksheet currWs;
        private LayoutEditorBL lytBl;
        private List<LayoutDetails> lytList;
        private LayoutDetails lytDetails;

        public MoveCol()
        {
            InitializeComponent();

            currWs = CommonData._WORKBOOK.ActiveSheet as Excel.Worksheet;
            actCol = CommonData._WORKBOOK.Application.ActiveCell.Column.Chr();
            actRow = CommonData._WORKBOOK.Application.ActiveCell.Row;
            lytBl = new LayoutEditorBL();
            lytList = lytBl.GetLayoutDetailsFromSheet(currWs.Name, true);
            // The layout lookup uses the active cell at construction time; the form assumes that
            // cell lies inside a layout.
            lytDetails = lytBl.GetLayoutForCell(actCol, actRow, ref lytList);

        }

        private void MoveCol_Load(object sender, EventArgs e)
        {
            lblCurrCol.Text += actCol;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            if (Convert.ToInt32(numOffset.Value) == 0)
            {
                MessageBox.Show("Please set Offset.");
            }
            else if (!rbtnLeft.Checked && !rbtnRight.Checked)
            {
                MessageBox.Show("Please Select direction of Offset");
            }
            else
            {
                // A destination is valid only if it lies after the layout's start column plus two
                // and no further than one past the table's end column; the lower bound is
                // exclusive.
                int newPhStartsFrom = lytDetails.GetActualStartCol().Asc() + 2;
                int newPhsEndsAt = lytDetails.TablePlaceholder.EndCol.Asc();
                int resultingCol = 1;

                if (rbtnLeft.Checked)
                {
                    resultingCol = actCol.Asc() - Convert.ToInt32(numOffset.Value);
                }
                if (rbtnRight.Checked)
                {
                    // Insert places cells before the destination column, so moving right adds one
                    // more than the offset: from column 5 with offset 2, right gives 8 and left
                    // gives 3.
                    resultingCol = actCol.Asc() + Convert.ToInt32(numOffset.Value) + 1;
                }

                // With a start column of 2 and a table end of 10, any result from 5 to 11 is
                // accepted.
                if (resultingCol <= newPhsEndsAt + 1 && resultingCol > newPhStartsFrom)
                {
                    // Only rows strictly between the layout's start and end rows are moved, so the
                    // header and footer rows stay in place.
                    Excel.Range rngSrc = currWs.get_Range(actCol + (lytDetails.GetActualStartRow() + 1), actCol + (lytDetails.GetActualEndRow() - 1));
                    Excel.Range rngDest = currWs.get_Range(resultingCol.Chr() + (lytDetails.GetActualStartRow() + 1), resultingCol.Chr() + (lytDetails.GetActualEndRow() - 1));
                    rngDest.Insert(Excel.XlInsertShiftDirection.xlShiftToRight, rngSrc.Cut());
                    Close();
                }
                else
                {
                    MessageBox.Show("Destination Range out of layout limits.");
                    return;
                }
            }
        }
    }
}
