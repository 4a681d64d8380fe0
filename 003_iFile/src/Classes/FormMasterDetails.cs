/*
 * Plain property containers that GetElementMasterData serializes to XML. FormMasterDetails groups
 * the form version with the element, unit, dimension, typed-dimension and context lists, and
 * ElementDetails describes one primary element. XmlSerializer reads and writes them through their
 * public get/set properties, and the lists stay null until they are assigned.
 */
using System;
using System.Collections.Generic;
using iFile.Project;

namespace iFile.Classes
{
    [Serializable]
    public class FormMasterDetails
    {
        private string formVersionId;
        private List<ElementDetails> elementlist;
        private List<Unit> unitlist;
        private List<DimensionDetails> dimensionlist;
        private List<TypedDimensionDetails> typedDimensionlist;
        private List<ContextDetails> contextlist;

        public string FormVersionId
        {
            get { return formVersionId; }
            set { formVersionId = value; }
        }
        public List<ElementDetails> ElementList
        {
            get { return elementlist; }
            set { elementlist = value; }
        }

        public List<Unit> UnitList
        {
            get { return unitlist; }
            set { unitlist = value; }
        }
        public List<DimensionDetails> DimensionList
        {
            get { return dimensionlist; }
            set { dimensionlist = value; }
        }
        public List<TypedDimensionDetails> TypedDimensionList
        {
            get { return typedDimensionlist; }
            set { typedDimensionlist = value; }
        }
        public List<ContextDetails> ContextList
        {
            get { return contextlist; }
            set { contextlist = value; }
        }
    }

    [Serializable]
    public class ElementDetails
    {
        private string primaryElementID;
        private string primaryElementLabel;
        private string datatype;
        private string periodType;

        /// <summary>
        /// Holds the taxonomy element Id, which GetElementMasterData also compares with the href
        /// fragment after '#' to avoid adding an element twice.
        /// </summary>
        public string PrimaryElementID
        {
            get { return primaryElementID; }
            set { primaryElementID = value; }
        }

        public string PrimaryElementLabel
        {
            get { return primaryElementLabel; }
            set { primaryElementLabel = value; }
        }

        public string Datatype
        {
            get { return datatype; }
            set { datatype = value; }
        }
        public string PeriodType
        {
            get { return periodType; }
            set { periodType = value; }
        }
    }
}
