/*
 * Exposes two mutable static integer color codes, shared by every caller.
 */
using iFile.iFileCore;

namespace iFile.iFileCore.Classes
{
    public class FormatHelper
    {
        public static int GetHycNotAllColor = 48;
        public static int GetFormulaCellColor = 8;
    }
}
