using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using iFile.Classes;
using iFile.Package;

namespace ZenvaNia.Package
{
    /// <summary>
    /// "Add Country": each country of the country master list has its own block of rows
    /// (RowStart to RowEnd) in the layout, hidden until the country is added. The dialog offers
    /// the countries not yet shown and shows the picked one's rows.
    /// </summary>
    public class SelectCountry : Form
    {
        private ListBox lbxCountries;

        private Button btnOk;

        private Button btnCancel;

        private Worksheet ws;
        private List<CountryLabel> hiddenCountries = new List<CountryLabel>();

        public SelectCountry()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Fills the list for the layout at the active cell. False, with a message, when the cell
        /// is in no layout, the master list is missing or every country is already shown.
        /// </summary>
        public bool frmSelCountryLoad()
        {
            ws = CommonData._WORKBOOK.ActiveSheet as Worksheet;
            string col = CommonData._WORKBOOK.Application.ActiveCell.Column.Chr();
            int row = CommonData._WORKBOOK.Application.ActiveCell.Row;
            LayoutEditorBL lytBl = new LayoutEditorBL();
            List<LayoutDetails> lytList = lytBl.GetLayoutDetailsFromSheet(ws.Name, true);
            LayoutDetails lytDet = lytBl.GetLayoutForCell(col, row, ref lytList);
            if (lytDet == null)
            {
                MessageBox.Show("Please select a valid Layout", "BRADENO iFile");
                return false;
            }
            List<CountryLabel> countryList = null;
            List<string> shownCountries = new AddDeleteRow().GetExistingCountryLabelsFromLayout(lytDet, ref ws, ref countryList);
            if (countryList == null) return false;
            foreach (CountryLabel country in countryList)
            {
                if (shownCountries == null || !shownCountries.Contains(country.Label))
                {
                    hiddenCountries.Add(country);
                    this.lbxCountries.Items.Add(country.Label);
                }
            }
            if (hiddenCountries.Count == 0)
            {
                MessageBox.Show("All countries are already added.", "BRADENO iFile");
                return false;
            }
            return true;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            if (this.lbxCountries.SelectedIndex < 0) return;
            CountryLabel country = hiddenCountries[this.lbxCountries.SelectedIndex];
            ws.get_Range("A" + country.RowStart, "A" + country.RowEnd).EntireRow.Hidden = false;
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void InitializeComponent()
        {
            this.lbxCountries = new ListBox();
            this.btnOk = new Button();
            this.btnCancel = new Button();
            base.SuspendLayout();
            this.lbxCountries.FormattingEnabled = true;
            this.lbxCountries.Location = new System.Drawing.Point(12, 12);
            this.lbxCountries.Name = "lbxCountries";
            this.lbxCountries.Size = new System.Drawing.Size(300, 212);
            this.lbxCountries.TabIndex = 0;
            this.lbxCountries.DoubleClick += new EventHandler(this.btnOk_Click);
            this.btnOk.Location = new System.Drawing.Point(156, 232);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 1;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            this.btnCancel.Location = new System.Drawing.Point(237, 232);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            base.AcceptButton = this.btnOk;
            base.CancelButton = this.btnCancel;
            base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new System.Drawing.Size(324, 267);
            base.Controls.Add(this.lbxCountries);
            base.Controls.Add(this.btnOk);
            base.Controls.Add(this.btnCancel);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "SelectCountry";
            base.StartPosition = FormStartPosition.CenterScreen;
            base.Text = "Add Country";
            base.ResumeLayout(false);
        }
    }
}
