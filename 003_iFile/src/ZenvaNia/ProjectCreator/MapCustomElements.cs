/*
 * Maps cell codes in workbook tables to taxonomy datapoints read from an XML file the user
 * chooses. SetCustomElements deserializes a list of Datapoint records, then walks the table range
 * of each layout on every qualifying sheet. It matches the trimmed text of each remaining cell
 * against a CellCode, records a CustomRange with the datapoint's primary and dimension hrefs, and
 * clears the matched cell. All matches are handed to LayoutData in one call at the end. Screen
 * updating is off during the scan and is restored in finally, along with a garbage collection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using iFile.Classes;
using Excel = Microsoft.Office.Interop.Excel;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using System.Windows.Forms;

namespace ZenvaNia.ProjectCreator
{
    public class MapCustomElements
    {

        #region Set Custom Elements
        public static void SetCustomElements()
        {

            OpenFileDialog OFD = new OpenFileDialog();
            OFD.Filter = "Serialized XML File(*.xml)|*.xml";


            // Cancelling the dialog leaves the method without any message.
            if (OFD.ShowDialog() == DialogResult.OK)
            {
                if (File.Exists(OFD.FileName))
                {


                    List<Datapoint> lstDatapoints = null;
                    // Any deserialization error is reported as a single failure message before any
                    // sheet is touched.
                    if (DeserializeDatapoints(ref lstDatapoints, OFD.FileName))
                    {
                        List<CustomRange> lstRangesToWrite = new List<CustomRange>();
                        List<CustomRange> lstRangesNotToWrite = new List<CustomRange>();
                        try
                        {
                            CommonData._WORKBOOK.Application.ScreenUpdating = false;
                            foreach (Excel.Worksheet ws in CommonData._WORKBOOK.Sheets)
                            {
                                // Sheet names are upper-cased before the lookup, so the locked
                                // names must be stored in upper case to match.
                                if (CommonData._LOCKEDSHEETNAMES.Contains(ws.Name.ToUpper()))
                                {
                                    continue;
                                }

                                if (!SheetEditorBL.IsiFileSheet(ws.Name))
                                {

                                    continue;
                                }
                                // Excel's xlSheetVisible is -1, so hidden and very hidden sheets
                                // are skipped.
                                if (Convert.ToInt32(ws.Visible) != -1)
                                {
                                    continue;
                                }

                                SheetEditorBL editorBL = new SheetEditorBL();
                                SheetDetails sheet = editorBL.GetSheetDetails(ws.Name, true, true);
                                if (!sheet.IsActive)
                                {
                                    continue;
                                }


                                for (int iLayout = 0; iLayout < sheet.Layouts.Count; iLayout++)
                                {

                                    LayoutDetails layout = sheet.Layouts[iLayout];


                                    LayoutEditorBL layoutEditBL = new LayoutEditorBL();

                                    // Columns that hold placeholders are collected once per layout
                                    // and excluded from matching.
                                    List<string> lstPlaceholderCols = layoutEditBL.GetPlaceholderColumnsInTable(layout);

                                    for (int row = layout.TablePlaceholder.StartRow; row <= layout.TablePlaceholder.EndRow; row++)
                                    {




                                        #region Hide Ignore Logic for BRADENO

                                        // A row is skipped when it is hidden, tested through its
                                        // cell in the table's start column.
                                        if (Convert.ToBoolean(ws.get_Range(layout.TablePlaceholder.StartCol + row).EntireRow.Hidden))
                                        { continue; }

                                        #endregion

                                        // Walks columns by number from the table's start to its
                                        // end, converting each number back to a letter to build
                                        // addresses such as "D" + 12.
                                        for (int col = layout.TablePlaceholder.StartCol.Asc(); col <= layout.TablePlaceholder.EndCol.Asc(); col++)
                                        {

                                            string CellValue = "";
                                            string currCol = col.Chr();
                                            Microsoft.Office.Interop.Excel.Range cell = ws.get_Range(currCol + row);
                                            // Cells whose fill ColorIndex is 15 are skipped, along
                                            // with cells in hidden columns and placeholder
                                            // columns.
                                            int cellColor = (int)cell.Interior.ColorIndex;
                                            if (Convert.ToBoolean(cell.EntireColumn.Hidden))
                                            {
                                                continue;
                                            }


                                            if (lstPlaceholderCols.Contains(currCol))
                                                continue;
                                            if (cellColor == 15)
                                                continue;
                                            // Empty cells, cells that trim to nothing and cells
                                            // holding exactly "0" are not treated as codes.
                                            object objCellValue = cell.Value2;
                                            CellValue = objCellValue.ToNullString();
                                            if (objCellValue == null || objCellValue.ToString() == string.Empty)
                                            {
                                                continue;
                                            }

                                            CellValue = CellValue.Trim();

                                            if (string.IsNullOrEmpty(CellValue))
                                            {

                                                continue;
                                            }
                                            if (CellValue == "0")
                                            {
                                                continue;
                                            }

                                            CustomRange Cr = new CustomRange()
                                            {
                                                SheetName = ws.Name,
                                                CellAddress = currCol + row,
                                                LayoutName = layout.LayoutName
                                            };

                                            // Matching is exact and case-sensitive on the trimmed
                                            // text; when several datapoints share a code,
                                            // List.Find returns the first.
                                            Datapoint datapoint = lstDatapoints.Find(p => p.CellCode == CellValue);
                                            if (datapoint != null)
                                            {
                                                Cr.PrimaryHref = datapoint.Primary;
                                                // Dimension hrefs are joined with ":::", so
                                                // dimensions A and B give "A:::B", and an empty list
                                                // gives an empty string.
                                                Cr.DimensionHref = String.Join(":::", datapoint.DimensionList.ToArray());
                                                lstRangesToWrite.Add(Cr);
                                                // The matched cell is cleared once its mapping has
                                                // been recorded, so the code no longer sits in the
                                                // table.
                                                cell.Value2 = null;
                                            }

                                            else
                                            {
                                                // Unmatched cells are collected with their sheet,
                                                // address and layout but no hrefs.
                                                lstRangesNotToWrite.Add(Cr);
                                            }


                                        }
                                    }

                                }
                            }


                            // Written in one batch after every sheet has been scanned; an
                            // exception earlier in the scan skips this call, but cells already
                            // cleared stay cleared.
                            LayoutData.AddCustomDatapointToSheet(lstRangesToWrite);
                            System.Windows.Forms.MessageBox.Show("Ding!", "BRADENO iFile");
                        }
                        catch (Exception ex)
                        {
                            System.Windows.Forms.MessageBox.Show("Mapping custom elements failed: " + ex.Message, "BRADENO iFile");
                        }
                        finally
                        {
                            // Runs on both success and failure, so Excel's screen updating is
                            // always turned back on.
                            CommonData._WORKBOOK.Application.ScreenUpdating = true;
                            CommonData.GcCollect();
                        }
                    }

                    else
                    {
                        System.Windows.Forms.MessageBox.Show("Deserialization failed.", "BRADENO iFile");
                    }

                }
                else
                {
                    System.Windows.Forms.MessageBox.Show("File doesnt Exist.", "BRADENO iFile");
                }
            }

        }

        #endregion

        #region DeSerialize Datapoints
        /// <summary>
        /// Returns true and fills the ref list on success; on any exception it returns false and
        /// leaves the list as it was passed in.
        /// </summary>
        public static bool DeserializeDatapoints(ref List<Datapoint> lstDatapoints, string filePath)
        {
            try
            {
                XmlSerializer deserializer = new XmlSerializer(typeof(List<Datapoint>));
                TextReader tr = new StreamReader(filePath);
                // DTDs are rejected and no resolver is set, so no external entities are loaded
                // while reading the file.
                XmlReader xr = XmlReader.Create(tr, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null });
                object o = deserializer.Deserialize(xr);
                lstDatapoints = (List<Datapoint>)o;
                tr.Close();
                return true;

            }
            catch
            {

            }
            return false;
        }
        #endregion
    }

    #region Datapoint Class
    /// <summary>
    /// One mapping record from the XML file: a cell code, a primary href and any number of
    /// dimension hrefs. The constructor starts DimensionList empty, so Join still has a list when
    /// the XML has no dimension entries.
    /// </summary>
    [Serializable]
    public class Datapoint
    {
        public string CellCode { get; set; }
        public string Primary { get; set; }
        public List<string> DimensionList { get; set; }
        public Datapoint()
        {
            DimensionList = new List<string>();
        }
    }
    #endregion
}
