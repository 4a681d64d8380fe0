/*
 * Reads date-locking rules from LockCell.xml into a static list of CELL records, each naming a
 * sheet, a parent row and the child rows tied to it, and then applies those rules to the open
 * Excel workbook. ReadDateLockedDetails must run first, because every other method reads only that
 * shared list, which stays empty until it is loaded. ResetCustomizedDateCell goes over the visible
 * listed sheets, rereads each parent row's value and hands it to SetDateValue. SetDateValue writes
 * the value and, depending on three filing-information elements and the sheet name, fills a
 * derived date into a fixed lower row. SetDateCellLock greys out and locks child rows, and
 * IsDateRowAndLocked answers row lookups.
 */
using iFile.iFileCustom.Classes;
using iFile.iFileCustom.Utility;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using static iFile.iFileCore.Classes.FilingInformationExec;
using static iFile.iFileCore.Classes.SheetEditorBL;
using Microsoft.Office.Interop.Excel;
using System.Security.Principal;
using Application = Microsoft.Office.Interop.Excel.Application;
using Range = Microsoft.Office.Interop.Excel.Range;

namespace iFile.iFileCore.Classes
{
    public class DateCustomization
    {
        /// <summary>
        /// Shared by every method here and replaced as a whole on each read, so a reference taken
        /// from GetDateCustomization before a reload keeps pointing at the old list.
        /// </summary>
        static List<CELL> _DateCustomizationList = new List<CELL>();

        /// <summary>
        /// Read LockCELL from xml file and bind it in  to model class.
        /// </summary>
        public static void ReadDateLockedDetails()
        {
            // The list is reset before the file check, so a missing file leaves an empty list
            // rather than rules from an earlier load.
            _DateCustomizationList = new List<CELL>();
            if (!File.Exists(DataStructure.XMLFolderPath + "\\" + "LockCell.xml"))
                return;
            XDocument doc = XDocument.Load(DataStructure.XMLFolderPath + "\\" + "LockCell.xml");
            if (doc != null)
            {
                foreach (XElement element in doc.Root.Elements("CELL"))
                {
                    CELL obj = new CELL();
                    // Every CELL element needs all four attributes; a missing one makes .Value
                    // throw, and a non-numeric ParentRowNo makes Convert.ToInt32 throw, leaving
                    // the list only partly filled.
                    obj.SheetName = element.Attribute("SheetName").Value;
                    obj.LayoutID = element.Attribute("LayoutID").Value;
                    obj.ParentRowNo = Convert.ToInt32(element.Attribute("ParentRowNo").Value);
                    obj.PrimaryElement = element.Attribute("PrimaryElement").Value;
                    // Child LockCELL elements become the locked rows of this parent; a parent
                    // without children gets an empty list.
                    List<LockCELLRow> d = new List<LockCELLRow>();
                    foreach (XElement item in element.Elements("LockCELL"))
                    {
                        LockCELLRow lcobj = new LockCELLRow();
                        lcobj.SheetName = item.Attribute("SheetName").Value;
                        lcobj.LayoutID = item.Attribute("LayoutID").Value;
                        lcobj.rowNo = Convert.ToInt32(item.Attribute("rowNo").Value);
                        lcobj.ChildElement = item.Attribute("ChildElement").Value;
                        d.Add(lcobj);
                    }
                    obj.LockedRows = d;
                    _DateCustomizationList.Add(obj);
                }
            }
        }

        /// <summary>
        /// Returns the shared list itself, not a copy, so changes a caller makes show up in every
        /// other method here.
        /// </summary>
        public static List<CELL> GetDateCustomization()
        {
            return _DateCustomizationList;
        }

        public static void ResetCustomizedDateCell()
        {
            // Records are handled one at a time, so a sheet listed in several records is unlocked,
            // rewritten and relocked once per record.
            foreach (var rec in _DateCustomizationList)
            {
                SheetEditorBL sheetEditorBL = new SheetEditorBL();
                Microsoft.Office.Interop.Excel.Worksheet ws = null;
                try
                {
                    // The indexer throws when no sheet has this name, and the catch skips that
                    // record.
                    ws = CommonData._WORKBOOK.Sheets[rec.SheetName] as Microsoft.Office.Interop.Excel.Worksheet;
                }
                catch
                {
                    continue;
                }

                // Hidden and very-hidden sheets are left untouched.
                if (ws.Visible != XlSheetVisibility.xlSheetVisible)
                    continue;

                SheetDetails sheetDetails = sheetEditorBL.GetSheetDetails(ws.Name, true, true);
                // Protection is lifted for the writes below and restored at the end of this
                // record's pass.
                Startup.UnlockAllSheets(ws.Name);
                if (sheetDetails != null && sheetDetails.IsActive && sheetDetails.Layouts != null && sheetDetails.Layouts.Count > 0)
                {
                    foreach (LayoutDetails lytDet in sheetDetails.Layouts)
                    {
                        // The start column letter is turned into a number here, and SetDateValue
                        // turns it back into a letter with Chr to address the same column.
                        int colas = ExtensionMethods.Asc(lytDet.TablePlaceholder.StartCol);
                        // The loop only checks whether the parent row lies between StartRow and
                        // EndRow of the layout; each layout whose range holds that row triggers
                        // one SetDateValue call.
                        for (int i = lytDet.TablePlaceholder.StartRow; i <= lytDet.TablePlaceholder.EndRow; i++)
                        {
                            if (i == rec.ParentRowNo)
                            {
                                // The cell's Value is turned into text, so a number or a date stored
                                // as a date is read in its current-culture text form; an empty cell
                                // stays null.
                                string valStr = (ws.Range[lytDet.TablePlaceholder.StartCol + i, System.Type.Missing].Value as object)?.ToString();
                                // Rewriting the current value reruns the derived-date rules, so
                                // the dependent cells are recomputed from what the sheet holds
                                // now.
                                SetDateValue(valStr, i, colas, ws);
                            }
                        }
                    }
                }
                Startup.LockAllSheets(ws.Name);
            }
        }

        /// <summary>
        /// Finds the records for this sheet and parent row, collects all of their child rows, and
        /// greys out and locks the StartCol cell of each child row that lies inside the layout's
        /// table range. With isReset set, those cells are also emptied.
        /// </summary>
        public static void SetDateCellLock(LayoutDetails lytDet, int rowNm, ref Microsoft.Office.Interop.Excel.Worksheet ws, bool isReset)
        {
            string shtname = ws.Name;
            List<CELL> lstCells = _DateCustomizationList.FindAll(x => x.SheetName == shtname && x.ParentRowNo == rowNm);
            if (lstCells == null || lstCells.Count == 0)
                return;

            List<LockCELLRow> lstLockCellRows = new List<LockCELLRow>();
            foreach (var cells in lstCells)
            {
                lstLockCellRows.AddRange(cells.LockedRows);
            }
            // Matching records that have no child rows end the call here.
            if (lstLockCellRows.Count == 0)
                return;
            foreach (var cell in lstLockCellRows)
            {
                string colnm = lytDet.TablePlaceholder.StartCol;
                for (int i = lytDet.TablePlaceholder.StartRow; i <= lytDet.TablePlaceholder.EndRow; i++)
                {
                    // Child rows outside StartRow..EndRow of this layout are skipped.
                    if (i == cell.rowNo)
                    {
                        var cel = ws.Range[colnm + i, System.Type.Missing];
                        cel.Borders[XlBordersIndex.xlDiagonalUp].ColorIndex = 16; // 16: grey color
                        cel.Borders[XlBordersIndex.xlDiagonalDown].ColorIndex = 16;
                        cel.Borders[XlBordersIndex.xlDiagonalUp].LineStyle = XlLineStyle.xlDot;
                        cel.Borders[XlBordersIndex.xlDiagonalDown].LineStyle = XlLineStyle.xlDot;
                        // Locked only has an effect while the sheet is protected.
                        cel.Locked = true;
                        if (isReset)
                            cel.Value = null;
                    }
                }
            }
        }


        /// <summary>
        /// Checks whether the given row of the sheet is a locked date row.
        /// </summary>
        /// <param name="sheetName">active sheetName</param>
        /// <param name="colnm">active col of lock cell</param>
        /// <param name="rowNm">active row of lock cell</param>
        /// <returns>Return if cell is Locked or not</returns>
        public static bool IsDateRowAndLocked(string sheetName, string colnm, int rowNm)
        {
            // Any record on this sheet counts when one of its locked rows has this row number. A
            // parent row itself matches only when it is also listed as a locked row.
            List<CELL> lstCells = _DateCustomizationList.FindAll(x => x.SheetName == sheetName);
            foreach (var cells in lstCells)
            {
                foreach (var cell in cells.LockedRows)
                {
                    if (cell.rowNo == rowNm)
                    {
                        return true;
                    }
                }
            }
            return false;
        }


        /// <summary>
        /// Set date value getting from XBRL.
        /// </summary>
        /// <param name="dateValStr">date value getting from XBRL</param>
        /// <param name="_row">rowNo</param>
        /// <param name="_col">column number</param>
        /// <param name="_ws">Active Worksheet</param>
        public static void SetDateValue(string dateValStr, int _row, int _col, Microsoft.Office.Interop.Excel.Worksheet _ws)
        {
            try
            {
                if (_ws != null)
                {
                    // Unlocks the sheet for writing; the finally block locks it again whether or
                    // not the writes succeed.
                    Startup.UnlockAllSheets(_ws.Name);

                    
                    DateTime dtVal;
                    // The parse uses the current culture. Its result decides whether a derived
                    // cell gets a date or is cleared.
                    bool isParseCan = DateTime.TryParse(dateValStr, out dtVal);
                    // The raw string is written even when it is not a date, and a null string
                    // empties the cell.
                    _ws.Range[ExtensionMethods.Chr(_col) + _row, System.Type.Missing].Value2 = dateValStr;

                    // The three filing-information values are looked up again on every call, and
                    // together with the sheet name they pick at most one branch below.
                    var filingInfoTypeOfSubmission = GetValueForFilingInfoElement("ssmt-dei_TypeOfSubmission");
                    var filingInfoOriginOfCompany = GetValueForFilingInfoElement("ssmt-dei_OriginOfCompany");
                    var filingInfoStatusOfCompany = GetValueForFilingInfoElement("ssmt-dei_StatusOfCompany");



                    // EA5A: row 20 fills row 21 with the date plus 30 days, and row 15 fills row
                    // 16 with the date plus six months. Any other row writes only its own value.
                    if (filingInfoTypeOfSubmission == "EA5A" && _ws.Name == "EA5A")
                    {
                        if (_row == 20)
                        {
                            var rng = _ws.Range[ExtensionMethods.Chr(_col) + (_row + 1), System.Type.Missing];
                            if (isParseCan)
                            {
                                var toDate = dtVal.AddDays(30);
                                // If the dateFormat setting is absent, ToString(null) falls back
                                // to the general "G" format.
                                var xyz = toDate.ToString(ConfigurationManager.AppSettings["dateFormat"]);
                                rng.Value2 = xyz;
                            }
                            else
                                rng.Value2 = null;
                            // The grey dotted diagonals mark the cell as derived.
                            rng.Borders[XlBordersIndex.xlDiagonalUp].ColorIndex = 16; // 16: grey color
                            rng.Borders[XlBordersIndex.xlDiagonalDown].ColorIndex = 16;
                            rng.Borders[XlBordersIndex.xlDiagonalUp].LineStyle = XlLineStyle.xlDot;
                            rng.Borders[XlBordersIndex.xlDiagonalDown].LineStyle = XlLineStyle.xlDot;
                        }
                        if (_row == 15)
                        {
                            var rng = _ws.Range[ExtensionMethods.Chr(_col) + (_row + 1), System.Type.Missing];
                            if (isParseCan)
                            {
                                // AddMonths keeps the day of the month unless the target month is
                                // shorter, in which case it uses that month's last day.
                                var toDate2 = dtVal.AddMonths(6);
                                var xyz1 = toDate2.ToString(ConfigurationManager.AppSettings["dateFormat"]);
                                rng.Value2 = xyz1;
                            }
                            else
                                rng.Value2 = null;
                            rng.Borders[XlBordersIndex.xlDiagonalUp].ColorIndex = 16; // 16: grey color
                            rng.Borders[XlBordersIndex.xlDiagonalDown].ColorIndex = 16;
                            rng.Borders[XlBordersIndex.xlDiagonalUp].LineStyle = XlLineStyle.xlDot;
                            rng.Borders[XlBordersIndex.xlDiagonalDown].LineStyle = XlLineStyle.xlDot;
                        }
                    }
                    else if (filingInfoTypeOfSubmission == "EA5B" && _ws.Name == "EA5B" && filingInfoOriginOfCompany == "Incorporated in Malaysia" && filingInfoStatusOfCompany == "Private company")
                    {
                        if (_row == 16)
                        {
                            var rng1 = _ws.Range[ExtensionMethods.Chr(_col) + (_row + 2), System.Type.Missing];
                            if (isParseCan)
                            {
                                var toDate2 = dtVal.AddDays(30);
                                var xyz1 = toDate2.ToString(ConfigurationManager.AppSettings["dateFormat"]);
                                rng1.Value2 = xyz1;
                            }
                            else
                                rng1.Value2 = null;
                            rng1.Borders[XlBordersIndex.xlDiagonalUp].ColorIndex = 16; // 16: grey color
                            rng1.Borders[XlBordersIndex.xlDiagonalDown].ColorIndex = 16;
                            rng1.Borders[XlBordersIndex.xlDiagonalUp].LineStyle = XlLineStyle.xlDot;
                            rng1.Borders[XlBordersIndex.xlDiagonalDown].LineStyle = XlLineStyle.xlDot;
                        }

                    }
                    else if (filingInfoTypeOfSubmission == "EA5B" && _ws.Name == "EA5B" && filingInfoOriginOfCompany == "Incorporated in Malaysia" && filingInfoStatusOfCompany == "Public company")
                    {
                        if (_row == 17)
                        {
                            var rng = _ws.Range[ExtensionMethods.Chr(_col) + (_row + 1), System.Type.Missing];
                            if (isParseCan)
                            {
                                var toDate2 = dtVal.AddDays(30);
                                var xyz1 = toDate2.ToString(ConfigurationManager.AppSettings["dateFormat"]);
                                rng.Value2 = xyz1;
                            }
                            else
                                rng.Value2 = null;
                            rng.Borders[XlBordersIndex.xlDiagonalUp].ColorIndex = 16; // 16: grey color
                            rng.Borders[XlBordersIndex.xlDiagonalDown].ColorIndex = 16;
                            rng.Borders[XlBordersIndex.xlDiagonalUp].LineStyle = XlLineStyle.xlDot;
                            rng.Borders[XlBordersIndex.xlDiagonalDown].LineStyle = XlLineStyle.xlDot;
                        }

                    }
                    else if (filingInfoTypeOfSubmission == "EA5B" && _ws.Name == "EA5B" && filingInfoOriginOfCompany == "Incorporated outside Malaysia")
                    {
                        if (_row == 17)
                        {
                            var rng = _ws.Range[ExtensionMethods.Chr(_col) + (_row + 1), System.Type.Missing];
                            if (isParseCan)
                            {
                                var toDate2 = dtVal.AddMonths(2);
                                var xyz1 = toDate2.ToString(ConfigurationManager.AppSettings["dateFormat"]);
                                rng.Value2 = xyz1;
                            }
                            else
                                rng.Value2 = null;
                            rng.Borders[XlBordersIndex.xlDiagonalUp].ColorIndex = 16; // 16: grey color
                            rng.Borders[XlBordersIndex.xlDiagonalDown].ColorIndex = 16;
                            rng.Borders[XlBordersIndex.xlDiagonalUp].LineStyle = XlLineStyle.xlDot;
                            rng.Borders[XlBordersIndex.xlDiagonalDown].LineStyle = XlLineStyle.xlDot;
                        }

                    }
                    else if (filingInfoTypeOfSubmission == "EA6" && _ws.Name == "EA6")
                    {
                        if (_row == 15)
                        {
                            var rng = _ws.Range[ExtensionMethods.Chr(_col) + (_row + 8), System.Type.Missing];
                            if (isParseCan)
                            {
                                var toDate2 = dtVal.AddMonths(6);
                                var xyz1 = toDate2.ToString(ConfigurationManager.AppSettings["dateFormat"]);
                                rng.Value2 = xyz1;
                            }
                            else
                                rng.Value2 = null;
                            rng.Borders[XlBordersIndex.xlDiagonalUp].ColorIndex = 16; // 16: grey color
                            rng.Borders[XlBordersIndex.xlDiagonalDown].ColorIndex = 16;
                            rng.Borders[XlBordersIndex.xlDiagonalUp].LineStyle = XlLineStyle.xlDot;
                            rng.Borders[XlBordersIndex.xlDiagonalDown].LineStyle = XlLineStyle.xlDot;

                            var rng1 = _ws.Range[ExtensionMethods.Chr(_col) + (_row + 5), System.Type.Missing];
                            if (isParseCan)
                            {
                                var toDate2 = dtVal.AddDays(159);
                                var xyz1 = toDate2.ToString(ConfigurationManager.AppSettings["dateFormat"]);
                                rng1.Value2 = xyz1;
                            }
                            else
                                rng1.Value2 = null;
                            rng1.Borders[XlBordersIndex.xlDiagonalUp].ColorIndex = 16; // 16: grey color
                            rng1.Borders[XlBordersIndex.xlDiagonalDown].ColorIndex = 16;
                            rng1.Borders[XlBordersIndex.xlDiagonalUp].LineStyle = XlLineStyle.xlDot;
                            rng1.Borders[XlBordersIndex.xlDiagonalDown].LineStyle = XlLineStyle.xlDot;

                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The error is logged and then passed on to the caller, with the sheet relocked in
                // the finally block.
                ApplicationLog.WriteLog(ex);
                throw ex;
            }
            finally 
            {
                if (_ws != null)
                    Startup.LockAllSheets(_ws.Name);
            }
        }

    }
    /// <summary>
    /// A parent row on a sheet; the constructor sets LockedRows to an empty list, so a new instance
    /// can be iterated straight away.
    /// </summary>
    public class CELL
    {
        public string SheetName { get; set; }
        public string LayoutID { get; set; }
        public int ParentRowNo { get; set; }
        public string PrimaryElement { get; set; }
        public List<LockCELLRow> LockedRows { get; set; }

        public CELL()
        {
            LockedRows = new List<LockCELLRow>();
        }
    }
    /// <summary>
    /// A child row that SetDateCellLock greys out and locks, and that IsDateRowAndLocked matches by
    /// rowNo.
    /// </summary>
    public class LockCELLRow
    {
        public string SheetName { get; set; }
        public string LayoutID { get; set; }
        public int rowNo { get; set; }
        public string ChildElement { get; set; }
    }
}
