using System;
using System.Collections.Generic;
using System.Windows.Forms;
using iFile.Classes;
using Microsoft.Office.Interop.Excel;
using Placeholder = iFile.iFileCore.Classes.Placeholder;

namespace iFile.Package
{
    /// <summary>
    /// Adds or deletes whole blocks of table rows. A block is the group of rows that the merged
    /// cell at the active cell spans (one typed-dimension entry with its rows).
    /// </summary>
    class AddDeleteMultipleRows
    {
        /// <summary>
        /// Adds blockCount blocks below the block of the active cell, or deletes the blockCount
        /// blocks that follow it. Cells of the dynamic domain placeholders in the added rows are
        /// left empty, to be chosen again.
        /// </summary>
        public void AddDeleteRows(bool isAdd, int blockCount, Range actCell, LayoutDetails lytDet, List<Placeholder> dynDomPlaceholders)
        {
            if (blockCount <= 0)
                return;

            Worksheet ws = actCell.Worksheet;
            int span = actCell.MergeArea.Rows.Count;
            string col = actCell.Column.Chr();
            LayoutEditorBL lytBl = new LayoutEditorBL();
            if (isAdd)
            {
                int lastRow = actCell.Row + span - 1;
                lytBl.AddRowsToTableForCustomeTemplate(blockCount * span, false, ref ws, lastRow, col, true);
                foreach (Placeholder plc in dynDomPlaceholders)
                {
                    ws.get_Range(plc.StartCol + (lastRow + 1), plc.EndCol + (lastRow + blockCount * span)).Value2 = "";
                }
            }
            else
            {
                string result = lytBl.DeleteRowsFromTable(blockCount * span, ref ws, actCell.Row + span, col, true);
                if (result != "")
                    MessageBox.Show(result);
            }
        }
    }
}
