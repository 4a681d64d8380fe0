/*
 * Writes fact values from the loaded instance data into the visible worksheets chosen by the
 * caller, and returns the names of sheets whose processing threw. For each sheet it fills in the
 * needed dates first, then works layout by layout. It gathers primary elements from the layout's
 * primary column or row plus its custom datapoints, and finds the instance elements that match
 * them on element id and axes. It then builds the layout's cell list and writes a fact into every
 * cell whose period and dimension members agree exactly with the fact's context. A second pass
 * over every name in the list re-applies sheet instructions, resizes tables and relocks each
 * sheet, whether or not the sheet was skipped or failed in the first pass.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using iFile.iFileCustom.Classes;
using iFile.iFileCustom.Utility;
using TaxonomyLoader;
using iFile.iFileCore.UI.Forms;
using iFile.iFileCore.Utility;
using iFile.iFileCore.Classes;

namespace iFile.iFileCore.Classes
{
    internal partial class PriorYearData
    {
        /// <summary>
        /// Returns the names of sheets whose import threw; expection is overwritten on each
        /// failure, so it holds only the last exception. Sheets that are locked, hidden or not
        /// selected are skipped silently and are not in the returned list.
        /// </summary>
        List<string> CallPopulateImportedData(List<string> allSheets, ImportPriorYearArgs args, ref Exception expection)
        {
            #region Initializaion

            lstFileInfo = FilingInformationElementData.GetData();
            ProgressForm progressForm = ProgressForm.ActiveInstance();
            List<string> problematicSheets = new List<string>();

            TemplateDateInfo dateInfo = new TemplateDateInfo();
            DateTime curSD, curED;

            // Current period dates, unit and scale are read once and passed unchanged to
            // GetLayoutData for every layout on every sheet.
            curSD = GetPlaceholderValue.GlobalCurrentStartDate();
            curED = GetPlaceholderValue.GlobalCurrentEndDate();

            string unit = GetPlaceholderValue.GlobalUnit(), scale = GetPlaceholderValue.GlobalScale();

            // Element ids of the typed-axis default line items, used by the cell matching below;
            // the earlier per-primary check passes the raw href list instead.
            List<string> typedDefLineItmHrefIDs = new List<string>();
            for (int i = 0; i < TypedAxisDefaultLinItmHrefs.Count; i++)
            {
                typedDefLineItmHrefIDs.Add(TypedAxisDefaultLinItmHrefs[i].ElementId());
            }
            var extPres = new ImportExtensionPresentation();

            #endregion

            foreach (string sName in allSheets)
            {
                try
                {
                    Worksheet worksheet = CommonData._WORKBOOK.Worksheets[sName] as Worksheet;

                    // Names are upper-cased before the lookup, so the locked list must hold
                    // upper-case names to match.
                    if (CommonData._LOCKEDSHEETNAMES.Contains(worksheet.Name.ToUpper()))
                        continue;

                    if (worksheet.Visible != XlSheetVisibility.xlSheetVisible)
                        continue;

                    // With flagImportAll false, only sheets named in sheetsForData are imported;
                    // with it true, every visible unlocked sheet is.
                    if ((!args.flagImportAll) && (!args.sheetsForData.Contains(worksheet.Name)))
                        continue;

                    if (progressForm != null)
                    {
                        string sheetName = worksheet.Name;
                        progressForm.SetActionName(LngLbl.Get("Importing XBRL Data for", CommonData._ToolLanguage) + " " + worksheet.Name, false);
                    }

                    // Maps a cell address (column letter from Chr plus row number, e.g. "C12") to
                    // the part of the range name after '!'. A name without '!' or without a range
                    // throws and is skipped by the empty catch, and so is a second name on the
                    // same address, so the first name wins. When FromToolboxPriorYear is false the
                    // map is not reset, and whatever it already holds goes to GetLayoutData.
                    if (EditXbrlData.FromToolboxPriorYear)
                    {
                        ColRowRangeNames = new Dictionary<string, string>();
                        foreach (Name rangeName in worksheet.Names)
                        {
                            if (rangeName != null)
                            {

                                try
                                {
                                    ColRowRangeNames.Add(rangeName.RefersToRange.Column.Chr() + rangeName.RefersToRange.Row, rangeName.Name.Split('!')[1]);
                                }
                                catch (Exception)
                                {
                                }
                            }
                        }
                    }

                    // The sheet is unlocked so cells can be written; the second loop relocks it.
                    Startup.UnlockAllSheets(worksheet.Name);
                    AddNeededDatesInSheet(worksheet, dateInfo);
                    SheetDetails shtDtl = shtBl.GetSheetDetails(worksheet.Name);

                    List<LayoutDetails> lytDetList = shtDtl.Layouts;
                    for (int i = 0; i < lytDetList.Count; i++)
                    {
                        LayoutDetails lyt = lytDetList[i];

                        // Hidden layouts are skipped, and tuple layouts are filled by
                        // FillTupleInstance instead of by the fact matching below.
                        if (iFileCustom.Utility.ActionToolMenu.CheckIfLayoutIsHidden(worksheet, lyt)) { continue; }

                        if (lyt.isTupleLayout())
                        {
                            FillTupleInstance(worksheet, lyt);
                            continue;
                        }

                        var ph = lyt.GetPrecedencePlaceholder("#PRIM#");

                        List<PrimaryElement> pElements = new List<PrimaryElement>();
                        List<string> contents = new List<string>();

                        // A vertical primary placeholder reads the left primary column from
                        // StartRow to EndRow; otherwise the top primary row is read from StartCol
                        // to EndCol.
                        bool isVertical = true;
                        if (!lyt.IsPlaceholderVertical(ph))
                            isVertical = false;
                        if (isVertical)
                        {
                            Range rPrim = worksheet.Range[lyt.GetLeftPrimaryCol() + lyt.TablePlaceholder.StartRow, lyt.GetLeftPrimaryCol() + lyt.TablePlaceholder.EndRow];
                            contents = CommonData.GetListValues(rPrim);
                        }
                        else
                        {
                            Range rPrim = worksheet.Range[lyt.TablePlaceholder.StartCol + lyt.GetTopPrimaryRow(), lyt.TablePlaceholder.EndCol + lyt.GetTopPrimaryRow()];
                            contents = CommonData.GetListValues(rPrim, true);

                            // That layout carries two extra primaries on the same row, three and
                            // four columns right of EndCol; with EndCol "H" these are cells K and
                            // L.
                            if (CommonData.IsARIndebtednessLayout1(lyt))
                            {
                                rPrim = worksheet.Range[(lyt.TablePlaceholder.EndCol.Asc() + 3).Chr() + lyt.GetTopPrimaryRow()];
                                contents.AddRange(CommonData.GetListValues(rPrim, true));

                                rPrim = worksheet.Range[(lyt.TablePlaceholder.EndCol.Asc() + 4).Chr() + lyt.GetTopPrimaryRow()];
                                contents.AddRange(CommonData.GetListValues(rPrim, true));
                            }
                        }

                        // Custom datapoints add their primary href only if no element already has
                        // it, so custom entries never duplicate; duplicates within contents itself
                        // are kept.
                        List<CustomRange> custDatapoints = LayoutData.GetCustomDatapointList(worksheet.Name, lyt);
                        for (int j = 0; j < contents.Count; j++)
                        {
                            string primary = contents[j];
                            PrimaryElement pEl = new PrimaryElement();
                            pEl.SetElHrfLabRol(primary);
                            pElements.Add(pEl);
                        }

                        if (custDatapoints != null && custDatapoints.Count > 0)
                        {
                            for (int j = 0; j < custDatapoints.Count; j++)
                            {
                                var cust = custDatapoints[j];

                                if (cust != null)
                                {
                                    if (pElements.Find(p => cust != null && p.ElHref == cust.PrimaryHref) == null)
                                    {
                                        PrimaryElement pEl = new PrimaryElement();
                                        pEl.SetElHrfLabRol(cust.PrimaryHref);
                                        pElements.Add(pEl);
                                    }
                                }
                            }
                        }

                        // dimensions0 keeps the axes before the currency axis is appended, so some
                        // primaries can be matched without it.
                        List<string> dimensions = GetAxis(worksheet, lyt), dimensions0 = dimensions.ToList();
                        if (CommonData.IsARIndebtednessLayout1(lyt))
                        {
                            // The currency axis constant holds a full href, and only the id after
                            // '#' is added so it compares with the other axis ids.
                            string currencyLayout = Constant.currencyAxis.ToString();
                            currencyLayout = currencyLayout.Split('#')[1];
                            dimensions.Add(currencyLayout);
                        }
                        List<string> typedAxis = new List<string>();
                        // An axis counts as typed when its schema element has a TypedDomainRef;
                        // typed axes are later compared on typed value, not on domain member.
                        foreach (var item in dimensions)
                        {
                            var xsde = txm.GetXsdElementById(item);
                            if (xsde.TypedDomainRef != null)
                            {
                                typedAxis.Add(item);
                            }
                        }

                        List<InstanceElement> mainElements = new List<InstanceElement>();
                        for (int j = 0; j < pElements.Count; j++)
                        {
                            var resultMatchedIE = new List<InstanceElement>();
                            var isTypedDefaultLI = IsTypedDefaultLineItem(TypedAxisDefaultLinItmHrefs, pElements[j].ElHref);
                            List<string> dimensions2 = dimensions.ToList();
                            // In that layout the first three entries of pElements, which come from
                            // the primary row, are matched without the currency axis, and the rest
                            // with it.
                            if (CommonData.IsARIndebtednessLayout1(lyt))
                            {
                                if (j < 3)
                                {
                                    dimensions2 = dimensions0.ToList();
                                }
                            }
                            // GetMatchedEles fills resultMatchedIE with candidate facts for this
                            // element and axis set; a false result drops the primary.
                            var gmeResult = GetMatchedEles(pElements[j].ElHref.ElementId(), dimensions2, resultMatchedIE, isTypedDefaultLI);
                            if (!gmeResult) { continue; }
                            else
                            {
                                mainElements.AddRange(resultMatchedIE);
                            }
                        }

                        // With no candidate facts the whole layout is skipped, including the
                        // column copying at the end of the loop.
                        if (mainElements.Count == 0) { continue; }
                        #region Get Layout data list

                        List<ErrorsToDisplay> errors = null;

                        // errors is filled by GetLayoutData but not read here; the cells carry the
                        // period, primary and member hrefs used for matching.
                        List<LayoutCellProperties> lytDataList = LayoutData.GetLayoutData(worksheet, lyt, curSD, curED, unit, scale, TypedAxisDefaultLinItmHrefs, ref errors, DateConstant.TemplateDateFormat, true, ColRowRangeNames);

                        // Hrefs are cut down to element ids so they compare directly with instance
                        // element ids and context member ids.
                        foreach (var item in lytDataList)
                        {
                            try
                            {
                                item.PrimaryElement.ElHref = item.PrimaryElement.ElHref.ElementId();
                                for (int j = 0; j < item.DimensionHrefs.Count; j++)
                                {
                                    item.DimensionHrefs[j] = item.DimensionHrefs[j].ElementId();
                                }
                                for (int j = 0; j < item.DomainElements.Count; j++)
                                {
                                    item.DomainElements[j].DimHref = item.DomainElements[j].DimHref.ElementId();
                                    item.DomainElements[j].DomHref = item.DomainElements[j].DomHref.ElementId();
                                }
                                for (int j = 0; j < item.TypedDomainElements.Count; j++)
                                {
                                    item.TypedDomainElements[j].DimHref = item.TypedDomainElements[j].DimHref.ElementId();
                                }
                            }
                            catch (Exception ex)
                            {
                                throw ex;
                            }
                        }

                        // Every candidate fact is tested against every cell of its primary, so one
                        // fact can be written into several cells if several match.
                        foreach (InstanceElement ins in mainElements)
                        {
                            foreach (LayoutCellProperties cellProp in lytDataList)
                            {
                                if (cellProp.PrimaryElement.ElHref != ins.ElementId) { continue; }

                                InstanceContext context = GetInstanceContext(insData, ins.contextRef);

                                bool matchedPeriod = false;
                                // Instant contexts are compared on end date only; duration
                                // contexts need both start and end dates equal.
                                if (context.IsInstant)
                                {
                                    if (context.InstanceDate == cellProp.EndDate)
                                        matchedPeriod = true;
                                }
                                else
                                {
                                    if (context.PeriodStartDate == cellProp.StartDate && context.PeriodEndDate == cellProp.EndDate)
                                        matchedPeriod = true;
                                }

                                if (!matchedPeriod) { continue; }

                                bool matched = true;

                                // A cell matches only if each of its axes finds a member of the
                                // same dimension in the context with the same value, and each
                                // context member is used by some axis. For example, a cell with
                                // axis A=X against a context with A=X and B=Y fails, because B is
                                // left unmatched.
                                List<DomainElement> domElements = new List<DomainElement>();
                                domElements.AddRange(cellProp.DomainElements);
                                domElements.AddRange(cellProp.TypedDomainElements);

                                var isTypedDefaultLi = IsTypedDefaultLineItem(typedDefLineItmHrefIDs, cellProp.PrimaryElement.ElHref);

                                bool[] memberMatched = new bool[context.explicitMembers.Count];
                                for (int j = 0; j < memberMatched.Length; j++)
                                {
                                    memberMatched[j] = false;
                                }

                                foreach (DomainElement dom in domElements)
                                {
                                    // The restated dimension is ignored on both sides of the
                                    // comparison.
                                    if (dom.DimHref == InstanceContext.RestatedDimensionId)
                                        continue;

                                    bool isTyped = typedAxis.Contains(dom.DimHref);

                                    // A typed axis whose value is "Total" on a typed-default line
                                    // item is not required in the context.
                                    if (isTyped && isTypedDefaultLi && (dom.DomHref == "Total"))
                                        continue;

                                    bool domMatched = false;
                                    // j tracks the index of eM in explicitMembers, so
                                    // memberMatched lines up with it. Only the first member with
                                    // the axis's dimension is examined: the break after it ends
                                    // the search even when its value differs.
                                    int j = 0;
                                    foreach (ExplicitMember eM in context.explicitMembers)
                                    {
                                        if (eM.DimensionId == dom.DimHref)
                                        {
                                            if (isTyped)
                                            {
                                                if (eM.TypedDomian == dom.DomHref)
                                                {
                                                    domMatched = true;
                                                    memberMatched[j] = true;
                                                    break;
                                                }
                                            }
                                            else
                                            {
                                                if (eM.DomainId == dom.DomHref)
                                                {
                                                    domMatched = true;
                                                    memberMatched[j] = true;
                                                    break;
                                                }
                                            }
                                            break;
                                        }
                                        j++;
                                    }
                                    if (!domMatched)
                                    {
                                        matched = false;
                                        break;
                                    }
                                }
                                // This rejects contexts that have extra members the cell did not
                                // ask for, except the restated dimension.
                                for (int j = 0; j < memberMatched.Length; j++)
                                {
                                    if ((!memberMatched[j]) && (context.explicitMembers[j].DimensionId != InstanceContext.RestatedDimensionId))
                                    {
                                        matched = false;
                                        break;
                                    }
                                }
                                if (!matched) { continue; }
                                // Reached only when period and all members agree in both
                                // directions.
                                SetElementValues(worksheet, lyt, ins, null, cellProp);
                            }
                        }

                        #endregion
                        // Each column of the table placeholder, from StartCol to EndCol, is passed
                        // to CheckAndCopyColumn.
                        int c = (lyt.TablePlaceholder.StartCol).Asc();
                        for (; c <= lyt.TablePlaceholder.EndCol.Asc(); c++)
                        {
                            SheetCustomization.CheckAndCopyColumn(worksheet.Name, lyt.LayoutName, c.Chr());
                        }
                    }
                    // Labels and serial numbers are set on every imported sheet when importing
                    // all. Otherwise they are set only on the FilingInformation sheet, and only if
                    // it is listed in sheetsForCompanyLabel.
                    if (!args.flagImportAll)
                    {
                        if (args.sheetsForCompanyLabel.Contains(worksheet.Name) && worksheet.Name == Constant.WorkBookSheetNames.FilingInformation)
                        {
                            SetElementUserLabelAndSerialNo(worksheet, args);
                        }
                    }
                    else
                    {
                        SetElementUserLabelAndSerialNo(worksheet, args);
                    }

                    SheetCustomization.CheckAndLinkChildTable(sName);
                    worksheet = null;
                }
                catch (Exception ex)
                {
                    // A failing sheet is recorded and the loop moves to the next sheet; its partly
                    // written cells stay as they are.
                    expection = ex;
                    problematicSheets.Add(sName);
                    CommonData.GcCollect();
                }
                // A skipped sheet leaves the try through continue, so it skips this collection and
                // the progress step.
                CommonData.GcCollect();
                if (progressForm != null)
                {
                    // Each imported or failed sheet adds 100 / (sheet count − 5) percent; with 25
                    // sheets that is 5 percent per sheet.
                    double pc = (100.0 / (CommonData._WORKBOOK.Worksheets.Count - 5)); pc = pc + progressForm._bgWorker.GetExactPercentage(); progressForm._bgWorker.ReportProgress(pc);
                }
            }

            // Runs for every name in allSheets, including sheets skipped above, so all of them are
            // relocked even after a failure.
            foreach (string sName in allSheets)
            {
                Startup.UnlockAllSheets(sName);
                try
                {
                    Worksheet worksheet = CommonData._WORKBOOK.Sheets[sName] as Worksheet;
                    worksheet.Select();
                    SheetDetails shtDtl = new SheetEditorBL().GetSheetDetails(sName);
                    Instructions processIns = new Instructions();
                    processIns.SetInstruction(worksheet, shtDtl);
                    CommonData.ResizeTablePlaceholdersWithLinkDataInstructions(shtDtl, worksheet);
                    // On SectionG, column F is widened to 50 and every visible row inside each
                    // layout's placeholder is auto-fitted, so long text shows in full.
                    if (worksheet.Name == "SectionG")
                    {
                        worksheet.Range["F1"].EntireColumn.ColumnWidth = 50;
                        foreach (var lyt in shtDtl.Layouts)
                        {
                            for (int i = lyt.TablePlaceholder.StartRow; i <= lyt.TablePlaceholder.EndRow; i++)
                            {
                                dynamic dx = worksheet.Range["A" + i].EntireRow;
                                if (!dx.Hidden)
                                    dx.AutoFit();
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Errors here are only logged; they do not add the sheet to the returned list.
                    ApplicationLog.WriteEvent(sName + "\n" + ex.ToString());
                }
                Startup.LockAllSheets(sName);
            }

            CommonData.GcCollect();
            return problematicSheets;
        }
        /// <summary>
        /// Sheets without an extended link get no dates. Root layouts are reversed, so they are
        /// handled from last to first, and each gets stored group-company dates if found, else the
        /// default dates.
        /// </summary>
        private void AddNeededDatesInSheet(Worksheet ws, TemplateDateInfo dateInfo)
        {
            SheetDetails sd = shtBl.GetSheetDetails(ws.Name, false, false);
            if (!string.IsNullOrEmpty(sd.ExtendedLink))
            {
                List<LayoutDetails> lytdtls = lytBl.GetRootLayoutDetail(ws, true);
                lytdtls.Reverse();
                for (int i = 0; i < lytdtls.Count; i++)
                {
                    LayoutDetails lytDtls = lytdtls[i];
                    LayoutCustomProperties lytCustProps = null;
                    if (GenDataInstance.lytElrProperties != null)
                    {
                        var elrPart = sd.ExtendedLink.ElrPart();
                        var sheetsAlt = new List<string>();
                        // The first alternate-sheet group that contains this sheet's ELR part
                        // gives the other ELR parts in that group, so stored properties saved
                        // under an alternate sheet can be reused.
                        foreach (var sheAl in CommonData._ShtAlts)
                        {
                            if (sheAl.AlternateSheets.Contains(elrPart))
                            {
                                foreach (var item in sheAl.AlternateSheets)
                                {
                                    if (item != elrPart)
                                    {
                                        sheetsAlt.Add(item);
                                    }
                                }
                                break;
                            }
                        }
                        foreach (var item in GenDataInstance.lytElrProperties)
                        {
                            // An entry is used only when its ELR part matches and it holds one
                            // property per layout. The first such entry ends the search even if no
                            // lytIndex in it matches, which leaves lytCustProps null and falls
                            // back to default dates.
                            if ((elrPart == item.ElrPart || sheetsAlt.Contains(item.ElrPart)) && lytdtls.Count == item.layoutCustomProperties.Count)
                            {
                                foreach (var item1 in item.layoutCustomProperties)
                                {
                                    if (item1.lytIndex == lytDtls.LayoutIndex)
                                    {
                                        lytCustProps = item1;
                                        break;
                                    }
                                }
                                break;
                            }
                        }
                    }
                    if (lytCustProps != null) { AddGroupCompanyDates(lytCustProps, ws, lytDtls, sd); }
                    else { AddNeededDatesInLayout(ws, lytDtls, dateInfo, sd.ExtendedLink); }
                }
                // Instructions are processed and reset once per layout, after dates for all
                // layouts are in place, in the same reversed order.
                for (int i = 0; i < lytdtls.Count; i++)
                {
                    LayoutDetails lyt = lytdtls[i];
                    Instructions.processAndResetInstruction(lyt, sd.SheetName, ref ws);
                }
            }
        }
    }
}
