/*
 * Picks particular kinds of entries out of a loaded TableXml's Items list: either every sheet
 * entry, or the customization from the first default-customization entry. Matching uses the exact
 * runtime type, so subclasses of those entry types are not picked up.
 */
using System.Collections.Generic;

using iFile.iFileCore.Utility;
using iFile.iFileCore.Classes;
using iFile.iFileCustom.Classes;

namespace iFile.iFileCore.Utility
{
    /// <summary>
    /// Content manipulation methods for custom xml 'Sheet'
    /// </summary>
    internal class UtilSheetXml
    {
        public static List<TableXmlSheet> GetTableXmlSheets(TableXml tblXml)
        {
            List<TableXmlSheet> ret = new List<TableXmlSheet>();
            foreach (var itemXml in tblXml.Items)
            {
                if (itemXml.GetType() == typeof(TableXmlSheet))
                    ret.Add(itemXml as TableXmlSheet);
            }

            return ret;
        }

        /// <summary>
        /// A null tblXml makes the method load the table from DataStructure.TableXMLFilePath. It
        /// returns null when no default-customization entry exists.
        /// </summary>
        public static Customization GetDefaultCustomization(TableXml tblXml)
        {
            if (tblXml == null)
                tblXml = TableXml.GetTableXml(DataStructure.TableXMLFilePath);

            foreach (var itemXml in tblXml.Items)
            {
                if (itemXml.GetType() == typeof(TableXmlDefaultCustomization))
                    return (itemXml as TableXmlDefaultCustomization).Customization;
            }

            return null;
        }
    }
}
