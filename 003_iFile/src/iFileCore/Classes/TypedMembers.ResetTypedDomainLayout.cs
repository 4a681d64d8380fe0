/*
 * Builds a DataTable of typed-domain rows for a worksheet layout, and separately reads saved
 * typed-domain member names from XML. ResetTypedDomainLayout first scans the primary items on the
 * sheet for any href that is in the taxonomy's typed-axis default line items; that result decides
 * whether filled cells hold "Total" or null. It then creates one column per dimension label and
 * adds either one row per member of a single selected dimension or one filler row. The XML lookup
 * shares no state with the layout method.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Microsoft.Office.Interop.Excel;
using TaxonomyLoader;
using Font = System.Drawing.Font;
using DataTable = System.Data.DataTable;
using System.Web;
using TXTextControl;
using System.Data.OleDb;
using System.Xml.Linq;
using System.Xml.XPath;

using Excel = Microsoft.Office.Interop.Excel;

namespace iFile.iFileCore.Classes
{
    internal partial class TypedMembers
    {
        /// <summary>
        /// Reset &amp; get the Typed Domains based on the layout
        /// </summary>
        public static DataTable ResetTypedDomainLayout(Worksheet curWs, LayoutDetails lyt, Dictionary<LabelHref, List<LabelHref>> globDimDoms )
        {
            TaxonomyManaging tax = new TaxonomyManaging();
            // The worksheet scan runs only when this list is non-empty; otherwise isTWEPresent
            // stays false and every cell filled later is null.
            List<string> tweDefLnItms = tax.GetTypedAxisDefaultLineItems();

            bool isTWEPresent = false;
            DataTable dtTypDomMems = new DataTable();

            bool isAnyTypedAxis = false;

            if (tweDefLnItms != null && tweDefLnItms.Count > 0)
            {
                Placeholder place = lyt.GetPrecedencePlaceholder("#PRIM#");
                List<PrimaryElement> allPrims = new List<PrimaryElement>(); ;
                List<string> lstPrimItemIds = new List<string>();
                bool isVertical = true;
                // When IsPlaceholderVertical returns true, isVertical becomes false and items are
                // read down the left primary column over the table's start-to-end rows; otherwise
                // they are read across the top primary row from the table's start column to its
                // end column.
                if (lyt.IsPlaceholderVertical(place))
                {
                    isVertical = false;
                }
                if (!isVertical)
                {
                    Range rngRows = curWs.get_Range(lyt.GetLeftPrimaryCol() + lyt.TablePlaceholder.StartRow, lyt.GetLeftPrimaryCol() + lyt.TablePlaceholder.EndRow);
                    lstPrimItemIds = CommonData.GetListValues(rngRows, false);
                }
                else
                {
                    Range rngCols = curWs.get_Range(lyt.TablePlaceholder.StartCol + lyt.GetTopPrimaryRow(), lyt.TablePlaceholder.EndCol + lyt.GetTopPrimaryRow());
                    lstPrimItemIds = CommonData.GetListValues(rngCols, true);
                }

                for (int p = 0; p < lstPrimItemIds.Count; p++)
                {
                    string iLbHrf = lstPrimItemIds[p];
                    PrimaryElement pel = new PrimaryElement();
                    pel.SetElHrfLabRol(iLbHrf);
                    allPrims.Add(pel);
                    if (tweDefLnItms != null && tweDefLnItms.Count > 0)
                        if (tweDefLnItms.Contains(pel.ElHref))
                        { isTWEPresent = true;
                            break;
                        }
                }
            }

            int countTyped = 0;

            foreach (var ldh in globDimDoms.Keys)
            {
                DataColumn dc = new DataColumn();
                dc.Caption = ldh.strLabel;
                dc.ColumnName = ldh.strLabel;
                // Columns are keyed by label, so DataColumnCollection.Add throws
                // DuplicateNameException if two dictionary keys share a strLabel.
                dtTypDomMems.Columns.Add(dc);

                // Counts the keys whose IsTyped is false; only these drive the per-member rows
                // below.
                if (!ldh.IsTyped)
                {
                    isAnyTypedAxis = true;
                    countTyped++;
                }
            }

            bool isTotRequired = true;
            if (isAnyTypedAxis)
            {
                // Convert.ToBoolean treats a null setting as false, which leads to the single
                // filler row.
                if (Convert.ToBoolean(lyt.LytCustomization.ShowAllDomains))
                {
                    // With two or more such keys, isTotRequired stays true and only the filler row
                    // is added.
                    if (countTyped == 1)
                    {
                        isTotRequired = false;
                        LabelHref lb = new LabelHref();
                        List<LabelHref> lstDefTypDomMem = new List<LabelHref>();
                        foreach (var ldh in globDimDoms.Keys)
                        {
                            if (!ldh.IsTyped)
                            {
                                lb = ldh;
                                lstDefTypDomMem = globDimDoms[ldh];
                                break;
                            }
                        }

                        // If this key's list is null or empty, isTotRequired is already false, so
                        // the table comes back with columns but no rows.
                        if (lstDefTypDomMem != null && lstDefTypDomMem.Count > 0)
                        {
                            foreach (var lbr in lstDefTypDomMem)
                            {
                                DataRow dr = dtTypDomMems.NewRow();
                                for (int i = 0; i < dtTypDomMems.Columns.Count; i++)
                                {
                                    // Matching is by caption. Example: keys A (IsTyped false,
                                    // members m1, m2) and B, with a typed-axis default item
                                    // present, give rows [m1, Total] and [m2, Total].
                                    if (dtTypDomMems.Columns[i].Caption == lb.strLabel)
                                    {
                                        dr[i] = lbr.strLabel;
                                    }
                                    else
                                    {
                                        if (isTWEPresent)
                                        {
                                            dr[i] = "Total";
                                        }
                                        else
                                        {
                                            dr[i] = null;
                                        }
                                    }
                                }
                                dtTypDomMems.Rows.Add(dr);
                            }
                        }
                    }
                }
            }

            // Example: with ShowAllDomains false and the same keys A and B, the result is a single
            // row [Total, Total], or a row with every cell null when no typed-axis default item
            // was found.
            if (isTotRequired)
            {
                DataRow dr = dtTypDomMems.NewRow();
                for (int i = 0; i < dtTypDomMems.Columns.Count; i++)
                {
                    if (isTWEPresent)
                    {
                        dr[i] = "Total";
                    }
                    else
                    {
                        dr[i] = null;
                    }
                }
                dtTypDomMems.Rows.Add(dr);
            }

            return dtTypDomMems;
        }

        /// <summary>
        /// Method to retrieve saved typed domain details
        /// </summary>
        public static List<string> GetSavedTypedDomainByDimHrefFromXml(string DimHref)
        {
            List<string> lstMembers = new List<string>();
            XDocument xDoc = CommonData.GetXml("TypedDomain");
            // Takes every TypedDimension under the root whose Name equals DimHref and collects the
            // Name of all its descendants, concatenating results if several match; a missing Name
            // attribute throws NullReferenceException, and no match yields an empty list.
            lstMembers = (from xele in xDoc.Root.Elements("TypedDimension")
                          where xele.Attribute("Name").Value == DimHref
                          from c in xele.Descendants()
                          select c.Attribute("Name").Value).ToList();

            return lstMembers;
        }
    }
}
