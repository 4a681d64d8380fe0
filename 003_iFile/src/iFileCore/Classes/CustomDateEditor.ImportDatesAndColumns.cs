/*
 * Adds date columns to an Excel layout for imported data, builds the restated domain value from
 * app config, and picks which columns of a table region hold distinct header or domain values.
 * AddDatesInLayoutForImportData turns each DateValue into a start and end string, then reloads the
 * layout from the sheet after every AddDateToLayout call, so each date is placed against the
 * updated coordinates. GetRestatedDomainString keeps its result in the shared RestatedDomainString
 * field, while GetRestatedDomainElement rebuilds its element on every call. The two private
 * helpers scan columns right to left, within bounds set by the "Separate" or "Consolidated" tag,
 * and return comma-joined column letters.
 */
using System;
using System.Collections.Generic;
using Microsoft.Office.Interop.Excel;

namespace iFile.iFileCore.Classes
{
    internal partial class CustomDateEditor
    {
        #region Public Methods

        public bool AddDatesInLayoutForImportData(List<DateValue> lstLytDt, LayoutDetails lytDet, Worksheet currWs, string strTag = null)
        {
            int insertedGr = 0;
            string strStartDt = string.Empty;
            string strEndDt = string.Empty;
            LayoutEditorBL objBL = new LayoutEditorBL();
            bool isDtAdded = false;
            bool isDefault = false;
            // isDefault is filled through the ref argument and only changes how the
            // previous-to-previous period is written.
            SheetEditorBL.IsDefaultSheet(currWs.Name, ref isDefault);
            #region Add Layout for Date;

            foreach (DateValue dtValue in lstLytDt)
            {
                strStartDt = string.Empty;
                strEndDt = string.Empty;
                // Both dates must match the global previous period. A match writes placeholder
                // formulas instead of fixed dates.
                if (dtValue.EndDate == GetPlaceholderValue.GlobalPreviousEndDate() && dtValue.StartDate == GetPlaceholderValue.GlobalPreviousStartDate())
                {
                    strStartDt = GetPlaceholderValue.GlobalDateFormula("Previous StartDate");
                    strEndDt = GetPlaceholderValue.GlobalDateFormula("Previous EndDate");
                }
                else if(dtValue.StartDate == GetPlaceholderValue.GlobalPreviousToPreviousStartDate() && dtValue.EndDate == GetPlaceholderValue.GlobalPreviousToPreviousEndDate())
                {
                    // Only the default sheet gets formulas for the previous-to-previous period.
                    // Other sheets get the same dates as fixed text.
                    if (isDefault)
                    {
                        strStartDt = GetPlaceholderValue.GlobalDateFormula("PrevToPrev StartDate");
                        strEndDt = GetPlaceholderValue.GlobalDateFormula("PrevToPrev EndDate");
                    }
                    else
                    {
                        strStartDt = dtValue.StartDate.ToString("dd/MM/yyyy");
                        strEndDt = dtValue.EndDate.ToString("dd/MM/yyyy");
                    }
                }
                else
                {
                    // Any other period is written as fixed day/month/year text. In a .NET custom
                    // format the "/" becomes the current culture's date separator.
                    strStartDt = dtValue.StartDate.ToString("dd/MM/yyyy");
                    strEndDt = dtValue.EndDate.ToString("dd/MM/yyyy");
                }
                 
                // isDtAdded is overwritten on each pass, so the method returns the result of the
                // last date only, and false for an empty list.
                isDtAdded = AddDateToLayout(strStartDt, strEndDt, lytDet, currWs, strTag, out insertedGr, false);
                // Adding a date changes the layout on the sheet. The layout is reloaded and
                // matched by LayoutID so the next date is placed against current coordinates, not
                // stale ones.
                List<LayoutDetails> lstLytDet = objBL.GetLayoutDetailsFromSheet(currWs.Name, false);
                lytDet = lstLytDet.Find(p =>p.LayoutID ==lytDet.LayoutID);
                // Passing lytDet by ref lets this call refresh the layout's cell coordinates from
                // the worksheet before the next pass.
                objBL.GetLayoutDetailsFromLayoutCordinates(ref currWs, ref lytDet, true);
                 
            }
            return isDtAdded;
            #endregion
        }

        public static string GetRestatedDomainString()
        {
            // Once computed, the string is returned from the static field, so the config and
            // taxonomy are read only on the first call.
            if (RestatedDomainString != null)
                return RestatedDomainString;

            TaxonomyLoader.TaxonomyManaging objTax = new TaxonomyLoader.TaxonomyManaging();
            string strMemDom = string.Empty;
            string[] arrDomString = null;
            // The setting is expected to hold three colon-separated parts, which feed HycHref,
            // DimHref and DomHref in that order.
            arrDomString = CommonData._APPCONFIG.RestatedDimDom.Split(':');
            DomainElement objDemEle = new DomainElement();
            if (arrDomString.Length == 3)
            {
                // A part of "0" is stored as-is and any other part is looked up through the
                // taxonomy. For example, "12:0:34" gives the href of 12, then "0", then the href
                // of 34.
                if (arrDomString[0] != "0")
                {
                    objDemEle.HycHref = objTax.GetHrefById(arrDomString[0]);
                }
                else
                {
                    objDemEle.HycHref = arrDomString[0];
                }

                if (arrDomString[1] != "0")
                {
                    objDemEle.DimHref = objTax.GetHrefById(arrDomString[1]);
                }
                else
                {
                    objDemEle.DimHref = arrDomString[1];
                }

                if (arrDomString[2] != "0")
                {
                    objDemEle.DomHref = objTax.GetHrefById(arrDomString[2]);
                }
                else
                {
                    objDemEle.DomHref = arrDomString[2];
                }

                strMemDom = DomainElement.GetDomainString(objDemEle);
                // If no domain string can be built, the raw config value is used instead, as it
                // also is when the part count is not three.
                if (strMemDom == string.Empty)
                    strMemDom = CommonData._APPCONFIG.RestatedDimDom;
            }
            else
            {
                strMemDom = CommonData._APPCONFIG.RestatedDimDom;
            }
            // Later calls return this stored value.
            RestatedDomainString = strMemDom;
            return strMemDom;
        }

        public static DomainElement GetRestatedDomainElement()
        {
            TaxonomyLoader.TaxonomyManaging objTax = new TaxonomyLoader.TaxonomyManaging();
            string strMemDom = string.Empty;
            string[] arrDomString = null;
            // As in GetRestatedDomainString, each part that is not "0" is resolved to an href
            // through the taxonomy, while "0" is kept as it is. The result is not cached, and a
            // malformed config gives an empty DomainElement.
            arrDomString = CommonData._APPCONFIG.RestatedDimDom.Split(':');
            DomainElement objDemEle = new DomainElement();
            if (arrDomString.Length == 3)
            {
                if (arrDomString[0] != "0")
                {
                    objDemEle.HycHref = objTax.GetHrefById(arrDomString[0]);
                }
                else
                {
                    objDemEle.HycHref = arrDomString[0];
                }

                if (arrDomString[1] != "0")
                {
                    objDemEle.DimHref = objTax.GetHrefById(arrDomString[1]);
                }
                else
                {
                    objDemEle.DimHref = arrDomString[1];
                }

                if (arrDomString[2] != "0")
                {
                    objDemEle.DomHref = objTax.GetHrefById(arrDomString[2]);
                }
                else
                {
                    objDemEle.DomHref = arrDomString[2];
                }
            }

            return objDemEle;
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// This is a helper Method to find out Primary Columns
        /// </summary>
        private string GetPrimaryColumns(Worksheet currWs, LayoutDetails lyt, string strTag)
        {
            // col collects column letters, each with a leading comma, which is trimmed on return.
            string col = string.Empty;
            try
            {
                List<string> comLis = new List<string>();

                string startCol = string.Empty;
                string endCol = string.Empty;
                string myCompanyCol;
                // myCompanyCol receives the company placeholder column when one exists in the
                // layout.
                GroupCompanyEditor.IsComapanyPlaceholderPresent(lyt, currWs, out myCompanyCol);
                // The tag sets the scan range. Take a table from B to J with the company column at
                // F: "Separate" scans J down to F, while "Consolidated" scans E down to B, which
                // is everything left of the company column.
                if(strTag =="Separate")
                {
                    if(!string.IsNullOrEmpty(myCompanyCol) && myCompanyCol != string.Empty)
                    {
                        startCol = myCompanyCol;
                    }
                    else
                    {
                        startCol = lyt.TablePlaceholder.StartCol;
                    }
                    endCol = lyt.TablePlaceholder.EndCol;
                }
                else if (strTag == "Consolidated")
                {
                    startCol = lyt.TablePlaceholder.StartCol;
                    if (!string.IsNullOrEmpty(myCompanyCol) && myCompanyCol != string.Empty)
                    {
                        endCol = (myCompanyCol.Asc() - 1).Chr();
                    }
                    else
                    {
                        endCol = lyt.TablePlaceholder.EndCol;
                    }
                }
                string str;
                // Because the scan runs right to left, when columns share a header value the
                // rightmost one is kept. For example, headers X, Y, X in H, I, J give "J,I".
                for (int index = endCol.Asc(); index >= startCol.Asc(); index--)
                {
                    // Each column's value is read from the layout's top primary row, and empty
                    // cells are skipped.
                    str = Convert.ToString(currWs.Range[index.Chr() + lyt.GetTopPrimaryRow()].Value2);
                    if (!(string.IsNullOrEmpty(str)))
                    {
                        if (!(comLis.Contains(str)))
                        {
                            col = col + "," + index.Chr();
                            comLis.Add(str);
                        }
                    }

                }
            }catch { } ;
            // Removes the leading comma, so ",J,I" becomes "J,I".
            return col.TrimStart(",".ToCharArray());
        }

        /// <summary>
        /// This is a helper Method to get Domain Columns
        /// </summary>
        private string GetDomainColumns(Worksheet currWs, LayoutDetails lyt, string strTag)
        {
            string domCol = string.Empty;
            try
            {
                string currCompany;
                string domValues = string.Empty;
                string repCurrCol = string.Empty;
                string startCol = string.Empty;
                string endCol = string.Empty;
                string myCompanyCol;
                GroupCompanyEditor.IsComapanyPlaceholderPresent(lyt, currWs, out myCompanyCol);
                if (strTag == "Separate")
                {
                    if(!string.IsNullOrEmpty(myCompanyCol) && myCompanyCol != string.Empty)
                    {
                        startCol = myCompanyCol;
                    }
                    else
                    {
                        startCol = lyt.TablePlaceholder.StartCol;
                    }
                    endCol = lyt.TablePlaceholder.EndCol;
                }
                else if (strTag == "Consolidated")
                {
                    startCol = lyt.TablePlaceholder.StartCol;
                    if (!string.IsNullOrEmpty(myCompanyCol) && myCompanyCol != string.Empty)
                    {
                        endCol = (myCompanyCol.Asc() - 1).Chr();
                    }
                    else
                    {
                        endCol = lyt.TablePlaceholder.EndCol;
                    }
                }
                // pl holds the #DOM# placeholders found in the layout's domain precedence region.
                // Each one gives a row to sample.
                var pl = lyt.GetPlaceholderInRegion("#DOM#", lyt.GetDomainPrecedancePlaceholder(lyt));
                // For each column, a signature is built by joining its cells in the sampled rows.
                // Only rows whose left domain column holds a valid dimension are used.
                for (int indC = endCol.Asc(); indC >= startCol.Asc(); indC--)
                {
                    repCurrCol = string.Empty;
                    if (pl.Count > 0)
                    {
                        foreach (var p in pl)
                        {
                            currCompany = Convert.ToString(currWs.Range[lyt.GetLeftDomainCol() + p.StartRow].Value2);
                            if (TypedMembers.isValidDim(currCompany))
                            {
                                repCurrCol = repCurrCol + "," + Convert.ToString(currWs.Range[indC.Chr() + p.StartRow].Value2);
                            }
                        }
                        repCurrCol = repCurrCol.TrimStart(",".ToCharArray());
                    }

                    if (((repCurrCol) != null))
                    {

                        // The check is a substring test on the joined history. A signature that is
                        // empty, or that appears inside an earlier one (such as "A" after "A,B"),
                        // counts as already seen, and its column is not added.
                        if (!(domValues.Contains(repCurrCol)))
                        {
                            domCol = domCol + "," + indC.Chr();
                            // domValues stores every accepted signature, so a later column is
                            // added only if its cell combination is new.
                            domValues = domValues + "," + repCurrCol;
                        }
                    }
                }
                // When no column is added, for example when there are no #DOM# rows, the end
                // column of the range is returned alone.
                if (domCol == string.Empty)
                {
                    domCol = endCol;
                }
            }catch { }
            // Errors inside the try are ignored, and the trimmed list gathered up to that point is
            // returned.
            return domCol.TrimStart(",".ToCharArray());
        }
#endregion
    }
}
