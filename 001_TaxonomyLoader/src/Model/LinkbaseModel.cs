using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace TaxonomyLoader
{
    [Serializable()]
    public class PresentationArc : IComparable<PresentationArc>
    {
        #region Properties
        public string ArcRole { get; set; }
        public string Title { get; set; }
        public double Order { get; set; }
        public double Priority { get; set; }
        public string Use { get; set; }
        public string Show { get; set; }
        public string PreferredLabel { get; set; }
        public string FromHref { get; set; }
        public string ToHref { get; set; }
        public string FromLabel { get; set; }
        public string ToLabel { get; set; }
        public string DisplayLabel { get; set; }
        public List<PresentationArc> Children { get; set; }
        #endregion

        /// <summary>
        /// PreferredLabel starts as the standard label role, which XBRL implies when an arc has no
        /// preferredLabel attribute.
        /// </summary>
        public PresentationArc()
        {
            this.PreferredLabel = "http://www.xbrl.org/2003/role/label";
            this.Children = new List<PresentationArc>();
        }

        /// <summary>
        /// Copies the scalar fields only; Children starts as a new empty list, as in DefinitionArc.
        /// </summary>
        public PresentationArc(PresentationArc prArc)
        {
            ArcRole = prArc.ArcRole;
            Title = prArc.Title;
            Order = prArc.Order;
            Priority = prArc.Priority;
            Use = prArc.Use;
            Show = prArc.Show;
            PreferredLabel = prArc.PreferredLabel;
            FromHref = prArc.FromHref;
            ToHref = prArc.ToHref;
            FromLabel = prArc.FromLabel;
            ToLabel = prArc.ToLabel;
            DisplayLabel = prArc.DisplayLabel;
            Children = new List<PresentationArc>();
        }

        /// <summary>
        /// Orders arcs by Order alone, as DefinitionArc does.
        /// </summary>
        public int CompareTo(PresentationArc prArc)
        {
            if (this == prArc) return 0;
            if (prArc == null) return 1;
            if (Order < prArc.Order) return -1;
            if (Order > prArc.Order) return 1;
            return 0;
        }

        /// <summary>
        /// Writes each arc as a link:presentationArc element, one per line. Arcs whose from and to
        /// labels are equal are left out. preferredLabel is written only when the arc has one.
        /// </summary>
        public static string GetString(List<PresentationArc> list)
        {
            var text = new StringBuilder();

            foreach (var prArc in list)
            {
                if (prArc.FromLabel == prArc.ToLabel)
                {
                    continue;
                }

                text.Append("<link:presentationArc xlink:type=\"arc\" xlink:arcrole=\"");
                text.Append(prArc.ArcRole);
                text.Append("\" xlink:from=\"");
                text.Append(prArc.FromLabel);
                text.Append("\" xlink:to=\"");
                text.Append(prArc.ToLabel);
                text.Append("\" order=\"");
                text.Append(prArc.Order.ToString(CultureInfo.InvariantCulture));
                if (!string.IsNullOrEmpty(prArc.PreferredLabel))
                {
                    text.Append("\" preferredLabel=\"");
                    text.Append(prArc.PreferredLabel);
                }
                text.Append("\" use=\"optional\" />");
                text.Append(Environment.NewLine);
            }

            return text.ToString();
        }
    }

    /// <summary>
    /// One extended presentation link. PresArcs holds the root arcs of its trees.
    /// </summary>
    [Serializable()]
    public class PresentationLink
    {
        public string Role { get; set; }
        public string Title { get; set; }
        public List<PresentationArc> PresArcs { get; set; }

        public PresentationLink() { PresArcs = new List<PresentationArc>(); }
    }

    /// <summary>
    /// The constructor leaves every list null; PresentationClasses.ReadPresentationLinkbase assigns
    /// them.
    /// </summary>
    [Serializable()]
    public class PresentationLinkbase
    {
        public List<PresentationLink> PresentationLinks { get; set; }
        public List<RoleRef> Roles { get; set; }
        public bool HasFillDataComment { get; set; }
        public List<string> FilledDataElrs { get; set; }
        public bool HasFullViewComment { get; set; }
        public List<string> FullViewElrs { get; set; }
        public string FileName { get; set; }
        public List<string> referencedSchemaFiles { get; set; }
    }

    [Serializable()]
    public class CalculationArc : IComparable<CalculationArc>
    {
        #region Properties
        public string ArcRole { get; set; }
        public string Title { get; set; }
        public double Order { get; set; }
        public double Priority { get; set; }
        public double Weight { get; set; }
        public string Use { get; set; }
        public string Show { get; set; }
        public string FromHref { get; set; }
        public string ToHref { get; set; }
        public string FromLabel { get; set; }
        public string ToLabel { get; set; }
        public string DisplayLabel { get; set; }
        public List<CalculationArc> Children { get; set; }
        #endregion

        public CalculationArc()
        {
            this.Children = new List<CalculationArc>();
        }

        /// <summary>
        /// Copies the scalar fields only; Children starts as a new empty list.
        /// </summary>
        public CalculationArc(CalculationArc caArc)
        {
            ArcRole = caArc.ArcRole;
            Title = caArc.Title;
            Order = caArc.Order;
            Priority = caArc.Priority;
            Weight = caArc.Weight;
            Use = caArc.Use;
            Show = caArc.Show;
            FromHref = caArc.FromHref;
            ToHref = caArc.ToHref;
            FromLabel = caArc.FromLabel;
            ToLabel = caArc.ToLabel;
            DisplayLabel = caArc.DisplayLabel;
            Children = new List<CalculationArc>();
        }

        public int CompareTo(CalculationArc caArc)
        {
            if (this == caArc) return 0;
            if (caArc == null) return 1;
            if (Order < caArc.Order) return -1;
            if (Order > caArc.Order) return 1;
            return 0;
        }

        /// <summary>
        /// Writes each arc as a link:calculationArc element with its weight, one per line. Arcs
        /// whose from and to labels are equal are left out.
        /// </summary>
        public static string GetString(List<CalculationArc> list)
        {
            var text = new StringBuilder();

            foreach (var caArc in list)
            {
                if (caArc.FromLabel == caArc.ToLabel)
                {
                    continue;
                }

                text.Append("<link:calculationArc xlink:type=\"arc\" xlink:arcrole=\"");
                text.Append(caArc.ArcRole);
                text.Append("\" xlink:from=\"");
                text.Append(caArc.FromLabel);
                text.Append("\" xlink:to=\"");
                text.Append(caArc.ToLabel);
                text.Append("\" order=\"");
                text.Append(caArc.Order.ToString(CultureInfo.InvariantCulture));
                text.Append("\" weight=\"");
                text.Append(caArc.Weight.ToString(CultureInfo.InvariantCulture));
                text.Append("\" use=\"optional\" />");
                text.Append(Environment.NewLine);
            }

            return text.ToString();
        }
    }

    [Serializable()]
    public class CalculationLink
    {
        public string Role { get; set; }
        public string Title { get; set; }
        public List<CalculationArc> CalcArcs { get; set; }

        public CalculationLink() { CalcArcs = new List<CalculationArc>(); }
    }

    [Serializable()]
    public class CalculationLinkbase
    {
        public List<CalculationLink> CalculationLinks { get; set; }
        public List<RoleRef> Roles { get; set; }
        public string FileName { get; set; }
        public List<string> referencedSchemaFiles { get; set; }
    }

    [Serializable()]
    public class ReferenceArc
    {
        public string ArcRole { get; set; }
        public string From { get; set; }
        public string To { get; set; }
    }

    /// <summary>
    /// One link:reference resource and its parts.
    /// </summary>
    [Serializable()]
    public class ReferenceNode
    {
        public string Role { get; set; }
        public string Label { get; set; }
        public string Publisher { get; set; }
        public string Name { get; set; }
        public string Number { get; set; }
        public string IssueDate { get; set; }
        public string Chapter { get; set; }
        public string Article { get; set; }
        public string Note { get; set; }
        public string Section { get; set; }
        public string SubSection { get; set; }
        public string Paragraph { get; set; }
        public string SubParagraph { get; set; }
        public string Clause { get; set; }
        public string SubClause { get; set; }
        public string Appendix { get; set; }
        public string Example { get; set; }
        public string Page { get; set; }
        public string Exhibit { get; set; }
        public string Footnote { get; set; }
        public string Sentence { get; set; }
        public string URI { get; set; }
        public DateTime URIDate { get; set; }
        public DateTime EffectiveDate { get; set; }
        public DateTime ExpiryDate { get; set; }

        /// <summary>
        /// One "Part: value" line per part that has a value, in the order of the reference parts.
        /// Dates are written only when set.
        /// </summary>
        public string GetRefString()
        {
            var text = new StringBuilder();
            AppendPart(text, NodeName.Publisher, Publisher);
            AppendPart(text, NodeName.Name, Name);
            AppendPart(text, NodeName.Number, Number);
            AppendPart(text, NodeName.IssueDate, IssueDate);
            AppendPart(text, NodeName.Chapter, Chapter);
            AppendPart(text, NodeName.Article, Article);
            AppendPart(text, NodeName.Note, Note);
            AppendPart(text, NodeName.Section, Section);
            AppendPart(text, NodeName.SubSection, SubSection);
            AppendPart(text, NodeName.Paragraph, Paragraph);
            AppendPart(text, NodeName.SubParagraph, SubParagraph);
            AppendPart(text, NodeName.Clause, Clause);
            AppendPart(text, NodeName.SubClause, SubClause);
            AppendPart(text, NodeName.Appendix, Appendix);
            AppendPart(text, NodeName.Example, Example);
            AppendPart(text, NodeName.Page, Page);
            AppendPart(text, NodeName.Exhibit, Exhibit);
            AppendPart(text, NodeName.Footnote, Footnote);
            AppendPart(text, NodeName.Sentence, Sentence);
            AppendPart(text, NodeName.URI, URI);
            if (URIDate != DateTime.MinValue) AppendPart(text, NodeName.URIDate, URIDate.ToString("yyyy-MM-dd"));
            if (EffectiveDate != DateTime.MinValue) AppendPart(text, NodeName.EffectiveDate, EffectiveDate.ToString("yyyy-MM-dd"));
            if (ExpiryDate != DateTime.MinValue) AppendPart(text, NodeName.ExpiryDate, ExpiryDate.ToString("yyyy-MM-dd"));
            return text.ToString();
        }

        private static void AppendPart(StringBuilder text, string part, string value)
        {
            if (string.IsNullOrEmpty(value))
                return;
            text.Append(part).Append(": ").Append(value).Append(Environment.NewLine);
        }
    }

    /// <summary>
    /// A concept href joined with one of its reference resources.
    /// </summary>
    [Serializable()]
    public class Reference
    {
        public string Hrefs { get; set; }
        public ReferenceNode RfNode { get; set; }
    }

    [Serializable()]
    public class ReferenceLinkbase
    {
        public List<Reference> References { get; set; }
        public string FileName { get; set; }
        public List<string> referencedSchemaFiles { get; set; }
    }

    /// <summary>
    /// The references of all reference linkbases whose concepts live in one schema file.
    /// </summary>
    [Serializable()]
    public class ReferenceLinkbaseData
    {
        public string xsdFile { get; set; }
        public List<Reference> References { get; set; }

        public ReferenceLinkbaseData() { References = new List<Reference>(); }
    }

    [Serializable()]
    public class GenericLinkbase
    {
        public List<GenricLink> GenericLinks { get; set; }
        public string FileName { get; set; }
        public List<string> referencedSchemaFiles { get; set; }
    }

    /// <summary>
    /// The generic label arcs of all generic linkbases whose resources belong to one schema file.
    /// </summary>
    [Serializable()]
    public class GenericLinkbaseData
    {
        public string xsdFileName { get; set; }
        public List<GenericArc> genericArcs { get; set; }

        public GenericLinkbaseData() { genericArcs = new List<GenericArc>(); }
    }

    /// <summary>
    /// One table of a table linkbase: the link role it is defined in and the roleRef href of
    /// that role ("schemaFile#roleTypeId"), the table resource, and the breakdowns, nodes and
    /// arcs of its extended link. SheetName, TblHeader and the rule-set flags are set by the
    /// caller that lays the table out.
    /// </summary>
    [Serializable()]
    public class Tables
    {
        public string RoleUri { get; set; }
        public string Roleref { get; set; }
        public string id { get; set; }
        public string label { get; set; }
        public List<TableArc> TableBreakdownArc { get; set; }
        public List<TableArc> BreakdownTreeArc { get; set; }
        public List<DefinationSubTreeArc> definationSubTreeArc { get; set; }
        public List<Breakdown> Breakdown { get; set; }
        public List<Rulenode> rulenode { get; set; }
        public List<AspectNode> AspectNode { get; set; }
        /// <summary>
        /// One entry per rule set of a rule node: the concept and dimension members a cell gets
        /// when a tag selector on the other axis picks that rule set.
        /// </summary>
        public List<CellWiseElements> CellWiseElementsList { get; set; }
        /// <summary>
        /// The dimensions of the table's dimension relationship nodes, each with its link role
        /// in dimLinkrole.
        /// </summary>
        public List<ExplicitMember> DynamicDimension { get; set; }
        public string SheetName { get; set; }
        public string TblHeader { get; set; }
        public bool IsXRuleSet { get; set; }
        public bool IsYRuleSet { get; set; }

        public Tables()
        {
            TableBreakdownArc = new List<TableArc>();
            BreakdownTreeArc = new List<TableArc>();
            definationSubTreeArc = new List<DefinationSubTreeArc>();
            Breakdown = new List<Breakdown>();
            rulenode = new List<Rulenode>();
            AspectNode = new List<AspectNode>();
            CellWiseElementsList = new List<CellWiseElements>();
            DynamicDimension = new List<ExplicitMember>();
        }
    }

    [Serializable()]
    public class TableLinkbase
    {
        public List<Tables> lstTables { get; set; }
        /// <summary>
        /// Groups of tables shown on one sheet. Standard table linkbases carry none, so the
        /// reader leaves it empty.
        /// </summary>
        public List<TableSet> lstTableSet { get; set; }
        public string FileName { get; set; }

        public TableLinkbase() { lstTables = new List<Tables>(); lstTableSet = new List<TableSet>(); }
    }

    /// <summary>
    /// A presentation tree node flattened for rendering: the arc, the link text, the element, the
    /// node added before it and its depth.
    /// </summary>
    [Serializable()]
    public class GenNode
    {
        public PresentationArc PreArc { get; set; }
        public string PresentationLink { get; set; }
        public XsdElement XelementDetails { get; set; }
        public GenNode ParentNode { get; set; }
        public int Dept { get; set; }
    }

    /// <summary>
    /// A line item of a definition link with the dimensions it can take.
    /// </summary>
    [Serializable()]
    public class DefinitionElementDimension
    {
        public string ElementHref { get; set; }
        public List<string> DimensionHrefs { get; set; }
        public List<string> TypedDimensionHrefs { get; set; }
    }
}
