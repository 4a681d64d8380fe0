/*
 * Data holders for data validation. SheetdetailForDataValidation names a sheet and a layout,
 * carries the IsCell and IsPossitive flags and holds a list of cells, and each
 * CellDetailForDataValidation identifies a cell by its left and top labels. The constructor fills
 * celldetails with an empty list, so it is null only if a caller assigns null.
 */
using System.Collections.Generic;

namespace ZenvaNia.Classes
{
    public class SheetdetailForDataValidation
    {
        private string sheetName;
        private string layoutName;
        private bool isCell;
        private bool isPossitive;
        private List<CellDetailForDataValidation> celllist;

        public string SheetName
        {
            get { return sheetName; }
            set { sheetName = value; }
        }

        public string LayoutName
        {
            get { return layoutName; }
            set { layoutName = value; }
        }

        public bool IsCell
        {
            get { return isCell; }
            set { isCell = value; }
        }

        public bool IsPossitive
        {
            get { return isPossitive; }
            set { isPossitive = value; }
        }

        public List<CellDetailForDataValidation> celldetails
        {
            get { return celllist; }
            set { celllist = value; }
        }

        public SheetdetailForDataValidation()
        {
            celldetails = new List<CellDetailForDataValidation>();
        }
    }

    public class CellDetailForDataValidation
    {
        private string leftLabel;
        private string topLabel;

        /// <summary>
        /// The labels are plain strings with no checks, and either one may be null.
        /// </summary>
        public string LeftLabel
        {
            get { return leftLabel;}
            set { leftLabel = value;}
        }

        public string TopLabel
        {
            get { return topLabel;}
            set { topLabel = value;}
        }
    }
}
