/*
 * Collects the worksheet row numbers inside a layout's table area that hold reported values. When
 * a #PRIM# placeholder exists, each table row is scanned left to right. The first non-empty cell
 * that is not a locked formula showing "0" makes that row qualify. In the vertical layout, the
 * primary column's indent levels are then walked upward to add the enclosing heading rows as well.
 * Without #PRIM#, a #TUPLE# placeholder makes every non-empty, non-"0" cell add its row, and with
 * neither placeholder the list comes back empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using iFileCore = iFile.iFileCore;
using MSXL2 = Microsoft.Office.Interop.Excel;
using System.Xml.Serialization;
using iFile.iFileCore.Classes;

namespace iFile.iFileCustom.Utility
{
    public partial class ActionReportGenerator
    {
        #region --- Custom function ---
        /// <summary>
        /// To get primary cell list for HRO Product
        /// </summary>
        public static List<int> GetPrimaryCellListForHRO(iFile.iFileCore.Classes.LayoutDetails lytDet, MSXL2.Worksheet currWs)
        {
            // Row numbers are kept in the order found. In the vertical case, heading rows are
            // added after the row that revealed them, so the list is not sorted.
            List<int> arrTab = new List<int>();

            string wsName = currWs.Name;
            iFile.iFileCore.Classes.Placeholder primTab = lytDet.GetPrecedencePlaceholder("#PRIM#");
            if (primTab != null)
            {
                // The orientation of the primary placeholder chooses between the two scans below.
                if (lytDet.IsPlaceholderVertical(primTab))
                {    // vertical
                    for (int rw = lytDet.TablePlaceholder.StartRow; rw <= lytDet.TablePlaceholder.EndRow; rw++)
                    {
                        int startCol = lytDet.TablePlaceholder.StartCol.Asc();
                        int endCol = lytDet.TablePlaceholder.EndCol.Asc();

                        int currRw = rw;
                        int maxIndent = 0;

                        for (int cl = startCol; cl <= endCol; cl++)
                        {
                            // The address is the column text followed by the row number, so column
                            // C and row 12 give "C12".
                            MSXL2.Range cl_obj = (MSXL2.Range)currWs.get_Range(cl.Chr() + "" + rw + "");
                            string cl_val = (string)Convert.ToString(cl_obj.Value2);
                            if (!string.IsNullOrEmpty(cl_val))
                            {
                                string cl_Form = string.Empty;

                                // If reading the formula throws, cl_Form stays empty and the cell
                                // is treated as a plain value, so it qualifies.
                                try
                                {
                                    cl_Form = (string)cl_obj.Formula.ToString();
                                }
                                catch { }
                                // A row qualifies unless the cell holds a locked formula that
                                // displays exactly "0" (a total with nothing reported under it).
                                if (!(cl_Form.StartsWith("=") && (bool)Convert.ToBoolean(cl_obj.Locked) && cl_val == "0"))
                                {
                                    arrTab.Add(rw);

                                    MSXL2.Range primCell = currWs.get_Range(primTab.StartCol + "" + rw + "");
                                    // A starred label with a positive indent counts one level
                                    // deeper, so "*Total" at indent 1 is treated as indent 2. At
                                    // indent 0 the star is ignored.
                                    maxIndent = (int)primCell.IndentLevel;
                                    if (maxIndent > 0)
                                    {
                                        if (primCell.Value2.ToString().StartsWith("*")) maxIndent++;
                                    }

                                    // Walks up to the table's first row, keeping the smallest
                                    // indent seen so far. Each row that lowers it is an enclosing
                                    // heading and is added once. For example, with rows 10, 11 and
                                    // 12 at indents 0, 1 and 2, row 12 qualifying adds 12, then 11
                                    // (minimum 1), then 10 (minimum 0).
                                    int cellIndex = rw - 1;
                                    while (cellIndex >= lytDet.TablePlaceholder.StartRow)
                                    {
                                        MSXL2.Range prevCell = (MSXL2.Range)currWs.get_Range(primCell.Column.Chr() + "" + cellIndex + "");
                                        int currIndent = (int)prevCell.IndentLevel;
                                        if (currIndent > 0)
                                        {
                                            if (Convert.ToString(prevCell.Value2).StartsWith("*")) currIndent++;
                                        }
                                        if (currIndent < maxIndent)
                                        {
                                            maxIndent = currIndent;
                                            if (!arrTab.Contains(cellIndex)) arrTab.Add(cellIndex);
                                        }
                                        cellIndex--;
                                    }
                                    // Leaves the column scan after the first qualifying cell, so
                                    // each row and its headings are processed only once.
                                    break;
                                }
                            }
                        }
                    }
                }
                else
                {       // horizontal

                    // Despite the loop names, cl runs over table rows and rw over column numbers.
                    // Only the row is recorded, and the Contains check keeps it from being added
                    // twice.
                    for (int cl = lytDet.TablePlaceholder.StartRow; cl <= lytDet.TablePlaceholder.EndRow; cl++)
                    {
                        int startCol = lytDet.TablePlaceholder.StartCol.Asc();
                        int endCol = lytDet.TablePlaceholder.EndCol.Asc();

                        for (int rw = startCol; rw <= endCol; rw++)
                        {
                            MSXL2.Range rw_obj = (MSXL2.Range)currWs.get_Range(rw.Chr() + "" + cl + "");
                            string val = (string)Convert.ToString(rw_obj.Value2);
                            if (!string.IsNullOrEmpty(val))
                            {
                                string rw_Form = string.Empty;

                                try
                                {
                                    rw_Form = (string)rw_obj.Formula.ToString();
                                }
                                catch { }
                                if (!(rw_Form.StartsWith("=") && (bool)Convert.ToBoolean(rw_obj.Locked) && val == "0"))
                                {
                                    if (!arrTab.Contains(cl)) arrTab.Add(cl);
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                iFile.iFileCore.Classes.Placeholder tupleTab = lytDet.GetPrecedencePlaceholder("#TUPLE#");
                if (tupleTab != null)
                {
                    // Every row and column of the table is scanned, last ones included, as in the
                    // primary cases above.
                    for (int rw = lytDet.TablePlaceholder.StartRow; rw <= lytDet.TablePlaceholder.EndRow; rw++)
                    {
                        for (int cl = lytDet.TablePlaceholder.StartCol.Asc(); cl <= lytDet.TablePlaceholder.EndCol.Asc(); cl++)
                        {
                            MSXL2.Range cl_obj = (MSXL2.Range)currWs.get_Range(cl.Chr() + "" + rw + "");
                            string cl_val = (string)Convert.ToString(cl_obj.Value2);
                            // Here a "0" excludes the cell whatever its formula or lock. Each
                            // qualifying cell adds its row, so a row can appear once per such
                            // cell.
                            if (!string.IsNullOrEmpty(cl_val) && cl_val != "0")
                            {
                                arrTab.Add(rw);
                            }
                        }
                    }
                }
            }

            return arrTab;
        }
        #endregion
    }
}
