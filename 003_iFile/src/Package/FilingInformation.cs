/*
 * A form built in code that reads the startup filing details through StartupFilingInfo and shows
 * each one in a labelled text box. On Save, every box is copied back into the same object before
 * WriteToStartUpSheet writes them. The caption string is the key that ties each box to its
 * property: AddDetail stores the box under it and btnSave_Click looks it up by that exact text, so
 * changing a caption in one place but not the other makes the lookup throw KeyNotFoundException.
 * The form's height follows from the number of rows added, and Cancel closes without writing
 * anything.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using iFile.Project.FormA;

namespace iFile.Package
{
    /// <summary>
    /// Shows the filing details of the return held on the FilingInfo sheet (return, institution,
    /// currency, frequency, period, taxonomy and tool) and writes the changed details back.
    /// </summary>
    public class FilingInformation : Form
    {
        /// <summary>
        /// Holds the details read at construction. Save overwrites only the thirteen fields shown
        /// before writing, so anything else the object carries keeps the value that was read.
        /// </summary>
        private StartupFilingInfo filingInfo;
        /// <summary>
        /// Keyed by caption, so passing the same caption to AddDetail twice would make
        /// Dictionary.Add throw ArgumentException.
        /// </summary>
        private Dictionary<string, TextBox> txtDetails = new Dictionary<string, TextBox>();

        public FilingInformation()
        {
            this.Text = "Filing Information";
            this.Width = 520;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.MaximizeBox = false;
            this.MinimizeBox = false;

            filingInfo = new StartupFilingInfo();
            filingInfo.ReadStartUpDetails();

            // top is the y of the next row, and each AddDetail moves it down 28 pixels. After the
            // 13 rows it is 12 + 13 × 28 = 376, which puts the buttons at 384 and the form height
            // at 466.
            int top = 12;
            AddDetail("Return name", filingInfo.Returnname, ref top);
            AddDetail("Return code", filingInfo.Returncode, ref top);
            AddDetail("Institution name", filingInfo.Institutionname, ref top);
            AddDetail("Institution code", filingInfo.Institutioncode, ref top);
            AddDetail("Institution category", filingInfo.Institutioncategory, ref top);
            AddDetail("Reporting currency", filingInfo.Reportingcurrency, ref top);
            AddDetail("Reporting frequency", filingInfo.Reportingfrequency, ref top);
            AddDetail("Reporting start date", filingInfo.Reportingstartdate, ref top);
            AddDetail("Reporting end date", filingInfo.Reportingenddate, ref top);
            AddDetail("Daily frequency", filingInfo.DailyFrequency, ref top);
            AddDetail("Taxonomy version", filingInfo.Taxonomyversion, ref top);
            AddDetail("Tool name", filingInfo.Toolname, ref top);
            AddDetail("Tool version", filingInfo.Toolversion, ref top);

            Button btnSave = new Button();
            btnSave.Text = "Save";
            btnSave.SetBounds(310, top + 8, 85, 28);
            btnSave.Click += new EventHandler(btnSave_Click);
            Button btnCancel = new Button();
            btnCancel.Text = "Cancel";
            btnCancel.SetBounds(405, top + 8, 85, 28);
            btnCancel.Click += new EventHandler(btnCancel_Click);
            this.Controls.Add(btnSave);
            this.Controls.Add(btnCancel);
            this.AcceptButton = btnSave;
            this.CancelButton = btnCancel;
            // Height is set last because it depends on the final value of top after every row and
            // the buttons are placed.
            this.Height = top + 90;
        }

        private void AddDetail(string caption, string value, ref int top)
        {
            Label lbl = new Label();
            lbl.Text = caption;
            lbl.SetBounds(12, top + 3, 160, 20);
            TextBox txt = new TextBox();
            txt.Text = value;
            txt.SetBounds(180, top, 310, 20);
            this.Controls.Add(lbl);
            this.Controls.Add(txt);
            txtDetails.Add(caption, txt);
            // The label is drawn 3 pixels lower than its box so the caption lines up with the
            // box's text, and the 28-pixel step leaves 8 pixels between 20-pixel rows.
            top += 28;
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            filingInfo.Returnname = txtDetails["Return name"].Text;
            filingInfo.Returncode = txtDetails["Return code"].Text;
            filingInfo.Institutionname = txtDetails["Institution name"].Text;
            filingInfo.Institutioncode = txtDetails["Institution code"].Text;
            filingInfo.Institutioncategory = txtDetails["Institution category"].Text;
            filingInfo.Reportingcurrency = txtDetails["Reporting currency"].Text;
            filingInfo.Reportingfrequency = txtDetails["Reporting frequency"].Text;
            filingInfo.Reportingstartdate = txtDetails["Reporting start date"].Text;
            filingInfo.Reportingenddate = txtDetails["Reporting end date"].Text;
            filingInfo.DailyFrequency = txtDetails["Daily frequency"].Text;
            filingInfo.Taxonomyversion = txtDetails["Taxonomy version"].Text;
            filingInfo.Toolname = txtDetails["Tool name"].Text;
            filingInfo.Toolversion = txtDetails["Tool version"].Text;
            // Every box is copied, changed or not, so after Save the sheet holds exactly what the
            // form showed.
            filingInfo.WriteToStartUpSheet();
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
