/*
 * Loads scope-filter rules for one package from ScopeFilter.xml and uses them to work out which
 * values each form element may take, given the values currently entered. LoadScopeFilter must run
 * first: it rebuilds every static list here, along with the static lists on VersionRowLink,
 * MatchPattern, CompareValue and DateRowLink. Until it runs, _SCOPEFILTER is null and
 * CalculateElementDropdown fails on its first loop. CalculateElementDropdown takes parallel lists
 * of element IDs and current values and rebuilds the allowed-value, lock, unlock, message and
 * label results. It hands the rule matching to the recursive CheckAndSetElementList, then blanks
 * any value that is no longer allowed, writing back into the caller's value list.
 */
using System;
using System.Security.AccessControl;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using ICSharpCode.SharpZipLib.Zip;
using System.Windows.Forms;
using System.Configuration;
using System.Xml.Linq;
using TaxonomyLoader;

namespace FilingInformation
{
    public class ScopeFilterMgmt
    {
        /// <summary>
        /// Maps an element ID to the values its dropdown may offer. CalculateElementDropdown
        /// rebuilds this on every call.
        /// </summary>
        public static Dictionary<string, List<String>> _ELEMENTLIST = null;
        /// <summary>
        /// Maps an element ID to the label text taken from the taxonomy for a MapRow, so the first
        /// mapping found for an ID is the one kept.
        /// </summary>
        public static Dictionary<string, string> _LABELLIST = null;
        public static List<MessageRow> _MESSAGELIST = null;
        public static List<string> _LOCKELEMENTLIST = null;
        public static List<string> _UNLOCKELEMENTLIST = null;
        public static List<ScopeFilter> _SCOPEFILTER = null;
        public static List<dropDownRow> _DROPDOWNLIST = null;

        /// <summary>
        /// Holds the pipe-separated values of each ConstantValues entry, keyed by element ID. A
        /// repeated ElID makes Dictionary.Add throw, which aborts the load.
        /// </summary>
        public static Dictionary<string, List<string>> _FILTERLIST = null;
        public static List<string> _OPTIONALROWS = null;
        public static List<string> _SCOPINGQUESTIONS = null;
        /// <summary>
        /// Method to load FilterData into class
        /// </summary>
        public static void LoadScopeFilter(string pkgName)
        {
            // All collections are replaced before anything is read, so results from a previous
            // package never survive a reload, even when the file turns out to be missing.
            try
            {
                _ELEMENTLIST = new Dictionary<string, List<string>>();
                _LOCKELEMENTLIST = new List<string>();
                _UNLOCKELEMENTLIST = new List<string>();
                _MESSAGELIST = new List<MessageRow>();
                _DROPDOWNLIST = new List<dropDownRow>();
                _FILTERLIST = new Dictionary<string, List<string>>();
                _OPTIONALROWS = new List<string>();
                _SCOPINGQUESTIONS = new List<string>();
                _SCOPEFILTER = new List<ScopeFilter>();
                VersionRowLink.VersionRowLinks = new List<VersionRowLink>();
                MatchPattern._MatchPattern = new List<MatchPattern>();
                CompareValue._CompareValue = new List<CompareValue>();
                DateRowLink.Curr_DateRow = null;
                DateRowLink.Prev_DateRow = null;

                // With no file, the method returns and leaves every list empty rather than null,
                // so callers can still loop over them.
                if (!File.Exists(Path.Combine(Constant.CommonDir, "ScopeFilter.xml"))) return;

                TaxonomyManaging _taxonomyMgmt = new TaxonomyManaging();
                XDocument xml = XDocument.Load(Path.Combine(Constant.CommonDir, "ScopeFilter.xml"));
                List<string> valueFilter = null;
                // Several ScopeFilter blocks can apply to the same package, and their entries
                // accumulate in the same lists.
                foreach (XElement element in xml.Root.Elements("ScopeFilter"))
                {
                    // A block with no PackageName attribute applies to every package; a block that
                    // has one is used only when it equals pkgName exactly.
                    if (element.Attribute("PackageName") != null)
                    {
                        if (element.Attribute("PackageName").Value != pkgName) continue;
                    }

                    foreach (XElement row in element.Elements("OptionalRow"))
                    {
                        var var = row;
                        _OPTIONALROWS.Add(var.Attribute("ElID").Value);
                    }

                    foreach (XElement row in element.Elements("ScopingQuestion"))
                    {
                        var var = row;
                        _SCOPINGQUESTIONS.Add(var.Attribute("ElID").Value);
                    }

                    foreach (XElement row in element.Elements("ConstantValues"))
                    {
                        var var = row;
                        var val = var.Attribute("Val").Value;
                        // A value such as "A|B" becomes the list ["A","B"]. A lone value gives a
                        // one-item list, and an empty attribute gives a list holding one empty
                        // string.
                        valueFilter = val.Split('|').ToList<string>();
                        _FILTERLIST.Add(var.Attribute("ElID").Value, valueFilter);
                    }

                    foreach (XElement row in element.Elements("DropdownRow"))
                    {
                        var var = row;
                        dropDownRow drw = new dropDownRow();
                        drw.ElID = var.Attribute("ElID").Value;
                        // Only these two element IDs get " v" plus the AppVersion setting appended
                        // to both default values. Every other dropdown row keeps the defaults as
                        // written.
                        if (drw.ElID == "ssmt-dei_NameAndVersionOfSoftwareUsedToGenerateXBRLFile" || drw.ElID == "ssmt-dei-1965_NameAndVersionOfSoftwareUsedToGenerateXBRLFile")
                        {
                            drw.DefaultvalueAr = var.Attribute("DefaultValueAr").Value + " v" + ConfigurationSettings.AppSettings["AppVersion"];
                            drw.DefaultvalueEn = var.Attribute("DefaultValueEn").Value + " v" + ConfigurationSettings.AppSettings["AppVersion"];
                        }
                        else
                        {
                            drw.DefaultvalueAr = var.Attribute("DefaultValueAr").Value;
                            drw.DefaultvalueEn = var.Attribute("DefaultValueEn").Value;
                        }
                        // Convert.ToBoolean accepts "true" or "false" in any letter case and
                        // throws FormatException for any other text.
                        drw.isFixed = Convert.ToBoolean(var.Attribute("isFixed").Value);
                        _DROPDOWNLIST.Add(drw);
                    }

                    List<string> valFilter = null;
                    foreach (XElement row in element.Elements("Row"))
                    {
                        var var = row;
                        ScopeFilter fw = new ScopeFilter();
                        // The ElID and Val attributes are required here; reading Value on a
                        // missing attribute throws NullReferenceException, which fails the whole
                        // load.
                        fw.ElID = var.Attribute("ElID").Value;
                        var value = var.Attribute("Val").Value;
                        valFilter = value.Split('|').ToList<string>();
                        fw.Val = valFilter;
                        // ElID1 to ElID3 are optional extra conditions, and each one present needs
                        // its matching Val attribute. CheckAndSetElementList tests them level by
                        // level: ElID first, then ElID1, ElID2 and ElID3.
                        if (var.Attribute("ElID1") != null)
                        {
                            fw.ElID1 = var.Attribute("ElID1").Value;
                            var value1 = var.Attribute("Val1").Value;
                            valFilter = value1.Split('|').ToList<string>();
                            fw.Val1 = valFilter;
                        }
                        if (var.Attribute("ElID2") != null)
                        {
                            fw.ElID2 = var.Attribute("ElID2").Value;
                            var value2 = var.Attribute("Val2").Value;
                            valFilter = value2.Split('|').ToList<string>();
                            fw.Val2 = valFilter;
                        }
                        if (var.Attribute("ElID3") != null)
                        {
                            fw.ElID3 = var.Attribute("ElID3").Value;
                            var value3 = var.Attribute("Val3").Value;
                            valFilter = value3.Split('|').ToList<string>();
                            fw.Val3 = valFilter;
                        }

                        // Every action list starts out empty rather than null, so later loops can
                        // run over a rule that has no children of a given kind.
                        fw.FilterRow = new List<ScopeFilter>();
                        fw.ConditionalMandatoryRow = new List<ScopeFilter>();
                        fw.UnlockRow = new List<ScopeFilter>();
                        fw.LockRow = new List<ScopeFilter>();
                        fw.MapRows = new List<MapRow>();
                        // Each child element becomes a ScopeFilter whose kind comes from its local
                        // name. Every child must carry ElID, while Val is optional and stays null
                        // when absent. Children with a name not tested below are read but then
                        // dropped.
                        foreach (XElement rows in var.Elements())
                        {
                            ScopeFilter f = new ScopeFilter();
                            f.ElID = rows.Attribute("ElID").Value;
                            if (rows.Attribute("Val") != null)
                            {
                                var value1 = rows.Attribute("Val").Value;
                                valFilter = value1.Split('|').ToList<string>();
                                f.Val = valFilter;
                            }
                            if (rows.Attribute("Message") != null)
                                f.MessageInfo = LngLbl.Get(rows.Attribute("Message").Value, LauncherScreen.ToolLanguage);
                            // This FilterRow test stands on its own, so a FilterRow child also
                            // passes through the else-if chain below. None of those names match,
                            // so the child is added only once.
                            if (rows.Name.LocalName == "FilterRow")
                            {
                                fw.FilterRow.Add(f);
                            }
                            if (rows.Name.LocalName == "ConditionalMandatoryRow")
                            {
                                fw.ConditionalMandatoryRow.Add(f);
                            }
                            else if (rows.Name.LocalName == "UnlockRow")
                            {
                                fw.UnlockRow.Add(f);
                            }
                            else if (rows.Name.LocalName == "LockRow")
                            {
                                fw.LockRow.Add(f);
                            }
                            else if (rows.Name.LocalName == "MapRow")
                            {
                                // A MapRow needs the ElID, OrigElID and PrefLblRole attributes.
                                // OrigElID names the taxonomy element that supplies the labels and
                                // enumeration values for ElID.
                                fw.MapRows.Add(new MapRow
                                {
                                    ElID = rows.Attribute("ElID").Value,
                                    Orig_ElID = rows.Attribute("OrigElID").Value,
                                    PrefLblRole = rows.Attribute("PrefLblRole").Value
                                });
                            }
                        }


                        _SCOPEFILTER.Add(fw);
                    }

                    // Each link says that when the parent element's value is blanked, the
                    // dependent element's value must be blanked too. CalculateElementDropdown does
                    // this.
                    foreach (XElement row in element.Elements("VersionCheckRow"))

                    {
                        var var = row;
                        VersionRowLink _links = new VersionRowLink();
                        _links.parentElID = var.Attribute("ParentElID").Value;
                        _links.parentKey = var.Attribute("ParentKey").Value;
                        _links.dependentElID = var.Attribute("DependElID").Value;
                        _links.dependentKey = var.Attribute("DependKey").Value;
                        VersionRowLink.VersionRowLinks.Add(_links);
                    }
                    // Each CurrentDateRow replaces Curr_DateRow with a new object, so when several
                    // are present the last one wins. A later matching block also drops any
                    // AnnualReturnDate set by an earlier block.
                    foreach (XElement row in element.Elements("CurrentDateRow"))

                    {
                        var var = row;
                        DateRowLink.Curr_DateRow = new DateRowLink();
                        DateRowLink.Curr_DateRow.StartDateElID = var.Attribute("StartDateElID").Value;
                        DateRowLink.Curr_DateRow.FrequencyElID = var.Attribute("FrequencyElID").Value;
                        DateRowLink.Curr_DateRow.EndDateElID = var.Attribute("EndDateElID").Value;
                    }
                    foreach (XElement row in element.Elements("AnnulReturnDateRow"))

                    {
                        var var = row;
                        // This creates Curr_DateRow only when none exists yet, so the start,
                        // frequency and end IDs read from CurrentDateRow are kept.
                        if (DateRowLink.Curr_DateRow == null) DateRowLink.Curr_DateRow = new DateRowLink();
                        DateRowLink.Curr_DateRow.AnnualReturnDate = var.Attribute("ElID").Value;
                    }
                    // Prev_DateRow is likewise replaced by the last PreviousDateRow read, and
                    // stays null when there is none.
                    foreach (XElement row in element.Elements("PreviousDateRow"))

                    {
                        var var = row;
                        DateRowLink.Prev_DateRow = new DateRowLink();
                        DateRowLink.Prev_DateRow.StartDateElID = var.Attribute("StartDateElID").Value;
                        DateRowLink.Prev_DateRow.FrequencyElID = var.Attribute("FrequencyElID").Value;
                        DateRowLink.Prev_DateRow.EndDateElID = var.Attribute("EndDateElID").Value;
                    }
                    foreach (XElement row in element.Elements("MatchPattern"))

                    {
                        var var = row;
                        MatchPattern _links = new MatchPattern();
                        _links.elID = var.Attribute("ElID").Value;
                        _links.Pattern = var.Attribute("Pattern").Value;
                        _links.AsciKeyCharsAllowed = new List<int>();
                        // KeyCharsAllowed is a comma list of single numbers or inclusive ranges.
                        // For example, "5,10-12" gives [5,10,11,12]. A range whose start is above
                        // its end adds nothing, and text that is not a number throws
                        // FormatException.
                        if (var.Attribute("KeyCharsAllowed") != null && !string.IsNullOrEmpty(var.Attribute("KeyCharsAllowed").Value))
                        {
                            String[] keys = var.Attribute("KeyCharsAllowed").Value.Split(',');
                            foreach (String keyRange in keys)
                            {
                                String[] values = keyRange.Split('-');
                                if (values.Length == 1)
                                    _links.AsciKeyCharsAllowed.Add(Convert.ToInt32(values[0]));
                                else
                                {
                                    for (int i = Convert.ToInt32(values[0]); i <= Convert.ToInt32(values[1]); i++)
                                    {
                                        _links.AsciKeyCharsAllowed.Add(i);
                                    }
                                }
                            }
                        }
                        // Both attributes are optional. When they are missing, the MatchPattern
                        // keeps whatever defaults its own class gives those members.
                        if (var.Attribute("AutoCapLastChar") != null) _links.AutoCapLastChr = Convert.ToBoolean(var.Attribute("AutoCapLastChar").Value);
                        if (var.Attribute("MaxKeyLength") != null) _links.MaxKeyLengthAllowed = Convert.ToInt32(var.Attribute("MaxKeyLength").Value);
                        MatchPattern._MatchPattern.Add(_links);
                    }
                    // A CompareValue pairs two element IDs with a comparison type and format, and
                    // all four attributes are required.
                    foreach (XElement row in element.Elements("CompareValue"))
                    {
                        var var = row;
                        CompareValue _link = new CompareValue();
                        _link.elID1 = var.Attribute("ElID1").Value;
                        _link.elID2 = var.Attribute("ElID2").Value;
                        _link.Type = var.Attribute("Type").Value;
                        _link.Format = var.Attribute("Format").Value;
                        CompareValue._CompareValue.Add(_link);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure is logged and then rethrown. The lists reset at the start stay
                // partly filled with whatever was read before the error.
                ApplicationLog.WriteLog(ex);
                throw ex;

            }
        }

        /// <summary>
        /// To check values in scopeFilter and update the dropdown lists of ELements
        /// </summary>
        public static void CalculateElementDropdown(List<string> elIdList, List<string> valueList)
        {
            try
            {
                // Every element targeted by any FilterRow starts with an empty list. An element
                // whose filter is not triggered by the current values therefore ends up allowing
                // nothing, and its value is blanked below.
                _ELEMENTLIST = new Dictionary<string, List<string>>();
         
                foreach (var scope in _SCOPEFILTER)
                {
                    foreach (var row in scope.FilterRow)
                    {
                        if (!_ELEMENTLIST.ContainsKey(row.ElID))
                            _ELEMENTLIST.Add(row.ElID, new List<string>());
                    }
                  
                }
                // Lock, unlock, label and message results are rebuilt from scratch on each pass,
                // so only the rules that match the current values contribute.
                _LOCKELEMENTLIST = new List<string>();
                _UNLOCKELEMENTLIST = new List<string>();
                _LABELLIST = new Dictionary<string, string>();
                _MESSAGELIST = new List<MessageRow>();
                // The lists are passed as the current rows and values, and matching starts at the
                // first condition level (0) as a top-level call.
                CheckAndSetElementList(ref _ELEMENTLIST, _SCOPEFILTER, elIdList, valueList, 0, false);
                
                // When no matching rule produced a label, labels are loaded for every MapRow of
                // every rule. This fallback looks up the href by map.ElID and uses the default
                // label role when none is given.
                if (_LABELLIST.Count == 0)
                {
                    TaxonomyManaging _taxonomyMgmt = new TaxonomyManaging();
                    foreach (ScopeFilter f in _SCOPEFILTER)
                    {
                        if (f.MapRows != null)
                        {
                            foreach (MapRow map in f.MapRows)
                            {
                                string role = map.PrefLblRole;
                                if (string.IsNullOrEmpty(role)) role = "http://www.xbrl.org/2003/role/label";

                                if (!_LABELLIST.ContainsKey(map.ElID))
                                    _LABELLIST.Add(map.ElID, _taxonomyMgmt.GetLabelValue(_taxonomyMgmt.GetHrefById(map.ElID), role));
                            }
                        }
                    }
                }

                bool toCheckAgain = false;
                // elIdList and valueList must be the same length and line up index by index.
                // Values are blanked in place, so the caller sees the result.
                for (int i = 0; i < elIdList.Count; i++)
                {
                    if (_ELEMENTLIST.ContainsKey(elIdList[i]))
                    {
                        // A value missing from its element's allowed list is cleared. Only a
                        // non-empty value triggers another pass, because clearing it can change
                        // which rules match. An empty value that is not allowed is cleared again
                        // without setting the flag.
                        if (!_ELEMENTLIST[elIdList[i]].Contains(valueList[i]))
                        {
                            if (!String.IsNullOrEmpty(valueList[i]))
                                toCheckAgain = true;

                            valueList[i] = String.Empty;

                            //Also clear the value of the row that depends on this row
                            if (VersionRowLink.VersionRowLinks != null)
                            {
                                // Find returns only the first link whose parent is this element,
                                // so only that one dependent is blanked, and only when it appears
                                // in elIdList.
                                VersionRowLink _links = VersionRowLink.VersionRowLinks.Find(p => p.parentElID == elIdList[i]);
                                if (_links != null)
                                {

                                    int k = elIdList.IndexOf(_links.dependentElID);
                                    if (k != -1) valueList[k] = String.Empty;
                                }
                            }
                        }
                    }
                }
                // Each extra pass raises the static toCheckRec, and passes stop once it reaches 5.
                // This method increments the counter but never resets it.
                if (toCheckAgain && toCheckRec < 5) //To Avoid Repetive Rec Call when Different Combination is Applicable
                {
                    toCheckRec++;
                    CalculateElementDropdown(elIdList, valueList);
                }
            }
            catch (Exception ex)
            {
                ApplicationLog.WriteLog(ex);
                throw ex;
            }
        }


        /// <summary>
        /// Applies the rules in _SCOPEFILTER at the condition level given by checkProp (0 tests
        /// ElID/Val, 1 tests ElID1/Val1, and so on). Matching rules are passed on to the next
        /// level. The lists parameter shadows the static field, but lock, unlock, message and label
        /// results go straight into the static fields.
        /// </summary>
        private static void CheckAndSetElementList(ref Dictionary<string, List<String>> _ELEMENTLIST, List<ScopeFilter> _SCOPEFILTER, List<string> elIdList, List<string> valueList, int checkProp, bool isRecCall)
        {
            List<ScopeFilter> checkInXML;

            for (int i = 0; i < elIdList.Count; i++)
            {
                // On a top-level call every element starts at level 0. In a recursive call the
                // level stays fixed, because the rule list has already been narrowed by the
                // earlier levels.
                if (!isRecCall) checkProp = 0; // if rec call then only continue the check prop;

                checkInXML = new List<ScopeFilter>();
                if (checkProp == 0)
                    checkInXML = _SCOPEFILTER.FindAll(p => p.ElID == elIdList[i] && p.Val.Contains(valueList[i]));
                else if (checkProp == 1)
                    checkInXML = _SCOPEFILTER.FindAll(p => p.ElID1 == elIdList[i] && p.Val1.Contains(valueList[i]));
                else if (checkProp == 2)
                    checkInXML = _SCOPEFILTER.FindAll(p => p.ElID2 == elIdList[i] && p.Val2.Contains(valueList[i]));
                else if (checkProp == 3)
                    checkInXML = _SCOPEFILTER.FindAll(p => p.ElID3 == elIdList[i] && p.Val3.Contains(valueList[i]));
                if (checkInXML.Count > 0)
                {
                    List<ScopeFilter> checkoriginal = new List<ScopeFilter>();
                    // Of those, only rules with no later condition are fully satisfied at this
                    // level and can be applied. At level 3 every match is final.
                    if (checkProp == 0)
                        checkoriginal = _SCOPEFILTER.FindAll(p => p.ElID == elIdList[i] && p.Val.Contains(valueList[i]) && p.ElID1 == null && p.ElID2 == null && p.ElID3 == null);
                    else if (checkProp == 1)
                        checkoriginal = _SCOPEFILTER.FindAll(p => p.ElID1 == elIdList[i] && p.Val1.Contains(valueList[i]) && p.ElID2 == null && p.ElID3 == null);
                    else if (checkProp == 2)
                        checkoriginal = _SCOPEFILTER.FindAll(p => p.ElID2 == elIdList[i] && p.Val2.Contains(valueList[i]) && p.ElID3 == null);
                    else if (checkProp == 3)
                        checkoriginal = checkInXML;

                    // A rule is applied only when exactly one satisfied rule matches. When two
                    // satisfied rules match the same element and value, neither is applied.
                    if (checkoriginal.Count == 1)
                    {
                        if (checkoriginal[0].FilterRow != null && checkoriginal[0].FilterRow.Count > 0)
                        {
                            
                            // Allowed values from FilterRows are appended, not merged, so one
                            // element can collect values from several rules, repeats included.
                            foreach (ScopeFilter filterRow in checkoriginal[0].FilterRow)
                            {
                                ScopeFilter f = filterRow;
                                if (_ELEMENTLIST.ContainsKey(f.ElID))
                                    _ELEMENTLIST[f.ElID].AddRange(f.Val);
                                else
                                    _ELEMENTLIST.Add(f.ElID, f.Val);
                                
                                // A message is recorded together with the element and the values
                                // that trigger it.
                                if (!string.IsNullOrEmpty(f.MessageInfo))
                                {
                                    _MESSAGELIST.Add(new MessageRow { ElID = f.ElID, Val = f.Val, MessageInfo = f.MessageInfo });
                                }
                            }
                        }

                        // Lock and unlock entries are kept once each, and one element may appear
                        // in both lists.
                        if (checkoriginal[0].LockRow != null && checkoriginal[0].LockRow.Count > 0)
                        {
                            foreach (ScopeFilter lockRow in checkoriginal[0].LockRow)
                            {
                                ScopeFilter f = lockRow;
                                if (!_LOCKELEMENTLIST.Contains(f.ElID))
                                    _LOCKELEMENTLIST.Add(f.ElID);
                            }
                        }


                        if (checkoriginal[0].UnlockRow != null && checkoriginal[0].UnlockRow.Count > 0)
                        {
                            foreach (ScopeFilter unlockRow in checkoriginal[0].UnlockRow)
                            {
                                ScopeFilter f = unlockRow;
                                if (!_UNLOCKELEMENTLIST.Contains(f.ElID))
                                    _UNLOCKELEMENTLIST.Add(f.ElID);
                            }
                        }

                        
                        if (checkoriginal[0].MapRows != null && checkoriginal[0].MapRows.Count > 0)
                        {
                            TaxonomyManaging _taxonomyMgmt = new TaxonomyManaging();

                            foreach (MapRow map in checkoriginal[0].MapRows)
                            {
                                // Only the first MapRow seen for an ElID is processed. Later
                                // mappings for the same ElID are skipped.
                                if (!_LABELLIST.ContainsKey(map.ElID))
                                {
                                    // Key List Enumeration Updation
                                    if (_ELEMENTLIST.ContainsKey(map.ElID))
                                    {
                                        XsdElement _element = _taxonomyMgmt.GetXsdElementById(map.Orig_ElID);
                                        if (_element != null)
                                        {
                                            _ELEMENTLIST[map.ElID] = FilingInformationHelper.GetEnumerationValue(_element);
                                        }
                                    }
                                    //Label List Mapping
                                    string role = map.PrefLblRole;
                                    if (string.IsNullOrEmpty(role)) role = "http://www.xbrl.org/2003/role/label";
                                    // Here the label comes from OrigElID, whereas the fallback in
                                    // CalculateElementDropdown looks it up by ElID.
                                    _LABELLIST.Add(map.ElID, _taxonomyMgmt.GetLabelValue(_taxonomyMgmt.GetHrefById(map.Orig_ElID), role));
                                }
                            }
                        }
                    }
                    // Recursion narrows the search to the rules that matched. For a rule with
                    // ElID=A,Val=x and ElID1=B,Val1=y and values A=x, B=y, level 0 passes the rule
                    // on and level 1 applies it when B matches. Every element is scanned again at
                    // each level, so the order of elements in the list does not matter. When
                    // checkProp reaches 4, no branch matches and the recursion ends.
                    if (checkInXML.Count > 0)
                    {
                        CheckAndSetElementList(ref _ELEMENTLIST, checkInXML, elIdList, valueList, checkProp + 1, true);
                    }
                }
            }
        }



        /// <summary>
        /// Counts the extra passes CalculateElementDropdown makes after clearing values, and stops
        /// them once it reaches 5.
        /// </summary>
        public static int toCheckRec = 0;
    }

    /// <summary>
    /// A single rule: the value of ElID, and optionally ElID1 to ElID3, must be in the matching Val
    /// list. When they are, the child rows say which values to offer, which elements to lock or
    /// unlock, and which labels to map.
    /// </summary>
    public class ScopeFilter
    {
        public string ElID { get; set; }
        public List<string> Val { get; set; }
        public string ElID1 { get; set; }
        public List<string> Val1 { get; set; }
        public string ElID2 { get; set; }
        public List<string> Val2 { get; set; }
        public string ElID3 { get; set; }
        public List<string> Val3 { get; set; }
        /// <summary>
        /// The child lists hold ScopeFilter objects in which only ElID, Val and MessageInfo are set
        /// by the loader. For children, Val lists the values to offer and may be null.
        /// </summary>
        public List<ScopeFilter> FilterRow { get; set; }
        public List<ScopeFilter> ConditionalMandatoryRow { get; set; }
       
        public List<ScopeFilter> LockRow { get; set; }
        public List<ScopeFilter> UnlockRow { get; set; }
        public List<MapRow> MapRows { get; set; }
        public string MessageInfo { get; set; }
    }
    /// <summary>
    /// Holds the element IDs of a period's start date, frequency and end date, plus the ID of the
    /// annual return date field.
    /// </summary>
    class DateRowLink
    {
        public string AnnualReturnDate { get; set; }
        public string StartDateElID { get; set; }
        public string FrequencyElID { get; set; }
        public string EndDateElID { get; set; }

        /// <summary>
        /// The current and previous period rows. Each load resets them to null, and they stay null
        /// when the file has no matching rows.
        /// </summary>
        public static DateRowLink Curr_DateRow = null;
        public static DateRowLink Prev_DateRow = null;
    }
}
