/*
 * Adds to CustomDateEditor an empty constructor, static tests that classify a Placeholder by exact
 * match on its PlaceholderId, and a static string that starts out null.
 */
using Excel = Microsoft.Office.Interop.Excel;
using FilingInformation;
using TXTextControl;
using System.Data.SqlClient;
using System.Net.Mail;
using System.Windows.Forms;
using ICSharpCode.SharpZipLib.Zip;
using Microsoft.CSharp.RuntimeBinder;

namespace iFile.iFileCore.Classes
{
    internal partial class CustomDateEditor
    {
        public CustomDateEditor()
        {

        }

        /// <summary>
        /// String == is ordinal and case-sensitive, so ids with other casing give false; a null p
        /// throws.
        /// </summary>
        static bool IsUserLabelPlaceholder(Placeholder p)
        {
            return (p.PlaceholderId == "#PRMUSRLBL#" || p.PlaceholderId == "#DIMUSRLBL#");
        }

        static bool IsSerialPlaceholder(Placeholder p)
        {
            return p.PlaceholderId == "#SERIAL#";
        }

        static bool IsStartDatePlaceholder(Placeholder p)
        {
            return p.PlaceholderId == "#STDT#";
        }

        static string RestatedDomainString = null;
    }

}
