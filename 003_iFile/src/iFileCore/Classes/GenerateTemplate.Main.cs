/*
 * Rebuilds chosen sheets from their table XML, and reads and reapplies per-layout date, company
 * and domain settings on a worksheet. GetLayoutDetailsForViewToggling reads each root layout into
 * a LayoutCustomProperties entry: its ID, its consolidation flag, the distinct date columns of its
 * related layouts split by company presence, and, if asked, its dimension domains.
 * SetLayoutDetailsForViewToggling and SetCompanyandSerialNotes then match those entries back to
 * layouts by LayoutIndex and apply them. DeleteCustomdatesFromSheet walks every sheet that has a
 * sheet ID and removes date columns equal to the global current, previous or previous-to-previous
 * periods. Methods that edit cells unlock sheets through Startup first and lock them again
 * afterwards, and dates are compared as dd/MM/yyyy text.
 */
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.Linq;
using LayoutTypes = iFile.iFileCore.Classes;
namespace iFile.iFileCore.Classes
{
    internal class GenerateTemplate
    {
        public static List<string> selsheet = null;
        /// <summary>
        /// TableXml turns the names in toAddSheets into sheet definitions, and GenerateSheet.Create
        /// gets them with the per-sheet IsMinimum map and the FromSwitchView flag unchanged.
        /// </summary>
        public void GenerateSelectedTemplate(List<string> toAddSheets, Dictionary<string, bool> IsMinimum, bool FromSwitchView)
        {
            //To add a sheet first call create sheet xml
            List<TableXmlSheet> sheetXmls = TableXml.GetSheetXmlForSheets(toAddSheets); //Returns all the sheets from the table xml as a list.
            GenerateSheet generateSheet = new GenerateSheet();
            generateSheet.Create(sheetXmls, IsMinimum, FromSwitchView);
        }
        /// <summary>
        /// Removes date columns from every layout that has LayoutCustomDate set and a top "#STDT#"
        /// placeholder, on every sheet whose SheetDetails has a non-empty SheetID. Columns for the
        /// current period are always removed. Previous and previous-to-previous columns are removed
        /// only where a formula-driven column of the same period exists in that layout.
        /// </summary>
        public void DeleteCustomdatesFromSheet()
        {
            // All sheets are unlocked first so cells can be deleted. LockAllSheets at the end runs
            // only if the whole walk finishes without an exception.
            Startup.UnlockAllSheets("");
            foreach (Worksheet currWorksheet in CommonData._WORKBOOK.Sheets)
            {
                SheetDetails sheetDetail = new SheetDetails(currWorksheet.Name);
                // Sheets whose SheetID is null or empty are left untouched.
                if (!(sheetDetail.SheetID == null || sheetDetail.SheetID == string.Empty))
                {
                    Worksheet _WORKSHEET = CommonData._WORKBOOK.Sheets[currWorksheet.Name];
                    LayoutEditorBL layoutEditor = new LayoutEditorBL();
                    List<LayoutDetails> currLayouts = layoutEditor.GetLayoutDetailsFromSheet(_WORKSHEET.Name, true);
                    // The six global periods are formatted as dd/MM/yyyy text because cells are
                    // compared below through the string form of Value2. They are recomputed for
                    // each sheet but do not depend on it.
                    string currentStartDate = GetPlaceholderValue.GlobalCurrentStartDate().ToString("dd/MM/yyyy");
                    string currentEndDate = GetPlaceholderValue.GlobalCurrentEndDate().ToString("dd/MM/yyyy");
                    string previousEndDate = GetPlaceholderValue.GlobalPreviousEndDate().ToString("dd/MM/yyyy");
                    string previousStartDate = GetPlaceholderValue.GlobalPreviousStartDate().ToString("dd/MM/yyyy");
                    string prevToPrevEndDate = GetPlaceholderValue.GlobalPreviousToPreviousEndDate().ToString("dd/MM/yyyy");
                    string prevToPrevStartDate = GetPlaceholderValue.GlobalPreviousToPreviousStartDate().ToString("dd/MM/yyyy");
                    // currLayouts can be replaced inside this loop after a deletion, so Count is
                    // read again on each step.
                    for (int currLayoutIndex = 0; currLayoutIndex < currLayouts.Count; currLayoutIndex++)
                    {
                        LayoutDetails currLayout = currLayouts[currLayoutIndex];
                        // A layout with no top "#STDT#" placeholder has no start-date row to read,
                        // so it is skipped. Later only the first such placeholder's row is used.
                        if (currLayout.GetPlaceholderOfType("#STDT#", LayoutTypes.PlaceholderType.Top).Count == 0)
                            continue;
                        if (currLayout.LayoutCustomDate)
                        {
                            //checking for custom date
                            string startDate = string.Empty;
                            string endDate = string.Empty;
                            bool columnDeleted = false;
                            bool isPrevStartDate = false;
                            bool isPrevToPrevStartDate = false;
                            // These configured names are what a start-date formula may refer to.
                            // The match ignores case and strips '=' from both ends of the formula.
                            String _prevStartDate = CommonData._APPCONFIG.PreviousStartDate;
                            String _prevToPrevStartDate = CommonData._APPCONFIG.PrevToPrevStartDate;
                            Placeholder startDatePH = currLayout.GetPlaceholderOfType("#STDT#", LayoutTypes.PlaceholderType.Top)[0];
                            // First pass, over every table column from StartCol to EndCol. It
                            // records whether any start-date cell is a formula that points at the
                            // previous or the previous-to-previous start date. These two flags
                            // then gate deletion in the second pass. Example: one column whose
                            // formula is "=" plus the PreviousStartDate name sets isPrevStartDate
                            // for the whole layout.
                            for (int columnIndex = ExtensionMethods.Asc(currLayout.TablePlaceholder.StartCol); columnIndex <= ExtensionMethods.Asc(currLayout.TablePlaceholder.EndCol); columnIndex++)
                            {
                                // Formula gives the formula text for a formula cell and the plain
                                // content otherwise, so only text starting with '=' counts here.
                                string _formula = _WORKSHEET.Range[ExtensionMethods.Chr(columnIndex) + startDatePH.StartRow.ToString()].Formula.ToString();
                                if (_formula.StartsWith("="))
                                {
                                    if (_formula.Trim("=".ToCharArray()).ToLower() == _prevStartDate.ToLower())
                                    {
                                        isPrevStartDate = true;
                                    }
                                    if (_formula.Trim("=".ToCharArray()).ToLower() == _prevToPrevStartDate.ToLower())
                                    {
                                        isPrevToPrevStartDate = true;
                                    }
                                }

                            }
                            // Second pass. The start date is read from the placeholder row and the
                            // end date from the row just below it. A column matching the current
                            // period is deleted outright. A column matching an earlier period is
                            // deleted only when the first pass found a formula column of that
                            // period and this column's start cell is not a formula, so the
                            // formula-driven column itself is kept.
                            for (int columnIndex = ExtensionMethods.Asc(currLayout.TablePlaceholder.StartCol); columnIndex <= ExtensionMethods.Asc(currLayout.TablePlaceholder.EndCol); columnIndex++)
                            {
                                // Value2 is turned into text and compared with the dd/MM/yyyy
                                // strings. A cell matches only when its text form is exactly that
                                // string.
                                startDate = Convert.ToString(_WORKSHEET.Range[ExtensionMethods.Chr(columnIndex) + startDatePH.StartRow.ToString()].Value2);
                                endDate = Convert.ToString(_WORKSHEET.Range[ExtensionMethods.Chr(columnIndex) + (startDatePH.StartRow + 1).ToString()].Value2);
                                if ((startDate == currentStartDate) && (endDate == currentEndDate))
                                {
                                    // Only this column's cells between the layout's actual start
                                    // and end rows are deleted, and the cells to their right shift
                                    // left. The index then steps back so the column that moved
                                    // into this place is checked too. Example: deleting D moves E
                                    // into D, and the next step reads D again.
                                    _WORKSHEET.Range[ExtensionMethods.Chr(columnIndex) + currLayout.GetActualStartRow(), ExtensionMethods.Chr(columnIndex) + currLayout.GetActualEndRow()].Delete(Microsoft.Office.Interop.Excel.XlDeleteShiftDirection.xlShiftToLeft);
                                    columnDeleted = true;
                                    columnIndex = columnIndex - 1;
                                }
                                else if ((startDate == previousStartDate) && (endDate == previousEndDate))
                                {
                                    if (isPrevStartDate)
                                    {
                                        if (!_WORKSHEET.Range[ExtensionMethods.Chr(columnIndex) + startDatePH.StartRow.ToString()].Formula.ToString().StartsWith("="))
                                        {
                                            _WORKSHEET.Range[ExtensionMethods.Chr(columnIndex) + currLayout.GetActualStartRow(), ExtensionMethods.Chr(columnIndex) + currLayout.GetActualEndRow()].Delete(Microsoft.Office.Interop.Excel.XlDeleteShiftDirection.xlShiftToLeft);
                                            columnDeleted = true;
                                            columnIndex = columnIndex - 1;
                                        }
                                    }
                                }
                                else if ((startDate == prevToPrevStartDate) && (endDate == prevToPrevEndDate))
                                {
                                    if (isPrevToPrevStartDate)
                                    {
                                        if (!_WORKSHEET.Range[ExtensionMethods.Chr(columnIndex) + startDatePH.StartRow.ToString()].Formula.ToString().StartsWith("="))
                                        {
                                            _WORKSHEET.Range[ExtensionMethods.Chr(columnIndex) + currLayout.GetActualStartRow(), ExtensionMethods.Chr(columnIndex) + currLayout.GetActualEndRow()].Delete(Microsoft.Office.Interop.Excel.XlDeleteShiftDirection.xlShiftToLeft);
                                            columnDeleted = true;
                                            columnIndex = columnIndex - 1;
                                        }
                                    }
                                }
                            }
                            // After any deletion the layouts are read again from the sheet, so
                            // later layouts see the shifted columns. The loop goes on at the next
                            // index of the new list.
                            if (columnDeleted)
                            {
                                currLayouts = layoutEditor.GetLayoutDetailsFromSheet(_WORKSHEET.Name, true);
                            }
                        }
                    }
                }

            }
            Startup.LockAllSheets("");

        }

        /// <summary>
        /// Builds one LayoutCustomProperties entry per root layout of currWs, in the order
        /// GetRootLayoutDetail returns them. With toGetDomainCompanyLabel false, the domain, skip,
        /// company and serial-note fields are not set here. Returns an empty list when the sheet
        /// has no root layouts.
        /// </summary>
        public List<LayoutCustomProperties> GetLayoutDetailsForViewToggling(Worksheet currWs, bool toGetDomainCompanyLabel)
        {
            List<LayoutCustomProperties> lytCustomizationList = new List<LayoutCustomProperties>();
            LayoutEditorBL layoutEditor = new LayoutEditorBL();
            try
            {
                DimDomBL dimDom = new DimDomBL();
                // The document gets a DomainCombinations root holding the sheet's existing domain
                // combinations only when domain labels are requested. GetDomainCombinations reads
                // it for each layout.
                var DomainCombinations = new System.Xml.Linq.XDocument();
                if (toGetDomainCompanyLabel)
                {
                    System.Xml.Linq.XElement domainCombination = new System.Xml.Linq.XElement("DomainCombinations");
                    DomainCombinations.Add(domainCombination);
                    domainCombination.Add(dimDom.SaveExistingDomCombForSht(currWs));
                }

                SheetDetails currentSheetDetails = new SheetDetails(currWs.Name);
                List<LayoutDetails> layouts = layoutEditor.GetRootLayoutDetail(currWs, true);
                if (layouts != null && layouts.Count > 0)
                {
                    // Starts true and turns false as soon as any root layout's type is not
                    // "LytTxb". It therefore ends true only when every root layout is "LytTxb".
                    bool IsSkipLineItem = true;
                    for (int lytIndex = 0; lytIndex < layouts.Count; lytIndex++)
                    {
                        LayoutCustomProperties lytCustomization = new LayoutCustomProperties();
                        LayoutDetails parentLayout = layouts[lytIndex];
                        if (parentLayout.LayoutType != "LytTxb")
                            IsSkipLineItem = false;
                        // lytIndex is the key the Set methods use to match each entry back to a
                        // layout.
                        lytCustomization.lytIndex = parentLayout.LayoutIndex;
                        lytCustomization.IsRoot = parentLayout.IsRoot;
                        lytCustomization.hycName = parentLayout.LayoutHycHref;
                        lytCustomization.lytID = parentLayout.LayoutID;
                        int minRow;
                        // Only the boolean is kept as IsConsolidated; the out row from the check
                        // is discarded.
                        lytCustomization.IsConsolidated = GroupCompanyEditor.IsNatureOfReportDimensionPresent(parentLayout, currWs, out minRow);

                        // Date columns come from the layouts related to this root, not from the
                        // root itself. When there are none, groupDates and compDates are not
                        // assigned.
                        List<LayoutDetails> subLayouts = layoutEditor.GetRelatedLayoutDetails(currWs.Name, parentLayout.LayoutIndex);
                        if (subLayouts != null && subLayouts.Count > 0)
                        {
                            List<DatesAttribute> restatedList = new List<DatesAttribute>();
                            List<DatesAttribute> separateList = new List<DatesAttribute>();
                            for (int SubLytIndex = 0; SubLytIndex < subLayouts.Count; SubLytIndex++)
                            {
                                LayoutDetails _SUB_LAYOUT = subLayouts[SubLytIndex];
                                // Zero means no top "#STDT#" placeholder was found. Otherwise the
                                // first one gives the start-date row, and the end date sits one
                                // row below.
                                int startDatesPhStartRow = 0;
                                foreach (Placeholder _PLACEHOLDER in _SUB_LAYOUT.TopPlaceholders())
                                {
                                    if (_PLACEHOLDER.PlaceholderId == "#STDT#")
                                    {
                                        startDatesPhStartRow = _PLACEHOLDER.StartRow;
                                        break;
                                    }
                                }
                                if (startDatesPhStartRow != 0)
                                {
                                    for (int actualcolIndex = ExtensionMethods.Asc(_SUB_LAYOUT.TablePlaceholder.StartCol); actualcolIndex <= ExtensionMethods.Asc(_SUB_LAYOUT.TablePlaceholder.EndCol); actualcolIndex++)
                                    {
                                        bool _IsRestated = false;
                                        bool _IsCustomDate = false;
                                        DatesAttribute currDate = new DatesAttribute();
                                        string startDate = Convert.ToString(currWs.Range[ExtensionMethods.Chr(actualcolIndex) + startDatesPhStartRow].Value2);
                                        string endDate = Convert.ToString(currWs.Range[ExtensionMethods.Chr(actualcolIndex) + (startDatesPhStartRow + 1)].Value2);
                                        // Columns with an empty start or end date are ignored.
                                        if ((!String.IsNullOrEmpty(startDate)) && (!String.IsNullOrEmpty(endDate)))
                                        {


                                            // IsCustomDate is always stored as false here; only
                                            // IsRestated is taken from the column.
                                            _IsRestated = CustomDateEditor.IsRestatedDomainPresentInColumn(_SUB_LAYOUT, ExtensionMethods.Chr(actualcolIndex), currWs);
                                            currDate.IsRestated = _IsRestated;
                                            currDate.IsCustomDate = _IsCustomDate;
                                            // Columns for which IsCompanyPresentInColumn is true
                                            // go to compDates, and all others to groupDates. Each
                                            // list keeps one entry per pair of "start@end" text
                                            // and restated flag. Example: for start S and end E,
                                            // one restated and one plain column give two entries,
                                            // while a second plain S@E column is dropped.
                                            if (GroupCompanyEditor.IsCompanyPresentInColumn(_SUB_LAYOUT, ExtensionMethods.Chr(actualcolIndex), currWs))
                                            {
                                                bool IsDateRestatedExist = true;
                                                currDate.strDate = startDate + "@" + endDate;
                                                foreach (DatesAttribute datesattribute in separateList)
                                                {
                                                    if (datesattribute.strDate == currDate.strDate && currDate.IsRestated == datesattribute.IsRestated)
                                                    {
                                                        IsDateRestatedExist = false;
                                                        break;
                                                    }
                                                }
                                                if (IsDateRestatedExist)
                                                {
                                                    separateList.Add(currDate);
                                                }
                                            }
                                            else
                                            {
                                                bool IsDateRestatedExist = true;
                                                currDate.strDate = startDate + "@" + endDate;
                                                foreach (DatesAttribute datesattribute in restatedList)
                                                {
                                                    if (datesattribute.strDate == currDate.strDate && currDate.IsRestated == datesattribute.IsRestated)
                                                    {
                                                        IsDateRestatedExist = false;
                                                        break;
                                                    }
                                                }
                                                if (IsDateRestatedExist)
                                                {
                                                    restatedList.Add(currDate);
                                                }
                                            }
                                        }
                                    }
                                }

                            }
                            lytCustomization.groupDates = restatedList;
                            lytCustomization.compDates = separateList;
                        }
                        if (toGetDomainCompanyLabel)
                        {
                            string domainPosition = string.Empty;
                            List<string> domTags = new List<string>();
                            Dictionary<string, List<string>> tagsArc = new Dictionary<string, List<string>>();
                            // Domains are gathered only for layouts that have a non-empty
                            // LayoutHycHref.
                            if (parentLayout.LayoutHycHref != null && parentLayout.LayoutHycHref != string.Empty)
                            {
                                lytCustomization.hycName = parentLayout.LayoutHycHref;
                                bool chksharedConcepttype = true;
                                List<TaxonomyLoader.XsdElement> elementInfo = new List<TaxonomyLoader.XsdElement>();
                                // The domain lookup is skipped only when the layout has typed
                                // members but no typed domain. A layout without typed members is
                                // always looked at.
                                if (TypedMembers.IsTypedMemberPresentInLayout(currWs, parentLayout, ref elementInfo))
                                {
                                    if (!TypedMembers.IsAnyTypedDomainPresent(currWs, parentLayout))
                                    {
                                        chksharedConcepttype = false;
                                    }
                                }
                                if (chksharedConcepttype)
                                {
                                    // An empty position leaves lytDimPos, domTags and domArcs
                                    // unset. Top gives isSearchHorizontal false and Left gives
                                    // true; any other position also keeps false.
                                    domainPosition = dimDom.GetDimensionPositionInLayout(currWs, parentLayout);
                                    if (domainPosition != string.Empty)
                                    {
                                        bool isSearchHorizontal = false;
                                        if (domainPosition == LayoutTypes.PlaceholderType.Top)
                                        {
                                            isSearchHorizontal = false;
                                        }
                                        else if (domainPosition == LayoutTypes.PlaceholderType.Left)
                                        {
                                            isSearchHorizontal = true;
                                        }
                                        List<string> validDimension = dimDom.GetValidDimensionFromLayout(currWs, parentLayout, isSearchHorizontal);
                                        // domTags and tagsArc are created new for this layout,
                                        // passed in, and then stored on the entry. Whatever
                                        // GetDomainCombinations adds to them is what
                                        // SetLayoutDetailsForViewToggling writes back.
                                        dimDom.GetDomainCombinations(DomainCombinations, currentSheetDetails.ExtendedLink, parentLayout.LayoutHycHref, domainPosition, validDimension, domTags, tagsArc);

                                        lytCustomization.lytDimPos = domainPosition;
                                        lytCustomization.domTags = domTags;
                                        lytCustomization.domArcs = tagsArc;
                                    }
                                }
                            }
                        }
                        lytCustomizationList.Add(lytCustomization);

                    }
                    // These flags are sheet-wide. HideSerialToNote and HideUserLabel are each
                    // called once with false, and their results plus the overall IsSkipLineItem
                    // are copied onto every entry.
                    if (toGetDomainCompanyLabel)
                    {
                        SerialToNotesBL srNoteObj = new SerialToNotesBL();
                        bool IsSrNoteHidden = srNoteObj.HideSerialToNote(currWs, false);

                        UserLabelsBL userLabelObj = new UserLabelsBL();
                        bool IsCompanyHidden = userLabelObj.HideUserLabel(currWs, false);
                        for (int i = 0; i < lytCustomizationList.Count; i++)
                        {
                            LayoutCustomProperties currProp = lytCustomizationList[i];
                            currProp.IsSkip = IsSkipLineItem;
                            currProp.IsShowCompCol = IsCompanyHidden;
                            currProp.IsShowSrnoteCol = IsSrNoteHidden;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return lytCustomizationList;
        }

        /// <summary>
        /// Applies saved entries to currWs. Root layouts are walked in reverse of
        /// GetRootLayoutDetail's order, each matched to its entry by LayoutIndex; layouts with no
        /// entry are left alone. For each match it restores the ID, adds or removes the company,
        /// re-adds saved dates with their restated state, drops earlier periods missing from the
        /// saved lists, and rewrites saved domains.
        /// </summary>
        public void SetLayoutDetailsForViewToggling(Worksheet currWs, List<LayoutCustomProperties> lstlytCust, bool IsMinimum)
        {
            Startup.UnlockAllSheets(currWs.Name);
            try
            {
                bool IsDefault = false;
                bool IsSkipLineItem = false;
                // IsDefault is filled through ref. It only gates the previous-to-previous cleanup
                // further down.
                SheetEditorBL.IsDefaultSheet(currWs.Name, ref IsDefault);
                LayoutEditorBL layoutEditor = new LayoutEditorBL();
                List<LayoutDetails> layouts = layoutEditor.GetRootLayoutDetail(currWs, true);
                if (layouts != null && layouts.Count > 0)
                {
                    bool IsMinimalShowCompany = false;
                    bool IsMinimalShowSrNote = false;
                    layouts.Reverse();
                    for (int lytIndex = 0; lytIndex < layouts.Count; lytIndex++)
                    {
                        LayoutDetails lyt = layouts[lytIndex];
                        // Find returns the first entry with this LayoutIndex, so any later entry
                        // with the same index is ignored.
                        LayoutCustomProperties currProp = lstlytCust.Find(p => p.lytIndex == lyt.LayoutIndex);
                        if (currProp != null)
                        {

                            // The saved ID is put on the layout and written to the sheet before
                            // the company and date edits.
                            lyt.LayoutID = currProp.lytID;
                            lyt.WriteLayoutInformation(ref currWs);
                            IsSkipLineItem = currProp.IsSkip;
                            IsMinimalShowCompany = currProp.IsShowCompCol;
                            IsMinimalShowSrNote = currProp.IsShowSrnoteCol;
                            GroupCompanyEditor groupCompanyEditor = new GroupCompanyEditor();
                            // IsConsolidated decides whether company columns are added or removed.
                            // Further down it also decides whether compDates are re-added.
                            if (currProp.IsConsolidated)
                            {
                                groupCompanyEditor.AddCompanyToLayout(lyt, currWs, out int minInsertedIndex);
                            }
                            else
                            {
                                groupCompanyEditor.DeleteCompanyFromLayout(lyt, currWs);
                            }
                            CustomDateEditor objCustDateEdt = new CustomDateEditor();
                            // groupDates are always re-added under "Consolidated", and compDates
                            // under "Separate" only for consolidated layouts. Each restated flag
                            // is then set or cleared explicitly, so the sheet ends with the saved
                            // state whatever it held before.
                            foreach (DatesAttribute currDate in currProp.groupDates)
                            {
                                // The saved text is split on "@". An entry that does not give
                                // exactly two parts is skipped.
                                string[] strDates = currDate.strDate.Split("@".ToCharArray());
                                if (strDates != null && strDates.Length == 2)
                                {
                                    objCustDateEdt.AddDateToLayout(strDates[0], strDates[1], lyt, currWs, "Consolidated", out int minInsertedIndex);
                                    if (currDate.IsRestated)
                                    {
                                        objCustDateEdt.SetRestatedInLayout(strDates[0], strDates[1], currWs, lyt, "Consolidated");
                                    }
                                    else
                                    {
                                        objCustDateEdt.ClearRestatedInLayout(strDates[0], strDates[1], currWs, lyt, "Consolidated");
                                    }
                                }
                            }
                            if (currProp.IsConsolidated)
                            {
                                foreach (DatesAttribute currDate in currProp.compDates)
                                {
                                    string[] strDates = currDate.strDate.Split("@".ToCharArray());
                                    if (strDates != null && strDates.Length == 2)
                                    {
                                        objCustDateEdt.AddDateToLayout(strDates[0], strDates[1], lyt, currWs, "Separate", out int minInsertedIndex);
                                        if (currDate.IsRestated)
                                        {
                                            objCustDateEdt.SetRestatedInLayout(strDates[0], strDates[1], currWs, lyt, "Separate");
                                        }
                                        else
                                        {
                                            objCustDateEdt.ClearRestatedInLayout(strDates[0], strDates[1], currWs, lyt, "Separate");
                                        }
                                    }
                                }
                            }
                            // The previous period is removed from the "Separate" dates only when
                            // compDates is non-empty and holds no entry for that period. An empty
                            // list leaves the sheet as it is. Example: if compDates holds only the
                            // current period, the previous period is deleted.
                            bool IsCompareDateExists = false;
                            if (currProp.compDates.Count > 0)
                            {
                                foreach (DatesAttribute currDate in currProp.compDates)
                                {
                                    string[] strDates = currDate.strDate.Split("@".ToCharArray());
                                    if (strDates != null && strDates.Length == 2)
                                    {
                                        if (strDates[0] == GetPlaceholderValue.GlobalPreviousStartDate().ToString("dd/MM/yyyy") && strDates[1] == GetPlaceholderValue.GlobalPreviousEndDate().ToString("dd/MM/yyyy"))
                                        {
                                            IsCompareDateExists = true;
                                            break;
                                        }
                                    }
                                }
                                if (!IsCompareDateExists)
                                {
                                    objCustDateEdt.DeleteDateFromLayout(GetPlaceholderValue.GlobalPreviousStartDate().ToString("dd/MM/yyyy"), GetPlaceholderValue.GlobalPreviousEndDate().ToString("dd/MM/yyyy"), lyt, currWs, "Separate");
                                }
                            }
                            // The same check is made for groupDates against the "Consolidated"
                            // dates.
                            IsCompareDateExists = false;
                            if (currProp.groupDates.Count > 0)
                            {
                                foreach (DatesAttribute currDate in currProp.groupDates)
                                {
                                    string[] strDates = currDate.strDate.Split("@".ToCharArray());
                                    if (strDates != null && strDates.Length == 2)
                                    {
                                        if (strDates[0] == GetPlaceholderValue.GlobalPreviousStartDate().ToString("dd/MM/yyyy") && strDates[1] == GetPlaceholderValue.GlobalPreviousEndDate().ToString("dd/MM/yyyy"))
                                        {
                                            IsCompareDateExists = true;
                                            break;
                                        }
                                    }
                                }
                                if (!IsCompareDateExists)
                                {
                                    objCustDateEdt.DeleteDateFromLayout(GetPlaceholderValue.GlobalPreviousStartDate().ToString("dd/MM/yyyy"), GetPlaceholderValue.GlobalPreviousEndDate().ToString("dd/MM/yyyy"), lyt, currWs, "Consolidated");
                                }
                            }
                            // On default sheets the previous-to-previous period is also removed
                            // when the saved list lacks it. These checks have no non-empty guard,
                            // so an empty compDates or groupDates list also leads to the deletion.
                            if (IsDefault)
                            {
                                IsCompareDateExists = false;
                                foreach (DatesAttribute currDate in currProp.compDates)
                                {
                                    string[] strDates = currDate.strDate.Split("@".ToCharArray());
                                    if (strDates != null && strDates.Length == 2)
                                    {
                                        if (strDates[0] == GetPlaceholderValue.GlobalPreviousToPreviousStartDate().ToString("dd/MM/yyyy") && strDates[1] == GetPlaceholderValue.GlobalPreviousToPreviousEndDate().ToString("dd/MM/yyyy"))
                                        {
                                            IsCompareDateExists = true;
                                            break;
                                        }
                                    }
                                }
                                if (!IsCompareDateExists)
                                {
                                    objCustDateEdt.DeleteDateFromLayout(GetPlaceholderValue.GlobalPreviousToPreviousStartDate().ToString("dd/MM/yyyy"), GetPlaceholderValue.GlobalPreviousToPreviousEndDate().ToString("dd/MM/yyyy"), lyt, currWs, "Separate");
                                }
                                IsCompareDateExists = false;
                                foreach (DatesAttribute currDate in currProp.groupDates)
                                {
                                    string[] strDates = currDate.strDate.Split("@".ToCharArray());
                                    if (strDates != null && strDates.Length == 2)
                                    {
                                        if (strDates[0] == GetPlaceholderValue.GlobalPreviousToPreviousStartDate().ToString("dd/MM/yyyy") && strDates[1] == GetPlaceholderValue.GlobalPreviousToPreviousEndDate().ToString("dd/MM/yyyy"))
                                        {
                                            IsCompareDateExists = true;
                                            break;
                                        }
                                    }
                                }
                                if (!IsCompareDateExists)
                                {
                                    objCustDateEdt.DeleteDateFromLayout(GetPlaceholderValue.GlobalPreviousToPreviousStartDate().ToString("dd/MM/yyyy"), GetPlaceholderValue.GlobalPreviousToPreviousEndDate().ToString("dd/MM/yyyy"), lyt, currWs, "Consolidated");
                                }

                            }
                            // Saved domains are written back only when all of these hold: the
                            // layout's LayoutHycHref equals the saved hycName, the layout has no
                            // typed member, ShowAllDomains is false, and both saved collections
                            // are non-empty.
                            if (lyt.LayoutHycHref != null && lyt.LayoutHycHref != string.Empty)
                            {
                                if (currProp.hycName != null && currProp.hycName != string.Empty)
                                {
                                    if (currProp.hycName == lyt.LayoutHycHref)
                                    {
                                        List<TaxonomyLoader.XsdElement> elementInfo = new List<TaxonomyLoader.XsdElement>();
                                        if (TypedMembers.IsTypedMemberPresentInLayout(currWs, lyt, ref elementInfo))
                                        {

                                        }
                                        else
                                        {
                                            if (Convert.ToBoolean(lyt.LytCustomization.ShowAllDomains))
                                            {

                                            }
                                            else
                                            {
                                                DimDomBL _dimDom = new DimDomBL();
                                                if (currProp.domArcs != null && currProp.domTags != null && currProp.domArcs.Count > 0 && currProp.domTags.Count > 0)
                                                {
                                                    // The saved position chooses the writer: Top writes
                                                    // domains horizontally and Left vertically. Any
                                                    // other position writes nothing.
                                                    if (currProp.lytDimPos == LayoutTypes.PlaceholderType.Top)
                                                    {
                                                        _dimDom.WriteHorizontalDomains(currWs, ref lyt, currProp.domTags, currProp.domArcs);

                                                    }
                                                    else if (currProp.lytDimPos == LayoutTypes.PlaceholderType.Left)
                                                    {
                                                        _dimDom.WriteVerticalDomains(currWs, ref lyt, currProp.domTags, currProp.domArcs);
                                                    }
                                                }
                                            }

                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // Runs on both success and exception, so the sheet unlocked above is locked again.
                Startup.LockAllSheets(currWs.Name);
            }
        }

        /// <summary>
        /// Restores the company-label and serial-note columns from saved entries. Like the method
        /// above, it first puts each matched entry's ID back on its layout. It then uses the skip,
        /// company and serial-note flags of the last layout in the reversed walk that had an entry.
        /// </summary>
        public void SetCompanyandSerialNotes(Worksheet currWs, List<LayoutCustomProperties> lstlytCust)
        {
            Startup.UnlockAllSheets(currWs.Name);
            try
            {
                bool IsSkipLineItem = false;
                LayoutEditorBL layoutEditor = new LayoutEditorBL();
                List<LayoutDetails> layouts = layoutEditor.GetRootLayoutDetail(currWs, true);
                if (layouts != null && layouts.Count > 0)
                {
                    bool IsMinimalShowCompany = false;
                    bool IsMinimalShowSrNote = false;
                    layouts.Reverse();
                    for (int lytIndex = 0; lytIndex < layouts.Count; lytIndex++)
                    {
                        LayoutDetails lyt = layouts[lytIndex];
                        LayoutCustomProperties currProp = lstlytCust.Find(p => p.lytIndex == lyt.LayoutIndex);
                        if (currProp != null)
                        {

                            lyt.LayoutID = currProp.lytID;
                            lyt.WriteLayoutInformation(ref currWs);
                            IsSkipLineItem = currProp.IsSkip;
                            IsMinimalShowCompany = currProp.IsShowCompCol;
                            IsMinimalShowSrNote = currProp.IsShowSrnoteCol;

                        }
                    }
                    // When the skip flag is false, labels and serial notes are first shown and
                    // then hidden again unless their flag is true. If no layout matched an entry,
                    // every flag stays false, so both are shown and then hidden.
                    if (!IsSkipLineItem)
                    {
                        UserLabelsBL userLblBL = new UserLabelsBL();
                        userLblBL.ShowUserLabel(currWs);
                        if (!IsMinimalShowCompany)
                        {
                            userLblBL.HideUserLabel(currWs);
                        }
                        SerialToNotesBL srNoteBL = new SerialToNotesBL();
                        srNoteBL.ShowSerialToNote(currWs);
                        if (!IsMinimalShowSrNote)
                        {
                            srNoteBL.HideSerialToNote(currWs);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // Runs on both success and exception, so currWs is locked again after the unlock
                // at the start.
                Startup.LockAllSheets(currWs.Name);
            }
        }
    }
}
