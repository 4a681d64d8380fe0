/*
 * Helpers on the CommonData partial class that read names, items and tables from the Excel
 * workbook and package the generated instance output. SaveInstanceDocument works on a folder of
 * generated files. It deletes files not listed in GenerateInstance.lstFinalFile and rewrites the
 * instance XML's schema reference to a bare file name. It then zips the folder to a user-chosen or
 * given path and recreates the folder empty. ARCSVCreate writes separator-delimited files from a
 * sheet's layout tables and adds their names to lstFinalFile, the same list SaveInstanceDocument
 * uses to decide which files to keep. FindItemsOnSheet brackets its sheet search with
 * LoadOptimizedSettings and RestoreSettings.
 */
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using iFile.iFileCustom.Classes;
using iFile.iFileCustom.Utility;
using iFile.iFileCustom;
using Office = Microsoft.Office;
using Application = Microsoft.Office.Interop.Excel.Application;
using DataTable = System.Data.DataTable;
using ICSharpCode.SharpZipLib.Zip;
using FilingInformation;

namespace iFile.iFileCore.Classes
{
    partial class CommonData
    {
        /// <summary>
        /// Retrieves the name of the specified range on worksheet
        /// </summary>
        /// <param name="ws">The worksheet.</param>
        /// <param name="rng">The range.</param>
        /// <returns>Name of the range</returns>
        public static string GetRangeName(ref Worksheet ws, ref Microsoft.Office.Interop.Excel.Range rng)
        {
            // Compares only the top-left row and column of each named range, so a larger range
            // starting at the same cell also matches; the first match wins.
            foreach (Name name in ws.Names)
            {
                if (name != null)
                {
                    try
                    {
                        // RefersToRange throws for names that do not refer to a range; the empty
                        // catch skips such names and keeps looping.
                        Microsoft.Office.Interop.Excel.Range checkRng = name.RefersToRange;
                        // A sheet-scoped name reads "Sheet!Name", and index 1 takes the part after
                        // '!'; a name without '!' throws and is skipped by the catch.
                        if (checkRng.Row == rng.Row &&
                            checkRng.Column == rng.Column)
                            return (name.Name.Split('!'))[1];
                    }
                    catch { }
                }
            }
            // Returned when no name on the sheet starts at the given cell.
            return string.Empty;
        }
        public static List<string> FindItemsOnSheet(string item)
        {
            // Paired with RestoreSettings in the finally block, so settings are restored even when
            // the search throws.
            LoadOptimizedSettings();
            List<string> lstAllItems = new List<string>();
            try
            {
                foreach (Worksheet ws in _WORKBOOK.Sheets)
                {
                    SheetDetails sheet = new SheetDetails(ws.Name);
                    // Sheets without a SheetID are not searched.
                    if (sheet.SheetID == null || sheet.SheetID == string.Empty) continue;
                    Worksheet objWorkSheet = _WORKBOOK.Sheets[ws.Name] as Worksheet;
                    List<string> ItemList = new List<string>();
                    ItemList = FindStringInExcel(item, objWorkSheet, false);
                    // Any exception ends the loop silently, so results gathered from earlier
                    // sheets are still returned.
                    if (ItemList.Count > 0) lstAllItems.AddRange(ItemList);
                }
            }
            catch { }
            finally
            {
                RestoreSettings();
            }
            return lstAllItems;
        }
        /// <summary>
        /// Gets the digits of the cell address, if you pass ' AC3' value it will return you '3'
        /// </summary>
        /// <param name="cell">The cell.</param>
        /// <returns>Return the digits of the cell address</returns>
        public static string GetRowNumber(string cell)
        {
            // Collects every digit anywhere in the text, not only trailing ones: "AC3" gives "3",
            // "A1B2" gives "12", and text without digits gives an empty string.
            string cellnames = string.Empty;

            foreach (char cellname in cell)
            {
                if (char.IsDigit(cellname))
                    cellnames += cellname;
            }
            return cellnames;
        }
        /// <summary>
        /// Gets the sheet names of all protected sheets in each application
        /// </summary>
        public static void GetLockSheetNames()
        {
            // Filled only on the first call; later calls leave the existing list untouched.
            if (_LOCKEDSHEETNAMES == null)
            {
                List<string> lst = new List<string>();
                lst.Add("MAINSHEET");
                lst.Add("STARTUP");
                lst.Add("DATA");
                lst.Add("+FOOTNOTETEXTS");
                lst.Add("+ELEMENTS");
                lst.Add("+LINEITEMS");
                _LOCKEDSHEETNAMES = lst;
            }
        }
        public static bool SaveInstanceDocument(string strFileNm, string OutputFileName)
        {
            String strID = GetPlaceholderValue.GetIdentifier();
            DateTime GCD = GetPlaceholderValue.GlobalCurrentEndDate();

            string dirstring = TempFolderPath.GetTempInstanceFolderPath();
            DirectoryInfo di = new DirectoryInfo(dirstring);
            GenerationDetails GenDetails = new GenerationDetails();
            // The instance XML is named after the schema file with its extension swapped, e.g.
            // schema "abc.xsd" gives "abc.xml" in the temp instance folder.
            string InstanceFileName = di.FullName + Path.GetFileNameWithoutExtension(GenDetails.SchemaFileName) + ".xml";
            try
            {
                // Deletes every file in strFileNm whose name is not in lstFinalFile, then clears
                // the list so a later call skips this pruning; any error is swallowed.
                if (GenerateInstance.lstFinalFile != null)
                {
                    foreach (string file in Directory.GetFiles(strFileNm))
                    {
                        string tempFileName = Path.GetFileName(file);
                        if (!GenerateInstance.lstFinalFile.Contains(tempFileName))
                        {
                            if (File.Exists(strFileNm + "\\" + tempFileName))
                                File.Delete(strFileNm + "\\" + tempFileName);
                        }
                    }
                    GenerateInstance.lstFinalFile = null;
                }
            }
            catch { }
            // Defaults to the file-name part of FullSchemaFileName and is replaced by the form's
            // EntryPointName when a form matches the report name and tax version.
            String schemafilename = Path.GetFileName(FullSchemaFileName);
            string schemaFullpath = FullSchemaFileName;
            string strReportName = FilingInformationElementData.GetValue(FilingInfoConstant.ReportNameElement);
            string taxVersion = FilingInformationElementData.GetValue(FilingInfoConstant.TaxVersionElementId);
            FormVersiondetails form = FormVersiondetails.GetFormVersionDetailsByVersion(strReportName, taxVersion);
            if (form != null)
                schemafilename = form.EntryPointName;
            string content = File.ReadAllText(InstanceFileName);
            // Only an exact match of the full schema path is replaced, e.g.
            // xlink:href="C:\s\abc.xsd" becomes xlink:href="abc.xsd"; if the text differs, the
            // file is written back unchanged.
            string ValuetoSearch = "xlink:href=\"" + schemaFullpath + "\"";
            string ValuetoReplace = "xlink:href=\"" + schemafilename + "\"";
            content = content.Replace(ValuetoSearch, ValuetoReplace);
            File.WriteAllText(InstanceFileName, content);

            // An empty output name selects the interactive path with dialog, label save and
            // message; otherwise the folder is zipped straight to OutputFileName.
            if (string.IsNullOrEmpty(OutputFileName))
            {
                SaveFileDialog saveFileDialog = new SaveFileDialog();
                saveFileDialog.Title = "Save XBRL document";
                saveFileDialog.Filter = "Zip folder(*.zip)|*.zip";
                saveFileDialog.FileName = GetInitialFileName();
                DialogResult dialogResult = saveFileDialog.ShowDialog();

                if (dialogResult == DialogResult.OK)
                {
                    if (saveFileDialog.FileName != string.Empty)
                    {
                        // The extension check ignores case: "report" becomes "report.zip", while
                        // "report.ZIP" is kept.
                        if (Path.GetExtension(saveFileDialog.FileName).ToLower() != ".zip")
                        {
                            saveFileDialog.FileName = saveFileDialog.FileName + ".zip";
                        }

                        var path = System.IO.Path.GetDirectoryName(saveFileDialog.FileName);
                        // Despite its name, this value keeps the ".zip" extension.
                        string fileNameWithoutExt = Path.GetFileName(saveFileDialog.FileName);
                        try
                        {
                            // Spaces become underscores, and runs of spaces collapse because empty
                            // entries are dropped: "My  Report.zip" becomes "My_Report.zip".
                            var split = fileNameWithoutExt.Split(new string[] { " " }, StringSplitOptions.RemoveEmptyEntries);
                            if (split != null && split.Length > 0)
                            {
                                fileNameWithoutExt = string.Empty;
                                foreach (var item in split)
                                {
                                    fileNameWithoutExt = fileNameWithoutExt + item + "_";
                                }
                                fileNameWithoutExt = fileNameWithoutExt.TrimEnd('_');
                            }
                        }
                        catch { }

                        iFile.Classes.CommonData.PackageZipFiles(strFileNm, path + "\\" + fileNameWithoutExt);
                        ActionAutoTag _objAAT = new ActionAutoTag();
                        // Workbook events are detached while company labels are saved and
                        // reattached afterwards.
                        _WORKBOOK.UnloadEvents();
                        _objAAT.SaveCompanyLabels(DataStructure.CompanyRegistrationNo);
                        _WORKBOOK.LoadEvents();
                        _objAAT = null;
                        MsgBox.Show(MessageResource.BP06_10_EM10, MessageBoxIcon.Asterisk);
                    }
                }
                else
                {
                    // On cancel nothing is zipped, but the folder is still emptied below.
                    MsgBox.Show(MessageResource.BP02_11_EM05, MessageBoxIcon.Asterisk);
                }
            }
            else
            {
                iFile.Classes.CommonData.PackageZipFiles(strFileNm, OutputFileName);
            }

            try
            {
                GC.Collect();
                // Removes the folder with all its contents and recreates it empty; failures are
                // ignored, and the method returns true on every path that reaches the end.
                Directory.Delete(strFileNm, true);
                Directory.CreateDirectory(strFileNm);
            }
            catch { }
            return true;
        }
        public static void ARCSVCreate(string sheetName)
        {
            // Layouts come from sheetName, but cell values are read from the workbook's active
            // sheet.
            DirectoryInfo di = new DirectoryInfo(TempFolderPath.GetTempInstanceFolderPath());
            GenerationDetails GenDetails = new GenerationDetails();
            SheetDetails ObjSheet = new SheetDetails(sheetName);
            LayoutEditorBL layout = new LayoutEditorBL();
            List<LayoutDetails> layoutDetail = layout.GetLayoutDetailsFromSheet(sheetName, true);
            int i;
            string arsection = string.Empty;
            Worksheet worksheet = _WORKBOOK.Application.ActiveSheet as Worksheet;
            _Worksheet myworkSheet = worksheet;
            Microsoft.Office.Interop.Excel.Range range = worksheet.UsedRange;
            string sectionE1CsvFile = string.Empty;
            foreach (LayoutDetails layoutdetail in layoutDetail)
            {
                string strForm = System.Configuration.ConfigurationManager.AppSettings["AppVersion"];
                string strSheetName = layoutdetail.LayoutName;
                string FileName = GetARCSVFileName(layoutdetail);
                string Paths = di.FullName + FileName+".csv";

                int EndRow = layoutdetail.TablePlaceholder.EndRow;
                int StartRow = layoutdetail.TablePlaceholder.StartRow;
                // StartCol is one less than Asc of the start column, so the header and row loops
                // cover one more column than the EndCol minus StartCol span.
                int StartCol = ExtensionMethods.Asc(layoutdetail.TablePlaceholder.StartCol) - 1;
                int EndCol = ExtensionMethods.Asc(layoutdetail.TablePlaceholder.EndCol);
                // The first AR1 Section E(i) layout remembers its CSV path so the second layout
                // can write into the same file.
                if (isAr1SectionE_i_Layout1(layoutdetail))
                {
                    sectionE1CsvFile = Paths;
                }
                // The second layout adds a line break to the remembered file instead of its own
                // header; this needs the first layout to come earlier in the list, otherwise the
                // path is empty.
                if (isAR1SectionE_i_layout2(layoutdetail))
                {
                    Paths = sectionE1CsvFile;
                    File.AppendAllText(Paths, Environment.NewLine);
                }
                else
                {
                    string HeaderValue = string.Empty;
                    for (i = StartCol; i <= EndCol; i++)
                    {
                        HeaderValue = HeaderValue + ExtensionMethods.Chr(i);
                        if (i != EndCol)
                            HeaderValue = HeaderValue + tabseprator;
                    }

                    // The header is Chr of each column index joined by tabseprator; AppendAllText
                    // keeps any content already in the file.
                    File.AppendAllText(Paths, HeaderValue);
                }
                // The range is read in one call and indexed from 1, so the cell at StartRow and
                // StartCol maps to (1,1).
                Array allValues = ReadAllValues(myworkSheet.Range[ExtensionMethods.Chr(StartCol) + StartRow, ExtensionMethods.Chr(EndCol) + EndRow]);
                string currentVal = string.Empty;
                for (int row = StartRow; row <= EndRow; row++)
                {
                    // Each row starts with a line break so it follows the header or the previous
                    // row.
                    var str = Environment.NewLine;
                    var str1 = string.Empty;
                    for (int col = StartCol; col <= EndCol; col++)
                    {
                        string cellvalue = Convert.ToString(allValues.GetValue(row - StartRow + 1, col - StartCol + 1));

                        if (!string.IsNullOrEmpty(cellvalue))
                        {
                            // Separators and line breaks inside cell text are replaced with spaces
                            // so one cell cannot split a column or a row.
                            if (cellvalue.Contains(tabseprator))
                            {
                                cellvalue = cellvalue.Replace(tabseprator, " ");
                            }
                            if (cellvalue.Contains(Environment.NewLine))
                            {
                                cellvalue = cellvalue.Replace(Environment.NewLine, " ");
                                cellvalue = cellvalue.Trim();
                            }
                            if (cellvalue.Contains("\n"))
                            {
                                cellvalue = cellvalue.Replace("\n", " ");
                                cellvalue = cellvalue.Trim();
                            }
                            str = str + cellvalue;
                            if (col != EndCol)
                                str = str + tabseprator;
                        }
                        else
                        {
                            // Empty cells still add a separator so later values keep their column
                            // positions.
                            if (col != EndCol)
                                str = str + tabseprator;
                        }
                    }
                    // The row is written only if, after trimming the leading line break and
                    // trailing separators, more than one field remains; values only in the first
                    // column, such as "x","","", trim to "x" and are skipped.
                    str1 = str.TrimStart(Environment.NewLine.ToCharArray());
                    str1 = str1.TrimEnd(tabseprator.ToCharArray());
                    str1 = str1.Trim();
                    if (str1.Split(tabseprator.ToCharArray()).Length > 1)
                        File.AppendAllText(Paths, str);
                }
                // Adds the CSV name to the keep list without a null check; the second Section E(i)
                // layout adds the same name again.
                GenerateInstance.lstFinalFile.Add(Path.GetFileNameWithoutExtension(Paths) + ".csv");
            }
        }
        public static bool ISCustomizedValidationApplicable(string sheetName, string rptName)
        {
            // Sheet names are compared case-insensitively and report names case-sensitively;
            // exactly five sheet and report pairs return true.
            return ((sheetName.ToLower() == "sectiond" && rptName == "AR2") ||
                (sheetName.ToLower() == "sectione_ii" && rptName == "AR1") || (sheetName.ToLower() == "sectione_i" && rptName == "AR1") || (sheetName.ToLower() == "sectione_ii" && rptName == "AR3") || (sheetName.ToLower() == "sectione_i" && rptName == "AR3"));
        }



    }
}
