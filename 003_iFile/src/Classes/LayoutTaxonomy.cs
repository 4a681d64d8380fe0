/*
 * Builds and reads an Excel report template that ties taxonomy concepts, dimension members and
 * calculation relationships to worksheet cells. Concepts from the shared tree selection are
 * gathered into a tree of PrimaryElement objects, optionally reordered by presentation arcs, and
 * written down the left concept column with indented labels. Top-side concepts and domain members
 * go into header rows as encoded strings. The FormatTableAcc methods derive one TableCell per
 * concept, restyle every table cell by format type and calculation formula, then put earlier
 * values back. Other methods read the encoded cells back into concepts, domain members and
 * summation arcs; currRow, tableRows and tablePels are shared state between these steps.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using TaxonomyLoader;
using iFile.Project;
using Placeholder = iFile.iFileCore.Classes.Placeholder;

namespace iFile.Classes
{
    /// <summary>
    /// Positions come from the LayoutDetails passed in, and taxonomy lookups (elements, labels,
    /// presentation and calculation arcs) go through one TaxonomyManaging instance per layout.
    /// </summary>
    class LayoutTaxonomy
    {
        /// <summary>
        /// Source of placeholder geometry; the table placeholder and domain positions are read from
        /// it on every call, not only in the constructor.
        /// </summary>
        private LayoutDetails lytDet;
        /// <summary>
        /// Column letter whose cells hold the encoded concept reference for each row of a left
        /// (vertical) layout.
        /// </summary>
        private string lftPrItmCol;
        /// <summary>
        /// Row number whose cells hold the encoded concept reference for each column of a top
        /// (horizontal) layout.
        /// </summary>
        private int topPrItmRow;
        /// <summary>
        /// Column letter that holds the encoded list of domain members for each table row.
        /// </summary>
        private string lftDomCol;
        /// <summary>
        /// Row number that holds the encoded list of domain members for each table column.
        /// </summary>
        private int topDomRow;
        /// <summary>
        /// Write cursor shared by the left-side writers: PutLeftPrimaryHrefOnSheet resets it to the
        /// placeholder's first row and each written element moves it down by one.
        /// </summary>
        private int currRow = 0;
        /// <summary>
        /// TableCell entries built for the current format pass; despite the name it holds column
        /// entries when the top layout is formatted.
        /// </summary>
        private List<TableCell> tableRows;
        /// <summary>
        /// Taxonomy lookup service used for element details, labels and arcs.
        /// </summary>
        private TaxonomyManaging txm;
        /// <summary>
        /// Lets the "add more rows" message appear only once per write pass; reset to true at the
        /// start of each pass.
        /// </summary>
        private bool msgShow = true;
        /// <summary>
        /// Root list of the concept tree being formatted, kept so calculation targets can be
        /// searched across the whole tree, not just the current branch.
        /// </summary>
        private List<PrimaryElement> tablePels;

        /// <summary>
        /// Caches the four header positions once, so later methods build cell addresses by plain
        /// string concatenation, e.g. column "C" and row 5 give "C5".
        /// </summary>
        public LayoutTaxonomy(LayoutDetails lytDet)
        {
            this.lytDet = lytDet;
            lftPrItmCol = lytDet.GetLeftPrimaryCol();
            topPrItmRow = lytDet.GetTopPrimaryRow();
            lftDomCol = lytDet.GetLeftDomainCol();
            topDomRow = lytDet.GetTopDomainRow();
            txm = new TaxonomyManaging();
        }

        /// <summary>
        /// Reads the encoded concept row across the placeholder's columns and the label row,
        /// returning one element per non-empty concept cell in left-to-right order. Empty concept
        /// cells are skipped, so the list can be shorter than the column span.
        /// </summary>
        public List<PrimaryElement> GetTopPrimaryElements(ref Worksheet ws, Placeholder plc)
        {
            List<PrimaryElement> prels = new List<PrimaryElement>();
            // Both reads return 1-based two-dimensional arrays, which is why the value index below
            // starts at 1.
            Array vals = CommonData.ReadAllValues(ws.get_Range(plc.StartCol + topPrItmRow.ToString(), plc.EndCol + topPrItmRow.ToString()));
            Array labVals = CommonData.ReadAllValues(ws.get_Range(plc.StartCol + plc.StartRow, plc.EndCol + plc.EndRow));
            // index is the 1-based array position of the current column, while i is the column's
            // numeric code used to rebuild its letter.
            int index = 1;
            for (int i = plc.StartCol.Asc(); i <= plc.EndCol.Asc(); i++)
            {
                object obval = vals.GetValue(1,index);
                if (obval != null)
                {
                    PrimaryElement prel = new PrimaryElement();
                    // Decodes the cell's combined concept href and label role into the element.
                    prel.SetElHrfLabRol(obval.ToString());
                    prel.Row = topPrItmRow;
                    prel.Column = i.Chr();
                    // The label is taken from the first row of the placeholder range at the same
                    // column position.
                    prel.LabelValue = labVals.GetValue(1, index).ToString();
                    index++;
                    prels.Add(prel);
                }
                else index++;
            }
            return prels;
        }

        /// <summary>
        /// Reads concept references down the left concept column and labels from the placeholder's
        /// first column, then turns the flat row list into a tree using each label cell's indent
        /// level. Returns the flat list unchanged when the placeholder has one row.
        /// </summary>
        public List<PrimaryElement> GetLeftPrimaryElements(ref Worksheet ws, Placeholder plc)
        {
            List<PrimaryElement> prels = new List<PrimaryElement>();
            Array vals = CommonData.ReadAllValues(ws.get_Range(lftPrItmCol + plc.StartRow.ToString(), lftPrItmCol + plc.EndRow.ToString()));
            Array labels = CommonData.ReadAllValues(ws.get_Range(plc.StartCol + plc.StartRow.ToString(), plc.StartCol + plc.EndRow.ToString()));
            int index = 1;
            for (int i = plc.StartRow; i <= plc.EndRow; i++)
            {
                object obval = vals.GetValue(index, 1);
                if (obval != null)
                {
                    PrimaryElement prel = new PrimaryElement();
                    prel.SetElHrfLabRol(obval.ToString());
                    prel.Row = i;
                    prel.Column = lftPrItmCol;
                    // Indent is read cell by cell because the bulk value read carries no
                    // formatting.
                    prel.IndentLevel = Convert.ToInt32(ws.get_Range(plc.StartCol + i.ToString(), Type.Missing).IndentLevel);
                    prel.LabelValue = labels.GetValue(index, 1).ToString();
                    index++;
                    prels.Add(prel);
                }
                else index++;
            }
            if (plc.StartRow == plc.EndRow)
                return prels;
            List<PrimaryElement> newpels = new List<PrimaryElement>();
            // Smallest indent present, or 0 for an empty list; the tree is built level by level
            // from here.
            int indent = prels.Select(p => p.IndentLevel).DefaultIfEmpty(0).Min();
            // Levels are processed in increasing order starting at the smallest indent present,
            // and processing stops when no deeper level has rows.
            List<PrimaryElement> ilPels = prels.FindAll(p => p.IndentLevel == indent);
            while (ilPels != null && ilPels.Count > 0)
            {
                // Rows at indent 0 always become roots; copies are made so the returned tree never
                // shares objects with the flat list.
                if (indent == 0)
                {
                    foreach (PrimaryElement prel in ilPels)
                    {
                        PrimaryElement newp = prel;
                        PrimaryElement npe = new PrimaryElement();
                        npe.Column = newp.Column;
                        npe.ElHref = newp.ElHref;
                        npe.IndentLevel = newp.IndentLevel;
                        npe.LabelRole = newp.LabelRole;
                        npe.Row = newp.Row;
                        npe.LabelValue = newp.LabelValue;
                        newpels.Add(npe);
                    }
                }
                else
                {
                    // For deeper levels each row looks for its parent: the nearest row above it
                    // with a smaller indent. Example: rows 5 (indent 0, A), 6 (indent 2, B), 7
                    // (indent 4, C), 8 (indent 2, D) give A as root with children B and D, and C
                    // under B.
                    foreach (PrimaryElement prel in ilPels)
                    {
                        PrimaryElement newp = prel;
                        PrimaryElement npe = new PrimaryElement();
                        npe.Column = newp.Column;
                        npe.ElHref = newp.ElHref;
                        npe.IndentLevel = newp.IndentLevel;
                        npe.LabelRole = newp.LabelRole;
                        npe.Row = newp.Row;
                        npe.LabelValue = newp.LabelValue;

                        PrimaryElement ol = null;
                        // prels is in ascending row order, so the last match kept is the closest
                        // qualifying row above.
                        foreach (PrimaryElement pel in prels)
                        {
                            if (pel.Row < npe.Row && pel.IndentLevel < npe.IndentLevel)
                            {
                                ol = pel;
                            }
                        }
                        if (ol != null)
                        {
                            PrimaryElement fpel = null;
                            // The parent found is a flat-list object, so its copy is located in
                            // the tree being built by href and label role before the child is
                            // attached.
                            for (int i = 0; i < newpels.Count; i++)
                            {
                                PrimaryElement p2 = newpels[i];
                                fpel = FindPrimaryElementByHref(p2, ol.ElHref, ol.LabelRole);
                                if (fpel != null)
                                {
                                    ol = fpel;
                                    break;
                                }
                            }
                            // When no copy matches, ol is still the flat-list entry and the child
                            // is attached to that entry instead.
                            if (ol != null)
                                ol.Children.Add(npe);
                        }
                        else
                            newpels.Add(npe);
                    }
                }
                // Moves to the next larger indent present, or to -1 when none is left; no row has
                // a negative indent, so the following FindAll returns nothing and the loop ends.
                indent = prels.Where(p => p.IndentLevel > indent).Select(p => p.IndentLevel).DefaultIfEmpty(-1).Min();
                ilPels = prels.FindAll(p => p.IndentLevel == indent);
            }
            return newpels;
        }

        /// <summary>
        /// Merges the current tree selection into pelList: each top node becomes a root element if
        /// its concept is not already present, and its descendants are added under their
        /// presentation parents. Rows assigned here are all the starting row;
        /// PutLeftPrimaryHrefOnSheet later assigns the real rows.
        /// </summary>
        public void UpdateLeftPrimaryElementsFromDragTree(ref List<PrimaryElement> pelList, ref Worksheet ws, Placeholder plc)
        {
            currRow = plc.StartRow;
            foreach (TreeNode rtrn in CommonData.SelectedNodes.Nodes)
            {
                // Each node's Tag is expected to hold the PresentationArc the node was built from.
                PresentationArc rprac = rtrn.Tag as PresentationArc;
                if (pelList == null)
                    pelList = new List<PrimaryElement>();
                // Only the root href is compared here, so a root already in the list is reused
                // rather than duplicated, whatever its label role.
                if (pelList.Find(p => p.ElHref == rprac.ToHref) == null)
                {
                    PrimaryElement newp = new PrimaryElement();
                    newp.ElHref = rprac.ToHref;
                    // New roots always get the standard label role.
                    newp.LabelRole = "http://www.xbrl.org/2003/role/label";
                    newp.IndentLevel = 0;
                    newp.Row = currRow;
                    newp.LabelValue = rtrn.Text;
                    pelList.Add(newp);
                }
                if (rtrn.Nodes != null && rtrn.Nodes.Count > 0)
                {
                    foreach (TreeNode chtrn in rtrn.Nodes)
                    {
                        AddLeftPrimaryHrefRecursive(ref pelList, ref ws, ref plc, chtrn);
                    }
                }
            }
        }

        /// <summary>
        /// Adds one tree node under the element that matches its arc's parent href, then recurses
        /// into the node's children. If no parent element is found, the node and its whole subtree
        /// are skipped.
        /// </summary>
        private void AddLeftPrimaryHrefRecursive(ref List<PrimaryElement> pelList, ref Worksheet ws, ref Placeholder plc, TreeNode trn)
        {
            PresentationArc prac = trn.Tag as PresentationArc;
            PrimaryElement prefel = null;
            foreach (PrimaryElement pel in pelList)
            {
                PrimaryElement p = pel;
                // Passing the standard label role lets the parent match on href alone, whatever
                // label role it was stored with.
                prefel = FindPrimaryElementByHref(p, prac.FromHref, "http://www.xbrl.org/2003/role/label");
                if (prefel != null)
                {
                    break;
                }
            }
            if (prefel != null)
            {
                PrimaryElement prelCh = null;
                foreach (PrimaryElement pel in pelList)
                {
                    PrimaryElement p = pel;
                    // Looks for an existing element with the same target href and preferred label
                    // anywhere in the list.
                    prelCh = FindPrimaryElementByHref(p, prac.ToHref, prac.PreferredLabel);
                    if (prelCh != null)
                    {
                        break;
                    }
                }
                // A concept not yet present is always added; one already present is added again
                // only if it is not abstract, so a non-abstract concept can appear twice while
                // abstract headings are not repeated.
                bool isAdd = false;
                if (prelCh == null) isAdd = true;
                else if (prelCh != null)
                {
                    XsdElement xel = txm.GetElementDetailByHref(prelCh.ElHref);
                    if (!xel.IsAbstract) isAdd = true;
                }
                if (isAdd)
                {
                    PrimaryElement prel1 = new PrimaryElement();
                    prel1.ElHref = prac.ToHref;
                    prel1.LabelRole = prac.PreferredLabel;
                    // TreeView levels start at 0 for roots, so a node at level 2 gets indent 2 and
                    // one at level 3 gets indent 4, matching the two-step indents read back by
                    // GetLeftPrimaryElements.
                    prel1.IndentLevel = (trn.Level - 1) * 2;
                    prel1.Row = currRow;
                    prel1.LabelValue = trn.Text;
                    prefel.Children.Add(prel1);
                }
                if (trn.Nodes != null && trn.Nodes.Count > 0)
                {
                    foreach (TreeNode chtrn in trn.Nodes)
                    {
                        AddLeftPrimaryHrefRecursive(ref pelList, ref ws, ref plc, chtrn);
                    }
                }
            }
        }

        /// <summary>
        /// Depth-first search from primaryElement through its children. An empty or standard
        /// preferred label matches on href alone; any other label must also equal the element's
        /// label role. Returns the first match in pre-order, or null.
        /// </summary>
        public PrimaryElement FindPrimaryElementByHref(PrimaryElement primaryElement, string fromHref, string prfLbl)
        {
            try
            {
                if (primaryElement.ElHref == fromHref)
                {
                    if (prfLbl == "" || prfLbl == "http://www.xbrl.org/2003/role/label")
                    {
                        return primaryElement;
                    }
                    else if (primaryElement.LabelRole == prfLbl)
                        return primaryElement;
                }
                if (primaryElement.Children.Count > 0)
                {
                    foreach (PrimaryElement prel in primaryElement.Children)
                    {
                        PrimaryElement retval = FindPrimaryElementByHref(prel, fromHref, prfLbl);
                        if(retval != null)
                        return retval;
                    }
                }
            }
            catch { }
            return null;
        }

        /// <summary>
        /// Reorders el's children to follow the presentation arcs leaving el in the current
        /// extended link, then sorts each reordered child the same way. Does nothing when el has no
        /// children or no arcs are returned.
        /// </summary>
        private void SortElementRecursiveByOrder(ref PrimaryElement el)
        {
            if (el.Children != null && el.Children.Count > 0)
            {
                List<PresentationArc> pacs = txm.GetPresentationArcs(CommonData.ExtLinkName, el.ElHref, el.LabelRole);
                if (pacs != null)
                {
                    List<PrimaryElement> sortedChildren = new List<PrimaryElement>();
                    foreach (PresentationArc prac in pacs)
                    {
                        // The search covers el and its whole subtree, so the element picked for an
                        // arc is the first match in depth-first order.
                        PrimaryElement pel = FindPrimaryElementByHref(el, prac.ToHref, prac.PreferredLabel);
                        if (pel != null)
                        {
                            sortedChildren.Add(pel);
                        }
                    }

                    if (sortedChildren.Count > 0)
                    {
                        // If el has the same concept and role as a child more than once, clones
                        // are inserted so the sorted list keeps that count. Example: two children
                        // for X and one arc to X give one clone at X's position, and i is stepped
                        // past it.
                        for (int i = 0; i < sortedChildren.Count; i++)
                        {
                            var prel = sortedChildren[i];
                            var fel = el.Children.FindAll(p => p.ElHref == prel.ElHref && p.LabelRole == prel.LabelRole);
                            if (fel.Count > 1)
                            {
                                while (fel.Count > 1)
                                {
                                    var pcln = new PrimaryElement();
                                    pcln.Column = prel.Column;
                                    pcln.ElHref = prel.ElHref;
                                    pcln.IndentLevel = prel.IndentLevel;
                                    pcln.LabelRole = prel.LabelRole;
                                    pcln.LabelValue = prel.LabelValue;
                                    pcln.Row = prel.Row;
                                    sortedChildren.Insert(i, pcln);
                                    fel.RemoveAt(0);
                                    i++;
                                }
                            }
                        }

                        // Children with no matching arc are not in sortedChildren, so they are
                        // left out of the new child list.
                        el.Children = sortedChildren;
                        for (int i = 0; i < el.Children.Count; i++)
                        {
                            var chEl = el.Children[i];
                            SortElementRecursiveByOrder(ref chEl);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes the whole tree down the left side: optional sorting, clearing of the concept and
        /// label columns over the placeholder rows, then a depth-first write starting at the first
        /// placeholder row.
        /// </summary>
        public void PutLeftPrimaryHrefOnSheet(ref List<PrimaryElement> preList, ref Worksheet ws, Placeholder plc)
        {
            if (CommonData.DoSorting)
            {
                for (int i = 0; i < preList.Count; i++)
                {
                    var pe = preList[i];
                    SortElementRecursiveByOrder(ref pe);
                }
            }
            // Clearing first removes rows from an earlier, longer tree that the new write would
            // not overwrite.
            ws.get_Range(lftPrItmCol + plc.StartRow.ToString(), lftPrItmCol + plc.EndRow.ToString()).Value2 = "";
            ws.get_Range(plc.StartCol + plc.StartRow.ToString(), plc.StartCol + plc.EndRow.ToString()).Value2 = "";
            currRow = plc.StartRow;
            msgShow = true;
            foreach (PrimaryElement prel in preList)
            {
                PrimaryElement p = prel;
                PutLeftPrimaryElementRecursive(ref p, ref ws, ref plc);
            }
        }

        /// <summary>
        /// Writes one element and its descendants in pre-order, one row each, and records the row
        /// used in prel.Row for later formula building. Once currRow passes the placeholder's last
        /// row, each remaining element and its subtree is skipped.
        /// </summary>
        private void PutLeftPrimaryElementRecursive(ref PrimaryElement prel, ref Worksheet ws, ref Placeholder plc)
        {
            // Example: placeholder rows 10 to 12 and four elements; the fourth finds currRow at 13
            // and triggers the single message.
            if (currRow > plc.EndRow)
            {
                if (msgShow)
                {
                    MessageBox.Show("Please add more rows");
                    msgShow = false;
                }
            }
            else
            {
                Range rng = (Range)ws.get_Range(plc.StartCol + currRow.ToString(), Type.Missing);
                rng.Value2 = prel.LabelValue;
                // The label cell's indent mirrors the element's indent so GetLeftPrimaryElements
                // can rebuild the same tree from the sheet.
                rng.IndentLevel = prel.IndentLevel;
                rng = (Range)ws.get_Range(lftPrItmCol + currRow.ToString(), Type.Missing);
                rng.Value2 = prel.GetElHrfLabRol();
                prel.Row = currRow;
                currRow++;
                if (prel.Children.Count > 0)
                {
                    foreach (PrimaryElement pel in prel.Children)
                    {
                        PrimaryElement p = pel;
                        PutLeftPrimaryElementRecursive(ref p, ref ws, ref plc);
                    }
                }
            }
        }

        /// <summary>
        /// Formats the table for a left layout: snapshot current values, build one TableCell per
        /// concept row, restyle rows (which clears them), then write back snapshot values into
        /// cells that are still empty.
        /// </summary>
        public void FormatTableAccToLeftPrimaryElements(List<PrimaryElement> prel, ref Worksheet ws)
        {
            // The snapshot must be taken before FormatTableRows, because FormatRange clears each
            // cell it formats.
            Array vals = CommonData.ReadAllValues(ws.get_Range(lytDet.TablePlaceholder.StartCol + lytDet.TablePlaceholder.StartRow.ToString(), lytDet.TablePlaceholder.EndCol + lytDet.TablePlaceholder.EndRow.ToString()));
            tableRows = new List<TableCell>();
            tablePels = prel;
            GetTableRowsForElements(prel);
            FormatTableRows(tableRows, ref ws);
            for (int i = lytDet.TablePlaceholder.StartCol.Asc(); i <= lytDet.TablePlaceholder.EndCol.Asc(); i++)
            {
                for (int j = lytDet.TablePlaceholder.StartRow; j <= lytDet.TablePlaceholder.EndRow; j++)
                {
                    string cell = "";
                    try
                    {
                        // Formula gives the cell's formula or constant text, so only cells left
                        // empty after formatting, not those given a new formula, receive their old
                        // value.
                        cell = ws.get_Range(i.Chr() + j.ToString(), Type.Missing).Formula.ToString();
                    }catch{}
                    if (cell == "")
                    {
                        // Converts sheet coordinates to 1-based snapshot indexes. Example: table
                        // starting at C10, cell D12 reads vals[3, 2].
                        object ob = vals.GetValue(j - lytDet.TablePlaceholder.StartRow + 1, i - lytDet.TablePlaceholder.StartCol.Asc()+1);
                        if(ob != null)
                        ws.get_Range(i.Chr() + j.ToString(), Type.Missing).Value2 = ob.ToString();
                    }
                }
            }
        }

        /// <summary>
        /// Same flow as the left-layout version, but TableCell entries are keyed by column and
        /// formulas are built across columns.
        /// </summary>
        public void FormatTableAccToTopPrimaryElements(List<PrimaryElement> topPels, ref Worksheet ws)
        {
            Array vals = CommonData.ReadAllValues(ws.get_Range(lytDet.TablePlaceholder.StartCol + lytDet.TablePlaceholder.StartRow.ToString(), lytDet.TablePlaceholder.EndCol + lytDet.TablePlaceholder.EndRow.ToString()));
            tableRows = new List<TableCell>();
            tablePels = topPels;
            GetTableColumnsForElements(topPels);
            FormatTableColumns(tableRows, ref ws);
            for (int i = lytDet.TablePlaceholder.StartCol.Asc(); i <= lytDet.TablePlaceholder.EndCol.Asc(); i++)
            {
                for (int j = lytDet.TablePlaceholder.StartRow; j <= lytDet.TablePlaceholder.EndRow; j++)
                {
                    string cell = "";
                    try
                    {
                        cell = ws.get_Range(i.Chr() + j.ToString(), Type.Missing).Formula.ToString();
                    }
                    catch { }
                    if (cell == "")
                    {
                        object ob = vals.GetValue(j - lytDet.TablePlaceholder.StartRow + 1, i - lytDet.TablePlaceholder.StartCol.Asc()+1);
                        if (ob != null)
                            ws.get_Range(i.Chr() + j.ToString(), Type.Missing).Value2 = ob.ToString();
                    }
                }
            }
        }

        /// <summary>
        /// Depth-first walk that adds one TableCell per element, keyed by the row recorded when the
        /// tree was written; an exception ends the walk at the level where it occurred.
        /// </summary>
        private void GetTableRowsForElements(List<PrimaryElement> preList)
        {
            try
            {
                TableCell tc;
                foreach (PrimaryElement prel in preList)
                {
                    tc = new TableCell();
                    // The TableCell created above is replaced inside FillTableCellDetails by the
                    // element's own detail.
                    FillTableCellDetails(ref tc, tablePels, prel, true);
                    tc.Row = prel.Row;
                    tableRows.Add(tc);
                    GetTableRowsForElements(prel.Children);
                }
            }
            catch
            {
                //Nothing needed
            }
        }

        /// <summary>
        /// Column counterpart of GetTableRowsForElements, keying each TableCell by the element's
        /// column letter.
        /// </summary>
        private void GetTableColumnsForElements(List<PrimaryElement> topPels)
        {
            try
            {
                TableCell tc;
                foreach (PrimaryElement prel in topPels)
                {
                    tc = new TableCell();
                    FillTableCellDetails(ref tc, tablePels, prel, false);
                    tc.Column = prel.Column;
                    tableRows.Add(tc);
                    GetTableColumnsForElements(prel.Children);
                }
            }
            catch
            {
                //Nothing needed
            }
        }

        /// <summary>
        /// Replaces tc with the element's table cell detail and, for Decimal or Percentage concepts
        /// when calculation is enabled, adds a sum formula built from the concept's calculation
        /// arcs. Targets are searched across the whole tree in topPels; arcs whose target is not in
        /// the tree are left out.
        /// </summary>
        private void FillTableCellDetails(ref TableCell tc, List<PrimaryElement> topPels, PrimaryElement pel, bool isVertical)
        {
            tc = pel.GetTableCellDetail();
            bool ok = false;
            if (tc.TableFormat == "Decimal" || tc.TableFormat == "Percentage")
            {
                ok = true;
            }
            if (ok && CommonData.DoCalculation)
            {
                List<CalculationArc> cals = txm.GetCalculationArcs(CommonData.ExtLinkName, pel.ElHref);
                if (cals != null && cals.Count > 0)
                {
                    string formula = "";
                    foreach (CalculationArc cal in cals)
                    {
                        PrimaryElement fpel = null;
                        foreach (PrimaryElement topPel in topPels)
                        {
                            fpel = PrimaryElement.GetPrimaryElementRecursiveByHref(topPel, cal.ToHref);
                            if (fpel != null)
                            {
                                break;
                            }
                        }
                        if (fpel != null)
                        {
                            if (formula == "")
                            {
                                // The formula holds only weights and the target's row (vertical)
                                // or column (horizontal); FormatRange completes each term with the
                                // cell's own column or row. Example: weights 1 and -1 to rows 11
                                // and 12 give "=1*11+-1*12".
                                if (isVertical)
                                    formula = "=" + cal.Weight + "*" + fpel.Row;
                                else
                                    formula = "=" + cal.Weight + "*" + fpel.Column;
                            }
                            else
                            {
                                if (isVertical)
                                    formula = formula + "+" + cal.Weight + "*" + fpel.Row;
                                else
                                    formula = formula + "+" + cal.Weight + "*" + fpel.Column;
                            }
                        }
                    }
                    if (formula != "")
                        tc.Formula = formula;
                }
            }
        }

        /// <summary>
        /// For each table cell, applies the first TableCell whose row matches; rows with no entry
        /// keep their content and format, apart from the dashed border set on the whole table at
        /// the end.
        /// </summary>
        public void FormatTableRows(List<TableCell> tableRows, ref Worksheet ws)
        {
            for (int i = lytDet.TablePlaceholder.StartCol.Asc(); i <= lytDet.TablePlaceholder.EndCol.Asc(); i++)
            {
                for (int j = lytDet.TablePlaceholder.StartRow; j <= lytDet.TablePlaceholder.EndRow; j++)
                {
                    Range rng = ws.get_Range(i.Chr() + j.ToString(), Type.Missing);
                    TableCell tc1 = null;
                    foreach (TableCell tc in tableRows)
                    {
                        if (tc.Row == j)
                        {
                            tc1 = tc;
                            break;
                        }
                    }
                    if (tc1 != null)
                        FormatRange(tc1, ref rng, true);
                }
            }
            ws.get_Range(lytDet.TablePlaceholder.StartCol + lytDet.TablePlaceholder.StartRow.ToString(), lytDet.TablePlaceholder.EndCol + lytDet.TablePlaceholder.EndRow.ToString()).Borders.LineStyle = XlLineStyle.xlDash;
        }

        /// <summary>
        /// Column counterpart of FormatTableRows: each table cell takes the first TableCell whose
        /// column letter matches.
        /// </summary>
        private void FormatTableColumns(List<TableCell> tableRows, ref Worksheet ws)
        {
            for (int i = lytDet.TablePlaceholder.StartCol.Asc(); i <= lytDet.TablePlaceholder.EndCol.Asc(); i++)
            {
                for (int j = lytDet.TablePlaceholder.StartRow; j <= lytDet.TablePlaceholder.EndRow; j++)
                {
                    Range rng = ws.get_Range(i.Chr() + j.ToString(), Type.Missing);
                    TableCell tc1 = null;
                    foreach (TableCell tc in tableRows)
                    {
                        if (tc.Column == i.Chr())
                        {
                            tc1 = tc;
                            break;
                        }
                    }
                    if (tc1 != null)
                        FormatRange(tc1, ref rng, false);
                }
            }
            ws.get_Range(lytDet.TablePlaceholder.StartCol + lytDet.TablePlaceholder.StartRow.ToString(), lytDet.TablePlaceholder.EndCol + lytDet.TablePlaceholder.EndRow.ToString()).Borders.LineStyle = XlLineStyle.xlDash;
        }

        /// <summary>
        /// Clears the cell, applies style, lock state and validation by the cell's TableFormat,
        /// then writes its formula if it has one. Any exception stops the remaining steps for that
        /// cell and is swallowed.
        /// </summary>
        public void FormatRange(TableCell tc1, ref Range rng, bool isVertical)
        {
            try
            {
                rng.Clear();
                if (tc1.TableFormat == "Abstract")
                {
                    // Locked only takes effect once the sheet is protected.
                    rng.Locked = true;
                    rng.Interior.ColorIndex = 2;
                    rng.Interior.Pattern = XlPattern.xlPatternGray8;
                }
                else if (tc1.TableFormat == "Date")
                {
                    rng.Locked = false;
                    CommentData.AddDateFormatComment(ref rng);
                    // Arabic layouts use justified alignment instead of the direction-specific
                    // one.
                    if (TaxonomyManaging.language == "ar")
                        rng.HorizontalAlignment = XlHAlign.xlHAlignJustify;
                    else
                        rng.HorizontalAlignment = XlHAlign.xlHAlignLeft;
                    rng.Interior.ColorIndex = 2;
                }
                else if (tc1.TableFormat == "Decimal" || tc1.TableFormat == "Percentage")
                {
                    rng.Locked = false;
                    if (tc1.TableFormat == "Percentage") rng.NumberFormat = "0.00%";
                    else if (tc1.TableFormat == "Decimal") rng.NumberFormat = "#,##0.00";
                    if (TaxonomyManaging.language == "ar")
                        rng.HorizontalAlignment = XlHAlign.xlHAlignJustify;
                    else
                        rng.HorizontalAlignment = XlHAlign.xlHAlignRight;
                    rng.Interior.ColorIndex = 2;
                    // The bounds are passed as text and allow only decimal values in that range;
                    // blanks are allowed through IgnoreBlank below.
                    rng.Validation.Add(Microsoft.Office.Interop.Excel.XlDVType.xlValidateDecimal,
                        Microsoft.Office.Interop.Excel.XlDVAlertStyle.xlValidAlertStop,
                        Microsoft.Office.Interop.Excel.XlFormatConditionOperator.xlBetween,
                        "-99999999999999999",
                        "99999999999999999");
                    rng.Validation.IgnoreBlank = true;
                    rng.Validation.InCellDropdown = true;
                    rng.Validation.ErrorTitle = "Input Error";
                    rng.Validation.ErrorMessage = "Please enter a numeric value between -99999999999999999 and 99999999999999999";
                    rng.Validation.ShowError = true;
                    if (tc1.Unit != null)
                    {
                        CommentData.SetUnit(ref rng, tc1.Unit);
                    }
                    if (tc1.Scale != null)
                    {
                        CommentData.SetScale(ref rng, tc1.Scale);
                    }
                }
                else if (tc1.TableFormat == "String")
                {
                    rng.Locked = false;
                    rng.NumberFormat = "General";
                    rng.WrapText = true;
                    rng.HorizontalAlignment = LngLbl.GetHorizontalAlignmentForLanguage(XlHAlign.xlHAlignLeft);
                    rng.Interior.ColorIndex = 2;
                    rng.Interior.Pattern = XlPattern.xlPatternLightHorizontal;
                    rng.Interior.PatternColorIndex = 15;
                }
                else if (tc1.TableFormat == "List")
                {
                    rng.Locked = false;
                    rng.HorizontalAlignment = LngLbl.GetHorizontalAlignmentForLanguage(XlHAlign.xlHAlignLeft);
                    rng.Interior.ColorIndex = 36;
                    rng.Interior.Pattern = XlPattern.xlPatternLightHorizontal;
                    rng.Interior.PatternColorIndex = 15;
                    rng.NumberFormat = "General";
                    rng.WrapText = true;
                    // Enumeration values become a comma-separated list source, so a value
                    // containing a comma would split into two entries.
                    string v = string.Join(",", tc1.EnumValue.ToArray());
                    rng.Validation.Add(Microsoft.Office.Interop.Excel.XlDVType.xlValidateList,
                        Microsoft.Office.Interop.Excel.XlDVAlertStyle.xlValidAlertStop,
                        Type.Missing,
                        v,
                        Type.Missing);
                    rng.Validation.IgnoreBlank = true;
                    rng.Validation.InCellDropdown = true;
                    rng.Validation.ErrorTitle = "Input Error";
                    rng.Validation.ErrorMessage = "Please enter a valid value from dropdown";
                    rng.Validation.ShowError = true;
                }
                if (tc1.Formula != null && tc1.Formula != "")
                {
                    string fl = tc1.Formula;
                    // Completes the formula with this cell's position. Vertical example in column
                    // E: "=1*11+-1*12" becomes "=1*E11+-1*E12". Horizontal example in row 20:
                    // "=1*C+-1*D" splits into "=1*C" and "-1*D", each gets 20, giving
                    // "=1*C20+-1*D20".
                    if (isVertical)
                        rng.Value2 = fl.Replace("*", "*" + rng.Column.Chr());
                    else
                    {
                        string[] tstr = fl.Split('+');
                        for (int j = 0; j < tstr.Length; j++)
                        {
                            tstr[j] = tstr[j] + rng.Row;
                        }
                        rng.Value2 = String.Join("+", tstr);
                    }
                    // Computed cells are locked and colored so they stand apart from input cells.
                    rng.Locked = true;
                    rng.Interior.ColorIndex = 37;
                }
                rng.Borders.LineStyle = XlLineStyle.xlDash;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Places the selected tree leaf as a top concept in the given column: its encoded
        /// reference goes into the top concept row and its label into the given row. Only
        /// non-abstract elements of the item substitution group are accepted; a leaf with no Tag
        /// writes nothing.
        /// </summary>
        public void SetTopPrimEl(ref Worksheet ws, Placeholder plc, int row, string column)
        {
            PrimaryElement pel = null;
            TreeNode leafNode = CommonDataSelectedNode.GetLeafNode(CommonData.SelectedNodes);
            if (leafNode.Tag != null)
            {
                PresentationArc prac = leafNode.Tag as PresentationArc;
                XsdElement xel = txm.GetElementDetailByHref(prac.ToHref);
                if (xel != null && !xel.IsAbstract && xel.SubstitutionGroup == "http://www.xbrl.org/2003/instance:item")
                {
                    pel = new PrimaryElement();
                    pel.ElHref = prac.ToHref;
                    pel.Column = column;
                    pel.IndentLevel = leafNode.Level;
                    pel.LabelRole = prac.PreferredLabel;
                    pel.LabelValue = leafNode.Text;
                    pel.Row = row;
                }
                else
                {
                    MessageBox.Show("Selected node is not a primary-element");
                    return;
                }
            }
            if (pel != null)
            {
                ws.get_Range(column + lytDet.GetTopPrimaryRow(), Type.Missing).Value2 = pel.GetElHrfLabRol();
                ws.get_Range(column + row, Type.Missing).Value2 = pel.LabelValue;
            }
        }

        /// <summary>
        /// Adds a domain member to the encoded member list in the top domain row of a column,
        /// rejecting a second member from the same dimension. For a placeholder that is not
        /// horizontal the list starts empty, so the write replaces the cell with this one member.
        /// </summary>
        public void SetTopDomainMem(ref Worksheet ws, Placeholder plc, int row, string column, DomainElement domEl, string nodeLabel)
        {
            List<DomainElement> domEls = new List<DomainElement>();
            if (lytDet.IsPlaceholderHorizontal(plc))
            {
                object val = ws.get_Range(column + lytDet.GetTopDomainRow(), Type.Missing).Value2;
                if (val != null)
                {
                    domEls = DomainElement.GetDomainList(val.ToString());
                }
            }
            //Check whether a domain from the same dimension is already there
            if (domEls.Find(p => p.DimHref == domEl.DimHref) != null)
            {
                MessageBox.Show("Cannot add domains from same dimension again");
                return;
            }
            // Example: a list of two members and a position of 5 appends at index 2; a position of
            // 0 puts the new member first.
            int ps = lytDet.GetCurrentDomainPosition(plc);
            // The member is inserted at the placeholder's current domain position, or appended
            // when that position lies past the end of the list read above.
            domEls.Insert(Math.Min(ps, domEls.Count), domEl);
            ws.get_Range(column + lytDet.GetTopDomainRow(), Type.Missing).Value2 = DomainElement.GetDomainString(domEls);
            ws.get_Range(column + plc.StartRow, Type.Missing).Value2 = nodeLabel;
        }

        /// <summary>
        /// Row counterpart of SetTopDomainMem: the list is read from the left domain column of the
        /// given row and the label goes into the placeholder's first column on that row.
        /// </summary>
        public void SetLeftDomainMem(ref Worksheet ws, Placeholder plc, int row, string column, DomainElement domEl, string nodeLabel)
        {
            List<DomainElement> domEls = new List<DomainElement>();
            if (lytDet.IsPlaceholderVertical(plc))
            {
                object val = ws.get_Range(lytDet.GetLeftDomainCol() + row, Type.Missing).Value2;
                if (val != null)
                {
                    domEls = DomainElement.GetDomainList(val.ToString());
                }
            }
            //Check whether a domain from the same dimension is already there
            if (domEls.Find(p => p.DimHref == domEl.DimHref) != null)
            {
                MessageBox.Show("Cannot add domains from same dimension again");
                return;
            }
            int ps = lytDet.GetCurrentDomainPosition(plc);
            domEls.Insert(Math.Min(ps, domEls.Count), domEl);
            ws.get_Range(lytDet.GetLeftDomainCol() + row, Type.Missing).Value2 = DomainElement.GetDomainString(domEls);
            ws.get_Range(plc.StartCol + row, Type.Missing).Value2 = nodeLabel;
        }

        /// <summary>
        /// Turns the placeholder into a list-validated input for a dimension: collects every domain
        /// member below the selected dimension, fills a list source, clears the cells and writes
        /// the dimension and member encodings into the header rows. Leaves without a Tag or that
        /// are not dimension items are ignored.
        /// </summary>
        public void SetDynamicDomain(ref Worksheet ws, Placeholder plc, int row, string column)
        {
            TreeNode leafNode = CommonDataSelectedNode.GetLeafNode(CommonData.SelectedNodes);
            if (leafNode.Tag == null) return;
            PresentationArc prac = leafNode.Tag as PresentationArc;
            XsdElement xel = txm.GetElementDetailByHref(prac.ToHref);
            if (xel.SubstitutionGroup != "http://xbrl.org/2005/xbrldt:dimensionItem") return;
            List<string> DomainElHrefs = new List<string>();
            List<string> DomainLabels = new List<string>();

            // Members are gathered from the grandchildren of the dimension arc onward, so its
            // direct children are not themselves offered.
            foreach (PresentationArc prac1 in prac.Children)
            {
                foreach (PresentationArc prac2 in prac1.Children)
                {
                    FillDomainElHrefLabelRecursive(ref DomainElHrefs, ref DomainLabels, prac2);
                }
            }
            // SetListItems produces the list source text, used below as a formula reference by
            // prefixing "=".
            string val = SetPlaceholders.SetListItems(DomainLabels);
            Range cr = (Range)ws.get_Range(plc.StartCol + plc.StartRow, plc.EndCol + plc.EndRow);
            // Any existing validation is removed first, since Excel does not allow adding a second
            // validation to the same cells.
            cr.Validation.Delete();
            cr.Validation.Add(
                    Microsoft.Office.Interop.Excel.XlDVType.xlValidateList,
                    Type.Missing,
                    Microsoft.Office.Interop.Excel.XlFormatConditionOperator.xlBetween,
                    "=" + val,
                    Type.Missing
                    );
            cr.Value2 = "";
            // The top concept row of the first column stores the arc's parent and the dimension
            // joined by the dimension-domain separator.
            ws.get_Range(plc.StartCol + topPrItmRow, Type.Missing).Value2 = prac.FromHref + DomainElement.S_HycDimDom + prac.ToHref;

            string dim = "";
            // Builds the top domain row text as href-label pairs joined by the list separator, in
            // the same order as the list source.
            for (int i = 0; i < DomainLabels.Count; i++)
            {
                if (i > 0)
                {
                    dim += DomainElement.S_DimCom;
                }
                dim += DomainElHrefs[i] + DomainElement.S_HycDimDom + DomainLabels[i];
            }
            ws.get_Range(plc.StartCol + topDomRow, Type.Missing).Value2 = dim;
            // The dimension's label and a usage note are put in the cell just above the
            // placeholder.
            ws.get_Range(plc.StartCol + (plc.StartRow - 1), Type.Missing).Value2 = leafNode.Text;
            ws.get_Range(plc.StartCol + (plc.StartRow - 1), Type.Missing).ClearComments();
            ws.get_Range(plc.StartCol + (plc.StartRow - 1), Type.Missing).AddComment(
                    "Select value(domain-member) from list" + Environment.NewLine +
                    "Right-Click on the cell to add more rows"
                );
        }

        /// <summary>
        /// Pre-order walk that appends each member's href and label at the same time, keeping the
        /// two lists aligned by index.
        /// </summary>
        private void FillDomainElHrefLabelRecursive(ref List<string> DomainElHrefs, ref List<string> DomainLabels, PresentationArc prac2)
        {
            DomainElHrefs.Add(prac2.ToHref);
            DomainLabels.Add(txm.GetLabelValue(prac2.ToHref, prac2.PreferredLabel));
            foreach (PresentationArc prac3 in prac2.Children)
            {
                FillDomainElHrefLabelRecursive(ref DomainElHrefs, ref DomainLabels, prac3);
            }
        }

        /// <summary>
        /// Like SetDynamicDomain for free-text members: it records the dimension and heading but
        /// adds no list validation, so the user types the member.
        /// </summary>
        public void SetExtensibleDomain(ref Worksheet ws, Placeholder plc, int row, string column)
        {
            TreeNode leafNode = CommonDataSelectedNode.GetLeafNode(CommonData.SelectedNodes);
            if (leafNode.Tag == null) return;
            PresentationArc prac = leafNode.Tag as PresentationArc;
            XsdElement xel = txm.GetElementDetailByHref(prac.ToHref);
            if (xel.SubstitutionGroup != "http://xbrl.org/2005/xbrldt:dimensionItem") return;
            ws.get_Range(plc.StartCol + topPrItmRow, Type.Missing).Value2 = prac.FromHref + DomainElement.S_HycDimDom + prac.ToHref;
            ws.get_Range(plc.StartCol + (plc.StartRow - 1), Type.Missing).Value2 = leafNode.Text;
            ws.get_Range(plc.StartCol + (plc.StartRow - 1), Type.Missing).ClearComments();
            ws.get_Range(plc.StartCol + (plc.StartRow - 1), Type.Missing).AddComment(
                     "Type the value(domain-member)" + Environment.NewLine +
                    "Right-Click on the cell to add more rows"
                );
        }

        /// <summary>
        /// Reads the left domain column over the table rows and returns each parsed domain member
        /// once, using the element's own equality for duplicates.
        /// </summary>
        public List<DomainElement> GetLeftDomainElements(ref Worksheet curWs, ref List<DomainElement> extDims)
        {
            List<DomainElement> domEls = new List<DomainElement>();
            Array vals = CommonData.ReadAllValues(curWs.get_Range(lftDomCol + lytDet.TablePlaceholder.StartRow.ToString(), lftDomCol + lytDet.TablePlaceholder.EndRow.ToString()));
            if (vals != null)
            {
                // The range is one column wide, so Length equals the row count and i walks the
                // rows.
                for (int i = 1; i <= vals.Length; i++)
                {
                    if (vals.GetValue(i, 1) != null)
                    {
                        List<DomainElement> lftDomEls = DomainElement.GetDomainList(vals.GetValue(i, 1).ToString());
                        foreach (DomainElement dmel in lftDomEls)
                        {
                            if (!domEls.Contains(dmel))
                                domEls.Add(dmel);
                        }
                    }
                }
            }
            return domEls;
        }

        /// <summary>
        /// Reads the top domain row across the table columns and returns each parsed member once;
        /// the range is one row high, so i walks the columns.
        /// </summary>
        public List<DomainElement> GetTopDomainElements(ref Worksheet curWs)
        {
            List<DomainElement> domEls = new List<DomainElement>();
            Array vals = CommonData.ReadAllValues(curWs.get_Range(lytDet.TablePlaceholder.StartCol + topDomRow, lytDet.TablePlaceholder.EndCol + topDomRow));
            if (vals != null)
            {
                for (int i = 1; i <= vals.Length; i++)
                {
                    if (vals.GetValue(1, i) != null)
                    {
                        List<DomainElement> topDomEls = DomainElement.GetDomainList(vals.GetValue(1, i).ToString());
                        foreach (DomainElement dmel in topDomEls)
                        {
                            if (!domEls.Contains(dmel))
                                domEls.Add(dmel);
                        }
                    }
                }
            }
            return domEls;
        }

        /// <summary>
        /// Rebuilds summation arcs from the table's calculation cells, reading along columns or
        /// rows according to the concept placeholder's direction. Arcs for each parent are numbered
        /// from 1 in the order kept. On any exception the message is shown and the arcs built so
        /// far are returned.
        /// </summary>
        public List<CalculationArc> GetCalculationArcs(ref Worksheet curWs, bool toGetAll)
        {
            List<CalculationArc> calArcList = new List<CalculationArc>();
            try
            {
                Placeholder plc = lytDet.GetPrecedencePlaceholder("#PRIM#");
                if (lytDet.IsPlaceholderHorizontal(plc))
                {
                    // Horizontal layout: each table column with a concept in the top row is a
                    // possible parent, and its calculation terms come from the table's first cell
                    // in that column.
                    for (int j = lytDet.TablePlaceholder.StartCol.Asc(); j <= lytDet.TablePlaceholder.EndCol.Asc(); j++)
                    {
                        object prOb = curWs.get_Range(j.Chr() + topPrItmRow.ToString(), Type.Missing).Value2;
                        if (prOb == null) continue;
                        List<CalcCell> cals = CalcCell.GetCalculationCells(curWs.get_Range(j.Chr() + lytDet.TablePlaceholder.StartRow.ToString(), Type.Missing));
                        if (cals == null || cals.Count == 0)
                        {
                            continue;
                        }
                        PrimaryElement prim = new PrimaryElement();
                        prim.SetElHrfLabRol(prOb.ToString());
                        int order = 1;
                        foreach (CalcCell cal in cals)
                        {
                            CalcCell ccel = cal;
                            // The child concept is read from the top concept row of the column the
                            // term refers to.
                            object chOb = curWs.get_Range(ccel.Column + topPrItmRow.ToString(), Type.Missing).Value2;
                            bool valFound = false;
                            // Scans the child's column for any value; this decides whether the
                            // child is kept when only arcs with data are requested.
                            for (int i = lytDet.TablePlaceholder.StartRow; i <= lytDet.TablePlaceholder.EndRow; i++)
                            {
                                object ob = curWs.get_Range(ccel.Column + i, Type.Missing).Value2;
                                if (ob != null)
                                {
                                    valFound = true; break;
                                }
                            }
                            // A child with no concept cell is skipped. Unless every arc is
                            // requested, so is one with no value in any cell of its column or row.
                            if (chOb == null) continue;
                            if (!toGetAll)
                            {
                                if (chOb == null || !valFound)
                                {
                                    continue;
                                }
                            }

                            PrimaryElement chld = new PrimaryElement();
                            chld.SetElHrfLabRol(chOb.ToString());

                            CalculationArc calArc = new CalculationArc();
                            calArc.FromHref = prim.ElHref;
                            calArc.FromLabel = prim.ElHref.GetLocatorLabelFromHref();
                            calArc.ToHref = chld.ElHref;
                            calArc.ToLabel = chld.ElHref.GetLocatorLabelFromHref();
                            calArc.Weight = cal.Multiplier;
                            calArc.ArcRole = "http://www.xbrl.org/2003/arcrole/summation-item";
                            // Order is raised only for arcs actually added, so kept arcs are
                            // numbered 1, 2, 3 with no gaps.
                            calArc.Order = order++;
                            calArcList.Add(calArc);
                        }
                    }
                }
                else if (lytDet.IsPlaceholderVertical(plc))
                {
                    // Vertical layout: each table row with a concept in the left concept column is
                    // a possible parent, with terms taken from that row's first table cell and
                    // children read from the left concept column.
                    for (int j = lytDet.TablePlaceholder.StartRow; j <= lytDet.TablePlaceholder.EndRow; j++)
                    {
                        object prOb = curWs.get_Range(lftPrItmCol + j, Type.Missing).Value2;
                        if (prOb == null) continue;
                        List<CalcCell> cals = CalcCell.GetCalculationCells(curWs.get_Range(lytDet.TablePlaceholder.StartCol + j, Type.Missing));
                        if (cals == null || cals.Count == 0)
                        {
                            continue;
                        }
                        PrimaryElement prim = new PrimaryElement();
                        prim.SetElHrfLabRol(prOb.ToString());
                        int order = 1;
                        foreach (CalcCell cal in cals)
                        {
                            CalcCell ccel = cal;
                            object chOb = curWs.get_Range(lftPrItmCol + ccel.Row.ToString(), Type.Missing).Value2;
                            bool valFound = false;
                            // Scans the child's row across the table columns for any value.
                            for (int i = lytDet.TablePlaceholder.StartCol.Asc(); i <= lytDet.TablePlaceholder.EndCol.Asc(); i++)
                            {
                                object ob = curWs.get_Range(i.Chr() + ccel.Row.ToString(), Type.Missing).Value2;
                                if (ob != null)
                                {
                                    valFound = true;
                                    break;
                                }
                            }
                            if (chOb == null) continue;
                            if (!toGetAll)
                            {
                                if (chOb == null || !valFound)
                                {
                                    continue;
                                }
                            }
                            PrimaryElement chld = new PrimaryElement();
                            chld.SetElHrfLabRol(chOb.ToString());

                            CalculationArc calArc = new CalculationArc();
                            calArc.FromHref = prim.ElHref;
                            calArc.FromLabel = prim.ElHref.GetLocatorLabelFromHref();
                            calArc.ToHref = chld.ElHref;
                            calArc.ToLabel = chld.ElHref.GetLocatorLabelFromHref();
                            calArc.Weight = cal.Multiplier;
                            calArc.ArcRole = "http://www.xbrl.org/2003/arcrole/summation-item";
                            calArc.Order = order++;
                            calArcList.Add(calArc);
                        }

                    }
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.ToString());
            }
            return calArcList;
        }

        //Find the root parent of for current carc
        public void FindCalculationArcFor(CalculationArc carc, string findHref, ref List<string> allCalcPar, List<CalculationArc> calArcList)
        {
            // Collects ancestors: when carc points at findHref, its parent is recorded and every
            // arc is checked again with that parent as the new target. Example: arcs A→B and B→C
            // with carc B→C and findHref C give B, then A.
            if (carc.ToHref == findHref)
            {
                allCalcPar.Add(carc.FromHref);
                foreach (CalculationArc ncarc in calArcList)
                {
                    FindCalculationArcFor(ncarc, carc.FromHref, ref allCalcPar, calArcList);
                }
            }
        }
    }
}
