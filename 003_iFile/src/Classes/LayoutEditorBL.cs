/*
 * Finds, reads and edits layouts drawn on Excel worksheets through Interop. A layout is a box
 * framed by four tag cells (#LAYOUTSCSR#, #LAYOUTECSR#, #LAYOUTSCER#, #LAYOUTECER#).
 * GetLayoutDetailsFromSheet locates the tags with Excel's Find, SearchSheet pairs them into inner
 * bounds, and GetLayoutDetailsFromLayoutCordinates reads each layout's reference row and column to
 * place the '#TABLE#' block and the placeholders around it. The editing methods insert, delete or
 * move cells, then rebuild the LayoutDetails from the sheet, so the tag cells must stay where the
 * last write left them. The workbook is reached through CommonData._WORKBOOK.
 */
#region References

using System;
using System.Collections.Generic;
using System.Linq;
using Excel = Microsoft.Office.Interop.Excel;
using System.Windows.Forms;
using Placeholder = iFile.iFileCore.Classes.Placeholder;
using ExcelColor2003 = iFile.iFileCore.Classes.ExcelColor2003;
#endregion

namespace iFile.Classes
{
    /// <summary>
    /// Contains all the business logic for Layout Selector.This is of internal access modifier.
    /// </summary>
    class LayoutEditorBL
    {      

        /// <summary>
        /// returns list of layouts by searching the worksheet based on 
        /// LayoutStart Cordinated #LAYOUTSCSR# and #LAYOUTSCER#
        /// List<LayoutDetails> contains layour Start Row, End Cordinates 
        /// </summary>
        /// <param name="sheetName">name of layout to search</param>
        /// <returns>dummy list</returns>
        public List<LayoutDetails> GetLayoutDetailsFromSheet(string sheetName, Boolean getPlaceholders)
       {
            // Up to five attempts are made. Each failure keeps the exception, calls
            // CommonData.GcCollect and loops again. After the fifth failure the last exception is
            // rethrown, so callers see the real cause rather than a generic error.
            int i = 0;
            Exception ex = null;
            while (i < 5)
            {
                try
                {
                    //the first step is to calculate all the overlapping layout details like start and end row and column
                    Excel.Worksheet currWs = CommonData._WORKBOOK.Sheets[sheetName] as Excel.Worksheet;
                    //LayoutDetails Array to hold all the layout details such as end end column and rows
                    List<LayoutDetails> dummyLayouts = SearchSheet(ref currWs);
                    // LayoutDetails is a reference type, since its properties are assigned through
                    // list items. tmpLyt therefore points at the same object as the list entry,
                    // and whatever GetLayoutDetailsFromLayoutCordinates sets on it shows up in the
                    // returned list.
                    for (int tmpCount = 0; tmpCount < dummyLayouts.Count; tmpCount++)
                    {
                        LayoutDetails tmpLyt = dummyLayouts[tmpCount];
                        // Each layout is re-read with its own five-attempt retry. A failure there
                        // that exhausts those attempts is thrown into this loop's catch, which
                        // restarts the whole sheet scan.
                        GetLayoutDetailsFromLayoutCordinates(ref currWs, ref tmpLyt, getPlaceholders);
                    }
                    return dummyLayouts;
                }
                catch (Exception e)
                {
                    ex = e;
                    CommonData.GcCollect();
                    i++;
                }
            }

            if (ex == null)
                throw new Exception("layoutdetailfromsheet");
            else
                throw ex;
       }

        /// <summary>
        /// Search the worksheet for '#LAYOUTSCSR#','#LAYOUTECSR#','#LAYOUTECER#'
        /// and gets the layout start cordinates,end columns and end rows
        /// </summary>
        /// <param name="currWs">varaible by reference of the current worksheet</param>
        /// <returns></returns>
       private List<LayoutDetails> SearchSheet(ref Excel.Worksheet currWs)
       {   
            // A hidden or very hidden sheet skips the search entirely and yields an empty list,
            // because the shrinking loop below then has nothing to work on.
            List<LayoutDetails> dummyLayouts = new List<LayoutDetails>();
            if (currWs.Visible == Excel.XlSheetVisibility.xlSheetVisible)
            {
                List<string> tmpList = new List<string>();

                // FindItemsOnSheet returns entries of the form "COLUMN:ROW". Every #LAYOUTSCSR#
                // found opens one layout, so the number of layouts equals the number of start tags
                // on the sheet.
                tmpList = FindItemsOnSheet("#LAYOUTSCSR#", ref currWs);
                for (int i = 0; i < tmpList.Count; i++)
                {
                    LayoutDetails lyt = new LayoutDetails();
                    string[] str = tmpList[i].Split(':');
                    lyt.StartCol = str[0];
                    lyt.StartRow = int.Parse(str[1]);
                    dummyLayouts.Add(lyt);
                }

                tmpList = FindItemsOnSheet("#LAYOUTECSR#", ref currWs);

                // The end column is taken from the #LAYOUTECSR# tags on the same row as the start
                // tag. If none share that row, tempFiltered[0] throws ArgumentOutOfRangeException,
                // and the retry loop in GetLayoutDetailsFromSheet catches it.
                for (int i = 0; i < dummyLayouts.Count; i++)
                {
                    List<string> tempFiltered = tmpList.FindAll(p => int.Parse(p.Split(':')[1]) == dummyLayouts[i].StartRow);
                    int startCol = ExtensionMethods.Asc(dummyLayouts[i].StartCol);
                    // j starts at the first candidate and is replaced by any later one that lies
                    // strictly between the start column and j. A candidate is also taken outright
                    // while j is still left of the start. Example with a start column number of 3
                    // and candidates at 10, 1 and 6: j becomes 10, stays 10 for candidate 1, then
                    // drops to 6, which is the nearest tag to the right.
                    int j = ExtensionMethods.Asc(tempFiltered[0].Split(':')[0]);
                    for (int k = 1; k < tempFiltered.Count; k++)
                    {
                        int tmpColNum = ExtensionMethods.Asc(tempFiltered[k].Split(':')[0]);
                        if (j < startCol)
                        {
                            j = tmpColNum;
                        }
                        else
                        {
                            if (startCol < tmpColNum && tmpColNum < j)
                            {
                                j = tmpColNum;
                            }
                        }
                    }
                    dummyLayouts[i].EndCol = ExtensionMethods.Chr(j);
                }

                // The end row uses the same nearest-candidate rule, applied to #LAYOUTECER# tags
                // in the column just chosen as EndCol, measured below StartRow. The match is on
                // the column text, so EndCol must be set before this loop runs.
                tmpList = FindItemsOnSheet("#LAYOUTECER#", ref currWs);
                for (int i = 0; i < dummyLayouts.Count; i++)
                {
                    List<string> tempFiltered = tmpList.FindAll(p => p.Split(':')[0] == dummyLayouts[i].EndCol);
                    int startRow = dummyLayouts[i].StartRow;
                    int j = int.Parse(tempFiltered[0].Split(':')[1]);
                    for (int k = 1; k < tempFiltered.Count; k++)
                    {
                        int tmpRowNo = int.Parse(tempFiltered[k].Split(':')[1]);
                        if (j < startRow)
                        {
                            j = tmpRowNo;
                        }
                        else
                        {
                            if (startRow < tmpRowNo && tmpRowNo < j)
                            {
                                j = tmpRowNo;
                            }
                        }
                    }
                    dummyLayouts[i].EndRow = j;
                }
            }

            //Change the Layout Cordinates to inside the Layout , not on the Tags
            for (int i = 0; i < dummyLayouts.Count; i++)
            {
                dummyLayouts[i].StartRow = dummyLayouts[i].StartRow + 1;
                dummyLayouts[i].EndRow = dummyLayouts[i].EndRow - 1;
                dummyLayouts[i].StartCol = ExtensionMethods.Chr(ExtensionMethods.Asc(dummyLayouts[i].StartCol) + 1);
                dummyLayouts[i].EndCol = ExtensionMethods.Chr(ExtensionMethods.Asc(dummyLayouts[i].EndCol) - 1);
            }
            
            return dummyLayouts;
       }

        /// <summary>
        /// Finds all the items present on the sheet, it accepts two parameters item as srring and 
        /// current worksheet for which we have to search
        /// </summary>
        /// <param name="item">Items to search for. In our application it can be #LAYOUTSCSR#, for instance</param>
        /// <param name="currWs">instance of currentSheet</param>
        /// <returns>return all the items on match found</returns>
        public List<string> FindItemsOnSheet(string item, ref Excel.Worksheet currWs)
        {
            // The tag is matched against cell values only, as the whole cell content and
            // case-sensitively. The search runs column by column, so the results come in
            // column-major order, and SearchSheet's candidate loops depend on that order.
            List<string> retVal = new List<string>();

            // The sheet is selected before the Find call runs against its Cells.
            currWs.Select(Type.Missing);
            // Find starts after the cell given as After, here row 1, column 1, so a tag in that
            // first cell is reported last rather than first.
            Excel.Range f = currWs.Cells.Find(item, currWs.Cells[1, 1],
                                                Excel.XlFindLookIn.xlValues, Excel.XlLookAt.xlWhole,
                                                Excel.XlSearchOrder.xlByColumns, Excel.XlSearchDirection.xlNext,
                                                true, Type.Missing, Type.Missing);

            if(f != null)
            {
                // The absolute A1 address of the first hit is kept as the stop marker. FindNext
                // wraps around the sheet, so it eventually returns that same cell again.
                string firstAddress = f.get_Address(true, true, Excel.XlReferenceStyle.xlA1, Type.Missing, Type.Missing);
                retVal.Add(ExtensionMethods.Chr(f.Column) + ":" + f.Row);
                // With a single match, FindNext returns the same cell straight away, the addresses
                // are equal, and the loop body never runs. The list then holds one entry.
                f = currWs.Cells.FindNext(f);
                string tempFindAddress = f.get_Address(true, true, Excel.XlReferenceStyle.xlA1, Type.Missing, Type.Missing);

                // Every further hit is added until the search comes back to the first address, so
                // each matching cell is listed once.
                while(!tempFindAddress.Equals(firstAddress))
                {
                    retVal.Add(ExtensionMethods.Chr(f.Column) + ":" + f.Row);
                    f = currWs.Cells.FindNext(f);
                    tempFindAddress = f.get_Address(true, true, Excel.XlReferenceStyle.xlA1, Type.Missing, Type.Missing);              
                }
            }
            return retVal;
        }

       /// <summary>
       /// Deletes all the entries of a particular layour in the layoutNav form.
       /// </summary>
       /// <param name="lytDet">Varaible which accepts a reference to object of LayoutDetails class.</param>
       /// <param name="sheetName">Varaible which accepts a reference to Name of the Current Worksheet</param>
       /// <returns>bool:- Returns true or false based on the success or failure of the opeartion.</returns>
        public bool DeleteLayoutFromSheet(LayoutDetails lytDet, string sheetName)
        {
            //Deleting the entries of the particular layout customise range from the 
            //By Start row-4; End Row +1; Start col-3; End Col+1;
            Excel.Worksheet currWs = CommonData._WORKBOOK.Sheets[sheetName] as Excel.Worksheet;
            // These offsets undo the ones applied in GetLayoutObject: 4 rows above and 3 columns
            // left of the inner start. Only the layout's own columns, colStart to colEnd, are
            // cleared, so other content that shares those rows stays.
            int rowStart = lytDet.StartRow - 4;
            // Worked example: inner StartRow 10, EndRow 20, and column numbers 7 for StartCol and
            // 15 for EndCol clear rows 6 to 21, from Chr(4) to Chr(16).
            int rowEnd = lytDet.EndRow + 1;
            string colStart = ExtensionMethods.Chr(ExtensionMethods.Asc(lytDet.StartCol) - 3);
            string colEnd = ExtensionMethods.Chr(ExtensionMethods.Asc(lytDet.EndCol) + 1);
            Excel.Range deletionRange = ((Excel.Worksheet)currWs).get_Range(colStart + rowStart, colEnd + rowEnd);
            // Clear removes values and formats. The border, fill and font settings that follow
            // then put the range back to plain white cells with black text and no lines.
            deletionRange.Clear();
            deletionRange.Borders.LineStyle = Excel.XlLineStyle.xlLineStyleNone;  // Remove border
            deletionRange.Interior.ColorIndex = ExcelColor2003.White;
            deletionRange.Font.Color = System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.FromArgb(0, 0, 0));
            
            // The method returns true whenever it finishes. An Interop failure surfaces as an
            // exception rather than as false.
            return true;
        }

        /// <summary>
        /// Reads the layout information for the layout cordinates
        /// and returns the all the placeholders present in the layout
        /// </summary>
        /// <param name="currWs">The layout which is currently selected</param>
        /// <param name="tmpLyt">Contains all the layout cordinates</param>
        public void GetLayoutDetailsFromLayoutCordinates(ref Excel.Worksheet currWs, ref LayoutDetails tmpLyt, bool getPlaceholders)
        {
            // Same five-attempt pattern as GetLayoutDetailsFromSheet: the exception is kept,
            // CommonData.GcCollect is called, and the last error is rethrown once the attempts run
            // out.
            int retry = 0;
            Exception ex = null;
            while (retry < 5)
            {
                try
                {
                    //read the layout information
                    tmpLyt.ReadLayoutInformation(ref currWs);
                    // The placeholder list is replaced on every read, so calling this again after
                    // an edit does not append duplicates to what an earlier read found.
                    tmpLyt.Placeholders = new List<Placeholder>();
                    if (getPlaceholders)
                    {
                        string refCol = tmpLyt.GetReferenceCol();
                        int refRow = tmpLyt.GetReferenceRow();

                        // rngLftCol is the reference column from inner StartRow to EndRow, and
                        // rngTopRow is the reference row from StartCol to EndCol. The arrays read
                        // from them are indexed from 1, as (1, i) for the row and (i, 1) for the
                        // column. Index i maps to column Asc(StartCol)+i-1 or row StartRow+i-1.
                        Excel.Range rngLftCol = ((Excel.Worksheet)currWs).get_Range(refCol + tmpLyt.StartRow, refCol + tmpLyt.EndRow);
                        Excel.Range rngTopRow = ((Excel.Worksheet)currWs).get_Range(tmpLyt.StartCol + refRow, tmpLyt.EndCol + refRow);
                        Array ColArray = CommonData.ReadAllValues(rngTopRow);
                        Array RowArray = CommonData.ReadAllValues(rngLftCol);
                        bool isFirst = true;
                        bool firstEmpty = true;

                        // This loop scans the reference row. The first empty cell marks the gap
                        // left of the table, so the table starts one column to its right. The
                        // '#TABLE#' tag marks the right edge, so the table ends one column to its
                        // left. If '#TABLE#' comes before any empty cell, the loop stops and
                        // TablePlaceholder.StartCol keeps whatever it held.
                        for (int i = 1; i <= ColArray.Length; i++)
                        {
                            Object val = ColArray.GetValue(1, i);
                            if (val == null && firstEmpty)
                            {
                                //first empty cell is the table startcol
                                firstEmpty = false;
                                // Worked example: StartCol number 5 with the first empty cell at i
                                // = 3. That cell is column 7, so the table StartCol becomes
                                // Chr(8).
                                tmpLyt.TablePlaceholder.StartCol = ExtensionMethods.Chr(ExtensionMethods.Asc(tmpLyt.StartCol) + i);
                            }
                            if (null != val && val.ToString() == "#TABLE#")
                            {
                                //'#TABLE#' gives the table endcol
                                tmpLyt.TablePlaceholder.EndCol = ExtensionMethods.Chr(ExtensionMethods.Asc(tmpLyt.StartCol) + i - 2);
                                break;
                            }
                        }

                        isFirst = true;

                        // In the reference column the first '#TABLE#' sits one row above the table
                        // and the second one row below it. Example: StartRow 10 with tags at i = 3
                        // and i = 8 puts the tags on rows 12 and 17, so the table spans rows 13 to
                        // 16.
                        for (int i = 1; i <= RowArray.Length; i++)
                        {
                            Object val = RowArray.GetValue(i, 1);
                            if (null != val && val.ToString() == "#TABLE#")
                            {
                                if (isFirst)
                                {
                                    //first '#TABLE#' is the table startrow
                                    tmpLyt.TablePlaceholder.StartRow = tmpLyt.StartRow + i;
                                    isFirst = false;
                                }
                                else
                                {
                                    //second '#TABLE#' is the table endrow
                                    tmpLyt.TablePlaceholder.EndRow = tmpLyt.StartRow + i - 2;
                                    break;
                                }
                            }
                        }
                        // Every non-empty value in the reference row other than '#TABLE#' becomes
                        // a one-column placeholder in the value's own column, spanning the table's
                        // rows. The scan covers the whole row, including cells right of the
                        // '#TABLE#' tag.
                        for (int i = 1; i <= ColArray.Length; i++)
                        {
                            Placeholder topPlaceholder;
                            Object val = ColArray.GetValue(1, i);

                            //Used Continue,on condition to avoid if-else match because that will increase the complexity of the code
                            if (val == null)
                                continue;

                            //'#TABLE#' is the table placeholder and it has to be avoided only other placeholders need to be added to the list
                            if (val.ToString() == "#TABLE#")
                                continue;

                            topPlaceholder = new Placeholder();
                            topPlaceholder.PlaceholderId = val.ToString();
                            topPlaceholder.StartCol = ExtensionMethods.Chr(ExtensionMethods.Asc(tmpLyt.StartCol) + i - 1);
                            topPlaceholder.EndCol = topPlaceholder.StartCol;
                            topPlaceholder.StartRow = tmpLyt.TablePlaceholder.StartRow;
                            topPlaceholder.EndRow = tmpLyt.TablePlaceholder.EndRow;
                            tmpLyt.Placeholders.Add(topPlaceholder);
                        }

                        isFirst = true;

                        // Every non-empty value in the reference column other than '#TABLE#'
                        // becomes a one-row placeholder on the value's own row, at StartRow+i-1.
                        for (int i = 1; i <= RowArray.Length; i++)
                        {
                            Placeholder topPlaceholder;
                            Object val = RowArray.GetValue(i, 1);

                            // '#TABLE#' is the table placeholder and it has to be avoided only other placeholders need to be added to the list
                            if (val == null)
                                continue;
                            if (val.ToString() == "#TABLE#")
                                continue;

                            topPlaceholder = new Placeholder();
                            topPlaceholder.PlaceholderId = val.ToString();

                            // Global placeholders are placed in the table end column
                            if (tmpLyt.IsPlaceholderGlobal(topPlaceholder))
                            {
                                topPlaceholder.StartRow = tmpLyt.StartRow + i - 1;
                                topPlaceholder.EndRow = topPlaceholder.StartRow;
                                topPlaceholder.StartCol = tmpLyt.TablePlaceholder.EndCol;
                                topPlaceholder.EndCol = tmpLyt.TablePlaceholder.EndCol;
                            }
                            else
                            {
                                topPlaceholder.StartRow = tmpLyt.StartRow + i - 1;
                                topPlaceholder.EndRow = topPlaceholder.StartRow;
                                topPlaceholder.StartCol = tmpLyt.TablePlaceholder.StartCol;
                                topPlaceholder.EndCol = tmpLyt.TablePlaceholder.EndCol;
                            }
                            tmpLyt.Placeholders.Add(topPlaceholder);
                        }
                    }
                    // Success leaves the retry loop right away, so CommonData.GcCollect runs only
                    // after a failed attempt.
                    return;
                }
                catch (Exception e)
                {
                    ex = e;
                    CommonData.GcCollect();
                    retry++;
                }
            }

            if (ex == null)
                throw new Exception("layoutdetailfromlayoutcordinate");
            else
                throw ex;            
        }

        public LayoutDetails GetLayoutForCell(string column,int row, ref List<LayoutDetails> layouts)
        {
            // The first layout whose actual bounds contain the cell wins, in the order SearchSheet
            // produced, and null is returned when none does. Several callers use the result
            // without checking for null, so they assume the cell lies inside a layout.
            foreach(LayoutDetails lyt in layouts)
            {
                if(lyt.GetActualStartRow() <= row && lyt.GetActualEndRow() >= row)
                {
                    if(ExtensionMethods.Asc(lyt.GetActualStartCol()) <= ExtensionMethods.Asc(column) && ExtensionMethods.Asc(lyt.GetActualEndCol()) >= ExtensionMethods.Asc(column))
                    {
                        return lyt;
                    }
                }
            }

            return null;
        }

        public Placeholder GetPlaceholderForCell(string column,int row, ref LayoutDetails lytDetail)
        {
            // Ordinary placeholders are tested before the table. A vertical placeholder whose
            // column lies inside the table therefore wins over the table for its cells, and the
            // table is returned only for cells that no placeholder covers.
            foreach(Placeholder plc in lytDetail.Placeholders)
            {
                if(plc.StartRow <= row && plc.EndRow >= row)
                {
                    if(ExtensionMethods.Asc(plc.StartCol) <= ExtensionMethods.Asc(column) && ExtensionMethods.Asc(plc.EndCol) >= ExtensionMethods.Asc(column))
                    {
                        return plc;
                    }
                }
            }

            //check table placeholder
            if(lytDetail.TablePlaceholder.StartRow <= row && lytDetail.TablePlaceholder.EndRow >= row)
            {
                if(ExtensionMethods.Asc(lytDetail.TablePlaceholder.StartCol) <= ExtensionMethods.Asc(column) && ExtensionMethods.Asc(lytDetail.TablePlaceholder.EndCol) >= ExtensionMethods.Asc(column))
                {
                    return lytDetail.TablePlaceholder;
                }
            }

            return null;
        }

        //Get all the placeholders inside the table in the layout
        public List<Placeholder> GetPlaceholdersInTable(LayoutDetails LytDetails)
        {
            // Each table column is probed on the table's first row. Because the probed cell lies
            // inside the table, GetPlaceholderForCell returns at least the table there. A
            // placeholder that covers several probed columns is added once per column.
            List<Placeholder> retVal = new List<Placeholder>();

            for(int i = ExtensionMethods.Asc(LytDetails.TablePlaceholder.StartCol) ; i <= ExtensionMethods.Asc(LytDetails.TablePlaceholder.EndCol);i++)
            {
                Placeholder tmpPlc = GetPlaceholderForCell(ExtensionMethods.Chr(i), LytDetails.TablePlaceholder.StartRow, ref LytDetails);
                if(tmpPlc.PlaceholderId != "#TABLE#")
                {
                    retVal.Add(tmpPlc);
                }
            }
            return retVal;
        }

        public string GetOverlappingLayout(string sheetName, int stRow, string stCol)
        {
            string retVal = "";
            // The layouts are read without placeholders, since only their outer bounds are needed
            // here.
            List<LayoutDetails> dummyLayouts = GetLayoutDetailsFromSheet(sheetName, false);

            foreach(LayoutDetails l in dummyLayouts)
            {
                // The test widens each layout's actual bounds by one row and one column on every
                // side, so a position next to a layout also counts as overlapping it.
                if(l.GetActualStartRow() - 1 <= stRow && l.GetActualEndRow() + 1 >= stRow)
                {
                    if(ExtensionMethods.Asc(l.GetActualStartCol()) - 1 <= ExtensionMethods.Asc(stCol) && ExtensionMethods.Asc(l.GetActualEndCol()) +1 >= ExtensionMethods.Asc(stCol))
                    {
                        // The result is the layout name, a space, then both corners. A layout
                        // named Sales with actual corners Chr(3)5 and Chr(9)20 gives "Sales " +
                        // Chr(3) + "5:" + Chr(9) + "20". An empty string means no overlap.
                        retVal = l.LayoutName + " " + l.GetActualStartCol() + l.GetActualStartRow() + ":" + l.GetActualEndCol() + l.GetActualEndRow();
                        return retVal;
                    }
                }
            }

            return retVal;

        }

        public LayoutDetails GetLayoutObject(List<Placeholder> topPlcs, List<Placeholder> leftPlcs, List<Placeholder> glbPlcs,
                              int lytActStRow, string lytActStCol, string HypcubHref, string lytName,
                               int tableRows, int tableCols)
        {
            // The layout is built from counts only; nothing is written to the sheet. The code
            // relies on a new LayoutDetails having non-null Placeholders and TablePlaceholder,
            // since both are used without being created here.
            LayoutDetails retVal = new LayoutDetails();

            retVal.LayoutID = Guid.NewGuid().ToString();
            retVal.LayoutName = lytName;
            retVal.MandatoryOption = "NotMandatory";
            retVal.IsActive = true;

            retVal.LayoutHycHref = HypcubHref;
            // The inner start lies 3 columns right of and 4 rows below the actual start, and
            // DeleteLayoutFromSheet undoes the same offsets. With lytActStRow 5 and column number
            // 2, StartRow is 9 and StartCol is Chr(5).
            retVal.StartCol = ExtensionMethods.Chr(ExtensionMethods.Asc(lytActStCol) + 3);
            retVal.StartRow = lytActStRow + 4;
            // The rows from StartRow hold the global placeholders, then the top placeholders, then
            // one gap row, then the table. Continuing the example with 1 global, 2 top, 3 table
            // rows and 4 table columns: table rows 13 to 15, EndRow 16.
            retVal.TablePlaceholder.StartRow = retVal.StartRow + glbPlcs.Count + topPlcs.Count + 1;
            retVal.TablePlaceholder.EndRow = retVal.TablePlaceholder.StartRow + (tableRows - 1);
            // Left placeholders take the first columns, one gap column follows, then the table.
            // With 1 left placeholder the table spans column numbers 7 to 10, and EndCol is column
            // 11. The gap row and gap column are where PrintLayoutToTheSheet writes the '#TABLE#'
            // tags that the reader looks for.
            retVal.TablePlaceholder.StartCol = ExtensionMethods.Chr(ExtensionMethods.Asc(retVal.StartCol) + leftPlcs.Count + 1);
            retVal.TablePlaceholder.EndCol = ExtensionMethods.Chr(ExtensionMethods.Asc(retVal.TablePlaceholder.StartCol) + tableCols - 1);
            retVal.EndRow = retVal.TablePlaceholder.EndRow + 1;
            retVal.EndCol = ExtensionMethods.Chr(ExtensionMethods.Asc(retVal.TablePlaceholder.EndCol) + 1);

            //Add global placeholders
            for(int i = 0; i < glbPlcs.Count; i++)
            {
                // Global placeholders each take one cell in the table's end column, one row apiece
                // from StartRow. In the example that is row 9, column number 10.
                Placeholder showPlaceholder = new Placeholder();
                showPlaceholder.StartRow = retVal.StartRow + i;
                showPlaceholder.StartCol = retVal.TablePlaceholder.EndCol;
                showPlaceholder.EndRow = showPlaceholder.StartRow;
                showPlaceholder.EndCol = showPlaceholder.StartCol;
                retVal.Placeholders.Add(showPlaceholder);
            }
            //Add top directions
            for(int i = 0; i < topPlcs.Count; i++)
            {
                // Top placeholders follow the global rows and span the table's columns. In the
                // example they land on rows 10 and 11 across column numbers 7 to 10.
                Placeholder showPlaceholder = new Placeholder();
                showPlaceholder.StartRow = retVal.StartRow + glbPlcs.Count + i;
                showPlaceholder.StartCol = retVal.TablePlaceholder.StartCol;
                showPlaceholder.EndRow = showPlaceholder.StartRow;
                showPlaceholder.EndCol = retVal.TablePlaceholder.EndCol;
                retVal.Placeholders.Add(showPlaceholder);
            }
            //Add left directions
            for(int i = 0; i < leftPlcs.Count; i++)
            {
                // Left placeholders take one column each from StartCol and span the table's rows.
                // In the example that is column number 5, rows 13 to 15. None of the placeholders
                // built here are given an id.
                Placeholder showPlaceholder = new Placeholder();
                showPlaceholder.StartRow = retVal.TablePlaceholder.StartRow;
                showPlaceholder.StartCol = ExtensionMethods.Chr(ExtensionMethods.Asc(retVal.StartCol) + i);
                showPlaceholder.EndRow = retVal.TablePlaceholder.EndRow;
                showPlaceholder.EndCol = showPlaceholder.StartCol;
                retVal.Placeholders.Add(showPlaceholder);
            }

            return retVal;
        }
        /// <summary>
        /// Prints the layout to the sheet: makes room for it by inserting columns and rows,
        /// writes the placeholders, the '#TABLE#' tags and the corner tags
        /// #LAYOUTSCSR#, #LAYOUTECSR#, #LAYOUTSCER# and #LAYOUTECER#.
        /// </summary>
        /// <param name="lytDetails">Contains Layout Details which needs to be printed to the sheet</param>
        /// <param name="sheetName">Name of the sheet on which we need to print the layout</param>
        /// <returns>True or False</returns>
        public bool PrintLayoutToTheSheet(LayoutDetails lytDetails, string sheetName)
        {
           // Any exception during printing is swallowed and reported as false, so cells already
           // changed on the sheet stay changed.
           try
            {
                int startColNum = ExtensionMethods.Asc(lytDetails.GetActualStartCol());
                int endColnum = ExtensionMethods.Asc(lytDetails.GetActualEndCol());
                int startRow = lytDetails.GetActualStartRow();
                int endRow= lytDetails.GetActualEndRow();
                // The existing layouts are read before printing. They decide whether columns or
                // rows must first be inserted to keep the new layout clear of its neighbours.
                List<LayoutDetails> currentSheetLayouts = GetLayoutDetailsFromSheet(sheetName,false);
                int BottomRowsToInsert = 0, RightColumnsToInsert = 0;

                    // The start column is passed as the column to search right of. When no layout
                    // is found, tmpMaxCol equals startColNum, and the second test leaves
                    // RightColumnsToInsert at 0. Example: new layout on column numbers 3 to 10
                    // with a neighbour starting at 9 gives 10 - 9 + 3 = 4 columns.
                    int tmpMaxCol = NearestColToRightForLayout(ref currentSheetLayouts, startRow, endRow, startColNum);
                    if(endColnum >= tmpMaxCol-1 && startColNum != tmpMaxCol)
                        RightColumnsToInsert = endColnum - tmpMaxCol + 3;

                    // The start row is passed as the row to search below. When no layout is found,
                    // tmpMaxRow equals startRow and nothing is inserted. Example: new layout on
                    // rows 5 to 20 with a layout below starting at row 18 gives 20 - 18 + 4 = 6
                    // rows.
                    int tmpMaxRow = NearestRowBelowForLayout(ref currentSheetLayouts, startColNum, endColnum, startRow);
                    if(endRow >= tmpMaxRow-1 && startRow != tmpMaxRow)
                        BottomRowsToInsert = endRow - tmpMaxRow + 4;

                Excel.Worksheet currWs = CommonData._WORKBOOK.Sheets[sheetName] as Excel.Worksheet;
                Excel.Range tmpRange = null;

                if(RightColumnsToInsert > 0)
                {
                    // Only the single start cell is inserted, shifting that row's cells right.
                    // AfterLayoutColumnInsert then shifts the rest of each layout on the right
                    // that crosses that row, so those layouts move as whole blocks.
                    tmpRange = ((Excel.Worksheet)currWs).get_Range(ExtensionMethods.Chr(startColNum) + startRow, Type.Missing);

                    for(int i = 0; i < RightColumnsToInsert; i++)
                    {
                        tmpRange.Insert(Excel.XlInsertShiftDirection.xlShiftToRight, true);
                        AfterLayoutColumnInsert(startColNum,startRow, startRow, ref currentSheetLayouts, ref currWs, false, true);                        
                    }
                    MessageBox.Show(RightColumnsToInsert+":"+ ExtensionMethods.Chr(tmpRange.Column) + ":" + tmpRange.Row);
                }
                if(BottomRowsToInsert > 0)
                {
                    //Refresh the layouts on the sheet with right inserted columns
                    currentSheetLayouts = GetLayoutDetailsFromSheet(sheetName, false);

                    tmpRange = ((Excel.Worksheet)currWs).get_Range((ExtensionMethods.Chr(startColNum)+startRow), (ExtensionMethods.Chr(endColnum)+startRow)).EntireRow;

                    for(int i = 0; i < BottomRowsToInsert; i++)
                    {
                        tmpRange.Insert(Excel.XlInsertShiftDirection.xlShiftDown, true);
                    }

                    MessageBox.Show(BottomRowsToInsert+":"+ExtensionMethods.Chr(tmpRange.Column) + ":" + tmpRange.Row);
                }
                    
                // These four values are the tag frame, one cell outside the inner bounds. They
                // mirror the one-cell shrink in SearchSheet, so a printed layout can be found
                // again by it.
                int topRow = lytDetails.StartRow - 1;
                int bottonRow = lytDetails.EndRow + 1;
                string startColumn = ExtensionMethods.Chr(ExtensionMethods.Asc(lytDetails.StartCol) - 1);
                string endColumn = ExtensionMethods.Chr(ExtensionMethods.Asc(lytDetails.EndCol) + 1);

                lytDetails.WriteLayoutInformation(ref currWs);

                Excel.Range rng = ((Excel.Worksheet)currWs).get_Range(ExtensionMethods.Chr(startColNum) + startRow, ExtensionMethods.Chr(endColnum) + endRow);

                int topDomainPlaceholderCount = 0, leftDomainPlaceholderCount = 0;

                // Global and horizontal ids are written in the frame column left of the layout, on
                // their own row. Vertical ids are written in the frame row above, in their own
                // column. The #DOM# placeholders of each direction are counted for the domain
                // strings written below.
                foreach(Placeholder plc in lytDetails.Placeholders)
                {
                    Excel.Range rangeToBeFormatted = ((Excel.Worksheet)currWs).get_Range(plc.StartCol + plc.StartRow, plc.EndCol + plc.EndRow);
                   
                    lytDetails.FormatRange(plc, ref rangeToBeFormatted);
                    //Printing of placeholders on the layout
                    if(lytDetails.IsPlaceholderGlobal(plc) || lytDetails.IsPlaceholderHorizontal(plc))
                    {
                        ((Excel.Worksheet)currWs).get_Range(startColumn + plc.StartRow, Type.Missing).
                            Value2 = plc.PlaceholderId;
                        if(plc.PlaceholderId == "#DOM#")
                            topDomainPlaceholderCount++;
                    }
                    else if(lytDetails.IsPlaceholderVertical(plc))
                    {
                        ((Excel.Worksheet)currWs).get_Range(plc.StartCol + topRow, Type.Missing).Value2 = plc.PlaceholderId;
                        if(plc.PlaceholderId == "#DOM#")
                            leftDomainPlaceholderCount++;
                    }
                }
 
                //format the table
                Excel.Range tablePlacholderRange = ((Excel.Worksheet)currWs).get_Range(lytDetails.TablePlaceholder.StartCol + (lytDetails.TablePlaceholder.StartRow).ToString(),
                                                           lytDetails.TablePlaceholder.EndCol + lytDetails.TablePlaceholder.EndRow);
                
                // The table is formatted after the placeholders, so its formatting is applied last
                // wherever the two ranges overlap.
                lytDetails.FormatRange(lytDetails.TablePlaceholder, ref tablePlacholderRange);

                //print '#TABLE#' tags
                //Top and bottom '#TABLE#' tag                           
                ((Excel.Worksheet)currWs).get_Range(startColumn + (lytDetails.TablePlaceholder.StartRow - 1),
                                                    Type.Missing).Value2 = lytDetails.TablePlaceholder.PlaceholderId;                
                ((Excel.Worksheet)currWs).get_Range(startColumn + (lytDetails.TablePlaceholder.EndRow + 1),
                                                    Type.Missing).Value2 = lytDetails.TablePlaceholder.PlaceholderId;
                
                //right '#TABLE#' tag                
                ((Excel.Worksheet)currWs).get_Range(ExtensionMethods.Chr(ExtensionMethods.Asc(lytDetails.TablePlaceholder.EndCol) + 1) +
                                                    topRow, Type.Missing).Value2 = lytDetails.TablePlaceholder.PlaceholderId;
               
               //print top and bottom row tags
                ((Excel.Worksheet)currWs).get_Range(startColumn + topRow, Type.Missing).Value2 = "#LAYOUTSCSR#";
                ((Excel.Worksheet)currWs).get_Range(endColumn + topRow, Type.Missing).Value2 = "#LAYOUTECSR#";
                ((Excel.Worksheet)currWs).get_Range(startColumn + bottonRow, Type.Missing).Value2 = "#LAYOUTSCER#";
                ((Excel.Worksheet)currWs).get_Range(endColumn + bottonRow, Type.Missing).Value2 = "#LAYOUTECER#";
                
                //print '#DOM#' in the domain col and top row
                if(leftDomainPlaceholderCount > 0)
                {
                    // The domain string has one "0" per left #DOM# placeholder, joined by
                    // DomainElement.S_DimCom. Three placeholders give "0", separator, "0",
                    // separator, "0". It is written into the left domain column on every table
                    // row.
                    string colToPrint = lytDetails.GetLeftDomainCol();
                    string printString = "0";
                    for(; leftDomainPlaceholderCount > 1; leftDomainPlaceholderCount--)
                        printString = printString + DomainElement.S_DimCom + "0";

                    for(int counter = lytDetails.TablePlaceholder.StartRow; counter <= lytDetails.TablePlaceholder.EndRow; counter++)
                    {
                        ((Excel.Worksheet)currWs).get_Range(colToPrint + counter, Type.Missing).Value2 = printString;
                    }
                }

                // The same string rule applies to the top #DOM# placeholders, written into the top
                // domain row across every table column.
                if(topDomainPlaceholderCount > 0)
                {
                    int rowTaken = lytDetails.GetTopDomainRow();
                    string printString = "0";
                    for(; topDomainPlaceholderCount > 1; topDomainPlaceholderCount--)
                        printString = printString + DomainElement.S_DimCom + "0";

                    for(int counter = ExtensionMethods.Asc(lytDetails.TablePlaceholder.StartCol); counter <= ExtensionMethods.Asc(lytDetails.TablePlaceholder.EndCol); counter++)
                    {
                        ((Excel.Worksheet)currWs).get_Range(ExtensionMethods.Chr(counter) + rowTaken, Type.Missing).Value2 = printString;
                    }
                }

                return true;
            }
            catch
            {
                return false;
            }           
        }
        private int NearestRowBelowForLayout(ref List<LayoutDetails> lytList, int actStCol, int actEndCol, int  actEndRow)
        {
            // One column at a time, from actStCol to actEndCol inclusive, the code finds the
            // nearest layout below the given row that crosses that column, and keeps the smallest
            // actual start row found. If none is found, the row passed in is returned unchanged.
            LayoutDetails lytTmp = GetNextLayoutBelowCrossingTheColumn(ref lytList, actStCol, actEndRow,false,true);
            
            int retVal = actEndRow;
            bool fixRetVal = false;
            if(lytTmp != null)
            {
                retVal = lytTmp.GetActualStartRow();
                fixRetVal = true;                
            }

            for(int i = actStCol+1; i <= actEndCol; i++)
            {
                lytTmp = GetNextLayoutBelowCrossingTheColumn(ref lytList, i, actEndRow, false,true);
                if(lytTmp != null)
                {
                    if(!fixRetVal)
                    {
                        retVal = lytTmp.GetActualStartRow();
                        fixRetVal = true;
                    }
                    else
                    {
                        if(lytTmp.GetActualStartRow() < retVal)
                        {
                            retVal = lytTmp.GetActualStartRow();
                        }
                    }
                }
            }
            return retVal;
        }

        private int NearestColToRightForLayout(ref List<LayoutDetails> lytList,int actStRow,int actEndRow,int actEndCol)
        {
                // This mirrors NearestRowBelowForLayout on the other axis. Each row from actStRow
                // to actEndRow is probed for the nearest layout to the right of actEndCol, and the
                // smallest start column number wins. If none is found, actEndCol is returned.
                LayoutDetails lytTmp = GetNextLayoutOnRightCrossingTheRow(ref lytList, actEndCol, actStRow,false,true);
                
                int retVal = actEndCol;
                bool fixRetVal = false;
                if(lytTmp != null)
                {
                    retVal = ExtensionMethods.Asc(lytTmp.GetActualStartCol());
                    fixRetVal = true;                                        
                }

                for(int i = actStRow+1; i <= actEndRow; i++)
                {
                    lytTmp = GetNextLayoutOnRightCrossingTheRow(ref lytList, actEndCol, i, false,true);
                    if(lytTmp != null)
                    {
                        if(!fixRetVal)
                        {
                            retVal = ExtensionMethods.Asc(lytTmp.GetActualStartCol());
                            fixRetVal = true;
                        }
                        else
                        {
                            if(ExtensionMethods.Asc(lytTmp.GetActualStartCol()) < retVal)
                            {
                                retVal = ExtensionMethods.Asc(lytTmp.GetActualStartCol());
                            }
                        }
                    }
                }
                return retVal;
        }

        /// <summary>
        /// function gets the layout just below the input row for the corresponding input column.
        /// Searches among the list for all the layouts This function does not check for the complete 
        /// before geting the next one, it just goes by start row and start col.
        /// </summary>
        /// <param name="lytList">list of layouts with initial cordinates details</param>
        /// <param name="actCol">input for the column number to crosscheck</param>
        /// <param name="belowRow">input row num for the below layout search</param>
        /// <returns>the layout exactly below</returns>
        private LayoutDetails GetNextLayoutBelowCrossingTheColumn(ref List<LayoutDetails> lytList,int actCol, int belowRow,Boolean forStart,Boolean forBoth)
        {
            if(lytList == null || lytList.Count ==0) return null;
            // Only layouts starting strictly below belowRow are kept, sorted by start row. The
            // first match in each scan is therefore the nearest of its kind.
            var tmpList = lytList.
                            Where(tmpLyt => tmpLyt.GetActualStartRow() > belowRow).
                            OrderBy(tmpLyt => tmpLyt.GetActualStartRow()).ToList();
            LayoutDetails howBelowStart = null;
            LayoutDetails howBelowEnd = null;
            
            //for the layout which has start coorindates between input col
            if(forStart || forBoth)
            {
                for(int i = 0; i < tmpList.Count; i++)
                {
                    // The start test needs the layout's first column to be left of actCol and its
                    // last column at or right of it. Example with actCol 5: a layout on columns 2
                    // to 5 passes this test, while one on columns 5 to 9 fails it.
                    if(ExtensionMethods.Asc(tmpList[i].GetActualStartCol()) < actCol && ExtensionMethods.Asc(tmpList[i].GetActualEndCol()) >= actCol)
                    {
                        howBelowStart = tmpList[i];
                        break;
                    }
                }
                if(!forBoth) return howBelowStart;
            }

            //for the layout which has end coordinates between input col
            if(!forStart || forBoth)
            {
                for(int i = 0; i < tmpList.Count; i++)
                {
                    // The end test needs the first column at or left of actCol and the last column
                    // strictly right of it. The layout on columns 5 to 9 passes here. A one-column
                    // layout sitting exactly on actCol passes neither test.
                    if(ExtensionMethods.Asc(tmpList[i].GetActualStartCol()) <= actCol && ExtensionMethods.Asc(tmpList[i].GetActualEndCol()) > actCol)
                    {
                        howBelowEnd = tmpList[i];
                        break;
                    }
                }
                if(!forBoth) return howBelowEnd;
            }
            
            //gets the layout which is nearest
            if(forBoth)
            {
                // When both scans found a layout, the one that starts higher is returned. On equal
                // start rows the start-test result is returned.
                if(howBelowStart == null && howBelowEnd == null) return null;
                else if(howBelowStart != null && howBelowEnd == null) return howBelowStart;
                else if(howBelowStart == null && howBelowEnd != null) return howBelowEnd;
                else
                {
                    if(howBelowStart.GetActualStartRow() > howBelowEnd.GetActualStartRow()) return howBelowEnd;
                    else return howBelowStart;
                }
            }

            return null;
        }

        /// <summary>
        /// function gets the layout exactly on the right of the input row for the corresponding input 
        /// row. Searches among the list for all the layouts This function does not check for the complete 
        /// layout before geting the next one, it just goes by start row and start col.
        /// </summary>
        /// <param name="lytList">list of layouts with initial cordinates details</param>
        /// <param name="rightCol">input row to crosscheck</param>
        /// <param name="actRow">input col number for which we have to extract the right layout</param>
        /// <returns>the layout exactly on right</returns>
        private LayoutDetails GetNextLayoutOnRightCrossingTheRow(ref List<LayoutDetails> lytList, int rightCol, int actRow,Boolean forStart,Boolean forBoth)
        {
            if(lytList == null || lytList.Count == 0) return null;
            // Only layouts starting strictly right of rightCol are kept, sorted by start column
            // number. The first match in each scan is then the nearest to the right.
            var tmpList = lytList.
                            Where(tmpLyt => ExtensionMethods.Asc(tmpLyt.GetActualStartCol()) > rightCol).
                            OrderBy(tmpLyt => ExtensionMethods.Asc(tmpLyt.GetActualStartCol())).ToList();
            LayoutDetails howOnRightStart = null;
            LayoutDetails howOnRightEnd = null;

            //for the layout which has start coorindates between input row
            if(forStart || forBoth)
            {
                for(int i = 0; i < tmpList.Count; i++)
                {
                    // The start test needs the layout's first row above actRow and its last row at
                    // or below it. The end test below needs the first row at or above actRow and
                    // the last row strictly below it. A one-row layout on actRow passes neither.
                    if(tmpList[i].GetActualStartRow() < actRow && tmpList[i].GetActualEndRow() >= actRow)
                    {
                        howOnRightStart = tmpList[i];
                        break;
                    }
                }
                if(!forBoth) return howOnRightStart;
            }
            
            //for the layout which has end coordinates between input row
            if(!forStart || forBoth)
            {
                for(int i = 0; i < tmpList.Count; i++)
                {
                    if(tmpList[i].GetActualStartRow() <= actRow && tmpList[i].GetActualEndRow() > actRow)
                    {
                        howOnRightEnd = tmpList[i];
                        break;
                    }
                }
                if(!forBoth) return howOnRightEnd;
            }
            
            //gets the layout which is nearest
            if(forBoth)
            {
                // When both scans found a layout, the one whose start column is further left is
                // returned. On a tie the start-test result is returned.
                if(howOnRightStart == null && howOnRightEnd == null) return null;
                else if(howOnRightStart != null && howOnRightEnd == null) return howOnRightStart;
                else if(howOnRightStart == null && howOnRightEnd != null)
                {
                    return howOnRightEnd;
                }
                else
                {
                    if(ExtensionMethods.Asc(howOnRightStart.GetActualStartCol()) > ExtensionMethods.Asc(howOnRightEnd.GetActualStartCol())) return howOnRightEnd;
                    else return howOnRightStart;
                }
            }
            return null;
        }


        public void AfterLayoutColumnInsert(int endCol, int stRow, int endRow, ref List<LayoutDetails> layouts, ref Excel.Worksheet currWs,Boolean goforTop, Boolean both)
        {
            // The upward branch takes the nearest layout on the right that starts above stRow and
            // reaches it. It shifts that layout's start-column cells from its first row down to
            // stRow-1, so its upper part follows the part already moved. It then repeats upward
            // from that layout's end column.
            if(both || goforTop)
            {
                LayoutDetails tmpLyt = GetNextLayoutOnRightCrossingTheRow(ref layouts, endCol, stRow, true, false);
                if(tmpLyt != null)
                {
                    Excel.Range tmpRange = ((Excel.Worksheet)currWs).get_Range(tmpLyt.GetActualStartCol() + tmpLyt.GetActualStartRow(), tmpLyt.GetActualStartCol() + (stRow - 1));
                    tmpRange.Insert(Excel.XlInsertShiftDirection.xlShiftToRight);
                    // The recursion ends because each step only looks at layouts starting right of
                    // the found layout's end column. The layouts list is not re-read, so positions
                    // are those from before the inserts.
                    AfterLayoutColumnInsert(ExtensionMethods.Asc(tmpLyt.GetActualEndCol()), tmpLyt.GetActualStartRow(), tmpLyt.GetActualEndRow(), ref layouts, ref currWs, true, false);
                }
            }

            // The downward branch takes the nearest layout that covers endRow and continues below
            // it. It shifts that layout's start-column cells from endRow+1 to its last row, then
            // repeats downward. Example: an insert on row 10 next to a layout on rows 6 to 14
            // shifts rows 6 to 9 up top and rows 11 to 14 down below.
            if(both || !goforTop)           
            {
                LayoutDetails tmpLyt = GetNextLayoutOnRightCrossingTheRow(ref layouts, endCol, endRow, false, false);
                if(tmpLyt != null)
                {
                    Excel.Range tmpRange = ((Excel.Worksheet)currWs).get_Range(tmpLyt.GetActualStartCol() + (endRow + 1), tmpLyt.GetActualStartCol() + tmpLyt.GetActualEndRow());
                    tmpRange.Insert(Excel.XlInsertShiftDirection.xlShiftToRight);
                    AfterLayoutColumnInsert(ExtensionMethods.Asc(tmpLyt.GetActualEndCol()), tmpLyt.GetActualStartRow(), tmpLyt.GetActualEndRow(), ref layouts, ref currWs, false, false);
                }
            }
        }

        public void AfterLayoutRowInsert(int endRow, int stCol, int endCol, ref List<LayoutDetails> layouts, ref Excel.Worksheet currWs, Boolean goForLeft, Boolean both)
        {
            // This is the row-wise counterpart of AfterLayoutColumnInsert. The left branch shifts
            // down the cells of a layout below that lie left of stCol on its start row, from its
            // start column to stCol-1, then repeats leftward from that layout.
            if(both || goForLeft)
            {
                LayoutDetails tmpLyt = GetNextLayoutBelowCrossingTheColumn(ref layouts, stCol, endRow, true, false);
                if(tmpLyt != null)
                {
                    Excel.Range tmpRange = ((Excel.Worksheet)currWs).get_Range(tmpLyt.GetActualStartCol() + tmpLyt.GetActualStartRow(), ExtensionMethods.Chr(stCol - 1) + tmpLyt.GetActualStartRow());
                    tmpRange.Insert(Excel.XlInsertShiftDirection.xlShiftDown);
                    AfterLayoutRowInsert(tmpLyt.GetActualEndRow(),ExtensionMethods.Asc(tmpLyt.GetActualStartCol()),ExtensionMethods.Asc(tmpLyt.GetActualEndCol()), ref layouts, ref currWs, true, false);
                }
            }

            // The right branch shifts down the start-row cells of a layout below, from endCol+1 to
            // its end column, then repeats on that layout's bounds. Each step searches strictly
            // below the found layout's end row, so the recursion ends.
            if(both || !goForLeft)           
            {
                LayoutDetails tmpLyt = GetNextLayoutBelowCrossingTheColumn(ref layouts, endCol, endRow, false, false);
                if(tmpLyt != null)
                {
                    Excel.Range tmpRange = ((Excel.Worksheet)currWs).get_Range(ExtensionMethods.Chr(endCol + 1) + tmpLyt.GetActualStartRow(), tmpLyt.GetActualEndCol() + tmpLyt.GetActualStartRow());
                    tmpRange.Insert(Excel.XlInsertShiftDirection.xlShiftDown);
                    AfterLayoutRowInsert(tmpLyt.GetActualEndRow(), ExtensionMethods.Asc(tmpLyt.GetActualStartCol()), ExtensionMethods.Asc(tmpLyt.GetActualEndCol()), ref layouts, ref currWs, false, false);
                }
            }
        }

        public bool AddRowsToTableForCustomeTemplate(int rowCount, bool shiftBelowOrRight, ref Excel.Worksheet ws, int row, string column, bool toReformat)
        {
            // When shiftBelowOrRight is false the new rows go after the clicked row, so the
            // insertion point moves down one row.
            if(!shiftBelowOrRight)
            {
                row = row + 1;
            }
            List<LayoutDetails> allLyt = GetLayoutDetailsFromSheet(ws.Name, true);
            LayoutDetails lytDetail = GetLayoutForCell(column, row, ref allLyt);

            int actStColNo = ExtensionMethods.Asc(lytDetail.GetActualStartCol());
            int actEndColNo = ExtensionMethods.Asc(lytDetail.GetActualEndCol());
            int actStRowNo = lytDetail.GetActualStartRow();
            int actEndRowNo = lytDetail.GetActualEndRow();

            // The insert uses EntireRow, so every column on those rows moves down, including other
            // layouts beside this one. Each pass inserts above the same row and puts borders
            // across the table's columns on the new blank row.
            Excel.Range rng = ((Excel.Worksheet)ws).get_Range(lytDetail.GetActualStartCol() + row, lytDetail.GetActualEndCol() + row).EntireRow;

            for(int i = 0; i < rowCount; i++)
            {
                rng.Insert(Excel.XlInsertShiftDirection.xlShiftDown, false);
                
                ((Excel.Worksheet)ws).get_Range(lytDetail.TablePlaceholder.StartCol + row, lytDetail.TablePlaceholder.EndCol + row).Borders.LineStyle =
                Excel.XlLineStyle.xlContinuous;
            }

            // Only the inner EndRow needs adjusting, because the inserted rows already pushed the
            // bottom tags down. The re-read that follows places the '#TABLE#' tags and
            // placeholders at their new rows.
            lytDetail.EndRow = lytDetail.EndRow + rowCount;
            GetLayoutDetailsFromLayoutCordinates(ref ws, ref lytDetail, true);

            if(toReformat)
            {
                ReFormatLayout(lytDetail, ref ws);
            }

            return true;
        }
        public bool AddRowsToTable(int rowCount, bool shiftBelowOrRight, ref Excel.Worksheet ws, int row,string column,bool toReformat)
        {
            if(!shiftBelowOrRight)
            {
                row = row + 1;
            }
            List<LayoutDetails> allLyt = GetLayoutDetailsFromSheet(ws.Name, true);
            LayoutDetails lytDetail = GetLayoutForCell(column, row, ref allLyt);

            // Rows are refused when the layout has no left or right placeholders. Unlike the
            // custom-template variant, the table cells of each new row are cleared before borders
            // are applied.
            if(lytDetail.LeftPlaceholders().Count ==0 && lytDetail.RightPlaceholders().Count == 0)
            {
                MessageBox.Show("Cannot add another row as layout contains no right or left placeholders");
                return false;
            }

            int actStColNo = ExtensionMethods.Asc(lytDetail.GetActualStartCol());
            int actEndColNo = ExtensionMethods.Asc(lytDetail.GetActualEndCol());
            int actStRowNo = lytDetail.GetActualStartRow();
            int actEndRowNo = lytDetail.GetActualEndRow();

            Excel.Range rng = ((Excel.Worksheet)ws).get_Range(lytDetail.GetActualStartCol() + row, lytDetail.GetActualEndCol() + row).EntireRow;
            for(int i = 0; i < rowCount; i++)
            {
                rng.Insert(Excel.XlInsertShiftDirection.xlShiftDown, false);
                ((Excel.Worksheet)ws).get_Range(lytDetail.TablePlaceholder.StartCol + row, lytDetail.TablePlaceholder.EndCol + row).Clear();
                ((Excel.Worksheet)ws).get_Range(lytDetail.TablePlaceholder.StartCol + row, lytDetail.TablePlaceholder.EndCol + row).Borders.LineStyle =
                Excel.XlLineStyle.xlContinuous;
            }
            lytDetail.EndRow = lytDetail.EndRow + rowCount;
            GetLayoutDetailsFromLayoutCordinates(ref ws, ref lytDetail, true);
            if(toReformat)
            {
                ReFormatLayout(lytDetail, ref ws);
            }
            return true;
        }
        public bool AddColumnsToTableForCustomeTemplate(int colCount, bool shiftBelowOrRight, ref Excel.Worksheet ws, int row, string column, bool toReformat)
        {
            // When shiftBelowOrRight is false the columns go after the clicked column. The column
            // is moved back further down, so the global-placeholder check compares against the
            // clicked column.
            if(!shiftBelowOrRight)
            {
                column = ExtensionMethods.Chr(ExtensionMethods.Asc(column) + 1);
            }
            List<LayoutDetails> allLyt = GetLayoutDetailsFromSheet(ws.Name, true);
            LayoutDetails lytDetail = GetLayoutForCell(column, row, ref allLyt);

            int actStColNo = ExtensionMethods.Asc(lytDetail.GetActualStartCol());
            int actEndColNo = ExtensionMethods.Asc(lytDetail.GetActualEndCol());
            int actStRowNo = lytDetail.GetActualStartRow();
            int actEndRowNo = lytDetail.GetActualEndRow();

            
            string TableEndCol = lytDetail.TablePlaceholder.EndCol;
            // The width of the table's last column is saved before inserting, because the new
            // columns are given this width at the end.
            int width = Convert.ToInt32(((Excel.Worksheet)ws).get_Range(TableEndCol + lytDetail.TablePlaceholder.StartRow,
                                                              Type.Missing).EntireColumn.ColumnWidth);

            // Only the layout's actual rows in the chosen column are inserted, not the whole
            // column. Each pass calls AfterLayoutColumnInsert so layouts on the right that share
            // some of these rows shift as whole blocks.
            Excel.Range tableRange = ((Excel.Worksheet)ws).get_Range(column + lytDetail.GetActualStartRow(), column + lytDetail.GetActualEndRow());

            for(int i = 0; i < colCount; i++)
            {
                tableRange.Insert(Excel.XlInsertShiftDirection.xlShiftToRight, false);
               
                ((Excel.Worksheet)ws).get_Range(column + lytDetail.TablePlaceholder.StartRow, column + lytDetail.TablePlaceholder.EndRow).Clear();
                ((Excel.Worksheet)ws).get_Range(column + lytDetail.TablePlaceholder.StartRow, column + lytDetail.TablePlaceholder.EndRow).Borders.LineStyle =
                Excel.XlLineStyle.xlContinuous;
                //Adjust the layout for the extending the table
                AfterLayoutColumnInsert(actEndColNo, actStRowNo, actEndRowNo, ref allLyt, ref ws, false, true);
            }

            // TablePlaceholder still holds the table as it was before the insert, because
            // lytDetail is re-read only after this point. originalEndCol is therefore the old
            // table end column.
            int originalEndCol = ExtensionMethods.Asc(lytDetail.TablePlaceholder.EndCol);
            if (!shiftBelowOrRight)
                column =(ExtensionMethods.Chr(ExtensionMethods.Asc(column) - 1));
            lytDetail.EndCol = ExtensionMethods.Chr(ExtensionMethods.Asc(lytDetail.EndCol) + colCount); 
            GetLayoutDetailsFromLayoutCordinates(ref ws, ref lytDetail, true);

            List<Placeholder> glbPlc = lytDetail.GlobalPlaceholders();
            if (glbPlc.Count > 0)
            {
                // When columns were appended after the old last table column, the
                // global-placeholder rows are realigned. Each pass inserts a cell at
                // originalEndCol-2 and deletes the one just past the new table end. The global-row
                // cells between those two columns move one step right, and cells beyond the layout
                // stay where they were.
                if (ExtensionMethods.Asc(column) == originalEndCol && !shiftBelowOrRight)
                {
                    for (int i = 0; i < colCount; i++)
                    {
                        Excel.Range dummyRange = ((Excel.Worksheet)ws).get_Range(ExtensionMethods.Chr(originalEndCol - 2) + lytDetail.StartRow, ExtensionMethods.Chr(originalEndCol - 2) + (lytDetail.StartRow + glbPlc.Count - 1));
                        dummyRange.Insert(Excel.XlInsertShiftDirection.xlShiftToRight,Type.Missing);
                        
                        Excel.Range dummyRange2 = ((Excel.Worksheet)ws).get_Range(ExtensionMethods.Chr(ExtensionMethods.Asc(lytDetail.TablePlaceholder.EndCol) + 1) + lytDetail.StartRow, ExtensionMethods.Chr(ExtensionMethods.Asc(lytDetail.TablePlaceholder.EndCol) + 1) + (lytDetail.StartRow + glbPlc.Count - 1));
                        dummyRange2.Delete(Excel.XlDeleteShiftDirection.xlShiftToLeft);
                    }
                }
            }

            if (toReformat)
            {
                ReFormatLayout(lytDetail, ref ws);
            }

            // The saved width goes to the columns right of the old table end, one per inserted
            // column, counting down from colCount to 1.
            for (int i = colCount; i > 0; i--)
            {
                ((Excel.Worksheet)ws).get_Range(ExtensionMethods.Chr(ExtensionMethods.Asc(TableEndCol) + i) + lytDetail.TablePlaceholder.StartRow,
                                                    Type.Missing).EntireColumn.ColumnWidth = width;
            }

            return true;
        }
        public bool AddColumnsToTable(int colCount, bool shiftBelowOrRight, ref Excel.Worksheet ws, int row, string column, bool toReformat)
        {
            if(!shiftBelowOrRight)
            {
                column = ExtensionMethods.Chr(ExtensionMethods.Asc(column) + 1);
            }
            List<LayoutDetails> allLyt = GetLayoutDetailsFromSheet(ws.Name, true);
            LayoutDetails lytDetail = GetLayoutForCell(column, row, ref allLyt);

            // Columns are refused when the layout has no top or bottom placeholders. In every
            // other respect this mirrors AddColumnsToTableForCustomeTemplate step for step.
            if(lytDetail.TopPlaceholders().Count ==0 && lytDetail.BottomPlaceholders().Count == 0)
            {
                MessageBox.Show("Cannot insert value column as there is no top or bottom placeholder");
                return false;
            }                

            int actStColNo = ExtensionMethods.Asc(lytDetail.GetActualStartCol());
            int actEndColNo = ExtensionMethods.Asc(lytDetail.GetActualEndCol());
            int actStRowNo = lytDetail.GetActualStartRow();
            int actEndRowNo = lytDetail.GetActualEndRow();

            //Before Changing the ranges First stote teh current col width in a temp,
            //becuase widh of the col changes based on the last col cells width
            string TableEndCol = lytDetail.TablePlaceholder.EndCol;
            int width = Convert.ToInt32(((Excel.Worksheet)ws).get_Range(TableEndCol + lytDetail.TablePlaceholder.StartRow,
                                                              Type.Missing).EntireColumn.ColumnWidth);

            Excel.Range tableRange = ((Excel.Worksheet)ws).get_Range(column + lytDetail.GetActualStartRow(), column + lytDetail.GetActualEndRow());
            
            for (int i=0;i< colCount;i++)
            {
                
                tableRange.Insert(Excel.XlInsertShiftDirection.xlShiftToRight,false);                                

                ((Excel.Worksheet)ws).get_Range(column + lytDetail.TablePlaceholder.StartRow,column + lytDetail.TablePlaceholder.EndRow).Clear();
             ((Excel.Worksheet)ws).get_Range(column + lytDetail.TablePlaceholder.StartRow, column + lytDetail.TablePlaceholder.EndRow).Borders.LineStyle =
                Excel.XlLineStyle.xlContinuous;
                //Adjust the layout for the extending the table
                AfterLayoutColumnInsert(actEndColNo, actStRowNo, actEndRowNo,ref allLyt, ref ws,false,true);
            }

            int originalEndCol = ExtensionMethods.Asc(lytDetail.TablePlaceholder.EndCol);
            if (!shiftBelowOrRight)
                column =(ExtensionMethods.Chr(ExtensionMethods.Asc(column) - 1));
            lytDetail.EndCol = ExtensionMethods.Chr(ExtensionMethods.Asc(lytDetail.EndCol) + colCount); 
            GetLayoutDetailsFromLayoutCordinates(ref ws, ref lytDetail, true);

            //Advanced logic for the between table insert where the global placeholders should be shifted
            List<Placeholder> glbPlc = lytDetail.GlobalPlaceholders();
            if (glbPlc.Count > 0)
            {
                if (ExtensionMethods.Asc(column) == originalEndCol && !shiftBelowOrRight)
                {
                    for (int i = 0; i < colCount; i++)
                    {
                        // Per inserted column, the global rows get one cell inserted at
                        // originalEndCol-2 and one cell deleted just right of the new table end.
                        // The net effect moves that stretch one step right without moving cells
                        // beyond the layout.
                        Excel.Range dummyRange = ((Excel.Worksheet)ws).get_Range(ExtensionMethods.Chr(originalEndCol - 2) + lytDetail.StartRow, ExtensionMethods.Chr(originalEndCol - 2) + (lytDetail.StartRow + glbPlc.Count - 1));
                        dummyRange.Insert(Excel.XlInsertShiftDirection.xlShiftToRight,Type.Missing);
                        
                        Excel.Range dummyRange2 = ((Excel.Worksheet)ws).get_Range(ExtensionMethods.Chr(ExtensionMethods.Asc(lytDetail.TablePlaceholder.EndCol) + 1) + lytDetail.StartRow, ExtensionMethods.Chr(ExtensionMethods.Asc(lytDetail.TablePlaceholder.EndCol) + 1) + (lytDetail.StartRow + glbPlc.Count - 1));
                        dummyRange2.Delete(Excel.XlDeleteShiftDirection.xlShiftToLeft);
                    }
                }
            }

            if (toReformat)
            {
                ReFormatLayout(lytDetail, ref ws);
            }

            //assign the width to the corresponding col which is inserted
            for(int i = colCount; i > 0; i--)
            {
                ((Excel.Worksheet)ws).get_Range(ExtensionMethods.Chr(ExtensionMethods.Asc(TableEndCol) + i) + lytDetail.TablePlaceholder.StartRow,
                                                    Type.Missing).EntireColumn.ColumnWidth = width;
            }

            return true;
        }

        public void ReFormatLayout(LayoutDetails lytDetail, ref Excel.Worksheet ws)
        {
            // Placeholders are formatted group by group, with the table last so its format wins
            // where they overlap. Top and left placeholders with the id "#CustPlc#" keep their
            // current formatting.
            foreach(Placeholder plc in lytDetail.GlobalPlaceholders())
            {
                Placeholder tmpPlc = plc;
                Excel.Range tmpRng = ((Excel.Worksheet)ws).get_Range(tmpPlc.StartCol + tmpPlc.StartRow,
                                                    tmpPlc.EndCol + tmpPlc.EndRow);
                lytDetail.FormatRange(tmpPlc, ref tmpRng);
            }

            foreach(Placeholder plc in lytDetail.TopPlaceholders())
            {
                Placeholder tmpPlc = plc;
                Excel.Range tmpRng = ((Excel.Worksheet)ws).get_Range(tmpPlc.StartCol + tmpPlc.StartRow,
                                                    tmpPlc.EndCol + tmpPlc.EndRow);
                if(tmpPlc.PlaceholderId != "#CustPlc#")
                    lytDetail.FormatRange(tmpPlc, ref tmpRng);
            }

            foreach(Placeholder plc in lytDetail.BottomPlaceholders())
            {
                Placeholder tmpPlc = plc;
                Excel.Range tmpRng = ((Excel.Worksheet)ws).get_Range(tmpPlc.StartCol + tmpPlc.StartRow,
                                                    tmpPlc.EndCol + tmpPlc.EndRow);
                    lytDetail.FormatRange(tmpPlc, ref tmpRng);
            }


            foreach(Placeholder plc in lytDetail.LeftPlaceholders())
            {
                Placeholder tmpPlc = plc;
                Excel.Range tmpRng = ((Excel.Worksheet)ws).get_Range(tmpPlc.StartCol + tmpPlc.StartRow,
                                                    tmpPlc.EndCol + tmpPlc.EndRow);
                if(tmpPlc.PlaceholderId != "#CustPlc#")
                    lytDetail.FormatRange(tmpPlc, ref tmpRng);
            }

            foreach(Placeholder plc in lytDetail.RightPlaceholders())
            {
                Placeholder tmpPlc = plc;
                Excel.Range tmpRng = ((Excel.Worksheet)ws).get_Range(tmpPlc.StartCol + tmpPlc.StartRow,
                                                    tmpPlc.EndCol + tmpPlc.EndRow);
                lytDetail.FormatRange(tmpPlc, ref tmpRng);
            }

            //Re format the table
            Placeholder plcTable = lytDetail.TablePlaceholder;
            Excel.Range tblRng = ((Excel.Worksheet)ws).get_Range(plcTable.StartCol + plcTable.StartRow,
                                                   plcTable.EndCol + plcTable.EndRow);
            lytDetail.FormatRange(plcTable, ref tblRng);
        }

        public void ReformatCell(string column, int row, ref Excel.Worksheet ws)
        {
            // The sheet is rescanned, so the cell is matched against the layouts as they stand
            // now. When the cell is in no layout, or the layout has no table placeholder, nothing
            // is changed.
            LayoutEditorBL lytBl = new LayoutEditorBL();
            List<LayoutDetails> allLayouts = lytBl.GetLayoutDetailsFromSheet(ws.Name, true);
            if(allLayouts == null || allLayouts.Count == 0) return;

            LayoutDetails _tmpForTable = lytBl.GetLayoutForCell(column, row, ref allLayouts);
            if(_tmpForTable == null)
                return;

            Placeholder tmpPlc = _tmpForTable.TablePlaceholder;
            if(tmpPlc == null) return;

            Excel.Range tmpRng = ((Excel.Worksheet)ws).get_Range(column + row,
                                                column + row);

            // Only this one cell is formatted, and it always gets the table's format, whichever
            // placeholder actually covers it.
            _tmpForTable.FormatRange(tmpPlc, ref tmpRng);
        }

        public bool AddPlaceholderToLayout(string plcId, bool shiftBelowOrRight, ref LayoutDetails lytDetail, ref Excel.Worksheet ws, int row, string column, string region)
        {
#region Get the layout details

            // The region of the clicked cell is compared with the region asked for. When they
            // differ, the insertion point moves to a fixed spot in the requested region, so a
            // click anywhere in the layout still places the new placeholder correctly.
            Placeholder clickedPlc = GetPlaceholderForCell(column, row, ref lytDetail);
            string clickedRegion = string.Empty;
            if(clickedPlc != null)
                clickedRegion = lytDetail.GetPlaceholderRegion(clickedPlc);

            //adjust the point of insertion in the follwoing conditions
            //1) Select top/bottom/global to insert left or right placeholder
            //2) Select left/right/global to insert top or bottom placeholder
            //3) Select left/right/top/bottom to insert global placeholder            
            string refColument = string.Empty;
            int refRow = 0;

            refColument = column;
            refRow = row;

            if(region != clickedRegion)
            {
                if(region == PlaceholderType.Left)
                {
                    // Left goes to StartCol and right goes two columns past the table's end. Top
                    // goes to the first row after the global rows, bottom goes two rows below the
                    // table's end, and global goes to StartRow in the table's end column.
                    refColument = lytDetail.StartCol;
                }
                else if(region == PlaceholderType.Right)
                {
                    refColument = ExtensionMethods.Chr(ExtensionMethods.Asc(lytDetail.TablePlaceholder.EndCol) + 2);
                }
                else if(region == PlaceholderType.Top)
                {
                    refRow = lytDetail.StartRow + lytDetail.GlobalPlaceholders().Count;
                }
                else if(region == PlaceholderType.Bottom)
                {
                    refRow = lytDetail.TablePlaceholder.EndRow + 2;
                }
                else if(region == PlaceholderType.Global)
                {
                    refRow = lytDetail.StartRow;
                    refColument = lytDetail.TablePlaceholder.EndCol;
                }
            }

            List<LayoutDetails> allLyt = GetLayoutDetailsFromSheet(ws.Name, true);

            //shift the layout
            int actStColNo = ExtensionMethods.Asc(lytDetail.GetActualStartCol());
            int actEndColNo = ExtensionMethods.Asc(lytDetail.GetActualEndCol());
            int actStRowNo = lytDetail.GetActualStartRow();
            int actEndRowNo = lytDetail.GetActualEndRow();
#endregion

            Boolean checkInsert = false;
            if(region == PlaceholderType.Left || region == PlaceholderType.Right)
            {
                // When inserting after the reference point into a region that already has
                // placeholders, the insertion point moves one column right.
                if(!shiftBelowOrRight)
                {
                    if(region == PlaceholderType.Left && lytDetail.LeftPlaceholders().Count > 0)
                        refColument = ExtensionMethods.Chr(ExtensionMethods.Asc(refColument) + 1);
                    else if(region == PlaceholderType.Right && lytDetail.RightPlaceholders().Count > 0)
                        refColument = ExtensionMethods.Chr(ExtensionMethods.Asc(refColument) + 1);
                }

                checkInsert = false;
                // checkInsert marks a click on the column just left of the table, inserting to the
                // right, while top placeholders exist. In that case the header block beside the
                // table is moved after the insert.
                if (column == ExtensionMethods.Chr(ExtensionMethods.Asc(lytDetail.TablePlaceholder.StartCol) - 1) && !shiftBelowOrRight && lytDetail.TopPlaceholders().Count > 0)
                {
                    checkInsert = true;
                }

                Excel.Range plcRng = ((Excel.Worksheet)ws).get_Range(refColument + lytDetail.GetActualStartRow(),
                                                   refColument + lytDetail.GetActualEndRow());

                // Cells in refColument are inserted over the layout's actual rows only.
                // AfterLayoutColumnInsert, called with the pre-insert bounds, keeps the
                // neighbouring layouts on the right intact.
                plcRng.Insert(Excel.XlInsertShiftDirection.xlShiftToRight, false);

                AfterLayoutColumnInsert(actEndColNo, actStRowNo, actEndRowNo, ref allLyt, ref ws, false, true);

                plcRng = plcRng.get_Offset(Type.Missing, -1);

                Placeholder newPlaceholder = new Placeholder();
                newPlaceholder.PlaceholderId = plcId;
                newPlaceholder.StartRow = lytDetail.TablePlaceholder.StartRow;
                newPlaceholder.EndRow = lytDetail.TablePlaceholder.EndRow;
                // The new vertical placeholder takes refColument over the table's rows. Its id is
                // written into the reference row, which is what the next re-read uses to find it.
                newPlaceholder.StartCol = refColument;
                newPlaceholder.EndCol = refColument;

                plcRng = ((Excel.Worksheet)ws).get_Range(newPlaceholder.StartCol + newPlaceholder.StartRow,
                                                            newPlaceholder.EndCol + newPlaceholder.EndRow);

                ((Excel.Worksheet)ws).get_Range(newPlaceholder.StartCol + lytDetail.GetReferenceRow(),
                                                            Type.Missing)
                                     .Value2 = newPlaceholder.PlaceholderId;

                lytDetail.EndCol = ExtensionMethods.Chr(ExtensionMethods.Asc(lytDetail.EndCol) + 1);
                lytDetail.Placeholders.Add(newPlaceholder);
                if(newPlaceholder.PlaceholderId == "#DOM#")
                {
                    lytDetail.UpdateDomainTagPlaceholder(newPlaceholder, ref ws, true);
                }

                // TablePlaceholder still holds the pre-insert position here. The rows from
                // StartRow down to two above the table are copied one column right from the column
                // left of the old table start, and the source cells are then cleared.
                if(checkInsert)
                {
                    string refColl = ExtensionMethods.Chr(ExtensionMethods.Asc(lytDetail.TablePlaceholder.StartCol) - 1);
                    string refColr = ExtensionMethods.Chr(ExtensionMethods.Asc(refColl) + 1);

                    Excel.Range copyFrom = ((Excel.Worksheet)ws).get_Range(refColl + lytDetail.StartRow,
                       refColl + (lytDetail.TablePlaceholder.StartRow - 2));
                    Excel.Range copyTo = ((Excel.Worksheet)ws).get_Range(refColr + lytDetail.StartRow,
                        refColr + (lytDetail.TablePlaceholder.StartRow - 2));
                    copyFrom.Copy(copyTo);
                    copyFrom.Clear();
                }

                //get the sync with available but in-sync cosed down stuf
                GetLayoutDetailsFromLayoutCordinates(ref ws, ref lytDetail, true);
                //add coloring
                lytDetail.FormatRange(newPlaceholder, ref plcRng);
            }

            //Handeling top and bottom placeholder
            else if(region == PlaceholderType.Top || region == PlaceholderType.Bottom || region == PlaceholderType.Global)
            {
                // When inserting after the reference row into a region that already has
                // placeholders, the insertion point moves one row down.
                if(!shiftBelowOrRight)
                {
                    if(region == PlaceholderType.Top && lytDetail.TopPlaceholders().Count > 0)
                        refRow = refRow + 1;
                    else if(region == PlaceholderType.Bottom && lytDetail.BottomPlaceholders().Count > 0)
                        refRow = refRow + 1;
                    else if(region == PlaceholderType.Global && lytDetail.GlobalPlaceholders().Count > 0)
                        refRow = refRow + 1;
                }
                
                Excel.Range plcRng = ((Excel.Worksheet)ws).get_Range(lytDetail.GetActualStartCol() + refRow.ToString(),
                                                    lytDetail.GetActualEndCol() + refRow.ToString()).EntireRow;

                // A whole row is inserted, so every column on the sheet moves down below refRow.
                // The new placeholder is one cell in the table's end column when global, and
                // otherwise spans the table's columns.
                plcRng.Insert(Excel.XlInsertShiftDirection.xlShiftDown, Type.Missing);

                plcRng = plcRng.get_Offset(-1, Type.Missing);

                Placeholder newPlaceholder = new Placeholder();
                newPlaceholder.PlaceholderId = plcId;
                newPlaceholder.StartRow = refRow;
                newPlaceholder.EndRow = refRow;
                newPlaceholder.EndCol = lytDetail.TablePlaceholder.EndCol;                
                if(region == PlaceholderType.Global)
                    newPlaceholder.StartCol = newPlaceholder.EndCol;
                else
                    newPlaceholder.StartCol = lytDetail.TablePlaceholder.StartCol;


                plcRng = ((Excel.Worksheet)ws).get_Range(newPlaceholder.StartCol + newPlaceholder.StartRow,
                                                            newPlaceholder.EndCol + newPlaceholder.EndRow);

                ((Excel.Worksheet)ws).get_Range(lytDetail.GetReferenceCol() + newPlaceholder.StartRow,
                                                            Type.Missing)
                                     .Value2 = newPlaceholder.PlaceholderId;
                lytDetail.EndRow = lytDetail.EndRow + 1;
                lytDetail.Placeholders.Add(newPlaceholder);
                if(newPlaceholder.PlaceholderId == "#DOM#")
                {
                    lytDetail.UpdateDomainTagPlaceholder(newPlaceholder, ref ws, true);
                }
                GetLayoutDetailsFromLayoutCordinates(ref ws, ref lytDetail, true);
                lytDetail.FormatRange(newPlaceholder, ref plcRng);
                
            }
            else throw new Exception("Invalid region in the layout to add a placeholder");

            return true;
        }

        public void AddPlaceholderToTable(string PlcId, string Col, ref LayoutDetails lytDetail, ref Excel.Worksheet ws)
        {
            // Nothing is inserted here; the column is expected to exist already. The new
            // placeholder spans the table's rows at Col, and its id is written into the reference
            // row. EndCol grows by one, and lytDetail is not re-read from the sheet.
            Excel.Range plcRng = ((Excel.Worksheet)ws).get_Range(Col + lytDetail.GetActualStartRow(),
                                                Col + lytDetail.GetActualEndRow());

            plcRng = plcRng.get_Offset(Type.Missing, -1);

            Placeholder newPlaceholder = new Placeholder();
            newPlaceholder.PlaceholderId = PlcId;
            newPlaceholder.StartRow = lytDetail.TablePlaceholder.StartRow;
            newPlaceholder.EndRow = lytDetail.TablePlaceholder.EndRow;
            newPlaceholder.StartCol = Col;
            newPlaceholder.EndCol = Col;
            
            plcRng = ((Excel.Worksheet)ws).get_Range(newPlaceholder.StartCol + newPlaceholder.StartRow,
                                                        newPlaceholder.EndCol + newPlaceholder.EndRow);

            lytDetail.FormatRange(newPlaceholder, ref plcRng);
            
            ((Excel.Worksheet)ws).get_Range(newPlaceholder.StartCol + lytDetail.GetReferenceRow(),
                                                Type.Missing)
                                 .Value2 = newPlaceholder.PlaceholderId;
            lytDetail.EndCol = ExtensionMethods.Chr(ExtensionMethods.Asc(lytDetail.EndCol) + 1);
            lytDetail.Placeholders.Add(newPlaceholder);
        }

        public string DeleteRowsFromTable(int rowCount, ref Excel.Worksheet ws, int row, string column, bool toReformat)
        {
            List<LayoutDetails> allLyt = GetLayoutDetailsFromSheet(ws.Name, true);
            LayoutDetails lytDetail = GetLayoutForCell(column, row, ref allLyt);
            
            // Worked example with table rows 10 to 15: deleting 3 rows from row 14 gives 14+3-15 =
            // 2, which is more than 1, so the reply reports an excess of 1. Deleting 6 rows from
            // row 10 gives exactly 1 while starting at the table's first row, which would remove
            // the whole table, so it is refused.
            if(lytDetail.TablePlaceholder.EndRow == lytDetail.TablePlaceholder.StartRow)
            {
                return "Table placeholder must have atleast 1 row";
            }

            if(row + rowCount - lytDetail.TablePlaceholder.EndRow > 1)
            {
                return "Number of columns entered exceeding the column boundary by " +
                    (row + rowCount - lytDetail.TablePlaceholder.EndRow - 1);
            }

            if(row + rowCount - lytDetail.TablePlaceholder.EndRow == 1 && row == lytDetail.TablePlaceholder.StartRow)
            {
                return "Table-placeholder must have atleast one row";
            }
            
            int actStColNo = ExtensionMethods.Asc(lytDetail.GetActualStartCol());
            int actEndColNo = ExtensionMethods.Asc(lytDetail.GetActualEndCol());
            int actStRowNo = lytDetail.GetActualStartRow();
            int actEndRowNo = lytDetail.GetActualEndRow();
                                    
            // Each pass deletes the whole row at the same index. The next original row moves up
            // into place, so rowCount consecutive rows go, together with anything beside the
            // layout on those rows.
            for(int i = 0; i < rowCount; i++)
            {
                Excel.Range rowRange = ((Excel.Worksheet)ws).get_Range(lytDetail.GetActualStartCol() + row,
                                                 lytDetail.GetActualEndCol() + row).EntireRow;
                rowRange.Delete(Excel.XlDeleteShiftDirection.xlShiftUp);
            }
            
            lytDetail.EndRow = lytDetail.EndRow - rowCount;
            GetLayoutDetailsFromLayoutCordinates(ref ws, ref lytDetail, true);
            if(toReformat)
            {
                ReFormatLayout(lytDetail, ref ws);
            }
            return "";
        }

        public string DeleteColumnsFromTable(int colCount, ref Excel.Worksheet ws, int row, string column, bool toReformat)
        {
            List<LayoutDetails> allLyt = GetLayoutDetailsFromSheet(ws.Name, true);
            LayoutDetails lytDetail = GetLayoutForCell(column, row, ref allLyt);

            if(lytDetail.TablePlaceholder.StartCol == lytDetail.TablePlaceholder.EndCol)
            {
                return "Table placeholder must have atleast 1 column";
            }

            // The column checks use the same arithmetic as the row checks, with column numbers
            // from Asc in place of row numbers.
            if(ExtensionMethods.Asc(column) + colCount - ExtensionMethods.Asc(lytDetail.TablePlaceholder.EndCol) > 1)
            {
                return "Number of columns entered exceeding the column boundary by " +
                    (ExtensionMethods.Asc(column) + colCount - ExtensionMethods.Asc(lytDetail.TablePlaceholder.EndCol) - 1);
            }

            if(ExtensionMethods.Asc(column) + colCount - ExtensionMethods.Asc(lytDetail.TablePlaceholder.EndCol) == 1 &&
                column == lytDetail.TablePlaceholder.StartCol)
            {
                return "Table-placeholder must have atleast one colum";
            }
            
            int actStColNo = ExtensionMethods.Asc(lytDetail.GetActualStartCol());
            int actEndColNo = ExtensionMethods.Asc(lytDetail.GetActualEndCol());
            int actStRowNo = lytDetail.GetActualStartRow();
            int actEndRowNo = lytDetail.GetActualEndRow();

            List<Placeholder> glbPlc = lytDetail.GlobalPlaceholders();
            
            if (glbPlc.Count > 0)
            {
                // When the deletion reaches the table's last column, the global-row cells are
                // realigned. Each pass deletes a cell left of the chosen column and inserts one
                // just past the table end, so the global cells shift one column left. Example:
                // table on 5 to 9, deleting 2 from column 8 moves a global cell from 9 to 7, the
                // new table end.
                if (ExtensionMethods.Asc(column) + colCount - ExtensionMethods.Asc(lytDetail.TablePlaceholder.EndCol) == 1)
                {
                    for (int i = 0; i < colCount; i++)
                    {
                        Excel.Range dummyRange = ((Excel.Worksheet)ws).get_Range(ExtensionMethods.Chr(ExtensionMethods.Asc(column) - 1) + lytDetail.StartRow, ExtensionMethods.Chr(ExtensionMethods.Asc(column) - 1) + (lytDetail.StartRow + glbPlc.Count - 1));
                        dummyRange.Delete(Excel.XlDeleteShiftDirection.xlShiftToLeft);

                        dummyRange = ((Excel.Worksheet)ws).get_Range(ExtensionMethods.Chr(ExtensionMethods.Asc(lytDetail.TablePlaceholder.EndCol) + 1) + lytDetail.StartRow, ExtensionMethods.Chr(ExtensionMethods.Asc(lytDetail.TablePlaceholder.EndCol) + 1) + (lytDetail.StartRow + glbPlc.Count - 1));
                        dummyRange.Insert(Excel.XlInsertShiftDirection.xlShiftToRight, false);

                    }
                }
            }

            for(int i = 0; i < colCount; i++)
            {
                // A cell deletion over the layout's rows, followed by an insert at the layout's
                // actual end column, pulls the layout's content left by one. Content right of the
                // layout stays in place. The end column is read from the unchanged lytDetail, so
                // it is the same column on every pass.
                Excel.Range colRange = ((Excel.Worksheet)ws).get_Range(column + lytDetail.GetActualStartRow(),
                                                 column + lytDetail.GetActualEndRow());
                colRange.Delete(Excel.XlDeleteShiftDirection.xlShiftToLeft);
                Excel.Range colRange1 = ((Excel.Worksheet)ws).get_Range(lytDetail.GetActualEndCol() + lytDetail.GetActualStartRow(),
                                                 lytDetail.GetActualEndCol() + lytDetail.GetActualEndRow());
                colRange1.Insert(Excel.XlInsertShiftDirection.xlShiftToRight, Type.Missing);
            }


            lytDetail.EndCol = ExtensionMethods.Chr(ExtensionMethods.Asc(lytDetail.EndCol) - colCount);
            GetLayoutDetailsFromLayoutCordinates(ref ws, ref lytDetail, true);
            if(toReformat)
            {
                ReFormatLayout(lytDetail, ref ws);
            }
            return "";
        }

        public string DeletePlaceholderFromLayout()
        {
            // The placeholder to delete is the one under the active cell of the active sheet. The
            // method returns a message rather than throwing when the cell is in no layout or
            // covers no placeholder.
            Excel.Worksheet currWs = CommonData._WORKBOOK.ActiveSheet as Excel.Worksheet;
            Excel.Range activeCell = CommonData._WORKBOOK.Application.ActiveCell;
            List<LayoutDetails> allLyt = GetLayoutDetailsFromSheet(currWs.Name, true);
            LayoutDetails lytDetails = GetLayoutForCell(ExtensionMethods.Chr(activeCell.Column), activeCell.Row, ref allLyt);
            if(lytDetails == null)
                return "Invalid region in the layout to delete placeholder";
            Placeholder plc = GetPlaceholderForCell(ExtensionMethods.Chr(activeCell.Column),activeCell.Row, ref lytDetails);
            if(plc == null)
                return "Invalid region in the layout to delete placeholder";
            
            string validationMessage = lytDetails.ValidatePlaceholderToDelete(plc.PlaceholderId,lytDetails.GetPlaceholderRegion(plc));
            if(validationMessage!= "")
            {
                return validationMessage;
            }

            //remove lyt open tagging       
            if (plc.PlaceholderId == "#PRIM#")
                lytDetails.ClearPrimaryTagPlaceholder(plc, ref currWs);
            else if(plc.PlaceholderId == "#DOM#")
                lytDetails.UpdateDomainTagPlaceholder(plc, ref currWs, false);
            else if(plc.PlaceholderId == "#DYNDOM#" || plc.PlaceholderId == "#EXTDOM#")
            {
                //do nothing
            }

            if(lytDetails.IsPlaceholderVertical(plc))
            {
                Excel.Range delRng = null;

                // #STDT# is deleted together with the column to its right, and #ENDT# together
                // with the column to its left. Any other vertical placeholder takes only its own
                // column.
                if(plc.PlaceholderId == "#STDT#")
                {
                    delRng = ((Excel.Worksheet)currWs).get_Range(ExtensionMethods.Chr(activeCell.Column) + lytDetails.GetActualStartRow(),
                                                 ExtensionMethods.Chr(activeCell.Column + 1) + lytDetails.GetActualEndRow());
                }
                else if(plc.PlaceholderId == "#ENDT#")
                {
                    delRng = ((Excel.Worksheet)currWs).get_Range(ExtensionMethods.Chr(activeCell.Column - 1) + lytDetails.GetActualStartRow(),
                                                 ExtensionMethods.Chr(activeCell.Column) + lytDetails.GetActualEndRow());
                }
                else
                {
                    delRng = ((Excel.Worksheet)currWs).get_Range(ExtensionMethods.Chr(activeCell.Column) + lytDetails.GetActualStartRow(), ExtensionMethods.Chr(activeCell.Column) + lytDetails.GetActualEndRow());
                }

                // When the deleted column is the one just left of the table, the header block
                // above the table moves one column left, unless that target is the reference
                // column. The source block is then cleared.
                if(ExtensionMethods.Chr(delRng.Column) == ExtensionMethods.Chr(ExtensionMethods.Asc(lytDetails.TablePlaceholder.StartCol) - 1))
                {
                    string refColl = ExtensionMethods.Chr(ExtensionMethods.Asc(lytDetails.TablePlaceholder.StartCol) - 1);
                    string refColr = ExtensionMethods.Chr(ExtensionMethods.Asc(refColl) - 1);

                    Excel.Range copyFrom = ((Excel.Worksheet)currWs).get_Range(refColl + lytDetails.StartRow,
                       refColl + (lytDetails.TablePlaceholder.StartRow - 2));
                    
                    if(refColr != lytDetails.GetReferenceCol())
                    {
                        Excel.Range copyTo = ((Excel.Worksheet)currWs).get_Range(refColr + lytDetails.StartRow,
                        refColr + (lytDetails.TablePlaceholder.StartRow - 2));
                        copyFrom.Copy(copyTo);
                    }
                    copyFrom.Clear();
                }

                // After the delete, a blank column of cells is inserted at the layout's actual end
                // column, so content right of the layout keeps its position.
                delRng.Delete(Excel.XlDeleteShiftDirection.xlShiftToLeft);
                Excel.Range insertRng = ((Excel.Worksheet)currWs).get_Range(lytDetails.GetActualEndCol() + lytDetails.GetActualStartRow(),
                                                     lytDetails.GetActualEndCol() + lytDetails.GetActualEndRow());

                insertRng.Insert(Excel.XlInsertShiftDirection.xlShiftToRight, Type.Missing);
                lytDetails.EndCol = ExtensionMethods.Chr(ExtensionMethods.Asc(lytDetails.EndCol) - 1);
                GetLayoutDetailsFromLayoutCordinates(ref currWs, ref lytDetails, true);
            }
            else if(lytDetails.IsPlaceholderHorizontal(plc)  || lytDetails.IsPlaceholderGlobal(plc))
            {
                Excel.Range delRng = null;
                // Row deletion follows the same pairing: #STDT# with the row below, #ENDT# with
                // the row above. get_Range accepts the corners in either order. Whole rows are
                // deleted, so content beside the layout on those rows goes too.
                if(plc.PlaceholderId == "#STDT#")
                {
                    delRng = ((Excel.Worksheet)currWs).get_Range(lytDetails.GetActualStartCol() + activeCell.Row,
                                                 lytDetails.GetActualEndCol() + (activeCell.Row + 1)).EntireRow;
                }
                else if(plc.PlaceholderId == "#ENDT#")
                {
                    delRng = ((Excel.Worksheet)currWs).get_Range(lytDetails.GetActualStartCol() + activeCell.Row,
                                                 lytDetails.GetActualEndCol() + (activeCell.Row - 1)).EntireRow;
                }
                else
                {
                    delRng = ((Excel.Worksheet)currWs).get_Range(lytDetails.GetActualStartCol() + activeCell.Row,
                                                 lytDetails.GetActualEndCol() + activeCell.Row).EntireRow;
                }

                delRng.Delete(Excel.XlDeleteShiftDirection.xlShiftUp);
                lytDetails.EndRow = lytDetails.EndRow - 1;
                GetLayoutDetailsFromLayoutCordinates(ref currWs, ref lytDetails, true);
            }
            else return "Invalid region in the layout to delete placeholder";

            return "Placeholder deleted successfully";
        }

        public string GetLayoutPartialColumns(ref Excel.Worksheet currWs, ref LayoutDetails lyt, string strTag)
        {
            string retVal = "";
            // For "Date" the consolidated column found by GenerateTemplate is used, falling back
            // to the layout's EndCol when it returns an empty string.
            if (strTag == "Date")
            {
                iFile.Package.GenerateTemplate.IsConsolidatedPlaceholderPresent(lyt, ref currWs, ref retVal);
                if (retVal == "")
                    retVal = lyt.EndCol;
            }
            else if (strTag == "Dimension")
            {
                int startDateRow = 0;
                string consolidatedCol = "";
                iFile.Package.GenerateTemplate.IsConsolidatedPlaceholderPresent(lyt, ref currWs, ref consolidatedCol);
                // For "Dimension" the start-date row is taken from the top #STDT# placeholder. If
                // several exist, the last one in the list wins, and the result stays empty when
                // there is none.
                foreach (Placeholder plc in lyt.TopPlaceholders())
                {
                    if (plc.PlaceholderId == "#STDT#")
                    {
                        startDateRow = plc.StartRow;
                    }
                }

                if (startDateRow != 0)
                {
                    // Table columns are walked left to right. A column letter is appended when its
                    // cell on the start-date row is non-empty and its text does not already occur
                    // in retVal. The walk stops at the consolidated column once at least one
                    // column has been collected.
                    for (int i = ExtensionMethods.Asc(lyt.TablePlaceholder.StartCol); i <= ExtensionMethods.Asc(lyt.TablePlaceholder.EndCol); i++)
                    {
                        string cellValue = ExtensionMethods.ToNullString(((Excel.Worksheet)currWs).get_Range(ExtensionMethods.Chr(i) + startDateRow, Type.Missing).Value2);
                        if (cellValue != null)
                        {
                            if (!retVal.Contains(cellValue))
                            {
                                retVal = retVal + "," + ExtensionMethods.Chr(i);
                            }
                        }
                        if (retVal != "" && ExtensionMethods.Chr(i) == consolidatedCol)
                        {
                            break;
                        }
                    }
                    retVal = retVal.TrimStart(',');
                }
            }
            return retVal;
        }

        public string ShiftColumnInLayout(ref Excel.Worksheet currWs, ref LayoutDetails lyt, int offSet, bool isRight)
        {
            string retVal = "";
            Excel.Range activeCell = currWs.Application.ActiveCell;
            int startRow = lyt.GetActualStartRow();
            Excel.Range sourceRange, targetRange;
            if (isRight)
            {
                // The move is refused when the target would pass the table's end column, and the
                // returned text then carries the reason. Inserting the cut cells before column
                // active+offSet+1 leaves them at active+offSet once the source is gone. Example:
                // active column 6, offset 2 ends at column 8.
                if (ExtensionMethods.Asc(lyt.TablePlaceholder.EndCol) < activeCell.Column + offSet)
                {
                    retVal = "The column offset exceeds the layout range. Please select the approprite offset.";
                    return retVal;
                }
                sourceRange = ((Excel.Worksheet)currWs).get_Range(ExtensionMethods.Chr(activeCell.Column) + startRow,
                                                ExtensionMethods.Chr(activeCell.Column) + lyt.GetActualEndRow());
                targetRange = ((Excel.Worksheet)currWs).get_Range(ExtensionMethods.Chr(activeCell.Column + offSet + 1) + startRow,
                                                ExtensionMethods.Chr(activeCell.Column + offSet + 1) + lyt.GetActualEndRow());
                targetRange.Insert(Excel.XlDirection.xlToRight, sourceRange.Cut(Type.Missing));
            }
            else
            {
                // Moving left inserts the cut cells at active-offSet, and they land in that
                // column. The move is refused when that column would fall left of the table's
                // start.
                if (ExtensionMethods.Asc(lyt.TablePlaceholder.StartCol) > activeCell.Column - offSet)
                {
                    retVal = "The column offset exceeds the layout range. Please select the approprite offset.";
                    return retVal;
                }
                sourceRange = ((Excel.Worksheet)currWs).get_Range(ExtensionMethods.Chr(activeCell.Column) + startRow,
                                                ExtensionMethods.Chr(activeCell.Column) + lyt.GetActualEndRow());
                targetRange = ((Excel.Worksheet)currWs).get_Range(ExtensionMethods.Chr(activeCell.Column - offSet) + startRow,
                                                ExtensionMethods.Chr(activeCell.Column - offSet) + lyt.GetActualEndRow());
                targetRange.Insert(Excel.XlDirection.xlToRight, sourceRange.Cut(Type.Missing));
            }
            return retVal;
        }

        public string ShiftRowInLayout(ref Excel.Worksheet currWs, ref LayoutDetails lyt, int offSet, bool isBelow)
        {
            string retVal = "";
            Excel.Range activeCell = currWs.Application.ActiveCell;
            Excel.Range sourceRange, targetRange;
            if (isBelow)
            {
                // Moving down uses whole rows for both source and target, so every column on the
                // row moves. Inserting before row active+offSet+1 leaves the row at active+offSet.
                if (lyt.TablePlaceholder.EndRow < activeCell.Row + offSet)
                {
                    retVal = "The row offset exceeds the layout range. Please select the approprite offset.";
                    return retVal;
                }
                sourceRange = ((Excel.Worksheet)currWs).get_Range(lyt.GetActualStartCol() + activeCell.Row,
                                                lyt.GetActualEndCol() + activeCell.Row).EntireRow;
                targetRange = ((Excel.Worksheet)currWs).get_Range(lyt.GetActualStartCol() + (activeCell.Row + offSet + 1),
                                                lyt.GetActualEndCol() + (activeCell.Row + offSet + 1)).EntireRow;
                targetRange.Insert(Excel.XlDirection.xlDown, sourceRange.Cut(Type.Missing));
            }
            else
            {
                // Moving up uses only the layout's own columns rather than whole rows. The cut
                // cells land on row active-offSet, and the move is refused when that row is above
                // the table's start.
                if (lyt.TablePlaceholder.StartRow > activeCell.Row - offSet)
                {
                    retVal = "The row offset exceeds the layout range. Please select the approprite offset.";
                    return retVal;
                }
                sourceRange = ((Excel.Worksheet)currWs).get_Range(lyt.GetActualStartCol() + activeCell.Row,
                                                lyt.GetActualEndCol() + activeCell.Row);
                targetRange = ((Excel.Worksheet)currWs).get_Range(lyt.GetActualStartCol() + (activeCell.Row - offSet),
                                                lyt.GetActualEndCol() + (activeCell.Row - offSet));
                targetRange.Insert(Excel.XlDirection.xlDown, sourceRange.Cut(Type.Missing));
            }
            return retVal;
        }

        public void DeletePlaceholderFromLayout(ref Excel.Worksheet curWs, ref LayoutDetails lytDet, ref Placeholder plc)
        {
            LayoutEditorBL lytBl = new LayoutEditorBL();
            // A horizontal placeholder is removed by deleting its whole row. A vertical one loses
            // its column cells over the layout's rows, shifting content left.
            if (lytDet.IsPlaceholderHorizontal(plc))
            {
                ((Excel.Worksheet)curWs).get_Range(plc.StartCol + plc.StartRow, Type.Missing).EntireRow.Delete(Excel.XlDeleteShiftDirection.xlShiftUp);
            }
            else if (lytDet.IsPlaceholderVertical(plc))
            {
                // For the column right beside the table, the cells are deleted in two stretches,
                // from the actual start row to above StartRow and from just above the table to the
                // actual end row. The header rows in between are then replaced by cutting the
                // header block one column left, when top placeholders exist.
                if (ExtensionMethods.Asc(plc.StartCol) + 1 == ExtensionMethods.Asc(lytDet.TablePlaceholder.StartCol))
                {
                    ((Excel.Worksheet)curWs).get_Range(plc.StartCol + lytDet.GetActualStartRow(),
                                                plc.StartCol + (lytDet.StartRow - 1)).Delete(Excel.XlDeleteShiftDirection.xlShiftToLeft);
                    ((Excel.Worksheet)curWs).get_Range(plc.StartCol + (plc.StartRow - 1),
                                                plc.StartCol + lytDet.GetActualEndRow()).Delete(Excel.XlDeleteShiftDirection.xlShiftToLeft);
                    if (lytDet.TopPlaceholders().Count > 0)
                    {
                        Excel.Range cutRange = ((Excel.Worksheet)curWs).get_Range(plc.StartCol + lytDet.StartRow,
                                                lytDet.GetActualEndCol() + (lytDet.TablePlaceholder.StartRow - 2)).Cut(Type.Missing) as Excel.Range;
                        Excel.Range pasteRange = ((Excel.Worksheet)curWs).get_Range(ExtensionMethods.Chr(ExtensionMethods.Asc(plc.StartCol) - 1) + lytDet.StartRow,
                                                ExtensionMethods.Chr(ExtensionMethods.Asc(lytDet.GetActualEndCol()) - 1) + (lytDet.TablePlaceholder.StartRow - 2));
                        ((Excel.Worksheet)curWs).Paste(pasteRange, false);
                    }
                }
                else
                {
                    ((Excel.Worksheet)curWs).get_Range(plc.StartCol + lytDet.GetActualStartRow(),
                                                plc.EndCol + lytDet.GetActualEndRow()).Delete(Excel.XlDeleteShiftDirection.xlShiftToLeft);
                }
            }
            // The layout is re-read from the sheet so its placeholders and table match the cells
            // after the deletion.
            lytBl.GetLayoutDetailsFromLayoutCordinates(ref curWs, ref lytDet, true);
        }

        public bool isWholeSheetSelected()
        {
            Boolean retVal = false;
            Excel.Worksheet activeWs = CommonData._WORKBOOK.ActiveSheet as Excel.Worksheet;
            // Selecting the whole sheet gives an R1C1 address spanning row 1 to the sheet's last
            // row, for example "R1:R1048576" on a sheet of 1048576 rows. The selection is compared
            // with that exact string.
            string checkFullSheet = "R1:R";
            Excel.Range rng = (CommonData._WORKBOOK.ActiveSheet as Excel.Worksheet).UsedRange;
            try
            {
                //Here we are checking if the whole sheet is selected or not, so the selectionRange must be like "R1:R16000"
                //or anything, so we need to make a string with "R1:R".RowCount, instead of sending the whole UsedRange which
                //result in picking up the whole sheet, instead of only the whole rows
                checkFullSheet += activeWs.Cells.Rows.Count.ToString();
                // Any failure here, such as a selection that is not a range, leaves the result
                // false.
                string selectionRange = (CommonData._WORKBOOK.Application.Selection as Excel.Range).get_Address(Type.Missing, Type.Missing, Excel.XlReferenceStyle.xlR1C1, Type.Missing, Type.Missing);
                if(checkFullSheet == selectionRange)
                {
                    retVal= true;
                }
            }
            catch{}
            return retVal;
          
        }
        internal List<string> GetPlaceholderColumnsInTable(LayoutDetails lyt)
        {
            List<string> retVal = new List<string>();
            // Each table column is probed on the table's first row, and the column is kept when
            // the covering placeholder is vertical and not the table. The table placeholder acts
            // as a fallback, so the lookup finds a placeholder for every probed cell.
            for (int i = ExtensionMethods.Asc(lyt.TablePlaceholder.StartCol); i <= ExtensionMethods.Asc(lyt.TablePlaceholder.EndCol); i++)
            {
                Placeholder p = GetPlaceholderForCell(ExtensionMethods.Chr(i), lyt.TablePlaceholder.StartRow, ref lyt);
                if (p.PlaceholderId != "#TABLE#" && lyt.IsPlaceholderVertical(p))
                {
                    retVal.Add(p.StartCol);
                }
            }
            return retVal;
        }

        internal List<string> GetHiddenColumnsInTable(LayoutDetails lyt, Excel.Worksheet ws)
        {
            List<string> retVal = new List<string>();
            // A table column counts as hidden when its entire sheet column is hidden, probed at
            // the table's first row. The result lists the column letters from left to right.
            for (int i = ExtensionMethods.Asc(lyt.TablePlaceholder.StartCol); i <= ExtensionMethods.Asc(lyt.TablePlaceholder.EndCol); i++)
            {
                Excel.Range rng = ws.get_Range(ExtensionMethods.Chr(i) + lyt.TablePlaceholder.StartRow, Type.Missing);
                if (Convert.ToBoolean(rng.EntireColumn.Hidden))
                {
                    retVal.Add(ExtensionMethods.Chr(i));
                }
            }
            return retVal;
        }
    }
}
