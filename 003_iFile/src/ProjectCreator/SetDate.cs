/*
 * A dialog that, for the entire row or entire column of the active Excel cell, lets the user set
 * the table's date as Current, Previous or Formula. The constructor captures the active sheet and
 * cell and finds the layout that contains that cell. The Load handler checks the cell and layout,
 * and when a check fails it shows a message and closes the form. Each of the three set buttons
 * asks for confirmation and passes the mode, the "#STDT#" id and a fixed value to
 * SetPlaceholderValue, closing only when the user confirms.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using iFile.Classes;
using iFile.Project;
using Microsoft.Office.Interop.Excel;
using Placeholder = iFile.iFileCore.Classes.Placeholder;

namespace iFile.ProjectCreator
{
    public class SetDate : Form
    {
        /// <summary>
        /// Holds the mode text given to the constructor. Load compares it with "Entire Row" and
        /// "Entire Col", and it is also appended to the label and the confirmation messages.
        /// </summary>
        private string openMode;
        private string actCol;
        private int actRow;
        private Worksheet currWs;
        private LayoutEditorBL lytBl;
        private List<LayoutDetails> lytList;
        private LayoutDetails lytDetails;
        private System.Windows.Forms.Label lblSetDate;
        private System.Windows.Forms.Button btnSetCurrYr;
        private System.Windows.Forms.Button btnSetPrevYr;
        private System.Windows.Forms.Button btnSetFrmla;
        private System.Windows.Forms.Button btnCancel;
        private System.ComponentModel.IContainer components = null;

        public SetDate(string mode)
        {
            openMode = mode;
            InitializeComponent();

            currWs = CommonData._WORKBOOK.ActiveSheet as Worksheet;
            // Chr turns the active cell's column number into letters, so it matches the string
            // columns used by the layout lookups.
            actCol = CommonData._WORKBOOK.Application.ActiveCell.Column.Chr();
            actRow = CommonData._WORKBOOK.Application.ActiveCell.Row;
            lytBl = new LayoutEditorBL();
            lytList = lytBl.GetLayoutDetailsFromSheet(currWs.Name, true);
            // Load treats a null result here as "no valid layout".
            lytDetails = lytBl.GetLayoutForCell(actCol, actRow, ref lytList);
        }

        private void SetDate_Load(object sender, EventArgs e)
        {
            lblSetDate.Text += openMode;
            Placeholder plc = lytBl.GetPlaceholderForCell(actCol, actRow, ref lytDetails);
            Placeholder stDate = null;
            Placeholder enDate = null;

            // The checks run in order: no layout, a custom placeholder in the cell, a cell outside
            // the table, and a missing start or end date, which the getters report as
            // DateTime.MaxValue. Each failure shows a message and closes the form.
            if (lytList == null || lytDetails == null)
            {
                MessageBox.Show("Please select a valid Layout.");
                this.Close();
            }
            else if (plc.PlaceholderId == "#CustPlc#")
            {
                MessageBox.Show("Please Select a Valid Cell");
                this.Close();
            }
            else if (!GetPlaceholderValue.IsPlaceholderInsideTable(actCol, actRow, ref lytDetails))
            {
                MessageBox.Show("Active cell should be inside the table.");
                this.Close();
            }
            else if (GetPlaceholderValue.GetLocalStartDate(actCol, actRow, ref currWs, ref lytDetails) == DateTime.MaxValue
                || GetPlaceholderValue.GetLocalEndDate(actCol, actRow, ref currWs, ref lytDetails) == DateTime.MaxValue)
            {
                MessageBox.Show("Please set precedence for 'Date' placeholder.");
                this.Close();
            }
            else
            {
                // For a row, the start and end date placeholders must each occupy a single column
                // (StartCol equals EndCol), which the message calls the 'Left' position. The
                // return after Close stops any further checks.
                if (openMode == "Entire Row")
                {
                    stDate = lytDetails.Placeholders.Find(p => p.PlaceholderId == "#STDT#" && p.StartCol.Asc() == p.EndCol.Asc());
                    if (stDate == null)
                    {
                        MessageBox.Show("No Placeholder 'Date' present at 'Left' position.");
                        this.Close();
                        return;
                    }
                    else
                    {
                        enDate = lytDetails.Placeholders.Find(p => p.PlaceholderId == "#ENDT#" && p.StartCol.Asc() == p.EndCol.Asc());
                        if (enDate == null)
                        {
                            MessageBox.Show("No Placeholder 'Date' present at 'Left' position.");
                            this.Close();
                            return;
                        }
                    }
                }
                // For a column, the date placeholders must each span a single row (StartRow equals
                // EndRow), which the message calls the 'Top' position.
                if (openMode == "Entire Col")
                {
                    stDate = lytDetails.Placeholders.Find(p => p.PlaceholderId == "#STDT#" && p.StartRow == p.EndRow);
                    if (stDate == null)
                    {
                        MessageBox.Show("No Placeholder 'Date' present at 'Top' position.");
                        this.Close();
                        return;
                    }
                    else
                    {
                        enDate = lytDetails.Placeholders.Find(p => p.PlaceholderId == "#ENDT#" && p.StartRow == p.EndRow);
                        if (enDate == null)
                        {
                            MessageBox.Show("No Placeholder 'Date' present at 'Top' position.");
                            this.Close();
                            return;
                        }
                    }
                }
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void btnSetCurrYr_Click(object sender, EventArgs e)
        {
            // Cancelling the confirmation leaves the dialog open so another choice can be made.
            // The message names the mode and the active cell, for example "Entire Row on C5 cell".
            DialogResult result = MessageBox.Show("Set Date as 'Current' for " + openMode + " on " + actCol + actRow + " cell?", "Confirm Add Date", MessageBoxButtons.OKCancel);
            if (result == DialogResult.OK)
            {
                SetPlaceHolderValue.SetPlaceholderValue(ref currWs, openMode, "#STDT#", "Current");
                this.Close();
            }
        }

        private void btnSetPrevYr_Click(object sender, EventArgs e)
        {
            DialogResult result = MessageBox.Show("Set Date as 'Previous' for " + openMode + " on " + actCol + actRow + " cell?", "Confirm Add Date", MessageBoxButtons.OKCancel);
            if (result == DialogResult.OK)
            {
                SetPlaceHolderValue.SetPlaceholderValue(ref currWs, openMode, "#STDT#", "Previous");
                this.Close();
            }
        }

        private void btnSetFrmla_Click(object sender, EventArgs e)
        {
            DialogResult result = MessageBox.Show("Set Date as 'Formula' for " + openMode + " on " + actCol + actRow + " cell?", "Confirm Add Date", MessageBoxButtons.OKCancel);
            if (result == DialogResult.OK)
            {
                // This is the same call the other two buttons make, with "Formula" as the value.
                SetPlaceHolderValue.SetPlaceholderValue(ref currWs, openMode, "#STDT#", "Formula");
                this.Close();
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
            this.lblSetDate = new System.Windows.Forms.Label();
            this.btnSetCurrYr = new System.Windows.Forms.Button();
            this.btnSetPrevYr = new System.Windows.Forms.Button();
            this.btnSetFrmla = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblSetDate
            // 
            this.lblSetDate.AutoSize = true;
            this.lblSetDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSetDate.Location = new System.Drawing.Point(12, 9);
            this.lblSetDate.Name = "lblSetDate";
            this.lblSetDate.Size = new System.Drawing.Size(87, 15);
            this.lblSetDate.TabIndex = 0;
            this.lblSetDate.Text = "Set Date for ";
            // 
            // btnSetCurrYr
            // 
            this.btnSetCurrYr.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnSetCurrYr.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSetCurrYr.Location = new System.Drawing.Point(52, 28);
            this.btnSetCurrYr.Name = "btnSetCurrYr";
            this.btnSetCurrYr.Size = new System.Drawing.Size(125, 25);
            this.btnSetCurrYr.TabIndex = 1;
            this.btnSetCurrYr.Text = "Current Year";
            this.btnSetCurrYr.UseVisualStyleBackColor = true;
            this.btnSetCurrYr.Click += new System.EventHandler(this.btnSetCurrYr_Click);
            // 
            // btnSetPrevYr
            // 
            this.btnSetPrevYr.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnSetPrevYr.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSetPrevYr.Location = new System.Drawing.Point(52, 59);
            this.btnSetPrevYr.Name = "btnSetPrevYr";
            this.btnSetPrevYr.Size = new System.Drawing.Size(125, 25);
            this.btnSetPrevYr.TabIndex = 2;
            this.btnSetPrevYr.Text = "Previous Year";
            this.btnSetPrevYr.UseVisualStyleBackColor = true;
            this.btnSetPrevYr.Click += new System.EventHandler(this.btnSetPrevYr_Click);
            // 
            // btnSetFrmla
            // 
            this.btnSetFrmla.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnSetFrmla.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSetFrmla.Location = new System.Drawing.Point(52, 90);
            this.btnSetFrmla.Name = "btnSetFrmla";
            this.btnSetFrmla.Size = new System.Drawing.Size(125, 25);
            this.btnSetFrmla.TabIndex = 3;
            this.btnSetFrmla.Text = "Date Formula";
            this.btnSetFrmla.UseVisualStyleBackColor = true;
            this.btnSetFrmla.Click += new System.EventHandler(this.btnSetFrmla_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCancel.Location = new System.Drawing.Point(73, 126);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // SetDate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(212, 229, 247);
            this.ClientSize = new System.Drawing.Size(234, 161);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnSetFrmla);
            this.Controls.Add(this.btnSetPrevYr);
            this.Controls.Add(this.btnSetCurrYr);
            this.Controls.Add(this.lblSetDate);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "SetDate";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Set Date";
            this.Load += new System.EventHandler(this.SetDate_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
