/*
 * Builds an in-memory model of the "SheetCustomization" XML document. Each Customization element
 * becomes a SheetCustomization that holds its Type, and each child element of it becomes a
 * CustomSheetDetails with layout, column and dimension names. GetCustomSheetDetails fills the list
 * owned by the CustomSheets instance and returns that same instance, so the call can be chained
 * straight off the constructor. The comma-separated AdditionalValueParentChildColNames attribute
 * is expanded into a list of AdditionalValueParentChildColNames wrappers, one per entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Xml;

namespace ZenvaNia.Classes
{
    public class CustomSheets
    {
        List<SheetCustomization> lstSh;
        public List<SheetCustomization> listSh
        {
            get
            {
                return lstSh;
            }
            set
            {
                lstSh = value;
            }
        }

        /// <summary>
        /// The list is created here so that GetCustomSheetDetails can append to it directly.
        /// </summary>
        public CustomSheets()
        {
            listSh = new List<SheetCustomization>();
        }

        /// <summary>
        /// Appends rather than replaces: calling it twice on one instance adds every customization
        /// again, which gives duplicates.
        /// </summary>
        public CustomSheets GetCustomSheetDetails()
        {
            System.Xml.Linq.XDocument xdoc = iFile.Classes.CommonData.GetXml("SheetCustomization");

            var xele = from xx in xdoc.Root.Elements("Customization")
                       select xx;

            List<System.Xml.Linq.XElement> ls = xele.ToList<System.Xml.Linq.XElement>();

            SheetCustomization sht;

            // Each Customization is added to listSh even when it has no child elements, so a
            // SheetCustomization can have an empty listSheetRange.
            foreach (System.Xml.Linq.XElement xeleMem in ls)
            {
                sht = new SheetCustomization();

                // Type is required; a Customization element without it makes .Value throw on the
                // null attribute.
                sht.Type = xeleMem.Attribute("Type").Value;
               

                if (xeleMem.Elements().Count() > 0)
                {
                    // Every child element is read whatever its element name, so any element placed
                    // under a Customization is taken as an entry.
                    List<System.Xml.Linq.XElement> xlist = (from xx in xeleMem.Elements()
                                                            select xx).ToList();
                    foreach (System.Xml.Linq.XElement xele1 in xlist)
                    {
                        List<AdditionalValueParentChildColNames> lst = new List<AdditionalValueParentChildColNames>();

                        // Only a non-blank value is split. The whole value is trimmed but the
                        // parts are not, so "A, B" yields "A" and " B", and "A,,B" yields an empty
                        // middle entry.
                        if (xele1.Attribute("AdditionalValueParentChildColNames").Value.Trim() != "")
                        {
                            string[] Param = xele1.Attribute("AdditionalValueParentChildColNames").Value.Trim().Split(',');

                            foreach (string s in Param)
                            {
                                AdditionalValueParentChildColNames val = new AdditionalValueParentChildColNames();
                                val.AdditionalParentChildColNames = s;
                                lst.Add(val);
                            }
                        }

                        // The first nine attributes are required and trimmed, and a missing one
                        // throws on .Value. The last three use the explicit string cast on
                        // XAttribute, which yields null when the attribute is absent and leaves
                        // the text untrimmed. Type is copied from the enclosing Customization so
                        // that each entry carries it on its own.
                        CustomSheetDetails cs = new CustomSheetDetails()
                        {
                            LayoutName = xele1.Attribute("LayoutName").Value.Trim(),
                            ParentLayountName = xele1.Attribute("ParentLayoutName").Value.Trim(),
                            TypedColName = xele1.Attribute("TypedColName").Value.Trim(),
                            ParentTypedColName = xele1.Attribute("ParentTypedColName").Value.Trim(),
                            TypedValueColName = xele1.Attribute("TypedValueColName").Value.Trim(),
                            TypedValueParentColName = xele1.Attribute("TypedValueParentColName").Value.Trim(),
                            SheetName = xele1.Attribute("SheetName").Value.Trim(),
                            PrimaryElement = xele1.Attribute("PrimaryElement").Value.Trim(),
                            DimensionAxis = xele1.Attribute("DimensionAxis").Value.Trim(),
                            listParentChildMapping = lst,
                            Type = sht.Type,
                            DimensionCellAddress = (string)xele1.Attribute("DimensionCellAddress"),
                            TypedValueCell = (string)xele1.Attribute("TypedValueCell"),
                            layouttype = (string)xele1.Attribute("layouttype")

                        };
                        sht.listSheetRange.Add(cs);
                    }
                }

                listSh.Add(sht);

            }
            return this;
        }
    }

    /// <summary>
    /// Represents one Customization element: its Type and the entries read from its children, in
    /// document order.
    /// </summary>
    public class SheetCustomization
    {
        string type;
        List<CustomSheetDetails> lstSheetRange;

        public string Type
        {
            get
            {
                return type;
            }

            set
            {
                type = value;
            }
        }
        

        public List<CustomSheetDetails> listSheetRange
        {
            get
            {
                return lstSheetRange;
            }

            set
            {
                lstSheetRange = value;
            }
        }

        /// <summary>
        /// Starts with an empty entry list, so listSheetRange is not null after construction unless
        /// it is reassigned.
        /// </summary>
        public SheetCustomization()
        {
            listSheetRange = new List<CustomSheetDetails>();
        }
    }

    /// <summary>
    /// Holds one child entry of a Customization. The string fields stay null until they are set;
    /// GetCustomSheetDetails sets all nine of them, trimmed.
    /// </summary>
    public class CustomSheetDetails
    {
        string layoutName;
        string parentLayountName;
        string sheetName;
        string typedColName;
        string parentTypedColName;
        string typedValueColName;
        string typedValueParentColName;
        string primaryElement;
        string dimensionAxis;
        /// <summary>
        /// Filled from the comma-separated AdditionalValueParentChildColNames attribute; it stays
        /// empty when that attribute is blank.
        /// </summary>
        List<AdditionalValueParentChildColNames> lstParentChildMapping;

        public string LayoutName
        {
            get
            {
                return layoutName;
            }

            set
            {
                layoutName = value;
            }
        }

        public string ParentLayountName
        {
            get
            {
                return parentLayountName;
            }

            set
            {
                parentLayountName = value;
            }
        }

        public string SheetName
        {
            get
            {
                return sheetName;
            }

            set
            {
                sheetName = value;
            }
        }

        public string TypedColName
        {
            get
            {
                return typedColName;
            }

            set
            {
                typedColName = value;
            }
        }

        public string ParentTypedColName
        {
            get
            {
                return parentTypedColName;
            }

            set
            {
                parentTypedColName = value;
            }
        }

        public string TypedValueColName
        {
            get
            {
                return typedValueColName;
            }

            set
            {
                typedValueColName = value;
            }
        }

        public string TypedValueParentColName
        {
            get
            {
                return typedValueParentColName;
            }

            set
            {
                typedValueParentColName = value;
            }
        }

        public string PrimaryElement
        {
            get
            {
                return primaryElement;
            }

            set
            {
                primaryElement = value;
            }
        }

        public string DimensionAxis
        {
            get
            {
                return dimensionAxis;
            }

            set
            {
                dimensionAxis = value;
            }
        }

        public List<AdditionalValueParentChildColNames> listParentChildMapping
        {
            get
            {
                return lstParentChildMapping;
            }

            set
            {
                lstParentChildMapping = value;
            }
        }

        /// <summary>
        /// Type of the customization the entry belongs to ("TypeDim", "DynamicDim"...).
        /// </summary>
        public string Type { get; set; }

        /// <summary>
        /// Column of the dimension cell, optional attribute DimensionCellAddress.
        /// </summary>
        public string DimensionCellAddress { get; set; }

        /// <summary>
        /// "Yes" when the typed value column is tagged from the parent layout, optional attribute
        /// TypedValueCell.
        /// </summary>
        public string TypedValueCell { get; set; }

        /// <summary>
        /// Kind of layout ("member"...), optional attribute layouttype.
        /// </summary>
        public string layouttype { get; set; }

        /// <summary>
        /// The mapping list starts empty, so entries created outside GetCustomSheetDetails also
        /// have a list to add to.
        /// </summary>
        public CustomSheetDetails()
        {
            listParentChildMapping = new List<AdditionalValueParentChildColNames>();
        }
    }

    /// <summary>
    /// Wraps one comma-separated part of the AdditionalValueParentChildColNames attribute, stored
    /// untrimmed.
    /// </summary>
    public class AdditionalValueParentChildColNames
    {
        string parentChildColName;

        public string AdditionalParentChildColNames
        {
            get
            {
                return parentChildColName;
            }

            set
            {
                parentChildColName = value;
            }
        }
    }
}
