/*
 * Saves per-ELR layout date settings to a small XML file and reads them back. WriteXML walks the
 * shared GenDataInstance.lytElrProperties list and writes one ELR element for each entry, holding
 * one self-closing Layout element per LayoutCustomProperties with its index and two packed date
 * lists. ReadXML parses such a file into a new list of LayoutCustomPropertiesElr. Each date entry
 * is packed as date::restated::custom and entries are joined with ;;, so both methods must agree
 * on the two separators and on the three-part order. Both methods log exceptions through
 * ApplicationLog instead of throwing them.
 */
using iFile.iFileCustom.Utility;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace iFile.iFileCore.Classes
{
    /// <summary>
    /// Holds the layout settings for one ELR, named by ElrPart.
    /// </summary>
    public class LayoutCustomPropertiesElr
    {

        #region Data Members

        public const string LayoutPropertyFile = "LayoutProperty.xml";
        string mElrPart;
        List<LayoutCustomProperties> mlstLytCustomProperties;

        #endregion
        #region Constructor

        public LayoutCustomPropertiesElr()
        {
            // Starts with an empty list so a new instance can be filled with Add straight away;
            // ReadXML still assigns a fresh list of its own.
            layoutCustomProperties = new List<LayoutCustomProperties>();
        }
        #endregion
        #region Properties

        public string ElrPart
        {
            get { return mElrPart; }
            set { mElrPart = value; }
        }

        public List<LayoutCustomProperties> layoutCustomProperties
        {
            get { return mlstLytCustomProperties; }
            set { mlstLytCustomProperties = value; }
        }
        #endregion

        #region Write Xml method
        /// <summary>
        /// Writes the whole shared list to fileName, replacing any existing file. Nothing is
        /// written when the list is null. The text only reaches disk at the end, so an exception
        /// part way through leaves the old file as it was and is only logged. A null layout list on
        /// any ELR is one such case.
        /// </summary>
        public static void WriteXML(string fileName)
        {
            try
            {
                if (GenDataInstance.lytElrProperties == null)
                {
                    ApplicationLog.WriteEvent("GenDataInstance.LytElrProperties is null >> LytElrProp.WriteXml");
                    return;
                }

                StringBuilder sbLytProperties = new StringBuilder();
                // Built as text instead of XElement, so the name and date values are escaped as
                // XML when appended; ReadXML gets them back unescaped.
                sbLytProperties.AppendLine("<LayoutProperty>" + Environment.NewLine); // Root node


                foreach (var layoutCustomPropertiesElr in GenDataInstance.lytElrProperties)
                {
                    //ELR Node
                    sbLytProperties.Append("<ELR").Append(" Name=\"").Append(SecurityElement.Escape(layoutCustomPropertiesElr.ElrPart)).Append("\" >").Append(Environment.NewLine);
                    foreach (var layoutCustomProperties in layoutCustomPropertiesElr.layoutCustomProperties)
                    {
                        // ReadXML parses Index back with Convert.ToInt32, so it must come out as
                        // integer text.
                        sbLytProperties.Append("<Layout").Append(" Index=\"").Append(layoutCustomProperties.lytIndex).Append("\" GroupDates=\"");

                        string strDateDetails = string.Empty;
                        if (layoutCustomProperties.groupDates != null)
                        {
                            foreach (var grpDates in layoutCustomProperties.groupDates)
                            {
                                // Example: a restated date D1 and a plain date D2 give
                                // D1::True::False;;D2::False::False;; before trimming. The flags
                                // are written in their string form and read back by
                                // Convert.ToBoolean.
                                strDateDetails = strDateDetails + grpDates.strDate + "::" + grpDates.IsRestated + "::" + grpDates.IsCustomDate + ";;";
                            }
                        }
                        // TrimEnd removes every trailing semicolon, dropping the last ;; so
                        // ReadXML gets no empty final entry. A null or empty list leaves the
                        // attribute as an empty string.
                        strDateDetails = strDateDetails.TrimEnd(';', ';');
                        strDateDetails = strDateDetails.TrimEnd(';', ';');
                        sbLytProperties.Append(SecurityElement.Escape(strDateDetails));

                        sbLytProperties.Append("\" CompanyDates=\"");

                        // Reset so the company dates do not continue the group date text.
                        strDateDetails = string.Empty;
                        if (layoutCustomProperties.compDates != null)
                        {
                            foreach (var compDates in layoutCustomProperties.compDates)
                            {
                                strDateDetails = strDateDetails + compDates.strDate + "::" + compDates.IsRestated + "::" + compDates.IsCustomDate + ";;";
                            }
                        }
                        strDateDetails = strDateDetails.TrimEnd(';', ';');
                        strDateDetails = strDateDetails.TrimEnd(';', ';');
                        sbLytProperties.Append(SecurityElement.Escape(strDateDetails));

                        sbLytProperties.Append("\" />").Append(Environment.NewLine);
                    }
                    sbLytProperties.Append("</ELR>").Append(Environment.NewLine); //ELR node end
                }

                sbLytProperties.AppendLine("</LayoutProperty>"); // Root node end
                File.WriteAllText(fileName, sbLytProperties.ToString());
                // Runs only after the file has been written, and with the same path.
                ActionRetainViewOnImport.GetInstance().WriteRetainOrderInfo(fileName);
            }
            catch (Exception ex)
            {
                ApplicationLog.WriteLog(ex);
            }
        }
        #endregion
        #region Read Xml method

        /// <summary>
        /// Returns an empty list when the file does not exist. On any parse error the exception is
        /// logged and the result holds only the ELR elements completed before it. The failing ELR
        /// and every ELR after it are dropped.
        /// </summary>
        public static List<LayoutCustomPropertiesElr> ReadXML(string fileName)
        {
            List<LayoutCustomPropertiesElr> lstLytCustomPropElr = new List<LayoutCustomPropertiesElr>();

            if (!File.Exists(fileName))
            {
                return lstLytCustomPropElr;
            }

            try
            {
                XDocument xdoc = XDocument.Load(fileName);
                // Only direct ELR children of the root are read. A missing Name, Index, GroupDates
                // or CompanyDates attribute makes Attribute return null, so .Value throws and ends
                // the read.
                foreach (XElement lytCustomPropElr in xdoc.Root.Elements("ELR"))
                {
                    LayoutCustomPropertiesElr objLayoutCustomPropertiesElr = new LayoutCustomPropertiesElr();
                    objLayoutCustomPropertiesElr.ElrPart = lytCustomPropElr.Attribute("Name").Value;
                    objLayoutCustomPropertiesElr.layoutCustomProperties = new List<LayoutCustomProperties>();

                    foreach (XElement lytCustomProp in lytCustomPropElr.Elements("Layout"))
                    {
                        LayoutCustomProperties objLayoutCustomProperties = new LayoutCustomProperties();
                        objLayoutCustomProperties.lytIndex = Convert.ToInt32(lytCustomProp.Attribute("Index").Value);

                        string strGroupDates = lytCustomProp.Attribute("GroupDates").Value;
                        // An empty attribute leaves groupDates unassigned rather than set to an
                        // empty list, so callers see whatever LayoutCustomProperties starts with.
                        if (!string.IsNullOrEmpty(strGroupDates))
                        {
                            objLayoutCustomProperties.groupDates = new List<DatesAttribute>();
                            // Neither separator contains regex metacharacters, so Regex.Split
                            // splits on them literally. Each entry must then yield at least three
                            // parts, or the indexing below throws and ends the read.
                            string[] strArrGroupDateProperties = Regex.Split(strGroupDates, ";;");
                            foreach (var strGroupDate in strArrGroupDateProperties)
                            {
                                string[] strArrEachGroupDateProperty = Regex.Split(strGroupDate, "::");
                                DatesAttribute eachDateAttribute = new DatesAttribute();
                                eachDateAttribute.strDate = strArrEachGroupDateProperty[0];
                                eachDateAttribute.IsRestated = Convert.ToBoolean(strArrEachGroupDateProperty[1]);
                                eachDateAttribute.IsCustomDate = Convert.ToBoolean(strArrEachGroupDateProperty[2]);
                                objLayoutCustomProperties.groupDates.Add(eachDateAttribute);
                            }
                        }
                        // Company dates use the same format and follow the same rules as the group
                        // dates above.
                        string strcompanieDates = lytCustomProp.Attribute("CompanyDates").Value;
                        if (!string.IsNullOrEmpty(strcompanieDates))
                        {
                            objLayoutCustomProperties.compDates = new List<DatesAttribute>();
                            string[] strArrCompDates = Regex.Split(strcompanieDates, ";;");
                            foreach (var strCompDate in strArrCompDates)
                            {
                                string[] strArrEachComDatesProps = Regex.Split(strCompDate, "::");
                                DatesAttribute eachDateAttribute = new DatesAttribute();
                                eachDateAttribute.strDate = strArrEachComDatesProps[0];
                                eachDateAttribute.IsRestated = Convert.ToBoolean(strArrEachComDatesProps[1]);
                                eachDateAttribute.IsCustomDate = Convert.ToBoolean(strArrEachComDatesProps[2]);
                                objLayoutCustomProperties.compDates.Add(eachDateAttribute);
                            }
                        }
                        objLayoutCustomPropertiesElr.layoutCustomProperties.Add(objLayoutCustomProperties);
                    }
                    lstLytCustomPropElr.Add(objLayoutCustomPropertiesElr);
                }

            }
            catch (Exception ex)
            {
                ApplicationLog.WriteLog(ex);
            }

            return lstLytCustomPropElr;
        }

        #endregion

    }



}
