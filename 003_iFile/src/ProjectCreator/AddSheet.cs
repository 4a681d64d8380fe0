/*
 * A dialog that either adds a sheet or edits the active one, depending on whether the mode string
 * contains "edit" in any letter case; the mode string is also the title. Both paths fill a
 * SheetDetails from the name, extended link, mandatory option and active box. Edit renames the
 * active worksheet and writes the details into it through WriteSheetInformation. Add gives new
 * details a fresh GUID as SheetID and passes them to SheetEditorBL.AddWorksheet. The extended-link
 * box lists taxonomy role URIs when one is loaded but also accepts typed text.
 */
using System;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using TaxonomyLoader;
using iFile.Classes;

namespace iFile.ProjectCreator
{
    /// <summary>
    /// Adds an iFile worksheet after the active sheet, or, when the mode names an edit, edits the
    /// active iFile sheet: its name, extended link, mandatory option and status, which are kept in
    /// the sheet information of cell A1.
    /// </summary>
    public class AddSheet : Form
    {
        private Label lblName;

        private TextBox txtName;

        private Label lblExtLink;

        private ComboBox cmbExtLink;

        private Label lblMandatory;

        private ComboBox cmbMandatory;

        private CheckBox chkActive;

        private Button btnOk;

        private Button btnCancel;

        private bool isEdit;

        private SheetDetails sheet;

        public AddSheet(string mode)
        {
            this.InitializeComponent();
            this.Text = mode;
            // For example, "Edit Sheet" selects edit and "Add Sheet" selects add. A null mode is
            // treated as add.
            this.isEdit = mode != null && mode.ToLower().Contains("edit");
            this.cmbMandatory.Items.Add(SheetMandatoryOptions.NotMandatory);
            this.cmbMandatory.Items.Add(SheetMandatoryOptions.AtleastOneValueInAnyLayout);
            // cmbMandatory is a drop-down list, so this gives it a value from the start. In edit
            // mode only a non-empty stored option replaces it.
            this.cmbMandatory.SelectedIndex = 0;
            // With no loaded taxonomy the extended-link list stays empty and the link can only be
            // typed.
            if (TaxonomyManaging._DTS != null)
            {
                foreach (TaxonomyManaging.ExtendedLink extLink in new TaxonomyManaging().GetExtendedLinks(""))
                    this.cmbExtLink.Items.Add(extLink.RoleUri);
            }
            if (this.isEdit)
            {
                Worksheet ws = CommonData._WORKBOOK.ActiveSheet as Worksheet;
                // The details are read from the active sheet's name. The same object is updated
                // and written back on OK.
                this.sheet = new SheetDetails(ws.Name);
                this.txtName.Text = ws.Name;
                this.cmbExtLink.Text = this.sheet.ExtendedLink;
                if (!string.IsNullOrEmpty(this.sheet.MandatoryOption))
                    this.cmbMandatory.Text = this.sheet.MandatoryOption;
                this.chkActive.Checked = this.sheet.IsActive;
            }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            string name = this.txtName.Text.Trim();
            if (name == "")
            {
                MessageBox.Show("Please enter a sheet name", "BRADENO iFile");
                return;
            }
            if (this.isEdit)
            {
                // The active sheet is fetched again and checked as an iFile sheet only at this
                // point, after the constructor has already loaded its details. On failure the
                // dialog stays open.
                Worksheet ws = CommonData._WORKBOOK.ActiveSheet as Worksheet;
                if (!SheetEditorBL.IsiFileSheet(ws.Name))
                {
                    MessageBox.Show("Please select a valid iFile sheet", "BRADENO iFile");
                    return;
                }
                // The worksheet is renamed first, and SheetName is updated to match before the
                // information is written.
                ws.Name = name;
                this.sheet.SheetName = name;
                this.sheet.ExtendedLink = this.cmbExtLink.Text;
                this.sheet.MandatoryOption = this.cmbMandatory.Text;
                this.sheet.IsActive = this.chkActive.Checked;
                this.sheet.WriteSheetInformation(ref ws);
            }
            else
            {
                SheetDetails sht = new SheetDetails();
                sht.SheetID = Guid.NewGuid().ToString();
                sht.SheetName = name;
                sht.ExtendedLink = this.cmbExtLink.Text;
                sht.MandatoryOption = this.cmbMandatory.Text;
                sht.IsActive = this.chkActive.Checked;
                new SheetEditorBL().AddWorksheet(sht, "");
            }
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void InitializeComponent()
        {
            this.lblName = new Label();
            this.txtName = new TextBox();
            this.lblExtLink = new Label();
            this.cmbExtLink = new ComboBox();
            this.lblMandatory = new Label();
            this.cmbMandatory = new ComboBox();
            this.chkActive = new CheckBox();
            this.btnOk = new Button();
            this.btnCancel = new Button();
            base.SuspendLayout();
            this.lblName.AutoSize = true;
            this.lblName.Location = new System.Drawing.Point(12, 15);
            this.lblName.Name = "lblName";
            this.lblName.Text = "Sheet name";
            this.txtName.Location = new System.Drawing.Point(110, 12);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(300, 20);
            this.txtName.TabIndex = 0;
            this.lblExtLink.AutoSize = true;
            this.lblExtLink.Location = new System.Drawing.Point(12, 43);
            this.lblExtLink.Name = "lblExtLink";
            this.lblExtLink.Text = "Extended link";
            this.cmbExtLink.Location = new System.Drawing.Point(110, 40);
            this.cmbExtLink.Name = "cmbExtLink";
            this.cmbExtLink.Size = new System.Drawing.Size(300, 21);
            this.cmbExtLink.TabIndex = 1;
            this.lblMandatory.AutoSize = true;
            this.lblMandatory.Location = new System.Drawing.Point(12, 71);
            this.lblMandatory.Name = "lblMandatory";
            this.lblMandatory.Text = "Mandatory";
            this.cmbMandatory.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbMandatory.Location = new System.Drawing.Point(110, 68);
            this.cmbMandatory.Name = "cmbMandatory";
            this.cmbMandatory.Size = new System.Drawing.Size(300, 21);
            this.cmbMandatory.TabIndex = 2;
            this.chkActive.AutoSize = true;
            this.chkActive.Checked = true;
            this.chkActive.Location = new System.Drawing.Point(110, 96);
            this.chkActive.Name = "chkActive";
            this.chkActive.TabIndex = 3;
            this.chkActive.Text = "Active";
            this.btnOk.Location = new System.Drawing.Point(254, 124);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 4;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            this.btnCancel.Location = new System.Drawing.Point(335, 124);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            base.AcceptButton = this.btnOk;
            base.CancelButton = this.btnCancel;
            base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new System.Drawing.Size(424, 159);
            base.Controls.Add(this.lblName);
            base.Controls.Add(this.txtName);
            base.Controls.Add(this.lblExtLink);
            base.Controls.Add(this.cmbExtLink);
            base.Controls.Add(this.lblMandatory);
            base.Controls.Add(this.cmbMandatory);
            base.Controls.Add(this.chkActive);
            base.Controls.Add(this.btnOk);
            base.Controls.Add(this.btnCancel);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "AddSheet";
            base.StartPosition = FormStartPosition.CenterScreen;
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
