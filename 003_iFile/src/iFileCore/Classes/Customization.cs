/*
 * Defines plain settings holders for sheet customizations, parses a compact filter string into
 * nested filter criteria, and loads an audit web service map from XML into a shared static list.
 * The holder classes are property bags with no validation, and only CustomSheetDetails sets
 * anything in a constructor. FilterCriteria.GetFilterList returns OR groups of AND criteria, the
 * same nested shape that CustomSheetDetails.ParentFilterCriteria holds. AuditWebserviceMap must be
 * filled by one of its two Read methods before GetWebserviceMapForUri is called, because lookups
 * search the static list those methods replace.
 */
using Excel = Microsoft.Office.Tools.Excel;
using Microsoft.Office.Tools.Excel;
using System.Windows.Forms;
using System.Xml.Linq;
using System.Text.RegularExpressions;
using TaxonomyLoader;
using System.Collections.Generic;
using FilingInformation;
using System;
using System.Data;
using System.IO;

namespace iFile.iFileCore.Classes
{
    /// <summary>
    /// Holds column-wise web service settings as independent get/set properties; nothing checks
    /// them, and ColNameList stays null until assigned.
    /// </summary>
    public class WebserviceCustomization
    {
        private string sheetName;

        public string SheetName
        {
            get { return sheetName; }
            set { sheetName = value; }
        }

        private string layoutName;

        public string LayoutName
        {
            get { return layoutName; }
            set { layoutName = value; }
        }

        private List<string> colNameList;

        public List<string> ColNameList
        {
            get { return colNameList; }
            set { colNameList = value; }
        }

        private string webServiceUri;

        public string WebServiceUri
        {
            get { return webServiceUri; }
            set { webServiceUri = value; }
        }

        private string _parameterCol;

        public string parameterCol
        {
            get { return _parameterCol; }
            set { _parameterCol = value; }
        }


    }

    /// <summary>
    /// Row-wise counterpart of WebserviceCustomization, keyed by row numbers kept as strings rather
    /// than column names; RowNoList stays null until assigned.
    /// </summary>
    public class WebserviceCustomizationRowWise
    {
        private string sheetName;

        public string SheetName
        {
            get { return sheetName; }
            set { sheetName = value; }
        }

        private string layoutName;

        public string LayoutName
        {
            get { return layoutName; }
            set { layoutName = value; }
        }

        private List<string> rowNoList;

        public List<string> RowNoList
        {
            get { return rowNoList; }
            set { rowNoList = value; }
        }

        private string webServiceUri;

        public string WebServiceUri
        {
            get { return webServiceUri; }
            set { webServiceUri = value; }
        }

        private string _parameterRowNo;

        public string parameterRowNo
        {
            get { return _parameterRowNo; }
            set { _parameterRowNo = value; }
        }
    }



    /// <summary>
    /// Pairs a source and destination column within one layout and sheet; all four values start
    /// null.
    /// </summary>
    public class CopyColumnDetails
    {
        private string layoutName;
        private string sheetName;
        private string srcColName;
        private string destColName;

        public string LayoutName
        {
            get { return layoutName; }
            set { layoutName = value; }
        }

        public string SheetName
        {
            get { return sheetName; }
            set { sheetName = value; }
        }

        public string SrcColName
        {
            get { return srcColName; }
            set { srcColName = value; }
        }

        public string DestColName
        {
            get { return destColName; }
            set { destColName = value; }
        }
    }

    /// <summary>
    /// Describes a sheet tied to a parent layout and sheet through column names, parent filters and
    /// parent-child mappings.
    /// </summary>
    public class CustomSheetDetails
    {
        private string layoutName;
        private string parentLayountName;
        private string sheetName;
        private string parentSheetName;
        private string typedColName;
        private string parentTypedColName;
        private List<string> parentDependentColName;
        private List<string> dependentColName;
        private string typedValueColName;
        private string typedValueParentColName;
        private bool autoIncrementSerial;
        private List<List<FilterCriteria>> parentFilterCriteria;
        private List<AdditionalValueParentChildColNames> parentChildMapping;
        private List<string> displayCols;

        public string LayoutName
        {
            get { return layoutName; }
            set { layoutName = value; }
        }

        public string ParentLayountName
        {
            get { return parentLayountName; }
            set { parentLayountName = value; }
        }

        public string SheetName
        {
            get { return sheetName; }
            set { sheetName = value; }
        }

        public string ParentSheetName
        {
            get { return parentSheetName; }
            set { parentSheetName = value; }
        }

        public string TypedColName
        {
            get { return typedColName; }
            set { typedColName = value; }
        }

        public string ParentTypedColName
        {
            get { return parentTypedColName; }
            set { parentTypedColName = value; }
        }

        public List<string> ParentDependentColName
        {
            get { return parentDependentColName; }
            set { parentDependentColName = value; }
        }

        public List<string> DependentColName
        {
            get { return dependentColName; }
            set { dependentColName = value; }
        }

        public string TypedValueColName
        {
            get { return typedValueColName; }
            set { typedValueColName = value; }
        }

        public string TypedValueParentColName
        {
            get { return typedValueParentColName; }
            set { typedValueParentColName = value; }
        }

        public bool AutoIncrementSerial
        {
            get { return autoIncrementSerial; }
            set { autoIncrementSerial = value; }
        }

        /// <summary>
        /// List which contains sub-list of different filter critirias
        /// Inner List contains columns in which different values should be matched
        /// Outer list is OR condition of Inner lists
        /// </summary>
        public List<List<FilterCriteria>> ParentFilterCriteria
        {
            get { return parentFilterCriteria; }
            set { parentFilterCriteria = value; }
        }

        public List<AdditionalValueParentChildColNames> listParentChildMapping
        {
            get { return parentChildMapping; }
            set { parentChildMapping = value; }
        }

        public List<string> DisplayCols
        {
            get { return displayCols; }
            set { displayCols = value; }
        }

        /// <summary>
        /// Creates every list-typed member as an empty list, so callers can Add without null
        /// checks; the string members stay null and AutoIncrementSerial stays false.
        /// </summary>
        public CustomSheetDetails()
        {
            this.ParentFilterCriteria = new List<List<FilterCriteria>>();
            this.ParentDependentColName = new List<string>();
            this.DependentColName = new List<string>();
            this.listParentChildMapping = new List<AdditionalValueParentChildColNames>();
            this.DisplayCols = new List<string>();
        }
    }

    /// <summary>
    /// Wraps a single string so it can be stored as an entry of
    /// CustomSheetDetails.listParentChildMapping.
    /// </summary>
    public class AdditionalValueParentChildColNames
    {
        private string additionalParentChildColNames;

        public string AdditionalParentChildColNames
        {
            get { return additionalParentChildColNames; }
            set { additionalParentChildColNames = value; }
        }
    }

    /// <summary>
    /// One AND term: the named column must match one of FilterValues, as described on
    /// ParentFilterCriteria.
    /// </summary>
    public class FilterCriteria
    {
        private string colName;
        private List<string> filterValues;

        public string ColName
        {
            get { return colName; }
            set { colName = value; }
        }

        public List<string> FilterValues
        {
            get { return filterValues; }
            set { filterValues = value; }
        }

        /// <summary>
        /// Parses the format "col::v1::v2;;col2::v3|col::v4", where '|' separates OR groups, ";;"
        /// separates AND criteria and "::" separates a column name from its values. That example
        /// gives two groups: [col {v1,v2}, col2 {v3}] and [col {v4}].
        /// </summary>
        public static List<List<FilterCriteria>> GetFilterList(string fil)
        {
            TaxonomyManaging cusTm = new TaxonomyManaging();
            List<List<FilterCriteria>> filterOR = new List<List<FilterCriteria>>();

            // A null or empty input returns an empty outer list, never null.
            if (!string.IsNullOrEmpty(fil))
            {
                // A leading, trailing or doubled '|' yields an empty segment, which still becomes
                // a group holding one criterion with an empty column name.
                string[] splterOR = fil.Split('|');
                foreach (string filterString in splterOR)
                {
                    List<FilterCriteria> filterAND = new List<FilterCriteria>();

                    // The ";;" and "::" patterns hold no regex metacharacters, so Regex.Split here
                    // splits on the literal text.
                    string[] splterAND = System.Text.RegularExpressions.Regex.Split(filterString, ";;");
                    foreach (string criteria in splterAND)
                    {
                        FilterCriteria newFilter = new FilterCriteria();
                        newFilter.FilterValues = new List<string>();

                        string[] splitter = System.Text.RegularExpressions.Regex.Split(criteria, "::");
                        for (int i = 0; i < splitter.Length; i++)
                        {
                            // The first piece is always the column name; a criterion without "::"
                            // gets that name and an empty FilterValues list.
                            if (i == 0)
                                newFilter.ColName = splitter[i];
                            else
                                newFilter.FilterValues.Add(splitter[i]);
                        }
                        filterAND.Add(newFilter);
                    }
                    filterOR.Add(filterAND);
                }
            }

            return filterOR;
        }
    }

    /// <summary>
    /// Maps a service element to column header names for one audit service URI, with a flag read
    /// from the map's Parent attribute.
    /// </summary>
    class AuditWebserviceMap
    {
        private string serviceEl;
        private string colHdrEl;
        private string colHdrElBM;
        private string serviceUrl;
        private bool isParent;

        public string ServiceEl
        {
            get { return serviceEl; }
            set { serviceEl = value; }
        }

        public string ColHdrEl
        {
            get { return colHdrEl; }
            set { colHdrEl = value; }
        }

        public string ColHdrElBM
        {
            get { return colHdrElBM; }
            set { colHdrElBM = value; }
        }

        public string ServiceUrl
        {
            get { return serviceUrl; }
            set { serviceUrl = value; }
        }

        public bool Parent
        {
            get { return isParent; }
            set { isParent = value; }
        }

        /// <summary>
        /// Null until a Read method runs; each Read call swaps in a fresh list, so entries from an
        /// earlier read never carry over.
        /// </summary>
        static List<AuditWebserviceMap> wsMapList = null;

        /// <summary>
        /// Loads entries from WebserviceMap.xml under CommonDir, choosing the service block by
        /// package name.
        /// </summary>
        public static void ReadAuditWebserviceMap()
        {
            // Replaced before the file check, so a missing file leaves an empty list rather than
            // null, and later lookups return an empty list.
            wsMapList = new List<AuditWebserviceMap>();

            string wsMapFile = Constant.CommonDir + "\\WebserviceMap.xml";

            if (File.Exists(wsMapFile))
            {
                XDocument wsMapDoc = XDocument.Load(wsMapFile);

                string auditServiceName = "AuditService";

                // Package "FS" reads the AuditServiceFS2016 block; every other package reads
                // AuditService.
                if (CommonData._PackageName == "FS")
                    auditServiceName = "AuditServiceFS2016";

                // Every matching root child is read, so entries from several blocks with the same
                // name are combined.
                foreach (XElement auditWsEl in wsMapDoc.Root.Elements(auditServiceName))
                {
                    foreach (XElement wsEl in auditWsEl.Elements("Element"))
                    {
                        // Each Element child becomes one entry whose ServiceUrl comes from the
                        // enclosing block's Uri attribute. A missing attribute makes .Value throw
                        // NullReferenceException, and a Parent value other than True or False (in
                        // any letter case) makes Convert.ToBoolean throw FormatException, leaving
                        // the list only partly filled.
                        wsMapList.Add(new AuditWebserviceMap()
                        {
                            ServiceEl = wsEl.Attribute("ServiceEl").Value,
                            ColHdrEl = wsEl.Attribute("ColHdr").Value,
                            ColHdrElBM = wsEl.Attribute("ColHdrBM").Value,
                            ServiceUrl = auditWsEl.Attribute("Uri").Value,
                            Parent = Convert.ToBoolean(wsEl.Attribute("Parent").Value)
                        });
                    }
                }

            }
        }

        /// <summary>
        /// Same loading steps as ReadAuditWebserviceMap, with the service block chosen from both
        /// the package name and the filing's submission type.
        /// </summary>
        public static void ReadAuditWebserviceMap1965()
        {
            wsMapList = new List<AuditWebserviceMap>();

            string wsMapFile = Constant.CommonDir + "\\WebserviceMap.xml";

            if (File.Exists(wsMapFile))
            {
                XDocument wsMapDoc = XDocument.Load(wsMapFile);

                string auditServiceName = "AuditService1965";
                // The submission type is read on every call, but it only matters for the FS1965
                // package.
                string submissionType = FilingInformationElementData.GetValue(FilingInfoConstant.TypeOFsubmmission1965ID);
                // Only package FS1965 with submission type FS-BNM-1965 reads
                // AuditServiceFS_BNM1965; all other combinations keep AuditService1965.
                if (CommonData._PackageName == "FS1965")
                {
                    if (submissionType == "FS-BNM-1965")
                        auditServiceName = "AuditServiceFS_BNM1965";
                }
                foreach (XElement auditWsEl in wsMapDoc.Root.Elements(auditServiceName))
                {
                    foreach (XElement wsEl in auditWsEl.Elements("Element"))
                    {
                        wsMapList.Add(new AuditWebserviceMap()
                        {
                            ServiceEl = wsEl.Attribute("ServiceEl").Value,
                            ColHdrEl = wsEl.Attribute("ColHdr").Value,
                            ColHdrElBM = wsEl.Attribute("ColHdrBM").Value,
                            ServiceUrl = auditWsEl.Attribute("Uri").Value,
                            Parent = Convert.ToBoolean(wsEl.Attribute("Parent").Value)
                        });
                    }
                }

            }
        }

        /// <summary>
        /// Returns the entries whose ServiceUrl occurs anywhere inside the given uri, so a uri with
        /// extra path or query text still matches its base service URL.
        /// </summary>
        public static List<AuditWebserviceMap> GetWebserviceMapForUri(string uri)
        {
            // Null is returned only when neither Read method has run yet; callers must tell this
            // case apart from an empty result.
            if (wsMapList == null)
            {
                return null;
            }

            // FindAll returns a new list, so changing the result does not affect the shared map; a
            // null uri throws here.
            return wsMapList.FindAll(p => uri.Contains(p.ServiceUrl));
        }
    }
}
