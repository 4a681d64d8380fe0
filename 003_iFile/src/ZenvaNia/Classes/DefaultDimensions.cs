/*
 * Defines plain data holders. SheetRowsColumnsToHide names a sheet and a layout and carries an
 * IsCell flag and a list of ShowHideCell entries; each ShowHideCell pairs a left label with a top
 * label.
 */
using System.Collections.Generic;

namespace ZenvaNia.Classes
{
    public class SheetRowsColumnsToHide
    {

        string sheetname;
        string layoutname;
        /// <summary>
        /// Starts as false until a caller sets IsCell.
        /// </summary>
        bool isCell = false;
        List<ShowHideCell> showHideCellList;
        public string Sheetname
        {
            get
            {
                return sheetname;
            }
            set
            {
                sheetname = value;
            }
        }
        public string Layoutname
        {
            get
            {
                return layoutname;
            }
            set
            {
                layoutname = value;
            }
        }
        public bool IsCell
        {
            get
            {
                return isCell;
            }
            set
            {
                isCell = value;
            }
        }
        public List<ShowHideCell> lstShowHideCell
        {
            get
            {
                return showHideCellList;
            }
            set
            {
                showHideCellList = value;
            }
        }

        /// <summary>
        /// The list is created empty here, so callers can add ShowHideCell entries without checking
        /// for null.
        /// </summary>
        public SheetRowsColumnsToHide()
        {
          lstShowHideCell =new List<ShowHideCell>();
        }
    }

    /// <summary>
    /// Both labels are plain strings that stay null until assigned; nothing here checks or matches
    /// them.
    /// </summary>
    public class ShowHideCell
    {
        string leftlabel;
        string toplabel;
        public string LeftLabel
        {
            get
            {
                return leftlabel;
            }
            set
            {
                leftlabel = value;
            }
        }
        public string TopLabel
        {
            get
            {
                return toplabel;
            }
            set
            {
                toplabel = value;
            }
        }
    }
}
