/*
 * Loads an XBRL taxonomy into TaxonomyManaging._DTS and turns its arcs, tuples and schema imports
 * into WinForms TreeNode hierarchies for the taxonomy viewer. Loading passes its arguments to a
 * parameterless background worker through the tx_args field, and a second background step then
 * rebuilds and shows the viewer form. Each tree builder recurses over arc children, labels each
 * node through TaxonomyManaging and colors it by the element's substitution group. When the viewer
 * control's static IsSearching flag is on, matching nodes are marked in red. The isDimensionChild
 * field carries state through a recursion so that abstract items below a dimension are colored as
 * domains.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using iFile.Classes;
using TaxonomyLoader;
using Microsoft.Office.Tools.Excel;
using Excel = Microsoft.Office.Interop.Excel;
using sd = System.Drawing;
using TaxonomyViewerForm = iFile.iFileCore.UI.Forms.TaxonomyViewerForm;
using TaxonomyViewerUserControl = iFile.iFileCore.UI.UserControls.TaxonomyViewerUserControl;

namespace iFile.TaxonomyViewer
{
    class TaxonomyHelper
    {
        /// <summary>
        /// Base font for GetImportTree, which builds a bold variant from it; it must be assigned
        /// before that method runs.
        /// </summary>
        public static sd.Font m_font;

        /// <summary>
        /// A single TaxonomyManaging shared by every tree builder of this instance for label,
        /// element and arc lookups.
        /// </summary>
        private TaxonomyManaging txm = new TaxonomyManaging();
        /// <summary>
        /// True while the recursion is inside the subtree of a dimensionItem element; SetItemColor
        /// reads it.
        /// </summary>
        private bool isDimensionChild = false;

        public void LoadTaxonomyViewer()
        {
            // The file dialog appears only when no taxonomy is loaded yet. The second check below
            // runs after the load, so the viewer opens in either case once _DTS is set.
            if (TaxonomyManaging._DTS == null)
            {
                OpenFileDialog fileDia = new OpenFileDialog();
                fileDia.Title = "Please select a XBRL schema file";
                fileDia.Filter = "(Schema Files)|*.xsd";
                DialogResult dialogResult = fileDia.ShowDialog();

                if (dialogResult == DialogResult.OK)
                {
                    string entryPath = fileDia.FileName; 
                    
                    // The chosen path is written to the project config before loading starts, so
                    // it is stored even if the load throws.
                    CommonData._PROJECTCONFIG.TaxonomyPath = entryPath;
                    CommonData._PROJECTCONFIG.WriteProjectConfig();
                    
                    TaxonomyHelper txHlp = new TaxonomyHelper();
                    txHlp.LoadTaxonomy(entryPath, CommonData.GetPath("Download"),null,true);
                }
                else
                {
                    MessageBox.Show("NO Taxonomy Loaded !!");
                }
            }
            if (TaxonomyManaging._DTS != null)
            {
                TaxonomyViewerForm trForm = TaxonomyViewerForm.GetTaxonomyViewerForm();
                trForm.Show();
                trForm.Activate();
            }
        }

        /// <summary>
        /// Carries the LoadTaxonomy parameters to the worker, because BackgroundForm takes a method
        /// without arguments.
        /// </summary>
        public class DoTaxonomyWorkArgs
        {
            public string entryPath;
            public string downloadTaxonomyFolder;
            public ProxySettings prx;
            public bool LoadAllLinkbases;
        }

        public void LoadTaxonomy(string entryPath, string downloadTaxonomyFolder, ProxySettings prxSet, bool LoadAllLinkbases)
        {
            tx_args = new DoTaxonomyWorkArgs()
            {
                entryPath = entryPath,
                downloadTaxonomyFolder = downloadTaxonomyFolder,
                prx = prxSet,
                LoadAllLinkbases = LoadAllLinkbases
            };

            // The two steps run as separate BackgroundForm calls in this order. The taxonomy is
            // loaded first, and the viewer is rebuilt after the first call returns.
            BackgroundForm backgroundForm = new BackgroundForm(LoadTaxonomy, "Loading Taxonomy, please wait..");
            backgroundForm.RunBackgroundForm();
            BackgroundForm backgroundForm2 = new BackgroundForm(DoWorkAfterComplete, "Loading Taxonomy Viewer, please wait");
            backgroundForm2.RunBackgroundForm();
            GC.Collect();
        }
        private DoTaxonomyWorkArgs tx_args;

        /// <summary>
        /// Worker body for the first BackgroundForm. It reads tx_args, so the public LoadTaxonomy
        /// must set that field before starting it.
        /// </summary>
        private void LoadTaxonomy()
        {
            DoTaxonomyWorkArgs taxWrkArgs = tx_args;

            TaxonomyLoading tl = new TaxonomyLoading(taxWrkArgs.downloadTaxonomyFolder, taxWrkArgs.prx,null);
            tl.LoadEntireTaxonomy(taxWrkArgs.entryPath, taxWrkArgs.LoadAllLinkbases, true);
        }

        /// <summary>
        /// Discards any cached viewer form so the new one is built from the freshly loaded
        /// taxonomy. In Package mode the form is created and then hidden. Errors are swallowed, so
        /// the background form is closed in every case.
        /// </summary>
        private void DoWorkAfterComplete()
        {
            BackgroundForm.SetLabel("Loading Taxonomy Viewer, please wait");
            try
            {
                TaxonomyViewerForm.ClearTaxonomyViewerForm();
                TaxonomyViewerForm trForm = TaxonomyViewerForm.GetTaxonomyViewerForm();
                trForm.Show();
                if (CommonData._PROJECTCONFIG.ProjectMode == ProjectModeKeys.Package)
                {
                    trForm.Hide();
                }
            }
            catch {}

            BackgroundForm.CloseBackgroundForm();
        }
        /// <summary>
        /// Builds one presentation link as a tree whose root text is the link name.
        /// isDimensionChild is cleared before the walk, and IsSearching is turned off after the
        /// build, so a search highlights only the next tree built.
        /// </summary>
        public TreeNode GetPresentationTree(string prsLink)
        {
            TreeNode trn = new TreeNode();
            trn.Text = prsLink;
            List<PresentationArc> prList = txm.GetPresentationArcs(prsLink);

            isDimensionChild = false;
            foreach (PresentationArc prArc in prList)
            {
                GetPresentationTreeRecursive(prArc, ref trn);
            }

            TaxonomyViewerUserControl.IsSearching = false;

            return trn;
        }
        /// <summary>
        /// Recursion is depth-first: children are attached to tn1 before tn1 is attached to trn.
        /// Labels use the arc's preferred label role. The search compares the lower-cased label
        /// text, element name and id in that order, and highlights the node on the first match.
        /// </summary>
        private void GetPresentationTreeRecursive(PresentationArc prArc, ref TreeNode trn)
        {
            TreeNode tn1;

            tn1 = new TreeNode();
            
            tn1.Text = txm.GetLabelValue(prArc.ToHref, prArc.PreferredLabel);
            tn1.Tag = prArc;

            XsdElement xsdEl = txm.GetElementDetailByHref(prArc.ToHref);

            SetItemColor(ref tn1, ref xsdEl);
            
            // Example: for a dimension whose child is an abstract item, the flag is true while the
            // child is colored, so the child gets Domain green instead of AbsPrEl. The flag is
            // cleared once the dimension's children are done.
            if (xsdEl.SubstitutionGroup == "http://xbrl.org/2005/xbrldt:dimensionItem")
                isDimensionChild = true;

            foreach (PresentationArc pa in prArc.Children)
            {
                GetPresentationTreeRecursive(pa, ref tn1);
            }

            if (xsdEl.SubstitutionGroup == "http://xbrl.org/2005/xbrldt:dimensionItem") 
                isDimensionChild = false;

            // The node is attached before highlighting, and an expanded node expands its new
            // parent, so every ancestor of a hit ends up expanded.
            trn.Nodes.Add(tn1);
            if (tn1.IsExpanded) trn.Expand();
            
            if (TaxonomyViewerUserControl.IsSearching)
            {
                if (tn1.Text.ToLower().Contains(TaxonomyViewerUserControl.Srchtxt.ToLower()))
                {
                    HighLightSearchItem(ref tn1);
                }
                else if (xsdEl.Name.ToLower().Contains(TaxonomyViewerUserControl.Srchtxt.ToLower()))
                {
                    HighLightSearchItem(ref tn1);
                }
                else if (xsdEl.Id.ToLower().Contains(TaxonomyViewerUserControl.Srchtxt.ToLower()))
                {
                    HighLightSearchItem(ref tn1);
                }
            }
        }

        /// <summary>
        /// Built like the presentation tree, except that labels always use the standard label role
        /// and the search matches label text only. isDimensionChild is not reset before this walk.
        /// </summary>
        public TreeNode GetCalculationTree(string calLink)
        {
            TreeNode trn = new TreeNode();
            trn.Text = calLink;
            List<CalculationArc> calList = txm.GetCalculationArcs(calLink);
            foreach (CalculationArc calArc in calList)
            {
                GetCalculationTreeRecursive(calArc, ref trn);
            }

            TaxonomyViewerUserControl.IsSearching = false;


            return trn;
        }
        private void GetCalculationTreeRecursive(CalculationArc calArc, ref TreeNode trn)
        {
            var tn1 = new TreeNode();
            
            tn1.Text = txm.GetLabelValue(calArc.ToHref, "http://www.xbrl.org/2003/role/label");
            tn1.Tag = calArc;

            XsdElement xsdEl = txm.GetElementDetailByHref(calArc.ToHref);

            SetItemColor(ref tn1, ref xsdEl);
            if (xsdEl.SubstitutionGroup == "http://xbrl.org/2005/xbrldt:dimensionItem") 
                isDimensionChild = true;

            foreach (CalculationArc calChArc in calArc.Children)
            {
                GetCalculationTreeRecursive(calChArc, ref tn1);
            }

            if (xsdEl.SubstitutionGroup == "http://xbrl.org/2005/xbrldt:dimensionItem") 
                isDimensionChild = false;

            // Same attach-then-expand order as the presentation tree, so an expanded subtree also
            // expands the node it is added to.
            trn.Nodes.Add(tn1);
            if (tn1.IsExpanded) trn.Expand();

            if (TaxonomyViewerUserControl.IsSearching)
            {
                if (tn1.Text.ToLower().Contains(TaxonomyViewerUserControl.Srchtxt.ToLower()))
                {
                    HighLightSearchItem(ref tn1);
                }
            }
        }

        /// <summary>
        /// Definition links are built the same way as calculation links, with arcs taken from
        /// GetDefinitionArcs.
        /// </summary>
        public TreeNode GetDefinitionTree(string dfLink)
        {
            TreeNode trn = new TreeNode();
            trn.Text = dfLink;
            List<DefinitionArc> dfList = txm.GetDefinitionArcs(dfLink);
            foreach (DefinitionArc dfArc in dfList)
            {
                GetDefinitionTreeRecursive(dfArc, ref trn);
            }

            TaxonomyViewerUserControl.IsSearching = false;

            return trn;
        }
        private void GetDefinitionTreeRecursive(DefinitionArc dfArc, ref TreeNode trn)
        {
            var tn1 = new TreeNode();
            
            tn1.Text = txm.GetLabelValue(dfArc.ToHref, "http://www.xbrl.org/2003/role/label");
            tn1.Tag = dfArc;

            XsdElement xsdEl = txm.GetElementDetailByHref(dfArc.ToHref);

            SetItemColor(ref tn1, ref xsdEl);
            if (xsdEl.SubstitutionGroup == "http://xbrl.org/2005/xbrldt:dimensionItem") 
                isDimensionChild = true;

            foreach (DefinitionArc dfChArc in dfArc.Children)
            {
                GetDefinitionTreeRecursive(dfChArc, ref tn1);
            }

            if (xsdEl.SubstitutionGroup == "http://xbrl.org/2005/xbrldt:dimensionItem") 
                isDimensionChild = false;

            trn.Nodes.Add(tn1);
            if (tn1.IsExpanded) trn.Expand();

            if (TaxonomyViewerUserControl.IsSearching)
            {
                if (tn1.Text.ToLower().Contains(TaxonomyViewerUserControl.Srchtxt.ToLower()))
                {
                    HighLightSearchItem(ref tn1);
                }
            }
        }
        /// <summary>
        /// Colors the node red and expands each ancestor reachable from it. At call time the chain
        /// ends at the root of the subtree still being built, so ancestors above that root are
        /// expanded later by the IsExpanded check in the caller.
        /// </summary>
        private void HighLightSearchItem(ref TreeNode trn1)
        {
            trn1.ForeColor = System.Drawing.Color.Red;

            for (var parentNode = trn1; parentNode.Parent != null; parentNode = parentNode.Parent)
            {
                parentNode.Parent.Expand();
            }
        }
        /// <summary>
        /// Branches are tested in order. A non-abstract item is a LineItem whatever the flag says.
        /// An abstract item is AbsPrEl outside a dimension and Domain inside one. Elements of any
        /// other substitution group keep the default background.
        /// </summary>
        private void SetItemColor(ref TreeNode trn1, ref XsdElement xsdEl)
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
       
        /// <summary>
        /// Shared, assignable colors that SetItemColor uses for each kind of element.
        /// </summary>
        public class TreeviewItemColor
        {
            public static sd.Color LineItem = sd.Color.LightCyan;
            public static sd.Color Dimension = sd.Color.LightYellow;
            public static sd.Color Domain = sd.Color.LightGreen;
            public static sd.Color HycItem = sd.Color.LightCoral;
            public static sd.Color AbsPrEl = sd.Color.AliceBlue;
            public static sd.Color TplItm = sd.Color.LightGoldenrodYellow;
        }

        /// <summary>
        /// prsLink only names the root. The nodes come from every entry of the loaded DTS tuple
        /// data, not from a link.
        /// </summary>
        public TreeNode GetTupleTree(string prsLink)
        {
            TreeNode trn = new TreeNode();
            trn.Text = prsLink;
            List<TupleChildData> tplList = TaxonomyManaging._DTS.TplData;

            foreach (TupleChildData tplChData in tplList)
            {
                GetTupleTreeRecursive(tplChData, ref trn);
            }

            return trn;
        }

        private void GetTupleTreeRecursive(TupleChildData element, ref TreeNode trn) {
            // An entry without a parent element is skipped together with all of its tuple
            // children.
            if (element.ParentElement == null) return;
            TreeNode tn1 = new TreeNode(element.ParentElement.Name);
            tn1.Tag = element;
            List<TaxonomyLoader.TupleChildData> tplData = element.TupleChild;
            if (tplData != null) {
                foreach (TupleChildData tplCld in tplData) {
                    GetTupleTreeRecursive(tplCld, ref tn1);
                }
            }
            trn.Nodes.Add(tn1);
        }

        /// <summary>
        /// Counts GetImportTree calls on this instance. Past 1000 calls, recursion stops
        /// by returning null, which bounds cycles between schemas that import each other.
        /// </summary>
        public int impX;
        /// <summary>
        /// Returns a node for the schema whose file name equals txPath. It holds a Linkbases group
        /// with each linkbase href and an Imports group with a recursive subtree for each imported
        /// namespace. If no schema matches, the node has no children; if several match, each adds
        /// its own pair of groups.
        /// </summary>
        public TreeNode GetImportTree(string txPath)
        {
            if (impX > 1000) return null;
            impX++;
            // Bold variant of m_font, applied to this node and to each imported subtree.
            sd.Font boldItalicFont = new sd.Font(m_font, sd.FontStyle.Bold);

            TreeNode trn = new TreeNode();
            trn.Text = txPath;
            trn.NodeFont = boldItalicFont;

            foreach (XsdSchema xsd in TaxonomyManaging._DTS.XsdSchemas)
            {
                if (xsd.FileName == txPath)
                {
                    TreeNode tnLb = new TreeNode("Linkbases");

                    foreach (LinkbaseRef lbRs in xsd.LinkbaseRefs)
                    {
                        TreeNode tnLbItem = new TreeNode();
                        tnLbItem.Text = lbRs.Href;
                        tnLb.Nodes.Add(tnLbItem);
                    }

                    trn.Nodes.Add(tnLb);

                    TreeNode tnImp = new TreeNode("Imports");
                    foreach (Import im in xsd.Imports)
                    {
                        // Imports are given by namespace, so the namespace is mapped to a schema
                        // file name before recursing. A null result from the call limit leaves
                        // that import out.
                        string imPath = txm.GetSchemaFileNameByNamespace(im.ImpNs);
                        TreeNode tnImpItem = GetImportTree(imPath);
                        if (tnImpItem != null)
                        {
                            tnImpItem.NodeFont = boldItalicFont;
                            tnImp.Nodes.Add(tnImpItem);
                        }
                    }

                    trn.Nodes.Add(tnImp);
                }
            }
            
            return trn;
        }
    }
}
