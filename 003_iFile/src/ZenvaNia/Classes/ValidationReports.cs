/*
 * Loads validation output from XML files into report objects and links reported elements back to
 * spreadsheet cells. LoadErrorDetails reads per-rule message definitions, GetXBRLValidatorErrors
 * flattens a nested validator report into numbered entries with duplicates dropped, and
 * GetFormulaValidationErrors collects failed assertions together with the facts bound to each
 * variable. GetElementLinks then walks a list of ErrorResult objects, matches each ErrorElement
 * against InstanceData.insEls by element id and optional context, and fills its ElementLinks from
 * the shared CommonData.LayoutCellPropertiesList. The three loaders rethrow any parse failure,
 * while GetElementLinks silently catches everything.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.IO;
using System.Web;
using TaxonomyLoader;
using iFile.Classes;

namespace ZenvaNia.Classes
{
    /// <summary>
    /// Stateless holder for GetElementLinks, which changes the ErrorElement objects inside the list
    /// it is given.
    /// </summary>
    public class ValidationErrors
    {
        /// <summary>
        /// The list reference is never replaced; only the ErrorElement objects in it are changed,
        /// by replacing ElementLinks and sometimes ElementValue. An instance href with no '#' makes
        /// the Split index throw inside FindAll, and the outer catch then ends the whole walk, so
        /// later elements keep whatever links they had before.
        /// </summary>
        public void GetElementLinks(ref List<ErrorResult> errList, InstanceData InscData)
        {
            try
            {
                foreach (ErrorResult rule in errList)
                {
                    // Rules whose Elements field was set to null or left empty are skipped without
                    // error.
                    if (rule.Elements != null && rule.Elements.Count > 0)
                    {
                        foreach (ErrorElement err in rule.Elements)
                        {
                            // Elements without an id are not touched at all and keep their
                            // existing ElementLinks, which is the empty list from the constructor
                            // unless a caller set something else.
                            if (!string.IsNullOrEmpty(err.ElementId))
                            {
                                // A new list for each element, assigned at the end, so calling
                                // this method twice replaces links instead of adding to them.
                                List<ElementLink> linkList = new List<ElementLink>();
                                List<InstanceElement> insEls = null;
                                // With a context, both the context and the id after '#' must
                                // match; without one, every context of the id matches, so a fact
                                // reported for several periods gets one link per matching instance
                                // element. For example, the href "schema.xsd#abc_Revenue" gives
                                // "abc_Revenue".
                                if (!string.IsNullOrEmpty(err.ElementContext))
                                    insEls = InscData.insEls.FindAll(p => p.contextRef == err.ElementContext && p.ElementHref.Split('#')[1] == err.ElementId);
                                else
                                    insEls = InscData.insEls.FindAll(p => p.ElementHref.Split('#')[1] == err.ElementId);

                                if (insEls != null && insEls.Count > 0)
                                {
                                    foreach (InstanceElement insEl in insEls)
                                    {
                                        // Instance elements without a spreadsheet address give no
                                        // link.
                                        if (!string.IsNullOrEmpty(insEl.ExcelAddress))
                                        {
                                            // A malformed address, such as one missing '!' or ':'
                                            // or having a non-numeric row, throws here, and the
                                            // empty catch skips only this instance element.
                                            try
                                            {
                                                // The address is read as "Sheet!Column:Row": for
                                                // example, "BalanceSheet!C:12" gives the sheet
                                                // "BalanceSheet", the cellAddress "C:12", the column
                                                // "C" and the row 12.
                                                string sheetName = insEl.ExcelAddress.Split('!')[0];
                                                string cellAddress = insEl.ExcelAddress.Split('!')[1];
                                                string colName = cellAddress.Split(':')[0];
                                                int rowNo = Convert.ToInt32(cellAddress.Split(':')[1]);

                                                // The match needs the same sheet, column and row,
                                                // and Find returns the first such layout entry.
                                                // Without a layout entry the instance element gives
                                                // no link.
                                                LayoutCellProperties prop = CommonData.LayoutCellPropertiesList.Find(p => p.SheetName == sheetName && p.ColName == colName && p.RowNo == rowNo);

                                                if (prop != null)
                                                {
                                                    // For percentage cells the element value becomes the
                                                    // text shown in the cell. When several matches are
                                                    // percentage cells, the last one processed sets the
                                                    // value.
                                                    if (prop.Datatype == CustomDatatype.percentageType)
                                                    {
                                                        err.ElementValue = prop.CellText;
                                                    }

                                                    ElementLink link = new ElementLink();
                                                    link.SheetName = sheetName;
                                                    link.CellReference = cellAddress;
                                                    // The labels are joined with no separator after the
                                                    // left label, so a left label "Sales" and a top
                                                    // label "Current" give "Left Label: SalesTop Label:
                                                    // Current".
                                                    link.LinkText = "Left Label: " + prop.LeftCustomLabel + "Top Label: " + prop.TopCustomLabel;

                                                    linkList.Add(link);
                                                }
                                            }
                                            catch
                                            { }
                                        }
                                    }
                                }

                                // Replaces the previous links even when nothing matched, which
                                // leaves an empty list.
                                err.ElementLinks = linkList;
                            }
                        }
                    }
                }
            }
            catch
            {
            }
        }
    }

    /// <summary>
    /// One failed rule with its identifiers, message texts and the elements involved, which
    /// GetElementLinks later ties to cells.
    /// </summary>
    public class ErrorResult
    {
        private string _errorId;
        public string ErrorId
        {
            get { return _errorId; }
            set { _errorId = value; }
        }
        private string _dispRuleId;
        public string DispRuleId
        {
            get { return _dispRuleId; }
            set { _dispRuleId = value; }
        }
        private string _errorType;
        public string ErrorType
        {
            get { return _errorType; }
            set { _errorType = value; }
        }
        private string _errorMessage;
        public string ErrorMessage
        {
            get { return _errorMessage; }
            set { _errorMessage = value; }
        }
        private string _errorQuest;
        public string ErrorQuest
        {
            get { return _errorQuest; }
            set { _errorQuest = value; }
        }
        private string _extLink;
        public string ExtendedLink
        {
            get { return _extLink; }
            set { _extLink = value; }
        }
        /// <summary>
        /// Public field, so callers can set it to null; GetElementLinks checks for that before
        /// walking it.
        /// </summary>
        public List<ErrorElement> Elements;

        public ErrorResult()
        {
            Elements = new List<ErrorElement>();
        }

        /// <summary>
        /// Returns an empty list when the file does not exist. Only RuleErrorMesg children of a
        /// root named exactly ErrorMesgDetails are read, so a root with another name also gives an
        /// empty list. Every attribute read below is required: a missing one throws a
        /// NullReferenceException, which is rethrown.
        /// </summary>
        public static List<ErrorDetails> LoadErrorDetails(string errorPath)
        {
            List<ErrorDetails> errList = new List<ErrorDetails>();
            try
            {

                if (File.Exists(errorPath))
                {
                    XDocument doc = XDocument.Load(errorPath);

                    var results = from x in doc.Elements("ErrorMesgDetails").Elements("RuleErrorMesg")
                                  select x;

                    foreach (XElement xe in results)
                    {
                        ErrorDetails err = new ErrorDetails();
                        err.preconditionElementsList = new List<string>();
                        err.elementList = new List<string>();

                        err.ruleId = xe.Attribute("RuleId").Value;
                        err.displayId = xe.Attribute("DispRuleId").Value;
                        err.errorType = xe.Attribute("ErrorType").Value;
                        // The message and question attributes hold HTML-encoded text, so "&lt;"
                        // becomes "<" before it is stored.
                        err.errorMeassage = HttpUtility.HtmlDecode(xe.Attribute("ErrorMesg").Value);
                        err.errorQuest = HttpUtility.HtmlDecode(xe.Attribute("ErrorQuest").Value);
                        err.elementToDisp = xe.Attribute("ElementToDisp").Value;
                        err.fieldNeedToShow = xe.Attribute("FieldNeedToShow").Value;

                        // Only direct children are read. Each Elements child adds its ElementID to
                        // elementList and each Precondition child adds one to
                        // preconditionElementsList, in document order, and other children are
                        // ignored.
                        foreach (XElement xe1 in xe.Elements())
                        {
                            if (xe1.Name.LocalName == "Elements")
                            {
                                err.elementList.Add(xe1.Attribute("ElementID").Value);
                            }
                            else if (xe1.Name.LocalName == "Precondition")
                            {
                                err.preconditionElementsList.Add(xe1.Attribute("ElementID").Value);
                            }
                        }

                        errList.Add(err);
                    }
                }
            }
            catch
            {
                // A bare throw keeps the original stack trace; no partial list is returned.
                throw;
            }
            return errList;
        }
    }

    /// <summary>
    /// One element named by an error. GetElementLinks fills ElementLinks and may overwrite
    /// ElementValue with the displayed cell text.
    /// </summary>
    public class ErrorElement
    {
        public List<ElementLink> ElementLinks;
        private string _elementId;
        public string ElementId
        {
            get { return _elementId; }
            set { _elementId = value; }
        }
        private string _elementContext;
        public string ElementContext
        {
            get { return _elementContext; }
            set { _elementContext = value; }
        }
        private string _elementValue;
        public string ElementValue
        {
            get { return _elementValue; }
            set { _elementValue = value; }
        }
        private bool _isPrecondElement;
        public bool IsPrecondElement
        {
            get { return _isPrecondElement; }
            set { _isPrecondElement = value; }
        }

        public ErrorElement()
        {
            ElementLinks = new List<ElementLink>();
        }
    }

    /// <summary>
    /// A pointer to a worksheet cell. CellReference keeps the "Column:Row" form taken from the
    /// instance address, for example "C:12", not the joined "C12" form.
    /// </summary>
    public class ElementLink
    {
        private string _linkText;
        public string LinkText
        {
            get { return _linkText; }
            set { _linkText = value; }
        }
        private string _sheetName;
        public string SheetName
        {
            get { return _sheetName; }
            set { _sheetName = value; }
        }
        private string _cellRef;
        public string CellReference
        {
            get { return _cellRef; }
            set { _cellRef = value; }
        }
    }

    /// <summary>
    /// One validator report entry after duplicate removal. SrNo is its 1-based position among the
    /// entries that were kept.
    /// </summary>
    public class XBRLValidatorError
    {
        private string _SrNo;
        public string SrNo
        {
            get { return _SrNo; }
            set { _SrNo = value; }
        }

        private string _elId;
        public string elementId
        {
            get { return _elId; }
            set { _elId = value; }
        }

        private string _extLink;
        public string extLink
        {
            get { return _extLink; }
            set { _extLink = value; }
        }

        private string _elName;
        public string elementName
        {
            get { return _elName; }
            set { _elName = value; }
        }

        private string _eleLable;
        public string elementLbl
        {
            get { return _eleLable; }
            set { _eleLable = value; }
        }

        private string _type;
        public string type
        {
            get { return _type; }
            set { _type = value; }
        }

        private string _code;
        public string code
        {
            get { return _code; }
            set { _code = value; }
        }

        private string _description;
        public string description
        {
            get { return _description; }
            set { _description = value; }
        }

        private string _lineNo;
        public string lineNo
        {
            get { return _lineNo; }
            set { _lineNo = value; }
        }

        private string _name;
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// Created empty by the constructor and not filled by GetXBRLValidatorErrors.
        /// </summary>
        private List<string> _cellAddr;
        public List<string> cellAddress
        {
            get { return _cellAddr; }
            set { _cellAddr = value; }
        }

        private string _contextRef;
        public string contextRef
        {
            get { return _contextRef; }
            set { _contextRef = value; }
        }

        private string _eleVal;
        public string elementVal { get { return _eleVal; } set { _eleVal = value; } }


        public XBRLValidatorError()
        {
            cellAddress = new List<string>();
        }

        /// <summary>
        /// Builds one entry for each Description and ElementName pair inside each Error, and drops
        /// pairs that match an entry already kept.
        /// </summary>
        public static List<XBRLValidatorError> GetXBRLValidatorErrors(string filePath)
        {
            int errNo = 1;
            List<XBRLValidatorError> xbrlErrorList = new List<XBRLValidatorError>();
            try
            {
                // A missing report is not an error here and gives an empty list.
                if (!File.Exists(filePath))
                {
                    return xbrlErrorList;
                }

                XDocument doc = XDocument.Load(filePath);

                // Descendants() returns elements at every depth, so a filename nested two levels
                // below ErrorDetail is reached once through each ancestor; the duplicate check
                // below collapses those repeats. Skipping FRTA, FRIS and FORMULA, in any letter
                // case, stops only that element from being a starting point, because its own
                // descendants still come up as starting points of their own.
                foreach (XElement rootElement in doc.Descendants("ErrorDetail"))
                {
                    foreach (XElement elements in rootElement.Descendants())
                    {
                        if (elements.Name.LocalName.ToUpper() != "FRTA" && elements.Name.LocalName.ToUpper() != "FRIS" && elements.Name.LocalName.ToUpper() != "FORMULA")
                        {
                            foreach (XElement filename in elements.Descendants("filename"))
                            {
                                foreach (XElement error in filename.Descendants("Error"))
                                {
                                    foreach (XElement desc in error.Descendants("Description"))
                                    {
                                        // Every Description is paired with every ElementName in
                                        // the same Error, so an Error with two descriptions and
                                        // three element names gives six candidates.
                                        foreach (XElement element in error.Descendants("ElementName"))
                                        {
                                            bool exists = false;
                                            XBRLValidatorError xbrlErr = new XBRLValidatorError();
                                            // SrNo is assigned before the duplicate check, but
                                            // errNo advances only when the entry is kept, so kept
                                            // entries are numbered 1, 2, 3 with no gaps.
                                            xbrlErr.SrNo = errNo.ToString();
                                            if (element.Attribute("elementId") != null)
                                                xbrlErr.elementId = element.Attribute("elementId").Value.ToString();
                                            if (element.Attribute("extendedLink") != null)
                                                xbrlErr.extLink = element.Attribute("extendedLink").Value.ToString();

                                            // The name, Type, code and linenumber attributes are
                                            // required. A missing one throws, which clears the
                                            // list and rethrows.
                                            xbrlErr.name = filename.Attribute("name").Value.ToString();
                                            xbrlErr.type = error.Attribute("Type").Value.ToString();
                                            xbrlErr.code = error.Attribute("code").Value.ToString();
                                            xbrlErr.description = desc.Value.ToString();
                                            xbrlErr.lineNo = element.Attribute("linenumber").Value.ToString();
                                            xbrlErr.elementName = element.Value.ToString();


                                            // XAttribute.Value is never null, so the first branch
                                            // is used when linenumber is not empty and an
                                            // elementId attribute exists. In that case a duplicate
                                            // has the same elementId, extLink and lineNo.
                                            // Otherwise the stored entry's elementId is compared
                                            // with the new entry's elementName, together with
                                            // description, type and code.
                                            foreach (XBRLValidatorError xe in xbrlErrorList)
                                            {
                                                if (xbrlErr.lineNo != null && xbrlErr.lineNo != string.Empty && xbrlErr.elementId != null)
                                                {
                                                    if (xe.elementId == xbrlErr.elementId && xe.extLink == xbrlErr.extLink && xe.lineNo == xbrlErr.lineNo)
                                                    {
                                                        exists = true;
                                                    }
                                                }
                                                else
                                                {
                                                    if (xe.elementId == xbrlErr.elementName && xe.description == xbrlErr.description &&
                                                        xe.type == xbrlErr.type && xe.code == xbrlErr.code)
                                                    {
                                                        exists = true;
                                                    }
                                                }
                                                // One match is enough, so the scan stops at the
                                                // first duplicate.
                                                if (exists)
                                                    break;
                                            }

                                            if (!exists)
                                            {
                                                xbrlErrorList.Add(xbrlErr);
                                                errNo++;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
                // The partly filled list is emptied and the exception goes to the caller, so no
                // partial results come out of this method.
                xbrlErrorList.Clear();
                throw;
            }

            return xbrlErrorList;
        }
    }

    /// <summary>
    /// One failed result of a formula assertion, with the variables and fact values that were bound
    /// when it failed.
    /// </summary>
    public class FormulaValidationError
    {
        private string _id;
        public string id
        {
            get { return _id; }
            set { _id = value; }
        }

        private string _type;
        public string type
        {
            get { return _type; }
            set { _type = value; }
        }

        private string _expression;
        public string expression
        {
            get { return _expression; }
            set { _expression = value; }
        }

        private string _element;
        public string element
        {
            get { return _element; }
            set { _element = value; }
        }

        private string _context;
        public string context
        {
            get { return _context; }
            set { _context = value; }
        }

        private string _errorCode;
        public string errorCode
        {
            get { return _errorCode; }
            set { _errorCode = value; }
        }

        private string _errorType;
        public string errorType
        {
            get { return _errorType; }
            set { _errorType = value; }
        }

        private string _errorDescript;
        public string errorDescript
        {
            get { return _errorDescript; }
            set { _errorDescript = value; }
        }

        private List<Variables> _vars;
        public List<Variables> Vars
        {
            get { return _vars; }
            set { _vars = value; }
        }

        public FormulaValidationError()
        {
            Vars = new List<Variables>();
        }

        /// <summary>
        /// Returns an empty list for a missing file and for an empty file. Each result with value
        /// "false", in any letter case, under each assertion becomes one entry, so an assertion
        /// with two failed results gives two entries with the same id.
        /// </summary>
        public static List<FormulaValidationError> GetFormulaValidationErrors(string filePath)
        {
            List<FormulaValidationError> formulaErrorlist = new List<FormulaValidationError>();
            try
            {
                TaxonomyManaging taxMgmt = new TaxonomyManaging();
                if (!File.Exists(filePath))
                    return formulaErrorlist;
                // The whole text is read only to test for emptiness, because XDocument.Load throws
                // on a file that has no root element.
                string content = System.IO.File.ReadAllText(filePath);
                if (string.IsNullOrEmpty(content))
                    return formulaErrorlist;

                XDocument doc = XDocument.Load(filePath);

                foreach (XElement elements in doc.Descendants("assertion"))
                {
                    foreach (XElement result in elements.Descendants("result"))
                    {
                        if (result.Attribute("value").Value.ToLower() == "false")
                        {
                            FormulaValidationError err = new FormulaValidationError();
                            // The id and expression attributes are required; a missing one throws,
                            // and the catch clears the list and rethrows.
                            err.id = elements.Attribute("id").Value;
                            err.expression = elements.Attribute("expression").Value;
                            // The expression is stored HTML-decoded, so "&gt;" becomes ">".
                            err.expression = System.Web.HttpUtility.HtmlDecode(err.expression);
                            // Only id, expression, errorType, errorDescript and Vars are set here,
                            // and errorType is always the literal "Error".
                            err.errorType = "Error";

                            List<Variables> lstVars = new List<Variables>();
                            // Only direct children of the result are read, var and message in any
                            // letter case. When there are several message children, the last one
                            // sets the description.
                            foreach (XElement variables in result.Elements())
                            {
                                if (variables.Name.LocalName.ToString().ToLower() == "var")
                                {
                                    Variables var = new Variables();
                                    var.varName = variables.Attribute("name").Value;
                                    List<VariableValues> lstVarVal = new List<VariableValues>();
                                    // Every descendant of the var is checked at any depth, but
                                    // only those with a factname attribute give a value; for
                                    // those, contextref and reportvalue are also required.
                                    foreach (XElement vals in variables.Descendants())
                                    {
                                        VariableValues varVal = new VariableValues();
                                        if (vals.Attribute("factname") != null)
                                        {
                                            string factVal = vals.Attribute("factname").Value;
                                            // Colons become underscores, so "ifrs:Revenue" is
                                            // stored as "ifrs_Revenue" in both elementId and
                                            // elementLable; no label lookup is made.
                                            factVal = factVal.Replace(":", "_");
                                            varVal.elementId = factVal;
                                            varVal.contextRef = vals.Attribute("contextref").Value;
                                            varVal.value = vals.Attribute("reportvalue").Value;

                                            varVal.elementLable = factVal;

                                            lstVarVal.Add(varVal);
                                        }
                                    }
                                    var.lstVarVal = lstVarVal;
                                    lstVars.Add(var);
                                }

                                else if (variables.Name.LocalName.ToString().ToLower() == "message")
                                {
                                    err.errorDescript = variables.Value;
                                }
                            }
                            err.Vars = lstVars;
                            formulaErrorlist.Add(err);
                        }
                    }
                }
            }
            catch
            {
                // The list is emptied and the exception rethrown, so callers get either a complete
                // result or the exception.
                formulaErrorlist.Clear();
                throw;
            }
            return formulaErrorlist;
        }
    }

    /// <summary>
    /// One assertion variable and the facts bound to it. The constructor starts the list empty, and
    /// GetFormulaValidationErrors replaces it with the list it builds.
    /// </summary>
    public class Variables
    {
        private string _varName;
        public string varName
        {
            get { return _varName; }
            set { _varName = value; }
        }

        private List<VariableValues> _lstVarVal;
        public List<VariableValues> lstVarVal
        {
            get { return _lstVarVal; }
            set { _lstVarVal = value; }
        }
        public Variables()
        {
            lstVarVal = new List<VariableValues>();
        }
    }

    /// <summary>
    /// One fact bound to a variable: the element name with ':' turned into '_', its context
    /// reference and the value as text from the report.
    /// </summary>
    public class VariableValues
    {
        private string _elementId;
        public string elementId
        {
            get { return _elementId; }
            set { _elementId = value; }
        }

        private string _elementLable;
        public string elementLable
        {
            get { return _elementLable; }
            set { _elementLable = value; }
        }

        private string _conRef;
        public string contextRef
        {
            get { return _conRef; }
            set { _conRef = value; }
        }

        private string _value;
        public string value
        {
            get { return _value; }
            set { _value = value; }
        }
    }

}
