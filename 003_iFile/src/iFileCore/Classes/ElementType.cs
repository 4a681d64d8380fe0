namespace iFile.iFileCore.Classes
{
    using System.Collections.Generic;

    /// <summary>
    /// Class for Constants
    /// </summary>
    public static class ElementType
    {
        /// <summary>
        /// Gets or sets PrimaryElement
        /// </summary>
        public const string PrimaryElement = "PrimaryElement";

        /// <summary>
        /// Gets or sets AbstractPrimaryElement
        /// </summary>
        public const string AbstractPrimaryElement = "AbstractPrimaryElement";

        /// <summary>
        /// Gets or sets HypercubeElement
        /// </summary>
        public const string HypercubeElement = "HypercubeElement";

        /// <summary>
        /// Gets or sets DimensionElement
        /// </summary>
        public const string DimensionElement = "DimensionElement";

        /// <summary>
        /// Gets or sets DomainElement
        /// </summary>
        public const string DomainElement = "DomainElement";

        /// <summary>
        /// Method to get the List of Element Types
        /// </summary>
        /// <returns>List</returns>
        public static List<string> GetElementTypes()
        {
            // The list order is primary, abstract primary, hypercube, dimension, domain; callers
            // that index into it or show it in order rely on this sequence.
            List<string> lstElementTypes = new List<string>() {
                                                                PrimaryElement,
                                                                AbstractPrimaryElement,
                                                                HypercubeElement,
                                                                DimensionElement,
                                                                DomainElement
                                                              };
            // A new list is built on every call, so a caller may add or remove entries without
            // changing the constants or what later callers receive.
            return lstElementTypes;
        }
    }
}
