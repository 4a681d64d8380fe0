/*
 * Reads a user-picked text file of separated values and writes it row by row into the annexure
 * area of the active Excel sheet. btnBrw_Click stores the chosen path in waterMarkTextBox2, and
 * btnProc_Click checks it, calls importCsv and closes the form. importCsv unlocks the sheet and
 * checks the header width against the annexure columns. It then writes each data line into its own
 * row, inserting rows as needed, and removes rows left below the data when isOverwrite is set.
 * Last, it renumbers the serials and relocks the sheet. CommonData._AnnextureLastRowNo is shared
 * state that importCsv keeps in step with every insert and delete.
 */
using iFile.iFileCore.Classes;
using Microsoft.Office.Interop.Excel;
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace iFile.iFileCore.UI.Forms
{
    //Purpose : To import tab separated txt data into the annexure sheet
    public class ImportCsvForm : iFile.iFileCustom.UI.Forms.BaseForm
    {
        private System.Windows.Forms.Button btnProc;
        private System.Windows.Forms.Button btnBrw;
        private iFile.iFileCore.UI.CustomControls.WaterMarkTextBox waterMarkTextBox2;
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Set to true here; when true, importCsv deletes annexure rows left below the last
        /// imported row.
        /// </summary>
        bool isOverwrite = true;
        public ImportCsvForm()
        {
            InitializeComponent();
            this.IntializeValuesCommon();
        }
        private void button1_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Errors inside the try are logged and shown, not rethrown, so an empty file (alllines[0]
        /// throws) ends there; the finally relocks the sheet even after the early return for
        /// invalid data.
        /// </summary>
        public void importCsv(string instDocPath)
        {
            var srcXLWorksheet = CommonData._WORKBOOK.Application.ActiveSheet as Worksheet;
            PasteSpecial objPasteSpecial;
            objPasteSpecial = new PasteSpecial();
            // erp is the annexure start row, used as the copy source whenever a new row has to be
            // inserted.
            Range erp = srcXLWorksheet.Range[("A" + CommonData.getAnnextureStartRowNo())].EntireRow;
            try
            {
                Startup.UnlockAllSheets(srcXLWorksheet.Name);

                string[] alllines = File.ReadAllLines(instDocPath, System.Text.Encoding.UTF8);

                // Reread from the sheet so the insert and trim steps start from its real last row.
                CommonData._AnnextureLastRowNo = CommonData.GetLastRowOFAnnexture(ref srcXLWorksheet);
                int lrow = CommonData._AnnextureLastRowNo;
                int i = 0;
                if (!isOverwrite)
                {
                    i = CommonData.getAnnextureStartRowNo();

                }
                else
                {
                    i = CommonData.getAnnextureStartRowNo();

                }
                bool isValid = false;
                // colval serves as the number of columns written for each row.
                int colval = CommonData._AnnextureLastColumnm.Asc();
                string[] hdvals = alllines[0].Split(CommonData.tabseprator.ToCharArray());

                int colcntval = 0;
                for (int n = 0; n < hdvals.Length; n++)
                {
                    if (hdvals[n] != string.Empty)
                    {
                        colcntval = colcntval + 1;
                    }
                }

                // Valid only if the header's non-empty fields number colval and at least one line
                // follows it; e.g. colval 5 with five named fields and one empty field passes,
                // since empty fields are not counted.
                if (colval == colcntval)
                {
                    if (alllines.Length >= 2)
                    {
                        isValid = true;
                    }
                }

                if (!isValid)
                {
                    MessageBox.Show("data is not proper");
                    return;
                }

                for (int mlectors = 1; mlectors < alllines.Length; mlectors++)
                {

                    if (alllines[mlectors].Length != 0)
                    {
                        // Once i passes the known last row, a row is inserted at i from erp and
                        // the last row grows by one, so later lines keep appending.
                        if (i > lrow)
                        {
                            Range mrp = srcXLWorksheet.Range[("A" + i)].EntireRow;

                            mrp.Insert(XlInsertShiftDirection.xlShiftDown, erp.Copy());
                            CommonData._AnnextureLastRowNo = CommonData._AnnextureLastRowNo + 1;
                            lrow = CommonData._AnnextureLastRowNo;
                        }

                        // Here empty fields do count: a line whose field count differs from the
                        // header's is skipped and i does not advance, so the next line fills the
                        // same row.
                        if (alllines[mlectors].Split(CommonData.tabseprator.ToCharArray()).Length == alllines[0].Split(CommonData.tabseprator.ToCharArray()).Length)
                        {
                            for (int n = 0; n < colval; n++)
                            {
                                string cellVal = alllines[mlectors].Split(CommonData.tabseprator.ToCharArray())[n].ToString();
                                Range jqp = srcXLWorksheet.Range[(n + 1).Chr() + i];
                                // The block/unblock step runs before the disabled check, so cells
                                // skipped below still pass their value through it.
                                validationAnnexture.AnnextureBlockUnBlockProcess((jqp.Column).Chr(), jqp.Row, ref srcXLWorksheet, cellVal);
                                if (ScopingShowHide.IsCellDisable(jqp))
                                {
                                    continue;
                                }
                                jqp.Borders[XlBordersIndex.xlDiagonalUp].LineStyle = XlLineStyle.xlLineStyleNone;
                                jqp.Borders[XlBordersIndex.xlDiagonalDown].LineStyle = XlLineStyle.xlLineStyleNone;
                                // Unlocked cells always take the value; locked cells take it only
                                // when they hold no formula, so formulas survive the import.
                                if (!(bool)jqp.Locked)
                                {
                                    jqp.Value2 = cellVal;
                                }
                                else
                                {
                                    if (Convert.ToBoolean(jqp.HasFormula) == false)
                                    {
                                        jqp.Value2 = cellVal;
                                    }
                                }
                            }

                            i = i + 1;
                        }
                    }
                }

                if (isOverwrite)
                {
                    // Example: start row 10, last row 20 and three lines imported leave i at 13,
                    // so rows 13 to 20 are deleted and the last row becomes 12. If nothing was
                    // imported, startDelRowNo equals the start row and no row is deleted.
                    int lastRow = i - 1;
                    int noOfRows = CommonData._AnnextureLastRowNo - lastRow;
                    if (noOfRows > 0)
                    {
                        int startDelRowNo = lastRow + 1;
                        if (startDelRowNo > CommonData.getAnnextureStartRowNo())
                        {
                            Range llrp = srcXLWorksheet.Range["A" + startDelRowNo, "A" + CommonData._AnnextureLastRowNo].EntireRow;
                            llrp.Delete(XlDeleteShiftDirection.xlShiftUp);
                            CommonData._AnnextureLastRowNo = lastRow;
                        }
                    }
                }

                iFile.iFileCore.Classes.CommonData.UpdateSerialNumber();
                MessageBox.Show("Data imported");
                
            }

            catch (Exception ex)
            {
                iFile.iFileCustom.Utility.ApplicationLog.WriteLog(ex);
                MessageBox.Show(ex.ToString());
            }
            finally
            {
                Startup.LockAllSheets(srcXLWorksheet.Name);
            }
        }


        private void btnBrw_Click(object sender, EventArgs e)
        {
            OpenFileDialog objBrowseFileDialog = new OpenFileDialog();
            objBrowseFileDialog.Title = "Please select txt file for import";
            objBrowseFileDialog.Filter = "Txt Files(*.txt)|*.txt";


            if (objBrowseFileDialog.ShowDialog() == DialogResult.OK)
            {
                // Only an existing file with a .txt extension in any letter case fills the box;
                // otherwise it keeps its earlier text.
                if (File.Exists(objBrowseFileDialog.FileName) && Path.GetExtension(objBrowseFileDialog.FileName).ToUpper() == ".TXT")
                {                    
                    waterMarkTextBox2.Text = objBrowseFileDialog.FileName;
                }
            }
        }

        private void btnProc_Click(object sender, EventArgs e)
        {
            try
            {
                // With no path chosen an error is shown and the form stays open.
                if (string.IsNullOrEmpty(waterMarkTextBox2.Text))
                {
                    iFile.iFileCustom.Utility.MsgBox.Show
                  (MessageResource.BP02_05_EM50, MessageBoxIcon.Error);
                    return;
                }
                string brwFile = waterMarkTextBox2.Text;
                // importCsv catches errors inside its own try, so the form closes even after a
                // failed import; only errors from its setup before that try reach the catch below.
                importCsv(brwFile);
                this.Close();
            }
            catch (Exception ex)
            {
                iFile.iFileCustom.Utility.ApplicationLog.WriteLog(ex);
                iFile.iFileCustom.Utility.MsgBox.Show(MessageResource.GEN_02, ex);
            }
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.btnProc = new System.Windows.Forms.Button();
            this.btnBrw = new System.Windows.Forms.Button();
            this.waterMarkTextBox2 = new iFile.iFileCore.UI.CustomControls.WaterMarkTextBox();
            this.SuspendLayout();
            // 
            // btnProc
            // 
            this.btnProc.BackColor = System.Drawing.SystemColors.Control;
            this.btnProc.Location = new System.Drawing.Point(183, 100);
            this.btnProc.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.btnProc.Name = "btnProc";
            this.btnProc.Size = new System.Drawing.Size(100, 40);
            this.btnProc.TabIndex = 6;
            this.btnProc.Text = "PROCEED";
            this.btnProc.UseVisualStyleBackColor = false;
            this.btnProc.Click += new System.EventHandler(this.btnProc_Click);
            // 
            // btnBrw
            // 
            this.btnBrw.BackColor = System.Drawing.SystemColors.Control;
            this.btnBrw.Location = new System.Drawing.Point(343, 47);
            this.btnBrw.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.btnBrw.Name = "btnBrw";
            this.btnBrw.Size = new System.Drawing.Size(90, 34);
            this.btnBrw.TabIndex = 5;
            this.btnBrw.Tag = "";
            this.btnBrw.Text = "BROWSE";
            this.btnBrw.UseVisualStyleBackColor = false;
            this.btnBrw.Click += new System.EventHandler(this.btnBrw_Click);
            // 
            // waterMarkTextBox2
            // 
            this.waterMarkTextBox2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.waterMarkTextBox2.Location = new System.Drawing.Point(48, 50);
            this.waterMarkTextBox2.Name = "waterMarkTextBox2";
            this.waterMarkTextBox2.Size = new System.Drawing.Size(287, 26);
            this.waterMarkTextBox2.TabIndex = 8;
            this.waterMarkTextBox2.WaterMarkColor = System.Drawing.Color.Gray;
            this.waterMarkTextBox2.WaterMarkText = "Select txt file";
            // 
            // ImportCsvForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(498, 184);
            this.Controls.Add(this.waterMarkTextBox2);
            this.Controls.Add(this.btnProc);
            this.Controls.Add(this.btnBrw);
            this.Name = "ImportCsvForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "BrowseFile";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
