/*
 * Resizes buttons, opens configured links, and applies layout fixes to the workbook held in
 * CommonData._WORKBOOK. Four click handlers look for a named shape on the active sheet, set it to
 * 40 by 196 points, and three of them then start a process whose file name comes from the app
 * settings. The other methods read sheet layouts from SheetEditorBL.GetSheetDetails and use them
 * to autofit rows, insert blank rows in tables, center header cells, freeze the top two rows and
 * resize comments. Most of the methods that edit cells call Startup to unlock each sheet before
 * its edits and lock it afterwards, and some also unprotect and reprotect around the whole loop.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using Microsoft.Vbe.Interop.Forms;
using TaxonomyLoader;

namespace iFile.iFileCore.Classes
{
    partial class GenerateFormat
    {

        #region CmdClick

        /// <summary>
        /// Takes the first shape named "AppUpBtn" on the active sheet and sets it to 40 high by 196
        /// wide. If the active sheet is not a worksheet, ws is null, and the empty catch swallows
        /// the resulting exception along with any other interop error.
        /// </summary>
        private void CmdUpdateApplBtn_Click()
        {
            try
            {
                Worksheet ws = CommonData._WORKBOOK.ActiveSheet as Worksheet;

                Microsoft.Office.Interop.Excel.Shape buttonShape = null;

                foreach (Microsoft.Office.Interop.Excel.Shape shp in ws.Shapes)
                {
                    if (shp == null) continue;
                    if (shp.Name == "AppUpBtn")
                    {
                        buttonShape = shp;
                        break;
                    }
                }


                if (buttonShape != null)
                {
                    buttonShape.Height = 40;
                    buttonShape.Width = 196;
                }
            }
            catch
            {
            }
        }


        private void CmdBizPortalBtn_Click()
        {
            try
            {
                Worksheet ws = CommonData._WORKBOOK.ActiveSheet as Worksheet;

                Microsoft.Office.Interop.Excel.Shape buttonShape = null;

                foreach (Microsoft.Office.Interop.Excel.Shape shp in ws.Shapes)
                {
                    if (shp == null) continue;
                    if (shp.Name == "BizPortBtn")
                    {
                        buttonShape = shp;
                        break;
                    }
                }


                if (buttonShape != null)
                {
                    buttonShape.Height = 40;
                    buttonShape.Width = 196;
                }
            }
            catch
            {
            }

            // This code sits outside the try, so it runs whether or not the shape was found. An
            // exception from starting the process, for example when the "PortalURL" setting is
            // absent, is not caught here.
            System.Diagnostics.Process p = new System.Diagnostics.Process();
            p.StartInfo = new System.Diagnostics.ProcessStartInfo();
            p.StartInfo.FileName = System.Configuration.ConfigurationManager.AppSettings["PortalURL"];
            p.Start();


        }


        /// <summary>
        /// Works like the portal handler, but for the "UserguideBtn" shape and the "UserManual"
        /// setting.
        /// </summary>
        private void CmdUserGuideBtn_Click()
        {

            try
            {
                Worksheet ws = CommonData._WORKBOOK.ActiveSheet as Worksheet;

                Microsoft.Office.Interop.Excel.Shape buttonShape = null;

                foreach (Microsoft.Office.Interop.Excel.Shape shp in ws.Shapes)
                {
                    if (shp == null) continue;
                    if (shp.Name == "UserguideBtn")
                    {
                        buttonShape = shp;
                        break;
                    }
                }


                if (buttonShape != null)
                {
                    buttonShape.Height = 40;
                    buttonShape.Width = 196;
                }
            }
            catch
            {
            }

            System.Diagnostics.Process p = new System.Diagnostics.Process();
            p.StartInfo = new System.Diagnostics.ProcessStartInfo();
            p.StartInfo.FileName = System.Configuration.ConfigurationManager.AppSettings["UserManual"];
            p.Start();

        }


        /// <summary>
        /// Works like the portal handler, but for the "OthrUsefulBtn" shape and the "UsefulLinks"
        /// setting.
        /// </summary>
        private void CmdOtherUsefulBtn_Click()
        {

            try
            {
                Worksheet ws = CommonData._WORKBOOK.ActiveSheet as Worksheet;

                Microsoft.Office.Interop.Excel.Shape buttonShape = null;

                foreach (Microsoft.Office.Interop.Excel.Shape shp in ws.Shapes)
                {
                    if (shp == null) continue;
                    if (shp.Name == "OthrUsefulBtn")
                    {
                        buttonShape = shp;
                        break;
                    }
                }


                if (buttonShape != null)
                {
                    buttonShape.Height = 40;
                    buttonShape.Width = 196;
                }
            }
            catch
            {
            }

            System.Diagnostics.Process p = new System.Diagnostics.Process();
            p.StartInfo = new System.Diagnostics.ProcessStartInfo();
            p.StartInfo.FileName = System.Configuration.ConfigurationManager.AppSettings["UsefulLinks"];
            p.Start();

        }




        #endregion
        /// <summary>
        /// Autofits the height of the sheet row on which each horizontal placeholder starts; column
        /// widths are not changed. The address is built by joining the column text and the row
        /// number, so StartCol "B" with StartRow 5 gives "B5". Null or empty layout lists and null
        /// layouts are skipped.
        /// </summary>
        public void AdjustSheetWidth(Worksheet currWs, SheetDetails sht)
        {

            
            if (sht.Layouts != null && sht.Layouts.Count > 0)
            {
                foreach (LayoutDetails lyt in sht.Layouts)
                {
                    if (lyt == null) continue;
                    foreach (Placeholder p in lyt.Placeholders)
                    {
                        if (lyt.IsPlaceholderHorizontal(p))
                        {

                            currWs.get_Range(p.StartCol + p.StartRow).EntireRow.AutoFit();
                        }
                    }
                }

            }
        }

        /// <summary>
        /// In each layout that has a left "#PRIM#" placeholder, this method inserts a blank,
        /// unfilled, locked row above every table row in that placeholder's column whose fill
        /// equals Level1Color when the row directly above has Level0Color.
        /// </summary>
        public void InsertBlankRowsForMainAccount(Worksheet ws)
        {
            Startup.UnlockAllSheets(ws.Name);
            

            SheetEditorBL shtbl = new SheetEditorBL();
            SheetDetails sht = shtbl.GetSheetDetails(ws.Name, true, true);

            if (sht != null && sht.Layouts != null)
            {
                // Inserting a row shifts everything below it. Processing layouts in reverse
                // therefore leaves the stored row numbers of the layouts still to come untouched
                // when the list runs top to bottom. List.Reverse reorders sht.Layouts in place.
                sht.Layouts.Reverse();

                int laycount = sht.Layouts.Count;

                for (int x = 0; x < laycount; x++)
                {
                    List<Placeholder> lstPlace = sht.Layouts[x].GetPlaceholderOfType("#PRIM#", PlaceholderType.Left);
                    if (lstPlace != null && lstPlace.Count > 0)
                    {
                        int RowCount = 0;
                        int currrow = sht.Layouts[x].TablePlaceholder.StartRow;

                       
                        // The stored EndRow does not move when rows are inserted, so the bound
                        // grows by RowCount. For example, for a table on rows 10 to 20, one
                        // insertion raises the last row checked to 21.
                        while (currrow <= sht.Layouts[x].TablePlaceholder.EndRow + RowCount)
                        {
                           
                            if (Convert.ToInt32(ws.get_Range(lstPlace[0].StartCol + currrow).Interior.Color) == Level1Color)
                            {
                                // On the first table row, this test reads the row just above the
                                // table.
                                if (Convert.ToInt32(ws.get_Range(lstPlace[0].StartCol + (currrow - 1)).Interior.Color) == Level0Color)
                                    {
                                    // The new empty row takes index currrow, and the matched row
                                    // moves down to currrow + 1.
                                    ws.get_Range(lstPlace[0].StartCol + currrow).EntireRow.Insert(XlInsertShiftDirection.xlShiftDown, false);
                                    // The clearing, fill removal and locking cover the new row
                                    // from the layout's first column to the table's last column.
                                    ws.get_Range(sht.Layouts[x].StartCol + currrow, sht.Layouts[x].TablePlaceholder.EndCol + currrow).Value2 = null;
                                    ws.get_Range(sht.Layouts[x].StartCol + currrow, sht.Layouts[x].TablePlaceholder.EndCol + currrow).Interior.Pattern = XlPattern.xlPatternNone;
                                    ws.get_Range(sht.Layouts[x].StartCol + currrow, sht.Layouts[x].TablePlaceholder.EndCol + currrow).Locked = true;
                                    RowCount += 1;
                                    // Together with the increment below, this skips the shifted
                                    // row. For example, with a match at row 14, the blank row is
                                    // now 14, the matched row is now 15, and scanning resumes at
                                    // 16.
                                    currrow += 1;
                                    }
                            }
                            currrow += 1;
                        }
                    }
                }

            }
            Startup.LockAllSheets(ws.Name);
        }

       /// <summary>
       /// fix sheets freeze
       /// </summary>
        public void FreezePaneFixedSheets()
        {
            // For each sheet named in CommonData.ListFixSheets that is visible, this freezes rows
            // 1 and 2. Protection is lifted once before the loop and restored after it.
            if (CommonData.ListFixSheets != null && CommonData.ListFixSheets.Count > 0)
            {
                Startup st = new Startup();
                st.UnProtect();
                foreach (string s in CommonData.ListFixSheets)
                {
                    Worksheet ws = CommonData._WORKBOOK.Sheets[s] as Worksheet;

                    if (ws.Visible == XlSheetVisibility.xlSheetVisible)
                    {
                        Startup.UnlockAllSheets(s);

                        // FreezePanes acts on the active window, so the sheet must be selected
                        // before the freeze is set.
                        ws.Select();

                        Microsoft.Office.Interop.Excel.Range rn = ws.get_Range("A3");
                        // Activating row 3 makes A3 the active cell, so the freeze splits above
                        // row 3 and to the left of column A, which freezes rows only.
                        rn.EntireRow.Activate();

                        CommonData._WORKBOOK.Application.ActiveWindow.FreezePanes = true;
                        ws.get_Range("A3").Select();

                        Startup.LockAllSheets(s);
                    }
                }
                st.Protect();
            }
        }


        /// <summary>
        /// On every visible sheet, this centers the first table cell in the "#PRIM#" column when
        /// that cell's fill equals Level0Color. Only the table's StartRow is checked in each
        /// layout.
        /// </summary>
        public void HorizontalAlignHeaders()
        {
            SheetEditorBL shtbl = new SheetEditorBL();
            Startup st = new Startup();
            st.UnProtect();
            SheetDetails sht = null;

            foreach (Worksheet ws in CommonData._WORKBOOK.Sheets)
            {
                if (ws.Visible == XlSheetVisibility.xlSheetVisible)
                {
                    
                    Startup.UnlockAllSheets(ws.Name);
                    sht = shtbl.GetSheetDetails(ws.Name, true, true);

                    if (sht != null && sht.Layouts != null)
                    {
                        sht.Layouts.Reverse();

                        for (int x = 0; x < sht.Layouts.Count; x++)
                        {
                            List<Placeholder> LstPlace = sht.Layouts[x].GetPlaceholderOfType("#PRIM#", PlaceholderType.Left);
                            if (LstPlace != null && LstPlace.Count > 0)
                            {
                                int currrow = sht.Layouts[x].TablePlaceholder.StartRow;

                                if (Convert.ToInt32(ws.get_Range(LstPlace[0].StartCol + currrow).Interior.Color) == Level0Color)
                                {
                                    ws.get_Range(LstPlace[0].StartCol + currrow).HorizontalAlignment = XlHAlign.xlHAlignCenter;
                                }
                            }

                        }

                    }

                    Startup.LockAllSheets(ws.Name);
                }
            }

            st.Protect();

        }

        /// <summary>
        /// On every visible sheet whose details report IsActive, this passes each cell that has a
        /// comment to CommentData.SetRangeCommentWidthHeight.
        /// </summary>
        public void ResetCommentHeight()
        {

            SheetEditorBL shtbl = new SheetEditorBL();
            Startup st = new Startup();
            st.UnProtect();
            SheetDetails sht = null;

            foreach (Worksheet ws in CommonData._WORKBOOK.Sheets)
            {
                if (ws.Visible == XlSheetVisibility.xlSheetVisible)
                {
                    Startup.UnlockAllSheets(ws.Name);

                    sht = shtbl.GetSheetDetails(ws.Name, false, false);

                    if (sht != null && sht.IsActive)
                    {
                        try
                        {
                            // SpecialCells raises a COM error when no cell matches, so a sheet
                            // without comments ends up in the empty catch below and is left
                            // unchanged.
                            Microsoft.Office.Interop.Excel.Range cmt = ws.UsedRange.SpecialCells(XlCellType.xlCellTypeComments);
                            foreach (Microsoft.Office.Interop.Excel.Range r in cmt)
                            {
                                CommentData.SetRangeCommentWidthHeight(r);
                            }
                        }
                        catch (Exception) { }
                    }
                    Startup.LockAllSheets(ws.Name);
                }
            }

            st.Protect(); 

        }
        #region [-- Variables --]

        /// <summary>
        /// The methods above declare local sht and shtbl variables that shadow these fields, so the
        /// fields are not used by them.
        /// </summary>
        TaxonomyManaging txm = new TaxonomyManaging();
        SheetDetails sht = null;
        SheetEditorBL shtbl = new SheetEditorBL();

        /// <summary>
        /// ToOle packs the colour as red + green×256 + blue×65536, so (250, 192, 144) gives 250 +
        /// 49152 + 9437184 = 9486586.
        /// </summary>
        public static int DateCellBgColor = System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.FromArgb(250, 192, 144));
        public static int TotalCellBgColor = 37;

        //-- For Date Column Accent
        public static int DateAltColor = 40;

        //-- For Total Column Accent
        public static int TotalAltColor = 19;

        /// <summary>
        /// Both header colours have the same value, 32 + 55×256 + 100×65536 = 6567712.
        /// </summary>
        public static int BlueHeaderColor = System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.FromArgb(32, 55, 100));
        public static int TopHeaderColor = System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.FromArgb(32, 55, 100));


        /// <summary>
        /// All five level colours are white, 255 + 255×256 + 255×65536 = 16777215. As a result, the
        /// Level0Color and Level1Color comparisons above both test for this same value.
        /// </summary>
        public static int Level0Color = System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.FromArgb(255, 255, 255));
        public static int Level1Color = System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.FromArgb(255, 255, 255));
        public static int Level2Color = System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.FromArgb(255, 255, 255));
        public static int Level3Color = System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.FromArgb(255, 255, 255));
        public static int Level4Color = System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.FromArgb(255, 255, 255));


        public static int FontColorWhite = System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.FromArgb(255, 255, 255));
        public static int FontColorBlack = System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.FromArgb(0, 0, 0));
        /// <summary>
        /// Static initializers run in textual order, so FontColorWhite is already set here. Moving
        /// this line above FontColorWhite would leave TopHeaderFontColor at 0.
        /// </summary>
        public static int TopHeaderFontColor = FontColorWhite;

        /// <summary>
        /// With the same packing, (196, 189, 151) gives 196 + 48384 + 9895936 = 9944516.
        /// </summary>
        public static int lightDigonalBorderColor = System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.FromArgb(196, 189, 151));

        #endregion
    }
}
