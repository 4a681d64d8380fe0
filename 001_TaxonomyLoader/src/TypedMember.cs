/*
 * Holds one typed dimension member and renders it as an xbrldi:typedMember fragment. Unlike
 * ExplicitMember, the prefixed names are computed on every read from the current
 * InstanceClass.NamespacesPrefix map, and a present map is indexed directly without a ContainsKey
 * check.
 */
using System;

namespace TaxonomyLoader
{
    [Serializable]
    public class TypedMember
    {
        public string DimensionNs { get; set; }
        public string Dimension { get; set; }
        public string MemberNs { get; set; }
        public string Member { get; set; }
        public string Domain { get; set; }
        public bool isScenario { get; set; }
        public string DisplayLabel { get; set; }
        public string ID { get; set; }

        public string prefixDimension
        {
            get
            {
                if (InstanceClass.NamespacesPrefix == null)
                    return DimensionNs + ":" + Dimension;
                else
                    return InstanceClass.NamespacesPrefix[DimensionNs] + ":" + Dimension;
            }
        }
        public string prefixMember
        {
            get
            {
                if (InstanceClass.NamespacesPrefix == null)
                    return MemberNs + ":" + Member;
                else
                    return InstanceClass.NamespacesPrefix[MemberNs] + ":" + Member;
            }
        }
        public string GetXml()
        {
            System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
            System.Xml.XmlNode node = xmlDoc.CreateTextNode(Domain);
            string dom = node.OuterXml;
            // Domain is escaped through an XML text node and then wrapped in an element named by
            // prefixMember. With dimension "d:Axis", member "t:Code" and Domain "A<B" the output
            // is <xbrldi:typedMember
            // dimension='d:Axis'><t:Code>A&lt;B</t:Code></xbrldi:typedMember>.
            return "<xbrldi:typedMember dimension='" + prefixDimension + "'>" + "<" + prefixMember + ">" + dom + "</" + prefixMember + "></xbrldi:typedMember>";
        }
    }
}
