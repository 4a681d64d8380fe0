/*
 * Starts the tool: the constructor sets the culture of the thread, reads the labels and fills the
 * package and language lists. Continue sets the static PackageName and ToolLanguage that the other
 * forms read. It then opens the annexure choice or a questionnaire as a modal dialog. The launcher
 * comes back after a cancel and closes after a submit. The update check and the master-data fetch
 * run their work through BackgroundForm.
 */
using System;
using System.Windows.Forms;
using TaxonomyLoader;

namespace FilingInformation
{
    /// <summary>
    /// First window of the program: the user picks the package and the language, and goes on to
    /// the filing-information questionnaire, or to the annexure choice for the annexure package.
    /// From here the user can also check for a newer version and fetch the master data.
    /// </summary>
    public class LauncherScreen : BaseForm
    {
        /// <summary>
        /// The package (FS, EA, AR, AR1965, FS1965) and the language (en or ms) the whole tool works
        /// in. The tool's language is also the taxonomy's label language (TaxonomyManaging.language):
        /// whoever sets it (Continue, an import's ToolInfo.xml, the add-in) sets the language of the
        /// questions. It stays null until set, as BaseForm tests it.
        /// </summary>
        public static string PackageName = null;
        private static string _ToolLanguage = null;
        public static string ToolLanguage
        {
            get { return _ToolLanguage; }
            set { _ToolLanguage = value; TaxonomyManaging.language = value; }
        }

        /// <summary>
        /// An entry of the package list that is not one of the Constant packages; choosing it leads
        /// to the annexure form instead of the questionnaire.
        /// </summary>
        private const string Annexure = "Annexure";

        public LauncherScreen()
        {
            // True, because this is the program's own process, so the thread takes the culture as
            // well.
            FilingInformationWin.SetApplicationCulture(true);
            LngLbl.ReadSheetLabel();
            InitializeComponent();
            IntializeValuesCommon();
            cmbPackage.Items.AddRange(new object[] { Constant.FS, Constant.FS1965, Constant.AR, Constant.AR1965, Constant.EA, Annexure });
            cmbPackage.SelectedIndex = 0;
            cmbLanguage.Items.AddRange(new object[] { "English", "Bahasa Malaysia" });
            cmbLanguage.SelectedIndex = 0;
        }

        private void btnContinue_Click(object sender, EventArgs e)
        {
            try
            {
                // Set before the next form opens, because that form reads these statics.
                PackageName = Convert.ToString(cmbPackage.SelectedItem);
                // The second language entry sets Constant.Arabic and the first sets
                // Constant.English; the setter also changes the taxonomy label language.
                ToolLanguage = cmbLanguage.SelectedIndex == 1 ? Constant.Arabic : Constant.English;
                Hide();
                if (PackageName == Annexure)
                {
                    AnnextureSelectionForm annexure = new AnnextureSelectionForm();
                    annexure.ShowDialog();
                    // The launcher comes back whenever the annexure dialog closes.
                    Show();
                    return;
                }

                CommonData.InitializeVariables();
                // Reset so an earlier import does not decide where submit saves.
                FilingInformationWin.IsImportData = 0;
                // No saved answers and no supplied questions. FormLoad is called here before
                // ShowDialog, so the Load event skips loading.
                FilingInformationWin win = new FilingInformationWin(null, null);
                win.FormLoad(false, null);
                win.ShowDialog();
                // After a cancel the user returns to the launcher; after a submit the launcher
                // closes.
                if (win.IsCancelled)
                    Show();
                else
                    Close();
            }
            catch (Exception ex)
            {
                // Any failure is logged and shown, and the launcher is shown again.
                ApplicationLog.WriteLog(ex);
                Msg_Box.ShowOK(ex.Message);
                Show();
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void btnVersionCheck_Click(object sender, EventArgs e)
        {
            // Taken from the list here because Continue may not have run yet.
            ToolLanguage = cmbLanguage.SelectedIndex == 1 ? Constant.Arabic : Constant.English;
            VersionChecking.showLatestMsg = true;
            BackgroundForm bgForm = new BackgroundForm(new BackgroundForm.VoidDelegate(VersionChecking.DoVersionCheckAndRunInstaller), LngLbl.Get(MessageResource.VerChk_07, ToolLanguage));
            bgForm.RunBackgroundForm();
        }

        /// <summary>
        /// Fetches the master data and lays it over the custom dropdowns, which are written back.
        /// </summary>
        private void btnMasterData_Click(object sender, EventArgs e)
        {
            ToolLanguage = cmbLanguage.SelectedIndex == 1 ? Constant.Arabic : Constant.English;
            BackgroundForm bgForm = new BackgroundForm(new BackgroundForm.VoidDelegate(MasterData.getMasterDataFromService), LngLbl.Get(MessageResource.MasterDataChk_1, ToolLanguage));
            bgForm.RunBackgroundForm();
            // The flag is read after the background run. The dropdowns are read again first, so
            // the master data is laid over the current file before it is written back.
            if (MasterDataDropdown.HasFetchMasterData)
            {
                CustomDropdown.ReadCustomDropdown(false);
                CustomDropdown.ChangeCustomDropdownFromMasterData();
                CustomDropdown.WriteCustomDropdown();
                Msg_Box.ShowOK(LngLbl.Get(MessageResource.FetchMasterData_1, ToolLanguage));
            }
        }

        private System.ComponentModel.IContainer components = null;
        private PictureBox picBanner;
        private Label lblPackage;
        private ComboBox cmbPackage;
        private Label lblLanguage;
        private ComboBox cmbLanguage;
        private Button btnContinue;
        private Button btnClose;
        private Button btnVersionCheck;
        private Button btnMasterData;
        private ToolTip toolTip1;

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
            this.components = new System.ComponentModel.Container();
            this.picBanner = new System.Windows.Forms.PictureBox();
            this.lblPackage = new System.Windows.Forms.Label();
            this.cmbPackage = new System.Windows.Forms.ComboBox();
            this.lblLanguage = new System.Windows.Forms.Label();
            this.cmbLanguage = new System.Windows.Forms.ComboBox();
            this.btnContinue = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.btnVersionCheck = new System.Windows.Forms.Button();
            this.btnMasterData = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.picBanner)).BeginInit();
            this.SuspendLayout();
            // picBanner
            this.picBanner.Image = global::FilingInformation.Properties.Resources.Malaysia_BRS_23112017_01;
            this.picBanner.Location = new System.Drawing.Point(12, 12);
            this.picBanner.Name = "picBanner";
            this.picBanner.Size = new System.Drawing.Size(456, 80);
            this.picBanner.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            // lblPackage
            this.lblPackage.AutoSize = true;
            this.lblPackage.BackColor = System.Drawing.Color.Transparent;
            this.lblPackage.Location = new System.Drawing.Point(30, 115);
            this.lblPackage.Name = "lblPackage";
            this.lblPackage.Text = "Select Package";
            // cmbPackage
            this.cmbPackage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbPackage.Location = new System.Drawing.Point(200, 112);
            this.cmbPackage.Name = "cmbPackage";
            this.cmbPackage.Size = new System.Drawing.Size(240, 24);
            this.cmbPackage.TabIndex = 0;
            // lblLanguage
            this.lblLanguage.AutoSize = true;
            this.lblLanguage.BackColor = System.Drawing.Color.Transparent;
            this.lblLanguage.Location = new System.Drawing.Point(30, 160);
            this.lblLanguage.Name = "lblLanguage";
            this.lblLanguage.Text = "Select Language";
            // cmbLanguage
            this.cmbLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbLanguage.Location = new System.Drawing.Point(200, 157);
            this.cmbLanguage.Name = "cmbLanguage";
            this.cmbLanguage.Size = new System.Drawing.Size(240, 24);
            this.cmbLanguage.TabIndex = 1;
            // btnContinue
            this.btnContinue.Location = new System.Drawing.Point(200, 210);
            this.btnContinue.Name = "btnContinue";
            this.btnContinue.Size = new System.Drawing.Size(115, 35);
            this.btnContinue.TabIndex = 2;
            this.btnContinue.Text = "Continue";
            this.btnContinue.Click += new System.EventHandler(this.btnContinue_Click);
            // btnClose
            this.btnClose.Location = new System.Drawing.Point(325, 210);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(115, 35);
            this.btnClose.TabIndex = 3;
            this.btnClose.Text = "Close";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // btnVersionCheck
            this.btnVersionCheck.Image = global::FilingInformation.Properties.Resources.ws_updates;
            this.btnVersionCheck.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnVersionCheck.Location = new System.Drawing.Point(30, 260);
            this.btnVersionCheck.Name = "btnVersionCheck";
            this.btnVersionCheck.Size = new System.Drawing.Size(200, 35);
            this.btnVersionCheck.Text = "Check for updates";
            this.btnVersionCheck.TabIndex = 4;
            this.toolTip1.SetToolTip(this.btnVersionCheck, "Check for updates");
            this.btnVersionCheck.Click += new System.EventHandler(this.btnVersionCheck_Click);
            // btnMasterData
            this.btnMasterData.Image = global::FilingInformation.Properties.Resources.ws_Refresh;
            this.btnMasterData.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnMasterData.Location = new System.Drawing.Point(240, 260);
            this.btnMasterData.Name = "btnMasterData";
            this.btnMasterData.Size = new System.Drawing.Size(200, 35);
            this.btnMasterData.Text = "Fetch master data";
            this.btnMasterData.TabIndex = 5;
            this.toolTip1.SetToolTip(this.btnMasterData, "Fetch master data");
            this.btnMasterData.Click += new System.EventHandler(this.btnMasterData_Click);
            // LauncherScreen
            this.BackgroundImage = global::FilingInformation.Properties.Resources.bg;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(480, 315);
            this.Controls.Add(this.picBanner);
            this.Controls.Add(this.lblPackage);
            this.Controls.Add(this.cmbPackage);
            this.Controls.Add(this.lblLanguage);
            this.Controls.Add(this.cmbLanguage);
            this.Controls.Add(this.btnContinue);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnVersionCheck);
            this.Controls.Add(this.btnMasterData);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "LauncherScreen";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            ((System.ComponentModel.ISupportInitialize)(this.picBanner)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
