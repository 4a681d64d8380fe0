using System;
using System.Linq;
using Microsoft.Office.Interop.Excel;
using Excel = Microsoft.Office.Interop.Excel;
using System.Windows.Forms;
using iFile.iFileCustom.Utility;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;
using System.IO.Compression;
using TaxonomyLoader;

namespace iFile.iFileCore.Classes
{
    #region Public Functions

    internal partial class CommonData
    {
        /// <summary>
        /// gets the column for currency layout cell from the given layout for Section c layout
        /// </summary>
        /// <param name="lyt"></param>
        /// <param name="currWs"></param>
        /// <returns></returns>
        public static int getLastColumnOfCurrencyForSectionCLayout1(LayoutDetails lyt, Excel.Worksheet currWs)
        {
            int currentCol = lyt.GetActualEndCol().Asc() + 1;
            string col = Convert.ToString(currWs.Range[currentCol.Chr() + lyt.StartRow,Type.Missing].Value2);
            while (!string.IsNullOrEmpty(col))
            {
                // The column index advances in steps of two; reading stops at the first blank cell
                // in the layout start row.
                currentCol = currentCol + 2;
                col = Convert.ToString(currWs.Range[currentCol.Chr() + lyt.StartRow, Type.Missing].Value2);

            }
            // This steps back one column from the blank cell, e.g. a blank at column 9 returns 8.
            currentCol = currentCol - 1;
            return currentCol;
        }


        /// <summary>
        /// Check and return true if the layout of the active cell is the AR indebtedness layout
        /// </summary>
        /// <param name="row"></param>
        /// <param name="column"></param>
        /// <param name="lyt"></param>
        /// <returns></returns>
        public static bool IsCurrencyCellInSectionCLayout1(int row, string column, ref LayoutDetails lyt)
        {
            bool ret = false;
            Excel.Worksheet ws = CommonData._WORKBOOK.Application.ActiveSheet;
            int currentrow = ws.Application.ActiveCell.Row;
            string currentcol = ws.Application.ActiveCell.Column.Chr();
            Placeholder ph = null;
            lyt = null;
            //To get Note type
            string currentCol = "D";
            int currentRow = currentrow;
            SheetDetails shtDetail = null;
            // This fills ph, lyt and shtDetail for the given cell; lyt stays null when the cell is
            // not in a layout.
            ActionToolMenu.GetPlaceholderLayoutForCell(ref currentCol, ref currentRow, ref ph, ref lyt,ref shtDetail);

            if (lyt != null)
            {
                if (IsARIndebtednessLayout1(lyt))
                {
                    ret = true;
                }
            }
            return ret;
        }

        /// <summary>
        /// To reset the totals formulas if any domain data has changed
        /// </summary>
        /// <param name="lyt"></param>
        /// <param name="ws"></param>
        public static void ResetTotalRowFormulaCalculationForDomainChanges(LayoutDetails lyt,Excel.Worksheet ws)
        {
            if(IsARIndebtednessLayout1(lyt))
            {
                // The first column of the table is skipped, so totals are written only from the
                // second column to EndCol.
                for (int i=lyt.TablePlaceholder.StartCol.Asc()+1;i<=lyt.TablePlaceholder.EndCol.Asc();i++)
                {
                    Excel.Range rng = ws.Range[i.Chr() + lyt.TablePlaceholder.StartRow];
                    //check the last row is protected or not -- if protected then we need not to re-write the formulae
                    if (Convert.ToInt32(rng.Interior.ColorIndex) != 37)
                        continue;
                  
                    
                    try
                    {
                        // The column total sits in the top row and sums the rows below it, e.g.
                        // StartRow 10 and EndRow 15 in column C gives =SUM(C11:C15).
                        string formula = "=SUM(" + i.Chr() + (lyt.TablePlaceholder.StartRow+1) + ":" + i.Chr() + lyt.TablePlaceholder.EndRow + ")";
                       
                        ws.Range[i.Chr() + lyt.TablePlaceholder.StartRow].Value2 = formula;
                    }
                    catch(Exception ex)
                    {
                        throw ex;
                    }
                }

            }
            else if(isARSectionE_ii(lyt))
            {
                // Every column of the table from StartCol to EndCol is a candidate for a total
                // here.
                for (int i = lyt.TablePlaceholder.StartCol.Asc(); i <= lyt.TablePlaceholder.EndCol.Asc(); i++)
                {
                    Excel.Range rng = ws.Range[i.Chr() + lyt.TablePlaceholder.EndRow];
                    //check the last row is protected or not -- if protected then we need not to re-write the formulae
                    if (Convert.ToInt32(rng.Interior.ColorIndex) != 37)
                        continue;
                  

                    try
                    {
                        // The column total sits in the last row and sums the rows above it, e.g.
                        // StartRow 10 and EndRow 15 in column C gives =SUM(C10:C14).
                        string formula = "=SUM(" + i.Chr() + lyt.TablePlaceholder.StartRow + ":" + i.Chr() + (lyt.TablePlaceholder.EndRow-1) + ")";
                       
                        ws.Range[i.Chr() + lyt.TablePlaceholder.EndRow].Value2 = formula;
                    }
                    catch (Exception ex)
                    {
                        throw ex;
                    }
                }

            }
            
        }

        /// <summary>
        /// reset the serial numbers in first columns against employees after domain changes
        /// </summary>
        /// <param name="lyt"></param>
        /// <param name="ws"></param>
        public static void ResetTypedDomainMemberAfterDomainChanges(LayoutDetails lyt, Excel.Worksheet ws,string serialNumbercolumn)
        {
            // Indebtedness layout 2 keeps its existing serial numbers and is left unchanged.
            if (IsARIndebtednessLayout2(lyt))
                return;

           int startRow=lyt.TablePlaceholder.StartRow;
           int endRow=lyt.TablePlaceholder.EndRow;
           bool islastSubTotal = isARSectionE_ii(lyt);
           if (IsARIndebtednessLayout1(lyt))
           {
               // The first table row holds the totals for this layout, so numbering starts one row
               // lower.
               startRow = startRow + 1;
           }
           else if(islastSubTotal)
           {
               // The last table row holds the totals for this layout, so it gets no serial number.
               endRow = endRow - 1;
           }
           Excel.Range rng=ws.Range[serialNumbercolumn+startRow,serialNumbercolumn+endRow];
           // There is one entry per cell in the target range; a 2-D array lets the whole column be
           // written in a single Value2 assignment.
           object[,] arr = new string[rng.Count, 1];
           for (int i = 0; i < arr.Length; i++)
           {
               // Serial numbers are zero-padded to four digits, so the first row gets 0001 and the
               // twelfth gets 0012.
               arr[i, 0] = (i + 1).ToString("0000");
           }

            rng.Value2 = arr;

            string copyColumn=SheetCustomization.GetCopyColumn(serialNumbercolumn, ws.Name, lyt.LayoutName);
            if (SheetCustomization.IsChildCopyColumnCheck(ws.Name, lyt.LayoutName, copyColumn))
            {
                // The copy column starts at TablePlaceholder.StartRow, not at the adjusted
                // startRow, so for layout 1 it covers one row more than arr holds.
                Excel.Range copyRange = ws.Range[(serialNumbercolumn.Asc() + 1).Chr() + lyt.TablePlaceholder.StartRow, (serialNumbercolumn.Asc() + 1).Chr() + endRow];
                copyRange.Value2 = arr;
                copyRange.Locked = true;
            }

        }

        /// <summary>
        /// returns the last row count for which the package is generated
        /// </summary>
        /// <param name="lyt"></param>
        /// <returns></returns>
        public static int getActualLayoutEndRow(LayoutDetails lyt)
        {
            int endRow=lyt.TablePlaceholder.EndRow;
            bool isLastRowToAvoid = isARSectionE_ii(lyt);
            if(isLastRowToAvoid)
            {
                // The last row of this layout is a total row, so it is not counted as a data row.
                endRow = endRow - 1;
            }
            return endRow;

        }

        /// <summary>
        /// Get Full Statment Label as per package name
        /// </summary>
        /// <returns></returns>
        public static string getFullStatmentLabelAsPerPackageName(bool withTrailingSpace)
        {
            string packageName = "";
          
            // Any package name not listed falls through to the plain financial statements label.
            // Every label starts with a leading space.
            if(_PackageName== "EA")
            {
                packageName = " Full set of exemption application";
            }
            else if (_PackageName == "AR")
            {
                
                packageName = " Full set of annual return";
            }

            else if (_PackageName == "AR1965")
            {

                packageName = " Full set of annual return 1965";
            }
            else if (_PackageName == "FS1965")
            {

                packageName = " Full set of financial statements 1965";
            }
            else
            {
                packageName = " Full set of financial statements";
            }
           
            if (withTrailingSpace)
            {
                packageName = packageName + " ";
            }
            return packageName;
           
        }

        /// <summary>
        /// Updates the serial number for annexur sheet only
        /// used when a domain member is removed form the domain list
        /// </summary>
        public static void UpdateSerialNumber()
        {
            int actRow=getAnnextureStartRowNo();
            string shname = GetAnnextureSheetName();
            try
            {
                Excel.Worksheet ws = ((Excel.Sheets)_WORKBOOK.Sheets)[shname];
                // The sheet is unlocked before writing and locked again afterwards. If an
                // exception is thrown in between, the catch swallows it and the sheet stays
                // unlocked.
                Startup.UnlockAllSheets(shname);
            
                // This stores the last data row so other code can use it after renumbering.
                _AnnextureLastRowNo = GetLastRowOFAnnexture(ref ws);
                int srno = 1;
                for (int i = actRow; i <= _AnnextureLastRowNo; i++)
                {
                    Excel.Range designation = ws.Range["A" + i];
                    // Numbering restarts at 1 from the first editable row, so gaps left by removed
                    // members are closed.
                    designation.Value = srno;
                    designation.Locked = true;
                   
                    srno = srno + 1;
                }
                Startup.LockAllSheets(shname);
               
            }
            catch (Exception)
            {

            }
           

        }

        /// <summary>
        /// return the row that has ends the annexture sheet
        /// </summary>
        /// <param name="actWs"></param>
        /// <returns></returns>
        public static int GetLastRowOFAnnexture(ref Excel.Worksheet actWs)
        {
            int actRow = getAnnextureStartRowNo();
            string designation = "";
            int lastRow = -1;
            // The scan starts one row below the start row and runs until a column A cell reads
            // "#EndRow". With no marker the read fails past the sheet's last row and -1 is
            // returned, so a sheet that is no annexure refuses the annexure actions.
            do
            {
                actRow = actRow + 1;
                try
                {
                    designation = Convert.ToString(actWs.Range["A" + actRow, Type.Missing].Value2);
                }
                catch
                {
                    return lastRow;
                }
            } while (designation != "#EndRow");
            // This returns the row just above the "#EndRow" marker.
            actRow = actRow - 1;
            lastRow = actRow;
            return lastRow;
        }

        /// <summary>
        /// Get the ARCSV File Name on unlocking layout
        /// </summary>
        /// <param name="lyt"></param>
        /// <returns></returns>
        public static string GetARCSVFileName(LayoutDetails lyt)
        {

            string rptName = FilingInformationElementData.GetValue(FilingInfoConstant.ReportNameElement);
            string NEwRegisID = FilingInformationElementData.GetValue(FilingInfoConstant.NewRegIDElement);
            string FileName;
            //Find the file details with LayoutName in the list
            Layout_FileDetails lytFileDetails =  layoutFileName.Find(delegate (Layout_FileDetails currentlyt)
            {
                // The match needs both the layout name and the current report name. Find returns
                // the first match, or null when there is none.
                return (currentlyt.LayoutName == lyt.LayoutName && currentlyt.PackageName == rptName) ? true : false;
            });

            if(lytFileDetails != null )
            {
                // The name has the form FileName_Report_RegistrationID_yyyyMMdd, using the global
                // period end date.
                FileName = lytFileDetails.FileName + "_" + rptName + "_" + NEwRegisID + "_" + GetPlaceholderValue.GlobalCurrentEndDate().ToString("yyyyMMdd");

                return FileName;
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Get the ARCSV Layout Name for the given file name
        /// </summary>
        /// <param name="FileName"></param>
        /// <returns></returns>
        public static string GetARCSVLayoutName(string FileName)
        {

            string rptName = FilingInformationElementData.GetValue(FilingInfoConstant.ReportNameElement);
            //Find the file details with FileName in the list
            Layout_FileDetails lytFileDetails = layoutFileName.Find(delegate (Layout_FileDetails currentlyt)
            {
                // This is a substring match, so the first entry whose file name appears anywhere
                // in the given name wins.
                return (FileName.Contains(currentlyt.FileName) && currentlyt.PackageName == rptName) ? true : false;
            });

            if (lytFileDetails != null)
            {
                return lytFileDetails.LayoutName;
            }
            else
            {
                return string.Empty;
            }
        }
        #endregion
        #region Private Functions
        /// <summary>
        /// returns the sheet name assoictaed with the current package
        /// </summary>
        /// <returns></returns>
        public static string GetAnnextureSheetName()
        {
            if (_PROJECTCONFIG.AnnextureName == AnnextureNameKey.BOAnnexure)
            {
                return "BO Annexure";
            }
            else if (_PROJECTCONFIG.AnnextureName == AnnextureNameKey.SeniorManagementAnnexure)
            {
                return "Senior Management Annexure";
            }
            else if (_PROJECTCONFIG.AnnextureName == AnnextureNameKey.NomineeDirectorAnnexure)
            {
                return "Nominee Director Annexure";
            }
            else
            {
                // An unknown annexure key gives an empty name, and the sheet lookup that uses it
                // then fails.
                return "";
            }
        }

        /// <summary>
        /// returns the lastrow where the header has been already placed
        /// these last rows will be locked by default and the next rows having serial numbers will be left for editing
        /// </summary>
        /// <returns></returns>
        public static int getAnnextureLastTopLableRow()
        {
            // The top header labels sit two rows above the first editable row.
            int rowNo =getAnnextureStartRowNo()-2;
            return rowNo;
        }

        /// <summary>
        /// returns the last rows where the annexture hidden labels have been added
        /// these last rows will be locked by default and the next rows having serial numbers will be left for editing
        /// </summary>
        /// <returns></returns>
        public static int getAnnextureHiddenLabelRow()
        {
            // The hidden labels sit in the row directly above the first editable row.
            int rowNo = getAnnextureStartRowNo() - 1;
            return rowNo;
        }

        /// <summary>
        /// returns the annexture start row for editing of the domain list
        /// </summary>
        /// <returns></returns>
        public static int getAnnextureStartRowNo()
        {
            // Editable annexure rows start at row 7. The header and hidden label rows are worked
            // out from this value, so changing it moves them too.
            int actRow = 7;
            return actRow;
        }
        /// <summary>
        /// Will lock the given range
        /// </summary>
        /// <param name="rng"></param>
        public static void AnnextureLockRange(Excel.Range rng)
        {
            // Dotted diagonal borders mark the range as locked for the user, in addition to
            // setting Locked.
            rng.Borders[Excel.XlBordersIndex.xlDiagonalDown].LineStyle = Excel.XlLineStyle.xlDot;
            rng.Borders[Excel.XlBordersIndex.xlDiagonalDown].Color = GenerateFormat.lightDigonalBorderColor;

            rng.Borders[Excel.XlBordersIndex.xlDiagonalUp].LineStyle = Excel.XlLineStyle.xlDot;
            rng.Borders[Excel.XlBordersIndex.xlDiagonalUp].Color = GenerateFormat.lightDigonalBorderColor;
            rng.Locked = true;

        }
        #endregion
    }
}
