/*
 * Brings a worksheet layout's company and date columns into line with the periods stored in its
 * custom properties during a prior-year import, then gathers the line items that have matching
 * instance data. First, the stored group (Consolidated) and company (Separate) date lists are cut
 * down to the current and previous periods. Next, the company axis is added or removed, and each
 * remaining period is added as a date column with its restated flag set or cleared. Previous and
 * previous-to-previous columns are then deleted unless a stored date, an IPO change or a
 * restatement change keeps them. Each editor call rewrites the sheet, so the layout is re-read
 * from the sheet and found again before the next step uses it. Finally, the table placeholder is
 * scanned for line items, and their matched elements drive the adding of typed domain members or
 * domain combinations.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using iFile.iFileCore.Classes;
using iFile.iFileCore.UI.Forms;
using TaxonomyLoader;

namespace iFile.iFileCore.Classes
{
    partial class PriorYearData
    {
        /// <summary>
        /// Changes lytp's date lists in place and may reassign lyt many times; because lyt is not
        /// passed by ref, the caller keeps its own reference.
        /// </summary>
        private void AddGroupCompanyDates(LayoutCustomProperties lytp, Worksheet ws, LayoutDetails lyt, SheetDetails shtDet)
        {
            // DateTime.MinValue means no current period is set, and then the stored lists are used
            // unpruned.
            if (CurrentStartEndDateForImportPrior._CurrStartDate != DateTime.MinValue)
            {
                // Both keys use the same dd/MM/yyyy@dd/MM/yyyy form as DatesAttribute.strDate, so
                // a plain string compare decides whether a stored date survives.
                string curDate = CurrentStartEndDateForImportPrior._CurrStartDate.ToString(("dd/MM/yyyy")) + "@" + CurrentStartEndDateForImportPrior._CurrEndDate.ToString(("dd/MM/yyyy"));
                string prevDate = CurrentStartEndDateForImportPrior._PrevStartDate.ToString(("dd/MM/yyyy")) + "@" + CurrentStartEndDateForImportPrior._PrevEndDate.ToString(("dd/MM/yyyy"));
                for (int k = 0; lytp.groupDates != null && k < lytp.groupDates.Count; k++)
                {
                    if (lytp.groupDates[k].strDate != curDate && lytp.groupDates[k].strDate != prevDate)
                    {
                        lytp.groupDates.RemoveAt(k);
                        // Stepping k back after RemoveAt makes the loop re-test the item that
                        // shifted into slot k; without it, the entry after each removed one would
                        // be skipped.
                        k = k - 1;
                    }
                }
                for (int k = 0; lytp.compDates != null && k < lytp.compDates.Count; k++)
                {
                    if (lytp.compDates[k].strDate != curDate && lytp.compDates[k].strDate != prevDate)
                    {
                        lytp.compDates.RemoveAt(k);
                        k = k - 1;
                    }
                }
            }

            List<LayoutDetails> lyts = null;

            // Company columns are handled only for consolidated reports whose extended link allows
            // the Separate attribute; otherwise the layout passed in is kept.
            if (lytp.compDates != null && lytp.compDates.Count > 0 && CommonData._NatureofReport == "Consolidated" && CommonData.IsAttributeAllowed(shtDet.ExtendedLink, "Separate"))
            {
                GroupCompanyEditor gce = new GroupCompanyEditor();
                int idx;
                // AddCompanyToLayout reports the index of the layout it produced, and that index
                // picks the updated layout out of the freshly read list.
                gce.AddCompanyToLayout(lyt, ws, out idx, true);
                lyts = lytBl.GetLayoutDetailsFromSheet(ws.Name, false);
                lyt = lyts.Find(x => x.LayoutIndex == idx);
                // The re-found layout is passed with the sheet to
                // GetLayoutDetailsFromLayoutCordinates before use; the same step follows every
                // editor call below.
                lytBl.GetLayoutDetailsFromLayoutCordinates(ref ws, ref lyt, true);
            }
            else if ((lytp.compDates == null || lytp.compDates.Count == 0) && CommonData._NatureofReport == "Consolidated" && CommonData.IsAttributeAllowed(shtDet.ExtendedLink, "Separate"))
            {
                GroupCompanyEditor gce = new GroupCompanyEditor();
                gce.DeleteCompanyFromLayout(lyt, ws);
                lyts = lytBl.GetLayoutDetailsFromSheet(ws.Name, false);
                lyt = lyts.Find(x => x.AxisStr.Contains("@@C") && !x.AxisStr.Contains("@@Cd"));
                lytBl.GetLayoutDetailsFromLayoutCordinates(ref ws, ref lyt, true);
            }

            CustomDateEditor cde = new CustomDateEditor();

            // Default sheet status decides below whether previous-to-previous dates are skipped
            // and whether their columns are checked for deletion.
            bool isDefaultSheet = false;
            SheetEditorBL.IsDefaultSheet(ws.Name, ref isDefaultSheet);
            int NoOfCols = 1;
            // Date columns are added only when the extended link allows dates and the import did
            // not come through the toolbox prior-year path.
            if (CommonData.IsAttributeAllowed(shtDet.ExtendedLink, "Date") && !EditXbrlData.FromToolboxPriorYear)
            {
                if (lytp.groupDates != null && lytp.groupDates.Count > 0)
                {

                    foreach (DatesAttribute da in lytp.groupDates)
                    {
                        // In a first-year IPO with a recorded old previous period, that old period
                        // is not re-added, and on the default sheet neither is the old
                        // previous-to-previous period.
                        if (CommonData._IsFirstyrIPO && !string.IsNullOrEmpty(_OldPrvStEnDateStr))
                        {
                            if (da.strDate == _OldPrvStEnDateStr) continue;
                            if (isDefaultSheet)
                            {
                                if (da.strDate == _OldPrvToPrvStEnDate) continue;
                            }
                        }

                        // arr[0] is the start date and arr[1] the end date, both still in
                        // dd/MM/yyyy.
                        string[] arr = da.strDate.Split("@".ToCharArray());
                        cde.AddDateToLayout(arr[0], arr[1], lyt, ws, "Consolidated", out NoOfCols, false);
                        lyts = lytBl.GetLayoutDetailsFromSheet(ws.Name, false);
                        // The new column is found by the @@Cd marker plus both dates with '/'
                        // replaced by '-'; for example, 31/03/yyyy is searched as 31-03-yyyy.
                        lyt = lyts.Find(x => x.AxisStr.Contains("@@Cd") && x.AxisStr.Contains(arr[0].Replace("/", "-")) && x.AxisStr.Contains(arr[1].Replace("/", "-")));
                        lytBl.GetLayoutDetailsFromLayoutCordinates(ref ws, ref lyt, true);

                        // The restated flag is touched only for the current period string
                        // _StEnDateStr in a restated report: it is set when the stored date is
                        // marked restated and cleared when it is not.
                        if (da.IsRestated && CommonData._IsRestated && da.strDate == _StEnDateStr)
                        {
                            cde.SetRestatedInLayout(arr[0], arr[1], ws, lyt, "Consolidated", false);
                            lyts = lytBl.GetLayoutDetailsFromSheet(ws.Name, false);
                            lyt = lyts.Find(x => x.AxisStr.Contains("@@Cd") && x.AxisStr.Contains(arr[0].Replace("/", "-")) && x.AxisStr.Contains(arr[1].Replace("/", "-")));
                            lytBl.GetLayoutDetailsFromLayoutCordinates(ref ws, ref lyt, true);
                        }
                        else if (!da.IsRestated && CommonData._IsRestated && da.strDate == _StEnDateStr)
                        {
                            cde.ClearRestatedInLayout(arr[0], arr[1], ws, lyt, "Consolidated", false);
                            lyts = lytBl.GetLayoutDetailsFromSheet(ws.Name, false);
                            lyt = lyts.Find(x => x.AxisStr.Contains("@@Cd") && x.AxisStr.Contains(arr[0].Replace("/", "-")) && x.AxisStr.Contains(arr[1].Replace("/", "-")));
                            lytBl.GetLayoutDetailsFromLayoutCordinates(ref ws, ref lyt, true);
                        }
                    }

                }
                // This is the same pass as for group dates, but the columns go under the Separate
                // side, and lyt carries on from the last group date column.
                if (lytp.compDates != null && lytp.compDates.Count > 0)
                {
                    foreach (DatesAttribute da in lytp.compDates)
                    {
                        if (CommonData._IsFirstyrIPO && !string.IsNullOrEmpty(_OldPrvStEnDateStr))
                        {
                            if (da.strDate == _OldPrvStEnDateStr) continue;

                            if (isDefaultSheet)
                            {
                                if (da.strDate == _OldPrvToPrvStEnDate) continue;
                            }
                        }        
                        string[] arr = da.strDate.Split("@".ToCharArray());
                        cde.AddDateToLayout(arr[0], arr[1], lyt, ws, "Separate", out NoOfCols, false);


                        lyts = lytBl.GetLayoutDetailsFromSheet(ws.Name, false);
                        lyt = lyts.Find(x => x.AxisStr.Contains("@@Cd") && x.AxisStr.Contains(arr[0].Replace("/", "-")) && x.AxisStr.Contains(arr[1].Replace("/", "-")));
                        lytBl.GetLayoutDetailsFromLayoutCordinates(ref ws, ref lyt, true);

                        if (da.IsRestated && CommonData._IsRestated && da.strDate == _StEnDateStr)
                        {
                            cde.SetRestatedInLayout(arr[0], arr[1], ws, lyt, "Separate", false);
                            lyts = lytBl.GetLayoutDetailsFromSheet(ws.Name, false);
                            lyt = lyts.Find(x => x.AxisStr.Contains("@@Cd") && x.AxisStr.Contains(arr[0].Replace("/", "-")) && x.AxisStr.Contains(arr[1].Replace("/", "-")));
                            lytBl.GetLayoutDetailsFromLayoutCordinates(ref ws, ref lyt, true);
                        }
                        else if (!da.IsRestated && CommonData._IsRestated && da.strDate == _StEnDateStr)
                        {
                            cde.ClearRestatedInLayout(arr[0], arr[1], ws, lyt, "Separate", false);
                            lyts = lytBl.GetLayoutDetailsFromSheet(ws.Name, false);
                            lyt = lyts.Find(x => x.AxisStr.Contains("@@Cd") && x.AxisStr.Contains(arr[0].Replace("/", "-")) && x.AxisStr.Contains(arr[1].Replace("/", "-")));
                            lytBl.GetLayoutDetailsFromLayoutCordinates(ref ws, ref lyt, true);
                        }
                    }
                }
            }

            bool isFount = false;
            // The previous-period Separate column is deleted unless a company date equals
            // _PrvStEnDateStr; a null or empty list, or an empty _PrvStEnDateStr, skips the check
            // and keeps the column.
            if (lytp.compDates != null && lytp.compDates.Count > 0 && !string.IsNullOrEmpty(_PrvStEnDateStr))
            {
                foreach (DatesAttribute da in lytp.compDates)
                {
                    if (da.strDate == _PrvStEnDateStr)
                    {
                        isFount = true;
                        break;
                    }
                }
                // If the stored IPO state differs from the current one and this year is not a
                // first-year IPO, the column is kept anyway; ToLower is needed because
                // bool.ToString gives "True" or "False".
                if (!string.IsNullOrEmpty(CommonData._IsPrevIPOState) && CommonData._IsPrevIPOState.ToLower() != CommonData._IsFirstyrIPO.ToString().ToLower())
                {
                    if (!CommonData._IsFirstyrIPO)
                        isFount = true;
                }
                if (!isFount)
                {
                    // The deleted dates come from the global previous period placeholders,
                    // formatted dd/MM/yyyy, not from _PrvStEnDateStr itself.
                    cde.DeleteDateFromLayout(GetPlaceholderValue.GlobalPreviousStartDate().ToString("dd/MM/yyyy"), GetPlaceholderValue.GlobalPreviousEndDate().ToString("dd/MM/yyyy"), lyt, ws, "Separate");
                }
            }

            bool isFountinsep = false;
            // This mirrors the check for the group list: when no group date matches the previous
            // period, the Consolidated column is removed.
            if (lytp.groupDates != null && lytp.groupDates.Count > 0 && !string.IsNullOrEmpty(_PrvStEnDateStr))
            {
                foreach (DatesAttribute da in lytp.groupDates)
                {
                    if (da.strDate == _PrvStEnDateStr)
                    {
                        isFountinsep = true;
                        break;
                    }
                }
                if (!string.IsNullOrEmpty(CommonData._IsPrevIPOState) && CommonData._IsPrevIPOState.ToLower() != CommonData._IsFirstyrIPO.ToString().ToLower())
                {
                    if (!CommonData._IsFirstyrIPO)
                        isFountinsep = true;
                }
                if (!isFountinsep)
                {
                    cde.DeleteDateFromLayout(GetPlaceholderValue.GlobalPreviousStartDate().ToString("dd/MM/yyyy"), GetPlaceholderValue.GlobalPreviousEndDate().ToString("dd/MM/yyyy"), lyt, ws, "Consolidated");
                }
            }

            // Unlike the previous-period checks, a null or empty list here does not skip the
            // check, so the previous-to-previous columns are deleted unless something keeps them.
            if (isDefaultSheet)
            {
                isFount = false;
                // compDates and groupDates may be null here, as in the
                // blocks above.
                foreach (DatesAttribute da in lytp.compDates ?? Enumerable.Empty<DatesAttribute>())
                {
                    if (da.strDate == _PrvToPrvStEnDate)
                    {
                        isFount = true;
                    }
                }

                // A restatement switched on since the last run keeps the column: with
                // _PrevRestated "False" and _IsRestated true, !true == false holds, so isFount
                // becomes true.
                if (!string.IsNullOrEmpty(CommonData._PrevRestated) && !CommonData._IsRestated == Convert.ToBoolean(CommonData._PrevRestated))
                {
                    if (CommonData._IsRestated)
                        isFount = true;
                }

                if (!isFount)
                {
                    cde.DeleteDateFromLayout(GetPlaceholderValue.GlobalPreviousToPreviousStartDate().ToString("dd/MM/yyyy"), GetPlaceholderValue.GlobalPreviousToPreviousEndDate().ToString("dd/MM/yyyy"), lyt, ws, "Separate");
                }

                isFountinsep = false;
                foreach (DatesAttribute da in lytp.groupDates ?? Enumerable.Empty<DatesAttribute>())
                {
                    if (da.strDate == _PrvToPrvStEnDate)
                    {
                        isFountinsep = true;
                    }
                }
                if (!string.IsNullOrEmpty(CommonData._PrevRestated) && !CommonData._IsRestated == Convert.ToBoolean(CommonData._PrevRestated))
                {
                    if (CommonData._IsRestated)
                        isFountinsep = true;
                }

                if (!isFountinsep)
                {
                    cde.DeleteDateFromLayout(GetPlaceholderValue.GlobalPreviousToPreviousStartDate().ToString("dd/MM/yyyy"), GetPlaceholderValue.GlobalPreviousToPreviousEndDate().ToString("dd/MM/yyyy"), lyt, ws, "Consolidated");
                }
            }

            // The line-item placeholder (#PRIM#) decides whether the line items run down rows or
            // across columns.
            Placeholder PlChr = lyt.GetPrecedencePlaceholder("#PRIM#");
            // This axis list leaves out domains; the list that includes domains is fetched only
            // when domain combinations must be added.
            List<string> axis = GetAxis(ws, lyt, false);

            List<PrimaryElement> PlricEls = new List<PrimaryElement>();
            List<InstanceElement> matchedEles = new List<InstanceElement>();
            bool Istyped = false;
            // For a vertical placeholder, the scan walks rows StartRow..EndRow in StartCol;
            // otherwise it walks columns StartCol..EndCol along StartRow.
            if (lyt.IsPlaceholderVertical(PlChr))
            {
                string sCol = lyt.TablePlaceholder.StartCol;
                for (int i = lyt.TablePlaceholder.StartRow; i <= lyt.TablePlaceholder.EndRow; i++)
                {
                    Range curCell = ws.get_Range(sCol + i);
                    // Hidden rows are skipped, so their line items add no matched elements.
                    if ((bool)curCell.EntireRow.Hidden)
                    {
                        continue;
                    }
                    PrimaryElement PlricEl = GetPlaceholderValue.GetPrimaryElementForCell(sCol, i, ref ws, ref lyt, PlChr, true);
                    if (PlricEl == null || PlricEl.ElHref == null)
                        continue;
                    List<InstanceElement> mat = new List<InstanceElement>();
                    // The typed-default test needs the full href, so it must run before the href
                    // is cut down to the element id on the next line.
                    Istyped = IsTypedDefaultLineItem(TypedAxisDefaultLinItmHrefs, PlricEl.ElHref);
                    PlricEl.ElHref = PlricEl.ElHref.ElementId();
                    // Line items with no matching instance elements are left out of both PlricEls
                    // and matchedEles.
                    if (!GetMatchedEles(PlricEl.ElHref, axis, mat, Istyped))
                        continue;
                    PlricEls.Add(PlricEl);
                    matchedEles.AddRange(mat);
                }
            }
            else
            {
                // Columns are walked by character code, with Asc turning a column letter into a
                // number and Chr turning it back.
                for (int i = ExtensionMethods.Asc(lyt.TablePlaceholder.StartCol); i <= ExtensionMethods.Asc(lyt.TablePlaceholder.EndCol); i++)
                {
                    int sRow = lyt.TablePlaceholder.StartRow;
                    Range curCell = ws.get_Range(string.Concat(ExtensionMethods.Chr(i), sRow));
                    // Each column's hidden test looks at StartRow's row, the same row for every
                    // column.
                    if ((bool)curCell.EntireRow.Hidden)
                    {
                        continue;
                    }
                    PrimaryElement PlricEl = GetPlaceholderValue.GetPrimaryElementForCell(ExtensionMethods.Chr(i), sRow, ref ws, ref lyt, PlChr, true);
                    if (PlricEl == null || PlricEl.ElHref == null)
                        continue;
                    Istyped = IsTypedDefaultLineItem(TypedAxisDefaultLinItmHrefs, PlricEl.ElHref);
                    PlricEl.ElHref = PlricEl.ElHref.ElementId();
                    List<InstanceElement> mat = new List<InstanceElement>();
                    if (!GetMatchedEles(PlricEl.ElHref, axis, mat, Istyped))
                        continue;
                    PlricEls.Add(PlricEl);
                    matchedEles.AddRange(mat);
                }
            }

            // When no line item matched, nothing more is added to the layout.
            if (matchedEles != null && matchedEles.Count > 0)
            {
                List<XsdElement> xsdEles = new List<XsdElement>();
                // When typed members are present, the matched elements are added as typed domain
                // members; Istyped holds the value from the last line item scanned.
                bool IsTypedPresent = TypedMembers.IsTypedMemberPresentInLayout(ws, lyt, ref xsdEles);
                if (IsTypedPresent)
                {
                    TypedMembers.AddTypedDomainMemberInLayout(matchedEles, ws, ref lyt, axis, xsdEles, Istyped, insData);
                }
                else
                {
                    List<LayoutDetails> lyto = null;
                    // Sheets listed in ListFixSheets get no domain combinations; lyto starts as
                    // null.
                    if (!CommonData.ListFixSheets.Contains(ws.Name))
                    {
                        List<string> axisWithDom = GetAxis(ws, lyt, true);
                        AddNeededDomComb(ws, ref lyt, matchedEles, axisWithDom, shtDet.ExtendedLink, ref lyto);
                    }
                }
            }
        }
	}
}
