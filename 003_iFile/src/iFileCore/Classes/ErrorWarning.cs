/*
 * Plain data holders for messages tied to worksheet elements. ErrorAndWarnings is one flat record
 * of string fields plus a list of cell addresses. ELRErrorWarning groups such records under one
 * sheet name and title. Both constructors create their lists, so callers can add items straight
 * away without a null check.
 */
using System.Collections.Generic;

namespace iFile.iFileCore.Classes
{

    public class ErrorAndWarnings
    {
        public string SrNo { get; set; }
        public string elementId { get; set; }
        public string extLink { get; set; }
        public string elementName { get; set; }
        public string elementLbl { get; set; }
        public string type { get; set; }
        public string code { get; set; }
        public string description { get; set; }
        public string lineNo { get; set; }
        public string name { get; set; }
        public List<string> cellAddress { get; set; }
        public string contextRef { get; set; }
        public string elementVal { get; set; }
        public string column { get; set; }

        /// <summary>
        /// Starts every record with an empty address list, so an entry can point at several cells
        /// or at none.
        /// </summary>
        public ErrorAndWarnings()
        {
            cellAddress = new List<string>();
        }
    }

    public class ELRErrorWarning
    {
        public string SheetName { get; set; }
        public string SheetTitle { get; set; }
        public List<ErrorAndWarnings> lstErrWarn { get; set; }
        public ELRErrorWarning()
        {
            lstErrWarn = new List<ErrorAndWarnings>();
        }
    }
}
