/*
 * A dialog that offers every non-abstract taxonomy element that has a non-empty label, sorted by
 * label, and adds the chosen one to the sheet as a child or sibling of a given parent line item.
 * The constructor loads and filters the label arcs once into allLabelArcs. The filter box rebuilds
 * the list from that field, and the add button turns the selected arc into a NewElement for
 * LineItemProcessing. The check boxes only set the flags that are read when adding, and chkSibling
 * controls whether chkOverridePos can be used.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using TaxonomyLoader;
using iFile.Classes;
using iFile.TaxonomyViewer;
using TaxonomyElementDetails = iFile.iFileCore.UI.Forms.TaxonomyElementDetails;


namespace iFile.Package.AddItem
{
    public class ExistingLineItem : Form
    {
        private CheckBox chkSibling;
        private CheckBox chkCalc;
        private TextBox txtParLineItem;
        private Label label2;
        private ListBox lsbxLabels;
        private Button btnAddSel;
        private Button btnCancel;
        private Label label1;
        private Label label3;
        private TextBox txtFilter;
        private Button btnXbrlDetails;
        private CheckBox chkOverridePos;

        /// <summary>
        /// Holds the complete filtered and sorted list. Every filter pass starts from this field,
        /// so narrowing and then widening the search never loses items.
        /// </summary>
        List<TaxonomyLoader.LabelArc> allLabelArcs = new List<TaxonomyLoader.LabelArc>();


        /// <summary>
        /// parPrLab is only shown, read-only, as the parent line item. It appears in the messages
        /// and the confirmation text but is not passed to AddNewElementToSheet.
        /// </summary>
        public ExistingLineItem(string parPrLab)
        {
            this.InitializeComponent();

            this.txtParLineItem.Text = parPrLab;

            TaxonomyManaging tm = new TaxonomyManaging();
            List<TaxonomyLoader.LabelArc> concAr = tm.GetLabelArcs("", "", "");

            // Items are removed in place, so i is decremented after RemoveAt to look again at the
            // slot the next item shifted into. Removing index 3 of 10 moves the old item 4 into
            // index 3, which must be checked next.
            for (int i = 0; i < concAr.Count; i++)
            {
                if (concAr[i].LabelValue == "")
                {
                    concAr.RemoveAt(i);
                    i--;
                    continue;
                }

                string sHref = concAr[i].FromHref;
                TaxonomyLoader.XsdElement xe = tm.GetElementDetailByHref(sHref);
                // Arcs whose element is abstract are dropped, so only non-abstract elements can be
                // selected.
                if (xe.IsAbstract)
                {
                    concAr.RemoveAt(i);
                    i--;
                    continue;
                }
            }

            concAr = concAr.OrderBy(x => x.LabelValue).ToList();

            this.allLabelArcs = concAr;
            // Clearing DataSource first makes the ListBox rebind even when the same list object is
            // assigned again, as the filter handler does with allLabelArcs.
            this.lsbxLabels.DataSource = null;
            this.lsbxLabels.DataSource = concAr;
            this.lsbxLabels.DisplayMember = "LabelValue";
            // Starting with no selection makes the add and details buttons do nothing until the
            // user picks an item.
            this.lsbxLabels.SelectedIndex = -1;
            // Stays disabled until sibling mode is chosen in chkSibling_CheckedChanged.
            this.chkOverridePos.Enabled = false;
        }


        /// <summary>
        /// Only informs the user. The Checked value is read later, in btnAddSel_Click.
        /// </summary>
        private void chkCalc_CheckedChanged(object sender, EventArgs e)
        {
            if (this.chkCalc.Checked)
                MessageBox.Show(LngLbl.Get("Calculation, Parent-Child relationship will be added between 'Current Parent Lineitem' and 'New Lineitem'"));
            else
                MessageBox.Show(LngLbl.Get("Calculation, Parent-Child relationship will not be added between 'Current Parent Lineitem' and 'New Lineitem'"));
        }

        private void chkSibling_CheckedChanged(object sender, EventArgs e)
        {

            if (this.chkSibling.Checked)
            {
                MessageBox.Show(LngLbl.Get("Adding new-lineitem as SIBLING of current lineitem ") + this.txtParLineItem.Text);
                this.chkOverridePos.Enabled = true;
            }
            else
            {
                MessageBox.Show(LngLbl.Get("Adding new-lineitem as CHILD of current lineitem ") + this.txtParLineItem.Text);
                this.chkOverridePos.Enabled = false;
                // Clearing the check when leaving sibling mode means the override flag can reach
                // AddNewElementToSheet as true only together with the sibling flag.
                this.chkOverridePos.Checked = false;
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void btnAddSel_Click(object sender, EventArgs e)
        {
            if (this.lsbxLabels.SelectedIndex < 0)
                return;

            TaxonomyLoader.LabelArc laSel = this.lsbxLabels.SelectedItem as TaxonomyLoader.LabelArc;
            string sLbName = laSel.LabelValue;

            var result = MessageBox.Show(LngLbl.Get("Confirm adding lineitem '") + sLbName + LngLbl.Get("' to '") + this.txtParLineItem.Text + LngLbl.Get("' as '") + (this.chkSibling.Checked ? "Sibling' ?" : "Child' ?"), LngLbl.Get("Confirm Add"), MessageBoxButtons.YesNo);
            if (result == DialogResult.No)
                return;


            string sHref = laSel.FromHref;
            string sRole = laSel.Role;

            PrimaryElement pe = new PrimaryElement();
            pe.ElHref = sHref;
            pe.LabelRole = sRole;

            string sElHrfLabRol = pe.GetElHrfLabRol();

            TaxonomyLoader.TaxonomyManaging tm = new TaxonomyLoader.TaxonomyManaging();
            TaxonomyLoader.XsdElement xeDet = tm.GetElementDetailByHref(sHref);

            NewElement newElement = new NewElement();

            newElement.ElName = xeDet.Name;

            // The label is stored under its role in either ArabicLabels or Labels, depending on
            // the current taxonomy language. The other dictionary is not set here.
            if (TaxonomyManaging.language == "ar")
            {
                newElement.ArabicLabels = new Dictionary<string, string>();
                newElement.ArabicLabels.Add(sRole, laSel.LabelValue);
            }
            else
            {
                newElement.Labels = new Dictionary<string, string>();
                newElement.Labels.Add(sRole, laSel.LabelValue);
            }
            newElement.ElType = "PrimaryElement";

            newElement.DataType = xeDet.Type;
            newElement.BalanceType = xeDet.Balance;
            newElement.PeriodType = xeDet.PeriodType;

            LineItemProcessing lip = new LineItemProcessing();
            // The three check box states go straight through as the calculation, sibling and
            // position-override flags.
            lip.AddNewElementToSheet(newElement, sRole, sHref, this.chkCalc.Checked, this.chkSibling.Checked, this.chkOverridePos.Checked);

            this.Close();
        }

        private void btnXbrlDetails_Click(object sender, EventArgs e)
        {
            if (this.lsbxLabels.SelectedIndex < 0)
                return;

            TaxonomyLoader.LabelArc laSel = this.lsbxLabels.SelectedItem as TaxonomyLoader.LabelArc;

            PrimaryElement pe = new PrimaryElement();
            // Href and role are joined with "@" into the single key that SetElHrfLabRol takes.
            pe.SetElHrfLabRol(laSel.FromHref + "@" + laSel.Role);

            TaxonomyElementDetails teDet = new TaxonomyElementDetails(pe, laSel.LabelValue);
            teDet.ShowDialog();
        }

        private void txtFilter_TextChanged(object sender, EventArgs e)
        {
            var sf = this.txtFilter.Text;

            // An empty filter restores the full list and clears the selection.
            if (sf.Length == 0)
            {
                this.lsbxLabels.DataSource = null;
                this.lsbxLabels.DataSource = this.allLabelArcs;
                this.lsbxLabels.DisplayMember = "LabelValue";
                this.lsbxLabels.SelectedIndex = -1;

                return;
            }


            string sfUp = sf.ToUpper();
            // Each space-separated word must appear in the label, and case is ignored through
            // ToUpper. For example, "total assets" keeps "Total Current Assets" but drops "Total
            // Liabilities". Repeated spaces give empty words, which every label contains, so they
            // change nothing.
            List<string> lSp = sfUp.Split(' ').ToList();

            // FindAll returns a new list on each pass, so allLabelArcs itself is never narrowed.
            List<TaxonomyLoader.LabelArc> finAr = allLabelArcs;
            foreach (string spls in lSp)
            {
                finAr = finAr.FindAll(p => p.LabelValue.ToUpper().Contains(spls));
            }

            this.lsbxLabels.DataSource = null;
            this.lsbxLabels.DataSource = finAr;
            this.lsbxLabels.DisplayMember = "LabelValue";
            this.lsbxLabels.SelectedIndex = -1;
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

        #region Windows Form Designer generated code
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Control text and layout come from the form's resources. chkCalc starts checked, so a
        /// calculation relationship is requested by default, and the dialog has no control box,
        /// which leaves Cancel or a completed add as the ways to close it.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExistingLineItem));
            this.chkSibling = new System.Windows.Forms.CheckBox();
            this.chkCalc = new System.Windows.Forms.CheckBox();
            this.txtParLineItem = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.lsbxLabels = new System.Windows.Forms.ListBox();
            this.btnAddSel = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.txtFilter = new System.Windows.Forms.TextBox();
            this.btnXbrlDetails = new System.Windows.Forms.Button();
            this.chkOverridePos = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // chkSibling
            // 
            this.chkSibling.AccessibleDescription = null;
            this.chkSibling.AccessibleName = null;
            resources.ApplyResources(this.chkSibling, "chkSibling");
            this.chkSibling.BackgroundImage = null;
            this.chkSibling.Font = null;
            this.chkSibling.Name = "chkSibling";
            this.chkSibling.UseVisualStyleBackColor = true;
            this.chkSibling.CheckedChanged += new System.EventHandler(this.chkSibling_CheckedChanged);
            // 
            // chkCalc
            // 
            this.chkCalc.AccessibleDescription = null;
            this.chkCalc.AccessibleName = null;
            resources.ApplyResources(this.chkCalc, "chkCalc");
            this.chkCalc.BackgroundImage = null;
            this.chkCalc.Checked = true;
            this.chkCalc.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkCalc.Font = null;
            this.chkCalc.Name = "chkCalc";
            this.chkCalc.UseVisualStyleBackColor = true;
            this.chkCalc.CheckedChanged += new System.EventHandler(this.chkCalc_CheckedChanged);
            // 
            // txtParLineItem
            // 
            this.txtParLineItem.AccessibleDescription = null;
            this.txtParLineItem.AccessibleName = null;
            resources.ApplyResources(this.txtParLineItem, "txtParLineItem");
            this.txtParLineItem.BackColor = System.Drawing.Color.SeaShell;
            this.txtParLineItem.BackgroundImage = null;
            this.txtParLineItem.Font = null;
            this.txtParLineItem.Name = "txtParLineItem";
            this.txtParLineItem.ReadOnly = true;
            // 
            // label2
            // 
            this.label2.AccessibleDescription = null;
            this.label2.AccessibleName = null;
            resources.ApplyResources(this.label2, "label2");
            this.label2.Font = null;
            this.label2.Name = "label2";
            // 
            // lsbxLabels
            // 
            this.lsbxLabels.AccessibleDescription = null;
            this.lsbxLabels.AccessibleName = null;
            resources.ApplyResources(this.lsbxLabels, "lsbxLabels");
            this.lsbxLabels.BackgroundImage = null;
            this.lsbxLabels.FormattingEnabled = true;
            this.lsbxLabels.Name = "lsbxLabels";
            // 
            // btnAddSel
            // 
            this.btnAddSel.AccessibleDescription = null;
            this.btnAddSel.AccessibleName = null;
            resources.ApplyResources(this.btnAddSel, "btnAddSel");
            this.btnAddSel.BackColor = System.Drawing.Color.PaleGreen;
            this.btnAddSel.BackgroundImage = null;
            this.btnAddSel.Font = null;
            this.btnAddSel.Name = "btnAddSel";
            this.btnAddSel.UseVisualStyleBackColor = false;
            this.btnAddSel.Click += new System.EventHandler(this.btnAddSel_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.AccessibleDescription = null;
            this.btnCancel.AccessibleName = null;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.BackColor = System.Drawing.Color.Coral;
            this.btnCancel.BackgroundImage = null;
            this.btnCancel.Font = null;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // label1
            // 
            this.label1.AccessibleDescription = null;
            this.label1.AccessibleName = null;
            resources.ApplyResources(this.label1, "label1");
            this.label1.Font = null;
            this.label1.Name = "label1";
            // 
            // label3
            // 
            this.label3.AccessibleDescription = null;
            this.label3.AccessibleName = null;
            resources.ApplyResources(this.label3, "label3");
            this.label3.Font = null;
            this.label3.Name = "label3";
            // 
            // txtFilter
            // 
            this.txtFilter.AccessibleDescription = null;
            this.txtFilter.AccessibleName = null;
            resources.ApplyResources(this.txtFilter, "txtFilter");
            this.txtFilter.BackgroundImage = null;
            this.txtFilter.Font = null;
            this.txtFilter.Name = "txtFilter";
            this.txtFilter.TextChanged += new System.EventHandler(this.txtFilter_TextChanged);
            // 
            // btnXbrlDetails
            // 
            this.btnXbrlDetails.AccessibleDescription = null;
            this.btnXbrlDetails.AccessibleName = null;
            resources.ApplyResources(this.btnXbrlDetails, "btnXbrlDetails");
            this.btnXbrlDetails.BackColor = System.Drawing.Color.DarkSalmon;
            this.btnXbrlDetails.BackgroundImage = null;
            this.btnXbrlDetails.Name = "btnXbrlDetails";
            this.btnXbrlDetails.UseVisualStyleBackColor = false;
            this.btnXbrlDetails.Click += new System.EventHandler(this.btnXbrlDetails_Click);
            // 
            // chkOverridePos
            // 
            this.chkOverridePos.AccessibleDescription = null;
            this.chkOverridePos.AccessibleName = null;
            resources.ApplyResources(this.chkOverridePos, "chkOverridePos");
            this.chkOverridePos.BackgroundImage = null;
            this.chkOverridePos.Font = null;
            this.chkOverridePos.Name = "chkOverridePos";
            this.chkOverridePos.UseVisualStyleBackColor = true;
            // 
            // ExistingLineItem
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.ControlBox = false;
            this.Controls.Add(this.chkOverridePos);
            this.Controls.Add(this.btnXbrlDetails);
            this.Controls.Add(this.txtFilter);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnAddSel);
            this.Controls.Add(this.lsbxLabels);
            this.Controls.Add(this.chkSibling);
            this.Controls.Add(this.chkCalc);
            this.Controls.Add(this.txtParLineItem);
            this.Controls.Add(this.label2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = null;
            this.MaximizeBox = false;
            this.Name = "ExistingLineItem";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
