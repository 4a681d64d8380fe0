/*
 * Prepares an Excel workbook for filing work and keeps its navigator sheet and sheet protection in
 * order; all shared state lives in static CommonData and DataStructure fields and in three static
 * flags. SetFilingInfoList and SetTaxonomyPath fill the package name, language, import flag,
 * taxonomy path and table XML path from filing information, and InitialStartup then uses them.
 * InitialStartup records previous status flags for a saved template, or writes dates, scale, unit
 * and identifier into configured cells for a new one, then loads the taxonomy, builds the table
 * XML if it is absent and ends with DoPackageStartup, which loads the XML rule sets and the
 * actions pane. ReloadNavigatorSheet rebuilds a "Content Page" of group headings and sheet
 * hyperlinks from that table XML, carrying column C entries across the rebuild through
 * ReadNavigation and FillNavigation. It unlocks the page before writing and relocks it at the end.
 */
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using TaxonomyLoader;
using iFile.iFileCore.Utility;
using iFile.iFileCore.UI.Forms;
using iFile.iFileCore.UI.UserControls;
using iFile.iFileCore.Classes;
using iFile.iFileCustom.Utility;
using iFile.iFileCustom.UI.Forms;
using iFile.iFileCustom.Classes;
using FilingInformation;
using iFile.iFileCustom.UI.UserControls;
using Excel = Microsoft.Office.Interop.Excel;
using ApplicationLog = iFile.iFileCustom.Utility.ApplicationLog;

namespace iFile.iFileCore.Classes
{
    using iFileCore = iFile.iFileCore.Classes;
    /// <summary>
    /// Instance methods keep no fields of their own; everything they read or write sits in
    /// CommonData, DataStructure and the static flags below, so a new Startup can be created
    /// wherever one is needed.
    /// </summary>
    class Startup
    {
        /// <summary>
        /// Gate for CancelStartup: the offer to close the workbook is made only while this is true.
        /// </summary>
        public static bool IsFirst = false;
        /// <summary>
        /// Set to true just before CancelStartup marks the workbook saved and closes it; nothing in
        /// this class sets it back to false.
        /// </summary>
        public static bool ToExit = false;
        public static bool IssAppRun = false;
       
        #region " -- Navigator --"

        /// <summary>
        /// Rebuilds the Content Page navigator. Column C values are read first, columns B to H are
        /// cleared, and column B is rewritten: a "More Options" link at B3, then one heading per
        /// group from row 5 with a link row under it for each visible sheet of that group. The
        /// saved C values are then written back and the page is relocked. The method does nothing
        /// when the table XML file does not exist, so it depends on InitialStartup having generated
        /// it.
        /// </summary>
        public void ReloadNavigatorSheet()
        {
            Excel.Worksheet navWs = null;
            // An early return here leaves the workbook untouched, with no Content Page created and
            // no message shown.
            if (!File.Exists(DataStructure.TableXMLFilePath))
            {
                return;
            }
            // The table XML is the only source of groups, sheet names, link names and titles used
            // below.
            TableXml tableXML = TableXml.GetTableXml(DataStructure.TableXMLFilePath);
            List<TableXmlSheet> tableXMLSheets = UtilSheetXml.GetTableXmlSheets(tableXML);
            // Distinct keeps the first-seen order, so sheets grouped A, B, A give the headings [A,
            // B] in that order on the page.
            List<String> groups = tableXMLSheets.Select(l => l.Group).Distinct().ToList();
            // This list stays empty when the page has to be created, so a brand-new page has
            // nothing to restore into column C.
            List<BackupInformation> list_infos = new List<BackupInformation>();
            GenerateFormat gf = new GenerateFormat();

            const string CONTENT_PAGE = "Content Page";
            bool isNewContentPage = false;
            try
            {
                // The worksheet indexer throws when no sheet has this name, which sends control to
                // the catch block that creates the page.
                navWs = iFileCore.CommonData._WORKBOOK.Worksheets[CONTENT_PAGE] as Excel.Worksheet;
                // Runs before the rows are cleared further down, so the user's column C entries
                // are captured while they still exist.
                list_infos = ReadNavigation(groups);
                // This flag is set only on the path where the Content Page already existed. It
                // later decides whether InsertSheetTitle runs.
                isNewContentPage = true;
            }
            catch
            {
                // Add Content Page sheet at 1st of the sheets.
                Excel.Worksheet tmStartupSheet = iFileCore.CommonData._WORKBOOK.Sheets[iFileCore.CommonData._PROJECTCONFIG.StartupSheet] as Excel.Worksheet;
                // Sheets.Add takes (Before, After, Count, Type); here one worksheet is inserted
                // directly after the project's startup sheet.
                navWs = iFileCore.CommonData._WORKBOOK.Sheets.Add(Type.Missing, tmStartupSheet, 1, Excel.XlSheetType.xlWorksheet) as Excel.Worksheet;
                navWs.Name = "Content Page";

                // Rows 1 and 2 are sized to hold the header image and the banner. Row 1 is set to
                // 63 again after this block on every run.
                Excel.Range rangeA1 = navWs.Range["A1", Type.Missing];
                rangeA1.EntireRow.RowHeight = 60;
                Excel.Range rangeA2 = navWs.Range["A2", Type.Missing];
                rangeA2.EntireRow.RowHeight = 30;

                // Adding Header Image
                Excel.Shape shape = null;
                // AddPicture takes the file, link and save flags, then left 20, top 2, width 141
                // and height 58 in points. The image path is relative to the iFile folder.
                shape = navWs.Shapes.AddPicture(iFileCore.CommonData.iFileFolder + @"\Images\Templateheader.png", MsoTriState.msoTrue, MsoTriState.msoCTrue, 20, 2, 141, 58);
                shape.Name = "tmpHeader";
                shape.ZOrder(MsoZOrderCmd.msoSendToBack);
                // Free floating keeps the image from stretching or moving when the row heights and
                // column widths below are changed.
                shape.Placement = XlPlacement.xlFreeFloating;
                // extend header across the top row
                ((Excel.Worksheet)navWs).Range["A2", "DZ2"].Interior.Color = GenerateFormat.BlueHeaderColor;
                ((Excel.Worksheet)navWs).Range["A2", Type.Missing].EntireRow.RowHeight = 25;
                // style Content Page header text
                ((Excel.Worksheet)navWs).Range["B2", Type.Missing].Font.ColorIndex = 2;
                ((Excel.Worksheet)navWs).Range["B2", Type.Missing].Font.Size = 12;
                ((Excel.Worksheet)navWs).Range["D2", Type.Missing].Font.Name = "Verdana";
                ((Excel.Worksheet)navWs).Range["B2", Type.Missing].VerticalAlignment = XlVAlign.xlVAlignCenter;
                ((Excel.Worksheet)navWs).Range["B2", Type.Missing].WrapText = false;

                // Failures in the freeze step are only logged, so a new page is still finished
                // when the window cannot be frozen.
                try
                {
                    //为顶部 标题固定行，固定第3行
                    iFileCore.CommonData._WORKBOOK.Application.ActiveWindow.FreezePanes = false;
                    // Excel freezes the rows above the active cell. Activating row 3 therefore
                    // keeps rows 1 and 2 fixed while scrolling, and row 1 is selected afterwards
                    // to move the cursor back up.
                    Excel.Range rangeA3 = navWs.Range["A3", Type.Missing];
                    rangeA3.EntireRow.Activate();                   
                    iFileCore.CommonData._WORKBOOK.Application.ActiveWindow.FreezePanes = true;
                    Excel.Range rangeTop = navWs.Range["A1", Type.Missing];
                    rangeTop.EntireRow.Select();
                }
                catch (Exception ex)
                {
                    ApplicationLog.WriteLog(ex);
                }
            }
            // Showing and selecting the page makes its window the active one, so the gridline
            // setting that follows applies to this sheet.
            navWs.Visible = XlSheetVisibility.xlSheetVisible;
            navWs.Select(Type.Missing);
            iFileCore.CommonData._WORKBOOK.Application.ActiveWindow.DisplayGridlines = false;
            
            // Unlock all sheets
            UnlockAllSheets(navWs.Name);
            CommonData._UnlockOnClickGroupNavigation = false;//控制切换到 content page 不自动锁定

            ((Excel.Worksheet)navWs).Range["A1", Type.Missing].EntireRow.RowHeight = 63;

            // The counter starts at 3 for the options link and is moved to 5 after that link, so
            // the first group heading lands on row 5.
            int ilinks = 3;     // navigator row count
            // clear old navigator data
            ((Excel.Worksheet)navWs).Range["B5", "B100"].Rows.Clear();
            ((Excel.Worksheet)navWs).Range["C5", "H100"].Rows.Clear();
            navWs.Hyperlinks.Delete();

            ((Excel.Worksheet)navWs).Range["B5", Type.Missing].EntireColumn.ColumnWidth = 80;
            ((Excel.Worksheet)navWs).Range["B2", Type.Missing].Value2 = LngLbl.Get("Content Page", (CommonData._ToolLanguage));
            ((Excel.Worksheet)navWs).Range["A2", Type.Missing].EntireColumn.ColumnWidth = 3;
            // The label is translated only for the "ms" tool language; every other language shows
            // the English text.
            string optMoreOps = "More Options (Document Actions)";
            if (CommonData._ToolLanguage == "ms") { optMoreOps = LngLbl.Get(optMoreOps, CommonData._ToolLanguage); }
            ((Excel.Worksheet)navWs).Range["B3", Type.Missing].Value2 = optMoreOps;
            ((Excel.Worksheet)navWs).Range["B3", Type.Missing].Interior.ColorIndex = ExcelColor2003.White;
            ((Excel.Worksheet)navWs).Range["B3", Type.Missing].Select();

            iFileCore.CommonData._WORKBOOK.Application.ActiveWindow.DisplayGridlines = false;
            // Hyperlinks.Add anchors to the current selection, which is why B3 is selected first.
            // Its address and sub-address are empty, so this link carries only a screen tip and
            // its text.
            navWs.Hyperlinks.Add((iFileCore.CommonData._WORKBOOK.Application.Selection as Excel.Range), "", "", LngLbl.Get("Click Here for more options", iFileCore.CommonData._ToolLanguage), optMoreOps);
            ilinks = ilinks + 2;

            // Each group takes one heading row, then one row per visible iFile sheet, then a blank
            // row. For example, a group with two visible sheets starting at row 5 has its heading
            // on 5, links on 6 and 7, row 8 blank, and the next heading on 9.
            foreach (string sGroup in groups)
            {
                // add groups                
                ((Excel.Worksheet)navWs).Range["B" + ilinks, Type.Missing].Select();
                // The heading cell is held and reselected after formatting so that the selection,
                // which later calls use as a hyperlink anchor, stays on this row.
                Excel.Range holdRange = navWs.Range["B" + ilinks, Type.Missing];

                #region "Add Sheets to the Content Page"
                
                // Under "ms" the heading shows the translated group name, while the grouping
                // itself still compares against the untranslated name.
                string sBSGroup = sGroup;
                if (iFileCore.CommonData._ToolLanguage == "ms")
                {
                    sBSGroup = LngLbl.Get(sGroup, ("ms"));
                }
                ((Excel.Worksheet)navWs).Range["B" + ilinks, Type.Missing].Value2 = sBSGroup;
                ((Excel.Worksheet)navWs).Range["B" + ilinks, Type.Missing].Interior.Color = GenerateFormat.BlueHeaderColor;
                ((Excel.Worksheet)navWs).Range["B" + ilinks, Type.Missing].Font.ColorIndex = 2;

                //for dotted line
                ((Excel.Worksheet)navWs).Range["B" + ilinks, Type.Missing].Borders.LineStyle = XlLineStyle.xlDot;
                holdRange.Select();

                ((Excel.Worksheet)navWs).Range[("B" + ilinks), Type.Missing].Font.ColorIndex = 1;
                // The counter moves to the first row below the heading, where that group's sheet
                // links start.
                ilinks++;

                foreach (TableXmlSheet shTyp in tableXMLSheets)
                    if (shTyp.Group == sGroup)
                    {
                        // Only sheets that SheetEditorBL accepts as iFile sheets get a row; any
                        // other sheet listed in the table XML is passed over without using a row.
                        if (SheetEditorBL.IsiFileSheet(shTyp.SheetName))
                        {
                            Excel.Worksheet cWs = iFileCore.CommonData._WORKBOOK.Worksheets[shTyp.SheetName] as Excel.Worksheet;
                            // Hidden and very hidden sheets are skipped before any cell is
                            // written, so they leave no gap between the link rows.
                            if (cWs.Visible == XlSheetVisibility.xlSheetHidden || cWs.Visible == XlSheetVisibility.xlSheetVeryHidden) continue;
                            
                            #region "other color"
                            // holdRange is moved to the new link row and selected, because the
                            // hyperlink added for this sheet anchors to the selection rather than
                            // to an explicit range.
                            holdRange = navWs.Range["B" + ilinks, Type.Missing];
                            ((Excel.Worksheet)navWs).Range["B" + ilinks, Type.Missing].Value2 = shTyp.LinkName;
                            //add dotted line for sheet
                            ((Excel.Worksheet)navWs).Range["B" + ilinks, Type.Missing].Font.ColorIndex = 5;
                            ((Excel.Worksheet)navWs).Range["B" + ilinks, Type.Missing].Borders.LineStyle = XlLineStyle.xlDot;
                            ((Excel.Worksheet)navWs).Range["B" + ilinks, Type.Missing].Interior.ColorIndex = ExcelColor2003.White;
                            holdRange.Select();

                            // no underline for sheet links
                            ((Excel.Worksheet)navWs).Range["B" + ilinks, Type.Missing].Font.Underline = XlUnderlineStyle.xlUnderlineStyleNone;
                            // The counter advances before the hyperlink is added, but the anchor
                            // is the selection made just above, so the link still lands on the row
                            // just written.
                            ilinks = ilinks + 1;
                            #endregion

                            // --- Part -> 2 
                            string sDispTitle = shTyp.SheetTitle.Substring(shTyp.SheetTitle.IndexOf("]") + 1);
                            // The display title is the sheet title after its first ']', so "[A1]
                            // Title" shows " Title"; when there is no ']' IndexOf returns -1 and
                            // the whole title is kept. Under "ms" the title is replaced by the
                            // ArLabel of the label entry whose EngLabel matches the full title,
                            // trimmed the same way, when such an entry exists.
                            if (iFileCore.CommonData._ToolLanguage == "ms")
                            {
                                if (iFileCore.CommonData._LABELDESC != null && iFileCore.CommonData._LABELDESC.Count > 0)
                                {
                                    LabelDescripttion nl = iFileCore.CommonData._LABELDESC.Find(p => p.EngLabel == shTyp.SheetTitle);
                                    if (nl != null)
                                    {
                                        sDispTitle = nl.ArLabel.Substring(nl.ArLabel.IndexOf("]") + 1);
                                    }
                                }

                            }
                            // --- Part -> 3 

                            Excel.Hyperlink shl = navWs.Hyperlinks.Add((iFileCore.CommonData._WORKBOOK.Application.Selection as Excel.Range), "", "'" + shTyp.SheetName.Replace("'", "''") + "'!A2", "", sDispTitle) as Excel.Hyperlink;

                            // keep hyperlink in normal style
                            holdRange.Font.Underline = XlUnderlineStyle.xlUnderlineStyleNone;
                        }                        
                    }
                // Leaves one blank row after each group. ReadNavigation and FillNavigation stop
                // only after two empty rows in a row, so this single gap does not end their scans.
                ilinks = ilinks + 1;
                #endregion
            }

            //Restore Content Page grouped By Columns
            if(navWs.UsedRange.Columns.Count > 0)
                FillNavigation(navWs, list_infos, groups);
            
            //Fix row height
            ((Excel.Worksheet)navWs).Range["B6", "E100"].EntireRow.RowHeight = 15;
            ((Excel.Worksheet)navWs).Range["B6", "I6"].EntireColumn.ColumnWidth = 2;
            ((Excel.Worksheet)navWs).Range["B6", "I6"].EntireColumn.AutoFit();

            #region "ADD Heading"
            // Row 4 holds a centred heading built from the form version that matches the report
            // name and taxonomy version stored in filing information. The row-height tweaks that
            // follow undo part of the blanket 15-point setting applied to rows 6 to 100 just
            // above.
            Excel.Range rngB4 = navWs.Range["B4", Type.Missing];
            //centre align the cell of Row 4
            rngB4.HorizontalAlignment = XlHAlign.xlHAlignCenter;
            rngB4.VerticalAlignment = XlVAlign.xlVAlignCenter;

            string nofRprt = FilingInformationElementData.GetValue(FilingInfoConstant.ReportNameElement);
            string ReportVersion = FilingInformationElementData.GetValue(FilingInfoConstant.TaxVersionElementId);
            // The version details are looked up by report name and taxonomy version together; a
            // missing match produces the fallback text below.
            FormVersiondetails Frmdetl = FormVersiondetails.GetFormVersionDetailsByVersion(nofRprt, ReportVersion);
            if (Frmdetl != null)
            {
                // The heading reads the form description, a dash, then the version number, for
                // example "Form X - 2".
                rngB4.Value2 = Frmdetl.formDesc + " - " + Frmdetl.Version_Number;
                rngB4.EntireRow.RowHeight = 40;
                rngB4.Font.Size = 16;
            }
            else
            {
                // This text goes in when no form version matches the pair read from filing
                // information.
                rngB4.Value2 = "No Valid Version found";
                rngB4.RowHeight = 15;
            }
            
            #endregion

            //fix fonts
            ((Excel.Worksheet)navWs).UsedRange.Font.Name = "Verdana";
            ((Excel.Worksheet)navWs).UsedRange.Font.Size = "10";

            // For each used column, the width is capped at 100, column B is forced up to exactly
            // 100, and rows 5 to 100 of that column are wrapped and auto-fitted so long titles
            // stay readable. For example, a width of 120 becomes 100, and column B, set to 80
            // earlier, becomes 100. The letter ExtensionMethods.Chr gives for the column number is
            // what is compared with "B".
            foreach (Excel.Range cell in navWs.UsedRange.Columns)
            {
                if (Convert.ToDouble(cell.ColumnWidth) > 100)
                    cell.ColumnWidth = 100;

                if (Convert.ToDouble(cell.ColumnWidth) < 100 && ExtensionMethods.Chr(cell.Column).ToString() == "B")
                    cell.ColumnWidth = 100;

                navWs.Range[ExtensionMethods.Chr(cell.Column).ToString() + "5", ExtensionMethods.Chr(cell.Column).ToString() + "100"].WrapText = true;
                navWs.Range[ExtensionMethods.Chr(cell.Column).ToString() + "5", ExtensionMethods.Chr(cell.Column).ToString() + "100"].EntireRow.AutoFit();
            }

            navWs.Select(Type.Missing);
            // Leaves B15 as the selected cell once the rebuild is done.
            navWs.Range["B15", Type.Missing].Select();

            // InsertSheetTitle runs only when the Content Page was found at the start, the case in
            // which isNewContentPage was set.
            if (isNewContentPage)
            {
                #region "COLOUR CODING OF THE SHEETS"

                GenerateFormat gcg = new GenerateFormat();
                gcg.InsertSheetTitle(navWs, null);

                #endregion
            }
            #region "Internat Language Setting"
            if (CommonData._ToolLanguage == "ms")
            {
                navWs.DisplayRightToLeft = false;
                //Set the horizontal alignment to left
                navWs.Range["A2", "H100"].HorizontalAlignment = XlHAlign.xlHAlignLeft;
            }
            else
            {
                navWs.DisplayRightToLeft = false;
                //Set the horizontal alignment to left
                navWs.Range["A2", "H100"].HorizontalAlignment = XlHAlign.xlHAlignLeft;
            }
            #endregion
            // Relocks the Content Page with the project settings, unless its upper-cased name is
            // in the locked-sheet list.
            LockAllSheets(navWs.Name);
        }

        /// <summary>
        /// Captures the user's column C entries before a rebuild. Column B is scanned from row 6,
        /// rows whose text exactly equals a group name are skipped, and every other non-empty row
        /// gives one pair of address (its B text) and value (its C text). The scan ends after two
        /// empty B cells in a row, or at row 99. For example, B6 "Title" with C6 "done", then B7
        /// and B8 empty, returns one pair and stops at row 8. The page must exist, because the
        /// indexer throws otherwise.
        /// </summary>
        public List<BackupInformation> ReadNavigation(List<string> groups)
        {
            Excel.Worksheet navWs = iFileCore.CommonData._WORKBOOK.Worksheets["Content Page"] as Excel.Worksheet;
            List<BackupInformation> list_infos = new List<BackupInformation>();
            int end_num = 0;
            bool isPart = false;
            // Scanning starts at row 6 because row 5 holds the first group heading in the rebuilt
            // layout.
            for (int i = 6; i < 100; i++)
            {
                isPart = false;
                var val = ((Excel.Worksheet)navWs).Range["B" + i, Type.Missing].Value2;
                if (val != null)
                {
                    // Any non-empty cell resets the run of blanks, so only two consecutive empty
                    // rows end the scan.
                    end_num = 0;
                    if (groups != null && groups.Count > 0)
                    {
                        foreach (string group in groups)
                        {
                            if (val.ToString() == group)
                            {
                                isPart = true;
                                break;
                            }
                        }
                    }
                    // Heading rows carry no column C value and are left out of the list.
                    if (isPart)
                        continue;

                    string text = val.ToString();
                    // When the B text is a key in MappedTitleParts, the mapped text is stored as
                    // the address instead of the text shown on the sheet.
                    if (CommonData.MappedTitleParts != null && CommonData.MappedTitleParts.Keys.Count > 0)
                    {
                        if (CommonData.MappedTitleParts.ContainsKey(text))
                        {
                            text = CommonData.MappedTitleParts[text];
                        }
                    }
                    BackupInformation info = new BackupInformation();
                    info.address = text;
                    Excel.Range temp = ((Excel.Worksheet)navWs).Range["C" + i, Type.Missing];
                    var val2 = temp.Value2;
                    info.value = Convert.ToString(val2);
                    // The list can hold repeated addresses when the same title appears on several
                    // rows.
                    list_infos.Add(info);

                    
                }
                else
                {
                    end_num++;
                }
                if (end_num > 1)
                    break;
            }
            return list_infos;
        }

        /// <summary>
        /// Writes the values captured by ReadNavigation back into column C of the rebuilt page. It
        /// uses the same row 6 to 99 scan, the same heading skip and the same two-blank stop, and
        /// it matches each row by its exact column B text. Every exception is swallowed, so a
        /// failure part-way leaves the rows after it unrestored and the rebuild goes on.
        /// </summary>
        public void FillNavigation(Excel.Worksheet navWs, List<BackupInformation> lretvalue, List<string> groups)
        {
            Startup iStartup = new Startup();

            try
            {
                int end_num = 0;
                // Rows are matched by text, not by position, so a value follows its title even
                // when the rows shift after sheets are hidden, shown or regrouped.
                for (int i = 6; i < 100; i++)
                {
                    var val = ((Excel.Worksheet)navWs).Range["B" + i, Type.Missing].Value2;
                    if (val != null)
                    {
                        end_num = 0;
                        // When groups is null or empty no row counts as a heading, and heading
                        // rows are looked up like any other row.
                        if (groups != null && groups.Count > 0)
                        {
                            bool Ispart = false;
                            foreach (string group in groups)
                            {
                                if (Convert.ToString(val) == group)
                                {
                                    Ispart  = true;
                                    break;
                                }
                            }
                            if (Ispart)
                                continue;
                        }

                        Excel.Range temp = ((Excel.Worksheet)navWs).Range["C" + i, Type.Missing];
                        // Find returns the first entry with this address, so every row with a
                        // repeated title gets the value stored for its first occurrence.
                        var val2 = lretvalue.Find(p => p.address == Convert.ToString(val));
                        if (val2 != null)
                        {
                            // A null value leaves the rebuilt C cell as it is, which after the
                            // clear means empty.
                            if (val2.value != null)
                            {
                                temp.Value2 = val2.value;
                            }
                        }

                    }
                    else
                    {
                        end_num++;
                    }
                    // Two empty B cells in a row end the restore, matching the rule in
                    // ReadNavigation.
                    if (end_num > 1)
                        break;
                }
            }
            catch { }
        }
        #endregion

        #region " -- Protect Sheet"

        /// <summary>
        /// Acts only when the given sheet is the startup sheet and IsFirst is set. It asks the
        /// user, and on Yes marks the workbook as saved and closes it. Setting Saved to true stops
        /// Excel from asking to save, so unsaved changes are dropped, and any error while closing
        /// is swallowed.
        /// </summary>
        public void CancelStartup(ref Excel.Worksheet ws)
        {            
            if (ws.Name != iFileCore.CommonData._PROJECTCONFIG.StartupSheet)
                return;

            if (IsFirst)
            {
                // Choosing No returns at once and leaves the workbook and both flags unchanged.
                DialogResult dr = MsgBox.Show("Are you sure you want to exit iFile?", MessageBoxIcon.Warning, MessageBoxButtons.YesNo);
                if (dr == DialogResult.No)
                {
                    return;
                }
                else
                {
                    try
                    {
                        ToExit = true;
                        iFileCore.CommonData._WORKBOOK.Saved = true;
                        iFileCore.CommonData._WORKBOOK.Close();
                    }
                    catch { }
                }
            }
        }

        /// <summary>
        /// Removes workbook-level protection, but only in Package project mode; in other modes this
        /// does nothing. The password is the project security code turned into plain text.
        /// </summary>
        public void UnProtect()
        {
            // unprotect workbook to make all fine
            if (iFileCore.CommonData._PROJECTCONFIG.ProjectMode == ProjectModeKeys.Package)
                iFileCore.CommonData._WORKBOOK.Unprotect(iFileCore.CommonData.SecureStringToString(iFileCore.CommonData._PROJECTCONFIG.SecurityCode));
        }
        /// <summary>
        /// Protect is called with (password, structure true, windows false), so in Package mode
        /// sheets cannot be added, removed or renamed, while the windows stay free to move.
        /// </summary>
        public void Protect()
        {
            if (iFileCore.CommonData._PROJECTCONFIG.ProjectMode == ProjectModeKeys.Package)
                iFileCore.CommonData._WORKBOOK.Protect(iFileCore.CommonData.SecureStringToString(iFileCore.CommonData._PROJECTCONFIG.SecurityCode), true, false);
        }
        #endregion
        
        #region " -- Lock Sheets --"
            
        /// <summary>
        /// Protects one named sheet, or every worksheet when no name is given, skipping any sheet
        /// whose upper-cased name is in _LOCKEDSHEETNAMES. Each target is unprotected first, so it
        /// is then protected afresh with these settings. Protect takes password, drawing objects,
        /// contents and scenarios all true, then leaves user-interface-only and cell formatting at
        /// their defaults and allows column and row formatting. Errors for a named sheet are
        /// swallowed; on the all-sheets path nothing is caught, so one failing sheet stops the loop
        /// and the exception reaches the caller.
        /// </summary>
        public static void LockAllSheets(string sheetName = "")
        {
            //Lock sheet
            if (sheetName != string.Empty)
            {
                UnlockAllSheets(sheetName);
                if (!iFileCore.CommonData._LOCKEDSHEETNAMES.Contains(sheetName.ToUpper()))
                {
                    try
                    {
                        Excel.Worksheet ws = iFileCore.CommonData._WORKBOOK.Sheets[sheetName] as Excel.Worksheet;
                        // No selection restriction lets users select locked cells on the protected
                        // sheet, which keeps navigation and copying possible.
                        ws.EnableSelection = XlEnableSelection.xlNoRestrictions;
                        ws.Protect(iFileCore.CommonData.SecureStringToString(iFileCore.CommonData._PROJECTCONFIG.SecurityCode), true, true, true, Type.Missing, Type.Missing, true, true, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                    }
                    catch { }
                }
            }
            else
            {
                // An empty name unprotects every worksheet before the protect loop runs.
                UnlockAllSheets("");
                foreach (Excel.Worksheet ws in iFileCore.CommonData._WORKBOOK.Worksheets)
                {
                    //protect all sheets
                    if (!iFileCore.CommonData._LOCKEDSHEETNAMES.Contains(ws.Name.ToUpper()))
                    {
                        ws.EnableSelection = XlEnableSelection.xlNoRestrictions;
                        ws.Protect(iFileCore.CommonData.SecureStringToString(iFileCore.CommonData._PROJECTCONFIG.SecurityCode), true, true, true, Type.Missing, Type.Missing, true, true, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                    }
                    
                }
            }
            
        }

        /// <summary>
        /// Unprotect
        /// </summary>        
        public static void UnlockAllSheets(string sheetName = "")
        {
            // With a name, only that sheet is unprotected and any error, such as a missing sheet
            // or a wrong code, is swallowed. With an empty name every worksheet is unprotected and
            // nothing is caught, so the first failure stops the loop and reaches the caller.
            if (sheetName != string.Empty)
            {
                try
                {
                    var ws = iFileCore.CommonData._WORKBOOK.Sheets[sheetName] as Excel.Worksheet;
                    ws.Unprotect(iFileCore.CommonData.SecureStringToString(iFileCore.CommonData._PROJECTCONFIG.SecurityCode));
                }
                catch { }
            }
            else
            {
                foreach (Excel.Worksheet ws in iFileCore.CommonData._WORKBOOK.Worksheets)
                {
                    //unprotect all sheets
                    ws.Unprotect(iFileCore.CommonData.SecureStringToString(iFileCore.CommonData._PROJECTCONFIG.SecurityCode));
                }
            }
        }
        #endregion

        #region " -- Label Loader --"
        
        /// <summary>
        /// Takes an object so it can be passed as the work callback of ProgressForm, which
        /// InitialStartup calls with the taxonomy path. The whole taxonomy is loaded from that
        /// path, using the downloads folder as its base, with no proxy and no background worker,
        /// and then copied with CopyDTSToDTS2. A null path throws at ToString. Every failure is
        /// logged and thrown again, so it reaches the progress form.
        /// </summary>
        public void LoadTaxonomyAtStart(object txPath)
        {
            try
            {
                string sBaseTaxonomy = FilingInformation.Constant.TaxonomyDownloads;

                TaxonomyLoading tm = new TaxonomyLoading(sBaseTaxonomy, (ProxySettings)null, (System.ComponentModel.BackgroundWorker)null);

                tm.LoadEntireTaxonomy(txPath.ToString(),true,true,false);

                tm.CopyDTSToDTS2();
            }
            catch (Exception ex)
            {
                ApplicationLog.WriteLog(ex);
                throw ex;
            }

        }
        /// <summary>
        /// Non-annexure projects load the startup XMLs and then the actions pane, in that order.
        /// Annexure projects skip both and show the standard toolbox only when
        /// SwitchValidationUserControl allows continuing. Either way the task pane ends up docked
        /// on the right.
        /// </summary>
        public void DoPackageStartup(bool IsFromSavedTemp)
        {
            if (!CommonData._PROJECTCONFIG.IsAnnexture)
            {
                LoadStartupXmls();
                LoadActionPane(IsFromSavedTemp);
            }
            else
            {
                // When this check returns false, the actions pane is left exactly as it was and
                // only the task pane position changes.
                if (SwitchValidationUserControl.ToContinueFromSwitchViewValidationWindow())
                {
                    StandardToolBox tmToolBox = new StandardToolBox(string.Empty);
                    iFileCore.CommonData._WORKBOOK.ActionsPane.Controls.Clear();
                    iFileCore.CommonData._WORKBOOK.ActionsPane.Controls.Add(tmToolBox);
                    tmToolBox.ExecuteCommand("XbrlToolBox");
                }
                iFileCore.CommonData._WORKBOOK.Application.CommandBars["Task Pane"].Position = MsoBarPosition.msoBarRight;
            }
        }
        /// <summary>
        /// For a fresh workbook the task pane width is set, where a failure is only logged, and
        /// then the pane is filled with a new SelectSheetCntrl whose Apply handler is run directly
        /// with null sender and event args. For a saved template the standard toolbox may be shown
        /// instead, and the saved presentation is reloaded through
        /// SelectSheetCntrl.LoadNewPresentation.
        /// </summary>
        private void LoadActionPane(bool IsFromSavedTemp)
        {
            if (!IsFromSavedTemp)
            {
                try
                {
                    iFileCore.CommonData._WORKBOOK.Application.CommandBars["Task Pane"].Width = StandardToolBox.TaskPaneWidth;

                }
                catch (Exception ex)
                {
                    ApplicationLog.WriteLog(ex);
                }

                // The pane is cleared before the control is added, so repeated calls never stack
                // several controls in it.
                iFileCore.CommonData._WORKBOOK.ActionsPane.Controls.Clear();
                SelectSheetCntrl selectSheetCntrl = new SelectSheetCntrl();
                iFileCore.CommonData._WORKBOOK.ActionsPane.Controls.Add(selectSheetCntrl);
                selectSheetCntrl.btnApply_Click(null, null);
            }
            else
            {
                if (SwitchValidationUserControl.ToContinueFromSwitchViewValidationWindow())
                {
                    StandardToolBox tmToolBox = new StandardToolBox(string.Empty);
                    iFileCore.CommonData._WORKBOOK.ActionsPane.Controls.Clear();
                    iFileCore.CommonData._WORKBOOK.ActionsPane.Controls.Add(tmToolBox);
                    tmToolBox.ExecuteCommand("XbrlToolBox");
                }
                SelectSheetCntrl.LoadNewPresentation();
            }
            iFileCore.CommonData._WORKBOOK.Application.CommandBars["Task Pane"].Position = MsoBarPosition.msoBarRight;
        }
        /// <summary>
        /// Loads the dropdown customisations in either case; when the given file exists, the tool
        /// language from filing information is passed to the launcher screen first. Annexure
        /// projects then read their template, dropdown and validation details by annexure name,
        /// while other projects add fixed section layout entries. Country and currency lists
        /// follow, and finally the FixedSheets app setting may replace ListFixSheets.
        /// </summary>
        public void LoadCommonStartupXmls(string fullName)
        {
            //check if filing info is available and special account details
            if (File.Exists(fullName))
            {
                //Here take the toollanguage from filing info
                string sToolLanguage = FilingInformationExec.GetValueForFilingInfoElement(FilingInfoConstant.ToolLanguageId);
                FilingInformation.LauncherScreen.ToolLanguage = sToolLanguage;
                CustomDropdown.ReadCustomDropdown(false);
                DynamicDropDownCustomization.GetDynamicDropdownCustomizationsFromXml(false);
            }
            else
            {
                CustomDropdown.ReadCustomDropdown(false);
                DynamicDropDownCustomization.GetDynamicDropdownCustomizationsFromXml(false);
            }
            if (CommonData._PROJECTCONFIG.IsAnnexture)
            {
                // These three readers take the annexure name from the project config, so it must
                // be set before this call.
                AnnextureTemplateDetails.ReadAnnextureTemplateDetails(CommonData._PROJECTCONFIG.AnnextureName);
                AnnextureDropdownItems.ReadAnnextureDropdownItem();

                validationAnnexture.ReadannextureValidationDetails(CommonData._PROJECTCONFIG.AnnextureName);
            }
            else
            {
                // section layout details
                CommonData.layoutFileName.Add(new Layout_FileDetails() { PackageName = "AR2", SheetName = "SectionD", LayoutName = "SectionD_Layout1", FileName = "PM" });
                // Each entry ties a package and sheet to a layout name and a file name. Entries
                // are added to layoutFileName rather than replacing it, so every call appends
                // these eleven entries again.
                CommonData.layoutFileName.Add(new Layout_FileDetails() { PackageName = "AR2", SheetName = "SectionD", LayoutName = "SectionD_Layout2", FileName = "SCM" });

                CommonData.layoutFileName.Add(new Layout_FileDetails() { PackageName = "AR1", SheetName = "SectionE_i", LayoutName = "SectionE_i_Layout1", FileName = "PM" });
                CommonData.layoutFileName.Add(new Layout_FileDetails() { PackageName = "AR1", SheetName = "SectionE_i", LayoutName = "SectionE_i_Layout3", FileName = "SCM" });
                CommonData.layoutFileName.Add(new Layout_FileDetails() { PackageName = "AR1", SheetName = "SectionE_i", LayoutName = "SectionE_i_Layout2", FileName = "TNOS" });
                CommonData.layoutFileName.Add(new Layout_FileDetails() { PackageName = "AR1", SheetName = "SectionE_ii", LayoutName = "SectionE_ii_Layout1", FileName = "PM" });
                CommonData.layoutFileName.Add(new Layout_FileDetails() { PackageName = "AR1", SheetName = "SectionE_ii", LayoutName = "SectionE_ii_Layout2", FileName = "SCM" });

                CommonData.layoutFileName.Add(new Layout_FileDetails() { PackageName = "AR3", SheetName = "SectionE_i", LayoutName = "SectionE_i_Layout1", FileName = "SMC" });
                CommonData.layoutFileName.Add(new Layout_FileDetails() { PackageName = "AR3", SheetName = "SectionE_i", LayoutName = "SectionE_i_Layout2", FileName = "SCSM" });
                CommonData.layoutFileName.Add(new Layout_FileDetails() { PackageName = "AR3", SheetName = "SectionE_ii", LayoutName = "SectionE_ii_Layout1", FileName = "SMC" });
                CommonData.layoutFileName.Add(new Layout_FileDetails() { PackageName = "AR3", SheetName = "SectionE_ii", LayoutName = "SectionE_ii_Layout2", FileName = "SCSM" });

            }
            CommonData.GetCountryElementList();
            CommonData.GetCurrencyElementList();

            // The FixedSheets format is a comma-separated list of "package:sheet~sheet" items. For
            // example, "PKG1:Cover~Notes,PKG2:Info" with package PKG2 gives ["Info"]. The first
            // item whose package matches wins, and empty names between tildes are dropped, so
            // "A~~B" gives A and B.
            string sFixedSheets = ConfigurationManager.AppSettings["FixedSheets"];
            if (!string.IsNullOrEmpty(sFixedSheets))
            {
                string newvalue = "";
                List<string> packageList = sFixedSheets.Split(',').ToList();
                foreach (string item in packageList)
                {
                    string[] Package_Values = item.Split(':').ToArray();
                    string packageType = Package_Values[0];
                    if (packageType == CommonData._PackageName)
                    {
                        newvalue = Package_Values[1];
                        break;
                    }
                }
                // When no item matches the current package, ListFixSheets is not cleared and keeps
                // whatever it already held.
                if (!string.IsNullOrEmpty(newvalue))
                {
                    CommonData.ListFixSheets.Clear();
                    List<string> sheetsList = newvalue.Split('~').ToList();
                    if (sheetsList != null && sheetsList.Count > 0)
                    {
                        foreach (var item in sheetsList)
                        {
                            if (!string.IsNullOrEmpty(item))
                            {
                                CommonData.ListFixSheets.Add(item);
                            }
                        }
                    }
                }

            }


        }
        /// <summary>
        /// Loads the rule, mapping, list and customisation XMLs of a non-annexure package into
        /// CommonData and the related static holders, one after another. The last step reads the
        /// nature of business from a cell of the startup sheet. Any exception is logged and thrown
        /// again, so the loaders after the failing one do not run and DoPackageStartup stops before
        /// the actions pane is loaded.
        /// </summary>
        private void LoadStartupXmls()
        {
            try
            {
                CommonUtil.LoadRules();// loading rules
                CommonData.GetMandatoryElementList();
                // Only the FS1965 package reads its own audit web-service map; every other package
                // reads the general one.
                if (CommonData._PackageName == "FS1965")
                {
                    AuditWebserviceMap.ReadAuditWebserviceMap1965();
                }
                else
                {
                    AuditWebserviceMap.ReadAuditWebserviceMap();
                }
                CommonData.GetNoAttributesExtendLinksList();
                CommonData.GeBalanceSheetList();
                CommonData.GeDefaultSerialAndCompanyColViewSheetList();
                CommonData.GetCustomFormula();
                CommonData.ReadLayoutHeaderTobeHideData();// hide layout headers
                ProjectConfig projectconfig = new ProjectConfig();

                // The full-view link data is always loaded. It is used as the active link data
                // only when links have not been replaced yet and the IsTriggered value of a newly
                // created ProjectConfig equals "true" in any letter case; otherwise the "LinkData"
                // list is used.
                CommonData.FullViewLinkData = LinkData.GetLinkDataList("LinkDataFullView");
                if (CommonData.linksAlreadyReplaced == false && projectconfig.IsTriggered.ToLower() == "true")
                {
                    CommonData.LinkElementData = CommonData.FullViewLinkData;
                }
                else
                {
                    CommonData.LinkElementData = LinkData.GetLinkDataList("LinkData");
                }
                CommonData.GetGuidanceNotesElementId();
                Instructions.getInstructionDetails();
                CommonData.GetAdjustWidthSheetList();
                ScopingShowHide.GetScopingShowHideDetails();
                CommonData.GetWarninFormulaList();
                ElementLink.GetElementLinksFromXml();
                DropdownCustomizations.GetDropdownCustomizationsFromXml();

                DateCustomization.ReadDateLockedDetails();
                SheetCustomization.ReadCustomSheetDetails();

                CommonData.GetExemptAxisList();
                CMSExcelFormula.GetCustomExcelFormula();

                #region "***Minimum Tagging Selection***"
                MinimumTaggingBL.GetMinimumTaggingXml();
                #endregion

                // ServiceElement.NatOfBussCell names the cell on the startup sheet that holds the
                // value; an empty cell gives an empty string.
                ServiceElement.NatureOfBusiness = Convert.ToString(((Excel.Worksheet)(iFileCore.CommonData._WORKBOOK.Sheets[FilingInfoConstant.StartupSheet] as Excel.Worksheet)).Range[ServiceElement.NatOfBussCell, Type.Missing].Value2);
             }
            catch (Exception ex)
            {
                ApplicationLog.WriteLog(ex);
                throw ex;
            }
        }
        /// <summary>
        /// Runs the startup in a fixed order. It records previous flags for saved templates, then
        /// prepares the sheets and cells, loads the taxonomy, makes sure the table XML exists,
        /// optionally imports instance data, loads the label descriptions and finally starts the
        /// package.
        /// </summary>
        public void InitialStartup(bool IsFromSavedTemp)
        {
            // The path is read from the project config, which SetTaxonomyPath writes when it finds
            // the taxonomy file.
            string sTaxonomyPath = iFileCore.CommonData._PROJECTCONFIG.TaxonomyPath;

            if (IsFromSavedTemp)
            {
                // Previous values are recorded before LookupActionForStartup, so the placeholders
                // are read while they still hold what was saved with the template.
                ResetPreviousStatusFlags();
            }
            LookupActionForStartup(IsFromSavedTemp);

            ProgressForm pf = new ProgressForm(LoadTaxonomyAtStart, sTaxonomyPath, "Loading Taxonomy", "Loading Taxonomy", string.Empty, "Loading Taxonomy");
            // RunProgressForm calls LoadTaxonomyAtStart with the path. The table XML below is
            // generated from this loaded taxonomy, so the two steps must stay in this order.
            pf.RunProgressForm();

            // An existing table XML file is reused as it is; without the file,
            // ReloadNavigatorSheet returns early and builds no page.
            if (!File.Exists(DataStructure.TableXMLFilePath))
            {
                WriteTableXML.GetTableXmlFromTaxonomy(DataStructure.TableXMLFilePath);
            }

            // IsImportInstance is set by SetFilingInfoList when the import flag in filing
            // information is "1".
            if (CommonData.IsImportInstance)
            {
                PriorYearData pyd = new PriorYearData();
                pyd.ImportDataValuesFromInstance(true);
            }
            CommonData._LABELDESC = ArabicExtendedLinks.GetGenericLabelDescription();
            
            // this should be last operations since it is standard tool box initiator
            DoPackageStartup(IsFromSavedTemp);
        }

        /// <summary>
        /// First removes workbook structure protection and sets every sheet in _LOCKEDSHEETNAMES to
        /// very hidden, ignoring names that fail. Unlike UnProtect, this removal does not depend on
        /// the project mode. For a new workbook it then writes the period dates, scale, currency,
        /// identifier and unit-scale text into cells whose locations come from the app config as
        /// "Sheet!Cell", such as "Filing Info!C5" split on '!' into sheet and cell. Saved templates
        /// keep their existing cell values.
        /// </summary>
        private void LookupActionForStartup(bool IsSavedTemplate)
        {
            #region "Restored Locked sheets visibility"
            // Excel refuses to change sheet visibility while the workbook structure is protected,
            // so the password is removed before the hiding loop.
            iFileCore.CommonData._WORKBOOK.Unprotect(iFileCore.CommonData.SecureStringToString(iFileCore.CommonData._PROJECTCONFIG.SecurityCode));
            foreach (string sheetName in iFileCore.CommonData._LOCKEDSHEETNAMES)
            {
                try
                {
                    (iFileCore.CommonData._WORKBOOK.Sheets[sheetName] as Excel.Worksheet).Visible = XlSheetVisibility.xlSheetVeryHidden;
                }
                catch { }
            }
            #endregion

            if (!IsSavedTemplate)
            {
                string[] strary = null;
                #region "PeriodStartDate Calculation"
                DateTime PeriodStartDate = DateTime.MinValue;
                DateTime PeriodEndDate =DateTime.MinValue;

                // For package EA the end date comes from filing information only when importing an
                // instance and the value is not empty; otherwise it is today's date from
                // getCustomizedCurrentDate. Other packages always parse the report end date
                // element.
                if (CommonData._PackageName == "EA")
                {
                    string dat = FilingInformationExec.GetValueForFilingInfoElement(FilingInfoConstant.PeriodEndDate);
                    if (CommonData.IsImportInstance && !string.IsNullOrEmpty(dat))
                        //if we already have element value
                        PeriodEndDate = Convert.ToDateTime(dat);
                    else
                        PeriodEndDate = getCustomizedCurrentDate(); //if we dont have element value
                }
                else
                {
                    ApplicationLog.WriteEvent("End Date Element ID=" + FilingInfoConstant.ReportEndDateID);
                    ApplicationLog.WriteEvent("EndDate =" + FilingInformationExec.GetValueForFilingInfoElement(FilingInfoConstant.ReportEndDateID));
                    PeriodEndDate = Convert.ToDateTime(FilingInformationExec.GetValueForFilingInfoElement(FilingInfoConstant.ReportEndDateID));
                }
                // When no start date is stored, the start is one day before the end, so an end of
                // 31/12/2023 gives a start of 30/12/2023.
                if (!string.IsNullOrEmpty(FilingInformationExec.GetValueForFilingInfoElement(FilingInfoConstant.ReportStartDateID)))
                {
                    PeriodStartDate = Convert.ToDateTime(FilingInformationExec.GetValueForFilingInfoElement(FilingInfoConstant.ReportStartDateID));
                }
                else
                    PeriodStartDate = PeriodEndDate.AddDays(-1);  // 1 day before of period end date

                string prevPeriodStartDate = string.Empty;
                string prevPeriodEndDate = string.Empty;
                DateTime prevstrtDate = DateTime.MinValue;
                DateTime previousToPrevYearDate = DateTime.MinValue;
                // The previous-period dates are formatted as dd/MM/yyyy when stored and stay empty
                // strings otherwise.
                if (!string.IsNullOrEmpty(FilingInformationExec.GetValueForFilingInfoElement(FilingInfoConstant.PrevEndDateID)))
                {
                    previousToPrevYearDate = Convert.ToDateTime(FilingInformationExec.GetValueForFilingInfoElement(FilingInfoConstant.PrevEndDateID));
                    prevPeriodEndDate = previousToPrevYearDate.ToString(@"dd/MM/yyyy");
                }
                if (!string.IsNullOrEmpty(FilingInformationExec.GetValueForFilingInfoElement(FilingInfoConstant.PrevStartDateID)))
                {
                    prevstrtDate = Convert.ToDateTime(FilingInformationExec.GetValueForFilingInfoElement(FilingInfoConstant.PrevStartDateID));
                    prevPeriodStartDate = prevstrtDate.ToString(@"dd/MM/yyyy");
                }

                // Both prev-to-prev values stay empty here, so their configured cells are cleared
                // on each new startup.
                string prevToPrevStartDate = string.Empty;
                string prevToPrevEndDate = string.Empty;
               

                #endregion
                #region "Reset Fields"

                strary = null;
                strary = iFileCore.CommonData._APPCONFIG.CurrentStartDate.Split('!');
                if (strary != null)
                {
                    Worksheet ws = (iFileCore.CommonData._WORKBOOK.Sheets[strary[0]] as Worksheet);
                    Excel.Range rng = ws.Range[strary[1]];
                    // Setting the number format to text first keeps a string such as "31/12/2023"
                    // from being converted by Excel into a date value in the cell.
                    rng.NumberFormat = "@";
                    rng.Value2 = PeriodStartDate.ToString("dd/MM/yyyy");
                }
                strary = null;
                strary = iFileCore.CommonData._APPCONFIG.CurrentEndDate.Split('!');
                if (strary != null)
                {
                    Excel.Range rng = (iFileCore.CommonData._WORKBOOK.Sheets[strary[0]] as Excel.Worksheet).Range[strary[1]];
                    rng.NumberFormat = "@";
                    rng.Value2 = PeriodEndDate.ToString("dd/MM/yyyy");
                }
                strary = null;
                strary = iFileCore.CommonData._APPCONFIG.PreviousStartDate.Split('!');
                if (strary != null)
                {
                    Excel.Range rng = (iFileCore.CommonData._WORKBOOK.Sheets[strary[0]] as Excel.Worksheet).Range[strary[1]];
                    rng.NumberFormat = "@";
                    rng.Value2 = prevPeriodStartDate;
                }
                strary = null;
                strary = iFileCore.CommonData._APPCONFIG.PreviousEndDate.Split('!');
                if (strary != null)
                {
                    Excel.Range rng = (iFileCore.CommonData._WORKBOOK.Sheets[strary[0]] as Excel.Worksheet).Range[strary[1]];
                    rng.NumberFormat = "@";
                    rng.Value2 = prevPeriodEndDate;
                }
                strary = null;
                strary = iFileCore.CommonData._APPCONFIG.PrevToPrevStartDate.Split('!');
                if (strary != null)
                {
                    Excel.Range rng = (iFileCore.CommonData._WORKBOOK.Sheets[strary[0]] as Excel.Worksheet).Range[strary[1]];
                    rng.NumberFormat = "@";
                    rng.Value2 = prevToPrevStartDate;
                }
                strary = null;
                strary = iFileCore.CommonData._APPCONFIG.PrevToPrevEndDate.Split('!');
                if (strary != null)
                {
                    Excel.Range rng = (iFileCore.CommonData._WORKBOOK.Sheets[strary[0]] as Excel.Worksheet).Range[strary[1]];
                    rng.NumberFormat = "@";
                    rng.Value2 = prevToPrevEndDate;
                }
                strary = null;
                //freeze purpose for state of scale [GLobal Scale]
                strary = iFileCore.CommonData._APPCONFIG.GlobalScale.Split('!');
                // The scale text from filing information goes into the global scale cell as it is,
                // and is also used below for the unit-scale text and the viewer scale.
                string LevelOfRoundingText = FilingInformationExec.GetValueForFilingInfoElement(FilingInfoConstant.ScaleElementId);
                if (strary != null)
                {
                    Excel.Range rng = (iFileCore.CommonData._WORKBOOK.Sheets[strary[0]] as Excel.Worksheet).Range[strary[1]];
                    rng.Value2 = LevelOfRoundingText;
                }
                strary = null;
                //freeze purpose for state of unit [Global Unit]
                strary = iFileCore.CommonData._APPCONFIG.GlobalUnit.Split('!');

                string DescriptionofPresentationCurrency = FilingInformationExec.GetValueForFilingInfoElement(FilingInfoConstant.CurrencyElementId);
                // The stored currency is a unit ID; when GetUnitFromID finds it, the cells get its
                // label instead.
                Unit nl = iFileCore.CommonData.GetUnitFromID(DescriptionofPresentationCurrency);
                if (nl != null)
                    DescriptionofPresentationCurrency = nl.UnitLabel;
                if (strary != null)
                {
                    Excel.Range rng = (iFileCore.CommonData._WORKBOOK.Sheets[strary[0]] as Excel.Worksheet).Range[strary[1]];
                    rng.Value2 = DescriptionofPresentationCurrency;
                }

                strary = null;


                //freeze purpose for state of Identifier
                strary = iFileCore.CommonData._APPCONFIG.IdentifierCell.Split('!');
                string orgcompanyNumStr = FilingInformationExec.GetValueForFilingInfoElement(FilingInfoConstant.CompanyIDElement);
                if (strary != null)
                {
                    Excel.Range rng = (iFileCore.CommonData._WORKBOOK.Sheets[strary[0]] as Excel.Worksheet).Range[strary[1]];
                    rng.Value2 = orgcompanyNumStr;
                }

                strary = null;
                //freeze purpose for state of global unit Scale [Global Unit Scale]
                strary = iFileCore.CommonData._APPCONFIG.GlobalUnitScale.Split('!');
                // Builds the unit-scale text from the currency and the scale. The currency label
                // is turned back into its unit ID when found in the unit list, and the scale
                // label, English or Arabic, is matched to its multiplier. With no matching scale
                // only the currency is written. A multiplier of "1" gives currency, an apostrophe
                // and the scale label. Any other multiplier gives currency, an apostrophe and the
                // multiplier with every '1' removed, so "USD" and "1000" give "USD'000".
                if (strary != null)
                {
                    Excel.Range rng = (iFileCore.CommonData._WORKBOOK.Sheets[strary[0]] as Excel.Worksheet).Range[strary[1]];
                    string strValue = string.Empty;
                    string strcurr = DescriptionofPresentationCurrency;
                    string strscale = LevelOfRoundingText;
                    List<Unit> unitList = Unit.GetUnits(false, true, false, false);
                    Unit foundUnit = unitList.Find(p => p.UnitLabel == DescriptionofPresentationCurrency);
                    if (foundUnit != null)
                        strcurr = foundUnit.UnitID;

                    List<ScaleDetails> scaleList = ScaleDetails.GetScales();
                    ScaleDetails foundScale = scaleList.Find(p => (p.ScaleLabel == LevelOfRoundingText) || (p.ScaleArabicLabel == LevelOfRoundingText));
                    strscale = foundScale != null ? foundScale.ScaleMultiplier : string.Empty;
                    if (strscale == string.Empty)
                    {
                        strValue = strcurr;
                    }
                    else if (strscale == "1")
                    {
                        strValue = strcurr + "'" + LevelOfRoundingText;
                    }
                    else
                    {
                        strValue = strcurr + "'" + strscale.Replace("1", string.Empty);
                    }
                    rng.Value2 = strValue;
                }
                strary = null;
                //for viewer
                //freeze purpose for state of unit [Global Unit]
                strary = iFileCore.CommonData._APPCONFIG.ViewGlobalUnit.Split('!');
                if (strary != null)
                {
                    Excel.Range rng = (iFileCore.CommonData._WORKBOOK.Sheets[strary[0]] as Excel.Worksheet).Range[strary[1]];
                    rng.Value2 = DescriptionofPresentationCurrency;
                }

                strary = null;
                //freeze purpose for state of scale [GLobal Scale]
                strary = iFileCore.CommonData._APPCONFIG.ViewGlobalScale.Split('!');
                if (strary != null)
                {
                    Excel.Range rng = (iFileCore.CommonData._WORKBOOK.Sheets[strary[0]] as Excel.Worksheet).Range[strary[1]];
                    try
                    {
                        string strval = string.Empty;
                        int levalue = Convert.ToInt32(strval);
                        string strLevel = Convert.ToString(levalue).Replace("1", string.Empty);
                        if (strLevel == string.Empty)
                        {
                            strLevel = "0";
                        }
                        rng.NumberFormat="@";
                        rng.Value2 = strLevel;
                    }
                    catch
                    {
                        // When the conversion above fails, the viewer scale cell receives the
                        // scale label from filing information as it is.
                        rng.Value2 = LevelOfRoundingText;
                    }
                }
                #endregion

                // New workbooks set the extension instance path here, while saved templates get it
                // in ResetPreviousStatusFlags, so both startup paths end up setting it.
                iFileCore.CommonData.InstancePathForExtension = CommonData.GetPath("Taxonomy");
            }
        }
        /// <summary>
        /// Turns today's date into dd/MM/yyyy text and parses it back with the configured pattern
        /// and separator, which drops the time of day. When the configured pattern does not match
        /// that text, TryParseExact fails and the method returns DateTime.MinValue.
        /// </summary>
        public DateTime getCustomizedCurrentDate()
        {
            System.Globalization.DateTimeFormatInfo CulInfo = new System.Globalization.DateTimeFormatInfo();
            CulInfo.ShortDatePattern = FilingInfoConstant.dateFormat;
            CulInfo.DateSeparator = FilingInfoConstant.dateFormatSeperator;

            string PeriodStartDate = DateTime.Now.ToString("dd/MM/yyyy");

            DateTime pDate;
            DateTime.TryParseExact(PeriodStartDate, CulInfo.ShortDatePattern, CulInfo, System.Globalization.DateTimeStyles.None, out pDate);

            DateTime PeriodEndDate = pDate;

            return PeriodEndDate;
        }
        /// <summary>
        /// Fills CommonData and DataStructure from filing information. isSavedData is true when
        /// stored filing data already exists; when none is stored, the filing information XML is
        /// read and the flag is false. The package name is set first because the package
        /// initialisation and later startup steps depend on it. IsImportInstance is only ever set
        /// to true here and is never cleared.
        /// </summary>
        public void SetFilingInfoList(ref bool isSavedData)
        {
            Dictionary<string, string> retval = FilingInformationElementData.GetData();
            isSavedData = true;
            if (retval.Count == 0)
            {
                FilingInformationExec.ReadFilingInformationXML();
                isSavedData = false;
            }
            CommonData._PackageName = FilingInformationExec.GetValueForFilingInfoElement(FilingInfoConstant.PackageNameId);
            //for FS1965
            string packageValue = "";
            // Only FS1965 passes its type-of-submission value to the package initialisation; every
            // other package passes an empty string.
            if (CommonData._PackageName == "FS1965")
            {
                packageValue = FilingInformationExec.GetValueForFilingInfoElement("ssmt-dei-1965_TypeOfSubmission");
            }
            iFile.iFileCore.Classes.FilingInformationExec.InitializeVariablesForPackage(packageValue);

            // The raw restated value and the restated flag are both kept, the flag coming from
            // FilingInformationExec.IsRestated.
            CommonData._Restated = FilingInformationExec.GetValueForFilingInfoElement(FilingInfoConstant.RestatedElementId); CommonData._IsRestated = FilingInformationExec.IsRestated();
            string isConsolidated = FilingInformationExec.GetValueForFilingInfoElement(FilingInfoConstant.ConsolidatedElementId);

            CommonData._NatureofReport = isConsolidated;
            CommonData._IsFirstyrIPO = FilingInformationExec.IsFirstYearIPO();
            CommonData._CurrTaxonomyVersion = (FilingInformationExec.GetValueForFilingInfoElement(FilingInfoConstant.TaxVersionElementId));

            // The same tool language is pushed to CommonData, the launcher screen and the taxonomy
            // loader, so all three show labels in one language.
            CommonData._ToolLanguage = FilingInformationExec.GetValueForFilingInfoElement(FilingInfoConstant.ToolLanguageId);
            FilingInformation.LauncherScreen.ToolLanguage = FilingInformationExec.GetValueForFilingInfoElement(FilingInfoConstant.ToolLanguageId);
            TaxonomyLoader.TaxonomyManaging.language = CommonData._ToolLanguage;
            DataStructure.CompanyName = FilingInformationExec.GetValueForFilingInfoElement(FilingInfoConstant.CompanyNameElementID);
            DataStructure.CompanyRegistrationNo = FilingInformationExec.GetValueForFilingInfoElement(FilingInfoConstant.CompanyIDElement);

            if (FilingInformationExec.GetValueForFilingInfoElement(FilingInfoConstant.IsImportId) == "1")
            {
                CommonData.IsImportInstance = true;
            }

        }
        #region "Reset the Previous Flags for Save and Edit"
        /// <summary>
        /// Records the values saved in the workbook placeholders as the "previous" state, so the
        /// current filing choices can later be compared with what the template was saved with. The
        /// booleans are stored as the text "True" or "False".
        /// </summary>
        public void ResetPreviousStatusFlags()
        {
            // flag changing reset
            CommonData.InstancePathForExtension = CommonData.GetPath("Taxonomy");
            CommonData._PrevNatureofReport = GetPlaceholderValue.GetNatureofReport();
            bool isRestated = FilingInformationExec.IsRestated();
            CommonData._PrevRestated = isRestated.ToString();
            CommonData._CurrentYear = GetPlaceholderValue.GetCurrentYearDatePrevStatus();
            CommonData._PreviousYear = GetPlaceholderValue.GetPreviousYearDatePrevStatus();
            bool isIPOState = FilingInformationExec.IsFirstYearIPO();
            CommonData._IsPrevIPOState = isIPOState.ToString();
            CommonData._PrevTaxonomyVersion = GetPlaceholderValue.GetTaxonomyVersion();
            CommonData._PrevToolLanguage = GetPlaceholderValue.GetToolLanguage();
        }
        #endregion

        /// <summary>
        /// Builds the taxonomy file path from the relative path in filing information under the
        /// base taxonomy folder, with '/' turned into '\'. It also makes a per-taxonomy folder
        /// under the patch folder for TableXml.xml. For example, "abc/entry.xsd" gives the base
        /// folder plus "abc\entry.xsd", and the table XML goes to the patch folder plus
        /// "\entry\TableXml.xml". Nothing happens when no path is stored.
        /// </summary>
        public void SetTaxonomyPath()
        {
            string sTaxonomyPath =  FilingInformationExec.GetValueForFilingInfoElement("TaxonomyPath");
            string sTaxonomyVersion = FilingInformationExec.GetValueForFilingInfoElement(FilingInfoConstant.TaxVersionElementId);
            if (!string.IsNullOrEmpty(sTaxonomyPath))
            {
                DataStructure.TaxonomySelectedFilePath = FilingInformation.Constant.BaseTaxonomy + sTaxonomyPath.Replace("/", @"\");

                string sTxFile = System.IO.Path.GetFileNameWithoutExtension(DataStructure.TaxonomySelectedFilePath);
                string sOFile = FilingInformation.Constant.PatchFolder + @"\" + sTxFile;

                if (!System.IO.Directory.Exists(sOFile))
                {
                    System.IO.Directory.CreateDirectory(sOFile);
                }
                DataStructure.TableXMLFilePath = sOFile + @"\TableXml.xml";
                DataStructure.XMLFolderPath = sOFile;
                // When the file is not at the expected place, the whole base taxonomy folder is
                // searched for the same file name and the first hit is taken.
                if (!File.Exists(DataStructure.TaxonomySelectedFilePath))
                {
                    var AllTaxonomyFiles = Directory.GetFiles(FilingInformation.Constant.BaseTaxonomy, Path.GetFileName(DataStructure.TaxonomySelectedFilePath), System.IO.SearchOption.AllDirectories);
                    if (AllTaxonomyFiles.Length > 0)
                        DataStructure.TaxonomySelectedFilePath = AllTaxonomyFiles[0];
                }

                // The project config is updated and written only when a taxonomy file was found;
                // otherwise the error message is shown and the old path in the config is kept.
                if (!File.Exists(DataStructure.TaxonomySelectedFilePath))
                {
                    MsgBox.Show(MessageResource.DM_02, MessageBoxIcon.Error);
                }
                else
                {
                    iFileCore.CommonData._PROJECTCONFIG.TaxonomyPath = DataStructure.TaxonomySelectedFilePath;
                    iFileCore.CommonData._PROJECTCONFIG.WriteProjectConfig();
                }

            }
        }
        #endregion
    }
}
