/*
 * Reads and stores serial notes for the primary elements of a worksheet's table layouts.
 * GetSerialToNotes walks each layout of a sheet and uses GetLytSerialToNotes to collect the
 * primary elements whose note is non-empty. A note comes from a #SERIAL# placeholder on the sheet
 * or, when the layout has none, from a hidden block on the MAINSHEET sheet that
 * GetHiddenSerialNotesInfo reads. SetSerialNoteInBackEnd writes that block: column F holds
 * #SERSTART#, the layout ID, one tag per row with its note in column G, then #SEREND#, and a
 * single #SEND# marks where the next block goes. Tags are the header texts in the top primary row
 * or left primary column, so reading and writing match notes by the same text.
 */
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;

namespace iFile.iFileCore.Classes
{
    class SerialNotes
    {
        /// <summary>
        /// Looks up the sheet's details by worksheet name and returns an empty list when there are
        /// none or no layouts; otherwise it returns each layout's notes joined in layout order.
        /// </summary>
        public List<PrimaryElement> GetSerialToNotes(Worksheet ws)
        {
            List<PrimaryElement> prmEles = new List<PrimaryElement>();
            SheetEditorBL sEditorBL = new SheetEditorBL();
            var shtDet = sEditorBL.GetSheetDetails(ws.Name, true, true);

            if (shtDet != null && shtDet.Layouts.Count > 0)
            {
                // find the serial notes placeholder for each layout
                foreach (LayoutDetails lytDet in shtDet.Layouts)
                {
                    List<PrimaryElement> lytPrimElems = GetLytSerialToNotes(ws, lytDet);
                    prmEles.AddRange(lytPrimElems);
                }
            }
            return prmEles;
        }
        /// <summary>
        /// Same as the name-based overload, but uses sheet details the caller has already loaded
        /// instead of asking SheetEditorBL again.
        /// </summary>
        public List<PrimaryElement> GetSerialToNotes(Worksheet ws, SheetDetails shtDet)
        {
            List<PrimaryElement> prmEles = new List<PrimaryElement>();
            if (shtDet != null && shtDet.Layouts.Count > 0)
            {
                // find the serial notes placeholder for each layout
                foreach (LayoutDetails lytDet in shtDet.Layouts)
                {
                    List<PrimaryElement> lytPrimElems = GetLytSerialToNotes(ws, lytDet);
                    prmEles.AddRange(lytPrimElems);
                }
            }
            return prmEles;
        }
        public List<PrimaryElement> GetLytSerialToNotes(Worksheet ws, LayoutDetails lyt)
        {
            List<PrimaryElement> prmEles = new List<PrimaryElement>();
            // Tuple and root layouts are skipped and give an empty list.
            if (!lyt.isTupleLayout() && !lyt.IsRoot)
            {
                // find the serial notes placeholder for each layout
                List<SavePlcInfoBL.PlcData> hidSerialNotes = null;
                Placeholder serPlc = lyt.Placeholders.Find(p => p.PlaceholderId == "#SERIAL#");
                Placeholder primPlc = lyt.Placeholders.Find(p => p.PlaceholderId == "#PRIM#");
                if (serPlc == null)
                {
                    // Hidden notes are loaded once per layout and only when there is no #SERIAL#
                    // placeholder; the else branches below are the only readers of this list.
                    hidSerialNotes = GetHiddenSerialNotesInfo(lyt);
                }

                if (lyt.IsPlaceholderHorizontal(primPlc))
                {
                    // Horizontal primaries run one per column, walked as the numeric codes from
                    // ExtensionMethods.Asc and turned back into column text with Chr.
                    for (int ch = ExtensionMethods.Asc(lyt.TablePlaceholder.StartCol); ch <= ExtensionMethods.Asc(lyt.TablePlaceholder.EndCol); ch++)
                    {
                        var prmEle = GetPlaceholderValue.GetPrimaryElementForCell(ExtensionMethods.Chr(ch), lyt.TablePlaceholder.StartRow, ref ws, ref lyt, primPlc, true);
                        if (prmEle != null)
                        {
                            if (serPlc != null)
                            {
                                // The note sits in the element's own column, on the #SERIAL#
                                // placeholder's start row.
                                string value = Convert.ToString(ws.Range[ExtensionMethods.Chr(ch) + serPlc.StartRow.ToString()].Value2);
                                prmEle.SerialNote = value;
                            }
                            else
                            {
                                // Without a #SERIAL# placeholder, the header text in the top
                                // primary row is the tag that SetSerialNoteInBackEnd stored beside
                                // the note.
                                string tag = Convert.ToString(ws.Range[ExtensionMethods.Chr(ch) + lyt.GetTopPrimaryRow()].Value2);
                                SavePlcInfoBL.PlcData hiddenData = hidSerialNotes.Find(p => p.tag == tag);
                                // A hit is used only when its tag is non-empty, so a blank header
                                // never picks up a note.
                                if (!string.IsNullOrEmpty(hiddenData.tag))
                                {
                                    prmEle.SerialNote = hiddenData.value;
                                }
                            }
                            // Elements without a note are dropped, so the result lists only
                            // primary elements that carry one; a layout that is neither horizontal
                            // nor vertical adds nothing.
                            if (!string.IsNullOrEmpty(prmEle.SerialNote))
                            {
                                prmEles.Add(prmEle);
                            }
                        }
                    }
                }
                else if (lyt.IsPlaceholderVertical(primPlc))
                {
                    // Vertical primaries run one per row and are read at the table's start column.
                    for (int row = lyt.TablePlaceholder.StartRow; row <= lyt.TablePlaceholder.EndRow; row++)
                    {
                        var prmEle = GetPlaceholderValue.GetPrimaryElementForCell(lyt.TablePlaceholder.StartCol, row, ref ws, ref lyt, primPlc, true);
                        if (prmEle != null)
                        {
                            if (serPlc != null)
                            {
                                // Here the note is in the #SERIAL# placeholder's start column, on
                                // the element's row.
                                string value = Convert.ToString(ws.Range[serPlc.StartCol + row.ToString()].Value2);
                                prmEle.SerialNote = value;
                            }
                            else
                            {
                                // The tag is the left primary column's text on the same row, which
                                // matches what SetSerialNoteInBackEnd wrote.
                                string tag = Convert.ToString(ws.Range[lyt.GetLeftPrimaryCol() + row.ToString()].Value2);
                                SavePlcInfoBL.PlcData hiddenData = hidSerialNotes.Find(p => p.tag == tag);
                                if (!string.IsNullOrEmpty(hiddenData.tag))
                                {
                                    prmEle.SerialNote = hiddenData.value;
                                }
                            }
                            if (!string.IsNullOrEmpty(prmEle.SerialNote))
                            {
                                prmEles.Add(prmEle);
                            }
                        }
                    }
                }
            }
            return prmEles;
        }
        /// <summary>
        /// Returns the tag and note pairs stored for one layout on MAINSHEET, or an empty list when
        /// the layout ID is not found in column 6.
        /// </summary>
        public List<SavePlcInfoBL.PlcData> GetHiddenSerialNotesInfo(LayoutDetails lytDet)
        {
            List<SavePlcInfoBL.PlcData> plcData = new List<SavePlcInfoBL.PlcData>();

            Worksheet ws = CommonData._WORKBOOK.Sheets["MAINSHEET"] as Microsoft.Office.Interop.Excel.Worksheet;

            Microsoft.Office.Interop.Excel.Range rngSerial;
            // The search starts after F1, goes down columns with a whole-cell, case-sensitive
            // match, and so checks column F before any other column.
            rngSerial = ws.Cells.Find(lytDet.LayoutID,
                                        ws.Cells[1, 6],
                                        Microsoft.Office.Interop.Excel.XlFindLookIn.xlValues,
                                        Microsoft.Office.Interop.Excel.XlLookAt.xlWhole,
                                        Microsoft.Office.Interop.Excel.XlSearchOrder.xlByColumns,
                                        Microsoft.Office.Interop.Excel.XlSearchDirection.xlNext, true);

            // A hit outside column 6 is not a block header, so it is treated as no stored notes.
            if (rngSerial != null && rngSerial.Column == 6)
            {
                // move to next row after the layout id
                int startRow = rngSerial.Row + 1;

                // read fields till the end flag is encountered in column 6
                for (int i = startRow; true; i++)
                {
                    string serEnd = Convert.ToString(ws.Range[ExtensionMethods.Chr(6) + i].Value2);
                    if (serEnd == "#SEREND#")
                    {
                        break;
                    }
                    // Each row between the layout ID and #SEREND# becomes one pair: the
                    // marker-column text is the tag and the next cell read is the note.
                    var plc = new SavePlcInfoBL.PlcData();
                    plc.tag = serEnd;
                    plc.value = Convert.ToString(ws.Range[ExtensionMethods.Chr(7) + i].Value2);
                    plcData.Add(plc);
                }
            }
            return plcData;
        }

        /// <summary>
        /// Stores the notes in prmEles for one layout in the hidden MAINSHEET block. If the layout
        /// already has a block, that block is moved to the end and its rows are rewritten;
        /// otherwise a new block is appended at #SEND#.
        /// </summary>
        public void SetSerialNoteInBackEnd(Worksheet ws, LayoutDetails lyt, List<PrimaryElement> prmEles)
        {
            Placeholder primPlc = null;
            foreach (Placeholder p in lyt.Placeholders)
            {
                if (p.PlaceholderId == "#PRIM#")
                {
                    primPlc = p;
                    break;
                }
            }
            // Without a #PRIM# placeholder or any notes nothing is written, and any existing block
            // is left as it is.
            if (primPlc == null || prmEles == null || prmEles.Count == 0)
            {
                return;
            }

            Microsoft.Office.Interop.Excel.Worksheet wsHidden = CommonData._WORKBOOK.Sheets["MAINSHEET"] as Microsoft.Office.Interop.Excel.Worksheet;

            int rw = 1;
            bool SerialHiddenReplaced = false;
            // The lookup for the layout ID uses the same column-F-first search as
            // GetHiddenSerialNotesInfo.
            Microsoft.Office.Interop.Excel.Range rngSerial;
            
            //check if old serial exists, replace the old serial
            rngSerial = wsHidden.Cells.Find(lyt.LayoutID,
                                         wsHidden.Cells[1, 6],
                                         Microsoft.Office.Interop.Excel.XlFindLookIn.xlValues,
                                         Microsoft.Office.Interop.Excel.XlLookAt.xlWhole,
                                         Microsoft.Office.Interop.Excel.XlSearchOrder.xlByColumns,
                                         Microsoft.Office.Interop.Excel.XlSearchDirection.xlNext, true);

            if (rngSerial != null && rngSerial.Column == 6)
            {
                // prevRow is the row of the existing block's layout ID.
                int prevRow = rngSerial.Row;

                rngSerial = wsHidden.Cells.Find("#SEND#",
                                             wsHidden.Cells[1, 6],
                                             Microsoft.Office.Interop.Excel.XlFindLookIn.xlValues,
                                             Microsoft.Office.Interop.Excel.XlLookAt.xlWhole,
                                             Microsoft.Office.Interop.Excel.XlSearchOrder.xlByColumns,
                                             Microsoft.Office.Interop.Excel.XlSearchDirection.xlNext, true);
                // endRow is the current #SEND# row, the end of all stored blocks.
                int endRow = rngSerial.Row;

                // read fields till the end flag is encountered in column 6
                for (int i = prevRow + 1; true; i++)
                {
                    // Scanning starts below the layout ID and stops at this block's own #SEREND#.
                    string serEnd = Convert.ToString(wsHidden.Range["F" + i].Value2);
                    if (serEnd == "#SEREND#")
                    {
                        wsHidden.Range["F" + i].Value2 = "#SEND#";
                        // This cuts the old block, from the layout-ID row down to the row that now
                        // says #SEND#, so that it starts one row above the current #SEND#. For
                        // example, if the layout ID is in row 10, its #SEREND# is in row 13 and
                        // #SEND# is in row 30, then F10:G13 moves to rows 29 to 32 and covers the
                        // old #SEND#. The old tag rows below the layout ID are then cleared and the
                        // only #SEND# left is placed in row 30, right after the layout ID.
                        wsHidden.Range["F" + prevRow + ":" + "G" + i].Cut(wsHidden.Range["F" + (endRow - 1)]);
                        // With the layout ID in row 10 and #SEREND# in row 13, i - prevRow is 3,
                        // so F30:G32 is cleared.
                        wsHidden.Range["F" + endRow + ":" + "G" + (endRow - 1 + i - prevRow)].ClearContents();
                        wsHidden.Range["F" + endRow].Value2 = "#SEND#";
                        SerialHiddenReplaced = true;
                        break;
                    }
                }
            }

            // The search runs again in both cases. For a replaced block it finds the #SEND# just
            // placed below the moved layout ID; for a new block it finds the end of all blocks.
            rngSerial = wsHidden.Cells.Find("#SEND#",
                                         wsHidden.Cells[1, 6],
                                         Microsoft.Office.Interop.Excel.XlFindLookIn.xlValues,
                                         Microsoft.Office.Interop.Excel.XlLookAt.xlWhole,
                                         Microsoft.Office.Interop.Excel.XlSearchOrder.xlByColumns,
                                         Microsoft.Office.Interop.Excel.XlSearchDirection.xlNext, true);
            // rw is where the tag rows start for a replaced block, or where the new block's header
            // starts.
            rw = rngSerial.Row;

            // Write the input related information
            if (!SerialHiddenReplaced)
            {
                // A new block starts on the old #SEND# row, which is overwritten here, and a fresh
                // #SEND# is written after the block.
                wsHidden.Range["F" + rw].Value2 = "#SERSTART#";
                rw++;
                wsHidden.Range["F" + rw].Value2 = lyt.LayoutID;
                rw++;
            }
            // Every layout that is not horizontal takes the row-wise branch below.
            if (lyt.IsPlaceholderHorizontal(primPlc))
            {
                for (int ch = ExtensionMethods.Asc(lyt.TablePlaceholder.StartCol); ch <= ExtensionMethods.Asc(lyt.TablePlaceholder.EndCol); ch++)
                {
                    // The tag written here is the header text that GetLytSerialToNotes later
                    // matches on, so both methods must read the same primary row or column.
                    string tag = Convert.ToString(ws.Range[ExtensionMethods.Chr(ch) + lyt.GetTopPrimaryRow()].Value2);
                    if (!string.IsNullOrEmpty(tag))
                    {
                        PrimaryElement existPrmEle = null;
                        // The element is read at the table's start row in this column, the same
                        // cell GetLytSerialToNotes uses, so the ElHref and LabelRole compared
                        // below line up.
                        var prmEle = GetPlaceholderValue.GetPrimaryElementForCell(ExtensionMethods.Chr(ch), lyt.TablePlaceholder.StartRow, ref ws, ref lyt, primPlc, true);
                        if (prmEle != null)
                        {
                            // Entries are matched by ElHref and LabelRole together, and only
                            // matched elements get a row. Elements missing from prmEles therefore
                            // lose their note in this block.
                            existPrmEle = prmEles.Find(p => (p.ElHref == prmEle.ElHref && p.LabelRole == prmEle.LabelRole));
                            if (existPrmEle != null)
                            {
                                wsHidden.Range["F" + rw].Value2 = tag;
                                wsHidden.Range["G" + rw].Value2 = existPrmEle.SerialNote;
                                rw++;
                            }
                        }
                    }
                }
            }
            else
            {
                // Row-wise layouts take the tag from the left primary column and the element from
                // the table's start column of each row.
                for (int row = lyt.TablePlaceholder.StartRow; row <= lyt.TablePlaceholder.EndRow; row++)
                {
                    string tag = Convert.ToString(ws.Range[lyt.GetLeftPrimaryCol() + row].Value2);
                    if (!string.IsNullOrEmpty(tag))
                    {
                        PrimaryElement existPrmEle = null;
                        var prmEle = GetPlaceholderValue.GetPrimaryElementForCell(lyt.TablePlaceholder.StartCol, row, ref ws, ref lyt, primPlc, true);
                        if (prmEle != null)
                        {
                            // The same ElHref and LabelRole match decides which rows are written.
                            existPrmEle = prmEles.Find(p => (p.ElHref == prmEle.ElHref && p.LabelRole == prmEle.LabelRole));
                            if (existPrmEle != null)
                            {
                                wsHidden.Range["F" + rw].Value2 = tag;
                                wsHidden.Range["G" + rw].Value2 = existPrmEle.SerialNote;
                                rw++;
                            }
                        }
                    }
                }
            }
            // The block is closed with #SEREND#, and a new #SEND# follows it as the end of the
            // stored blocks.
            wsHidden.Range["F" + rw].Value2 = "#SEREND#";
            rw++;
            // write the end flag
            wsHidden.Range["F" + rw].Value2 = "#SEND#";
        }
    }
}
