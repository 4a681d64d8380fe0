/*
 * Wraps a Windows Forms tree node holding a layout's element hierarchy and flattens it into lists
 * in depth-first pre-order. GetElementIndentations gives one depth per node, while
 * GetIndentElementList gives either each node's indented display text or an href@label key taken
 * from the PresentationArc in its Tag, and can drop hypercube items together with their subtrees.
 * Both walks visit nodes in the same order, so when nothing is skipped, index i in one list
 * describes the same node as index i in the other. GetLastTreeNode walks down the last children to
 * the deepest final leaf.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using TaxonomyLoader;

namespace iFile.iFileCore.Classes
{
    public partial class LayoutTreeNode
    {
        /// <summary>
        /// Root of the layout hierarchy; the key-building branches below cast each descendant's Tag
        /// to PresentationArc.
        /// </summary>
        private TreeNode _LytTreeNode;
        public TreeNode LytTreeNode
        {
            get
            {
                return _LytTreeNode;
            }
            set
            {
                _LytTreeNode = value;
            }
        }

        private string _AbsPrimEl;
        public string AbsPrimEl
        {
            get
            {
                return _AbsPrimEl;
            }
            set
            {
                _AbsPrimEl = value;
            }
        }

        private int _RowsToHide;
        public int RowsToHide
        {
            get
            {
                return _RowsToHide;
            }
            set
            {
                _RowsToHide = value;
            }

        }

        private string _LayoutType;
        public string LayoutType
        {
            get
            {
                return _LayoutType;
            }
            set
            {
                _LayoutType = value;
            }

        } 

        private string _LayoutTypeValue;
        public string LayoutTypeValue
        {
            get
            {
                return _LayoutTypeValue;
            }
            set
            {
                _LayoutTypeValue = value;
            }

        }

        public List<int> GetElementIndentations()
        {
            List<int> indentList = new List<int>();
            // The root always takes depth 0, matching the root entry that GetIndentElementList
            // always adds first.
            indentList.Add(0);
            int indent = 0; // root is 0
            // The depth is passed by value, so each recursive call raises it only for its own
            // subtree and siblings keep the same depth.
            indent++; // top node element is 1
            foreach (TreeNode trn in LytTreeNode.Nodes)
            {
                indentList.Add(indent);
                GetElementIndentationsRec(trn.Nodes, indentList, indent); 
            } 
            return indentList;
             
        }

        /// <returns> Ex: ProfessionalRiskMember </returns>
        public List<string> GetIndentElementList(bool withIndent = false, bool SkipHyc = false)
        {
            List<string> allList = new List<string>();
            // A tagged root gets a key like a child; an untagged root, such as one built by
            // TaxonomyHelper with only a link name as its Text, contributes its Text instead.
            if (LytTreeNode.Tag != null)
            {
                var prArc = LytTreeNode.Tag as TaxonomyLoader.PresentationArc;
                // Key format is ToHref, then the split character, then PreferredLabel; for ToHref
                // "a.xsd#x" and role "r" this gives "a.xsd#x@r".
                allList.Add(prArc.ToHref + PrsHrefLabelRoleSplit + prArc.PreferredLabel); // ze-cd_ProfessionalRiskAbstract
            }
            else
            {
                allList.Add(LytTreeNode.Text); // root , this item has no href
            }

            // Top-level children get two spaces and each deeper level adds two more in the
            // recursive helper.
            string ofs = "  ";
            foreach (TreeNode trn in LytTreeNode.Nodes)
            {
                // Cleared only when a hypercube item is skipped, which also stops the recursion
                // into that node's children.
                bool isAddAndContinue = true;
                if (withIndent)
                {
                    // In display mode the top level is added without the hypercube check; deeper
                    // levels are still checked in the recursive helper.
                    allList.Add(ofs + trn.Text);
                }
                else
                {
                    var prArc = trn.Tag as TaxonomyLoader.PresentationArc;
                    if (SkipHyc)
                    {
                        var txm = new TaxonomyLoader.TaxonomyManaging();
                        var elDetail = txm.GetElementDetailByHref(prArc.ToHref);
                        // Skipping depends only on the element's substitution group, looked up by
                        // the arc's href through a new TaxonomyManaging instance.
                        if (elDetail.SubstitutionGroup == @"http://xbrl.org/2005/xbrldt:hypercubeItem")
                            isAddAndContinue = false; // Don't add this hypercuebitem
                        
                    }
                    if (isAddAndContinue)
                        allList.Add(prArc.ToHref + PrsHrefLabelRoleSplit + prArc.PreferredLabel); // ze-cd_ProfessionalRiskAbstract
                }
                if(isAddAndContinue)
                    GetIndentElementListRec(ofs, trn.Nodes, allList, withIndent, SkipHyc);
            }
            return allList;
        }
        private void GetIndentElementListRec(string ofs, TreeNodeCollection treeNodeCollection, List<string> allList, bool withIndent, bool SkipHyc)
        {
            // Example: a top-level call passes "  ", so its children get four spaces and
            // grandchildren six.
            ofs = ofs + "  ";
            foreach (TreeNode trn in treeNodeCollection)
            {
                if (SkipHyc)
                {
                    var prArc = trn.Tag as TaxonomyLoader.PresentationArc;

                    var txm = new TaxonomyLoader.TaxonomyManaging();
                    var elDetail = txm.GetElementDetailByHref(prArc.ToHref);
                    // The continue skips both adding this node and descending into its children.
                    if (elDetail.SubstitutionGroup == @"http://xbrl.org/2005/xbrldt:hypercubeItem")

                        continue; // Don't add this hypercuebitem
                }

                if (withIndent)
                {
                    allList.Add(ofs + trn.Text);
                }
                else
                {
                    var prArc = trn.Tag as TaxonomyLoader.PresentationArc;
                    allList.Add(prArc.ToHref + PrsHrefLabelRoleSplit + prArc.PreferredLabel);
                }
                 
                
                GetIndentElementListRec(ofs, trn.Nodes, allList, withIndent, SkipHyc);
            }
        }

        // Last Leaf Node
        public TreeNode GetLastTreeNode(TreeNode trn)
        {
            // A null argument means start from the layout root.
            if (trn == null)
                trn = LytTreeNode;

            if (trn == null)
                return null;

            // Following LastNode until a node with no children reaches the node that comes last in
            // pre-order.
            TreeNode lst = trn.LastNode;
            if (lst.Nodes.Count > 0)
            {
                var lnd = GetLastTreeNode(lst);
                if (lnd != null)
                    return lnd;
            }
            else
            {
                return lst;
            }
            return null;
        }

        private void GetElementIndentationsRec(TreeNodeCollection treeNodeCollection, List<int> indentList, int indent)
        {
            // Raised before the loop so every child is recorded one level deeper than its parent.
            indent++;
            foreach (TreeNode trn in treeNodeCollection)
            {
                indentList.Add(indent);
                GetElementIndentationsRec(trn.Nodes, indentList, indent);
            }
        }
    }

   
    // Filed Making Info IFile
    partial class LayoutTreeNode
    {
        public const string AbsPrimElSplStr = "::";
        public const string LayoutTypeHypercube = "LytHyc",
                            LayoutTypeTuple = "LytTpl",
                            LayoutTypeLineItm = "LytLin",
                            LayoutTypeTextBlock = "LytTxb";
        /// <summary>
        /// Separator placed between ToHref and PreferredLabel in the keys GetIndentElementList
        /// builds.
        /// </summary>
        public const string PrsHrefLabelRoleSplit = "@"; // LabelRoleSplit ,Or ObjectTreeData class if required
         
    }
}
