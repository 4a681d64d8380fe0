using iFile.iFileCustom.Classes;
using Microsoft.Office.Interop.Excel;
using Microsoft.Vbe.Interop.Forms;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using TaxonomyLoader;
using TreeViewDataGrid;

namespace iFile.iFileCore.Classes
{
    partial class PriorYearData
    {
        /// <summary>
        /// Collects prior-year facts not yet placed in the template: top-level facts and tuple
        /// children whose mtchValWithTemplate is not true, minus fixed-sheet line items with no
        /// explicit members and minus Filing Information elements.
        /// </summary>
        private List<InstanceElement> GetUnMatchedEles()
        {
            List<InstanceElement> unMatchedEls = new List<InstanceElement>();

            // Facts whose mtchValWithTemplate is not set were not filled into the template, so they
            // count as unmatched.
            unMatchedEls.AddRange(insData.insEls.FindAll(x => x.mtchValWithTemplate != true));

            unMatchedEls.AddRange(GetTupleUnMatchedEles());

            // Throws if the FixedsheetTypedTotalAdded key is absent, because ToString is called on
            // the null setting before conversion.
            bool isFixedSheetTypedTotalAdded = Convert.ToBoolean(System.Configuration.ConfigurationManager.AppSettings["FixedsheetTypedTotalAdded"].ToString());
            //First fetch all the Fixed sheets of the Fiing info.

            if (isFixedSheetTypedTotalAdded)
            {
                //1st get Filing Information values
                String filingType = FilingInformationElementData.GetValue(FilingInfoConstant.ReportNameElement);

                foreach (Microsoft.Office.Interop.Excel.Worksheet fsheet in CommonData._WORKBOOK.Sheets)
                {
                    if (!CommonData._LOCKEDSHEETNAMES.Contains(fsheet.Name.ToUpper()))
                    {


                        //Added this new condition so as to Remove all the Report Data's Typed Values
                        /*Start Here*/
                        if (!SheetEditorBL.IsiFileSheet(fsheet.Name)) //Checks whether the selected sheet is an i-file Identified sheet or not
                            continue;

                        //This is added to exclude all the sheets which aren't in Visible mode
                        if (fsheet.Visible != XlSheetVisibility.xlSheetVisible)
                            continue;

                        //Only these sheets of the AR package are processed
                        if ((fsheet.Name == "SectionC" && (filingType == "AR1" || filingType == "AR3")) || (fsheet.Name == "SectionB" && filingType == "AR2") || (fsheet.Name == "SectionE_ii" && filingType == "AR1"))
                        {
                            // Even a sheet that matches the filing type is skipped unless the
                            // package is AR.
                            if (CommonData._PackageName != "AR")
                            {
                                continue;
                            }
                        }
                        else
                            continue;
                        /*End Here*/

                        SheetEditorBL seBl = new SheetEditorBL();
                        SheetDetails sDetails;
                        LayoutDetails layout;
                        sDetails = seBl.GetSheetDetails(fsheet.Name, true, true);


                        int headerRow;
                        // Only the first layout of the sheet is checked; an indebtedness layout
                        // reads its rank header at the table's start row, a Section E(ii) layout
                        // at its end row.
                        if (CommonData.IsARIndebtednessLayout1(sDetails.Layouts[0])) //Indebtedness Layout
                        {
                            headerRow = sDetails.Layouts[0].TablePlaceholder.StartRow;
                            layout = sDetails.Layouts[0];
                        }
                        else if (CommonData.isARSectionE_ii(sDetails.Layouts[0]))
                        {
                            headerRow = sDetails.Layouts[0].TablePlaceholder.EndRow;
                            layout = sDetails.Layouts[0];
                        }
                        else
                            continue;
                        // The primary row holds the line item href and the domain row holds the
                        // member, giving parallel entries per column.
                        int detailRow = layout.GetTopPrimaryRow();
                        int domainRow = layout.GetTopDomainRow();


                        List<string> LineName = new List<string>();
                        List<string> rank = new List<string>();
                        List<string> ranked = new List<string>();

                        // LineName, rank and ranked gain one entry per processed column, so the
                        // same index always refers to the same column.
                        for (int iCol = layout.TablePlaceholder.StartCol.Asc(); iCol <= layout.TablePlaceholder.EndCol.Asc(); iCol++)
                        {
                            // Columns whose header cell has colour index 37 are skipped and add
                            // nothing to the three lists.
                            if (Convert.ToInt32(fsheet.get_Range(string.Concat(ExtensionMethods.Chr(iCol), headerRow), Missing.Value).Interior.ColorIndex) == 37)
                                continue;

                            string LineItemName = Convert.ToString(fsheet.get_Range(string.Concat(ExtensionMethods.Chr(iCol), detailRow), Missing.Value).Value2);
                            LineName.Add(LineItemName);

                            rank.Add(Convert.ToString(fsheet.get_Range(string.Concat(ExtensionMethods.Chr(iCol), headerRow), Missing.Value).Value2));

                            ranked.Add(Convert.ToString(fsheet.get_Range(string.Concat(ExtensionMethods.Chr(iCol), domainRow), Missing.Value).Value2));


                        }


                        // The first column of Section E(ii) for AR1 is overridden with a fixed
                        // element so that its prior-year value is removed, and its member is
                        // cleared to match.
                        if ((fsheet.Name == "SectionE_ii") && (filingType == "AR1"))
                        {
                            //Add Schedule.ii.with.regard.to.indebtedness as this elelment value is to be suppressed in pri yr
                            if (LineName.Count > 0) //If there are valid Line items names then only assign the value.
                            { LineName[0] = "ssmt-cor_2022-12-31.xsd#ssmt_NumberOfSharesHeldOfCompanyWithEqualToOrLessThanFiveHundredMembers"; ranked[0] = ""; }
                        }

                        // Empty line item names are dropped here, so blank columns never match an
                        // element id.
                        List<string> lstElementIds = new List<string>();
                        foreach (String el in LineName)
                        {
                            if (!string.IsNullOrEmpty(el))
                                lstElementIds.Add(ExtensionMethods.ElementId(el));
                        }

                        //Now remove all the elements of the Fixed Sheet Line Items whose contexts have no explicit members
                        InstanceContext ctx;
                        int i = 0;
                        // When an element is removed, i is moved back one so that the element
                        // shifted into slot i is still checked.
                        for (; i < unMatchedEls.Count; i++)
                        {
                            if (lstElementIds.Contains(unMatchedEls[i].ElementId))
                            {
                                // Throws if the element has no contextRef attribute; a context
                                // that is not found leaves the element in the list.
                                ctx = insData.insCtxs.Find(x => x.Id == unMatchedEls[i].contextRef);
                                // Only facts whose context has no explicit members are removed;
                                // dimensional facts for the same line item stay unmatched.
                                if (ctx != null && ctx.explicitMembers.Count == 0)
                                {
                                    unMatchedEls.RemoveAt(i);
                                    i -= 1;
                                }
                            }
                        }
                    }
                }
            }

            //Now remove all the elements visible in Filing Information sheet.
            SheetDetails Fd = new SheetDetails(Constant.WorkBookSheetNames.FilingInformation);
            // A null result removes nothing here, and the unmatched list is returned unchanged by
            // this step.
            List<string> allElesFilInfo = txm.GetElementsForElrPart(Fd.ExtendedLink);
            //Now collect the ids of all the elements
            List<string> allElesId = new List<string>();
            if (allElesFilInfo != null)
            {
                foreach (String el in allElesFilInfo)
                {
                    allElesId.Add(ExtensionMethods.ElementId(el));
                }
            }

            // Same backward step as above, so consecutive matches are all removed.
            for (int i = 0; i < unMatchedEls.Count; i++)
            {
                if (allElesId.Contains(unMatchedEls[i].ElementId))
                {
                    unMatchedEls.RemoveAt(i);
                    i -= 1;
                }
            }

            return unMatchedEls;
        }

        /// <summary>
        /// Walks every top-level tuple and all nested tuples at any depth, collecting child facts
        /// not yet placed.
        /// </summary>
        private List<InstanceElement> GetTupleUnMatchedEles()
        {
            List<InstanceElement> unMatchedEls = new List<InstanceElement>();
            foreach (TupleInstance tpl in insData.TplTnst)
            {
                unMatchedEls.AddRange(tpl.ChildElements.FindAll(x => x.mtchValWithTemplate != true));

                unMatchedEls.AddRange(GetTupleUnMatchedElesRec(tpl));
            }

            return unMatchedEls;
        }

        private List<InstanceElement> GetTupleUnMatchedElesRec(TupleInstance childTuple)
        {
            List<InstanceElement> unMatchedEls = new List<InstanceElement>();
            foreach (TupleInstance tpl in childTuple.ChildTuples)
            {
                unMatchedEls.AddRange(tpl.ChildElements.FindAll(x => x.mtchValWithTemplate != true));

                unMatchedEls.AddRange(GetTupleUnMatchedElesRec(tpl));
            }

            return unMatchedEls;
        }

        /// <summary>
        /// This function matches the company UEN with prior year uploaded UEN
        /// </summary>
        /// <returns></returns>
        private bool MatchUEN(ref string insval)
        {
            // The comparison ignores case; a missing UEN leaves insval empty and returns false.
            bool isMatchedUEN = false;

            string UENElementId = ConfigurationManager.AppSettings[Constant.PriorYearData.UENElementId];

            string UENVal = pydh.GetValueFromInstanceForElementName(insData, UENElementId);
            insval = "";
            if (UENVal != null)
            {
                insval = UENVal;
                if (GetPlaceholderValue.GetIdentifier().ToUpper() == UENVal.ToUpper())
                    isMatchedUEN = true;
            }

            return isMatchedUEN;
        }

        private bool MatchCurrency(ref string insval)
        {
            // "NA" stays as the displayed value when the prior-year file has no currency fact.
            insval = "NA";
            PriorYearDataHelper pydh = new PriorYearDataHelper();


            // Get the element name for currency element
            string currencyElementName = StartupElementKeys.GetElementNameForStartupKey("GlobalUnit");
            // Get the currency value in the prior year file
            string currencyPriorYearValue = pydh.GetValueFromInstanceForElementName(insData, currencyElementName);

            if (currencyPriorYearValue != null)
            {
                insval = currencyPriorYearValue;
            }

            // Get the current year currency
            string currentYrCurrency = GetPlaceholderValue.GlobalUnit();
            // If no unit label matches the current currency, the id stays empty and never equals a
            // prior-year value, even a missing one.
            string currentYearCurrencyId = "";
            List<Unit> allCurrencies = Unit.GetUnits(false, true, false, false);

            foreach (Unit c in allCurrencies)
            {
                if (c.UnitLabel == currentYrCurrency)
                {
                    currentYearCurrencyId = c.UnitID;
                    break;
                } //if
            } //foreach

            // The prior-year value is compared with the unit id, not the label, and the comparison
            // is case-sensitive.
            if (currentYearCurrencyId == currencyPriorYearValue)
                return true;
            else
                return false;
        }

        /// <summary>
        /// This function matches the current start and end dates with prior year uploaded start and end dates
        /// </summary>
        /// <returns></returns>
        private bool MatchCurrentPreviousDates(ref string insval)
        {
            // insval is "start,end" in template format, or "NA,NA" if either date is missing or
            // cannot be parsed.
            insval = "NA,NA";
            PriorYearDataHelper pydh = new PriorYearDataHelper();

            string currentStartDateElementName = StartupElementKeys.GetElementNameForStartupKey("CurrentStartDate");
            string currentEndDateElementName = StartupElementKeys.GetElementNameForStartupKey("CurrentEndDate");
            string currentStartDateValue = pydh.GetValueFromInstanceForElementName(insData, currentStartDateElementName);
            string currentEndDateValue = pydh.GetValueFromInstanceForElementName(insData, currentEndDateElementName);

            // A parse failure is swallowed so that only the displayed value falls back; the match
            // below uses the raw strings.
            try
            {
                if (currentStartDateValue != null && currentEndDateValue != null)
                {
                    insval = Convert.ToDateTime(currentStartDateValue, dtfi).ToString(DateConstant.TemplateDateFormat) + "," + Convert.ToDateTime(currentEndDateValue, dtfi).ToString(DateConstant.TemplateDateFormat);
                }
            }
            catch { }

            //Query:-Is first year IPO then start date of prior year country file will be null
            if (CommonData._IsFirstyrIPO)
            {
                // A first-year IPO never matches, whatever the dates hold.
                return false;
            }

            //using PriorYearTemplateEndDate to set in Prior Year file,so using same here to compare
            string previousStartDate = GetPlaceholderValue.GlobalPreviousStartDate().ToString("yyyy-MM-dd");
            string previousEndDate = GetPlaceholderValue.GlobalPreviousEndDate().ToString("yyyy-MM-dd");

            // The raw instance strings must equal exact yyyy-MM-dd text; an equal date written
            // another way does not match.
            if (currentStartDateValue == previousStartDate && currentEndDateValue == previousEndDate)
                return true;
            else
                return false;
        }

        /// <summary>
        /// This function matches the current taxonomy version on current year template with 
        /// prior year value defined in instance document for data preservation
        /// </summary>
        /// <returns></returns>
        private bool MatchTaxonomyVersion()
        {
            PriorYearDataHelper pydh = new PriorYearDataHelper();

            // The match passes when the prior-year value is valid for the element's declared type,
            // not when it equals the current version.
            string elementName = StartupElementKeys.GetElementNameForStartupKey("_CurrTaxonomyVersion");
            string elementValue = pydh.GetValueFromInstanceForElementName(insData, elementName);

            XsdElement xsdEl = txm.GetXsdElementById(StartupElementKeys.GetElementNameForStartupKey("_CurrTaxonomyVersion"));
            // The type string must split into at least three parts or indexing [2] throws.
            string[] eleStrArr = xsdEl.Type.Split(':');
            // eleStrArr must have 3 elements eg: - s:string, s:integer etc
            //eleStrArr[0] = prefix, eleStrArr[1] = typeName, eleStrArr[2] = instanceOfType

            if (XbrlType.ValidateStringData(eleStrArr[2], eleStrArr[0] + ":" + eleStrArr[1], elementValue))
                return true;
            else
                return false;
        }

        /// <summary>
        /// Returns the first context whose Id equals contextRef, or null if none matches or the
        /// list is empty.
        /// </summary>
        private InstanceContext GetInstanceContext(InstanceData insData, string contextRef)
        {
            foreach (InstanceContext ts in insData.insCtxs)
            {
                if (ts.Id == contextRef)
                {
                    return ts;
                }
            }
            return null;
        }

        /// <summary>
        /// A null or empty list always gives false; the match is an exact, case-sensitive string
        /// comparison.
        /// </summary>
        private bool IsTypedDefaultLineItem(List<string> TypedAxisDefaultLinItms, string ElHref)
        {
            if (TypedAxisDefaultLinItms != null && TypedAxisDefaultLinItms.Count > 0)
            {
                if (TypedAxisDefaultLinItms.Contains(ElHref))
                {
                    return true;
                }
            }

            return false;
        }
    }
}
