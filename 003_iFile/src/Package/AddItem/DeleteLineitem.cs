/*
 * A dialog that lists new primary elements and lets the user view one's details or labels, or
 * delete it from the workbook. The constructor loads the elements from NewElementRep, sorts them
 * and binds them to the list box. It shows Arabic standard labels when the taxonomy language is
 * "ar" and standard labels otherwise. Each button acts on the selected item and does nothing when
 * nothing is selected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using iFile.TaxonomyViewer;
using iFile.Classes;
using TaxonomyElementDetails = iFile.iFileCore.UI.Forms.TaxonomyElementDetails;

namespace iFile.Package.AddItem
{
    public partial class DeleteLineitem : Form
    {
        public DeleteLineitem()
        {
            InitializeComponent();
            NewElementRep nRep = new NewElementRep();
            lsbxNewLineItems.DataSource = null;
            List<NewElement> prims = nRep.GetPrimaryElements();
            prims.Sort();
            lsbxNewLineItems.DataSource = prims;
            if(TaxonomyLoader.TaxonomyManaging.language == "ar")
                lsbxNewLineItems.DisplayMember = "StdArabicLabel";
            else
                lsbxNewLineItems.DisplayMember = "StdLabel";
        }

        private void btnXbrlDetails_Click(object sender, EventArgs e)
        {
            if (lsbxNewLineItems.SelectedIndex < 0)
                return;
            // With no ValueMember set, SelectedValue returns the bound NewElement itself.
            NewElement newEl = lsbxNewLineItems.SelectedValue as NewElement;
            PrimaryElement p = new PrimaryElement();
            p.SetElHrfLabRol(newEl.ElHref);
            string Label = "";
            if (TaxonomyLoader.TaxonomyManaging.language == "ar")
                Label = newEl.StdArabicLabel;
            else
                Label = newEl.StdLabel;
            // The details dialog receives a PrimaryElement set from the element's href, together
            // with the label in the current language.
            TaxonomyElementDetails tD = new TaxonomyElementDetails(p, Label);
            tD.ShowDialog();
        }

        private void btnDelSelItm_Click(object sender, EventArgs e)
        {
            if (lsbxNewLineItems.SelectedIndex < 0)
                return;
            NewElement newEl = lsbxNewLineItems.SelectedItem as NewElement;
            if (MessageBox.Show(LngLbl.Get("Confirm delete lineitem '")+
                (TaxonomyLoader.TaxonomyManaging.language == "ar" ?
                    newEl.StdArabicLabel:newEl.StdLabel)+"' ?"+
                Environment.NewLine+LngLbl.Get("This action cannot be undone"), LngLbl.Get("Confirm Delete"), MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == System.Windows.Forms.DialogResult.Cancel)
                return;
            LineItemProcessing lP = new LineItemProcessing();
            // The label keys are copied to a list first, and each is passed to
            // DeleteLineItemFromEntireSheet. The first false result skips the remaining keys, and
            // the form closes in either case.
            List<string> ehref = newEl.Labels.Keys.ToList();
            foreach (string eh in ehref)
            {
                bool resp = lP.DeleteLineItemFromEntireSheet(newEl, eh);
                if (!resp)
                {
                    break;
                }
            }
            Close();
        }

        private void btnVwLab_Click(object sender, EventArgs e)
        {
            if (lsbxNewLineItems.SelectedIndex < 0)
                return;
            NewElement newEl = lsbxNewLineItems.SelectedItem as NewElement;
            List<string> allitems = new List<string>();
            // The label dialog receives the element's short label and label role entries, in
            // Arabic when the language is "ar".
            if (TaxonomyLoader.TaxonomyManaging.language == "ar")
                allitems = newEl.GetShortLabelLabelRoleArabic();
            else
                allitems = newEl.GetShortLabelLabelRole();
            AllLabels lbls = new AllLabels(allitems);
            lbls.ShowDialog();
        }
    }
}
