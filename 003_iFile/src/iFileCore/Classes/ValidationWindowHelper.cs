/*
 * Turns three kinds of validation output (XBRL errors and warnings, formula errors and
 * business-rule errors) into one list of ErrorsToDisplay entries, each linked back to cells in the
 * open Excel workbook. GetCombineErrorsListForDisplay is the entry point. It loads rule overrides
 * from ErrorDetail.xml into lstRuleMsg, caches sheet details in dictShetDet and converts every
 * input item. It then removes one configured dimension from the instance contexts and hands the
 * list to GetFinalErrorMessagesToDispay. That method applies the rule overrides, resolves cell
 * links through GetElementLink and SetElementLinksToDisplay, and merges entries that share a
 * DispRuleId. The private helpers read the instance fields filled earlier in the same call, so the
 * final pass depends on lstRuleMsg, dictShetDet and dictSeroForPrimEle being loaded first.
 */
using FilingInformation;
using iFile.iFileCustom.Classes;
using iFile.iFileCustom.Utility;
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using TaxonomyLoader;
using iFileConstant = iFile.iFileCustom.Classes.Constant;
using ApplicationLog = iFile.iFileCustom.Utility.ApplicationLog;

namespace iFile.iFileCore.Classes
{
   public class ValidationWindowHelper
   {
       #region Private Data Member
          /// <summary>
          /// Extended link roles loaded once by the constructor. SetElementLinksToDisplay and the
          /// link-building methods match a sheet's ExtendedLink against RoleUri here and turn the
          /// matching Title into the sheet caption shown beside each link.
          /// </summary>
          private List<TaxonomyManaging.ExtendedLink> extList = null;
          /// <summary>
          /// Taxonomy access used for the extended link list and for XSD element lookups by id or
          /// href, which decide whether a value is monetary or string typed.
          /// </summary>
          private TaxonomyManaging txm = new TaxonomyManaging();

          /// <summary>
          /// Sheet details keyed by ExtensionMethods.ElrPart of each sheet's ExtendedLink.
          /// GetCombineErrorsListForDisplay rebuilds it at the start of every call, and
          /// GetFirstElementForELR reads it to find a sheet from an ELR part.
          /// </summary>
          private Dictionary<string, SheetDetails> dictShetDet = null;
          private SheetEditorBL sheetBL = new SheetEditorBL();

          /// <summary>
          /// Primary elements per sheet name, read from the serial-notes XML.
          /// GetFinalErrorMessagesToDispay fills it only when that file exists and keeps an earlier
          /// call's value otherwise. SetElementLinksToDisplay reads it for the "serialnote" display
          /// field.
          /// </summary>
          private Dictionary<string, List<PrimaryElement>> dictSeroForPrimEle = null;

          /// <summary>
          /// Rule overrides from ErrorDetail.xml. They are set by GetCombineErrorsListForDisplay,
          /// read while building and merging entries, and set to null at the end of
          /// GetFinalErrorMessagesToDispay whenever the list was non-empty.
          /// </summary>
          private List<RuleErrorMesg> lstRuleMsg = null;


        #endregion

        #region Constructro
        /// <summary>
        /// Each construction reads the extended link list again from TaxonomyManaging, passing
        /// string.Empty as the argument.
        /// </summary>
        public ValidationWindowHelper()
        {
            extList = txm.GetExtendedLinks(string.Empty);
        }
        #endregion
        /// <summary>
        /// Builds the display list from all three error sources. Any of the three lists may be null
        /// or empty, but insd must not be null because its contexts are walked unconditionally.
        /// srnoPath is only passed on to locate the serial-notes file. Any exception is logged and
        /// rethrown, and GC.Collect runs on every exit.
        /// </summary>
        public List<ErrorsToDisplay> GetCombineErrorsListForDisplay(List<ErrorAndWarnings> lstXBRLErrWarn, List<FormulaError> lstFormErrWarn, List<BusinessError> lstBusnErrWarn, InstanceData insd, string srnoPath)
        {
            List<ErrorsToDisplay> lstErrorsToDisplay = new List<ErrorsToDisplay>();
            List<ErrorsToDisplay> lstErrortoDispFin = null;
            lstRuleMsg = new List<RuleErrorMesg>();

            // The rule file is read again on every call and sits outside the try block, so a
            // failure while loading it is not logged by this method's catch.
            lstRuleMsg = GetRuleErrorMesgFromXML();
            try
            {
                #region XBRL Errors / FootnoteIssue Errors 
                #region Preload
                        // The sheet map is rebuilt on each call so that later ELR-to-sheet lookups
                        // see the workbook's current visible, active sheets.
                        dictShetDet = GetSheetDetailsList();
                        // The static LayoutElementDetail.Load runs before any
                        // GetLinksForElementContext lookup below.
                        LayoutElementDetail.Load();
                #endregion
                if (lstXBRLErrWarn != null && lstXBRLErrWarn.Count > 0)
                    {
                        // One LayoutElementDetail instance serves every lookup in the XBRL loop.
                        LayoutElementDetail lytElObj = new LayoutElementDetail();
                        foreach (ErrorAndWarnings xbrlErrWarnObj in lstXBRLErrWarn)
                        {
                            ErrorsToDisplay errDispObj = new ErrorsToDisplay();
                            errDispObj.errorId = xbrlErrWarnObj.code;
                            errDispObj.errorMesg = xbrlErrWarnObj.description;
                            // The XBRL description fills both message fields, so entries from this
                            // source show the same text in either language slot.
                            errDispObj.errorMesgar = xbrlErrWarnObj.description;
                            errDispObj.errorType = xbrlErrWarnObj.type;
                            errDispObj.elementId = xbrlErrWarnObj.elementId;
                            errDispObj.elementContext = xbrlErrWarnObj.contextRef;
                            // For these two codes each entry of cellAddress becomes an
                            // ErrorElement whose elementId holds the cell address, all with the
                            // error's contextRef. GetElementLink later resolves them because these
                            // entries get no direct links here.
                            if (xbrlErrWarnObj.code == "x67" || xbrlErrWarnObj.code == "x67_1")
                            {
                                foreach (string cellAdd in xbrlErrWarnObj.cellAddress)
                                {
                                    ErrorElement errEleObj = new ErrorElement();
                                    errEleObj.elementId = cellAdd;
                                    errEleObj.elementContext = xbrlErrWarnObj.contextRef;
                                    errDispObj.AllElementId.Add(errEleObj);
                                }
                            }
                            else if (xbrlErrWarnObj.code.Contains("PrimaryItemDimensionallyInvalidError") && !xbrlErrWarnObj.description.ToLower().Contains("invalid hypercubes"))
                            {
                                // Dimensional-validity errors are resolved to cell links at once,
                                // except when the description mentions "invalid hypercubes"
                                // (compared case-insensitively). Entries with links skip
                                // GetElementLink in the final pass and only get display text
                                // rebuilt there.
                                Predicate<InstanceContext> insCtxPre = null;
                                string contextRef = string.Empty;
                                string elName = xbrlErrWarnObj.elementName;
                                string actualElmentName = string.Empty;

                                if (!string.IsNullOrEmpty(xbrlErrWarnObj.extLink))
                                {
                                    // The ELR part of the reported extended link is kept, so the
                                    // entry can be tied to a sheet even if no cell is found.
                                    errDispObj.elrNamePart = ExtensionMethods.ElrPart(xbrlErrWarnObj.extLink);
                                }
                                //Finding the contextRef
                                List<string> lst = Regex.Split(elName, "contextRef").ToList();
                                // The element name is expected as "<qname>contextRef<id>". For
                                // example, "pfx:Cash contextRef:ctx1" splits into "pfx:Cash " and
                                // ":ctx1", giving the element "pfx_Cash" and the context "ctx1".
                                // If "contextRef" is absent or appears twice, the split count is
                                // not 2 and no links are added.
                                if (lst != null && lst.Count == 2)
                                {
                                    string layoutCtxId = string.Empty;
                                    actualElmentName = lst[0].Trim().Replace(':', '_');
                                    contextRef = lst[1].Trim().TrimStart(':');

                                    InstanceContext tempIns = null;
                                    if (!string.IsNullOrEmpty(contextRef))
                                    {
                                        // tempIns stays null when contextRef is empty or matches
                                        // no instance context, and the layout lookup then runs
                                        // without a context.
                                        tempIns = insd.insCtxs.Find(insCtxPre = delegate (InstanceContext p)
                                        {
                                            return p.Id == contextRef;
                                        });
                                    }
                                   
                                    // layoutCtxId is filled by the callee through ref and
                                    // forwarded as ctxId. SetElementLinksToDisplay prefers it over
                                    // contextRef when it formats the date text.
                                    var lytELKLabData = lytElObj.GetLinksForElementContext(actualElmentName, tempIns, true, ref layoutCtxId, false, null);
                                   
                                    if (lytELKLabData != null && lytELKLabData.Count > 0)
                                    {
                                        // A null rule means no axis filtering and the default
                                        // label, context and value text.
                                        List<ErrorElementLinks> lstEleLinkTemp = SetElementLinksToDisplay(lytELKLabData, contextRef, null, insd, layoutCtxId);
                                        if (lstEleLinkTemp != null && lstEleLinkTemp.Count > 0)
                                        {
                                            errDispObj.lstEleLink.AddRange(lstEleLinkTemp);
                                            lstEleLinkTemp = null;
                                        }
                                    }
                                    lytELKLabData = null;
                                }
                            }
                            lstErrorsToDisplay.Add(errDispObj);
                        }
                    }
                #endregion

                #region Formula Errors
                    // Formula errors become one entry each. The element and context come from the
                    // formula's variable values, and every distinct (element, context) pair is
                    // kept in AllElementId for later link resolution.
                    if (lstFormErrWarn != null && lstFormErrWarn.Count > 0)
                    {
                        foreach (FormulaError formErrorObj in lstFormErrWarn)
                        {
                            Predicate<RuleErrorMesg> ruleMesPre = null;
                            ErrorsToDisplay errDispObj = new ErrorsToDisplay();
                            List<ErrorElement> lstErrEle = new List<ErrorElement>();
                            RuleErrorMesg ruleErrMesObj = null;
                            if (lstRuleMsg != null && lstRuleMsg.Count > 0)
                            {
                                // The rule is matched on id case-insensitively. Its precondition
                                // list decides which variable value supplies the entry's context.
                                ruleErrMesObj = lstRuleMsg.Find(ruleMesPre = delegate(RuleErrorMesg p) { return p.RuleId.ToLower() == formErrorObj.id.ToLower(); });
                            }
                        errDispObj.errorId = formErrorObj.id;
                            // The second-language description is copied separately and is not
                            // split on "Question:" below.
                            errDispObj.errorMesgar = formErrorObj.errorDescriptar;
                            errDispObj.errorMesg = formErrorObj.errorDescript;
                            errDispObj.errorType = formErrorObj.errorType;
                            // errorMesg was already copied above, so it stays null for a null
                            // description. The empty-string replacement only keeps the Contains
                            // check from failing.
                            if (formErrorObj.errorDescript == null)
                                formErrorObj.errorDescript = "";
                            // Splits only when "Question:" occurs exactly once. "Total wrong.
                            // Question: Why?" gives errorMesg "Total wrong. " and errorQuest
                            // "Question: Why?". With two occurrences the split has three parts and
                            // the text is left whole.
                            if (formErrorObj.errorDescript.Contains("Question:"))
                            {
                                string[] splt = Regex.Split(formErrorObj.errorDescript, "Question:");
                                if (splt != null && splt.Length == 2)
                                {
                                    errDispObj.errorMesg = splt[0];
                                    errDispObj.errorQuest = "Question:" + splt[1];
                                }
                            }
                            // elementContext ends as the context of the last value whose element
                            // is not a precondition of the rule. varContext is the fallback.
                            if (formErrorObj.Vars != null && formErrorObj.Vars.Count > 0)
                            {
                                string elementContext = string.Empty;

                                string varContext = string.Empty;
                                foreach (Variables fVar in formErrorObj.Vars)
                                {
                                    if (fVar.lstVarVal != null && fVar.lstVarVal.Count > 0)
                                    {
                                        // varContext restarts for every variable that has values.
                                        // It ends as the last non-empty contextRef of the last
                                        // such variable, and stays empty if all of that variable's
                                        // contexts are empty.
                                        varContext = string.Empty;
                                        foreach (VariableValues varValObj in fVar.lstVarVal)
                                        {
                                            // Overwritten for each value, so the entry ends with
                                            // the element id of the very last variable value.
                                            errDispObj.elementId = varValObj.elementId;
                                            if (!string.IsNullOrEmpty(varValObj.contextRef))
                                                varContext = varValObj.contextRef;
                                            // Only runs when the rule lists preconditions, so
                                            // non-precondition values are preferred as the entry's
                                            // context. Without preconditions elementContext stays
                                            // empty and the fallback applies.
                                            if (ruleErrMesObj != null)
                                            {
                                                if (ruleErrMesObj.lstPrecondElements != null && ruleErrMesObj.lstPrecondElements.Count > 0)
                                                {
                                                    if (!ruleErrMesObj.lstPrecondElements.Contains(varValObj.elementId))
                                                        elementContext = varValObj.contextRef;
                                                }
                                            }

                                            ErrorElement errEles = new ErrorElement();
                                            errEles.elementId = varValObj.elementId;
                                            errEles.elementContext = varValObj.contextRef;
                                            // The same element in the same context is kept once,
                                            // even if several variables report it.
                                            if (!lstErrEle.Any(p => (p.elementId == errEles.elementId) && (p.elementContext == errEles.elementContext)))
                                                lstErrEle.Add(errEles);
                                        }
                                    }
                                }
                                // When no non-precondition value gave a context, the last variable
                                // context is used instead.
                                if (elementContext == null || elementContext == string.Empty)
                                    elementContext = varContext;
                                errDispObj.elementContext = elementContext;
                            }
                            // Replaces AllElementId even when there are no variables, so such
                            // entries carry an empty list.
                            errDispObj.AllElementId = lstErrEle;
                            lstErrorsToDisplay.Add(errDispObj);
                        ruleErrMesObj = null;
                        }
                   }
                #endregion   

                #region Business Error
                    // Each BusinessRuleErrMesg becomes its own entry sharing the parent's ruleId
                    // and errType. A rule with several messages therefore yields several entries,
                    // which the final pass may merge.
                    if (lstBusnErrWarn != null && lstBusnErrWarn.Count > 0)
                    {
                        foreach (BusinessError buseObj in lstBusnErrWarn)
                        {
                            if (buseObj.lstRuleErrMsg != null && buseObj.lstRuleErrMsg.Count > 0)
                            {
                                foreach (BusinessRuleErrMesg busRMObj in buseObj.lstRuleErrMsg)
                                {
                                    // ErrMessage must not be null, since Contains is called on it
                                    // before anything else.
                                    ErrorsToDisplay errDispObj = new ErrorsToDisplay();
                                    errDispObj.errorId = buseObj.ruleId;
                                    errDispObj.errorType = buseObj.errType;
                                    errDispObj.errorMesg = busRMObj.ErrMessage;
                                    // Uses the same single-occurrence "Question:" split as the
                                    // formula errors.
                                    if (busRMObj.ErrMessage.Contains("Question:"))
                                    {
                                        string[] splt = Regex.Split(busRMObj.ErrMessage, "Question:");
                                        if (splt != null && splt.Length == 2)
                                        {
                                            errDispObj.errorMesg = splt[0];
                                            errDispObj.errorQuest = "Question:" + splt[1];
                                        }
                                    }
                                    // Business messages carry their own element, context and ELR
                                    // name, and final links come from GetElementLink because
                                    // lstEleLink is left empty.
                                    errDispObj.elementId = busRMObj.ElementId;
                                    errDispObj.elementContext = busRMObj.contextRef;
                                    errDispObj.elrNamePart = busRMObj.ElrName;
                                    lstErrorsToDisplay.Add(errDispObj);
                                }
                            }
                        }
                    }
                #endregion

                #region Pending Remove Segment

                // Applies when the filing's consolidated element reads "Separate" and
                // NatureOfReportConsolidated is configured. The dimension to remove is taken as
                // the part after the first '_' in the segment after the first ':'. For example,
                // "P:Q_R" gives "R". The setting must contain both separators in that order.
                string remCtx = string.Empty;
                if (FilingInformationExec.GetValueForFilingInfoElement(FilingInfoConstant.ConsolidatedElementId) == "Separate" && !string.IsNullOrEmpty(CommonData._APPCONFIG.NatureOfReportConsolidated))
                {
                    var linArr = CommonData._APPCONFIG.NatureOfReportConsolidated.Split(':');
                    remCtx = linArr[1].Split('_')[1];
                }

                // Explicit members on that dimension are removed from every context of the
                // caller's insd in place, before the final pass looks contexts up. With remCtx
                // empty the loops change nothing.
                for (int i = 0; i < insd.insCtxs.Count; i++)
                {
                    for (int j = 0; j < insd.insCtxs[i].explicitMembers.Count; j++)
                    {
                        var tmp = insd.insCtxs[i].explicitMembers[j];
                        if (!string.IsNullOrEmpty(remCtx))
                        {
                            if (tmp.Dimension == remCtx)
                            {
                                // Decrementing j after RemoveAt makes the next pass re-check the
                                // member that slid into this index.
                                insd.insCtxs[i].explicitMembers.RemoveAt(j);
                                j--;
                            }
                        }
                    }
                }
               
                // The combined list is handed to the final pass, which relies on lstRuleMsg and
                // dictShetDet filled above.
                lstErrortoDispFin = GetFinalErrorMessagesToDispay(lstErrorsToDisplay, insd, srnoPath);
                #endregion
            }
            catch (Exception ex)
            {
                // The exception is logged here and then rethrown to the caller.
                ApplicationLog.WriteLog(ex);
                throw ex;
            }
            finally
            {
                // Collection runs on every exit, including after a rethrown exception.
                GC.Collect();
            }
            return lstErrortoDispFin;
        }
        /// <summary>
        /// This will return the Serial Number and Notes detail to display.
        /// </summary>
        /// <returns></returns>
        private Dictionary<string, List<PrimaryElement>> GetExtendedWisePrimarySerialNumber(System.Xml.Linq.XDocument serialXmlDoc)
        {
            // Maps each active iFile sheet's name to the primary elements that SerialToNotesBL
            // reads for that sheet's extended link. Locked and non-iFile sheets are skipped.
            // Unlike GetSheetDetailsList, hidden sheets are included and details are fetched with
            // both flags false. A null document gives an empty map.
            Dictionary<string, List<PrimaryElement>> dictSroNotes = new Dictionary<string, List<PrimaryElement>>();
            if (serialXmlDoc != null)
            {
                SheetEditorBL tempShtEdtBL = new SheetEditorBL();
                SerialToNotesBL sroNoBL = new SerialToNotesBL();



                foreach (Worksheet shtObj in CommonData._WORKBOOK.Sheets)
                {

                    // Locked names are compared after upper-casing the sheet name. The empty
                    // branch means locked sheets are skipped.
                    if (CommonData._LOCKEDSHEETNAMES.Contains(shtObj.Name.ToUpper()))
                    {

                    }
                    else
                    {


                        // Only sheets that SheetEditorBL recognises are read.
                        if (!SheetEditorBL.IsiFileSheet(shtObj.Name))
                            continue;
                        SheetDetails sheetDetailNObj = tempShtEdtBL.GetSheetDetails(shtObj.Name, false, false);
                        if (!sheetDetailNObj.IsActive)
                            continue;
                        // Sheet names are unique within a workbook, so Dictionary.Add gets one key
                        // per sheet.
                        List<PrimaryElement> lstPriElements = sroNoBL.ReadSerialToNote(serialXmlDoc, sheetDetailNObj.ExtendedLink);
                        dictSroNotes.Add(sheetDetailNObj.SheetName, lstPriElements);
                    }
                }
            }
            return dictSroNotes;
        }

        /// <summary>
        /// This is the method to get all the Sheet Details related to Exended Link Role
        /// </summary>
        /// <returns></returns>
        private Dictionary<string, SheetDetails> GetSheetDetailsList()
        {
            // Keys each visible, active iFile sheet by the ELR part of its ExtendedLink, which is
            // how errors name a sheet. If two sheets have the same ELR part, Dictionary.Add
            // throws.
            Dictionary<string, SheetDetails> dictShtDetails = new Dictionary<string, SheetDetails>();
            foreach (Worksheet shtObj in CommonData._WORKBOOK.Sheets)
            {
                if (CommonData._LOCKEDSHEETNAMES.Contains(shtObj.Name.ToUpper()))
                {

                }
                else
                {
                    if (!SheetEditorBL.IsiFileSheet(shtObj.Name))
                        continue;
                    // Only xlSheetVisible counts; both hidden and very hidden sheets are left out
                    // of the map.
                    if (shtObj.Visible != XlSheetVisibility.xlSheetVisible)
                        continue;
                    SheetEditorBL tempShtEdtBL = new SheetEditorBL();
                    // Details are fetched with both flags true here, unlike the serial-notes pass.
                    SheetDetails sheetDetailNObj = tempShtEdtBL.GetSheetDetails(shtObj.Name, true, true);
                    if (!sheetDetailNObj.IsActive)
                        continue;
                    // The key matches the ErrorsToDisplay.elrNamePart values that
                    // GetFirstElementForELR is later given.
                    dictShtDetails.Add(ExtensionMethods.ElrPart(sheetDetailNObj.ExtendedLink), sheetDetailNObj);
                }
            }
            return dictShtDetails;
        }

      

        /// <summary>
        /// Finds the first visible primary-element cell in the first layout of the sheet for an ELR
        /// part. It never returns null: when the sheet, layout, #PRIM# placeholder or visible entry
        /// is missing, the result is a new LayoutElementDetail with nothing set.
        /// </summary>
        private LayoutElementDetail GetFirstElementForELR(string elrPart)
        {
            LayoutElementDetail lytObj = new LayoutElementDetail();
            if (dictShetDet != null && dictShetDet.Count > 0)
            {
                SheetDetails sheetDetail = null;
                dictShetDet.TryGetValue(elrPart, out sheetDetail);
                if (sheetDetail != null)
                {
                    if (sheetDetail.Layouts != null && sheetDetail.Layouts.Count > 0)
                    {
                        // Only the first layout of the sheet is searched.
                        LayoutDetails layputObj = sheetDetail.Layouts[0];
                        Placeholder PrimaryPh = null;
                        // The primary placeholder is the one whose id is exactly "#PRIM#". Without
                        // it the empty object is returned.
                        foreach (Placeholder phObj in layputObj.Placeholders)
                        {
                            if (phObj.PlaceholderId == "#PRIM#")
                            {
                                PrimaryPh = phObj;
                                break;
                            }
                        }
                        if (PrimaryPh != null)
                        {
                            Worksheet wsTemp = CommonData._WORKBOOK.Worksheets[sheetDetail.SheetName] as Worksheet;
                            if (wsTemp != null)
                            {
                                    // Orientation picks the range read. A vertical placeholder
                                    // reads column leftPriCol from StartRow to EndRow. A
                                    // horizontal one reads row topPriRow from StartCol to EndCol.
                                    bool IsHorizontalPH = layputObj.IsPlaceholderHorizontal(PrimaryPh);

                                    string leftPriCol = layputObj.GetLeftPrimaryCol();
                                    int topPriRow = layputObj.GetTopPrimaryRow();
                                    string leftDomCol = layputObj.GetLeftDomainCol();
                                    int topDomRow = layputObj.GetTopDomainRow();
                                    Range rg = null;
                                    if (!IsHorizontalPH)
                                    {
                                        rg = wsTemp.Range[leftPriCol + PrimaryPh.StartRow, leftPriCol + PrimaryPh.EndRow];
                                    }
                                    else
                                    {
                                        rg = wsTemp.Range[PrimaryPh.StartCol + topPriRow, PrimaryPh.EndCol + topPriRow];
                                    }
                                    // cnt tracks the sheet row or column of the current value in
                                    // step with lstTempPri. Horizontal layouts start it from
                                    // ExtensionMethods.Asc(StartCol) and turn it back into a
                                    // column with ExtensionMethods.Chr.
                                    List<string> lstTempPri = CommonData.GetListValues(rg, IsHorizontalPH);
                                    int cnt = 0;
                                    if (IsHorizontalPH)
                                    {
                                        cnt = ExtensionMethods.Asc(PrimaryPh.StartCol);
                                    }
                                    else
                                    {
                                        cnt = PrimaryPh.StartRow;
                                    }

                                    // Stops at the first entry whose row is not hidden. A hidden
                                    // row only advances cnt and moves on, so the address stays
                                    // aligned with the value list.
                                    foreach (string str in lstTempPri)
                                    {
                                        PrimaryElement primObj = new PrimaryElement();
                                        primObj.SetElHrfLabRol(str);
                                        string AddressCell = null;
                                        string cellLabel = string.Empty;
                                        if (!IsHorizontalPH)
                                        {
                                            // The address uses the table placeholder's start
                                            // column, while the label is read from the layout's
                                            // StartCol at the same row.
                                            AddressCell = layputObj.TablePlaceholder.StartCol + cnt;
                                            cellLabel = Convert.ToString(wsTemp.Range[layputObj.StartCol + cnt].Value2);

                                            if (Convert.ToBoolean(wsTemp.Range[layputObj.TablePlaceholder.StartCol + cnt].EntireRow.Hidden))
                                            {
                                                cnt = cnt + 1;
                                                continue;
                                            }
                                        }
                                        else
                                        {
                                            // Horizontal mode builds the column from cnt and takes
                                            // the row from the table placeholder, with the label
                                            // read from the layout's StartRow.
                                            AddressCell = ExtensionMethods.Chr(cnt) + layputObj.TablePlaceholder.StartRow;
                                            cellLabel = Convert.ToString(wsTemp.Range[ExtensionMethods.Chr(cnt) + layputObj.StartRow].Value2);

                                            if (Convert.ToBoolean(wsTemp.Range[ExtensionMethods.Chr(cnt) + layputObj.TablePlaceholder.StartRow].EntireRow.Hidden))
                                            {
                                                cnt = cnt + 1;
                                                continue;
                                            }
                                        }
                                        LayoutElementDetail layElement = new LayoutElementDetail();
                                        
                                        // CellAddress uses "Sheet:Cell", the same form that
                                        // SetElementLinksToDisplay and the final pass later split
                                        // on ':'.
                                        layElement.CellAddress = sheetDetail.SheetName + ":" + AddressCell;
                                        layElement.PreferredLabel = cellLabel;
                                        layElement.PrimaryElementId = ExtensionMethods.ElementId(primObj.ElHref);
                                        layElement.SheetName = sheetDetail.SheetName;
                                        // The element id is derived from the href stored by
                                        // SetElHrfLabRol.
                                        lytObj = layElement;
                                        cnt = cnt + 1;
                                        break;
                                    }

                                    // Returns after scanning the first layout whether or not a
                                    // visible entry was found.
                                    return lytObj;
                            }
                        }
                    }
                }
            }
            return lytObj;
        }

        /// <summary>
        /// Builds the text to display for the element links of each error.
        /// </summary>
        /// <param name="lstErrtoDisp"></param>
        /// <returns></returns>
        public List<ErrorsToDisplay> GetFinalErrorMessagesToDispayForGenuineErrors(List<ErrorsToDisplay> lstErrtoDisp, InstanceData insd)
        {
            // Rebuilds display text for errors that already carry links, copying every scalar
            // field but not AllElementId. The ErrorElementLinks objects themselves are reused, so
            // their linkelrName and linkTextToDisp change in the input list too. Each text is
            // label, then the formatted context, then the value. A scale is appended for numeric
            // values of non-string types.
            List<ErrorsToDisplay> lstErrToChrckGenuine = new List<ErrorsToDisplay>();
            // A separate helper is built only to call GetDateDomainsFromContextID, and its
            // constructor loads the extended link list again.
            ValidationWindowHelper validhelper = new ValidationWindowHelper();

            foreach (ErrorsToDisplay errTodisp in lstErrtoDisp)
            {
                ErrorsToDisplay finErrorDisplayObj = new ErrorsToDisplay();
                finErrorDisplayObj.errorId = errTodisp.errorId;
                finErrorDisplayObj.errorType = errTodisp.errorType;
                finErrorDisplayObj.errorMesg = errTodisp.errorMesg;
                finErrorDisplayObj.errorQuest = errTodisp.errorQuest;
                finErrorDisplayObj.elementContext = errTodisp.elementContext;
                finErrorDisplayObj.elementId = errTodisp.elementId;
                finErrorDisplayObj.elrNamePart = errTodisp.elrNamePart;
                finErrorDisplayObj.errorMesgar = errTodisp.errorMesgar;

                // Errors without links are copied with an empty link list.
                if (errTodisp.lstEleLink != null && errTodisp.lstEleLink.Count > 0)
                {
                    foreach (ErrorElementLinks editref in errTodisp.lstEleLink)
                    {
                        // A missing sheet caption is filled from the sheet part of the address. It
                        // falls back to the raw sheet name when the sheet has no SheetID.
                        if(string.IsNullOrEmpty(editref.linkelrName))
                        {
                            // linkelementExcelAddr must be non-null and in "Sheet:Cell" form.
                            // arr[0] is the sheet name.
                            string[] arr = editref.linkelementExcelAddr.Split(':');
                            editref.linkelrName = arr[0];
                            if(arr[0] != null && arr[0] != string.Empty)
                            {
                                SheetDetails sd = new SheetDetails(arr[0]);
                                if(sd.SheetID != null && sd.SheetID != string.Empty)
                                {
                                    Predicate<TaxonomyManaging.ExtendedLink> extLnkPre = null;
                                    string extLinkName = sd.ExtendedLink;
                                    TaxonomyManaging.ExtendedLink extLink = extList.Find(extLnkPre = delegate (TaxonomyManaging.ExtendedLink p)
                                    {
                                        return p.RoleUri == extLinkName;
                                    });
                                    if (extLink != null)
                                    {
                                        // The caption is the title after its first ']'. "[100]
                                        // Balance" becomes "Balance". If there is no ']', IndexOf
                                        // returns -1 and the whole title is kept.
                                        string arry = extLink.Title.Substring(extLink.Title.IndexOf("]") + 1);
                                        editref.linkelrName = arry.TrimStart();
                                        // When the tool language is "ms", the label whose EngLabel
                                        // equals the full title supplies ArLabel, trimmed the same
                                        // way.
                                        if (CommonData._ToolLanguage == "ms")
                                        {
                                            Predicate<LabelDescripttion> labPre = null;
                                            LabelDescripttion labDesc = CommonData._LABELDESC.Find(labPre = delegate (LabelDescripttion p)
                                            {
                                                return p.EngLabel == extLink.Title;
                                            });
                                            if (labDesc != null)
                                            {
                                                arry = labDesc.ArLabel.Substring(labDesc.ArLabel.IndexOf("]") + 1);
                                                editref.linkelrName = arry.TrimStart();
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // With no role match the ELR part of the sheet's extended
                                        // link is shown instead.
                                        editref.linkelrName = ExtensionMethods.ElrPart(sd.ExtendedLink);
                                    }
                                }
                            }
                        }
                        string temp = editref.linkelementLabel;
                        if (editref.linkelementContext != null && editref.linkelementContext != string.Empty)
                        {
                            // "SeparateMember" is shortened before formatting.
                            // "asof_YYYYMMDD_SeparateMember" thus shows the dimension text
                            // "Separate".
                            string newContext = editref.linkelementContext.Replace("SeparateMember", "Separate");

                            temp = temp + " (" + validhelper.GetDateDomainsFromContextID(newContext) + ")";
                        }

                        if (editref.linkelementVal != null && editref.linkelementVal != string.Empty)
                        {
                            double result = 0;
                            string lstXsdTye = string.Empty;
                            // The element's XSD type decides whether a numeric-looking value is
                            // treated as text. Unknown types are first mapped to their known base
                            // type.
                            TaxonomyLoader.XsdElement xsdEleObj = txm.GetXsdElementById(editref.linkelementId, ref lstXsdTye);
                            bool HaveString = false;

                            if (xsdEleObj != null)
                            {
                                string type = xsdEleObj.Type;
                                if (!TaxonomyLoader.XbrlType.IsKnownXbrlType(type))
                                {
                                    type = TaxonomyLoader.XbrlType.GetKnownBaseType(type);
                                }
                                HaveString = TaxonomyLoader.XbrlType.IsStringType(type);
                            }

                            // Only values that parse as double and are not string typed get the
                            // global scale. For example, "1500" on a decimal element shows as
                            // "Label (Date: …) = 1500 (scale)", while "1500" on a string element
                            // shows without a scale.
                            if (double.TryParse(editref.linkelementVal, out result) && !HaveString)
                            {
                                string scale = GetPlaceholderValue.GlobalScale();
                                temp = temp + " = " + editref.linkelementVal + " (" + scale + ")";
                            }
                            else
                            {
                                temp = temp + " = " + editref.linkelementVal;
                            }


                        }
                        // The rebuilt text is stored on the shared link object before it is
                        // attached to the copy.
                        editref.linkTextToDisp = temp;
                        finErrorDisplayObj.lstEleLink.Add(editref);
                    }
                }
                lstErrToChrckGenuine.Add(finErrorDisplayObj);
            }
            return lstErrToChrckGenuine;
        }

        
        /// <summary>
        /// This is the Final Method which will return the final Errors List to Display 
        /// with appreate cell address to display.
        /// </summary>
        /// <param name="lstErrtoDisp"></param>
        /// <returns></returns>
        public List<ErrorsToDisplay> GetFinalErrorMessagesToDispay(List<ErrorsToDisplay> lstErrtoDisp, InstanceData insd, string srnoPath)
        {
            // Works in three stages. It loads the serial-notes document, then builds one entry per
            // error with rule overrides and resolved links, then merges entries by the rule's
            // DispRuleId. All of this relies on lstRuleMsg. On an instance where
            // GetCombineErrorsListForDisplay has not loaded it, messages are not overridden,
            // ERRORMESG entries are kept, and nothing is merged.
            List<ErrorsToDisplay> lstErrToChrck = new List<ErrorsToDisplay>();
           
            System.Xml.Linq.XDocument serialXmlDoc = null;
            // serialXmlDoc is always null here, so this block runs on every call.
            if (serialXmlDoc == null)
            {
                string TempDocStatusFile = string.Empty;
                TempDocStatusFile = Path.GetFileNameWithoutExtension(srnoPath);
                // The file is used only if it exists and its name without extension, lower-cased,
                // ends with SerialNotesWrod. dictSeroForPrimEle is left unchanged otherwise.
                if (File.Exists(srnoPath))
                {
                    if (TempDocStatusFile.ToLower().EndsWith(iFileConstant.PriorYearData.SerialNotesWrod))
                    {
                        serialXmlDoc = System.Xml.Linq.XDocument.Load(srnoPath);
                        dictSeroForPrimEle = GetExtendedWisePrimarySerialNumber(serialXmlDoc);
                    }
                }
            }

            // Each input error yields at most one entry. It is dropped only when its rule's
            // ElementToDisp is ERRORMESG.
            foreach (ErrorsToDisplay errTodisp in lstErrtoDisp)
            {
                #region Non Genuine Error Check
                Predicate<RuleErrorMesg> ruleMesPre = null;
                ErrorsToDisplay finErrorDisplayObj = new ErrorsToDisplay();

                RuleErrorMesg ruleErrMes = null;
                if (lstRuleMsg != null && lstRuleMsg.Count > 0)
                {
                    // Rule ids are matched case-insensitively, so errorId must not be null when
                    // rules are loaded.
                    ruleErrMes = lstRuleMsg.Find(ruleMesPre = delegate (RuleErrorMesg p) { return p.RuleId.ToLower() == errTodisp.errorId.ToLower(); });
                }
                #endregion


                // A rule with an ErrorType replaces the type, message and question with the XML
                // values. errorMesgar is not copied in this branch.
                if (ruleErrMes != null && ruleErrMes.ErrorType != null)
                {
                    finErrorDisplayObj.errorId = ruleErrMes.RuleId;
                    finErrorDisplayObj.errorType = ruleErrMes.ErrorType;
                    finErrorDisplayObj.errorMesg = ruleErrMes.ErrorMesg;
                    finErrorDisplayObj.errorQuest = ruleErrMes.ErrorQuest;
                    finErrorDisplayObj.elementContext = errTodisp.elementContext;
                    finErrorDisplayObj.elementId = errTodisp.elementId;
                    finErrorDisplayObj.elrNamePart = errTodisp.elrNamePart;
                }
                else
                {
                    // Without an overriding rule the entry keeps the text built from the
                    // validation output, including the second-language message.
                    finErrorDisplayObj.errorId = errTodisp.errorId;
                    finErrorDisplayObj.errorType = errTodisp.errorType;
                    finErrorDisplayObj.errorMesg = errTodisp.errorMesg;
                    finErrorDisplayObj.errorMesgar = errTodisp.errorMesgar;
                    finErrorDisplayObj.errorQuest = errTodisp.errorQuest;
                    finErrorDisplayObj.elementContext = errTodisp.elementContext;
                    finErrorDisplayObj.elementId = errTodisp.elementId;
                    finErrorDisplayObj.elrNamePart = errTodisp.elrNamePart;

                }

                // Errors that already have links keep those links. Only their captions and text
                // are filled here, while all others are resolved through GetElementLink.
                if (errTodisp.lstEleLink != null && errTodisp.lstEleLink.Count > 0)
                {
                    foreach (ErrorElementLinks editref in errTodisp.lstEleLink)
                    {
                        // The sheet caption comes from the sheet part of the cell address and the
                        // matching extended link title, following the same "]" trimming and "ms"
                        // label rule used elsewhere.
                        if (string.IsNullOrEmpty(editref.linkelrName))
                        {
                            string[] arr = editref.linkelementExcelAddr.Split(':');
                            editref.linkelrName = arr[0];
                            if (arr[0] != null && arr[0] != string.Empty)
                            {
                                SheetDetails sd = new SheetDetails(arr[0]);
                                if (sd.SheetID != null && sd.SheetID != string.Empty)
                                {
                                    Predicate<TaxonomyManaging.ExtendedLink> extLnkPre = null;
                                    string extLinkName = sd.ExtendedLink;
                                    TaxonomyManaging.ExtendedLink extLink = extList.Find(extLnkPre = delegate (TaxonomyManaging.ExtendedLink p)
                                    {
                                        return p.RoleUri == extLinkName;
                                    });
                                    string arry = extLink.Title.Substring(extLink.Title.IndexOf("]") + 1);
                                    arry = arry.TrimStart();
                                    editref.linkelrName = arry;
                                    if (CommonData._ToolLanguage == "ms")
                                    {
                                        Predicate<LabelDescripttion> labPre = null;
                                        LabelDescripttion labDesc = CommonData._LABELDESC.Find(labPre = delegate (LabelDescripttion p)
                                        {
                                            return p.EngLabel == extLink.Title;
                                        });
                                        if (labDesc != null)
                                        {
                                            arry = labDesc.ArLabel.Substring(labDesc.ArLabel.IndexOf("]") + 1);
                                            arry = arry.TrimStart();
                                            editref.linkelrName = arry;
                                        }
                                    }
                                }
                            }
                        }
                        string temp = editref.linkelementLabel;
                        if (editref.linkelementContext != null && editref.linkelementContext != string.Empty)
                        {
                            // Here the raw context id is appended without a space and without date
                            // formatting. For example, "Cash" with context "c1" shows "Cash(c1)".
                            temp = temp + "(" + editref.linkelementContext + ")";
                        }
                        if (editref.linkelementVal != null && editref.linkelementVal != string.Empty)
                        {
                            temp = temp + " = " + editref.linkelementVal;
                        }
                        editref.linkTextToDisp = temp;
                        finErrorDisplayObj.lstEleLink.Add(editref);
     
                    }
                }
                else
                {
                    // Links are resolved from the collected element and context pairs and the
                    // rule's display mode. The result can be null when GetElementLink finds
                    // nothing to resolve.
                    finErrorDisplayObj.lstEleLink = GetElementLink(errTodisp, insd, errTodisp.AllElementId, ruleErrMes);
                }
                // Entries whose rule displays only the message are omitted from this list, even
                // though they were built.
                if (ruleErrMes != null)
                {
                    if (ruleErrMes.ElementToDisp.ToUpper() != "ERRORMESG")
                    {
                        lstErrToChrck.Add(finErrorDisplayObj);
                    }
                }
                else
                {
                    lstErrToChrck.Add(finErrorDisplayObj);
                }
                ruleErrMes = null;
                
            }

            // Merging runs only when rules were loaded. Each entry with an overriding rule is
            // folded into one entry per DispRuleId, and the rest pass through unchanged.
            List<ErrorsToDisplay> lstErrToChrckGenuine = new List<ErrorsToDisplay>();
            #region CodeforDuplicatesRemoval
            if (lstRuleMsg != null && lstRuleMsg.Count > 0)
            {
                #region Duplicate Removal

                foreach (ErrorsToDisplay errorDisp in lstErrToChrck)
                {
                    Predicate<RuleErrorMesg> ruleMesPre = null;
                    // The rule is found again by the entry's id, which at this point is the rule's
                    // own RuleId for overridden entries.
                    RuleErrorMesg ruleErrMesObj = lstRuleMsg.Find(ruleMesPre = delegate (RuleErrorMesg p) { return p.RuleId.ToLower() == errorDisp.errorId.ToLower(); });

                    if (ruleErrMesObj != null && ruleErrMesObj.ErrorType != null)
                    {
                        Predicate<ErrorsToDisplay> errDispPre = null;
                        string dispRuleId = ruleErrMesObj.DispRuleId;
                        bool dcheck = true;
                        
                        // The group entry is matched on errorId against DispRuleId,
                        // case-insensitively.
                        ErrorsToDisplay AlreadyExistingObj = lstErrToChrckGenuine.Find(errDispPre = delegate (ErrorsToDisplay p) { return p.errorId.ToLower() == dispRuleId.ToLower();});
                        // The first entry of a group creates the merged entry from the rule's
                        // text. dcheck false marks that its links are added without comparison.
                        if (AlreadyExistingObj == null)
                        {
                            AlreadyExistingObj = new ErrorsToDisplay();
                            AlreadyExistingObj.errorId = ruleErrMesObj.DispRuleId;
                            AlreadyExistingObj.errorType = ruleErrMesObj.ErrorType;
                            AlreadyExistingObj.errorMesg = ruleErrMesObj.ErrorMesg;
                            AlreadyExistingObj.errorQuest = ruleErrMesObj.ErrorQuest;
                            lstErrToChrckGenuine.Add(AlreadyExistingObj);
                            dcheck = false;
                        }


                        if (errorDisp.lstEleLink != null && errorDisp.lstEleLink.Count > 0)
                        {
                            // The first contributor's links go in directly, with no separator in
                            // front.
                            if (dcheck == false)
                            {
                                AlreadyExistingObj.lstEleLink.AddRange(errorDisp.lstEleLink);
                            }
                            else
                            {
                                //Check whether the lstExtLinkToDisplay is in any of the Error and Remove the Duplicates
                                if (CheckWhetherLinksAreEqualInAllLinks(AlreadyExistingObj.lstEleLink, errorDisp.lstEleLink) == false)
                                {
                                    if (dcheck == true)
                                    {
                                        // A link with no fields set is added as a separator.
                                        // CheckWhetherLinksAreEqualInAllLinks treats links with
                                        // null or empty text as group boundaries, so each
                                        // contributor's links stay comparable as a block.
                                        ErrorElementLinks EmperyLenwithcomma = new ErrorElementLinks();
                                        AlreadyExistingObj.lstEleLink.Add(EmperyLenwithcomma);

                                    }

                                    // For rules listed in ShowPreconditionOnce, later contributors
                                    // lose their precondition links. The precondition cells then
                                    // appear only with the first block of the group.
                                    if (CommonData._APPCONFIG.ShowPreconditionOnce != null && CommonData._APPCONFIG.ShowPreconditionOnce.Count > 0)
                                    {
                                        if (CommonData._APPCONFIG.ShowPreconditionOnce.Contains(ruleErrMesObj.RuleId))
                                        {
                                            // This is the entry's own list, not a copy, so the
                                            // removals below also change errorDisp.lstEleLink.
                                            List<ErrorElementLinks> templstErrLink = errorDisp.lstEleLink;




                                            if (templstErrLink != null && templstErrLink.Count > 0)
                                            {
                                                if (ruleErrMesObj.lstPrecondElements != null && ruleErrMesObj.lstPrecondElements.Count > 0)
                                                {
                                                    for (int i=0;i< templstErrLink.Count;i++)
                                                    {
                                                        var rErrRemObj = templstErrLink[i];
                                                        if (rErrRemObj != null && rErrRemObj.linkelementId != null && rErrRemObj.linkelementId != string.Empty)
                                                        {
                                                            if (ruleErrMesObj.lstPrecondElements.Contains(rErrRemObj.linkelementId))
                                                            {
                                                                // Decrementing i after RemoveAt makes the next pass
                                                                // re-check the link that slid into this index.
                                                                templstErrLink.RemoveAt(i);
                                                                i--;
                                                            }
                                                        }
                                                    }
                                                }


                                                // If every link was a precondition, only the
                                                // separator is added for this contributor.
                                                if (templstErrLink != null && templstErrLink.Count > 0)
                                                {
                                                    AlreadyExistingObj.lstEleLink.AddRange(templstErrLink);
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // Rules not in ShowPreconditionOnce append all of the
                                            // contributor's links.
                                            AlreadyExistingObj.lstEleLink.AddRange(errorDisp.lstEleLink);
                                        }
                                    }
                                    else
                                    {
                                        AlreadyExistingObj.lstEleLink.AddRange(errorDisp.lstEleLink);
                                    }
                                }
                            }
                        }
                        ruleErrMesObj = null;
                    }
                    else
                    {

                        lstErrToChrckGenuine.Add(errorDisp);
                    }

                }
                // The rules are dropped after merging, so a later call on this instance skips
                // overrides and merging unless GetCombineErrorsListForDisplay runs again.
                lstRuleMsg = null;


                return lstErrToChrckGenuine;
                #endregion
            }
            else
            {
                // Without rules the entries are returned unmerged, in input order.
                return lstErrToChrck;
            }
            #endregion
        }

        /// <summary>
        /// For Getting the Eleemnt Link in Validation Window   
        /// </summary>
        /// <param name="errTodisp"></param>
        /// <param name="ruleMesEle"></param>
        /// <returns></returns>
        private List<ErrorElementLinks> GetSheetElementLink(ErrorsToDisplay errTodisp, RuleErrorMesg ruleMesEle)
        {
            // Builds a single link to the first visible primary cell of the sheet named by
            // errTodisp.elrNamePart. The result is empty only if GetFirstElementForELR returned
            // null, which it never does.
            List<ErrorElementLinks> errListEleLyoutWTable = new List<ErrorElementLinks>();
            // For an unknown ELR the returned object has no address or label set.
            LayoutElementDetail lytObj = GetFirstElementForELR(errTodisp.elrNamePart);
            if (lytObj != null)
            {
                ErrorElementLinks errGVal = new ErrorElementLinks();
                errGVal.linkelementExcelAddr = lytObj.CellAddress;
                // Asterisks are removed from the row label before it is stored.
                string label = lytObj.PreferredLabel.Replace("*", string.Empty);
                label = label.Trim();
                errGVal.linkelementLabel = label;
                // This text is overwritten further down, so the link finally displays the sheet
                // caption rather than the label.
                string topHead = label;
                errGVal.linkTextToDisp = topHead;
                errGVal.linkelrName = lytObj.SheetName;
                string ElrIndent = lytObj.SheetName;
                // The sheet caption comes from the extended link title after its first ']', or
                // from the "ms" label when that language is active.
                if (lytObj.SheetName != null && lytObj.SheetName != string.Empty)
                {
                    SheetDetails sd = new SheetDetails(lytObj.SheetName);
                    if (sd.SheetID != null && sd.SheetID != string.Empty)
                    {
                        Predicate<TaxonomyManaging.ExtendedLink> extLnkPre = null;
                        string extLinkName = sd.ExtendedLink;
                        TaxonomyManaging.ExtendedLink extLink = extList.Find(extLnkPre = delegate (TaxonomyManaging.ExtendedLink p)
                        {
                            return p.RoleUri == extLinkName;
                        });
                        ElrIndent = extLink.Title.Substring(extLink.Title.IndexOf("]") + 1);
                        ElrIndent = ElrIndent.TrimStart();
                        errGVal.linkelrName = ElrIndent;
                        if (CommonData._ToolLanguage == "ms")
                        {
                            Predicate<LabelDescripttion> labPre = null;
                            LabelDescripttion labDesc = CommonData._LABELDESC.Find(labPre = delegate (LabelDescripttion p)
                            {
                                return p.EngLabel == extLink.Title;
                            });
                            if (labDesc != null)
                            {
                                ElrIndent = labDesc.ArLabel.Substring(labDesc.ArLabel.IndexOf("]") + 1);
                                ElrIndent = ElrIndent.TrimStart();
                                errGVal.linkelrName = ElrIndent;
                            }
                        }
                    }
                }
                // The display text of this link is the caption, for example "Balance", not the
                // cell label.
                errGVal.linkTextToDisp = ElrIndent;
                errListEleLyoutWTable.Add(errGVal);
            }
            return errListEleLyoutWTable;
        }

        /// <summary>
        /// This is the key methd of this class. 
        /// The link of Elements we need to show will be found here.
        /// </summary>
        /// <param name="errTodisp"></param>
        /// <returns></returns>
        private List<ErrorElementLinks> GetElementLink(ErrorsToDisplay errTodisp, InstanceData insd, List<ErrorElement> AllElementIdPres, RuleErrorMesg ruleMesEle)
        {
            // Resolves the cell links for one error. With a rule, precondition links come first,
            // followed by the links for the rule's ElementToDisp mode for each target element: the
            // rule's element list, or else the error's own element. Without a rule, each collected
            // (element, context) pair is resolved, or else the single element, or else the first
            // cell of the named sheet.
            string tempElementId = errTodisp.elementId;
            string tempContext = errTodisp.elementContext;
            LayoutElementDetail lytObjTemp = new LayoutElementDetail();
            InstanceContext inctxObj = null;
            if (insd != null)
            {
                // This context is reassigned inside the precondition loop and in several modes. A
                // later mode may therefore look elements up with a context left by an earlier
                // step.
                inctxObj = insd.insCtxs.Find(p => p.Id == tempContext);
            }

            List<LayoutElementDetail> lstLytElemts = null;
            List<ErrorElementLinks> lstEleLink = null;
            List<ErrorElementLinks> lstTabEleLink = null;
            List<ErrorElementLinks> lstLinkTemp = null;
            // When ShowPreconditionFromOutput lists the rule, SHOWALL uses the layout's own
            // context id and skips duplicate cell addresses. Preconditions absent from the output
            // are skipped.
            bool findPrecondWithVal = false;
            string Ctxt = string.Empty;

            //Get User Input Data from Config File
            if (ruleMesEle != null)
            {
                if (CommonData._APPCONFIG.ShowPreconditionFromOutput != null && CommonData._APPCONFIG.ShowPreconditionFromOutput.Count > 0)
                {
                    if (CommonData._APPCONFIG.ShowPreconditionFromOutput.Contains(ruleMesEle.RuleId))
                    {
                        findPrecondWithVal = true;
                    }
                }
                // Each precondition element found in the output is looked up in each of its
                // reported contexts, with the flag set that asks the layout to find the context.
                if (ruleMesEle.lstPrecondElements != null && ruleMesEle.lstPrecondElements.Count > 0)
                {
                    lstTabEleLink = new List<ErrorElementLinks>();
                    foreach (string element in ruleMesEle.lstPrecondElements)
                    {
                        if (element != string.Empty)
                        {
                            // Every occurrence of the precondition element in the output gives its
                            // own set of links.
                            List<ErrorElement> lstPrecondErrEle = AllElementIdPres.FindAll(p => p.elementId == element);
                            if (lstPrecondErrEle != null && lstPrecondErrEle.Count > 0)
                            {
                                foreach (ErrorElement errorEle in lstPrecondErrEle)
                                {
                                    if (insd != null)
                                    {
                                        inctxObj = insd.insCtxs.Find(p => p.Id == errorEle.elementContext);
                                        string precondContext = errorEle.elementContext;
                                        Ctxt = string.Empty;
                                        // Ctxt is reset before each lookup because the callee
                                        // fills it through ref, and it is then passed on as the
                                        // preferred context for the date text.
                                        lstLytElemts = lytObjTemp.GetLinksForElementContext(element, inctxObj, true, ref Ctxt, true, null);
                                        if (lstLytElemts != null && lstLytElemts.Count > 0)
                                        {
                                            lstEleLink = SetElementLinksToDisplay(lstLytElemts, precondContext, ruleMesEle, insd, Ctxt);
                                            if (lstEleLink != null && lstEleLink.Count > 0)
                                            {
                                                lstTabEleLink.AddRange(lstEleLink);
                                            }
                                            lstEleLink = null;
                                        }
                                        lstLytElemts = null;
                                    }
                                }
                            }
                            else
                            {
                                // Preconditions missing from the output are shown only for rules
                                // not in ShowPreconditionFromOutput.
                                if (CommonData._APPCONFIG.ShowPreconditionFromOutput != null && CommonData._APPCONFIG.ShowPreconditionFromOutput.Count > 0)
                                {
                                    if (CommonData._APPCONFIG.ShowPreconditionFromOutput.Contains(ruleMesEle.RuleId))
                                    {
                                        continue;
                                    }
                                }

                                Ctxt = string.Empty;
                                string actContext = null;
                                bool findPrecond = false;
                                bool FindCtx = false;
                                bool findOther = false;

                                // ShowPreconditionOnce sets findPrecond, and the element always
                                // passes the Contains check because it comes from that same list.
                                // ShowPreconditionWithValue also sets findOther and FindCtx.
                                if (CommonData._APPCONFIG.ShowPreconditionOnce != null && CommonData._APPCONFIG.ShowPreconditionOnce.Count > 0)
                                {
                                    if (CommonData._APPCONFIG.ShowPreconditionOnce.Contains(ruleMesEle.RuleId))
                                    {
                                        if (ruleMesEle.lstPrecondElements != null && ruleMesEle.lstPrecondElements.Count > 0)
                                        {
                                            if (ruleMesEle.lstPrecondElements.Contains(element))
                                            {
                                                findPrecond = true;
                                            }
                                        }
                                    }
                                }

                                if (CommonData._APPCONFIG.ShowPreconditionWithValue != null && CommonData._APPCONFIG.ShowPreconditionWithValue.Count > 0)
                                {
                                    if (CommonData._APPCONFIG.ShowPreconditionWithValue.Contains(ruleMesEle.RuleId))
                                    {
                                        findPrecond = true;
                                        findOther = true;
                                        FindCtx = true;
                                    }
                                }


                                // Missing preconditions are looked up without an instance context.
                                // FindCtx decides whether the layout should resolve one.
                                lstLytElemts = lytObjTemp.GetLinksForElementContext(element, null, true, ref Ctxt, FindCtx, null);

                                if (lstLytElemts != null && lstLytElemts.Count > 0)
                                {
                                    // With findPrecond the first layout result's actualContextId
                                    // becomes the context. Otherwise null is passed, so the link
                                    // gets no context text and may be marked ShowPrimary.
                                    if (findPrecond == true)
                                    {
                                        actContext = lstLytElemts[0].actualContextId;
                                    }

                                    lstEleLink = SetElementLinksToDisplay(lstLytElemts, actContext, ruleMesEle, insd, Ctxt);
                                    if (lstEleLink != null && lstEleLink.Count > 0)
                                    {
                                        lstTabEleLink.AddRange(lstEleLink);
                                    }
                                    lstEleLink = null;
                                }
                                lstLytElemts = null;


                                // For consolidated reports under ShowPreconditionWithValue, the
                                // matching separate-member fact is also linked. Its context id is
                                // derived from actContext.
                                if (findOther == true && findPrecond == true && CommonData._NatureofReport == "Consolidated")
                                {
                                    bool tempFin = false;
                                    string tempOTctx = element;
                                    // Without a layout context, the current period end is used.
                                    // For example, an end date of YYYYMMDD gives "asof_YYYYMMDD".
                                    if (actContext == null)
                                    {
                                        actContext = "asof_" + GetPlaceholderValue.GlobalCurrentEndDate().ToString("yyyyMMdd");
                                    }
                                    else
                                    {
                                        // A "_RestatedMember" suffix is removed and re-added after
                                        // "_SeparateMember". For example, "asof_D_RestatedMember"
                                        // becomes "asof_D_SeparateMember_RestatedMember".
                                        if (actContext.Contains("RestatedMember"))
                                        {
                                            actContext = actContext.Replace("_" + "RestatedMember", string.Empty); // may or maynot have restated
                                            tempFin = true;
                                        }
                                        // TrimEnd removes any run of trailing ':' and 'P'
                                        // characters, not a fixed suffix, so "x:P" becomes "x".
                                        // When actContext was null the element name is used
                                        // unchanged.
                                        tempOTctx = element.TrimEnd(":P".ToCharArray());
                                    }



                                    string rtCtx = actContext + "_" + "SeparateMember";
                                    if (tempFin == true)
                                    {
                                        rtCtx = rtCtx + "_" + "RestatedMember";
                                    }



                                    // The separate-member links are added only if the instance
                                    // actually has that context.
                                    InstanceContext extcontext = insd.insCtxs.Find(p => p.Id == rtCtx);
                                    if (extcontext != null)
                                    {
                                        List<LayoutElementDetail> lstLytAcutal = lytObjTemp.GetLinksForElementContext(tempOTctx, extcontext, true, ref Ctxt, FindCtx, null);
                                        if (lstLytAcutal != null && lstLytAcutal.Count > 0)
                                        {
                                            List<ErrorElementLinks> lstEleLinkActExt = SetElementLinksToDisplay(lstLytAcutal, rtCtx, ruleMesEle, insd, Ctxt);
                                            if (lstEleLinkActExt != null && lstEleLinkActExt.Count > 0)
                                            {
                                                lstTabEleLink.AddRange(lstEleLinkActExt);
                                            }
                                        }
                                    }

                                }
                            }
                        }
                    }
                }

                // Targets are the rule's mandatory or listed elements when present. Otherwise the
                // error's own element is used.
                List<string> AxisIDtemp = new List<string>();
                

                if (ruleMesEle.lstErrElements != null && ruleMesEle.lstErrElements.Count > 0)
                {
                    foreach (string tmp in ruleMesEle.lstErrElements)
                    {
                        AxisIDtemp.Add(tmp);
                    }
                }
                else
                {
                    AxisIDtemp.Add(tempElementId);
                }
                // The result starts with the precondition links gathered above, and mode links are
                // appended after them.
                lstEleLink = new List<ErrorElementLinks>();


                if (lstTabEleLink != null && lstTabEleLink.Count > 0)
                {
                    lstEleLink.AddRange(lstTabEleLink);
                }

                // SHOWMISSING without ShowAllContext links only targets that never appear in the
                // output, using the error's context. With ShowAllContext it links every layout
                // entry for the target that has no reported value.
                if (ruleMesEle.ElementToDisp.ToUpper() == "SHOWMISSING")
                {
                    foreach (string tempElementIdZZ in AxisIDtemp)
                    {
                        if (!ruleMesEle.ShowAllContext)
                        {
                            bool notInOutput = true;
                            if (AllElementIdPres != null && AllElementIdPres.Count > 0)
                            {
                                // A target counts as present if any collected pair has its element
                                // id, whatever the context.
                                if (AllElementIdPres.Find(p => p.elementId == tempElementIdZZ) != null)
                                {
                                    notInOutput = false;
                                }
                            }
                            if (notInOutput)
                            {
                                Ctxt = string.Empty;
                                lstLytElemts = lytObjTemp.GetLinksForElementContext(tempElementIdZZ, inctxObj, true, ref Ctxt, false, null);
                                if (lstLytElemts != null && lstLytElemts.Count > 0)
                                {
                                    lstLinkTemp = SetElementLinksToDisplay(lstLytElemts, tempContext, ruleMesEle, insd, Ctxt);
                                    if (lstLinkTemp != null && lstLinkTemp.Count > 0)
                                    {
                                        lstEleLink.AddRange(lstLinkTemp);
                                    }
                                    lstLinkTemp = null;
                                }
                                lstLytElemts = null;
                            }
                        }
                        else
                        {
                            // Every layout entry for the element gets its own link. Its
                            // actualContextId with '-' removed becomes the context passed for the
                            // date text.
                            foreach (LayoutElementDetail lytTmpObjTemp in GenDataInstance.lytEdList)
                            {
                                if (lytTmpObjTemp.PrimaryElementId == tempElementIdZZ && !lytTmpObjTemp.IsReportedValue)
                                {
                                    string tempReset = lytTmpObjTemp.actualContextId;
                                    tempReset = tempReset.Replace("-", string.Empty);
                                    List<LayoutElementDetail> lstLytTempFinal = new List<LayoutElementDetail>();
                                    lstLytTempFinal.Add(lytTmpObjTemp);

                                    lstLinkTemp = SetElementLinksToDisplay(lstLytTempFinal, tempContext, ruleMesEle, insd, tempReset);
                                    if (lstLinkTemp != null && lstLinkTemp.Count > 0)
                                    {
                                        lstEleLink.AddRange(lstLinkTemp);
                                    }
                                    lstLinkTemp = null;
                                }
                            }
                        }
                    }
                }
                else if (ruleMesEle.ElementToDisp.ToUpper() == "SHOWALL")
                {
                    // SHOWALL is the default mode for Rule elements. Targets in the output are
                    // linked once per reported context, or once per layout entry with
                    // ShowAllContext. Targets not in the output are looked up in the error's
                    // context.
                    foreach (string tempElementIdZZ in AxisIDtemp)
                    {
                        string tempContextAll = errTodisp.elementContext;
                        if (insd != null)
                        {
                            inctxObj = insd.insCtxs.Find(p => p.Id == tempContextAll);
                        }
                        // Presence is decided by element id alone. The list of matching pairs then
                        // supplies each reported context.
                        List<ErrorElement> lstErrElemt = AllElementIdPres.FindAll(p => p.elementId == tempElementIdZZ);
                        if (lstErrElemt != null && lstErrElemt.Count > 0)
                        {
                            // With ShowAllContext every layout entry for the element is linked,
                            // whether or not it has a reported value, unlike SHOWMISSING.
                            if (ruleMesEle.ShowAllContext)
                            {
                                foreach (LayoutElementDetail lytTmpObjTemp in GenDataInstance.lytEdList)
                                {
                                    if (lytTmpObjTemp.PrimaryElementId == tempElementIdZZ)
                                    {
                                        string tempReset = lytTmpObjTemp.actualContextId;
                                        tempReset = tempReset.Replace("-", string.Empty);
                                        List<LayoutElementDetail> lstLytTempFinal = new List<LayoutElementDetail>();
                                        lstLytTempFinal.Add(lytTmpObjTemp);

                                        lstLinkTemp = SetElementLinksToDisplay(lstLytTempFinal, tempContext, ruleMesEle, insd, tempReset);
                                        if (lstLinkTemp != null && lstLinkTemp.Count > 0)
                                        {
                                            lstEleLink.AddRange(lstLinkTemp);
                                        }
                                        lstLinkTemp = null;
                                    }
                                }
                            }
                            else
                            {
                                // Each reported context gives one lookup, and that context is
                                // shown as the link's context text.
                                foreach (ErrorElement errorEle in lstErrElemt)
                                {
                                    if (insd != null)
                                    {
                                        inctxObj = insd.insCtxs.Find(p => p.Id == errorEle.elementContext);
                                        tempContextAll = errorEle.elementContext;

                                        Ctxt = string.Empty;
                                        lstLytElemts = lytObjTemp.GetLinksForElementContext(tempElementIdZZ, inctxObj, true, ref Ctxt, false, null);
                                        if (lstLytElemts != null && lstLytElemts.Count > 0)
                                        {
                                            // With findPrecondWithVal the layout's context id
                                            // replaces Ctxt, and links whose cell address is
                                            // already listed are skipped. For example, two
                                            // contexts resolving to the same cell give one link.
                                            if (findPrecondWithVal == true)
                                            {
                                                Ctxt = lstLytElemts[0].actualContextId;
                                            }

                                            lstLinkTemp = SetElementLinksToDisplay(lstLytElemts, tempContextAll, ruleMesEle, insd, Ctxt);
                                            if (lstLinkTemp != null && lstLinkTemp.Count > 0)
                                            {
                                                if (findPrecondWithVal == true)
                                                {
                                                    foreach (ErrorElementLinks lnk in lstLinkTemp)
                                                    {
                                                        Predicate<ErrorElementLinks> errLnkpre = null;
                                                        if (lstEleLink.Find(errLnkpre = delegate (ErrorElementLinks p)
                                                        {
                                                            return p.linkelementExcelAddr == lnk.linkelementExcelAddr;
                                                        }) == null)
                                                        {
                                                            lstEleLink.Add(lnk);
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    lstEleLink.AddRange(lstLinkTemp);
                                                }
                                            }
                                            lstLinkTemp = null;
                                        }
                                        lstLytElemts = null;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Targets absent from the output still get every layout entry when
                            // ShowAllContext is set.
                            if (ruleMesEle.ShowAllContext)
                            {
                                foreach (LayoutElementDetail lytTmpObjTemp in GenDataInstance.lytEdList)
                                {
                                    if (lytTmpObjTemp.PrimaryElementId == tempElementIdZZ)
                                    {
                                        string tempReset = lytTmpObjTemp.actualContextId;
                                        tempReset = tempReset.Replace("-", string.Empty);
                                        List<LayoutElementDetail> lstLytTempFinal = new List<LayoutElementDetail>();
                                        lstLytTempFinal.Add(lytTmpObjTemp);

                                        lstLinkTemp = SetElementLinksToDisplay(lstLytTempFinal, tempContext, ruleMesEle, insd, tempReset);
                                        if (lstLinkTemp != null && lstLinkTemp.Count > 0)
                                        {
                                            lstEleLink.AddRange(lstLinkTemp);
                                        }
                                        lstLinkTemp = null;
                                    }
                                }
                            }
                            else
                            {
                                // Absent targets fall back to a lookup in the error's own context.
                                // tempContextAll still holds errTodisp.elementContext here.
                                Ctxt = string.Empty;
                                lstLytElemts = lytObjTemp.GetLinksForElementContext(tempElementIdZZ, inctxObj, true, ref Ctxt, false, null);
                                if (lstLytElemts != null && lstLytElemts.Count > 0)
                                {
                                    if (findPrecondWithVal == true)
                                    {
                                        Ctxt = lstLytElemts[0].actualContextId;
                                    }

                                    lstLinkTemp = SetElementLinksToDisplay(lstLytElemts, tempContextAll, ruleMesEle, insd, Ctxt);
                                    if (lstLinkTemp != null && lstLinkTemp.Count > 0)
                                    {
                                        lstEleLink.AddRange(lstLinkTemp);
                                    }
                                    lstLinkTemp = null;
                                }
                                lstLytElemts = null;
                            }
                        }
                    }
                }

                // SHOWALLELEMENTSWITHVALUE works like SHOWALL without ShowAllContext, but every
                // lookup asks the layout to resolve the context. ElementToDisp holds one value, so
                // at most one mode block runs.
                if (ruleMesEle.ElementToDisp.ToUpper() == "SHOWALLELEMENTSWITHVALUE")
                {
                    foreach (string tempElementIdZZ in AxisIDtemp)
                    {
                        string tempContextVal = errTodisp.elementContext;
                        if (insd != null)
                        {
                            inctxObj = insd.insCtxs.Find(p => p.Id == tempContextVal);
                        }
                        // Targets with reported values are linked once per reported context.
                        List<ErrorElement> lstErrElemt = AllElementIdPres.FindAll(p => p.elementId == tempElementIdZZ);
                        if (lstErrElemt != null && lstErrElemt.Count > 0)
                        {
                            foreach (ErrorElement errorEle in lstErrElemt)
                            {
                                if (insd != null)
                                {
                                    inctxObj = insd.insCtxs.Find(p => p.Id == errorEle.elementContext);
                                    tempContextVal = errorEle.elementContext;

                                    Ctxt = string.Empty;
                                    // The true flag here, unlike SHOWALL, asks the layout lookup
                                    // to resolve the context.
                                    lstLytElemts = lytObjTemp.GetLinksForElementContext(tempElementIdZZ, inctxObj, true, ref Ctxt, true, null);
                                    if (lstLytElemts != null && lstLytElemts.Count > 0)
                                    {
                                        lstLinkTemp = SetElementLinksToDisplay(lstLytElemts, tempContextVal, ruleMesEle, insd, Ctxt);
                                        if (lstLinkTemp != null && lstLinkTemp.Count > 0)
                                        {
                                            lstEleLink.AddRange(lstLinkTemp);
                                        }
                                        lstLinkTemp = null;
                                    }
                                    lstLytElemts = null;
                                }
                            }
                        }
                        else
                        {
                            // Targets absent from the output are looked up in the error's context
                            // or, if none is found, without one.
                            Ctxt = string.Empty;
                            lstLytElemts = lytObjTemp.GetLinksForElementContext(tempElementIdZZ, inctxObj, true, ref Ctxt, true, null);
                            if (lstLytElemts != null && lstLytElemts.Count > 0)
                            {
                                lstLinkTemp = SetElementLinksToDisplay(lstLytElemts, tempContextVal, ruleMesEle, insd, Ctxt);
                                if (lstLinkTemp != null && lstLinkTemp.Count > 0)
                                {
                                    lstEleLink.AddRange(lstLinkTemp);
                                }
                                lstLinkTemp = null;
                            }
                            lstLytElemts = null;
                        }
                    }
                }

                // SHOWALLELEMENTSFROMOUTPUT links only targets that appear in the output, one
                // lookup per reported context. Absent targets add nothing.
                if (ruleMesEle.ElementToDisp.ToUpper() == "SHOWALLELEMENTSFROMOUTPUT")
                {
                    foreach (string tempElementIdZZ in AxisIDtemp)
                    {
                        Predicate<ErrorElement> errEleOne = null;
                        List<ErrorElement> lstErrElemt = AllElementIdPres.FindAll(errEleOne = delegate (ErrorElement p) { return p.elementId == tempElementIdZZ; });
                        if (lstErrElemt != null && lstErrElemt.Count > 0)
                        {
                            foreach (ErrorElement errorEle in lstErrElemt)
                            {
                                if (insd != null)
                                {
                                    string templtctx = errorEle.elementContext;
                                    Predicate<InstanceContext> inCtxPred = null;
                                    inctxObj = insd.insCtxs.Find(inCtxPred = delegate (InstanceContext p) { return p.Id == templtctx; });
                                    Ctxt = string.Empty;
                                    lstLytElemts = lytObjTemp.GetLinksForElementContext(tempElementIdZZ, inctxObj, true, ref Ctxt, true, null);
                                    if (lstLytElemts != null && lstLytElemts.Count > 0)
                                    {
                                        lstLinkTemp = SetElementLinksToDisplay(lstLytElemts, templtctx, ruleMesEle, insd, Ctxt);
                                        if (lstLinkTemp != null && lstLinkTemp.Count > 0)
                                        {
                                            lstEleLink.AddRange(lstLinkTemp);
                                        }
                                        lstLinkTemp = null;
                                    }
                                    lstLytElemts = null;
                                }
                            }
                        }
                    }
                }
                else if (ruleMesEle.ElementToDisp.ToUpper() == "ERRORMESG")
                {
                    // ERRORMESG replaces the list, discarding the precondition links too. Such
                    // entries are also left out by GetFinalErrorMessagesToDispay.
                    lstEleLink = new List<ErrorElementLinks>();
                }
                else if (ruleMesEle.ElementToDisp.ToUpper() == "ELRNAME")
                {
                    // ELRNAME adds the first primary cell of the error's sheet after any
                    // precondition links.
                    List<ErrorElementLinks> tabLst = GetSheetElementLink(errTodisp, ruleMesEle);

                    if (tabLst != null && tabLst.Count > 0)
                    {
                        lstEleLink.AddRange(tabLst);
                    }
                }
            }
            else
            {
                // Without a rule, every collected (element, context) pair is resolved in its own
                // context, with no axis filter and the default text.
                if (AllElementIdPres != null && AllElementIdPres.Count > 0)
                {
                    foreach (ErrorElement errEle in AllElementIdPres)
                    {
                        Predicate<InstanceContext> inctx = null;
                        string ctr = string.Empty;
                        InstanceContext inctxObj2 = null;

                        if (insd != null)
                        {
                            inctxObj2 = insd.insCtxs.Find(inctx = delegate (InstanceContext p)
                            {
                                return p.Id == errEle.elementContext;
                            });
                        }
                        // A null lookup result is passed through. SetElementLinksToDisplay then
                        // returns an empty list.
                        lstLytElemts = lytObjTemp.GetLinksForElementContext(errEle.elementId, inctxObj2, true, ref ctr, false, null);
                        lstLinkTemp = SetElementLinksToDisplay(lstLytElemts, errEle.elementContext, ruleMesEle, insd, ctr);
                        if (lstLinkTemp != null && lstLinkTemp.Count > 0)
                        {
                            if (lstEleLink == null)
                            {
                                lstEleLink = new List<ErrorElementLinks>();
                            }
                            lstEleLink.AddRange(lstLinkTemp);
                        }
                    }
                }
                else
                {
                    // With nothing collected, the error's own element and context are used.
                    // Failing that, the first cell of its sheet is used.
                    if (errTodisp.elementId != null && errTodisp.elementId != string.Empty)
                    {
                        string ctr = string.Empty;
                        lstLytElemts = lytObjTemp.GetLinksForElementContext(tempElementId, inctxObj, true, ref ctr, false, null);
                        lstEleLink = SetElementLinksToDisplay(lstLytElemts, tempContext, ruleMesEle, insd, ctr);
                    }
                    else if (errTodisp.elrNamePart != null && errTodisp.elrNamePart != string.Empty)
                    {
                        lstEleLink = GetSheetElementLink(errTodisp, ruleMesEle);
                    }
                }
            }

            // The result is null only in the no-rule branch when the error has no collected pairs,
            // no element id and no ELR part.
            return lstEleLink;
        }
        
        /// <summary>
        /// Once it Find the Link from Methods, 
        /// This Method will create all the data needed to display in Validation Window.
        /// </summary>
        /// <param name="lstLytElemts"></param>
        /// <param name="elementContextRef"></param>
        /// <returns></returns>
        private List<ErrorElementLinks> SetElementLinksToDisplay(List<LayoutElementDetail> lstLytElemts,string elementContextRef, RuleErrorMesg REMObj, InstanceData insData, string ctxId)
        {
            // Turns layout matches into display links. The address, value, label, sheet caption
            // and text all come from the layout entry, the instance and the rule's FieldNeedToShow
            // list. An axis filter runs first and can empty the whole result.
            List<ErrorElementLinks> lstErrEleLink = new List<ErrorElementLinks>();

            // The filter applies only when the rule lists axis ids. Only Rule elements from
            // ErrorDetail.xml fill AxisIDlst.
            if (REMObj != null && REMObj.AxisIDlst.Count > 0 && lstLytElemts.Count > 0)
            {
                foreach (LayoutElementDetail lytEle in lstLytElemts)
                {
                    // Every layout entry needs exactly as many dimensions as the rule has axes,
                    // and each axis must be among them. For example, axes [A,B] against dimensions
                    // [A,C] fail because B is missing.
                    if (REMObj.AxisIDlst.Count == lytEle.DimDomList.Count)
                    {
                        bool bl = false;
                        foreach (string axisIDtemp in REMObj.AxisIDlst)
                        {
                            Predicate<DimensionDomainStr> dimpre = null;
                            if (lytEle.DimDomList.Count > 0)
                            {
                                var dim2check = lytEle.DimDomList.Find(dimpre = delegate (DimensionDomainStr t) { return t.DimensionId == axisIDtemp; });
                                if (dim2check == null)
                                {
                                    bl = true;
                                    break;
                                }
                            }

                        }
                        // The first failing entry returns an empty list for all entries, including
                        // any that passed before it.
                        if (bl == true)
                        {
                            return lstErrEleLink;
                        }
                    }
                    else
                    {
                        return lstErrEleLink;
                    }
                }
            }


            SerialToNotesBL srnobl = new SerialToNotesBL();
            string eleContext = string.Empty;
            // Each layout entry yields one link, in input order.
            if (lstLytElemts != null && lstLytElemts.Count > 0)
            {
                foreach (LayoutElementDetail lytEle in lstLytElemts)
                {
                    Predicate<TaxonomyLoader.InstanceElement> insEleFind = null;
                    Predicate<PrimaryElement> sroPrimEle = null;
                    ErrorElementLinks errGVal = new ErrorElementLinks();
                    // The link keeps the element id so the merge step can drop precondition links
                    // by id.
                    errGVal.linkelementId = lytEle.PrimaryElementId;
                    errGVal.linkelementExcelAddr = lytEle.CellAddress;
                    errGVal.linkelementVal = lytEle.ElementVal;
                    bool HaveFormula = false;
                    #region For Retained Earning Field 
                        // A value shown as "0.00" at a real address is checked for a formula. A
                        // zero coming from a formula then has its "= value" part left out of the
                        // text.
                        if (string.IsNullOrEmpty(lytEle.CellAddress) == false)
                        {
                            if (lytEle.CellAddress != "NotFound")
                            {
                                // CellAddress must be "Sheet:Cell" when it is not "NotFound". The
                                // sheet part must name an existing workbook sheet.
                                string s1 = (lytEle.CellAddress).Split(':')[0].ToString();
                                string s2 = (lytEle.CellAddress).Split(':')[1].ToString();

                                Range rngCell = ((Worksheet)CommonData._WORKBOOK.Sheets[s1]).Range[s2];

                                // ElementVal must be non-null whenever the address is set, since
                                // it is trimmed here.
                                if(lytEle.ElementVal.Trim() == "0.00")
                                {
                                    string tempFin = ZeroFormulaCalculation.GetFormulaForCell(ref rngCell);

                                    if (string.IsNullOrEmpty(tempFin) == false)
                                    {
                                        HaveFormula = true;
                                    }
                                    else
                                    {
                                        HaveFormula = false;
                                    }
                                }
                            }
                        }
                    #endregion
                    errGVal.linkelementVal = lytEle.ElementVal;
                    // Asterisks are removed from the preferred label before it is used as the link
                    // label and heading.
                    string temp = lytEle.PreferredLabel.Replace("*", string.Empty);
                    temp = temp.Trim();
                    errGVal.linkelementLabel = temp;
                    errGVal.linkelementContext = elementContextRef;
                    eleContext = elementContextRef;
                    string topHead = string.Empty;
                    string footHead = string.Empty;
                    string SrNote = string.Empty;
                    var bl = false;
                    // Only elements whose XSD type is the XBRL monetaryItemType get the global
                    // scale after their value.
                    string taxoHref = txm.GetHrefById(lytEle.PrimaryElementId);
                    if (taxoHref != null && taxoHref != string.Empty)
                    {
                        TaxonomyLoader.XsdElement xElementObj = txm.GetElementDetailByHref(taxoHref);
                        if (xElementObj != null)
                        {
                            if (xElementObj.Type == "http://www.xbrl.org/2003/instance:monetaryItemType")
                            {
                                bl = true;
                            }
                        }
                    }

                    // FieldNeedToShow is a '+'-separated list of parts, applied in order and
                    // case-insensitively. For example, "element+context+value" gives "Label (Date:
                    // …) = 100 (scale)". Unknown names are ignored, and parts before "element"
                    // start from empty text.
                    if (REMObj != null && REMObj.FieldNeedToShow != null && REMObj.FieldNeedToShow != string.Empty)
                    {
                        var temparr = REMObj.FieldNeedToShow.Split(('+'));
                        if (temparr != null)
                        {
                            foreach (string stre in temparr)
                            {

                                if (stre.ToLower() == "element")
                                {
                                    // The LRM constant is appended right after the label.
                                    topHead = temp + iFileConstant.LRM; // LRM
                                }
                                else if (stre.ToLower() == "context")
                                {
                                    // Context text is added only when a context was passed in. The
                                    // layout-resolved ctxId is preferred when present.
                                    if (elementContextRef != null && elementContextRef != string.Empty)
                                    {
                                        if (!string.IsNullOrEmpty(ctxId))
                                        {
                                            topHead = topHead + " " + "(" + GetDateDomainsFromContextID(ctxId) + ")";
                                        }
                                        else
                                        {
                                            topHead = topHead + " " + "(" + GetDateDomainsFromContextID(elementContextRef) + ")";
                                        }
                                    }
                                }
                                else if (stre.ToLower() == "value")
                                {
                                    if (lytEle.ElementVal != null && lytEle.ElementVal != string.Empty)
                                    {
                                        // Monetary values always show with the scale. Other values
                                        // are left out when they are a zero produced by a formula.
                                        if (bl == true)
                                        {
                                            string scale = GetPlaceholderValue.GlobalScale();
                                            topHead = topHead + " = " + lytEle.ElementVal + " (" + scale + ")";
                                        }
                                        else if (HaveFormula == false)
                                        {
                                            topHead = topHead + " = " + lytEle.ElementVal;
                                        }
                                    }
                                }
                                else if (stre.ToLower() == "footnote")
                                {
                                    #region FootNote
                                    Predicate<InstanceFootNote> footPredicate = null;
                                   // The fact is matched by element id and by the context passed
                                   // in. Its footnote is then found by footnote id.
                                   InstanceElement IE =  insData.insEls.Find(insEleFind = delegate (InstanceElement p) {
                                        return (ExtensionMethods.ElementId(p.prefixElement) == lytEle.PrimaryElementId && p.contextRef == eleContext);
                                    });
                                    if (IE != null)
                                    {
                                       InstanceFootNote FN = insData.insFns.Find(footPredicate = delegate (InstanceFootNote p) { return p.Id == IE.footnoteId; });
                                        if (FN != null)
                                        {
                                            // The footnote is HTML-decoded, its value instance is
                                            // removed, and CDATA markers are stripped before
                                            // conversion.
                                            footHead = System.Web.HttpUtility.HtmlDecode(FN.FootnoteText);
                                            footHead = FootnoteAggregation.RemoveFootnoteValueInstance(footHead);
                                            if (footHead.Contains(iFileConstant.PriorYearData.CDataStart))
                                            {
                                                footHead = footHead.Replace(iFileConstant.PriorYearData.CDataStart, string.Empty);
                                                footHead = footHead.Replace(iFileConstant.PriorYearData.CDataEnd, string.Empty);
                                            }
                                            // A TextControl is created for each footnote to turn
                                            // the HTML into plain text.
                                            TXTextControl.TextControl tc = new TXTextControl.TextControl();
                                            tc.ViewMode = TXTextControl.ViewMode.WebView;
                                            tc.CreateControl();
                                            tc.Load(footHead, TXTextControl.StringStreamType.HTMLFormat);
                                            footHead = tc.Text;
                                            // Trailing newline and carriage-return characters left
                                            // by the conversion are trimmed.
                                            footHead = footHead.TrimEnd("\n\r".ToCharArray());
                                        }
                                    }
                                    // Empty or missing footnotes add nothing to the text.
                                    if (footHead != null && footHead != string.Empty)
                                    {
                                        topHead = topHead + " " + "(FootNote = " + footHead + ")";
                                    }
                                    #endregion
                                }
                                else if (stre.ToLower() == "serialnote")
                                {
                                    #region SerialToNote
                                    // The serial note comes from the map built by
                                    // GetFinalErrorMessagesToDispay, keyed by sheet name.
                                    // TryGetValue sets the list to null when the sheet is missing,
                                    // which the null check covers.
                                    List<PrimaryElement> lstPriElenObj = new List<PrimaryElement>();
                                    if (dictSeroForPrimEle != null && dictSeroForPrimEle.Keys.Count > 0)
                                    {
                                        dictSeroForPrimEle.TryGetValue(lytEle.SheetName, out lstPriElenObj);
                                        if (lstPriElenObj != null && lstPriElenObj.Count > 0)
                                        {
                                            // The primary element is matched by the element id
                                            // derived from its href.
                                            PrimaryElement tempPriEle = lstPriElenObj.Find(sroPrimEle = delegate (PrimaryElement p) { return ExtensionMethods.ElementId(p.ElHref) == lytEle.PrimaryElementId; });
                                            if (tempPriEle != null)
                                            {
                                                SrNote = tempPriEle.SerialNote;
                                            }
                                        }
                                    }
                                    if (SrNote != null && SrNote != string.Empty)
                                    {
                                        topHead = topHead + " " + "(SerialToNote = " + SrNote + ")";
                                    }
                                    #endregion
                                }
                            }
                        }
                    }
                    else
                    {
                        // Without FieldNeedToShow the text is label, then context, then value,
                        // with no scale and no footnote or serial note.
                        topHead = temp + iFileConstant.LRM;
                        if (elementContextRef != null && elementContextRef != string.Empty)
                        {
                            if (!string.IsNullOrEmpty(ctxId))
                            {
                                topHead = topHead + " " + "(" + GetDateDomainsFromContextID(ctxId) + ")";
                            }
                            else
                            {
                                topHead = topHead + " " + "(" + GetDateDomainsFromContextID(elementContextRef) + ")";
                            }
                        }
                        if (lytEle.ElementVal != null && lytEle.ElementVal != string.Empty)
                        {
                            if(HaveFormula == false)
                            {
                                topHead = topHead + " = " + lytEle.ElementVal;
                            }
                        }
                    }
                    // The sheet name is the caption unless a matching extended link title replaces
                    // it below.
                    errGVal.linkTextToDisp = topHead;
                    errGVal.linkelrName = lytEle.SheetName;
                    if (lytEle.SheetName != null && lytEle.SheetName != string.Empty)
                    {
                        // A SheetID that is empty keeps the sheet name as caption.
                        SheetDetails sd = new SheetDetails(lytEle.SheetName);
                        if (sd != null && sd.SheetID != string.Empty)
                        {
                            Predicate<TaxonomyManaging.ExtendedLink> extLnkPre = null;
                            string extLinkName = sd.ExtendedLink;
                            TaxonomyManaging.ExtendedLink extLink = extList.Find(extLnkPre = delegate (TaxonomyManaging.ExtendedLink p)
                            {
                                return p.RoleUri == extLinkName;
                            });
                            if (extLink != null)
                            {
                                // The caption is the title after its first ']'. Under "ms" it is
                                // taken from the matching label instead, and trimmed at the end.
                                string arry = extLink.Title.Substring(extLink.Title.IndexOf("]") + 1);
                                if (CommonData._ToolLanguage == "ms")
                                {
                                    Predicate<LabelDescripttion> labPre = null;
                                    LabelDescripttion labDesc = CommonData._LABELDESC.Find(labPre = delegate (LabelDescripttion p)
                                    {
                                        return p.EngLabel == extLink.Title;
                                    });
                                    if (labDesc != null)
                                    {
                                        arry = labDesc.ArLabel.Substring(labDesc.ArLabel.IndexOf("]") + 1);
                                    }
                                }
                                arry = arry.TrimStart();
                                errGVal.linkelrName = arry;
                            }
                        }
                    }
                    // Links with no context from either the caller or the layout are flagged
                    // ShowPrimary.
                    if(string.IsNullOrEmpty(elementContextRef) && string.IsNullOrEmpty(lytEle.actualContextId))
                    {
                        errGVal.ShowPrimary = true;
                    }
                    lstErrEleLink.Add(errGVal);
                }
            }
            return lstErrEleLink;
        }

        /// <summary>
        /// Formats the context ids shown in the examples above. "asof_YYYYMMDD_X" becomes "Date:
        /// &lt;date&gt; Dimension: X" and "fromto_A_B_X" becomes "Date: &lt;A&gt; to &lt;B&gt;
        /// Dimension: X", with dates in DateConstant.TemplateDateFormat. Any other prefix gives an
        /// empty string. Date parts must be eight digits, or parsing throws.
        /// </summary>
        public string GetDateDomainsFromContextID(string ctxId)
        {
            // asof_20180131_SeparateMember_WithRestatedMember
            // fromto_20130107_20131231_SeparateMember

            if (string.IsNullOrEmpty(ctxId))
            {
                // Null or empty ids give an empty string, so callers can pass unresolved contexts.
                return string.Empty;
            }

            string display = string.Empty;
            if (ctxId.StartsWith("asof"))
            {
                string CtxDate = string.Empty;
                CtxDate = ctxId.Split('_')[1];
                // Digits 0–3, 4–5 and 6–7 of the second segment are the year, month and day.
                display = "Date: " + new DateTime(Int32.Parse(CtxDate.Substring(0, 4)), Int32.Parse(CtxDate.Substring(4, 2)), Int32.Parse(CtxDate.Substring(6, 2))).ToString(DateConstant.TemplateDateFormat);
                if (ctxId.Split('_').Length > 2)
                {
                    // "asof_" plus eight digits plus '_' is 14 characters, so Substring(14)
                    // returns everything after the date, underscores included. For example,
                    // "asof_YYYYMMDD_SeparateMember_X" gives "SeparateMember_X".
                    display += " Dimension: " + ctxId.Substring(14);
                }
            }
            else if (ctxId.StartsWith("fromto"))
            {
                // The second and third segments hold the period start and end dates.
                string CtxFromDate = string.Empty;
                string CtxToDate = string.Empty;
                CtxFromDate = ctxId.Split('_')[1];
                CtxToDate = ctxId.Split('_')[2];

                display = "Date: " + new DateTime(Int32.Parse(CtxFromDate.Substring(0, 4)), Int32.Parse(CtxFromDate.Substring(4, 2)), Int32.Parse(CtxFromDate.Substring(6, 2))).ToString(DateConstant.TemplateDateFormat) +
                    " to " + new DateTime(Int32.Parse(CtxToDate.Substring(0, 4)), Int32.Parse(CtxToDate.Substring(4, 2)), Int32.Parse(CtxToDate.Substring(6, 2))).ToString(DateConstant.TemplateDateFormat);
                if (ctxId.Split('_').Length > 3)
                {
                    // "fromto_", two eight-digit dates and two underscores make 25 characters, so
                    // Substring(25) returns the dimension text.
                    display += " Dimension: " + ctxId.Substring(25);
                }
            }

            return display;
        }

        /// <summary>
        /// Get All Rule Error Message from the ErrorDetail.xml
        /// which we will show in the Validation Window.
        /// </summary>
        /// <returns></returns>
        private List<RuleErrorMesg> GetRuleErrorMesgFromXML()
        {
            // Reads rule settings from ErrorDetail.xml in the common directory. A missing file
            // gives an empty list. Rule elements add targets, default modes and axis ids.
            // RuleErrorMesg elements add the message overrides, merge ids, display modes and
            // precondition lists.
            string contextType = string.Empty;
            List<RuleErrorMesg> lstRuleErrMsgObj = new List<RuleErrorMesg>();
            string fileName = FilingInformation.Constant.CommonDir + "\\" + "ErrorDetail.xml";
            if (File.Exists(fileName))
            {
                System.Xml.Linq.XDocument projDoc = System.Xml.Linq.XDocument.Load(fileName);
                // Rule elements are processed before RuleErrorMesg elements, so in the list every
                // Rule entry precedes every RuleErrorMesg entry.
                foreach (System.Xml.Linq.XElement ruleErems in projDoc.Root.Elements("Rule"))
                {
                    RuleErrorMesg ruleErrmsgEle = new RuleErrorMesg();

                    if (ruleErems.Attribute("ID") != null)
                    {
                        ruleErrmsgEle.RuleId = ruleErems.Attribute("ID").Value.ToString();
                    }

                    // MandatoryElement ids are trimmed and become the target elements that
                    // GetElementLink links for this rule.
                    if (ruleErems.Elements("MandatoryElement") != null && ruleErems.Elements("MandatoryElement").Count() > 0)
                    {
                        ruleErrmsgEle.lstErrElements = new List<string>();
                        foreach(System.Xml.Linq.XElement manEle in ruleErems.Elements("MandatoryElement"))
                        {
                            if (manEle.Attribute("ID") != null)
                            {
                                ruleErrmsgEle.lstErrElements.Add(manEle.Attribute("ID").Value.ToString().Trim());
                            }
                        }
                    }

                    // Rule entries default to the SHOWALL mode and an empty DispRuleId. Their
                    // ErrorType is never set here.
                    ruleErrmsgEle.DispRuleId = string.Empty;
                    ruleErrmsgEle.ElementToDisp = "SHOWALL";
                    if (ruleErems.Attribute("ElementToDisp") != null)
                    {
                        ruleErrmsgEle.ElementToDisp = ruleErems.Attribute("ElementToDisp").Value.ToString();
                    }
                    // The axis ids are '~'-separated. "A~B" gives [A, B], which
                    // SetElementLinksToDisplay requires every linked cell's dimensions to match.
                    if (ruleErems.Attribute("AxisID") != null)
                    {
                        string axiDCollection = ruleErems.Attribute("AxisID").Value.ToString();
                        string[] temparr = axiDCollection.Split(('~')).ToArray();
                        foreach (string tmp in temparr)
                        {
                            ruleErrmsgEle.AxisIDlst.Add(tmp);
                        }
                    }

                    // Convert.ToBoolean accepts only "True" or "False" in any letter case, and
                    // throws on other text.
                    if (ruleErems.Attribute("ShowAllContext") != null)
                    {
                        ruleErrmsgEle.ShowAllContext = Convert.ToBoolean(ruleErems.Attribute("ShowAllContext").Value.ToString());
                    }
                    Predicate<RuleErrorMesg> ruleMesPre = null;

                    // A repeated Rule id (compared case-sensitively) only adds its new mandatory
                    // elements to the first entry. Its other attributes are ignored.
                    RuleErrorMesg rErMesObj = lstRuleErrMsgObj.Find(ruleMesPre = delegate (RuleErrorMesg p) { return p.RuleId == ruleErrmsgEle.RuleId; });
                    if (rErMesObj != null)
                    {
                        foreach (string mandty in ruleErrmsgEle.lstErrElements)
                        {
                            if (!rErMesObj.lstErrElements.Contains(mandty))
                            {
                                rErMesObj.lstErrElements.Add(mandty);
                            }
                        }
                    }
                    else
                    {
                        lstRuleErrMsgObj.Add(ruleErrmsgEle);
                    }
                }
                // Each RuleErrorMesg element is always added, even when its RuleId repeats a Rule
                // element. List.Find by that id then returns the earlier Rule entry.
                foreach (System.Xml.Linq.XElement rucErMgsc in projDoc.Root.Elements("RuleErrorMesg"))
                {
                    RuleErrorMesg ruleErrMesObj = new RuleErrorMesg();
                    if (rucErMgsc.Attribute("RuleId") != null)
                    {
                        ruleErrMesObj.RuleId = rucErMgsc.Attribute("RuleId").Value.ToString();
                    }
                    if (rucErMgsc.Attribute("DispRuleId") != null)
                    {
                        ruleErrMesObj.DispRuleId = rucErMgsc.Attribute("DispRuleId").Value.ToString();
                    }
                    if (rucErMgsc.Attribute("ErrorType") != null)
                    {
                        ruleErrMesObj.ErrorType = rucErMgsc.Attribute("ErrorType").Value.ToString();
                    }
                    if (rucErMgsc.Attribute("ErrorMesg") != null)
                    {
                        // The message and question are HTML-decoded. The question also loses any
                        // "Question: " text.
                        ruleErrMesObj.ErrorMesg = System.Web.HttpUtility.HtmlDecode(rucErMgsc.Attribute("ErrorMesg").Value.ToString());
                    }
                    if (rucErMgsc.Attribute("ErrorQuest") != null)
                    {
                        ruleErrMesObj.ErrorQuest = System.Web.HttpUtility.HtmlDecode(rucErMgsc.Attribute("ErrorQuest").Value.ToString());
                        // Only the exact "Question: " text with a trailing space is removed.
                        ruleErrMesObj.ErrorQuest = ruleErrMesObj.ErrorQuest.Replace("Question: ", "");
                    }
                    if (rucErMgsc.Attribute("ElementToDisp") != null)
                    {
                        ruleErrMesObj.ElementToDisp = rucErMgsc.Attribute("ElementToDisp").Value.ToString();
                    }
                    if (rucErMgsc.Attribute("AxisID") != null)
                    {
                        ruleErrMesObj.AxisID = rucErMgsc.Attribute("AxisID").Value.ToString();
                    }
                    if (rucErMgsc.Attribute("ShowAllContext") != null)
                    {
                        ruleErrMesObj.ShowAllContext = Convert.ToBoolean(rucErMgsc.Attribute("ShowAllContext").Value.ToString());
                    }
                    if (rucErMgsc.Attribute("FieldNeedToShow") != null)
                    {
                        ruleErrMesObj.FieldNeedToShow = rucErMgsc.Attribute("FieldNeedToShow").Value.ToString();
                    }

                    // Descendants searches all nesting levels. Elements entries become targets and
                    // Precondition entries become preconditions.
                    foreach (var ax in rucErMgsc.Descendants())
                    {
                        if (ax.Name == "Elements")
                        {
                            if (ax.Attribute("ElementID") != null)
                            {
                                if (Convert.ToString(ax.Attribute("ElementID")) != null && Convert.ToString(ax.Attribute("ElementID")) != string.Empty)
                                {
                                    ruleErrMesObj.lstErrElements.Add(ax.Attribute("ElementID").Value.ToString());
                                }
                            }
                        }
                        else if (ax.Name == "Precondition")
                        {
                            if (ax.Attribute("ElementID") != null)
                            {
                                if (Convert.ToString(ax.Attribute("ElementID")) != null && Convert.ToString(ax.Attribute("ElementID")) != string.Empty)
                                {
                                    ruleErrMesObj.lstPrecondElements.Add(ax.Attribute("ElementID").Value.ToString());
                                }
                            }
                        }
                    }
                    // The AxisID attribute of a RuleErrorMesg is kept as a raw string and does not
                    // fill AxisIDlst.
                    lstRuleErrMsgObj.Add(ruleErrMesObj);
                }
            }
            // The list is empty rather than null when the file is missing or has no rules.
            return lstRuleErrMsgObj;
        }

        /// <summary>
        /// Final Segregation to check whether the Links are duplicated.
        /// We are comparing the type of details to be shown here.
        /// </summary>
        /// <param name="AlllstEleLink"></param>
        /// <param name="lstEleLinkToChk"></param>
        /// <returns></returns>
        private bool CheckWhetherLinksAreEqualInAllLinks(List<ErrorElementLinks> AlllstEleLink, List<ErrorElementLinks> lstEleLinkToChk)
        {
            // Splits AlllstEleLink into blocks at links whose display text is null or empty, which
            // are the separators added during merging. It returns true when any block matches
            // lstEleLinkToChk. For example, [a, b, sep, c] against [c] fails on [a, b] and then
            // matches [c] after the loop.
            bool boolR = false;
            int strtVal = 0;

            if (AlllstEleLink != null && AlllstEleLink.Count > 0)
            {
                List<ErrorElementLinks> templstLink = new List<ErrorElementLinks>();

                for (int i = strtVal; i < AlllstEleLink.Count; i++)
                {
                    if (strtVal < AlllstEleLink.Count)
                    {
                        // Links with text are collected into the current block.
                        ErrorElementLinks lnk = AlllstEleLink[i];
                        if (lnk.linkTextToDisp != null && lnk.linkTextToDisp != string.Empty)
                        {
                            templstLink.Add(lnk);
                        }
                        else
                        {
                            // A separator ends the block. A match stops the scan, and a mismatch
                            // starts a new block.
                            boolR = CheckWhetherLinksAreEqual(templstLink, lstEleLinkToChk);
                            if (boolR == true)
                            {
                                templstLink.Clear();
                                break;
                            }
                            else
                            {
                                templstLink.Clear();
                                strtVal = i + 1;
                            }
                        }
                    }
                }
                // The last block has no separator after it, so it is compared here.
                if (templstLink.Count != 0)
                {
                    boolR = CheckWhetherLinksAreEqual(templstLink, lstEleLinkToChk);
                }
            }
            return boolR;
        }
        
        /// <summary>
        /// This will check whether the key Values for the Links are equal or not.
        /// We are comparing the type of details to be shown here.
        /// </summary>
        /// <param name="templstLink"></param>
        /// <param name="lstEleLinkToChk"></param>
        /// <returns></returns>
        private bool CheckWhetherLinksAreEqual(List<ErrorElementLinks> templstLink, List<ErrorElementLinks> lstEleLinkToChk)
        {
            // Two blocks are equal when they have the same count and each checked link has some
            // link in the block with the same display text and cell address. For example, [x, y]
            // against [x, x] counts as equal, and two empty blocks are equal.
            bool retVal = true;
            if(templstLink.Count == lstEleLinkToChk.Count)
            {
                foreach (ErrorElementLinks t in lstEleLinkToChk)
                {
                    var HaveTrue = false;
                    foreach (ErrorElementLinks N in templstLink)
                    {
                        // Text and address must both match. The same text at another cell is a
                        // different link.
                        if(N.linkTextToDisp == t.linkTextToDisp)
                        {
                            if(N.linkelementExcelAddr == t.linkelementExcelAddr)
                            {
                                HaveTrue = true;
                                break;
                            }
                        }
                    }

                    // One unmatched link makes the blocks unequal.
                    if (HaveTrue == false)
                    {
                        retVal = false;
                        break;
                    }

                }
            }
            else
            {
                retVal = false;
            }
            return retVal;
        }
   }
}
