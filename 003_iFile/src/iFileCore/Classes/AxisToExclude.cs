using System.Collections.Generic;
using iFile.iFileCore;

namespace iFile.iFileCore.Classes
{
    /// <summary>
    /// Lists the axes to exclude for one extended link, identified by ExtendLink.
    /// </summary>
    public class AxisToExclude
    {
        private string ext;

        /// <summary>
        /// Get / Set Extended link
        /// </summary>
        public string ExtendLink { get => ext; set => ext = value; }

        /// <summary>
        /// Get / Set list of Axes
        /// </summary>
        public List<string> lstAxis { get; set; }

        /// <summary>
        /// The list starts empty rather than null, so callers can add to it without checking.
        /// </summary>
        public AxisToExclude()
        {
            lstAxis = new List<string>();
        }
    }
}
