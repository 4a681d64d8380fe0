/*
 * Helpers for annexure worksheets through Excel interop. One clears a range's diagonal borders and
 * unlocks it unless its fill matches a kept format. One reports whether a single cell counts as
 * locked. One selects a cell and asks the toolbox and the workbook for its dropdown values. A
 * separate class holds source and destination sheet, primary and dimension names for a custom
 * formula link, and has no behaviour of its own.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web.UI;
using System.Windows.Forms;
using iFile.iFileCore.Classes;
using iFile.iFileCore.UI.UserControls;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Excel;
using Microsoft.VisualBasic;

namespace iFile.iFileCore.Classes
{
    internal partial class CommonData
    {
        /// <summary>
        /// Sets the Annexture Sheet(Sheet and Statement configured) range unlocked
        /// </summary>
        /// <param name="rng">Range to unlocked</param>
        public static void AnnextureUnLockRange(Range rng)
        {
            // Both diagonal borders are cleared before the fill check, so any diagonal marking is
            // removed even from cells whose Locked state is kept.
            rng.Borders[XlBordersIndex.xlDiagonalDown].LineStyle = XlLineStyle.xlLineStyleNone;
            rng.Borders[XlBordersIndex.xlDiagonalUp].LineStyle = XlLineStyle.xlLineStyleNone;

            // The empty branch leaves Locked unchanged for a light horizontal pattern with pattern
            // colour index 15 over colour index 36, or for either GenerateFormat date colour;
            // every other fill gets unlocked.
            if (((XlPattern)rng.Interior.Pattern == XlPattern.xlPatternLightHorizontal && 
                (Int32)rng.Interior.PatternColorIndex == 15 && 
                (Int32)rng.Interior.ColorIndex == 36) || 
                (Int32)rng.Interior.ColorIndex == GenerateFormat.DateAltColor || 
                (Int32)rng.Interior.ColorIndex == GenerateFormat.DateCellBgColor)
            {

            }
            else
            {
                rng.Locked = false;
            }
        }

        public static bool IsAnnextureCellLocked(string col, int row, ref Worksheet ws)
        {
            // For example, col "B" and row 5 build the address "B5".
            Range rg = ws.Range[col + row];
            // date cell is having attribute Locked true and i want to lock it.
            if ((XlLineStyle)rg.Borders[XlBordersIndex.xlDiagonalDown].LineStyle == XlLineStyle.xlDot &&
                (XlLineStyle)rg.Borders[XlBordersIndex.xlDiagonalDown].LineStyle == XlLineStyle.xlDot &&
                (bool)rg.Locked == false)
                return false;
            else
                return true;
        }

        /// <summary>
        /// Gets the dropdown list available for the active cell.
        /// Also gets the selected value if the listbuox is open.
        /// </summary>
        /// <param name="actCol">Name of column.</param>
        /// <param name="actRow">Index of row.</param>
        /// <param name="actWs">Active worksheet.</param>
        /// <returns> the list of values in the combobox</returns>
        public static List<string> getDrodpdownValues(string actCol, int actRow, ref Worksheet actWs)
        {
            Placeholder ph = null;
            LayoutDetails lyt = null;
            List<string> lstValues = null;

            Range actCell = actWs.Range[actCol + actRow];
            // Selecting first makes the application's ActiveCell this cell, and the workbook
            // lookup below reads ActiveCell rather than actCell.
            actCell.Select();

            // actCol and actRow go by reference, so the toolbox lookup may change them; if it
            // finds no placeholder and layout, the method returns null rather than an empty list.
            if (UI.UserControls.Toolbox.GetPlaceholderLayoutForActiveCell(ref actCol, ref actRow, ref ph, ref lyt))
            {
                Range actRng = actWs.Application.ActiveCell;
                bool isListOpen = false;
                // isListOpen is filled by the call but is not passed back to the caller.
                lstValues = _WORKBOOK.ThisWorkbook_DropdownListValues(actWs, actRng, ph, lyt, ref isListOpen);
            }
            return lstValues;
        }

    }

    /// <summary>
    /// Holds the names for both sides of a custom formula link, plus type and dependent strings;
    /// each property reads and writes its backing field directly, so every value starts as null.
    /// </summary>
    public class CustomFormulaSheet
    {
        string _SourceSheet;
        string _SourcePrimary;
        string _SourceDimension;
        string _DestinationSheet;
        string _DestinationPrimary;
        string _DestinationDimension;
        string _type;
        string _Dependent;

        public string SourceSheet
        {
            get { return _SourceSheet; }
            set { _SourceSheet = value; }
        }
        public string SourcePrimary
        {
            get { return _SourcePrimary; }
            set { _SourcePrimary = value; }
        }
        public string SourceDimension
        {
            get { return _SourceDimension; }
            set { _SourceDimension = value; }
        }
        public string DestinationSheet
        {
            get { return _DestinationSheet; }
            set { _DestinationSheet = value; }
        }
        public string DestinationPrimary
        {
            get { return _DestinationPrimary; }
            set { _DestinationPrimary = value; }
        }
        public string DestinationDimension
        {
            get { return _DestinationDimension; }
            set { _DestinationDimension = value; }
        }
        public string type
        {
            get { return _type; }
            set { _type = value; }
        }
        public string Dependent
        {
            get { return _Dependent; }
            set { _Dependent = value; }
        }
    }
}
