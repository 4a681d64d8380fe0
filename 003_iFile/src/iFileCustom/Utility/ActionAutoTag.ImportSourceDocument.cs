/*
 * Opens a source-document editor beside the active Excel sheet and colours the editor's table
 * cells by whether they hold tag-ready numbers. LaunchImportSourceDcument builds an FrmHtmlEditor
 * from the active sheet's details and wires its drag-drop event to OnDragDropEditorText, but only
 * when IsImportSourceDocumentInstanceRunning finds no open editor. That check also brings an
 * existing editor back into view. HighlightCellsForTaggedOne paints table cells PaleGreen or
 * Orange, and obj_AutoMap and obj_AutoMapDimension pass table data to the active sheet's layout
 * routines.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using iFile.iFileCore.Classes;
using iFile.iFileCustom.Classes;
using iFile.iFileCustom.UI.Forms;
using Excel = Microsoft.Office.Interop.Excel;

namespace iFile.iFileCustom.Utility
{
    public partial class ActionAutoTag
    {
        #region ClassDeclaration
        #endregion
        #region ClassConstructor
        #region Auto Tag Event

        /// <summary>
        /// LaunchImportSourceDcument
        /// </summary>
        internal void LaunchImportSourceDcument()
        {
            // Defaults used when the configured settings are missing: a single-space delimiter and
            // a zero ignore-character difference.
            string[] m_strDelimeter = { " ".ToString() };
            int m_iIgnoreCharacterDifference = 0;
            // The difference is parsed only when both the delimiter and the difference setting
            // have text, so a configured difference with no delimiter stays 0.
            if (!string.IsNullOrEmpty(CommonData.Delimeter) &&
                !string.IsNullOrEmpty(Convert.ToString(CommonData.IgnoreCharacterDifference)))
                m_iIgnoreCharacterDifference = Convert.ToInt32(CommonData.IgnoreCharacterDifference);

            // Whatever LoadDelimiters returns replaces the single-space default.
            m_strDelimeter = CommonData.LoadDelimiters();

            // The && short-circuits, so the instance check runs only when a sheet is active.
            // Because that check can reattach or activate an open editor, it must stay on the
            // right-hand side.
            if (CommonData._WORKBOOK.ActiveSheet != null && IsImportSourceDocumentInstanceRunning() == false)
            {
                Worksheet _Worksheet = CommonData._WORKBOOK.ActiveSheet as Worksheet;
                SheetEditorBL _SheetEditorBL = new SheetEditorBL();
                SheetDetails _SheetDetails = _SheetEditorBL.GetSheetDetails(_Worksheet.Name, true, true);
                // The editor gets an empty file path and an empty DataSet, with the company ID
                // from filing information and the extended link of the active sheet.
                FrmHtmlEditor importSourceDocument = new FrmHtmlEditor("", new DataSet(), FilingInformationExec.GetValueForFilingInfoElement(FilingInfoConstant.CompanyIDElement), _SheetDetails.ExtendedLink, m_strDelimeter, m_iIgnoreCharacterDifference);
                // flagLoadDocument is read right after construction; when it is false the form is
                // never shown or wired.
                if (importSourceDocument.flagLoadDocument)
                {
				    try{
						// The delegate is kept in sourceDocumentDragDrop as well as subscribed, so
						// the same instance stays reachable after this method returns. Exceptions
						// from wiring or showing the form are swallowed.
						importSourceDocument.DragDropAutoMap += sourceDocumentDragDrop = new FrmHtmlEditor.DragDropTextEditor(OnDragDropEditorText);
                        importSourceDocument.Show();
                        importSourceDocument.AttachDetachForm();
						importSourceDocument.Activate();
					}
					catch { };
                }
            }
        }
        #endregion

        #region Information & Common Details

        /// <summary>
        /// IsImportSourceDocumentInstanceRunning
        /// </summary>
        /// <returns></returns>
        public bool IsImportSourceDocumentInstanceRunning()
        {
            foreach (Form openForm in System.Windows.Forms.Application.OpenForms)
            {
                // Open forms are matched by their Name property, not by type, so an editor is
                // recognised only if its Name is "ImportSourceDocument".
                if (openForm.Name.Equals("ImportSourceDocument"))
                {
                    // The cast assumes any form with that name is an FrmHtmlEditor. The editor
                    // control is then invalidated, updated and refreshed so it repaints at once.
                    FormWindowState objFormWindowState = (openForm as FrmHtmlEditor).frmWindowState;
                    (openForm as FrmHtmlEditor).EditorControl.CreateGraphics();
                    (openForm as FrmHtmlEditor).EditorControl.Invalidate();
                    (openForm as FrmHtmlEditor).EditorControl.Update();
                    (openForm as FrmHtmlEditor).EditorControl.Refresh();

                    // Restores the window state that the editor recorded in frmWindowState.
                    openForm.WindowState = objFormWindowState;
                    string detachCaption = LngLbl.Get("Detach", CommonData._ToolLanguage);
                    // The button caption shows the current docking state. It is compared
                    // case-insensitively with both the English "Detach" and the localized caption.
                    // If neither matches, the editor is reattached and focused; otherwise it is
                    // only activated.
                    if (!((openForm as FrmHtmlEditor).btnAttachDetach.Text.ToLower().Equals("Detach".ToLower()) ||
                        (openForm as FrmHtmlEditor).btnAttachDetach.Text.ToLower().Equals(detachCaption.ToLower())))
                    {
                        (openForm as FrmHtmlEditor).AttachForm();
                        (openForm as FrmHtmlEditor).EditorControl.Focus();
                    }
                    else
                        openForm.Activate();
                    // Returns at the first match, so any later forms with the same name are left
                    // untouched.
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// HighlightCellsForTaggedOne
        /// </summary>
        /// <param name="cellList"></param>
        internal void HighlightCellsForTaggedOne(List<TXTextControl.TableCell> cellList, int templateColumnCount, bool isNotes)
        {
            // A null or empty list changes nothing and leaves IsDocumentChanged as it is.
            if (cellList != null && cellList.Count > 0)
            {
                foreach (TXTextControl.TableCell objTableCell in cellList)
                {
                    // Cells inside the template's column count are checked by content; any cell to
                    // the right of it is marked Orange below.
                    if (objTableCell.Column <= templateColumnCount)
                    {
                        // PaleGreen when the cell is in column 1, or the table is notes, or the
                        // text parses as a decimal once parentheses are removed. For example,
                        // "(1,234)" in a value column is tested as "1,234".
                        if (!((objTableCell.Column != 1 && !isNotes) && (objTableCell.Length < 0 || string.IsNullOrEmpty(objTableCell.Text)
                            //(only for value columns, empty text should be considered, but not for the very first column (Description) or column with notes heading)
                        || !decimal.TryParse(objTableCell.Text.Trim().Replace("(", "").Replace(")", ""), out var tt)
                        )))
                        {
                            objTableCell.CellFormat.BackColor = Color.PaleGreen;
                            FrmHtmlEditor.IsDocumentChanged = true;
                        }
                        else if (objTableCell.Length >= 0)
                        {
                            // A value column that failed the parse is Orange unless its text is
                            // empty, a hyphen or an en dash, which count as blank values and stay
                            // PaleGreen. A negative Length skips both colours.
                            if (!(string.IsNullOrEmpty(objTableCell.Text) || objTableCell.Text.Equals("-") || objTableCell.Text.Equals("–")))
                            {
                                objTableCell.CellFormat.BackColor = Color.Orange;
                                FrmHtmlEditor.IsDocumentChanged = true;
                            }
                            else
                            {
                                objTableCell.CellFormat.BackColor = Color.PaleGreen;
                                FrmHtmlEditor.IsDocumentChanged = true;
                            }
                        }

                        // Second pass over value columns only: it skips column 1 for normal tables
                        // and columns 1 and 2 for notes. Unlike the first pass, it does not set
                        // IsDocumentChanged.
                        if (objTableCell.Length >= 0 && !(isNotes && objTableCell.Column <= 2) && !(!isNotes && objTableCell.Column <= 1))
                        {
                            string objResultText = objTableCell.Text;

                            if (!string.IsNullOrEmpty(objResultText))
                                objResultText = objResultText.Trim();

                            // Every "(" is removed. ")" is removed only when it is not the first
                            // character of the trimmed text.
                            if (objResultText.IndexOf("(") >= 0)
                                objResultText = objResultText.Replace("(", string.Empty);

                            if (objResultText.IndexOf(")") > 0)
                                objResultText = objResultText.Replace(")", string.Empty);


                            try
                            {
                              


                                if (!string.IsNullOrEmpty( objResultText))
                                {
                                    // "%" is stripped only when it is not the first character. For
                                    // example, "12.5%" in a normal value column is Orange after
                                    // the first pass; here it becomes "12.5", parses, and stays
                                    // Orange because this pass never sets green for numbers.
                                    if (objResultText.IndexOf("%") > 0)
                                        objResultText = objResultText.Replace("%", string.Empty);
                                }

                            }
                            catch { }
                            // Only text that is non-empty and still not a decimal is forced to
                            // Orange; parsable text keeps the colour from the first pass.
                            if ((!string.IsNullOrEmpty(objResultText)) && !Decimal.TryParse(objResultText, out var parsedValue))
                            {
                                objTableCell.CellFormat.BackColor = Color.Orange;
                            }
                            
                            // A lone hyphen or en dash overrides any earlier Orange with
                            // PaleGreen.
                            if (objResultText.Equals("-") || objResultText.Equals("–"))
                                objTableCell .CellFormat.BackColor = Color.PaleGreen;
                        }
                    }
                    else
                    {
                        // Columns beyond templateColumnCount are always Orange and flag the
                        // document as changed.
                        objTableCell.CellFormat.BackColor = Color.Orange;
                        FrmHtmlEditor.IsDocumentChanged = true;
                    }
                }
            }
        }

        /// <summary>
        /// GetMultipleSelectedCells
        /// </summary>
        /// <param name="tbl"></param>
        /// <param name="cellText"></param>
        /// <param name="startIndex"></param>
        /// <param name="endIndex"></param>
        /// <returns></returns>
        private List<TXTextControl.TableCell> GetMultipleSelectedCells(TXTextControl.Table tbl, string cellText, long startIndex, long endIndex)
        {
            List<TXTextControl.TableCell> list = new List<TXTextControl.TableCell>();
            if (tbl != null)
            {
                foreach (TXTextControl.TableCell objTableCell in tbl.Cells)
                {
                    // endIndex is added to startIndex, so it acts as a length. A cell is collected
                    // when its Start lies in [startIndex, startIndex + endIndex); a null table
                    // gives an empty list.
                    if ((objTableCell.Start >= startIndex) && (objTableCell.Start < (startIndex + endIndex)))
                        list.Add(objTableCell);
                }
            }
            return list;
        }

        /// <summary>
        /// obj_AutoMap
        /// </summary>
        /// <param name="isNotes"></param>
        /// <param name="table"></param>
        internal void obj_AutoMap(bool isNotes, System.Data.DataTable table)
        {
            Worksheet _Worksheet = CommonData._WORKBOOK.ActiveSheet as Worksheet;
            SheetEditorBL _SheetEditorBL = new SheetEditorBL();
            SheetDetails _SheetDetails = _SheetEditorBL.GetSheetDetails(_Worksheet.Name, true, true);
            // The sheet layout is set first, with no source argument, an empty footnote map and
            // false for the final flag, before aggregated rules are applied to the same sheet
            // objects.
            this.SetAutoMapSheetLayoutDetails(null, _SheetEditorBL, _SheetDetails, _Worksheet, table, isNotes, new Dictionary<int, AggregateFootnote>(), false);
            // isNotes is passed in two positions, and the other flag is false.
            this.UpdateTableWithAggregatedRulesNoDimension(isNotes, _SheetEditorBL, _SheetDetails, _Worksheet, false, isNotes);
            _SheetEditorBL = null;
            _SheetDetails = null;
            _Worksheet = null;
        }

        /// <summary>
        /// obj_AutoMapDimension
        /// </summary>
        /// <param name="isNotes"></param>
        /// <param name="dimensionDataAutoTag"></param>
        internal void obj_AutoMapDimension(bool isNotes, List<DimensionDataAutoTag> dimensionDataAutoTag)
        {
            Worksheet _Worksheet = CommonData._WORKBOOK.ActiveSheet as Worksheet;
            SheetEditorBL _SheetEditorBL = new SheetEditorBL();
            SheetDetails _SheetDetails = _SheetEditorBL.GetSheetDetails(_Worksheet.Name, true, true);
            // Unlike obj_AutoMap, no aggregated-rules step follows the dimension layout.
            this.SetAutoMapDimensionSheetLayoutDetails(null, _SheetEditorBL, _SheetDetails, _Worksheet, dimensionDataAutoTag, isNotes);
            _SheetEditorBL = null;
            _SheetDetails = null;
            _Worksheet = null;
        }

        #endregion
        #endregion
    }
}
