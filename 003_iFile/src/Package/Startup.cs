/*
 * Builds and protects the user-facing sheets of an Excel workbook. It rebuilds a Navigator sheet
 * of hyperlinks to every visible form sheet, and it regenerates the Customer codes, Group Details
 * and Entity Details lookup sheets from lists read from XML. It also redraws a title banner and
 * home button on each listed sheet, and it colours, sizes and locks the table cells that each
 * sheet's layouts describe. All methods work on the shared CommonData._WORKBOOK and
 * CommonData._PROJECTCONFIG. Most of them lift workbook or sheet protection, change one sheet,
 * then protect it again with the project security code. GetSheetInfo supplies the sheet-to-row map
 * that the Navigator and title passes walk, and it sets the IsBRSereies flag that
 * ReformatNavigator reads and clears.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;
using System.Data;
using System.Drawing;
using iFile.Classes;
using ZenvaNia.Classes;
using Placeholder = iFile.iFileCore.Classes.Placeholder;
using ExcelColor2003 = iFile.iFileCore.Classes.ExcelColor2003;

namespace iFile.Package
{
    /// <summary>
    /// Holds the static workbook-protection helpers and the instance methods that rebuild and lock
    /// sheets. The instance methods keep no state of their own, so any new Startup can run them, as
    /// SetColumnWitdh does with a second instance.
    /// </summary>
    class Startup
    {
        /// <summary>
        /// Process-wide flags kept as statics, so every Startup instance and caller sees the same
        /// value; none of this class's methods read or change IsFirst or ToExit.
        /// </summary>
        public static bool IsFirst = false;
        public static bool ToExit = false;
        /// <summary>
        /// GetSheetInfo sets this to true at the start of every call. ReformatNavigator reads it
        /// right after calling GetSheetInfo to decide whether to add the Statements column, then
        /// resets it to false, so a true value only lasts until that next read.
        /// </summary>
        public static bool IsBRSereies = false;

        #region Protect/Unprotect Method
        /// <summary>
        /// Lifts workbook-level protection with the project security code, but only in Package
        /// mode. In any other mode the call does nothing, so callers can call it without checking
        /// the mode before they add or rename sheets.
        /// </summary>
        public static void UnProtect()
        {
            // If Project Mode is Package Then Only
            if (CommonData._PROJECTCONFIG.ProjectMode == ProjectModeKeys.Package)
            {
                CommonData._WORKBOOK.Unprotect(CommonData._PROJECTCONFIG.SecurityCode);
            }
        }

        /// <summary>
        /// Restores workbook-level protection in Package mode only. The arguments are the password,
        /// structure true and windows false, so sheets cannot be added, deleted, renamed or moved
        /// while window layout stays free. The sheet-building methods call this last, after they
        /// re-lock their own sheet.
        /// </summary>
        public static void Protect()
        {
            // If Project Mode is Package Then Only
            if (CommonData._PROJECTCONFIG.ProjectMode == ProjectModeKeys.Package)
            {
                CommonData._WORKBOOK.Protect(CommonData._PROJECTCONFIG.SecurityCode, true, false);
            }
        }

        /// <summary>
        /// Protects one named sheet or, when the name is empty, every worksheet except those whose
        /// upper-cased name is in CommonData._LOCKEDSHEETNAMES. Each sheet is unprotected first so
        /// that Protect is applied afresh with the current settings. The named-sheet path does not
        /// consult the locked-name list.
        /// </summary>
        public void LockAllSheets(string sheetName)
        {
            Excel.Worksheet ws;
            // Only the exact empty string selects the whole-workbook branch; any other value is
            // used as a sheet name.
            if (sheetName != "")
            {
                // First Unprotect
                UnlockAllSheets(sheetName);
                // Indexing Sheets by a name that does not exist throws a COM exception, so the
                // name must match an existing sheet.
                ws = CommonData._WORKBOOK.Sheets[sheetName] as Excel.Worksheet;
                // Once the sheet is protected, only unlocked cells can be selected. This is what
                // makes each cell's Locked flag, set elsewhere in this class, take effect for the
                // user.
                ws.EnableSelection = Excel.XlEnableSelection.xlUnlockedCells;
                // The positional Protect arguments are: password; DrawingObjects, Contents and
                // Scenarios all true; UserInterfaceOnly and AllowFormattingCells left missing;
                // AllowFormattingColumns and AllowFormattingRows false; every later permission
                // left missing.
                ws.Protect(CommonData._PROJECTCONFIG.SecurityCode, true, true, true, Type.Missing, Type.Missing, false,
                         false, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
            }
            else
            {
                // First Unprotect
                UnlockAllSheets("");
                // Sheet names are upper-cased before the lookup, so _LOCKEDSHEETNAMES is compared
                // in upper case. Sheets on that list are skipped and keep the state that
                // UnlockAllSheets just left them in.
                foreach (Excel.Worksheet sheet in CommonData._WORKBOOK.Worksheets)
                {
                    if (CommonData._LOCKEDSHEETNAMES.Contains(sheet.Name.ToUpper()))
                    {
                        continue;
                    }
                    sheet.EnableSelection = Excel.XlEnableSelection.xlUnlockedCells;
                    sheet.Protect(CommonData._PROJECTCONFIG.SecurityCode, true, true, true, Type.Missing, Type.Missing, false,
                        false, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                }
            }
        }

        /// <summary>
        /// Removes protection from one named sheet or, when the name is empty, from every
        /// worksheet, including those on the locked-name list, using the project security code each
        /// time.
        /// </summary>
        public void UnlockAllSheets(string sheetName)
        {
            Excel.Worksheet ws;
            if (sheetName != "")
            {
                ws = CommonData._WORKBOOK.Sheets[sheetName] as Excel.Worksheet;
                ws.Unprotect(CommonData._PROJECTCONFIG.SecurityCode);
            }
            else
            {
                foreach (Excel.Worksheet sheet in CommonData._WORKBOOK.Worksheets)
                {
                    sheet.Unprotect(CommonData._PROJECTCONFIG.SecurityCode);
                }
            }           
        }

        /// <summary>
        /// Stores the given path in the project configuration and writes the configuration out
        /// before validating the path, so a blank path is still saved. Only a non-blank path is
        /// then passed to TaxonomyHelper, together with the Download folder path.
        /// </summary>
        public void LoadTaxonomy(string txPath)
        {
            CommonData._PROJECTCONFIG.TaxonomyPath = txPath;
            CommonData._PROJECTCONFIG.WriteProjectConfig();
            // The extension instance path is refreshed from the Taxonomy folder whether or not the
            // path turns out to be blank.
            CommonData.InstancePathForExtension = CommonData.GetPath("Taxonomy");
            // Null and empty are both rejected with a message box; a path made only of spaces
            // passes this check.
            if (txPath == null || txPath == "")
            {
                MessageBox.Show("Taxonomy path blank !!");
                return;
            }
            else
            {
                TaxonomyViewer.TaxonomyHelper txHelper = new TaxonomyViewer.TaxonomyHelper();
                txHelper.LoadTaxonomy(txPath, CommonData.GetPath("Download"), null, true);
            }
        }

        #endregion

        #region Sheet Editor functions
        /// <summary>
        /// Create Navigator Sheet
        /// </summary>
        /// <returns></returns>
        public object ReformatNavigator()
        {
            // Rebuilds the Navigator sheet. GetSheetInfo runs first because it both supplies the
            // sheet-name to start-row map and sets IsBRSereies, which is read below. The method
            // returns true when it completes; exceptions raised by Excel propagate to the caller.
            Dictionary<string, string> dctSheetInformation = new Dictionary<string, string>();
            dctSheetInformation = GetSheetInfo();

            // Get Workbook Navigator Sheet         
            Excel.Worksheet wsNavigator = null;
            // Workbook structure protection must be lifted before a missing Navigator sheet can be
            // added and renamed in the catch block below.
            UnProtect();
            try
            {
                // The indexer throws when there is no sheet named Navigator, and that failure is
                // what triggers creating one.
                wsNavigator = CommonData._WORKBOOK.Worksheets["Navigator"] as Excel.Worksheet;
            }
            catch
            {
                // Add the Navigator Sheet after the Introduction Sheet
                Excel.Worksheet wsAfter = CommonData._WORKBOOK.Sheets["Introduction"] as Excel.Worksheet;
                // Sheets.Add takes Before, After, Count and Type. Passing only After places one
                // new worksheet right after Introduction, so Introduction must exist or this catch
                // block throws too.
                wsNavigator = CommonData._WORKBOOK.Sheets.Add(Type.Missing, wsAfter, 1, Excel.XlSheetType.xlWorksheet) as Excel.Worksheet;
                wsNavigator.Name = "Navigator";
            }

            // The sheet is made visible and selected because the gridline switch below acts on the
            // active window, which shows the selected sheet.
            wsNavigator.Visible = Excel.XlSheetVisibility.xlSheetVisible;
            wsNavigator.Select(Type.Missing);
            // Sheet protection is removed so that cells, hyperlinks and shapes can be changed;
            // LockAllSheets re-applies it at the end.
            UnlockAllSheets(wsNavigator.Name);
            (CommonData._WORKBOOK.Application).ActiveWindow.DisplayGridlines = false;

            List<string> lstCategory = null;
            // GetSheetInfo has just set this flag to true, so on this path both categories are
            // built. Resetting it here means the next read sees false unless GetSheetInfo runs
            // again first.
            if (IsBRSereies)
            {
                lstCategory = new List<string> { "General Information", "Statements" };
                IsBRSereies = false;
            }
            else
            {
                lstCategory = new List<string> { "General Information" };
            }
            // Row counter for the category headings. It starts at 3 and becomes 5 below, which
            // leaves row 3 for the More Options link.
            int iRowCntr = 3;


            // Clean the Navigator sheet
            wsNavigator.get_Range("C5", "I100").Rows.Clear();
            // Together with the line above and the hyperlink and shape removal below, this clears
            // the previous build, so repeated calls do not stack old links or pictures.
            wsNavigator.get_Range("B5", "B23").Rows.Clear();
            wsNavigator.Hyperlinks.Delete();
            foreach (Excel.Shape shape in wsNavigator.Shapes)
            {
                shape.Delete();
            }
            wsNavigator.get_Range("A1", "I1").Clear();
            wsNavigator.get_Range("B5", "E5").ColumnWidth = 40;
            wsNavigator.get_Range("B5", "E5").EntireColumn.WrapText = true;
            
            // Create Title
            wsNavigator.get_Range("B1", "I1").Merge(true);
            wsNavigator.get_Range("B1", "I1").Borders.LineStyle = Excel.XlLineStyle.xlDouble;
            // Row 1 is set to 70 points here and then to 75 through the title range. The later
            // value stays and also gives the banner picture its height.
            wsNavigator.get_Range("B1", Type.Missing).RowHeight = 70;
            Excel.Range rangeTitle = wsNavigator.get_Range("B1", Type.Missing);
            rangeTitle.EntireRow.RowHeight = 75;
            // AddPicture takes left, top, width and height. The banner is therefore drawn at B1's
            // left edge, at top 0, 675 points wide and as tall as row 1; the variable named top is
            // the one passed as the width. Convert.ToInt32 rounds the measured values to whole
            // points.
            double left = Convert.ToInt32(rangeTitle.Left);
            double top = 675;
            double height = Convert.ToInt32(rangeTitle.Height);
            // The picture is read from the Images folder under CommonData.FolderSettingsPath.
            // LinkToFile false and SaveWithDocument true embed a copy of the picture in the
            // workbook.
            Excel.Shape shp1 = wsNavigator.Shapes.AddPicture(CommonData.FolderSettingsPath + @"\Images\header.png", Microsoft.Office.Core.MsoTriState.msoFalse, Microsoft.Office.Core.MsoTriState.msoTrue, (float)left, 0, (float)top, (float)height);
            shp1.Select(Type.Missing);
            shp1.Name = "NavTitleImg";
            // Free-floating placement keeps the picture from moving or resizing with the cells
            // beneath it when the columns are autofitted later.
            shp1.Placement = Excel.XlPlacement.xlFreeFloating;

            // Create More Option List
            wsNavigator.get_Range("B3", Type.Missing).Value2 = "More Options";
            ((Excel.Range)wsNavigator.get_Range("B3", Type.Missing)).Select();
            // Hyperlinks.Add anchors on the application's current selection, which is why B3 is
            // selected just before. The link has an empty address, the given screen tip and the
            // display text More Options.
            wsNavigator.Hyperlinks.Add((iFile.Classes.CommonData._WORKBOOK.Application).Selection, "", Type.Missing, "Click Here for more options", "More Options");


            // Add Extra 2 to Table
            iRowCntr = iRowCntr + 2;

            // Each category gets its own column: counter 2 for General Information and 4 for
            // Statements. ExtensionMethods.Chr turns the counter into the column part of each
            // address.
            int iColCntr = 2;
            List<string> lstSheetNames = new List<string>();
            foreach (string strCtg in lstCategory)
            {
                // With iRowCntr at 5, the category heading goes on row 5 and its links start on
                // row 6.
                Excel.Range cell1 = wsNavigator.get_Range(ExtensionMethods.Chr(iColCntr) + iRowCntr, Type.Missing);


                cell1.Value2 = strCtg;
                cell1.Font.ColorIndex = ExcelColor2003.White;
                // ColorTranslator.ToOle turns the RGB colour into the integer that Excel's
                // Interior.Color expects.
                cell1.Interior.Color = ColorTranslator.ToOle(Color.FromArgb(26, 32, 110));
                cell1.HorizontalAlignment = Excel.XlHAlign.xlHAlignCenter;
                cell1.VerticalAlignment = Excel.XlVAlign.xlVAlignCenter;
                cell1.Borders.LineStyle = Excel.XlLineStyle.xlContinuous;
                cell1.Borders.Weight = Excel.XlBorderWeight.xlMedium;
                cell1.Font.Bold = true;
                cell1.Font.Size = 14;
                cell1.Select();
                // rc is the next free row for this category's links. It advances only when a sheet
                // is actually listed, so hidden or skipped sheets leave no gaps.
                int rc = iRowCntr + 1;
                // Every category walks the full sheet map, and the name tests below send each
                // sheet to at most one of the two columns.
                foreach (string strSheetName in dctSheetInformation.Keys)
                {
                    string strSetDetail = dctSheetInformation[strSheetName];
                    string strExcelShName = strSheetName;
                    string strHeaderText = strSheetName;
                    FormDetails objRetDet = null;
                    // The header text defaults to the sheet name and is replaced when a form whose
                    // FormCode equals the sheet name is found. The special sheets then show only
                    // FormName; all others show the code and name joined by a hyphen, so sheet F01
                    // with form name Balance gives F01-Balance.
                    if (CommonData.lstFormDet != null && CommonData.lstFormDet.Count > 0)
                    {
                        objRetDet = CommonData.lstFormDet.Find(p => p.FormCode == strExcelShName);

                        if (objRetDet != null)
                        {
                            if (strExcelShName == "Entity Details" || strExcelShName == "FilingInfo" || strExcelShName == "Group Details" || strExcelShName == "Customer codes")
                                strHeaderText = objRetDet.FormName;
                            else
                                strHeaderText = objRetDet.FormCode + "-" + objRetDet.FormName;
                        }
                    }

                    // The Navigator Sheet itself is not listed
                    if (strExcelShName == "Navigator")
                        continue;

                    // General Information lists only FilingInfo, Introduction, Entity Details,
                    // Group Details and Customer codes. Introduction never gets here, because
                    // GetSheetInfo leaves it out of the map.
                    if (strCtg == "General Information")
                    {
                        if (CommonData._LOCKEDSHEETNAMES.Contains(strExcelShName))
                            continue;

                        if (("FilingInfo" != strExcelShName) && ("Introduction" != strExcelShName) && "Entity Details" != strExcelShName && "Group Details" != strExcelShName && "Customer codes" != strExcelShName)
                            continue;
                        // The sheet is looked up by name to test its visibility. Hidden sheets get
                        // no link and do not advance rc.
                        Excel.Worksheet wsCurrent = CommonData._WORKBOOK.Sheets[strExcelShName] as Excel.Worksheet;
                        if (wsCurrent.Visible == Excel.XlSheetVisibility.xlSheetVisible )
                        {
                            cell1 = wsNavigator.get_Range(ExtensionMethods.Chr(iColCntr) + rc, Type.Missing);
                            cell1.Value2 = strHeaderText;
                            // The cell is selected because Hyperlinks.Add below anchors on the
                            // application's current selection.
                            cell1.Select();
                            cell1.Borders.LineStyle = Excel.XlLineStyle.xlContinuous;

                            string toolTipText = strHeaderText;
                            // The arguments are anchor, address, sub-address, screen tip and
                            // display text. An empty address plus a sub-address such as
                            // 'FilingInfo'!D2 makes an in-workbook jump, and the quotes let names
                            // with spaces, such as Entity Details, parse. General sheets always
                            // jump to D2, whatever row their map entry holds.
                            Excel.Hyperlink Linkurl = wsNavigator.Hyperlinks.Add((iFile.Classes.CommonData._WORKBOOK.Application).Selection,
                            "", "'" + strExcelShName + "'" + "!D2", "", toolTipText) as Excel.Hyperlink;

                            cell1.Font.ColorIndex = ExcelColor2003.NavyBlue;
                            cell1.HorizontalAlignment = Excel.XlHAlign.xlHAlignLeft;
                            cell1.VerticalAlignment = Excel.XlVAlign.xlVAlignCenter;
                            cell1.Font.Underline = Excel.XlUnderlineStyle.xlUnderlineStyleSingle;
                            // The continuous border set just before is removed here, so listed
                            // link cells end up without borders.
                            cell1.Borders.LineStyle = Excel.XlLineStyle.xlLineStyleNone;
                            lstSheetNames.Add(strExcelShName);
                            rc++;
                        }
                    }
                    else
                    {
                        if (CommonData._LOCKEDSHEETNAMES.Contains(strExcelShName))
                            continue;

                        // The Statements column takes every mapped sheet that is not one of the
                        // five general sheets.
                        if ("FilingInfo" == strExcelShName || "Introduction" == strExcelShName || "Entity Details" == strExcelShName || "Group Details" == strExcelShName || "Customer codes" == strExcelShName)
                            continue;
                        Excel.Worksheet wsCurrent = CommonData._WORKBOOK.Sheets[strExcelShName] as Excel.Worksheet;
                        if (wsCurrent.Visible == Excel.XlSheetVisibility.xlSheetVisible)
                        {
                            cell1 = wsNavigator.get_Range(ExtensionMethods.Chr(iColCntr) + rc, Type.Missing);
                            cell1.Value2 = strHeaderText;
                            cell1.Select();
                            cell1.Borders.LineStyle = Excel.XlLineStyle.xlContinuous;

                            string toolTipText = strHeaderText;
                            // The jump row comes from the map value, which for a form sheet is the
                            // StartRow of its first named layout. A sheet whose layout starts on
                            // row 7 links to 'SheetName'!D7.
                            Excel.Hyperlink Linkurl = wsNavigator.Hyperlinks.Add((iFile.Classes.CommonData._WORKBOOK.Application).Selection,
                            "", "'" + strExcelShName + "'" + "!D" + strSetDetail, "", toolTipText) as Excel.Hyperlink;
                            cell1.Font.ColorIndex = ExcelColor2003.NavyBlue;
                            cell1.HorizontalAlignment = Excel.XlHAlign.xlHAlignLeft;
                            cell1.VerticalAlignment = Excel.XlVAlign.xlVAlignCenter;
                            cell1.Font.Underline = Excel.XlUnderlineStyle.xlUnderlineStyleSingle;
                            cell1.Borders.LineStyle = Excel.XlLineStyle.xlLineStyleNone;
                            if (!lstSheetNames.Contains(strExcelShName))
                            {
                                lstSheetNames.Add(strExcelShName);
                            }
                            rc++;
                        }
                    }


                }

                // Moves two columns right for the next category.
                iColCntr = iColCntr + 2;
            }

            // Format the Table
            wsNavigator.get_Range("B6", "E100").EntireRow.RowHeight = 15;
            wsNavigator.get_Range("B6", "I6").EntireColumn.ColumnWidth = 2;
            wsNavigator.get_Range("B6", "I6").EntireColumn.AutoFit();

            // Add Extra Details
            wsNavigator.Select(Type.Missing);
            wsNavigator.get_Range("A1", Type.Missing).Select();

            // Add Legend
            left = Convert.ToInt32(wsNavigator.get_Range("B15", Type.Missing).Left);
            top = 240;
            height = 210;
            wsNavigator.get_Range("B1", Type.Missing).EntireColumn.ColumnWidth = 51;
            double width = Convert.ToInt32(wsNavigator.get_Range("B15", Type.Missing).Top);
            Excel.Shape imgLegend = wsNavigator.Shapes.AddPicture(CommonData.FolderSettingsPath + @"\Images\Legend.jpg"
                , Microsoft.Office.Core.MsoTriState.msoFalse, Microsoft.Office.Core.MsoTriState.msoTrue
                , (float)left, (float)width, (float)top, (float)height);

            imgLegend.Select(Type.Missing);
            imgLegend.Name = "LegendImg";
            imgLegend.Placement = Excel.XlPlacement.xlFreeFloating;
            wsNavigator.get_Range("B27", Type.Missing).EntireRow.RowHeight = 30;

            // Only the Navigator sheet is re-protected before workbook structure protection is
            // restored; other sheets keep the protection state they already had.
            LockAllSheets(wsNavigator.Name);
            Protect();

            // Always true when this line is reached; failures surface as exceptions instead.
            return true;
        }

        /// <summary>
        /// Generate Primary Dealer  codes List
        /// </summary>
        /// <returns></returns>
        public bool GeneratePrimaryDealerCodeSheet()
        {
            // Rebuilds the Customer codes sheet only when CommonData.lstPrimDels has an entry
            // whose ReturnCode equals CommonData.strReturnCode; otherwise nothing in the workbook
            // changes. The method returns true in both cases, so the result does not tell the
            // caller whether a sheet was built.
            if (CommonData.lstPrimDels != null && CommonData.lstPrimDels.Count > 0)
            {
                if (CommonData.lstPrimDels.Find(p => p.ReturnCode == CommonData.strReturnCode) != null)
                {
                    PrimaryDealers objPrimaryDealers = new PrimaryDealers();
                    // The codes and names written to the sheet come from GetPrimaryDealersFromXML;
                    // lstPrimDels only decides whether the build runs.
                    List<PrimaryDealers> lstPrimaryDealers = objPrimaryDealers.GetPrimaryDealersFromXML();

                    // Get Workbook Customer codes Sheet         
                    Excel.Worksheet wsNavigator = null;
                    UnProtect();
                    // If the Customer codes sheet is missing, the indexer throws and the catch
                    // block appends a new sheet after the current last one and names it.
                    try
                    {
                        wsNavigator = CommonData._WORKBOOK.Worksheets["Customer codes"] as Excel.Worksheet;
                    }
                    catch
                    {
                        // Add the Sheet after the last Sheet
                        int totalSheet = CommonData._WORKBOOK.Sheets.Count;
                        // Sheets is 1-based, so Sheets[Count] is the last sheet.
                        Excel.Worksheet wsAfter = CommonData._WORKBOOK.Sheets[totalSheet] as Excel.Worksheet;
                        wsNavigator = CommonData._WORKBOOK.Sheets.Add(Type.Missing, wsAfter, 1, Excel.XlSheetType.xlWorksheet) as Excel.Worksheet;
                        wsNavigator.Name = "Customer codes";
                    }

                    wsNavigator.Visible = Excel.XlSheetVisibility.xlSheetVisible;
                    wsNavigator.Select(Type.Missing);
                    UnlockAllSheets(wsNavigator.Name);
                    (CommonData._WORKBOOK.Application).ActiveWindow.DisplayGridlines = false;
                    // Clearing every cell removes the previous list's values and formats, so a
                    // shorter list leaves no stale rows. Pictures and shapes are not affected;
                    // they are handled further down.
                    wsNavigator.Cells.Clear();
                    wsNavigator.get_Range("B1", "B1").EntireColumn.ColumnWidth = 20;
                    wsNavigator.get_Range("C1", "C1").EntireColumn.ColumnWidth = 50;
                    // Row 3 holds the headers; the data rows start at row 4.
                    wsNavigator.get_Range("B3", "B3").Value2 = "Code";
                    wsNavigator.get_Range("C3", "C3").Value2 = "Major Holders";
                    wsNavigator.get_Range("B3", "C3").RowHeight = 15;
                    wsNavigator.get_Range("B3", "C3").Font.Size = 14;
                    wsNavigator.get_Range("B3", "C3").Font.Bold = true;
                    wsNavigator.get_Range("B3", "C3").HorizontalAlignment = Excel.XlHAlign.xlHAlignCenter;
                    wsNavigator.get_Range("B3", "C3").VerticalAlignment = Excel.XlVAlign.xlVAlignCenter;
                    wsNavigator.get_Range("B3", "C3").Borders.LineStyle = Excel.XlLineStyle.xlContinuous;
                    wsNavigator.get_Range("B3", "C3").Interior.Color = ColorTranslator.ToOle(Color.FromArgb(254, 212, 3));

                    // A null or empty list leaves only the header row.
                    if (lstPrimaryDealers != null && lstPrimaryDealers.Count > 0)
                    {
                        // i is the next data row. After three dealers it is 7, so the font range
                        // B4:C7 reaches one row past the last entry.
                        int i = 4;
                        foreach (PrimaryDealers objPrim in lstPrimaryDealers)
                        {
                            ((Excel.Range)wsNavigator.get_Range("B" + i, "C" + i)).Borders.LineStyle = Excel.XlLineStyle.xlContinuous;
                            ((Excel.Range)wsNavigator.get_Range("B" + i, "C" + i)).VerticalAlignment = Excel.XlVAlign.xlVAlignCenter;
                            ((Excel.Range)wsNavigator.get_Range("B" + i, "B" + i)).Value2 = objPrim.PrimDealCode;
                            ((Excel.Range)wsNavigator.get_Range("B" + i, "B" + i)).HorizontalAlignment = Excel.XlHAlign.xlHAlignLeft;
                            ((Excel.Range)wsNavigator.get_Range("C" + i, "C" + i)).Value2 = objPrim.PrimDealName;
                            ((Excel.Range)wsNavigator.get_Range("C" + i, "C" + i)).HorizontalAlignment = Excel.XlHAlign.xlHAlignLeft;
                            ((Excel.Range)wsNavigator.get_Range("C" + i, "C" + i)).WrapText = true;

                            i++;
                        }
                        wsNavigator.get_Range("B4", "C" + i).Font.Size = 12;
                    }
                    wsNavigator.Select(Type.Missing);
                    // Shapes named NavImg, BackImg, NextImg or Title, and any whose name contains
                    // rectangle in any letter case, are deleted. This keeps the title and home
                    // picture drawn next from being duplicated on repeat runs.
                    foreach (Excel.Shape shape in wsNavigator.Shapes)
                    {
                        string shapeName = shape.Name;
                        if (shapeName == "NavImg")
                        {
                            shape.Delete();
                        }
                        else if (shapeName == "BackImg")
                        {
                            shape.Delete();
                        }
                        else if (shapeName == "NextImg")
                        {
                            shape.Delete();
                        }
                        else if (shapeName == "Title")
                        {
                            shape.Delete();
                        }
                        else if (shapeName.ToLower().Contains("rectangle"))
                        {
                            shape.Delete();
                        }
                    }

                    // Add Header
                    Excel.Range rangeTitle = null;
                    // Clear All
                    wsNavigator.get_Range("E1", "K1").UnMerge();
                    // E1:K1 is unmerged before it is cleared so that Clear acts on each cell. It
                    // is then merged again into one strip with fill colour index 2 behind the
                    // title shape.
                    wsNavigator.get_Range("E1", "K1").Clear();
                    rangeTitle = wsNavigator.get_Range("E1", "K1");
                    rangeTitle.EntireRow.RowHeight = 35;
                    rangeTitle.Interior.ColorIndex = 2;
                    rangeTitle.Font.Bold = true;
                    rangeTitle.Merge(true);

                    float shpWidth = 0;
                    string strTT = "Customer codes";
                    // The title width is characters times 9.4, converted by 72/96, with a floor of
                    // 450. For Customer codes, 14 characters give 14 * 9.4 * 72 / 96 = 98.7, so
                    // 450 applies; only a title of 64 or more characters (64 * 7.05 = 451.2) gets
                    // wider.
                    shpWidth = (float)(strTT.Length * 9.4 * 72 / 96);
                    if (shpWidth < 450)
                    {
                        shpWidth = 450;
                    }
                    // AddShape takes type, left, top, width and height, so the rectangle sits 40
                    // points from the left edge, at the very top, and is 32 points tall.
                    Excel.Shape shpTitle = wsNavigator.Shapes.AddShape(Microsoft.Office.Core.MsoAutoShapeType.msoShapeRectangle, 40, 0, shpWidth, 32);
                    shpTitle.Name = "Title";
                    shpTitle.TextFrame.Characters(Type.Missing, Type.Missing).Insert(strTT);
                    shpTitle.Placement = Excel.XlPlacement.xlFreeFloating;
                    shpTitle.TextFrame.Orientation = Microsoft.Office.Core.MsoTextOrientation.msoTextOrientationHorizontal;
                    shpTitle.TextFrame.VerticalAlignment = Excel.XlVAlign.xlVAlignCenter;
                    shpTitle.TextFrame.HorizontalAlignment = Excel.XlHAlign.xlHAlignCenter;
                    shpTitle.TextFrame.Characters(Type.Missing, Type.Missing).Font.ColorIndex = 2;
                    shpTitle.Line.Visible = Microsoft.Office.Core.MsoTriState.msoFalse;
                    // SchemeColor is set first and then replaced by the RGB fill below, so the RGB
                    // value is what shows.
                    shpTitle.Fill.ForeColor.SchemeColor = 1;
                    // Titles of 80 characters or more use 12-point text. This title is shorter, so
                    // 14-point text applies.
                    if (strTT.Length >= 80)
                    {
                        shpTitle.TextFrame.Characters(Type.Missing, Type.Missing).Font.Size = 12;
                    }
                    else
                    {
                        shpTitle.TextFrame.Characters(Type.Missing, Type.Missing).Font.Size = 14;
                    }
                    // Title Color
                    shpTitle.Fill.ForeColor.RGB = ColorTranslator.ToOle(Color.FromArgb(26, 32, 110));


                    Excel.Range rng1 = null;
                    // The sheet here is always named Customer codes, so the else branch applies
                    // and the home picture sits at A1's left edge.
                    if (wsNavigator.Name != "Entity Details" && wsNavigator.Name != "Group Details" && wsNavigator.Name != "Customer codes")
                    {
                        rng1 = wsNavigator.get_Range("D1", Type.Missing);
                    }
                    else
                    {
                        rng1 = wsNavigator.get_Range("A1", Type.Missing);
                    }
                    // Home picture placement: left and height come from the anchor cell, rounded
                    // by Convert.ToInt32, top is 0, and the value named top (35) is passed as the
                    // width.
                    double left = Convert.ToInt32(rng1.Left);
                    int top = 35;
                    int height = Convert.ToInt32(rng1.Height);
                    Excel.Shape shp = wsNavigator.Shapes.AddPicture(CommonData.FolderSettingsPath + @"\Images\home.png"
                        , Microsoft.Office.Core.MsoTriState.msoFalse, Microsoft.Office.Core.MsoTriState.msoTrue
                        , (float)left, 0, (float)top, (float)height);
                    shp.Select(Type.Missing);
                    shp.Name = "NavImg";
                    shp.Placement =Excel.XlPlacement.xlFreeFloating;

                    // A hyperlink can anchor on a shape. The picture is fetched by its name NavImg
                    // and linked to Navigator!B6, the first link row on the Navigator sheet.
                    wsNavigator.Hyperlinks.Add(wsNavigator.Shapes.Item("NavImg"), "", "Navigator!B6", "", "");

                    LockAllSheets(wsNavigator.Name);
                    Protect();
                }
            }

            return true;
        }

        /// <summary>
        /// Generate Group Code Sheet
        /// </summary>
        /// <returns></returns>
        public bool GenerateGroupCodeSheet()
        {
            // Same build as the Customer codes sheet, but for Group Details. It runs only when
            // CommonData.lstRetDet holds an entry whose ReturnCode equals
            // CommonData.strReturnCode, fills the sheet from GetGroupDetailsFromXML, and returns
            // true whether or not a sheet was built.
            if (CommonData.lstRetDet != null && CommonData.lstRetDet.Count > 0)
            {
                if (CommonData.lstRetDet.Find(p => p.ReturnCode == CommonData.strReturnCode) != null)
                {
                    GroupDetails objGroupDetails = new GroupDetails();
                    List<GroupDetails> lstGroupDetails = objGroupDetails.GetGroupDetailsFromXML();

                    // Get Workbook Group Details Sheet         
                    Excel.Worksheet wsNavigator = null;
                    UnProtect();
                    try
                    {
                        // A failed lookup creates Group Details after the last sheet. Workbook
                        // protection was lifted just above, so the add and the rename are allowed.
                        wsNavigator = CommonData._WORKBOOK.Worksheets["Group Details"] as Excel.Worksheet;
                    }
                    catch
                    {
                        // Add the Sheet after the last Sheet
                        int totalSheet = CommonData._WORKBOOK.Sheets.Count;
                        Excel.Worksheet wsAfter = CommonData._WORKBOOK.Sheets[totalSheet] as Excel.Worksheet;
                        wsNavigator = CommonData._WORKBOOK.Sheets.Add(Type.Missing, wsAfter, 1, Excel.XlSheetType.xlWorksheet) as Excel.Worksheet;
                        wsNavigator.Name = "Group Details";
                    }

                    wsNavigator.Visible = Excel.XlSheetVisibility.xlSheetVisible; ;
                    wsNavigator.Select(Type.Missing);
                    UnlockAllSheets(wsNavigator.Name);
                    (CommonData._WORKBOOK.Application).ActiveWindow.DisplayGridlines = false;
                    // All cells are cleared, so rows left over from a longer previous list
                    // disappear.
                    wsNavigator.Cells.Clear();
                    wsNavigator.get_Range("B1", "B1").EntireColumn.ColumnWidth = 20;
                    wsNavigator.get_Range("C1", "C1").EntireColumn.ColumnWidth = 50;
                    wsNavigator.get_Range("B3", "B3").Value2 = "Code";
                    wsNavigator.get_Range("C3", "C3").Value2 = "Group Name";
                    wsNavigator.get_Range("B3", "C3").RowHeight = 15;
                    wsNavigator.get_Range("B3", "C3").Font.Size = 14;
                    wsNavigator.get_Range("B3", "C3").Font.Bold = true;
                    wsNavigator.get_Range("B3", "C3").HorizontalAlignment = Excel.XlHAlign.xlHAlignCenter;
                    wsNavigator.get_Range("B3", "C3").VerticalAlignment = Excel.XlVAlign.xlVAlignCenter;
                    wsNavigator.get_Range("B3", "C3").Borders.LineStyle = Excel.XlLineStyle.xlContinuous;
                    wsNavigator.get_Range("B3", "C3").Interior.Color = ColorTranslator.ToOle(Color.FromArgb(254, 212, 3));

                    if (lstGroupDetails != null && lstGroupDetails.Count > 0)
                    {
                        // Codes go in column B and names in wrapped column C from row 4 down. i
                        // ends one past the last written row, which becomes the bottom of the font
                        // range below.
                        int i = 4;
                        foreach (GroupDetails objPrim in lstGroupDetails)
                        {
                            ((Excel.Range)wsNavigator.get_Range("B" + i, "C" + i)).Borders.LineStyle = Excel.XlLineStyle.xlContinuous;
                            ((Excel.Range)wsNavigator.get_Range("B" + i, "C" + i)).VerticalAlignment = Excel.XlVAlign.xlVAlignCenter;
                            ((Excel.Range)wsNavigator.get_Range("B" + i, "B" + i)).Value2 = objPrim.GroupCode;
                            ((Excel.Range)wsNavigator.get_Range("B" + i, "B" + i)).HorizontalAlignment = Excel.XlHAlign.xlHAlignLeft;
                            ((Excel.Range)wsNavigator.get_Range("C" + i, "C" + i)).Value2 = objPrim.GroupName;
                            ((Excel.Range)wsNavigator.get_Range("C" + i, "C" + i)).HorizontalAlignment = Excel.XlHAlign.xlHAlignLeft;
                            ((Excel.Range)wsNavigator.get_Range("C" + i, "C" + i)).WrapText = true;

                            i++;
                        }
                        wsNavigator.get_Range("B4", "C" + i).Font.Size = 12;
                    }
                    wsNavigator.Select(Type.Missing);
                    // The old home, back and next pictures, the old title and any shape whose name
                    // contains rectangle are removed before the new title and picture are added.
                    foreach (Excel.Shape shape in wsNavigator.Shapes)
                    {
                        string shapeName = shape.Name;
                        if (shapeName == "NavImg")
                        {
                            shape.Delete();
                        }
                        else if (shapeName == "BackImg")
                        {
                            shape.Delete();
                        }
                        else if (shapeName == "NextImg")
                        {
                            shape.Delete();
                        }
                        else if (shapeName == "Title")
                        {
                            shape.Delete();
                        }
                        else if (shapeName.ToLower().Contains("rectangle"))
                        {
                            shape.Delete();
                        }
                    }

                    // Add Header
                    Excel.Range rangeTitle = null;
                    // Clear All
                    wsNavigator.get_Range("E1", "K1").UnMerge();
                    wsNavigator.get_Range("E1", "K1").Clear();
                    rangeTitle = wsNavigator.get_Range("E1", "K1");
                    rangeTitle.EntireRow.RowHeight = 35;
                    rangeTitle.Interior.ColorIndex = 2;
                    rangeTitle.Font.Bold = true;
                    rangeTitle.Merge(true);

                    float shpWidth = 0;
                    string strTT = "Group Details";
                    // Group Details has 13 characters: 13 * 9.4 * 72 / 96 = 91.65, so the
                    // 450-point minimum is used.
                    shpWidth = (float)(strTT.Length * 9.4 * 72 / 96);
                    if (shpWidth < 450)
                    {
                        shpWidth = 450;
                    }
                    Excel.Shape shpTitle = wsNavigator.Shapes.AddShape(Microsoft.Office.Core.MsoAutoShapeType.msoShapeRectangle, 40, 0, shpWidth, 32);
                    shpTitle.Name = "Title";
                    shpTitle.TextFrame.Characters(Type.Missing, Type.Missing).Insert(strTT);
                    shpTitle.Placement = Excel.XlPlacement.xlFreeFloating;
                    shpTitle.TextFrame.Orientation = Microsoft.Office.Core.MsoTextOrientation.msoTextOrientationHorizontal;
                    shpTitle.TextFrame.VerticalAlignment = Excel.XlVAlign.xlVAlignCenter;
                    shpTitle.TextFrame.HorizontalAlignment = Excel.XlHAlign.xlHAlignCenter;
                    shpTitle.TextFrame.Characters(Type.Missing, Type.Missing).Font.ColorIndex = 2;
                    shpTitle.Line.Visible = Microsoft.Office.Core.MsoTriState.msoFalse;
                    shpTitle.Fill.ForeColor.SchemeColor = 1;
                    if (strTT.Length >= 80)
                    {
                        shpTitle.TextFrame.Characters(Type.Missing, Type.Missing).Font.Size = 12;
                    }
                    else
                    {
                        shpTitle.TextFrame.Characters(Type.Missing, Type.Missing).Font.Size = 14;
                    }
                    // Title Color
                    shpTitle.Fill.ForeColor.RGB = ColorTranslator.ToOle(Color.FromArgb(26, 32, 110));


                    Excel.Range rng1 = null;
                    // The sheet is named Group Details, so the home picture is anchored at A1.
                    if (wsNavigator.Name != "Entity Details" && wsNavigator.Name != "Group Details" && wsNavigator.Name != "Customer codes")
                    {
                        rng1 = wsNavigator.get_Range("D1", Type.Missing);
                    }
                    else
                    {
                        rng1 = wsNavigator.get_Range("A1", Type.Missing);
                    }
                    double left = Convert.ToInt32(rng1.Left);
                    int top = 35;
                    int height = Convert.ToInt32(rng1.Height);
                    Excel.Shape shp = wsNavigator.Shapes.AddPicture(CommonData.FolderSettingsPath + @"\Images\home.png"
                        , Microsoft.Office.Core.MsoTriState.msoFalse, Microsoft.Office.Core.MsoTriState.msoTrue
                        , (float)left, 0, (float)top, (float)height);
                    shp.Select(Type.Missing);
                    shp.Name = "NavImg";
                    shp.Placement = Excel.XlPlacement.xlFreeFloating;

                    wsNavigator.Hyperlinks.Add(wsNavigator.Shapes.Item("NavImg"), "", "Navigator!B6", "", "");

                    // The sheet is re-locked before workbook protection is restored, matching the
                    // order used by the other builders.
                    LockAllSheets(wsNavigator.Name);
                    Protect();
                }
            }

            return true;
        }

        /// <summary>
        /// Generate Entity Code Sheet
        /// </summary>
        /// <returns></returns>
        public object GenerateEntityCodeSheet()
        {
            // Rebuilds the Entity Details sheet from GetEntityDetailsFromXML with no return-code
            // check. Each category gets a bold row with its name in column C, followed by its
            // entities numbered from 1 in column B, with the name in C and the code in D. This
            // method draws no banner or home picture; those come from ReformatTitleforSheet, whose
            // sheet map always includes Entity Details. It returns true on completion.
            EntityDetails objEntityDetails = new EntityDetails();
            List<Category> lstEntityDetails = objEntityDetails.GetEntityDetailsFromXML();

            // Get Workbook Entity Details Sheet         
            Excel.Worksheet wsNavigator = null;
            UnProtect();
            try
            {
                wsNavigator = CommonData._WORKBOOK.Worksheets["Entity Details"] as Excel.Worksheet;
            }
            catch
            {
                // Add the Sheet after the last Sheet
                int totalSheet = CommonData._WORKBOOK.Sheets.Count;
                Excel.Worksheet wsAfter = CommonData._WORKBOOK.Sheets[totalSheet] as Excel.Worksheet;
                wsNavigator = CommonData._WORKBOOK.Sheets.Add(Type.Missing, wsAfter, 1, Excel.XlSheetType.xlWorksheet) as Excel.Worksheet;
                wsNavigator.Name = "Entity Details";
            }

            wsNavigator.Visible = Excel.XlSheetVisibility.xlSheetVisible; ;
            wsNavigator.Select(Type.Missing);
            UnlockAllSheets(wsNavigator.Name);
            (CommonData._WORKBOOK.Application).ActiveWindow.DisplayGridlines = false;
            // Cells.Clear removes old values and formats but leaves pictures and shapes in place.
            wsNavigator.Cells.Clear();
            wsNavigator.get_Range("B1", "B1").EntireColumn.ColumnWidth = 10;
            wsNavigator.get_Range("C1", "C1").EntireColumn.ColumnWidth = 60;
            wsNavigator.get_Range("D1", "D1").EntireColumn.ColumnWidth = 20;
            wsNavigator.get_Range("B3", "B3").Value2 = "Sr.no.";
            wsNavigator.get_Range("C3", "C3").Value2 = "Name";
            wsNavigator.get_Range("D3", "D3").Value2 = "Codes";
            wsNavigator.get_Range("B3", "D3").RowHeight = 15;
            wsNavigator.get_Range("B3", "D3").Font.Size = 14;
            wsNavigator.get_Range("B3", "D3").Font.Bold = true;
            wsNavigator.get_Range("B3", "D3").HorizontalAlignment = Excel.XlHAlign.xlHAlignCenter;
            wsNavigator.get_Range("B3", "D3").VerticalAlignment = Excel.XlVAlign.xlVAlignCenter;
            wsNavigator.get_Range("B3", "D3").Borders.LineStyle = Excel.XlLineStyle.xlContinuous;
            wsNavigator.get_Range("B3", "D3").Interior.Color = ColorTranslator.ToOle(Color.FromArgb(254, 212, 3));

            // Only null is checked; an empty list writes just the header row.
            if (lstEntityDetails != null)
            {
                int i = 4;
                // i is the row cursor shared across categories, while iCtr restarts at 1 for each
                // category. For two categories with two and one entities, row 4 is the first
                // heading, rows 5 and 6 hold entities 1 and 2, row 7 is the second heading, row 8
                // holds entity 1, and i ends at 9.
                foreach (Category objPrim in lstEntityDetails)
                {
                    ((Excel.Range)wsNavigator.get_Range("B" + i, "D" + i)).Borders.LineStyle = Excel.XlLineStyle.xlContinuous;
                    ((Excel.Range)wsNavigator.get_Range("B" + i, "D" + i)).Font.Bold = true;
                    ((Excel.Range)wsNavigator.get_Range("C" + i, "C" + i)).Value2 = objPrim.CategoryName;
                    ((Excel.Range)wsNavigator.get_Range("C" + i, "C" + i)).HorizontalAlignment = Excel.XlHAlign.xlHAlignCenter;
                    ((Excel.Range)wsNavigator.get_Range("C" + i, "C" + i)).VerticalAlignment = Excel.XlVAlign.xlVAlignCenter;
                    i++;
                    // A category with no details produces only its heading row.
                    if (objPrim.lstCatDetails != null && objPrim.lstCatDetails.Count > 0)
                    {
                        int iCtr = 1;
                        foreach (CategoryDetails objCatDet in objPrim.lstCatDetails)
                        {

                            ((Excel.Range)wsNavigator.get_Range("B" + i, "D" + i)).Borders.LineStyle = Excel.XlLineStyle.xlContinuous;
                            ((Excel.Range)wsNavigator.get_Range("B" + i, "D" + i)).VerticalAlignment = Excel.XlVAlign.xlVAlignCenter;
                            ((Excel.Range)wsNavigator.get_Range("B" + i, "B" + i)).Value2 = iCtr.ToString();
                            ((Excel.Range)wsNavigator.get_Range("B" + i, "B" + i)).HorizontalAlignment = Excel.XlHAlign.xlHAlignCenter;
                            ((Excel.Range)wsNavigator.get_Range("C" + i, "C" + i)).Value2 = objCatDet.EntityName;
                            ((Excel.Range)wsNavigator.get_Range("C" + i, "C" + i)).HorizontalAlignment = Excel.XlHAlign.xlHAlignLeft;
                            ((Excel.Range)wsNavigator.get_Range("C" + i, "C" + i)).WrapText = true;
                            ((Excel.Range)wsNavigator.get_Range("D" + i, "D" + i)).Value2 = objCatDet.EntityCode;
                            ((Excel.Range)wsNavigator.get_Range("D" + i, "D" + i)).HorizontalAlignment = Excel.XlHAlign.xlHAlignCenter;

                            iCtr++;
                            i++;
                        }
                    }
                }
                wsNavigator.get_Range("B4", "D" + i).Font.Size = 12;
            }



            LockAllSheets(wsNavigator.Name);
            Protect();
            return true;
        }

        /// <summary>
        /// Reformat All the Tilte on any sheets
        /// </summary>
        public object ReformatTitleforSheet()
        {
            // Redraws the title banner and home button on every sheet in the GetSheetInfo map.
            // That map covers each form sheet with a named layout, plus Entity Details, Group
            // Details and Customer codes. Each sheet is unprotected and re-locked on its own, and
            // workbook protection is not touched. Any exception ends the loop and returns false,
            // leaving the sheets already processed as they are.
            try
            {
                Dictionary<string, string> dctSheetInformation = new Dictionary<string, string>();
                // Calling GetSheetInfo here also sets IsBRSereies to true, so a later
                // ReformatNavigator call will see true and build the Statements column.
                dctSheetInformation = GetSheetInfo();
                foreach (string strKey in dctSheetInformation.Keys)
                {
                    FormDetails objRetDet = null;
                    string strExcelShName = strKey;
                    string strHeaderText = strKey;
                    if (CommonData.lstFormDet != null && CommonData.lstFormDet.Count > 0)
                    {
                        // Uses the same title rule as the Navigator: FormName alone for the
                        // special sheets, code-hyphen-name for the rest, and the sheet name when
                        // no form matches.
                        objRetDet = CommonData.lstFormDet.Find(p => p.FormCode == strKey);

                        if (objRetDet != null)
                        {
                            if (strExcelShName == "Entity Details" || strExcelShName == "FilingInfo" || strExcelShName == "Group Details" || strExcelShName == "Customer codes")
                                strHeaderText = objRetDet.FormName;
                            else
                                strHeaderText = objRetDet.FormCode + "-" + objRetDet.FormName;
                        }
                    }
                    // Only this sheet is unprotected. If the map names a sheet that does not
                    // exist, this call throws and the method returns false.
                    UnlockAllSheets(strExcelShName);
                    Excel.Worksheet wsNavigator = CommonData._WORKBOOK.Sheets[strExcelShName] as Excel.Worksheet;
                    Excel.Range rangeTitle = null;
                    wsNavigator.Select(Type.Missing);
                    // Deleting the old pictures, the old title and rectangle-named shapes keeps
                    // repeat runs from stacking banners and buttons.
                    foreach (Excel.Shape shape in wsNavigator.Shapes)
                    {
                        string shapeName = shape.Name;
                        if (shapeName == "NavImg")
                        {
                            shape.Delete();
                        }
                        else if (shapeName == "BackImg")
                        {
                            shape.Delete();
                        }
                        else if (shapeName == "NextImg")
                        {
                            shape.Delete();
                        }
                        else if (shapeName == "Title")
                        {
                            shape.Delete();
                        }
                        else if (shapeName.ToLower().Contains("rectangle"))
                        {
                            shape.Delete();
                        }
                    }
                    // Clear All
                    wsNavigator.get_Range("E1", "K1").UnMerge();
                    wsNavigator.get_Range("E1", "K1").Clear();
                    rangeTitle = wsNavigator.get_Range("E1", "K1");
                    rangeTitle.EntireRow.RowHeight = 35;
                    rangeTitle.Interior.ColorIndex = 2;
                    rangeTitle.Font.Bold = true;
                    rangeTitle.Merge(true);

                    float shpWidth = 0;
                    string strTT = strHeaderText;
                    // The width grows with the header text: a 70-character title gives 70 * 9.4 *
                    // 72 / 96 = 493.5 points, above the 450 minimum.
                    shpWidth = (float)(strTT.Length * 9.4 * 72 / 96);
                    if (shpWidth < 450)
                    {
                        shpWidth = 450;
                    }
                    Excel.Shape shpTitle = wsNavigator.Shapes.AddShape(Microsoft.Office.Core.MsoAutoShapeType.msoShapeRectangle, 40, 0, shpWidth, 32);
                    shpTitle.Name = "Title";
                    shpTitle.TextFrame.Characters(Type.Missing, Type.Missing).Insert(strTT);
                    shpTitle.Placement = Excel.XlPlacement.xlFreeFloating;
                    shpTitle.TextFrame.Orientation = Microsoft.Office.Core.MsoTextOrientation.msoTextOrientationHorizontal;
                    shpTitle.TextFrame.VerticalAlignment = Excel.XlVAlign.xlVAlignCenter;
                    shpTitle.TextFrame.HorizontalAlignment = Excel.XlHAlign.xlHAlignCenter;
                    shpTitle.TextFrame.Characters(Type.Missing, Type.Missing).Font.ColorIndex = 2;
                    shpTitle.Line.Visible = Microsoft.Office.Core.MsoTriState.msoFalse;
                    shpTitle.Fill.ForeColor.SchemeColor = 1;
                    // Titles of 80 characters or more get 12-point text; shorter ones get 14-point
                    // text.
                    if (strTT.Length >= 80)
                    {
                        shpTitle.TextFrame.Characters(Type.Missing, Type.Missing).Font.Size = 12;
                    }
                    else
                    {
                        shpTitle.TextFrame.Characters(Type.Missing, Type.Missing).Font.Size = 14;
                    }
                    // Title Color
                    shpTitle.Fill.ForeColor.RGB = ColorTranslator.ToOle(Color.FromArgb(26, 32, 110));

                    // Write the Title text and hide the first columns
                    if (wsNavigator.Name != "Entity Details" && wsNavigator.Name != "Group Details" && wsNavigator.Name != "Customer codes")
                    {
                        // For form sheets, the title text is also written into the merged E1 cell
                        // with shrink-to-fit, and columns A to C are hidden below. The three
                        // lookup sheets keep every column visible because their data starts in
                        // column B.
                        wsNavigator.get_Range("E1", Type.Missing).Value2 = strTT;
                        wsNavigator.get_Range("E1", Type.Missing).Font.ColorIndex = 2;
                        wsNavigator.get_Range("E1", Type.Missing).Font.Bold = true;
                        wsNavigator.get_Range("E1", Type.Missing).ShrinkToFit = true;

                        wsNavigator.get_Range("A1", "C1").EntireColumn.Select();
                        wsNavigator.get_Range("A1", "C1").EntireColumn.Hidden = true;
                    }
                    Excel.Range rng1 = null;
                    // With columns A to C hidden on form sheets, D1 is the first visible cell, so
                    // the home picture is anchored there; lookup sheets use A1.
                    if (wsNavigator.Name != "Entity Details" && wsNavigator.Name != "Group Details" && wsNavigator.Name != "Customer codes")
                    {
                        rng1 = wsNavigator.get_Range("D1", Type.Missing);
                    }
                    else
                    {
                        rng1 = wsNavigator.get_Range("A1", Type.Missing);
                    }
                    double left = Convert.ToInt32(rng1.Left);
                    int top = 35;
                    int height = Convert.ToInt32(rng1.Height);
                    Excel.Shape shp = wsNavigator.Shapes.AddPicture(CommonData.FolderSettingsPath + @"\Images\home.png"
                        , Microsoft.Office.Core.MsoTriState.msoFalse, Microsoft.Office.Core.MsoTriState.msoTrue
                        , (float)left, 0, (float)top, (float)height);
                    shp.Select(Type.Missing);
                    shp.Name = "NavImg";
                    shp.Placement = Excel.XlPlacement.xlFreeFloating;

                    // The home picture links to Navigator!B6 by shape name, so the shape must be
                    // named NavImg before this call.
                    wsNavigator.Hyperlinks.Add(wsNavigator.Shapes.Item("NavImg"), "", "Navigator!B6", "", "");
                    // Only this sheet is re-protected; workbook-level protection is left as it
                    // was.
                    LockAllSheets(strExcelShName);
                }
            }
            catch (Exception ex)
            {
                // The exception is swallowed and reported only as a false result.
                return false;
            }
            return true;
        }

        /// <summary>
        /// Builds a map from sheet name to a row number stored as a string. Sheets on the locked
        /// list and Introduction are skipped. Group Details maps to 3 and Customer codes to 4
        /// without reading layouts. Any other sheet is added only when it has a layout with a
        /// non-null LayoutName, using that layout's StartRow. Entity Details is always added last,
        /// mapped to 2.
        /// </summary>
        public Dictionary<string, string> GetSheetInfo()
        {
            try
            {
                // <SheetName, SheetCompleteness>
                Dictionary<string, string> dctSheetInformation = new Dictionary<string, string>();
                // Set before the loop; the assignment inside the loop sets the same value again,
                // so any completed call leaves the flag true for ReformatNavigator.
                IsBRSereies = true;
                LayoutEditorBL layoutEd = new LayoutEditorBL();
                foreach (Excel.Worksheet wsOne in CommonData._WORKBOOK.Sheets)
                {
                    // ignore the lock sheets 
                    if (CommonData._LOCKEDSHEETNAMES.Contains(wsOne.Name.ToUpper()))
                        continue;

                    if ("Introduction" == wsOne.Name)
                        continue;
                    if ("Group Details" == wsOne.Name)
                    {
                        dctSheetInformation.Add("Group Details", "3");
                        continue;
                    }
                    if ("Customer codes" == wsOne.Name)
                    {
                        dctSheetInformation.Add("Customer codes", "4");
                        continue;
                    }

                    string sheetName = wsOne.Name;

                    // The first layout with a name decides the row, and the break stops after it,
                    // so a sheet with several layouts maps to its first named one. A sheet with no
                    // named layout gets no entry, and therefore no Navigator link and no redrawn
                    // title.
                    List<LayoutDetails> layouts = layoutEd.GetLayoutDetailsFromSheet(wsOne.Name, true);
                    foreach (LayoutDetails layout in layouts)
                    {
                        if (layout.LayoutName == null)
                            continue;

                        IsBRSereies = true;
                        dctSheetInformation.Add(wsOne.Name, layout.StartRow.ToString());
                        break;
                    }
                }
                // Added after the loop whether or not a sheet by that name was seen; the value 2
                // matches the D2 jump the Navigator uses for general sheets.
                dctSheetInformation.Add("Entity Details", "2");
                
                return dctSheetInformation;
            }
            catch (System.Exception ex)
            {

                // throw; rethrows with the original stack trace, so this catch adds no handling.
                throw;
            }
        }

        #endregion

        #region Additional Methods

        /// <summary>
        /// Formate the Sheet
        /// </summary>
        public void FormatTableHeader()
        {
            // Colours and bolds the header regions of each named layout on every form sheet,
            // working from the placeholders each layout reports. Locked-list sheets, Introduction
            // and the three lookup sheets are skipped; FilingInfo is processed. Each sheet is
            // unprotected first and re-locked after all its layouts are done. A count of left-side
            // placeholders found along the way decides how far left of the table the column
            // headers start.
            try
            {
                LayoutEditorBL layoutEd = new LayoutEditorBL();
                foreach (Excel.Worksheet wsOne in CommonData._WORKBOOK.Sheets)
                {
                    // ignore the lock sheets 
                    if (CommonData._LOCKEDSHEETNAMES.Contains(wsOne.Name.ToUpper()))
                        continue;

                    if (("Introduction" == wsOne.Name) || ("Entity Details" == wsOne.Name) || ("Group Details" == wsOne.Name) || ("Customer codes" == wsOne.Name))
                        continue;

                    UnlockAllSheets(wsOne.Name);
                    List<LayoutDetails> layouts = layoutEd.GetLayoutDetailsFromSheet(wsOne.Name, true);
                    foreach (LayoutDetails layout in layouts)
                    {
                        // Layouts without a name are ignored, as in GetSheetInfo.
                        if (layout.LayoutName == null)
                            continue;

                        Placeholder objPlc = null;
                        // Top #CustPlc# regions get the header fill and bold text. Each address is
                        // built by joining StartCol with StartRow and EndCol with EndRow, for
                        // example C with 5 and F with 6 giving C5:F6.
                        List<Placeholder> lstPlc = layout.GetPlaceholderInRegion("#CustPlc#", PlaceholderType.Top);
                        if (lstPlc != null && lstPlc.Count > 0)
                        {
                            foreach (Placeholder plc in lstPlc)
                            {
                                Placeholder topPlc = plc;
                                Excel.Range customHeader = wsOne.get_Range(topPlc.StartCol + topPlc.StartRow, topPlc.EndCol + topPlc.EndRow);
                                customHeader.Interior.Color = ColorTranslator.ToOle(Color.FromArgb(254, 212, 3));
                                customHeader.Font.Bold = true;
                            }
                        }
                        // Counts the placeholders on the left of the table: one per left
                        // #CustPlc#, one per #TYPDIM# when top custom placeholders exist, and one
                        // per #DYNDOM#. The total is how many columns the table header is moved to
                        // the left further down.
                        int uniqueValidationDiscounter = 0;
                        List<Placeholder> lstPlcLeft = null;
                        lstPlcLeft = layout.GetPlaceholderInRegion("#CustPlc#", PlaceholderType.Left);
                        if (lstPlcLeft != null && lstPlcLeft.Count > 0)
                        {
                            foreach (Placeholder plc in lstPlcLeft)
                            {
                                Placeholder leftPlc = plc;
                                Excel.Range customHeader = wsOne.get_Range(leftPlc.StartCol + leftPlc.StartRow, leftPlc.EndCol + leftPlc.EndRow);
                                customHeader.Interior.ColorIndex = 2;
                                // objPlc ends as the last left placeholder in the list, and its
                                // columns are used for the band coloured below.
                                objPlc = leftPlc;
                                uniqueValidationDiscounter++;
                            }
                        }

                        // Set the Table Header Color
                        if (objPlc != null && lstPlc != null && lstPlc.Count > 0)
                        {
                            int iStartTblRow = lstPlc[0].StartRow;
                            int iEndTblRow = lstPlc[lstPlc.Count - 1].EndRow;
                            Excel.Range customHeader = wsOne.get_Range(String.Concat(objPlc.StartCol, iStartTblRow), String.Concat(objPlc.EndCol, iEndTblRow));
                            customHeader.Interior.ColorIndex = 2;
                            customHeader.Font.Bold = true;
                        }

                        List<Placeholder> lstPlcTypDim = layout.GetPlaceholderInRegion("#TYPDIM#", PlaceholderType.Left);
                        // #TYPDIM# columns are coloured and counted only when top custom
                        // placeholders exist, because their row span comes from those
                        // placeholders.
                        if (lstPlcTypDim != null && lstPlcTypDim.Count > 0 && lstPlc != null && lstPlc.Count > 0)
                        {
                            foreach (Placeholder plc in lstPlcTypDim)
                            {
                                Placeholder leftPlc = plc;
                                int iStartTblRow = lstPlc[0].StartRow;
                                int iEndTblRow = lstPlc[lstPlc.Count - 1].EndRow;
                                Excel.Range customHeader = wsOne.get_Range(String.Concat(leftPlc.StartCol, iStartTblRow), String.Concat(leftPlc.EndCol, iEndTblRow));
                                // m is 0 only when reading MergeArea throws. In that case each top
                                // placeholder's row span is coloured separately instead of as one
                                // block.
                                int m = 0;
                                try
                                {
                                    m = customHeader.MergeArea.Rows.Count;
                                }
                                catch
                                {
                                }
                                if (m == 0)
                                {
                                    foreach (Placeholder plcDefStLft in lstPlc)
                                    {
                                        customHeader = wsOne.get_Range(String.Concat(leftPlc.StartCol, plcDefStLft.StartRow), String.Concat(leftPlc.EndCol, plcDefStLft.EndRow));
                                        customHeader.Interior.Color = ColorTranslator.ToOle(Color.FromArgb(254, 212, 3));
                                        customHeader.Font.Bold = true;
                                    }
                                }
                                else
                                {
                                    // Otherwise the whole span is unmerged, filled and bolded,
                                    // then merged back into one cell; Missing leaves Merge's
                                    // Across argument at its default.
                                    customHeader.UnMerge();
                                    customHeader.Interior.Color = ColorTranslator.ToOle(Color.FromArgb(254, 212, 3));
                                    customHeader.Font.Bold = true;
                                    customHeader.Merge(System.Reflection.Missing.Value);
                                }
                                uniqueValidationDiscounter++;
                            }
                        }
                        // #DYNDOM# placeholders are only counted, not coloured.
                        List<Placeholder> lstPlcTypDyn = layout.GetPlaceholderInRegion("#DYNDOM#", PlaceholderType.Left);
                        if (lstPlcTypDyn != null && lstPlcTypDyn.Count > 0)
                        {
                            foreach (Placeholder plc in lstPlcTypDyn)
                            {
                                Placeholder leftPlc = plc;
                                uniqueValidationDiscounter++;
                            }
                        }

                        // Each #TblHeadPlc# row is coloured from a start column left of the table
                        // through the placeholder's EndCol. The start column is
                        // ExtensionMethods.Asc of the table's StartCol minus the counter, turned
                        // back into a column by Chr, so three counted placeholders start the band
                        // three columns left of the table. The band is unmerged, formatted, merged
                        // into one cell and marked Locked.
                        List<Placeholder> lstPlcTblHeadPlc = layout.GetPlaceholderInRegion("#TblHeadPlc#", PlaceholderType.Top);
                        if (lstPlcTblHeadPlc != null && lstPlcTblHeadPlc.Count > 0)
                        {
                            foreach (Placeholder plc in lstPlcTblHeadPlc)
                            {
                                Placeholder topPlc = plc;

                                string colName = ExtensionMethods.Chr(ExtensionMethods.Asc(layout.TablePlaceholder.StartCol) - uniqueValidationDiscounter);

                                Excel.Range customHeader = wsOne.get_Range(String.Concat(colName, topPlc.StartRow), String.Concat(topPlc.EndCol, topPlc.EndRow));
                                customHeader.UnMerge();
                                customHeader.Interior.Color = ColorTranslator.ToOle(Color.FromArgb(254, 212, 3));
                                customHeader.Font.Bold = true;
                                customHeader.Merge(System.Reflection.Missing.Value);
                                // Locked takes effect only once LockAllSheets protects the sheet,
                                // which happens after all of its layouts are processed.
                                customHeader.Locked = true;
                            }
                        }
                    }
                    LockAllSheets(wsOne.Name);
                }
            }
            catch (Exception)
            {
                // Rethrows unchanged; the sheet that failed keeps whatever protection state it had
                // reached.
                throw;
            }
        }

        /// <summary>
        /// This function is used to set width for columns on all the sheets of workbook
        /// by default column width is set to 20
        /// </summary>
        public void SetColumnWitdh()
        {
            // Sets every column spanned by each layout's table placeholder to width 20 on each
            // active form sheet. All worksheets are unprotected first and re-protected at the end
            // through a separate Startup instance, which behaves like this one because no instance
            // state is used. Sheets on the locked list, Introduction, the lookup sheets, and
            // sheets whose details are null or inactive are skipped.
            try
            {
                Startup stp = new Startup();
                stp.UnlockAllSheets("");
                SheetEditorBL sheetEd = new SheetEditorBL();
                foreach (Excel.Worksheet wsSheet in CommonData._WORKBOOK.Worksheets)
                {
                    // ignore the lock sheets 
                    if (CommonData._LOCKEDSHEETNAMES.Contains(wsSheet.Name.ToUpper()))
                        continue;
                    
                    if (("Introduction" == wsSheet.Name) || ("Entity Details" == wsSheet.Name) || ("Group Details" == wsSheet.Name) || ("Customer codes" == wsSheet.Name))
                        continue;

                    // GetSheetDetails with true, true supplies the IsActive flag and the layouts;
                    // a null result is treated like an inactive sheet.
                    SheetDetails sheet = sheetEd.GetSheetDetails(wsSheet.Name, true, true);
                    if (sheet == null || !sheet.IsActive)
                    {
                        continue;
                    }
                    if (sheet.Layouts != null)
                    {
                        for (int iLayoutCtr = 0; iLayoutCtr < sheet.Layouts.Count; iLayoutCtr++)
                        {
                            LayoutDetails layout = sheet.Layouts[iLayoutCtr];
                            // The nested loop visits every cell of the table, but only the cell's
                            // column matters, so every column from StartCol to EndCol ends at
                            // width 20. For a table from C5 to F20, columns C, D, E and F end at
                            // 20.
                            for (int iRws = layout.TablePlaceholder.StartRow; iRws <= layout.TablePlaceholder.EndRow; iRws++)
                            {
                                for (int iCols = ExtensionMethods.Asc(layout.TablePlaceholder.StartCol); iCols <= ExtensionMethods.Asc(layout.TablePlaceholder.EndCol); iCols++)
                                {
                                    Excel.Range rngOne = wsSheet.get_Range(ExtensionMethods.Chr(iCols) + iRws, Type.Missing);
                                    string strCellReference = rngOne.Value2.ToNullString();
                                    try
                                    {
                                        // A failure to set one column's width is ignored, so the
                                        // loop moves on to the next cell.
                                        rngOne.EntireColumn.ColumnWidth = 20;
                                    }
                                    catch
                                    {
                                    }
                                }
                            }
                        }
                    }
                }
                // Re-protects every worksheet except those on the locked list; workbook protection
                // is not changed here.
                stp.LockAllSheets("");
            }
            catch (System.Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Locks the dynamic and typed domain cells and the non-editable cells of each table
        /// </summary>
        public void LockDynamicanTypedDomainCell()
        {
            // Sets the Locked flag on table cells so that, once LockAllSheets protects the sheet
            // and only unlocked cells can be selected, users can edit only the entry cells.
            // Locked-list sheets, Introduction, the three lookup sheets and FilingInfo are
            // skipped. Each remaining sheet is unprotected, updated layout by layout, and
            // re-protected. Cells that match none of the rules keep the Locked value they already
            // had.
            try
            {
                LayoutEditorBL layoutEd = new LayoutEditorBL();

                foreach (Excel.Worksheet wsOne in CommonData._WORKBOOK.Sheets)
                {
                    // ignore the lock sheets
                    if (CommonData._LOCKEDSHEETNAMES.Contains(wsOne.Name.ToUpper()))
                        continue;

                    if ("Introduction" == wsOne.Name || "Entity Details" == wsOne.Name || "Group Details" == wsOne.Name || "Customer codes" == wsOne.Name)
                        continue;
                    if ("FilingInfo" == wsOne.Name)
                        continue;
                    // A separate variable is needed because the CheckPrimaryElement helpers take
                    // the sheet by ref, and a foreach iteration variable cannot be passed by ref.
                    Excel.Worksheet wsCurrent = wsOne;
                    string sheetName = wsOne.Name;
                    UnlockAllSheets(sheetName);
                    List<LayoutDetails> layouts = layoutEd.GetLayoutDetailsFromSheet(wsOne.Name, true);
                    if (layouts != null && layouts.Count > 0)
                    {
                        foreach (LayoutDetails layout in layouts)
                        {
                            if (layout.LayoutName == null) continue;
                            LayoutDetails currentLayout = layout;
                            // lock the dynamic and typed domain cell
                            List<Placeholder> tDimPlc = layout.GetPlaceholderInRegion("#TYPDIM#", PlaceholderType.Left);
                            // For each left #TYPDIM# placeholder, each table row's slice is locked
                            // when it holds a value and unlocked when it is empty, so only blank
                            // typed-dimension cells stay editable. The value is read through
                            // ToNullString and tested with IsNullOrEmpty.
                            if (tDimPlc != null && tDimPlc.Count > 0)
                            {
                                foreach (Placeholder plc in tDimPlc)
                                {
                                    Placeholder tDimPlc1 = plc;
                                    for (int i = layout.TablePlaceholder.StartRow; i <= layout.TablePlaceholder.EndRow; i++)
                                    {
                                        Excel.Range rng1 = wsOne.get_Range(String.Concat(tDimPlc1.StartCol, i), String.Concat(tDimPlc1.EndCol, i));
                                        string strCellReference = rng1.Value2.ToNullString();
                                        if (!string.IsNullOrEmpty(strCellReference))
                                        {
                                            rng1.Locked = true;
                                        }
                                        else
                                        {
                                            rng1.Locked = false;
                                        }
                                    }
                                }
                            }
                            // Left #DYNDOM# columns are locked on every table row without checking
                            // their content.
                            List<Placeholder> dDimPlc = layout.GetPlaceholderInRegion("#DYNDOM#", PlaceholderType.Left);
                            if (dDimPlc != null && dDimPlc.Count > 0)
                            {
                                foreach (Placeholder plc in dDimPlc)
                                {
                                    Placeholder dDimPlc1 = plc;
                                    for (int i = layout.TablePlaceholder.StartRow; i <= layout.TablePlaceholder.EndRow; i++)
                                    {
                                        Excel.Range rng1 = wsOne.get_Range(String.Concat(dDimPlc1.StartCol, i), String.Concat(dDimPlc1.EndCol, i));
                                        rng1.Locked = true;
                                    }

                                }
                            }
                            // lock the typed dimension header
                            List<Placeholder> tDimHdrPlc = layout.GetPlaceholderInRegion("#TYPDIM#", PlaceholderType.Top);
                            // For each top #TYPDIM# placeholder, the cell in its StartRow is
                            // locked in every table column from StartCol to EndCol.
                            if (tDimHdrPlc != null && tDimHdrPlc.Count > 0)
                            {
                                foreach (Placeholder plc in tDimHdrPlc)
                                {
                                    Placeholder tDimHdrPlc1 = plc;
                                    for (int i = ExtensionMethods.Asc(layout.TablePlaceholder.StartCol); i <= ExtensionMethods.Asc(layout.TablePlaceholder.EndCol); i++)
                                    {
                                        string colName = ExtensionMethods.Chr(i);
                                        Excel.Range rng1 = wsOne.get_Range(String.Concat(colName, tDimHdrPlc1.StartRow), Type.Missing);
                                        rng1.Locked = true;
                                    }
                                }
                            }

                            // Every table cell is locked when it is a text block, carries a date
                            // comment, or holds a text dropdown, checked in that order; continue
                            // stops at the first match.
                            for (int i = layout.TablePlaceholder.StartRow; i <= layout.TablePlaceholder.EndRow; i++)
                            {
                                for (int j = ExtensionMethods.Asc(layout.TablePlaceholder.StartCol); j <= ExtensionMethods.Asc(layout.TablePlaceholder.EndCol); j++)
                                {
                                    string colName;
                                    colName = ExtensionMethods.Chr(j);
                                    Excel.Range rngOne = wsOne.get_Range(String.Concat(colName, i), Type.Missing);
                                    if (CheckPrimaryElement.IsCurrentCellTextBlock(colName, i, ref wsCurrent))
                                    {
                                        rngOne.Locked = true;
                                        continue;
                                    }
                                    // rngOne is passed by ref, so HasDateComment can replace the
                                    // local range reference before the Locked assignment on the
                                    // next line.
                                    if (CommentData.HasDateComment(ref rngOne))
                                    {
                                        rngOne.Locked = true;
                                        continue;
                                    }
                                    if (CheckPrimaryElement.IsCurrentCellTextDropDown(colName, i, ref wsCurrent))
                                    {
                                        rngOne.Locked = true;
                                        continue;
                                    }
                                }
                            }
                        }
                    }
                    // Protection is restored on each sheet right after its layouts are done. Any
                    // exception ends the whole pass in the catch below without being passed on to
                    // the caller.
                    LockAllSheets(sheetName);

                }

            }
            catch
            { // no need to handle
            }
        }

        #endregion
    }
}
