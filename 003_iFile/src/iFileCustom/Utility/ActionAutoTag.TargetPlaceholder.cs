/*
 * Finds the cell where a placeholder's value belongs for a given worksheet cell, using the sheet's
 * stored layout details. It loads the sheet's details, finds the layout covering the target cell,
 * picks the placeholder by id, then builds the destination address from the placeholder's
 * orientation.
 */
using System;
using System.Collections.Generic;
using Microsoft.Office.Interop.Excel;
using Microsoft.Office.Core;
using iFile.iFileCore.Classes;
using iFile.iFileCustom.Classes;
using System.Windows.Forms;
using Application = Microsoft.Office.Interop.Excel.Application;

namespace iFile.iFileCustom.Utility
{
    public partial class ActionAutoTag
    {
        #region member fields  
        public bool? overWriteData = null;
        #endregion
        #region methods    

        /// <summary>
        /// Returns null if either argument is null, the sheet has no details, no placeholder
        /// matches, or the placeholder is neither vertical nor horizontal.
        /// </summary>
        internal Range GetTargetPlaceholderForCell(Worksheet ws, Range target, string identifier)
        {
            Range destRg = null;
            try
            {
                if (ws != null && target != null)
                {
                    #region fetch layout details on the acquired cell
                    //get sheet details
                    SheetEditorBL sheetBl = new SheetEditorBL();
                    SheetDetails sheetDt = sheetBl.GetSheetDetails(ws.Name, true, true);

                    if (sheetDt != null)
                    {
                        LayoutEditorBL lytEdtBL = new LayoutEditorBL();
                        List<LayoutDetails> layouts = sheetDt.Layouts;
                        LayoutDetails layoutDt = lytEdtBL.GetLayoutForCell(target.Column.Chr(), target.Row, ref layouts);
                        // If no layout covers the cell, this throws and the empty catch turns the
                        // result into null.
                        Placeholder targetPlaceholder = layoutDt.Placeholders.Find(p => p.PlaceholderId == identifier);

                        #region orientation is vertical than horizontal
                        if (targetPlaceholder != null && layoutDt.IsPlaceholderVertical(targetPlaceholder))
                        {
                            // For a vertical placeholder, it uses the placeholder's start column
                            // with the target's row, so StartCol "D" and row 7 give "D7".
                            destRg = ws.Range[targetPlaceholder.StartCol + target.Row.ToString()];
                        }
                        else if (targetPlaceholder != null && layoutDt.IsPlaceholderHorizontal(targetPlaceholder))
                        {
                            // For a horizontal placeholder, the destination is the target cell's
                            // own address.
                            destRg = ws.Range[target.Column.Chr() + target.Row.ToString()];
                        }
                        #endregion
                    }
                    #endregion
                }
            }
            catch
            {
            }
            // This is still null when no branch set it or an exception occurred.
            return destRg;
        }
        #endregion
    }
}
