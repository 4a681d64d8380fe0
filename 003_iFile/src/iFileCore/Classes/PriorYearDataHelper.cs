/*
 * Reads an XBRL instance for prior-year import and prepares the workbook and the instance for the
 * new filing. GetTaxonomyVersionFromInstance finds the instance among the given files and its
 * schema reference. SetCommonDataFromInstance copies startup facts into configured workbook cells
 * and shared CommonData fields. CheckImportPriorYear turns the instance's current period into the
 * previous period. The sheet-selection methods, GetPossibleSheets and
 * GetPossibleSheetsFromPresentation, use taxonomy line items and CheckLineItemPresent to decide
 * which template sheets have data. The remaining methods build date columns and rewrite contexts,
 * dates and layout date lists when startup choices differ from the instance; most state is shared
 * through static CommonData, DataStructure and GenDataInstance.
 */
using FilingInformation;
using iFile.iFileCore.UI.Forms;
using iFile.iFileCore.Utility;
using iFile.iFileCustom.Classes;
using static iFile.iFileCustom.Classes.Constant;
using iFile.iFileCustom.Utility;
using Microsoft.Office.Interop.Excel;
using Microsoft.Office.Tools.Excel;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml.Linq;
using TaxonomyLoader;

namespace iFile.iFileCore.Classes
{
    /// <summary>
    /// Prior Year Data
    /// </summary>
    class PriorYearDataHelper
    {
        #region TaxonomyVersion

        /// <summary>
        /// Get Taxonomy Version
        /// </summary>
        /// <param name="files">File Path</param>
        /// <param name="instancePath">Instance Path</param>
        /// <param name="schemaFile">Schema or XSD file</param>
        /// <returns>Taxonomy Version</returns>
        public string GetTaxonomyVersionFromInstance(string[] files, out string instancePath, out string schemaFile)
        {
            List<string> lstPaths = new List<string>();
            // schemaFile starts as an empty string rather than null, so the mapping lookup below
            // always gets a non-null key; when no instance is found, the method returns an empty
            // string and instancePath stays null.
            schemaFile = "";
            instancePath = null;

            string TaxonomyValue = string.Empty;
            string filepath;
            // Every file is scanned with no early exit, so when several files have an xbrl root,
            // instancePath ends as the last one in array order.
            foreach (var filename in files)
            {
                filepath = filename;
                // The extension test is case-insensitive through ToLower; files with any other
                // extension are never loaded.
                if (filepath.ToLower().EndsWith(".xml") || filepath.ToLower().EndsWith(".xbrl"))
                {
                    try
                    {
                        // A file that cannot be read or parsed throws here; the catch below logs
                        // it and the loop moves on to the next file.
                        XDocument xmlDoc = XDocument.Load(filepath);//Load in case of .xbrl and .xml file.  
                        // Only the local name is compared, so the root counts as an instance
                        // whatever namespace prefix it uses.
                        if (xmlDoc.Root.Name.LocalName == "xbrl")
                        {
                            instancePath = filepath;
                            //fetching later part of schemaref - eg : http://www.irs.gov/xbrl/tax/full/it_ext_1120_6700_2016-04-22.xsd
                            foreach (XElement xmlSchemaRef in xmlDoc.Root.Elements())
                            {
                                // Only the first schemaRef child is read; the break stops at it
                                // even if more follow.
                                if (xmlSchemaRef.Name.LocalName == "schemaRef")
                                {
                                    // The href is matched by local name, so a namespaced attribute
                                    // such as xlink:href is found as well.
                                    schemaFile = xmlSchemaRef.Attributes().FirstOrDefault(p => p.Name.LocalName == "href").Value;
                                    break;
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    { iFile.iFileCustom.Utility.ApplicationLog.WriteLog(ex); }
                }
            }

            // Without a mapping dictionary, or when the href is not a key in it, the raw schemaRef
            // href itself is returned as the version. For example, with a mapping of href A to B,
            // the result is B; an unmapped href C returns C.
            TaxonomyValue = schemaFile;
            if (CommonData.MappedTaxonomyVersion != null && CommonData.MappedTaxonomyVersion.Count > 0)
            {
                // The instance's schemaRef names its taxonomy version; an older one maps to its newer taxonomy.
                if (CommonData.MappedTaxonomyVersion.ContainsKey(TaxonomyValue))
                {
                    TaxonomyValue = CommonData.MappedTaxonomyVersion[TaxonomyValue];
                }
            }

            return TaxonomyValue;
        }

        /// <summary>
        /// Get Value from Instance for Element Name
        /// </summary>
        /// <param name="insData">Instance Data</param>
        /// <param name="elementName">Element Name</param>
        /// <param name="contextName">Context prefix name</param>
        /// <returns>Value</returns>
        public string GetValueFromInstanceForElementName(InstanceData insData, string elementName, string contextName = null)
        {
            InstanceElement insEl = null;
            if (contextName != null)
            {
                // A fact matches when either its element name or its element id equals
                // elementName, and its contextRef equals the given context exactly. Find returns
                // the first match in list order, so with duplicate facts the earliest one wins.
                insEl = insData.insEls.Find(p => (p.Element == elementName || p.ElementId == elementName) && p.contextRef == contextName);
            }
            else
            {
                // With no context given, the first fact of that element in any context is used.
                insEl = insData.insEls.Find(p => (p.Element == elementName || p.ElementId == elementName));
            }

            // Null means no matching fact. Callers compare the result with "Yes" or pass it to
            // Convert.ToDateTime, which turns null into DateTime.MinValue.
            if (insEl != null)
            {
                return insEl.value;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Set values to common data
        /// </summary>
        /// <param name="insData">Instance Data</param>
        /// <param name="dtfi">Parameter</param>
        public void SetCommonDataFromInstance(InstanceData insData, DateTimeFormatInfo dtfi)
        {
            // The workbook is unprotected with the decoded project security code before any cell
            // or sheet is changed. Nothing in this method protects it again.
            CommonData._WORKBOOK.Unprotect(CommonData.SecureStringToString(CommonData._PROJECTCONFIG.SecurityCode));

            // Each listed sheet is set to very hidden, which Excel's own unhide command cannot
            // reverse; only code can show it again.
            foreach (string sheetName in CommonData._LOCKEDSHEETNAMES)
            {
                (CommonData._WORKBOOK.Sheets[sheetName] as Microsoft.Office.Interop.Excel.Worksheet).Visible = Microsoft.Office.Interop.Excel.XlSheetVisibility.xlSheetVeryHidden;
            }

            // The flag is reset before reading, so a value from an earlier import cannot remain.
            // It becomes true only when the fact is exactly "Yes"; any other value, or a missing
            // fact, leaves it false.
            CommonData._IsRestated = false;
            string elementValue = GetValueFromInstanceForElementName(insData, StartupElementKeys.GetElementNameForStartupKey(FilingInfoConstant.RestatedElementId), null); // For Restated
            if (elementValue == "Yes")
            {
                CommonData._IsRestated = true;
            }

            ////For Consolidation
            elementValue = GetValueFromInstanceForElementName(insData, StartupElementKeys.GetElementNameForStartupKey(FilingInfoConstant.ConsolidatedElementId), null);
            // The raw instance value is stored, or null when the fact is absent.
            // InstanceModifyByStartup later maps this value back to compare it with the instance.
            CommonData._NatureofReport = elementValue;

            // The first-year IPO flag is always cleared here. The sheet checks and
            // ModifyStartEndDate read it to skip date filtering and previous-period moves.
            CommonData._IsFirstyrIPO = false;

            ////For Get TaxonomyVersion
            elementValue = GetValueFromInstanceForElementName(insData, StartupElementKeys.GetElementNameForStartupKey(FilingInfoConstant.TaxVersionElementId), null);
            CommonData._CurrTaxonomyVersion = elementValue;

            string[] strs = null;
            ////Fetch individual location as string, splitting into array and filling in seperately.
            strs = CommonData._APPCONFIG.CurrentStartDate.Split('!');
            if (strs != null)
            {
                // Each configured cell reference holds a sheet name and a cell address joined by
                // '!'. For example, "Sheet1!B4" gives sheet "Sheet1" and range "B4", so the config
                // value needs the '!' for strs[1] to exist.
                Microsoft.Office.Interop.Excel.Range range = ((_Worksheet)(CommonData._WORKBOOK.Sheets[strs[0]] as Microsoft.Office.Interop.Excel.Worksheet)).Range[strs[1]];
                // The text format makes Excel keep the dd/MM/yyyy string as typed instead of
                // turning it into a date serial.
                range.NumberFormat = "@";
                // The instance date is parsed with the caller's format info. A missing fact
                // becomes DateTime.MinValue and is written as 01/01/0001; an unparsable value
                // throws out of the method, leaving the cells after this one unwritten.
                range.Value2 = Convert.ToDateTime(GetValueFromInstanceForElementName(insData, StartupElementKeys.GetElementNameForStartupKey(FilingInfoConstant.ReportStartDateID), null), dtfi).ToString("dd/MM/yyyy");
            }

            strs = null;
            strs = CommonData._APPCONFIG.CurrentEndDate.Split('!');
            if (strs != null)
            {
                Microsoft.Office.Interop.Excel.Range range = ((_Worksheet)(CommonData._WORKBOOK.Sheets[strs[0]] as Microsoft.Office.Interop.Excel.Worksheet)).Range[strs[1]];
                range.NumberFormat = "@";
                range.Value2 = Convert.ToDateTime(GetValueFromInstanceForElementName(insData, StartupElementKeys.GetElementNameForStartupKey(FilingInfoConstant.ReportEndDateID), null), dtfi).ToString("dd/MM/yyyy");
            }

            strs = null;
            strs = CommonData._APPCONFIG.PreviousStartDate.Split('!');
            if (strs != null)
            {
                Microsoft.Office.Interop.Excel.Range range = ((_Worksheet)(CommonData._WORKBOOK.Sheets[strs[0]] as Microsoft.Office.Interop.Excel.Worksheet)).Range[strs[1]];
                range.NumberFormat = "@";
                // The previous-period dates use plain string startup keys rather than
                // FilingInfoConstant ids, but they are parsed and written the same way as the
                // current ones.
                range.Value2 = Convert.ToDateTime(GetValueFromInstanceForElementName(insData, StartupElementKeys.GetElementNameForStartupKey("PreviousStartDate"), null), dtfi).ToString("dd/MM/yyyy");
            }

            strs = null;
            strs = CommonData._APPCONFIG.PreviousEndDate.Split('!');
            if (strs != null)
            {
                Microsoft.Office.Interop.Excel.Range range = ((_Worksheet)(CommonData._WORKBOOK.Sheets[strs[0]] as Microsoft.Office.Interop.Excel.Worksheet)).Range[strs[1]];
                range.NumberFormat = "@";
                range.Value2 = Convert.ToDateTime(GetValueFromInstanceForElementName(insData, StartupElementKeys.GetElementNameForStartupKey("PreviousEndDate"), null), dtfi).ToString("dd/MM/yyyy");
            }

            // MinValue serves as a sentinel meaning no prev-to-prev end date was derived, and the
            // prev-to-prev start block checks for it.
            DateTime pp = DateTime.MinValue;

            strs = null;
            strs = CommonData._APPCONFIG.PrevToPrevEndDate.Split('!');
            // The day before the previous start date goes into the prev-to-prev end cell only when
            // it parses. pp stays MinValue otherwise, and the prev-to-prev start cell below is skipped.
            if (strs != null && GetValueFromInstanceForElementName(insData, StartupElementKeys.GetElementNameForStartupKey("PreviousStartDate"), null) != null)
            {
                Microsoft.Office.Interop.Excel.Range range = ((_Worksheet)(CommonData._WORKBOOK.Sheets[strs[0]] as Microsoft.Office.Interop.Excel.Worksheet)).Range[strs[1]];
                DateTime val;
                // TryParse here uses the current culture, not dtfi. On failure the cell is left
                // untouched. For example, a previous start of 1 April gives pp of 31 March.
                if (DateTime.TryParse(GetValueFromInstanceForElementName(insData, StartupElementKeys.GetElementNameForStartupKey("PreviousStartDate"), null), out val))
                {
                    pp = val.AddDays(-1);
                    range.NumberFormat = "@";
                    range.Value2 = pp.ToString("dd/MM/yyyy");

                }
            }

            strs = null;
            strs = CommonData._APPCONFIG.PrevToPrevStartDate.Split('!');
            if (strs != null && !pp.Equals(DateTime.MinValue))
            {
                Microsoft.Office.Interop.Excel.Range range = ((_Worksheet)(CommonData._WORKBOOK.Sheets[strs[0]] as Microsoft.Office.Interop.Excel.Worksheet)).Range[strs[1]];
                // The prev-to-prev start is one year back plus one day. For example, 31/03/2022
                // gives 31/03/2021 and then 01/04/2021.
                DateTime dtCurEnd = pp.AddYears(-1);
                DateTime val = dtCurEnd.AddDays(1);
                range.NumberFormat = "@";
                range.Value2 = val.ToString("dd/MM/yyyy");
            }

            strs = null;
            strs = CommonData._APPCONFIG.GlobalScale.Split('!');
            if (strs != null)
            {
                Microsoft.Office.Interop.Excel.Range range = ((_Worksheet)(CommonData._WORKBOOK.Sheets[strs[0]] as Microsoft.Office.Interop.Excel.Worksheet)).Range[strs[1]];
                // The scale text from the instance is written as is; GlobalUnitScale below
                // combines it with a zero suffix.
                range.Value2 = GetValueFromInstanceForElementName(insData, StartupElementKeys.GetElementNameForStartupKey(FilingInfoConstant.ScaleElementId), null);
            }

            strs = null;
            strs = CommonData._APPCONFIG.GlobalUnit.Split('!');
            if (strs != null)
            {
                Microsoft.Office.Interop.Excel.Range range = ((_Worksheet)(CommonData._WORKBOOK.Sheets[strs[0]] as Microsoft.Office.Interop.Excel.Worksheet)).Range[strs[1]];

                // The instance holds the unit id, and the cell gets the matching unit label.
                string unitVal = GetValueFromInstanceForElementName(insData, StartupElementKeys.GetElementNameForStartupKey(FilingInfoConstant.CurrencyElementId), null);

                // The currency fact is compared against each unit id from Unit.GetUnits. Only the
                // first match is written; if none matches, the cell keeps its previous content.
                List<Unit> lstUnits = Unit.GetUnits(false, true, false, false);
                foreach (var objUnit in lstUnits)
                {
                    if (objUnit.UnitID == unitVal)
                    {
                        range.Value2 = objUnit.UnitLabel;
                        break;
                    }
                }
            }

            strs = null;
            strs = CommonData._APPCONFIG.IdentifierCell.Split('!');
            if (strs != null)
            {
                Microsoft.Office.Interop.Excel.Range range = ((_Worksheet)(CommonData._WORKBOOK.Sheets[strs[0]] as Microsoft.Office.Interop.Excel.Worksheet)).Range[strs[1]];
                range.Value2 = GetValueFromInstanceForElementName(insData, StartupElementKeys.GetElementNameForStartupKey(FilingInfoConstant.CompanyIDElement), null);
            }

            strs = null;
            strs = CommonData._APPCONFIG.GlobalUnitScale.Split('!');
            if (strs != null)
            {
                Microsoft.Office.Interop.Excel.Range range = ((_Worksheet)(CommonData._WORKBOOK.Sheets[strs[0]] as Microsoft.Office.Interop.Excel.Worksheet)).Range[strs[1]];
                // The scale fact is read once and used both as the lookup key and as the written
                // prefix.
                string writeStr = string.Empty, scale = GetValueFromInstanceForElementName(insData, StartupElementKeys.GetElementNameForStartupKey(FilingInfoConstant.ScaleElementId), null), writeScaleStr = string.Empty;
                // The multiplier of the instance's scale label (English or Arabic); a label that
                // matches no scale keeps the multiplier at 1, which writes the scale alone.
                string unitValue = ScaleDetails.GetScales().Find(p => p.ScaleLabel == scale || p.ScaleArabicLabel == scale)?.ScaleMultiplier ?? "1";
                double Number = System.Convert.ToDouble(unitValue);
                string NumberFormat = Number.ToString("#,##0");
                string str = NumberFormat.Replace("1", string.Empty);
                str = str.TrimStart(",".ToCharArray());
                // An empty suffix means a multiplier of 1, so only the scale label is written.
                if (str == string.Empty)
                {
                    writeStr = scale;
                }
                else
                {
                    // The label and the zero suffix are joined by an apostrophe. For example, a
                    // multiplier of 1000000 gives "<scale>'000,000".
                    writeStr = scale + "'" + @str;
                }

                range.Value2 = writeStr;
            }

            ////Set View Unit Scale
            strs = null;
            strs = CommonData._APPCONFIG.ViewGlobalUnit.Split('!');
            if (strs != null)
            {
                Microsoft.Office.Interop.Excel.Range range = ((_Worksheet)(CommonData._WORKBOOK.Sheets[strs[0]] as Microsoft.Office.Interop.Excel.Worksheet)).Range[strs[1]];
                // Unlike GlobalUnit, the view unit cell gets the raw currency id from the
                // instance, not the unit label.
                range.Value2 = GetValueFromInstanceForElementName(insData, StartupElementKeys.GetElementNameForStartupKey(FilingInfoConstant.CurrencyElementId), null);
            }

            strs = null;
            strs = CommonData._APPCONFIG.ViewGlobalScale.Split('!');
            if (strs != null)
            {
                Microsoft.Office.Interop.Excel.Range range = ((_Worksheet)(CommonData._WORKBOOK.Sheets[strs[0]] as Microsoft.Office.Interop.Excel.Worksheet)).Range[strs[1]];
                try
                {
                    string unitValue = string.Empty;
                    int unitScale = Convert.ToInt32(unitValue);
                    string numScale = Convert.ToString(unitScale).Replace("1", string.Empty);
                    if (numScale == string.Empty)
                    {
                        numScale = "0";
                    }
                    range.NumberFormat = "@";
                    range.Value2 = numScale;
                }
                catch
                {
                    // When the conversion in the try block fails, the scale value read from the
                    // instance is written to the view scale cell instead.
                    range.Value2 = GetValueFromInstanceForElementName(insData, StartupElementKeys.GetElementNameForStartupKey(FilingInfoConstant.ScaleElementId), null);
                }
            }

            MinimumTaggingBL.GetMinimumTaggingXml();

            // The taxonomy path is taken from the filing-information element "TaxonomyPath".
            // LoadTaxonomyBeforeImport later loads the taxonomy from this DataStructure field.
            DataStructure.TaxonomySelectedFilePath = FilingInformationExec.GetValueForFilingInfoElement("TaxonomyPath");

            string tempFile = Path.GetFileNameWithoutExtension(DataStructure.TaxonomySelectedFilePath);

            // The patch folder for the taxonomy is the taxonomy file name without its extension.
            // For example, a taxonomy file "abc.zip" leads to PatchFolder\abc, holding
            // TableXml.xml.
            string CommonPrePath = FilingInformation.Constant.PatchFolder + "\\" + tempFile;

            DataStructure.TableXMLFilePath = CommonPrePath + "\\TableXml.xml";
            DataStructure.XMLFolderPath = CommonPrePath;

            // The same path is stored in the project config and written out, so the project keeps
            // it after this import.
            CommonData._PROJECTCONFIG.TaxonomyPath = DataStructure.TaxonomySelectedFilePath;

            CommonData._PROJECTCONFIG.WriteProjectConfig();

            // The extension path is taken from CommonData.GetPath with the "Taxonomy" key, after
            // the project config has been rewritten.
            CommonData.InstancePathForExtension = CommonData.GetPath("Taxonomy");
        }

        /// <summary>
        /// Change Current and previous values in Instance doc
        /// </summary>
        /// <param name="stdt">Start Date</param>
        /// <param name="endt">End Date</param>
        /// <param name="prevStDt">Previous Start Date</param>
        /// <param name="prevEnDt">Previous End Date</param>
        /// <param name="insd">Updated instance data</param>
        public void ChangeInstanceDocCurrentPreviousValues(DateTime stdt, DateTime endt, DateTime prevStDt, DateTime prevEnDt, ref InstanceData insd)
        {
            // First throws InvalidOperationException if the instance has no current start or end
            // date fact. Values are written as yyyy-MM-dd, the form GetCurrentDates parses back.
            insd.insEls.First(p => p.ElementId == StartupElementKeys.GetElementNameForStartupKey("CurrentStartDate")).value = stdt.ToString("yyyy-MM-dd");
            insd.insEls.First(p => p.ElementId == StartupElementKeys.GetElementNameForStartupKey("CurrentEndDate")).value = endt.ToString("yyyy-MM-dd");

            // When the instance has no previous start date fact, one is made by copying the
            // current start fact. The copy gets the previous id, and its href has the current
            // element name swapped for the previous one.
            if (insd.insEls.FirstOrDefault(p => p.ElementId == StartupElementKeys.GetElementNameForStartupKey("PreviousStartDate")) == null)
            {
                InstanceElement c = new InstanceElement(insd.insEls.First(p => p.ElementId == StartupElementKeys.GetElementNameForStartupKey("CurrentStartDate")));
                c.ElementId = StartupElementKeys.GetElementNameForStartupKey("PreviousStartDate");
                c.ElementHref = c.ElementHref.Replace(StartupElementKeys.GetElementNameForStartupKey("CurrentStartDate"), StartupElementKeys.GetElementNameForStartupKey("PreviousStartDate"));
                insd.insEls.Add(c);
            }
            // This runs whether the previous fact existed or was just added, so exactly one lookup
            // target always exists here.
            insd.insEls.First(p => p.ElementId == StartupElementKeys.GetElementNameForStartupKey("PreviousStartDate")).value = prevStDt.ToString("yyyy-MM-dd");
            // The previous end date gets the same treatment, copied from the current end date
            // fact.
            if (insd.insEls.FirstOrDefault(p => p.ElementId == StartupElementKeys.GetElementNameForStartupKey("PreviousEndDate")) == null)
            {
                InstanceElement c = new InstanceElement(insd.insEls.First(p => p.ElementId == StartupElementKeys.GetElementNameForStartupKey("CurrentEndDate")));
                c.ElementId = StartupElementKeys.GetElementNameForStartupKey("PreviousEndDate");
                c.ElementHref = c.ElementHref.Replace(StartupElementKeys.GetElementNameForStartupKey("CurrentEndDate"), StartupElementKeys.GetElementNameForStartupKey("PreviousEndDate"));
                insd.insEls.Add(c);
            }
            insd.insEls.First(p => p.ElementId == StartupElementKeys.GetElementNameForStartupKey("PreviousEndDate")).value = prevEnDt.ToString("yyyy-MM-dd");
        }

        /// <summary>
        /// Get current Date
        /// </summary>
        /// <param name="insData">Insatance Data</param>
        /// <param name="prevstdt">Output for Start Date</param>
        /// <param name="prevendt">Output for End Date</param>
        public void GetCurrentDates(InstanceData insData, ref DateTime prevstdt, ref DateTime prevendt)
        {
            // The parse format is fixed to yyyy-MM-dd with '-' so it matches XBRL instance dates
            // whatever the machine culture.
            DateTimeFormatInfo dt = new DateTimeFormatInfo();
            dt.DateSeparator = "-";
            dt.ShortDatePattern = "yyyy-MM-dd";
            // A missing fact comes back as null and turns into DateTime.MinValue; a value in
            // another format throws, which CheckImportPriorYear catches.
            prevstdt = Convert.ToDateTime(GetValueFromInstanceForElementName(insData, StartupElementKeys.GetElementNameForStartupKey("CurrentStartDate"), null), dt);
            prevendt = Convert.ToDateTime(GetValueFromInstanceForElementName(insData, StartupElementKeys.GetElementNameForStartupKey("CurrentEndDate"), null), dt);
        }

        /// <summary>
        /// Dates for prior year impor.
        /// </summary>
        /// <param name="insData">Instance Data</param>
        /// <returns>is import or not</returns>
        public bool CheckImportPriorYear(ref InstanceData insData)
        {
            // The instance's current dates are read into these variables because they become the
            // previous period of the new filing.
            DateTime prevstdt = DateTime.MinValue;
            DateTime prevendt = DateTime.MinValue;

            try
            {
                GetCurrentDates(insData, ref prevstdt, ref prevendt);
            }
            catch
            {
                MsgBox.Show(MessageResource.BP02_05_EM09, MessageBoxIcon.Error);
                return false;
            }

            // This catches missing date facts, since Convert.ToDateTime turns a null string into
            // MinValue rather than throwing.
            if (prevstdt == DateTime.MinValue || prevendt == DateTime.MinValue)
            {
                MsgBox.Show(MessageResource.BP02_05_EM09, MessageBoxIcon.Error);
                return false;
            }

            // The dialog is seeded with the instance's period, and the user enters the new current
            // start and end dates.
            CurrentStartEndDateForImportPrior objFrm = new CurrentStartEndDateForImportPrior(prevstdt, prevendt);
            objFrm.ShowDialog();

            // MinValue in either field means the dialog gave no dates, so nothing is changed and
            // the import stops.
            if (objFrm.stdt == DateTime.MinValue || objFrm.endt == DateTime.MinValue)
            {
                return false;
            }
            else
            {
                // The four dates are kept in static fields on the form class, where later import
                // steps can read them.
                CurrentStartEndDateForImportPrior._CurrStartDate = objFrm.stdt;
                CurrentStartEndDateForImportPrior._CurrEndDate = objFrm.endt;
                CurrentStartEndDateForImportPrior._PrevStartDate = prevstdt;
                CurrentStartEndDateForImportPrior._PrevEndDate = prevendt;
                // The instance is rewritten so its old current period becomes the previous period
                // and the chosen dates become current.
                ChangeInstanceDocCurrentPreviousValues(objFrm.stdt, objFrm.endt, prevstdt, prevendt, ref insData);
                return true;
            }
        }

        #endregion

        #region MinimumTagging

        /// <summary>
        /// This shared instance is used by GetPossibleSheetsFromPresentation, GetPossibleSheets and
        /// ReverseSeperateMember. GetLineItemsId creates its own local instance, which shadows this
        /// field.
        /// </summary>
        TaxonomyLoader.TaxonomyManaging txm = new TaxonomyLoader.TaxonomyManaging();

        /// <summary>
        /// Get Line Items
        /// </summary>
        /// <param name="extLinkName">Extended link</param>
        /// <param name="ignoreCalcEl">Ignore Calculation Tag</param>
        /// <param name="ignorePeriodStartEnd">Period Start</param>
        /// <param name="UseHyc">Use Hypercube</param>
        /// <param name="elTypDimHrefs">Output of Element and Typed dimension</param>
        /// <param name="typaxisLinItms">Typed axis Default Line Items</param>
        /// <returns>Line Item Id</returns>
        public System.Collections.Generic.List<string> GetLineItemsId(string extLinkName, bool ignoreCalcEl, bool ignorePeriodStartEnd, bool UseHyc, ref Dictionary<string, List<string>> elTypDimHrefs, System.Collections.Generic.List<string> typaxisLinItms)
        {
            TaxonomyLoader.TaxonomyManaging txm = new TaxonomyLoader.TaxonomyManaging();
            // When no presentation arcs exist, an empty list is returned before elTypDimHrefs is
            // reset, so the caller's dictionary stays as passed.
            System.Collections.Generic.List<TaxonomyLoader.PresentationArc> pArcs = txm.GetFlatPresentationArcs(extLinkName, false, true);
            if (pArcs == null)
            {
                return new System.Collections.Generic.List<string>();
            }
            System.Collections.Generic.List<string> retLineItems = new System.Collections.Generic.List<string>();
            string hycHref = string.Empty;

            System.Collections.Generic.List<string> lItms = txm.GetDefinitionLinksForExtendedLink(extLinkName);
            // The caller's dictionary is replaced, and it maps element ids to the dimension ids
            // that CheckLineItemPresent requires on a fact's context.
            elTypDimHrefs = new Dictionary<string, List<string>>();
            foreach (var l in lItms)
            {
                Dictionary<string, List<string>> temp = new Dictionary<string, List<string>>();
                temp = txm.GetLineItemsWithTypedDim(l, typaxisLinItms);
                foreach (var elId in temp.Keys)
                {
                    // Dictionary.Add throws ArgumentException if two definition links return the
                    // same element id.
                    elTypDimHrefs.Add(elId, temp[elId]);
                }
            }

            foreach (var pArc in pArcs)
            {
                if (ignoreCalcEl)
                {
                    // With ignoreCalcEl set, arcs whose lower-cased preferred label ends with one
                    // of the total or net label endings are skipped, so calculated rows do not
                    // count as data.
                    if ((pArc.PreferredLabel.ToLower().EndsWith(iFile.iFileCustom.Classes.Constant.CalculationSheetHelper.TotalLabel) || pArc.PreferredLabel.ToLower().EndsWith(iFile.iFileCustom.Classes.Constant.CalculationSheetHelper.NetLabel) || pArc.PreferredLabel.ToLower().EndsWith(iFile.iFileCustom.Classes.Constant.CalculationSheetHelper.NegatedTotalLabel) || pArc.PreferredLabel.ToLower().EndsWith(iFile.iFileCustom.Classes.Constant.CalculationSheetHelper.NegatedNetLabel)))
                    {
                        continue;
                    }
                }

                if (ignorePeriodStartEnd)
                {
                    // With ignorePeriodStartEnd set, arcs whose preferred label contains the
                    // period start or end word are skipped.
                    if ((pArc.PreferredLabel.ToLower().Contains(iFile.iFileCustom.Classes.Constant.CalculationSheetHelper.PeriodStartWord) || pArc.PreferredLabel.ToLower().Contains(iFile.iFileCustom.Classes.Constant.CalculationSheetHelper.PeriodEndWord)))
                    {
                        continue;
                    }
                }


                TaxonomyLoader.XsdElement xsdEl = txm.GetElementDetailByHref(pArc.ToHref);
                // Only concrete items in the xbrli item substitution group are kept; abstract
                // headers, and elements of other groups such as dimensions or hypercubes, are
                // dropped. Arcs not skipped above add their element id once per arc, so duplicates
                // can appear.
                if (xsdEl.SubstitutionGroup == "http://www.xbrl.org/2003/instance:item" && !xsdEl.IsAbstract)
                {
                    retLineItems.Add(xsdEl.Id);
                }
            }

            return retLineItems;
        }

        /// <summary>
        /// Check any other sheet if the data of min sheets are present
        /// </summary>
        /// <param name="allMinSheets">All Min Sheets (out modidied)</param>
        /// <param name="allNonMinSheets">Non Min Sheets</param>
        /// <param name="insData">Inst data</param>
        /// <returns>Has data in other sheet or not</returns>
        public System.Collections.Generic.List<TableXmlSheet> GetPossibleSheetsFromPresentation(ref System.Collections.Generic.List<TableXmlSheet> allMinSheets, System.Collections.Generic.List<TableXmlSheet> allNonMinSheets, InstanceData insData)
        {
            // Non-minimum sheets are taken from what the imported presentation contains, not from
            // instance facts.
            ImportExtensionPresentation importExtensionPresentation = new ImportExtensionPresentation();
            System.Collections.Generic.List<TableXmlSheet> retSheets = new System.Collections.Generic.List<TableXmlSheet>();
            string ele = string.Empty;
            SheetAlternate sa = null;
            foreach (var sh in allNonMinSheets)
            {
                // A sheet qualifies directly when its ELR part is one of the imported
                // presentation's extended links.
                ele = sh.LinkName.ElrPart();
                if (importExtensionPresentation.HasExtendedLinkPart(ele))
                {
                    retSheets.Add(sh);
                    continue;
                }
                else
                {
                    sa = null;
                    // Otherwise the first alternate-sheet group containing this ELR part is used,
                    // and the sheet qualifies if any alternate in that group is present in the
                    // presentation.
                    foreach (var shl in CommonData._ShtAlts)
                    {
                        if (shl.AlternateSheets.Contains(ele))
                        {
                            sa = shl;
                            break;
                        }
                    }

                    if (sa != null)
                    {
                        foreach (var alt in sa.AlternateSheets)
                        {
                            if (importExtensionPresentation.HasExtendedLinkPart(alt))
                            {
                                retSheets.Add(sh);
                                break;
                            }
                        }
                    }
                }
            }

            ele = string.Empty;
            sa = null;

            // A second pass adds sheets named by the fill-data comment. Sheets already added,
            // compared by ELR part, are not added twice.
            if (importExtensionPresentation.HasFillDataComment())
            {
                foreach (var sh in allNonMinSheets)
                {
                    ele = sh.LinkName.ElrPart();
                    if (importExtensionPresentation.HasDataAsPerPresFillDataComment(ele))
                    {
                        bool flag = true;
                        foreach (var al in retSheets)
                        {
                            if (al.LinkName.ElrPart() == ele)
                            {
                                flag = false;
                                break;
                            }
                        }

                        if (flag)
                        {
                            retSheets.Add(sh);
                        }
                    }
                }
            }

            var tempMinSheets = new System.Collections.Generic.List<TableXmlSheet>();
            // When a full-view comment exists, minimum sheets are chosen by that comment alone and
            // instance data is not examined.
            if (importExtensionPresentation.HasFullViewComment())
            {
                foreach (var sh in allMinSheets)
                {
                    if (importExtensionPresentation.HasFullViewAsPerPresFullViewComment(sh.LinkName.ElrPart()))
                    {
                        tempMinSheets.Add(sh);
                    }
                }
            }
            else
            {

                // Without instance data, the minimum sheets are replaced by an empty list and only
                // the presentation-based result is returned.
                if (insData == null)
                {
                    allMinSheets = tempMinSheets;
                    return retSheets;
                }

                MinimumTaggingBL minBL = new MinimumTaggingBL();
                System.Collections.Generic.List<string> uniqueMinIds = new System.Collections.Generic.List<string>();
                // This pass collects, across all date-enabled minimum sheets, the ids of
                // minimum-tagged elements, so they can later be excluded when deciding whether a
                // sheet has other data.
                foreach (var sh in allMinSheets)
                {
                    bool CanAddDate = CommonData.IsAttributeAllowed(sh.LinkName, "Date");
                    if (!CanAddDate)
                    {
                        continue;
                    }

                    System.Collections.Generic.List<iFile.iFileCore.Classes.MinimumTagSheetsMinimumTagSheetElement> minEls = null;
                    iFile.iFileCore.Classes.MinimumTagSheetsMinimumTagSheet mt = null;
                    if (!minBL.IsMinimumTaggingPresentInExtLink(sh.LinkName, ref mt))
                    {
                        continue;
                    }

                    minEls = mt.Element;

                    foreach (var m in minEls)
                    {
                        string tempId = m.Id;
                        // An id with a "::" part keeps only the text before it. For example,
                        // "A::B" becomes "A".
                        if (tempId.Contains("::"))
                        {
                            string[] splitIds = System.Text.RegularExpressions.Regex.Split(tempId, "::");
                            tempId = splitIds[0];
                        }

                        if (!uniqueMinIds.Contains(tempId))
                        {
                            uniqueMinIds.Add(tempId);
                        }
                    }
                }

                // The typed-axis default line items are fetched once and passed to every
                // GetLineItemsId call.
                System.Collections.Generic.List<string> typaxisLinItms = txm.GetTypedAxisDefaultLineItems();

                foreach (var sh in allMinSheets)
                {
                    Dictionary<string, List<string>> elDims = new Dictionary<string, List<string>>();
                    // Calculated total and net rows are excluded from the line items for this
                    // sheet.
                    System.Collections.Generic.List<string> lineItms = GetLineItemsId(sh.LinkName, true, false, true, ref elDims, typaxisLinItms);
                    System.Collections.Generic.List<iFile.iFileCore.Classes.MinimumTagSheetsMinimumTagSheetElement> minEls = null;
                    iFile.iFileCore.Classes.MinimumTagSheetsMinimumTagSheet mt = null;
                    if (!minBL.IsMinimumTaggingPresentInExtLink(sh.LinkName, ref mt))
                    {
                        continue;
                    }
                    minEls = mt.Element;

                    System.Collections.Generic.List<string> minElStr = new System.Collections.Generic.List<string>();
                    foreach (var m in minEls)
                    {
                        string tempId = m.Id;
                        if (tempId.Contains("::"))
                        {
                            string[] splitIds = System.Text.RegularExpressions.Regex.Split(tempId, "::");
                            tempId = splitIds[0];
                        }
                        minElStr.Add(tempId);
                    }

                    ////Fetch Common Lines items id
                    System.Collections.Generic.List<string> uniqueMinCommon = new System.Collections.Generic.List<string>();

                    // Only line items that are not in this sheet's own minimum list are checked
                    // for data.
                    foreach (var l in lineItms)
                    {
                        if (!minElStr.Contains(l))
                        {
                            uniqueMinCommon.Add(l);
                        }
                    }

                    // A sheet made up only of its own minimum elements has nothing else to check,
                    // and it is left out.
                    if (uniqueMinCommon.Count == 0)
                    {
                        continue;
                    }

                    bool CanAddConsol = CommonData.IsAttributeAllowed(sh.LinkName, "Consolidated");
                    bool CanAddDate = CommonData.IsAttributeAllowed(sh.LinkName, "Date");
                    // For a first-year IPO, the date filter in CheckLineItemPresent is turned off,
                    // so facts of any period count.
                    if (CommonData._IsFirstyrIPO)
                    {
                        CanAddDate = false;
                    }

                    bool CanAddRestated = CommonData.IsAttributeAllowed(sh.LinkName, "Restated");
                    bool present = false;
                    // The loop stops at the first item that has data and is not minimum-tagged on
                    // any sheet. Without such a stop, present keeps the result of the last item
                    // checked.
                    foreach (var linitm in uniqueMinCommon)
                    {
                        present = CheckLineItemPresent(linitm, elDims, CanAddDate, CanAddConsol, CanAddRestated, insData);
                        if (!uniqueMinIds.Contains(linitm) && present)
                        {
                            break;
                        }
                    }

                    if (present)
                    {
                        tempMinSheets.Add(sh);
                    }
                }
            }

            // The ref list is replaced by the sheets that qualified, so the caller's minimum list
            // shrinks to them.
            allMinSheets = tempMinSheets;

            return retSheets;
        }

        /// <summary>
        /// Check if any sheet has the minimum tagging
        /// </summary>
        /// <param name="allMinSheets">All Min Sheets (out modidied)</param>
        /// <param name="allNonMinSheets">Non Min Sheets</param>
        /// <param name="insData">Inst data</param>
        /// <returns>Has data in other sheet or not</returns>
        public System.Collections.Generic.List<TableXmlSheet> GetPossibleSheets(ref System.Collections.Generic.List<TableXmlSheet> allMinSheets, System.Collections.Generic.List<TableXmlSheet> allNonMinSheets, InstanceData insData)
        {
            try
            {
                MinimumTaggingBL minBL = new MinimumTaggingBL();
                System.Collections.Generic.List<string> uniqueMinIds = new System.Collections.Generic.List<string>();
                // Minimum-tagged element ids from every date-enabled minimum sheet are gathered
                // first, as in GetPossibleSheetsFromPresentation.
                foreach (var sh in allMinSheets)
                {
                    bool CanAddDate = CommonData.IsAttributeAllowed(sh.LinkName, "Date");
                    if (!CanAddDate)
                    {
                        continue;
                    }

                    System.Collections.Generic.List<iFile.iFileCore.Classes.MinimumTagSheetsMinimumTagSheetElement> minEls = null;
                    iFile.iFileCore.Classes.MinimumTagSheetsMinimumTagSheet mt = null;
                    if (!minBL.IsMinimumTaggingPresentInExtLink(sh.LinkName, ref mt))
                    {
                        continue;
                    }

                    minEls = mt.Element;

                    foreach (var m in minEls)
                    {
                        string tempId = m.Id;
                        if (tempId.Contains("::"))
                        {
                            string[] splitIds = System.Text.RegularExpressions.Regex.Split(tempId, "::");
                            tempId = splitIds[0];
                        }

                        if (!uniqueMinIds.Contains(tempId))
                        {
                            uniqueMinIds.Add(tempId);
                        }
                    }
                }

                System.Collections.Generic.List<string> typaxisLinItms = txm.GetTypedAxisDefaultLineItems();
                System.Collections.Generic.List<TableXmlSheet> otherArryShts = new System.Collections.Generic.List<TableXmlSheet>();
                // Each non-minimum sheet is checked against the instance using its line items
                // without calculated totals.
                foreach (var sh in allNonMinSheets)
                {
                    Dictionary<string, List<string>> elDims = new Dictionary<string, List<string>>();

                    System.Collections.Generic.List<string> lineItms = GetLineItemsId(sh.LinkName, true, false, true, ref elDims, typaxisLinItms);
                    bool CanAddConsol = CommonData.IsAttributeAllowed(sh.LinkName, "Consolidated");
                    bool CanAddDate = CommonData.IsAttributeAllowed(sh.LinkName, "Date");
                    if (CommonData._IsFirstyrIPO)
                    {
                        CanAddDate = false;
                    }

                    bool CanAddRestated = CommonData.IsAttributeAllowed(sh.LinkName, "Restated");
                    bool present = false;
                    foreach (var linitm in lineItms)
                    {
                        present = CheckLineItemPresent(linitm, elDims, CanAddDate, CanAddConsol, CanAddRestated, insData);
                        // A minimum-tagged item never counts as data, even when facts exist, so a
                        // non-minimum sheet is kept only if it has data for some other item.
                        if (uniqueMinIds.Contains(linitm))
                        {
                            present = false;
                        }
                        else if (present)
                        {
                            break;
                        }
                    }

                    if (present)
                    {
                        otherArryShts.Add(sh);
                    }
                }

                System.Collections.Generic.List<TableXmlSheet> retArrySheets = new System.Collections.Generic.List<TableXmlSheet>();
                // Minimum sheets are then kept only when one of their own non-minimum line items
                // has data, in the same way as in GetPossibleSheetsFromPresentation.
                foreach (var sh in allMinSheets)
                {
                    Dictionary<string, List<string>> elDims = new Dictionary<string, List<string>>();
                    System.Collections.Generic.List<string> lineItms = GetLineItemsId(sh.LinkName, true, false, true, ref elDims, typaxisLinItms);
                    System.Collections.Generic.List<iFile.iFileCore.Classes.MinimumTagSheetsMinimumTagSheetElement> minEls = null;
                    iFile.iFileCore.Classes.MinimumTagSheetsMinimumTagSheet mt = null;
                    if (!minBL.IsMinimumTaggingPresentInExtLink(sh.LinkName, ref mt))
                    {
                        continue;
                    }
                    minEls = mt.Element;

                    System.Collections.Generic.List<string> minElStr = new System.Collections.Generic.List<string>();
                    foreach (var m in minEls)
                    {
                        string tempId = m.Id;
                        if (tempId.Contains("::"))
                        {
                            string[] splitIds = System.Text.RegularExpressions.Regex.Split(tempId, "::");
                            tempId = splitIds[0];
                        }
                        minElStr.Add(tempId);
                    }

                    ////Fetch Common Lines items id
                    System.Collections.Generic.List<string> uniqueMinCommon = new System.Collections.Generic.List<string>(); 

                    foreach (var l in lineItms)
                    {
                        if (!minElStr.Contains(l))
                        {
                            uniqueMinCommon.Add(l);
                        }
                    }

                    if (uniqueMinCommon.Count == 0)
                    {
                        continue;
                    }

                    bool CanAddConsol = CommonData.IsAttributeAllowed(sh.LinkName, "Consolidated");
                    bool CanAddDate = CommonData.IsAttributeAllowed(sh.LinkName, "Date");
                    if (CommonData._IsFirstyrIPO)
                    {
                        CanAddDate = false;
                    }

                    bool CanAddRestated = CommonData.IsAttributeAllowed(sh.LinkName, "Restated");
                    bool present = false;
                    foreach (var linitm in uniqueMinCommon)
                    {
                        present = CheckLineItemPresent(linitm, elDims, CanAddDate, CanAddConsol, CanAddRestated, insData);
                        if (!uniqueMinIds.Contains(linitm) && present)
                        {
                            break;
                        }
                    }

                    if (present)
                    {
                        retArrySheets.Add(sh);
                    }
                }

                // The caller's minimum list is replaced, and the qualifying non-minimum sheets are
                // returned separately.
                allMinSheets = retArrySheets;
                return otherArryShts;
            }
            catch (Exception er)
            {
                // The error is logged and then thrown again, so the caller still sees the failure.
                iFile.iFileCustom.Utility.ApplicationLog.WriteLog(er);
                throw er;
            }
        }

        /// <summary>
        /// Check any other sheet if the data of min sheets are present
        /// </summary>
        /// <param name="linitm">Line Item Id</param>
        /// <param name="elTypDimHrefs">Element and typed dimensions</param>
        /// <param name="canAddDate">Can add date</param>
        /// <param name="canAddCompany">Can add company</param>
        /// <param name="canAddRestated">Can add restated</param>
        /// <param name="insData">Inst data</param>
        /// <returns>Has data is present or not</returns>
        private bool CheckLineItemPresent(string linitm, Dictionary<string, List<string>> elTypDimHrefs, bool canAddDate, bool canAddCompany, bool canAddRestated, InstanceData insData)
        {
            bool check = false;

            // Every fact of this element is gathered, and the filters below remove facts from this
            // local list.
            var insEls = insData.insEls.FindAll(p => p.ElementId == linitm);
            if (insEls != null && insEls.Count > 0)
            {
                // Dimension filtering runs only when consolidated or restated data is not allowed
                // for the sheet.
                if (!(canAddCompany && canAddRestated))
                {
                    string NatureOfReportConsolidatedDimension = string.Empty, RestatedDimension = string.Empty;
                    if (!string.IsNullOrEmpty(CommonData._APPCONFIG.NatureOfReportConsolidated))
                    {
                        // The config value is split on ':', and its second part is the dimension.
                        // Its ElementId form is compared with each context's dimension.
                        NatureOfReportConsolidatedDimension = CommonData._APPCONFIG.NatureOfReportConsolidated.Split(':')[1].ElementId();
                    }

                    // RestatedDimDom is split without an emptiness check, so it needs at least two
                    // ':'-separated parts.
                    RestatedDimension = CommonData._APPCONFIG.RestatedDimDom.Split(':')[1].ElementId();

                    for (int i = 0; i < insEls.Count; i++)
                    {
                        // The fact's context is looked up by contextRef. A member on a disallowed
                        // consolidated or restated dimension marks the fact for removal.
                        InstanceContext tempCtx = insData.insCtxs.Find(p => p.Id == insEls[i].contextRef);
                        bool valid = false;

                        foreach (var ex in tempCtx.explicitMembers)
                        {
                            if (ex.DimensionHref.ElementId() == NatureOfReportConsolidatedDimension && !canAddCompany)
                            {
                                valid = true;
                                break;
                            }
                            else if (ex.DimensionHref.ElementId() == RestatedDimension && !canAddRestated)
                            {
                                valid = true;
                                break;
                            }
                        }

                        // Only the first marked fact is removed, and then the scan stops.
                        if (valid)
                        {
                            insEls.RemoveAt(i);
                            break;
                        }
                    }
                }

                if (!canAddDate)
                {
                    // The date filter compares against the startup current period, with time parts
                    // dropped.
                    DateTime curStDt = GetPlaceholderValue.GlobalCurrentStartDate().Date;
                    DateTime curEnDt = GetPlaceholderValue.GlobalCurrentEndDate().Date;

                    var tempCtx = null as InstanceContext;
                    for (int i = 0; i < insEls.Count; i++)
                    {
                        tempCtx = insData.insCtxs.Find(p => p.Id == insEls[i].contextRef);
                        bool valid = false;

                        // An instant fact is kept only at the current end date, and a duration
                        // fact only when both its start and end equal the current period.
                        if (tempCtx.IsInstant)
                        {
                            if (tempCtx.InstanceDate != curEnDt)
                            {
                                valid = true;
                            }
                        }
                        else if (tempCtx.PeriodStartDate != curStDt || tempCtx.PeriodEndDate != curEnDt)
                        {
                            valid = true;
                        }

                        // As with the dimension filter, only the first mismatched fact is removed
                        // before the scan stops.
                        if (valid)
                        {
                            insEls.RemoveAt(i);
                            break;
                        }
                    }
                }
            }

            if (insEls != null && insEls.Count > 0)
            {
                // When the element has listed dimensions, a remaining fact counts only if its
                // context has an explicit member on every one of them.
                if (elTypDimHrefs.ContainsKey(linitm))
                {
                    foreach (var insEl in insEls)
                    {
                        bool valid = true;
                        List<string> tdm = elTypDimHrefs[linitm];
                        InstanceContext tempCtx = insData.insCtxs.Find(p => p.Id == insEl.contextRef);

                        foreach (var td in tdm)
                        {
                            bool found = false;
                            foreach (var ex in tempCtx.explicitMembers)
                            {
                                if (ex.DimensionHref.ElementId() == td)
                                {
                                    found = true;
                                    break;
                                }
                            }

                            if (!found)
                            {
                                valid = false;
                                break;
                            }
                        }

                        if (valid)
                        {
                            check = true;
                            break;
                        }
                    }
                }
                else
                {
                    // An element with no listed dimensions counts as present as soon as any fact
                    // remains.
                    check = true;
                }
            }

            return check;
        }

        /// <summary>
        /// Builds the date columns for a sheet. It starts from the layout dates of
        /// CustomDateEditor, then adds the periods of the contexts used by the matched facts,
        /// records each fact's element id on its column, and marks a column restated if any of its
        /// contexts has the restated dimension.
        /// </summary>
        public System.Collections.Generic.List<DateValue> GetDifferentDates(System.Collections.Generic.List<InstanceElement> mtchEles, Microsoft.Office.Interop.Excel.Worksheet ws, LayoutDetails lytDet, InstanceData insData, TemplateDateInfo dateInfo, string grpCmpTag = null)
        {
            System.Collections.Generic.List<DateValue> allDateValues = new System.Collections.Generic.List<DateValue>();
            CustomDateEditor custDateEditor = new CustomDateEditor();
            allDateValues.AddRange(custDateEditor.GetDifferentLayoutDates(lytDet, ws, grpCmpTag));

            // Each context is listed once; facts with an empty contextRef, or one that names no
            // known context, are skipped.
            System.Collections.Generic.List<InstanceContext> allicFromEl = new System.Collections.Generic.List<InstanceContext>();

            foreach (var s in mtchEles)
            {
                InstanceContext tempCtx = null;
                if (!string.IsNullOrEmpty(s.contextRef))
                {
                    tempCtx = insData.insCtxs.Find(p => s.contextRef == p.Id);
                    if (tempCtx != null)
                    {
                        if (!allicFromEl.Contains(tempCtx))
                        {
                            allicFromEl.Add(tempCtx);
                        }
                    }
                }
            }

            // Duration contexts are processed before instants, so an instant can join a duration
            // column that ends on the same day.
            foreach (var ic in allicFromEl)
            {
                if (!ic.IsInstant)
                {
                    bool inserted = false;
                    foreach (var al in allDateValues)
                    {
                        // A duration joins the first existing column with exactly the same start
                        // and end; otherwise it gets a new column.
                        if (al.StartDate == ic.PeriodStartDate && al.EndDate == ic.PeriodEndDate)
                        {
                            var el = mtchEles.FindAll(p => p.contextRef == ic.Id);
                            if (el != null && el.Count > 0)
                            {
                                foreach (var e in el)
                                {
                                    al.Elements.Add(e.ElementId);
                                }
                            }

                            // The restated flag is only ever set, never cleared, so one restated
                            // context marks the whole column.
                            if (ic.explicitMembers.Find(p => p.DimensionId == InstanceContext.RestatedDimensionId) != null)
                            {
                                al.IsRestated = true;
                            }
                            inserted = true;
                            break;
                        }
                    }

                    if (!inserted)
                    {
                        DateValue dateValu = new DateValue();
                        dateValu.StartDate = ic.PeriodStartDate;
                        dateValu.EndDate = ic.PeriodEndDate;
                        var el = mtchEles.FindAll(p => p.contextRef == ic.Id);
                        if (el != null && el.Count > 0)
                        {
                            foreach (var e in el)
                            {
                                dateValu.Elements.Add(e.ElementId);
                            }
                        }

                        if (ic.explicitMembers.Find(p => p.DimensionId == InstanceContext.RestatedDimensionId) != null)
                        {
                            dateValu.IsRestated = true;
                        }
                        allDateValues.Add(dateValu);
                    }
                }
            }

            foreach (var ic in allicFromEl)
            {
                if (ic.IsInstant)
                {
                    bool inserted = false;
                    foreach (var al in allDateValues)
                    {
                        // An instant joins the first column whose end date equals the instant
                        // date.
                        if (al.EndDate == ic.InstanceDate)
                        {
                            var inDates = mtchEles.FindAll(p => p.contextRef == ic.Id);
                            if (inDates != null && inDates.Count > 0)
                            {
                                foreach (var e in inDates)
                                {
                                    al.Elements.Add(e.ElementId);
                                }
                            }

                            if (ic.explicitMembers.Find(p => p.DimensionId == InstanceContext.RestatedDimensionId) != null)
                            {
                                al.IsRestated = true;
                            }
                            inserted = true;
                            break;
                        }
                    }

                    if (!inserted)
                    {
                        // An instant at the template's current end date with no column is counted
                        // as handled, but no column is created and its element ids are not
                        // recorded.
                        if (dateInfo.CurrentEndDate == ic.InstanceDate)
                        {
                            inserted = true;
                        }
                        else if (dateInfo.PreviousEndDate == ic.InstanceDate)
                        {
                            // An instant at the previous end date gets a new column spanning the
                            // template's previous period.
                            DateValue dtval = new DateValue();
                            dtval.StartDate = dateInfo.PreviousStartDate;
                            dtval.EndDate = dateInfo.PreviousEndDate;
                            if (ic.explicitMembers.Find(p => p.DimensionId == InstanceContext.RestatedDimensionId) != null)
                            {
                                dtval.IsRestated = true;
                            }
                            var el = mtchEles.FindAll(p => p.contextRef == ic.Id);
                            if (el != null && el.Count > 0)
                            {
                                foreach (var e in el)
                                {
                                    dtval.Elements.Add(e.ElementId);
                                }
                            }

                            allDateValues.Add(dtval);
                            inserted = true;
                        }
                        else if (dateInfo.Prev2PrevEndDate == ic.InstanceDate)
                        {
                            // An instant at the prev-to-prev end date gets a new column spanning
                            // the template's prev-to-prev period.
                            DateValue dtval = new DateValue();
                            dtval.StartDate = dateInfo.Prev2PrevStartDate;
                            dtval.EndDate = dateInfo.Prev2PrevEndDate;
                            if (ic.explicitMembers.Find(p => p.DimensionId == InstanceContext.RestatedDimensionId) != null)
                            {
                                dtval.IsRestated = true;
                            }
                            var el = mtchEles.FindAll(p => p.contextRef == ic.Id);
                            if (el != null && el.Count > 0)
                            {
                                foreach (var e in el)
                                {
                                    dtval.Elements.Add(e.ElementId);
                                }
                            }

                            allDateValues.Add(dtval);
                            inserted = true;
                        }
                    }

                    // Any other instant gets a one-year column ending on it. For example, an
                    // instant at 31 March gives a start of 1 April one year earlier.
                    if (!inserted)
                    {
                        DateValue dateValu = new DateValue();
                        dateValu.StartDate = ic.InstanceDate.AddYears(-1).AddDays(1);
                        dateValu.EndDate = ic.InstanceDate;
                        if (ic.explicitMembers.Find(p => p.DimensionId == InstanceContext.RestatedDimensionId) != null)
                        {
                            dateValu.IsRestated = true;
                        }
                        var el = mtchEles.FindAll(p => p.contextRef == ic.Id);
                        if (el != null && el.Count > 0)
                        {
                            foreach (var e in el)
                            {
                                dateValu.Elements.Add(e.ElementId);
                            }
                        }

                        allDateValues.Add(dateValu);
                    }
                }
            }

            return allDateValues;
        }

        /// <summary>
        /// Removed extra dates so that 2 minimum tagging will be in same section
        /// </summary>
        /// <param name="diffDates">Different Dates</param>
        /// <param name="prmElIds">Primary element Id</param>
        /// <returns>Different Dates</returns>
        public List<DateValue> RemoveExtraDates(List<DateValue> diffDates, List<PrimaryElement> prmElIds)
        {
            // Indexes are gathered first and removed afterwards, so the loops never change the
            // list they scan.
            List<int> removable = new List<int>();
            for (int i = 0; i < diffDates.Count; i++)
            {
                DateValue dt = diffDates[i];
                bool hasGoodMem = true;
                // A column qualifies only when every primary-element entry that matches one of its
                // element ids has the period-start label role. An id with no matching entry does
                // not disqualify it.
                foreach (var ele in dt.Elements)
                {
                    var t = prmElIds.FindAll(p => p.ElHref == ele);
                    if (t != null)
                    {
                        foreach (var te in t)
                        {
                            if (string.IsNullOrEmpty(te.LabelRole) || te.LabelRole != "http://www.xbrl.org/2003/role/periodStartLabel")
                            {
                                hasGoodMem = false;
                                break;
                            }
                        }
                    }

                    if (!hasGoodMem)
                    {
                        break;
                    }
                }

                if (!hasGoodMem)
                {
                    continue;
                }
                // A qualifying column is dropped when another column starts on the day after it
                // ends. For example, a column ending 31 March is dropped if another column starts
                // on 1 April.
                for (int j = 0; j < diffDates.Count; j++)
                {
                    if (dt.EndDate.AddDays(1) == diffDates[j].StartDate)
                    {
                        if (!removable.Contains(i))
                        {
                            removable.Add(i);
                        }

                        break;
                    }
                }
            }

            // Removing from the highest index down keeps the lower indexes valid. For example, [1,
            // 3] removes index 3 and then index 1.
            removable.Sort();
            removable.Reverse();

            foreach (var r in removable)
            {
                diffDates.RemoveAt(r);
            }

            // The list passed in is changed in place and also returned.
            return diffDates;
        }

        #endregion

        #region IndependentOrConsolidated

        /// <summary>
        /// Get Company Type
        /// </summary>
        /// <param name="contextInfo">Context Id</param>
        /// <returns>Consolidated or separate</returns>
        public string GetGroupCompanyType(List<TaxonomyLoader.InstanceContext> contextInfo)
        {
            // hyc records that some context carries the company domain dimension; foundConsol
            // records that some context does not, including contexts with no explicit members.
            bool hyc = false, foundConsol = false;
            foreach (var ctx in contextInfo)
            {
                bool foundMem = false;
                if (ctx.explicitMembers != null && ctx.explicitMembers.Count > 0)
                {
                    foreach (var ep in ctx.explicitMembers)
                    {

                        string dim = ep.DimensionHref;
                        string domain = GroupCompanyEditor.GetCompanyDomainString();

                        if (domain != null)
                        {
                            // The domain string is split on the hypercube-dimension-domain
                            // separator, and the part after '#' is kept. Both separators must be
                            // present for these indexes to exist.
                            domain = Regex.Split(domain, DomainElement.S_HycDimDom).ToArray()[1];
                            domain = domain.Split(new char[] { '#' })[1];
                            if (dim.ElementId() == domain)
                            {
                                hyc = true;
                                foundMem = true;
                                break;
                            }
                        }
                    }

                    // A context whose members include no company dimension counts as consolidated.
                    if (!foundMem)
                    {
                        foundConsol = true;
                    }

                    continue;
                }
                else
                {
                    foundConsol = true;
                }
            }

            string Ret = null;
            // A mixed instance returns null; only contexts without the member return
            // "Consolidated". Only contexts with it, or an empty context list, return "Separate".
            if (foundConsol && hyc)
            {
                Ret = null;
            }
            else if (foundConsol)
            {
                Ret = "Consolidated";
            }
            else
            {
                Ret = "Separate";
            }

            return Ret;
        }

        /// <summary>
        /// Safe cloning of Explicit Member
        /// </summary>
        /// <param name="target">Explicitmember</param>
        /// <returns>Cloned explicitmember</returns>
        private ExplicitMember GetClone(ExplicitMember target)
        {
            // A new object gets the listed properties, so later edits to the clone's fields leave
            // the source member unchanged.
            return new ExplicitMember()
            {
                Dimension = target.Dimension,
                DimensionHref = target.DimensionHref,
                DimensionNs = target.DimensionNs,
                DimensionId = target.DimensionId,
                DimensionOrder = target.DimensionOrder,
                Domain = target.Domain,
                DomainHref = target.DomainHref,
                DomainNs = target.DomainNs,
                DomainId = target.DomainId,
                DomainOrder = target.DomainOrder,
                isScenario = target.isScenario,
                TypedDomian = target.TypedDomian,
                TypedDtName = target.TypedDtName,
                TypedDtNs = target.TypedDtNs
            };
        }

        /// <summary>
        /// Reverse the typed dimension intance indedpendednt to consolidated or vice versa
        /// </summary>
        /// <param name="insData">Instance Data</param>
        public void ReverseSeperateMember(ref InstanceData insData)
        {
            // The config value is split on ':', with the second part the dimension and the third
            // the domain; an empty config leaves both empty.
            string noRepconDim = string.Empty, noRepConDom = string.Empty;
            if (!string.IsNullOrEmpty(CommonData._APPCONFIG.NatureOfReportConsolidated))
            {
                noRepconDim = CommonData._APPCONFIG.NatureOfReportConsolidated.Split(':')[1];
                noRepConDom = CommonData._APPCONFIG.NatureOfReportConsolidated.Split(':')[2];
            }

            ExplicitMember tempExl = null;
            bool found = false;

            // The first existing member with this dimension and domain in any context is cloned
            // and used as the template.
            foreach (var ic in insData.insCtxs)
            {
                if (ic.explicitMembers != null)
                {
                    foreach (var ex in ic.explicitMembers)
                    {
                        if (ex.DimensionHref.ElementId() == noRepconDim && ex.DomainHref.ElementId() == noRepConDom)
                        {
                            tempExl = GetClone(ex);
                            found = true;
                            break;
                        }
                    }
                }

                if (found)
                {
                    break;
                }
            }

            if (tempExl == null)
            {
                //// Find href for both dimension and domain
                string dimHref = txm.GetHrefById(noRepconDim);
                string dimNS = string.Empty, dimNm = string.Empty;
                txm.GetNamespaceNameForHref(dimHref, ref dimNS, ref dimNm);

                string domHref = txm.GetHrefById(noRepConDom);

                tempExl = new ExplicitMember();
                tempExl.DimensionHref = dimHref;
                tempExl.Dimension = noRepconDim;
                // The dimension id is set to the shared consolidated constant, the id
                // InstanceContext uses for this dimension.
                tempExl.DimensionId = InstanceContext.ConsolidatedDimensionId;
                tempExl.DimensionNs = dimNS;
                tempExl.Domain = noRepConDom;
                tempExl.DomainId = domHref.ElementId();
                tempExl.DomainHref = domHref;
                tempExl.DomainNs = dimNS;
                string id1 = string.Empty;
                string id2 = string.Empty;
                string href = string.Empty;
            }

            // Every context is toggled: one holding the member loses it, and one without it gains
            // a clone. For example, contexts A (with) and B (without) end as A without and B with.
            foreach (var ic in insData.insCtxs)
            {
                bool cont = false;
                if (ic.explicitMembers == null)
                {
                    // A null member list is created first, so a context with no members gains the
                    // member.
                    ic.explicitMembers = new List<ExplicitMember>();
                }
                for (int i = 0; i < ic.explicitMembers.Count; i++)
                {
                    ExplicitMember em = ic.explicitMembers[i];
                    // Matching here uses full hrefs, while the search above compared element ids.
                    if (em.DimensionHref == tempExl.DimensionHref && em.DomainHref == tempExl.DomainHref)
                    {
                        ic.explicitMembers.Remove(em);
                        cont = true;
                        break;
                    }
                }

                if (!cont)
                {
                    ExplicitMember tempInsEx = GetClone(tempExl);
                    ic.explicitMembers.Add(tempInsEx);
                }
            }
        }

        /// <summary>
        /// Remove restated member
        /// </summary>
        /// <param name="insData">Instance data</param>
        private void RemoveRestatedMember(ref InstanceData insData)
        {
            // The restated dimension and domain come from the second and third ':'-separated parts
            // of RestatedDimDom.
            string strRestatedCompositeStr = CommonData._APPCONFIG.RestatedDimDom;
            string strRestatedDim = strRestatedCompositeStr.Split(':')[1];
            string strRestatedDom = CommonData._APPCONFIG.RestatedDimDom.Split(':')[2];

            foreach (var ic in insData.insCtxs)
            {
                if (ic.explicitMembers != null)
                {
                    for (int i = 0; i < ic.explicitMembers.Count; i++)
                    {
                        ExplicitMember em = ic.explicitMembers[i];
                        // Members are matched by the element ids of their dimension and domain
                        // hrefs.
                        if (em.DimensionHref.ElementId() == strRestatedDim && em.DomainHref.ElementId() == strRestatedDom)
                        {
                            ic.explicitMembers.Remove(em);
                        }
                    }
                }
            }

            // Every layout's group and company dates lose their restated flag, so no restated
            // columns remain once the member is gone.
            if (GenDataInstance.lytElrProperties != null)
            {
                foreach (LayoutCustomPropertiesElr lytElr in GenDataInstance.lytElrProperties)
                {
                    foreach (LayoutCustomProperties lytCustProp in lytElr.layoutCustomProperties)
                    {
                        for (int i = 0; i < lytCustProp.groupDates.Count; i++)
                        {
                            lytCustProp.groupDates[i].IsRestated = false;
                        }

                        for (int i = 0; i < lytCustProp.compDates.Count; i++)
                        {
                            lytCustProp.compDates[i].IsRestated = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Modify Start and End date
        /// </summary>
        /// <param name="oldTemplateDate">Old Date Info</param>
        /// <param name="newTemplateDate">New date Info</param>
        /// <param name="insData">Instacne Data</param>
        private void ModifyStartEndDate(GroupDate oldTemplateDate, GroupDate newTemplateDate, ref InstanceData insData)
        {
            // One flag per template date records whether it changed, and only changed dates are
            // rewritten.
            bool currSEdate = oldTemplateDate.CurrentStartDate != newTemplateDate.CurrentStartDate;
            bool currEdate = oldTemplateDate.CurrentEndDate != newTemplateDate.CurrentEndDate;
            bool prevSEdate = oldTemplateDate.PreviousStartDate != newTemplateDate.PreviousStartDate;
            bool prevEdate = oldTemplateDate.PreviousEndDate != newTemplateDate.PreviousEndDate;

            // For a first-year IPO, previous-period dates are never moved.
            if (CommonData._IsFirstyrIPO)
            {
                prevSEdate = false;
                prevEdate = false;
            }

            foreach (InstanceContext ins in insData.insCtxs)
            {
                if (!ins.IsInstant)
                {
                    bool found = false;
                    if (currSEdate || currEdate)
                    {
                        // A duration context matching the old current pair moves to the new
                        // current pair. found stops the same context from also being checked
                        // against the previous pair.
                        if (oldTemplateDate.CurrentStartDate == ins.PeriodStartDate && oldTemplateDate.CurrentEndDate == ins.PeriodEndDate)
                        {
                            ins.PeriodStartDate = newTemplateDate.CurrentStartDate;
                            ins.PeriodEndDate = newTemplateDate.CurrentEndDate;
                            found = true;
                        }
                    }

                    if (!found && (prevSEdate || prevEdate))
                    {
                        if (oldTemplateDate.PreviousStartDate == ins.PeriodStartDate && oldTemplateDate.PreviousEndDate == ins.PeriodEndDate)
                        {
                            ins.PeriodStartDate = newTemplateDate.PreviousStartDate;
                            ins.PeriodEndDate = newTemplateDate.PreviousEndDate;
                        }
                    }
                }
                else
                {
                    // An instant moves for the first matching changed date only, checked in the
                    // order current start, current end, previous start, previous end.
                    if (currSEdate && ins.InstanceDate == oldTemplateDate.CurrentStartDate)
                    {
                        ins.InstanceDate = newTemplateDate.CurrentStartDate;
                    }
                    else if (currEdate && ins.InstanceDate == oldTemplateDate.CurrentEndDate)
                    {
                        ins.InstanceDate = newTemplateDate.CurrentEndDate;
                    }
                    else if (prevSEdate && ins.InstanceDate == oldTemplateDate.PreviousStartDate)
                    {
                        ins.InstanceDate = newTemplateDate.PreviousStartDate;
                    }
                    else if (prevEdate && ins.InstanceDate == oldTemplateDate.PreviousEndDate)
                    {
                        ins.InstanceDate = newTemplateDate.PreviousEndDate;
                    }
                }
            }

            if (GenDataInstance.lytElrProperties != null)
            {
                foreach (LayoutCustomPropertiesElr lytElr in GenDataInstance.lytElrProperties)
                {
                    foreach (LayoutCustomProperties lytCustProp in lytElr.layoutCustomProperties)
                    {
                        for (int i = 0; i < lytCustProp.groupDates.Count; i++)
                        {
                            bool found = false;
                            if (currSEdate || currEdate)
                            {
                                // Layout date entries are strings of the form
                                // "dd/MM/yyyy@dd/MM/yyyy". For example, "01/04/...@31/03/..." is
                                // replaced when it equals the old current pair.
                                if (oldTemplateDate.CurrentStartDate.ToString("dd/MM/yyyy") + "@" + oldTemplateDate.CurrentEndDate.ToString("dd/MM/yyyy") == lytCustProp.groupDates[i].strDate)
                                {
                                    lytCustProp.groupDates[i].strDate = newTemplateDate.CurrentStartDate.ToString("dd/MM/yyyy") + "@" + newTemplateDate.CurrentEndDate.ToString("dd/MM/yyyy");
                                    found = true;
                                }
                            }

                            if (!found && (prevSEdate || prevEdate))
                            {
                                if (oldTemplateDate.PreviousStartDate.ToString("dd/MM/yyyy") + "@" + oldTemplateDate.PreviousEndDate.ToString("dd/MM/yyyy") == lytCustProp.groupDates[i].strDate)
                                {
                                    lytCustProp.groupDates[i].strDate = newTemplateDate.PreviousStartDate.ToString("dd/MM/yyyy") + "@" + newTemplateDate.PreviousEndDate.ToString("dd/MM/yyyy");
                                }
                            }
                        }

                        // Company dates follow the same current-then-previous rule as group dates.
                        for (int i = 0; i < lytCustProp.compDates.Count; i++)
                        {
                            bool found = false;
                            if (currSEdate || currEdate)
                            {
                                if (oldTemplateDate.CurrentStartDate.ToString("dd/MM/yyyy") + "@" + oldTemplateDate.CurrentEndDate.ToString("dd/MM/yyyy") == lytCustProp.compDates[i].strDate)
                                {
                                    lytCustProp.compDates[i].strDate = newTemplateDate.CurrentStartDate.ToString("dd/MM/yyyy") + "@" + newTemplateDate.CurrentEndDate.ToString("dd/MM/yyyy");
                                    found = true;
                                }
                            }

                            if (!found && (prevSEdate || prevEdate))
                            {
                                if (oldTemplateDate.PreviousStartDate.ToString("dd/MM/yyyy") + "@" + oldTemplateDate.PreviousEndDate.ToString("dd/MM/yyyy") == lytCustProp.compDates[i].strDate)
                                {
                                    lytCustProp.compDates[i].strDate = newTemplateDate.PreviousStartDate.ToString("dd/MM/yyyy") + "@" + newTemplateDate.PreviousEndDate.ToString("dd/MM/yyyy");
                                }
                            }
                        }
                    }
                }
            }
        }

        // Modify Startup Data According to Instance
        public void InstanceModifyByStartup(ref InstanceData insData, bool forImpPriorYear, GroupDate OldTemplateDate, GroupDate NewTemplateDate)
        {
            // With no instance or no old template dates, nothing is changed.
            if (insData == null)
            {
                return;
            }
            else if (OldTemplateDate == null)
            {
                return;
            }

            // The instance's nature-of-report value is compared with the value the startup choice
            // maps to. An empty value on either side skips the swap.
            string currentNatureofReport = GetNatureofReportElementValue(insData);
            string expectedNatureOfReport = GroupCompanyConstant.GetInstanceValueFor(CommonData._NatureofReport);

            if (!string.IsNullOrEmpty(currentNatureofReport) && !string.IsNullOrEmpty(expectedNatureOfReport))
            {
                if (currentNatureofReport != expectedNatureOfReport)
                {
                    if (GenDataInstance.lytElrProperties != null)
                    {
                        //// only swtiching between comapy and consolidated
                        for (int i = 0; i < GenDataInstance.lytElrProperties.Count; i++)
                        {
                            for (int j = 0; j < GenDataInstance.lytElrProperties[i].layoutCustomProperties.Count; j++)
                            {
                                // When they differ, each layout's company and group date lists are
                                // swapped through a temporary copy.
                                List<DatesAttribute> tempDatesAtt = new List<DatesAttribute>();
                                tempDatesAtt.AddRange(GenDataInstance.lytElrProperties[i].layoutCustomProperties[j].compDates);
                                GenDataInstance.lytElrProperties[i].layoutCustomProperties[j].compDates.Clear();
                                GenDataInstance.lytElrProperties[i].layoutCustomProperties[j].compDates.AddRange(GenDataInstance.lytElrProperties[i].layoutCustomProperties[j].groupDates);
                                GenDataInstance.lytElrProperties[i].layoutCustomProperties[j].groupDates.Clear();
                                GenDataInstance.lytElrProperties[i].layoutCustomProperties[j].groupDates.AddRange(tempDatesAtt);
                            }
                        }
                    }
                }
            }

            //// Only if changed
            if (OldTemplateDate.CurrentStartDate != NewTemplateDate.CurrentStartDate
                || OldTemplateDate.CurrentEndDate != NewTemplateDate.CurrentEndDate
                || OldTemplateDate.PreviousStartDate != NewTemplateDate.PreviousStartDate
                || OldTemplateDate.PreviousEndDate != NewTemplateDate.PreviousEndDate)
            {
                // Contexts and layout dates are shifted only when at least one of the four
                // template dates changed.
                ModifyStartEndDate(OldTemplateDate, NewTemplateDate, ref insData);
            }

            // _PrevRestated is read as a boolean string, and the check runs only when the restated
            // choice changed since the previous run.
            if (!string.IsNullOrEmpty(CommonData._PrevRestated) && CommonData._IsRestated != Convert.ToBoolean(CommonData._PrevRestated))
            {
                string IsRestatedInst = GetValueFromInstanceForElementName(insData, StartupElementKeys.GetElementNameForStartupKey("_IsRestated"), null);
                // Restated members are removed only when the instance says restated and the
                // startup choice does not.
                if (IsRestatedInst == "Yes" && !CommonData._IsRestated)
                {
                    RemoveRestatedMember(ref insData);
                }
            }

            if (forImpPriorYear)
            {
                // For a prior-year import the same check runs even if the restated choice did not
                // change.
                string IsRestatedInst = GetValueFromInstanceForElementName(insData, StartupElementKeys.GetElementNameForStartupKey("_IsRestated"), null);
                if (IsRestatedInst == "Yes" && !CommonData._IsRestated)
                {
                    RemoveRestatedMember(ref insData);
                }
            }
        }

        public string GetNatureofReportElementValue(InstanceData insData)
        {
            // The element id comes from the ConsolidatedElementId app setting, and facts are
            // matched on the element id of their href.
            string elementId = System.Configuration.ConfigurationManager.AppSettings["ConsolidatedElementId"];
            if (!string.IsNullOrEmpty(elementId))
            {
                InstanceElement insEle = insData.insEls.Find(p => p.ElementHref.ElementId() == elementId);
                if (insEle != null)
                {
                    return insEle.value;
                }
            }

            // An empty string, not null, means no setting or no fact; InstanceModifyByStartup
            // treats that as nothing to compare.
            return string.Empty;
        }

        #endregion

        #region Get All Files Recursively, used extensions dragged

        /// <summary>
        /// All file recursively
        /// </summary>
        /// <param name="tmpFilePath">File path</param>
        /// <param name="files">OutPut Files</param>
        public void GetAllFilesRecursive(string tmpFilePath, ref List<string> files)
        {
            // Files in the current folder are added before subfolders are visited, depth-first.
            // The caller's list is appended to, not cleared, and duplicates are not removed.
            string[] strFiles = System.IO.Directory.GetFiles(tmpFilePath);
            files.AddRange(strFiles.ToList());

            string[] subFolders = System.IO.Directory.GetDirectories(tmpFilePath);

            if (subFolders != null && subFolders.Length > 0)
            {
                foreach (string folder in subFolders)
                {
                    GetAllFilesRecursive(folder, ref files);
                }
            }
        }
        #endregion

        #region Migration From PrototypehProjLoad to handle drug and drop of folder and xbrl.zip file
        /// <summary>
        /// Load taxonomy Beforer import operation
        /// </summary>
        /// <param name="instancePath">Instance Path</param>
        /// <param name="txVer">Tax Version</param>
        /// <param name="schemaFile">Schema File Path</param>
        /// <returns>Load taxonomy success or failure</returns>
        public bool LoadTaxonomyBeforeImport(string instancePath, string txVer, string schemaFile)
        {
            // A missing instance path and a missing version give separate error messages.
            if (string.IsNullOrEmpty(instancePath))
            {
                MsgBox.Show(MessageResource.BP02_05_EM09, MessageBoxIcon.Error);
                return false;
            }

            if (string.IsNullOrEmpty(txVer))
            {
                MsgBox.Show(MessageResource.BP02_05_EM13, MessageBoxIcon.Error);
                return false;
            }

            // The taxonomy is loaded from DataStructure.TaxonomySelectedFilePath, not from txVer
            // or schemaFile, so that field must already be set.
            if (!string.IsNullOrEmpty(DataStructure.TaxonomySelectedFilePath))
            {
                string path = DataStructure.TaxonomySelectedFilePath;
                Startup objSupp = new Startup();
                // The progress form runs Startup.LoadTaxonomyAtStart with the path, and true is
                // returned once the form has run.
                ProgressForm form = new iFile.iFileCore.UI.Forms.ProgressForm(objSupp.LoadTaxonomyAtStart, path, "Loading Taxonomy", "Loading Taxonomy", string.Empty, "Loading Taxonomy");
                form.RunProgressForm();
                return true;
            }
            else
            {
                MsgBox.Show(MessageResource.BP02_05_EM13, MessageBoxIcon.Error);
                return false;
            }
        }

        #endregion
    }
}
