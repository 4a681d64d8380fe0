/*
 * Turns template data read from an Excel workbook into three XML files in the migration temp
 * folder: an XBRL instance, a label linkbase and a list of serial notes.
 * CreateFileFromTemplateData drives the run. CreateInstanceDataFromXml first resolves and loads
 * the taxonomy. It then walks every element of every extended link, building contexts, units,
 * facts and footnotes into one InstanceData, and hands that to InstanceClass.GenerateInstance. Bad
 * cells are recorded as errors and skipped rather than stopping the run. WriteLabelXml with
 * CreateLabelString, and CreateSerialToNote, then query the taxonomy for hrefs. Along the way the
 * code sets shared static state: the DataStructure paths, InstanceClass.NamespacesPrefix and the
 * error list on EditXbrlData.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.IO;
using System.Configuration;
using iFile.iFileCore.Classes;
using System.Linq;
using System.Xml.Linq;
using System.Data;
using iFile.iFileCustom.Classes;
using iFile.iFileCustom.Utility;
using System.Web;

namespace iFile.iFileCore.Classes
{
    /// <summary>
    /// Holds one TaxonomyManaging for the label methods; every other member works only on its
    /// arguments or on static state.
    /// </summary>
    class DataMigrationInstance
    {
        /// <summary>
        /// Read once per object from the DecimalPointsRounding app setting. Convert.ToInt32 turns a
        /// missing setting (null) into 0, but a non-numeric setting throws while the object is
        /// being built.
        /// </summary>
        public int RoundOffValue = Convert.ToInt32(ConfigurationManager.AppSettings["DecimalPointsRounding"]);

        /// <summary>
        /// Shared by WriteLabelXml and CreateLabelString. The instance step and the serial-note
        /// methods create their own TaxonomyManaging objects instead.
        /// </summary>
        TaxonomyLoader.TaxonomyManaging txm = new TaxonomyLoader.TaxonomyManaging();

        /// <summary>
        /// Runs the instance step first. The label and serial-note files are written only when that
        /// step returns text, so a failed taxonomy check leaves the folder untouched apart from
        /// what the message boxes report.
        /// </summary>
        public void CreateFileFromTemplateData(TemplateData templateData)
        {
            string instanceData = CreateInstanceDataFromXml(templateData);
            if (instanceData == null)
            {
                // A null result means a message box has already been shown. Nothing is written and
                // the caller gets no return value to tell it so.
                return;
            }
            // The generated string is parsed back into an XDocument before saving. Text that is
            // not well-formed XML therefore throws here instead of reaching disk, and the saved
            // file gets XDocument's own formatting.
            MemoryStream stream = new MemoryStream();
            byte[] bytes = Encoding.UTF8.GetBytes(instanceData);
            stream.Write(bytes, 0, bytes.Length);
            stream.Seek(0, SeekOrigin.Begin);
            // With the resolver set to null, no external DTD or entity is fetched while the string
            // is parsed.
            XDocument doc = XDocument.Load(new XmlTextReader(stream) { XmlResolver = null });
            doc.Save(TempFolderPath.GetMigrationFolderPath() + "Instance.xml");

            //For Labels
            string labelString = WriteLabelXml(templateData);
            // The label file exists only when CreateLabelString returned a non-empty string;
            // otherwise any Label.xml from an earlier run is left as it was.
            if (!string.IsNullOrEmpty(labelString))
            {
                stream = new MemoryStream();
                bytes = Encoding.UTF8.GetBytes(labelString);
                stream.Write(bytes, 0, bytes.Length);
                stream.Seek(0, SeekOrigin.Begin);
                doc = XDocument.Load(new XmlTextReader(stream) { XmlResolver = null });
                // Uses the same parse-and-save round trip as the instance file, so a malformed
                // linkbase string throws at this point.
                doc.Save(TempFolderPath.GetMigrationFolderPath() + "Label.xml");
            }
            //For Serial Notes
            string path = TempFolderPath.GetMigrationFolderPath() + "SerialNote.xml";
            // The true/false result is ignored here; CreateSerialToNote swallows its own failures
            // and reports them only through that value.
            CreateSerialToNote(templateData, path);
        }

        /// <summary>
        /// Returns the instance XML text, or null after a message box when the taxonomy file, its
        /// form version, the entity identifier or the taxonomy load cannot be found. Per-cell
        /// problems never return null; they go into errList and the cell is skipped.
        /// </summary>
        private string CreateInstanceDataFromXml(TemplateData templateData)
        {
            // Collects one entry per rejected or conflicting cell. Each entry links back to the
            // sheet address, element id, label and value so the edit form can point at the cell.
            List<ErrorsToDisplay> errList = new List<ErrorsToDisplay>();
            // The configured taxonomy path is written into static DataStructure state, which the
            // following steps and other classes read.
            iFile.iFileCustom.Classes.DataStructure.TaxonomySelectedFilePath = CommonData._PROJECTCONFIG.TaxonomyPath;

            // When the configured file has moved, the BaseTaxonomy folder tree is searched for a
            // file with the same name. For example, a configured path ending in entry.xsd would
            // pick the first entry.xsd found at any depth.
            if (!File.Exists(iFile.iFileCustom.Classes.DataStructure.TaxonomySelectedFilePath))
            {

                string[] files = System.IO.Directory.GetFiles(FilingInformation.Constant.BaseTaxonomy, Path.GetFileName(iFile.iFileCustom.Classes.DataStructure.TaxonomySelectedFilePath), System.IO.SearchOption.AllDirectories);
                if (files.Length > 0)
                {
                    iFile.iFileCustom.Classes.DataStructure.TaxonomySelectedFilePath = files[0];
                }
            }

            // Checked again because the recursive search can find nothing; in that case the run
            // stops with DM_02.
            if (!File.Exists(iFile.iFileCustom.Classes.DataStructure.TaxonomySelectedFilePath))
            {
                MsgBox.Show(MessageResource.DM_02, System.Windows.Forms.MessageBoxIcon.Error);
                return null;
            }

            // The version is read before the mapping below can swap the path, and is later passed
            // to LoadTaxonomyBeforeImport.
            string taxonomyVersion = GetPlaceholderValue.GetTaxonomyVersion();

            // MappedTaxonomyVersion redirects one taxonomy path to another. Only an exact,
            // case-sensitive key match on the full path applies.
            if (CommonData.MappedTaxonomyVersion != null &&
                CommonData.MappedTaxonomyVersion.Count > 0)
            {
                if (CommonData.MappedTaxonomyVersion.ContainsKey(iFile.iFileCustom.Classes.DataStructure.TaxonomySelectedFilePath))
                {
                    iFile.iFileCustom.Classes.DataStructure.TaxonomySelectedFilePath
                        =
                        CommonData.MappedTaxonomyVersion[iFile.iFileCustom.Classes.DataStructure.TaxonomySelectedFilePath];
                }
            }

            // Only the file name is kept. Both slash styles are unified first, so
            // C:/tax/v1\entry.xsd ends up as entry.xsd.
            string schemaHref = iFile.iFileCustom.Classes.DataStructure.TaxonomySelectedFilePath;

            schemaHref = schemaHref.Replace('/', '\\');
            string[] shSplitWord = schemaHref.Split('\\');
            schemaHref = shSplitWord[shSplitWord.Length - 1];

            // The file name must be known to FormVersiondetails. Its EntryPointName, not the local
            // file name, becomes the schema reference given to GenerateInstance.
            FilingInformation.FormVersiondetails formVersionDetails =
                FilingInformation.FormVersiondetails.GetFormVersionBySchemaHref(schemaHref);

            if (formVersionDetails != null)
            {
                schemaHref = formVersionDetails.EntryPointName;
            }
            else
            {
                // An unrecognised schema file ends the run with DM_01.
                MsgBox.Show(MessageResource.DM_01, System.Windows.Forms.MessageBoxIcon.Error);
                return null;
            }

            // The patch folder is named after the taxonomy file without its extension. Example:
            // ...\entry.xsd gives PatchFolder\entry and PatchFolder\entry\TableXml.xml, both
            // stored in static DataStructure fields.
            string taxFileName = Path.GetFileNameWithoutExtension(iFile.iFileCustom.Classes.DataStructure.TaxonomySelectedFilePath);

            string xmlFolderPath = FilingInformation.Constant.PatchFolder + "\\" + taxFileName;

            iFile.iFileCustom.Classes.DataStructure.TableXMLFilePath = xmlFolderPath + "\\" + "TableXml.xml";

            iFile.iFileCustom.Classes.DataStructure.XMLFolderPath = xmlFolderPath;

            // The entity identifier for every context comes from the first element anywhere in the
            // template whose id equals NewRegIDElement.
            string idv = FilingInfoConstant.NewRegIDElement;
            TemplateData.ElementInfo EntityIdentifierElementInfo = GetElementInfo(templateData, idv);

            // Without that element no context can be built, so the run stops with DM_03.
            if (EntityIdentifierElementInfo == null)
            {
                MsgBox.Show(MessageResource.DM_03, System.Windows.Forms.MessageBoxIcon.Error);
                return null;
            }
            string entityIdentifier = EntityIdentifierElementInfo.Value;


            // The taxonomy must be loaded before any of the txm lookups below. If loading fails,
            // the run stops with DM_04.
            PriorYearDataHelper pydh = new PriorYearDataHelper();
            if (!pydh.LoadTaxonomyBeforeImport("abc", taxonomyVersion, "abc"))
            {
                MsgBox.Show(MessageResource.DM_04, System.Windows.Forms.MessageBoxIcon.Error);
                return null;
            }
            // This local TaxonomyManaging serves every lookup in the rest of the method; the class
            // field is not used here.
            TaxonomyLoader.TaxonomyManaging txm = new TaxonomyLoader.TaxonomyManaging();

            // NamespacesPrefix is replaced on every run and filled with the map from txm turned
            // around: each value becomes a key pointing back to its own key. The enumeration
            // branch relies on this when it looks up a namespace to get the prefix it writes.
            // Dictionary.Add throws if two entries of the source map share a value.
            TaxonomyLoader.InstanceClass.NamespacesPrefix = new Dictionary<string, string>();

            TaxonomyLoader.InstanceClass ic = new TaxonomyLoader.InstanceClass();

            Dictionary<string, string> unPrefixedNs = txm.GetAllPrefixNamespaces();

            foreach (var ns in unPrefixedNs.Keys)
            {
                TaxonomyLoader.InstanceClass.NamespacesPrefix.Add(unPrefixedNs[ns], ns);
            }

            // Holds the prefixes of every element, dimension and domain actually used, plus the
            // namespaces of typed-dimension types. The Contains checks keep it free of duplicates,
            // and GenerateInstance receives it together with the full prefix map.
            List<string> usedNamespace = new List<string>();
            // The unit and scale lists are loaded once and searched by label for every numeric
            // cell.
            List<Unit> lstUnit = Unit.GetUnits(true, true, true, true);
            List<ScaleDetails> scaleDetils = ScaleDetails.GetScales();


            // insCtxs, insUns, insEls and insFns in this object collect contexts, units, facts and
            // footnotes; GenerateInstance serialises them.
            TaxonomyLoader.InstanceData insData = new TaxonomyLoader.InstanceData();
            // Counts every element that resolves in the taxonomy, across all links. It is used
            // only to make footnote ids unique, and it grows even for cells that are later
            // rejected.
            double elementCount = 0.0;
            foreach (TemplateData.ExtendedLink el in templateData.ExtendedLinks)
            {

                // A link with no elements has no sheet to read and is skipped.
                if (el.ElementInfos.Count == 0)
                {
                    continue;
                }
                Microsoft.Office.Interop.Excel.Worksheet sh = null;
                // The worksheet is taken from the link's first element and reused for the dropdown
                // check of every element in the link. It stays null when that element has no sheet
                // name.
                if (!string.IsNullOrEmpty(el.ElementInfos[0].SheetName))
                {
                    sh = CommonData._WORKBOOK.Sheets[el.ElementInfos[0].SheetName] as Microsoft.Office.Interop.Excel.Worksheet;
                }

                foreach (TemplateData.ElementInfo eli in el.ElementInfos)
                {
                    string nsPrefix = string.Empty;
                    // Resolves the element id to its schema declaration and namespace prefix. Ids
                    // the taxonomy does not know are skipped without an error entry.
                    TaxonomyLoader.XsdElement xe = txm.GetXsdElementById(eli.Id, ref nsPrefix);

                    if (xe == null)
                    {
                        continue;
                    }

                    if (!usedNamespace.Contains(nsPrefix))
                    {
                        usedNamespace.Add(nsPrefix);
                    }

                    string fullXsdType = xe.Type;
                    string xsdName = xe.Name;
                    elementCount += 1.0;

                    // Custom item types are mapped to their known base type, so the type branches
                    // further down compare against standard XBRL type names only.
                    if (!TaxonomyLoader.XbrlType.IsKnownXbrlType(fullXsdType))
                    {
                        fullXsdType = TaxonomyLoader.XbrlType.GetKnownBaseType(fullXsdType);
                    }

                    // A fresh context is built for every element. Equal contexts are merged later
                    // by SetID rather than here.
                    TaxonomyLoader.InstanceContext ic1 = new TaxonomyLoader.InstanceContext();
                    ic1.EntityIdentifier = entityIdentifier;
                    ic1.EntityScheme = CommonData._APPCONFIG.DefaultScheme;

                    // An instant element normally uses the context's end date. When its label role
                    // contains PeriodStartWord, it uses the day before the start date instead: a
                    // start on the 1st of a month gives the last day of the previous month.
                    if (xe.PeriodType == "instant")
                    {
                        ic1.IsInstant = true;
                        // DateTime.Parse throws on an end date it cannot read, and nothing in this
                        // method catches it.
                        ic1.InstanceDate = DateTime.Parse(eli.ContextInfo.EndDate);

                        if (eli.LabelRole != null && eli.LabelRole.ToLower().Contains(iFile.iFileCustom.Classes.Constant.CalculationSheetHelper.PeriodStartWord))
                        {
                            DateTime startDate = DateTime.MinValue;
                            if (DateTime.TryParse(eli.ContextInfo.StartDate, out startDate))
                            {
                                ic1.InstanceDate = startDate.AddDays(-1);
                            }
                        }
                    }
                    else if (xe.PeriodType == "duration")
                    {
                        // A duration element takes both period dates from the context information.
                        ic1.IsInstant = false;
                        ic1.PeriodEndDate = DateTime.Parse(eli.ContextInfo.EndDate);
                        ic1.PeriodStartDate = DateTime.Parse(eli.ContextInfo.StartDate);
                    }

                    // For configured elements both period dates are moved back exactly one year,
                    // whatever the period type. AddYears maps 29 February to 28 February.
                    if (CommonData._APPCONFIG.DurationPreviousElements.Contains(eli.Id))
                    {
                        ic1.PeriodEndDate = DateTime.Parse(eli.ContextInfo.EndDate).AddYears(-1);
                        ic1.PeriodStartDate = DateTime.Parse(eli.ContextInfo.StartDate).AddYears(-1);
                    }

                    // Set when any explicit domain member is listed in NegatedDomainMember;
                    // numeric values of such an element are multiplied by -1 further down.
                    bool isPrimary = false;
                    List<TaxonomyLoader.ExplicitMember> exMem = new List<TaxonomyLoader.ExplicitMember>();

                    // Explicit members go into scenario unless the hypercube names another context
                    // element. A null answer from the taxonomy falls back to scenario.
                    string memberWord = "scenario";

                    if (!string.IsNullOrEmpty(eli.ContextInfo.HypercubeId))
                    {
                        string cubeHref = txm.GetHrefById(eli.ContextInfo.HypercubeId);
                        memberWord = txm.GetContextElementForHypercubeByHref(cubeHref);
                        if (memberWord == null)
                        {
                            memberWord = "scenario";
                        }

                    }
                    // One unresolvable dimension or domain drops the whole element without an
                    // error entry. The one exception is the consolidated dimension: when its
                    // domain cannot be resolved, only that member is left out.
                    bool isFailed = false;
                    foreach (TemplateData.Dimension dim in eli.ContextInfo.Dimensions)
                    {
                        string dimNsPrefix = string.Empty;
                        TaxonomyLoader.XsdElement xeDim = txm.GetXsdElementById(dim.Id, ref dimNsPrefix);

                        if (xeDim == null)
                        {
                            isFailed = true;
                            break;
                        }

                        TaxonomyLoader.ExplicitMember explicitMember = new TaxonomyLoader.ExplicitMember();
                        explicitMember.Dimension = xeDim.Name;
                        explicitMember.DimensionNs = dimNsPrefix;

                        if (!usedNamespace.Contains(dimNsPrefix))
                        {
                            usedNamespace.Add(dimNsPrefix);
                        }
                        // A typed dimension carries its literal value in DomainId. An explicit
                        // dimension, or a typed one with an empty DomainId, goes to the explicit
                        // branch instead.
                        if (!string.IsNullOrEmpty(xeDim.TypedDomainRef) && !string.IsNullOrEmpty(dim.DomainId))
                        {
                            string stringValue = dim.DomainId;

                            string typeNamespace = string.Empty, typeName = string.Empty;

                            // Looks up the namespace and local name of the typed domain's type,
                            // which are written on the member as TypedDtNs and TypedDtName.
                            string typeNsPrefix = txm.GetNamespaceNameForHref(
                                xeDim.TypedDomainRef, ref typeNamespace, ref typeName);

                            string xmlSchema = string.Empty;

                            TaxonomyLoader.SimpleRestriction sr = TaxonomyLoader.XbrlType.GetSimpleRestrictionForType(typeName, typeNamespace, ref xmlSchema);
                            // Date-typed member values that parse are rewritten as yyyy-MM-dd.
                            // Unparsable text is kept as it was entered.
                            if (xmlSchema == "http://www.w3.org/2001/XMLSchema:date")
                            {
                                DateTime dateValue = DateTime.MinValue;
                                if (DateTime.TryParse(stringValue, out dateValue))
                                {
                                    stringValue = Convert.ToDateTime(dateValue).ToString("yyyy-MM-dd");
                                }
                            }

                            // Here the namespace itself, not a prefix, is added to usedNamespace.
                            if (!usedNamespace.Contains(typeNamespace))
                            {
                                usedNamespace.Add(typeNamespace);
                            }

                            explicitMember.TypedDomian = stringValue;
                            explicitMember.TypedDtName = typeName;
                            explicitMember.TypedDtNs = typeNamespace;


                        }
                        else
                        {
                            string domNsPrefix = string.Empty;
                            // Explicit dimensions resolve DomainId to a domain member element and
                            // its prefix.
                            TaxonomyLoader.XsdElement xeDom = txm.GetXsdElementById(dim.DomainId, ref domNsPrefix);

                            if (xeDom == null)
                            {
                                if (dim.Id == TaxonomyLoader.InstanceContext.ConsolidatedDimensionId)
                                {
                                    // The continue goes to the next dimension and leaves this
                                    // member out of exMem, so the context is built without the
                                    // consolidated dimension.
                                    continue;
                                }
                                isFailed = true;
                                break;
                            }

                            if (CommonData._APPCONFIG.NegatedDomainMember.Contains(xeDom.Id))
                            {
                                isPrimary = true;
                            }

                            explicitMember.Domain = xeDom.Name;
                            explicitMember.DomainNs = domNsPrefix;
                            if (!usedNamespace.Contains(domNsPrefix))
                            {
                                usedNamespace.Add(domNsPrefix);
                            }
                        }
                        // Every member of this element gets the same placement, decided once from
                        // the hypercube above.
                        explicitMember.isScenario = (memberWord == "scenario");
                        exMem.Add(explicitMember);
                    }
                    if (isFailed)
                    {
                        continue;
                    }
                    ic1.explicitMembers = exMem;

                    bool isDuplicate = false;

                    // SetID checks the new context against those collected so far and reports
                    // through isDuplicate whether an equal one exists. Only new contexts are
                    // stored, and ic1.Id becomes the fact's contextRef below.
                    ic1.SetID(insData.insCtxs, ref isDuplicate);
                    if (!isDuplicate)
                    {
                        insData.insCtxs.Add(ic1);
                    }

                    //checking for footnote
                    TaxonomyLoader.InstanceFootNote fn = null;
                    // A cell footnote gets three ids built from the element name and the running
                    // count. For example, the fifth resolved element named Revenue gives
                    // id_Revenue_5. The footnote text is wrapped in the CDATA markers.
                    if (!string.IsNullOrEmpty(eli.FootNote))
                    {
                        fn = new TaxonomyLoader.InstanceFootNote();
                        fn.Id = "id_" + xsdName + "_" + elementCount;
                        fn.FromFootnoteId = "footnotelabel_" + xsdName + "_" + elementCount;
                        fn.ToFootnoteId = "footnote_" + xsdName + "_" + elementCount;
                        fn.FootnoteText = iFile.iFileCustom.Classes.Constant.PriorYearData.CDataStart + eli.FootNote + iFile.iFileCustom.Classes.Constant.PriorYearData.CDataEnd;
                    }


                    TaxonomyLoader.InstanceElement insElement = new TaxonomyLoader.InstanceElement();
                    insElement.ElementNs = nsPrefix;
                    insElement.Element = xsdName;
                    insElement.contextRef = ic1.Id;
                    insElement.PreffereLabel = eli.Label;
                    // The address takes the form Sheet:Cell, for example BS:C12, and is copied
                    // into every error entry for this cell.
                    insElement.ExcelAddress = eli.SheetName + ":" + eli.CellNo;
                    insElement.ElementId = eli.Id;

                    string value = eli.Value;

                    string currDateTime = string.Empty;

                    insElement.PageDetails = currDateTime;

                    // Stays 1 for non-numeric types. The mismatch report below divides by it to
                    // show values as entered.
                    double scaleMultiplier = 1;

                    if (TaxonomyLoader.XbrlType.IsStringType(fullXsdType))
                    {
                        // For an enumeration, the cell text must equal one of the listed
                        // enumeration values. The entry at the same index in definedLabels is an
                        // href whose element becomes the value, written as prefix:Name through the
                        // turned-around NamespacesPrefix map.
                        if (fullXsdType == "http://xbrl.org/2014/extensible-enumerations:enumerationItemType")
                        {
                            string eHref = txm.GetHrefByPrefixName(xe.Enum_DomainPrefNs, xe.Enum_DomainName);

                            List<string> definedLabels = new List<string>();
                            List<string> enums = txm.GetExtensionEnumerationsFromDefinition(eHref, xe.Enum_LinkRole, xe.Enum_HeadUsable, ref definedLabels);

                            // IndexOf is an exact, case-sensitive match; any other text, including
                            // an empty cell, is reported as not matching the dropdown list and the
                            // cell is skipped.
                            if (enums.IndexOf(value) >= 0)
                            {
                                value = definedLabels[enums.IndexOf(value)];

                                string nsNew = string.Empty;
                                string eleName = txm.GetElementDetailByHref(value, ref nsNew).Name;

                                value = TaxonomyLoader.InstanceClass.NamespacesPrefix[nsNew] + ":" + eleName;
                                insElement.value = value;
                            }
                            else
                            {
                                ErrorsToDisplay erd = new ErrorsToDisplay();
                                erd.errorId = "XBRL Error";
                                erd.errorType = "Error";
                                erd.errorMesg = "Data entered in cell does not match the dropdown list";
                                erd.errorMesgar = LngLbl.Get("Data entered in cell does not match the dropdown list", "ms");

                                List<ErrorElementLinks> lstEleLink = new List<ErrorElementLinks>();
                                ErrorElementLinks eleLink = new ErrorElementLinks();
                                eleLink.linkelementExcelAddr = insElement.ExcelAddress;
                                eleLink.linkelementId = eli.Id;
                                eleLink.linkelementLabel = eli.Label;
                                eleLink.linkelementVal = value;

                                lstEleLink.Add(eleLink);
                                erd.lstEleLink = lstEleLink;
                                errList.Add(erd);
                                continue;
                            }
                        }
                        else if (TaxonomyLoader.XbrlType.IsNotTextBlockType(fullXsdType))
                        {
                            // Plain-text cells that are not dropdowns have HTML entities replaced.
                            // If that replacement throws, the raw cell value is kept. Dropdown
                            // cells keep their value untouched.
                            if (!CheckPrimaryElement.IsCurrentCellTextDropDown(ExtensionMethods.GetColumnFromCellAddress(eli.CellNo), ExtensionMethods.GetRowFromCellAddress(eli.CellNo), ref sh))
                            {
                                try
                                {
                                    value = eli.Value.ReplaceHtmlEntities();
                                }
                                catch { }
                            }
                            else
                            {
                                value = eli.Value;
                            }

                            // The character with code 133 is turned into three dots before the
                            // text is XML-escaped.
                            value = value.Replace(Convert.ToChar(133).ToString(), "...");
                            // CreateTextNode plus OuterXml escapes characters such as & and < so
                            // the value can be written into the instance as element text.
                            insElement.value = new XmlDocument().CreateTextNode(value).OuterXml;
                        }
                        else
                        {
                            //Data is sensitive. not to replace eq for not over-write
                            insElement.value = iFile.iFileCustom.Classes.Constant.PriorYearData.CDataStart + value + iFile.iFileCustom.Classes.Constant.PriorYearData.CDataEnd;
                        }
                    }
                    else if (fullXsdType == "http://www.xbrl.org/2003/instance:dateTimeItemType" ||
                            fullXsdType == "http://www.xbrl.org/2003/instance:dateItemType")
                    {

                        // Dates are first parsed as text in the current culture. Failing that, a
                        // number such as an Excel serial day count is converted with FromOADate,
                        // whose out-of-range exception is caught.
                        DateTime dt = DateTime.MinValue;
                        if (!DateTime.TryParse(value, out dt))
                        {
                            bool isDateValide = false;
                            double doubleDateFormat = -1;
                            if (double.TryParse(value, out doubleDateFormat))
                            {
                                try
                                {
                                    dt = DateTime.FromOADate(doubleDateFormat);
                                    isDateValide = true;
                                }
                                catch { }
                            }

                            // A value that is neither date text nor a convertible number becomes a
                            // date-format error, and the cell is skipped.
                            if (!isDateValide)
                            {
                                ErrorsToDisplay erd = new ErrorsToDisplay();
                                erd.errorId = "XBRL Error";
                                erd.errorType = "Error";
                                erd.errorMesg = "Data entered must be of type 'DATE , Format dd-MM-yyyy' only";
                                erd.errorMesgar = LngLbl.Get("Data entered must be of type 'DATE , Format dd-MM-yyyy' only", "ms");

                                List<ErrorElementLinks> lstEleLink = new List<ErrorElementLinks>();
                                ErrorElementLinks eleLink = new ErrorElementLinks();
                                eleLink.linkelementExcelAddr = insElement.ExcelAddress;
                                eleLink.linkelementId = eli.Id;
                                eleLink.linkelementLabel = eli.Label;
                                eleLink.linkelementVal = value;

                                lstEleLink.Add(eleLink);
                                erd.lstEleLink = lstEleLink;
                                errList.Add(erd);
                                continue;
                            }

                        }

                        // Both parsed and converted dates must fall within these bounds,
                        // inclusive.
                        DateTime firstDate = new DateTime(1900, 1, 1);
                        DateTime secDate = new DateTime(2050, 12, 31);

                        if (!(dt >= firstDate && dt <= secDate))
                        {
                            ErrorsToDisplay erd = new ErrorsToDisplay();
                            erd.errorId = "XBRL Error";
                            erd.errorType = "Error";
                            erd.errorMesg = "Data entered must be between  01-01-1900 and 31-12-2050 only";
                            erd.errorMesgar = LngLbl.Get("Data entered must be between  01-01-1900 and 31-12-2050 only", "ms");

                            List<ErrorElementLinks> lstEleLink = new List<ErrorElementLinks>();
                            ErrorElementLinks eleLink = new ErrorElementLinks();
                            eleLink.linkelementExcelAddr = insElement.ExcelAddress;
                            eleLink.linkelementId = eli.Id;
                            eleLink.linkelementLabel = eli.Label;
                            eleLink.linkelementVal = value;

                            lstEleLink.Add(eleLink);
                            erd.lstEleLink = lstEleLink;
                            errList.Add(erd);
                            continue;

                        }

                        // Accepted dates are always written as yyyy-MM-dd, dropping any time of
                        // day.
                        insElement.value = dt.ToString("yyyy-MM-dd");
                    }
                    else if (fullXsdType == "http://www.xbrl.org/2003/instance:booleanItemType")
                    {
                        // YES/NO and TRUE/FALSE are accepted in any letter case and written as
                        // lowercase true or false; anything else, including an empty cell, is an
                        // error.
                        if (value.ToUpper() == "NO")
                        {
                            value = "false";
                        }
                        else if (value.ToUpper() == "YES")
                        {
                            value = "true";
                        }
                        else if (value.ToUpper() == "FALSE")
                        {
                            value = "false";
                        }
                        else if (value.ToUpper() == "TRUE")
                        {
                            value = "true";
                        }
                        else
                        {
                            ErrorsToDisplay erd = new ErrorsToDisplay();
                            erd.errorId = "XBRL Error";
                            erd.errorType = "Error";
                            erd.errorMesg = "Data entered  must be of type 'YES/NO' only";
                            erd.errorMesgar = LngLbl.Get("Data entered  must be of type 'YES/NO' only", "ms");

                            List<ErrorElementLinks> lstEleLink = new List<ErrorElementLinks>();
                            ErrorElementLinks eleLink = new ErrorElementLinks();
                            eleLink.linkelementExcelAddr = insElement.ExcelAddress;
                            eleLink.linkelementId = eli.Id;
                            eleLink.linkelementLabel = eli.Label;
                            eleLink.linkelementVal = value;

                            lstEleLink.Add(eleLink);
                            erd.lstEleLink = lstEleLink;
                            errList.Add(erd);
                            continue;
                        }
                        insElement.value = (value);
                    }
                    else
                    {
                        // Numeric text is parsed with the current culture. Non-numbers and values
                        // outside plus or minus 9.99999999999999E+14 are rejected before any
                        // scaling.
                        double valueCheck = -1;
                        if (!double.TryParse(value, out valueCheck))
                        {
                            ErrorsToDisplay erd = new ErrorsToDisplay();
                            erd.errorId = "XBRL Error";
                            erd.errorType = "Error";
                            erd.errorMesg = "Data entered  must be of type 'NUMERIC' only";
                            erd.errorMesgar = LngLbl.Get("Data entered  must be of type 'NUMERIC' only", "ms");

                            List<ErrorElementLinks> lstEleLink = new List<ErrorElementLinks>();
                            ErrorElementLinks eleLink = new ErrorElementLinks();
                            eleLink.linkelementExcelAddr = insElement.ExcelAddress;
                            eleLink.linkelementId = eli.Id;
                            eleLink.linkelementLabel = eli.Label;
                            eleLink.linkelementVal = value;

                            lstEleLink.Add(eleLink);
                            erd.lstEleLink = lstEleLink;
                            errList.Add(erd);
                            continue;
                        }
                        if (valueCheck < -9.99999999999999E+14 || valueCheck > 9.99999999999999E+14)
                        {
                            ErrorsToDisplay erd = new ErrorsToDisplay();
                            erd.errorId = "XBRL Error";
                            erd.errorType = "Error";
                            erd.errorMesg = "Data entered must be a numeric value between " + (-9.99999999999999E+14).ToString("G17")
                                + " and " + (9.99999999999999E+14).ToString("G17");
                            erd.errorMesgar = LngLbl.Get("Data entered must be a numeric value between ", "ms")
                                + (-9.99999999999999E+14).ToString("G17")
                               + LngLbl.Get(" and ", "ms") + (9.99999999999999E+14).ToString("G17");

                            List<ErrorElementLinks> lstEleLink = new List<ErrorElementLinks>();
                            ErrorElementLinks eleLink = new ErrorElementLinks();
                            eleLink.linkelementExcelAddr = insElement.ExcelAddress;
                            eleLink.linkelementId = eli.Id;
                            eleLink.linkelementLabel = eli.Label;
                            eleLink.linkelementVal = value;

                            lstEleLink.Add(eleLink);
                            erd.lstEleLink = lstEleLink;
                            errList.Add(erd);
                            continue;
                        }

                        // Exponent notation such as 1.5E+10 is expanded into plain digits, so the
                        // decimals count below sees a real fractional part.
                        if (value.Contains("E"))
                        {
                            value = iFile.iFileCore.Utility.FormatDecimalToString.ToLongString(value);
                        }

                        var unit = eli.Unit;
                        string unitAlt = eli.Unit;
                        string scale = eli.Scale;

                        // Only monetary items keep the cell's own unit and scale. Shares,
                        // per-share and every other numeric type are forced to scale Actual.
                        if (fullXsdType != "http://www.xbrl.org/2003/instance:monetaryItemType")
                        {
                            if (fullXsdType == "http://www.xbrl.org/2003/instance:sharesItemType")
                            {
                                unitAlt = "SHARES";
                                scale = "Actual";
                            }
                            else if (fullXsdType == "http://www.xbrl.org/dtr/type/numeric:perShareItemType")
                            {
                                unitAlt = "PER SHARE";
                                scale = "Actual";
                            }
                            else
                            {
                                unitAlt = "PURE";
                                scale = "Actual";
                            }
                        }

                        TaxonomyLoader.InstanceUnit insunit = null;

                        if (string.IsNullOrEmpty(unitAlt))
                        {
                            unitAlt = "PURE";
                        }

                        // A per-share unit is looked up by the cell unit plus " per Share"; a cell
                        // unit USD, for example, needs a unit labelled USD per Share.
                        if (unitAlt == "PER SHARE")
                        {
                            unitAlt = unit + " per Share";
                        }

                        //Add unit
                        Unit addUnit = GetUnit(lstUnit, unitAlt);
                        // When no unit has this exact label, the fact is dropped without an error
                        // entry.
                        if (addUnit == null)
                        {
                            continue;
                        }

                        insunit = Unit.GetInstanceUnit(addUnit);

                        bool isNewUnit = true;
                        // A unit is stored once; two units count as the same only when id,
                        // measure, numerator and denominator all match.
                        foreach (TaxonomyLoader.InstanceUnit iu in insData.insUns)
                        {
                            if (iu.Id == insunit.Id &&
                                iu.Measure == insunit.Measure &&
                                iu.UnitDenominator == insunit.UnitDenominator &&
                                iu.UnitNumerator == insunit.UnitNumerator)
                            {
                                isNewUnit = false;
                                break;
                            }
                        }
                        if (isNewUnit)
                        {
                            insData.insUns.Add(insunit);
                        }

                        insElement.unitRef = insunit.Id;

                        scaleMultiplier = GetScaleMultiplier(scaleDetils, scale);

                        // The decimals value is minus the number of times the multiplier can be
                        // divided by ten while it stays at least 10, plus the fraction digits of
                        // the entered value. Example: scale 1000 gives -3, and a value of 12.5
                        // then gives -3 + 1 = -2.
                        int strInside = 0;
                        double stringInside = Math.Abs(scaleMultiplier);
                        while (((int)(stringInside / 1.0)) >= 10)
                        {
                            strInside--;
                            stringInside = stringInside / 10;
                        }

                        if (value.Contains('.'))
                        {
                            strInside = strInside + (value.Split('.')[1]).Length;
                        }

                        // Pure and share units with no net decimal places are reported as
                        // infinitely precise (INF).
                        if ((insElement.unitRef.ToUpper() == "PURE" || insElement.unitRef.ToUpper() == "SHARE")
                                    && strInside == 0)
                        {
                            insElement.decimals = "INF";
                        }
                        else
                        {
                            insElement.decimals = strInside.ToString();
                        }

                        // The value is scaled in decimal arithmetic: 12.5 at scale 1000 becomes
                        // 12500.0. Convert.ToDecimal reads the text in the current culture.
                        insElement.value = (Convert.ToDecimal(value.Trim()) * (decimal)scaleMultiplier).ToString();
                        // Negation is applied after scaling, so 12500 becomes -12500 for elements
                        // in a negated domain member.
                        if (isPrimary)
                        {
                            insElement.value = (Convert.ToDecimal(insElement.value) * new decimal(-1)).ToString();
                        }

                        if (insElement.value.Contains("E"))
                        {
                            insElement.value = iFile.iFileCore.Utility.FormatDecimalToString.ToLongString(insElement.value);
                        }

                        // The final text keeps at most fifteen fraction digits and no trailing
                        // zeros, so 12500.0 is written as 12500.
                        insElement.value = Convert.ToDecimal(insElement.value).ToString("#0.###############").TrimEnd('.');
                    }
                    // A fact that already exists for the same prefixElement and contextRef is
                    // never added twice. The value seen first is the one kept.
                    TaxonomyLoader.InstanceElement exElement = this.GetExistingElement(insData.insEls, insElement);
                    if (exElement != null)
                    {
                        // Two cells feeding one fact with different values give a single error
                        // that links both cells.
                        if (exElement.value != insElement.value)
                        {
                            ErrorsToDisplay erd = new ErrorsToDisplay();
                            erd.errorId = "XBRL Error";
                            erd.errorType = "Error";
                            erd.errorMesg = "Mismatch in value provided for same field.";
                            erd.errorMesgar = LngLbl.Get("Mismatch in value provided for same field.", "ms");

                            string dV1 = string.Empty, dV2 = string.Empty;

                            // Text blocks are shown as placeholders rather than their full text.
                            if (TaxonomyLoader.XbrlType.IsTextBlockType(fullXsdType))
                            {
                                dV1 = "[TextData 1]";
                                dV2 = "[TextData 2]";
                            }
                            else
                            {
                                // Numeric values are divided by the current cell's multiplier to
                                // show amounts as typed. For example, 12500 and 13000 at scale
                                // 1000 are shown as 12.5 and 13.
                                dV1 = insElement.value;
                                dV2 = exElement.value;
                                double dv1to2 = 0;
                                if (double.TryParse(dV1, out dv1to2))
                                {
                                    dv1to2 = dv1to2 / scaleMultiplier;
                                    dV1 = dv1to2.ToString();
                                }
                                if (double.TryParse(dV2, out dv1to2))
                                {
                                    dv1to2 = dv1to2 / scaleMultiplier;
                                    dV2 = dv1to2.ToString();
                                }

                            }

                            List<ErrorElementLinks> lstEleLink = new List<ErrorElementLinks>();
                            ErrorElementLinks eleLink = new ErrorElementLinks();
                            eleLink.linkelementExcelAddr = insElement.ExcelAddress;
                            eleLink.linkelementId = insElement.ElementId;
                            eleLink.linkelementLabel = insElement.PreffereLabel;
                            eleLink.linkelementContext = insElement.contextRef;
                            eleLink.linkelementVal = dV1;

                            lstEleLink.Add(eleLink);

                            eleLink = new ErrorElementLinks();
                            eleLink.linkelementExcelAddr = exElement.ExcelAddress;
                            eleLink.linkelementId = insElement.ElementId;
                            eleLink.linkelementLabel = exElement.PreffereLabel;
                            eleLink.linkelementContext = insElement.contextRef;
                            eleLink.linkelementVal = dV2;

                            lstEleLink.Add(eleLink);
                            erd.lstEleLink = lstEleLink;
                            errList.Add(erd);
                        }
                        else
                        {
                            // When the values agree, a new footnote is attached to the existing
                            // fact. If the fact already has one, the new text is appended to that
                            // footnote's text instead of creating a second footnote.
                            if (fn != null)
                            {
                                if (exElement.footnoteId == null)
                                {
                                    exElement.footnoteId = fn.Id;
                                    insData.insFns.Add(fn);
                                }
                                else
                                {
                                    for (int lm = 0; lm < insData.insFns.Count; lm++)
                                    {
                                        if (insData.insFns[lm].Id == exElement.footnoteId)
                                        {
                                            insData.insFns[lm].FootnoteText = insData.insFns[lm].FootnoteText + fn.FootnoteText;
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // A new fact takes its footnote id, if it has one, before it is stored.
                        if (fn != null)
                        {
                            insElement.footnoteId = fn.Id;
                            insData.insFns.Add(fn);
                        }
                        insData.insEls.Add(insElement);
                    }
                }
            }

            // The collected errors are filtered against the built instance. The result is stored
            // statically for the edit form, and the instance is generated whether or not errors
            // remain.
            ValidationWindowHelper vwh = new ValidationWindowHelper();
            List<ErrorsToDisplay> errToDisplayList = vwh.GetFinalErrorMessagesToDispayForGenuineErrors(errList, insData);
            iFile.iFileCore.UI.Forms.EditXbrlData._GenerateInstanceSwitchErrors = errToDisplayList;

            // Uses the entry point name found earlier as the schema reference, along with the full
            // prefix map and the used namespaces.
            string str = ic.GenerateInstance(insData, schemaHref, unPrefixedNs, usedNamespace, null);

            return str;
        }

        /// <summary>
        /// Searches the links and their elements in order and returns the first element with this
        /// exact id, or null when none matches.
        /// </summary>
        public static TemplateData.ElementInfo GetElementInfo(TemplateData templateData, string elementId)
        {
            foreach (var exls in templateData.ExtendedLinks)
            {
                foreach (var el in exls.ElementInfos)
                {
                    if (el.Id == elementId)
                    {
                        return el;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the first unit whose label matches exactly, including letter case; null tells
        /// the caller to skip the fact.
        /// </summary>
        private Unit GetUnit(List<Unit> units, string unit)
        {
            foreach (Unit u in units)
            {
                if (u.UnitLabel == unit)
                {
                    return u;
                }
            }
            return null;
        }

        /// <summary>
        /// A scale matches on either its ScaleLabel or its ScaleArabicLabel. An unknown or empty
        /// scale gives a multiplier of 1, so the value is used unscaled.
        /// </summary>
        private double GetScaleMultiplier(List<ScaleDetails> scales, string scale)
        {
            foreach (ScaleDetails scaleDetail in scales)
            {
                if (scaleDetail.ScaleLabel == scale)
                {
                    return Convert.ToDouble(scaleDetail.ScaleMultiplier); ;
                }
                else if (scaleDetail.ScaleArabicLabel == scale)
                {
                    return Convert.ToDouble(scaleDetail.ScaleMultiplier); ;
                }
            }
            return 1;
        }

        /// <summary>
        /// Linear search on prefixElement and contextRef; returns the stored object, so changes to
        /// it reach the collected facts.
        /// </summary>
        private TaxonomyLoader.InstanceElement GetExistingElement(List<TaxonomyLoader.InstanceElement> list, TaxonomyLoader.InstanceElement insEl)
        {
            foreach (TaxonomyLoader.InstanceElement ie in list)
            {
                if (ie.prefixElement == insEl.prefixElement && ie.contextRef == insEl.contextRef)
                {
                    return ie;
                }
            }
            return null;
        }

        /// <summary>
        /// Gathers every element with a company label whose id resolves to an href. Only the first
        /// label is kept for each pair of href and label role. A null template still reaches
        /// CreateLabelString, with an empty list.
        /// </summary>
        private string WriteLabelXml(TemplateData templateData)
        {
            List<PrimaryElement> primEles = new List<PrimaryElement>();

            string returnString = string.Empty;

            if (templateData != null && templateData.ExtendedLinks != null)
            {
                foreach (var exLink in templateData.ExtendedLinks)
                {
                    if (exLink.LabelNotes != null && exLink.LabelNotes.Elements != null)
                    {
                        foreach (var ele in exLink.LabelNotes.Elements)
                        {
                            if (!string.IsNullOrEmpty(ele.CompanyLabel))
                            {
                                string elhref = txm.GetHrefById(ele.Id);
                                if (elhref == null)
                                {
                                    continue;
                                }
                                var pe = new PrimaryElement()
                                {
                                    ElHref = elhref,
                                    LabelRole = ele.PreferredLabel,
                                    UserLabel = ele.CompanyLabel
                                };

                                // Two links carrying the same element and role keep only the label
                                // met first.
                                if (primEles.Find(p => p.ElHref == elhref && p.LabelRole == ele.PreferredLabel) == null)
                                {
                                    primEles.Add(pe);
                                }
                            }
                        }
                    }
                }
            }
            returnString = CreateLabelString(primEles);
            return returnString;
        }

        /// <summary>
        /// Each concept gets a locator, a concept-label arc and a label, all named from the concept
        /// name. Two label roles for the same concept share one locator, and each label id ends
        /// with its index.
        /// </summary>
        private string CreateLabelString(List<PrimaryElement> primEles)
        {
            // All unique label role references from the loaded taxonomy go into the linkbase,
            // whether or not a label uses them.
            var roleRefs = txm.GetAllUniqueLabelRoleRefs();

            List<TaxonomyLoader.LabelNode> maplabs = new List<TaxonomyLoader.LabelNode>();
            List<TaxonomyLoader.LabelArc> mapLabArcs = new List<TaxonomyLoader.LabelArc>();
            List<TaxonomyLoader.Locator> locList = new List<TaxonomyLoader.Locator>();
            int count = primEles.Count;
            for (int i = 0; i < count; i++)
            {
                var pe = primEles[i];

                var el = txm.GetElementDetailByHref(pe.ElHref);

                TaxonomyLoader.Locator loc = new TaxonomyLoader.Locator();
                loc.Href = pe.ElHref;
                loc.Label = el.Name;
                // Locators are unique by concept name. The second role for a concept creates an
                // arc and label but reuses the locator already stored.
                if (!locList.Exists(l => l.Label == loc.Label))
                {
                    locList.Add(loc);
                }

                // Example: two roles for Revenue at list positions 0 and 3 give labels
                // label_Revenue_0 and label_Revenue_3, both joined from the same locator.
                var arc = new TaxonomyLoader.LabelArc
                {
                    ArcRole = "http://www.xbrl.org/2003/arcrole/concept-label",
                    FromLabel = el.Name,
                    To = "label_"+el.Name + "_" + i
                };
                mapLabArcs.Add(arc);

                var ln = new TaxonomyLoader.LabelNode()
                {
                    Label = arc.To,
                    Role = pe.LabelRole,
                    Language = TaxonomyLoader.TaxonomyManaging.language,
                    Id = arc.To,
                    LabelValue = pe.UserLabel
                };

                maplabs.Add(ln);
            }
            var assembly = TaxonomyLoader.LabelLinkbase.GetLabelLinkbaseString(locList, mapLabArcs, maplabs, roleRefs);

            return assembly;
        }

        /// <summary>
        /// Writes a SerialNotes root with one ExtendedLink per link that has at least one
        /// resolvable serial note, overwriting any file at the path. Returns false for null data or
        /// when any exception is thrown while writing.
        /// </summary>
        internal bool CreateSerialToNote(TemplateData data, string path)
        {
            try
            {
                if (data == null)
                {
                    return false;
                }
                // A null encoding makes XmlTextWriter write UTF-8.
                using (XmlTextWriter writer = new XmlTextWriter(path, null))
                {
                    writer.WriteStartDocument();
                    writer.WriteStartElement("SerialNotes");
                    foreach (TemplateData.ExtendedLink exLink in data.ExtendedLinks)
                    {
                        // HasSerialNote filters out links with no name, no label notes or no
                        // usable note, so every ExtendedLink written has at least one Element
                        // child.
                        if (!HasSerialNote(exLink))
                        {
                            continue;
                        }
                        string exLinkName = HttpUtility.HtmlEncode(exLink.Name);
                        writer.WriteStartElement("ExtendedLink");
                        writer.WriteAttributeString(null, "Name", null, exLinkName);
                        foreach (TemplateData.Element ele in exLink.LabelNotes.Elements)
                        {
                            TaxonomyLoader.TaxonomyManaging txm = new TaxonomyLoader.TaxonomyManaging();

                            // The id is HTML-encoded before the lookup, just as it is in
                            // HasSerialNote, so both methods pick the same elements.
                            string elementHref = txm.GetHrefById(HttpUtility.HtmlEncode(ele.Id));
                            if (elementHref != null && elementHref != string.Empty)
                            {
                                if (ele.SerialToNote != null && ele.SerialToNote != string.Empty)
                                {
                                    // An element is written only when both its href and its serial
                                    // note are non-empty.
                                    writer.WriteStartElement("Element");
                                    string href = elementHref;
                                    writer.WriteAttributeString(null, "href", null, href);

                                    // Values are HTML-encoded and then escaped again by the
                                    // writer. A reader of the file gets the HTML-encoded text back
                                    // and has to decode it once more.
                                    string serialToNote = HttpUtility.HtmlEncode(ele.SerialToNote);
                                    writer.WriteAttributeString(null, "serialNote", null, serialToNote);

                                    string labelRole = HttpUtility.HtmlEncode(ele.PreferredLabel);
                                    writer.WriteAttributeString(null, "LabelRole", null, labelRole);
                                    writer.WriteEndElement();
                                }
                            }

                        }
                        writer.WriteEndElement();
                    }
                    // Close ends the document; the using block then disposes the writer.
                    writer.Close();
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// True at the first element whose HTML-encoded id resolves to an href and that has a
        /// non-empty id and serial note. False for a link without a name or with no label-note
        /// elements.
        /// </summary>
        internal bool HasSerialNote(TemplateData.ExtendedLink exLink)
        {
            bool hasSr = false;
            if (!string.IsNullOrEmpty(exLink.Name))
            {
                if (exLink.LabelNotes == null || exLink.LabelNotes.Elements.Count <= 0)
                {
                    return false;
                }
                if (exLink.LabelNotes != null && exLink.LabelNotes.Elements.Count > 0)
                {
                    foreach (TemplateData.Element ele in exLink.LabelNotes.Elements)
                    {

                        TaxonomyLoader.TaxonomyManaging txm = new TaxonomyLoader.TaxonomyManaging();
                        string href = txm.GetHrefById(HttpUtility.HtmlEncode(ele.Id));
                        if (href != null && href != string.Empty && ele.Id != null && ele.Id != string.Empty && ele.SerialToNote != null && ele.SerialToNote != string.Empty)
                        {
                            hasSr = true;
                            break;
                        }
                    }
                }
            }
            return hasSr;
        }

        /// <summary>
        /// Returns the file name part of the loaded DTS entry path after unifying slashes;
        /// C:/tax\entry.xsd gives entry.xsd.
        /// </summary>
        private string GetSchemaFileName()
        {
            string schemaHref = TaxonomyLoader.TaxonomyManaging._DTS.EntryPath;

            schemaHref = schemaHref.Replace('/', '\\');
            string[] shSplitWord = schemaHref.Split('\\');
            schemaHref = shSplitWord[shSplitWord.Length - 1];

            return schemaHref;
        }
    }
}
