/*
 * Turns a worksheet table laid out with placeholders into one record per filled data cell, ready
 * for an XBRL instance. GetLayoutData reads the primary element row or column, the domain row and
 * column, the typed-dimension placeholders, the per-column period rows and any custom cell
 * mappings from the "+LineItems" sheet. It then walks every visible, non-grayed cell and builds a
 * LayoutCellProperties with domains, typed members, dates, unit, scale, a normalised value and an
 * optional footnote. Validation problems go into the caller's error list and do not stop the walk.
 * A thrown exception restarts the whole pass, for at most five attempts.
 */
using iFile.iFileCore.Utility;
using iFile.iFileCustom.Classes;
using iFile.iFileCustom.Utility;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Xml;
using TaxonomyLoader;

namespace iFile.iFileCore.Classes
{
    /// <summary>
    /// Holds only static members. The one piece of shared state is the custom-range cache field,
    /// which every caller of GetCustomDatapointList sees.
    /// </summary>
    public class LayoutData
    {
        /// <summary>
        /// Picks the unit text for a numeric cell from its XBRL base type. Monetary items take the
        /// filing's global unit and shares items take "SHARES". Per-share items append " per Share"
        /// to the global unit, so a global unit of "USD" gives "USD per Share". Every other type,
        /// including an unrecognised one, falls through to "PURE".
        /// </summary>
        static private String GetUnitForCell(String datatype, String globalUnit)
        {
            String unit;
            if (datatype == "http://www.xbrl.org/2003/instance:monetaryItemType")
                unit = globalUnit;
            else if (datatype == "http://www.xbrl.org/2003/instance:sharesItemType")
                unit = "SHARES";
            else if (datatype == "http://www.xbrl.org/dtr/type/numeric:perShareItemType")
                unit = globalUnit + " per Share";
            else
                unit = "PURE";
            return unit;
        }

        /// <summary>
        /// Monetary items always report scale "Actual" here, whatever the global scale is. All
        /// other types inherit the global scale. String types never reach this method, because
        /// GetLayoutData sets their scale to "NA" first.
        /// </summary>
        static private String GetScaleForCell(String datatype, String globalScale)
        {
            String scale;
            if (datatype == "http://www.xbrl.org/2003/instance:monetaryItemType")
                scale = "Actual";
            else
                scale = globalScale;
            return scale;
        }

        /// <summary>
        /// Builds the explicit domain members for one cell. It reads the cell at the layout's left
        /// domain column in this row and the cell at the top domain row in this column, joins them
        /// with the row part first, and parses the result into DomainElement objects. Empty members
        /// are dropped. It returns null, not an empty list, when neither cell has a value or when
        /// everything parsed was empty, so callers must check for null.
        /// </summary>
        static public List<DomainElement> GetDomainElementForCell(String COL, Int32 ROW, Microsoft.Office.Interop.Excel.Worksheet ws, LayoutDetails lyt, ref List<String> DimHrefs)
        {
            List<DomainElement> DomList = new List<DomainElement>();
            // For example, a left domain column "B" and ROW 10 read cell "B10". A COL of "E" with
            // a top domain row of 4 reads "E4".
            Object left_val = ws.get_Range(lyt.GetLeftDomainCol() + ROW.ToString(), Type.Missing).Value2;
            Object top_val = ws.get_Range(COL + lyt.GetTopDomainRow().ToString(), Type.Missing).Value2;
            //val is either domain-element or combination of domain-element+NS or none
            List<Placeholder> lstHorDom = lyt.GetPlaceholderInRegion("#DOM#", PlaceholderType.Left);
            List<Placeholder> lstVerDom = lyt.GetPlaceholderInRegion("#DOM#", PlaceholderType.Top);
            List<String> lstDimHref = new List<string>();
            string DomFinalVal = "";
            if (left_val != null)
            {
                DomFinalVal = left_val.ToString();
                foreach (Placeholder ph in lstHorDom)
                {
                    String hycdim = lyt.GetHycDimensionForDomainPlaceholder(ph, ref ws);
                    // The hypercube/dimension string is split on S_HycDimDom and element [1] is
                    // taken, so the string must contain that separator or this line throws.
                    lstDimHref.Add(System.Text.RegularExpressions.Regex.Split(hycdim, DomainElement.S_HycDimDom)[1]);
                }
            }
            if (top_val != null)
            {
                // When both headers have values, the left one comes first and the two are joined
                // with S_DimCom. GetDomainList then sees a single combined string.
                if (DomFinalVal == "")
                    DomFinalVal = top_val.ToString();
                else
                    DomFinalVal = DomFinalVal + DomainElement.S_DimCom + top_val.ToString();

                foreach (Placeholder ph in lstVerDom)
                {
                    String hycdim = lyt.GetHycDimensionForDomainPlaceholder(ph, ref ws);
                    lstDimHref.Add(System.Text.RegularExpressions.Regex.Split(hycdim, DomainElement.S_HycDimDom)[1]);
                }
            }

            List<DomainElement> lstDom;
            if (DomFinalVal != "")
            {
                lstDom = DomainElement.GetDomainList(DomFinalVal);
                for (int i = 0; i < lstDom.Count; i++)
                {
                    // Stepping the index back after RemoveAt keeps the loop from skipping the
                    // element that slides into the removed slot.
                    if (lstDom[i].IsDomainElementEmpty())
                    {
                        lstDom.RemoveAt(i);
                        i = i - 1;
                    }
                }
                //If count zero then return null
                if (lstDom.Count == 0)
                    return null;
                else
                    return lstDom;
            }
            return null;
        }
        /// <summary>
        /// Shared cache of custom data-point mappings. While it is null, GetCustomDatapointList
        /// reads the "+LineItems" sheet on every call. Once it is set, that method filters this
        /// list by sheet name instead and never touches the workbook.
        /// </summary>
        public static List<CustomRange> _CustomRangeStaticList = null;
        /// <summary>
        /// Main extraction pass over one layout on one sheet. It returns one LayoutCellProperties
        /// for each visible, non-grayed cell whose primary element has an href and whose typed
        /// dimensions pass the checks. errsToDisp is replaced with a fresh list and then filled
        /// with validation errors. Cells with value errors are still returned. The first qualifying
        /// column pulls in extra currency columns when the layout is identified as the AR
        /// indebtedness layout.
        /// </summary>
        static public List<LayoutCellProperties> GetLayoutData(Microsoft.Office.Interop.Excel.Worksheet ws, LayoutDetails lyt, DateTime GlobalStartDate, DateTime GlobalEndDate, String GlobalUnit, String GlobalScale, List<String> TypedAxisDefaultLinItmHrefs, ref List<ErrorsToDisplay> errsToDisp, string TypedMemberDateFormat, bool forPriorYearData, Dictionary<string, string> ColRowRangeNames)
        {
            int tryCount = 0;
            Exception tryEx = null;
            // Any exception inside the body discards the partial result and restarts from scratch.
            // After five failed attempts the last exception is logged and rethrown.
            while (tryCount < 5)
            {
                try
                {
                    int newenddate = 0;
                    int newstartdateend = 0;
                    // For this one layout the table continues past the placeholder's end column.
                    // Two gap columns follow EndCol, and then currency column pairs run up to a
                    // last column worked out from the sheet. newstartdateend and newenddate hold
                    // those column numbers, and they stay 0 for all other layouts.
                    bool isARIndebtednessLayout1 = CommonData.IsARIndebtednessLayout1(lyt);
                    if (isARIndebtednessLayout1)
                    {
                        // For example, if EndCol is "F", the extra block starts three columns
                        // later at "I". Columns "G" and "H" are the gap that the cell loop skips
                        // further down.
                        newstartdateend = ExtensionMethods.Asc(lyt.TablePlaceholder.EndCol) + 3;
                        newenddate = CommonData.getLastColumnOfCurrencyForSectionCLayout1(lyt, ws);
                    }
                    TaxonomyManaging tm = new TaxonomyManaging();
                    // Resetting here, not once before the loop, means a failed attempt does not
                    // leave duplicate errors behind for the retry.
                    errsToDisp = new List<ErrorsToDisplay>();
                    List<LayoutCellProperties> lstLytPrp = new List<LayoutCellProperties>();
                    string Lcol = lyt.GetLeftPrimaryCol();
                    string Ldom = lyt.GetLeftDomainCol();
                    int Trow = lyt.GetTopPrimaryRow();
                    int Tdom = lyt.GetTopDomainRow();

                    Placeholder ph_prec = lyt.GetPrecedencePlaceholder("#PRIM#");
                    // Orientation of the primary placeholder decides the whole walk. When it is
                    // horizontal, primary elements sit across the top primary row, one per column.
                    // Otherwise they run down the left primary column, one per row.
                    bool rowvalfirst = lyt.IsPlaceholderHorizontal(ph_prec);// horizontal = true;
                    List<Placeholder> listPhVerDom = new List<Placeholder>();
                    List<String> lstdimHrefs = new List<string>();
                    List<String> lstdimHrefsRef = new List<string>();
                    List<String> lstDomHrefRef = new List<string>();
                    List<Boolean> lstIsDate = new List<Boolean>();
                    List<Placeholder> lst_ph_verdom = new List<Placeholder>();
                    // Every domain placeholder, left and top, is examined here to collect the
                    // dimension hrefs used by this layout and to find which ones are typed.
                    List<Placeholder> lstAllDomPh = lyt.GetPlaceholderInRegion("#DOM#", null);
                    if (lstAllDomPh != null && lstAllDomPh.Count > 0)
                        lst_ph_verdom.AddRange(lstAllDomPh);
                    foreach (Placeholder each_dom_ph in lst_ph_verdom)
                    {
                        String temp = lyt.GetHycDimensionForDomainPlaceholder(each_dom_ph, ref ws);
                        // The literal "abc::abc" result is passed over, so it adds nothing to any
                        // dimension list.
                        if (temp != "abc::abc")
                        {
                            String[] temparr = System.Text.RegularExpressions.Regex.Split(temp, DomainElement.S_HycDimDom);
                            String temphref = string.Empty;
                            // When the separator is missing, the whole string is used as the href,
                            // unlike GetDomainElementForCell, which requires the separator.
                            if (temparr.Length >= 2)
                                temphref = temparr[1];
                            else
                                temphref = temparr[0];

                            // The consolidated dimension is skipped before it is added to
                            // lstdimHrefsRef, so it never appears in a cell's DimensionHrefs or
                            // among the typed dimensions.
                            if (temphref.ElementId() == InstanceContext.ConsolidatedDimensionId)
                                continue;

                            TaxonomyLoader.XsdElement xDim = null;
                            xDim = tm.GetElementDetailByHref(temphref);
                            // Typed dimensions are recorded in three parallel lists that share one
                            // index: the placeholder in listPhVerDom, the dimension href in
                            // lstDomHrefRef and an is-date flag in lstIsDate. The typed-member
                            // loop below depends on these staying aligned.
                            if (xDim.TypedDomainRef != null)
                            {
                                String uri = string.Empty;
                                String gname = string.Empty;
                                String prefix = tm.GetNamespaceNameForHref(xDim.TypedDomainRef, ref uri, ref gname);
                                String tDomain = string.Empty;
                                TaxonomyLoader.XsdElement xDom = tm.GetElementDetailByHref(xDim.TypedDomainRef);
                                TaxonomyLoader.SimpleRestriction simpResType = TaxonomyLoader.XbrlType.GetSimpleRestrictionForType(xDom.Type.Split(':')[2], xDom.Type.Split(':')[0] + ":" + xDom.Type.Split(':')[1], ref tDomain);
                                lstIsDate.Add(tDomain == "http://www.w3.org/2001/XMLSchema:date");
                                lstDomHrefRef.Add(temphref);
                                listPhVerDom.Add(each_dom_ph);
                            }
                            lstdimHrefsRef.Add(temphref);
                        }
                    }
                    if (isARIndebtednessLayout1)
                    {
                        // ConvertAll returns new lists, so adding the currency axis below changes
                        // only the copies. Table columns keep using lstdimHrefsRef without it, and
                        // the extra currency columns use lstdimHrefs with it. Adding to
                        // lstDomHrefRef does not change the typed-member loop, because that loop
                        // is bounded by listPhVerDom.Count.
                        lstdimHrefs = lstdimHrefsRef.ConvertAll(delegate (String x)
                        {
                            return x.ToString();
                        });
                        lstdimHrefs.Add(Constant.currencyAxis);
                        lstDomHrefRef = lstDomHrefRef.ConvertAll(delegate (String x)
                        {
                            return x.ToString();
                        });
                        lstDomHrefRef.Add(Constant.currencyAxis);
                    }
                    Placeholder ph_start_date = lyt.GetPrecedencePlaceholder("#STDT#");
                    Placeholder ph_end_date = lyt.GetPrecedencePlaceholder("#ENDT#");

                    Dictionary<String, String> dctGlbStDt = new Dictionary<string, string>();
                    Dictionary<String, String> dctGlbEndDt = new Dictionary<string, string>();
                    // Per-column periods are read only when both the start and end date
                    // placeholders exist. Otherwise every cell later takes the global start and
                    // end dates passed in.
                    if (ph_start_date != null && ph_end_date != null)
                    {
                        int lastcolumn = ExtensionMethods.Asc(lyt.TablePlaceholder.EndCol);
                        if (isARIndebtednessLayout1)
                        {
                            lastcolumn = newenddate;
                        }
                        int i = ExtensionMethods.Asc(lyt.TablePlaceholder.StartCol);
                        while (i <= lastcolumn)
                        {
                            // Only columns whose start-date cell is non-empty get dictionary
                            // entries, keyed by column letter. A cell in a column without an entry
                            // ends up with DateTime.MinValue as its dates.
                            String st_val = Convert.ToString(ws.get_Range(ExtensionMethods.Chr(i) + ph_start_date.StartRow, Type.Missing).Value2);
                            if(!string.IsNullOrEmpty(st_val))
                            {
                                dctGlbStDt.Add(ExtensionMethods.Chr(i) + "", Convert.ToString(ws.get_Range(ExtensionMethods.Chr(i) + ph_start_date.StartRow, Type.Missing).Value2));
                                dctGlbEndDt.Add(ExtensionMethods.Chr(i) + "", Convert.ToString(ws.get_Range(ExtensionMethods.Chr(i) + ph_end_date.StartRow, Type.Missing).Value2));
                            }
                            i++;
                        }
                    }
                    List<String> tempHorVerVal = new List<string>();
                    Microsoft.Office.Interop.Excel.Range rgPriVal = null;
                    // tempHorVerVal becomes a flat list of primary element strings. For a
                    // horizontal layout it runs across the top primary row from StartCol to
                    // EndCol. Otherwise it runs down the left primary column from StartRow to
                    // EndRow. Positions in this list are what LinPriCnt indexes later.
                    if (rowvalfirst)
                    {
                        string highestcolumn = lyt.TablePlaceholder.EndCol;
                        rgPriVal = ws.get_Range(lyt.TablePlaceholder.StartCol + Trow, highestcolumn + Trow);
                    }
                    else
                    {
                        rgPriVal = ws.get_Range(Lcol + lyt.TablePlaceholder.StartRow, Lcol + lyt.TablePlaceholder.EndRow);
                    }                   
                    tempHorVerVal = CommonData.GetListValues(rgPriVal, rowvalfirst);

                    // The extra AR block's primaries are appended after the table's own columns.
                    // The two gap columns are not read, which matches the loop below, where the
                    // gap columns are skipped without advancing LinPriCnt.
                    if (isARIndebtednessLayout1)
                    {
                        string highestcolumn = lyt.TablePlaceholder.EndCol;
                        if (isARIndebtednessLayout1)
                        {
                            highestcolumn = ExtensionMethods.Chr(newenddate);
                        }
                        rgPriVal = ws.get_Range( ExtensionMethods.Chr(newstartdateend) + Trow, highestcolumn + Trow);
                        tempHorVerVal.AddRange(CommonData.GetListValues(rgPriVal, rowvalfirst));
                    }
                    

                    
                    List<String> lstXLHorVal = new List<string>();
                    List<String> lstXLVerVal = new List<String>();

                    // lstXLHorVal holds the left-column domain value for each table row, and
                    // lstXLVerVal holds the top-row domain value for each column. For the AR
                    // layout the top list runs through the gap columns up to the last currency
                    // column, so its offsets stay aligned with the column number.
                    Microsoft.Office.Interop.Excel.Range rgDomVal = ws.get_Range(Ldom + lyt.TablePlaceholder.StartRow, Ldom + lyt.TablePlaceholder.EndRow);
                    Microsoft.Office.Interop.Excel.Range rgDomVal1 = null;
                    string highestColumnforDom = lyt.TablePlaceholder.EndCol;
                    if (isARIndebtednessLayout1)
                    {
                        highestColumnforDom = ExtensionMethods.Chr(newenddate);
                    }
                    rgDomVal1 = ws.get_Range(lyt.TablePlaceholder.StartCol + Tdom, highestColumnforDom + Tdom);
                    lstXLHorVal = CommonData.GetListValues(rgDomVal, false);
                    lstXLVerVal = CommonData.GetListValues(rgDomVal1, true);


                    //Custom DataPoints defined in +LineItems
                    List<CustomRange> _lstCustomRange = GetCustomDatapointList(ws.Name, lyt);

                    //PRIMARY Linear List for Custom
                    List<PrimaryElement> lstLinPriEle = new List<PrimaryElement>();
                    PrimaryElement prim = null;
                    // Blank primary cells still add an empty PrimaryElement, so each list position
                    // keeps matching its row or column. Cells that end up with an empty element
                    // are skipped later.
                    foreach (string xlprimval in tempHorVerVal)
                    {
                        if (!String.IsNullOrEmpty(xlprimval))
                        {
                            prim = new PrimaryElement();
                            prim.SetElHrfLabRol(xlprimval);
                            lstLinPriEle.Add(prim);
                        }
                        else
                        {
                            prim = new PrimaryElement();
                            lstLinPriEle.Add(prim);
                        }
                    }
                    int LinPriCnt = 0;
                    prim = null;
                    Microsoft.Office.Interop.Excel.Range rg_primary_label = null;
                    // In the column-first case the counter advances once per row, even for hidden
                    // rows, because the copy is taken before the hidden check. In the horizontal
                    // case it restarts at 0 on every row and advances once per column.
                    for (int ri = lyt.TablePlaceholder.StartRow; ri <= lyt.TablePlaceholder.EndRow; ri++)
                    {
                        if (!rowvalfirst) //COLUMN FIRST
                        {
                            prim = PrimaryElement.GetCopy(lstLinPriEle[LinPriCnt++]);
                        }
                        else LinPriCnt = 0;
                        // Hidden rows are skipped as a whole. In the column-first case this row's
                        // primary has already been used up from the list.
                        if (Convert.ToBoolean(Convert.ToString(ws.get_Range(lyt.TablePlaceholder.StartCol + ri, Type.Missing).EntireRow.Hidden)))
                            continue;
                        int forendcol = ExtensionMethods.Asc(lyt.TablePlaceholder.EndCol);
                        if (isARIndebtednessLayout1)
                        {
                            forendcol = newenddate;
                        }
                        for (int cj = ExtensionMethods.Asc(lyt.TablePlaceholder.StartCol); cj <= forendcol; ++cj)
                        {
                            if(isARIndebtednessLayout1)
                            {
                                // Skips the two gap columns between the table and the AR currency
                                // block, without touching the primary counter.
                                if(cj == ExtensionMethods.Asc(lyt.TablePlaceholder.EndCol) + 1 || cj == ExtensionMethods.Asc(lyt.TablePlaceholder.EndCol) + 2)
                                {
                                    continue;
                                }
                            }
                            // A grayed-out cell yields no record. In a horizontal layout the
                            // counter still advances so the next column picks up its own primary
                            // element.
                            if (CheckPrimaryElement.IsCurrentCellGrayout(ExtensionMethods.Chr(cj), ri, ref ws))
                            {
                                if (rowvalfirst)//Horizontal
                                {
                                    LinPriCnt = LinPriCnt + 1;
                                }
                                continue;
                            }
                            // A row in the custom mapping overrides the primary for this exact
                            // cell. In a horizontal layout the counter still advances, so prim
                            // is first set to a copy of this column's element and then changed
                            // here. If the mapping has no primary href, the cell's own element is
                            // used as it stands.
                            CustomRange rge = _lstCustomRange.Find(delegate(CustomRange p)
                            {
                                // Matching compares plain text such as "C12" built from the column
                                // letter and row. A mapping's address is only found if it is
                                // written in exactly that form.
                                return p.CellAddress == ExtensionMethods.Chr(cj) + ri && p.SheetName == ws.Name;
                            });
                            if (rge != null)
                            {
                                if (rowvalfirst)//Horizontal
                                {
                                    prim = PrimaryElement.GetCopy(lstLinPriEle[LinPriCnt++]);
                                }
                                if (!string.IsNullOrEmpty(rge.PrimaryHref))
                                {
                                    prim.SetElHrfLabRol(rge.PrimaryHref);
                                    if (!string.IsNullOrEmpty(rge.Scale))
                                        prim.LabelRole = rge.Scale;
                                }
                            }
                            else
                            {
                                if (rowvalfirst)//Horizontal
                                {
                                    prim = PrimaryElement.GetCopy(lstLinPriEle[LinPriCnt++]);
                                }
                            }

                            string aa = ExtensionMethods.Chr(cj);
                            rg_primary_label = ws.get_Range(aa + ri, Type.Missing);
                            // The hidden-column check comes after the primary counter has
                            // advanced, so hidden columns do not shift later columns onto the
                            // wrong primary element.
                            if (Convert.ToBoolean(Convert.ToString(ws.get_Range(ExtensionMethods.Chr(cj) + ri, Type.Missing).EntireColumn.Hidden)))
                                continue;

                            object Xlval = rg_primary_label.Value2;
                            String cellVal = Convert.ToString(Xlval);
                            // Cells whose primary element has no href are dropped here, before any
                            // domain or type work. This covers blank primary header cells.
                            if (prim == null || string.IsNullOrEmpty(prim.ElHref)) continue;
                            // Domain values are read by offset from the table origin. With
                            // StartRow 5 and StartCol "C", cell "E7" uses lstXLHorVal[2] and
                            // lstXLVerVal[2].
                            String PriEleVal = lstXLHorVal[ri - lyt.TablePlaceholder.StartRow];
                            String DomEleVal = lstXLVerVal[cj - ExtensionMethods.Asc(lyt.TablePlaceholder.StartCol)];
                            string finalDomEle = "";
                            if (PriEleVal != null)
                                finalDomEle = PriEleVal;
                            if (DomEleVal != null)
                            {
                                List<DomainElement> lstdomele = DomainElement.GetDomainList(DomEleVal);
                                if (lstdomele != null && lstdomele.Count > 0)
                                {
                                    // Only the first member whose HycHref is "abc" is removed from
                                    // the column's domain list before it is turned back into a
                                    // string.
                                    int kkk = lstdomele.FindIndex(p => p.HycHref == "abc");
                                    if (kkk != -1)
                                        lstdomele.RemoveAt(kkk);
                                    DomEleVal = DomainElement.GetDomainString(lstdomele);
                                }
                                // The final string is built in a fixed order: the row domain, then
                                // the column domain, then the custom mapping's dimension href,
                                // joined by S_DimCom.
                                if (finalDomEle == "")
                                    finalDomEle = DomEleVal;
                                else
                                    finalDomEle = finalDomEle + DomainElement.S_DimCom + DomEleVal;
                            }

                            if (rge != null)
                            {
                                if (!string.IsNullOrEmpty(rge.DimensionHref))
                                {
                                    if (finalDomEle == string.Empty)
                                        finalDomEle = rge.DimensionHref;
                                    else
                                        finalDomEle = finalDomEle + DomainElement.S_DimCom + rge.DimensionHref;
                                }
                            }

                            Boolean isValidToProceed = true;
                            List<DomainElement> lstTypDim = new List<DomainElement>();
                            // Builds the typed dimension members for this cell, one for each typed
                            // placeholder found earlier, using the parallel lists by the same
                            // index klp. A break here ends the typed loop and, through
                            // isValidToProceed, drops the whole cell.
                            for (int klp = 0; klp < listPhVerDom.Count; klp++)
                            {
                                DomainElement type_val = new DomainElement();
                                type_val.DimHref = lstDomHrefRef[klp];
                                
                                String type_val_val = string.Empty;
                                
                                // A horizontal typed placeholder holds one member per column and
                                // is read at its own row in this column. A vertical one holds one
                                // member per row and is read at its own column in this row.
                                if (lyt.IsPlaceholderHorizontal(listPhVerDom[klp]))
                                {
                                    type_val_val = Convert.ToString(ws.get_Range(aa + listPhVerDom[klp].StartRow, Type.Missing).Value2);
                                }
                                else
                                {
                                    type_val_val = Convert.ToString(ws.get_Range(listPhVerDom[klp].StartCol + ri, Type.Missing).Value2);
                                }



                                // Convert.ToString of a null object gives an empty string, so an
                                // empty header cell goes to the else-if branch below, not to a
                                // null check.
                                if (!string.IsNullOrEmpty(type_val_val))
                                {
                                    //Hack for ARdebt + 
                                    Boolean cmt = false;
                                    if (TypedAxisDefaultLinItmHrefs != null && TypedAxisDefaultLinItmHrefs.Count > 0)
                                    {
                                        if (TypedAxisDefaultLinItmHrefs.Contains(prim.ElHref))
                                            cmt = true;
                                    }
                                    // For primary elements listed in TypedAxisDefaultLinItmHrefs,
                                    // a typed member of "Total" in any letter case is left out for
                                    // this dimension, but the cell itself is still kept.
                                    if (cmt && type_val_val.ToLower() == "Total".ToLower())
                                    {
                                        continue;
                                    }
                                    // Date-typed members are reformatted with
                                    // TypedMemberDateFormat. If parsing fails and the data cell
                                    // holds a value, an error is logged and the cell is dropped.
                                    // If the data cell is empty, the raw text is kept as the
                                    // member.
                                    if (lstIsDate[klp])
                                    {
                                        try
                                        {
                                            DateTime dtttemp = Convert.ToDateTime(type_val_val);
                                            type_val_val = dtttemp.ToString(TypedMemberDateFormat);
                                        }
                                        catch
                                        {
                                            if (Xlval != null)
                                            {
                                                ErrorsToDisplay eldmNA = new ErrorsToDisplay();
                                                eldmNA.errorId = "XBRL Error";
                                                eldmNA.errorType = "Error";
                                                eldmNA.errorMesg = "Typed Domain for dimension: " + tm.GetLabelValue(lstDomHrefRef[klp], "http://www.xbrl.org/2003/role/label") + " must be of type date for element";
                                                eldmNA.errorMesgar = LngLbl.Get("Typed Domain for dimension: ", CommonData._ToolLanguage) + tm.GetLabelValue(lstDomHrefRef[klp], "http://www.xbrl.org/2003/role/label") + LngLbl.Get(" must be of type date for element", CommonData._ToolLanguage);//".arb";
                                                List<ErrorElementLinks> lstErrs = new List<ErrorElementLinks>();
                                                ErrorElementLinks eleLink = new ErrorElementLinks();
                                                eleLink.linkelementExcelAddr = ws.Name + ":" + aa + ri;
                                                eleLink.linkelementId = prim.ElHref.ElementId();
                                                eleLink.linkelementLabel = tm.GetLabelValue(prim.ElHref, prim.LabelRole);
                                                eleLink.linkelementVal = type_val_val;
                                                lstErrs.Add(eleLink);
                                                eldmNA.lstEleLink = lstErrs;
                                                errsToDisp.Add(eldmNA);
                                                isValidToProceed = false;
                                                break;
                                            }
                                        }
                                    }
                                    type_val.DomHref = type_val_val;
                                    lstTypDim.Add(type_val);
                                }
                                else if (type_val_val != null)
                                {
                                    if (Xlval != null)
                                    {
                                        if (ws.get_Range(aa + ri, Type.Missing).Formula.ToString().StartsWith("=", StringComparison.Ordinal))
                                        {
                                            ErrorsToDisplay eldmNA = new ErrorsToDisplay();
                                            eldmNA.errorId = "XBRL Error";
                                            eldmNA.errorType = "Error";

                                            eldmNA.errorMesg = "Typed Domain for dimension: " + tm.GetLabelValue(lstDomHrefRef[klp], "http://www.xbrl.org/2003/role/label") + " can not be empty for element";
                                            eldmNA.errorMesgar = LngLbl.Get("Typed Domain for dimension: ", CommonData._ToolLanguage) + tm.GetLabelValue(lstDomHrefRef[klp], "http://www.xbrl.org/2003/role/label") + LngLbl.Get(" can not be empty for element", CommonData._ToolLanguage);//".arb";
                                            List<ErrorElementLinks> lstErrs = new List<ErrorElementLinks>();
                                            ErrorElementLinks eleLink = new ErrorElementLinks();
                                            eleLink.linkelementExcelAddr = ws.Name + ":" + aa + ri;
                                            eleLink.linkelementId = prim.ElHref.ElementId();
                                            eleLink.linkelementLabel = tm.GetLabelValue(prim.ElHref, prim.LabelRole);
                                            eleLink.linkelementVal = Convert.ToString(Xlval);
                                            lstErrs.Add(eleLink);
                                            eldmNA.lstEleLink = lstErrs;
                                            errsToDisp.Add(eldmNA);
                                        }
                                        isValidToProceed = false;
                                        break;
                                    }
                                }
                            }
                            if (!isValidToProceed)
                                continue;
                            //for extraction of  carrying amount for ARIndebtedness
                            if (isARIndebtednessLayout1)
                            {
                                // Columns past EndCol belong to the currency block, and each one
                                // gets a typed currency member read from the layout's actual start
                                // row. Columns come in pairs that share the first column's header.
                                // For example, with the block starting at column 9, column 11
                                // (offset 2, even) reads itself and column 12 (offset 3, odd)
                                // reads column 11.
                                if (cj > ExtensionMethods.Asc(lyt.TablePlaceholder.EndCol))
                                {
                                    DomainElement type_val_for_expression = new DomainElement();
                                    type_val_for_expression.DimHref = Constant.currencyAxis;
                                    String type_val_val_for_expression = string.Empty;
                                    int actualstartrow = lyt.GetActualStartRow();
                                    int columnnmbr = cj;
                                    if ((columnnmbr - newstartdateend) % 2 != 0)
                                    {
                                        columnnmbr = columnnmbr - 1;
                                    }
                                    type_val_val_for_expression = Convert.ToString(ws.get_Range(ExtensionMethods.Chr(columnnmbr) + actualstartrow, Type.Missing).Value2);
                                    type_val_for_expression.DomHref = type_val_val_for_expression;
                                    lstTypDim.Add(type_val_for_expression);
                                }
                            }
                            //end of extraction
                            DateTime startDate = DateTime.MinValue;
                            
                            // A column missing from the dictionary, or a value that will not
                            // parse, leaves DateTime.MinValue, because TryParse writes the default
                            // value on failure.
                            if (ph_start_date != null)
                            {
                                String startDate_val = null;
                                dctGlbStDt.TryGetValue(aa, out startDate_val);
                                if (startDate_val != null)
                                {
                                    string dtstr = startDate_val.ToString();
                                    DateTime.TryParse(dtstr,out startDate);
                                }
                            }
                            else
                            {
                                startDate = GlobalStartDate;
                            }
                            DateTime endDate = DateTime.MinValue;
                            if (ph_end_date != null)
                            {
                                String endDate_val = null;
                                dctGlbEndDt.TryGetValue(aa, out endDate_val);
                                if (endDate_val != null)
                                {
                                    string dtstr = endDate_val.ToString();
                                    DateTime.TryParse(dtstr, out endDate);
                                }
                            }
                            else
                            {
                                endDate = GlobalEndDate;
                            }
                            // A label role containing the period-start word turns the fact into an
                            // instant at the day before the column's start date. A start on the
                            // first of a month gives the last day of the previous month as
                            // endDate, and startDate is cleared to MinValue.
                            if(prim.LabelRole.ToLower().Contains(Constant.CalculationSheetHelper.PeriodStartWord))
                            {
                                endDate = startDate.AddDays(-1);
                                startDate = DateTime.MinValue;
                            }
                            string strUnitval = "";
                            string strScaleval = "";
                            string dt_type = "";
                            // The element's declared type is reduced to a known XBRL base type.
                            // All the unit, scale and value checks below compare against that base
                            // type.
                            TaxonomyLoader.XsdElement eleDetail = tm.GetElementDetailByHref(prim.ElHref);
                            dt_type = eleDetail.Type;
                            dt_type = TaxonomyLoader.XbrlType.GetKnownBaseType(dt_type);
                            // The precedence placeholder is renamed "Monetary" when a monetary
                            // element is met. The rename is repeated for every monetary cell.
                            if (dt_type == "http://www.xbrl.org/2003/instance:monetaryItemType" && ph_prec != null)
                                ph_prec.Name = "Monetary";

                            // String types get "NA" for both unit and scale. Other types go
                            // through GetUnitForCell and GetScaleForCell.
                            if (TaxonomyLoader.XbrlType.IsStringType(dt_type))
                                strUnitval = "NA";
                            else
                                strUnitval = GetUnitForCell(dt_type, GlobalUnit);

                            if (TaxonomyLoader.XbrlType.IsStringType(dt_type))
                                strScaleval = "NA";
                            else
                                strScaleval = GetScaleForCell(dt_type, GlobalScale);

                            // ERROR FOR DECIMAL AND INTEGER
                            if (TaxonomyLoader.XbrlType.IsNumericType(dt_type))
                            {
                                if (!string.IsNullOrEmpty(cellVal))
                                {
                                    if (cellVal.Contains("."))
                                    {
                                        List<string> arl = cellVal.Split('.').ToList();
                                        if (arl != null && arl.Count > 0)
                                        {
                                            string decimal_value = arl[1];
                                            // Percent items allow up to four fractional digits
                                            // before an error.
                                            if (dt_type == "http://www.xbrl.org/dtr/type/numeric:percentItemType")
                                            {
                                                if (decimal_value.Length > 4)
                                                {
                                                    ErrorsToDisplay eldmNA = new ErrorsToDisplay();
                                                    eldmNA.errorId = "XBRL Error";
                                                    eldmNA.errorType = "Error";
                                                    eldmNA.errorMesg = "Cannot enter decimal values greater than 2 at this cell";
                                                    eldmNA.errorMesgar = LngLbl.Get("Cannot enter decimal values greater than 2 at this cell", CommonData._ToolLanguage);//".arb";
                                                    List<ErrorElementLinks> lstErrs = new List<ErrorElementLinks>();
                                                    ErrorElementLinks eleLink = new ErrorElementLinks();
                                                    eleLink.linkelementExcelAddr = ws.Name + ":" + aa + ri;
                                                    eleLink.linkelementId = prim.ElHref.ElementId();
                                                    eleLink.linkelementLabel = tm.GetLabelValue(prim.ElHref, prim.LabelRole);
                                                    eleLink.linkelementVal = Convert.ToString(Xlval);
                                                    lstErrs.Add(eleLink);
                                                    eldmNA.lstEleLink = lstErrs;
                                                    errsToDisp.Add(eldmNA);
                                                }
                                            }
                                            else if (dt_type == "http://www.xbrl.org/2003/instance:monetaryItemType" || dt_type == "http://www.xbrl.org/2003/instance:decimalItemType" || dt_type == "http://www.xbrl.org/2003/instance:pureItemType")
                                            {
                                                String rptnm = FilingInformationElementData.GetValue(FilingInfoConstant.ReportNameElement);
                                                // Monetary, decimal and pure items allow four
                                                // fractional digits only for these two layout and
                                                // report-name pairs, with the report name read from
                                                // the filing information. All other layouts allow
                                                // two.
                                                if ((lyt.LayoutName == "SectionB_Layout1" && rptnm == "AR3") || (lyt.LayoutName == "SectionB_Layout3" && rptnm == "AR1"))
                                                {
                                                    if (decimal_value.Length > 4)
                                                    {
                                                        ErrorsToDisplay eldmNA = new ErrorsToDisplay();
                                                        eldmNA.errorId = "XBRL Error";
                                                        eldmNA.errorType = "Error";
                                                        eldmNA.errorMesg = "Cannot enter decimal values greater than 4 at this cell";
                                                        eldmNA.errorMesgar = LngLbl.Get("Cannot enter decimal values greater than 4 at this cell", CommonData._ToolLanguage);//".arb";
                                                        List<ErrorElementLinks> lstErrs = new List<ErrorElementLinks>();
                                                        ErrorElementLinks eleLink = new ErrorElementLinks();
                                                        eleLink.linkelementExcelAddr = ws.Name + ":" + aa + ri;
                                                        eleLink.linkelementId = prim.ElHref.ElementId();
                                                        eleLink.linkelementLabel = tm.GetLabelValue(prim.ElHref, prim.LabelRole);
                                                        eleLink.linkelementVal = Convert.ToString(Xlval);
                                                        lstErrs.Add(eleLink);
                                                        eldmNA.lstEleLink = lstErrs;
                                                        errsToDisp.Add(eldmNA);
                                                    }
                                                }
                                                else
                                                {
                                                    if (decimal_value.Length > 2)
                                                    {
                                                        ErrorsToDisplay eldmNA = new ErrorsToDisplay();
                                                        eldmNA.errorId = "XBRL Error";
                                                        eldmNA.errorType = "Error";
                                                        eldmNA.errorMesg = "Cannot enter decimal values greater than 2 at this cell";
                                                        eldmNA.errorMesgar = LngLbl.Get("Cannot enter decimal values greater than 2 at this cell", CommonData._ToolLanguage);//".arb";
                                                        List<ErrorElementLinks> lstErrs = new List<ErrorElementLinks>();
                                                        ErrorElementLinks eleLink = new ErrorElementLinks();
                                                        eleLink.linkelementExcelAddr = ws.Name + ":" + aa + ri;
                                                        eleLink.linkelementId = prim.ElHref.ElementId();
                                                        eleLink.linkelementLabel = tm.GetLabelValue(prim.ElHref, prim.LabelRole);
                                                        eleLink.linkelementVal = Convert.ToString(Xlval);
                                                        lstErrs.Add(eleLink);
                                                        eldmNA.lstEleLink = lstErrs;
                                                        errsToDisp.Add(eldmNA);
                                                    }
                                                }
                                            }
                                            else if (dt_type == "http://www.xbrl.org/dtr/type/numeric:perShareItemType")
                                            {

                                                if (decimal_value.Length > 4)
                                                {
                                                    ErrorsToDisplay eldmNA = new ErrorsToDisplay();
                                                    eldmNA.errorId = "XBRL Error";
                                                    eldmNA.errorType = "Error";
                                                    eldmNA.errorMesg = "Cannot enter decimal values greater than 4 at this cell";
                                                    eldmNA.errorMesgar = LngLbl.Get("Cannot enter decimal values greater than 4 at this cell", CommonData._ToolLanguage);//".arb";
                                                    List<ErrorElementLinks> lstErrs = new List<ErrorElementLinks>();
                                                    ErrorElementLinks eleLink = new ErrorElementLinks();
                                                    eleLink.linkelementExcelAddr = ws.Name + ":" + aa + ri;
                                                    eleLink.linkelementId = prim.ElHref.ElementId();
                                                    eleLink.linkelementLabel = tm.GetLabelValue(prim.ElHref, prim.LabelRole);
                                                    eleLink.linkelementVal = Convert.ToString(Xlval);
                                                    lstErrs.Add(eleLink);
                                                    eldmNA.lstEleLink = lstErrs;
                                                    errsToDisp.Add(eldmNA);
                                                }
                                            }
                                            else
                                            {
                                                // Numeric types not named above may not have any
                                                // fractional digits, so "3.0" is already an error.
                                                if (decimal_value.Length > 0)
                                                {
                                                    ErrorsToDisplay eldmNA = new ErrorsToDisplay();
                                                    eldmNA.errorId = "XBRL Error";
                                                    eldmNA.errorType = "Error";
                                                    eldmNA.errorMesg = "Cannot enter decimal values at this cell";
                                                    eldmNA.errorMesgar = LngLbl.Get("Cannot enter decimal values at this cell", CommonData._ToolLanguage);//".arb";
                                                    List<ErrorElementLinks> lstErrs = new List<ErrorElementLinks>();
                                                    ErrorElementLinks eleLink = new ErrorElementLinks();
                                                    eleLink.linkelementExcelAddr = ws.Name + ":" + aa + ri;
                                                    eleLink.linkelementId = prim.ElHref.ElementId();
                                                    eleLink.linkelementLabel = tm.GetLabelValue(prim.ElHref, prim.LabelRole);
                                                    eleLink.linkelementVal = Convert.ToString(Xlval);
                                                    lstErrs.Add(eleLink);
                                                    eldmNA.lstEleLink = lstErrs;
                                                    errsToDisp.Add(eldmNA);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // These integer-sign checks run only when IsNumericType returned
                                // false for the type. A value that Int32.TryParse cannot read,
                                // such as "1.5" or a number past the Int32 range, raises no error
                                // here.
                                if (!string.IsNullOrEmpty(cellVal))
                                {
                                    if (dt_type == "http://www.xbrl.org/2003/instance:nonNegativeIntegerItemType")
                                    {
                                        if (!string.IsNullOrEmpty(cellVal))
                                        {
                                            int final_Value = 0;
                                            if (Int32.TryParse(cellVal, out final_Value))
                                            {
                                                // Non-negative integers reject values below zero.
                                                // Positive integers, below, also reject zero.
                                                if (final_Value < 0)
                                                {
                                                    ErrorsToDisplay eldmNA = new ErrorsToDisplay();
                                                    eldmNA.errorId = "XBRL Error";
                                                    eldmNA.errorType = "Error";
                                                    eldmNA.errorMesg = "Cannot enter negative value at this cell";
                                                    eldmNA.errorMesgar = LngLbl.Get("Cannot enter negative value at this cell", CommonData._ToolLanguage);//".arb";
                                                    List<ErrorElementLinks> lstErrs = new List<ErrorElementLinks>();
                                                    ErrorElementLinks eleLink = new ErrorElementLinks();
                                                    eleLink.linkelementExcelAddr = ws.Name + ":" + aa + ri;
                                                    eleLink.linkelementId = prim.ElHref.ElementId();
                                                    eleLink.linkelementLabel = tm.GetLabelValue(prim.ElHref, prim.LabelRole);
                                                    eleLink.linkelementVal = Convert.ToString(Xlval);
                                                    lstErrs.Add(eleLink);
                                                    eldmNA.lstEleLink = lstErrs;
                                                    errsToDisp.Add(eldmNA);
                                                }
                                            }
                                        }
                                    }
                                    else if (dt_type == "http://www.xbrl.org/2003/instance:positiveIntegerItemType")
                                    {
                                        if (!string.IsNullOrEmpty(cellVal))
                                        {
                                            int final_Value = 0;
                                            if (Int32.TryParse(cellVal, out final_Value))
                                            {
                                                if (final_Value <= 0)
                                                {
                                                    ErrorsToDisplay eldmNA = new ErrorsToDisplay();
                                                    eldmNA.errorId = "XBRL Error";
                                                    eldmNA.errorType = "Error";
                                                    eldmNA.errorMesg = "Cannot enter negative value or Zero at this cell";
                                                    eldmNA.errorMesgar = LngLbl.Get("Cannot enter negative value or Zero at this cell", CommonData._ToolLanguage);//".arb";
                                                    List<ErrorElementLinks> lstErrs = new List<ErrorElementLinks>();
                                                    ErrorElementLinks eleLink = new ErrorElementLinks();
                                                    eleLink.linkelementExcelAddr = ws.Name + ":" + aa + ri;
                                                    eleLink.linkelementId = prim.ElHref.ElementId();
                                                    eleLink.linkelementLabel = tm.GetLabelValue(prim.ElHref, prim.LabelRole);
                                                    eleLink.linkelementVal = Convert.ToString(Xlval);
                                                    lstErrs.Add(eleLink);
                                                    eldmNA.lstEleLink = lstErrs;
                                                    errsToDisp.Add(eldmNA);
                                                }
                                            }
                                        }
                                    }

                                }
                            }

                            LayoutCellProperties lytPrp = new LayoutCellProperties();
                            // Numeric text containing "E" is treated as scientific notation, for
                            // example "1.5E+15", and is expanded to plain digits. This runs after
                            // the decimal checks, so those checks saw the original text.
                            if (!string.IsNullOrEmpty(cellVal) && TaxonomyLoader.XbrlType.IsNumericType(dt_type))
                            {
                                if (cellVal.ToUpper().Contains("E"))
                                {
                                    cellVal = FormatDecimalToString.ToLongString(cellVal);
                                }
                            }
                            // The cell address, such as "D9", is the key into ColRowRangeNames for
                            // both the rich-text lookup and the footnote lookup.
                            string hddd = aa + ri;
                            if (!string.IsNullOrEmpty(cellVal))
                            {
                                // A cell holding the rich-text marker has its value replaced with
                                // stored HTML. The address is mapped to a range name, a text block
                                // with that sheet and range name is found in
                                // GenDataInstance.txtsWithoutText, and the full text is reloaded.
                                // If any step finds nothing, the marker text stays as the value.
                                if (cellVal == TextData.RichTextKey)
                                {
                                    FootNotes ftemp = null;

                                    if (ColRowRangeNames != null && ColRowRangeNames.ContainsKey(hddd))
                                    {
                                        string rangename = ColRowRangeNames[hddd];
                                        ftemp = null;
                                        foreach (FootNotes ff in GenDataInstance.txtsWithoutText)
                                        {
                                            if (ff.SheetID == ws.Name && ff.RangeName == rangename)
                                            {
                                                ftemp = ff;
                                                break;
                                            }
                                        }
                                        if (ftemp != null)
                                        {
                                           // The list entry only identifies the block. GetFootnote
                                           // with false is called to load the stored HtmlText, and
                                           // with true for footnotes further down.
                                           ftemp = FootNotes.GetFootnote(ftemp.SheetID, ftemp.RangeName, ftemp.RowNo, false);
                                        }
                                    }
                                    if (ftemp != null && (!string.IsNullOrEmpty(ftemp.HtmlText)))
                                    {
                                        string ddtemp = ftemp.HtmlText;
                                        // Three decodes undo up to three layers of entity
                                        // escaping, e.g. "&amp;amp;lt;" becomes "<". Writing it as
                                        // an XmlText node then escapes it exactly once, giving
                                        // "&lt;".
                                        ddtemp = HttpUtility.HtmlDecode(ddtemp);
                                        ddtemp = HttpUtility.HtmlDecode(ddtemp);
                                        ddtemp = HttpUtility.HtmlDecode(ddtemp);
                                        XmlDocument xdoc = new XmlDocument();
                                        XmlText tee = xdoc.CreateTextNode(ddtemp);
                                        // OuterXml of a text node gives the string already
                                        // XML-escaped, ready to be placed as element content.
                                        cellVal = tee.OuterXml;

                                    }
                                }
                                else if (dt_type== "http://xbrl.org/2014/extensible-enumerations:enumerationItemType")
                                {
                                    // Enumeration cells are matched against the domain's members.
                                    // The cell text is looked up in the list returned by
                                    // GetExtensionEnumerationsFromDefinition. The entry at the
                                    // same position in the list filled through the ref argument is
                                    // resolved as an href, and the resolved element's name becomes
                                    // the value. Text not in the list logs an error and is kept
                                    // unchanged.
                                    string decualcd = tm.GetHrefByPrefixName(eleDetail.Enum_DomainPrefNs, eleDetail.Enum_DomainName);
                                    List<string> __listLabelvals = new List<string>();
                                    List<string> __listHregs = tm.GetExtensionEnumerationsFromDefinition(decualcd, eleDetail.Enum_LinkRole, eleDetail.Enum_HeadUsable, ref __listLabelvals);
                                    if(__listHregs.IndexOf(cellVal)>=0)
                                    {
                                        cellVal = __listLabelvals[__listHregs.IndexOf(cellVal)];
                                        string namespaceufed = string.Empty;
                                        cellVal = tm.GetElementDetailByHref(cellVal, ref namespaceufed).Name;

                                        // The element's namespace is recorded once in the shared
                                        // set of used namespaces, but only when that set exists.
                                        if (GenDataInstance._NamespacesUsed != null && !GenDataInstance._NamespacesUsed.Contains(namespaceufed))
                                        {
                                            GenDataInstance._NamespacesUsed.Add(namespaceufed);
                                        }
                                        //Prefix and ns                                   
                                        if (InstanceClass.NamespacesPrefix != null && InstanceClass.NamespacesPrefix.Count > 0)
                                            cellVal = InstanceClass.NamespacesPrefix[namespaceufed] + ":" + cellVal;
                                    }
                                    else
                                    {
                                        ErrorsToDisplay eldmNA = new ErrorsToDisplay();
                                        eldmNA.errorId = "XBRL Error";
                                        eldmNA.errorType = "Error";
                                        eldmNA.errorMesg = "Data entered in cell does not match the dropdown list";
                                        eldmNA.errorMesgar = LngLbl.Get("Data entered in cell does not match the dropdown list", CommonData._ToolLanguage);//".arb";
                                        List<ErrorElementLinks> lstErrs = new List<ErrorElementLinks>();
                                        ErrorElementLinks eleLink = new ErrorElementLinks();
                                        eleLink.linkelementExcelAddr = ws.Name + ":" + aa + ri;
                                        eleLink.linkelementId = prim.ElHref.ElementId();
                                        eleLink.linkelementLabel = tm.GetLabelValue(prim.ElHref, prim.LabelRole);
                                        eleLink.linkelementVal = Convert.ToString(Xlval);
                                        lstErrs.Add(eleLink);
                                        eldmNA.lstEleLink = lstErrs;
                                        errsToDisp.Add(eldmNA);
                                    }
                                }
                                else if(dt_type== "http://www.xbrl.org/2003/instance:booleanItemType")
                                {
                                    // Yes/no and true/false are accepted in any letter case and
                                    // written as the lowercase "true" or "false". Any other text
                                    // logs an error and is kept as entered.
                                    if (cellVal.ToUpper() == "NO")
                                        cellVal = "false";
                                    else if (cellVal.ToUpper() == "YES")
                                        cellVal = "true";
                                    else if (cellVal.ToUpper() == "FALSE")
                                        cellVal = "false";
                                    else if (cellVal.ToUpper() == "TRUE")
                                        cellVal = "true";
                                    else
                                    {
                                        ErrorsToDisplay eldmNA = new ErrorsToDisplay();
                                        eldmNA.errorId = "XBRL Error";
                                        eldmNA.errorType = "Error";
                                        eldmNA.errorMesg = "Data entered  must be of type 'YES/NO' only";
                                        eldmNA.errorMesgar = LngLbl.Get("Data entered  must be of type 'YES/NO' only", CommonData._ToolLanguage);//".arb";
                                        List<ErrorElementLinks> lstErrs = new List<ErrorElementLinks>();
                                        ErrorElementLinks eleLink = new ErrorElementLinks();
                                        eleLink.linkelementExcelAddr = ws.Name + ":" + aa + ri;
                                        eleLink.linkelementId = prim.ElHref.ElementId();
                                        eleLink.linkelementLabel = tm.GetLabelValue(prim.ElHref, prim.LabelRole);
                                        eleLink.linkelementVal = Convert.ToString(Xlval);
                                        lstErrs.Add(eleLink);
                                        eldmNA.lstEleLink = lstErrs;
                                        errsToDisp.Add(eldmNA);
                                    }

                                }
                                else if(dt_type== "http://www.xbrl.org/2003/instance:dateTimeItemType" || dt_type == "http://www.xbrl.org/2003/instance:dateItemType")
                                {
                                    // Date items are parsed with the current culture. If parsing
                                    // fails, finaldate stays at MinValue, which also fails the
                                    // range check below. In all cases the value is rewritten as
                                    // yyyy-MM-dd.
                                    DateTime finaldate = DateTime.MinValue;
                                    if (!DateTime.TryParse(cellVal, out finaldate))
                                    {
                                        ErrorsToDisplay eldmNA = new ErrorsToDisplay();
                                        eldmNA.errorId = "XBRL Error";
                                        eldmNA.errorType = "Error";
                                        eldmNA.errorMesg = "Data entered must be of type 'DATE , Format dd-MM-yyyy' only";
                                        eldmNA.errorMesgar = LngLbl.Get("Data entered must be of type 'DATE , Format dd-MM-yyyy' only", "ms");//".arb";
                                        List<ErrorElementLinks> lstErrs = new List<ErrorElementLinks>();
                                        ErrorElementLinks eleLink = new ErrorElementLinks();
                                        eleLink.linkelementExcelAddr = ws.Name + ":" + aa + ri;
                                        eleLink.linkelementId = prim.ElHref.ElementId();
                                        eleLink.linkelementLabel = tm.GetLabelValue(prim.ElHref, prim.LabelRole);
                                        eleLink.linkelementVal = Convert.ToString(Xlval);
                                        lstErrs.Add(eleLink);
                                        eldmNA.lstEleLink = lstErrs;
                                        errsToDisp.Add(eldmNA);
                                    }
                                    DateTime mindate = new DateTime(1900, 1, 1);
                                    DateTime maxdate = new DateTime(2050, 12, 31);
                                    if (!(finaldate >= mindate && finaldate <= maxdate))
                                    {
                                        ErrorsToDisplay eldmNA = new ErrorsToDisplay();
                                        eldmNA.errorId = "XBRL Error";
                                        eldmNA.errorType = "Error";
                                        eldmNA.errorMesg = "Data entered must be between  01-01-1900 and 31-12-2050 only";
                                        eldmNA.errorMesgar = LngLbl.Get("Data entered must be between  01-01-1900 and 31-12-2050 only", "ms");//".arb";
                                        List<ErrorElementLinks> lstErrs = new List<ErrorElementLinks>();
                                        ErrorElementLinks eleLink = new ErrorElementLinks();
                                        eleLink.linkelementExcelAddr = ws.Name + ":" + aa + ri;
                                        eleLink.linkelementId = prim.ElHref.ElementId();
                                        eleLink.linkelementLabel = tm.GetLabelValue(prim.ElHref, prim.LabelRole);
                                        eleLink.linkelementVal = Convert.ToString(Xlval);
                                        lstErrs.Add(eleLink);
                                        eldmNA.lstEleLink = lstErrs;
                                        errsToDisp.Add(eldmNA);
                                    }
                                    cellVal = finaldate.ToString("yyyy-MM-dd");
                                }

                                // Footnotes are attached through the same address-to-range-name
                                // mapping, but they are looked up in
                                // GenDataInstance.fnsWithoutText. This runs for every non-empty
                                // value, rich-text cells included.
                                TaxonomyLoader.InstanceFootNote ifnText = null;
                                if (ColRowRangeNames != null && ColRowRangeNames.ContainsKey(hddd))
                                {
                                    string rangename = ColRowRangeNames[hddd];
                                    FootNotes ftemp = null;
                                    foreach (FootNotes ff in GenDataInstance.fnsWithoutText)
                                    {
                                        if (ff.SheetID == ws.Name && ff.RangeName == rangename)
                                        {
                                            ftemp = ff;
                                            break;
                                        }
                                    }
                                    if (ftemp != null)
                                    {
                                        FootNotes ftemp1 = FootNotes.GetFootnote(ftemp.SheetID, ftemp.RangeName, ftemp.RowNo, true);
                                        if (!string.IsNullOrEmpty(ftemp1.HtmlText))
                                        {                                      
                                                ifnText = new TaxonomyLoader.InstanceFootNote();
                                                // The three ids are built from the element name and
                                                // GenDataInstance.dblId, each with a different
                                                // prefix, so the link, label and footnote ids for
                                                // one fact stay distinct from each other.
                                                ifnText.Id = "id_" + eleDetail.Name + "_" + GenDataInstance.dblId;
                                                ifnText.FromFootnoteId = "footnotelabel_" + eleDetail.Name + "_" + GenDataInstance.dblId;
                                                ifnText.ToFootnoteId = "footnote_" + eleDetail.Name + "_" + GenDataInstance.dblId;
                                                string ddtemp = ftemp1.HtmlText;
                                                ddtemp = HttpUtility.HtmlDecode(ddtemp);
                                                ddtemp = HttpUtility.HtmlDecode(ddtemp);
                                                ddtemp = HttpUtility.HtmlDecode(ddtemp);
                                                XmlDocument xdoc = new XmlDocument();
                                                XmlText tee = xdoc.CreateTextNode(ddtemp);
                                                ifnText.FootnoteText = tee.OuterXml;
                                                lytPrp.FootNote = ifnText;
                                                lytPrp.footnoteId = ifnText.Id;
                                            }
                                    }
                                }
                            }

                            lytPrp.CellValue = cellVal;
                            lytPrp.ColName = aa;
                            // For the AR layout, columns inside the table carry the plain
                            // dimension list and currency-block columns carry the list that
                            // includes the currency axis. All other layouts always use the plain
                            // list.
                            if (isARIndebtednessLayout1)
                            {
                                if (cj <= ExtensionMethods.Asc(lyt.TablePlaceholder.EndCol))
                                {
                                    lytPrp.DimensionHrefs = lstdimHrefsRef;
                                }
                                else
                                {
                                    lytPrp.DimensionHrefs = lstdimHrefs;
                                }
                            }
                            else
                            {
                                lytPrp.DimensionHrefs = lstdimHrefsRef;
                            }
                            if (finalDomEle != null)
                            {
                                // The combined domain string is parsed again and empty members are
                                // removed. The index steps back after a removal and then moves
                                // forward, so each remaining element is still checked.
                                List<DomainElement> lstLs = DomainElement.GetDomainList(finalDomEle);
                                int cvvvg = 0;
                                while (cvvvg < lstLs.Count)
                                {
                                    if (lstLs[cvvvg].IsDomainElementEmpty())
                                    {
                                        lstLs.RemoveAt(cvvvg);
                                        cvvvg = cvvvg - 1;
                                    }
                                    cvvvg = cvvvg + 1;
                                }
                                foreach (DomainElement de in lstLs)
                                    de.IsDefault = TaxonomyManaging.CheckDimensionWithTotal(de.DimHref);
                                lytPrp.DomainElements = lstLs;
                            }
                            lytPrp.EndDate = endDate;
                            lytPrp.StartDate = startDate;
                            // The record gets a copy of the primary element, because prim is
                            // reused and may be overwritten by a later cell's custom mapping.
                            lytPrp.PrimaryElement = PrimaryElement.GetCopy(prim);
                            lytPrp.RowNo = ri;
                            lytPrp.SheetName = ws.Name;
                            lytPrp.TypedDomainElements = lstTypDim;
                            lytPrp.Unit = strUnitval;
                            lytPrp.Scale = strScaleval;
                            lytPrp.RowNo = ri;
                            lytPrp.ColName = aa;
                            lytPrp.SheetName = ws.Name;
                            lstLytPrp.Add(lytPrp);
                        }
                    }
                    // A collection is forced after the sheet walk and again after each failed
                    // attempt, because the pass creates many interop Range objects.
                    CommonData.GcCollect();
                    return lstLytPrp;
                }
                catch (Exception ex)
                {
                    // Only the most recent exception is kept. Errors from earlier attempts are
                    // overwritten.
                    tryEx = ex;
                    tryCount = tryCount + 1;
                    CommonData.GcCollect();
                }

            }
            // Once five attempts have failed, the last exception is logged through the application
            // log and rethrown to the caller.
            if (tryEx != null)
            {
                iFile.iFileCustom.Utility.ApplicationLog.WriteLog(tryEx);
                throw tryEx;
            }
            else
            {
                throw new Exception("LytCellProp >> GetLayoutData");
            }
        }

        /// <summary>
        /// Returns the start date for one column from the layout's start-date placeholder row. When
        /// there is no placeholder or the cell is empty, the global current start date is returned.
        /// A non-empty cell that will not parse returns DateTime.MinValue, not the global date.
        /// </summary>
        static public DateTime GetStartDateForCell(String column, ref Microsoft.Office.Interop.Excel.Worksheet ws, ref LayoutDetails lytDet)
        {
            Placeholder ph = lytDet.GetPrecedencePlaceholder("#STDT#");
            if (ph != null)
            {
                Object obj = ws.get_Range(column + ph.StartRow, Type.Missing).Value2;
                if (obj != null)
                {
                    String val = obj.ToString();
                    DateTime parsedexdate = DateTime.MinValue;
                    DateTime.TryParse(val, out parsedexdate);

                    return parsedexdate;
                }
            }
            return GetPlaceholderValue.GlobalCurrentStartDate();
        }

        /// <summary>
        /// Mirrors GetStartDateForCell using the end-date placeholder row and the global current
        /// end date. Unparsable text again gives DateTime.MinValue.
        /// </summary>
        static public DateTime GetEndDateForCell(String column, ref Microsoft.Office.Interop.Excel.Worksheet ws, ref LayoutDetails lytDet)
        {
            Placeholder ph = lytDet.GetPrecedencePlaceholder("#ENDT#");
            if (ph != null)
            {
                Object obj = ws.get_Range(column + ph.StartRow, Type.Missing).Value2;
                if (obj != null)
                {
                    String val = obj.ToString();
                    DateTime parsedexdate = DateTime.MinValue;
                    DateTime.TryParse(val, out parsedexdate);
                    return parsedexdate;
                }
            }
            return GetPlaceholderValue.GlobalCurrentEndDate();
        }
        /// <summary>
        /// Reads custom cell mappings from "+LineItems" on every call, with no cache. Fixed sheets
        /// get an empty list. An empty sheetName accepts every sheet, while a null sheetName
        /// matches no rows and yields an empty list.
        /// </summary>
        static public List<CustomRange> GetCustomDatapointList_Old(String sheetName, LayoutDetails lytDet)
        {
            List<CustomRange> _lstCustomRange = new List<CustomRange>();
            if (CommonData.ListFixSheets.Contains(sheetName))
            {
                return _lstCustomRange;
            }
            // The mapping sheet is looked up by the literal name "+LineItems" in the shared
            // workbook.
            Microsoft.Office.Interop.Excel.Worksheet ws = CommonData._WORKBOOK.Sheets["+LineItems"] as Microsoft.Office.Interop.Excel.Worksheet;

            // The last used row is the first used row plus the used row count minus one. For
            // example, a used range starting at row 1 with 40 rows gives 40. At least two rows,
            // A1:G2, are always read.
            Int32 UsedRow = ws.UsedRange.Row + ws.UsedRange.Rows.Count - 1;
            if (UsedRow < 2)
                UsedRow = 2;
            Microsoft.Office.Interop.Excel.Range rg = ws.get_Range("A1", "G" + UsedRow);
            Int32 RowCount = rg.Rows.Count;
            Int32 ColCount = rg.Columns.Count;

            // Value2 of a multi-cell range is a 1-based two-dimensional array, so GetValue(a, 4)
            // is column D of sheet row a when the range starts at A1.
            Array rgvals = (Array)rg.Cells.Value2;

            for (Int32 a = 1; a <= RowCount; ++a)
            {
                // Column A's formula gives the target cell. For example "='Data'!C12" splits on
                // '!', then the '=' and the quotes are trimmed to give sheet "Data", and the text
                // after '!' gives address "C12". Rows with an empty formula or sheet part are
                // skipped.
                String celladdress = Convert.ToString(ws.get_Range(ExtensionMethods.Chr(1) + a, Type.Missing).Formula);
                String val_einfo = celladdress;
                //If intial row not define produce continue
                String val_sheetName = val_einfo.Split('!')[0].Trim('=').Trim('\'');

                if (string.IsNullOrEmpty(celladdress))
                    continue;
                if (string.IsNullOrEmpty(val_sheetName))
                    continue;
                if (sheetName != "" && sheetName != val_sheetName)
                    continue;

                // When a layout is given, only targets whose row falls within its StartRow to
                // EndRow range, inclusive, are kept.
                Int32 rIdx = celladdress.Split('!')[1].GetRowFromCellAddress();
                if (lytDet != null && (lytDet.StartRow > rIdx || lytDet.EndRow < rIdx))
                    continue;
                CustomRange eachRng = new CustomRange();
                eachRng.CellAddress = celladdress.Split('!')[1];
                eachRng.SheetName = val_sheetName;
                // Columns D to G supply the primary href, dimension href, scale and unit. Columns
                // B and C are not read.
                eachRng.PrimaryHref = Convert.ToString(rgvals.GetValue(a, 4));
                eachRng.DimensionHref = Convert.ToString(rgvals.GetValue(a, 5));
                eachRng.Scale = Convert.ToString(rgvals.GetValue(a, 6));
                eachRng.Unit = Convert.ToString(rgvals.GetValue(a, 7));
                _lstCustomRange.Add(eachRng);
            }
            return _lstCustomRange;
        }

        /// <summary>
        /// Returns the custom mappings for one sheet. Fixed sheets always get an empty list. Once
        /// _CustomRangeStaticList is set, results come from that list filtered only by sheet name,
        /// with the layout row filter not applied, and a null sheetName returns the shared list
        /// itself. Without the cache, "+LineItems" is read row by row as described below.
        /// </summary>
        static public List<CustomRange> GetCustomDatapointList(String sheetName, LayoutDetails lytDet)
        {
            List<CustomRange> _lstCustomRange = new List<CustomRange>();
            List<CustomRange> _lstCustomRange_Temp = new List<CustomRange>();
            if (CommonData.ListFixSheets.Contains(sheetName))
            {
                return _lstCustomRange;
            }            
           
            if (_CustomRangeStaticList != null)
            {
                if (sheetName != null)
                {
                    _lstCustomRange_Temp = _CustomRangeStaticList.FindAll(p => p.SheetName == sheetName);
                }
                else
                    _lstCustomRange_Temp = _CustomRangeStaticList;                
                return _lstCustomRange_Temp;
            }

            Microsoft.Office.Interop.Excel.Worksheet ws = CommonData._WORKBOOK.Sheets["+LineItems"] as Microsoft.Office.Interop.Excel.Worksheet;
            Int32 UsedRow = ws.UsedRange.Row + ws.UsedRange.Rows.Count - 1;
            if (UsedRow < 2)
                UsedRow = 2;
            Microsoft.Office.Interop.Excel.Range rg = ws.get_Range("A1", "G" + UsedRow);
            Int32 RowCount = rg.Rows.Count;
            Int32 ColCount = rg.Columns.Count;

            Array rgvals = (Array)rg.Cells.Value2;

            for (Int32 a = 1; a <= RowCount; ++a)
            {
                String celladdress = Convert.ToString(ws.get_Range(ExtensionMethods.Chr(1) + a, Type.Missing).Formula);
                String val_einfo = celladdress;
                //If intial row not define produce continue
                String val_sheetName = val_einfo.Split('!')[0].Trim('=').Trim('\'');

                if (string.IsNullOrEmpty(celladdress))
                    continue;
                if (string.IsNullOrEmpty(val_sheetName))
                    continue;
                // Here both a null and an empty sheetName accept mappings for every sheet.
                if (!string.IsNullOrEmpty(sheetName) && sheetName != val_sheetName)
                    continue;

                Int32 rIdx = celladdress.Split('!')[1].GetRowFromCellAddress();
                if (lytDet != null && (lytDet.StartRow > rIdx || lytDet.EndRow < rIdx))
                    continue;
                CustomRange eachRng = new CustomRange();
                eachRng.CellAddress = celladdress.Split('!')[1];
                eachRng.SheetName = val_sheetName;
                eachRng.PrimaryHref = Convert.ToString(rgvals.GetValue(a, 4));
                eachRng.DimensionHref = Convert.ToString(rgvals.GetValue(a, 5));
                eachRng.Scale = Convert.ToString(rgvals.GetValue(a, 6));
                eachRng.Unit = Convert.ToString(rgvals.GetValue(a, 7));
                _lstCustomRange.Add(eachRng);
            }
            // The list built from the sheet is returned but not stored in _CustomRangeStaticList,
            // so the next call reads the sheet again unless that field has been set.
            return _lstCustomRange;
        }
    }
}
