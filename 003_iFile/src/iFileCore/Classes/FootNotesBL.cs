/*
 * Stores and removes two kinds of cell notes in an Excel workbook: footnotes, marked by a cell
 * comment, and text blocks, marked by a key value written into the cell. Both kinds link a cell to
 * a stored FootNotes record through a worksheet Name, which is reused if one already points at the
 * cell and otherwise created as "fn_" plus a counter kept in MainSheet!AB1. The ForFootNote flag
 * given to the constructor decides which kind each lookup, save and clear works on. Delete calls
 * turn events off, unlock the sheets, work, then relock and reselect the sheet. Text-block sync
 * finds cells elsewhere that share the same primary element and period and copies their text into
 * the target sheet.
 */
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using iFile.iFileCustom.Utility;
using iFile.iFileCore.Classes;

namespace iFile.iFileCore.Classes
{
    public class FootNotesBL
    {
        /// <summary>
        /// Static, so the counter cell MainSheet!AB1 is looked up once and that Range is then
        /// shared by every instance for the rest of the process.
        /// </summary>
        private static Range rngIncVal = null;
        /// <summary>
        /// Chooses which kind of record the FootNotes calls read, write and clear: true for
        /// footnotes, false for text blocks. SyncTextBlockWithOtherWorksheet sets it to false and
        /// leaves it that way.
        /// </summary>
        private bool ForFootNote = false;
        public FootNotesBL(bool ForFootNotes)
        {
            this.ForFootNote = ForFootNotes;
        }

        /// <summary>
        /// Loads the stored record for the given sheet and range name, copies only HtmlText onto it
        /// and saves it back, so other stored fields keep their saved values. Any exception,
        /// including from the load, gives false.
        /// </summary>
        public bool SetFootNote(FootNotes footnote)
        {
            try
            {
                FootNotes tempFootnote = FootNotes.GetFootnote(footnote.SheetID, footnote.RangeName, 0, ForFootNote);
                tempFootnote.HtmlText = footnote.HtmlText;
                FootNotes.SetFootnote(tempFootnote, ForFootNote);
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Builds "Sheet!ColRow" addresses of text-block cells that belong to the same primary
        /// element and the same period as the given cell. It finds the cell's layout and "#PRIM#"
        /// placeholder, reads the primary element, then scans every workbook cell holding that
        /// element. For example, a source cell in a January to March period only matches columns
        /// whose own period is January to March.
        /// </summary>
        private List<string> GetMatchedTextBlockAddr(Worksheet ws, int ROW, string COL)
        {
            List<string> lstTextBlock = new List<string>();

            LayoutEditorBL lytEditBL = new LayoutEditorBL();
            List<LayoutDetails> lstLytDtls = lytEditBL.GetLayoutDetailsFromSheet(ws.Name, true);
            LayoutDetails lyt = lytEditBL.GetLayoutForCell(COL, ROW, ref lstLytDtls);

            // "#PRIM#" is the placeholder id used throughout this class to find the
            // primary-element placeholder of a layout.
            Placeholder prmPlc = lyt.Placeholders.Find(p => (p).PlaceholderId == "#PRIM#");

            PrimaryElement prmElement = GetPlaceholderValue.GetPrimaryElementForCell(COL, ROW, ref ws, ref lyt, prmPlc, true);

            if (prmElement != null)
            {
                List<string> lstMasterCells = null;
                string primaryElement = prmElement.ElHref;
                // GetLocalStartDate and GetLocalEndDate return DateTime.MinValue when the cell has
                // no local period; the global current period is then used, so the comparison in
                // isDateMatchForTextBlock works with the same fallback.
                DateTime startDate = GetPlaceholderValue.GetLocalStartDate(COL, ROW, ref ws, ref lyt);
                DateTime endDate = GetPlaceholderValue.GetLocalEndDate(COL, ROW, ref ws, ref lyt);
                if (startDate == DateTime.MinValue)
                {
                    startDate = GetPlaceholderValue.GlobalCurrentStartDate();
                }
                if (endDate == DateTime.MinValue)
                {
                    endDate = GetPlaceholderValue.GlobalCurrentEndDate();
                }

                // Every cell in the workbook that holds this element, as "Sheet!Address" strings;
                // the loop below splits each into sheet, column and row.
                lstMasterCells = CommonData.FindItemsOnSheet(prmElement.ElHref);

                string sheetName = string.Empty;
                List<LayoutDetails> lstLyts = null;
                // sheetName remembers the sheet whose layouts are loaded in lstLyts, so layouts
                // are only re-read when the loop reaches a different sheet.
                for (int itr = 0; itr < lstMasterCells.Count; itr++)
                {
                    string worksheetName = lstMasterCells[itr].GetSheetName();
                    string cellAddr = lstMasterCells[itr].GetCellAddress();
                    string column = cellAddr.GetColumnFromCellAddress();
                    int row = cellAddr.GetRowFromCellAddress();

                    // ws is reassigned to each sheet being scanned; since it is not passed by ref,
                    // the caller's variable is unchanged.
                    if (sheetName != worksheetName)
                    {
                        ws = CommonData._WORKBOOK.Worksheets[worksheetName] as Worksheet;
                        string currSheetPrimEle = Convert.ToString(ws.Range[column + row].Value2);
                        // A cell on a new sheet is accepted only when its value starts with the
                        // element's ElHref. A rejected cell leaves sheetName unchanged, so the
                        // next cell from that sheet is checked again.
                        if (string.IsNullOrEmpty(currSheetPrimEle) || !currSheetPrimEle.StartsWith(prmElement.ElHref))
                        {
                            continue;
                        }
                        else
                        {
                            lstLyts = lytEditBL.GetLayoutDetailsFromSheet(ws.Name, true);
                            sheetName = worksheetName;
                        }
                    }

                    var currLyt = lytEditBL.GetLayoutForCell(column, row, ref lstLyts);

                    if (currLyt == null)
                    {
                        continue;
                    }

                    Placeholder primePlc = currLyt.Placeholders.Find(p => (p).PlaceholderId == "#PRIM#");

                    if (primePlc != null)
                    {
                        // Vertical primary placeholder: elements run down rows, so every column of
                        // the table on the master cell's row is a candidate and needs its own
                        // period check.
                        if (currLyt.IsPlaceholderVertical(primePlc))
                        {
                            // Asc turns the column letters into integers for the loop and Chr
                            // turns each integer back into the column string used in the address.
                            for (int i = (int)currLyt.TablePlaceholder.StartCol.Asc(); i <= (int)currLyt.TablePlaceholder.EndCol.Asc(); i++)
                            {
                                Range referenceRange = ws.Range[column + row];
                                // Skips only when the master cell is both left of the table's
                                // start column and either in a hidden row or above the table's
                                // start row. The test reads the master cell, not column i, so it
                                // gives the same answer on every pass of this loop.
                                if (!(((bool)referenceRange.EntireRow.Hidden || referenceRange.Row < currLyt.TablePlaceholder.StartRow) && referenceRange.Column < currLyt.TablePlaceholder.StartCol.Asc()))
                                {
                                    if (isDateMatchForTextBlock(((int)i).Chr(), row, startDate, endDate, ws, currLyt, primePlc))
                                    {
                                        string txtBlockPath = string.Format("{0}!{1}{2}", ws.Name, ((int)i).Chr(), row);
                                        lstTextBlock.Add(txtBlockPath);
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Horizontal primary placeholder: elements run across columns, so the
                            // text-block cell is the master cell's column at the table's start
                            // row, and no period check is made.
                            Range referenceRange = ws.Range[column + row];
                            if (!(((bool)referenceRange.EntireRow.Hidden || referenceRange.Row < currLyt.TablePlaceholder.StartRow) && referenceRange.Column < currLyt.TablePlaceholder.StartCol.Asc()))
                            {
                                string txtBlockPath = string.Format("{0}!{1}{2}", ws.Name, column, currLyt.TablePlaceholder.StartRow);
                                lstTextBlock.Add(txtBlockPath);
                            }
                        }
                    }
                }
            }

            return lstTextBlock;
        }

        /// <summary>
        /// Same steps as the other overload, but the caller supplies the layout and primary
        /// placeholder of the source cell, so the source sheet's layouts are not loaded again for
        /// each call.
        /// </summary>
        private List<string> GetMatchedTextBlockAddr(Worksheet ws, int ROW, string COL, LayoutDetails lyt, Placeholder prmPlc)
        {
            LayoutEditorBL lytEditBL = new LayoutEditorBL();
            List<string> lstTextBlock = new List<string>();
            PrimaryElement prmElement = GetPlaceholderValue.GetPrimaryElementForCell(COL, ROW, ref ws, ref lyt, prmPlc, true);

            if (prmElement != null)
            {
                List<string> lstMasterCells = null;
                string primaryElement = prmElement.ElHref;
                DateTime startDate = GetPlaceholderValue.GetLocalStartDate(COL, ROW, ref ws, ref lyt);
                DateTime endDate = GetPlaceholderValue.GetLocalEndDate(COL, ROW, ref ws, ref lyt);
                if (startDate == DateTime.MinValue)
                {
                    startDate = GetPlaceholderValue.GlobalCurrentStartDate();
                }
                if (endDate == DateTime.MinValue)
                {
                    endDate = GetPlaceholderValue.GlobalCurrentEndDate();
                }

                // The returned addresses can include cells on the source sheet itself as well as
                // on other sheets.
                lstMasterCells = CommonData.FindItemsOnSheet(prmElement.ElHref);

                string sheetName = string.Empty;
                List<LayoutDetails> lstLyts = null;
                for (int itr = 0; itr < lstMasterCells.Count; itr++)
                {
                    string worksheetName = lstMasterCells[itr].GetSheetName();
                    string cellAddr = lstMasterCells[itr].GetCellAddress();
                    string column = cellAddr.GetColumnFromCellAddress();
                    int row = cellAddr.GetRowFromCellAddress();

                    // Layouts are reloaded only when the scan moves to a different sheet, and only
                    // after that sheet's master cell is confirmed to start with the element's
                    // ElHref.
                    if (sheetName != worksheetName)
                    {
                        ws = CommonData._WORKBOOK.Worksheets[worksheetName] as Worksheet;
                        string currSheetPrimEle = Convert.ToString(ws.Range[column + row].Value2);
                        if (string.IsNullOrEmpty(currSheetPrimEle) || !currSheetPrimEle.StartsWith(prmElement.ElHref))
                        {
                            continue;
                        }
                        else
                        {
                            lstLyts = lytEditBL.GetLayoutDetailsFromSheet(ws.Name, true);
                            sheetName = worksheetName;
                        }
                    }

                    var currLyt = lytEditBL.GetLayoutForCell(column, row, ref lstLyts);

                    if (currLyt == null)
                    {
                        continue;
                    }

                    Placeholder primePlcTmp = currLyt.Placeholders.Find(p => (p).PlaceholderId == "#PRIM#");

                    if (primePlcTmp != null)
                    {
                        if (currLyt.IsPlaceholderVertical(primePlcTmp))
                        {
                            for (int i = (int)currLyt.TablePlaceholder.StartCol.Asc(); i <= (int)currLyt.TablePlaceholder.EndCol.Asc(); i++)
                            {
                                Range referenceRange = ws.Range[column + row];
                                // Same visibility rule as in the other overload: the master cell
                                // is skipped only when it is left of the table and also hidden or
                                // above the table.
                                if (!(((bool)referenceRange.EntireRow.Hidden || referenceRange.Row < currLyt.TablePlaceholder.StartRow) && referenceRange.Column < currLyt.TablePlaceholder.StartCol.Asc()))
                                {
                                    if (isDateMatchForTextBlock(((int)i).Chr(), row, startDate, endDate, ws, currLyt, primePlcTmp))
                                    {
                                        string txtBlockPath = string.Format("{0}!{1}{2}", ws.Name, ((int)i).Chr(), row);
                                        lstTextBlock.Add(txtBlockPath);
                                    }
                                }
                            }
                        }
                        else
                        {
                            Range referenceRange = ws.Range[column + row];
                            if (!(((bool)referenceRange.EntireRow.Hidden || referenceRange.Row < currLyt.TablePlaceholder.StartRow) && referenceRange.Column < currLyt.TablePlaceholder.StartCol.Asc()))
                            {
                                // Horizontal case: the address uses the master column and the
                                // table's start row, without any period comparison.
                                string txtBlockPath = string.Format("{0}!{1}{2}", ws.Name, column, currLyt.TablePlaceholder.StartRow);
                                lstTextBlock.Add(txtBlockPath);
                            }
                        }
                    }
                }
            }
            return lstTextBlock;
        }

        /// <summary>
        /// Works out the period of the candidate cell with the same MinValue-to-global fallback
        /// used for the source cell, then reports a match only when both start and end dates are
        /// exactly equal.
        /// </summary>
        private bool isDateMatchForTextBlock(string COL, int ROW, DateTime startDate, DateTime endDate, Worksheet ws, LayoutDetails lyt, Placeholder prmPlc)
        {
            bool isMatch = false;
            DateTime StartDate = GetPlaceholderValue.GetLocalStartDate(COL, ROW, ref ws, ref lyt);
            DateTime EndDate = GetPlaceholderValue.GetLocalEndDate(COL, ROW, ref ws, ref lyt);
            if (StartDate == DateTime.MinValue)
            {
                StartDate = GetPlaceholderValue.GlobalCurrentStartDate();
            }
            if (EndDate == DateTime.MinValue)
            {
                EndDate = GetPlaceholderValue.GlobalCurrentEndDate();
            }

            if (StartDate == startDate && EndDate == endDate)
            {
                isMatch = true;
            }
            return isMatch;
        }

        /// <summary>
        /// Attaches a footnote to the cell at COL and ROW: finds or creates the worksheet Name for
        /// the cell, saves the record through SetFootNote and, on success, replaces the cell's
        /// comments with a footnote marker comment.
        /// </summary>
        public void SetFootNote(Worksheet ws, FootNotes fnote, int ROW, string COL)
        {
            string range = string.Empty;
            // Finds a Name whose range starts at this row and column. Names whose RefersToRange
            // throws, or whose name has no '!' so that Split gives one piece, raise inside the
            // inner try and are skipped.
            foreach (Name rng in ws.Names)
            {
                if (rng != null)
                {
                    try
                    {
                        Range temprng = rng.RefersToRange;
                        if (temprng.Row == ROW && temprng.Column.Chr() == COL)
                        {
                            // Keeps the text after the sheet prefix, e.g. "Sheet1!fn_3" becomes
                            // "fn_3", which is the key the stored record uses.
                            range = rng.Name.Split('!')[1];
                            break;
                        }
                    }
                    catch { }
                }
            }
            if (range != string.Empty)
            {
                fnote.RangeName = range;
                fnote.SheetID = ws.Name;
            }
            else
            {
                // No Name points at the cell yet, so a new one is made from the workbook-wide
                // counter.
                if (rngIncVal == null)
                {
                    rngIncVal = (CommonData._WORKBOOK.Sheets["MainSheet"] as Worksheet).Range["AB1"];
                }
                // An empty counter cell starts at 1; otherwise the stored number plus one is used.
                // With 7 in AB1 the new name is "fn_8" and AB1 becomes 8, written back before the
                // Name is added.
                int value = 1;
                if (rngIncVal.Value2 != null)
                {
                    value = Convert.ToInt32(rngIncVal.Value2) + 1;
                }
                rngIncVal.Value2 = value;
                fnote.RangeName = "fn_" + value;
                Range rngWs = ws.Range[COL + ROW];
                ws.Names.Add(fnote.RangeName, rngWs);
                fnote.SheetID = ws.Name;
            }

            // The marker comment is only added when the record was saved; a failed save leaves the
            // new Name in place but no comment.
            if (SetFootNote(fnote))
            {
                Range rng = ws.Range[COL + ROW];
                FootNotesBL fnoBL = new FootNotesBL(true);
                FootNotes fnoCheck = fnoBL.GetFootNote(ROW, COL, ref ws);
                // Clears any existing comments first so the cell carries a single marker comment.
                rng.ClearComments();

                // The marker text depends on the tool language setting: "ms" uses the
                // FootnoteArComment text and every other value uses FootnoteComment.
                if (CommonData._ToolLanguage == "ms")
                {
                    CommentData.AddCommentForRange(ref rng, iFileCustom.Classes.Constant.CommentData.FootnoteArComment);
                }
                else
                {
                    CommentData.AddCommentForRange(ref rng, iFileCustom.Classes.Constant.CommentData.FootnoteComment);
                }
                rng.Comment.Shape.TextFrame.AutoSize = true;
            }
        }

        /// <summary>
        /// Wraps SetTextBlockForCell with events turned off so writing the key value into the cell
        /// raises no sheet events. Any exception is dropped; events are turned back on and the
        /// sheet reselected in every case.
        /// </summary>
        public void SetTextBlock(Worksheet ws, FootNotes fnote, int ROW, string COL)
        {
            try
            {
                CommonData._WORKBOOK.Application.EnableEvents = false;

                SetTextBlockForCell(ws, fnote, ROW, COL);
            }
            catch
            {
                //Do none
            }
            finally
            {
                CommonData._WORKBOOK.Application.EnableEvents = true;
                ws.Select();
            }
        }

        /// <summary>
        /// Saves a text block for the cell, reusing or creating its worksheet Name exactly as
        /// SetFootNote does, so a footnote and a text block on one cell share one Name and are told
        /// apart by ForFootNote.
        /// </summary>
        public void SetTextBlockForCell(Worksheet tmpWs, FootNotes fnote, int ROW, string COL)
        {
            string range = string.Empty;
            foreach (Name rng in tmpWs.Names)
            {
                if (rng != null)
                {
                    try
                    {
                        Range temprng = rng.RefersToRange;
                        if (temprng.Row == ROW && temprng.Column.Chr() == COL)
                        {
                            range = rng.Name.Split('!')[1];
                            break;
                        }
                    }
                    catch { }
                }
            }
            if (range != string.Empty)
            {
                fnote.RangeName = range;
                fnote.SheetID = tmpWs.Name;
            }
            else
            {
                if (rngIncVal == null)
                {
                    rngIncVal = (CommonData._WORKBOOK.Sheets["MainSheet"] as Worksheet).Range["AB1"];
                }
                int value = 1;
                if (rngIncVal.Value2 != null)
                {
                    value = Convert.ToInt32(rngIncVal.Value2) + 1;
                }
                rngIncVal.Value2 = value;
                fnote.RangeName = "fn_" + value;
                Range rngWs = tmpWs.Range[COL + ROW];
                tmpWs.Names.Add(fnote.RangeName, rngWs);
                fnote.SheetID = tmpWs.Name;
            }

            if (SetFootNote(fnote))
            {
                // The cell is written while the sheets are unlocked, then locked again;
                // RichTextKey in the cell is what the delete paths later test to see whether a
                // text block is present.
                Startup.UnlockAllSheets(tmpWs.Name);
                tmpWs.Range[COL + ROW].Value2 = TextData.RichTextKey;
                tmpWs.Range[COL + ROW].Locked = true;
                Startup.LockAllSheets(tmpWs.Name);
            }
        }

        /// <summary>
        /// Returns the stored record for the Name pointing at the cell, of the kind set by
        /// ForFootNote.
        /// </summary>
        public FootNotes GetFootNote(int row, string col, ref Worksheet ws)
        {
            try
            {
                string range = string.Empty;
                foreach (Name rng in ws.Names)
                {
                    if (rng != null)
                    {
                        try
                        {
                            Range temprng = rng.RefersToRange;
                            if (temprng.Row == row && temprng.Column.Chr() == col)
                            {
                                range = rng.Name.Split('!')[1];
                                break;
                            }
                        }
                        catch { }
                    }
                }
                string sheetName = ws.Name;
                // When no Name points at the cell, range is still empty and the lookup is made
                // with an empty name; what comes back then is decided by FootNotes.GetFootnote.
                FootNotes fnote = FootNotes.GetFootnote(sheetName, range, 0, ForFootNote);
                return fnote;
            }
            catch { }
            // Reached only when an exception was raised, so callers must handle null.
            return null;
        }

        /// <summary>
        /// Removes the note of this instance's kind from one cell and returns whether it worked.
        /// </summary>
        public bool DeleteFootNote(int row, string column, ref Worksheet ws)
        {
            // Footnote mode goes to DeleteOnlyFootNote, which needs neither the events switch nor
            // the sheet unlocking used below.
            if (ForFootNote)
            {
                return DeleteOnlyFootNote(row, column, ref ws);
            }

            bool flag = false;
            try
            {
                // Events stay off until the finally block so clearing the cell value does not
                // raise sheet events.
                CommonData._WORKBOOK.Application.EnableEvents = false;
                string range = string.Empty;
                foreach (Name rng in ws.Names)
                {
                    if (rng != null)
                    {
                        try
                        {
                            Range temprng = rng.RefersToRange;
                            if (temprng.Row == row && temprng.Column.Chr() == column)
                            {
                                range = rng.Name.Split('!')[1];
                                break;
                            }
                        }
                        catch { }
                    }
                }
                string sheetName = ws.Name;
                // Clears the stored record first; if no Name was found, range is empty and the
                // clear is made with an empty name.
                FootNotes.ClearFootnote(sheetName, range, 0, ForFootNote);
                Startup.UnlockAllSheets(ws.Name);
                if (ForFootNote)
                {
                    Range rng = ws.Range[column + row];
                    CommentData.DeleteFootnoteComment(ref rng);
                }
                else
                {
                    // In this path ForFootNote is false, so the text block is removed by blanking
                    // the cell and locking it again.
                    ws.Range[column + row].Value2 = string.Empty;
                    ws.Range[column + row].Locked = true;
                }
                try
                {
                    Range rng = ws.Range[column + row];
                    // The Name is kept while the cell still has a footnote comment, because the
                    // footnote on the same cell uses the same Name; any failure in deleting it is
                    // ignored.
                    if (!CommentData.HasFootnoteComment(ref rng))
                    {
                        ws.Names.Item(range).Delete();
                    }
                }
                catch { }
                Startup.LockAllSheets(ws.Name);
                flag = true;
            }
            catch
            {
                flag = false;
            }
            finally
            {
                CommonData._WORKBOOK.Application.EnableEvents = true;
                ws.Select();
            }
            return flag;
        }

        /// <summary>
        /// Removes the footnote record and its marker comment from one cell, then deletes the
        /// cell's Name only if no text block still uses it.
        /// </summary>
        public bool DeleteOnlyFootNote(int row, string column, ref Worksheet ws)
        {
            string range = string.Empty;
            foreach (Name rng in ws.Names)
            {
                if (rng != null)
                {
                    try
                    {
                        Range temprng = rng.RefersToRange;
                        if (temprng.Row == row && temprng.Column.Chr() == column)
                        {
                            range = rng.Name.Split('!')[1];
                            break;
                        }
                    }
                    catch { }
                }
            }
            string sheetName = ws.Name;
            FootNotes.ClearFootnote(sheetName, range, 0, ForFootNote);

            Range rngCell = ws.Range[column + row];
            CommentData.DeleteFootnoteComment(ref rngCell);

            try
            {
                object value = ws.Range[column + row].Value2;
                // The Name is deleted only when the cell is locked and does not hold RichTextKey;
                // a cell holding the key still has a text block relying on the Name.
                if (Convert.ToBoolean(rngCell.Locked) == true && (value == null || Convert.ToString(value) != TextData.RichTextKey))
                {
                    ws.Names.Item(range).Delete();
                }
            }
            catch { }
            // Returns true whenever it completes, even if no Name was found or the Name could not
            // be deleted.
            return true;
        }

        /// <summary>
        /// Deletes footnotes from every cell in the selection that has a footnote comment, after
        /// asking the user unless the delete came from Ctrl+Del. The return value is true only when
        /// an exception was caught and reported.
        /// </summary>
        public bool DeleteSelectedFootNote(Worksheet ws, Range selection)
        {
            bool isFailed = false;
            try
            {
                List<string> selectedCells = GetValidSelectedCells(selection);
                Startup.UnlockAllSheets(ws.Name);
                bool isValidationFailed = false;
                if (selectedCells.Count > 0)
                {
                    // The confirmation prompt is skipped for Ctrl+Del; answering No relocks the
                    // sheets and returns without deleting anything.
                    if (!PasteSpecial.IsCtrlDelPressed)
                    {
                        if (MsgBox.Show(MessageResource.BP03_04_EM07, MessageBoxIcon.Question) == DialogResult.No)
                        {
                            Startup.LockAllSheets(ws.Name);
                            return !isFailed;
                        }
                    }
                }
                else
                {
                    // With no footnote cells an error is shown, except for Ctrl+Del; the loop
                    // below then runs over an empty list and the sheets are relocked.
                    if (!PasteSpecial.IsCtrlDelPressed)
                    {
                        MsgBox.Show(MessageResource.BP03_04_EM06, MessageBoxIcon.Error);
                    }
                }
                // Each cell goes through DeleteFootNote, so the kind of note removed follows this
                // instance's ForFootNote flag.
                foreach (string item in selectedCells)
                {
                    bool b = DeleteFootNote(item.GetRowFromCellAddress(), item.GetColumnFromCellAddress(), ref ws);
                    if (!b)
                    {
                        isValidationFailed = true;
                    }
                }
                Startup.LockAllSheets(ws.Name);
            }
            catch (Exception ex)
            {
                ApplicationLog.WriteLog(ex);
                MsgBox.Show(MessageResource.GEN_02, ex);
                isFailed = true;
            }
            return isFailed;
        }

        /// <summary>
        /// Lists the selected cells that carry a footnote comment, as addresses such as "C12".
        /// </summary>
        private List<string> GetValidSelectedCells(Range selection)
        {
            LayoutEditorBL lytBL = new LayoutEditorBL();
            List<string> selectedCells = new List<string>();
            // Selecting the whole sheet throws, which the caller reports, unless the delete came
            // from Ctrl+Del, in which case an empty list is returned.
            bool isWholeSheetSelected = lytBL.isWholeSheetSelected();
            if (!isWholeSheetSelected)
            {
                // Selections of 1000 or more cells are not scanned and give an empty list.
                if (selection.Cells.Count < 1000)
                {
                    foreach (var item in selection.Cells)
                    {
                        Range rng = item as Range;
                        bool isFootNote = CommentData.HasFootnoteComment(ref rng);
                        if (isFootNote)
                        {
                            selectedCells.Add(rng.Column.Chr() + rng.Row);
                        }
                    }
                }
            }
            else
            {
                if (!PasteSpecial.IsCtrlDelPressed)
                {
                    throw new Exception(MessageResource.BP03_04_EM06);
                }
            }
            return selectedCells;
        }

        /// <summary>
        /// Deletes text blocks from the selected text-block cells that hold RichTextKey, after a
        /// confirmation unless the delete came from Ctrl+Del. The return value is true only when an
        /// exception was caught and reported.
        /// </summary>
        public bool DeleteSelectedTextBlock(Worksheet ws, Range selection)
        {
            bool isFailed = false;
            bool IsAllBlank = false;
            try
            {
                List<string> selectedCells = GetValidSelectedCellsForTextBlock(selection, ws, out IsAllBlank);
                Startup.UnlockAllSheets(ws.Name);
                bool isValidationFailed = false;
                if (selectedCells.Count > 0)
                {
                    if (!PasteSpecial.IsCtrlDelPressed)
                    {
                        if (MsgBox.Show(MessageResource.BP03_05_EM01, MessageBoxIcon.Question) == DialogResult.No)
                        {
                            Startup.LockAllSheets(ws.Name);
                            return !isFailed;
                        }
                    }
                }
                else
                {
                    // With nothing to delete an error message is shown, even for Ctrl+Del: one
                    // when every text-block cell in the selection was already blank, another when
                    // the selection had no text-block cells or was too large.
                    if (IsAllBlank)
                    {
                        MsgBox.Show(MessageResource.BP03_05_EM04, MessageBoxIcon.Error);
                    }
                    else
                    {
                        MsgBox.Show(MessageResource.BP03_05_EM03, MessageBoxIcon.Error);
                    }
                    Startup.LockAllSheets(ws.Name);
                    return !isFailed;
                }
                // Deletion follows this instance's ForFootNote flag through DeleteFootNote.
                foreach (string item in selectedCells)
                {
                    bool b = DeleteFootNote(item.GetRowFromCellAddress(), item.GetColumnFromCellAddress(), ref ws);
                    if (!b)
                    {
                        isValidationFailed = true;
                    }
                }
                Startup.LockAllSheets(ws.Name);
            }
            catch (Exception ex)
            {
                ApplicationLog.WriteLog(ex);
                MsgBox.Show(MessageResource.GEN_02, ex);
                isFailed = true;
            }
            return isFailed;
        }

        /// <summary>
        /// Lists the selected text-block cells whose value is RichTextKey and reports through
        /// IsAllBlank whether all text-block cells found were empty.
        /// </summary>
        private List<string> GetValidSelectedCellsForTextBlock(Range selection, Worksheet ws, out bool IsAllBlank)
        {
            LayoutEditorBL lytBL = new LayoutEditorBL();
            List<string> selectedCells = new List<string>();
            bool isWholeSheetSelected = lytBL.isWholeSheetSelected();
            IsAllBlank = false;
            int blankCnt = 0;
            int txtBlkCnt = 0;
            if (!isWholeSheetSelected)
            {
                if (selection.Cells.Count < 1000)
                {
                    foreach (var item in selection.Cells)
                    {
                        Range rng = item as Range;
                        if (CheckPrimaryElement.IsCurrentCellTextBlock(rng.Column.Chr(), rng.Row, ref ws))
                        {
                            object cellValue = rng.Value2;
                            bool isFootNote = cellValue != null && cellValue.ToString() == TextData.RichTextKey;
                            if (isFootNote)
                            {
                                selectedCells.Add(rng.Column.Chr() + rng.Row);
                            }
                            else
                            {
                                blankCnt++;
                            }
                            txtBlkCnt++;
                        }
                    }
                    // IsAllBlank needs at least one text-block cell: three text-block cells with
                    // none holding the key give true, while a selection with no text-block cells
                    // gives false.
                    if (txtBlkCnt != 0)
                    {
                        if (blankCnt == txtBlkCnt)
                        {
                            IsAllBlank = true;
                        }
                    }
                }
            }
            else
            {
                // A whole-sheet selection always throws here, including for Ctrl+Del.
                throw new Exception(MessageResource.BP03_05_EM03);
            }
            return selectedCells;
        }

        /// <summary>
        /// Fills the text-block cells of each primary layout on targetWs with text taken from
        /// matching cells that share its primary element and period. For each target cell, the
        /// first matching cell whose stored HTML is not blank is copied with SetTextBlockForCell.
        /// </summary>
        public void SyncTextBlockWithOtherWorksheet(Worksheet targetWs)
        {
            LayoutEditorBL lytEditBL = new LayoutEditorBL();
            List<LayoutDetails> lstLytDtls = lytEditBL.GetLayoutDetailsFromSheet(targetWs.Name, true);

            // A sheet without layout details has nothing to sync.
            if (lstLytDtls == null)
            {
                return;
            }

            foreach (var lyt in lstLytDtls)
            {
                Placeholder prmPlc = lyt.Placeholders.Find(p => (p).PlaceholderId == "#PRIM#");

                if (prmPlc != null)
                {
                    // Vertical primary placeholder: each row of the table is a target at the
                    // table's start column, but only if that cell is a text-block cell.
                    if (lyt.IsPlaceholderVertical(prmPlc))
                    {
                        for (int i = lyt.TablePlaceholder.StartRow; i <= lyt.TablePlaceholder.EndRow; i++)
                        {
                            // Rows whose start-column cell is not a text-block cell are skipped
                            // before any matching is done.
                            if (CheckPrimaryElement.IsCurrentCellTextBlock(lyt.TablePlaceholder.StartCol, i, ref targetWs))
                            {
                                List<string> lstTextBlock = GetMatchedTextBlockAddr(targetWs, i, lyt.TablePlaceholder.StartCol, lyt, prmPlc);
                                FootNotes objTextBlock = null;
                                foreach (var item in lstTextBlock)
                                {
                                    Worksheet tmpWs = CommonData._WORKBOOK.Worksheets[item.GetSheetName()] as Worksheet;
                                    string cellAddr = item.GetCellAddress();
                                    string column = cellAddr.GetColumnFromCellAddress();
                                    int row = cellAddr.GetRowFromCellAddress();
                                    // GetFootNote reads records of the kind set by ForFootNote, so
                                    // it is switched to text blocks here; it stays false after
                                    // this method returns.
                                    this.ForFootNote = false; // Ideally, we should have passed this to GetMatchedTextBlockAddr method. Hence it was done here.
                                    // Only candidates showing "[Text block added]" are read, and
                                    // the search stops at the first record whose HtmlText is not
                                    // empty or whitespace.
                                    if (Convert.ToString(tmpWs.Range[column + row].Value2) == "[Text block added]")
                                    {
                                        objTextBlock = GetFootNote(row, column, ref tmpWs);
                                        if (objTextBlock != null && !string.IsNullOrEmpty(objTextBlock.HtmlText) && !string.IsNullOrEmpty(objTextBlock.HtmlText.Trim()))
                                        {
                                            break;
                                        }
                                    }
                                }
                                // objTextBlock can hold a later candidate whose text is blank, so
                                // the non-blank test is repeated before anything is written.
                                if (objTextBlock != null && !string.IsNullOrEmpty(objTextBlock.HtmlText) && !string.IsNullOrEmpty(objTextBlock.HtmlText.Trim()))
                                {
                                    SetTextBlockForCell(targetWs, objTextBlock, i, lyt.TablePlaceholder.StartCol);
                                }
                            }
                        }
                    }
                    else
                    {
                        // Horizontal primary placeholder: each column of the table at the start
                        // row is a target, with no text-block check on the target cell.
                        for (int i = (int)lyt.TablePlaceholder.StartCol.Asc(); i <= (int)lyt.TablePlaceholder.EndCol.Asc(); i++)
                        {
                            List<string> lstTextBlock = GetMatchedTextBlockAddr(targetWs, lyt.TablePlaceholder.StartRow, ((int)i).Chr(), lyt, prmPlc);
                            FootNotes objTextBlock = null;
                            foreach (var item in lstTextBlock)
                            {
                                Worksheet tmpWs = CommonData._WORKBOOK.Worksheets[item.GetSheetName()] as Worksheet;
                                string cellAddr = item.GetCellAddress();
                                string column = cellAddr.GetColumnFromCellAddress();
                                int row = cellAddr.GetRowFromCellAddress();
                                this.ForFootNote = false;// Ideally, we should have passed this to GetMatchedTextBlockAddr method. Hence it was done here.
                                if (Convert.ToString(tmpWs.Range[column + row].Value2) == "[Text block added]")
                                {
                                    objTextBlock = GetFootNote(row, column, ref tmpWs);
                                    if (objTextBlock != null && !string.IsNullOrEmpty(objTextBlock.HtmlText) && !string.IsNullOrEmpty(objTextBlock.HtmlText.Trim()))
                                    {
                                        break;
                                    }
                                }
                            }
                            // The chosen text is written to the target cell at the table's start
                            // row and this column, reusing or creating the cell's Name as
                            // SetTextBlockForCell does.
                            if (objTextBlock != null && !string.IsNullOrEmpty(objTextBlock.HtmlText) && !string.IsNullOrEmpty(objTextBlock.HtmlText.Trim()))
                            {
                                SetTextBlockForCell(targetWs, objTextBlock, lyt.TablePlaceholder.StartRow, ((int)i).Chr());
                            }
                        }
                    }
                }
            }
        }
    }
}
