/*
 * Lets the user search an XBRL presentation tree shown in trvwPres and open a chosen element on
 * the Excel template. The extended link picked in cmbxNewPrsLink is loaded as a tree. A search
 * then highlights nodes in up to three passes: node text match, synonym element ids found directly
 * in the tree, and the top calculation parent of a synonym or label hit found through the
 * calculation linkbases. Later, selecting a presentation node reuses the last search text to find
 * a related calculation child and shows that calculation link in trvwResult. The passes share
 * state through fields such as Srchtxt, exactMatch, isStep2Complete and isSearchFound, so a caller
 * must clear a flag before the helper that sets it runs.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using iFile.iFileCore.Utility;
using TaxonomyLoader;
using System.Linq;
using iFile.iFileCustom;
using iFile.iFileCustom.Classes;
using iFile.iFileCore.Classes;
using System.IO.IsolatedStorage;
using iFile.iFileCustom.Utility;

namespace iFile.iFileCore.UI.UserControls
{
    public partial class TaxonomySearchUserControl : UserControl
    {

        /// <summary>
        /// The ignore list is read only here, so changes to the IgnoreWords file apply only to
        /// controls created afterwards.
        /// </summary>
        public TaxonomySearchUserControl()
        {
            InitializeComponent();
            iFile.iFileCustom.UI.Forms.BaseForm.IntializeValuesCommon(this);
            ignoreWords = GetIgnoreParentSearchElement();
        }
        #region Vaiables
        TaxonomyManaging txm = new TaxonomyManaging();
        TaxonomyHelper txh = new TaxonomyHelper();
        /// <summary>
        /// Static, so the last search text is shared by every instance of this control;
        /// trvwPres_AfterSelect reads it again after the search has finished.
        /// </summary>
        public static string Srchtxt;
        /// <summary>
        /// Running pre-order counter for GetTreeNodeIndex; GetMinTagLinkForTreeNode resets it to
        /// zero before each lookup.
        /// </summary>
        int trnPrsIdx;
        /// <summary>
        /// Elements whose calculation subtrees are not searched; null means nothing is excluded.
        /// </summary>
        List<SearchKeywordsElement> ignoreWords = null;
        /// <summary>
        /// One flag per trvwPres node, in pre-order across all roots, true where the node was
        /// LightGray when recorded; an empty list means every element may be selected.
        /// </summary>
        List<bool> minTagIndexs = new List<bool>();
        /// <summary>
        /// Set on each search: true when the query was wrapped in double quotes, which makes
        /// MatchString compare whole strings with case.
        /// </summary>
        bool exactMatch = false;
        ActionAutoTag aat = new ActionAutoTag();
        /// <summary>
        /// Set by step2SearchRec on any element-id hit; callers clear it just before Step2Search
        /// and read it right after.
        /// </summary>
        bool isStep2Complete = false;
        /// <summary>
        /// Set only by HighlightSearch; if it is still false after all passes, the no-result
        /// message is shown.
        /// </summary>
        bool isSearchFound = false;
        bool showResWindow = false;
        #endregion

        #region Presentation

        /// <summary>
        /// Load XBRL presentations
        /// </summary>
        public void LoadNewPresentation(List<TaxonomyLoader.TaxonomyManaging.ExtendedLink> prsLinks)
        {
            // The result panel stays hidden until a related-child lookup opens it in
            // LoadTrvwResult.
            splitContainer1.Panel2Collapsed = true;
            cmbxNewPrsLink.DisplayMember = "Title";
            cmbxNewPrsLink.DataSource = prsLinks;
            if (prsLinks != null && prsLinks.Count > 0)
            {
                cmbxNewPrsLink.SelectedIndex = 0;
                trvwPres.CheckBoxes = false;
                // The handler is called directly with a null EventArgs, which it never reads, so
                // the tree is built for the first link. For a null or empty list the handler is
                // not called here and trvwPres keeps its previous nodes.
                cmbxPrsLink_SelectedIndexChanged(cmbxNewPrsLink, null);
            }
        }

        public void SelectExtendedLink(string exLinkRoleUri, Microsoft.Office.Interop.Excel.Worksheet ws)
        {
            splitContainer1.Panel2Collapsed = true;
            // The data source must be the list bound by LoadNewPresentation; an unknown role URI
            // leaves the selection and the tree unchanged.
            List<TaxonomyManaging.ExtendedLink> prsLinks = cmbxNewPrsLink.DataSource as List<TaxonomyManaging.ExtendedLink>;
            int selectedIndex = prsLinks.FindIndex(p => p.RoleUri == exLinkRoleUri);
            if (selectedIndex != -1)
            {
                // When this changes the index, SelectedIndexChanged rebuilds trvwPres for this
                // link before the minimum-tagging pass below reads Nodes[0].
                cmbxNewPrsLink.SelectedIndex = selectedIndex;
                MinimumTaggingBL mtBl = new MinimumTaggingBL();
                List<MinimumTagSheetsMinimumTagSheetElement> minElements = null;
                MinimumTagSheetsMinimumTagSheet minSheet = null;
                if (mtBl.IsMinimumTaggingPresentInExtLink(exLinkRoleUri, ref minSheet))
                {
                    if (minSheet != null)
                    {
                        minElements = minSheet.Element;
                        if (minElements != null)
                        {
                            trvwPres.CheckBoxes = false;
                            TreeNode tn = trvwPres.Nodes[0];
                            // Only the first root is passed to SetMinimumTaggingTreeView, but
                            // flags are then collected from every root so their positions match
                            // the numbering in GetTreeNodeIndex.
                            mtBl.SetMinimumTaggingTreeView(tn, minElements, ws, false);
                            trvwPres.Update();
                            minTagIndexs = new List<bool>();
                            foreach (TreeNode rootNode in trvwPres.Nodes)
                            {
                                FillMinTagIndexes(rootNode);
                            }
                        }
                    }
                }
                else
                {
                    // Without a minimum-tagging sheet the flag list is emptied, which
                    // GetMinTagLinkForTreeNode treats as all elements allowed; only the first root
                    // and its direct children are expanded.
                    minTagIndexs = new List<bool>();
                    trvwPres.CheckBoxes = false;
                    trvwPres.Nodes[0].Expand();
                    foreach (TreeNode tn in trvwPres.Nodes[0].Nodes)
                    {
                        tn.Expand();
                    }
                }
            }
        }

        /// <summary>
        /// Pre-order walk: a node's flag is added before its children's. Example: root A with
        /// children B (LightGray) and C gives [false, true, false].
        /// </summary>
        private void FillMinTagIndexes(TreeNode trn)
        {
            if (trn.BackColor == System.Drawing.Color.LightGray)
            {
                minTagIndexs.Add(true);
            }
            else
            {
                minTagIndexs.Add(false);
            }
            foreach (TreeNode tnNode in trn.Nodes)
            {
                FillMinTagIndexes(tnNode);
            }
        }

        /// <summary>
        /// Shows the link title and rebuilds trvwPres from that link's presentation tree. When the
        /// tool language is "ms" and _LABELDESC has an entry whose EngLabel equals the title, its
        /// ArLabel is shown instead.
        /// </summary>
        private void cmbxPrsLink_SelectedIndexChanged(object sender, EventArgs e)
        {
            ComboBox cmbxTemp = sender as ComboBox;
            // Index -1 occurs when the list is emptied or rebound; in that case nothing is
            // rebuilt.
            if (cmbxTemp.SelectedIndex < 0)
                return;
            string varPrsLink = (cmbxTemp.SelectedValue as TaxonomyManaging.ExtendedLink).RoleUri;
            string sheetTitle = (cmbxTemp.SelectedValue as TaxonomyManaging.ExtendedLink).Title;
            if (CommonData._ToolLanguage == "ms")
            {
                if (CommonData._LABELDESC != null && CommonData._LABELDESC.Count > 0)
                {
                    LabelDescripttion labelDesc = CommonData._LABELDESC.Find(p => p.EngLabel == sheetTitle);
                    if (labelDesc != null)
                    {
                        sheetTitle = labelDesc.ArLabel;
                    }
                }
            }
            txtNameOfTemplate.Text = sheetTitle;
            toolTip1.SetToolTip(txtNameOfTemplate, txtNameOfTemplate.Text);
            trvwPres.Nodes.Clear();
            // The returned node only holds the tree: its children become the top-level nodes of
            // trvwPres, so a link with no children gives an empty tree.
            TreeNode tn = txh.GetPresentationTree(varPrsLink);
            if (tn.Nodes.Count > 0)
            {
                TreeNode[] masterTrn = new TreeNode[tn.Nodes.Count];
                for (int nodeIdx = 0; nodeIdx < tn.Nodes.Count; nodeIdx++)
                    masterTrn[nodeIdx] = tn.Nodes[nodeIdx];
                trvwPres.Nodes.AddRange(masterTrn);
            }
            trvwPres.ExpandAll();
            trvwPres.SelectedNode = tn;
            if (CommonData.ShowTrvwExpanded)
            {
                trvwPres.ExpandAll();
            }
            trvwPres.Focus();
            // Selecting a node from code raises AfterSelect with TreeViewAction.Unknown, so
            // trvwPres_AfterSelect does not start a related-child search here.
            if (trvwPres != null && trvwPres.Nodes.Count > 0)
            {
                trvwPres.Select();
                trvwPres.Nodes[0].EnsureVisible();
                trvwPres.SelectedNode = trvwPres.Nodes[0];
            }
        }

        /// <summary>
        /// Sets the back color of the node and its whole subtree. With White this also removes the
        /// LightGray minimum-tagging marks; after that their state exists only in minTagIndexs.
        /// </summary>
        private void ResetHighlighter(TreeNode tn, Color highlighter)
        {
            tn.BackColor = highlighter;
            foreach (TreeNode tnChild in tn.Nodes)
            {
                ResetHighlighter(tnChild, highlighter);
            }
        }

        private void btnNewSearch_Click(object sender, EventArgs e)
        {
            splitContainer1.Panel2Collapsed = true;
            // A query wrapped in quotes, such as "Cash" typed with its quotes, becomes Cash with
            // exactMatch on. Any other query is lowercased, because MatchString lowercases only
            // the source text.
            Srchtxt = txtNewSearch.Text.Trim();
            if (Srchtxt.StartsWith("\"") && Srchtxt.EndsWith("\""))
            {
                exactMatch = true;
                Srchtxt = Srchtxt.Trim(new char[] { '\"' });
            }
            else
            {
                Srchtxt = Srchtxt.ToLower();
                exactMatch = false;
            }
            // Highlights are cleared before the empty check, so searching with an empty box only
            // removes the earlier highlights.
            foreach (TreeNode trn in trvwPres.Nodes)
                ResetHighlighter(trn, Color.White);
            if (string.IsNullOrEmpty(Srchtxt))
                return;
            trvwResult.Nodes.Clear();
            isSearchFound = false;
            bool isStep3Complete = false;
            showResWindow = false;
            DataStructure.DelimitersForLabelSplitCheck = CommonData.LoadDelimiters();

            //First we search for all elements node with searchText
            Step1Search();
            //we search for all elements alteast with minimum match percentage
            List<string> elIds = aat.GetElementTagFromSynonymMaster(Srchtxt, 100);
            // Each synonym element id is first looked for by id in trvwPres. Only ids not found
            // there fall through to Step3Search, which highlights their top calculation parent
            // instead.
            foreach (string elmId in elIds)
            {
                isStep2Complete = false;
                // search the item in second step
                Step2Search(elmId, false);
                if (!isStep2Complete)
                {
                    // not found in the presentation tree so doing step3 search.
                    isStep3Complete = Step3Search(elmId);
                }
            }
            // Runs once per search whatever the earlier passes found, and stops at its first
            // successful parent highlight.
            Step3SearchForLabel(Srchtxt);
            if (showResWindow)
            {
                trvwResult.Visible = true;
            }
            // Every highlighting path goes through HighlightSearch, which sets isSearchFound, so
            // this runs only when no pass marked a node; the ['input text'] placeholder in GEN_01
            // is replaced with the raw box text in single quotes.
            if (!isSearchFound)
            {
                // no search found 
                string msg = MessageResource.GEN_01;
                msg = msg.Replace("['input text']", "'" + txtNewSearch.Text + "'");
                MsgBox.Show(msg, MessageBoxIcon.Information);
            }
        }

        private void Step1Search()
        {
            foreach (TreeNode tn in trvwPres.Nodes)
            {
                Step1SearchRec(tn);
            }

        }

        private void Step1SearchRec(TreeNode tn)
        {
            // Only nodes with a Tag take part. With a quoted query, the node text must equal the
            // query exactly.
            if (tn.Tag != null && MatchString(tn.Text, Srchtxt))
                HighlightSearch(tn, Color.Yellow);
            // Visit each node recursively.  
            foreach (TreeNode tnChild in tn.Nodes)
            {
                Step1SearchRec(tnChild);
            }
        }

        private void Step2Search(string eleId, bool forStep3)
        {
            foreach (TreeNode tn in trvwPres.Nodes)
            {
                step2SearchRec(tn, eleId, forStep3);
            }
        }
        /// <summary>
        /// The target element comes from the tag's ToHref for presentation or calculation arcs;
        /// nodes with other tags are skipped. The whole tree is walked, so every occurrence of the
        /// element is highlighted, not only the first. LoadTrvwResult also uses this method on
        /// trvwResult nodes.
        /// </summary>
        private void step2SearchRec(TreeNode tn, string eleId, bool forStep3)
        {
            string href = null;
            if (tn.Tag != null && tn.Tag.GetType() == typeof(PresentationArc))
            {
                href = (tn.Tag as PresentationArc).ToHref;
            }
            else if (tn.Tag != null && tn.Tag.GetType() == typeof(CalculationArc))
            {
                href = (tn.Tag as CalculationArc).ToHref;
            }
            if (href != null && href.ElementId() == eleId)
            {
                isStep2Complete = true;
                if (forStep3)
                // Highlight for step3 placed in tomato colour
                {
                    HighlightSearch(tn, Color.Tomato);
                }
                else
                {
                    HighlightSearch(tn, Color.Violet);
                }

            }
            // Visit each node recursively.  
            foreach (TreeNode tnChild in tn.Nodes)
            {
                step2SearchRec(tnChild, eleId, forStep3);
            }
        }
        /// <summary>
        /// Label-based fallback: finds a calculation arc under some top arc whose label partially
        /// matches the text, then highlights that top element in trvwPres. The caller ignores the
        /// result; the lasting effect is showResWindow and the highlight.
        /// </summary>
        private bool Step3SearchForLabel(string label)
        {
            foreach (CalculationLinkbase cl in TaxonomyManaging._DTS.CalculationLinkbases)
            {
                foreach (CalculationLink cLink in cl.CalculationLinks)
                {
                    foreach (CalculationArc ca in cLink.CalcArcs)
                    {
                        // Each top-level arc passes its own element as the ultimate parent, and
                        // every descendant reports to it.
                        string ultmateCalcParent = Step3SearchForLabelRec(ca, label, ca.ToHref.ElementId());
                        if (!String.IsNullOrEmpty(ultmateCalcParent))
                        {
                            showResWindow = true;
                            return true;
                        }
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Pre-order. Returns the href of the first arc whose label matches and whose top parent is
        /// found in trvwPres, otherwise an empty string. Example: if MatchPartialString accepts the
        /// query rent for the label of a child under top arc Expenses, the Expenses node in
        /// trvwPres is highlighted and the child's href is returned.
        /// </summary>
        private string Step3SearchForLabelRec(CalculationArc ca, string label, string ultimateCalcParent)
        {
            bool foundMatch = false;
            List<LabelArc> LabelArcs = txm.GetLabelArcs(string.Empty, ca.ToHref, string.Empty);
            foreach (LabelArc la in LabelArcs)
            {
                if (!String.IsNullOrEmpty(la.LabelValue))
                {
                    // The element-id check keeps the top arc itself from counting as a hit on its
                    // own label.
                    if ((aat.MatchPartialString(label, la.LabelValue, 100)) &&
                        (ca.ToHref.ElementId() != ultimateCalcParent)) // should not match with parent label
                    {
                        foundMatch = true;
                        break;
                    }
                }
            }
            if (foundMatch)
            {
                if ((ignoreWords == null) || (ignoreWords != null && ignoreWords.Find(p => p.ElementID == ultimateCalcParent) == null)) //Don't search inside parent element like cash flow etc.
                {
                    // Cleared first so that the flag reflects only this parent lookup; a hit also
                    // highlights the parent node as a side effect.
                    isStep2Complete = false;
                    // search the parent element in all presentation activesheets     
                    Step2Search(ultimateCalcParent, true);
                    if (isStep2Complete)
                    {
                        return ca.ToHref;
                    }
                }
            }
            // If the parent is ignored or not in trvwPres, the search goes on into the children,
            // which all report the same top parent.
            foreach (CalculationArc childArc in ca.Children)
            {
                string result = Step3SearchForLabelRec(childArc, label, ultimateCalcParent);
                if (!String.IsNullOrEmpty(result))
                {
                    return result;
                }
            }
            return String.Empty;
        }
        /// <summary>
        /// Opens the lower panel with the calculation tree of calLinkRole and highlights the
        /// element of elementHref in it. If either argument is empty, the panels are left as they
        /// are.
        /// </summary>
        private void LoadTrvwResult(string calLinkRole, string elementHref)
        {
            if (!String.IsNullOrEmpty(calLinkRole) && !String.IsNullOrEmpty(elementHref))
            {
                splitContainer1.Panel2Collapsed = false;
                TreeNode tn = txh.GetCalculationTree(calLinkRole);
                trvwResult.CheckBoxes = false;
                if (trvwResult.Nodes.Count == 0 || (trvwResult.Nodes.Count > 0 && trvwResult.Nodes[0].Text != calLinkRole))
                {
                    //not to load a sheet repeateadly just to navigate to some element.
                    trvwResult.Nodes.Clear();
                    if (tn != null && tn.Nodes.Count > 0)
                    {
                        string extLinkName = tn.Text;
                        string arbicExLinkRoleTitle = string.Empty;
                        List<TaxonomyManaging.ExtendedLink> extLinks = txm.GetExtendedLinks(string.Empty);
                        //Get arbic sheet title 
                        TaxonomyManaging.ExtendedLink extLink = extLinks.Find(p => p.RoleUri == extLinkName);
                        // Set arabic sheet title to tree view node.
                        if (extLink != null && !string.IsNullOrEmpty(extLink.Title))
                        {
                            // The text after the first "]" becomes the node text: "[10] Income"
                            // gives " Income", leading space included. Without "]", IndexOf
                            // returns -1, so the whole title is kept.
                            arbicExLinkRoleTitle = extLink.Title.Substring(extLink.Title.IndexOf("]") + 1);
                            tn.Text = arbicExLinkRoleTitle;
                        }
                    }
                    trvwResult.Nodes.Add(tn);
                    if (tn != null)
                    {
                        tn.Expand();
                    }
                }
                // With forStep3 true this also sets isStep2Complete and isSearchFound as side
                // effects.
                foreach (TreeNode tnChild in trvwResult.Nodes)
                {
                    step2SearchRec(tnChild, elementHref.ElementId(), true);
                }
                trvwResult.Visible = true;
            }

        }

        /// <summary>
        /// Id-based fallback for synonym ids not found in trvwPres. It finds the element anywhere
        /// in a calculation linkbase and highlights its top calculation parent in trvwPres; the
        /// first success ends the scan.
        /// </summary>
        private bool Step3Search(string eleId)
        {
            foreach (CalculationLinkbase cl in TaxonomyManaging._DTS.CalculationLinkbases)
            {
                foreach (CalculationLink cLink in cl.CalculationLinks)
                {
                    foreach (CalculationArc ca in cLink.CalcArcs)
                    {
                        string ultmateCalcParent = Step3SearchRec(ca, eleId, ca.ToHref.ElementId());
                        if (!String.IsNullOrEmpty(ultmateCalcParent))
                        {
                            showResWindow = true;
                            return true;
                        }
                    }
                }
            }
            return false;
        }
        private string Step3SearchRec(CalculationArc ca, string eleId, string ultimateCalcParent)
        {
            if (ca.ToHref.ElementId() == eleId )
            {
                // Here the ignore list is checked against both the element and its top parent; the
                // label search checks only the parent.
                if ((ignoreWords == null) || (ignoreWords != null && ignoreWords.Find(p => p.ElementID == eleId || p.ElementID == ultimateCalcParent) == null)) //Don't search inside parent element like cash flow etc.
                {
                    isStep2Complete = false;
                    // search the parent element in all presentation activesheets     
                    Step2Search(ultimateCalcParent, true);
                    if (isStep2Complete)
                    {
                        return ca.ToHref;
                    }
                }
            }
            // If the parent lookup failed, the descendants are still searched, because the same
            // element id may appear again under this top arc.
            foreach (CalculationArc childArc in ca.Children)
            {
                string result = Step3SearchRec(childArc, eleId, ultimateCalcParent);
                if (!string.IsNullOrEmpty(result))
                {
                    return result;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Paints the gold also used by the legend swatch label2, expands the node and each
        /// ancestor below the top root, and scrolls it into view. When the node is in trvwPres,
        /// setting SelectedNode raises trvwPres_AfterSelect with a non-user action, which closes
        /// any open result panel but starts no lookup. Clearing SelectedNode afterwards keeps the
        /// selection color from covering the gold.
        /// </summary>
        private void HighlightSearch(TreeNode res, Color highlighter)
        {
            // added new highlighter colour again
            res.BackColor = Color.FromArgb(232, 197, 79);
            TreeNode tn = res;
            while (tn.Parent != null)
            {
                tn.Expand();
                tn = tn.Parent;
            }
            res.TreeView.Select();
            res.TreeView.SelectedNode = res;
            res.EnsureVisible();
            res.TreeView.SelectedNode = null;
            isSearchFound = true;
        }

        /// <summary>
        /// Recursive text match that marks hits with a red fore color rather than a back color.
        /// </summary>
        private void HighlightTreeRec(TreeNode tn)
        {
            if (MatchString(tn.Text, Srchtxt))
                HighLightSearchItem(ref tn);

            for (int i = 0; i < tn.Nodes.Count; i++)
            {
                TreeNode child = tn.Nodes[i];
                HighlightTreeRec(child);
            }
        }

        /// <summary>
        /// Expands every ancestor including the top root; HighlightSearch stops below the root.
        /// </summary>
        private void HighLightSearchItem(ref TreeNode trn1)
        {
            trn1.ForeColor = System.Drawing.Color.Red;
            TreeNode parent = trn1;
            while (parent.Parent != null)
            {
                parent.Parent.Expand();
                parent = parent.Parent;
            }
            parent.Expand();
        }
#endregion

        /// <summary>
        /// In exact mode the strings are compared ordinally as a whole, case included. Otherwise
        /// every space-separated word of strMatch must occur in the lowercased source. Each found
        /// word is cut out of the source, so a repeated word needs repeated occurrences: "cash
        /// cash" matches "Cash and cash equivalents" but not "Cash flow". strMatch must already be
        /// lowercase. A double space yields an empty word, which always matches.
        /// </summary>
        public bool MatchString(string Source, string strMatch)
       {
           if (exactMatch)
           {
               if (Source == strMatch)
               {
                   return true;
               }
               else
               {
                   return false;
               }
           }
           else
           {
            //making both strings to lower case to match case insensitively
               Source = Source.ToLower();
               string[] keywords = strMatch.Split(new char[] { ' ' });
               // Split the string to get all the words that need to be found inside the source String
               int noOfWorssToFind = keywords.Count();
               for (int i = 0; i < noOfWorssToFind; i++)
               {
                   if (!Source.ToLower().Contains(keywords[i]))
                   {
                       return false;
                   }
                   else // We should user romove instead of Replace to prevent problem in already founded word. ex "Money" has "Mone" that can't be found again
                   {
                       // Only the first occurrence is removed, at the index where the word is
                       // found.
                       Source = Source.Remove(Source.IndexOf(keywords[i]), keywords[i].Length);
                   }
               }
               return true;
           }
        }

        /// <summary>
        /// Enter runs the same path as clicking the button, and the key is marked as handled.
        /// </summary>
        private void txtNewSearch_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                btnNewSearch.PerformClick();
                e.Handled = true;
            }
        }
        #region Double CLick to select element in Excel
        /// <summary>
        /// Builds a PrimaryElement for the node and asks CommonUtilExcel to select it on the
        /// template. Presentation nodes pass their preferred label and their parent's text;
        /// calculation nodes use the standard label role and no parent text.
        /// </summary>
        private void NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (e.Node == null)
                return;
            // Set first so that the expand or collapse caused by the double-click is cancelled
            // once. It stays set until the next BeforeExpand or BeforeCollapse consumes it.
            doneByDoubleClick = true;
            string preParentlabel = null;
            if (e.Node.Tag != null)
            {
                PrimaryElement prmElement = null;
                if (e.Node.Tag.GetType() == typeof(PresentationArc))
                {
                    PresentationArc pa = e.Node.Tag as PresentationArc;
                    prmElement = new PrimaryElement();
                    prmElement.ElHref = pa.ToHref;
                    prmElement.LabelRole = pa.PreferredLabel;
                    prmElement.LabelValue = e.Node.Text;
                    if (e.Node.Parent != null)
                    {
                        preParentlabel = e.Node.Parent.Text;
                    }
                }
                else if (e.Node.Tag.GetType() == typeof(CalculationArc))
                {
                    CalculationArc ca = e.Node.Tag as CalculationArc;
                    prmElement = new PrimaryElement();
                    prmElement.ElHref = ca.ToHref;
                    prmElement.LabelRole = "http://www.xbrl.org/2003/role/label";
                    prmElement.LabelValue = e.Node.Text;
                }
                if (prmElement != null)
                {
                    Microsoft.Office.Interop.Excel.Worksheet worksheet = CommonData._WORKBOOK.ActiveSheet as Microsoft.Office.Interop.Excel.Worksheet;
                    SheetDetails sheetDetail = new SheetDetails(worksheet.Name);
                    // On a sheet in "MinView", only item elements that are non-abstract, or
                    // abstract with the domain item type, are checked against minTagIndexs; all
                    // other elements go straight to selection.
                    if (sheetDetail.MinimumTagStatus == "MinView")
                    {
                        bool elecSelectAllowed = false;
                        TaxonomyManaging tx = new TaxonomyManaging();
                        TaxonomyLoader.XsdElement element = tx.GetElementDetailByHref(prmElement.ElHref);
                        if (element.SubstitutionGroup == "http://www.xbrl.org/2003/instance:item")
                        {
                            if (element.IsAbstract && element.Type == "http://www.xbrl.org/dtr/type/non-numeric:domainItemType")
                            {
                                elecSelectAllowed = true;
                            }
                            if (!element.IsAbstract)
                            {
                                elecSelectAllowed = true;
                            }
                        }
                        if (elecSelectAllowed)
                        {
                            // If the node's flag is false, GEN_08 is shown and nothing is selected
                            // on the template.
                            bool isMinTagElement = GetMinTagLinkForTreeNode(e.Node);
                            if (!isMinTagElement)
                            {
                                MsgBox.Show(MessageResource.GEN_08, MessageBoxIcon.Information);
                                return;
                            }
                        }
                    }
                    CommonUtilExcel.SelectElementOnTemplate(prmElement, preParentlabel);
                }
            }
        }

        /// <summary>
        /// A null or empty flag list means no minimum-tagging sheet applies, so every element may
        /// be selected. Otherwise the node is looked up by its position across all roots of
        /// trvwPres.
        /// </summary>
        private bool GetMinTagLinkForTreeNode(TreeNode trn)
        {
            if (minTagIndexs == null || minTagIndexs.Count == 0)
            {
                return true;
            }
            else
            {
                 // Reset once before the loop, not once per root, so numbering continues across
                 // roots as in FillMinTagIndexes. Example: roots R1 (children a, b) and R2 (child
                 // c) number R1=0, a=1, b=2, R2=3, c=4, so c reads minTagIndexs[4].
                 trnPrsIdx = 0;
                 foreach (TreeNode rootNode in this.trvwPres.Nodes)
                 {
                     int index = GetTreeNodeIndex(trn, rootNode);
                     if (index != -1)
                     {
                         return minTagIndexs[index];
                     }
                 }
                 // A node not found under any root is treated as not allowed.
                 return false;
            }
        }
        /// <summary>
        /// Counts the nodes visited in pre-order until trn is reached, and returns that count or -1
        /// if trn is not in this subtree. On -1 the counter has moved past the whole subtree, so
        /// the next root continues the numbering.
        /// </summary>
        private int GetTreeNodeIndex(TreeNode trn, TreeNode trnToChk)
        {
            if (trn.Equals(trnToChk))
            {
                return this.trnPrsIdx;
            }
            this.trnPrsIdx++;
            foreach (TreeNode childNode in trnToChk.Nodes)
            {
                if (GetTreeNodeIndex(trn, childNode) != -1)
                {
                    return trnPrsIdx;
                }
            }
            return -1;
        }

        /// <summary>
        /// Counts, in pre-order, the nodes pointing to href with preferredLabel, and stops at the
        /// first whose parent text equals parentLabel; occurance is then that node's 1-based
        /// position. Example: the same element under Assets and then Liabilities, searched with
        /// Liabilities, gives 2 and true. Every node visited must carry a PresentationArc tag.
        /// </summary>
        private bool GetPresentationOccurance(TreeNode trnNode, string parentLabel, string href, string preferredLabel, ref int occurance)
        {
            PresentationArc prsArc = trnNode.Tag as PresentationArc;
            if (prsArc.ToHref == href && prsArc.PreferredLabel == preferredLabel)
            {
                occurance = occurance + 1;
                if (trnNode.Parent != null && trnNode.Parent.Text == parentLabel)
                    return true;

            }
            foreach (TreeNode childNode in trnNode.Nodes)
            {
                if (GetPresentationOccurance(childNode, parentLabel, href, preferredLabel, ref occurance))
                    return true;
            }
            return false;
            
        }

        #endregion
        #region Expand And Collapase TreeVeiw
        bool doneByDoubleClick = false;

        /// <summary>
        /// Cancels only the first collapse after a double-click and clears the flag, so later
        /// collapses go ahead.
        /// </summary>
        private void BeforeCollapse(object sender, TreeViewCancelEventArgs e)
        {
            if (doneByDoubleClick)
            {
                e.Cancel = true;
                doneByDoubleClick = false;
            }
        }

        /// <summary>
        /// Cancels only the first expand after a double-click and clears the flag, so later expands
        /// go ahead.
        /// </summary>
        private void BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            if (doneByDoubleClick)
            {
                e.Cancel = true;
                doneByDoubleClick = false;
            }
        }
        #endregion

        private void trvwPres_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Any new selection closes and empties the result panel before anything else runs.
            if (!splitContainer1.Panel2Collapsed)
            {
                trvwResult.Nodes.Clear();
                trvwResult.Visible = false;
                splitContainer1.Panel2Collapsed = true;
            }
            // Nodes in this fore color are skipped, and focus is not returned to trvwPres for
            // them.
            if (e.Node != null && e.Node.ForeColor == Color.FromArgb(192, 187, 131))
            {
                return;
            }
            // Runs only when the user selects a presentation-arc node and a search has already
            // stored Srchtxt.
            if ((e.Action == TreeViewAction.ByKeyboard || e.Action == TreeViewAction.ByMouse)
                && e.Node.Tag != null && e.Node.Tag.GetType() == typeof(PresentationArc))
            {
                if (string.IsNullOrEmpty(Srchtxt))
                {
                    return;
                }
                List<string> elIds = aat.GetElementTagFromSynonymMaster(Srchtxt, 100);
                this.HighlighRelatedChild((e.Node.Tag as PresentationArc).ToHref.ElementId(), elIds);
            }
            trvwPres.Select();
        }

        /// <summary>
        /// Unless the selected element is on the ignore list, every top-level calculation arc for
        /// that element is searched for a child related to the last query. Each hit calls
        /// LoadTrvwResult, so a later hit can replace what an earlier one showed.
        /// </summary>
        private void HighlighRelatedChild(string parentEleId, List<string> synEls)
        {
            if ((ignoreWords == null) || (ignoreWords != null && ignoreWords.Find(p => p.ElementID == parentEleId) == null)) //Don't search inside parent element like cash flow etc.
            {
                foreach (CalculationLinkbase cl in TaxonomyManaging._DTS.CalculationLinkbases)
                {
                    foreach (CalculationLink cLink in cl.CalculationLinks)
                    {
                        foreach (CalculationArc ca in cLink.CalcArcs)
                        {
                            if (ca.ToHref.ElementId() == parentEleId)
                            {
                                string linkEleId = SearchRelatedChildRec(ca, synEls);
                                if (!string.IsNullOrEmpty(linkEleId))
                                {
                                    LoadTrvwResult(cLink.Role, linkEleId);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Pre-order, starting with the arc itself. Returns the href of the first arc whose element
        /// is a synonym id or whose label partially matches Srchtxt. With a null synEls nothing can
        /// match, and an empty string is returned after a full walk.
        /// </summary>
        private string SearchRelatedChildRec(CalculationArc ca, List<string> synEls)
        {
            string elId = ca.ToHref.ElementId();
            if (synEls != null)
            {
                if (synEls.Contains(elId))
                {
                    return ca.ToHref;
                }
                bool foundMatch = false;
                List<LabelArc> LabelArcs = txm.GetLabelArcs(string.Empty, ca.ToHref, string.Empty);
                foreach (LabelArc la in LabelArcs)
                {
                    if (!String.IsNullOrEmpty(la.LabelValue))
                    {
                        if ((aat.MatchPartialString(Srchtxt, la.LabelValue, 100)))
                        {
                            foundMatch = true;
                            break;
                        }
                    }
                }
                if (foundMatch)
                {
                    return ca.ToHref;
                }
            }
            foreach (CalculationArc childArc in ca.Children)
            {
                string result = SearchRelatedChildRec(childArc, synEls);
                if (!string.IsNullOrEmpty(result))
                {
                    return result;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Returns null when the path is empty, when loading gives nothing, or when the list is
        /// empty; callers treat null as no exclusions.
        /// </summary>
        private List<SearchKeywordsElement> GetIgnoreParentSearchElement()
        {
            string path = CommonData.GetPath("IgnoreWords");
            if (!string.IsNullOrEmpty(path))
            {
                IgnoreWords ignoreWords = ActionXMLSerializer<IgnoreWords>.Load(path, null);
                if (ignoreWords != null && ignoreWords.SearchKeywords != null
                    && ignoreWords.SearchKeywords.Element != null && ignoreWords.SearchKeywords.Element.Count > 0)
                {
                    return ignoreWords.SearchKeywords.Element;
                }
            }
            return null;
        }
    }
}
