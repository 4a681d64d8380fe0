/*
 * Holds the data shapes for label trees and for predefined currency and country master data, plus
 * static readers that fill them. getCurrencyDataList and getCountryDataList each load one XML file
 * from iFileConstants.Common_dir and walk it three levels deep. They build one record per root
 * child, keyed by returnCode, then one sheet per record child, keyed by sheetCode, then one detail
 * object per sheet child. GetLabel flattens a ChildElements tree into a list of labels.
 */
using System.Collections.Generic;
using iFile.Classes;
using System;
using System.Xml.Linq;
using System.IO;

namespace ZenvaNia.Classes
{
    /// <summary>
    /// A node in a label tree; the constructor creates an empty child list, so lstChildElements is
    /// never null for a newly built node and GetLabel can read its Count directly.
    /// </summary>
    public class ChildElements
    {
        public string Label { get; set; }
        public string IsicCode { get; set; }
        public string DocumentLabel { get; set; }
        public string Order { get; set; }
        public int IndentLevel { get; set; }
        public int rowNo { get; set; }
        public string childRows { get; set; }
        public List<ChildElements> lstChildElements { get; set; }
        public ChildElements()
        {
            lstChildElements = new List<ChildElements>();
        }
    }

    public class DataXmlList
    {
        public static List<string> getSectorDatalist(string returnCode)
        {
            List<string> lstSectorName = new List<string>();
            if (CommonData.lstMasterData != null && CommonData.lstMasterData.Count > 0)
            {
            }
            return lstSectorName;
        }
        //-------------------------------
        // Function to get all labels
        //-------------------------------
        public static void GetLabel(List<ChildElements> childelement, ref List<string> labellist)
        {
            foreach (ChildElements objeachchildelement in childelement)
            {
                labellist.Add(objeachchildelement.Label);
                if (objeachchildelement.lstChildElements.Count > 0)
                {
                    GetLabel(objeachchildelement.lstChildElements, ref labellist);
                }
            }
        }

        #region Predefined Master
        //--------------------------------
        // Function to get currency data
        //--------------------------------
        public static List<CurrencyMasterData> getCurrencyDataList()
        {
            XDocument xmldoc = null;
            List<CurrencyMasterData> objcurryData = new List<CurrencyMasterData>();
            // A missing file is not an error: the method returns an empty list.
            if (File.Exists(Path.Combine(iFileConstants.Common_dir, iFileConstants.CurrencyMasterData)))
            {
                xmldoc = XDocument.Load(Path.Combine(iFileConstants.Common_dir, iFileConstants.CurrencyMasterData));
                if(xmldoc!=null)
                {
                    // Expected layout: each root child carries a returnCode attribute, each of its
                    // children a sheetCode attribute, and each sheet child the elements
                    // currencyIso, currencyName and currencyShortName; a missing attribute or
                    // element makes .Value throw NullReferenceException and aborts the whole load.
                    foreach (XElement xElement in xmldoc.Root.Elements())
                    {
                        CurrencyMasterData objcurdata = new CurrencyMasterData();
                        objcurdata.ReturnCode = xElement.Attribute("returnCode").Value.ToString();
                        foreach (XElement childele in xElement.Elements())
                        {
                            CurryChildElementdetails objchildele = new CurryChildElementdetails();
                            objchildele.sheetName = childele.Attribute("sheetCode").Value.ToString();
                            foreach (XElement eachcurry in childele.Elements())
                            {
                                CourrencyDetails objcomomindata = new CourrencyDetails();
                                objcomomindata.currencyIso = eachcurry.Element("currencyIso").Value.ToString();
                                objcomomindata.currencyName = eachcurry.Element("currencyName").Value.ToString();
                                objcomomindata.currencyShortName = eachcurry.Element("currencyShortName").Value.ToString();
                                objchildele.CurrencyDetails.Add(objcomomindata);
                            }
                            // Sheets and records are added even when they contain no entries, so
                            // an empty sheet yields a CurryChildElementdetails with an empty list.
                            objcurdata.sheetwisedetails.Add(objchildele);
                        }
                        objcurryData.Add(objcurdata);
                    }
                }              
            }
            return objcurryData;
        }

        //--------------------------------
        // Function to get Country data
        //--------------------------------
        public static List<CountryMasterData> getCountryDataList()
        {
            XDocument xmldoc = null;
            List<CountryMasterData> objctrydata = new List<CountryMasterData>();
            // Same missing-file rule and three-level walk as the currency reader, with
            // countryName, isoCode and numericCode read from each entry; numericCode stays a
            // string, so any leading zeros in the XML text are kept.
            if (File.Exists(Path.Combine(iFileConstants.Common_dir, iFileConstants.CountryMasterData)))
            {
                xmldoc = XDocument.Load(Path.Combine(iFileConstants.Common_dir, iFileConstants.CountryMasterData));
                if(xmldoc!=null)
                {
                    foreach (XElement xElement in xmldoc.Root.Elements())
                    {
                        CountryMasterData objcurdata = new CountryMasterData();
                        objcurdata.ReturnCode = xElement.Attribute("returnCode").Value.ToString();
                        foreach (XElement childele in xElement.Elements())
                        {
                            CtryChildElementdetails objchildele = new CtryChildElementdetails();
                            objchildele.sheetName = childele.Attribute("sheetCode").Value.ToString();
                            foreach (XElement eachcurry in childele.Elements())
                            {
                                Countrydetails objcomomindata = new Countrydetails();
                                objcomomindata.countryName = eachcurry.Element("countryName").Value.ToString();
                                objcomomindata.isoCode = eachcurry.Element("isoCode").Value.ToString();
                                objcomomindata.numericCode = eachcurry.Element("numericCode").Value.ToString();
                                objchildele.countrydetails.Add(objcomomindata);
                            }
                            objcurdata.sheetwisedetails.Add(objchildele);
                        }
                        objctrydata.Add(objcurdata);
                    }
                }
            }
            return objctrydata;
        }
        #endregion
    }

    public class Dropdowndata
    {
        public string EelementName { get; set; }
    }
    /// <summary>
    /// Holds the two format names as static fields; the empty constructor adds nothing, and no
    /// instance is needed to read them.
    /// </summary>
    public class masterdataformat
    {
        public masterdataformat()
        {
        }
        public static string predefined = "Predefined";
        public static string Dropdown = "Dropdown";
    }

    /// <summary>
    /// Country data for one returnCode, grouped by sheet; the constructor makes sheetwisedetails
    /// start as an empty list that the reader can append to.
    /// </summary>
    public class CountryMasterData
    {
        public string ReturnCode { get; set; }
        public List<CtryChildElementdetails> sheetwisedetails { get; set; }

        public CountryMasterData()
        {
            sheetwisedetails = new List<CtryChildElementdetails>();
        }
    }
    public class CtryChildElementdetails
    {
        public string sheetName { get; set; }
        public List<Countrydetails> countrydetails { get; set; }
        public CtryChildElementdetails()
        {
            countrydetails = new List<Countrydetails>();
        }
    }
    public class Countrydetails
    {
        public string countryName { get; set; }
        public string isoCode { get; set; }
        public string numericCode { get; set; }
        
    }
    /// <summary>
    /// Currency counterpart of CountryMasterData, filled by getCurrencyDataList with one
    /// CurryChildElementdetails per sheet element.
    /// </summary>
    public class CurrencyMasterData
    {
        public string ReturnCode { get; set; }
        public List<CurryChildElementdetails> sheetwisedetails { get; set; }

        public CurrencyMasterData()
        {
            sheetwisedetails = new List<CurryChildElementdetails>();
        }
    }
    public class CurryChildElementdetails
    {
        public string sheetName { get; set; }
        public List<CourrencyDetails> CurrencyDetails { get; set; }
        public CurryChildElementdetails()
        {
            CurrencyDetails = new List<CourrencyDetails>();
        }
    }
    /// <summary>
    /// One currency entry; all three values are kept as the raw element text.
    /// </summary>
    public class CourrencyDetails
    {
        public string currencyIso { get; set; }
        public string currencyName { get; set; }
        public string currencyShortName { get; set; }
    }
}
