/*
 * Loads a prior-year XBRL instance into the open Excel workbook. PopulateImportedDataInSheet first
 * reshapes the instance in place: it cleans typed members, strips the consolidation dimension and
 * moves previous-duration facts to contexts shifted forward a year. It also maps dropdown and
 * country values and flips the sign of negated members. PriorYearDataHelper then adjusts the
 * instance for startup, and the period strings held in fields are built. Sheets are unlocked and
 * filled through CallPopulateImportedData, with up to five passes and any leftover failures
 * reported, then relocked while the import flags are cleared.
 */
namespace iFile.iFileCore.Classes
{
    using Microsoft.Office.Interop.Excel;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Runtime.Serialization.Formatters.Binary;
    using System.Web;
    using System.Windows.Forms;
    using TaxonomyLoader;
    using iFile.iFileCore.UI.Forms;
    using iFile.iFileCustom.Utility;

    internal partial class PriorYearData
    {
        /// <summary>
        /// The instance being imported. It is replaced by args.insd when one is supplied and is
        /// otherwise kept from earlier use; the code below changes its contexts and elements in
        /// place.
        /// </summary>
        private InstanceData insData;
        private TaxonomyManaging txm;
        private SheetEditorBL shtBl;
        private DateTimeFormatInfo dtfi;
        /// <summary>
        /// Filled from the taxonomy's negative-multiplier elements after the instance has been
        /// modified and before the sheets are populated.
        /// </summary>
        private List<string> negativeElementIds;
        private List<string> TypedAxisDefaultLinItmHrefs;
        /// <summary>
        /// Periods in "dd/MM/yyyy@dd/MM/yyyy" form. The previous and old-previous pairs are set to
        /// null when their previous string equals the current one.
        /// </summary>
        private string _StEnDateStr;
        private string _PrvStEnDateStr;
        private string _PrvToPrvStEnDate;
        private string _OldPrvStEnDateStr;
        private string _OldPrvToPrvStEnDate;
        /// <summary>
        /// Read only to build the old-previous strings; a null value or a MinValue previous start
        /// leaves them unassigned.
        /// </summary>
        private GroupDate _gpOldDate;
        private bool ToImportAll;
        /// <summary>
        /// Filled only when the import comes from the toolbox prior-year path.
        /// </summary>
        private List<FootNotes> fnsWithoutText;

        private void PopulateImportedDataInSheet(object _args)
        {

            var _Progress = ProgressForm.ActiveInstance();
            // The untyped parameter carries an ImportPriorYearArgs.
            ImportPriorYearArgs args = _args as ImportPriorYearArgs;
            this.ToImportAll = args.flagImportAll;
            if (args.insd != null)
            {
                this.insData = args.insd;
            }

            PriorYearDataHelper priorYearHelper = new PriorYearDataHelper();
            this.TypedAxisDefaultLinItmHrefs = this.txm.GetTypedAxisDefaultLineItems();
            // When the instance holds the configured sheet element, its value is passed to
            // CommonData.SetEASheet.
            var ee = this.insData.insEls.Find(p => p.ElementId == CommonData._APPCONFIG.EasheetElementId);
            if (ee != null)
            {
                CommonData.SetEASheet(ee.value);
            }

            string dimensionforConsElement = string.Empty;
            // For "Separate" filings, the dimension to strip is taken from the consolidated
            // nature-of-report setting: the text after ':' and then its second '_' segment. For
            // example, "p:ns_ConsAxis" gives "ConsAxis".
            if (FilingInformationExec.GetValueForFilingInfoElement(FilingInfoConstant.ConsolidatedElementId) == "Separate")
            {
                string[] natureOfreportSplitString = CommonData._APPCONFIG.NatureOfReportConsolidated.Split(':');

                dimensionforConsElement = natureOfreportSplitString[1].Split('_')[1];
            }


            // Each context's members are normalised, and members on the stripped dimension are
            // removed.
            for (int i = 0; i < this.insData.insCtxs.Count; i++)
            {
                for (int j = 0; j < this.insData.insCtxs[i].explicitMembers.Count; j++)
                {
                    TaxonomyLoader.ExplicitMember entM = this.insData.insCtxs[i].explicitMembers[j];
                    if (entM.TypedDomian != null)
                    {
                        string Type = "";
                        var typ = XbrlType.GetSimpleRestrictionForType(entM.TypedDtName, entM.TypedDtNs, ref Type);
                        // A typed value of the XML Schema date type is rewritten in
                        // TemplateDateFormat when it parses. An unparseable date is left as it is,
                        // and any other type is HTML-decoded.
                        if (Type == "http://www.w3.org/2001/XMLSchema:date")
                        {
                            DateTime dt = DateTime.MinValue;
                            if (DateTime.TryParse(entM.TypedDomian, out dt))
                            {
                                this.insData.insCtxs[i].explicitMembers[j].TypedDomian = System.Convert.ToDateTime(dt, this.dtfi).ToString(DateConstant.TemplateDateFormat);
                            }
                        }
                        else
                        {
                            this.insData.insCtxs[i].explicitMembers[j].TypedDomian = HttpUtility.HtmlDecode(this.insData.insCtxs[i].explicitMembers[j].TypedDomian);
                        }
                    }

                    if (!string.IsNullOrEmpty(dimensionforConsElement))
                    {
                        if (entM.Dimension == dimensionforConsElement)
                        {
                            // Stepping j back after RemoveAt keeps the member that slid into slot
                            // j from being skipped.
                            this.insData.insCtxs[i].explicitMembers.RemoveAt(j);
                            j--;
                        }
                    }
                }

            }

            // Holds the second '_' segment of each configured negated member, so "ns_Member" gives
            // "Member". An entry with no '_' throws in Split and is dropped by the empty catch.
            List<string> negList = new List<string>();
            for (int i = 0; i < CommonData._APPCONFIG.NegatedDomainMember.Count; i++)
            {
                try
                {
                    negList.Add(CommonData._APPCONFIG.NegatedDomainMember[i].Split('_')[1]);
                }
                catch
                {
                }
            }

            for (int i = 0; i < this.insData.insEls.Count; i++)
            {
                // A previous-duration fact gets a deep copy of its context made through
                // BinaryFormatter, so the original context stays untouched for other facts that
                // share it. The copy is then moved forward one year, so 01/04/2022–31/03/2023
                // becomes 01/04/2023–31/03/2024.
                if (CommonData._APPCONFIG.DurationPreviousElements.Contains(this.insData.insEls[i].ElementId))
                {
                    TaxonomyLoader.InstanceContext ocT = null;
                    TaxonomyLoader.InstanceContext ic = null;
                    foreach (var ctx in this.insData.insCtxs)
                    {
                        if (ctx.Id == this.insData.insEls[i].contextRef)
                        {
                            ic = ctx;
                            break;
                        }
                    }

                    using (var ms = new MemoryStream())
                    {
                        var formatter = new BinaryFormatter();
                        formatter.Serialize(ms, ic);
                        ms.Seek(0, SeekOrigin.Begin);
                        var formatter2 = new BinaryFormatter();
                        ocT = formatter2.Deserialize(ms) as TaxonomyLoader.InstanceContext;
                    }
                    ocT.PeriodStartDate = ocT.PeriodStartDate.AddYears(1);
                    ocT.PeriodEndDate = ocT.PeriodEndDate.AddYears(1);
                    bool flag = false;
                    // SetID gives the copy an id against the existing contexts. The copy is only
                    // added when no equal context is there (the flag comes back false); the
                    // element is always repointed to ocT.Id.
                    ocT.SetID(this.insData.insCtxs, ref flag);
                    if (!flag)
                    {
                        this.insData.insCtxs.Add(ocT);
                    }
                    this.insData.insEls[i].contextRef = ocT.Id;
                }
                // A stored dropdown code is replaced by its description; when no description is
                // found, the code is kept.
                if (FilingInformation.CustomDropdown.IsCustomDropdown(this.insData.insEls[i].ElementId))
                {

                    var elValue = this.insData.insEls[i].value;
                    var valDesc = FilingInformation.CustomDropdown.GetDesc(this.insData.insEls[i].ElementId, elValue);
                    if (!string.IsNullOrEmpty(valDesc))
                    {
                        this.insData.insEls[i].value = valDesc;
                    }
                }


                // A country value longer than two characters is treated as a name and mapped back
                // to its key in _COUNTRY. A name with no match yields null from FirstOrDefault,
                // and that null is stored. A null value throws on Length and is swallowed.
                if (CommonData._COUNTRYELEMENT.Contains(this.insData.insEls[i].ElementId))
                {
                    try
                    {
                        string CountryCode = this.insData.insEls[i].value;
                        if (CountryCode.Length > 2)
                        {
                            CountryCode = CommonData._COUNTRY
                                .Where(page => {
                                    return page.Value == CountryCode;
                                })
                                  .Select(page => {
                                      return page.Key;
                                  })
                                  .FirstOrDefault();

                            this.insData.insEls[i].value = CountryCode;
                        }
                    }
                    catch
                    {
                    }
                }
            

                foreach (string item in negList)
                {
                    if (string.IsNullOrEmpty(item))
                    {
                        continue;
                    }
                    if (this.insData.insEls[i].contextRef.Contains("_" + item))
                    {
                        try
                        {
                            this.insData.insEls[i].value = (System.Convert.ToDouble(this.insData.insEls[i].value) * -1).ToString();
                        }
                        catch
                        {
                        }
                        break;
                    }
                }

            }


            // The instance is passed by ref, so the helper may replace the instance itself as well
            // as change its contents.
            priorYearHelper.InstanceModifyByStartup(ref this.insData, args.flagImportPrior, args.OldTemplateDate, args.NewTemplateDate);
            this.negativeElementIds = this.txm.GetNegativeMultiplierElementIds();
            // For example, a current period of 01/04/2023 to 31/03/2024 gives
            // "01/04/2023@31/03/2024".
            this._StEnDateStr = GetPlaceholderValue.GlobalCurrentStartDate().ToString("dd/MM/yyyy") + '@' + GetPlaceholderValue.GlobalCurrentEndDate().ToString("dd/MM/yyyy");
            if (!CommonData._IsFirstyrIPO)
            {
                this._PrvStEnDateStr = GetPlaceholderValue.GlobalPreviousStartDate().ToString("dd/MM/yyyy") + '@' + GetPlaceholderValue.GlobalPreviousEndDate().ToString("dd/MM/yyyy");
                this._PrvToPrvStEnDate = GetPlaceholderValue.GlobalPreviousToPreviousStartDate().ToString("dd/MM/yyyy") + '@' + GetPlaceholderValue.GlobalPreviousToPreviousEndDate().ToString("dd/MM/yyyy");
            }
            // A previous period equal to the current one clears both previous strings.
            if (this._StEnDateStr == this._PrvStEnDateStr)
            {
                this._PrvStEnDateStr = null;
                this._PrvToPrvStEnDate = null;
            }

            if (_gpOldDate != null && _gpOldDate.PreviousStartDate != DateTime.MinValue)
            {
                this._OldPrvStEnDateStr = _gpOldDate.PreviousStartDate.ToString("dd/MM/yyyy") + '@' + _gpOldDate.PreviousEndDate.ToString("dd/MM/yyyy");
                DateTime dtm = _gpOldDate.PreviousStartDate;
                var dtpPrevStart = dtm.AddYears(-1);
                // Old previous-to-previous runs from one year before the old previous start up to
                // the day before the old previous start. For example, a previous start of
                // 01/04/2023 gives 01/04/2022@31/03/2023.
                var dtpPrevEnd = dtm.AddDays(-1);
                this._OldPrvToPrvStEnDate = dtpPrevStart.ToString("dd/MM/yyyy") + '@' + dtpPrevEnd.ToString("dd/MM/yyyy");

            }

            // Clears the old-previous pair in the same way when its previous string matches the
            // current period.
            if (this._StEnDateStr == this._OldPrvStEnDateStr)
            {
                this._OldPrvStEnDateStr = null;
                this._OldPrvToPrvStEnDate = null;
            }
            // Sheets must be unlocked before values are written; they are locked again once every
            // pass has run.
            Startup.UnlockAllSheets(string.Empty);

            List<string> importFailedsheets = new List<string>();
            // Every active sheet whose uppercased name is not in _LOCKEDSHEETNAMES starts out on
            // the failed list, so the first pass tries all of them.
            foreach (Worksheet eSheet in CommonData._WORKBOOK.Sheets)
            {
                if (CommonData._LOCKEDSHEETNAMES.Contains(eSheet.Name.ToUpper()))
                {
                    continue;
                }

                var sht = shtBl.GetSheetDetails(eSheet.Name, false, false);
                if (sht?.IsActive != true)
                {
                    continue;
                }
                importFailedsheets.Add(eSheet.Name);
            }

            int i1 = 0;
            Exception outEx = null;
            if (iFile.iFileCore.UI.Forms.EditXbrlData.FromToolboxPriorYear)
            {
                fnsWithoutText = FootNotes.GetAllFootnotesWithoutText(true);
            }
            // Each pass returns the sheets that still failed and retries only those, for at most
            // five passes; outEx keeps the exception handed back by the passes.
            while (importFailedsheets.Count > 0 && i1 < 5)
            {
                importFailedsheets = this.CallPopulateImportedData(importFailedsheets, args,ref outEx);
                i1 = i1 + 1;
            }

            // The sheets still failing are listed, comma-separated, after the general message.
            if (importFailedsheets.Count > 0)
            {
                ApplicationLog.WriteLog(outEx);
                ApplicationLog.WriteLog(outEx);
                MsgBox.Show(MessageResource.GEN_02 + Environment.NewLine + "Import Instance failed for: " + Environment.NewLine + string.Join(",", importFailedsheets.ToArray()), outEx);
            }

            Startup.LockAllSheets(string.Empty);

            var nor = priorYearHelper.GetNatureofReportElementValue(this.insData);
            var giElmVal = GroupCompanyConstant.GetInstanceValueFor(CommonData._NatureofReport);

            // Clears the import markers in the filing-information window, in CommonData and in the
            // IsImport filing-information element.
            FilingInformation.FilingInformationWin.IsImportData = 0;
            CommonData.IsImportInstance = false;
            FilingInformationElementData.SetValue(FilingInfoConstant.IsImportId, "0");

        }
    }
}
