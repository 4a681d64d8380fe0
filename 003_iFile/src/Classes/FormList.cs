/*
 * Builds its controls in code and, on OK, replaces any data validation on one cell with an in-cell
 * list of the typed values. The constructor joins the column and row into an A1 address, so "C"
 * and 7 give "C7", used both in the prompt and for the Range lookup. The cell is looked up on
 * whichever sheet is active when OK is pressed. Cancel or Escape closes without touching the
 * sheet.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using iFile.Classes;

namespace RightClickMenuLib
{
    /// <summary>
    /// Asks for the list values of one text cell of the active sheet, one value a line, and makes
    /// the cell a dropdown of those values (formatted as the template's list cells).
    /// </summary>
    public class FormList : Form
    {
        private int row;
        private string col;
        private TextBox txtValues;

        public FormList(int row, string col)
        {
            this.row = row;
            this.col = col;
            this.Width = 360;
            this.Height = 320;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.MaximizeBox = false;
            this.MinimizeBox = false;

            Label lbl = new Label();
            lbl.Text = "List values for cell " + col + row + " (one value a line)";
            lbl.SetBounds(12, 12, 320, 20);
            txtValues = new TextBox();
            txtValues.Multiline = true;
            txtValues.ScrollBars = ScrollBars.Vertical;
            txtValues.SetBounds(12, 36, 320, 200);
            Button btnOk = new Button();
            btnOk.Text = "OK";
            btnOk.SetBounds(152, 244, 85, 28);
            btnOk.Click += new EventHandler(btnOk_Click);
            Button btnCancel = new Button();
            btnCancel.Text = "Cancel";
            btnCancel.SetBounds(247, 244, 85, 28);
            btnCancel.Click += new EventHandler(btnCancel_Click);
            this.Controls.Add(lbl);
            this.Controls.Add(txtValues);
            this.Controls.Add(btnOk);
            this.Controls.Add(btnCancel);
            this.CancelButton = btnCancel;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // Trims each line and drops blank ones, so lines " a ", "" and "b " give the values a
            // and b.
            string[] values = txtValues.Lines.Select(p => p.Trim()).Where(p => p != "").ToArray();
            // With nothing left, the dialog stays open so the user can type again.
            if (values.Length == 0)
            {
                MessageBox.Show("Please enter at least one value");
                return;
            }
            Worksheet ws = CommonData._WORKBOOK.Application.ActiveSheet as Worksheet;
            Range rng = ws.get_Range(col + row, Type.Missing);
            // Excel reads a literal list source as comma-separated values.
            rng.Validation.Delete();
            // A typed value that holds a comma is split by Excel into separate choices, so lines
            // "a,b" and "c" give the choices a, b and c.
            rng.Validation.Add(XlDVType.xlValidateList, XlDVAlertStyle.xlValidAlertStop, Type.Missing, string.Join(",", values), Type.Missing);
            // Blank is allowed; with the stop alert, any other entry not in the list is refused
            // with the error title and message set below.
            rng.Validation.IgnoreBlank = true;
            rng.Validation.InCellDropdown = true;
            rng.Validation.ErrorTitle = "Input Error";
            rng.Validation.ErrorMessage = "Please enter a valid value from dropdown";
            rng.Validation.ShowError = true;
            rng.Interior.ColorIndex = 36;
            rng.Interior.Pattern = XlPattern.xlPatternLightHorizontal;
            rng.Interior.PatternColorIndex = 15;
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
