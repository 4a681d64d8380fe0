/*
 * Groups the label arcs of one extended link with its role and title; the constructor starts
 * LabArcs as an empty list.
 */
using System;
using System.Collections.Generic;

namespace TaxonomyLoader
{
    [Serializable]
    public class LabelLink
    {
        public string Role { get; set; }
        public string Title { get; set; }
        public List<LabelArc> LabArcs { get; set; }

        public LabelLink()
        {
            LabArcs = new List<LabelArc>();
        }
    }
}
