/*
 * Finds, reads and edits table layouts drawn on Excel worksheets through the Interop API.
 * FindItemsOnSheet_V2 locates each layout by marker strings in column C and on the layout's first
 * row, and SearchSheet trims that marker frame off. GetLayoutDetailsFromLayoutCordinates then
 * reads the reference row and reference column to find the table placeholder and build the
 * placeholder list. Editing methods insert or delete sheet cells, realign neighbouring layouts
 * through the recursive AfterLayoutColumnInsert, change the layout's bounds in memory and then
 * re-read the layout from the sheet. Sheets are mostly looked up through CommonData._WORKBOOK, and
 * the readers retry a failed read up to five times.
 */
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using iFile.iFileCustom.Utility;

namespace iFile.iFileCore.Classes
{
    /// <summary>
    /// Holds no fields, so every method works only on the worksheets and LayoutDetails passed in or
    /// reached through CommonData._WORKBOOK; the fresh instances that ReformatCell and other
    /// methods create behave the same as the calling one.
    /// </summary>
    class LayoutEditorBL
    {      
        /// <summary>
        /// Writes a new layout onto the named sheet after making room for it. Cells on the layout's
        /// first row are pushed right when a layout to the right is too close, and whole rows are
        /// inserted when a layout below is too close. It then writes the marker frame, placeholder
        /// ids and domain values. Any exception is caught and swallowed and false is returned; true
        /// means every step ran.
        /// </summary>
        public bool PrintLayoutToTheSheet(LayoutDetails lytDetails, string sheetName)
        {
            try
            {
                // Actual bounds as numbers, so D becomes 4; every collision test below compares
                // these against other layouts' actual bounds.
                int actStCol = lytDetails.GetActualStartCol().Asc();
                int actEndCol = lytDetails.GetActualEndCol().Asc();
                int actStRow = lytDetails.GetActualStartRow();
                int actEndRow = lytDetails.GetActualEndRow();

                // Placeholders are not read here, since the collision tests need only the bounds
                // of the existing layouts.
                List<LayoutDetails> layouts = GetLayoutDetailsFromSheet(sheetName, false);

                int rowsToInset = 0;
                int colsToInset = 0;
                // When no layout lies to the right, the helper returns the column it was given,
                // here actStCol, and the inner test below then inserts no columns.
                int toColumn = NearestColToRightForLayout(ref layouts, actStRow, actEndRow, actStCol);
                if (actEndCol >= (toColumn - 1))
                {
                    if (actStCol != toColumn)
                    {
                        // Leaves a gap between the layouts. For example, with actual columns 3 to
                        // 10 and the nearest layout to the right starting at column 11, 10 >= 10
                        // holds and 10 - 11 + 3 = 2 columns are inserted; a neighbour starting at
                        // column 13 fails 10 >= 12, and nothing is inserted.
                        colsToInset = actEndCol - toColumn + 3;
                    }
                }
                // Same probe downward; when nothing lies below, it returns actStRow, so no rows
                // are inserted.
                int toRow = NearestRowBelowForLayout(ref layouts, actStCol, actEndCol,actStRow);
                if (actEndRow >= (toRow - 1))
                {
                    if (actStRow != toRow)
                    {
                        // For example, with actual rows 5 to 20 and the nearest layout below
                        // starting on row 21, 20 >= 20 holds and 20 - 21 + 4 = 3 rows are
                        // inserted.
                        rowsToInset = actEndRow - toRow + 4;
                    }
                }

                // The sheet is taken from the shared workbook by name, so sheetName must exist
                // there.
                Worksheet currWs = CommonData._WORKBOOK.Sheets[sheetName] as Worksheet;
                Range cellForInset = null;
                if (colsToInset > 0)
                {
                    // A single cell, so each Insert below pushes only the cells of row actStRow,
                    // from actStCol rightward, one column to the right; the other rows of the
                    // sheet stay where they are.
                    cellForInset = currWs.Range[actStCol.Chr() + actStRow];

                    for (int i = 0; i < colsToInset; i++)
                    {
                        cellForInset.Insert(XlInsertShiftDirection.xlShiftToRight, true);
                        
                        // Only one row moved, so any layout to the right that crosses that row is
                        // now split. With goforTop false and both true, the helper realigns both
                        // the part of such a layout above the row and the part below it, then
                        // follows on to further layouts to its right.
                        AfterLayoutColumnInsert(actStCol, actStRow, actStRow, ref layouts, ref currWs, false, true);
                    }
                }
                if (rowsToInset > 0)
                {
                    layouts = GetLayoutDetailsFromSheet(sheetName, false);

                    // EntireRow, so each insert pushes everything below down by a full row and
                    // layouts below keep their shape; unlike the column case, no realignment pass
                    // is needed.
                    cellForInset = currWs.Range[actStCol.Chr() + actStRow, actEndCol.Chr() + actStRow].EntireRow;
                    
                    for (int i = 0; i < rowsToInset; i++)
                    {
                        cellForInset.Insert(XlInsertShiftDirection.xlShiftDown, true);
                    }
                }

                // One step outside the stored bounds on every side, where the frame markers go.
                // For example, a layout stored as D6:J29 gets markers in columns C and K on rows 5
                // and 30, the same frame SearchSheet later trims back off.
                int actualTopIndex = lytDetails.StartRow - 1;
                int actualBottomIndex = lytDetails.EndRow + 1;
                string theleftCol = (lytDetails.StartCol.Asc() - 1).Chr();
                string therightCol = (lytDetails.EndCol.Asc() + 1).Chr();

                lytDetails.WriteLayoutInformation(ref currWs);
                
                // The whole actual area, used only as the source range when the domain placeholder
                // table is created below.
                Range placeholderCells = currWs.Range[actStCol.Chr() + actStRow, actEndCol.Chr() + actEndRow];
                // dommainPlaceHolders counts "#DOM#" ids written in the left frame column (global
                // or horizontal tags), and globalPlaceHolder counts those written in the row above
                // (vertical tags); each count later sets how many parts a domain value string
                // gets.
                int globalPlaceHolder = 0, dommainPlaceHolders = 0;
                foreach (Placeholder plc in lytDetails.Placeholders)
                {
                    // StartCol is a column letter string and StartRow a number, so the
                    // concatenation forms an A1 address such as "E7".
                    Range plcCell = currWs.Range[plc.StartCol+plc.StartRow,plc.EndCol+plc.EndRow];
                    lytDetails.FormatRange(plc,ref plcCell);
                    // Global and horizontal tags get their id in the column left of the layout,
                    // on the tag's own row. Vertical tags get their id in the row above the
                    // layout, on their own column.
                    if ((lytDetails.IsPlaceholderGlobal(plc)) || (lytDetails.IsPlaceholderHorizontal(plc)))
                    {
                        currWs.Range[theleftCol + plc.StartRow].Value2 = plc.PlaceholderId;
                        // Only "#DOM#" tags are counted; other ids are written and formatted with
                        // no further step.
                        if (plc.PlaceholderId == "#DOM#")
                        {
                            dommainPlaceHolders += 1;
                        }
                    }
                    else
                    {
                        if (lytDetails.IsPlaceholderVertical(plc))
                        {
                            currWs.Range[plc.StartCol + actualTopIndex].Value2 = plc.PlaceholderId;
                            if (plc.PlaceholderId == "#DOM#")
                            {
                                globalPlaceHolder += 1;
                            }
                        }
                    }
                }

                // A layout with domain placeholders makes the sheet's domain placeholder table, which AddDom finds by
                // its name.
                string dplTable = currWs.Name + "_" + CommonData._XMLTABS.DplTables.Name;
                // The table is made only when at least one "#DOM#" tag was written and no list
                // object of that name exists yet, so this method never adds a second table of that
                // name.
                if (dommainPlaceHolders + globalPlaceHolder > 0 && !currWs.ListObjects.Cast<ListObject>().Any(x => x.Name == dplTable))
                {
                    // xlNo tells Excel the range has no header row; the table covers the layout's
                    // whole actual area.
                    currWs.ListObjects.Add(XlListObjectSourceType.xlSrcRange, placeholderCells, Type.Missing, XlYesNoGuess.xlNo).Name = dplTable;
                }

                // The table placeholder area is formatted after all the other placeholders.
                Range tableCell = currWs.Range[lytDetails.TablePlaceholder.StartCol + lytDetails.TablePlaceholder.StartRow, lytDetails.TablePlaceholder.EndCol + lytDetails.TablePlaceholder.EndRow];
                lytDetails.FormatRange(lytDetails.TablePlaceholder, ref tableCell);

                // Brackets the table rows with the table id in the left frame column, one row
                // above its start and one row below its end; GetLayoutDetailsFromLayoutCordinates
                // derives the table's row range from a pair of "#TABLE#" cells placed this way.
                currWs.Range[theleftCol + (lytDetails.TablePlaceholder.StartRow - 1)].Value2 = lytDetails.TablePlaceholder.PlaceholderId;
                currWs.Range[theleftCol + (lytDetails.TablePlaceholder.EndRow + 1)].Value2 = lytDetails.TablePlaceholder.PlaceholderId;

                // Marks the column just past the table's end in the row above the layout; the
                // reader sets the table's end column one column left of the "#TABLE#" it finds in
                // its reference row.
                currWs.Range[(lytDetails.TablePlaceholder.EndCol.Asc() + 1).Chr() + actualTopIndex].Value2 = lytDetails.TablePlaceholder.PlaceholderId;

                // The four corner markers sit in the frame one step outside the layout.
                // FindItemsOnSheet_V2 finds a layout by the top-left one in column C, its right
                // edge by the top-right one on the same row, and its bottom by the bottom-left
                // one.
                currWs.Range[theleftCol + actualTopIndex].Value2 = "#LAYOUTSCSR#";
                currWs.Range[therightCol + actualTopIndex].Value2 = "#LAYOUTECSR#";
                currWs.Range[theleftCol + actualBottomIndex].Value2 = "#LAYOUTSCER#";
                currWs.Range[therightCol + actualBottomIndex].Value2 = "#LAYOUTECER#";
                

                // Fills the left domain column on every table row with one "0" per vertical
                // "#DOM#" tag, joined by DomainElement.S_DimCom.
                if (globalPlaceHolder > 0)
                {
                    string leftTopCol = lytDetails.GetLeftDomainCol();
                    string pid = "0";
                    // The string grows by appending, so globalPlaceHolder = 3 gives "0" followed
                    // by two separator-and-"0" parts, three zeros in all; a count of 1 leaves the
                    // single "0".
                    while (globalPlaceHolder > 1)
                    {
                        pid += DomainElement.S_DimCom + "0";
                        globalPlaceHolder -= 1;
                    }
                    for (int rInd = lytDetails.TablePlaceholder.StartRow; rInd <= lytDetails.TablePlaceholder.EndRow; rInd++)
                    {
                        currWs.Range[leftTopCol + rInd].Value2 = pid;
                    }
                }

                // The same kind of string, built from the horizontal and global "#DOM#" count, is
                // written across the table's columns in the top domain row.
                if (dommainPlaceHolders > 0)
                {
                    int rIndx = lytDetails.GetTopDomainRow();
                    string pid = "0";
                    while(dommainPlaceHolders > 1)
                    {
                        pid += DomainElement.S_DimCom + "0";
                        dommainPlaceHolders -= 1;
                    }

                    for (int cInd = lytDetails.TablePlaceholder.StartCol.Asc(); cInd <= lytDetails.TablePlaceholder.EndCol.Asc(); cInd++)
                    {
                        currWs.Range[cInd.Chr() + rIndx].Value2 = pid;
                        // The layout's first row, across the table's columns, also gets the header
                        // fill and a white font.
                        currWs.Range[cInd.Chr() + lytDetails.StartRow].Interior.Color = GenerateFormat.TopHeaderColor;
                        currWs.Range[cInd.Chr() + lytDetails.StartRow].Font.ColorIndex = ExcelColor2003.White;
                    }
                }

                return true;
            }
            catch
            {

            }
            // Reached only through the catch above.
            return false;
        }

        /// <summary>
        /// Returns the smallest actual start row among the layouts found below the given row,
        /// probing each column from actStCol to actEndCol, or the given row itself when none is
        /// found. initializeflag records whether any layout has been found yet, so the first hit
        /// replaces the default rather than being compared with it.
        /// </summary>
        private int NearestRowBelowForLayout(ref List<LayoutDetails> lytList, int actStCol, int actEndCol, int actEndRow)
        {
            // The first column is probed before the loop, so the loop starts one column after it.
            LayoutDetails tempLyt = GetNextLayoutBelowCrossingTheColumn(ref lytList, actStCol, actEndRow, false, true);
            int nearestRow = actEndRow;
            bool initializeflag = false;
            if (tempLyt != null)
            {
                nearestRow = tempLyt.GetActualStartRow();
                initializeflag = true;
            }

            // Each column probe uses forBoth, so a layout counts whether it spans the column from
            // the left or starts on it and runs to the right.
            for (int cInd = actStCol + 1; cInd <= actEndCol; cInd++)
            {
                tempLyt = GetNextLayoutBelowCrossingTheColumn(ref lytList, cInd, actEndRow, false, true);
                if (tempLyt == null)
                    continue;

                if (!initializeflag)
                {
                    nearestRow = tempLyt.GetActualStartRow();
                    initializeflag = true;
                }
                else if (tempLyt.GetActualStartRow() < nearestRow)
                {
                    nearestRow = tempLyt.GetActualStartRow();
                }
            }
            return nearestRow;
        }

        /// <summary>
        /// Mirror of NearestRowBelowForLayout: returns the smallest actual start column among
        /// layouts found right of actEndCol on any row from actStRow to actEndRow, or actEndCol
        /// itself when there are none.
        /// </summary>
        private int NearestColToRightForLayout(ref List<LayoutDetails> lytList, int actStRow, int actEndRow, int actEndCol)
        {
            LayoutDetails tempLyt = GetNextLayoutOnRightCrossingTheRow(ref lytList, actEndCol, actStRow, false, true);
            int nearestCol = actEndCol;
            bool initializeflag = false;

            if (tempLyt != null)
            {
                nearestCol = tempLyt.GetActualStartCol().Asc();
                initializeflag = true;;
            }

            for (int rInd = actStRow + 1; rInd <= actEndRow; rInd++)
            {
                tempLyt = GetNextLayoutOnRightCrossingTheRow(ref lytList, actEndCol, rInd, false, true);
                if (tempLyt == null)
                    continue;

                if (!initializeflag)
                {
                    nearestCol = tempLyt.GetActualStartCol().Asc();
                    initializeflag = true;
                }
                else if (tempLyt.GetActualStartCol().Asc() < nearestCol)
                {
                    nearestCol = tempLyt.GetActualStartCol().Asc();
                }
            }
            return nearestCol;
        }

        //get the nearet layout below the specified column.
        private LayoutDetails GetNextLayoutBelowCrossingTheColumn(ref List<LayoutDetails> lytList, int actCol, int belowRow, bool forStart, bool forBoth)
        {
            // Among layouts whose actual start row lies strictly below belowRow, finds the highest
            // one that crosses column actCol. forStart alone asks for a layout that starts left of
            // actCol and reaches it. forStart false asks for one that starts at or before actCol
            // and runs past it. forBoth takes both answers and keeps the higher one. A null or
            // empty list gives null.
            if (lytList == null || lytList.Count == 0)
            {
                return null;
            }

            //first layouts satifying the condition only sort them now.
            List<LayoutDetails> relLayouts = lytList.Where(tmpLyt => tmpLyt.GetActualStartRow() > belowRow).OrderBy(tmpLyt => tmpLyt.GetActualStartRow()).ToList();

            LayoutDetails startLyt = null;
            LayoutDetails endLyt = null;
            if (forStart || forBoth)
            {
                for (int i = 0; i < relLayouts.Count; i++)
                {
                    // Matches when the start column < actCol and the end column >= actCol.
                    if (!((relLayouts[i].GetActualStartCol().Asc() >= actCol) || (relLayouts[i].GetActualEndCol().Asc() < actCol)))
                    {
                        startLyt = relLayouts[i];
                        break;
                    }
                }

                if (!forBoth)
                {
                    return startLyt;
                }
            }

            if (forStart == false || forBoth)
            {
                for (int i = 0; i < relLayouts.Count; i++)
                {
                    // Matches when the start column <= actCol and the end column > actCol.
                    if (!((relLayouts[i].GetActualStartCol().Asc() > actCol) || (relLayouts[i].GetActualEndCol().Asc() <= actCol)))
                    {
                        endLyt = relLayouts[i];
                        break;
                    }
                }

                if (!forBoth)
                {
                    return endLyt;
                }
            }

            // For example, with actCol 5, layout A at columns 3..7 starting on row 12 is the start
            // match and layout B at columns 5..9 starting on row 10 is the end match; B starts
            // higher and is returned. Equal start rows return the start match.
            if (forBoth)
            {
                //check for situations where both are null or 1 is null
                if ((startLyt == null) && (endLyt == null))
                {
                    return null;
                }
                else if ((startLyt != null) && (endLyt == null))
                {
                    return startLyt;
                }
                else if ((startLyt == null) && (endLyt != null))
                {
                    return endLyt;
                }
                else
                {
                    //return the nearest one.
                    if (startLyt.GetActualStartRow() <= endLyt.GetActualStartRow())
                    {
                        return startLyt;
                    }
                    else
                    {
                        return endLyt;
                    }
                }

            }
            return null;
        }

        //get nearest layout on theright by query the layout details and satisfying the parameters.
        private LayoutDetails GetNextLayoutOnRightCrossingTheRow(ref List<LayoutDetails> lytList, int rightCol, int actRow, bool forStart, bool forBoth)
        {
            // The same search turned sideways. Among layouts whose actual start column lies right
            // of rightCol, ordered by start column, forStart wants one starting above actRow and
            // reaching it, and forStart false wants one starting at or above actRow and running
            // below it. forBoth keeps whichever of the two starts further left.
            if (lytList == null || lytList.Count == 0)
            {
                return null;
            }

            //first layouts satifying the condition only sort them now.
            List<LayoutDetails> relLayouts = lytList.Where(tmpLyt => tmpLyt.GetActualStartCol().Asc() > rightCol).OrderBy(tmpLyt => tmpLyt.GetActualStartCol().Asc()).ToList();

            LayoutDetails startLyt = null;
            LayoutDetails endLyt = null;
            if (forStart || forBoth)
            {
                for (int i = 0; i < relLayouts.Count; i++)
                {
                    // Matches when the start row < actRow and the end row >= actRow.
                    if (!((relLayouts[i].GetActualStartRow() >= actRow) || (relLayouts[i].GetActualEndRow() < actRow)))
                    {
                        startLyt = relLayouts[i];
                        break;
                    }
                }

                if (!forBoth)
                {
                    return startLyt;
                }
            }

            if (forStart == false || forBoth)
            {
                for (int i = 0; i < relLayouts.Count; i++)
                {
                    // Matches when the start row <= actRow and the end row > actRow.
                    if (!((relLayouts[i].GetActualStartRow() > actRow) || (relLayouts[i].GetActualEndRow() <= actRow)))
                    {
                        endLyt = relLayouts[i];
                        break;
                    }
                }

                if (!forBoth)
                {
                    return endLyt;
                }
            }

            if (forBoth)
            {
                //check for situations where both are null or 1 is null
                if ((startLyt == null) && (endLyt == null))
                {
                    return null;
                }
                else if ((startLyt != null) && (endLyt == null))
                {
                    return startLyt;
                }
                else if ((startLyt == null) && (endLyt != null))
                {
                    return endLyt;
                }
                else
                {
                    //return the nearest one.
                    if (startLyt.GetActualStartCol().Asc() <= endLyt.GetActualStartCol().Asc())
                    {
                        return startLyt;
                    }
                    else
                    {
                        return endLyt;
                    }
                }

            }
            return null;
        }

        /// <summary>
        /// Realigns layouts to the right after the cells on rows stRow to endRow, right of endCol,
        /// were pushed one column right. The top branch finds a layout that starts above stRow and
        /// reaches it, then pushes its rows above stRow right by one. The bottom branch finds one
        /// that starts at or above endRow and runs past it, then pushes its rows below endRow. Each
        /// realigned layout becomes the new start, so the shift ripples rightward until no crossing
        /// layout remains. The layouts list is used as given and is not re-read between steps.
        /// </summary>
        public void AfterLayoutColumnInsert(int endCol, int stRow, int endRow, ref List<LayoutDetails> layouts, ref Worksheet currWs, bool goforTop, bool both)
        {
            //this function assumes in its name only that it only txs care of vertical shifting.

            //first get the layout to the right.
            if (both || goforTop)
            {
                // forStart true and forBoth false: only a layout that starts above stRow and
                // reaches it.
                LayoutDetails rightLayout = GetNextLayoutOnRightCrossingTheRow(ref layouts, endCol, stRow, true,false);
                if (rightLayout != null)
                {
                    // One column: the layout's start column from its start row down to stRow - 1,
                    // exactly the rows that were not pushed; inserting there with shift right
                    // brings them level with the rest.
                    Range cellToInsert = ((Microsoft.Office.Interop.Excel._Worksheet)currWs).Range[rightLayout.GetActualStartCol() + rightLayout.GetActualStartRow(), rightLayout.GetActualStartCol() + (stRow - 1)];
                    cellToInsert.Insert(XlInsertShiftDirection.xlShiftToRight);
                    // The realigned layout had only its upper rows moved, so the next step goes on
                    // with goforTop true from its end column and handles the layouts that cross it
                    // in turn.
                    AfterLayoutColumnInsert(rightLayout.GetActualEndCol().Asc(), rightLayout.GetActualStartRow(), rightLayout.GetActualEndRow(), ref layouts, ref currWs, true,false);
                }
            }

            if (both || !(goforTop))
            {
                // forStart false: only a layout that starts at or above endRow and runs below it.
                LayoutDetails rightLayout = GetNextLayoutOnRightCrossingTheRow(ref layouts, endCol, endRow, false, false);
                if (rightLayout != null)
                {
                    // Its start column from endRow + 1 to its end row, the rows below the pushed
                    // band.
                    Range cellToInsert = ((Microsoft.Office.Interop.Excel._Worksheet)currWs).Range[rightLayout.GetActualStartCol() + (endRow + 1), rightLayout.GetActualStartCol() + rightLayout.GetActualEndRow()];
                    cellToInsert.Insert(XlInsertShiftDirection.xlShiftToRight);
                    // Continues with goforTop false, so only the lower branch is followed from the
                    // realigned layout.
                    AfterLayoutColumnInsert(rightLayout.GetActualEndCol().Asc(), rightLayout.GetActualStartRow(), rightLayout.GetActualEndRow(), ref layouts, ref currWs, false, false);
                }
            }
        }

        /// <summary>
        /// Row counterpart of AfterLayoutColumnInsert. After the cells in columns stCol to endCol,
        /// below endRow, were pushed down by one row, it pushes down the part of a lower layout
        /// that lies left of stCol or right of endCol, so that layout stays rectangular, then
        /// repeats from that layout.
        /// </summary>
        public void AfterLayoutRowInsert(int endRow, int stCol, int endCol, ref List<LayoutDetails> layouts, ref Worksheet currWs, bool goForLeft, bool both)
        {
            //this function take cares of horizontal shifting only.
            //layout which are below the current layout.
            if (both || goForLeft)
            {
                // A layout below endRow that starts left of stCol and reaches it.
                LayoutDetails bottomLayout = GetNextLayoutBelowCrossingTheColumn(ref layouts, stCol, endRow, true,false);
                if (bottomLayout != null)
                {
                    // Its start row, from its start column to stCol - 1: the cells that were not
                    // pushed.
                    Range cellToInsert = ((Microsoft.Office.Interop.Excel._Worksheet)currWs).Range[bottomLayout.GetActualStartCol() + bottomLayout.GetActualStartRow(), (stCol - 1).Chr() + bottomLayout.GetActualStartRow()];
                    cellToInsert.Insert(XlInsertShiftDirection.xlShiftDown);
                    AfterLayoutRowInsert(bottomLayout.GetActualEndRow(), bottomLayout.GetActualStartCol().Asc(), bottomLayout.GetActualEndCol().Asc(), ref layouts, ref currWs, true,false);
                }
            }

            if (both || !(goForLeft))
            {
                // A layout below endRow that starts at or before endCol and runs past it.
                LayoutDetails bottomLayout = GetNextLayoutBelowCrossingTheColumn(ref layouts, endCol, endRow, false,false);
                if (bottomLayout != null)
                {
                    // Its start row, from endCol + 1 to its end column.
                    Range cellToInsert = ((Microsoft.Office.Interop.Excel._Worksheet)currWs).Range[(endCol+1).Chr() + bottomLayout.GetActualStartRow(), bottomLayout.GetActualEndCol() + bottomLayout.GetActualStartRow()];
                    cellToInsert.Insert(XlInsertShiftDirection.xlShiftDown);
                    AfterLayoutRowInsert(bottomLayout.GetActualEndRow(), bottomLayout.GetActualStartCol().Asc(), bottomLayout.GetActualEndCol().Asc(), ref layouts, ref currWs, false,false);
                }
            }

        }

        /// <summary>
        /// Inserts rowCount whole sheet rows into the layout that contains column and row, grows
        /// EndRow, re-reads the layout and reformats it when asked. The layout must have a left or
        /// right placeholder; without one the user is told so and false is returned.
        /// </summary>
        public bool AddRowsToTable(int rowCount, bool shiftBelowOrRight, ref Worksheet ws, int row, string column, bool toReformat)
        {
            if (shiftBelowOrRight == false)
            {
                // shiftBelowOrRight false inserts below the chosen row: with row 12 the new rows
                // go in at 13, and row 12 keeps its place.
                row = row + 1;                
            }
            // Read with placeholders, since the placeholder check and the table bounds below need
            // them.
            List<LayoutDetails> layouts = GetLayoutDetailsFromSheet(ws.Name, true);
            LayoutDetails tempLayout = GetLayoutForCell(column, row, ref layouts);
            //validate that atleast one left/right place holder exists

            if (tempLayout.LeftPlaceholders().Count == 0 && tempLayout.RightPlaceholders().Count == 0)
            {
                MessageBox.Show("Cannot add another row as layout contains no right or left placeholders");
                return false;
            }

            int actStCol = tempLayout.GetActualStartCol().Asc();
            int actEndCol = tempLayout.GetActualEndCol().Asc();
            int actStRow = tempLayout.GetActualStartRow();
            int actEndRow = tempLayout.GetActualEndRow();

            // EntireRow, so side-by-side layouts all get the new rows, and layouts below move down
            // whole.
            Range cellToInsertAt = ((Microsoft.Office.Interop.Excel._Worksheet)ws).Range[tempLayout.GetActualStartCol() + row, tempLayout.GetActualEndCol() + row].EntireRow;

            for (int i = 0; i < rowCount; i++)
            {
                // Each pass inserts one row at the same place; the table part of that new row is
                // cleared and given dotted borders, so it starts empty whatever it inherited.
                cellToInsertAt.Insert(XlInsertShiftDirection.xlShiftDown,false);
                (ws).Range[tempLayout.TablePlaceholder.StartCol + row, tempLayout.TablePlaceholder.EndCol + row].Clear();
                (ws).Range[tempLayout.TablePlaceholder.StartCol + row, tempLayout.TablePlaceholder.EndCol + row].Borders.LineStyle = XlLineStyle.xlDot;
            }

            // The stored bounds grow before the re-read, because the re-read scans the reference
            // row and column between these bounds.
            tempLayout.EndRow = tempLayout.EndRow + rowCount;

            GetLayoutDetailsFromLayoutCordinates(ref ws, ref tempLayout, true);

            if (toReformat == true)
            {
                ReFormatLayout(tempLayout, ref ws);
            }

            return true;
        }

        /// <summary>
        /// Inserts colCount cell columns into the layout's table at column, or just right of it
        /// when shiftBelowOrRight is false, over the layout's own rows only. It then realigns
        /// neighbours, grows EndCol, moves the global placeholder cells when the table end moved,
        /// re-reads the layout and reformats it when asked. Last, it copies the old end column's
        /// width to the new columns. A top or bottom placeholder is required; without one the user
        /// is told so and false is returned.
        /// </summary>
        public bool AddColumnsToTable(int colCount, bool shiftBelowOrRight, ref Worksheet ws, int row, string column, bool toReformat)
        {
            if (shiftBelowOrRight == false)
            {
                // For example, column "F" becomes "G", so the new columns go in after F.
                column = ((column).Asc() + 1).Chr();               
            }

            List<LayoutDetails> layouts = GetLayoutDetailsFromSheet(ws.Name, true);
            LayoutDetails tempLayout = GetLayoutForCell(column, row, ref layouts);
            //validate that atleast one top/bottom place holder exists

            if (tempLayout.TopPlaceholders().Count == 0 && tempLayout.BottomPlaceholders().Count == 0)
            {
                MessageBox.Show("Cannot insert value column as there is no top or bottom placeholder");
                return false;
            }

            int actStCol = tempLayout.GetActualStartCol().Asc();
            int actEndCol = tempLayout.GetActualEndCol().Asc();
            int actStRow = tempLayout.GetActualStartRow();
            int actEndRow = tempLayout.GetActualEndRow();

            // The table's last column and its width are taken before anything moves; the width is
            // applied to the new columns at the end, rounded to a whole number by Convert.ToInt32.
            string tableCol = tempLayout.TablePlaceholder.EndCol;

            int layoutColWidth = Convert.ToInt32((ws).Range[tableCol + tempLayout.TablePlaceholder.StartRow].EntireColumn.ColumnWidth);


            // Only the layout's actual rows in this column are pushed, so other layouts above or
            // below in the same column stay put; layouts to the right that cross these rows are
            // realigned by AfterLayoutColumnInsert.
            Range cellToInsertAt = ((Microsoft.Office.Interop.Excel._Worksheet)ws).Range[column + tempLayout.GetActualStartRow(), column + tempLayout.GetActualEndRow()];

            for (int i = 0; i < colCount; i++)
            {
                // Each new column's table cells are cleared and given dotted borders, so it starts
                // empty.
                cellToInsertAt.Insert(XlInsertShiftDirection.xlShiftToRight,false);
                (ws).Range[column + tempLayout.TablePlaceholder.StartRow, column + tempLayout.TablePlaceholder.EndRow].Clear();
                (ws).Range[column + tempLayout.TablePlaceholder.StartRow, column + tempLayout.TablePlaceholder.EndRow].Borders.LineStyle = XlLineStyle.xlDot;
                // The realignment runs after each single column, using the layout list read before
                // any insert.
                AfterLayoutColumnInsert(actEndCol, actStRow, actEndRow, ref layouts, ref ws,false,true);
            }

            // Still the table end from before the insert, since the layout has not been re-read
            // yet.
            int tableColEnd = tempLayout.TablePlaceholder.EndCol.Asc();

            // Puts column back to the one the user chose, so it can be compared with the old table
            // end below.
            if (shiftBelowOrRight == false)
            {
                column = ((column).Asc() - 1).Chr();
            }
            // EndCol grows before the re-read; for example, J with colCount 2 becomes L.
            tempLayout.EndCol = ((tempLayout.EndCol.Asc()) + colCount).Chr();

            GetLayoutDetailsFromLayoutCordinates(ref ws, ref tempLayout, true);

            List<Placeholder> gPlaceHolders = tempLayout.GlobalPlaceholders();

            if (gPlaceHolders.Count > 0)
            {
                // Global placeholders sit in the table's end column, one per row from StartRow
                // down. When the new columns went in right after the old table end, each pass
                // inserts a cell at tableColEnd - 2 on those rows and deletes the cell just past
                // the new table end. The cells from tableColEnd - 2 on therefore move one column
                // right, the one pushed past the new end is removed, and the cells further right
                // keep their place.
                if ((column.Asc() == tableColEnd) && (shiftBelowOrRight == false))
                {
                    for (int colInd = 0; colInd < colCount; colInd++)
                    {
                        Range cellTomove = ((Microsoft.Office.Interop.Excel._Worksheet)ws).Range[(tableColEnd - 2).Chr() + tempLayout.StartRow,
                                                                    (tableColEnd - 2).Chr() + (tempLayout.StartRow + gPlaceHolders.Count - 1)];
                        cellTomove.Insert(XlInsertShiftDirection.xlShiftToRight);

                        Range cellTodelete = ((Microsoft.Office.Interop.Excel._Worksheet)ws).Range[(tempLayout.TablePlaceholder.EndCol.Asc() + 1).Chr() + tempLayout.StartRow,
                                                                    (tempLayout.TablePlaceholder.EndCol.Asc() + 1).Chr() + (tempLayout.StartRow + gPlaceHolders.Count - 1)];
                        cellTodelete.Delete(XlDeleteShiftDirection.xlShiftToLeft);
                    }
                }
            }
            if (toReformat == true)
            {
                ReFormatLayout(tempLayout, ref ws);
            }
            for (int colInc = colCount; colInc > 0; colInc--)
            {
                ((Microsoft.Office.Interop.Excel._Worksheet)ws).Range[(tableCol.Asc() + colInc).Chr() + tempLayout.TablePlaceholder.StartRow].EntireColumn.ColumnWidth = layoutColWidth;
            }
            return true;
        }

        /// <summary>
        /// Re-applies each placeholder's format to its cells in a fixed order: global, top, bottom,
        /// left, right, and the table placeholder last.
        /// </summary>
        public void ReFormatLayout(LayoutDetails lytDetail, ref Worksheet ws)
        {
            foreach (Placeholder plc in lytDetail.GlobalPlaceholders())
            {
                Range plcCell = ((Microsoft.Office.Interop.Excel._Worksheet)ws).Range[plc.StartCol + plc.StartRow, plc.EndCol + plc.EndRow];
                lytDetail.FormatRange(plc, ref plcCell);
            }
            foreach (Placeholder plc in lytDetail.TopPlaceholders())
            {
                Range plcCell = ((Microsoft.Office.Interop.Excel._Worksheet)ws).Range[plc.StartCol + plc.StartRow, plc.EndCol + plc.EndRow];
                lytDetail.FormatRange(plc, ref plcCell);
            }
            foreach (Placeholder plc in lytDetail.BottomPlaceholders())
            {
                Range plcCell = ((Microsoft.Office.Interop.Excel._Worksheet)ws).Range[plc.StartCol + plc.StartRow, plc.EndCol + plc.EndRow];
                lytDetail.FormatRange(plc, ref plcCell);
            }
            foreach (Placeholder plc in lytDetail.LeftPlaceholders())
            {
                Range plcCell = ((Microsoft.Office.Interop.Excel._Worksheet)ws).Range[plc.StartCol + plc.StartRow, plc.EndCol + plc.EndRow];
                lytDetail.FormatRange(plc, ref plcCell);
            }
            foreach (Placeholder plc in lytDetail.RightPlaceholders())
            {
                Range plcCell = ((Microsoft.Office.Interop.Excel._Worksheet)ws).Range[plc.StartCol + plc.StartRow, plc.EndCol + plc.EndRow];
                lytDetail.FormatRange(plc, ref plcCell);
            }
            Placeholder tableCell = lytDetail.TablePlaceholder;
            Range plcCell1 = ((Microsoft.Office.Interop.Excel._Worksheet)ws).Range[tableCell.StartCol + tableCell.StartRow, tableCell.EndCol + tableCell.EndRow];
            lytDetail.FormatRange(tableCell, ref plcCell1);
        }

        /// <summary>
        /// Re-applies the table placeholder's format to one cell. Returns without change when the
        /// sheet has no layouts, the cell lies in none, or the layout has no table placeholder.
        /// </summary>
        public void ReformatCell(string column, int row, ref Worksheet ws)
        {
            LayoutEditorBL LEBL = new LayoutEditorBL();
            List<LayoutDetails> Layouts = LEBL.GetLayoutDetailsFromSheet(ws.Name, true);
            if (Layouts == null || Layouts.Count == 0)
                return;

            //get the current layoutdetail
            LayoutDetails tempLayoutDetail = LEBL.GetLayoutForCell(column, row, ref Layouts);
            if (tempLayoutDetail == null)
                return;
            //get the table placeholder.

            Placeholder tablePh = tempLayoutDetail.TablePlaceholder;
            if (tablePh == null)
                return;

            // Only the given cell is formatted, with the table placeholder's format, whether or
            // not the cell lies inside the table.
            Range plcCell = ((Microsoft.Office.Interop.Excel._Worksheet)ws).Range[column + row, column + row];
            tempLayoutDetail.FormatRange(tablePh, ref plcCell);
        }

        /// <summary>
        /// Adds a placeholder with id plcId to a region of lytDetail. Left and right regions get an
        /// inserted cell column; top, bottom and global regions get a whole inserted sheet row. The
        /// id is written in the reference row or column, the layout's bounds grow, "#DOM#" tags are
        /// registered, and the layout is re-read before the new cells are formatted. Any other
        /// region throws; otherwise true is returned.
        /// </summary>
        public bool AddPlaceholderToLayout(string plcId, bool shiftBelowOrRight, ref LayoutDetails lytDetail,
                                                                        ref Worksheet ws,int row, string column, string region)
        {
            // The placeholder under the clicked cell, or null when the cell lies in none; its
            // region decides whether the clicked position can be used as it is.
            Placeholder currPlaceHolder = GetPlaceholderForCell(column, row, ref lytDetail);
            string currRegion = string.Empty;
            int newRow = row;
            string newCol = column;

            if (currPlaceHolder != null)
            {
                currRegion = lytDetail.GetPlaceholderRegion(currPlaceHolder);
            }

            // When the click is not already in the wanted region, the position jumps to that
            // region's default place; an empty currRegion, from a click outside any placeholder,
            // differs from every non-empty region.
            if (String.Compare(region, currRegion) != 0)
            {
                if (region == (PlaceholderType.Left))
                {
                    // Left: the layout's first column.
                    newCol = lytDetail.StartCol;
                }
                else if (region == (PlaceholderType.Right))
                {
                    // Right: two columns past the table's end, so a table ending in G gives I.
                    newCol = (lytDetail.TablePlaceholder.EndCol.Asc() + 2).Chr();
                }
                else if (region == (PlaceholderType.Top))
                {
                    // Top: the row after the global placeholder rows, which start at StartRow.
                    newRow = lytDetail.StartRow + lytDetail.GlobalPlaceholders().Count();
                }
                else if (region == (PlaceholderType.Bottom))
                {
                    // Bottom: two rows below the table's end.
                    newRow = lytDetail.TablePlaceholder.EndRow + 2;
                }
                else if (region == (PlaceholderType.Global))
                {
                    // Global: the layout's first row, in the table's end column.
                    newRow = lytDetail.StartRow;
                    newCol = lytDetail.TablePlaceholder.EndCol;
                }
            }

            
            List<LayoutDetails> layouts = GetLayoutDetailsFromSheet(ws.Name, true);

            int actStCol = lytDetail.GetActualStartCol().Asc();
            int actEndCol = lytDetail.GetActualEndCol().Asc();
            int actStRow = lytDetail.GetActualStartRow();
            int actEndRow = lytDetail.GetActualEndRow();

            if (region == (PlaceholderType.Left) || region == (PlaceholderType.Right))
            {
                // shiftBelowOrRight false puts the new column after the chosen one, but only when
                // the region already has placeholders; in an empty region newCol is used as it is.
                if (shiftBelowOrRight == false)
                {
                    if (region == (PlaceholderType.Left))
                    {
                        if (lytDetail.LeftPlaceholders().Count > 0)
                        {
                            newCol = (newCol.Asc() + 1).Chr();
                        }
                    }
                    else if (region == (PlaceholderType.Right))
                    {
                        if (lytDetail.RightPlaceholders().Count > 0)
                        {
                            newCol = (newCol.Asc() + 1).Chr();
                        }
                    }
                }

                bool cpyFlag = false;
                // cpyFlag is set when a column is added right of the column just left of the table
                // while top placeholders exist; the top-area cells of the chosen column are then
                // moved into the new column below.
                if ((column == (lytDetail.TablePlaceholder.StartCol.Asc() - 1).Chr()) && (shiftBelowOrRight == false))
                {
                    if (lytDetail.TopPlaceholders().Count > 0)
                    {
                        cpyFlag = true;
                    }
                }

                // One column over the layout's actual rows at newCol.
                Range cellToInsertAt = ((Microsoft.Office.Interop.Excel._Worksheet)ws).Range[newCol + lytDetail.GetActualStartRow(), newCol + lytDetail.GetActualEndRow()];


                // After the push, layouts to the right that cross the layout's rows are realigned,
                // using the list read before the insert.
                cellToInsertAt.Insert(XlInsertShiftDirection.xlShiftToRight, false);
                AfterLayoutColumnInsert(actEndCol, actStRow, actEndRow, ref layouts, ref ws, false, true);

                cellToInsertAt = cellToInsertAt.get_Offset(Type.Missing,-1);

                // The new placeholder spans the table's rows in the new column, the same shape the
                // reader builds for ids found in the reference row.
                Placeholder tempPlc = new Placeholder();
                tempPlc.PlaceholderId = plcId;
                tempPlc.StartRow = lytDetail.TablePlaceholder.StartRow;
                tempPlc.EndRow = lytDetail.TablePlaceholder.EndRow;
                tempPlc.StartCol = newCol;
                tempPlc.EndCol = newCol;

                // The range formatted at the end; the id written next goes in the reference row,
                // where the re-read finds it.
                cellToInsertAt = ((Microsoft.Office.Interop.Excel._Worksheet)ws).Range[tempPlc.StartCol + tempPlc.StartRow, tempPlc.EndCol + tempPlc.EndRow];

                ((Microsoft.Office.Interop.Excel._Worksheet)ws).Range[tempPlc.StartCol + lytDetail.GetReferenceRow()].Value2 = tempPlc.PlaceholderId;

                // EndCol grows by one before the re-read scans the reference row.
                lytDetail.EndCol = (lytDetail.EndCol.Asc() + 1).Chr();

                // The re-read below replaces this list with one rebuilt from the sheet.
                lytDetail.Placeholders.Add(tempPlc);
                // "#DOM#" tags are registered through UpdateDomainTagPlaceholder with true, the
                // counterpart of the false call made when a placeholder is deleted.
                if (tempPlc.PlaceholderId == "#DOM#")
                {
                    lytDetail.UpdateDomainTagPlaceholder(tempPlc, ref ws, true);
                }

                if (cpyFlag == true)
                {                        
                    // TablePlaceholder still holds its position from before the insert, so
                    // leftTableCol is the chosen column and rightTableCol the inserted one. Rows
                    // StartRow to two above the table start are copied across, and the source is
                    // cleared.
                    string leftTableCol = (lytDetail.TablePlaceholder.StartCol.Asc() - 1).Chr();
                    string rightTableCol = (leftTableCol.Asc() + 1).Chr();

                    Range cellToCopy = ((Microsoft.Office.Interop.Excel._Worksheet)ws).Range[leftTableCol + lytDetail.StartRow, leftTableCol + (lytDetail.TablePlaceholder.StartRow - 2)];
                    Range cellToPaste = ((Microsoft.Office.Interop.Excel._Worksheet)ws).Range[rightTableCol + lytDetail.StartRow, rightTableCol + (lytDetail.TablePlaceholder.StartRow - 2)];
                    cellToCopy.Copy(cellToPaste);
                    cellToCopy.Clear();
                }

                // Re-reading rebuilds Placeholders and the table bounds from the sheet; tempPlc is
                // kept only to format its cells.
                GetLayoutDetailsFromLayoutCordinates(ref ws, ref lytDetail, true);

                lytDetail.FormatRange(tempPlc, ref cellToInsertAt);
            }
            else if (region == (PlaceholderType.Top) || region == (PlaceholderType.Bottom) || region == (PlaceholderType.Global))
            {
                // Same rule for rows: the new row goes after the chosen one only when the region
                // already has placeholders.
                if (shiftBelowOrRight == false)
                {
                    if (region == (PlaceholderType.Top))
                    {
                        if (lytDetail.TopPlaceholders().Count > 0)
                        {
                            newRow += 1;
                        }
                    }
                    else if (region == (PlaceholderType.Bottom))
                    {
                        if (lytDetail.BottomPlaceholders().Count > 0)
                        {
                            newRow += 1;
                        }
                    }
                    else if (region == (PlaceholderType.Global))
                    {
                        if (lytDetail.GlobalPlaceholders().Count > 0)
                        {
                            newRow += 1;
                        }
                    }
                }

                // EntireRow at newRow, so every layout beside this one gets the row too.
                Range cellToInsertAt = ((Microsoft.Office.Interop.Excel._Worksheet)ws).Range[lytDetail.GetActualStartCol() + newRow, lytDetail.GetActualEndCol() + newRow].EntireRow;

                cellToInsertAt.Insert(XlInsertShiftDirection.xlShiftDown);

                cellToInsertAt = cellToInsertAt.get_Offset(-1);

                // A global placeholder takes one cell in the table's end column; top and bottom
                // placeholders span all the table's columns.
                Placeholder tempPlc = new Placeholder();
                tempPlc.PlaceholderId = plcId;
                tempPlc.StartRow = newRow;
                tempPlc.EndRow = newRow;
                tempPlc.EndCol = lytDetail.TablePlaceholder.EndCol;
                if (region == (PlaceholderType.Global))
                {
                    tempPlc.StartCol = tempPlc.EndCol;
                }
                else
                {
                    tempPlc.StartCol = lytDetail.TablePlaceholder.StartCol;
                }

                cellToInsertAt = ((Microsoft.Office.Interop.Excel._Worksheet)ws).Range[tempPlc.StartCol + tempPlc.StartRow, tempPlc.EndCol + tempPlc.EndRow];

                ((Microsoft.Office.Interop.Excel._Worksheet)ws).Range[lytDetail.GetReferenceCol() + tempPlc.StartRow].Value2 = tempPlc.PlaceholderId;

                // EndRow grows by one before the re-read.
                lytDetail.EndRow = lytDetail.EndRow + 1;
                
                lytDetail.Placeholders.Add(tempPlc);
                if (tempPlc.PlaceholderId == "#DOM#")
                {
                    lytDetail.UpdateDomainTagPlaceholder(tempPlc, ref ws, true);
                }
                GetLayoutDetailsFromLayoutCordinates(ref ws, ref lytDetail, true);

                lytDetail.FormatRange(tempPlc, ref cellToInsertAt);
            }
            else
            {
                // Thrown, not returned as text like the messages elsewhere.
                throw new Exception("Invalid region in the layout to add a placeholder");
            }
            return true;
        }

        /// <summary>
        /// Deletes rowCount whole sheet rows from the table, starting at row. Returns an error
        /// message when the table has only one row, when the rows would run past the table's end,
        /// or when they would cover the whole table; an empty string means success.
        /// </summary>
        public string DeleteRowsFromTable(int rowCount, ref Worksheet ws, int row, string column, bool toReformat)
        {
            List<LayoutDetails> layouts = GetLayoutDetailsFromSheet(ws.Name, true);
            LayoutDetails tempLayout = GetLayoutForCell(column, row, ref layouts);
            if (tempLayout.TablePlaceholder.EndRow == tempLayout.TablePlaceholder.StartRow)
            {
                return "Table placeholder must have atleast 1 row";
            }
            // For example, with table rows 10 to 15, row 14 and rowCount 3 give 14 + 3 - 15 = 2,
            // one row past the end. rowCount 2 gives 1, ending exactly at the last row, which is
            // allowed unless row is 10.
            if (row + rowCount - tempLayout.TablePlaceholder.EndRow > 1)
            {
                return "Number of columns entered exceeding the column boundary by " + (row + rowCount - tempLayout.TablePlaceholder.EndRow - 1);
            }
            // Ending at the last row while starting at the first would leave the table with no
            // rows.
            if (row + rowCount - tempLayout.TablePlaceholder.EndRow == 1 && row == tempLayout.TablePlaceholder.StartRow)
            {
                return "Table-placeholder must have atleast one row";
            }
            int actStCol = tempLayout.GetActualStartCol().Asc();
            int actEndCol = tempLayout.GetActualEndCol().Asc();
            int actStRow = tempLayout.GetActualStartRow();
            int actEndRow = tempLayout.GetActualEndRow();

            // Deleting at the same row each time works because each delete pulls the next row up
            // into that place.
            for (int i = 0; i < rowCount; i++)
            {
                Range cellToDelete = ((Microsoft.Office.Interop.Excel._Worksheet)ws).Range[tempLayout.GetActualStartCol() + row, tempLayout.GetActualEndCol() + row].EntireRow;
                cellToDelete.Delete(XlDeleteShiftDirection.xlShiftUp);
            }

            // The bounds shrink before the re-read.
            tempLayout.EndRow = tempLayout.EndRow - rowCount;

            GetLayoutDetailsFromLayoutCordinates(ref ws, ref tempLayout, true);

            if (toReformat == true)
            {
                ReFormatLayout(tempLayout, ref ws);
            }
            return string.Empty;
        }

        /// <summary>
        /// Column counterpart of DeleteRowsFromTable, with the same checks and return values. Only
        /// the layout's actual rows are deleted, not whole sheet columns, and the global
        /// placeholder cells are moved first when the deletion reaches the table's end.
        /// </summary>
        public string DeleteColumnsFromTable(int colCount, ref Worksheet ws, int row, string column, bool toReformat)
        {
            List<LayoutDetails> layouts = GetLayoutDetailsFromSheet(ws.Name, true);
            LayoutDetails tempLayout = GetLayoutForCell(column, row, ref layouts);
            if (tempLayout.TablePlaceholder.StartCol == tempLayout.TablePlaceholder.EndCol)
            {
                return "Table placeholder must have atleast 1 column";
            }
            // For example, with table columns E to H, column G and colCount 3 give 7 + 3 - 8 = 2,
            // one column past the end.
            if ((column.Asc() + colCount - tempLayout.TablePlaceholder.EndCol.Asc()) > 1)
            {

                return "Number of columns entered exceeding the column boundary by " + (column.Asc() + colCount - tempLayout.TablePlaceholder.EndCol.Asc() - 1);
            }
            if ((column.Asc() + colCount - tempLayout.TablePlaceholder.EndCol.Asc()) == 1 && column == tempLayout.TablePlaceholder.StartCol)
            {
                return "Table-placeholder must have atleast one colum";
            }
            int actStCol = tempLayout.GetActualStartCol().Asc();
            int actEndCol = tempLayout.GetActualEndCol().Asc();
            int actStRow = tempLayout.GetActualStartRow();
            int actEndRow = tempLayout.GetActualEndRow();

            List<Placeholder> gPlaceHolders = tempLayout.GlobalPlaceholders();
            if (gPlaceHolders.Count > 0)
            {
                // Only when the deleted columns end exactly at the table's last column, which
                // holds the global placeholders.
                if ((column.Asc() + colCount - tempLayout.TablePlaceholder.EndCol.Asc()) == 1)
                {
                    for (int incInd = 0; incInd < colCount; incInd++)
                    {
                        // For each deleted column, the global rows lose the cell at column - 1 and
                        // gain a blank one past the table end. The cells from column through one
                        // past the table end move one column left, and the cells further right
                        // keep their place.
                        Range cellToMove = ((Microsoft.Office.Interop.Excel._Worksheet)ws).Range[(column.Asc() - 1).Chr() + tempLayout.StartRow, (column.Asc() - 1).Chr() + (tempLayout.StartRow + gPlaceHolders.Count - 1)];
                        
                        cellToMove.Delete(XlDeleteShiftDirection.xlShiftToLeft);
                        cellToMove = ((Microsoft.Office.Interop.Excel._Worksheet)ws).Range[(tempLayout.TablePlaceholder.EndCol.Asc() + 1).Chr() + tempLayout.StartRow, (tempLayout.TablePlaceholder.EndCol.Asc() + 1).Chr() + (tempLayout.StartRow + gPlaceHolders.Count - 1)];
                        cellToMove.Insert(XlInsertShiftDirection.xlShiftToRight, false);
                    }
                }
            }

            // Deleting with shift left pulls the cells right of the layout leftward on these rows;
            // inserting the same cells at the layout's actual end column pushes them back, so only
            // the layout's own cells move.
            for (int i = 0; i < colCount; i++)
            {
                Range cellToDelete = ((Microsoft.Office.Interop.Excel._Worksheet)ws).Range[column + tempLayout.GetActualStartRow(), column + tempLayout.GetActualEndRow()];
                cellToDelete.Delete(XlDeleteShiftDirection.xlShiftToLeft);
                cellToDelete = ((Microsoft.Office.Interop.Excel._Worksheet)ws).Range[tempLayout.GetActualEndCol() + tempLayout.GetActualStartRow(), tempLayout.GetActualEndCol() + tempLayout.GetActualEndRow()];
                cellToDelete.Insert(XlInsertShiftDirection.xlShiftToRight);
            }

            // For example, L with colCount 2 becomes J.
            tempLayout.EndCol = (tempLayout.EndCol.Asc() - colCount).Chr();

            GetLayoutDetailsFromLayoutCordinates(ref ws, ref tempLayout, true);

            if (toReformat == true)
            {
                ReFormatLayout(tempLayout, ref ws);
            }
            return string.Empty;
        }

        /// <summary>
        /// Deletes the placeholder under the active cell of the active sheet and returns a message
        /// for every outcome. That message is a prompt when the cell lies outside any layout or
        /// placeholder, the text from ValidatePlaceholderToDelete when it refuses, an error for an
        /// unknown orientation, or a success message. Unlike the table methods, success is not an
        /// empty string.
        /// </summary>
        public string DeletePlaceholderFromLayout()
        {
            Worksheet currWs = CommonData._WORKBOOK.ActiveSheet as Worksheet;
            Range activeCell = CommonData._WORKBOOK.Application.ActiveCell;

            List<LayoutDetails> layouts = GetLayoutDetailsFromSheet(currWs.Name, true);
            LayoutDetails tempLayout = GetLayoutForCell((activeCell.Column).Chr(), activeCell.Row, ref layouts);  
            if (tempLayout == null)
                return "Select a placeholder inside a layout to delete";

            //check whether its a place holder or table and return false if it is not.
            Placeholder tempPlaceHolder = GetPlaceholderForCell((activeCell.Column).Chr(), activeCell.Row, ref tempLayout);
            if (tempPlaceHolder == null)
                return "Select a placeholder inside a layout to delete";

            // An empty string from the validation lets the deletion go on; any other text is
            // returned to the caller.
            string validateString = tempLayout.ValidatePlaceholderToDelete(tempPlaceHolder.PlaceholderId, tempLayout.GetPlaceholderRegion(tempPlaceHolder));

            if (validateString != string.Empty)
                return validateString;

            // "#PRIM#" and "#DOM#" tags are cleaned up before their cells go.
            if (tempPlaceHolder.PlaceholderId == "#PRIM#")
            {
                tempLayout.ClearPrimaryTagPlaceholder(tempPlaceHolder, ref currWs);
            }
            else if (tempPlaceHolder.PlaceholderId == "#DOM#")
            {
                tempLayout.UpdateDomainTagPlaceholder(tempPlaceHolder, ref currWs, false); ;
            }
            
            // Vertical: the active cell's column across the layout's actual rows.
            if (tempLayout.IsPlaceholderVertical(tempPlaceHolder))
            {
                Range plcCell = ((Microsoft.Office.Interop.Excel._Worksheet)currWs).Range[(activeCell.Column).Chr() + tempLayout.GetActualStartRow(), (activeCell.Column).Chr() + tempLayout.GetActualEndRow()];
                // For the column just left of the table, its top-area cells, from StartRow to two
                // rows above the table start, are first copied one column left and cleared, the
                // reverse of the copy AddPlaceholderToLayout makes.
                if ((plcCell.Column).Chr() == ((tempLayout.TablePlaceholder.StartCol.Asc()) - 1).Chr())
                {
                    string leftTopCol = ((tempLayout.TablePlaceholder.StartCol.Asc()) - 1).Chr();
                    string leftBottomCol = (leftTopCol.Asc() - 1).Chr();

                    Range cellToCopy = ((Microsoft.Office.Interop.Excel._Worksheet)currWs).Range[leftTopCol + tempLayout.StartRow, leftTopCol + (tempLayout.TablePlaceholder.StartRow - 2)];
                    Range cellToPaste = ((Microsoft.Office.Interop.Excel._Worksheet)currWs).Range[leftBottomCol + tempLayout.StartRow, leftBottomCol + (tempLayout.TablePlaceholder.StartRow - 2)];
                    cellToCopy.Copy(cellToPaste);
                    cellToCopy.Clear();
                }
                // The delete pulls the cells right of the layout leftward on these rows; the
                // insert at the layout's actual end column pushes them back, so only the layout's
                // own cells shift.
                plcCell.Delete(XlDeleteShiftDirection.xlShiftToLeft);

                Range cellToInsert = ((Microsoft.Office.Interop.Excel._Worksheet)currWs).Range[tempLayout.GetActualEndCol() + tempLayout.GetActualStartRow(), tempLayout.GetActualEndCol() + tempLayout.GetActualEndRow()];
                cellToInsert.Insert(XlInsertShiftDirection.xlShiftToRight);

                tempLayout.EndCol = (tempLayout.EndCol.Asc() - 1).Chr();
                GetLayoutDetailsFromLayoutCordinates(ref currWs, ref tempLayout, true);//update the current tempLayout coordinates.
            } 
            else if (tempLayout.IsPlaceholderHorizontal(tempPlaceHolder) || tempLayout.IsPlaceholderGlobal(tempPlaceHolder))
            {
                // Horizontal or global: the active cell's whole sheet row is deleted, so layouts
                // beside this one lose that row too.
                Range plcCell = ((Microsoft.Office.Interop.Excel._Worksheet)currWs).Range[tempLayout.GetActualStartCol() + activeCell.Row, tempLayout.GetActualEndCol() + activeCell.Row].EntireRow;
                plcCell.Delete(XlDeleteShiftDirection.xlShiftUp);
                tempLayout.EndRow = tempLayout.EndRow - 1;

                GetLayoutDetailsFromLayoutCordinates(ref currWs, ref tempLayout, true);//update the current tempLayout coordinates.
            }
            else
            {
                return "Invalid region in the layout to delete placeholder";
            }

            return "Placeholder deleted successfully";
        }

        //------------------------------------------------------------------------------------------
        //get the workbook and layout deatil info from excel-sheets
        public List<LayoutDetails> GetLayoutDetailsFromSheet(string sheetName, bool getPlaceholders)
        {
            // Reads every layout on the named sheet, with or without placeholders. A sheet lookup
            // that throws gives an empty list at once, with no retry. Any other failure is logged
            // with the sheet name, a collection is forced, and the read is tried again, up to five
            // attempts in all; after the fifth failure the last error is rethrown.
            int crntRetry = 0;
            Exception lastError = null;

            while (crntRetry < 5)
            {
                try
                {
                    Worksheet currWs = null;
                    try
                    {
                        currWs = (CommonData._WORKBOOK.Sheets[sheetName] as Worksheet);
                    }
                    catch { /*SheetName might not exist*/return new List<LayoutDetails>(); }

                    // SearchSheet gives bounds only; each layout object is then filled in by
                    // GetLayoutDetailsFromLayoutCordinates.
                    List<LayoutDetails> lytDetails = SearchSheet(ref currWs);
                    for (int i = 0; i < lytDetails.Count; i++)
                    {
                        LayoutDetails tmpLyt = lytDetails[i];
                        this.GetLayoutDetailsFromLayoutCordinates(ref currWs, ref tmpLyt, getPlaceholders);//get info for en en layout.
                    }
                    return lytDetails;
                }
                catch (Exception ex)
                {
                    // The logged exception bundles the message, stack trace and sheet name;
                    // CommonData.GcCollect runs before the next attempt.
                    lastError = ex;
                    CommonData.GcCollect();
                    Exception newEx = new Exception(ex.Message + ex.StackTrace + " SheetName:" + sheetName);
                    ApplicationLog.WriteLog(newEx);
                }
                crntRetry += 1;
            }

            if (lastError == null)
            {
                throw new Exception("layoutdetailfromsheet");
            }
            else
            {
                throw lastError;
            }
        }

        /// <summary>
        /// Same steps, retries and errors as GetLayoutDetailsFromSheet.
        /// </summary>
        public List<LayoutDetails> GetLayoutDetailsFromSheetForUpdate(string sheetName, bool getPlaceholders)
        {
            int crntRetry = 0;
            Exception lastError = null;

            while (crntRetry < 5)
            {
                try
                {
                    Worksheet currWs = null;
                    try
                    {
                        currWs = (CommonData._WORKBOOK.Sheets[sheetName] as Worksheet);
                    }
                    catch { /*SheetName might not exist*/return new List<LayoutDetails>(); }

                    List<LayoutDetails> lytDetails = SearchSheet(ref currWs);
                    for (int i = 0; i < lytDetails.Count; i++)
                    {
                        LayoutDetails tmpLyt = lytDetails[i];
                        this.GetLayoutDetailsFromLayoutCordinates(ref currWs, ref tmpLyt, getPlaceholders);//get info for en en layout.
                    }
                    return lytDetails;
                }
                catch (Exception ex)
                {
                    lastError = ex;
                    CommonData.GcCollect();
                    Exception newEx = new Exception(ex.Message + ex.StackTrace + " SheetName:" + sheetName);
                    ApplicationLog.WriteLog(newEx);
                }
                crntRetry += 1;
            }

            if (lastError == null)
            {
                throw new Exception("layoutdetailfromsheet");
            }
            else
            {
                throw lastError;
            }
        }

        /// <summary>
        /// Reads all layouts without placeholders, then re-reads with placeholders only those whose
        /// LayoutIndex equals lytIndex and returns them; no match gives an empty list.
        /// </summary>
        public List<LayoutDetails> GetRelatedLayoutDetails(string sheetName, int lytIndex)
        {
            Worksheet currWs = (CommonData._WORKBOOK.Sheets[sheetName] as Worksheet);
            List<LayoutDetails> tempDetails = new List<LayoutDetails>();
            List<LayoutDetails> lytDetails = null;

            lytDetails = GetLayoutDetailsFromSheet(sheetName, false);
            for (int i = 0; i < lytDetails.Count; i++)
            {
                LayoutDetails tmpLyt = lytDetails[i];
                if (tmpLyt.LayoutIndex == lytIndex)
                {
                    this.GetLayoutDetailsFromLayoutCordinates(ref currWs, ref tmpLyt, true);//get info for en en layout.
                    tempDetails.Add(tmpLyt);
                }
            }
            return tempDetails;
        }

        //each layout is identified by this function is written there.
        private List<LayoutDetails> SearchSheet(ref Worksheet currWs)
        {
            // Searches visible sheets only; any other sheet gives an empty list, since the else
            // branch loops over a list that is still empty. Each frame found is trimmed by one row
            // or column on every side, because the markers lie outside the layout: markers at C5,
            // K5 and C30 give StartCol D, EndCol J, StartRow 6 and EndRow 29.
            try
            {
                List<LayoutDetails> lytDetails = new List<LayoutDetails>();
                if (currWs.Visible == XlSheetVisibility.xlSheetVisible)
                {
                    lytDetails = FindItemsOnSheet_V2(ref currWs);
                    for(int i = 0;i<lytDetails.Count;i++)
                    {
                        lytDetails[i].StartRow = lytDetails[i].StartRow + 1;
                        lytDetails[i].EndRow = lytDetails[i].EndRow -1;
                        lytDetails[i].StartCol = (lytDetails[i].StartCol.Asc() + 1).Chr();
                        lytDetails[i].EndCol = (lytDetails[i].EndCol.Asc() - 1).Chr();
                    }
                    return lytDetails;
                }
                else
                {
                    for (int i = 0; i < lytDetails.Count; i++)
                    {
                        lytDetails[i].StartRow = lytDetails[i].StartRow + 1;
                        lytDetails[i].EndRow = lytDetails[i].EndRow - 1;
                        lytDetails[i].StartCol = (lytDetails[i].StartCol.Asc() + 1).Chr();
                        lytDetails[i].EndCol = (lytDetails[i].EndCol.Asc() - 1).Chr();
                    }
                    return lytDetails;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Scans column C from row 1 down to the used range's row count. Each "#LAYOUTSCSR#" starts
        /// a new layout at that row in column C and searches the same row, columns 4 to 200, for
        /// "#LAYOUTECSR#" to set EndCol; if none is found, EndCol stays unset. Each "#LAYOUTSCER#"
        /// sets the EndRow of the latest layout. After a bottom marker, empty C cells are counted
        /// until the next start marker resets the count, and the twentieth one ends the scan.
        /// </summary>
        public List<LayoutDetails> FindItemsOnSheet_V2(ref Worksheet currWs)
        {
            List<LayoutDetails> lytDetails = new List<LayoutDetails>();
            bool stCheck = false;
            int emptyCount = 0;
            // The whole column part is read in one call; get_Value on a multi-cell range gives a
            // 1-based two-dimensional array, hence the (cntr, 1) indexing from 1.
            System.Array sourceArray = ((Microsoft.Office.Interop.Excel._Worksheet)currWs).Range["C1", ("C" + currWs.UsedRange.Rows.Count)].get_Value(System.Reflection.Missing.Value);
            if (sourceArray != null)
            {
                for (int cntr = 1; cntr <= sourceArray.GetUpperBound(0); cntr++)
                {
                    if (Convert.ToString(sourceArray.GetValue(cntr, 1)) == "#LAYOUTSCSR#")
                    {
                        lytDetails.Add(new LayoutDetails() { StartCol = "C", StartRow = cntr });
                        stCheck = false;
                        emptyCount = 0;
                        int ctrCol = 4;
                        while (ctrCol <= 200)
                        {
                            if (Convert.ToString(((Microsoft.Office.Interop.Excel._Worksheet)currWs).Range[ctrCol.Chr() + cntr].Value2) == "#LAYOUTECSR#")
                            {
                                lytDetails[lytDetails.Count - 1].EndCol = ctrCol.Chr();
                                break;
                            }
                            ctrCol += 1;
                        }
                    }
                    else
                    {
                        if (Convert.ToString(sourceArray.GetValue(cntr, 1)) == "#LAYOUTSCER#")
                        {
                            lytDetails[lytDetails.Count - 1].EndRow = cntr;
                            stCheck = true;
                        }
                    }
                    
                    
                    // Non-empty cells that are not markers do not reset emptyCount, so the 20
                    // empty cells need not be consecutive.
                    if (stCheck && String.IsNullOrEmpty(Convert.ToString(((Microsoft.Office.Interop.Excel._Worksheet)currWs).Range["C" + cntr].Value2)))
                    {
                        emptyCount += 1;
                        if (emptyCount == 20)
                        {
                            break;
                        }
                    }
                }
            }
            return lytDetails;
            
        }
        /// <summary>
        /// Returns the address of every cell whose formula text equals item exactly, as "column
        /// letter:row" strings such as "C:12". The sheet is selected first, with one retry and any
        /// errors ignored.
        /// </summary>
        public List<string> FindItemsOnSheet(string item, ref Worksheet currWs)
        {
            List<string> items = new List<string>();
            try
            {
                currWs.Select(Type.Missing);
            }
            catch
            {
                try
                {
                    currWs.Select(Type.Missing);
                }
                catch
                {
                }
            }
            // Searches over formulas, whole-cell and case-sensitive, by columns, after A1; Excel
            // starts after the given cell, so A1 is checked last.
            Microsoft.Office.Interop.Excel.Range firstFind = currWs.Cells.Find(item,
                                                                                currWs.Cells[1, 1],
                                                                                Microsoft.Office.Interop.Excel.XlFindLookIn.xlFormulas,
                                                                                Microsoft.Office.Interop.Excel.XlLookAt.xlWhole,
                                                                                Microsoft.Office.Interop.Excel.XlSearchOrder.xlByColumns,
                                                                                Microsoft.Office.Interop.Excel.XlSearchDirection.xlNext,
                                                                                true);

            if (firstFind != null)
            {
                string firstAddress = firstFind.get_Address(true, true, Microsoft.Office.Interop.Excel.XlReferenceStyle.xlA1);
                items.Add((firstFind.Column).Chr() + ":" + firstFind.Row);

                firstFind = currWs.Cells.FindNext(firstFind);
                if (firstFind != null)
                {
                    string currAddress = firstFind.get_Address(true, true, Microsoft.Office.Interop.Excel.XlReferenceStyle.xlA1);
                    // FindNext wraps around, so the loop stops when it comes back to the first
                    // address found.
                    while (currAddress.Equals(firstAddress) == false)
                    {
                        items.Add((firstFind.Column).Chr() + ":" + firstFind.Row);
                        firstFind = currWs.Cells.FindNext(firstFind);
                        currAddress = firstFind.get_Address(true, true, Microsoft.Office.Interop.Excel.XlReferenceStyle.xlA1);
                    }
                }
            }
            return items;
        }

        //------------------------------------------------------------------------------------------
        //layout level operations

        public bool DeleteLayoutFromSheet(LayoutDetails lytDet, string sheetName)
        {
            // Clears the layout's area grown outward, wiping values, borders, fill and font
            // colour, and always returns true.
            Worksheet ws = CommonData._WORKBOOK.Sheets[sheetName] as Worksheet;

            
            // From four rows above StartRow and three columns left of StartCol to one row and one
            // column past the end: a layout at D6:J29 clears A2:K30, taking the frame markers and
            // ids with it.
            int actStRow = lytDet.StartRow - 4;
            int actEndRow = lytDet.EndRow + 1;
            string actCol = (lytDet.StartCol.Asc() - 3).Chr();
            string endCol = (lytDet.EndCol.Asc() + 1).Chr();

            Range tempRange = ws.Range[actCol + actStRow, endCol + actEndRow];
            tempRange.Clear();
            tempRange.Borders.LineStyle = XlLineStyle.xlLineStyleNone;
            tempRange.Interior.ColorIndex = ExcelColor2003.White;
            tempRange.Font.Color = System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.FromArgb(0, 0, 0));
           
            return true;
        }

        /// <summary>
        /// Fills tmpLyt from the sheet: its stored information and axis string first, then, when
        /// getPlaceholders is true, the table placeholder's bounds and one Placeholder for each id
        /// found in the reference row and reference column. Retries up to five times with a forced
        /// collection after each failure, logging and rethrowing only the last error.
        /// </summary>
        public void GetLayoutDetailsFromLayoutCordinates(ref Worksheet currWs, ref LayoutDetails tmpLyt, bool getPlaceholders)
        {
            int crntRetry = 0;
            Exception lastError = null;

            while (crntRetry < 5)
            {
                try
                {
                    string sheetName = currWs.Name;
                    tmpLyt.ReadLayoutInformation(ref currWs);
                    tmpLyt.ReadAxisStr(currWs);

                    // Cleared on every read, so a layout read with getPlaceholders false has an
                    // empty list.
                    tmpLyt.Placeholders = new List<Placeholder>();
                    //----------------------------------------------------------------------------------------------------
                    //next get all the placeholders in the layout.
                    if (getPlaceholders)
                    {
                        string refCol = tmpLyt.GetReferenceCol();
                        int refRow = tmpLyt.GetReferenceRow();

                        // tCell1 is the reference column over the layout's rows and holds the ids
                        // of row placeholders; tCell2 is the reference row over its columns and
                        // holds the ids of column placeholders.
                        Range tCell1 = ((Microsoft.Office.Interop.Excel._Worksheet)currWs).Range[refCol + tmpLyt.StartRow, refCol + tmpLyt.EndRow];
                        Range tCell2 = ((Microsoft.Office.Interop.Excel._Worksheet)currWs).Range[tmpLyt.StartCol + refRow, tmpLyt.EndCol + refRow];

                        System.Array hrzCellVal = CommonData.ReadAllValues(tCell2);
                        System.Array verCellVal = CommonData.ReadAllValues(tCell1);

                        bool atStart = true;
                        // The first empty cell in the reference row, after the left tags, is the
                        // table's first column: the table placeholder stores StartCol + i one
                        // column less, at StartCol + i - 1. "#TABLE#" at position i puts the
                        // table's end column at StartCol + i - 2, one left of the marker. For
                        // example, with StartCol D (4) and "#TABLE#" at i = 5, the marker is in H
                        // and the table ends in G.
                        for (int i = 1; i <= hrzCellVal.Length; i++)
                        {
                            object tempObjct = hrzCellVal.GetValue(1, i);
                            if (tempObjct == null && atStart)
                            {
                                atStart = false;
                                tmpLyt.TablePlaceholder.StartCol = (tmpLyt.StartCol.Asc()+i).Chr();
                            }
                            if ((tempObjct != null) && (tempObjct.ToString() == "#TABLE#"))
                            {
                                tmpLyt.TablePlaceholder.EndCol = (tmpLyt.StartCol.Asc() + i - 2).Chr();
                                break;
                            }
                        }

                        atStart = true;
                        // For example, with StartRow 6 and "#TABLE#" at i = 4 (row 9) and i = 12
                        // (row 17), the table runs from row 10 to row 16.
                        for (int i = 1; i <= verCellVal.Length; i++)
                        {
                            object tempObjct = verCellVal.GetValue(i, 1);
                            if ((tempObjct != null) && (tempObjct.ToString() == "#TABLE#"))
                            {
                                if (atStart == true)
                                {
                                    tmpLyt.TablePlaceholder.StartRow = (tmpLyt.StartRow + i);
                                    atStart = false;
                                }
                                else
                                {
                                    tmpLyt.TablePlaceholder.EndRow = (tmpLyt.StartRow + i - 2);
                                    break;
                                }
                            }
                        }

                        // Every other non-empty id in the reference row becomes a placeholder in
                        // its own column, spanning the table's rows, whether it lies left or right
                        // of the table.
                        for (int cInd = 1; cInd <= hrzCellVal.Length; cInd++)
                        {
                            object tempObjct = hrzCellVal.GetValue(1, cInd);
                            if ((tempObjct != null) && (tempObjct.ToString() != "#TABLE#"))
                            {
                                Placeholder tmpplc = new Placeholder();
                                tmpplc.PlaceholderId = tempObjct.ToString();
                                // "#PRIM#" is marked primary and given Table mode.
                                if (tmpplc.PlaceholderId == "#PRIM#")
                                {
                                    tmpplc.Primary = "Yes";
                                    tmpplc.PlaceholderMode = Placeholder.PlaceholderModes.Table;
                                }
                                if (tmpplc.PlaceholderId == PlaceholderType.Hyperlink)
                                {
                                    tmpplc.PhType = "RtLtHlk";
                                }
                                tmpplc.StartCol = (tmpLyt.StartCol.Asc() + cInd - 1).Chr();
                                tmpplc.EndCol = tmpplc.StartCol;
                                tmpplc.StartRow = tmpLyt.TablePlaceholder.StartRow;
                                tmpplc.EndRow = tmpLyt.TablePlaceholder.EndRow;
                                // TextBox.Target is the row just above the table.
                                tmpplc.TextBox.Target = tmpplc.StartRow - 1;
                                // The tag is the cell in the top domain row of that column;
                                // Convert.ToString turns an empty cell into "", so
                                // bIsPlaceHolderTagged is false there.
                                string tag = Convert.ToString(currWs.Range[tmpplc.StartCol + tmpLyt.GetTopDomainRow()].Value2);
                                tmpplc.bIsPlaceHolderTagged = tag != "";
                                // S_DimCom is checked before S_HycDimDom, so a tag holding both
                                // gets S_DimCom; a tag with neither gets null.
                                tmpplc.HyGrpTag = tag.Contains(DomainElement.S_DimCom) ? DomainElement.S_DimCom : tag.Contains(DomainElement.S_HycDimDom) ? DomainElement.S_HycDimDom : null;
                                if (tmpplc.PlaceholderId == "#DOM#")
                                {
                                    // The table id matches the list object name that
                                    // PrintLayoutToTheSheet gives the domain placeholder table.
                                    tmpplc.TableId = sheetName + "_" + CommonData._XMLTABS.DplTables.Name;
                                    tmpplc.PerType = Placeholder.GetPerType(currWs.Range[tmpplc.StartCol + tmpLyt.GetTopDomainRow()].Value2);
                                }
                                // Precedence comes from a priority comment on the placeholder's
                                // first cell, the cell SetPrecedenceForPlaceholder writes to.
                                Range tempCell = ((Microsoft.Office.Interop.Excel._Worksheet)currWs).Range[tmpplc.StartCol + tmpplc.StartRow, Type.Missing];
                                if (CommentData.HasPriorityComment(ref tempCell) == true)
                                {
                                    tmpplc.Precedence = true;
                                } else
                                {
                                    tmpplc.Precedence = false;
                                }
                                tmpLyt.Placeholders.Add(tmpplc);
                            }
                        }
                        // Every other non-empty id in the reference column becomes a placeholder
                        // on its own row.
                        for (int rInd = 1; rInd <= verCellVal.Length; rInd++)
                        {
                            object tempObjct = verCellVal.GetValue(rInd, 1);
                            if ((tempObjct != null) && (tempObjct.ToString() != "#TABLE#"))
                            {
                                Placeholder tmpplc = new Placeholder();
                                tmpplc.PlaceholderId = tempObjct.ToString();
                                if (tmpplc.PlaceholderId == "#PRIM#")
                                {
                                    tmpplc.Primary = "Yes";
                                    tmpplc.PlaceholderMode = Placeholder.PlaceholderModes.Table;
                                }
                                if (tmpplc.PlaceholderId == "#DOM#")
                                {
                                    tmpplc.TableId = sheetName + "_" + CommonData._XMLTABS.DplTables.Name;
                                    // For these, the period type comes from the left domain column
                                    // on the placeholder's row rather than from the top domain
                                    // row.
                                    tmpplc.PerType = Placeholder.GetPerType(currWs.Range[tmpLyt.GetLeftDomainCol() + (tmpLyt.StartRow + rInd - 1)].Value2);
                                }

                                // Global placeholders take only the table's end column and have no
                                // precedence read; the others span all the table's columns and
                                // read precedence from their first cell.
                                if (tmpLyt.IsPlaceholderGlobal(tmpplc))
                                {
                                    tmpplc.StartRow = tmpLyt.StartRow + rInd - 1;
                                    tmpplc.EndRow = tmpplc.StartRow;
                                    tmpplc.StartCol = tmpLyt.TablePlaceholder.EndCol;
                                    tmpplc.EndCol = tmpLyt.TablePlaceholder.EndCol;
                                }
                                else
                                {
                                    tmpplc.StartRow = tmpLyt.StartRow + rInd - 1;
                                    tmpplc.EndRow = tmpplc.StartRow;
                                    tmpplc.StartCol = tmpLyt.TablePlaceholder.StartCol;
                                    tmpplc.EndCol = tmpLyt.TablePlaceholder.EndCol;
                                    Range tempCell =  ((Microsoft.Office.Interop.Excel._Worksheet)currWs).Range[tmpplc.StartCol + tmpplc.StartRow, Type.Missing];
                                    if (CommentData.HasPriorityComment(ref tempCell) == true)
                                    {
                                        tmpplc.Precedence = true;
                                    }
                                    else
                                    {
                                        tmpplc.Precedence = false;
                                    }
                                }
                                // Target is the placeholder's own row, unlike the row above that
                                // column placeholders use.
                                tmpplc.TextBox.Target = tmpplc.StartRow;
                                tmpLyt.Placeholders.Add(tmpplc);
                            }
                        }
                        // Each placeholder is named by its region and its kind: "TopUNITSCALE" for the unit-scale row,
                        // "LeftSerialNumbers" for the serial-number column left of the table.
                        foreach (Placeholder plc in tmpLyt.Placeholders)
                        {
                            plc.PlaceholderName = tmpLyt.GetPlaceholderRegion(plc) + (plc.PlaceholderId == "#UN#" ? "Unit" : plc.PlaceholderId == "#SERIAL#" ? "SerialNumbers" : plc.PlaceholderId.Trim('#'));
                        }
                    }
                    return;
                }
                catch (Exception ex)
                {
                    // Failures are not logged on each attempt here; only the last one is logged,
                    // after the fifth failure.
                    lastError = ex;
                    CommonData.GcCollect();
                }
                crntRetry += 1;
            }

            if (lastError == null)
            {
                throw new Exception("layoutdetailfromlayoutcordinate");
            }
            else
            {
                ApplicationLog.WriteLog(lastError);
                throw lastError;
            }
        }

        /// <summary>
        /// Returns the first layout in list order whose actual bounds contain the cell, edges
        /// included, or null.
        /// </summary>
        public LayoutDetails GetLayoutForCell(string column, int row, ref List<LayoutDetails> layouts)
        {
            foreach (LayoutDetails tmpLyt in layouts)
            {
                if ((tmpLyt.GetActualStartRow() <= row) && (tmpLyt.GetActualEndRow() >= row))
                {
                    if ((tmpLyt.GetActualStartCol().Asc() <= column.Asc()) && (tmpLyt.GetActualEndCol().Asc() >= column.Asc()))
                    {
                        return tmpLyt;
                    }
                }
            }
            return null;

        }

        /// <summary>
        /// The table placeholder is checked first, so a cell inside the table returns it even if
        /// another placeholder also covers that cell; otherwise the first placeholder in list order
        /// containing the cell is returned, or null.
        /// </summary>
        public Placeholder GetPlaceholderForCell(string column, int row, ref LayoutDetails lytDetail)
        {
            if ((lytDetail.TablePlaceholder.StartRow <= row) && (lytDetail.TablePlaceholder.EndRow >= row))
            {
                if ((lytDetail.TablePlaceholder.StartCol.Asc() <= column.Asc()) && (lytDetail.TablePlaceholder.EndCol.Asc() >= column.Asc()))
                {
                    return lytDetail.TablePlaceholder;
                }
            }

            foreach (Placeholder tmpPlc in lytDetail.Placeholders)
            {
                if ((tmpPlc.StartRow <= row) && (tmpPlc.EndRow >= row))
                {
                    if ((tmpPlc.StartCol.Asc() <= column.Asc()) && (tmpPlc.EndCol.Asc() >= column.Asc()))
                    {
                        return tmpPlc;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Sets or removes the priority comment on the first cell of the placeholder under the
        /// active cell, the comment the reader later turns into Precedence. Returns a message for
        /// each outcome; for global placeholders the sheet is left unchanged.
        /// </summary>
        public string SetPrecedenceForPlaceholder(bool high)
        {
            Range activeCell = CommonData._WORKBOOK.Application.ActiveCell;
            Worksheet ws = activeCell.Worksheet;

            List<LayoutDetails> lytDetails = GetLayoutDetailsFromSheet(ws.Name, true);
            LayoutDetails tempDetail = GetLayoutForCell((activeCell.Column).Chr(), activeCell.Row, ref lytDetails);
            if (tempDetail == null)
                return "Select a placeholder inside a layout to set precedence";
            Placeholder tempPlc = GetPlaceholderForCell((activeCell.Column).Chr(), activeCell.Row, ref tempDetail);
            if (tempPlc == null)
                return "Select a placeholder inside a layout to set precedence";

            tempPlc.Precedence = high;
            if (tempDetail.IsPlaceholderGlobal(tempPlc))
            {
                return "The precedence of global-placeholder is lowest and cannot be set";
            }

            Range tempCell = ((Microsoft.Office.Interop.Excel._Worksheet)ws).Range[tempPlc.StartCol + tempPlc.StartRow, Type.Missing];
            if (tempPlc.Precedence == true)
            {
                CommentData.SetPriority(ref tempCell);
            }
            else
            {
                CommentData.RemovePriority(ref tempCell);
            }

            return "Precedence set successfully";
            
        }

        /// <summary>
        /// Returns "name start:end" for the first layout whose actual bounds, grown by one row and
        /// one column on every side, contain the cell, or an empty string. For example, a layout at
        /// D6:J29 catches any cell from C5 to K30.
        /// </summary>
        public string GetOverlappingLayout(string sheetName, int stRow, string stCol)
        {
            string retValue = string.Empty;

            List<LayoutDetails> tempLayouts = GetLayoutDetailsFromSheet(sheetName, false);
            foreach (LayoutDetails tmpLyt in tempLayouts)
            {
                if ((tmpLyt.GetActualStartRow() - 1 <= stRow) && (tmpLyt.GetActualEndRow() + 1 >= stRow))
                {
                    if ((tmpLyt.GetActualStartCol().Asc() - 1 <= stCol.Asc()) && (tmpLyt.GetActualEndCol().Asc() + 1 >= stCol.Asc()))
                    {
                        retValue = (tmpLyt.LayoutName + " " + tmpLyt.GetActualStartCol() + tmpLyt.GetActualStartRow() + ":" + tmpLyt.GetActualEndCol() + tmpLyt.GetActualEndRow());
                        return retValue;
                    }
                }
            }
            return retValue;
        }

        /// <summary>
        /// Returns a comma-separated list of column letters for strTag "Date" or "Dimension", and
        /// an empty string for any other tag.
        /// </summary>
        public string GetLayoutPartialColumns(ref Worksheet currWs, ref LayoutDetails lyt,string strTag)
        {
            string strRetValue = string.Empty;

            // "Date": the company placeholder's column when GroupCompanyEditor reports one,
            // otherwise the layout's EndCol.
            if (strTag == "Date")
            {
                GroupCompanyEditor.IsComapanyPlaceholderPresent(lyt, currWs,out strRetValue);
                if (strRetValue == String.Empty)
                {
                    strRetValue = lyt.EndCol; 
                }
            }
            else if(strTag == "Dimension")
            {
                int tRwByDM = 0;
                string strAllCols = string.Empty;
                string strUniqueVals = string.Empty;
                GroupCompanyEditor.IsComapanyPlaceholderPresent(lyt, currWs, out strAllCols);
                // The loop keeps the last "#STDT#" among the top placeholders; tRwByDM stays 0
                // when there is none.
                foreach (Placeholder plc in lyt.TopPlaceholders())
                {
                    if (plc.PlaceholderId == "#STDT#")
                    {
                        tRwByDM = plc.StartRow;
                    }

                }
                if (tRwByDM != 0)
                {
                    // A column is listed when both its "#STDT#" cell and the cell below are filled
                    // and that pair is new. For example, pairs (A,X), (A,X), (A,Y) in E, F and G
                    // give "E,G". Seen pairs are matched with Contains on the joined text.
                    for (int tlC = lyt.TablePlaceholder.StartCol.Asc(); tlC <= lyt.TablePlaceholder.EndCol.Asc(); tlC++)
                    {
                        string DMVal = Convert.ToString(((Microsoft.Office.Interop.Excel._Worksheet)currWs).Range[tlC.Chr() + tRwByDM].Value2);
                        string DMValBlw = Convert.ToString(((Microsoft.Office.Interop.Excel._Worksheet)currWs).Range[tlC.Chr() + (tRwByDM + 1)].Value2);
                        if (!string.IsNullOrEmpty(DMVal) && !string.IsNullOrEmpty(DMValBlw))
                        {
                            if (strUniqueVals.Contains(DMVal + DMValBlw) == false)
                            {
                                strRetValue = strRetValue + "," + tlC.Chr();
                                strUniqueVals = strUniqueVals + "," + DMVal + DMValBlw;
                            }
                        }
                        // At the company column, when it is not the table's first column, the seen
                        // pairs are reset to that column's pair alone and the column is listed
                        // too.
                        if (strAllCols != string.Empty && strAllCols != lyt.TablePlaceholder.StartCol)
                        {
                            if (tlC.Chr() == strAllCols)
                            {
                                strUniqueVals = string.Empty;
                                strRetValue = strRetValue + "," + tlC.Chr();
                                strUniqueVals = strUniqueVals + "," + DMVal + DMValBlw;
                            }
                        }
                    }
                    strRetValue = strRetValue.TrimStart(',');
                }
                // When nothing was listed, falls back to the table's first column, plus the
                // company column when there is one.
                if (strRetValue == string.Empty)
                {
                    if (strAllCols != string.Empty)
                    {
                        strRetValue = lyt.TablePlaceholder.StartCol + "," + strAllCols;
                    }
                    else
                    {
                        strRetValue = lyt.TablePlaceholder.StartCol;
                    }
                }

            }


            return strRetValue;
        }
        //------------------------------------------------------------------------------------------
        // Placeholder level operations
        public void DeletePlaceholderFromLayout(ref Worksheet curWs, ref LayoutDetails lytDet, ref Placeholder plc)
        {
            // Deletes plc's cells, then re-reads lytDet. A horizontal placeholder loses its whole
            // sheet row. A vertical one loses its column over the layout's rows. When that column
            // is just left of the table, the part from StartRow to two rows above plc.StartRow is
            // kept, and with top placeholders present the block to its right is cut and pasted one
            // column left. Other orientations delete nothing, and the bounds are not changed
            // before the re-read.
            LayoutEditorBL LEBL = new LayoutEditorBL();

            if (lytDet.IsPlaceholderHorizontal(plc) == true)//plcCell.Orientation == bottom or orientation == top
            {
                ((Microsoft.Office.Interop.Excel._Worksheet)curWs).Range[plc.StartCol + plc.StartRow].EntireRow.Delete(Microsoft.Office.Interop.Excel.XlDeleteShiftDirection.xlShiftUp);
            }
            else if (lytDet.IsPlaceholderVertical(plc) == true)//plcCell.Orientation == left or orientation == right
            {
                if ((plc.StartCol.Asc() + 1 == lytDet.TablePlaceholder.StartCol.Asc()))
                {
                    ((Microsoft.Office.Interop.Excel._Worksheet)curWs).Range[plc.StartCol + lytDet.GetActualStartRow(), plc.StartCol + (lytDet.StartRow - 1)].Delete(Microsoft.Office.Interop.Excel.XlDeleteShiftDirection.xlShiftToLeft);
                    ((Microsoft.Office.Interop.Excel._Worksheet)curWs).Range[plc.StartCol + (plc.StartRow - 1), plc.StartCol + lytDet.GetActualEndRow()].Delete(Microsoft.Office.Interop.Excel.XlDeleteShiftDirection.xlShiftToLeft);
                    if (lytDet.TopPlaceholders().Count > 0)
                    {
                        Range cellToCopy = ((Microsoft.Office.Interop.Excel._Worksheet)curWs).Range[plc.StartCol + lytDet.StartRow, (lytDet.GetActualEndCol()) + (lytDet.TablePlaceholder.StartRow - 2)].Cut() as Microsoft.Office.Interop.Excel.Range;
                        Range cellToPaste = ((Microsoft.Office.Interop.Excel._Worksheet)curWs).Range[(plc.StartCol.Asc() - 1).Chr() + lytDet.StartRow, (lytDet.GetActualEndCol().Asc() - 1).Chr() + (lytDet.TablePlaceholder.StartRow - 2)];
                        ((Microsoft.Office.Interop.Excel._Worksheet)curWs).Paste(cellToPaste, false);
                    }
                }
                else
                {
                    ((Microsoft.Office.Interop.Excel._Worksheet)curWs).Range[plc.StartCol + lytDet.GetActualStartRow(), plc.EndCol + lytDet.GetActualEndRow()].Delete(Microsoft.Office.Interop.Excel.XlDeleteShiftDirection.xlShiftToLeft);
                }
            }
            

            // A fresh instance, which behaves the same as this one.
            LEBL.GetLayoutDetailsFromLayoutCordinates(ref curWs, ref lytDet, true);
        }

        //------------------------------------------------------------------------------------------
        public Range GetTableRngForElement(Worksheet ws, LayoutDetails lyt, string elementTagID)
        {
            // Returns the table cells of the primary element whose id equals elementTagID. When
            // "#PRIM#" is vertical, it reads the table's rows at the table's first column and
            // returns a full table row. Otherwise it reads along the table's first row and returns
            // a full table column. Null when lyt is null or no element matches.
            Range elementRange = null;
            if (lyt != null)
            {
                Placeholder plcPrim = lyt.Placeholders.Find(p => p.PlaceholderId == "#PRIM#");
                if (lyt.IsPlaceholderVertical(plcPrim))
                {
                    PrimaryElement elTemp = null;
                    for (int rInd = lyt.TablePlaceholder.StartRow; rInd <= lyt.TablePlaceholder.EndRow; rInd++)
                    {
                        elTemp = GetPlaceholderValue.GetPrimaryElementForCell(lyt.TablePlaceholder.StartCol, rInd, ref ws, ref lyt, plcPrim, true);
                        if (elTemp.ElHref.ElementId() == elementTagID)
                        {
                            elementRange = ((Microsoft.Office.Interop.Excel._Worksheet)ws).Range[lyt.TablePlaceholder.StartCol + rInd, lyt.TablePlaceholder.EndCol + rInd];
                            break;
                        }
                    }
                }
                else
                {
                    PrimaryElement elTemp = null;
                    int cInd = lyt.TablePlaceholder.StartCol.Asc();
                    for (; cInd <= lyt.TablePlaceholder.EndCol.Asc(); cInd++)
                    {
                        elTemp = GetPlaceholderValue.GetPrimaryElementForCell(cInd.Chr(), lyt.TablePlaceholder.StartRow, ref ws, ref lyt, plcPrim, true);
                        if (elTemp.ElHref.ElementId() == elementTagID)
                        {
                            elementRange = ((Microsoft.Office.Interop.Excel._Worksheet)ws).Range[cInd.Chr() + lyt.TablePlaceholder.StartRow, cInd.Chr() + lyt.TablePlaceholder.EndRow];
                            break;
                        }
                    }
                }
            }
            return elementRange;
        }

        /// <summary>
        /// Returns the label cells of the matching primary element from the "#PRMUSRLBL#"
        /// placeholder. When "#PRIM#" is vertical, that is one cell on the matching row; otherwise
        /// it is the label rows of the matching column. Null when lyt is null, there is no label
        /// placeholder, or nothing matches.
        /// </summary>
        public Range GetLabelRngForElement(Worksheet ws, LayoutDetails lyt, string elementTagID)
        {
            Range elementRange = null;
            if (lyt != null)
            {
                Placeholder plcCBB = lyt.Placeholders.Find(p => p.PlaceholderId == "#PRIM#");
                Placeholder plcLbl = lyt.Placeholders.Find(p => p.PlaceholderId == "#PRMUSRLBL#");
                //plcCBB.Orientation == Vertical
                if (lyt.IsPlaceholderVertical(plcCBB) && (plcLbl != null))
                {
                    for (int cInd = plcCBB.StartRow; cInd <= plcCBB.EndRow; cInd++)
                    {
                        PrimaryElement elTemp = GetPlaceholderValue.GetPrimaryElementForCell(plcLbl.StartCol, cInd, ref ws, ref lyt, plcLbl, true);
                        if (elTemp.ElHref.ElementId() == elementTagID)
                        {
                            elementRange = ((Microsoft.Office.Interop.Excel._Worksheet)ws).Range[plcLbl.StartCol + cInd, plcLbl.StartCol + cInd];
                            break;
                        }
                    }
                }
                else
                {
                    if (plcLbl != null)
                    {
                        for (int cInd = plcCBB.StartCol.Asc(); cInd <= plcCBB.EndCol.Asc(); cInd++)
                        {
                            PrimaryElement elTemp = GetPlaceholderValue.GetPrimaryElementForCell(cInd.Chr(), plcLbl.StartRow, ref ws, ref lyt, plcLbl, true);
                            if (elTemp.ElHref.ElementId() == elementTagID)
                            {
                                elementRange = ((Microsoft.Office.Interop.Excel._Worksheet)ws).Range[cInd.Chr() + plcLbl.StartRow, cInd.Chr() + plcLbl.EndRow];
                                break;
                            }
                        }
                    }
                }
            }
            return elementRange;
        }

        /// <summary>
        /// Same search as GetLabelRngForElement, over the "#SERIAL#" placeholder instead of the
        /// label one.
        /// </summary>
        public Range GetNoteNumberRngForElement(Worksheet ws, LayoutDetails lyt, string elementTagID)
        {
            Range elementRange = null;
            if (lyt != null)
            {
                Placeholder plcCBB = lyt.Placeholders.Find(p => p.PlaceholderId == "#PRIM#");
                Placeholder plcNN = lyt.Placeholders.Find(p => p.PlaceholderId == "#SERIAL#");
                if (lyt.IsPlaceholderVertical(plcCBB) && (plcNN != null))
                {
                    for (int cInd = plcCBB.StartRow; cInd <= plcCBB.EndRow; cInd++)
                    {
                        PrimaryElement elTemp = GetPlaceholderValue.GetPrimaryElementForCell(plcNN.StartCol, cInd, ref ws, ref lyt, plcNN, true);
                        if (elTemp.ElHref.ElementId() == elementTagID)
                        {
                            elementRange = ((Microsoft.Office.Interop.Excel._Worksheet)ws).Range[plcNN.StartCol + cInd, plcNN.StartCol + cInd];
                            break;
                        }
                    }
                }
                else
                {
                    if (plcNN != null)
                    {
                        for (int cInd = plcCBB.StartCol.Asc(); cInd <= plcCBB.EndCol.Asc(); cInd++)
                        {
                            PrimaryElement elTemp = GetPlaceholderValue.GetPrimaryElementForCell(cInd.Chr(), plcNN.StartRow, ref ws, ref lyt, plcNN, true);
                            if (elTemp.ElHref.ElementId() == elementTagID)
                            {
                                elementRange = ((Microsoft.Office.Interop.Excel._Worksheet)ws).Range[cInd.Chr() + plcNN.StartRow, cInd.Chr() + plcNN.EndRow];
                                break;
                            }
                        }
                    }
                }
            }
            return elementRange;
        }

        //------------------------------------------------------------------------------------------
        //get the root layout in a given sheet.
        public LayoutDetails GetRootLayoutDetail(Worksheet ws, List<LayoutDetails> lyts)
        {
            // The first layout flagged IsRoot, or null.
            LayoutDetails rootLyt = lyts.Find(p => p.IsRoot == true);
            return rootLyt;
        }

        public LayoutDetails GetRootLayoutDetail(Worksheet ws, int lytIndex)
        {
            // The root among the layouts sharing lytIndex, which are read with placeholders.
            List<LayoutDetails> allLyts = GetRelatedLayoutDetails(ws.Name, lytIndex);
            LayoutDetails resLyt = GetRootLayoutDetail(ws, allLyts);
            return resLyt;
        }

        public List<LayoutDetails> GetRootLayoutDetail(Worksheet ws, bool getPlaceholders)
        {
            // Every root layout on the sheet; more than one can be returned.
            LayoutEditorBL LEBL = new LayoutEditorBL();
            List<LayoutDetails> allLyts = LEBL.GetLayoutDetailsFromSheet(ws.Name, getPlaceholders);
            List<LayoutDetails> resLyt = allLyts.FindAll(p => p.IsRoot == true);
            return resLyt;
        }

        /// <summary>
        /// True when the selection's R1C1 address equals "R1:R" plus the sheet's row count, the
        /// form Excel uses for a range of every row, such as "R1:R1048576". Any exception gives
        /// false.
        /// </summary>
        public bool isWholeSheetSelected()
        {
            bool retVal = false;
            Worksheet ws = CommonData._WORKBOOK.ActiveSheet as Worksheet;
            string strAddress = "R1:R";

            Range firstRange = (CommonData._WORKBOOK.ActiveSheet as Worksheet).UsedRange;
            try
            {
                strAddress += ws.Cells.Rows.Count;
                string selectedRange = ((CommonData._WORKBOOK.Application).Selection as Range).get_Address(Type.Missing, Type.Missing, Microsoft.Office.Interop.Excel.XlReferenceStyle.xlR1C1, Type.Missing, Type.Missing);
                if (strAddress == selectedRange)
                {
                    retVal = true;
                }
            }
            catch
            { }
            return retVal;
        }

        /// <summary>
        /// Same as GetLayoutDetailsFromSheet but works on the ws object given; sheetName appears
        /// only in the logged error text, and the empty-list return is never reached, since the
        /// assignment cannot throw.
        /// </summary>
        public List<LayoutDetails> GetWorksheetLayoutDetailsFromSheet(Worksheet ws, string sheetName, bool getPlaceholders)
        {

            int crntRetry = 0;
            Exception lastError = null;

            while (crntRetry < 5)
            {
                try
                {
                    Worksheet currWs = null;
                    try
                    {
                        currWs = ws;
                    }
                    catch { /*SheetName might not exist*/return new List<LayoutDetails>(); }

                    List<LayoutDetails> lytDetails = SearchSheet(ref currWs);
                    for (int i = 0; i < lytDetails.Count; i++)
                    {
                        LayoutDetails tmpLyt = lytDetails[i];
                        this.GetLayoutDetailsFromLayoutCordinates(ref currWs, ref tmpLyt, getPlaceholders);//get info for en en layout.
                    }
                    return lytDetails;
                }
                catch (Exception ex)
                {
                    lastError = ex;
                    CommonData.GcCollect();
                    Exception newEx = new Exception(ex.Message + ex.StackTrace + " SheetName:" + sheetName);
                    ApplicationLog.WriteLog(newEx);
                }
                crntRetry += 1;
            }

            if (lastError == null)
            {
                throw new Exception("layoutdetailfromsheet");
            }
            else
            {
                throw lastError;
            }
        }

    }
}
