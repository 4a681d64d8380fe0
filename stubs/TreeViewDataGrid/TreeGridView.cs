// Stand-in for TreeViewDataGrid's TreeGridView, TreeGridNode, TreeGridCell and TreeGridColumn (TreeViewDataGrid.dll):
// a DataGridView whose rows form a tree. Every node is a row of the grid; the rows of collapsed nodes'
// children are hidden. The tree column's cells are indented by level and show a +/- box.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace TreeViewDataGrid
{
    /// <summary>
    /// TreeGridNodeCollection.Add puts each new node straight into the grid's Rows: after the last
    /// row of its collection's subtree, after its parent when it is the first child, or at the end
    /// when it is the first top-level node. A new node starts visible only when its parent is
    /// expanded and visible. Expand and Collapse go through Show. Collapsing hides all descendants,
    /// while expanding shows each child and, below it, only the subtrees of expanded nodes.
    /// TreeGridCell indents its text 16 pixels a level, draws the +/- box in the last 16 pixels of
    /// the indent, and toggles the node on a click there.
    /// </summary>
    public class TreeGridView : DataGridView
    {
        private readonly TreeGridNodeCollection nodes;

        public TreeGridView()
        {
            nodes = new TreeGridNodeCollection(this, null);
            AllowUserToAddRows = false;
        }

        /// <summary>The top-level nodes.</summary>
        public TreeGridNodeCollection Nodes
        {
            get { return nodes; }
        }
    }

    public class TreeGridColumn : DataGridViewTextBoxColumn
    {
        public TreeGridColumn()
        {
            CellTemplate = new TreeGridCell();
        }
    }

    public class TreeGridNode : DataGridViewRow
    {
        internal TreeGridView Grid;
        internal TreeGridNode ParentNode;
        private TreeGridNodeCollection nodes;
        private bool expanded;

        public TreeGridNodeCollection Nodes
        {
            get { return nodes ?? (nodes = new TreeGridNodeCollection(Grid, this)); }
        }

        /// <summary>Depth of the node: 1 for a top-level node.</summary>
        public int Level
        {
            get { return ParentNode == null ? 1 : ParentNode.Level + 1; }
        }

        public bool IsExpanded
        {
            get { return expanded; }
        }

        /// <summary>Shows the rows of the children, and of their children where those are expanded.</summary>
        public bool Expand()
        {
            expanded = true;
            if (nodes != null)
                foreach (var child in nodes.List)
                    child.Show(true);
            Grid?.InvalidateRow(Index);
            return true;
        }

        public bool Collapse()
        {
            expanded = false;
            if (nodes != null)
                foreach (var child in nodes.List)
                    child.Show(false);
            Grid?.InvalidateRow(Index);
            return true;
        }

        private void Show(bool visible)
        {
            Visible = visible;
            if (nodes != null)
                foreach (var child in nodes.List)
                    child.Show(visible && expanded);
        }

        /// <summary>The last row of this node's subtree.</summary>
        internal TreeGridNode LastDescendant
        {
            get { return nodes == null || nodes.List.Count == 0 ? this : nodes.List[nodes.List.Count - 1].LastDescendant; }
        }
    }

    public class TreeGridNodeCollection : IEnumerable
    {
        private readonly TreeGridView grid;
        private readonly TreeGridNode parent;
        internal readonly List<TreeGridNode> List = new List<TreeGridNode>();

        internal TreeGridNodeCollection(TreeGridView grid, TreeGridNode parent)
        {
            this.grid = grid;
            this.parent = parent;
        }

        public int Count
        {
            get { return List.Count; }
        }

        public TreeGridNode this[int index]
        {
            get { return List[index]; }
        }

        /// <summary>Adds a node with the given cell values after the last node of this collection's subtree.</summary>
        public TreeGridNode Add(params object[] values)
        {
            var node = new TreeGridNode { Grid = grid, ParentNode = parent };
            node.CreateCells(grid, values);
            int index;
            if (List.Count > 0) index = List[List.Count - 1].LastDescendant.Index + 1;
            else if (parent != null) index = parent.Index + 1;
            else index = grid.Rows.Count;
            List.Add(node);
            grid.Rows.Insert(index, node);
            node.Visible = parent == null || (parent.IsExpanded && parent.Visible);
            return node;
        }

        public IEnumerator GetEnumerator()
        {
            return List.GetEnumerator();
        }
    }

    public class TreeGridCell : DataGridViewTextBoxCell
    {
        private const int IndentWidth = 16;

        /// <summary>The node whose row holds the cell.</summary>
        public TreeGridNode OwningNode
        {
            get { return OwningRow as TreeGridNode; }
        }

        public int Level
        {
            get { return OwningNode == null ? 0 : OwningNode.Level; }
        }

        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex,
            DataGridViewElementStates cellState, object value, object formattedValue, string errorText,
            DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            int indent = Level * IndentWidth;
            cellStyle.Padding = new Padding(indent, cellStyle.Padding.Top, cellStyle.Padding.Right, cellStyle.Padding.Bottom);
            base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts);
            var node = OwningNode;
            if (node != null && node.Nodes.Count > 0)
            {
                var box = new Rectangle(cellBounds.X + indent - IndentWidth + 3, cellBounds.Y + cellBounds.Height / 2 - 4, 8, 8);
                graphics.DrawRectangle(Pens.Gray, box);
                graphics.DrawLine(Pens.Black, box.Left + 2, box.Top + 4, box.Right - 2, box.Top + 4);
                if (!node.IsExpanded)
                    graphics.DrawLine(Pens.Black, box.Left + 4, box.Top + 2, box.Left + 4, box.Bottom - 2);
            }
        }

        /// <summary>A click on the +/- box opens or closes the node.</summary>
        protected override void OnMouseDown(DataGridViewCellMouseEventArgs e)
        {
            base.OnMouseDown(e);
            var node = OwningNode;
            if (node == null || node.Nodes.Count == 0) return;
            int indent = Level * IndentWidth;
            if (e.X >= indent - IndentWidth && e.X < indent)
            {
                if (node.IsExpanded) node.Collapse();
                else node.Expand();
            }
        }
    }
}
