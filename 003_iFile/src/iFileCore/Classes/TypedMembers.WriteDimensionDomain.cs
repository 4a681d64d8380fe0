/*
 * Writes typed-member grid data from a DataTable back into an Excel layout, either down the left
 * domain column or across the top domain rows, and uses isValidDim to decide which domain cells
 * hold a typed dimension. The left writer clears the typed markers and lets ClearLayoutData and
 * AddRemoveRows reset and resize the table. It then writes a domain string and the dimension
 * values for each DataTable row, and for two layout kinds it resizes and labels currency columns
 * or rows in pairs. The top writer clears the marker cells and the table area, then builds one
 * domain string per DataTable row plus a value list per dimension. It hands both to
 * DimDomBL.WriteHorizontalDomainsForTypedDomain. GetTopDomainPlaceholder returns the first top
 * placeholder whose row carries such a dimension.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using TaxonomyLoader;
using Microsoft.Office.Interop.Excel;
using iFile.iFileCustom.Classes;
using static iFile.iFileCore.Classes.CommonData;
using System.Windows.Forms;
using iFile.iFileCustom.Utility;
using System.Text.RegularExpressions;

namespace iFile.iFileCore.Classes
{
    internal partial class TypedMembers
    {
        /// <summary>
        /// To Typed Member Data For Dimension Domain In Layout
        /// </summary>
        /// <param name="currWs"></param>
        /// <param name="lyt"></param>
        /// <param name="dtTemp"></param>
        /// <param name="globDimDoms"></param>
        /// <returns></returns>
        public static bool WriteLeftTypedDimensionDomainInLayout(Worksheet currWs, ref LayoutDetails lyt, DataTable dtTemp, System.Collections.Generic.Dictionary<LabelHref, List<LabelHref>> globDimDoms, System.Collections.Generic.List<string> lstTypedDimHref, List<string> lstOfCurrency = null)
        {
            try
            {
                // Left domain placeholders; each one's column is checked in the top domain row
                // below to find typed dimension markers.
                List<Placeholder> lstPlaceHolder = lyt.GetPlaceholderInRegion("#DOM#", PlaceholderType.Left);

                var plcdim = lyt.Placeholders.Find(x => x.PlaceholderId == "#TYPDIM#");

                // iLoop is the first data row and is reused later as the base for rowNo, so the
                // offset for the indebtedness layout also shifts where DataTable rows are written.
                int iLoop = lyt.TablePlaceholder.StartRow;

                bool checkAR = !CommonData.IsARIndebtednessLayout1(lyt);

                // The indebtedness layout skips the first table row, so row handling starts one
                // row lower; e.g. StartRow 10 gives iLoop 11.
                if (checkAR == false)
                {
                    iLoop = iLoop + 1;
                }
                for (int colRow = iLoop; colRow <= lyt.TablePlaceholder.EndRow; colRow++)
                {
                    // In the isARSectionE_ii layout the last table row is left out of this
                    // clearing pass.
                    if (CommonData.isARSectionE_ii(lyt))
                    {
                        if (colRow == lyt.TablePlaceholder.EndRow)
                        {
                            continue;
                        }
                    }
                    if (plcdim != null)
                    {
                        // Clears the #TYPDIM# marker in this row; the address is column letter
                        // plus row number, e.g. "C" + 12 gives "C12".
                        currWs.Range[plcdim.StartCol + colRow.ToString()].Value2 = null;
                    }
                    foreach (var plc in lstPlaceHolder)
                    {
                        // The dimension is read from the top domain row in the placeholder's
                        // column, not from the current row.
                        string strDim = Convert.ToString(currWs.Range[plc.StartCol + (lyt.GetTopDomainRow())].Value2);
                        if (!string.IsNullOrEmpty(strDim))
                        {
                            if (isValidDim(strDim)==true)
                            {
                                // A typed dimension gets domain member "0" for this row through
                                // SetDomainStringForPlaceholder, and the cell value is then
                                // cleared.
                                SetDomainStringForPlaceholder(currWs, lyt, plc, "", colRow, "0");
                                //Clear Typed Values from Template as Typed Values are entered from UI Grid as Dim 0 member
                                currWs.Range[plc.StartCol + (colRow)].Value2  = null;

                                continue; //If Typed dimDomain is added for particular row then continue as it should not be handled in below code
                            }
                        }
                    }
                }

                TaxonomyManaging taxonomyManager = new TaxonomyManaging();
                string layoutName = lyt.LayoutName;

                ActionToolMenu objact = new ActionToolMenu();
                // Runs before AddRemoveRows and the write loop, so the clearing applies to the
                // table as it was before resizing.
                objact.ClearLayoutData(lyt, currWs, null, 0, true);
                DimDomBL objdimdomebl = new DimDomBL();

                // If new rows are added/deleted, AddRemoveRows takes care of that.
                if (CommonData.IsARSectionBLayout1(lyt) == false)
                {
                    // Sizes the table to the DataTable row count; section B is excluded because
                    // its rows are sized per currency further down.
                    objdimdomebl.AddRemoveRows(currWs, ref lyt, dtTemp.Rows.Count);
                }

                int rowNo = 0;

                for (int irow = 0; irow < dtTemp.Rows.Count; irow++)
                {
                    // Section B writes no grid rows; it only collects currency names from column
                    // 0, skipping DataTable row 0, and needs lstOfCurrency to be passed in.
                    if (CommonData.IsARSectionBLayout1(lyt) == true)
                    {
                        if (irow > 0)
                        {
                            lstOfCurrency.Add(Convert.ToString(dtTemp.Rows[irow][0]));
                        }
                        
                    }
                    else
                    {
                        // DataTable row irow maps to sheet row iLoop + irow, e.g. iLoop 11 and
                        // irow 2 write row 13.
                        rowNo = iLoop + irow;

                        Range domValue = (Range)currWs.Range[lyt.GetLeftDomainCol() + rowNo];

                        string strDim = Convert.ToString(domValue.Value2);
                        
                        // The existing cell text is passed with the row data to
                        // GetDomainElementList, and the resulting domain string replaces the cell
                        // value.
                        System.Collections.Generic.List<DomainElement> dom = GetDomainElementList(currWs, lyt, irow, dtTemp, globDimDoms, strDim);
                        string strDom = DomainElement.GetDomainString(dom);
                        domValue.Value2 = strDom;
                        foreach (var dimLabel in globDimDoms.Keys)
                        {
                            //Check if it is IND layout, check if href is currency; if so, do not include it.
                            if (IsARIndebtednessLayout1(lyt))
                            {
                                // In the indebtedness layout the currency axis is not written as a
                                // grid column.
                                if (dimLabel.strHref == iFile.iFileCustom.Classes.Constant.currencyAxis)
                                {
                                    continue;
                                }
                            }

                            //Dimension Column Captions
                            for (int icol = 0; icol < dtTemp.Columns.Count; icol++)
                            {
                                // Only the first column whose caption equals the dimension label
                                // is written; break ends the search.
                                if (dtTemp.Columns[icol].Caption == dimLabel.strLabel)
                                {
                                    // The column letter comes from the layout's start column by
                                    // character code, e.g. StartCol "B" and icol 2 give "D"; the
                                    // "@" text format is set first so Excel stores the value as
                                    // text and does not turn it into a number or date.
                                    currWs.Range[ExtensionMethods.Chr(ExtensionMethods.Asc(lyt.StartCol) + icol) + rowNo].NumberFormat = "@";
                                    currWs.Range[ExtensionMethods.Chr(ExtensionMethods.Asc(lyt.StartCol) + icol) + rowNo].Value2 = Convert.ToString(dtTemp.Rows[irow][icol]);
                                    break;
                                }

                            }
                        }

                    }
                }
                if (CommonData.isARSectionE_ii(lyt))
                {
                    // Total row formulas are recalculated after the domain rows change.
                    CommonData.ResetTotalRowFormulaCalculationForDomainChanges(lyt, currWs);
                }

                if (IsARIndebtednessLayout1(lyt) && lstOfCurrency != null)
                {
                    CommonData.ResetTotalRowFormulaCalculationForDomainChanges(lyt, currWs);

                    // Currency columns start right after the layout's actual end column, and each
                    // currency takes two adjacent columns, so the count is the span halved, e.g.
                    // start 70 and last 75 give (75-70+1)/2 = 3.
                    int iStartcolumn = ExtensionMethods.Asc(lyt.GetActualEndCol()) + 1;
                    int lstcolumn = CommonData.getLastColumnOfCurrencyForSectionCLayout1(lyt, currWs);
                    int currentcolCount = (lstcolumn - iStartcolumn + 1) / 2;
                    CurrencyHelper cHelper = new CurrencyHelper(lyt, currWs);
                    // Column pairs are added or removed by the difference between listed and
                    // existing currencies, e.g. 5 listed with 3 existing pairs adds 2.
                    if (lstOfCurrency.Count > currentcolCount)
                    {
                        string newStartCol = cHelper.AddCurrencyColumnWise((lstOfCurrency.Count - currentcolCount));
                    }
                    else if (lstOfCurrency.Count < currentcolCount)
                    {
                        string newStartCol = cHelper.DeleteCurrencyColumnWise(currentcolCount - lstOfCurrency.Count);
                    }
                    //For recalculating top total columns
                    if (lstOfCurrency.Count != currentcolCount)
                    {
                        // Top totals are recalculated only when the currency count changed.
                        CommonData.Totalcurrencycolumnwise(currWs, lyt);
                    }


                    //Add Currency labels
                    for (int i = 0; i < lstOfCurrency.Count; i++)
                    {
                        Startup objstartup = new Startup();
                        // Each currency name is written into both columns of its pair, four rows
                        // above the layout's start row, and the column index then moves on by two.
                        currWs.Range[ExtensionMethods.Chr(iStartcolumn) + (lyt.StartRow - 4)].Value = lstOfCurrency[i];
                        currWs.Range[ExtensionMethods.Chr(iStartcolumn + 1) + (lyt.StartRow - 4)].Value = lstOfCurrency[i];

                        iStartcolumn = iStartcolumn + 2;
                    }
                }

                if (CommonData.IsARSectionBLayout1(lyt) && lstOfCurrency != null)
                {
                    CurrencyHelper cHelper = new CurrencyHelper(lyt, currWs);
                    // Section B gives each currency two table rows, so the current count is the
                    // row span halved, e.g. rows 10 to 15 give 3.
                    int currentRowCount = (lyt.TablePlaceholder.EndRow - lyt.TablePlaceholder.StartRow + 1) / 2;

                    if (lstOfCurrency.Count > currentRowCount)
                    {
                        string newStartRow = cHelper.AddCurrencyRowWise((lstOfCurrency.Count - currentRowCount));
                    }
                    else if (lstOfCurrency.Count < currentRowCount)
                    {
                        string newStartRow = cHelper.DeleteCurrencyRowWise(currentRowCount - lstOfCurrency.Count);
                    }


                    //Add Currency labels
                    int iStartRow = lyt.TablePlaceholder.StartRow;
                    for (int i = 0; i < lstOfCurrency.Count; i++)
                    {
                        Startup objstartup = new Startup();
                        // Labels go in column E of both rows of each pair, and iStartRow steps by
                        // two per currency.
                        currWs.Range["E" + iStartRow].Value = lstOfCurrency[i];
                        currWs.Range["E" + (iStartRow + 1)].Value = lstOfCurrency[i];

                        iStartRow = iStartRow + 2;
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                throw ex;                
            }
        }

        /// <summary>
        /// To Typed Member Data For Dimension Domain In Layout
        /// </summary>
        /// <param name="currWs"></param>
        /// <param name="lyt"></param>
        /// <param name="dtTemp"></param>
        /// <param name="globDimDoms"></param>
        /// <returns></returns>
        public static bool WriteTopTypedDimensionDomainInLayout(Worksheet currWs, ref LayoutDetails lyt, DataTable dtTemp, System.Collections.Generic.Dictionary<LabelHref, List<LabelHref>> globDimDoms, System.Collections.Generic.List<string> lstTypedDimHref)
        {
            // Top domain placeholders; for these, the dimension sits in the left domain column of
            // the placeholder's row.
            List<Placeholder> lstPlaceHolder = lyt.GetPlaceholderInRegion("#DOM#", PlaceholderType.Top);

            var plcdim = lyt.Placeholders.Find(x => x.PlaceholderId == "#TYPDIM#");

            //Write Top Typed Member DimensionDomain
            for (int icol = ExtensionMethods.Asc(lyt.TablePlaceholder.StartCol); icol <= ExtensionMethods.Asc(lyt.TablePlaceholder.EndCol); icol++)
            {
                if (plcdim != null)
                {
                    // Clears the #TYPDIM# marker cell in every table column of the marker's row.
                    currWs.Range[ExtensionMethods.Chr(icol) + plcdim.StartRow].Value2 = null;
                }
                foreach (var plc in lstPlaceHolder)
                {
                    string strDim = Convert.ToString(currWs.Range[lyt.GetLeftDomainCol() + plc.StartRow].Value2);
                    if (!string.IsNullOrEmpty(strDim))
                    {
                        // When the row's dimension is typed according to isValidDim, that row's
                        // cell in this column is cleared.
                        if (isValidDim(strDim)==true)
                        {
                            currWs.Range[ExtensionMethods.Chr(icol) + plc.StartRow].Value2 = null;
                            continue; //If Typed dimDomain is added for particular row then continue as it should not be handled in below code
                        }
                    }
                }
            }

            //Clear Old cells
            for (int icol = ExtensionMethods.Asc(lyt.TablePlaceholder.StartCol); icol <= ExtensionMethods.Asc(lyt.TablePlaceholder.EndCol); icol++)
            {
                for (int irow = lyt.TablePlaceholder.StartRow; irow <= lyt.TablePlaceholder.EndRow; irow++)
                {
                    // Clears the table area before it is rewritten: unlocked cells always, and
                    // locked cells only when they hold no formula, so formulas survive.
                    Range lckCell = currWs.Range[ExtensionMethods.Chr(icol) + irow];
                    if (lckCell.Locked == false)
                    {
                        lckCell.Value2 = null;
                        // A footnote on a cleared unlocked cell is deleted with it, and
                        // UnlockAllSheets runs for this sheet after each deletion.
                        if (CommentData.HasFootnoteComment(ref lckCell))
                        {
                            FootNotesBL foot = new FootNotesBL(true);
                            foot.DeleteFootNote(lckCell.Row, ExtensionMethods.Chr(lckCell.Column), ref currWs);
                            Startup.UnlockAllSheets(currWs.Name);
                            foot = null;
                        }
                    }
                    else
                    {
                        if (Convert.ToBoolean(lckCell.HasFormula) == false)
                            lckCell.Value2 = null;
                    }
                }
            }

            // lstDims collects one domain string per DataTable row, and cellCntxts maps each
            // dimension href to its member values, added in column order.
            List<string> lstDims = new List<string>();
            Dictionary<string, List<string>> cellCntxts = new Dictionary<string, List<string>>();

            // With no DataTable rows, one default entry is built: each matched dimension gets an
            // empty value if typed or "Total" otherwise, and adds "0" to the domain string, e.g.
            // two matched dimensions give "0", separator, "0".
            if (dtTemp.Rows.Count == 0)
            {
                string strFirstDom = string.Empty;
                //Add default table first row
                for (int icol = 0; icol < dtTemp.Columns.Count; icol++)
                {
                    foreach (var dimLabel in globDimDoms.Keys)
                    {
                        if (dtTemp.Columns[icol].Caption == dimLabel.strLabel)
                        {
                            cellCntxts.Add(dimLabel.strHref, new List<string>());

                            if (dimLabel.IsTyped)
                            {
                                cellCntxts[dimLabel.strHref].Add(string.Empty);
                            }
                            else
                            {
                                cellCntxts[dimLabel.strHref].Add("Total");
                            }

                            strFirstDom += ("0" + DomainElement.S_DimCom);
                            break;
                        }
                    }
                }
                // Trim with the separator characters removes the separator left after the last
                // dimension.
                strFirstDom = strFirstDom.Trim(DomainElement.S_DimCom.ToCharArray());
                lstDims.Add(strFirstDom);
            }

            for (int irow = 0; irow < dtTemp.Rows.Count; irow++)
            {
                string strdom = string.Empty;

                for (int icol = 0; icol < dtTemp.Columns.Count; icol++)
                {
                    foreach (var dimLabel in globDimDoms.Keys)
                    {
                        if (dtTemp.Columns[icol].Caption == dimLabel.strLabel)
                        {
                            // The per-dimension lists are created only on the first row; adding
                            // the same href twice throws, so each dimension label may match one
                            // column only.
                            if (irow == 0)
                            {
                                cellCntxts.Add(dimLabel.strHref, new List<string>());
                            }

                            // The list is picked by position icol, so it expects the dictionary
                            // entries to follow column order, which holds when every column up to
                            // icol matched a dimension label.
                            var cnt = cellCntxts.ElementAt(icol);
                            cnt.Value.Add(Convert.ToString(dtTemp.Rows[irow][icol]));

                            if (dimLabel.IsTyped == false)
                            {
                                // An explicit member other than "Total" adds a qualified part made
                                // of the layout href, dimension href and member href joined by
                                // S_HycDimDom; "Total" and typed dimensions add "0" instead.
                                if (Convert.ToString(dtTemp.Rows[irow][icol]) != "Total")
                                {
                                    //Find Domain member
                                    LabelHref domLabel = null;
                                    List<LabelHref> lstDomLabels = null;
                                    lstDomLabels = globDimDoms[dimLabel];

                                    if (lstDomLabels != null)
                                    {
                                        // The member is found by its label within this dimension's
                                        // member list from globDimDoms.
                                        domLabel = lstDomLabels.Find(x => x.strLabel == Convert.ToString(dtTemp.Rows[irow][icol]));
                                        strdom += (lyt.LayoutHycHref + DomainElement.S_HycDimDom + dimLabel.strHref + DomainElement.S_HycDimDom + domLabel.strHref + DomainElement.S_DimCom);
                                    }
                                }
                                else
                                {
                                    strdom += "0" + DomainElement.S_DimCom;
                                }
                            }
                            else
                            {
                                strdom += ("0" + DomainElement.S_DimCom);
                            }
                            break;
                        }
                    }
                }
                // Separators are trimmed from both ends, so a row with one explicit member
                // followed by one typed dimension ends as the qualified part, separator, "0".
                strdom = strdom.Trim(DomainElement.S_DimCom.ToCharArray());
                lstDims.Add(strdom);
            }

            DimDomBL domBl = new DimDomBL();
            // The domain strings and the per-dimension value lists are passed together and written
            // across the top of the layout.
            domBl.WriteHorizontalDomainsForTypedDomain(currWs, ref lyt, lstDims, cellCntxts);

            return true;
        }

        /// <summary>
        /// Returns the first top-region placeholder whose row has a typed dimension in the left
        /// domain column, or null when none has.
        /// </summary>
        internal static Placeholder GetTopDomainPlaceholder(Worksheet ws, LayoutDetails lytDet)
        {
            Placeholder topPlaceHolder = null;

            List<Placeholder> lstTopPlc = lytDet.TopPlaceholders();
            // The placeholders from TopPlaceholders are narrowed to those whose region is Top.
            List<Placeholder> lsttop = lstTopPlc.FindAll(x => lytDet.GetPlaceholderRegion(x) == PlaceholderType.Top);

            if (lsttop != null)
            {
                foreach (var item in lsttop)
                {
                    string strDimDim = Convert.ToString(ws.Range[lytDet.GetLeftDomainCol() + item.StartRow].Value2);
                    if (string.IsNullOrEmpty(strDimDim) == false)
                    {
                        if (isValidDim(strDimDim) == true)
                        {
                            topPlaceHolder = item;
                            break;
                        }
                    }
                }
            }
            return topPlaceHolder;
        }

        /// <summary>
        /// Method to determine if typedDimension or restated dimension
        /// </summary>
        /// <param name="dim"></param>
        /// <returns></returns>
        public static bool isValidDim(string dim)
        {
            // Regex.Split treats S_HycDimDom as a pattern. A layout domain string is layout href,
            // separator, dimension href, separator, member href, so part 1 is the dimension; a
            // string without the separator is used whole.
            string[] domV = Regex.Split(dim, DomainElement.S_HycDimDom);
            if (domV.Length > 1)
            {
                dim = ExtensionMethods.ElementId(domV[1]);
            }
            else
            {
                dim = ExtensionMethods.ElementId(domV[0]);
            }

            // The restated dimension is the second colon-separated part of the RestatedDimDom
            // setting, so the setting must contain a colon or the [1] index throws.
            string rstDim = iFile.iFileCore.Classes.CommonData._APPCONFIG.RestatedDimDom.Split(':')[1];
            string consolDim = string.Empty;
            // The consolidated setting is optional; when it is empty, consolDim stays empty and
            // never equals a non-empty dim.
            if (!string.IsNullOrEmpty(iFile.iFileCore.Classes.CommonData._APPCONFIG.NatureOfReportConsolidated))
            {
                consolDim = iFile.iFileCore.Classes.CommonData._APPCONFIG.NatureOfReportConsolidated.Split(':')[1];
            }

            // True means a non-empty dimension that is neither the restated nor the consolidated
            // one, which the writers above treat as a typed dimension.
            if (!string.IsNullOrEmpty(dim) && rstDim != dim && consolDim != dim)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
