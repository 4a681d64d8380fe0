/*
 * Shows duplicate labels in a grid and lets the user keep one company label per element by ticking
 * a checkbox. Load relabels the columns and leaves only IsChecked editable; a checkbox click
 * clears other checked rows with the same ElementID, so each element behaves like a radio group.
 * Apply changes and FormClosing both run IsApplyChangeValid, which reads the grid's DataSource as
 * a List<RemoveDuplicateLabelAutoTag>. Closing is cancelled while any element has no checked row,
 * so the dialog stays open until every element has one selection.
 */
using iFile.iFileCore.Classes;
using iFile.iFileCustom.Classes;
using iFile.iFileCustom.Utility;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace iFile.iFileCustom.UI.Forms
{
    public partial class FrmAutoTagDuplicateLabel : BaseForm
    {
        #region Public Members
        /// <summary>
        /// Starts as an empty list rather than null.
        /// </summary>
        public List<RemoveDuplicateLabelAutoTag> DuplicateTagList = new List<RemoveDuplicateLabelAutoTag>();
        public List<RemoveDuplicateLabelAutoTag> removeDuplicateUncheckedItemList = null;
        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        public FrmAutoTagDuplicateLabel()
        {
            InitializeComponent();
            // Runs after InitializeComponent, so the designer controls already exist.
            this.IntializeValuesCommon();
        }

        /// <summary>
        /// Form load event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AutoTagDuplicateLabel_Load(object sender, EventArgs e)
        {
            try
            {
                // Hides the title-bar buttons, so the user leaves the dialog through Apply
                // changes.
                this.ControlBox = false;
                //Intialize Label
                this.dataGrdViewSelectLabel.Columns["ELRName"].HeaderText = LngLbl.Get("ELR name", CommonData._ToolLanguage);
                this.dataGrdViewSelectLabel.Columns["ElementLabel"].HeaderText = LngLbl.Get("Element label (preferred label)", CommonData._ToolLanguage);
                this.dataGrdViewSelectLabel.Columns["CompanyLabel"].HeaderText = LngLbl.Get("Company Label", CommonData._ToolLanguage);
                this.dataGrdViewSelectLabel.Columns["IsChecked"].HeaderText = LngLbl.Get("Please select (checkbox)", CommonData._ToolLanguage);

                this.dataGrdViewSelectLabel.Columns["IsChecked"].Width = 100;
                // ElementID stays hidden but is still read to group rows in the click handler and
                // in validation.
                this.dataGrdViewSelectLabel.Columns["ElementID"].Visible = false;
                this.dataGrdViewSelectLabel.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;

                // The designer made the whole grid read-only; the grid is unlocked here and every
                // column except IsChecked is locked again.
                this.dataGrdViewSelectLabel.ReadOnly = false;
                this.dataGrdViewSelectLabel.Columns["IsChecked"].ReadOnly = false;
                this.dataGrdViewSelectLabel.Columns["ElementLabel"].ReadOnly = true;
                this.dataGrdViewSelectLabel.Columns["CompanyLabel"].ReadOnly = true;
                this.dataGrdViewSelectLabel.Columns["ELRName"].ReadOnly = true;
            }
            catch (Exception ex)
            {
                ApplicationLog.WriteLog(ex);
                MsgBox.Show(MessageResource.GEN_02, ex);
            }
        }

        /// <summary>
        /// Once checkbox content is clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AutoTagDuplicatelabelDataGrdView_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // Header clicks arrive with RowIndex -1 and are ignored.
                if (e.RowIndex >= 0)
                {
                    var elementId = this.dataGrdViewSelectLabel.Rows[e.RowIndex].Cells["ElementID"].Value;
                    // Only clicks in the column at index 4 are handled, so this depends on the
                    // column order of the bound data.
                    if (e.ColumnIndex == 4)
                    {
                        // Example: rows A and B share ElementID E1 and A is checked; clicking B's
                        // box finds A, clears it and sets B to true.
                        for (int rowIndex = 0; rowIndex <= this.dataGrdViewSelectLabel.Rows.Count - 1; rowIndex++)
                        {
                            if (rowIndex != e.RowIndex)
                            {
                                var data = this.dataGrdViewSelectLabel.Rows[rowIndex].Cells["ElementID"].Value;
                                if (data.Equals(elementId) && this.dataGrdViewSelectLabel.Rows[rowIndex].Cells["IsChecked"].Value.Equals(true))
                                {
                                    this.dataGrdViewSelectLabel.Rows[rowIndex].Cells["IsChecked"].Value = false;
                                    this.dataGrdViewSelectLabel.Rows[e.RowIndex].Cells["IsChecked"].Value = true;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ApplicationLog.WriteLog(ex);
                MsgBox.Show(MessageResource.GEN_02, ex);
            }
        }

        /// <summary>
        /// Apply changes button click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnApplyChanges_Click(object sender, EventArgs e)
        {
            // Setting DialogResult closes a modal dialog, which raises FormClosing and runs the
            // check again.
            if (this.IsApplyChangeValid())
            {
                this.DialogResult = DialogResult.OK;
            }
        }

        /// <summary>
        /// Function to check if changes are valid
        /// </summary>
        /// <returns></returns>
        private bool IsApplyChangeValid()
        {
            try
            {
                // Commits a pending checkbox edit so the bound items' IsChecked matches what the
                // grid shows.
                this.dataGrdViewSelectLabel.EndEdit();
                // Maps each ElementID to the CompanyLabel of its first checked row; the
                // ContainsKey test stops Add from throwing when two rows of one element are
                // checked.
                Dictionary<string, string> elementIdList = new Dictionary<string, string>();
                var selectedNameLabelList = this.dataGrdViewSelectLabel.DataSource as List<RemoveDuplicateLabelAutoTag>;
                // When the DataSource is not this list type, nothing is checked and the result is
                // true.
                if (selectedNameLabelList != null)
                {
                    foreach (var item in selectedNameLabelList)
                    {
                        if (item.IsChecked && !elementIdList.ContainsKey(item.ElementID))
                        {
                            elementIdList.Add(item.ElementID, item.CompanyLabel);
                        }
                    }
                    // Example: E1 has a checked row but E2 has none, so the E2 row fails the
                    // lookup and the error is shown.
                    foreach (var item in selectedNameLabelList)
                    {
                        if (!elementIdList.ContainsKey(item.ElementID))
                        {
                            MsgBox.Show(MessageResource.BP02_03_EM10, MessageBoxIcon.Error);
                            return false;
                        }
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                ApplicationLog.WriteLog(ex);
                MsgBox.Show(MessageResource.GEN_02, ex);
            }

            // Reached only after an exception, which is logged and shown; the result is still
            // true, so closing is not blocked.
            return true;
        }

        /// <summary>
        /// Once form closes, validate changes again
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FrmAutoTagDuplicateLabel_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // Cancelling keeps the form open on every close path until each element has a
                // checked row.
                if (!this.IsApplyChangeValid())
                {
                    e.Cancel = true;
                }
            }
            catch (Exception ex)
            {
                ApplicationLog.WriteLog(ex);
                MsgBox.Show(MessageResource.GEN_02, ex);
            }
        }
    }
}
