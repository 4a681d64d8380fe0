/*
 * Builds a menu tree from the "Menu" XML returned by CommonData.GetXml. ReadMenuItem looks only at
 * root children named after the current project mode, and only those whose '|'-separated Culture
 * attribute contains the current culture. AddChildMenusFromXml then recursively turns each nested
 * element into a MenuItem and appends it to its parent's children.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace iFile.Classes
{
    public class MenuItem
    {
        public string name;
        public string tag;
        public string tooltip;               
        public List<MenuItem> children;           

        public MenuItem ReadMenuItem()
        {
            MenuItem minuitem = new MenuItem();

            minuitem.children = new List<MenuItem>();

            XDocument xmldoc = CommonData.GetXml("Menu");

            foreach(XElement elemenu in xmldoc.Root.Elements(CommonData._PROJECTCONFIG.ProjectMode))
            {
                string[] culturecollection = elemenu.Attribute("Culture").Value.Split('|');
                if (culturecollection.Contains(CommonData._PROJECTCONFIG.Culture))
                {
                    // When several elements match, the last one's Title wins, while the Item
                    // children of all of them accumulate under the same root.
                    minuitem.name = elemenu.Attribute("Title").Value;

                    foreach (XElement eachmenuElement in elemenu.Elements("Item"))
                    {
                        AddChildMenusFromXml(minuitem, eachmenuElement);
                    }
                }
                
            }
            
            return minuitem;
        }

        private void AddChildMenusFromXml(MenuItem root, XElement xele)
        {
            MenuItem minuitem = new MenuItem();
            minuitem.name = xele.Attribute("Label").Value;
            minuitem.tag = xele.Attribute("Tag").Value;
          
            // Leaf items keep children as null, and only items with nested elements get a list;
            // nested elements of any name are read, not just Item.
            if (xele.Elements().ToList().Count > 0)
            {
                minuitem.children = new List<MenuItem>();
                foreach (XElement eachmenuElement1 in xele.Elements())
                {
                    AddChildMenusFromXml(minuitem, eachmenuElement1);
                }                
            }            

            root.children.Add(minuitem);
        }
    }
}
