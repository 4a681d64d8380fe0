/*
 * Builds a DataSet for an AGM report from the Excel worksheet named FullSetOfFinancialStatements,
 * and returns an empty DataSet for any other sheet. It gets the sheet's layouts from SheetEditorBL
 * and walks the first layout's rows and columns through Excel interop. Visible cell values are
 * copied into a DataTable whose columns are named by column letter, and whose first row holds the
 * sheet title. Hidden rows, the #STDTENDTDATE# row, and table rows whose cells are all blank or
 * zero-valued formulas are dropped. Footnote text from cell comments is collected while reading,
 * then sorted into a separate FootNotes table added after the layout table.
 */
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using iFile.iFileCore.Classes;
using iFile.iFileCore;

namespace iFile.iFileCustom.Utility
{
    public partial class ActionReportGenerator
    {
        public System.Data.DataSet GenerateAGMReport(Worksheet ws)
        {
            System.Data.DataSet ds = new System.Data.DataSet();
            iFileCore.Classes.FootNotesBL footNotesBL = null;
            iFileCore.Classes.FootNotes footNote = null;
            iFile.iFileCore.Classes.SheetEditorBL sheetEditorBL = new iFileCore.Classes.SheetEditorBL();
            System.Data.DataTable dt = null;
            // One row per collected footnote: Indx takes the note number and Text the footnote's
            // HTML, filled only after all rows are read.
            System.Data.DataTable dtFootNotes = new System.Data.DataTable("FootNotes");
            dtFootNotes.Columns.Add("Indx", typeof(string));
            dtFootNotes.Columns.Add("Text", typeof(string));
            System.Data.DataTable dtNotes = new System.Data.DataTable("Notes");
            dtNotes.Columns.Add("Indx", typeof(string));
            dtNotes.Columns.Add("Text", typeof(string));
            // Reset for every row; set true as soon as one table cell gives the row a reason to
            // stay in the report.
            Boolean has_hidden_column = false;
            System.Data.DataRow row = null, rowFootNote = null;
            DataColumn column = new DataColumn();

            // Exact, case-sensitive name match; any other sheet falls through to return an empty
            // DataSet with no namespace set.
            if (ws.Name == "FullSetOfFinancialStatements")
            {
                ds.Namespace = "FullSetOfFinancialStatements";
                SerialToNotesBL serialToNotesBL = new SerialToNotesBL();
                // Both display calls run with false before any cell is read, so every value read
                // below reflects the sheet after these calls.
                serialToNotesBL.ShowSerialToNote(ws, false);
                UserLabelsBL userLabelsBL = new UserLabelsBL();
                userLabelsBL.ShowUserLabel(ws, false);

                List<NoteTextBlock> notesWithNoNums = new List<NoteTextBlock>();
                // notesWithNums collects footnotes found in cell comments and becomes the
                // FootNotes table; notesWithNoNums is only read by the block after the row loop.
                List<NoteTextBlock> notesWithNums = new List<NoteTextBlock>();

                try
                {
                    Microsoft.Office.Interop.Excel.Worksheet sheet = ws;
                    // Supplies the layouts, their placeholders and the extended link used for the
                    // title; an exception here reaches the caller through the rethrow below.
                    var sheetDetails = sheetEditorBL.GetSheetDetails(ws.Name, true, true);
                    var useUserDefinedPrimLabel = true;
                    for (int layout_idx = 0; layout_idx < sheetDetails.Layouts.Count; layout_idx++)
                    {
                        // Only the first layout is ever processed: on reaching the second the
                        // loop ends, so the layout_idx != 0 block below never runs; the first
                        // layout's footnotes still go to the FootNotes table after the loop.
                        if (layout_idx == 1)
                        {
                            break;
                        }
                        LayoutDetails layout = sheetDetails.Layouts[layout_idx];

                        // Rows at this placeholder's StartRow are left out of the report; when the
                        // layout has none, the null result skips nothing.
                        Placeholder stdenddate_ph = ReturnPlaceHolderForType(layout, "#STDTENDTDATE#");

                        List<int> lstCols = new List<int>();
                        List<Placeholder> lstTopRows = new List<Placeholder>();
                        List<Placeholder> lstLeftCols = new List<Placeholder>();

                        lstCols = GetPrimaryCellListForHRO(layout, ws);

                        // A layout with no primary cells is passed over entirely, so no table for
                        // it is added to the DataSet.
                        if (lstCols.Count == 0)
                        {
                            continue;
                        }

                        lstCols = CheckFormulaChildren(layout, ws, ref lstCols);

                        var userDefPrimLabls = new UserLabels();
                        // Label pairs used below to swap a first-column value for its user label.
                        var userDefPrims = userDefPrimLabls.GetLytUserDefPrimLabel(sheet, layout);

                        // On the first layout the flag follows the #PRMUSRLBL# placeholder: if one
                        // exists the flag becomes false and the cell loop leaves out the column
                        // right after StartCol; if none exists that column is copied like the
                        // others.
                        if (layout_idx == 0)
                        {
                            Placeholder userlbl_ph = null;
                            foreach (var ph in layout.Placeholders)
                            {
                                if (ph.PlaceholderId == "#PRMUSRLBL#")
                                {
                                    userlbl_ph = ph;
                                    break;
                                }
                            }
                            if (userlbl_ph != null)
                            {
                                useUserDefinedPrimLabel = false;
                            }
                            else
                            {
                                useUserDefinedPrimLabel = true;
                            }
                        }

                        dt = new System.Data.DataTable();
                        int noteCntr = 1;
                        // The loop stops before EndCol, so EndCol gets no column; StartCol A and
                        // EndCol E give columns A, B, C and D.
                        for (int col = ExtensionMethods.Asc(layout.StartCol); col < ExtensionMethods.Asc(layout.EndCol); col++)
                        {
                            dt.Columns.Add(ExtensionMethods.Chr(col), typeof(string));   //- alpha equivalent of col number
                        }

                        row = dt.NewRow();
                        String sheetname = TableXml.GetSheeTitleFromExtLink(sheetDetails.ExtendedLink);
                        // Keeps the text after the first ']'; with no ']' IndexOf returns -1, the
                        // start becomes 0 and the whole title is kept.
                        sheetname = sheetname.Substring(sheetname.IndexOf("]") + 1);
                        row[0] = sheetname;
                        // The header row is added before its second cell is set below; the DataRow
                        // is the same object, so that later write still lands in the table.
                        dt.Rows.Add(row);

                        var topRows = new List<int>();
                        var leftCols = new List<string>();

                        lstTopRows = layout.TopPlaceholders();
                        foreach (Placeholder ph in lstTopRows)
                        {
                            for (int rid = ph.StartRow; rid <= ph.EndRow; rid++)
                            {
                                topRows.Add(rid);
                            }
                        }

                        lstLeftCols = layout.LeftPlaceholders();
                        foreach (Placeholder ph in lstLeftCols)
                        {
                            // Each left placeholder overwrites the header row's second cell, so
                            // only the last one's EndCol remains.
                            row[1] = ph.EndCol;
                        }

                        // Unlike the columns, rows run from StartRow through EndRow inclusive; a
                        // row counts as hidden when the whole row at column A is hidden.
                        for (int rid = layout.StartRow; rid <= layout.EndRow; rid++)
                        {
                            if (Convert.ToBoolean(ws.get_Range("A" + rid, System.Reflection.Missing.Value).EntireRow.Hidden) == true)
                            {
                                continue;
                            }
                            if (stdenddate_ph != null)
                            {
                                if (rid == stdenddate_ph.StartRow)
                                {
                                    // condensed FS - skip current period
                                    continue;
                                }
                            }
                            row = dt.NewRow();

                            Range rng = null;
                            var tbl_ph = layout.TablePlaceholder;
                            object WorksheetCellValue = null;

                            has_hidden_column = false;
                            // From the table placeholder's first row on, a row survives only if
                            // some table cell, StartCol to EndCol inclusive, holds a value that
                            // isn't a formula evaluating to the number 0; a row of blanks and
                            // formulas showing 0 is dropped, one holding a typed 0 or any text
                            // stays. Rows above the table skip this test.
                            if (rid >= tbl_ph.StartRow)
                            {
                                has_hidden_column = false;
                                for (var cid = ExtensionMethods.Asc(tbl_ph.StartCol); cid <= ExtensionMethods.Asc(tbl_ph.EndCol); cid++)
                                {

                                    rng = ws.get_Range(ExtensionMethods.Chr(cid) + rid, System.Reflection.Missing.Value);
                                    WorksheetCellValue = rng.Value2;
                                    if (WorksheetCellValue != null)
                                    {
                                        if ((Convert.ToBoolean(rng.HasFormula) == true && WorksheetCellValue is double && Convert.ToDouble(WorksheetCellValue) == 0) != true)
                                        {
                                            has_hidden_column = true;
                                            break;
                                        }
                                    }
                                }

                                if (has_hidden_column == false)
                                {
                                    continue;
                                }
                            }

                            var firstRowToAdd = dt.NewRow();



                            for (var cid = ExtensionMethods.Asc(layout.StartCol); cid < ExtensionMethods.Asc(layout.EndCol); cid++)
                            {
                                try
                                {
                                    // With the flag false, the column one past StartCol is never
                                    // copied into the row.
                                    if ((!useUserDefinedPrimLabel && cid == ExtensionMethods.Asc(layout.StartCol) + 1))
                                    {
                                        continue;   //skip userlabels field for now;
                                    }

                                    // The first column is the row's label: it is skipped when its
                                    // column is hidden or empty, and otherwise replaced by the
                                    // UserLabel of the first userDefPrims entry whose LabelValue
                                    // equals the cell's text.
                                    if (cid == ExtensionMethods.Asc(layout.StartCol))
                                    {
                                        if (Convert.ToBoolean(ws.get_Range(ExtensionMethods.Chr(cid) + rid, System.Reflection.Missing.Value).EntireColumn.Hidden) == true)
                                        {
                                            continue;
                                        }

                                        WorksheetCellValue = ws.get_Range(ExtensionMethods.Chr(cid) + rid, System.Reflection.Missing.Value).Value2;
                                        if (WorksheetCellValue == null)
                                        {
                                            continue;
                                        }

                                        foreach (var tmpLabel in userDefPrims)
                                        {
                                            if (tmpLabel.LabelValue == Convert.ToString(WorksheetCellValue))
                                            {
                                                WorksheetCellValue = tmpLabel.UserLabel;
                                                break;
                                            }
                                        }

                                    }
                                    else
                                    {
                                        if (Convert.ToBoolean(ws.get_Range(ExtensionMethods.Chr(cid) + rid, System.Reflection.Missing.Value).EntireColumn.Hidden) == true)
                                        {
                                            continue;
                                        }

                                        // Value2 returns dates as plain numbers rather than
                                        // DateTime, so date cells reach the table as numbers.
                                        WorksheetCellValue = ws.get_Range(ExtensionMethods.Chr(cid) + rid, System.Reflection.Missing.Value).Value2;

                                        if (WorksheetCellValue == null || Convert.ToString(WorksheetCellValue) == "Company Label")
                                        {
                                            //  skip this value, it will already have a value in the rows header column entry
                                            continue;
                                        }
                                    }

                                    // Text-block cells are never copied into the row; their HTML
                                    // goes to textblockDict only when non-empty and the table
                                    // placeholder is vertical, keyed with cntr, which this method
                                    // doesn't advance.
                                    if (WorksheetCellValue.ToString() == "[Text block added]")
                                    {
                                        footNotesBL = new FootNotesBL(false);
                                        footNote = footNotesBL.GetFootNote(rid, ExtensionMethods.Chr(cid), ref sheet);

                                        if (footNote != null && footNote.HtmlText != string.Empty && (object)footNote.HtmlText != null)
                                        {
                                            if (layout.IsPlaceholderVertical(tbl_ph) == true)
                                            {
                                                firstRowToAdd.RowError = "TEXTBLOCK";
                                                textblockDict.Add("MYTEXTBLOCKNUMBER" + cntr.ToString(), footNote.HtmlText);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Stored under the cell's column letter, which exists
                                        // because this loop covers the same range the table's
                                        // columns were built from.
                                        row[ExtensionMethods.Chr(cid)] = WorksheetCellValue;
                                    }
                                    Microsoft.Office.Interop.Excel.Range rngComment = ws.get_Range(ExtensionMethods.Chr(cid) + rid, System.Reflection.Missing.Value);

                                    // Every cell that reaches this point is checked for a footnote
                                    // comment, text-block cells included.
                                    var comment = iFileCore.Classes.CommentData.GetCommentObject(ref rngComment);
                                    if (comment.IsFootnote == true)
                                    {
                                        footNotesBL = new FootNotesBL(true);
                                        footNote = footNotesBL.GetFootNote(rid, ExtensionMethods.Chr(cid), ref sheet);
                                        if ((footNote != null) && (footNote.HtmlText != string.Empty) && ((object)footNote.HtmlText != null))
                                        {
                                            // The row is flagged FOOTNOTE, and the note number is
                                            // read from the row's third column at this moment; a
                                            // footnote on a column before that one finds it still
                                            // unset and gets an empty number.
                                            row.RowError = "FOOTNOTE";
                                            NoteTextBlock nt = new NoteTextBlock();
                                            nt.noteNum = Convert.ToString(row[2]);   //column "C"
                                            nt.textBlock = footNote.HtmlText;
                                            notesWithNums.Add(nt);
                                            noteCntr++;
                                        }
                                    }
                                }
                                catch (Exception) { }
                            }

                            // Added even when every cell was skipped, so a visible row with no
                            // copied values still appears as a blank row, keeping any FOOTNOTE
                            // flag.
                            dt.Rows.Add(row);

                        }

                        if (layout_idx != 0)
                        {
                            dt.Rows.RemoveAt(0);
                            dt.Rows.RemoveAt(0);
                            dt = FilterDataTable(dt);
                            foreach (DataRow r in dt.Rows)
                            {
                                foreach (NoteTextBlock nt in notesWithNoNums)
                                {
                                    if (nt.noteNum != string.Empty)
                                    {
                                        if (Convert.ToString(r[2]) == nt.noteNum)
                                        {
                                            textblockDict.Add("MYTEXTBLOCKNUMBER" + cntr.ToString(), nt.textBlock);
                                            notesTextblockDict.Add("MYTEXTBLOCKNUMBER" + cntr.ToString(), nt.textBlock);
                                            cntr++;
                                        }
                                    }
                                }
                            }

                            //  Catch all for anything not getting added during initial creation
                            foreach (NoteTextBlock nt in notesWithNoNums)
                            {
                                if (nt.noteNum == string.Empty)
                                {
                                    textblockDict.Add("MYTEXTBLOCKNUMBER" + cntr.ToString(), nt.textBlock);
                                    notesTextblockDict.Add("MYTEXTBLOCKNUMBER" + cntr.ToString(), nt.textBlock);
                                    cntr++;
                                }
                            }

                            var row2 = dt.NewRow();
                            row2[0] = " Note - Index of notes to financial statements";
                            dt.Rows.InsertAt(row2, 0);
                        }

                        // The table has no TableName, so the DataSet gives it a default name when
                        // it is added.
                        ds.Tables.Add(dt);
                    }

                    // The FootNotes table is added only when at least one footnote was found, so
                    // readers of the DataSet must allow for it to be absent.
                    if (notesWithNums.Count > 0)
                    {
                        // Ordered by SortNoteTextBlock before writing, so FootNotes rows follow
                        // that order, not the order the cells were read.
                        notesWithNums = NoteTextBlock.SortNoteTextBlock(notesWithNums);

                        foreach (NoteTextBlock nt in notesWithNums)
                        {
                            rowFootNote = dtFootNotes.NewRow();
                            rowFootNote[0] = nt.noteNum;
                            rowFootNote[1] = nt.textBlock;
                            dtFootNotes.Rows.Add(rowFootNote);
                        }
                        ds.Tables.Add(dtFootNotes);
                    }

                    if (dtNotes.Rows.Count > 0)
                    {
                        ds.Tables.Add(dtNotes);
                    }
                }
                catch
                {
                    // Rethrowing with a bare throw keeps the original stack trace; errors outside
                    // the per-cell handler, such as from the hidden-row check, reach the caller.
                    throw;
                }
            }

            // For sheets other than FullSetOfFinancialStatements this is the empty DataSet created
            // at the start.
            return ds;
        }
    }


}
