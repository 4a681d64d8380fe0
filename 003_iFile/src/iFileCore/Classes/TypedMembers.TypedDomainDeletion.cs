#region File Header
// ===========================================================================================================
// System        : iFile
// Subsystem     : iFilIFileCoreDllLL
// Created Date  : 12-02-2019
// Description   : At the time of typed member creation from /load data , this class performs 
//                    creation of tablet for the same
// Revision History:
// Who              When           What
// ===========================================================================================================
#endregion

#region using directives

using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using TaxonomyLoader;
using iFile.iFileCustom.Utility;

#endregion using directives

namespace iFile.iFileCore.Classes
{
    internal partial class TypedMembers
    {
        /// <summary>
        /// Finds the domain placeholder whose header matches typedDomhref, searching only the side
        /// (left or top) where the typed dimension sits. Each header is split on
        /// DomainElement.S_HycDimDom. If there are two or more parts, the second part is compared;
        /// otherwise the whole header is compared. The first match is written to plc and the search
        /// stops. If nothing matches, plc keeps the value the caller passed in.
        /// </summary>
        public static void GetTypedMemberPlaceholder(Worksheet curWs, LayoutDetails lyt, string typedDomhref, ref Placeholder plc)
        {
            // right now type member only in one column or row
            string typedDimPosInDoc = TypedMembers.GetTypedDimensionPositionInLayout(curWs, lyt);
            // Left layout: each header is read from the top domain row, in the start column of the
            // placeholder.
            if (typedDimPosInDoc == PlaceholderType.Left)
            {
                List<Placeholder> plcDomainLeftList = lyt.GetPlaceholderInRegion("#DOM#", PlaceholderType.Left);
                if (plcDomainLeftList.Count > 0)
                {
                    foreach (Placeholder p in plcDomainLeftList)
                    {
                        string d = Convert.ToString(curWs.Range[p.StartCol + lyt.GetTopDomainRow()].Value2);
                        if (!string.IsNullOrEmpty(d))
                        {
                            // For example, a header with one separator splits into two parts, and
                            // only the part after the separator is compared with typedDomhref.
                            string[] dimType = Regex.Split(d, DomainElement.S_HycDimDom);
                            if (dimType != null)
                            {
                                if (dimType.Length > 1)
                                {
                                    if (dimType[1] == typedDomhref)
                                    {
                                        plc = p; break;
                                    }
                                }
                                else if (dimType[0] == typedDomhref)
                                {
                                    plc = p; break;
                                }
                            }
                        }
                    }
                }
            }
            else if (typedDimPosInDoc == PlaceholderType.Top)
            {
                // Top layout: each header is read from the left domain column, in the start row of
                // the placeholder.
                List<Placeholder> plcDomainTopList = lyt.GetPlaceholderInRegion("#DOM#", PlaceholderType.Top);
                if (plcDomainTopList.Count > 0)
                {
                    foreach (Placeholder p in plcDomainTopList)
                    {
                        string d = Convert.ToString(curWs.Range[lyt.GetLeftDomainCol() + p.StartRow].Value2);
                        if (!string.IsNullOrEmpty(d))
                        {
                            string[] dimType = Regex.Split(d, DomainElement.S_HycDimDom);
                            if (dimType != null)
                            {
                                // As in the left-side branch, a header that has no separator
                                // gives a one-element array and is compared whole.
                                if (dimType.Length > 1 ? dimType[1] == typedDomhref : dimType[0] == typedDomhref) { plc = p; break; }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the next integer for a typed member. It reads the cell in the matched
        /// placeholder's column at the given row and adds one. For example, a cell holding 4 gives
        /// 5, and an empty cell gives 1. Text that is not an integer makes Convert.ToInt32 throw.
        /// </summary>
        public static int GetLatestIntegerValue(Worksheet curWs, LayoutDetails lyt, string typedDomhref, int row)
        {
            int intVal = 0;

            // If no header matches, this default placeholder is used unchanged for the cell lookup
            // below.
            Placeholder placeholderData = new Placeholder();
            TypedMembers.GetTypedMemberPlaceholder(curWs, lyt, typedDomhref, ref placeholderData);

            // A row above the table is moved to the table's first row. For example, row 2 with a
            // table starting at row 8 reads row 8.
            if (row < lyt.TablePlaceholder.StartRow) { row = lyt.TablePlaceholder.StartRow; }
            string val = Convert.ToString(curWs.Range[placeholderData.StartCol + row].Value2);
            if (!string.IsNullOrEmpty(val))
            {
                intVal = Convert.ToInt32(val) + 1;
            }
            else
            {
                intVal = 1; ;
            }

            return intVal;

        }

        /// <summary>
        /// Removes one typed-domain record from the layout. It builds a table with one column per
        /// layout dimension and fills it from the sheet. It joins the typed values at the given row
        /// (left layout) or column (top layout) into a comma-separated key. It deletes the first
        /// table row with the same key, then writes the remaining rows back through
        /// SaveTypedDimensionDomainInLayout. Any exception is logged and shown to the user, not
        /// rethrown.
        /// </summary>
        public static void DeleteTypedDomainFromLayout(Worksheet currWs, int rowno, string col, ref LayoutDetails lytdet, List<XsdElement> lstxele)
        {
            try
            {
                TaxonomyManaging mngTaxonomyObj = new TaxonomyManaging();
                System.Collections.Generic.List<string> ListofHref = new  System.Collections.Generic.List<string>();
                // One href is collected per element, in list order, and passed on to the save
                // call.
                foreach (XsdElement ele in lstxele)
                {
                    string href = mngTaxonomyObj.GetHrefById(ele.Id);
                    ListofHref.Add(href);
                }
                
                DataTable dtLoadData = null;
                // Get all domain details present in layout
                List<TypedDimLayoutData> lstTypedDimValues = GetDataFromLayout(currWs, lytdet);
                Dictionary<LabelHref, List<LabelHref>> dimDomainList = GetimensionDomainListInLayout(currWs, lytdet);
                // Columns are added in this order, and rows are compared by position. So the
                // dimension order must follow the layout, or no row would match the key built from
                // the sheet.
                dimDomainList = SetDimensionOrderAccordingToLayout(currWs, ref lytdet, dimDomainList);

                // Column names come from the dimension labels, so two dimensions with the same
                // label make Columns.Add throw.
                dtLoadData = new DataTable();
                foreach (LabelHref labelhref in dimDomainList.Keys)
                {
                    DataColumn dc = new DataColumn();

                    dc.Caption = labelhref.strLabel;
                    dc.ColumnName = labelhref.strLabel;
                    dtLoadData.Columns.Add(dc);
                }
                // GetTypedDomainValue fills dtLoadData through ref. An empty result means there is
                // nothing to delete, so the sheet is left unchanged.
                string typedDomainValue = GetTypedDomainValue(currWs, lytdet, ref dtLoadData);
                if (typedDomainValue != string.Empty)
                {
                    string strDeleteTypedDomainData = string.Empty;
                    string typedDimPosInDoc = TypedMembers.GetTypedDimensionPositionInLayout(currWs, lytdet);
                    if (typedDimPosInDoc == PlaceholderType.Left)
                    {
                        List<Placeholder> plcDomainLeftList = lytdet.GetPlaceholderInRegion("#DOM#", PlaceholderType.Left);

                        // Only placeholders whose header passes isValidDim add a value. Their
                        // order follows the placeholder list, which must match the table's column
                        // order.
                        foreach (Placeholder p in plcDomainLeftList)
                        {
                            string domain = Convert.ToString(currWs.Range[p.StartCol + lytdet.GetTopDomainRow()].Value2);
                            if (!string.IsNullOrEmpty(domain))
                            {
                                if (isValidDim(domain))
                                {
                                    strDeleteTypedDomainData += "," + Convert.ToString(currWs.Range[p.StartCol + rowno].Value2);
                                }
                            }
                        }
                    }
                    else if (typedDimPosInDoc == PlaceholderType.Top)
                    {
                        Placeholder topdomain = GetTopDomainPlaceholder(currWs, lytdet);

                        List<Placeholder> plcDomainLeftList = lytdet.GetPlaceholderInRegion("#DOM#", PlaceholderType.Top);

                        foreach (Placeholder p in plcDomainLeftList)
                        {
                            string domain = Convert.ToString(currWs.Range[lytdet.GetLeftDomainCol() + p.StartRow].Value2);

                            if (!string.IsNullOrEmpty(domain))
                            {
                                if (isValidDim(domain))
                                {
                                    // In the top layout the record sits in a column, so each cell
                                    // is read at the caller's column letter and the placeholder's
                                    // row.
                                    strDeleteTypedDomainData += "," + Convert.ToString(currWs.Range[col + p.StartRow].Value2);
                                }
                            }
                        }
                    }

                    // Leading commas are removed here. Row keys are trimmed the same way below, so
                    // keys built from matching values stay equal. For example, ",A,B" becomes
                    // "A,B" on both sides.
                    strDeleteTypedDomainData = strDeleteTypedDomainData.TrimStart(",".ToCharArray());

                    if (strDeleteTypedDomainData != string.Empty)
                    {
                        // Each table row is joined the same way as the sheet key and compared as a
                        // whole string. Only the first equal row is removed. The break also stops
                        // the loop before the row shift caused by RemoveAt could skip a row.
                        for (int rowIndex = 0; rowIndex < dtLoadData.Rows.Count; rowIndex++)
                        {
                            string rowVal = string.Empty;
                            for (int colIndex = 0; colIndex < dtLoadData.Columns.Count; colIndex++)
                            {
                                rowVal += "," + dtLoadData.Rows[rowIndex][colIndex];
                            }
                            rowVal = rowVal.TrimStart(",".ToCharArray());

                            if (strDeleteTypedDomainData == rowVal)
                            {
                                dtLoadData.Rows.RemoveAt(rowIndex);
                                break;
                            }

                        }

                        // The table is saved even when no row matched, so the layout is rewritten
                        // with the same rows.
                        SaveTypedDimensionDomainInLayout(currWs, lytdet, dtLoadData, dimDomainList, ListofHref, false, true, null);
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged first and then reported with a general message. The caller
                // gets no sign that the deletion failed.
                ApplicationLog.WriteLog(ex);
                MsgBox.Show(MessageResource.GEN_02, ex);
            }

        }
    }
}
