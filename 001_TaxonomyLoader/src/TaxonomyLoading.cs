using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading.Tasks;
using System.Xml;
using TaxonomyLoader.Manage;

namespace TaxonomyLoader
{
    /// <summary>
    /// Loads a taxonomy set (DTS) from its entry point into TaxonomyManaging._DTS. Schemas are
    /// found through imports and through the files that linkbase locators point to; linkbases
    /// through the schemas' linkbaseRefs. Each file is read by the existing readers (SchemaClass,
    /// LabelClasses, PresentationClasses, ...). A location that is a URL is read from the download
    /// folder, laid out as host/path the way a taxonomy package unpacks; nothing is fetched.
    /// </summary>
    public class TaxonomyLoading
    {
        /// <summary>
        /// Guards DTS.ProhibitedLabelNodeIds, which label linkbases read in parallel share.
        /// </summary>
        public static object lockPrbAdd = new object();
        /// <summary>
        /// Schema file name -> its location relative to the entry point's folder ('/'
        /// separated), or host/path for a schema read from the download folder. The entry schema
        /// maps to its own file name.
        /// </summary>
        public static Dictionary<string, string> SchemaNameRelPaths = new Dictionary<string, string>();

        /// <summary>
        /// Standard XBRL and XML namespaces. Their schemas are read when the download folder
        /// holds them and are otherwise left out without an error: the loader knows their types
        /// and elements by name (XbrlType, NodeName).
        /// </summary>
        static readonly List<string> StandardNamespaces = new List<string> {
            "http://www.xbrl.org/2003/instance", "http://www.xbrl.org/2003/linkbase", "http://www.xbrl.org/2003/XLink",
            "http://www.w3.org/1999/xlink", "http://www.w3.org/2001/XMLSchema", "http://www.w3.org/XML/1998/namespace",
            "http://xbrl.org/2005/xbrldt", "http://xbrl.org/2006/xbrldi", "http://xbrl.org/2014/extensible-enumerations",
            "http://xbrl.org/2008/generic", "http://xbrl.org/2008/label", "http://xbrl.org/2008/reference",
            "http://www.xbrl.org/dtr/type/non-numeric", "http://www.xbrl.org/dtr/type/numeric",
            "http://www.xbrl.org/dtr/type/2020-01-21", "http://xbrl.org/2014/table", "http://www.xbrl.org/2003/iso4217" };

        string downloadFolder;
        ProxySettings proxySettings;
        BackgroundWorker bgWorker;

        string entryFolder;
        List<string> readFiles;
        int filesToRead;
        int filesRead;

        public TaxonomyLoading(string downloadFolder, ProxySettings prx, BackgroundWorker bw)
        {
            this.downloadFolder = downloadFolder;
            this.proxySettings = prx;
            this.bgWorker = bw;
        }

        /// <summary>
        /// Loads the taxonomy of the entry point. With loadAllLinkbases false only the schemas
        /// and the label linkbases are read. With isNewDts the earlier set is replaced; without
        /// it the files are added to the loaded set (an extension over its base). With
        /// loadInParallel the linkbases of each round are read at the same time. A linked file
        /// that cannot be read is logged and left out; a missing entry point throws.
        /// </summary>
        public void LoadEntireTaxonomy(string entryPoint, bool loadAllLinkbases, bool isNewDts, bool loadInParallel = false)
        {
            if (isNewDts || TaxonomyManaging._DTS == null)
            {
                TaxonomyManaging._DTS = new DTS();
                SchemaNameRelPaths = new Dictionary<string, string>();
            }
            DTS dts = TaxonomyManaging._DTS;
            dts.EntryPath = entryPoint;

            string entryFile = GetLocalPath(entryPoint);
            if (!File.Exists(entryFile))
            {
                FileNotFoundException ex = new FileNotFoundException("Taxonomy entry point not found: " + entryPoint, entryFile);
                TaxonomyLoaderLog.WriteLog(ex);
                throw ex;
            }
            entryFolder = Path.GetDirectoryName(Path.GetFullPath(entryFile));
            readFiles = new List<string>();
            filesToRead = 1;
            filesRead = 0;

            List<string> schemasToRead = new List<string> { entryPoint };
            while (schemasToRead.Count > 0)
            {
                List<KeyValuePair<string, string>> linkbasesToRead = new List<KeyValuePair<string, string>>();
                foreach (string schemaLocation in schemasToRead)
                {
                    ReadSchemaRecursive(schemaLocation, loadAllLinkbases, ref linkbasesToRead);
                }
                schemasToRead = new List<string>();

                List<string> lbSchemaFiles = new List<string>();
                if (loadInParallel)
                {
                    Parallel.ForEach(linkbasesToRead, lb =>
                    {
                        List<string> refs = ReadLinkbase(lb.Key, lb.Value);
                        lock (lbSchemaFiles) { lbSchemaFiles.AddRange(refs); }
                    });
                }
                else
                {
                    foreach (KeyValuePair<string, string> lb in linkbasesToRead)
                    {
                        lbSchemaFiles.AddRange(ReadLinkbase(lb.Key, lb.Value));
                    }
                }
                // Schemas that only linkbase locators point to are part of the set as well.
                foreach (string schemaLocation in lbSchemaFiles)
                {
                    if (!readFiles.Contains(GetLocalPath(schemaLocation)) && !schemasToRead.Contains(schemaLocation))
                        schemasToRead.Add(schemaLocation);
                }
            }

            BuildDtsData(dts);
            ReportProgress(100, "Taxonomy loaded");
        }

        /// <summary>
        /// A deep copy of the loaded set into TaxonomyManaging._DTS2, so that a second taxonomy
        /// can be loaded into _DTS while the first is still queried.
        /// </summary>
        public void CopyDTSToDTS2()
        {
            using (MemoryStream ms = new MemoryStream())
            {
                BinaryFormatter formatter = new BinaryFormatter();
                formatter.Serialize(ms, TaxonomyManaging._DTS);
                ms.Seek(0, SeekOrigin.Begin);
                TaxonomyManaging._DTS2 = (DTS)formatter.Deserialize(ms);
            }
        }

        #region Schemas
        private void ReadSchemaRecursive(string location, bool loadAllLinkbases, ref List<KeyValuePair<string, string>> linkbasesToRead)
        {
            string localPath = GetLocalPath(location);
            if (readFiles.Contains(localPath))
                return;
            readFiles.Add(localPath);
            string fileName = Path.GetFileName(localPath);
            // Schemas are known by file name alone (hrefs are "file.xsd#id"), so a second schema
            // of the same name is not read again.
            if (TaxonomyManaging._DTS.XsdSchemas.Exists(p => p.FileName == fileName))
                return;

            XsdSchema xsd;
            try
            {
                xsd = new SchemaClass().ReadSchema(localPath);
            }
            catch (Exception ex)
            {
                TaxonomyLoaderLog.WriteLog(ex);
                return;
            }
            finally
            {
                filesRead++;
            }
            xsd.FileName = fileName;
            TaxonomyManaging._DTS.XsdSchemas.Add(xsd);
            if (!SchemaNameRelPaths.ContainsKey(fileName))
                SchemaNameRelPaths.Add(fileName, GetRelativePath(localPath));
            ReportProgress(GetPercent(), fileName);

            foreach (Import imp in xsd.Imports)
            {
                if (string.IsNullOrEmpty(imp.ImpSchLoc))
                    continue;
                string impLocation = CombineLocation(location, imp.ImpSchLoc);
                if (StandardNamespaces.Contains(imp.ImpNs) && !File.Exists(GetLocalPath(impLocation)))
                    continue;
                filesToRead++;
                ReadSchemaRecursive(impLocation, loadAllLinkbases, ref linkbasesToRead);
            }

            foreach (LinkbaseRef lbRef in xsd.LinkbaseRefs)
            {
                string lbLocation = CombineLocation(location, lbRef.Href);
                string lbType = lbRef.Role;
                if (string.IsNullOrEmpty(lbType))
                    lbType = GetLinkbaseRoleFromFile(GetLocalPath(lbLocation));
                if (!loadAllLinkbases && lbType != LinkbaseRole.Label)
                    continue;
                if (linkbasesToRead.Exists(p => p.Key == lbLocation))
                    continue;
                filesToRead++;
                linkbasesToRead.Add(new KeyValuePair<string, string>(lbLocation, lbType));
            }
        }
        #endregion

        #region Linkbases
        /// <summary>
        /// Reads one linkbase with the reader for its role and adds it to the set. Returns the
        /// locations of the schema files its locators point to.
        /// </summary>
        private List<string> ReadLinkbase(string location, string lbType)
        {
            string localPath = GetLocalPath(location);
            string fileName = Path.GetFileName(localPath);
            List<string> refSchemaFiles = null;
            DTS dts = TaxonomyManaging._DTS;
            try
            {
                if (lbType == LinkbaseRole.Label)
                {
                    LabelLinkbase lb = new LabelClasses().ReadLabelLinkbase(localPath);
                    lb.FileName = fileName;
                    lock (dts.LabelLinkbases) { dts.LabelLinkbases.Add(lb); }
                    refSchemaFiles = lb.referencedSchemaFiles;
                }
                else if (lbType == LinkbaseRole.Presentation)
                {
                    PresentationLinkbase lb = new PresentationClasses().ReadPresentationLinkbase(localPath);
                    lb.FileName = fileName;
                    lock (dts.PresentationLinkbases) { dts.PresentationLinkbases.Add(lb); }
                    refSchemaFiles = lb.referencedSchemaFiles;
                }
                else if (lbType == LinkbaseRole.Calculation)
                {
                    CalculationLinkbase lb = new CalculationClasses().ReadCalculationLinkbase(localPath, fileName);
                    lb.FileName = fileName;
                    lock (dts.CalculationLinkbases) { dts.CalculationLinkbases.Add(lb); }
                    refSchemaFiles = lb.referencedSchemaFiles;
                }
                else if (lbType == LinkbaseRole.Definition)
                {
                    DefinitionLinkbase lb = new DefinitionClasses().ReadDefinitionLinkbase(localPath, fileName);
                    lb.FileName = fileName;
                    lock (dts.DefinitionLinkbases) { dts.DefinitionLinkbases.Add(lb); }
                    refSchemaFiles = lb.referencedSchemaFiles;
                }
                else if (lbType == LinkbaseRole.Reference)
                {
                    ReferenceLinkbase lb = new ReferenceClasses().ReadReferenceLinkbase(localPath, fileName);
                    lb.FileName = fileName;
                    lock (dts.ReferenceLinkbases) { dts.ReferenceLinkbases.Add(lb); }
                    refSchemaFiles = lb.referencedSchemaFiles;
                }
                else
                {
                    // Generic links: generic labels, and the tables of a table linkbase.
                    GenericLinkbase lb = new GenericClasses().ReadGenericLinkbase(localPath, fileName);
                    lb.FileName = fileName;
                    lock (dts.GenericLinkbases) { dts.GenericLinkbases.Add(lb); }
                    refSchemaFiles = lb.referencedSchemaFiles;
                    TableLinkbase tlb = ReadTables(localPath);
                    if (tlb.lstTables.Count > 0)
                    {
                        tlb.FileName = fileName;
                        lock (dts.TableLinkbases) { dts.TableLinkbases.Add(tlb); }
                    }
                }
            }
            catch (Exception ex)
            {
                TaxonomyLoaderLog.WriteLog(ex);
                return new List<string>();
            }
            finally
            {
                lock (lockPrbAdd) { filesRead++; }
            }
            ReportProgress(GetPercent(), fileName);

            List<string> schemaLocations = new List<string>();
            foreach (string refFile in refSchemaFiles)
            {
                if (refFile != "")
                    schemaLocations.Add(CombineLocation(location, refFile));
            }
            return schemaLocations;
        }

        /// <summary>
        /// The tables of a table linkbase: each generic link holding a table:table resource gives
        /// its role and the href of the roleRef that declares the role, and its breakdowns, nodes
        /// and arcs.
        /// </summary>
        private TableLinkbase ReadTables(string path)
        {
            TableLinkbase tlb = new TableLinkbase();
            XmlDocument doc = new XmlDocument();
            doc.Load(path);
            XmlNamespaceManager nsm = new XmlNamespaceManager(doc.NameTable);
            nsm.AddNamespace("link", NodeName.linkbaseNs);
            nsm.AddNamespace("gen", NodeName.genLinkNs);
            nsm.AddNamespace("table", "http://xbrl.org/2014/table");
            nsm.AddNamespace("formula", "http://xbrl.org/2008/formula");
            nsm.AddNamespace("xlink", AttributeName.hrefNs);
            foreach (XmlElement genLink in doc.SelectNodes("//gen:link[table:table]", nsm))
            {
                string role = genLink.GetAttribute("role", AttributeName.roleNs);
                XmlElement roleRef = (XmlElement)doc.SelectSingleNode("//link:roleRef[@roleURI='" + role + "']", nsm);
                Tables tbl = new Tables { RoleUri = role, Roleref = roleRef == null ? null : Locator.ResolveHref(roleRef.GetAttribute("href", AttributeName.hrefNs)) };
                ReadTableLink(genLink, tbl, nsm);
                tlb.lstTables.Add(tbl);
            }
            return tlb;
        }

        /// <summary>
        /// Fills a table from its extended link: the table resource, its breakdown, breakdown-tree
        /// and subtree arcs (each kind sorted by order), breakdowns, rule nodes with their rule
        /// sets, aspect nodes and dimension relationship nodes.
        /// </summary>
        private static void ReadTableLink(XmlElement genLink, Tables tbl, XmlNamespaceManager nsm)
        {
            XmlElement table = (XmlElement)genLink.SelectSingleNode("table:table", nsm);
            tbl.id = table.GetAttribute("id");
            tbl.label = table.GetAttribute("label", AttributeName.labelNs);

            foreach (XmlElement arc in genLink.SelectNodes("table:tableBreakdownArc", nsm))
                tbl.TableBreakdownArc.Add(new TableArc { from = arc.GetAttribute("from", AttributeName.labelNs), to = arc.GetAttribute("to", AttributeName.labelNs), axis = arc.GetAttribute("axis"), order = ArcOrder(arc) });
            foreach (XmlElement arc in genLink.SelectNodes("table:breakdownTreeArc", nsm))
                tbl.BreakdownTreeArc.Add(new TableArc { from = arc.GetAttribute("from", AttributeName.labelNs), to = arc.GetAttribute("to", AttributeName.labelNs), order = ArcOrder(arc) });
            foreach (XmlElement arc in genLink.SelectNodes("table:definitionNodeSubtreeArc", nsm))
                tbl.definationSubTreeArc.Add(new DefinationSubTreeArc { from = arc.GetAttribute("from", AttributeName.labelNs), to = arc.GetAttribute("to", AttributeName.labelNs), order = ArcOrder(arc) });
            tbl.TableBreakdownArc = tbl.TableBreakdownArc.OrderBy(p => p.order).ToList();
            tbl.BreakdownTreeArc = tbl.BreakdownTreeArc.OrderBy(p => p.order).ToList();
            tbl.definationSubTreeArc = tbl.definationSubTreeArc.OrderBy(p => p.order).ToList();

            foreach (XmlElement bd in genLink.SelectNodes("table:breakdown", nsm))
                tbl.Breakdown.Add(new Breakdown { Label = bd.GetAttribute("label", AttributeName.labelNs), Id = bd.GetAttribute("id") });

            foreach (XmlElement node in genLink.SelectNodes("table:ruleNode", nsm))
            {
                Rulenode rn = new Rulenode();
                rn.XLinkLabel = node.GetAttribute("label", AttributeName.labelNs);
                rn.id = node.GetAttribute("id");
                rn.Abstract = node.HasAttribute("abstract") && XmlConvert.ToBoolean(node.GetAttribute("abstract"));
                rn.TagSelector = node.GetAttribute("tagSelector");
                rn.PrimaryElement = ReadConceptRule(node, nsm);
                rn.DomainElement = ReadDimensionRules(node, nsm);
                foreach (XmlElement set in node.SelectNodes("table:ruleSet", nsm))
                {
                    CellWiseElements cwe = new CellWiseElements();
                    cwe.Id = set.GetAttribute("tag");
                    cwe.XRuleNode = rn;
                    cwe.primElement = ReadConceptRule(set, nsm) ?? rn.PrimaryElement;
                    List<ExplicitMember> setMembers = ReadDimensionRules(set, nsm);
                    cwe.DomainElement = rn.DomainElement.FindAll(p => !setMembers.Exists(q => q.DimensionNs == p.DimensionNs && q.Dimension == p.Dimension));
                    cwe.DomainElement.AddRange(setMembers);
                    rn.RuleSet.Add(cwe);
                }
                tbl.rulenode.Add(rn);
                tbl.CellWiseElementsList.AddRange(rn.RuleSet);
            }

            foreach (XmlElement node in genLink.SelectNodes("table:aspectNode", nsm))
            {
                AspectNode an = new AspectNode();
                an.XLinkLabel = node.GetAttribute("label", AttributeName.labelNs);
                an.id = node.GetAttribute("id");
                XmlElement dimAspect = (XmlElement)node.SelectSingleNode("table:dimensionAspect", nsm);
                if (dimAspect != null)
                {
                    string[] dim = ResolveQName(dimAspect, dimAspect.InnerText);
                    an.TypedDimension = new ExplicitMember { DimensionNs = dim[0], Dimension = dim[1] };
                }
                tbl.AspectNode.Add(an);
            }

            foreach (XmlElement node in genLink.SelectNodes("table:dimensionRelationshipNode", nsm))
            {
                XmlElement dimension = (XmlElement)node.SelectSingleNode("table:dimension", nsm);
                if (dimension == null)
                    continue;
                string[] dim = ResolveQName(dimension, dimension.InnerText);
                XmlNode linkrole = node.SelectSingleNode("table:linkrole", nsm);
                tbl.DynamicDimension.Add(new ExplicitMember { DimensionNs = dim[0], Dimension = dim[1], dimLinkrole = linkrole == null ? null : linkrole.InnerText.Trim() });
            }
        }

        /// <summary>
        /// The concept of a rule node's or rule set's formula:concept rule, or null without one.
        /// </summary>
        private static InstanceElement ReadConceptRule(XmlElement parent, XmlNamespaceManager nsm)
        {
            XmlElement qname = (XmlElement)parent.SelectSingleNode("formula:concept/formula:qname", nsm);
            if (qname == null)
                return null;
            string[] concept = ResolveQName(qname, qname.InnerText);
            return new InstanceElement { ElementNs = concept[0], Element = concept[1] };
        }

        /// <summary>
        /// The members of the formula:explicitDimension rules directly under a rule node or rule
        /// set; a rule without a member qname is left out.
        /// </summary>
        private static List<ExplicitMember> ReadDimensionRules(XmlElement parent, XmlNamespaceManager nsm)
        {
            List<ExplicitMember> members = new List<ExplicitMember>();
            foreach (XmlElement exd in parent.SelectNodes("formula:explicitDimension", nsm))
            {
                XmlElement qname = (XmlElement)exd.SelectSingleNode("formula:member/formula:qname", nsm);
                if (qname == null)
                    continue;
                string[] dim = ResolveQName(exd, exd.GetAttribute("dimension"));
                string[] dom = ResolveQName(qname, qname.InnerText);
                members.Add(new ExplicitMember { DimensionNs = dim[0], Dimension = dim[1], DomainNs = dom[0], Domain = dom[1] });
            }
            return members;
        }

        /// <summary>
        /// A QName as namespace and local name, the prefix resolved where the QName is written;
        /// a QName without prefix takes the default namespace there.
        /// </summary>
        private static string[] ResolveQName(XmlNode context, string qname)
        {
            qname = qname.Trim();
            int colon = qname.IndexOf(':');
            string prefix = colon < 0 ? string.Empty : qname.Substring(0, colon);
            return new string[] { context.GetNamespaceOfPrefix(prefix), qname.Substring(colon + 1) };
        }

        /// <summary>
        /// The order attribute of an arc; 1 when it has none, as XLink arcs default to.
        /// </summary>
        private static double ArcOrder(XmlElement arc)
        {
            return arc.HasAttribute("order") ? XmlConvert.ToDouble(arc.GetAttribute("order")) : 1;
        }

        /// <summary>
        /// For a linkbaseRef without xlink:role: the role that matches the first extended link
        /// in the file, or "" when the file cannot be read or has none of the known links.
        /// </summary>
        private string GetLinkbaseRoleFromFile(string path)
        {
            try
            {
                using (XmlReader rdr = XmlReader.Create(path))
                {
                    while (rdr.Read())
                    {
                        if (rdr.NodeType != XmlNodeType.Element) continue;
                        if (rdr.NamespaceURI == NodeName.linkbaseNs)
                        {
                            if (rdr.LocalName == NodeName.labelLink) return LinkbaseRole.Label;
                            if (rdr.LocalName == NodeName.presentationLink) return LinkbaseRole.Presentation;
                            if (rdr.LocalName == NodeName.calculationLink) return LinkbaseRole.Calculation;
                            if (rdr.LocalName == NodeName.definitionLink) return LinkbaseRole.Definition;
                            if (rdr.LocalName == NodeName.referenceLink) return LinkbaseRole.Reference;
                        }
                        else if (rdr.NamespaceURI == NodeName.genLinkNs && rdr.LocalName == NodeName.genLink)
                            return "";
                    }
                }
            }
            catch (Exception ex)
            {
                TaxonomyLoaderLog.WriteLog(ex);
            }
            return "";
        }
        #endregion

        #region DTS data
        /// <summary>
        /// Builds the per-schema lookups that TaxonomyManaging queries: labels, references and
        /// generic labels by the schema file of their concept, tuples with their children, custom
        /// item types, the enumeration lookup, dimensions with defaults and the prefixes.
        /// </summary>
        private void BuildDtsData(DTS dts)
        {
            dts.LabelLinkbaseData = new List<LabelLinkbaseData>();
            foreach (LabelLinkbase lb in dts.LabelLinkbases)
            {
                foreach (LabelLink link in lb.LabelLinks)
                {
                    foreach (LabelArc arc in link.LabArcs)
                    {
                        // Prohibiting arcs, and labels that an arc in another linkbase prohibits,
                        // are left out.
                        if (!arc.Use || arc.FromHref == null || arc.LabelValue == null)
                            continue;
                        if (dts.ProhibitedLabelNodeIds.Exists(p => p.Href == lb.FileName && p.Label == arc.Id))
                            continue;
                        string xsdFileName = arc.FromHref.Split('#')[0];
                        LabelLinkbaseData data = dts.LabelLinkbaseData.Find(p => p.xsdFileName == xsdFileName);
                        if (data == null)
                        {
                            data = new LabelLinkbaseData { xsdFileName = xsdFileName, LabelArcs = new List<LabelArc>() };
                            dts.LabelLinkbaseData.Add(data);
                        }
                        data.LabelArcs.Add(arc);
                    }
                }
            }

            dts.ReferenceLinkbaseData = new List<ReferenceLinkbaseData>();
            foreach (ReferenceLinkbase lb in dts.ReferenceLinkbases)
            {
                foreach (Reference reference in lb.References)
                {
                    string xsdFile = reference.Hrefs.Split('#')[0];
                    ReferenceLinkbaseData data = dts.ReferenceLinkbaseData.Find(p => p.xsdFile == xsdFile);
                    if (data == null)
                    {
                        data = new ReferenceLinkbaseData { xsdFile = xsdFile };
                        dts.ReferenceLinkbaseData.Add(data);
                    }
                    data.References.Add(reference);
                }
            }

            dts.GenericLinkbaseData = new List<GenericLinkbaseData>();
            foreach (GenericLinkbase lb in dts.GenericLinkbases)
            {
                foreach (GenricLink link in lb.GenericLinks)
                {
                    foreach (GenericArc arc in link.GenArcs)
                    {
                        if (arc.FromHref == null || !arc.FromHref.Contains("#"))
                            continue;
                        string xsdFileName = arc.FromHref.Split('#')[0];
                        GenericLinkbaseData data = dts.GenericLinkbaseData.Find(p => p.xsdFileName == xsdFileName);
                        if (data == null)
                        {
                            data = new GenericLinkbaseData { xsdFileName = xsdFileName };
                            dts.GenericLinkbaseData.Add(data);
                        }
                        data.genericArcs.Add(arc);
                    }
                }
            }

            dts.TplData = new List<TupleChildData>();
            dts.CustType = new List<CustomItemType>();
            foreach (XsdSchema xsd in dts.XsdSchemas)
            {
                if (xsd.Prefix != null && !dts.NamespacesPrefix.ContainsKey(xsd.Prefix))
                    dts.NamespacesPrefix.Add(xsd.Prefix, xsd.TargetNamespace);
                foreach (KeyValuePair<string, string> kv in xsd.EnumLookupList)
                {
                    if (!dts.EnumLookupList.ContainsKey(kv.Key))
                        dts.EnumLookupList.Add(kv.Key, kv.Value);
                }
                foreach (XsdElement el in xsd.Elements)
                {
                    if (el.TupleChildren != null)
                        dts.TplData.Add(GetTupleChildData(xsd, el, new List<string>()));
                }
                foreach (SimpleType st in xsd.SimpleTypes)
                    dts.CustType.Add(GetCustomItemType(xsd, st.Id, st.Name, st.BaseType, st.Restriction));
                foreach (ComplexTypeSimpleContent ct in xsd.ComplexTypes)
                    dts.CustType.Add(GetCustomItemType(xsd, ct.Id, ct.Name, ct.BaseType, ct.Restriction));
            }

            foreach (DefinitionLinkbase lb in dts.DefinitionLinkbases)
            {
                foreach (string dimHref in lb.dimWithTotals)
                {
                    if (!dts.DimensionsWithTotals.Contains(dimHref))
                        dts.DimensionsWithTotals.Add(dimHref);
                }
            }
        }

        /// <summary>
        /// A tuple's data with its children resolved by namespace and name; a child that is a
        /// tuple again gets its own children. Hrefs already on the path are not followed again.
        /// </summary>
        private TupleChildData GetTupleChildData(XsdSchema xsd, XsdElement el, List<string> path)
        {
            TupleChildData tcd = new TupleChildData { Href = xsd.FileName + "#" + el.Id, ParentElement = el };
            if (el.TupleChildren == null || path.Contains(tcd.Href))
                return tcd;
            path.Add(tcd.Href);
            foreach (TupleChild child in el.TupleChildren)
            {
                int colon = child.ElementRef.LastIndexOf(':');
                if (colon < 0)
                    continue;
                string ns = child.ElementRef.Substring(0, colon);
                string name = child.ElementRef.Substring(colon + 1);
                XsdSchema childXsd = TaxonomyManaging._DTS.XsdSchemas.Find(p => p.TargetNamespace == ns && p.Elements.Exists(e => e.Name == name));
                if (childXsd == null)
                    continue;
                tcd.TupleChild.Add(GetTupleChildData(childXsd, childXsd.Elements.Find(e => e.Name == name), path));
            }
            path.Remove(tcd.Href);
            return tcd;
        }

        private CustomItemType GetCustomItemType(XsdSchema xsd, string id, string name, string baseType, SimpleRestriction rest)
        {
            CustomItemType cit = new CustomItemType
            {
                SchemaFileName = xsd.FileName,
                ItemTye = name,
                ItemId = id,
                BaseItemType = baseType,
                TypeNamespace = xsd.TargetNamespace
            };
            if (rest != null)
            {
                cit.Enumerations = rest.Enumerations;
                cit.Length = rest.Length;
                cit.MinLength = rest.MinLength;
                cit.MaxLength = rest.MaxLength;
                cit.Pattern = rest.Pattern;
                cit.DisplayEnums = rest.DisplayEnums;
            }
            return cit;
        }
        #endregion

        #region Locations
        /// <summary>
        /// Resolves a location against the location of the file that names it. URLs stay URLs,
        /// so that a relative location inside a downloaded taxonomy is a URL too.
        /// </summary>
        private string CombineLocation(string baseLocation, string location)
        {
            if (IsUrl(location) || Path.IsPathRooted(NormalizePath(location)))
                return location;
            if (IsUrl(baseLocation))
                return new Uri(new Uri(baseLocation), location).AbsoluteUri;
            return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(NormalizePath(baseLocation)), NormalizePath(location)));
        }

        /// <summary>
        /// The file to read for a location: a URL maps to downloadFolder/host/path.
        /// </summary>
        private string GetLocalPath(string location)
        {
            if (IsUrl(location))
            {
                Uri uri = new Uri(location);
                string path = uri.Host;
                foreach (string seg in uri.AbsolutePath.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
                    path = Path.Combine(path, Uri.UnescapeDataString(seg));
                return Path.GetFullPath(Path.Combine(NormalizePath(downloadFolder ?? ""), path));
            }
            return Path.GetFullPath(NormalizePath(location));
        }

        private string GetRelativePath(string localPath)
        {
            string download = string.IsNullOrEmpty(downloadFolder) ? null : Path.GetFullPath(NormalizePath(downloadFolder)) + Path.DirectorySeparatorChar;
            if (download != null && localPath.StartsWith(download))
                return localPath.Substring(download.Length).Replace('\\', '/');
            Uri fromUri = new Uri(entryFolder + Path.DirectorySeparatorChar);
            return Uri.UnescapeDataString(fromUri.MakeRelativeUri(new Uri(localPath)).ToString());
        }

        private static bool IsUrl(string location)
        {
            return location.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || location.StartsWith("https://", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Paths from the settings use '\'; on a system whose separator is '/' they are turned
        /// round.
        /// </summary>
        private static string NormalizePath(string path)
        {
            return Path.DirectorySeparatorChar == '/' ? path.Replace('\\', '/') : path;
        }
        #endregion

        private int GetPercent()
        {
            return filesToRead == 0 ? 0 : Math.Min(99, filesRead * 100 / filesToRead);
        }

        private void ReportProgress(int percent, string file)
        {
            if (bgWorker != null && bgWorker.WorkerReportsProgress)
                bgWorker.ReportProgress(percent, file);
        }
    }
}
