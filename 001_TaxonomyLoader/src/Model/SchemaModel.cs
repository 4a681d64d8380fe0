using System;
using System.Collections.Generic;
using System.Text;

namespace TaxonomyLoader
{
    /// <summary>
    /// One schema file of the taxonomy set, as SchemaClass.ReadSchema builds it. The constructor
    /// creates every list and the enumeration lookup, so the reader can add to them at once.
    /// FileName is the file name alone, without folders, and is set by the loader.
    /// </summary>
    [Serializable]
    public class XsdSchema
    {
        public string FileName { get; set; }
        public string TargetNamespace { get; set; }
        public string Prefix { get; set; }
        public string Documentation { get; set; }
        public List<Import> Imports { get; set; }
        public List<LinkbaseRef> LinkbaseRefs { get; set; }
        public List<RoleType> RoleTypes { get; set; }
        public List<XsdElement> Elements { get; set; }
        public List<SimpleType> SimpleTypes { get; set; }
        public List<ComplexTypeSimpleContent> ComplexTypes { get; set; }
        /// <summary>
        /// English enumeration value -> value in the other language (or itself).
        /// </summary>
        public Dictionary<string, string> EnumLookupList { get; set; }

        public XsdSchema()
        {
            Imports = new List<Import>();
            LinkbaseRefs = new List<LinkbaseRef>();
            RoleTypes = new List<RoleType>();
            Elements = new List<XsdElement>();
            SimpleTypes = new List<SimpleType>();
            ComplexTypes = new List<ComplexTypeSimpleContent>();
            EnumLookupList = new Dictionary<string, string>();
        }
    }

    /// <summary>
    /// A top-level element declaration. Type and SubstitutionGroup are in "namespace:name" form.
    /// TargetNamespace is filled by TaxonomyManaging.GetElementDetailByHref on a hit.
    /// </summary>
    [Serializable]
    public class XsdElement
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Type { get; set; }
        public string SubstitutionGroup { get; set; }
        public bool IsAbstract { get; set; }
        public bool Nillable { get; set; }
        public string PeriodType { get; set; }
        public string Balance { get; set; }
        public string TypedDomainRef { get; set; }
        /// <summary>
        /// Null for every element but a tuple.
        /// </summary>
        public List<TupleChild> TupleChildren { get; set; }
        public string TargetNamespace { get; set; }
        public string Enum_LinkRole { get; set; }
        public bool Enum_HeadUsable { get; set; }
        public string Enum_DomainPrefNs { get; set; }
        public string Enum_DomainName { get; set; }
    }

    [Serializable]
    public class SimpleType
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string BaseType { get; set; }
        public string Documentation { get; set; }
        public SimpleRestriction Restriction { get; set; }
    }

    /// <summary>
    /// Facets of a restriction. A facet that is absent stays null.
    /// </summary>
    [Serializable]
    public class SimpleRestriction
    {
        public List<string> Enumerations { get; set; }
        /// <summary>
        /// The enumerations as shown to the user, in the same order as Enumerations.
        /// </summary>
        public List<string> DisplayEnums { get; set; }
        public double? Length { get; set; }
        public double? MinLength { get; set; }
        public double? MaxLength { get; set; }
        public string Pattern { get; set; }
    }

    [Serializable]
    public class ComplexTypeSimpleContent
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string BaseType { get; set; }
        public string Documentation { get; set; }
        public SimpleRestriction Restriction { get; set; }
    }

    /// <summary>
    /// A simple or complex item type declared in a taxonomy schema, flattened with its facets.
    /// The loader builds one per type into DTS.CustType.
    /// </summary>
    [Serializable]
    public class CustomItemType
    {
        public string SchemaFileName { get; set; }
        public string ItemTye { get; set; }
        public string ItemId { get; set; }
        public string BaseItemType { get; set; }
        public string TypeNamespace { get; set; }
        public List<string> Enumerations { get; set; }
        public List<string> DisplayEnums { get; set; }
        public double? Length { get; set; }
        public double? MinLength { get; set; }
        public double? MaxLength { get; set; }
        public string Pattern { get; set; }
    }

    [Serializable]
    public class Import
    {
        public string ImpNs { get; set; }
        public string ImpSchLoc { get; set; }

        /// <summary>
        /// Writes one xsd:import element per import, each on its own line. An empty list gives an
        /// empty string.
        /// </summary>
        public static string GetImportString(List<Import> imports)
        {
            var text = new StringBuilder();

            foreach (var imp in imports)
            {
                text.Append("<xsd:import namespace=\"");
                text.Append(imp.ImpNs);
                text.Append("\" schemaLocation=\"");
                text.Append(imp.ImpSchLoc);
                text.Append("\"/>");
                text.Append(Environment.NewLine);
            }

            return text.ToString();
        }
    }

    [Serializable]
    public class LinkbaseRef
    {
        public string Href { get; set; }
        public string Role { get; set; }
        public string ArcRole { get; set; }
        public string Title { get; set; }
    }

    /// <summary>
    /// A link:roleType of a schema. The constructor starts UsedOn as an empty list.
    /// </summary>
    [Serializable]
    public class RoleType
    {
        public string Id { get; set; }
        public string RoleUri { get; set; }
        public string Definition { get; set; }
        public List<string> UsedOn { get; set; }

        public RoleType() { UsedOn = new List<string>(); }

        /// <summary>
        /// Writes the annotation of an extension schema: a linkbaseRef for each linkbase file name
        /// that is not empty, then the given linkbase refs of the entry point, then one roleType
        /// per role. Values are appended without XML escaping.
        /// </summary>
        public static string GetAppInfoString(List<RoleType> roles, List<LinkbaseRef> lbRefs, string preFileName, string calFileName, string defFileName, string labFileName)
        {
            var text = new StringBuilder();
            text.Append("<xsd:annotation>");
            text.Append(Environment.NewLine);
            text.Append("<xsd:appinfo xmlns:link=\"http://www.xbrl.org/2003/linkbase\" xmlns:xlink=\"http://www.w3.org/1999/xlink\">");
            text.Append(Environment.NewLine);

            AppendLinkbaseRef(text, preFileName, LinkbaseRole.Presentation);
            AppendLinkbaseRef(text, calFileName, LinkbaseRole.Calculation);
            AppendLinkbaseRef(text, defFileName, LinkbaseRole.Definition);
            AppendLinkbaseRef(text, labFileName, LinkbaseRole.Label);
            if (lbRefs != null)
            {
                foreach (var lbRef in lbRefs)
                {
                    AppendLinkbaseRef(text, lbRef.Href, lbRef.Role);
                }
            }

            foreach (var role in roles)
            {
                text.Append("<link:roleType roleURI=\"");
                text.Append(role.RoleUri);
                text.Append("\" id=\"");
                text.Append(role.Id);
                text.Append("\">");
                text.Append(Environment.NewLine);
                text.Append("<link:definition>");
                text.Append(role.Definition);
                text.Append("</link:definition>");
                text.Append(Environment.NewLine);
                foreach (var usedOn in role.UsedOn)
                {
                    text.Append("<link:usedOn>");
                    text.Append(usedOn);
                    text.Append("</link:usedOn>");
                    text.Append(Environment.NewLine);
                }
                text.Append("</link:roleType>");
                text.Append(Environment.NewLine);
            }

            text.Append("</xsd:appinfo>");
            text.Append(Environment.NewLine);
            text.Append("</xsd:annotation>");
            return text.ToString();
        }

        /// <summary>
        /// The older form without the entry point's linkbase refs.
        /// </summary>
        public static string GetAppInfoString(List<RoleType> roles, string preFileName, string calFileName, string defFileName, string labFileName)
        {
            return GetAppInfoString(roles, null, preFileName, calFileName, defFileName, labFileName);
        }

        private static void AppendLinkbaseRef(StringBuilder text, string href, string role)
        {
            if (string.IsNullOrEmpty(href))
                return;
            text.Append("<link:linkbaseRef xlink:type=\"simple\" xlink:href=\"");
            text.Append(href);
            if (!string.IsNullOrEmpty(role))
            {
                text.Append("\" xlink:role=\"");
                text.Append(role);
            }
            text.Append("\" xlink:arcrole=\"http://www.w3.org/1999/xlink/properties/linkbase\"/>");
            text.Append(Environment.NewLine);
        }
    }

    [Serializable]
    public class PrefNs
    {
        public string Pref { get; set; }
        public string Namesp { get; set; }
    }

    /// <summary>
    /// One child of a tuple's sequence. ElementRef is "namespace:name"; a null MaxOccurs means
    /// unbounded.
    /// </summary>
    [Serializable]
    public class TupleChild
    {
        public string ElementRef { get; set; }
        public int? MinOccurs { get; set; }
        public int? MaxOccurs { get; set; }
    }

    /// <summary>
    /// A tuple (or a child of one) resolved against the loaded schemas: its href, its element and
    /// the same data for each child in sequence order.
    /// </summary>
    [Serializable]
    public class TupleChildData
    {
        public string Href { get; set; }
        public XsdElement ParentElement { get; set; }
        public List<TupleChildData> TupleChild { get; set; }

        public TupleChildData() { TupleChild = new List<TupleChildData>(); }
    }
}
