/*
 * A dialog that adds a new row to a tuple table in an Excel worksheet, based on the cell that was
 * active when it opened. The constructor turns each id into its standard-role label and offers
 * every label except the first id's in a drop-down. On Add, the chosen label is mapped back to its
 * id. A colon-joined relation path is built from the reversed id list, and the insert row is found
 * by scanning the sheet's relation row and locked cells. AddNewTupleRow then unlocks all sheets,
 * duplicates the row, clears and re-locks cells, and locks all sheets again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using iFile.iFileCore.Classes;
using iFile.iFileCustom.UI.Forms;
using iFile.iFileCustom.Utility;
using Microsoft.Office.Interop.Excel;
using Clipboard = System.Windows.Forms.Clipboard;
using MessageBox = System.Windows.Forms.MessageBox;
using Range = Microsoft.Office.Interop.Excel.Range;
using Startup = iFile.iFileCore.Classes.Startup;

namespace iFile.iFileCore.UI.Forms
{
    public class AddTupleChild : BaseForm
    {
        System.Windows.Forms.Label label1;
        TaxonomyLoader.TaxonomyManaging txm = new TaxonomyLoader.TaxonomyManaging();
        TupleRelation tpRel = new TupleRelation();
        /// <summary>
        /// Labels shown in the combo box; the first id's label is left out.
        /// </summary>
        List<string> _nameList = new List<string>();
        List<string> _idLst = new List<string>();
        int _curRow = 0;
        int _curCol = 0;
        /// <summary>
        /// Maps each label back to its id; Add throws ArgumentException if two ids share a label.
        /// </summary>
        Dictionary<string, string> dic = new Dictionary<string, string>();
        System.Windows.Forms.ComboBox cmbxTuple;
        System.Windows.Forms.Button btnCancel;
        System.Windows.Forms.Button btnAdd;
        Worksheet _ws = null;
        public AddTupleChild(List<string> lst, Worksheet ws)
        {
            InitializeComponent();
            IntializeValuesCommon();
            // Stored once here, so every later step works from the cell that was active when the
            // dialog opened.
            _curRow = ws.Application.ActiveCell.Row; //curRow
            _curCol = ws.Application.ActiveCell.Column;//curCol
            // The caller's list is kept by reference, so the Reverse in btnAdd_Click also reverses
            // the caller's list.
            _idLst = lst;
            _ws = ws;
            for (int i = 0; i < _idLst.Count; i++)
            {
                dic.Add(txm.GetLabelValue(_idLst[i], "http://www.xbrl.org/2003/role/label"), _idLst[i]);
                if (i > 0)
                {
                    _nameList.Add(txm.GetLabelValue(_idLst[i], "http://www.xbrl.org/2003/role/label"));
                }
            }
            cmbxTuple.DataSource = _nameList;
        }
        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        private void btnAdd_Click(object sender, System.EventArgs e)
        {
            string abs = string.Empty;
            bool isParent = false;
            int newRow = 0;
            string tupRel = string.Empty;
            // Return without touching the sheet when the selected label has no id.
            if (dic.ContainsKey(cmbxTuple.SelectedValue.ToString()))
            {
                abs = dic[cmbxTuple.SelectedValue.ToString()];
            }
            else
            {
                return;
            }
            if (abs != string.Empty)
            {
                // Reversing first makes the relation path start at the original last id. For
                // example, [A,B,C] with B chosen becomes [C,B,A], giving "C:B"; isParent is true
                // only when C is chosen.
                _idLst.Reverse();
                tupRel = GetTupleRelationOfClickedItem(abs, _idLst);
                newRow = GetStartRowForSelectedTuple(tupRel, _curCol, _curRow);
                if (_idLst[0] == abs)
                {
                    isParent = true;
                }
            }
            AddNewTupleRow(tupRel, newRow, isParent);
            Close();
        }

        public int GetStartRowForSelectedTuple(String tupleName, int curCol, int curRow)
        {
            // The search starts one row below the active cell; the layout is looked up from that
            // row.
            curRow = curRow + 1;
            try
            {
                LayoutDetails lyt = tpRel.GetLayoutFromSheet(curCol, curRow, _ws);
                int rowOfRel = lyt.GetTupleRelationRow();

                // Step left while the relation-row cell still contains the path. When the layout's
                // start column is reached, step once more, so startCol below is the leftmost
                // matching column.
                while (Convert.ToString(_ws.Range[string.Concat(curCol.Chr(), rowOfRel)].Value2).Contains(tupleName))
                {
                    curCol--;
                    if (curCol <= lyt.StartCol.Asc())
                    {
                        curCol--;
                        break;
                    }
                }
                string startCol = (curCol + 1).Chr();
                // Walk down through locked cells in that column, no further than the table's end
                // row. The result is the last row before the first unlocked one: from active row
                // 10 with rows 11–12 locked and 13 unlocked, it returns 12.
                while (Convert.ToBoolean(_ws.Range[string.Concat(startCol, curRow)].Locked) == true && curRow <= lyt.TablePlaceholder.EndRow)
                {
                    curRow++;
                }
                return curRow - 1;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            
        }

        public void AddNewTupleRow(string tupRel, int newRow, bool isParent)
        {
            LayoutDetails lyt = tpRel.GetLayoutFromSheet(_curCol, _curRow, _ws);
            try
            {
                Startup.UnlockAllSheets(_ws.Name);
                // The whole row at newRow is copied and inserted at newRow with a downward shift,
                // leaving two identical rows at newRow and newRow + 1.
                Range rangToCopy = _ws.Range[(lyt.StartCol + newRow), (string.Concat((lyt.EndCol.Asc() - 1).Chr(), newRow))].EntireRow;
                Range cellToPaste = _ws.Range[(lyt.GetActualStartCol() + newRow)];
                cellToPaste.Insert(XlInsertShiftDirection.xlShiftDown, rangToCopy.Copy());
                int sCol = lyt.TablePlaceholder.StartCol.Asc();
                int eCol = lyt.TablePlaceholder.EndCol.Asc();
                // Clears row newRow + 1 across the table placeholder columns, keeping only cells
                // that read "[Text block added]".
                for (int c = sCol; c <= eCol; c++)
                {
                    Range cell = _ws.Range[(c.Chr() + (newRow + 1))];
                    if (cell.Value2 != null && Convert.ToString(cell.Value2) != "[Text block added]")
                    {
                        cell.Value2 = null;
                    }
                }
                // The whole span is locked first; the branches below then unlock only the cells
                // meant to be edited.
                _ws.Range[(lyt.StartCol + (newRow + 1)), (string.Concat((lyt.EndCol.Asc() - 1).Chr(), (newRow + 1)))].Locked = true;
                if (isParent == false)
                {
                    // For a child tuple, only the columns of the chosen path are unlocked and
                    // their fill pattern removed.
                    Range selectedTupleRange = GetSelectedTupleRangeFromStartForNewRow(tupRel, lyt, newRow);
                    selectedTupleRange.Locked = false;
                    selectedTupleRange.Interior.Pattern = XlPattern.xlPatternNone;
                }
                else
                {
                    TaxonomyLoader.XsdElement tagD = new TaxonomyLoader.XsdElement();
                    string uri = string.Empty;
                    string strTag = string.Empty;
                    for (int c = sCol; c <= eCol; c++)
                    {
                        tagD = null;
                        // For the parent, each column's element is the text after the last colon
                        // in its relation-row cell. Date and dateTime items stay locked; other
                        // types, and names the taxonomy does not resolve, are unlocked.
                        uri = Convert.ToString(_ws.Range[(c.Chr() + lyt.GetTupleRelationRow())].Value2);
                        strTag = Regex.Split(uri, ":").Last();
                        tagD = txm.GetElementDetailByHref(strTag);
                        if (tagD != null)
                        {
                            if (tagD.Type == "http://www.xbrl.org/2003/instance:dateTimeItemType" || tagD.Type == "http://www.xbrl.org/2003/instance:dateItemType")
                            {
                                _ws.Range[(c.Chr() + (newRow + 1))].Locked = true;
                            }
                            else
                            {
                                _ws.Range[(c.Chr() + (newRow + 1))].Locked = false;
                            }
                        }
                        else
                        {
                            _ws.Range[(c.Chr() + (newRow + 1))].Locked = false;
                        }
                    }
                    _ws.Range[(lyt.StartCol + (newRow + 1)), (string.Concat((lyt.EndCol.Asc() - 1).Chr(), (newRow + 1)))].Borders.LineStyle = XlLineStyle.xlDot;

                }
                _ws.Range[(lyt.StartCol + (newRow + 1)), (string.Concat((lyt.EndCol.Asc() - 1).Chr(), (newRow + 1)))].Borders.LineStyle = XlLineStyle.xlDot;

                // This is reached only when no step above throws; on an exception the catch logs
                // it and shows a general message instead.
                Startup.LockAllSheets(_ws.Name);
            }
            catch (Exception ex)
            {
                ApplicationLog.WriteLog(ex);
                MsgBox.Show(MessageResource.GEN_02, ex);
            }
        }
        public Range GetSelectedTupleRangeFromStartForNewRow(string tupleRel, LayoutDetails lyt, int newRow)
        {
            TupleRelation tpRel = new TupleRelation();
            int curRow = 0;
            curRow = newRow;
            int curCol = lyt.StartCol.Asc();
            string startCol = string.Empty, endCol = string.Empty;
            int relRow = lyt.GetTupleRelationRow();

            // Scan right from the layout start for the first relation-row cell containing the
            // path, stopping near EndCol. Contains is a substring test, so deeper paths also
            // match. For example, "C:B", "C:B:X", "C:Y" in columns D, E, F with path "C:B" gives D
            // to E.
            while (!Convert.ToString(_ws.Range[string.Concat(curCol.Chr(), relRow)].Value2).Contains(tupleRel))
            {
                curCol = curCol + 1;
                if (curCol >= lyt.EndCol.Asc() - 1)
                {
                    curCol = curCol + 1;
                    break;
                }
            }
            startCol = curCol.Chr();
            // Continue right while cells still match; endCol is the last matching column.
            while (Convert.ToString(_ws.Range[string.Concat(curCol.Chr(), relRow)].Value2).Contains(tupleRel))
            {
                curCol = curCol + 1;
                if (curCol >= lyt.EndCol.Asc() - 1)
                {
                    curCol = curCol + 1;
                    break;
                }
            }
            endCol = (curCol - 1).Chr();
            Range range1 = null;
            if (startCol != string.Empty && endCol != string.Empty)
                range1 = _ws.Range[startCol + (curRow + 1), endCol + (curRow + 1)];
            return range1;

        }
        public string GetTupleRelationOfClickedItem(String tag, List<string> tupEle)
        {
            string label = string.Empty;
            try
            {
                // temp is the same list object, not a copy.
                List<string> temp = tupEle;
                for (int i = 0; i < temp.Count(); i++)
                {
                    if (temp[i] != tag)
                    {
                        // Ids are appended with a trailing colon up to and including the clicked
                        // tag. If the tag is absent, the whole list is joined.
                        label = label + temp[i] + ':';
                    }
                    else
                    {
                        label = label + temp[i] + ':';
                        break;
                    }
                }
                // Drops the final colon. On an empty list LastIndexOf returns -1, so Remove
                // throws; the catch logs it and the method returns an empty string.
                label = label.Remove(label.LastIndexOf(':'), 1);
            }
            catch (Exception ex)
            {
                ApplicationLog.WriteLog(ex);
                MsgBox.Show(MessageResource.GEN_02, ex);
            }
            return label;
        }

        protected override void Dispose(bool disposing)
        {
            // Event handlers are detached before the components and base form are disposed.
            CommonUtil.DetachEvents(this);
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        IContainer components = null;
        /// <summary>
        /// A fixed dialog with a label, a drop-down-only combo box (so only listed labels can be
        /// picked), and Add/Cancel buttons wired to their click handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnAdd = new System.Windows.Forms.Button();
            label1 = new System.Windows.Forms.Label();
            cmbxTuple = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(430, 70);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 26);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnAdd
            // 
            this.btnAdd.Location = new System.Drawing.Point(349, 70);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(75, 26);
            this.btnAdd.TabIndex = 2;
            this.btnAdd.Text = "Add";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Location = new System.Drawing.Point(23, 35);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(67, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Select Tuple";
            // 
            // cmbxTuple
            // 
            this.cmbxTuple.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbxTuple.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmbxTuple.FormattingEnabled = true;
            this.cmbxTuple.Location = new System.Drawing.Point(96, 32);
            this.cmbxTuple.Name = "cmbxTuple";
            this.cmbxTuple.Size = new System.Drawing.Size(409, 23);
            this.cmbxTuple.TabIndex = 0;
            // 
            // AddTupleChild
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(531, 119);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.cmbxTuple);
            this.Controls.Add(this.btnAdd);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AddTupleChild";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
