/*
 * Loads an XBRL taxonomy behind two progress forms and then turns its presentation, calculation
 * and definition arcs, tuple data and schema imports into WinForms TreeNode hierarchies. The
 * public LoadTaxonomy saves its arguments in tx_args, and the parameterless private overload run
 * by BackgroundForm reads them from there. The tree builders ask txm for arcs, labels and element
 * details, or read the static TaxonomyManaging._DTS directly. Each node's back colour comes from
 * its element's substitution group and abstract flag. The shared isDimensionChild flag decides
 * whether an abstract item is coloured as a domain. GetImportTree reads m_font and the impX
 * counter, so m_font must be set before it is called.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using TaxonomyLoader;

namespace FilingInformation
{
    class TaxonomyHelper
    {
        /// <summary>
        /// Holds the arguments of one LoadTaxonomy call so the parameterless worker can read them
        /// through tx_args.
        /// </summary>
        public class DoTaxonomyWorkArgs
        {
            public string entryPath;
            public string downloadTaxonomyFolder;
            public TaxonomyLoader.ProxySettings prx;
            public bool LoadAllLinkbases;
        }
        /// <summary>
        /// Used by GetImportTree as the base for its bold node font.
        /// </summary>
        public static Font m_font;
        private TaxonomyManaging txm = new TaxonomyManaging();
        /// <summary>
        /// Replaced on every public LoadTaxonomy call; the worker reads whichever set was stored
        /// last.
        /// </summary>
        DoTaxonomyWorkArgs tx_args;

        public void LoadTaxonomy(string entryPath, string downloadTaxonomyFolder, TaxonomyLoader.ProxySettings prxSet, bool LoadAllLinkbases)
        {
            tx_args = new DoTaxonomyWorkArgs();
            tx_args.entryPath = entryPath; tx_args.downloadTaxonomyFolder = downloadTaxonomyFolder; tx_args.prx = prxSet; tx_args.LoadAllLinkbases = LoadAllLinkbases;
            // The method group resolves to the parameterless private LoadTaxonomy, which takes its
            // inputs from tx_args filled just above.
            BackgroundForm bf = new BackgroundForm(LoadTaxonomy, "Loading Taxonomy, please wait..");
            bf.RunBackgroundForm();

            // The second progress form runs DoWorkAfterComplete, which only updates the label and
            // closes the form.
            bf = new BackgroundForm(DoWorkAfterComplete, "Loading Taxonomy Viewer, please wait");
            bf.RunBackgroundForm();

            GC.Collect();
        }
        private void LoadTaxonomy()
        {
            try
            {
                DoTaxonomyWorkArgs args = tx_args;
                TaxonomyLoading taxonomyLoading = new TaxonomyLoading(args.downloadTaxonomyFolder, args.prx, null);
                taxonomyLoading.LoadEntireTaxonomy(args.entryPath, args.LoadAllLinkbases, true, false);
            }
            catch (Exception exp)
            {
                ApplicationLog.WriteLog(exp);
                // Logs and rethrows, so the form is closed below only when loading returns
                // normally.
                throw exp;
            }
            BackgroundForm.CloseBackgroundForm();
        }
        private void DoWorkAfterComplete()
        {
            BackgroundForm.SetLabel("Loading Taxonomy Viewer, please wait");
            BackgroundForm.CloseBackgroundForm();
        }

        /// <summary>
        /// Set while the recursion is inside a dimensionItem's subtree and read by SetItemColor to
        /// tell Domain from AbsPrEl for abstract items.
        /// </summary>
        bool isDimensionChild = false;

        /// <summary>
        /// Builds a root node titled with the link role and adds one subtree per top-level arc,
        /// after clearing isDimensionChild.
        /// </summary>
        public TreeNode GetPresentationTree(string prsLink)
        {
            TreeNode trn = new TreeNode();
            trn.Text = prsLink;
            List<PresentationArc> prArcList = txm.GetPresentationArcs(prsLink);
            isDimensionChild = false;
            foreach (PresentationArc prArc in prArcList)
            {
                GetPresentationTreeRecursive(prArc, ref trn);
            }
            return trn;
        }
        private void GetPresentationTreeRecursive(PresentationArc prArc, ref TreeNode trn)
        {
            TreeNode trn1 = new TreeNode();
            // Uses the arc's preferred label role, so the same concept can show different text
            // under different parents.
            trn1.Text = txm.GetLabelValue(prArc.ToHref, prArc.PreferredLabel);
            trn1.Tag = prArc; // store in tag to view if needed later
            XsdElement xsdEl = txm.GetElementDetailByHref(prArc.ToHref);
            // Colour is chosen before the flag changes. For a dimensionItem D with an abstract
            // item child X, D gets Dimension, the flag turns true, X gets Domain, and after D's
            // children an abstract sibling of D gets AbsPrEl again.
            SetItemColor(ref trn1, ref xsdEl);
            if (xsdEl.SubstitutionGroup == "http://xbrl.org/2005/xbrldt:dimensionItem") isDimensionChild = true;
            foreach (PresentationArc prArc2 in prArc.Children)
            {
                GetPresentationTreeRecursive(prArc2, ref trn1);
            }
            // Clears the flag once the dimension's children are done, so later siblings are
            // coloured outside the dimension.
            if (xsdEl.SubstitutionGroup == "http://xbrl.org/2005/xbrldt:dimensionItem") isDimensionChild = false;
            // Each node joins its parent only after its own children are built, keeping the arc
            // order.
            trn.Nodes.Add(trn1);
        }

        /// <summary>
        /// Same pattern as the presentation tree, but it does not clear isDimensionChild first, so
        /// it starts from whatever value the previous build left.
        /// </summary>
        public TreeNode GetCalculationTree(string calLink)
        {
            TreeNode trn = new TreeNode();
            trn.Text = calLink;
            List<CalculationArc> calArcList = txm.GetCalculationArcs(calLink);
            foreach (CalculationArc calArc in calArcList)
            {
                GetCalculationTreeRecursive(calArc, ref trn);
            }
            return trn;
        }
        private void GetCalculationTreeRecursive(CalculationArc calArc, ref TreeNode trn)
        {
            TreeNode trn1 = new TreeNode();
            // Always uses the standard label role, because calculation arcs are labelled without a
            // preferred label here.
            trn1.Text = txm.GetLabelValue(calArc.ToHref, "http://www.xbrl.org/2003/role/label");
            trn1.Tag = calArc; // store in tag to view if needed later
            XsdElement xsdEl = txm.GetElementDetailByHref(calArc.ToHref);
            SetItemColor(ref trn1, ref xsdEl);
            if (xsdEl.SubstitutionGroup == "http://xbrl.org/2005/xbrldt:dimensionItem") isDimensionChild = true;
            foreach (CalculationArc calArc2 in calArc.Children)
            {
                GetCalculationTreeRecursive(calArc2, ref trn1);
            }
            if (xsdEl.SubstitutionGroup == "http://xbrl.org/2005/xbrldt:dimensionItem") isDimensionChild = false;
            trn.Nodes.Add(trn1);
        }

        /// <summary>
        /// Builds the definition-link tree in the same way, also without clearing isDimensionChild
        /// first.
        /// </summary>
        public TreeNode GetDefinitionTree(string dfLink)
        {
            TreeNode trn = new TreeNode();
            trn.Text = dfLink;
            List<DefinitionArc> dfArcList = txm.GetDefinitionArcs(dfLink);
            foreach (DefinitionArc dfArc in dfArcList)
            {
                GetDefinitionTreeRecursive(dfArc, ref trn);
            }
            return trn;
        }
        private void GetDefinitionTreeRecursive(DefinitionArc dfArc, ref TreeNode trn)
        {
            TreeNode trn1 = new TreeNode();
            trn1.Text = txm.GetLabelValue(dfArc.ToHref, "http://www.xbrl.org/2003/role/label");
            trn1.Tag = dfArc; // store in tag to view if needed later
            XsdElement xsdEl = txm.GetElementDetailByHref(dfArc.ToHref);
            SetItemColor(ref trn1, ref xsdEl);
            if (xsdEl.SubstitutionGroup == "http://xbrl.org/2005/xbrldt:dimensionItem") isDimensionChild = true;
            foreach (DefinitionArc dfArc2 in dfArc.Children)
            {
                GetDefinitionTreeRecursive(dfArc2, ref trn1);
            }
            if (xsdEl.SubstitutionGroup == "http://xbrl.org/2005/xbrldt:dimensionItem") isDimensionChild = false;
            trn.Nodes.Add(trn1);
        }

        /// <summary>
        /// Marks the node red and expands every ancestor up to the root so the node is visible in
        /// the tree.
        /// </summary>
        private void HighLightSearchItem(ref TreeNode trn1)
        {
            trn1.ForeColor = Color.Red;
            TreeNode trn = trn1;
            while (trn.Parent != null)
            {
                trn.Parent.Expand();
                trn = trn.Parent;
            }
        }
        /// <summary>
        /// The first matching branch wins. Non-abstract items are always LineItem, abstract items
        /// split on isDimensionChild, and substitution groups not listed keep the default back
        /// colour.
        /// </summary>
        private void SetItemColor(ref TreeNode trn1, ref XsdElement xsdEl)
        {
            if (xsdEl.SubstitutionGroup == "http://www.xbrl.org/2003/instance:item" && !xsdEl.IsAbstract) trn1.BackColor = TreeviewItemColor.LineItem;
            else if (xsdEl.SubstitutionGroup == "http://www.xbrl.org/2003/instance:item" && xsdEl.IsAbstract && !isDimensionChild) trn1.BackColor = TreeviewItemColor.AbsPrEl;
            else if (xsdEl.SubstitutionGroup == "http://www.xbrl.org/2003/instance:item" && xsdEl.IsAbstract && isDimensionChild) trn1.BackColor = TreeviewItemColor.Domain;
            else if (xsdEl.SubstitutionGroup == "http://xbrl.org/2005/xbrldt:hypercubeItem") trn1.BackColor = TreeviewItemColor.HycItem;
            else if (xsdEl.SubstitutionGroup == "http://xbrl.org/2005/xbrldt:dimensionItem") trn1.BackColor = TreeviewItemColor.Dimension;
            else if (xsdEl.SubstitutionGroup == "http://www.xbrl.org/2003/instance:tuple") trn1.BackColor = TreeviewItemColor.TplItm;
        }
        /// <summary>
        /// Static and writable, so changing a colour affects every node coloured afterwards.
        /// </summary>
        public class TreeviewItemColor
        {
            public static Color LineItem = Color.LightCyan;
            public static Color Dimension = Color.LightYellow;
            public static Color Domain = Color.LightGreen;
            public static Color HycItem = Color.LightCoral;
            public static Color AbsPrEl = Color.AliceBlue;
            public static Color TplItm = Color.LightGoldenrodYellow;
        }


        /// <summary>
        /// Builds the tree from all of _DTS.TplData; prsLink is used only as the root text.
        /// </summary>
        public TreeNode GetTupleTree(string prsLink)
        {
            TreeNode trn = new TreeNode();
            trn.Text = prsLink;
            List<TupleChildData> txml = TaxonomyManaging._DTS.TplData;
            foreach (TupleChildData element in txml)
            {
                GetTupleTreeRecursive(element, ref trn);
            }
            return trn;
        }
        private void GetTupleTreeRecursive(TupleChildData element, ref TreeNode trn)
        {
            // An entry with no ParentElement is skipped together with all its children.
            if (element.ParentElement != null)
            {
                TreeNode trn1 = new TreeNode();
                trn1.Text = element.ParentElement.Name;
                trn1.Tag = element; // store in tag to view if needed later
                // A null TupleChild marks a leaf.
                if (element.TupleChild != null)
                {
                    foreach (TupleChildData element1 in element.TupleChild)
                    {
                        GetTupleTreeRecursive(element1, ref trn1);
                    }
                }
                trn.Nodes.Add(trn1);
            }
        }

        /// <summary>
        /// Counts GetImportTree calls and is never reset here. Past 1000 calls, every later call
        /// returns null, and the recursive caller drops null children, which bounds cycles between
        /// schemas that import each other.
        /// </summary>
        public int impX = 0;
        public TreeNode GetImportTree(string txPath)
        {
            // With the counter starting at 0, calls 1 to 1001 build nodes and the 1002nd call
            // returns null.
            if (impX > 1000) return null; // for bug IWT-2751
            impX++;
            // One bold font is shared by this root and every import child attached to it.
            Font ft = new Font(m_font, FontStyle.Bold);
            TreeNode trn = new TreeNode();
            trn.Text = txPath;
            trn.NodeFont = ft;

            // Every schema whose FileName matches adds its own Linkbases and Imports groups. If
            // none matches, the root is returned with no children.
            foreach (XsdSchema xsds in TaxonomyManaging._DTS.XsdSchemas)
            {
                if (xsds.FileName == txPath)
                {
                    TreeNode treeNode = new TreeNode("Linkbases");
                    foreach (LinkbaseRef lbr in xsds.LinkbaseRefs)
                    {
                        TreeNode trn1 = new TreeNode();
                        trn1.Text = lbr.Href;
                        treeNode.Nodes.Add(trn1);
                    }
                    trn.Nodes.Add(treeNode);
                    TreeNode treeNode2nd = new TreeNode("Imports");
                    foreach (Import imp in xsds.Imports)
                    {
                        // Maps the imported namespace to a schema file and recurses, which counts
                        // toward impX.
                        string nextPath = txm.GetSchemaFileNameByNamespace(imp.ImpNs);
                        TreeNode treeNode2 = GetImportTree(nextPath);
                        if (treeNode2 != null)
                        {
                            // Sets the node's font to this level's bold font.
                            treeNode2.NodeFont = ft;
                            treeNode2nd.Nodes.Add(treeNode2);
                        }
                    }
                    trn.Nodes.Add(treeNode2nd);
                }
            }
            return trn;
        }
    }
}
