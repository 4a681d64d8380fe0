/*
 * Reshapes the tables of an open Excel workbook in place. It adds or removes restated-period
 * columns and consolidated/standalone columns, depending on the global flags
 * CommonData._IsRestated and CommonData._NatureofReport. The two entry points unlock every sheet,
 * walk each layout of each sheet that has a sheet ID, call the add or remove helpers, and relock
 * afterwards. Each table column's top domain row holds a delimited list with one position per
 * dimension; the helpers replace the entry at the position the layout reports and write a visible
 * label row above the dates. Inserts and deletions move cells, so layouts are re-read from the
 * sheet after almost every change, and the current layout is found again by its table's top-left
 * cell.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Configuration;
using Microsoft.Office.Interop.Excel;
using System.IO;
using System.Linq;
using iFile.Classes;
using iFile.XML;
using iFile.AutoGenerate;
using iFile.Project;
using Placeholder = iFile.iFileCore.Classes.Placeholder;

namespace iFile.Package
{
    /// <summary>
    /// All members are static, so the class is never instantiated; worksheets are passed by ref and
    /// layouts are re-read from the sheet rather than cached between steps.
    /// </summary>
    class GenerateTemplate
    {
        public static List<string> selsheet = null;
        /// <summary>
        /// This will Generate Selected sheets...
        /// </summary>
        /// <param name="toAddSheets"></param>
        public static void GenerateSelectedTemplate(List<string> toAddSheets)
        {
            // Resolves the requested sheet names to their SheetTablesSheet definitions and hands
            // the whole list to a single GenerateSheet.Create call.
            List<SheetTablesSheet> sheetXmls = SheetTables.GetSheetXmlForSheets(toAddSheets);
            GenerateSheet gs = new GenerateSheet();
            gs.Create(sheetXmls);
        }
        /// <summary>
        /// This will generate the restated columns in the existing sheet
        /// </summary>
        public static void GenerateRestatedColumns()
        {
            // Every sheet is unlocked first because the loop below inserts placeholders, writes
            // cells and deletes ranges; the matching LockAllSheets call ends the method.
            Startup sheetProtect = new Startup();
            sheetProtect.UnlockAllSheets("");

            // Only sheets whose SheetDetails carry a non-empty SheetID are processed; all others
            // are skipped untouched.
            foreach (Worksheet currws in CommonData._WORKBOOK.Sheets)
            {
                SheetDetails sDetails = new SheetDetails(currws.Name);

                if (sDetails.SheetID == null || sDetails.SheetID == "")
                    continue;
                else
                {
                    // In restated mode only default sheets gain restated columns; when the flag is
                    // off, every sheet with an ID goes through the removal branch instead.
                    if (CommonData._IsRestated && !SheetEditorBL.IsDefaultSheet(currws.Name))
                        continue;

                    // The sheet is fetched again by name as a Worksheet so it can be passed by ref
                    // to the helpers below.
                    Worksheet ws = CommonData._WORKBOOK.Sheets[currws.Name] as Worksheet;
                    LayoutEditorBL layoutEditorBL = new LayoutEditorBL();
                    List<LayoutDetails> lytList = layoutEditorBL.GetLayoutDetailsFromSheet(ws.Name, true);

                    // lytList is reassigned inside the loop after each change, so both the loop
                    // bound and lytList[i] on the next pass come from the refreshed list.
                    for (int i = 0; i < lytList.Count; i++)
                    {
                        LayoutDetails lyt = lytList[i];

                        // The four period bounds are formatted as text in one fixed pattern so
                        // every helper receives the same representation; GetDatePlaceholdercount,
                        // for one, matches such strings against cell text by exact string
                        // equality.
                        string endDate = GetPlaceholderValue.GlobalPreviousEndDate().ToString("dd/MM/yyyy");
                        string stDate = GetPlaceholderValue.GlobalPreviousStartDate().ToString("dd/MM/yyyy");

                        string pendDate = GetPlaceholderValue.GlobalPreviousToPreviousEndDate().ToString("dd/MM/yyyy");
                        string pstDate = GetPlaceholderValue.GlobalPreviousToPreviousStartDate().ToString("dd/MM/yyyy");

                        if (CommonData._IsRestated)
                        {
                            string strcol = "", currentdtstr = "";
                            // Restated columns are added only when no table column yet carries the
                            // restated marker, so running this again on an already restated layout
                            // adds nothing.
                            if (!IsRestatedPlaceholderPresentInLayout(lyt, ref ws, ref strcol))
                            {
                                //currentdtstr is the string that will give you the Sheet's Current Date Column symbol.. eg: E for 31 March 09
                                if (!CustomDate.GetDatePlaceholderDetails(ref ws, lyt, stDate, endDate, ref strcol, ref currentdtstr))
                                {
                                    string stformula = GetPlaceholderValue.GlobalDateFormula("Previous StartDate");
                                    string enformula = GetPlaceholderValue.GlobalDateFormula("Previous EndDate");
                                    // No column shows the previous period yet, so AddRestatedDate
                                    // builds date columns for it and, with true, also marks them
                                    // restated; when matching columns already exist, the else
                                    // branch only marks them.
                                    AddRestatedDate(lyt, ref ws, stDate, endDate, true, ref lytList);
                                }
                                else
                                    AddRestatedDomain(lyt, ref ws, stDate, endDate);

                                // The sheet has changed, so the layouts are re-read and this
                                // layout is located again by its table's top-left cell before the
                                // second period is handled.
                                lytList = layoutEditorBL.GetLayoutDetailsFromSheet(currws.Name, true);
                                lyt = layoutEditorBL.GetLayoutForCell(lyt.TablePlaceholder.StartCol, lyt.TablePlaceholder.StartRow, ref lytList);

                                // Same step for the period before the previous one, so a restated
                                // layout ends with columns for both earlier periods.
                                if (!CustomDate.GetDatePlaceholderDetails(ref ws, lyt, pstDate, pendDate, ref strcol, ref currentdtstr))
                                {
                                    string stformula = GetPlaceholderValue.GlobalDateFormula("PrevToPrev StartDate");
                                    string enformula = GetPlaceholderValue.GlobalDateFormula("PrevToPrev EndDate");
                                    AddRestatedDate(lyt, ref ws, pstDate, pendDate, true, ref lytList);
                                }
                                else
                                    AddRestatedDomain(lyt, ref ws, pstDate, pendDate);

                                // Refreshing once more keeps lytList in step with the sheet for
                                // the next loop index.
                                lytList = layoutEditorBL.GetLayoutDetailsFromSheet(currws.Name, true);
                            }
                        }
                        else
                        {
                            string strcol = "";
                            // Removal runs only for layouts that still have at least one marked
                            // column.
                            if (IsRestatedPlaceholderPresentInLayout(lyt, ref ws, ref strcol))
                            {
                                // On default sheets IsRemove is true, so marked columns whose
                                // custom dates equal each period have their cells deleted; on
                                // other sheets only their domain entry and label are cleared.
                                if (SheetEditorBL.IsDefaultSheet(currws.Name))
                                {
                                    RemoveRestatedDomain(lyt, ref ws, stDate, endDate, true);
                                    lytList = layoutEditorBL.GetLayoutDetailsFromSheet(currws.Name, true);
                                    // The layout is relocated between the two calls because the
                                    // first one may have deleted cells and shifted the table.
                                    lyt = layoutEditorBL.GetLayoutForCell(lyt.TablePlaceholder.StartCol, lyt.TablePlaceholder.StartRow, ref lytList);
                                    RemoveRestatedDomain(lyt, ref ws, pstDate, pendDate, true);
                                    lyt = layoutEditorBL.GetLayoutForCell(lyt.TablePlaceholder.StartCol, lyt.TablePlaceholder.StartRow, ref lytList);
                                    lytList = layoutEditorBL.GetLayoutDetailsFromSheet(currws.Name, true);
                                }
                                else
                                {
                                    RemoveRestatedDomain(lyt, ref ws, stDate, endDate, false);
                                    lytList = layoutEditorBL.GetLayoutDetailsFromSheet(currws.Name, true);
                                    lyt = layoutEditorBL.GetLayoutForCell(lyt.TablePlaceholder.StartCol, lyt.TablePlaceholder.StartRow, ref lytList);
                                    RemoveRestatedDomain(lyt, ref ws, pstDate, pendDate, false);
                                    lyt = layoutEditorBL.GetLayoutForCell(lyt.TablePlaceholder.StartCol, lyt.TablePlaceholder.StartRow, ref lytList);
                                    lytList = layoutEditorBL.GetLayoutDetailsFromSheet(currws.Name, true);
                                }
                                // Removing Extra Domain
                                RemoveRestatedDomain(lyt, ref ws, "", "", false);
                                // The preceding call with empty dates cleared the marker from any
                                // remaining column whatever its dates, without deleting cells, so
                                // the layouts are read again.
                                lytList = layoutEditorBL.GetLayoutDetailsFromSheet(currws.Name, true);
                            }
                        }
                    }
                }
            }

            sheetProtect.LockAllSheets("");
        }
        /// <summary>
        /// Adds date columns for StDate..EndDate to a layout unless some column already shows that
        /// pair. With a consolidated column present, new columns are created for both the
        /// standalone and consolidated groups, sized by how many standalone columns show the
        /// current period; otherwise one group is patterned on the current-date columns. newrow
        /// moves one row further down when a restated marker already exists. lytList is passed by
        /// ref and comes back holding the refreshed layouts.
        /// </summary>
        public static void AddRestatedDate(LayoutDetails lyt, ref Worksheet currws, string StDate, string EndDate, bool AddRestDomain, ref List<LayoutDetails> lytList)
        {
            string clmstr = "", currentdtstr = "";
            // Current-period bounds in the same text format, used to find the columns the new ones
            // are patterned on.
            string currstdate = GetPlaceholderValue.GlobalCurrentStartDate().ToString("dd/MM/yyyy");
            string currenddate = GetPlaceholderValue.GlobalCurrentEndDate().ToString("dd/MM/yyyy");
            LayoutEditorBL layoutEditorBL = new LayoutEditorBL();
            if (!CustomDate.GetDatePlaceholderDetails(ref currws, lyt, StDate, EndDate, ref clmstr, ref currentdtstr))
            {
                string cnsstr = "";
                string rststr = "";
                int newrow = 0;

                // cnsstr receives the letter of the first consolidated column, which later serves
                // as the start of the consolidated group.
                if (IsConsolidatedPlaceholderPresent(lyt, ref currws, ref cnsstr))
                {
                    // Example: with layout StartRow 5, newrow is 6, or 7 when a restated marker is
                    // already in the table.
                    if (!IsRestatedPlaceholderPresentInLayout(lyt, ref currws, ref rststr))
                        newrow = lyt.StartRow + 1;
                    else
                        newrow = lyt.StartRow + 2;
                    // lyt and lytList are passed by ref, so both may come back reassigned by the
                    // call.
                    CustomDate.AddandSetCurrentDatePlaceholder(ref currws, ref lyt, ref lytList, lyt.StartRow, true);
                    clmstr = lyt.TablePlaceholder.StartCol;
                    // cnt counts the non-consolidated columns whose #STDT# cell and the cell below
                    // it equal the current period, and sets how wide each new group is. Example: a
                    // table starting at B with cnt 2 gives the range B to C, since B's code plus 2
                    // minus 1 is C.
                    int cnt = GetDatePlaceholdercount(ref currws, lyt, currstdate, currenddate);
                    CustomDate.SetNewTablePlaceholder(clmstr, (clmstr.Asc() + cnt - 1).Chr(), lyt, ref currws, StDate, EndDate, false, newrow, cnsstr);
                    lytList = layoutEditorBL.GetLayoutDetailsFromSheet(currws.Name, true);
                    lyt = layoutEditorBL.GetLayoutForCell(lyt.TablePlaceholder.StartCol, lyt.TablePlaceholder.StartRow, ref lytList);
                    cnsstr = "";
                    // The consolidated column has moved after the standalone placeholder was set,
                    // so it is searched again on the refreshed layout before the second group is
                    // placed.
                    IsConsolidatedPlaceholderPresent(lyt, ref currws, ref cnsstr);
                    // The consolidated group uses the same width cnt, starting at the refreshed
                    // consolidated column, so both new groups match in size.
                    CustomDate.SetNewTablePlaceholder(cnsstr, (cnsstr.Asc() + cnt - 1).Chr(), lyt, ref currws, StDate, EndDate, false, newrow, lyt.EndCol);
                }
                else
                {
                    // Example: StartRow 5 gives newrow 5, or 6 when a restated marker is present.
                    if (!IsRestatedPlaceholderPresentInLayout(lyt, ref currws, ref rststr))
                        newrow = lyt.StartRow;
                    else
                        newrow = lyt.StartRow + 1;
                    // Without a consolidated column, the current-date placeholder is set at newrow
                    // itself and only one group is built.
                    CustomDate.AddandSetCurrentDatePlaceholder(ref currws, ref lyt, ref lytList, newrow, false);
                    // Re-reads the current-period column bounds into clmstr and currentdtstr after
                    // the placeholder change, so the new range is taken from where those columns
                    // now stand.
                    CustomDate.GetDatePlaceholderDetails(ref currws, lyt, currstdate, currenddate, ref clmstr, ref currentdtstr);
                    CustomDate.SetNewTablePlaceholder(clmstr, currentdtstr, lyt, ref currws, StDate, EndDate, false, newrow, lyt.EndCol);
                }
                // Layouts are reloaded so AddRestatedDomain works on the table as it now stands.
                lytList = layoutEditorBL.GetLayoutDetailsFromSheet(currws.Name, true);
                lyt = layoutEditorBL.GetLayoutForCell(lyt.TablePlaceholder.StartCol, lyt.TablePlaceholder.StartRow, ref lytList);

                //Adding Domain Element
                if (AddRestDomain)
                    AddRestatedDomain(lyt, ref currws, StDate, EndDate);
            }

        }
        /// <summary>
        /// Marks every table column whose date placeholder at the layout's StartRow matches
        /// StDate/EndDate as restated. The domain list in the top domain row gets the
        /// RestatedDimDom setting at this dimension's position, and the label row gets the text
        /// Restated. If the table had no restated marker yet, a #DOM# top placeholder and its
        /// left-column label are created first at the #STDT# row.
        /// </summary>
        public static void AddRestatedDomain(LayoutDetails lyt, ref Worksheet ws, string StDate, string EndDate)
        {
            int rowno = 0;
            string strcol = "";
            // The setting must contain DomainElement.S_HycDimDom at least once, because the label
            // written below reads arr[1].
            string strDom = Convert.ToString(ConfigurationSettings.AppSettings["RestatedDimDom"]);
            // downrow is the top domain row, read once before any placeholder is added.
            int downrow = lyt.GetTopDomainRow();
            LayoutEditorBL layoutEditorBL = new LayoutEditorBL(); ;
            if (!IsRestatedPlaceholderPresentInLayout(lyt, ref ws, ref strcol))
            {
                // rowno ends as the row of the last #STDT# top placeholder found; with none it
                // stays 0.
                foreach (Placeholder p in lyt.TopPlaceholders())
                {
                    Placeholder ph = p;
                    if (ph.PlaceholderId == "#STDT#")
                    {
                        rowno = ph.StartRow;
                    }
                }
                // The new #DOM# top placeholder is placed at that row, starting at the table's
                // first column.
                layoutEditorBL.AddPlaceholderToLayout("#DOM#", true, ref lyt, ref ws, rowno, lyt.TablePlaceholder.StartCol, PlaceholderType.Top);
                string[] arr = System.Text.RegularExpressions.Regex.Split(strDom, DomainElement.S_HycDimDom);
                // Only the first two S_HycDimDom-separated segments of the setting are joined back
                // as the left-column label, and any further segments are dropped; this is the text
                // IsRestatedDimensionPresent looks for.
                ws.Range[lyt.GetLeftDomainCol() + rowno].Value2 = arr[0] + DomainElement.S_HycDimDom + arr[1];
            }
            else
            {
                // When markers already exist, the label row is the row of a #DOM# placeholder with
                // a cell whose text is exactly Restated; break leaves only the column loop, so a
                // later matching placeholder would overwrite rowno.
                foreach (Placeholder p in lyt.TopPlaceholders())
                {
                    Placeholder ph = p;
                    if (ph.PlaceholderId == "#DOM#")
                    {
                        for (int i = ph.StartCol.Asc(); i <= ph.EndCol.Asc(); i++)
                        {
                            string strmbr = (ws.Range[i.Chr() + ph.StartRow].Value2).ToNullString();
                            if (strmbr != null)
                            {
                                if (strmbr == "Restated")
                                {
                                    rowno = ph.StartRow;
                                    break;
                                }
                            }
                        }
                    }
                }
            }

            // Columns are tested one by one, so every date column matching the period is marked,
            // not just the first.
            for (int i = lyt.TablePlaceholder.StartCol.Asc(); i <= lyt.TablePlaceholder.EndCol.Asc(); i++)
            {
                if (CustomDate.IsDatePlaceholder(ref ws, i.Chr(), lyt.StartRow, StDate, EndDate))
                {
                    string olddomstr = ((ws.Range[i.Chr() + downrow].Value2).ToNullString());
                    List<string> ndom = new List<string>();
                    Placeholder ph = new Placeholder();
                    ph.PlaceholderId = "#DOM#";
                    ph.StartRow = rowno;
                    ph.EndRow = rowno;
                    ph.EndCol = lyt.TablePlaceholder.EndCol;
                    ph.StartCol = lyt.TablePlaceholder.StartCol;
                    // domposition is the list index the layout computes for a #DOM# row at rowno
                    // spanning the table's columns.
                    int domposition = lyt.GetCurrentDomainPosition(ph);
                    // Example: if the cell splits into three entries and domposition is 1, the
                    // entry at 1 is removed and the setting inserted there, so the list keeps
                    // three entries with only the middle one replaced. An empty cell starts an
                    // empty list, and List.Insert accepts a position only up to the list's count.
                    if (olddomstr != null)
                    {
                        ndom = System.Text.RegularExpressions.Regex.Split(olddomstr, DomainElement.S_DimCom).ToList();
                        ndom.RemoveAt(domposition);

                    }
                    ndom.Insert(domposition, strDom);
                    ws.Range[i.Chr() + downrow].Value2 = string.Join(DomainElement.S_DimCom, ndom.ToArray());
                    // The visible label goes into the #DOM# row so the restated columns can be
                    // found again by their text.
                    ws.Range[i.Chr() + rowno].Value2 = "Restated";
                }
            }

        }
        /// <summary>
        /// Clears the restated marker from table columns. With both dates given, only marked
        /// columns whose date placeholder matches that period are chosen; with empty dates, every
        /// marked column is. Each chosen column gets 0 at its domain position and an empty label
        /// cell; with IsRemove, its cells between the actual start and end rows are also deleted
        /// when its custom dates qualify. Finally, if no column in the refreshed layout still
        /// carries the marker, the restated dimension placeholder and its left label are removed.
        /// </summary>
        public static void RemoveRestatedDomain(LayoutDetails lyt, ref Worksheet ws, string StDate, string EndDate, bool IsRemove)
        {
            string selstcol = "";
            if (StDate != "" && EndDate != "")
            {
                for (int i = lyt.TablePlaceholder.StartCol.Asc(); i <= lyt.TablePlaceholder.EndCol.Asc(); i++)
                {
                    if (CustomDate.IsDatePlaceholder(ref ws, i.Chr(), lyt.StartRow, StDate, EndDate))
                    {
                        if (IsRestatedPlaceholderPresent(lyt, i.Chr(), ref ws))
                        {
                            // Letters are collected as a comma-prefixed list and the leading comma
                            // is trimmed below. Example: marks at C and E give ,C,E and then C,E.
                            selstcol += "," + i.Chr();
                        }
                    }
                }
            }
            else
            {
                for (int i = lyt.TablePlaceholder.StartCol.Asc(); i <= lyt.TablePlaceholder.EndCol.Asc(); i++)
                {
                    if (IsRestatedPlaceholderPresent(lyt, i.Chr(), ref ws))
                    {
                        selstcol += "," + i.Chr();
                    }
                }
            }

            string strdom = selstcol.TrimStart(',');
            int rowno = 0;
            // The label row is taken as the row just above the last #STDT# top placeholder, hence
            // the rowno - 1 used below.
            foreach (Placeholder p in lyt.TopPlaceholders())
            {
                Placeholder ph = p;
                if (ph.PlaceholderId == "#STDT#")
                {
                    rowno = ph.StartRow;
                }
            }
            // If no column was chosen, the clearing loop is skipped, but the dimension check below
            // still runs.
            if (strdom != "")
            {
                string[] strcol = strdom.Split(',');
                // Chosen columns are processed from the last one back to the first.
                for (int i = strcol.Length - 1; i > -1; i--)
                {
                    string downdom = "", domsubstrarr = "", strDom = Convert.ToString(ConfigurationSettings.AppSettings["RestatedDimDom"]);
                    string olddomstr = ((ws.Range[strcol[i] + lyt.GetTopDomainRow()].Value2).ToNullString());
                    List<string> ndom = new List<string>();
                    Placeholder ph = new Placeholder();
                    ph.PlaceholderId = "#DOM#";
                    // domposition is computed for a #DOM# row one above #STDT#, the same row whose
                    // label cell is cleared below.
                    ph.StartRow = rowno - 1;
                    ph.EndRow = rowno - 1;
                    ph.EndCol = lyt.TablePlaceholder.EndCol;
                    ph.StartCol = lyt.TablePlaceholder.StartCol;
                    int domposition = lyt.GetCurrentDomainPosition(ph);
                    if (olddomstr != null)
                    {
                        ndom = System.Text.RegularExpressions.Regex.Split(olddomstr, DomainElement.S_DimCom).ToList();
                        ndom.RemoveAt(domposition);
                    }
                    // Writing 0 at the position instead of removing the entry keeps every other
                    // dimension at its index in the list.
                    ndom.Insert(domposition, "0");
                    ws.Range[strcol[i] + lyt.GetTopDomainRow()].Value2 = string.Join(DomainElement.S_DimCom, ndom.ToArray());
                    ws.Range[strcol[i] + (rowno - 1)].Value2 = null;
                    if (IsRemove)
                    {
                        string rststdate = "", rstedate = "";
                        // Deletion requires the column to carry a custom date placeholder; with a
                        // period given, both of its dates must also match exactly, while the
                        // empty-date form deletes every such column.
                        if (CustomDate.IsCustomDatePlaceholder(ref ws, strcol[i], lyt.StartRow, ref rststdate, ref rstedate))
                        {
                            if (StDate != "" && EndDate != "")
                            {
                                if (rststdate == StDate && rstedate == EndDate)
                                {
                                    // Only this column's cells between the layout's actual start
                                    // and end rows are deleted, and the cells below move up.
                                    Range r = ws.Range[strcol[i] + lyt.GetActualStartRow(), strcol[i] + lyt.GetActualEndRow()];
                                    r.Delete(XlDeleteShiftDirection.xlShiftUp);
                                }
                            }
                            else
                            {
                                Range r = ws.Range[strcol[i] + lyt.GetActualStartRow(), strcol[i] + lyt.GetActualEndRow()];
                                r.Delete(XlDeleteShiftDirection.xlShiftUp);
                            }
                        }
                    }
                }

            }

            //Check if sheet has any other restated columns if not remove the restated dimension
            LayoutEditorBL layoutEditorBL = new LayoutEditorBL();
            // The layout is re-read because deletions may have moved the table, then scanned for
            // any column that still carries the marker.
            List<LayoutDetails> lytlst = layoutEditorBL.GetLayoutDetailsFromSheet(ws.Name, true);
            lyt = layoutEditorBL.GetLayoutForCell(lyt.TablePlaceholder.StartCol, lyt.TablePlaceholder.StartRow, ref lytlst);
            bool IsstrcolFound = false;
            for (int i = lyt.TablePlaceholder.StartCol.Asc(); i <= lyt.TablePlaceholder.EndCol.Asc(); i++)
            {
                if (IsRestatedPlaceholderPresent(lyt, i.Chr(), ref ws))
                {
                    IsstrcolFound = true;
                    break;
                }
            }

            int newrowno = 0;
            if (!IsstrcolFound)
            {
                if (IsRestatedDimensionPresent(lyt, ref ws, ref newrowno))
                {
                    // The dimension is removed only when its label is still found in the left
                    // domain column. The cell at the table's start column in the row above #STDT#
                    // is selected, then the parameterless DeletePlaceholderFromLayout is called
                    // and the left label cell emptied.
                    Range r = ws.Range[lyt.TablePlaceholder.StartCol + (rowno - 1)];
                    r.Select();
                    string a = layoutEditorBL.DeletePlaceholderFromLayout();
                    ws.Range[lyt.GetLeftDomainCol() + (rowno - 1)].Value2 = null;
                }

            }
        }
        /// <summary>
        /// True when this one column's top-domain cell contains the RestatedDimDom setting as a
        /// substring; an empty cell gives false.
        /// </summary>
        public static bool IsRestatedPlaceholderPresent(LayoutDetails lyt, string stcol, ref Worksheet ws)
        {
            int downrow = lyt.GetTopDomainRow();
            string danger = Convert.ToString(ConfigurationSettings.AppSettings["RestatedDimDom"]);
            string strmbr = ((ws.Range[stcol + downrow].Value2).ToNullString());
            if (strmbr != null)
            {
                if (strmbr.Contains(danger))
                    return true;
                else
                    return false;
            }
            return false;
        }
        /// <summary>
        /// Scans table columns left to right and stops at the first whose top-domain cell contains
        /// RestatedDimDom, returning its letter in strcol; strcol is left unchanged when none
        /// matches.
        /// </summary>
        public static bool IsRestatedPlaceholderPresentInLayout(LayoutDetails lyt, ref Worksheet ws, ref string strcol)
        {
            bool bStatus = false;
            int downrow = lyt.GetTopDomainRow();
            string danger = Convert.ToString(ConfigurationSettings.AppSettings["RestatedDimDom"]);
            for (int i = lyt.TablePlaceholder.StartCol.Asc(); i <= lyt.TablePlaceholder.EndCol.Asc(); i++)
            {
                string strmbr = ((ws.Range[i.Chr() + downrow].Value2).ToNullString());
                if (strmbr != null)
                {
                    if (strmbr.Contains(danger))
                    {
                        strcol = i.Chr();
                        bStatus = true;
                        break;
                    }
                }
            }
            return bStatus;
        }
        /// <summary>
        /// Looks in the left domain column, from the layout's StartRow down to the row before the
        /// table placeholder, for the two-segment label written by AddRestatedDomain. rowno gets
        /// the first such row and is left unchanged otherwise. Example: StartRow 3 with the table
        /// at row 7 checks rows 3 to 6.
        /// </summary>
        public static bool IsRestatedDimensionPresent(LayoutDetails lyt, ref Worksheet ws, ref int rowno)
        {
            string danger1 = Convert.ToString(ConfigurationSettings.AppSettings["RestatedDimDom"]);
            string[] darr = System.Text.RegularExpressions.Regex.Split(danger1, DomainElement.S_HycDimDom);
            string danger = darr[0] + DomainElement.S_HycDimDom + darr[1];
            for (int i = lyt.StartRow; i < lyt.TablePlaceholder.StartRow; i++)
            {
                string strmbr = ((ws.Range[lyt.GetLeftDomainCol() + i].Value2).ToNullString());
                if (strmbr != null)
                {
                    if (strmbr.Contains(danger))
                    {
                        rowno = i;
                        return true;
                    }
                }
            }

            return false;
        }
        /// <summary>
        /// Nature of Report Functions
        /// </summary>

        ///<summary>
        /// This will generate the Generate Consolidate or Standalone Columns columns in the existing sheet
        /// </summary>
        public static void GenerateConsolidateorStandaloneColumns()
        {
            // Same unlock, walk and relock pattern as GenerateRestatedColumns, here driven by
            // CommonData._NatureofReport.
            Startup sheetProtect = new Startup();
            sheetProtect.UnlockAllSheets("");

            foreach (Worksheet currws in CommonData._WORKBOOK.Sheets)
            {
                SheetDetails sDetails = new SheetDetails(currws.Name);

                if (sDetails.SheetID == null || sDetails.SheetID == "")
                    continue;
                else
                {
                    // For the exact text Consolidated only default sheets are changed; any other
                    // value, null included, runs the removal branch on every sheet with an ID.
                    if (CommonData._NatureofReport == "Consolidated" && !SheetEditorBL.IsDefaultSheet(currws.Name))
                        continue;

                    Worksheet ws = CommonData._WORKBOOK.Sheets[currws.Name] as Worksheet;
                    LayoutEditorBL layoutEditorBL = new LayoutEditorBL();
                    List<LayoutDetails> lytList = layoutEditorBL.GetLayoutDetailsFromSheet(ws.Name, true);

                    for (int i = 0; i < lytList.Count; i++)
                    {
                        LayoutDetails lyt = lytList[i];

                        if (CommonData._NatureofReport == "Consolidated")
                        {
                            // Applying Nature of Report for Consolidated Case
                            string consclmstr = "";
                            // Adding only when no column carries the consolidated setting keeps
                            // repeated runs from adding a second copy of the table.
                            if (!IsConsolidatedPlaceholderPresent(lyt, ref ws, ref consclmstr))
                            {
                                //Add nature of report dimension before first tag of Nature of report and get that column of that dimension
                                AddNatureOfReportDimension(lyt, ref ws, ref lytList, "Consolidated");
                                lytList = layoutEditorBL.GetLayoutDetailsFromSheet(currws.Name, true);
                                lyt = layoutEditorBL.GetLayoutForCell(lyt.TablePlaceholder.StartCol, lyt.TablePlaceholder.StartRow, ref lytList);
                            }
                        }
                        else
                        {
                            // Removing Consolidated Domain
                            RemoveNatureOfReportDomain(lyt, ref ws, "Consolidated", true);
                            // The call above, with IsRemove true, deletes the consolidated
                            // columns' cells when both kinds are present; the dimension
                            // placeholder at the layout's StartRow is then removed if its label is
                            // still found.
                            int rowno = 0;
                            if (IsNatureOfReportDimensionPresent(lyt, ref ws, ref rowno))
                            {
                                LayoutEditorBL layoutEditorBL1 = new LayoutEditorBL();
                                // The cell is selected first because DeletePlaceholderFromLayout
                                // takes no arguments; the label is then cleared through currws,
                                // which is the same sheet as ws.
                                Range r1 = ws.Range[lyt.TablePlaceholder.StartCol + lyt.StartRow];
                                r1.Select();
                                string n = layoutEditorBL1.DeletePlaceholderFromLayout();
                                currws.Range[lyt.GetLeftDomainCol() + lyt.StartRow].Value2 = "";
                            }
                            lytList = layoutEditorBL.GetLayoutDetailsFromSheet(currws.Name, true);
                        }
                    }
                }
            }

            sheetProtect.LockAllSheets("");
        }
        /// <summary>
        /// Duplicates a table's columns to create a second group and tags it. With Consolidated,
        /// the block is inserted at the layout's EndCol and the copies are marked consolidated.
        /// With Standalone, the block is inserted at the table start only when a consolidated
        /// column exists and no standalone one does, so the copies sit before the originals;
        /// SetStandaloneDomain then runs in every Standalone call. Other tag values change nothing.
        /// </summary>
        public static void AddNatureOfReportDimension(LayoutDetails lyt, ref Worksheet ws, ref List<LayoutDetails> lytList, string strTag)
        {
            //clmstr... Column Of Position of Placeholder..eg: Position of #INCO# is E, B, D
            string clmstr = "";
            LayoutEditorBL layoutEditorBL = new LayoutEditorBL();
            if (strTag == "Consolidated")
            {
                if (!IsConsolidatedPlaceholderPresent(lyt, ref ws, ref clmstr))
                {
                    // currentdtstr keeps the old EndCol, which becomes the first column of the
                    // copy once the insert shifts the existing cells right.
                    string currentdtstr = lyt.EndCol;
                    //Columns of the table that are copied
                    Range r = ws.Range[lyt.TablePlaceholder.StartCol+lyt.GetActualStartRow(), lyt.TablePlaceholder.EndCol + lyt.GetActualEndRow()];
                    //Cell where the copied columns are inserted
                    Range rd = ws.Range[lyt.EndCol + lyt.GetActualStartRow()];
                    //Inserting & coping stand alone column in consolidated column
                    rd.Insert(XlInsertShiftDirection.xlShiftToRight, r.Copy());
                    //Reinitializing the layout to get the movement of placeholder
                    lytList = layoutEditorBL.GetLayoutDetailsFromSheet(ws.Name, true);
                    // After reloading, the copy spans from the old EndCol to the new table EndCol.
                    // Example: a table starting at B with old EndCol E takes its source from B for
                    // column E, from C for F, and so on, by offsetting from the table start.
                    lyt = layoutEditorBL.GetLayoutForCell(lyt.TablePlaceholder.StartCol, lyt.TablePlaceholder.StartRow, ref lytList);
                    //Looping for all Columns of Placeholder StartCol to EndCol..
                    for (int i = currentdtstr.Asc(); i <= lyt.TablePlaceholder.EndCol.Asc(); i++)
                    {
                        //Substracting StartCol to get the total difference eg: 3, 5 ; the difference will be 2
                        string selcol = (lyt.TablePlaceholder.StartCol.Asc() + (i - currentdtstr.Asc())).Chr();
                        //looping the top placeholders... #STDT# & #ENDT#
                        foreach (Placeholder p in lyt.TopPlaceholders())
                        {
                            Placeholder ph = p;
                            if (ph.PlaceholderId == "#STDT#")
                            {

                                // Each copied column's date cells take the formula text of the
                                // matching original; assigning the text verbatim keeps references
                                // exactly as written, whereas a pasted copy has its relative
                                // references shifted.
                                Range r1 = ws.Range[selcol + ph.StartRow];
                                Range r2 = ws.Range[i.Chr() + ph.StartRow];

                                //Getting Formula From the Source.
                                string frm = "";
                                // Reading Formula is wrapped so that any failure leaves frm empty,
                                // and the cell then stays as it was inserted.
                                try
                                {
                                    frm = ((r1.Formula).ToString());
                                }
                                catch
                                { }
                                //if it starts with it means its a formula
                                if (frm.StartsWith("="))
                                {
                                    // The cell is switched to General before the formula is
                                    // written so Excel parses it as a formula rather than storing
                                    // it as text, then returned to text format; Locked is cleared
                                    // for the write and set again afterwards.
                                    r2.Locked = false;
                                    r2.NumberFormat = "General";
                                    r2.Formula = frm;
                                    r2.NumberFormat = "@";
                                    r2.Locked = true;
                                }
                            }
                            // #ENDT# cells get the same formula transfer as #STDT# cells.
                            if (ph.PlaceholderId == "#ENDT#")
                            {
                                Range r1 = ws.Range[selcol + ph.StartRow];
                                Range r2 = ws.Range[i.Chr() +ph.StartRow];
                                string frm = "";
                                try
                                {
                                    frm = ((r1.Formula).ToString());
                                }
                                catch
                                { }
                                if (frm.StartsWith("="))
                                {
                                    r2.Locked = false;
                                    r2.NumberFormat = "General";
                                    r2.Formula = frm;
                                    r2.NumberFormat = "@";
                                    r2.Locked = true;
                                }
                            }
                        }
                    }

                    //Setting Column Width to 30
                    ws.Range[lyt.TablePlaceholder.StartCol + lyt.StartRow, lyt.TablePlaceholder.EndCol + lyt.StartRow].EntireColumn.ColumnWidth = 30;
                    //Adding and Setting Nature of report Domain 
                    SetConsolidatedDomain(lyt, currentdtstr, lyt.TablePlaceholder.EndCol, ref ws);

                    // lytList is reloaded so the caller sees the table with its new columns and
                    // marker.
                    lytList = layoutEditorBL.GetLayoutDetailsFromSheet(ws.Name, true);
                }
            }
            else if (strTag == "Standalone")
            {
                // By default the whole table is marked standalone; the range narrows to the
                // inserted columns only when an insert happens below.
                string currentdtstr = lyt.TablePlaceholder.StartCol;
                string endCol = lyt.TablePlaceholder.EndCol;

                string consclmstr = "";
                //Checking Whether to Insert Stand alone columns before Consolidated
                if (IsConsolidatedPlaceholderPresent(lyt, ref ws, ref consclmstr))
                {
                    //Checking Whether Stand alone Column Present
                    if (!IsStandaloneDomainPresent(lyt, ref ws, ref clmstr))
                    {
                        // cnt is one less than the column count: a table from B to D gives 2.
                        currentdtstr = lyt.TablePlaceholder.StartCol;
                        //Getting Consolidated column count
                        int cnt = lyt.TablePlaceholder.EndCol.Asc() - lyt.TablePlaceholder.StartCol.Asc();
                        //Columns of the table that are copied
                        Range r1 = ws.Range[lyt.TablePlaceholder.StartCol + lyt.GetActualStartRow(), lyt.TablePlaceholder.EndCol + lyt.GetActualEndRow()];
                        //Cell where the copied columns are inserted
                        Range rd1 = ws.Range[lyt.TablePlaceholder.StartCol + lyt.GetActualStartRow()];
                        //Inserting & coping stand alone column in consolidated column
                        rd1.Insert(XlInsertShiftDirection.xlShiftToRight, r1.Copy());
                        //Reinitializing the layout to get the movement of placeholder
                        lytList = layoutEditorBL.GetLayoutDetailsFromSheet(ws.Name, true);
                        lyt = layoutEditorBL.GetLayoutForCell(lyt.TablePlaceholder.StartCol, lyt.TablePlaceholder.StartRow, ref lytList);
                        // After inserting at the table start, the new columns run from the start
                        // to start plus cnt, and endCol is the last of them. Example: inserting B
                        // to D leaves new columns at B to D and the originals at E to G.
                        endCol = (lyt.TablePlaceholder.StartCol.Asc() + cnt).Chr();
                        //Looping for all Columns of Placeholder StartCol to EndCol..
                        for (int i = currentdtstr.Asc(); i <= endCol.Asc(); i++)
                        {
                            //Substracting StartCol to get the total difference eg: 3, 5 ; the difference will be 2
                            string selcol = (endCol.Asc() + 1 + (i - currentdtstr.Asc())).Chr();
                            //looping the top placeholders... #STDT# & #ENDT#
                            foreach (Placeholder p in lyt.TopPlaceholders())
                            {
                                // selcol is the original column, cnt+1 columns to the right of the
                                // new one: in that example, new column B reads from E and C reads
                                // from F.
                                Placeholder ph = p;
                                if (ph.PlaceholderId == "#STDT#")
                                {

                                    //r2 & r3... r2 is the cell that is copied & r3 is the destination
                                    Range r2 = ws.Range[selcol + ph.StartRow];
                                    Range r3 = ws.Range[i.Chr() + ph.StartRow];

                                    //Getting Formula From the Source.
                                    string frm = "";
                                    try
                                    {
                                        frm = ((r2.Formula).ToString());
                                    }
                                    catch
                                    { }
                                    //if it starts with it means its a formula
                                    if (frm.StartsWith("="))
                                    {
                                        r3.Locked = false;
                                        r3.NumberFormat = "General";
                                        r3.Formula = frm;
                                        r3.NumberFormat = "@";
                                        r3.Locked = true;
                                    }
                                }
                                if (ph.PlaceholderId == "#ENDT#")
                                {
                                    //r2 & r3... r2 is the cell that is copied & r3 is the destination
                                    Range r2 = ws.Range[selcol + ph.StartRow];
                                    Range r3 = ws.Range[i.Chr() + ph.StartRow];

                                    //Getting Formula From the Source.
                                    string frm = "";
                                    try
                                    {
                                        frm = ((r2.Formula).ToString());
                                    }
                                    catch
                                    { }
                                    //if it starts with it means its a formula
                                    if (frm.StartsWith("="))
                                    {
                                        r3.Locked = false;
                                        r3.NumberFormat = "General";
                                        r3.Formula = frm;
                                        r3.NumberFormat = "@";
                                        r3.Locked = true;
                                    }
                                }
                            }
                        }
                        //Setting Column Width to 30
                        ws.Range[lyt.TablePlaceholder.StartCol + lyt.StartRow, lyt.TablePlaceholder.EndCol + lyt.StartRow].EntireColumn.ColumnWidth = 30;
                    }
                }
                // Applying Nature of Report for Standalone Case
                SetStandaloneDomain(lyt, currentdtstr, endCol, ref ws);
                // SetStandaloneDomain runs even when no columns were inserted, covering
                // currentdtstr to endCol.
                lytList = layoutEditorBL.GetLayoutDetailsFromSheet(ws.Name, true);
            }
        }
        /// <summary>
        /// Tags columns stcol to endcol as consolidated. Each gets the NatureOfReportConsolidated
        /// setting at the nature-of-report position of its top-domain list, the label Consolidated
        /// in the layout's StartRow, and the width of the table's first column. The dimension
        /// placeholder and its left label are created at StartRow first when missing. Nothing is
        /// tagged when any table column already carries the setting.
        /// </summary>
        public static void SetConsolidatedDomain(LayoutDetails lyt, string stcol, string endcol, ref Worksheet ws)
        {
            int rowno = 0;
            string strcol = "";
            string strDom = Convert.ToString(ConfigurationSettings.AppSettings["NatureOfReportConsolidated"]);
            int downrow = lyt.GetTopDomainRow();
            // rowno receives the row where the dimension label already sits; when there is none,
            // the placeholder is added at StartRow and rowno is set to that row.
            if (!IsNatureOfReportDimensionPresent(lyt, ref ws, ref rowno))
            {
                //add consolidated or standalone
                LayoutEditorBL layoutEditorBL = new LayoutEditorBL();
                layoutEditorBL.AddPlaceholderToLayout("#DOM#", true, ref lyt, ref ws, lyt.StartRow, lyt.TablePlaceholder.StartCol, PlaceholderType.Top);
                //arr is used to split current ND and D values by HychDomDimensionSplitter = +;
                string[] arr = System.Text.RegularExpressions.Regex.Split(strDom, DomainElement.S_HycDimDom);
                //set the strdim at start
                ws.Range[lyt.GetLeftDomainCol() + lyt.StartRow].Value2 = arr[0] + DomainElement.S_HycDimDom + arr[1];
                rowno = lyt.StartRow;
            }
            if (!IsConsolidatedPlaceholderPresent(lyt, ref ws, ref strcol))
            {
                for (int i = stcol.Asc(); i <= endcol.Asc(); i++)
                {

                    string olddomstr = ((ws.Range[i.Chr() + downrow].Value2).ToNullString());
                    List<string> ndom = new List<string>();
                    Placeholder ph = new Placeholder();
                    ph.PlaceholderId = "#DOM#";
                    ph.StartRow = rowno;
                    ph.EndRow = rowno;
                    ph.EndCol = lyt.TablePlaceholder.EndCol;
                    ph.StartCol = lyt.TablePlaceholder.StartCol;
                    int domposition = lyt.GetCurrentDomainPosition(ph);
                    if (olddomstr != null)
                    {
                        ndom = System.Text.RegularExpressions.Regex.Split(olddomstr, DomainElement.S_DimCom).ToList();
                        ndom.RemoveAt(domposition);

                    }
                    // Same replace-at-position step as in AddRestatedDomain, here writing the
                    // consolidated setting.
                    ndom.Insert(domposition, strDom);
                    ws.Range[i.Chr() + downrow].Value2 = string.Join(DomainElement.S_DimCom, ndom.ToArray());
                    ws.Range[i.Chr() + lyt.StartRow].Value2 = "Consolidated";
                    // Convert.ToInt32 rounds the width to the nearest whole number, so a
                    // fractional width is not carried over exactly.
                    int clmwth = Convert.ToInt32(ws.Range[lyt.TablePlaceholder.StartCol + lyt.TablePlaceholder.StartRow].EntireColumn.ColumnWidth);
                    //set its column width same as consolidated
                    ws.Range[i.Chr() + lyt.StartRow].EntireColumn.ColumnWidth = clmwth;
                }
            }


        }
        /// <summary>
        /// Acts only when the layout holds both a consolidated and a standalone column.
        /// Consolidated selects every consolidated column and Standalone every other column; other
        /// tags select nothing. Each selected column gets 0 at the nature-of-report position and an
        /// empty label in StartRow; with IsRemove, its cells between the actual start and end rows
        /// are also deleted with upward shift.
        /// </summary>
        public static void RemoveNatureOfReportDomain(LayoutDetails lyt, ref Worksheet ws, string strTag, bool IsRemove)
        {

            string strcol = "";
            string strcol1 = "";
            LayoutEditorBL layoutEditorBL = new LayoutEditorBL();
            if (IsConsolidatedPlaceholderPresent(lyt, ref ws, ref strcol) && IsStandaloneDomainPresent(lyt, ref ws, ref strcol1))
            {
                string selstcol = "";
                // Adding/ Removing Stand Alone Domain
                if (strTag == "Consolidated")
                {
                    for (int i = lyt.TablePlaceholder.StartCol.Asc(); i <= lyt.TablePlaceholder.EndCol.Asc(); i++)
                    {
                        if (IsPlaceholderConsolidated(lyt, i.Chr(), ref ws))
                        {
                            selstcol += "," + i.Chr();
                        }
                        // Trimming inside the loop gives the same result as trimming once after
                        // it.
                        char[] charsToTrim = { ',' };
                        selstcol = selstcol.TrimStart(charsToTrim);
                    }
                }
                else if (strTag == "Standalone")
                {
                    for (int i = lyt.TablePlaceholder.StartCol.Asc(); i <= lyt.TablePlaceholder.EndCol.Asc(); i++)
                    {
                        if (!IsPlaceholderConsolidated(lyt, i.Chr(), ref ws))
                        {
                            selstcol += "," + i.Chr();
                        }
                        char[] charsToTrim = { ',' };
                        selstcol = selstcol.TrimStart(charsToTrim);
                        
                    }
                }
                // With no selected column nothing is changed.
                if (selstcol != "")
                {
                    string[] strcolarr = selstcol.Split(',');
                    // Selected columns are processed from the rightmost back to the first.
                    for (int i = strcolarr.Length - 1; i > -1; i--)
                    {
                        
                        string olddomstr = ((ws.Range[strcolarr[i] + lyt.GetTopDomainRow()].Value2).ToNullString());
                        List<string> ndom = new List<string>();
                        Placeholder ph = new Placeholder();
                        ph.PlaceholderId = "#DOM#";
                        // The position is computed for a #DOM# row at the layout's StartRow, where
                        // the nature-of-report placeholder is added.
                        ph.StartRow = lyt.StartRow;
                        ph.EndRow = lyt.StartRow;
                        ph.EndCol = lyt.TablePlaceholder.EndCol;
                        ph.StartCol = lyt.TablePlaceholder.StartCol;
                        int domposition = lyt.GetCurrentDomainPosition(ph);
                        if (olddomstr != null)
                        {
                            ndom = System.Text.RegularExpressions.Regex.Split(olddomstr, DomainElement.S_DimCom).ToList();
                            ndom.RemoveAt(domposition);
                        }
                        ndom.Insert(domposition, "0");
                        ws.Range[strcolarr[i] + lyt.GetTopDomainRow()].Value2 = string.Join(DomainElement.S_DimCom, ndom.ToArray());
                        ws.Range[strcolarr[i] + lyt.StartRow].Value2 = null;

                        if (IsRemove)
                        {
                            Range r = ws.Range[strcolarr[i] + lyt.GetActualStartRow(), strcolarr[i] + lyt.GetActualEndRow()];
                            r.Delete(XlDeleteShiftDirection.xlShiftUp);
                        }
                    }

                }

            }
        }
        /// <summary>
        /// Tags columns stcol to endcol as standalone: 0 at the nature-of-report position and an
        /// empty label cell, the same values RemoveNatureOfReportDomain writes when it clears a
        /// column. The dimension placeholder is created first when missing, labelled from the
        /// consolidated setting's first two segments. Nothing is written if a standalone column
        /// already exists.
        /// </summary>
        public static void SetStandaloneDomain(LayoutDetails lyt, string stcol, string endcol, ref Worksheet ws)
        {
            int rowno = 0;
            string strcol = "";
            string strDom = "0";
            string danger = Convert.ToString(ConfigurationSettings.AppSettings["NatureOfReportConsolidated"]);
            int downrow = lyt.GetTopDomainRow();
            if (!IsNatureOfReportDimensionPresent(lyt, ref ws, ref rowno))
            {
                //add consolidated or standalone
                LayoutEditorBL layoutEditorBL = new LayoutEditorBL();
                layoutEditorBL.AddPlaceholderToLayout("#DOM#", true, ref lyt, ref ws, lyt.StartRow, lyt.TablePlaceholder.StartCol, PlaceholderType.Top);
                //arr is used to split current ND and D values by HychDomDimensionSplitter = +;
                string[] arr = System.Text.RegularExpressions.Regex.Split(danger, DomainElement.S_HycDimDom);
                //set the strdim at start
                ws.Range[lyt.GetLeftDomainCol() + lyt.StartRow].Value2 = arr[0] + DomainElement.S_HycDimDom + arr[1];
                rowno = lyt.StartRow;
            }
            if (!IsStandaloneDomainPresent(lyt, ref ws, ref strcol))
            {
                for (int i = stcol.Asc(); i <= endcol.Asc(); i++)
                {
                    string olddomstr = ((ws.Range[i.Chr() + downrow].Value2).ToNullString());
                    List<string> ndom = new List<string>();
                    Placeholder ph = new Placeholder();
                    ph.PlaceholderId = "#DOM#";
                    ph.StartRow = rowno;
                    ph.EndRow = rowno;
                    ph.EndCol = lyt.TablePlaceholder.EndCol;
                    ph.StartCol = lyt.TablePlaceholder.StartCol;
                    int domposition = lyt.GetCurrentDomainPosition(ph);
                    if (olddomstr != null)
                    {
                        ndom = System.Text.RegularExpressions.Regex.Split(olddomstr, DomainElement.S_DimCom).ToList();
                        ndom.RemoveAt(domposition);
                    }
                    // Same replace-at-position step as in SetConsolidatedDomain, writing 0 instead
                    // of the setting.
                    ndom.Insert(domposition, strDom);
                    ws.Range[i.Chr() + downrow].Value2 = string.Join(DomainElement.S_DimCom, ndom.ToArray());
                    ws.Range[i.Chr() + lyt.StartRow].Value2 = null;

                }

            }
        }
        /// <summary>
        /// Returns at the first table column whose top-domain cell contains
        /// NatureOfReportConsolidated, giving its letter in stcol; because the match is by
        /// substring, any list that includes the setting counts.
        /// </summary>
        public static bool IsConsolidatedPlaceholderPresent(LayoutDetails lyt, ref Worksheet ws, ref string stcol)
        {
            int downrow = lyt.GetTopDomainRow();
            string danger = Convert.ToString(ConfigurationSettings.AppSettings["NatureOfReportConsolidated"]);
            for (int i = lyt.TablePlaceholder.StartCol.Asc(); i <= lyt.TablePlaceholder.EndCol.Asc(); i++)
            {
                string strmbr = ((ws.Range[i.Chr() + downrow].Value2).ToNullString());
                if (strmbr != null)
                {
                    if (strmbr.Contains(danger))
                    {
                        stcol = i.Chr();
                        return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Single-column form of the consolidated test; an empty cell is not consolidated.
        /// </summary>
        public static bool IsPlaceholderConsolidated(LayoutDetails lyt, string stcol, ref Worksheet ws)
        {
            int downrow = lyt.GetTopDomainRow();
            string danger = Convert.ToString(ConfigurationSettings.AppSettings["NatureOfReportConsolidated"]);
            string strmbr = ((ws.Range[stcol + downrow].Value2).ToNullString());
            if (strmbr != null)
            {
                if (strmbr.Contains(danger))
                    return true;
                else
                    return false;
            }
            return false;
        }
        /// <summary>
        /// Same row scan as IsRestatedDimensionPresent, but it looks for the two-segment label
        /// built from NatureOfReportConsolidated in the left domain column.
        /// </summary>
        public static bool IsNatureOfReportDimensionPresent(LayoutDetails lyt, ref Worksheet ws, ref int rowno)
        {
            string danger1 = Convert.ToString(ConfigurationSettings.AppSettings["NatureOfReportConsolidated"]);
            string[] darr = System.Text.RegularExpressions.Regex.Split(danger1, DomainElement.S_HycDimDom);
            string danger = darr[0] + DomainElement.S_HycDimDom + darr[1];
            for (int i = lyt.StartRow; i < lyt.TablePlaceholder.StartRow; i++)
            {
                string strmbr = ((ws.Range[lyt.GetLeftDomainCol() + i].Value2).ToNullString());
                if (strmbr != null)
                {
                    if (strmbr.Contains(danger))
                    {
                        rowno = i;
                        return true;
                    }
                }

            }
            return false;
        }
        /// <summary>
        /// A standalone column is one inside a #DOM# top placeholder's span whose cell in the
        /// nature-of-report dimension row is empty; the first one found is returned in stcol.
        /// Without the dimension row the result is false.
        /// </summary>
        public static bool IsStandaloneDomainPresent(LayoutDetails lyt, ref Worksheet ws, ref string stcol)
        {
            int rowno = 0;
            if (IsNatureOfReportDimensionPresent(lyt, ref ws, ref rowno))
            {
                foreach (Placeholder p in lyt.TopPlaceholders())
                {
                    Placeholder ph = p;
                    if (ph.PlaceholderId == "#DOM#")
                    {
                        for (int i = ph.StartCol.Asc(); i <= ph.EndCol.Asc(); i++)
                        {
                            string strmbr = ((ws.Range[i.Chr() + rowno].Value2).ToNullString());
                            if (strmbr == null)
                            {
                                stcol = i.Chr();
                                return true;
                            }
                        }
                    }
                }
            }

            return false;
        }

        //Get Count of Date placeholders with same start date & end dates

        public static int GetDatePlaceholdercount(ref Worksheet currws, LayoutDetails lyt, string stDt, string endDt)
        {
            // For each #STDT# top placeholder, the end date is read from the row directly below
            // it, and a non-consolidated table column counts when both cells equal the given
            // strings exactly. Example: two such columns under one #STDT# return 2; a second
            // #STDT# placeholder would add its own matches.
            int cnt = 0;
            foreach (Placeholder p in lyt.TopPlaceholders())
            {
                Placeholder ph = p;
                if (ph.PlaceholderId == "#STDT#")
                {
                    int rowst = 0, rowen = 0;
                    rowst = ph.StartRow;
                    rowen = ph.StartRow + 1;
                    for (int i = lyt.TablePlaceholder.StartCol.Asc(); i <= lyt.TablePlaceholder.EndCol.Asc(); i++)
                    {
                        if (!IsPlaceholderConsolidated(lyt, i.Chr(), ref currws))
                        {
                            string stdt = ((currws.Range[i.Chr() + rowst].Value2).ToNullString());
                            string endt = ((currws.Range[i.Chr() + rowen].Value2).ToNullString());
                            if (stdt != null && endt != null)
                            {
                                if (stdt == stDt && endt == endDt)
                                {
                                    cnt += 1;
                                }
                            }
                        }
                    }
                }
            }
            return cnt;
        }

    }
}
