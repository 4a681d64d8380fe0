using System;
using System.Collections.Generic;
using System.Text;

namespace TaxonomyLoader
{
    /// <summary>
    /// Everything read from one XBRL instance. The constructor creates every list, so
    /// InstanceClass.ReadInstance can add to them at once.
    /// </summary>
    [Serializable]
    public class InstanceData
    {
        public List<string> SchemaRef { get; set; }
        public List<InstanceContext> insCtxs { get; set; }
        public List<InstanceElement> insEls { get; set; }
        public List<InstanceUnit> insUns { get; set; }
        public List<InstanceFootNote> insFns { get; set; }
        public List<TupleInstance> TplTnst { get; set; }
        public List<FootNoteArc> FnArcs { get; set; }
        public List<Locator> FnLocators { get; set; }
        public List<FootNote> FnNotes { get; set; }
        public List<ResolveFootNote> ResFootNote { get; set; }

        public InstanceData()
        {
            SchemaRef = new List<string>();
            insCtxs = new List<InstanceContext>();
            insEls = new List<InstanceElement>();
            insUns = new List<InstanceUnit>();
            insFns = new List<InstanceFootNote>();
            TplTnst = new List<TupleInstance>();
            FnArcs = new List<FootNoteArc>();
            FnLocators = new List<Locator>();
            FnNotes = new List<FootNote>();
            ResFootNote = new List<ResolveFootNote>();
        }
    }

    /// <summary>
    /// One xbrli:context. An instant context has IsInstant set and InstanceDate; a duration
    /// context has PeriodStartDate and PeriodEndDate. Dimension members, explicit and typed, are
    /// in explicitMembers.
    /// </summary>
    [Serializable]
    public class InstanceContext : IComparable<InstanceContext>
    {
        /// <summary>
        /// Element id of the consolidated/separate (nature of report) axis, set by the host from
        /// its configuration.
        /// </summary>
        public static string ConsolidatedDimensionId;
        /// <summary>
        /// Element id of the restated axis, set by the host from its configuration.
        /// </summary>
        public static string RestatedDimensionId;

        public string Id { get; set; }
        public string EntityScheme { get; set; }
        public string EntityIdentifier { get; set; }
        public DateTime PeriodStartDate { get; set; }
        public DateTime PeriodEndDate { get; set; }
        public DateTime InstanceDate { get; set; }
        public bool IsInstant { get; set; }
        public List<ExplicitMember> explicitMembers { get; set; }

        public InstanceContext() { explicitMembers = new List<ExplicitMember>(); }

        /// <summary>
        /// Copies the scalar fields; the copy gets its own member list holding the same members.
        /// </summary>
        public InstanceContext(InstanceContext ctx)
        {
            Id = ctx.Id;
            EntityScheme = ctx.EntityScheme;
            EntityIdentifier = ctx.EntityIdentifier;
            PeriodStartDate = ctx.PeriodStartDate;
            PeriodEndDate = ctx.PeriodEndDate;
            InstanceDate = ctx.InstanceDate;
            IsInstant = ctx.IsInstant;
            explicitMembers = new List<ExplicitMember>(ctx.explicitMembers);
        }

        /// <summary>
        /// Gives this context the id of an equal context in ctxs (same entity, same period, same
        /// members), or else a new id that no context in ctxs has. isPresent tells which, as the
        /// instance generator reads it: true when an equal context is there, false when the id is
        /// new and the caller is to add the context to the list.
        /// </summary>
        public void SetID(List<InstanceContext> ctxs, ref bool isPresent)
        {
            foreach (InstanceContext ctx in ctxs)
            {
                if (ctx.EntityIdentifier == EntityIdentifier && ctx.EntityScheme == EntityScheme &&
                    ctx.IsInstant == IsInstant &&
                    (IsInstant ? ctx.InstanceDate == InstanceDate : (ctx.PeriodStartDate == PeriodStartDate && ctx.PeriodEndDate == PeriodEndDate)) &&
                    DoExplicitMembersMatch(ctx.explicitMembers, explicitMembers, true))
                {
                    Id = ctx.Id;
                    isPresent = true;
                    return;
                }
            }

            // The id names the period and a running number, e.g. "I2023-12-31_3" or
            // "D2023-01-01_2023-12-31_4".
            string idBase = IsInstant ? "I" + InstanceDate.ToString("yyyy-MM-dd") :
                "D" + PeriodStartDate.ToString("yyyy-MM-dd") + "_" + PeriodEndDate.ToString("yyyy-MM-dd");
            int no = ctxs.Count + 1;
            while (ctxs.Exists(p => p.Id == idBase + "_" + no))
                no++;
            Id = idBase + "_" + no;
            isPresent = false;
        }

        /// <summary>
        /// True when both lists hold the same dimensions with the same members, in any order.
        /// Explicit members are compared on dimension and domain; typed members on dimension and,
        /// when compareTypedValues is set, on their value.
        /// </summary>
        public static bool DoExplicitMembersMatch(List<ExplicitMember> mems1, List<ExplicitMember> mems2, bool compareTypedValues)
        {
            if (mems1 == null || mems1.Count == 0)
                return mems2 == null || mems2.Count == 0;
            if (mems2 == null || mems1.Count != mems2.Count)
                return false;

            foreach (ExplicitMember mem1 in mems1)
            {
                ExplicitMember mem2 = mems2.Find(p => p.DimensionNs == mem1.DimensionNs && p.Dimension == mem1.Dimension);
                if (mem2 == null)
                    return false;
                if (mem1.TypedDomian != null || mem2.TypedDomian != null)
                {
                    if (compareTypedValues && mem1.TypedDomian != mem2.TypedDomian)
                        return false;
                }
                else if (mem1.DomainNs != mem2.DomainNs || mem1.Domain != mem2.Domain)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Orders contexts by their members' DimensionOrder and DomainOrder, member by member, then
        /// by the number of members, then by period end (the later period first).
        /// </summary>
        public int CompareTo(InstanceContext other)
        {
            if (this == other) return 0;
            if (other == null) return 1;
            int count = Math.Min(explicitMembers.Count, other.explicitMembers.Count);
            for (int i = 0; i < count; i++)
            {
                int cmp = explicitMembers[i].DimensionOrder.CompareTo(other.explicitMembers[i].DimensionOrder);
                if (cmp == 0)
                    cmp = explicitMembers[i].DomainOrder.CompareTo(other.explicitMembers[i].DomainOrder);
                if (cmp != 0)
                    return cmp;
            }
            if (explicitMembers.Count != other.explicitMembers.Count)
                return explicitMembers.Count.CompareTo(other.explicitMembers.Count);
            DateTime end = IsInstant ? InstanceDate : PeriodEndDate;
            DateTime otherEnd = other.IsInstant ? other.InstanceDate : other.PeriodEndDate;
            return otherEnd.CompareTo(end);
        }

        public static string GetXML(List<InstanceContext> insCtxs)
        {
            return GetXML(insCtxs, 0, insCtxs.Count);
        }

        /// <summary>
        /// Writes the contexts with index start up to end-1 as xbrli:context elements. Segment
        /// members go inside the entity, scenario members after the period. Dates are written as
        /// yyyy-MM-dd.
        /// </summary>
        public static string GetXML(List<InstanceContext> insCtxs, int start, int end)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = start; i < end && i < insCtxs.Count; i++)
            {
                InstanceContext ctx = insCtxs[i];
                sb.Append("<xbrli:context id=\"").Append(ctx.Id).Append("\">").Append(Environment.NewLine);
                sb.Append("<xbrli:entity>").Append(Environment.NewLine);
                sb.Append("<xbrli:identifier scheme=\"").Append(ctx.EntityScheme).Append("\">")
                    .Append(ctx.EntityIdentifier).Append("</xbrli:identifier>").Append(Environment.NewLine);
                AppendMembers(sb, ctx.explicitMembers, false);
                sb.Append("</xbrli:entity>").Append(Environment.NewLine);
                sb.Append("<xbrli:period>");
                if (ctx.IsInstant)
                {
                    sb.Append("<xbrli:instant>").Append(ctx.InstanceDate.ToString("yyyy-MM-dd")).Append("</xbrli:instant>");
                }
                else
                {
                    sb.Append("<xbrli:startDate>").Append(ctx.PeriodStartDate.ToString("yyyy-MM-dd")).Append("</xbrli:startDate>");
                    sb.Append("<xbrli:endDate>").Append(ctx.PeriodEndDate.ToString("yyyy-MM-dd")).Append("</xbrli:endDate>");
                }
                sb.Append("</xbrli:period>").Append(Environment.NewLine);
                AppendMembers(sb, ctx.explicitMembers, true);
                sb.Append("</xbrli:context>").Append(Environment.NewLine);
            }
            return sb.ToString();
        }

        private static void AppendMembers(StringBuilder sb, List<ExplicitMember> members, bool isScenario)
        {
            List<ExplicitMember> mems = members.FindAll(p => p.isScenario == isScenario);
            if (mems.Count == 0)
                return;
            string container = isScenario ? XbrlContextType.Scenario : XbrlContextType.Segment;
            sb.Append("<xbrli:").Append(container).Append(">").Append(Environment.NewLine);
            foreach (ExplicitMember mem in mems)
            {
                sb.Append(mem.TypedDomian != null ? mem.GetTypedXml() : mem.GetXml()).Append(Environment.NewLine);
            }
            sb.Append("</xbrli:").Append(container).Append(">").Append(Environment.NewLine);
        }
    }

    /// <summary>
    /// A tuple fact: its element, its child facts and its nested tuples, in document order.
    /// </summary>
    [Serializable]
    public class TupleInstance
    {
        public string TupleId { get; set; }
        public string Element { get; set; }
        public string ElementNs { get; set; }
        public string ElementHref { get; set; }
        public List<InstanceElement> ChildElements { get; set; }
        public List<TupleInstance> ChildTuples { get; set; }

        public TupleInstance()
        {
            ChildElements = new List<InstanceElement>();
            ChildTuples = new List<TupleInstance>();
        }

        /// <summary>
        /// Writes each tuple with its child facts followed by its nested tuples. The tuple's prefix
        /// comes from InstanceClass.NamespacesPrefix, as for facts.
        /// </summary>
        public static string GetXmlForTupleInstance(List<TupleInstance> tuples)
        {
            StringBuilder sb = new StringBuilder();
            foreach (TupleInstance tpl in tuples)
            {
                string name = tpl.ElementNs + ":" + tpl.Element;
                if (InstanceClass.NamespacesPrefix != null && InstanceClass.NamespacesPrefix.ContainsKey(tpl.ElementNs))
                    name = InstanceClass.NamespacesPrefix[tpl.ElementNs] + ":" + tpl.Element;
                sb.Append("<").Append(name).Append(">").Append(Environment.NewLine);
                sb.Append(InstanceElement.GetXML(tpl.ChildElements));
                sb.Append(GetXmlForTupleInstance(tpl.ChildTuples));
                sb.Append("</").Append(name).Append(">").Append(Environment.NewLine);
            }
            return sb.ToString();
        }
    }

    /// <summary>
    /// A footnote as read from or written to an instance: Id is the fact id the locator points
    /// to, FromFootnoteId the locator label, ToFootnoteId the footnote resource label.
    /// </summary>
    [Serializable]
    public class InstanceFootNote
    {
        public string Id { get; set; }
        public string FromFootnoteId { get; set; }
        public string ToFootnoteId { get; set; }
        public string FootnoteText { get; set; }
    }

    [Serializable]
    public class FootNote
    {
        public string label { get; set; }
        public string value { get; set; }
    }

    [Serializable]
    public class FootNoteArc
    {
        public string FromFootnote { get; set; }
        public string ToFootnote { get; set; }
    }

    [Serializable]
    public class ResolveFootNote
    {
        public string FootnoteId { get; set; }
        public string FootnoteText { get; set; }
    }
}
