/*
 * Turns content into Word documents through Office interop. OpenAndLoadExcelFile opens a workbook
 * read-only in a hidden Excel instance. It moves the used range of each visible, non-empty sheet
 * through the clipboard into a new landscape Word document, below a heading with the sheet name.
 * It then fits the tables, saves a .doc next to a new temp file and returns that path.
 * CommonData._IsExcelAsSourceDoc is true while the workbook is processed and is reset in finally.
 * ReadData saves a TextControl as a Word file, and ImportExcelWordConversion passes clipboard
 * content through a blank Word document. releaseObject frees the COM references.
 */
using iFile.iFileCore.Classes;
using Microsoft.Office.Interop.Excel;
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using TXTextControl;
using Application = Microsoft.Office.Interop.Excel.Application;
using Document = Microsoft.Office.Interop.Word.Document;
using Microsoft.Office.Interop;
using WdOrientation = Microsoft.Office.Interop.Word.WdOrientation;
using WdSaveFormat = Microsoft.Office.Interop.Word.WdSaveFormat;
using WdSaveOptions = Microsoft.Office.Interop.Word.WdSaveOptions;
using WdBreakType = Microsoft.Office.Interop.Word.WdBreakType;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace iFile.iFileCustom.Utility
{
    class ActionWordPageNumbers
    {
        /// <summary>
        /// Saves the control's content to filename in MS Word format, then shows message GEN_07.
        /// Any exception is rethrown to the caller, so the message appears only after a successful
        /// save.
        /// </summary>
        public static void ReadData(TextControl txc, string filename)
        {

            try
            {
                txc.Save(filename, TXTextControl.StreamType.MSWord);
                iFile.iFileCustom.Utility.MsgBox.Show(MessageResource.GEN_07, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Pastes the clipboard at the start of a new, empty Word document, then selects and copies
        /// the whole document back to the clipboard. Word is quit without saving, so the clipboard
        /// is the only result.
        /// </summary>
        public static void ImportExcelWordConversion()
        {
            object misValue = System.Reflection.Missing.Value;
            object doNotSaveChanges = Microsoft.Office.Interop.Word.WdSaveOptions.wdDoNotSaveChanges;
            Microsoft.Office.Interop.Word.Application wordApp =
                new Microsoft.Office.Interop.Word.Application();
            object properFormat = 0;
            object fileFormat = Microsoft.Office.Interop.Word.WdSaveFormat.wdFormatDocument;

            Microsoft.Office.Interop.Word.Document doc = wordApp.Documents.Add(ref misValue,
                                                                ref misValue, ref misValue, ref misValue);

            Microsoft.Office.Interop.Word.Range rg = doc.Range(ref properFormat, ref misValue);

            rg.Paste();


            doc.ActiveWindow.Selection.WholeStory();
            doc.ActiveWindow.Selection.Copy();

            // Close Word application
            wordApp.Quit(ref doNotSaveChanges, ref misValue, ref misValue);

        }

        public string OpenAndLoadExcelFile(string fileName, TextControl txtControl)
        {
            // The text control is cleared and set to overtype here; the rest of the method works
            // only with Word and Excel.
            txtControl.Text = string.Empty;
            txtControl.InsertionMode = TXTextControl.InsertionMode.Overtype;
            Application ExcelApp = null;
            Workbook xlWorkbook = null;
            Worksheet xlWorksheet = null;

            string cId;
            string cn;
            string sheetName;
            int fr;
            int lr;



            object misValue = System.Reflection.Missing.Value;
            object doNotSaveChanges = Microsoft.Office.Interop.Word.WdSaveOptions.wdDoNotSaveChanges;
            Microsoft.Office.Interop.Word.Application wordApp =
                new Microsoft.Office.Interop.Word.Application();
            object properFormat = 0;
            object fileFormat = Microsoft.Office.Interop.Word.WdSaveFormat.wdFormatDocument;
            object pageBreak = Microsoft.Office.Interop.Word.WdBreakType.wdPageBreak;
            object lineBreak = Microsoft.Office.Interop.Word.WdBreakType.wdLineBreak;
            Microsoft.Office.Interop.Word.Document doc = wordApp.Documents.Add(ref misValue,
                                    ref misValue, ref misValue, ref misValue);
            doc.PageSetup.Orientation = Microsoft.Office.Interop.Word.WdOrientation.wdOrientLandscape;

            Microsoft.Office.Interop.Word.Range rg = doc.Range(ref properFormat, ref misValue);
            // Clearing the clipboard before any copy keeps earlier clipboard content from being
            // pasted into the document.
            System.Windows.Forms.Clipboard.Clear();


            //// Start Code for Converting Excel TO Word File //

            try
            {
                ExcelApp = new Microsoft.Office.Interop.Excel.Application();

                ExcelApp.DisplayAlerts = false;
                iFile.iFileCore.Classes.CommonData._IsExcelAsSourceDoc = true;

                // The third argument opens the workbook read-only, and the "\t" delimiter is
                // passed as well. DisplayAlerts was turned off above so Excel shows no prompts.
                xlWorkbook = ExcelApp.Workbooks.Open(fileName, 0, true, 5, string.Empty,
            string.Empty, true, XlPlatform.xlWindows, "\t", false, false, 0, true, 1, 0);

                // For a workbook this check accepts, only cell A1 of the first sheet is copied,
                // and Excel is closed and released at once. The null workbook then stops the loop
                // below, so an empty Word document is still saved and its path returned.
                if (CommonData.IsiFileWorkbook(xlWorkbook))
                {
                    xlWorksheet = (Worksheet)xlWorkbook.Worksheets[1];
                    xlWorksheet.get_Range("A1").Copy();
                    if (xlWorkbook != null) xlWorkbook.Close(false, fileName, Missing.Value);
                    if (ExcelApp != null) ExcelApp.Quit();
                    releaseObject(xlWorksheet);
                    releaseObject(xlWorkbook);
                    releaseObject(ExcelApp);

                    xlWorksheet = null;
                    xlWorkbook = null;
                    ExcelApp = null;
                }
                int n = 10;

                // Worksheets are numbered from 1 in Excel interop. The null check ends the loop at
                // once when the workbook was released above.
                for (int wsn = 1; xlWorkbook != null && wsn <= xlWorkbook.Worksheets.Count; wsn++)
                {
                    xlWorksheet = (Worksheet)xlWorkbook.Worksheets[wsn];
                    if (xlWorksheet != null && xlWorksheet.Visible != XlSheetVisibility.xlSheetHidden && xlWorksheet.Visible != XlSheetVisibility.xlSheetVeryHidden)
                    {
                        System.Windows.Forms.Clipboard.Clear();
                        xlWorksheet.Select();

                        n++;

                        sheetName = xlWorksheet.Name;

                        xlWorksheet.UsedRange.Copy();

                        // Column numbers of the used range are turned into letters with Chr, and
                        // the row numbers are kept as ints to build the range address below.
                        cId = iFile.iFileCore.Classes.ExtensionMethods.Chr(xlWorksheet.UsedRange.Column);
                        cn = iFile.iFileCore.Classes.ExtensionMethods.Chr(xlWorksheet.UsedRange.Column + xlWorksheet.UsedRange.Columns.Count - 1);
                        fr = xlWorksheet.UsedRange.Row;
                        lr = fr + xlWorksheet.UsedRange.Rows.Count - 1;
                        // A used range of a single cell that holds no value counts as an empty
                        // sheet and adds no heading or page.
                        if ((cId == cn && fr == lr) && xlWorksheet.Range[cId + fr].Value2 == null)//empty sheet
                        {
                            continue;

                        }
                        // The address is built from the letters of the first and last columns, and
                        // from the first and last rows. For example, a range starting at B3 with 4
                        // columns and 5 rows gives B3:E7 when Chr maps 2 to B and 5 to E.
                        Microsoft.Office.Interop.Excel.Range rng = xlWorksheet.Range[cId + fr, cn + lr];
                        try
                        {
                            // Setting the number format can fail on some ranges. The error is
                            // swallowed so the sheet is still copied.
                            rng.NumberFormat = 0;
                        }
                        catch { }
                        rng.Copy();



                        // The break depends on the sheet index, not on whether an earlier sheet
                        // was written. If sheet 1 is hidden or empty, the first sheet written is
                        // still preceded by a page break.
                        if (wsn != 1)
                        {
                            rg.Start = rg.End;
                            rg.InsertBreak(ref pageBreak);
                        }



                        // Collapsing the range to its end before each insert appends the heading,
                        // line break and pasted table after the existing content instead of
                        // replacing it.
                        rg.Start = rg.End;

                        rg.Text = sheetName;

                        rg.Start = rg.End;
                        rg.InsertBreak(ref lineBreak);
                        rg.Paste();




                        // The clipboard is cleared after each sheet so the next sheet starts
                        // without stale content.
                        System.Windows.Forms.Clipboard.Clear();
                    }
                }

                // Every table is fitted to the window width so wide sheets fit across the
                // landscape page.
                foreach (Microsoft.Office.Interop.Word.Table table in doc.Tables)
                {
                    table.AutoFitBehavior(Microsoft.Office.Interop.Word.WdAutoFitBehavior.wdAutoFitWindow);
                }

                FileInfo fi = new FileInfo(fileName);

                // GetTempFileName creates an empty .tmp file. The .doc path reuses its directory
                // and base name, so tmp1A2.tmp gives tmp1A2.doc in the same folder.
                var otempFolder1 = System.IO.Path.GetTempFileName();

                var fInfo = new System.IO.FileInfo(otempFolder1);


                string filename1 = fInfo.DirectoryName + @"\" + System.IO.Path.GetFileNameWithoutExtension(fInfo.Name) + ".doc";

                object filename = filename1;



                doc.SaveAs(ref filename, ref fileFormat,
                           ref misValue, ref misValue, ref misValue, ref misValue,
                           ref misValue, ref misValue, ref misValue, ref misValue,
                           ref misValue, ref misValue, ref misValue, ref misValue,
                           ref misValue, ref misValue);

                // Word is quit after the save, so the returned path names a closed document on
                // disk.
                wordApp.Quit(ref doNotSaveChanges, ref misValue, ref misValue);

                return Convert.ToString(filename);


            }
            catch (Exception ex)
            {
                try
                {
                    // Errors while quitting Word are ignored so that the original exception is the
                    // one rethrown.
                    wordApp.Quit(ref doNotSaveChanges, ref misValue, ref misValue);
                }
                catch { }
                throw ex;
            }
            finally
            {
                // Excel is closed without saving, and the COM references are released even on
                // failure, so no Excel process stays running. Word is quit on the success path
                // and when the conversion fails.
                if (xlWorkbook != null) xlWorkbook.Close(false, fileName, Missing.Value);
                if (ExcelApp != null) ExcelApp.Quit();

                // The flag is reset on both success and failure, so it is true only while this
                // method runs.
                iFile.iFileCore.Classes.CommonData._IsExcelAsSourceDoc = false;

                if (xlWorksheet != null) releaseObject(xlWorksheet);
                if (xlWorkbook != null) releaseObject(xlWorkbook);
                if (ExcelApp != null) releaseObject(ExcelApp);

                xlWorksheet = null;
                xlWorkbook = null;
                ExcelApp = null;
            }
        }
        /// <summary>
        /// Releases one COM reference. A failure is logged and shown as message GEN_02 instead of
        /// being thrown, and a garbage collection runs in either case.
        /// </summary>
        private void releaseObject(object obj)
        {
            try
            {
                System.Runtime.InteropServices.Marshal.ReleaseComObject(obj);
                obj = null;
            }
            catch (Exception ex)
            {
                obj = null;
                ApplicationLog.WriteLog(ex);
                MsgBox.Show(MessageResource.GEN_02, ex);
            }
            finally
            {
                GC.Collect();
            }
        }
    }
}
