/*
 * Writes a start date and an end date into each column of a layout's table span on a worksheet,
 * using rows found from the layout's top placeholders. Every column except colNm gets the start
 * date in the "#STDT#" row and the end date in the row below, but only where both cells already
 * show text. When a "#STDTENDTDATE#" row exists, a combined value from GetCombineDateFormula is
 * also written into that row.
 */
using System;
using System.Linq;
using Microsoft.Office.Interop.Excel;

using System.Windows.Forms;
namespace iFile.iFileCore.Classes
{
    partial class CustomDateEditor
    {
        public bool EditDatesInLayoutForColumns(string StDate, string EndDate,Worksheet currWs, LayoutDetails lytDet, string colNm, bool IsFormula)
        {
            try
            {
                // Zero means no "#STDT#" placeholder was found, and the method then returns true
                // without touching the sheet.
                int rowNo = 0;
                foreach (Placeholder pc in lytDet.TopPlaceholders())
                {
                    if (pc.PlaceholderId == "#STDT#")
                    {
                        rowNo = pc.StartRow;
                        break;
                    }
                }
                // This stays zero when no combined-date placeholder exists, and that skips the
                // combined write below.
                int combRow = 0;
                foreach (Placeholder pc in lytDet.TopPlaceholders())
                {
                    if (pc.PlaceholderId == "#STDTENDTDATE#")
                    {
                        combRow = pc.StartRow;
                        break;
                    }
                }
                if (rowNo == 0)
                    return true;
                // Columns are walked as character codes from the table's start column to its end
                // column, and Chr turns each code back into the column part of a cell address; for
                // example, start "B" and end "D" visit B, C and D.
                for (int asciiCode = iFileCore.Classes.ExtensionMethods.Asc(lytDet.TablePlaceholder.StartCol); asciiCode <= iFileCore.Classes.ExtensionMethods.Asc(lytDet.TablePlaceholder.EndCol); asciiCode++)
                {
                    // The column named by colNm is left unchanged.
                    if (iFileCore.Classes.ExtensionMethods.Chr(asciiCode) == colNm)
                        continue;
                    {
                        Range range = (Range)currWs.Range[iFileCore.Classes.ExtensionMethods.Chr((int)asciiCode) + rowNo];
                        Range dtRange = (Range)currWs.Range[iFileCore.Classes.ExtensionMethods.Chr((int)asciiCode) + (rowNo + 1)];

                        string sheetNm = currWs.Name;
                        // A column is overwritten only when both its start and end cells already
                        // show text, so blank columns stay blank.
                        if (!string.IsNullOrEmpty(Convert.ToString(range.Text)))
                        {
                            if (!string.IsNullOrEmpty(Convert.ToString(dtRange.Text)))
                            {
                                // When IsFormula is set, both cells get General format before the
                                // write; after the write, both are set to text format "@".
                                if (IsFormula)
                                {
                                    range.NumberFormat = "General";
                                    dtRange.NumberFormat = "General";
                                }

                                range.Value2 = StDate;
                                dtRange.Value2 = EndDate;
                                range.NumberFormat = "@";
                                dtRange.NumberFormat = "@";

                                if (combRow != 0)
                                {
                                    // The cells' displayed text is read back and passed, with the
                                    // start cell and sheet name, to GetCombineDateFormula; a null
                                    // result skips the combined row.
                                    string strDt = Convert.ToString(Convert.ToString(range.Text));
                                    string endDt = Convert.ToString(Convert.ToString(dtRange.Text));

                                    bool isF = false;

                                    string combDate = GetCombineDateFormula(strDt, endDt, range, currWs.Name, out isF);

                                    if (combDate != null)
                                    {
                                        Range combRange = (Range)currWs.Range[iFileCore.Classes.ExtensionMethods.Chr((int)asciiCode) + combRow];
                                        // A combined value that contains "=" gets General format
                                        // before it is written.
                                        if (combDate.Contains("="))
                                        {
                                            combRange.NumberFormat = "General";
                                        }
                                        combRange.Value2 = combDate;
                                        combRange.NumberFormat = "@";
                                        // A fixed row height is set first, then AutoFit resizes
                                        // the whole row to fit its content.
                                        combRange.RowHeight = 19.5;
                                        combRange.EntireRow.AutoFit();
                                        combRange = null;
                                    }

                                }

                            }
                        }
                        range = null;
                        dtRange = null;

                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            // The method returns true whether or not any cell was written, so errors reach the
            // caller as exceptions, not through the return value.
            return true;

        }
    }
}
