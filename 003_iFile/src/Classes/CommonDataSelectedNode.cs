/*
 * Resolves parts of the XBRL presentation tree in CommonData.SelectedNodes. Each node's Tag is a
 * PresentationArc, and the arc's ToHref is looked up through one shared TaxonomyManaging instance
 * to get the element's substitution group. GetDomainElement follows first children down to a leaf,
 * picking up dimension and hypercube hrefs on the way, and packs them into a DomainElement.
 * RemoveHycDimElements prunes every tagged node that is not an instance item. The two
 * GetAbsPrimaryElement methods turn part of the tree into href strings.
 */
using System.Windows.Forms;

using TaxonomyLoader;

namespace iFile.Classes
{
    class CommonDataSelectedNode
    {

        #region [Private Vars]
        /// <summary>
        /// Every taxonomy lookup in this class goes through this one static instance.
        /// </summary>
        static TaxonomyManaging txm = new TaxonomyManaging();
        #endregion

        #region [Class Methods]

        /// <summary>
        /// Returns null after showing a message box when the path holds no usable dimension-domain
        /// member, and sets nodeLabel to the reached leaf's text in every case.
        /// </summary>
        public static DomainElement GetDomainElement(ref string nodeLabel)
        {
            DomainElement domainedElement = null;
            bool isDomMem = false;
            string dimHref = "";
            string domHref = "";
            string hycHref = "";

            // tgt is the leftmost leaf of the selected tree, and its own arc target becomes the
            // domain href below.
            TreeNode tgt = GetDomainMemberNode(CommonData.SelectedNodes, ref isDomMem, ref dimHref, ref hycHref);

            if(tgt.Tag != null)
            {
                if(tgt.Tag as PresentationArc != null)
                {
                    domHref = ((PresentationArc)tgt.Tag).ToHref;
                }
            }

            // isDomMem is set only when a dimension node's first child itself has children, that
            // is, when a member sits under the domain.
            if (isDomMem)
            {
                if (dimHref != "" || domHref != "")
                {
                    domainedElement = new DomainElement { DimHref = dimHref, DomHref = domHref , HycHref = hycHref };
                }
                else
                {
                    MessageBox.Show("Dimension-Domain combination not found");
                }
            }
            else {
                MessageBox.Show("Selected node is not a domain member node");
            }
            nodeLabel = tgt.Text;
            return domainedElement;
        }

        /// <summary>
        /// Always follows first children, so the result is the leftmost leaf, never null for a
        /// non-null node. Dimension and hypercube hrefs are overwritten by any later match deeper
        /// on that path.
        /// </summary>
        private static TreeNode GetDomainMemberNode(TreeNode trn, ref bool isDomMem, ref string dimHref, ref string hycHref)
        {

            if(trn.Tag != null)
            {
                PresentationArc pArc = trn.Tag as PresentationArc;
                XsdElement xEl = txm.GetElementDetailByHref(pArc.ToHref);

                if (xEl != null)
                {
                    if(xEl.SubstitutionGroup == "http://xbrl.org/2005/xbrldt:dimensionItem")
                    {
                        dimHref = pArc.ToHref;
                        // Jumping to the first child means the domain node is not itself looked
                        // up, because the recursion below starts at its children.
                        if (trn.Nodes.Count > 0)
                        {
                            trn = trn.Nodes[0];
                            if (trn.Nodes.Count > 0)
                                isDomMem = true;
                        }
                    }

                    // Tested against the original node's element even after trn has moved to the
                    // domain child.
                    if(xEl.SubstitutionGroup == "http://xbrl.org/2005/xbrldt:hypercubeItem")
                    {
                        hycHref = pArc.ToHref;
                    }
                }
            }
            foreach (TreeNode tr in trn.Nodes)
            {
                TreeNode res = GetDomainMemberNode(tr, ref isDomMem, ref dimHref, ref hycHref);
                if (res != null)
                    return res;
            }

            if (trn.Nodes.Count == 0)
                return trn;

            return null;
        }

        public static void RemoveHycDimElements() {
            RemoveHycDimElementsRecursive(ref CommonData.SelectedNodes);
        }
        public static void RemoveHycDimElementsRecursive(ref TreeNode treeNode)
        {

            // Nodes with a null Tag are kept, and their subtrees are not pruned.
            for (int i = 0; i < treeNode.Nodes.Count; i++)
            {
                TreeNode tr = treeNode.Nodes[i];
                if (tr.Tag != null)
                {
                    PresentationArc pArc = tr.Tag as PresentationArc;
                    XsdElement xEl = txm.GetElementDetailByHref(pArc.ToHref);

                    if (xEl == null || xEl.SubstitutionGroup != "http://www.xbrl.org/2003/instance:item")
                    {
                        // Removing a node takes its whole subtree with it.
                        tr.Remove();
                        // Stepping back keeps i on the next sibling: with children A, B, C and B
                        // removed at i = 1, i becomes 0, the loop makes it 1, and C is checked.
                        i--;
                    }
                    else
                    {
                        RemoveHycDimElementsRecursive(ref tr);
                    }
                }
            }
        }

        public static TreeNode GetLeafNode(TreeNode trn)
        {
            foreach (TreeNode tr in trn.Nodes)
            {
                TreeNode res = GetLeafNode(tr);
                if (res != null)
                    return res;
            }

            if (trn.Nodes.Count == 0)
                return trn;

            return null;
        }

        /// <summary>
        /// Climbs from the leftmost leaf (the leaf itself included) to the first hypercube node,
        /// stopping at the root's child if none is found.
        /// </summary>
        public static string GetAbsPrimaryElementFromDimDomEl()
        {
            TreeNode tr = GetLeafNode(CommonData.SelectedNodes);
            while(tr.Parent != null && tr.Parent.Parent != null)
            {
                XsdElement xEl = txm.GetElementDetailByHref(((PresentationArc)tr.Tag).ToHref);
                if (xEl.SubstitutionGroup == "http://xbrl.org/2005/xbrldt:hypercubeItem")
                {
                    break;
                }
                else
                {
                    tr = tr.Parent;
                }
            }

            string retstr = "";
            // Joins hrefs from the stop node up to, but not including, the root, outermost first.
            // For root > P("a") > H("h") > … > leaf, this gives "a::h".
            while (tr.Parent != null)
            {
                if (retstr == "")
                    retstr = ((PresentationArc)tr.Tag).ToHref;
                else
                    retstr = ((PresentationArc)tr.Tag).ToHref + "::" + retstr;

                tr = tr.Parent;
            }
            return retstr;
        }

        /// <summary>
        /// Needs the selected root to have at least one child, and returns that first child's href.
        /// </summary>
        public static string GetAbsPrimaryElementFromPrimEl()
        {
            string retstr = "";
            retstr = ((PresentationArc)CommonData.SelectedNodes.Nodes[0].Tag).ToHref;
            return retstr;
        }
        #endregion

    }
}
