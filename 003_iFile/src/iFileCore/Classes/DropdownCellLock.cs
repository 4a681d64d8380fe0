using System.Collections.Generic;

namespace iFile.iFileCore.Classes
{
    /// <summary>
    /// Class to store the locks related to the cells and the impact on the other cells
    /// </summary>
    public class DropdownCellLock
    {
        /// <summary>
        /// Sheetname of the Statement
        /// </summary>
        public string SheetName { get; set; }
        /// <summary>
        /// Header ID of the layout
        /// </summary>
        public string LayoutID { get; set; }
        /// <summary>
        /// primary element of the cell where this dropdown value is added
        /// </summary>
        public string PrimaryElement { get; set; }
        /// <summary>
        /// the dimension domain of the cell where this dropdown value is added
        /// </summary>
        public string DimensionDomain { get; set; }
        /// <summary>
        /// the custom dropdown value which is needed as the lock
        /// </summary>
        public string Value { get; set; }
        /// <summary>
        /// to know what kind of impact will this created on the other cells.
        /// </summary>
        public string CheckType { get; set; }
        /// <summary>
        /// to know whether the filter should be reset or no when the dropdown is changed in any combination
        /// </summary>
        public bool ToReset { get; set; }
        /// <summary>
        /// Part of the filter which can't be reset
        /// </summary>
        public bool ToResetValue { get; set; }
        /// <summary>
        /// Other cell combinations which should be considered as the impact.
        /// </summary>
        public List<DropdownCellLock> ChildCellLocks { get; set; }

        /// <summary>
        /// New locks start with both reset flags true, so a lock resets unless a caller clears
        /// them.
        /// </summary>
        public DropdownCellLock()
        {
            this.ToReset = true;
            this.ToResetValue = true;
        }
        /// <summary>
        /// Copy constructor
        /// </summary>
        /// <param name="ddl"></param>
        public DropdownCellLock(DropdownCellLock ddl)
        {
            this.SheetName = ddl.SheetName;
            this.LayoutID = ddl.LayoutID;
            this.PrimaryElement = ddl.PrimaryElement;
            this.DimensionDomain = ddl.DimensionDomain;
            this.Value = ddl.Value;
            this.CheckType = ddl.CheckType;
            this.ToReset = ddl.ToReset;
            this.ToResetValue = ddl.ToResetValue;
            // A null child list stays null in the copy rather than becoming empty, so "no
            // children" stays distinguishable from an empty list.
            if (ddl.ChildCellLocks != null)
            {
                this.ChildCellLocks = new List<DropdownCellLock>();
                // The child locks must form a tree; a lock reachable from its own children would
                // recurse until the stack overflows.
                foreach(DropdownCellLock child in ddl.ChildCellLocks)
                {
                    // Each child is copied through this constructor, so the whole tree is
                    // deep-copied and list changes on the copy do not reach the source.
                    this.ChildCellLocks.Add(new DropdownCellLock(child));
                }
            }
        }
    }
}
