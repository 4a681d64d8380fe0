/*
 * Shows a newline-separated report in a list box and links its lines to the workbook in
 * CommonData._WORKBOOK. Lines holding "Error>> " are counted for the header, and any such line
 * disables instance generation. Selecting a line activates the sheet and cell in its trailing
 * "[Sheet:Cell]" tag; the two menu items parse "Apply value to [Sheet:Cell]" from their own text,
 * write the value, drop the matching pair of lines and recount. The list's DataSource string array
 * is the one store of lines that saving, applying and recounting read back.
 */
using System;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using iFile.Package;
using System.Text.RegularExpressions;
using iFile.Classes;
using System.Collections;
using Microsoft.Office.Tools.Ribbon;
using System.Collections.Generic;
using System.IO;

namespace iFile.Package
{
	public partial class ErrorWindow : System.Windows.Forms.Form
	{
		public ErrorWindow(string errorStr)
		{
            // Closes any form already open under the name "ErrorWindow", so a new report replaces
            // the old window instead of appearing beside it.
            Form frm_errorWindow = System.Windows.Forms.Application.OpenForms["ErrorWindow"];
            if (frm_errorWindow != null)
                frm_errorWindow.Close();
            
            InitializeComponent();
			
            #region parse the errors into a error window UI
			// "\r\n" holds no regex metacharacters, so this splits into one element per report
			// line, empty lines included.
			string[] errorStrExtended = Regex.Split(errorStr,Environment.NewLine);

            // Later handlers cast DataSource back to string[], so it must stay a string array.
            lsBxErr.DataSource = errorStrExtended;
            int errorcount = 0;
            foreach (string s in errorStrExtended)
            {
                // The trailing space matters: "Error>> missing value [Sheet1:B4]" counts, a plain
                // hint line does not.
                if (s.Contains("Error>> ")) errorcount++;
            }
            if (errorcount > 0)
            {
                btnGenIns.Enabled = false;
            }
            else
            {
                btnGenIns.Enabled = true;
            }
			// Update the label on the Error Window to tell the user the number of errors
            lblErrHdr.Text = "Found " + errorcount + " errors";
            #endregion
		}

        #region parse the errors into a error window UI
        /// <summary>
        /// Searches each visible sheet row by row for primaryEl as part of a cell's formula; each
        /// sheet is selected first so it is active while Find runs.
        /// </summary>
        private List<string> SearchWorkbook(string primaryEl)
        {
            List<string> addresses = new List<string>();

            foreach (Worksheet currWorksheet in CommonData._WORKBOOK.Sheets)
            {
                if (currWorksheet.Visible==Microsoft.Office.Interop.Excel.XlSheetVisibility.xlSheetVisible)
                {
                    currWorksheet.Select(Type.Missing);
                    // Search begins after A1, matches partial content without case sensitivity
                    // (the false is MatchCase), and gives null when nothing matches.
                    Range foundRange = currWorksheet.Cells.Find(primaryEl, currWorksheet.Cells[1, 1], Microsoft.Office.Interop.Excel.XlFindLookIn.xlFormulas, Microsoft.Office.Interop.Excel.XlLookAt.xlPart, Microsoft.Office.Interop.Excel.XlSearchOrder.xlByRows, Microsoft.Office.Interop.Excel.XlSearchDirection.xlNext, false, Type.Missing, Type.Missing);
                    if (foundRange != null)
                    {
                        string foundAddress = foundRange.get_Address(true, true, Microsoft.Office.Interop.Excel.XlReferenceStyle.xlA1, Type.Missing, Type.Missing);
                        // The first hit is stored as "[Sheet:B4]" with the dollar signs removed,
                        // the tag form the list selection handler parses.
                        addresses.Add("[" + currWorksheet.Name + ":" + foundAddress.Replace("$", "") + "]");
                        foundRange = currWorksheet.Cells.FindNext(foundRange);
                        String nextFoundAddress = foundRange.get_Address(true, true, Microsoft.Office.Interop.Excel.XlReferenceStyle.xlA1, Type.Missing, Type.Missing);
                        // FindNext wraps around the sheet, so the loop ends on returning to the
                        // first hit; later hits are added as get_Address returns them, e.g.
                        // "$C$9".
                        while (!nextFoundAddress.Equals(foundAddress))
                        {
                            addresses.Add(nextFoundAddress);
                            foundRange = currWorksheet.Cells.FindNext(foundRange);
                            nextFoundAddress = foundRange.get_Address(true, true, Microsoft.Office.Interop.Excel.XlReferenceStyle.xlA1, Type.Missing, Type.Missing);
                        }
                    }
                }
            }

            return addresses;
        }
        #endregion

        #region button actions
        private void btnOk_Click(object sender, System.EventArgs e)
        {
            Close();
        }
        private void btnSaveErr_Click(object sender, EventArgs e)
        {
            SaveFileDialog saveErrors = new SaveFileDialog();
            saveErrors.Filter = "Text file(*.txt)|*.txt";
            // Suggested name is the workbook file name without extension, then "_errors_" and the
            // day as dd-MM-yyyy.
            saveErrors.FileName = Path.GetFileNameWithoutExtension(CommonData._WORKBOOK.FullName) + "_errors_" + DateTime.Now.ToString("dd-MM-yyyy");

            DialogResult res = saveErrors.ShowDialog();

            if (res == DialogResult.OK)
            {
                if (saveErrors.FileName != "")
                {
                    using (TextWriter tw = new StreamWriter(saveErrors.FileName))
                    {
                        tw.WriteLine("Errors for file " + CommonData._WORKBOOK.FullName + " at time:" + DateTime.Now.ToString("dd/MM/yyyy hh:mm:s"));
                        // Lines are written in their current order, so lines already removed by an
                        // applied value are not saved.
                        tw.Write(String.Join(Environment.NewLine, lsBxErr.DataSource as string[]));
                        tw.Close();
                    }
                    MessageBox.Show(LngLbl.Get("Errors saved to the file"), "BRADENO iFile");
                }
            }

        }
        #region solution application
        /// <summary>
        /// For "Apply 10 to [Sheet1:B4]" the split on " to " gives value "10", sheet "Sheet1" and
        /// cell "B4". Any parse, sheet lookup or range failure is shown as the full exception text.
        /// </summary>
        private void Valuetwo_Click(object sender, EventArgs e)
        {
            try
            {
                string selectedTextVal = Valuetwo.Text;
                string[] apltAtSplit =  Regex.Split(selectedTextVal," to ");
                string value = apltAtSplit[0].Replace("Apply ", "").Trim();
                string loc = apltAtSplit[1];
                string worksheetName, cellLoc;
                worksheetName = loc.Split(':')[0].Trim('[').Trim();
                cellLoc = apltAtSplit[1].Split(':')[1].Trim(']').Trim();
                Worksheet currWorksheet = CommonData._WORKBOOK.Sheets[worksheetName] as Worksheet;                
                currWorksheet.Select(Type.Missing);
                // An empty cell part, as in "[Sheet1:]", skips the write but the list is still
                // updated.
                if (cellLoc != "")
                {
                    currWorksheet.get_Range(cellLoc, Type.Missing).Value2=value;
                }
                string[] errors = lsBxErr.DataSource as string[];
                ArrayList list = new ArrayList();
                list.AddRange(errors);
                string singleErr = lsBxErr.SelectedValue as string;
                // Two adjacent lines go: if the selection is the error line, it and the next line;
                // otherwise the previous line and the selection. With "Error>> x" at 3 and its
                // hint at 4, selecting 4 removes index 3 twice.
                if (singleErr.Contains("Error>>"))
                {
                    list.RemoveAt(lsBxErr.SelectedIndex);
                    list.RemoveAt(lsBxErr.SelectedIndex);
                }
                else
                {
                    list.RemoveAt(lsBxErr.SelectedIndex-1);
                    list.RemoveAt(lsBxErr.SelectedIndex-1);
                }
                errors = null;
                errors = list.ToArray(typeof(string)) as string[];
                lsBxErr.DataSource = errors;
                int errorcount = 0;
                foreach (string s in errors)
                {
                    if (s.Contains("Error>> ")) errorcount++;
                }
                lblErrHdr.Text = "Found " + errorcount + " errors";
                currWorksheet.Select(Type.Missing);
                currWorksheet.get_Range(cellLoc, Type.Missing).Select();
            }
            catch  (Exception ex)
            { 
                MessageBox.Show(ex.ToString());
            }
        }

        /// <summary>
        /// Same parse, write and list update as Valuetwo_Click, driven by this item's text.
        /// </summary>
        private void Valueone_Click(object sender, EventArgs e)
        {
            try
            {
                string selectedTextVal = Valueone.Text;
                string[] apltAtSplit = Regex.Split(selectedTextVal, " to ");
                string value = apltAtSplit[0].Replace("Apply ", "").Trim();
                string loc = apltAtSplit[1];
                string worksheetName, cellLoc;
                worksheetName = loc.Split(':')[0].Trim('[').Trim();
                cellLoc = apltAtSplit[1].Split(':')[1].Trim(']').Trim();
                Worksheet currWorksheet = CommonData._WORKBOOK.Sheets[worksheetName] as Worksheet;
                currWorksheet.Select(Type.Missing);
                if (cellLoc != "")
                {
                    currWorksheet.get_Range(cellLoc, Type.Missing).Value2 = value;
                }
                string[] errors = lsBxErr.DataSource as string[];
                ArrayList list = new ArrayList();
                list.AddRange(errors);
                string singleErr = lsBxErr.SelectedValue as string;
                if (singleErr.Contains("Error>>"))
                {
                    list.RemoveAt(lsBxErr.SelectedIndex);
                    list.RemoveAt(lsBxErr.SelectedIndex);
                }
                else
                {
                    list.RemoveAt(lsBxErr.SelectedIndex - 1);
                    list.RemoveAt(lsBxErr.SelectedIndex - 1);
                }
                errors = null;
                errors = list.ToArray(typeof(string)) as string[];
                lsBxErr.DataSource = errors;
                int errorcount = 0;
                foreach (string s in errors)
                {
                    if (s.Contains("Error>> ")) errorcount++;
                }
                lblErrHdr.Text = "Found " + errorcount + " errors";
                currWorksheet.Select(Type.Missing);
                currWorksheet.get_Range(cellLoc, Type.Missing).Select();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }

        #endregion
        /// <summary>
        /// Text after the last '[' is split on ':', so "Error&gt;&gt; bad [Sheet1:B4]" gives sheet
        /// "Sheet1" and cell "B4". With no '[', LastIndexOf gives -1 and the whole line is used.
        /// </summary>
        private void lsBxErr_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lsBxErr.SelectedIndex < 0)
                return;
            try
            {
                string selectedText = lsBxErr.SelectedValue as string;
                if (selectedText == "")
                    return;
                // Minimizing lets the user see the workbook, since this form is set to stay on
                // top.
                if (chkMin.Checked)
                    WindowState = FormWindowState.Minimized;
                string cellLoc = selectedText.Substring(selectedText.LastIndexOf('[') + 1);
                string[] worksheetInfo = cellLoc.Split(':');
                string worksheetName = worksheetInfo[0];
                string cellAddress = "";
                try
                {
                    // A tag without a colon, such as "[Sheet1]", throws here; the catch trims ']'
                    // and only the sheet is activated.
                    cellAddress = worksheetInfo[1].Split(']')[0];
                }
                catch { worksheetName = worksheetName.TrimEnd(']'); }

                // An unknown sheet name or bad address is swallowed by the outer catch, leaving
                // the selection as it was.
                Worksheet currWorksheet = CommonData._WORKBOOK.Sheets[worksheetName] as Worksheet;
                currWorksheet.Select(Type.Missing);

                if (cellAddress != "")
                    currWorksheet.get_Range(cellAddress, Type.Missing).Select();
            }
            catch
            {
            }
        }
        #endregion

        /// <summary>
        /// Closes this window, then passes GenerateInstanceXml of a GenerateInstance built with
        /// false to a BackgroundForm with a caption and runs it.
        /// </summary>
        private void btnGenIns_Click(object sender, EventArgs e)
        {
            Close();
            Package.InsGen.GenerateInstance genIns = new Package.InsGen.GenerateInstance(false);
            BackgroundForm backgroundForm = new BackgroundForm(new BackgroundForm.VoidDelegate(genIns.GenerateInstanceXml), "Generating instance data");
            backgroundForm.RunBackgroundForm();
        }

	}
}
