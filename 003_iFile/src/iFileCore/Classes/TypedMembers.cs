/*
 * Works out whether an Excel layout holds typed dimensions, and builds label and href lists for
 * the dimensions already placed in a layout. The scanning methods walk the layout's "#DOM#"
 * placeholders in the left or top region and read the cell holding each dimension href. They split
 * that value on DomainElement.S_HycDimDom and look the element up through TaxonomyManaging. An
 * element whose TypedDomainRef is non-null counts as a typed dimension.
 * IsTypedMemberPresentInLayout first asks GetTypedDimensionPositionInLayout which region to scan.
 * GetimensionDomainListInLayout takes the dimensions from LayoutDomainAddDelete and adds labels,
 * typed and numeric flags, and a leading "Total" entry for non-typed dimensions.
 */
using Microsoft.Office.Interop.Excel;
using Microsoft.Vbe.Interop.Forms;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using TaxonomyLoader;
using iFile.iFileCustom.Classes;
using iFile.iFileCore.Classes;

namespace iFile.iFileCore.Classes
{
    partial class TypedMembers
    {
        /// <summary>
        /// Appends the typed dimension elements of a single region to the caller's list and returns
        /// whether that list is non-empty. The list is not cleared first, so entries the caller put
        /// in before the call also make the result true. When no typed dimension is found in either
        /// region, the position is empty, neither branch runs, and the result depends only on what
        /// the list already held.
        /// </summary>
        public static bool IsTypedMemberPresentInLayout(Worksheet ws,LayoutDetails lyt,ref List<XsdElement> lstxele)
        {
            try
            {
                // When both regions hold a typed dimension this returns Top, because the top scan
                // runs after the left scan and overwrites its result.
                string strDimPosition = GetTypedDimensionPositionInLayout(ws, lyt);
                string strHref = "";
                TaxonomyManaging objTaxMgmt = new TaxonomyManaging();
                if (strDimPosition == PlaceholderType.Left)
                {
                    // Left-region dimension hrefs sit in the layout's top domain row, in the
                    // column where each placeholder starts.
                    List<Placeholder> leftPlhdr = lyt.GetPlaceholderInRegion("#DOM#", PlaceholderType.Left);

                    if (leftPlhdr.Count > 0)
                    {
                        foreach (Placeholder plhdr in leftPlhdr)
                        {
                            strHref = null;
                            strHref = Convert.ToString(ws.Range[plhdr.StartCol + lyt.GetTopDomainRow(), Type.Missing].Value2);

                            if (!string.IsNullOrEmpty(strHref))
                            {
                                // A value of the form X, separator, Y splits into [X, Y] and Y is
                                // looked up. A value without the separator splits into [X], and
                                // the whole value is looked up.
                                var strBreak = Regex.Split(strHref, DomainElement.S_HycDimDom);

                                if (strBreak != null)
                                {
                                    XsdElement xele = null;
                                    if (strBreak.Length > 1)
                                    {
                                        xele = objTaxMgmt.GetElementDetailByHref(strBreak[1]);
                                    }
                                    else
                                    {
                                        xele = objTaxMgmt.GetElementDetailByHref(strBreak[0]);
                                    }

                                    if (xele != null)
                                    {
                                        // Only dimensions with a typed domain reference are
                                        // collected; explicit dimensions found in the same region
                                        // are skipped.
                                        if (xele.TypedDomainRef != null)
                                        {
                                            lstxele.Add(xele);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                else if (strDimPosition == PlaceholderType.Top)
                {
                    // Top-region dimension hrefs sit in the layout's left domain column, in the
                    // row where each placeholder starts.
                    List<Placeholder> topPlhdr = lyt.GetPlaceholderInRegion("#DOM#", PlaceholderType.Top);

                    if (topPlhdr.Count > 0)
                    {
                        foreach (Placeholder plhdr in topPlhdr)
                        {
                            strHref = null;
                            strHref = Convert.ToString(ws.Range[lyt.GetLeftDomainCol() + plhdr.StartRow, Type.Missing].Value2);

                            if (!string.IsNullOrEmpty(strHref))
                            {
                                var strBreak = Regex.Split(strHref, DomainElement.S_HycDimDom);

                                if (strBreak != null)
                                {
                                    // The second part of the split value is read when there is one; otherwise the whole value.
                                    XsdElement xele = objTaxMgmt.GetElementDetailByHref(strBreak.Length > 1 ? strBreak[1] : strBreak[0]);

                                    if (xele != null)
                                    {
                                        if (xele.TypedDomainRef != null)
                                        {
                                            lstxele.Add(xele);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // An empty region or a region holding only explicit dimensions leaves the list
                // unchanged.
                if (lstxele.Count > 0)
                {
                    return true;
                }

                return false;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Looks only at the left region and returns true at the first typed dimension it finds. A
        /// typed dimension in the top region alone gives false.
        /// </summary>
        public static bool IsLeftTypeMemberPresentInLayout(ref Worksheet ws, LayoutDetails lyt)
        {
            string strDimPosition = string.Empty;
            string strHref = string.Empty;

            TaxonomyManaging objTaxMgmt = new TaxonomyManaging();
            List<Placeholder> leftPlhdr = lyt.GetPlaceholderInRegion("#DOM#", PlaceholderType.Left);

            if (leftPlhdr != null && leftPlhdr.Count > 0)
            {
                foreach (Placeholder plhdr in leftPlhdr)
                {
                    strHref = Convert.ToString(ws.Range[plhdr.StartCol + lyt.GetTopDomainRow(), Type.Missing].Value2);
                    if (!string.IsNullOrEmpty(strHref))
                    {
                        var strBreak = Regex.Split(strHref, DomainElement.S_HycDimDom);

                        if (strBreak != null)
                        {
                            XsdElement xele = null;
                            if (strBreak.Length > 1)
                            {
                                xele = objTaxMgmt.GetElementDetailByHref(strBreak[1]);
                            }
                            else
                            {
                                xele = objTaxMgmt.GetElementDetailByHref(strBreak[0]);
                            }
                            if (xele != null)
                            {
                                if (xele.TypedDomainRef != null)
                                {
                                    strDimPosition = PlaceholderType.Left;
                                    return true;
                                }
                            }
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Lookup order: the custom item type for the href decides first, and the element's own
        /// type is checked only when no custom item type exists. CustTyp is overwritten with the
        /// lookup result, which may be null. An empty href returns false and leaves CustTyp as the
        /// caller passed it.
        /// </summary>
        public static bool IsNumericTypeTypedMember(string xhref, ref CustomItemType CustTyp)
        {
            if (string.IsNullOrEmpty(xhref))
            {
                return false;
            }

            TaxonomyManaging objTaxMgmt = new TaxonomyManaging();
            CustTyp = objTaxMgmt.GetCustItemTypeByHref(xhref);

            if (CustTyp != null)
            {
                // Only an exact match on the XML Schema integer type in this namespace-colon-name
                // form counts as numeric. Other numeric schema types such as decimal return false.
                if (CustTyp.BaseItemType == "http://www.w3.org/2001/XMLSchema:integer")
                {
                    return true;
                }
            }
            else
            {
                // No custom item type was found, so the element's declared type is tested against
                // the same integer string.
                var xele = objTaxMgmt.GetElementDetailByHref(xhref);

                if (xele != null)
                {
                    if (xele.Type == "http://www.w3.org/2001/XMLSchema:integer")
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Any exception during the lookup is swallowed, so a failed lookup reads the same as an
        /// explicit dimension: false.
        /// </summary>
        public static bool IsDimensionTyped(string dimHref)
        {
            try
            {
                TaxonomyManaging objTaxMgmt = new TaxonomyManaging();
                var dim = objTaxMgmt.GetElementDetailByHref(dimHref);

                if (dim != null)
                {
                    if (dim.TypedDomainRef != null)
                    {
                        return true;
                    }
                }
            }
            catch { }
            return false;
        }

        #region Typed MembersNew

        /// <summary>
        /// Returns PlaceholderType.Left, PlaceholderType.Top or an empty string. The left scan
        /// stops at its first typed dimension. The top scan then always runs and, on a hit,
        /// replaces Left with Top.
        /// </summary>
        public static string GetTypedDimensionPositionInLayout(Worksheet ws, LayoutDetails lyt)
        {
            string strDimPosition = string.Empty;
            string strHref = string.Empty;

            TaxonomyManaging objTaxMgmt = new TaxonomyManaging();
            List<Placeholder> leftPlhdr = lyt.GetPlaceholderInRegion("#DOM#", PlaceholderType.Left);

            if (leftPlhdr != null && leftPlhdr.Count > 0)
            {
                foreach (Placeholder plhdr in leftPlhdr)
                {
                    strHref = Convert.ToString(ws.Range[plhdr.StartCol + lyt.GetTopDomainRow(), Type.Missing].Value2);
                    if (!string.IsNullOrEmpty(strHref))
                    {
                        var strBreak = Regex.Split(strHref, DomainElement.S_HycDimDom);

                        if (strBreak != null)
                        {
                            XsdElement xele = null;
                            if (strBreak.Length > 1)
                            {
                                xele = objTaxMgmt.GetElementDetailByHref(strBreak[1]);
                            }
                            else
                            {
                                xele = objTaxMgmt.GetElementDetailByHref(strBreak[0]);
                            }
                            if (xele != null)
                            {
                                if (xele.TypedDomainRef != null)
                                {
                                    strDimPosition = PlaceholderType.Left;
                                    break;
                                }
                            }
                        }
                    }
                }
            }

            // This scan runs even after Left has been found. That ordering is what makes Top take
            // precedence when both regions contain typed dimensions.
            List<Placeholder> topPlhdr = lyt.GetPlaceholderInRegion("#DOM#", PlaceholderType.Top);

            try
            {
                if (topPlhdr != null && topPlhdr.Count > 0)
                {
                    foreach (Placeholder plhdr in topPlhdr)
                    {
                        // Same cell addressing as IsTypedMemberPresentInLayout uses for the top
                        // region: left domain column plus the placeholder's start row.
                        strHref = Convert.ToString(ws.Range[lyt.GetLeftDomainCol() + plhdr.StartRow, Type.Missing].Value2);
                        if (!string.IsNullOrEmpty(strHref))
                        {
                            var strBreak = Regex.Split(strHref, DomainElement.S_HycDimDom);

                            if (strBreak != null)
                            {
                                // The second part of the split value is read when there is one; otherwise the whole value.
                                XsdElement xele = objTaxMgmt.GetElementDetailByHref(strBreak.Length > 1 ? strBreak[1] : strBreak[0]);
                                if (xele != null)
                                {
                                    if (xele.TypedDomainRef != null)
                                    {
                                        strDimPosition = PlaceholderType.Top;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return strDimPosition;
        }


        /// <summary>
        /// Returns one entry per dimension in the layout. Each key is a LabelHref carrying the
        /// dimension href, its label and its typed and numeric flags, mapped to the LabelHref list
        /// of its members. A layout with no domain members yields an empty dictionary.
        /// </summary>
        public static Dictionary<LabelHref, List<LabelHref>> GetimensionDomainListInLayout(Worksheet curWs, LayoutDetails lyt)
        {
            SheetDetails sht = new SheetDetails(curWs.Name);
            TaxonomyManaging objTaxMgmt = new TaxonomyManaging();
            LayoutDomainAddDelete layDomAD = new LayoutDomainAddDelete();
            List<ColumnInfo> lstCol = new List<ColumnInfo>();
            List<string> listMultipleColIdentifier = null;

            // dicDom maps each dimension href found on the sheet to the member hrefs read for it.
            // The column lists filled through the ref arguments are not used later in this method.
            var dicDom = layDomAD.GetExistingDomainMembersFromLayout(lyt, curWs, ref listMultipleColIdentifier, ref lstCol, false);

            //// For Currency Element Key
            if (CommonData.IsARIndebtednessLayout1(lyt))
            {
                // The currency axis gets an entry with no members. Dictionary.Add throws if the
                // layout already supplied that key.
                dicDom.Add(Constant.currencyAxis, new List<string>());
            }

            Dictionary<LabelHref, List<LabelHref>> dicHrefLabel = new Dictionary<LabelHref, List<LabelHref>>();

            if (dicDom.Count > 0)
            {
                foreach (var dic in dicDom.Keys)
                {
                    LabelHref lblHrefDim = new LabelHref();

                    // The label role comes from the presentation arc under the sheet's extended
                    // link and the layout's hypercube href when one exists; otherwise the standard
                    // XBRL label role is used.
                    PresentationArc parcDim = objTaxMgmt.GetPresentationArcsForDomainHref(sht.ExtendedLink, lyt.LayoutHycHref, dic);

                    string strLabelDim = string.Empty;

                    #region  ExtractLabel

                    if (parcDim != null)
                    {
                        strLabelDim = objTaxMgmt.GetLabelValue(dic, parcDim.PreferredLabel);
                    }
                    else
                    {
                        strLabelDim = objTaxMgmt.GetLabelValue(dic, "http://www.xbrl.org/2003/role/label");
                    }
                    #endregion

                    lblHrefDim.strHref = dic;
                    lblHrefDim.strLabel = strLabelDim;

                    // The element details decide both the typed flag and, further down, whether a
                    // "Total" entry is added.
                    var objDimDetails = objTaxMgmt.GetElementDetailByHref(dic);

                    if (objDimDetails.TypedDomainRef != null)
                    {
                        lblHrefDim.IsTyped = true;
                        TaxonomyLoader.CustomItemType objCustItemType = new CustomItemType();

                        // The typed domain reference is checked, not the dimension href itself, so
                        // IsNumeric reflects the type of the values entered for the typed
                        // dimension. The custom item type filled here is not read afterwards.
                        bool isTypedDimNumTyp = IsNumericTypeTypedMember(objDimDetails.TypedDomainRef, ref objCustItemType);

                        if (isTypedDimNumTyp)
                        {
                            lblHrefDim.IsNumeric = true;
                        }
                        else
                        {
                            lblHrefDim.IsNumeric = false;
                        }
                    }
                    else
                    {
                        lblHrefDim.IsTyped = false;
                        lblHrefDim.IsNumeric = false;
                    }

                    // Members are labelled with the same arc-then-standard-label rule as their
                    // dimension, in the order dicDom lists them.
                    List<LabelHref> ListMembLblHref = new List<LabelHref>();
                    foreach (string memHref in dicDom[dic])
                    {
                        LabelHref lblHrefMem = new LabelHref();
                        string strLabelMem = string.Empty;

                        PresentationArc parcMem = objTaxMgmt.GetPresentationArcsForDomainHref(sht.ExtendedLink, lyt.LayoutHycHref, memHref);

                        #region  ExtractLabel


                        if (parcMem != null)
                        {
                            strLabelMem = objTaxMgmt.GetLabelValue(memHref, parcMem.PreferredLabel);
                        }
                        else
                        {
                            strLabelMem = objTaxMgmt.GetLabelValue(memHref, "http://www.xbrl.org/2003/role/label");
                        }
                        #endregion

                        lblHrefMem.strHref = memHref;
                        lblHrefMem.strLabel = strLabelMem;

                        ListMembLblHref.Add(lblHrefMem);
                    }

                    // Non-typed dimensions get a pseudo-member whose href and label are both
                    // "Total", placed first. For example, members [A, B] become [Total, A, B].
                    // Typed dimensions, including the currency axis if its element is typed, keep
                    // only the members read from the sheet.
                    if (objDimDetails.TypedDomainRef == null)
                    {
                        LabelHref lblHrefMem = new LabelHref();
                        lblHrefMem.strHref = "Total";
                        lblHrefMem.strLabel = "Total";

                        ListMembLblHref.Insert(0, lblHrefMem);
                    }

                    // Keys are new LabelHref instances, so two dimensions with equal href and
                    // label stay distinct unless LabelHref defines its own equality.
                    dicHrefLabel.Add(lblHrefDim, ListMembLblHref);
                }
            }

            return dicHrefLabel;
        }
        #endregion
    }
}
