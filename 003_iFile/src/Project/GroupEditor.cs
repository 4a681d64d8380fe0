/*
 * Lets the user browse, add, edit and delete sheet groups. The list box holds the group list read
 * from storage, and the parent combo holds a copy of that list with a placeholder added. Add and
 * Edit fill the property panel from that list and switch panels. Save and Delete change the list,
 * write all of it back through WriteGroupSheetDetails, and on success reload from storage. Only
 * one of the two group boxes is enabled at a time.
 */
using iFile.Classes;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace iFile.Project
{
    public partial class GroupEditor : Form
    {
        /// <summary>
        /// Sheets loaded once at construction; each becomes a top-level tree node keyed by its
        /// SheetID.
        /// </summary>
        List<SheetDetails> shtList = null;
        public GroupEditor()
        {
            InitializeComponent();
            ResetGroupDetails();
            SheetEditorBL obj = new SheetEditorBL();
            shtList = obj.GetWorksheets(true, false, false);

            TreeNode node = null;
            foreach (SheetDetails temp in shtList)
            {
                node = new TreeNode();
                node.Text = temp.SheetName;
                node.Checked = false;
                // The node Name holds the sheet id, so the edit code can find nodes by id and the
                // save code can read checked ids back.
                node.Name = temp.SheetID;
                trVwSheets.Nodes.Add(node);
            }
        }

        /// <summary>
        /// Reloads groups from storage, rebinds the list box and returns to browse mode;
        /// SetParentGroups must run after the DataSource assignment because it reads that list.
        /// </summary>
        private void ResetGroupDetails()
        {
            GroupSheetDetails grpDtls = new GroupSheetDetails();
            List<GroupSheetDetails> grpLst = grpDtls.ReadGroupSheetDetails();
            lsBxGrpNames.DisplayMember = "GroupName";
            lsBxGrpNames.DataSource = grpLst;
            grpBxGrpNames.Enabled = true;
            grpBxGroupProp.Enabled = false;
            SetParentGroups();
        }

        private void ResetForm()
        {
            txtGrpId.Text = "";
            txtGrpName.Text = "";
            rdbIsMutExclNo.Checked = true;
            rdbIsActYes.Checked = true;
            // The placeholder is always the last entry, so the last index selects no parent.
            cmbxParentGrpNames.SelectedIndex = cmbxParentGrpNames.Items.Count - 1;
            foreach (TreeNode node in trVwSheets.Nodes)
            {
                node.Checked = false;
            }
            errorProvider1.Clear();
        }

        private void SetParentGroups()
        {
            // A copy is used so the placeholder never reaches the list-box list, which is the list
            // that save and delete write back.
            List<GroupSheetDetails> grpLst = lsBxGrpNames.DataSource as List<GroupSheetDetails>;
            if (grpLst == null)
                grpLst = new List<GroupSheetDetails>();
            else
                grpLst = new List<GroupSheetDetails>(grpLst);

            // The placeholder is appended last and has a null GroupId, so saving with it selected
            // stores no parent; edit falls back to this entry when no parent is found.
            grpLst.Add(new GroupSheetDetails() { GroupName = "No-Parent" });

            cmbxParentGrpNames.DisplayMember = "GroupName";
            cmbxParentGrpNames.DataSource = grpLst;
        }

        /// <summary>
        /// The blank id left by ResetForm is what makes btnSave_Click treat the entry as a new
        /// group.
        /// </summary>
        private void btnAddGrp_Click(object sender, EventArgs e)
        {
            grpBxGrpNames.Enabled = false;
            grpBxGroupProp.Enabled = true;
            ResetForm();
        }

        private void btnEditGrp_Click(object sender, EventArgs e)
        {
            if (lsBxGrpNames.SelectedIndex < 0)
                return;

            grpBxGrpNames.Enabled = false;
            grpBxGroupProp.Enabled = true;

            // No ValueMember is set, so SelectedValue is the bound GroupSheetDetails object
            // itself.
            GroupSheetDetails grpSht = lsBxGrpNames.SelectedValue as GroupSheetDetails;

            txtGrpId.Text = grpSht.GroupId;
            txtGrpName.Text = grpSht.GroupName;
            rdbIsMutExclYes.Checked = grpSht.IsMutuallyExclusive;
            rdbIsActYes.Checked = grpSht.IsActive;

            List<GroupSheetDetails> grpLst = cmbxParentGrpNames.DataSource as List<GroupSheetDetails>;
            // A null ParentGroupId matches the placeholder, whose GroupId is null; an id with no
            // matching group falls back to the last entry, the placeholder.
            GroupSheetDetails prnGrp = grpLst.Find(p => p.GroupId == grpSht.ParentGroupId);
            if (prnGrp != null)
                cmbxParentGrpNames.SelectedItem = prnGrp;
            else
                cmbxParentGrpNames.SelectedItem = grpLst[grpLst.Count - 1];

            // All checks are cleared first so sheets from a previously shown group do not stay
            // ticked.
            foreach (TreeNode node in trVwSheets.Nodes)
            {
                node.Checked = false;
            }

            TreeNode[] trNds;
            foreach (string shtId in grpSht.SheetIdsInGroup)
            {
                // The search includes nested nodes; ids with no node in the tree are skipped.
                trNds = trVwSheets.Nodes.Find(shtId, true);
                if (trNds != null && trNds.Length>0)
                    trNds[0].Checked = true;
            }
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            if (lsBxGrpNames.SelectedIndex < 0)
                return;

            if (MessageBox.Show("Are you sure you want to delete this group?.\nThis action cannot be undone", "Delete Group ?", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                return;

            List<GroupSheetDetails> grpLst = lsBxGrpNames.DataSource as List<GroupSheetDetails>;
            GroupSheetDetails grpSht = lsBxGrpNames.SelectedValue as GroupSheetDetails;
            // The group is removed from the bound list itself, and the whole remaining list is
            // what gets written.
            grpLst.Remove(grpSht);

            if (grpSht.WriteGroupSheetDetails(grpLst))
            {
                MessageBox.Show("Group deleted successfully");
                ResetGroupDetails();
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            ResetForm();
            grpBxGrpNames.Enabled = true;
            grpBxGroupProp.Enabled = false;
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // Only an empty name is rejected; a name of spaces passes.
            if (txtGrpName.TextLength == 0)
            {
                errorProvider1.SetError(txtGrpName, "Group Name cannot be empty");
                return;
            }

            errorProvider1.Clear();
            GroupSheetDetails grpSht = new GroupSheetDetails();
            grpSht.GroupName = txtGrpName.Text;
            grpSht.IsMutuallyExclusive = rdbIsMutExclYes.Checked;
            // Choosing the placeholder yields a null GroupId, so the group is stored without a
            // parent.
            grpSht.ParentGroupId = (cmbxParentGrpNames.SelectedValue as GroupSheetDetails).GroupId;
            grpSht.IsActive = rdbIsActYes.Checked;

            grpSht.SheetIdsInGroup = new List<string>();
            // Only top-level nodes are read, which covers every node the constructor adds.
            foreach (TreeNode node in trVwSheets.Nodes)
            {
                if (node.Checked)
                    grpSht.SheetIdsInGroup.Add(node.Name);
            }

            List<GroupSheetDetails> grpLst = lsBxGrpNames.DataSource as List<GroupSheetDetails>;
            if (grpLst == null)
                grpLst = new List<GroupSheetDetails>();

            // An empty id means a new group and gets a fresh GUID; otherwise the entry with the
            // same id is replaced at its index, so list order is kept.
            if (txtGrpId.Text == "")
            {
                grpSht.GroupId = Guid.NewGuid().ToString();
                grpLst.Add(grpSht);
            }
            else
            {
                grpSht.GroupId = txtGrpId.Text;
                int index = grpLst.IndexOf(grpLst.Find(p => p.GroupId == grpSht.GroupId));
                grpLst[index] = grpSht;
            }

            if (grpSht.WriteGroupSheetDetails(grpLst))
            {
                MessageBox.Show("Group added successfully");
                ResetGroupDetails();
            }
        }
    }
}
