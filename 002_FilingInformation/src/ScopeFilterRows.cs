namespace FilingInformation
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Windows.Forms;
    using System.Xml.Linq;

    /// <summary>
    /// A MapRow of ScopeFilter.xml: the grid row ElID shows the label and the choices of the
    /// taxonomy element Orig_ElID while its rule holds. The answer is saved under ElID and is
    /// found in an instance under Orig_ElID.
    /// </summary>
    public class MapRow
    {
        public string ElID { get; set; }
        public string Orig_ElID { get; set; }
        public string PrefLblRole { get; set; }

        /// <summary>
        /// The instance element that holds the answer of row elID. A mapped row whose rule
        /// condition is met by the answers read so far gives its Orig_ElID; any other row gives
        /// elID itself.
        /// </summary>
        public static string GetMapInstanceElID(string elID, Dictionary<string, string> readValues)
        {
            if (ScopeFilterMgmt._SCOPEFILTER == null)
                return elID;
            foreach (ScopeFilter rule in ScopeFilterMgmt._SCOPEFILTER)
            {
                if (rule.MapRows == null)
                    continue;
                MapRow map = rule.MapRows.Find(p => p.ElID == elID);
                if (map == null)
                    continue;
                if (readValues != null && readValues.ContainsKey(rule.ElID) && rule.Val != null && rule.Val.Contains(readValues[rule.ElID]))
                    return map.Orig_ElID;
            }
            return elID;
        }

        /// <summary>
        /// Gives back the grid's own id for an answer that carries the id of a mapped taxonomy
        /// element (Orig_ElID), unless the grid already has a row of that id.
        /// </summary>
        public static string CheckAndReSet_OrigElID_MapRow(DataGridView dg, string elID)
        {
            if (ScopeFilterMgmt._SCOPEFILTER == null)
                return elID;
            foreach (ScopeFilter rule in ScopeFilterMgmt._SCOPEFILTER)
            {
                if (rule.MapRows == null)
                    continue;
                MapRow map = rule.MapRows.Find(p => p.Orig_ElID == elID && p.ElID != elID);
                if (map != null && FilingInformationHelper.GetDatagridRow(dg, map.ElID) == null)
                    return map.ElID;
            }
            return elID;
        }
    }

    /// <summary>
    /// A VersionCheckRow of ScopeFilter.xml: when the parent row is answered parentKey, the
    /// dependent row takes dependentKey. The dependent row is locked for the user.
    /// </summary>
    public class VersionRowLink
    {
        public string parentElID { get; set; }
        public string parentKey { get; set; }
        public string dependentElID { get; set; }
        public string dependentKey { get; set; }

        public static List<VersionRowLink> VersionRowLinks = new List<VersionRowLink>();

        public static bool IsDependentElIDThenLock(string elID)
        {
            return VersionRowLinks != null && VersionRowLinks.Exists(p => p.dependentElID == elID);
        }
    }

    /// <summary>
    /// A MatchPattern of ScopeFilter.xml: the keys a text answer may be typed with, its longest
    /// length, whether its last character is put in capitals, and the pattern it must match.
    /// </summary>
    public class MatchPattern
    {
        public string elID { get; set; }
        public string Pattern { get; set; }
        public List<int> AsciKeyCharsAllowed { get; set; }
        public bool AutoCapLastChr { get; set; }
        public int MaxKeyLengthAllowed { get; set; }

        public static List<MatchPattern> _MatchPattern = new List<MatchPattern>();
    }

    /// <summary>
    /// A CompareValue of ScopeFilter.xml: the answer of elID1 must come before (Type "Less") or
    /// not after (Type "LessOrEqual") the answer of elID2; both are dates written in Format.
    /// </summary>
    public class CompareValue
    {
        public string elID1 { get; set; }
        public string elID2 { get; set; }
        public string Type { get; set; }
        public string Format { get; set; }

        public static List<CompareValue> _CompareValue = new List<CompareValue>();
    }

    /// <summary>
    /// A message shown when the row ElID is answered with one of Val.
    /// </summary>
    public class MessageRow
    {
        public string ElID { get; set; }
        public List<string> Val { get; set; }
        public string MessageInfo { get; set; }
    }

    /// <summary>
    /// A DropdownRow of ScopeFilter.xml: the answer a row starts with, in each language; a fixed
    /// one cannot be changed.
    /// </summary>
    public class dropDownRow
    {
        public string ElID { get; set; }
        public string DefaultvalueEn { get; set; }
        public string DefaultvalueAr { get; set; }
        public bool isFixed { get; set; }
    }

    /// <summary>
    /// Older taxonomy entry-point names and the names that replace them, read from
    /// SheetELRMap.xml in the common folder.
    /// </summary>
    public class SheetELRMap
    {
        public static string GetReMappedTaxonomyVersionValue(string taxonomyVersionValue)
        {
            string mapPath = Path.Combine(Constant.CommonDir, "SheetELRMap.xml");
            if (!File.Exists(mapPath))
                return taxonomyVersionValue;
            foreach (XElement map in XDocument.Load(mapPath).Root.Elements("TaxonomyVersion"))
            {
                if (map.Attribute("Old").Value == taxonomyVersionValue)
                    return map.Attribute("New").Value;
            }
            return taxonomyVersionValue;
        }
    }
}
