/*
 * Collects, for one layout on an Excel worksheet, the layout's dimensions and the domain label
 * each table row or column holds for them. It first reads the sheet's extended link and resolves
 * the root layout. The isVertical flag then picks left placeholders with table rows, or top
 * placeholders with table columns. For each step it may append a tag to shtDomTags. It may also
 * append, for every collected dimension, one label to shtDomArcs: a typed value, a taxonomy label
 * or "Total". All three collections belong to the caller and are only appended to, never cleared.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;
using TaxonomyLoader;


#endregion

namespace iFile.iFileCore.Classes
{
    partial class DimDomBL
    {
        /// <summary>
        /// dims, shtDomTags and shtDomArcs are filled in place. lytDet is reassigned inside the
        /// method, so the caller's variable keeps the layout it passed. In the vertical case each
        /// table row is one step; otherwise each visited table column is one step.
        /// </summary>
        public void GetExistingLytDomComb(Excel.Worksheet ws, LayoutDetails lytDet, List<ColumnInfo> dims, ref List<string> shtDomTags, ref Dictionary<string, List<string>> shtDomArcs, bool isVertical)
        {
            LayoutEditorBL bl = new LayoutEditorBL();
            SheetEditorBL bl1 = new SheetEditorBL();
            // The sheet is looked up by worksheet name. If it has no details or no extended link,
            // extendedlink stays empty and that empty value is what later presentation-arc lookups
            // receive.
            SheetDetails sheetDetails = bl1.GetSheetDetails($"{ws.Name}", false, false);
            String extendedlink = String.Empty;
            if (sheetDetails != null)
            {
                if (!string.IsNullOrEmpty(sheetDetails.ExtendedLink))
                {
                    extendedlink = sheetDetails.ExtendedLink;
                }
            }
            // Only the extended link string is needed after this point, so the sheet details and
            // their editor are released.
            sheetDetails = null;
            bl1 = null;
            // Replaces the passed layout with the root layout at the same index. Every
            // placeholder, row and column position used below comes from this root layout.
            lytDet = bl.GetRootLayoutDetail(ws, lytDet.LayoutIndex);
            // A single taxonomy instance serves all label lookups in both branches.
            TaxonomyManaging taxonomy = new TaxonomyManaging();
            if (isVertical)
            {
                // Only instant-period left placeholders contribute dimensions; any other period
                // type is ignored here.
                List<Placeholder> lft = lytDet.LeftPlaceholders().FindAll(x => x.PerType == Placeholder.PerTypes.Instant);
                if (lft != null && lft.Count != 0)
                {
                    foreach (Placeholder dm in lft)
                    {
                        ColumnInfo ci = new ColumnInfo();
                        // The header comes from the cell one row above the placeholder's start.
                        // For example, StartCol "C" with StartRow 5 reads cell "C4". A leading
                        // "Edit " prefix is then removed, so "Edit Segment" becomes "Segment".
                        ci.ColumnHeaderText = Convert.ToString(ws.Range[$"{dm.StartCol}{dm.StartRow - 1}"].Value2);
                        if (!string.IsNullOrEmpty(ci.ColumnHeaderText) && ci.ColumnHeaderText.StartsWith("Edit "))
                        {
                            ci.ColumnHeaderText = ci.ColumnHeaderText.Substring("Edit ".Length);
                        }
                        // The dimension text sits in the placeholder's column on the layout's top
                        // domain row. After splitting on S_HycDimDom, the second piece becomes
                        // ColumnName. If the text has no separator, indexing [1] throws, the catch
                        // swallows it and that placeholder adds no dimension.
                        string domName = Convert.ToString(ws.Range[$"{dm.StartCol}{lytDet.GetTopDomainRow()}"].Value2);
                        if (!string.IsNullOrEmpty(domName))
                        {
                            try
                            {
                                domName = Regex.Split(domName, DomainElement.S_HycDimDom).ToList()[1];
                                ci.ColumnName = domName;
                                dims.Add(ci);
                            }
                            catch { }
                        }
                    }

                    // Rows are walked from the table's start row to its end row inclusive, one
                    // step per row.
                    int endrow = lytDet.TablePlaceholder.EndRow;
                    for (int i = lytDet.TablePlaceholder.StartRow; i <= endrow; i++)
                    {

                        //get all the dimensional domains against every row ->each cell
                        List<DomainElement> trns = GetPlaceholderValue.GetLftDimenstionDomainForCell(lytDet.TablePlaceholder.StartCol, i, ref ws, ref lytDet);
                        // The row tag comes from the left domain column. Empty cells add no tag,
                        // so shtDomTags can end up shorter than the per-dimension lists in
                        // shtDomArcs.
                        string header = Convert.ToString(ws.Range[$"{lytDet.GetLeftDomainCol()}{i}"].Value2);
                        if (!string.IsNullOrEmpty(header))
                        {
                            shtDomTags.Add(header);
                        }

                        List<XsdElement> lstsink = new List<XsdElement>();
                        // Two paths follow. If the layout has any typed member, typed dimensions
                        // get their cell value. Otherwise every dimension goes through the
                        // taxonomy-label path below.
                        if (TypedMembers.IsTypedMemberPresentInLayout(ws, lytDet, ref lstsink))
                        {
                            //there's atleast one dimension typed
                            //now check if any one of them is present
                            if (TypedMembers.IsAnyTypedDomainPresent(ws, lytDet))
                            {
                                foreach (ColumnInfo ci in dims)
                                {
                                    #region Exists Check
                                    // Dimensions are matched to the cell's domain elements by
                                    // exact dimension href equality.
                                    Predicate<DomainElement> cond = x => x.DimHref.Equals(ci.ColumnName);

                                    // Each dimension's list is created on first use and then
                                    // shared by all later rows. Each row therefore appends exactly
                                    // one entry per dimension, keeping the lists aligned by row.
                                    if (!shtDomArcs.Keys.Contains(ci.ColumnName))
                                    {
                                        shtDomArcs.Add(ci.ColumnName, new List<string>());
                                    }
                                    #endregion
                                    // A typed dimension takes its value from this row at the
                                    // table's start column rather than from the taxonomy.
                                    if (TypedMembers.IsDimensionTyped(ci.ColumnName))
                                    {
                                        shtDomArcs[ci.ColumnName].Add(TypedMembers.GetValueForTypedDomain(ws, ref lytDet, ci.ColumnName, i, lytDet.TablePlaceholder.StartCol));
                                    }
                                    else if (trns == null)
                                    {
                                        shtDomArcs[ci.ColumnName].Add("Total");
                                    }
                                    else
                                    {
                                        #region Non Typed
                                        // The match uses the cell element whose DimHref equals
                                        // ColumnName exactly, taking the first one found.
                                        DomainElement ele = trns.Find(cond);
                                        if (ele != null)
                                        {
                                            String label = String.Empty;
                                            // The label role comes from the presentation arc for
                                            // this domain under the sheet's extended link and the
                                            // layout's hypercube. Without an arc, the standard
                                            // XBRL label role is used instead.
                                            PresentationArc parc = taxonomy.GetPresentationArcsForDomainHref(extendedlink, lytDet.LayoutHycHref, ele.DomHref);
                                            if (parc != null)
                                            {
                                                label = taxonomy.GetLabelValue(ele.DomHref, parc.PreferredLabel);
                                            }
                                            else
                                            {
                                                label = taxonomy.GetLabelValue(ele.DomHref, "http://www.xbrl.org/2003/role/label");
                                            }
                                            shtDomArcs[ci.ColumnName].Add(label);
                                        }

                                        else
                                            shtDomArcs[ci.ColumnName].Add("Total");
                                        #endregion
                                    }
                                }
                            }
                        }
                        else //no typed members present in layout at all!
                        {
                            // This path applies when the layout has no typed members at all. It
                            // uses the same lookup as the typed path, minus the typed-value case,
                            // so each row still adds one entry per dimension.
                            foreach (ColumnInfo ci in dims)
                            {
                                #region Exists Check
                                Predicate<DomainElement> cond = x => x.DimHref.Equals(ci.ColumnName);

                                if (!shtDomArcs.Keys.Contains(ci.ColumnName))
                                {
                                    shtDomArcs.Add(ci.ColumnName, new List<string>());
                                }
                                #endregion
                                if (trns == null)
                                {
                                    shtDomArcs[ci.ColumnName].Add("Total");
                                }
                                else
                                {
                                    #region Non Typed
                                    DomainElement ele = trns.Find(cond);
                                    if (ele != null)
                                    {
                                        String label = String.Empty;
                                        PresentationArc parc = taxonomy.GetPresentationArcsForDomainHref(extendedlink, lytDet.LayoutHycHref, ele.DomHref);
                                        if (parc != null)
                                        {
                                            label = taxonomy.GetLabelValue(ele.DomHref, parc.PreferredLabel);
                                        }
                                        else
                                        {
                                            label = taxonomy.GetLabelValue(ele.DomHref, "http://www.xbrl.org/2003/role/label");
                                        }
                                        shtDomArcs[ci.ColumnName].Add(label);
                                    }

                                    else
                                        shtDomArcs[ci.ColumnName].Add("Total");
                                    #endregion
                                }
                            }
                        }
                    }

                }

            }
            else
            {
                // In the horizontal case, only instant-period top placeholders contribute
                // dimensions.
                List<Placeholder> top = lytDet.TopPlaceholders().FindAll(x => x.PerType == Placeholder.PerTypes.Instant);
                if (top != null && top.Count != 0)
                {
                    foreach (Placeholder dm in top)
                    {
                        ColumnInfo ci = new ColumnInfo();
                        // The header is read from the column just left of the placeholder.
                        ci.ColumnHeaderText = Convert.ToString(ws.Range[$"{(dm.StartCol.Asc() - 1).Chr()}{dm.StartRow}"].Value2);
                        // As in the vertical case, an "Edit " prefix on the header is removed.
                        if (!string.IsNullOrEmpty(ci.ColumnHeaderText) && ci.ColumnHeaderText.StartsWith("Edit "))
                        {
                            ci.ColumnHeaderText = ci.ColumnHeaderText.Substring("Edit ".Length);
                        }
                        // The dimension text is read from the layout's left domain column on the
                        // placeholder's start row.
                        string domName = Convert.ToString(ws.Range[$"{lytDet.GetLeftDomainCol()}{dm.StartRow}"].Value2);
                        if (!string.IsNullOrEmpty(domName))
                        {
                            // Text that fails isValidDim skips this placeholder before the split.
                            // This branch has no try/catch around the split, unlike the vertical
                            // one.
                            if (!isValidDim(domName))
                            {
                                continue;
                            }
                            domName = Regex.Split(domName, DomainElement.S_HycDimDom).ToList()[1];
                            ci.ColumnName = domName;
                            dims.Add(ci);
                        }
                    }
                    string de;
                    // The company placeholder's column, if there is one, bounds the columns to
                    // walk. With none, the walk runs to the table's end column. If it sits on the
                    // table's start column, the method returns with dims already filled but no
                    // tags or labels added. Otherwise the walk stops one column before it.
                    GroupCompanyEditor.IsComapanyPlaceholderPresent(lytDet, ws, out de);
                    if (de == null)
                    {
                        de = lytDet.TablePlaceholder.EndCol;
                    }
                    else if (de == lytDet.TablePlaceholder.StartCol)
                    {
                        return;
                    }
                    else
                    {
                        // For example, a company placeholder at "H" makes "G" the last column
                        // visited.
                        de = (de.Asc() - 1).Chr();
                    }
                    int endcol = de.Asc();
                    CustomDateEditor ce = new CustomDateEditor();
                    // The step between visited columns comes from the date editor for
                    // "Consolidated". For example, start "C", step 2 and last column "G" visit C,
                    // E and G.
                    int incrementvalue = ce.GetDifferentDate(ws, lytDet, "Consolidated");
                    for (int i = lytDet.TablePlaceholder.StartCol.Asc(); i <= endcol; i += incrementvalue)
                    {
                        //get all the domains against every col
                        List<DomainElement> trns = GetPlaceholderValue.GetTopDimensionDomainForCell(i.Chr(), lytDet.TablePlaceholder.StartRow, ref ws, ref lytDet);
                        // The column's combined domain text on the top domain row is split into
                        // parts on S_DimCom.
                        string dom = Convert.ToString(ws.Range[$"{i.Chr()}{lytDet.GetTopDomainRow()}"].Value2);

                        if (!string.IsNullOrEmpty(dom))
                        {
                            // The tag is rebuilt in dims order, with one slot per collected
                            // dimension, regardless of the order of parts in the cell.
                            String[] doms = Regex.Split(dom, DomainElement.S_DimCom).ToArray();
                            dom = "";
                            foreach (ColumnInfo ci in dims)
                            {
                                bool found = false;
                                foreach (String d in doms)
                                {
                                    //check here if the header dimension exists with dom, otherwise put 0 for that dimension.
                                    if (d.Contains(ci.ColumnName))
                                    {
                                        dom = dom + d + DomainElement.S_DimCom;
                                        found = true;
                                        break;
                                    }
                                }

                                if (!found)
                                {
                                    // A dimension with no matching part fills its slot with "0".
                                    // For example, with dims A and B and a cell holding only B's
                                    // part, the tag becomes "0", a separator, then B's part.
                                    dom = dom + "0" + DomainElement.S_DimCom;
                                }
                            }
                            // TrimEnd removes the trailing run of any characters that occur in the
                            // separator, not just one whole separator. This drops the separator
                            // appended after the last slot.
                            dom = dom.TrimEnd(DomainElement.S_DimCom.ToCharArray());
                            shtDomTags.Add(dom);
                        }

                        List<XsdElement> lstsink = new List<XsdElement>();
                        if (TypedMembers.IsTypedMemberPresentInLayout(ws, lytDet, ref lstsink))
                        {
                            //there's atleast one dimension typed
                            //now check if any one of them is present
                            if (TypedMembers.IsAnyTypedDomainPresent(ws, lytDet))
                            {
                                // Each visited column appends one entry per dimension, so the
                                // lists stay aligned by column, just as they align by row in the
                                // vertical case.
                                foreach (ColumnInfo ci in dims)
                                {

                                    #region Exists Check
                                    Predicate<DomainElement> cond = x => x.DimHref.Equals(ci.ColumnName);

                                    if (!shtDomArcs.Keys.Contains(ci.ColumnName))
                                    {
                                        shtDomArcs.Add(ci.ColumnName, new List<string>());
                                    }
                                    #endregion
                                    if (TypedMembers.IsDimensionTyped(ci.ColumnName))
                                    {
                                        // A typed dimension's value is read at the table's start
                                        // row in the current column.
                                        shtDomArcs[ci.ColumnName].Add(TypedMembers.GetValueForTypedDomain(ws, ref lytDet, ci.ColumnName, lytDet.TablePlaceholder.StartRow, i.Chr()));
                                    }
                                    else if (trns == null)
                                    {
                                        // A column with no domain elements records "Total" for
                                        // every non-typed dimension.
                                        shtDomArcs[ci.ColumnName].Add("Total");
                                    }
                                    else
                                    {
                                        #region Non Typed
                                        // The element is matched by exact DimHref equality, the
                                        // same as in the vertical branch.
                                        DomainElement ele = trns.Find(cond);
                                        if (ele != null)
                                        {
                                            String label = String.Empty;
                                            // The arc lookup and the fallback to the standard
                                            // label role mirror the vertical case, keyed by the
                                            // sheet's extended link and the layout's hypercube.
                                            PresentationArc parc = taxonomy.GetPresentationArcsForDomainHref(extendedlink, lytDet.LayoutHycHref, ele.DomHref);
                                            if (parc != null)
                                            {
                                                label = taxonomy.GetLabelValue(ele.DomHref, parc.PreferredLabel);
                                            }
                                            else
                                            {
                                                label = taxonomy.GetLabelValue(ele.DomHref, "http://www.xbrl.org/2003/role/label");
                                            }
                                            shtDomArcs[ci.ColumnName].Add(label);
                                        }
                                        else
                                            shtDomArcs[ci.ColumnName].Add("Total");
                                        #endregion
                                    }
                                }
                            }
                        }
                        else //no typed members present in layout at all!
                        {
                            // This path applies when the layout has no typed members. Each visited
                            // column appends a label or "Total" for every dimension.
                            foreach (ColumnInfo ci in dims)
                            {
                                #region Exists Check
                                Predicate<DomainElement> cond = x => x.DimHref.Equals(ci.ColumnName);

                                if (!shtDomArcs.Keys.Contains(ci.ColumnName))
                                {
                                    shtDomArcs.Add(ci.ColumnName, new List<string>());
                                }
                                #endregion
                                if (trns == null)
                                {
                                    shtDomArcs[ci.ColumnName].Add("Total");
                                }
                                else
                                {
                                    #region Non Typed
                                    // A missing element means the dimension is not set in this
                                    // column, which is recorded as "Total".
                                    DomainElement ele = trns.Find(cond);
                                    if (ele != null)
                                    {
                                        String label = String.Empty;
                                        PresentationArc parc = taxonomy.GetPresentationArcsForDomainHref(extendedlink, lytDet.LayoutHycHref, ele.DomHref);
                                        if (parc != null)
                                        {
                                            label = taxonomy.GetLabelValue(ele.DomHref, parc.PreferredLabel);
                                        }
                                        else
                                        {
                                            label = taxonomy.GetLabelValue(ele.DomHref, "http://www.xbrl.org/2003/role/label");
                                        }
                                        shtDomArcs[ci.ColumnName].Add(label);
                                    }
                                    else
                                        shtDomArcs[ci.ColumnName].Add("Total");
                                    #endregion
                                }
                            }
                        }

                    }

                }
            }

        }
    }
}
