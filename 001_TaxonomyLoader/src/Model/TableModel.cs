using System;
using System.Collections.Generic;

namespace TaxonomyLoader
{
    /// <summary>
    /// A table-breakdown arc (axis set) or a breakdown-tree arc of a table linkbase; from and to
    /// are xlink labels in the table's extended link.
    /// </summary>
    [Serializable()]
    public class TableArc
    {
        public string from { get; set; }
        public string to { get; set; }
        public string axis { get; set; }
        public double order { get; set; }
    }

    /// <summary>
    /// A definition-node-subtree arc: from a node to one of its child nodes.
    /// </summary>
    [Serializable()]
    public class DefinationSubTreeArc
    {
        public string from { get; set; }
        public string to { get; set; }
        public double order { get; set; }
    }

    /// <summary>
    /// A table:breakdown resource: its xlink label and id.
    /// </summary>
    [Serializable()]
    public class Breakdown
    {
        public string Label { get; set; }
        public string Id { get; set; }
    }

    /// <summary>
    /// A table:ruleNode: its untagged concept and explicit dimension rules, its tagged rule
    /// sets and its tag selector. nodeLabel and LeafCount are filled by the caller that lays
    /// the node out.
    /// </summary>
    [Serializable()]
    public class Rulenode
    {
        public string XLinkLabel { get; set; }
        public string id { get; set; }
        public bool Abstract { get; set; }
        public string TagSelector { get; set; }
        public InstanceElement PrimaryElement { get; set; }
        public List<ExplicitMember> DomainElement { get; set; }
        public List<CellWiseElements> RuleSet { get; set; }
        public string nodeLabel { get; set; }
        public int LeafCount { get; set; }

        public Rulenode()
        {
            DomainElement = new List<ExplicitMember>();
            RuleSet = new List<CellWiseElements>();
        }
    }

    /// <summary>
    /// One rule set of a rule node (Id is its tag): the concept and the dimension members of a
    /// cell whose other axis selects that tag. A rule the set does not give comes from the
    /// node's own untagged rules.
    /// </summary>
    [Serializable()]
    public class CellWiseElements
    {
        public string Id { get; set; }
        public Rulenode XRuleNode { get; set; }
        public InstanceElement primElement { get; set; }
        public List<ExplicitMember> DomainElement { get; set; }

        public CellWiseElements() { DomainElement = new List<ExplicitMember>(); }
    }

    /// <summary>
    /// A table:aspectNode; TypedDimension holds the dimension of its dimension aspect
    /// (namespace in DimensionNs, local name in Dimension).
    /// </summary>
    [Serializable()]
    public class AspectNode
    {
        public string XLinkLabel { get; set; }
        public string id { get; set; }
        public ExplicitMember TypedDimension { get; set; }
    }

    /// <summary>
    /// Tables shown together on one sheet.
    /// </summary>
    [Serializable()]
    public class TableSet
    {
        public string TableSetLabel { get; set; }
        public List<TableLayout> ListOfTablesInSheet { get; set; }

        public TableSet() { ListOfTablesInSheet = new List<TableLayout>(); }
    }

    /// <summary>
    /// A table of a table set: the table's label and the header shown above it.
    /// </summary>
    [Serializable()]
    public class TableLayout
    {
        public string TableLabel { get; set; }
        public string TableHeader { get; set; }
    }
}
