/*
 * Loads named, multi-language dropdowns from AnnextureDropdownItems.xml in the common directory
 * into one static list that every instance shares, and looks them up by name. Lookups find nothing
 * until ReadAnnextureDropdownItem has run, and constructing an instance swaps in an empty list.
 */
using FilingInformation;
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;

namespace iFile.iFileCore.Classes
{
    public class AnnextureDropdownItems
    {
        private string _DropdownItem { get; set; }
        public AnnextureDropdownItems(string DropdownItem)
        {
            // The list is static, so this discards every earlier read for all callers.
            _AnnextureDropdownItem = new List<AnnextureDropdownItem>();
            _DropdownItem = DropdownItem;
        }
        private static List<AnnextureDropdownItem> _AnnextureDropdownItem = new List<AnnextureDropdownItem>();
        public static void ReadAnnextureDropdownItem()
        {
            string xmlfile = Constant.CommonDir + "AnnextureDropdownItems.xml";
            if (!File.Exists(xmlfile))
                return;
            XDocument xdoc = XDocument.Load(xmlfile);

            if (xdoc != null)
            {
                // <DropdownItem Name="EngDescription">
                // HEALTH, SAFETY AND ENVIRONMENT COMMITTEE <dropDownValues lang="en-US" Value="HEALTH, SAFETY AND ENVIRONMENT COMMITTEE" />
                // <dropDownValues lang="ms-MY" Value="JAWATANKUASA KESIHATAN, KESELAMATAN DAN ALAM SEKITAR" />
                // </DropdownItem>
                foreach (var ele in xdoc.Root.Elements("DropdownItem"))
                {
                    AnnextureDropdownItem item = new AnnextureDropdownItem();
                    // Attribute returns null when an attribute is absent. A DropdownItem without
                    // Name, or a child without lang or Value, therefore makes the read throw.
                    item.Name = ele.Attribute("Name").Value;

                    // Every child element is read, whatever its name.
                    foreach (var _ele in ele.Elements())
                    {
                        dropDownValues value = new dropDownValues();
                        value.lang = _ele.Attribute("lang").Value;
                        value.value = _ele.Attribute("Value").Value;
                        item.DropdwonItem.Add(value);
                    }
                    // Each read appends, so reading twice without a new instance holds each
                    // dropdown twice.
                    _AnnextureDropdownItem.Add(item);
                }
            }
        }
        public List<AnnextureDropdownItem> getAnnextureDropdownItem()
        {
            return _AnnextureDropdownItem;

        }

        public static AnnextureDropdownItem getAnnextureDropdownItems(string dropdownName)
        {
            // Returns the first dropdown whose name matches exactly, with case counted, or null
            // when none matches.
            AnnextureDropdownItem list = _AnnextureDropdownItem.Find(p => p.Name == dropdownName);
            return list;
        }
    }
}
