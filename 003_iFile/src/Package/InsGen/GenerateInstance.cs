/*
 * Builds an XBRL instance from the active, visible sheets of the open workbook, validates it and
 * saves it. CreateInstance collects facts sheet by sheet through CallGenerateInstanceMultiple,
 * retrying sheets that throw. It then stores the collected data in static fields and, when no
 * errors are found, calls GenerateInstanceXml. That method reads only those statics. With
 * extension it renumbers arcs, computes relative schema paths through SetSchemaPathsForInstance
 * and SetRelatedPath, and writes the schema plus the presentation, calculation, definition and
 * label linkbases beside the instance in a temp folder. It then runs the external validator and
 * either shows its errors or saves the instance after confirmation.
 */
namespace iFile.Package.InsGen
{
    #region USING DIRECTIVES

    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Configuration;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Windows.Forms;
    using System.Xml.Linq;
    using ZenvaNia.Classes;
    using ZenvaNia.Package;
    using iFile.Classes;
    using iFile.TaxonomyViewer;
    using Microsoft.Office.Interop.Excel;
    using Objects = TaxonomyLoader;
    using XML = TaxonomyLoader;
    using Manage = TaxonomyLoader;
    using XL = Microsoft.Office.Interop.Excel;
    using Project = iFile.Project;

    #endregion

    /// <summary>
    /// Each object has its own extension flag and scratch arc lists, but the data gathered by
    /// CreateInstance reaches GenerateInstanceXml through static fields. That data is shared by
    /// every object of this class, and the latest CreateInstance run replaces it.
    /// </summary>
    internal class GenerateInstance
    {
        //indicates if instance is with extension or not
        private bool _WithExtension = false;

        /// <summary>
        /// Scratch list that CreatePresentationArcs replaces on each call and
        /// CreatePresentationArcsRecursive appends to. The list returned is this field's object, so
        /// a later call swaps in a new list and leaves an earlier result untouched.
        /// </summary>
        private List<Objects.PresentationArc> m_PresArcs;
        /// <summary>
        /// Replaced at the start of each CreateDefinitionArcs call. It is also searched during that
        /// call, so the same domain-member arc is not added twice within one link.
        /// </summary>
        private List<Objects.DefinitionArc> m_DefArcs;

        /// <summary>
        /// Static hand-off from CreateInstance to GenerateInstanceXml. CreateInstance assigns all
        /// eight together, and GenerateInstanceXml reads them without null checks. If
        /// GenerateInstanceXml runs before any CreateInstance, it meets nulls and ends in its
        /// catch-all with the technical-error message.
        /// </summary>
        private static List<Objects.DefinitionArc> _defaultDefArcs = null;
        private static List<Objects.DefinitionLink> _DfLinks = null;
        private static List<Objects.PresentationLink> _PrLinks = null;
        private static List<Objects.CalculationLink> _CaLinks = null;
        private static Dictionary<string, string> _allPrfNs = null;
        private static List<string> _NamespacesUsed = null;
        private static Objects.InstanceData _insd = null;
        /// <summary>
        /// Hypercube hrefs. GenerateInstanceXml moves presentation and definition arcs whose target
        /// is in this list to the front of their link.
        /// </summary>
        private static List<string> _allHycs = null;

        /// <summary>
        /// File names for the final package. GenerateInstanceXml recreates the list on each run and
        /// adds the instance file name only when no extension is generated.
        /// </summary>
        public static List<string> lstFinalFile = null;

        /// <summary>
        /// Shared lookup object used for the prefix/namespace map in CreateInstance and for the
        /// entry point's role types in GenerateInstanceXml.
        /// </summary>
        Manage.TaxonomyManaging txm = new Manage.TaxonomyManaging();
        /// <summary>
        /// Folder part of the entry schema path relative to the extension folder, with forward
        /// slashes and a trailing slash, e.g. a/b/. SetSchemaPathsForInstance sets it and
        /// SetRelatedPath reads it, so it is meaningful only after the former has run on this
        /// object.
        /// </summary>
        string difPath = "";

        //intializations
        public GenerateInstance(bool withExtension)
        {
            // The flag decides whether CreateInstance registers the extension prefix, and whether
            // GenerateInstanceXml builds and writes the extension schema and linkbases.
            _WithExtension = withExtension;
        }

        // method for getting values from Excel sheet and take into different tables
        public void CreateInstance()
        {
            BackgroundForm.SetLabel(LngLbl.Get("Generating XBRL Instance"));

            ValidateData DataValidation = new ValidateData();
            Objects.InstanceData insd = new Objects.InstanceData();
            List<Objects.DefinitionArc> defaultDefArcs = new List<Objects.DefinitionArc>();
            List<Objects.DefinitionLink> dfLinks = new List<Objects.DefinitionLink>();
            List<Objects.PresentationLink> prLinks = new List<Objects.PresentationLink>();
            List<Objects.CalculationLink> caLinks = new List<Objects.CalculationLink>();
            List<string> allHycs = new List<string>();

            // Supplies the extension prefix, namespace and schema file name. GenerateInstanceXml
            // creates its own copy for the file names it writes.
            GenerationDetails details = new GenerationDetails();
            if (details == null)
            {
                throw new Exception("Layout Error>> " + LngLbl.Get("Error fetching generation details"));
            }

            // These namespace steps run before the try block. An exception here therefore reaches
            // the caller instead of the catch-all below, e.g. Dictionary.Add throwing
            // ArgumentException when the extension prefix is already a taxonomy prefix.
            Dictionary<string, string> allPrfNs = txm.GetAllPrefixNamespaces();
            if (_WithExtension) allPrfNs.Add(details.Prefix, details.Namespace);

            // NamespacesPrefix is the inverse map, namespace to prefix, rebuilt on every run. If
            // two prefixes map to one namespace, Add throws here.
            XML.InstanceClass.NamespacesPrefix = new Dictionary<string, string>();
            foreach (string ns in allPrfNs.Keys)
            {
                XML.InstanceClass.NamespacesPrefix.Add(allPrfNs[ns], ns);
            }

            // NamespacesUsed, insd, errorList, dblId and AllSheetsEmpty are passed by ref through
            // every sheet and every retry pass. All sheets therefore add to one instance and one
            // error list.
            List<string> NamespacesUsed = new List<string>();

            List<ZenvaNia.Classes.ErrorResult> errorList = new List<ErrorResult>();
            double dblId = 0;
            bool AllSheetsEmpty = true;
            try
            {
                dblId = 0; AllSheetsEmpty = true;

                // Shared CommonData state is reset per run so values from an earlier generation do
                // not leak into this one.
                CommonData.LayoutCellPropertiesList = new List<LayoutCellProperties>();
                CommonData.isValueNegative = false;

                CommonData.FootnoteErrors = new List<ErrorResult>();

                // This first pass only filters. Sheets whose upper-cased names are locked, and
                // sheets with missing or inactive details, are dropped before any data is read.
                List<string> allSheets = new List<string>();
                SheetEditorBL sheetsBL = new SheetEditorBL();
                foreach (XL.Worksheet wsh in CommonData._WORKBOOK.Worksheets)
                {
                    if (CommonData._LOCKEDSHEETNAMES.Contains(wsh.Name.ToUpper())) continue;
                    SheetDetails shtDet = sheetsBL.GetSheetDetails(wsh.Name, false, false);

                    if (shtDet == null || !shtDet.IsActive) continue;
                    allSheets.Add(wsh.Name);
                }

                // Up to five passes are made, and each pass returns only the sheets that threw so
                // the next pass retries just those. Example: sheets A, B, C with B failing once
                // give [B] after pass one and [] after pass two, which ends the loop. exc keeps
                // the last exception caught in any pass.
                int cntRets = 0; Exception exc = null;
                while (cntRets < 5 && allSheets.Count > 0)
                {
                    allSheets = CallGenerateInstanceMultiple(allSheets, ref errorList, ref AllSheetsEmpty, ref dblId, ref NamespacesUsed, ref insd, ref exc);
                    cntRets++;
                }
                // Sheets still failing after five passes abort the whole run. No instance is
                // written, and the message lists their names with the last exception.
                if (allSheets.Count > 0)
                {
                    BackgroundForm.CloseBackgroundForm();
                    CommonData.LayoutCellPropertiesList = null;
                    CommonData.GcCollect();
                    MessageBox.Show("Generate-Instance failed for: " + Environment.NewLine + string.Join(",", allSheets.ToArray()) + Environment.NewLine + exc, "BRADENO iFile");
                    return;
                }
                // AllSheetsEmpty stays true unless a sheet's FillInstanceData clears it. The
                // empty-data error is left out when the return code is listed in
                // CommonData.lstBlankInstance, so those returns can proceed with no facts.
                if (AllSheetsEmpty)
                {
                    bool isFactAdded = true;
                    ErrorResult objerror = new ErrorResult() { ErrorId = "XBRL Error", DispRuleId = "XBRL Error", ErrorType = "Error", ErrorMessage = "All Data sheets are Empty", ErrorQuest = string.Empty, ExtendedLink = string.Empty };
                    string retCode = Project.GetPlaceholderValue.GetReturnCode();
                    if (!string.IsNullOrEmpty(retCode))
                    {
                        if (CommonData.lstBlankInstance.Contains(retCode))
                        {
                            isFactAdded = false;
                        }
                    }
                    if (isFactAdded)
                    {
                        errorList.Add(objerror);
                    }
                }

                // The statics are set here, before any validation, because GenerateInstanceXml
                // reads nothing else. The link and hypercube lists assigned are the ones created
                // at the top of this method.
                _defaultDefArcs = defaultDefArcs; _DfLinks = dfLinks; _PrLinks = prLinks; _CaLinks = caLinks;
                _allPrfNs = allPrfNs; _NamespacesUsed = NamespacesUsed; _insd = insd; _allHycs = allHycs;

                // Sheet-level errors stop the run and open the validation window. The XML is
                // written only when errorList is empty and ValidateInstanceDoc accepts insd.
                if (errorList.Count > 0)
                {
                    BackgroundForm.CloseBackgroundForm();
                    ValidationWindow.CloseExistingWindows();
                    ValidationWindow newvalWindow = new ValidationWindow();
                    CommonData.newvalWindow = newvalWindow;
                    newvalWindow.LoadDataGrid(errorList, CommonData.isOnlyValidate, false);
                    newvalWindow.Show();
                }
                else
                {
                    bool canGenerate = true;

                    ValidateInstance vi = new ValidateInstance();
                    // When ValidateInstanceDoc rejects the data, the window is filled from the
                    // validator's own ErrorList, not from errorList.
                    if (!vi.ValidateInstanceDoc(insd))
                    {
                        BackgroundForm.CloseBackgroundForm();
                        ValidationWindow.CloseExistingWindows();
                        ValidationWindow newvalWindow = new ValidationWindow();
                        CommonData.newvalWindow = newvalWindow;
                        newvalWindow.LoadDataGrid(vi.ErrorList, CommonData.isOnlyValidate, false);
                        newvalWindow.Show();
                        canGenerate = false;
                    }

                    if (canGenerate)
                    {
                        BackgroundForm.SetLabel(LngLbl.Get("Generating XML files"));
                        GenerateInstanceXml();
                    }
                }
            }
            catch (Exception e)
            {
                // Any other exception ends here, including an OutOfMemoryException rethrown from a
                // sheet pass. It is logged and shown as a generic message.
                BackgroundForm.CloseBackgroundForm();
                AppLog.AddtoExceptionLog(e);
                MessageBox.Show("A technical error has occured, please retry the action you had performed", "BRADENO iFile", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                CommonData.GcCollect();
            }
            // The early return after repeated sheet failures skips this call but still runs the
            // finally block; that path closes the form itself beforehand.
            BackgroundForm.CloseBackgroundForm();

        }

        /// <summary>
        /// Processes each named sheet once and returns the names that threw; that list is the input
        /// for CreateInstance's next retry pass. Details are reloaded here with true, true.
        /// Inactive sheets and sheets that are not fully visible are skipped without being
        /// returned, so they are not retried.
        /// </summary>
        private List<string> CallGenerateInstanceMultiple(List<string> allSheets, ref List<ZenvaNia.Classes.ErrorResult> errorList, ref bool AllSheetsEmpty, ref double dblId, ref List<string> NamespacesUsed,
            ref Objects.InstanceData insd, ref Exception exception)
        {
            List<string> retShts = new List<string>();
            foreach (string shName in allSheets)
            {
                try
                {
                    XL.Worksheet wsh = CommonData._WORKBOOK.Sheets[shName] as Worksheet;
                    SheetDetails shtDet = null;
                    SheetEditorBL sheetsBL = new SheetEditorBL();
                    shtDet = sheetsBL.GetSheetDetails(wsh.Name, true, true);

                    if (!shtDet.IsActive) continue;
                    // Excel's XlSheetVisibility.xlSheetVisible is -1, so hidden (0) and very
                    // hidden (2) sheets are skipped.
                    if ((int)wsh.Visible != -1) continue;

                    GenDataInstance gdins = new GenDataInstance();
                    // FillInstanceData adds this sheet's facts and errors to the shared ref
                    // arguments. A sheet that throws is handed back and read again from the start
                    // in the next pass.
                    gdins.FillInstanceData(wsh, ref errorList, ref AllSheetsEmpty, ref dblId, ref NamespacesUsed, ref insd);

                }
                catch (Exception e)
                {
                    // OutOfMemoryException is not retried. It escapes both this pass and the retry
                    // loop and ends in CreateInstance's catch.
                    if (e.GetType() == typeof(OutOfMemoryException)) throw e;
                    exception = e;
                    retShts.Add(shName);
                    CommonData.GcCollect();
                }
                CommonData.GcCollect();
            }//end of foreach sheet 
            return retShts;
        }

        /// <summary>
        /// Writes the instance and, with extension, the schema and linkbases into a freshly reset
        /// temp folder. It checks the written linkbases for self-arcs and duplicate arcs, then runs
        /// the external validator and saves. All its input comes from the statics set by
        /// CreateInstance.
        /// </summary>
        public void GenerateInstanceXml()
        {
            BackgroundForm.SetLabel(LngLbl.Get("Generating XML files"));
            GenerationDetails details = new GenerationDetails();
            try
            {
                // Only with extension are arcs reordered and their Order values renumbered before
                // writing.
                if (_WithExtension)
                {
                    // Each presentation arc whose target is a hypercube is moved to index 0. The
                    // moved item comes from position i and everything before it shifts right by
                    // one, so the next index is still the next unvisited arc. Matched arcs end at
                    // the front in reverse of their original order, e.g. [a, H1, b, H2] becomes
                    // [H2, H1, a, b].
                    foreach (Objects.PresentationLink presLink in _PrLinks)
                    {
                        for (int i = 0; i < presLink.PresArcs.Count; i++)
                        {
                            if (_allHycs.Contains(presLink.PresArcs[i].ToHref))
                            {
                                Objects.PresentationArc tmpPrsArc = presLink.PresArcs[i];
                                presLink.PresArcs.RemoveAt(i);
                                presLink.PresArcs.Insert(0, tmpPrsArc);
                            }
                        }

                        //resetting and firming order of arcs
                        List<string> allFroms = new List<string>();
                        // Parent labels are collected in first-seen order. Each parent's children
                        // are then numbered 1, 2, … in their current list order, so the moves
                        // above decide the final Order. Example: arcs from P, Q, P get orders 1,
                        // 1, 2.
                        foreach (Objects.PresentationArc prArc in presLink.PresArcs)
                        {
                            if (!allFroms.Contains(prArc.FromLabel)) allFroms.Add(prArc.FromLabel);
                        }

                        foreach (string fr in allFroms)
                        {
                            int order = 1;
                            for (int i = 0; i < presLink.PresArcs.Count; i++)
                            {
                                if (presLink.PresArcs[i].FromLabel == fr)
                                {
                                    presLink.PresArcs[i].Order = order++;
                                }
                            }
                        }
                    }

                    // Calculation arcs are renumbered per parent in the same way, without any
                    // reordering first.
                    foreach (Objects.CalculationLink calLink in _CaLinks)
                    {
                        List<string> allFroms = new List<string>();
                        foreach (Objects.CalculationArc caArc in calLink.CalcArcs)
                        {
                            if (!allFroms.Contains(caArc.FromLabel)) allFroms.Add(caArc.FromLabel);
                        }

                        foreach (string fr in allFroms)
                        {
                            int order = 1;
                            for (int i = 0; i < calLink.CalcArcs.Count; i++)
                            {
                                if (calLink.CalcArcs[i].FromLabel == fr)
                                {
                                    calLink.CalcArcs[i].Order = order++;
                                }
                            }
                        }
                    }

                    foreach (Objects.DefinitionLink defLink in _DfLinks)
                    {
                        //firming hypercube arcs to the top for each definition link
                        for (int i = 0; i < defLink.DefArcs.Count; i++)
                        {
                            // The same move-to-front as for presentation arcs, applied to
                            // definition arcs that point at a hypercube.
                            if (_allHycs.Contains(defLink.DefArcs[i].ToHref))
                            {
                                Objects.DefinitionArc tmpDefArc = defLink.DefArcs[i];
                                defLink.DefArcs.RemoveAt(i);
                                defLink.DefArcs.Insert(0, tmpDefArc);
                            }
                        }

                        //resetting and firming order of arcs
                        List<string> allFroms = new List<string>();
                        // Definition arcs are numbered per parent label combined with arc role, as
                        // the key comparison in the inner loop shows. Arcs from D with roles r1,
                        // r2, r1 therefore get orders 1, 1, 2.
                        foreach (Objects.DefinitionArc defArc in defLink.DefArcs)
                        {
                            if (!allFroms.Contains(defArc.FromLabel)) allFroms.Add(defArc.FromLabel + "::" + defArc.ArcRole);
                        }

                        foreach (string fr in allFroms)
                        {
                            int order = 1;
                            for (int i = 0; i < defLink.DefArcs.Count; i++)
                            {
                                if (defLink.DefArcs[i].FromLabel + "::" + defLink.DefArcs[i].ArcRole == fr)
                                {
                                    defLink.DefArcs[i].Order = order++;
                                }
                            }
                        }
                    }
                    // Must run before the href rewrite loop further down, which reads the
                    // SchemaNameRelPaths map built here.
                    SetSchemaPathsForInstance();
                }

                string presInstance = "";
                string dictInstance = "";
                string calcInstance = "";
                string labelInstance = "";
                string schemaInstance = "";
                string presFileName = "";
                string calcFileName = "";
                string defFileName = "";
                string labelFileName = "";
                // Reset on every run. Here only the branch without extension adds to it.
                lstFinalFile = new List<string>();

                XML.InstanceClass xmlclass = new XML.InstanceClass();
                string instanceComment = "Patch version " + (CommonData._PROJECTCONFIG.VersionNo) + " and Taxonomy Package Version " + CommonData.GetTaxonomyPackage();
                bool isConflict = false;

                // Resetting the temp folder must succeed before anything is written. If it fails,
                // the run stops with the folder path in the message.
                if (!TempFolderPath.ResetTempInstanceFolderPath())
                {
                    BackgroundForm.CloseBackgroundForm();
                    MessageBox.Show(LngLbl.Get("Unable to create directory at ") + TempFolderPath.GetTempInstanceFolderPath() +
                        Environment.NewLine + LngLbl.Get("Cannot generate instance"), "BRADENO iFile");
                    return;
                }

                DirectoryInfo di = new DirectoryInfo(TempFolderPath.GetTempInstanceFolderPath());

                // Example: SchemaFileName ext.xsd gives <temp folder>\ext.xml. The same base name
                // feeds the pre_, cal_, def_ and lab_ file names.
                string InstancePath = di.FullName + "\\" + Path.GetFileNameWithoutExtension(details.SchemaFileName) + ".xml";

                // With extension, the instance references the extension schema by file name.
                // Without it, the instance references the DTS entry path directly, and only then
                // is the instance file recorded in lstFinalFile.
                if (_WithExtension)
                    xmlclass.GenerateInstance(_insd, details.SchemaFileName, _allPrfNs, _NamespacesUsed, instanceComment, ref isConflict, InstancePath, new string[0], new string[0]);
                else
                {
                    string EntryPath = Manage.TaxonomyManaging._DTS.EntryPath;
                    xmlclass.GenerateInstance(_insd, EntryPath, _allPrfNs, _NamespacesUsed, instanceComment, ref isConflict, InstancePath, new string[0], new string[0]);
                    lstFinalFile.Add(Path.GetFileNameWithoutExtension(details.SchemaFileName) + ".xml");
                }

                if (_WithExtension)
                {
                    // Each linkbase writer adds its roles through ref. Their definitions are
                    // filled from the entry point's role types below, and the roles are then
                    // written into the schema appinfo.
                    List<Objects.RoleType> roles = new List<Objects.RoleType>();

                    // presentation linkbase
                    if (_PrLinks.Count > 0)
                    {
                        presInstance = XML.PresentationClasses.WritePresentationLinkbase(ref roles, null, _PrLinks, details.SchemaFileName, new List<string>(), null);
                        // The linkbase writers emit hrefs with the placeholder .xsd#pref_. With
                        // SchemaFileName ext.xsd and Prefix ab, an href .xsd#pref_Assets becomes
                        // ext.xsd#ab_Assets. The same replacement is applied to each linkbase.
                        presInstance = presInstance.Replace(".xsd#pref_", details.SchemaFileName + "#" + details.Prefix + "_");
                        presFileName = "pre_" + Path.GetFileNameWithoutExtension(details.SchemaFileName) + ".xml";

                    }

                    // calculation linkbase
                    if (_CaLinks.Count > 0)
                    {
                        calcInstance = XML.CalculationClasses.WriteCalculationLinkbase(ref roles, _CaLinks, details.SchemaFileName);
                        calcInstance = calcInstance.Replace(".xsd#pref_", details.SchemaFileName + "#" + details.Prefix + "_");
                        calcFileName = "cal_" + Path.GetFileNameWithoutExtension(details.SchemaFileName) + ".xml";
                    }

                    // definition linkbase
                    if (_DfLinks.Count > 0)
                    {
                        // A separate AxisDefaults link carrying the collected dimension-default
                        // arcs is appended to the static _DfLinks list itself, just before the
                        // definition linkbase is written.
                        Objects.DefinitionLink tmpDefLink = new Objects.DefinitionLink();
                        tmpDefLink.Role = details.Namespace + "/role/AxisDefaults";
                        tmpDefLink.Title = "AxisDefaults";
                        tmpDefLink.DefArcs = _defaultDefArcs;
                        _DfLinks.Add(tmpDefLink);

                        dictInstance = XML.DefinitionClasses.WriteDefinitionLinkbase(ref roles, _DfLinks, details.SchemaFileName);
                        dictInstance = dictInstance.Replace(".xsd#pref_", details.SchemaFileName + "#" + details.Prefix + "_");
                        defFileName = "def_" + Path.GetFileNameWithoutExtension(details.SchemaFileName) + ".xml";
                    }

                    // label linkbase
                    var aelms = new TaxonomyViewer.NewElementRep();
                    List<NewElement> allNewEls = new List<NewElement>();
                    allNewEls.AddRange(aelms.GetAbsPrimaryElements());
                    allNewEls.AddRange(aelms.GetPrimaryElements());
                    allNewEls.AddRange(aelms.GetHypercubeElements());
                    allNewEls.AddRange(aelms.GetDimensionElements());
                    allNewEls.AddRange(aelms.GetDomainElements());
                    string newElementsString = NewElement.GetElementString(allNewEls, details.Prefix);

                    if (newElementsString != "")
                    {
                        labelInstance = CreateLabelString(allNewEls);
                        labelInstance = labelInstance.Replace(".xsd#pref_", details.SchemaFileName + "#" + details.Prefix + "_");
                        labelFileName = "lab_" + Path.GetFileNameWithoutExtension(details.SchemaFileName) + ".xml";
                    }

                    // Each new role takes its definition from an entry-point role type. Matching
                    // uses the last URI segment, case-insensitively, and the entry segment must
                    // start with the new role's segment.
                    List<Objects.RoleType> entryRoleTypes = txm.GetRoleTypesFromEntryPoint();
                    for (int i = 0; i < roles.Count; i++)
                    {
                        string roleEl = roles[i].RoleUri;
                        string[] roleSplts = roleEl.Split('/');
                        string role = roleSplts[roleSplts.Length - 1];

                        bool found = false;
                        foreach (Objects.RoleType roleI in entryRoleTypes)
                        {
                            string roleUri = roleI.RoleUri;
                            roleSplts = roleUri.Split('/');
                            string etRole = roleSplts[roleSplts.Length - 1];

                            if (etRole.ToUpper().StartsWith(role.ToUpper()))
                            {
                                roles[i].Definition = roleI.Definition;
                                found = true;
                                break;
                            }
                        }

                        // Fallback: drop the role's last character, search again, and insert that
                        // character lower-cased before the first ] of the definition found.
                        // Example: new segment T01B fails against entry segment T01, whose
                        // definition is [T01] Balance, but matches here and gives [T01b] Balance.
                        // A role matched by neither search keeps the definition it had.
                        if (!found)
                        {
                            string tstRole = role.Substring(0, role.Length - 1).ToUpper();
                            foreach (Objects.RoleType roleI in entryRoleTypes)
                            {
                                string roleUri = roleI.RoleUri;
                                roleSplts = roleUri.Split('/');
                                string etRole = roleSplts[roleSplts.Length - 1];

                                if (etRole.ToUpper().StartsWith(tstRole))
                                {
                                    string tstRoleDef = roleI.Definition;
                                    if (tstRoleDef.Contains(']'))
                                    {
                                        tstRoleDef = tstRoleDef.Insert(tstRoleDef.IndexOf(']'), role[role.Length - 1].ToString().ToLower());
                                    }
                                    roles[i].Definition = tstRoleDef;
                                    break;
                                }
                            }
                        }
                    }
                    // The file name variables are still empty for linkbases that were not produced
                    // in this run.
                    string appinfo = Objects.RoleType.GetAppInfoString(roles, presFileName, calcFileName, defFileName, labelFileName);
                    schemaInstance = CreateSchemaString(newElementsString, appinfo, details.Namespace, details.Prefix);
                    // Rewrites schema references from a bare file name to the relative path
                    // computed by SetSchemaPathsForInstance. A match needs the file name right
                    // after a quote and followed by #. With core.xsd mapped to ../core/core.xsd,
                    // "core.xsd#x becomes "../core/core.xsd#x.
                    foreach (string key in Manage.TaxonomyLoading.SchemaNameRelPaths.Keys)
                    {
                        presInstance = presInstance.Replace("\"" + key + "#", "\"" + Manage.TaxonomyLoading.SchemaNameRelPaths[key] + "#");
                        calcInstance = calcInstance.Replace("\"" + key + "#", "\"" + Manage.TaxonomyLoading.SchemaNameRelPaths[key] + "#");
                        dictInstance = dictInstance.Replace("\"" + key + "#", "\"" + Manage.TaxonomyLoading.SchemaNameRelPaths[key] + "#");
                        labelInstance = labelInstance.Replace("\"" + key + "#", "\"" + Manage.TaxonomyLoading.SchemaNameRelPaths[key] + "#");
                    }
                }

                if (_WithExtension)
                {
                    // Each file is parsed before saving, so malformed XML throws into the
                    // catch-all below instead of being written.
                    if (schemaInstance != "")
                    {
                        XDocument resxDoc = XDocument.Parse(schemaInstance);
                        resxDoc.Save(di.FullName + "\\" + details.SchemaFileName);
                    }
                    // test collects a report per linkbase type. It lists arcs whose from and to
                    // labels are equal, and any two arcs in one link with the same from/to pair,
                    // together with the link role. Files are saved whether or not anything is
                    // reported.
                    string test = "";
                    test += "PRESENTATION LINKS" + Environment.NewLine + Environment.NewLine;
                    if (presFileName != "" && presInstance != "")
                    {
                        XDocument resxDoc = XDocument.Parse(presInstance);
                        foreach (XElement prArc in resxDoc.Descendants("{http://www.xbrl.org/2003/linkbase}presentationArc"))
                        {
                            if (prArc.Attribute("{http://www.w3.org/1999/xlink}from").Value == prArc.Attribute("{http://www.w3.org/1999/xlink}to").Value)
                            {
                                test = test + "FROM TO SAME " + prArc.Attribute("{http://www.w3.org/1999/xlink}from").Value + Environment.NewLine;
                            }
                        }
                        // Arcs are compared pairwise within each link, so n arcs mean n(n-1)/2
                        // comparisons, e.g. 45 for 10 arcs. A pair that appears three times is
                        // reported three times.
                        foreach (XElement prLink in resxDoc.Root.Elements("{http://www.xbrl.org/2003/linkbase}presentationLink"))
                        {
                            List<XElement> prArcs = prLink.Elements("{http://www.xbrl.org/2003/linkbase}presentationArc").ToList();
                            for (int i = 0; i < prArcs.Count; i++)
                            {
                                for (int k = i + 1; k < prArcs.Count; k++)
                                {
                                    if (prArcs[i].Attribute("{http://www.w3.org/1999/xlink}from").Value == prArcs[k].Attribute("{http://www.w3.org/1999/xlink}from").Value
                                        && prArcs[i].Attribute("{http://www.w3.org/1999/xlink}to").Value == prArcs[k].Attribute("{http://www.w3.org/1999/xlink}to").Value)
                                    {
                                        test = test + "ROLE " + prLink.Attribute("{http://www.w3.org/1999/xlink}role").Value + " " + prArcs[i].Attribute("{http://www.w3.org/1999/xlink}from").Value +
                                            prArcs[i].Attribute("{http://www.w3.org/1999/xlink}to").Value + Environment.NewLine;
                                    }
                                }
                            }
                        }
                        resxDoc.Save(di.FullName + "\\" + presFileName);
                    }

                    test = test + "DEFINITION LINKS" + Environment.NewLine + Environment.NewLine;
                    if (defFileName != "" && dictInstance != "")
                    {
                        XDocument resxDoc = XDocument.Parse(dictInstance);
                        foreach (XElement prArc in resxDoc.Descendants("{http://www.xbrl.org/2003/linkbase}definitionArc"))
                        {
                            if (prArc.Attribute("{http://www.w3.org/1999/xlink}from").Value == prArc.Attribute("{http://www.w3.org/1999/xlink}to").Value)
                            {
                                test = test + "FROM TO SAME " + prArc.Attribute("{http://www.w3.org/1999/xlink}from").Value + Environment.NewLine;
                            }
                        }
                        foreach (XElement prLink in resxDoc.Root.Elements("{http://www.xbrl.org/2003/linkbase}definitionLink"))
                        {
                            List<XElement> prArcs = prLink.Elements("{http://www.xbrl.org/2003/linkbase}definitionArc").ToList();
                            for (int i = 0; i < prArcs.Count; i++)
                            {
                                for (int k = i + 1; k < prArcs.Count; k++)
                                {
                                    if (prArcs[i].Attribute("{http://www.w3.org/1999/xlink}from").Value == prArcs[k].Attribute("{http://www.w3.org/1999/xlink}from").Value
                                        && prArcs[i].Attribute("{http://www.w3.org/1999/xlink}to").Value == prArcs[k].Attribute("{http://www.w3.org/1999/xlink}to").Value)
                                    {
                                        test = test + "ROLE " + prLink.Attribute("{http://www.w3.org/1999/xlink}role").Value + " " + prArcs[i].Attribute("{http://www.w3.org/1999/xlink}from").Value +
                                            prArcs[i].Attribute("{http://www.w3.org/1999/xlink}to").Value + Environment.NewLine;
                                    }
                                }
                            }
                        }
                        resxDoc.Save(di.FullName + "\\" + defFileName);
                    }

                    test = test + "CALCULATION LINKS" + Environment.NewLine + Environment.NewLine;
                    if (calcFileName != "" && calcInstance != "")
                    {
                        XDocument resxDoc = XDocument.Parse(calcInstance);
                        foreach (XElement prArc in resxDoc.Descendants("{http://www.xbrl.org/2003/linkbase}calculationArc"))
                        {
                            if (prArc.Attribute("{http://www.w3.org/1999/xlink}from").Value == prArc.Attribute("{http://www.w3.org/1999/xlink}to").Value)
                            {
                                test = test + "FROM TO SAME " + prArc.Attribute("{http://www.w3.org/1999/xlink}from").Value + Environment.NewLine;
                            }
                        }
                        foreach (XElement prLink in resxDoc.Root.Elements("{http://www.xbrl.org/2003/linkbase}calculationLink"))
                        {
                            List<XElement> prArcs = prLink.Elements("{http://www.xbrl.org/2003/linkbase}calculationArc").ToList();
                            for (int i = 0; i < prArcs.Count; i++)
                            {
                                for (int k = i + 1; k < prArcs.Count; k++)
                                {
                                    if (prArcs[i].Attribute("{http://www.w3.org/1999/xlink}from").Value == prArcs[k].Attribute("{http://www.w3.org/1999/xlink}from").Value
                                        && prArcs[i].Attribute("{http://www.w3.org/1999/xlink}to").Value == prArcs[k].Attribute("{http://www.w3.org/1999/xlink}to").Value)
                                    {
                                        test = test + "ROLE " + prLink.Attribute("{http://www.w3.org/1999/xlink}role").Value + " " + prArcs[i].Attribute("{http://www.w3.org/1999/xlink}from").Value +
                                            prArcs[i].Attribute("{http://www.w3.org/1999/xlink}to").Value + Environment.NewLine;
                                    }
                                }
                            }
                        }
                        resxDoc.Save(di.FullName + "\\" + calcFileName);
                    }

                    if (labelFileName != "" && labelInstance != "")
                    {
                        // The label linkbase is read through an XmlTextReader whose XmlResolver is
                        // null, so no external resource such as a DTD is fetched while loading it.
                        MemoryStream ms1 = new MemoryStream();
                        byte[] data1 = Encoding.UTF8.GetBytes(labelInstance);
                        ms1.Write(data1, 0, data1.Length);
                        ms1.Seek(0, SeekOrigin.Begin);

                        XDocument resxDoc = System.Xml.Linq.XDocument.Load(new System.Xml.XmlTextReader(ms1) { XmlResolver = null });

                        resxDoc.Save(di.FullName + "\\" + labelFileName);
                    }

                    BackgroundForm.CloseBackgroundForm();

                    // The report is compared with the three bare headings. Anything extra opens
                    // the error window and returns, so the validator does not run, although every
                    // file is already saved.
                    if (test != (@"PRESENTATION LINKS" + Environment.NewLine + Environment.NewLine +
                        "DEFINITION LINKS" + Environment.NewLine + Environment.NewLine +
                        "CALCULATION LINKS" + Environment.NewLine + Environment.NewLine))
                    {
                        ErrorWindow af = new ErrorWindow(test);
                        af.Show();
                        return;
                    }
                }
                BackgroundForm.CloseBackgroundForm();

                string entityId = Project.GetPlaceholderValue.GetIdentifier();
                DateTime reportingDate = Project.GetPlaceholderValue.GlobalCurrentEndDate();

                // A missing EnableXBRLValidator setting converts to false, which skips validation
                // and goes straight to saving. A value that is not a boolean throws into the
                // catch-all.
                bool enabledXBRLValidator = Convert.ToBoolean(ConfigurationManager.AppSettings["EnableXBRLValidator"]);
                if (!Convert.ToBoolean(enabledXBRLValidator))
                {
                    MessageBox.Show("XBRL Instance document generated but XBRL validation is not completed. Please click on ‘OK’ to save the instance document and upload on Portal to further check for XBRL validation errors, if any.");
                    ValidationWindow.CloseExistingWindows();
                    CommonData.SaveInstanceDocument();
                    return;
                }

                // If the validator executable is absent, nothing is validated or saved and the
                // method simply ends.
                string xbrlValidatorPath = iFile.Classes.iFileConstants.Root_Dir + @"\XBRLValidator\XbrlValidator.exe";
                if (File.Exists(xbrlValidatorPath))
                {
                    // Excel alerts are switched off while the validator runs and switched back on
                    // after the wait and the process cleanup.
                    CommonData._WORKBOOK.Application.DisplayAlerts = false;
                    BackgroundForm.SetLabel("Validating XBRL Instance");
                    var testInstanceFile = di.FullName + Path.GetFileNameWithoutExtension(details.SchemaFileName) + ".xml";
                    var testOutputdirectory = di.FullName;

                    string commandLine = string.Empty;

                    // Return codes listed in BlsReturnLst use a separate command-line parameter
                    // setting.
                    if (CommonData.BlsReturnLst.Contains(CommonData.strReturnCode))
                    {
                        commandLine = Convert.ToString(ConfigurationManager.AppSettings["XBRLValidationParameterForBLS"]);
                    }
                    else
                    {
                        commandLine = Convert.ToString(ConfigurationManager.AppSettings["XBRLValidationParameter"]);
                    }

                    var XbrlValidatorProcess = new Process();
                    // The arguments are the quoted instance path, the configured parameters as
                    // given, then the quoted validator base directory.
                    string arguments = "\"" + testInstanceFile + "\" " + commandLine + " \"" + iFile.Classes.iFileConstants.ValidatorBaseDir + "\"";
                    XbrlValidatorProcess.StartInfo = new ProcessStartInfo(xbrlValidatorPath, arguments);
                    XbrlValidatorProcess.StartInfo.CreateNoWindow = true;
                    XbrlValidatorProcess.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                    XbrlValidatorProcess.Start();

                    // The timeout is 15 minutes unless XValidatorTimeOutMinutes parses as an int.
                    // With 15, the wait is 15*60*1000 = 900000 ms.
                    int mins = 15;
                    try
                    {
                        mins = int.Parse(ConfigurationManager.AppSettings["XValidatorTimeOutMinutes"]);
                    }
                    catch
                    {
                    }

                    // WaitForExit with a timeout returns when the process exits or the time runs
                    // out, and the code continues in both cases.
                    XbrlValidatorProcess.WaitForExit(mins * 60 * 1000);

                    try
                    {
                        // A validator still running after the wait is killed, and so is every
                        // process whose main module lies under the validator's folder. Reading
                        // MainModule can throw for processes without access, so each one is tried
                        // on its own and errors are ignored.
                        if (!XbrlValidatorProcess.HasExited) XbrlValidatorProcess.Kill();
                        Process[] processNames = Process.GetProcesses();
                        for (int i = 0; i < processNames.Length; i++)
                        {
                            Process process = processNames[i];
                            try
                            {
                                if (process.MainModule.FileName.StartsWith(Path.GetDirectoryName(xbrlValidatorPath)))
                                {
                                    process.Kill();
                                }
                            }
                            catch
                            {
                            }
                        }

                    }
                    catch
                    {
                    }

                    CommonData._WORKBOOK.Application.DisplayAlerts = true;

                    // Error.xml in the output folder is taken as the sign that the validator
                    // finished. Without it the user is warned and nothing is saved.
                    if (File.Exists(testOutputdirectory + @"\Error.xml"))
                    {
                        List<ZenvaNia.Classes.XBRLValidatorError> xvErrorList = new List<ZenvaNia.Classes.XBRLValidatorError>();
                        // If the validator output cannot be read, the instance is still saved
                        // after a notice.
                        try
                        {
                            xvErrorList = ZenvaNia.Classes.XBRLValidatorError.GetXBRLValidatorErrors(testOutputdirectory + @"\Error.xml");
                        }
                        catch (Exception e)
                        {
                            ZenvaNia.Classes.AppLog.AddtoExceptionLog(e);
                            BackgroundForm.CloseBackgroundForm();
                            MessageBox.Show("XBRL Instance document generated but XBRL validation is not completed. Please click on ‘OK’ to save the instance document and upload on Portal to further check for XBRL validation errors, if any.");

                            CommonData.SaveInstanceDocument();
                            return;
                        }
                        List<ZenvaNia.Classes.FormulaValidationError> formulaValidations = new List<ZenvaNia.Classes.FormulaValidationError>();
                        // FormulaError.xml is optional. When it is absent, the formula list stays
                        // empty.
                        if (File.Exists(testOutputdirectory + @"\FormulaError.xml"))
                        {
                            try
                            {
                                formulaValidations = ZenvaNia.Classes.FormulaValidationError.GetFormulaValidationErrors(testOutputdirectory + @"\FormulaError.xml");
                            }
                            catch (Exception e)
                            {
                                ZenvaNia.Classes.AppLog.AddtoExceptionLog(e);
                                BackgroundForm.CloseBackgroundForm();
                                MessageBox.Show("XBRL Instance document generated but XBRL validation is not completed. Please click on ‘OK’ to save the instance document and upload on Portal to further check for XBRL validation errors, if any.");
                                CommonData.SaveInstanceDocument();
                                return;
                            }
                        }

                        ZenvaNia.Classes.FinalResult objresult = new ZenvaNia.Classes.FinalResult();
                        List<ZenvaNia.Classes.ErrorDetails> errorDetails = ZenvaNia.Classes.ErrorResult.LoadErrorDetails(CommonData.GetPath("ErrorDetail"));
                        // Validator errors, formula errors and the ErrorDetail table are combined
                        // into one list. GetElementLinks then attaches element links from _insd to
                        // each error.
                        List<ZenvaNia.Classes.ErrorResult> errList = objresult.GetCombineErrorsListForDisplay(xvErrorList, formulaValidations, errorDetails);
                        if (errList != null && errList.Count > 0)
                        {
                            ZenvaNia.Classes.ValidationErrors ve = new ZenvaNia.Classes.ValidationErrors();
                            //error result to validation result
                            ve.GetElementLinks(ref errList, _insd);
                        }

                        // Remaining errors open the validation window and nothing is saved. A
                        // clean result asks for confirmation, and Cancel stops without saving.
                        if (errList.Count > 0)
                        {
                            ValidationWindow.CloseExistingWindows();

                            ValidationWindow newvalWindow = new ValidationWindow();
                            CommonData.newvalWindow = newvalWindow;
                            newvalWindow.LoadDataGrid(errList, CommonData.isOnlyValidate, true);
                            newvalWindow.Show();
                        }
                        else
                        {
                            if (MessageBox.Show("XBRL Validation completed successfully. Click 'OK' to save XBRL Instance",
                                "BRADENO iFile", MessageBoxButtons.OKCancel, MessageBoxIcon.Information) != DialogResult.OK)
                            {
                                MessageBox.Show("Generation of XBRL Instance has been cancelled by the user", "BRADENO iFile", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                return;
                            }
                            ValidationWindow.CloseExistingWindows();

                            CommonData.SaveInstanceDocument();
                        }
                    }
                    else
                    {
                        MessageBox.Show("XBRL Validator Engine could not process the XBRL Instance properly, please try again",
                            "BRADENO iFile", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                }

                try
                {
                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                }
                catch
                {
                }
            }
            catch (Exception e)
            {
                // Any failure while writing or validating ends here with the generic message,
                // including the parse errors raised above.
                BackgroundForm.CloseBackgroundForm();
                AppLog.AddtoExceptionLog(e);
                MessageBox.Show("A technical error has occured, please retry the action you had performed", "BRADENO iFile", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            BackgroundForm.CloseBackgroundForm();

        }

        /// <summary>
        /// Runs the validator for an instance taken from a Hashtable with keys di, genDet and insd;
        /// the object parameter fits ParameterizedThreadStart. Unlike the run inside
        /// GenerateInstanceXml, it always uses XBRLValidationParameter, kills only its own process
        /// after the timeout, and does not read the output files.
        /// </summary>
        public void runValidator(object args)
        {
            Hashtable hash = args as Hashtable;

            DirectoryInfo di = hash["di"] as DirectoryInfo;
            GenerationDetails details = hash["genDet"] as GenerationDetails;
            Objects.InstanceData insd = hash["insd"] as Objects.InstanceData;

            string XbrlValidatorPath = iFile.Classes.iFileConstants.Root_Dir + @"\XBRLValidator\XbrlValidator.exe";
            if (File.Exists(XbrlValidatorPath))
            {
                var testInstanceFile = di.FullName + Path.GetFileNameWithoutExtension(details.SchemaFileName) + ".xml";
                var testOutputDirectory = di.FullName;
                string commandLine = Convert.ToString(ConfigurationManager.AppSettings["XBRLValidationParameter"]);

                var XbrlValidatorProcess = new Process();
                string arguments = "\"" + testInstanceFile + "\" " + commandLine + " \"" + iFile.Classes.iFileConstants.ValidatorBaseDir + "\"";
                XbrlValidatorProcess.StartInfo = new ProcessStartInfo(XbrlValidatorPath, arguments);
                XbrlValidatorProcess.StartInfo.CreateNoWindow = true;
                XbrlValidatorProcess.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                XbrlValidatorProcess.Start();

                int mins = 15;
                try
                {
                    mins = int.Parse(ConfigurationManager.AppSettings["XValidatorTimeOutMinutes"]);
                }
                catch
                {
                }

                XbrlValidatorProcess.WaitForExit(mins * 60 * 1000);
                try
                {
                    if (!XbrlValidatorProcess.HasExited) XbrlValidatorProcess.Kill();
                }
                catch
                {
                }
            }
        }
        

        /// <summary>
        /// Removes errors whose rules are listed in SkippedRules.xml, then strips element links
        /// pointing at three named sheets and drops elements left without links. All loops run
        /// backwards, so RemoveAt does not skip the item that follows.
        /// </summary>
        public void ApplyFormulaCustomizations(ref List<ZenvaNia.Classes.ErrorResult> errList)
        {
            try
            {
                //Skipped rules
                XDocument doc = XDocument.Load(CommonData.FolderSettingsPath + "SkippedRules.xml");
                // Every child of the root must carry a ruleId attribute. If the file is missing or
                // any child lacks the attribute, the exception is swallowed before any removal and
                // no rule is skipped.
                List<string> ruleIds = doc.Root.Elements().Select(x => x.Attribute("ruleId").Value).ToList();
                for (int i = errList.Count - 1; i >= 0; i--)
                {
                    if (ruleIds.Contains(errList[i].DispRuleId)) errList.RemoveAt(i);
                }
            }
            catch
            {
            }

            foreach (ZenvaNia.Classes.ErrorResult result in errList)
            {
                for (int i = result.Elements.Count - 1; i >= 0; i--)
                {
                    var element = result.Elements[i];
                    for (int j = element.ElementLinks.Count - 1; j >= 0; j--)
                    {
                        var el = element.ElementLinks[j];
                        //skipping these sheets
                        if ("Entity Details" == el.SheetName || "Group Details" == el.SheetName || "Customer codes" == el.SheetName)
                        {
                            element.ElementLinks.RemoveAt(j);
                        }
                    }
                    if (!element.ElementLinks.Any()) //if the element link are empty, remove the element
                    {
                        result.Elements.RemoveAt(i);
                    }
                }
            }
        }

        /// <summary>
        /// Works on a working list of presentation arcs. If absEl's href is a hypercube, every arc
        /// below absEl is removed by DeleteTmpNode. It then calls itself for the target of each arc
        /// in the list, by index, so the list is read again after any removal.
        /// </summary>
        private void RefilPresArcHycs(string absEl, ref List<Objects.PresentationArc> tmpPrsArcs, List<string> allHycs, string absElHref)
        {
            if (allHycs.Contains(absElHref))
            {
                DeleteTmpNode(ref tmpPrsArcs, absEl);
            }
            for (int i = 0; i < tmpPrsArcs.Count; i++)
            {
                RefilPresArcHycs(tmpPrsArcs[i].ToLabel, ref tmpPrsArcs, allHycs, tmpPrsArcs[i].ToHref);
            }
        }

        /// <summary>
        /// Removes every arc whose parent is absEl and, depth-first, every arc below each removed
        /// child; i-- after a removal keeps the scan on the item that slid into position i.
        /// Example: with arcs A→B, B→C, A→D and absEl A, it removes A→B, then B→C, then A→D,
        /// leaving an empty list.
        /// </summary>
        private void DeleteTmpNode(ref List<Objects.PresentationArc> tmpPrsArcs, string absEl)
        {
            for (int i = 0; i < tmpPrsArcs.Count; i++)
            {
                if (tmpPrsArcs[i].FromLabel == absEl)
                {
                    string toEl = tmpPrsArcs[i].ToLabel;
                    tmpPrsArcs.RemoveAt(i);
                    DeleteTmpNode(ref tmpPrsArcs, toEl);
                    i--;
                }
            }
        }

        /// <summary>
        /// Builds TaxonomyLoading.SchemaNameRelPaths, a map from file name to a path relative to
        /// the extension folder, for the entry schema and for every local schema it imports
        /// directly or indirectly. Any exception is swallowed, leaving whatever entries were added
        /// before it.
        /// </summary>
        public void SetSchemaPathsForInstance()
        {
            TaxonomyLoader.TaxonomyLoading.SchemaNameRelPaths = new Dictionary<string, string>();
            try
            {
                string xsdFolder = CommonData.InstancePathForExtension;
                string entryFile = (TaxonomyLoader.TaxonomyManaging._DTS.EntryPath);

                // Example: xsdFolder C:\tax\ and entry C:\tax\a\b\entry.xsd give a\b\entry.xsd,
                // then a/b/entry.xsd. After the file name and empty segments are dropped, difPath
                // is a/b/.
                difPath = "";
                difPath = entryFile.Replace(xsdFolder, "");
                difPath = difPath.Replace("\\", "/");
                string[] splits = difPath.Split('/');
                difPath = "";
                for (int i = 0; i < splits.Length - 1; i++)
                {
                    if (splits[i].Length > 0)
                    {
                        difPath = difPath + splits[i] + "/";
                    }
                }

                // Entry points loaded over http get no entries. Only a local entry is walked,
                // starting from the loaded schema whose file name equals the entry file name.
                if (!entryFile.StartsWith("http"))
                {
                    string entryFileName = Path.GetFileName(entryFile);
                    //find the entry file
                    foreach (Objects.XsdSchema xsds in TaxonomyLoader.TaxonomyManaging._DTS.XsdSchemas)
                    {
                        if (xsds.FileName == entryFileName)
                        {
                            if (!Manage.TaxonomyLoading.SchemaNameRelPaths.ContainsKey(entryFileName)) Manage.TaxonomyLoading.SchemaNameRelPaths.Add(entryFileName, difPath + entryFileName);

                            Uri baseUri = null;
                            // The entry file is resolved against xsdFolder used as a base URI, so
                            // xsdFolder must end with a separator for its last folder to be kept.
                            // relFolder becomes the entry's folder with a trailing backslash,
                            // which is the base for its imports.
                            Uri.TryCreate(new Uri(xsdFolder), difPath + entryFileName, out baseUri);
                            string relFolder = baseUri.LocalPath.Replace("%20", " "); ;
                            relFolder = Path.GetDirectoryName(relFolder) + "\\";
                            //traveresing each import and its imports taking the correct prefix with respect to entry schema
                            foreach (Objects.Import imp in xsds.Imports)
                            {
                                SetRelatedPath(imp, xsdFolder, relFolder);
                            }
                            break;
                        }
                    }
                }
            }
            catch
            {
                //catch all
            }
        }

        /// <summary>
        /// For a local import, finds the first loaded schema whose target namespace equals the
        /// import namespace and records its relative path unless that file name already has one. It
        /// then recurses into that schema's imports with the imported file's folder as the new
        /// base. Imports with http locations, and namespaces with no loaded schema, are skipped.
        /// </summary>
        private void SetRelatedPath(Objects.Import imp, string xsdFolder, string relFolder)
        {
            if (!imp.ImpSchLoc.StartsWith("http"))
            {
                foreach (Objects.XsdSchema xsds in TaxonomyLoader.TaxonomyManaging._DTS.XsdSchemas)
                {
                    if (imp.ImpNs == xsds.TargetNamespace)
                    {
                        // With no base folder, the recorded path is .. plus difPath plus the
                        // import location. That same path, resolved against xsdFolder, gives the
                        // folder used for the nested imports.
                        if (relFolder == "")
                        {
                            if (!Manage.TaxonomyLoading.SchemaNameRelPaths.ContainsKey(xsds.FileName)) Manage.TaxonomyLoading.SchemaNameRelPaths.Add(xsds.FileName, ".." + difPath + imp.ImpSchLoc);
                            string impPath = ".." + difPath + imp.ImpSchLoc.Replace('/', '\\');
                            Uri baseUri = null;
                            Uri.TryCreate(new Uri(xsdFolder), impPath, out baseUri);
                            relFolder = baseUri.LocalPath;
                            relFolder = Path.GetDirectoryName(relFolder) + "\\";
                        }
                        else
                        {
                            // Otherwise the import location is resolved against the importing
                            // schema's folder, giving the absolute path impLoc.
                            string impPath = imp.ImpSchLoc.Replace('/', '\\');
                            Uri baseUri = null;
                            Uri.TryCreate(new Uri(relFolder), impPath, out baseUri);
                            string impLoc = baseUri.LocalPath.Replace("%20", " ");

                            // Finds the longest leading run of xsdFolder's segments that impLoc
                            // starts with, and adds one ..\ for each remaining segment. Example:
                            // C:\tax\ext\ splits into C:, tax, ext and an empty last part. impLoc
                            // C:\tax\core\core.xsd matches C:\ and C:\tax\ but not C:\tax\ext\, so
                            // i stops at 2 and rootPath is C:\tax\. One ..\ is added, and the
                            // result is ../core/core.xsd.
                            string[] fldrs = xsdFolder.Split('\\');
                            string rootPath = "";
                            int i = 0;
                            for (i = 0; i < fldrs.Length - 1; i++)
                            {
                                rootPath = rootPath + fldrs[i] + "\\";
                                if (!impLoc.StartsWith(rootPath))
                                {
                                    rootPath = rootPath.Substring(0, rootPath.Length - (fldrs[i] + "\\").Length);
                                    break;
                                }
                            }

                            string newLoc = "";
                            for (; i < fldrs.Length - 1; i++)
                            {
                                newLoc += "..\\";
                            }
                            newLoc += impLoc.Replace(rootPath, "");

                            newLoc = newLoc.Replace('\\', '/');

                            // The first path recorded for a file name is kept. A later import of
                            // the same schema still descends into that schema's imports.
                            if (!Manage.TaxonomyLoading.SchemaNameRelPaths.ContainsKey(xsds.FileName)) Manage.TaxonomyLoading.SchemaNameRelPaths.Add(xsds.FileName, newLoc);

                            // The folder of the imported file becomes the base for resolving that
                            // schema's own imports.
                            relFolder = Path.GetDirectoryName(impLoc) + "\\";
                        }

                        foreach (Objects.Import imp1 in xsds.Imports)
                        {
                            SetRelatedPath(imp1, xsdFolder, relFolder);
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Linear search for an element with the same prefixed name and context reference. Returns
        /// the first match, or null when none matches.
        /// </summary>
        private Objects.InstanceElement GetExistingElement(List<Objects.InstanceElement> list, Objects.InstanceElement insEl)
        {
            foreach (Objects.InstanceElement insE in list)
            {
                if (insE.prefixElement == insEl.prefixElement && insE.contextRef == insEl.contextRef) return insE;
            }
            return null;
        }

        private double GetScaleMultiplier(List<iFile.Classes.ScaleDetails> scales, string scale)
        {
            foreach (ScaleDetails sd in scales)
            {
                if (sd.ScaleLabel == scale) return Convert.ToDouble(sd.ScaleMultiplier);
            }
            return 1;
        }

        /// <summary>
        /// Returns the first unit whose label equals unit, or null when there is none.
        /// </summary>
        private iFile.Classes.Unit GetUnit(List<iFile.Classes.Unit> units, string unit)
        {
            foreach (iFile.Classes.Unit u in units)
            {
                if (u.UnitLabel == unit) return u;
            }
            return null;
        }

        /// <summary>
        /// Assembles the extension schema as text. It writes the XML declaration and an xsd:schema
        /// root carrying the target namespace, the xsd namespace, the extension prefix and every
        /// taxonomy prefix as xmlns attributes. Then come the appinfo, the imports returned by
        /// GetImportsForEntryPointWithoutRoles, the new element declarations and the closing tag.
        /// </summary>
        private string CreateSchemaString(string newElementsString, string AppInfo, string Ns, string pref)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<?xml version=\"1.0\" encoding=\"UTF-8\"?>");
            sb.Append(Environment.NewLine);
            sb.Append("<xsd:schema targetNamespace=\"" + Ns + "\" elementFormDefault=\"qualified\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" ");
            sb.Append("xmlns:");
            sb.Append(pref);
            sb.Append("=\"");
            sb.Append(Ns);
            sb.Append("\" ");
            TaxonomyLoader.TaxonomyManaging txm = new TaxonomyLoader.TaxonomyManaging();
            Dictionary<string, string> allPrfNs = txm.GetAllPrefixNamespaces();
            foreach (string ns in allPrfNs.Keys)
            {
                sb.Append("xmlns:");
                sb.Append(ns);
                sb.Append("=\"");
                sb.Append(allPrfNs[ns]);
                sb.Append("\" ");
            }
            sb.Append(" >");
            sb.Append(Environment.NewLine);

            sb.Append(AppInfo);
            sb.Append(Environment.NewLine);

            List<Objects.Import> imports = txm.GetImportsForEntryPointWithoutRoles();
            string impString = Objects.Import.GetImportString(imports);
            sb.Append(impString);
            sb.Append(Environment.NewLine);
            sb.Append(newElementsString);
            sb.Append(Environment.NewLine);
            sb.Append("</xsd:schema>");

            return sb.ToString();
        }

        /// <summary>
        /// Builds, for each new element, one locator, one concept-label arc and one label node per
        /// label role. Label ids run label_Name, label_Name_1, label_Name_2, so an element with
        /// three roles gets three nodes that all share the xlink label label_Name the arc points
        /// to.
        /// </summary>
        private string CreateLabelString(List<NewElement> nwEls)
        {
            List<Objects.LabelNode> labelNodes = new List<Objects.LabelNode>();

            List<Objects.LabelArc> labelArcs = new List<Objects.LabelArc>();

            List<Objects.Locator> locators = new List<Objects.Locator>();
            foreach (NewElement nel in nwEls)
            {
                Objects.Locator locator = new Objects.Locator();
                locator.Href = nel.ElHref;
                locator.Label = nel.ElName;
                locators.Add(locator);

                Objects.LabelArc labelArc = new Objects.LabelArc();
                labelArc.ArcRole = "http://www.xbrl.org/2003/arcrole/concept-label";
                labelArc.FromLabel = nel.ElName;
                labelArc.To = "label_" + nel.ElName;
                labelArcs.Add(labelArc);

                Dictionary<string, string> allLabels = null;
                // Only en and ar select a label set. Any other language leaves allLabels null, and
                // the foreach below throws.
                if (Manage.TaxonomyManaging.language == "en")
                {
                    allLabels = nel.Labels;
                }
                else if (Manage.TaxonomyManaging.language == "ar")
                {
                    allLabels = nel.ArabicLabels;
                }
                int idCntr = 0;
                foreach (string role in allLabels.Keys)
                {
                    Objects.LabelNode labelNode = new Objects.LabelNode();
                    labelNode.Label = labelArc.To;
                    labelNode.Role = role;
                    labelNode.Language = Manage.TaxonomyManaging.language;
                    labelNode.Id = labelArc.To + (idCntr == 0 ? "" : "_" + idCntr);
                    labelNode.LabelValue = allLabels[role];

                    idCntr++;
                    labelNodes.Add(labelNode);
                }
            }

            string labelString = Objects.LabelLinkbase.GetLabelLinkbaseString(locators, labelArcs, labelNodes, null);

            return labelString;
        }

        /// <summary>
        /// Copies each presentation arc's endpoints into a domain-member definition arc. Order runs
        /// 1, 2, … across the whole list rather than per parent.
        /// </summary>
        private List<Objects.DefinitionArc> GetDefinitionArcFromPresetationArcs(List<Objects.PresentationArc> presentationArcs)
        {
            List<Objects.DefinitionArc> definitionArcs = new List<Objects.DefinitionArc>();
            int cntr = 1;
            foreach (Objects.PresentationArc prArc in presentationArcs)
            {
                Objects.DefinitionArc defArc = new Objects.DefinitionArc();
                defArc.FromHref = prArc.FromHref;
                defArc.FromLabel = prArc.FromLabel;
                defArc.ToHref = prArc.ToHref;
                defArc.ToLabel = prArc.ToLabel;
                defArc.ArcRole = "http://xbrl.org/int/dim/arcrole/domain-member";
                defArc.Order = cntr++;
                definitionArcs.Add(defArc);
            }
            return definitionArcs;
        }

        /// <summary>
        /// The reverse mapping, using the parent-child role. Order and preferred label are not
        /// copied, so both keep their defaults.
        /// </summary>
        private List<Objects.PresentationArc> GetPresentationArcFromDefinitonArcs(List<Objects.DefinitionArc> definitionArcs)
        {
            List<Objects.PresentationArc> presentationArcs = new List<Objects.PresentationArc>();
            foreach (Objects.DefinitionArc dfArc in definitionArcs)
            {
                Objects.PresentationArc prArc = new Objects.PresentationArc();
                prArc.FromHref = dfArc.FromHref;
                prArc.FromLabel = dfArc.FromLabel;
                prArc.ToHref = dfArc.ToHref;
                prArc.ToLabel = dfArc.ToLabel;
                prArc.ArcRole = "http://www.xbrl.org/2003/arcrole/parent-child";

                presentationArcs.Add(prArc);
            }
            return presentationArcs;
        }

        /// <summary>
        /// Flattens each root's tree into parent-child arcs in pre-order. Roots take their locator
        /// label from the href. Deeper parents reuse the label they received as a child, role
        /// suffix included, so arcs from a node start at the same locator label that points to it.
        /// </summary>
        private List<Objects.PresentationArc> CreatePresentationArcs(List<iFile.Classes.PrimaryElement> AllPrimEls)
        {
            m_PresArcs = new List<Objects.PresentationArc>();
            //Add all the Main root nodes here
            foreach (iFile.Classes.PrimaryElement prel in AllPrimEls)
            {
                CreatePresentationArcsRecursive(prel, "");
            }
            return m_PresArcs;
        }

        private void CreatePresentationArcsRecursive(iFile.Classes.PrimaryElement prel, string fromLabel)
        {
            int cntr = 1;
            foreach (iFile.Classes.PrimaryElement child in prel.Children)
            {
                Objects.PresentationArc prArc = new Objects.PresentationArc();
                prArc.FromHref = prel.ElHref;
                if (fromLabel == "") prArc.FromLabel = iFile.Classes.ExtensionMethods.GetLocatorLabelFromHref(prel.ElHref);
                else prArc.FromLabel = fromLabel;
                prArc.ToHref = child.ElHref;
                prArc.ToLabel = iFile.Classes.ExtensionMethods.GetLocatorLabelFromHref(child.ElHref);
                // A child shown with a non-standard label role gets its own locator label,
                // suffixed with the last URI segment: role …/role/totalLabel turns X into
                // X_totalLabel. A null, empty or standard label role leaves the label as derived
                // from the href.
                if (child.LabelRole != null && child.LabelRole != "" && child.LabelRole != "http://www.xbrl.org/2003/role/label")
                {
                    string[] splits = child.LabelRole.Split('/');
                    prArc.ToLabel = prArc.ToLabel + "_" + splits[splits.Length - 1];
                }

                prArc.PreferredLabel = child.LabelRole;
                prArc.ArcRole = "http://www.xbrl.org/2003/arcrole/parent-child";
                // Order restarts at 1 for each parent's children.
                prArc.Order = cntr++;
                m_PresArcs.Add(prArc);
                //call for its children
                CreatePresentationArcsRecursive(child, prArc.ToLabel);
            }
        }

        /// <summary>
        /// Sets uniqHyc to the first non-empty HycHref across AllDomainElements and extDims, and
        /// uniqDims to their distinct DimHref values in first-seen order. When two different
        /// non-empty HycHref values occur, isConflict turns false and uniqHyc is replaced by
        /// hycHref. Example: h1, empty, h1 keeps h1, while h1, h2 gives hycHref.
        /// </summary>
        private void GetUniqHycAndDims(List<iFile.Classes.DomainElement> AllDomainElements, List<iFile.Classes.DomainElement> extDims, ref string uniqHyc, ref List<string> uniqDims, string hycHref)
        {
            uniqHyc = ""; uniqDims = new List<string>();
            bool isConflict = true;
            //join extDims for checking conflicts
            List<iFile.Classes.DomainElement> tempnew = new List<iFile.Classes.DomainElement>();
            tempnew.AddRange(AllDomainElements);
            tempnew.AddRange(extDims);
            if (tempnew != null)
            {
                foreach (iFile.Classes.DomainElement domEl in tempnew)
                {
                    if (domEl.HycHref != "")
                    {
                        if (uniqHyc == "") uniqHyc = domEl.HycHref;
                        if (uniqHyc != domEl.HycHref) isConflict = false;
                    }

                    if (!uniqDims.Contains(domEl.DimHref))
                    {
                        uniqDims.Add(domEl.DimHref);
                    }
                }
            }
            if (!isConflict) uniqHyc = hycHref;
        }

        /// <summary>
        /// For each dimension href in order, adds: a hypercube-dimension arc, with Order 1, 2, …
        /// across dimensions; a dimension-domain arc to the dimension's domain; a dimension-default
        /// arc in defaultDefArcs; and domain-member arcs to that dimension's members.
        /// </summary>
        private List<Objects.DefinitionArc> CreateDefinitionArcs(string hycArc, List<string> dimRefs, List<iFile.Classes.DomainElement> AllDomainElements, ref List<Objects.DefinitionArc> defaultDefArcs)
        {
            m_DefArcs = new List<Objects.DefinitionArc>();
            //Add all the Main root nodes here
            TaxonomyLoader.TaxonomyManaging txm = new TaxonomyLoader.TaxonomyManaging();
            int cntr = 1;
            foreach (string dimRef in dimRefs)
            {
                //create hypercube -> dimension arc
                Objects.DefinitionArc definitionArc = new Objects.DefinitionArc();
                definitionArc.ArcRole = "http://xbrl.org/int/dim/arcrole/hypercube-dimension";
                definitionArc.FromHref = hycArc;
                definitionArc.FromLabel = iFile.Classes.ExtensionMethods.GetLocatorLabelFromHref(hycArc);
                definitionArc.ToHref = dimRef;
                definitionArc.ToLabel = iFile.Classes.ExtensionMethods.GetLocatorLabelFromHref(dimRef);
                definitionArc.Order = cntr++;
                m_DefArcs.Add(definitionArc);

                //create dimension -> domainref arc
                string DomRef = "";
                Objects.DefinitionArc dimDomArc = new Objects.DefinitionArc();
                dimDomArc.ArcRole = "http://xbrl.org/int/dim/arcrole/dimension-domain";
                dimDomArc.FromHref = dimRef;
                dimDomArc.FromLabel = iFile.Classes.ExtensionMethods.GetLocatorLabelFromHref(dimRef);
                // Existing dimensions take their domain from the taxonomy. New ones use the
                // dimension's locator label plus Domain.
                if (!iFile.iFileCore.Classes.NewElementExtensionMethods.IsHrefNewElement(dimRef))
                {
                    DomRef = txm.GetAbstractDomainForDimension(dimRef);
                }
                else
                {
                    DomRef = iFile.Classes.ExtensionMethods.GetLocatorLabelFromHref(dimRef) + "Domain";
                }
                dimDomArc.ToHref = DomRef;
                dimDomArc.ToLabel = iFile.Classes.ExtensionMethods.GetLocatorLabelFromHref(DomRef);
                dimDomArc.Order = 1;
                m_DefArcs.Add(dimDomArc);

                bool isDefDomainDefined = true;

                // defaultDefArcs is passed by ref and carries over between calls, so a dimension
                // that already got a default from an earlier link does not get another.
                foreach (Objects.DefinitionArc defArc1 in defaultDefArcs)
                {
                    if (defArc1.FromHref == dimRef) { isDefDomainDefined = false; break; }
                }

                if (isDefDomainDefined)
                {
                    Objects.DefinitionArc dim_default = new Objects.DefinitionArc();
                    dim_default.FromHref = dimRef;
                    dim_default.FromLabel = iFile.Classes.ExtensionMethods.GetLocatorLabelFromHref(dimRef);
                    dim_default.ArcRole = "http://xbrl.org/int/dim/arcrole/dimension-default";
                    dim_default.ToHref = DomRef;
                    dim_default.ToLabel = iFile.Classes.ExtensionMethods.GetLocatorLabelFromHref(DomRef);
                    dimDomArc.Order = defaultDefArcs.Count + 1;
                    defaultDefArcs.Add(dim_default);
                }

                //create domainref -> member arcs
                int domCnt = 1;
                // Members are matched on DimHref, and domCnt numbers them 1, 2, … within each
                // dimension.
                foreach (iFile.Classes.DomainElement domEl1 in AllDomainElements)//all dimension => all domain
                {
                    if (domEl1.DimHref == dimRef)
                    {
                        bool isExist = false;
                        // A member that already has an arc from this dimension's domain in this link is
                        // skipped, so no duplicate arc is written for it.
                        foreach (Objects.DefinitionArc arc in m_DefArcs)
                        {
                            if (arc.ToHref == domEl1.DomHref && arc.FromHref == DomRef)
                            {
                                isExist = true; //Created already in instance
                            }
                        }

                        if (isExist) continue;

                        Objects.DefinitionArc domMemArc = new Objects.DefinitionArc();
                        domMemArc.ArcRole = "http://xbrl.org/int/dim/arcrole/domain-member";
                        domMemArc.FromHref = DomRef;
                        domMemArc.FromLabel = iFile.Classes.ExtensionMethods.GetLocatorLabelFromHref(DomRef);
                        domMemArc.ToHref = domEl1.DomHref;
                        domMemArc.ToLabel = iFile.Classes.ExtensionMethods.GetLocatorLabelFromHref(domEl1.DomHref);
                        domMemArc.Order = domCnt++;
                        m_DefArcs.Add(domMemArc);
                    }
                }
            }
            return m_DefArcs;
        }

        /// <summary>
        /// Returns the first known extension domain with the same parent dimension and the same
        /// standard label, or null. Both elements need a standard-label entry in Labels; otherwise
        /// the dictionary lookup throws KeyNotFoundException.
        /// </summary>
        private iFile.TaxonomyViewer.NewElement CheckExtDomain(ref List<iFile.TaxonomyViewer.NewElement> allExtDoms, iFile.TaxonomyViewer.NewElement extDom)
        {
            foreach (iFile.TaxonomyViewer.NewElement nel in allExtDoms)
            {
                if (nel.ParentDim == extDom.ParentDim)
                {
                    if (nel.Labels["http://www.xbrl.org/2003/role/label"] == extDom.Labels["http://www.xbrl.org/2003/role/label"])
                    {
                        return nel;
                    }
                }
            }
            return null;
        }
    }
}
