/*
 * Holds layout records that tie taxonomy elements to sheet cells, and finds the records that fit
 * an element, an optional instance context and a sheet. Save writes the shared
 * GenDataInstance.lytEdList to an intermediate XML file. Load reads that list back and caches the
 * current and previous period dates in static fields. GetLinksForElementContext compares records
 * against those cached dates, so Load must run before any lookup. A lookup filters records by
 * element id, sheet, period and dimension members, keeps fallback candidates for generic tables,
 * and may rewrite the caller's contextRef to match the record it picks.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace iFile.iFileCore.Classes
{
    /// <summary>
    /// Pairs a dimension name with a list of ParaChildDomain entries, each of which holds a domain
    /// string and its child strings.
    /// </summary>
    public class LayotDimDom
    {
        private string dimNam;

        public string dimName
        {
            get { return dimNam; }
            set { dimNam = value; }
        }
        private List<ParaChildDomain> paraDom;

        public List<ParaChildDomain> paraDomain
        {
            get { return paraDom; }
            set { paraDom = value; }
        }

    }

    public class ParaChildDomain
    {
        private string _paraDom;

        public string paraDom
        {
            get { return _paraDom; }
            set { _paraDom = value; }
        }
        private List<string> lstChl;

        public List<string> lstChldDomain
        {
            get { return lstChl; }
            set { lstChl = value; }
        }
    }

    /// <summary>
    /// One layout record for a primary element: its label, value, period dates, the
    /// dimension–domain pairs that qualify it, and the sheet and cell it maps to. It is marked
    /// Serializable, and Save and Load move the whole list through XmlSerializer, so public
    /// properties need public getters and setters to survive the round trip.
    /// </summary>
    [Serializable]
    public class LayoutElementDetail
    {
        #region Member Variables
        /// <summary>
        /// A trailing ":P" on an element id asks for the previous period. TrimEnd uses it as a set
        /// of the characters ':' and 'P', not as a suffix.
        /// </summary>
        private static string ColonCapitalP = ":P";
        private String _PrimaryElementId;

        public String PrimaryElementId
        {
            get { return _PrimaryElementId; }
            set { _PrimaryElementId = value; }
        }
        private String _PreferredLabel;

        public String PreferredLabel
        {
            get { return _PreferredLabel; }
            set { _PreferredLabel = value; }
        }
        private String _LabelRole;

        public String LabelRole
        {
            get { return _LabelRole; }
            set { _LabelRole = value; }
        }
        private String _ElementVal;

        public String ElementVal
        {
            get { return _ElementVal; }
            set { _ElementVal = value; }
        }
        private Boolean _IsReportedValue;

        public Boolean IsReportedValue
        {
            get { return _IsReportedValue; }
            set { _IsReportedValue = value; }
        }
        private String _FromDate;

        public String FromDate
        {
            get { return _FromDate; }
            set { _FromDate = value; }
        }
        private String _ToDate;

        public String ToDate
        {
            get { return _ToDate; }
            set { _ToDate = value; }
        }
        /// <summary>
        /// Dimension–domain pairs for this record. A lookup compares them as strings with the
        /// context's explicit members, and it needs the counts to be equal.
        /// </summary>
        private List<DimensionDomainStr> _DimDomList;

        public List<DimensionDomainStr> DimDomList
        {
            get { return _DimDomList; }
            set { _DimDomList = value; }
        }

        private String _sheetName;

        public String SheetName
        {
            get { return _sheetName; }
            set { _sheetName = value; }
        }
        private String _CellAddress;

        public String CellAddress
        {
            get { return _CellAddress; }
            set { _CellAddress = value; }
        }

        private string _actualContextId;

        public string actualContextId
        {
            get { return _actualContextId; }
            set { _actualContextId = value; }
        }

        /// <summary>
        /// Period bounds as "yyyy-MM-dd" strings, set by Load and shared by every instance. They
        /// stay null until Load runs, and then period comparisons in lookups never match.
        /// </summary>
        private static string currStDt = null;
        private static string currEnDt = null;
        private static string prevStDt = null;
        private static string prevEnDt = null;

        /// <summary>
        /// Filled by Load from the taxonomy's typed-axis default line items.
        /// </summary>
        private static List<string> TypedAxisDefaultLinItms = null;

        #endregion //Member Variables

        #region Constructor
        /// <summary>
        /// Starts the pair list empty, not null, so lookups can enumerate DimDomList on records
        /// built here.
        /// </summary>
        public LayoutElementDetail()
        {
            this._DimDomList = new List<DimensionDomainStr>();
        }
        #endregion //Constructor

        /// <summary>
        /// Resets the intermediate folder before writing, so the file goes under the path that
        /// folder reports after the reset.
        /// </summary>
        internal static void Save()
        {
            TempFolderPath.ResetIntermediateFolderPath();
            // FileMode.Create truncates any earlier lytlist.abc, so each Save replaces the stored
            // list.
            System.IO.Stream StreamWrite = new System.IO.FileStream(TempFolderPath.GetIntermediateFolderPath() + "lytlist.abc", System.IO.FileMode.Create);
            System.Xml.Serialization.XmlSerializer b = new System.Xml.Serialization.XmlSerializer(typeof(List<LayoutElementDetail>));
            b.Serialize(StreamWrite, GenDataInstance.lytEdList);
            StreamWrite.Close();
            StreamWrite.Dispose();
        }

        internal static void ResetPath()
        {
            TempFolderPath.ResetIntermediateFolderPath();
        }

        /// <summary>
        /// Must run before GetLinksForElementContext. It restores lytEdList and sets the static
        /// period strings that the lookup compares with each record's FromDate and ToDate.
        /// </summary>
        internal static void Load()
        {
            GenDataInstance.lytEdList = null;
            // OpenOrCreate makes an empty file if none exists. Deserialize then throws on the
            // empty stream and lytEdList stays null, because it was cleared just above.
            System.IO.Stream StreamRead = new System.IO.FileStream(TempFolderPath.GetIntermediateFolderPath() + "lytlist.abc", System.IO.FileMode.OpenOrCreate);
            System.Xml.Serialization.XmlSerializer b = new System.Xml.Serialization.XmlSerializer(typeof(List<LayoutElementDetail>));

            #region Changes for Layout Displaying issue
            // The finally closes the file even when deserialization throws. The exception still
            // propagates, so the date caching below does not run.
            try
            {
                GenDataInstance.lytEdList = b.Deserialize(StreamRead) as List<LayoutElementDetail>;
            }
            finally
            {
                StreamRead.Close();
                StreamRead.Dispose();
            }

            TaxonomyLoader.TaxonomyManaging objTaxonomyManaging = new TaxonomyLoader.TaxonomyManaging();
            TypedAxisDefaultLinItms = objTaxonomyManaging.GetTypedAxisDefaultLineItems();

            currStDt = GetPlaceholderValue.GlobalCurrentStartDate().ToString("yyyy-MM-dd");
            currEnDt = GetPlaceholderValue.GlobalCurrentEndDate().ToString("yyyy-MM-dd");
            // For a first-year IPO there is no prior period, so the previous bounds copy the
            // current ones.
            if (!CommonData._IsFirstyrIPO)
            {
                prevStDt = GetPlaceholderValue.GlobalPreviousStartDate().ToString("yyyy-MM-dd");
                prevEnDt = GetPlaceholderValue.GlobalPreviousEndDate().ToString("yyyy-MM-dd");
            }
            else
            {
                prevStDt = GetPlaceholderValue.GlobalCurrentStartDate().ToString("yyyy-MM-dd");
                prevEnDt = GetPlaceholderValue.GlobalCurrentEndDate().ToString("yyyy-MM-dd");
            }
            #endregion




        }

        /// <summary>
        /// Returns the layout records for an element in a context. contextRef is set to insc.Id,
        /// may then be rewritten to fit the matched record's period type, and on fallback takes a
        /// synthesized "fromto_…"/"asof_…" id. With IsValChk only reported values are kept and no
        /// fallback applies. Without a match and without IsValChk, it falls back to generic-table
        /// candidates, then to the first record that passed the period filter, then to a "NotFound"
        /// placeholder. An empty or missing lytEdList, or an element unknown to the taxonomy, gives
        /// an empty list.
        /// </summary>
        internal List<LayoutElementDetail> GetLinksForElementContext(String elementid, TaxonomyLoader.InstanceContext insc, Boolean toIgnoreRestated, ref String contextRef, Boolean IsValChk, string sheetName)
        {
            List<LayoutElementDetail> retVal = new List<LayoutElementDetail>();
            List<LayoutElementDetail> dimValLst = new List<LayoutElementDetail>();
            List<LayoutElementDetail> typedValLst = new List<LayoutElementDetail>();

            string newcontext = string.Empty;
            string newcontext1 = string.Empty;
            string temp1 = elementid;

            #region Changes for Layout Displaying issue
            // Without a loaded list the method returns an empty list without touching contextRef.
            if (GenDataInstance.lytEdList != null && GenDataInstance.lytEdList.Count > 0)
            #endregion
            {
                TaxonomyLoader.TaxonomyManaging taxMgr = new TaxonomyLoader.TaxonomyManaging();
                // Looks up the element without its ":P" marker. Its PeriodType ("duration" or
                // "instant") decides which record dates must match below.
                TaxonomyLoader.XsdElement tempxsden = taxMgr.GetXsdElementById(elementid.TrimEnd(ColonCapitalP.ToCharArray()));
                if (tempxsden != null)
                {
                    String xsdPerioedType = tempxsden.PeriodType;

                    #region Added for Issue Resolution (Changes for specific Context ID)
                    if (insc != null)
                        contextRef = insc.Id;
                    #endregion

                    string NorElemCode = string.Empty, NorDomCode = string.Empty;
                    // The setting is split on ':', and parts 1 and 2 give the nature-of-report
                    // dimension and domain. For "a:b:c" these are "b" and "c". A value with fewer
                    // than three parts throws here.
                    if (!String.IsNullOrEmpty(CommonData._APPCONFIG.NatureOfReportConsolidated))
                    {
                        NorElemCode = CommonData._APPCONFIG.NatureOfReportConsolidated.Split(':')[1];
                        NorDomCode = CommonData._APPCONFIG.NatureOfReportConsolidated.Split(':')[2];
                    }
                    List<TaxonomyLoader.ExplicitMember> lstExExMem = new List<TaxonomyLoader.ExplicitMember>();

                    string fromdt = string.Empty, todt = string.Empty;
                    // With no context, ":P" selects the cached previous period. For a first-year
                    // IPO the method returns an empty list at once, because there is no previous
                    // period to show.
                    if (insc == null && elementid.EndsWith(ColonCapitalP))
                    {
                        #region Changes for Layout Displaying issue
                        if (!CommonData._IsFirstyrIPO)
                        {
                            fromdt = prevStDt;
                            todt = prevEnDt;
                        }
                        else
                            return retVal;
                        #endregion
                    }
                    else
                    {
                        fromdt = currStDt;
                        todt = currEnDt;
                    }

                    // A context overrides the default bounds. For an instant at date D, ":P" looks
                    // for D minus one year. For a duration starting at S, ":P" keeps S as fromdt
                    // but sets todt to the day before S, so only the end date can fit an earlier
                    // period.
                    if (insc != null)
                    {
                        lstExExMem.AddRange(insc.explicitMembers);

                        if (insc.IsInstant)
                        {
                            todt = insc.InstanceDate.ToString("yyyy-MM-dd");
                            if (elementid.EndsWith(ColonCapitalP))
                            {
                                todt = insc.InstanceDate.AddYears(-1).ToString("yyyy-MM-dd");
                            }
                        }
                        else
                        {
                            fromdt = insc.PeriodStartDate.ToString("yyyy-MM-dd");
                            todt = insc.PeriodEndDate.ToString("yyyy-MM-dd");
                            if (elementid.EndsWith(ColonCapitalP))
                            {
                                todt = insc.PeriodStartDate.AddDays(-1).ToString("yyyy-MM-dd");
                            }
                        }
                    }


                    // Trims for the comparison with PrimaryElementId. The untrimmed id stays in
                    // temp1 for the ":P" check during fallback.
                    elementid = elementid.TrimEnd(ColonCapitalP.ToCharArray());
                    LayoutElementDetail typedNonAllLytEle = null;
                    // Every record is tested. Several can land in retVal, except when an
                    // independent typed dimension stops the loop early.
                    foreach (LayoutElementDetail lytEle in GenDataInstance.lytEdList)
                    {
                        if (lytEle.PrimaryElementId == elementid)
                        {
                            // An empty or null sheetName matches records on any sheet.
                            if (!String.IsNullOrEmpty(sheetName) && lytEle.SheetName != sheetName)
                            {
                                continue;
                            }
                            Boolean isDimMatch = false;
                            Boolean isDomMatch = false;
                            // isDimMatch marks a record with a typed dimension. isDomMatch marks
                            // one carrying the nature-of-report pair, and it only sees pairs
                            // listed before the first typed dimension, because the loop breaks
                            // there.
                            foreach (DimensionDomainStr list in lytEle.DimDomList)
                            {
                                if (TypedMembers.isValidDim(list.DimensionId))
                                {
                                    isDimMatch = true;
                                    break;
                                }
                                if (list.DimensionId == NorElemCode && list.DomainId == NorDomCode)
                                {
                                    isDomMatch = true;
                                }
                            }
                            Boolean isDimExec = false;
                            Boolean isDomExec = false;
                            // For records without typed dimensions this gathers typedValLst
                            // candidates. A candidate must lie in the cached current period, not
                            // the requested one. Its nature-of-report membership must also agree
                            // with the context's: both have it or neither does. This runs before
                            // the period filter, so such records are kept even when they fail it
                            // later.
                            if (!isDimMatch)
                            {
                                foreach (TaxonomyLoader.ExplicitMember tempDimDom in lstExExMem)
                                {
                                    if (tempDimDom.prefixDimension.ElementId() == NorElemCode && tempDimDom.prefixDomain.ElementId() == NorDomCode)
                                    {
                                        isDomExec = true;
                                        break;
                                    }
                                }
                                if (xsdPerioedType == "duration")
                                {
                                    if (lytEle.FromDate == currStDt && lytEle.ToDate == currEnDt)
                                    {
                                        isDimExec = true;
                                    }
                                }
                                else if (xsdPerioedType == "instant")
                                {
                                    if (lytEle.ToDate == currEnDt)
                                    {
                                        isDimExec = true;
                                    }
                                }
                                if (isDimExec == true && (isDomMatch == isDomExec))
                                {
                                    #region Generic Table
                                    #region NewCode
                                    try
                                    {
                                        // newcontext is reset by each candidate's period prefix and
                                        // then takes its members. A DomainId with no '_' throws on
                                        // Split('_')[1], and the catch keeps whatever text was
                                        // built so far.
                                        if (xsdPerioedType == "duration")
                                            newcontext = "fromto_" + Convert.ToDateTime(lytEle.FromDate).ToString("yyyyMMdd") + "_" + Convert.ToDateTime(lytEle.ToDate).ToString("yyyyMMdd");
                                        else if (xsdPerioedType == "instant")
                                            newcontext = "asof_" + Convert.ToDateTime(lytEle.ToDate).ToString("yyyyMMdd");
                                        foreach (DimensionDomainStr tempDimDom in lytEle.DimDomList)
                                        {
                                            newcontext += "_" + tempDimDom.DomainId.Split('_')[1];
                                        }
                                    }
                                    catch
                                    {

                                    }
                                    typedValLst.Add(lytEle);
                                    #endregion
                                    #endregion
                                }
                            }

                            // Period filter. Without a context, a duration needs both dates equal
                            // to fromdt/todt and an instant needs ToDate equal to todt. With a
                            // context, an instant needs ToDate to match. A duration passes if
                            // ToDate matches and the context is not instant, or if both dates
                            // match. Any other PeriodType skips filtering.
                            if (insc == null)
                            {
                                if (xsdPerioedType == "duration")
                                {
                                    if (lytEle.FromDate == fromdt && lytEle.ToDate == todt)
                                    {
                                    }
                                    else
                                    {
                                        continue;
                                    }
                                }
                                else if (xsdPerioedType == "instant")
                                {
                                    if (lytEle.ToDate == todt)
                                    {
                                    }
                                    else
                                    {
                                        continue;
                                    }
                                }
                            }
                            else
                            {
                                if (xsdPerioedType == "instant")
                                {
                                    if (lytEle.ToDate == todt)
                                    {
                                    }
                                    else
                                    {
                                        continue;
                                    }
                                }
                                else if (xsdPerioedType == "duration")
                                {
                                    if (lytEle.ToDate == todt && insc.IsInstant == false)
                                    {
                                    }
                                    else if (lytEle.FromDate == fromdt && lytEle.ToDate == todt)
                                    {
                                    }
                                    else
                                    {
                                        continue;
                                    }
                                }
                            }

                            // Works on a copy so that removing restated or typed pairs does not
                            // change the stored record.
                            List<DimensionDomainStr> lstDimDom = new List<DimensionDomainStr>();
                            lstDimDom.AddRange(lytEle.DimDomList);
                            #region Restated Dimension
                            // The restated dimension is removed from both sides. lstExExMem is
                            // shared across iterations, so only its first restated member is
                            // removed, once for the whole lookup. Every restated pair is removed
                            // from the record copy, and p-- keeps the index on the element that
                            // shifts into place.
                            if (toIgnoreRestated)
                            {
                                if (TaxonomyLoader.InstanceContext.RestatedDimensionId != null)
                                {
                                    if (lstExExMem != null && lstExExMem.Count > 0)
                                    {
                                        for (Int32 p = 0; p < lstExExMem.Count; p++)
                                        {
                                            if (TaxonomyLoader.ExtensionMethods.ElId(lstExExMem[p].prefixDimension) == TaxonomyLoader.InstanceContext.RestatedDimensionId)
                                            {
                                                lstExExMem.RemoveAt(p);
                                                break;
                                            }
                                        }
                                    }
                                    for (Int32 p = 0; p < lstDimDom.Count; p++)
                                    {
                                        if (lstDimDom[p].DimensionId == TaxonomyLoader.InstanceContext.RestatedDimensionId)
                                        {
                                            lstDimDom.RemoveAt(p);
                                            p--;
                                        }
                                    }
                                }
                            }
                            #endregion
                            #region Generic Table (Category Dimension value instead of Axis Dimension)
                            // As newcontext, newcontext1 is reset by each candidate's period
                            // prefix, so it ends with the period of the last candidate plus that
                            // candidate's members.
                            if (isDimMatch == false && (isDomMatch == isDomExec))
                            {
                                #region NewCode
                                try
                                {
                                    if (xsdPerioedType == "duration")
                                        newcontext1 = "fromto_" + Convert.ToDateTime(lytEle.FromDate).ToString("yyyyMMdd") + "_" + Convert.ToDateTime(lytEle.ToDate).ToString("yyyyMMdd");
                                    else if (xsdPerioedType == "instant")
                                        newcontext1 = "asof_" + Convert.ToDateTime(lytEle.ToDate).ToString("yyyyMMdd");
                                    foreach (DimensionDomainStr tempDimDom in lytEle.DimDomList)
                                    {
                                        newcontext1 += "_" + tempDimDom.DomainId.Split('_')[1];
                                    }
                                }
                                catch
                                {

                                }
                                dimValLst.Add(lytEle);
                                #endregion
                            }
                            #endregion
                            // Without a context, the first pair whose dimension has a typed domain
                            // is dropped and flagged. Context-less lookups then need no value for
                            // that axis. The flag later trims the result to one record and ends
                            // the search.
                            Boolean IsIndependentDimension = false;
                            for (Int32 p = 0; p < lstDimDom.Count; p++)
                            {
                                if (insc == null)
                                {
                                    if (taxMgr.GetXsdElementById(lstDimDom[p].DimensionId).TypedDomainRef != null)
                                    {
                                        lstDimDom.RemoveAt(p);
                                        IsIndependentDimension = true;
                                        break;
                                    }
                                }
                            }
                            // Remembers the first record of this element that passed the period
                            // filter, as the last fallback before the "NotFound" placeholder.
                            if (typedNonAllLytEle == null)
                            {
                                typedNonAllLytEle = lytEle;
                            }
                            // A record matches when it has as many pairs as the context has
                            // members and each member finds a pair with the same dimension. A
                            // typed member is compared with its TypedDomian value, an explicit one
                            // with its DomainId.
                            if (lstExExMem.Count == lstDimDom.Count)
                            {
                                bool isTrue = false;
                                foreach (TaxonomyLoader.ExplicitMember tempDimDom in lstExExMem)
                                {
                                    Boolean isSame = false;
                                    foreach (DimensionDomainStr tempDimDom1 in lstDimDom)
                                    {
                                        if (tempDimDom.TypedDomian != null)
                                        {
                                            if (tempDimDom.DimensionId == tempDimDom1.DimensionId && tempDimDom.TypedDomian == tempDimDom1.DomainId)
                                            {
                                                isSame = true;
                                                break;
                                            }
                                        }
                                        else if (tempDimDom.DimensionId == tempDimDom1.DimensionId && tempDimDom.DomainId == tempDimDom1.DomainId)
                                        {
                                            isSame = true;
                                            break;
                                        }


                                    }
                                    if (isSame == false)
                                    {
                                        isTrue = true;
                                        break;
                                    }
                                }
                                if (isTrue == false)
                                {
                                    // Rewrites contextRef so its period prefix fits the element's
                                    // period type and keeps its member suffix. "asof_DDDDDDDD_X"
                                    // becomes "fromto_<FromDate>_<ToDate>_X".
                                    // "fromto_AAAAAAAA_BBBBBBBB_X" loses 7, then 9, then 8
                                    // characters, leaving "_X", and becomes "asof_<ToDate>_X". If
                                    // a Substring or date conversion throws, contextRef keeps
                                    // whatever step it reached.
                                    if (insc != null)
                                    {
                                        #region NewCode
                                        try
                                        {
                                            if (xsdPerioedType == "duration" && !contextRef.StartsWith("fromto_"))
                                            {
                                                contextRef = contextRef.Substring("asof_".Length);
                                                contextRef = contextRef.Substring("yyyyMMdd".Length);
                                                contextRef = "fromto_" + Convert.ToDateTime(lytEle.FromDate).ToString("yyyyMMdd") + "_" + Convert.ToDateTime(lytEle.ToDate).ToString("yyyyMMdd") + contextRef;
                                            }
                                            else if (xsdPerioedType == "instant" && !contextRef.StartsWith("asof_"))
                                            {
                                                contextRef = contextRef.Substring("fromto_".Length);
                                                contextRef = contextRef.Substring("YYYYMMDD_".Length);
                                                contextRef = contextRef.Substring("yyyyMMdd".Length);
                                                contextRef = "asof_" + Convert.ToDateTime(lytEle.ToDate).ToString("yyyyMMdd") + contextRef;
                                            }
                                        }
                                        catch
                                        {
                                        }
                                        #endregion
                                    }
                                    // With IsValChk a matching record counts only when it holds a
                                    // reported value.
                                    if (IsValChk)
                                    {
                                        if (lytEle.IsReportedValue)
                                            retVal.Add(lytEle);
                                    }
                                    else
                                    {
                                        retVal.Add(lytEle);
                                        #region Added for Issue Resolution
                                        // A fresh LayoutElementDetail always has an empty
                                        // DimDomList, so the loop always takes the removal branch.
                                        // It cuts retVal down to its first record, and the break
                                        // then stops scanning further records.
                                        if (IsIndependentDimension)
                                        {
                                            bool isFirstInst = true;
                                            while (retVal.Count > 1)
                                            {
                                                LayoutElementDetail lytEleTemp = new LayoutElementDetail();
                                                if (lytEleTemp.DimDomList.Count > 0 && isFirstInst)
                                                {
                                                    isFirstInst = false;
                                                }
                                                else
                                                {
                                                    retVal.RemoveAt(retVal.Count - 1);
                                                }
                                            }
                                            break;
                                        }
                                        #endregion
                                    }
                                }
                            }
                        }
                    }

                    // The fallbacks apply only when nothing matched and IsValChk is false.
                    // dimValLst wins over typedValLst, and either one replaces retVal and sets
                    // contextRef to the id built from its last candidate.
                    if (retVal.Count == 0 && !IsValChk)
                    {
                        #region Generic Table (Category Dimension value instead of Axis Dimension)
                        if (dimValLst != null && dimValLst.Count > 0)
                        {
                            contextRef = newcontext1;
                            retVal = dimValLst;
                        }
                        #endregion
                        #region Generic Table (Typed Dimension value instead of Axis Dimension)
                        else if (typedValLst != null && typedValLst.Count > 0)
                        {
                            // For a ":P" request typedValLst is not used. Those candidates were
                            // chosen against the current period, so the result stays empty.
                            if (!temp1.EndsWith(ColonCapitalP))
                            {
                                contextRef = newcontext;
                                retVal = typedValLst;
                            }
                        }
                        #endregion
                        else
                        {
                            // This branch runs only when both candidate lists are empty.
                            if (typedNonAllLytEle != null)
                                retVal.Add(typedNonAllLytEle);
                            else
                            {
                                // The placeholder carries the trimmed id and the taxonomy's
                                // standard label. CellAddress "NotFound" tells callers that no
                                // record matched.
                                LayoutElementDetail tempLed = new LayoutElementDetail();
                                tempLed.PrimaryElementId = elementid;
                                tempLed.PreferredLabel = taxMgr.GetLabelValue(taxMgr.GetHrefById(elementid), "http://www.xbrl.org/2003/role/label");
                                tempLed.CellAddress = "NotFound";
                                retVal.Add(tempLed);
                            }
                        }
                    }
                }

            }
            return retVal;
        }








    }

    /// <summary>
    /// One dimension–domain pair of a layout record, kept as plain strings for XML serialization
    /// and for string comparison with context members.
    /// </summary>
    [Serializable]
    public class DimensionDomainStr
    {
        #region Member Variables
        private String _DimensionId;

        public String DimensionId
        {
            get { return _DimensionId; }
            set { _DimensionId = value; }
        }
        private String _DomainId;

        public String DomainId
        {
            get { return _DomainId; }
            set { _DomainId = value; }
        }
        #endregion //Member Variables

        #region Constructor
        public DimensionDomainStr()
        {
        }
        #endregion //Constructor
    }
}
