/*
 * Keeps one extension presentation linkbase in static state and answers queries over it.
 * LoadExtendedPresentation or SetBlank must run first, because the flattening and role-listing
 * methods iterate prsLinks directly. Flattening walks each matching link's arc trees depth-first
 * into the shared m_Pracs list, which GetLineItemsFromPresentationArcs then filters down to
 * concrete item elements.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Windows.Forms;
using TaxonomyLoader;

namespace iFile.iFileCore.Classes
{
    class LoadExtensionTaxonomy
    {
        /// <summary>
        /// One shared instance, used to resolve each arc's ToHref to its element details.
        /// </summary>
        private static TaxonomyManaging txm = new TaxonomyManaging();
        private static List<PresentationLink> prsLinks = null;
        /// <summary>
        /// Shared accumulator filled by the recursive walk; replaced on every flatten call.
        /// </summary>
        private static List<PresentationArc> m_Pracs = null;

        public static void LoadExtendedPresentation(string path)
        {
            PresentationClasses pc = new PresentationClasses();
            PresentationLinkbase tx = pc.ReadPresentationLinkbase(path);
            prsLinks = tx.PresentationLinks;
        }

        public static List<PresentationArc> GetFlatPresentationArcsExtended(string elrPart, Boolean getRootElement)
        {
            m_Pracs = null;
            // A new list is allocated, so a list returned by an earlier call is not altered by
            // this one.
            m_Pracs = new List<PresentationArc>();

            foreach (var prelink in prsLinks)
            {
                if (prelink.Role.ElrPart() == elrPart)
                {
                    foreach (var prac in prelink.PresArcs)
                    {
                        Boolean toAdd = getRootElement;
                        GetPresentationArcsRecursive(prac, toAdd);
                    }
                }
            }
            return m_Pracs;
        }

        /// <summary>
        /// It recursively add items in presentation arc
        /// </summary>
        /// <param name="prac">Presentation Arc</param>
        /// <param name="toAdd">To decide for root</param>
        private static void GetPresentationArcsRecursive(PresentationArc prac, Boolean toAdd)
        {
            if (toAdd)
                m_Pracs.Add(prac);

            foreach (var item in prac.Children)
            {
                GetPresentationArcsRecursive(item, true);
            }
        }

        /// <summary>
        /// This method returns elements used in line items
        /// </summary>
        /// <param name="elrPart">Presentation Link Role name</param>
        /// <param name="getRootElement">To decide for root</param>
        /// <returns>List of elements</returns>
        public static List<string> GetLineItemsFromPresentationArcs(string elrPart, Boolean getRootElement)
        {
            List<string> elemLines = new List<string>();

            List<PresentationArc> prs = GetFlatPresentationArcsExtended(elrPart, getRootElement);
            if (prs != null && prs.Count > 0)
            {
                foreach (PresentationArc item in prs)
                {
                    XsdElement elem = txm.GetElementDetailByHref(item.ToHref);
                    // Keeps only non-abstract elements in the XBRL item substitution group, so
                    // abstract and non-item elements drop out.
                    if (elem.SubstitutionGroup == "http://www.xbrl.org/2003/instance:item" && !elem.IsAbstract)
                    {
                        elemLines.Add(elem.Id);
                    }
                }
            }
            return elemLines;
        }

        /// <summary>
        /// Leaves an empty list rather than null, so the other methods can iterate it and
        /// IsPresentationBlank reports true.
        /// </summary>
        public static void SetBlank()
        {
            prsLinks = new List<PresentationLink>();
        }

        public static bool IsPresentationBlank()
        {
            // Never loaded (null) and loaded with no links both count as blank.
            if (prsLinks == null || prsLinks.Count == 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public static List<string> GetExtendedPresentationRoleUris()
        {
            List<string> xxx = new List<string>();
            // One entry per link in link order; duplicate roles are kept.
            foreach (var item in prsLinks)
            {
                xxx.Add(item.Role);
            }
            return xxx;
        }
    }
}
