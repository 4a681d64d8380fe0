/*
 * Records one worksheet cell's formula: the sheet, the cell address text, its numeric row and
 * column, and the formula string.
 */
using System;

namespace iFile.iFileCore.Classes
{
    public class ExcelFormulaDetails
    {
        #region PROPERTIES
        public String CellAddress { get; set; }
        public Int32 CellRowNo { get; set; }
        public Int32 CellColNo { get; set; }
        public String FormulaString { get; set; }
        public String SheetName { get; set; }
        #endregion PROPERTIES
    }
}
