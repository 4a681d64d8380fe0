using System.Collections.Generic;

namespace iFile.iFileCore.Classes
{
    /// <summary>
    /// Class containing the pair of ISxxxx elements
    /// </summary>
    public class GroupElement
    {
        /// <summary>
        /// ID of the pair
        /// </summary>
        public int Identifier { get; set; }
        public List<ElementLink> lstLinks { get; set; }
        /// <summary>
        /// lstLinks starts empty, so it is not null after construction unless a caller assigns
        /// null.
        /// </summary>
        public GroupElement()
        {
            lstLinks = new List<ElementLink>();
        }
    }
}
