/*
 * Opens a rich text editor for a text block cell, and clears the text blocks in the current
 * selection, on the active Excel worksheet. Both actions first require CheckDoubleClick to pass
 * and the active workbook to be the one held in CommonData. ShowRichTextEditor then looks up the
 * active cell's placeholder and layout. It rejects the startup sheet, cells outside the table
 * placeholder and cells that are not text blocks. It then replaces any open "Note Textblock" form
 * with a new editor bound to that cell. ClearSelectedRichText passes the current selection to
 * FootNotesBL for deletion.
 */
using iFile.iFileCore.Classes;
using System;
using Microsoft.Office.Interop.Excel;
using System.Windows.Forms;
using iFile.iFileCustom.UI.Forms;
using iFile.iFileCore.UI.Forms;

namespace iFile.iFileCustom.Utility
{
    public partial class ActionToolMenu
    {
        #region ShowRichTextEditor
        private void ShowRichTextEditor()
        {
            string cellValue;
            int rowValue;
            Placeholder placeholderActiveCell;
            LayoutDetails MarkingLayoutDetails;
            // Both early returns are silent, and the name comparison keeps the editor from opening
            // against another open workbook.
            bool isSuccess = CheckDoubleClick();
            if (!isSuccess)
            {
                return;
            }
            if (CommonData._WORKBOOK.Application.ActiveWorkbook.Name != CommonData._WORKBOOK.Name)
            {
                return;
            }
            Worksheet curSheet = (Worksheet)CommonData._WORKBOOK.ActiveSheet;
            // Every rejected case below shows this same error message and stops.
            if (curSheet.Name == CommonData._PROJECTCONFIG.StartupSheet)
            {
                MsgBox.Show(MessageResource.BP03_05_EM02, MessageBoxIcon.Error);
                return;
            }
            // These are passed by ref to GetPlaceholderLayoutForActiveCell, and only its return
            // value is checked before they are used.
            cellValue = string.Empty;
            rowValue = int.MinValue;
            placeholderActiveCell = null;
            MarkingLayoutDetails = null;
            isSuccess = GetPlaceholderLayoutForActiveCell(ref cellValue, ref rowValue, ref placeholderActiveCell, ref MarkingLayoutDetails);
            if (!isSuccess)
            {
                MsgBox.Show(MessageResource.BP03_05_EM02, MessageBoxIcon.Error);
                return;
            }
            // For Tabel Type Textblock: a text block's cell lies in the table placeholder
            if (placeholderActiveCell.PlaceholderId != "#TABLE#")
            {
                MsgBox.Show(MessageResource.BP03_05_EM02, MessageBoxIcon.Error);
                return;
            }
            // For Non Table Textblock
            if (!CheckPrimaryElement.IsCurrentCellTextBlock(cellValue, rowValue, ref curSheet))
            {
                MsgBox.Show(MessageResource.BP03_05_EM02, MessageBoxIcon.Error);
                return;
            }

            dynamic val = curSheet.get_Range(cellValue + rowValue).Value2;
            // Only the first form with this title is closed. The new editor takes the same title
            // below, so the next call finds and replaces it.
            foreach (Form frm in System.Windows.Forms.Application.OpenForms)
            {
                if (frm.Text == "Note Textblock")
                {
                    frm.Close();
                    break;
                }
            }
            // cellValue holds the column letters and rowValue the row number, so "C" and 12
            // address cell C12.
            FrmHtmlEditor objTDTForm = new FrmHtmlEditor(false, rowValue, cellValue, string.Empty, curSheet);
            objTDTForm.Text = "Note Textblock";
            objTDTForm.Show();


        }
        #endregion
        #region ClearSelectedTextBlock
        public void ClearSelectedRichText()
        {
            bool isSuccess = CheckDoubleClick();
            if (!isSuccess)
            {
                return;
            }
            if (CommonData._WORKBOOK.Application.ActiveWorkbook.Name != CommonData._WORKBOOK.Name)
            {
                return;
            }
            #region Find selected cells

            Worksheet worksheet1 = CommonData._WORKBOOK.ActiveSheet as Worksheet;
            FootNotesBL objEditNotesBlBL = new FootNotesBL(false);
            // If at least one cell is selected, then delete the cell content
            if (CommonData._WORKBOOK.Application.Selection != null)
            {
                // Because the selection is cast with as, a selection that is not a Range reaches
                // DeleteSelectedTextBlock as null.
                objEditNotesBlBL.DeleteSelectedTextBlock(worksheet1, CommonData._WORKBOOK.Application.Selection as Range);
            }
            #endregion
        }
        #endregion
    }
}
