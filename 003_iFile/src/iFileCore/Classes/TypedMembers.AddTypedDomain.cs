/*
 * Adds typed-dimension domain rows to a worksheet layout and stores them in both the sheet and the
 * typed-domain XML. The two adding methods each unlock the sheet, read the layout's dimension
 * headers into an ordered label map, and build a DataTable with one column per dimension label.
 * They then load the layout's existing rows into that table through GetTypedDomainValue, merge in
 * new rows, write the table to every related layout, and save the values through
 * GetTypedDomainFromLayout and SaveTypedDomainXml. The merge and save run only when
 * GetTypedDomainValue returns an empty string. IsAnyTypedDomainPresent reads the layout's header
 * cells to report whether typed domain content is present.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TaxonomyLoader;
using System.Data;
using Microsoft.Office.Interop.Excel;
using System.Text.RegularExpressions;
using System.Windows.Forms;
namespace iFile.iFileCore.Classes
{
    internal partial class TypedMembers
    {
        /**
         *  function to add typed domain while processing prior year data upload
         */
        public static void AddTypedDomainInLayoutForPriorYearData(Worksheet currWs, LayoutDetails lyt, Dictionary<string, string> domain, List<XsdElement> xelelst)
        {
            //Unlock All Sheets
            Startup.UnlockAllSheets(currWs.Name);
            
            // The taxonomy manager maps each element id to its href; those hrefs are the dimension
            // list handed to SaveTypedDimensionDomainInLayout.
            TaxonomyManaging tmNew = new TaxonomyManaging();

            // Hrefs are added in the same order as xelelst.
            List<string> strDims = new List<string>();
            foreach (XsdElement xele in xelelst)
            {
                string strHref = tmNew.GetHrefById(xele.Id);
                strDims.Add(strHref);
            }

            //get the data times from the Layout
            List<TypedDimLayoutData> finalTDLayoutdatalst = GetDataFromLayout(currWs, lyt);

            //get the Dimension/Domain List in the Layout
            Dictionary<LabelHref, List<LabelHref>> dimDomList = GetimensionDomainListInLayout(currWs, lyt);

            //Rearrange Dimension Order According to Layout
            Dictionary<LabelHref, List<LabelHref>> dimDomList1 = SetDimensionOrderAccordingToLayout(currWs, ref lyt, dimDomList);

            //Create Datatable structure

            System.Data.DataTable dt = new System.Data.DataTable();
            // Each column is named and captioned with the dimension's label, so later lookups by
            // label (domain[Caption] here) hit the matching column; two dimensions with the same
            // label would make Columns.Add throw a DuplicateNameException.
            foreach (LabelHref lblHref in dimDomList1.Keys)
            {
                System.Data.DataColumn dc = new System.Data.DataColumn();
                dc.Caption = lblHref.strLabel;
                dc.ColumnName = lblHref.strLabel;
                dt.Columns.Add(dc);
            }

            // dt is passed by ref and comes back filled with the rows already in the layout;
            // nothing is merged or saved unless the returned string is empty.
            string strTypedDefValue = GetTypedDomainValue(currWs, lyt, ref dt);
            if (strTypedDefValue != String.Empty)
            {
            }

            else
            {
                // Stays true unless the table holds exactly one row with an empty cell; such a row
                // counts as a blank placeholder to overwrite, while any other state (no rows, one
                // full row, several rows) gets a new appended row.
                bool IsAllEffectiveDate = true;
                //Adding first row
                if (dt.Rows.Count == 1)
                {
                    for (int i = 0; i < dt.Columns.Count; i++)
                    {
                        if (Convert.ToString(dt.Rows[0][i]) == string.Empty || Convert.ToString(dt.Rows[0][i]) == null)
                        {
                            IsAllEffectiveDate = false;
                        }
                    }
                }

                //if the existing row is empty fill it, otherwise add a new row
                DataRow dr1 = dt.NewRow();
                for (int i = 0; i < dt.Columns.Count; i++)
                {
                    // The domain map needs a key for every column caption, or the indexer throws
                    // KeyNotFoundException; with columns "Country","Entity" and domain {Country:
                    // A, Entity: B}, a table whose single row has a blank cell becomes [A,B], and
                    // any other table gets [A,B] appended.
                    string strValue = domain[dt.Columns[i].Caption];
                    if (IsAllEffectiveDate)
                    {
                        dr1[i] = strValue;
                    }
                    else
                    {
                        // Writes into the placeholder row in place, so dr1 is discarded
                        // afterwards.
                        dt.Rows[0][i] = strValue;
                    }
                }
                if (IsAllEffectiveDate)
                {
                    dt.Rows.Add(dr1);
                }

                LayoutEditorBL factnew = new LayoutEditorBL();
                // Every layout related to this one on the sheet gets the same table; the list is
                // reversed before saving, and lyt ends up as the last layout processed.
                List<LayoutDetails> Relatedlyt = factnew.GetRelatedLayoutDetails(currWs.Name, lyt.LayoutIndex);
                Relatedlyt.Reverse();
                for (int k = 0; k < Relatedlyt.Count; k++)
                {
                    lyt = Relatedlyt[k];
                    // Passes null as the final list, whereas AddTypedDomainMemberInLayout passes
                    // the currency typed values it collected.
                    SaveTypedDimensionDomainInLayout(currWs, lyt, dt, dimDomList1, strDims, false, true, null);
                }


                //Function to get Xml value for TypedDomain Element
                Dictionary<string, List<string>> typedDimAndDom = new Dictionary<string, List<string>>();
                // Turns the merged table into a map from dimension to its list of domain values
                // for the XML save.
                typedDimAndDom = GetTypedDomainFromLayout(dimDomList1, dt);

                // save the  TypedDomain value in xml
                SaveTypedDomainXml(typedDimAndDom);
            }
        }

        /**
         *  function to check if typed domain is present in sheet or not
         */
        public static bool IsAnyTypedDomainPresent(Worksheet ws, LayoutDetails lyt)
        {
            // Filled by IsTypedMemberPresentInLayout; only its boolean result is used here.
            List<XsdElement> Typedetails = new List<XsdElement>();

            // When no typed member is found, the method returns true at once without reading any
            // cell; the header scan runs only when one is present.
            if (IsTypedMemberPresentInLayout(ws, lyt, ref Typedetails))
            {
                string strRelatedDomAxisInLayout = null;
                List<Placeholder> listDomainAxisInLayout = new List<Placeholder>();

                // Domain placeholders in the Left region win; Top is checked only when Left has
                // none, and if neither has any the axis stays null, both branches are skipped and
                // the result is false.
                if (lyt.GetPlaceholderInRegion("#DOM#", PlaceholderType.Left).Count > 0)
                {
                    listDomainAxisInLayout = lyt.GetPlaceholderInRegion("#DOM#", PlaceholderType.Left);
                    strRelatedDomAxisInLayout = PlaceholderType.Left;
                }
                else if (lyt.GetPlaceholderInRegion("#DOM#", PlaceholderType.Top).Count > 0)
                {
                    listDomainAxisInLayout = lyt.GetPlaceholderInRegion("#DOM#", PlaceholderType.Top);
                    strRelatedDomAxisInLayout = PlaceholderType.Top;
                }

                TaxonomyManaging tm = new TaxonomyManaging();
                string strWsCellValue = null;

                if (strRelatedDomAxisInLayout == PlaceholderType.Left)
                {
                    if (listDomainAxisInLayout.Count > 0)
                    {
                        foreach (Placeholder plc in listDomainAxisInLayout)
                        {
                            strWsCellValue = null;
                            // The header cell is in the placeholder's column on the layout's top
                            // domain row. The part after the dimension/domain separator is the
                            // element href, or the whole text when there is no separator.
                            strWsCellValue = Convert.ToString(ws.Range[plc.StartCol + lyt.GetTopDomainRow()].Value2);
                            if (!string.IsNullOrEmpty(strWsCellValue))
                            {
                                string[] split = Regex.Split(strWsCellValue, DomainElement.S_HycDimDom);
                                if (split != null)
                                {
                                    // An element with a TypedDomainRef is a typed dimension, which
                                    // is enough to answer true.
                                    XsdElement XsdEle = tm.GetElementDetailByHref(split.Length > 1 ? split[1] : split[0]);
                                    if (XsdEle != null)
                                    {
                                        if (XsdEle.TypedDomainRef != null)
                                        {
                                            return true;
                                        }
                                    }
                                }
                                string strWsCellValue1 = null;
                                // Even when the header is not a typed dimension, a non-empty cell
                                // in the same column on the table placeholder's start row counts
                                // as present; this check runs only when the header cell itself
                                // held text.
                                strWsCellValue1 = Convert.ToString(ws.Range[plc.StartCol + lyt.TablePlaceholder.StartRow].Value2);
                                if (!string.IsNullOrEmpty(strWsCellValue1))
                                {
                                    return true;
                                }
                            }
                        }
                    }
                }
                else if (strRelatedDomAxisInLayout == PlaceholderType.Top)
                {
                    if (listDomainAxisInLayout.Count > 0)
                    {
                        foreach (Placeholder plc in listDomainAxisInLayout)
                        {
                            strWsCellValue = null;
                            // Mirror of the Left case: the header sits in the layout's left domain
                            // column on the placeholder's row, read with an address built by
                            // joining column and row.
                            strWsCellValue = Convert.ToString(ws.Range[lyt.GetLeftDomainCol() + plc.StartRow].Value2);
                            if (!string.IsNullOrEmpty(strWsCellValue))
                            {
                                string[] split = Regex.Split(strWsCellValue, DomainElement.S_HycDimDom);
                                if (split != null)
                                {
                                    XsdElement XsdEle = tm.GetElementDetailByHref(split.Length > 1 ? split[1] : split[0]);
                                    if (XsdEle != null)
                                    {
                                        if (XsdEle.TypedDomainRef != null)
                                        {
                                            return true;
                                        }
                                    }
                                }
                                string strWsCellValue2 = null;
                                // Data check for the Top axis: the table placeholder's start
                                // column on the placeholder's row.
                                strWsCellValue2 = Convert.ToString(ws.Range[lyt.TablePlaceholder.StartCol + plc.StartRow].Value2);
                                if (!string.IsNullOrEmpty(strWsCellValue2))
                                {
                                    return true;
                                }
                            }
                        }
                    }
                }
                // Reached when no header was a typed dimension and no matching table-start cell
                // held data.
                return false;
            }
            else
            {
                return true;
            }
        }

        /**
         *  function to add typed domain Member In Layout
         */
        public static bool AddTypedDomainMemberInLayout(List<InstanceElement> lstmtchInstEle, Worksheet curWs, ref LayoutDetails lyt, List<string> dimen, List<XsdElement> lstxele, bool IsTypedDef, InstanceData insData)
        {
            TaxonomyManaging tmNew = new TaxonomyManaging();

            // Supplies the sheet's extended link, used with the layout href to find presentation
            // arcs for label lookups.
            SheetDetails sheetDetails = new SheetDetails(curWs.Name);

            //get the Dimension/Domain List in the Layout
            Dictionary<LabelHref, List<LabelHref>> dimDomList = GetimensionDomainListInLayout(curWs, lyt);

            //Calling function to arrange dimension according to Layout and set X and Y position in Layout
            Dictionary<LabelHref, List<LabelHref>> dimDomList1 = SetDimensionOrderAccordingToLayout(curWs, ref lyt, dimDomList);

            //Create Datatable structure
            System.Data.DataTable dt = new System.Data.DataTable();
            // dt receives the layout's existing rows, and dt1 gathers distinct rows built from the
            // matched facts; both get identical label columns so rows can be copied index by
            // index.
            System.Data.DataTable dt1 = new System.Data.DataTable();
            // Set when a later row already equals the all-"Total" row, so a second total row is
            // not appended.
            bool UpdateExisting = false;
            foreach (LabelHref lblHref in dimDomList1.Keys)
            {
                System.Data.DataColumn dc = new System.Data.DataColumn();
                dc.Caption = lblHref.strLabel;
                dc.ColumnName = lblHref.strLabel;
                dt.Columns.Add(dc);

                System.Data.DataColumn dc1 = new System.Data.DataColumn();
                dc1.Caption = lblHref.strLabel;
                dc1.ColumnName = lblHref.strLabel;
                dt1.Columns.Add(dc1);
            }

            // Distinct typed values of the currency axis, gathered only for AR indebtedness
            // layouts, where that axis is kept out of the table columns.
            List<string> alreadyAddedindcol = new List<string>();
            foreach (InstanceElement lstinstele in lstmtchInstEle)
            {
                InstanceContext instanceCorById = null;
                // Each fact's contextRef must match a context in insData, because the result is
                // dereferenced below without a null check.
                instanceCorById = insData.insCtxs.Find(ins => ins.Id == lstinstele.contextRef);
                DataRow dr1 = dt1.NewRow();

                foreach (string xeleinDim in dimen)
                {
                    string tempdim = string.Empty;
                    // Entries may be "dimension<separator>domain" strings, whose second part is
                    // turned into an element id by ElementId(); other entries are used as ids
                    // directly.
                    if (xeleinDim.Contains(DomainElement.S_HycDimDom))
                    {
                        tempdim = (Regex.Split(xeleinDim, DomainElement.S_HycDimDom)).ToArray()[1];
                        tempdim = tempdim.ElementId();
                    }
                    else
                    {
                        tempdim = xeleinDim;
                    }
                    string strHref = tmNew.GetHrefById(tempdim);
                    // Null when the fact's context carries no member for this dimension.
                    ExplicitMember exm = instanceCorById.explicitMembers.Find(m => m.DimensionHref == strHref);
                    // Fixed sheets fill a cell only when the context has a typed value for the
                    // dimension; all other sheets fill every dimension.
                    if ((exm != null && !string.IsNullOrEmpty(exm.TypedDomian)) || !CommonData.ListFixSheets.Contains(curWs.Name))
                    {
                        // In this layout type, the dimension equal to the text after '#' in the
                        // currency-axis constant is not written as a column; its typed value is
                        // only recorded once in alreadyAddedindcol.
                        if (CommonData.IsARIndebtednessLayout1(lyt))
                        {
                            string currencyAxis = iFile.iFileCustom.Classes.Constant.currencyAxis;
                            string memberOfCurrencyAxis = currencyAxis.Split('#')[1];
                            if (xeleinDim == memberOfCurrencyAxis)
                            {

                                if (exm != null && !alreadyAddedindcol.Contains(exm.TypedDomian))
                                {
                                    alreadyAddedindcol.Add(exm.TypedDomian);
                                }
                                continue;
                            }
                        }
                        string strlabel = string.Empty;
                        // The column key is the dimension's label, using the preferred label of
                        // its presentation arc in this layout when one exists and the default
                        // label role otherwise; lookup errors are swallowed and leave the label
                        // empty.
                        PresentationArc presentationArcForDom = tmNew.GetPresentationArcsForDomainHref(sheetDetails.ExtendedLink, lyt.LayoutHycHref, strHref);
                        try
                        {
                            if (presentationArcForDom != null)
                            {
                                strlabel = tmNew.GetLabelValue(strHref, presentationArcForDom.PreferredLabel);
                            }
                            else
                            {
                                strlabel = tmNew.GetLabelValue(strHref, "http://www.xbrl.org/2003/role/label");
                            }
                        }
                        catch
                        {
                        }
                        // A typed value goes in as is; an explicit member contributes its domain
                        // member's label, found the same way as the dimension label.
                        if (exm != null)
                        {
                            if (exm.TypedDomian != null)
                            {
                                dr1[strlabel] = exm.TypedDomian;
                            }
                            else
                            {
                                string strDomainHref = exm.DomainHref;
                                string strDomainEleLabel = string.Empty;
                                PresentationArc ExplicitDomainArc = tmNew.GetPresentationArcsForDomainHref(sheetDetails.ExtendedLink, lyt.LayoutHycHref, strDomainHref);
                                if (ExplicitDomainArc != null)
                                {
                                    strDomainEleLabel = tmNew.GetLabelValue(strDomainHref, ExplicitDomainArc.PreferredLabel);
                                }
                                else
                                {
                                    strDomainEleLabel = tmNew.GetLabelValue(strDomainHref, "http://www.xbrl.org/2003/role/label");
                                }
                                dr1[strlabel] = strDomainEleLabel;
                            }
                        }
                        else
                        {
                            // With no member in the context, a non-typed dimension gets "Total"; a
                            // typed one gets "Total" only when IsTypedDef is set, otherwise its
                            // cell stays DBNull.
                            XsdElement xsdele = tmNew.GetElementDetailByHref(strHref);
                            if (xsdele.TypedDomainRef == null)
                            {

                                dr1[strlabel] = "Total";
                            }
                            else
                            {
                                if (IsTypedDef)
                                {
                                    dr1[strlabel] = "Total";
                                }
                            }
                        }
                    }
                }

                //its to add new row to existing
                bool addnew = true;
                // dr1 is appended only if no existing dt1 row matches it cell by cell as strings
                // (DBNull reads as ""), so facts sharing the same member combination produce one
                // row.
                for (int y = 0; y < dt1.Rows.Count; y++)
                {
                    bool isRowMatched = true;
                    for (int x = 0; x < dt1.Columns.Count; x++)
                    {
                        string currentvalue = Convert.ToString(dt1.Rows[y][x]);
                        if (Convert.ToString(dr1[x]) != currentvalue)
                        {
                            isRowMatched = false;
                            break;
                        }
                    }
                    if (isRowMatched)
                    {
                        addnew = false;
                        break;
                    }
                }
                if (addnew)
                {
                    dt1.Rows.Add(dr1);
                }
            }
            // The sheet is unlocked before the table is written back into it.
            Startup.UnlockAllSheets(curWs.Name);
            List<string> strDims = new List<string>();
            foreach (XsdElement xele in lstxele)
            {
                string strHref = tmNew.GetHrefById(xele.Id);
                strDims.Add(strHref);
            }

            //adding additional curency axis 
            if (CommonData.IsARIndebtednessLayout1(lyt))
            {
                // The currency axis href is added to the saved dimension list even though it has
                // no column in the table.
                strDims.Add(iFile.iFileCustom.Classes.Constant.currencyAxis);
            }

            //get the data times from the Layout
            List<TypedDimLayoutData> finalTDLayoutdatalst = GetDataFromLayout(curWs, lyt);

            //create empty datatable
            string strTypedDefValue = GetTypedDomainValue(curWs, lyt, ref dt);
            // A non-empty value returns false with the sheet and XML untouched.
            if (strTypedDefValue != String.Empty)
            {
                return false;
            }
            else
            {
                // Row 0 is treated as a placeholder when it is the only row and has an empty cell,
                // or, with IsTypedDef, a cell equal to "Total" ignoring case.
                bool IsAllEffectiveDate = true;
                //Adding first row
                if (dt.Rows.Count == 1)
                {
                    for (int i = 0; i < dt.Columns.Count; i++)
                    {
                        if (string.IsNullOrEmpty(Convert.ToString(dt.Rows[0][i])) || System.Convert.ToString(dt.Rows[0][i]) == null)
                        {
                            IsAllEffectiveDate = false;
                        }
                        else
                        {
                            if (IsTypedDef)
                            {
                                if (System.Convert.ToString(dt.Rows[0][i]).ToLower() == "Total".ToLower())
                                {
                                    IsAllEffectiveDate = false;
                                }
                            }
                        }
                    }
                }

                //if the existing row is empty or a total row, overwrite it with the first row
                int firstRow = 0;
                // Row 0 takes dt1's first row and appending starts from dt1's second row; this
                // needs at least one matched fact, since dt1.Rows[0] is read. Example: dt
                // [("","")] and dt1 [A, B] give [A, B].
                if (IsAllEffectiveDate == false)
                {
                    for (int i = 0; i < dt.Columns.Count; i++)
                    {
                        dt.Rows[0][i] = dt1.Rows[0][i];
                    }
                    firstRow = 1;
                }
                for (int j = firstRow; j < dt1.Rows.Count; j++)
                {
                    DataRow drnew = dt.NewRow();
                    for (int k = 0; k < dt1.Columns.Count; k++)
                    {
                        drnew[k] = dt1.Rows[j][k];
                    }
                    dt.Rows.Add(drnew);
                }
                string strDValue = string.Empty;
                // Builds the all-total key, one "Total" per column joined by commas, e.g. three
                // columns give "Total,Total,Total".
                if (IsTypedDef)
                {
                    for (int i = 0; i < dt.Columns.Count; i++)
                    {
                        strDValue = strDValue + "," + "Total";
                    }
                    strDValue = strDValue.TrimStart(",".ToCharArray());
                }
                if (dt != null && dt.Rows.Count > 0)
                {
                    try
                    {
                        // Each row's key is its non-empty cells joined by commas, compared
                        // ignoring case with later rows; the first later duplicate is removed and
                        // i is decremented so the same row is scanned again. Example: ("IN","X")
                        // and ("in","x") both give key "in,x", so the second is dropped. Empty
                        // cells are skipped, so ("A","") and ("","A") share the key "A".
                        for (int i = 0; i < dt.Rows.Count; i++)
                        {
                            String Value1 = string.Empty;
                            for (int k = 0; k < dt.Columns.Count; k++)
                            {
                                if (!string.IsNullOrEmpty(Convert.ToString(dt.Rows[i][k])))
                                {
                                    Value1 = Value1 + "," + Convert.ToString(dt.Rows[i][k]);
                                }
                            }
                            Value1 = Value1.TrimStart(",".ToCharArray());
                            if (Value1 != string.Empty)
                            {
                                for (int j = i + 1; j < dt.Rows.Count; j++)
                                {
                                    String Value2 = string.Empty;
                                    for (int k = 0; k < dt.Columns.Count; k++)
                                    {
                                        if (!string.IsNullOrEmpty(Convert.ToString(dt.Rows[j][k])))
                                        {
                                            Value2 = Value2 + "," + Convert.ToString(dt.Rows[j][k]);
                                        }
                                    }
                                    Value2 = Value2.TrimStart(",".ToCharArray());
                                    // Any later row whose key equals the all-total key marks the
                                    // total row as already present.
                                    if (IsTypedDef)
                                    {
                                        if (strDValue != string.Empty)
                                        {
                                            if (Value2.ToLower() == strDValue.ToLower())
                                            {
                                                UpdateExisting = true;
                                            }
                                        }
                                    }
                                    if (Value1.ToLower() == Value2.ToLower())
                                    {
                                        dt.Rows.RemoveAt(j);
                                        i = i - 1;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    catch
                    {
                    }
                    // A total row with "Total" in every column is appended only when none was
                    // found during the scan.
                    if (IsTypedDef)
                    {
                        if (!UpdateExisting)
                        {
                            DataRow drTotal = dt.NewRow();
                            for (int i = 0; i < dt1.Columns.Count; i++)
                            {
                                drTotal[i] = "Total";
                            }
                            dt.Rows.Add(drTotal);
                        }
                    }

                    LayoutEditorBL factnew = new LayoutEditorBL();
                    // Same propagation as the prior-year path: the related layouts are processed
                    // in reverse order and all receive the merged table.
                    List<LayoutDetails> Relatedlyt = factnew.GetRelatedLayoutDetails(curWs.Name, lyt.LayoutIndex);
                    Relatedlyt.Reverse();
                    for (int k = 0; k < Relatedlyt.Count; k++)
                    {
                        lyt = Relatedlyt[k];
                        // Unlike the prior-year path, the currency typed values collected above
                        // are passed along.
                        SaveTypedDimensionDomainInLayout(curWs, lyt, dt, dimDomList1, strDims, false, true, alreadyAddedindcol);
                    }


                    //Function to get Xml value for TypedDomain Element
                    Dictionary<string, List<string>> typedDimAndDom = new Dictionary<string, List<string>>();
                    // The merged table, after duplicates are removed and any total row is added,
                    // becomes the dimension-to-values map written to the XML.
                    typedDimAndDom = GetTypedDomainFromLayout(dimDomList1, dt);

                    // save the  TypedDomain value in xml
                    SaveTypedDomainXml(typedDimAndDom);
                }

                // True means the merge ran, including when nothing was saved because dt ended up
                // with no rows.
                return true;
            }
        }
    }
}
