/*
 * Reads an Excel worksheet described by a LayoutDetails and turns its cells into taxonomy objects:
 * primary elements from the label row above a placeholder and the label column beside it, domain
 * elements from the domain row and column, and summation-item calculation arcs from calculation
 * cells in the table. The constructor caches the label and domain positions once, and each reader
 * combines them with a placeholder's start and end bounds to build range addresses such as "C" + 5
 * → "C5". Cell text is parsed by PrimaryElement.SetElHrfLabRol or DomainElement.GetDomainList, and
 * blank labels fall back to the taxonomy label supplied by TaxonomyManaging. Left primary elements
 * are nested into a tree by their Excel indent level, and FindPrimaryElementByHref is the
 * depth-first lookup shared by tree building and presentation ordering.
 */
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using TaxonomyLoader;
using iFile.iFileCustom.Utility;

namespace iFile.iFileCore.Classes
{
    /// <summary>
    /// Keeps no worksheet; every reader takes the Worksheet by ref and reads it when called, so
    /// each result reflects the sheet at that moment.
    /// </summary>
    class LayoutTaxonomy
    {
        /// <summary>
        /// Prefix marker: a left label whose value starts with it gets one extra indent level, but
        /// only if it is already indented.
        /// </summary>
        public const string AsterikSpace = "*";
        LayoutDetails lytDet;
        /// <summary>
        /// Label column for left primary items and label row for top ones. Both are copied in the
        /// constructor, so later changes to the LayoutDetails are not seen here.
        /// </summary>
        string lftPrItmCol;
        int topPrItmRow;

        /// <summary>
        /// Column and row that hold the dimension/domain text, used by the domain readers.
        /// </summary>
        string lftDomCol;
        int topDomRow;
        /// <summary>
        /// Supplies standard labels, element details and presentation arcs.
        /// </summary>
        TaxonomyManaging txm;
        /// <summary>
        /// Row given to elements created by AddLeftPrimaryHrefRecursive; it starts at 0.
        /// </summary>
        int currRow = 0;
        public LayoutTaxonomy(LayoutDetails lytDet)
        {
            this.lytDet = lytDet;
            lftPrItmCol = lytDet.GetLeftPrimaryCol();
            topPrItmRow = lytDet.GetTopPrimaryRow();
            lftDomCol = lytDet.GetLeftDomainCol();
            topDomRow = lytDet.GetTopDomainRow();
            txm = new TaxonomyManaging();
        }
        public List<PrimaryElement> GetTopPrimaryElements(ref Worksheet ws, Placeholder plc)
        {
            List<PrimaryElement> returnValue = new List<PrimaryElement>();
            // Labels come from the one top label row across the placeholder's columns. Values come
            // from the placeholder block, but only its first row is indexed below.
            Array topLabels = CommonData.ReadAllValues(ws.Range[plc.StartCol + topPrItmRow, plc.EndCol + topPrItmRow]);
            Array topValues = CommonData.ReadAllValues(ws.Range[plc.StartCol + plc.StartRow, plc.EndCol + plc.EndRow]);
            // 1-based offset into both arrays. It advances on every column, whether or not it is
            // labelled, so it stays aligned with i.
            int aryCnt = 1;
            // Walks from the Asc value of StartCol to that of EndCol and turns each value back
            // into a column with Chr.
            for (int i = plc.StartCol.Asc(); i <= plc.EndCol.Asc(); i+=1)
            {
                var hrefObj = topLabels.GetValue(1, aryCnt);
                if (hrefObj != null)
                {
                    PrimaryElement pel = new PrimaryElement();
                    // Fills ElHref, which later lookups match on, from the label cell text.
                    pel.SetElHrfLabRol(hrefObj.ToString());
                    pel.Row = topPrItmRow;
                    pel.Column = i.Chr();
                    var valObj = topValues.GetValue(1, aryCnt);
                    // An empty value cell leaves LabelValue unset.
                    if (valObj != null)
                    {
                        pel.LabelValue = topValues.GetValue(1, aryCnt).ToString();
                    }
                    aryCnt+=1;
                    returnValue.Add(pel);
                }
                else
                {
                    aryCnt += 1;
                }
            }
            return returnValue;
        }
        public List<PrimaryElement> GetLeftPrimaryElements(ref Worksheet ws, Placeholder plc)
        {
            List<PrimaryElement> returnValue = new List<PrimaryElement>();
            // Labels come from the left label column for the placeholder rows, and values from the
            // placeholder's first column on the same rows.
            Array topLabels = CommonData.ReadAllValues(ws.Range[lftPrItmCol + plc.StartRow, lftPrItmCol + plc.EndRow]);
            Array topValues = CommonData.ReadAllValues(ws.Range[plc.StartCol + plc.StartRow, plc.StartCol + plc.EndRow]);
            int aryCnt = 1;
            for (int i = plc.StartRow; i <= plc.EndRow; i += 1)
            {
                var hrefObj = topLabels.GetValue(aryCnt ,1);
                if (hrefObj != null)
                {
                    PrimaryElement pel = new PrimaryElement();
                    pel.SetElHrfLabRol(hrefObj.ToString());
                    pel.Row = i;
                    pel.Column = lftPrItmCol;
                    // The indent is taken from the value cell in the placeholder's first column,
                    // not from the label cell.
                    pel.IndentLevel = Convert.ToInt32(ws.Range[plc.StartCol + i, System.Type.Missing].IndentLevel);
                    // A blank value cell falls back to the element's standard-role label from the
                    // taxonomy.
                    if (string.IsNullOrEmpty(Convert.ToString(topValues.GetValue(aryCnt, 1))))
                    {
                        pel.LabelValue = txm.GetLabelValue(pel.ElHref, "http://www.xbrl.org/2003/role/label");
                    }
                    else
                    {
                        pel.LabelValue = topValues.GetValue(aryCnt, 1).ToString();
                    }
                    // Example: the value "*Total" at indent 2 becomes indent 3. At indent 0 it
                    // stays 0.
                    if ((pel.LabelValue.StartsWith(LayoutTaxonomy.AsterikSpace)) && pel.IndentLevel > 0)
                    {
                        pel.IndentLevel += 1;
                    }
                    aryCnt+=1;
                    returnValue.Add(pel);
                }
                else
                {
                    aryCnt+=1;
                }
            }
            // A one-row placeholder is returned flat, with no nesting.
            if (plc.StartRow == plc.EndRow)
            {
                return returnValue;
            }
            List<PrimaryElement> hierarchyElements = new List<PrimaryElement>();
            // DefaultIfEmpty keeps Min from throwing when no row had a label. In that case the
            // search below finds nothing and an empty list is returned.
            int indent = returnValue.Select(p => p.IndentLevel).DefaultIfEmpty(0).Min();
            // Levels are visited in increasing order starting at the smallest indent present, and
            // the loop ends when no deeper level has rows.
            var tmpElementList = returnValue.FindAll(delegate(PrimaryElement p) { return p.IndentLevel == indent; });
            while (tmpElementList !=null && tmpElementList.Count > 0)
            {
                // Every element at indent 0 becomes a root.
                if (indent == 0)
                {
                    foreach (var item in tmpElementList)
                    {
                        // Copies start with their own Children, so the tree is built apart from
                        // the flat list.
                        PrimaryElement pel = new PrimaryElement();
                        pel.Column = item.Column;
                        pel.ElHref = item.ElHref;
                        pel.IndentLevel = item.IndentLevel;
                        pel.LabelRole = item.LabelRole;
                        pel.Row = item.Row;
                        pel.LabelValue = item.LabelValue;
                        hierarchyElements.Add(pel);
                    }
                }
                else
                {
                    foreach (var item in tmpElementList)
                    {
                        PrimaryElement pel = new PrimaryElement();
                        pel.Column = item.Column;
                        pel.ElHref = item.ElHref;
                        pel.IndentLevel = item.IndentLevel;
                        pel.LabelRole = item.LabelRole;
                        pel.Row = item.Row;
                        pel.LabelValue = item.LabelValue;
                        PrimaryElement pepNew = null;
                        // returnValue is in row order, so the last hit is the nearest earlier row
                        // with a smaller indent. For example, with rows 10 A(0), 11 B(2), 12 C(4)
                        // and 13 D(2), C gets B and D gets A.
                        foreach (var pep in returnValue)
                        {
                            if (pep.Row < pel.Row && pep.IndentLevel < pel.IndentLevel)
                            {
                                pepNew = pep;
                            }
                        }
                        // With no earlier, shallower row, the element becomes a root. This is how
                        // the first level is rooted when the smallest indent is above 0.
                        if (pepNew != null)
                        {
                            PrimaryElement tmpPren = null;
                            // Finds the parent's copy in the tree. With an empty or standard label
                            // role, the href alone decides, so the first tree element with that
                            // href is used.
                            for (int k = 0; k < hierarchyElements.Count; k++)
                            {
                                var t = hierarchyElements[k];
                                tmpPren =FindPrimaryElementByHref(t, pepNew.ElHref, pepNew.LabelRole);
                                if (tmpPren != null)
                                {
                                    pepNew = tmpPren;
                                    break;
                                }
                            }

                            if (pepNew != null)
                            {
                                pepNew.Children.Add(pel);
                            }
                            
                        }
                        else
                        {
                            hierarchyElements.Add(pel);
                        }
                    }
                }
                // Moves to the next larger indent present. -1 means none is left, and because
                // indent levels read from Excel are not negative, the following search comes back
                // empty and the loop ends.
                indent = returnValue.Where(p => p.IndentLevel > indent).Select(p => p.IndentLevel).DefaultIfEmpty(-1).Min();
                tmpElementList = returnValue.FindAll(delegate(PrimaryElement p) { return p.IndentLevel == indent; });
            }
            return hierarchyElements;
        }
        /// <summary>
        /// Adds the target of the presentation arc in the node's Tag beneath its source element,
        /// wherever that source sits in the pelList trees, and then walks the node's children in
        /// order.
        /// </summary>
        void AddLeftPrimaryHrefRecursive(ref List<PrimaryElement> pelList, ref Worksheet ws,
            ref Placeholder plc, TreeNode trn)
        {
            PresentationArc pa = trn.Tag as TaxonomyLoader.PresentationArc;
            PrimaryElement fromPe = null;
            foreach (PrimaryElement pe in pelList)
            {
                // The standard label role makes any role of FromHref match.
                fromPe = FindPrimaryElementByHref(pe, pa.FromHref, "http://www.xbrl.org/2003/role/label");
                if (fromPe != null)
                {
                    break;
                }
            }
            if (fromPe != null)
            {
                PrimaryElement toPe = null;
                foreach (PrimaryElement pe in pelList)
                {
                    toPe = FindPrimaryElementByHref(pe, pa.ToHref, pa.PreferredLabel);
                    if (toPe != null)
                    {
                        break;
                    }
                }
                // A child is added when the target is not in the tree yet, or when it is present
                // but not abstract. An abstract target that is already there is not repeated.
                bool toCreatePe = false;
                if (toPe == null)
                {
                    toCreatePe = true;
                }
                else
                {
                    if (toPe != null)
                    {
                        XsdElement el = txm.GetElementDetailByHref(toPe.ElHref);
                        if (!el.IsAbstract)
                        {
                            toCreatePe = true;
                        }
                    }
                }
                if (toCreatePe)
                {
                    PrimaryElement tpr = new PrimaryElement();
                    tpr.ElHref = pa.ToHref;
                    tpr.LabelRole = pa.PreferredLabel;
                    // TreeNode.Level is 0 at the root, so level 1 gives indent 0 and level 3 gives
                    // indent 4.
                    tpr.IndentLevel = (trn.Level - 1) * 2;
                    tpr.Row = currRow;
                    tpr.LabelValue = trn.Text;
                    fromPe.Children.Add(tpr);
                }
                // Recursion happens only when the source was found, so a node whose FromHref is
                // absent skips its whole subtree.
                if (trn.Nodes != null && trn.Nodes.Count > 0)
                {
                    foreach (var tn in trn.Nodes)
                    {
                        AddLeftPrimaryHrefRecursive(ref pelList, ref ws, ref plc, (TreeNode)tn);
                    }
                }
            }
        }
        /// <summary>
        /// Depth-first, pre-order search from primaryElement itself through all of its descendants.
        /// It returns the first element with the given href whose label role fits prfLbl, or null.
        /// Any exception during the search also yields null.
        /// </summary>
        public PrimaryElement FindPrimaryElementByHref(PrimaryElement primaryElement, string fromHref,string prfLbl)
        {
            PrimaryElement toRet = null;
            try
            {
                if (primaryElement.ElHref == fromHref)
                {
                    // An empty or standard label role matches any role. Any other role must equal
                    // LabelRole exactly.
                    if (prfLbl == string.Empty || prfLbl == "http://www.xbrl.org/2003/role/label")
                    {
                        toRet = (PrimaryElement)primaryElement;
                        return toRet;
                    }
                    else if (primaryElement.LabelRole ==prfLbl)
                    {
                        toRet = (PrimaryElement)primaryElement; 
                        return toRet;
                    }
                    
                }
                // Children are searched in list order, and the first hit ends the search.
                if (primaryElement.Children.Count > 0)
                {
                    foreach (var item in primaryElement.Children)
                    {
                        PrimaryElement findPelChild = FindPrimaryElementByHref(item, fromHref, prfLbl);
                        if (findPelChild != null)
                        {
                            toRet = findPelChild;
                            break;
                        }
                    }
                }
            }
            catch
            {

            }            
            return toRet;
        }
        /// <summary>
        /// Reorders each element's children to follow the taxonomy's presentation arcs for that
        /// element, then does the same one level down, recursively.
        /// </summary>
        private void SortElementRecursiveByOrder(ref PrimaryElement el)
        {
            if (el.Children != null && el.Children.Count > 0)
            {
                // Arcs are looked up under CommonData.ExtLinkName using el's href and label role.
                var presArcs = txm.GetPresentationArcs(CommonData.ExtLinkName, el.ElHref, el.LabelRole);
                if (presArcs != null)
                {
                    List<PrimaryElement> lstChild = new List<PrimaryElement>();
                    foreach (var item in presArcs)
                    {
                        // The search starts at el itself and covers its whole subtree, so a hit
                        // can be el or a deeper descendant rather than a direct child.
                        PrimaryElement retChild = FindPrimaryElementByHref(el, item.ToHref, item.PreferredLabel);
                        if (retChild!=null)
                        {
                            lstChild.Add(retChild);
                        }
                    }
                    // If no arc matched, the children keep their current order.
                    if (lstChild.Count > 0)
                    {
                        for (int i = 0; i < lstChild.Count;i++)
                        {
                            int tmpOccur = 0;
                            var tmpPrel = lstChild[i];
                            // Example: el.Children holds two entries with href X and role R, and
                            // one arc reaches X. One copy is inserted before X, and i steps past
                            // both, giving [copy, X].
                            tmpOccur = el.Children.FindAll(p => p.ElHref == tmpPrel.ElHref && p.LabelRole == tmpPrel.LabelRole).Count;
                            if (tmpOccur > 1)
                            {
                                while (tmpOccur > 1)
                                {
                                    // Each copy takes the fields of the matched element but gets
                                    // no Children.
                                    PrimaryElement pelNew = new PrimaryElement();
                                    pelNew.Column = tmpPrel.Column;
                                    pelNew.ElHref = tmpPrel.ElHref;
                                    pelNew.IndentLevel = tmpPrel.IndentLevel;
                                    pelNew.LabelRole = tmpPrel.LabelRole;
                                    pelNew.LabelValue = tmpPrel.LabelValue;
                                    pelNew.Row = tmpPrel.Row;
                                    lstChild.Insert(i, pelNew);
                                    tmpOccur--;
                                    i++;
                                }
                            }
                        }
                        // Children that no arc reaches are not carried into the new list.
                        el.Children = lstChild;
                        for (int i = 0; i < el.Children.Count; i++)
                        {
                            PrimaryElement chEl = el.Children[i];
                            SortElementRecursiveByOrder(ref chEl);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Collects the distinct domain elements named in the left domain column across the table
        /// placeholder's rows.
        /// </summary>
        public List<DomainElement> GetLeftDomainElements(ref Worksheet curWs,ref List<DomainElement> extDims)
        {
            List<DomainElement> ret = new List<DomainElement>();
            Array lftDoms = CommonData.ReadAllValues(curWs.Range[lftDomCol + lytDet.TablePlaceholder.StartRow, lftDomCol + lytDet.TablePlaceholder.EndRow]);
            if (lftDoms != null)
            {
                // The range is one column wide, so Length equals the number of rows. Indices are
                // 1-based.
                for (int i = 1; i <= lftDoms.Length; i++)
                {
                    if (lftDoms.GetValue(i, 1) != null)
                    {
                        var lstDEl = DomainElement.GetDomainList(lftDoms.GetValue(i, 1).ToString());
                        foreach (var item in lstDEl)
                        {
                            // Contains skips any item already collected, so each domain element
                            // appears once, in first-seen order.
                            if (!ret.Contains(item))
                            {
                                ret.Add(item);
                            }
                        }
                    }
                }
            }
            return ret;
        }
        /// <summary>
        /// Collects the distinct domain elements named in the top domain row across the table
        /// placeholder's columns, in first-seen order.
        /// </summary>
        public List<DomainElement> GetTopDomainElements(ref Worksheet curWs)
        {
            List<DomainElement> ret = new List<DomainElement>();
            Array topDoms = CommonData.ReadAllValues(curWs.Range[lytDet.TablePlaceholder.StartCol + topDomRow, lytDet.TablePlaceholder.EndCol + topDomRow]);
            if (topDoms != null)
            {
                for (int i = 1; i <= topDoms.Length; i++)
                {
                    if (topDoms.GetValue(1, i) != null)
                    {
                        var lstDEl = DomainElement.GetDomainList(topDoms.GetValue(1, i).ToString());
                        foreach (var item in lstDEl)
                        {
                            if (!ret.Contains(item))
                            {
                                ret.Add(item);
                            }
                        }
                    }
                }
            }
            return ret;
        }
        /// <summary>
        /// Builds summation-item calculation arcs from the calculation cells in the table. The
        /// layout of the "#PRIM#" placeholder decides whether totals run across columns or down
        /// rows. A tuple layout, or a layout that is neither horizontal nor vertical, yields an
        /// empty list.
        /// </summary>
        public List<CalculationArc> GetCalculationArcs(ref Worksheet curWs, bool toGetAll)
        {
            List<CalculationArc> lstCals = new List<CalculationArc>();
            try
            {
                Placeholder pl = lytDet.GetPrecedencePlaceholder("#PRIM#");
                if (lytDet.isTupleLayout())
                {
                    return lstCals;

                }
                else if (lytDet.IsPlaceholderHorizontal(pl))
                {
                    for (int cols = lytDet.TablePlaceholder.StartCol.Asc(); cols <= lytDet.TablePlaceholder.EndCol.Asc(); cols++)
                    {
                        // The total's element comes from this column's top label. Unlabelled
                        // columns are skipped.
                        var readVal = curWs.Range[cols.Chr() + topPrItmRow].Value2;
                        if (readVal == null) continue;
                        // The contributing cells, each with a column, row and multiplier, are read
                        // from the column's cell in the first table row.
                        var referPrmCal = CalcCell.GetCalculationCells(curWs.Range[cols.Chr() + lytDet.TablePlaceholder.StartRow]);
                        if (referPrmCal == null || referPrmCal.Count == 0) continue;
                        var prmElAddCalc = new PrimaryElement();
                        prmElAddCalc.SetElHrfLabRol(readVal.ToString());
                        // Numbering restarts at 1 for each total and rises only when an arc is
                        // added. If three contributors are found and one is skipped, the orders
                        // are 1 and 2.
                        int calcOrder = 1;
                        foreach (var cEl in referPrmCal)
                        {
                            var dmp = curWs.Range[cEl.Column + topPrItmRow].Value2;
                            bool dmv = false;
                            // Looks for any non-empty cell in the contributing column within the
                            // table rows.
                            for (int rws = lytDet.TablePlaceholder.StartRow; rws <= lytDet.TablePlaceholder.EndRow; rws++)
                            {
                                var dmvv = curWs.Range[cEl.Column + rws].Value2;
                                if (dmvv != null)
                                {
                                    dmv = true;
                                    break;
                                }
                            }
                            // A contributing column with no primary item label is skipped. Unless
                            // toGetAll is set, it is also skipped when every cell in the table
                            // range is empty.
                            if (dmp == null) continue;
                            if (toGetAll == false)
                            {
                                if (dmp != null && dmv)
                                {
                                }
                                else
                                {
                                    continue;
                                }
                            }
                            PrimaryElement prChdCalc = new PrimaryElement();
                            prChdCalc.SetElHrfLabRol(dmp.ToString());
                            CalculationArc calArc = new CalculationArc();
                            calArc.FromHref = prmElAddCalc.ElHref;
                            calArc.FromLabel = prmElAddCalc.ElHref.GetLocatorLabelFromHref();
                            calArc.ToHref = prChdCalc.ElHref;
                            calArc.ToLabel = prChdCalc.ElHref.GetLocatorLabelFromHref();
                            // The cell's multiplier becomes the arc weight.
                            calArc.Weight = cEl.Multiplier;
                            calArc.ArcRole = "http://www.xbrl.org/2003/arcrole/summation-item";
                            calArc.Order = calcOrder++;
                            lstCals.Add(calArc);
                        }
                    }

                }
                else if (lytDet.IsPlaceholderVertical(pl))
                {
                    for (int rows = lytDet.TablePlaceholder.StartRow; rows <= lytDet.TablePlaceholder.EndRow; rows++)
                    {
                        var readVal = curWs.Range[lftPrItmCol + rows].Value2;
                        if (readVal == null) continue;
                        // In vertical layouts, totals are rows labelled in the left label column,
                        // and their calculation cells sit in the first table column.
                        var referPrmCal = CalcCell.GetCalculationCells(curWs.Range[lytDet.TablePlaceholder.StartCol + rows]);
                        if (referPrmCal == null || referPrmCal.Count == 0) continue;
                        var prmElAddCalc = new PrimaryElement();
                        prmElAddCalc.SetElHrfLabRol(readVal.ToString());
                        int calcOrder = 1;
                        foreach (var cEl in referPrmCal)
                        {
                            // The contributor's element comes from the left label on the
                            // contributing cell's row.
                            var dmp = curWs.Range[lftPrItmCol + cEl.Row].Value2;
                            bool dmv = false;
                            // Looks for any non-empty cell on the contributing row across the
                            // table columns.
                            for (int cols = lytDet.TablePlaceholder.StartCol.Asc(); cols <= lytDet.TablePlaceholder.EndCol.Asc(); cols+=1)
                            {
                                var dmvv = curWs.Range[cols.Chr() + cEl.Row].Value2;
                                if (dmvv != null)
                                {
                                    dmv = true;
                                    break;
                                }
                            }
                            // A contributing row with no label is skipped. Unless toGetAll is set,
                            // it is also skipped when every cell across the table columns is empty.
                            if (dmp == null) continue;
                            if (toGetAll == false)
                            {
                                if (dmp != null && dmv)
                                {
                                }
                                else
                                {
                                    continue;
                                }
                            }
                            PrimaryElement prChdCalc = new PrimaryElement();
                            prChdCalc.SetElHrfLabRol(dmp.ToString());
                            CalculationArc calArc = new CalculationArc();
                            calArc.FromHref = prmElAddCalc.ElHref;
                            calArc.FromLabel = prmElAddCalc.ElHref.GetLocatorLabelFromHref();
                            calArc.ToHref = prChdCalc.ElHref;
                            calArc.ToLabel = prChdCalc.ElHref.GetLocatorLabelFromHref();
                            calArc.Weight = cEl.Multiplier;
                            calArc.ArcRole = "http://www.xbrl.org/2003/arcrole/summation-item";
                            calArc.Order = calcOrder++;
                            lstCals.Add(calArc);
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                // A failure is logged and shown to the user. The arcs collected before it are
                // still returned.
                ApplicationLog.WriteLog(exp);
                MsgBox.Show(MessageResource.GEN_02, exp);
            }
            return lstCals;
        }
    }
}
