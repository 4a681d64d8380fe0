/*
 * Maps the table XML file onto classes for XmlSerializer and looks sheets up in it. The root holds
 * Sheet and DefaultCustomization elements in one mixed array. A Sheet holds its Layouts and a
 * Customization, a Layout holds its Dimensions and a Customization, and the same Customization
 * type serves all three levels. Each static lookup goes through GetSheets, which opens and
 * deserializes the file at DataStructure.TableXMLFilePath again on every call. No result is
 * cached, so the next call sees any change to that path or file.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using iFile.iFileCore.Utility;
using iFile.iFileCustom.Classes;

namespace iFile.iFileCore.Classes
{
    // Model of the table XML file (TableXml.xml): one Sheet per extended link of the taxonomy,
    // with its layouts (one per hypercube) and customizations, and one DefaultCustomization.
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class TableXml
    {

        /// <summary>
        /// Sheet and DefaultCustomization entries in file order, mixed in one array. The element
        /// name picks the type of each item, so readers must test an item's type before casting it.
        /// </summary>
        private object[] itemsField;

        /// <summary>
        /// Unqualified form: the child elements carry no namespace, which matches the empty
        /// namespace of the root.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("DefaultCustomization", typeof(TableXmlDefaultCustomization), Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlElementAttribute("Sheet", typeof(TableXmlSheet), Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public object[] Items
        {
            get
            {
                return this.itemsField;
            }
            set
            {
                this.itemsField = value;
            }
        }

        /// <summary>
        /// Reads the table XML file (TableXml.xml of the taxonomy).
        /// </summary>
        public static TableXml GetTableXml(string filePath)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(TableXml));
            // FileMode.Open throws FileNotFoundException when the file is missing. The using block
            // closes the stream once deserialization returns.
            using (FileStream fs = new FileStream(filePath, FileMode.Open, FileAccess.Read))
            {
                // Deserialize throws InvalidOperationException when the XML is malformed or its
                // root is not an unqualified TableXml element.
                return serializer.Deserialize(fs) as TableXml;
            }
        }

        /// <summary>
        /// The sheets of the table XML at DataStructure.TableXMLFilePath whose sheet name is in
        /// the list, in table XML order.
        /// </summary>
        public static List<TableXmlSheet> GetSheetXmlForSheets(List<string> sheetNames)
        {
            // A null list throws when FindAll runs the predicate. Names repeated in the list, or
            // absent from the file, add nothing. The result keeps table XML order, not the order
            // of sheetNames: names {B, A} against sheets A, B, C give [A, B].
            return GetSheets().FindAll(p => sheetNames.Contains(p.SheetName));
        }

        /// <summary>
        /// The sheet of the table XML with this sheet name, or null.
        /// </summary>
        public static TableXmlSheet GetSheetXmlForSheet(string sheetName)
        {
            // Find returns the first match, so a sheet name repeated in the file resolves to its
            // first Sheet entry.
            return GetSheets().Find(p => p.SheetName == sheetName);
        }

        /// <summary>
        /// The sheet of the table XML with this extended link (role URI), or null.
        /// </summary>
        public static TableXmlSheet GetSheetXmlForLinkName(string linkName)
        {
            // This is an exact, case-sensitive comparison, so the full role URI must match.
            // IsMinimumTaggingPresentInExtLink, by contrast, also matches on the last part.
            return GetSheets().Find(p => p.LinkName == linkName);
        }

        /// <summary>
        /// The extended link (role URI) of the sheet, or an empty string when the sheet is not in
        /// the table XML.
        /// </summary>
        public static string GetExtLinkFromSheetName(string sheetName)
        {
            // An unknown sheet gives an empty string. A found sheet without a LinkName attribute
            // gives null instead, so only string.IsNullOrEmpty covers both cases.
            TableXmlSheet sht = GetSheetXmlForSheet(sheetName);
            return sht != null ? sht.LinkName : string.Empty;
        }

        /// <summary>
        /// The sheet name of the extended link, or an empty string when it is not in the table XML.
        /// </summary>
        public static string GetSheetNameFromExtLink(string linkName)
        {
            // As above, a found sheet without a SheetName attribute returns null rather than an
            // empty string.
            TableXmlSheet sht = GetSheetXmlForLinkName(linkName);
            return sht != null ? sht.SheetName : string.Empty;
        }

        /// <summary>
        /// The sheet title of the extended link, or an empty string when it is not in the table XML.
        /// </summary>
        public static string GetSheeTitleFromExtLink(string linkName)
        {
            // The same fallback applies to SheetTitle: unknown link gives empty, missing attribute
            // gives null.
            TableXmlSheet sht = GetSheetXmlForLinkName(linkName);
            return sht != null ? sht.SheetTitle : string.Empty;
        }

        private static List<TableXmlSheet> GetSheets()
        {
            // Reads the whole file, then leaves picking the Sheet entries out of the mixed Items
            // array to UtilSheetXml.GetTableXmlSheets.
            return UtilSheetXml.GetTableXmlSheets(GetTableXml(DataStructure.TableXMLFilePath));
        }
    }

    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class TableXmlSheet
    {

        /// <summary>
        /// The per-sheet Customization child; null when the Sheet element has none.
        /// </summary>
        private Customization customizationField;

        /// <summary>
        /// Repeated Layout elements sit directly under Sheet, with no wrapper element.
        /// </summary>
        private TableXmlSheetLayout[] layoutField;

        /// <summary>
        /// The role URI of the extended link, compared exactly by GetSheetXmlForLinkName.
        /// </summary>
        private string linkNameField;

        private string sheetNameField;

        private string sheetTitleField;

        /// <summary>
        /// Kept as the attribute text and not parsed to bool; an absent attribute leaves null.
        /// </summary>
        private string isMandatoryField;

        private string groupField;

        [System.Xml.Serialization.XmlElementAttribute("Customization", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Customization Customization
        {
            get
            {
                return this.customizationField;
            }
            set
            {
                this.customizationField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("Layout", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TableXmlSheetLayout[] Layout
        {
            get
            {
                return this.layoutField;
            }
            set
            {
                this.layoutField = value;
            }
        }

        /// <summary>
        /// Attributes without an explicit name take the property name. Renaming LinkName, SheetName
        /// or any such property in these classes therefore stops existing files from filling it.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string LinkName
        {
            get
            {
                return this.linkNameField;
            }
            set
            {
                this.linkNameField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string SheetName
        {
            get
            {
                return this.sheetNameField;
            }
            set
            {
                this.sheetNameField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string SheetTitle
        {
            get
            {
                return this.sheetTitleField;
            }
            set
            {
                this.sheetTitleField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string IsMandatory
        {
            get
            {
                return this.isMandatoryField;
            }
            set
            {
                this.isMandatoryField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Group
        {
            get
            {
                return this.groupField;
            }
            set
            {
                this.groupField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class TableXmlSheetLayout
    {

        /// <summary>
        /// The layout-level Customization, separate from the Sheet's and from the file's default
        /// one.
        /// </summary>
        private Customization customizationField;

        /// <summary>
        /// Repeated Dimension elements of the layout, with no wrapper element.
        /// </summary>
        private TableXmlSheetLayoutDimension[] dimensionField;

        /// <summary>
        /// The Hypercube attribute text, read as it stands.
        /// </summary>
        private string hypercubeField;

        /// <summary>
        /// The positions and priorities below are kept as attribute text. Nothing in these classes
        /// parses them, and an absent attribute leaves null.
        /// </summary>
        private string datePositionField;

        private string primaryPositionField;

        private string dimensionPositionField;

        private string primaryPriorityField;

        private string domainPriorityField;

        private string datePriorityField;

        [System.Xml.Serialization.XmlElementAttribute("Customization", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Customization Customization
        {
            get
            {
                return this.customizationField;
            }
            set
            {
                this.customizationField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("Dimension", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TableXmlSheetLayoutDimension[] Dimension
        {
            get
            {
                return this.dimensionField;
            }
            set
            {
                this.dimensionField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Hypercube
        {
            get
            {
                return this.hypercubeField;
            }
            set
            {
                this.hypercubeField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string DatePosition
        {
            get
            {
                return this.datePositionField;
            }
            set
            {
                this.datePositionField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string PrimaryPosition
        {
            get
            {
                return this.primaryPositionField;
            }
            set
            {
                this.primaryPositionField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string DimensionPosition
        {
            get
            {
                return this.dimensionPositionField;
            }
            set
            {
                this.dimensionPositionField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string PrimaryPriority
        {
            get
            {
                return this.primaryPriorityField;
            }
            set
            {
                this.primaryPriorityField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string DomainPriority
        {
            get
            {
                return this.domainPriorityField;
            }
            set
            {
                this.domainPriorityField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string DatePriority
        {
            get
            {
                return this.datePriorityField;
            }
            set
            {
                this.datePriorityField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class TableXmlSheetLayoutDimension
    {

        private string hrefField;

        /// <summary>
        /// Text, not a number: sorting on it as a string puts "10" before "2", so numeric order
        /// needs a parse first.
        /// </summary>
        private string orderField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Href
        {
            get
            {
                return this.hrefField;
            }
            set
            {
                this.hrefField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Order
        {
            get
            {
                return this.orderField;
            }
            set
            {
                this.orderField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class TableXmlDefaultCustomization
    {

        /// <summary>
        /// The file-wide Customization, held in Items next to the Sheets.
        /// </summary>
        private Customization customizationField;

        [System.Xml.Serialization.XmlElementAttribute("Customization", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Customization Customization
        {
            get
            {
                return this.customizationField;
            }
            set
            {
                this.customizationField = value;
            }
        }
    }

    /// <summary>
    /// Also marked as an XmlRoot, so a Customization element can be serialized on its own, not only
    /// as a child of DefaultCustomization, Sheet or Layout.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class Customization
    {

        /// <summary>
        /// ComparitiveDate keeps this spelling because the property name is the attribute name read
        /// from the file.
        /// </summary>
        private string comparitiveDateField;

        private string layoutByDateField;

        private string layoutByCompanyField;

        /// <summary>
        /// Every option is stored as text. An attribute missing at one level leaves null there, and
        /// these classes merge nothing between levels.
        /// </summary>
        private string showAllDomainsField;

        private string totalDomainField;

        private string defaultDatesField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ComparitiveDate
        {
            get
            {
                return this.comparitiveDateField;
            }
            set
            {
                this.comparitiveDateField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string LayoutByDate
        {
            get
            {
                return this.layoutByDateField;
            }
            set
            {
                this.layoutByDateField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string LayoutByCompany
        {
            get
            {
                return this.layoutByCompanyField;
            }
            set
            {
                this.layoutByCompanyField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ShowAllDomains
        {
            get
            {
                return this.showAllDomainsField;
            }
            set
            {
                this.showAllDomainsField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string TotalDomain
        {
            get
            {
                return this.totalDomainField;
            }
            set
            {
                this.totalDomainField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string DefaultDates
        {
            get
            {
                return this.defaultDatesField;
            }
            set
            {
                this.defaultDatesField = value;
            }
        }
    }
}
