/*
 * Builds an XBRL instance from the active, visible sheets of the open Excel workbook, and can also
 * build an extension schema and presentation, calculation, definition and label linkbases, then
 * saves or validates the result. Each public entry method first decides which sheets to keep and
 * which flags to set, then calls CreateInstance. CreateInstance resets the static collections on
 * GenDataInstance, runs CallCreateInstanceMultiple up to five times to fill the instance one sheet
 * at a time, and checks for genuine errors. If there are none, it runs the customized business
 * rules and passes their results to GenerateInstanceXml. GenerateInstanceXml writes the files to a
 * temporary folder, then either runs the external validator, prepares files for min-tag or tab
 * switching, or saves the document. Because state is shared through statics on GenDataInstance,
 * TaxonomyLoading and lstFinalFile, and finally blocks clear it, one run's results do not carry
 * over to the next.
 */
using iFile.iFileCore.UI.Forms;
using iFile.iFileCustom.Classes;
using iFile.iFileCustom.Utility;
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;
using TaxonomyLoader;
using TXTextControl;
using InstanceData = TaxonomyLoader.InstanceData;
namespace iFile.iFileCore.Classes
{
    /// <summary>
    /// Holds the mode flags and sheet filters for one generation run; the instance data itself
    /// lives in static members of other classes while the run is in progress.
    /// </summary>
    class GenerateInstance
    {
        /// <summary>
        /// Taxonomy access shared by the methods below for prefix/namespace maps, label role refs,
        /// entry-point role types, linkbase refs and element lookups.
        /// </summary>
        TaxonomyManaging txm = new TaxonomyManaging();
        /// <summary>
        /// True only in a min-tag/full-tag run; it makes GenerateInstanceXml copy the output into
        /// the min-tag folder and can suppress the customized business rules.
        /// </summary>
        private bool ForMinTagFullTag = false;
        /// <summary>
        /// Set to true by GenerateInstanceXml when a validate-only run finds no errors to show, so
        /// the caller can go on to offer saving.
        /// </summary>
        public bool ShowSaveFilePrompt = false;
        /// <summary>
        /// Null marks a full interactive run: every eligible sheet is processed, errors open
        /// windows, the text is converted to XHTML and validation or saving follows. A non-null
        /// list limits processing to the named sheets and sends errors back through EditXbrlData
        /// and externalException.
        /// </summary>
        private List<string> SheetsToRetain = new List<string>();
        //5.3.7 #T36-R3-017 Points II: Company Labels for FootNotes in Statment Sheets 
        private List<string> SheetsForNotesCompanyLabel = new List<string>();
        /// <summary>
        /// Controls whether extension linkbases and a schema are written, and whether the instance
        /// points at the generated schema or at the taxonomy entry point.
        /// </summary>
        private bool _WithExtension = false;
        /// <summary>
        /// Selects the external validator path in GenerateInstanceXml instead of saving directly;
        /// it also skips the XHTML conversion and sets the starting value for layout list filling.
        /// </summary>
        private bool _IsOnlyValidate = false;
        /// <summary>
        /// When true in a min-tag run, only genuine generation errors are collected and the
        /// customized business rules are skipped.
        /// </summary>
        private bool _ToCheckSwitchGenuineErrors = false;
        /// <summary>
        /// Reset to null at the start of CreateInstance; in a run with retained sheets, any failure
        /// leaves its message followed by its stack trace here instead of showing a dialog.
        /// </summary>
        public string externalException = null;
        /// <summary>
        /// ELR parts of the sheets whose FillInstanceData reported an independent table, each
        /// recorded once; passed to the presentation linkbase writer.
        /// </summary>
        private List<string> _SheetsWithData = null;
        /// <summary>
        /// ELR parts of the sheets whose minimum-tag status is "FullView", each recorded once; also
        /// passed to the presentation linkbase writer.
        /// </summary>
        private List<string> _SheetsFullView = null;
        /// <summary>
        /// Names of the files written to the temporary instance folder during the current
        /// GenerateInstanceXml call. It is used to exclude those files when looking for validator
        /// CSV output, and it is extended for the zip built during tab switching.
        /// </summary>
        public static List<string> lstFinalFile = null;
        /// <summary>
        /// Folder part of the entry-point path relative to the instance folder, with forward
        /// slashes and a trailing slash; SetSchemaPathsForInstance sets it and SetRelatedPath
        /// prefixes it to import locations.
        /// </summary>
        private string _difPath = "";

        /// <summary>
        /// IsOnlyValidate chooses, once generation succeeds, between running the validator and
        /// saving the instance document.
        /// </summary>
        public GenerateInstance(bool withExtension, bool IsOnlyValidate = false)
        {
            _WithExtension = false;
            _IsOnlyValidate = IsOnlyValidate;
        }

        /// <summary>
        /// A full run: SheetsToRetain is null so no sheet is filtered out by name, and the
        /// compliant presentation linkbase flag on GenExtension is turned on before generation.
        /// </summary>
        public void GenerateInstanceAll()
        {
            ForMinTagFullTag = false;
            SheetsToRetain = null;
            SheetsForNotesCompanyLabel = new List<string>();
            GenExtension._GetCompliantPresentationLinkbase = true;

            CreateInstance();
        }

        /// <summary>
        /// Keeps the filing information sheet plus the single named sheet. Because SheetsToRetain
        /// is non-null, errors are handed back to the caller rather than displayed, and
        /// ToCheckOnlyErrors can skip the business rules once genuine errors are clear.
        /// </summary>
        public void GenerateInstanceForMinTagFullTag(string _SheetsToRetain, bool ToCheckOnlyErrors)
        {
            _ToCheckSwitchGenuineErrors = ToCheckOnlyErrors;
            ForMinTagFullTag = true;
            SheetsToRetain = new List<string>();
            SheetsForNotesCompanyLabel = new List<string>();
            
            // The filing information sheet must always be retained, since the report name and
            // other filing values used later are read from it.
            SheetsToRetain.Add(iFile.iFileCustom.Classes.Constant.WorkBookSheetNames.FilingInformation);
            SheetsToRetain.Add(_SheetsToRetain);
            GenExtension._GetCompliantPresentationLinkbase = false;

            CreateInstance();
        }

        /// <summary>
        /// Keeps the filing information sheet and the given statement sheets. The same statement
        /// list also decides which sheets get company labels for footnotes when UserLabels.Create
        /// runs in GenerateInstanceXml.
        /// </summary>
        public void GenerateInstanceForStatementSwitch(List<string> _SheetsToRetain)
        {
            ForMinTagFullTag = false;
            SheetsToRetain = new List<string>();
            SheetsForNotesCompanyLabel = new List<string>();
            SheetsToRetain.Add(iFile.iFileCustom.Classes.Constant.WorkBookSheetNames.FilingInformation);
            SheetsToRetain.AddRange(_SheetsToRetain);
            //5.3.7 #T36-R3-017 Points II: Company Labels for FootNotes in Statment Sheets 
            SheetsForNotesCompanyLabel.AddRange(_SheetsToRetain);
            GenExtension._GetCompliantPresentationLinkbase = false;

            CreateInstance();
        }

        /// <summary>
        /// The parameter is typed object, presumably so the method can be used as a thread start;
        /// it must be a List&lt;string&gt;, because the as cast otherwise yields null and the later
        /// AddRange throws ArgumentNullException.
        /// </summary>
        public void GenerateInstanceForGroupCompany(object objStatementSheetsToDel)
        {
            List<string> statementsheets = objStatementSheetsToDel as List<string>;
            ForMinTagFullTag = false;
            SheetsToRetain = new List<string>();
            SheetsForNotesCompanyLabel = new List<string>();
            // Retains every sheet that is not locked, is an iFile sheet, is visible and whose
            // sheet details mark it active; the same filters are applied again per sheet in
            // CallCreateInstanceMultiple.
            foreach (Worksheet sheet in CommonData._WORKBOOK.Sheets)
            {
                if (CommonData._LOCKEDSHEETNAMES.Contains(sheet.Name.ToUpper()))
                { continue; }
                if (!SheetEditorBL.IsiFileSheet(sheet.Name))
                { continue; }
                if (sheet.Visible != XlSheetVisibility.xlSheetVisible)
                { continue; }
                SheetEditorBL sheetBL = new SheetEditorBL();
                SheetDetails sheetDetail = sheetBL.GetSheetDetails(sheet.Name,false, false);
                if (!sheetDetail.IsActive)
                {
                    continue;
                }
                else
                {
                    SheetsToRetain.Add(sheetDetail.SheetName);
                }
            }
            // Company footnote labels go only to the statement sheets passed in, not to all
            // retained sheets.
            SheetsForNotesCompanyLabel.AddRange(statementsheets);
            GenExtension._GetCompliantPresentationLinkbase = false;

            CreateInstance();
        }

        /// <summary>
        /// Works like the group company run, except that company footnote labels are applied to
        /// every retained sheet.
        /// </summary>
        public void GenerateInstanceForTaxonomySwitch()
        {
            ForMinTagFullTag = false;
            SheetsToRetain = new List<string>();
            SheetsForNotesCompanyLabel = new List<string>();
            foreach (Worksheet sheet in CommonData._WORKBOOK.Sheets)
            {
                if (CommonData._LOCKEDSHEETNAMES.Contains(sheet.Name.ToUpper()))
                { continue; }
                if (!SheetEditorBL.IsiFileSheet(sheet.Name))
                { continue; }
                if (sheet.Visible != XlSheetVisibility.xlSheetVisible)
                { continue; }
                SheetEditorBL sheetBL = new SheetEditorBL();
                SheetDetails sheetDetail = sheetBL.GetSheetDetails(sheet.Name, false, false);
                if (!sheetDetail.IsActive)
                {
                    continue;
                }
                else
                {
                    SheetsToRetain.Add(sheetDetail.SheetName);
                }
            }
            SheetsForNotesCompanyLabel.AddRange(SheetsToRetain);
            GenExtension._GetCompliantPresentationLinkbase = false;

            CreateInstance();
        }


        /// <summary>
        /// Runs the whole generation. It resets shared state, fills instance data sheet by sheet
        /// with retries, prunes footnotes, applies the single-"Yes" check, and then either reports
        /// genuine errors or continues to business rules and XML output. Errors are shown to the
        /// user in a full run and recorded in externalException otherwise, and the finally block
        /// always releases the static collections.
        /// </summary>
        private void CreateInstance()
        {
            try
            {
                GenerationDetails gd = new GenerationDetails();            
                if (gd == null)
                { throw new Exception("Layout Error>> Error fetching generation details"); }
                this.externalException = null ;
                // GenDataInstance keeps all intermediate data in statics, so every collection has
                // to be replaced before the sheets are processed; otherwise facts, links and
                // errors from an earlier run would be mixed into this one.
                GenDataInstance.dblId = 0;
                GenDataInstance._NamespacesUsed = new List<string>();
                GenDataInstance.AllSheetsEmpty = true;
                GenDataInstance._insd = new InstanceData();
                GenDataInstance._allHycs = new List<string>();
                GenDataInstance._defaultDefArcs = new List<DefinitionArc>();
                GenDataInstance._DfLinks = new List<DefinitionLink>();
                GenDataInstance._CaLinks = new List<CalculationLink>();
                GenDataInstance._PrLinks = new List<PresentationLink>();
                GenDataInstance._NewHypercubesElements = new List<NewElement>();
                GenDataInstance.lstErrtoFinalDisp = new List<ErrorsToDisplay>();
                // Two footnote lists are cached for the per-sheet fill, one for each value of the
                // flag passed to GetAllFootnotesWithoutText; both are cleared again once
                // generation finishes.
                GenDataInstance.fnsWithoutText = FootNotes.GetAllFootnotesWithoutText(true);
                GenDataInstance.txtsWithoutText = FootNotes.GetAllFootnotesWithoutText(false);
                GenDataInstance.lytEdList = new List<LayoutElementDetail>();
                GenDataInstance.lytElrProperties = new List<LayoutCustomPropertiesElr>();
                LayoutElementDetail.ResetPath();
                
                // Annexure projects skip the namespace maps. For the rest,
                // InstanceClass.NamespacesPrefix is built as the reverse of the
                // prefix-to-namespace map; Dictionary.Add throws if two prefixes share one
                // namespace, and that exception goes to the catch below.
                if (!CommonData._PROJECTCONFIG.IsAnnexture)
                {
                    GenDataInstance._allPrfNs = txm.GetAllPrefixNamespaces();
                    if (_WithExtension == true)
                    { GenDataInstance._allPrfNs.Add(gd.Prefix, gd.Namespace); }
                    InstanceClass.NamespacesPrefix = new Dictionary<string, string>();
                    foreach (string ns in GenDataInstance._allPrfNs.Keys)
                    { InstanceClass.NamespacesPrefix.Add(GenDataInstance._allPrfNs[ns], ns); }
                }
                // The first sheet list drops only locked and inactive sheets; hidden and non-iFile
                // sheets, and those outside SheetsToRetain, are skipped later inside
                // CallCreateInstanceMultiple.
                List<string> allSheets = new List<string>();
                SheetEditorBL sheetBLL = new SheetEditorBL();
                foreach (Worksheet sheet in CommonData._WORKBOOK.Worksheets)
                {
                    if (CommonData._LOCKEDSHEETNAMES.Contains(sheet.Name.ToUpper()))
                    { continue; }
                    SheetDetails sheetDetail = sheetBLL.GetSheetDetails(sheet.Name, false, false);
                    if (sheetDetail == null || !sheetDetail.IsActive)
                    { continue; }
                    allSheets.Add(sheet.Name);
                }
                // Each pass returns only the sheets that threw, so successful sheets are not
                // processed twice; ex holds the last failure. For example, if one of three sheets
                // fails on the first pass and succeeds on the second, the loop ends after two
                // passes with an empty list.
                int NoOfTries = 0;
                Exception ex = null;
                bool toFillLytList = _IsOnlyValidate;
                _SheetsWithData = new List<string>();
                _SheetsFullView = new List<string>();
                while (NoOfTries < 5 && allSheets.Count > 0)
                {
                    allSheets = CallCreateInstanceMultiple(allSheets, ref ex, ref toFillLytList);
                    // A null result means the user cancelled through the progress form; returning
                    // here still runs the finally block, which clears the shared state.
                    if (allSheets == null) { return; }
                    NoOfTries++;
                }
                // Sheets that still fail after five passes are reported by name, but generation
                // continues with whatever data the other sheets produced.
                if (allSheets.Count > 0)
                {
                    ApplicationLog.WriteLog(ex);
					ApplicationLog.WriteLog(ex);									
                    MsgBox.Show(MessageResource.GEN_02 + "Generate-Instance failed for: " + Environment.NewLine + String.Join(",", allSheets.ToArray()), ex);
                }
                // Layout details are saved only when the fill collected some.
                if (GenDataInstance.lytEdList != null && GenDataInstance.lytEdList.Count > 0)
                {
                    LayoutElementDetail.Save();
                    GenDataInstance.lytEdList = null;
                }
                GenDataInstance.lytEdList = null;
                GenDataInstance.fnsWithoutText = null;
                GenDataInstance.txtsWithoutText = null;
                GenDataInstance.dblId = 0;
                // Drops every footnote that no instance element refers to by footnoteId; z is
                // stepped back after RemoveAt so the item that slides into the freed slot is not
                // skipped. For example, with footnotes [F1, F2, F3] and only F3 referenced, F1 and
                // then F2 are removed at index 0 and F3 stays.
                for (int z = 0; z < GenDataInstance._insd.insFns.Count; z++)
                {
                    if (GenDataInstance._insd.insEls.Find(p => p.footnoteId == GenDataInstance._insd.insFns[z].Id) == null)
                    {
                        GenDataInstance._insd.insFns.RemoveAt(z);
                        z--;
                    }
                }
                // Clears switch errors from any earlier run, so that after this call the property
                // holds only this run's genuine errors, or stays null when there are none.
                EditXbrlData._GenerateInstanceSwitchErrors = null;
                CommonData.GcCollect();
                string FileName = Path.GetFileName(TaxonomyManaging._DTS.EntryPath);
                // For an entry point whose file name contains this marker, at most one fact may
                // have the value "Yes". Every match after the first gets its own error, so three
                // "Yes" facts produce two errors, pointing at the second and third cells.
                if (FileName.Contains("-ea4a_") && GenDataInstance._insd != null && GenDataInstance._insd.insEls != null)
                {
                    var lstExceptNext = GenDataInstance._insd.insEls.FindAll(p => p.value == "Yes");
                    if (lstExceptNext.Count > 1)
                    {
                        for (int count = 1; count < lstExceptNext.Count; count++)
                        {
                            ErrorsToDisplay msg = new ErrorsToDisplay();
                            msg.errorId = "XBRL Error";
                            msg.errorType = "Error";
                            msg.errorMesg = "Cannot have more than one answer as 'Yes'";
                            msg.errorMesgar = LngLbl.Get("Cannot have more than one answer as 'Yes'", "ms");
                            List<ErrorElementLinks> lstEleLink = new List<ErrorElementLinks>();
                            ErrorElementLinks eleLink = new ErrorElementLinks();
                            eleLink.linkelementExcelAddr = lstExceptNext[count].ExcelAddress;
                            eleLink.linkelementId = lstExceptNext[count].Element;
                            eleLink.linkelementLabel = lstExceptNext[count].Element;
                            eleLink.linkelementVal = lstExceptNext[count].value;
                            lstEleLink.Add(eleLink);
                            msg.lstEleLink = lstEleLink;
                            GenDataInstance.lstErrtoFinalDisp.Add(msg);
                        }
                    }
                }
                // Genuine errors stop generation here: no XML is written. In a full run they open
                // a validation window, which is created through the progress form's Invoke so that
                // it runs on that form's UI thread; in every other run they are stored on
                // EditXbrlData for the caller.
                if (GenDataInstance.lstErrtoFinalDisp != null && GenDataInstance.lstErrtoFinalDisp.Count > 0)
                {
                    ProgressForm progForm = ProgressForm.ActiveInstance();
                    var lstErrtoDisp = new ValidationWindowHelper().GetFinalErrorMessagesToDispayForGenuineErrors(GenDataInstance.lstErrtoFinalDisp,GenDataInstance._insd);
                    if (SheetsToRetain == null)
                    {
                        if (progForm != null)
                        {
                            progForm.Invoke(new Action(() =>
                            {
                                if (this._IsOnlyValidate) { NewValidationWindow.IsFromValidate = true; }
                                else
                                    NewValidationWindow.IsFromValidate = false;
                                NewValidationWindow.IsGenuine = true;
                                NewValidationWindow valWindow = new NewValidationWindow(lstErrtoDisp);
                                CommonData.newvalWindow   = valWindow;
                                valWindow.Show();
                                valWindow.AttachDetachForm();
                                valWindow.Activate();
                            }));
                        }
                        else
                        {
                            if (this._IsOnlyValidate) { NewValidationWindow.IsFromValidate = true; }
                            else
                                NewValidationWindow.IsFromValidate = false;
                            NewValidationWindow.IsGenuine = true;
                            NewValidationWindow valWindow = new NewValidationWindow(lstErrtoDisp);
                            CommonData.newvalWindow = valWindow;
                            valWindow.Show();
                            valWindow.AttachDetachForm();
                            valWindow.Activate();
                        }
                    }
                    else { EditXbrlData._GenerateInstanceSwitchErrors = lstErrtoDisp; }
                    
                    GenDataInstance.lstErrtoFinalDisp = null;
                    GenDataInstance._insd = null;
                }
                else
                {
                    #region BusinessErrors
                    // The customized business rules run unless this is a min-tag run that asked
                    // only for genuine errors.
                    bool canExecute = true;
                    if (this.ForMinTagFullTag)
                    { 
                        if(_ToCheckSwitchGenuineErrors == true)
                            canExecute = false;
                    }
                    
                    if (canExecute)
                    {
                        //business error Validation
                        //get report name
                        string repName = FilingInformationElementData.GetValue(FilingInfoConstant.ReportNameElement);
                        CustomizedValidation CustomizedValidationobj = new CustomizedValidation(repName);
                        // The rule definitions are static and loaded only when none are loaded
                        // yet, so later runs reuse what the first one read.
                        if (CustomizedValidation._ARCustomizedValidation.Count == 0)
                        { CustomizedValidationobj.ReadCustomizedValidationDetails(); }///read config file validation details
                        List<ErrorsToDisplay> customizedValidationResults = new List<ErrorsToDisplay>();
                        //execute customized validation rules
                        ApplicationLog.WriteTimeLog("AR customized Business rule validation process start " + DateTime.Now.ToString());
                        customizedValidationResults = CustomizedValidationobj.DoCustomizedBusinessRuleValidation();
                        ApplicationLog.WriteTimeLog("AR customized Business rule validation process ends " + DateTime.Now.ToString());
                        // The business rule results are not shown here; GenerateInstanceXml
                        // appends them to the validator errors in a validate-only run.
                        GenerateInstanceXml(customizedValidationResults);
                    }
                    #endregion
                }
            }
            catch (Exception ex)
            {
                // In a full run the user sees an out-of-memory message or the logged exception
                // text; in a switch run only an out-of-memory exception produces a dialog, and any
                // exception's message and stack trace are left in externalException.
                if (SheetsToRetain == null)
                {
                    if (ex.GetType() == typeof(OutOfMemoryException))
                    {
                        MsgBox.Show(MessageResource.GEN_14, MessageBoxIcon.Error);
                    }
                    else
                    {
                        ApplicationLog.WriteLog(ex);																									
                        MsgBox.Show(MessageResource.GEN_02 + Environment.NewLine + Convert.ToString(ex), ex);
                    }
                }
                else
                {

                    if (ex.GetType() == typeof(OutOfMemoryException))
                    {
                        MsgBox.Show(MessageResource.GEN_14, MessageBoxIcon.Error);
                    }
                    this.externalException = ex.Message + ex.StackTrace;
                }
            }
            finally
            {
                // Runs on success, failure and cancellation alike, and releases every static
                // collection that was set at the start. Callers must therefore read anything they
                // need from GenDataInstance before CreateInstance returns, and the switch path
                // keeps its own copy of the instance data for this reason.
                GenDataInstance._NamespacesUsed = null;
                GenDataInstance._allHycs = null;
                GenDataInstance._defaultDefArcs = null;
                GenDataInstance._DfLinks = null;
                GenDataInstance._CaLinks = null;
                GenDataInstance._PrLinks = null;
                GenDataInstance._NewHypercubesElements = null;
                GenDataInstance.lstErrtoFinalDisp = null;
                GenDataInstance.fnsWithoutText = null;
                GenDataInstance.txtsWithoutText = null;
                GenDataInstance.lytEdList = null;
                LayoutElementDetail.ResetPath();
                GenDataInstance._allPrfNs = null;
                GenDataInstance._insd = null;
                GenDataInstance.lytElrProperties = null;
                CommonData.GcCollect();
            }
        }

        /// <summary>
        /// Turns a validator error text into BusinessError objects, one per "Error&gt;&gt;"
        /// section. In each line, the text after the last '[' is read as "sheet:cell]", collected,
        /// and then removed from the message together with its brackets. The text after the last
        /// '(' becomes the rule id and is also removed from the message. For example,
        /// "Error&gt;&gt;Total mismatch [Sheet1:B5](R12)" gives cell "Sheet1:B5", rule id "R12" and
        /// message "Total mismatch ".
        /// </summary>
        private List<BusinessError> ProcessErrorString(string errorStr)
        {
            //split errors

            List<BusinessError> errList = new List<BusinessError>();
            string[] arrStr = Regex.Split(errorStr, "Error>>");

            foreach (string str in arrStr)
            {
                // Regex.Split yields an empty first item when the text begins with the separator.
                if (str == string.Empty)//1 extra string generated in splitting
                { continue; }
                //split rulemessages
                string tempStr = str;
                BusinessError err = new BusinessError();
                err.errType = "Error";
                err.ruleId = "XBRL ERROR";
                string[] RuleMsgStr = Regex.Split(tempStr, Environment.NewLine);

                List<string> lstCellAddr = new List<string>();
                foreach (string errmsg in RuleMsgStr)
                {
                    if (errmsg != string.Empty)
                    {
                        //cell reference for rule
                        string cellAddr = errmsg.Substring(errmsg.LastIndexOf('[') + 1);

                        string[] strAddr = cellAddr.Split(':');
                        string sheetName = strAddr[0];
                        string excelAddr = "";
                        // If a reference has no ':' there is no strAddr[1]; the
                        // IndexOutOfRangeException is caught, the sheet name is taken without its
                        // closing bracket, and the cell part stays empty, so the collected address
                        // ends with ':'.
                        try
                        {
                            excelAddr = strAddr[1].Split(']')[0];

                        }
                        catch
                        {
                            sheetName = sheetName.TrimEnd(']');
                        }
                        lstCellAddr.Add(sheetName + ":" + excelAddr);
                        string tempAddr = "[" + sheetName + ":" + excelAddr + "]";
                        //substring for rule message
                        tempStr = tempStr.Replace(tempAddr, string.Empty);
                    }
                }
                //split Rule Id
                string str1 = tempStr.Substring(tempStr.LastIndexOf('(') + 1);
                // When the message has no '(' LastIndexOf returns -1, so the whole remaining text
                // is taken as the rule id.
                str1 = str1.Replace(")", string.Empty).Replace("\r", string.Empty).Replace("\n", string.Empty);
                //substring Rule Message
                tempStr = tempStr.Replace("(" + str1 + ")", string.Empty);
                err.lstRuleErrMsg = new List<BusinessRuleErrMesg>() { new BusinessRuleErrMesg() { ElementId = str1.ElementId(), ErrMessage = tempStr, CellAddress = lstCellAddr } };
                errList.Add(err);
            }
            return errList;
        }

        /// <summary>
        /// Fills instance data for each listed sheet and returns the ones that failed, so
        /// CreateInstance can try them again; a null return signals cancellation. toFillLytList is
        /// passed by reference to FillInstanceData, so a change made while processing one sheet
        /// carries over to the next sheet and to the next pass.
        /// </summary>
        public List<string> CallCreateInstanceMultiple(List<string> allSheets, ref Exception expection, ref bool toFillLytList)
        {
            List<string> sts = new List<string>();

            // Every mode except GenerateInstanceAll sets SheetsToRetain, so this is true for
            // min-tag runs and for all the switch runs.
            bool IsMinTagFullTag = (this.ForMinTagFullTag || SheetsToRetain != null) ? true : false; //SheetsToRetain not equal to null in case of Switch Statements (both MinTag and switch statements)
            //get report name
            string repName = FilingInformationElementData.GetValue(FilingInfoConstant.ReportNameElement);
            foreach (string s in allSheets)
            {
                string extLink = null;
                try
                {
                    Worksheet ws = CommonData._WORKBOOK.Sheets[s] as Worksheet;
                    #region ar Customized Validation ws skipping
                    //ws skipping for ahu validations in special usecase of statements being duplicated
                    if (CommonData.ISCustomizedValidationApplicable(ws.Name, repName))
                    {
                        // For an AR1 report where customized validation applies, these two sheets
                        // are left out of the instance completely.
                        if (repName == "AR1" && (ws.Name == "SectionE_i" ||
                                                 ws.Name == "SectionE_ii"))
                        {
                            continue;
                        }
                    }
                     #endregion
                    if (CommonData._LOCKEDSHEETNAMES.Contains(ws.Name.ToUpper()))
                    { continue; }
                    if (!SheetEditorBL.IsiFileSheet(ws.Name))
                    { continue; }
                    if (ws.Visible != XlSheetVisibility.xlSheetVisible)
                    { continue; }
                    // Limits the run to the retained sheets; in a full run the list is null and
                    // this check is skipped.
                    if (SheetsToRetain != null)
                    {
                        if (!SheetsToRetain.Contains(ws.Name))
                        { continue; }
                    }

                    SheetEditorBL sheetBL = new SheetEditorBL();
                    SheetDetails sheetdetail = sheetBL.GetSheetDetails(ws.Name,false, false);
                    if (sheetdetail == null || !sheetdetail.IsActive)
                    { continue; }

                    ProgressForm _prog = ProgressForm.ActiveInstance();
                    if (_prog != null)
                    {
                        // Each processed sheet moves the progress on by 63 divided by the
                        // worksheet count less five, added to the current percentage; with 26
                        // worksheets each sheet adds 3 points. Cancellation is checked once per
                        // sheet.
                        double percent = 63d / (((Sheets)CommonData._WORKBOOK.Worksheets).Count - 5);
                        percent += _prog._bgWorker.GetExactPercentage();
                       _prog._bgWorker.ReportProgress(percent);
                        if ( _prog._bgWorker.CancellationPending)
                        {
                            return null;
                        }
                    }

                    GenDataInstance gdIns = new GenDataInstance();
                    // The return value says whether the sheet has an independent table; its ELR
                    // part is then recorded once for the presentation linkbase.
                    bool hasIndependentTable = gdIns.FillInstanceData(ws, ref toFillLytList, IsMinTagFullTag,_IsOnlyValidate);
                    extLink = sheetdetail.ExtendedLink;
                    if (hasIndependentTable && !_SheetsWithData.Contains(extLink.ElrPart()))
                        _SheetsWithData.Add(extLink.ElrPart());
                    if (sheetdetail.MinimumTagStatus=="FullView" && !_SheetsFullView.Contains(extLink.ElrPart()))
                        _SheetsFullView.Add(extLink.ElrPart());
                    if (this._WithExtension)
                    {
                        GenExtension genEx = new GenExtension();
                        genEx.CreateTaxonomyExtension(ws, this._WithExtension);
                    }
                    
                }
                catch (Exception ex)
                {
                    // An out-of-memory exception is not retried; it leaves the loop and reaches
                    // CreateInstance's catch, which ends the whole run.
                    if (ex.GetType() == typeof(OutOfMemoryException))
                    { throw ex; }
                    expection = ex;
                    // Removes the links that the failed sheet had already added, so that a retry
                    // does not add them a second time. A presentation link is removed when its
                    // role equals the sheet's extended link. Definition and calculation links are
                    // also removed when their role is that link plus exactly one extra character:
                    // for ".../role/100" that covers ".../role/100a", while ".../role/100ab" is
                    // kept.
                    if (extLink != null)
                    {
                        for (int i = 0; i < GenDataInstance._PrLinks.Count; i++)
                        {
                            if (GenDataInstance._PrLinks[i].Role == extLink)
                            {
                                GenDataInstance._PrLinks.RemoveAt(i);
                                i--;
                            }
                        }

                        for (int i = 0; i < GenDataInstance._DfLinks.Count; i++)
                        {
                            if (GenDataInstance._DfLinks[i].Role == extLink ||
                                (GenDataInstance._DfLinks[i].Role.StartsWith(extLink) && GenDataInstance._DfLinks[i].Role.Length == extLink.Length + 1))
                            {
                                GenDataInstance._DfLinks.RemoveAt(i);
                                i--;
                            }
                        }

                        for (int i = 0; i < GenDataInstance._CaLinks.Count; i++)
                        {
                            if (GenDataInstance._CaLinks[i].Role == extLink ||
                                (GenDataInstance._CaLinks[i].Role.StartsWith(extLink) && GenDataInstance._CaLinks[i].Role.Length == extLink.Length + 1))
                            {
                                GenDataInstance._CaLinks.RemoveAt(i);
                                i--;
                            }
                        }
                    }

                    // The sheet is returned for another pass; the remaining sheets still run in
                    // this pass.
                    sts.Add(s);
                    CommonData.GcCollect();
                }
                CommonData.GcCollect();
            }

            return sts;
        }

        /// <summary>
        /// Turns the collected data into files in the temporary instance folder. It first arranges
        /// and writes the extension linkbases and schema when extensions are on, then writes the
        /// instance, and then, depending on the mode, copies files for min-tag, builds the retain
        /// zip for tab switching, validates, or saves. Any exception is logged and rethrown to
        /// CreateInstance, and the finally block clears the instance data and turns Excel alerts
        /// back on.
        /// </summary>
        public void GenerateInstanceXml(List<ErrorsToDisplay> customizedValidationResults)
        {
            ApplicationLog.WriteTimeLog("Generate  instance xml process start "+DateTime.Now.ToString());
            GenerationDetails gd = new GenerationDetails();
            // Starts a new list each call, so it names only the files written by this run.
            lstFinalFile = new List<string>();
            try
            {
                try
                {
                    #region Sort and arrange PresentationLinks
                    // In each link, arcs that point to a hypercube are moved to the front. The
                    // orders are then renumbered from 1 within each parent, following list order.
                    // For example, [A→X, A→H, A→Y] with H a hypercube becomes [A→H, A→X, A→Y] with
                    // orders 1, 2, 3. When there are two hypercubes, the one found later ends up
                    // first.
                    if (this._WithExtension)
                    {
                        foreach (PresentationLink l1 in GenDataInstance._PrLinks)
                        {
                            //sorting to mark annotated axis correctly using arc.order property
                            for (int i = 0; i < l1.PresArcs.Count; i++)
                            {
                                // Moving the arc from i to the front shifts the earlier arcs down
                                // by one, so the item at i+1 is still at i+1 and nothing is
                                // skipped.
                                if (GenDataInstance._allHycs.Contains(l1.PresArcs[i].ToHref))
                                {
                                    PresentationArc arc = l1.PresArcs[i];
                                    l1.PresArcs.RemoveAt(i);
                                    l1.PresArcs.Insert(0, arc);
                                }
                            }
                            List<string> lbls = new List<string>();
                            foreach (PresentationArc arc in l1.PresArcs)
                            {
                                if (!lbls.Contains(arc.FromLabel))
                                {
                                    lbls.Add(arc.FromLabel);
                                }
                            }
                            foreach (string lb in lbls)
                            {
                                int n = 1;
                                for (int i = 0; i < l1.PresArcs.Count; i++)
                                {
                                    if (l1.PresArcs[i].FromLabel == lb)
                                    {
                                        l1.PresArcs[i].Order = (double)n++;
                                    }
                                }
                            }
                        }

                        // Calculation arcs are only renumbered per parent; none are moved.
                        foreach (CalculationLink l1 in GenDataInstance._CaLinks)
                        {
                            
                            List<string> lbls = new List<string>();
                            foreach (CalculationArc arc in l1.CalcArcs)
                            {
                                if (!lbls.Contains(arc.FromLabel))
                                {
                                    lbls.Add(arc.FromLabel);
                                }
                            }
                            foreach (string lb in lbls)
                            {
                                int n = 1;
                                for (int i = 0; i < l1.CalcArcs.Count; i++)
                                {
                                    if (l1.CalcArcs[i].FromLabel == lb)
                                    {
                                        l1.CalcArcs[i].Order = (double)n++;
                                    }
                                }
                            }
                        }

                        foreach (DefinitionLink l1 in GenDataInstance._DfLinks)
                        {
                            //sorting to mark annotated axis correctly using arc.order property
                            for (int i = 0; i < l1.DefArcs.Count; i++)
                            {
                                if (GenDataInstance._allHycs.Contains(l1.DefArcs[i].ToHref))
                                {
                                    DefinitionArc arc = l1.DefArcs[i];
                                    l1.DefArcs.RemoveAt(i);
                                    l1.DefArcs.Insert(0, arc);
                                }
                            }
                            List<string> lbls = new List<string>();
                            foreach (DefinitionArc arc in l1.DefArcs)
                            {
                                if (!lbls.Contains(arc.FromLabel))
                                {
                                    lbls.Add(arc.FromLabel);
                                }
                            }
                            foreach (string lb in lbls)
                            {
                                int n = 1;
                                for (int i = 0; i < l1.DefArcs.Count; i++)
                                {
                                    if (l1.DefArcs[i].FromLabel == lb)
                                    {
                                        l1.DefArcs[i].Order = (double)n++;
                                    }
                                }
                            }
                        }
                    }
                    #endregion

                    #region Set paths for schema files
                    // Builds the table of schema file names and their relative paths that is used
                    // to rewrite hrefs below. With a global path configured, that path is put in
                    // front of every relative path.
                    if (this._WithExtension)
                    {
                        SetSchemaPathsForInstance();
                        if (CommonData._APPCONFIG.UseGlobalPath)
                        {
                            List<string> lstSchemas = TaxonomyLoading.SchemaNameRelPaths.Keys.ToList();
                            foreach (string sch in lstSchemas)
                            {
                                TaxonomyLoading.SchemaNameRelPaths[sch] = CommonData._APPCONFIG.GlobalPath + TaxonomyLoading.SchemaNameRelPaths[sch];
                            }
                        }
                    }
                    #endregion

                    #region Get Link Details and Serialize DTS
                    // An empty string means that file was not produced; the writing steps further
                    // down test these before saving anything.
                    string insText = "", preName = "", preString = "", calName = "", calString = "", defName = "", defString = "", lblString = "", lblName = "", schString = "";

                    //for progress window
                    ProgressForm _prog = ProgressForm.ActiveInstance();
                    if (_prog != null)
                    {
                        _prog.SetActionName(MessageResource.XbrlInstanceFileIsBeingGenerated, true);
                        _prog.ReportProgress(63, 75, 25);
                        if (_prog._bgWorker.CancellationPending)
                        {
                            return;
                        }
                    }

                    if (this._WithExtension)
                    {
                        #region Presentation Links
                        List<RoleType> libRoles = new List<RoleType>();
                        List<RoleRef> liblabelFixedTypes = txm.GetAllUniqueLabelRoleRefs();
                        if (GenDataInstance._PrLinks.Count > 0)
                        {
                            // libRoles is passed by reference through all three linkbase writers,
                            // so it builds up every role type they use, which then goes into the
                            // schema appinfo. In each linkbase, hrefs that use the literal
                            // placeholder prefix are rewritten to the extension prefix.
                            preString = PresentationClasses.WritePresentationLinkbase (ref libRoles, liblabelFixedTypes, GenDataInstance._PrLinks, gd.SchemaFileName, this._SheetsWithData, this._SheetsFullView);
                            preString = preString.Replace(".xsd#pref_", ".xsd#" + gd.Prefix + "_");
                            preName = Path.GetFileNameWithoutExtension(gd.SchemaFileName) + "_pre.xml";
                        }
                        #endregion

                        #region Calculation
                        if (GenDataInstance._CaLinks.Count > 0)
                        {

                            calString = CalculationClasses.WriteCalculationLinkbase(ref libRoles, GenDataInstance._CaLinks, gd.SchemaFileName);
                            calString = calString.Replace(".xsd#pref_", ".xsd#" + gd.Prefix + "_");
                            calName = Path.GetFileNameWithoutExtension(gd.SchemaFileName) + "_cal.xml";
                        }
                        #endregion

                        #region Definition
                        // Copies each mandatory definition role from the loaded taxonomy into the
                        // extension namespace, unless a link with that role already exists. The
                        // title comes from the entry-point role whose URI matches
                        // case-insensitively, and the last match wins. RemoveHierarchy adds the
                        // descendants of each top-level arc to the flat list, but not the
                        // top-level arc itself.
                        List<RoleType> entryRoles = txm.GetRoleTypesFromEntryPoint();
                        foreach (DefinitionLinkbase dlb in TaxonomyManaging._DTS.DefinitionLinkbases)
                        {
                            foreach (DefinitionLink l1 in dlb.DefinitionLinks)
                            {
                                string role = l1.Role.Split('/').Last();
                                if (!CommonData._APPCONFIG.MandatoryDefinitionRoles.Contains(role))
                                { continue; }
                                role = gd.Namespace + "/role/" + role;
                                if (GenDataInstance._DfLinks.Find(p => p.Role == role) == null)
                                {
                                    DefinitionLink dfl = new DefinitionLink();
                                    dfl.Role = role;

                                    foreach (RoleType t1 in entryRoles)
                                    {
                                        if (t1.RoleUri.ToLower() == l1.Role.ToLower())
                                        {
                                            dfl.Title = t1.Definition;
                                        }
                                    }
                                    foreach (DefinitionArc a1 in l1.DefArcs)
                                    {
                                        RemoveHierarchy(dfl, a1);
                                    }
                                    GenDataInstance._DfLinks.Add(dfl);
                                }
                            }
                        }
                        defString = DefinitionClasses.WriteDefinitionLinkbase (ref libRoles, GenDataInstance._DfLinks, gd.SchemaFileName);
                        defString = defString.Replace(".xsd#pref_", ".xsd#" + gd.Prefix + "_");
                        defName = Path.GetFileNameWithoutExtension(gd.SchemaFileName) + "_def.xml";
                        #endregion

                        string newElementsString = string.Empty;
                        #region Label
                        // UserLabels.Create fills the domain and primary element lists by
                        // reference, using the retained sheets and the sheets chosen for company
                        // footnote labels.
                        UserLabels ul = new UserLabels();
                        List<DomainElement> dels = new List<DomainElement>();
                        List<PrimaryElement> prels = new List<PrimaryElement>();
                        /*5.3.7 #T36-R3-017 Points II : To send additional parameter SheetsForCompanyLabel */
                        ul.Create(ref dels, ref prels,SheetsToRetain, SheetsForNotesCompanyLabel); //For a report all footnote labels are fetched
                        if (newElementsString != "" || dels.Count > 0 || prels.Count > 0)
                        {
                            List<NewElement> nwEls = new List<NewElement>();
                            lblString = CreateLabelString(nwEls, dels, prels, liblabelFixedTypes);
                            lblString = lblString.Replace(".xsd#pref_", ".xsd#" + gd.Prefix + "_");
                            lblName = Path.GetFileNameWithoutExtension(gd.SchemaFileName) + "_lab.xml";
                        }
                        #endregion

                        #region Schema
                        List<LinkbaseRef> lblRefs = txm.GetLinkBaseRefForEntryPoint();
                        // The appinfo declares the collected role types and linkbase refs and
                        // references each linkbase by file name; a linkbase that was not produced
                        // has an empty name.
                        string AppInfoString = RoleType.GetAppInfoString(libRoles, lblRefs, preName, calName, defName, lblName);

                        schString = CreateSchemaString(newElementsString, AppInfoString, gd.Namespace, gd.Prefix);
                        // Rewrites every quoted href that starts with a known schema file name so
                        // that it uses the relative path computed for it, e.g. "core.xsd# becoming
                        // "../tax/core.xsd#; only hrefs that begin right after a quote are
                        // changed.
                        foreach (string s1 in TaxonomyLoading.SchemaNameRelPaths.Keys)
                        {
                            preString = preString.Replace("\"" + s1 + "#", "\"" + TaxonomyLoading.SchemaNameRelPaths[s1] + "#");
                            calString = calString.Replace("\"" + s1 + "#", "\"" + TaxonomyLoading.SchemaNameRelPaths[s1] + "#");
                            defString = defString.Replace("\"" + s1 + "#", "\"" + TaxonomyLoading.SchemaNameRelPaths[s1] + "#");
                            lblString = lblString.Replace("\"" + s1 + "#", "\"" + TaxonomyLoading.SchemaNameRelPaths[s1] + "#");
                        }
                        // The link collections are no longer needed once they are serialized, so
                        // they are dropped before the instance text is built to free memory.
                        GenDataInstance._defaultDefArcs = null;
                        GenDataInstance._DfLinks = null;
                        GenDataInstance._PrLinks = null;
                        GenDataInstance._CaLinks = null;
                        GenDataInstance._allHycs = null;
                        GenDataInstance._NewHypercubesElements = null;

                        CommonData.GcCollect();
                        #endregion
                    }
                    #endregion

                    #region Create Instance
                    InstanceClass insClass = new InstanceClass();
                    string schFileName = gd.SchemaFileName;
                    // Without an extension, the instance points straight at the taxonomy entry
                    // point, and that path is recorded on CommonData.
                    if (!_WithExtension)
                    {
                        schFileName = TaxonomyManaging._DTS.EntryPath;
                        CommonData.FullSchemaFileName = schFileName;
                    }

                    // Builds an id attribute from the tool name, with spaces turned into
                    // underscores, and the AppVersion setting, and passes it to the instance
                    // generator.
                    string pdId = "id=\"" + Constant.ToolName.Replace(" ", "_") + "_" + ConfigurationManager.AppSettings["AppVersion"] + "\"";

                    insText = insClass.GenerateInstance(GenDataInstance._insd, schFileName, GenDataInstance._allPrfNs, GenDataInstance._NamespacesUsed, pdId);
                    GenDataInstance._allPrfNs = null;
                    GenDataInstance._NamespacesUsed = null;            

                    // If the temporary folder cannot be reset, the run stops before any file is
                    // written.
                    if (!TempFolderPath.ResetTempInstanceFolderPath())
                    {
                        MsgBox.Show(MessageResource.GEN_02 + "Unable to create directory at " + TempFolderPath.GetTempInstanceFolderPath() + Environment.NewLine + "Cannot generate instance", MessageBoxIcon.Information);
                        return;
                    }
                    //set html
                    if (this.SheetsToRetain == null)
                    {                    
                        #region html creation
                        if (!_IsOnlyValidate)
                            insText = CommonData.convertIntoXHTML(insText);
                        #endregion
                    }

                    DirectoryInfo dInfo = new DirectoryInfo(TempFolderPath.GetTempInstanceFolderPath());
                    string path = dInfo.FullName + "\\" + Path.GetFileNameWithoutExtension(gd.SchemaFileName) + ".xml";
                    // Encoding to UTF-8 and loading it as an XDocument re-parses the generated
                    // text, so malformed output throws here and reaches the outer catch; the
                    // instance is saved under the schema file's base name with a .xml extension.
                    MemoryStream fs = new MemoryStream();
                    byte[] info = new UTF8Encoding(true).GetBytes(insText);
                    fs.Write(info, 0, info.Length);
                    fs.Seek(0, SeekOrigin.Begin);
                    XDocument doc = XDocument.Load(new XmlTextReader(fs));
                    fs.Close();
                    fs.Dispose();
                    doc.Save(path);
                    lstFinalFile.Add(Path.GetFileNameWithoutExtension(gd.SchemaFileName) + ".xml");
                    ApplicationLog.WriteTimeLog("Gnerate instance process end " + DateTime.Now.ToString());
                    ApplicationLog.WriteTimeLog("AR CSV Data Creation start "+ DateTime.Now.ToString());
                    // Writes CSV data for each sheet where customized validation applies to the
                    // current report.
                    string rpt = FilingInformationElementData.GetValue(FilingInfoConstant.ReportNameElement);
                    foreach (Worksheet s in CommonData._WORKBOOK.Sheets)
                    {
                       LayoutDetails objLayout = new LayoutDetails();
                        if (CommonData.ISCustomizedValidationApplicable(s.Name, rpt))
                        {
                            CommonData.ARCSVCreate(s.Name);
                        }
                    }
                    ApplicationLog.WriteTimeLog("AR CSV Data Creation end. " + DateTime.Now.ToString());

                    if (this._WithExtension)
                    {
                        #region Write Schema, Arc Roles and Linkbase lines to Instance
                        if (schString != "")
                        {
                            XDocument sch = XDocument.Parse(schString);
                            sch.Save(dInfo.FullName + "\\" + gd.SchemaFileName);
                            lstFinalFile.Add(gd.SchemaFileName);
                        }

                        #region Duplicate Arc Roles & Linkbase Lines---requires review

                        // Collects, for each linkbase, arcs whose from and to are the same and
                        // pairs of arcs in one link that share both from and to. Every pair is
                        // compared, so an arc repeated three times is reported three times, for
                        // pairs (1,2), (1,3) and (2,3). Only whether anything was added is used,
                        // below.
                        string removeArcs = "";

                        removeArcs += "PRESENTATION LINKS" + Environment.NewLine + Environment.NewLine;

                        if (preName != "" && preString != "")
                        {
                            XDocument doc1 = XDocument.Parse(preString);
                            foreach (XElement arc in doc1.Descendants("{http://www.xbrl.org/2003/linkbase}presentationArc"))
                            {
                                if (arc.Attribute("{http://www.w3.org/1999/xlink}from").Value == arc.Attribute("{http://www.w3.org/1999/xlink}to").Value)
                                {
                                    removeArcs = removeArcs + "FROM TO SAME " + arc.Attribute("{http://www.w3.org/1999/xlink}from").Value + Environment.NewLine;
                                }
                            }
                            foreach (XElement role in doc1.Root.Elements("{http://www.xbrl.org/2003/linkbase}presentationLink"))
                            {
                                List<XElement> children = role.Elements("{http://www.xbrl.org/2003/linkbase}presentationArc").ToList();
                                for (int i = 0; i < children.Count; i++)
                                {
                                    for (int j = i + 1; j < children.Count; j++)
                                    {
                                        if (children[i].Attribute("{http://www.w3.org/1999/xlink}from").Value == children[j].Attribute("{http://www.w3.org/1999/xlink}from").Value
                                            && children[i].Attribute("{http://www.w3.org/1999/xlink}to").Value == children[j].Attribute("{http://www.w3.org/1999/xlink}to").Value)
                                        {
                                            removeArcs = removeArcs + "ROLE " + role.Attribute("{http://www.w3.org/1999/xlink}role").Value + " " + children[i].Attribute("{http://www.w3.org/1999/xlink}from").Value + children[i].Attribute("{http://www.w3.org/1999/xlink}to").Value + Environment.NewLine;
                                        }
                                    }
                                }
                            }
                            // The linkbases are parsed and saved as XML whether or not any issue
                            // was found.
                            doc1.Save(dInfo.FullName + "\\" + preName);
                            doc1 = null;
                            lstFinalFile.Add(preName);
                        }

                        removeArcs += "DEFINITION LINKS" + Environment.NewLine + Environment.NewLine;

                        if (defName != "" && defString != "")
                        {
                            XDocument doc1 = XDocument.Parse(defString);
                            foreach (XElement arc in doc1.Descendants("{http://www.xbrl.org/2003/linkbase}definitionArc"))
                            {
                                if (arc.Attribute("{http://www.w3.org/1999/xlink}from").Value == arc.Attribute("{http://www.w3.org/1999/xlink}to").Value)
                                {
                                    removeArcs = removeArcs + "FROM TO SAME " + arc.Attribute("{http://www.w3.org/1999/xlink}from").Value + Environment.NewLine;
                                }
                            }
                            foreach (XElement role in doc1.Root.Elements("{http://www.xbrl.org/2003/linkbase}definitionLink"))
                            {
                                List<XElement> children = role.Elements("{http://www.xbrl.org/2003/linkbase}definitionArc").ToList();
                                for (int i = 0; i < children.Count; i++)
                                {
                                    for (int j = i + 1; j < children.Count; j++)
                                    {
                                        if (children[i].Attribute("{http://www.w3.org/1999/xlink}from").Value == children[j].Attribute("{http://www.w3.org/1999/xlink}from").Value
                                            && children[i].Attribute("{http://www.w3.org/1999/xlink}to").Value == children[j].Attribute("{http://www.w3.org/1999/xlink}to").Value)
                                        {
                                            removeArcs = removeArcs + "ROLE " + role.Attribute("{http://www.w3.org/1999/xlink}role").Value + " " + children[i].Attribute("{http://www.w3.org/1999/xlink}from").Value + children[i].Attribute("{http://www.w3.org/1999/xlink}to").Value + Environment.NewLine;
                                        }
                                    }
                                }
                            }
                            doc1.Save(dInfo.FullName + "\\" + defName);
                            doc1 = null;
                            lstFinalFile.Add(defName);
                        }

                        removeArcs += "CALCULATION LINKS" + Environment.NewLine + Environment.NewLine;

                        if (calName != "" && calString != "")
                        {
                            XDocument doc1 = XDocument.Parse(calString);
                            foreach (XElement arc in doc1.Descendants("{http://www.xbrl.org/2003/linkbase}calculationArc"))
                            {
                                if (arc.Attribute("{http://www.w3.org/1999/xlink}from").Value == arc.Attribute("{http://www.w3.org/1999/xlink}to").Value)
                                {
                                    removeArcs = removeArcs + "FROM TO SAME " + arc.Attribute("{http://www.w3.org/1999/xlink}from").Value + Environment.NewLine;
                                }
                            }
                            foreach (XElement role in doc1.Root.Elements("{http://www.xbrl.org/2003/linkbase}calculationLink"))
                            {
                                List<XElement> children = role.Elements("{http://www.xbrl.org/2003/linkbase}calculationArc").ToList();
                                for (int i = 0; i < children.Count; i++)
                                {
                                    for (int j = i + 1; j < children.Count; j++)
                                    {
                                        if (children[i].Attribute("{http://www.w3.org/1999/xlink}from").Value == children[j].Attribute("{http://www.w3.org/1999/xlink}from").Value
                                            && children[i].Attribute("{http://www.w3.org/1999/xlink}to").Value == children[j].Attribute("{http://www.w3.org/1999/xlink}to").Value)
                                        {
                                            removeArcs = removeArcs + "ROLE " + role.Attribute("{http://www.w3.org/1999/xlink}role").Value + " " + children[i].Attribute("{http://www.w3.org/1999/xlink}from").Value + children[i].Attribute("{http://www.w3.org/1999/xlink}to").Value + Environment.NewLine;
                                        }
                                    }
                                }
                            }
                            doc1.Save(dInfo.FullName + "\\" + calName);
                            doc1 = null;
                            lstFinalFile.Add(calName);
                        }

                        // The label linkbase is loaded from UTF-8 bytes like the instance, so that
                        // it is checked and reformatted before being saved.
                        if (lblName != "" && lblString != "")
                        {
                            MemoryStream fs1 = new MemoryStream();
                            byte[] info1 = new UTF8Encoding(true).GetBytes(lblString);
                            fs1.Write(info1, 0, info1.Length);
                            fs1.Seek(0, SeekOrigin.Begin);
                            XDocument doc1 = XDocument.Load(new XmlTextReader(fs1));
                            fs1.Close();
                            fs1.Dispose();
                            doc1.Save(dInfo.FullName + "\\" + lblName);
                            doc1 = null;
                            lstFinalFile.Add(lblName);
                        }

                        #endregion

                        #endregion

                        // In a full run, any self-referencing or repeated arc ends the method
                        // here, so LayoutProperty.xml is not written and the validator and save
                        // steps below do not run. The comparison works because each section
                        // heading is always added, so the text equals the three headings alone
                        // only when no issue was recorded.
                        if (this.SheetsToRetain == null)
                        {
                            string remArc = removeArcs;
                            if (remArc != "PRESENTATION LINKS" + Environment.NewLine + Environment.NewLine +
                                "DEFINITION LINKS" + Environment.NewLine + Environment.NewLine +
                                "CALCULATION LINKS" + Environment.NewLine + Environment.NewLine)
                            {
                                if (_prog != null)
                                {
                                    _prog.Invoke(new Action(() => { }));
                                }
                                return;
                            }
                        }
                        // Saves the collected custom layout properties beside the other output
                        // files.
                        string dirPath = dInfo.FullName + "\\LayoutProperty.xml";
                        LayoutCustomPropertiesElr.WriteXML(dirPath);
                        lstFinalFile.Add("LayoutProperty.xml");
                    }

                    // A min-tag run writes a second copy of the instance into its own folder and
                    // records the path in TextData for later steps. With an extension, the
                    // presentation linkbase and schema are copied there too; these paths are
                    // joined without a separator, so both folder paths must already end in one.
                    if (this.ForMinTagFullTag)
                    {
                        #region files for MinTagFullTag
                        if (!TempFolderPath.ResetTempMinTagInstanceFolderPath())
                        {
                            return;
                        }
                        string path1 = TempFolderPath.GetTempMinTagInstanceFolderPath();
                        DirectoryInfo dInfo1 = new DirectoryInfo(path1);
                        //Instance File
                        MemoryStream fs2 = new MemoryStream();
                        byte[] info2 = new UTF8Encoding(true).GetBytes(insText);
                        fs2.Write(info2, 0, info2.Length);
                        fs2.Seek(0, SeekOrigin.Begin);
                        XDocument doc2 = XDocument.Load(new XmlTextReader(fs2));
                        fs2.Close();
                        fs2.Dispose();
                        doc2.Save(dInfo1.FullName + "\\" + Path.GetFileNameWithoutExtension(gd.SchemaFileName) + ".xml");
                        doc2 = null;
                        TextData.instPath = dInfo1.FullName + "\\" + Path.GetFileNameWithoutExtension(gd.SchemaFileName) + ".xml";

                        // The presentation linkbase and the schema are written only with an extension.
                        if (this._WithExtension)
                        {
                            //Presentation Link File
                            File.Copy(TempFolderPath.GetTempInstanceFolderPath() + preName, TempFolderPath.GetTempMinTagInstanceFolderPath() + preName);
                            TextData.PresPath = TempFolderPath.GetTempMinTagInstanceFolderPath() + preName;
                            //Schema File
                            File.Copy(TempFolderPath.GetTempInstanceFolderPath() + gd.SchemaFileName, TempFolderPath.GetTempMinTagInstanceFolderPath() + gd.SchemaFileName);
                        }
                        #endregion
                    }
                    else
                    {
                        #region Creating files required for tab switching
                        // Runs for the switch modes: the extension presentation is loaded from the
                        // temp folder, ToolInfo.xml is written, and the instance folder is zipped
                        // as iFile_Retain.zip in the import folder, replacing any earlier zip.
                        if (this.SheetsToRetain != null)
                        {
                            if (!TempFolderPath.ResetImportFolderPath()) { return; }
                            ImportExtensionPresentation importpresentation = new ImportExtensionPresentation();
                            importpresentation.LoadExtendedPresentation(dInfo.FullName + "\\" + preName);
                            DataMigration migration = new DataMigration();
                            migration.WriteToolInfoXml(dInfo.FullName);
                            if(lstFinalFile == null)
                                lstFinalFile = new List<string>();
                            string instFile = Path.GetFileNameWithoutExtension(gd.SchemaFileName) + ".xml";
                            lstFinalFile.Add(instFile);
                            lstFinalFile.Add("ToolInfo.xml");
                            string zFilePath = TempFolderPath.GetImportFolderPath() + "iFile_Retain.zip";
                            if (File.Exists(zFilePath))
                                File.Delete(zFilePath);
                            CommonData.SaveInstanceDocument(dInfo.FullName, zFilePath);
                            EditXbrlData.InstancePath = true;
                            MemoryStream memStream = null;
                            // Makes a deep copy of the instance data by serializing it with
                            // BinaryFormatter and reading it back, and stores the copy on
                            // EditXbrlData. The copy is needed because the finally blocks null
                            // GenDataInstance._insd. InstanceData must be serializable for this to
                            // work.
                            if (GenDataInstance._insd != null)
                            {
                                memStream = new MemoryStream();
                                var formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                                formatter.Serialize(memStream, GenDataInstance._insd);
                                if (memStream != null)
                                {
                                    memStream.Seek(0, SeekOrigin.Begin);
                                    var format = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                                    EditXbrlData.InsData = format.Deserialize(memStream) as TaxonomyLoader.InstanceData;
                                    memStream.Close();
                                    memStream.Dispose();
                                }
                            }
                        }
                        #endregion

                        #region XBRL & Instance Validation
                        // Validation and saving happen only in a full run; the href lookup is
                        // filled in first, because both the error display and the business rules
                        // use the instance data.
                        if (this.SheetsToRetain == null)
                        {
                            InstanceClass dic = new InstanceClass();
                            dic.SetElementHrefs(ref GenDataInstance._insd);

                            #region To validate
                            if (_IsOnlyValidate)
                            { 
                                #region Call Xbrl2 Validator
                                if (_prog != null)
                                {                            
                                   _prog.SetActionName(MessageResource.ValidatingFileForBusinessRuleValidation, true);
                                    _prog.ReportProgress(75, 90, 90);
                                    if (_prog._bgWorker.CancellationPending)
                                    {
                                        return;
                                    }
                                }
                                string appPath = Path.GetDirectoryName(
                                       Assembly.GetExecutingAssembly().GetName().CodeBase);
                                appPath = appPath.Replace("file:\\", "");
                                List<ErrorAndWarnings> lstXbrlErrors = new List<ErrorAndWarnings>();
                                List<FormulaError> lstFormulaErrors = new List<FormulaError>();
                                List<BusinessError> lstBusinessErrors = new List<BusinessError>();
                                // Serial notes file expected in the instance folder; it is passed
                                // to the business rule check and to the error combiner.
                                string noteFile = dInfo.FullName + "\\" + Path.GetFileNameWithoutExtension(gd.SchemaFileName) + "_serialnotes.xml";
                                // The external validator runs only when the ToValidate setting is
                                // "1". Otherwise the three error lists stay empty and only the
                                // customized business rule results can be shown.
                                if (ConfigurationManager.AppSettings["ToValidate"] == "1")
                                {
                                    // Excel alerts are turned off while the validator runs; they
                                    // are turned back on after it finishes and again in the
                                    // finally block.
                                    CommonData._WORKBOOK.Application.DisplayAlerts = false;
                                    try
                                    {
                                        if (_IsOnlyValidate)
                                        {
                                            string toolexe = FilingInformation.Constant.BaseDir + System.Configuration.ConfigurationManager.AppSettings["ValidatorPath"];
                                            if (File.Exists(toolexe))
                                            {
                                                string outPut = Path.GetDirectoryName(path);
                                                Process frm = new Process();
                                                string parameters = ConfigurationManager.AppSettings["ValidatorParameter"];
                                                // The validator is given the saved instance path,
                                                // the configured parameters, the entry-point folder
                                                // and the output folder, and runs without a window.
                                                frm.StartInfo = new ProcessStartInfo(Path.GetFullPath(toolexe), "\"" + path + "\" -sp " + parameters + "  -u \"" + Path.GetDirectoryName(TaxonomyManaging._DTS.EntryPath) +
                                                                                 "\" -o \"" + outPut + "\" -x");
                                                frm.StartInfo.UseShellExecute = false;
                                                frm.StartInfo.WorkingDirectory = Path.GetDirectoryName(toolexe);
                                                frm.StartInfo.CreateNoWindow = true;
                                                frm.StartInfo.WindowStyle = ProcessWindowStyle.Normal;
                                                ApplicationLog.WriteTimeLog("Validator starts processing instance " + DateTime.Now.ToString());

                                                frm.Start();
                                                // The timeout setting is in minutes; 10 gives 600000
                                                // ms. A missing setting converts to 0, so
                                                // WaitForExit returns at once. If the wait times
                                                // out, the code goes on and reads whatever output
                                                // exists.
                                                int timeOut = Convert.ToInt32(ConfigurationManager.AppSettings["XValidatorTimeOutMinutes"]);
                                                frm.WaitForExit(60000 * timeOut);

                                                ApplicationLog.WriteTimeLog("Validator Ends processing instance " + DateTime.Now.ToString());

                                                //read output files
                                                string valFilename = string.Empty;
                                                string errorinfo = string.Empty;

                                                DirectoryInfo outputfirDir = new DirectoryInfo(outPut);

                                                List<string> formulaFiles = new List<string>();
                                                // Validator results are the files whose names
                                                // contain ".csv" and that this run did not write
                                                // itself; if there are none, the user is told and
                                                // the run stops.
                                                foreach (System.IO.FileInfo valOutPut in outputfirDir.GetFiles())
                                                {
                                                    if (!valOutPut.Name.Contains(".csv") || lstFinalFile.Contains(valOutPut.Name))
                                                    { continue; }
                                                    formulaFiles.Add(valOutPut.FullName);
                                                }

                                                if (formulaFiles != null && formulaFiles.Count > 0)
                                                {
                                                    lstXbrlErrors = FormulaError.ReturnErrorsFromCSV(formulaFiles, path, GenDataInstance._insd);
                                                    lstFormulaErrors = FormulaError.GetFormulaErrors(formulaFiles);
                                                }
                                                else
                                                {
                                                    MsgBox.Show("Technical issue occured in XBRL Validator.Please try again or Contact helpdesk", MessageBoxIcon.Error);
                                                    return;
                                                }

                                            }
                                            else
                                            {
                                                System.Windows.Forms.MessageBox.Show("Validator not found!");
                                                return;
                                            }
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        // A failure while running the validator is logged and
                                        // passed on to the outer catch, so no error window is
                                        // shown for that run.
                                        ApplicationLog.WriteLog(ex);
                                        throw ex;
                                    }
                                    try
                                    {
                                        if (_prog != null)
                                        {
                                           _prog.SetActionName(MessageResource.ValidatingXbrlFileForCustomBusinessRule, true);//Validating XBRL file for custom business rules
                                           _prog.ReportProgress(91, 99, 90);
                                            if (_prog._bgWorker.CancellationPending)
                                            {
                                                return;
                                            }
                                        }

                                        ApplicationLog.WriteTimeLog("Processing Validator output starts " + DateTime.Now.ToString());
                                        BusinessRulesExec brule = new BusinessRulesExec();

                                        // The custom business rules return XML text. It is checked
                                        // by parsing, saved as BusinessOutput.xml, and read back
                                        // into BusinessError objects. Failures in this step are
                                        // only logged, so the validator results are still shown.
                                        StringBuilder ccErrors = brule.ValidateCustomBusinessRules(GenDataInstance._insd,noteFile);

                                        //convert business rule validation error into business error object
                                        if (Convert.ToString(ccErrors) != null && Convert.ToString(ccErrors) != string.Empty)
                                        {
                                            MemoryStream fsbs = new MemoryStream();
                                            byte[] infobs = new UTF8Encoding(true).GetBytes(ccErrors.ToString());
                                            fsbs.Write(infobs, 0, infobs.Length);
                                            fsbs.Seek(0, SeekOrigin.Begin);
                                            XDocument docbs = XDocument.Load(new XmlTextReader(fsbs));
                                            fsbs.Close();
                                            fsbs.Dispose();
                                            docbs.Save(dInfo.FullName + "\\BusinessOutput.xml");
                                            BusinessError objBusiness = new BusinessError();
                                            lstBusinessErrors = objBusiness.GetBusinessError(dInfo.FullName + "\\BusinessOutput.xml"); 
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        ApplicationLog.WriteLog(ex);
                                    }
                                    //kill validator php running process
                                    CommonData.KillFormulaProcessor();
                                    if (_prog != null)
                                    {
                                        if (_prog._bgWorker.CancellationPending)
                                        {
                                            return;
                                        }
                                    }
                                    CommonData._WORKBOOK.Application.DisplayAlerts = true;
                                }
                                //combine all errors

                                ValidationWindowHelper vl = new ValidationWindowHelper();
                                // Combines validator, formula and business errors, then appends
                                // the customized rule results passed in from CreateInstance.
                                var lstErrtoDisp = vl.GetCombineErrorsListForDisplay(lstXbrlErrors, lstFormulaErrors, lstBusinessErrors, GenDataInstance._insd,noteFile);
                                if (customizedValidationResults != null && customizedValidationResults.Count > 0)
                                {
                                    lstErrtoDisp.AddRange(customizedValidationResults);
                                }
                                #endregion
                                if (_prog != null)
                                {
                                    if (_prog._bgWorker.CancellationPending)
                                    {
                                        return;
                                    }
                                }
                                #region Display Windows
                                // The window work is done on the progress form's thread when that
                                // form exists. With errors, a validation window opens. With none
                                // in a validate-only run, any open validation window is closed,
                                // with the close-event flag off during the Close call, and
                                // ShowSaveFilePrompt is set.
                                if (_prog != null)
                                {
                                    _prog.Invoke(new Action(() =>
                                    {
                                        if(lstErrtoDisp != null && lstErrtoDisp.Count > 0)
                                        {
                                            NewValidationWindow.IsGenuine = false;
                                            if (this._IsOnlyValidate) { NewValidationWindow.IsFromValidate = true; }
                                            else
                                            { NewValidationWindow.IsFromValidate = false; }
                                            #region Error messages
                                            ApplicationLog.WriteTimeLog("Displaying error message start" + DateTime.Now.ToString());
                                            NewValidationWindow valWindow = new NewValidationWindow(lstErrtoDisp);
                                            CommonData.newvalWindow = valWindow;
                                            valWindow.Show();
                                            valWindow.AttachDetachForm();
                                            valWindow.Activate();
                                            ApplicationLog.WriteTimeLog("Displaying error message end" + DateTime.Now.ToString());
                                            #endregion
                                        }
                                        else// no errors
                                        {
                                            if (this._IsOnlyValidate)
                                            {
                                                //close newvalwindow and show progress window and save document
                                                if(CommonData.newvalWindow!=null)
                                                {
                                                   NewValidationWindow frm =  CommonData.newvalWindow as NewValidationWindow;
                                                    if(frm!=null)
                                                    {
                                                        NewValidationWindow.IsFormCloseEvent = false;
                                                        frm.Close();
                                                        NewValidationWindow.IsFormCloseEvent = true;
                                                    }
                                                }
                                                ShowSaveFilePrompt = true;
                                            }
                                        }
                                    }));
                                }
                                else
                                {
                                    if (lstErrtoDisp != null && lstErrtoDisp.Count > 0)
                                    {
                                        NewValidationWindow.IsGenuine = false;
                                        if (this._IsOnlyValidate) { NewValidationWindow.IsFromValidate = true; }
                                        else
                                        { NewValidationWindow.IsFromValidate = false; }
                                        NewValidationWindow valWindow = new NewValidationWindow(lstErrtoDisp);
                                        CommonData.newvalWindow = valWindow;
                                        valWindow.Show();
                                        valWindow.AttachDetachForm();
                                        valWindow.Activate();
                                    }
                                    else if (this._IsOnlyValidate)
                                    {
                                        NewValidationWindow frm = CommonData.newvalWindow as NewValidationWindow;
                                        if (frm != null)
                                        {
                                            NewValidationWindow.IsFormCloseEvent = false;
                                            frm.Close();
                                            NewValidationWindow.IsFormCloseEvent = true;
                                        }
                                        ShowSaveFilePrompt = true;
                                    }
                                }
                                ApplicationLog.WriteEvent("Processing Validator output ends " + DateTime.Now.ToString());
                                #endregion
                            }
                            #endregion
                            #region No to validate
                            else
                            {
                                // Without validation, an open genuine-error window from an earlier
                                // run is closed, then the instance folder is saved as the
                                // document.
                                if (_prog != null)
                                {
                                    if (_prog._bgWorker.CancellationPending)
                                    {
                                        return;
                                    }
                                }
                                NewValidationWindow frm = CommonData.newvalWindow as NewValidationWindow;
                                if (frm != null)
                                {
                                    if (NewValidationWindow.IsGenuine)
                                    {
                                        NewValidationWindow.IsFormCloseEvent = false;
                                        frm.Close();
                                        NewValidationWindow.IsFormCloseEvent = true;
                                    }
                                }
                                CommonData.SaveInstanceDocument(dInfo.FullName, null);                       
                            }
                            #endregion
                        }
                        #endregion
                    }
                    #endregion
                }
                catch (Exception ex)
                {
                    // Logged here and rethrown, so CreateInstance's catch decides whether to show
                    // a dialog or fill externalException.
                    ApplicationLog.WriteLog(ex);
                    throw ex;
                }
            }
            finally
            {
                // Runs even after an early return; it drops the instance data and makes sure Excel
                // alerts are on again.
                GenDataInstance._insd = null;
                CommonData._WORKBOOK.Application.DisplayAlerts = true;
                CommonData.GcCollect();
            }
        }

        /// <summary>
        /// Builds the extension schema text: the target namespace is bound to pref, and every
        /// prefix from the loaded taxonomy is declared as well. It then adds the appinfo, the
        /// entry-point imports without roles, and the new element declarations. If pref matches a
        /// taxonomy prefix, the root gets two xmlns attributes with that name and parsing the
        /// schema later fails.
        /// </summary>
        private string CreateSchemaString(string newElementsString, string AppInfo, String Ns, string pref)
        {

            StringBuilder strBld = new StringBuilder();

            strBld.Append(@"<?xml version=""1.0"" encoding=""UTF-8""?>");

            strBld.Append(Environment.NewLine);


            strBld.Append(@"<xsd:schema targetNamespace=""" + Ns + @""" elementFormDefault=""qualified"" xmlns:xsd=""http://www.w3.org/2001/XMLSchema"" ");
            strBld.Append(@"xmlns:" + pref + @"=""" + Ns + @""" ");
            TaxonomyManaging txm = new TaxonomyManaging();

            Dictionary<string, string> prefNs = txm.GetAllPrefixNamespaces();
            foreach (string s in prefNs.Keys)
            {
                strBld.Append(@"xmlns:" + s + @"=""" + prefNs[s] + @""" ");
            }

            strBld.Append(@" >");

            strBld.Append(Environment.NewLine);

            strBld.Append(AppInfo);

            strBld.Append(Environment.NewLine);

            List<Import> lstImports = txm.GetImportsForEntryPointWithoutRoles();
            string importString = Import.GetImportString(lstImports);
            strBld.Append(importString);

            strBld.Append(Environment.NewLine);
            strBld.Append(newElementsString);
            strBld.Append(Environment.NewLine);
            strBld.Append("</xsd:schema>");
            string str = strBld.ToString();
            return str;
        }

        /// <summary>
        /// Builds the label linkbase from three sources, each giving a locator, a concept-label arc
        /// and label resources. New elements get one resource per role, with ids label_Name,
        /// label_Name_1, label_Name_2 and so on. Domain elements get a standard label with id
        /// label_Name. Primary elements are labelled by the ELR part of their label role followed
        /// by the name, so one element can have a different label per role.
        /// </summary>
        private string CreateLabelString(List<NewElement> nwEls, List<DomainElement> domEles, List<PrimaryElement> primEles, List<RoleRef> roleFixTyps)
        {

            List<LabelNode> labels = new List<LabelNode>();
            List<LabelArc> arcs = new List<LabelArc>();
            List<Locator> locs = new List<Locator>();

            foreach (NewElement nw in nwEls)
            {
                Locator lo = new Locator();
                lo.Href = nw.ElHref;
                lo.Label = nw.ElName;
                locs.Add(lo);

                LabelArc l = new LabelArc();
                l.ArcRole = "http://www.xbrl.org/2003/arcrole/concept-label";
                l.FromLabel = nw.ElName;
                l.To = "label_" + nw.ElName;
                arcs.Add(l);

                Dictionary<string, string> labDict = null;
                // Only "en" and "ar" select a label set; with any other language labDict stays
                // null and the loop below throws a NullReferenceException.
                if (TaxonomyManaging.language == "en")
                {
                    labDict = nw.Labels;
                }
                else if (TaxonomyManaging.language == "ar")
                {
                    labDict = nw.ArabicLabels;
                }

                int m = 0;
                foreach (string role in labDict.Keys)
                {
                    LabelNode n = new LabelNode();
                    n.Label = l.To;
                    n.Role = role;
                    n.Language = TaxonomyManaging.language;
                    n.Id = l.To + (m == 0 ? "" : ("_" + m));
                    n.LabelValue = labDict[role];
                    m++;
                    labels.Add(n);
                }

            }

            int domCount = domEles.Count;
            for (int i = 0; i < domCount; i++)
            {
                DomainElement dme = domEles[i];
                XsdElement xse = txm.GetElementDetailByHref(dme.DomHref);
                Locator lo = new Locator();
                lo.Href = dme.DomHref;
                lo.Label = xse.Name;
                locs.Add(lo);

                LabelArc l = new LabelArc();
                l.ArcRole = "http://www.xbrl.org/2003/arcrole/concept-label";
                l.FromLabel = xse.Name;
                l.To = "label_" + xse.Name;
                arcs.Add(l);


                LabelNode n = new LabelNode();
                n.Label = l.To;
                n.Role = "http://www.xbrl.org/2003/role/label";
                n.Language = TaxonomyManaging.language;
                n.Id = l.To;
                n.LabelValue = dme.UserLabel;
                labels.Add(n);

            }

            int primCount = primEles.Count;
            for (int i = 0; i < primCount; i++)
            {
                PrimaryElement prem = primEles[i];
                XsdElement xse = txm.GetElementDetailByHref(prem.ElHref);
                Locator lo = new Locator();
                lo.Href = prem.ElHref;
                lo.Label = xse.Name;
                locs.Add(lo);

                LabelArc l = new LabelArc();
                l.ArcRole = "http://www.xbrl.org/2003/arcrole/concept-label";
                l.FromLabel = xse.Name;

                string elrNo = prem.LabelRole.ElrPart();
                l.To = elrNo + "_" + xse.Name;
                arcs.Add(l);


                LabelNode n = new LabelNode();
                n.Label = l.To;
                n.Role = prem.LabelRole;
                n.Language = TaxonomyManaging.language;
                n.Id = l.To;
                n.LabelValue = prem.UserLabel;
                labels.Add(n);

            }

            string labelLinkbaseString = LabelLinkbase.GetLabelLinkbaseString(locs, arcs, labels, roleFixTyps);

            return labelLinkbaseString;
        }

        /// <summary>
        /// Flattens an arc tree depth first: each node's children are added before recursing into
        /// them. For A with children B and C, where B has child D, the list gets B, C, D.
        /// </summary>
        private void RemoveHierarchy(DefinitionLink Main, DefinitionArc pls)
        {
            Main.DefArcs.AddRange(pls.Children);
            foreach (DefinitionArc child in pls.Children)
            {
                RemoveHierarchy(Main, child);
            }
        }

        /// <summary>
        /// Hands the open workbook, the AGM-or-review selector and the target path to
        /// ActionReportGenerator to produce a copy for the instance.
        /// </summary>
        private void GenerateReviewAgmCopyForInstance(string filePath, int agmOrReview)
        {
            ActionReportGenerator gen = new ActionReportGenerator();
            gen.GetWorkBook(CommonData._WORKBOOK, agmOrReview, true, filePath);
        }

        /// <summary>
        /// Works out where the entry schema and the schemas it imports sit relative to the instance
        /// folder and stores the results in TaxonomyLoading.SchemaNameRelPaths. For folder C:\out\
        /// and entry C:\out\tax\entry\e.xsd, _difPath becomes "tax/entry/" because the file name
        /// and empty segments are dropped. If the entry path is not under the folder, Replace
        /// changes nothing and the whole directory path is kept.
        /// </summary>
        public void SetSchemaPathsForInstance()
        {
            TaxonomyLoading.SchemaNameRelPaths = new Dictionary<string, string>();
            string instanceFileFolder = CommonData.InstancePathForExtension;
            string schFileName = TaxonomyManaging._DTS.EntryPath;
            _difPath = "";
            _difPath = schFileName.Replace(instanceFileFolder, "");
            _difPath = _difPath.Replace("\\", "/");
            string[] arrPath = _difPath.Split('/');
            _difPath = "";
            for (int i = 0; i < arrPath.Length - 1; i++)
            {
                if (arrPath[i].Length > 0)
                {
                    _difPath += arrPath[i] + "/";
                }
            }

            // An entry point loaded over http gets no relative paths, so the map stays empty and
            // hrefs are left as they are.
            if (!schFileName.StartsWith("http"))
            {
                string strEntrySchema = Path.GetFileName(schFileName);
                foreach (XsdSchema sch in TaxonomyManaging._DTS.XsdSchemas)
                {
                    if (sch.FileName == strEntrySchema)
                    {
                        if (!TaxonomyLoading.SchemaNameRelPaths.ContainsKey(strEntrySchema))
                            TaxonomyLoading.SchemaNameRelPaths.Add(strEntrySchema, _difPath + strEntrySchema);
                        Uri entFile = null;
                        // Joins the instance folder with the relative entry path to get the entry
                        // schema's folder, which is where its relative imports are resolved from.
                        Uri.TryCreate(new Uri(instanceFileFolder), _difPath + strEntrySchema, out entFile);
                        //make path readable for windows explorer.             
                        string folderName = entFile.LocalPath.Replace("%20", " ");
                        folderName = Path.GetDirectoryName(folderName) + "\\";
                        foreach (Import imp in sch.Imports)
                        {
                            SetRelatedPath(imp, instanceFileFolder, folderName);
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// For a local import, finds the schema with the same target namespace (the first match),
        /// records its path relative to the instance folder unless that file name already has one,
        /// and then recurses into its imports from its own folder. For xsdFolder C:\out\inst\ and a
        /// resolved C:\out\tax\core.xsd, the common prefix is C:\out\, one segment is left over,
        /// and the path becomes "../tax/core.xsd".
        /// </summary>
        private void SetRelatedPath(Import imp, string xsdFolder, string relFolder)
        {
            if (!imp.ImpSchLoc.StartsWith("http"))
            {
                foreach (XsdSchema sch in TaxonomyManaging._DTS.XsdSchemas)
                {
                    if (imp.ImpNs == sch.TargetNamespace)
                    {
                        // An empty folder falls back to placing the import next to _difPath one
                        // level up and then derives the folder from that.
                        if (relFolder == "")
                        {
                            if (!TaxonomyLoading.SchemaNameRelPaths.ContainsKey(sch.FileName))
                            {
                                TaxonomyLoading.SchemaNameRelPaths.Add(sch.FileName, ".." + _difPath + imp.ImpSchLoc);
                            }
                            string sch1 = ".." + _difPath + imp.ImpSchLoc.Replace('/', '\\');
                            Uri file = null;
                            Uri.TryCreate(new Uri(xsdFolder), sch1, out file);
                            relFolder = file.LocalPath;
                            relFolder = Path.GetDirectoryName(relFolder) + "\\";
                        }
                        else
                        {
                            string newFile = imp.ImpSchLoc.Replace('/', '\\');
                            Uri file1 = null;
                            Uri.TryCreate(new Uri(relFolder), newFile, out file1);
                            string newPath = file1.LocalPath.Replace("%20", " ");
                            string[] paths = xsdFolder.Split('\\');
                            int count = 0;
                            string correctPath = "";
                            // Finds the longest leading set of xsdFolder segments that newPath
                            // starts with; when a segment fails, it is taken off correctPath and
                            // count stops there.
                            for (count = 0; count < paths.Length - 1; count++)
                            {
                                correctPath += paths[count] + "\\";
                                if (!newPath.StartsWith(correctPath))
                                {
                                    correctPath = correctPath.Substring(0, (correctPath.Length - (paths[count] + "\\").Length));
                                    break;
                                }
                            }
                            string retPath = "";
                            // One "..\" is added for each segment of xsdFolder left after the
                            // common prefix; if every segment matched, none are added.
                            for (; count < paths.Length - 1; count++)
                            {
                                retPath += @"..\";
                            }
                            retPath += newPath.Replace(correctPath, "");
                            retPath = retPath.Replace('\\', '/');
                            if (!TaxonomyLoading.SchemaNameRelPaths.ContainsKey(sch.FileName))
                            {
                                TaxonomyLoading.SchemaNameRelPaths.Add(sch.FileName, retPath);
                            }
                            // Nested imports are resolved from this schema's own folder.
                            relFolder = Path.GetDirectoryName(newPath) + "\\";
                        }
                        foreach (Import i in sch.Imports)
                        {
                            SetRelatedPath(i, xsdFolder, relFolder);
                        }
                        break;
                    }
                }
            }

        }
    }
}
