/*
 * Collects help-tab rows for one layout cell. The constructor gives the HelpTab object empty lists
 * and keeps the trimmed tag. When a taxonomy DTS is loaded, CreateHelpTabObject replaces the
 * element-property and dimension-domain lists with rows built from the cell. These rows hold
 * element attributes looked up by the cell's primary element href, the cell's scale and dates, and
 * dimension/domain id pairs from the cell's domain elements.
 */
using System;
using System.Collections.Generic;
using iFile.Classes;
using System.Windows.Forms;
using TaxonomyLoader;
using HelpTab = iFile.iFileCustom.Classes.HelpTab;
using Synonym = iFile.iFileCustom.Classes.Synonym;
using ElementLabels = iFile.iFileCustom.Classes.ElementLabels;
using ElementProperties = iFile.iFileCustom.Classes.ElementProperties;
using DimDomProperties = iFile.iFileCustom.Classes.DimDomProperties;
using ElementReferences = iFile.iFileCustom.Classes.ElementReferences;

namespace iFile.Classes
{
    public class ActionHelpTab
    {
        #region Public variables

        public HelpTab helpTabObject = null;
        public string Tag = null;
        public string CellLabel = null;
        #endregion

        #region Constructor
        /// <summary>
        /// Labels, references and synonyms stay empty here; only ElementProperty and DimDomProperty
        /// are refilled later by CreateHelpTabObject.
        /// </summary>
        public ActionHelpTab(string tag, string cellLabel)
        {
            //Initializing the HelpTab object.
            helpTabObject = new HelpTab();
            helpTabObject.ElementLabel = new List<ElementLabels>();
            helpTabObject.ElementProperty=new List<ElementProperties>();
            helpTabObject.ElementReference=new List<ElementReferences>();
            helpTabObject.DimDomProperty = new List<DimDomProperties>();
            helpTabObject.Synonyms = new List<Synonym>();
            if (tag != null)
                Tag = tag.Trim();
            CellLabel = cellLabel;
        }
        #endregion

        #region Public methods

        /// <summary>
        /// Without a loaded DTS nothing changes, and the lists stay as the constructor left them.
        /// </summary>
        public void CreateHelpTabObject(LayoutCellProperties lytcTemp)
        {
            if (helpTabObject != null)
            {
                if (TaxonomyManaging._DTS != null)
                {
                    helpTabObject.ElementProperty = GetElementProperties(Tag, lytcTemp);
                    helpTabObject.DimDomProperty = GetDimDimProperties(Tag, lytcTemp);
                }              
            }
        }

        /// <summary>
        /// Getting Dimension Domain Properties.
        /// </summary>
        private List<DimDomProperties> GetDimDimProperties(string tag, LayoutCellProperties lytcTemp)
        {
            try
            {
                List<DimDomProperties> DimDomPropLst= new List<DimDomProperties>();
                DimDomProperties DimDom = null;
                
                // A null DomainElements converts to an empty string and yields an empty list.
                // Otherwise a header row comes first, followed by one row per domain element.
                if (!string.IsNullOrEmpty(Convert.ToString(lytcTemp.DomainElements)))
                {
                    DimDom = new DimDomProperties();
                    DimDom.Property = "Dimension ID " ;
                    DimDom.Value = "Domain ID " ;
                    DimDomPropLst.Add(DimDom);

                    for (int i = 0; i < lytcTemp.DomainElements.Count; i++)
                    {
                        DimDom = new DimDomProperties();

                        // Keeps the part after the first '#' of each href, so "schema.xsd#dim_X"
                        // becomes "dim_X"; an href without '#' throws.
                        DimDom.Property = Convert.ToString(lytcTemp.DomainElements[i].DimHref.Split('#')[1]);
                        DimDom.Value = Convert.ToString(lytcTemp.DomainElements[i].DomHref.Split('#')[1]);
                        DimDomPropLst.Add(DimDom);

                    }
                }

                return DimDomPropLst;
            }
            catch (Exception)
            {
                // Rethrows unchanged, so callers see the original exception and stack.
                throw;
            }
        }

        /// <summary>
        /// Getting Element Properties.
        /// </summary>
        private List<ElementProperties> GetElementProperties(string Tag, LayoutCellProperties lytcTemp)
        {
            List<ElementProperties> elementPro = new List<ElementProperties>();
            ElementProperties elementProperties = null;
            TaxonomyManaging taxMan = new TaxonomyManaging();
            // The element is found by the cell's primary element href, not by Tag; Tag only
            // decides whether any rows are produced.
            XsdElement ele = taxMan.GetElementDetailByHref(lytcTemp.PrimaryElement.ElHref);
            // Rows are built only when the element's Id, trimmed and lower-cased, equals Tag
            // lower-cased; Tag was already trimmed in the constructor. Otherwise the result is an
            // empty list.
            if (ele.Id != null && ele.Id.ToLower().Trim().Equals(Tag.ToLower()))
            {
                string Id = ele.Id.ToString();
                // arr[0] is the Id up to its first underscore and serves as the prefix for the
                // data type and substitution group rows.
                var arr = Id.Split('_');

                //element id
                if (!string.IsNullOrEmpty(ele.Id))
                {
                    elementProperties = new ElementProperties();
                    elementProperties.Property = "Element Id";
                    elementProperties.Value = ele.Id;
                    elementPro.Add(elementProperties);
                }

                //balance type
                if (!string.IsNullOrEmpty(ele.Balance))
                {
                    elementProperties = new ElementProperties();
                    elementProperties.Property = "Balance Type";
                    elementProperties.Value = ele.Balance;
                    elementPro.Add(elementProperties);
                }

                //period type
                if (!string.IsNullOrEmpty(ele.PeriodType))
                {
                    elementProperties = new ElementProperties();
                    elementProperties.Property = "Period Type";
                    elementProperties.Value = ele.PeriodType;
                    elementPro.Add(elementProperties);
                }

                //data type
                if (!string.IsNullOrEmpty(ele.Type))
                {
                    var arr1 = ele.Type.Split(':');
                    elementProperties = new ElementProperties();
                    elementProperties.Property = "Data Type";
                    // Joins that prefix with the third ':'-separated part of the type. For
                    // example, Id "ab_Cash" with type "p:q:monetaryItemType" gives
                    // "ab:monetaryItemType"; a type with fewer than two colons throws.
                    elementProperties.Value = arr[0]+":" + arr1[2];
                    elementPro.Add(elementProperties);
                }

                //substitution group
                if (!string.IsNullOrEmpty(ele.SubstitutionGroup))
                {
                    var arr2 = ele.SubstitutionGroup.Split(':');
                    elementProperties = new ElementProperties();
                    elementProperties.Property = "Substitution Group";
                    // Same prefix rule, applied to the third ':'-separated part of the
                    // substitution group.
                    elementProperties.Value = arr[0] + ":" + arr2[2];
                    elementPro.Add(elementProperties);
                }

                //nillable
                if (!string.IsNullOrEmpty(Convert.ToString(ele.Nillable)))
                {
                    elementProperties = new ElementProperties();
                    elementProperties.Property = "Nillable";
                    elementProperties.Value = Convert.ToString(ele.Nillable);
                    elementPro.Add(elementProperties);
                }

                //abstract
                if (!string.IsNullOrEmpty(Convert.ToString(ele.IsAbstract)))
                {
                    elementProperties = new ElementProperties();
                    elementProperties.Property = "Abstract";
                    elementProperties.Value = Convert.ToString(ele.IsAbstract);
                    elementPro.Add(elementProperties);
                }

                //Scale
                if (!string.IsNullOrEmpty(Convert.ToString(lytcTemp.Scale)))
                {
                    // Scale and the two dates come from the layout cell, not from the taxonomy
                    // element.
                    elementProperties = new ElementProperties();
                    elementProperties.Property = "Scale";
                    elementProperties.Value = Convert.ToString(lytcTemp.Scale);
                    elementPro.Add(elementProperties);
                }

                //StartDate
                if (!string.IsNullOrEmpty(Convert.ToString(lytcTemp.StartDate)))
                {
                    elementProperties = new ElementProperties();
                    elementProperties.Property = "Start Date";
                    // Written as day/month/year with two-digit day and month.
                    elementProperties.Value = Convert.ToString(lytcTemp.StartDate.ToString("dd/MM/yyyy"));
                    elementPro.Add(elementProperties);
                }

                //EndDate
                if (!string.IsNullOrEmpty(Convert.ToString(lytcTemp.EndDate)))
                {
                    elementProperties = new ElementProperties();
                    elementProperties.Property = "End Date";
                    elementProperties.Value = Convert.ToString(lytcTemp.EndDate.ToString("dd/MM/yyyy"));
                    elementPro.Add(elementProperties);
                }



            }

            // Empty, never null, when the Id check failed.
            return elementPro;
        }
        #endregion
    }
}
