/*
 * Works on WinForms presentation trees of a taxonomy whose nodes carry PresentationArc tags, with
 * elements looked up through a shared TaxonomyManaging instance. GetExtendedLinksByHypercube walks
 * a tree depth-first and records a sub-tree for each hypercubeItem element, plus a key string of
 * the form "href::href@@n". It also trims clones of the main tree to cover the stretches between
 * consecutive hypercubes. The other methods select an extended link in the taxonomy viewer, check
 * nodes along a "::" path, and flatten trees into dimension-domain maps or parallel tag, label and
 * indent lists. Recursive helpers share results through static fields, so calls must not overlap.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using iFile.Classes;
using TaxonomyLoader;
using iFile.TaxonomyViewer;
using TaxonomyViewerForm = iFile.iFileCore.UI.Forms.TaxonomyViewerForm;
using TaxonomyViewerUserControl = iFile.iFileCore.UI.UserControls.TaxonomyViewerUserControl;

namespace iFile.AutoGenerate
{
    class TaxVwSelect
    {
        /// <summary>
        /// Set true only while the two selection methods change the combo box selection, and reset
        /// right after that change.
        /// </summary>
        public static bool FromTaxVwSelect = false;
        /// <summary>
        /// Both selection methods reset this to null, expect it to be filled while the selection
        /// changes, and treat null afterwards as failure.
        /// </summary>
        public static TreeNode ReferenceTreeNode = null;  //Reference Tree Node
        private static TaxonomyManaging txm = new TaxonomyManaging();
        #region Hypercube Impl

        /// <summary>
        /// Shared state for one GetExtendedLinksByHypercube run: the collected trees, the tree
        /// being split, and the ToHref of the last hypercube met ("" before the first).
        /// </summary>
        private static List<TreeNode> retVal = null;
        private static TreeNode mainTree = null;
        private static string prevHyc = "";
        /// <summary>
        /// Every tree added to the result is paired with one string added to absPrimEls at the
        /// matching position, so the two lists grow in step.
        /// </summary>
        public static List<TreeNode> GetExtendedLinksByHypercube(TreeNode MainTrn, ref List<string> absPrimEls)
        {
            mainTree = MainTrn;
            retVal = new List<TreeNode>();
            prevHyc = "";
            for (int i = 0; i < MainTrn.Nodes.Count; i++)
            {
                GetExtendedLinksByHypercubeRecursive(MainTrn.Nodes[i], ref absPrimEls);
            }
            #region Code to Handle leftover part for extended Links
            // A non-empty prevHyc means at least one hypercube was found. If any non-root ancestor
            // of the last hypercube has a following sibling, content remains after it, so a clone
            // trimmed to that remainder is added.
            if (prevHyc != "")
            {
                TreeNode newTrn = (TreeNode)mainTree.Clone();
                bool isTrimRightOn = false;
                TreeNode lastAbsEl = FindTreeNode(ref newTrn, prevHyc);
                for (TreeNode prevParent = lastAbsEl.Parent; prevParent != null; prevParent = prevParent.Parent)
                {
                    if (prevParent.Parent != null)
                    {
                        if (prevParent.NextNode != null)
                        {
                            isTrimRightOn = true;
                            break;
                        }
                    }
                }
                if (isTrimRightOn)
                {
                    TrimNewTreeNodePrev(prevHyc, ref newTrn);
                    int dimIndex = 0;
                    TreeNode mainTreeNode = (TreeNode)mainTree.Clone();
                    TreeNode foundTreeNode = FindTreeNode(ref mainTreeNode, prevHyc);
                    // dimIndex counts arc-tagged ancestors from the hypercube's grandparent
                    // upward. For hypercube H under P under Q under an untagged root, the count
                    // starts at Q and gives 1.
                    foundTreeNode = foundTreeNode.Parent.Parent;
                    while (foundTreeNode != null && foundTreeNode.Tag as PresentationArc != null)
                    {
                        dimIndex++;
                        foundTreeNode = foundTreeNode.Parent;
                    }
                    // The key for the remainder uses the first top-level node's href with no "::"
                    // path.
                    string lastPrEl = (mainTree.Nodes[0].Tag as PresentationArc).ToHref;
                    retVal.Add(newTrn);
                    absPrimEls.Add(lastPrEl + "@@" + dimIndex);
                }
            }
            else
            {
                // With no hypercube found, the whole tree is returned as one entry, keyed by its
                // first child's href at index 0.
                retVal.Add(mainTree);
                absPrimEls.Add((mainTree.Nodes[0].Tag as PresentationArc).ToHref + "@@" + 0);
            }

            #endregion
            return retVal;
        }

        /// <summary>
        /// Pre-order visit. Every node needs a PresentationArc tag whose href resolves to an
        /// element.
        /// </summary>
        private static void GetExtendedLinksByHypercubeRecursive(TreeNode treeNode, ref List<string> absPrimEls)
        {
            PresentationArc prA= treeNode.Tag as PresentationArc;
            XsdElement xsdEl = txm.GetElementDetailByHref(prA.ToHref);
            // "http://xbrl.org/2005/xbrldt:hypercubeItem"
            if (xsdEl.SubstitutionGroup == "http://xbrl.org/2005/xbrldt:hypercubeItem")
            {
                // The hypercube's parent becomes the sub-tree recorded for this hypercube.
                TreeNode topNode = treeNode.Parent;                
                retVal.Add(topNode);
                string absEls = "";
                // Builds the path from the hypercube's next sibling up through its arc-tagged
                // ancestors, root first. For example, sibling C under B under A under an untagged
                // root gives "A::B::C"; a null sibling gives "".
                absEls = GetAbsPrElForHycTree(treeNode.NextNode, absEls);
                absPrimEls.Add(absEls + "@@" + 0);
                #region Code to Handle Link Where It should trim Right
                // When the hypercube's parent is not directly under a level-0 node, the content
                // between the previous hypercube and this one is cut from a fresh clone. That
                // clone is inserted just before the sub-tree added above, with its key.
                if (topNode.Parent.Level  > 0)
                {
                    TreeNode newTrn = (TreeNode)mainTree.Clone();
                    if (prevHyc != "")
                    {
                        TrimNewTreeNodePrev(prevHyc, ref newTrn);
                    }
                    string currHyc = prA.ToHref;
                    TrimNewTreeNodeNext(currHyc, ref newTrn);
                    int dimIndex = 0;
                    if (prevHyc != "")
                    {
                        TreeNode mainTreeNode = (TreeNode)mainTree.Clone();
                        TreeNode foundTreeNode = FindTreeNode(ref mainTreeNode, prevHyc);
                        foundTreeNode = foundTreeNode.Parent.Parent;
                        while (foundTreeNode != null && foundTreeNode.Tag as PresentationArc != null)
                        {
                            dimIndex++;
                            foundTreeNode = foundTreeNode.Parent;
                        }
                    }
                    // Keeps only the root-most href of the path, e.g. "A" from "A::B::C".
                    absEls = absEls.Split(new string[] { "::" }, StringSplitOptions.None)[0];
                        retVal.Insert(retVal.Count - 1, newTrn);
                    absPrimEls.Insert(absPrimEls.Count - 1, absEls + "@@" + dimIndex);
                }
                #endregion
                // Updated after the trimming, so the next hypercube is trimmed against this one.
                prevHyc = prA.ToHref;                
            }
            // Recursion also enters the hypercube's own children.
            for (int i = 0; i < treeNode.Nodes.Count; i++)
            {
                GetExtendedLinksByHypercubeRecursive(treeNode.Nodes[i], ref absPrimEls);
            }
        }
        /// <summary>
        /// Cuts the clone after the current hypercube. Siblings that follow its parent are removed
        /// at every level upward. Then the parent's first child is removed, and the child that
        /// moves into first place loses all its children.
        /// </summary>
        private static void TrimNewTreeNodeNext(string currHyc, ref TreeNode newTreeNode)
        {

            TreeNode currTreeNode = FindTreeNode(ref newTreeNode, currHyc);
            TreeNode currAbsPrTrn = null;
            currAbsPrTrn = currTreeNode.Parent;
            DeleteAllNodesBelow(currAbsPrTrn, currAbsPrTrn.Parent);
            currAbsPrTrn.Nodes[0].Remove();
            // Removing at i and stepping i back keeps the index on the next child after the
            // collection shifts.
            for (int i = 0; i < currAbsPrTrn.Nodes[0].Nodes.Count; i++)
            {
                currAbsPrTrn.Nodes[0].Nodes[i].Remove();
                i--;
            }

        }

        /// <summary>
        /// At each level from the given node up to the root, removes every sibling after the first
        /// child whose Text matches. Matching is by Text, so an earlier sibling with the same label
        /// starts the removal there.
        /// </summary>
        private static void DeleteAllNodesBelow(TreeNode currAbsPrTrn, TreeNode parTrn)
        {
            if (currAbsPrTrn == null || parTrn == null) return;
            bool isDelete = false;
            for (int i = 0; i < parTrn.Nodes.Count; i++)
            {
                if (parTrn.Nodes[i].Text == currAbsPrTrn.Text)
                {
                    isDelete = true;
                    continue;
                }
                if (isDelete)
                {
                    parTrn.Nodes[i].Remove();
                    i--;
                }
            }
            DeleteAllNodesBelow(parTrn, parTrn.Parent);
        }

        /// <summary>
        /// Cuts the clone up to and including the previous hypercube's parent. Preceding siblings
        /// are removed up the chain, then that parent itself is removed.
        /// </summary>
        private static void TrimNewTreeNodePrev(string prevHyc, ref TreeNode newTreeNode)
        {
            TreeNode prevTreeNode = FindTreeNode(ref newTreeNode, prevHyc);
            // Level == 1
            TreeNode parAbsEl = prevTreeNode.Parent;
            //Level == 0
            DeleteAllNodesAbove(parAbsEl, parAbsEl.Parent);
            parAbsEl.Remove();
        }
        /// <summary>
        /// Mirror of DeleteAllNodesBelow: removes every sibling before the first child whose Text
        /// matches, then repeats one level up until the root.
        /// </summary>
        private static void DeleteAllNodesAbove(TreeNode parAbsEl, TreeNode parTrn)
        {
            if (parAbsEl == null || parTrn == null) return;
            for (int i = 0; i < parTrn.Nodes.Count; i++)
            {
                if (parTrn.Nodes[i].Text == parAbsEl.Text)
                {
                    break;
                }
                parTrn.Nodes[i].Remove();
                i--;
            }
            DeleteAllNodesAbove(parTrn, parTrn.Parent);
        }

        /// <summary>
        /// Pre-order search for the first node whose arc points to the given href; returns null
        /// when none matches.
        /// </summary>
        private static TreeNode FindTreeNode(ref TreeNode newTreeNode, string prevHyc1)
        {
            if (newTreeNode.Tag as PresentationArc != null)
            {
                if (prevHyc1 == (newTreeNode.Tag as PresentationArc).ToHref) return newTreeNode;
            }
            TreeNode trn;
            TreeNode foundTrn;
            foreach (TreeNode newTrn in newTreeNode.Nodes)
            {
                trn = newTrn;
                foundTrn = FindTreeNode(ref trn, prevHyc1);
                if (foundTrn != null) return foundTrn;
            }
            return null;
        }

        /// <summary>
        /// Walks up the parents, prepending each arc-tagged node's href, and stops at the first
        /// node without a PresentationArc tag.
        /// </summary>
        private static string GetAbsPrElForHycTree(TreeNode treeNode, string prel)
        {
            if (treeNode == null || treeNode.Tag == null || treeNode.Tag as PresentationArc == null) return prel;
            else
            {
                if (prel == "") prel = (treeNode.Tag as PresentationArc).ToHref;
                else prel = (treeNode.Tag as PresentationArc).ToHref + "::" + prel;
                prel = GetAbsPrElForHycTree(treeNode.Parent, prel);
                return prel;
            }
        }

        //=======================================================================
        // Select Tab and Tree Node
        //=======================================================================
        public static TreeNode GetTreeForExtendedLink(string extLinkRoleUri)
        {
            ReferenceTreeNode = null;           // Initialize it to NULL every time, so that previous child node selection could be avoided.
            TaxonomyViewerForm txmView = TaxonomyViewerForm.GetTaxonomyViewerForm();
            TaxonomyViewerUserControl taxUsCon = txmView.panelUc.Controls[0] as TaxonomyViewerUserControl;
            List<TaxonomyManaging.ExtendedLink> listExtLinks = taxUsCon.cmbxPrsLink.DataSource as List<TaxonomyManaging.ExtendedLink>;
            foreach (TaxonomyManaging.ExtendedLink extLink in listExtLinks)
            {
                if (extLink.RoleUri == extLinkRoleUri)
                {
                    FromTaxVwSelect = true;// just a switch to trigger CommonDataSelectedNode.cs
                    // Clearing to -1 first makes setting SelectedItem a real change, even when
                    // that link was already selected.
                    taxUsCon.cmbxPrsLink.SelectedIndex = -1;
                    taxUsCon.cmbxPrsLink.SelectedItem = extLink;
                    FromTaxVwSelect = false;
                    break;
                }
            }
            // Reached with null when no link matched the role URI or when the selection did not
            // fill ReferenceTreeNode.
            if (ReferenceTreeNode == null)
            {
                MessageBox.Show("Some error");
            }
            return ReferenceTreeNode;
        }
        public static void GetPrimaryTreeNodeForLayout(string layoutAbsPrHref, string extLinkRoleUri)
        {
            ReferenceTreeNode = null;           // Initialize it to NULL every time, so that previous child node selection could be avoided.

            TaxonomyViewerForm txmView = TaxonomyViewerForm.GetTaxonomyViewerForm();
            TaxonomyViewerUserControl taxUsCon = txmView.panelUc.Controls[0] as TaxonomyViewerUserControl;
            List<TaxonomyManaging.ExtendedLink> listExtLinks = taxUsCon.cmbxPrsLink.DataSource as List<TaxonomyManaging.ExtendedLink>;

            foreach (TaxonomyManaging.ExtendedLink extLink in listExtLinks)
            {
                if (extLink.RoleUri == extLinkRoleUri)
                {
                    FromTaxVwSelect = true;// just a switch to trigger CommonDataSelectedNode.cs
                    taxUsCon.cmbxPrsLink.SelectedIndex = -1;
                    taxUsCon.cmbxPrsLink.SelectedItem = extLink;
                    FromTaxVwSelect = false;
                    break;
                }
            }
            if (ReferenceTreeNode == null)
            {
                MessageBox.Show("Some error");
                return;
            }
            // The layout path is split on "::" and followed from ReferenceTreeNode. Each segment
            // is matched among the direct children of the previous node, and a missing segment
            // stops with a message.
            List<string> absPrHrefs = Regex.Split(layoutAbsPrHref, "::").ToList<string>();
            TreeNode accumulatedNode = ReferenceTreeNode;
            foreach (string absPr in absPrHrefs)
            {
                accumulatedNode = CheckTheChildNode(absPr, accumulatedNode);
                if (accumulatedNode == null)
                {
                    MessageBox.Show("Some error");
                    return;
                }
                // Nodes along the path end up unchecked, except the node whose href equals the
                // last segment and everything below it. The test compares strings, so an earlier
                // segment equal to the last one is also checked.
                accumulatedNode.Checked = false;
                if (absPr == absPrHrefs[absPrHrefs.Count - 1])
                {
                    accumulatedNode.Checked = true;
                    CheckAllChildNodes(accumulatedNode);
                }
            }
            // Now Remove Hypercube Dimension Nodes:
            CommonDataSelectedNode.RemoveHycDimElementsRecursive( ref ReferenceTreeNode);

        }

        /// <summary>
        /// Checks children and grandchildren, then recurses from each grandchild, so every
        /// descendant ends up checked.
        /// </summary>
        private static void CheckAllChildNodes(TreeNode checkedNode)
        {
            foreach (TreeNode tr in checkedNode.Nodes)
            {
                tr.Checked = true;
                foreach (TreeNode trr in tr.Nodes)
                {
                    trr.Checked = true;
                    CheckAllChildNodes(trr);
                }
            }

        }

        /// <summary>
        /// Looks only at direct children and returns the first with a matching href, after checking
        /// it.
        /// </summary>
        private static TreeNode CheckTheChildNode(string absPr, TreeNode checkedNode)
        {
            foreach (TreeNode tr in checkedNode.Nodes)
            {
                if ((tr.Tag as PresentationArc).ToHref == absPr)
                {
                    tr.Checked = true;
                    return tr;
                }
            }
            return null;
        }
        //=================================================================================
        // Get Dimension Domain Arcs
        //=================================================================================
        private static Dictionary<string, List<string>> m_DimArcs = null;
        private static List<string> m_PrsArcs = null;
        /// <summary>
        /// Treats each child of treeNode as a dimension whose first child holds its domain members.
        /// Maps the dimension href to the pre-order hrefs below that first child, not including the
        /// first child. dimLabels keeps the first label seen per href, and Dictionary.Add throws if
        /// two dimensions share an href.
        /// </summary>
        public static Dictionary<string, List<string>> GetDimensionDomainArcsFromTree(TreeNode treeNode,
                                            ref Dictionary<string, string> dimLabels)
        {
            m_DimArcs = new Dictionary<string, List<string>>();
            foreach (TreeNode trn in treeNode.Nodes)
            {
                // Reset per dimension; GetDomainArcsRec fills it through the static field.
                m_PrsArcs = new List<string>();
                foreach (TreeNode trn1 in trn.Nodes[0].Nodes)
                {
                    GetDomainArcsRec(trn1, ref dimLabels);
                }
                PresentationArc prA = trn.Tag as PresentationArc;
                m_DimArcs.Add(prA.ToHref, m_PrsArcs);
                if (!dimLabels.Keys.Contains(prA.ToHref)) dimLabels.Add(prA.ToHref, trn.Text);
            }
            return m_DimArcs;
        }

        private static void GetDomainArcsRec(TreeNode treeNode, ref Dictionary<string,string> dimLabels)
        {
            PresentationArc preArc = treeNode.Tag as PresentationArc;
            m_PrsArcs.Add(preArc.ToHref);
            if (!dimLabels.Keys.Contains(preArc.ToHref)) dimLabels.Add(preArc.ToHref, treeNode.Text);

            foreach (TreeNode trn1 in treeNode.Nodes)
            {
                GetDomainArcsRec(trn1, ref dimLabels);
            }
        }

        /// <summary>
        /// Removes, in place, every hypercubeItem node together with its subtree, including the
        /// starting node if it is one.
        /// </summary>
        public static void GetPrimaryTreeFromTreeNode(ref TreeNode treeNode)
        {
            PresentationArc preArc = treeNode.Tag as PresentationArc;
            XsdElement xsdEl;
            if (preArc != null)
            {                
                xsdEl = txm.GetElementDetailByHref(preArc.ToHref);
                if (xsdEl.SubstitutionGroup == "http://xbrl.org/2005/xbrldt:hypercubeItem")
                {
                    treeNode.Remove();
                    return;
                }
            }
            TreeNode trn;
            // Walks children from the last index down, so removing one does not shift those still
            // to visit.
            for (int i = treeNode.Nodes.Count - 1; i >= 0; i--)
            {
                trn = treeNode.Nodes[i];
                GetPrimaryTreeFromTreeNode(ref trn);
            }
        }

        private static List<string> tagList = null;
        private static List<string> labList = null;
        private static List<int> idntLevel = null;
        private static bool forLeft = false;
        /// <summary>
        /// Fills three parallel lists in pre-order over the descendants of trnPr: a tag built from
        /// each arc's href and preferred label role, the node text, and an indent. With frLeft
        /// false, abstract elements are left out, but their children are still visited.
        /// </summary>
        public static void GetPrimaryListsFromTreenode(TreeNode trnPr, ref List<string> tgList, ref List<string> lbList,
            ref List<int> idntLvl, bool frLeft)
        {
            tagList = new List<string>();
            labList = new List<string>();
            idntLevel = new List<int>();
            forLeft = frLeft;
            foreach (TreeNode trn in trnPr.Nodes)
            {
                FillPrimaryListRecursive(trn);
            }
            tgList = tagList;
            lbList = labList;
            idntLvl = idntLevel;
        }
        /// <summary>
        /// Level of the first node added in the current run; indents are measured from it.
        /// </summary>
        private static int rootLvl = 0;
        private static void FillPrimaryListRecursive(TreeNode trn1)
        {
            PresentationArc preArc = trn1.Tag as PresentationArc;
            bool condition = true;
            if(!forLeft)
            {
                XsdElement xsdEl = txm.GetElementDetailByHref(preArc.ToHref);
                if (xsdEl.IsAbstract) condition = false;
            }
            if (condition)
            {
                PrimaryElement pri = new PrimaryElement();
                pri.LabelRole = preArc.PreferredLabel;
                pri.ElHref = preArc.ToHref;
                tagList.Add(pri.GetElHrfLabRol());
                labList.Add(trn1.Text);
                if (idntLevel.Count == 0)
                {
                    rootLvl = trn1.Level;
                }
                // Two indent units per level below the first added node: if that node is at Level
                // 3, a node at Level 5 gets 4.
                idntLevel.Add((trn1.Level - rootLvl) * 2);
            }
            foreach (TreeNode trn2 in trn1.Nodes)
            {
                FillPrimaryListRecursive(trn2);
            }
        }
        #endregion
    }
}
