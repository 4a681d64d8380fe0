/*
 * Copies aggregated totals for the current tag into the active worksheet. It reads the company
 * master and fiscal-month settings, picks an aggregation rule for the tag, and gets matched labels
 * and summed values keyed by sequence number. It then writes them into the label, note-number and
 * amount cells of every layout entry for the tag, using each sequence number for one table cell
 * only across all entries. Before overwriting a non-empty cell the user is asked once, and the
 * answer is kept in overWriteData. Highlight cells for the tag turn green when filled or orange
 * when skipped, and every path returns false.
 */
using System;
using iFile.iFileCustom.Classes;
using System.Drawing;

using System.Collections.Generic;
using Microsoft.Office.Interop.Excel;
using iFile.iFileCore.Classes;
using iFile.iFileCustom;

namespace iFile.iFileCustom.Utility
{
    public partial class ActionAutoTag
    {
        /// <summary>
        /// Reads and updates class state shared with the other partial parts: tag, dr, ws, sheetDt,
        /// lytEdtBL, notesItem, isNotesColExist, isOverwriteDragDrop, isActiveSheet, overWriteData
        /// and dataInserted. Because the result is false on every path, including after a full
        /// write, the effect is seen through the sheet, the highlight cells and the dataInserted
        /// and overWriteData fields.
        /// </summary>
        internal bool AutoFillAggregatedValues()
        {
            // The company master editor supplies yearMonth for the fiscal-month lookup below and
            // CompanyRegNo for choosing between shared and unshared aggregation rules.
            var cmpMst1 = new MultiEditor(new CmpMst() { tableName = "cmpMst" });
            cmpMst1.SelectData(null, null, "cmpMst_fyRelMth");
            // Only the first selected row is loaded; when the selection returns no rows, no record
            // is loaded before yearMonth and CompanyRegNo are read.
            if (cmpMst1.RowCount > 0)
                cmpMst1.GetRecordLight(0);
            string CompanyMonthRelNo = "9";
            // The year-cycle month table is filled on first use, so the lookup by
            // cmpMst1.yearMonth just below has data to read.
            if (Startup.CompanySettings.listOfYearCycleMonth == null)
            {
                new DAL.BaseDAL().PopulateFYMth();
            }
            CompanyMonthRelNo = Startup.CompanySettings.listOfYearCycleMonth[cmpMst1.yearMonth].CompanyMonthRelNo;
            MoneyScaleConversion moneyScale = new MoneyScaleConversion();
            // Work is done only when isActiveSheet is set and the active cell holds a value;
            // otherwise nothing is written and control falls through to return false.
            if (isActiveSheet)
            {
                if (Globals.ThisAddIn.Application.ActiveCell != null && Globals.ThisAddIn.Application.ActiveCell.Value2 != null)
                {
                    Range activeCell = Globals.ThisAddIn.Application.ActiveCell;

                    string result = string.Empty;
                    // Rules are looked up by tag and dr; a null or empty list ends the method with
                    // no change to the sheet.
                    List<AggregationRule> aggregationRules = GetCompanyAgrRules(tag, dr);
                    if (aggregationRules != null && aggregationRules.Count > 0)
                    {
                        // A rule named after the tag is accepted only if the master's registration
                        // number matches DataStructure.CompanyRegistrationNo ignoring case, or the
                        // rule is not shared; a rule whose ElementName differs from the tag is
                        // accepted as is. Find returns the first accepted rule in list order.
                        // Example: rules [A shared and named after the tag, B with another name]
                        // give B when the numbers differ and A when they match.
                        AggregationRule rule = aggregationRules.Find(delegate (AggregationRule aggRule) { return aggRule.ElementName.Equals(tag) ? cmpMst1.CompanyRegNo.ToUpper().Equals(DataStructure.CompanyRegistrationNo.ToUpper()) == true || aggRule.Shared == false : true; });
                        if (rule != null)
                        {
                            // The dictionary maps a sequence number to its parent label text,
                            // unscaled value and footnote data; its keys decide which amount cell
                            // receives which value.
                            Dictionary<int, AggregateFootnote> matchAndRecords = GetMatchedLabelAndAutoSum(rule.AggregationLabels
                                    , tag, dr, isNotesColExist);
                            // Declared outside the layout loop, so a sequence number used in one
                            // layout entry is not written again in another.
                            List<int> processSource = new List<int>();
                            if (matchAndRecords != null && matchAndRecords.Count > 0)
                            {
                                // With no layout entries for the tag nothing is written, though
                                // the matched records were already computed.
                                List<LayoutDetails> layoutDetailList = GetLayoutDetailForTag(sheetDt, ws, tag);
                                if (layoutDetailList != null && layoutDetailList.Count > 0)
                                {
                                    foreach (LayoutDetails layoutDetails in layoutDetailList)
                                    {
                                        // Per layout entry, the table range holds the amount
                                        // cells, while the label and note-number ranges point at
                                        // single cells written once per entry.
                                        Range tableRng = lytEdtBL.GetTableRngForElement(ws, layoutDetails, tag);
                                        Range labelRange = lytEdtBL.GetLabelRngForElement(ws, layoutDetails, tag);
                                        Range noteNumberRange = lytEdtBL.GetNoteNumberRngForElement(ws, layoutDetails, tag);
                                        foreach (Range tableCell in tableRng.Cells)
                                        {
                                            if (tableCell != null)
                                            {
                                                // For each table cell the first key not yet in
                                                // processSource is taken and the loop breaks after
                                                // it, so cells pair with keys in the dictionary's
                                                // enumeration order. Example: keys 1 and 2 with
                                                // three table cells give cell one seq 1, cell two
                                                // seq 2, and cell three nothing, because every key
                                                // is already used.
                                                foreach (int seq in matchAndRecords.Keys)
                                                {
                                                    if (tableCell != null && processSource.Contains(seq) == false)
                                                    {
                                                        // The sheet is unlocked before any cell is written.
                                                        // Early returns that happen after this point lock
                                                        // the sheets again before they exit.
                                                        Startup.UnlockAllSheets(ws.Name);
                                                        // The sequence is marked as used before any
                                                        // overwrite check, so a later cell does not retry
                                                        // this key even if the write below stops.
                                                        processSource.Add(seq);
                                                        // False means an earlier prompt was refused; every
                                                        // highlight cell of the tag from column 1 on turns
                                                        // orange and the method stops without writing
                                                        // anything.
                                                        if (overWriteData.HasValue == true && overWriteData.Value == false)
                                                        {
                                                            foreach (HighlightCell highlightCell in HighlightCell.HighlightCellsList)
                                                            {
                                                                if (highlightCell.ElementID != null && highlightCell.ElementID.Equals(tag))
                                                                {
                                                                    if (highlightCell.TxTableCell.Column >= 1)
                                                                    {
                                                                        highlightCell.TxTableCell.CellFormat.BackColor = Color.Orange;
                                                                    }
                                                                }
                                                            }
                                                            Startup.LockAllSheets(ws.Name);
                                                            return false;
                                                        }

                                                        #region Label
                                                        if (labelRange != null)
                                                        {
                                                            // The label cell is addressed by joining
                                                            // ExtensionMethods.Chr of its column with its row
                                                            // number; text made only of whitespace counts as
                                                            // empty and is overwritten without asking.
                                                            if (!string.IsNullOrEmpty(Convert.ToString(ws.Range[ExtensionMethods.Chr(labelRange.Column) + labelRange.Row.ToString()].Value2)) && !string.IsNullOrEmpty(Convert.ToString(ws.Range[ExtensionMethods.Chr(labelRange.Column) + labelRange.Row.ToString()].Value2).Trim()))
                                                            {
                                                                // dataInserted is set as soon as existing text is
                                                                // found, before the user answers, so it stays true
                                                                // even when the method stops at the refusal below.
                                                                dataInserted = true;
                                                                // The prompt appears only while overWriteData is
                                                                // null. Yes sets it true; No, or an earlier false,
                                                                // sets it false; an earlier true stays true with no
                                                                // prompt. The same three-step check guards the note
                                                                // and amount cells below.
                                                                if (overWriteData.HasValue == false && MsgBox.Show(MessageResource.BP02_03_EM07,
                                                                System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                                                                {
                                                                    overWriteData = true;
                                                                }
                                                                else if (overWriteData.HasValue == false || overWriteData.Value == false)
                                                                {
                                                                    overWriteData = false;
                                                                }
                                                                // On refusal every highlight cell of the tag from
                                                                // column 1 on turns orange, the sheets are relocked,
                                                                // and the method returns before the label is
                                                                // written.
                                                                if (overWriteData.HasValue && overWriteData.Value == false)
                                                                {
                                                                    foreach (HighlightCell highlightCell in HighlightCell.HighlightCellsList)
                                                                    {
                                                                        if (highlightCell.ElementID != null && highlightCell.ElementID.Equals(tag))
                                                                        {
                                                                            if (highlightCell.TxTableCell.Column >= 1)
                                                                            {
                                                                                highlightCell.TxTableCell.CellFormat.BackColor = Color.Orange;
                                                                            }
                                                                        }
                                                                    }
                                                                    Startup.LockAllSheets(ws.Name);
                                                                    return false;
                                                                }
                                                            }
                                                            // The label receives the matched parent label text,
                                                            // and the highlight cell in column 1 turns green to
                                                            // show it was filled.
                                                            ws.Range[ExtensionMethods.Chr(labelRange.Column) + labelRange.Row.ToString()].Value2 = matchAndRecords[seq].ParentLabelText;
                                                            foreach (HighlightCell highlightCell in HighlightCell.HighlightCellsList)
                                                            {
                                                                if (highlightCell.ElementID != null && highlightCell.ElementID.Equals(tag))
                                                                {
                                                                    if (highlightCell.TxTableCell.Column == 1)
                                                                    {
                                                                        highlightCell.TxTableCell.CellFormat.BackColor = Color.PaleGreen;
                                                                    }
                                                                }
                                                            }
                                                            dataInserted = true;
                                                            // Clearing the range stops later table cells of this
                                                            // layout entry from writing the label again.
                                                            labelRange = null;
                                                        }
                                                        #endregion

                                                        #region Notes
                                                        // Note numbers follow the label pattern, but on
                                                        // refusal the orange marking starts at column 2, so
                                                        // the label column keeps its colour.
                                                        if (noteNumberRange != null)
                                                        {
                                                            if (!string.IsNullOrEmpty(Convert.ToString(ws.Range[ExtensionMethods.Chr(noteNumberRange.Column) + noteNumberRange.Row.ToString()].Value2)) && !string.IsNullOrEmpty(Convert.ToString(ws.Range[ExtensionMethods.Chr(noteNumberRange.Column) + noteNumberRange.Row.ToString()].Value2).Trim()))
                                                            {
                                                                dataInserted = true;
                                                                if (overWriteData.HasValue == false && MsgBox.Show(MessageResource.BP02_03_EM07,
                                                               System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                                                                {
                                                                    overWriteData = true;
                                                                }
                                                                else if (overWriteData.HasValue == false || overWriteData.Value == false)
                                                                {
                                                                    overWriteData = false;
                                                                }
                                                                if (overWriteData.HasValue && overWriteData.Value == false)
                                                                {
                                                                    foreach (HighlightCell highlightCell in HighlightCell.HighlightCellsList)
                                                                    {
                                                                        if (highlightCell.ElementID != null && highlightCell.ElementID.Equals(tag))
                                                                        {
                                                                            if (highlightCell.TxTableCell.Column >= 2)
                                                                            {
                                                                                highlightCell.TxTableCell.CellFormat.BackColor = Color.Orange;
                                                                            }
                                                                        }
                                                                    }
                                                                    Startup.LockAllSheets(ws.Name);
                                                                    return false;
                                                                }
                                                            }
                                                            //notes adding
                                                            ws.Range[ExtensionMethods.Chr(noteNumberRange.Column) + noteNumberRange.Row.ToString()].Value2 = notesItem;
                                                            // Without a notes column the value just written is
                                                            // cleared again, so the cell ends empty and its
                                                            // highlight cell is not turned green.
                                                            if (!isNotesColExist)
                                                            {
                                                                ws.Range[ExtensionMethods.Chr(noteNumberRange.Column) + noteNumberRange.Row.ToString()].Value2 = string.Empty;
                                                            }

                                                            if (isNotesColExist)
                                                            {
                                                                foreach (HighlightCell highlightCell in HighlightCell.HighlightCellsList)
                                                                {
                                                                    if (highlightCell.ElementID != null && highlightCell.ElementID.Equals(tag))
                                                                    {
                                                                        if (highlightCell.TxTableCell.Column == 2)
                                                                        {
                                                                            highlightCell.TxTableCell.CellFormat.BackColor = Color.PaleGreen;
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                            dataInserted = true;
                                                            // As with the label, the note cell is written only
                                                            // once per layout entry.
                                                            noteNumberRange = null;
                                                        }
                                                        #endregion

                                                        #region Amounts
                                                        // Amounts go only into unlocked cells; a locked cell
                                                        // still consumes its sequence number without
                                                        // receiving a value.
                                                        if ((bool)tableCell.Locked == false)
                                                        {
                                                            // Unlike the label and note checks, existing amounts
                                                            // are detected on the raw string without trimming,
                                                            // so a cell holding only spaces triggers the
                                                            // overwrite prompt.
                                                            if (!string.IsNullOrEmpty(Convert.ToString(tableCell.Value2)))
                                                            {
                                                                dataInserted = true;
                                                                if (overWriteData.HasValue == false && MsgBox.Show(MessageResource.BP02_03_EM07,
                                                               System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                                                                {
                                                                    overWriteData = true;
                                                                }
                                                                else if (overWriteData.HasValue == false || overWriteData.Value == false)
                                                                {
                                                                    overWriteData = false;
                                                                }
                                                                if (overWriteData.HasValue && overWriteData.Value == false)
                                                                {
                                                                    foreach (HighlightCell highlightCell in HighlightCell.HighlightCellsList)
                                                                    {
                                                                        if (highlightCell.ElementID != null && highlightCell.ElementID.Equals(tag))
                                                                        {
                                                                            // Here the highlight column is compared with the
                                                                            // sequence number, so on refusal every highlight
                                                                            // column at or past seq turns orange. Example: seq 3
                                                                            // marks columns 3, 4 and so on.
                                                                            if (highlightCell.TxTableCell.Column >= seq)
                                                                            {
                                                                                highlightCell.TxTableCell.CellFormat.BackColor = Color.Orange;
                                                                            }
                                                                        }
                                                                    }
                                                                    Startup.LockAllSheets(ws.Name);
                                                                    return false;
                                                                }
                                                            }
                                                            // The unscaled parent value is written, and only the
                                                            // highlight cell whose column equals seq turns
                                                            // green; seq 3 greens column 3 alone.
                                                            tableCell.Value2 = matchAndRecords[seq].ParentValueWithNoScale;
                                                            foreach (HighlightCell highlightCell in HighlightCell.HighlightCellsList)
                                                            {
                                                                if (highlightCell.ElementID != null && highlightCell.ElementID.Equals(tag))
                                                                {
                                                                    if (highlightCell.TxTableCell.Column == seq)
                                                                    {
                                                                        highlightCell.TxTableCell.CellFormat.BackColor = Color.PaleGreen;
                                                                    }
                                                                }
                                                            }
                                                        }

                                                        // Any footnote already at this cell is removed
                                                        // before a new one is set; the delete has its own
                                                        // unlock and lock pair, so the sheets are locked
                                                        // again when it returns.
                                                        if ((bool)tableCell.Locked == false)
                                                        {
                                                            iFileCore.Classes.FootNotesBL footNotesBL = new iFileCore.Classes.FootNotesBL(true);
                                                            Startup.UnlockAllSheets(ws.Name);
                                                            footNotesBL.DeleteFootNote(tableCell.Row, ExtensionMethods.Chr(tableCell.Column), ref ws);
                                                            Startup.LockAllSheets(ws.Name);
                                                        }

                                                        // The footnote label comes from the tag's primary
                                                        // label in the input data set and is stored even
                                                        // when the cell is locked.
                                                        matchAndRecords[seq].FootnoteParentLabelText = GetPrimaryTagLabel(tag, DataStructure.InputDataSet);

                                                        if ((bool)tableCell.Locked == false)
                                                        {
                                                            dataInserted = true;
                                                            // SetFootnote receives the whole dictionary together
                                                            // with seq, the layout entry and the label, and
                                                            // dataInserted records that a footnote was placed.
                                                            SetFootnote(ws, tableCell.Row, ExtensionMethods.Chr(tableCell.Column), matchAndRecords, seq, layoutDetails, matchAndRecords[seq].FootnoteParentLabelText, isOverwriteDragDrop);
                                                        }
                                                        // Relocking and breaking end the work for this table
                                                        // cell, so the outer loop moves on to the next cell
                                                        // and the next unused key.
                                                        Startup.LockAllSheets(ws.Name);
                                                        break;
                                                        #endregion
                                                    }
                                                }
                                            }
                                        }


                                    }
                                }
                            }
                        }
                    }

                }
            }
            // Reached after all layout entries are processed, or as soon as any guard above finds
            // no data to write.
            return false;
        }

    }
}
