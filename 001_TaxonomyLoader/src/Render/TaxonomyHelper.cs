/*
 * Turns the presentation, calculation and definition links of the loaded taxonomy into Windows
 * Forms TreeNode hierarchies. Each public Get*Tree call stores its link role in a field and finds
 * root arcs. It then recurses through arcs whose source is the current target, labelling each node
 * through txm. Presentation and definition arcs come from the shared TaxonomyManaging._DTS;
 * calculation arcs come through txm. The role fields change on every top-level call, so each
 * recursive helper depends on the matching public method having set its field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;

using TaxonomyLoader;


namespace TaxonomyLoader.Render
{
    [Serializable]
    public class TaxonomyHelper
    {
        /// <summary>
        /// Supplies labels, element details, tuple data and calculation arcs for every tree this
        /// instance builds.
        /// </summary>
        private TaxonomyManaging txm = new TaxonomyManaging();

        public static string language = "en";

        /// <summary>
        /// Set by GetPresentationTree and read during its recursion.
        /// </summary>
        private string prsLink;

        private string calLink;

        private string dfLink;

        /// <summary>
        /// Reset by each GetPresentationTree call and handed back through its ref parameter.
        /// </summary>
        private List<TupleChildData> tplChildForPrsLink = null;


        /// <summary>
        /// The root node's text is the role itself. A root arc whose label text matches an existing
        /// child reuses that node, which keeps the first arc as its Tag, and hangs only its own
        /// target beneath it. Matching uses displayed text, so distinct concepts with identical
        /// labels also merge.
        /// </summary>
        public TreeNode GetPresentationTree(string prsLink, ref List<TupleChildData> tpls)
        {
            this.prsLink = prsLink;

            TreeNode trn3 = new TreeNode();
            trn3.Text = prsLink;

            this.tplChildForPrsLink = new List<TupleChildData>();


            List<PresentationArc> prArc = this.GetPresentationArcs(prsLink, "");

            foreach (PresentationArc arc in prArc)
            {
                TreeNode trn1 = new TreeNode();

                this.SetDefCalLabelArc(ref trn1, arc.FromHref, "http://www.xbrl.org/2003/role/label");

                trn1.Tag = arc;

                bool newNote = true;
                foreach (TreeNode tr in trn3.Nodes)
                {
                    if (tr.Text == trn1.Text)
                    {
                        trn1 = tr;
                        newNote = false;
                        break;
                    }
                }

                if (newNote)
                    trn3.Nodes.Add(trn1);

                this.GetPresentationTreeRecursive(arc, ref trn1);
            }


            tpls = this.tplChildForPrsLink;
            return trn3;
        }


        /// <summary>
        /// Returns as soon as the first link with a matching role is found, even if other linkbases
        /// hold the same role. Roots are chosen by href here: arcs whose FromHref is no arc's
        /// ToHref. The result is sorted, and is empty when no link matches.
        /// </summary>
        public List<PresentationArc> GetPresentationArcs(string prsLink, string from)
        {

            List<PresentationArc> prArc = new List<PresentationArc>();

            foreach (PresentationLinkbase lnkBase in TaxonomyManaging._DTS.PresentationLinkbases)
            {
                foreach (PresentationLink prsLnk in lnkBase.PresentationLinks)
                {
                    if (prsLnk.Role == prsLink)
                    {
                        foreach (PresentationArc arc in prsLnk.PresArcs)
                        {
                            if (from == "")
                            {
                                bool root = true;
                                foreach (PresentationArc tmpArc in prsLnk.PresArcs)
                                {
                                    if (tmpArc.ToHref == arc.FromHref)
                                    {
                                        root = false;
                                        break;
                                    }
                                }
                                if (root)
                                    prArc.Add(arc);
                            }
                            else
                            {
                                if (arc.FromHref == from)
                                {
                                    prArc.Add(arc);
                                }
                            }
                        }

                        prArc.Sort();

                        return prArc;
                    }
                }
            }


            return prArc;
        }



        /// <summary>
        /// A target in the tuple substitution group gets no node; its tuple child data is collected
        /// instead, and its subtree is not walked. Any other node receives its children before it
        /// is attached to trn.
        /// </summary>
        private void GetPresentationTreeRecursive(PresentationArc prArc, ref TreeNode trn)
        {
            TreeNode trn3 = new TreeNode();

            this.SetDefCalLabelArc(ref trn3, prArc.ToHref, prArc.PreferredLabel);

            trn3.Tag = prArc;

            XsdElement elem = this.txm.GetElementDetailByHref(prArc.ToHref);

            if (elem.SubstitutionGroup == "http://www.xbrl.org/2003/instance:tuple")
            {
                this.tplChildForPrsLink.Add(this.txm.GetTupleChildDataByHref(prArc.ToHref));
            }
            else
            {
                List<PresentationArc> prArc2 = this.GetPresentationArcs(prsLink, prArc.ToHref);

                foreach (PresentationArc arc in prArc2)
                {
                    GetPresentationTreeRecursive(arc, ref trn3);
                }

                trn.Nodes.Add(trn3);
            }
        }



        /// <summary>
        /// Works like GetPresentationTree, except that arcs come from txm.GetCalculationArcs, every
        /// node uses the standard label role, and no tuple data is collected.
        /// </summary>
        public TreeNode GetCalculationTree(string calLink)
        {
            this.calLink = calLink;

            TreeNode trn3 = new TreeNode();
            trn3.Text = calLink;

            List<CalculationArc> prArc = this.txm.GetCalculationArcs(calLink, "");

            foreach (CalculationArc arc in prArc)
            {
                TreeNode trn1 = new TreeNode();
                SetDefCalLabelArc(ref trn1, arc.FromHref, "http://www.xbrl.org/2003/role/label");

                trn1.Tag = arc;

                bool newNote = true;
                foreach (TreeNode tr in trn3.Nodes)
                {
                    if (tr.Text == trn1.Text)
                    {
                        trn1 = tr;
                        newNote = false;
                        break;
                    }
                }

                if (newNote)
                    trn3.Nodes.Add(trn1);

                GetCalculationTreeRecursive(arc, ref trn1);
            }

            return trn3;
        }

        /// <summary>
        /// Calculation targets are always added, with no tuple check.
        /// </summary>
        private void GetCalculationTreeRecursive(CalculationArc calArc, ref TreeNode trn)
        {
            TreeNode trn3 = new TreeNode();
            SetDefCalLabelArc(ref trn3, calArc.ToHref, "http://www.xbrl.org/2003/role/label");


            trn3.Tag = calArc;

            List<CalculationArc> prArc2 = this.txm.GetCalculationArcs(calLink, calArc.ToHref);

            foreach (CalculationArc arc in prArc2)
            {
                GetCalculationTreeRecursive(arc, ref trn3);
            }

            trn.Nodes.Add(trn3);
        }

        public TreeNode GetDefinitionTree(string dfLink)
        {
            this.dfLink = dfLink;

            TreeNode trn3 = new TreeNode();
            trn3.Text = dfLink;

            List<DefinitionArc> prArc = this.GetDefinitionArcs(dfLink, "");

            foreach (DefinitionArc arc in prArc)
            {
                TreeNode trn1 = new TreeNode();


                SetDefCalLabelArc(ref trn1, arc.FromHref, "http://www.xbrl.org/2003/role/label");

                trn1.Tag = arc;

                bool newNote = true;
                foreach (TreeNode tr in trn3.Nodes)
                {
                    if (tr.Text == trn1.Text)
                    {
                        trn1 = tr;
                        newNote = false;
                        break;
                    }
                }

                if (newNote)
                    trn3.Nodes.Add(trn1);

                GetDefinitionTreeRecursive(arc, ref trn1);
            }

            return trn3;
        }


        /// <summary>
        /// Uses the same selection as GetPresentationArcs but keeps link order without sorting.
        /// </summary>
        public List<DefinitionArc> GetDefinitionArcs(string dfLink, string from)
        {
            List<DefinitionArc> dfArc = new List<DefinitionArc>();

            foreach (DefinitionLinkbase lnkBase in TaxonomyManaging._DTS.DefinitionLinkbases)
            {
                foreach (DefinitionLink dfLnk in lnkBase.DefinitionLinks)
                {
                    if (dfLnk.Role == dfLink)
                    {
                        foreach (DefinitionArc arc in dfLnk.DefArcs)
                        {
                            if (from == "")
                            {
                                bool root = true;
                                foreach (DefinitionArc tmpArc in dfLnk.DefArcs)
                                {
                                    if (tmpArc.ToHref == arc.FromHref)
                                    {
                                        root = false;
                                        break;
                                    }
                                }
                                if (root)
                                    dfArc.Add(arc);
                            }
                            else
                            {
                                if (arc.FromHref == from)
                                {
                                    dfArc.Add(arc);
                                }
                            }
                        }


                        return dfArc;
                    }
                }
            }

            return dfArc;
        }


        private void GetDefinitionTreeRecursive(DefinitionArc dfArc, ref TreeNode trn)
        {
            TreeNode trn3 = new TreeNode();
            this.SetDefCalLabelArc(ref trn3, dfArc.ToHref, "http://www.xbrl.org/2003/role/label");


            trn3.Tag = dfArc;


            List<DefinitionArc> prArc2 = this.GetDefinitionArcs(dfLink, dfArc.ToHref);

            foreach (DefinitionArc arc in prArc2)
            {
                GetDefinitionTreeRecursive(arc, ref trn3);
            }

            trn.Nodes.Add(trn3);
        }




        /// <summary>
        /// Falls back to the href when the label lookup returns an empty string, so the node still
        /// shows text.
        /// </summary>
        private void SetDefCalLabelArc(ref TreeNode trn3, string href, string labelRole)
        {
            trn3.Text = txm.GetLabelValue(href, labelRole);

            if (trn3.Text == "")
                trn3.Text = href;
        }



        /// <summary>
        /// Uses the same empty-label fallback, but stores the text in the GenNode's
        /// PresentationLink.
        /// </summary>
        private void SetDefCalLabelArc(ref GenNode trn3, string href, string labelRole)
        {
            trn3.PresentationLink = txm.GetLabelValue(href, labelRole);

            if (trn3.PresentationLink == "")
                trn3.PresentationLink = href;
        }

    }
}
