/*
 * Reads an Excel worksheet laid out as a taxonomy table and collects, for each table position,
 * which dimension columns exist and which domain member each position holds. It first turns the
 * header placeholders into ColumnInfo entries in dims, then walks the table rows (vertical) or
 * column steps (horizontal). For each position it appends a domain tag to shtDomTags and a value
 * for each dimension to the list for that dimension name in shtDomArcs. A value is a label or an
 * element id, chosen by isDomainMemberID, or "Total" when no member matches. Label lookups use the
 * sheet's extended link role and the root layout detail.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TaxonomyLoader;
using System.Text.RegularExpressions;
using Microsoft.Office.Interop.Excel;
using System.Windows.Forms;

namespace iFile.iFileCore.Classes
{
    partial class DimDomBL
    {
        /// <summary>
        /// Gets all the header information.
        /// </summary>
        public void GetExistingLytDomComb(Worksheet ws, LayoutDetails lytDet, List<ColumnInfo> dims,
            ref List<string> shtDomTags, ref Dictionary<string, List<string>> shtDomArcs, bool isVertical, bool isDomainMemberID)
        {
            LayoutEditorBL layoutEditorBL = new LayoutEditorBL();
            SheetEditorBL shteditorBL = new SheetEditorBL();
            SheetDetails shtDet = shteditorBL.GetSheetDetails(ws.Name,false,false);
            // Stays empty when the sheet has no details or no extended link; the empty role is
            // still passed to every presentation arc lookup below.
            string extendedLinkRole = string.Empty;
            if (shtDet != null)
            {
                if (!string.IsNullOrEmpty(shtDet.ExtendedLink))
                {
                    extendedLinkRole = shtDet.ExtendedLink;
                }
            }
            // Only extendedLinkRole is needed from here on, so the sheet helper references are
            // dropped.
            shtDet = null;
            shteditorBL = null;
            // The root layout for the same LayoutIndex replaces the passed one for everything
            // below; lytDet is not a ref parameter, so the caller's reference is unchanged.
            lytDet = layoutEditorBL.GetRootLayoutDetail(ws,lytDet.LayoutIndex);
            // One taxonomy helper serves the arc and label lookups of both the vertical and the
            // horizontal branch.
            TaxonomyManaging _taxonomyUtils = new TaxonomyManaging();
            #region vertical

            if (isVertical == true)
            {
                #region Columns Header
                // Vertical headers are left placeholders that start in the table's first column,
                // lie above the table's first row and span more than one column.
                List<Placeholder> lftPhs = lytDet.LeftPlaceholders().FindAll(o => o.StartCol == lytDet.TablePlaceholder.StartCol
                    && o.StartRow < lytDet.TablePlaceholder.StartRow
                    && o.EndCol != o.StartCol);
                if (lftPhs != null && lftPhs.Count > 0)
                {
                    foreach (Placeholder ph in lftPhs)
                    {
                        ColumnInfo ci = new ColumnInfo();
                        // The header caption sits one row above the placeholder, in the same
                        // column; StartCol "B" with StartRow 5 reads cell "B4".
                        ci.ColumnHeaderText = Convert.ToString((ws.Range[ph.StartCol + (ph.StartRow - 1)] as Range).Value2);
                        // TrimStart with a char array strips every leading character in the set E,
                        // d, i, t and space, so "Edit Sales" becomes "Sales".
                        ci.ColumnHeaderText = ci.ColumnHeaderText.TrimStart("Edit ".ToCharArray());
                        string val = Convert.ToString((ws.Range[ph.StartCol + lytDet.GetTopDomainRow()] as Range).Value2);
                        if (!string.IsNullOrEmpty(val))
                        {
                            try
                            {
                                // The dimension name is the second piece after splitting on the
                                // dimension/domain separator; if the text has no separator,
                                // indexing [1] throws and the empty catch leaves this column out
                                // of dims.
                                val = Regex.Split(val, DomainElement.S_HycDimDom).ToList()[1];
                                ci.ColumnName = val;
                                dims.Add(ci);
                            }
                            catch
                            {
                            }
                        }
                    }
                    // Both table bounds are inclusive, so every row from StartRow through EndRow
                    // is visited.
                    int endRow = lytDet.TablePlaceholder.EndRow;
                    int startRow = lytDet.TablePlaceholder.StartRow;

                    for (int iRow = startRow; iRow <= endRow; ++iRow)
                    {
                        #region For Table Row, Find the Domain
                        // Domain elements that apply to the table's first cell in this row; a null
                        // result makes every untyped dimension report "Total" for the row.
                        List<DomainElement> x = GetPlaceholderValue.GetLftDimenstionDomainForCell(lytDet.TablePlaceholder.StartCol, iRow, ref ws, ref lytDet);
                        string currentDomainTag = Convert.ToString((ws.Range[lytDet.GetLeftDomainCol() + iRow] as Range).Value2);
                        // Only non-empty tags are stored, so shtDomTags can hold fewer entries
                        // than there are table rows.
                        if (!string.IsNullOrEmpty(currentDomainTag))
                        {
                            shtDomTags.Add(currentDomainTag);
                        }
                        #endregion
                        #region Typed members
                        List<TaxonomyLoader.XsdElement> typedDimList = new List<TaxonomyLoader.XsdElement>();
                        // The typed-member check runs again on every row; when it holds, the row
                        // is handled only by this block because of the continue below.
                        if (TypedMembers.IsTypedMemberPresentInLayout(ws, lytDet, ref typedDimList))
                        {
                            // If the layout has typed members but no typed domain, this row adds
                            // nothing to shtDomArcs, and the lists for this row stay one entry
                            // short.
                            if (TypedMembers.IsAnyTypedDomainPresent(ws, lytDet))
                            {
                                foreach (ColumnInfo ci in dims)
                                {
                                    // Lists are created on first use; two dims entries with the
                                    // same ColumnName share one list and both add to it for each
                                    // row.
                                    if (!shtDomArcs.Keys.Contains(ci.ColumnName))
                                    {
                                        shtDomArcs.Add(ci.ColumnName, new List<string>());
                                    }
                                    if (TypedMembers.IsDimensionTyped(ci.ColumnName))
                                    {
                                        // A typed dimension's value is read straight from the
                                        // sheet at this row and the table's first column, with no
                                        // taxonomy lookup.
                                        shtDomArcs[ci.ColumnName].Add(TypedMembers.GetValueForTypedDomain(ws, ref lytDet, ci.ColumnName, iRow, lytDet.TablePlaceholder.StartCol));
                                        continue;
                                    }
                                    if (x == null)
                                    {
                                        shtDomArcs[ci.ColumnName].Add("Total");
                                        continue;
                                    }
                                    // The domain element for this column is the one whose DimHref
                                    // equals the dimension name taken from the header.
                                    var ele = x.Find(me => me.DimHref == ci.ColumnName);
                                    if (ele != null)
                                    {
                                        string arcVal = string.Empty;
                                        // The presentation arc is looked up in the sheet's
                                        // extended link role and the layout's hypercube href; when
                                        // found, its preferred label role picks the label.
                                        TaxonomyLoader.PresentationArc arc = _taxonomyUtils.GetPresentationArcsForDomainHref(extendedLinkRole, lytDet.LayoutHycHref, ele.DomHref);
                                        if (arc != null)
                                        {
                                            if (!isDomainMemberID)
                                            {
                                                arcVal = _taxonomyUtils.GetLabelValue(ele.DomHref, arc.PreferredLabel);
                                            }
                                            else
                                            {
                                                // With isDomainMemberID set, the element id of the
                                                // member href is stored instead of its label text.
                                                arcVal = (ele.DomHref).ElementId();
                                            }
                                        }
                                        else
                                        {
                                            // Without an arc, the standard XBRL label role is used
                                            // for the label text.
                                            if (!isDomainMemberID)
                                            {
                                                arcVal = _taxonomyUtils.GetLabelValue(ele.DomHref, "http://www.xbrl.org/2003/role/label");
                                            }
                                            else
                                            {
                                                arcVal = (ele.DomHref).ElementId();
                                            }
                                        }
                                        shtDomArcs[ci.ColumnName].Add(arcVal);
                                    }
                                    else
                                    {
                                        // The dimension has no member in this row's domain list,
                                        // so the row counts as a total for it.
                                        shtDomArcs[ci.ColumnName].Add("Total");
                                    }
                                }
                            }
                            // Skips the untyped loop, so a row in a layout with typed members is
                            // never handled twice.
                            continue;
                        }

                        // Untyped path: each dimension gets exactly one value for this row, either
                        // a resolved member or "Total".
                        foreach (ColumnInfo ci in dims)
                        {
                            if (!shtDomArcs.Keys.Contains(ci.ColumnName))
                            {
                                shtDomArcs.Add(ci.ColumnName, new List<string>());
                            }
                            if (x == null)
                            {
                                shtDomArcs[ci.ColumnName].Add("Total");
                                continue;
                            }
                            var ele = x.Find(me => me.DimHref == ci.ColumnName);
                            if (ele != null)
                            {
                                string arcVal = string.Empty;
                                TaxonomyLoader.PresentationArc arc = _taxonomyUtils.GetPresentationArcsForDomainHref(extendedLinkRole, lytDet.LayoutHycHref, ele.DomHref);
                                if (arc != null)
                                {
                                    if (!isDomainMemberID)
                                    {
                                        arcVal = _taxonomyUtils.GetLabelValue(ele.DomHref, arc.PreferredLabel);
                                    }
                                    else
                                    {
                                        arcVal = (ele.DomHref).ElementId();
                                    }
                                }
                                else
                                {
                                    if (!isDomainMemberID)
                                    {
                                        arcVal = _taxonomyUtils.GetLabelValue(ele.DomHref, "http://www.xbrl.org/2003/role/label");
                                    }
                                    else
                                    {
                                        arcVal = (ele.DomHref).ElementId();
                                    }
                                }
                                shtDomArcs[ci.ColumnName].Add(arcVal);
                            }
                            else
                            {
                                shtDomArcs[ci.ColumnName].Add("Total");
                            }
                        }
                        #endregion
                    }
                }
                #endregion
            }
            #endregion
            #region Horizontal
            else
            {
                #region Columns Header        
                // Horizontal headers are top placeholders that start in the table's first row, lie
                // to the left of the table's first column (compared by Asc) and span more than one
                // row.
                List<Placeholder> topPhs = lytDet.TopPlaceholders().FindAll(o => o.StartRow == lytDet.TablePlaceholder.StartRow
                    && o.StartCol.Asc() < lytDet.TablePlaceholder.StartCol.Asc()
                    && o.EndRow != o.StartRow);
                if (topPhs != null && topPhs.Count > 0)
                {
                    foreach (Placeholder ph in topPhs)
                    {
                        #region For Table Row, Find Domain
                        ColumnInfo ci = new ColumnInfo();
                        // The caption sits one column left of the placeholder, in the same row;
                        // StartCol "D" with StartRow 3 reads cell "C3".
                        ci.ColumnHeaderText = Convert.ToString((ws.Range[ExtensionMethods.Chr(ExtensionMethods.Asc(ph.StartCol) - 1) + ph.StartRow] as Range).Value2);
                        if (!string.IsNullOrEmpty(ci.ColumnHeaderText))
                        {
                            ci.ColumnHeaderText = ci.ColumnHeaderText.TrimStart("Edit ".ToCharArray());
                        }
                        // The dimension tag comes from the left domain column at the placeholder's
                        // start row; a placeholder with no tag adds no column.
                        string elem = Convert.ToString((ws.Range[lytDet.GetLeftDomainCol() + ph.StartRow] as Range).Value2);
                        if (string.IsNullOrEmpty(elem)) continue;
                        // Here isValidDim guards the split, so no exception handling is needed
                        // before indexing [1].
                        if (isValidDim(elem))
                        {
                            elem = Regex.Split(elem, DomainElement.S_HycDimDom).ToList()[1];
                            ci.ColumnName = elem;
                            dims.Add(ci);
                        }
                        #endregion
                    }
                    int endCol;
                    string tot;
                    // tot returns the column of the company placeholder, or null when there is
                    // none, and sets where the column walk stops.
                    GroupCompanyEditor.IsComapanyPlaceholderPresent(lytDet, ws, out tot);
                    if (tot == null)
                    {
                        endCol = ExtensionMethods.Asc(lytDet.TablePlaceholder.EndCol);
                    }
                    else if (tot != lytDet.TablePlaceholder.StartCol)
                    {
                        // The walk stops one column before the company placeholder; tot "H" gives
                        // "G", so endCol is Asc("G").
                        tot = ExtensionMethods.Chr(ExtensionMethods.Asc(tot) - 1);
                        endCol = ExtensionMethods.Asc(tot);
                    }
                    else
                    {
                        // The company placeholder starts at the table's first column, so no data
                        // columns remain; dims is already filled but no tags or values are added.
                        return;
                    }
                    CustomDateEditor date = new CustomDateEditor();
                    // Columns are visited in steps of this size, so with start "C" and a step of 2
                    // the walk reads C, E, G up to endCol.
                    int stepVal = date.GetDifferentDate(ws, lytDet, "Consolidated");


                    int startCol = ExtensionMethods.Asc(lytDet.TablePlaceholder.StartCol);

                    for (int iCol = startCol; iCol <= endCol; iCol += stepVal)
                    {
                        // Domain elements for this column at the table's first row; null here
                        // makes each untyped dimension report "Total".
                        List<DomainElement> x = GetPlaceholderValue.GetTopDimensionDomainForCell(ExtensionMethods.Chr(iCol), lytDet.TablePlaceholder.StartRow, ref ws, ref lytDet);
                        string currentDomainTag = Convert.ToString((ws.Range[ExtensionMethods.Chr(iCol) + lytDet.GetTopDomainRow()] as Range).Value2);
                        if (!string.IsNullOrEmpty(currentDomainTag))
                        {
                            // The stored tag is rebuilt with one slot per dims entry, in dims
                            // order: the first split piece that contains the dimension name, or
                            // "0" when none does.
                            string[] tags = Regex.Split(currentDomainTag, DomainElement.S_DimCom);
                            currentDomainTag = "";
                            foreach (ColumnInfo ci in dims)
                            {
                                bool flag = false;

                                foreach (string tag in tags)
                                {
                                    // Contains is a substring test, so a dimension name that is
                                    // part of a longer name can match that other dimension's
                                    // piece.
                                    if (tag.Contains(ci.ColumnName))
                                    {
                                        currentDomainTag += tag + DomainElement.S_DimCom;
                                        flag = true;
                                        break;

                                    }
                                }
                                if (!flag)
                                {
                                    currentDomainTag += 0 + DomainElement.S_DimCom;
                                }
                            }
                            // TrimEnd takes a char array, so it drops every trailing character
                            // found in the separator, not only the last separator itself.
                            currentDomainTag = currentDomainTag.TrimEnd(DomainElement.S_DimCom.ToCharArray());
                            shtDomTags.Add(currentDomainTag);
                        }

                        #region Typed members
                        List<TaxonomyLoader.XsdElement> typedDimList = new List<TaxonomyLoader.XsdElement>();
                        // The typed-member check runs again for each column step, as in the
                        // vertical branch.
                        if (TypedMembers.IsTypedMemberPresentInLayout(ws, lytDet, ref typedDimList))
                        {
                            if (TypedMembers.IsAnyTypedDomainPresent(ws, lytDet))
                            {
                                foreach (ColumnInfo ci in dims)
                                {
                                    if (!shtDomArcs.Keys.Contains(ci.ColumnName))
                                    {
                                        shtDomArcs.Add(ci.ColumnName, new List<string>());
                                    }
                                    if (TypedMembers.IsDimensionTyped(ci.ColumnName))
                                    {
                                        // The typed value is read at the table's first row and the
                                        // current column, since this branch walks columns.
                                        shtDomArcs[ci.ColumnName].Add(TypedMembers.GetValueForTypedDomain(ws, ref lytDet, ci.ColumnName, lytDet.TablePlaceholder.StartRow, ExtensionMethods.Chr(iCol)));
                                        continue;
                                    }
                                    if (x == null)
                                    {
                                        shtDomArcs[ci.ColumnName].Add("Total");
                                        continue;
                                    }
                                    var ele = x.Find(me => me.DimHref == ci.ColumnName);
                                    if (ele != null)
                                    {
                                        string arcVal = string.Empty;
                                        TaxonomyLoader.PresentationArc arc = _taxonomyUtils.GetPresentationArcsForDomainHref(extendedLinkRole, lytDet.LayoutHycHref, ele.DomHref);
                                        if (arc != null)
                                        {
                                            if (!isDomainMemberID)
                                            {
                                                arcVal = _taxonomyUtils.GetLabelValue(ele.DomHref, arc.PreferredLabel);
                                            }
                                            else
                                            {
                                                arcVal = (ele.DomHref).ElementId();
                                            }
                                        }
                                        else
                                        {
                                            if (!isDomainMemberID)
                                            {
                                                arcVal = _taxonomyUtils.GetLabelValue(ele.DomHref, "http://www.xbrl.org/2003/role/label");
                                            }
                                            else
                                            {
                                                arcVal = (ele.DomHref).ElementId();
                                            }
                                        }
                                        shtDomArcs[ci.ColumnName].Add(arcVal);
                                    }
                                    else
                                    {
                                        shtDomArcs[ci.ColumnName].Add("Total");
                                    }
                                }
                            }
                            // As in the vertical branch, a column in a layout with typed members
                            // is not passed to the untyped loop.
                            continue;
                        }

                        // The untyped loop adds exactly one value per dimension for this column: a
                        // label, an element id, or "Total".
                        foreach (ColumnInfo ci in dims)
                        {
                            if (!shtDomArcs.Keys.Contains(ci.ColumnName))
                            {
                                shtDomArcs.Add(ci.ColumnName, new List<string>());
                            }
                            if (x == null)
                            {
                                shtDomArcs[ci.ColumnName].Add("Total");
                                continue;
                            }
                            var ele = x.Find(me => me.DimHref == ci.ColumnName);
                            if (ele != null)
                            {
                                string arcVal = string.Empty;
                                // Same lookup as the vertical branch: the preferred label of the
                                // arc when one exists, otherwise the standard label role.
                                TaxonomyLoader.PresentationArc arc = _taxonomyUtils.GetPresentationArcsForDomainHref(extendedLinkRole, lytDet.LayoutHycHref, ele.DomHref);
                                if (arc != null)
                                {
                                    if (!isDomainMemberID)
                                    {
                                        arcVal = _taxonomyUtils.GetLabelValue(ele.DomHref, arc.PreferredLabel);
                                    }
                                    else
                                    {
                                        arcVal = (ele.DomHref).ElementId();
                                    }
                                }
                                else
                                {
                                    if (!isDomainMemberID)
                                    {
                                        arcVal = _taxonomyUtils.GetLabelValue(ele.DomHref, "http://www.xbrl.org/2003/role/label");
                                    }
                                    else
                                    {
                                        arcVal = (ele.DomHref).ElementId();
                                    }
                                }
                                shtDomArcs[ci.ColumnName].Add(arcVal);
                            }
                            else
                            {
                                // No element in this column's domain list matches the dimension,
                                // so it is recorded as "Total".
                                shtDomArcs[ci.ColumnName].Add("Total");
                            }
                        }
                        #endregion

                    }
                }
                #endregion
            }
            #endregion
        }
    }
}
