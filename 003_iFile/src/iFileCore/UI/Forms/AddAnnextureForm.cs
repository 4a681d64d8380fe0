/*
 * A Windows Forms dialog that inserts a user-given number of rows into the annexure table of the
 * active Excel sheet, directly below the selected row. The submit handler checks the count and the
 * selection, inserts a copy of the annexure start row, clears that copy through
 * EmptyNewlyAddedRow, then adds the remaining rows above it, dots their borders and renumbers
 * serials. CommonData supplies the workbook, the language and the annexure row and column bounds.
 * The last-row counter is raised once per inserted row. Sheets are unlocked before editing and
 * relocked in the finally block.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using iFile.iFileCore.Classes;
using iFile.iFileCustom.UI.Forms;
using Microsoft.Office.Tools.Excel;
using Microsoft.Office.Interop.Excel;
using iFile.iFileCustom.Utility;

namespace iFile.iFileCore.UI.Forms
{
    public class AddAnnextureForm : BaseForm
    {
        private IContainer components = null;
        private System.Windows.Forms.Label labelAnnexture;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button btnnnex;
        
        public AddAnnextureForm()
        {
            this.InitializeComponent();

            // Runs after InitializeComponent, so the controls already exist.
            this.IntializeValuesCommon();
        }
        /// <summary>
        ///  Handles Form's Cancel Button    
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
               
        private void button1_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void btnnnex_Click(object sender, EventArgs e)
        {            
            Microsoft.Office.Interop.Excel.Worksheet levelworksheet = CommonData._WORKBOOK.Application.ActiveSheet as Microsoft.Office.Interop.Excel.Worksheet;            
            // The whole annexure start row is the template that the first inserted row copies.
            Microsoft.Office.Interop.Excel.Range sourceRange = levelworksheet.get_Range("A" + CommonData.getAnnextureStartRowNo(), Type.Missing).EntireRow;

            try
            {
                // Accepts only positive whole numbers without a leading zero: "3" passes, while
                // "0", "03", "-2" and "2.5" fail.
                String sPattern = @"^[1-9]\d*$";

                if (string.IsNullOrEmpty(textBox1.Text.ToString()))
                {
                    MessageBox.Show(LngLbl.Get(MessageResource.AddDelCurr_Msg5, CommonData._ToolLanguage));
                    return;
                }

                if (!System.Text.RegularExpressions.Regex.IsMatch(textBox1.Text.ToString(), sPattern))
                {
                    MessageBox.Show(LngLbl.Get(MessageResource.AddDelCurr_Msg5, CommonData._ToolLanguage));
                    return;
                }

                // A digit string beyond the int range still throws here, and the catch block logs
                // and rethrows it.
                int no_newlyrows = Convert.ToInt32(textBox1.Text);

                if (no_newlyrows <= 0)
                {
                    MessageBox.Show(LngLbl.Get(MessageResource.AddDelCurr_Msg5, CommonData._ToolLanguage));
                    return;
                }
                
                // The finally block turns screen updating back on and relocks the sheets on every
                // exit, including the early return below.
                CommonData._WORKBOOK.Application.ScreenUpdating = false;
                Startup.UnlockAllSheets(levelworksheet.Name);
                Microsoft.Office.Interop.Excel.Range selection = levelworksheet.Application.Selection as Microsoft.Office.Interop.Excel.Range;
                int iCurRow = selection.Row;
                CommonData._AnnextureLastRowNo =  CommonData.GetLastRowOFAnnexture(ref levelworksheet);
                object iLastRow = CommonData._AnnextureLastRowNo;
                // For example, with start row 10 and last row 15, a selection on row 12 passes,
                // but row 9 or row 16 is rejected.
                if (!((iCurRow <= Convert.ToInt32(iLastRow)) && (iCurRow >= CommonData.getAnnextureStartRowNo())))
                {
                    MessageBox.Show(LngLbl.Get("Invalid cell to add rows", CommonData._ToolLanguage));
                    return;
                }

                Microsoft.Office.Interop.Excel.Range tempselection = levelworksheet.get_Range("A" + (iCurRow + 1), Type.Missing).EntireRow;

                // The start row is copied first, so the row inserted at iCurRow+1 is a copy of it,
                // and EmptyNewlyAddedRow then clears it.
                tempselection.Insert(Microsoft.Office.Interop.Excel.XlInsertShiftDirection.xlShiftDown, sourceRange.Copy(Type.Missing));
                CommonData._AnnextureLastRowNo += 1;
                EmptyNewlyAddedRow(iCurRow+1,1);                
                // Further inserts land at iCurRow+1 and push the prepared copy down. With row 12
                // selected and a count of 3, the copy ends at row 15 and rows 13 to 15 are new.
                tempselection = levelworksheet.get_Range("A" + (iCurRow + 1), Type.Missing).EntireRow;
                for (int count = 0; count < no_newlyrows-1; count++)
                {
                    tempselection.Insert(XlInsertShiftDirection.xlShiftDown, Type.Missing);
                    CommonData._AnnextureLastRowNo += 1;
                }

                int correct_InsertedNewLastRow = iCurRow + no_newlyrows;

                // Dotted borders span column A to the last annexure column over the new rows, for
                // example A13 to the last column in row 15.
                tempselection = levelworksheet.get_Range("A" + (iCurRow + 1), CommonData._AnnextureLastColumnm+correct_InsertedNewLastRow);
                tempselection.Borders.LineStyle = XlLineStyle.xlDot;
                CommonData.UpdateSerialNumber();                
            }
            catch (Exception appEx)
            {
                ApplicationLog.WriteLog(appEx);
                // Because the rethrow happens before Close, the dialog stays open after a failure.
                throw appEx;
            }
            finally
            {
                CommonData._WORKBOOK.Application.ScreenUpdating = true;
                Startup.LockAllSheets(levelworksheet.Name);
            }
            // Reached only on success, so a validation return leaves the dialog open for
            // correction.
            this.Close();

        }
        /// <summary>
        /// Empty New 
        /// </summary>
        /// <param name="startrowNo"></param>
        /// <param name="rowsTobeNewlyadded"></param>
        private void EmptyNewlyAddedRow(int startrowNo, int rowsTobeNewlyadded)
        {
            // For example, a start row of 13 and a count of 1 gives an end row of 13, a single
            // row.
            int iEndRowNo = (startrowNo + rowsTobeNewlyadded) - 1;
            Microsoft.Office.Interop.Excel.Worksheet activesheet = CommonData._WORKBOOK.Application.ActiveSheet as Microsoft.Office.Interop.Excel.Worksheet;
            // Walks columns B through the last annexure column by letter code, leaving column A
            // alone.
            for (int i = 2/*B*/; i <= ExtensionMethods.Asc(CommonData._AnnextureLastColumnm); i++)
            {
                Microsoft.Office.Interop.Excel.Range activecell = activesheet.get_Range(ExtensionMethods.Chr(i) + startrowNo, ExtensionMethods.Chr(i) + iEndRowNo);
                activecell.Borders[XlBordersIndex.xlDiagonalUp].LineStyle = XlLineStyle.xlLineStyleNone;
                activecell.Borders[XlBordersIndex.xlDiagonalDown].LineStyle = XlLineStyle.xlLineStyleNone;

                // Cells that are not a dropdown or a date are unlocked. Dropdown and date cells
                // keep the lock state copied from the template.
                if (!(CheckPrimaryElement.IsCurrentCellTextDropDown(ExtensionMethods.Chr(i), startrowNo, ref activesheet) || CheckPrimaryElement.IsCurrentCellDate(ExtensionMethods.Chr(i), startrowNo, ref activesheet)))                
                {
                    activecell.Locked = false;
                }

                // Unlocked cells are cleared. Locked cells are cleared only when they hold no
                // formula, so the template's formulas stay.
                if (!Convert.ToBoolean(activecell.Locked))
                {
                        activecell.Value2 = null;
                }
                else
                {
                    if (!Convert.ToBoolean(Convert.ToBoolean(activecell.HasFormula))) 
                    {
                        activecell.Value2 = null; 
                    }                       
                }
            }
        } 
        
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer generated code.
        /// </summary>
       
                private void InitializeComponent()
                    {
                    this.btnnnex = new System.Windows.Forms.Button();
                    this.button1 = new System.Windows.Forms.Button();
                    this.textBox1 = new System.Windows.Forms.TextBox();
                    this.labelAnnexture = new System.Windows.Forms.Label();
                    this.SuspendLayout();
                    // 
                    // btnnnex
                    // 
                    this.btnnnex.Location = new System.Drawing.Point(115, 139);
                    this.btnnnex.Name = "btnnnex";
                    this.btnnnex.Size = new System.Drawing.Size(90, 34);
                    this.btnnnex.TabIndex = 9;
                    this.btnnnex.Text = "Submit";
                    this.btnnnex.UseVisualStyleBackColor = true;
                    this.btnnnex.Click += new System.EventHandler(this.btnnnex_Click);
                    // 
                    // button1
                    // 
                    this.button1.Location = new System.Drawing.Point(226, 136);
                    this.button1.Name = "button1";
                    this.button1.Size = new System.Drawing.Size(113, 37);
                    this.button1.TabIndex = 8;
                    this.button1.Text = "Cancel";
                    this.button1.UseVisualStyleBackColor = true;
                    this.button1.Click += new System.EventHandler(this.button1_Click);
                    // 
                    // textBox1
                    // 
                    this.textBox1.Location = new System.Drawing.Point(97, 80);
                    this.textBox1.Name = "textBox1";
                    this.textBox1.Size = new System.Drawing.Size(242, 26);
                    this.textBox1.TabIndex = 5;
                    // 
                    // labelAnnexture
                    // 
                    this.labelAnnexture.AutoSize = true;
                    this.labelAnnexture.Location = new System.Drawing.Point(102, 29);
                    this.labelAnnexture.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
                    this.labelAnnexture.Name = "labelAnnexture";
                    this.labelAnnexture.Size = new System.Drawing.Size(165, 20);
                    this.labelAnnexture.TabIndex = 4;
                    this.labelAnnexture.Text = "Enter Number Of Row";
                    // 
                    // AddAnnextureForm
                    // 
                    this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
                    this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
                    this.ClientSize = new System.Drawing.Size(522, 216);
                    this.Controls.Add(this.btnnnex);
                    this.Controls.Add(this.button1);
                    this.Controls.Add(this.textBox1);
                    this.Controls.Add(this.labelAnnexture);
                    this.Name = "AddAnnextureForm";
                    this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
                    this.Text = "AddAnnexureForm";
                    this.ResumeLayout(false);
                    this.PerformLayout();

                }

        
    }
}
