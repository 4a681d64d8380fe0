/*
 * Holds data types for business rule errors and variables, and reads rule errors from an XML file.
 * GetBusinessError loads the file at the given path and turns each Rule element into a
 * BusinessError with a severity and a list of BusinessRuleErrMesg entries, one for every element
 * nested under the rule. It returns only rules that produced at least one entry. The constructors
 * start every list empty rather than null.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using System.IO;

namespace iFile.iFileCore.Classes
{
    public class Variables
    {
        public string varName { get; set; }

        public List<VariableValues> lstVarVal { get; set; }
        public Variables()
        {
            this.lstVarVal = new List<VariableValues>();
        }

    }

    public class VariableValues
    {
        public string elementId { get; set; }
        public string elementLable { get; set; }
        public string contextRef { get; set; }
        public string value { get; set; }
    }

    public class BusinessError
    {
        public string ruleId { get; set; }

        public string errType { get; set; }

        public List<BusinessRuleErrMesg> lstRuleErrMsg { get; set; }
        public BusinessError()
        {
            this.lstRuleErrMsg = new List<BusinessRuleErrMesg>();
        }


        /// <summary>
        /// Returns an empty list when no file exists at the path; malformed XML makes
        /// XDocument.Load throw out of this method. It reads no instance state.
        /// </summary>
        public List<BusinessError> GetBusinessError(string strPath)
        { 
            List<BusinessError> lstBusinessRuleErr= new List<BusinessError>();
            if (!File.Exists(strPath))
                return lstBusinessRuleErr;

            
                XDocument rulesXDoc = XDocument.Load(strPath);

                foreach (XElement ruleErrElem in rulesXDoc.Descendants("Rule"))
                {
                    BusinessError objBusinessRuleErr = new BusinessError();
                    List<BusinessRuleErrMesg> lstRuleErrMsg = new List<BusinessRuleErrMesg>();
                    // Every Rule element must carry Id and Type attributes; if either is missing,
                    // .Value throws a NullReferenceException.
                    objBusinessRuleErr.ruleId = ruleErrElem.Attribute("Id").Value;

                    // Only the exact, case-sensitive Type "Possible" maps to Warning; any other
                    // value, including "possible", becomes Error.
                    if (ruleErrElem.Attribute("Type").Value == "Possible")
                    {
                        objBusinessRuleErr.errType = "Warning";
                    }
                    else
                    {
                        objBusinessRuleErr.errType = "Error";
                    }

                    // Descendants() walks nested elements at every depth, so each one must carry
                    // ElementId, contextRef, ErrMessage and ELRName attributes or the read throws.
                    foreach (XElement errElem in ruleErrElem.Descendants())
                    {
                        BusinessRuleErrMesg errMessage = new BusinessRuleErrMesg();

                        errMessage.ElementId = errElem.Attribute("ElementId").Value;
                        errMessage.contextRef = errElem.Attribute("contextRef").Value;
                        errMessage.ErrMessage = errElem.Attribute("ErrMessage").Value;
                        errMessage.ElrName = errElem.Attribute("ELRName").Value;
                        lstRuleErrMsg.Add(errMessage);
                    }

                    // A Rule with no nested elements is left out of the result.
                    if (lstRuleErrMsg.Count > 0)
                    {
                        objBusinessRuleErr.lstRuleErrMsg = lstRuleErrMsg;
                        lstBusinessRuleErr.Add(objBusinessRuleErr);
                    }
                }
            return lstBusinessRuleErr;
        }


    }


    public class BusinessRuleErrMesg
    {
        public string ElementId { get; set; }
        public string contextRef { get; set; }
        public string ErrMessage { get; set; }
        public string ElrName { get; set; }

        /// <summary>
        /// Starts empty; GetBusinessError never fills it.
        /// </summary>
        public List<string> CellAddress { get; set; }
        public BusinessRuleErrMesg() 
        {
            this.CellAddress = new List<string>();
        }
        
    }

}
