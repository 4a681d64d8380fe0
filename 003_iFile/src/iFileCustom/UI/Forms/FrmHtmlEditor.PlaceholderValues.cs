using System;
using System.Collections.Generic;
using iFile.iFileCore.Classes;
using iFile.iFileCustom.Classes;
using Excel = Microsoft.Office.Interop.Excel;

namespace iFile.iFileCustom.UI.Forms
{
    public partial class FrmHtmlEditor
    {
        /// <summary>
        /// Set when the document's tagging or text was changed (auto tagging, replace), cleared
        /// when it is loaded or saved; closing the editor then asks to save.
        /// </summary>
        public static bool IsDocumentChanged;

        /// <summary>
        /// The words auto tagging ignores when it compares labels (IgnoreWords.xml).
        /// </summary>
        public static IgnoreWords ignoreWords;

        /// <summary>
        /// Set once auto mapping has tagged the dropped data.
        /// </summary>
        public static bool isAutoMappingPerformed;

        /// <summary>
        /// Detaches the handlers that LoadEvents attaches.
        /// </summary>
        private void UnLoadEvents()
        {
            this.Resize -= FrmHtmlEditor_Resize;
        }

        /// <summary>
        /// The layout's placeholder with this id, or null.
        /// </summary>
        private Placeholder GetPlaceHolder(LayoutDetails lytMaster, string placeholderId)
        {
            return lytMaster.Placeholders.Find(p => p.PlaceholderId == placeholderId);
        }

        /// <summary>
        /// The placeholder's value for the target: a vertical placeholder's own column on the
        /// target's row, otherwise the target's column on the placeholder's start row. Empty
        /// without a placeholder.
        /// </summary>
        private string GetValueForPlaceholderTarget(Placeholder plcHld, Excel.Range Target, Excel.Worksheet ws, LayoutDetails lytMaster)
        {
            if (plcHld == null)
            {
                return string.Empty;
            }
            if (lytMaster.IsPlaceholderVertical(plcHld))
            {
                return Convert.ToString(ws.Range[plcHld.StartCol + "" + Target.Row].Value2);
            }
            return Convert.ToString(ws.Range[Target.Column.Chr() + "" + plcHld.StartRow].Value2);
        }

        /// <summary>
        /// Writes the value for the target as the six-argument overload does, without a separator,
        /// so the value replaces the cell's text.
        /// </summary>
        private void UpdateValueForPlaceholderTarget(Placeholder plcHld, Excel.Range Target, Excel.Worksheet ws, LayoutDetails lytMaster, string value)
        {
            UpdateValueForPlaceholderTarget(plcHld, Target, ws, lytMaster, value, null);
        }

        /// <summary>
        /// The placeholder's cells on the target's row. The primary placeholder and the table
        /// placeholder stand for the value matrix, so for them these are the table's cells on that
        /// row. Null without a placeholder.
        /// </summary>
        private Excel.Range GetTableRangeOnlyRowWise(Placeholder plcHld, Excel.Range Target, Excel.Worksheet ws, LayoutDetails lytMaster)
        {
            if (plcHld == null)
            {
                return null;
            }
            Placeholder rangePlaceholder = plcHld;
            if (plcHld.PlaceholderId == TextData.PrimaryStatementsPlaceholderID || plcHld.PlaceholderId == lytMaster.TablePlaceholder.PlaceholderId)
            {
                rangePlaceholder = lytMaster.TablePlaceholder;
            }
            return ws.Range[rangePlaceholder.StartCol + Target.Row, rangePlaceholder.EndCol + Target.Row];
        }

        /// <summary>
        /// The values of GetTableRangeOnlyRowWise's cells, in order, empty cells as empty strings.
        /// </summary>
        private List<string> GetTableValueForPlaceholderTarget(Placeholder plcHld, Excel.Range Target, Excel.Worksheet ws, LayoutDetails lytMaster)
        {
            Excel.Range rowRange = GetTableRangeOnlyRowWise(plcHld, Target, ws, lytMaster);
            if (rowRange == null)
            {
                return new List<string>();
            }
            List<string> values = new List<string>();
            foreach (Excel.Range cell in rowRange.Cells)
            {
                values.Add(Convert.ToString(cell.Value2));
            }
            return values;
        }

        /// <summary>
        /// Writes values back into GetTableRangeOnlyRowWise's cells, in order, or empties the cells
        /// when clear is set. Cells holding a formula are left as they are.
        /// </summary>
        private void UpdateValueTablePlaceholderTargetRowWise(Placeholder plcHld, Excel.Range Target, Excel.Worksheet ws, LayoutDetails lytMaster, List<string> values, bool clear)
        {
            Excel.Range rowRange = GetTableRangeOnlyRowWise(plcHld, Target, ws, lytMaster);
            if (rowRange == null)
            {
                return;
            }
            int index = 0;
            foreach (Excel.Range cell in rowRange.Cells)
            {
                if (!CheckPrimaryElement.IsCurrentCellFormula(cell.Column.Chr(), cell.Row, ref ws))
                {
                    string value = (!clear && values != null && index < values.Count) ? values[index] : null;
                    cell.Value2 = string.IsNullOrEmpty(value) ? null : value;
                }
                index++;
            }
        }

        /// <summary>
        /// Scale given to a dropped figure by the primary element id of its target row or column;
        /// it overrides the layout scale (non-monetary elements get 1).
        /// </summary>
        private Dictionary<string, long> ScaleDictionary = new Dictionary<string, long>();

        /// <summary>
        /// Bounds (text positions) of the range CheckForTableCellPredicate looks for table cells in.
        /// </summary>
        private static int TempStart;
        private static int TempEnd;

        private delegate void SetProgressValueDelegate();

        /// <summary>
        /// How the editor was closed; forceClosed is set when the settings could not be loaded.
        /// </summary>
        internal class EditorEvent
        {
            public bool forceClosed;
        }
        internal EditorEvent _eVent = new EditorEvent();

        /// <summary>
        /// Auto tags the selected tables of the source document, with the note column when it is
        /// ticked.
        /// </summary>
        private void RunAutoTaggingAlgorithm()
        {
            AutoMapProcess(chkBoxNoteColumn.Checked ? Constant.TextEditorKeyWords.AutoTagWithNotes : Constant.TextEditorKeyWords.AutoTag);
        }

        /// <summary>
        /// After a click, row-wise mode selects the row clicked in, and an imported document
        /// selects the table cell clicked in (MouseDown only recorded its text).
        /// </summary>
        private void EditorControl_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            try
            {
                if (chkBoxRowWise.Checked)
                {
                    RowSelectOnClick();
                }
                else if (isImportDocuments)
                {
                    CellSelectMode(true);
                }
            }
            catch (Exception exc)
            {
                iFile.iFileCustom.Utility.ApplicationLog.WriteLog(exc);
                iFile.iFileCustom.Utility.MsgBox.Show(MessageResource.GEN_02, exc);
            }
        }

        /// <summary>
        /// Starts dragging the selected text out of the editor (to a cell of the sheet); the text
        /// is kept in dragDropText for the drop, with the row and column count of the table it
        /// was taken from.
        /// </summary>
        private void DragItem(string dragText)
        {
            if (string.IsNullOrEmpty(dragText))
            {
                return;
            }
            dragDropText = dragText;
            TXTextControl.Table table = EditorControl.Tables.GetItem();
            if (table != null)
            {
                dragDropTableRowCount = table.Rows.Count;
                dragDropTableColumnCount = table.Columns.Count;
            }
            // DragOver hands the dragged text in again while the drag runs; only the first call
            // starts the drag.
            if (!isDraggingItem)
            {
                isDraggingItem = true;
                try
                {
                    EditorControl.DoDragDrop(dragText, System.Windows.Forms.DragDropEffects.Copy);
                }
                finally
                {
                    isDraggingItem = false;
                }
            }
        }
        private bool isDraggingItem = false;
    }
}
