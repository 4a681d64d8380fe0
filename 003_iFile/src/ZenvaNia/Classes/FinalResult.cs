/*
 * Turns XBRL and formula validator output into one display list of ErrorResult entries: XBRL
 * errors first, then formula errors, each in input order. XBRL messages are parsed by text pattern
 * for three known shapes to find the element ids and contexts they point at. Formula errors bring
 * their elements in variable values. Every element id has its colons turned into underscores. When
 * grid ErrorDetails are given, an entry whose ruleId equals the error id overrides the ids,
 * message, question and type, and can replace the element list with the ids it names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TaxonomyLoader;
using System.Text.RegularExpressions;


namespace ZenvaNia.Classes
{
    public class FinalResult
    {

        /// <summary>
        /// This function gets the combined error list for both xbrl and formula errors.
        /// </summary>
        /// <param name="lstXBRLErrs">List of xbrl errors.</param>
        /// <param name="lstFormErrs">List of formula errors.</param>
        /// <param name="errorDetailsList">List containing the error grid details.</param>
        /// <returns>Returns the combined error list.</returns>
        public List<ErrorResult> GetCombineErrorsListForDisplay(List<XBRLValidatorError> lstXBRLErrs, List<FormulaValidationError> lstFormErrs, List<ErrorDetails> errorDetailsList)
        {

            // Built up across both loops and returned only when neither loop throws.
            List<ErrorResult> lstTemp = new List<ErrorResult>();
            try
            {
                bool isErrGridValues = false;
                // Grid overrides apply only when at least one ErrorDetails entry is given. A null
                // or empty list leaves every result exactly as parsed.
                if (errorDetailsList != null && errorDetailsList.Count > 0)
                {
                    isErrGridValues = true;
                }

                if (lstXBRLErrs != null && lstXBRLErrs.Count > 0)
                {
                    //Loop the list and binding it to error object.
                    //Converting XBRLValidatorError to ErrorResult

                    foreach (XBRLValidatorError err in lstXBRLErrs)
                    {
                        ErrorResult errTodisp = new ErrorResult();
                        List<ErrorElement> lstErrEle = new List<ErrorElement>();

                        // Both ids start as the validator code; a matching grid entry may later
                        // replace either one.
                        errTodisp.ErrorId = err.code;
                        errTodisp.DispRuleId = err.code;
                        errTodisp.ErrorMessage = err.description;
                        errTodisp.ErrorType = err.type;
                        ErrorElement elementToAdd = new ErrorElement();

                        // Colons become underscores, so "ns:Item" is stored as "ns_Item", and grid
                        // ids are compared against this form. This element reaches the result only
                        // in the calculation branch below; the other branches build their own.
                        if (err.elementId != null) elementToAdd.ElementId = err.elementId.Replace(':', '_');
                        if (err.contextRef != null) elementToAdd.ElementContext = err.contextRef;
                        if (err.elementVal != null) elementToAdd.ElementValue = err.elementVal;

                        // Calculation inconsistency: elementName lists the contributing elements,
                        // each introduced by "element =", and a contextRef that is applied to all
                        // of them. Both are found purely by text splitting, so a change in that
                        // message wording changes what is found.
                        if (err.code == "xbrl_reportvalue" && err.description.ToLower().Contains("calculation linkbase"))
                        {
                            List<string> lstIncordElements = new List<string>();
                            string contextRefVal = string.Empty;
                            string extLink = err.extLink;
                            if (!string.IsNullOrEmpty(extLink)) errTodisp.ExtendedLink = extLink;

                            //Splitting by element
                            List<string> lstsplit = (Regex.Split(err.elementName, "element =")).ToList();
                            // Only pieces containing "]" are searched. Within a piece, each
                            // "]"-delimited part holding "element Name :" yields one id.
                            foreach (string str in lstsplit)
                            {
                                if (str.Contains("]"))
                                {
                                    List<string> lstEle = (Regex.Split(str, "]")).ToList();
                                    if (lstEle != null && lstEle.Count > 0)
                                    {
                                        foreach (string ele in lstEle)
                                        {
                                            if (ele.Contains("element Name :"))
                                            {

                                                string strEleVal = ele.Replace("[", "");
                                                // Here comma-space pairs are removed from the raw
                                                // part, so a "[" can remain, but it sits before the
                                                // first colon and the colon split drops it. For
                                                // example, ", element Name : ns:B, value : 3"
                                                // becomes "element Name : ns:Bvalue : 3", which is
                                                // cut at "value :" and gives "ns:B".
                                                if (ele.Contains(", element Name")) { strEleVal = ele.Replace(", ", ""); }

                                                // A part with no colon after the name makes the
                                                // index below throw. The catch skips just that part
                                                // and keeps the ids already found.
                                                try
                                                {
                                                    List<string> eleList = new List<string>();
                                                    eleList = (Regex.Split(strEleVal, ",")).ToList();
                                                    string eleIdVal = string.Empty;
                                                    eleIdVal = eleList[0];
                                                    // Text before "value :" is kept, and then the part
                                                    // after the first colon. For example, "element Name
                                                    // : ns:Item" gives "ns:Item", because the colon split
                                                    // stops after the first colon.
                                                    eleIdVal = (Regex.Split(eleIdVal, "value :")[0]).Trim();
                                                    eleIdVal = (eleIdVal.Split(new char[] { ':' }, 2)[1]).Trim();
                                                    lstIncordElements.Add(eleIdVal);
                                                }
                                                catch { }
                                            }
                                        }
                                    }
                                    lstEle = null;

                                }

                                // Takes the text after the first "contextRef =" and cuts it at
                                // "extendedLink =". For example, "contextRef = C1 extendedLink =
                                // L1" gives "C1". A later piece with a contextRef overwrites an
                                // earlier one, so the last one wins.
                                if (str.Contains("contextRef ="))
                                {
                                    List<string> lstCtxSplit = (Regex.Split(str, "contextRef =")).ToList();
                                    if (lstCtxSplit != null && lstCtxSplit.Count > 1)
                                    {
                                        List<string> lstExtLink = (Regex.Split(lstCtxSplit[1], "extendedLink =")).ToList();
                                        if (lstExtLink != null && lstExtLink.Count > 0)
                                        {
                                            contextRefVal = lstExtLink[0].Trim();
                                        }
                                        lstExtLink = null;
                                    }
                                    lstCtxSplit = null;
                                }

                            }

                            // Replaces the context taken from err.contextRef, even with an empty
                            // string when no contextRef was found in the message.
                            elementToAdd.ElementContext = contextRefVal;

                            // The reported element goes first, then each parsed id in message
                            // order, all with the same context and no value. An id named in both
                            // places appears twice.
                            if (err.elementId != null) lstErrEle.Add(elementToAdd);
                            foreach (string str1 in lstIncordElements)
                            {
                                string eleVal = str1;
                                elementToAdd = new ErrorElement();
                                elementToAdd.ElementId = eleVal.Replace(':', '_');
                                elementToAdd.ElementContext = contextRefVal;
                                lstErrEle.Add(elementToAdd);
                            }


                        }
                        else if (err.code.Contains("PrimaryItemDimensionallyInvalidError") && err.description.ToLower().Contains("invalid hypercubes"))
                        {
                            // Dimensional error: elementName must split on "contextRef" into
                            // exactly two parts, item before and context after. For example,
                            // "ns:Item contextRef:C1" gives "ns_Item" with context "C1". Any other
                            // shape leaves no elements, so the name is appended to the message
                            // below.
                            string extLink = err.extLink;
                            if (!string.IsNullOrEmpty(extLink)) errTodisp.ExtendedLink = extLink;
                            List<string> lstCntRef = (Regex.Split(err.elementName, "contextRef")).ToList();
                            if (lstCntRef != null && lstCntRef.Count == 2)
                            {
                                lstErrEle.Clear();
                                elementToAdd = new ErrorElement();
                                elementToAdd.ElementId = lstCntRef[0].Trim().Replace(':', '_');
                                elementToAdd.ElementContext = lstCntRef[1].Trim().TrimStart(new char[] { ':' });
                                lstErrEle.Add(elementToAdd);
                            }
                        }
                        else if (err.code == "cvc-complex-type.2.2")
                        {
                            string extLink = err.extLink;
                            if (!string.IsNullOrEmpty(extLink)) errTodisp.ExtendedLink = extLink;
                            // Schema content error: the element is the second space-separated
                            // token before "must have", with quotes removed. For example, "Element
                            // 'ns:Item' must have ..." gives "ns_Item" with an empty context.
                            List<string> lstEle = (Regex.Split(err.elementName, "must have")).ToList();
                            if (lstEle != null && lstEle.Count > 0)
                            {
                                string eleVal = lstEle[0];
                                // An empty trim set removes white space, so a leading space does
                                // not shift the token index.
                                eleVal = eleVal.TrimStart(new char[] { });
                                List<string> lstval = eleVal.Split(new char[] { ' ' }).ToList();
                                if (lstval != null && lstval.Count > 0)
                                {
                                    // This needs at least two tokens. With only one, the index
                                    // throws, and the outer catch ends the whole call.
                                    string k = lstval[1].Replace("'", string.Empty);
                                    elementToAdd = new ErrorElement();
                                    elementToAdd.ElementId = k.Replace(':', '_');
                                    elementToAdd.ElementContext = string.Empty;
                                    lstErrEle.Add(elementToAdd);
                                }
                            }
                        }


                        // With no element to point at, the raw elementName is kept in the message,
                        // so "Invalid value" with "X" becomes "Invalid value:X". A grid message
                        // set later replaces this text.
                        if (lstErrEle.Count == 0)
                        {
                            errTodisp.ErrorMessage = errTodisp.ErrorMessage + ":" + err.elementName;
                        }


                        if (isErrGridValues)
                        {
                            List<ErrorElement> lstElements = new List<ErrorElement>();

                            // Uses the first grid entry whose ruleId equals the validator code;
                            // later duplicates are never used. Each non-empty field below
                            // overrides the parsed value, and an empty one keeps it.
                            ErrorDetails objErrDet = errorDetailsList.Find(p => p.ruleId == errTodisp.ErrorId);
                            if (objErrDet != null)
                            {
                                if (!string.IsNullOrEmpty(objErrDet.ruleId))
                                {
                                    errTodisp.ErrorId = objErrDet.ruleId;
                                }

                                if (!string.IsNullOrEmpty(objErrDet.displayId))
                                {
                                    errTodisp.DispRuleId = objErrDet.displayId;
                                }

                                if (!string.IsNullOrEmpty(objErrDet.errorMeassage))
                                {
                                    errTodisp.ErrorMessage = objErrDet.errorMeassage;
                                }

                                if (!string.IsNullOrEmpty(objErrDet.errorQuest))
                                {
                                    errTodisp.ErrorQuest = objErrDet.errorQuest;
                                }

                                if (!string.IsNullOrEmpty(objErrDet.errorType))
                                {
                                    errTodisp.ErrorType = objErrDet.errorType;
                                }

                                //Precondition Elements
                                if (objErrDet.preconditionElementsList != null && objErrDet.preconditionElementsList.Count > 0)
                                {

                                    // Each precondition id takes its context and value from the
                                    // first parsed element with the same underscored id. When none
                                    // matches, it goes out with the id alone, flagged as a
                                    // precondition either way.
                                    foreach (string preconEleId in objErrDet.preconditionElementsList)
                                    {
                                        ErrorElement erelementTodisp = new ErrorElement();
                                        if (lstErrEle != null && lstErrEle.Count > 0)
                                        {
                                            ErrorElement objEr = lstErrEle.Find(p => p.ElementId == preconEleId);
                                            if (objEr != null)
                                            {
                                                erelementTodisp.ElementId = objEr.ElementId;
                                                erelementTodisp.ElementContext = objEr.ElementContext;
                                                erelementTodisp.ElementValue = objEr.ElementValue;
                                                erelementTodisp.IsPrecondElement = true;
                                            }
                                            else
                                            {
                                                erelementTodisp.ElementId = preconEleId;
                                                erelementTodisp.IsPrecondElement = true;
                                            }
                                        }
                                        else
                                        {
                                            erelementTodisp.ElementId = preconEleId;
                                            erelementTodisp.IsPrecondElement = true;
                                        }
                                        lstElements.Add(erelementTodisp);

                                    }
                                }
                                //Normal Elements
                                if (objErrDet.elementList != null && objErrDet.elementList.Count > 0)
                                {

                                    // Normal ids are built the same way and follow the
                                    // precondition entries, in the grid's order.
                                    foreach (string ElementId in objErrDet.elementList)
                                    {
                                        ErrorElement erelementTodisp = new ErrorElement();
                                        if (lstErrEle != null && lstErrEle.Count > 0)
                                        {
                                            ErrorElement objEr = lstErrEle.Find(p => p.ElementId == ElementId);
                                            if (objEr != null)
                                            {
                                                erelementTodisp.ElementId = objEr.ElementId;
                                                erelementTodisp.ElementContext = objEr.ElementContext;
                                                erelementTodisp.ElementValue = objEr.ElementValue;
                                                erelementTodisp.IsPrecondElement = false;
                                            }
                                            else
                                            {
                                                erelementTodisp.ElementId = ElementId;
                                                erelementTodisp.IsPrecondElement = false;
                                            }
                                        }
                                        else
                                        {
                                            erelementTodisp.ElementId = ElementId;
                                            erelementTodisp.IsPrecondElement = false;
                                        }
                                        lstElements.Add(erelementTodisp);

                                    }
                                    // A non-empty grid element list replaces the parsed elements
                                    // entirely, so parsed elements that the grid does not name are
                                    // not shown.
                                    errTodisp.Elements = lstElements;
                                }
                                else
                                {
                                    // With no normal ids, the parsed list is used and the
                                    // precondition entries built above are discarded.
                                    errTodisp.Elements = lstErrEle;
                                }

                            }
                            else
                            {
                                errTodisp.Elements = lstErrEle;
                            }
                        }
                        else
                        {
                            errTodisp.Elements = lstErrEle;
                        }
                        lstTemp.Add(errTodisp);

                    }
                }

                if (lstFormErrs != null && lstFormErrs.Count > 0)
                {
                    //Loop the list and binding it to error object.
                    //Converting FormulaValidationError to ErrorResult

                    foreach (FormulaValidationError err in lstFormErrs)
                    {

                        ErrorResult errTodisp = new ErrorResult();
                        List<ErrorElement> lstErrEle = new List<ErrorElement>();
                        // Formula errors take their id, message and type directly. ErrorMessage is
                        // set before the null check below, so a null description stays null here
                        // unless the grid overrides it.
                        errTodisp.ErrorId = err.id;
                        errTodisp.DispRuleId = err.id;
                        errTodisp.ErrorMessage = err.errorDescript;
                        errTodisp.ErrorType = err.errorType;

                        // Writes an empty string back into the caller's error object when its
                        // description is null.
                        if (err.errorDescript == null) err.errorDescript = "";
                        if (err.errorDescript.Contains("Question:"))
                        {
                            string[] strSplit = Regex.Split(err.errorDescript, "Question:");
                            // Only a single "Question:" marker splits the text. "Sum differs.
                            // Question: check totals" gives the message "Sum differs. " and the
                            // question "Question: check totals"; two or more markers leave the
                            // text whole.
                            if (strSplit != null && strSplit.Length == 2)
                            {
                                errTodisp.ErrorMessage = strSplit[0];
                                errTodisp.ErrorQuest = "Question:" + strSplit[1];
                            }
                        }

                        // Each value of each variable becomes one element with an underscored id,
                        // context and value; every value needs a non-null elementId.
                        if (err.Vars != null && err.Vars.Count > 0)
                        {
                            foreach (Variables vars in err.Vars)
                            {
                                if (vars.lstVarVal != null && vars.lstVarVal.Count > 0)
                                {
                                    foreach (VariableValues varVal in vars.lstVarVal)
                                    {
                                        ErrorElement elementToAdd = new ErrorElement();
                                        elementToAdd.ElementId = varVal.elementId.Replace(':', '_');
                                        elementToAdd.ElementContext = varVal.contextRef;
                                        elementToAdd.ElementValue = varVal.value;
                                        lstErrEle.Add(elementToAdd);
                                    }
                                }
                            }
                        }

                        // Grid overrides match on err.id and follow the same rules as for the XBRL
                        // errors above.
                        if (isErrGridValues)
                        {
                            List<ErrorElement> lstElements = new List<ErrorElement>();

                            ErrorDetails objErrDet = errorDetailsList.Find(p => p.ruleId == errTodisp.ErrorId);
                            if (objErrDet != null)
                            {
                                if (!string.IsNullOrEmpty(objErrDet.ruleId))
                                {
                                    errTodisp.ErrorId = objErrDet.ruleId;
                                }

                                if (!string.IsNullOrEmpty(objErrDet.displayId))
                                {
                                    errTodisp.DispRuleId = objErrDet.displayId;
                                }

                                if (!string.IsNullOrEmpty(objErrDet.errorMeassage))
                                {
                                    errTodisp.ErrorMessage = objErrDet.errorMeassage;
                                }

                                if (!string.IsNullOrEmpty(objErrDet.errorQuest))
                                {
                                    errTodisp.ErrorQuest = objErrDet.errorQuest;
                                }

                                if (!string.IsNullOrEmpty(objErrDet.errorType))
                                {
                                    errTodisp.ErrorType = objErrDet.errorType;
                                }

                                //Precondition Elements
                                if (objErrDet.preconditionElementsList != null && objErrDet.preconditionElementsList.Count > 0)
                                {

                                    foreach (string preconEleId in objErrDet.preconditionElementsList)
                                    {
                                        ErrorElement erelementTodisp = new ErrorElement();
                                        if (lstErrEle != null && lstErrEle.Count > 0)
                                        {
                                            ErrorElement objEr = lstErrEle.Find(p => p.ElementId == preconEleId);
                                            if (objEr != null)
                                            {
                                                erelementTodisp.ElementId = objEr.ElementId;
                                                erelementTodisp.ElementContext = objEr.ElementContext;
                                                erelementTodisp.ElementValue = objEr.ElementValue;
                                                erelementTodisp.IsPrecondElement = true;
                                            }
                                            else
                                            {
                                                erelementTodisp.ElementId = preconEleId;
                                                erelementTodisp.IsPrecondElement = true;
                                            }
                                        }
                                        else
                                        {
                                            erelementTodisp.ElementId = preconEleId;
                                            erelementTodisp.IsPrecondElement = true;
                                        }
                                        lstElements.Add(erelementTodisp);

                                    }
                                }
                                //Normal Elements
                                if (objErrDet.elementList != null && objErrDet.elementList.Count > 0)
                                {

                                    foreach (string ElementId in objErrDet.elementList)
                                    {
                                        ErrorElement erelementTodisp = new ErrorElement();
                                        if (lstErrEle != null && lstErrEle.Count > 0)
                                        {
                                            ErrorElement objEr = lstErrEle.Find(p => p.ElementId == ElementId);
                                            if (objEr != null)
                                            {
                                                erelementTodisp.ElementId = objEr.ElementId;
                                                erelementTodisp.ElementContext = objEr.ElementContext;
                                                erelementTodisp.ElementValue = objEr.ElementValue;
                                                erelementTodisp.IsPrecondElement = false;
                                            }
                                            else
                                            {
                                                erelementTodisp.ElementId = ElementId;
                                                erelementTodisp.IsPrecondElement = false;
                                            }
                                        }
                                        else
                                        {
                                            erelementTodisp.ElementId = ElementId;
                                            erelementTodisp.IsPrecondElement = false;
                                        }
                                        lstElements.Add(erelementTodisp);

                                    }
                                    errTodisp.Elements = lstElements;
                                }
                                else
                                {
                                    errTodisp.Elements = lstErrEle;
                                }

                            }
                            else
                            {
                                errTodisp.Elements = lstErrEle;
                            }

                        }
                        else
                        {
                            errTodisp.Elements = lstErrEle;
                        }
                        lstTemp.Add(errTodisp);

                    }
                }

            }
            catch
            {
                // On any failure the gathered results are cleared and the exception is rethrown
                // with its stack, so callers get either the full list or an exception.
                lstTemp.Clear();
                throw;
            }
            // When both input lists are null or empty, the returned list is empty rather than
            // null.
            return lstTemp;

        }
    }
}
