/*
 * Handles part of the prior-year import for a worksheet layout. AddNeededDatesInLayout reads the
 * primary-element cells around the layout's table and collects the instance facts that match them.
 * It then derives the distinct periods those facts need, keeping consolidated and separate periods
 * apart. It drops periods that are excluded or already current, then writes company, date,
 * restated and dimension-member entries into the sheet. It re-reads the layout after each sheet
 * edit, and the later steps depend on that fresh layout. ViewUnmatchedElements filters the facts
 * that matched nothing and, if the user agrees, shows them in a form.
 */
using Microsoft.Office.Interop.Excel;
using Microsoft.VisualBasic;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using TaxonomyLoader;
using TXTextControl;
using iFile.iFileCore.UI.Forms;
using iFile.iFileCustom.Classes;
using iFile.iFileCustom.Utility;

namespace iFile.iFileCore.Classes
{
    partial class PriorYearData
    {
        /// <summary>
        /// Finds the element cells from where the primary placeholder sits against the whole table.
        /// If the placeholder is vertical, it reads the rows below it. Otherwise it reads the
        /// table's start row across its columns. extLinkName decides which attributes
        /// (Consolidated, Date, Restated) may be written, and IsMintoFull blocks every sheet edit
        /// except the dimension-member step at the end.
        /// </summary>
        private void AddNeededDatesInLayout(Microsoft.Office.Interop.Excel.Worksheet ws, LayoutDetails lyt, TemplateDateInfo dateInfo, string extLinkName)
        {
            // The position of this primary placeholder against lyt.TablePlaceholder decides which
            // cells are read as element cells.
            Placeholder tablePlaceholder = lyt.GetPrecedencePlaceholder("#PRIM#");

            List<string> selectedAxis = GetAxis(ws, lyt);
            // The copy is taken before the currency axis is added, so most matching uses the axes
            // without it. The extended list is used only for indebtedness columns past the table
            // end and for adding typed members.
            List<string> selectedAxis_backup = selectedAxis.ToList();
            if (CommonData.IsARIndebtednessLayout1(lyt))
            {
                // Split('#')[1] takes the text between the first and second '#' of the constant.
                string currencyAxis = Constant.currencyAxis.ToString().Split('#')[1];
                selectedAxis.Add(currencyAxis);
            }

            List<PrimaryElement> allPlaceholders = new List<PrimaryElement>();
            List<InstanceElement> lstMatchedEles = new List<InstanceElement>();

            // Each cell that has an element href overwrites this flag. The value later passed to
            // AddTypedDomainMemberInLayout therefore comes from the last such cell read.
            bool isTypedDefaultLineItem = false;

            if (lyt.IsPlaceholderVertical(tablePlaceholder))
            {
                // Check for Date below table + Not allowed for currency trans/Debenture layouts
                if (tablePlaceholder.EndRow != lyt.TablePlaceholder.EndRow)
                {
                    // The element cells are read in the table's start column, whatever the
                    // variable is named.
                    string endCol = lyt.TablePlaceholder.StartCol;
                    for (int row = tablePlaceholder.EndRow + 1; row <= lyt.TablePlaceholder.EndRow; row++)
                    {
                        Range anyCell = ws.Range[endCol + row];
                        // Hidden rows are skipped and do not count as the row that is examined.
                        if (anyCell.EntireRow.Hidden == true)
                        {
                            continue;
                        }
                        PrimaryElement allPlaceholders1 = GetPlaceholderValue.GetPrimaryElementForCell(endCol, row, ref ws, ref lyt, tablePlaceholder, true);
                        if (allPlaceholders1 != null && allPlaceholders1.ElHref != null)
                        {
                            List<InstanceElement> matchedEle = new List<InstanceElement>();
                            // The typed-default check must use the full href, because the next
                            // line replaces it with the bare element id. RemoveExtraDates later
                            // compares against that id.
                            isTypedDefaultLineItem = IsTypedDefaultLineItem(TypedAxisDefaultLinItmHrefs, allPlaceholders1.ElHref);
                            allPlaceholders1.ElHref = allPlaceholders1.ElHref.ElementId();
                            // The placeholder and its matched facts are kept only when
                            // GetMatchedEles returns true, having filled matchedEle.
                            if (GetMatchedEles(allPlaceholders1.ElHref, selectedAxis_backup, matchedEle, isTypedDefaultLineItem))
                            {
                                allPlaceholders.Add(allPlaceholders1);
                                lstMatchedEles.AddRange(matchedEle);
                            }
                        }
                        // Only the first visible row after the primary placeholder is examined.
                        // The loop exits whether or not that row produced a match.
                        break;
                    }
                }
            }
            else
            {
                // Check for Date left or right of table + Not allowed for currency trans/Debenture layouts
                int tableEndCol = ExtensionMethods.Asc(lyt.TablePlaceholder.EndCol);
                if (CommonData.IsARIndebtednessLayout1(lyt))
                {
                    tableEndCol = ExtensionMethods.Asc(lyt.TablePlaceholder.EndCol) + 4;
                }
                for (int col = ExtensionMethods.Asc(lyt.TablePlaceholder.StartCol); col <= tableEndCol; col++)
                {
                    if (col == ExtensionMethods.Asc(lyt.TablePlaceholder.EndCol) + 1 || col == ExtensionMethods.Asc(lyt.TablePlaceholder.EndCol) + 2)
                    {
                        continue;
                    }
                    int row = lyt.TablePlaceholder.StartRow;
                    // A fresh copy per column keeps the currency-augmented axis list from carrying
                    // over to later columns.
                    List<string> selectedAxisUsed = selectedAxis_backup.ToList();
                    if (CommonData.IsARIndebtednessLayout1(lyt))
                    {
                        // In indebtedness layouts the element cells sit one row below the table's
                        // start row. Columns past the table end are matched with the currency axis
                        // included.
                        row = row + 1;
                        if (col > ExtensionMethods.Asc(lyt.TablePlaceholder.EndCol))
                        {
                            selectedAxisUsed = selectedAxis.ToList();
                        }
                    }
                    Range anyCell = ws.Range[ExtensionMethods.Chr(col) + row];
                    if (anyCell.EntireRow.Hidden == true)
                    {
                        continue;
                    }
                    PrimaryElement allPlaceholders1 = GetPlaceholderValue.GetPrimaryElementForCell(ExtensionMethods.Chr(col), row, ref ws, ref lyt, tablePlaceholder, true);
                    if (allPlaceholders1 != null && allPlaceholders1.ElHref != null)
                    {
                        isTypedDefaultLineItem = IsTypedDefaultLineItem(TypedAxisDefaultLinItmHrefs, allPlaceholders1.ElHref);
                        allPlaceholders1.ElHref = allPlaceholders1.ElHref.ElementId();
                        List<InstanceElement> matchedEle = new List<InstanceElement>();
                        if (GetMatchedEles(allPlaceholders1.ElHref, selectedAxisUsed, matchedEle, isTypedDefaultLineItem))
                        {
                            allPlaceholders.Add(allPlaceholders1);
                            lstMatchedEles.AddRange(matchedEle);
                        }
                    }
                }
            }

            // Add date in layout
            string currsheet = ws.Name;
            List<InstanceElement> lstUnits = new List<InstanceElement>();
            List<InstanceElement> lstConsUnits = new List<InstanceElement>();

            // Splits the matched facts by their context. A fact whose context has an explicit
            // member on the consolidated dimension goes to lstConsUnits, and every other fact goes
            // to lstUnits.
            foreach (InstanceElement unit in lstMatchedEles)
            {
                string cntxRef = unit.contextRef;
                bool consFound = false;
                var insCtx = insData.insCtxs.Find(x => x.Id == cntxRef);
                if (insCtx.explicitMembers != null)
                {
                    foreach (ExplicitMember explicitMbr in insCtx.explicitMembers)
                    {
                        if (explicitMbr.DimensionId == InstanceContext.ConsolidatedDimensionId)
                        {
                            // Add only Consolidated ctx unit
                            consFound = true;
                            lstConsUnits.Add(unit);
                            break;
                        }
                    }
                }
                if (!consFound)
                {
                    lstUnits.Add(unit);
                }
            }
            // Each group gets its own period list, with the consolidated one tagged
            // "Consolidated". Both lists are then narrowed against the kept placeholders.
            List<DateValue> lstDiffDates = pydh.GetDifferentDates(lstUnits, ws, lyt, insData, dateInfo);
            List<DateValue> lstConsDiffDates = pydh.GetDifferentDates(lstConsUnits, ws, lyt, insData, dateInfo, "Consolidated");
            lstDiffDates = pydh.RemoveExtraDates(lstDiffDates, allPlaceholders);
            lstConsDiffDates = pydh.RemoveExtraDates(lstConsDiffDates, allPlaceholders);


            bool isDefaultSheet = false;
            SheetEditorBL.IsDefaultSheet(ws.Name, ref isDefaultSheet);
            // For a first-year IPO with a known old previous period, that period is removed from
            // both lists. Each removal steps the index back so the element that shifted into slot
            // i is still tested.
            if (CommonData._IsFirstyrIPO && _gpOldDate != null && _gpOldDate.PreviousStartDate != DateTime.MinValue)
            {
                for (int i = 0; i < lstDiffDates.Count; i++)
                {
                    if (lstDiffDates[i].StartDate == _gpOldDate.PreviousStartDate && lstDiffDates[i].EndDate == _gpOldDate.PreviousEndDate)
                    {
                        lstDiffDates.RemoveAt(i);
                        i--;
                    }
                }
                for (int i = 0; i < lstConsDiffDates.Count; i++)
                {
                    if (lstConsDiffDates[i].StartDate == _gpOldDate.PreviousStartDate && lstConsDiffDates[i].EndDate == _gpOldDate.PreviousEndDate)
                    {
                        lstConsDiffDates.RemoveAt(i);
                        i--;
                    }
                }
                if (isDefaultSheet)
                {
                    // Default sheets also lose the year before that period. If PreviousStartDate
                    // is D, the removed period runs from D minus one year plus one day up to D.
                    DateTime startDateNxt = _gpOldDate.PreviousStartDate;
                    DateTime endDateNxt = startDateNxt.AddYears(-1);
                    DateTime startDateNxtNxt = endDateNxt.AddDays(1);
                    for (int i = 0; i < lstDiffDates.Count; i++)
                    {
                        if (lstDiffDates[i].StartDate == startDateNxtNxt && lstDiffDates[i].EndDate == startDateNxt)
                        {
                            lstDiffDates.RemoveAt(i);
                            i--;
                        }
                    }
                    for (int i = 0; i < lstConsDiffDates.Count; i++)
                    {
                        if (lstConsDiffDates[i].StartDate == startDateNxtNxt && lstConsDiffDates[i].EndDate == startDateNxt)
                        {
                            lstConsDiffDates.RemoveAt(i);
                            i--;
                        }
                    }
                }

            }
            // When both import start dates are set, only periods whose start is one of the two
            // starts and whose end is one of the two ends survive. A period running from the
            // current start to the previous end therefore still passes.
            if (CurrentStartEndDateForImportPrior._PrevStartDate != DateTime.MinValue && CurrentStartEndDateForImportPrior._CurrStartDate != DateTime.MinValue)
            {
                for (int i = 0; i < lstDiffDates.Count; i++)
                {
                    if ((lstDiffDates[i].StartDate != CurrentStartEndDateForImportPrior._CurrStartDate && lstDiffDates[i].StartDate != CurrentStartEndDateForImportPrior._PrevStartDate) ||
                        (lstDiffDates[i].EndDate != CurrentStartEndDateForImportPrior._CurrEndDate && lstDiffDates[i].EndDate != CurrentStartEndDateForImportPrior._PrevEndDate))
                    {
                        lstDiffDates.RemoveAt(i);
                        i--;
                    }
                }
                for (int i = 0; i < lstConsDiffDates.Count; i++)
                {
                    if ((lstConsDiffDates[i].StartDate != CurrentStartEndDateForImportPrior._CurrStartDate && lstConsDiffDates[i].StartDate != CurrentStartEndDateForImportPrior._PrevStartDate) ||
                        (lstConsDiffDates[i].EndDate != CurrentStartEndDateForImportPrior._CurrEndDate && lstConsDiffDates[i].EndDate != CurrentStartEndDateForImportPrior._PrevEndDate))
                    {
                        lstConsDiffDates.RemoveAt(i);
                        i--;
                    }
                }
            }
            // Both pairs read the same global current period, so any period equal to the current
            // start and end is removed from both lists and never added below.
            DateTime sdate = GetPlaceholderValue.GlobalCurrentStartDate();
            DateTime edate = GetPlaceholderValue.GlobalCurrentEndDate();
            DateTime csdate = GetPlaceholderValue.GlobalCurrentStartDate();
            DateTime cedate = GetPlaceholderValue.GlobalCurrentEndDate();
            for (int i = 0; i < lstDiffDates.Count; i++)
            {
                if ((lstDiffDates[i].StartDate == sdate && lstDiffDates[i].EndDate == edate)||
                    (lstDiffDates[i].StartDate == csdate && lstDiffDates[i].EndDate == cedate))
                {
                    lstDiffDates.RemoveAt(i);
                    i--;
                }
            }
            for (int i = 0; i < lstConsDiffDates.Count; i++)
            {
                if ((lstConsDiffDates[i].StartDate == sdate && lstConsDiffDates[i].EndDate == edate)||
                    (lstConsDiffDates[i].StartDate == csdate && lstConsDiffDates[i].EndDate == cedate))
                {
                    lstConsDiffDates.RemoveAt(i);
                    i--;
                }
            }

            // Reassigned after every sheet edit below, which then looks up the layout again by its
            // name.
            List<LayoutDetails> collDetailsThisWs = null;
            
            //Add date
            if (lstConsDiffDates.Count > 0 && CommonData.IsAttributeAllowed (extLinkName, "Consolidated"))
            {
                bool isStDateFound = true;
                if (!CommonData.IsAttributeAllowed(extLinkName, "Date"))
                {
                    isStDateFound = false;
                }
                if (isStDateFound)
                {
                    if (!IsMintoFull)
                    {
                        //Add company in layout
                        int iRowNum;
                        int sCol = ExtensionMethods.Asc(lyt.TablePlaceholder.StartCol);
                        bool isCompanyAdded = gce.AddCompanyToLayout(lyt, ws, out iRowNum, true); //true : isAddDate

                        // After the sheet changes, the layout is fetched again by name and its
                        // cell coordinates are recomputed. Following steps then work on positions
                        // that reflect the edit.
                        collDetailsThisWs = lytBl.GetLayoutDetailsFromSheet(ws.Name, false);
                        lyt = collDetailsThisWs.Find(x => x.LayoutName == lyt.LayoutName);
                        lytBl.GetLayoutDetailsFromLayoutCordinates(ref ws, ref lyt, true);
                    }
                }
            }

            // Dates are written only for a toolbox prior-year run with the Date attribute allowed.
            // Separate periods go first, then the layout is re-read, then the consolidated periods
            // are written with the "Consolidated" tag.
            if (CommonData.IsAttributeAllowed(extLinkName, "Date") && EditXbrlData.FromToolboxPriorYear)
            {
                if (!IsMintoFull)
                {
                    CustomDateEditor cdEditor = new CustomDateEditor();
                    cdEditor.AddDatesInLayoutForImportData(lstDiffDates, lyt, ws);

                    collDetailsThisWs = lytBl.GetLayoutDetailsFromSheet(ws.Name, false);
                    lyt = collDetailsThisWs.Find(x => x.LayoutName == lyt.LayoutName);
                    lytBl.GetLayoutDetailsFromLayoutCordinates(ref ws, ref lyt, true);

                    cdEditor.AddDatesInLayoutForImportData(lstConsDiffDates, lyt, ws, "Consolidated");

                    collDetailsThisWs = lytBl.GetLayoutDetailsFromSheet(ws.Name, false);
                    lyt = collDetailsThisWs.Find(x => x.LayoutName == lyt.LayoutName);
                    lytBl.GetLayoutDetailsFromLayoutCordinates(ref ws, ref lyt, true);
                }
            }

            // Periods flagged IsRestated are marked in the layout, with separate periods tagged
            // "Separate" and consolidated ones "Consolidated". Each mark is followed by a layout
            // re-read because the next mark uses lyt.
            bool isRestated = CommonData.IsAttributeAllowed(extLinkName, "Restated");
            if (isRestated)
            {
                foreach (DateValue iDate in lstDiffDates)
                {
                    if (iDate.StartDate == GetPlaceholderValue.GlobalCurrentStartDate() && iDate.EndDate == GetPlaceholderValue.GlobalCurrentEndDate())
                    {
                        continue;
                    }
                    if (iDate.IsRestated)
                    {
                        if (!IsMintoFull)
                        {
                            // In the "dd/MM/yyyy" custom format, '/' is replaced by the current
                            // culture's date separator.
                            cde.SetRestatedInLayout(iDate.StartDate.ToString("dd/MM/yyyy"), iDate.EndDate.ToString("dd/MM/yyyy"), ws, lyt, "Separate");
                            collDetailsThisWs = lytBl.GetLayoutDetailsFromSheet(ws.Name, false);
                            lyt = collDetailsThisWs.Find(x => x.LayoutName == lyt.LayoutName);
                            lytBl.GetLayoutDetailsFromLayoutCordinates(ref ws, ref lyt, true);

                        }
                    }
                }
                foreach (DateValue iDate in lstConsDiffDates)
                {
                    if (iDate.StartDate == GetPlaceholderValue.GlobalCurrentStartDate() && iDate.EndDate == GetPlaceholderValue.GlobalCurrentEndDate())
                    {
                        continue;
                    }
                    if (iDate.IsRestated)
                    {
                        if (!IsMintoFull)
                        {
                            cde.SetRestatedInLayout(iDate.StartDate.ToString("dd/MM/yyyy"), iDate.EndDate.ToString("dd/MM/yyyy"), ws, lyt, "Consolidated");

                            collDetailsThisWs = lytBl.GetLayoutDetailsFromSheet(ws.Name, false);
                            lyt = collDetailsThisWs.Find(x => x.LayoutName == lyt.LayoutName);
                            lytBl.GetLayoutDetailsFromLayoutCordinates(ref ws, ref lyt, true);
                        }
                    }
                }
            }
            
            // Add axis selected
            if (lstMatchedEles != null && lstMatchedEles.Count > 0)
            {
                List<XsdElement> lstTypedMembersUsed = new List<XsdElement>();
                bool isTypedMbrIsPresent = TypedMembers.IsTypedMemberPresentInLayout(ws, lyt, ref lstTypedMembersUsed);
                if (isTypedMbrIsPresent)
                {
                    TypedMembers.AddTypedDomainMemberInLayout(lstMatchedEles, ws, ref lyt, selectedAxis, lstTypedMembersUsed, isTypedDefaultLineItem, insData);
                }
                else
                {
                    // The sheet is unprotected before domain combinations are written and is not
                    // protected again here.
                    ws.Unprotect();

                    List<LayoutDetails> collLayoutDetailsNew = null;

                    // Sheets listed in ListFixSheets get no domain combinations at all.
                    if (!CommonData.ListFixSheets.Contains(ws.Name))  //This is code to prevent other entity div to be added in layout
                    {
                        List<string> selectedAxiss = GetAxis(ws, lyt, true);
                        AddNeededDomComb(ws, ref lyt, lstMatchedEles, selectedAxiss, extLinkName, ref collLayoutDetailsNew);
                    }
                }
            }
        }

        /// <summary>
        /// Runs only when called for import-all or prior-year. It sign-flips listed elements,
        /// filters the unmatched facts by import period and by lstFileInfo, and then either offers
        /// the unmatched-elements form or shows an information message.
        /// </summary>
        private void ViewUnmatchedElements(bool forImportAll, bool forPriorYear)
        {
            bool isShowUnmatched = forImportAll || forPriorYear;
            if (isShowUnmatched)
            {
                List<InstanceElement> unMatchedEles = GetUnMatchedEles();
                // Facts whose element id is in negativeElementIds have their values negated, so
                // "1500" becomes "-1500".
                if (negativeElementIds != null && negativeElementIds.Count > 0)
                {
                    for (int i = 0; i < unMatchedEles.Count; i++)
                    {
                        if (negativeElementIds.Contains(unMatchedEles[i].ElementId))
                        {
                            try
                            {
                                InstanceElement negativeEle = unMatchedEles[i];
                                // double.Parse follows the current culture. A value that does not
                                // parse throws, and the empty catch leaves that value unchanged.
                                double negativeValue = double.Parse(unMatchedEles[i].value) * -1;
                                negativeEle.value = negativeValue.ToString();
                            }
                            catch
                            {
                            }
                        }
                    }
                }

                // Only the current start date is checked here. Instant contexts must end on the
                // current or previous end date, and duration contexts follow the same start/end
                // rule as the period filter in AddNeededDatesInLayout.
                if (CurrentStartEndDateForImportPrior._CurrStartDate != DateTime.MinValue)
                {
                    for (int s1 = 0; s1 < unMatchedEles.Count; s1++)
                    {
                        // Each fact's context is found by its contextRef among the instance
                        // contexts.
                        InstanceContext insCtx = insData.insCtxs.Find(x => x.Id == unMatchedEles[s1].contextRef);
                        if (insCtx.IsInstant)
                        {
                            if (insCtx.InstanceDate != CurrentStartEndDateForImportPrior._CurrEndDate && insCtx.InstanceDate != CurrentStartEndDateForImportPrior._PrevEndDate)
                            {
                                unMatchedEles.RemoveAt(s1);
                                s1--;
                            }
                        }
                        else
                        {
                            if ((insCtx.PeriodStartDate != CurrentStartEndDateForImportPrior._CurrStartDate && insCtx.PeriodStartDate != CurrentStartEndDateForImportPrior._PrevStartDate) ||
                                (insCtx.PeriodEndDate != CurrentStartEndDateForImportPrior._CurrEndDate && insCtx.PeriodEndDate != CurrentStartEndDateForImportPrior._PrevEndDate))
                            {
                                unMatchedEles.RemoveAt(s1);
                                s1--;
                            }
                        }
                    }
                }

                // Facts whose element id is a key in lstFileInfo are removed from the list shown.
                for (int i = 0; i < unMatchedEles.Count; i++)
                {
                    if (lstFileInfo.ContainsKey(unMatchedEles[i].ElementId))
                    {
                        unMatchedEles.RemoveAt(i);
                        i--;
                    }
                }

                if (unMatchedEles.Count > 0)
                {
                    // The question is asked only when unmatched facts remain. Yes opens the list,
                    // and any other answer shows nothing.
                    DialogResult result = MsgBox.Show(MessageResource.BP02_05_EM07, MessageBoxIcon.Question);
                    if (result == DialogResult.Yes)
                    {
                        // Any unmatched-elements form already open is closed first, with
                        // AskOnClose set to false beforehand. Closing takes the form out of
                        // OpenForms, so the index steps back.
                        for (int i = 0; i < System.Windows.Forms.Application.OpenForms.Count; i++)
                        {
                            System.Windows.Forms.Form openForm = System.Windows.Forms.Application.OpenForms[i];
                            if (openForm.Name == Constant.PriorYearData.UnMatchedEleFrom)
                            {
                                (openForm as UnMatchedElement).AskOnClose = false;
                                openForm.Close();
                                i--;
                            }
                        }
                        // The new form gets the filtered list together with insData.
                        UnMatchedElement frmUnMatched = new UnMatchedElement(unMatchedEles, insData);
                        frmUnMatched.Show();
                    }
                }
                else
                {
                    // Shown when the filters leave no unmatched facts.
                    MsgBox.Show(MessageResource.BP02_05_EM10, MessageBoxIcon.Asterisk);
                }
            }
        }
    }
}
