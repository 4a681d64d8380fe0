using TaxonomyLoader;

namespace iFile.iFileCore.Classes
{
    /// <summary>
    /// Substitution groups of new elements written into the extension schema.
    /// </summary>
    public static class SubstitutionGroupType
    {
        /// <summary>
        /// "namespace:item" written with the namespace's prefix, for example
        /// "http://www.xbrl.org/2003/instance:item" as "xbrli:item".
        /// </summary>
        public static string GetPrefixItem(string substitutionGroup)
        {
            return XbrlType.GetPrefixType(substitutionGroup);
        }
    }
}
