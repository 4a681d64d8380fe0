/*
 * Prunes and searches Windows Forms tree nodes whose Tag holds a PresentationArc, looking up each
 * arc's target element through one static TaxonomyManaging instance shared by all methods.
 * RemoveHycDimElements strips from CommonData.SelectedNodes every tagged child whose element is
 * found and is not an instance item, and recurses into the children it keeps. GetLeafNode and the
 * private GetDomainMemberNode both walk depth-first and return the first childless node they
 * reach. GetDomainMemberNode also reports, through ref parameters, the hrefs of the dimension and
 * hypercube elements it passes.
 */
using System.Windows.Forms;
using TaxonomyLoader;
using iFile.iFileCore;
namespace iFile.iFileCore.Classes
{
    class CommonDataSelectedNode
    {



        private static TaxonomyLoader.TaxonomyManaging txm = new TaxonomyLoader.TaxonomyManaging();
        private static TreeNode GetDomainMemberNode(TreeNode trn, ref bool isDomMem, ref string dimHref, ref string hycHref)
        {
            if (trn.Tag != null)
            {

                PresentationArc pa = trn.Tag as PresentationArc;
                XsdElement xe = txm.GetElementDetailByHref(pa.ToHref);
                if (xe != null)
                {
                    if (xe.SubstitutionGroup == "http://xbrl.org/2005/xbrldt:dimensionItem")
                    {
                        dimHref = pa.ToHref;
                        if (trn.Nodes.Count > 0)
                        {
                            // On a dimension, the walk continues from its first child only, and
                            // isDomMem becomes true when that child itself has children.
                            trn = trn.Nodes[0];
                            if (trn.Nodes.Count > 0)
                            {
                                isDomMem = true;
                            }
                        }
                    }
                    if (xe.SubstitutionGroup == "http://xbrl.org/2005/xbrldt:hypercubeItem")
                    {
                        hycHref = pa.ToHref;
                    }
                }

            }
            foreach (TreeNode tn in trn.Nodes)
            {
                TreeNode tmpNode = GetDomainMemberNode(tn, ref isDomMem, ref dimHref, ref hycHref);
                if (tmpNode != null)
                {
                    return tmpNode;
                }
            }

            // This point is reached only when no child yielded a leaf, and a childless node
            // returns itself.
            if (trn.Nodes.Count == 0)
            {
                return trn;
            }
            else
            {

                return null;
            }
        }


        /// <summary>
        /// Remove hypercube and dimension elements from TreeView (based on the assumption, that those elements has child element)
        /// </summary>
        public static void RemoveHycDimElements()
        {
            RemoveHycDimElementsRecursive(ref CommonData.SelectedNodes);
        }

        /// <summary>
        /// Removes the hyc dim elements recursive.
        /// </summary>
        /// <param name="treeNode">The tree node.</param>
        public static void RemoveHycDimElementsRecursive(ref TreeNode treeNode)
        {
            for (int i = 0; i < treeNode.Nodes.Count; i++)
            {
                TreeNode tn = treeNode.Nodes[i];
                // Nodes with a null Tag are kept but not descended into, while nodes whose element
                // lookup returns null are kept and searched.
                if (tn.Tag != null)
                {
                    PresentationArc pa = tn.Tag as PresentationArc;
                    XsdElement xe = txm.GetElementDetailByHref(pa.ToHref);
                    if (xe != null && xe.SubstitutionGroup != "http://www.xbrl.org/2003/instance:item")
                    {
                        tn.Remove();
                        // Remove shifts later siblings down one index, so stepping back keeps the
                        // next sibling from being skipped.
                        i--;
                    }
                    else
                    {
                        RemoveHycDimElementsRecursive(ref tn);

                    }

                }

            }
        }

        /// <summary>
        /// Gets the leaf node.
        /// </summary>
        /// <param name="trn">The TRN.</param>
        /// <returns></returns>
        public static TreeNode GetLeafNode(TreeNode trn)
        {
            // Example: A with children B (whose child is C) and D returns C, the first leaf by
            // leftmost descent; a childless node returns itself.
            foreach (TreeNode tn in trn.Nodes)
            {
                TreeNode tmpNode = GetLeafNode(tn);
                if (tmpNode != null)
                {
                    return tmpNode;
                }
            }

            if (trn.Nodes.Count == 0)
            {
                return trn;
            }
            else
            {

                return null;
            }
        }
    }
}
