/*
 * Static predicates for the right-click popup that match placeholders and sheet customizations by
 * exact, case-sensitive string comparison.
 */
using System;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using System.Resources;
using System.Security.AccessControl;
using iFile.Classes;
using ICSharpCode.SharpZipLib.Zip;
namespace iFile.Package
{
    public partial class RightClickPopup: UserControl
    {
        #region Common Methods ----
        /// <summary>
        /// True only when the id equals the marker exactly; a null id gives false.
        /// </summary>
        static bool isSerial(iFile.iFileCore.Classes.Placeholder p) { return p.PlaceholderId == "#SERIAL#"; }

        /// <summary>
        /// Type comparisons are ordinal, so other casing fails.
        /// </summary>
        static bool isDD(ZenvaNia.Classes.SheetCustomization p) { return p.Type == "DynamicDim"; }
        static bool isDT(ZenvaNia.Classes.SheetCustomization p) { return p.Type == "TypeDim"; }
        #endregion
    }
}
