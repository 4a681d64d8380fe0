/*
 * Recomputes domain-member values on one worksheet of the open workbook and writes them back into
 * its cells. AutoCalculateDomainValue loads the sheet's details and flat definition arcs, then
 * picks a fallback domain member from the first dimension-item arc that has children. It then
 * walks every layout on the sheet. For each line of cells in the table placeholder (a row when the
 * Monetary placeholder is vertical, a column otherwise), it builds AutoCalculateDomain entries
 * holding each cell's domain member and current value. ManipulateTreeValue then sets each entry's
 * value and reported flag, and reported entries in unlocked cells are written to the sheet.
 */
using iFile.iFileCore.Classes;
using Microsoft.Vbe.Interop;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using TaxonomyLoader;
using TXTextControl;
using ExcelVB = Microsoft.Office.Interop.Excel;
#pragma warning disable CS0219
#pragma warning disable CS0168

namespace iFile.iFileCore.Classes
{
    partial class DimDomBL
    {
        /// <summary>
        /// The sheet is looked up by sheetName both through GetSheetDetails and in
        /// CommonData._WORKBOOK, so the layouts read and the cells written belong to the same named
        /// sheet.
        /// </summary>
        public void AutoCalculateDomainValue(string sheetName)
        {
            // Any exception ends the whole run and its message is shown. Cells already written for
            // earlier rows or layouts stay written.
            try
            {
                SheetEditorBL sheetobj;
                SheetDetails sheetObj;
                ExcelVB.Worksheet wsObj;
                TaxonomyManaging tmobj;
                List<DefinitionArc> defArcCol;
                DefinitionArc definitionArcByItemRH;
                List<ErrorsToDisplay> listError;
                AutoCalculateDomainValues autoCalDObj = new AutoCalculateDomainValues();

                sheetobj = new SheetEditorBL();
                sheetObj = sheetobj.GetSheetDetails(sheetName, true, true);
                wsObj = CommonData._WORKBOOK.Worksheets[sheetName] as ExcelVB.Worksheet;
                tmobj = new TaxonomyManaging();
                autoCalDObj.autCalDom = new List<AutoCalculateDomain>();
                // The flat arc list serves twice: below, to find the fallback domain member, and
                // later, to look up the arc for each cell's domain member before
                // ManipulateTreeValue runs.
                defArcCol = tmobj.GetFlatDefinitionArcs(sheetObj.ExtendedLink, false);
                definitionArcByItemRH = null;
                listError = null;
                // The global period, unit and scale, plus the typed-axis default line items, are
                // fetched once and passed unchanged to GetLayoutData for every layout.
                DateTime startDate = GetPlaceholderValue.GlobalCurrentStartDate();
                DateTime endDate = GetPlaceholderValue.GlobalCurrentEndDate();
                string unit = GetPlaceholderValue.GlobalUnit();
                string scale = GetPlaceholderValue.GlobalScale();
                List<string> defaultLineItemsin = tmobj.GetTypedAxisDefaultLineItems();

                // Only the first arc counts whose target element is in the xbrldt dimensionItem
                // substitution group and has at least one child; its first child's ToHref becomes
                // the domain member for cells that have no default domain element.
                foreach (DefinitionArc dArc in defArcCol)
                {
                    XsdElement eleDetail = tmobj.GetElementDetailByHref(dArc.ToHref);
                    if (eleDetail.SubstitutionGroup == "http://xbrl.org/2005/xbrldt:dimensionItem" &&
                        dArc.Children != null && dArc.Children.Count > 0)
                    {
                        {
                            definitionArcByItemRH = dArc.Children[0];
                            break;
                        }
                    }
                }

                foreach (LayoutDetails layoutDetail in sheetObj.Layouts)
                {
                    // Layout cell data for this layout, with dates formatted as yyyy-MM-dd; each
                    // entry's RowNo and ColName are matched against sheet positions in the loops
                    // below.
                    List<LayoutCellProperties> layoutDetails = LayoutData.GetLayoutData(wsObj, layoutDetail, startDate, endDate, unit, scale, defaultLineItemsin, ref listError, "yyyy-MM-dd", false, null);

                    // The Monetary placeholder's orientation decides the grouping: the vertical
                    // branch treats each sheet row as one calculation, and the else branch treats
                    // each column as one.
                    Placeholder placeholder = layoutDetail.Placeholders.Find(i => i.Name == "Monetary");

                    #region Vertical Placeholder
                    if (layoutDetail.IsPlaceholderVertical(placeholder))
                    {
                        // Example: with StartRow 5, EndRow 6 and columns B to D, row 5 gathers the
                        // entries for B5, C5 and D5 that have layout cells. If B5 holds 10 and C5
                        // is empty, B5 becomes Value 10 with IsReported true, and C5 gets
                        // IsReported false.
                        for (int row = layoutDetail.TablePlaceholder.StartRow; row <= layoutDetail.TablePlaceholder.EndRow; row++)
                        {
                            // A fresh list for each row keeps one row's entries out of the next
                            // row's calculation.
                            autoCalDObj.autCalDom = new List<AutoCalculateDomain>();
                            for (int col = layoutDetail.TablePlaceholder.StartCol.Asc(); col <= layoutDetail.TablePlaceholder.EndCol.Asc(); col++)
                            {
                                foreach (LayoutCellProperties lcp in layoutDetails)
                                {
                                    // At most one layout cell is used per position, because the
                                    // break after Add stops at the first match. Positions with no
                                    // matching layout cell get no entry at all.
                                    if (lcp.RowNo == row && lcp.ColName == col.Chr())
                                    {
                                        AutoCalculateDomain autCalObj = new AutoCalculateDomain();
                                        autCalObj.RowNo = row;
                                        autCalObj.ColName = col.Chr();
                                        List<DomainElement> domains = null;
                                        if (lcp.DomainElements != null)
                                        { 
                                            // When several domain elements are marked default, the
                                            // first one in the list supplies the domain member.
                                            domains = lcp.DomainElements.FindAll(i => i.IsDefault == true);
                                        }
                                        if (domains != null && domains.Count > 0)
                                        {
                                            autCalObj.DomainMember = domains[0].DomHref;
                                        }
                                        else
                                        {
                                            autCalObj.DomainMember = definitionArcByItemRH.ToHref;
                                        }
                                        if (!string.IsNullOrEmpty(Convert.ToString(wsObj.Range[col.Chr() + row].Value2)))
                                        {
                                            autCalObj.Value = Convert.ToDouble(wsObj.Range[col.Chr() + row].Value2);
                                            autCalObj.IsReported = true;
                                        }
                                        else
                                        {
                                            autCalObj.IsReported = false;
                                        }
                                        autoCalDObj.autCalDom.Add(autCalObj);
                                        break;
                                    }
                                }
                            }
                            // Entries are handled in list order, and each result is stored before
                            // the next call. ManipulateTreeValue receives the whole list by ref,
                            // so it sees the values already recomputed for earlier entries. The
                            // arc passed in is the first whose ToHref equals the entry's domain
                            // member, or null if none does.
                            for (int k = 0; k < autoCalDObj.autCalDom.Count; k++)
                            {
                                bool isReported = false;
                                DefinitionArc dArc = defArcCol.Find(i => i.ToHref == autoCalDObj.autCalDom[k].DomainMember);
                                autoCalDObj.autCalDom[k].Value = ManipulateTreeValue(dArc, ref autoCalDObj.autCalDom, ref isReported);
                                autoCalDObj.autCalDom[k].IsReported = isReported;
                            }
                            for (int i = 0; i < autoCalDObj.autCalDom.Count; i++)
                            {
                                // Locked cells are never written. An unlocked cell whose entry is
                                // unreported after recomputation keeps whatever it held before.
                                if (!Convert.ToBoolean(wsObj.Range[autoCalDObj.autCalDom[i].ColName + autoCalDObj.autCalDom[i].RowNo].Locked))
                                {
                                    if (autoCalDObj.autCalDom[i].IsReported)
                                    {
                                        wsObj.Range[autoCalDObj.autCalDom[i].ColName + autoCalDObj.autCalDom[i].RowNo].Value2 = autoCalDObj.autCalDom[i].Value;
                                    }
                                }
                            }
                        }
                    }
                        #endregion
                        #region Horizonatal Placeholder
                    else
                    {
                        // Same steps as the vertical branch with the axes swapped. Despite its
                        // name, row walks the placeholder's columns, from the Asc() value of
                        // StartCol to that of EndCol, while col walks StartRow to EndRow, so each
                        // list holds one column's cells.
                        for (int row = layoutDetail.TablePlaceholder.StartCol.Asc(); row <= layoutDetail.TablePlaceholder.EndCol.Asc(); row++)
                        {
                            autoCalDObj.autCalDom = new List<AutoCalculateDomain>();
                            for (int col = layoutDetail.TablePlaceholder.StartRow; col <= layoutDetail.TablePlaceholder.EndRow; col++)
                            {
                                foreach (LayoutCellProperties lcp in layoutDetails)
                                {
                                    // The layout cell is matched with RowNo against col and
                                    // ColName against row.Chr(), consistent with the swapped loop
                                    // roles above.
                                    if (lcp.RowNo == col && lcp.ColName == row.Chr())
                                    {
                                        AutoCalculateDomain autCalObj = new AutoCalculateDomain();
                                        autCalObj.RowNo = col;
                                        autCalObj.ColName = row.Chr();
                                        List<DomainElement> domains = null;
                                        if (lcp.DomainElements != null)
                                        {
                                            domains = lcp.DomainElements.FindAll(i => i.IsDefault == true);
                                        }
                                        if (domains != null && domains.Count > 0)
                                        {
                                            autCalObj.DomainMember = domains[0].DomHref;
                                        }
                                        else
                                        {
                                            autCalObj.DomainMember = definitionArcByItemRH.ToHref;
                                        }
                                        // The address is built as row.Chr() followed by col, the
                                        // same column-then-row order used when the entry's ColName
                                        // and RowNo are written back below.
                                        if (!string.IsNullOrEmpty(Convert.ToString(wsObj.Range[row.Chr() + col].Value2)))
                                        {
                                            autCalObj.Value = Convert.ToDouble(wsObj.Range[row.Chr() + col].Value2);
                                            autCalObj.IsReported = true;
                                        }
                                        else
                                        {
                                            autCalObj.IsReported = false;
                                        }
                                        autoCalDObj.autCalDom.Add(autCalObj);
                                        break;
                                    }
                                }
                            }
                            for (int k = 0; k < autoCalDObj.autCalDom.Count; k++)
                            {
                                bool isReported = false;
                                DefinitionArc dArc = defArcCol.Find(i => i.ToHref == autoCalDObj.autCalDom[k].DomainMember);
                                autoCalDObj.autCalDom[k].Value = ManipulateTreeValue(dArc, ref autoCalDObj.autCalDom, ref isReported);
                                autoCalDObj.autCalDom[k].IsReported = isReported;
                            }
                            // The write-back rule matches the vertical branch: only entries that
                            // are reported after recomputation and sit in unlocked cells change
                            // the sheet.
                            for (int i = 0; i < autoCalDObj.autCalDom.Count; i++)
                            {
                                if (!Convert.ToBoolean(wsObj.Range[autoCalDObj.autCalDom[i].ColName + autoCalDObj.autCalDom[i].RowNo].Locked))
                                {
                                    if (autoCalDObj.autCalDom[i].IsReported)
                                    {
                                        wsObj.Range[autoCalDObj.autCalDom[i].ColName + autoCalDObj.autCalDom[i].RowNo].Value2 = autoCalDObj.autCalDom[i].Value;
                                    }
                                }
                            }
                        }
                    }
                    #endregion
                }
            }
            catch (Exception x)
            {
                // Only the exception message is shown. Nothing written before the failure is
                // undone, and the method returns normally to its caller.
                System.Windows.Forms.MessageBox.Show(x.Message);
            }
        }
    }
}
