/*
 * Reads an XBRL instance document into an InstanceData object, and writes InstanceData back out
 * either as XBRL or as the hidden header of an inline XBRL page. ReadInstance streams the file
 * once with an XmlReader to collect contexts, units, footnotes, schema references and facts. It
 * then walks a separately loaded XDocument to build tuples from attribute-less top-level elements,
 * links footnotes to facts, and resolves taxonomy hrefs and ids through TaxonomyManaging.
 * GetValidInstanceContexts, GetUniqueDates and GetValidElements narrow that data to the contexts
 * that match a set of dimension members, and to their facts. GenerateInstance either returns the
 * whole document as a string or streams it to a file in batches, splicing in extra context and
 * fact files; GenerateIxbrlResourceDiv places the contexts and units inside an ix:header block.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data.OleDb;

using System.Windows.Forms;
using System.Data;
using System.IO;
using System.Xml;
using System.Xml.Linq;

namespace TaxonomyLoader
{
    /// <summary>
    /// Keeps no parsed data in its own fields; everything read ends up in the InstanceData that
    /// ReadInstance returns, so one object can read and write several documents in turn. Only
    /// NamespacesPrefix is shared, and because it is static it is shared by every instance and
    /// every thread.
    /// </summary>
    [Serializable]
    public class InstanceClass
    {
        /// <summary>
        /// One dictionary for the whole process. It starts null and ReadInstance creates it on its
        /// first call, so any code that reads it before that call sees null.
        /// </summary>
        public static Dictionary<string, string> NamespacesPrefix = null;

        /// <summary>
        /// Returns null when the file cannot be opened or parsed, or when its root element's local
        /// name is not xbrl in any letter case. Otherwise it returns the populated data. Errors
        /// during the streaming pass are logged and rethrown instead of turning into null. The file
        /// is opened twice, once as a forward-only reader and once as a full XDocument, so the
        /// tuple pass at the end can still see the whole tree after the reader is closed.
        /// </summary>
        public InstanceData ReadInstance(string path)
        {
            if (NamespacesPrefix == null) NamespacesPrefix = new Dictionary<string, string>();
            XmlReader reader = null;
            XDocument xd = null;
            try
            {
                reader = XmlReader.Create(path);
                xd = XDocument.Load(path);
                // Only the local name is compared, lowercased, so a root in any namespace and with
                // any prefix passes, e.g. xbrli:xbrl or XBRL.
                if (!xd.Root.Name.LocalName.ToLower().Equals("xbrl"))
                {
                    reader.Close();
                    return null;
                }

            }
            catch
            {
                // The reader is still null here if XmlReader.Create itself threw, hence the check
                // before closing it.
                if (reader != null) reader.Close();
                return null;
            }

            // Facts and footnotes are gathered into local lists and attached to iData only after
            // the streaming pass. Contexts, units and schema refs go straight into iData's own
            // lists.
            InstanceData iData = new InstanceData();
            List<InstanceElement> lstElements = new List<InstanceElement>();
            List<InstanceFootNote> lstFootnotes = new List<InstanceFootNote>();

            try
            {
                InstanceContext InsCtx;
                ExplicitMember ExpMems;
                string[] dimsplit;
                InstanceUnit InsUns;
                // Set right after reader.Skip(), which already leaves the reader on the following
                // node. The loop condition then skips its own Read, so that node is examined
                // instead of being passed over.
                bool isSkipped = false;
                while (isSkipped || reader.Read())
                {
                    isSkipped = false;

                    // The handlers below are separate ifs, not else-ifs. After one handler
                    // returns, the node it stopped on is still tested by the later checks in the
                    // same pass.
                    if (reader.LocalName == "context" && reader.NamespaceURI == "http://www.xbrl.org/2003/instance")
                    {
                        //Context Info
                        InsCtx = new InstanceContext();
                        // The context is built while its descendants are read. It is added to
                        // iData only when the closing context tag is reached.
                        InsCtx.Id = reader.GetAttribute("id");
                        // Each nested loop reads forward until it meets a node with the same local
                        // name as the element it handles. Coming after that element's start tag,
                        // this node is its end tag.
                        while (reader.Read())
                        {
                            if (reader.LocalName == "entity" && reader.NamespaceURI == "http://www.xbrl.org/2003/instance")
                            {
                                while (reader.Read())
                                {
                                    if (reader.LocalName == "identifier" && reader.NamespaceURI == "http://www.xbrl.org/2003/instance")
                                    {
                                        // The scheme is taken from the attribute and the
                                        // identifier from the element's text.
                                        InsCtx.EntityScheme = reader.GetAttribute("scheme");
                                        InsCtx.EntityIdentifier = reader.ReadString();
                                    }
                                    else if (reader.LocalName == "segment" && reader.NamespaceURI == "http://www.xbrl.org/2003/instance")
                                    {
                                        ExpMems = null;
                                        while (reader.Read())
                                        {
                                            if (reader.LocalName == "explicitMember" && reader.NamespaceURI == "http://xbrl.org/2006/xbrldi")
                                            {
                                                ExpMems = new ExplicitMember();
                                                ExpMems.isScenario = false;
                                                // The dimension attribute is a QName such as
                                                // dim:Region. The part before the colon is kept as
                                                // the prefix and resolved to a namespace using the
                                                // declarations in scope at this node; the part after
                                                // it is the dimension name.
                                                dimsplit = reader.GetAttribute("dimension").Split(':');
                                                ExpMems.DimensionNs = reader.LookupNamespace(dimsplit[0]);
                                                ExpMems.DimPref = dimsplit[0];
                                                ExpMems.Dimension = dimsplit[1];

                                                // The member's text is a QName too: dom:North gives
                                                // DomPref dom, Domain North, and the namespace bound
                                                // to dom.
                                                dimsplit = reader.ReadString().Split(':');
                                                ExpMems.DomainNs = reader.LookupNamespace(dimsplit[0]);
                                                ExpMems.DomPref = dimsplit[0];
                                                ExpMems.Domain = dimsplit[1];
                                                InsCtx.explicitMembers.Add(ExpMems);
                                            }
                                            else if (reader.LocalName == "typedMember" && reader.NamespaceURI == "http://xbrl.org/2006/xbrldi")
                                            {
                                                // Typed members are stored in the same
                                                // ExplicitMember type. They leave the Domain fields
                                                // unset and record the typed child element's name,
                                                // namespace and text instead.
                                                ExpMems = new ExplicitMember();
                                                ExpMems.isScenario = false;
                                                dimsplit = reader.GetAttribute("dimension").Split(':');
                                                ExpMems.DimensionNs = reader.LookupNamespace(dimsplit[0]);
                                                ExpMems.DimPref = dimsplit[0];
                                                ExpMems.Dimension = dimsplit[1];
                                                // The first Read moves to the node after the
                                                // typedMember start tag, which is taken as the typed
                                                // child element. The second Read moves past it so
                                                // that ReadString collects its text.
                                                reader.Read();
                                                ExpMems.TypedDtName = reader.LocalName;
                                                ExpMems.TypedDtNs = reader.NamespaceURI;
                                                reader.Read();
                                                ExpMems.TypedDomian = reader.ReadString();
                                                InsCtx.explicitMembers.Add(ExpMems);
                                                // Reads on to the typedMember end tag, so the
                                                // enclosing segment loop resumes after this member.
                                                while (reader.Read())
                                                {
                                                    if (reader.LocalName == "typedMember" && reader.NamespaceURI == "http://xbrl.org/2006/xbrldi")
                                                    {
                                                        break;
                                                    }
                                                }
                                            }
                                            else if (reader.LocalName == "segment") break;
                                        }
                                    }
                                    else if (reader.LocalName == "entity" && reader.NamespaceURI == "http://www.xbrl.org/2003/instance") break;
                                }
                            }
                            else if (reader.LocalName == "scenario" && reader.NamespaceURI == "http://www.xbrl.org/2003/instance")
                            {
                                // Scenario members are parsed exactly like segment members, but
                                // flagged isScenario = true so the two locations can be told apart
                                // later.
                                ExpMems = null;
                                while (reader.Read())
                                {
                                    if (reader.LocalName == "explicitMember" && reader.NamespaceURI == "http://xbrl.org/2006/xbrldi")
                                    {
                                        ExpMems = new ExplicitMember();
                                        ExpMems.isScenario = true;
                                        dimsplit = reader.GetAttribute("dimension").Split(':');
                                        ExpMems.DimensionNs = reader.LookupNamespace(dimsplit[0]);
                                        ExpMems.DimPref = dimsplit[0];
                                        ExpMems.Dimension = dimsplit[1];

                                        dimsplit = reader.ReadString().Split(':');
                                        ExpMems.DomainNs = reader.LookupNamespace(dimsplit[0]);
                                        ExpMems.DomPref = dimsplit[0];
                                        ExpMems.Domain = dimsplit[1];
                                        InsCtx.explicitMembers.Add(ExpMems);
                                    }
                                    else if (reader.LocalName == "typedMember" && reader.NamespaceURI == "http://xbrl.org/2006/xbrldi")
                                    {
                                        ExpMems = new ExplicitMember();
                                        ExpMems.isScenario = true;
                                        dimsplit = reader.GetAttribute("dimension").Split(':');
                                        ExpMems.DimensionNs = reader.LookupNamespace(dimsplit[0]);
                                        ExpMems.DimPref = dimsplit[0];
                                        ExpMems.Dimension = dimsplit[1];
                                        reader.Read();
                                        ExpMems.TypedDtName = reader.LocalName;
                                        ExpMems.TypedDtNs = reader.NamespaceURI;
                                        reader.Read();
                                        ExpMems.TypedDomian = reader.ReadString();
                                        InsCtx.explicitMembers.Add(ExpMems);
                                        while (reader.Read())
                                        {
                                            if (reader.LocalName == "typedMember" && reader.NamespaceURI == "http://xbrl.org/2006/xbrldi")
                                            {
                                                break;
                                            }
                                        }

                                    }
                                    else if (reader.LocalName == "scenario") break;
                                }
                            }
                            else if (reader.LocalName == "period" && reader.NamespaceURI == "http://www.xbrl.org/2003/instance")
                            {
                                while (reader.Read())
                                {
                                    if (reader.LocalName == "startDate" && reader.NamespaceURI == "http://www.xbrl.org/2003/instance")
                                    {
                                        // Convert.ToDateTime parses with the current culture. A
                                        // value it cannot parse throws, and the outer catch then
                                        // ends the whole read.
                                        InsCtx.PeriodStartDate = Convert.ToDateTime(reader.ReadString());
                                    }
                                    else if (reader.LocalName == "endDate" && reader.NamespaceURI == "http://www.xbrl.org/2003/instance")
                                    {
                                        InsCtx.PeriodEndDate = Convert.ToDateTime(reader.ReadString());
                                    }
                                    else if (reader.LocalName == "instant" && reader.NamespaceURI == "http://www.xbrl.org/2003/instance")
                                    {
                                        // An instant context sets InstanceDate and IsInstant,
                                        // while a duration sets only the start and end dates.
                                        // GetUniqueDates later picks between the two on IsInstant.
                                        InsCtx.InstanceDate = Convert.ToDateTime(reader.ReadString());
                                        InsCtx.IsInstant = true;
                                    }
                                    else if (reader.LocalName == "period" && reader.NamespaceURI == "http://www.xbrl.org/2003/instance")
                                    {
                                        break;
                                    }
                                }
                            }
                            else if (reader.LocalName == "context" && reader.NamespaceURI == "http://www.xbrl.org/2003/instance")
                            {
                                iData.insCtxs.Add(InsCtx);
                                break;
                            }


                        }
                    }
                    // A unit is either a single measure or a divide with one numerator and one
                    // denominator measure, each stored as its raw prefixed text.
                    if (reader.LocalName == "unit" && reader.NamespaceURI == "http://www.xbrl.org/2003/instance")
                    {
                        //Units
                        InsUns = new InstanceUnit();
                        InsUns.Id = reader.GetAttribute("id");
                        while (reader.Read())
                        {
                            if (reader.LocalName == "measure" && reader.NamespaceURI == "http://www.xbrl.org/2003/instance")
                            {
                                InsUns.Measure = reader.ReadString();
                            }
                            if (reader.LocalName == "unit" && reader.NamespaceURI == "http://www.xbrl.org/2003/instance")
                            {
                                // The unit is added only on its end tag, after any measure or
                                // divide inside it has been read.
                                iData.insUns.Add(InsUns);
                                break;
                            }
                            else if (reader.LocalName == "divide" && reader.NamespaceURI == "http://www.xbrl.org/2003/instance")
                            {
                                // Reads until the divide end tag. The numerator and denominator
                                // each have their own inner loop, which ends on their own end tag.
                                while (reader.Read())
                                {
                                    if (reader.LocalName == "unitNumerator" && reader.NamespaceURI == "http://www.xbrl.org/2003/instance")
                                    {
                                        while (reader.Read())
                                        {
                                            if (reader.LocalName == "measure" && reader.NamespaceURI == "http://www.xbrl.org/2003/instance")
                                            {
                                                InsUns.UnitNumerator = reader.ReadString();
                                            }
                                            if (reader.LocalName == "unitNumerator" && reader.NamespaceURI == "http://www.xbrl.org/2003/instance")
                                            {
                                                break;
                                            }

                                        }
                                    }
                                    if (reader.LocalName == "unitDenominator" && reader.NamespaceURI == "http://www.xbrl.org/2003/instance")
                                    {
                                        while (reader.Read())
                                        {
                                            if (reader.LocalName == "measure" && reader.NamespaceURI == "http://www.xbrl.org/2003/instance")
                                            {
                                                InsUns.UnitDenominator = reader.ReadString();
                                            }
                                            if (reader.LocalName == "unitDenominator" && reader.NamespaceURI == "http://www.xbrl.org/2003/instance")
                                            {
                                                break;
                                            }

                                        }
                                    }

                                    if (reader.LocalName == "divide" && reader.NamespaceURI == "http://www.xbrl.org/2003/instance")
                                    {
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    // Footnote records are assembled in document order. A loc sets Id and an arc
                    // sets From and To; each footnote element then supplies the text, stores the
                    // record and starts a new one. So values seen before a footnote belong to that
                    // footnote's record.
                    if (reader.LocalName == "footnoteLink" && reader.NamespaceURI == "http://www.xbrl.org/2003/linkbase")
                    {
                        //Read Footnote Locators and Arcs
                        //Read Footnote text
                        InstanceFootNote InsFn = new InstanceFootNote();

                        while (reader.Read())
                        {
                            if (reader.LocalName == "footnoteArc")
                            {
                                // GetAttribute with a single name matches the qualified name, so
                                // these attributes are found only when the link uses the xlink
                                // prefix. The loc branch below looks its attribute up by namespace
                                // instead.
                                InsFn.FromFootnoteId = reader.GetAttribute("xlink:from");
                                InsFn.ToFootnoteId = reader.GetAttribute("xlink:to");
                            }
                            if (reader.LocalName == "footnote")
                            {
                                InsFn.FootnoteText = reader.ReadString();
                                lstFootnotes.Add(InsFn);
                                InsFn = new InstanceFootNote();

                            }
                            if (reader.LocalName == "footnoteLink") break;

                            // Keeps the fragment after '#'; for example, an href of doc#f1 gives
                            // Id f1.
                            if (reader.LocalName == "loc") InsFn.Id = reader.GetAttribute("href", "http://www.w3.org/1999/xlink").Split('#')[1];


                        }
                    }
                    // Any node carrying a contextRef attribute is treated as a fact, whatever its
                    // name.
                    if (reader.GetAttribute("contextRef") != null)
                    {
                        //Elements
                        InstanceElement InsEts = new InstanceElement();
                        // The qualified name is split at the colon. With no prefix, the index 1
                        // access throws into the empty catch, which leaves ElPref set to the whole
                        // name and Element unset.
                        string[] prefixRef = reader.Name.Split(':');
                        try
                        {
                            InsEts.ElPref = prefixRef[0];
                            InsEts.ElementNs = reader.LookupNamespace(prefixRef[0]);
                            InsEts.Element = prefixRef[1];
                        }
                        catch { }

                        InsEts.contextRef = reader.GetAttribute("contextRef");

                        if (reader.GetAttribute("unitRef") != null) InsEts.unitRef = reader.GetAttribute("unitRef");
                        // The fact's id is stored as footnoteId, and SearchFootnote later compares
                        // it with locator hrefs.
                        if (reader.GetAttribute("id") != null) InsEts.footnoteId = reader.GetAttribute("id");

                        if (reader.GetAttribute("decimals") != null) InsEts.decimals = reader.GetAttribute("decimals");
                        if (reader.GetAttribute("precision") != null) InsEts.precision = reader.GetAttribute("precision");

                        // The value is kept as text. Nothing here parses it as a number or applies
                        // decimals or precision.
                        InsEts.value = reader.ReadString();
                        lstElements.Add(InsEts);
                    }

                    // An element with no attributes at all, such as a tuple wrapper, is skipped
                    // together with its whole subtree. Tuples are rebuilt from the XDocument
                    // afterwards instead.
                    if (!reader.HasAttributes && reader.NodeType == XmlNodeType.Element)
                    {
                        reader.Skip();
                        isSkipped = true;
                        continue;
                    }

                    // Each schemaRef href is appended exactly as written in the file.
                    if (reader.LocalName == "schemaRef" && reader.NamespaceURI == "http://www.xbrl.org/2003/linkbase")
                    {
                        iData.SchemaRef.Add(reader.GetAttribute("href", "http://www.w3.org/1999/xlink"));
                    }

                }
            }
            catch (Exception ex)
            {
                // The reader is closed before the exception is rethrown, so the caller receives
                // the failure rather than partial data.
                Manage.TaxonomyLoaderLog.WriteLog(ex);
                reader.Close();
                throw ex;
            }

            // Reached once the reader hits the end of the file. The XDocument loaded earlier stays
            // available for the tuple pass.
            reader.Close();

            List<TupleInstance> listTpl = new List<TupleInstance>();

            int tplcounter = 1;
            // Only direct children of the root are considered, and any child without attributes
            // counts as a tuple. Facts carry contextRef, so they are never picked up here.
            foreach (var item in xd.Root.Elements())
            {
                if (!item.HasAttributes)
                {
                    List<TupleInstance> lstchild = new List<TupleInstance>();

                    // Uses the single-argument overload, which also resolves the href of each
                    // tuple and each child fact through the taxonomy.
                    TupleInstance tp = GetRecursiveTuple(item);
                    listTpl.Add(tp);
                    tplcounter++;

                }
            }


            iData.insEls = lstElements;
            iData.insFns = lstFootnotes;
            iData.TplTnst = listTpl;
            // One flat list collects every resolved footnote, from plain facts and from facts
            // nested at any depth inside tuples.
            List<ResolveFootNote> footNoteResolve = new List<ResolveFootNote>();
            for (int i = 0; i < iData.insEls.Count; i++)
            {
                InstanceElement item = iData.insEls[i];

                // The arcs, locators and notes are read from iData's own lists, not from the
                // lstFootnotes records built during the stream.
                SearchFootnote(ref item, iData.FnArcs, iData.FnLocators, iData.FnNotes, ref footNoteResolve);
            }
            foreach (var itemTpl in iData.TplTnst)
            {
                for (int i = 0; i < itemTpl.ChildElements.Count; i++)
                {
                    InstanceElement item = itemTpl.ChildElements[i];

                    SearchFootnote(ref item, iData.FnArcs, iData.FnLocators, iData.FnNotes, ref footNoteResolve);
                }
                foreach (var itemTplChild in itemTpl.ChildTuples)
                {
                    // Nested tuples are walked recursively by ResolveTupleChild, which applies the
                    // same search at every level.
                    ResolveTupleChild(itemTplChild, iData.FnArcs, iData.FnLocators, iData.FnNotes, ref footNoteResolve);

                }
            }

            iData.ResFootNote = footNoteResolve;
            // Hrefs are resolved last, once every fact and context member has its namespace,
            // prefix and name.
            SetElementHrefs(ref iData);
            return iData;
        }

        /// <summary>
        /// Depth-first: a tuple's own facts are searched before its child tuples, so resolved
        /// footnotes are appended level by level in that order.
        /// </summary>
        private void ResolveTupleChild(TupleInstance tins, List<FootNoteArc> FnArcs, List<Locator> FnLocators, List<FootNote> FnNotes, ref List<ResolveFootNote> ResolveFootnote)
        {
            for (int i = 0; i < tins.ChildElements.Count; i++)
            {
                InstanceElement item = tins.ChildElements[i];
                SearchFootnote(ref item, FnArcs, FnLocators, FnNotes, ref ResolveFootnote);
            }
            foreach (var itemTupChild in tins.ChildTuples)
            {
                ResolveTupleChild(itemTupChild, FnArcs, FnLocators, FnNotes, ref ResolveFootnote);
            }
        }

        /// <summary>
        /// Matches in three steps. First, a locator whose href, with every '#' removed and trimmed,
        /// equals the fact's id (#f1 matches f1). Second, each arc whose from label is that
        /// locator's label. Third, the first note whose label is the arc's to label. Each match
        /// adds a ResolveFootNote and appends the note text to the fact's FootNotes, so a fact
        /// reached by two arcs gets two entries. A fact without an id never matches, because the
        /// cleaned href is never null.
        /// </summary>
        private void SearchFootnote(ref InstanceElement ele, List<FootNoteArc> FnArcs, List<Locator> FnLocators, List<FootNote> FnNotes, ref List<ResolveFootNote> ResFootNote)
        {
            foreach (var itemLoc in FnLocators)
            {
                if (ele.footnoteId == itemLoc.Href.Replace("#", "").Trim())
                {
                    foreach (var itemArc in FnArcs)
                    {
                        if (itemArc.FromFootnote == itemLoc.Label)
                        {
                            foreach (var itemNote in FnNotes)
                            {
                                if (itemNote.label == itemArc.ToFootnote)
                                {
                                    ResolveFootNote r = new ResolveFootNote();
                                    r.FootnoteId = itemLoc.Href.Replace("#", "").Trim();
                                    r.FootnoteText = itemNote.value;
                                    ResFootNote.Add(r);
                                    ele.FootNotes.Add(itemNote.value);
                                    // Stops at the first matching note for this arc. Other arcs
                                    // from the same locator are still followed.
                                    break;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds a tuple like the overload below, but keeps only facts whose contextRef equals
        /// ctxref, and applies the same filter when recursing into child tuples. It does not look
        /// up hrefs or element ids.
        /// </summary>
        private TupleInstance GetRecursiveTuple(XElement xele, string ctxref)
        {
            TupleInstance tp = new TupleInstance();

            tp.Element = xele.Name.LocalName;
            tp.ElementNs = xele.Name.NamespaceName;

            foreach (var itemChild in xele.Elements())
            {
                if (itemChild.HasAttributes)
                {
                    if (itemChild.Attribute("contextRef").Value == ctxref)
                    {
                        InstanceElement el = new InstanceElement();

                        el.Element = itemChild.Name.LocalName;
                        el.ElementNs = itemChild.Name.NamespaceName;
                        el.contextRef = itemChild.Attribute("contextRef").Value;
                        if (itemChild.Attribute("precision") != null) el.precision = itemChild.Attribute("precision").Value;
                        if (itemChild.Attribute("unitRef") != null) el.unitRef = itemChild.Attribute("unitRef").Value;
                        if (itemChild.Attribute("id") != null) el.footnoteId = itemChild.Attribute("id").Value;
                        if (itemChild.Attribute("decimals") != null) el.decimals = itemChild.Attribute("decimals").Value;
                        el.value = itemChild.Value.ToString();
                        if (itemChild.HasAttributes)
                            tp.ChildElements.Add(el);
                    }
                }
                else
                {
                    TupleInstance tpn = new TupleInstance();
                    tpn = GetRecursiveTuple(itemChild, ctxref);
                    tp.ChildTuples.Add(tpn);
                }


            }
            return tp;
        }

        /// <summary>
        /// Recursively turns an attribute-less element into a TupleInstance. A child with
        /// attributes becomes an InstanceElement fact, and a child without attributes becomes a
        /// nested tuple. Hrefs here are looked up by namespace and local name only, without the
        /// prefix SetElementHrefs passes.
        /// </summary>
        private TupleInstance GetRecursiveTuple(XElement xele)
        {
            TupleInstance tp = new TupleInstance();

            tp.Element = xele.Name.LocalName;
            tp.ElementNs = xele.Name.NamespaceName;
            // A new TaxonomyManaging is created at each level of the recursion, and every tuple
            // and fact at that level is resolved through it.
            TaxonomyManaging tm = new TaxonomyManaging();
            tp.ElementHref = tm.GetHrefByPrefixName(tp.ElementNs, tp.Element);

            foreach (var itemChild in xele.Elements())
            {
                if (itemChild.HasAttributes)
                {
                    InstanceElement el = new InstanceElement();

                    el.Element = itemChild.Name.LocalName;
                    el.ElementNs = itemChild.Name.NamespaceName;
                    el.ElementHref = tm.GetHrefByPrefixName(el.ElementNs, el.Element);
                    // ElementId is derived from the resolved href by ElId().
                    el.ElementId = el.ElementHref.ElId();
                    el.contextRef = itemChild.Attribute("contextRef").Value;
                    if (itemChild.Attribute("precision") != null) el.precision = itemChild.Attribute("precision").Value;
                    if (itemChild.Attribute("unitRef") != null) el.unitRef = itemChild.Attribute("unitRef").Value;
                    if (itemChild.Attribute("id") != null) el.footnoteId = itemChild.Attribute("id").Value;
                    if (itemChild.Attribute("decimals") != null) el.decimals = itemChild.Attribute("decimals").Value;
                    // XElement.Value concatenates the text of all descendants, so the whole
                    // content of the child becomes the fact's value.
                    el.value = itemChild.Value.ToString();
                    tp.ChildElements.Add(el);
                }
                else
                {
                    TupleInstance tpn = new TupleInstance();
                    tpn = GetRecursiveTuple(itemChild);
                    tp.ChildTuples.Add(tpn);
                }


            }
            return tp;
        }




        /// <summary>
        /// Resolves taxonomy hrefs and ids in place for every context member and every flat fact.
        /// Tuple facts are not visited, because GetRecursiveTuple already set theirs. When the
        /// lookup returns no id through its out parameter, the id falls back to prefix_name; for
        /// example, prefix dim and dimension Region give dim_Region.
        /// </summary>
        public void SetElementHrefs(ref InstanceData insd)
        {
            TaxonomyManaging tm = new TaxonomyManaging();
            string defaultId = string.Empty;
            foreach (InstanceContext ic in insd.insCtxs)
            {
                foreach (ExplicitMember exp in ic.explicitMembers)
                {
                    defaultId = string.Empty;
                    exp.DimensionHref = tm.GetHrefByPrefixName(exp.DimensionNs, exp.Dimension, exp.DimPref, out defaultId);
                    if (string.IsNullOrEmpty(defaultId))
                        exp.DimensionId = exp.DimPref + "_" + exp.Dimension;
                    else
                        exp.DimensionId = defaultId;
                    exp.DomainHref = tm.GetHrefByPrefixName(exp.DomainNs, exp.Domain, exp.DomPref, out defaultId);
                    if (string.IsNullOrEmpty(defaultId))
                        exp.DomainId = exp.DomPref + "_" + exp.Domain;
                    else
                        exp.DomainId = defaultId;
                }
            }
            foreach (InstanceElement item in insd.insEls)
            {
                defaultId = string.Empty;
                item.ElementHref = tm.GetHrefByPrefixName(item.ElementNs, item.Element, item.ElPref, out defaultId);
                if (string.IsNullOrEmpty(defaultId))
                    item.ElementId = item.ElPref + "_" + item.Element;
                else
                    item.ElementId = defaultId;
            }
        }

        /// <summary>
        /// Keeps a context only when each of its explicit members matches some input member on both
        /// the Dimension and Domain local names; namespaces and prefixes are not compared. A
        /// context with no members always passes, and extra input members never reject a context.
        /// With input Region=North, a context with Region=North passes; one with Region=South, or
        /// with Region=North plus Product=X, fails. The survivors are then ordered by
        /// SortContextsAccordingToPresentation.
        /// </summary>
        public List<InstanceContext> GetValidInstanceContexts(List<ExplicitMember> inpExplMems, InstanceData InstData)
        {
            List<InstanceContext> retInsCtx = new List<InstanceContext>();
            bool isvalid;
            bool isfound;
            foreach (var item in InstData.insCtxs)
            {
                isvalid = true;
                if (item.explicitMembers.Count > 0)
                {
                    foreach (var expls in item.explicitMembers)
                    {
                        isfound = false;
                        foreach (var inpexp in inpExplMems)
                        {
                            if (inpexp.Dimension == expls.Dimension)
                                if (inpexp.Domain == expls.Domain)
                                {
                                    isfound = true;
                                }
                        }
                        if (isfound == false)
                        {
                            isvalid = false;
                            // One unmatched member is enough to reject the context, so the
                            // remaining members are not checked.
                            break;
                        }
                    }
                }
                if (isvalid) retInsCtx.Add(item);
            }

            //sort as per presentation

            SortContextsAccordingToPresentation(inpExplMems, ref retInsCtx);
            return retInsCtx;
        }


        /// <summary>
        /// Gives context members an order taken from the input list, then sorts in place.
        /// Dimensions are numbered by the first appearance of their DimensionHref in explMems, and
        /// domains by their first appearance within that dimension. With hrefs D1:A, D1:B and D2:C,
        /// a member on D1 with domain B gets DimensionOrder 0 and DomainOrder 1. A member whose
        /// domain href is not in the list keeps its previous DomainOrder.
        /// </summary>
        public void SortContextsAccordingToPresentation(List<ExplicitMember> explMems, ref List<InstanceContext> insCtxs)
        {

            List<string> lstDims = explMems.Select(expl => expl.DimensionHref).Distinct().ToList();

            for (int i = 0; i < lstDims.Count; i++)
            {
                List<string> lstDoms = explMems.Where(expl => expl.DimensionHref == lstDims[i]).Select(expl => expl.DomainHref).Distinct().ToList();

                for (int ctxCount = 0; ctxCount < insCtxs.Count; ctxCount++)
                {
                    ExplicitMember exp = null;
                    // Find returns only the first member whose prefixDimension equals the
                    // dimension href. So at most one member per dimension is ordered in each
                    // context, and any others keep their existing order values.
                    if ((exp = insCtxs[ctxCount].explicitMembers.Find(p => p.prefixDimension == lstDims[i])) != null)
                    {
                        exp.DimensionOrder = i;
                        for (int ord = 0; ord < lstDoms.Count; ord++)
                        {
                            if (lstDoms[ord] == exp.DomainHref)
                            {
                                exp.DomainOrder = ord;
                                break;
                            }
                        }
                    }
                }
            }

            foreach (InstanceContext item in insCtxs)
            {
                // Both Sort calls use the default comparers of ExplicitMember and InstanceContext,
                // so the resulting order is whatever those types' comparisons define.
                item.explicitMembers.Sort();
            }

            insCtxs.Sort();

            return;

        }


        /// <summary>
        /// Returns each distinct period as text, in first-seen order. An instant gives its date,
        /// and a duration gives start and end joined by '@', both in the dd-MMM-yyyy pattern. Month
        /// abbreviations come from the current culture, so the strings differ between cultures.
        /// Contexts that share a period collapse into one entry.
        /// </summary>
        public List<string> GetUniqueDates(List<InstanceContext> InsCtxs)
        {
            List<string> UniqueDates = new List<string>();
            string dt;
            foreach (InstanceContext item in InsCtxs)
            {
                dt = item.IsInstant ? item.InstanceDate.ToString("dd-MMM-yyyy") : (item.PeriodStartDate.ToString("dd-MMM-yyyy") + "@" + item.PeriodEndDate.ToString("dd-MMM-yyyy"));
                if (!UniqueDates.Contains(dt)) UniqueDates.Add(dt);
            }
            return UniqueDates;
        }
        /// <summary>
        /// Returns the facts grouped by context, following the order of valInsCtxs rather than the
        /// document. Facts whose contextRef matches no given context are left out, and a context
        /// listed twice yields its facts twice.
        /// </summary>
        public List<InstanceElement> GetValidElements(List<InstanceContext> valInsCtxs, ref InstanceData InstData)
        {
            List<InstanceElement> retList = new List<InstanceElement>();
            foreach (InstanceContext item in valInsCtxs)
            {
                foreach (var item2 in InstData.insEls)
                {
                    if (item.Id == item2.contextRef)
                    {
                        retList.Add(item2);
                    }
                }
            }
            return retList;
        }

        /// <summary>
        /// Builds the whole instance as one string: the XML declaration, the root with its
        /// namespace declarations, and a schemaRef to schFilNam. Then come contexts, units, facts
        /// and tuples, and one footnoteLink only when footnotes exist. Each section comes from the
        /// static GetXML method of its type, which receives the complete list.
        /// </summary>
        public string GenerateInstance(InstanceData insd, string schFilNam, Dictionary<string, string> allPrfNs, List<string> NamespacesUsed, string idAttr)
        {
            StringBuilder sb = new StringBuilder();

            sb.Append("<?xml version=\"1.0\" encoding=\"UTF-8\"?>");
            sb.Append(Environment.NewLine);

            sb.Append("<xbrli:xbrl ");
            sb.Append("xmlns:xbrli=\"http://www.xbrl.org/2003/instance\" ");
            sb.Append("xmlns:link=\"http://www.xbrl.org/2003/linkbase\" ");
            sb.Append("xmlns:xlink=\"http://www.w3.org/1999/xlink\" ");

            // The iso4217 prefix is declared only when some unit's measure, numerator or
            // denominator text starts with iso4217, e.g. iso4217:EUR. The loop stops at the first
            // hit.
            bool isIsoUnitUsed = false;
            foreach (InstanceUnit item in insd.insUns)
            {
                if (item.Measure != null && item.Measure.StartsWith("iso4217"))
                {
                    isIsoUnitUsed = true;
                    break;
                }
                if (item.UnitNumerator != null && item.UnitNumerator.StartsWith("iso4217"))
                {
                    isIsoUnitUsed = true;
                    break;
                }
                if (item.UnitDenominator != null && item.UnitDenominator.StartsWith("iso4217"))
                {
                    isIsoUnitUsed = true;
                    break;
                }
            }
            if (isIsoUnitUsed) sb.Append("xmlns:iso4217=\"http://www.xbrl.org/2003/iso4217\" ");

            // xbrldi is declared only when at least one context has one or more explicit members.
            bool isXbrldiUsed = false;
            foreach (InstanceContext item in insd.insCtxs)
            {
                if (item.explicitMembers != null && item.explicitMembers.Count > 0)
                {
                    isXbrldiUsed = true;
                    break;
                }
            }
            if (isXbrldiUsed) sb.Append("xmlns:xbrldi=\"http://xbrl.org/2006/xbrldi\" ");

            sb.Append(Environment.NewLine);

            // Prefixes are declared in NamespacesUsed order. Every prefix in allPrfNs that maps to
            // a used namespace is declared, so two prefixes bound to the same URI both appear. A
            // used namespace that has no prefix in allPrfNs is left out without notice.
            for (int i = 0; i < NamespacesUsed.Count; i++)
            {
                foreach (string item in allPrfNs.Keys)
                {
                    if (allPrfNs[item] == NamespacesUsed[i])
                    {
                        sb.Append("xmlns:");
                        sb.Append(item);
                        sb.Append("=\"");
                        sb.Append(NamespacesUsed[i]);
                        sb.Append("\"");
                        sb.Append(Environment.NewLine);
                    }
                }


            }
            // idAttr is inserted verbatim inside the root start tag, so it must already be a
            // complete attribute with its quoted value.
            if (!String.IsNullOrEmpty(idAttr))
                sb.Append(" ").Append(idAttr);

            sb.Append(">");


            sb.Append(Environment.NewLine);

            sb.Append("<link:schemaRef xlink:type=\"simple\" xlink:href=\"" + schFilNam + "\" />");
            sb.Append(Environment.NewLine);

            sb.Append(InstanceContext.GetXML(insd.insCtxs));
            sb.Append(Environment.NewLine);

            sb.Append(InstanceUnit.GetXML(insd.insUns));
            sb.Append(Environment.NewLine);

            sb.Append(InstanceElement.GetXML(insd.insEls));

            sb.Append(Environment.NewLine);

            sb.Append(TupleInstance.GetXmlForTupleInstance(insd.TplTnst));
            sb.Append(Environment.NewLine);

            if (insd.insFns != null && insd.insFns.Count > 0)
            {

                sb.Append("<link:footnoteLink xlink:type=\"extended\" xlink:role=\"http://www.xbrl.org/2003/role/link\">");
                // The range runs from 0 to Count, which is the whole footnote list.
                sb.Append(InstanceElement.GetXML(insd.insFns, 0, insd.insFns.Count));
                sb.Append("</link:footnoteLink>");
            }

            sb.Append("</xbrli:xbrl>");

            return sb.ToString();
        }

        /// <summary>
        /// Writes the same document as the string overload, straight to instFilePath, flushing each
        /// section through WriteToFile so the full text never sits in one buffer. Each existing
        /// file in contextFilePaths is copied after the generated contexts, and each existing file
        /// in instanceFilePaths after the generated facts; missing files are skipped without
        /// notice. The schemaRef href is TaxonomyManaging._DTS.EntryPath, not schFilNam.
        /// </summary>
        public void GenerateInstance(InstanceData insd, string schFilNam, Dictionary<string, string> allPrfNs, List<string> NamespacesUsed, string idAttr, ref bool isFileGen, string instFilePath, string[] contextFilePaths, string[] instanceFilePaths)
        {
            StringBuilder sb = new StringBuilder();

            // Passing false for append means an existing file is overwritten. The writer is closed
            // by WriteToFile on a failure, and otherwise at the end of this method.
            StreamWriter sw = new StreamWriter(instFilePath, false, System.Text.Encoding.UTF8);

            sb.Append("<?xml version=\"1.0\" encoding=\"UTF-8\"?>");
            sb.Append(Environment.NewLine);
            // A fixed generator comment is written ahead of the root start tag.
            sb.Append("<!-- Generated by Northwind Reporting Ltd, iFILE Lite Tool -->");
            sb.Append("<xbrli:xbrl ");
            sb.Append("xmlns:xbrli=\"http://www.xbrl.org/2003/instance\" ");
            sb.Append("xmlns:link=\"http://www.xbrl.org/2003/linkbase\" ");
            sb.Append("xmlns:xlink=\"http://www.w3.org/1999/xlink\" ");

            bool isIsoUnitUsed = false;
            foreach (InstanceUnit item in insd.insUns)
            {
                if (item.Measure != null && item.Measure.StartsWith("iso4217"))
                {
                    isIsoUnitUsed = true;
                    break;
                }
                if (item.UnitNumerator != null && item.UnitNumerator.StartsWith("iso4217"))
                {
                    isIsoUnitUsed = true;
                    break;
                }
                if (item.UnitDenominator != null && item.UnitDenominator.StartsWith("iso4217"))
                {
                    isIsoUnitUsed = true;
                    break;
                }
            }
            if (isIsoUnitUsed) sb.Append("xmlns:iso4217=\"http://www.xbrl.org/2003/iso4217\" ");

            bool isXbrldiUsed = false;
            foreach (InstanceContext item in insd.insCtxs)
            {
                if (item.explicitMembers != null && item.explicitMembers.Count > 0)
                {
                    isXbrldiUsed = true;
                    break;
                }
            }
            // xbrldi is also declared whenever any context file path is passed, whether or not
            // that file exists, because its content is copied in without being read.
            if (isXbrldiUsed || contextFilePaths.Length > 0) sb.Append("xmlns:xbrldi=\"http://xbrl.org/2006/xbrldi\" ");

            sb.Append(Environment.NewLine);

            for (int i = 0; i < NamespacesUsed.Count; i++)
            {
                foreach (string item in allPrfNs.Keys)
                {
                    if (allPrfNs[item] == NamespacesUsed[i])
                    {
                        sb.Append("xmlns:");
                        sb.Append(item);
                        sb.Append("=\"");
                        sb.Append(NamespacesUsed[i]);
                        sb.Append("\"");
                        sb.Append(Environment.NewLine);
                    }
                }


            }

            sb.Append(">");
            sb.Append(Environment.NewLine);

            sb.Append("<link:schemaRef xlink:type=\"simple\" xlink:href=\"" + TaxonomyManaging._DTS.EntryPath + "\" />");
            sb.Append(Environment.NewLine);

            // Batch size for the paged loops below. At int.MaxValue the first pass takes the whole
            // list: 40 contexts go out as the single range 0 to 40.
            int wrieLimit = int.MaxValue;

            for (int ctxInstCount = 0; ctxInstCount < insd.insCtxs.Count;)
            {
                int ctxInstCounter = ctxInstCount;
                // The batch ends at start plus the limit, capped at Count, and the next pass
                // starts from that end.
                if (insd.insCtxs.Count > ctxInstCounter + wrieLimit)
                    ctxInstCounter = ctxInstCounter + wrieLimit;
                else
                    ctxInstCounter = insd.insCtxs.Count;

                sb.Append(InstanceContext.GetXML(insd.insCtxs, ctxInstCount, ctxInstCounter));
                // Each batch is written and the buffer is replaced by an empty one through the ref
                // parameter, so nothing is written twice.
                WriteToFile(ref sb, ref sw);
                ctxInstCount = ctxInstCounter;
            }
            // After a loop that ran, the buffer is empty and this call adds only a newline and a
            // flush. When there are no contexts the loop never runs, and this call is what writes
            // the buffered header.
            WriteToFile(ref sb, ref sw);

            foreach (string tmpCtxPath in contextFilePaths)
            {
                if (File.Exists(tmpCtxPath))
                {
                    // Context files are copied line by line exactly as stored, after the generated
                    // contexts and before the units.
                    WriteToFile(tmpCtxPath, sw);
                }
            }

            // Units stay in the buffer and reach the file together with the first fact batch.
            sb.Append(InstanceUnit.GetXML(insd.insUns));
            sb.Append(Environment.NewLine);

            wrieLimit = int.MaxValue;

            for (int ctxInstCount = 0; ctxInstCount < insd.insEls.Count;)
            {
                int ctxInstCounter = ctxInstCount;
                if (insd.insEls.Count > ctxInstCounter + wrieLimit)
                    ctxInstCounter = ctxInstCounter + wrieLimit;
                else
                    ctxInstCounter = insd.insEls.Count;

                sb.Append(InstanceElement.GetXML(insd.insEls, ctxInstCount, ctxInstCounter));
                WriteToFile(ref sb, ref sw);
                ctxInstCount = ctxInstCounter;
            }
            WriteToFile(ref sb, ref sw);

            // Fact files follow the generated facts, and tuples and footnotes come after them.
            foreach (string instFilePathj in instanceFilePaths)
            {
                if (File.Exists(instFilePathj))
                {
                    WriteToFile(instFilePathj, sw);
                }
            }

            // Tuples are rendered as a single string and are not batched.
            sb.Append(TupleInstance.GetXmlForTupleInstance(insd.TplTnst));

            sb.Append(Environment.NewLine);

            if (insd.insFns != null && insd.insFns.Count > 0)
            {
                sb.Append("<link:footnoteLink xlink:type=\"extended\" xlink:role=\"http://www.xbrl.org/2003/role/link\">");

                for (int ctxInstCount = 0; ctxInstCount < insd.insFns.Count;)
                {
                    int ctxInstCounter = ctxInstCount;
                    if (insd.insFns.Count > ctxInstCounter + wrieLimit)
                        ctxInstCounter = ctxInstCounter + wrieLimit;
                    else
                        ctxInstCounter = insd.insFns.Count;

                    sb.Append(InstanceElement.GetXML(insd.insFns, ctxInstCount, ctxInstCounter));
                    WriteToFile(ref sb, ref sw);
                    ctxInstCount = ctxInstCounter;
                }
                // Flushes the footnote batches before the closing tag is buffered. The final write
                // then emits that tag together with the root end tag.
                WriteToFile(ref sb, ref sw);
                sb.Append("</link:footnoteLink>");
            }

            sb.Append("</xbrli:xbrl>");

            WriteToFile(ref sb, ref sw);

            // isFileGen is set only when every step above succeeded. An exception leaves it at
            // whatever value the caller passed in.
            sw.Close();
            isFileGen = true;
        }

        /// <summary>
        /// Copies a text file into the open writer, with a blank line before and after, then
        /// flushes. On failure it logs, closes both the reader and the caller's writer, and
        /// rethrows, so the caller's writer cannot be used afterwards.
        /// </summary>
        private void WriteToFile(string tmpCtxPath, StreamWriter sw)
        {
            StreamReader sr = null;
            try
            {
                sw.WriteLine();
                sr = new StreamReader(tmpCtxPath);
                string insctx = string.Empty;
                while (!sr.EndOfStream)
                {
                    sw.WriteLine(sr.ReadLine());
                }
                sw.WriteLine();
                sw.Flush();
                sr.Close();
                sr.Dispose();

            }
            catch (Exception ex)
            {
                Manage.TaxonomyLoaderLog.WriteLog(ex);
                if (sw != null) sw.Close();
                if (sr != null) sr.Close();
                throw ex;
            }

            GcCollect();
        }
        /// <summary>
        /// Takes the builder by ref so it can swap in a new, empty StringBuilder after writing, and
        /// the caller's variable then points to that empty buffer. A newline follows every write,
        /// so each batch starts on its own line. On failure the writer is closed and the exception
        /// rethrown, with the buffer left unchanged.
        /// </summary>
        public void WriteToFile(ref StringBuilder sbInst, ref StreamWriter sw)
        {
            try
            {
                sw.Write(sbInst.ToString());
                sw.WriteLine();
                sw.Flush();
                sbInst = new StringBuilder();
            }
            catch (Exception ex)
            {
                Manage.TaxonomyLoaderLog.WriteLog(ex);
                if (sw != null) sw.Close();
                throw ex;
            }
            GcCollect();
        }
        /// <summary>
        /// Runs after every file write. It reports 200 * 1024 * 1024 = 209,715,200 bytes of memory
        /// pressure, runs several full collections and waits for a full collection, swallowing any
        /// exception.
        /// </summary>
        private static void GcCollect()
        {
            try
            {
                GC.AddMemoryPressure(200 * 1024 * 1024);
                GC.Collect();
                GC.Collect();
                GC.Collect();
                GC.WaitForFullGCComplete();
                GC.Collect();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Produces the hidden header block for an inline XBRL page: a display:none div whose
        /// ix:header holds a schemaRef to schFilNam, plus the contexts, units and the caller's
        /// fnRefs markup inside ix:resources. The namespace declarations for the page's html
        /// element are returned separately through xmlnsStr. They follow the same iso4217, xbrldi
        /// and prefix rules as GenerateInstance. Facts and tuples are not part of the returned
        /// text.
        /// </summary>
        public string GenerateIxbrlResourceDiv(InstanceData insd, string schFilNam, Dictionary<string, string> allPrfNs, List<string> NamespacesUsed, string idAttr, out string xmlnsStr, string fnRefs)
        {
            // The fixed part declares XHTML, XBRL instance and linkbase, XLink, XML Schema
            // instance, and the inline XBRL and transformation namespaces, along with the inline
            // version string and a relative schema location. Pieces are joined with spaces so each
            // attribute stays separate.
            xmlnsStr = " xmlns=\"http://www.w3.org/1999/xhtml\" " +
                            "xmlns:xbrli=\"http://www.xbrl.org/2003/instance\" " +
                            " xmlns:link=\"http://www.xbrl.org/2003/linkbase\" " +
                            "xmlns:xlink=\"http://www.w3.org/1999/xlink\" " +
                            " xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" " +
                            " xmlns:ix=\"http://www.xbrl.org/2013/inlineXBRL\" " +
                            "xmlns:ixt=\"http://www.xbrl.org/inlineXBRL/transformation/2010-04-20\" " +
                            " version=\"-//XBRL International//DTD XHTML Inline XBRL 1.1//EN\" " +
                            "xsi:schemaLocation=\"http://www.w3.org/1999/xhtml " +
                            "../../../../schema/xhtml-inlinexbrl-1_1.xsd\" ";

            bool isIsoUnitUsed = false;
            foreach (InstanceUnit item in insd.insUns)
            {
                if (item.Measure != null && item.Measure.StartsWith("iso4217"))
                {
                    isIsoUnitUsed = true;
                    break;
                }
                if (item.UnitNumerator != null && item.UnitNumerator.StartsWith("iso4217"))
                {
                    isIsoUnitUsed = true;
                    break;
                }
                if (item.UnitDenominator != null && item.UnitDenominator.StartsWith("iso4217"))
                {
                    isIsoUnitUsed = true;
                    break;
                }
            }
            if (isIsoUnitUsed) xmlnsStr += " xmlns:iso4217=\"http://www.xbrl.org/2003/iso4217\" ";

            bool isXbrldiUsed = false;
            foreach (InstanceContext item in insd.insCtxs)
            {
                if (item.explicitMembers != null && item.explicitMembers.Count > 0)
                {
                    isXbrldiUsed = true;
                    break;
                }
            }
            if (isXbrldiUsed) xmlnsStr += " xmlns:xbrldi=\"http://xbrl.org/2006/xbrldi\" ";

            for (int i = 0; i < NamespacesUsed.Count; i++)
            {
                foreach (string item in allPrfNs.Keys)
                {
                    if (allPrfNs[item] == NamespacesUsed[i])
                    {
                        // Each custom prefix is appended with spaces around it, so the whole
                        // string can be dropped straight into an html start tag.
                        xmlnsStr += " xmlns:" + item + "=\"" + NamespacesUsed[i] + "\" ";
                    }
                }
            }
            // The full lists are rendered in one call each, as in the string overload of
            // GenerateInstance.
            string insCtxs = InstanceContext.GetXML(insd.insCtxs);
            string insUnits = InstanceUnit.GetXML(insd.insUns);

            // fnRefs is inserted verbatim between the units and the closing tags, so it must
            // already be valid markup for ix:resources.
            string retCont = "<div style=\"display:none\"><ix:header>" +
                             Environment.NewLine +
                             "<ix:references><link:schemaRef xlink:type=\"simple\" xlink:href=\"" + schFilNam + "\"></link:schemaRef></ix:references>" +
                             Environment.NewLine +
                             "<ix:resources>" + Environment.NewLine +
                             insCtxs +
                             Environment.NewLine +
                             insUnits +
                             Environment.NewLine +
                             fnRefs +
                             Environment.NewLine +
                             "</ix:resources></ix:header></div>";

            return retCont;
        }
    }
}
