/*
 * Describes one label linkbase file and writes a complete label linkbase document from separate
 * lists of locators, arcs and label resources. GetLabelLinkbaseString first drops duplicates from
 * each list in place. It then writes any role references, one labelLink element, and the locators,
 * arcs and labels, in that order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace TaxonomyLoader
{
    [Serializable]
    public class LabelLinkbase
    {
        public string FileName;

        public List<LabelLink> LabelLinks { get; set; }
        public string SchemaFileName { get; set; }

        public List<RoleRef> RoleRefs { get; set; }
        public List<string> referencedSchemaFiles { get; set; }

        /// <summary>
        /// lbLocs, lbArcs and lbNodes must be non-null, and the caller's lists are changed because
        /// duplicates are removed from them. roleFixTyps may be null or empty, in which case no
        /// role references are written.
        /// </summary>
        public static string GetLabelLinkbaseString(List<Locator> lbLocs, List<LabelArc> lbArcs, List<LabelNode> lbNodes, List<RoleRef> roleFixTyps)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<?xml version=\"1.0\" encoding=\"UTF-8\"?>");
            sb.Append(Environment.NewLine);
            sb.Append("<link:linkbase xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xsi:schemaLocation=\"http://www.xbrl.org/2003/linkbase http://www.xbrl.org/2003/xbrl-linkbase-2003-12-31.xsd\" xmlns:link=\"http://www.xbrl.org/2003/linkbase\" xmlns:xlink=\"http://www.w3.org/1999/xlink\" xmlns:xbrli=\"http://www.xbrl.org/2003/instance\">");
            sb.Append(Environment.NewLine);

            if (roleFixTyps != null)
            {
                if (roleFixTyps.Count > 0)
                {
                    sb.Append(RoleRef.GetString(roleFixTyps));
                }
            }

            // Keeps the first locator for each Label and removes later ones; decrementing j after
            // RemoveAt rechecks the item that shifted into slot j. Labels a, b, a, a end as a, b.
            for (int i = 0; i < lbLocs.Count; i++)
            {
                for (int j = i + 1; j < lbLocs.Count; j++)
                {
                    if (lbLocs[i].Label == lbLocs[j].Label)
                    {
                        lbLocs.RemoveAt(j);
                        j--;
                    }
                }
            }
            // Arcs count as duplicates only when both FromLabel and To match, so one concept can
            // still point to several distinct labels.
            for (int i = 0; i < lbArcs.Count; i++)
            {
                for (int j = i + 1; j < lbArcs.Count; j++)
                {
                    if (lbArcs[i].FromLabel == lbArcs[j].FromLabel && lbArcs[i].To == lbArcs[j].To)
                    {
                        lbArcs.RemoveAt(j);
                        j--;
                    }
                }
            }

            // Label resources are deduplicated by Id alone, keeping the first.
            for (int i = 0; i < lbNodes.Count; i++)
            {
                for (int j = i + 1; j < lbNodes.Count; j++)
                {
                    if (lbNodes[i].Id == lbNodes[j].Id)
                    {
                        lbNodes.RemoveAt(j);
                        j--;
                    }
                }
            }

            // All output goes into one extended link with the standard link role, whatever roles
            // the inputs carry.
            sb.Append("<link:labelLink xlink:type=\"extended\" xlink:role=\"http://www.xbrl.org/2003/role/link\">");
            sb.Append(Environment.NewLine);

            foreach (Locator l in lbLocs)
            {
                sb.Append("<link:loc xlink:type=\"locator\" xlink:href=\"");
                sb.Append(l.Href);
                sb.Append("\" xlink:label=\"");
                sb.Append(l.Label);
                sb.Append("\" />");
                sb.Append(Environment.NewLine);
            }

            foreach (LabelArc l in lbArcs)
            {
                // Every arc is written with the concept-label arcrole and priority 1; ArcRole, Use
                // and the other LabelArc fields are not written.
                sb.Append("<link:labelArc xlink:type=\"arc\" xlink:arcrole=\"http://www.xbrl.org/2003/arcrole/concept-label\" xlink:from=\"");
                sb.Append(l.FromLabel);
                sb.Append("\" xlink:to=\"");
                sb.Append(l.To);
                sb.Append("\" priority=\"1\" />");
                sb.Append(Environment.NewLine);
            }

            foreach (LabelNode l in lbNodes)
            {
                // Each resource carries Label, Role, Language and Id as attributes and LabelValue
                // as text; an arc reaches a resource when its To equals that resource's Label.
                sb.Append("<link:label xlink:type=\"resource\" xlink:label=\"");
                sb.Append(l.Label);
                sb.Append("\" xlink:role=\"");
                sb.Append(l.Role);
                sb.Append("\" xml:lang=\"");
                sb.Append(l.Language);
                sb.Append("\" id=\"");
                sb.Append(l.Id);
                sb.Append("\">");
                sb.Append(l.LabelValue);
                sb.Append("</link:label>");
                sb.Append(Environment.NewLine);
            }
            sb.Append("</link:labelLink>");
            sb.Append("</link:linkbase>");
            return sb.ToString();
        }
    }
}
