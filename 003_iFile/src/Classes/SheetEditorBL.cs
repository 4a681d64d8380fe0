using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Interop.Excel;
using System.Windows.Forms;

namespace iFile.iFileCore.Classes
{
    /// <summary>
    /// Static helpers for classifying sheets, plus instance methods that add, rename, delete and
    /// list worksheets in the workbook held by CommonData.
    /// </summary>
    public class SheetEditorBL
    {

        /// <summary>
        /// Checks whether the worksheet carries iFile sheet information
        /// </summary>
        /// <param name="sheetName"></param>
        /// <returns></returns>
        public static bool IsiFileSheet(string sheetName)
        {
            // A sheet counts as an iFile sheet only when its stored sheet information yields a
            // non-empty SheetID.
            SheetDetails sht = new SheetDetails(sheetName);
            if (sht.SheetID == "" || sht.SheetID == null)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Statement sheet is a sheet that belongs to the group "Statements" in the sheet tables
        /// </summary>
        /// <param name="sheetName"></param>
        /// <returns></returns>
        public static bool IsSheetFinancialStatement(string sheetName)
        {
            // A sheet missing from the sheet tables is treated as not a statement rather than
            // raising an error.
            TableXmlSheet sht = TableXml.GetSheetXmlForSheet(sheetName);
            if (sht == null)
            {
                return false;
            }
            if (sht.Group == "Statements")
            {
                return true;
            }
            return false;

        }

        /// <summary>
        /// Same as IsDefaultSheet(sheetName); the answer is also given through the ref flag
        /// </summary>
        public static bool IsDefaultSheet(string sheetName, ref bool isDefault)
        {
            isDefault = IsDefaultSheet(sheetName);
            return isDefault;
        }

        public static bool IsDefaultSheet(string sheetName)
        {
            // The sheet is matched against the DefaultSheets file by its extended link name, not
            // by its worksheet name, so renaming a sheet does not change the result.
            string linkName = TableXml.GetExtLinkFromSheetName(sheetName);

            var xdoc = CommonData.GetXml("DefaultSheets");
            // Every Sheet element needs a LinkName attribute; one without it throws a
            // NullReferenceException here.
            var xele = from xx in xdoc.Root.Elements("Sheet")
                       where xx.Attribute("LinkName").Value == linkName
                       select xx;
            // ToList never returns null, so in practice only the count decides the result.
            List<System.Xml.Linq.XElement> ls = xele.ToList<System.Xml.Linq.XElement>();
            if (ls != null)
            {
                if (ls.Count > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
                return false;
        }

        /// <summary>
        /// Delete a worksheet in Excel workbook
        /// </summary>
        /// <param name="sheetName">name of worksheet to be deleted</param>
        /// <returns>operation success=true, operation failed=false</returns>
        public bool DeleteWorksheet(string sheetName)
        {
            // Sheets[name] throws when no such sheet exists, so callers must check the name first;
            // the method returns true or throws and never returns false.
            Worksheet sh = CommonData._WORKBOOK.Sheets[sheetName] as Worksheet;
            // Alerts are switched off so Excel deletes without asking for confirmation, then
            // switched back on; if Delete throws, they stay off.
            CommonData._WORKBOOK.Application.DisplayAlerts = false;
            sh.Delete();
            CommonData._WORKBOOK.Application.DisplayAlerts = true;
            return true;
        }

        /// <summary>
        /// Worksheet exist in Excel sheets
        /// </summary>
        /// <param name="sheetName"></param>
        /// <returns></returns>
        public bool IsSheetNew(string sheetName)
        {
            // The indexer throws for an unknown name, and this method uses that exception as its
            // "not found" signal.
            try
            {
                object sh = CommonData._WORKBOOK.Sheets[sheetName];
                return false;
            }
            catch
            {
                return true;
            }
        }

        /// <summary>
        /// Excel limits sheet names to 31 characters, so a length of 32 or more is rejected.
        /// </summary>
        public bool IsSheetNameValid(string sheetName)
        {
            //lengh of sheetname is less than 32 characters
            if (sheetName.Length >= 32)
                return false;

            //check for reserved names of iFile
            if (CommonData._LOCKEDSHEETNAMES.Contains(sheetName.ToUpper()))
                return false;

            return true;
        }

        /// <summary>
        /// Add new worksheet in Excel workbook
        /// </summary>
        /// <param name="sht">SheetDetails class describing the new worksheet</param>
        /// <returns>operation sucess=true, operation failed=false</returns>
        public bool AddWorksheet(SheetDetails sht, string Aftersheet)
        {
            Worksheet sh = null;
            // An empty Aftersheet places the new sheet after the active sheet; otherwise it goes
            // after the named sheet, which must exist.
            if (Aftersheet == "")
                sh = CommonData._WORKBOOK.Sheets.Add(System.Reflection.Missing.Value, CommonData._WORKBOOK.ActiveSheet, 1, XlSheetType.xlWorksheet) as Worksheet;
            else
                sh = CommonData._WORKBOOK.Sheets.Add(System.Reflection.Missing.Value, CommonData._WORKBOOK.Sheets[Aftersheet], 1, XlSheetType.xlWorksheet) as Worksheet;
            // Setting the name throws when it duplicates an existing sheet, which leaves the new
            // sheet in the workbook under its default name.
            sh.Name = sht.SheetName;
            sht.WriteSheetInformation(ref sh, false);
            sh.Range["B2"].Select();
            // Gridlines are a window setting, so this affects the active window, which is the new
            // sheet after Select.
            CommonData._WORKBOOK.Application.ActiveWindow.DisplayGridlines = false;
            return true;

        }

        public bool AddWorksheet(SheetDetails sht, bool afterCurrSheet)
        {
            Worksheet sh = null;
            // The workbook structure must be unprotected before a sheet can be added; it is
            // protected again at the end, but an exception in between leaves it unprotected.
            CommonData._WORKBOOK.Unprotect(CommonData._PROJECTCONFIG.SecurityCode);
            if (afterCurrSheet)
                sh = CommonData._WORKBOOK.Sheets.Add(System.Reflection.Missing.Value, CommonData._WORKBOOK.ActiveSheet, 1, XlSheetType.xlWorksheet) as Worksheet;
            else
                sh = CommonData._WORKBOOK.Sheets.Add(CommonData._WORKBOOK.ActiveSheet, System.Reflection.Missing.Value, 1, XlSheetType.xlWorksheet) as Worksheet;

            sh.Name = sht.SheetName;
            sht.WriteSheetInformation(ref sh, false);
            sh.Range["B2"].Select();
            CommonData._WORKBOOK.Application.ActiveWindow.DisplayGridlines = false;
            CommonData._WORKBOOK.Protect(CommonData._PROJECTCONFIG.SecurityCode, true, true);
            return true;

        }

        /// <summary>
        /// Add an empty worksheet with the given name after the last sheet of the workbook;
        /// a web address, when given, is put in its first cell as a hyperlink
        /// </summary>
        /// <param name="sheetName">name of the new worksheet</param>
        /// <param name="webAddress">hyperlink address for cell A1, or empty for none</param>
        /// <returns>operation success=true</returns>
        public bool AddBlankWorksheet(string sheetName, string webAddress)
        {
            Worksheet sh = CommonData._WORKBOOK.Sheets.Add(System.Reflection.Missing.Value, CommonData._WORKBOOK.Sheets[CommonData._WORKBOOK.Sheets.Count], 1, XlSheetType.xlWorksheet) as Worksheet;
            sh.Name = sheetName;
            if (!string.IsNullOrEmpty(webAddress))
                sh.Hyperlinks.Add(sh.Range["A1"], webAddress, System.Reflection.Missing.Value, System.Reflection.Missing.Value, webAddress);
            return true;
        }

        /// <summary>
        /// Edit an existing worksheet in Excel Workbook
        /// Note:
        /// 1) Specifically for changing sheetname, separate flag for rename is used
        /// </summary>
        /// <param name="sht">SheetDetails class describing the sheet</param>
        /// <param name="isRenamed">true if Sheetdetails has changed worksheet name, false if only other information has changed</param>
        /// <param name="oldName">Existing SheetName is the new sheetName is the new information that has to be updated</param>
        /// <returns></returns>
        public bool EditWorksheet(SheetDetails sht, bool isRenamed, string oldName)
        {
            Worksheet sh;
            // Without a rename the sheet is found by its current name; with a rename it is found
            // by oldName and renamed before the information is written.
            if (!isRenamed)
            {
                sh = CommonData._WORKBOOK.Sheets[sht.SheetName] as Worksheet;
                sht.WriteSheetInformation(ref sh, false);
            }
            else
            {
                sh = CommonData._WORKBOOK.Sheets[oldName] as Worksheet;
                // A failed rename stops the method before anything is written, so the sheet keeps
                // its old information.
                try
                {
                    sh.Name = sht.SheetName;
                }
                catch
                {
                    MessageBox.Show("Cannot rename worksheet with same name as one of the existing worksheets", "BRADENO iFile");
                    return false;
                }
                sht.WriteSheetInformation(ref sh, false);
            }

            return true;
        }

        /// <summary>
        /// Get the details of all iFile worksheets in Excel
        /// </summary>
        /// <param name="getActiveOnly"></param>
        /// <param name="getLayouts"></param>
        /// <param name="getPlaceholders"></param>
        /// <returns></returns>
        public List<SheetDetails> GetWorksheets(bool getActiveOnly, bool getLayouts, bool getPlaceholders)
        {
            List<SheetDetails> ls = new List<SheetDetails>();

            LayoutEditorBL lbl = new LayoutEditorBL();
            // Only sheets with a SheetID are listed. Inactive ones are skipped when getActiveOnly
            // is set, and layouts are read only when requested.
            foreach (Worksheet sh in CommonData._WORKBOOK.Sheets)
            {
                    SheetDetails sht = new SheetDetails(sh.Name);
                    if (sht.SheetID == null || sht.SheetID == "")
                    {
                    }
                    else
                    {
                        if (!sht.IsActive && getActiveOnly)
                        { 
                            continue;
                        }
                        if (getLayouts)
                        {
                            sht.Layouts = lbl.GetLayoutDetailsFromSheet(sht.SheetName, getPlaceholders);
                        }
                        ls.Add(sht);
                    }
            }
            return ls;
        }

        /// <summary>
        /// Get an individual worksheet detail from Excel
        /// </summary>
        /// <param name="sheetName"></param>
        /// <param name="getLayouts"></param>
        /// <param name="getPlaceholders"></param>
        /// <returns></returns>
        /// <summary>
        /// Details of one iFile worksheet with its layouts and their placeholders
        /// </summary>
        public SheetDetails GetSheetDetails(string sheetName)
        {
            return GetSheetDetails(sheetName, true, true);
        }

        public SheetDetails GetSheetDetails(string sheetName, bool getLayouts, bool getPlaceholders)
        {
            // The details are read before the sheet's existence is checked; if the sheet is
            // missing, the catch overwrites IsActive, Layouts and ExtendedLink with empty values.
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

            // Layouts are still requested for a missing sheet, which replaces the empty list set
            // in the catch.
            if (getLayouts)
            {
                LayoutEditorBL lbl = new LayoutEditorBL();
                sht.Layouts = lbl.GetLayoutDetailsFromSheet(sheetName, getPlaceholders);
            }
            return sht;
        }
    }
}
