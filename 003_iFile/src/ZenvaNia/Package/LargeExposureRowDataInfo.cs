using System;
using System.Collections.Generic;
using Microsoft.Office.Interop.Excel;
using iFile.Classes;
using ZenvaNia.Classes;

namespace ZenvaNia.Package
{
    /// <summary>
    /// Lists the rows of the parent layout (serial number and parent value) for a typed-value cell
    /// of a child layout; the picked row's data is copied into the cell's row through
    /// CopyPasteData.SetParentChildData.
    /// </summary>
    public class LargeExposureRowDataInfo : ListPickForm
    {
        private Worksheet ws;
        private int row;
        private string layoutName;
        private List<ParentChildRelations> parentRows;

        public LargeExposureRowDataInfo(ref Worksheet ws, int row, string col, List<ParentChildRelations> parentRows, string layoutName)
        {
            this.ws = ws;
            this.row = row;
            this.layoutName = layoutName;
            this.parentRows = parentRows;
            this.Text = "Select parent row for " + col + row;
            foreach (ParentChildRelations rel in parentRows)
                this.lbxItems.Items.Add(rel.ElementSrNo + " - " + rel.ParentColValue);
        }

        protected override void OnPick(int index)
        {
            CopyPasteData.SetParentChildData(parentRows[index], row, layoutName, ref ws);
        }
    }
}
