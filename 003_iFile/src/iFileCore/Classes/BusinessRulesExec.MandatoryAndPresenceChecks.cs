/*
 * Runs business-rule checks over parsed instance data (elements, contexts and footnotes) and
 * returns lists of results or display errors. Serial numbers of statement notes are checked
 * against an index note, and footnote aggregate values are checked against the elements that point
 * at each footnote. An "at least one true" wrapper runs element checks until one passes, and a
 * presence check looks for an element in the current or previous period. Mandatory-element
 * validation reads a serialized layout list from the intermediate folder to attach spreadsheet
 * cell links to each error. ProcessElementValue resolves "EL:" references, with optional
 * formatting, into values from the instance.
 */
using iFile.iFileCore.Utility;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using TaxonomyLoader;

namespace iFile.iFileCore.Classes
{
    public partial class BusinessRulesExec
    {
        TaxonomyManaging txm = new TaxonomyManaging();
        MinimumTaggingBL minTagBL = new MinimumTaggingBL();

        /// <summary>
        /// Scale table that GetScaleMultiplier searches by label together with the scale field
        /// below; it starts as null.
        /// </summary>
        private List<ScaleDetails> m_scales = null;      // scale details
        private string scale = string.Empty;            // scale

        //  This function is to perform check serial to notes in statement for serial number in SerialXBRL
        private List<BusinessRuleResult> CheckSerialToNotesInStatements(string strLink, XDocument serialXmlDoc, List<PrimaryElement> prmSerialInfosForIndexNote)
        {
            // Returns one Custom4 failure for each serial element whose linked text block has no
            // entry in the index-note list, or whose SerialNote differs from that entry. An empty
            // list means either no issues or no link data for this role.
            List<BusinessRuleResult> lstBizRes = new List<BusinessRuleResult>();
            SerialToNotesBL obj_SerialToNotesBL = new SerialToNotesBL();

            // A null or empty full role name skips every check, so an empty list is returned.
            string extLinkNam = GetFullExtendedLinkName(strLink);
            if (extLinkNam != null && extLinkNam != string.Empty)
            {
                List<LinksLink> lstLnk = null;
                // When LinkElementData.Items is null, lstLnk stays null and the early return below
                // fires.
                if (CommonData.LinkElementData.Items != null)
                    lstLnk = CommonData.LinkElementData.Items.FindAll(x => x.ElementExtLinkRoleUri == extLinkNam);

                if (lstLnk == null || lstLnk.Count == 0)
                    return lstBizRes;

                // Serial information is read from serialXmlDoc only for this one extended link
                // role.
                List<PrimaryElement> prmSerialInfos = obj_SerialToNotesBL.ReadSerialToNote(serialXmlDoc, extLinkNam);

                if (prmSerialInfos != null && prmSerialInfos.Count > 0)
                {
                    foreach (var primEle in prmSerialInfos)
                    {
                        // A serial element with no link entry, or whose link has no TextBlockHref,
                        // is skipped without producing any result.
                        var lnk = lstLnk.Find(x => x.ElementId == primEle.ElHref);

                        if (lnk != null && lnk.TextBlockHref != null && lnk.TextBlockHref != string.Empty)
                        {
                            // A null or empty index-note list sends every linked serial element to
                            // the failure branch below, whatever its own serial number is.
                            if (prmSerialInfosForIndexNote != null && prmSerialInfosForIndexNote.Count > 0)
                            {
                                // get prim element info from the prmSerialInfos for the index core note using the prim element id dif from this loop element
                                PrimaryElement prmElNote = prmSerialInfosForIndexNote.Find(prl => (prl.ElHref.ElementId() == lnk.TextBlockHref.ElementId()));

                                // if there is no element id dif in the index note for the primary element id dif then report block serial number issue
                                if (prmElNote == null)
                                {
                                    BusinessRuleResult bzRes = new BusinessRuleResult();
                                    bzRes.RuleType = "Custom4";
                                    bzRes.IfelementId = primEle.ElHref.ElementId();
                                    bzRes.ruleResult = false;
                                    lstBizRes.Add(bzRes);
                                }
                                else
                                {
                                    // check serial number is same as index note then continue else report the issue in lstBizRes
                                    if (prmElNote.SerialNote != primEle.SerialNote)
                                    {
                                        BusinessRuleResult bzRes = new BusinessRuleResult();
                                        bzRes.RuleType = "Custom4";
                                        bzRes.IfelementId = primEle.ElHref.ElementId();
                                        bzRes.ruleResult = false;
                                        lstBizRes.Add(bzRes);
                                    }
                                }
                            }
                            // if the index note has no serial numbers then report the issue in lstBizRes
                            else
                            {
                                BusinessRuleResult bzRes = new BusinessRuleResult();
                                bzRes.RuleType = "Custom4";
                                bzRes.IfelementId = primEle.ElHref.ElementId();
                                bzRes.ruleResult = false;
                                lstBizRes.Add(bzRes);
                            }
                        }
                    }
                }
            }
            return lstBizRes;
        }

    //  Function to process the elements and get the values using the element ids from instance file
    public string ProcessElementValue(string element, bool forConstant, InstanceData insd)
        {
            // Example: "EL:ABC(SUBSTRING[2,5])" loses its "EL:" prefix and splits at '(' into
            // "ABC" and "SUBSTRING[2,5])". Start is 2 and end is 5, so a stored value of
            // "ABCDEFGH" yields Substring(2, 3), which is "CDE". A missing element or an empty
            // result returns null.
            string returnValue;
            // A constant without the "EL:" prefix is returned verbatim. When forConstant is false,
            // text without the prefix is still treated as an element id.
            if (forConstant && !element.StartsWith("EL:"))
            {
                returnValue = element;
            }
            else
            {
                if (element.StartsWith("EL:"))
                {
                    element = element.Substring(3);
                }

                string retVal = string.Empty;

                // Only the first '(' separates the id from the directive, so elvalSpl[1] holds the
                // directive text up to any further '('.
                if (element.Contains("("))
                {
                    string[] elvalSpl = element.Split('(');
                    // The first instance element with a matching id is used, and later duplicates
                    // are ignored. If no element matches, null is returned before any directive is
                    // applied.
                    InstanceElement instEle = insd.insEls.FirstOrDefault(en => en.prefixElement.ElementId() == elvalSpl[0]);

                    if (instEle == null)
                    {
                        returnValue = null;
                        return returnValue;
                    }

                    retVal = instEle.value;

                    if (elvalSpl[1].StartsWith("DateFormat:"))
                    {
                        // for date formatting the pattern will be EL, primitive element id, DateFormat:, value date format, )
                        string dtFormat = elvalSpl[1].Split(':')[1].Split(')')[0];
                        // Example: "(DateFormat:dd/MM/yyyy)" gives the format "dd/MM/yyyy", which
                        // is the text after the first colon, cut at the next colon or ')'. A value
                        // that does not parse as a date keeps its raw text.
                        DateTime dtTime = DateTime.MinValue;
                        if (DateTime.TryParse(retVal, out dtTime))
                        {
                            retVal = dtTime.ToString(dtFormat);
                        }
                    }
                    else if (elvalSpl[1].StartsWith("SUBSTRING["))
                    {
                        // for sub string the pattern will be EL, primitive element id, SUBSTRING[, start, end, ])
                        string subStringDef = elvalSpl[1].Split('[')[1];
                        // int.Parse throws on non-numeric bounds, and Substring throws when start
                        // or length falls outside the value. The length passed is end minus start,
                        // so end is exclusive.
                        int startValue = int.Parse(subStringDef.Split(',')[0]);
                        int endValue = int.Parse(subStringDef.Split(',')[1].Split(']')[0]);

                        retVal = retVal.Substring(startValue, endValue - startValue);
                    }
                    else if (elvalSpl[1].StartsWith("STRINGSPLIT:"))
                    {
                        // for string split the pattern will be EL, primitive element id, STRINGSPLIT:character)
                        char rep = elvalSpl[1].Split(':')[1].Split(')')[0][0];
                        // Example: value "a-b-c" with '-' splits into "a", "b" and "c", and takes
                        // "b", the text between the first and second separator. "a-b" yields "b".
                        // A value without the separator is kept whole.
                        if (retVal.Contains(rep))
                        {
                            retVal = retVal.Split(rep)[1].Split(rep)[0];
                        }
                    }
                }
                else
                {
                    InstanceElement instEle = insd.insEls.FirstOrDefault(en => en.prefixElement.ElementId() == element);

                    if (instEle == null)
                    {
                        returnValue = null;
                        return returnValue;
                    }

                    retVal = instEle.value;
                }

                // An empty resolved value becomes null, so callers see empty values and missing
                // elements alike.
                if (string.IsNullOrEmpty(retVal))
                {
                    returnValue = null;
                }
                else
                {
                    returnValue = retVal;
                }
            }
            return returnValue;
        }

        //  Function to do footnote aggregation business rules validation.
        private List<BusinessRuleResult> CheckFootNoteAggregatedValues(InstanceData insd)
        {
            // For each footnote whose text is recognised as an aggregate, every instance element
            // whose footnoteId matches is compared with that aggregate value. Each mismatch adds a
            // Custom5 result carrying the element id and contextRef.
            List<BusinessRuleResult> lstBrs = new List<BusinessRuleResult>();

            if (insd.insFns != null && insd.insFns.Count > 0)
            {
                foreach (var instFnt in insd.insFns)
                {
                    // Any exception ends the work on the current footnote, for example when an
                    // element value does not convert to double. Results already added are kept,
                    // and the loop moves on to the next footnote.
                    try
                    {
                        double? ftnotAggrValue = null;

                        if (FootnoteAggregation.IsFootnoteAggregatedInstance(instFnt.FootnoteText))
                        {
                            ftnotAggrValue = FootnoteAggregation.GetFootnoteValueInstance(instFnt.FootnoteText);

                            // A footnote with no readable aggregate value is skipped entirely.
                            if (ftnotAggrValue == null)
                                continue;

                            double ftnotAg = ftnotAggrValue.Value;

                            List<InstanceElement> lstInEl = insd.insEls.FindAll(x => x.footnoteId == instFnt.Id);

                            if (lstInEl != null && lstInEl.Count > 0)
                            {
                                foreach (var insEl in lstInEl)
                                {
                                    double scaleMultiplier = GetScaleMultiplier(m_scales, scale);
                                    double val = System.Convert.ToDouble(insEl.value);

                                    // if the rule fails, store the elementid for which the rule fails and the context ref
                                    if ((decimal)val != (decimal)ftnotAg)
                                    {
                                        BusinessRuleResult bizRes = new BusinessRuleResult();
                                        bizRes.RuleType = "Custom5";
                                        bizRes.IfelementId = insEl.prefixElement.ElementId();
                                        bizRes.elementContext = insEl.contextRef;
                                        bizRes.ruleResult = false;
                                        lstBrs.Add(bizRes);
                                    }
                                }
                            }
                        }
                    }
                    catch
                    { }
                }
            }
            return lstBrs;
        }

        #region get scale multiplier
        private double GetScaleMultiplier(List<ScaleDetails> scales, string scale)
        {
            // Entries are searched in order, testing ScaleLabel and then ScaleArabicLabel, and the
            // first match returns its multiplier. An unmatched label, for example an unknown unit
            // name, yields 1. A null scales list throws in the foreach.
            foreach (ScaleDetails sd in scales)
            {
                if (sd.ScaleLabel == scale)
                {
                    return Convert.ToDouble(sd.ScaleMultiplier);
                }
                if (sd.ScaleArabicLabel == scale)
                {
                    return Convert.ToDouble(sd.ScaleMultiplier);
                }
            }
            return 1;
        }
        #endregion

        #region CheckElementRuleFn
        private List<BusinessRuleResult> CheckForAtleastOneTrueConditionRule(CheckForAtleastOneTrueCondition chkAtOneTrueCondEle, InstanceData insd, out bool IsAtOneTrue)
        {
            // Checks run in list order. The first passing result clears every failure gathered so
            // far, sets IsAtOneTrue and stops. Example: three checks where the first two fail once
            // each and the third passes return an empty list with IsAtOneTrue true. If none pass,
            // all failures are returned.
            List<BusinessRuleResult> bzRs = new List<BusinessRuleResult>();
            IsAtOneTrue = false;
            // The element-value list takes precedence, and the existence list is consulted only
            // when lstChkElement is null or empty.
            if (chkAtOneTrueCondEle.lstChkElement != null && chkAtOneTrueCondEle.lstChkElement.Count > 0)
            {
                foreach (var chkEle in chkAtOneTrueCondEle.lstChkElement)
                {
                    List<BusinessRuleResult> bizRsRes = CheckElementRule(chkEle, insd);

                    if (bizRsRes.Count > 0)
                    {
                        foreach (var br in bizRsRes)
                        {
                            if (br.ruleResult)
                            {
                                // Failures from the same check that came before the passing result
                                // are discarded as well, because the list is replaced.
                                bzRs = new List<BusinessRuleResult>();
                                IsAtOneTrue = true;
                                break;
                            }
                            bzRs.Add(br);
                        }
                    }

                    // The inner break only leaves the result loop, so this flag stops the outer
                    // loop too.
                    if (IsAtOneTrue)
                        break;
                }
            }
            else
            {
                if (chkAtOneTrueCondEle.lstChkElementExists != null && chkAtOneTrueCondEle.lstChkElementExists.Count > 0)
                {
                    foreach (var chkEle in chkAtOneTrueCondEle.lstChkElementExists)
                    {
                        // This branch follows the same stop-on-first-pass logic, using existence
                        // checks.
                        List<BusinessRuleResult> bizRsRes = CheckElementExistRule(chkEle, insd);

                        if (bizRsRes.Count > 0)
                        {
                            foreach (var br in bizRsRes)
                            {
                                if (br.ruleResult)
                                {
                                    bzRs = new List<BusinessRuleResult>();
                                    IsAtOneTrue = true;
                                    break;
                                }
                                bzRs.Add(br);
                            }
                        }

                        if (IsAtOneTrue)
                            break;
                    }
                }
            }
            return bzRs;
        }
        #endregion

        #region WhetherElementPresentInInstance
        private List<BusinessRuleResult> CheckWhetherElementPresentInInstance(string elementId, string dateMatch,
        string contextMatch, InstanceData insd)
        {
            // Returns exactly one result for elementId, with ruleResult true when a qualifying
            // fact is found.
            List<BusinessRuleResult> bzRs = new List<BusinessRuleResult>();
            List<InstanceElement> lstInstEle = insd.insEls.FindAll(x => x.prefixElement.ElementId() == elementId);
            List<InstanceElement> lstBeforeContxtFitlEle = new List<InstanceElement>();
            // Only "Any" fills the candidate list. Any other contextMatch value leaves it empty,
            // so the result is false.
            if (contextMatch == "Any")
            {
                lstBeforeContxtFitlEle = lstInstEle;
            }
            bool bRes = false;
            if (lstBeforeContxtFitlEle != null && lstBeforeContxtFitlEle.Count > 0)
            {
                // Without a dateMatch, any fact with the id counts as present.
                if (dateMatch != null && dateMatch != string.Empty)
                {
                    foreach (var inst in lstBeforeContxtFitlEle)
                    {
                        // Facts whose contextRef has no matching context are skipped.
                        var ins = insd.insCtxs.Find(x => x.Id == inst.contextRef);

                        if (ins != null)
                        {
                            // For "Current", an instant context must equal the current end date,
                            // and a duration context must match both the current start and end
                            // dates. A dateMatch other than "Current" or "Previous" never sets
                            // bRes.
                            if (dateMatch == "Current")
                            {
                                if (ins.IsInstant)
                                {
                                    if (ins.InstanceDate == currentEndDate)
                                    {
                                        bRes = true;
                                        break;
                                    }
                                }
                                else if (ins.PeriodStartDate == currentStartDate && ins.PeriodEndDate == currentEndDate)
                                {
                                    bRes = true;
                                    break;
                                }
                            }
                            else if (dateMatch == "Previous")
                            {
                                // "Previous" applies the same instant and duration test against
                                // the previous-period dates.
                                if (ins.IsInstant)
                                {
                                    if (ins.InstanceDate == previousEndDate)
                                    {
                                        bRes = true;
                                        break;
                                    }
                                }
                                else if (ins.PeriodStartDate == previousStartDate && ins.PeriodEndDate == previousEndDate)
                                {
                                    bRes = true;
                                    break;
                                }
                            }
                        }
                    }
                }
                else
                {
                    bRes = true;
                }
            }

            // The result carries no RuleType and no context; only the id and the outcome are set.
            BusinessRuleResult bzRes = new BusinessRuleResult();
            bzRes.IfelementId = elementId;
            bzRes.ruleResult = bRes;
            bzRs.Add(bzRes);
            lstInstEle = null;
            lstBeforeContxtFitlEle = null;

            return bzRs;
        }
        #endregion
        public List<ErrorsToDisplay> GetMandatoryElementValidation(InstanceData insd)
        {
            // Returns one "cma_Mandatory" error for each mandatory layout element that has no fact
            // in the current period with exactly its dimension and domain pairs. Each error lists
            // the spreadsheet cells where the value can be entered.
            List<ErrorsToDisplay> lstError = new List<ErrorsToDisplay>();
            List<LayoutElementDetail> lstLytMandatoryList = null;
            // A missing layout file leaves lstLytMandatoryList null, so errors are still produced
            // but carry no cell links.
            if (System.IO.File.Exists(TempFolderPath.GetIntermediateFolderPath() + "lytlist.abc"))
            {
                System.IO.Stream openFileStream = new System.IO.FileStream(TempFolderPath.GetIntermediateFolderPath() + "lytlist.abc", System.IO.FileMode.Open);
                System.Runtime.Serialization.Formatters.Binary.BinaryFormatter deserializer = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                // The "as" cast yields null when the file holds some other type, and the
                // missing-file case follows from that.
                lstLytMandatoryList = deserializer.Deserialize(openFileStream) as List<LayoutElementDetail>;
                openFileStream.Close();
                openFileStream.Dispose();
            }
            TaxonomyManaging txm = new TaxonomyManaging();
            // Extended links are fetched once and used further down to turn each sheet's role URI
            // into a display name.
            List<TaxonomyManaging.ExtendedLink> extLinks = txm.GetExtendedLinks(string.Empty);
            try
            {
                // Facts only satisfy the check when their context uses these global current-period
                // dates.
                DateTime startDate = GetPlaceholderValue.GlobalCurrentStartDate();
                DateTime endDate = GetPlaceholderValue.GlobalCurrentEndDate();

                InstanceElement inselRptFreq = GenDataInstance._insd.insEls.Find((principalworkbook) => principalworkbook.prefixElement.ElementId() == "38000001");
                string isAnnual = FilingInformationExec.GetValueForFilingInfoElement("Usestartandendofperiodofcurrentreportingperiod");

                // When the filing-information value is "1", the loop is skipped and an empty list
                // is returned.
                if (isAnnual != "1" && CommonData.lytMandatoryList != null && CommonData.lytMandatoryList.Count > 0)
                {
                    foreach (var lytEle in CommonData.lytMandatoryList)
                    {
                        // Every fact for this primary element is gathered, and the loop below
                        // stops at the first fact that qualifies.
                        var lstIEl = insd.insEls.FindAll(ind => ind.prefixElement.ElementId() == lytEle.PrimaryElement.ElHref.ElementId()).ToList();                        

                        bool hasOptions = false;
                        DateTime eleEndDate = endDate;
                        foreach (var iEle in lstIEl)
                        {
                            var instContext = insd.insCtxs.Find(x => x.Id == iEle.contextRef);
                            if (instContext != null)
                            {
                                // An instant context must fall on the end date, and a duration
                                // context must span exactly from the start date to the end date.
                                if ((instContext.IsInstant && instContext.InstanceDate == endDate)
                                    || (!instContext.IsInstant && instContext.PeriodStartDate == startDate && instContext.PeriodEndDate == endDate))                                
                                {
                                    hasOptions = true;
                                    int minusCnt = 0;
                                    // The member count must equal the layout's domain count
                                    // exactly. Example: a layout with two dimension and domain
                                    // pairs rejects a context that carries three explicit members,
                                    // even if both pairs are among them.
                                    if (instContext.explicitMembers.Count != lytEle.DomainElements.Count + minusCnt)
                                    {
                                        hasOptions = false;
                                    }
                                    else
                                    {
                                        foreach (DomainElement dmEle in lytEle.DomainElements)
                                        {
                                            // Ids are compared after trimming trailing newlines,
                                            // tabs and spaces on both sides. Any layout pair
                                            // missing from the context rejects the fact.
                                            var expMem = instContext.explicitMembers.Find(x => (x.prefixDimension.ElementId().TrimEnd(new char[] { '\n', '\r', ' ', '\t' }) == dmEle.DimHref.ElementId().TrimEnd(new char[] { '\n', '\r', ' ', '\t' })
                                            && x.prefixDomain.ElementId().TrimEnd(new char[] { '\n', '\r', ' ', '\t' })  == dmEle.DomHref.ElementId().TrimEnd(new char[] { '\n', '\r', ' ', '\t' })));
                                            if (expMem == null)
                                            {
                                                hasOptions = false;
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                            // One qualifying fact is enough to satisfy the element.
                            if (hasOptions)
                                break;
                        }

                        if (!hasOptions)
                        {
                            ErrorsToDisplay err = new ErrorsToDisplay();
                            err.elementId = lytEle.PrimaryElement.ElHref;
                            err.errorMesg = "Please fill value for mandatory elements";
                            // The error text is localised through LngLbl with the "ms" language
                            // code.
                            err.errorMesgar = LngLbl.Get("Please fill value for mandatory elements", "ms");
                            err.errorType = "Error";
                            err.errorId = "cma_Mandatory";
                            err.lstEleLink = new List<ErrorElementLinks>();

                            if (lstLytMandatoryList != null && lstLytMandatoryList.Count > 0)
                            {
                                // Rows from the deserialized layout are matched by primary element
                                // id, and each row is one candidate cell.
                                List<LayoutElementDetail> lstLytEle = lstLytMandatoryList.FindAll(layout => layout.PrimaryElementId == lytEle.PrimaryElement.ElHref.ElementId());

                                if (lstLytEle != null && lstLytEle.Count > 0)
                                {
                                    foreach (var lytE in lstLytEle)
                                    {
                                        bool hasOpt = true;
                                        int minusCnt = 0;
                                        // Rows use the same count-and-pair test as the contexts
                                        // above, but compare DimensionId and DomainId without
                                        // trimming.
                                        if (lytE.DimDomList.Count != lytEle.DomainElements.Count + minusCnt)
                                        {
                                            hasOpt = false;
                                        }
                                        else
                                        {
                                            foreach (DomainElement dmEle in lytEle.DomainElements)
                                            {
                                                var expMem = lytE.DimDomList.Find(x => (x.DimensionId == dmEle.DimHref.ElementId() && x.DomainId == dmEle.DomHref.ElementId()));
                                                if (expMem == null)
                                                {
                                                    hasOpt = false;
                                                    break;
                                                }
                                            }
                                        }

                                        // Each layout row with matching dimensions adds one link,
                                        // so an error can carry several cells or none.
                                        if (hasOpt)
                                        {

                                            ErrorElementLinks errLink = new ErrorElementLinks();
                                            errLink.linkelementExcelAddr = lytE.CellAddress;
                                            errLink.linkelementId = lytE.PrimaryElementId;
                                            errLink.linkelementLabel = lytE.PreferredLabel;
                                            errLink.linkelementVal = string.Empty;
                                            errLink.linkTextToDisp = lytE.PreferredLabel;
                                            errLink.linkelrName = lytE.SheetName;
                                            if (lytE.SheetName != null && lytE.SheetName != string.Empty)
                                            {
                                                // The sheet is resolved to its extended link, and
                                                // the sheet name shown is replaced with the link
                                                // title when the lookup succeeds. Otherwise
                                                // SheetName stays as the display name.
                                                SheetDetails sheetDetails = new SheetDetails(lytE.SheetName);
                                                if (sheetDetails != null && sheetDetails.SheetID != string.Empty)
                                                {
                                                    string extLinkName = sheetDetails.ExtendedLink;
                                                    TaxonomyManaging.ExtendedLink extLink = extLinks.Find(x => x.RoleUri == extLinkName);
                                                    if (extLink != null)
                                                    {
                                                        // The title text after the first "]" is kept.
                                                        // Example: "[100] Balance" gives " Balance". A title
                                                        // without "]" makes IndexOf return -1, so the whole
                                                        // title is used.
                                                        string elName = extLink.Title.Substring(extLink.Title.IndexOf("]") + 1);
                                                        // With tool language "ms", the ArLabel from
                                                        // _LABELDESC replaces the title, cut at "]" the same
                                                        // way.
                                                        if (CommonData._ToolLanguage == "ms")
                                                        {
                                                            LabelDescripttion sLbl = CommonData._LABELDESC.Find(x => x.ExtendedLinkName == extLinkName);
                                                            if (sLbl != null)
                                                            {
                                                                elName = sLbl.ArLabel.Substring(sLbl.ArLabel.IndexOf("]") + 1);
                                                            }
                                                        }
                                                        // An empty char array makes TrimStart remove leading
                                                        // white space, turning " Balance" into "Balance".
                                                        elName = elName.TrimStart(new char[] { });
                                                        errLink.linkelrName = elName;
                                                    }
                                                }
                                            }
                                            err.lstEleLink.Add(errLink);
                                        }
                                    }
                                }
                            }
                            // The error is added even when no layout row produced a link.
                            lstError.Add(err);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return lstError;
        }

    }
}
