/*
 * Lets the user type custom labels for the element or dimension members behind one worksheet cell.
 * FillDetails reads the cell, fills the grid and remembers the sheet, cell, layout and
 * placeholder. btnSubmit_Click and UpdateUserLabels then use that saved state to write the edited
 * labels back. Sheets are unlocked before each write-back and locked again after it. For dimension
 * placeholders the labels go to UserLabelsBL one domain element at a time. For other placeholders
 * they are joined into a single string and written to the cell.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using TaxonomyLoader;

using iFile.iFileCore.Classes;
using Excel = Microsoft.Office.Interop.Excel;

namespace iFile.Project.UsrLabelPlc
{
    using GetPlaceholderValue = iFile.iFileCore.Classes.GetPlaceholderValue;
    public partial class AddUserLabel : Form
    {
        /// <summary>
        /// Separator used both to split the cell text into per-member labels and to join them back,
        /// so changing it affects reading and writing alike.
        /// </summary>
        public static char s_Lbl = ':';
        /// <summary>
        /// Set only by FillDetails; the write-back methods rely on these fields, so FillDetails
        /// must run before Submit or UpdateUserLabels.
        /// </summary>
        private Microsoft.Office.Interop.Excel.Worksheet curWs;
        private int curRow;
        private string curCol;
        private List<DomainElement> domEles;
        private LayoutDetails lytDet;
        private Placeholder usrLblPlc;
        /// <summary>
        /// Constructor
        /// </summary>
        public AddUserLabel()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Returns false only when a dimension placeholder finds no domain for the cell; otherwise
        /// fills the grid and returns true.
        /// </summary>
        public Boolean FillDetails(string col, int row, Excel.Worksheet ws, LayoutDetails lytDet, Placeholder plc, Boolean showError)
        {
            dgUserLabel.Rows.Clear();
            usrLblPlc = plc;
            object curVal = ws.get_Range(col + row.ToString(), Type.Missing).Value2;
            string s = string.Empty;
            this.lytDet = lytDet;
            if (curVal != null)
                s = curVal.ToString();

            TaxonomyManaging tm = new TaxonomyManaging();
            // Primary placeholder gets a single row pairing the element's label with the cell's
            // current text.
            if (plc.PlaceholderId == "#PRMUSRLBL#")
            {
                PrimaryElement pe = GetPlaceholderValue.GetPrimaryElementForCell(col, row, ref ws, ref lytDet, plc);
                string selectedElement = tm.GetLabelValue(pe.ElHref, pe.LabelRole);
                string newLabel = s;
                dgUserLabel.Rows.Add(new object[] { selectedElement, newLabel });
            }
            else if (plc.PlaceholderId == "#DIMUSRLBL#")
            {
                // A null result means no domain applies to this cell, so the dialog has nothing to
                // show.
                domEles = GetPlaceholderValue.GetDimensionDomainForCell(col, row, ref ws, ref lytDet);
                if (domEles == default(List<DomainElement>))
                {              
                    return false;       
                }
                bool hasValue = false;
                string[] values = null;
                if (s != string.Empty)
                {
                    hasValue = true;
                    // Pieces map to domain elements by position, e.g. "Sales:Cost" with three
                    // members gives "Sales", "Cost" and an empty third label.
                    values = s.Split(s_Lbl);
                }
                int domCount = domEles.Count;
                for (int i = 0; i < domEles.Count; i++)
                {
                    DomainElement de = domEles[i];
                    string selectedElement = tm.GetLabelValue(de.DomHref, "http://www.xbrl.org/2003/role/label");

                    if (hasValue)
                    {
                        dgUserLabel.Rows.Add(new object[] { selectedElement, i < values.Length ? values[i] : string.Empty, false });
                        dgUserLabel[2, dgUserLabel.Rows.Count - 1].ReadOnly = false;
                    }
                    else
                    {
                        dgUserLabel.Rows.Add(new object[] { selectedElement, string.Empty, true });
                        dgUserLabel[2, dgUserLabel.Rows.Count - 1].ReadOnly = true;
                    }
                }


            }
            curWs = ws;
            curRow = row;
            curCol = col;
            // Wrapping plus AutoResizeRows lets long labels show on several lines.
            dgUserLabel.DefaultCellStyle.WrapMode = DataGridViewTriState.True;
            dgUserLabel.AutoResizeRows();

            
            return true;
        }

        private void btnSubmit_Click(object sender, EventArgs e)
        {
            // Sheets stay unlocked only while the label is written, then are locked again before
            // the form closes.
            Startup.UnlockAllSheets(curWs.Name);

            iFile.iFileCore.Classes.UserLabelsBL uLBL = new iFile.iFileCore.Classes.UserLabelsBL();
            string finalUserLabel = "";
            int UserLabelcnt = dgUserLabel.Rows.Count;
            for (int i = 0; i < UserLabelcnt; i++)
            {
                string newLabel = null;
                if (dgUserLabel[1, i].Value != null)
                {
                    newLabel = dgUserLabel[1, i].Value.ToString();
                }
                else
                {
                    newLabel = "";
                }
                // Separator goes between labels only, so rows "A", "" and "B" give "A::B".
                if (i == UserLabelcnt-1)
                {
                    finalUserLabel += newLabel;
                }
                else
                {
                    finalUserLabel += newLabel + s_Lbl.ToString();
                }
                // Blank labels are skipped here, so submitting leaves any stored label for that
                // member unchanged.
                if (usrLblPlc.PlaceholderId == "#DIMUSRLBL#" && newLabel.Trim() != "")
                    uLBL.SetUserLabel(curWs, lytDet, domEles[i].DomHref, newLabel, usrLblPlc);
            }
            // Only non-dimension placeholders write the joined string into the cell.
            if (usrLblPlc.PlaceholderId != "#DIMUSRLBL#")
                curWs.get_Range(curCol + curRow.ToString(), Type.Missing).Value2 = finalUserLabel;

            Startup.LockAllSheets(curWs.Name);
            Close();
            
        }

        /// <summary>
        /// Same write-back as Submit, without closing the form.
        /// </summary>
        public void UpdateUserLabels()
        {
            Startup.UnlockAllSheets(curWs.Name);
            
            iFile.iFileCore.Classes.UserLabelsBL uLBL = new iFile.iFileCore.Classes.UserLabelsBL();
            string finalUserLabel = string.Empty;
            int UserLabelcnt = dgUserLabel.Rows.Count;
            for (int i = 0; i < UserLabelcnt; i++)
            {
                string newLabel = null;
                if (dgUserLabel[1, i].Value != null)
                {
                    newLabel = dgUserLabel[1, i].Value.ToString();
                }
                else
                {
                    newLabel = string.Empty;
                }
                if (i == UserLabelcnt - 1)
                {
                    finalUserLabel += newLabel;
                }
                else
                {
                    finalUserLabel += newLabel + s_Lbl.ToString();
                }
                // Unlike Submit, this passes every member's label, trimmed, including empty ones.
                if (usrLblPlc.PlaceholderId == "#DIMUSRLBL#")
                    uLBL.SetUserLabel(curWs, lytDet, domEles[i].DomHref, newLabel.Trim(), usrLblPlc);
            }
            if (usrLblPlc.PlaceholderId != "#DIMUSRLBL#")
                curWs.get_Range(curCol + curRow.ToString(), Type.Missing).Value2 = finalUserLabel;

            Startup.LockAllSheets(curWs.Name);
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void dgUserLabel_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // Row heights are recomputed after each edit so wrapped text stays fully visible.
            dgUserLabel.AutoResizeRows();
        }
    }
}
