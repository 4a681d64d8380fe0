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
        public static IgnoreWords ingWords;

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
    }
}
