/*
 * Describes a rectangular area on a sheet, bounded by start and end rows and columns, together
 * with a layout id and the formula cells in it.
 */
using System;
using System.Collections.Generic;

namespace iFile.iFileCore.Classes
{
    public class ExcelFormulaTable
    {
        #region PROPERTIES
        public String SheetName { get; set; }
        public String LayoutID { get; set; }
        public Int32 TableRowStart { get; set; }
        public Int32 TableColStart { get; set; }
        public Int32 TableRowEnd { get; set; }
        public Int32 TableColEnd { get; set; }
        public List<ExcelFormulaDetails> lstFormulaDetls { get; set; }
        #endregion PROPERTIES
        /// <summary>
        /// Starts the formula list empty, so details can be added without a null check.
        /// </summary>
        public ExcelFormulaTable()
        {
            lstFormulaDetls = new List<ExcelFormulaDetails>();
        }
    }
}
