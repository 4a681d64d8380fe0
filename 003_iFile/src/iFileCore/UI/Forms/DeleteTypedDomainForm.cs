/*
 * Lists the typed domain values in one layout's rows of an Excel worksheet and lets the user tick
 * the rows to delete. The constructor reads the values into _lstTypedDomain and loads the linked
 * child layout's column into _colCArr. It then binds both to the grid. Ticking a box is checked
 * against _colCArr, and the Delete button removes the ticked worksheet rows. After that it shrinks
 * the layout bounds, shifts the child layout up and renumbers the row references kept in _colCArr.
 * Every step works on the shared _ws and _lytDet objects passed in by reference, so their row
 * bounds change for the caller too.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using iFile.iFileCore.Classes;
using iFile.iFileCustom.Utility;
using System.Linq;

namespace iFile.iFileCore.UI.Forms
{
    public partial class DeleteTypedDomainForm : iFile.iFileCustom.UI.Forms.BaseForm
    {
        /// <summary>
        /// Worksheet and layout passed in by the caller; the Delete handler changes their rows and
        /// placeholder bounds in place.
        /// </summary>
        Microsoft.Office.Interop.Excel.Worksheet _ws;
        iFile.iFileCore.Classes.LayoutDetails _lytDet;
        iFile.iFileCore.Classes.SheetDetails _shtDet;
        /// <summary>
        /// Typed domain values keyed by their worksheet row number; the key becomes the hidden
        /// ColRowNo column and later the row to delete.
        /// </summary>
        Dictionary<int, string> _lstTypedDomain;
        /// <summary>
        /// Cells of the child layout's table column, read as a two-dimensional array indexed from 1
        /// in both dimensions (as every loop over it assumes), with one column. It stays null when
        /// no child layout is found.
        /// </summary>
        System.Array _colCArr = null; //Added For Table RowHeader sync

        String _rptName = "";
        System.Data.DataTable _dt = null;

        /// <summary>
        /// Chained by the public constructor so the designer controls and the base form exist
        /// before any grid setup runs.
        /// </summary>
        private DeleteTypedDomainForm()
        {
            InitializeComponent();
            this.IntializeValuesCommon();
        }

        public DeleteTypedDomainForm(ref Microsoft.Office.Interop.Excel.Worksheet ws, ref LayoutDetails lytDet): this()
        {
            _ws = ws;
            _lytDet = lytDet;
           

            // Fills the grid and reads the worksheet at once, so _ws and _lytDet must be assigned
            // before this call.
            _rptName = FilingInformationElementData.GetValue(FilingInfoConstant.ReportNameElement);

            _lstTypedDomain = new Dictionary<int, string>();
            IntilizedTypedDomainTable();
        }

       

        private void getListOfTypedDomain()
        {
            getListOfTypedDomainRowWise();
        }

        private void getListOfTypedDomainRowWise()
        {
            // Scans the table placeholder's rows inclusively. For example, StartRow 10 and EndRow
            // 14 give rows 10 to 14, unless one of the two layout checks below narrows the range.
            int rowNo = _lytDet.TablePlaceholder.StartRow;
            int EndRow = _lytDet.TablePlaceholder.EndRow;

            bool hasAutoRowAdditionInTable = CommonData.IsARIndebtednessLayout1(_lytDet);
            if (hasAutoRowAdditionInTable)
            {
                // For this layout kind the first table row is skipped, and the end row is kept.
                rowNo = rowNo + 1;
            }
            else
            {
                bool hasFixedTotalAndSubTotal = CommonData.isARSectionE_ii(_lytDet);
                if (hasFixedTotalAndSubTotal)
                {
                    // For this layout kind the last table row is left out of the list.
                    EndRow = EndRow - 1;
                }
            }

            while (rowNo <= EndRow)
            {
                // Reads the cell in the layout's start column on this row; an empty cell gives an
                // empty string rather than null.
                String typedDomainValue = Convert.ToString(_ws.get_Range(_lytDet.StartCol + rowNo).Value2);
                _lstTypedDomain.Add(rowNo, typedDomainValue);
                rowNo = rowNo + 1;
            }
           
        }

        private void IntilizedTypedDomainTable()
        {
               getListOfTypedDomain();

                // Finds the child layout linked to this column; the name is the text before the
                // first '|'.
                string mappedLayout = SheetCustomization.GetCopyColumn(_lytDet.StartCol, _ws.Name, _lytDet.LayoutName);
                string lytDomIndCol = SheetCustomization.GetLayoutAndChildColumn(mappedLayout, _lytDet.LayoutName, _ws.Name);

                if (!string.IsNullOrEmpty(lytDomIndCol))
                {
                    String chLytNm = lytDomIndCol.Split('|')[0];
                    SheetEditorBL seBl = new SheetEditorBL();
                    // Sheet details are kept in _shtDet so the Delete handler can find the same
                    // child layout again.
                    _shtDet = seBl.GetSheetDetails(_ws.Name, true, true);
                   
                    LayoutDetails childLytDet = _shtDet.Layouts.Find(p => p.LayoutName == chLytNm);
                    if (childLytDet != null)
                    {
                        if (CommonData.IsARIndebtednessLayout2(childLytDet) == false)
                        {
                            // The two branches differ only in the column used: the table
                            // placeholder's start column here, and the layout's own start column
                            // below.
                            Range colCRnge = _ws.get_Range(childLytDet.TablePlaceholder.StartCol + childLytDet.TablePlaceholder.StartRow, childLytDet.TablePlaceholder.StartCol + childLytDet.TablePlaceholder.EndRow);
                            _colCArr = CommonData.ReadAllValues(colCRnge);
                        }
                        else
                        {
                            String startCol = childLytDet.StartCol;
                            Range colCRnge = _ws.Range[startCol + childLytDet.TablePlaceholder.StartRow, startCol + childLytDet.TablePlaceholder.EndRow];
                            _colCArr = CommonData.ReadAllValues(colCRnge);
                        }
                    }
                }
               

            #region "Populate datagridview"            
            _dt = new System.Data.DataTable();          
            // Only IsDeleteing stays editable; it starts false in every row, so its cell value is
            // never null when read on Delete.
            _dt.Columns.Add("IsDeleteing", typeof(Boolean));
            _dt.Columns.Add("ColRowNo", typeof(int));
            _dt.Columns.Add("TypedDomainValue", typeof(String));

            foreach (var kpr in _lstTypedDomain)
            {
                _dt.Rows.Add(false, kpr.Key, kpr.Value);
            }

            // Without the new-row placeholder, Rows.Count equals the number of typed domain
            // values, which the "all rows selected" check relies on.
            dataGridView1.AllowUserToAddRows = false;
            dataGridView1.DataSource = _dt;
            dataGridView1.Columns["ColRowNo"].Visible = false;
            dataGridView1.Columns["TypedDomainValue"].ReadOnly = true;
            for (int i = 0; i < dataGridView1.Columns.Count; i++)
            {
                dataGridView1.Columns[i].Width = 300;
                dataGridView1.Columns[i].SortMode = DataGridViewColumnSortMode.NotSortable;
                dataGridView1.Columns[i].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

            }
            dataGridView1.Focus();
            // An empty handler still stops the grid from showing its default error dialog for
            // binding errors.
            dataGridView1.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dgDimDom_DataError);
            #endregion
               
        }

        private void dgDimDom_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
        }

        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void btn_DeleteTypedDomain_Click(object sender, EventArgs e)
        {
            try
            {
                #region "Datagrid Validation & listindex Creation"
                SheetEditorBL seBL = new SheetEditorBL();
                // Screen updating is turned off before validation. The finally block turns it on
                // again, even when a validation step returns early.
                CommonData._WORKBOOK.Application.ScreenUpdating = false;

                List<int> listrowNos = new List<int>();
                List<String> typedDomainValue = new List<string>();

                // Walks the grid from the bottom, so row numbers are collected in descending
                // order. Deleting the highest row first leaves the lower rows' numbers unchanged.
                for (int i = dataGridView1.Rows.Count - 1; i >= 0; i--)
                {
                    var row = dataGridView1.Rows[i];
                    Boolean isDelete = Convert.ToBoolean(row.Cells["IsDeleteing"].Value.ToString());  

                    if (isDelete)
                    {
                        int rowNo = Convert.ToInt32(row.Cells["ColRowNo"].Value.ToString());
                        String typedvalue = row.Cells["TypedDomainValue"].Value.ToString();
                        listrowNos.Add(rowNo);
                        typedDomainValue.Add(typedvalue);
                    }
                }

                // Deleting every typed domain is refused. The form stays open after this or either
                // of the next two returns.
                if (listrowNos.Count == dataGridView1.Rows.Count)
                {
                    MessageBox.Show(iFile.iFileCore.Classes.LngLbl.Get(MessageResource.AddDelTypedDomain_Msg1, CommonData._ToolLanguage));
                    return;
                }
                if (listrowNos.Count == 0)
                {
                    MessageBox.Show(iFile.iFileCore.Classes.LngLbl.Get(MessageResource.AddDelTypedDomain_Msg6, CommonData._ToolLanguage));
                    return;
                }
                if (MsgBox.Show(iFile.iFileCore.Classes.LngLbl.Get(MessageResource.AddDelTypedDomain_Msg7, CommonData._ToolLanguage), MessageBoxIcon.Question) == DialogResult.No)
                {
                    return;
                }


                #endregion

                // Sheets are unlocked only for the row deletions and layout updates, then locked
                // again after them.
                Startup.UnlockAllSheets(_ws.Name);
                foreach (int rowNo in listrowNos)
                {
                    deleteTypedDomainRowWise(rowNo);
                }

                int rowsCount = listrowNos.Count;
                // With no "#DOM#" placeholder, only the rows are deleted; the child layout and
                // formulas are left as they are.
                Placeholder domPlaceHolder = _lytDet.LeftPlaceholders().Find(p => p.PlaceholderId == "#DOM#");
                if(domPlaceHolder != null)
                {
                    String domColName = domPlaceHolder.StartCol;

                    //Step 1: Reset TypedDomain for same axis
                    CommonData.ResetTypedDomainMemberAfterDomainChanges(_lytDet, _ws, domColName);

                    bool hasAutoAddRowsInTable = CommonData.IsARIndebtednessLayout1(_lytDet);
                    String companyLytCol = SheetCustomization.GetCopyColumn(domColName, _ws.Name, _lytDet.LayoutName);
                    if ((SheetCustomization.IsParentColCheck(companyLytCol, _ws.Name, _lytDet.LayoutName) && hasAutoAddRowsInTable == false) && _shtDet != null && _shtDet.Layouts.Count > 0)
                    {
                        String lytDomIndCol = SheetCustomization.GetLayoutAndChildColumn(companyLytCol, _lytDet.LayoutName, _ws.Name);
                        if (!string.IsNullOrEmpty(lytDomIndCol))
                        {
                            String chLytNm = lytDomIndCol.Split('|')[0];
                            LayoutDetails childLytDet = _shtDet.Layouts.Find(p => p.LayoutName == chLytNm);
                            if (childLytDet != null)
                            {
                                // Moves the child layout's recorded rows up by the number of
                                // deleted rows to match the rows' new positions. For example, with
                                // 2 rows deleted, StartRow 40 becomes 38.
                                childLytDet.StartRow = childLytDet.StartRow - rowsCount;
                                childLytDet.EndRow = childLytDet.EndRow - rowsCount;

                                childLytDet.TablePlaceholder.EndRow = childLytDet.TablePlaceholder.EndRow - rowsCount;
                                childLytDet.TablePlaceholder.StartRow = childLytDet.TablePlaceholder.StartRow - rowsCount;

                                // The range is taken after the shift so that the write-back below
                                // lands on the moved cells.
                                Range colCRnge = _ws.get_Range(childLytDet.TablePlaceholder.StartCol + childLytDet.TablePlaceholder.StartRow, childLytDet.TablePlaceholder.StartCol + childLytDet.TablePlaceholder.EndRow);
                                if (_colCArr != null)
                                {
                                    for (int i = 0; i < rowsCount; i++)
                                    {
                                        int dOrrowNo = -1;
                                        // Only typed domain values that parse as integers are
                                        // matched against the child column's references.
                                        bool isValid = int.TryParse(typedDomainValue[i], out dOrrowNo);
                                        if (isValid)
                                        {
                                            for (int j = 1; j <= _colCArr.Length; j++)
                                            {
                                                String dRowNoInChildSheet = Convert.ToString(_colCArr.GetValue(j, 1));
                                                int dRowNo = -1;
                                                if (!string.IsNullOrEmpty(dRowNoInChildSheet))
                                                {
                                                    isValid = int.TryParse(dRowNoInChildSheet, out dRowNo);
                                                    if (isValid)
                                                    {
                                                        // A reference to a deleted value is cleared. A
                                                        // higher reference moves down by one, keeping four
                                                        // digits: with "0003" deleted, "0005" becomes
                                                        // "0004".
                                                        if (dRowNo == dOrrowNo)
                                                        {
                                                            _colCArr.SetValue("", j, 1);
                                                        }
                                                        else if (dRowNo > dOrrowNo)
                                                        {
                                                            dRowNo = dRowNo - 1;
                                                            _colCArr.SetValue(dRowNo.ToString("0000"), j, 1);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }                                
                                    // Writes the whole renumbered array back to the sheet in a
                                    // single assignment.
                                    colCRnge.Value2 = _colCArr;
                                }                             
                            }
                        }
                    }

                    //Step 3: reset total sub total formulas.
                    CommonData.ResetTotalRowFormulaCalculationForDomainChanges(_lytDet, _ws);

                }
                Startup.LockAllSheets(_ws.Name);

                CommonData._WORKBOOK.Application.ScreenUpdating = true;

                MessageBox.Show(iFile.iFileCore.Classes.LngLbl.Get(MessageResource.AddDelTypedDomain_Msg8, CommonData._ToolLanguage));
                this.Close();

            }
            catch (Exception ex)
            {
                // On any failure the error is logged and shown. The screen-updating flag is
                // restored, and the form then closes below.
                ApplicationLog.WriteLog(ex);
                MessageBox.Show(ex.ToString());
               
            }
            finally
            {
                CommonData._WORKBOOK.Application.ScreenUpdating = true;
               
            }
            this.Close();
        }

        private void deleteTypedDomainRowWise(int rowNo)
        {
           
            //Delete Row 
            _ws.get_Range("D" + rowNo).EntireRow.Delete(XlDeleteShiftDirection.xlShiftUp);
            // Each deletion shrinks the parent table by one row, so after N deletions EndRow is N
            // smaller.
            _lytDet.TablePlaceholder.EndRow = _lytDet.TablePlaceholder.EndRow - 1;
        }

        private void dataGridView1_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Reacts only when the checkbox column becomes true. Setting it back to false below
            // raises this event again, but that call does nothing.
            if (e.ColumnIndex == 0)
            {
                if (Convert.ToBoolean(((DataGridView)sender)[e.ColumnIndex, e.RowIndex].Value))
                {
                    // A value still referenced in the child layout's column cannot be marked for
                    // deletion; the user is told, and the tick is undone.
                    if (_colCArr != null && _colCArr.Length > 0)
                    {
                        var row = dataGridView1.Rows[e.RowIndex];
                        for (int j = 1; j <= _colCArr.Length; j++)
                        {
                            String dValue = Convert.ToString(_colCArr.GetValue(j, 1));
                            if (dValue == row.Cells["TypedDomainValue"].Value.ToString())
                            {
                                MsgBox.Show(MessageResource.AR_Val_deletRow, MessageBoxIcon.Asterisk);
                                ((DataGridView)sender)[e.ColumnIndex, e.RowIndex].Value = false;
                                break;
                            }
                        }
                    }
                }
            }
        }

        private void dataGridView1_OnCellMouseUp(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.ColumnIndex == 0)
            {
                // Commits the checkbox edit at once, so CellValueChanged runs on the click instead
                // of only when the cell loses focus.
                dataGridView1.EndEdit();
            }
        }

        private void dataGridView1_OnCellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex == 0)
            {
                // Same commit for double clicks, so fast toggling also runs the reference check.
                dataGridView1.EndEdit();
            }
        }
    }
}
