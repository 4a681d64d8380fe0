using System.Collections.Generic;

namespace iFile.iFileCore.Classes
{
    /// <summary>
    /// The domain members of one auto-calculated row or column: each member's cell and the total
    /// worked out for it. A field, because the calculation passes it on by reference.
    /// </summary>
    internal class AutoCalculateDomainValues
    {
        public List<AutoCalculateDomain> autCalDom;
    }
}
