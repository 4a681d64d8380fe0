/*
 * Validates the data rows of an annexure table on the active Excel worksheet and shows any
 * problems in a validation window. ValidateAnnexture first makes sure at least one row in the
 * configured row and column range holds a value. It then reads the block in one call and checks
 * each non-empty cell against per-column rules, grouping every type failure under one error
 * through getInvalidDataErrorDetailsAnnexure. Only when that grouped error is absent does it run
 * the mandatory, conditionally mandatory and pattern checks, with checkParentCondition deciding
 * whether a conditional rule applies. All passes add to the shared lstErrtoDisp list, and
 * IsValidatedSuccessfully records whether it ended up empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using iFile.iFileCore.UI.Forms;
using Microsoft.Vbe.Interop;

namespace iFile.iFileCore.Classes
{
    public class GenerateAnnextureCSV
    {
        /// <summary>
        /// Error id that marks the grouped data-type error; the id literal in
        /// getInvalidDataErrorDetailsAnnexure has the same text, and the lookup before the second
        /// pass relies on that match.
        /// </summary>
        public static string xbrlErrorAnnexture = "Validation Error";
        /// <summary>
        /// Errors gathered by every pass of ValidateAnnexture on this instance; nothing here clears
        /// it between runs, so a second call on the same instance starts with the earlier entries.
        /// </summary>
        private List<ErrorsToDisplay> lstErrtoDisp = new List<ErrorsToDisplay>();
        /// <summary>
        /// Set to true only when a run finishes with an empty error list; the early return for an
        /// all-blank table leaves it unchanged.
        /// </summary>
        public bool IsValidatedSuccessfully = false;
        public string AnnextureName;
        /// <summary>
        /// Works on whichever sheet is active in the shared workbook's application, so the annexure
        /// sheet must be active before this is called.
        /// </summary>
        public void ValidateAnnexture()
        {
            Worksheet objSheet = CommonData._WORKBOOK.Application.ActiveSheet as Worksheet;
            _Worksheet xlWorksheet = objSheet;
            var range = objSheet.UsedRange;
            var lastRow = CommonData._AnnextureLastRowNo;
            var firstCol = CommonData._AnnextureFirstColumnname.Asc();
            var LastCol = CommonData._AnnextureLastColumnm.Asc();
            // Table rows run from this start row to _AnnextureLastRowNo inclusive, and columns run
            // between the configured first and last letters, which Asc turns into numbers for the
            // loops.
            int nextTableStart = CommonData.getAnnextureStartRowNo();
            bool allBlank = true;
            var row1 = 0;
            // Blank-table scan: each row stops at its first non-null cell, and allBlank stays true
            // only if no cell in the whole range has a value.
            for (var i = nextTableStart; i <= lastRow; i++)
            {
                bool isBlankRow = true;
                for (int j = CommonData._AnnextureFirstColumnname.Asc(); j <= CommonData._AnnextureLastColumnm.Asc(); j++)
                {
                    if (objSheet.Cells[i, j].Value != null)
                    {
                        isBlankRow = false;
                        allBlank = false;
                        break;
                    }
                }
                if (!isBlankRow)
                {
                    row1 = i;
                }
            }
            // With no data at all the user gets a message and no error window, and no further
            // checks run.
            if (allBlank)
            {
                MessageBox.Show(LngLbl.Get(" All Rows are empty.", CommonData._ToolLanguage));
                return;
            }
            Dictionary<string, ColumnsDetails> dictColInfo = new Dictionary<string, ColumnsDetails>();
            var actualStartCol = (int)CommonData._AnnextureFirstColumnname.Asc();
            var actualEndCol = (int)CommonData._AnnextureLastColumnm.Asc();
            int totalCols = actualEndCol - actualStartCol + 1;
            // Row count of the table, e.g. a start row of 10 and a last row of 14 give 5 rows.
            int rows = CommonData._AnnextureLastRowNo - nextTableStart + 1;
            var OrigFirstCol = "A";
            // Get all available data at once
            Array data = CommonData.ReadAllValues(xlWorksheet.Range[OrigFirstCol + CommonData.getAnnextureStartRowNo(),
                CommonData._AnnextureLastColumnm + CommonData._AnnextureLastRowNo]);


            // Walks column by column, top to bottom, so each column's rules are looked up once and
            // cached in dictColInfo under its letter before any of its cells are checked.
            for (int c = 0; c < totalCols; c++)
            {
                int absCol = c + actualStartCol;
                string probableColName = absCol.Chr();
                for (int rw = 0; rw < rows; rw++)
                {
                    int actualRowNo = rw + nextTableStart;

                    Range matchingCell = xlWorksheet.Range[probableColName + actualRowNo, Type.Missing];
                    ColumnsDetails objChildItem = new ColumnsDetails();
                    if (!dictColInfo.ContainsKey(probableColName))
                    {
                        // Column rules are read from the sheet by getColumnsDetailsForAnnexure and
                        // kept for all later rows of the same column.
                        dictColInfo.Add(probableColName, objChildItem.getColumnsDetailsForAnnexure(probableColName, ref objSheet));
                    }
                    // Array position: row actualRowNo - nextTableStart + 1, so the first table row
                    // is 1; column Asc(letter) - Asc("A") + 1, so column A is 1 and each later
                    // letter is one more.
                    string strElemntValue = Convert.ToString(data.GetValue(actualRowNo - nextTableStart + 1, probableColName.Asc() - OrigFirstCol.Asc() + 1));
                    strElemntValue = strElemntValue?.Trim();
                    // Empty cells are not type-checked here; whether they must be filled is
                    // decided in the second pass.
                    if (!string.IsNullOrEmpty(strElemntValue))
                    {
                        var mssg = string.Empty;
                        bool result = objChildItem.validateColumnsValueInAnnexure(dictColInfo[probableColName], probableColName, actualRowNo, strElemntValue, ref objSheet, mssg);
                        if (!result)
                        {
                            // A failed type check adds this cell to the single grouped error
                            // instead of creating a new error entry.
                            getInvalidDataErrorDetailsAnnexure(ref objSheet, probableColName, actualRowNo, strElemntValue);
                        }
                    }
                }
            }
            // The mandatory, conditional and pattern checks run only when no cell failed its type
            // check, so those errors appear after the data types are corrected.
            if (lstErrtoDisp.Find(p => p.errorId == xbrlErrorAnnexture) == null)
            {
                for (var i = nextTableStart; i <= lastRow; i++)
                {
                    // This pass reads cells one at a time through objSheet.Cells rather than from
                    // the array read earlier.
                    for (int j = CommonData._AnnextureFirstColumnname.Asc(); j <= CommonData._AnnextureLastColumnm.Asc(); j++)
                    {
                        var cellNameWithOutValue = j.Chr();
                        // A column on the mandatory list gives one separate error per blank cell,
                        // unlike the grouped type error.
                        if (validationAnnexture._MandatoryList.Find(t => t.ColNo == j.Chr()) != null)
                        {
                            string element = Convert.ToString(objSheet.Cells[i, j].Value);
                            element = element?.Trim();
                            if (string.IsNullOrEmpty(element))
                            {
                                ErrorsToDisplay err = new ErrorsToDisplay();
                                err.errorMesg = LngLbl.Get("Following cells Must be reported ", CommonData._ToolLanguage);
                                err.errorType = "Error";
                                var link = new ErrorElementLinks();
                                link.linkelementExcelAddr = objSheet.Name + ":" + j.Chr() + i;
                                // Display text is the column's header from the last label row;
                                // when that cell is blank, the row above it is used instead.
                                var str = Convert.ToString(objSheet.Range[j.Chr() + CommonData.getAnnextureLastTopLableRow(), Type.Missing].Value);
                                if (string.IsNullOrEmpty(str))
                                {
                                    str = Convert.ToString(objSheet.Range[j.Chr() + (CommonData.getAnnextureLastTopLableRow() - 1), Type.Missing].Value);
                                }
                                link.linkTextToDisp = str;
                                err.lstEleLink.Add(link);
                                lstErrtoDisp.Add(err);
                            }
                        }
                        else if (validationAnnexture._ConditionalMandaotyList.Exists(p => p.ChildItem.Exists(x => x.ColNo == j.Chr())))
                        {
                            // Because this is an else branch, a column already on the mandatory
                            // list never has its conditional rules checked.
                            var dataList = validationAnnexture._ConditionalMandaotyList.FindAll(p => p.ChildItem.Exists(x => x.ColNo == j.Chr()));
                            foreach (var item in dataList)
                            {
                                // Rules without a first parent column are skipped, since
                                // checkParentCondition needs that value.
                                if (string.IsNullOrEmpty(item.Parent1Col))
                                    continue;
                                // Parent cells come from the same row i as the cell being checked;
                                // a missing first parent value becomes an empty string.
                                string col1info = Convert.ToString(objSheet.Cells[i, item.Parent1Col].Value)?.Trim() ?? "";
                                var col2Col = item.Parent2Col;
                                var col2info = "";
                                if (!string.IsNullOrEmpty(col2Col))
                                {
                                    col2info = Convert.ToString(objSheet.Cells[i, item.Parent2Col].Value);
                                    if (col2info == null)
                                    {
                                        col2info = "";
                                    }
                                }
                                // The cell is required only when its parent values meet the rule;
                                // each matching rule that finds the cell blank adds its own error.
                                if (checkParentCondition(col1info, col2info, item))
                                {
                                    string elevalue = Convert.ToString(objSheet.Cells[i, j].Value);
                                    elevalue = elevalue?.Trim();
                                    if (string.IsNullOrEmpty(elevalue))
                                    {
                                        ErrorsToDisplay err = new ErrorsToDisplay();
                                        err.errorMesg = LngLbl.Get("Following cells Must be reported.", CommonData._ToolLanguage);
                                        err.errorType = "Error";
                                        var link = new ErrorElementLinks();
                                        link.linkelementExcelAddr = objSheet.Name + ":" + j.Chr() + i;
                                        var str = Convert.ToString(objSheet.Range[j.Chr() + CommonData.getAnnextureLastTopLableRow(), Type.Missing].Value);
                                        if (string.IsNullOrEmpty(str))
                                        {
                                            str = Convert.ToString(objSheet.Range[j.Chr() + (CommonData.getAnnextureLastTopLableRow() - 1), Type.Missing].Value);
                                        }
                                        link.linkTextToDisp = str;
                                        err.lstEleLink.Add(link);
                                        lstErrtoDisp.Add(err);
                                    }
                                }
                            }
                        }
                        // The pattern check runs after either branch above, but it skips blank
                        // cells while those branches flag only blank cells, so a cell never gets
                        // both a required error and a pattern error.
                        if (validationAnnexture._PatternElementList.Find(t => t.ColNo == j.Chr()) != null)
                        {
                            string elevalue = Convert.ToString(objSheet.Cells[i, j].Value);
                            if (string.IsNullOrWhiteSpace(elevalue))
                                continue;
                            if (elevalue == null)
                            {
                                elevalue = "";
                            }
                            else
                            {
                                elevalue = elevalue.Trim();
                            }
                            var element1 = validationAnnexture._PatternElementList.Find(t => t.ColNo == j.Chr());
                            // Regex.IsMatch succeeds if the pattern matches anywhere in the
                            // trimmed value, unless the pattern itself is anchored.
                            if (!Regex.IsMatch(elevalue, element1.Pattern))
                            {
                                ErrorsToDisplay err = new ErrorsToDisplay();
                                // The message is the rule's own validation text, passed through
                                // LngLbl for the tool language.
                                err.errorMesg = LngLbl.Get(element1.validation, CommonData._ToolLanguage);
                                err.errorType = "Error";
                                var link = new ErrorElementLinks();
                                link.linkelementExcelAddr = objSheet.Name + ":" + j.Chr() + i;
                                var str = Convert.ToString(objSheet.Range[j.Chr() + CommonData.getAnnextureLastTopLableRow(), Type.Missing].Value);
                                if (string.IsNullOrEmpty(str))
                                {
                                    str = Convert.ToString(objSheet.Range[j.Chr() + (CommonData.getAnnextureLastTopLableRow() - 1), Type.Missing].Value);
                                }
                                link.linkTextToDisp = str;
                                err.lstEleLink.Add(link);
                                lstErrtoDisp.Add(err);

                            }
                        }
                    }
                }
            }
            if (lstErrtoDisp != null && lstErrtoDisp.Count > 0)
            {
                IsValidatedSuccessfully = false;
                ProgressForm frmProgress = ProgressForm.ActiveInstance();
                // When a progress form is open the window is created through Invoke on that form's
                // thread; otherwise it is created on the calling thread. Both paths set the same
                // flags and store the window in CommonData.newvalWindow.
                if (frmProgress != null)
                {
                    frmProgress.Invoke(new System.Action(delegate ()
                    {
                        NewValidationWindow.IsFromValidate = true;
                        NewValidationWindow.IsGenuine = true;
                        NewValidationWindow newwindow = new NewValidationWindow(lstErrtoDisp);
                        CommonData.newvalWindow = newwindow;
                        newwindow.Show();
                        newwindow.AttachDetachForm();
                        newwindow.Activate();
                    }));
                }
                else
                {
                    NewValidationWindow.IsGenuine = true;
                    NewValidationWindow.IsFromValidate = true;
                    NewValidationWindow newwindow = new NewValidationWindow(lstErrtoDisp);
                    CommonData.newvalWindow = newwindow;
                    newwindow.Show();
                    newwindow.AttachDetachForm();
                    newwindow.Activate();
                }
            }
            else
            {
                // Reached only when every pass added nothing to lstErrtoDisp.
                IsValidatedSuccessfully = true;
            }
        }
        /// <summary>
        /// Decides whether a conditional rule applies to a row. With a dropdown parent, the
        /// comma-separated parent text matches if any piece is in the allowed list, e.g. "A,B"
        /// matches when the list holds "B". Otherwise only the first allowed value counts, and "*"
        /// matches any non-empty value. Either way, a configured second parent must equal
        /// Parent2Value exactly.
        /// </summary>
        private bool checkParentCondition(string Parent1Value, string Parent2Value, ConditionalMandaotyItem item)
        {
            // A rule with no allowed parent values never applies.
            if (item.Parent1Value.Count == 0)
                return false;
            if (item.IsParent1Dropdown)

            {
                if (string.IsNullOrEmpty(item.Parent2Col) || Parent2Value == item.Parent2Value)
                {
                    // The pieces are not trimmed, so "A, B" gives "A" and " B", and " B" does not
                    // match "B".
                    var list = Parent1Value.Split(',').ToList();
                    // A "*" entry makes the rule apply whatever the first parent holds, including
                    // an empty cell, once the second-parent test passes.
                    if (item.Parent1Value.Contains("*"))
                    {
                        return true;
                    }
                    foreach (var p1item in list)
                    {
                        if (item.Parent1Value.Contains(p1item))
                        {
                            return true;
                        }
                    }
                }
            }
            else
            {
                // Only the first allowed value is compared; any later entries in the list are
                // ignored in this branch.
                var item1 = item.Parent1Value[0];
                if (Parent1Value == item1 || (!string.IsNullOrEmpty(Parent1Value) && item1 == "*"))
                {
                    if (string.IsNullOrEmpty(item.Parent2Col) || Parent2Value == item.Parent2Value)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Adds a cell to the single grouped "Validation Error" entry. The first failing cell
        /// creates the entry with its message and a translated copy, and later cells are appended
        /// as links to it.
        /// </summary>
        private void getInvalidDataErrorDetailsAnnexure(ref Worksheet actWs, string col, int rowNo, string valueInSheet)
        {
            string strxbrlId = actWs.Name;
            string strTaxonomy = FilingInformationElementData.GetValue(FilingInfoConstant.ReportNameElement);
            var errID = string.Empty;
            var message = string.Empty;
            errID = "Validation Error";
            message = "Data entered must be of valid type. Kindly rectify the data by selecting or entering valid data for the cells as mentioned below.";
            // The lookup uses the same id text as xbrlErrorAnnexture, which lets ValidateAnnexture
            // detect this entry and skip its second pass.
            var exisitngResult = lstErrtoDisp.FirstOrDefault(p => p.errorId == errID);
            if (exisitngResult == null)
            {
                var result = new ErrorsToDisplay();
                result.errorId = errID;
                result.errorType = "Error";
                result.errorMesg = message;
                // The translated message comes from LngLbl with the "ms" language code, while
                // errorMesg keeps the English text.
                result.errorMesgar = LngLbl.Get(result.errorMesg, "ms");
                var lstErrorLink = new List<ErrorElementLinks>();
                var errorLink = new ErrorElementLinks();
                errorLink.linkelementExcelAddr = actWs.Name + ":" + col + rowNo;
                if (!string.IsNullOrEmpty(valueInSheet))
                {
                    errorLink.linkelementVal = valueInSheet;
                    // When the cell has a value, the link text is the label followed by " = " and
                    // that value; otherwise it is the label alone.
                    errorLink.linkTextToDisp = errorLink.linkelementLabel + " = " + valueInSheet;
                }
                else
                {
                    errorLink.linkTextToDisp = errorLink.linkelementLabel;
                }
                lstErrorLink.Add(errorLink);
                result.lstEleLink = lstErrorLink;
                lstErrtoDisp.Add(result);
            }
            else
            {
                var errorLink = new ErrorElementLinks();
                errorLink.linkelementExcelAddr = actWs.Name + ":" + col + rowNo;
                if (!string.IsNullOrEmpty(valueInSheet))
                {
                    errorLink.linkelementVal = valueInSheet;
                    errorLink.linkTextToDisp = errorLink.linkelementLabel + " = " + valueInSheet;
                }
                else
                {
                    errorLink.linkTextToDisp = errorLink.linkelementLabel;
                }
                // An address already linked to the grouped error is not added again, so each cell
                // appears at most once in it.
                if (exisitngResult.lstEleLink.Find(p => p.linkelementExcelAddr == errorLink.linkelementExcelAddr) == null)
                {
                    exisitngResult.lstEleLink.Add(errorLink);
                }
            }
        }
    }
}
