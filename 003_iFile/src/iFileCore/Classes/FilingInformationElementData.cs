using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Interop.Excel;
using iFile.iFileCustom.Utility;
using Worksheet = Microsoft.Office.Interop.Excel.Worksheet;

namespace iFile.iFileCore.Classes
{
    /// <summary>
    /// Caches the key/value pairs kept in columns K (key) and L (value) of the startup sheet, rows
    /// 1 to 99.
    /// </summary>
    class FilingInformationElementData
    {
        #region Private Constants & Fields

        // Private backing member variable for Dictionary
        private static Dictionary<string, string> _FilInfoDict = null;

        #endregion

        #region Public Static methods

        // Read those information seeded in FilingInformation Worksheet 
        public static Dictionary<string, string> GetData()
        {
            // If FilingInfoDict contains data, then return dictionary object (else execute the below code in order to initialize dictionary data)
            if (_FilInfoDict == null)
            {
                // Initialise Filing Information Dictionary
                _FilInfoDict = new Dictionary<string, string>();

                // Get Filing Information Data from excel
                Worksheet FilInfoSheet =
                    CommonData._WORKBOOK.Sheets[FilingInfoConstant.StartupSheet] as Worksheet;

                // Read Cell Values until max row reaches to 100
                // row - col k - Element ID, col L - Value
                for (int row = 1; row < 100; row++)
                {
                    // assign element value in col K
                    string elementId = Convert.ToString(
                        FilInfoSheet.Range[$"K{row}"].Value2);

                    // Reading stops at the first blank key, so a gap hides every pair below it.
                    if (string.IsNullOrEmpty(elementId))
                        // Break loop if elementID is blank (once we reach empty row)
                        break;
                    // assign element value from col L
                    string elementValue =
                        Convert.ToString(FilInfoSheet.Range[$"L{row}"].Value2);
                    // Add element id & value to static dictionary if key is not defined
                    if (!_FilInfoDict.ContainsKey(elementId))
                        _FilInfoDict.Add(elementId, elementValue);
                    else
                        ApplicationLog.WriteEvent(
                            "Key already defined " + elementId + " vals: "
                            + elementValue + " , "
                            + _FilInfoDict[elementId]);
                }//end of for loop
            }

            // Returned data has all element Id & its value pair
            return _FilInfoDict;
        }

        // persist/set value data into excel
        public static void SetData(Dictionary<string, string> lstData)
        {
            // Drops the cache so the next GetData reads back what is written here.
            _FilInfoDict = null;

            // Get Filing Information Data from excel
            Worksheet FilInfoSheet =
                CommonData._WORKBOOK.Sheets[FilingInfoConstant.StartupSheet]
                    as Worksheet;
            // Clear excel data
            for (int row = 1; row < 100; row++)
            {
                // Clears rows 1 to 99 only; with more than 99 entries the extra rows are still
                // written below but are never cleared or read back.
                FilInfoSheet.Range[$"K{row}"].Value2 = null;
                FilInfoSheet.Range[$"L{row}"].Value2 = null;
            }

            // Set values in Excel for Fillotno the Excel sheet.
            int iRow = 1;
            // Keys is copied to a list because the loop assigns into lstData, which would
            // otherwise invalidate the enumerator.
            foreach (string lstrElementId in lstData.Keys.ToList())
            {
                // Logic to replace slashes "://" with unique slashes  "/"
                if (lstrElementId == "TaxonomyPath")
                {
                    lstData[lstrElementId] =
                        lstData[lstrElementId]
                            .Replace("://", "/");
                }

                // write element Id in col K
                FilInfoSheet.Range[$"K{iRow}"].Value2 = lstrElementId;
                // use string representation, to make it work
                FilInfoSheet.Range[$"L{iRow}"].NumberFormat =
                    "@";
                // persist Element Value also in relation to element id in col L
                FilInfoSheet.Range[$"L{iRow}"].Value2 =
                    lstData[lstrElementId];
                iRow = iRow + 1;
            }//end of for loop
        }

        /// <summary>
        /// Round-trips through the sheet: loads the cache, sets or replaces one key, then rewrites
        /// every pair in dictionary order.
        /// </summary>
        public static void SetValue(string elementId, string elementValue)
        {
            Dictionary<string, string> data = GetData();
            data[elementId] = elementValue;
            SetData(data);
        }

        /// <summary>
        /// Returns an empty string both for a missing key and for a key whose stored value is
        /// empty.
        /// </summary>
        public static string GetValue(string elId)
        {
            var data = GetData();
            if (data != null)
            {
                if (data.ContainsKey(elId))
                {
                    return data[elId];
                }
            }

            return String.Empty;
        }

        #endregion
    }
}
