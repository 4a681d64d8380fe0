/*
 * Loads the unit and scale lists from the XML documents that CommonData.GetXml returns for "Units"
 * and "Scale", and turns each element into a Unit or ScaleDetails object in document order.
 * GetUnits filters units by their CurrencyType attribute. It also stores each unit either as a
 * single measure or as a numerator/denominator pair. GetInstanceUnit then maps a Unit onto an
 * InstanceUnit, choosing between those two shapes by whether the denominator is set. No state is
 * kept between calls, so each call reads the XML again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using TaxonomyLoader;

namespace iFile.Classes
{
    [Serializable]
    public class Unit
    {

        private string unitID;
        private string unitLabel;
        private string unitNumerator;
        private string unitDenominator;
        private int currencyType;//0-Pure 1-Currency 2-Share 3-PerShare 


        public string UnitID
        {
            get
            {
                return unitID;
            }
            set
            {
                unitID = value;
            }
        }

        public string UnitLabel
        {
            get
            {
                return unitLabel;
            }
            set
            {
                unitLabel = value;
            }
        }

        public string UnitNumerator
        {
            get
            {
                return unitNumerator;
            }
            set
            {
                unitNumerator = value;
            }
        }
        /// <summary>
        /// Stays null for a unit whose UnitDetail has no Numerator child; GetInstanceUnit treats
        /// null or empty here as a single-measure unit.
        /// </summary>
        public string UnitDenominator
        {
            get
            {
                return unitDenominator;
            }
            set
            {
                unitDenominator = value;
            }
        }

        public int CurrencyType
        {
            get
            {
                return currencyType;
            }
            set
            {
                currencyType = value;
            }
        }


        /// <summary>
        /// Each flag admits the units of one CurrencyType code, and a code outside 0 to 3 passes
        /// every check, so it is always included. Example: GetUnits(false, true, false, false)
        /// keeps the elements whose CurrencyType is 1, plus any element with an unlisted code such
        /// as 4.
        /// </summary>
        public static List<Unit> GetUnits(bool getPure, bool getCurrency, bool getShare, bool getPerShare)
        {
            //fill units
            System.Xml.Linq.XDocument xdoc = CommonData.GetXml("Units");

            var xele = from xx in xdoc.Root.Elements("Unit")
                       select xx;

            List<System.Xml.Linq.XElement> xlist = xele.ToList<System.Xml.Linq.XElement>();

            List<Unit> unitList = null;
            unitList = new List<Unit>();
            Unit un;
            foreach (System.Xml.Linq.XElement xeleMem in xlist)
            {
                // Code 0 is dropped through the empty branch rather than continue; the other codes
                // are skipped via continue, with the same effect. A missing CurrencyType attribute
                // makes Attribute return null, and the .Value access then throws.
                if ((Convert.ToInt32(xeleMem.Attribute("CurrencyType").Value) == 0) && (!getPure))
                {
                    //not to be included
                }
                else
                {
                    if ((Convert.ToInt32(xeleMem.Attribute("CurrencyType").Value) == 1) && (!getCurrency))
                    {
                        continue;
                    }

                    if ((Convert.ToInt32(xeleMem.Attribute("CurrencyType").Value) == 2) && (!getShare))
                    {
                        continue;
                    }

                    if ((Convert.ToInt32(xeleMem.Attribute("CurrencyType").Value) == 3) && (!getPerShare))
                    {
                        continue;
                    }

                    un = new Unit();
                    un.UnitID = xeleMem.Attribute("Id").Value;
                    un.UnitLabel = xeleMem.Attribute("Label").Value;
                    un.CurrencyType = Convert.ToInt32(xeleMem.Attribute("CurrencyType").Value);

                    // A UnitDetail with a Numerator child is read as a ratio and also needs a
                    // Denominator child. Otherwise the text of UnitDetail itself is taken as the
                    // single measure and UnitDenominator is left null.
                    System.Xml.Linq.XElement xElefranctionUnit = xeleMem.Element("UnitDetail").Element("Numerator");
                    if (xElefranctionUnit == null)
                    {
                        un.UnitNumerator = xeleMem.Element("UnitDetail").Value;

                    }
                    else
                    {
                        un.UnitNumerator = xeleMem.Element("UnitDetail").Element("Numerator").Value;
                        un.UnitDenominator = xeleMem.Element("UnitDetail").Element("Denominator").Value;
                    }
                   
                    unitList.Add(un);
                }
            }
            return unitList;
        }

        /// <summary>
        /// Convert iFile Unit Type to InstanceUnit, which is used for creating the XBRL Instance
        /// </summary>
        /// <param name="un"></param>
        /// <returns></returns>
        public static InstanceUnit GetInstanceUnit(Unit un)
        {
            InstanceUnit iun = new InstanceUnit();
            iun.Id = un.UnitID;
            // A null or empty denominator marks a simple unit: only Measure is assigned and the
            // numerator/denominator pair is not. Otherwise Measure is not assigned and the pair is
            // copied instead.
            if (un.UnitDenominator == null || un.UnitDenominator == "")
            {
                iun.Measure = un.UnitNumerator;
            }
            else
            {
                iun.UnitNumerator = un.UnitNumerator;
                iun.UnitDenominator = un.UnitDenominator;
            }

            return iun;
        }
    }

    public class ScaleDetails
    {

        private string scalemultiplier;
        private string scaleid;
        private string scalelabel;

        public string ScaleID
        {
            get
            {
                return scaleid;
            }
            set
            {
                scaleid = value;
            }
        }

        public string ScaleLabel
        {
            get
            {
                return scalelabel;
            }
            set
            {
                scalelabel = value;
            }
        }

        /// <summary>
        /// Kept as the attribute text; no numeric parsing is done here.
        /// </summary>
        public string ScaleMultiplier
        {
            get
            {
                return scalemultiplier;
            }
            set
            {
                scalemultiplier = value;
            }
        }


        /// <summary>
        /// Reads every Scale element of the "Scale" XML. Id, Label and Multiplier are required,
        /// since a missing one makes .Value throw on the null attribute.
        /// </summary>
        public static List<ScaleDetails> GetScales()
        {
            //fill scales
            System.Xml.Linq.XDocument xdoc = CommonData.GetXml("Scale");

            var xele = from xx in xdoc.Root.Elements("Scale")
                       select xx;

            List<System.Xml.Linq.XElement> xlist = xele.ToList<System.Xml.Linq.XElement>();

            List<ScaleDetails> scaleList = null;
            scaleList = new List<ScaleDetails>();
            foreach (System.Xml.Linq.XElement xeleSce in xlist)
            {
                ScaleDetails s = new ScaleDetails();
                s.ScaleID = xeleSce.Attribute("Id").Value;
                s.ScaleLabel = xeleSce.Attribute("Label").Value;
                s.ScaleMultiplier = xeleSce.Attribute("Multiplier").Value;
                scaleList.Add(s);
            }
            return scaleList;
        }
    }
}
