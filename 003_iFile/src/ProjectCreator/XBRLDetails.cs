/*
 * Resolves the layout and placeholder at the active cell. It then asks GetPlaceholderValue for
 * that cell's primary element, dimension members, period, scale and unit, and fills a single
 * XBRLDetData that is bound to the read-only grid. Outside any layout the list stays empty, so the
 * grid shows no rows while the title still names the cell.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using iFile.Classes;
using iFile.Project;
using Placeholder = iFile.iFileCore.Classes.Placeholder;

namespace iFile.ProjectCreator
{
    /// <summary>
    /// Shows the XBRL details the layout gives the active cell: primary element, dimension and
    /// domain members, period, scale and unit, as one XBRLDetData row.
    /// </summary>
    public class XBRLDetails : Form
    {
        private DataGridView dgvDetails;

        public XBRLDetails()
        {
            this.InitializeComponent();
            Worksheet ws = CommonData._WORKBOOK.ActiveSheet as Worksheet;
            string col = CommonData._WORKBOOK.Application.ActiveCell.Column.Chr();
            int row = CommonData._WORKBOOK.Application.ActiveCell.Row;
            LayoutEditorBL lytBl = new LayoutEditorBL();
            List<LayoutDetails> lytList = lytBl.GetLayoutDetailsFromSheet(ws.Name, true);
            LayoutDetails lyt = lytBl.GetLayoutForCell(col, row, ref lytList);
            List<XBRLDetData> details = new List<XBRLDetData>();
            if (lyt != null)
            {
                Placeholder plc = lytBl.GetPlaceholderForCell(col, row, ref lyt);
                XBRLDetData det = new XBRLDetData();
                PrimaryElement prEl = GetPlaceholderValue.GetPrimaryElementForCell(col, row, ref ws, ref lyt, plc);
                // With no primary element found, the column shows an empty string.
                det.PrimaryTag = prEl != null ? prEl.ElHref : "";
                List<DomainElement> doms = GetPlaceholderValue.GetDimensionDomainForCell(col, row, ref ws, ref lyt);
                // Each member becomes "dimension href = domain href", joined with ", ", so two
                // members give "dimA = memA, dimB = memB".
                det.DimensionTag = doms != null ? string.Join(", ", doms.Select(d => d.DimHref + " = " + d.DomHref).ToArray()) : "";
                // Both dates use dd-MM-yyyy, with the day and month padded to two digits.
                det.StartDate = GetPlaceholderValue.GetLocalStartDate(col, row, ref ws, ref lyt).ToString("dd-MM-yyyy");
                det.EndDate = GetPlaceholderValue.GetLocalEndDate(col, row, ref ws, ref lyt).ToString("dd-MM-yyyy");
                det.Scale = GetPlaceholderValue.GetLocalScale(col, row, ref ws, ref lyt);
                det.Unit = GetPlaceholderValue.GetLocalUnit(col, row, ref ws, ref lyt);
                details.Add(det);
            }
            this.Text = "XBRL Details of " + ws.Name + "!" + col + row;
            // The grid builds its columns from XBRLDetData's public properties; the list is bound
            // once and is not changed afterwards.
            this.dgvDetails.DataSource = details;
        }

        private void InitializeComponent()
        {
            this.dgvDetails = new DataGridView();
            ((System.ComponentModel.ISupportInitialize)this.dgvDetails).BeginInit();
            base.SuspendLayout();
            this.dgvDetails.AllowUserToAddRows = false;
            this.dgvDetails.AllowUserToDeleteRows = false;
            this.dgvDetails.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            this.dgvDetails.Dock = DockStyle.Fill;
            this.dgvDetails.Name = "dgvDetails";
            this.dgvDetails.ReadOnly = true;
            this.dgvDetails.TabIndex = 0;
            base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new System.Drawing.Size(640, 120);
            base.Controls.Add(this.dgvDetails);
            base.Name = "XBRLDetails";
            base.StartPosition = FormStartPosition.CenterScreen;
            ((System.ComponentModel.ISupportInitialize)this.dgvDetails).EndInit();
            base.ResumeLayout(false);
        }
    }
}
