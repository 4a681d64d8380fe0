using System.Collections.Generic;

namespace TaxonomyLoader
{
    public partial class TaxonomyManaging
    {
        /// <summary>
        /// The arc that places domHref in the domain tree of the dimension dimHref, in any
        /// definition link, or null when the domain is not a member of that dimension.
        /// </summary>
        public DefinitionArc GetDefArcForDomain(string dimHref, string domHref)
        {
            List<DefinitionArc> domArcs = new List<DefinitionArc>();
            GetAllDomainsForDimension(dimHref, ref domArcs);
            return domArcs.Find(p => p.ToHref == domHref);
        }

        /// <summary>
        /// The target namespace of the schema that declares the element with this id, or null.
        /// </summary>
        public string GetNameSpaceByhrefId(string elId)
        {
            string ns = null;
            GetXsdElementById(elId, ref ns);
            return ns;
        }

        /// <summary>
        /// The elements of the dimensionItem substitution group, ordered by href as in
        /// GetAllDimensionElements.
        /// </summary>
        public List<XsdElement> GetAllDimensionXSDElements()
        {
            List<XsdElement> retel = new List<XsdElement>();
            foreach (string href in GetAllDimensionElements())
            {
                retel.Add(GetElementDetailByHref(href));
            }
            return retel;
        }
    }
}
