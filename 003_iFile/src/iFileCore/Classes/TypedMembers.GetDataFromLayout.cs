/*
 * Reads a worksheet's table region into a list of TypedDimLayoutData, one entry per domain member,
 * each holding a PrimaryData for every cell along the other axis. GetDimensionPositionInLayout
 * decides the orientation: with Left, each table row is a member and the table's columns are
 * walked; with Top, each column is a member and the rows are walked. For each member a
 * comma-joined domain key is built from the domain placeholder cells, and the member is skipped
 * when that key is empty. Each cell then records its primary reference, start and end dates,
 * restated and consolidated flags, footnote, and text block or value. If the position matches
 * neither Left nor Top, the returned list is empty.
 */
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.Linq;

namespace iFile.iFileCore.Classes
{
    /// <summary>
    /// Returns dynamic layout data for typed members
    /// </summary>
    internal partial class TypedMembers
    {
        /// <summary>
        /// This method should provide dynamic layout
        /// when used primary should come from top 
        /// if domain from left most and return the listing
        /// </summary>
        /// <param name="ws">current woksheet</param>
        /// <param name="lyt">current layout</param>
        /// <returns>list of dynamic layout</returns>
        public static List<TypedDimLayoutData> GetDataFromLayout(Worksheet ws, LayoutDetails lyt)
        {
            // Collects one entry per row (Left) or column (Top) whose domain key is not empty; the
            // list is returned as-is, possibly empty.
            List<TypedDimLayoutData> lstDimLayoutData = new List<TypedDimLayoutData>();
            DimDomBL domBl = new DimDomBL();
            // The returned position string selects the branch below, and only the Left and Top
            // values produce output.
            string strDom = domBl.GetDimensionPositionInLayout(ws, lyt);
            List<Placeholder> lstDomPlace = new List<Placeholder>();
            // A null or empty position leaves lstDomPlace as an empty list rather than null, so
            // the later Count checks never dereference null.
            if (strDom != null && strDom != string.Empty)
            {
                lstDomPlace = lyt.GetPlaceholderInRegion("#DOM#", strDom);
            }
            // Both date placeholder lists are always looked up in the Top region, even for Left
            // layouts, and only the first element of each is ever read.
            var lstPlaceHolderDateStart = lyt.GetPlaceholderInRegion("#STDT#", PlaceholderType.Top);
            var lstPlaceHolderDateEnd = lyt.GetPlaceholderInRegion("#ENDT#", PlaceholderType.Top);
            
            // Find returns null when the layout has no company placeholder, so the label is only
            // read behind the null checks further down.
            var placeHolderComp = lyt.Placeholders.Find(x => x.PlaceholderId == PlaceholderIdentifier.Company);
            
            // Shared by both branches and reassigned for every column visited, so it always holds
            // the column currently being read.
            string strCol = string.Empty;
            if (strDom == PlaceholderType.Left)
            {
                // Left orientation: every table row from StartRow to EndRow inclusive is a
                // candidate domain member.
                for(int rowNum = lyt.TablePlaceholder.StartRow; rowNum <= lyt.TablePlaceholder.EndRow; rowNum++)
                {                    
                    TypedDimLayoutData lyoutData = new TypedDimLayoutData();
                    string strValDom = string.Empty;
                    if (lstDomPlace.Count > 0)
                    {
                        // Joins this row's value from each domain placeholder column with a
                        // leading comma. For example, values "X" and "Y" give ",X,Y", which the
                        // trim turns into "X,Y".
                        foreach (var domPlaceholder in lstDomPlace)
                        {
                            strValDom = strValDom + "," + Convert.ToString(ws.Range[domPlaceholder.StartCol + rowNum].Value2);
                        }
                        // TrimStart strips every leading comma, not just one, so empty leading
                        // values vanish: "", "Y" gives ",,Y", which becomes "Y".
                        strValDom = strValDom.TrimStart(",".ToCharArray());
                    }
                    // Rows whose key is empty are dropped entirely, which includes every row when
                    // no domain placeholders were found.
                    if (strValDom != string.Empty)
                    {
                        List<PrimaryData> lstPrimaryDataResult = new List<PrimaryData>();
                        // Walks the integers from Asc(StartCol) to Asc(EndCol) inclusive, and each
                        // one is turned back into a column reference with Chr for A1-style
                        // addresses.
                        for (int i = ExtensionMethods.Asc(lyt.TablePlaceholder.StartCol); i <= ExtensionMethods.Asc(lyt.TablePlaceholder.EndCol); i++)
                        {
                            strCol = ExtensionMethods.Chr(i);
                            PrimaryData pData = new PrimaryData();
                            // The primary reference comes from the top primary row in the same
                            // column, so all cells in one column share it.
                            string strPrimVal = Convert.ToString(ws.Range[strCol + lyt.GetTopPrimaryRow()].Value2);
                            pData.primaryHref = strPrimVal;
                            if (lstPlaceHolderDateStart != null)
                            {
                                if (lstPlaceHolderDateStart.Count > 0)
                                {
                                    // The start date is read from this column at the row of the
                                    // first start-date placeholder, and likewise the end date
                                    // below.
                                    pData.starDate = Convert.ToString(ws.Range[strCol + lstPlaceHolderDateStart[0].StartRow].Value2);
                                }

                            }
                            if (lstPlaceHolderDateEnd != null)
                            {
                                if (lstPlaceHolderDateEnd.Count > 0)
                                {
                                    pData.endDate = Convert.ToString(ws.Range[strCol + lstPlaceHolderDateEnd[0].StartRow].Value2);
                                }

                            }
                            pData.IsRestated = CustomDateEditor.IsRestatedDomainPresentInColumn(lyt, strCol, ws);
                            pData.IsConsolidated = GroupCompanyEditor.IsCompanyPresentInColumn(lyt, strCol, ws);
                            pData.strCol = strCol;
                            pData.Row = rowNum;
                            Microsoft.Office.Interop.Excel.Range rng = ws.Range[strCol + rowNum];
                            // A footnote comment fills footNote and Rangename; a rich-text cell
                            // later in the same pass can overwrite Rangename.
                            if (CommentData.HasFootnoteComment(ref rng))
                            {
                                pData.IsFootNote = true;
                                pData.footNote = new FootNotesBL(true).GetFootNote(rowNum, strCol, ref ws);
                                pData.Rangename = CommonData.GetRangeName(ref ws, ref rng);
                            }
                            else
                            {
                                pData.IsFootNote = false;
                            }
                            //condition to check if the formatting is text block or text drop down
                            if (Convert.ToBoolean(rng.Locked) == true)
                            {
                                // A cell whose value equals TextData.RichTextKey is a text block,
                                // and its content is loaded through FootNotesBL constructed with
                                // false, instead of true as for footnotes.
                                if (!string.IsNullOrEmpty(Convert.ToString(rng.Value2)) && Convert.ToString(rng.Value2) == TextData.RichTextKey)
                                {
                                    pData.IsTextBlock = true;
                                    pData.textBlock = new FootNotesBL(false).GetFootNote(rowNum, strCol, ref ws);
                                    pData.Rangename = CommonData.GetRangeName(ref ws, ref rng);
                                }
                                else
                                {
                                    // Checks run in order (drop-down, child column, date), and the
                                    // first match wins, so a drop-down cell in a child column is
                                    // treated as a drop-down.
                                    if (CheckPrimaryElement.IsCurrentCellTextDropDown(strCol, rowNum, ref ws))
                                    {
                                        pData.strVal = Convert.ToString(ws.Range[strCol + rowNum].Value2);
                                        pData.IsTextBlock = false;
                                    }
                                    else if (SheetCustomization.IsChildColumnCheck(ws.Name, lyt.LayoutName, strCol))
                                    {
                                        // In this Left branch a non-empty child-column cell stores
                                        // Value2, whereas the Top branch stores the cell's Formula
                                        // instead.
                                        if (!string.IsNullOrEmpty(Convert.ToString(rng.Value2)))
                                        {
                                            pData.strVal = Convert.ToString(rng.Value2);
                                        }
                                    }
                                    else if (CheckPrimaryElement.IsCurrentCellDate(strCol, rowNum, ref ws))
                                    {
                                        pData.strVal = Convert.ToString(ws.Range[strCol + rowNum].Value2);
                                        pData.IsTextBlock = false; 
                                    }
                                    else
                                    {
                                        // Locked cells matching none of the checks keep strVal
                                        // unset.
                                        pData.IsTextBlock = false;
                                    }
                                }
                            }
                            else
                            {
                                pData.strVal = Convert.ToString(ws.Range[strCol + rowNum].Value2);
                            }
                            lstPrimaryDataResult.Add(pData);
                        }
                        if (placeHolderComp != null)
                        {
                            // The company label is taken from the company placeholder's column on
                            // this same row.
                            lyoutData.compLabel = Convert.ToString(ws.Range[placeHolderComp.StartCol + rowNum].Value2);
                        }
                        lyoutData.strDom = strValDom;
                        lyoutData.primData = lstPrimaryDataResult;
                        lstDimLayoutData.Add(lyoutData);
                    }
                }
            }
            else if (strDom == PlaceholderType.Top)
            {
                // Top orientation: every table column is a candidate domain member, using the same
                // Asc/Chr range as the Left branch.
                for (int colNum = ExtensionMethods.Asc(lyt.TablePlaceholder.StartCol); colNum <= ExtensionMethods.Asc(lyt.TablePlaceholder.EndCol); colNum++)
                {
                    TypedDimLayoutData lyoutData = new TypedDimLayoutData();
                    strCol = ExtensionMethods.Chr(colNum);                    
                    string strValDom = string.Empty;
                    if (lstDomPlace.Count > 0)
                    {
                        string restateText = string.Empty;
                        // The || short-circuits, so the restated check only runs when no company
                        // placeholder is found. Either condition prepends the value from the top
                        // domain row to the key.
                        if(GroupCompanyEditor.IsComapanyPlaceholderPresent(lyt, ws, out restateText) || 
                            CustomDateEditor.IsRestatedDomainPresentInLayout(lyt, ws, out restateText))
                        {
                            strValDom = strValDom + "," + Convert.ToString(ws.Range[strCol + lyt.GetTopDomainRow()].Value2);
                        }
                        foreach (var domPlaceholder in lstDomPlace)
                        {
                            // Each domain placeholder row contributes only when the label in the
                            // left domain column at that row passes isValidDim.
                            string strDimVal = Convert.ToString(ws.Range[lyt.GetLeftDomainCol() + domPlaceholder.StartRow].Value2);
                            if (isValidDim(strDimVal))
                            {
                                strValDom = strValDom + "," + Convert.ToString(ws.Range[strCol + domPlaceholder.StartRow].Value2);
                            }
                        }
                        // Start and end dates are appended to the key, so the same member over
                        // different periods yields distinct keys. For example, "A", "B", start
                        // "S", end "E" give "A,B,S,E".
                        if (lstPlaceHolderDateStart != null)
                        {
                            if (lstPlaceHolderDateStart.Count > 0)
                            {
                                strValDom = strValDom + "," + Convert.ToString(ws.Range[strCol + lstPlaceHolderDateStart[0].StartRow].Value2);
                            }
                        }
                        if (lstPlaceHolderDateEnd != null)
                        {
                            if (lstPlaceHolderDateEnd.Count > 0)
                            {
                                strValDom = strValDom + "," + Convert.ToString(ws.Range[strCol + lstPlaceHolderDateEnd[0].StartRow].Value2);
                            }
                        }
                        // Removes the leading comma(s) left by the concatenation above, as in the
                        // Left branch.
                        strValDom = strValDom.TrimStart(",".ToCharArray());
                    }
                    // Columns with an empty key are skipped, which includes every column when no
                    // domain placeholders exist.
                    if (strValDom != string.Empty)
                    {                        
                        List<PrimaryData> lstPrimaryDataResult = new List<PrimaryData>();
                        // Every table row becomes one PrimaryData, and its primary reference is
                        // read from the left primary column of that row.
                        for (int rowNum = lyt.TablePlaceholder.StartRow; rowNum <= lyt.TablePlaceholder.EndRow; rowNum++)
                        {
                            PrimaryData pData = new PrimaryData();
                            string strPrimVal = string.Empty;
                            strPrimVal = Convert.ToString(ws.Range[lyt.GetLeftPrimaryCol() + rowNum].Value2);
                            pData.primaryHref = strPrimVal;
                            // The dates depend only on the column, so every row in it gets the
                            // same start and end values.
                            if (lstPlaceHolderDateStart != null)
                            {
                                if (lstPlaceHolderDateStart.Count > 0)
                                {
                                    pData.starDate = Convert.ToString(ws.Range[strCol + lstPlaceHolderDateStart[0].StartRow].Value2);
                                }
                            }

                            if (lstPlaceHolderDateEnd != null)
                            {
                                if (lstPlaceHolderDateEnd.Count > 0)
                                {
                                    pData.endDate = Convert.ToString(ws.Range[strCol + lstPlaceHolderDateEnd[0].StartRow].Value2);
                                }
                            }

                            pData.IsRestated = CustomDateEditor.IsRestatedDomainPresentInColumn(lyt, strCol, ws);
                            pData.IsConsolidated = GroupCompanyEditor.IsCompanyPresentInColumn(lyt, strCol, ws);
                            pData.strCol = strCol;
                            pData.Row = rowNum;
                            Microsoft.Office.Interop.Excel.Range rng = ws.Range[strCol + rowNum];
                            // Footnote and text-block handling mirrors the Left branch cell for
                            // cell.
                            if (CommentData.HasFootnoteComment(ref rng))
                            {
                                pData.IsFootNote = true;
                                pData.footNote = new FootNotesBL(true).GetFootNote(rowNum, strCol, ref ws);
                                pData.Rangename = CommonData.GetRangeName(ref ws, ref rng);
                            }
                            else
                            {
                                pData.IsFootNote = false;
                            }

                            //condition to check if the formatting is text block or text drop down
                            if (Convert.ToBoolean(rng.Locked) == true)
                            {
                                if (!string.IsNullOrEmpty(Convert.ToString(rng.Value2)) && Convert.ToString(rng.Value2) == TextData.RichTextKey)
                                {
                                    pData.IsTextBlock = true;
                                    pData.textBlock = new FootNotesBL(false).GetFootNote(rowNum, strCol, ref ws);
                                    pData.Rangename = CommonData.GetRangeName(ref ws, ref rng);
                                }
                                else
                                {
                                    if (CheckPrimaryElement.IsCurrentCellTextDropDown(strCol, rowNum, ref ws))
                                    {
                                        pData.strVal = Convert.ToString(ws.Range[strCol + rowNum].Value2);
                                        pData.IsTextBlock = false;
                                    }
                                    else if (SheetCustomization.IsChildColumnCheck(ws.Name, lyt.LayoutName, strCol))
                                    {
                                        if (!string.IsNullOrEmpty(Convert.ToString(rng.Value2)))
                                        {
                                            // Here the child-column cell stores its Formula rather
                                            // than its Value2.
                                            pData.strVal = Convert.ToString(rng.Formula);
                                        }
                                    }
                                    else if (CheckPrimaryElement.IsCurrentCellDate(strCol, rowNum, ref ws))
                                    {
                                        pData.strVal = Convert.ToString(ws.Range[strCol + rowNum].Value2);
                                        pData.IsTextBlock = false;
                                    }
                                    else
                                    {
                                        pData.IsTextBlock = false;
                                    }
                                }
                            }
                            else
                            {
                                pData.strVal = Convert.ToString(ws.Range[strCol + rowNum].Value2);
                            }
                            lstPrimaryDataResult.Add(pData);
                        }
                        if (placeHolderComp != null)
                        {
                            // The company label comes from this column at the company
                            // placeholder's row.
                            lyoutData.compLabel = Convert.ToString(ws.Range[strCol + placeHolderComp.StartRow].Value2);
                        }
                        lyoutData.strDom = strValDom;
                        lyoutData.primData = lstPrimaryDataResult;
                        lstDimLayoutData.Add(lyoutData);
                    }
                }
            }
            // Returns an empty list when the position matched neither orientation or every key was
            // empty.
            return lstDimLayoutData;
        }
    }
}
