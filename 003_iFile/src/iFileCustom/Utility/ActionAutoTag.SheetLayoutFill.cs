/*
 * Fills user labels, serial notes and figure values into the layouts of an Excel worksheet from a
 * result table, matching each entry to a primary label read from the sheet. The user-label and
 * serial-note areas are shown first and hidden again in the finally block, which also relocks
 * sheets and turns screen updating back on. Each layout is read through its #PRIM#, #SERIAL# and
 * #PRMUSRLBL# placeholders and its table placeholder. A single-column primary label is walked down
 * its rows, and a wider one is walked across its columns. Before a non-empty cell is replaced the
 * user is asked at most once, and the answer kept in overWriteData governs every later write.
 */
using System;
using System.Web;
using System.Data;
using iFileCore = iFile.iFileCore;
using iFileCustomClasses = iFile.iFileCustom.Classes;
using iFile.iFileCore.Classes;
using iFile.iFileCustom.Classes;

using System.Collections.Generic;

namespace iFile.iFileCustom.Utility
{
    public partial class ActionAutoTag
    {
        #region "Methods"
        #region "Internal"
        /// <summary>
        /// When targetCell is given, only layouts that contain it are filled, and for vertical
        /// labels only its row; null fills every layout and row. Values come from dtResult through
        /// CheckIfPrimaryExist, SetCompanyLabels, SetSerialNotes, IsFigValueNull and
        /// SetTagFigureValue. isNoteColumn decides whether serial notes are written, or cleared for
        /// vertical labels. footnoteText and isOverwriteDragDrop are used only in the horizontal
        /// case, where they decide whether existing label and note text is extended rather than
        /// replaced.
        /// </summary>
        internal void SetAutoMapSheetLayoutDetails(Microsoft.Office.Interop.Excel.Range targetCell, iFileCore.Classes.SheetEditorBL sheetBL, iFileCore.Classes.SheetDetails sheetDt, Microsoft.Office.Interop.Excel.Worksheet ws, System.Data.DataTable dtResult, bool isNoteColumn, Dictionary<int, AggregateFootnote> footnoteText, bool isOverwriteDragDrop)
        {
            // Screen updating stays off for the whole fill and is switched back on in the finally
            // block.
            ws.Application.ScreenUpdating = false;

            var objUserLabelsBL = new iFileCore.Classes.UserLabelsBL();
            var objSerialToNotesBL = new iFileCore.Classes.SerialToNotesBL();
            // Each flag is set only when its Show call returned false. The finally block calls the
            // matching Hide only while its flag is still false, which means Show returned true or
            // threw before returning.
            var isEnableSerialToNotesSetBit = false;
            var isEnableUserLabelsSetBit = false;

            try
            {
                // After a Show that returns true, the sheet details are fetched again by sheet
                // name and replace the sheetDt passed in, so the layouts read below come from the
                // sheet in its current state.
                var isSetUserLabel = objUserLabelsBL.ShowUserLabel(ws, true);
                if (!isSetUserLabel)
                {
                    isEnableUserLabelsSetBit = true;
                }
                else
                {
                    sheetDt = sheetBL.GetSheetDetails(ws.Name, true, true);
                }

                // This is the same pattern for the serial-to-note area. Any exception from either
                // step is swallowed, and the fill goes on with whatever sheetDt holds.
                var isSetSerialToNote = objSerialToNotesBL.ShowSerialToNote(ws, true);
                if (!isSetSerialToNote)
                {
                    isEnableSerialToNotesSetBit = true;
                }
                else
                {
                    sheetDt = sheetBL.GetSheetDetails(ws.Name, true, true);
                }
            }
            catch
            { }

            // These are declared outside the loop so the finally block can clear them; each layout
            // resets them before it searches its own placeholders.
            iFileCore.Classes.Placeholder pPrimLabel = null;
            iFileCore.Classes.Placeholder pPrmUsrLbl = null;
            // pSerialNote is cleared for each layout, like the other placeholders.
            iFileCore.Classes.Placeholder pSerialNote = null;
            iFileCore.Classes.Placeholder pFigureValue = null;
            
            try
            {
                var strPrimaryLabel = string.Empty;
                var strSheetUnits = string.Empty;
                var sheetUnitsValue = string.Empty;

                // Nothing here resets overWriteData between layouts, so an answer given while
                // filling one layout also applies to all later ones.
                foreach (iFileCore.Classes.LayoutDetails bLayoutDt in sheetDt.Layouts)
                {
                    pPrimLabel = null;
                    pPrmUsrLbl = null;
                    pSerialNote = null;
                    // The table placeholder is the block of figure cells. Its column span
                    // (vertical case) or row span (horizontal case) sets how many figure values
                    // each series entry fills.
                    pFigureValue = bLayoutDt.TablePlaceholder;

                    if (targetCell != null)
                    {
                        // A layout is skipped unless targetCell lies within its start and end rows
                        // and columns. Column letters are compared with Range.Column through Asc.
                        if (!(targetCell.Column >= bLayoutDt.StartCol.Asc() && targetCell.Column <= bLayoutDt.EndCol.Asc()
                            && targetCell.Row >= bLayoutDt.StartRow && targetCell.Row <= bLayoutDt.EndRow)) continue;
                    }

                    // If a placeholder id appears more than once, the last one wins. A layout with
                    // no #PRIM# placeholder matches neither branch below and is left untouched.
                    foreach (iFileCore.Classes.Placeholder pItem in bLayoutDt.Placeholders)
                    {
                        if (pItem.PlaceholderId == "#PRIM#") { pPrimLabel = pItem; }
                        if (pItem.PlaceholderId == "#SERIAL#") { pSerialNote = pItem; }
                        if (pItem.PlaceholderId == "#PRMUSRLBL#") { pPrmUsrLbl = pItem; }
                    }
                    
                    // In the vertical case the primary label occupies one column, so each row from
                    // its StartRow to EndRow is one series entry. The row variable counts the
                    // offset from StartRow and is passed to SetSerialNotes.
                    if(pPrimLabel != null && pPrimLabel.StartCol == pPrimLabel.EndCol)  //vertical label and notes tagging
                    {
                        //fetching label/notes series 
                        try
                        {
                            var startRow = pPrimLabel.StartRow;
                            var row = 0;

                            // startRow and row advance together in the finally block, so each
                            // continue below still moves on to the next row.
                            while (startRow <= pPrimLabel.EndRow)
                            {
                                try
                                {
                                    // With a target cell, every row other than its own is skipped.
                                    if (targetCell != null)
                                    {
                                        if (targetCell.Row != startRow)
                                        { continue; }
                                    }

                                    // The primary label for the row is always read from column A,
                                    // whatever column the #PRIM# placeholder sits in. The raw text
                                    // is also kept in sheetUnitsValue for
                                    // IsFigureValueCellForEdit.
                                    sheetUnitsValue = Convert.ToString(ws.Range["A" + startRow].Value2);

                                    strPrimaryLabel = sheetUnitsValue;
                                    strSheetUnits = Convert.ToString(ws.Range[pPrimLabel.StartCol + startRow].Value2);

                                    // The label is normalised before the lookup; a null or empty
                                    // label is passed on unchanged.
                                    if (!string.IsNullOrEmpty(strPrimaryLabel))
                                        CommonUtil.SplitHashAndRemoveAtTheRate(ref strPrimaryLabel);

                                    // Rows whose label has no match in dtResult are left alone.
                                    if (!CheckIfPrimaryExist(strPrimaryLabel, dtResult)) continue;

                                    // Every highlight cell for this label is painted orange first.
                                    // Only the first one in column 1 is repainted pale green
                                    // below, once the row passes the overwrite checks, so skipped
                                    // rows stay orange.
                                    foreach (HighlightCell bHighlightCell in HighlightCell.HighlightCellsList)
                                    {
                                        if (bHighlightCell.ElementID != null && bHighlightCell.ElementID.Equals(strPrimaryLabel))
                                        {
                                            bHighlightCell.TxTableCell.CellFormat.BackColor = System.Drawing.Color.Orange;
                                        }

                                    }

                                    // Once the user has declined overwriting, every later row is
                                    // skipped right after the orange highlight.
                                    if (overWriteData.HasValue && !overWriteData.Value)
                                    { continue; }

                                    // The prompt appears only while no answer exists and this
                                    // row's user-label cell holds text that is not blank; a cell
                                    // holding only spaces counts as empty. Yes stores true, and
                                    // any other answer stores false.
                                    if (!overWriteData.HasValue && pPrmUsrLbl != null
                                        && !string.IsNullOrEmpty(Convert.ToString(ws.Range[pPrmUsrLbl.StartCol + startRow].Value2))
                                        && !string.IsNullOrEmpty(Convert.ToString(ws.Range[pPrmUsrLbl.StartCol + startRow].Value2).Trim()))
                                    {
                                        if (!overWriteData.HasValue && MsgBox.Show(MessageResource.BP02_03_EM07, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                                        { overWriteData = true; }
                                        else if (!(overWriteData.HasValue && overWriteData.Value))
                                        { overWriteData = false; }
                                    }

                                    if (overWriteData.HasValue && !overWriteData.Value)
                                    { continue; }

                                    foreach (HighlightCell bHighlightCell in HighlightCell.HighlightCellsList)
                                    {
                                        if (bHighlightCell.ElementID != null && bHighlightCell.ElementID.Equals(strPrimaryLabel)
                                            && bHighlightCell.TxTableCell.Column == 1)
                                        {
                                            bHighlightCell.TxTableCell.CellFormat.BackColor = System.Drawing.Color.PaleGreen;
                                            break;
                                        }
                                    }

                                    // overWriteData ?? true treats a missing answer as consent.
                                    // Execution only gets here without an answer when the label
                                    // cell was blank or there is no label placeholder, so no
                                    // user-entered label is replaced without asking.
                                    if (pPrmUsrLbl != null && ((overWriteData ?? true)
                                        || string.IsNullOrEmpty(Convert.ToString(ws.Range[pPrmUsrLbl.StartCol + startRow].Value2))))
                                    {
                                        SetValueInSheetCell(ws, startRow, pPrmUsrLbl.StartCol, this.SetCompanyLabels(strPrimaryLabel, dtResult, isNoteColumn));
                                    }

                                    // The same one-time prompt guards this row's serial-note cell.
                                    if (!overWriteData.HasValue && pSerialNote != null
                                        && !string.IsNullOrEmpty(Convert.ToString(ws.Range[pSerialNote.StartCol + startRow].Value2))
                                        && !string.IsNullOrEmpty(Convert.ToString(ws.Range[pSerialNote.StartCol + startRow].Value2).Trim()))
                                    {
                                        if (!overWriteData.HasValue && MsgBox.Show(MessageResource.BP02_03_EM07, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                                        { overWriteData = true; }
                                        else if (!(overWriteData.HasValue && overWriteData.Value))
                                        { overWriteData = false; }
                                    }

                                    if (overWriteData.HasValue && !overWriteData.Value)
                                    { continue; }

                                    // The column 2 highlight turns pale green only when notes are
                                    // written, that is when isNoteColumn is set.
                                    foreach (HighlightCell bHighlightCell in HighlightCell.HighlightCellsList)
                                    {
                                        if (bHighlightCell.ElementID != null && bHighlightCell.ElementID.Equals(strPrimaryLabel)
                                            && bHighlightCell.TxTableCell.Column == 2)
                                        {
                                            if (isNoteColumn)
                                            {
                                                bHighlightCell.TxTableCell.CellFormat.BackColor = System.Drawing.Color.PaleGreen;
                                                break;
                                            }
                                        }
                                    }

                                    if (pSerialNote != null && ((overWriteData ?? true)
                                        || string.IsNullOrEmpty(Convert.ToString(ws.Range[pSerialNote.StartCol + startRow].Value2))))
                                    {
                                        if (isNoteColumn)
                                        {
                                            SetValueInSheetCell(ws, startRow, pSerialNote.StartCol, this.SetSerialNotes(strPrimaryLabel, dtResult, isNoteColumn, row));
                                        }
                                        else
                                        {
                                            // Without a note column, any existing serial note in
                                            // this row is cleared instead of written.
                                            ws.Range[pSerialNote.StartCol + startRow].Value2 = null;
                                        }
                                    }

                                    // x runs over every column of the table placeholder
                                    // inclusively, so StartCol C and EndCol F give 0 to 3. x is
                                    // also the index passed to IsFigValueNull and
                                    // SetTagFigureValue to pick this label's value for that
                                    // column.
                                    for (int x = 0; x <= (pFigureValue.EndCol.Asc() - pFigureValue.StartCol.Asc()); x++)
                                    {
                                        // With StartCol C, x = 2 and startRow 12, the offset is
                                        // added to the numeric column and turned back with Chr,
                                        // giving E12.
                                        var figureCell = (pFigureValue.StartCol.Asc() + x).Chr() + startRow;

                                        // A prompt is needed only for a cell that may be edited,
                                        // already holds text that is not blank, and would receive
                                        // a value that is not null.
                                        if (IsFigureValueCellForEdit(ws, figureCell, sheetUnitsValue)
                                            && !string.IsNullOrEmpty(Convert.ToString(ws.Range[figureCell].Value2))
                                            && !string.IsNullOrEmpty(Convert.ToString(ws.Range[figureCell].Value2).Trim())
                                            && !IsFigValueNull(strPrimaryLabel, dtResult, isNoteColumn, x))
                                        {
                                            if (!overWriteData.HasValue && MsgBox.Show(MessageResource.BP02_03_EM07, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                                            { overWriteData = true; }
                                            else if (!(overWriteData.HasValue && overWriteData.Value))
                                            { overWriteData = false; }
                                        }

                                        // The write mirrors the prompt: if overwrite is refused,
                                        // only empty cells are filled, and a null value in
                                        // dtResult leaves the cell untouched.
                                        if (IsFigureValueCellForEdit(ws, figureCell, sheetUnitsValue)
                                            && ((overWriteData ?? true) || string.IsNullOrEmpty(Convert.ToString(ws.Range[figureCell].Value2)))
                                            && !IsFigValueNull(strPrimaryLabel, dtResult, isNoteColumn, x))
                                        {
                                            var figValue = Convert.ToString(this.SetTagFigureValue(strPrimaryLabel, dtResult, isNoteColumn, x));

                                            if (!string.IsNullOrEmpty(figValue))
                                            {
                                                // The value is prepared for Excel by removing spaces
                                                // and turning accounting brackets into a minus sign.
                                                // For example, "(1,234)" becomes "-1,234", which
                                                // decimal.TryParse, under a culture with comma as
                                                // group separator, reads as -1234 and writes as
                                                // "-1234". Text that does not parse is written as it
                                                // stands.
                                                figValue = figValue.Replace(" ", "");
                                                figValue = figValue.Trim();

                                                var indexLb = figValue.IndexOf("(");
                                                var indexRb = figValue.IndexOf(")");

                                                // Both brackets must be present; a lone bracket
                                                // stays in the text, which then fails to parse and
                                                // is written unchanged.
                                                if (indexRb >= 0 && indexLb >= 0)
                                                {
                                                    figValue = figValue.Replace("(", "-");
                                                    figValue = figValue.Replace(")", "");
                                                }

                                                decimal valueDecimal;
                                                if (decimal.TryParse(figValue, out valueDecimal))
                                                {
                                                    figValue = Convert.ToString(valueDecimal);
                                                }
                                            }

                                            // The footnote on the target cell is deleted before
                                            // the new value goes in. Sheets are unlocked only
                                            // around the deletion and locked again straight after
                                            // it.
                                            var objFootNote = new iFileCore.Classes.FootNotesBL(true);

                                            //Unlock all sheets
                                            iFileCore.Classes.Startup.UnlockAllSheets(ws.Name);
                                            objFootNote.DeleteFootNote(startRow, (pFigureValue.StartCol.Asc() + x).Chr(), ref ws); //Delete foot note
                                            //Lock all sheets
                                            iFileCore.Classes.Startup.LockAllSheets(ws.Name);

                                            // Locked cells are not written even with overwrite
                                            // consent. An empty result is stored as null, so the
                                            // cell is cleared rather than set to an empty string.
                                            if (!(bool)ws.Range[figureCell].Locked)
                                            {
                                                if (string.IsNullOrEmpty(figValue)) figValue = null;

                                                ws.Range[figureCell].Value2 = figValue;
                                            }
                                        }

                                        // After a refusal, the remaining figure columns of this
                                        // row are skipped.
                                        if (overWriteData.HasValue && !overWriteData.Value)
                                        { break; }
                                    }

                                }
                                finally
                                {
                                    // Incrementing here keeps startRow and row in step on every
                                    // path. An exception still leaves the while loop and is
                                    // swallowed by the catch below, which ends this layout's
                                    // remaining rows.
                                    startRow++;
                                    row++;
                                }
                            }
                        }
                        catch { /* ignored */ }
                    }
                    else if (pPrimLabel != null && pPrimLabel.StartCol != pPrimLabel.EndCol) //if primary label is not a vertical but a horizontal tag
                    {
                        //fetching label/notes series 
                        try
                        {
                            // In the horizontal case, each column from the primary label's
                            // StartCol to EndCol is one series entry. col is that column's offset:
                            // it shifts into the figure, label and note columns and is the index
                            // for SetSerialNotes.
                            var startCol = pPrimLabel.StartCol.Asc();
                            var col = 0;

                            // Uses <=, so pPrimLabel.EndCol is also processed as a series column.
                            while (startCol <= pPrimLabel.EndCol.Asc()) //series across columns
                            {
                                try
                                {
                                    // The primary label is read three rows above the layout's
                                    // start row in the current column, so StartRow 10 in column D
                                    // reads D7.
                                    sheetUnitsValue = Convert.ToString(ws.Range[startCol.Chr() + (bLayoutDt.StartRow - 3)].Value2);

                                    strPrimaryLabel = sheetUnitsValue;
                                    strSheetUnits = Convert.ToString(ws.Range[startCol.Chr() + (pPrimLabel.StartRow)].Value2);

                                    if (!string.IsNullOrEmpty(strPrimaryLabel))
                                        CommonUtil.SplitHashAndRemoveAtTheRate(ref strPrimaryLabel);

                                    // Columns without a match in dtResult are skipped, and col
                                    // still advances in the finally block.
                                    if (!CheckIfPrimaryExist(strPrimaryLabel, dtResult)) continue;

                                    // row walks every row of the table placeholder inclusively and
                                    // is the index passed to IsFigValueNull and SetTagFigureValue;
                                    // StartRow 20 and EndRow 24 give 0 to 4.
                                    for (int row = 0; row <= (pFigureValue.EndRow - pFigureValue.StartRow); row++)
                                    {
                                        // The figure cell keeps the series column offset, so
                                        // figure StartCol B, col 1 and row 2 give C22.
                                        var figureCell = (pFigureValue.StartCol.Asc() + col).Chr() + (pFigureValue.StartRow + row);

                                        // && binds tighter than ||, so two cases reach the prompt
                                        // once the value check and edit check pass. The first is a
                                        // non-empty figure cell where there is no user-label
                                        // placeholder or its start cell is filled. The second is
                                        // no serial-note placeholder or a filled serial-note start
                                        // cell.
                                        if (!IsFigValueNull(strPrimaryLabel, dtResult, isNoteColumn, row)
                                            && IsFigureValueCellForEdit(ws, figureCell, sheetUnitsValue)
                                            && (!string.IsNullOrEmpty(Convert.ToString(ws.Range[figureCell].Value2))
                                                && (pPrmUsrLbl == null || !string.IsNullOrEmpty(Convert.ToString(ws.Range[pPrmUsrLbl.StartCol + pPrmUsrLbl.StartRow].Value2)))
                                                || (pSerialNote == null || !string.IsNullOrEmpty(Convert.ToString(ws.Range[pSerialNote.StartCol + pSerialNote.StartRow].Value2)))))
                                        {
                                            if (!overWriteData.HasValue && MsgBox.Show(MessageResource.BP02_03_EM07, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                                            { overWriteData = true; }
                                            else if (!(overWriteData.HasValue && overWriteData.Value))
                                            { overWriteData = false; }
                                        }

                                        // Separate prompts cover this column's user-label and
                                        // serial-note cells, at each placeholder's start row
                                        // shifted by col. Each fires only while no answer exists.
                                        if (!overWriteData.HasValue && pPrmUsrLbl != null
                                            && !string.IsNullOrEmpty(Convert.ToString(ws.Range[(pPrmUsrLbl.StartCol.Asc() + col).Chr() + pPrmUsrLbl.StartRow].Value2)))
                                        {
                                            if (!overWriteData.HasValue && MsgBox.Show(MessageResource.BP02_03_EM07, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                                            { overWriteData = true; }
                                            else if (!(overWriteData.HasValue && overWriteData.Value))
                                            { overWriteData = false; }
                                        }

                                        if (!overWriteData.HasValue && pSerialNote != null
                                            && !string.IsNullOrEmpty(Convert.ToString(ws.Range[(pSerialNote.StartCol.Asc() + col).Chr() + pSerialNote.StartRow].Value2)))
                                        {
                                            if (!overWriteData.HasValue && MsgBox.Show(MessageResource.BP02_03_EM07, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                                            { overWriteData = true; }
                                            else if (!(overWriteData.HasValue && overWriteData.Value))
                                            { overWriteData = false; }
                                        }

                                        // A refusal paints every highlight cell for the label
                                        // orange and then stops this column's row loop when the
                                        // highlight list has entries.
                                        if (overWriteData.HasValue && !overWriteData.Value)
                                        {
                                            foreach (HighlightCell bHighlightCell in HighlightCell.HighlightCellsList)
                                            {
                                                if (bHighlightCell.ElementID != null && bHighlightCell.ElementID.Equals(strPrimaryLabel))
                                                {
                                                    bHighlightCell.TxTableCell.CellFormat.BackColor = System.Drawing.Color.Orange;
                                                }
                                            }

                                            if (HighlightCell.HighlightCellsList != null && HighlightCell.HighlightCellsList.Count > 0)
                                            { break; }
                                        }

                                        // The edit check here looks at figureCell itself.
                                        if (!IsFigValueNull(strPrimaryLabel, dtResult, isNoteColumn, row)
                                            && IsFigureValueCellForEdit(ws, figureCell, sheetUnitsValue)
                                            && ((overWriteData ?? true) || string.IsNullOrEmpty(Convert.ToString(ws.Range[figureCell].Value2))))
                                        {
                                            // Figure values go in exactly as SetTagFigureValue
                                            // returns them, without the space and bracket handling
                                            // or the footnote deletion of the vertical case, and
                                            // only into unlocked cells.
                                            if (!(bool)ws.Range[figureCell].Locked)
                                            {
                                                ws.Range[figureCell].Value2 = this.SetTagFigureValue(strPrimaryLabel, dtResult, isNoteColumn, row);
                                            }
                                        }
                                    }

                                    // After a refusal, this column's label and note are not
                                    // written.
                                    if (overWriteData.HasValue && !overWriteData.Value)
                                    { continue; }

                                    var figureRow = pFigureValue.StartRow;
                                    var figureCol = (pFigureValue.StartCol.Asc() + col).Chr();
                                    // Label and note cells use each placeholder's start row and
                                    // its column shifted by col.
                                    var labelRow = pPrmUsrLbl != null ? pPrmUsrLbl.StartRow : figureRow;
                                    // A missing placeholder falls back to the figure cell here,
                                    // and the null checks below then skip it.
                                    var labelCol = pPrmUsrLbl != null ? (pPrmUsrLbl.StartCol.Asc() + col).Chr() : figureCol;
                                    var noteRow = pSerialNote != null ? pSerialNote.StartRow : figureRow;
                                    var noteCol = pSerialNote != null ? (pSerialNote.StartCol.Asc() + col).Chr() : figureCol;

                                    // The label is written when the first figure cell of this
                                    // column is editable and either overwrite is allowed or the
                                    // cell at labelCol and noteRow has no value.
                                    if (pPrmUsrLbl != null && IsFigureValueCellForEdit(ws, figureCol + figureRow, sheetUnitsValue)
                                        && ((overWriteData ?? true) || ws.Range[labelCol + noteRow].Value2 == null))
                                    {
                                        string labelText = Convert.ToString(ws.Range[labelCol + labelRow].Value2);

                                        // When footnoteText has entries, isOverwriteDragDrop is
                                        // false and the label cell holds text, that text is kept
                                        // and extended: "Sales" becomes "Sales|" plus the
                                        // ParentLabelText of the entry stored under key 0.
                                        // Otherwise the label comes from dtResult.
                                        if (footnoteText != null && footnoteText.Count > 0 && !isOverwriteDragDrop && !string.IsNullOrEmpty(labelText))
                                        {
                                            labelText = labelText + "|" + footnoteText[0].ParentLabelText;
                                            SetValueInSheetCell(ws, labelRow, labelCol, labelText);
                                        }
                                        else
                                        {
                                            SetValueInSheetCell(ws, labelRow, labelCol, this.SetCompanyLabels(strPrimaryLabel, dtResult, isNoteColumn));
                                        }
                                    }

                                    // Serial notes are written only when isNoteColumn is set; here
                                    // an existing note is never cleared.
                                    if (pSerialNote != null && isNoteColumn && IsFigureValueCellForEdit(ws, figureCol + figureRow, sheetUnitsValue)
                                        && ((overWriteData ?? true) || string.IsNullOrEmpty(Convert.ToString(ws.Range[noteCol + noteRow].Value2))))
                                    {
                                        string noteText = Convert.ToString(ws.Range[noteCol + noteRow].Value2);
                                        string serialNotes = this.SetSerialNotes(strPrimaryLabel, dtResult, isNoteColumn, col);

                                        // Existing note text is extended with a comma, so "1" and
                                        // serial notes "3" give "1,3". If either side is empty,
                                        // footnoteText has no entries, or isOverwriteDragDrop is
                                        // set, the cell gets the serial notes alone.
                                        if (footnoteText != null && footnoteText.Count > 0 && !string.IsNullOrEmpty(noteText)
                                            && !string.IsNullOrEmpty(serialNotes) && !isOverwriteDragDrop)
                                        {
                                            noteText = noteText + "," + serialNotes;
                                            SetValueInSheetCell(ws, noteRow, noteCol, noteText);
                                        }
                                        else
                                        {
                                            SetValueInSheetCell(ws, noteRow, noteCol, this.SetSerialNotes(strPrimaryLabel, dtResult, isNoteColumn, col));
                                        }
                                    }
                                }
                                finally
                                {
                                    // startCol and col move together on every path. An exception
                                    // leaves the loop, and the catch below ends this layout's
                                    // remaining columns.
                                    startCol++;
                                    col++;
                                }
                            }
                        }
                        catch { /* ignored */ }
                    }
                }
            }
            catch (Exception ex)
            { throw ex; }
            finally
            {
                // Each area is hidden again unless its Show call returned false.
                if (!isEnableUserLabelsSetBit)
                {
                    objUserLabelsBL.HideUserLabel(ws, true);
                }

                if (!isEnableSerialToNotesSetBit)
                {
                    objSerialToNotesBL.HideSerialToNote(ws, true);
                }

                if (ws != null)
                {
                    // Sheets are left locked after the fill, whatever path was taken through the
                    // layouts.
                    iFileCore.Classes.Startup.LockAllSheets(ws.Name);
                }
                ws.Application.ScreenUpdating = true;
                ws = null;

                pPrimLabel = null;
                pPrmUsrLbl = null;
                pSerialNote = null;
                pFigureValue = null;
            }
        }
        #endregion
        #endregion
    }
}
