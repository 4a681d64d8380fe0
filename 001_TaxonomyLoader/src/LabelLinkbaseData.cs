/*
 * Pairs a list of label arcs with the schema file name they belong to.
 */
using System;
using System.Collections.Generic;

namespace TaxonomyLoader
{
    [Serializable]
    public class LabelLinkbaseData
    {
        public List<LabelArc> LabelArcs { get; set; }
        public string xsdFileName { get; set; }
    }
}
