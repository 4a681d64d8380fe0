/*
 * Dialog that adds domain rows below a chosen row of a layout table on the active Excel worksheet,
 * plus a static helper that removes one such row. The constructor stores the clicked column, row
 * and layout, and shows the sheet name and cell address read-only. Submit unlocks the sheets, has
 * LayoutEditorBL insert the rows, fills each new row from the source row, renumbers auto-increment
 * columns, then relocks and closes. DeleteDomainRow does the reverse without the form, and removes
 * a row only when it repeats the row above. Columns are walked as single characters by their
 * character codes.
 */
using Placeholder = iFile.iFileCore.Classes.Placeholder;
namespace iFile.Package
{
    using iFile.Classes;
    using Microsoft.Office.Interop.Excel;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Text.RegularExpressions;
    using System.Windows.Forms;
    using Font = System.Drawing.Font;

    public class AddDynExtRows : Form
    {
        private Label label1;
        private Label label2;
        private TextBox txtShtNam;
        private TextBox txtCellAddr;
        private Button btnSubmit;
        private NumericUpDown nmUdRows;
        private Label label3;
        private IContainer components = null;
        /// <summary>
        /// col, row and lytDet keep the constructor arguments for btnSubmit_Click, where row is the
        /// source row and the new rows go directly below it.
        /// </summary>
        private string col = "";
        private int row = 0;
        private LayoutDetails lytDet = null;


        public AddDynExtRows(string column, int row, LayoutDetails lytDet)
        {
            this.InitializeComponent();
            this.col = column;
            this.row = row;
            this.lytDet = lytDet;
            this.txtShtNam.Text = (CommonData._WORKBOOK.ActiveSheet as Worksheet).Name;
            this.txtCellAddr.Text = column + row;
        }

        private void btnSubmit_Click(object sender, EventArgs e)
        {
            Worksheet sheet = CommonData._WORKBOOK.ActiveSheet as Worksheet;
            Range currprimaryrow = (Range)sheet.get_Range(this.col + row, System.Type.Missing);
            Startup st = new Startup();
            // Sheets are unlocked before any cell is written; LockAllSheets is called at the end
            // of the success branch.
            st.UnlockAllSheets(sheet.Name);
            // The spinner's minimum is 1 (set in InitializeComponent), so at least one row is
            // requested.
            int noofrows = (int)nmUdRows.Value;
            LayoutEditorBL edit = new LayoutEditorBL();
            // When AddRowsToTable returns false, no new row is filled and the form stays open.
            if (!edit.AddRowsToTable(noofrows, false, ref sheet, row, col, true))
            {
                MessageBox.Show("Adding rows failed");
            }
            else
            {
                // New rows run from row+1 to row+noofrows; for row 8 and 3 rows they are 9, 10 and
                // 11.
                int rowno = row + 1;
                for (; rowno <= row + noofrows; rowno++)
                {
                    // Columns are visited from the layout's left primary column to its end column
                    // by character code, and each address is rebuilt with (char)ascvalue.
                    for (int ascvalue = this.lytDet.GetLeftPrimaryCol().Asc(); ascvalue <= this.lytDet.EndCol.Asc(); ascvalue++)
                    {
                        // Inside the table placeholder's span the whole source cell is copied, so
                        // format comes along and Excel shifts relative references itself; a
                        // constant is then blanked, so only formulas carry over.
                        if (ascvalue >= this.lytDet.TablePlaceholder.StartCol.ToString().Asc() && ascvalue <= this.lytDet.TablePlaceholder.EndCol.ToString().Asc())
                        {
                            (sheet.get_Range(((char)ascvalue) + row.ToString(),
                                System.Type.Missing)).Copy((sheet.get_Range(((char)ascvalue) + rowno.ToString(), System.Type.Missing)));
                            string s = "";
                            // Reading Formula can throw; s then stays empty and the cell is
                            // treated as a constant.
                            try
                            {
                                s = ((sheet.get_Range(((char)ascvalue) + row.ToString(), System.Type.Missing)).Formula).ToString();
                            }
                            catch { }
                            if (!s.StartsWith("="))
                                (sheet.get_Range(((char)ascvalue) + rowno.ToString(), System.Type.Missing)).Value2 = "";
                        }
                        else
                        {
                            // Outside the table span, the clicked column gets an empty cell in
                            // each new row.
                            if (col == ((char)ascvalue).ToString())
                            {
                                (sheet.get_Range(((char)ascvalue) + rowno.ToString(), System.Type.Missing)).Value2 = "";
                            }
                            else
                            {
                                // Only values are written here, not formats. Absolute references
                                // are renumbered too, since the pattern accepts $ before the
                                // digits: from row 1 to 11, "=$B$1" becomes "=$B$11", while "B10"
                                // stays because its digits go on past the row number.
                                string s = "";
                                try
                                {
                                    s = ((sheet.get_Range(((char)ascvalue) + row.ToString(), System.Type.Missing)).Formula).ToString();
                                }
                                catch
                                { }
                                // A plain value is copied as is. A formula is copied as text with
                                // each cell reference to the source row renumbered. For example,
                                // row 1 to row 11 turns "=B1+C10" into "=B11+C10".
                                if (!s.StartsWith("="))
                                {
                                    (sheet.get_Range(((char)ascvalue) + rowno.ToString(), System.Type.Missing)).Value2 = (sheet.get_Range(((char)ascvalue) + row.ToString(), System.Type.Missing)).Value2;
                                }
                                else
                                    (sheet.get_Range(((char)ascvalue) + rowno.ToString(), System.Type.Missing)).Value2 = Regex.Replace(((sheet.get_Range(((char)ascvalue) + row.ToString(), System.Type.Missing)).Formula).ToString(), @"(?<=[A-Za-z$])" + row.ToString() + @"(?!\d)", rowno.ToString());
                            }
                        }
                    }
                }
                //auto-increment
                foreach (Placeholder ph in this.lytDet.Placeholders)
                {
                    // ph comes from the layout read before insertion, so its EndRow is the old
                    // one, and the auto-increment marker that sat just below it has moved down by
                    // noofrows.
                    if (ph.PlaceholderId == "#EXTDOM#" && this.lytDet.IsPlaceholderVertical(ph))
                    {
                        // For a placeholder on rows 10-12 with 2 rows added, row 15 is checked and
                        // rows 10 to 14 get 1 to 5.
                        if (((sheet.get_Range(ph.StartCol + (ph.EndRow + noofrows + 1), System.Type.Missing)).Value2)
                            .ToNullString() == TextData.AutoIncrement)
                        {
                            int icounter = 1;
                            for (int i = ph.StartRow; i <= ph.EndRow + noofrows; i++)
                            {
                                (sheet.get_Range(ph.StartCol + i, System.Type.Missing)).Value2 = icounter++;
                            }
                        }
                    }
                }
                st.LockAllSheets(sheet.Name);
                this.Close();
            }
        }
        /// <summary>
        /// A row is removed only when it repeats the row above in both the left primary and the
        /// left domain column; empty cells read as "" so two blanks count as equal. The table's
        /// first row is refused outright. Example: X/Y on row 7 and X/Y on row 8 lets row 8 go; X/Y
        /// over X/Z does not.
        /// </summary>
        public static void DeleteDomainRow(string col, int row, LayoutDetails lytDet)
        {
            Worksheet sheet = CommonData._WORKBOOK.ActiveSheet as Worksheet;
            if (row == lytDet.TablePlaceholder.StartRow)
            {
                MessageBox.Show("Cannot delete the first domain-row");
                return;
            }
            string currentprimarycol = "";
            if (((sheet.get_Range(lytDet.GetLeftPrimaryCol() + row, System.Type.Missing)).Value2) != null)
                currentprimarycol = ((sheet.get_Range(lytDet.GetLeftPrimaryCol() + row, System.Type.Missing)).Value2).ToString();
            string prevprimarycol = "";
            if (((sheet.get_Range(lytDet.GetLeftPrimaryCol() + (row - 1), System.Type.Missing)).Value2) != null)
                prevprimarycol = ((sheet.get_Range(lytDet.GetLeftPrimaryCol() + (row - 1), System.Type.Missing)).Value2).ToString();
            if (currentprimarycol == prevprimarycol)
            {
                string currentdomaintxt = "";
                if (((sheet.get_Range(lytDet.GetLeftDomainCol() + row, System.Type.Missing)).Value2) != null)
                    currentdomaintxt = ((sheet.get_Range(lytDet.GetLeftDomainCol() + row, System.Type.Missing)).Value2).ToString();
                string prevdomaintxt = "";
                if (((sheet.get_Range(lytDet.GetLeftDomainCol() + (row - 1), System.Type.Missing)).Value2) != null)
                    prevdomaintxt = ((sheet.get_Range(lytDet.GetLeftDomainCol() + (row - 1), System.Type.Missing)).Value2).ToString();
                if(currentdomaintxt == prevdomaintxt)
                {
                    Startup st = new Startup();
                    st.UnlockAllSheets(sheet.Name);
                    LayoutEditorBL edit = new LayoutEditorBL();
                    edit.DeleteRowsFromTable(1, ref sheet, row, lytDet.TablePlaceholder.StartCol, true);
                    foreach (Placeholder ph in lytDet.Placeholders)
                    {
                        if (ph.PlaceholderId == "#EXTDOM#" && lytDet.IsPlaceholderVertical(ph))
                        {
                            // With one row gone, the marker that sat at EndRow+1 is now at EndRow,
                            // and numbering covers StartRow to EndRow-1: a placeholder on rows
                            // 10-12 ends up numbered 1 and 2 on rows 10 and 11.
                            if (((sheet.get_Range(ph.StartCol + (ph.EndRow + -1 + 1), System.Type.Missing)).Value2).ToNullString()
                                == TextData.AutoIncrement)
                            {
                                int icounter = 1;
                                for (int i = ph.StartRow; i <= ph.EndRow + -1; i++)
                                {
                                    (sheet.get_Range(ph.StartCol + i, System.Type.Missing)).Value2 = icounter++;
                                }
                            }
                        }
                    }
                    st.LockAllSheets(sheet.Name);
                    MessageBox.Show("Domain Row deleted");
                    return;
                }
            }
            MessageBox.Show("Domain Row cannot be deleted");
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-style layout. The spinner's Minimum and Value are both 1, built from the
        /// decimal bit array {1,0,0,0}, and its Maximum stays at the control default.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.label2 = new Label();
            this.txtShtNam = new TextBox();
            this.txtCellAddr = new TextBox();
            this.btnSubmit = new Button();
            this.nmUdRows = new NumericUpDown();
            this.label3 = new Label();
            ((ISupportInitialize)nmUdRows).BeginInit();
            base.SuspendLayout();
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Size = new Size(0x42, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Sheet Name";
            this.label2.AutoSize = true;
            this.label2.Location = new Point(12, 0x31);
            this.label2.Name = "label2";
            this.label2.Size = new Size(0x41, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "Cell Address";
            this.txtShtNam.BackColor = Color.White;
            this.txtShtNam.Location = new Point(90, 15);
            this.txtShtNam.Name = "txtShtNam";
            this.txtShtNam.ReadOnly = true;
            this.txtShtNam.Size = new Size(0x87, 20);
            this.txtShtNam.TabIndex = 2;
            this.txtCellAddr.BackColor = Color.White;
            this.txtCellAddr.Location = new Point(90, 0x2e);
            this.txtCellAddr.Name = "txtCellAddr";
            this.txtCellAddr.ReadOnly = true;
            this.txtCellAddr.Size = new Size(0x87, 20);
            this.txtCellAddr.TabIndex = 3;
            this.btnSubmit.BackColor = Color.Gray;
            this.btnSubmit.Font = new Font("Microsoft Sans Serif", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.btnSubmit.ForeColor = Color.White;
            this.btnSubmit.Location = new Point(0x42, 0x6f);
            this.btnSubmit.Name = "btnSubmit";
            this.btnSubmit.Size = new Size(100, 0x20);
            this.btnSubmit.TabIndex = 4;
            this.btnSubmit.Text = "Submit";
            this.btnSubmit.UseVisualStyleBackColor = false;
            this.btnSubmit.Click += new EventHandler(this.btnSubmit_Click);
            this.nmUdRows.Location = new Point(90, 0x4f);
            NumericUpDown local1 = this.nmUdRows;
            int[] bits = new int[] { 1, 0, 0, 0 };
            local1.Minimum = new decimal(bits);
            this.nmUdRows.Name = "nmUdRows";
            this.nmUdRows.Size = new Size(0x3f, 20);
            this.nmUdRows.TabIndex = 5;
            NumericUpDown local2 = this.nmUdRows;
            bits = new int[] { 1, 0, 0, 0 };
            local2.Value = new decimal(bits);
            this.label3.AutoSize = true;
            this.label3.Location = new Point(12, 0x51);
            this.label3.Name = "label3";
            this.label3.Size = new Size(0x48, 13);
            this.label3.TabIndex = 6;
            this.label3.Text = "Rows To Add";
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(0xf2, 0x97);
            base.Controls.Add(this.label3);
            base.Controls.Add(this.nmUdRows);
            base.Controls.Add(this.btnSubmit);
            base.Controls.Add(this.txtCellAddr);
            base.Controls.Add(this.txtShtNam);
            base.Controls.Add(this.label2);
            base.Controls.Add(this.label1);
            base.Name = "AddDynExtRows";
            base.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Add Domain Rows";
            ((ISupportInitialize)nmUdRows).EndInit();
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
