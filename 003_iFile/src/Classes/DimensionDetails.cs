using System;
using System.Collections.Generic;

namespace iFile.Classes
{
    /// <summary>
    /// One dimension with one of its domain members, by element id and standard label.
    /// </summary>
    [Serializable]
    public class DimensionDetails
    {
        private string dimensionID;
        private string dimensionLabel;
        private string domainID;
        private string domainLabel;

        public string DimensionID
        {
            get { return dimensionID; }
            set { dimensionID = value; }
        }
        public string DimensionLabel
        {
            get { return dimensionLabel; }
            set { dimensionLabel = value; }
        }
        public string DomainID
        {
            get { return domainID; }
            set { domainID = value; }
        }
        public string DomainLabel
        {
            get { return domainLabel; }
            set { domainLabel = value; }
        }
    }

    /// <summary>
    /// One typed dimension, by element id and standard label.
    /// </summary>
    [Serializable]
    public class TypedDimensionDetails
    {
        private string dimensionID;
        private string dimensionLabel;

        public string DimensionID
        {
            get { return dimensionID; }
            set { dimensionID = value; }
        }
        public string DimensionLabel
        {
            get { return dimensionLabel; }
            set { dimensionLabel = value; }
        }
    }

    /// <summary>
    /// One context: its dimension and member combination and the name built from the members.
    /// </summary>
    [Serializable]
    public class ContextDetails
    {
        private List<DimensionDetails> dimensionCombinations;
        private string contextString;

        public List<DimensionDetails> DimensionCombinations
        {
            get { return dimensionCombinations; }
            set { dimensionCombinations = value; }
        }
        public string ContextString
        {
            get { return contextString; }
            set { contextString = value; }
        }
    }
}
