/*
 * Finds taxonomy labels that contain a search text. It goes through each presentation extended
 * link from its own TaxonomyManaging instance. For each link it walks every arc tree depth first
 * and collects matching labels without duplicates. Each search replaces the previous results in
 * hs.
 */
using System;
using System.Collections.Generic;
using TaxonomyLoader;

namespace iFile.iFileCore.Utility
{
    /// <summary>
    /// Searches the labels of the loaded taxonomy's presentation links. hs maps
    /// "roleUri :Presentation" to the labels of that link that contain the searched text
    /// (case-insensitive); links without a match are left out.
    /// </summary>
    public class TaxonomySearch
    {
        public Dictionary<string, List<string>> hs = new Dictionary<string, List<string>>();
        private TaxonomyManaging txm = new TaxonomyManaging();

        public void SearchPresentation(string searchText)
        {
            // Results are cleared before the empty check, so a null or empty search leaves hs
            // empty.
            hs.Clear();
            if (string.IsNullOrEmpty(searchText))
                return;
            // Text of only spaces passes the check and trims to empty. IndexOf finds an empty
            // string in every label, so all labels are listed.
            searchText = searchText.Trim();

            List<TaxonomyManaging.ExtendedLink> prsLinks = txm.GetExtendedLinks("http://www.xbrl.org/2003/role/presentationLinkbaseRef");
            foreach (TaxonomyManaging.ExtendedLink link in prsLinks)
            {
                List<string> found = new List<string>();
                foreach (PresentationArc prArc in txm.GetPresentationArcs(link.RoleUri))
                {
                    SearchArc(prArc, searchText, found);
                }
                if (found.Count > 0)
                {
                    // The key is assigned rather than added, so a repeated role URI keeps the
                    // labels of its last link.
                    hs[link.RoleUri + " :Presentation"] = found;
                }
            }
        }

        /// <summary>
        /// The walk is pre-order, so labels appear in tree order.
        /// </summary>
        private void SearchArc(PresentationArc prArc, string searchText, List<string> found)
        {
            // The label is looked up by the arc's target and preferred label role. When it is
            // null, only this label is skipped and the arc's children are still searched.
            string label = txm.GetLabelValue(prArc.ToHref, prArc.PreferredLabel);
            // The duplicate check scans the list, so each distinct label appears once per link.
            if (label != null && label.IndexOf(searchText, StringComparison.OrdinalIgnoreCase) >= 0 && !found.Contains(label))
            {
                found.Add(label);
            }
            foreach (PresentationArc child in prArc.Children)
            {
                SearchArc(child, searchText, found);
            }
        }
    }
}
