/*
 * Adds and removes a "Restated" dimension member in an Excel layout, in two places: a label row
 * whose left domain cell names the dimension, and one entry inside each date column's delimited
 * domain string in the top domain row. The three static checks read cells through Value2 and look
 * for TaxonomyLoader's RestatedDimensionId, and the add and delete methods rely on them to find
 * the label row and the columns that already carry the member. Adding creates the #DOM# row only
 * once, then fills columns. Deleting sets column entries back to "0" and removes the row only
 * after the last table column has lost the member.
 */
using iFile.iFileCore.Classes;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using TaxonomyLoader;
using Microsoft.Office.Interop.Excel;

namespace iFile.iFileCore.Classes
{
    partial class CustomDateEditor
    {
        public static bool IsRestatedDimensionPresent(LayoutDetails lyt, Worksheet ws, out int rowno) // check for presence of 'Restated' member in layout and get the row no
        {
            rowno = 0;
            string restatedDimId = TaxonomyLoader.InstanceContext.RestatedDimensionId;
            int rowstart = lyt.StartRow;

            // Only rows from the layout's start down to the row just above the table are scanned,
            // so a match inside the table is never reported; if nothing matches, rowno stays 0.
            while (rowstart < lyt.TablePlaceholder.StartRow)  // check for 'Restated' left of table in layout
            {

                try
                {
                    // A failed read of one cell is swallowed by the empty catch and the scan moves
                    // on to the next row instead of failing.
                    string strDomainLeft = Convert.ToString(ws.Range[lyt.GetLeftDomainCol() + rowstart.ToString()].Value2);

                    if (!string.IsNullOrEmpty(strDomainLeft))
                    {
                        if (strDomainLeft.Contains(restatedDimId))
                        {
                            rowno = rowstart;
                            return true;
                        }
                    }
                    
                }
                catch { }

                rowstart = rowstart + 1;
            }

            return false;
        }
        public static bool IsRestatedDomainPresentInLayout(LayoutDetails lyt, Worksheet ws, out string strcol)  // finds the column where Restated is present
        {
            bool returnvalue = false;
            strcol = null;
            int toprow = lyt.GetTopDomainRow();
            string restatedDimId = TaxonomyLoader.InstanceContext.RestatedDimensionId;
            int startcol = ExtensionMethods.Asc(lyt.TablePlaceholder.StartCol);

            // Columns are stepped by adding 1 to the Asc value and converting back with Chr, from
            // the table's start column to its end column inclusive; the first match wins and
            // strcol stays null when there is none.
            while (startcol <= ExtensionMethods.Asc(lyt.TablePlaceholder.EndCol))  //check 'Restated' is present in table col matching (date headers)
            {

                try
                {
                    string strDomainTop = Convert.ToString(ws.Range[ExtensionMethods.Chr(startcol) + toprow.ToString()].Value2);

                    if (!string.IsNullOrEmpty(strDomainTop))
                    {
                        if (strDomainTop.Contains(restatedDimId))
                        {
                            strcol = ExtensionMethods.Chr(startcol); //only one col
                            returnvalue = true;
                            break;
                        }
                    }
                }
                catch { }

                startcol = startcol + 1;
            }

            return returnvalue;
        }
        /// <summary>
        /// Checks a single cell, the given column in the top domain row, with a substring test; an
        /// empty cell or a failed read both give false.
        /// </summary>
        public static bool IsRestatedDomainPresentInColumn(LayoutDetails lyt, string stcol, Worksheet ws)
        {
            int toprow = lyt.GetTopDomainRow();
            string restatedDimId = TaxonomyLoader.InstanceContext.RestatedDimensionId;


            try
            {
                string strDomainTop = Convert.ToString(ws.Range[stcol + toprow.ToString()].Value2);

                if (!string.IsNullOrEmpty(strDomainTop))
                {
                    if (strDomainTop.Contains(restatedDimId))
                    {                       
                        return true;
                    }
                    else
                        return false;
                }
                else
                    return false;

            }
            catch { }

            return false;
        }




        /// <summary>
        /// Writes the restated member into each date column in the selected range that lacks it,
        /// creating the label row first if needed; any exception ends the whole method silently
        /// through the outer catch.
        /// </summary>
        private void AddRestateDomain(string StDate, string EndDate,Worksheet currWs,ref LayoutDetails lyt, string strTag)
        {
            try
            {
                List<string> lstDateCols = new List<string>();
                List<string> Cols = GetDateColumnsForGroupCompany(StDate, EndDate, currWs, lyt, strTag);
                string stCol = lyt.TablePlaceholder.StartCol;
                string endCol = lyt.TablePlaceholder.EndCol;

                // "Consolidated" stops one column before the company placeholder, and "Separate"
                // starts at it, so the two tags split the table at that column; any other tag, or
                // no placeholder, keeps the full table range.
                if (strTag == "Consolidated")
                {
                    if (GroupCompanyEditor.IsComapanyPlaceholderPresent(lyt, currWs, out string StartCol))
                        endCol = ExtensionMethods.Chr(ExtensionMethods.Asc(StartCol) - 1);
                }
                else if (strTag == "Separate")
                {
                    if (GroupCompanyEditor.IsComapanyPlaceholderPresent(lyt, currWs, out string StartCol))
                        stCol = StartCol;
                }

                if (Cols != null && Cols.Count > 0)
                {
                    foreach (string coldat in Cols)
                    {
                        // Columns are compared by their Asc values, so a date column outside
                        // stCol..endCol is dropped even though GetDateColumnsForGroupCompany
                        // returned it.
                        if (ExtensionMethods.Asc(coldat) >= ExtensionMethods.Asc(stCol) && ExtensionMethods.Asc(coldat) <= ExtensionMethods.Asc(endCol))
                        {
                            lstDateCols.Add(coldat);
                        }
                    }


                    LayoutEditorBL lytBL = new LayoutEditorBL();
                    string strRestatedDomain = GetRestatedDomainString();

                    int restatedRow;
                    if (!IsRestatedDimensionPresent(lyt, currWs, out restatedRow))
                    {
                        // The new row goes at the StartRow of the first top placeholder with id
                        // #STDT#; if there is none, restatedRow keeps the 0 set by the failed
                        // lookup.
                        foreach (Placeholder plc in lyt.TopPlaceholders())  //For the first Only
                        {
                            if (plc.PlaceholderId == "#STDT#")
                            {
                                restatedRow = plc.StartRow;
                                break;
                            }
                        }

                        lytBL.AddPlaceholderToLayout("#DOM#", true, ref lyt, ref currWs, restatedRow, lyt.TablePlaceholder.StartCol, PlaceholderType.Top);

                        // The restated domain string is split on DomainElement.S_HycDimDom and
                        // only the first two pieces are rejoined, so the left label cell holds
                        // just the part up to the second piece, not anything after it.
                        string[] strmatch = System.Text.RegularExpressions.Regex.Split(strRestatedDomain, DomainElement.S_HycDimDom);
                        currWs.Range[lyt.GetLeftDomainCol() + restatedRow].Value2 = strmatch[0] + DomainElement.S_HycDimDom + strmatch[1];
                    }
                    int rownumdom = lyt.GetTopDomainRow();

                    if (lstDateCols.Count != 0)
                    {
                        foreach (string coldat in lstDateCols)
                        {
                            // Columns that already carry the member are skipped, so running the
                            // add twice does not insert it twice.
                            if (!IsRestatedDomainPresentInColumn(lyt, coldat, currWs))
                            {
                                string Domdat = Convert.ToString(currWs.Range[coldat + rownumdom].Value2);

                                List<string> lstdm = new List<string>();
                                Placeholder content = new Placeholder();
                                content.PlaceholderId = "#DOM#";

                                content.StartRow = restatedRow;
                                content.EndRow = restatedRow;
                                content.StartCol = lyt.TablePlaceholder.StartCol;
                                content.EndCol = lyt.TablePlaceholder.EndCol;

                                // The position of the #DOM# row among the top domains gives the
                                // index of this dimension's slot in each column's delimited domain
                                // string.
                                int rightpos = lyt.GetCurrentDomainPosition(content); //column position
                                if (!string.IsNullOrEmpty(Domdat))
                                {
                                    // The split treats S_DimCom as a regex pattern, and the old
                                    // entry at rightpos is removed so the restated domain replaces
                                    // it rather than shifting the later entries.
                                    lstdm = System.Text.RegularExpressions.Regex.Split(Domdat, DomainElement.S_DimCom).ToList();
                                    lstdm.RemoveAt(rightpos);
                                }

                                // For an empty cell the list is padded with "0" up to the slot;
                                // for example rightpos 2 gives ["0","0"], and the insert then
                                // makes ["0","0",restated].
                                while (lstdm.Count < rightpos)
                                    lstdm.Add("0");
                                lstdm.Insert(rightpos, strRestatedDomain);
                                currWs.Range[coldat + rownumdom].Value2 = string.Join(DomainElement.S_DimCom, lstdm.ToArray());

                                // The table cell in the label row gets the localized "Restated"
                                // caption for the tool's current language.
                                currWs.Range[coldat + restatedRow].Value2 = LngLbl.Get("Restated", CommonData._ToolLanguage);
                            }
                        }
                    }



                }

            }
            catch { }
        }

        /// <summary>
        /// Undoes AddRestateDomain for the date columns in the tagged range, or for every table
        /// column when IsClearAll is set.
        /// </summary>
        private void DeleteRestatedDomain(string StDate, string EndDate, Worksheet currWs, ref LayoutDetails lyt, string strTag,bool IsClearAll)
        {
            List<string> lstDateCols = new List<string>();
            // Unlike the add path, the date columns are fetched with a null tag and only
            // afterwards narrowed by strTag.
            List<string> Cols = GetDateColumnsForGroupCompany(StDate, EndDate, currWs, lyt,null);
            string stCol = lyt.TablePlaceholder.StartCol;
            string endCol = lyt.TablePlaceholder.EndCol;

            if (strTag == "Consolidated")
            {
                if (GroupCompanyEditor.IsComapanyPlaceholderPresent(lyt, currWs, out string StartCol))
                    endCol = ExtensionMethods.Chr(ExtensionMethods.Asc(StartCol) - 1);
            }
            else if (strTag == "Separate")
            {
                if (GroupCompanyEditor.IsComapanyPlaceholderPresent(lyt, currWs, out string StartCol))
                    stCol = StartCol;
                else
                    return;
            }

            if (!IsClearAll)
            {
                if (Cols != null && Cols.Count > 0)
                {
                    foreach (string coldat in Cols)
                    {
                        if (ExtensionMethods.Asc(coldat) >= ExtensionMethods.Asc(stCol) && ExtensionMethods.Asc(coldat) <= ExtensionMethods.Asc(endCol))
                        {
                            lstDateCols.Add(coldat);
                        }
                    }
                }
            }
            else
            {
                // Clear-all ignores the dates and the tag range and lists every column from table
                // start to end.
                int startcol = ExtensionMethods.Asc(lyt.TablePlaceholder.StartCol);
                while (startcol <= ExtensionMethods.Asc(lyt.TablePlaceholder.EndCol)) 
                {
                    lstDateCols.Add(ExtensionMethods.Chr(startcol));
                    startcol = startcol + 1;
                }
            }

            if (lstDateCols.Count != 0)
            {
                LayoutEditorBL lytBL = new LayoutEditorBL();
                // Without a label row there is no restated slot to clear, so nothing is changed.
                if (!IsRestatedDimensionPresent(lyt, currWs, out int restatedrowRemove))
                    return;

                foreach (string strCl in lstDateCols)
                {
                    if (IsRestatedDomainPresentInColumn(lyt, strCl, currWs))
                        ClearRestatedDomainFromColumn(strCl, lyt, currWs, restatedrowRemove);
                }

                //check for other presence of restated
                bool blPresenceOtherwise = false;
                int otherInd = ExtensionMethods.Asc(lyt.TablePlaceholder.StartCol);

                while (otherInd <= ExtensionMethods.Asc(lyt.TablePlaceholder.EndCol)) 
                {
                    if (IsRestatedDomainPresentInColumn(lyt, ExtensionMethods.Chr(otherInd), currWs))
                    {
                        blPresenceOtherwise = true;
                        break;
                    }

                    otherInd = otherInd + 1;
                }

                // Only when no column still holds the member is the label cell emptied and the
                // #DOM# row removed.
                if (!blPresenceOtherwise)
                {
                    string retoutr;
                    
                    try
                    {
                        currWs.Range[lyt.GetLeftDomainCol() + restatedrowRemove].Value2 = null;

                        // The worksheet and the table's first cell in the label row are selected
                        // immediately before the argument-less DeletePlaceholderFromLayout call.
                        Range rge = currWs.Range[lyt.TablePlaceholder.StartCol + restatedrowRemove]; 
                        currWs.Select(Missing.Value);
                        rge.Select();
                        retoutr = lytBL.DeletePlaceholderFromLayout();
                    }
                    catch (Exception tr)
                    {
                        throw tr;
                    }
                }
            }
        }

        /// <summary>
        /// Resets one column's slot for the #DOM# row to "0" in its top domain string and empties
        /// its caption cell in the label row.
        /// </summary>
        private void ClearRestatedDomainFromColumn(string col, LayoutDetails lyt, Worksheet currWs, int restDomrow)
        {
            string restRemove = GetRestatedDomainString();

            string Dom = Convert.ToString(currWs.Range[col + lyt.GetTopDomainRow()].Value2);
            List<string> lstdm = new List<string>();
            Placeholder content = new Placeholder();

            content.PlaceholderId = "#DOM#";

            content.StartRow = restDomrow;
            content.EndRow = restDomrow;
            content.EndCol = lyt.TablePlaceholder.EndCol;
            content.StartCol = lyt.TablePlaceholder.StartCol;

            // Uses the same placeholder description as AddRestateDomain, so it finds the same slot
            // index that the add wrote to.
            int currentpos = lyt.GetCurrentDomainPosition(content);
            if (!string.IsNullOrEmpty(Dom))
            {
                lstdm = System.Text.RegularExpressions.Regex.Split(Dom, DomainElement.S_DimCom).ToList();
                lstdm.RemoveAt(currentpos);
            }

            // Putting "0" back at the same index keeps the later dimensions in their positions;
            // for example [a, restated, c] at index 1 becomes [a, 0, c].
            lstdm.Insert(currentpos, "0");
            currWs.Range[col + lyt.GetTopDomainRow()].Value2 = string.Join(DomainElement.S_DimCom, lstdm.ToArray());
            currWs.Range[col + restDomrow].Value2 = null;
        }
    }
}
