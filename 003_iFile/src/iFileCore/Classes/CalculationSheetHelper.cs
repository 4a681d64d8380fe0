/*
 * Works out which cells of a layout sheet hold totals, writes Excel formulas and formatting for
 * them, and derives each primary element's overall sign weight from the taxonomy's calculation
 * links. GetCalculations fills the instance fields (element href and label role lists, the
 * presentation tree, a running node index), then walks the layout's primary tree through
 * CheckCalculations, which keys each found calculation by the node's preorder index as a string.
 * FindOccuranceOfElementInPresentation decides which calculation link applies when an element
 * appears more than once. SetCalculations turns the keyed parts into per-row or per-column
 * formulas. GetMultiplierForLayout reads primary elements from the sheet, reruns GetCalculations
 * per layout and multiplies weights up the parent chain through CalculateMultiplier.
 */
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace iFile.iFileCore.Classes
{
    /// <summary>
    /// The private fields are reset by GetCalculations and then read by CheckCalculations and
    /// FindOccuranceOfElementInPresentation, so those methods depend on GetCalculations having set
    /// them first within the same call.
    /// </summary>
    class CalculationSheetHelper
    {
        /// <summary>
        /// Keyed by a node's preorder index in the primary tree, as a string; the value is the list
        /// of calculation parts summed into that node's total.
        /// </summary>
        private Dictionary<string, List<CalculationPart>> Calculations = null;
        /// <summary>
        /// Keyed by the element href that GetCalculationArcsForParent reports, not by index; only
        /// the first list found for a given href is kept.
        /// </summary>
        private Dictionary<string, List<CalculationPart>> DummyCalcs = null;
        /// <summary>
        /// Each matching entry cancels one occurrence of its href in CheckCalculations and is
        /// removed from this list, which is the caller's own list object.
        /// </summary>
        private List<string> falsePrelOccurances = null;
        private string presRoleUri;
        /// <summary>
        /// Same keys as Calculations; the value records whether the total element is a root of its
        /// calculation link.
        /// </summary>
        private Dictionary<string, bool> RootEls = null;
        /// <summary>
        /// Same keys as Calculations; each value carries only the href and label role of the
        /// element that holds the total, and CalculateMultiplier uses it to climb to the parent
        /// total.
        /// </summary>
        private Dictionary<string, CalculationPart> RootElsDet = null;
        private TaxonomyLoader.TaxonomyManaging txm = new TaxonomyLoader.TaxonomyManaging();
        /// <summary>
        /// Preorder counter: it starts at -1 and is incremented before every node is visited, so
        /// the first visited node gets index 0.
        /// </summary>
        private int trnPresIndex = -1;
        private LayoutTreeNode lytTrn = null;
        /// <summary>
        /// Parallel to lblRols: position n in both lists describes the same layout entry, which is
        /// what calculation part indexes point into.
        /// </summary>
        private List<string> elHrefs = null;
        private List<string> lblRols = null;
        /// <summary>
        /// Presentation tree for presRoleUri, searched to count how many times an element occurs.
        /// </summary>
        private TreeNode trnPres;

        /// <summary>
        /// This function will return Calculation Node for the given Presentation RoleUri and Layout
        /// </summary>
        public Dictionary<string, List<CalculationPart>> GetCalculations(
                LayoutTreeNode _lytTrn,
                string _presRoleUri,
            ref Dictionary<string, bool> _RootEls,
            bool PrimaryTop,
            ref Dictionary<string, CalculationPart> _RootElsDet,
            ref Dictionary<string, List<CalculationPart>> DummyCalcEls,
            List<string> _falsePrelOccurances
            )
        {
            // Stored on the instance because CheckCalculations and
            // FindOccuranceOfElementInPresentation read these values instead of taking them as
            // parameters.
            this.presRoleUri = _presRoleUri;

            this.lytTrn = _lytTrn;
            this.falsePrelOccurances = _falsePrelOccurances;

            // Get el hrefs and lbl roles.
            List<string> allEls = this.lytTrn.GetIndentElementList(false, true);

            lblRols = new List<string>();
            elHrefs = new List<string>();
            // Entries are split on "@" into href and label role, for example
            // "x.xsd#Sales@terseLabel" gives href "x.xsd#Sales" and role "terseLabel"; entries
            // with no "@" are skipped for both lists so the two lists stay aligned.
            foreach (var element in allEls)
            {
                string[] tempSplits = System.Text.RegularExpressions.Regex.Split(element, "@");
                string elHref = tempSplits[0];

                if (tempSplits.Length > 1)
                {
                    this.elHrefs.Add(elHref);
                    string labelRole = tempSplits[1];
                    this.lblRols.Add(labelRole);
                }
            }

            // Get presentation
            TaxonomyHelper th = new TaxonomyHelper();
            this.trnPres = th.GetPresentationTree(presRoleUri);
            // Fresh dictionaries on each call keep results from an earlier call on the same
            // instance out of this one; the caller receives these exact objects through the ref
            // parameters.
            this.Calculations = new Dictionary<string, List<CalculationPart>>();
            this.DummyCalcs = new Dictionary<string, List<CalculationPart>>();
            this.RootEls = new Dictionary<string, bool>();
            this.RootElsDet = new Dictionary<string, CalculationPart>();
            // TreeNode.Clone copies the whole subtree, and the copy is passed by ref so
            // GetPrimaryTreeFromTreeNode can reshape or replace it without touching
            // lytTrn.LytTreeNode.
            TreeNode finalLyt = this.lytTrn.LytTreeNode.Clone() as TreeNode;

            GenerateSheetHelper gnr = new GenerateSheetHelper();
            gnr.GetPrimaryTreeFromTreeNode(ref finalLyt);

            trnPresIndex = -1;
            // A root with no Tag carries no presentation arc, so numbering starts at its children;
            // a tagged root is visited itself and gets index 0. CheckCalculations reads the Tag as
            // a PresentationArc, so it must not be handed a node whose Tag is null.
            if (finalLyt.Tag == null)
            {
                foreach (TreeNode trn in finalLyt.Nodes)
                {
                    trnPresIndex++;
                    CheckCalculations(trn);
                }
            }
            else
            {
                trnPresIndex++;
                CheckCalculations(finalLyt);
            }

            // With primary elements across the top, every abstract element's position is removed
            // from the numbering, shifting later part indexes and later keys down by one. Example:
            // elHrefs [A (abstract), B, C] and key "2" with parts at 1 and 2 become key "1" with
            // parts at 0 and 1.
            if (PrimaryTop)
            {
                List<string> calKeys = Calculations.Keys.ToList();

                for (int l = 0; l < elHrefs.Count; l++)
                {
                    if (txm.GetElementDetailByHref(elHrefs[l]).IsAbstract)
                    {

                        // calKeys is updated in place, so when a later abstract element is reached
                        // its position is compared against keys that were already shifted.
                        for (int l1 = 0; l1 < calKeys.Count; l1++)
                        {
                            List<CalculationPart> lstCalp = Calculations[calKeys[l1]];
                            for (int l2 = 0; l2 < lstCalp.Count; l2++)
                            {
                                // Parts at or after the removed position move down one; l here
                                // already matches the shifted numbering because earlier removals
                                // shortened elHrefs by the same amount.
                                if (l <= lstCalp[l2].Index)
                                {
                                    lstCalp[l2].Index = lstCalp[l2].Index - 1;
                                }
                            }
                            // Dictionary keys cannot be renamed, so the entry is removed from all
                            // three dictionaries and added again under the decremented key,
                            // keeping Calculations, RootEls and RootElsDet keyed alike.
                            if (l <= Convert.ToInt32(calKeys[l1]))
                            {
                                bool tempBool = this.RootEls[calKeys[l1]];
                                CalculationPart ctal = this.RootElsDet[calKeys[l1]];
                                this.RootEls.Remove(calKeys[l1]);
                                this.Calculations.Remove(calKeys[l1]);
                                this.RootElsDet.Remove(calKeys[l1]);
                                calKeys[l1] = (Convert.ToInt32(calKeys[l1]) - 1).ToString();
                                this.RootEls.Add(calKeys[l1], tempBool);
                                this.Calculations.Add(calKeys[l1], lstCalp);
                                this.RootElsDet.Add(calKeys[l1], ctal);
                            }
                            else
                            {
                                this.Calculations[calKeys[l1]] = lstCalp;
                            }
                        }

                        // Removing the element and stepping l back makes the loop test the element
                        // that slid into position l, so consecutive abstract elements are all
                        // handled.
                        elHrefs.RemoveAt(l);

                        l--;

                    }

                }
            }
            // The caller gets the instance's dictionaries through the ref parameters; the returned
            // value is the Calculations dictionary.
            _RootElsDet = this.RootElsDet;
            _RootEls = this.RootEls;
            DummyCalcEls = this.DummyCalcs;

            return this.Calculations;
        }

        /// <summary>
        /// This function will build the the calculation node recursively
        /// </summary>
        private void CheckCalculations(TreeNode trn1)
        {
            // The node's Tag is read as a presentation arc; its target href and preferred label
            // identify the element and its role.
            TaxonomyLoader.PresentationArc pArc = trn1.Tag as TaxonomyLoader.PresentationArc;
            string elHref = pArc.ToHref;
            string lblRole = pArc.PreferredLabel;

            bool hasLabel = true;
            bool isCal = false;
            // Nodes whose label role contains the period start or end word get no calculation of
            // their own, but the loop at the end still visits their children and they still
            // consume an index.
            if (lblRole.ToLower().Contains(global::iFile.iFileCustom.Classes.Constant.CalculationSheetHelper.PeriodStartWord) || lblRole.ToLower().Contains(global::iFile.iFileCustom.Classes.Constant.CalculationSheetHelper.PeriodEndWord))
            {
                hasLabel = false;
            }

            if (!hasLabel)
            {
                hasLabel = false;
                isCal = false;
            }

            var elDetail = true;

            if ((hasLabel && elDetail) || isCal)
            {

                List<List<TaxonomyLoader.CalculationArc>> tempCalcArcs = new List<List<TaxonomyLoader.CalculationArc>>();
                List<bool> tempIsRoots = new List<bool>();

                // Calculation links are looked up for the same role URI as the presentation, so
                // calculations only come from links of that role.
                List<string> calcLinks = this.txm.GetCalculationLinksForExtendedLink(this.presRoleUri);

                if (calcLinks.Count > 0)
                {
                    if (isCal)
                    {
                        foreach (var calcLink in calcLinks)
                        {

                            List<TaxonomyLoader.CalculationArc> calcs = this.txm.GetCalculationArcs(calcLink, elHref);

                            if (calcs != null && calcs.Count > 0)
                            {
                                List<CalculationPart> calParts = CalculationPart.GetCalculationPart(calcs, this.elHrefs, this.lblRols, this.trnPresIndex);

                                if (calParts != null && calParts.Count > 0)
                                {
                                    this.Calculations.Add(this.trnPresIndex.ToString(), calParts);
                                    this.RootEls.Add(this.trnPresIndex.ToString(), true);
                                    CalculationPart cprt = new CalculationPart();
                                    cprt.ElHref = elHref;
                                    cprt.LabelRole = lblRole;
                                    this.RootElsDet.Add(this.trnPresIndex.ToString(), cprt);
                                    break;

                                }
                            }

                        }
                    }
                    else
                    {
                        // 1-based position of this node among same-href nodes in the presentation
                        // tree; it selects which calculation link's arcs belong to this
                        // occurrence.
                        var occuranceIndex = FindOccuranceOfElementInPresentation(trnPres, trn1);

                        if (this.falsePrelOccurances != null)
                        {

                            // Only the first matching entry is used: the occurrence drops by one
                            // and one copy of the href leaves the list, so a later node with the
                            // same href is adjusted only if the list held it more than once.
                            for (int l = 0; l < this.falsePrelOccurances.Count; l++)
                            {
                                if (this.falsePrelOccurances[l] == elHref)
                                {
                                    occuranceIndex--;
                                    this.falsePrelOccurances.Remove(elHref);
                                    break;
                                }
                            }
                        }

                        // Arc lists are collected in calcLinks order, and only for links where the
                        // element has children, so the n-th collected list is paired with the n-th
                        // occurrence.
                        foreach (var calcLink in calcLinks)
                        {
                            List<TaxonomyLoader.CalculationArc> calcs = this.txm.GetCalculationArcs(calcLink, elHref);

                            if (calcs != null && calcs.Count > 0)
                            {
                                var isRoot = this.txm.IsRootCalculationElement(calcLink, elHref);
                                tempIsRoots.Add(isRoot);
                                tempCalcArcs.Add(calcs);
                            }
                            else
                            {
                                string elementHref = null;
                                // When the element has no children in a link, arcs found through
                                // GetCalculationArcsForParent are kept in DummyCalcs under the
                                // href it returns through elementHref, for use by
                                // GetMultiplierForLayout.
                                List<TaxonomyLoader.CalculationArc> tempCalcs = this.txm.GetCalculationArcsForParent(calcLink, elHref, ref elementHref);

                                if (tempCalcs != null && tempCalcs.Count > 0)
                                {
                                    var tempCalcParts = CalculationPart.GetCalculationPart(tempCalcs, this.elHrefs, this.lblRols, this.trnPresIndex);

                                    if (!this.DummyCalcs.ContainsKey(elementHref))
                                    {
                                        this.DummyCalcs.Add(elementHref, tempCalcParts);
                                    }
                                }
                            }
                        }

                        List<TaxonomyLoader.CalculationArc> proCalcs = null;
                        bool proIsRoot = false;

                        // An occurrence outside 1..count selects nothing. Example: an element
                        // shown twice but with children in only one link gets a calculation at its
                        // first occurrence and none at its second.
                        if (occuranceIndex > 0 && occuranceIndex <= tempCalcArcs.Count)
                        {
                            proCalcs = tempCalcArcs[occuranceIndex - 1];
                            proIsRoot = tempIsRoots[occuranceIndex - 1];
                        }

                        if (proCalcs != null && proCalcs.Count > 0)
                        {

                            List<CalculationPart> calParts = CalculationPart.GetCalculationPart(proCalcs, this.elHrefs, this.lblRols, trnPresIndex);


                            // Add cannot collide within one GetCalculations run, because
                            // trnPresIndex grows before every visited node and each node adds at
                            // most once, before its children are visited.
                            this.Calculations.Add(this.trnPresIndex.ToString(), calParts);
                            this.RootEls.Add(this.trnPresIndex.ToString(), proIsRoot);
                            CalculationPart cprt = new CalculationPart();
                            cprt.ElHref = elHref;
                            cprt.LabelRole = lblRole;
                            this.RootElsDet.Add(this.trnPresIndex.ToString(), cprt);
                        }
                    }
                }
            }

            // Children are visited depth first, so a node's key equals its preorder position in
            // the full primary tree, counting excluded period nodes too.
            foreach (TreeNode trn in trn1.Nodes)
            {
                this.trnPresIndex++;
                this.CheckCalculations(trn);
            }
        }

        /// <summary>
        /// This functoni will return the index of the occurance of element in the presentation
        /// </summary>
        private int FindOccuranceOfElementInPresentation(TreeNode trnPres, TreeNode trnElHref)
        {
            // Candidate nodes are gathered in preorder from each top-level presentation subtree,
            // with the same period start and end exclusion as CheckCalculations, so occurrence
            // counts refer to nodes that can carry a calculation.
            List<TreeNode> AllNodes = new List<TreeNode>();

            TaxonomyLoader.PresentationArc pArc = trnElHref.Tag as TaxonomyLoader.PresentationArc;

            foreach (TreeNode trn in trnPres.Nodes)
            {
                FindAllTreeNodesForCalculationRecursive(trn, pArc.ToHref, ref AllNodes);
            }

            // The layout node's path is built root side first as "href@role::href@role", walking
            // up until a node has no parent; that last node's arc is not part of the path.
            TreeNode tempTrn1 = trnElHref;

            String elWay1 = String.Empty;
            while (tempTrn1.Parent != null)
            {
                TaxonomyLoader.PresentationArc pArc1 = tempTrn1.Tag as TaxonomyLoader.PresentationArc;

                string temtPath = pArc1.ToHref + "@" + pArc1.PreferredLabel;

                if (elWay1 == String.Empty)
                {
                    elWay1 = temtPath;
                }
                else
                {
                    elWay1 = temtPath + "::" + elWay1;
                }
                tempTrn1 = tempTrn1.Parent;
            }

            // For these layout types the path is prefixed with every segment of AbsPrimEl except
            // the last. Example: AbsPrimEl "P@r1::Q@r2::X@r3" adds "P@r1::Q@r2::" in front of the
            // path.
            if (lytTrn.LayoutType == "LytHyc" || lytTrn.LayoutType == "LytTpl")
            {
                string absoluteN = lytTrn.AbsPrimEl;
                string[] sgindex = System.Text.RegularExpressions.Regex.Split(absoluteN, "::");

                if (sgindex.Length > 1)
                {
                    for (int i = sgindex.Length - 2; i >= 0; i--)
                    {
                        if (elWay1 == String.Empty)
                        {
                            elWay1 = sgindex[i];
                        }
                        else
                        {
                            elWay1 = sgindex[i] + "::" + elWay1;
                        }
                    }
                }
            }
            // Counts candidates examined; the loop stops at the first candidate whose path
            // matches, so a match returns its 1-based position. With no match it returns
            // AllNodes.Count, and with no candidates it returns 0.
            int myInt = 0;


            foreach (TreeNode trn in AllNodes)
            {


                TreeNode tempTrn = trn;

                String elWay = String.Empty;
                // The candidate's path is built leaf side first, the opposite order of elWay1, and
                // is reversed below before comparing.
                while (tempTrn.Parent != null)
                {
                    TaxonomyLoader.PresentationArc pArc1 = tempTrn.Tag as TaxonomyLoader.PresentationArc;

                    if (elWay == String.Empty)
                    {
                        elWay = pArc1.ToHref + "@" + pArc1.PreferredLabel;
                    }
                    else
                    {
                        elWay = elWay + "::" + pArc1.ToHref + "@" + pArc1.PreferredLabel;
                    }
                    tempTrn = tempTrn.Parent;
                }

                myInt++;

                string proWay = string.Empty;
                // Splitting on "::" and reversing rebuilds the path root side first. Example:
                // "X@r3::Q@r2" becomes "Q@r2::X@r3".
                String[] elPaths = System.Text.RegularExpressions.Regex.Split(elWay, "::");
                elPaths = elPaths.Reverse().ToArray();

                foreach (string elPath in elPaths)
                {
                    if (proWay == String.Empty)
                    { proWay = elPath; }
                    else
                    {
                        proWay = proWay + "::" + elPath;
                    }
                }
                if (proWay == elWay1)
                {
                    break;
                }
            }

            return myInt;
        }

        /// <summary>
        /// This function will find the treenodes for the calculation functions recursively.
        /// </summary>
        private void FindAllTreeNodesForCalculationRecursive(TreeNode trn, string elHref, ref List<TreeNode> trnList)
        {
            TaxonomyLoader.PresentationArc pArc = trn.Tag as TaxonomyLoader.PresentationArc;

            // A matching node is added before its children are searched, keeping the list in
            // preorder so positions match the occurrence numbering.
            if (pArc.ToHref == elHref)
            {
                string lblRole = pArc.PreferredLabel;

                bool hasLabel = true;
                if (lblRole.ToLower().Contains(global::iFile.iFileCustom.Classes.Constant.CalculationSheetHelper.PeriodStartWord) || lblRole.ToLower().Contains(global::iFile.iFileCustom.Classes.Constant.CalculationSheetHelper.PeriodEndWord))
                {
                    hasLabel = false;
                }

                var elDetail = true;

                if (hasLabel && elDetail)
                {
                    trnList.Add(trn);
                }
            }

            foreach (TreeNode trn1 in trn.Nodes)
            {
                FindAllTreeNodesForCalculationRecursive(trn1, elHref, ref trnList);
            }
        }

        /// <summary>
        /// This function will entry formula or total in element section
        /// </summary>
        public void SetCalculations(LayoutDetails lytDetails, Worksheet ws, Dictionary<string, List<CalculationPart>> primElCalcs, Dictionary<string, bool> primElCalcRoots)
        {
            // The placement of the "#PRIM#" placeholder decides whether primary elements run down
            // rows or across columns, which sets how keys map to cells.
            var precedencePlc = lytDetails.GetPrecedencePlaceholder("#PRIM#");
            List<string> isNegRws = new List<string>();

            // Vertical case: the key is the row's offset from the table start. Example: StartRow
            // 10, row 13 gives key "3", and a part with Index 1 refers to row 11.
            if (lytDetails.IsPlaceholderVertical(precedencePlc))
            {
                for (int r = lytDetails.TablePlaceholder.StartRow; r <= lytDetails.TablePlaceholder.EndRow; r++)
                {
                    bool setBold = false;
                    int currIndex = r - lytDetails.TablePlaceholder.StartRow;

                    // Keys absent from primElCalcs are rows without a total and are left alone.
                    if (primElCalcs.ContainsKey(currIndex.ToString()))
                    {
                        List<CalculationPart> calPrts = primElCalcs[currIndex.ToString()];
                        List<ExcelFormulaPart> forPars = new List<ExcelFormulaPart>();
                        foreach (var prt in calPrts)
                        {
                            forPars.Add(
                                new ExcelFormulaPart()
                                {
                                    Col = string.Empty,
                                    Row = prt.Index + lytDetails.TablePlaceholder.StartRow,
                                    weight = prt.Multiplier
                                });
                            // Rows that are subtracted are remembered so that a note can be added
                            // to their label cell after all formulas are written.
                            if (prt.Multiplier < 0)
                            {
                                isNegRws.Add((prt.Index + lytDetails.TablePlaceholder.StartRow).ToString());
                            }
                        }

                        for (int c = lytDetails.TablePlaceholder.StartCol.Asc(); c <= lytDetails.TablePlaceholder.EndCol.Asc(); c++)
                        {

                            // The parts give row numbers with an empty column, and
                            // GetFormulaByColumn builds the formula text for column c.
                            var formulaTexts = ExcelFormulaPart.GetFormulaByColumn(forPars, c.Chr());

                            Microsoft.Office.Interop.Excel.Range rng1 = ws.Range[c.Chr() + r, Type.Missing];

                            // primElCalcRoots must hold every key that primElCalcs has;
                            // GetCalculations adds both under the same key together.
                            SetFormulaFormatForRange(false, rng1, formulaTexts, primElCalcRoots[currIndex.ToString()], out setBold);

                            // The label cell in the precedence column is shaded whenever any
                            // column of the row receives a formula.
                            if (!String.IsNullOrEmpty(formulaTexts))
                            {
                                rng1 = ws.Range[precedencePlc.StartCol + r, Type.Missing];
                                rng1.Interior.ColorIndex = GenerateFormat.TotalCellBgColor;
                            }

                        }
                        // setBold holds only the value from the last column's call, because each
                        // call to SetFormulaFormatForRange resets it first.
                        if (setBold)
                        {
                            ws.Range[precedencePlc.StartCol + r, Type.Missing].Font.Bold = true;
                        }
                    }

                }
            }
            else
            {
                // Horizontal case: the key is the column's offset from the table's start column,
                // and part indexes turn into column letters with row 0.
                for (int c = lytDetails.TablePlaceholder.StartCol.Asc(); c <= lytDetails.TablePlaceholder.EndCol.Asc(); c++)
                {
                    int currIndex = c - lytDetails.TablePlaceholder.StartCol.Asc();

                    if (primElCalcs.ContainsKey(currIndex.ToString()))
                    {
                        List<CalculationPart> calPrts = primElCalcs[currIndex.ToString()];
                        List<ExcelFormulaPart> forPars = new List<ExcelFormulaPart>();
                        foreach (var prt in calPrts)
                        {
                            forPars.Add(
                                new ExcelFormulaPart()
                                {
                                    Col = (prt.Index + lytDetails.TablePlaceholder.StartCol.Asc()).Chr(),
                                    Row = 0,
                                    weight = prt.Multiplier
                                });
                            if (prt.Multiplier < 0)
                            {
                                // In this branch isNegRws holds column letters rather than row
                                // numbers; the loop below builds the address to match.
                                isNegRws.Add((prt.Index + lytDetails.TablePlaceholder.StartCol.Asc()).Chr());
                            }
                        }

                        for (int r = lytDetails.TablePlaceholder.StartRow; r <= lytDetails.TablePlaceholder.EndRow; r++)
                        {
                            var setBold = false;
                            var formulaTexts = ExcelFormulaPart.GetFormulaByRow(forPars, r);

                            Microsoft.Office.Interop.Excel.Range rng1 = ws.Range[c.Chr() + r, Type.Missing];

                            // Passing false for isRoot here means horizontal totals never get the
                            // double bottom border.
                            SetFormulaFormatForRange(false, rng1, formulaTexts, false, out setBold);

                        }
                    }

                }


            }


            // Notes go on the label cell of each subtracted element: precedence column plus row
            // when vertical, or column letter plus the precedence start row when horizontal.
            foreach (var r in isNegRws)
            {
                if (lytDetails.IsPlaceholderVertical(precedencePlc))
                {
                    Microsoft.Office.Interop.Excel.Range xlsRange = ws.Range[precedencePlc.StartCol + r, Type.Missing];

                    CommentData.AddNegativeValueComment(ref xlsRange);
                }
                else
                {
                    Microsoft.Office.Interop.Excel.Range xlsRange = ws.Range[r + precedencePlc.StartRow, Type.Missing];

                    CommentData.AddNegativeValueComment(ref xlsRange);

                }
            }
        }

        /// <summary>
        ///  This function Will format and Set the formula to ranage
        /// </summary>
        public static void SetFormulaFormatForRange(bool horizontal, Microsoft.Office.Interop.Excel.Range rng1, string formulaText, bool isRoot, out bool toBold)
        {
            // An empty formula leaves the cell unchanged and reports no bold.
            toBold = false;
            if (String.IsNullOrEmpty(formulaText))
            {
                return;
            }

            // Every caller in this class passes false, so this branch does the formatting:
            // formula, validation removed, cell locked, dotted borders and shading.
            if (!horizontal)
            {
                rng1.Value2 = formulaText;
                CommonData.deleteValidationFromRange(rng1);

                rng1.Locked = true;
                // All borders are cleared and set to dotted, and the diagonals are then set to
                // none explicitly so that only the edges keep the dotted style.
                rng1.Borders.LineStyle = Microsoft.Office.Interop.Excel.XlLineStyle.xlLineStyleNone;
                rng1.Borders.LineStyle = Microsoft.Office.Interop.Excel.XlLineStyle.xlDot;
                rng1.Borders[Microsoft.Office.Interop.Excel.XlBordersIndex.xlDiagonalDown]
                                .LineStyle = Microsoft.Office.Interop.Excel.XlLineStyle.xlLineStyleNone;
                rng1.Borders[Microsoft.Office.Interop.Excel.XlBordersIndex.xlDiagonalUp]
                                .LineStyle = Microsoft.Office.Interop.Excel.XlLineStyle.xlLineStyleNone;
                rng1.Borders[Microsoft.Office.Interop.Excel.XlBordersIndex.xlEdgeLeft]
                                .LineStyle = Microsoft.Office.Interop.Excel.XlLineStyle.xlDot;

                rng1.Borders[Microsoft.Office.Interop.Excel.XlBordersIndex.xlEdgeTop]
                                .LineStyle = Microsoft.Office.Interop.Excel.XlLineStyle.xlDot;

                rng1.Borders[Microsoft.Office.Interop.Excel.XlBordersIndex.xlEdgeTop]
                                .Weight = Microsoft.Office.Interop.Excel.XlBorderWeight.xlThin;

                rng1.Borders[Microsoft.Office.Interop.Excel.XlBordersIndex.xlEdgeRight]
                                .LineStyle = Microsoft.Office.Interop.Excel.XlLineStyle.xlDot;

                // Root totals get a thick double bottom border that marks them apart from
                // intermediate subtotals.
                if (isRoot)
                {

                    rng1.Borders[Microsoft.Office.Interop.Excel.XlBordersIndex.xlEdgeBottom]
                                    .LineStyle = Microsoft.Office.Interop.Excel.XlLineStyle.xlDouble;

                    rng1.Borders[Microsoft.Office.Interop.Excel.XlBordersIndex.xlEdgeBottom]
                                    .Weight = Microsoft.Office.Interop.Excel.XlBorderWeight.xlThick;

                }

                rng1.Interior.ColorIndex = GenerateFormat.TotalCellBgColor;
                toBold = true;

            }
            else
            {
                // This branch writes, unlocks validation and shades without borders and without
                // asking for bold.
                rng1.Value2 = formulaText;
                CommonData.deleteValidationFromRange(rng1);
                rng1.Locked = true;
                rng1.Interior.ColorIndex = GenerateFormat.TotalCellBgColor;
            }

        }

        /// <summary>
        /// Returns, per layout index, one CalculationPart for each primary position, whose
        /// Multiplier is the element's combined weight along its chain of calculation parents.
        /// </summary>
        public Dictionary<int, List<CalculationPart>> GetMultiplierForLayout(Worksheet ws)
        {
            Dictionary<int, List<CalculationPart>> mltp = new Dictionary<int, List<CalculationPart>>();

            TaxVwSelect taxSel = new TaxVwSelect();

            LayoutEditorBL lytBl1 = new LayoutEditorBL();
            SheetDetails shtDetail = new SheetDetails(ws.Name);
            // Get all primary layout details
            List<LayoutDetails> lstRootlyt = lytBl1.GetRootLayoutDetail(ws, true);

            // Base lists hold each position's href and label role with multiplier 1; the steps
            // below overwrite those multipliers.
            mltp = GetLayoutPrimaryElement(ws, lstRootlyt);

            // This list is indexed by LayoutIndex, so each layout's position in the taxonomy view
            // has to match its index here.
            List<LayoutTreeNode> stdLytElHrfLstPrm = taxSel.GetTreeNodeListForPresentationLink(shtDetail.ExtendedLink, false, true, true);
            if (stdLytElHrfLstPrm != null && stdLytElHrfLstPrm.Count > 0)
            {

                if (lstRootlyt?.Count > 0)
                {

                    for (int i = 0; i < lstRootlyt.Count; i++)
                    {
                        LayoutDetails lytDetails = lstRootlyt[i];
                        if (lytDetails == null)
                        { continue; }

                        Dictionary<string, List<CalculationPart>> primElCalcs = new Dictionary<string, List<CalculationPart>>();
                        Dictionary<string, bool> primElCalcRoots = new Dictionary<string, bool>();

                        Dictionary<string, CalculationPart> RootElsDet = new Dictionary<string, CalculationPart>();

                        var lytPlacement = lytDetails.GetPrimaryPrecedancePlaceholder(lytDetails);

                        LayoutTreeNode lytTrn = stdLytElHrfLstPrm[lytDetails.LayoutIndex];

                        Dictionary<string, List<CalculationPart>> dummy = new Dictionary<string, List<CalculationPart>>();
                        List<string> presCLinks = txm.GetCalculationLinksForExtendedLink(shtDetail.ExtendedLink);

                        PriorYearDataHelper pyd = new PriorYearDataHelper();

                        Dictionary<string, List<string>> popUpEls = new Dictionary<string, List<string>>();
                        List<string> popErrEls = new List<string>();

                        var popElKeys = pyd.GetLineItemsId(shtDetail.ExtendedLink, false, true, false, ref popUpEls, popErrEls);
                        List<TaxonomyLoader.CalculationArc> finalRootCal = new List<TaxonomyLoader.CalculationArc>();

                        // Root arcs are gathered from every calculation link of the sheet's
                        // extended link, leaving out roots whose element id is among the line
                        // items returned by GetLineItemsId.
                        foreach (var pres in presCLinks)
                        {
                            List<TaxonomyLoader.CalculationArc> rootCals = txm.GetRootCalculationArcs(pres);

                            foreach (TaxonomyLoader.CalculationArc tempCalArc in rootCals)
                            {
                                var uId = tempCalArc.ToHref.ElementId();
                                if (!popElKeys.Contains(uId))
                                {
                                    finalRootCal.Add(tempCalArc);
                                }
                            }
                        }


                        if (lytTrn != null)
                        {
                            // A separate helper keeps this instance's fields untouched;
                            // this.falsePrelOccurances is null unless GetCalculations has already
                            // run on this instance.
                            CalculationSheetHelper calHelp = new CalculationSheetHelper();
                            // Left placement numbers rows without the abstract adjustment, top
                            // placement applies it; any other placement leaves primElCalcs empty.
                            if (lytPlacement == PlaceholderType.Left)
                            {
                                primElCalcs = calHelp.GetCalculations(lytTrn, shtDetail.ExtendedLink, ref primElCalcRoots, false, ref RootElsDet, ref dummy, this.falsePrelOccurances);
                            }
                            else if (lytPlacement == PlaceholderType.Top)
                            {
                                primElCalcs = calHelp.GetCalculations(lytTrn, shtDetail.ExtendedLink, ref primElCalcRoots, true, ref RootElsDet, ref dummy, this.falsePrelOccurances);
                            }

                            // The index-keyed calculations are merged into the href-keyed
                            // DummyCalcs so CalculateMultiplier searches both kinds of entry in
                            // one dictionary.
                            foreach (var key in primElCalcs.Keys)
                            {
                                dummy.Add(key, primElCalcs[key]);
                            }

                            if (dummy.Count > 0)
                            {
                                var calRowCol = mltp[lytDetails.LayoutIndex];

                                if (calRowCol != null)
                                {
                                    foreach (var calTr in calRowCol)
                                    {
                                        // Starting at 1, CalculateMultiplier multiplies in each
                                        // weight on the way up the parents. Example: weight -1
                                        // into a total that is itself weighted 1 gives -1.
                                        double mulitPl = 1;
                                        this.CalculateMultiplier(calTr, dummy, RootElsDet, ref mulitPl, finalRootCal);
                                        calTr.Multiplier = mulitPl;
                                    }

                                    mltp[lytDetails.LayoutIndex] = calRowCol;
                                }
                            }
                            // Second pass: an element that is a direct child of a remaining root
                            // arc takes that arc's weight outright, replacing the product computed
                            // above; here hrefs are compared in full, not by element id.
                            if (finalRootCal.Count > 0)
                            {
                                var calRowCol = mltp[lytDetails.LayoutIndex];

                                if (calRowCol != null)
                                {
                                    foreach (var calTr in calRowCol)
                                    {
                                        foreach (var root in finalRootCal)
                                        {
                                            var goA = false;
                                            foreach (var cal in root.Children)
                                            {
                                                if (cal.ToHref == calTr.ElHref)
                                                {
                                                    calTr.Multiplier = cal.Weight;
                                                    goA = true;
                                                    break;
                                                }
                                            }
                                            // Only the first root whose children contain the
                                            // element decides its weight.
                                            if (goA == true)
                                            { break; }

                                        }
                                    }

                                    mltp[lytDetails.LayoutIndex] = calRowCol;
                                }

                            }
                        }
                    }
                }
            }

            return mltp;
        }

        /// <summary>
        /// Finds the first part in enumeration order whose element id and label role match calp and
        /// returns it; calPara receives the total element stored under the same key, meaning the
        /// parent one level up.
        /// </summary>
        private CalculationPart GetCalculationForElement(Dictionary<string, List<CalculationPart>> primElCalcs, Dictionary<string, CalculationPart> RootElsDet, CalculationPart calp, ref CalculationPart calPara)
        {
            foreach (string key in primElCalcs.Keys)
            {
                List<CalculationPart> lstCalp = primElCalcs[key];
                if (lstCalp == null)
                { continue; }

                foreach (var lstCal in lstCalp)
                {
                    if (lstCal.ElHref.ElementId() == calp.ElHref.ElementId() && lstCal.LabelRole == calp.LabelRole)
                    {
                        var index = -1;
                        try
                        {
                            // Keys coming from DummyCalcs are hrefs and fail to parse, leaving
                            // index at -1, so calPara is set to null and the climb stops at that
                            // level.
                            index = Int32.Parse(key);
                        }
                        catch
                        { }

                        if (index == -1)
                        {
                            calPara = null;
                        }
                        else
                        {
                            // For a numeric key with no RootElsDet entry, calPara keeps the value
                            // the caller passed in.
                            foreach (string key1 in RootElsDet.Keys)
                            {
                                if (key == key1)
                                {
                                    calPara = RootElsDet[key1];
                                }
                            }
                        }

                        return lstCal;
                    }
                }
            }

            return null;

        }



        /// <summary>
        /// Climbs from calp through its parent totals, multiplying each weight into Multiplier.
        /// When no calculation part contains the element, the weight of the first matching child of
        /// a root arc is applied instead, or nothing if there is none.
        /// </summary>
        private void CalculateMultiplier(CalculationPart calp, Dictionary<string, List<CalculationPart>> primElCalcs, Dictionary<string, CalculationPart> RootElsDet, ref double Multiplier, List<TaxonomyLoader.CalculationArc> rootCalArcs)
        {
            CalculationPart calPara = null;
            var parEl = GetCalculationForElement(primElCalcs, RootElsDet, calp, ref calPara);

            if (parEl != null)
            {
                Multiplier = Multiplier * parEl.Multiplier;

                if (calPara != null)
                {
                    // Recursing with the parent total multiplies in that total's own weight within
                    // its parent, and the climb continues until an element is not found or has no
                    // parent detail.
                    CalculateMultiplier(calPara, primElCalcs, RootElsDet, ref Multiplier, rootCalArcs);
                }
            }
            else
            {
                var mulFac = 1.00;
                var mulFactorFound = false;
                foreach (var rootArc in rootCalArcs)
                {
                    foreach (var calArc in rootArc.Children)
                    {
                        if (calArc.ToHref.ElementId() == calp.ElHref.ElementId())
                        {
                            mulFac = calArc.Weight;
                            mulFactorFound = true;
                            break;
                        }
                    }

                    if (mulFactorFound)
                    {
                        Multiplier = Multiplier * mulFac;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Builds one list per layout whose positions line up with the primary rows or columns.
        /// Empty cells still add a part with no href, so positions do not shift.
        /// </summary>
        private Dictionary<int, List<CalculationPart>> GetLayoutPrimaryElement(Worksheet ws, List<LayoutDetails> lstRootlyt)
        {
            LayoutEditorBL lytBl1 = new LayoutEditorBL();
            var lytPrelInf = new Dictionary<int, List<CalculationPart>>();

            try
            {
                if (lstRootlyt?.Count > 0)
                {

                    for (int i = 0; i < lstRootlyt.Count; i++)
                    {
                        LayoutDetails lytDetails = lstRootlyt[i];
                        if (lytDetails == null)
                        { continue; }

                        List<CalculationPart> lstMultipliers = new List<CalculationPart>();

                        Placeholder precedencePlc = lytDetails.GetPrecedencePlaceholder("#PRIM#");
                        var _isHorizontal = lytDetails.IsPlaceholderHorizontal(precedencePlc);

                        if (_isHorizontal)
                        {
                            CustomDateEditor cus = new CustomDateEditor();

                            // The column step comes from GetDifferentDate with "Consolidated", so
                            // only the first column of each group of columns is read as a primary
                            // position.
                            var equalColCount = cus.GetDifferentDate(ws, lytDetails, "Consolidated");

                            // Get available period
                            int index = lytDetails.GetTopPrimaryRow();
                            string startCol = lytDetails.TablePlaceholder.StartCol;
                            string endCol = lytDetails.TablePlaceholder.EndCol;

                            // Columns are read on the top primary row, stepping by equalColCount.
                            // Example: start at column B with a step of 3 reads B, E, H up to the
                            // end column.
                            for (int column = startCol.Asc(); column <= endCol.Asc(); column = column + equalColCount)
                            {
                                CalculationPart calcPart = new CalculationPart();

                                object Value = ws.Range[column.Chr() + index, Type.Missing].Value2;
                                if (Value != null)
                                {
                                    // Find element href and role.
                                    PrimaryElement pelem = new PrimaryElement();
                                    pelem.SetElHrfLabRol(Value.ToString());

                                    calcPart.ElHref = pelem.ElHref;
                                    calcPart.LabelRole = pelem.LabelRole;
                                    calcPart.Multiplier = 1.00;
                                }
                                lstMultipliers.Add(calcPart);

                            }

                        }
                        else
                        {
                            string leftPrimaryElementColumn = lytDetails.GetLeftPrimaryCol();
                            int startRow = lytDetails.TablePlaceholder.StartRow;
                            int endRow = lytDetails.TablePlaceholder.EndRow;

                            // Vertical layouts read the left primary column on each table row, one
                            // position per row.
                            for (int row = startRow; row <= endRow; row++)
                            {
                                CalculationPart calcPart = new CalculationPart();


                                // Get value
                                object Value = ws.Range[leftPrimaryElementColumn + row, Type.Missing].Value2;
                                if (Value != null)
                                {
                                    // Find element href and role.
                                    PrimaryElement pelem = new PrimaryElement();
                                    pelem.SetElHrfLabRol(Value.ToString());

                                    calcPart.ElHref = pelem.ElHref;
                                    calcPart.LabelRole = pelem.LabelRole;
                                    calcPart.Multiplier = 1.00;
                                }
                                lstMultipliers.Add(calcPart);

                            }
                        }

                        // Layouts are keyed by LayoutIndex, which GetMultiplierForLayout uses to
                        // fetch a layout's list.
                        lytPrelInf.Add(lytDetails.LayoutIndex, lstMultipliers);
                    }
                }
            }
            catch {
            }
            // Any exception ends collection, and the layouts already added are returned as they
            // are.
            return lytPrelInf;
        }
    }
}
