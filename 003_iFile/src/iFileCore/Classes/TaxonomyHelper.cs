/*
 * Builds Windows Forms TreeNode hierarchies from a loaded XBRL taxonomy for display. The
 * presentation, calculation and definition builders each make a root labeled with the link name,
 * fetch that link's top-level arcs from a TaxonomyManaging instance, and recurse depth-first,
 * giving each node the element's label and storing the arc in Tag; a node is attached to its
 * parent only after its own subtree is built. While recursing they set the shared isDimensionChild
 * flag around dimension items, and SetItemColor reads it to tell domain members from other
 * abstract items. GetTupleTree mirrors the loader's tuple data, and GetImportTree lists a schema's
 * linkbase references and, recursively, its imported schemas, using importPathsInWalk to stop
 * import cycles.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace iFile.iFileCore.Classes
{
    internal class TaxonomyHelper
    {
        /// <summary>
        /// One TaxonomyManaging per helper serves every label, element and arc lookup below.
        /// </summary>
        TaxonomyLoader.TaxonomyManaging txm = new TaxonomyLoader.TaxonomyManaging();
        /// <summary>
        /// Must be assigned before GetImportTree is called, because that method builds its bold
        /// font from it.
        /// </summary>
        public static Font m_font;

        /// <summary>
        /// Background colors per element kind, applied by SetItemColor.
        /// </summary>
        public class TreeviewItemColor
        {
            public static System.Drawing.Color LineItem = System.Drawing.Color.LightCyan;
            public static System.Drawing.Color Dimension = System.Drawing.Color.LightYellow;
            public static System.Drawing.Color Domain = System.Drawing.Color.LightGreen;
            public static System.Drawing.Color HycItem = System.Drawing.Color.LightCoral;
            public static System.Drawing.Color AbsPrEl = System.Drawing.Color.AliceBlue;
            public static System.Drawing.Color TplItm = System.Drawing.Color.LightGoldenrodYellow;
        }
        /// <summary>
        /// True while the recursion is inside a dimension item's subtree and set back to false when
        /// that subtree is done. Only GetPresentationTree resets it at the start of a build; the
        /// calculation and definition builders start with whatever value the last walk left.
        /// </summary>
        private bool isDimensionChild = false;
        /// <summary>
        /// Schema paths whose import tree is being built on the current call chain.
        /// </summary>
        private HashSet<string> importPathsInWalk = new HashSet<string>();
        // присл - Presentation links (full name - PresentationLinkbase)

        #region Presentation Arc
        public TreeNode GetPresentationTree(string prsLink)
        {
            // The root has no Tag, only the link name as Text.
            TreeNode absPrimEl = new TreeNode();
            absPrimEl.Text = prsLink; // В нодеэлемент нет артрибута, добавляем сами ссылку
            var prs = txm.GetPresentationArcs(prsLink);
            isDimensionChild = false;

            foreach (var prArc in prs)
            {
                GetPresentationTreeRecursive(prArc, ref absPrimEl);
            }
             
            return absPrimEl;
        }

        void GetPresentationTreeRecursive(TaxonomyLoader.PresentationArc prArc, ref TreeNode trn)
        {
            // Arcs to the consolidated or restated dimension elements are dropped together with
            // their whole subtree.
            if (prArc.ToHref != null && prArc.ToHref.ElementId() == TaxonomyLoader.InstanceContext.ConsolidatedDimensionId)
            {
                return;
            }
            if (prArc.ToHref != null && prArc.ToHref.ElementId() == TaxonomyLoader.InstanceContext.RestatedDimensionId)
            {
                return;
            }

            var tn = new TreeNode();
            // The label is looked up with the arc's preferred label role; the calculation and
            // definition builders use the standard label role instead.
            tn.Text = txm.GetLabelValue(prArc.ToHref, prArc.PreferredLabel);
            tn.Tag = prArc;
            var ele = txm.GetElementDetailByHref(prArc.ToHref);

            // Set before recursing so every descendant built in this call sees the flag, then
            // cleared after the children are done.
            if (ele.SubstitutionGroup == "http://xbrl.org/2005/xbrldt:dimensionItem")
            {
                isDimensionChild = true;
            }

            foreach (var prNode in prArc.Children)
            {
                GetPresentationTreeRecursive(prNode, ref tn);
            }

            if (ele.SubstitutionGroup == "http://xbrl.org/2005/xbrldt:dimensionItem")
            {
                isDimensionChild = false;
            }

            // The node is attached only after its children, so each parent receives a complete
            // subtree.
            trn.Nodes.Add(tn);
                
        }
        #endregion

        #region Calculation Arc
        public TreeNode GetCalculationTree(string calLink)
        {
            TreeNode absPrimEl = new TreeNode();
            absPrimEl.Text = calLink;
            var cals = txm.GetCalculationArcs(calLink);
            foreach (var calNode in cals)
            {
                GetCalculationTreeRecursive(calNode, ref absPrimEl);
            }

            return absPrimEl;
        }
        void GetCalculationTreeRecursive(TaxonomyLoader.CalculationArc calArc, ref TreeNode trn)
        {
            var tn = new TreeNode();
            // Calculation arcs carry no preferred label here, so the standard label role is used
            // for the text.
            tn.Text = txm.GetLabelValue(calArc.ToHref, "http://www.xbrl.org/2003/role/label");
            tn.Tag = calArc;
            var ele = txm.GetElementDetailByHref(calArc.ToHref);

            if (ele.SubstitutionGroup == "http://xbrl.org/2005/xbrldt:dimensionItem")
            {
                isDimensionChild = true;
            }

            foreach (var arcEle in calArc.Children)
            {
                GetCalculationTreeRecursive(arcEle, ref tn);
            }

            if (ele.SubstitutionGroup == "http://xbrl.org/2005/xbrldt:dimensionItem")
            {
                isDimensionChild = false;
            }

            trn.Nodes.Add(tn);
        }
        #endregion

        #region Definition Arc
        public TreeNode GetDefinitionTree(string dfLink)
        {
            TreeNode absPrimEl = new TreeNode();
            absPrimEl.Text = dfLink;
            var dfs = txm.GetDefinitionArcs(dfLink);
            foreach (var calNode in dfs)
            {
                GetDefinitionTreeRecursive(calNode, ref absPrimEl);
            }

            return absPrimEl;
        }
        void GetDefinitionTreeRecursive(TaxonomyLoader.DefinitionArc dfArc, ref TreeNode trn)
        {
            var tn = new TreeNode();
            tn.Text = txm.GetLabelValue(dfArc.ToHref, "http://www.xbrl.org/2003/role/label");
            // The definition arc is kept in Tag so callers can read arc data back from the node.
            tn.Tag = dfArc;
            var ele = txm.GetElementDetailByHref(dfArc.ToHref);

            if (ele.SubstitutionGroup == "http://xbrl.org/2005/xbrldt:dimensionItem")
            {
                isDimensionChild = true;
            }

            foreach (var arcEle in dfArc.Children)
            {
                GetDefinitionTreeRecursive(arcEle, ref tn);
            }

            if (ele.SubstitutionGroup == "http://xbrl.org/2005/xbrldt:dimensionItem")
            {
                isDimensionChild = false;
            }

            trn.Nodes.Add(tn);
        }
        #endregion
        /// <summary>
        /// Checks run in order and the first match wins: a non-abstract item gets LineItem; an
        /// abstract item gets Domain inside a dimension subtree and AbsPrEl elsewhere; hypercube,
        /// dimension and tuple elements get their own colors; any other substitution group leaves
        /// the color unchanged.
        /// </summary>
        void SetItemColor(ref TreeNode trn1, ref TaxonomyLoader.XsdElement xsdEl)
        {
            if (xsdEl.SubstitutionGroup == "http://www.xbrl.org/2003/instance:item" && !xsdEl.IsAbstract)
            {
                trn1.BackColor = TreeviewItemColor.LineItem;
            }
            else if (xsdEl.SubstitutionGroup == "http://www.xbrl.org/2003/instance:item" && xsdEl.IsAbstract && !isDimensionChild)
            {
                trn1.BackColor = TreeviewItemColor.AbsPrEl;
            }
            else if (xsdEl.SubstitutionGroup == "http://www.xbrl.org/2003/instance:item" && xsdEl.IsAbstract && isDimensionChild)
            {
                trn1.BackColor = TreeviewItemColor.Domain;
            }
            else if (xsdEl.SubstitutionGroup == "http://xbrl.org/2005/xbrldt:hypercubeItem")
            {
                trn1.BackColor = TreeviewItemColor.HycItem;
            }
            else if (xsdEl.SubstitutionGroup == "http://xbrl.org/2005/xbrldt:dimensionItem")
            {
                trn1.BackColor = TreeviewItemColor.Dimension;
            }
            else if (xsdEl.SubstitutionGroup == "http://www.xbrl.org/2003/instance:tuple")
            {
                trn1.BackColor = TreeviewItemColor.TplItm;
            }
        }

        public TreeNode GetTupleTree(string prsLink)
        {
            TreeNode absPrimEl = new TreeNode();
            absPrimEl.Text = prsLink;
            // Reads every tuple entry from the shared loaded DTS; prsLink only names the root and
            // does not filter the data.
            var prs = TaxonomyLoader.TaxonomyManaging._DTS.TplData;
            foreach (var cblocki in prs)
            {
                GetTupleTreeRecursive(cblocki, ref absPrimEl);
            }

            return absPrimEl;
        }

        void GetTupleTreeRecursive(TaxonomyLoader.TupleChildData element, ref TreeNode trn)
        {
            // Entries without a ParentElement are skipped together with their TupleChild lists.
            if (element.ParentElement != null)
            {
                var tn = new TreeNode();
                tn.Text = element.ParentElement.Name;
                tn.Tag = element;
                // TupleChild may be null, which is treated as having no children.
                if (element.TupleChild != null)
                {
                    foreach (var childblock in element.TupleChild)
                    {
                        GetTupleTreeRecursive(childblock, ref tn);
                    }
                }
                trn.Nodes.Add(tn);
            }
        }
        
        public TreeNode GetImportTree(string txPath)
        {
            Font m_font_bold = new Font(m_font, FontStyle.Bold);
            // Add returns false when the path is already on the current call chain, so only the
            // call that added it removes it at the end.
            bool addedToWalk = importPathsInWalk.Add(txPath);
            var treeImp = new TreeNode();
            treeImp.Text = txPath;
            treeImp.NodeFont = m_font_bold;
            foreach (var xsdSchema in TaxonomyLoader.TaxonomyManaging._DTS.XsdSchemas)
            {
                // Every schema whose FileName matches adds its own Linkbases and Imports groups.
                if (xsdSchema.FileName == txPath)
                {
                    // Добавляем в нод
                    // LinkBareReference
                    var trLink = new TreeNode("Linkbases");
                    foreach (var linkbaReference in xsdSchema.LinkbaseRefs)
                    {
                        var tlr = new TreeNode();
                        tlr.Text = linkbaReference.Href;
                        trLink.Nodes.Add(tlr);
                    }
                    treeImp.Nodes.Add(trLink);

                    // Импорты
                    var trImp = new TreeNode("Imports");
                    foreach (var imp in xsdSchema.Imports)
                    {
                        // Imports are listed by namespace, so each one is mapped back to a schema
                        // file name before recursing.
                        var impPath = txm.GetSchemaFileNameByNamespace(imp.ImpNs);
                        // A schema already on the current chain is left out, which ends cyclic
                        // imports; a schema reached through two separate branches still appears
                        // under both.
                        if (importPathsInWalk.Contains(impPath))
                            continue;
                        var tImp = GetImportTree(impPath);
                        tImp.NodeFont = m_font_bold;
                        if (tImp != null)
                            trImp.Nodes.Add(tImp);

                    }
                    treeImp.Nodes.Add(trImp);
                }
            }
            // Removing the path after its subtree is finished lets sibling branches include the
            // same schema again.
            if (addedToWalk)
                importPathsInWalk.Remove(txPath);
            return treeImp;
        }
    }
}
