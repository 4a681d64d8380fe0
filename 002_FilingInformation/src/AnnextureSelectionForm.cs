/*
 * Offers three report types in a checkbox list view that behaves as a single choice, then opens
 * the matching template and ends the process. The list is filled on Load before the ItemChecked
 * handler is attached. The handler unchecks every other item and uses isCheckedByCode to ignore
 * the events its own changes raise. Submit maps the checked item's text to a template file in
 * Constant.BaseDir. Escape on the list or on the button closes the form.
 */
using System;
using System.Windows.Forms;

namespace FilingInformation
{
    public class AnnextureSelectionForm : BaseForm
    {
        /// <summary>
        /// Set while the handler unchecks the other items, so the ItemChecked events those changes
        /// raise return at once instead of running the exclusive logic again.
        /// </summary>
        bool isCheckedByCode = false;
        public AnnextureSelectionForm()
        {
            InitializeComponent();
            IntializeValuesCommon();
        }

        private void AnnextureSelectionForm_Load(object sender, EventArgs e)
        {
            // The items are added before the handler is attached, so adding them does not run
            // listView1_ItemChecked.
            InitiailizeAnnextureList();
            listView1.ItemChecked += listView1_ItemChecked;
            listView1.Focus();
        }

        /// <summary>
        /// Example: checking "BO Annexure" while "Nominee Director Annexure" is checked turns the
        /// first light blue and the second unchecked and white. Unchecking an item only resets its
        /// colour.
        /// </summary>
        private void listView1_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            if (isCheckedByCode)
                return;
            if (e.Item.Checked)
            {
                e.Item.BackColor = System.Drawing.Color.LightBlue;
                foreach (ListViewItem item in listView1.Items)
                {
                    // Items are told apart by Text, so the exclusive behaviour depends on every
                    // label being different.
                    if (e.Item.Text != item.Text)
                    {
                        isCheckedByCode = true;
                        item.Checked = false;
                        item.BackColor = System.Drawing.Color.White;
                    }
                }
            }
            else
            {
                e.Item.BackColor = System.Drawing.Color.White;
            }
            isCheckedByCode = false;
        }

        /// <summary>
        /// Escape releases a key on the list and closes the form.
        /// </summary>
        private void listView1_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Escape) // Escape
            {
                Close();
            }

        }

        /// <summary>
        /// Escape on the focused Select button also closes the form.
        /// </summary>
        private void btn_Submit_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Escape) // Escape
            {
                Close();
            }
        }

        /// <summary>
        /// Takes the first checked item. Its text must match the strings in
        /// InitiailizeAnnextureList exactly, so renaming a label in one place means renaming it in
        /// both.
        /// </summary>
        private void btn_Submit_Click(object sender, EventArgs e)
        {
            string SelectedReportType = "";
            foreach (ListViewItem item in listView1.Items)
            {
                if (item.Checked)
                {
                    SelectedReportType = item.Text.ToString();
                    break;
                }
            }
            string reportTemplate = "";
            if (!String.IsNullOrEmpty(SelectedReportType))
            {
                if (SelectedReportType == "BO Annexure")
                {
                    reportTemplate = Constant.BaseDir + "BO_Annexure.xltx";
                }
                else if (SelectedReportType == "Senior Management Annexure")
                {
                    reportTemplate = Constant.BaseDir + "Senior_Management_Annexure.xltx";
                }
                else if (SelectedReportType == "Nominee Director Annexure")
                {
                    reportTemplate = Constant.BaseDir + "Nominee_Director_Annexure.xltx";
                }
                else
                {
                    Msg_Box.ShowOK(LngLbl.Get("Invalid report type selected.", LauncherScreen.ToolLanguage));
                    return;
                }

                // On success the form closes and the process exits. If the file is missing, a
                // message is shown and the form stays open for another try.
                if (System.IO.File.Exists(reportTemplate))
                {
                    System.Diagnostics.Process.Start(reportTemplate);
                    Close();
                    Environment.Exit(0);
                }
                else
                {
                    Msg_Box.ShowOK(LngLbl.Get("Report Template file not found.", LauncherScreen.ToolLanguage));
                }
            }
            else
            {
                // Reached when no item is checked.
                Msg_Box.ShowOK(LngLbl.Get(MessageResource.AnnChk_2, LauncherScreen.ToolLanguage));
            }
        }
        /// <summary>
        /// The order here is the order shown in the list.
        /// </summary>
        private void InitiailizeAnnextureList()
        {
            listView1.Items.Add("BO Annexure");
            listView1.Items.Add("Senior Management Annexure");
            listView1.Items.Add("Nominee Director Annexure");
        }

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ListView listView1;
        private System.Windows.Forms.Button btn_Submit;
        private System.Windows.Forms.ColumnHeader columnHeader1;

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
            this.listView1 = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.btn_Submit = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // listView1
            this.listView1.CheckBoxes = true;
            this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
            this.listView1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.listView1.FullRowSelect = true;
            this.listView1.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.listView1.Location = new System.Drawing.Point(15, 18);
            this.listView1.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.listView1.MultiSelect = false;
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(278, 273);
            this.listView1.TabIndex = 1;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = System.Windows.Forms.View.Details;
            this.listView1.KeyUp += new System.Windows.Forms.KeyEventHandler(this.listView1_KeyUp);
            // columnHeader1
            this.columnHeader1.Width = 350;
            // btn_Submit
            this.btn_Submit.Location = new System.Drawing.Point(69, 303);
            this.btn_Submit.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.btn_Submit.Name = "btn_Submit";
            this.btn_Submit.Size = new System.Drawing.Size(156, 46);
            this.btn_Submit.TabIndex = 1;
            this.btn_Submit.Text = "Select";
            this.btn_Submit.UseVisualStyleBackColor = true;
            this.btn_Submit.Click += new System.EventHandler(this.btn_Submit_Click);
            this.btn_Submit.KeyUp += new System.Windows.Forms.KeyEventHandler(this.btn_Submit_KeyUp);
            // AnnextureSelectionForm
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(314, 358);
            this.Controls.Add(this.btn_Submit);
            this.Controls.Add(this.listView1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.Name = "AnnextureSelectionForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Please select Report Type";
            this.Load += new System.EventHandler(this.AnnextureSelectionForm_Load);
            this.ResumeLayout(false);
        }
    }
}
