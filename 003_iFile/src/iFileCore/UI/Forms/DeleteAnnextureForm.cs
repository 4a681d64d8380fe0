/*
 * A dialog that deletes a typed number of whole rows from the annexure block of the active sheet,
 * starting at the row of the current selection. The Delete handler checks that the text is a
 * positive whole number and that the selection lies between the annexure start row and its last
 * row. It then unlocks the sheets, deletes the rows with an upward shift, updates the cached last
 * row and renumbers serials. A finally block locks the sheets again.
 */
using iFile.iFileCore.Classes;
using iFile.iFileCustom.UI.Forms;
using iFile.iFileCustom.Utility;
using Microsoft.Office.Interop.Excel;
using System;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Worksheet = Microsoft.Office.Interop.Excel.Worksheet;

namespace iFile.iFileCore.UI.Forms
{
    public class DeleteAnnextureForm : BaseForm
    {
        private System.Windows.Forms.Button btnAnnexDelete;
        private System.Windows.Forms.Button btnAnnexCancel;
        private System.Windows.Forms.TextBox txtdeleannexture;
        private System.Windows.Forms.Label label1;
        private System.ComponentModel.IContainer components = null;

        public DeleteAnnextureForm()
        {
            InitializeComponent();
            IntializeValuesCommon();
        }

        private void btnAnnexDelete_Click(object sender, EventArgs e)
        {
            Worksheet ws = CommonData._WORKBOOK.Application.ActiveSheet as Worksheet;
            try
            {
                if (string.IsNullOrEmpty(txtdeleannexture.Text.ToString()))
                {
                    MessageBox.Show(LngLbl.Get(MessageResource.AddDelCurr_Msg5, CommonData._ToolLanguage));
                    return;
                }

                // Only digits with no leading zero pass, so "0", "-3", "05" and " 2" are rejected.
                // A digit string too long for an int passes here, and Convert.ToInt32 then throws
                // into the catch.
                string pattern = @"^[1-9]\d*$";
                if (!Regex.IsMatch((string)txtdeleannexture.Text.ToString(), pattern))
                {
                    MessageBox.Show(LngLbl.Get(MessageResource.AddDelCurr_Msg5, CommonData._ToolLanguage));
                    return;
                }

                int no = Convert.ToInt32(txtdeleannexture.Text);
                if (!(no > 0))
                {
                    MessageBox.Show(LngLbl.Get(MessageResource.AddDelTypedDomain_Msg5, CommonData._ToolLanguage));
                    return;
                }

                // The sheet must be unlocked before any row can be deleted; the finally block
                // locks it again on every exit path.
                Startup.UnlockAllSheets(ws.Name);
                Range sel = ws.Application.Selection as Range;
                int rowno = sel.Row;
                // The last row is read again from the sheet rather than taken from the cached
                // value.
                CommonData._AnnextureLastRowNo = CommonData.GetLastRowOFAnnexture(ref ws);
                if (!(rowno <= CommonData._AnnextureLastRowNo && rowno >= CommonData.getAnnextureStartRowNo()))
                {
                    MessageBox.Show(LngLbl.Get("Invalid cell to Delete rows", CommonData._ToolLanguage));
                    return;
                }

                int lastrowno = CommonData._AnnextureLastRowNo;
                // Worked example: start row 10 and last row 19 give diofrows 10. A selection on
                // row 15 gives canDelete 5, so no = 3 deletes rows 15–17 and the last row becomes
                // 16.
                int diofrows = lastrowno - CommonData.getAnnextureStartRowNo() + 1;
                int canDelete = lastrowno - rowno + 1;

                // A deletion must fit between the selection and the last row, and it may not
                // remove every annexure row, even from the start row.
                if (no <= canDelete && no != diofrows)
                {
                    int endRow = rowno + no - 1;
                    Range range = ws.Range["A" + rowno, "A" + endRow].EntireRow;
                    range.Delete(XlDeleteShiftDirection.xlShiftUp);
                    // This keeps the cached last row in step without another scan.
                    // UpdateSerialNumber renumbers the rows after they shift up.
                    CommonData._AnnextureLastRowNo = CommonData._AnnextureLastRowNo - no;
                    CommonData.UpdateSerialNumber();
                }
                else
                {
                    if (no == diofrows)
                    {
                        MessageBox.Show(LngLbl.Get(MessageResource.AddDelAnnex_Msg1, CommonData._ToolLanguage));
                    }
                    else
                    {
                        MessageBox.Show(LngLbl.Get(no + " Rows cannot be deleted.", CommonData._ToolLanguage));
                    }

                    return;
                }

                // The form closes only after a successful delete, so after a refused input the
                // user can try again.
                this.Close();
            }
            catch (Exception ex)
            {
                ApplicationLog.WriteLog(ex);
                throw ex;
            }
            finally
            {
                Startup.LockAllSheets(ws.Name);
            }
        }

        private void btnAnnexCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void txtdeleannexture_TextChanged(object sender, EventArgs e)
        {

        }

        private void label1_Click(object sender, EventArgs e)
        {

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
            this.btnAnnexDelete = new System.Windows.Forms.Button();
            this.btnAnnexCancel = new System.Windows.Forms.Button();
            this.txtdeleannexture = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // btnAnnexDelete
            // 
            this.btnAnnexDelete.Location = new System.Drawing.Point(107, 204);
            this.btnAnnexDelete.Name = "btnAnnexDelete";
            this.btnAnnexDelete.Size = new System.Drawing.Size(113, 37);
            this.btnAnnexDelete.TabIndex = 1;
            this.btnAnnexDelete.Text = "Delete";
            this.btnAnnexDelete.UseVisualStyleBackColor = true;
            this.btnAnnexDelete.Click += new System.EventHandler(this.btnAnnexDelete_Click);
            // 
            // btnAnnexCancel
            // 
            this.btnAnnexCancel.Location = new System.Drawing.Point(271, 204);
            this.btnAnnexCancel.Name = "btnAnnexCancel";
            this.btnAnnexCancel.Size = new System.Drawing.Size(113, 37);
            this.btnAnnexCancel.TabIndex = 2;
            this.btnAnnexCancel.Text = "Cancel";
            this.btnAnnexCancel.UseVisualStyleBackColor = true;
            this.btnAnnexCancel.Click += new System.EventHandler(this.btnAnnexCancel_Click);
            // 
            // txtdeleannexture
            // 
            this.txtdeleannexture.Location = new System.Drawing.Point(117, 125);
            this.txtdeleannexture.Name = "txtdeleannexture";
            this.txtdeleannexture.Size = new System.Drawing.Size(235, 26);
            this.txtdeleannexture.TabIndex = 3;
            this.txtdeleannexture.TextChanged += new System.EventHandler(this.txtdeleannexture_TextChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(124, 68);
            this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(220, 20);
            this.label1.TabIndex = 4;
            this.label1.Text = " Number Of Row To Deleted.. ";
            this.label1.Click += new System.EventHandler(this.label1_Click);
            // 
            // DeleteAnnextureForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(465, 295);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtdeleannexture);
            this.Controls.Add(this.btnAnnexCancel);
            this.Controls.Add(this.btnAnnexDelete);
            this.Name = "DeleteAnnextureForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "DeleteAnnexureForm";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
