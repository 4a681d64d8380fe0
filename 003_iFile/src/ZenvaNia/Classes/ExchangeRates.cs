using System;
using System.Collections.Generic;
using System.Xml.Linq;
using iFile.Classes;

namespace ZenvaNia.Classes
{
    /// <summary>
    /// Reads the exchange-rate (fraction) elements, the elements whose values are written with a
    /// given number of decimals, from the "ExchangeElement" settings XML.
    /// </summary>
    public class ExchangeRates
    {
        /// <summary>
        /// One entry per Element child ("Name" is the element id, "Decimal" the decimals). A
        /// missing settings XML gives an empty list.
        /// </summary>
        public List<ElementDetailsForDecimal> GetExchangeRateElementsForDecimal()
        {
            List<ElementDetailsForDecimal> lstElements = new List<ElementDetailsForDecimal>();
            try
            {
                XDocument xmlDoc = iFile.Classes.CommonData.GetXml("ExchangeElement");
                if (xmlDoc != null)
                {
                    foreach (var ele in xmlDoc.Root.Elements("Element"))
                    {
                        ElementDetailsForDecimal elementDetails = new ElementDetailsForDecimal();
                        elementDetails.Name = ele.Attribute("Name").Value;
                        elementDetails.Decimal = ele.Attribute("Decimal").Value;
                        lstElements.Add(elementDetails);
                    }
                }
            }
            catch { }
            return lstElements;
        }
    }
}
