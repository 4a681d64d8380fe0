/*
 * Builds the footnote element list from FootnoteElements.xml in the settings folder. Each child of
 * the root element becomes one FootnoteElement, in document order, filled from its SheetName,
 * Label, CellAddress and ColLabel attributes.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace ZenvaNia.Classes
{
    public class FootnoteElementValue
    {
        public static List<FootnoteElement> GetFootnoteElementsFromXml()
        {
            List<FootnoteElement> listFootnoteElements = null;
            // The file name is appended directly to FolderSettingsPath, so that path must already
            // end with a separator.
            XDocument xdoc = XDocument.Load(iFile.Classes.CommonData.FolderSettingsPath + "FootnoteElements.xml");

            if (xdoc != null)
            {
                listFootnoteElements = new List<FootnoteElement>();
                foreach (XElement xel in xdoc.Root.Elements())
                {
                    // A child missing any of the four attributes gets null from Attribute, and
                    // reading .Value then throws, which ends the whole load.
                    listFootnoteElements.Add(
                        new FootnoteElement()
                        {
                            SheetName = xel.Attribute("SheetName").Value,
                            ElementLabel = xel.Attribute("Label").Value,
                            CellAddress = xel.Attribute("CellAddress").Value,
                            ColLabel = xel.Attribute("ColLabel").Value
                        });
                }
            }

            return listFootnoteElements;
        }
    }
}
