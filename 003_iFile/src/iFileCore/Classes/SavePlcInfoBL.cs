/*
 * Keeps user-typed labels and serial entries of a layout's table in a saved area of MAINSHEET,
 * keyed by header tag, so they can be written back later. Label pairs sit in columns D/E between a
 * #LBLSTART# row, the layout ID row and #LBLEND#, with #LEND# below the last block. Serial pairs
 * use F/G with #SERSTART#, #SEREND# and #SEND#. SaveLayoutPlcInfo drops an earlier block for the
 * layout and appends a fresh one where the end marker stood; RestoreLayoutPlcInfo reads a block
 * back into the placeholder cells and then deletes it; RemoveExtraPlcInfo prunes saved label rows
 * whose tags are gone from the layout. Each method unlocks MAINSHEET before writing to it and
 * locks it again afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Interop.Excel;
using Excel = Microsoft.Office.Interop.Excel;
using System.Windows.Forms;

namespace iFile.iFileCore.Classes
{
    /// <summary>
    /// Holds no state; every call fetches MAINSHEET from CommonData._WORKBOOK again.
    /// </summary>
    class SavePlcInfoBL
    {
        /// <summary>
        /// Saves the layout's current user labels (for either label id) or serial entries into
        /// MAINSHEET. Both label ids take the same path, since primary and dimension labels share
        /// one block per layout; any other id only unlocks and relocks the sheet.
        /// </summary>
        public void SaveLayoutPlcInfo(ref Excel.Worksheet ws, ref LayoutDetails lytDet, string plcId)
        {
            int i = 0;
            Startup.UnlockAllSheets("MAINSHEET");
            Excel.Worksheet mws = CommonData._WORKBOOK.Sheets["MAINSHEET"] as Worksheet;
            if (plcId == "#DIMUSRLBL#" ||
                    plcId == "#PRMUSRLBL#")
            {
                // Either placeholder may be missing from the left side; a null one just leaves its
                // label unread on every row.
                Placeholder prmplc = lytDet.LeftPlaceholders().Find(p => p.PlaceholderId == "#PRMUSRLBL#");
                Placeholder dimplc = lytDet.LeftPlaceholders().Find(p => p.PlaceholderId == "#DIMUSRLBL#");
                i = 1;
                // Searching by columns from the cell after D1 reaches column D before E and F, so
                // an existing label block for this layout is found first; a hit in another column
                // means there is none.
                Excel.Range firstCell = (Microsoft.Office.Interop.Excel.Range)mws.Cells.Find(lytDet.LayoutID, mws.Cells[1, 4],
                                                                    Excel.XlFindLookIn.xlValues,
                                                                    Excel.XlLookAt.xlWhole,
                                                                    Excel.XlSearchOrder.xlByColumns,
                                                                    Excel.XlSearchDirection.xlNext,
                                                                    true);

                if (firstCell != null && firstCell.Column == 4)
                {
                    int r = firstCell.Row;
                    i = r;
                    // Stops only on an #LBLEND# cell in column D below the layout ID.
                    while (true)
                    {
                        if (Convert.ToString(mws["D" + i].Value2) == "#LBLEND#")
                        {
                            // Deletes from the layout ID row through the #LBLEND# row and shifts
                            // the cells below up; with the ID in D10 and #LBLEND# in D14, D10:E14
                            // goes. The #LBLSTART# row above the ID is outside this range.
                            mws["D" + r + ":E" + i].Delete(Excel.XlDeleteShiftDirection.xlShiftUp);
                            break;
                        }

                        i++;
                    }
                }

                // Looked up only after the old block is deleted, because the delete moves the end
                // marker up and a row taken earlier would point below it.
                firstCell = (Microsoft.Office.Interop.Excel.Range)mws.Cells.Find("#LEND#", mws.Cells[1, 4],
                                                                    Excel.XlFindLookIn.xlValues,
                                                                    Excel.XlLookAt.xlWhole,
                                                                    Excel.XlSearchOrder.xlByColumns,
                                                                    Excel.XlSearchDirection.xlNext,
                                                                    true);
                // The new block starts on the end marker's own row and overwrites it; a fresh
                // #LEND# is written after the block.
                i = firstCell.Row;
                mws["D" + i].Value2 = "#LBLSTART#";
                i++;
                mws["D" + i].Value2 = lytDet.LayoutID;
                i++;

                string prmUsrInfo, dimUsrInfo;

                // One saved row is written per primary or dimension label, so a table row with
                // both gets two. Column D holds the row's tag and column E the typed label.
                for (int row = lytDet.TablePlaceholder.StartRow; row <= lytDet.TablePlaceholder.EndRow; row++)
                {
                    // Reset on every row so a label from the previous row is never written for
                    // this one.
                    prmUsrInfo = null;
                    dimUsrInfo = null;
                    if (prmplc != null)
                        prmUsrInfo = Convert.ToString(ws[prmplc.StartCol + row].Value2);

                    if (dimplc != null)
                        dimUsrInfo = Convert.ToString(ws[dimplc.StartCol + row].Value2);

                    if (!string.IsNullOrEmpty(prmUsrInfo) || !string.IsNullOrEmpty(dimUsrInfo))
                    {
                        if (!string.IsNullOrEmpty(prmUsrInfo))
                        {
                            // The tag kept in D is the left primary column's value on the same
                            // row; RestoreLayoutPlcInfo matches it to find where the label goes
                            // back.
                            mws["D" + i].Value2 = ws[lytDet.GetLeftPrimaryCol() + row].Value2;
                            mws["E" + i].Value2 = prmUsrInfo;
                        }

                        // When a row has both labels, the dimension pair goes to the next D/E row,
                        // so both pairs are kept.
                        if (!string.IsNullOrEmpty(dimUsrInfo))
                        {
                            if (!string.IsNullOrEmpty(prmUsrInfo))
                                i++;
                            mws["D" + i].Value2 = ws[lytDet.GetLeftDomainCol() + row].Value2;
                            mws["E" + i].Value2 = dimUsrInfo;
                        }
                        // Advances once per row written. Example: table rows 5 to 7 with a primary
                        // label on 5, both labels on 6 and none on 7 write three D/E rows and move
                        // i from n to n+3.
                        i++;
                    }
                }

                // Top placeholders run across the table; each label cell sits in the placeholder's
                // start row and the column being scanned.
                Placeholder prmphl = lytDet.TopPlaceholders().Find(p => p.PlaceholderId == "#PRMUSRLBL#");
                Placeholder dimphl = lytDet.TopPlaceholders().Find(p => p.PlaceholderId == "#DIMUSRLBL#");

                // The table columns are stepped as the integers Asc returns for StartCol and
                // EndCol; Chr(col) joined with a row number is then used as the cell address.
                for (int col = ExtensionMethods.Asc(lytDet.TablePlaceholder.StartCol); col <= ExtensionMethods.Asc(lytDet.TablePlaceholder.EndCol); col++)
                {
                    prmUsrInfo = null;
                    dimUsrInfo = null;
                    if (prmphl != null)
                        prmUsrInfo = Convert.ToString(ws[ExtensionMethods.Chr(col) + prmphl.StartRow].Value2);

                    if (dimphl != null)
                        dimUsrInfo = Convert.ToString(ws[ExtensionMethods.Chr(col) + dimphl.StartRow].Value2);

                    if (!string.IsNullOrEmpty(prmUsrInfo) || !string.IsNullOrEmpty(dimUsrInfo))
                    {
                        // This tests whether the placeholder exists, not whether its label is
                        // filled, so when both top placeholders exist a column with only one label
                        // still writes two pairs, the other with an empty label.
                        if (prmphl != null)
                        {
                            mws["D" + i].Value2 = ws[ExtensionMethods.Chr(col) + lytDet.GetTopPrimaryRow()].Value2;
                            mws["E" + i].Value2 = prmUsrInfo;

                        }

                        if (dimphl != null)
                        {
                            if (prmphl != null)
                                i++;
                            mws["D" + i].Value2 = ws[ExtensionMethods.Chr(col) + lytDet.GetTopDomainRow()].Value2;
                            mws["E" + i].Value2 = dimUsrInfo;
                        }
                        i++;
                    }
                }

                // Closes the block and puts the end marker on the next row, which the next save
                // overwrites with its own #LBLSTART#.
                mws["D" + i].Value2 = "#LBLEND#";
                i++;
                mws["D" + i].Value2 = "#LEND#";
            }
            else if (plcId == "#SERIAL#")
            {
                i = 1;
                // Starting after F1 and checking Column == 6 makes an existing serial block in F
                // win over the same layout ID in the label area in D.
                Excel.Range firstCell = (Microsoft.Office.Interop.Excel.Range)mws.Cells.Find(lytDet.LayoutID, mws.Cells[1, 6],
                                                                    Excel.XlFindLookIn.xlValues,
                                                                    Excel.XlLookAt.xlWhole,
                                                                    Excel.XlSearchOrder.xlByColumns,
                                                                    Excel.XlSearchDirection.xlNext,
                                                                    true);

                if (firstCell != null && firstCell.Column == 6)
                {
                    int r = firstCell.Row;
                    i = r;
                    while (true)
                    {
                        if (Convert.ToString(mws["F" + i].Value2) == "#SEREND#")
                        {
                            // Removes F:G from the layout ID row through #SEREND#; as in the label
                            // branch, the #SERSTART# row above is not included.
                            mws["F" + r + ":G" + i].Delete(Excel.XlDeleteShiftDirection.xlShiftUp);
                            break;
                        }

                        i++;
                    }
                }

                // Found after the delete, for the same reason as #LEND# above.
                firstCell = (Microsoft.Office.Interop.Excel.Range)mws.Cells.Find("#SEND#", mws.Cells[1, 6],
                                                                    Excel.XlFindLookIn.xlValues,
                                                                    Excel.XlLookAt.xlWhole,
                                                                    Excel.XlSearchOrder.xlByColumns,
                                                                    Excel.XlSearchDirection.xlNext,
                                                                    true);
                i = firstCell.Row;
                mws["F" + i].Value2 = "#SERSTART#";
                i++;
                mws["F" + i].Value2 = lytDet.LayoutID;
                i++;

                // Left serial entries are keyed by the left primary column, like primary labels.
                Placeholder srlplc = lytDet.LeftPlaceholders().Find(p => p.PlaceholderId == "#SERIAL#");
                string srlInfo;
                for (int row = lytDet.TablePlaceholder.StartRow; row <= lytDet.TablePlaceholder.EndRow; row++)
                {
                    srlInfo = null;

                    if (srlplc != null)
                        srlInfo = Convert.ToString(ws[srlplc.StartCol + row].Value2);

                    if (!string.IsNullOrEmpty(srlInfo))
                    {
                        if (srlplc != null)
                        {
                            mws["F" + i].Value2 = ws[lytDet.GetLeftPrimaryCol() + row].Value2;
                            mws["G" + i].Value2 = srlInfo;
                        }

                        // Only rows with a serial entry take a line, so i grows by the number of
                        // filled cells.
                        i++;
                    }
                }

                // Top serial entries are keyed by the top primary row.
                Placeholder srlphl = lytDet.TopPlaceholders().Find(p => p.PlaceholderId == "#SERIAL#");
                for (int col = ExtensionMethods.Asc(lytDet.TablePlaceholder.StartCol); col <= ExtensionMethods.Asc(lytDet.TablePlaceholder.EndCol); col++)
                {
                    srlInfo = null;

                    if (srlphl != null)
                        srlInfo = Convert.ToString(ws[ExtensionMethods.Chr(col) + srlphl.StartRow].Value2);

                    if (!string.IsNullOrEmpty(srlInfo))
                    {
                        if (srlphl != null)
                        {
                            mws["F" + i].Value2 = ws[ExtensionMethods.Chr(col) + lytDet.GetTopPrimaryRow()].Value2;
                            mws["G" + i].Value2 = srlInfo;

                        }

                        i++;
                    }
                }

                mws["F" + i].Value2 = "#SEREND#";
                // #SEND# is written one row below without advancing i, since nothing more is
                // written in this call.
                mws["F" + (i + 1)].Value2 = "#SEND#";
            }

            // Reached for every plcId, including ids that neither branch handles.
            Startup.LockAllSheets("MAINSHEET");
        }

        /// <summary>
        /// Prunes saved label rows of a layout whose tags no longer appear in its table headers; a
        /// null layout or empty id does nothing. Only #DIMUSRLBL# triggers the pruning, while other
        /// ids still gather tags and unlock and relock MAINSHEET.
        /// </summary>
        public void RemoveExtraPlcInfo(Excel.Worksheet ws, LayoutDetails lytDet, string plcId)
        {
            try
            {
                // Every non-empty tag from the top primary and domain rows and the left primary
                // and domain columns; duplicates do no harm, since the list is only tested with
                // Contains.
                List<string> tagList = new List<string>();
                if (lytDet != null && !string.IsNullOrEmpty(plcId))
                {
                    string tagValForLblPrmUsr;
                    // Top header rows are read across the table's full column range, then the left
                    // header columns down its full row range.
                    int c = ExtensionMethods.Asc(lytDet.TablePlaceholder.StartCol);
                    while (c <= ExtensionMethods.Asc(lytDet.TablePlaceholder.EndCol))
                    {
                        tagValForLblPrmUsr = Convert.ToString(ws[ExtensionMethods.Chr(c) + lytDet.GetTopPrimaryRow()].Value2);
                        if (!string.IsNullOrEmpty(tagValForLblPrmUsr))
                        {
                            tagList.Add(tagValForLblPrmUsr);
                        }

                        tagValForLblPrmUsr = Convert.ToString(ws[ExtensionMethods.Chr(c) + lytDet.GetTopDomainRow()].Value2);
                        if (!string.IsNullOrEmpty(tagValForLblPrmUsr))
                        {
                            tagList.Add(tagValForLblPrmUsr);
                        }

                        c++;
                    }

                    int r = lytDet.TablePlaceholder.StartRow;
                    while (r <= lytDet.TablePlaceholder.EndRow)
                    {
                        tagValForLblPrmUsr = Convert.ToString(ws[lytDet.GetLeftPrimaryCol() + r].Value2);
                        if (!string.IsNullOrEmpty(tagValForLblPrmUsr))
                            tagList.Add(tagValForLblPrmUsr);

                        tagValForLblPrmUsr = Convert.ToString(ws[lytDet.GetLeftDomainCol() + r].Value2);
                        if (!string.IsNullOrEmpty(tagValForLblPrmUsr))
                            tagList.Add(tagValForLblPrmUsr);

                        r++;
                    }

                    Excel.Worksheet mws = CommonData._WORKBOOK.Sheets["MAINSHEET"] as Worksheet;
                    Startup.UnlockAllSheets(mws.Name);

                    if (plcId == "#DIMUSRLBL#")
                    {
                        Excel.Range lytStart = (Microsoft.Office.Interop.Excel.Range)mws.Cells.Find(lytDet.LayoutID, mws.Cells[1, 4],
                                                                        Excel.XlFindLookIn.xlValues,
                                                                        Excel.XlLookAt.xlWhole,
                                                                        Excel.XlSearchOrder.xlByColumns,
                                                                        Excel.XlSearchDirection.xlNext,
                                                                        true);
                        // The same column D check as the save uses, so a layout ID found only in
                        // the serial area is ignored.
                        if (lytStart != null && lytStart.Column == 4)
                        {
                            // Starts below the layout ID row, so the ID itself is never tested
                            // against the tag list.
                            int i = lytStart.Row + 1;
                            //Remove each saved value whose tag is no longer in the layout, up to the end marker
                            while (true)
                            {
                                tagValForLblPrmUsr = Convert.ToString(mws[ExtensionMethods.Chr(4) + i].Value2);
                                if (tagValForLblPrmUsr == "#LBLEND#")
                                    break;

                                // Blank tag cells are kept; only non-empty tags missing from the
                                // layout are removed.
                                if (!string.IsNullOrEmpty(tagValForLblPrmUsr) && !tagList.Contains(tagValForLblPrmUsr))
                                {
                                    mws[ExtensionMethods.Chr(4) + i + ":" + ExtensionMethods.Chr(5) + i].Delete(Excel.XlDeleteShiftDirection.xlShiftUp);
                                    // The delete shifts the next row up into row i, so i steps
                                    // back to cancel the increment below and test that row next;
                                    // deleting row 12 leaves i at 12 for what was row 13.
                                    i--;
                                }

                                i++;
                            }
                        }
                    }

                    Startup.LockAllSheets(mws.Name);
                }

            }
            catch
            {
                // Any failure inside reaches the caller only as this message; the caught exception
                // is not passed on.
                throw new Exception("Remove extra information of layout");
            }
        }

        /// <summary>
        /// Writes saved labels or serial entries back into the layout's placeholder cells by
        /// matching each header tag against the saved block, then removes that block from
        /// MAINSHEET. Both label ids restore all four label placeholders at once; any other id is
        /// handled as serial.
        /// </summary>
        public void RestoreLayoutPlcInfo(ref Excel.Worksheet ws, ref LayoutDetails lytDet, string plcId)
        {
            Excel.Worksheet mws = CommonData._WORKBOOK.Sheets["MAINSHEET"] as Worksheet;
            Startup.UnlockAllSheets(mws.Name);
            if (plcId == "#PRMUSRLBL#" ||
                    plcId == "#DIMUSRLBL#")
            {
                // Saved tag/value pairs in sheet order; blank rows inside the block are gathered
                // too, with an empty tag and value.
                List<PlcData> usrPlcs = new List<PlcData>();
                Excel.Range lytStart = (Microsoft.Office.Interop.Excel.Range)mws.Cells.Find(lytDet.LayoutID, mws.Cells[1, 4],
                                                                Excel.XlFindLookIn.xlValues,
                                                                Excel.XlLookAt.xlWhole,
                                                                Excel.XlSearchOrder.xlByColumns,
                                                                Excel.XlSearchDirection.xlNext,
                                                                true);
                if (lytStart != null && lytStart.Column == 4)
                {
                    int i = lytStart.Row + 1;
                    //Collect each placeholder value from start of layout to end marker
                    while (true)
                    {
                        string v = Convert.ToString(mws[ExtensionMethods.Chr(4) + i].Value2);
                        if (v != "#LBLEND#")
                        {
                            PlcData plcData = new PlcData();
                            plcData.tag = v;
                            plcData.value = Convert.ToString(mws[ExtensionMethods.Chr(5) + i].Value2);
                            usrPlcs.Add(plcData);
                        }
                        else
                            break;

                        i++;
                    }

                    // Deletes from the row above the layout ID, where the save wrote #LBLSTART#,
                    // through the #LBLEND# row at i, so after a restore the labels stay in
                    // MAINSHEET only if they are saved again.
                    mws[ExtensionMethods.Chr(4) + (lytStart.Row - 1) + ":" + ExtensionMethods.Chr(5) + i].Delete(Excel.XlDeleteShiftDirection.xlShiftUp);

                    var rangeToCheck = lytDet.LeftPlaceholders().Find(p => p.PlaceholderId == "#PRMUSRLBL#");

                    if (rangeToCheck != null)
                    {
                        // Left placeholders are scanned over their own StartRow to EndRow, not the
                        // table's, and each row's tag comes from the left primary column.
                        for (int r = rangeToCheck.StartRow; r <= rangeToCheck.EndRow; r++)
                        {
                            PlcData plcData = new PlcData();
                            plcData.tag = Convert.ToString(ws[lytDet.GetLeftPrimaryCol() + r].Value2);
                            // PlcData is a struct, so a tag with no saved pair makes Find return
                            // the default value with null tag and value, which the check below
                            // skips; with duplicate tags the first saved pair wins.
                            plcData = usrPlcs.Find(p => p.tag == plcData.tag);
                            if (plcData.tag != null && plcData.value != null)
                            {
                                ws[rangeToCheck.StartCol + r].Value2 = plcData.value;
                            }
                        }
                    }

                    rangeToCheck = lytDet.LeftPlaceholders().Find(p => p.PlaceholderId == "#DIMUSRLBL#");

                    if (rangeToCheck != null)
                    {
                        for (int r = rangeToCheck.StartRow; r <= rangeToCheck.EndRow; r++)
                        {
                            PlcData plcData = new PlcData();
                            // Dimension labels are keyed by the left domain column instead of the
                            // primary one.
                            plcData.tag = Convert.ToString(ws[lytDet.GetLeftDomainCol() + r].Value2);
                            plcData = usrPlcs.Find(p => p.tag == plcData.tag);
                            if (plcData.tag != null && plcData.value != null)
                            {
                                ws[rangeToCheck.StartCol + r].Value2 = plcData.value;
                            }
                        }
                    }

                    rangeToCheck = lytDet.TopPlaceholders().Find(p => p.PlaceholderId == "#PRMUSRLBL#");

                    if (rangeToCheck != null)
                    {
                        // Top placeholders are walked over their own columns; the value goes into
                        // the placeholder's start row in each column.
                        for (int col = ExtensionMethods.Asc(rangeToCheck.StartCol); col <= ExtensionMethods.Asc(rangeToCheck.EndCol); col++)
                        {
                            PlcData plcData = new PlcData();
                            plcData.tag = Convert.ToString(ws[ExtensionMethods.Chr(col) + lytDet.GetTopPrimaryRow()].Value2);
                            plcData = usrPlcs.Find(p => p.tag == plcData.tag);
                            if (plcData.tag != null && plcData.value != null)
                            {
                                ws[ExtensionMethods.Chr(col) + rangeToCheck.StartRow].Value2 = plcData.value;
                            }
                        }
                    }


                    rangeToCheck = lytDet.TopPlaceholders().Find(p => p.PlaceholderId == "#DIMUSRLBL#");

                    if (rangeToCheck != null)
                    {
                        for (int col = ExtensionMethods.Asc(rangeToCheck.StartCol); col <= ExtensionMethods.Asc(rangeToCheck.EndCol); col++)
                        {
                            PlcData plcData = new PlcData();
                            // Keyed by the top domain row, matching how the save stored top
                            // dimension labels.
                            plcData.tag = Convert.ToString(ws[ExtensionMethods.Chr(col) + lytDet.GetTopDomainRow()].Value2);
                            plcData = usrPlcs.Find(p => p.tag == plcData.tag);
                            if (plcData.tag != null && plcData.value != null)
                            {
                                ws[ExtensionMethods.Chr(col) + rangeToCheck.StartRow].Value2 = plcData.value;
                            }
                        }
                    }
                }
            }
            else
            {
                // Any id other than the two label ids lands here and is read from the F/G serial
                // area up to #SEREND#.
                List<PlcData> usrPlcs = new List<PlcData>();
                Excel.Range lytStart = (Microsoft.Office.Interop.Excel.Range)mws.Cells.Find(lytDet.LayoutID, mws.Cells[1, 6],
                                                                Excel.XlFindLookIn.xlValues,
                                                                Excel.XlLookAt.xlWhole,
                                                                Excel.XlSearchOrder.xlByColumns,
                                                                Excel.XlSearchDirection.xlNext,
                                                                true);
                if (lytStart != null && lytStart.Column == 6)
                {
                    int i = lytStart.Row + 1;
                    //Collect each placeholder value from start of layout to end marker
                    while (true)
                    {
                        string v = Convert.ToString(mws[ExtensionMethods.Chr(6) + i].Value2);
                        if (v != "#SEREND#")
                        {
                            PlcData plcData = new PlcData();
                            plcData.tag = v;
                            plcData.value = Convert.ToString(mws[ExtensionMethods.Chr(7) + i].Value2);
                            usrPlcs.Add(plcData);
                        }
                        else
                            break;

                        i++;
                    }

                    // Removes from the #SERSTART# row above the ID through #SEREND#, shifting
                    // later serial blocks up.
                    mws[ExtensionMethods.Chr(6) + (lytStart.Row - 1) + ":" + ExtensionMethods.Chr(7) + i].Delete(Excel.XlDeleteShiftDirection.xlShiftUp);

                    var rangeToCheck = lytDet.LeftPlaceholders().Find(p => p.PlaceholderId == "#SERIAL#");

                    if (rangeToCheck != null)
                    {
                        for (int r = rangeToCheck.StartRow; r <= rangeToCheck.EndRow; r++)
                        {
                            PlcData plcData = new PlcData();
                            plcData.tag = Convert.ToString(ws[lytDet.GetLeftPrimaryCol() + r].Value2);
                            // The same default-struct rule as for labels applies when no saved
                            // pair has this tag.
                            plcData = usrPlcs.Find(p => p.tag == plcData.tag);
                            if (plcData.tag != null && plcData.value != null)
                            {
                                ws[rangeToCheck.StartCol + r].Value2 = plcData.value;
                            }
                        }
                    }

                    rangeToCheck = lytDet.TopPlaceholders().Find(p => p.PlaceholderId == "#SERIAL#");

                    if (rangeToCheck != null)
                    {
                        for (int col = ExtensionMethods.Asc(rangeToCheck.StartCol); col <= ExtensionMethods.Asc(rangeToCheck.EndCol); col++)
                        {
                            PlcData plcData = new PlcData();
                            plcData.tag = Convert.ToString(ws[ExtensionMethods.Chr(col) + lytDet.GetTopPrimaryRow()].Value2);
                            plcData = usrPlcs.Find(p => p.tag == plcData.tag);
                            if (plcData.tag != null && plcData.value != null)
                            {
                                ws[ExtensionMethods.Chr(col) + rangeToCheck.StartRow].Value2 = plcData.value;
                            }
                        }
                    }
                }
            }

            Startup.LockAllSheets(mws.Name);
        }

        /// <summary>
        /// One saved row: tag is the header value from column D or F, value is the user text from
        /// column E or G.
        /// </summary>
        public struct PlcData
        {
            public string tag;
            public string value;
        }
    }
}
