using System;
using System.Collections.Generic;

namespace ZenvaNia.Classes
{
    /// <summary>
    /// Marked serializable so relations can be stored or copied by binary serialization, and all
    /// fields serialize with it.
    /// </summary>
    [Serializable]
    public class FormulaRelation
    {
        // cell reference of the current cell containing formula
        string parentCell;
        /// <summary>
        /// Gets or sets the parent cell.
        /// </summary>
        /// <value>The parent cell.</value>
        public string ParentCell
        {
            get { return parentCell; }
            set { parentCell = value; }
        }
        // layout name of the parent cell
        string layoutName;
        /// <summary>
        /// Gets or sets the name of the layout.
        /// </summary>
        /// <value>The name of the layout.</value>
        public string LayoutName
        {
            get { return layoutName; }
            set { layoutName = value; }
        }
        // sheet name of the parent cell
        string sheetName;
        /// <summary>
        /// Gets or sets the name of the sheet.
        /// </summary>
        /// <value>The name of the sheet.</value>
        public string SheetName
        {
            get { return sheetName; }
            set { sheetName = value; }
        }
        // stores the list of children for a parent cell
        List<string> children;
        /// <summary>
        /// Gets or sets the children.
        /// </summary>
        /// <value>The children.</value>
        public List<string> Children
        {
            get { return children; }
            set { children = value; }
        }

        /// <summary>
        /// Children starts as an empty list so callers can add to it without checking for null. The
        /// setter can still replace it with null.
        /// </summary>
        public FormulaRelation()
        {
            Children = new List<string>();
        }
    }
}
