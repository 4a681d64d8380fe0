/*
 * Declares a nested sealed class with public fields that reference other ActionAutoTag nested
 * types and a CompanyMaster, and no logic of its own.
 */
using System.Windows;
using System.Windows.Forms;
using Microsoft.Office.Tools.Excel;
using TidyNet;
using System.Data.SqlClient;
using iFile.iFileCustom.Classes;

namespace iFile.iFileCustom.Utility
{
    public partial class ActionAutoTag
    {
        private sealed partial class lf
        {
            public ActionAutoTag.ld dzj;

            public ActionAutoTag.lc dzk;

            public ActionAutoTag.lb dzl;

            public ActionAutoTag.la dzm;

            public ActionAutoTag.kz dzn;

            /// <summary>
            /// Like every field here, this starts null because the constructor assigns nothing.
            /// </summary>
            public iFile.iFileCustom.Classes.CompanyMaster cmpMst;

            public lf()
            {
            }
        }
    }
}
