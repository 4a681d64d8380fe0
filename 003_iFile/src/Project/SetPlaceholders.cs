/*
 * Static helpers that link a workbook's global settings (period dates, monetary unit and scale,
 * identifier, language) to cells the user picks, using Excel Interop, plus a few list and comment
 * utilities. Each setting has a config cell whose address comes from CommonData._APPCONFIG as a
 * "sheet!cell" string split on '!'. Linking a setting writes a formula such as ='Sheet1'!C7 into
 * that config cell, and the chosen cell is tagged with a bracketed marker comment and styled.
 * InsertGlobal and SetGlobal first read the config cell's old formula, strip the marker from the
 * previously targeted cell and reformat it, and only then overwrite the formula. IsGlobal follows
 * the link backwards by matching that formula text, and CheckValidProjectConfiguration requires
 * most links to be set. All methods share the workbook and configuration held in CommonData.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Excel = Microsoft.Office.Interop.Excel;
using System.Windows.Forms;

using iFile.Classes;
using iFile.Package;

using Microsoft.Office.Interop.Excel;
using Placeholder = iFile.iFileCore.Classes.Placeholder;


namespace iFile.Project
{
    /// <summary>
    /// Has only static members and keeps no state of its own; every method reads and writes the
    /// shared workbook and configuration in CommonData.
    /// </summary>
    class SetPlaceholders
    {
        #region Set Unset Dates
		
		/// <summary>
		/// Turns the cell into a formula that refers to the configured current start-date cell: a
		/// config value of Sheet1!B2 gives =Sheet1!B2. Locking takes effect only while the sheet is
		/// protected, and it keeps the user from typing over the link. The other three date setters
		/// below follow the same two steps, each with its own config value.
		/// </summary>
		public static void SetPlaceholderCurrentStartDate(string col, int row, ref Excel.Worksheet ws)
        {
            ws.get_Range(col + row).Value2 = "=" + CommonData._APPCONFIG.CurrentStartDate;
            ws.get_Range(col + row).Locked = true;
        }
		
		public static void SetPlaceholderCurrentEndDate(string col, int row, ref Excel.Worksheet ws)
        {
            ws.get_Range(col + row).Value2 = "=" + CommonData._APPCONFIG.CurrentEndDate;
            ws.get_Range(col + row).Locked = true;
        }

		public static void SetPlaceholderPreviousStartDate(string col, int row, ref Excel.Worksheet ws)
        {
            ws.get_Range(col + row).Value2 = "=" + CommonData._APPCONFIG.PreviousStartDate;
            ws.get_Range(col + row).Locked = true;
        }
		
		public static void SetPlaceholderPreviousEndDate(string col, int row, ref Excel.Worksheet ws)
        {
            ws.get_Range(col + row).Value2 = "=" + CommonData._APPCONFIG.PreviousEndDate;
            ws.get_Range(col + row).Locked = true;
        }
		
		/// <summary>
		/// Undoes any of the four date setters above. The cell is emptied and unlocked so it can be
		/// edited again while the sheet is protected.
		/// </summary>
		public static void ResetPlaceholderDate(string col, int row, ref Excel.Worksheet ws)
        {
            ws.get_Range(col + row).Value2 = "";
            ws.get_Range(col + row).Locked = false;
		}
		
		
		#endregion
		#region Remove Old Global Setting
		/// <summary>
		/// Resolves the layout and placeholder that cover a cell of the active sheet, and returns
		/// true only when both are found. It returns false early when another workbook is active in
		/// the same Excel application, when the sheet has no details or is inactive, when it has no
		/// layouts, or when no layout or placeholder matches the cell. The ref outputs are written
		/// as the lookup goes, so after a false result lyt may already be set (or set to null) and
		/// plc may still hold the caller's value.
		/// </summary>
		public static bool GetPlaceholderLayoutForCell(string colName, int row, ref Placeholder plc, ref LayoutDetails lyt)
        {
            // Compares workbook names, so lookups happen only while this workbook is the active
            // one in its Excel application.
            if (CommonData._WORKBOOK.Application.ActiveWorkbook.Name != CommonData._WORKBOOK.Name)
                return false;

            Worksheet ws = CommonData._WORKBOOK.ActiveSheet as Worksheet;

            SheetEditorBL sbl = new SheetEditorBL();

            SheetDetails sht = sbl.GetSheetDetails(ws.Name, true, true);

            if (sht == null || sht.IsActive == false)
                return false;

            List<LayoutDetails> lyts = sht.Layouts;

            if (lyts == null || lyts.Count == 0)
                return false;

            LayoutEditorBL lbl = new LayoutEditorBL();

            // The layout is picked from the sheet's layout list by column and row, and the
            // placeholder lookup below searches only inside that layout.
            lyt = lbl.GetLayoutForCell(colName, row, ref lyts);
            if (lyt == null)
                return false;


            plc = lbl.GetPlaceholderForCell(colName, row, ref lyt);

            if (plc == null)
                return false;


            return true;
        }
		
		/// <summary>
		/// Deletes the table row at rng2's cell when no primary element is found there. The column
		/// letter and row come from rng2, the layout and placeholder are resolved for them, and
		/// both are passed to the element lookup.
		/// </summary>
		public static void RemoveOldGlobalSetting(ref Excel.Range rng2, ref Worksheet ws)
        {
            Placeholder plc = null;
            LayoutDetails lyt = null;
			
            string colName = rng2.Column.Chr();
            int row = rng2.Row;
            int actRow = CommonData._WORKBOOK.Application.ActiveCell.Row;

            GetPlaceholderLayoutForCell(colName, row, ref plc, ref lyt);
            PrimaryElement curr = GetPlaceholderValue.GetPrimaryElementForCell(colName, row, ref ws, ref lyt, plc);

            // One row is removed from the table at this position. DeleteRowsFromTable returns an
            // empty string on success; any other text is shown to the user.
            if (curr == null)
            {
                LayoutEditorBL lbl = new LayoutEditorBL();
                string sErr = lbl.DeleteRowsFromTable(1, ref ws, row, colName, false);
                if (sErr != "")
                    MessageBox.Show(sErr);
            }
        }
        #endregion
		#region Insert Global
        /// <summary>
        /// Adds or removes a global-setting row inside the current table, chosen by tag. Insert*
        /// tags set bHeader: a row is added to the table, row + 1 becomes the target cell, that
        /// cell gets its validation, format, marker comment and label, and the config cell is
        /// pointed at it after the previous target is cleaned. Delete* tags take the else path,
        /// which acts only when the cell's comment holds the marker. col and row go by ref into the
        /// lookup and may be replaced by it.
        /// </summary>
        public static void InsertGlobal(string tag, string col, int row, ref Excel.Worksheet ws)
        {
            String cmt = "";
            String cmt2 = "";
            String loc = "";
            String[] locations = null;
            
            Boolean bHeader = false;
            Boolean bDateFormat = false;
            Boolean bInsert = false;

            Placeholder plc = null;
            LayoutDetails lyt = null;


            // Without a placeholder and layout, the later lyt column calls would have nothing to
            // work on, so the method stops here with a message.
            if (RightClickPopup.GetPlaceholderLayoutForActiveCell(ref col, ref row, ref plc, ref lyt) == false)
            {
                MessageBox.Show(LngLbl.Get("Invalid Cell or Sheet"));
                return;
            }

            // Each tag picks the config address, the marker text and the flags. Date inserts set
            // bDateFormat. Unit, scale and language inserts set bInsert for a dropdown and fill.
            // The identifier insert sets only bHeader, and every Delete* tag leaves all flags
            // false. A tag that matches no branch leaves locations null, and locations[0] below
            // then throws.
            if (tag == "InsertGlbCurrStDt")
            {
                locations = CommonData._APPCONFIG.CurrentStartDate.Split('!');
                cmt = "[This value is default current period start-date]";
                loc = "Current period start-date";
                bHeader = true;
                bDateFormat = true;
            }
            else if (tag == "DeleteGlbCurrStDt")
            {
                locations = CommonData._APPCONFIG.CurrentStartDate.Split('!');
                cmt = "[This value is default current period start-date]";
            }
            else if (tag == "InsertGlbCurrEnDt")
            {
                locations = CommonData._APPCONFIG.CurrentEndDate.Split('!');
                cmt = "[This value is default current period end-date]";
                loc = "Current period end-date";
                bHeader = true;
                bDateFormat = true;
            }
            else if (tag == "DeleteGlbCurrEnDt")
            {
                locations = CommonData._APPCONFIG.CurrentEndDate.Split('!');
                cmt = "[This value is default current period end-date]";
            }
            else if (tag == "InsertGlbPrvStDt")
            {
                locations = CommonData._APPCONFIG.PreviousStartDate.Split('!');
                cmt = "[This value is default previous period start-date]";
                loc = "Previous period start-date";
                bHeader = true;
                bDateFormat = true;
            }
            else if (tag == "DeleteGlbPrvStDt")
            {
                locations = CommonData._APPCONFIG.PreviousStartDate.Split('!');
                cmt = "[This value is default previous period start-date]";
            }
            else if (tag == "InsertGlbPrvEnDt")
            {
                locations = CommonData._APPCONFIG.PreviousEndDate.Split('!');
                cmt = "[This value is default previous period end-date]";
                loc = "Previous period end-date";
                bHeader = true;
                bDateFormat = true;
            }
            else if (tag == "DeleteGlbPrvEnDt")
            {
                locations = CommonData._APPCONFIG.PreviousEndDate.Split('!');
                cmt = "[This value is default previous period end-date]";
            }
            else if (tag == "InsertGlbUn")
            {
                locations = CommonData._APPCONFIG.GlobalUnit.Split('!');
                cmt = "[This value is default unit for all monetary values]";
                loc = "Unit for  all monetary values";
                bHeader = true;
                bInsert = true;
            }
            else if (tag == "DeleteGlbUn")
            {
                locations = CommonData._APPCONFIG.GlobalUnit.Split('!');
                cmt = "[This value is default unit for all monetary values]";
            }
            else if (tag == "InsertGlbSc")
            {
                locations = CommonData._APPCONFIG.GlobalScale.Split('!');
                cmt = "[This value is default scale for all monetary values]";
                loc = "Scale for all monetary values";
                bHeader = true;
                bInsert = true;
            }
            else if (tag == "DeleteGlbSc")
            {
                locations = CommonData._APPCONFIG.GlobalScale.Split('!');
                cmt = "[This value is default scale for all monetary values]";
            }
            else if (tag == "InsertIdent")
            {
                locations = CommonData._APPCONFIG.IdentifierCell.Split('!');
                cmt = "[This value is the identification criteria for Regulator]";
                loc = "Identification criteria for Regulator";
                bHeader = true;
            }
            else if (tag == "DeleteIdent")
            {
                locations = CommonData._APPCONFIG.IdentifierCell.Split('!');
                cmt = "[This value is the identification criteria for Regulator]";
            }
            else if (tag == "InsertLngOpt")
            {
                locations = CommonData._APPCONFIG.LanguageCell.Split('!');
                cmt = "[This value determines language for the Filing]";
                loc = "Language for the Filing";
                bHeader = true;
                bInsert = true;
            }
            else if (tag == "DeleteLngOpt")
            {
                locations = CommonData._APPCONFIG.LanguageCell.Split('!');
                cmt = "[This value determines language for the Filing]";
            }

            // locations[0] is the config sheet name and locations[1] the config cell address,
            // taken from the "sheet!cell" value split above; for example, Sheet1!B2 gives Sheet1
            // and B2.
            Excel.Worksheet orgSheet = CommonData._WORKBOOK.Sheets[locations[0]] as Excel.Worksheet;

            // cmt2 keeps the bare marker before the date-format note can be appended to cmt, so
            // later removals and the Contains check match only the marker.
            cmt2 = cmt;

            if (bHeader == true)
            {
				#region insert header

                LayoutEditorBL lbl = new LayoutEditorBL();

                Excel.Range rngRow = ws.get_Range(lyt.GetActualStartCol() + row, lyt.GetActualEndCol() + row);

                // One row is added to the table at the current position. The incremented row is
                // the cell that gets set up and that the config cell will point to.
                lbl.AddRowsToTable(1, false, ref ws, row, col, false);

                row = row + 1;
                Excel.Range rng1 = ws.get_Range(col + row);

                // Any validation and number format left on the new cell are reset before this
                // tag's settings are applied.
                rng1.Validation.Delete();
                rng1.NumberFormat = "General";

                // Unit and scale use the workbook names UnitList and ScaleList as list sources,
                // and language uses a literal comma-separated list; xlValidAlertStop rejects any
                // other entry. The fill colour index, pattern, General format and wrapping match
                // the styling SetGlobal applies to the same settings.
                if (bInsert == true)
                {
                    if (tag == "InsertGlbUn")
                    {
                        ws.get_Range(col + row).Validation.Add(Excel.XlDVType.xlValidateList,
                                Excel.XlDVAlertStyle.xlValidAlertStop,
                                Excel.XlFormatConditionOperator.xlBetween,
                                "=UnitList", System.Type.Missing);
                    }
                    else if (tag == "InsertGlbSc")
                    {
                        ws.get_Range(col + row).Validation.Add(Excel.XlDVType.xlValidateList,
                            Excel.XlDVAlertStyle.xlValidAlertStop,
                            Excel.XlFormatConditionOperator.xlBetween,
                            "=ScaleList", System.Type.Missing);
                    }
                    else if (tag == "InsertLngOpt")
                    {
                        ws.get_Range(col + row).Validation.Add(Excel.XlDVType.xlValidateList,
                            Excel.XlDVAlertStyle.xlValidAlertStop,
                            Excel.XlFormatConditionOperator.xlBetween,
                            "English,Arabic", System.Type.Missing);
                    }
                    rng1.Interior.ColorIndex = 36;
                    rng1.Interior.Pattern = Excel.XlPattern.xlPatternLightHorizontal;
                    rng1.Interior.PatternColorIndex = 15;
                    rng1.NumberFormat = "General";
                    rng1.WrapText = true;
                }
                // Date cells get the text format "@", so Excel keeps entries as typed instead of
                // converting them. The date-format note is added below the marker in the comment.
                if (bDateFormat == true)
                {
                    cmt = cmt + Environment.NewLine + CommentData.DateFormatComment;
                    rng1.NumberFormat = "@";
                }

                // The descriptive label is written in the layout's StartCol on the new row.
                ws.get_Range(lyt.StartCol + row).Value2 = loc;
                
                CommentData.AddCustomComment(ref rng1, cmt);
                // Unlocked so the user can enter the value while the sheet is protected.
                rng1.Locked = false;

                #endregion

                // preForm is the config cell's current formula, which links to the previous
                // target. Any failure while reading it is swallowed and leaves preForm empty, and
                // an empty preForm skips the cleanup.
                string preForm = "";
                try
                {
                    preForm = orgSheet.get_Range(locations[1]).Formula;
                }
                catch
                { }

                if (preForm != "")
                {
                    // A formula such as ='Sheet 1'!C7 splits on '!' into ='Sheet 1' and C7.
                    // TrimStart('=') and then Trim('\'') reduce the first part to the sheet name
                    // Sheet 1.
                    string loc1 = preForm.Split('!')[1];
                    Excel.Sheets sheets = CommonData._WORKBOOK.Sheets;
                    Excel.Worksheet orgSheet1 = sheets[preForm.Split('!')[0].TrimStart('=').Trim('\'')] as Excel.Worksheet;
                    Excel.Range rng = orgSheet1.get_Range(loc1);


                    // Only the address part is compared with the new cell's address, as text and
                    // without the sheet name. When they match, no cleanup runs, so the marker just
                    // added to the new cell is not removed.
                    if (loc1 != (col + row))
                    {
                        CommentData.RemoveCustomComment(ref rng, cmt2);
                        CommentData.RemoveCustomComment(ref rng, CommentData.DateFormatComment);

                        AutoGenerate.GenerateFormat gen = new AutoGenerate.GenerateFormat();
                        // FormatCell is given the sheet that holds the old cell.
                        gen.FormatCell(rng.Column.Chr(), rng.Row, orgSheet1);
                    }
                }

                // The config cell is rewritten only after the old target is cleaned; it now links
                // to the new cell, for example ='Sheet1'!C8, and its number format is reset to
                // General.
                orgSheet.get_Range(locations[1]).Value2 = "='" + ws.Name + "'!" + col + row;
                orgSheet.get_Range(locations[1]).NumberFormat = "General";
            }
            else
            {
				#region remove other settings

                // Removal path for Delete* tags. Nothing happens unless the cell's comment text
                // contains the bare marker cmt2.
                string rngCmt = "";
                Excel.Range rng1 = ws.get_Range(col + row);
                rngCmt = CommentData.GetAllCommentText(ref rng1);

                PrimaryElement elem = GetPlaceholderValue.GetPrimaryElementForCell(col, row, ref ws, ref lyt, plc);

                if (rngCmt.Contains(cmt2))
                {
                    // With no primary element on the row, the config cell is cleared. The row's
                    // cells from the layout's actual start column to its actual end column are
                    // then deleted, and the cells below shift up; other columns are not touched.
                    if (elem == null)
                    {
                        orgSheet.get_Range(locations[1]).Value2 = "" ;
                        ws.get_Range(lyt.GetActualStartCol() + row, lyt.GetActualEndCol() + row).Delete(Excel.XlDirection.xlUp);
                    }
                    else
                    {
                        // With an element present the row stays. Only the marker is removed here;
                        // then the cell the config formula points to loses its marker and date
                        // note and is reformatted, and finally the config cell is emptied. This
                        // path has no address check, so the reformat also runs when that cell is
                        // this same cell.
                        CommentData.RemoveCustomComment(ref rng1, cmt2);

                        string preForm = "";
                        try
                        {
                            preForm = orgSheet.get_Range(locations[1]).Formula;
                        }
                        catch
                        { }

                        if (preForm != "")
                        {
                            string loc1 = preForm.Split('!')[1];
                            Excel.Sheets sheets = CommonData._WORKBOOK.Sheets;
                            Excel.Worksheet orgSheet1 = sheets[preForm.Split('!')[0].TrimStart('=').Trim('\'')] as Excel.Worksheet;
                            Excel.Range rng = orgSheet1.get_Range(loc1);

                            CommentData.RemoveCustomComment(ref rng, cmt2);
                            CommentData.RemoveCustomComment(ref rng, CommentData.DateFormatComment);

                            AutoGenerate.GenerateFormat gen = new AutoGenerate.GenerateFormat();
                            gen.FormatCell(rng.Column.Chr(), rng.Row, orgSheet1);
                        }

                        orgSheet.get_Range(locations[1]).Value2 = "";
                    }

                    // Once the marker was found, the config cell's format is reset in both
                    // branches.
                    orgSheet.get_Range(locations[1]).NumberFormat = "General";
                }

				#endregion
			}
        }
		#endregion
		#region Set Global
        /// <summary>
        /// Marks or unmarks the given cell as a global setting in place, without adding rows. Set*
        /// tags and LngOpt add the marker comment and point the config cell at the cell; Clear*
        /// tags remove the marker and empty the config cell. Every Clear* tag except ClearIdent
        /// also sets bLock, which strips the date note and calls FormatCell on the cell. SetIdent
        /// adds only the marker and the link, with no styling or format change.
        /// </summary>
        public static void SetGlobal(string tag, string col, int row, ref Excel.Worksheet ws)
        {
            string strComment = "";
            string cmtTmp = "";
            string[] locations = null;

            Boolean bHeader = false;
            Boolean bDateFormat = false;
            Boolean bClear = false;
            Boolean bLock = false;

            // Validation is removed for every tag before anything else, so Clear tags leave no
            // dropdown behind and unit, scale and language get a fresh list in their branches.
            ws.get_Range(col + row).Validation.Delete();

            // As in InsertGlobal, a tag that matches no branch leaves locations null, and the
            // sheet lookup further down then throws. The language tag here is LngOpt, without a
            // Set prefix.
            if (tag == "SetGlbCurrStDt")
            {
                locations = CommonData._APPCONFIG.CurrentStartDate.Split('!');
                strComment = "[This value is default current period start-date]";
                bDateFormat = true;
            }
            else if (tag == "ClearGlbCurrStDt")
            {
                locations = CommonData._APPCONFIG.CurrentStartDate.Split('!');
                strComment = "[This value is default current period start-date]";
                bClear = true; 
                bLock = true;
            }
            else if (tag == "SetGlbCurrEnDt")
            {
                locations = CommonData._APPCONFIG.CurrentEndDate.Split('!');
                strComment = "[This value is default current period end-date]";
                bDateFormat = true;
            }
            else if (tag == "ClearGlbCurrEnDt")
            {
                locations = CommonData._APPCONFIG.CurrentEndDate.Split('!');
                strComment = "[This value is default current period end-date]";
                bClear = true; 
                bLock = true;
            }
            else if (tag == "SetGlbPrvStDt")
            {
                locations = CommonData._APPCONFIG.PreviousStartDate.Split('!');
                strComment = "[This value is default previous period start-date]";
                bDateFormat = true;
            }
            else if (tag == "ClearGlbPrvStDt")
            {
                locations = CommonData._APPCONFIG.PreviousStartDate.Split('!');
                strComment = "[This value is default previous period start-date]";
                bClear = true; 
                bLock = true;
            }
            else if (tag == "SetGlbPrvEnDt")
            {
                locations = CommonData._APPCONFIG.PreviousEndDate.Split('!');
                strComment = "[This value is default previous period end-date]";
                bDateFormat = true;
            }
            else if (tag == "ClearGlbPrvEnDt")
            {
                locations = CommonData._APPCONFIG.PreviousEndDate.Split('!');
                strComment = "[This value is default previous period end-date]";
                bClear = true; 
                bLock = true;
            }
            else if (tag == "SetGlbUn")
            {
                locations = CommonData._APPCONFIG.GlobalUnit.Split('!');
                strComment = "[This value is default unit for all monetary values]";
                bHeader = true;
                ws.get_Range(col + row).Validation.Add(Excel.XlDVType.xlValidateList,
                    Excel.XlDVAlertStyle.xlValidAlertStop,
                    Excel.XlFormatConditionOperator.xlBetween,
                    "=UnitList", System.Type.Missing);
            }
            else if (tag == "ClearGlbUn")
            {
                locations = CommonData._APPCONFIG.GlobalUnit.Split('!');
                strComment = "[This value is default unit for all monetary values]";
                bClear = true; 
                bLock = true;
            }
            else if (tag == "SetGlbSc")
            {
                locations = CommonData._APPCONFIG.GlobalScale.Split('!');
                strComment = "[This value is default scale for all monetary values]";
                bHeader = true;
                ws.get_Range(col + row).Validation.Add(Excel.XlDVType.xlValidateList,
                    Excel.XlDVAlertStyle.xlValidAlertStop,
                    Excel.XlFormatConditionOperator.xlBetween,
                    "=ScaleList", System.Type.Missing);
            }
            else if (tag == "ClearGlbSc")
            {
                locations = CommonData._APPCONFIG.GlobalScale.Split('!');
                strComment = "[This value is default scale for all monetary values]";
                bClear = true; 
                bLock = true;
            }
            else if (tag == "SetIdent")
            {
                locations = CommonData._APPCONFIG.IdentifierCell.Split('!');
                strComment = "[This value is the identification criteria for Regulator]";
            }
            else if (tag == "ClearIdent")
            {
                locations = CommonData._APPCONFIG.IdentifierCell.Split('!');
                strComment = "[This value is the identification criteria for Regulator]";
                bClear = true; 
            }
            else if (tag == "LngOpt")
            {
                locations = CommonData._APPCONFIG.LanguageCell.Split('!');
                strComment = "[This value determines language for the Filing]";
                bHeader = true;
                ws.get_Range(col + row).Validation.Add(Excel.XlDVType.xlValidateList,
                    Excel.XlDVAlertStyle.xlValidAlertStop,
                    Excel.XlFormatConditionOperator.xlBetween,
                    "English,Arabic", System.Type.Missing);
            }
            else if (tag == "ClearLngOpt")
            {
                locations = CommonData._APPCONFIG.LanguageCell.Split('!');
                strComment = "[This value determines language for the Filing]";
                bClear = true; 
                bLock = true;
            }

            Excel.Range rng = ws.get_Range(col + row);

            // Unit, scale and language cells get the same fill colour index, light horizontal
            // pattern, General format and wrapping that InsertGlobal uses.
            if (bHeader == true)
            {
                rng.Interior.ColorIndex = 36;
                rng.Interior.Pattern = Excel.XlPattern.xlPatternLightHorizontal;
                rng.Interior.PatternColorIndex = 15;
                rng.NumberFormat = "General";
                rng.WrapText = true;
            }
            // cmtTmp keeps the bare marker, because strComment may grow by the date note while the
            // old-target cleanup below must remove only the marker.
            cmtTmp = strComment;

            // Date cells switch to text format. The date note is appended unless the cell's whole
            // comment text equals the note exactly; a comment holding the note plus other text
            // still gets the note appended.
            if (bDateFormat == true)
            {
                rng.NumberFormat = "@";
                string strCmtTmp = CommentData.GetAllCommentText(ref rng);
                if (strCmtTmp != CommentData.DateFormatComment)
                {
                    strComment = strComment + Environment.NewLine + CommentData.DateFormatComment;
                }
            }

            // Clear tags never set bDateFormat, so the removal here always uses the bare marker.
            if (bClear == true)
                CommentData.RemoveCustomComment(ref rng, strComment);
            else
                CommentData.AddCustomComment(ref rng, strComment);

            // Also removes the date note, then calls FormatCell for this cell on this sheet.
            if (bLock == true)
            {
                CommentData.RemoveCustomComment(ref rng, CommentData.DateFormatComment);

                AutoGenerate.GenerateFormat gen = new AutoGenerate.GenerateFormat();
                gen.FormatCell(col, row, ws);
            }

            // Same cleanup as in InsertGlobal: the old target named by the config formula loses
            // its marker and date note and goes through FormatCell, unless its address text equals
            // col + row.
            Excel.Worksheet orgSheet = CommonData._WORKBOOK.Sheets[locations[0]] as Excel.Worksheet;

            string preForm = "";
            try
            {
                preForm = orgSheet.get_Range(locations[1]).Formula;
            }
            catch
            { }

            if (preForm != "")
            {
                string loc = preForm.Split('!')[1];

                Excel.Sheets sheets = CommonData._WORKBOOK.Sheets;
                Excel.Worksheet orgSheet1 = sheets[preForm.Split('!')[0].TrimStart('=').Trim('\'')] as Excel.Worksheet;
                Excel.Range rng1 = orgSheet1.get_Range(loc);

                if (loc != (col + row))
                {
                    CommentData.RemoveCustomComment(ref rng1, cmtTmp);
                    CommentData.RemoveCustomComment(ref rng1, CommentData.DateFormatComment);

                    AutoGenerate.GenerateFormat gen = new AutoGenerate.GenerateFormat();
                    gen.FormatCell(rng1.Column.Chr(), rng1.Row, orgSheet1);
                }
            }

            // Clearing empties the config cell. Otherwise the config cell gets the link formula
            // ='<sheet>'!<col><row>, the exact text that IsGlobal later compares against.
            if (bClear == true)
                orgSheet.get_Range(locations[1]).Value2 = "";
            else
                orgSheet.get_Range(locations[1]).Value2 = "='" + ws.Name + "'!" + col + row;

            orgSheet.get_Range(locations[1]).NumberFormat = "General";

        }
		#endregion

		#region Set List Items
		/// <summary>
		/// Writes the labels down one column of the Data sheet and returns the name given to that
		/// block. Columns are tried from the first onward, and the first column with enough free
		/// rows below its last used cell is taken. The outer loop always ends after one pass.
		/// </summary>
		public static String SetListItems(List<String> DomainLabels)
        {
            Worksheet ws = CommonData._WORKBOOK.Sheets["Data"] as Worksheet;

            int colIndex = 1;
            int startRow = 1;

            while (true)
            {
                colIndex = 1;

                while (true)
                {
                    // The whole column is read, so data.Length equals the sheet's row count, and
                    // the array is indexed from 1 by row and column.
                    Array data = CommonData.ReadAllValues(ws.get_Range(
                        colIndex.Chr() + "1").EntireColumn);

                    startRow = 1;
                    // startRow ends on the row below the last used cell, or one past the array
                    // length when the last row is used; empty cells between earlier values are
                    // skipped. It becomes the first row written to.
                    for (startRow = data.Length; startRow >= 1; startRow--)
                    {
                        if (data.GetValue(startRow, 1) != null)
                        {
                            break;
                        }
                    }
                    startRow++;

                    // A column is taken only if its first free row lies more than the label count
                    // plus 100 rows above the end of the read column, so lists are not written too
                    // close to the sheet's bottom. Example: with 1,048,576 rows and 5 labels, the
                    // first free row must be before row 1,048,471.
                    if (startRow < (data.Length - DomainLabels.Count - 100))
                    {
                        break;
                    }

                    // If columns 1 through 24 all fail the test, the loop stops with colIndex at
                    // 25. The labels then go to column 25, starting at the startRow found for
                    // column 24.
                    colIndex++;
                    if (colIndex == 25)
                    {
                        break;
                    }
                }

                break;
            }

            // firstRow remembers where writing starts. startRow is post-incremented once per label
            // and ends one row past the last label.
            int firstRow = startRow;
            foreach (string label in DomainLabels)
            {
                ws.get_Range(colIndex.Chr() + (startRow++)).Value2 = label;
            }

            // The name carries the column number and the row after the last label. Example:
            // firstRow 10 with 4 labels in column 3 fills rows 10 to 13, yields datasheet_3_14,
            // and that name covers rows 10 through 13. With no labels, the named range runs from
            // firstRow - 1 to firstRow.
            String strRange = "datasheet_" + colIndex + "_" + startRow;

            ws.get_Range(colIndex.Chr() + firstRow, colIndex.Chr() + (startRow - 1)
                ).Name = strRange;

            return strRange;
        }
		#endregion
		#region Get List Item

        /// <summary>
        /// Returns the distinct values of a workbook-level named range, in order of first
        /// appearance. The Names collection is searched for the first entry with this name whose
        /// RefersToRange resolves; entries that fail to resolve are skipped. A null cell becomes an
        /// empty string, which is kept once like any other value.
        /// </summary>
        public static List<String> GetListItems(String rangeName)
        {
            Worksheet ws = CommonData._WORKBOOK.Sheets["Data"] as Worksheet;

            if (rangeName == "UnitList" || rangeName == "ScaleList")
                ws = CommonData._WORKBOOK.Sheets["StartUp"] as Worksheet;

            Excel.Range rng = null;

            foreach (Excel.Name itm in CommonData._WORKBOOK.Names)
            {
                if (itm != null)
                {
                    if (itm.Name == rangeName)
                    {
                        try
                        {
                            rng = itm.RefersToRange;
                            break;
                        }
                        catch
                        { }
                    }

                }
            }

            // If no name resolved, the caller gets a plain Exception that carries the name.
            if (rng == null)
                throw new Exception(rangeName + " not found in workbook");

            List<String> OpSpcs = new List<string>();
            Array ary = CommonData.ReadAllValues(rng);
            // Only the first column is read, from row 1 to ary.Length, and Contains keeps only the
            // first of duplicate values. Example: A, B, A, null gives A, B and an empty string.
            for (int i = 1; i <= ary.Length; i++)
            {
                String str = "";
                if (ary.GetValue(i, 1) != null)
                    str = ary.GetValue(i, 1).ToString();

                if (!OpSpcs.Contains(str))
                {
                    OpSpcs.Add(str);
                }
            }
            return OpSpcs;
        }
		#endregion
		#region Set startup combos
		/// <summary>
		/// Appends the word Optional on a new line to the cell's comment and recreates the comment.
		/// A cell without a comment makes the read throw; the throw is caught and the text starts
		/// empty, so the result is a line break followed by Optional. Existing text passes through
		/// Excel's CLEAN, which drops non-printing characters such as earlier line breaks. Calling
		/// this twice adds Optional twice.
		/// </summary>
		public static void SetStartupOptional(string col, int row, ref Excel.Worksheet ws)
        {
            String strCmt = "";
            try
            {
                strCmt = CommonData._WORKBOOK.Application.WorksheetFunction.Clean(ws.get_Range(col + row).Comment.Text(System.Type.Missing,
                    System.Type.Missing, System.Type.Missing));
            }
            catch
            { }

            strCmt = strCmt + Environment.NewLine + "Optional";

            ws.get_Range(col + row).ClearComments();
            ws.get_Range(col + row).AddComment(strCmt);
        }

        /// <summary>
        /// Returns true when the cell's comment, after CLEAN, contains Optional anywhere as a
        /// substring. A cell without a comment returns false.
        /// </summary>
        public static Boolean IsStartupOptional(string col, int row, ref Excel.Worksheet ws)
        {
            String strCmt = "";
            try
            {
                strCmt = CommonData._WORKBOOK.Application.WorksheetFunction.Clean(ws.get_Range(col + row).Comment.Text(System.Type.Missing,
                    System.Type.Missing, System.Type.Missing));
            }
            catch
            { }

            if (strCmt.Contains("Optional"))
            {
                return true;
            }

            return false;
        }
		#endregion
		#region Verify Project Settings
		/// <summary>
        /// Method checks if the project configuration exists
        /// </summary>
        public static Boolean CheckValidProjectConfiguration()
        {
            // Checks run in a fixed order and stop at the first failure with a message. First the
            // security code and package name: each opens its dialog once when empty and is then
            // rechecked. Next the startup sheet, then the identifier, unit, scale, language,
            // current end and current start config cells, which must each hold a formula. Missing
            // previous-period dates only ask for confirmation, and answering No fails. Any
            // exception is shown in full and returns false.
            try
            {
                if (CommonData._PROJECTCONFIG.SecurityCode == "")
                {
                    UpdatePassword frm = new UpdatePassword();
                    frm.ShowDialog();
                }

                if (CommonData._PROJECTCONFIG.SecurityCode == "")
                {
                    MessageBox.Show("Please provide a excel password to lock the sheets in order to open excel in package(data-entry) mode");
                    return false;
                }

                if (CommonData._PROJECTCONFIG.PackageName == "")
                {
                    UpdatePackageName frm = new UpdatePackageName();
                    frm.ShowDialog();
                }

                if (CommonData._PROJECTCONFIG.PackageName == "")
                {
                    MessageBox.Show("Please provide a Package-Name in order to open excel in package(data-entry) mode");
                    return false;
                }

                #region StartUp Values

                if (CommonData._PROJECTCONFIG.StartupSheet == "")
                {
                    MessageBox.Show("No Startup sheet defined." + Environment.NewLine + "Please set one of the sheets as Startup");
                    return false;
                }

                // An empty formula in a config cell means no link formula has been written to it.
                string[] loc = CommonData._APPCONFIG.IdentifierCell.Split('!');
                Excel.Worksheet ws = CommonData._WORKBOOK.Sheets[loc[0]] as Excel.Worksheet;
                if (ws.get_Range(loc[1]).Formula.ToString() == "")
                {
                    MessageBox.Show("No Identifier set on the startup sheet " + CommonData._PROJECTCONFIG.StartupSheet);
                    return false;
                }

                loc = CommonData._APPCONFIG.GlobalUnit.Split('!');
                ws = CommonData._WORKBOOK.Sheets[loc[0]] as Excel.Worksheet;
                if (ws.get_Range(loc[1]).Formula.ToString() == "")
                {
                    MessageBox.Show("No Global Unit set on the startup sheet " + CommonData._PROJECTCONFIG.StartupSheet);
                    return false;
                }

                loc = CommonData._APPCONFIG.GlobalScale.Split('!');
                ws = CommonData._WORKBOOK.Sheets[loc[0]] as Excel.Worksheet;
                if (ws.get_Range(loc[1]).Formula.ToString() == "")
                {
                    MessageBox.Show("No Global Scale set on the startup sheet " + CommonData._PROJECTCONFIG.StartupSheet);
                    return false;
                }

                loc = CommonData._APPCONFIG.LanguageCell.Split('!');
                ws = CommonData._WORKBOOK.Sheets[loc[0]] as Excel.Worksheet;
                if (ws.get_Range(loc[1]).Formula.ToString() == "")
                {
                    MessageBox.Show("No Language set on the startup sheet " + CommonData._PROJECTCONFIG.StartupSheet);
                    return false;
                }

                loc = CommonData._APPCONFIG.CurrentEndDate.Split('!');
                ws = CommonData._WORKBOOK.Sheets[loc[0]] as Excel.Worksheet;
                if (ws.get_Range(loc[1]).Formula.ToString() == "")
                {
                    MessageBox.Show("No Current End-Date set on the startup sheet " + CommonData._PROJECTCONFIG.StartupSheet);
                    return false;
                }

                loc = CommonData._APPCONFIG.CurrentStartDate.Split('!');
                ws = CommonData._WORKBOOK.Sheets[loc[0]] as Excel.Worksheet;
                if (ws.get_Range(loc[1]).Formula.ToString() == "")
                {
                    MessageBox.Show("No Current Start-Date set on the startup sheet " + CommonData._PROJECTCONFIG.StartupSheet);
                    return false;
                }

                loc = CommonData._APPCONFIG.PreviousEndDate.Split('!');
                ws = CommonData._WORKBOOK.Sheets[loc[0]] as Excel.Worksheet;
                if (ws.get_Range(loc[1]).Formula.ToString() == "")
                {
                    if (MessageBox.Show("No Previous End-Date set on the startup sheet " + CommonData._PROJECTCONFIG.StartupSheet +
                         " , Continue ?", "Confirm", MessageBoxButtons.YesNo) == DialogResult.No)
                        return false;
                }

                loc = CommonData._APPCONFIG.PreviousStartDate.Split('!');
                ws = CommonData._WORKBOOK.Sheets[loc[0]] as Excel.Worksheet;
                if (ws.get_Range(loc[1]).Formula.ToString() == "")
                {
                    if (MessageBox.Show("No Previous Start-Date set on the startup sheet " + CommonData._PROJECTCONFIG.StartupSheet +
                        " , Continue ?", "Confirm", MessageBoxButtons.YesNo) == DialogResult.No)
                        return false;
                }
                #endregion

                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
                return false;
            }
        }
		#endregion

        #region Is Global
        /// <summary>
        /// Tells whether the cell at col,row on sheet wsName is the current target of a global
        /// setting, by comparing config cell formulas with the link text SetGlobal writes. With
        /// GlobalItemType empty, config cells are tried in this order: current end, current start,
        /// previous end, previous start, scale, unit, identifier, language. The first match stores
        /// that config value in GlobalItemType. A non-empty GlobalItemType is split as one
        /// "sheet!cell" value, and only that cell is tested.
        /// </summary>
        public static Boolean IsGlobal(String col, int row, String wsName, ref String GlobalItemType)
        {
            // For col C, row 7 and sheet Sheet1, this builds ='Sheet1'!C7. The comparison is exact
            // text, so a formula written in any other form, such as with $ signs, does not match.
            String loc = "='" + wsName + "'!" + col + row;

            string[] locations;

            if (GlobalItemType == "")
            {
                locations = CommonData._APPCONFIG.CurrentEndDate.Split('!');
                if ((CommonData._WORKBOOK.Sheets[locations[0]] as Excel.Worksheet).get_Range(locations[1]).Formula.ToString() == loc)
                {
                    GlobalItemType = CommonData._APPCONFIG.CurrentEndDate;
                    return true;
                }

                locations = CommonData._APPCONFIG.CurrentStartDate.Split('!');
                if ((CommonData._WORKBOOK.Sheets[locations[0]] as Excel.Worksheet).get_Range(locations[1]).Formula.ToString() == loc)
                {
                    GlobalItemType = CommonData._APPCONFIG.CurrentStartDate;
                    return true;
                }

                locations = CommonData._APPCONFIG.PreviousEndDate.Split('!');
                if ((CommonData._WORKBOOK.Sheets[locations[0]] as Excel.Worksheet).get_Range(locations[1]).Formula.ToString() == loc)
                {
                    GlobalItemType = CommonData._APPCONFIG.PreviousEndDate;
                    return true;
                }

                locations = CommonData._APPCONFIG.PreviousStartDate.Split('!');
                if ((CommonData._WORKBOOK.Sheets[locations[0]] as Excel.Worksheet).get_Range(locations[1]).Formula.ToString() == loc)
                {
                    GlobalItemType = CommonData._APPCONFIG.PreviousStartDate;
                    return true;
                }

                locations = CommonData._APPCONFIG.GlobalScale.Split('!');
                if ((CommonData._WORKBOOK.Sheets[locations[0]] as Excel.Worksheet).get_Range(locations[1]).Formula.ToString() == loc)
                {
                    GlobalItemType = CommonData._APPCONFIG.GlobalScale;
                    return true;
                }

                locations = CommonData._APPCONFIG.GlobalUnit.Split('!');
                if ((CommonData._WORKBOOK.Sheets[locations[0]] as Excel.Worksheet).get_Range(locations[1]).Formula.ToString() == loc)
                {
                    GlobalItemType = CommonData._APPCONFIG.GlobalUnit;
                    return true;
                }

                locations = CommonData._APPCONFIG.IdentifierCell.Split('!');
                if ((CommonData._WORKBOOK.Sheets[locations[0]] as Excel.Worksheet).get_Range(locations[1]).Formula.ToString() == loc)
                {
                    GlobalItemType = CommonData._APPCONFIG.IdentifierCell;
                    return true;
                }

                locations = CommonData._APPCONFIG.LanguageCell.Split('!');
                if ((CommonData._WORKBOOK.Sheets[locations[0]] as Excel.Worksheet).get_Range(locations[1]).Formula.ToString() == loc)
                {
                    GlobalItemType = CommonData._APPCONFIG.LanguageCell;
                    return true;
                }
            }
            else
            {
                locations = GlobalItemType.Split('!');
                if ((CommonData._WORKBOOK.Sheets[locations[0]] as Excel.Worksheet).get_Range(locations[1]).Formula.ToString() == loc)
                    return true;
            }
            return false;
        }
        #endregion

    }
}
