/*
 * Writes one prior-year XBRL fact into its mapped cell on an Excel template worksheet, choosing
 * how to write it from the element's XBRL type and whether the cell is locked. It first skips the
 * filing information sheet, filing-information elements and disabled cells. When run from the
 * toolbox, it asks once whether existing values may be overwritten and keeps the answer in class
 * fields for later calls. Monetary values are divided by the layout's scale multiplier,
 * enumeration QNames become labels, booleans are normalised, text blocks and footnotes are turned
 * into RTF for the footnote helpers, and dates are reformatted. Calculation multipliers can then
 * rescale the written number, a stale footnote is cleared when the fact has none, and errors are
 * logged and reported through the returned flag.
 */
using System;
using System.Reflection;
using System.Collections.Generic;
using System.Linq;

using System.Windows.Forms;

using TaxonomyLoader;

using Microsoft.Office.Interop.Excel;


using iFile.iFileCore.Classes;
using iFile.iFileCustom.Utility;
using iFile.iFileCustom.Classes;
using System.Web;



using iFile.iFileCore.UI.Forms;

namespace iFile.iFileCore.Classes
{
    partial class PriorYearData   
    {
        /// <summary>
        /// Returns true only when an exception was caught and logged. A fact that is skipped and a
        /// fact that is written both return false, so the result cannot tell them apart.
        /// </summary>
        private bool SetElementValues(Worksheet ws, LayoutDetails lyt, InstanceElement ie,
           List<CalculationPart> lstMultCal, LayoutCellProperties lytcellp)
        {
            bool hasErr = false;

            string reportName = FilingInformationElementData.GetValue(FilingInfoConstant.ReportNameElement);
            
            try
            {
                // Set before any of the skip checks below, so the element is flagged as matched to
                // the template even when nothing is written.
                ie.mtchValWithTemplate = true;

                string sheetNm = ws.Name;

                // Both the filing information sheet, compared case-insensitively, and any element
                // id present in lstFileInfo are skipped without writing anything.
                if (sheetNm.ToLower() == Constant.WorkBookSheetNames.FilingInformation.ToLower() || lstFileInfo.ContainsKey(ie.ElementId))
                    return false;

                // Builds an A1 reference from the layout cell, so column C and row 12 give C12.
                // The second corner is passed as missing, so the range is that single cell.
                Range rng = ws.get_Range(lytcellp.ColName + lytcellp.RowNo, System.Type.Missing);

                // Disabled cells stay untouched unless the element id is in the list of elements
                // that may still be imported into blocked cells.
                if (ScopingShowHide.IsCellDisable(rng) && !CommonData.ElementlstToImportOnBlockedCell.Contains(ie.ElementId))
                    return false;

                

                XsdElement xe = txm.GetXsdElementById(ie.ElementId);

                if (EditXbrlData.FromToolboxPriorYear)
                {
                    // The overwrite question is asked at most once. It is asked only for a
                    // non-text-block element, only when the cell already holds a value that is not
                    // a formula, and only while ask is false. ask and overrideValue are not
                    // locals, so the answer carries over to later facts.
                    if ((XbrlType.IsNotTextBlockType(xe.Type) && !ask && !overrideValue) &&
                      !(string.IsNullOrEmpty(Convert.ToString(rng.Value2))) &&
                      Convert.ToBoolean(rng.HasFormula) == false)
                    {

                        DialogResult dR = MsgBox.Show(MessageResource.BP02_05_EM08,
                            MessageBoxIcon.Question);

                        if (dR == DialogResult.Yes)
                            overrideValue = true;

                        ask = true;
                    }

                    // Once the question was asked and declined, every cell that already has a
                    // value is skipped, text blocks included. Empty cells are still filled.
                    if (ask && !overrideValue && !(string.IsNullOrEmpty(Convert.ToString(rng.Value2))))
                        return false;
                }

                string sNumberFormat = lytcellp.Scale;
                double numerVal = 0;

                // The multiplier is looked up from the scale stored on the layout cell. Only
                // monetary items keep it; every other type is written unscaled.
                Double numMul = GetScaleMultiplier(m_scales, sNumberFormat);

                if (xe.Type != "http://www.xbrl.org/2003/instance:monetaryItemType")
                    numMul = 1;

                if (XbrlType.IsNumericType(xe.Type))
                {
                    int refDecPo = 0;

                    try
                    {
                        int scaleSignificantFig = Convert.ToInt32(ie.decimals);
                        int amountSignificantFig = numMul.ToString().Length - 1;
                        refDecPo = amountSignificantFig + scaleSignificantFig;
                    }
                    catch
                    {
                        refDecPo = 0;
                    }

                    if (refDecPo == 0 && xe.Type != "http://www.xbrl.org/dtr/type/numeric:percentItemType")
                    {
                        if (refDecPo != 0)
                        {
                            string numberFormat = Convert.ToString(rng.NumberFormat);

                            if (numberFormat.Contains('.'))
                            {
                                int dotPoint = numberFormat.IndexOf('.');
                                refDecPo = refDecPo - (numberFormat.Length - 1 - dotPoint);
                                if (xe.Type == "http://www.xbrl.org/dtr/type/numeric:percentItemType")
                                    refDecPo = refDecPo + 1;
                            }

                            if ((numberFormat != null)
                                && (numberFormat.StartsWith("#")
                                || numberFormat.EndsWith("%")))
                            {
                                //Percentage data with that only 1 digit after .xx
                                if (numberFormat.EndsWith("%")) numberFormat = numberFormat.Substring(0, numberFormat.Length - 1);
                                if (refDecPo > 0)
                                {
                                    while (refDecPo > 0)
                                    {
                                        numberFormat = numberFormat.Contains('.') ? string.Concat(numberFormat, "0")
                                            : string.Concat(numberFormat, ".0");
                                        refDecPo = refDecPo - 1;
                                    }

                                    if (xe.Type == "http://www.xbrl.org/dtr/type/numeric:percentItemType")
                                    {
                                        numberFormat = numberFormat.Substring(0, numberFormat.Length - 2);
                                    }
                                }
                                if (refDecPo < 0 && xe.Type == "http://www.xbrl.org/dtr/type/numeric:percentItemType")
                                {
                                    while (refDecPo < 0 && numberFormat.Contains('.'))
                                    {
                                        numberFormat = numberFormat.Remove(numberFormat.Length - 1);
                                        refDecPo = refDecPo + 1;
                                    }

                                    numberFormat = numberFormat.Trim('.');
                                }
                            }
                        }
                    }
                }


                // Prefix-to-namespace pairs from the taxonomy, used to resolve enumeration values
                // below.
                List<PrefNs> lstPns = new List<PrefNs>();
                var pns = txm.GetAllPrefixNamespaces();
                foreach (string p in pns.Keys)
                {
                    lstPns.Add(new PrefNs { Pref = p, Namesp = pns[p] });
                }

                if (xe.Type == "http://xbrl.org/2014/extensible-enumerations:enumerationItemType")
                {
                    // An enumeration value is split on the colon of its QName, and the prefix is
                    // mapped to its namespace so the element href can be found. Its standard-role
                    // label then replaces the QName, so the cell shows label text. A value without
                    // a colon, or with an unknown prefix, throws here and ends in the outer catch.
                    string[] qName = ie.value.Split(new char[] { ':' });
                    ie.value = txm.GetLabelValue(txm.GetHrefByPrefixName(lstPns.Find(pn => pn.Pref == qName[0]).Namesp, qName[1]), "http://www.xbrl.org/2003/role/label");
                }

                // Unlocked cells take their value directly. Locked cells fall through to the text
                // block, dropdown, date and plain text handling below.
                if (!(bool)rng.Locked)
                {
                    if (XbrlType.IsNumericType(xe.Type))
                    {
                        if (xe.Type == "http://www.xbrl.org/2003/instance:monetaryItemType")
                        {
                            // Monetary facts are divided by the scale multiplier and then
                            // multiplied by AdjustmentScale. With a multiplier of 1000 and an
                            // AdjustmentScale of 1, an instance value of 2500000 is written as
                            // 2500. The written number is kept in numerVal for the calculation
                            // step.
                            double dProcessedElementValue = (Convert.ToDouble(ie.value) / numMul) * AdjustmentScale;
                            rng.Value2 = dProcessedElementValue;
                            numerVal = dProcessedElementValue;
                        }
                        else
                        {
                            rng.Value2 = ie.value.PlaceHtmlEntities();
                            // numerVal stays 0 when the value does not parse as a number.
                            Double.TryParse(ie.value, out numerVal);
                        }
                    }
                    else if (xe.Type == "http://www.xbrl.org/2003/instance:booleanItemType")
                    {
                        // Values are compared upper-cased. Those equal to the FALSE or NO
                        // constants are written as NO, those equal to TRUE or YES are written as
                        // YES, and any other value leaves the cell as it was.
                        if (ie.value.ToUpper() == Constant.PriorYearData.FALSE || ie.value.ToUpper() == Constant.PriorYearData.NO)
                        {
                            rng.Value2 = Constant.PriorYearData.NO;
                        }
                        else if (ie.value.ToUpper() == Constant.PriorYearData.TRUE || ie.value.ToUpper() == Constant.PriorYearData.YES)
                        {
                            rng.Value2 = Constant.PriorYearData.YES;
                        }
                    }
                    else
                    {
                        rng.Value2 = ie.value.PlaceHtmlEntities();
                        Double.TryParse(ie.value, out numerVal);
                    }

                    try
                    {
                        // Failures in the multiplier and footnote steps are caught by the empty
                        // catch below and do not set the error flag.
                        if (lstMultCal != null)
                        {


                            string currentCol = lytcellp.ColName;
                            int currentRow = lytcellp.RowNo;
                            // The multiplier applies only to a cell where a placeholder starts;
                            // otherwise multFactor stays 1.
                            Placeholder ph = lyt.Placeholders.Find(pl => pl.StartCol == currentCol
                                && pl.StartRow == currentRow);

                            double multFactor = 1;

                            if (ph != null)
                            {
                                PrimaryElement pe = lytcellp.PrimaryElement;

                                // Period start and period end rows are never rescaled. For other
                                // rows, the first calculation part with the same href and label
                                // role supplies the multiplier.
                                if (!(pe.LabelRole.ToLower().Contains(Constant.CalculationSheetHelper.PeriodStartWord) ||
                                    pe.LabelRole.ToLower().Contains(Constant.CalculationSheetHelper.PeriodEndWord)))
                                {
                                    if (lstMultCal != null && lstMultCal.Count > 0)
                                    {
                                        foreach (CalculationPart cp in lstMultCal)
                                        {
                                            if (cp.ElHref == pe.ElHref && cp.LabelRole == pe.LabelRole)
                                            {
                                                multFactor = cp.Multiplier;
                                                break;
                                            }
                                        }
                                    }

                                }
                            }

                            // Only a multiplier other than 1 rewrites the cell, using the number
                            // from the write above. For example, numerVal 2500 with a multiplier
                            // of -1 is written back as -2500.
                            if (multFactor != 1)
                            {
                                rng.Value2 = (Convert.ToDecimal(numerVal) * (decimal)multFactor);
                            }
                        }

                        /* FootNotes Code Restructuring -- UREF 21.6 -- PL Limited Support Changes (Start) */
                        // Setting the correct flag for footnote aggregation text in case it's not suppressed
                        for (int i = 0; i < insData.insFns.Count; i++)
                        {
                            // Only the first footnote whose text carries the aggregation marker is
                            // cleaned, and then the loop stops.
                            if (FootnoteAggregation.IsFootnoteAggregatedInstance(insData.insFns[i].FootnoteText))
                            {
                                insData.insFns[i].FootnoteText = FootnoteAggregation.RemoveFootnoteValueInstance(insData.insFns[i].FootnoteText);
                                break;
                            }
                        }
                        /* FootNotes Code Restructuring -- UREF 21.6 -- PL Limited Support Changes (Close) */
                    }
                    catch { }
                }
                else if (XbrlType.IsTextBlockType(xe.Type))
                {
                    //Handle textblock values
                    FootNotes ft = new FootNotes();
                    // Values that already start with the RTF marker are passed on unchanged;
                    // anything else is treated as HTML.
                    ft.HtmlText = ie.value;

                    if (!ie.value.StartsWith(Constant.PriorYearData.RtfStart))
                    {
                        // The SP1 marker becomes character code 133 and HTML line breaks become a
                        // line feed. The text is then HTML-decoded, re-encoded with
                        // PlaceHtmlEntities and converted to RTF.
                        ie.value = ie.value.Replace(Constant.UnMatchedElement.SP1, Convert.ToChar(133).ToString());

                        ie.value = ie.value.Replace(Constant.UnMatchedElement.HtmlBR, Convert.ToChar(10).ToString());

                        ft.HtmlText = ExtensionMethods.PlaceHtmlEntities(System.Web.HttpUtility.HtmlDecode(ie.value));

                        /* FootNotes Code Restructuring -- UREF 21.6 -- PL Limited Support Changes (Start) */
                        ft.HtmlText = ActionReportGenerator.HTMLtoRTFformat(ft.HtmlText);
                        /* FootNotes Code Restructuring -- UREF 21.6 -- PL Limited Support Changes (Close) */
                    }

                    /* FootNotes Code Restructuring -- UREF 21.6 -- PL Limited Support Changes (Start) */
                    bool iS_Being_Executed_From_Taxonomy = false;
                    // The footnote helper is built with its taxonomy flag set to false for text
                    // blocks, while the fact footnote below passes true.
                    FootNotesBL fbl = new FootNotesBL(iS_Being_Executed_From_Taxonomy);

                    // Writes the RTF text block into the cell through the footnote helper rather
                    // than by setting Value2.
                    fbl.SetTextBlockForCell(ws, ft, lytcellp.RowNo, lytcellp.ColName);

                    /* HotFix Release `20.0.27 (REF `19.0 Hotfix Release `20.0.27: Optimization)*/
                    CommonData.LoadOptimizedSettings();

                    Startup s = new Startup();
                    // Called with the current sheet name after the helper has written, as the date
                    // and footnote paths below also do.
                    Startup.UnlockAllSheets(sheetNm);
                    fbl = null;
                    /* FootNotes Code Restructuring -- UREF 21.6 -- PL Limited Support Changes (Close) */

                    ft = null;

                }
                else
                {
                    // A text dropdown cell gets the raw value and then has its lock set through
                    // the dropdown helper with false.
                    if (CheckPrimaryElement.IsCurrentCellTextDropDown(ExtensionMethods.Chr(rng.Column), rng.Row, ref ws))
                    {
                        rng.Value2 = ie.value;
                        DropdownCustomizations.SetDropdownCellLock(lyt, ExtensionMethods.Chr(rng.Column), rng.Row, ws , false);
                    }
                    else if (SheetCustomization.IsChildColumnCheck(sheetNm, lyt.LayoutName, ExtensionMethods.Chr(rng.Column)))
                    {
                        // Setting the number format to @ makes Excel keep the value as text, so
                        // child column values are not converted to numbers or dates.
                        rng.NumberFormat = "@";
                        rng.Value2 = ie.value;
                    }
                    else if (xe.Type == "http://www.xbrl.org/2003/instance:dateItemType")
                    {
                        // Dates are parsed with dtfi and reformatted to the template date format.
                        // For the EA package the date helper writes them; otherwise the formatted
                        // string goes straight into the cell. A value that does not parse throws
                        // into the outer catch.
                        if (CommonData._PackageName == "EA")
                        {
                            DateTime dD = Convert.ToDateTime(ie.value, dtfi);
                            string enteredValue = dD.ToString(DateConstant.TemplateDateFormat);
                            DateCustomization.SetDateValue(enteredValue, rng.Row, rng.Column, ws);
                            Startup.UnlockAllSheets(sheetNm);
                        }
                        else
                        {
                            //Unsupported format is written back to the template sheet in the template date format
                            rng.Value2 = Convert.ToDateTime(ie.value, dtfi).ToString(DateConstant.TemplateDateFormat);
                        }
                    }
                    else if (!(string.IsNullOrEmpty(ie.value) || CheckPrimaryElement.IsCurrentCellFormula(ExtensionMethods.Chr(rng.Column), rng.Row, ref ws)))
                    {
                        // Reached only when the value is not empty and the cell does not hold a
                        // formula, so template formulas are never overwritten by imported text.
                        rng.Value2 = ie.value;
                    }
                }

                // Runs for every fact that got past the skip checks, whichever branch wrote the
                // value.
                if (!string.IsNullOrEmpty(ie.footnoteId))
                {
                    // Footnotes are matched by the fact id their locator points to. A missing footnote is silently ignored.
                    InstanceFootNote ft = insData.insFns.Find(fn => fn.Id == ie.footnoteId);

                    if (ft != null)
                    {
                        /* FootNotes Code Restructuring -- UREF 21.6 -- PL Limited Support Changes (Start) */
                        bool iS_Being_Executed_From_Taxonomy = true;
                        FootNotesBL fbl = new FootNotesBL(iS_Being_Executed_From_Taxonomy);

                        string currentCol = lytcellp.ColName;
                        int currentRow = lytcellp.RowNo;

                        FootNotes fns = new FootNotes();
                        fns.HtmlText = ft.FootnoteText;
                        // Footnote text not already in RTF is HTML-decoded and converted with
                        // HTMLtoRTF, a different converter from the HTMLtoRTFformat call used for
                        // text blocks.
                        if (!fns.HtmlText.StartsWith(Constant.PriorYearData.RtfStart))
                        {
                            fns.HtmlText = HttpUtility.HtmlDecode(fns.HtmlText);
                            fns.HtmlText = ActionReportGenerator.HTMLtoRTF(fns.HtmlText);
                        }
                        // Attaches the footnote to the cell identified by the layout row and
                        // column.
                        fbl.SetFootNote(ws, fns, currentRow, currentCol);

                        Startup.UnlockAllSheets(sheetNm);
                        fbl = null;
                        fns = null;
                        /* FootNotes Code Restructuring -- UREF 21.6 -- PL Limited Support Changes (Close) */
                        
                    }
                }
                else if (EditXbrlData.FromToolboxPriorYear)
                {
                    // Applies only when importing from the toolbox and the fact has no footnote. A
                    // footnote left on this cell from earlier data is found through the cell's
                    // range name and cleared.
                    string reference = lytcellp.ColName + lytcellp.RowNo;
                    if (ColRowRangeNames.ContainsKey(reference))
                    {
                        string rangeName = ColRowRangeNames[reference];
                        FootNotes matchedFootnote = null;

                        // The first footnote on the same sheet with the same range name is taken;
                        // if none matches, nothing is cleared.
                        foreach (FootNotes footnote in fnsWithoutText)
                        {
                            if (footnote.SheetID == sheetNm && footnote.RangeName == rangeName)
                            {
                                matchedFootnote = footnote;
                                break;
                            }
                        }

                        if(matchedFootnote != null)
                        {
                            FootNotes.ClearFootnote(sheetNm, rangeName, matchedFootnote.RowNo, true);
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                // Any exception from the steps above, including a failed parse or lookup, is
                // logged and turned into a true result. Writes already made to the cell stay in
                // place.
                ApplicationLog.WriteLog(ex);
                hasErr = true;
            }

            return hasErr;
        }
    }
}
