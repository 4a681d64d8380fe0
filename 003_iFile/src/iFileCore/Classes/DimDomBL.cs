/*
 * Checks whether a dimension string names a member other than the configured restated and
 * consolidated members.
 */
using System.Windows.Forms;
using static iFile.iFileCore.Classes.CommonData;

namespace iFile.iFileCore.Classes
{
    internal partial class DimDomBL
    {
        public static bool isValidDim(string dim)
        {

            // Only the part after the first separator is used, so input without the separator
            // makes splitDim[1] throw.
            var splitDim = System.Text.RegularExpressions.Regex.Split(dim, DomainElement.S_HycDimDom);
            dim = splitDim[1].ElementId();
            string restatedDim = CommonData._APPCONFIG.RestatedDimDom.Split(':')[1];
            string consolidatedDim = string.Empty;
            // Stays empty when no consolidated setting exists, and a non-empty dim never equals
            // it, so only the restated check then applies.
            if (!string.IsNullOrEmpty(CommonData._APPCONFIG.NatureOfReportConsolidated))
                consolidatedDim = CommonData._APPCONFIG.NatureOfReportConsolidated.Split(':')[1];
            if (!string.IsNullOrEmpty(dim) && (restatedDim != dim && consolidatedDim != dim))
            {
                return true;
            }
            return false;


        }
    }
}
