/*
 * Serializable data model for a taxonomy loader, with XML string builders. DefinitionArc,
 * DefinitionLink and DefinitionLinkbase nest arcs inside links inside linkbases, and DTS gathers
 * schemas, several kinds of linkbase and lookup tables into one container. Locator, RoleRef and
 * ArcRoleRef all pass hrefs through Locator.ResolveHref when they are set, so stored hrefs keep
 * only the file name and fragment. Several static GetString methods turn lists of these objects
 * into linkbase XML fragments, one element per line. DefinitionArc sorts by its numeric Order, and
 * GenericArc sorts by comparing LabelValue one character at a time.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;


namespace TaxonomyLoader
{
    /// <summary>
    /// A single definition arc. Depth and Children let arcs be arranged as a tree, and CompareTo
    /// orders arcs by Order alone.
    /// </summary>
    [Serializable()]
    public class DefinitionArc : IComparable<DefinitionArc>
    {
        #region Properties
        private string _ArcRole;
        public string ArcRole
        {
            get { return _ArcRole; }
            set { _ArcRole = value; }
        }

        private string _title;
        public string Title
        {
            get { return _title; }
            set { _title = value; }
        }

        private double _order;
        public double Order
        {
            get { return _order; }
            set { _order = value; }
        }

        private string _use;
        /// <summary>
        /// Browsable(false) hides Use, Depth, DisplayLabel and Children from designers such as a
        /// PropertyGrid, while the other properties stay visible.
        /// </summary>
        [Browsable(false)]
        public string Use
        {
            get { return _use; }
            set { _use = value; }
        }

        /// <summary>
        /// GetString writes ContextElement only for arcs whose ArcRole is the "all" arcrole.
        /// </summary>
        private string _contextElement;
        public string ContextElement
        {
            get { return _contextElement; }
            set { _contextElement = value; }
        }

        /// <summary>
        /// GetString does not read Closed; the closed attribute it writes comes from its isClosed
        /// parameter.
        /// </summary>
        private bool _closed;
        public bool Closed
        {
            get { return _closed; }
            set { _closed = value; }
        }

        private bool _usable;
        public bool Usable
        {
            get { return _usable; }
            set { _usable = value; }
        }
        private string _targetRole;
        public string targetRole
        {
            get { return _targetRole; }
            set { _targetRole = value; }
        }

        private string _fromHref;
        public string FromHref
        {
            get { return _fromHref; }
            set { _fromHref = value; }
        }

        private string _toHref;
        public string ToHref
        {
            get { return _toHref; }
            set { _toHref = value; }
        }

        private string _fromLabel;
        public string FromLabel
        {
            get { return _fromLabel; }
            set { _fromLabel = value; }
        }

        private string _toLabel;
        public string ToLabel
        {
            get { return _toLabel; }
            set { _toLabel = value; }
        }

        private int _depth;
        [Browsable(false)]
        public int Depth
        {
            get { return _depth; }
            set { _depth = value; } 
        }

        private string _displayLabel;
        [Browsable(false)]
        public string DisplayLabel
        {
            get { return _displayLabel; }
            set { _displayLabel = value; }
        }

        /// <summary>
        /// Both constructors set Children to a new empty list, so it is non-null unless a caller
        /// assigns null.
        /// </summary>
        private List<DefinitionArc> _children;
        [Browsable(false)]
        public List<DefinitionArc> Children 
        {
            get { return _children; }
            set { _children = value; }
        }

        private string _sourceXsdFile; 
        public string SourceXsdFile
        {
            get { return _sourceXsdFile; }
            set { _sourceXsdFile = value; }
        }
        #endregion

        /// <summary>
        /// Starts with an empty Children list and every other property at its default.
        /// </summary>
        public DefinitionArc()
        {
            this.Children = new List<DefinitionArc>();
        }

        /// <summary>
        /// Copies every scalar property except SourceXsdFile, which stays null. The copy gets its
        /// own empty Children list and does not share or copy the source's children. A null dfArc
        /// throws.
        /// </summary>
        public DefinitionArc(DefinitionArc dfArc)
        {
            ArcRole = dfArc.ArcRole;
            Closed = dfArc.Closed;
            ContextElement = dfArc.ContextElement;
            Depth = dfArc.Depth;
            DisplayLabel = dfArc.DisplayLabel;
            FromHref = dfArc.FromHref;
            FromLabel = dfArc.FromLabel;
            Order = dfArc.Order;
            Title = dfArc.Title;
            ToHref = dfArc.ToHref;
            ToLabel = dfArc.ToLabel;
            Use = dfArc.Use;
            targetRole = dfArc.targetRole;
            Children = new List<DefinitionArc>();
        }

        /// <summary>
        /// Sorts by Order ascending. The same reference or an equal Order gives 0, and a null other
        /// gives 1. For example, Order 1.0 against 2.5 gives -1. If either Order is NaN, the
        /// equality and both comparison tests are false, so value stays 0.
        /// </summary>
        public int CompareTo(DefinitionArc defArc)
        {
            // Reference equality, since the class defines no == operator.
            if (this == defArc) return 0;
            var value = 0;
            if (this == null)
                value = -1;
            else if (defArc == null)
                value = 1;
            else if (Order == defArc.Order)
                return 0;
            else if (Order < defArc.Order)
                value = -1;
            else if (Order > defArc.Order)
                value = 1;
            return value;
        }

        public static string GetString(List<DefinitionArc> list, bool isClosed)
        {
            var text = new System.Text.StringBuilder();

            foreach (var defArc in list)
            {
                // Skips arcs that point from a label to itself. Two null labels also compare equal
                // here, so those arcs are skipped as well.
                if (defArc.FromLabel == defArc.ToLabel)
                {
                    continue;
                }

                text.Append("<link:definitionArc xlink:type=\"arc\" xlink:arcrole=\"");
                text.Append(defArc.ArcRole);
                text.Append("\" xlink:from=\"");
                text.Append(defArc.FromLabel);
                text.Append("\" xlink:to=\"");
                text.Append(defArc.ToLabel);
                text.Append("\" use=\"optional\" order=\"");
                // Order is written with the invariant culture, so 1.5 is always written as "1.5".
                text.Append(defArc.Order.ToString(System.Globalization.CultureInfo.InvariantCulture));

                // Only the "all" arcrole gets the xbrldt attributes, and its two branches differ
                // only in the closed value. For every other arcrole the element ends right after
                // order.
                if(defArc.ArcRole == "http://xbrl.org/int/dim/arcrole/all" && isClosed == true)
                {
                    text.Append("\" xbrldt:closed=\"true\" xbrldt:contextElement=\"");
                    text.Append(defArc.ContextElement);
                }
                else if(defArc.ArcRole == "http://xbrl.org/int/dim/arcrole/all" && isClosed == false)
                {
                    text.Append("\" xbrldt:closed=\"false\" xbrldt:contextElement=\"");
                    text.Append(defArc.ContextElement);
                }

                // Closes the quote of whichever attribute was written last, either order or
                // contextElement.
                text.Append("\" />");
                text.Append(Environment.NewLine);
            }

            return text.ToString();
        }
    }

    /// <summary>
    /// A definition link's role and title with its arcs. DefArcs starts as an empty list.
    /// </summary>
    [Serializable()]
    public class DefinitionLink
    {
        #region Properties
        private string _Role;
        public string Role
        {
            get { return _Role; }
            set { _Role = value; }
        }

        private string _title;
        public string Title
        {
            get { return _title; }
            set { _title = value; }
        }
        private List<DefinitionArc> _dfArcs;
        public List<DefinitionArc> DefArcs
        {
            get { return _dfArcs; }
            set { _dfArcs = value; }
        }

        #endregion Properties

        public DefinitionLink() { DefArcs = new List<DefinitionArc>(); }
    }

    /// <summary>
    /// Has no constructor, so every list here starts null until a caller assigns one.
    /// </summary>
    [Serializable()]
    public class DefinitionLinkbase
    {
        #region Properties
        private List<DefinitionLink> _dfLinks;
        public List<DefinitionLink> DefinitionLinks
        {
            get { return _dfLinks; }
            set { _dfLinks = value; }
        }

        private List<RoleRef> _Roles;
        public List<RoleRef> Roles
        {
            get { return _Roles; }
            set { _Roles = value; }
        }

        private List<ArcRoleRef> _ArcRoles;
        public List<ArcRoleRef> ArcRoles
        {
            get { return _ArcRoles; }
            set { _ArcRoles = value; }
        }

        private List<PrefNs> _XmlPrefNs;
        public List<PrefNs> XmlPrefNs
        {
            get { return _XmlPrefNs; }
            set { _XmlPrefNs = value; }
        }

        private string _filname;
        public string FileName
        {
            get { return _filname; }
            set { _filname = value; }
        }

        private string _sxsdFile;
        public string SchemaFileName
        {
            get { return _sxsdFile; }
            set { _sxsdFile = value; }
        }

        /// <summary>
        /// File names of schemas this linkbase refers to, kept apart from its own SchemaFileName.
        /// </summary>
        private List<string> _referencedSxsdFiles;
        public List<string> referencedSchemaFiles
        {
            get { return _referencedSxsdFiles; }
            set { _referencedSxsdFiles = value; }
        }


        List<string> _dimWithTotals;
        public List<string> dimWithTotals
        {
            get { return _dimWithTotals; }
            set { _dimWithTotals = value; }
        }

        #endregion
    }
    /// <summary>
    /// Groups a hypercube href, an element href and a dictionary of string lists keyed by string.
    /// None of these are initialised here.
    /// </summary>
    [Serializable()]
    public class NotAllHypercubeData
    {
        string _hypcHref;
        public string HycHref
        {
            get { return _hypcHref; }
            set { _hypcHref = value; }
        }
        string _elemHref;
        public string ElementHref
        {
            get { return _elemHref; }
            set { _elemHref = value; }
        }
        Dictionary<string, List<string>> _dimDomHref;
        public Dictionary<string, List<string>> DimensionDomainHref
        {
            get { return _dimDomHref; }
            set { _dimDomHref = value; }
        }
    }

    /// <summary>
    /// Top-level container for one loaded set of schemas and linkbases, plus side tables such as
    /// namespace prefixes and enum lookups.
    /// </summary>
    [Serializable()]
    public class DTS
    {

        #region Properties
        private List<XsdSchema> _xsdSchema;
        public List<XsdSchema> XsdSchemas
        {
            get { return _xsdSchema; }
            set { _xsdSchema = value; }
        }

        private List<PresentationLinkbase> _prLb;
        public List<PresentationLinkbase> PresentationLinkbases
        {
            get { return _prLb; }
            set { _prLb = value; }
        }

        private List<DefinitionLinkbase> _dfLb;
        public List<DefinitionLinkbase> DefinitionLinkbases
        {
            get { return _dfLb; }
            set { _dfLb = value; }
        }

        private List<CalculationLinkbase> _calLb;
        public List<CalculationLinkbase> CalculationLinkbases
        {
            get { return _calLb; }
            set { _calLb = value; }
        }

        private List<LabelLinkbase> _labLb;
        public List<LabelLinkbase> LabelLinkbases
        {
            get { return _labLb; }
            set { _labLb = value; }
        }

        private List<ReferenceLinkbase> _refLb;
        public List<ReferenceLinkbase> ReferenceLinkbases
        {
            get { return _refLb; }
            set { _refLb = value; }
        }

        private List<GenericLinkbase> _genLb;
        public List<GenericLinkbase> GenericLinkbases
        {
            get { return _genLb; }
            set { _genLb = value; }
        }

        private List<TableLinkbase> _tblLb;
        public List<TableLinkbase> TableLinkbases
        {
            get { return _tblLb; }
            set { _tblLb = value; }
        }


        private List<ReferenceLinkbaseData> _refLbdata;
        public List<ReferenceLinkbaseData> ReferenceLinkbaseData
        {
            get { return _refLbdata; }
            set { _refLbdata = value; }
        }


        private List<LabelLinkbaseData> _labLbData;
        public List<LabelLinkbaseData> LabelLinkbaseData
        {
            get { return _labLbData; }
            set { _labLbData = value; }
        }

        private List<GenericLinkbaseData> _genLbData;
        public List<GenericLinkbaseData> GenericLinkbaseData
        {
            get { return _genLbData; }
            set { _genLbData = value; }
        }

        /// <summary>
        /// Holds Locator objects, each with a reduced Href and a Label.
        /// </summary>
        List<Locator> _plocs;
        public List<Locator> ProhibitedLabelNodeIds
        {
            get { return _plocs; }
            set { _plocs = value; }
        }

        List<TupleChildData> _tplData;
        public List<TupleChildData> TplData
        {
            get { return _tplData; }
            set { _tplData = value; }
        }

        List<CustomItemType> _custType;
        public List<CustomItemType> CustType
        {
            get { return _custType; }
            set { _custType = value; }
        }

        /// <summary>
        /// EntryPath is the only property the constructor leaves null.
        /// </summary>
        private string _entryPath;
        public string EntryPath
        {
            get { return _entryPath; }
            set { _entryPath = value; }
        }

        Dictionary<string, string> _nsPrefix;
        public Dictionary<string, string> NamespacesPrefix
        {
            get { return _nsPrefix; }
            set { _nsPrefix = value; }
        }

        List<string> _dimWithTotals;
        public List<string> DimensionsWithTotals
        {
            get { return _dimWithTotals; }
            set { _dimWithTotals = value; }
        }

        Dictionary<string, string> _eLookupl;
        public Dictionary<string, string> EnumLookupList
        {
            get { return _eLookupl; }
            set { _eLookupl = value; }
        }


        #endregion Properties

        #region Constructor
        /// <summary>
        /// Sets every list and dictionary property to an empty collection, so callers can add to
        /// them right away without null checks.
        /// </summary>
        public DTS()
        {
            XsdSchemas = new List<XsdSchema>();
            PresentationLinkbases = new List<PresentationLinkbase>();
            DefinitionLinkbases = new List<DefinitionLinkbase>();
            CalculationLinkbases = new List<CalculationLinkbase>();
            LabelLinkbases = new List<LabelLinkbase>();
            ReferenceLinkbases = new List<ReferenceLinkbase>();
            GenericLinkbases = new List<GenericLinkbase>();
            ReferenceLinkbaseData = new List<ReferenceLinkbaseData>();
            LabelLinkbaseData = new List<LabelLinkbaseData>();
            GenericLinkbaseData = new List<GenericLinkbaseData>();
            TplData = new List<TupleChildData>();
            NamespacesPrefix = new Dictionary<string, string>();
            CustType = new List<CustomItemType>();
            ProhibitedLabelNodeIds = new List<Locator>();
            DimensionsWithTotals = new List<string>();
            TableLinkbases = new List<TableLinkbase>();
            EnumLookupList = new Dictionary<string, string>();
        }
        #endregion

    }

    /// <summary>
    /// A link:loc entry whose Href is stored in reduced form.
    /// </summary>
    [Serializable()]
    public class Locator
    {
        #region Properties
        private string _href;
        public string Href
        {
            get { return _href; }
            set
            {
                // Every assignment goes through ResolveHref, so the getter returns the reduced
                // value and not the raw one. A null value throws, because ResolveHref calls a
                // method on it.
                _href = ResolveHref(value);
            }

        }

        private string _Label;
        public string Label
        {
            get { return _Label; }
            set { _Label = value; }
        }

        /// <summary>
        /// When the href contains '#', keeps only the file name before it, cutting at the last
        /// backslash and then at the last forward slash, and adds back the text after the first
        /// '#'. For example, "C:\dir\sub/a.xsd#item" gives "a.xsd#item", and "x/a.xsd#p#q" gives
        /// "a.xsd#p" because only parts[1] is kept. An href without '#' is returned unchanged,
        /// folders included.
        /// </summary>
        public static string ResolveHref(string href)
        {
            if (href.Contains('#'))
            {
                var parts = href.Split('#');
                var folders = parts[0].Split('\\');
                var file = folders[folders.Length - 1];
                folders = file.Split('/');
                file = folders[folders.Length - 1];

                return file + "#" + parts[1];
            }
            else
            {
                return (href);
            }
        }
        #endregion

        /// <summary>
        /// Writes one link:loc element per locator, each followed by Environment.NewLine, using the
        /// already-reduced Href. An empty list returns an empty string.
        /// </summary>
        internal static string GetString(List<Locator> locs)
        {
            var text = new System.Text.StringBuilder();

            foreach (var loc in locs)
            {
                text.Append("<link:loc xlink:type=\"locator\" xlink:href=\"");
                text.Append(loc.Href);
                text.Append("\" xlink:label=\"");
                text.Append(loc.Label);
                text.Append("\"/>");
                text.Append(Environment.NewLine);
            }

            return text.ToString();
        }
    }

    /// <summary>
    /// A link:roleRef entry. Its Href is reduced by Locator.ResolveHref in the same way as a
    /// locator's.
    /// </summary>
    [Serializable()]
    public class RoleRef
    {
        #region Properties
        private string _roleURI;
        public string RoleUri
        {
            get { return _roleURI; }
            set { _roleURI = value; }
        }
        private string _href;
        public string Href
        {
            get { return _href; }
            set
            {
                _href = Locator.ResolveHref(value);
            }
        }
        #endregion

        /// <summary>
        /// Writes one link:roleRef element per entry, with the RoleUri before the reduced Href. An
        /// empty list returns an empty string.
        /// </summary>
        internal static string GetString(List<RoleRef> rfs)
        {
            var text = new System.Text.StringBuilder();

            foreach (var rf in rfs)
            {
                text.Append("<link:roleRef roleURI=\"");
                text.Append(rf.RoleUri);
                text.Append("\" xlink:type=\"simple\" xlink:href=\"");
                text.Append(rf.Href);
                text.Append("\"/>");
                text.Append(Environment.NewLine);
            }

            return text.ToString();
        }
    }

    /// <summary>
    /// A link:arcroleRef entry. Its Href setter uses the same reduction as Locator.
    /// </summary>
    [Serializable()]
    public class ArcRoleRef
    {
        #region Properties
        private string _arcroleURI;
        public string ArcroleURI
        {
            get { return _arcroleURI; }
            set { _arcroleURI = value; }
        }

        private string _href;
        public string Href
        {
            get { return _href; }
            set
            {
                _href = Locator.ResolveHref(value);
            }
        }
        #endregion
        /// <summary>
        /// Returns the same five arcroleRef elements on every call, each followed by
        /// Environment.NewLine: all, dimension-default, dimension-domain, domain-member and
        /// hypercube-dimension. It reads no instance data, and its absolute hrefs do not go through
        /// ResolveHref.
        /// </summary>
        public static string GetDefinitionArcRoleString()
        {
            var text = "<link:arcroleRef arcroleURI=\"http://xbrl.org/int/dim/arcrole/all\" xlink:type=\"simple\" xlink:href=\"http://www.xbrl.org/2005/xbrldt-2005.xsd#all\"/>" +
                Environment.NewLine;
            text += "<link:arcroleRef arcroleURI=\"http://xbrl.org/int/dim/arcrole/dimension-default\" xlink:type=\"simple\" xlink:href=\"http://www.xbrl.org/2005/xbrldt-2005.xsd#dimension-default\"/>" +
                Environment.NewLine;
            text += "<link:arcroleRef arcroleURI=\"http://xbrl.org/int/dim/arcrole/dimension-domain\" xlink:type=\"simple\" xlink:href=\"http://www.xbrl.org/2005/xbrldt-2005.xsd#dimension-domain\"/>" +
                Environment.NewLine;
            text += "<link:arcroleRef arcroleURI=\"http://xbrl.org/int/dim/arcrole/domain-member\" xlink:type=\"simple\" xlink:href=\"http://www.xbrl.org/2005/xbrldt-2005.xsd#domain-member\"/>" +
                Environment.NewLine;
            text += "<link:arcroleRef arcroleURI=\"http://xbrl.org/int/dim/arcrole/hypercube-dimension\" xlink:type=\"simple\" xlink:href=\"http://www.xbrl.org/2005/xbrldt-2005.xsd#hypercube-dimension\"/>" +
                Environment.NewLine;
            return text;
        }
    }

    /// <summary>
    /// An arc that also carries label-like data (LabelValue, Role, Language, Id), sorted by
    /// LabelValue.
    /// </summary>
    [Serializable()]
    public class GenericArc : IComparable<GenericArc>
    {
        #region Properties
        private string _ArcRole;
        public string ArcRole
        {
            get { return _ArcRole; }
            set { _ArcRole = value; }
        }
        private string _to;
        public string To
        {
            get { return _to; }
            set { _to = value; }
        }
        private string _title;
        public string Title
        {
            get { return _title; }
            set { _title = value; }
        }
        private string _fromHref;
        public string FromHref
        {
            get { return _fromHref; }
            set { _fromHref = value; }
        }
        private string _fromLabel;
        public string FromLabel
        {
            get { return _fromLabel; }
            set { _fromLabel = value; }
        }
        private string _lb;
        public string LabelValue
        {
            get { return _lb; }
            set { _lb = value; }
        }

        private string _role;
        public string Role
        {
            get { return _role; }
            set { _role = value; }
        }
        private string _language;
        public string Language
        {
            get { return _language; }
            set { _language = value; }
        }
        private string _id;
        public string Id
        {
            get { return _id; }
            set { _id = value; }
        }
        #endregion

        /// <summary>
        /// Compares LabelValue one UTF-16 code unit at a time, over the length of the shorter
        /// string. An empty string sorts after any non-empty one. If one value is a prefix of the
        /// other, the shorter sorts first, and equal values give 0. For example, "ab" against
        /// "abc" gives -1, and "abc" against "ab" gives 1. A null LabelValue, or a null other,
        /// throws.
        /// </summary>
        public int CompareTo(GenericArc other)
        {
            // This reference check runs first, so comparing an arc with itself returns 0 even when
            // LabelValue is null.
            if (this == other) return 0;

            string str1 = LabelValue;
            string str2 = other.LabelValue;
            // Two empty values compare as 0.
            if (str1 == "") return str2 == "" ? 0 : 1;
            if (str2 == "") return -1;
            // Both branches run the same loop, bounded by whichever string is shorter, so the
            // index never goes past either string.
            if (str1.Length > str2.Length)
            {
                for (var i = 0; i < str2.Length; i++)
                {
                    int c1 = Convert.ToInt32(str1[i]);
                    int c2 = Convert.ToInt32(str2[i]);
                    if (c1 < c2) return -1;
                    if (c1 > c2) return 1;
                }
            }
            else
            {
                for (var i = 0; i < str1.Length; i++)
                {
                    int c1 = Convert.ToInt32(str1[i]);
                    int c2 = Convert.ToInt32(str2[i]);
                    if (c1 < c2) return -1;
                    if (c1 > c2) return 1;
                }
            }
            // The shared prefix is equal, so the shorter string sorts first.
            return str1.Length.CompareTo(str2.Length);
        }
    }

    /// <summary>
    /// A node with a label text, an xlink-style label, role, title, language and id.
    /// </summary>
    [Serializable()]
    public class GenericNode
    {
        #region Properties
        private string _lb;
        public string LabelValue
        {
            get { return _lb; }
            set { _lb = value; }
        }

        private string _label;
        public string Label
        {
            get { return _label; }
            set { _label = value; }
        }

        private string _role;
        public string Role
        {
            get { return _role; }
            set { _role = value; }
        }

        private string _title;
        public string Title
        {
            get { return _title; }
            set { _title = value; }
        }

        private string _language;
        public string Language
        {
            get { return _language; }
            // Any value beginning with "en", such as "en-GB", is stored as "en", and other values
            // are kept as given. A null value throws.
            set
            {
                if (value.StartsWith("en"))
                    _language = "en";
                else
                    _language = value;
            }
        }

        private string _id;
        public string Id
        {
            get { return _id; }
            set { _id = value; }
        }
        #endregion
    }

    /// <summary>
    /// A generic link's role and title with its arcs. GenArcs starts as an empty list.
    /// </summary>
    [Serializable()]
    public class GenricLink
    {
        #region Properties
        private string _role;
        public string Role
        {
            get { return _role; }
            set { _role = value; }
        }

        private string _title;
        public string Title
        {
            get { return _title; }
            set { _title = value; }
        }

        private List<GenericArc> _gArcs;
        public List<GenericArc> GenArcs
        {
            get { return _gArcs; }
            set { _gArcs = value; }
        }

        #endregion

        public GenricLink() { GenArcs = new List<GenericArc>(); }
    }
}
