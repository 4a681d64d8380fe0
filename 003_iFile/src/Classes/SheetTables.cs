using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using iFile.Classes;

namespace iFile.XML
{
    // Model of the sheet tables file (CommonData path "Tablexml"): one Sheet per extended link of
    // the taxonomy, each with its layouts (one per hypercube) placing the line items, the dates
    // and the dimensions on the left or at the top.
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
    public class SheetTables
    {
        [System.Xml.Serialization.XmlElementAttribute("Sheet", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public SheetTablesSheet[] Items { get; set; }

        /// <summary>
        /// Reads a sheet tables file.
        /// </summary>
        public static SheetTables GetTableXml(string filePath)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(SheetTables));
            using (FileStream fs = new FileStream(filePath, FileMode.Open, FileAccess.Read))
            {
                return serializer.Deserialize(fs) as SheetTables;
            }
        }

        /// <summary>
        /// The sheets of the project's sheet tables file whose sheet name is in the list, in file
        /// order.
        /// </summary>
        public static List<SheetTablesSheet> GetSheetXmlForSheets(List<string> sheetNames)
        {
            return GetSheets().FindAll(p => sheetNames.Contains(p.SheetName));
        }

        /// <summary>
        /// The extended link of the sheet, or an empty string when the sheet is not in the file.
        /// </summary>
        public static string GetExtLinkFromSheetName(string sheetName)
        {
            SheetTablesSheet sht = GetSheets().Find(p => p.SheetName == sheetName);
            return sht != null ? sht.LinkName : string.Empty;
        }

        private static List<SheetTablesSheet> GetSheets()
        {
            SheetTables tablexml = GetTableXml(CommonData.GetPath("Tablexml"));
            return tablexml.Items == null ? new List<SheetTablesSheet>() : tablexml.Items.ToList();
        }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class SheetTablesSheet
    {
        [System.Xml.Serialization.XmlElementAttribute("Layout", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public SheetTablesSheetLayout[] Layout { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string LinkName { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string SheetName { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string IsMandatory { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class SheetTablesSheetLayout
    {
        [System.Xml.Serialization.XmlElementAttribute("Primary", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public SheetTablesSheetLayoutPrimary[] Primary { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("Date", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public SheetTablesSheetLayoutDate[] Date { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("Dimension", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public SheetTablesSheetLayoutDimension[] Dimension { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Hypercube { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class SheetTablesSheetLayoutPrimary
    {
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Position { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class SheetTablesSheetLayoutDate
    {
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Position { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string HasPrevYr { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class SheetTablesSheetLayoutDimension
    {
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Name { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Position { get; set; }
    }
}
