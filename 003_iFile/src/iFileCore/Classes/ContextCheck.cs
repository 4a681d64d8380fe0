/*
 * Holds a dimension id and the element ids required with it; the constructor starts the id list
 * empty rather than null.
 */
using System.Collections.Generic;

namespace iFile.iFileCore.Classes
{
    public class ContextCheck
    {
        #region PROPERTIES
        public string DimensionId { get; set; }
        public List<string> RequiredElementIds { get; set; }
        #endregion PROPERTIES

        public ContextCheck()
        {
            RequiredElementIds = new List<string>();
        }
    }
}
