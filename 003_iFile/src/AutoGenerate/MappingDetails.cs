/*
 * Reads Mapping.xml from the settings folder and turns each Mapping element under the root into an
 * object holding a sheet name, a cell address and a primary-element tag. The Cell attribute
 * carries the sheet and the address together, joined by '!'.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using iFile.Classes;

namespace iFile.AutoGenerate
{
    class MappingDetails
    {
        private string m_sheetName;
        private string m_cellAddress;
        private string m_priDescription;

        public string SheetName
        {
            get { return m_sheetName; }
            set { m_sheetName = value; }
        }
        public string CellAddress
        {
            get { return m_cellAddress; }
            set { m_cellAddress = value; }
        }
        public string PrimaryTag
        {
            get { return m_priDescription; }
            set { m_priDescription = value; }
        }

        /// <summary>
        /// The file name is appended to CommonData.FolderSettingsPath with a backslash. Only direct
        /// children named Mapping are read, in document order.
        /// </summary>
        public static List<MappingDetails> ReadMappingDetails()
        {
            List<MappingDetails> lstMppingDetails = new List<MappingDetails>();

            XDocument xDoc = XDocument.Load(CommonData.FolderSettingsPath + @"\Mapping.xml");

            foreach (var function in xDoc.Root.Elements("Mapping"))
            {
                MappingDetails newMapping = new MappingDetails();

                // A Mapping element without a Cell or PrimaryElement attribute makes .Value throw
                // NullReferenceException, and the whole read fails.
                string cellAddress = function.Attribute("Cell").Value;
                // "Sheet1!B5" gives SheetName "Sheet1" and CellAddress "B5". A value without '!'
                // makes index 1 throw IndexOutOfRangeException. With a second '!', only the first
                // two pieces are kept.
                newMapping.SheetName = cellAddress.Split('!')[0];
                newMapping.CellAddress = cellAddress.Split('!')[1];
                newMapping.PrimaryTag = function.Attribute("PrimaryElement").Value;

                lstMppingDetails.Add(newMapping);
            }

            return lstMppingDetails;
        }
    }
}
