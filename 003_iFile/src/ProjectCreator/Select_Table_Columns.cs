/*
 * A dialog that lists the columns of a layout's table whose cell in the table's start row holds
 * the "#TABLE#" placeholder, lets the user pick one, then acts on that column according to the
 * placeholder id it was opened with. The constructor stores the layout and the id, and the Load
 * handler fills the combo box. The OK handler opens ListOfDimensions for "#DYNDOM#" or adds the
 * placeholder to the table on the active worksheet for "#CustPlc#", then closes.
 */
using iFile.Classes;
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Placeholder = iFile.iFileCore.Classes.Placeholder;
namespace iFile.ProjectCreator
{
    public class Select_Table_Columns : Form
    {
        private System.Windows.Forms.Label lbl_TblCol;
        private System.Windows.Forms.Button btn_Ok;
        private LayoutDetails LytDetail = null;
        private string PlaceholderId = null;
        private ComboBox cmb_tblCol;

        public Select_Table_Columns(LayoutDetails LytDet, string PlcId)
        {
            this.InitializeComponent();
            this.LytDetail = LytDet;
            PlaceholderId = PlcId;
        }

        private void Select_Table_Columns_Load(object sender, EventArgs e)
        {
            List<string> TblCols = new List<string>();
            // Asc turns the column letters into numbers so the loop can step through them, and Chr
            // turns each number back; a table from B to D visits B, C and D.
            int StartColAasc = LytDetail.TablePlaceholder.StartCol.Asc();
            int EndColAasc = LytDetail.TablePlaceholder.EndCol.Asc();
            LayoutEditorBL lytbl = new LayoutEditorBL();
            for (int i = StartColAasc; i <= EndColAasc; i++)
            {
                var Column = i.Chr();
                // Only the table's start row is checked, so a column qualifies when its cell in
                // that row holds the table placeholder.
                Placeholder plc = lytbl.GetPlaceholderForCell(Column, LytDetail.TablePlaceholder.StartRow, ref LytDetail);
                if (plc.PlaceholderId == "#TABLE#")
                    TblCols.Add(Column);
            }
            cmb_tblCol.DataSource = TblCols;
            // Clearing the selection makes the OK handler refuse until the user picks a column.
            cmb_tblCol.SelectedIndex = -1;
        }

        private void InitializeComponent()
        {
            this.lbl_TblCol = new System.Windows.Forms.Label();
            this.btn_Ok = new System.Windows.Forms.Button();
            this.cmb_tblCol = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // lbl_TblCol
            // 
            this.lbl_TblCol.AutoSize = true;
            this.lbl_TblCol.Location = new System.Drawing.Point(21, 9);
            this.lbl_TblCol.Name = "lbl_TblCol";
            this.lbl_TblCol.Size = new System.Drawing.Size(110, 13);
            this.lbl_TblCol.TabIndex = 0;
            this.lbl_TblCol.Text = "List Of Table Columns";
            // 
            // btn_Ok
            // 
            this.btn_Ok.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btn_Ok.Location = new System.Drawing.Point(174, 33);
            this.btn_Ok.Name = "btn_Ok";
            this.btn_Ok.Size = new System.Drawing.Size(75, 23);
            this.btn_Ok.TabIndex = 2;
            this.btn_Ok.Text = "OK";
            this.btn_Ok.UseVisualStyleBackColor = true;
            this.btn_Ok.Click += new System.EventHandler(this.btn_Ok_Click);
            // 
            // cmb_tblCol
            // 
            this.cmb_tblCol.FormattingEnabled = true;
            this.cmb_tblCol.Location = new System.Drawing.Point(24, 34);
            this.cmb_tblCol.Name = "cmb_tblCol";
            this.cmb_tblCol.Size = new System.Drawing.Size(123, 21);
            this.cmb_tblCol.TabIndex = 3;
            // 
            // Select_Table_Columns
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(266, 69);
            this.Controls.Add(this.cmb_tblCol);
            this.Controls.Add(this.btn_Ok);
            this.Controls.Add(this.lbl_TblCol);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Select_Table_Columns";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Select_Table_Columns";
            this.Load += new System.EventHandler(this.Select_Table_Columns_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private void btn_Ok_Click(object sender, EventArgs e)
        {
            if (cmb_tblCol.SelectedIndex > -1)
            {
                Worksheet Worksheet = CommonData._WORKBOOK.ActiveSheet as Worksheet;
                string TableCol = cmb_tblCol.SelectedItem.ToString();
                if (PlaceholderId == "#DYNDOM#")
                {
                    ListOfDimensions listOfDimensions = new ListOfDimensions(LytDetail, TableCol, true);
                    listOfDimensions.ShowDialog();
                }
                if (PlaceholderId == "#CustPlc#")
                {
                    LayoutEditorBL LYTBl = new LayoutEditorBL();
                    LYTBl.AddPlaceholderToTable(PlaceholderId, TableCol, ref LytDetail, ref Worksheet);
                }
                this.Close();
            }
            else
                MessageBox.Show("Please Select the Column of the table.");
        }

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
