/*
 * Loads the rule repository, finds the entry for the current company registration number and lists
 * its rules in a grid, each row tagged with its rule object. Delete only removes rows from the
 * grid. Save copies labels and shared flags from the remaining rows back into those objects,
 * replaces the company's rule list with them and writes the repository. Callers must check
 * m_notToShow after construction, since the grid stays empty when there is nothing to edit.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using iFile.iFileCustom.Classes;
using iFile.iFileCustom.Utility;

namespace iFile.iFileCustom.UI.Forms
{
    /// <summary>
    /// Edits the company's auto-tag rules (element, label, shared) kept in the company rule
    /// repository. m_notToShow is set when the repository holds no rules for this company, and
    /// the form is then not shown.
    /// </summary>
    public class FrmEditRuleRepository : BaseForm
    {
        private DataGridView dgRules;
        private DataGridViewTextBoxColumn colElementName;
        private DataGridViewTextBoxColumn colLabel;
        private DataGridViewCheckBoxColumn colShared;
        private Button btnDelete;
        private Button btnSave;
        private Button btnClose;

        public bool m_notToShow = false;

        private CompanyMaster companyMaster;

        public FrmEditRuleRepository()
        {
            InitializeComponent();
            IntializeValuesCommon();

            CommonUtil.LoadCompanyRuleMaster();
            if (DataStructure.CompanyRuleMasterObject != null && DataStructure.CompanyRuleMasterObject.CompanyMaster != null)
            {
                // Takes the first company whose registration number matches; if none matches,
                // companyMaster stays null.
                companyMaster = DataStructure.CompanyRuleMasterObject.CompanyMaster.Find(x => x.CompanyRegNo == DataStructure.CompanyRegistrationNo);
            }
            if (companyMaster == null || companyMaster.CompanyRules == null || companyMaster.CompanyRules.Count == 0)
            {
                m_notToShow = true;
                return;
            }

            this.Text = "Rule Repository - " + companyMaster.CompanyName;
            foreach (CompanyRule rule in companyMaster.CompanyRules)
            {
                int index = dgRules.Rows.Add(rule.ElementName, rule.Label, rule.Shared);
                // The tag ties the grid row to its rule object, so Save updates those same objects
                // rather than new ones.
                dgRules.Rows[index].Tag = rule;
            }
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            // SelectedRows is copied first because removing rows while enumerating it would change
            // the collection being read.
            List<DataGridViewRow> rows = new List<DataGridViewRow>();
            foreach (DataGridViewRow row in dgRules.SelectedRows)
            {
                rows.Add(row);
            }
            foreach (DataGridViewRow row in rows)
            {
                dgRules.Rows.Remove(row);
            }
        }

        /// <summary>
        /// Writes the grid back into the company's rules (edited labels and shared flags, deleted
        /// rows dropped) and saves the repository.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            // Commits a cell that is still being edited so its value is read below.
            dgRules.EndEdit();
            List<CompanyRule> rules = new List<CompanyRule>();
            foreach (DataGridViewRow row in dgRules.Rows)
            {
                CompanyRule rule = row.Tag as CompanyRule;
                if (rule == null)
                {
                    continue;
                }
                // An empty label cell becomes an empty string, and an empty check cell becomes
                // false.
                rule.Label = Convert.ToString(row.Cells[colLabel.Index].Value);
                rule.Shared = Convert.ToBoolean(row.Cells[colShared.Index].Value);
                rules.Add(rule);
            }
            // Rules whose rows were deleted are not in this list, so they are dropped; the list
            // follows the grid's row order.
            companyMaster.CompanyRules = rules;
            CommonUtil.SaveCompanyMaster();
            Close();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void InitializeComponent()
        {
            this.dgRules = new System.Windows.Forms.DataGridView();
            this.colElementName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colLabel = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colShared = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.btnDelete = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dgRules)).BeginInit();
            this.SuspendLayout();
            // 
            // dgRules
            // 
            this.dgRules.AllowUserToAddRows = false;
            this.dgRules.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.dgRules.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgRules.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { this.colElementName, this.colLabel, this.colShared });
            this.dgRules.Location = new System.Drawing.Point(12, 12);
            this.dgRules.Name = "dgRules";
            this.dgRules.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgRules.Size = new System.Drawing.Size(610, 360);
            // 
            // colElementName
            // 
            this.colElementName.HeaderText = "Element";
            this.colElementName.Name = "colElementName";
            this.colElementName.ReadOnly = true;
            // 
            // colLabel
            // 
            this.colLabel.HeaderText = "Company Label";
            this.colLabel.Name = "colLabel";
            // 
            // colShared
            // 
            this.colShared.FillWeight = 30F;
            this.colShared.HeaderText = "Shared";
            this.colShared.Name = "colShared";
            // 
            // btnDelete
            // 
            this.btnDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnDelete.Location = new System.Drawing.Point(12, 382);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(75, 25);
            this.btnDelete.Text = "Delete";
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // btnSave
            // 
            this.btnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSave.Location = new System.Drawing.Point(466, 382);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 25);
            this.btnSave.Text = "Save";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.Location = new System.Drawing.Point(547, 382);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 25);
            this.btnClose.Text = "Close";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // FrmEditRuleRepository
            // 
            this.ClientSize = new System.Drawing.Size(634, 418);
            this.Controls.Add(this.dgRules);
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnClose);
            this.Name = "FrmEditRuleRepository";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Rule Repository";
            ((System.ComponentModel.ISupportInitialize)(this.dgRules)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
