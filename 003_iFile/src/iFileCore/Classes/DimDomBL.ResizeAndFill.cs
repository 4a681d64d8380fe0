/*
 * Resizes and fills the dimension-member (domain) part of a layout table on an Excel worksheet
 * through Excel interop. AddRemoveRows grows or shrinks the table's rows to a target count.
 * AddRemoveColumns does the same for the column blocks, first for the group ("Consolidated") area
 * and then for the company ("Separate") area, where each member takes one block as wide as the
 * number of distinct dates. The write methods rebuild the tags in the top domain row and fill
 * member names into the domain rows, colouring each cell by whether its dimension and member
 * appear in the minimum-tagging map. Each resize changes curLytDet's EndRow or EndCol in place,
 * and column resizes re-read the layout coordinates so later calls see the new bounds.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.Office.Interop.Excel;
using Excel = Microsoft.Office.Interop.Excel;
using System.Data;
using System.Windows.Forms;
using iFile.iFileCore.Classes;

namespace iFile.iFileCore.Classes
{
    /// <summary>
    /// DOMAIN WRITE
    /// </summary>
    partial class DimDomBL
    {
        /// <summary>
        /// to remove or add rows according to dic(col) 
        /// </summary>
        public void AddRemoveRows(Worksheet curWs, ref LayoutDetails curLytDet, int dcCount)
        {
            LayoutEditorBL LytBL = new LayoutEditorBL();
            // row and rowEnd bound the rows counted against dcCount. One layout kind leaves its
            // first row out of that count and another leaves out its last row.
            int row = curLytDet.TablePlaceholder.StartRow;
            int rowEnd = curLytDet.TablePlaceholder.EndRow;
            if (CommonData.IsARIndebtednessLayout1(curLytDet))
            {
                row = row + 1;
            }
            else if (CommonData.isARSectionE_ii(curLytDet))
            {
                rowEnd = rowEnd - 1;
            }

            // Example: StartRow 5 and EndRow 9 give 5 existing rows; dcCount 3 deletes 2 rows and
            // dcCount 7 inserts 2.
            int ExistingRowCounts = rowEnd - row + 1;

            if (ExistingRowCounts != dcCount)
            {
                
                int DiffRowCount = Math.Abs(dcCount - ExistingRowCounts);
                
                if (ExistingRowCounts > dcCount)
                {
                    // delete additional rows
                    for (int k = 0; k < DiffRowCount; k++)
                    {
                        // The address is the actual start column letter joined with the row
                        // number. Each delete targets the same row index because the rows below
                        // shift up into it. The table's last row is never deleted, so deleting
                        // stops once only that row is left.
                        Range deleteRow = curWs.Range[curLytDet.GetActualStartCol() + row, Type.Missing].EntireRow;
                        if (row != curLytDet.TablePlaceholder.EndRow)
                        {
                            deleteRow.Delete(XlDeleteShiftDirection.xlShiftUp);
                            // Keeping EndRow in step after each delete is what lets the guard
                            // above see when the last row has been reached.
                            curLytDet.TablePlaceholder.EndRow--;
                        }

                    }
                }
                else
                    // Add rows
                    for (int k = 0; k < DiffRowCount; k++)
                    {
                        // rowEnd is re-read on each pass because every insert moves the table's
                        // end row down by one.
                        rowEnd = curLytDet.TablePlaceholder.EndRow;
                        // The row copied is the first counted row, but never one below the table: an
                        // indebtedness table that holds only its first row copies that row.
                        Range copyRow = curWs.Range[curLytDet.GetActualStartCol() + Math.Min(row, rowEnd), Type.Missing].EntireRow;
                        // On the first insert only, the cells from the actual start column up to,
                        // but not including, the table start column are emptied in the source row
                        // before it is copied. As a result, neither that row nor any copy of it
                        // keeps those values.
                        if (k == 0)
                        {
                            for (int i = curLytDet.GetActualStartCol().Asc(); i < curLytDet.TablePlaceholder.StartCol.Asc(); i++)
                            {
                                curWs.Range[i.Chr() + Math.Min(row, rowEnd).ToString(), Type.Missing].Value2 = string.Empty;
                            }
                        }

                        // there are layouts which presents formula at last rows so to keep that format 
                        //we are inserting new rows before end row

                        Range InsertImmediateRowAboveEndRow = curWs.Range[curLytDet.GetActualStartCol() + rowEnd, Type.Missing];
                        // Inserting with the copied row places a copy at rowEnd and pushes the end
                        // row and everything below it down. EndRow is incremented to follow it.
                        InsertImmediateRowAboveEndRow.Insert(Excel.XlInsertShiftDirection.xlShiftDown, copyRow.Copy(Type.Missing));
                        //by this way we can keep formating from above row and also keeping format at last line
                        curLytDet.TablePlaceholder.EndRow++;
                    }


            }
        }
        /// <summary>
        /// to remove or add cols *SEC COL for sec sheets and Group COL for total dom 
        /// </summary>
        private void AddRemoveColumnsToGroup(Worksheet curWs, ref LayoutDetails curLytDet, int dcCount)
        {
            LayoutEditorBL LytBL = new LayoutEditorBL();
            string comPlaceholder;
            string endCol;
            // comPlaceholder receives the column where the company block starts, or null when
            // there is none. The group block runs from the table start column to the column before
            // it, or to the table end column.
            GroupCompanyEditor.IsComapanyPlaceholderPresent(curLytDet, curWs, out comPlaceholder);
            if (comPlaceholder == null)
            {
                endCol = curLytDet.TablePlaceholder.EndCol;
            }
            else
            {
                // When the company block starts at the table start column there is no group area
                // to resize.
                if (comPlaceholder == curLytDet.TablePlaceholder.StartCol)
                    return;
                endCol = (comPlaceholder.Asc() - 1).Chr();
            }

            CustomDateEditor cde = new CustomDateEditor();
            int DateCount = cde.GetDifferentDate(curWs, curLytDet, "Consolidated");

            // Each group member takes DateCount adjacent columns, so the group width divided by
            // DateCount gives the member count; C to H with 2 dates gives 6 / 2 = 3.
            int ExistingColCount = (endCol.Asc() - curLytDet.TablePlaceholder.StartCol.Asc() + 1) / DateCount;

            if (ExistingColCount != dcCount)
            {
                // A target of zero is treated as one, so one member block is kept.
                if (dcCount == 0)
                    dcCount = 1;
                int DiffColCount = Math.Abs(dcCount - ExistingColCount);
                if (ExistingColCount > dcCount)
                {
                    // delete additional columns
                    string endColumnToDelete = string.Empty;
                    string startColToDelete = string.Empty;

                    // The block to delete starts at the table start column and spans DiffColCount
                    // blocks of DateCount columns. With start C, 2 dates, 3 existing and a target
                    // of 1, it ends at C + 4 - 1 = F.
                    endColumnToDelete = (DiffColCount * DateCount + curLytDet.TablePlaceholder.StartCol.Asc() - 1).Chr();
                    startColToDelete = curLytDet.TablePlaceholder.StartCol;
                    // If the block would reach the group's last column, it is cut back by one date
                    // block so the last member block stays.
                    if (endColumnToDelete.Asc() >= endCol.Asc())
                    {
                        endColumnToDelete = (endColumnToDelete.Asc() - DateCount).Chr();
                    }
                    // After that cutback the block can end before it starts, and then nothing is
                    // deleted.
                    if (endColumnToDelete.Asc() >= curLytDet.TablePlaceholder.StartCol.Asc())
                    {
                        Range deleteCol = curWs.Range[startColToDelete + curLytDet.GetActualStartRow(), endColumnToDelete + curLytDet.GetActualEndRow()];
                        deleteCol.Delete(XlDeleteShiftDirection.xlShiftToLeft);
                        // Shrink EndCol by the full width of the deleted block. With start column
                        // C and end column H, EndCol moves left by 6.
                        curLytDet.EndCol = (curLytDet.EndCol.Asc() - (endColumnToDelete.Asc() - startColToDelete.Asc() + 1)).Chr();
                        // The layout details are refreshed from the shifted sheet through the
                        // by-reference curLytDet, so later steps read the new positions.
                        LytBL.GetLayoutDetailsFromLayoutCordinates(ref curWs, ref curLytDet, true);
                    }
                    //Again format started by developer as there are some layouts with dynamic Cordinates                    
                }
                else
                {
                    // add columns
                    for (int k = 0; k < DiffColCount; k++)
                    {
                        // Each pass copies the first member block, DateCount columns wide over the
                        // actual table rows, and inserts the copy at the table start column,
                        // pushing the existing blocks right. With 2 dates, C to D is copied and
                        // the old C moves to E.
                        string startCol = curLytDet.TablePlaceholder.StartCol;
                        string endColumn = (curLytDet.TablePlaceholder.StartCol.Asc() + DateCount - 1).Chr();
                        Range copyRange = curWs.Range[startCol + curLytDet.GetActualStartRow(), endColumn + curLytDet.GetActualEndRow()];
                        Range insertCell = curWs.Range[startCol + curLytDet.GetActualStartRow(), Type.Missing];
                        insertCell.Select();
                        insertCell.Insert(XlInsertShiftDirection.xlShiftToRight, copyRange.Copy(Type.Missing));
                        // EndCol grows by one block per insert, and the layout is re-read so the
                        // next pass starts from the current bounds.
                        curLytDet.EndCol = (curLytDet.EndCol.Asc() + DateCount).Chr();
                        LytBL.GetLayoutDetailsFromLayoutCordinates(ref curWs, ref curLytDet, true);

                        List<Placeholder> topPlaceholders = curLytDet.TopPlaceholders();

                        var result = topPlaceholders.FindAll(FindDimensionPlaceholders);
                    }
                    // Once all blocks are added, the table's first row across the whole table
                    // width is set to wrap text, with column width 22.
                    Range rng = curWs.Range[curLytDet.TablePlaceholder.StartCol + curLytDet.TablePlaceholder.StartRow, curLytDet.TablePlaceholder.EndCol + curLytDet.TablePlaceholder.StartRow];
                    rng.ShrinkToFit = false;
                    rng.WrapText = true;
                    rng.ColumnWidth = 22;
                }
            }
        }//Date,Group,* another method for COM

        /// <summary>
        /// Matches the domain placeholders of a layout.
        /// </summary>
        private static bool FindDimensionPlaceholders(Placeholder plc)
        {
            // Used as the FindAll predicate over the layout's top placeholders; the id comparison
            // is exact and case-sensitive.
            return plc.PlaceholderId == "#DOM#";
        }


        private void AddRemoveColumnsToCompany(Worksheet curWs, ref LayoutDetails curLytDet, int dcCount)
        {
            LayoutEditorBL LytBL = new LayoutEditorBL();
            string comPlaceholder;
            string startCol;            
            // Without a company placeholder the layout has no company block and the method does
            // nothing.
            GroupCompanyEditor.IsComapanyPlaceholderPresent(curLytDet, curWs, out comPlaceholder);           
            if (comPlaceholder != null)
            {
                CustomDateEditor cde = new CustomDateEditor();
                int DateCount = cde.GetDifferentDate(curWs, curLytDet, "Separate");
                // The company block runs from the placeholder column to the table end column, and
                // DateCount comes from the separate dates. With E to J and 3 dates there are 6 / 3
                // = 2 members.
                int ExistingColCount = (curLytDet.TablePlaceholder.EndCol.Asc() - comPlaceholder.Asc() + 1) / DateCount;

                if (ExistingColCount != dcCount)
                {
                    if (dcCount == 0)
                        dcCount = 1;
                    int DiffColCount = Math.Abs(dcCount - ExistingColCount);
                    if (ExistingColCount > dcCount)
                    {
                        // delete additional columns
                        string endColumnToDelete = string.Empty;
                        string startColToDelete = string.Empty;

                        endColumnToDelete = (DiffColCount * DateCount + comPlaceholder.Asc() - 1).Chr();
                        startColToDelete = comPlaceholder;
                        // As in the group method, a block that reaches the table end column is cut
                        // back by one date block so the last member block stays.
                        if (endColumnToDelete.Asc() >= curLytDet.TablePlaceholder.EndCol.Asc())
                        {
                            endColumnToDelete = (endColumnToDelete.Asc() - DateCount).Chr();
                        }

                        Range deleteCol = curWs.Range[startColToDelete + curLytDet.GetActualStartRow(), endColumnToDelete + curLytDet.GetActualEndRow()];
                        deleteCol.Delete(XlDeleteShiftDirection.xlShiftToLeft);
                        // EndCol shrinks by the number of deleted columns, and the coordinates are
                        // re-read.
                        curLytDet.EndCol = (curLytDet.EndCol.Asc() - (endColumnToDelete.Asc() - startColToDelete.Asc() + 1)).Chr();
                        LytBL.GetLayoutDetailsFromLayoutCordinates(ref curWs, ref curLytDet, true);
                        //Again format started by developer as there are some layouts with dynamic Cordinates                    
                    }
                    else
                    {
                        // add columns
                        for (int k = 0; k < DiffColCount; k++)
                        {
                            // New blocks are copies of the first company block inserted at the
                            // placeholder column, so the group block to its left stays in place.
                            startCol = comPlaceholder;
                            string endColumn = (comPlaceholder.Asc() + DateCount - 1).Chr();
                            Range copyRange = curWs.Range[startCol + curLytDet.GetActualStartRow(), endColumn + curLytDet.GetActualEndRow()];
                            Range insertCell = curWs.Range[startCol + curLytDet.GetActualStartRow(), Type.Missing];
                            insertCell.Insert(XlInsertShiftDirection.xlShiftToRight, copyRange.Copy(Type.Missing));
                            curLytDet.EndCol = (curLytDet.EndCol.Asc() + DateCount).Chr();
                            LytBL.GetLayoutDetailsFromLayoutCordinates(ref curWs, ref curLytDet, true);

                            List<Placeholder> topPlaceholders = curLytDet.TopPlaceholders();

                            var result = topPlaceholders.FindAll(FindDimensionPlaceholders);
                        }
                        Range rng = curWs.Range[curLytDet.TablePlaceholder.StartCol + curLytDet.TablePlaceholder.StartRow, curLytDet.TablePlaceholder.EndCol + curLytDet.TablePlaceholder.StartRow];
                        rng.ShrinkToFit = false;
                        rng.WrapText = true;
                        rng.ColumnWidth = 22;
                    }
                }
            }
        }//Date,Group,* another method for COM  


        /// <summary>
        /// To Add or Remove Columns changed on Date 
        /// </summary>
        public void AddRemoveColumns(Worksheet curWs, ref LayoutDetails curLytDet, int dcCount)
        {
            // The group block is resized first. The company method then looks its placeholder up
            // again, so it sees where the group change moved it.
            AddRemoveColumnsToGroup(curWs, ref curLytDet, dcCount);
            AddRemoveColumnsToCompany(curWs, ref curLytDet, dcCount);
        }




        /// <summary>
        /// To Write Domain in the exisiting domain range
        /// </summary>
        private void WriteHorizontalDomainsToCompany(Worksheet curWs, ref LayoutDetails curLytDet,
            List<string> domTags, Dictionary<string, List<string>> domArcs,Dictionary<string, List<string>> minTagArcs)
        {
            CustomDateEditor cde = new CustomDateEditor();
            // dateCount is the number of separate dates, which is the width of one member block in
            // the company area.
            int dateCount = cde.GetDifferentDate(curWs, curLytDet, "Separate");
            string comPlaceholder;
            GroupCompanyEditor.IsComapanyPlaceholderPresent(curLytDet, curWs, out comPlaceholder);
            int tag;
            // FoundAsDateAxis is passed to GetNewDomainTag for every rebuilt tag; tag is not read
            // here.
            bool FoundAsDateAxis = CustomDateEditor.IsRestatedDimensionPresent(curLytDet, curWs, out tag);

            
            
            if (comPlaceholder != null)
            {
            int DomTagCount = domTags.Count;  //find total count of Members Associated to dimension
            int DomArcCount  = domArcs.Keys.Count +1; //find total count of Dimension 



                string StartCol = comPlaceholder;
                string EndCol = curLytDet.TablePlaceholder.EndCol;
                // The current tags in the top domain row across the company block are read so each
                // one can be rebuilt from its old value.
                Range cellPlac = curWs.Range[StartCol + curLytDet.GetTopDomainRow(), EndCol + curLytDet.GetTopDomainRow()];
                List<string> crossCheckTags = CommonData.GetListValues(cellPlac, true);

                int exe = crossCheckTags.Count;
                string[] CTags = new string[exe];

                // With no domain tags, each existing tag goes through RemoveDomsFromTag with the
                // dimension count. Otherwise, domain tag k rewrites the dateCount tags at
                // positions k * dateCount to k * dateCount + dateCount - 1. The row therefore must
                // hold at least domTags.Count * dateCount tags, and any positions left unset stay
                // null.
                if (DomTagCount == 0)
                {
                    for (int k = 0; k < exe; k++)
                    {
                        CTags[k] = RemoveDomsFromTag(crossCheckTags[k], domArcs.Keys.Count);
                    }
                }
                else
                {
                    for (int k = 0; k < DomTagCount; k++)
                    {
                        for (int i = 0; i < dateCount; i++)
                        {
                            CTags[k * dateCount + i] = GetNewDomainTag(crossCheckTags[k * dateCount + i], domTags[k],FoundAsDateAxis);
                        }
                    }
                }

                // The rebuilt tags are written back left to right from the block's first column,
                // one cell per entry.
                for (int i = 0; i < CTags.Count(); i++)
                {
                    curWs.Range[(StartCol.Asc() + i).Chr() + curLytDet.GetTopDomainRow(), Type.Missing].Value2 = CTags[i];
                }




                int firstRow, lastRow;
                // firstRow and lastRow are the sheet rows that hold dimension members. Row
                // firstRow + n shows the n-th entry of domArcs in its enumeration order.
                curLytDet.GetActualDomainStartEndRow(curWs, out firstRow, out lastRow);

                // When the first dimension has no members, every dimension gets a single Total
                // member. This change is made to the caller's lists.
                if (domArcs.ElementAt(0).Value.Count == 0)
                    foreach (var item in domArcs)
                    {
                        item.Value.Add("Total");
                    }

                string colStart = StartCol;
                int colLimit = EndCol.Asc() / dateCount;
                // The fill runs member by member, writing each member into dateCount adjacent
                // columns with one row per dimension. With two dimensions, members A and B, 2
                // dates, rows 3 to 4 and start column F, A fills F3:G4 and B fills H3:I4. Every
                // dimension needs at least as many members as the first, and domArcs needs an
                // entry for each domain row.
                for (int memIndex = 0; memIndex < domArcs.ElementAt(0).Value.Count; memIndex++)
                {
                    for (int i = 0; i < dateCount; i++)
                    {
                        for (int j = firstRow; j <= lastRow; j++)
                        {
                            string dim = domArcs.ElementAt(j - firstRow).Key;
                            string mem = domArcs.ElementAt(j - firstRow).Value[memIndex];

                            curWs.Range[colStart + j, Type.Missing].Value2 = mem;

                            // Members found in the minimum-tagging map get colour index 35; the
                            // rest get the standard top header colour.
                            if (isDomMemPresentInMinTagging(minTagArcs,dim,mem))
                            {                           
                                curWs.Range[colStart + j, Type.Missing].Interior.ColorIndex = 35;
                            }
                            else
                            {
                                curWs.Range[colStart + j, Type.Missing].Interior.Color = GenerateFormat.TopHeaderColor;
                            }
                        }
                        colStart = (colStart.Asc() + 1).Chr();
                    }
                }
            }
        }

        private bool isDomMemPresentInMinTagging(
                            Dictionary<string, List<string>> minTagArcs,
                            string dim, string mem)
        {
            bool doesExist = false;

            // A null map, or an empty dimension or member, gives false without a lookup.
            if (minTagArcs != null && !string.IsNullOrEmpty(dim) && !string.IsNullOrEmpty(mem))
            {

                try
                {
                    // A dimension missing from the map throws, and the empty catch turns that into
                    // false.
                    doesExist = minTagArcs[dim].Contains(mem);
                }
                catch
                {

                }
            }
            return doesExist;

        }

        /// <summary>
        /// To Write Domain in the exisiting domain range
        /// </summary>
        private void WriteHorizontalDomainToGroup(Worksheet curWs, ref LayoutDetails curLytDet,
            List<string> domTags, Dictionary<string, List<string>> domArcs,Dictionary<string, List<string>> minTagArcs)
        {

            CustomDateEditor cde = new CustomDateEditor();
            // The consolidated date count sets the block width for the group area.
            int dateCount = cde.GetDifferentDate(curWs, curLytDet, "Consolidated");
            string comPlaceholder;
            GroupCompanyEditor.IsComapanyPlaceholderPresent(curLytDet, curWs, out comPlaceholder);
            int tag;
            bool FoundAsDateAxis = CustomDateEditor.IsRestatedDimensionPresent(curLytDet, curWs, out tag);
                    // The group area ends at the table end column when there is no company block,
                    // or otherwise at the column before it. When the company block starts at the
                    // table start column there is no group area, and nothing is written.
                    if (comPlaceholder == null)
                    {
                        comPlaceholder = curLytDet.TablePlaceholder.EndCol;
                    }
                    else if (comPlaceholder == curLytDet.TablePlaceholder.StartCol)
                    {
                        return;
                    }
                    else
                    {
                        comPlaceholder = (comPlaceholder.Asc() - 1).Chr();
                    }

                    int domTagsCount = domTags.Count;  //find total count of Domains bind to Dimension 
                    int domArcsCount = domArcs.Keys.Count + 1; //find total count of Members Associated to dimension 

                    string StartCol = curLytDet.TablePlaceholder.StartCol;
                    string EndCol = comPlaceholder;
                    Range cellPlac = curWs.Range[StartCol + curLytDet.GetTopDomainRow(), EndCol + curLytDet.GetTopDomainRow()];
                    List<string> crossCheckTags = CommonData.GetListValues(cellPlac, true);

                    int exe = crossCheckTags.Count;
                    string[] CTags = new string[exe];

                    // Tags are rebuilt as in WriteHorizontalDomainsToCompany, but the span starts
                    // at the table start column instead of the company placeholder.
                    if (domTagsCount == 0)
                    {
                        for (int k = 0; k < exe; k++)
                        {
                            CTags[k] = RemoveDomsFromTag(crossCheckTags[k], domArcs.Keys.Count);
                        }
                    }
                    else
                    {
                        for (int k = 0; k < domTagsCount; k++)
                        {
                            for (int i = 0; i < dateCount; i++)
                            {
                                CTags[k * dateCount + i] = GetNewDomainTag(crossCheckTags[k * dateCount + i], domTags[k], FoundAsDateAxis);
                            }
                        }
                    }

                    for (int i = 0; i < CTags.Count(); i++)
                    {
                        curWs.Range[(StartCol.Asc() + i).Chr() + curLytDet.GetTopDomainRow(), Type.Missing].Value2 = CTags[i];
                    }




                    int firstRow, lastRow;
                    curLytDet.GetActualDomainStartEndRow(curWs, out firstRow, out lastRow);

                    if (domArcs.ElementAt(0).Value.Count == 0)
                        foreach (var item in domArcs)
                        {
                            item.Value.Add("Total");
                        }

                    string colStart = StartCol;
                    int colLimit = EndCol.Asc() / dateCount;
                    // Members fill the group area from the table start column, again with
                    // dateCount columns per member and one row per dimension.
                    for (int memIndex = 0; memIndex < domArcs.ElementAt(0).Value.Count; memIndex++)
                    {
                        for (int i = 0; i < dateCount; i++)
                        {
                            for (int j = firstRow; j <= lastRow; j++)
                            {
                                string dim = domArcs.ElementAt(j - firstRow).Key;
                                string mem = domArcs.ElementAt(j - firstRow).Value[memIndex];

                                curWs.Range[colStart + j, Type.Missing].Value2 = mem;

                                if (isDomMemPresentInMinTagging(minTagArcs, dim, mem))
                                {
                                    curWs.Range[colStart + j, Type.Missing].Interior.ColorIndex = 35;
                                }
                                else
                                {
                                    curWs.Range[colStart + j, Type.Missing].Interior.Color = GenerateFormat.TopHeaderColor;
                                }
                            }
                            colStart = (colStart.Asc() + 1).Chr();
                        }
                    }
        }

    }
}
