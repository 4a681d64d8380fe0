using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ZenvaNia.Classes;

namespace ZenvaNia.Package
{
    /// <summary>
    /// Lists the validation errors of a template or an instance: one row per error with its rule,
    /// type, message and extended link, followed by the elements it names.
    /// </summary>
    public class ValidationWindow : Form
    {
        /// <summary>
        /// True while a window is docked inside the task pane instead of floating.
        /// </summary>
        public static bool IsAttach = false;

        private DataGridView dgvErrors;
        private Label lblResult;

        public ValidationWindow()
        {
            this.Text = "Validation";
            this.Width = 900;
            this.Height = 450;
            this.StartPosition = FormStartPosition.CenterScreen;

            dgvErrors = new DataGridView();
            dgvErrors.Dock = DockStyle.Fill;
            dgvErrors.ReadOnly = true;
            dgvErrors.AllowUserToAddRows = false;
            dgvErrors.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            dgvErrors.Columns.Add("RuleId", "Rule");
            dgvErrors.Columns.Add("ErrorType", "Type");
            dgvErrors.Columns.Add("ErrorMessage", "Message");
            dgvErrors.Columns.Add("ExtendedLink", "Extended link");
            dgvErrors.Columns.Add("Elements", "Elements");

            lblResult = new Label();
            lblResult.Dock = DockStyle.Top;
            lblResult.Height = 24;

            this.Controls.Add(dgvErrors);
            this.Controls.Add(lblResult);
        }

        /// <summary>
        /// Closes every validation window that is open.
        /// </summary>
        public static void CloseExistingWindows()
        {
            foreach (ValidationWindow window in Application.OpenForms.OfType<ValidationWindow>().ToList())
            {
                window.Close();
            }
            IsAttach = false;
        }

        /// <summary>
        /// Fills the grid with the errors. isOnlyValidate tells whether the run was a validation
        /// only or an instance generation; isXbrlValidation whether the errors come from the
        /// validation of the instance document.
        /// </summary>
        public void LoadDataGrid(List<ErrorResult> errors, bool isOnlyValidate, bool isXbrlValidation)
        {
            this.Text = isXbrlValidation ? "XBRL Validation" : "Validation";
            lblResult.Text = errors.Count + (isOnlyValidate ? " error(s) found by the validation" : " error(s) found; the XBRL instance was not generated");
            dgvErrors.Rows.Clear();
            foreach (ErrorResult err in errors)
            {
                string elements = string.Join(", ", err.Elements.Select(p => p.ElementId + (string.IsNullOrEmpty(p.ElementValue) ? "" : " = " + p.ElementValue)));
                dgvErrors.Rows.Add(err.DispRuleId, err.ErrorType, err.ErrorMessage, err.ExtendedLink, elements);
            }
        }

        /// <summary>
        /// Takes a docked window out of the task pane and shows it as a window of its own.
        /// </summary>
        public void DetachForMoreOptions()
        {
            if (this.Parent != null)
            {
                this.Parent.Controls.Remove(this);
            }
            this.TopLevel = true;
            this.FormBorderStyle = FormBorderStyle.Sizable;
            IsAttach = false;
            this.Show();
        }
    }
}
