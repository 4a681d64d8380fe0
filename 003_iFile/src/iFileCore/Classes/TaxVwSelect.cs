using System;
using System.Collections.Generic;
using System.Windows.Forms;
using iFile.iFileCustom.Utility;
using TaxonomyLoader;

namespace iFile.iFileCore.Classes {
    internal class TaxVwSelect {
        #region --Properties--
        /// <summary>
        /// Root of the role's presentation tree. Layouts are cut from clones of it, so it stays
        /// whole for later clones.
        /// </summary>
        private TreeNode mainTree = null;

        private TaxonomyManaging txm = new TaxonomyManaging();


        /// <summary>
        /// Href of the most recent hypercube or tuple seen in the walk. An empty value means none
        /// yet.
        /// </summary>
        private string prevHyc = "";

        private bool forSingleNonHycLayout;

        private bool splitRootTextblock;

        private bool splitHycParentTxB;
        #endregion
        #region --Tree to List Conversion--

        /// <summary>
        /// Check IndentElementList function from LayoutTreeNode
        /// This function splits the tree of the roleUri into relevant trees depending upon type(tuple, hypercube)
        /// </summary>
        public List<LayoutTreeNode> GetTreeNodeListForPresentationLink(
            string roleUri,
            bool ForSingleNonHycLayout,
            bool SplitRootTextblock,
            bool SplitHycParentTxB
        ) {
            // Per-call options and walk state live in fields, so calls on one instance must not
            // overlap.
            forSingleNonHycLayout = ForSingleNonHycLayout;
            splitRootTextblock = SplitRootTextblock;
            splitHycParentTxB = SplitHycParentTxB;
            //call function
            string langCodeBackup = TaxonomyManaging.language;
            // The shared language is forced to English while the tree is built and split. It is
            // set back before the final pass.
            TaxonomyManaging.language = "en";
            TaxonomyHelper taxonomyHelper = new TaxonomyHelper();

            TreeNode trn = taxonomyHelper.GetPresentationTree(roleUri);
            List<LayoutTreeNode> treeNodeList =
                GetAbstractTreeNodesForHypercubeOrTuple(trn);

            treeNodeList = UpdateRowsToHide(treeNodeList);

            // These steps read RowsToHide, so they must run after UpdateRowsToHide. The text block
            // retype below runs last so it also sees the layouts they add.
            if (splitRootTextblock)
                treeNodeList = SeparateRootNodesIntoLayout(treeNodeList);


            //If splitHycParentTxB is false no conversion
            //Or if we are processing forSingleNonHycLayout no conversion
            if (splitHycParentTxB && !forSingleNonHycLayout) {
                treeNodeList = SeparateHypercubeParentAbstractNodesIntoLayout(treeNodeList);
            }


            TaxonomyManaging.language = langCodeBackup;

            if (treeNodeList != null)
                for (int i = 0; i < treeNodeList.Count; i++) {
                    if ((treeNodeList[i].LayoutType == "LytLin"
                        || treeNodeList[i].LayoutType == "LytHyc")
                        && CheckAllAbstractOrTextBlock(treeNodeList[i].LytTreeNode)) {
                        treeNodeList[i].LayoutType = "LytTxb";
                    }
                }

            return treeNodeList;
        }

        /// <summary>
        /// checks if tree has all un-markable layout types
        /// </summary>
        private bool CheckAllAbstractOrTextBlock(TreeNode trn) {
            PresentationArc trnAbPrEl = trn.Tag as PresentationArc;
            // A node without a PresentationArc, such as the top node, and a node whose element is
            // not found are not judged. Only their children are.
            if (trnAbPrEl != null) {
                XsdElement trnAbPrelElDet =
                    txm.GetElementDetailByHref(trnAbPrEl.ToHref);
                if (trnAbPrelElDet != null &&
                    ((
                        !trnAbPrelElDet.IsAbstract
                        && !XbrlType.IsTextBlockType(trnAbPrelElDet.Type)
                    ) || 
                     (trnAbPrelElDet.SubstitutionGroup == "http://xbrl.org/2005/xbrldt:dimensionItem"
                        && trnAbPrelElDet.Id != "cma_LanguageAxis"))) {
                    return false;
                }
            }
            bool canCreateTxb = false;
            foreach (TreeNode nodeChild in trn.Nodes) {
                canCreateTxb = CheckAllAbstractOrTextBlock(nodeChild);
                if (canCreateTxb == false) {
                    return false;
                }
            }
            // A subtree with no children passes.
            return true;
        }

        /// <summary>
        /// hypercube parent abstract node is well formatted since fine tuning(may 2019) to a dimension layout.
        /// This function tries to separate such those which are not 
        /// </summary>
        private List<LayoutTreeNode> SeparateHypercubeParentAbstractNodesIntoLayout(
            List<LayoutTreeNode> absTreeNodes
            ) {
            for (int i = 0; i < absTreeNodes.Count; i++) {
                if (absTreeNodes[i].LayoutType == "LytHyc") {
                    //a hypercube at the first position has no previous layout
                    if (i - 1 < 0) {
                        continue;
                    }
                    if (absTreeNodes[i - 1].LayoutType == "LytLin") {
                        TreeNode lastTreeNode = absTreeNodes[i - 1].GetLastTreeNode(null);
                        string first = (lastTreeNode.Tag as PresentationArc).ToHref + "@" + (lastTreeNode.Tag as PresentationArc).PreferredLabel;
                        if (XbrlType.IsTextBlockType(txm.GetElementDetailByHref((lastTreeNode.Tag as PresentationArc).ToHref).Type)) {
                            string[] absPrIDList = System.Text.RegularExpressions.Regex.Split(absTreeNodes[i].AbsPrimEl, "::");
                            if (absPrIDList.Length < 3) {
                                continue;
                            }
                            // AbsPrimEl of a hypercube layout is a "::"-joined path that ends at a
                            // sibling of the hypercube, so the third part from the end is the
                            // hypercube's grandparent. For "T@l::P@l::S@l" it is "T@l". The path
                            // must hold at least three parts.
                            string commonPathParent = absPrIDList[absPrIDList.Length - 3];
                            if (commonPathParent == first) {
                                //now bring lastTreeNode to layout i, 
                                List<string> lastTreeNodeIndentIdList = absTreeNodes[i - 1].GetIndentElementList(false, false);
                                //linear or txb can get processed
                                if ((absTreeNodes[i - 1].RowsToHide + 1) == (lastTreeNodeIndentIdList.Count - 1)) {
                                    absTreeNodes[i - 1].LayoutType = "LytTxb";
                                    continue;
                                }
                                TreeNode newTreeNodeV = absTreeNodes[i - 1].LytTreeNode.Clone() as TreeNode;
                                lastTreeNode = absTreeNodes[i - 1].GetLastTreeNode(newTreeNodeV);
                                String newAbsPrEl = (newTreeNodeV.Nodes[0].Tag as PresentationArc).ToHref + "@" + (newTreeNodeV.Nodes[0].Tag as PresentationArc).PreferredLabel;
                                //rows to hide are the presentation ancestors of the last node
                                int shiftBy = 0;
                                TreeNode lastTreeNodeParent = lastTreeNode.Parent;
                                while (lastTreeNodeParent != null && (lastTreeNodeParent.Tag as PresentationArc) != null) {
                                    shiftBy++;
                                    lastTreeNodeParent = lastTreeNodeParent.Parent;
                                }
                                // The parent is passed first, so the first level looks for it
                                // among lastTreeNode's own children and clears them all. The
                                // recursion then drops the earlier siblings at each level upward,
                                // leaving the clone with nothing before the text block.
                                DeleteAllNodesAbove(lastTreeNode.Parent, lastTreeNode);
                                //for making lyt tree of previous not to contain the parent
                                TreeNode toDeletePrntOfLastNode = FindTreeNodeByHrefLabelRole(
                                    absTreeNodes[i - 1].LytTreeNode,
                                    lastTreeNodeIndentIdList[lastTreeNodeIndentIdList.Count - 1]
                                    );
                                // The parent of the moved node is removed from the previous
                                // layout, so that row is not shown in two layouts.
                                for (int j = 0; j < toDeletePrntOfLastNode.Parent.Nodes.Count; j++) {
                                    if (toDeletePrntOfLastNode == toDeletePrntOfLastNode.Parent.Nodes[j]) {
                                        toDeletePrntOfLastNode.Parent.Nodes.RemoveAt(j);
                                        break;
                                    }
                                }
                                LayoutTreeNode toInsert = new LayoutTreeNode() {
                                    AbsPrimEl = newAbsPrEl,
                                    RowsToHide = shiftBy,
                                    LytTreeNode = newTreeNodeV,
                                    LayoutType = "LytTxb"
                                };
                                // The new text block layout goes just before the hypercube, and
                                // the increment keeps i on the hypercube.
                                absTreeNodes.Insert(i, toInsert);
                                i++;
                            }
                        }
                    }
                }
            }
            return absTreeNodes;
        }

        /// <summary>
        /// root with more than one node cannot be marked into a layout correctly
        /// This function splits root [which has > 1 child ] into additonal trees
        /// </summary>
        private List<LayoutTreeNode> SeparateRootNodesIntoLayout(List<LayoutTreeNode> absTreeNodes) {
            for (int i = 0; i < absTreeNodes.Count; i++) {
                //root nodes appear only in linear trees
                if (absTreeNodes[i].LayoutType == "LytLin" && absTreeNodes[i].LytTreeNode.Nodes.Count > 1) {
                    //node 0 doesnt need conversion 
                    //iterate the nodes to convert to LytLin
                    LayoutTreeNode rootLyt = absTreeNodes[i];
                    for (int j = 1; j < rootLyt.LytTreeNode.Nodes.Count; j++) {
                        // Split-off layouts get a root with the full tree's text, so they look
                        // like the original root.
                        TreeNode treeNodeToCreate = new TreeNode(this.mainTree.Text);
                        treeNodeToCreate.Nodes.Add(rootLyt.LytTreeNode.Nodes[j].Clone() as TreeNode);
                        LayoutTreeNode newNode = new LayoutTreeNode() {
                            AbsPrimEl = (rootLyt.LytTreeNode.Nodes[j].Tag as PresentationArc).ToHref + "@" + (rootLyt.LytTreeNode.Nodes[j].Tag as PresentationArc).PreferredLabel,
                            RowsToHide = 0,
                            LayoutType = "LytLin",
                            LytTreeNode = treeNodeToCreate
                        };
                        absTreeNodes.Insert(i + 1, newNode);
                        rootLyt.LytTreeNode.Nodes.RemoveAt(j);
                        i++;
                        j--;
                    }

                }
            }
            if (splitRootTextblock) {
                for (int i = 0; i < absTreeNodes.Count; i++) {
                    //01-06-19: for root nodes that do not have hide rows >0
                    //For those txb make them txb rows too.
                    //Therefore special text block names could be seen clearly
                    if (absTreeNodes[i].LayoutType == "LytLin" && absTreeNodes[i].RowsToHide <= 0) {
                        PresentationArc prRootArc = absTreeNodes[i].LytTreeNode.Nodes[0].Tag as PresentationArc;
                        String absPrId = prRootArc.ToHref + "@" + prRootArc.PreferredLabel;
                        if (XbrlType.IsTextBlockType(txm.GetElementDetailByHref(prRootArc.ToHref).Type)) {
                            TreeNode newTreeNodeV = absTreeNodes[i].LytTreeNode.Nodes[0].Clone() as TreeNode;
                            //need for assigning proper argument
                            newTreeNodeV.Nodes.Clear();
                            TreeNode treeNodeToCreate = new TreeNode(this.mainTree.Text);
                            treeNodeToCreate.Nodes.Add(newTreeNodeV);
                            LayoutTreeNode newNode = new LayoutTreeNode() {
                                LytTreeNode = treeNodeToCreate,
                                AbsPrimEl = absPrId,
                                RowsToHide = 0,
                                LayoutType = "LytTxb",
                                LayoutTypeValue = absPrId
                            };
                            absTreeNodes.Insert(i, newNode);
                            // The original layout now hides one more row, the text block row that
                            // the new layout shows.
                            absTreeNodes[i + 1].RowsToHide = absTreeNodes[i + 1].RowsToHide + 1;
                            //deletion of node that is now the only row in the layout
                            if (absTreeNodes[i + 1].RowsToHide == absTreeNodes[i + 1].GetIndentElementList().Count - 1) {
                                absTreeNodes.RemoveAt(i + 1);
                                // With the increment below, this leaves i on the inserted text
                                // block layout.
                                i--;
                            }
                            i++;
                        }
                    }
                }

            }
            return absTreeNodes;
        }
        /// <summary>
        /// for hypercube, tuples
        /// This func. is 2nd improvement after TaxonomyHelper.GetAbsElPathList function
        /// Rows to hide is computed circumspectively for hypercube
        /// </summary>
        private List<LayoutTreeNode> UpdateRowsToHide(List<LayoutTreeNode> absTreeNodes) {
            for (int i = 0; i < absTreeNodes.Count; i++) {
                bool isChangeApplicable = false;
                if (absTreeNodes[i].LayoutType == "LytTpl" || absTreeNodes[i].LayoutType == "LytHyc")
                    isChangeApplicable = true;

                if (!isChangeApplicable)
                    continue;
                if (isChangeApplicable) {
                    // Together with the loop's own increment, this consumes the layout that
                    // follows the cube. That layout is adjusted here and is never tested as a cube
                    // itself.
                    i = i + 1;
                }
                if (i >= absTreeNodes.Count)
                    break;
                if (absTreeNodes[i].LayoutType == "LytLin" || absTreeNodes[i].LayoutType == "LytTxb") {

                    TreeNode trn = absTreeNodes[i].LytTreeNode;

                    int toHideRows = absTreeNodes[i].RowsToHide;
                    List<string> absElList = absTreeNodes[i].GetIndentElementList(false, false);
                    if (absElList.Count <= toHideRows + 1) {
                        //this row has been hidden completely by LayoutTypeEngine
                        continue;
                    }
                    // Index 0 of the indent list is not a row, so the first row left visible sits
                    // at toHideRows + 1.
                    string absPrIdAt0Row = absElList[toHideRows + 1];
                    TreeNode chosenTrn1 = FindTreeNodeByHrefLabelRole(trn, absPrIdAt0Row);
                    TreeNode newRoot = chosenTrn1.Parent;
                    // Earlier siblings of the first visible row are removed so that it becomes the
                    // first row shown. RowsToHide is then recomputed from depth instead of being
                    // kept.
                    for (int j = 0; j < newRoot.Nodes.Count; j++) {
                        if (newRoot.Nodes[j] == chosenTrn1) {
                            break;
                        }
                        newRoot.Nodes.RemoveAt(j);
                        j--;
                    }
                    //Assign rows to hide
                    toHideRows = 0;
                    // Counts the steps from the first visible row's parent up to the top node. For
                    // top > A > row, newRoot is A and the count is 1.
                    while (newRoot.Parent != null) {
                        toHideRows++;
                        newRoot = newRoot.Parent;
                    }
                    absTreeNodes[i].LytTreeNode = trn;
                    absTreeNodes[i].RowsToHide = toHideRows;
                    //Assign new root to hide
                    absTreeNodes[i].AbsPrimEl = (trn.Nodes[0].Tag as PresentationArc).ToHref + "@" + (trn.Nodes[0].Tag as PresentationArc).PreferredLabel;
                }
            }
            return absTreeNodes;
        }

        /// <summary>
        /// This function creates those TreeNodes for those linear layout which are below non hypercube nodes that have children
        /// </summary>
        private bool CreateSingleNonHypercubeLayoutRecursive(TreeNode newTreeNode) {
            for (int i = 0; i < newTreeNode.Nodes.Count; i++) {

                PresentationArc prArc = newTreeNode.Nodes[i].Tag as PresentationArc;
                XsdElement elementDetail = txm.GetElementDetailByHref(prArc.ToHref);
                // After the message, false is returned, which the caller treats as "no hypercube
                // below".
                if (elementDetail == null) {
                    MsgBox.Show(MessageResource.GEN_02
                        + Environment.NewLine
                        + "Taxonomy Error: Element details not found for "
                        + prArc.ToHref, MessageBoxIcon.Error);
                    return false;
                }
                bool isHypercube = (elementDetail.SubstitutionGroup == "http://xbrl.org/2005/xbrldt:hypercubeItem");
                bool isTuple = (elementDetail.SubstitutionGroup == "http://www.xbrl.org/2003/instance:tuple");
                if (isTuple) {
                    // Tuples are dropped from the single layout. The index steps back because
                    // removal shifts the later siblings.
                    newTreeNode.Nodes[i].Remove();
                    i = i - 1;
                    continue;
                }
                // A hypercube ends the scan of this level, so later siblings are not visited. A
                // true result makes the caller remove this whole subtree. At the top level it
                // means no linear layout is added.
                if (isHypercube) {
                    return true;
                }
                TreeNode newChild = newTreeNode.Nodes[i];
                bool hasLowerHypercube = CreateSingleNonHypercubeLayoutRecursive(newChild);
                if (hasLowerHypercube) {
                    newTreeNode.Nodes[i].Remove();
                    i = i - 1;
                }
            }
            return false;
        }

        /// <summary>
        /// Gets the presentation tree for the role and converts the same to 
        /// List of LayoutTreeNode(s)
        /// </summary>
        private List<LayoutTreeNode> GetAbstractTreeNodesForHypercubeOrTuple(TreeNode trn) {
            mainTree = trn;

            // for splitting into multiple trees from *hypercube* and *tuples*
            prevHyc = "";

            List<LayoutTreeNode> nodeList = new List<LayoutTreeNode>();

            foreach (TreeNode trnChild in trn.Nodes) {
                GetAbstractTreeNodesForHypercubeOrTupleRecursive(trnChild, ref nodeList);
            }


            // No hypercube or tuple was found, so the whole tree becomes one linear layout. The
            // tree needs at least one top-level node.
            if (prevHyc == "") {
                //Single layout of lin type
                LayoutTreeNode lyt = (new LayoutTreeNode() {
                    LytTreeNode = this.mainTree,
                    AbsPrimEl = (mainTree.Nodes[0].Tag as PresentationArc).ToHref + "@" + (mainTree.Nodes[0].Tag as PresentationArc).PreferredLabel,
                    RowsToHide = 0,
                    LayoutType = "LytLin"
                });
                nodeList.Add(lyt);
            } else {
                if (!forSingleNonHycLayout) {
                    bool isLast = false;

                    TreeNode newLastTreeNode = (TreeNode)this.mainTree.Clone();

                    TreeNode inLoop = FindHypercubeTreeNode(newLastTreeNode, prevHyc);

                    bool prevIsTuple = (nodeList[nodeList.Count - 1].LayoutType != "LytHyc");
                    TreeNode tuplechoose = null;

                    if (!prevIsTuple) {
                        // A hypercube layout is built from the hypercube's parent, so the walk
                        // starts there. A tuple starts from itself.
                        tuplechoose = inLoop.Parent;
                    } else {
                        tuplechoose = inLoop; ;
                    }

                    // Content follows the last cube only if it, or an ancestor below the top, has
                    // a next sibling. In that case a trailing linear layout is split off.
                    while (tuplechoose != null) {
                        if (tuplechoose.Parent != null) {
                            if (tuplechoose.NextNode != null) {
                                isLast = true;
                                break;
                            }
                        }
                        tuplechoose = tuplechoose.Parent;
                    }

                    if (isLast) {
                        SplitAddTreeNodeBeforeCurrentNode("", !prevIsTuple, true, ref nodeList);
                    }
                } else {
                    TreeNode newTreeNode = (TreeNode)this.mainTree.Clone();
                    //if returns true there is hypercube. no lin node add else add
                    bool hasStop = CreateSingleNonHypercubeLayoutRecursive(newTreeNode);
                    if (!hasStop && newTreeNode.Nodes.Count > 0) {
                        LayoutTreeNode lyt = (new LayoutTreeNode() {
                            LytTreeNode = newTreeNode,
                            AbsPrimEl = (newTreeNode.Nodes[0].Tag as PresentationArc).ToHref + "@" + (newTreeNode.Nodes[0].Tag as PresentationArc).PreferredLabel,
                            RowsToHide = 0,
                            LayoutType = "LytLin"
                        });
                        nodeList.Insert(0, lyt);
                    }
                }
            }
            return nodeList;
        }

        /// <summary>
        /// in aid of GetAbstractTreeNodesForHypercube function
        /// Splits the current node into additional trees by adding extra layout of LinearType [LYT_LIN] as
        /// </summary>
        private void GetAbstractTreeNodesForHypercubeOrTupleRecursive(TreeNode trnChild, ref List<LayoutTreeNode> nodeList) {
            PresentationArc prArc = trnChild.Tag as PresentationArc;
            XsdElement elementDetail = txm.GetElementDetailByHref(prArc.ToHref);
            // The message is shown and this subtree is skipped, but the walk goes on with the
            // other nodes.
            if (elementDetail == null) {
                MsgBox.Show(MessageResource.GEN_02
                    + Environment.NewLine
                    + "Taxonomy Error: Element details not found for "
                    + prArc.ToHref, MessageBoxIcon.Error);
                return;
            } else {
                bool isHypercube = (elementDetail.SubstitutionGroup == "http://xbrl.org/2005/xbrldt:hypercubeItem");
                bool isTuple = (elementDetail.SubstitutionGroup == "http://www.xbrl.org/2003/instance:tuple");
                //only hypercube or tuple nodes get a layout of their own
                if (isHypercube || isTuple) {

                    string absPrEl = "";


                    TreeNode newTreeNode = null;
                    //it is tuple [not the main role element] so parent is needed, clone of it shall be compatible
                    if (isTuple) {
                        //by the function call tree node passes are children one
                        //hence clone parent, and get the abspr of clone|| Braces are needed [3/11/2019]
                        newTreeNode = (TreeNode)trnChild.Clone();
                        absPrEl = GetAbsPrElForHycTree(trnChild, absPrEl);
                    }
                    //it is hypercube so only tuple creation needed
                    //|| Braces are needed [3/11/2019]
                    else {
                        //clone of parent, and if one can find child element in it
                        newTreeNode = (TreeNode)trnChild.Parent.Clone();
                        TreeNode child = null;
                        // The path is built from the first sibling other than the hypercube. It
                        // falls back to the hypercube only when there is no sibling.
                        foreach (TreeNode trnChild1 in trnChild.Parent.Nodes) {
                            if (trnChild1.Index != trnChild.Index) {
                                child = trnChild1;
                                break;
                            }
                        }
                        if (child == null) {
                            child = trnChild;
                        }
                        absPrEl = GetAbsPrElForHycTree(child, absPrEl);
                    }


                    //common
                    LayoutTreeNode lyt = new LayoutTreeNode() {
                        LytTreeNode = newTreeNode,
                        AbsPrimEl = absPrEl,
                        RowsToHide = 0,
                        LayoutType = (isHypercube ? "LytHyc" : "LytTpl"),
                        LayoutTypeValue = prArc.ToHref
                    };
                    nodeList.Add(lyt);

                    // forSingleNonHycLayout == false
                    if (!forSingleNonHycLayout) {
                        SplitAddTreeNodeBeforeCurrentNode(prArc.ToHref, isHypercube, false, ref nodeList);
                    }

                    // This must follow the split above, because the split reads prevHyc as the
                    // previous cube when it trims the span.
                    prevHyc = prArc.ToHref;


                }

                //other nodes are searched further for hypercubes and tuples
                if (!isHypercube && !isTuple) {
                    // The walk only descends below plain nodes. Nothing under a hypercube or tuple
                    // gets a layout of its own.
                    for (int i = 0; i < trnChild.Nodes.Count; i++) {
                        GetAbstractTreeNodesForHypercubeOrTupleRecursive(trnChild.Nodes[i], ref nodeList);
                    }
                }
            }

        }

        /// <summary>
        /// According to the conditions splits the current node into the layout 
        /// based upon whether it is the last node in a layout
        /// </summary>
        private void SplitAddTreeNodeBeforeCurrentNode(string currHyc, bool isHyc, bool isLast, ref List<LayoutTreeNode> nodeList) {
            TreeNode newTreeNode = (TreeNode)this.mainTree.Clone();
            //splits node under current [wrt to current therefore additrional trees created]
            if (currHyc != "") {
                // Drops the current cube and everything after it, and the previous-cube trim below
                // drops everything up to and including that cube. What remains is the span between
                // the two.
                TrimNewTreeNodeNext(currHyc, newTreeNode, isHyc);
            }
            // assign the rows under which the header will be
            int rowsToHide = 0;

            if (prevHyc != "") {
                TrimNewTreeNodePrev(prevHyc, newTreeNode, isHyc);

                TreeNode newTreeNode1 = (TreeNode)this.mainTree.Clone();
                TreeNode test = FindHypercubeTreeNode(newTreeNode1, prevHyc);

                // For a tuple, the rows hidden are the tuple's ancestors. For a hypercube the unit
                // is its parent, so counting starts one level higher. For top > A > B > hypercube,
                // only A is counted, giving 1.
                bool prevIsTuple = (nodeList[nodeList.Count - 1].LayoutType == "LytTpl");
                if (prevIsTuple) {
                    test = test.Parent;
                } else {
                    test = test.Parent.Parent;
                }

                // Counting stops at the first node without a PresentationArc, so the top node is
                // never counted.
                while (test != null && test.Tag as PresentationArc != null) {
                    rowsToHide++;
                    test = test.Parent;
                }
            }

            //if above while loop leads to termination of root node[->wrong condition] 
            //use the tree created here and throw it away without making a layout else continue with the assignment.
            if (newTreeNode.Nodes.Count > 0) {
                string absPrEl = (newTreeNode.Nodes[0].Tag as PresentationArc).ToHref + "@" + (newTreeNode.Nodes[0].Tag as PresentationArc).PreferredLabel;

                //hypercubes other nodes only carry more than 1 node
                LayoutTreeNode lyt = (new LayoutTreeNode() {
                    LytTreeNode = newTreeNode,
                    AbsPrimEl = absPrEl,
                    RowsToHide = rowsToHide,
                    LayoutType = "LytLin"
                });

                //double check step
                if (rowsToHide == (lyt.GetIndentElementList().Count - 1)) {
                    return;
                }

                if (!isLast) {
                    //before the hypercube  [this layout doesn't indicate the cube; hence keep the target layout as
                    //last one
                    nodeList.Insert(nodeList.Count - 1, lyt);
                } else {
                    //splitting during last because of parent child relationship
                    nodeList.Add(lyt);
                }


            }

        }

        /// <summary>
        /// Checking for tuple for any tree; if tree consists tuple it is assigned in AbsPrEl lyyer node
        /// Since, we make additional trees for hypercubes, calling and passing first hypercube is going to
        /// mess the function.
        /// This function sees for any tuple in the selected branch
        /// </summary>
        private String GetAbsPrElForHycTree(TreeNode treeNode, string prel) {
            // Builds "top@l::...::node@l" by prepending ancestors until a node without a
            // PresentationArc. For top > A > B, called on B with "", it gives "A@l::B@l".
            if (treeNode != null && treeNode.Tag != null && treeNode.Tag as PresentationArc != null) {
                if (prel == "") {
                    prel = (treeNode.Tag as PresentationArc).ToHref + "@" + (treeNode.Tag as PresentationArc).PreferredLabel;
                } else {
                    prel = (treeNode.Tag as PresentationArc).ToHref + "@" + (treeNode.Tag as PresentationArc).PreferredLabel + "::" + prel;
                }
            } else {
                return prel;
            }
            prel = GetAbsPrElForHycTree(treeNode.Parent, prel);
            return prel;
        }

        private void TrimNewTreeNodeNext(string currHyc, TreeNode newTreeNode, bool isHyc) {
            TreeNode newTreeNode1 = FindHypercubeTreeNode(newTreeNode, currHyc);
            TreeNode chHyc = newTreeNode1;

            //if hypercube the process has to revert to that hypercube parent on which this hypercube hangs
            if (isHyc) {
                // A hypercube's layout is a clone of its parent, so that parent is the unit
                // trimmed.
                chHyc = newTreeNode1.Parent;
            }
            DeleteAllNodesBelow(chHyc, chHyc.Parent);
            chHyc.Remove();
        }

        private void DeleteAllNodesBelow(TreeNode currAbsPrTrn, TreeNode parTrn) {
            if (currAbsPrTrn == null || parTrn == null) {
                return;
            }
            bool found = false;
            for (int i = 0; i < parTrn.Nodes.Count; i++) {
                PresentationArc Pr1 = parTrn.Nodes[i].Tag as PresentationArc;
                PresentationArc Pr2 = currAbsPrTrn.Tag as PresentationArc;
                if (Pr1 == null || Pr2 == null) {
                    continue;
                }
                // Siblings are matched by href and preferred label, and the first match starts
                // removal. Siblings without a PresentationArc are never removed.
                if (Pr1.ToHref == Pr2.ToHref && Pr1.PreferredLabel == Pr2.PreferredLabel) {
                    found = true;
                    continue;
                }
                if (found) {
                    parTrn.Nodes[i].Remove();
                    i--;
                }
            }
            DeleteAllNodesBelow(parTrn, parTrn.Parent);
        }

        private void TrimNewTreeNodePrev(string prevHyc, TreeNode newTreeNode, bool isHyc) {
            TreeNode newTreeNode1 = this.FindHypercubeTreeNode(newTreeNode, prevHyc);
            TreeNode chHyc = newTreeNode1;

            if (isHyc) {
                chHyc = newTreeNode1.Parent;
            }

            DeleteAllNodesAbove(chHyc, chHyc.Parent);
            chHyc.Remove();
        }

        private void DeleteAllNodesAbove(TreeNode parAbsEl, TreeNode parTrn) {
            if (parAbsEl == null || parTrn == null) {
                return;
            }
            for (int i = 0; i < parTrn.Nodes.Count; i++) {
                // Siblings are matched by reference here, and everything before the match is
                // removed.
                if (parTrn.Nodes[i] == parAbsEl) {
                    break;
                }
                parTrn.Nodes[i].Remove();
                i--;
            }
            DeleteAllNodesAbove(parTrn, parTrn.Parent);
        }

        private TreeNode FindHypercubeTreeNode(TreeNode newTreeNode, string hycHref) {
            // Matches on href only, ignoring the label. The first node in pre-order wins, and null
            // is returned if there is none.
            if (newTreeNode.Tag as PresentationArc != null) {
                if (hycHref == (newTreeNode.Tag as PresentationArc).ToHref) {
                    return newTreeNode;
                }
            }
            foreach (TreeNode trnHyc in newTreeNode.Nodes) {
                TreeNode absRes = FindHypercubeTreeNode(trnHyc, hycHref);
                if (absRes != null) {
                    return absRes;
                }
            }
            return null;
        }

        private TreeNode FindTreeNodeByHrefLabelRole(TreeNode newTreeNode, string hrefLblRolStr) {

            if (newTreeNode.Tag as PresentationArc != null) {
                string hrefLblRolStr2 = (newTreeNode.Tag as PresentationArc).ToHref + "@" + (newTreeNode.Tag as PresentationArc).PreferredLabel;
                // The key is "href@label", the same format as AbsPrimEl parts. The first node in
                // pre-order wins.
                if (hrefLblRolStr == hrefLblRolStr2) {
                    return newTreeNode;
                }
            }
            foreach (TreeNode trnHyc in newTreeNode.Nodes) {
                TreeNode absRes = FindTreeNodeByHrefLabelRole(trnHyc, hrefLblRolStr);
                if (absRes != null) {
                    return absRes;
                }
            }
            return null;
        }
        #endregion
    }
}
