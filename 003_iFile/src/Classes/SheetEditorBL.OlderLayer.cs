using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Interop.Excel;
using iFile.XML;

namespace iFile.Classes
{
    /// <summary>
    /// Sheet helpers of the older layer, on its own SheetDetails, LayoutEditorBL and CommonData
    /// (the class in SheetEditorBL.cs serves iFile.iFileCore.Classes).
    /// </summary>
    class SheetEditorBL
    {
        /// <summary>
        /// A sheet counts as an iFile sheet only when its stored sheet information yields a
        /// non-empty SheetID.
        /// </summary>
        public static bool IsiFileSheet(string sheetName)
        {
            SheetDetails sht = new SheetDetails(sheetName);
            if (sht.SheetID == "" || sht.SheetID == null)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// The sheet is matched against the DefaultSheets file by its extended link name.
        /// </summary>
        public static bool IsDefaultSheet(string sheetName)
        {
            string linkName = SheetTables.GetExtLinkFromSheetName(sheetName);

            var xdoc = CommonData.GetXml("DefaultSheets");
            var xele = from xx in xdoc.Root.Elements("Sheet")
                       where xx.Attribute("LinkName").Value == linkName
                       select xx;
            return xele.Count() > 0;
        }

        /// <summary>
        /// Add a worksheet after the named sheet (after the active sheet when the name is empty)
        /// and write its sheet information.
        /// </summary>
        public bool AddWorksheet(SheetDetails sht, string Aftersheet)
        {
            Worksheet sh = null;
            if (Aftersheet == "")
                sh = CommonData._WORKBOOK.Sheets.Add(System.Reflection.Missing.Value, CommonData._WORKBOOK.ActiveSheet, 1, XlSheetType.xlWorksheet) as Worksheet;
            else
                sh = CommonData._WORKBOOK.Sheets.Add(System.Reflection.Missing.Value, CommonData._WORKBOOK.Sheets[Aftersheet], 1, XlSheetType.xlWorksheet) as Worksheet;
            sh.Name = sht.SheetName;
            sht.WriteSheetInformation(ref sh);
            sh.Range["B2"].Select();
            CommonData._WORKBOOK.Application.ActiveWindow.DisplayGridlines = false;
            return true;
        }

        /// <summary>
        /// Details of all iFile worksheets (those with a SheetID), only the active ones when asked,
        /// with their layouts (and placeholders) when asked.
        /// </summary>
        public List<SheetDetails> GetWorksheets(bool getActiveOnly, bool getLayouts, bool getPlaceholders)
        {
            List<SheetDetails> ls = new List<SheetDetails>();

            LayoutEditorBL lbl = new LayoutEditorBL();
            foreach (Worksheet sh in CommonData._WORKBOOK.Sheets)
            {
                SheetDetails sht = new SheetDetails(sh.Name);
                if (sht.SheetID == null || sht.SheetID == "")
                    continue;
                if (!sht.IsActive && getActiveOnly)
                    continue;
                if (getLayouts)
                {
                    sht.Layouts = lbl.GetLayoutDetailsFromSheet(sht.SheetName, getPlaceholders);
                }
                ls.Add(sht);
            }
            return ls;
        }

        /// <summary>
        /// Details of one iFile worksheet, with its layouts (and their placeholders) when asked.
        /// </summary>
        public SheetDetails GetSheetDetails(string sheetName, bool getLayouts, bool getPlaceholders)
        {
            SheetDetails sht = new SheetDetails(sheetName);
            sht.SheetName = sheetName;

            try
            {
                Worksheet sh = CommonData._WORKBOOK.Sheets[sheetName] as Worksheet;
            }
            catch
            {
                sht.IsActive = false;
                sht.Layouts = new List<LayoutDetails>();
                sht.ExtendedLink = "";
            }

            if (getLayouts)
            {
                LayoutEditorBL lbl = new LayoutEditorBL();
                sht.Layouts = lbl.GetLayoutDetailsFromSheet(sheetName, getPlaceholders);
            }
            return sht;
        }
    }
}
