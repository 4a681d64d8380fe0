/*
 * Reads reporting context for cells of an Excel filing workbook through Excel Interop: the
 * workbook-wide period dates, unit, scale and identifier from cells named in CommonData._APPCONFIG
 * as "Sheet!Cell", a few filing-information values, and, for a given column and row, the dimension
 * members, primary element, dates, scale and unit that the LayoutDetails placeholders place around
 * that cell. The workbook-wide getters share CommonData._WORKBOOK and the configuration, so both
 * must be set before any call. The per-cell getters read header rows and columns of the passed
 * worksheet at positions the layout reports. GetPrimaryElementForCell also fills and then reuses
 * CommonData._lstCustomRange. GlobalDate can write a reformatted date back into the workbook, so
 * even the period-date readers are not read-only.
 */
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using TaxonomyLoader;
using iFile.iFileCustom.Classes;
using iFile.iFileCustom.Utility;

namespace iFile.iFileCore.Classes
{
    partial class GetPlaceholderValue
    {
        /// <summary>
        /// Separator between sheet and cell in configured references, as in "Start Up!C5", and
        /// between sheet and cell in the formulas that GlobalDate splits.
        /// </summary>
        private const char Exclamation = '!';
        /// <summary>
        /// Holds a single quote, which Excel puts around sheet names with spaces in formulas, such
        /// as "'Start Up'!C5". GlobalDate trims it so that the bare name can index Sheets.
        /// </summary>
        private const char FwSlash = '\'';
        /// <summary>
        /// Tags that GlobalDateFormula accepts. Each one selects one of the six configured
        /// period-date cells, and any other text gets string.Empty.
        /// </summary>
        private const string GlbDtFormCurStDt = "Current StartDate";
        private const string GlbDtFormCurEnDt = "Current EndDate";
        private const string GlbDtFormPrevStDt = "Previous StartDate";
        private const string GlbDtFormPrevEnDt = "Previous EndDate";
        private const string GlbDtFormPrev2PrevStDt = "PrevToPrev StartDate";
        private const string GlbDtFormPrev2PrevEnDt = "PrevToPrev EndDate";
        /// <summary>
        /// Header text that the typed-dimension lookup treats as a total rather than a member. The
        /// match is exact and case-sensitive.
        /// </summary>
        public const string TotalDom = "Total";

        //To Get GeneralStartDate
        public static DateTime GlobalCurrentStartDate()
        {
            // The current-period dates are read from Text, the value as Excel displays it, so
            // TryParse sees the cell's number format.
            return GlobalDate(CommonData._APPCONFIG.CurrentStartDate, true);
        }

        //To Get GeneralEndDate
        public static DateTime GlobalCurrentEndDate()
        {
            return GlobalDate(CommonData._APPCONFIG.CurrentEndDate, true);
        }

        //To Get Previous Start Date
        public static DateTime GlobalPreviousStartDate()
        {
            // The previous and prior-to-previous period getters also pass true, so they read the
            // cell's displayed text in the same way as the current-period ones.
            return GlobalDate(CommonData._APPCONFIG.PreviousStartDate, true);
        }

        //To Get Previous End Date
        public static DateTime GlobalPreviousEndDate()
        {
            return GlobalDate(CommonData._APPCONFIG.PreviousEndDate, true);
        }

        //To Get Previous To Previous Start Date
        public static DateTime GlobalPreviousToPreviousStartDate()
        {
            return GlobalDate(CommonData._APPCONFIG.PrevToPrevStartDate, true);
        }

        //To Get Previous To Previous End Date
        public static DateTime GlobalPreviousToPreviousEndDate()
        {
            return GlobalDate(CommonData._APPCONFIG.PrevToPrevEndDate, true);
        }

        /// <summary>
        /// Reads the date in the configured "Sheet!Cell" reference, from its displayed text or
        /// from its stored value. A short date (fewer than 10 characters) is written back as
        /// "dd/MM/yyyy" to the cell that the configured cell's formula (such as "='Start Up'!C5")
        /// points at. Unreadable text and years before 1900 both give DateTime.MinValue.
        /// </summary>
        private static DateTime GlobalDate(string strColumnName, bool displayed)
        {
            // The split of "Sheet!B3" gives ["Sheet", "B3"]. A configured value without '!' has
            // only one part, so indexing [1] throws.
            string[] aStr = strColumnName.Split(Exclamation);
            Range cell = ((Worksheet)CommonData._WORKBOOK.Sheets[aStr[0]]).get_Range(aStr[1], Type.Missing);
            // Value2 returns the raw cell value without converting to the Date type, so a date
            // cell read this way comes back as its serial number rather than as date text.
            object obj = displayed ? cell.Text : cell.Value2;
            if (obj != null)
            {
                string strDate = obj.ToString();
                DateTime dtDate = DateTime.MinValue;
                // TryParse uses the current culture. On failure dtDate stays DateTime.MinValue
                // (year 1), which the next check turns into the "no date" result.
                DateTime.TryParse(strDate, out dtDate);
                if (dtDate.Year < 1900)
                    return DateTime.MinValue;
                // A displayed date shorter than 10 characters is rewritten. For example,
                // "1/4/2024" has 8 characters and is rewritten, while "01/04/2024" is left alone.
                // The configured cell must hold a cross-sheet formula, because its Formula text is
                // split on '!' and the second part is indexed.
                if (strDate.Length < 10)
                {
                    string[] aStrFormula = cell.Formula.ToString().Split(Exclamation);
                    // For the formula "='Start Up'!C5" the split gives "='Start Up'" and "C5".
                    // Removing "=" and trimming quotes leaves "Start Up", so the write goes to
                    // Start Up!C5, not to the configured cell.
                    Range rng = ((Worksheet)CommonData._WORKBOOK.Sheets[aStrFormula[0].Replace("=", "").Trim(FwSlash)]).get_Range(aStrFormula[1], Type.Missing);
                    // In a .NET custom format "/" is the current culture's date separator, so
                    // under a culture that uses "." this writes "01.04.2024" rather than slashes.
                    rng.Value2 = dtDate.ToString("dd/MM/yyyy");
                }
                // The parsed date is returned whether or not the write-back happened.
                return dtDate;
            }
            return DateTime.MinValue;
        }

        /// <summary>
        /// Builds an Excel formula that points at the configured cell for the given tag. For
        /// example, a CurrentStartDate value of "Start Up!C5" yields "=Start Up!C5". The sheet name
        /// is passed through as configured, with no quotes added.
        /// </summary>
        public static string GlobalDateFormula(string strTag)
        {
            string[] strParts = null;

            if (strTag == GlbDtFormCurStDt)
            {
                strParts = CommonData._APPCONFIG.CurrentStartDate.Split(Exclamation);

                // String.Split returns an array, not null, so this check does not guard anything.
                // A configured value without '!' makes strParts[1] throw.
                if (strParts != null)
                    return "=" + strParts[0] + Exclamation + strParts[1];
            }
            else if (strTag == GlbDtFormCurEnDt)
            {
                strParts = CommonData._APPCONFIG.CurrentEndDate.Split(Exclamation);

                if (strParts != null)
                    return "=" + strParts[0] + Exclamation + strParts[1];
            }
            else if (strTag == GlbDtFormPrevStDt)
            {
                strParts = CommonData._APPCONFIG.PreviousStartDate.Split(Exclamation);

                if (strParts != null)
                    return "=" + strParts[0] + Exclamation + strParts[1];
            }
            else if (strTag == GlbDtFormPrevEnDt)
            {
                strParts = CommonData._APPCONFIG.PreviousEndDate.Split(Exclamation);

                if (strParts != null)
                    return "=" + strParts[0] + Exclamation + strParts[1];
            }
            else if (strTag == GlbDtFormPrev2PrevStDt)
            {
                strParts = CommonData._APPCONFIG.PrevToPrevStartDate.Split(Exclamation);

                if (strParts != null)
                    return "=" + strParts[0] + Exclamation + strParts[1];
            }
            else if (strTag == GlbDtFormPrev2PrevEnDt)
            {
                strParts = CommonData._APPCONFIG.PrevToPrevEndDate.Split(Exclamation);

                if (strParts != null)
                    return "=" + strParts[0] + Exclamation + strParts[1];
            }

            // This is reached only for text that matches none of the six tags.
            return string.Empty;
        }

        /// <summary>
        /// Retrieves the current year date prev status.
        /// </summary>
        /// <returns></returns>
        public static string GetCurrentYearDatePrevStatus()
        {
            string StartDatestr = string.Empty;
            string EndDatestr = string.Empty;

            // Each getter call rereads and reparses the cell, so GlobalDate, including its
            // possible write-back, runs twice per date in this method.
            if (GlobalCurrentStartDate() != DateTime.MinValue)
            {
                DateTime StartDate = GlobalCurrentStartDate();
                StartDatestr = StartDate.ToString("dd/MM/yyyy");
            }
            if (GlobalCurrentEndDate() != DateTime.MinValue)
            {
                DateTime EndDate = GlobalCurrentEndDate();
                EndDatestr = EndDate.ToString("dd/MM/yyyy");
            }

            // Both dates must be present. With 1 Apr 2023 and 31 Mar 2024 this gives
            // "01/04/2023-31/03/2024", and if either date is missing or before 1900 it gives null.
            if (StartDatestr != string.Empty && EndDatestr != string.Empty)
            {
                return StartDatestr + "-" + EndDatestr;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Retrieves the previous year date prev status.
        /// </summary>
        /// <returns></returns>
        public static string GetPreviousYearDatePrevStatus()
        {
            // This is the same construction as the current-period version, using the
            // previous-period start and end cells. It returns null when either date is missing.
            string StartDatestr = string.Empty;
            string EndDatestr = string.Empty;

            if (GlobalPreviousStartDate() != DateTime.MinValue)
            {
                DateTime StartDate = GlobalPreviousStartDate();
                StartDatestr = StartDate.ToString("dd/MM/yyyy");
            }
            if (GlobalPreviousEndDate() != DateTime.MinValue)
            {
                DateTime EndDate = GlobalPreviousEndDate();
                EndDatestr = EndDate.ToString("dd/MM/yyyy");
            }

            if (StartDatestr != string.Empty && EndDatestr != string.Empty)
            {
                return StartDatestr + "-" + EndDatestr;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Used to Retrieve Global unit.
        /// </summary>
        /// <returns>Unit of Currency</returns>
        public static string GlobalUnit()
        {
            // Reads the configured unit cell's raw Value2. A numeric cell is returned through
            // ToString, and an empty cell gives null.
            string[] datapoints = CommonData._APPCONFIG.GlobalUnit.Split('!');
            object value = ((Worksheet)CommonData._WORKBOOK.Sheets[datapoints[0]]).Range[datapoints[1]].Value2;

            return (value != null) ? value.ToString() : null;
        }

        /// <summary>
        /// Used to Retrieve Global Scale.
        /// </summary>
        /// <returns>Scale of Financial Data</returns>
        public static string GlobalScale()
        {
            // Reads the configured scale cell in the same way as GlobalUnit. An empty cell gives
            // null.
            string[] datapoints = CommonData._APPCONFIG.GlobalScale.Split('!');
            object value = ((Worksheet)CommonData._WORKBOOK.Sheets[datapoints[0]]).Range[datapoints[1]].Value2;

            return (value != null) ? value.ToString() : null;
        }

        /// <summary>
        /// Used to Retrieve Idenfiier Value.
        /// </summary>
        /// <returns>Idenfiier Value</returns>
        public static string GetIdentifier()
        {
            // Reads the configured identifier cell. A reference without '!' makes datapoints[1]
            // throw.
            string[] datapoints = CommonData._APPCONFIG.IdentifierCell.Split('!');
            object value = ((Worksheet)CommonData._WORKBOOK.Sheets[datapoints[0]]).Range[datapoints[1]].Value2;

            return (value != null) ? value.ToString() : null;
        }

        /// <summary>
        /// Used to Retrieve RestatedStatus
        /// </summary>
        public static string GetRestatedStatus()
        {
            // Returns "True" only when the restated element's value is exactly "No". Any other
            // value, null included, gives "False", because bool.ToString produces these
            // capitalised words.
            return (FilingInformationExec.GetValueForFilingInfoElement(FilingInfoConstant.RestatedElementId) == "No").ToString();
        }

        /// <summary>
        /// Used to Retrieve Nature of Report [c snlc]
        /// </summary>
        public static string GetNatureofReport()
        {
            // Returns the consolidated element's value as stored, with no mapping. The same
            // pass-through applies to the getters below.
            return FilingInformationExec.GetValueForFilingInfoElement(FilingInfoConstant.ConsolidatedElementId);
        }

        /// <summary>
        /// Used to Retrieve DocumentType/Tool Language.
        /// </summary>
        public static string GetToolLanguage()
        {
            return FilingInformationExec.GetValueForFilingInfoElement(FilingInfoConstant.ToolLanguageId);
        }

        /// <summary>
        /// Used to Retrieve Package Name.
        /// </summary>
        public static string GetPackageName()
        {
            return FilingInformationExec.GetValueForFilingInfoElement(FilingInfoConstant.PackageNameId);
        }

        /// <summary>
        /// Used to Retrieve IPO Status.
        /// </summary>
        public static string GetIPOStatus()
        {
            return FilingInformationExec.GetValueForFilingInfoElement(FilingInfoConstant.FirstYearElementId);
        }

        /// <summary>
        /// Used to Retrieve TaxonomyVersion.
        /// </summary>
        public static string GetTaxonomyVersion()
        {
            return FilingInformationExec.GetValueForFilingInfoElement(FilingInfoConstant.TaxVersionElementId);
        }

        /// <summary>
        /// Retrieves the typed dimension member.
        /// </summary>
        /// <param name="column">The column.</param>
        /// <param name="row">The row.</param>
        /// <param name="ws">The ws.</param>
        /// <param name="lytDet">The layout details.</param>
        /// <returns>typed dimension member</returns>
        public static List<DomainElement> GetTypedDimensionDomainForCell(string column, int row, ref Worksheet ws, ref LayoutDetails lytDet)
        {
            // Collects typed-dimension members that apply to the cell from the #DOM# header
            // placeholders. Each header value becomes a DomainElement whose dimension comes from
            // the placeholder's configured dimension. The list is empty, never null, when nothing
            // matches.
            List<DomainElement> lstDomEl = new List<DomainElement>();

            Object dom = ws.Range[lytDet.GetLeftDomainCol() + row].Value2;
            Object domel = ws.Range[column + lytDet.GetTopDomainRow()].Value2;
            List<XsdElement> ElementCollection = new List<XsdElement>();

            //Checks if left or top hierarchy member provided is a typed dimension member
            bool bTypedMemberFound = TypedMembers.IsTypedMemberPresentInLayout(ws, lytDet, ref ElementCollection);

            // Left headers are scanned only when the layout has a typed member. The top scan below
            // always runs, but its Find can only match elements that IsTypedMemberPresentInLayout
            // placed in ElementCollection.
            if (bTypedMemberFound)
            {
                //Check left hierarchy placeholder with the cell's row number to get the dimension
                var placeholders_hoz = lytDet.GetPlaceholderInRegion("#DOM#", PlaceholderType.Left);
                for (int temp1 = 0; temp1 < placeholders_hoz.Count; temp1++)
                {
                    // Reads the left header value on the cell's own row, in this placeholder's
                    // column.
                    object hdom = ws.Range[placeholders_hoz[temp1].StartCol + row].Value2;

                    // Empty headers and the "Total" label produce no member.
                    if (hdom != null && hdom.ToString() != TotalDom)
                    {
                        DomainElement domel_h = new DomainElement();
                        string columnHeader = lytDet.GetHycDimensionForDomainPlaceholder(placeholders_hoz[temp1], ref ws);
                        if (columnHeader.Contains(DomainElement.S_HycDimDom))
                        {
                            // Regex.Split treats S_HycDimDom as a pattern. Index [1] keeps the
                            // text after its first match as the dimension, and any later pieces
                            // are dropped.
                            domel_h.DimHref = Regex.Split(columnHeader, DomainElement.S_HycDimDom)[1];
                        }
                        else
                        {
                            domel_h.DimHref = columnHeader;
                        }
                        // The label is the header cell's raw value as text, and it carries the
                        // typed member's value.
                        domel_h.LabelValue = hdom.ToString();

                        // Check that the dimension is indeed a typed member.
                        if (ElementCollection.Find(p => p.Id == domel_h.DimHref.ElementId()) != null)
                        {
                            lstDomEl.Add(domel_h);
                        }
                    }
                }
            }

            //Check top hierarchy placeholder with the cell's column position to get the dimension
            var placeholders_ver = lytDet.GetPlaceholderInRegion("#DOM#", PlaceholderType.Top);
            for (int temp1 = 0; temp1 < placeholders_ver.Count; temp1++)
            {
                // Reads the top header value in the cell's own column, on this placeholder's row.
                object vdom = ws.Range[column + placeholders_ver[temp1].StartRow].Value2;

                if (vdom != null && vdom.ToString() != TotalDom)
                {
                    DomainElement domel_v = new DomainElement();
                    string columnHeader = lytDet.GetHycDimensionForDomainPlaceholder(placeholders_ver[temp1], ref ws);
                    if (columnHeader.Contains(DomainElement.S_HycDimDom))
                    {
                        domel_v.DimHref = Regex.Split(columnHeader, DomainElement.S_HycDimDom)[1];
                    }
                    else
                    {
                        domel_v.DimHref = columnHeader;
                    }
                    domel_v.LabelValue = vdom.ToString();

                    if (ElementCollection.Find(p => p.Id == domel_v.DimHref.ElementId()) != null)
                        lstDomEl.Add(domel_v);
                }
            }

            // An extra rule applies to the AR indebtedness layout when the cell's column lies past
            // the table placeholder's end column, compared through Asc().
            if ((CommonData.IsARIndebtednessLayout1(lytDet)) && (lytDet.TablePlaceholder.EndCol.Asc() < column.Asc()))
            {
                // The header is read four rows above the layout's start row. For example, with
                // StartRow 10 it comes from row 6.
                domel = ws.Range[column + (lytDet.StartRow - 4)].Value2;
                if (domel != null && domel.ToString() != TotalDom)
                {
                    DomainElement domel_tm = new DomainElement();
                    // This member is tied to the currency axis and, unlike the others, is not
                    // checked against ElementCollection.
                    domel_tm.DimHref = Constant.currencyAxis.ToString();
                    domel_tm.LabelValue = domel.ToString();

                    lstDomEl.Add(domel_tm);
                }
            }

            return lstDomEl;
        }

        /// <summary>
        /// Retrieves the Dimension member.
        /// </summary>
        /// <param name="column">The column.</param>
        /// <param name="row">The row.</param>
        /// <param name="ws">The ws.</param>
        /// <param name="lytDet">The layout details.</param>
        /// <returns>Dimension member</returns>
        public static List<DomainElement> GetDimensionDomainForCell(string column, int row, ref Worksheet ws, ref LayoutDetails lytDet, bool removeTotal = false)
        {
            // Joins the left domain column's value on this row with the top domain row's value in
            // this column. For example, "A" and "B" become "A" + S_DimCom + "B", and a single
            // non-empty side is used alone. The joined text is then parsed into a list.
            object dom = ws.Range[lytDet.GetLeftDomainCol() + row].Value2;
            object domel = ws.Range[column + lytDet.GetTopDomainRow()].Value2;

            string combinedDomain = "";

            if (dom != null)
            {
                combinedDomain = dom.ToString();
            }
            if (domel != null)
            {
                if (combinedDomain == string.Empty)
                {
                    combinedDomain = domel.ToString();
                }
                else
                {
                    combinedDomain += DomainElement.S_DimCom + domel.ToString();
                }
            }

            // When both header cells are empty, no list is built and the method returns null.
            if (combinedDomain != "")
            {
                List<DomainElement> lstDomEl = DomainElement.GetDomainList(combinedDomain);
                for (int i = 0; i < lstDomEl.Count; i++)
                {
                    // The flag chooses exactly one filter. True drops empty elements, and false
                    // drops only the restated dimension while keeping empty ones.
                    if (removeTotal)
                    {
                        if (lstDomEl[i].IsDomainElementEmpty())
                        {
                            // Decrementing i after RemoveAt makes the loop recheck the element
                            // that shifted into slot i.
                            lstDomEl.RemoveAt(i); i--;
                        }
                    }

                    if (!removeTotal)
                    {
                        // The configured restated value must contain ':'. Only the part after it
                        // is compared, so "x:RestatedAxis" matches elements whose dimension id is
                        // "RestatedAxis".
                        if (lstDomEl[i].DimHref.ElementId() == CommonData._APPCONFIG.RestatedDimDom.Split(':')[1])
                        {
                            lstDomEl.RemoveAt(i);
                            i--;
                        }
                    }
                }

                // A list emptied by filtering is reported as null, not as an empty list.
                return lstDomEl.Count == 0 ? null : lstDomEl;
            }

            return null;
        }

        /// <summary>
        /// Retrieves the domain element for cell.
        /// </summary>
        /// <param name="column">The column.</param>
        /// <param name="row">The row.</param>
        /// <param name="ws">The ws.</param>
        /// <param name="lytDet">The layout details.</param>
        /// <returns>Domain element</returns>
        public static DomainElement GetDomainElementForCell(string column, int row, Worksheet ws, LayoutDetails lytDet)
        {
            // For a cell that itself lies in a #DOM# placeholder, returns one member of the
            // combined domain header. The placeholder's position among the same side's #DOM#
            // placeholders picks which member.
            DomainElement domEl = null;

            try
            {
                // Missing layout, empty column or a row below 1 returns null without touching the
                // sheet.
                if (lytDet != null && (!string.IsNullOrEmpty(column)) && row > 0)
                {
                    LayoutEditorBL objLayout = new LayoutEditorBL();
                    Placeholder ph = objLayout.GetPlaceholderForCell(column, row, ref lytDet);

                    if (ph != null && ph.PlaceholderId == "#DOM#")
                    {
                        if (lytDet.IsPlaceholderHorizontal(ph))
                        {
                            List<Placeholder> phs = lytDet.TopPlaceholders().FindAll(p => p.PlaceholderId == "#DOM#");
                            if (phs != null)
                            {
                                // IndexOf gives -1 when ph is not among these placeholders, which
                                // leaves null. Otherwise, for example, the third top #DOM#
                                // placeholder gives index 2 into the combined header.
                                int iindex = phs.IndexOf(ph);
                                if (iindex >= 0 && iindex < phs.Count)
                                {
                                    // The combined domain header row is read for this column, not
                                    // the placeholder's own row.
                                    string dom = Convert.ToString(ws.Range[column + lytDet.GetTopDomainRow()].Value2);
                                    domEl =DomainElement.GetDomainElement(dom, iindex);
                                }
                            }
                        }
                        else
                        {
                            List<Placeholder> phs = lytDet.LeftPlaceholders().FindAll(p => p.PlaceholderId == "#DOM#");
                            if (phs != null)
                            {
                                int iindex = phs.IndexOf(ph);
                                if (iindex >= 0 && iindex < phs.Count)
                                {
                                    string hDom = Convert.ToString(ws.Range[lytDet.GetLeftDomainCol() + row].Value2);
                                    domEl = DomainElement.GetDomainElement(hDom, iindex);
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
            }

            return domEl;
        }

        /// <summary>
        /// Retrieves the left dimension member.
        /// </summary>
        /// <param name="column">The column.</param>
        /// <param name="row">The row.</param>
        /// <param name="ws">The ws.</param>
        /// <param name="lytDet">The layout details.</param>
        /// <returns>left dimension member</returns>
        public static List<DomainElement> GetLftDimenstionDomainForCell(string column, int row, ref Worksheet ws, ref LayoutDetails lytDet)
        {
            // Parses only the left domain column's value on this row. The column argument is not
            // read here.
            Object dom = ws.Range[lytDet.GetLeftDomainCol() + row].Value2;

            string strDom = string.Empty;

            if (dom != null)
            {
                strDom = dom.ToString();

                List<DomainElement> lstDomainElement = DomainElement.GetDomainList(strDom);
                // Removing in place with i-- means consecutive empty elements are all dropped. For
                // example, [empty, empty, X] ends as [X].
                for (int i = 0; i < lstDomainElement.Count; i++)
                {
                    if (lstDomainElement[i].IsDomainElementEmpty())
                    {
                        lstDomainElement.RemoveAt(i); i--;
                    }
                }

                // Null covers both an empty header cell and a header whose elements were all
                // empty.
                return lstDomainElement.Count == 0 ? null : lstDomainElement;
            }

            return null;

        }
        /// <summary>
        /// Retrieves the Top dimension member.
        /// </summary>
        /// <param name="column">The column.</param>
        /// <param name="row">The row.</param>
        /// <param name="ws">The ws.</param>
        /// <param name="lytDet">The layout details.</param>
        /// <returns>Top dimension member</returns>
        public static List<DomainElement> GetTopDimensionDomainForCell(string column, int row, ref Worksheet ws, ref LayoutDetails lytDet)
        {
            // Mirrors the left version, using the top domain row's value in this column.
            Object dom = ws.Range[column + lytDet.GetTopDomainRow()].Value2;

            string strDom = string.Empty;

            if (dom != null)
            {
                strDom = dom.ToString();

                List<DomainElement> lstDomainElement = DomainElement.GetDomainList(strDom);
                for (int i = 0; i < lstDomainElement.Count; i++)
                {
                    if (lstDomainElement[i].IsDomainElementEmpty())
                    {
                        lstDomainElement.RemoveAt(i); i--;
                    }
                }

                return lstDomainElement.Count == 0 ? null : lstDomainElement;
            }

            return null;
        }

        /// <summary>
        /// Retrieves the primary element for cell.
        /// </summary>
        /// <param name="column">The column.</param>
        /// <param name="row">The row.</param>
        /// <param name="ws">The ws.</param>
        /// <param name="lytDet">The layout details.</param>
        /// <param name="prPlc">The precedence placeholder.</param>
        /// <returns></returns>
        public static PrimaryElement GetPrimaryElementForCell(string column, int row, ref Worksheet ws, ref LayoutDetails lytDet, Placeholder prPlc = null, bool getLabel = true)
        {
            // Resolves the primary element for a cell, retrying the whole lookup up to five times.
            // After each exception it forces a garbage collection and tries again. The fifth
            // failure logs the last exception and throws a generic one.
            int exceptionCounter = 0;
            Exception gpexception = null;
            while (exceptionCounter < 5)
            {
                try
                {
                    // The custom-range list is loaded once, from this call's sheet and layout, and
                    // kept in CommonData. Later calls reuse it, even for other sheets, and filter
                    // it by sheet name.
                    if (CommonData._lstCustomRange == null)
                        CommonData._lstCustomRange = LayoutData.GetCustomDatapointList(ws.Name, lytDet);

                    string sheetName = ws.Name;

                    if (CommonData._lstCustomRange != null && CommonData._lstCustomRange.Count > 0)
                    {
                        // The address is the column text joined to the row, as in "C12", so the
                        // match depends on the same casing as the stored CellAddress.
                        CustomRange lstCustRange = CommonData._lstCustomRange.Find(p => p.CellAddress == column + row && p.SheetName == sheetName);
                        if (lstCustRange != null)
                        {
                            // A custom entry with an href overrides the layout. The entry's Scale
                            // fills LabelValue, indent is 0, and DomElHref is left unset.
                            if (!string.IsNullOrEmpty(lstCustRange.PrimaryHref))
                            {
                                PrimaryElement prEl = new PrimaryElement();
                                prEl.SetElHrfLabRol(lstCustRange.PrimaryHref);
                                prEl.LabelValue = lstCustRange.Scale;
                                prEl.IndentLevel = 0;
                                prEl.Row = row;
                                prEl.Column = column;
                                return prEl;
                            }
                        }
                    }

                    object prim = null;
                    object pri = null;
                    string strpr = string.Empty;
                    string lblval = string.Empty;
                    int indent = 0;

                    if (!lytDet.isTupleLayout())
                    {
                        // Both candidates are read first, and the precedence placeholder then
                        // decides which one survives.
                        prim = ws.Range[lytDet.GetLeftPrimaryCol() + row].Value2;
                        pri = ws.Range[column + lytDet.GetTopPrimaryRow()].Value2;

                        // Callers may pass the precedence placeholder to avoid looking it up on
                        // every cell.
                        if (prPlc == null)
                            prPlc = lytDet.GetPrecedencePlaceholder("#PRIM#");

                        // A vertical precedence placeholder means the primary element comes from
                        // the left column on this row, so the top value is discarded.
                        if (lytDet.IsPlaceholderVertical(prPlc))
                        {
                            pri = null;
                            if (getLabel)
                            {
                                lblval = Convert.ToString(ws.Range[prPlc.StartCol + row].Value2);
                                indent = Convert.ToInt32(Convert.ToString(ws.Range[prPlc.StartCol + row].IndentLevel));
                                if (!string.IsNullOrEmpty(lblval))
                                {
                                    // Labels starting with "*" are indented one step further, so
                                    // "*Other" at indent 2 becomes 3. At indent 0 the label keeps
                                    // indent 0.
                                    if (lblval.StartsWith("*") && indent > 0)
                                    {
                                        indent = indent + 1;
                                    }
                                }
                            }

                        }
                        else
                        {
                            // A horizontal precedence placeholder means the primary element comes
                            // from the top row in this column, so the left value is discarded.
                            prim = null;
                            if (getLabel)
                            {
                                lblval = Convert.ToString(ws.Range[column + prPlc.StartRow].Value2);
                                indent = Convert.ToInt32(Convert.ToString(ws.Range[prPlc.StartCol + row].IndentLevel));
                                if (!string.IsNullOrEmpty(lblval))
                                {
                                    if (lblval.StartsWith("*") && indent > 0)
                                    {
                                        indent = indent + 1;
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // Tuple layouts take the element from the tuple relation row, keeping only
                        // the text after the last ':', so "a:b:c" becomes "c".
                        pri = ws.Range[column + lytDet.GetTupleRelationRow()].Value2;
                        string tuple = Convert.ToString(pri);
                        if (!string.IsNullOrEmpty(tuple))
                        {
                            if (tuple.Contains(':'))
                            {
                                pri = tuple.Substring(tuple.LastIndexOf(':') + 1);
                            }
                        }
                    }

                    // At most one of prim and pri is set on the non-tuple path. On the tuple path
                    // only pri is read, so the later assignment decides only when both are
                    // present.
                    if (prim != null)
                        strpr = prim.ToString();

                    if (pri != null)
                        strpr = pri.ToString();

                    // An empty primary value returns null straight away, without retrying.
                    if (strpr != string.Empty)
                    {
                        PrimaryElement prEl = new PrimaryElement();
                        prEl.SetElHrfLabRol(strpr);
                        prEl.LabelValue = lblval;
                        prEl.IndentLevel = indent;
                        prEl.Row = row;
                        prEl.Column = column;
                        // The two domain headers are joined with S_DimCom even when one is empty,
                        // which can give a string such as S_DimCom + "X".
                        prEl.DomElHref = Convert.ToString(ws.Range[lytDet.GetLeftDomainCol() + row].Value2) + DomainElement.S_DimCom + Convert.ToString(ws.Range[column + lytDet.GetTopDomainRow()].Value2);
                        return prEl;
                    }

                    return null;
                }
                catch (Exception ex)
                {
                    // Each failed attempt frees memory before the next try. The finally block
                    // counts every attempt, including one that returns.
                    CommonData.GcCollect();
                    gpexception = ex;
                }
                finally
                {
                    exceptionCounter++;
                }
            }
            if (gpexception != null)
                ApplicationLog.WriteLog(gpexception);
            // The thrown exception carries only the method name, and the original exception is
            // recorded only in the log.
            throw new Exception("GetPrimaryElementForCell");
        }

        /// <summary>
        /// Retrieves the primary element for cell.
        /// </summary>
        /// <param name="column">The column.</param>
        /// <param name="row">The row.</param>
        /// <param name="ws">The ws.</param>
        /// <param name="lytDet">The layout details.</param>
        /// <param name="prPlc">The precedence placeholder.</param>
        /// <returns></returns>
        public static PrimaryElement GetPrimaryElementForCell_WOLbl(string column, int row, ref Worksheet ws, ref LayoutDetails lytDet, Placeholder prPlc)
        {
            // Skips the label and indent reads, so for layout-derived elements LabelValue is ""
            // and IndentLevel is 0.
            return GetPrimaryElementForCell(column, row, ref ws, ref lytDet, prPlc, false);
        }
        /// <summary>
        /// Retrieves the layout start date.
        /// </summary>
        /// <param name="ws">The ws.</param>
        /// <param name="lytDet">The layout details.</param>
        /// <returns>layout start date</returns>
        public static DateTime GetLayoutStartDate(ref Worksheet ws, ref LayoutDetails lytDet)
        {
            Object sdate = null;
            // Only the first #GLSTDT# placeholder is used.
            Placeholder plc = lytDet.Placeholders.Find(p => p.PlaceholderId == "#GLSTDT#");
            if (plc == null)
            {
                return DateTime.MinValue;
            }
            else
            {
                // When the placeholder spans more than one cell, Value2 is an object[,] whose text
                // does not parse, so the result becomes DateTime.MinValue.
                sdate = ws.Range[plc.StartCol + plc.StartRow, plc.EndCol + plc.EndRow].Value2;
                if (sdate != null)
                {
                    string dt = sdate.ToString();
                    DateTime dt_o = DateTime.MinValue;
                    // A failed parse leaves DateTime.MinValue. Unlike GlobalDate, there is no
                    // check for years before 1900 here.
                    DateTime.TryParse(dt, out dt_o);
                    return dt_o;
                }
                else
                {
                    return DateTime.MinValue;
                }
            }
        }

        /// <summary>
        /// Retrieves the layout end date.
        /// </summary>
        /// <param name="ws">The ws.</param>
        /// <param name="lytDet">The layout details.</param>
        /// <returns>layout end date</returns>
        public static DateTime GetLayoutEndDate(ref Worksheet ws, ref LayoutDetails lytDet)
        {
            Object edate = null;
            // Works the same way as GetLayoutStartDate, using the first #GLENDT# placeholder.
            Placeholder plc = lytDet.Placeholders.Find(p => p.PlaceholderId == "#GLENDT#");
            if (plc == null)
            {
                return DateTime.MinValue;
            }
            else
            {
                edate = ws.Range[plc.StartCol + plc.StartRow, plc.EndCol + plc.EndRow].Value2;
                if (edate != null)
                {
                    string dt = edate.ToString();
                    DateTime dt_o = DateTime.MinValue;
                    DateTime.TryParse(dt, out dt_o);
                    return dt_o;
                }
                else
                {
                    return DateTime.MinValue;
                }
            }
        }

        /// <summary>
        /// Retrieves the layout scale.
        /// </summary>
        /// <param name="ws">The ws.</param>
        /// <param name="lytDet">The layout details.</param>
        /// <returns>layout scale</returns>
        public static string GetLayoutScale(ref Worksheet ws, ref LayoutDetails lytDet)
        {
            object scl = null;
            Placeholder plc = lytDet.Placeholders.Find(p => p.PlaceholderId == "#GLSCL#");

            // A layout without the placeholder gives string.Empty, while a placeholder over an
            // empty cell gives null, so callers can tell the two apart.
            if (plc == null)
            {
                return string.Empty;
            }
            else
            {
                scl = ws.Range[plc.StartCol + plc.StartRow, plc.EndCol + plc.EndRow].Value2;
                if (scl != null)
                {
                    string str = scl.ToString();
                    return str;
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Retrieves the layout unit.
        /// </summary>
        /// <param name="ws">The ws.</param>
        /// <param name="lytDet">The layout details.</param>
        /// <returns>layout unit</returns>
        public static string GetLayoutUnit(ref Worksheet ws, ref LayoutDetails lytDet)
        {
            object unt = null;
            // Has the same empty-versus-null split as GetLayoutScale, for the #GLUN# placeholder.
            Placeholder plc = lytDet.Placeholders.Find(p => p.PlaceholderId == "#GLUN#");

            if (plc == null)
            {
                return string.Empty;
            }
            else
            {
                unt = ws.Range[plc.StartCol + plc.StartRow, plc.EndCol + plc.EndRow].Value2;
                if (unt != null)
                {
                    string str = unt.ToString();
                    return str;
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Retrieves the local start date.
        /// </summary>
        /// <param name="column">The column.</param>
        /// <param name="row">The row.</param>
        /// <param name="ws">The ws.</param>
        /// <param name="lytDet">The layout details.</param>
        /// <returns>local start date</returns>
        public static DateTime GetLocalStartDate(string column, int row, ref Worksheet ws, ref LayoutDetails lytDet)
        {
            // Picks the #STDT# placeholder that applies and reads the value where it meets the
            // cell. A vertical placeholder is read in its own column on the cell's row, and a
            // horizontal one on its own row in the cell's column.
            List<Placeholder> dts = lytDet.Placeholders.FindAll(p => p.PlaceholderId == "#STDT#");
            Object dt = null;

            if (dts.Count == 0)
            { return DateTime.MinValue; }

            if (dts.Count > 0)
            {
                Placeholder plc = null;
                // One placeholder is used directly, and with two the one marked Precedence is
                // used. Three or more, or two with neither marked, leave plc null, and it is
                // passed on as is.
                if (dts.Count == 1)
                {
                    plc = dts[0];
                }
                else if (dts.Count == 2)
                {
                    Placeholder precedence_dt = dts.Find(p => p.Precedence == true);
                    plc = precedence_dt;
                }

                if (lytDet.IsPlaceholderVertical(plc))
                {
                    dt = ws.Range[plc.StartCol + row].Value2;
                }
                else if (lytDet.IsPlaceholderHorizontal(plc))
                {
                    dt = ws.Range[column + plc.StartRow].Value2;
                }
            }

            // A placeholder that is neither vertical nor horizontal leaves dt null, which gives
            // DateTime.MinValue, as an unparseable value does.
            if (dt != null)
            {
                string dt_str = dt.ToString();

                DateTime dt_o = DateTime.MinValue;
                DateTime.TryParse(dt_str, out dt_o);
                return dt_o;
            }

            return DateTime.MinValue;
        }


        /// <summary>
        /// Retrieves the local end date.
        /// </summary>
        /// <param name="column">The column.</param>
        /// <param name="row">The row.</param>
        /// <param name="ws">The ws.</param>
        /// <param name="lytDet">The layout details.</param>
        /// <returns>local end date</returns>
        public static DateTime GetLocalEndDate(string column, int row, ref Worksheet ws, ref LayoutDetails lytDet)
        {
            // Follows the same selection as GetLocalStartDate, using #ENDT# placeholders.
            List<Placeholder> dts = lytDet.Placeholders.FindAll(p => p.PlaceholderId == "#ENDT#");
            Object dt = null;

            if (dts.Count == 0)
            {
                return DateTime.MinValue;
            }

            if (dts.Count > 0)
            {
                Placeholder plc = null;

                if (dts.Count == 1)
                {
                    plc = dts[0];
                }
                else if (dts.Count == 2)
                {
                    Placeholder precedence_dt = dts.Find(p => p.Precedence == true);
                    plc = precedence_dt;
                }

                if (lytDet.IsPlaceholderVertical(plc))
                {
                    dt = ws.Range[plc.StartCol + row].Value2;
                }
                else if (lytDet.IsPlaceholderHorizontal(plc))
                {
                    dt = ws.Range[column + plc.StartRow].Value2;
                }
            }

            if (dt != null)
            {
                string dt_str = dt.ToString();

                DateTime dt_o = DateTime.MinValue;
                DateTime.TryParse(dt_str, out dt_o);

                return dt_o;
            }

            return DateTime.MinValue;
        }

        /// <summary>
        /// Retrieves the local scale.
        /// </summary>
        /// <param name="column">The column.</param>
        /// <param name="row">The row.</param>
        /// <param name="ws">The ws.</param>
        /// <param name="lytDet">The layout details.</param>
        /// <returns>local scale</returns>
        public static string GetLocalScale(string column, int row, ref Worksheet ws, ref LayoutDetails lytDet)
        {
            // Follows the same placeholder selection as the local date getters, for #SCL#. Here a
            // missing placeholder gives null, unlike GetLayoutScale's string.Empty.
            List<Placeholder> scls = lytDet.Placeholders.FindAll(p => p.PlaceholderId == "#SCL#");
            Object scl = null;

            if (scls.Count == 0)
            {
                return null;
            }

            if (scls.Count > 0)
            {
                Placeholder plc = null;
                if (scls.Count == 1)
                {
                    plc = scls[0];
                }
                else if (scls.Count == 2)
                {
                    Placeholder precedence_scl = scls.Find(p => p.Precedence == true);
                    plc = precedence_scl;
                }
                if (lytDet.IsPlaceholderVertical(plc))
                {
                    scl = ws.Range[plc.StartCol + row].Value2;
                }
                else if (lytDet.IsPlaceholderHorizontal(plc))
                {
                    scl = ws.Range[column + plc.StartRow].Value2;
                }
            }

            if (scl != null)
            {
                string scl_str = scl.ToString();
                return scl_str;
            }

            return null;
        }

        /// <summary>
        /// Retrieves the local unit.
        /// </summary>
        /// <param name="column">The column.</param>
        /// <param name="row">The row.</param>
        /// <param name="ws">The ws.</param>
        /// <param name="lytDet">The layout details.</param>
        /// <returns>local unit</returns>
        public static string GetLocalUnit(string column, int row, ref Worksheet ws, ref LayoutDetails lytDet)
        {
            // Follows the same selection for #UN#, returning the raw cell value as text, or null
            // when there is no placeholder or the cell is empty.
            List<Placeholder> uns = lytDet.Placeholders.FindAll(p => p.PlaceholderId == "#UN#");
            Object unt = null;

            if (uns.Count == 0)
            {
                return null;
            }

            if (uns.Count > 0)
            {
                Placeholder plc = null;
                if (uns.Count == 1)
                {
                    plc = uns[0];
                }
                else if (uns.Count == 2)
                {
                    Placeholder precedence_unt = uns.Find(p => p.Precedence == true);
                    plc = precedence_unt;
                }
                if (lytDet.IsPlaceholderVertical(plc))
                {
                    unt = ws.Range[plc.StartCol + row].Value2;
                }
                else if (lytDet.IsPlaceholderHorizontal(plc))
                {
                    unt = ws.Range[column + plc.StartRow].Value2;
                }
            }

            if (unt != null)
            {
                string unt_str = unt.ToString();
                return unt_str;
            }
            return null;
        }

    }
}
