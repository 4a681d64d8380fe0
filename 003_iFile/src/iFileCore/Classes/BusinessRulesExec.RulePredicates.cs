/*
 * Holds private predicates for the business rule executor: one accepts a custom rule whose
 * upper-cased name is CUSTOM5, the other accepts a taxonomy instance element whose Element equals
 * the report-name constant.
 */
using iFile.iFileCustom.Classes;
using System;
using System.Data;
using System.Web;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using Microsoft.Office.Interop.Word;
using TaxonomyLoader;
using TXTextControl;
using DataTable = System.Data.DataTable;
using Table = Microsoft.Office.Interop.Word.Table;
using Point = System.Drawing.Point;

namespace iFile.iFileCore.Classes
{
    /// <summary>
    /// This class takes BusinessRule object as input and executes business rule logic on excel values
    /// </summary>
    public partial class BusinessRulesExec
    {
        private static Boolean IfCustomRule5b(CustomRule m)
        {
            // Upper-casing first means "custom5" or "Custom5" also match.
            var chk = (m.RuleName.ToUpper() == "CUSTOM5");
            return chk;
        }

        private static Boolean IfReportIdInstanceElement(TaxonomyLoader.InstanceElement t)
        {
            var cond = t.Element == FilingInfoConstant.ReportNameElement;
            return cond;
        }
    }
}
