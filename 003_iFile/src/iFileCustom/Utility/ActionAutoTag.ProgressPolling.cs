using System.Windows.Forms;
using Office = Microsoft.Office.Core;
using Microsoft.Office.Interop.Excel;

using Microsoft.VisualBasic;

namespace iFile.iFileCustom.Utility
{
    /// <summary>
    /// Handles actions for autotagging documents.
    /// </summary>
    public partial class ActionAutoTag
    {
        /// <summary>
        /// Parameterless callback with no return value, so any progress or completion state must be
        /// read from shared fields by the handler.
        /// </summary>
        public delegate void ProgressPollingCheck4Autotagging();
    }
}
