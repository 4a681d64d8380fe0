/*
 * Loads sheet-level validation rules for one entry point from an XML file in the common directory,
 * applies them to table layouts in the open Excel workbook, and collects failures as
 * ErrorsToDisplay entries. ReadCustomizedValidationDetails has to run first because it fills the
 * static rule list that DoCustomizedBusinessRuleValidation walks sheet by sheet. For each layout,
 * cells are first type-checked through ColumnsDetails and dropdown cells get their lock call. Only
 * if no XBRL Error has been recorded are the configured parent/child rules applied row by row,
 * after which column E reference numbers are cross-checked against values from SheetCustomization.
 * Private helpers either merge failures into an existing entry by id or add a new entry, while
 * DoCustomizedDataValidation repeats only the locking pass for one layout.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.IO;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using System.Xml;
using System.Xml.Linq;
using iFile.iFileCustom.Utility;
using TaxonomyLoader;

namespace iFile.iFileCore.Classes
{
    /// <summary>
    /// Keeps the entry point name and the error list of the last business-rule run per instance,
    /// while the loaded rules are static and shared by every instance.
    /// </summary>
    class CustomizedValidation
    {
       
        #region Global Declaration
        /// <summary>
        /// Rules for the current entry point, replaced as a whole by each
        /// ReadCustomizedValidationDetails call; being static, a read through any instance changes
        /// what every instance validates.
        /// </summary>
        public static List<ARValidation> _ARCustomizedValidation = new List<ARValidation>();
        /// <summary>
        /// Error id used for invalid-data and unmatched-reference errors; once an entry with this
        /// id exists, rule checks and cross-checks are skipped for every later validation in the
        /// same run.
        /// </summary>
        public static string xbrlError = "XBRL Error";
        string _entryPointName;
        /// <summary>
        /// Errors of one DoCustomizedBusinessRuleValidation call, reset at its start and filled by
        /// the get...ErrorDetails helpers.
        /// </summary>
        List<ErrorsToDisplay> _errsToDisp = new List<ErrorsToDisplay>();


        /// <summary>
        /// The name is compared with each Package's EntryPointName attribute to pick the rules to
        /// load.
        /// </summary>
        public CustomizedValidation(string EntryPointName)
        {
            
            _entryPointName = EntryPointName;
        }


        /// <summary>
        /// Builds one ARValidation per Validation element of the matching Package, each holding its
        /// Rule list with Parent conditions and Child checks.
        /// </summary>
        public void ReadCustomizedValidationDetails()
        {
            try
            {
                // The list is emptied before reading, so a missing file or an unmatched entry
                // point leaves no rules and the business-rule run then returns null.
                _ARCustomizedValidation = new List<ARValidation>();
                var sCustomizedValidationXMLPath = FilingInformation.Constant.CommonDir + "CustomizedValidation.xml";
                if (File.Exists(sCustomizedValidationXMLPath))
                {
                    var xv = XDocument.Load(sCustomizedValidationXMLPath);


                    foreach (var Package in xv.Root.Elements("Package"))
                    {

                        // EntryPointName is read without a null check, so a Package lacking it
                        // throws; the catch logs it and keeps only the validations already added.
                        var sEntryPointName = Package.Attribute("EntryPointName").Value;

                        if (_entryPointName == sEntryPointName)
                        {
                            foreach (var sheets in Package.Elements("Validation"))
                            {
                                var oARValidation = new ARValidation();
                                // sheetName and LayoutName are required, ChildLayout is optional;
                                // the reference cross-check later runs only for validations whose
                                // ChildLayout is empty.
                                oARValidation.SheetName = sheets.Attribute("sheetName").Value;
                                oARValidation.LayoutName = sheets.Attribute("LayoutName").Value;
                                if (sheets.Attribute("ChildLayout") != null)
                                {
                                    oARValidation.ChildLayout = sheets.Attribute("ChildLayout").Value;
                                }

                                foreach (var rule in sheets.Elements("Rule"))
                                {
                                    var oRule = new Rule();
                                    // RuleId, RuleType, EnglishMessage, MalayMessage and Type are
                                    // all read unguarded, so each must be present on every Rule.
                                    oRule.RuleId = rule.Attribute("RuleId").Value;
                                    oRule.RuleType = rule.Attribute("RuleType").Value;
                                    oRule.EnglishMessage = rule.Attribute("EnglishMessage").Value;
                                    oRule.MalayMessage = rule.Attribute("MalayMessage").Value;
                                    oRule.ValidationType = rule.Attribute("Type").Value;

                                    foreach (var child in rule.Elements("Parent"))
                                    {


                                        var oParent = new Parent();
                                        oParent.ParentCol = child.Attribute("ParentCol").Value;
                                        // A Parent without ParentValue is not added at all and so
                                        // sets no condition; ParentValue is split on '|', e.g.
                                        // "A|B" gives ["A","B"], and a "*" entry later accepts any
                                        // non-blank value.
                                        if (child.Attribute("ParentValue") != null)
                                        {
                                            oParent.ParentValues =
                                                child.Attribute("ParentValue").Value.ToString().Split('|').ToList();
                                            oRule.Parents.Add(oParent);
                                        }
                                    }

                                    foreach (var child in rule.Elements("Child"))
                                    {

                                        var ochildItem = new ChildLinkItem();
                                        ochildItem.ColNo = child.Attribute("Col").Value;
                                        // Pattern, LessThan and MaxLength are each optional; at
                                        // check time only the first one set, in the order
                                        // LessThan, MaxLength, Pattern, is applied.
                                        if (child.Attribute("Pattern") != null)
                                        {
                                            ochildItem.pattern = child.Attribute("Pattern").Value;
                                        }

                                        if (child.Attribute("LessThan") != null)
                                        {
                                            ochildItem.LessThan = child.Attribute("LessThan").Value;
                                        }

                                        if (child.Attribute("MaxLength") != null)
                                        {
                                            ochildItem.MaxLenght = child.Attribute("MaxLength").Value;
                                        }

                                        if (child.Attribute("Value") != null)
                                        {
                                            // Allowed values are split on '|' like parent values
                                            // and are used only when the child has no Pattern,
                                            // LessThan or MaxLength.
                                            ochildItem.Values = child.Attribute("Value").Value.ToString().Split('|').ToList();
                                        }

                                        oRule.Childs.Add(ochildItem);
                                    }

                                    oARValidation.lstRule.Add(oRule);
                                }

                                // A validation is added only after all its rules parsed, so an
                                // exception part-way through drops the one being built.
                                _ARCustomizedValidation.Add(oARValidation);

                            }


                        }
                    }
                }
            }
            catch (Exception ex)
            {

                // Read failures are logged and not rethrown; callers just see whatever rules were
                // loaded before the failure.
                ApplicationLog.WriteLog(ex);

            }
        }


        /// <summary>
        /// Returns the collected errors, or null both when no rules are loaded and when nothing
        /// failed. Each validation runs up to three stages on its sheet: type checks with dropdown
        /// locking, configured rules, then the reference cross-check; exceptions are logged and
        /// rethrown.
        /// </summary>
        public List<ErrorsToDisplay> DoCustomizedBusinessRuleValidation()
        {
            string sSheetName = string.Empty;
            try
            {
                #region Initialize Variable
                TaxonomyManaging oTaxonomyMngt = new TaxonomyManaging();
                _errsToDisp = new List<ErrorsToDisplay>();
                Dictionary<long, string> dicOfReferenceNoFromChildTable;
                var DicOfReferenceNoFromChildTable = new Dictionary<long, string>();
                #endregion

                // With no rules there is nothing to check; null here is the same result as a run
                // without errors.
                if (_ARCustomizedValidation.Count == 0)
                {
                    return null;
                }



                dicOfReferenceNoFromChildTable = new Dictionary<long, string>();
                var datas = string.Empty;


                // Sheet details are kept across iterations and reloaded only when the sheet name
                // changes, so consecutive validations of one sheet share a GetSheetDetails result.
                SheetDetails oSDet = null;
                foreach (var ARValidation in _ARCustomizedValidation)
                {
                    #region Initialize Variable

                    var sLayoutName = ARValidation.LayoutName;
                    var sSheetToValidate = ARValidation.SheetName;
                    SheetEditorBL oSediotrBl = new SheetEditorBL();
                    bool bIsChildLookUpApplicable = false;
                    // Collected reference numbers are per validation, so each cross-check compares
                    // only the current sheet's rows.
                    DicOfReferenceNoFromChildTable.Clear();
                    // Hidden sheets are skipped before they are selected or unlocked.
                    Microsoft.Office.Interop.Excel.Worksheet ws = CommonData._WORKBOOK.Sheets[sSheetToValidate] as Microsoft.Office.Interop.Excel.Worksheet;
                    if(ws.Visible != XlSheetVisibility.xlSheetVisible)
                    {
                        continue;
                    }
                    ws.Select();
                    #endregion

                    sSheetName = sSheetToValidate;
                    // Sheets are unlocked before cells are read and locks are set; LockAllSheets
                    // at the end of the iteration and in finally locks them again.
                    Startup.UnlockAllSheets(sSheetName);
                    if (oSDet == null || oSDet.SheetName != sSheetToValidate)
                        oSDet = oSediotrBl.GetSheetDetails(sSheetToValidate, true, true);
                    if (oSDet == null)
                        continue;
                    LayoutDetails ld = oSDet.Layouts.Find(p => p.LayoutName == sLayoutName);
                    // A layout name that is not on the sheet skips the validation without any
                    // error.
                    if (ld == null) continue;
                    #region Child LookUp

                    // A set ChildLayout only stores its name in datas; an empty one turns on the
                    // column E cross-check after the rules.
                    if (!string.IsNullOrEmpty(ARValidation.ChildLayout))
                    {
                        datas = ARValidation.ChildLayout;
                    }
                    else
                    {
                        bIsChildLookUpApplicable = true;
                    }
                    #endregion
                    Dictionary<string, ColumnsDetails> dicOfPrimEls = new Dictionary<string, ColumnsDetails>();
                    // Columns are walked by their Asc codes, e.g. StartCol E and EndCol H give
                    // widthCol 4, and StartRow 10 with EndRow 29 gives height 20.
                    int startColInAscii = ld.TablePlaceholder.StartCol.Asc();
                    int endColInAscii = ld.TablePlaceholder.EndCol.Asc();
                    int widthCol = endColInAscii - startColInAscii + 1;
                    int height = ld.TablePlaceholder.EndRow - ld.TablePlaceholder.StartRow + 1;
                    var sDColStr = "D";

                    // One bulk read from column D of StartRow to EndCol of EndRow; the indexes
                    // used on it are 1-based, so a cell maps to (row − StartRow + 1, column code −
                    // code of D + 1), e.g. F12 with StartRow 10 is (3, 3).
                    Array datasList = CommonData.ReadAllValues(ws.Range[sDColStr + ld.TablePlaceholder.StartRow, ld.TablePlaceholder.EndCol + ld.TablePlaceholder.EndRow]);
                    for (int intCounterOfCol = 0; intCounterOfCol < widthCol; intCounterOfCol++)
                    {
                        var intAscii = intCounterOfCol + startColInAscii;
                        var strCol = intAscii.Chr();
                        for (int intCounterOfRow = 0; intCounterOfRow < height; intCounterOfRow++)
                        {
                            var intActualRowNumber = intCounterOfRow + ld.TablePlaceholder.StartRow;

                            Microsoft.Office.Interop.Excel.Range raw = ws.Range[strCol + intActualRowNumber] as Range;
                            // Cells inside a remaining-shareholder block, and the last table row
                            // of a section E_ii layout, take no part in type checks or locking.
                            if (CheckPrimaryElement.isRemainingShareHolderBlock(raw, ld))
                                continue;

                            if (CommonData.isARSectionE_ii(ld) && intCounterOfRow == (height - 1))
                                continue;

                            #region Add Primary Element in dictinary only when there is value
                            ColumnsDetails objCol = new ColumnsDetails();
                            // Column details are built once per column and cached; the rule pass
                            // below reuses and extends the same cache.
                            if (!dicOfPrimEls.ContainsKey(strCol))
                            {
                                dicOfPrimEls.Add(strCol, objCol.getColumnsDetails(strCol, ld, ref ws));
                            }
                            PrimaryElement objPrim = new PrimaryElement();
                            objPrim = dicOfPrimEls[strCol].primDetails;
                            
                            // Convert.ToString returns an empty string for a null cell, so blank
                            // cells go to the else branch.
                            string sValueInSheet = Convert.ToString(datasList.GetValue((intActualRowNumber - ld.TablePlaceholder.StartRow + 1), strCol.Asc() - sDColStr.Asc() + 1))?.Trim();
                            if (!string.IsNullOrEmpty(sValueInSheet))
                            {
                                var strParentValueInSheet = string.Empty;
                                if (dicOfPrimEls[strCol].isDependentDropdown)
                                {
                                    // This parent lookup offsets from D, as the other reads do.
                                    strParentValueInSheet = Convert.ToString(datasList.GetValue((intActualRowNumber - ld.TablePlaceholder.StartRow + 1), dicOfPrimEls[strCol].ParentCol.Asc() - sDColStr.Asc() + 1))?.Trim();
                                }
                                // A value failing its column type check adds a cell link under the
                                // shared XBRL Error entry, which then blocks the rule pass for
                                // this and every later validation.
                                if (!objCol.validateColumnsValue(dicOfPrimEls[strCol], strCol, intActualRowNumber, sValueInSheet, ld, ref ws, strParentValueInSheet))
                                {
                                    //show invalid data message if not already shown for that primary element 
                                    getInvalidDataErrorDetails(ref ws, dicOfPrimEls[strCol].primDetails, strCol, intActualRowNumber, sValueInSheet);

                                }
                                else
                                {
                                    #region For shareholder number preparation
                                    // A valid dropdown value gets SetDropdownCellLock with false,
                                    // except on the last row of a section E_ii table.
                                    if (dicOfPrimEls[strCol].typeOfCell.ToLower() == "dropdown")
                                    {

                                        // Locking value generated cell in section j(ii)
                                        if (!(CommonData.isARSectionE_ii(ld) && ld.TablePlaceholder.EndRow == intActualRowNumber))
                                            DropdownCustomizations.SetDropdownCellLock(ld, strCol, intActualRowNumber, ws, false);
                                    }
                                    #endregion
                                }
                            }
                            else
                            {
                                #region Auto shareholder number
                                // Blank dropdown cells get the same lock call as valid ones, so
                                // only cells failing the type check are left as they were.
                                if (dicOfPrimEls[strCol].typeOfCell.ToLower() == "dropdown")
                                {
                                   
                                    // Locking value generated cell in section j(ii)
                                    if (!(CommonData.isARSectionE_ii(ld) && ld.TablePlaceholder.EndRow == intActualRowNumber))
                                        DropdownCustomizations.SetDropdownCellLock(ld, strCol, intActualRowNumber, ws, false);

                                }
                                #endregion
                            }


                            #endregion
                        }
                    }

                    // If errors generate in the above step, then validation should not proceed 
                    if (_errsToDisp.Find(p => p.errorId == xbrlError) != null)
                        continue;



                    // False only while the first rule's rows are walked, so column E numbers are
                    // gathered once per validation; with no rules nothing is gathered and every
                    // parent-table number later counts as missing.
                    bool bIsECOWarBlocks = false;
                    #region Apply CV Rules

                    foreach (var oRule in ARValidation.lstRule)
                    {
                        for (int intCounterOfRow = ld.TablePlaceholder.StartRow; intCounterOfRow <= ld.TablePlaceholder.EndRow; intCounterOfRow++)

                        {

                            if (!bIsECOWarBlocks)
                            {
                                var stringValue = Convert.ToString(datasList.GetValue((intCounterOfRow - ld.TablePlaceholder.StartRow + 1), "E".Asc() - sDColStr.Asc() + 1))?.Trim();
                                // IsDomaniNumber accepts the empty string too, which the
                                // IsNullOrEmpty test keeps out of the cross-check set; a number
                                // seen on several rows keeps only its first row.
                                if(IsDomaniNumber(stringValue))
                                {
                                    // When ChildLayout is set, numbers are stored by row instead,
                                    // with a later write for the same row replacing the earlier
                                    // one.
                                    if (!bIsChildLookUpApplicable)

                                        dicOfReferenceNoFromChildTable[intCounterOfRow] = stringValue;


                                    else if (!DicOfReferenceNoFromChildTable.ContainsValue(stringValue) && !string.IsNullOrEmpty(stringValue))
                                        DicOfReferenceNoFromChildTable.Add(intCounterOfRow, stringValue);

                                }
                            }

                            var flag = false;
                            // All parents must match: the first mismatch breaks out and skips the
                            // rule for this row, while a rule without parents applies to every
                            // row.
                            if (oRule.Parents.Count > 0)
                            {
                                foreach (var par in oRule.Parents)
                                {
                                    var parentValue = Convert.ToString(datasList.GetValue((intCounterOfRow - ld.TablePlaceholder.StartRow + 1), par.ParentCol.Asc() - sDColStr.Asc() + 1));
                                    if (parentValue == null)
                                    {
                                        parentValue = "";
                                    }
                                    parentValue = parentValue.Trim();
                                    ColumnsDetails objCol = new ColumnsDetails();
                                    if (!dicOfPrimEls.ContainsKey(par.ParentCol))
                                    {
                                        dicOfPrimEls.Add(par.ParentCol, objCol.getColumnsDetails(par.ParentCol, ld, ref ws));
                                    }
                                    // A parent value matches when listed exactly, or when
                                    // non-blank and "*" is listed; e.g. with ["*"] a blank cell
                                    // fails and "X" passes, with ["","Y"] a blank cell passes.
                                    if (!(parentValue != string.Empty && par.ParentValues.Contains("*")) && (!par.ParentValues.Contains(parentValue)))
                                    {
                                        flag = false;
                                        break;
                                    }
                                    else
                                    {
                                        flag = true;
                                    }
                                }
                            }
                            else
                            {
                                flag = true;
                            }

                            if (flag)
                            {
                                foreach (var ch in oRule.Childs)
                                {
                                    // Only column X children are checked in section E_ii layouts,
                                    // and cells in a remaining-shareholder block are checked only
                                    // under rule SecEi-ar1-98.
                                    Range CurRange = ws.Range[ch.ColNo + intCounterOfRow] as Range;
                                    // exclude GST blank rows in ecomWar Table
                                    if (CommonData.isARSectionE_ii(ld))
                                        if (ch.ColNo != "X")
                                            continue;

                                    // exclude the Shareholders block which has been created as pre-step
                                    if (CheckPrimaryElement.isRemainingShareHolderBlock(CurRange, ld))
                                        if (oRule.RuleId != "SecEi-ar1-98")
                                            continue;

                                    #region Add Primary Element in dictinary only when there is value
                                    if (!dicOfPrimEls.ContainsKey(ch.ColNo))
                                    {
                                        ColumnsDetails objCol = new ColumnsDetails();
                                        dicOfPrimEls.Add(ch.ColNo, objCol.getColumnsDetails(ch.ColNo, ld, ref ws));
                                    }
                                    PrimaryElement objPrim = new PrimaryElement();
                                    objPrim = dicOfPrimEls[ch.ColNo].primDetails;
                                    // Uses the same D-based index mapping as the first pass, so
                                    // ColNo has to be a column inside the bulk-read range.
                                    var valueToValidate = Convert.ToString(datasList.GetValue((intCounterOfRow - ld.TablePlaceholder.StartRow + 1), ch.ColNo.Asc() - sDColStr.Asc() + 1))?.Trim();

                                    #endregion
                                    // With no constraint set the value list decides: a non-empty
                                    // list fails any value outside it (a blank too, unless "" is
                                    // listed), and an empty list fails only a blank cell.
                                    if (string.IsNullOrEmpty(ch.pattern) && string.IsNullOrEmpty(ch.LessThan) && string.IsNullOrEmpty(ch.MaxLenght))
                                    {
                                        if (string.IsNullOrEmpty(valueToValidate)) valueToValidate = string.Empty;
                                        if (ch.Values.Count > 0 && !ch.Values.Contains(valueToValidate))
                                            getOrUpdateErrorDetails(oRule, ch, ref ws, intCounterOfRow, objPrim, valueToValidate);
                                        else if (ch.Values.Count == 0 && valueToValidate == string.Empty)
                                            getOrUpdateErrorDetails(oRule, ch, ref ws, intCounterOfRow, objPrim, valueToValidate);
                                    }
                                    else
                                    {
                                        // Only one constraint runs per child, so a LessThan hides
                                        // any MaxLength or Pattern on the same Child element.
                                        if (!string.IsNullOrEmpty(ch.LessThan))
                                        {
                                            if (string.IsNullOrEmpty(valueToValidate))
                                                getOrUpdateErrorDetails(oRule, ch, ref ws, intCounterOfRow, objPrim, valueToValidate);
                                            else
                                            {
                                                // The limit is exclusive: LessThan "100" fails 100
                                                // and passes 99; text that Convert.ToUInt64 can't
                                                // parse throws and ends the whole run through the
                                                // outer catch.
                                                ulong data = Convert.ToUInt64(ch.LessThan);
                                                ulong cellValue = Convert.ToUInt64(valueToValidate);
                                                if (cellValue >= data)
                                                    getOrUpdateErrorDetails(oRule, ch, ref ws, intCounterOfRow, objPrim, valueToValidate);
                                            }
                                        }
                                        else if (!string.IsNullOrEmpty(ch.MaxLenght))

                                        {
                                            // Length is taken of the trimmed text, so a blank cell
                                            // has length 0 and passes any non-negative limit.
                                            int iMaxLength = Convert.ToInt32(ch.MaxLenght);
                                            int iValueLength = valueToValidate.Length;
                                            if (iValueLength > iMaxLength)
                                                getOrUpdateErrorDetails(oRule, ch, ref ws, intCounterOfRow, objPrim, valueToValidate);
                                        }
                                        else if (!string.IsNullOrEmpty(ch.pattern))
                                        {
                                            // A blank cell fails a Pattern check; Regex.IsMatch
                                            // finds a match anywhere in the text unless the
                                            // pattern is anchored, e.g. \d{3} accepts "a1234".
                                            if (string.IsNullOrEmpty(valueToValidate))
                                                getOrUpdateErrorDetails(oRule, ch, ref ws, intCounterOfRow, objPrim, valueToValidate);
                                            else if (!Regex.IsMatch(valueToValidate, ch.pattern))
                                                getOrUpdateErrorDetails(oRule, ch, ref ws, intCounterOfRow, objPrim, valueToValidate);
                                        }
                                    }
                                }
                            }
                            
                        }

                        bIsECOWarBlocks = true;




                    }

                    #endregion



                    // Cross-checks this sheet's collected column E numbers against the numbers
                    // SheetCustomization reports for the layout, reporting misses in both
                    // directions.
                    if (bIsChildLookUpApplicable)
                    {
                        #region Validate Childform Parent Entity values with Manual input entity

                        {
                            // cross check of reference numbers
                            if (_errsToDisp.Find(p => p.errorId == xbrlError) != null)
                                continue;
                            List<int> exceRows = new List<int>();
                            var DicOfReferenceNoFromParentTable2 = new Dictionary<long, string>();
                            // GetChildColumnValues returns column E texts and fills exceRows with
                            // their row numbers at the same indexes, which pairs each text with
                            // its row below.
                            var referenceNumbersFromParent2 = SheetCustomization.GetChildColumnValues(ws.Name, ARValidation.LayoutName, "E", ref exceRows);

                            for (int index = 0; index < referenceNumbersFromParent2.Count; index++)
                            {
                                // Entries starting with "remaining shareholders:e" in any case are
                                // left out; others keep the part before the first colon, e.g.
                                // "12:abc" gives "12".
                                if (referenceNumbersFromParent2[index].ToLower().StartsWith("remaining shareholders:e"))
                                {
                                    continue;
                                }

                                var val = referenceNumbersFromParent2[index].Split(':')[0];

                                DicOfReferenceNoFromParentTable2.Add(exceRows[index], val);
                            }

                            if (referenceNumbersFromParent2.Count > 0)
                            {
                                // Parent-table numbers absent from the collected set become a
                                // Warning; e.g. parent {20:"12",21:"45"} against collected
                                // {15:"12",16:"30"} reports row 21 with "45".
                                var sValuesNotFound = DicOfReferenceNoFromParentTable2.Where(p => !DicOfReferenceNoFromChildTable.ContainsValue(p.Value)).ToDictionary(p => p.Key, p => p.Value);

                                if (sValuesNotFound.Count > 0)
                                {
                                    var TopPrimaryRow = ld.GetTopPrimaryRow();

                                    var prel = new PrimaryElement();



                                    // prel is filled from the element text in column E of the
                                    // layout's top primary row before being passed on.
                                    var firstprimElement = ws.Range["E" + TopPrimaryRow].Value2;

                                    if (firstprimElement != null)
                                    {
                                        prel.SetElHrfLabRol(Convert.ToString(firstprimElement));
                                    }

                                    getIntertableErrorDetails(ref ws, prel, sValuesNotFound);
                                }



                                // The reverse direction becomes an XBRL Error; in the example
                                // above, row 16 with "30" is reported.
                                var valuesNotFoundInChild = DicOfReferenceNoFromChildTable.Where(p => !DicOfReferenceNoFromParentTable2.ContainsValue(p.Value)).ToDictionary(p => p.Key, p => p.Value);

                                if (valuesNotFoundInChild.Count > 0)
                                {
                                    var TopPrimaryRow2 = ld.GetTopPrimaryRow();

                                    var prel2 = new PrimaryElement();



                                    var firstprimElement2 = ws.Range["E" + TopPrimaryRow2].Value2;

                                    if (firstprimElement2 != null)
                                    {
                                        prel2.SetElHrfLabRol(Convert.ToString(firstprimElement2));
                                    }

                                    getIntertableErrorDetails2(ref ws, prel2, valuesNotFoundInChild);
                                }
                            }

                        }
                        #endregion

                        datas = string.Empty;
                    }

                    // Locks the sheets again after this validation; the continue statements above
                    // leave this call to the finally block.
                    Startup.LockAllSheets(sSheetName);
                }

                // An empty error list falls through to the final return null.
                if (_errsToDisp.Count > 0)
                {
                    return _errsToDisp;
                }

            }
            catch (Exception ex)
            {
                ApplicationLog.WriteLog(ex);
                // Failures are logged and rethrown, and the finally block still locks the sheet
                // name last set.
                throw ex;
            }
            finally
            {
                Startup.LockAllSheets(sSheetName);
             
                GC.Collect();
            }
            return null;

        }

        /// <summary>
        /// Repeats only the first pass for one layout, caching column details and setting dropdown
        /// locks, with no type check and no error collection, so it returns null unless it throws.
        /// </summary>
        public List<ErrorsToDisplay> DoCustomizedDataValidation(LayoutDetails lyt, ref Worksheet actWs)
        {
            try
            {
                #region Initialize Variable

                Dictionary<string, ColumnsDetails> dicOfPrimEls = new Dictionary<string, ColumnsDetails>();
                int startColInAscii = lyt.TablePlaceholder.StartCol.Asc();
                int endColInAscii = lyt.TablePlaceholder.EndCol.Asc();
                int widthCol = endColInAscii - startColInAscii + 1;
                int height = lyt.TablePlaceholder.EndRow - lyt.TablePlaceholder.StartRow + 1;
                var sDColStr = "D";

                // Same bulk read and 1-based D-based indexing as in
                // DoCustomizedBusinessRuleValidation.
                Array datasList = CommonData.ReadAllValues(actWs.Range[sDColStr + lyt.TablePlaceholder.StartRow, lyt.TablePlaceholder.EndCol + lyt.TablePlaceholder.EndRow]);

                for (int intCounterOfCol = 0; intCounterOfCol < widthCol; intCounterOfCol++)
                {
                    var intAscii = intCounterOfCol + startColInAscii;
                    var strCol = intAscii.Chr();
                    for (int intCounterOfRow = 0; intCounterOfRow < height; intCounterOfRow++)
                    {
                        var intActualRowNumber = intCounterOfRow + lyt.TablePlaceholder.StartRow;

                        Microsoft.Office.Interop.Excel.Range raw = actWs.Range[strCol + intActualRowNumber] as Range;
                        if (CheckPrimaryElement.isRemainingShareHolderBlock(raw, lyt))
                            continue;

                        // The last row of a section E_ii table is left untouched, matching the
                        // business-rule pass.
                        if (CommonData.isARSectionE_ii(lyt) && intCounterOfRow == (height - 1))
                            continue;

                        #region Add Primary Element in dictinary only when there is value

                        if (!dicOfPrimEls.ContainsKey(strCol))
                        {
                            ColumnsDetails objCol = new ColumnsDetails();
                            dicOfPrimEls.Add(strCol, objCol.getColumnsDetails(strCol, lyt, ref actWs));
                        }
                        PrimaryElement objPrim = new PrimaryElement();
                        objPrim = dicOfPrimEls[strCol].primDetails;
                        
                        string sValueInSheet = Convert.ToString(datasList.GetValue((intActualRowNumber - lyt.TablePlaceholder.StartRow + 1), strCol.Asc() - sDColStr.Asc() + 1))?.Trim();
                        if (!string.IsNullOrEmpty(sValueInSheet))
                        {
                            var strParentValueInSheet = string.Empty;
                            if (dicOfPrimEls[strCol].isDependentDropdown)
                            {
                               strParentValueInSheet = Convert.ToString(datasList.GetValue((intActualRowNumber - lyt.TablePlaceholder.StartRow + 1), dicOfPrimEls[strCol].ParentCol.Asc() - lyt.StartCol.Asc() + 1))?.Trim();
                            }
                          
                            #region For shareholder number preparation
                            // Filled and blank dropdown cells get the same lock call, so the value
                            // read above only chooses the branch.
                            if (dicOfPrimEls[strCol].typeOfCell.ToLower() == "dropdown")
                            {
                              

                                // Locking value generated cell in section j(ii)
                                if (!(CommonData.isARSectionE_ii(lyt) && lyt.TablePlaceholder.EndRow == intActualRowNumber))
                                   DropdownCustomizations.SetDropdownCellLock(lyt, strCol, intActualRowNumber, actWs, false);
                            }
                            #endregion
                        }
                        else
                        {
                            #region For shareholder number preparation
                            if (dicOfPrimEls[strCol].typeOfCell.ToLower() == "dropdown")
                            {

                                
                                // Locking value generated cell in section j(ii)
                                if (!(CommonData.isARSectionE_ii(lyt) && lyt.TablePlaceholder.EndRow == intActualRowNumber))
                                    DropdownCustomizations.SetDropdownCellLock(lyt, strCol, intActualRowNumber, actWs, false);
                            }
                            #endregion
                        }

                        #endregion
                    }
                }

              
                #endregion
            }
            catch (Exception ex)
            {
                ApplicationLog.WriteLog(ex);
                throw ex;
            }
            finally
            {
                GC.Collect();
            }
            return null;


        }

        /// <summary>
        /// For each sheet CommonData marks as subject to customized validation for the current
        /// report name, adds one CSV file name per layout to GenerateInstance.lstFinalFile.
        /// </summary>
        public static void AddCSVFileNameToAddInInstance()
        {
            DirectoryInfo tempInstaceDir = new DirectoryInfo(TempFolderPath.GetTempInstanceFolderPath());
            var layoutEditorBl = new LayoutEditorBL();


            var actSheetName = (CommonData._WORKBOOK.ActiveSheet as Worksheet).Name;
            var sReportName = FilingInformationElementData.GetValue(FilingInfoConstant.ReportNameElement);
            foreach (Worksheet worksheet in CommonData._WORKBOOK.Sheets)
            {
                var sSheetName = worksheet.Name;

                var oSd = new SheetDetails(sSheetName);


                // The applicability check runs on the sheet name and report name before any layout
                // details are loaded.
                if (!CommonData.ISCustomizedValidationApplicable(sSheetName, sReportName)) continue;

                var lstLyt = layoutEditorBl.GetLayoutDetailsFromSheet(worksheet.Name, true);

                LayoutDetails ld = new LayoutDetails();
                foreach (var lyt in lstLyt)
                {
                    var sLyt = lyt.LayoutName;


                    // The name comes from GetARCSVFileName for the layout; only the name with
                    // ".csv", not the temp-folder path, is added to the list.
                    var reportNameAndRepLang = CommonData.GetARCSVFileName(lyt); 


                    var nCsvFileNmae = tempInstaceDir.FullName + "\\" + reportNameAndRepLang + ".csv";


                  

                    GenerateInstance.lstFinalFile.Add(reportNameAndRepLang + ".csv");
                }
            }
        }

        /// <summary>
        /// Returns false for null and true when the trimmed text holds only the characters '0' to
        /// '9', which includes the empty string and whitespace-only text.
        /// </summary>
        private static bool IsDomaniNumber(String stringValue)
        {
            if(stringValue == null)
            {
                return false;
            }
            stringValue = stringValue.Trim();
            foreach (var chr in stringValue)
            {
                if(!(chr >= '0' && chr <= '9'))
                { 
                return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Returns true when the range's interior ColorIndex equals 15.
        /// </summary>
        private static bool isCellBlock(Microsoft.Office.Interop.Excel.Range rng)
        {
            if ((int)rng.Interior.ColorIndex == 15)
            {
                return true;
            }
            else
                return false;
        }
        
        
        /// <summary>
        /// Adds a failing cell to the entry for the rule's RuleId, creating that entry with the
        /// rule's type and both messages on the first failure of the rule.
        /// </summary>
        private void getOrUpdateErrorDetails(Rule ruleObj, ChildLinkItem childObj, ref Microsoft.Office.Interop.Excel.Worksheet actWs, int row, PrimaryElement prel, string valueInsheet)
        {
          
            TaxonomyLoader.TaxonomyManaging oTaxonomyMngt = new TaxonomyLoader.TaxonomyManaging();
            // Entries are grouped by RuleId, so all failing cells of one rule appear as links
            // under one error, with no check for an address already listed.
            var errToDisp = _errsToDisp.FirstOrDefault(p => p.errorId == ruleObj.RuleId);

            if (errToDisp == null)
            {
                errToDisp = new ErrorsToDisplay();
                errToDisp.errorId = ruleObj.RuleId;
                errToDisp.errorType = ruleObj.RuleType;
                errToDisp.errorMesg = ruleObj.EnglishMessage;
                errToDisp.errorMesgar = ruleObj.MalayMessage;
                List<ErrorElementLinks> lstErEleLinks = new List<ErrorElementLinks>();
                var ErrEleLinks = new ErrorElementLinks();
                // Address format is "Sheet:ColRow", e.g. SectionD:F12; the link text is the
                // taxonomy label, with " = value" appended when the cell isn't blank.
                ErrEleLinks.linkelementExcelAddr = actWs.Name + ":" + childObj.ColNo + row;
                ErrEleLinks.linkelementId = prel.ElHref.ElementId();
                ErrEleLinks.linkelementLabel = oTaxonomyMngt.GetLabelValue(prel.ElHref, prel.LabelRole);
                if (!string.IsNullOrEmpty(valueInsheet))
                {
                    ErrEleLinks.linkelementVal = valueInsheet;
                    ErrEleLinks.linkTextToDisp = ErrEleLinks.linkelementLabel + " = " + valueInsheet;
                }
                else
                {
                    ErrEleLinks.linkTextToDisp = ErrEleLinks.linkelementLabel;
                }
                lstErEleLinks.Add(ErrEleLinks);
                errToDisp.lstEleLink = lstErEleLinks;

                _errsToDisp.Add(errToDisp);
            }
            else
            {
                var ErrEleLinks = new ErrorElementLinks();
                ErrEleLinks.linkelementExcelAddr = actWs.Name + ":" + childObj.ColNo + row;
                ErrEleLinks.linkelementId = prel.ElHref.ElementId();
                ErrEleLinks.linkelementLabel = oTaxonomyMngt.GetLabelValue(prel.ElHref, prel.LabelRole);
                if (!string.IsNullOrEmpty(valueInsheet))
                {
                    ErrEleLinks.linkelementVal = valueInsheet;
                    ErrEleLinks.linkTextToDisp = ErrEleLinks.linkelementLabel + " = " + valueInsheet;
                }
                else
                {
                    ErrEleLinks.linkTextToDisp = ErrEleLinks.linkelementLabel;
                }
                errToDisp.lstEleLink.Add(ErrEleLinks);

            }

        }



        /// <summary>
        /// Reports parent-table reference numbers missing from the collected column E numbers as a
        /// Warning, always as a new entry rather than merged with an existing one.
        /// </summary>
        private void getIntertableErrorDetails(ref Microsoft.Office.Interop.Excel.Worksheet actWs, PrimaryElement prel, Dictionary<long, string> valuesNotFound)
        {
            TaxonomyLoader.TaxonomyManaging oTaxonomyMngt = new TaxonomyLoader.TaxonomyManaging();
            var sSheetCodeName = actWs.Name;

            var sReportName = FilingInformationElementData.GetValue(FilingInfoConstant.ReportNameElement);
            string crossVal_id = string.Empty;
            string crossVal_errMsg = string.Empty;
            string crossVal_errMsgMS = string.Empty;

            // Id and messages depend on report name and sheet; any other combination leaves them
            // empty, and the warning is still added with those empty values.
            switch (sReportName)
            {
                case "AR1":


                    if (sSheetCodeName == "SectionE_i")
                    {

                        crossVal_id = "SecEi-Ar1-Mandatory-5A";
                        crossVal_errMsg =
                            "Sub-classification of member among twenty largest members MUST be reported when user select \"Type of shareholder\" as \"Joint Holder\" or when user enter values in \"Type of Trustee\"";
                        crossVal_errMsgMS =
                            "Sub-klasifikasi ahli di kalangan dua puluh ahli terbesar MESTI dilaporkan apabila pengguna memilih \"Jenis pemegang saham\" sebagai \"Pemegang Bersama\" atau apabila pengguna masukkan nilai dalam \"Jenis Pemegang Amanah\"";

                    }
                    else if (sSheetCodeName == "SectionE_ii")
                    {

                        crossVal_id = "SecEii-Ar1-Mandatory-5B";
                        crossVal_errMsg =
                            "Sub-classification of member MUST be reported when user select \"Type of shareholder\" as \"Joint Holder\" or when user enter value in \"Type of Trustee\"";
                        crossVal_errMsgMS =
                            "Sub- klasifikasi ahli MESTI dilaporkan apabila pengguna memilih \"Jenis pemegang saham\" sebagai \"Pemegang Bersama\" atau apabila pengguna masukkan nilai dalam \"Jenis Pemegang Amanah\"";

                    }
                    break;

                case "AR2":


                    if (sSheetCodeName == "SectionD")
                    {
                        crossVal_id = "SecD-Ar2-Mandatory-5A";
                        crossVal_errMsg =
                         "Sub-classification of member MUST be reported when user select \"Type of shareholder\" as \"joint holders\" or \"Body corporate\"";
                        crossVal_errMsgMS =
                            "sub-klasifikasi ahli MESTI dilaporkan apabila pengguna memilih \"Jenis pemegang saham\" sebagai \"pemegang bersama atau \"Badan korporat\"";

                    }

                    break;

                case "AR3":


                    if (sSheetCodeName == "SectionE_i")
                    {
                        crossVal_id = "SecEi-Ar3-Mandatory-5A";
                        crossVal_errMsg =
                         "Sub-classification of member among twenty largest members MUST be reported when user select \"Type of shareholder\" as \"joint holder\" or when user enter value in \"Type of Trustee\"";
                        crossVal_errMsgMS =
                            "Subklasifikasi ahli di kalangan dua puluh ahli terbesar MESTI dilaporkan apabila pengguna memilih \"Jenis pemegang saham\" sebagai \"Pemegang bersama\" atau apabila pengguna masukkan nilai dalam \"Jenis Pemegang Amanah\"";
                    }
                    else if (sSheetCodeName == "SectionE_ii")
                    {
                        crossVal_id = "SecEii-Ar3-Mandatory-5B";
                        crossVal_errMsg =
                         "Sub-classification of member MUST be reported when user select \"Type of shareholder\" as \"Joint holder\" or when user enter value in \"Type of Trustee\"";
                        crossVal_errMsgMS =
                            "Subklasifikasi ahli MESTI dilaporkan apabila pengguna memilih \"Jenis pemegang saham\" sebagai \"Pemegang bersama\" atau apabila pengguna masukkan nilai dalam \"Jenis Pemegang Amanah\"";
                    }

                    break;
            }

            var errToDisp = new ErrorsToDisplay();
            errToDisp.errorId = crossVal_id;

            errToDisp.errorType = "Warning";
            errToDisp.errorMesg = crossVal_errMsg;
            errToDisp.errorMesgar = crossVal_errMsgMS;

            List<ErrorElementLinks> lstErEleLinks = new List<ErrorElementLinks>();


            // Each missing number links to column E of its parent-table row and shows the number
            // itself as the link text.
            foreach (var p in valuesNotFound)
            {
                var ErrEleLinks = new ErrorElementLinks();
                ErrEleLinks.linkelementExcelAddr = actWs.Name + ":E" + p.Key;

                ErrEleLinks.linkTextToDisp = p.Value;

                lstErEleLinks.Add(ErrEleLinks);
            }

            // The entry is added only when at least one link exists.
            if (lstErEleLinks.Count > 0)
            {
                errToDisp.lstEleLink = lstErEleLinks;

                _errsToDisp.Add(errToDisp);
            }


        }


        /// <summary>
        /// Reports collected column E numbers missing from the parent table as an Error with the
        /// XBRL Error id, so later validations in the run skip their rules and cross-checks; it is
        /// always added as a separate entry.
        /// </summary>
        private void getIntertableErrorDetails2(ref Microsoft.Office.Interop.Excel.Worksheet actWs, PrimaryElement prel, Dictionary<long, string> valuesNotFound)
        {
            TaxonomyLoader.TaxonomyManaging oTaxonomyMngt = new TaxonomyLoader.TaxonomyManaging();
            var sSheetCodeName = actWs.Name;

            var sReportName = FilingInformationElementData.GetValue(FilingInfoConstant.ReportNameElement);
            string crossVal_id = string.Empty;
            string crossVal_errMsg = string.Empty;


            crossVal_id = "XBRL Error";
            crossVal_errMsg = "Invalid reference Number";

            var errToDisp = new ErrorsToDisplay();
            errToDisp.errorId = crossVal_id;

            errToDisp.errorType = "Error";
            errToDisp.errorMesg = crossVal_errMsg;

            // The Malay message is looked up from the English text through LngLbl with "ms".
            errToDisp.errorMesgar = LngLbl.Get(errToDisp.errorMesg, "ms");

            List<ErrorElementLinks> lstErEleLinks = new List<ErrorElementLinks>();


            foreach (var p in valuesNotFound)
            {
                var ErrEleLinks = new ErrorElementLinks();
                ErrEleLinks.linkelementExcelAddr = actWs.Name + ":E" + p.Key;

                ErrEleLinks.linkTextToDisp = p.Value;

                lstErEleLinks.Add(ErrEleLinks);
            }

            if (lstErEleLinks.Count > 0)
            {
                errToDisp.lstEleLink = lstErEleLinks;

                _errsToDisp.Add(errToDisp);
            }
        }

        /// <summary>
        /// Records a cell that failed its column type check under one shared XBRL Error entry: the
        /// first call creates the entry, later calls add the cell unless its address is already
        /// linked.
        /// </summary>
        private void getInvalidDataErrorDetails(ref Worksheet actWs, PrimaryElement prel, string col, int rowNo, string valueInSheet)
        {
            TaxonomyLoader.TaxonomyManaging oTaxonomyMngt = new TaxonomyLoader.TaxonomyManaging();

            var sReportName = FilingInformationElementData.GetValue(FilingInfoConstant.ReportNameElement);
            string errID = string.Empty;
            string errMsg = string.Empty;


            errID = xbrlError;
            errMsg = "Data entered must be of valid type. Kindly rectify the data by selecting or entering valid data for the cells as mentioned below.";


            // FirstOrDefault takes the first XBRL Error entry, which can be one added by
            // getIntertableErrorDetails2 for an earlier sheet; new cells then join that entry.
            var errToDisp = _errsToDisp.FirstOrDefault(p => p.errorId == errID);

            if (errToDisp == null)
            {
                errToDisp = new ErrorsToDisplay();
                errToDisp.errorId = errID;

                errToDisp.errorType = "Error";
                errToDisp.errorMesg = errMsg;
                // The Malay message is looked up from the English text through LngLbl with "ms".
                errToDisp.errorMesgar = LngLbl.Get(errToDisp.errorMesg, "ms");
                List<ErrorElementLinks> lstErEleLinks = new List<ErrorElementLinks>();
                var ErrEleLinks = new ErrorElementLinks();
                ErrEleLinks.linkelementExcelAddr = actWs.Name + ":" + col + rowNo;
                ErrEleLinks.linkelementId = prel.ElHref.ElementId();
                ErrEleLinks.linkelementLabel = oTaxonomyMngt.GetLabelValue(prel.ElHref, prel.LabelRole);
                if (!string.IsNullOrEmpty(valueInSheet))
                {
                    ErrEleLinks.linkelementVal = valueInSheet;
                    ErrEleLinks.linkTextToDisp = ErrEleLinks.linkelementLabel + " = " + valueInSheet;
                }
                else
                {
                    ErrEleLinks.linkTextToDisp = ErrEleLinks.linkelementLabel;
                }
                lstErEleLinks.Add(ErrEleLinks);
                errToDisp.lstEleLink = lstErEleLinks;
                _errsToDisp.Add(errToDisp);

            }
            else
            {
                var errorLink = new ErrorElementLinks();
                errorLink.linkelementExcelAddr = actWs.Name + ":" + col + rowNo;
                errorLink.linkelementId = prel.ElHref.ElementId();
                errorLink.linkelementLabel = oTaxonomyMngt.GetLabelValue(prel.ElHref, prel.LabelRole);
                if (!string.IsNullOrEmpty(valueInSheet))
                {
                    errorLink.linkelementVal = valueInSheet;
                    errorLink.linkTextToDisp = errorLink.linkelementLabel + " = " + valueInSheet;
                }
                else
                {
                    errorLink.linkTextToDisp = errorLink.linkelementLabel;
                }

                // Add the cell only if it is not listed yet
                if (errToDisp.lstEleLink.Find(p => p.linkelementExcelAddr == errorLink.linkelementExcelAddr) == null)
                {
                    errToDisp.lstEleLink.Add(errorLink);
                }

            }


        }
        #endregion

    }


}
