/*
 * Lays out the header area of iFile worksheets in Excel through Office interop, and adds decimal
 * places to number formats. InsertSheetTitle builds a sheet's title from the taxonomy extended
 * link for that sheet, translating it through the label list when the tool language is "ms". It
 * places a header picture named "tmpHeader", a blue title band in row 2 and an instruction line in
 * row 3. UpdateSheetTitleForLanguage later finds that picture by its name, replaces it with a
 * language-specific one, and rewrites the text of the "SheetTitle" shape. HideExtraLytRows hides
 * the spare rows around each layout and adds row-3 links. InsertSheetTitle and IncDecimal make
 * their changes between Startup.UnlockAllSheets and Startup.LockAllSheets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using static iFile.iFileCustom.Classes.Constant;


using Microsoft.Office.Interop.Word;
using Microsoft.Office.Interop.Excel;
namespace iFile.iFileCore.Classes
{
    internal partial class GenerateFormat
    {

        public void InsertSheetTitle(Worksheet ws, String shtTitle)
        {
            Startup.UnlockAllSheets(ws.Name);
            // Assigns the class-level sht field, so after this call it holds this sheet's details.
            sht = new SheetDetails(ws.Name);
            // Sheets without a SheetID get no header at all.
            if (!string.IsNullOrEmpty(sht.SheetID))
            {
                List<TaxonomyLoader.TaxonomyManaging.ExtendedLink> allExtLinks = txm.GetExtendedLinks(String.Empty);
                // Sheet names are upper-cased before the lookup, so only upper-case entries in the
                // locked-name list can match.
                if (!CommonData._LOCKEDSHEETNAMES.Contains(ws.Name.ToUpper()) && SheetEditorBL.IsiFileSheet(ws.Name))
                {
                    String extLinkName = sht.ExtendedLink;
                    TaxonomyLoader.TaxonomyManaging.ExtendedLink extLink = allExtLinks.Find(delegate (TaxonomyLoader.TaxonomyManaging.ExtendedLink match) { return (match.RoleUri == extLinkName); });
                    if (extLink != null && extLink.Title != null)
                    {
                        // Keeps only the text after the first "]": "[100] Balance sheet" becomes "
                        // Balance sheet". With no bracket, IndexOf gives -1, so the start index is
                        // 0 and the whole title is kept.
                        shtTitle = extLink.Title.Substring(extLink.Title.IndexOf("]") + 1);
                    }

                    if (CommonData._ToolLanguage == "ms")
                    {
                        if (CommonData._LABELDESC != null && CommonData._LABELDESC.Count > 0)
                        {
                            // The trimmed English title must equal EngLabel exactly. On a match,
                            // the ArLabel, stripped of its bracket prefix in the same way,
                            // replaces the title; otherwise the English title stays.
                            LabelDescripttion objLbl = CommonData._LABELDESC.Find(match => match.EngLabel == shtTitle.Trim());
                            if (objLbl != null)
                            {
                                shtTitle = objLbl.ArLabel.Substring(objLbl.ArLabel.IndexOf("]") + 1);
                            }
                        }
                    }

                    Microsoft.Office.Interop.Excel.Range rngTopRow = ws.Range["A1"];
                    rngTopRow.EntireRow.RowHeight = HdrRowHeight;
                    // Loads Images\Templateheader.png under iFileFolder, placed 20 points from the
                    // left and 2 from the top, HdrWidth wide and 58 high.
                    Microsoft.Office.Interop.Excel.Shape oShape = ws.Shapes.AddPicture((CommonData.iFileFolder + @"\Images\Templateheader.png"), Microsoft.Office.Core.MsoTriState.msoTrue, Microsoft.Office.Core.MsoTriState.msoCTrue, 20, 2, GenerateFormat.HdrWidth, 58);

                    oShape.Placement = Microsoft.Office.Interop.Excel.XlPlacement.xlFreeFloating;
                    // The name "tmpHeader" is how UpdateSheetTitleForLanguage finds this picture
                    // and deletes it before adding another. Sending it to the back keeps other
                    // shapes drawn above it.
                    oShape.Name = "tmpHeader";
                    oShape.ZOrder(Microsoft.Office.Core.MsoZOrderCmd.msoSendToBack);
                    // For any package other than "AR", the report name from the filing information
                    // is prefixed to the title, separated by one space.
                    if (CommonData._PackageName != "AR")
                    {
                        String ReportName = iFile.iFileCore.Classes.FilingInformationElementData.GetValue(iFile.iFileCore.Classes.FilingInfoConstant.ReportNameElement);
                        shtTitle = ReportName + " " + shtTitle;
                    }

                    ws.Range["A1"].EntireRow.RowHeight = 63;
                    // The blue band covers columns A to DZ of row 2. The title goes in D2 because
                    // columns A to C are hidden further down.
                    ws.Range["A2", "DZ2"].Interior.Color = BlueHeaderColor;
                    ws.Range["A2"].EntireRow.RowHeight = 25;
                    ws.Range["D2"].Font.ColorIndex = 2;
                    ws.Range["D2"].Font.Size = 12;
                    ws.Range["D2"].Font.Name = "Verdana";
                    ws.Range["D2"].VerticalAlignment = Microsoft.Office.Interop.Excel.XlVAlign.xlVAlignCenter;
                    ws.Range["D2"].Value2 = shtTitle ?? "";
                    ws.Range["D2"].WrapText = false;
                    CreateTopMenuButtons(ws);
                    ws.Range["A1", "C1"].EntireColumn.Hidden = true;
                    Instructions objEM36 = CommonData.ElementInstruction.Find(match => (match.InstKey == MessageResource.BP02_01_EM36));
                    // D3 gets the EM36 label in the tool language, followed by the matching
                    // instruction message when an Instructions entry with that key exists.
                    ws.Range["D3"].Value2 = LngLbl.Get(MessageResource.BP02_01_EM36, CommonData._ToolLanguage) + (objEM36 == null ? string.Empty : LngLbl.Get(objEM36.InstMsg, CommonData._ToolLanguage));

                    ws.Range["D3"].Font.ColorIndex = 1;
                    // Colour index 1 applies to the whole text, then index 3 to the first
                    // character only.
                    ws.Range["D3"].get_Characters(1, 1).Font.ColorIndex = 3;
                    ws.Range["D3"].WrapText = false;

                    // Audit sheets hide row 5 and show the auditor note in D4 in colour index 3.
                    if (ws.Name == "AuditReport" || ws.Name == "AuditorReport" || ws.Name == "Auditorsreport" || ws.Name == "Auditorsreport" || ws.Name == "AudStat")
                    {
                        ws.Range["A" + 5, "A" + 5].EntireRow.Hidden = true;
                        ws.Range["D4"].Value2 = LngLbl.Get("Auditor's details are mandatory to be reported only if 'Audited' is selected in the Filing Information", CommonData._ToolLanguage);
                        ws.Range["D4"].Font.ColorIndex = 3;
                    }

                    // The sheet is selected and row 3 activated first, because FreezePanes acts on
                    // the active window at the active cell. Rows 1 and 2 then stay in view while
                    // scrolling.
                    ws.Select();
                    ws.Range["A3"].EntireRow.Activate();
                    CommonData._WORKBOOK.Application.ActiveWindow.FreezePanes = true;
                    ws.Range["A3"].Select();

                    // On SectionG, column F is widened to 50. Every visible row inside each
                    // layout's table placeholder, StartRow through EndRow, is then auto-fitted.
                    // Hidden rows are skipped.
                    if (ws.Name == "SectionG")
                    {
                        ws.Range["F1"].EntireColumn.ColumnWidth = 50;
                        SheetDetails shtDetails = shtbl.GetSheetDetails(ws.Name, true, true);
                        foreach (LayoutDetails oObj in shtDetails.Layouts)
                        {
                            for (int i = oObj.TablePlaceholder.StartRow; i <= oObj.TablePlaceholder.EndRow; i++)
                            {
                                Microsoft.Office.Interop.Excel.Range rngEntireRow = ws.Range["A" + i].EntireRow;
                                if (!rngEntireRow.Hidden)
                                {
                                    rngEntireRow.AutoFit();
                                }

                            }
                        }
                    }

                    Startup.LockAllSheets(ws.Name);
                }
            }
        }

        public void UpdateSheetTitleForLanguage(Worksheet ws, String strLanguage)
        {
            SheetDetails sht = new SheetDetails(ws.Name);
            Microsoft.Office.Interop.Excel.Range rngTopRow = ws.Range["A1"];
            rngTopRow.EntireRow.RowHeight = HdrRowHeight;
            // Left edge of A1 in points, converted to an int, so the new picture starts at the
            // sheet's first column edge.
            int HeaderStartPosition = System.Convert.ToInt32(rngTopRow.Left);
            Microsoft.Office.Interop.Excel.Shape shapeSheetTitle = null;
            // Deletes the old header and legend pictures and keeps a reference to the title shape.
            // Shapes with other names are left as they are.
            foreach (Microsoft.Office.Interop.Excel.Shape oShape in ws.Shapes)
            {
                if (oShape == null)
                    continue;

                if (oShape.Name == "tmpHeader")
                {
                    oShape.Delete();
                }
                else if (oShape.Name == "SheetTitle")
                {
                    shapeSheetTitle = oShape;
                }
                else if (oShape.Name == "ImageLegend")
                {
                    oShape.Delete();
                }
            }

            Microsoft.Office.Interop.Excel.Shape imgHeader = null;
            // "ms" selects the _ar header image; any other language uses the default image.
            if (strLanguage == "ms")
            {
                imgHeader = ws.Shapes.AddPicture((CommonData.iFileFolder + @"\Images\Templateheader_ar.png"), Microsoft.Office.Core.MsoTriState.msoTrue, Microsoft.Office.Core.MsoTriState.msoCTrue, HeaderStartPosition, 2, GenerateFormat.HdrWidth, 58);
            }
            else
            {
                imgHeader = ws.Shapes.AddPicture((CommonData.iFileFolder + @"\Images\Templateheader.png"), Microsoft.Office.Core.MsoTriState.msoTrue, Microsoft.Office.Core.MsoTriState.msoCTrue, HeaderStartPosition, 2, GenerateFormat.HdrWidth, 58);
            }

            imgHeader.Placement = Microsoft.Office.Interop.Excel.XlPlacement.xlFreeFloating;
            // Named "tmpHeader" again, so the next language switch removes it too.
            imgHeader.Name = "tmpHeader";
            imgHeader.ZOrder(Microsoft.Office.Core.MsoZOrderCmd.msoSendToBack);
            CreateTopMenuButtons(ws);
            // The title text is rewritten only when a SheetTitle shape exists and a label matched.
            // Without a match the text stays, but it is still aligned left.
            if (shapeSheetTitle != null)
            {
                List<TaxonomyLoader.TaxonomyManaging.ExtendedLink> allExtLinks = txm.GetExtendedLinks(String.Empty);
                String extLinkName = sht.ExtendedLink;
                TaxonomyLoader.TaxonomyManaging.ExtendedLink extLink = allExtLinks.Find(delegate (TaxonomyLoader.TaxonomyManaging.ExtendedLink match) { return (match.RoleUri == extLinkName); });
                // extLink.Title is compared without the "]" prefix stripped, unlike
                // InsertSheetTitle; with no extended link found no label is looked up.
                LabelDescripttion objLbl = extLink == null ? null : CommonData._LABELDESC.Find(match => match.EngLabel == extLink.Title);
                if (strLanguage == "ms")
                {
                    shapeSheetTitle.TextFrame.HorizontalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignLeft;
                    if (objLbl != null)
                    {
                        // Characters with both arguments missing covers the whole text, so the
                        // delete followed by the insert replaces the title.
                        shapeSheetTitle.TextFrame.Characters(Type.Missing, Type.Missing).Delete();
                        string strMLLabel = objLbl.ArLabel.Substring(objLbl.ArLabel.IndexOf("]") + 1);
                        shapeSheetTitle.TextFrame.Characters(Type.Missing, Type.Missing).Insert(strMLLabel);
                    }

                }
                else
                {
                    shapeSheetTitle.TextFrame.HorizontalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignLeft;
                    if (objLbl != null)
                    {
                        shapeSheetTitle.TextFrame.Characters(Type.Missing, Type.Missing).Delete();
                        string strEngLabel = objLbl.EngLabel.Substring(objLbl.EngLabel.IndexOf("]") + 1);
                        shapeSheetTitle.TextFrame.Characters(Type.Missing, Type.Missing).Insert(strEngLabel);
                    }
                }
            }
        }

        /// <summary>
        /// Builds a fixed "Validation Errors" header with the picture 5 points from the left and a
        /// 12-point row 2. The picture gets no name, so the name-based cleanup in
        /// UpdateSheetTitleForLanguage does not match it.
        /// </summary>
        public void InsertSheetTitleInErrorSheet(Worksheet ws)
        {
            Startup.UnlockAllSheets(ws.Name);
            string shtTitle = "Validation Errors";
            Microsoft.Office.Interop.Excel.Range rngTopRow = ws.Range["A1"];
            rngTopRow.EntireRow.RowHeight = HdrRowHeight;
            Microsoft.Office.Interop.Excel.Shape oShape = ws.Shapes.AddPicture((CommonData.iFileFolder + @"\Images\Templateheader.png"), Microsoft.Office.Core.MsoTriState.msoTrue, Microsoft.Office.Core.MsoTriState.msoCTrue, 5, 2, GenerateFormat.HdrWidth, 58);

            oShape.Placement = Microsoft.Office.Interop.Excel.XlPlacement.xlFreeFloating;
            oShape.ZOrder(Microsoft.Office.Core.MsoZOrderCmd.msoSendToBack);
            CreateTopMenuButtons(ws);

            ws.Range["A2", "DZ2"].Interior.Color = BlueHeaderColor;
            ws.Range["A2"].EntireRow.RowHeight = 12;
            ws.Range["D2"].Font.Name = "Verdana";
            ws.Range["D2"].Font.Color = 2;
            ws.Range["D2"].VerticalAlignment = Microsoft.Office.Interop.Excel.XlVAlign.xlVAlignCenter;
            ws.Range["D2"].Value2 = shtTitle ?? "";
        }

        /// <summary>
        /// Runs through the sheet's layouts in order. Only the first layout sets the header rows
        /// and row-3 links; every layout gets its spare rows hidden.
        /// </summary>
        public void HideExtraLytRows(Worksheet ws, SheetDetails sht, String vwLink)
        {
            for (int i = 0; i < sht.Layouts.Count; i++)
            {
                LayoutDetails oLyt = sht.Layouts[i];
                if (i == 0)
                {
                    // Audit sheets show row 3 and hide row 5; other sheets hide row 4.
                    if (ws.Name == "AuditReport" || ws.Name == "AuditorReport" || ws.Name == "Auditorsreport" || ws.Name == "Auditorsreport" || ws.Name == "AudStat")
                    {
                        ws.Range["A3", "A3"].EntireRow.Hidden = false;
                        ws.Range["A5", "A5"].EntireRow.Hidden = true;
                    }
                    else
                    {
                        ws.Range["A4", "A4"].EntireRow.Hidden = true;
                    }

                    // With a view link, the RtLtHlk placeholder's start column on row 3 is merged
                    // with the next column. For StartCol "E", Asc + 1 gives "F", so E3:F3 is
                    // merged. This next-letter step works only for single-letter columns.
                    if (vwLink != String.Empty)
                    {
                        Placeholder oPlh = oLyt.Placeholders.Find(match => match.PhType == "RtLtHlk");
                        Microsoft.Office.Interop.Excel.Range rngSwitchLink = ws.Range[oPlh.StartCol + (3), Type.Missing];
                        ws.Range[oPlh.StartCol + (3), (ExtensionMethods.Chr(ExtensionMethods.Asc(oPlh.StartCol) + 1) + (3))].Merge(true);
                        rngSwitchLink.HorizontalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignRight;
                        // Hyperlinks.Add takes anchor, address, subaddress, screen tip and display
                        // text in that order. The link therefore shows vwLink as its text, with
                        // the tip "Swiching View" and an empty address.
                        ws.Hyperlinks.Add(rngSwitchLink, String.Empty, String.Empty, "Swiching View", vwLink);
                        rngSwitchLink.HorizontalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignLeft;
                    }

                    if (ws.Name.ToUpper() == ControlsUI.GeneralInfoSheet.ToUpper())
                    {
                        // On the general info sheet, the cell on row 3 one column right of the
                        // layout's StartCol gets a link that shows "Edit Filing Information" with
                        // the tip "Edit Startup".
                        Microsoft.Office.Interop.Excel.Range rngEditFlinInfo = ws.Range[ExtensionMethods.Chr(ExtensionMethods.Asc(oLyt.StartCol) + 1) + 3];
                        rngEditFlinInfo.HorizontalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignLeft;
                        ws.Hyperlinks.Add(rngEditFlinInfo, String.Empty, String.Empty, "Edit Startup", "Edit Filing Information");
                    }
                }

                // Hides the rows before each layout's StartRow, from its actual start row on, and
                // the rows from EndRow through its actual end row. For an actual start of 10 and a
                // StartRow of 13, rows 10 to 12 are hidden.
                ws.Range["A" + oLyt.GetActualStartRow(), "A" + (oLyt.StartRow - 1)].EntireRow.Hidden = true;
                ws.Range["A" + oLyt.EndRow, "A" + oLyt.GetActualEndRow()].EntireRow.Hidden = true;
            }
        }

        /// <summary>
        /// Adds one decimal place to the number format of every cell in the selection on the active
        /// sheet.
        /// </summary>
        public void IncDecimal(Microsoft.Office.Interop.Excel.Range selRange)
        {
            Worksheet objSheet = CommonData._WORKBOOK.ActiveSheet as Worksheet;
            Startup.UnlockAllSheets(objSheet.Name);
            // Both end bounds are exclusive. A selection starting at row 5 with 3 rows gives
            // rowEnd 8, so rows 5 to 7 are processed.
            int rowEnd = (selRange.Rows.Count + selRange.Row);
            int colEnd = (selRange.Columns.Count + selRange.Column);
            // A selection reaching past 10000 rows or columns changes no formats.
            if (rowEnd <= 10000 && colEnd <= 10000)
            {
                for (int i = selRange.Row; i < rowEnd; i++)
                {
                    for (int j = selRange.Column; j < colEnd; j++)
                    {
                        // Chr(j) names the column by its letters, one or two (up to ZZ), as the
                        // generator names its columns.
                        string fmt = objSheet.Range[ExtensionMethods.Chr(j) + (i)].NumberFormat.ToString();
                        // Only formats starting with "#" or ending with "%" change, so "General"
                        // or "0.00" are left alone.
                        if (fmt != null && (fmt.StartsWith("#") || fmt.EndsWith("%")))
                        {
                            bool isPercent = false;
                            // A percent sign is removed before the rewrite and added back after
                            // it: "0.0%" becomes "0.0", then "0.00", then "0.00%".
                            if (fmt.EndsWith("%"))
                            {
                                fmt = fmt.Substring(0, fmt.Length - 1);
                                isPercent = true;
                            }
                            // In each section of the format, a number that already has a decimal
                            // point gets one more zero ("#,##0.00" to "#,##0.000"); one without gets
                            // a point and one zero ("#,##0" to "#,##0.0").
                            fmt = System.Text.RegularExpressions.Regex.Replace(fmt, @"[#,]*0(\.0+)?", m => m.Value + (m.Groups[1].Success ? "0" : ".0"));
                            if (isPercent)
                            {
                                fmt += "%";
                            }

                            // Each cell's format is written back separately, so cells with
                            // different formats keep their own patterns.
                            objSheet.Range[ExtensionMethods.Chr(j) + (i)].NumberFormat = fmt;
                        }
                    }
                }
                Startup.LockAllSheets(objSheet.Name);
            }
        }

    }
}
