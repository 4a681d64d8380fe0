/*
 * Checks worksheet rows and table layouts against validation rules and collects each failure as an
 * ErrorResult in the caller's list. GetCustomValidationRule turns the "CustomValidation" XML into
 * CustomValidationSheetLayout entries of RuleDetails. GetCustomValidation reads those entries from
 * CommonData.lstCustomValSheet, picks the ones for the sheet and layout, runs each rule's
 * precondition and then the rule through ExecuteRules, and keeps the errors of rules that fail.
 * The other public methods are fixed checks for particular sheets (CAR0102, PSC0300_Memorandum and
 * the sheets in CommonData.LayoutMandatory) that scan layout rectangles directly. Error cells are
 * found through CommonData.LayoutCellPropertiesList, or through the list the caller passes in.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Interop.Excel;
using TaxonomyLoader;
using iFile.Classes;
using iFile.Package;
using System.Xml.Linq;

namespace ZenvaNia.Classes
{
    /// <summary>
    /// Keeps no per-call state between methods; everything they share is read from the static
    /// CommonData lists and from the worksheet passed in.
    /// </summary>
    public class CustomValidation
    {
        /// <summary>
        /// Validates one worksheet row for one layout. Only entries tagged "Rule" are run here;
        /// other entries of the same sheet layout are used only as preconditions, looked up by id.
        /// A failing rule adds an error only when ExecuteRules also returned an ErrorResult, which
        /// needs a matching LayoutCellProperties entry in lytCellProp. The config list must already
        /// be loaded, or nothing is checked.
        /// </summary>
        public void GetCustomValidation(Microsoft.Office.Interop.Excel.Worksheet ws, int rowNo, LayoutDetails lytDet, List<LayoutCellProperties> lytCellProp, ref List<ErrorResult> layoutErrors, InstanceData insd)
        {
            try
            {
                // Worked out once for the row; on FIM0500 rows whose column G reads "MISC", only
                // three rules are run further down.
                bool isCurrencyMisc = IsCurrencyMISC(ws, rowNo);
                if (CommonData.lstCustomValSheet != null && CommonData.lstCustomValSheet.Count > 0)
                {
                    List<CustomValidationSheetLayout> lstSheetLayout = null;
                    // The layouts of this sheet repeat in a cycle of three and share config for
                    // Layout1 to Layout3. For example, Layout5 gives 5 % 3 = 2 and uses the
                    // Layout2 rules, and Layout6 gives 0 and uses the Layout3 rules. The layout
                    // name must be "Layout" followed by an integer, or Convert.ToInt32 throws and
                    // the exception goes to the caller.
                    if (ws.Name == "SUP1200-Shareholders")
                    {
                        int layoutNo = Convert.ToInt32(lytDet.LayoutName.Replace("Layout", string.Empty));
                        if (layoutNo % 3 == 1)
                        {
                            lstSheetLayout = CommonData.lstCustomValSheet.FindAll(p => p.sheetName == ws.Name && p.layoutName == "Layout1");
                        }
                        else if (layoutNo % 3 == 2)
                        {
                            lstSheetLayout = CommonData.lstCustomValSheet.FindAll(p => p.sheetName == ws.Name && p.layoutName == "Layout2");
                        }
                        else if (layoutNo % 3 == 0)
                        {
                            lstSheetLayout = CommonData.lstCustomValSheet.FindAll(p => p.sheetName == ws.Name && p.layoutName == "Layout3");
                        }
                    }
                    else
                    {
                        // Every other sheet matches its config entry on the exact sheet and layout
                        // names; no match leaves the list empty and the row passes.
                        lstSheetLayout = CommonData.lstCustomValSheet.FindAll(p => p.sheetName == ws.Name && p.layoutName == lytDet.LayoutName);
                    }
                    if (lstSheetLayout != null && lstSheetLayout.Count > 0)
                    {
                        foreach (CustomValidationSheetLayout sheetLayout in lstSheetLayout)
                        {
                            if (sheetLayout.lstCustomValRule != null && sheetLayout.lstCustomValRule.Count > 0)
                            {
                                // Entries with other tags in the same sheet layout can still be
                                // named as preconditions below.
                                List<RuleDetails> lstCustomValRule = sheetLayout.lstCustomValRule.FindAll(p => p.ruleTag == "Rule");
                                if (lstCustomValRule != null && lstCustomValRule.Count > 0)
                                {
                                    foreach (RuleDetails ruleDet in lstCustomValRule)
                                    {
                                        // A MISC row keeps only FIM0500_Rule1, Rule3 and Rule10;
                                        // every other rule is skipped for that row.
                                        if (isCurrencyMisc)
                                        {
                                            if(ruleDet.id == "FIM0500_Rule1" || ruleDet.id == "FIM0500_Rule3" || ruleDet.id == "FIM0500_Rule10"){

                                            }
                                            else{
                                                continue;
                                            }
                                        }
                                        // Starting at true means a rule with no precondition
                                        // always runs. A precondition id with no matching entry
                                        // sets this to false, so the rule is skipped rather than
                                        // run unconditionally.
                                        bool resultPre = true;
                                        string precodRule = ruleDet.precondition;
                                        if (!string.IsNullOrEmpty(precodRule))
                                        {
                                            RuleDetails ruleDetPre = sheetLayout.lstCustomValRule.Find(p => p.id == precodRule);
                                            if (ruleDetPre != null)
                                            {
                                                // Only the pass or fail flag of the precondition is
                                                // used. Its ErrorResult is dropped, so a failing
                                                // precondition just turns the main rule off and is
                                                // never reported.
                                                ErrorResult errRes = ExecuteRules(ruleDetPre, ws, rowNo, lytDet, ref resultPre, lytCellProp, insd);
                                            }
                                            else
                                            {
                                                resultPre = false;
                                            }
                                        }
                                        if (resultPre)
                                        { 
                                            // ExecuteRules sets this to true before it evaluates
                                            // anything, so the false here only matters if that
                                            // call throws.
                                            bool resultVal = false;
                                            ErrorResult errRes = ExecuteRules(ruleDet, ws, rowNo, lytDet, ref resultVal, lytCellProp, insd);
                                            if (!resultVal && errRes != null)
                                            {
                                                layoutErrors.Add(errRes);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Builds the rule model from the XML that CommonData.GetXml("CustomValidation") returns,
        /// or returns an empty list when that is null. Each SheetLayout element under a
        /// CustomValidation element gives one entry, keyed by its SheetName and LayoutName
        /// attributes. Every descendant element, at any depth, becomes a RuleDetails whose ruleTag
        /// is the element name. Every attribute read below must be present on every descendant,
        /// because .Value on a missing attribute throws and the exception goes to the caller.
        /// </summary>
        public List<CustomValidationSheetLayout> GetCustomValidationRule()
        {
            List<CustomValidationSheetLayout> lstSheetLayout = new List<CustomValidationSheetLayout>();
            try
            {
                XDocument customValidationConfig = CommonData.GetXml("CustomValidation");
                if (customValidationConfig != null)
                {
                    // XDocument.Elements returns only the root, so this loop runs once when the
                    // root is named CustomValidation and not at all otherwise.
                    foreach (XElement element in customValidationConfig.Elements("CustomValidation"))
                    {
                        foreach (XElement element1 in element.Elements("SheetLayout"))
                        {
                            CustomValidationSheetLayout sheetLayout = new CustomValidationSheetLayout();
                            sheetLayout.sheetName = element1.Attribute("SheetName").Value;
                            sheetLayout.layoutName = element1.Attribute("LayoutName").Value;
                            // Descendants is used rather than Elements, so nested children are
                            // added as their own RuleDetails, after their parent.
                            foreach (XElement element2 in element1.Descendants())
                            {
                                RuleDetails ruleDet = new RuleDetails();
                                ruleDet.ruleTag = element2.Name.ToString();
                                ruleDet.id = element2.Attribute("id").Value;
                                // The column list is HTML-decoded, so entity-encoded characters in
                                // the config reach ExecuteRules as literal text.
                                ruleDet.colname = System.Web.HttpUtility.HtmlDecode(element2.Attribute("colname").Value);
                                ruleDet.conditionType = element2.Attribute("conditionType").Value;
                                // The precondition attribute holds the id of another entry in the
                                // same SheetLayout; GetCustomValidation resolves it by id only.
                                ruleDet.precondition = element2.Attribute("precondition").Value;
                                ruleDet.value = element2.Attribute("value").Value;
                                ruleDet.linktext = element2.Attribute("linktext").Value;
                                ruleDet.errromesg = element2.Attribute("errromesg").Value;
                                sheetLayout.lstCustomValRule.Add(ruleDet);
                            }
                            lstSheetLayout.Add(sheetLayout);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                throw e;
            }
            return lstSheetLayout;
        }

        /// <summary>
        /// Evaluates one rule on row rowNo and reports the outcome through resultVal, true for
        /// pass. The rule's conditionType picks one of the blocks below; an unknown type leaves
        /// resultVal true. On failure it builds an ErrorResult pointing at the last cell inspected.
        /// It returns null on a pass, or when that cell has no entry in lytCellProp.
        /// </summary>
        public ErrorResult ExecuteRules(RuleDetails ruleDet, Microsoft.Office.Interop.Excel.Worksheet ws, int rowNo, LayoutDetails lytDet, 
            ref bool resultVal, List<LayoutCellProperties> lytCellProp, TaxonomyLoader.InstanceData tempinsd)
        {
            ErrorResult errRes = null;
            resultVal = true;
            try
            {
                List<string> colList = new List<string>();
                // "anycol", in any letter case, expands to every column of the layout's table
                // placeholder: StartCol and EndCol are turned into numbers with Asc, stepped
                // through, and turned back into uppercase letters with Chr.
                if (ruleDet.colname.ToLower() == "anycol")
                {
                    for (int i = lytDet.TablePlaceholder.StartCol.Asc(); i <= lytDet.TablePlaceholder.EndCol.Asc(); i++)
                    {
                        string strExlCol = i.Chr().ToUpper();
                        colList.Add(strExlCol);
                    }
                }
                else
                {
                    // Otherwise colname is a comma-separated list of column letters, used without
                    // trimming; for example "C,E" gives ["C","E"].
                    colList = ruleDet.colname.Split(',').ToList();
                }
                // Holds "Sheet!COL:ROW" for the most recent cell visited, for example
                // "SUP1400!C:12". The failure step splits it on '!' and ':' to find the error
                // cell, so it must keep this shape.
                string excelAddress = string.Empty;
                Range range = null;
                object rngVal = null;
                string rVal = null, rText = null;
                if (colList != null && colList.Count > 0)
                {
                    // NotEmpty fails on the first enabled cell that counts as empty; disabled
                    // cells are skipped. Locked formula cells count as empty when they show
                    // nothing, "0", "0.00" or an error text. Such a cell fails only if no instance
                    // element in tempinsd is mapped to its address; otherwise the loop moves on.
                    // Any other cell fails when its value is empty, except that on sheets other
                    // than SUP1400 text-block cells are exempt.
                    if (ruleDet.conditionType == "NotEmpty")
                    {
                        foreach (string col in colList)
                        {
                            string excelCol = col;
                            excelAddress = ws.Name + "!" + excelCol + ":" + rowNo;
                            range = ws.Range[excelCol + rowNo];
                            rngVal = range.Value2;
                            rVal = rngVal.ToNullString();
                            rText = range.Text.ToNullString();
                            if (!CheckPrimaryElement.IsCellDisable(rowNo, excelCol, ws))
                            {
                                string fml = String.Empty;
                                try
                                {
                                    // Reading Formula can throw through interop; the empty catch
                                    // leaves fml empty, so the cell is treated as a plain input
                                    // cell.
                                    fml = range.Formula.ToString();
                                }
                                catch { }
                                if (fml.StartsWith("=") && Convert.ToBoolean(range.Locked))
                                {

                                    if (string.IsNullOrEmpty(rVal) || rVal == "0" || iFileConstants.CvErrorStringList.Contains(rText)
                                        || rText == iFileConstants.CvErrorDivString || rVal == "0.00")
                                    {
                                        // Lookup uses the same "Sheet!COL:ROW" shape as
                                        // excelAddress, so InstanceElement.ExcelAddress must be
                                        // stored that way to match.
                                        InstanceElement inelAll = tempinsd.insEls.Find(p => p.ExcelAddress == excelAddress);
                                        if (inelAll == null)
                                        {
                                            if (iFileConstants.CvErrorStringList.Contains(rText) || rText == iFileConstants.CvErrorDivString)
                                            {
                                                // For error results, the displayed error text
                                                // replaces Value2 so that the error element below
                                                // shows what the user sees in the cell.
                                                rVal = rText;
                                            }
                                            resultVal = false;
                                            break;
                                        }
                                        else
                                        {
                                            continue;
                                        }
                                    }
                                }
                                else
                                {
                                    if (ws.Name == "SUP1400")
                                    {
                                        if (string.IsNullOrEmpty(rVal))
                                        {
                                            resultVal = false;
                                            break;
                                        }
                                    }
                                    else
                                    {
                                        if (!CheckPrimaryElement.IsCurrentCellTextBlock(excelCol, rowNo, ref ws))
                                        {
                                            if (string.IsNullOrEmpty(rVal))
                                            {
                                                resultVal = false;
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // GreaterThanZero needs every listed cell to be enabled, non-empty and
                    // numerically above zero. A disabled cell fails here, unlike in NotEmpty. Text
                    // that does not parse leaves rValDbl at 0 and fails, so "5" passes while "-3",
                    // "0" and "abc" all fail.
                    if (ruleDet.conditionType == "GreaterThanZero")
                    {
                        foreach (string col in colList)
                        {
                            string excelCol = col;
                            excelAddress = ws.Name + "!" + excelCol + ":" + rowNo;
                            range = ws.Range[excelCol + rowNo];
                            rngVal = range.Value2;
                            rVal = rngVal.ToNullString();
                            if (!CheckPrimaryElement.IsCellDisable(rowNo, excelCol, ws))
                            {
                                if (!string.IsNullOrEmpty(rVal))
                                {
                                    double rValDbl = 0;
                                    double.TryParse(rVal, out rValDbl);
                                    if (rValDbl <= 0)
                                    {
                                        resultVal = false;
                                        break;
                                    }
                                }
                                else
                                {
                                    resultVal = false;
                                    break;
                                }
                            }
                            else
                            {
                                resultVal = false;
                                break;
                            }
                        }
                    }
                    // Empty fails on the first listed cell holding any value; disabled and formula
                    // cells are not treated differently.
                    if (ruleDet.conditionType == "Empty")
                    {
                        foreach (string col in colList)
                        {
                            string excelCol = col;
                            excelAddress = ws.Name + "!" + excelCol + ":" + rowNo;
                            range = ws.Range[excelCol + rowNo];
                            rngVal = range.Value2;
                            rVal = rngVal.ToNullString();
                            if (!string.IsNullOrEmpty(rVal))
                            {
                                resultVal = false;
                                break;
                            }
                        }
                    }
                    // The value attribute lists allowed values separated by '@', and each listed
                    // cell must match one exactly. For example "Y@N" accepts "Y" or "N" but not
                    // "y" or an empty cell. A value with no '@' skips the check, so the rule
                    // passes.
                    if (ruleDet.conditionType == "Equal")
                    {
                        if (ruleDet.value.Contains("@"))
                        {
                            List<string> valueList = ruleDet.value.Split('@').ToList();
                            if (valueList != null)
                            {
                                foreach (string col in colList)
                                {
                                    string excelCol = col;
                                    excelAddress = ws.Name + "!" + excelCol + ":" + rowNo;
                                    range = ws.Range[excelCol + rowNo];
                                    rngVal = range.Value2;
                                    rVal = rngVal.ToNullString();
                                    if (!valueList.Contains(rVal))
                                    {
                                        resultVal = false;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    // AnyColNotEmpty starts as a fail and passes on the first enabled cell with a
                    // real value. Locked formula cells showing zero or an error are skipped, not
                    // counted. If every listed cell is disabled or empty it fails, and
                    // excelAddress is left on the last column.
                    if (ruleDet.conditionType == "AnyColNotEmpty")
                    {
                        resultVal = false;
                        foreach (string col in colList)
                        {
                            string excelCol = col;
                            excelAddress = ws.Name + "!" + excelCol + ":" + rowNo;
                            range = ws.Range[excelCol + rowNo];
                            rngVal = range.Value2;
                            rVal = rngVal.ToNullString();
                            rText = range.Text.ToNullString();
                            if (!CheckPrimaryElement.IsCellDisable(rowNo, excelCol, ws))
                            {
                                string fml = String.Empty;
                                try
                                {
                                    fml = range.Formula.ToString();
                                }
                                catch { }
                                bool continueToCheckNext = false;
                                if (fml.StartsWith("=") && Convert.ToBoolean(range.Locked))
                                {

                                    if (rVal == "0" || iFileConstants.CvErrorStringList.Contains(rText)
                                        || rText == iFileConstants.CvErrorDivString || rVal == "0.00")
                                    {
                                        continueToCheckNext = true;
                                    }
                                }
                                if (!continueToCheckNext)
                                {
                                    if (!string.IsNullOrEmpty(rVal))
                                    {
                                        resultVal = true;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    // OnlyOneNotEmpty counts non-empty cells, disabled ones included, and passes
                    // only when the count is exactly one. For example, with columns "C,D,E", one
                    // filled cell passes while none or two fail. The error then points at the last
                    // column in the list, whichever cells were filled.
                    if (ruleDet.conditionType == "OnlyOneNotEmpty")
                    {
                        int countFill = 0;
                        foreach (string col in colList)
                        {
                            string excelCol = col;
                            excelAddress = ws.Name + "!" + excelCol + ":" + rowNo;
                            range = ws.Range[excelCol + rowNo];
                            rngVal = range.Value2;
                            rVal = rngVal.ToNullString();
                            if (!string.IsNullOrEmpty(rVal))
                            {
                                countFill++;
                            }
                        }
                        if (countFill != 1)
                        {
                            resultVal = false;
                        }
                    }
                    // AllNotEmpty fails on the first enabled empty cell. Unlike NotEmpty, it has
                    // no exceptions for formula or text-block cells.
                    if (ruleDet.conditionType == "AllNotEmpty")
                    {
                        foreach (string col in colList)
                        {
                            string excelCol = col;
                            excelAddress = ws.Name + "!" + excelCol + ":" + rowNo;
                            range = ws.Range[excelCol + rowNo];
                            rngVal = range.Value2;
                            rVal = rngVal.ToNullString();
                            if (!CheckPrimaryElement.IsCellDisable(rowNo, excelCol, ws))
                            {
                                if (string.IsNullOrEmpty(rVal))
                                {
                                    resultVal = false;
                                    break;
                                }
                            }
                        }
                    }
                    // The blocks above are separate ifs rather than else-ifs, but each compares
                    // conditionType with a different literal, so at most one runs and its outcome
                    // reaches this point.
                    if (!resultVal)
                    {
                        LayoutCellProperties lyt = null;
                        string sheetName = excelAddress.Split('!')[0];
                        string colRowStr = excelAddress.Split('!')[1];
                        string colName = colRowStr.Split(':')[0];
                        int rowNo1 = Convert.ToInt32(colRowStr.Split(':')[1]);
                        if (lytCellProp != null && lytCellProp.Count > 0)
                        {
                            // The cell property is matched on sheet, column and the row passed in.
                            // Without a match, errRes stays null and GetCustomValidation drops the
                            // failure.
                            lyt = lytCellProp.Find(p => p.SheetName == sheetName && p.ColName == colName && p.RowNo == rowNo);
                            if (lyt != null)
                            {
                                // The element id is the part of the primary element's href after
                                // '#', so ElHref must contain '#' or this indexing throws.
                                string errElSearchStr = lyt.PrimaryElement.ElHref.Split('#')[1];
                                string linktext = ruleDet.linktext;
                                // Gives text of the form "Left Label: <left>Top Label: <top>",
                                // joined with no separator, as in the other error builders below.
                                string excelAdd = "Left Label: " + lyt.LeftCustomLabel + "Top Label: " + lyt.TopCustomLabel;
                                ElementLink elLink = new ElementLink() { CellReference = excelAddress.Split('!')[1], SheetName = ws.Name, LinkText = excelAdd };
                                ErrorElement errEle = new ErrorElement() { ElementId = errElSearchStr, ElementContext = string.Empty, ElementValue = rVal, IsPrecondElement = false };
                                errEle.ElementLinks.Add(elLink);

                                // ErrorId and DispRuleId both take the config rule id; the message
                                // text comes straight from the errromesg attribute.
                                errRes = new ErrorResult() { ErrorId = ruleDet.id, DispRuleId = ruleDet.id, ErrorType = "Error", 
                                    ErrorMessage = ruleDet.errromesg, ErrorQuest = string.Empty, ExtendedLink = string.Empty };
                                errRes.Elements.Add(errEle);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return errRes;
        }

        /// <summary>
        /// Runs only for CAR0102. It loads the sheet's layouts through
        /// SheetEditorBL.GetSheetDetails and checks each odd-numbered layout for at least one
        /// non-empty cell in its table placeholder. An empty layout gets a CAR0100_Rule1 error
        /// anchored at its top-left cell property. Any exception is swallowed, so errors added
        /// before it stay in the list and the remaining layouts go unchecked.
        /// </summary>
        public void CheckIfLayoutHasAtlerstOneValue(Microsoft.Office.Interop.Excel.Worksheet ws, ref List<ErrorResult> layoutErrors)
        {
            if (ws.Name != "CAR0102")
            {
                return;
            }
            try
            {
                string sheetName = ws.Name;
                ErrorResult errRes = null;
                SheetEditorBL semanager = new SheetEditorBL();
                SheetDetails shDet = semanager.GetSheetDetails(sheetName, true, true);
                if (shDet.Layouts != null && shDet.Layouts.Count > 0)
                {
                    for (int i = 0; i < shDet.Layouts.Count; i++)
                    {
                        LayoutDetails lytDet = shDet.Layouts[i];
                        string strLyoutNo = lytDet.LayoutName.Replace("Layout", string.Empty);
                        int layoutNo = Convert.ToInt32(strLyoutNo);
                        // Only odd layout numbers are scanned; for example Layout3 gives 3 % 2 = 1
                        // and is checked, while Layout4 is skipped.
                        if (layoutNo % 2 != 0)
                        {
                            bool valueAsPresent = false;
                            Range range = null;
                            object rngVal = null;
                            string rVal = string.Empty;
                            // The scan goes row by row, left to right, and stops at the first
                            // non-empty cell; the outer break ends the row loop as well.
                            for (int row = lytDet.TablePlaceholder.StartRow; row <= lytDet.TablePlaceholder.EndRow; row++)
                            {
                                for (int col = lytDet.TablePlaceholder.StartCol.Asc(); col <= lytDet.TablePlaceholder.EndCol.Asc(); col++)
                                {
                                    range = null;
                                    rngVal = null;
                                    rVal = string.Empty;
                                    range = ws.Range[col.Chr() + row];
                                    rngVal = range.Value2;
                                    rVal = rngVal.ToNullString();
                                    if (!string.IsNullOrEmpty(rVal))
                                    {
                                        valueAsPresent = true;
                                        break;
                                    }
                                }
                                if (valueAsPresent)
                                {
                                    break;
                                }
                            }
                            if (!valueAsPresent)
                            {
                                // The error is anchored at the cell property at the placeholder's
                                // StartRow and StartCol. If there is none, no error is added for
                                // this empty layout.
                                LayoutCellProperties lyt = CommonData.LayoutCellPropertiesList.Find
                                    (p => p.SheetName == ws.Name && p.LayoutName == lytDet.LayoutName && p.RowNo == lytDet.TablePlaceholder.StartRow && p.ColName == lytDet.TablePlaceholder.StartCol);
                                if (lyt != null)
                                {
                                    string excelAddress = ws.Name + "!" + lyt.ColName + ":" + lyt.RowNo;
                                    string errElSearchStr = lyt.PrimaryElement.ElHref.Split('#')[1];

                                    string excelAdd = "Left Label: " + lyt.LeftCustomLabel + "Top Label: " + lyt.TopCustomLabel;
                                    ElementLink elLink = new ElementLink() { CellReference = excelAddress.Split('!')[1], SheetName = ws.Name, LinkText = excelAdd };
                                    ErrorElement errEle = new ErrorElement() { ElementId = errElSearchStr, ElementContext = string.Empty, ElementValue = string.Empty, IsPrecondElement = false };
                                    errEle.ElementLinks.Add(elLink);

                                    errRes = new ErrorResult()
                                    {
                                        ErrorId = "CAR0100_Rule1", DispRuleId = "CAR0100_Rule1",
                                        ErrorType = "Error",
                                        ErrorMessage = "Please fill the atleast one value for instrument table or delete the table.",
                                        ErrorQuest = string.Empty, ExtendedLink = string.Empty
                                    };
                                    errRes.Elements.Add(errEle);
                                    layoutErrors.Add(errRes);
                                }
                            }
                        }
                    }
                }
            }
            catch { }
        }
        
        /// <summary>
        /// Runs only for CAR0102, pairing each odd layout with the layout numbered one higher. In
        /// the odd layout it finds the cell whose primary element href fragment is
        /// "bradeno_PE000281". When that cell is empty or "NO", the next layout must be empty; when
        /// it is "YES", the next layout must hold a value. Any other value adds no error.
        /// Exceptions are swallowed and end the check.
        /// </summary>
        public void ExecuteNonCompliantTransitionedFeatureRule(Microsoft.Office.Interop.Excel.Worksheet ws, ref List<ErrorResult> layoutErrors)
        {
            if (ws.Name != "CAR0102")
            {
                return;
            }
            ErrorResult errRes = null;
            try
            {
                string sheetName = ws.Name;
                SheetEditorBL semanager = new SheetEditorBL();
                SheetDetails shDet = semanager.GetSheetDetails(sheetName, true, true);
                if (shDet.Layouts != null && shDet.Layouts.Count > 0)
                {
                    for (int i = 0; i < shDet.Layouts.Count; i++)
                    {
                        // Cleared for each layout, so an error built for one pair is not added
                        // again for a later pair.
                        errRes = null;
                        LayoutDetails lytDet = shDet.Layouts[i];
                        string strLyoutNo = lytDet.LayoutName.Replace("Layout", string.Empty);
                        int layoutNo = Convert.ToInt32(strLyoutNo);
                        if (layoutNo % 2 != 0)
                        {
                            if (CommonData.LayoutCellPropertiesList != null && CommonData.LayoutCellPropertiesList.Count > 0)
                            {
                                // The predicate splits ElHref for each property it tests, so each
                                // of those primary element hrefs needs a '#'; otherwise the
                                // exception is caught below and the whole check stops.
                                LayoutCellProperties lyt = CommonData.LayoutCellPropertiesList.Find
                                    (p => p.SheetName == ws.Name && p.LayoutName == lytDet.LayoutName && p.PrimaryElement.ElHref.Split('#')[1] == "bradeno_PE000281");
                                if (lyt != null)
                                {
                                    // The value comes from the stored CellValue of the cell
                                    // property, not from the live worksheet cell.
                                    string elValue = lyt.CellValue.ToNullString();
                                    Range range = null;
                                    object rngVal = null;
                                    string rVal = string.Empty;
                                    bool valueAsPresent = false;
                                    string excelAddress = ws.Name + "!" + lyt.ColName + ":" + lyt.RowNo;
                                    string errElSearchStr = lyt.PrimaryElement.ElHref.Split('#')[1];

                                    string excelAdd = "Left Label: " + lyt.LeftCustomLabel + "Top Label: " + lyt.TopCustomLabel;
                                    // For example, Layout1 is paired with Layout2 and Layout3 with
                                    // Layout4. A missing partner layout means no check for that
                                    // pair.
                                    string newLayoutName = string.Concat("Layout", (layoutNo + 1));
                                    LayoutDetails lytDetUpdateLayout = shDet.Layouts.Find(p => p.LayoutName == newLayoutName);
                                    if (lytDetUpdateLayout != null)
                                    {
                                        for (int row = lytDetUpdateLayout.TablePlaceholder.StartRow; row <= lytDetUpdateLayout.TablePlaceholder.EndRow; row++)
                                        {
                                            for (int col = lytDetUpdateLayout.TablePlaceholder.StartCol.Asc(); col <= lytDetUpdateLayout.TablePlaceholder.EndCol.Asc(); col++)
                                            {
                                                range = null;
                                                rngVal = null;
                                                rVal = string.Empty;

                                                range = ws.Range[col.Chr() + row];
                                                rngVal = range.Value2;
                                                rVal = rngVal.ToNullString();
                                                if (!string.IsNullOrEmpty(rVal))
                                                {
                                                    valueAsPresent = true;
                                                    break;
                                                }
                                            }
                                            if (valueAsPresent)
                                            {
                                                break;
                                            }
                                        }
                                        // Both comparisons ignore letter case; for example "yes"
                                        // counts as YES.
                                        if (string.IsNullOrEmpty(elValue) || elValue.ToUpper() == "NO")
                                        {
                                            if (valueAsPresent)
                                            {
                                                ElementLink elLink = new ElementLink() { CellReference = excelAddress.Split('!')[1], SheetName = ws.Name, LinkText = excelAdd };
                                                ErrorElement errEle = new ErrorElement() { ElementId = errElSearchStr, ElementContext = string.Empty, ElementValue = elValue, IsPrecondElement = false };
                                                errEle.ElementLinks.Add(elLink);

                                                errRes = new ErrorResult()
                                                {
                                                    ErrorId = "CAR0100_Rule2", DispRuleId = "CAR0100_Rule2",
                                                    ErrorType = "Error",
                                                    ErrorMessage = "Please remove values in layout below or make 'Non-compliant transitioned features' as 'YES'",
                                                    ErrorQuest = string.Empty, ExtendedLink = string.Empty
                                                };
                                                errRes.Elements.Add(errEle);
                                            }
                                        }
                                        else if (elValue.ToUpper() == "YES")
                                        {
                                            if (!valueAsPresent)
                                            {
                                                ElementLink elLink = new ElementLink() { CellReference = excelAddress.Split('!')[1], SheetName = ws.Name, LinkText = excelAdd };
                                                ErrorElement errEle = new ErrorElement() { ElementId = errElSearchStr, ElementContext = string.Empty, ElementValue = elValue, IsPrecondElement = false };
                                                errEle.ElementLinks.Add(elLink);

                                                errRes = new ErrorResult()
                                                {
                                                    ErrorId = "CAR0100_Rule2", DispRuleId = "CAR0100_Rule2",
                                                    ErrorType = "Error",
                                                    ErrorMessage = "Please fill atleast one value in layout below as 'Non-compliant transitioned features' is reported as 'YES'",
                                                    ErrorQuest = string.Empty, ExtendedLink = string.Empty
                                                };
                                                errRes.Elements.Add(errEle);
                                            }
                                        }
                                        if(errRes != null)
                                        {
                                            layoutErrors.Add(errRes);
                                        }
                                    }
                                }
                            }
                            // Together with the loop's own increment, this moves the index on by
                            // two after an odd layout. With layouts in the order Layout1, Layout2,
                            // Layout3, Layout4, indexes 0 and 2 are visited and the even partners
                            // are not visited as layouts of their own.
                            i++;
                        }
                    }
                }
            }
            catch { }
        }

        private List<FormulaRelation> lstFormRelation = new List<FormulaRelation>();

        /// <summary>
        /// Returns true only on FIM0500 when column G of the row reads "MISC" in any letter case,
        /// and only while the custom validation list is loaded. Any exception gives false.
        /// </summary>
        private bool IsCurrencyMISC(Microsoft.Office.Interop.Excel.Worksheet ws, int rowNo)
        {
            bool result = false;
            try
            {
                if (CommonData.lstCustomValSheet != null && CommonData.lstCustomValSheet.Count > 0)
                {
                    if (ws.Name == "FIM0500")
                    {
                        string cond = ws.Range["G" + rowNo].Value2.ToNullString();
                        if (!string.IsNullOrEmpty(cond))
                        {
                            if (cond.ToUpper() == "MISC")
                            {
                                result = true;
                            }
                        }
                    }
                }
            }
            catch { }
            return result;
        }

        /// <summary>
        /// Runs only for PSC0300_Memorandum and uses only its first layout. Within that placeholder
        /// only rows 15 and 19 are checked. For each column that has a cell property and a value
        /// above zero, the cell directly below must hold a value above zero. A failure adds a
        /// PSC0300_Memorandum_Rule1 error naming both cells. Exceptions are swallowed, which ends
        /// the check and keeps the errors already added.
        /// </summary>
        public void ExecutePSC0300MemorandumRule(Microsoft.Office.Interop.Excel.Worksheet ws, ref List<ErrorResult> layoutErrors)
        {
            if (ws.Name != "PSC0300_Memorandum")
            {
                return;
            }
            try
            {
                ErrorResult errRes = null;
                SheetEditorBL semanager = new SheetEditorBL();
                SheetDetails shDet = semanager.GetSheetDetails(ws.Name, true, true);
                if (shDet != null)
                {
                    if (shDet.Layouts != null && shDet.Layouts.Count > 0)
                    {
                        LayoutDetails lytDet = shDet.Layouts[0];
                        for(int rowNo = lytDet.TablePlaceholder.StartRow; rowNo <= lytDet.TablePlaceholder.EndRow; rowNo++)
                        {
                            // The rows are fixed numbers, so they must match where the sheet
                            // places its rows; the placeholder bounds only limit the loop.
                            if(rowNo == 15 || rowNo == 19)
                            {
                                for (int colNo = lytDet.TablePlaceholder.StartCol.Asc(); colNo <= lytDet.TablePlaceholder.EndCol.Asc(); colNo++)
                                {
                                    bool valueReq = false;
                                    // A column without a cell property in the checked row is
                                    // skipped even if the worksheet cell holds a value.
                                    LayoutCellProperties lyt = CommonData.LayoutCellPropertiesList.Find
                                            (p => p.SheetName == ws.Name 
                                                && p.LayoutName == lytDet.LayoutName 
                                                && p.RowNo == rowNo
                                                && p.ColName == colNo.Chr());
                                    if (lyt != null)
                                    {
                                        string excelAddress = ws.Name + "!" + lyt.ColName + ":" + lyt.RowNo;
                                        string errElSearchStr = lyt.PrimaryElement.ElHref.Split('#')[1];

                                        string excelAdd = "Left Label: " + lyt.LeftCustomLabel + "Top Label: " + lyt.TopCustomLabel;

                                        Range range = ws.Range[colNo.Chr() + rowNo];
                                        object rngVal = range.Value2;
                                        string rVal = rngVal.ToNullString();
                                        if (!string.IsNullOrEmpty(rVal))
                                        {
                                            // The value must be integer text; text such as "2.5"
                                            // makes Convert.ToInt32 throw, and the outer catch
                                            // then ends the whole check.
                                            int intVal = Convert.ToInt32(rVal);
                                            if (intVal > 0)
                                            {
                                                // The paired cell is the same column one row lower,
                                                // for example C15 with C16.
                                                range = ws.Range[colNo.Chr() + (rowNo + 1)];
                                                rngVal = range.Value2;
                                                string rVal1 = rngVal.ToNullString();
                                                LayoutCellProperties lyt1 = CommonData.LayoutCellPropertiesList.Find
                                                        (p => p.SheetName == ws.Name
                                                            && p.LayoutName == lytDet.LayoutName
                                                            && p.RowNo == (rowNo + 1)
                                                            && p.ColName == colNo.Chr());
                                                string excelAddress1 = string.Empty;
                                                string errElSearchStr1 = string.Empty;
                                                string excelAdd1 = string.Empty;
                                                if (lyt1 != null)
                                                {
                                                    excelAddress1 = ws.Name + "!" + lyt1.ColName + ":" + lyt1.RowNo;
                                                    errElSearchStr1 = lyt1.PrimaryElement.ElHref.Split('#')[1];
                                                    excelAdd1 = "Left Label: " + lyt1.LeftCustomLabel + "Top Label: " + lyt1.TopCustomLabel;
                                                }
                                                if (!string.IsNullOrEmpty(rVal1))
                                                {
                                                    double dblRVal1 = Convert.ToDouble(rVal1);
                                                    if (dblRVal1 <= 0)
                                                    {
                                                        valueReq = true;
                                                    }
                                                }
                                                else
                                                {
                                                    valueReq = true;
                                                }
                                                if (valueReq)
                                                {
                                                    ElementLink elLink = new ElementLink() { CellReference = excelAddress.Split('!')[1], SheetName = ws.Name, LinkText = excelAdd };
                                                    ErrorElement errEle = new ErrorElement() { ElementId = errElSearchStr, ElementContext = string.Empty, ElementValue = rVal, IsPrecondElement = false };
                                                    errEle.ElementLinks.Add(elLink);

                                                    ElementLink elLink1 = new ElementLink() { CellReference = excelAddress1.Split('!')[1], SheetName = ws.Name, LinkText = excelAdd1 };
                                                    ErrorElement errEle1 = new ErrorElement() { ElementId = errElSearchStr1, ElementContext = string.Empty, ElementValue = rVal1, IsPrecondElement = false };
                                                    errEle1.ElementLinks.Add(elLink1);

                                                    // The error holds two elements, the checked cell
                                                    // first and the cell below second, so both cells are
                                                    // linked.
                                                    errRes = new ErrorResult()
                                                    {
                                                        ErrorId = "PSC0300_Memorandum_Rule1",
                                                        DispRuleId = "PSC0300_Memorandum_Rule1",
                                                        ErrorType = "Error",
                                                        ErrorMessage = "Number of accounts restructured during the quarter is present then, please enter value in corresponding Amount restructured during the quarter",
                                                        ErrorQuest = string.Empty,
                                                        ExtendedLink = string.Empty
                                                    };
                                                    errRes.Elements.Add(errEle);
                                                    errRes.Elements.Add(errEle1);
                                                    layoutErrors.Add(errRes);
                                                }
                                                
                                            }
                                        }
                                    }
                                    
                                }
                            }
                        }
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Checks one given layout on sheets named in CommonData.LayoutMandatory, requiring at
        /// least one non-empty cell in its table placeholder. An empty layout gets an error whose
        /// id joins the sheet name and layout number; for example Layout2 on a sheet named Sheet1
        /// gives "Sheet1_Rule2". Unlike the CAR0102 overload, exceptions go to the caller.
        /// </summary>
        public void CheckIfLayoutHasAtlerstOneValue(LayoutDetails lytDet, Microsoft.Office.Interop.Excel.Worksheet ws, ref List<ErrorResult> layoutErrors)
        {
            ErrorResult errRes = null;
            try
            {
                if (!CommonData.LayoutMandatory.Contains(ws.Name))
                {
                    return;
                }
                string sheetName = ws.Name;
               
                // The layout name must be "Layout" followed by an integer, or Convert.ToInt32
                // throws and the exception is rethrown.
                string strLyoutNo = lytDet.LayoutName.Replace("Layout", string.Empty);
                int layoutNo = Convert.ToInt32(strLyoutNo);
                bool valueAsPresent = false;
                Range range = null;
                object rngVal = null;
                string rVal = string.Empty;
                // The scan stops at the first non-empty cell; the break after the inner loop also
                // ends the row loop.
                for (int row = lytDet.TablePlaceholder.StartRow; row <= lytDet.TablePlaceholder.EndRow; row++)
                {
                    for (int col = lytDet.TablePlaceholder.StartCol.Asc(); col <= lytDet.TablePlaceholder.EndCol.Asc(); col++)
                    {
                        range = ws.Range[col.Chr() + row];
                        rngVal = range.Value2;
                        rVal = rngVal.ToNullString();
                        if (!string.IsNullOrEmpty(rVal))
                        {
                            valueAsPresent = true;
                            break;
                        }
                    }
                    if (valueAsPresent)
                    {
                        break;
                    }
                }
                if (!valueAsPresent)
                {
                    LayoutCellProperties lyt = CommonData.LayoutCellPropertiesList.Find
                        (p => p.SheetName == ws.Name && p.LayoutName == lytDet.LayoutName && p.RowNo == lytDet.TablePlaceholder.StartRow && p.ColName == lytDet.TablePlaceholder.StartCol);
                    // If the top-left cell has no cell property, the lookup tries the row below in
                    // the same start column. If neither exists, no error is added even though the
                    // layout is empty.
                    if(lyt == null)
                    {
                        lyt = CommonData.LayoutCellPropertiesList.Find
                        (p => p.SheetName == ws.Name && p.LayoutName == lytDet.LayoutName && p.RowNo == lytDet.TablePlaceholder.StartRow + 1 && p.ColName == lytDet.TablePlaceholder.StartCol);
                    }
                    if (lyt != null)
                    {
                        string excelAddress = ws.Name + "!" + lyt.ColName + ":" + lyt.RowNo;
                        string errElSearchStr = lyt.PrimaryElement.ElHref.Split('#')[1];

                        string excelAdd = "Left Label: " + lyt.LeftCustomLabel + "Top Label: " + lyt.TopCustomLabel;
                        ElementLink elLink = new ElementLink() { CellReference = excelAddress.Split('!')[1], SheetName = ws.Name, LinkText = excelAdd };
                        ErrorElement errEle = new ErrorElement() { ElementId = errElSearchStr, ElementContext = string.Empty, ElementValue = string.Empty, IsPrecondElement = false };
                        errEle.ElementLinks.Add(elLink);

                        errRes = new ErrorResult()
                        {
                            ErrorId = ws.Name + "_Rule" + layoutNo.ToString(),
                            DispRuleId = ws.Name + "_Rule" + layoutNo.ToString(),
                            ErrorType = "Error",
                            ErrorMessage = "Please fill the atleast one value in the table.",
                            ErrorQuest = string.Empty,
                            ExtendedLink = string.Empty
                        };
                        errRes.Elements.Add(errEle);
                        layoutErrors.Add(errRes);
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
