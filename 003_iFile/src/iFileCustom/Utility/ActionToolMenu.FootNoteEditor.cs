/*
 * Opens the footnote editor for the active cell, after checking for a double-click, that this
 * workbook is the active one and that the sheet is not the startup sheet. The cell must resolve to
 * the "#TABLE#" placeholder and hold a value. Locked formula cells that evaluate to zero are
 * accepted only if their child cells pass a zero check. Locked non-formula cells linked to
 * filing-information elements are refused. At most one "Footnote" form stays open: it is refocused
 * for the same cell, otherwise replaced.
 */
using iFile.iFileCore.Classes;
using iFile.iFileCustom.UI.Forms;
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace iFile.iFileCustom.Utility
{
    public partial class ActionToolMenu
    {
        private void ShowFootNoteEditor()
        {
            bool result = CheckDoubleClick();
            if (!result)
                return;

            // Excel may have another workbook active; this returns without a message unless the
            // active one is the workbook held in CommonData.
            if (CommonData._WORKBOOK.Application.ActiveWorkbook.Name != CommonData._WORKBOOK.Name)
                return;

            Worksheet oldWks = CommonData._WORKBOOK.ActiveSheet as Worksheet;
            if (oldWks.Name == CommonData._PROJECTCONFIG.StartupSheet)
            {
                MsgBox.Show(MessageResource.BP03_04_EM05, MessageBoxIcon.Error);
                return;
            }

            string strCol = string.Empty;
            int selectedRow = 0;
            Placeholder placeholder = null;
            LayoutDetails oLayout = null;
            // Fills the column letter, row, placeholder and layout by reference; a false result is
            // reported with the same error as the startup-sheet case.
            result = GetPlaceholderLayoutForActiveCell(ref strCol, ref selectedRow, ref placeholder, ref oLayout);
            if (!result)
            {
                MsgBox.Show(MessageResource.BP03_04_EM05, MessageBoxIcon.Error);
                return;
            }

            if (placeholder.PlaceholderId != "#TABLE#")
            {
                MsgBox.Show(MessageResource.BP03_04_EM05, MessageBoxIcon.Error);
                return;
            }

            // Rebuilds the address from the column letter and row, e.g. "C" and 12 give "C12".
            Range activeCell = oldWks.Range[strCol + selectedRow];
            if (activeCell.Value2 != null && !string.IsNullOrEmpty(activeCell.Value2.ToString()))
            {
                // Only locked cells whose formula starts with "=" take the zero-value check; all
                // other cells go to the filing-information check.
                if (Convert.ToBoolean(activeCell.Locked) && activeCell.Formula != null && Convert.ToString(activeCell.Formula).StartsWith("="))
                {
                    double cellValue = 0;
                    result = double.TryParse(Convert.ToString(activeCell.Value2), out cellValue);

                    // Non-numeric or non-zero results skip the child check; a computed zero needs
                    // CheckIfChildCellContains0 to return true before a footnote is allowed.
                    if (result && cellValue == 0)
                    {
                        Placeholder precedencePlaceholder = oLayout.GetPrecedencePlaceholder("#PRIM#");
                        bool isHorizontal = oLayout.IsPlaceholderHorizontal(precedencePlaceholder);

                        string colorRow = string.Empty;
                        // colorRow is the row number when the primary placeholder is horizontal,
                        // otherwise the column letter, e.g. row 12 gives "12".
                        if (isHorizontal)
                            colorRow = Convert.ToString(activeCell.Row);
                        else
                            colorRow = activeCell.Column.Chr();

                        List<string> relatedCells = new List<string>();

                        string activeCellFormula = ZeroFormulaCalculation.GetFormulaForCell(ref activeCell);

                        if (!string.IsNullOrEmpty(activeCellFormula))
                        {
                            // Drops the leading "=" so that only the expression is scanned for
                            // related cells.
                            activeCellFormula = activeCellFormula.Substring(1);
                            ZeroFormulaCalculation.GetRelatedFormula(activeCellFormula, oldWks, ref relatedCells, isHorizontal, oLayout.TablePlaceholder.StartCol);
                        }

                        bool childCellsContains0;

                        // For fixed sheets, or formulas that reference another sheet through "!",
                        // the child check gets null instead of colorRow.
                        if (CommonData.ListFixSheets.Contains(oldWks.Name) || activeCellFormula.Contains("!"))
                        {
                            childCellsContains0 = ZeroFormulaCalculation.CheckIfChildCellContains0(oldWks, relatedCells, null, isHorizontal);
                        }
                        else
                        {
                            childCellsContains0 = ZeroFormulaCalculation.CheckIfChildCellContains0(oldWks, relatedCells, colorRow, isHorizontal);
                        }

                        if (!childCellsContains0)
                        {
                            MsgBox.Show("Cannot add footnote as no value is provided for child elements", MessageBoxIcon.Error);
                            return;
                        }
                    }
                }
                else
                {
                    if (Convert.ToBoolean(activeCell.Locked))
                    {
                        PrimaryElement pe = GetPlaceholderValue.GetPrimaryElementForCell(strCol, selectedRow, ref oldWks, ref oLayout, placeholder, true);
                        if (pe != null)
                        {
                            Dictionary<string, string> ElementData = FilingInformationElementData.GetData();
                            // A locked cell whose primary element id is a key of the
                            // filing-information data is refused while it holds text.
                            if (ElementData.Keys.Contains(ExtensionMethods.ElementId(pe.ElHref)))
                            {

                                string cellValue = Convert.ToString(activeCell.Value2);
                                if (!string.IsNullOrEmpty(cellValue))
                                {
                                    MsgBox.Show(MessageResource.BP06_10_EM35, MessageBoxIcon.Error);
                                    return;
                                }
                            }
                        }
                    }
                }

                // The open editor is found by its window caption, which is set to "Footnote" when
                // it is created below.
                foreach (Form f in System.Windows.Forms.Application.OpenForms)
                {
                    if (f.Text == "Footnote")
                    {
                        FrmHtmlEditor frm = f as FrmHtmlEditor;

                        string wsheetName = string.Empty;
                        // Any failure while reading the sheet name leaves it empty, so the editor
                        // is treated as belonging to a different cell.
                        try
                        {
                            wsheetName = Convert.ToString(frm.ws.Name);
                        }
                        catch
                        {

                        }
                        if (selectedRow == frm.ROW && strCol == frm.COL && wsheetName == oldWks.Name)
                        {
                            f.Focus();
                            return;
                        }
                        // The flag is set before Close; when Close returns false, the existing
                        // editor is activated and no second one is opened.
                        frm.isNewTextWindow = true;
                        if (!frm.Close())
                        {
                            f.Activate();
                            return;
                        }
                        else
                        {
                            break;
                        }
                    }
                }

                // The editor is bound to this row, column and sheet, which the loop above compares
                // against.
                FrmHtmlEditor ffrm = new FrmHtmlEditor(true, selectedRow, strCol, string.Empty, oldWks);
                ffrm.Text = "Footnote";
                ffrm.Show();
            }
            else
            {
                // An empty cell cannot be footnoted; the error shown differs when the cell already
                // carries a footnote comment.
                if (CommentData.HasFootnoteComment(ref activeCell))
                    MsgBox.Show(MessageResource.BP03_04_EM14, MessageBoxIcon.Error);
                else
                    MsgBox.Show(MessageResource.BP03_04_EM03, MessageBoxIcon.Error);
            }
        }
    }
}
