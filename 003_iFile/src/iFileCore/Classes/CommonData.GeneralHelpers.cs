/*
 * Builds save file names from filing information and the running Excel version, and prompts for a
 * save when the workbook's file name differs from the expected one. It also resizes the columns
 * beside table placeholders, opens the switch validation control, and rebuilds notes and
 * cash-equivalent formulas on sheets, unlocking each sheet before editing and relocking it in a
 * finally block. Mapping dictionaries and sheet lists are loaded from XML settings into static
 * members of CommonData. Smaller helpers tidy HTML into XHTML, collect custom label role ELR
 * parts, convert SecureString values, and read CSV lines and exempt hypercube entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using iFile.iFileCore.UI.Forms;
using System.Windows.Forms;
using System.Xml.Linq;
using System.Xml.XPath;
using iFile.iFileCore.UI.UserControls;
using iFile.iFileCustom.UI.UserControls;
using Microsoft.Office.Interop.Excel;
using System.IO;
using System.Security.Cryptography;
using System.Diagnostics;

namespace iFile.iFileCore.Classes
{
    partial class CommonData
    {
        /// <summary>
        /// Returns the path to be shown during Save on Excel ribbon
        /// </summary>
        /// <returns></returns>
        public static string GetExcelFileNameForSave()
        {
            // Dictionary indexing throws KeyNotFoundException if any of the three keys is missing
            // from the filing information.
            Dictionary<string, string> dict = FilingInformationElementData.GetData();
            string companyName = dict[FilingInfoConstant.CompanyNameElementID];

            string reportType = dict[FilingInfoConstant.ReportNameElement];
            string taxonomyId = dict[FilingInfoConstant.TaxonomyID];

            // Only the company name is truncated, to its first 30 characters, so a 45-character
            // name keeps characters 0 to 29.
            if (companyName.Length > 30)
                companyName = companyName.Substring(0, 30);
            // Yields reportType-company-identifier-date, with the current period end date
            // formatted ddMMyyyy, so 31 December 2020 becomes 31122020.
            string retName = reportType + "-" + companyName + "-" + GetPlaceholderValue.GetIdentifier() + "-" + GetPlaceholderValue.GlobalCurrentEndDate().ToString("ddMMyyyy");
            // Each character listed here, including the space, is replaced with an underscore, so
            // "Annual Report" becomes "Annual_Report" and no character Windows rejects in file
            // names is left.
            string badChars = "\\/:*?\"<>| ";
            foreach (char ck in badChars)
            {
                retName = retName.Replace(ck.ToString(), "_");
            }
            string extension = ".xlsx";
            // Version "11.0" is Excel 2003, which cannot save the .xlsx format, so the older
            // extension is used; any version string containing "11.0" matches.
            if (_WORKBOOK.Application.Version.Contains("11.0"))
                extension = ".xls";

            return retName + extension;
        }

        /// <summary>
        /// Returns the path to be shown when saved from Annexure window
        /// </summary>
        /// <returns></returns>
        public static string GetAnnexureFileNameForSave()
        {
            // The annexure name uses today's date rather than the reporting period end used for
            // the workbook name.
            DateTime dt = DateTime.Now;
            GenerationDetails gd = new GenerationDetails();
            string name = GetAnnextureSheetName();
            name.Replace(" ", "_");
            // A sheet name "Sheet 1" on 5 March 2021 gives "Sheet 1_05032021", which the loop
            // below turns into "Sheet_1_05032021".
            string retName = name + "_" + dt.ToString("ddMMyyyy");
            string badChars = "\\/:*?\"<>| ";
            foreach (char ck in badChars)
            {
                retName = retName.Replace(ck.ToString(), "_");
            }
            string extension = ".xlsx";
            if (_WORKBOOK.Application.Version.Contains("11.0"))
                extension = ".xls";

            return retName + extension;
        }

        /// <summary>
        /// Compares only the file name part of the workbook path with the name
        /// GetExcelFileNameForSave builds, and calls PromptForSaveExcelTemplate when they differ.
        /// </summary>
        public static void CheckAndPromptForSave()
        {
            string diskFn = _WORKBOOK.FullName;
            string viewedFn = string.Empty;

            // An unsaved workbook has no file on disk, so viewedFn stays empty; it can never equal
            // the generated name, which always ends in an extension, so the prompt is shown.
            if (System.IO.File.Exists(diskFn))
            {
                viewedFn = System.IO.Path.GetFileName(diskFn);
            }
            // Ordinal, case-sensitive comparison: a file saved as "report.xlsx" does not match
            // "Report.xlsx".
            if (viewedFn != GetExcelFileNameForSave())
            {
                PromptForSaveExcelTemplate();
            }
        }

        /// <summary>
        /// Ends every running process whose name is FormulaProcessor; any exception, such as being
        /// denied access to a process, stops the scan silently.
        /// </summary>
        public static void KillFormulaProcessor()
        {
            try
            {
                Process[] processCollection = Process.GetProcesses();
                foreach (Process p in processCollection)
                {
                    // ProcessName carries no ".exe" extension, so the bare name is compared.
                    if (p.ProcessName == "FormulaProcessor")
                    {
                        p.Kill();
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Sets widths for the three columns to the right of endCol: the +1 and +2 offsets hold
        /// link data and the +3 offset holds instructions; width 20 shows a column and width 1
        /// collapses it. maxEndCol is the widest end column on the sheet, so columns that another
        /// table reaches into are left alone.
        /// </summary>
        private static void ResizeTablePlaceholderEndColumns(Worksheet curWs, string endCol, bool hasLinkData, bool hasLinkData1, bool hasInstrData, int maxEndCol)
        {
            // The flag stays true only when maxEndCol is at most endCol; if maxEndCol equals
            // endCol plus one, this flag is false while the next flag stays true.
            bool endColHasLinkData = true;
            if (maxEndCol > endCol.Asc())
                endColHasLinkData = false;
            bool endColHasLinkData1 = true;
            if (maxEndCol > endCol.Asc() + 1)
                endColHasLinkData1 = false;

            if (hasLinkData)
            {
                curWs.Range[(endCol.Asc() + 1).Chr() + "1"].EntireColumn.ColumnWidth = 20;
            }
            bool hasAnotherLinkData1 = true;
            // When no wider table reaches the first link column and there is no first link data,
            // both link columns are collapsed to width 1.
            if (endColHasLinkData)
            {
                hasAnotherLinkData1 = true;
                if (!hasLinkData)
                {
                    if (hasAnotherLinkData1)
                    {
                        curWs.Range[(endCol.Asc() + 1).Chr() + "1"].EntireColumn.ColumnWidth = 1;
                        curWs.Range[(endCol.Asc() + 2).Chr() + "1"].EntireColumn.ColumnWidth = 1;
                    }
                }
            }
            // This runs after the collapse above, so a second link column narrowed to 1 is widened
            // back to 20 when hasLinkData1 is set.
            if (hasLinkData1)
            {
                curWs.Range[(endCol.Asc() + 2).Chr() + "1"].EntireColumn.ColumnWidth = 20;
            }
            if (endColHasLinkData1)
            {
                hasAnotherLinkData1 = true;
                if (!hasLinkData1)
                {
                    if (hasAnotherLinkData1)
                    {
                        if (endColHasLinkData)
                        {
                            curWs.Range[(endCol.Asc() + 1).Chr() + "1"].EntireColumn.ColumnWidth = 1;
                            curWs.Range[(endCol.Asc() + 2).Chr() + "1"].EntireColumn.ColumnWidth = 1;
                        }
                    }
                }
            }
            // The instruction column is only ever widened here, never collapsed.
            if (hasInstrData)
            {
                curWs.Range[(endCol.Asc() + 3).Chr() + "1"].EntireColumn.ColumnWidth = 20;
            }
        }

        /// <summary>
        /// Restores settings, then hands the error list, type and payload to
        /// SwitchValidationUserControl through its static members before the standard toolbox opens
        /// that control by command name.
        /// </summary>
        public static void DisplaySwitchInstanceError(string type, List<ErrorsToDisplay> customList = null, object data = null)
        {
            ApplyLoadRestoreSettings = true;
            RestoreSettings();
            SwitchValidationUserControl.FoundErrorOnContinue = true;
            SwitchValidationData validationData = new SwitchValidationData();
            validationData.DataForSwitch = data;
            // A caller's custom list takes precedence; a null list falls back to the errors
            // gathered in EditXbrlData._GenerateInstanceSwitchErrors.
            if (customList != null)
            {
                validationData.ErrsToDisp = customList;
            }
            else
            {
                validationData.ErrsToDisp = EditXbrlData._GenerateInstanceSwitchErrors;
            }
            validationData.Type = type;
            SwitchValidationUserControl.Data = validationData;
            StandardToolBox _StandardToolbox = null;
            _StandardToolbox = StandardToolBox.GetStandardToolbox();
            _StandardToolbox.ExecuteCommand("SwitchValidationUserControl");
        }

        /// <summary>
        /// Replaces the four mapping dictionaries with new ones built from SheetElrMap.xml in the
        /// settings folder, so earlier entries are discarded. A missing file, a missing attribute
        /// or a duplicate key makes the load throw partway through.
        /// </summary>
        public static void LoadMapElrs()
        {
            MappedElrParts = new Dictionary<string, string>();
            MappedRoleUriParts = new Dictionary<string, string>();
            MappedTitleParts = new Dictionary<string, string>();
            MappedTaxonomyVersion = new Dictionary<string, string>();
            XDocument xmlDoc = XDocument.Load(CommonData.FolderSettingsPath + "\\SheetElrMap.xml");
            foreach (XElement elr in xmlDoc.Root.Elements("SheetElr"))
            {
                MappedElrParts.Add(elr.Attribute("OldElrPart").Value, elr.Attribute("NewElrPart").Value);
            }
            // TaxonomyVersion and RoleUri elements reuse the OldElrPart and NewElrPart attribute
            // names of SheetElr elements.
            foreach (XElement elr in xmlDoc.Root.Elements("TaxonomyVersion"))
            {
                MappedTaxonomyVersion.Add(elr.Attribute("OldElrPart").Value, elr.Attribute("NewElrPart").Value);
            }
            foreach (XElement elr in xmlDoc.Root.Elements("RoleUri"))
            {
                MappedRoleUriParts.Add(elr.Attribute("OldElrPart").Value, elr.Attribute("NewElrPart").Value);
            }
            foreach (XElement elr in xmlDoc.Root.Elements("SheetTitle"))
            {
                string oldElrTitle = elr.Attribute("OldElrTitle").Value;
                // Drops everything up to and including the first "]", so "[100] Balance sheet"
                // becomes " Balance sheet" with its leading space kept; a title without "]" gives
                // IndexOf -1, so the whole title is kept.
                oldElrTitle = oldElrTitle.Substring(oldElrTitle.IndexOf("]") + 1);
                string newElrTitle = elr.Attribute("NewElrTitle").Value;
                newElrTitle = newElrTitle.Substring(newElrTitle.IndexOf("]") + 1);
                MappedTitleParts.Add(oldElrTitle, newElrTitle);
            }
        }

        /// <summary>
        /// Fills _AdjSheetWidth with the sheet names from the WidthAdjustSheet settings XML, or
        /// with an empty list when GetXml returns null.
        /// </summary>
        public static void GetAdjustWidthSheetList()
        {
            XDocument setfile = CommonData.GetXml("WidthAdjustSheet");
            List<string> AdjustSheetsWidth = null;
            if (setfile == null)
                _AdjSheetWidth = new List<string>();
            else
            {
                // Takes the first attribute of each Sheet element whatever its name, so attribute
                // order in the XML matters; a Sheet element with no attributes throws.
                AdjustSheetsWidth = setfile.Root.Elements("Sheet").Select(w => w.FirstAttribute.Value).ToList<string>();
                _AdjSheetWidth = new List<string>();
                if (AdjustSheetsWidth != null)
                    _AdjSheetWidth = AdjustSheetsWidth;
            }
        }

        /// <summary>
        /// Runs only when LinkDataForSwitchView returns true, then rebuilds notes on every sheet
        /// listed in the sheet tree and afterwards records that links were replaced.
        /// </summary>
        public static void ReplaceNotes()
        {
            SwitchViewOption viewOption = new SwitchViewOption(null, null, null);
            if (viewOption.LinkDataForSwitchView())
            {
                SheetEditorBL bl = new SheetEditorBL();
                SelectSheetCntrl view = new SelectSheetCntrl();
                List<string> allSheets = view.TreeNodeSheets();
                foreach (string sheet in allSheets)
                {
                    // Unlocking happens before the try, and the finally block relocks the sheet
                    // even when a step throws; any error on one sheet is discarded and the loop
                    // moves to the next sheet.
                    Startup.UnlockAllSheets(sheet);
                    try
                    {
                        Worksheet currentWs = CommonData._WORKBOOK.Sheets[sheet] as Worksheet;
                        currentWs.Select(Type.Missing);
                        SheetDetails shtDet = bl.GetSheetDetails(sheet, true, true);
                        GenerateFormat gn = new GenerateFormat();
                        gn.DeleteNotes(currentWs, shtDet);
                        // With no FullViewLinkData the old notes are deleted but none are added
                        // back.
                        if (FullViewLinkData != null)
                            gn.AddNotes(currentWs, shtDet, FullViewLinkData);
                        ResizeTablePlaceholdersWithLinkDataInstructions(shtDet, currentWs);
                    }
                    catch
                    {
                    }
                    finally
                    {
                        Startup.LockAllSheets(sheet);
                    }
                }
                // These flags are set after the loop regardless of whether any sheet failed, and
                // FullViewLinkData becomes the active LinkElementData.
                linksAlreadyReplaced = true;
                DataMigrationHelper dataMigrationHelper = new DataMigrationHelper();
                dataMigrationHelper.WriteIsTriggered();
                LinkElementData = FullViewLinkData;
            }
        }

        /// <summary>
        /// For each layout on the sheet, walks the table placeholder's columns and rebuilds the
        /// cash and cash equivalents formulas: the last row, as closing balance, sums the two rows
        /// above it, and the row above it, as opening balance, links to the next column's closing
        /// balance.
        /// </summary>
        public static void SetCustomFormulaForCashAndCashEqui(Microsoft.Office.Interop.Excel.Worksheet curWs)
        {
            Startup.UnlockAllSheets(curWs.Name);
            try
            {
                Microsoft.Office.Interop.Excel.Worksheet trgtWs = curWs;
                LayoutEditorBL BL = new LayoutEditorBL();
                List<LayoutDetails> layoutList = BL.GetLayoutDetailsFromSheet(trgtWs.Name, true);
                if (layoutList != null)
                {
                    for (int i = 0; i < layoutList.Count; i++)
                    {
                        LayoutDetails layout = layoutList[i];
                        // Current period dates are formatted dd/MM/yyyy so they can be compared as
                        // strings with the text of the #STDT# and #ENDT# cells.
                        string currentStartDt = GetPlaceholderValue.GlobalCurrentStartDate().ToString("dd/MM/yyyy");
                        string currentEndDt = GetPlaceholderValue.GlobalCurrentEndDate().ToString("dd/MM/yyyy");

                        //HANDLING EXISTING CUSTOM FORMULAE FOR CASH AND CASH EQUIVALENT
                        if (layout != null)
                        {
                            Placeholder coaPh = layout.GetPrecedencePlaceholder("#PRIM#");

                            // The closing balance row is the table's last row and the opening
                            // balance row is the one directly above it.
                            int startRow = layout.TablePlaceholder.EndRow;
                            int yearRow = layout.TablePlaceholder.EndRow - 1;
                            int startCol = layout.TablePlaceholder.StartCol.Asc();
                            while (startCol <= layout.TablePlaceholder.EndCol.Asc())
                            {
                                PrimaryElement pe = GetPlaceholderValue.GetPrimaryElementForCell(startCol.Chr(), startRow, ref trgtWs, ref layout, coaPh, true);
                                if (pe != null && (pe.ElHref.ElementId() == "ifrs-full_CashAndCashEquivalents" || pe.ElHref.ElementId() == "ifrs-smes_CashAndCashEquivalents") && pe.LabelRole == "http://www.xbrl.org/2003/role/periodEndLabel")
                                {

                                    Range rngtoCallCulcu = trgtWs.Range[startCol.Chr() + startRow];
                                    bool HasBLAccount = false;
                                    // For column D with end row 20 this builds "1*D19+1*D18".
                                    string culFormulaStr = "1*" + startCol.Chr() + (startRow-1) + "+1*" + startCol.Chr() + (startRow - 2);
                                    // When SetFormulaFormatForRange reports HasBLAccount, the
                                    // label cell in the #PRIM# placeholder's start column on the
                                    // same row is bolded and shaded as a total.
                                    CalculationSheetHelper.SetFormulaFormatForRange(false, rngtoCallCulcu, "=" + culFormulaStr, false, out HasBLAccount);
                                    if (HasBLAccount)
                                    {
                                        Microsoft.Office.Interop.Excel.Range rng1 = trgtWs.Range[coaPh.StartCol + (startRow)];
                                        rng1.Font.Bold = true;

                                        rng1.Interior.ColorIndex = GenerateFormat.TotalCellBgColor;
                                    }
                                }

                                pe = GetPlaceholderValue.GetPrimaryElementForCell(startCol.Chr(), yearRow, ref trgtWs, ref layout, coaPh, true);
                                if (pe != null && (pe.ElHref.ElementId() == "ifrs-full_CashAndCashEquivalents" || pe.ElHref.ElementId() == "ifrs-smes_CashAndCashEquivalents") && pe.LabelRole == "http://www.xbrl.org/2003/role/periodStartLabel")
                                {
                                    Placeholder stDt = layout.GetPrecedencePlaceholder("#STDT#");
                                    Placeholder enDt = layout.GetPrecedencePlaceholder("#ENDT#");
                                    if (stDt != null && enDt != null)
                                    {
                                        string firstDt = (Convert.ToString(trgtWs.Range[startCol.Chr() + stDt.StartRow].Value2));
                                        string afterFirstDt = (Convert.ToString(trgtWs.Range[startCol.Chr() + enDt.StartRow].Value2));
                                        // Acts only on a column whose start and end date cells
                                        // match the global current period exactly as text.
                                        if (firstDt == currentStartDt && afterFirstDt == currentEndDt)
                                        {
                                            Range rngtoCallCulcu = trgtWs.Range[startCol.Chr() + yearRow];
                                            Microsoft.Office.Interop.Excel.Range rng1 = trgtWs.Range[coaPh.StartCol + (yearRow)];
                                            if (!_IsFirstyrIPO)
                                            {
                                                bool HasBLAccount = false;
                                                // For sheet CF, column D and end row 20 this builds
                                                // ='CF'!E20; quoting the sheet name keeps names
                                                // containing spaces valid.
                                                string culFormulaStrSt = "'" + trgtWs.Name + "'!" + (startCol + 1).Chr() + startRow;
                                                CalculationSheetHelper.SetFormulaFormatForRange(false, rngtoCallCulcu, "=" + culFormulaStrSt, false, out HasBLAccount);
                                                if (HasBLAccount)
                                                {

                                                    rng1.Font.Bold = true;

                                                    rng1.Interior.ColorIndex = GenerateFormat.TotalCellBgColor;
                                                }
                                            }
                                            else
                                            {
                                                // When _IsFirstyrIPO is set, the opening balance
                                                // cell is unlocked and emptied, and both it and its
                                                // label are reset to white with no bold.
                                                rngtoCallCulcu.Locked = false;
                                                rngtoCallCulcu.Value2 = null;
                                                rngtoCallCulcu.Interior.ColorIndex = ExcelColor2003.White;
                                                rng1.Font.Bold = false;
                                                rng1.Interior.ColorIndex = ExcelColor2003.White;

                                            }

                                        }
                                    }
                                }
                                startCol++;
                            }
                        }
                        //END HANDLING
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // Relocks the sheet whether the formulas were set or an exception was rethrown.
                Startup.LockAllSheets(curWs.Name);
            }
        }

        /// <summary>
        /// Runs the text through TidyNet with XHTML and XML output and UTF-8 encoding, returning
        /// the tidied text, or the input unchanged when Tidy writes no output.
        /// </summary>
        public static string convertIntoXHTML(string wholeText)
        {
            try
            {
                // Changes the current directory for the whole process, so relative paths used
                // afterwards resolve against the application folder.
                Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
                {
                    TidyNet.Tidy tidy = new TidyNet.Tidy();
                    tidy.Options.DocType = TidyNet.DocType.Auto;
                    tidy.Options.Xhtml = true;
                    tidy.Options.XmlOut = true;
                    tidy.Options.MakeClean = true;
                    tidy.Options.TidyMark = false;
                    tidy.Options.QuoteNbsp = false;
                    tidy.Options.LogicalEmphasis = true;
                    tidy.Options.LiteralAttribs = false;
                    tidy.Options.FixBackslash = true;
                    tidy.Options.DropEmptyParas = true;
                    tidy.Options.QuoteAmpersand = true;
                    tidy.Options.CharEncoding = TidyNet.CharEncoding.UTF8;
                    TidyNet.TidyMessageCollection messs = new TidyNet.TidyMessageCollection();
                    MemoryStream input = new MemoryStream();
                    MemoryStream output = new MemoryStream();
                    //Put text into the Stream
                    byte[] buffer = System.Text.Encoding.UTF8.GetBytes(wholeText);
                    input.Write(buffer, 0, buffer.Length);
                    //Read it from the beginning
                    input.Position = 0;

                    tidy.Parse(input, output, messs);
                    if (output != null && output.CanRead && output.Length > 0)
                    {
                        string opStr = System.Text.Encoding.UTF8.GetString(output.ToArray());
                        return opStr;
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return wholeText;
        }


        public static List<string> GetCustomLabelRoleElrParts(ref string rolePrefixPart)
        {
            List<string> allUniqueElrs = new List<string>();
            if (TaxonomyLoader.TaxonomyManaging._DTS != null)
            {
                TaxonomyLoader.TaxonomyManaging mgt = new TaxonomyLoader.TaxonomyManaging();

                List<TaxonomyLoader.RoleRef> roles = mgt.GetAllUniqueLabelRoleRefs();
                if (roles != null)
                {
                    foreach (TaxonomyLoader.RoleRef rl in roles)
                    {
                        if (rl.RoleUri.Contains("www.xbrl.org"))
                            continue;
                        if (string.IsNullOrEmpty(rolePrefixPart))
                            rolePrefixPart = rl.RoleUri.Replace(rl.RoleUri.ElrPart(), "");
                        allUniqueElrs.Add(rl.RoleUri.ElrPart());
                    }
                }
            }
            return allUniqueElrs;
        }

        /// <summary>
        /// Null or empty input gives an empty SecureString; MakeReadOnly means any later AppendChar
        /// throws InvalidOperationException.
        /// </summary>
        public static System.Security.SecureString ConvertToSecureString(string p)
        {
            System.Security.SecureString retVal = new System.Security.SecureString();
            if (!string.IsNullOrEmpty(p) )
            {

                foreach (char c in p)
                {
                    retVal.AppendChar(c);
                }
               
            }
            retVal.MakeReadOnly();
            return retVal;
        }

        public static string SecureStringToString(System.Security.SecureString value)
        {
            // Copies the secret into an unmanaged BSTR; the finally block frees it after the
            // managed string has been built, even when that fails. A null value throws
            // ArgumentNullException before the try.
            IntPtr valuePtr = System.Runtime.InteropServices.Marshal.SecureStringToBSTR(value);
            try
            {
                return System.Runtime.InteropServices.Marshal.PtrToStringBSTR(valuePtr);
            }
            catch
            {
                return string.Empty;
            }
            finally
            {
                System.Runtime.InteropServices.Marshal.FreeBSTR(valuePtr);
            }
        }
        /// <summary>
        /// Returns each line of the file as raw text rather than split fields, because ReadLine
        /// ignores the delimiter and quote settings; any failure, such as a missing file, returns
        /// null instead of an empty list.
        /// </summary>
        public static List<string> GetCSVContentList(string csvFile)
        {
            try
            {
                List<string> retFileData = new List<string>();
                using (Microsoft.VisualBasic.FileIO.TextFieldParser parser = new Microsoft.VisualBasic.FileIO.TextFieldParser(csvFile))
                {
                    parser.CommentTokens = new string[] { "" };
                    parser.SetDelimiters(new string[] { "," });
                    parser.HasFieldsEnclosedInQuotes = true;

                    // Read the file fields.
                    while (!parser.EndOfData)
                    {
                        string fields = parser.ReadLine();
                        retFileData.Add(fields);
                    }
                }
                return retFileData;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Returns null when the ExemptHypercube XML is unavailable and an empty list when it has
        /// no exempt elements; only child elements named "exempt" are read, and a missing attribute
        /// throws.
        /// </summary>
        public static List<ExemptHyp> GetExemptHypercubes()
        {
            XDocument doc = GetXml("ExemptHypercube");
            List<ExemptHyp> list = null;
            if (doc != null)
            {
                list = new List<ExemptHyp>();
                foreach (XElement member in doc.Root.Elements())
                {
                    if (member.Name == "exempt")
                    {
                        ExemptHyp hyp = new ExemptHyp();
                        hyp.Hypercube = member.Attribute("hypercube").Value;
                        hyp.Axis = member.Attribute("axis").Value;
                        hyp.Member = member.Attribute("member").Value;
                        // Only the exact lowercase text "true" counts as checked, so "True" or "1"
                        // gives false.
                        hyp.IsChecked = member.Attribute("checked").Value == "true" ? true : false;
                        list.Add(hyp);
                    }
                }
            }
            return list;
        }
    }
}
