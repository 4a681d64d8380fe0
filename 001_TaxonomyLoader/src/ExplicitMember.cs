/*
 * Holds one XBRL dimension member of a context and renders it as an xbrldi:explicitMember or
 * xbrldi:typedMember fragment. Each pair of properties (dimension, domain and typed element) is a
 * namespace plus a local name. Setting either half of a pair rebuilds that pair's prefixed name,
 * looking the namespace up in the shared InstanceClass.NamespacesPrefix map, so the prefixed value
 * reflects the map as it stood at set time. GetXml combines prefixDimension and prefixDomain.
 * GetTypedXml combines prefixDimension, prefixTypedDt and the escaped typed value. CompareTo sorts
 * members by DimensionOrder and then by DomainOrder.
 */
using System;

namespace TaxonomyLoader
{
    [Serializable]
    public class ExplicitMember : IComparable<ExplicitMember>
    {
        /// <summary>
        /// Pieces of the explicit-member element: GetXml puts the prefixed dimension between
        /// explStart and quote, and the prefixed domain between quote and explEnd.
        /// </summary>
        public const string explStart = "<xbrldi:explicitMember dimension='";
        public const string quote = "'>";
        public const string explEnd = "</xbrldi:explicitMember>";

        /// <summary>
        /// Pieces of the typed-member element: GetTypedXml puts the prefixed dimension after
        /// TypedStart, then wraps the escaped value in an element named by prefixTypedDt, opened
        /// with TypedTags1 and TypedTags2 and closed with TypedTags3 and TypedTags4.
        /// </summary>
        public const string TypedStart = "<xbrldi:typedMember dimension='";
        public const string TypedTags1 = "'><";
        public const string TypedTags2 = ">";
        public const string TypedTags3 = "</";
        public const string TypedTags4 = "></xbrldi:typedMember>";

        private string _dimensionNs;
        public string DimensionNs
        {
            get { return _dimensionNs; }
            set
            {
                _dimensionNs = value;
                // The prefixed name is rebuilt only once both halves are non-empty, so either half
                // may be set first; setting a half to null or empty leaves the previous
                // prefixDimension in place.
                if (_dimensionNs != null && _dimensionNs != "" && _dimension != null && _dimension != "")
                {
                    if (InstanceClass.NamespacesPrefix == null)
                        prefixDimension = _dimensionNs + ":" + _dimension;
                    else
                    {
                        // A namespace missing from the map falls back to the full namespace
                        // string, as when no map exists; a namespace mapped to "d" with Dimension
                        // "Axis" yields "d:Axis".
                        if (InstanceClass.NamespacesPrefix.ContainsKey(_dimensionNs))
                            prefixDimension = InstanceClass.NamespacesPrefix[_dimensionNs] + ":" + _dimension;
                        else
                            prefixDimension = _dimensionNs + ":" + _dimension;
                    }
                }
            }
        }

        private string _dimension;
        public string Dimension
        {
            get { return _dimension; }
            set
            {
                _dimension = value;
                if (_dimensionNs != null && _dimensionNs != "" && _dimension != null && _dimension != "")
                {
                    if (InstanceClass.NamespacesPrefix == null)
                        prefixDimension = _dimensionNs + ":" + _dimension;
                    else
                    {
                        if (InstanceClass.NamespacesPrefix.ContainsKey(_dimensionNs))
                            prefixDimension = InstanceClass.NamespacesPrefix[_dimensionNs] + ":" + _dimension;
                        else
                            prefixDimension = _dimensionNs + ":" + _dimension;
                    }
                }
            }
        }

        /// <summary>
        /// Callers can overwrite this derived value through the public setter, and it is not
        /// recomputed if NamespacesPrefix changes later.
        /// </summary>
        public string prefixDimension { get; set; }

        private string _domainNs;
        public string DomainNs
        {
            get { return _domainNs; }
            set
            {
                _domainNs = value;
                // Same rule as the dimension pair: prefixDomain is rebuilt only when both DomainNs
                // and Domain are non-empty, and uses the mapped prefix when the map contains
                // DomainNs.
                if (_domainNs != null && _domainNs != "" && _domain != null && _domain != "")
                {
                    if (InstanceClass.NamespacesPrefix == null)
                        prefixDomain = _domainNs + ":" + _domain;
                    else
                    {
                        if (InstanceClass.NamespacesPrefix.ContainsKey(_domainNs))
                            prefixDomain = InstanceClass.NamespacesPrefix[_domainNs] + ":" + _domain;
                        else
                            prefixDomain = _domainNs + ":" + _domain;
                    }
                }
            }
        }

        private string _domain;
        public string Domain
        {
            get { return _domain; }
            set
            {
                _domain = value;
                if (_domainNs != null && _domainNs != "" && _domain != null && _domain != "")
                {
                    if (InstanceClass.NamespacesPrefix == null)
                        prefixDomain = _domainNs + ":" + _domain;
                    else
                    {
                        if (InstanceClass.NamespacesPrefix.ContainsKey(_domainNs))
                            prefixDomain = InstanceClass.NamespacesPrefix[_domainNs] + ":" + _domain;
                        else
                            prefixDomain = _domainNs + ":" + _domain;
                    }
                }
            }
        }
        public string prefixDomain { get; set; }
        /// <summary>
        /// Raw typed-dimension value, which GetTypedXml escapes before writing it as element text.
        /// </summary>
        public string TypedDomian { get; set; }

        private string _typedDtNs;
        public string TypedDtNs
        {
            get { return _typedDtNs; }
            set
            {
                _typedDtNs = value;
                // Builds prefixTypedDt, the name of the element that wraps the typed value, under
                // the same rules: both halves must be present, and the map lookup falls back to
                // the raw namespace.
                if (_typedDtNs != null && _typedDtNs != "" && _typedDtName != null && _typedDtName != "")
                {
                    if (InstanceClass.NamespacesPrefix == null)
                        prefixTypedDt = _typedDtNs + ":" + _typedDtName;
                    else
                    {
                        if (InstanceClass.NamespacesPrefix.ContainsKey(_typedDtNs))
                            prefixTypedDt = InstanceClass.NamespacesPrefix[_typedDtNs] + ":" + _typedDtName;
                        else
                            prefixTypedDt = _typedDtNs + ":" + _typedDtName;
                    }
                }
            }
        }

        private string _typedDtName;
        public string TypedDtName
        {
            get { return _typedDtName; }
            set
            {
                _typedDtName = value;
                if (_typedDtNs != null && _typedDtNs != "" && _typedDtName != null && _typedDtName != "")
                {
                    if (InstanceClass.NamespacesPrefix == null)
                        prefixTypedDt = _typedDtNs + ":" + _typedDtName;
                    else
                    {
                        if (InstanceClass.NamespacesPrefix.ContainsKey(_typedDtNs))
                            prefixTypedDt = InstanceClass.NamespacesPrefix[_typedDtNs] + ":" + _typedDtName;
                        else
                            prefixTypedDt = _typedDtNs + ":" + _typedDtName;
                    }
                }
            }
        }

        public string prefixTypedDt { set; get; }
        public string DimensionHref { set; get; }
        public string DimensionId { set; get; }
        public string DimPref { set; get; }
        public string DomainHref { set; get; }
        public string DomainId { set; get; }
        public string DomPref { set; get; }

        /// <summary>
        /// Sort keys for CompareTo: DimensionOrder decides first, and DomainOrder only breaks ties.
        /// </summary>
        public int DimensionOrder { get; set; }
        public int DomainOrder { set; get; }

        public bool isScenario { get; set; }

        public string dimArcrole { get; set; }

        public string dimLinkrole { get; set; }

        /// <summary>
        /// Escapes text by letting XmlDocument serialise a text node, so characters such as &amp;
        /// and &lt; come back as entity references; "A&amp;B" becomes "A&amp;amp;B".
        /// </summary>
        private string XmlEncode(string str)
        {
            System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
            System.Xml.XmlNode node = xmlDoc.CreateTextNode(str);
            return node.OuterXml;
        }
        public string GetXml()
        {
            // Relies on the setters having filled prefixDimension and prefixDomain; unset ones are
            // null and concatenate as empty. With "d:Axis" and "m:Member" the result is
            // <xbrldi:explicitMember dimension='d:Axis'>m:Member</xbrldi:explicitMember>.
            return explStart + prefixDimension + quote + prefixDomain + explEnd;
        }
        public string GetTypedXml()
        {
            string dom = XmlEncode(TypedDomian);
            // With prefixDimension "d:Axis", prefixTypedDt "t:Code" and value "A&B" this gives
            // <xbrldi:typedMember
            // dimension='d:Axis'><t:Code>A&amp;B</t:Code></xbrldi:typedMember>.
            return TypedStart + prefixDimension + TypedTags1 + prefixTypedDt + TypedTags2 + dom + TypedTags3 + prefixTypedDt + TypedTags4;
        }

        public int CompareTo(ExplicitMember other)
        {
            // Reference equality: only the same instance reports 0 here.
            if (this == other) return 0;
            if (this.DimensionOrder < other.DimensionOrder)
            {
                return -1;
            }
            else if (this.DimensionOrder > other.DimensionOrder)
            {
                return 1;
            }
            else
            {
                // The dimension orders tie, so the domain order decides.
                if (this.DomainOrder < other.DomainOrder)
                    return -1;
                else if (this.DomainOrder > other.DomainOrder)
                    return 1;
                else
                    // illogic
                    return -1;
            }
        }

    }
}
