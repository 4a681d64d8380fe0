using System;
using System.Collections.Generic;

namespace iFile.iFileCore.Classes
{
    /// <summary>
    /// The data of a workbook taken out for a data migration (TemplateData.xml): per extended
    /// link, each value with its context, and the company labels and serial-to-note numbers.
    /// </summary>
    public class TemplateData
    {
        public TemplateData()
        {
            ExtendedLinks = new List<ExtendedLink>();
        }

        public List<ExtendedLink> ExtendedLinks { get; set; }

        /// <summary>
        /// The workbook's period, scale and unit.
        /// </summary>
        public class GlobalVariables
        {
            public DateTime StartDate { get; set; }
            public DateTime EndDate { get; set; }
            public string Scale { get; set; }
            public string Unit { get; set; }
        }

        /// <summary>
        /// A layout's period, scale and unit; each starts as the workbook's.
        /// </summary>
        public class LayoutVariables : GlobalVariables
        {
            public LayoutVariables(GlobalVariables globalVariables)
            {
                StartDate = globalVariables.StartDate;
                EndDate = globalVariables.EndDate;
                Scale = globalVariables.Scale;
                Unit = globalVariables.Unit;
            }
        }

        public class ExtendedLink
        {
            public ExtendedLink()
            {
                ElementInfos = new List<ElementInfo>();
            }

            public string Name { get; set; }
            public List<ElementInfo> ElementInfos { get; set; }
            public LabelNotes LabelNotes { get; set; }
        }

        /// <summary>
        /// A value of the workbook and the cell it was in.
        /// </summary>
        public class ElementInfo
        {
            public string Id { get; set; }
            public string LabelRole { get; set; }
            public string Label { get; set; }
            public string Value { get; set; }
            public string Scale { get; set; }
            public string Unit { get; set; }
            public string FootNote { get; set; }
            public string SheetName { get; set; }
            public string CellNo { get; set; }
            public ContextInfo ContextInfo { get; set; }
        }

        /// <summary>
        /// Period (yyyy-MM-dd), hypercube and dimension members of a value.
        /// </summary>
        public class ContextInfo
        {
            public ContextInfo()
            {
                Dimensions = new List<Dimension>();
            }

            public string StartDate { get; set; }
            public string EndDate { get; set; }
            public string HypercubeId { get; set; }
            public List<Dimension> Dimensions { get; set; }
        }

        /// <summary>
        /// A dimension and its domain member (for a typed dimension, the typed value).
        /// </summary>
        public class Dimension
        {
            public string Id { get; set; }
            public string DomainId { get; set; }
            public bool IsTyped { get; set; }
        }

        public class LabelNotes
        {
            public LabelNotes()
            {
                Elements = new List<Element>();
            }

            public List<Element> Elements { get; set; }
        }

        /// <summary>
        /// The company label and serial-to-note number of an element.
        /// </summary>
        public class Element
        {
            public string Id { get; set; }
            public string PreferredLabel { get; set; }
            public string CompanyLabel { get; set; }
            public string SerialToNote { get; set; }
        }
    }
}
