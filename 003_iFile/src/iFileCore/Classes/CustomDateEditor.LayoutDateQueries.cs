/*
 * Answers date questions about the date header cells of report layouts in an Excel worksheet. Each
 * layout's table spans a column range, and a "#STDT#" top placeholder marks a row holding
 * start-date text, with the end date one row below it. IsDatePlaceholderPresentInLayout gathers
 * the related group or company layouts of a sheet and passes each column range to
 * CheckWhetherDateIsPresentInCurrentColumnRange. GetDifferentLayoutDates collects the distinct
 * date pairs already in those headers, split into consolidated and separate lists.
 * GetCombineDateFormula builds a cell formula that shows such header cells as a date label, and
 * the other two methods pick columns or a root layout for a tag.
 */
using System;
using System.Collections.Generic;


namespace iFile.iFileCore.Classes
{
    partial class CustomDateEditor
    {
        /// <summary>
        /// Builds an Excel formula, not a value, so the label follows later edits to the header
        /// cells. IsYear is set to false and never changed. The result is null when either date
        /// string is null or empty.
        /// </summary>
        private string GetCombineDateFormula(string StDate, string EndDate, Microsoft.Office.Interop.Excel.Range rg1,string sheetName, out bool IsYear)
        {
            IsYear = false;
            string strFormula=null;
            try
            {
                if (StDate != null && EndDate != null && StDate != string.Empty && EndDate != string.Empty)
                {
                    //Calculate startcol and end cols.
                    string sCol = rg1.Column.Chr() + rg1.Row;
                    string eCol = rg1.Column.Chr() + (rg1.Row + 1);
                    SheetDetails sDet = new SheetDetails(sheetName);
                    // Convert.ToDateTime throws on text it cannot parse, and the catch rethrows
                    // it, so callers get the exception instead of a null formula.
                    DateTime sDate = Convert.ToDateTime(StDate);
                    DateTime eDate = Convert.ToDateTime(EndDate);
                    DateTime PreviousStDate = GetPlaceholderValue.GlobalPreviousToPreviousStartDate();
                    DateTime PreviousEndDate = GetPlaceholderValue.GlobalPreviousToPreviousEndDate();
                    // Each MID reads cell text in dd/MM/yyyy layout: characters 7 to 10 give the
                    // year, 4 to 5 the month, and 1 to 2 the day. For "31/03/2024" this gives
                    // DATE(2024,03,31). For these two packages only the end date is shown,
                    // whatever the period.
                    if (CommonData._PackageName == "EA" || CommonData._PackageName == "AR")
                        strFormula = "=TEXT(DATE(MID(" + eCol + ",7,4),MID(" + eCol + ",4,2),MID(" + eCol + ",1,2))," + "\"" + "dd/MM/yyyy" + "\"" + ")";
                    else if (eDate.AddYears(-1).AddDays(1) == sDate)//Means it is either year.
                    {
                        strFormula = "=TEXT(DATE(MID(" + sCol + ",7,4),MID(" + sCol + ",4,2),MID(" + sCol + ",1,2))," + "\"" + "dd/MM/yyyy" + "\"" + ")&" + "\" - \"" + "&TEXT(DATE(MID(" + eCol + ",7,4),MID(" + eCol + ",4,2),MID(" + eCol + ",1,2))," + "\"" + "dd/MM/yyyy" + "\"" + ")";
                    }
                    else if (CommonData._BALANCESHEETS.Contains(sheetName))
                        strFormula = "=TEXT(DATE(MID(" + eCol + ",7,4),MID(" + eCol + ",4,2),MID(" + eCol + ",1,2))," + "\"" + "dd/MM/yyyy" + "\"" + ")";
                    else
                        strFormula = "=TEXT(DATE(MID(" + sCol + ",7,4),MID(" + sCol + ",4,2),MID(" + sCol + ",1,2))," + "\"" + "dd/MM/yyyy" + "\"" + ")&" + "\" - \"" + "&TEXT(DATE(MID(" + eCol + ",7,4),MID(" + eCol + ",4,2),MID(" + eCol + ",1,2))," + "\"" + "dd/MM/yyyy" + "\"" + ")";
                }
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            return strFormula;
        }
        /// <summary>
        /// Takes columns from the primary or the domain placeholders, whichever is the Top
        /// precedence, checking primary first. An empty result falls back to the table's end
        /// column. The result stays null when neither is Top, and any exception is swallowed, which
        /// also returns null.
        /// </summary>
        public string GetPartialColumnsInLayout(Microsoft.Office.Interop.Excel.Worksheet currWs, LayoutDetails lyt, string strTag)
        {
            string strPartial = null;
            try
            {
                if (lyt.GetPrimaryPrecedancePlaceholder(lyt) == PlaceholderType.Top)//Primary Data has precedance.
                {
                    strPartial = GetPrimaryColumns(currWs, lyt, strTag);
                }
                else if (lyt.GetDomainPrecedancePlaceholder(lyt) == PlaceholderType.Top)
                {
                    strPartial = GetDomainColumns(currWs, lyt, strTag);
                }
                // Only an empty string triggers the fallback; a null from either lookup is
                // returned as null.
                if (strPartial == string.Empty)
                {
                    strPartial = lyt.TablePlaceholder.EndCol;
                }
            }
            catch
            {
            }
            return strPartial;
        }
        /// <summary>
        /// Finds the layout to treat as the root among those related to lytDet on this sheet.
        /// Returns null for an unknown tag, for no related layouts or on any exception.
        /// </summary>
        public LayoutDetails GetRootLayoutForGroupOrCompany(LayoutDetails lytDet, Microsoft.Office.Interop.Excel.Worksheet currWs, string strTag)
        {

            LayoutDetails lytRoot = null;
            try
            {
                LayoutEditorBL layoutBl = new LayoutEditorBL();
                List<LayoutDetails> lstAllGroupCompanyDetails = layoutBl.GetRelatedLayoutDetails(currWs.Name, lytDet.LayoutIndex);
                if (lstAllGroupCompanyDetails != null && lstAllGroupCompanyDetails.Count > 0)
                {
                    // For a group view, the first layout flagged IsRoot wins; list order decides
                    // between several.
                    if (strTag == "Consolidated")
                    {
                        foreach (LayoutDetails l in lstAllGroupCompanyDetails)
                        {
                            if (l.IsRoot)
                            {
                                lytRoot = l;
                                break;
                            }
                        }
                    }
                    else if (strTag == "Separate")
                    {
                        string strCompanyId;
                        foreach (LayoutDetails l in lstAllGroupCompanyDetails)
                        {
                            if (GroupCompanyEditor.IsComapanyPlaceholderPresent(l, currWs, out strCompanyId))
                            {
                                lytRoot = l;
                                break;
                            }
                        }
                    }
                }
            }
            catch
            {
            }
            return lytRoot;
        }
        /// <summary>
        /// Reports whether some related layout already has a header with exactly this start and end
        /// date text. IsCustomDatePlc tells the caller whether the matched start cell carries a
        /// custom-date comment. Any exception, including a null related list in the second branch,
        /// ends in false.
        /// </summary>
        public static bool IsDatePlaceholderPresentInLayout(string StDate, string EndDate, Microsoft.Office.Interop.Excel.Worksheet currWs, LayoutDetails lytDet, string strTag, out bool IsCustomDatePlc)
        {
            IsCustomDatePlc = false;
            LayoutEditorBL layBl = new LayoutEditorBL();
            try
            {
                // For layouts customised by date, each related layout from GroupCompanyEditor is
                // checked over its whole table range. Tags other than "Consolidated" and
                // "Separate" find nothing.
                if (Convert.ToBoolean(lytDet.LytCustomization.LayoutByDate))
                {
                    GroupCompanyEditor gcEdit = new GroupCompanyEditor();
                    if (strTag == "Consolidated")//Means group to check.
                    {
                        List<LayoutDetails> lstAllGroups = gcEdit.GetRelatedLayoutsForGroupCompany(lytDet, currWs, "Consolidated");
                        if (lstAllGroups != null)
                        {
                            foreach (LayoutDetails lyt in lstAllGroups)
                            {
                                if (CheckWhetherDateIsPresentInCurrentColumnRange(StDate, EndDate, lyt.TablePlaceholder.StartCol, lyt.TablePlaceholder.EndCol, currWs, lyt, out IsCustomDatePlc))
                                    return true;
                            }
                        }
                    }
                    else if (strTag == "Separate")
                    {
                        List<LayoutDetails> lstAllGroups = gcEdit.GetRelatedLayoutsForGroupCompany(lytDet, currWs, "Separate");
                        if (lstAllGroups != null)
                        {
                            foreach (LayoutDetails lyt in lstAllGroups)
                            {
                                if (CheckWhetherDateIsPresentInCurrentColumnRange(StDate, EndDate, lyt.TablePlaceholder.StartCol, lyt.TablePlaceholder.EndCol, currWs, lyt, out IsCustomDatePlc))
                                    return true;
                            }
                        }
                    }
                }
                else
                {
                    // In this branch the column range comes from lytDet's table, narrowed at the
                    // company column, while the placeholders and cells are read through each
                    // related layout l.
                    bool isGroupAlsoCustomizeBasedOnCompany = false;
                    string strCompanyID;
                    if (Convert.ToBoolean(lytDet.LytCustomization.LayoutByCompany))
                        isGroupAlsoCustomizeBasedOnCompany = true;
                    List<LayoutDetails> lstAllCompanyOrConsolidated = layBl.GetRelatedLayoutDetails(currWs.Name,lytDet.LayoutIndex);
                    for (int i = 0; i < lstAllCompanyOrConsolidated.Count; i++)
                    {
                        LayoutDetails l = lstAllCompanyOrConsolidated[i];
                        bool isCompanyPlaceolderPreent = GroupCompanyEditor.IsComapanyPlaceholderPresent(l, currWs, out strCompanyID);
                        // When the layout is also customised by company, group views skip layouts
                        // with a company placeholder, and company views skip layouts without one.
                        if (isGroupAlsoCustomizeBasedOnCompany)
                        {
                            if (strTag == "Separate" && !isCompanyPlaceolderPreent || strTag == "Consolidated" && isCompanyPlaceolderPreent)
                                continue;
                        }
                        string startCol = lytDet.TablePlaceholder.StartCol;
                        string endCol = lytDet.TablePlaceholder.EndCol;
                        if (strTag == "Consolidated")
                        {
                            if (strCompanyID != null)
                            {
                                // The group columns end one step before the company column, using
                                // Asc and Chr in turn.
                                endCol = (strCompanyID.Asc() - 1).Chr();
                            }
                        }
                        else if (strTag == "Separate")
                        {
                            if (strCompanyID != null)
                            {
                                // Company columns start at the company column and run to the
                                // table's end column.
                                startCol = strCompanyID;
                            }
                        }
                        if (CheckWhetherDateIsPresentInCurrentColumnRange(StDate, EndDate, startCol, endCol, currWs, l, out IsCustomDatePlc))
                            return true;
                    }
                }
            }
            catch
            {
            }
            return false;
        }
        /// <summary>
        /// Walks every column from startCol to endCol inclusive and compares header cell text with
        /// the requested strings by exact string equality. No parsing is done, so "1/4/2024" does
        /// not match "01/04/2024". Returns at the first match.
        /// </summary>
        internal static bool CheckWhetherDateIsPresentInCurrentColumnRange(string StDate, string EndDate, string startCol, string endCol, Microsoft.Office.Interop.Excel.Worksheet currWs, LayoutDetails lytDet, out bool IsCustomDatePlc)
        {
            IsCustomDatePlc = false;
            bool isCurrentDatePlaceholderPresent = false;
            int colIndex = startCol.Asc();
            while (colIndex <= endCol.Asc())
            {
                // Every "#STDT#" placeholder in the layout is checked in this column, and its row
                // gives the start cell and the row below gives the end cell.
                foreach (Placeholder p in lytDet.TopPlaceholders())
                {
                    if (p.PlaceholderId == "#STDT#")
                    {
                        isCurrentDatePlaceholderPresent = true;
                        Microsoft.Office.Interop.Excel.Range startRange = currWs.Range[colIndex.Chr() + p.StartRow];
                        Microsoft.Office.Interop.Excel.Range endRange = currWs.Range[colIndex.Chr() + (p.StartRow + 1)];
                        string startDate = Convert.ToString(startRange.Value2);
                        string endDate = Convert.ToString(endRange.Value2);
                        // Both cells filled: a match needs both texts equal to the requested pair.
                        if (!string.IsNullOrEmpty(startDate) && !string.IsNullOrEmpty(endDate))
                        {
                            if (startDate == StDate && endDate == EndDate)
                            {
                                if (CommentData.HasCustomDateComment(ref startRange))
                                    IsCustomDatePlc = true;
                                return true;
                            }
                        }
                        else if (string.IsNullOrEmpty(startDate) && string.IsNullOrEmpty(endDate))
                        {
                            // Both cells empty match only a request for "01/01/0001" twice, the
                            // dd/MM/yyyy text of DateTime.MinValue, which stands for an unset
                            // date. A half-filled pair never matches.
                            if (StDate == "01/01/0001" && EndDate == "01/01/0001")
                            {
                                if (CommentData.HasCustomDateComment(ref startRange))
                                    IsCustomDatePlc = true;
                                return true;
                            }
                        }
                    }
                }
                // Without any "#STDT#" placeholder, the layout's date is taken to be the global
                // current period. It is compared as dd/MM/yyyy text, and the check repeats for
                // each column with the same result.
                if (!isCurrentDatePlaceholderPresent)
                {
                    DateTime FirstDateGlobal = GetPlaceholderValue.GlobalCurrentStartDate();
                    DateTime SecondDateGlobal = GetPlaceholderValue.GlobalCurrentEndDate();
                    string startDateGlobal = FirstDateGlobal.ToString("dd/MM/yyyy");
                    string endDateGlobal = SecondDateGlobal.ToString("dd/MM/yyyy");
                    if (startDateGlobal == StDate && endDateGlobal == EndDate)
                        return true;
                }
                colIndex++;
            }
            return false;
        }
        /// <summary>
        /// Lists the distinct start/end date pairs in the header columns of every related layout.
        /// Company columns and group columns are kept apart. Returns an empty list when there are
        /// no related layouts.
        /// </summary>
        public List<DateValue> GetDifferentLayoutDates(LayoutDetails lytDet, Microsoft.Office.Interop.Excel.Worksheet currWs, string strTag)
        {
            List<DateValue> lstDif = new List<DateValue>();
            LayoutEditorBL layBl = new LayoutEditorBL();
            List<LayoutDetails> lstAllGroupsAndCompanies = layBl.GetRelatedLayoutDetails(currWs.Name,lytDet.LayoutIndex);
            if (lstAllGroupsAndCompanies != null && lstAllGroupsAndCompanies.Count > 0)
            {
                List<DateValue> lstConsoldiated = new List<DateValue>();
                List<DateValue> lstseparate = new List<DateValue>();
                for (int j = 0; j < lstAllGroupsAndCompanies.Count; j++)
                {
                    LayoutDetails l = lstAllGroupsAndCompanies[j];
                    // A header row of 0 means no "#STDT#" placeholder was found, and that layout
                    // is skipped. When several exist, only the first one found is used.
                    int headerRow = 0;
                    foreach (Placeholder p in l.TopPlaceholders())
                    {
                        if (p.PlaceholderId == "#STDT#")
                        {
                            headerRow = p.StartRow;
                            break;
                        }
                    }
                    // Every table column is scanned, and a column is skipped when either cell is
                    // empty or either text fails DateTime.TryParse under the current culture.
                    if (headerRow != 0)
                    {
                        int index = l.TablePlaceholder.StartCol.Asc();
                        while (index <= l.TablePlaceholder.EndCol.Asc())
                        {
                            DateValue d = new DateValue();
                            string startDate = Convert.ToString(currWs.Range[index.Chr() + headerRow].Value2);
                            string endDate = Convert.ToString(currWs.Range[index.Chr() + (headerRow + 1)].Value2);
                            if (!string.IsNullOrEmpty(startDate) && !string.IsNullOrEmpty(endDate))
                            {
                                DateTime startD, endD;
                                if (DateTime.TryParse(startDate, out startD) && DateTime.TryParse(endDate, out endD))
                                {
                                    d.StartDate = startD;
                                    d.EndDate = endD;
                                    // A column holding a company belongs to the separate list, and
                                    // any other column belongs to the consolidated list.
                                    if (GroupCompanyEditor.IsCompanyPresentInColumn(l, index.Chr(), currWs))//COMPANY
                                    {
                                        bool IsNotAlreadyPresent = true;
                                        // A pair is a duplicate when the raw cell texts equal an
                                        // earlier entry's dates formatted as dd/MM/yyyy. The first
                                        // occurrence is kept, so lists follow layout and column
                                        // order.
                                        foreach (DateValue c in lstseparate)
                                        {
                                            if (
                                                    startDate == c.StartDate.ToString("dd/MM/yyyy") &&
                                                    endDate == c.EndDate.ToString("dd/MM/yyyy")
                                                )
                                            {
                                                IsNotAlreadyPresent = false;
                                                break;
                                            }
                                        }
                                        if (IsNotAlreadyPresent)
                                            lstseparate.Add(d);
                                    }
                                    else//GROUP
                                    {
                                        bool IsNotAlreadyPresent = true;
                                        foreach (DateValue c in lstConsoldiated)
                                        {
                                            if (
                                                    startDate == c.StartDate.ToString("dd/MM/yyyy") &&
                                                    endDate == c.EndDate.ToString("dd/MM/yyyy")
                                                )
                                            {
                                                IsNotAlreadyPresent = false;
                                                break;
                                            }
                                        }
                                        if (IsNotAlreadyPresent)
                                            lstConsoldiated.Add(d);
                                    }
                                }
                            }
                            index++;
                        }
                    }
                }
                // An unknown tag returns both lists joined, consolidated pairs first. No duplicate
                // check is made across the two lists.
                if (strTag == "Consolidated")
                    lstDif = lstConsoldiated;
                else if (strTag == "Separate")
                    lstDif = lstseparate;
                else
                {
                    lstDif.AddRange(lstConsoldiated);
                    lstDif.AddRange(lstseparate);
                }
            }
            return lstDif;
        }
    }
}
