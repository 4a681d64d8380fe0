using System.Windows.Forms;

namespace FileProcessor
{
    /// <summary>
    /// The open report windows of the validation: the annexure (TXT) report and the XBRL report.
    /// </summary>
    public static class ValidationForm
    {
        public static Form annextureReport;
        public static Form xbrlReport;
    }

    /// <summary>
    /// Closes report windows shown beside the workbook, so that a new validation does not leave
    /// the report of the other kind open.
    /// </summary>
    public class ExcelSheet
    {
        private static readonly ExcelSheet instance = new ExcelSheet();

        public static ExcelSheet Instance
        {
            get { return instance; }
        }

        public void CloseIfOpened(Form report)
        {
            if (report != null && !report.IsDisposed && report.Visible)
            {
                report.Close();
            }
        }
    }

    /// <summary>
    /// Asks whether an action runs for the current layout only or for every layout of the sheet.
    /// </summary>
    public class ForLayoutForSheet : Form
    {
        private Label lblTitle;
        private RadioButton rbCurrentLayout;
        private RadioButton rbAllLayouts;
        private Button btnOk;
        private Button btnCancel;

        /// <summary>
        /// True unless the user confirmed with OK.
        /// </summary>
        public bool IsCanceled { get; private set; }

        /// <summary>
        /// True when the current layout only was chosen, false for every layout of the sheet.
        /// </summary>
        public bool ForCurrentLayout
        {
            get { return rbCurrentLayout.Checked; }
        }

        public ForLayoutForSheet(string title)
        {
            IsCanceled = true;
            InitializeComponent();
            lblTitle.Text = title;
        }

        private void btnOk_Click(object sender, System.EventArgs e)
        {
            IsCanceled = false;
            Close();
        }

        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        private void InitializeComponent()
        {
            this.lblTitle = new System.Windows.Forms.Label();
            this.rbCurrentLayout = new System.Windows.Forms.RadioButton();
            this.rbAllLayouts = new System.Windows.Forms.RadioButton();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.Location = new System.Drawing.Point(12, 12);
            this.lblTitle.Name = "lblTitle";
            // 
            // rbCurrentLayout
            // 
            this.rbCurrentLayout.AutoSize = true;
            this.rbCurrentLayout.Checked = true;
            this.rbCurrentLayout.Location = new System.Drawing.Point(24, 38);
            this.rbCurrentLayout.Name = "rbCurrentLayout";
            this.rbCurrentLayout.Text = "Current layout";
            // 
            // rbAllLayouts
            // 
            this.rbAllLayouts.AutoSize = true;
            this.rbAllLayouts.Location = new System.Drawing.Point(24, 62);
            this.rbAllLayouts.Name = "rbAllLayouts";
            this.rbAllLayouts.Text = "All layouts of the sheet";
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(84, 94);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 25);
            this.btnOk.Text = "OK";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(165, 94);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 25);
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // ForLayoutForSheet
            // 
            this.AcceptButton = this.btnOk;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(260, 132);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.rbCurrentLayout);
            this.Controls.Add(this.rbAllLayouts);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ForLayoutForSheet";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
