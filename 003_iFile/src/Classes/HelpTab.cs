/*
 * Holds help content for one tagged item: a tag, a display label, synonyms, and lists of
 * property/value pairs for labels, element properties, dimension-domain properties and references.
 * Every class here only stores values through get/set pairs and has no other logic. Each list
 * starts null and stays null until a caller assigns one, so readers must check before iterating.
 * The four pair classes all have the same Property/Value shape but are kept as separate types.
 */
using System.Collections.Generic;

namespace iFile.iFileCustom.Classes
{
    public class HelpTab
    {
        private string m_Tag;
        public string Tag
        {
            get { return m_Tag; }
            set { m_Tag = value; }
        }

        private string m_DisplayLabel;
        public string DisplayLabel
        {
            get { return m_DisplayLabel; }
            set { m_DisplayLabel = value; }
        }

        private List<ElementLabels> m_ElementLabel;
        public List<ElementLabels> ElementLabel
        {
            get { return m_ElementLabel; }
            set { m_ElementLabel = value; }
        }

        /// <summary>
        /// The public name is Synonyms while the field is m_ListOfSynonyms; both refer to the same
        /// list.
        /// </summary>
        private List<Synonym> m_ListOfSynonyms;
        public List<Synonym> Synonyms
        {
            get { return m_ListOfSynonyms; }
            set { m_ListOfSynonyms = value; }
        }

        private List<ElementProperties> m_ElementProperty;
        public List<ElementProperties> ElementProperty
        {
            get { return m_ElementProperty; }
            set { m_ElementProperty = value; }
        }

        /// <summary>
        /// This backing field is shared by DimDomProperty and lstDimensionDomain, so assigning
        /// through either one replaces the list seen through both.
        /// </summary>
        private List<DimDomProperties> m_DimDomProperty;
        public List<DimDomProperties> DimDomProperty
        {
            get { return m_DimDomProperty; }
            set { m_DimDomProperty = value; }
        }
        /// <summary>
        /// Second name for the DimDomProperty list with no storage of its own; setting null here
        /// also clears DimDomProperty.
        /// </summary>
        public List<DimDomProperties> lstDimensionDomain
        {
            get { return m_DimDomProperty; }
            set { m_DimDomProperty = value; }
        }

        private List<ElementReferences> m_ElementReference;
        public List<ElementReferences> ElementReference
        {
            get { return m_ElementReference; }
            set { m_ElementReference = value; }
        }
    }

    /// <summary>
    /// One alternative label for a tag; Label is null until set.
    /// </summary>
    public class Synonym
    {
        private string m_Label;
        public string Label
        {
            get { return m_Label; }
            set { m_Label = value; }
        }
    }

    public class ElementLabels
    {
        private string m_Property;
        public string Property
        {
            get { return m_Property; }
            set { m_Property = value; }
        }

        private string m_Value;
        public string Value
        {
            get { return m_Value; }
            set { m_Value = value; }
        }
    }

    public class ElementProperties
    {
        private string m_Property;
        public string Property
        {
            get { return m_Property; }
            set { m_Property = value; }
        }

        private string m_Value;
        public string Value
        {
            get { return m_Value; }
            set { m_Value = value; }
        }
    }

    public class DimDomProperties
    {
        private string m_Property;
        public string Property
        {
            get { return m_Property; }
            set { m_Property = value; }
        }

        private string m_Value;
        public string Value
        {
            get { return m_Value; }
            set { m_Value = value; }
        }
    }

    public class ElementReferences
    {
        private string m_Property;
        public string Property
        {
            get { return m_Property; }
            set { m_Property = value; }
        }

        private string m_Value;
        public string Value
        {
            get { return m_Value; }
            set { m_Value = value; }
        }
    }
}
