/*
 * Reads SheetAlternate.xml from the settings folder and turns each Sheet element into one
 * SheetAlternate, kept in document order. Each object holds an optional SkipCondition and the
 * ElrPart values of its Alternate children.
 */
using System.Xml.Linq;
using System.Collections.Generic;
using System;

namespace iFile.iFileCore.Classes
{
    internal class SheetAlternate : IDisposable
    {
        /// <summary>
        /// Backs SkipCondition, not any ElrPart value.
        /// </summary>
        private string m_elrPart;
        private List<string> m_alternateSheets;

        public static List<SheetAlternate> GetAlternateSheets()
        {
            List<SheetAlternate> SheetAlts = new List<SheetAlternate>();
            XDocument xDoc = XDocument.Load(CommonData.FolderSettingsPath + "\\SheetAlternate.xml");

            foreach (XElement xEle in xDoc.Root.Elements("Sheet"))
            {
                SheetAlternate SheetAlt = new SheetAlternate();
                // A Sheet without this attribute leaves SkipCondition null.
                if (xEle.Attribute("SkipCondition") != null)
                {
                    SheetAlt.SkipCondition = xEle.Attribute("SkipCondition").Value;
                }
                foreach (XElement xAlt in xEle.Elements("Alternate"))
                {
                    // ElrPart values keep their XML order, and duplicates are kept.
                    SheetAlt.AlternateSheets.Add(xAlt.Attribute("ElrPart").Value);
                }
                SheetAlts.Add(SheetAlt);
            }

            return SheetAlts;
        }

        public SheetAlternate()
        {
            // The list is created here so the loader can Add to it straight away.
            AlternateSheets = new List<string>();
        }

        public string SkipCondition
        {
            get
            {
                return m_elrPart;
            }
            set
            {
                m_elrPart = value;
            }
        }

        public List<string> AlternateSheets
        {
            get
            {
                return m_alternateSheets;
            }
            set
            {
                m_alternateSheets = value;
            }
        }

        public void Dispose()
        {
            // After Dispose, AlternateSheets is null, so adding to it throws.
            AlternateSheets = null;
        }
    }
}
