/*
 * Turns the validator's CSV output into error rows for display. GetFormulaErrors reads the
 * formula-result files and splits their lines into Header/variable/Footer blocks with
 * GetDictionaryObject. It decodes each failing variable's facts through GetListOfVariables and
 * keeps only blocks whose footer count is positive. ReturnErrorsFromCSV reads the other CSV files
 * and turns calculation-inconsistency, datatype and pattern messages into ErrorAndWarnings rows,
 * using the raw lines of the instance document to find contexts. Element names resolve to ids
 * through the shared GenDataInstance._insd element list, and labels and types through
 * TaxonomyManaging, so that list must be loaded before any method here runs.
 */
namespace iFile.iFileCore.Classes
{
    using System;
    using System.IO;
    using System.Collections.Generic;
    using TaxonomyLoader;
    using System.Configuration;
    using iFile.iFileCustom.Classes;
    using System.Web;
    using System.Linq;
    using System.Text.RegularExpressions;
    using iFile.iFileCustom.Utility;
    /// <summary>
    /// One failed formula rule: the rule's id, type, code and decoded expression, the resolved
    /// element, two description texts and the variables with their facts.
    /// </summary>
    public class FormulaError
    {
        public string id { get; set; }
        public string type { get; set; }
        public string expression { get; set; }
        /// <summary>
        /// Holds the instance ElementId of the element named after the last '_' of the header id,
        /// not the raw name; it stays null when no instance element matches.
        /// </summary>
        public string element { get; set; }
        public string context { get; set; }
        public string errorCode { get; set; }
        public string errorType { get; set; }
        public string errorDescript { get; set; }
        /// <summary>
        /// Filled from the text after the first '[' of a variable line's description field, with
        /// its "ms:" markers and trailing quote removed.
        /// </summary>
        public string errorDescriptar { get; set; }
        public List<Variables> Vars { get; set; }
        public FormulaError()
        {
            // Starts empty so callers can add variables without a null check.
            Vars = new List<Variables>();
        }
        /// <summary>
        /// Decodes one ';'-split variable field into its parent fact (the return value) and the
        /// facts of every bracketed entry (allElementIDs). Both sets are resolved to instance
        /// element ids and standard labels. Entries 0, 1 and 5 are read unconditionally, so the
        /// array must have at least six entries.
        /// </summary>
        private static VariableValues GetListOfVariables(string[] str, ref List<VariableValues> allElementIDs)
        {
            // Replaces whatever list the caller passed, which is why the parameter is ref; earlier
            // contents are not kept.
            allElementIDs = new List<VariableValues>();
            TaxonomyManaging taxMan = new TaxonomyManaging();
            VariableValues varVal = new VariableValues();
            try
            {
                for (int d = 0; d < str.Count(); d++)
                {
                    string eleRecord = str[d];
                    if (string.IsNullOrEmpty(eleRecord))
                    {
                        continue;
                    }
                    // Only entries holding both brackets name an element; other entries, such as
                    // context refs, are read only as the follower of a bracketed one.
                    if (eleRecord.Contains('[') && eleRecord.Contains(']'))
                    {
                        string tempV = eleRecord.Split('[')[1];
                        InstanceElement insEle = GenDataInstance._insd.insEls.Find(p => p.Element == tempV);
                        if (insEle == null)
                        {
                            // Names with no instance element are dropped silently rather than
                            // added with an empty id.
                            continue;
                        }
                        VariableValues ele = new VariableValues();
                        string eleId = insEle.ElementId.ToString();
                        ele.elementId = eleId;
                        string href = taxMan.GetHrefById(insEle.ElementId);
                        if (!string.IsNullOrEmpty(href))
                        {
                            // Uses the standard XBRL label role; when the element has no href, the
                            // id itself stands in as the label below.
                            string label = taxMan.GetLabelValue(href, "http://www.xbrl.org/2003/role/label");
                            ele.elementLable = label;
                        }
                        else
                        {
                            ele.elementLable = ele.elementId;
                        }
                        string value = eleRecord.Split(']')[0];
                        // The context ref is taken from the entry right after the bracketed one,
                        // so entries must come in element/context pairs.
                        ele.contextRef = str[d + 1];
                        ele.value = value;
                        allElementIDs.Add(ele);
                    }
                }
                // The parent's element name is the text after the first '[' of entry 0; it is
                // overwritten with the instance ElementId once resolved.
                varVal.elementId = str[0].Split('[')[1];
                if (!string.IsNullOrEmpty(varVal.elementId))
                {
                    InstanceElement insEle = GenDataInstance._insd.insEls.Find(p => p.Element == varVal.elementId);
                    if (insEle == null)
                    {
                        // An unmatched parent comes back with the raw name in elementId and no
                        // label, context or value.
                        return varVal;
                    }
                    string href = taxMan.GetHrefById(insEle.ElementId);
                    varVal.elementId = insEle.ElementId;
                    if (!string.IsNullOrEmpty(href))
                    {
                        string label = taxMan.GetLabelValue(href, "http://www.xbrl.org/2003/role/label");
                        varVal.elementLable = label;
                    }
                    else
                    {
                        varVal.elementLable = varVal.elementId;
                    }
                }
                varVal.contextRef = str[1];
                // The parent's value is the text before the first ']' of the sixth entry.
                varVal.value = str[5].Split(']')[0];
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return varVal;
        }
        /// <summary>
        /// Builds FormulaError objects from all formula CSV files. Lines are gathered in file
        /// order, grouped into blocks and decoded one block per error. An error is kept only when
        /// its footer reports a positive count.
        /// </summary>
        public static List<FormulaError> GetFormulaErrors(List<string> csvFilPaths)
        {
            // Semicolon-separated element ids whose variables are left out; a missing or empty
            // setting skips nothing.
            string skipelements = ConfigurationSettings.AppSettings["ValidationResultSkipElement"];
            List<string> lstSkipElement = new List<string>();
            if (!string.IsNullOrEmpty(skipelements))
            {
                lstSkipElement = skipelements.Split(char.Parse(";")).ToList<string>();
            }
            int srno = 1;
            TaxonomyManaging taxMan = new TaxonomyManaging();
            List<FormulaError> lstErrors = new List<FormulaError>();
            List<string> totalcsv = new List<string>();
            try
            {
                foreach (string csvRecord in csvFilPaths)
                {
                    string fileName = Path.GetFileNameWithoutExtension(csvRecord);
                    // A substring match, so any file whose name contains the marker is read.
                    // ReturnErrorsFromCSV only excludes the exact name.
                    if (fileName.Contains("FORMULAout"))
                    {
                        List<string> lstRecord = CommonData.GetCSVContentList(csvRecord);
                        totalcsv.AddRange(lstRecord);
                    }
                }
                // Each block starts at a Header line and runs up to the next one.
                Dictionary<int, List<string>> errorBlks = GetDictionaryObject(totalcsv);
                foreach (var blk in errorBlks)
                {
                    List<Variables> lstVars = new List<Variables>();
                    FormulaError error = null;
                    string EleNam = null;
                    string[] ErrorArray = null;
                    string[] FooterArray = null;
                    string[] VarArray = null;
                    string ErrorString = null;
                    // Block-level state: when several variable lines pass the filters, the last
                    // one's descriptions win.
                    string errorDescript = string.Empty;
                    string errorArGescript = string.Empty;
                    foreach (string strArry in blk.Value)
                    {
                        string strError = null;
                        string strVar = null;
                        List<VariableValues> allElementIDs = new List<VariableValues>();
                        // Header fields are split on "##". Field 2 is the rule id and also yields
                        // the element name used for error.element.
                        if (strArry.StartsWith("Header") && !string.IsNullOrEmpty(strArry))
                        {
                            ErrorString = strArry;
                            ErrorArray = System.Text.RegularExpressions.Regex.Split(ErrorString, "##");
                            if (ErrorArray[2].Contains('_'))
                            {
                                // Takes the text after the last '_'. For "rule_Revenue", idx is 4
                                // and len is 12, so Substring gives "_Revenue" and the Replace
                                // leaves "Revenue".
                                int idx = ErrorArray[2].LastIndexOf('_');
                                int len = ErrorArray[2].Length;
                                EleNam = ErrorArray[2].Substring(idx, (len - idx)).Replace("_", string.Empty);
                            }
                            else
                            {
                                EleNam = ErrorArray[2];
                            }
                        }
                        else if (strArry.StartsWith("Footer"))
                        {
                            strError = strArry;
                        }
                        else
                        {
                            strVar = strArry;
                        }
                        if (!string.IsNullOrEmpty(strError))
                        {
                            FooterArray = System.Text.RegularExpressions.Regex.Split(strError, "##");
                        }
                        if (!string.IsNullOrEmpty(strVar))
                        {
                            Variables var = new Variables();
                            VarArray = System.Text.RegularExpressions.Regex.Split(strVar, "##");
                            // Field 1 is the variable's result flag. "NA" and true are skipped, so
                            // only false lines are recorded. Any other text makes
                            // Convert.ToBoolean throw, and that aborts the whole call.
                            if (VarArray[1] == "NA")
                            {
                                continue;
                            }
                            if (Convert.ToBoolean(VarArray[1]))
                            {
                                continue;
                            }
                            errorDescript = VarArray[2];
                            // The description splits at '['. The first part is cleaned into
                            // errorDescript and the second into errorArGescript.
                            List<string> strVariableDescription = errorDescript.Split('[').ToList<string>();
                            if (strVariableDescription != null && strVariableDescription.Count > 0)
                            {
                                // Strips the "en:" marker with or without a leading quote, then
                                // one trailing quote.
                                errorDescript = strVariableDescription[0].Replace("\"en:", string.Empty);
                                errorDescript = errorDescript.Replace("en:", string.Empty);
                                if (errorDescript.EndsWith("\""))
                                {
                                    errorDescript = errorDescript.Substring(0, errorDescript.Length - 1);
                                }
                                if (strVariableDescription.Count > 1)
                                {
                                    errorArGescript = strVariableDescription[1].Replace("]\"ms:", string.Empty);
                                    errorArGescript = errorArGescript.Replace("]ms:", string.Empty);
                                    if (errorArGescript.EndsWith("\""))
                                    {
                                        errorArGescript = errorArGescript.Substring(0, errorArGescript.Length - 1);
                                    }
                                }
                            }
                           
                            // Fields from index 3 on that contain ';' carry the variable's facts;
                            // fields without ';' are ignored.
                            for (int k = 3; k < VarArray.Length; k++)
                            {
                                if(VarArray[k].Contains(";"))
                                {
                                    string[] eleVar = Regex.Split(VarArray[k], ";");
                                    // The name is the text between the first and second double
                                    // quotes, cut before '['. For a"Assets[1]" this gives
                                    // "Assets". Each such field overwrites it, so the last field's
                                    // name is kept.
                                    var.varName = VarArray[k].Split("\"".ToCharArray())[1].Split('[')[0];
                                    List<VariableValues> allElementID = new List<VariableValues>();
                                    VariableValues parentvariable = GetListOfVariables(eleVar, ref allElementID);
                                    // The skip test uses the parent's id for the parent and for
                                    // every child, so a skipped parent drops the whole field's
                                    // facts.
                                    if (!lstSkipElement.Contains(parentvariable.elementId))
                                    {
                                        allElementIDs.Add(parentvariable);
                                    }
                                    foreach (VariableValues variable in allElementID)
                                    {
                                        if (!lstSkipElement.Contains(parentvariable.elementId))
                                        {
                                            allElementIDs.Add(variable);
                                        }
                                    }
                                }

                            }
                            
                            // allElementIDs is shared by all fields of this line, so lstVarVal
                            // holds the facts of every ';' field together.
                            var.lstVarVal = allElementIDs;
                            lstVars.Add(var);
                        }
                    }
                    // Needs both a Header and a Footer in the block. Otherwise ErrorArray or
                    // FooterArray is still null here and the block throws.
                    error = new FormulaError();
                    error.type = ErrorArray[1];
                    error.id = ErrorArray[2];
                    error.errorCode = ErrorArray[3];
                    InstanceElement eleName = GenDataInstance._insd.insEls.Find(p => p.Element == EleNam);
                    if (eleName != null)
                    {
                        error.element = eleName.ElementId;
                    }
                    error.errorType = "Error";
                    // Without a seventh header field the type stays "Error"; with one, only
                    // "ERROR" keeps it, and anything else becomes "Warning".
                    if (ErrorArray.Length > 6)
                    {
                        error.errorType = ErrorArray[6] == "ERROR" ? "Error" : "Warning";
                    }
                    if (CommonData.lstWarningFormula != null && CommonData.lstWarningFormula.Count > 0)
                    {
                        // Rule ids listed in CommonData.lstWarningFormula are always downgraded to
                        // Warning, overriding the header.
                        if (CommonData.lstWarningFormula.Contains(error.id))
                        {
                            error.errorType = "Warning";
                        }
                    }
                    // The expression field is HTML-decoded so entities such as &lt; read as their
                    // characters.
                    error.expression = HttpUtility.HtmlDecode(ErrorArray[4]);
                    error.Vars = lstVars;
                    error.errorDescript = errorDescript;
                    error.errorDescriptar = errorArGescript;
                    // Footer field 2 must parse as an integer; a zero count means the rule passed,
                    // so no error is added.
                    if (Convert.ToInt32(FooterArray[2]) > 0)
                    {
                        lstErrors.Add(error);
                    }
                    srno++;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return lstErrors;
        }
        /// <summary>
        /// Groups lines into blocks keyed 1, 2, 3 in order, starting a new block at each "Header"
        /// line. For ["Header a","x","Footer","Header b","y"] the result is {1: first three lines,
        /// 2: last two}. Lines before the first Header form block 1 on their own, and an empty
        /// input gives an empty dictionary.
        /// </summary>
        private static Dictionary<int, List<string>> GetDictionaryObject(List<string> csvRecordListFinal)
        {
            int outputbatchcount = 1;
            List<string> strArray = new List<string>();
            Dictionary<int, List<string>> dict = new Dictionary<int, List<string>>();
            for (int h = 0; h <= csvRecordListFinal.Count - 1; h++)
            {
                if (csvRecordListFinal[h].StartsWith("Header"))
                {
                    // The Count check stops an empty block being stored when the very first line
                    // is a Header.
                    if (strArray.Count > 0)
                    {
                        dict.Add(outputbatchcount, strArray);
                        outputbatchcount = outputbatchcount + 1;
                    }
                    strArray = new List<string>();
                }
                strArray.Add(csvRecordListFinal[h]);
            }
            // The last block has no following Header, so it is added after the loop.
            if (strArray != null && strArray.Count > 0)
            {
                dict.Add(outputbatchcount, strArray);
            }
            return dict;
        }


        /// <summary>
        /// Builds ErrorAndWarnings rows from every CSV file except the one named exactly
        /// FORMULAout. Recognised lines are calculation inconsistencies (x67 codes),
        /// datatype/complex-type errors and pattern errors; lines matching none are ignored. SrNo
        /// numbers the kept rows from 1 in order.
        /// </summary>
        public static List<ErrorAndWarnings> ReturnErrorsFromCSV(List<string> csvFileList, string instDocFileName, InstanceData insd)
        {
            // The instance file is read before the null check, so it must exist even when there
            // are no CSV files. Its lines are later indexed by the validator's 1-based line
            // numbers.
            string[] strdataArray = File.ReadAllLines(instDocFileName);
            List<ErrorAndWarnings> errorAndWarnings = new List<ErrorAndWarnings>();
            if (csvFileList == null)
            {
                return errorAndWarnings;
            }
            int srno = 1;
            List<ScaleDetails> lstScaleDetails = ScaleDetails.GetScales();
            string globalscale = GetPlaceholderValue.GlobalScale();
            List<string> lsterrors = new List<string>();
            foreach (string csvRecord in csvFileList)
            {
                string fileName = Path.GetFileNameWithoutExtension(csvRecord);
                if (fileName == "FORMULAout")
                {
                    continue;
                }
                List<string> lstRecord = CommonData.GetCSVContentList(csvRecord);
                lsterrors.AddRange(lstRecord);
            }
            if (lsterrors.Count == 0 || lsterrors == null)
            {
                return errorAndWarnings;
            }
            TaxonomyManaging _taxman = new TaxonomyManaging();
            foreach (string error in lsterrors)
            {
                // Calculation inconsistency. Fields split on "##" are 0 code, 1 E/W, 2 line, 3
                // column and 5 message. The message names a PARENT fact, then CHILD facts, with
                // "@name =", "@context =", "@unit =" and "@fact ="/"@value =" markers.
                if (error.Contains("x67_1#") || error.Contains("x67#"))
                {
                    string[] temperrAr = error.Split(new string[] { "##" }, StringSplitOptions.None);
                    ErrorAndWarnings objError = new ErrorAndWarnings();
                    objError.SrNo = Convert.ToString(srno);
                    objError.code = temperrAr[0];
                    // Both E and W map to "Error" here.
                    if (temperrAr[1] == "E")
                    {
                        objError.type = "Error";
                    }
                    else if (temperrAr[1] == "W")
                    {
                        objError.type = "Error";
                    }
            
                    objError.lineNo = temperrAr[2];
                    objError.column = temperrAr[3];
                    objError.description = Constant.LRM + temperrAr[5];
                    // Removes the fixed heading phrases, including the non-breaking spaces, so
                    // only the fact details remain to be parsed.
                    objError.description = objError.description.Replace("(5.2.5 The\u00A0<calculationLink>\u00A0element)  ", string.Empty);
                    objError.description = objError.description.Replace("5.2.5 [InconsistentCalculation] :", string.Empty);
                    int startIdx = objError.description.IndexOf("PARENT ");
                    int endIdx = objError.description.IndexOf("CHILD ");
                    // The parent part runs from "PARENT " up to, but not including, the character
                    // before "CHILD ". Both markers must be present, or Substring throws.
                    string strparent = objError.description.Substring(startIdx, (endIdx - (startIdx + 1)));
                    startIdx = strparent.IndexOf("@name =");
                    // The name ends at "@fact"; messages without it fall back to "@value". The
                    // character just before the marker is dropped.
                    endIdx = strparent.IndexOf("@fact");
                    if (endIdx == -1)
                    {
                        endIdx = strparent.IndexOf("@value");
                    }
                    string elementString = strparent.Substring(startIdx, (endIdx - (startIdx + 1)));
                    elementString = elementString.Replace("@name =", string.Empty).Trim();
                    InstanceElement insEle = GenDataInstance._insd.insEls.Find(p => p.Element == elementString);
                    // Throws when the name has no instance element, which ends the whole call,
                    // since this branch has no catch.
                    objError.elementId = insEle.ElementId;
                    XsdElement xsdelement = _taxman.GetXsdElementById(insEle.ElementId);
                    int scalevalue = 1;
                    // Only monetary items are scaled. The divisor is the multiplier of the first
                    // scale whose label or Arabic label equals the global scale; it stays 1 when
                    // none matches.
                    if (xsdelement.Type == "http://www.xbrl.org/2003/instance:monetaryItemType")
                    {
                        foreach (ScaleDetails scaleValue in lstScaleDetails)
                        {
                            if (scaleValue.ScaleArabicLabel == globalscale || scaleValue.ScaleLabel == globalscale)
                            {
                                scalevalue = Convert.ToInt32(scaleValue.ScaleMultiplier);
                                break;
                            }
                        }
                    }
                    string contxt = elementString;
                    // The first "@context =" in the message is taken, which is the parent's, since
                    // PARENT comes before CHILD.
                    startIdx = objError.description.IndexOf("@context =");
                    endIdx = objError.description.IndexOf("@unit =");
                    string contextVal = objError.description.Substring(startIdx, (endIdx - (startIdx + 1)));
                    objError.contextRef = contextVal.Replace("@context =", string.Empty).Trim();
                    startIdx = objError.description.IndexOf("CHILD ");
                    // Takes everything from "CHILD " to the end except the final character.
                    string childEle = objError.description.Substring(startIdx, (objError.description.Length - (startIdx + 1)));
                    childEle = childEle.Replace("CHILD ", string.Empty);
                    // Children are comma-separated; each is parsed for its name like the parent
                    // and added to cellAddress.
                    List<string> childElements = childEle.Split(',').ToList<string>();
                    if (childElements != null && childElements.Count > 0)
                    {
                        foreach (string childEle1 in childElements)
                        {
                            string newId = childEle1.Replace("[", string.Empty);
                            startIdx = newId.IndexOf("@name =");
                            endIdx = newId.IndexOf("@fact");
                            if (endIdx == -1)
                            {
                                endIdx = newId.IndexOf("@value");
                            }
                            string tempElementId = newId.Substring(startIdx, (endIdx - (startIdx + 1)));
                            elementString = tempElementId.Replace("@name =", string.Empty).Trim();
                            InstanceElement insEle1 = GenDataInstance._insd.insEls.Find(p => p.Element == elementString);
                            objError.cellAddress.Add(insEle1.ElementId);
                            // After the loop, xsdelement holds the last child's definition, so the
                            // monetary suffix below follows that child's type, while the divisor
                            // came from the parent's.
                            xsdelement = _taxman.GetXsdElementById(insEle1.ElementId);
                        }
                    }
                    // The parent's id goes first, so cellAddress lists the parent and then its
                    // children in message order.
                    objError.cellAddress.Insert(0, objError.elementId);
                    string fact = "@fact =";
                    endIdx = objError.description.IndexOf(fact);
                    if (endIdx == -1)
                    {
                        fact = "@value =";
                        endIdx = objError.description.IndexOf(fact);
                    }
                    // The search starts one past the marker to skip the space after '='. With
                    // "@fact =" at index 10, the value starts at 17 as " 2500", the next space is
                    // found at 22, and Substring(17, 5) trimmed gives "2500".
                    int nextSpaceIdx = objError.description.IndexOf(" ", (endIdx + fact.Length + 1));
                    string factstr = string.Empty;
                    // endIdx > 0 and a following space are required; a missing marker, or a value
                    // at the very end of the message, leaves the number out of the summary.
                    if (endIdx > 0 && nextSpaceIdx > 0)
                    {
                        factstr = objError.description.Substring((endIdx + fact.Length), (nextSpaceIdx - fact.Length - endIdx)).Trim();
                        double tempVal = 0;
                        if (double.TryParse(factstr, out tempVal))
                        {
                            double tempValue = Math.Round(tempVal / scalevalue, 3);
                            // Divides by the scale and rounds to 3 places. 2500000 with a
                            // multiplier of 1000 becomes "2,500", followed by " [scale]" for
                            // monetary types.
                            factstr = Math.Round(tempVal / scalevalue, 3).ToString("#,##0.###").Trim('.');
                            if (xsdelement.Type == "http://www.xbrl.org/2003/instance:monetaryItemType")
                            {
                                factstr = factstr + " [" + globalscale + "]";
                            }
                        }
                        contxt = contxt + " = " + factstr;
                    }
                    endIdx = objError.description.IndexOf("@actualsumofchildren = ");
                    // This marker includes its trailing space, so no extra offset or Trim is
                    // needed before parsing.
                    nextSpaceIdx = objError.description.IndexOf(" ", (endIdx + "@actualsumofchildren = ".Length));
                    factstr = string.Empty;
                    if (endIdx > 0 && nextSpaceIdx > 0)
                    {
                        factstr = objError.description.Substring((endIdx + "@actualsumofchildren = ".Length), (nextSpaceIdx - "@actualsumofchildren = ".Length - endIdx));
                        double tempVal = 0;
                        if (double.TryParse(factstr, out tempVal))
                        {
                            double tempValue = Math.Round(tempVal / scalevalue, 3);
                            factstr = Math.Round(tempVal / scalevalue, 3).ToString("#,##0.###").Trim('.');
                            if (xsdelement.Type == "http://www.xbrl.org/2003/instance:monetaryItemType")
                            {
                                factstr = factstr + " [" + globalscale + "]";
                            }
                        }
                        contxt = contxt + " actual-sum-of-children = " + factstr;
                    }
                    // The raw message is replaced by a fixed sentence and the summary, for example
                    // "Revenue = 2,500 [scale] actual-sum-of-children = 2,400 [scale]".
                    objError.description = "Value of Parent Reported is inconsistent with calculation relationship defined in Taxonomy" + Environment.NewLine + contxt;
                    errorAndWarnings.Add(objError);
                    srno = srno + 1;
                }
                else if (error.Contains("cvc-datatype-valid") || error.Contains("cvc-complex-type.2.2"))
                {
                    string[] temperrAr = error.Split(new string[] { "##" }, StringSplitOptions.None);
                    ErrorAndWarnings objError = new ErrorAndWarnings();
                    objError.SrNo = Convert.ToString(srno);
                    objError.code = temperrAr[0];
                    // E and W both become "Error"; any other flag leaves type unset.
                    if (temperrAr[1] == "E" || temperrAr[1] == "W")
                    {
                        objError.type = "Error";
                    }
                    objError.lineNo = temperrAr[2];
                    objError.column = temperrAr[3];
                    objError.description = temperrAr[5];
                    if (objError.description.Contains(':'))
                    {
                        objError.description = objError.description.Substring(objError.description.IndexOf(':') + 1).Trim();
                    }
                    try
                    {
                        // Lookups here are logged and skipped on failure, so the row is still
                        // added with whatever fields were set. Matching uses StartsWith, so
                        // instance lines must not be indented.
                        string lineno = strdataArray[Convert.ToInt32(objError.lineNo) - 1];
                        if (lineno.StartsWith("<xbrldi:typedMember"))
                        {
                            string contextId = string.Empty;
                          // For a typed dimension member, the scan walks back to the nearest
                          // enclosing context opening tag.
                          for (int i = Convert.ToInt32(objError.lineNo) - 2; i >= 0; i--)
                            {
                                if (strdataArray[i].StartsWith("<xbrli:context"))
                                {
                                    // Strips the tag prefix, then the closing '>' and quotes:
                                    // <xbrli:context id="c1"> gives "c1".
                                    contextId = strdataArray[i].Substring("<xbrli:context id=".Length).Trim('>').Trim('"');
                                    break;
                                }
                            }
                            if (!string.IsNullOrEmpty(contextId))
                            {
                                objError.contextRef = contextId;
                                // Uses the insd argument, not the shared instance list, and takes
                                // the first fact that uses this context for the element id and
                                // Excel address.
                                InstanceElement insEle = insd.insEls.Find(p => p.contextRef == contextId);
                                objError.elementId = insEle.ElementId;
                                objError.cellAddress = new List<string>() { insEle.ExcelAddress };
                            }
                        }
                        else
                        {
                            // The element name is the text after the first ':' up to the first
                            // space; <p:Revenue contextRef="c1"> gives "Revenue".
                            string elName = lineno.Substring(lineno.IndexOf(':') + 1).Split(' ')[0];
                            InstanceElement insEle = GenDataInstance._insd.insEls.Find(p => p.Element == elName);
                            objError.elementId = insEle.ElementId;
                            if (error.Contains("cvc-complex-type.2.2"))
                            {
                                string existingElement = string.Empty;
                                XsdElement xsdElement = _taxman.GetElementDetailByHref(insEle.ElementHref, ref existingElement);
                                string typeValue = xsdElement.Type;
                                string[] typeArr = typeValue.Split(':');
                                string datatype = typeArr[2];
                                objError.description = LngLbl.Get("Data entered must be of valid type for '", CommonData._ToolLanguage) + datatype;
                            }
                            // Skips "contextRef=" and its opening quote, cuts at the first '>' and
                            // trims quotes.
                            objError.contextRef = lineno.Substring(lineno.IndexOf("contextRef=") + "contextRef=".Length + 1).Split('>')[0].Trim('"');
                        }
                    }
                    catch (Exception ex)
                    {
                        ApplicationLog.WriteLog(ex);
                    }
                    errorAndWarnings.Add(objError);
                    srno = srno + 1;
                }
                else if (error.Contains("cvc-pattern-valid"))
                {
                    string[] temperrAr = error.Split(new string[] { "##" }, StringSplitOptions.None);
                    ErrorAndWarnings objError = new ErrorAndWarnings();
                    objError.SrNo = Convert.ToString(srno);
                    objError.code = temperrAr[0];
                    // Rows with a single field keep only their code.
                    if (temperrAr.Length > 1)
                    {
                        if (temperrAr[1] == "E")
                        {
                            objError.type = "Error";
                        }
                        else if (temperrAr[1] == "W")
                        {
                            objError.type = "Error";
                        }
                        objError.lineNo = temperrAr[2];
                        objError.column = temperrAr[3];
                        objError.description = Constant.LRM + temperrAr[5];
                        if (objError.code == "d26")
                        {
                            string elementString = string.Empty;
                            int startIdx = objError.description.IndexOf("@context =");
                            int endIdx = objError.description.IndexOf("@unit =");
                            string contxt = objError.description.Substring(startIdx, (endIdx - (startIdx + 1)));
                            objError.contextRef = contxt.Replace("@context =", string.Empty).Trim();
                            startIdx = objError.description.IndexOf("@name =");
                            endIdx = objError.description.IndexOf("@fact");
                            if (endIdx == -1)
                            {
                                endIdx = objError.description.IndexOf("@value");
                            }

                            elementString = objError.description.Substring(startIdx, (endIdx - (startIdx + 1)));
                            elementString = elementString.Replace("@name =", string.Empty).Trim();
                            InstanceElement insEle = GenDataInstance._insd.insEls.Find(p => p.Element == elementString);
                            objError.elementId = insEle.ElementId;
                        }
                    }
                    errorAndWarnings.Add(objError);
                    srno = srno + 1;
                }
            }
            return errorAndWarnings;
        }
    }
}
