/*
 * A fixed dialog that collects a direction and an offset, then asks LayoutEditorBL to shift the
 * active cell's column or row within the layout passed in. The tag picks both the captions and
 * which shift method runs, and any tag other than "TblMovCol" is handled as a row move. On OK, a
 * non-empty message from the shift is shown and the dialog stays open for another try; an empty
 * one closes it.
 */
using System;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using iFile.Classes;

namespace RightClickMenuLib
{
    /// <summary>
    /// Moves the column (tag "TblMovCol") or row ("TblMovRow") of the active cell inside the
    /// table of its layout, by a number of places to the right/left or below/above.
    /// </summary>
    public class MoveColRows : Form
    {
        private string tag;
        private Worksheet ws;
        private LayoutDetails lyt;
        private NumericUpDown nudOffset;
        private RadioButton rdoForward;

        public MoveColRows(string tag, Worksheet ws, LayoutDetails lyt)
        {
            this.tag = tag;
            this.ws = ws;
            this.lyt = lyt;
            bool isColumn = tag == "TblMovCol";
            this.Text = isColumn ? "Move Column" : "Move Row";
            this.Width = 300;
            this.Height = 180;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.MaximizeBox = false;
            this.MinimizeBox = false;

            rdoForward = new RadioButton();
            rdoForward.Text = isColumn ? "Right" : "Below";
            // Forward starts checked, and both radio buttons sit directly on the form, so checking
            // one clears the other and rdoForward.Checked alone gives the direction.
            rdoForward.Checked = true;
            rdoForward.SetBounds(12, 12, 120, 20);
            RadioButton rdoBack = new RadioButton();
            rdoBack.Text = isColumn ? "Left" : "Above";
            rdoBack.SetBounds(140, 12, 120, 20);
            Label lbl = new Label();
            lbl.Text = "By";
            lbl.SetBounds(12, 46, 40, 20);
            nudOffset = new NumericUpDown();
            // The offset runs from 1 to 1000, so a shift always moves by at least one place and
            // the cast to int at the call cannot overflow.
            nudOffset.Minimum = 1;
            nudOffset.Maximum = 1000;
            nudOffset.SetBounds(60, 44, 80, 20);
            Button btnOk = new Button();
            btnOk.Text = "OK";
            btnOk.SetBounds(92, 96, 85, 28);
            btnOk.Click += new EventHandler(btnOk_Click);
            Button btnCancel = new Button();
            btnCancel.Text = "Cancel";
            btnCancel.SetBounds(187, 96, 85, 28);
            btnCancel.Click += new EventHandler(btnCancel_Click);
            this.Controls.Add(rdoForward);
            this.Controls.Add(rdoBack);
            this.Controls.Add(lbl);
            this.Controls.Add(nudOffset);
            this.Controls.Add(btnOk);
            this.Controls.Add(btnCancel);
            // Escape triggers Cancel. No AcceptButton is set, so OK runs only when it is clicked
            // or has focus.
            this.CancelButton = btnCancel;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // A null layout is reported as the active cell lying outside any layout, and nothing
            // is shifted.
            if (lyt == null)
            {
                MessageBox.Show("The active cell is not in a layout");
                return;
            }
            LayoutEditorBL lytBl = new LayoutEditorBL();
            string result;
            // Both shift methods take the sheet and layout by ref, so either field may be replaced
            // by what the shift leaves there.
            if (tag == "TblMovCol")
                result = lytBl.ShiftColumnInLayout(ref ws, ref lyt, (int)nudOffset.Value, rdoForward.Checked);
            else
                result = lytBl.ShiftRowInLayout(ref ws, ref lyt, (int)nudOffset.Value, rdoForward.Checked);
            if (result != "")
            {
                MessageBox.Show(result);
                return;
            }
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
