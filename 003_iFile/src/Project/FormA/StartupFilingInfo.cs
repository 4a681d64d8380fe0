/*
 * Moves filing metadata between this object and fixed cells in column F of the "FilingInfo"
 * worksheet, and fills that sheet's layout table from a separate metadata source. The constructor
 * binds the worksheet and records one cell address for each field. WriteToStartUpSheet pushes the
 * property values into those cells while the sheet is unprotected and then locks them;
 * ReadStartUpDetails pulls the same cells back into the properties. SetFilingInfoDetails does not
 * use the properties at all. It reads a StartUpMetaData instance, walks the rows of the sheet's
 * first layout table, matches each row's primary element to a taxonomy scoping question, and then
 * writes, colours and locks that row's cell.
 */
using System;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;
using iFile.Classes;
using iFile.Package;
using System.Collections.Generic;
namespace iFile.Project.FormA
{
    class StartupFilingInfo
    {
        /// <summary>
        /// The constructor binds this worksheet once, and both the write and read methods share it;
        /// SetFilingInfoDetails fetches the same "FilingInfo" sheet again for itself.
        /// </summary>
        Excel.Worksheet strUpSht = null;
        
        #region Public Properties

        public string Returnname { get; set; }

        public string Returncode { get; set; }

        public string Institutionname { get; set; }

        public string Institutioncode { get; set; }

        public string Institutioncategory { get; set; }

        public string Reportingcurrency { get; set; }

        public string Reportingfrequency { get; set; }

        public string Reportingstartdate { get; set; }

        public string Reportingenddate { get; set; }

        public string ReportingTime { get; set; }

        public string DailyFrequency { get; set; }

        public string Taxonomyversion { get; set; }

        public string Toolname { get; set; }

        public string Toolversion { get; set; }

        public string Reportingtype { get; set; }

        #endregion

        #region Private Properties

        /// <summary>
        /// These private properties hold cell addresses, not values: each one names the column F
        /// cell that stores its public counterpart, and the constructor sets them all.
        /// </summary>
        private string _Returnname { get; set; }

        private string _Returncode { get; set; }

        private string _Institutionname { get; set; }

        private string _Institutioncode { get; set; }

        private string _Institutioncategory { get; set; }

        private string _Reportingcurrency { get; set; }

        private string _Reportingfrequency { get; set; }

        private string _Reportingstartdate { get; set; }

        private string _Reportingenddate { get; set; }

        private string _ReportingTime { get; set; }

        private string _DailyFrequency { get; set; }

        private string _Taxonomyversion { get; set; }

        private string _Toolname { get; set; }

        private string _Toolversion { get; set; }

        private string _Reportingtype { get; set; }
        #endregion

        #region Constructor

        public StartupFilingInfo()
        {
            strUpSht = null;
            // The sheet is looked up by name through the workbook's Application, so if no
            // "FilingInfo" sheet exists, construction fails before any read or write is attempted.
            strUpSht = (Excel.Worksheet)CommonData._WORKBOOK.Application.Sheets["FilingInfo"];
            // The addresses run from F12 to F25 and are not assigned in row order; this is
            // harmless because each address is only ever used through its own property.
            _Returnname = "F12";
            _Returncode = "F13";
            _Reportingstartdate = "F19";
            _Reportingenddate = "F20";
            _Institutionname = "F14";
            _Institutioncode = "F15";
            _Institutioncategory = "F16";
            _Reportingcurrency = "F17";
            _Reportingfrequency = "F18";
            _DailyFrequency = "F21";
            _Taxonomyversion = "F22";
            _Toolname = "F23";
            _Toolversion = "F24";
            _Reportingtype = "F25";
        }

        #endregion

        #region Public Class Methods

        /// <summary>
        /// Writes the public values into their cells and marks those cells Locked. The lock only
        /// takes effect because the sheet is protected again at the end, using the same security
        /// code that unprotected it.
        /// </summary>
        public void WriteToStartUpSheet()
        {
            try
            {
                // The sheet has to be unprotected before Value2 and Locked can change on its
                // cells. An exception after this line is rethrown before Protect runs.
                strUpSht.Unprotect(CommonData._PROJECTCONFIG.SecurityCode);
                strUpSht.get_Range(_Returnname).Value2 = Returnname.ToNullString();
                strUpSht.get_Range(_Returncode).Value2 = Returncode.ToNullString();
                strUpSht.get_Range(_Institutionname).Value2 = Institutionname.ToNullString();
                strUpSht.get_Range(_Institutioncode).Value2 = Institutioncode.ToNullString();
                strUpSht.get_Range(_Institutioncategory).Value2 = Institutioncategory.ToNullString();
                strUpSht.get_Range(_Reportingcurrency).Value2 = Reportingcurrency.ToNullString();
                strUpSht.get_Range(_Reportingfrequency).Value2 = Reportingfrequency.ToNullString();
                strUpSht.get_Range(_Reportingstartdate).Value2 = Reportingstartdate.ToNullString();
                strUpSht.get_Range(_Reportingenddate).Value2 = Reportingenddate.ToNullString();
                strUpSht.get_Range(_DailyFrequency).Value2 = DailyFrequency.ToNullString();
                strUpSht.get_Range(_Taxonomyversion).Value2 = Taxonomyversion.ToNullString();
                strUpSht.get_Range(_Toolname).Value2 = Toolname.ToNullString();
                strUpSht.get_Range(_Toolversion).Value2 = Toolversion.ToNullString();

                strUpSht.get_Range(_Returnname).Locked = true;
                strUpSht.get_Range(_Returncode).Locked = true;
                strUpSht.get_Range(_Institutionname).Locked = true;
                strUpSht.get_Range(_Institutioncode).Locked = true;
                strUpSht.get_Range(_Institutioncategory).Locked = true;
                strUpSht.get_Range(_Reportingcurrency).Locked = true;
                strUpSht.get_Range(_Reportingfrequency).Locked = true;
                strUpSht.get_Range(_Reportingstartdate).Locked = true;
                strUpSht.get_Range(_Reportingenddate).Locked = true;
                strUpSht.get_Range(_DailyFrequency).Locked = true;
                strUpSht.get_Range(_Taxonomyversion).Locked = true;
                strUpSht.get_Range(_Toolname).Locked = true;
                strUpSht.get_Range(_Toolversion).Locked = true;

                strUpSht.Protect(CommonData._PROJECTCONFIG.SecurityCode);
            }
            catch (Exception) { throw; }
        }

        /// <summary>
        /// Reverses WriteToStartUpSheet for the same thirteen cells and fills the properties from
        /// their Value2. No unprotect step is done here.
        /// </summary>
        public void ReadStartUpDetails()
        {
            try
            {
                Returnname = strUpSht.get_Range(_Returnname).Value2.ToNullString();
                Returncode = strUpSht.get_Range(_Returncode).Value2.ToNullString();
                Institutionname = strUpSht.get_Range(_Institutionname).Value2.ToNullString();
                Institutioncode = strUpSht.get_Range(_Institutioncode).Value2.ToNullString();
                Institutioncategory = strUpSht.get_Range(_Institutioncategory).Value2.ToNullString();
                Reportingcurrency = strUpSht.get_Range(_Reportingcurrency).Value2.ToNullString();
                Reportingfrequency = strUpSht.get_Range(_Reportingfrequency).Value2.ToNullString();
                Reportingstartdate = strUpSht.get_Range(_Reportingstartdate).Value2.ToNullString();
                Reportingenddate = strUpSht.get_Range(_Reportingenddate).Value2.ToNullString();
                DailyFrequency = strUpSht.get_Range(_DailyFrequency).Value2.ToNullString();
                Taxonomyversion = strUpSht.get_Range(_Taxonomyversion).Value2.ToNullString();
                Toolname = strUpSht.get_Range(_Toolname).Value2.ToNullString();
                Toolversion = strUpSht.get_Range(_Toolversion).Value2.ToNullString();
            }
            catch (Exception) { throw; }
        }

        /// <summary>
        /// Fills the FilingInfo layout table from StartUpMetaData, not from this object's
        /// properties. Returns a boxed true once every row is processed, or false if any step
        /// throws.
        /// </summary>
        public object SetFilingInfoDetails()
        {
            try
            {
                Excel.Worksheet objSheet = (Excel.Worksheet)CommonData._WORKBOOK.Application.Sheets["FilingInfo"];
                Startup Start = new Startup();
                // The sheet is unlocked so the cells can be edited; it is only locked again by the
                // LockAllSheets call that runs after the loop completes.
                Start.UnlockAllSheets(objSheet.Name);
                LayoutEditorBL objEditor = new LayoutEditorBL();
                List<LayoutDetails> LayoutDetailsList = objEditor.GetLayoutDetailsFromSheet(objSheet.Name, true);
                // Only the first layout found on the sheet is used. If the list is empty, indexing
                // it throws and the method returns false.
                var tupleResult = LayoutDetailsList[0];
                // The scoping entries link taxonomy element ids to question texts, and the switch
                // below selects its case by the trimmed question.
                List<LoadScoping> taxonomyscopingdetails = LoadScoping.getscopingfromtaxonomy();
                iFileCore.Classes.Placeholder TablePlaceholders = tupleResult.TablePlaceholder;
                var data = new StartUpMetaData();
                data.ReadStartUpDetails();
                // Each row of the table placeholder is handled on its own. The cell address is
                // built by joining StartCol with the row number, so only one column of the table
                // is written.
                for (int Row = TablePlaceholders.StartRow; Row <= TablePlaceholders.EndRow; Row++)
                {
                    Excel.Range r = objSheet.get_Range(TablePlaceholders.StartCol + Row);
                    // Any failure while hiding the in-cell dropdown is ignored, so the row is
                    // still filled.
                    try
                    {
                        r.Validation.InCellDropdown = false;
                    }
                    catch
                    {
                    }
                    var prel = GetPlaceholderValue.GetPrimaryElementForCell(tupleResult.GetLeftPrimaryCol(), Row, ref objSheet, ref tupleResult, TablePlaceholders);
                    // A row whose primary element has no matching scoping entry goes to the else
                    // branch below, where it is cleared, made white and left unlocked.
                    LoadScoping answerflat = taxonomyscopingdetails.Find(p => p.ElementId == prel.ElHref);
                    if (answerflat != null)
                    {
                        switch (answerflat.Question.Trim())
                        {
                            case "Return code":
                                r.Value2 = data.Returncode;
                                break;
                            case "Return name":
                                r.Value2 = data.Returnname;
                                break;
                            case "Institution code":
                                r.Value2 = data.Institutioncode;
                                break;
                            case "Institution name":
                                r.Value2 = data.Institutionname;
                                break;
                            case "Institution category":
                                r.Value2 = data.Institutioncategory;
                                break;
                            case "Reporting frequency":
                                r.Value2 = data.Reportingfrequency;
                                break;
                            case "Reporting start date":
                                // Any custom date format comment is removed before the cell is
                                // rewritten, whether or not a date follows.
                                CommentData.DeleteCustomDateFormatComment(ref r);
                                if (!string.IsNullOrEmpty(data.Reportingstartdate.ToNullString()))
                                {
                                    // For the Daily and Twice daily frequencies the start date
                                    // cell is left as it is. For any other frequency the stored
                                    // text is parsed with CommonData.dtfi and rewritten as a
                                    // two-digit day, two-digit month and four-digit year joined by
                                    // hyphens.
                                    if ("Daily" == data.Reportingfrequency || "Twice daily" == data.Reportingfrequency)
                                    {
                                    }
                                    else
                                    {
                                        r.Value2 = Convert.ToDateTime(data.Reportingstartdate, CommonData.dtfi).ToString("dd'-'MM'-'yyyy");
                                    }
                                }
                                else
                                {
                                    r.Value2 = string.Empty;
                                }
                                break;
                            case "Reporting end date":
                                CommentData.DeleteCustomDateFormatComment(ref r);
                                // An empty end date leaves the cell empty, as for the start date.
                                if (!string.IsNullOrEmpty(data.Reportingenddate.ToNullString()))
                                {
                                    r.Value2 = Convert.ToDateTime(data.Reportingenddate, CommonData.dtfi).ToString("dd'-'MM'-'yyyy");
                                }
                                else
                                {
                                    r.Value2 = string.Empty;
                                }
                                break;
                            case "Reporting currency":
                                // The comparison ignores case, so "True" and "TRUE" also enable
                                // the lookup. Any other value greys the cell with colour index 15
                                // and empties it.
                                if (data.Reportingcurrency.ToLower() == "true")
                                {
                                    LoadChildElements LoadChileElements = new LoadChildElements();
                                    List<LoadChildElements> GetCOATableRowNames = new List<LoadChildElements>();
                                    GetCOATableRowNames = LoadChileElements.getCurrency(data.Returncode);
                                    // Picks the currency whose trimmed description equals the
                                    // metadata's trimmed GlobalUnit. If nothing matches, Find
                                    // yields null, reading value throws, and the outer catch
                                    // returns false.
                                    var curr = GetCOATableRowNames.Find(p => p.Description.Trim() == data.GlobalUnit.Trim()).value;
                                    r.Value2 = curr;
                                }
                                else
                                {
                                    r.Interior.ColorIndex = 15;
                                    r.Value2 = "";
                                }
                                break;
                            case "Reporting Time":
                                // Only the exact text "Twice daily" fills the time cell; every
                                // other frequency greys the cell and clears it.
                                if (data.Reportingfrequency == "Twice daily")
                                {
                                    r.Value2 = data.DailyFrequency;
                                }
                                else
                                {
                                    r.Interior.ColorIndex = 15;
                                    r.Value2 = string.Empty;
                                }
                                break;
                            case "Tool name":
                                r.Value2 = data.Toolname;
                                break;
                            case "Tool version":
                                r.Value2 = data.Toolversion;
                                break;
                            case "Taxonomy version":
                                r.Value2 = data.Taxonomyversion;
                                break;
                            case "Reporting type":
                                r.Value2 = data.ReportingType;
                                break;
                        }
                        // Styling after the switch: an empty start or end date is greyed, other
                        // empty cells keep the colour set in the switch, and any filled cell
                        // becomes white (colour index 2) with no pattern.
                        if (string.IsNullOrEmpty(r.Value2.ToNullString()))
                        {
                            if ("Reporting start date" == answerflat.Question.Trim() || "Reporting end date" == answerflat.Question.Trim())
                            {
                                r.Interior.ColorIndex = 15;
                            }
                        }
                        else
                        {
                            r.Interior.ColorIndex = 2;
                            r.Interior.Pattern = Microsoft.Office.Interop.Excel.XlPattern.xlPatternNone;
                        }
                        // Every matched row is locked whatever its content, so its prefilled
                        // answer cannot be edited once the sheet is protected again.
                        r.Locked = true;
                    }
                    else
                    {
                        // Rows with no matching question are made blank, editable inputs.
                        r.Value2 = string.Empty;
                        r.Interior.ColorIndex = 2;
                        r.Locked = false;
                    }
                }
                Start.LockAllSheets(objSheet.Name);
            }
            catch (Exception)
            {
                // The exception itself is discarded, so callers see only false; on this path
                // LockAllSheets has not run.
                return false;
            }
            return true;
        }
        #endregion
    }
}
