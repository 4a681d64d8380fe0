/*
 * Builds the filing-information questionnaire and saves it again. GetFilingInformationFromTaxonomy
 * loads the taxonomy for the current package and walks the filing and scoping presentation links.
 * It turns each non-abstract concept into a FilingInformationElement whose choice list comes from
 * GetEnumerationValue. SetFilingInformationGrid adds one DataGridView row per element, tags the
 * row with that element, and refills values from FilingInformationWin._ExistingValues.
 * WriteFilingInformationXMLorExistingVal goes the other way: SaveFilingInformationData reads the
 * tagged rows into an XML string of item elements, which either refreshes the existing-values
 * dictionary or is written to FilingInformation.xml. State is shared through static fields on
 * LauncherScreen, FilingInformationWin, ScopeFilterMgmt and frmdet here, so the grid must be
 * filled before it is saved.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using TaxonomyLoader;
using System.Xml;

namespace FilingInformation
{
    /// <summary>
    /// Every member is static, so the fields below are shared by all callers for the life of the
    /// process.
    /// </summary>
    public class FilingInformationHelper
    {
        /// <summary>
        /// Set by SaveFilingInformationData from the report name and end date, then read there for
        /// the version number and entry point written to the output.
        /// </summary>
        public static FormVersiondetails frmdet = null;
        public static List<string> NonMandatoryEID = new List<string>();
        /// <summary>
        /// Divisor used by calculateFilingInfoRowHight to turn question length into row count; it
        /// starts at 60, and once a wide screen sets it to 30 it keeps that value for every later
        /// call.
        /// </summary>
        public static double RowWordCount = 60.00;

        /// <summary>
        /// To Get the Filing Information Elements based upon Configuration File.
        /// </summary>
        /// <returns>
        /// List of FilingInformationElement Class Object.
        /// </returns>
        public static List<FilingInformationElement> GetFilingInformationFromTaxonomy()
        {
            // Filled only when the taxonomy is loaded; any failure below is rethrown, so callers
            // never receive a partial list.
            List<FilingInformationElement> _FilingInfoList = new List<FilingInformationElement>();
            try
            {
                /// Loading the Last Selected Taxonomy Versions to
                /// Display in the Default Taxonomy Instance.
                if (FilingInformationWin._ExistingValues != null && FilingInformationWin._ExistingValues.Count > 0)
                {
                    // When values from an earlier session exist, the saved package name and tool
                    // language replace the launcher's, so the entry point key below is built from
                    // the saved package; both keys must be present or the indexer throws.
                    LauncherScreen.PackageName = FilingInformationWin._ExistingValues[Constant.PackageNameId];
                    LauncherScreen.ToolLanguage = FilingInformationWin._ExistingValues[Constant.ToolLanguageId];
                }

                String _BaseTaxonomy = Constant.BaseTaxonomy;
                // The config key is the package name plus "EntryPoint", e.g. package "AR" reads
                // the AppSettings key "AREntryPoint"; a missing key yields null, which
                // concatenates as empty and leaves the schema path as the base folder alone.
                string _AppConfigKey = LauncherScreen.PackageName +"EntryPoint";
                string _EntryPoint = ConfigurationManager.AppSettings[_AppConfigKey];
                string _TaxonomyDownload = Constant.TaxonomyDownloads;
                string _SchemaPath = _BaseTaxonomy + _EntryPoint;
                TaxonomyHelper objTaxo = new TaxonomyHelper();
                //Load taxonomy always with Refresh option
                objTaxo.LoadTaxonomy(_SchemaPath, _TaxonomyDownload, (ProxySettings)null, true);

                //LOADING load scopfilter based on Entry Point name
                ScopeFilterMgmt.LoadScopeFilter(LauncherScreen.PackageName);

                //Load GI from:
                TaxonomyManaging objTaxoMgmt = new TaxonomyManaging();
                // Without a loaded DTS nothing below runs and an empty list is returned.
                if (TaxonomyManaging._DTS != null)
                {
                    // Both settings are role suffixes matched with EndsWith against each
                    // presentation link role, so both must be present in the config.
                    string _filingList = ConfigurationSettings.AppSettings["FilingPresELR"];
                    string _scopingList = ConfigurationSettings.AppSettings["ScopingPresELR"];
                    List<PresentationLink> prelinks = new List<PresentationLink>();
                    // Filing links are collected in a first pass and scoping links in a second, so
                    // filing questions always come before scoping questions in the grid.
                    foreach (PresentationLinkbase link in TaxonomyManaging._DTS.PresentationLinkbases)
                    {
                        PresentationLinkbase plink = link;
                        foreach (PresentationLink l in plink.PresentationLinks)
                        {
                            PresentationLink p = l;
                            if (p.Role.EndsWith(_filingList))
                                prelinks.Add(p);
                        }
                    }
                    foreach (PresentationLinkbase link in TaxonomyManaging._DTS.PresentationLinkbases)
                    {
                        PresentationLinkbase plink = link;
                        foreach (PresentationLink l in plink.PresentationLinks)
                        {
                            PresentationLink p = l;
                            if (p.Role.EndsWith(_scopingList))
                                prelinks.Add(p);
                        }
                    }
                    // If no role matches either suffix, the first link of the first linkbase is
                    // used instead, which requires the DTS to hold at least one of each.
                    if (prelinks.Count == 0)
                        prelinks.Add(TaxonomyManaging._DTS.PresentationLinkbases[0].PresentationLinks[0]);
                    foreach (PresentationLink prlink in prelinks)
                    {
                        PresentationLink p = prlink;
                        // Decided per link from its role, so in the fallback case the link counts
                        // as scoping only if its role happens to end with the scoping suffix.
                        bool _isScopingChecking = p.Role.EndsWith(_scopingList);
                        List<PresentationArc> arclist = objTaxoMgmt.GetFlatPresentationArcs(p.Role, true, true);
                        foreach (PresentationArc arc in arclist)
                        {
                            // Arcs from a scoping link are kept only for element ids in the
                            // scoping question set loaded for this package just above; filing link
                            // arcs are not filtered.
                            if (_isScopingChecking && !ScopeFilterMgmt._SCOPINGQUESTIONS.Contains(arc.ToHref.ElId()))
                                continue;
                            // Arcs whose target has no element detail are dropped silently.
                            XsdElement _detailEle = objTaxoMgmt.GetElementDetailByHref(arc.ToHref);
                            if (_detailEle != null)
                            {
                                // Abstract concepts carry no value, so they get no question row.
                                if(_detailEle.IsAbstract)
                                {
                                    continue;
                                }
                                FilingInformationElement _filingInfoObj = new FilingInformationElement();
                                // The id taken from the arc's target href is the key later used
                                // for saved values, custom dropdowns, scope filters and row
                                // lookups.
                                _filingInfoObj.ElementId = arc.ToHref.ElId();
                                // The question text is the label picked by the arc's preferred
                                // label role.
                                _filingInfoObj.Question = objTaxoMgmt.GetLabelValue(arc.ToHref, arc.PreferredLabel);
                                _filingInfoObj.DataType = _detailEle.Type;
                                _filingInfoObj.IsScoping = _isScopingChecking;
                                _filingInfoObj.PeriodType = _detailEle.PeriodType;
                                // An empty choice list means the grid will show a calendar or
                                // plain text cell instead of a combo box.
                                _filingInfoObj.ElementValue = GetEnumerationValue(_detailEle);
                                _FilingInfoList.Add(_filingInfoObj);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return _FilingInfoList;
        }


        /// <summary>
        /// To Get all te Enumeration Values from Respective Element.
        /// </summary>
        /// <param name="xele">Element as Parameter Input</param>
        /// <returns>List of Enum Values</returns>
        public static List<String> GetEnumerationValue(XsdElement xele)
        {
            // The choices are built in steps, and each later step can override what the earlier
            // ones produced: type-based choices first, then custom dropdown descriptions, then
            // scope filter lists, then the blank entry for optional rows.
            TaxonomyManaging taxo = new TaxonomyManaging();
            List<string> _EnumValueList = new List<string>();
                       
            // Boolean-typed elements always offer exactly two choices, Constant.yes then
            // Constant.no.
            if (xele.Type == XbrlType.PrefixNotation(XbrlType.MetaDataType((int)XbrlType.XBRL_DOCUMENT_METADATA_TYPES.XBRLI_BOOLEAN)))
            {
                _EnumValueList = new List<string>(new[] { Constant.yes, Constant.no });
            }
            else if (!string.IsNullOrEmpty(xele.Enum_DomainName) && !string.IsNullOrEmpty(xele.Enum_DomainPrefNs) && !string.IsNullOrEmpty(xele.Enum_LinkRole))
            {

                // Extensible enumerations need all three of domain name, domain prefix namespace
                // and link role; the domain's href is resolved and its members are read from the
                // definition link for that role.
                String Enu_MemeberhipParentId = taxo.GetHrefByPrefixName(xele.Enum_DomainPrefNs, xele.Enum_DomainName);
                List<String> firstLevelCodes = new List<string>();
                _EnumValueList = taxo.GetExtensionEnumerationsFromDefinition(Enu_MemeberhipParentId, xele.Enum_LinkRole, xele.Enum_HeadUsable, ref firstLevelCodes);
            }
            else if (!string.IsNullOrEmpty(xele.Type))
            {
                // Case sensitive when compare with the xele type.
                string _EleType = xele.Type;
                SimpleRestriction _SimpleRes = null;
                // Only types that are not known XBRL types are checked for a simple restriction
                // with enumerations.
                if (!XbrlType.IsKnownXbrlType(_EleType))
                {
                    // Everything before the last colon is rejoined as the namespace part and the
                    // last piece is the local type name, e.g. "a:b:c" gives namespace "a:b" and
                    // name "c"; a type with no colon gives an empty namespace and the whole string
                    // as name.
                    string[] splits = _EleType.Split(':');
                    string t2 = "";
                    for (int i = 0; i < splits.Length - 1; ++i)
                    {

                        if (i == 0)
                            t2 = splits[i];
                        else
                            t2 += ":" + splits[i];

                    }
                    _SimpleRes = XbrlType.GetSimpleRestrictionForType(splits[(splits.Length - 1)], t2, ref _EleType);
                }

                // Restrictions without enumerations add nothing, leaving the list empty.
                if (_SimpleRes != null && _SimpleRes.Enumerations != null && _SimpleRes.Enumerations.Count > 0)
                {
                    _EnumValueList.AddRange(_SimpleRes.Enumerations);
                }
            }
            //Setting dropdown list for custom replacement
            if (CustomDropdown.IsCustomDropdown(xele.Id))
            {
                // Custom dropdown elements show descriptions rather than codes;
                // SaveFilingInformationData maps the chosen description back to its code with
                // GetCode.
                _EnumValueList.Clear();
                _EnumValueList.AddRange(CustomDropdown.GetAllDesc(xele.Id));
            }
            if (ScopeFilterMgmt._FILTERLIST != null && ScopeFilterMgmt._FILTERLIST.ContainsKey(xele.Id))
            {
                // A scope filter entry for this element replaces whatever the earlier steps
                // produced.
                _EnumValueList = ScopeFilterMgmt._FILTERLIST[xele.Id];
            }
            // Optional rows that have choices get a leading empty entry so the user can leave them
            // blank; optional rows without choices are left as they are.
            if(ScopeFilterMgmt._OPTIONALROWS.Contains(xele.Id))
            {
                if (_EnumValueList.Count > 0)
                    _EnumValueList.Insert(0,"");
            }

            return _EnumValueList;
        }
        /// <summary>
        /// Datagridview cell, to be filled according to the "isFromSaveData" value.
        /// if "isFromSaveData" is true, then the cell will be filled with the saved data.
        /// else the cell will be filled with new empty cell.
        /// </summary>
        /// <param name="dg">DataGridView to add row</param>
        /// <param name="isFromSaveData">True - from saved data</param>
        /// <param name="filInfo">Filing Information window</param>
        /// <param name="filEle">List of questions</param>
        public static void SetFilingInformationGrid(ref DataGridView dg, bool isFromSaveData, FilingInformationWin filInfo, List<FilingInformationElement> filEle)
        {
            try
            {
                List<FilingInformationElement> _FilingInfoList = null;
                // A supplied list is reused as is; only a null list triggers a fresh taxonomy
                // load.
                if (filEle == null)
                    //Get List element info from Taxonomy.
                    _FilingInfoList = GetFilingInformationFromTaxonomy();
                else
                    _FilingInfoList = filEle;

                if (_FilingInfoList != null && _FilingInfoList.Count > 0)
                {
                    foreach (var questObj in _FilingInfoList)
                    {
                        // The value cell is chosen in order: any choices give a combo cell, else a
                        // date or dateTime type gives a calendar cell, else the column's default
                        // cell stays.
                        if (questObj.ElementValue != null && questObj.ElementValue.Count > 0)
                        {
                            dg.Rows.Add();
                            dg.Rows[dg.Rows.Count - 1].Cells["Question"].Value = questObj.Question;
                            dg.Rows[dg.Rows.Count - 1].Cells["Values"] = GetComboDatasource(questObj);
                            // The row Tag holds the element so GetDatagridRow and the save path
                            // can find rows by element id.
                            dg.Rows[dg.Rows.Count - 1].Tag = questObj;
                        }
                        else if (questObj.DataType == "http://www.xbrl.org/2003/instance:dateItemType" || questObj.DataType == "http://www.xbrl.org/2003/instance:dateTimeItemType")
                        {
                            dg.Rows.Add();
                            dg.Rows[dg.Rows.Count - 1].Cells["Question"].Value = questObj.Question;
                            dg.Rows[dg.Rows.Count - 1].Cells["Values"] = SetDatePickerCell();
                            dg.Rows[dg.Rows.Count - 1].Tag = questObj;
                        }
                        else
                        {
                            dg.Rows.Add();
                            dg.Rows[dg.Rows.Count - 1].Cells["Question"].Value = questObj.Question;
                            dg.Rows[dg.Rows.Count - 1].Tag = questObj;
                        }

                        // Both registration-number element ids get "Get" in the Action column.
                        if (questObj.ElementId == "ssmt-dei_CompanyRegistrationNumber" || questObj.ElementId == "ssmt-dei-1965_CompanyRegistrationNumber")
                        {
                            dg.Rows[dg.Rows.Count - 1].Cells["Action"].Value = "Get";
                        }

                        //Do not allow user edit the dependent cells
                        if (VersionRowLink.IsDependentElIDThenLock(questObj.ElementId))
                        {
                            // Rows that depend on another row are locked and greyed so only the
                            // linked logic changes them.
                            dg.Rows[dg.Rows.Count - 1].ReadOnly = true;
                            dg.Rows[dg.Rows.Count - 1].DefaultCellStyle.BackColor = Color.LightGray;
                        }

                        if (FilingInformationWin._ExistingValues != null)
                        {
                            // A saved key for the nature-of-report element can differ from the
                            // current id in its prefix; the first saved key with the same ending
                            // replaces the element's id, and because the element is also the row
                            // Tag, the later save uses that key too.
                            if(questObj.ElementId.EndsWith(Constant.NatureOfReportElementName)) {
                                foreach (string _Key in FilingInformationWin._ExistingValues.Keys)
                                {
                                    if (_Key.EndsWith(Constant.NatureOfReportElementName))
                                    {
                                        questObj.ElementId = _Key;
                                        break;
                                    }
                                }
                            }
                            if (FilingInformationWin._ExistingValues.ContainsKey(questObj.ElementId))
                            {
                                string _Value = FilingInformationWin._ExistingValues[questObj.ElementId];
                                if (questObj.ElementId.EndsWith(Constant.NatureOfReportElementName))
                                {
                                    // Saved nature-of-report values collapse to two choices, e.g.
                                    // "x_ConsolidatedMember" becomes "Consolidated" while any
                                    // value without either ending becomes "Separate".
                                    if (_Value.EndsWith("ConsolidatedMember") || _Value.EndsWith("Consolidated"))
                                        _Value = "Consolidated";
                                    else
                                        _Value = "Separate";
                                }
                                // Saved values for custom dropdowns are codes, so they are turned
                                // back into the description shown in the combo, overriding the
                                // value set just above.
                                if (CustomDropdown.IsCustomDropdown(questObj.ElementId))
                                {
                                    _Value = CustomDropdown.GetDesc(questObj.ElementId, FilingInformationWin._ExistingValues[questObj.ElementId]);
                                }
                                // During an import the taxonomy version shown comes from the
                                // window rather than from the saved value.
                                if (questObj.ElementId.Contains("TaxonomyVersion")&& FilingInformationWin.IsImportData == 1)
                                {
                                    _Value =filInfo.getTaxonomyVersion();
                                }
                                dg.Rows[dg.Rows.Count - 1].Cells["Values"].Value = _Value;
                                // The filled cell is made current before its value is passed to
                                // CalculateDataForAllRows.
                                dg.CurrentCell = dg.Rows[dg.Rows.Count - 1].Cells["Values"];
                                filInfo.CalculateDataForAllRows(_Value);
                            }
                        }
                        // Mandatory rows get a red asterisk in the first column; the red colour is
                        // set on every row but shows only where the asterisk is present.
                        if (!ScopeFilterMgmt._OPTIONALROWS.Contains(questObj.ElementId))
                            dg.Rows[dg.Rows.Count - 1].Cells[0].Value = "  *";
                        dg.Rows[dg.Rows.Count - 1].Cells[0].Style.ForeColor = Color.Red;
                        int _Length = questObj.Question.Length;
                        // Longer questions get taller rows so the full text wraps into view.
                        dg.Rows[dg.Rows.Count - 1].Height = calculateFilingInfoRowHight(_Length);
                    }

                    // Outside an import, every row of the window's grid is revisited in order with
                    // column 2 made current and its value recalculated.
                    if (FilingInformationWin.IsImportData != 1)
                    {
                        for (int i = 0; i < dg.Rows.Count; i++)
                        {
                            filInfo.dgFilingInfo.CurrentCell = filInfo.dgFilingInfo[2, i];
                            filInfo.CalculateDataForAllRows(Convert.ToString(filInfo.dgFilingInfo[2, i].Value));
                        }
                    }
                }
            }
            catch (System.Exception e)
            {
                throw e;
            }
        }

        //To Calculate the Height of the Row according to te Length of the Question
        public static int calculateFilingInfoRowHight(int lengthOfQuestion)
        {
            // Height is 20 pixels times (length / RowWordCount + 1), rounded by Convert.ToInt32;
            // e.g. a 90-character question gives 20 × 2.5 = 50 at divisor 60, or 20 × 4 = 80 at
            // divisor 30.
            int eachRowHight = 20;
            // A primary-screen working area wider than 1400 pixels switches the divisor to 30.
            if (System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Width > 1400)
            {
                RowWordCount = 30.00;
            }
            return Convert.ToInt32((double)eachRowHight * ((double)lengthOfQuestion / RowWordCount + 1));
        }

        /// <summary>
        /// Collects the Filing Information data and either fills the existing values or writes it to file.
        /// </summary>
        /// <param name="dgFilingInfo">Filing Information Datagridview</param>
        public static void WriteFilingInformationXMLorExistingVal(DataGridView dgFilingInfo, ref Dictionary<string, string> _ExistingValues)
        {
            try
            {
                string _XmlOutput = string.Empty;
                // A non-null dictionary is cleared and refilled by the save and nothing is written
                // to disk; only a null dictionary leads to the file below.
                StringBuilder str =SaveFilingInformationData(dgFilingInfo, ref _ExistingValues);
                if (_ExistingValues != null)
                    return;

                String xmlfilePath = Constant.CommonDir + "\\FilingInformation.xml";
                using (StringWriter writer = new StringWriter())
                {
                    writer.Write(str);
                    _XmlOutput = writer.ToString();
                }
                /// Adding 'if' condition to check the directory existence for AppGlobal.CommunLocation
                if (Directory.Exists(Constant.CommonDir))
                {
                    if (File.Exists(xmlfilePath))
                    {
                        // Any earlier file is deleted and recreated, so its content is fully
                        // replaced.
                        File.Delete(xmlfilePath);
                    }
                    using (FileStream fs = File.Create(xmlfilePath))
                    {
                        // UTF8Encoding(true) is created with the byte order mark option, but GetBytes returns
                        // only the encoded characters and adds no byte order mark.
                        byte[] info = new UTF8Encoding(true).GetBytes(_XmlOutput);
                        fs.Write(info, 0, info.Length);
                        fs.Close();
                    }
                }
            }
            catch (System.Exception e)
            {
                throw e;
            }
        }
        /// <summary>
        /// Save the Filing Information Data from Datagridview
        /// </summary>
        /// <param name="dgFilingInfo"></param>
        /// <param name="_ExistingValues"></param>
        /// <returns></returns>
        private static StringBuilder SaveFilingInformationData(DataGridView dgFilingInfo, ref Dictionary<string,string> _ExistingValues)
        {
            StringBuilder resultingString = new StringBuilder();
            try
            {
                DateTime _EndDateTime = DateTime.MinValue;
                string _CurrEndDate = string.Empty;
                // The end date comes from the current date row's end element, or from the default
                // report end date element when no date row is active.
                if (DateRowLink.Curr_DateRow != null)
                    _CurrEndDate = DateRowLink.Curr_DateRow.EndDateElID;
                else
                    _CurrEndDate = Constant.ReportEndDateID;

                DataGridViewRow _EndDateRow = GetDatagridRow(dgFilingInfo, _CurrEndDate);
                string _EndDateVal = String.Empty;
                // Package "EA" uses today's date instead of a grid value; every other package
                // needs the end-date row to exist in the grid.
                if (LauncherScreen.PackageName == "EA")
                {
                    _EndDateVal = DateTime.Now.ToString("dd/MM/yyyy");
                }
                else
                {
                    // FormattedValue is the displayed text, which is what the short date pattern
                    // below expects.
                    _EndDateVal = Convert.ToString(_EndDateRow.Cells["Values"].FormattedValue);
                }
                // On a parse failure _EndDateTime becomes DateTime.MinValue, which is then used to
                // choose the form version.
                DateTime.TryParseExact(_EndDateVal, FilingInformationWin.dtfi.ShortDatePattern, FilingInformationWin.dtfi, System.Globalization.DateTimeStyles.None, out _EndDateTime);
                /// To get the Form Information from Form Version.
                DataGridViewRow _NatureReportRow = GetDatagridRow(dgFilingInfo, Constant.ReportNameElement);
                string _Val = Convert.ToString(_NatureReportRow.Cells["Values"].Value);

                //Use the end date to identify formversion number.
                DateTime _StartDate = DateTime.MaxValue;
                DateTime _EndDate = DateTime.MinValue;
                // The form version is chosen from the report name and end date, and must be found
                // because its version number and entry point are written below.
                frmdet = FormVersiondetails.GetValidFormVersionDetails(_Val, _EndDateTime, out _StartDate, out _EndDate);

                string _DateFormat = Constant.dateFormat;
                /// Resulting string to be saved in XML structure.
                ///
                
                resultingString.Append("<FilingInfo>" + "\n");
                // The output is a FilingInfo root wrapping FilingInformation, which holds one item
                // element per line with question and value attributes.
                resultingString.Append("<FilingInformation>" + "\n");

               
                bool _UpdateDictionary = false;
                // The dictionary is refilled from scratch; Add throws on a repeated key, so each
                // element id may appear only once in the grid.
                if (_ExistingValues != null)
                {
                    _ExistingValues.Clear();
                    _UpdateDictionary = true;
                }
            
              
                foreach (DataGridViewRow row in dgFilingInfo.Rows)
                {
                    /// Store the Instance Based upon the Element Value.
                    FilingInformationElement _Val1 = row.Tag as FilingInformationElement;
                    if (_Val1 != null)
                    {
                        //Function to replace orig element id with our custom element ids only in case of map row
                        _Val1.ElementId = MapRow.CheckAndReSet_OrigElID_MapRow(dgFilingInfo, _Val1.ElementId);
                        string _Value = Convert.ToString(row.Cells["Values"].Value);
                        if (!string.IsNullOrEmpty(_Value))
                            _Value = _Value.Trim();// Added expliciate line to trim the leading & trailing white spaces.
                        if (CustomDropdown.IsCustomDropdown(_Val1.ElementId))
                        {
                            // Custom dropdown descriptions are stored as their codes.
                            _Value = CustomDropdown.GetCode(_Val1.ElementId, _Value);
                        }
                        //For encoding &
                        XmlDocument _Doc = new XmlDocument();
                        // The text node's OuterXml escapes characters such as ampersand and angle
                        // brackets, and quotes are then replaced because the value sits inside a
                        // double-quoted attribute; e.g. A & "B" becomes A &amp; &quot;B&quot;.
                        string _Encoded = _Doc.CreateTextNode(_Value).OuterXml.Replace("\"", "&quot;");

                        //Adding data to file
                        if(_Val1.ElementId.EndsWith(Constant.NatureOfReportElementName))
                        {
                            // The nature-of-report answer is written twice, under the consolidated
                            // element id and under the reporting-standard element id for the
                            // chosen entry point; the row's own id is not written.
                            resultingString.Append("<item question=\"" + Constant.ConsolidatedElementId + "\" value=\"" + _Encoded + "\" />" + "\n");
                            string _ReportingStandard = GetElementValueAsReportingStandard(frmdet.EntryPointName);
                            resultingString.Append("<item question=\"" + _ReportingStandard + "\" value=\"" + _Encoded + "\" />" + "\n");
                            if (_UpdateDictionary)
                            {
                                // The dictionary keeps the unescaped value, while the file gets
                                // the escaped one.
                                _ExistingValues.Add(_ReportingStandard, _Value);
                                _ExistingValues.Add(Constant.ConsolidatedElementId, _Value);
                            }
                        }
                        else if (_Val1.DataType == "http://www.xbrl.org/2003/instance:dateTimeItemType" || _Val1.DataType == "http://www.xbrl.org/2003/instance:dateItemType")
                        {
                            string _DateVal = string.Empty;
                            // Date cells are parsed with the window's date format and rewritten in
                            // Constant.dateFormat, keeping only the text before the first space;
                            // an empty cell gives an empty value.
                            if(!string.IsNullOrEmpty(Convert.ToString(row.Cells["Values"].Value)))
                                _DateVal = Convert.ToDateTime(_Value, FilingInformationWin.dtfi).ToString(_DateFormat); 
                            _DateVal = _DateVal.Split(' ')[0];
                            resultingString.Append("<item question=\"" + _Val1.ElementId + "\" value=\"" + _DateVal + "\"  />" + "\n");
                            if (_UpdateDictionary)
                                _ExistingValues.Add(_Val1.ElementId, _DateVal);
                        }
                        else
                        {
                            resultingString.Append("<item question=\"" + _Val1.ElementId + "\" value=\"" + _Encoded + "\" />" + "\n");
                            if (_UpdateDictionary)
                                _ExistingValues.Add(_Val1.ElementId, _Value);
                        }
                    }
                }

                // These four packages always get fixed Currency and Scale items.
                if (LauncherScreen.PackageName == "EA" || LauncherScreen.PackageName == "AR" || LauncherScreen.PackageName == "FS1965" || LauncherScreen.PackageName == "AR1965")
                {
                    resultingString.Append("<item question=\"Currency\" value=\"Malaysian Ringgit (MYR)\" />" + "\n");
                    resultingString.Append("<item question=\"Scale\" value=\"Actuals\" />" + "\n");
                    if (_UpdateDictionary)
                    {
                        _ExistingValues.Add("Currency", "Malaysian Ringgit (MYR)");
                        _ExistingValues.Add("Scale", "Actuals");
                    }
                }
                // These trailer items are appended after every row, whatever the grid held.
                resultingString.Append("<item question=\"TaxonomyVersion\" value=\"" + frmdet.Version_Number + "\" />" + "\n");
                resultingString.Append("<item question=\"TaxonomyPath\" value=\"" + frmdet.EntryPointName + "\" />" + "\n");
                resultingString.Append("<item question=\"ToolLanguage\" value=\"" + LauncherScreen.ToolLanguage + "\" />" + "\n");
                resultingString.Append("<item question=\"PackageName\" value=\"" + LauncherScreen.PackageName + "\" />" + "\n");
                resultingString.Append("<item question=\"CreateTemplate\" value=\"1\" />" + "\n");
                resultingString.Append("<item question=\"IsImport\" value=\"" + FilingInformationWin.IsImportData.ToString() + "\" />" + "\n");
                if (LauncherScreen.PackageName == "EA")
                {
                    // PeriodEndDate is written for "EA" only and goes to the file but not to the
                    // dictionary.
                    resultingString.Append("<item question=\"PeriodEndDate\" value=\""+ FilingInformationWin.EndDateFromInstanceForEA + "\" />" + "\n");
                }


                if (_UpdateDictionary)
                {
                    _ExistingValues.Add("TaxonomyVersion", frmdet.Version_Number);
                    _ExistingValues.Add("TaxonomyPath", frmdet.EntryPointName);
                    _ExistingValues.Add("ToolLanguage", LauncherScreen.ToolLanguage);
                    _ExistingValues.Add("PackageName", LauncherScreen.PackageName);
                    _ExistingValues.Add("CreateTemplate", "1");
                    _ExistingValues.Add("IsImport",FilingInformationWin.IsImportData.ToString() );
                }
                resultingString.Append("</FilingInformation>" + "\n");
                resultingString.Append("</FilingInfo>");
            }
            catch (System.Exception e)
            {
                throw e;
            }
            return resultingString;
        }

        //To Get the ComboBox Cell with the Options of the Question
        private static DataGridViewCell GetComboDatasource(FilingInformationElement questObj)
        {
            DataGridViewComboBoxCell ddlCol = new DataGridViewComboBoxCell();
            // The combo lists the element's choices directly.
            ddlCol.DataSource = questObj.ElementValue;
            // Drop-down width stays 250 pixels unless an entry is longer than 50 characters, in
            // which case that entry sets it to five pixels per character; e.g. a single
            // 70-character choice gives 350.
            int MaxWidth = 250;
            foreach (var j in questObj.ElementValue)
            {
                if (j.Length * 5 > 250)
                    MaxWidth = j.Length * 5;
            }
            ddlCol.FlatStyle = FlatStyle.Flat;
            ddlCol.DropDownWidth = MaxWidth;
            ddlCol.MaxDropDownItems = 10;
            return ddlCol;
        }

        //To get the Calendar Cell in the Row
        private static DataGridViewCell SetDatePickerCell()
        {
            // Date rows use a calendar cell instead of the column's default cell.
            CalendarCell datePickerCell = new CalendarCell();
            return datePickerCell;
        }

        /// Method to Get the DataRow from Key ElementID
        public static DataGridViewRow GetDatagridRow(DataGridView dgFiingInformation, string KeyElementID)
        {
            // Linear search returning the first row whose tagged element id matches; untagged rows
            // are skipped and null is returned when nothing matches.
            foreach (DataGridViewRow row in dgFiingInformation.Rows)
            {
                if (row.Tag != null)
                {
                    FilingInformationElement _Val1 = row.Tag as FilingInformationElement;
                    if (_Val1 != null)
                    {
                        if (_Val1.ElementId == KeyElementID)
                        {
                            return row;
                        }
                    }
                }
            }
            return null;
        }

        private static string GetElementValueAsReportingStandard(string schemaFilePath)
        {
            // The schema file name without extension is checked for "-mpers" below.
            string _FileName =Path.GetFileNameWithoutExtension(schemaFilePath);
            String _ElValue = string.Empty;
            string elID = Constant.NatureOfReportElementID;
            // The configured id is either a single element id, returned as is, or a
            // comma-separated list of "standard:elementId" pairs.
            if (elID.Contains(","))
            {
                List<string> list = elID.Split(',').ToList();
                string _ReportingStandard = string.Empty;
                // The standard is chosen in order: package "EA", then a "-mpers" file name, then
                // package "FS1965", otherwise "MFRS".
                if (LauncherScreen.PackageName == "EA")
                {
                    _ReportingStandard = "EA";
                }
                else
                {
                    if (_FileName.Contains("-mpers"))
                    {
                    _ReportingStandard = "MPERS";
                    }
                    else if (LauncherScreen.PackageName == "FS1965")
                    {
                        _ReportingStandard = "FS1965";
                    }
                    else
                    {
                    _ReportingStandard = "MFRS";
                    }
                }
                if (list != null && list.Count > 0)
                {
                    foreach (string l in list)
                    {
                        // The first pair whose prefix equals the chosen standard wins; e.g.
                        // "MFRS:x_a,MPERS:x_b" with a "-mpers" schema gives "x_b", and no match
                        // leaves an empty string.
                        if (!string.IsNullOrEmpty(l) && l.Split(':')[0] == _ReportingStandard)
                        {
                            _ElValue = l.Split(':')[1];
                            break;
                        }
                    }
                }
            }
            else
            {
                _ElValue = elID;
            }
            return _ElValue;
        }
    }
}
