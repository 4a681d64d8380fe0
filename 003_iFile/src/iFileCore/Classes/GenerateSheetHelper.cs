/*
 * Turns taxonomy presentation trees into the data a sheet layout needs. It prunes hypercube and
 * tuple branches from a primary tree and flattens that tree into parallel lists of element keys,
 * labels and indent levels. It also collects each dimension's domain members, expands them into
 * every member combination, and maps layout rows to calculation arcs. Element details come from
 * one TaxonomyManaging instance. The flattening and domain walks keep their working lists in
 * instance fields, which each public entry point resets before recursing and returns afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using TaxonomyLoader;

namespace iFile.iFileCore.Classes
{
    class GenerateSheetHelper
    {
        #region Variables

        /// <summary>
        /// The one taxonomy lookup used for element details, calculation links and calculation arcs
        /// throughout the class.
        /// </summary>
        private TaxonomyManaging txm = new TaxonomyManaging();
        /// <summary>
        /// Working lists for FillPrimaryListRecursive; each added node appends one entry to
        /// tagList, labList and idntLevel, so the three stay index-aligned.
        /// </summary>
        private List<String> tagList = null;
        private List<String> labList = null;
        private bool forLeft = false;
        private List<int> idntLevel = null;
        /// <summary>
        /// Tree level of the first node added to the lists; every indent level is measured from it.
        /// </summary>
        private int rootLvl = 0;
        private bool isMinTag = false;
        /// <summary>
        /// Dimension href to its member hrefs, rebuilt on each GetDimensionDomainArcsFromTree call.
        /// </summary>
        private Dictionary<String, List<String>> m_DimArcs = null;
        /// <summary>
        /// Member list of the dimension being walked; it is replaced for each dimension and
        /// GetDomainArcsRec appends to it.
        /// </summary>
        private List<String> m_PrsArcs = null;
        #endregion Variables

        #region Functions

        /// <summary>
        /// Removes, at every depth below treeNode, each child whose element is a hypercube item or
        /// a tuple, along with its subtree. It returns true when treeNode's own element is one, so
        /// the caller removes it; the starting node is never removed here, and if it matches, its
        /// children are not pruned.
        /// </summary>
        public bool GetPrimaryTreeFromTreeNode(ref TreeNode treeNode)
        {
            if (treeNode != null)
            {
                var trnPrsArc = treeNode.Tag as PresentationArc;
                if (trnPrsArc != null)
                {
                    var element = txm.GetElementDetailByHref(trnPrsArc.ToHref);
                    if (element.SubstitutionGroup == "http://xbrl.org/2005/xbrldt:hypercubeItem" || element.SubstitutionGroup == "http://www.xbrl.org/2003/instance:tuple")
                    {
                        return true;
                    }
                }
                for (int i = 0; i < treeNode.Nodes.Count; i++)
                {
                    TreeNode nd = treeNode.Nodes[i];
                    if (GetPrimaryTreeFromTreeNode(ref nd))
                    {
                        treeNode.Nodes[i].Remove();
                        // Remove shifts the later siblings down one index, so stepping back keeps
                        // the next sibling from being skipped.
                        i--;
                    }
                }
            }
            return false;
        }

        public void GetPrimaryListsFromTreenode(TreeNode trnPr, ref List<String> tgList, ref List<String> lbList, ref List<int> idntLvl, bool frLeft, bool isMinTag)
        {
            // Fresh lists on each call, so lists handed out by an earlier call are not changed by
            // this one.
            tagList = new List<string>();
            labList = new List<string>();
            idntLevel = new List<int>();
            forLeft = frLeft;
            this.isMinTag = isMinTag;

            // A root with a Tag is listed itself; a root without one is only a container, so just
            // its children are walked.
            if (trnPr.Tag != null)
            {
                FillPrimaryListRecursive(trnPr);
            }
            else
            {
                foreach (TreeNode tr in trnPr.Nodes)
                {
                    FillPrimaryListRecursive(tr);
                }
            }
            // The three outputs have equal length, one entry per kept node in depth-first
            // pre-order.
            tgList = tagList;
            lbList = labList;
            idntLvl = idntLevel;
        }

        private void FillPrimaryListRecursive(TreeNode trn1)
        {
            var trnPrsArc = trn1.Tag as PresentationArc;
            Boolean add = true;
            // For the non-left layout, abstract elements get no row, but the foreach below still
            // visits their descendants.
            if (!forLeft)
            {
                var element = txm.GetElementDetailByHref(trnPrsArc.ToHref);
                if (element.IsAbstract)
                {
                    add = false;
                }
            }

            if (add)
            {
                PrimaryElement pEl = new PrimaryElement();
                pEl.LabelRole = trnPrsArc.PreferredLabel;
                pEl.ElHref = trnPrsArc.ToHref;
                // The element key combines the href and the preferred label role, so the same
                // element under two label roles gives two distinct keys.
                tagList.Add(pEl.GetElHrfLabRol());
                var isMan = addAstrik(trnPrsArc.ToHref);
                if (isMan)
                {
                    var trnText = trn1.Text;
                    // rootLvl is fixed by the first node actually added, so when an abstract root
                    // is skipped, its first concrete descendant becomes level 0.
                    if (idntLevel.Count == 0)
                    {
                        rootLvl = trn1.Level;
                    }
                    // Example: the first added node is at level 3 and this node is at level 5, so
                    // (5-3)*2 = 4; with the asterisk prefix the stored level becomes 3.
                    int indLevel = (trn1.Level - rootLvl) * 2;
                    trnText = "*" + trnText;
                    indLevel = indLevel - 1;
                    labList.Add(trnText);
                    idntLevel.Add(indLevel);
                }
                else
                {
                    labList.Add(trn1.Text);
                    if (idntLevel.Count == 0)
                    {
                        rootLvl = trn1.Level;
                    }
                    idntLevel.Add((trn1.Level - rootLvl) * 2);
                }
            }
            foreach (TreeNode tr in trn1.Nodes)
            {
                FillPrimaryListRecursive(tr);
            }
        }

        /// <summary>
        /// True when the href is in the mandatory list, or when a dimensional mandatory entry names
        /// it as primary element with no dimension element.
        /// </summary>
        private Boolean addAstrik(String href)
        {
            return (CommonData._MANDATORYELEMENT.Contains(href) || !(CommonData._DIMENSIONAL_MANDATORYELEMENT.Find(p => p.PrimaryElement == href && string.IsNullOrEmpty(p.DimensionElement)) == null));
        }

        /// <summary>
        /// Builds the cross product of all dimensions' members as parallel columns, with earlier
        /// dimensions varying slowest. Example: A with [a1,a2], then B with [b1,b2,b3]. B's pass
        /// turns A into [a1,a1,a1,a2,a2,a2] and B's labels into [b1,b2,b3,b1,b2,b3], giving 6 rows.
        /// Each domainTags entry joins the two member tags.
        /// </summary>
        public void CreateDomainCombinations(String hycName, Dictionary<String, List<String>> dimDomArcs,
            Dictionary<string, string> dimLabels, ref List<String> domainTags, ref Dictionary<String, List<String>> allPlcValues)
        {
            allPlcValues = new Dictionary<string, List<string>>();
            var itCountIs = 0;
            domainTags = new List<string>();
            var dimKys = dimDomArcs.Keys.ToList();
            foreach (var dim in dimKys)
            {
                List<String> domLabs = new List<string>();
                List<string> labs = new List<string>();
                var doms = dimDomArcs[dim];
                var elem = txm.GetElementDetailByHref(dim);
                var typedDom = (elem != null && elem.TypedDomainRef != null) ? true : false;
                foreach (var dom in doms)
                {
                    // A typed dimension has no member elements, so each of its entries is tagged
                    // "0".
                    if (typedDom || dom == "0")
                    {
                        domLabs.Add("0");
                    }
                    else
                    {
                        domLabs.Add(hycName + DomainElement.S_HycDimDom + dim + DomainElement.S_HycDimDom + dom);
                    }
                    // The Dictionary indexer throws when a key is missing, so every member, "0"
                    // included, needs an entry in dimLabels.
                    labs.Add(dimLabels[dom]);
                }
                #region Creating vertical Combinations

                itCountIs = 0;
                var plcKyvs = allPlcValues.Keys.ToList();
                foreach (var plKys in plcKyvs)
                {
                    var plcVl = allPlcValues[plKys];

                    // The inner loop inserts labs.Count-1 copies of plcVl[i] at i, so each
                    // original entry becomes labs.Count equal neighbours; i then steps by
                    // labs.Count past them.
                    for (int i = 0; i < plcVl.Count; i = i + (labs.Count - 1) + 1)
                    {
                        for (int j = labs.Count - 1; j > 0; j--)
                        {
                            plcVl.Insert(i, plcVl[i]);
                            // domainTags is expanded only with the first column, so it grows once
                            // per dimension and not once per existing column.
                            if (plKys == plcKyvs[0])
                                domainTags.Insert(i, domainTags[i]);
                        }
                    }
                    itCountIs = plcVl.Count;
                    allPlcValues[plKys] = plcVl;
                }

                if (itCountIs > 0)
                {
                    // total is the row count before this dimension; repeating the new labels that
                    // many times makes them as long as the expanded columns.
                    int total = itCountIs / labs.Count;
                    var clLbsgs = new List<String>();
                    foreach (string s in labs)
                    {
                        clLbsgs.Add(s);
                    }

                    var clDomLbsgs = new List<String>();
                    foreach (string s in domLabs)
                    {
                        clDomLbsgs.Add(s);
                    }
                    for (int i = total; i > 1; --i)
                    {

                        labs.AddRange(clLbsgs);
                        if (domLabs.Count > 0)
                            domLabs.AddRange(clDomLbsgs);
                    }

                }
                itCountIs = labs.Count;
                allPlcValues.Add(dim, labs);
                if (domLabs.Count > 0)
                {
                    if (domainTags.Count == 0)
                        domainTags = domLabs;
                    else
                    {
                        for (int i = 0; i < domainTags.Count; i++)
                        {
                            // Both lists now have one entry per combination, so position i pairs
                            // the existing tag with this dimension's member tag.
                            domainTags[i] = domainTags[i] + DomainElement.S_DimCom + domLabs[i];
                        }
                    }
                }
                #endregion Creating vertical Combinations
            }
        }

        /// <summary>
        /// This function returns a dictionary with the index of the primary Element as key and List of calculation Parts.
        /// </summary>
        public Dictionary<string, List<CalculationPart>> GetCalculations(LayoutTreeNode lytTrn, string presRoleUri)
        {

            // Result keys are layout row indexes as strings; rows without a matching calculation
            // get no entry.
            TaxonomyHelper taxHlp = new TaxonomyHelper();
            var prsTrn = taxHlp.GetPresentationTree(presRoleUri);
            Dictionary<String, List<CalculationPart>> calPartsDic = new Dictionary<string, List<CalculationPart>>();
            var keyList = lytTrn.GetIndentElementList(false, false);
            List<String> elLabels = new List<string>();
            List<String> elHrefs = new List<String>();
            foreach (var kLst in keyList)
            {
                // Each key has the form href@label; the split fills two lists that stay
                // index-aligned with the layout rows, and GetCalculationPart receives them with i.
                var splitArr = System.Text.RegularExpressions.Regex.Split(kLst, "@");
                var href = splitArr[0];
                var labl = splitArr[1];
                elHrefs.Add(href);
                elLabels.Add(labl);
            }

            for (int i = 0; i < elHrefs.Count; i++)
            {
                var href = elHrefs[i];
                var labl = elLabels[i];

                // Period start and end rows are skipped, in line with
                // FindAllTreeNodesForCalculationRecursive leaving such nodes out.
                if (labl.ToLower().Contains("periodstart") || labl.ToLower().Contains("periodend"))
                    continue;

                var calLinkList = txm.GetCalculationLinksForExtendedLink(presRoleUri);
                // The occurrence picks the same-numbered non-empty arc list. Example: the element
                // appears twice and this row matches the second placement, so occurrence 2 selects
                // clcArcLst[1]. If it is larger than the list count, no calculation is recorded.
                var occcurance = FindOccuranceOfElementInPresentation(prsTrn, lytTrn, href);
                List<List<CalculationArc>> clcArcLst = new List<List<CalculationArc>>();
                foreach (var roleUri in calLinkList)
                {
                    var calArcs = txm.GetCalculationArcs(roleUri, href);
                    if (calArcs != null)
                    {
                        if (calArcs.Count > 0)
                            clcArcLst.Add(calArcs);
                    }
                }

                List<CalculationArc> cr = null;
                if (occcurance > 0 && occcurance <= clcArcLst.Count)
                {
                    cr = clcArcLst[occcurance - 1];
                }

                if (cr != null)
                {
                    if (cr.Count > 0)
                    {
                        var pars = CalculationPart.GetCalculationPart(cr, elHrefs, elLabels, i);
                        calPartsDic.Add(i.ToString(), pars);
                    }
                }
            }
            return calPartsDic;
        }

        /// <summary>
        /// Returns the 1-based position, in tree order, of the first node with elHref whose
        /// ancestor path matches the layout node's path. When no path matches, the result equals
        /// the number of nodes found, and it is 0 only when none has this href.
        /// </summary>
        private int FindOccuranceOfElementInPresentation(TreeNode trnPres, LayoutTreeNode lytTrn, String elHref)
        {
            List<TreeNode> matchedList = new List<TreeNode>();
            foreach (TreeNode trn in trnPres.Nodes)
            {
                FindAllTreeNodesForCalculationRecursive(trn, elHref, ref matchedList);
            }
            var trnNOde = lytTrn.LytTreeNode;
            String match = "";
            // The path signature joins "@href@preferredLabel" from the node upward, stopping
            // before the root, whose Tag is never read.
            while (trnNOde.Parent != null)
            {
                var prsNo = trnNOde.Tag as PresentationArc;
                match = match + "@" + prsNo.ToHref + "@" + prsNo.PreferredLabel;
                trnNOde = trnNOde.Parent;
            }
            var occ = 0;
            foreach (var trn2 in matchedList)
            {
                var trnNOde2 = trn2;
                String match2 = "";
                while (trnNOde2.Parent != null)
                {
                    var prsNo = trnNOde2.Tag as PresentationArc;
                    match2 = match2 + "@" + prsNo.ToHref + "@" + prsNo.PreferredLabel;
                    trnNOde2 = trnNOde2.Parent;
                }
                occ++;
                if (match2 == match)
                    break;
            }
            return occ;
        }

        /// <summary>
        /// Collects nodes in pre-order, which fixes the occurrence numbering used by
        /// FindOccuranceOfElementInPresentation.
        /// </summary>
        private void FindAllTreeNodesForCalculationRecursive(TreeNode trn, String elHref, ref List<TreeNode> trnList)
        {
            var PrsNode = trn.Tag as PresentationArc;
            if (PrsNode.ToHref == elHref)
            {
                var lbl = PrsNode.PreferredLabel;
                Boolean ad = true;
                if (lbl.ToLower().Contains("periodstart") || lbl.ToLower().Contains("periodend"))
                    ad = false;
                if (ad)
                    trnList.Add(trn);
            }
            foreach (TreeNode t in trn.Nodes)
            {
                FindAllTreeNodesForCalculationRecursive(t, elHref, ref trnList);
            }
        }
        /// <summary>
        /// Given the TreeNode from the Presentation tree, this function returns the list containing all the
        /// domain and dimenstional Arcs along with the labels of the elements in the tree.
        /// </summary>
        /// <param name="treeNode">Tree node</param>
        /// <returns>List of Strings containing Href or Domains and Labels of the Elements</returns>
        public Dictionary<string, List<string>> GetDimensionDomainArcsFromTree(TreeNode treeNode, ref Dictionary<string, string> dimLabels)
        {
            // Each direct child is a dimension. For an explicit dimension, members come from the
            // children of its first child node, and that node itself is not listed; a typed
            // dimension maps to an empty list. dimLabels keeps the first text seen per href, and a
            // repeated dimension href makes Add throw.
            m_DimArcs = new Dictionary<string, List<string>>();
            foreach (TreeNode tr in treeNode.Nodes)
            {
                m_PrsArcs = new List<string>();
                var prr = tr.Tag as PresentationArc;
                var element = txm.GetElementDetailByHref(prr.ToHref);
                if (element.TypedDomainRef == null)
                {
                    if (tr.Nodes.Count > 0)
                    {
                        foreach (TreeNode trl in tr.Nodes[0].Nodes)
                        {
                            GetDomainArcsRec(trl, ref dimLabels);
                        }
                    }
                }
                m_DimArcs.Add(prr.ToHref, m_PrsArcs);
                if (!dimLabels.Keys.Contains(prr.ToHref))
                    dimLabels.Add(prr.ToHref, tr.Text);
            }
            return m_DimArcs;
        }

        /// <summary>
        /// Appends members in post-order, children before their parent: a member M with children C1
        /// and C2 yields C1, C2, M.
        /// </summary>
        private void GetDomainArcsRec(TreeNode treeNode, ref Dictionary<string, string> dimLabels)
        {
            if (treeNode.Nodes == null || treeNode.Nodes.Count == 0)
            {
                var prr = treeNode.Tag as PresentationArc;
                m_PrsArcs.Add(prr.ToHref);
                if (!dimLabels.Keys.Contains(prr.ToHref))
                    dimLabels.Add(prr.ToHref, treeNode.Text);
            }
            else
            {
                foreach (TreeNode trn in treeNode.Nodes)
                {
                    GetDomainArcsRec(trn, ref dimLabels);
                }
                var prr = treeNode.Tag as PresentationArc;
                m_PrsArcs.Add(prr.ToHref);
                if (!dimLabels.Keys.Contains(prr.ToHref))
                    dimLabels.Add(prr.ToHref, treeNode.Text);

            }
        }

        #endregion Functions
    }
}
