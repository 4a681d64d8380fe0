/*
 * Finds the layout and placeholder that hold the active cell of the active sheet, lists the labels
 * of the taxonomy's dimensions that have a typed domain, and shows what the placeholder's domain
 * cell currently holds. The list box and dimHrefs are filled in step, so a selected index maps
 * straight to a dimension href. OK writes that href into the domain cell, but only for a
 * "#TYPDIM#" placeholder with an item selected. GetDomainCell relies on both lytDetails and
 * currPlc being set.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using TaxonomyLoader;
using iFile.Classes;
using Placeholder = iFile.iFileCore.Classes.Placeholder;

namespace iFile.ProjectCreator
{
    /// <summary>
    /// Sets the typed dimension of the "#TYPDIM#" placeholder at the active cell: the chosen
    /// dimension's href is written to the placeholder's domain cell, which is the cell the layout
    /// reads the typed dimension from (left domain column for a horizontal placeholder, top domain
    /// row otherwise).
    /// </summary>
    public class SetTypDim : Form
    {
        private Label lblCurrDim;

        private ListBox lbxDims;

        private Button btnOk;

        public Button btnCancel;

        private Worksheet currWs;
        private LayoutDetails lytDetails;
        private Placeholder currPlc;
        /// <summary>
        /// Index i here matches item i of lbxDims, because the constructor adds to both together;
        /// adding to only one of them would make OK write the wrong href.
        /// </summary>
        private List<string> dimHrefs = new List<string>();

        public SetTypDim()
        {
            this.InitializeComponent();
            this.currWs = CommonData._WORKBOOK.ActiveSheet as Worksheet;
            string actCol = CommonData._WORKBOOK.Application.ActiveCell.Column.Chr();
            int actRow = CommonData._WORKBOOK.Application.ActiveCell.Row;
            LayoutEditorBL lytBl = new LayoutEditorBL();
            List<LayoutDetails> lytList = lytBl.GetLayoutDetailsFromSheet(this.currWs.Name, true);
            // currPlc is only looked up when a layout was found, so outside any layout it stays
            // null and the later steps check for that.
            this.lytDetails = lytBl.GetLayoutForCell(actCol, actRow, ref lytList);
            if (this.lytDetails != null)
                this.currPlc = lytBl.GetPlaceholderForCell(actCol, actRow, ref lytDetails);

            // Only dimensions with a typed domain are offered.
            TaxonomyManaging txm = new TaxonomyManaging();
            foreach (string dimHref in txm.GetAllDimensionElements())
            {
                XsdElement xsdEl = txm.GetElementDetailByHref(dimHref);
                if (xsdEl != null && !string.IsNullOrEmpty(xsdEl.TypedDomainRef))
                {
                    dimHrefs.Add(dimHref);
                    this.lbxDims.Items.Add(txm.GetLabelValue(dimHref, "http://www.xbrl.org/2003/role/label"));
                }
            }

            if (this.currPlc != null)
            {
                // Value2 is null for an empty cell, which the label shows as "Not Set".
                object o = GetDomainCell().Value2;
                this.lblCurrDim.Text = "Current dimension: " + (o != null ? o.ToString() : "Not Set");
            }
        }

        /// <summary>
        /// The address is built from column letters followed by a row number. For a horizontal
        /// placeholder starting at row 12 with left domain column "B", the address is "B12".
        /// Otherwise, a placeholder at column "F" with top domain row 3 gives "F3".
        /// </summary>
        private Range GetDomainCell()
        {
            if (lytDetails.IsPlaceholderHorizontal(currPlc))
                return currWs.get_Range(lytDetails.GetLeftDomainCol() + currPlc.StartRow, Type.Missing);
            return currWs.get_Range(currPlc.StartCol + lytDetails.GetTopDomainRow(), Type.Missing);
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // The placeholder is checked before the selection, so a wrong cell is reported even
            // when the user has picked an item.
            if (this.currPlc == null || this.currPlc.PlaceholderId != "#TYPDIM#")
            {
                MessageBox.Show("Please select a Valid Placeholder Cell", "BRADENO iFile");
                return;
            }
            if (this.lbxDims.SelectedIndex < 0)
            {
                MessageBox.Show("Please select a typed dimension", "BRADENO iFile");
                return;
            }
            // The href is written, not the label shown in the list.
            GetDomainCell().Value2 = dimHrefs[this.lbxDims.SelectedIndex];
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void InitializeComponent()
        {
            this.lblCurrDim = new Label();
            this.lbxDims = new ListBox();
            this.btnOk = new Button();
            this.btnCancel = new Button();
            base.SuspendLayout();
            this.lblCurrDim.AutoSize = true;
            this.lblCurrDim.Location = new System.Drawing.Point(12, 12);
            this.lblCurrDim.Name = "lblCurrDim";
            this.lblCurrDim.TabIndex = 0;
            this.lbxDims.FormattingEnabled = true;
            this.lbxDims.Location = new System.Drawing.Point(15, 34);
            this.lbxDims.Name = "lbxDims";
            this.lbxDims.Size = new System.Drawing.Size(357, 212);
            this.lbxDims.TabIndex = 1;
            this.btnOk.Location = new System.Drawing.Point(216, 256);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 2;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            this.btnCancel.Location = new System.Drawing.Point(297, 256);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new System.Drawing.Size(384, 291);
            base.Controls.Add(this.lblCurrDim);
            base.Controls.Add(this.lbxDims);
            base.Controls.Add(this.btnOk);
            base.Controls.Add(this.btnCancel);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "SetTypDim";
            base.StartPosition = FormStartPosition.CenterScreen;
            base.Text = "Set Typed Dimension";
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
