/*
 * Writes aggregated totals from an aggregation rule into the Excel layout table for the current
 * tag, together with its label, note number and footnote. saveAggregatedvalue first checks that
 * the rule targets this tag and this company. It then takes the matched rows from autoTagUtility
 * and the layout details for the tag, and pairs table cells with aggregated rows, one row per
 * cell. Existing content triggers the shared overwrite prompt. The sheets are unlocked around
 * writes and locked again before each exit from the row loop, and highlight cells are colored
 * orange on refusal or pale green on a write.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using iFile.iFileCore.Classes;
using iFile.iFileCustom.Classes;
using Range = Microsoft.Office.Interop.Excel.Range;
using Microsoft.CSharp.RuntimeBinder;
using System.Linq;

namespace iFile.iFileCustom.Utility
{
    public partial class ActionAutoTag
    {

        #region Auto Tagging
        /// <summary>
        /// Every return path yields false, so the outcome shows only in the written cells, in
        /// dataInserted and in autoTagUtility.overWriteData.
        /// </summary>
        public bool saveAggregatedvalue(AggregationRule rule)
        {
            // Rules for other elements are ignored without touching the sheet.
            if (!rule.ElementName.Equals(tag))
                return false;
            // Both registration numbers are upper-cased, so the comparison ignores case.
            if (!cmpMst.CompanyRegNo.ToUpper().Equals(DataStructure.CompanyRegistrationNo.ToUpper()))
                return false;

            // Keys are the matched rows, and each value carries the label, unscaled value and
            // footnote data for one aggregate.
            Dictionary<int, AggregateFootnote> aggData = autoTagUtility.GetMatchedLabelAndAutoSum(rule.AggregationLabels, tag, dr, isNotesColExist);

            // This list is declared outside the layout loop, so a row written through one layout
            // is never written again through a later layout.
            List<int> ProcessedRows = new List<int>();

            // A null or empty result means nothing matched, and the method falls through to return
            // false.
            if (aggData != null && aggData.Count > 0)
            {
                var lytDesList = autoTagUtility.GetLayoutDetailForTag(sheetDt, ws, tag);
                if (lytDesList != null && lytDesList.Count > 0)
                {

                    foreach (LayoutDetails _lytDesignt in lytDesList)
                    {

                        // The label and note ranges are fetched once per layout and set to null
                        // after their first write, so each is filled at most once per layout.
                        Range currentRange = lytEdtBL.GetTableRngForElement(ws, _lytDesignt, tag);
                        Range currentLabelRng = lytEdtBL.GetLabelRngForElement(ws, _lytDesignt, tag);
                        Range currentNoteRng = lytEdtBL.GetNoteNumberRngForElement(ws, _lytDesignt, tag);
                        // The break at the end of the row loop gives each cell at most one
                        // aggregated row. With keys 5 and 7, the first cell takes row 5 and the
                        // second takes row 7, and any further cells find every row processed and
                        // are left alone.
                        foreach (Range cell in currentRange.Cells)
                        {
                            if (cell != null)
                            {
                                foreach (int row in aggData.Keys)
                                {
                                    // The cell null check repeats the one above and is always true
                                    // here, so only the ProcessedRows test decides whether a row
                                    // is taken.
                                    if (cell != null && !ProcessedRows.Contains(row))
                                    {
                                        // The sheet is unlocked before any write. Every branch
                                        // below that returns locks it again first.
                                        Startup.UnlockAllSheets(ws.Name);
                                        ProcessedRows.Add(row);
                                        // A refusal recorded earlier (overWriteData false) stops
                                        // the method before anything is written. All highlight
                                        // cells for the tag from column 1 on are colored orange.
                                        if (autoTagUtility.overWriteData == false)
                                        {
                                            foreach (HighlightCell highlightCell in HighlightCell.HighlightCellsList)
                                            {
                                                if (highlightCell.ElementID != null && highlightCell.ElementID.Equals(tag) && highlightCell.TxTableCell.Column >= 1)
                                                    highlightCell.TxTableCell.CellFormat.BackColor = System.Drawing.Color.Orange;
                                            }
                                            Startup.LockAllSheets(ws.Name);
                                            return false;
                                        }

                                        //Label
                                        if (currentLabelRng != null)
                                        {
                                            // The address joins Chr() of the label column with its
                                            // row number and is used below as an A1 key into
                                            // ws.Range.
                                            string labelAddress = currentLabelRng.Column.Chr() + currentLabelRng.Row.ToString();
                                            // The cell counts as filled only when its text is
                                            // non-empty after trimming, so whitespace-only labels
                                            // are overwritten without a prompt.
                                            if (!string.IsNullOrEmpty(Convert.ToString(ws.Range[labelAddress].Value2))
                                                && !string.IsNullOrEmpty(Convert.ToString(ws.Range[labelAddress].Value2).Trim()))
                                            {
                                                dataInserted = true;
                                                // The prompt appears only while overWriteData is
                                                // still null. Yes stores true, and No stores false.
                                                // A stored true is kept and carries over to later
                                                // cells and rows without asking again.
                                                if (!autoTagUtility.overWriteData.HasValue && MsgBox.Show(MessageResource.BP02_03_EM07, MessageBoxIcon.Question) == DialogResult.Yes)
                                                    autoTagUtility.overWriteData = true;
                                                else if (autoTagUtility.overWriteData != true)
                                                    autoTagUtility.overWriteData = false;

                                                // On refusal the label branch colors highlight cells
                                                // from column 1 on, the note branch from column 2
                                                // on, and the value branch from the row key on.
                                                if (autoTagUtility.overWriteData == false)
                                                {
                                                    foreach (HighlightCell highlightCell in HighlightCell.HighlightCellsList)
                                                    {
                                                        if (highlightCell.ElementID != null && highlightCell.ElementID.Equals(tag) && highlightCell.TxTableCell.Column >= 1)
                                                            highlightCell.TxTableCell.CellFormat.BackColor = System.Drawing.Color.Orange;
                                                    }
                                                    Startup.LockAllSheets(ws.Name);
                                                    return false;
                                                }
                                            }
                                            // The label is written even when the cell was blank
                                            // and no prompt was shown.
                                            ws.Range[labelAddress].Value2 = aggData[row].ParentLabelText;
                                            foreach (HighlightCell highlightCell in HighlightCell.HighlightCellsList)
                                            {
                                                if (highlightCell.ElementID != null && highlightCell.ElementID.Equals(tag) && highlightCell.TxTableCell.Column == 1)
                                                    highlightCell.TxTableCell.CellFormat.BackColor = System.Drawing.Color.PaleGreen;
                                            }
                                            dataInserted = true;
                                            // Clearing the range keeps later cells of the same
                                            // layout from rewriting the label.
                                            currentLabelRng = null;
                                        }

                                        //Note Number
                                        if (currentNoteRng != null)
                                        {
                                            // The note branch follows the same prompt and write
                                            // pattern as the label branch, applied to the
                                            // note-number cell.
                                            string noteAddress = currentNoteRng.Column.Chr() + currentNoteRng.Row.ToString();
                                            if (!string.IsNullOrEmpty(Convert.ToString(ws.Range[noteAddress].Value2))
                                                && !string.IsNullOrEmpty(Convert.ToString(ws.Range[noteAddress].Value2).Trim()))
                                            {
                                                dataInserted = true;
                                                if (!autoTagUtility.overWriteData.HasValue && MsgBox.Show(MessageResource.BP02_03_EM07, MessageBoxIcon.Question) == DialogResult.Yes)
                                                    autoTagUtility.overWriteData = true;
                                                else if (autoTagUtility.overWriteData != true)
                                                    autoTagUtility.overWriteData = false;

                                                if (autoTagUtility.overWriteData == false)
                                                {
                                                    foreach (HighlightCell highlightCell in HighlightCell.HighlightCellsList)
                                                    {
                                                        if (highlightCell.ElementID != null && highlightCell.ElementID.Equals(tag) && highlightCell.TxTableCell.Column >= 2)
                                                            highlightCell.TxTableCell.CellFormat.BackColor = System.Drawing.Color.Orange;
                                                    }
                                                    Startup.LockAllSheets(ws.Name);
                                                    return false;
                                                }
                                            }
                                            // notesItem is written first and then replaced with an
                                            // empty string when the layout has no notes column.
                                            // Only a real notes column gets the green highlight.
                                            ws.Range[noteAddress].Value2 = notesItem;
                                            if (!isNotesColExist)
                                                ws.Range[noteAddress].Value2 = string.Empty;
                                            if (isNotesColExist)
                                            {
                                                foreach (HighlightCell highlightCell in HighlightCell.HighlightCellsList)
                                                {
                                                    if (highlightCell.ElementID != null && highlightCell.ElementID.Equals(tag) && highlightCell.TxTableCell.Column == 2)
                                                        highlightCell.TxTableCell.CellFormat.BackColor = System.Drawing.Color.PaleGreen;
                                                }
                                            }
                                            dataInserted = true;
                                            currentNoteRng = null;
                                        }

                                        // Locked cells are skipped for the value write, the
                                        // footnote delete and the footnote set, but the row still
                                        // counts as processed.
                                        if (!(bool)cell.Locked)
                                        {
                                            // Here the check is only for empty text, so a
                                            // whitespace-only value does trigger the overwrite
                                            // prompt.
                                            if (!string.IsNullOrEmpty(Convert.ToString(cell.Value2)))
                                            {
                                                dataInserted = true;
                                                if (!autoTagUtility.overWriteData.HasValue && MsgBox.Show(MessageResource.BP02_03_EM07, MessageBoxIcon.Question) == DialogResult.Yes)
                                                    autoTagUtility.overWriteData = true;
                                                else if (autoTagUtility.overWriteData != true)
                                                    autoTagUtility.overWriteData = false;

                                                if (autoTagUtility.overWriteData == false)
                                                {
                                                    foreach (HighlightCell highlightCell in HighlightCell.HighlightCellsList)
                                                    {
                                                        if (highlightCell.ElementID != null && highlightCell.ElementID.Equals(tag) && highlightCell.TxTableCell.Column >= row)
                                                            highlightCell.TxTableCell.CellFormat.BackColor = System.Drawing.Color.Orange;
                                                    }
                                                    Startup.LockAllSheets(ws.Name);
                                                    return false;
                                                }
                                            }
                                            // The value written is ParentValueWithNoScale, not a
                                            // scaled figure.
                                            cell.Value2 = aggData[row].ParentValueWithNoScale;
                                            foreach (HighlightCell highlightCell in HighlightCell.HighlightCellsList)
                                            {
                                                // Highlight cells are matched on their column being
                                                // equal to the aggregated row key.
                                                if (highlightCell.ElementID != null && highlightCell.ElementID.Equals(tag) && highlightCell.TxTableCell.Column == row)
                                                    highlightCell.TxTableCell.CellFormat.BackColor = System.Drawing.Color.PaleGreen;
                                            }
                                        }

                                        // Any existing footnote on the cell is deleted before the
                                        // new one is set. The delete runs with the sheets unlocked
                                        // and locks them again afterward.
                                        if (!(bool)cell.Locked)
                                        {
                                            FootNotesBL footnoteBL = new FootNotesBL(true);
                                            Startup.UnlockAllSheets(ws.Name);
                                            footnoteBL.DeleteFootNote(cell.Row, cell.Column.Chr(), ref ws);
                                            Startup.LockAllSheets(ws.Name);
                                        }

                                        // The footnote heading comes from the primary tag label in
                                        // DataStructure.InputDataSet and is stored on the
                                        // aggregate before SetFootnote reads it.
                                        aggData[row].FootnoteParentLabelText = autoTagUtility.GetPrimaryTagLabel(tag, DataStructure.InputDataSet);
                                        if (!(bool)cell.Locked)
                                        {
                                            dataInserted = true;
                                            // SetFootnote receives the whole aggData dictionary
                                            // with the current row key, the layout and
                                            // isOverwriteDragDrop.
                                            autoTagUtility.SetFootnote(ws, cell.Row,
                                                cell.Column.Chr(), aggData, row, _lytDesignt,
                                                aggData[row].FootnoteParentLabelText, isOverwriteDragDrop);
                                        }
                                        // The sheet is locked again once per processed row. The
                                        // break then moves on to the next cell.
                                        Startup.LockAllSheets(ws.Name);
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }

            }
            // This point is reached after all layouts are done, or directly when no rows or
            // layouts matched.
            return false;
        }
    }
        #endregion
}
