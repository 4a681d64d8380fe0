/*
 * Reads XBRL taxonomy files into in-memory models. ReadReferenceLinkbase streams a reference
 * linkbase and collects its locators, arcs and reference resources. It then joins them into
 * Reference entries. ReadSchema parses an XSD with System.Xml.Schema and fills an XsdSchema with
 * namespaces, prefix, imports, role types, linkbase references, simple and complex types, and
 * element declarations with their XBRL attributes and tuple children. Facet restrictions go
 * through GetRestrictionElement, which writes into the EnumLookupList of the XsdSchema being
 * built; that list is shared by every type of one schema, so a key already added by an earlier
 * type is stored again under a suffixed key. Both readers log an exception thrown inside their
 * main try block, close their XmlReader and rethrow it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Xml.Schema;
using TaxonomyLoader.Manage;

namespace TaxonomyLoader
{
    /// <summary>
    /// Turns one reference linkbase file into a ReferenceLinkbase; holds no state between calls.
    /// </summary>
    class ReferenceClasses
    {
        /// <summary>
        /// Reads the file in one forward pass into three separate lists, then joins them after the
        /// reader is closed. An arc can appear before or after the locator and resource it names,
        /// so they can only be matched once everything has been read.
        /// </summary>
        public ReferenceLinkbase ReadReferenceLinkbase(string path,string srcXsdFileName)
        {
            // Both lists are created up front, so a file with no referenceLink still returns empty
            // lists rather than nulls.
            ReferenceLinkbase refLinkbase = new ReferenceLinkbase();
            refLinkbase.References = new List<Reference>();
            refLinkbase.referencedSchemaFiles = new List<string>();
            // The reader is closed on both exit paths below: in the catch before rethrowing, and
            // after the loop on success.
            System.Xml.XmlReader reader = System.Xml.XmlReader.Create(path);

            List<ReferenceArc> referenceArcs = new List<ReferenceArc>();
            List<ReferenceNode> referenceNodes = new List<ReferenceNode>();
            List<Locator> locators = new List<Locator>();
            try
            {
                // The outer loop skips every node until it meets a referenceLink in the XBRL
                // linkbase namespace, so content outside such links is ignored.
                while (reader.Read())
                {
                    if (reader.LocalName == "referenceLink" &&
                        reader.NamespaceURI == "http://www.xbrl.org/2003/linkbase")
                    {
                        // The inner loop consumes the link's children. It stops at the next node
                        // named referenceLink, normally the link's end tag. The outer loop then
                        // resumes, so resources from several referenceLink blocks in one file all
                        // land in the same lists.
                        while (reader.Read())
                        {
                            if (reader.LocalName == "referenceArc" &&
                                reader.NamespaceURI == "http://www.xbrl.org/2003/linkbase")
                            {
                                ReferenceArc refArc = new ReferenceArc();
                                refArc.ArcRole = reader.GetAttribute("arcrole");
                                refArc.From = reader.GetAttribute("from", "http://www.w3.org/1999/xlink");
                                refArc.To = reader.GetAttribute("to", "http://www.w3.org/1999/xlink");
                                referenceArcs.Add(refArc);
                            }
                            else if (reader.NodeType == System.Xml.XmlNodeType.Element && reader.LocalName == "loc" &&
                                reader.NamespaceURI == "http://www.xbrl.org/2003/linkbase")
                            {
                                Locator locator = new Locator();
                                string href = reader.GetAttribute("href", "http://www.w3.org/1999/xlink");
                                locator.Href = href;
                                // The schema file is the part of the href before '#'. For example,
                                // "schema.xsd#elem" adds "schema.xsd". An href with no '#' is
                                // added whole. A loc with no xlink:href makes Split throw, which
                                // ends in the catch below.
                                string[] hrefs = href.Split('#');
                                string relHref = hrefs[0];
                                // The Contains check keeps each schema file once, in order of
                                // first appearance, even when many locators point into it.
                                if (!refLinkbase.referencedSchemaFiles.Contains(relHref))
                                    refLinkbase.referencedSchemaFiles.Add(relHref);
                                locator.Label = reader.GetAttribute("label", "http://www.w3.org/1999/xlink");
                                locators.Add(locator);
                            }
                            else if (reader.LocalName == "reference" &&
                              reader.NamespaceURI == "http://www.xbrl.org/2003/linkbase")
                            {
                                // Role and label come from xlink attributes. The label is the key
                                // that arcs point to in the join below.
                                ReferenceNode refNode = new ReferenceNode();
                                refNode.Role = reader.GetAttribute("role", "http://www.w3.org/1999/xlink");
                                refNode.Label = reader.GetAttribute("label", "http://www.w3.org/1999/xlink");
                                // Reads the resource's children until the matching reference node.
                                // Each part is matched by local name only, so the namespace prefix
                                // of the parts does not matter.
                                while (reader.Read())
                                {
                                    if (reader.LocalName == "Publisher")
                                        refNode.Publisher = reader.ReadString();
                                    else if (reader.LocalName == "Name")
                                        refNode.Name = reader.ReadString();
                                    else if (reader.LocalName == "Number")
                                        refNode.Number = reader.ReadString();
                                    else if (reader.LocalName == "IssueDate")
                                        refNode.IssueDate = reader.ReadString();
                                    else if (reader.LocalName == "Chapter")
                                        refNode.Chapter = reader.ReadString();
                                    else if (reader.LocalName == "Article")
                                        refNode.Article = reader.ReadString();
                                    else if (reader.LocalName == "Note")
                                        refNode.Note = reader.ReadString();
                                    else if (reader.LocalName == "Section")
                                        refNode.Section = reader.ReadString();
                                    else if (reader.LocalName == "Subsection")
                                        refNode.SubSection = reader.ReadString();
                                    else if (reader.LocalName == "Paragraph")
                                        refNode.Paragraph = reader.ReadString();
                                    else if (reader.LocalName == "Subparagraph")
                                        refNode.SubParagraph = reader.ReadString();
                                    else if (reader.LocalName == "Clause")
                                        refNode.Clause = reader.ReadString();
                                    else if (reader.LocalName == "Subclause")
                                        refNode.SubClause = reader.ReadString();
                                    else if (reader.LocalName == "Appendix")
                                        refNode.Appendix = reader.ReadString();
                                    else if (reader.LocalName == "Example")
                                        refNode.Example = reader.ReadString();
                                    else if (reader.LocalName == "Page")
                                        refNode.Page = reader.ReadString();
                                    else if (reader.LocalName == "Exhibit")
                                        refNode.Exhibit = reader.ReadString();
                                    else if (reader.LocalName == "Footnote")
                                        refNode.Footnote = reader.ReadString();
                                    else if (reader.LocalName == "Sentence")
                                        refNode.Sentence = reader.ReadString();
                                    else if (reader.LocalName == "URI")
                                        refNode.URI = reader.ReadString();
                                    else if (reader.LocalName == "URIDate")
                                        refNode.URIDate = Convert.ToDateTime(reader.ReadString());
                                    else if (reader.LocalName == "EffectiveDate")
                                        refNode.EffectiveDate = Convert.ToDateTime(reader.ReadString());
                                    else if (reader.LocalName == "ExpiryDate")
                                        refNode.ExpiryDate = Convert.ToDateTime(reader.ReadString());
                                    else if (reader.LocalName == "reference" &&
                              reader.NamespaceURI == "http://www.xbrl.org/2003/linkbase")
                                    {
                                        // Leaving here ends this resource; the node is stored even
                                        // if none of its parts were found.
                                        break;
                                    }
                                }
                                referenceNodes.Add(refNode);
                            }
                            else if (reader.LocalName == "referenceLink" &&
                                reader.NamespaceURI == "http://www.xbrl.org/2003/linkbase")
                            {
                                // End of this referenceLink; control returns to the outer loop to
                                // look for the next one.
                                break;
                            }
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is logged and the reader closed before it is rethrown to the
                // caller.
                TaxonomyLoaderLog.WriteLog(ex);
                reader.Close();
                throw ex;
            }
            reader.Close();
            // Joins by label: locator label equals arc From, and arc To equals reference label.
            // For example, loc label "loc_1" with href "a.xsd#x", an arc from "loc_1" to "ref_1",
            // and a reference labelled "ref_1" give one Reference with Hrefs "a.xsd#x". A locator
            // with two matching arcs, or an arc matching two resources, yields one Reference per
            // pair. Locators with no arc yield nothing.
            foreach (Locator locItem in locators)
            {
                foreach (ReferenceArc refItem in referenceArcs)
                {
                    var refArc = refItem;
                    if (refArc.From == locItem.Label)
                    {
                        foreach (ReferenceNode nodeItem in referenceNodes)
                        {
                            var refNode = nodeItem;
                            if (refArc.To == refNode.Label)
                            {
                                Reference reference = new Reference();
                                reference.Hrefs = locItem.Href;
                                reference.RfNode = refNode;
                                refLinkbase.References.Add(reference);
                            }
                        }
                    }
                }
            }

            // References follow locator order first, then arc order, then resource order.
            return refLinkbase;
        }
    }

    /// <summary>
    /// Reads one XSD file into an XsdSchema; GetRestrictionElement and ValidationHandler serve
    /// ReadSchema only.
    /// </summary>
    [Serializable]
    public class SchemaClass
    {
        /// <summary>
        /// The schema is read but not compiled, so base types, substitution groups and refs are the
        /// qualified names as written. Each top-level item is sorted by its exact runtime type into
        /// the matching list of the result.
        /// </summary>
        public XsdSchema ReadSchema(string actualPath)
        {
            // XmlReader.Create and XmlSchema.Read run before the try. A failure in them reaches
            // the caller without being logged and without closing this reader.
            System.Xml.XmlReader reader = System.Xml.XmlReader.Create(actualPath);
            // Because a handler is passed, errors raised while reading the schema go to
            // ValidationHandler instead of being thrown.
            XmlSchema sc = XmlSchema.Read(reader, ValidationHandler);
            // The bare file name is later prefixed to typedDomainRef values that hold only a
            // fragment.
            string fileName = Path.GetFileName(actualPath);

            XsdSchema xsd = new XsdSchema();
            try
            {
                xsd.TargetNamespace = sc.TargetNamespace;
                // Maps each declared prefix to its namespace. It is used to resolve the prefix of
                // an enumeration domain attribute.
                Dictionary<string, string> ns = new Dictionary<string, string>();
                foreach (System.Xml.XmlQualifiedName qname in sc.Namespaces.ToArray())
                {
                    // Any prefix bound to the target namespace becomes Prefix; if several are, the
                    // last one wins. A default namespace declaration has an empty name, so if it
                    // equals the target namespace Prefix becomes empty and the fallback below is
                    // skipped.
                    if (!qname.IsEmpty && qname.Namespace == sc.TargetNamespace)
                    {
                        xsd.Prefix = qname.Name;
                    }
                    if (!qname.IsEmpty)
                    {
                        // Dictionary.Add throws on a repeated key, which would end the read
                        // through the catch.
                        ns.Add(qname.Name, qname.Namespace);
                    }
                }
                if (xsd.Prefix == null)
                {
                    //take prefix from targetNamespace 
                    string[] fileParts = xsd.TargetNamespace.Split('/');
                    // The fallback takes the last '/'-separated segment of the target namespace.
                    string fileNameWe = fileParts[fileParts.Length - 1];
                    string prefix = "";
                    foreach (char c in fileNameWe)
                    {
                        int i = c;
                        // Stops at the first ASCII digit, then trims hyphens. For example, a
                        // target namespace ending in "/abc-12" gives "abc-", then "abc". A null
                        // target namespace makes Split throw and ends the read.
                        if (i > 47 && i < 58)
                            break;
                        prefix += c;
                    }
                    prefix = prefix.Trim('-');
                    xsd.Prefix = prefix;
                }

                // Each xs:import is stored with its namespace and schemaLocation. An include takes
                // the schema's own target namespace as its namespace.
                foreach (var incl in sc.Includes)
                {
                    XmlSchemaImport import = incl as XmlSchemaImport;
                    XmlSchemaInclude includ;
                    Import impRead;
                    if (import == null)
                    {
                        includ = incl as XmlSchemaInclude;
                        impRead = new Import()
                        {
                            ImpNs = xsd.TargetNamespace,
                            ImpSchLoc = includ.SchemaLocation
                        };
                    }
                    else
                    {
                        impRead = new Import()
                        {
                            ImpNs = import.Namespace,
                            ImpSchLoc = import.SchemaLocation
                        };
                        xsd.Imports.Add(impRead);
                    }
                }

                // The exact GetType comparisons mean a subclass of these schema types would not
                // match any branch, and the item would be skipped.
                foreach (var item in sc.Items)
                {
                    if (item.GetType() == typeof(XmlSchemaAnnotation))
                    {
                        XmlSchemaAnnotation ann = item as XmlSchemaAnnotation;
                        for (int i = 0; i < ann.Items.Count; i++)
                        {
                            var annItem = ann.Items[i];
                            if (annItem.GetType() == typeof(XmlSchemaDocumentation))
                            {
                                // Documentation starts null and becomes a string only when a
                                // documentation block exists. Text from every block is joined with
                                // no separator.
                                if (xsd.Documentation == null)
                                    xsd.Documentation = "";
                                foreach (System.Xml.XmlNode node in (annItem as XmlSchemaDocumentation).Markup)
                                    xsd.Documentation += node.InnerText;
                            }
                            else if (annItem.GetType() == typeof(XmlSchemaAppInfo))
                            {
                                foreach (System.Xml.XmlNode node in (annItem as XmlSchemaAppInfo).Markup)
                                {
                                    // Only roleType and linkbaseRef nodes in the XBRL linkbase
                                    // namespace are taken from appinfo; other appinfo content is
                                    // ignored.
                                    if (node.LocalName == "roleType" &&
                                        node.NamespaceURI == "http://www.xbrl.org/2003/linkbase")
                                    {
                                        RoleType roleType = new RoleType();
                                        foreach (var attrItem in node.Attributes)
                                        {
                                            System.Xml.XmlAttribute att = (System.Xml.XmlAttribute)attrItem;
                                            // roleURI and id are matched by attribute Name, so a
                                            // prefixed form of either would not be recognised.
                                            if (att.Name == "roleURI")
                                                roleType.RoleUri = att.Value;
                                            else if (att.Name == "id")
                                                roleType.Id = att.Value;
                                        }
                                        roleType.UsedOn = new List<string>();
                                        foreach (var nodeItem in node.ChildNodes)
                                        {
                                            var itemNode = (System.Xml.XmlNode)nodeItem;
                                            if (itemNode.LocalName == "definition" && itemNode.NamespaceURI == "http://www.xbrl.org/2003/linkbase")
                                            {
                                                roleType.Definition = itemNode.InnerText;
                                                // Removes the text " - Table 1" wherever it occurs
                                                // in the definition, not only at its end.
                                                roleType.Definition = roleType.Definition.Replace(" - Table 1", string.Empty);
                                            }
                                            else if (itemNode.LocalName == "usedOn" && itemNode.NamespaceURI == "http://www.xbrl.org/2003/linkbase")
                                            {
                                                // usedOn entries are kept as raw text in document
                                                // order, e.g. "link:presentationLink".
                                                roleType.UsedOn.Add(itemNode.InnerText);
                                            }
                                        }
                                        xsd.RoleTypes.Add(roleType);
                                    }
                                    else if (node.LocalName == "linkbaseRef" &&
                                        node.NamespaceURI == "http://www.xbrl.org/2003/linkbase")
                                    {
                                        // Only the xlink arcrole, href, role and title attributes
                                        // are copied. Any other attribute on linkbaseRef is
                                        // dropped.
                                        LinkbaseRef linkbaseRef = new LinkbaseRef();
                                        foreach (var attrItem in node.Attributes)
                                        {
                                            System.Xml.XmlAttribute att = (System.Xml.XmlAttribute)attrItem;
                                            if (att.LocalName == "arcrole" && att.NamespaceURI == "http://www.w3.org/1999/xlink")
                                            {
                                                linkbaseRef.ArcRole = att.Value;
                                            }
                                            else if (att.LocalName == "href" && att.NamespaceURI == "http://www.w3.org/1999/xlink")
                                            {
                                                linkbaseRef.Href = att.Value;
                                            }
                                            else if (att.LocalName == "role" && att.NamespaceURI == "http://www.w3.org/1999/xlink")
                                            {
                                                linkbaseRef.Role = att.Value;
                                            }
                                            else if (att.LocalName == "title" && att.NamespaceURI == "http://www.w3.org/1999/xlink")
                                            {
                                                linkbaseRef.Title = att.Value;
                                            }
                                        }
                                        xsd.LinkbaseRefs.Add(linkbaseRef);
                                    }
                                }
                            }
                        }
                    }
                    else if (item.GetType() == typeof(XmlSchemaComplexType))
                    {
                        XmlSchemaComplexType type = item as XmlSchemaComplexType;
                        // Documentation starts as an empty string here, so complex types never
                        // carry a null Documentation.
                        ComplexTypeSimpleContent content = new ComplexTypeSimpleContent();
                        content.Id = type.Id;
                        content.Name = type.Name;
                        content.Documentation = "";
                        XmlSchemaAnnotation ann = type.Annotation;
                        if (ann != null)
                        {
                            foreach (XmlSchemaObject objItem in ann.Items)
                            {
                                var obj = objItem;
                                if (obj.GetType() == typeof(XmlSchemaDocumentation))
                                {
                                    foreach (System.Xml.XmlNode nodeItem in (obj as XmlSchemaDocumentation).Markup)
                                    {
                                        var node = nodeItem;
                                        content.Documentation += node.InnerText;
                                    }
                                }
                            }
                        }
                        // Only simple content with a restriction fills Restriction and BaseType.
                        // Complex types with other content are stored with id, name and
                        // documentation only.
                        XmlSchemaSimpleContent scontent = type.ContentModel as XmlSchemaSimpleContent;
                        if (scontent != null)
                        {
                            var simpRest = scontent.Content as XmlSchemaSimpleContentRestriction;
                            if (simpRest != null)
                            {
                                // xsd is passed by reference because GetRestrictionElement adds
                                // this type's enumeration values to the schema-wide
                                // EnumLookupList.
                                content.Restriction = GetRestrictionElement(simpRest.Facets, ref xsd);
                                if (!simpRest.BaseTypeName.IsEmpty)
                                    content.BaseType = simpRest.BaseTypeName.ToString();
                            }

                        }
                        xsd.ComplexTypes.Add(content);
                    }
                    else if (item.GetType() == typeof(XmlSchemaSimpleType))
                    {
                        XmlSchemaSimpleType sType = item as XmlSchemaSimpleType;
                        SimpleType type = new SimpleType();
                        type.Id = sType.Id;
                        type.Name = sType.Name;
                        // A simple type that is a list or union has no restriction here, so it
                        // keeps a null Restriction and BaseType.
                        var rest = sType.Content as XmlSchemaSimpleTypeRestriction;
                        if (rest != null)
                        {
                            type.Restriction = GetRestrictionElement(rest.Facets, ref xsd);
                            if (!rest.BaseTypeName.IsEmpty)
                                type.BaseType = rest.BaseTypeName.ToString();
                        }
                        // Documentation is set after the restriction is read; this branch follows
                        // the same rules as the complex-type branch above.
                        type.Documentation = "";
                        XmlSchemaAnnotation ann = sType.Annotation;
                        if (ann != null)
                        {
                            foreach (XmlSchemaObject objItem in ann.Items)
                            {
                                var obj = objItem;
                                if (obj.GetType() == typeof(XmlSchemaDocumentation))
                                {
                                    foreach (System.Xml.XmlNode nodeItem in (obj as XmlSchemaDocumentation).Markup)
                                    {
                                        var node = nodeItem;
                                        type.Documentation += node.InnerText;
                                    }
                                }
                            }
                        }
                        xsd.SimpleTypes.Add(type);
                    }
                    else if (item.GetType() == typeof(XmlSchemaElement))
                    {
                        XmlSchemaElement xsdEle = item as XmlSchemaElement;
                        // An element whose type is an inline simple type is stored as a SimpleType
                        // under the element's own id and name. It never appears in Elements.
                        if (xsdEle.SchemaType != null && xsdEle.SchemaType.GetType() == typeof(XmlSchemaSimpleType))
                        {
                            XmlSchemaSimpleType sType = xsdEle.SchemaType as XmlSchemaSimpleType;
                            SimpleType type = new SimpleType();
                            type.Id = xsdEle.Id;
                            type.Name = xsdEle.Name;
                            var rest = sType.Content as XmlSchemaSimpleTypeRestriction;
                            if (rest != null)
                            {
                                type.Restriction = GetRestrictionElement(rest.Facets, ref xsd);
                                if (!rest.BaseTypeName.IsEmpty)
                                    type.BaseType = rest.BaseTypeName.ToString();
                            }
                            type.Documentation = "";
                            XmlSchemaAnnotation ann = sType.Annotation;
                            if (ann != null)
                            {
                                foreach (XmlSchemaObject objItem in ann.Items)
                                {
                                    var obj = objItem;
                                    if (obj.GetType() == typeof(XmlSchemaDocumentation))
                                    {
                                        foreach (System.Xml.XmlNode nodeItem in (obj as XmlSchemaDocumentation).Markup)
                                        {
                                            var node = nodeItem;
                                            type.Documentation += node.InnerText;
                                        }
                                    }
                                }
                            }
                            xsd.SimpleTypes.Add(type);
                        }
                        else
                        {
                            // Every other top-level element, including ones with an inline complex
                            // type, becomes an XsdElement.
                            XsdElement xsdElement = new XsdElement();
                            xsdElement.IsAbstract = xsdEle.IsAbstract;
                            xsdElement.Name = xsdEle.Name;
                            xsdElement.Nillable = xsdEle.IsNillable;
                            xsdElement.Id = xsdEle.Id;
                            // Substitution group and type use the same "namespace:name" form as
                            // BaseType above.
                            if (!xsdEle.SubstitutionGroup.IsEmpty)
                                xsdElement.SubstitutionGroup = xsdEle.SubstitutionGroup.ToString();
                            if (!xsdEle.SchemaTypeName.IsEmpty)
                                xsdElement.Type = xsdEle.SchemaTypeName.ToString();

                            // XBRL-specific attributes are not part of the XSD model, so they
                            // arrive as unhandled attributes and are matched here by local name
                            // and namespace.
                            if (xsdEle.UnhandledAttributes != null)
                            {
                                foreach (System.Xml.XmlAttribute attrItem in xsdEle.UnhandledAttributes)
                                {
                                    var attr = attrItem;
                                    if (attr.LocalName == "balance" && attr.NamespaceURI == "http://www.xbrl.org/2003/instance")
                                        xsdElement.Balance = attr.Value;
                                    else if (attr.LocalName == "periodType" && attr.NamespaceURI == "http://www.xbrl.org/2003/instance")
                                        xsdElement.PeriodType = attr.Value;
                                    else if (attr.LocalName == "typedDomainRef" && attr.NamespaceURI == "http://xbrl.org/2005/xbrldt")
                                    {
                                        xsdElement.TypedDomainRef = attr.Value;
                                        // A value that is only a fragment has an empty part before
                                        // '#'. For example, with fileName "dims.xsd", "#dom"
                                        // becomes "dims.xsd#dom".
                                        if (xsdElement.TypedDomainRef.Split('#')[0] == "")
                                        {
                                            xsdElement.TypedDomainRef = fileName + xsdElement.TypedDomainRef;
                                        }
                                    }
                                    else if (attr.LocalName == "linkrole" && attr.NamespaceURI == "http://xbrl.org/2014/extensible-enumerations")
                                    {
                                        xsdElement.Enum_LinkRole = attr.Value;
                                    }
                                    else if (attr.LocalName == "headUsable" && attr.NamespaceURI == "http://xbrl.org/2014/extensible-enumerations")
                                    {
                                        // Convert.ToBoolean accepts "true" or "false" in any
                                        // letter case. Any other text, such as "1", throws
                                        // FormatException and aborts the whole read.
                                        xsdElement.Enum_HeadUsable = Convert.ToBoolean(attr.Value);
                                    }
                                    else if (attr.LocalName == "domain" && attr.NamespaceURI == "http://xbrl.org/2014/extensible-enumerations")
                                    {
                                        // Splits a QName such as "pfx:Dom" into the namespace
                                        // mapped to "pfx" and the local name "Dom". An undeclared
                                        // prefix throws KeyNotFoundException and a value with no
                                        // colon throws IndexOutOfRangeException; either one aborts
                                        // the read.
                                        xsdElement.Enum_DomainPrefNs = ns[attr.Value.Split(':')[0]];
                                        xsdElement.Enum_DomainName = attr.Value.Split(':')[1];
                                    }
                                }
                            }

                            // This comparison depends on the "namespace:name" string form produced
                            // above for SubstitutionGroup.
                            if (xsdElement.SubstitutionGroup == "http://www.xbrl.org/2003/instance:tuple")
                            {
                                if (xsdEle.SchemaType != null && xsdEle.SchemaType.GetType() == typeof(XmlSchemaComplexType))
                                {
                                    var complextype = xsdEle.SchemaType as XmlSchemaComplexType;

                                    // The complex-content path expects a restriction whose
                                    // particle is a sequence. Any other shape throws inside the
                                    // try, and the empty catch swallows it.
                                    if (complextype.ContentModel != null && complextype.ContentModel.GetType() == typeof(XmlSchemaComplexContent))
                                    {
                                        XmlSchemaComplexContent complexContent = complextype.ContentModel as XmlSchemaComplexContent;
                                        try
                                        {
                                            // The list is created before the walk. An exception
                                            // partway through therefore leaves an empty or partial
                                            // TupleChildren, yet the element is still added below.
                                            xsdElement.TupleChildren = new List<TupleChild>();
                                            // Only element particles in the sequence become
                                            // children. Nested choices, sequences and wildcards
                                            // are skipped.
                                            foreach (var complexItem in (((XmlSchemaComplexContentRestriction)complexContent.Content).Particle as XmlSchemaSequence).Items)
                                            {
                                                var complex = complexItem;
                                                if (complex.GetType() == typeof(XmlSchemaElement))
                                                {
                                                    XmlSchemaElement complEle = complex as XmlSchemaElement;
                                                    TupleChild child = new TupleChild();
                                                    child.ElementRef = complEle.RefName.ToString();
                                                    // A null MaxOccurs means there is no upper bound.
                                                    // This branch converts the numeric MinOccurs and
                                                    // MaxOccurs, which default to 1 when absent.
                                                    child.MinOccurs = complEle.MinOccursString == "unbounded" ? (int?)null : Convert.ToInt32(complEle.MinOccurs);
                                                    // MaxOccursString "unbounded" gives null, "3" gives
                                                    // 3, and an absent attribute gives the default of 1.
                                                    child.MaxOccurs = complEle.MaxOccursString == "unbounded" ? (int?)null : Convert.ToInt32(complEle.MaxOccurs);
                                                    xsdElement.TupleChildren.Add(child);
                                                }
                                            }

                                        }
                                        catch
                                        {
                                        }
                                    }
                                    else
                                    {
                                        // Without complex content, the sequence sits directly on
                                        // the inline type's particle. A choice or all particle
                                        // leaves TupleChildren null.
                                        try
                                        {
                                            XmlSchemaComplexType complextype1 = (System.Xml.Schema.XmlSchemaComplexType)xsdEle.SchemaType;
                                            if (complextype1.Particle is System.Xml.Schema.XmlSchemaSequence)
                                            {
                                                XmlSchemaSequence complSeq = (System.Xml.Schema.XmlSchemaSequence)complextype1.Particle;
                                                xsdElement.TupleChildren = new List<TupleChild>();
                                                foreach (var complexItem in complSeq.Items)
                                                {
                                                    var complex = complexItem;
                                                    if (complex.GetType() == typeof(XmlSchemaElement))
                                                    {
                                                        XmlSchemaElement complEle = complex as XmlSchemaElement;
                                                        TupleChild child = new TupleChild();
                                                        child.ElementRef = complEle.RefName.ToString();
                                                        child.MinOccurs = complEle.MinOccursString == "unbounded" ? (int?)null : Convert.ToInt32(complEle.MinOccurs);
                                                        child.MaxOccurs = complEle.MaxOccursString == "unbounded" ? (int?)null : Convert.ToInt32(complEle.MaxOccurs);
                                                        xsdElement.TupleChildren.Add(child);
                                                    }
                                                }

                                            }
                                        }
                                        catch
                                        {

                                        }
                                    }

                                }
                            }
                            // Elements keep document order; tuple-parsing failures above never
                            // stop an element from being added.
                            xsd.Elements.Add(xsdElement);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception from the item loop is logged, the reader closed and the exception
                // rethrown, so the caller gets no partial schema.
                TaxonomyLoaderLog.WriteLog(ex);
                reader.Close();
                throw ex;
            }
            reader.Close();
            return xsd;
        }

        /// <summary>
        /// Converts one facet collection into a SimpleRestriction. It reads length, min and max
        /// length as invariant-culture doubles, the pattern, and enumeration values. Enumeration
        /// values are also registered in xsd.EnumLookupList, keyed by the English value. The
        /// English entries must come before all translations, and in the same order, because each
        /// translation is paired with the English value at the same offset.
        /// </summary>
        SimpleRestriction GetRestrictionElement(System.Xml.Schema.XmlSchemaObjectCollection xmlSchObjs, ref XsdSchema xsd)
        {
            SimpleRestriction restriction = new SimpleRestriction();
            // langs runs parallel to restriction.Enumerations: one language per enumeration value,
            // added in the same iteration.
            List<string> langs = new List<string>();
            foreach (System.Xml.Schema.XmlSchemaObject objItem in xmlSchObjs)
            {
                var xmlSchObj = objItem;
                if ((xmlSchObj as System.Xml.Schema.XmlSchemaLengthFacet) != null)
                {
                    // A non-numeric length value makes double.Parse throw, which aborts the
                    // surrounding ReadSchema.
                    restriction.Length = double.Parse((xmlSchObj as System.Xml.Schema.XmlSchemaLengthFacet).Value, System.Globalization.CultureInfo.InvariantCulture);
                }
                else if ((xmlSchObj as System.Xml.Schema.XmlSchemaEnumerationFacet) != null)
                {
                    if (restriction.Enumerations == null)
                        restriction.Enumerations = new List<string>();
                    bool hasLang = false;
                    if ((xmlSchObj as System.Xml.Schema.XmlSchemaEnumerationFacet).UnhandledAttributes != null)
                    {
                        foreach (System.Xml.XmlAttribute attrItem in (xmlSchObj as System.Xml.Schema.XmlSchemaEnumerationFacet).UnhandledAttributes)
                        {
                            var attr = attrItem;
                            // The first unhandled attribute with local name "lang", in any
                            // namespace, sets the value's language. A value with no such attribute
                            // counts as "en".
                            if (attr.LocalName == "lang")
                            {
                                langs.Add(attr.Value);
                                hasLang = true;
                                break;
                            }
                        }
                    }
                    if (!hasLang)
                        langs.Add("en");
                    restriction.Enumerations.Add((xmlSchObj as System.Xml.Schema.XmlSchemaEnumerationFacet).Value);
                }
                else if ((xmlSchObj as System.Xml.Schema.XmlSchemaMaxLengthFacet) != null)
                {
                    restriction.MaxLength = double.Parse((xmlSchObj as System.Xml.Schema.XmlSchemaMaxLengthFacet).Value, System.Globalization.CultureInfo.InvariantCulture);
                }
                else if ((xmlSchObj as System.Xml.Schema.XmlSchemaMinLengthFacet) != null)
                {
                    restriction.MinLength = double.Parse((xmlSchObj as System.Xml.Schema.XmlSchemaMinLengthFacet).Value, System.Globalization.CultureInfo.InvariantCulture);
                }
                else if ((xmlSchObj as System.Xml.Schema.XmlSchemaPatternFacet) != null)
                {
                    // Each pattern facet overwrites the previous one, so only the last pattern is
                    // kept.
                    restriction.Pattern = (xmlSchObj as System.Xml.Schema.XmlSchemaPatternFacet).Value;
                }
            }
            // langs has an entry for every enumeration value, so this branch runs exactly when the
            // type has at least one enumeration.
            if (langs.Count > 0)
            {
                int indEn = -1;
                for (int l = 0; l < langs.Count; l++)
                {
                    // English values map to themselves. If the key is already present, from this
                    // type or an earlier one, the value is stored under key + "_" + current count.
                    // For example, "Yes" added when the list holds 4 entries gets the key "Yes_4".
                    if (langs[l].StartsWith("en"))
                    {
                        if (xsd.EnumLookupList.ContainsKey(restriction.Enumerations[l]))
                            xsd.EnumLookupList.Add(restriction.Enumerations[l] + "_" + xsd.EnumLookupList.Count, restriction.Enumerations[l]);
                        else
                            xsd.EnumLookupList.Add(restriction.Enumerations[l], restriction.Enumerations[l]);
                    }
                    else
                    {
                        // indEn records the index of the first non-English value; the translation
                        // at index l pairs with the English value at index l - indEn.
                        if (indEn == -1)
                            indEn = l;
                        // Trace with values Yes, No, Ja, Nein tagged en, en, de, de and an empty
                        // list: Yes→Yes and No→No are added. "Ja" pairs with "Yes", which exists
                        // with a different value, so "Yes_2"→"Ja" is added. "Nein" gives
                        // "No_3"→"Nein".
                        string currenEnumKey = restriction.Enumerations[l - indEn];
                        if (!xsd.EnumLookupList.ContainsKey(currenEnumKey))
                            xsd.EnumLookupList[currenEnumKey] = restriction.Enumerations[l];
                        else
                        {
                            if (xsd.EnumLookupList[currenEnumKey] != restriction.Enumerations[l])
                            {
                                // A translation equal to the value already stored under the key is
                                // not added again, so repeats do not create extra suffixed keys.
                                xsd.EnumLookupList.Add(currenEnumKey + "_" + xsd.EnumLookupList.Count, restriction.Enumerations[l]);
                            }
                        }
                    }
                }
                // Drops every value from the first translation onward, leaving only the English
                // values. In the example, Enumerations ends as Yes, No.
                if (indEn != -1)
                    restriction.Enumerations.RemoveRange(indEn, restriction.Enumerations.Count - indEn);
            }
            else
            {
                if (restriction.Enumerations != null)
                {
                    foreach (var itemEnum in restriction.Enumerations)
                    {
                        if (xsd.EnumLookupList[itemEnum] != itemEnum)
                        {
                            xsd.EnumLookupList.Add(itemEnum + "_" + xsd.EnumLookupList.Count, itemEnum);
                        }
                    }
                }
            }
            return restriction;
        }

        /// <summary>
        /// Receives errors raised while XmlSchema.Read parses the file. The body is empty, so those
        /// errors are neither thrown nor recorded.
        /// </summary>
        void ValidationHandler(object obj, System.Xml.Schema.ValidationEventArgs args)
        {

        }
    }
}
