namespace iFile.iFileCore.UI.UserControls
{
    partial class Toolbox
    {
        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.lblTitle = new System.Windows.Forms.Label();
            this.pnlEditRepository = new System.Windows.Forms.Panel();
            this.label19 = new System.Windows.Forms.Label();
            this.btnEditRuleRepository = new System.Windows.Forms.PictureBox();
            this.pbImportRuleRepository = new System.Windows.Forms.PictureBox();
            this.pbExportRuleRepository = new System.Windows.Forms.PictureBox();
            this.pnlCompanyOption = new System.Windows.Forms.Panel();
            this.label18 = new System.Windows.Forms.Label();
            this.btnAddConsolidate = new System.Windows.Forms.PictureBox();
            this.btnDeleteConsolidated = new System.Windows.Forms.PictureBox();
            this.pnlCustomDate = new System.Windows.Forms.Panel();
            this.label16 = new System.Windows.Forms.Label();
            this.btnDateAdd = new System.Windows.Forms.PictureBox();
            this.btnDateEdit = new System.Windows.Forms.PictureBox();
            this.btnDateDelete = new System.Windows.Forms.PictureBox();
            this.pnlReorder = new System.Windows.Forms.Panel();
            this.label14 = new System.Windows.Forms.Label();
            this.btnMoveup = new System.Windows.Forms.PictureBox();
            this.btnMovedown = new System.Windows.Forms.PictureBox();
            this.panel3 = new System.Windows.Forms.Panel();
            this.label12 = new System.Windows.Forms.Label();
            this.btnRtx = new System.Windows.Forms.PictureBox();
            this.btnClrRtx = new System.Windows.Forms.PictureBox();
            this.pbxTxbPrv = new System.Windows.Forms.PictureBox();
            this.panel4 = new System.Windows.Forms.Panel();
            this.label13 = new System.Windows.Forms.Label();
            this.btnFn = new System.Windows.Forms.PictureBox();
            this.pbDeleteSelectedFootnote = new System.Windows.Forms.PictureBox();
            this.pbxFnPrv = new System.Windows.Forms.PictureBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.label11 = new System.Windows.Forms.Label();
            this.btnShowSerPlc = new System.Windows.Forms.PictureBox();
            this.btnHideSerPlc = new System.Windows.Forms.PictureBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.btnShowUsrLbl = new System.Windows.Forms.PictureBox();
            this.btnHideUsrLbl = new System.Windows.Forms.PictureBox();
            this.pnlRestatedOption = new System.Windows.Forms.Panel();
            this.label17 = new System.Windows.Forms.Label();
            this.btnSet = new System.Windows.Forms.PictureBox();
            this.btnClear = new System.Windows.Forms.PictureBox();
            this.panel6 = new System.Windows.Forms.Panel();
            this.label22 = new System.Windows.Forms.Label();
            this.pbShowUntagRow = new System.Windows.Forms.PictureBox();
            this.pbHideUntagRow = new System.Windows.Forms.PictureBox();
            this.pnlDecimal = new System.Windows.Forms.Panel();
            this.label15 = new System.Windows.Forms.Label();
            this.pbIncDecimal = new System.Windows.Forms.PictureBox();
            this.pbDecDecimal = new System.Windows.Forms.PictureBox();
            this.panel5 = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.pbClearTemplateData = new System.Windows.Forms.PictureBox();
            this.pbViewTemplates = new System.Windows.Forms.PictureBox();
            this.panel7 = new System.Windows.Forms.Panel();
            this.label3 = new System.Windows.Forms.Label();
            this.pbSaveAgmCopy = new System.Windows.Forms.PictureBox();
            this.pbGenerateXbrlDocument = new System.Windows.Forms.PictureBox();
            this.pbTaxonomySearch = new System.Windows.Forms.PictureBox();
            this.btnXbrlDetails = new System.Windows.Forms.PictureBox();
            this.pbReviewCopy = new System.Windows.Forms.PictureBox();
            this.panel8 = new System.Windows.Forms.Panel();
            this.label4 = new System.Windows.Forms.Label();
            this.pnlAutoSave = new System.Windows.Forms.Panel();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.pbAddAutoSave = new System.Windows.Forms.PictureBox();
            this.panel9 = new System.Windows.Forms.Panel();
            this.label7 = new System.Windows.Forms.Label();
            this.pbHideSelectedRange = new System.Windows.Forms.PictureBox();
            this.panel10 = new System.Windows.Forms.Panel();
            this.label8 = new System.Windows.Forms.Label();
            this.pbCalcParaDom = new System.Windows.Forms.PictureBox();
            this.panel11 = new System.Windows.Forms.Panel();
            this.lblChangeLang = new System.Windows.Forms.Label();
            this.pbChangeLang = new System.Windows.Forms.PictureBox();
            this.panel12 = new System.Windows.Forms.Panel();
            this.label9 = new System.Windows.Forms.Label();
            this.pbxEditFiling = new System.Windows.Forms.PictureBox();
            this.panel13 = new System.Windows.Forms.Panel();
            this.label20 = new System.Windows.Forms.Label();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.panel14 = new System.Windows.Forms.Panel();
            this.label23 = new System.Windows.Forms.Label();
            this.label24 = new System.Windows.Forms.Label();
            this.btndeletcell = new System.Windows.Forms.PictureBox();
            this.pbFreezePane = new System.Windows.Forms.PictureBox();
            this.pbUnfreeze = new System.Windows.Forms.PictureBox();
            this.pnlTxVw = new System.Windows.Forms.Panel();
            this.label21 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label25 = new System.Windows.Forms.Label();
            this.pbImportXbrlDocument = new System.Windows.Forms.PictureBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.pbxReturnInfo = new System.Windows.Forms.PictureBox();
            this.panel15 = new System.Windows.Forms.Panel();
            this.label26 = new System.Windows.Forms.Label();
            this.pbxUpdate = new System.Windows.Forms.PictureBox();
            this.pbxProxSet = new System.Windows.Forms.PictureBox();
            this.pbxTstConn = new System.Windows.Forms.PictureBox();
            this.panel16 = new System.Windows.Forms.Panel();
            this.label27 = new System.Windows.Forms.Label();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.panel17 = new System.Windows.Forms.Panel();
            this.label28 = new System.Windows.Forms.Label();
            this.pictureBox5 = new System.Windows.Forms.PictureBox();
            this.pictureBox4 = new System.Windows.Forms.PictureBox();
            this.panel18 = new System.Windows.Forms.Panel();
            this.label29 = new System.Windows.Forms.Label();
            this.pictureBoxannexture = new System.Windows.Forms.PictureBox();
            this.pictureBoxdeleteann = new System.Windows.Forms.PictureBox();
            this.panel19 = new System.Windows.Forms.Panel();
            this.label30 = new System.Windows.Forms.Label();
            this.label31 = new System.Windows.Forms.Label();
            this.pictureBoxAnex9 = new System.Windows.Forms.PictureBox();
            this.pictureBox7 = new System.Windows.Forms.PictureBox();
            this.panel20 = new System.Windows.Forms.Panel();
            this.label32 = new System.Windows.Forms.Label();
            this.pbDeleteSelected = new System.Windows.Forms.PictureBox();
            this.pbPrintTemplate = new System.Windows.Forms.PictureBox();
            this.pnlDomain = new System.Windows.Forms.Panel();
            this.label33 = new System.Windows.Forms.Label();
            this.label34 = new System.Windows.Forms.Label();
            this.btnDelCurrDom = new System.Windows.Forms.PictureBox();
            this.btnSaveDomComb = new System.Windows.Forms.PictureBox();
            this.btnTupleDelete = new System.Windows.Forms.PictureBox();
            this.FetchMaster_Btnbox = new System.Windows.Forms.PictureBox();
            this.pnlEditRepository.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnEditRuleRepository)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbImportRuleRepository)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbExportRuleRepository)).BeginInit();
            this.pnlCompanyOption.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnAddConsolidate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnDeleteConsolidated)).BeginInit();
            this.pnlCustomDate.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnDateAdd)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnDateEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnDateDelete)).BeginInit();
            this.pnlReorder.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnMoveup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnMovedown)).BeginInit();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnRtx)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnClrRtx)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbxTxbPrv)).BeginInit();
            this.panel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnFn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbDeleteSelectedFootnote)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbxFnPrv)).BeginInit();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnShowSerPlc)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnHideSerPlc)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnShowUsrLbl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnHideUsrLbl)).BeginInit();
            this.pnlRestatedOption.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnSet)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnClear)).BeginInit();
            this.panel6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbShowUntagRow)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbHideUntagRow)).BeginInit();
            this.pnlDecimal.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbIncDecimal)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbDecDecimal)).BeginInit();
            this.panel5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbClearTemplateData)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbViewTemplates)).BeginInit();
            this.panel7.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbSaveAgmCopy)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbGenerateXbrlDocument)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbTaxonomySearch)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnXbrlDetails)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbReviewCopy)).BeginInit();
            this.panel8.SuspendLayout();
            this.pnlAutoSave.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbAddAutoSave)).BeginInit();
            this.panel9.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbHideSelectedRange)).BeginInit();
            this.panel10.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbCalcParaDom)).BeginInit();
            this.panel11.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbChangeLang)).BeginInit();
            this.panel12.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbxEditFiling)).BeginInit();
            this.panel13.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            this.panel14.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btndeletcell)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbFreezePane)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbUnfreeze)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbDeleteSelected)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbPrintTemplate)).BeginInit();
            this.pnlDomain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnDelCurrDom)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnSaveDomComb)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnTupleDelete)).BeginInit();
            this.pnlTxVw.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbImportXbrlDocument)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbxReturnInfo)).BeginInit();
            this.panel15.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbxUpdate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbxProxSet)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbxTstConn)).BeginInit();
            this.panel16.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            this.panel17.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).BeginInit();
            this.panel18.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxannexture)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxdeleteann)).BeginInit();
            this.panel19.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxAnex9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox7)).BeginInit();
            this.panel20.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.FetchMaster_Btnbox)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlEditRepository
            // 
            this.pnlEditRepository.Controls.Add(this.label19);
            this.pnlEditRepository.Controls.Add(this.btnEditRuleRepository);
            this.pnlEditRepository.Controls.Add(this.pbImportRuleRepository);
            this.pnlEditRepository.Controls.Add(this.pbExportRuleRepository);
            this.pnlEditRepository.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlEditRepository.Name = "pnlEditRepository";
            this.pnlEditRepository.Size = new System.Drawing.Size(300, 62);
            this.pnlEditRepository.TabIndex = 0;
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
            this.label19.Location = new System.Drawing.Point(6, 4);
            this.label19.Name = "label19";
            this.label19.Tag = "Edit, import or export the company rule repository";
            this.label19.Text = "Rule Repository";
            // 
            // btnEditRuleRepository
            // 
            this.btnEditRuleRepository.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnEditRuleRepository.Image = global::iFile.Properties.Resources.edit_new;
            this.btnEditRuleRepository.Location = new System.Drawing.Point(6, 24);
            this.btnEditRuleRepository.Name = "btnEditRuleRepository";
            this.btnEditRuleRepository.Size = new System.Drawing.Size(32, 32);
            this.btnEditRuleRepository.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.btnEditRuleRepository.TabStop = false;
            this.btnEditRuleRepository.Tag = "Edit Rule Repository";
            this.btnEditRuleRepository.Click += new System.EventHandler(this.btnEditRuleRepository_Click);
            this.btnEditRuleRepository.MouseEnter += new System.EventHandler(this.ToolMenu_MouseEnter);
            this.btnEditRuleRepository.MouseLeave += new System.EventHandler(this.ToolMenu_MouseLeave);
            // 
            // pbImportRuleRepository
            // 
            this.pbImportRuleRepository.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pbImportRuleRepository.Image = global::iFile.Properties.Resources.import;
            this.pbImportRuleRepository.Location = new System.Drawing.Point(46, 24);
            this.pbImportRuleRepository.Name = "pbImportRuleRepository";
            this.pbImportRuleRepository.Size = new System.Drawing.Size(32, 32);
            this.pbImportRuleRepository.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pbImportRuleRepository.TabStop = false;
            this.pbImportRuleRepository.Tag = "Import Rule Repository";
            this.pbImportRuleRepository.Click += new System.EventHandler(this.pbImportRuleRepository_Click);
            this.pbImportRuleRepository.MouseEnter += new System.EventHandler(this.ToolMenu_MouseEnter);
            this.pbImportRuleRepository.MouseLeave += new System.EventHandler(this.ToolMenu_MouseLeave);
            // 
            // pbExportRuleRepository
            // 
            this.pbExportRuleRepository.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pbExportRuleRepository.Image = global::iFile.Properties.Resources.export;
            this.pbExportRuleRepository.Location = new System.Drawing.Point(86, 24);
            this.pbExportRuleRepository.Name = "pbExportRuleRepository";
            this.pbExportRuleRepository.Size = new System.Drawing.Size(32, 32);
            this.pbExportRuleRepository.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pbExportRuleRepository.TabStop = false;
            this.pbExportRuleRepository.Tag = "Export Rule Repository";
            this.pbExportRuleRepository.Click += new System.EventHandler(this.pbExportRuleRepository_Click);
            this.pbExportRuleRepository.MouseEnter += new System.EventHandler(this.ToolMenu_MouseEnter);
            this.pbExportRuleRepository.MouseLeave += new System.EventHandler(this.ToolMenu_MouseLeave);
            // 
            // pnlCompanyOption
            // 
            this.pnlCompanyOption.Controls.Add(this.label18);
            this.pnlCompanyOption.Controls.Add(this.btnAddConsolidate);
            this.pnlCompanyOption.Controls.Add(this.btnDeleteConsolidated);
            this.pnlCompanyOption.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlCompanyOption.Name = "pnlCompanyOption";
            this.pnlCompanyOption.Size = new System.Drawing.Size(300, 62);
            this.pnlCompanyOption.TabIndex = 1;
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
            this.label18.Location = new System.Drawing.Point(6, 4);
            this.label18.Name = "label18";
            this.label18.Tag = "Add or delete the consolidated domain";
            this.label18.Text = "Consolidated";
            // 
            // btnAddConsolidate
            // 
            this.btnAddConsolidate.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnAddConsolidate.Image = global::iFile.Properties.Resources.add_new;
            this.btnAddConsolidate.Location = new System.Drawing.Point(6, 24);
            this.btnAddConsolidate.Name = "btnAddConsolidate";
            this.btnAddConsolidate.Size = new System.Drawing.Size(32, 32);
            this.btnAddConsolidate.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.btnAddConsolidate.TabStop = false;
            this.btnAddConsolidate.Tag = "Add Consolidated Domain";
            this.btnAddConsolidate.Click += new System.EventHandler(this.btnAddConsolidate_Click);
            this.btnAddConsolidate.MouseEnter += new System.EventHandler(this.ToolMenu_MouseEnter);
            this.btnAddConsolidate.MouseLeave += new System.EventHandler(this.ToolMenu_MouseLeave);
            // 
            // btnDeleteConsolidated
            // 
            this.btnDeleteConsolidated.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnDeleteConsolidated.Image = global::iFile.Properties.Resources.delete_new;
            this.btnDeleteConsolidated.Location = new System.Drawing.Point(46, 24);
            this.btnDeleteConsolidated.Name = "btnDeleteConsolidated";
            this.btnDeleteConsolidated.Size = new System.Drawing.Size(32, 32);
            this.btnDeleteConsolidated.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.btnDeleteConsolidated.TabStop = false;
            this.btnDeleteConsolidated.Tag = "Delete Consolidated Domain";
            this.btnDeleteConsolidated.Click += new System.EventHandler(this.btnDeleteConsolidated_Click);
            this.btnDeleteConsolidated.MouseEnter += new System.EventHandler(this.ToolMenu_MouseEnter);
            this.btnDeleteConsolidated.MouseLeave += new System.EventHandler(this.ToolMenu_MouseLeave);
            // 
            // pnlCustomDate
            // 
            this.pnlCustomDate.Controls.Add(this.label16);
            this.pnlCustomDate.Controls.Add(this.btnDateAdd);
            this.pnlCustomDate.Controls.Add(this.btnDateEdit);
            this.pnlCustomDate.Controls.Add(this.btnDateDelete);
            this.pnlCustomDate.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlCustomDate.Name = "pnlCustomDate";
            this.pnlCustomDate.Size = new System.Drawing.Size(300, 62);
            this.pnlCustomDate.TabIndex = 2;
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
            this.label16.Location = new System.Drawing.Point(6, 4);
            this.label16.Name = "label16";
            this.label16.Tag = "Add, edit or delete a custom date";
            this.label16.Text = "Custom Date";
            // 
            // btnDateAdd
            // 
            this.btnDateAdd.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnDateAdd.Image = global::iFile.Properties.Resources.add_new;
            this.btnDateAdd.Location = new System.Drawing.Point(6, 24);
            this.btnDateAdd.Name = "btnDateAdd";
            this.btnDateAdd.Size = new System.Drawing.Size(32, 32);
            this.btnDateAdd.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.btnDateAdd.TabStop = false;
            this.btnDateAdd.Tag = "Add Custom Date";
            this.btnDateAdd.Click += new System.EventHandler(this.btnDateAdd_Click);
            this.btnDateAdd.MouseEnter += new System.EventHandler(this.ToolMenu_MouseEnter);
            this.btnDateAdd.MouseLeave += new System.EventHandler(this.ToolMenu_MouseLeave);
            // 
            // btnDateEdit
            // 
            this.btnDateEdit.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnDateEdit.Image = global::iFile.Properties.Resources.edit_new;
            this.btnDateEdit.Location = new System.Drawing.Point(46, 24);
            this.btnDateEdit.Name = "btnDateEdit";
            this.btnDateEdit.Size = new System.Drawing.Size(32, 32);
            this.btnDateEdit.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.btnDateEdit.TabStop = false;
            this.btnDateEdit.Tag = "Edit Custom Date";
            this.btnDateEdit.Click += new System.EventHandler(this.btnDateEdit_Click);
            this.btnDateEdit.MouseEnter += new System.EventHandler(this.ToolMenu_MouseEnter);
            this.btnDateEdit.MouseLeave += new System.EventHandler(this.ToolMenu_MouseLeave);
            // 
            // btnDateDelete
            // 
            this.btnDateDelete.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnDateDelete.Image = global::iFile.Properties.Resources.delete_new;
            this.btnDateDelete.Location = new System.Drawing.Point(86, 24);
            this.btnDateDelete.Name = "btnDateDelete";
            this.btnDateDelete.Size = new System.Drawing.Size(32, 32);
            this.btnDateDelete.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.btnDateDelete.TabStop = false;
            this.btnDateDelete.Tag = "Delete Custom Date";
            this.btnDateDelete.Click += new System.EventHandler(this.btnDateDelete_Click);
            this.btnDateDelete.MouseEnter += new System.EventHandler(this.ToolMenu_MouseEnter);
            this.btnDateDelete.MouseLeave += new System.EventHandler(this.ToolMenu_MouseLeave);
            // 
            // pnlReorder
            // 
            this.pnlReorder.Controls.Add(this.label14);
            this.pnlReorder.Controls.Add(this.btnMoveup);
            this.pnlReorder.Controls.Add(this.btnMovedown);
            this.pnlReorder.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlReorder.Name = "pnlReorder";
            this.pnlReorder.Size = new System.Drawing.Size(300, 62);
            this.pnlReorder.TabIndex = 3;
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
            this.label14.Location = new System.Drawing.Point(6, 4);
            this.label14.Name = "label14";
            this.label14.Tag = "Move the selected elements up or down";
            this.label14.Text = "Reorder Elements";
            // 
            // btnMoveup
            // 
            this.btnMoveup.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnMoveup.Image = global::iFile.Properties.Resources.up_new;
            this.btnMoveup.Location = new System.Drawing.Point(6, 24);
            this.btnMoveup.Name = "btnMoveup";
            this.btnMoveup.Size = new System.Drawing.Size(32, 32);
            this.btnMoveup.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.btnMoveup.TabStop = false;
            this.btnMoveup.Tag = "Move Up";
            this.btnMoveup.Click += new System.EventHandler(this.btnMoveup_Click);
            this.btnMoveup.MouseEnter += new System.EventHandler(this.ToolMenu_MouseEnter);
            this.btnMoveup.MouseLeave += new System.EventHandler(this.ToolMenu_MouseLeave);
            // 
            // btnMovedown
            // 
            this.btnMovedown.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnMovedown.Image = global::iFile.Properties.Resources.down_new;
            this.btnMovedown.Location = new System.Drawing.Point(46, 24);
            this.btnMovedown.Name = "btnMovedown";
            this.btnMovedown.Size = new System.Drawing.Size(32, 32);
            this.btnMovedown.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.btnMovedown.TabStop = false;
            this.btnMovedown.Tag = "Move Down";
            this.btnMovedown.Click += new System.EventHandler(this.btnMovedown_Click);
            this.btnMovedown.MouseEnter += new System.EventHandler(this.ToolMenu_MouseEnter);
            this.btnMovedown.MouseLeave += new System.EventHandler(this.ToolMenu_MouseLeave);
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.label12);
            this.panel3.Controls.Add(this.btnRtx);
            this.panel3.Controls.Add(this.btnClrRtx);
            this.panel3.Controls.Add(this.pbxTxbPrv);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(300, 62);
            this.panel3.TabIndex = 4;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
            this.label12.Location = new System.Drawing.Point(6, 4);
            this.label12.Name = "label12";
            this.label12.Tag = "Edit, clear or preview text block notes";
            this.label12.Text = "Text Block";
            // 
            // btnRtx
            // 
            this.btnRtx.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnRtx.Image = global::iFile.Properties.Resources.format1;
            this.btnRtx.Location = new System.Drawing.Point(6, 24);
            this.btnRtx.Name = "btnRtx";
            this.btnRtx.Size = new System.Drawing.Size(32, 32);
            this.btnRtx.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.btnRtx.TabStop = false;
            this.btnRtx.Tag = "Rich Text Editor";
            this.btnRtx.Click += new System.EventHandler(this.btnRtx_Click);
            this.btnRtx.MouseEnter += new System.EventHandler(this.ToolMenu_MouseEnter);
            this.btnRtx.MouseLeave += new System.EventHandler(this.ToolMenu_MouseLeave);
            // 
            // btnClrRtx
            // 
            this.btnClrRtx.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnClrRtx.Image = global::iFile.Properties.Resources.clear_template;
            this.btnClrRtx.Location = new System.Drawing.Point(46, 24);
            this.btnClrRtx.Name = "btnClrRtx";
            this.btnClrRtx.Size = new System.Drawing.Size(32, 32);
            this.btnClrRtx.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.btnClrRtx.TabStop = false;
            this.btnClrRtx.Tag = "Clear Rich Text";
            this.btnClrRtx.Click += new System.EventHandler(this.btnClrRtx_Click);
            this.btnClrRtx.MouseEnter += new System.EventHandler(this.ToolMenu_MouseEnter);
            this.btnClrRtx.MouseLeave += new System.EventHandler(this.ToolMenu_MouseLeave);
            // 
            // pbxTxbPrv
            // 
            this.pbxTxbPrv.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pbxTxbPrv.Image = global::iFile.Properties.Resources.Preview;
            this.pbxTxbPrv.Location = new System.Drawing.Point(86, 24);
            this.pbxTxbPrv.Name = "pbxTxbPrv";
            this.pbxTxbPrv.Size = new System.Drawing.Size(32, 32);
            this.pbxTxbPrv.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pbxTxbPrv.TabStop = false;
            this.pbxTxbPrv.Tag = "Preview Notes";
            this.pbxTxbPrv.Click += new System.EventHandler(this.pbxTxbPrv_Click);
            this.pbxTxbPrv.MouseEnter += new System.EventHandler(this.ToolMenu_MouseEnter);
            this.pbxTxbPrv.MouseLeave += new System.EventHandler(this.ToolMenu_MouseLeave);
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.label13);
            this.panel4.Controls.Add(this.btnFn);
            this.panel4.Controls.Add(this.pbDeleteSelectedFootnote);
            this.panel4.Controls.Add(this.pbxFnPrv);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(300, 62);
            this.panel4.TabIndex = 5;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
            this.label13.Location = new System.Drawing.Point(6, 4);
            this.label13.Name = "label13";
            this.label13.Tag = "Edit, delete or preview footnotes";
            this.label13.Text = "Footnote";
            // 
            // btnFn
            // 
            this.btnFn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnFn.Image = global::iFile.Properties.Resources.link;
            this.btnFn.Location = new System.Drawing.Point(6, 24);
            this.btnFn.Name = "btnFn";
            this.btnFn.Size = new System.Drawing.Size(32, 32);
            this.btnFn.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.btnFn.TabStop = false;
            this.btnFn.Tag = "Footnote Editor";
            this.btnFn.Click += new System.EventHandler(this.btnFn_Click);
            this.btnFn.MouseEnter += new System.EventHandler(this.ToolMenu_MouseEnter);
            this.btnFn.MouseLeave += new System.EventHandler(this.ToolMenu_MouseLeave);
            // 
            // pbDeleteSelectedFootnote
            // 
            this.pbDeleteSelectedFootnote.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pbDeleteSelectedFootnote.Image = global::iFile.Properties.Resources.delete_sel;
            this.pbDeleteSelectedFootnote.Location = new System.Drawing.Point(46, 24);
            this.pbDeleteSelectedFootnote.Name = "pbDeleteSelectedFootnote";
            this.pbDeleteSelectedFootnote.Size = new System.Drawing.Size(32, 32);
            this.pbDeleteSelectedFootnote.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pbDeleteSelectedFootnote.TabStop = false;
            this.pbDeleteSelectedFootnote.Tag = "Delete Selected Footnote";
            this.pbDeleteSelectedFootnote.Click += new System.EventHandler(this.pbDeleteSelectedFootnote_Click);
            this.pbDeleteSelectedFootnote.MouseEnter += new System.EventHandler(this.ToolMenu_MouseEnter);
            this.pbDeleteSelectedFootnote.MouseLeave += new System.EventHandler(this.ToolMenu_MouseLeave);
            // 
            // pbxFnPrv
            // 
            this.pbxFnPrv.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pbxFnPrv.Image = global::iFile.Properties.Resources.PreviewIcon;
            this.pbxFnPrv.Location = new System.Drawing.Point(86, 24);
            this.pbxFnPrv.Name = "pbxFnPrv";
            this.pbxFnPrv.Size = new System.Drawing.Size(32, 32);
            this.pbxFnPrv.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pbxFnPrv.TabStop = false;
            this.pbxFnPrv.Tag = "Preview Footnotes";
            this.pbxFnPrv.Click += new System.EventHandler(this.pbxFnPrv_Click);
            this.pbxFnPrv.MouseEnter += new System.EventHandler(this.ToolMenu_MouseEnter);
            this.pbxFnPrv.MouseLeave += new System.EventHandler(this.ToolMenu_MouseLeave);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.label11);
            this.panel2.Controls.Add(this.btnShowSerPlc);
            this.panel2.Controls.Add(this.btnHideSerPlc);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(300, 62);
            this.panel2.TabIndex = 6;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
            this.label11.Location = new System.Drawing.Point(6, 4);
            this.label11.Name = "label11";
            this.label11.Tag = "Show or hide the serial to notes column";
            this.label11.Text = "Serial to Notes";
            // 
            // btnShowSerPlc
            // 
            this.btnShowSerPlc.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnShowSerPlc.Image = global::iFile.Properties.Resources.Show;
            this.btnShowSerPlc.Location = new System.Drawing.Point(6, 24);
            this.btnShowSerPlc.Name = "btnShowSerPlc";
            this.btnShowSerPlc.Size = new System.Drawing.Size(32, 32);
            this.btnShowSerPlc.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.btnShowSerPlc.TabStop = false;
            this.btnShowSerPlc.Tag = "Show Serial to Notes";
            this.btnShowSerPlc.Click += new System.EventHandler(this.btnShowSerPlc_Click);
            this.btnShowSerPlc.MouseEnter += new System.EventHandler(this.ToolMenu_MouseEnter);
            this.btnShowSerPlc.MouseLeave += new System.EventHandler(this.ToolMenu_MouseLeave);
            // 
            // btnHideSerPlc
            // 
            this.btnHideSerPlc.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnHideSerPlc.Image = global::iFile.Properties.Resources.Hide;
            this.btnHideSerPlc.Location = new System.Drawing.Point(46, 24);
            this.btnHideSerPlc.Name = "btnHideSerPlc";
            this.btnHideSerPlc.Size = new System.Drawing.Size(32, 32);
            this.btnHideSerPlc.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.btnHideSerPlc.TabStop = false;
            this.btnHideSerPlc.Tag = "Hide Serial to Notes";
            this.btnHideSerPlc.Click += new System.EventHandler(this.btnHideSerPlc_Click);
            this.btnHideSerPlc.MouseEnter += new System.EventHandler(this.ToolMenu_MouseEnter);
            this.btnHideSerPlc.MouseLeave += new System.EventHandler(this.ToolMenu_MouseLeave);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.btnShowUsrLbl);
            this.panel1.Controls.Add(this.btnHideUsrLbl);
            this.panel1.Controls.Add(this.pbDeleteSelected);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(300, 62);
            this.panel1.TabIndex = 7;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
            this.label1.Location = new System.Drawing.Point(6, 4);
            this.label1.Name = "label1";
            this.label1.Tag = "Show or hide the user labels";
            this.label1.Text = "User Labels";
            // 
            // btnShowUsrLbl
            // 
            this.btnShowUsrLbl.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnShowUsrLbl.Image = global::iFile.Properties.Resources.Show;
            this.btnShowUsrLbl.Location = new System.Drawing.Point(6, 24);
            this.btnShowUsrLbl.Name = "btnShowUsrLbl";
            this.btnShowUsrLbl.Size = new System.Drawing.Size(32, 32);
            this.btnShowUsrLbl.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.btnShowUsrLbl.TabStop = false;
            this.btnShowUsrLbl.Tag = "Show User Label";
            this.btnShowUsrLbl.Click += new System.EventHandler(this.btnShowUsrLbl_Click);
            this.btnShowUsrLbl.MouseEnter += new System.EventHandler(this.ToolMenu_MouseEnter);
            this.btnShowUsrLbl.MouseLeave += new System.EventHandler(this.ToolMenu_MouseLeave);
            // 
            // btnHideUsrLbl
            // 
            this.btnHideUsrLbl.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnHideUsrLbl.Image = global::iFile.Properties.Resources.Hide;
            this.btnHideUsrLbl.Location = new System.Drawing.Point(46, 24);
            this.btnHideUsrLbl.Name = "btnHideUsrLbl";
            this.btnHideUsrLbl.Size = new System.Drawing.Size(32, 32);
            this.btnHideUsrLbl.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.btnHideUsrLbl.TabStop = false;
            this.btnHideUsrLbl.Tag = "Hide User Label";
            this.btnHideUsrLbl.Click += new System.EventHandler(this.btnHideUsrLbl_Click);
            this.btnHideUsrLbl.MouseEnter += new System.EventHandler(this.ToolMenu_MouseEnter);
            this.btnHideUsrLbl.MouseLeave += new System.EventHandler(this.ToolMenu_MouseLeave);
            // 
            // pbDeleteSelected
            // 
            this.pbDeleteSelected.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pbDeleteSelected.Image = global::iFile.Properties.Resources.delete_sel;
            this.pbDeleteSelected.Location = new System.Drawing.Point(86, 24);
            this.pbDeleteSelected.Name = "pbDeleteSelected";
            this.pbDeleteSelected.Size = new System.Drawing.Size(32, 32);
            this.pbDeleteSelected.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pbDeleteSelected.TabStop = false;
            this.pbDeleteSelected.Tag = "Delete Selected User Label";
            this.pbDeleteSelected.Click += new System.EventHandler(this.pbDeleteSelected_Click);
            this.pbDeleteSelected.MouseEnter += new System.EventHandler(this.ToolMenu_MouseEnter);
            this.pbDeleteSelected.MouseLeave += new System.EventHandler(this.ToolMenu_MouseLeave);
            // 
            // pnlRestatedOption
            // 
            this.pnlRestatedOption.Controls.Add(this.label17);
            this.pnlRestatedOption.Controls.Add(this.btnSet);
            this.pnlRestatedOption.Controls.Add(this.btnClear);
            this.pnlRestatedOption.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlRestatedOption.Name = "pnlRestatedOption";
            this.pnlRestatedOption.Size = new System.Drawing.Size(300, 62);
            this.pnlRestatedOption.TabIndex = 8;
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
            this.label17.Location = new System.Drawing.Point(6, 4);
            this.label17.Name = "label17";
            this.label17.Tag = "Set or clear the restated domain";
            this.label17.Text = "Restated";
            // 
            // btnSet
            // 
            this.btnSet.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnSet.Image = global::iFile.Properties.Resources.set;
            this.btnSet.Location = new System.Drawing.Point(6, 24);
            this.btnSet.Name = "btnSet";
            this.btnSet.Size = new System.Drawing.Size(32, 32);
            this.btnSet.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.btnSet.TabStop = false;
            this.btnSet.Tag = "Set Restated Domain";
            this.btnSet.Click += new System.EventHandler(this.btnSet_Click);
            this.btnSet.MouseEnter += new System.EventHandler(this.ToolMenu_MouseEnter);
            this.btnSet.MouseLeave += new System.EventHandler(this.ToolMenu_MouseLeave);
            // 
            // btnClear
            // 
            this.btnClear.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnClear.Image = global::iFile.Properties.Resources.Remove;
            this.btnClear.Location = new System.Drawing.Point(46, 24);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(32, 32);
            this.btnClear.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.btnClear.TabStop = false;
            this.btnClear.Tag = "Clear Restated Domain";
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            this.btnClear.MouseEnter += new System.EventHandler(this.ToolMenu_MouseEnter);
            this.btnClear.MouseLeave += new System.EventHandler(this.ToolMenu_MouseLeave);
            // 
            // panel6
            // 
            this.panel6.Controls.Add(this.label22);
            this.panel6.Controls.Add(this.pbShowUntagRow);
            this.panel6.Controls.Add(this.pbHideUntagRow);
            this.panel6.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(300, 62);
            this.panel6.TabIndex = 9;
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
            this.label22.Location = new System.Drawing.Point(6, 4);
            this.label22.Name = "label22";
            this.label22.Tag = "Show or hide the untagged rows";
            this.label22.Text = "Untagged Rows";
            // 
            // pbShowUntagRow
            // 
            this.pbShowUntagRow.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pbShowUntagRow.Image = global::iFile.Properties.Resources.unhide_row;
            this.pbShowUntagRow.Location = new System.Drawing.Point(6, 24);
            this.pbShowUntagRow.Name = "pbShowUntagRow";
            this.pbShowUntagRow.Size = new System.Drawing.Size(32, 32);
            this.pbShowUntagRow.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pbShowUntagRow.TabStop = false;
            this.pbShowUntagRow.Tag = "Show Untagged Rows";
            this.pbShowUntagRow.Click += new System.EventHandler(this.pbShowUntagRow_Click);
            this.pbShowUntagRow.MouseEnter += new System.EventHandler(this.ToolMenu_MouseEnter);
            this.pbShowUntagRow.MouseLeave += new System.EventHandler(this.ToolMenu_MouseLeave);
            // 
            // pbHideUntagRow
            // 
            this.pbHideUntagRow.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pbHideUntagRow.Image = global::iFile.Properties.Resources.hide_row;
            this.pbHideUntagRow.Location = new System.Drawing.Point(46, 24);
            this.pbHideUntagRow.Name = "pbHideUntagRow";
            this.pbHideUntagRow.Size = new System.Drawing.Size(32, 32);
            this.pbHideUntagRow.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pbHideUntagRow.TabStop = false;
            this.pbHideUntagRow.Tag = "Hide Untagged Rows";
            this.pbHideUntagRow.Click += new System.EventHandler(this.pbHideUntagRow_Click);
            this.pbHideUntagRow.MouseEnter += new System.EventHandler(this.ToolMenu_MouseEnter);
            this.pbHideUntagRow.MouseLeave += new System.EventHandler(this.ToolMenu_MouseLeave);
            // 
            // pnlDecimal
            // 
            this.pnlDecimal.Controls.Add(this.label15);
            this.pnlDecimal.Controls.Add(this.pbIncDecimal);
            this.pnlDecimal.Controls.Add(this.pbDecDecimal);
            this.pnlDecimal.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlDecimal.Name = "pnlDecimal";
            this.pnlDecimal.Size = new System.Drawing.Size(300, 62);
            this.pnlDecimal.TabIndex = 10;
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
            this.label15.Location = new System.Drawing.Point(6, 4);
            this.label15.Name = "label15";
            this.label15.Tag = "Increase or decrease the decimals";
            this.label15.Text = "Decimals";
            // 
            // pbIncDecimal
            // 
            this.pbIncDecimal.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pbIncDecimal.Image = global::iFile.Properties.Resources.increase;
            this.pbIncDecimal.Location = new System.Drawing.Point(6, 24);
            this.pbIncDecimal.Name = "pbIncDecimal";
            this.pbIncDecimal.Size = new System.Drawing.Size(32, 32);
            this.pbIncDecimal.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pbIncDecimal.TabStop = false;
            this.pbIncDecimal.Tag = "Increase Decimal";
            this.pbIncDecimal.Click += new System.EventHandler(this.pbIncreaseDecimal_Click);
            this.pbIncDecimal.MouseEnter += new System.EventHandler(this.ToolMenu_MouseEnter);
            this.pbIncDecimal.MouseLeave += new System.EventHandler(this.ToolMenu_MouseLeave);
            // 
            // pbDecDecimal
            // 
            this.pbDecDecimal.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pbDecDecimal.Image = global::iFile.Properties.Resources.decrease_new;
            this.pbDecDecimal.Location = new System.Drawing.Point(46, 24);
            this.pbDecDecimal.Name = "pbDecDecimal";
            this.pbDecDecimal.Size = new System.Drawing.Size(32, 32);
            this.pbDecDecimal.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pbDecDecimal.TabStop = false;
            this.pbDecDecimal.Tag = "Decrease Decimal";
            this.pbDecDecimal.Click += new System.EventHandler(this.pbDecreaseDecimal_Click);
            this.pbDecDecimal.MouseEnter += new System.EventHandler(this.ToolMenu_MouseEnter);
            this.pbDecDecimal.MouseLeave += new System.EventHandler(this.ToolMenu_MouseLeave);
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.label2);
            this.panel5.Controls.Add(this.pbClearTemplateData);
            this.panel5.Controls.Add(this.pbViewTemplates);
            this.panel5.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(300, 62);
            this.panel5.TabIndex = 11;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
            this.label2.Location = new System.Drawing.Point(6, 4);
            this.label2.Name = "label2";
            this.label2.Tag = "Clear all the contents in a statement";
            this.label2.Text = "Clear Sheet Data";
            // 
            // pbClearTemplateData
            // 
            this.pbClearTemplateData.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pbClearTemplateData.Image = global::iFile.Properties.Resources.clr_temp_data;
            this.pbClearTemplateData.Location = new System.Drawing.Point(6, 24);
            this.pbClearTemplateData.Name = "pbClearTemplateData";
            this.pbClearTemplateData.Size = new System.Drawing.Size(32, 32);
            this.pbClearTemplateData.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pbClearTemplateData.TabStop = false;
            this.pbClearTemplateData.Tag = "Clear Sheet Data";
            this.pbClearTemplateData.Click += new System.EventHandler(this.pbCleardata_Click);
            this.pbClearTemplateData.MouseEnter += new System.EventHandler(this.ToolMenu_MouseEnter);
            this.pbClearTemplateData.MouseLeave += new System.EventHandler(this.ToolMenu_MouseLeave);
            // 
            // pbViewTemplates
            // 
            this.pbViewTemplates.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pbViewTemplates.Image = global::iFile.Properties.Resources.view_templates;
            this.pbViewTemplates.Location = new System.Drawing.Point(46, 24);
            this.pbViewTemplates.Name = "pbViewTemplates";
            this.pbViewTemplates.Size = new System.Drawing.Size(32, 32);
            this.pbViewTemplates.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pbViewTemplates.TabStop = false;
            this.pbViewTemplates.Tag = "View Templates";
            this.pbViewTemplates.Click += new System.EventHandler(this.pbViewTemplates_Click);
            this.pbViewTemplates.MouseEnter += new System.EventHandler(this.ToolMenu_MouseEnter);
            this.pbViewTemplates.MouseLeave += new System.EventHandler(this.ToolMenu_MouseLeave);
            // 
            // panel7
            // 
            this.panel7.Controls.Add(this.label3);
            this.panel7.Controls.Add(this.pbSaveAgmCopy);
            this.panel7.Controls.Add(this.pbGenerateXbrlDocument);
            this.panel7.Controls.Add(this.pbTaxonomySearch);
            this.panel7.Controls.Add(this.btnXbrlDetails);
            this.panel7.Controls.Add(this.pbReviewCopy);
            this.panel7.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel7.Name = "panel7";
            this.panel7.Size = new System.Drawing.Size(300, 62);
            this.panel7.TabIndex = 12;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
            this.label3.Location = new System.Drawing.Point(6, 4);
            this.label3.Name = "label3";
            this.label3.Tag = "Save the AGM copy, generate the XBRL document or search the taxonomy";
            this.label3.Text = "Generate";
            // 
            // pbSaveAgmCopy
            // 
            this.pbSaveAgmCopy.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pbSaveAgmCopy.Image = global::iFile.Properties.Resources.agm_copy_blue;
            this.pbSaveAgmCopy.Location = new System.Drawing.Point(6, 24);
            this.pbSaveAgmCopy.Name = "pbSaveAgmCopy";
            this.pbSaveAgmCopy.Size = new System.Drawing.Size(32, 32);
            this.pbSaveAgmCopy.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pbSaveAgmCopy.TabStop = false;
            this.pbSaveAgmCopy.Tag = "Save AGM Copy";
            this.pbSaveAgmCopy.Click += new System.EventHandler(this.pbAgmFsCopy_Click);
            this.pbSaveAgmCopy.MouseEnter += new System.EventHandler(this.ToolMenu_MouseEnter);
            this.pbSaveAgmCopy.MouseLeave += new System.EventHandler(this.ToolMenu_MouseLeave);
            // 
            // pbGenerateXbrlDocument
            // 
            this.pbGenerateXbrlDocument.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pbGenerateXbrlDocument.Image = global::iFile.Properties.Resources.generate_instance;
            this.pbGenerateXbrlDocument.Location = new System.Drawing.Point(46, 24);
            this.pbGenerateXbrlDocument.Name = "pbGenerateXbrlDocument";
            this.pbGenerateXbrlDocument.Size = new System.Drawing.Size(32, 32);
            this.pbGenerateXbrlDocument.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pbGenerateXbrlDocument.TabStop = false;
            this.pbGenerateXbrlDocument.Tag = "Generate XBRL Document";
            this.pbGenerateXbrlDocument.Click += new System.EventHandler(this.pbGenerateInstance_Click);
            this.pbGenerateXbrlDocument.MouseEnter += new System.EventHandler(this.ToolMenu_MouseEnter);
            this.pbGenerateXbrlDocument.MouseLeave += new System.EventHandler(this.ToolMenu_MouseLeave);
            // 
            // pbTaxonomySearch
            // 
            this.pbTaxonomySearch.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pbTaxonomySearch.Image = global::iFile.Properties.Resources.tax_search;
            this.pbTaxonomySearch.Location = new System.Drawing.Point(86, 24);
            this.pbTaxonomySearch.Name = "pbTaxonomySearch";
            this.pbTaxonomySearch.Size = new System.Drawing.Size(32, 32);
            this.pbTaxonomySearch.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pbTaxonomySearch.TabStop = false;
            this.pbTaxonomySearch.Tag = "Taxonomy Search";
            this.pbTaxonomySearch.Click += new System.EventHandler(this.pbTaxonomySearch_Click);
            this.pbTaxonomySearch.MouseEnter += new System.EventHandler(this.ToolMenu_MouseEnter);
            this.pbTaxonomySearch.MouseLeave += new System.EventHandler(this.ToolMenu_MouseLeave);
            // 
            // btnXbrlDetails
            // 
            this.btnXbrlDetails.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnXbrlDetails.Image = global::iFile.Properties.Resources.Info_icon;
            this.btnXbrlDetails.Location = new System.Drawing.Point(126, 24);
            this.btnXbrlDetails.Name = "btnXbrlDetails";
            this.btnXbrlDetails.Size = new System.Drawing.Size(32, 32);
            this.btnXbrlDetails.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.btnXbrlDetails.TabStop = false;
            this.btnXbrlDetails.Tag = "XBRL Details";
            this.btnXbrlDetails.Click += new System.EventHandler(this.btnXbrlDetails_Click);
            this.btnXbrlDetails.MouseEnter += new System.EventHandler(this.ToolMenu_MouseEnter);
            this.btnXbrlDetails.MouseLeave += new System.EventHandler(this.ToolMenu_MouseLeave);
            // pbReviewCopy
            // 
            this.pbReviewCopy.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pbReviewCopy.Image = global::iFile.Properties.Resources.review_copy_blue;
            this.pbReviewCopy.Location = new System.Drawing.Point(164, 24);
            this.pbReviewCopy.Name = "pbReviewCopy";
            this.pbReviewCopy.Size = new System.Drawing.Size(32, 32);
            this.pbReviewCopy.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pbReviewCopy.TabStop = false;
            this.pbReviewCopy.Tag = "Review Copy";
            this.pbReviewCopy.Click += new System.EventHandler(this.pbReviewCopy_Click);
            this.pbReviewCopy.MouseEnter += new System.EventHandler(this.ToolMenu_MouseEnter);
            this.pbReviewCopy.MouseLeave += new System.EventHandler(this.ToolMenu_MouseLeave);
            // 
            // panel8
            // 
            this.panel8.Controls.Add(this.label4);
            this.panel8.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel8.Name = "panel8";
            this.panel8.Size = new System.Drawing.Size(300, 62);
            this.panel8.TabIndex = 13;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
            this.label4.Location = new System.Drawing.Point(6, 4);
            this.label4.Name = "label4";
            this.label4.Tag = "";
            this.label4.Text = "";
            // 
            // pnlAutoSave
            // 
            this.pnlAutoSave.Controls.Add(this.label5);
            this.pnlAutoSave.Controls.Add(this.label6);
            this.pnlAutoSave.Controls.Add(this.pbAddAutoSave);
            this.pnlAutoSave.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlAutoSave.Name = "pnlAutoSave";
            this.pnlAutoSave.Size = new System.Drawing.Size(300, 62);
            this.pnlAutoSave.TabIndex = 14;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
            this.label5.Location = new System.Drawing.Point(6, 4);
            this.label5.Name = "label5";
            this.label5.Tag = "Save the workbook automatically";
            this.label5.Text = "Auto Save";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
            this.label6.Location = new System.Drawing.Point(146, 4);
            this.label6.Name = "label6";
            this.label6.Tag = "";
            this.label6.Text = "";
            // 
            // pbAddAutoSave
            // 
            this.pbAddAutoSave.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pbAddAutoSave.Image = global::iFile.Properties.Resources.auto_save;
            this.pbAddAutoSave.Location = new System.Drawing.Point(6, 24);
            this.pbAddAutoSave.Name = "pbAddAutoSave";
            this.pbAddAutoSave.Size = new System.Drawing.Size(32, 32);
            this.pbAddAutoSave.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pbAddAutoSave.TabStop = false;
            this.pbAddAutoSave.Tag = "Auto Save Workbook";
            this.pbAddAutoSave.Click += new System.EventHandler(this.pbAddAutoSave_Click);
            this.pbAddAutoSave.MouseEnter += new System.EventHandler(this.ToolMenu_MouseEnter);
            this.pbAddAutoSave.MouseLeave += new System.EventHandler(this.ToolMenu_MouseLeave);
            // 
            // panel9
            // 
            this.panel9.Controls.Add(this.label7);
            this.panel9.Controls.Add(this.pbHideSelectedRange);
            this.panel9.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel9.Name = "panel9";
            this.panel9.Size = new System.Drawing.Size(300, 62);
            this.panel9.TabIndex = 15;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
            this.label7.Location = new System.Drawing.Point(6, 4);
            this.label7.Name = "label7";
            this.label7.Tag = "Hide the selected untagged rows";
            this.label7.Text = "Hide Rows";
            // 
            // pbHideSelectedRange
            // 
            this.pbHideSelectedRange.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pbHideSelectedRange.Image = global::iFile.Properties.Resources.hide_row;
            this.pbHideSelectedRange.Location = new System.Drawing.Point(6, 24);
            this.pbHideSelectedRange.Name = "pbHideSelectedRange";
            this.pbHideSelectedRange.Size = new System.Drawing.Size(32, 32);
            this.pbHideSelectedRange.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pbHideSelectedRange.TabStop = false;
            this.pbHideSelectedRange.Tag = "Hide Selected Untagged Rows";
            this.pbHideSelectedRange.Click += new System.EventHandler(this.btnHideSelectedUntaggedRows_Click);
            this.pbHideSelectedRange.MouseEnter += new System.EventHandler(this.ToolMenu_MouseEnter);
            this.pbHideSelectedRange.MouseLeave += new System.EventHandler(this.ToolMenu_MouseLeave);
            // 
            // panel10
            // 
            this.panel10.Controls.Add(this.label8);
            this.panel10.Controls.Add(this.pbCalcParaDom);
            this.panel10.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel10.Name = "panel10";
            this.panel10.Size = new System.Drawing.Size(300, 62);
            this.panel10.TabIndex = 16;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
            this.label8.Location = new System.Drawing.Point(6, 4);
            this.label8.Name = "label8";
            this.label8.Tag = "Calculate the parent domain";
            this.label8.Text = "Parent Domain";
            // 
            // pbCalcParaDom
            // 
            this.pbCalcParaDom.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pbCalcParaDom.Image = global::iFile.Properties.Resources.Domain_Total;
            this.pbCalcParaDom.Location = new System.Drawing.Point(6, 24);
            this.pbCalcParaDom.Name = "pbCalcParaDom";
            this.pbCalcParaDom.Size = new System.Drawing.Size(32, 32);
            this.pbCalcParaDom.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pbCalcParaDom.TabStop = false;
            this.pbCalcParaDom.Tag = "Calculate Parent Domain";
            this.pbCalcParaDom.Click += new System.EventHandler(this.pbCalcParaDom_Click);
            this.pbCalcParaDom.MouseEnter += new System.EventHandler(this.ToolMenu_MouseEnter);
            this.pbCalcParaDom.MouseLeave += new System.EventHandler(this.ToolMenu_MouseLeave);
            // 
            // panel11
            // 
            this.panel11.Controls.Add(this.lblChangeLang);
            this.panel11.Controls.Add(this.pbChangeLang);
            this.panel11.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel11.Name = "panel11";
            this.panel11.Size = new System.Drawing.Size(300, 62);
            this.panel11.TabIndex = 17;
            // 
            // lblChangeLang
            // 
            this.lblChangeLang.AutoSize = true;
            this.lblChangeLang.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblChangeLang.Location = new System.Drawing.Point(6, 4);
            this.lblChangeLang.Name = "lblChangeLang";
            this.lblChangeLang.Tag = "Change the language of the labels";
            this.lblChangeLang.Text = "Change Language";
            // 
            // pbChangeLang
            // 
            this.pbChangeLang.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pbChangeLang.Image = global::iFile.Properties.Resources.change_language;
            this.pbChangeLang.Location = new System.Drawing.Point(6, 24);
            this.pbChangeLang.Name = "pbChangeLang";
            this.pbChangeLang.Size = new System.Drawing.Size(32, 32);
            this.pbChangeLang.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pbChangeLang.TabStop = false;
            this.pbChangeLang.Tag = "Change Language";
            this.pbChangeLang.Click += new System.EventHandler(this.pbChangeLang_Click);
            this.pbChangeLang.MouseEnter += new System.EventHandler(this.ToolMenu_MouseEnter);
            this.pbChangeLang.MouseLeave += new System.EventHandler(this.ToolMenu_MouseLeave);
            // 
            // panel12
            // 
            this.panel12.Controls.Add(this.label9);
            this.panel12.Controls.Add(this.pbxEditFiling);
            this.panel12.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel12.Name = "panel12";
            this.panel12.Size = new System.Drawing.Size(300, 62);
            this.panel12.TabIndex = 18;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
            this.label9.Location = new System.Drawing.Point(6, 4);
            this.label9.Name = "label9";
            this.label9.Tag = "Edit the filing information";
            this.label9.Text = "Edit Filing Information";
            // 
            // pbxEditFiling
            // 
            this.pbxEditFiling.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pbxEditFiling.Image = global::iFile.Properties.Resources.Edit_Filing;
            this.pbxEditFiling.Location = new System.Drawing.Point(6, 24);
            this.pbxEditFiling.Name = "pbxEditFiling";
            this.pbxEditFiling.Size = new System.Drawing.Size(32, 32);
            this.pbxEditFiling.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pbxEditFiling.TabStop = false;
            this.pbxEditFiling.Tag = "Edit Filing Information";
            this.pbxEditFiling.Click += new System.EventHandler(this.pbxEditFiling_Click);
            this.pbxEditFiling.MouseEnter += new System.EventHandler(this.ToolMenu_MouseEnter);
            this.pbxEditFiling.MouseLeave += new System.EventHandler(this.ToolMenu_MouseLeave);
            // 
            // panel13
            // 
            this.panel13.Controls.Add(this.label20);
            this.panel13.Controls.Add(this.pictureBox3);
            this.panel13.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel13.Name = "panel13";
            this.panel13.Size = new System.Drawing.Size(300, 62);
            this.panel13.TabIndex = 19;
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
            this.label20.Location = new System.Drawing.Point(6, 4);
            this.label20.Name = "label20";
            this.label20.Tag = "View the taxonomy";
            this.label20.Text = "Taxonomy";
            // 
            // pictureBox3
            // 
            this.pictureBox3.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBox3.Image = global::iFile.Properties.Resources.tax_search;
            this.pictureBox3.Location = new System.Drawing.Point(6, 24);
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Size = new System.Drawing.Size(32, 32);
            this.pictureBox3.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox3.TabStop = false;
            this.pictureBox3.Tag = "Taxonomy Viewer";
            this.pictureBox3.Click += new System.EventHandler(this.pictureBox3_Click);
            this.pictureBox3.MouseEnter += new System.EventHandler(this.ToolMenu_MouseEnter);
            this.pictureBox3.MouseLeave += new System.EventHandler(this.ToolMenu_MouseLeave);
            // 
            // panel14
            // 
            this.panel14.Controls.Add(this.label23);
            this.panel14.Controls.Add(this.label24);
            this.panel14.Controls.Add(this.btndeletcell);
            this.panel14.Controls.Add(this.pbFreezePane);
            this.panel14.Controls.Add(this.pbUnfreeze);
            this.panel14.Controls.Add(this.pbPrintTemplate);
            this.panel14.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel14.Name = "panel14";
            this.panel14.Size = new System.Drawing.Size(300, 62);
            this.panel14.TabIndex = 20;
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
            this.label23.Location = new System.Drawing.Point(6, 4);
            this.label23.Name = "label23";
            this.label23.Tag = "";
            this.label23.Text = "Delete Cell Value";
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
            this.label24.Location = new System.Drawing.Point(146, 4);
            this.label24.Name = "label24";
            this.label24.Tag = "Freeze or unfreeze the panes";
            this.label24.Text = "Freeze Panes";
            // 
            // btndeletcell
            // 
            this.btndeletcell.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btndeletcell.Image = global::iFile.Properties.Resources.delete;
            this.btndeletcell.Location = new System.Drawing.Point(6, 24);
            this.btndeletcell.Name = "btndeletcell";
            this.btndeletcell.Size = new System.Drawing.Size(32, 32);
            this.btndeletcell.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.btndeletcell.TabStop = false;
            this.btndeletcell.Tag = "Delete Cell Value";
            this.btndeletcell.Click += new System.EventHandler(this.btndeletcell_Click);
            this.btndeletcell.MouseEnter += new System.EventHandler(this.ToolMenu_MouseEnter);
            this.btndeletcell.MouseLeave += new System.EventHandler(this.ToolMenu_MouseLeave);
            // 
            // pbFreezePane
            // 
            this.pbFreezePane.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pbFreezePane.Image = global::iFile.Properties.Resources.Freeze_Panes;
            this.pbFreezePane.Location = new System.Drawing.Point(46, 24);
            this.pbFreezePane.Name = "pbFreezePane";
            this.pbFreezePane.Size = new System.Drawing.Size(32, 32);
            this.pbFreezePane.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pbFreezePane.TabStop = false;
            this.pbFreezePane.Tag = "Freeze Panes";
            this.pbFreezePane.Click += new System.EventHandler(this.btnFreezePanes_Click);
            this.pbFreezePane.MouseEnter += new System.EventHandler(this.ToolMenu_MouseEnter);
            this.pbFreezePane.MouseLeave += new System.EventHandler(this.ToolMenu_MouseLeave);
            // 
            // pbUnfreeze
            // 
            this.pbUnfreeze.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pbUnfreeze.Image = global::iFile.Properties.Resources.Unfreeze_Panes;
            this.pbUnfreeze.Location = new System.Drawing.Point(86, 24);
            this.pbUnfreeze.Name = "pbUnfreeze";
            this.pbUnfreeze.Size = new System.Drawing.Size(32, 32);
            this.pbUnfreeze.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pbUnfreeze.TabStop = false;
            this.pbUnfreeze.Tag = "Unfreeze Panes";
            this.pbUnfreeze.Click += new System.EventHandler(this.btnUnfreezePane_Click);
            this.pbUnfreeze.MouseEnter += new System.EventHandler(this.ToolMenu_MouseEnter);
            this.pbUnfreeze.MouseLeave += new System.EventHandler(this.ToolMenu_MouseLeave);
            // 
            // pbPrintTemplate
            // 
            this.pbPrintTemplate.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pbPrintTemplate.Image = global::iFile.Properties.Resources.print_temp1;
            this.pbPrintTemplate.Location = new System.Drawing.Point(126, 24);
            this.pbPrintTemplate.Name = "pbPrintTemplate";
            this.pbPrintTemplate.Size = new System.Drawing.Size(32, 32);
            this.pbPrintTemplate.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pbPrintTemplate.TabStop = false;
            this.pbPrintTemplate.Tag = "Print";
            this.pbPrintTemplate.Click += new System.EventHandler(this.pbPrintTemplate_Click);
            this.pbPrintTemplate.MouseEnter += new System.EventHandler(this.ToolMenu_MouseEnter);
            this.pbPrintTemplate.MouseLeave += new System.EventHandler(this.ToolMenu_MouseLeave);
            // 
            // pnlDomain
            // 
            this.pnlDomain.Controls.Add(this.label33);
            this.pnlDomain.Controls.Add(this.label34);
            this.pnlDomain.Controls.Add(this.btnDelCurrDom);
            this.pnlDomain.Controls.Add(this.btnSaveDomComb);
            this.pnlDomain.Controls.Add(this.btnTupleDelete);
            this.pnlDomain.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlDomain.Name = "pnlDomain";
            this.pnlDomain.Size = new System.Drawing.Size(300, 62);
            // 
            // label33
            // 
            this.label33.AutoSize = true;
            this.label33.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
            this.label33.Location = new System.Drawing.Point(6, 4);
            this.label33.Name = "label33";
            this.label33.Tag = "Delete the selected domain or save the domain combinations";
            this.label33.Text = "Domain";
            // 
            // label34
            // 
            this.label34.AutoSize = true;
            this.label34.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
            this.label34.Location = new System.Drawing.Point(146, 4);
            this.label34.Name = "label34";
            this.label34.Tag = "Delete the selected tuple";
            this.label34.Text = "Tuple";
            // 
            // btnDelCurrDom
            // 
            this.btnDelCurrDom.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnDelCurrDom.Image = global::iFile.Properties.Resources.delete_new;
            this.btnDelCurrDom.Location = new System.Drawing.Point(6, 24);
            this.btnDelCurrDom.Name = "btnDelCurrDom";
            this.btnDelCurrDom.Size = new System.Drawing.Size(32, 32);
            this.btnDelCurrDom.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.btnDelCurrDom.TabStop = false;
            this.btnDelCurrDom.Tag = "Delete Domain";
            this.btnDelCurrDom.Click += new System.EventHandler(this.btnDelCurrDom_Click);
            this.btnDelCurrDom.MouseEnter += new System.EventHandler(this.ToolMenu_MouseEnter);
            this.btnDelCurrDom.MouseLeave += new System.EventHandler(this.ToolMenu_MouseLeave);
            // 
            // btnSaveDomComb
            // 
            this.btnSaveDomComb.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnSaveDomComb.Image = global::iFile.Properties.Resources.save_domain;
            this.btnSaveDomComb.Location = new System.Drawing.Point(46, 24);
            this.btnSaveDomComb.Name = "btnSaveDomComb";
            this.btnSaveDomComb.Size = new System.Drawing.Size(32, 32);
            this.btnSaveDomComb.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.btnSaveDomComb.TabStop = false;
            this.btnSaveDomComb.Tag = "Save Domain Combination";
            this.btnSaveDomComb.Click += new System.EventHandler(this.btnSaveDomComb_Click);
            this.btnSaveDomComb.MouseEnter += new System.EventHandler(this.ToolMenu_MouseEnter);
            this.btnSaveDomComb.MouseLeave += new System.EventHandler(this.ToolMenu_MouseLeave);
            // 
            // btnTupleDelete
            // 
            this.btnTupleDelete.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnTupleDelete.Image = global::iFile.Properties.Resources.delete_new;
            this.btnTupleDelete.Location = new System.Drawing.Point(146, 24);
            this.btnTupleDelete.Name = "btnTupleDelete";
            this.btnTupleDelete.Size = new System.Drawing.Size(32, 32);
            this.btnTupleDelete.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.btnTupleDelete.TabStop = false;
            this.btnTupleDelete.Tag = "Delete Tuple";
            this.btnTupleDelete.Click += new System.EventHandler(this.btnTupleDelete_Click);
            this.btnTupleDelete.MouseEnter += new System.EventHandler(this.ToolMenu_MouseEnter);
            this.btnTupleDelete.MouseLeave += new System.EventHandler(this.ToolMenu_MouseLeave);
            // 
            // pnlTxVw
            // 
            this.pnlTxVw.Controls.Add(this.label21);
            this.pnlTxVw.Controls.Add(this.label10);
            this.pnlTxVw.Controls.Add(this.label25);
            this.pnlTxVw.Controls.Add(this.pbImportXbrlDocument);
            this.pnlTxVw.Controls.Add(this.pictureBox1);
            this.pnlTxVw.Controls.Add(this.pbxReturnInfo);
            this.pnlTxVw.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTxVw.Name = "pnlTxVw";
            this.pnlTxVw.Size = new System.Drawing.Size(300, 62);
            this.pnlTxVw.TabIndex = 21;
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
            this.label21.Location = new System.Drawing.Point(6, 4);
            this.label21.Name = "label21";
            this.label21.Tag = "Import an XBRL document or prior year data";
            this.label21.Text = "Import";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
            this.label10.Location = new System.Drawing.Point(146, 4);
            this.label10.Name = "label10";
            this.label10.Tag = "";
            this.label10.Text = "";
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
            this.label25.Location = new System.Drawing.Point(286, 4);
            this.label25.Name = "label25";
            this.label25.Tag = "Return instructions";
            this.label25.Text = "Return Information";
            // 
            // pbImportXbrlDocument
            // 
            this.pbImportXbrlDocument.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pbImportXbrlDocument.Image = global::iFile.Properties.Resources.import___prior;
            this.pbImportXbrlDocument.Location = new System.Drawing.Point(6, 24);
            this.pbImportXbrlDocument.Name = "pbImportXbrlDocument";
            this.pbImportXbrlDocument.Size = new System.Drawing.Size(32, 32);
            this.pbImportXbrlDocument.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pbImportXbrlDocument.TabStop = false;
            this.pbImportXbrlDocument.Tag = "Import Prior Year Data";
            this.pbImportXbrlDocument.Click += new System.EventHandler(this.pbImportPriorYearData_Click);
            this.pbImportXbrlDocument.MouseEnter += new System.EventHandler(this.ToolMenu_MouseEnter);
            this.pbImportXbrlDocument.MouseLeave += new System.EventHandler(this.ToolMenu_MouseLeave);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBox1.Image = global::iFile.Properties.Resources.imp_xbrl_doc;
            this.pictureBox1.Location = new System.Drawing.Point(46, 24);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(32, 32);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Tag = "Import XBRL Document";
            this.pictureBox1.Click += new System.EventHandler(this.pictureBox1_Click);
            this.pictureBox1.MouseEnter += new System.EventHandler(this.ToolMenu_MouseEnter);
            this.pictureBox1.MouseLeave += new System.EventHandler(this.ToolMenu_MouseLeave);
            // 
            // pbxReturnInfo
            // 
            this.pbxReturnInfo.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pbxReturnInfo.Image = global::iFile.Properties.Resources.return_info;
            this.pbxReturnInfo.Location = new System.Drawing.Point(86, 24);
            this.pbxReturnInfo.Name = "pbxReturnInfo";
            this.pbxReturnInfo.Size = new System.Drawing.Size(32, 32);
            this.pbxReturnInfo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pbxReturnInfo.TabStop = false;
            this.pbxReturnInfo.Tag = "Return Information";
            this.pbxReturnInfo.Click += new System.EventHandler(this.pbxReturnInfo_Click);
            this.pbxReturnInfo.MouseEnter += new System.EventHandler(this.ToolMenu_MouseEnter);
            this.pbxReturnInfo.MouseLeave += new System.EventHandler(this.ToolMenu_MouseLeave);
            // 
            // panel15
            // 
            this.panel15.Controls.Add(this.label26);
            this.panel15.Controls.Add(this.pbxUpdate);
            this.panel15.Controls.Add(this.pbxProxSet);
            this.panel15.Controls.Add(this.pbxTstConn);
            this.panel15.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel15.Name = "panel15";
            this.panel15.Size = new System.Drawing.Size(300, 62);
            this.panel15.TabIndex = 22;
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
            this.label26.Location = new System.Drawing.Point(6, 4);
            this.label26.Name = "label26";
            this.label26.Tag = "Check for updates or set the proxy";
            this.label26.Text = "Updates";
            // 
            // pbxUpdate
            // 
            this.pbxUpdate.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pbxUpdate.Image = global::iFile.Properties.Resources.app_update;
            this.pbxUpdate.Location = new System.Drawing.Point(6, 24);
            this.pbxUpdate.Name = "pbxUpdate";
            this.pbxUpdate.Size = new System.Drawing.Size(32, 32);
            this.pbxUpdate.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pbxUpdate.TabStop = false;
            this.pbxUpdate.Tag = "Check for Updates";
            this.pbxUpdate.Click += new System.EventHandler(this.pbxUpdate_Click);
            this.pbxUpdate.MouseEnter += new System.EventHandler(this.ToolMenu_MouseEnter);
            this.pbxUpdate.MouseLeave += new System.EventHandler(this.ToolMenu_MouseLeave);
            // 
            // pbxProxSet
            // 
            this.pbxProxSet.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pbxProxSet.Image = global::iFile.Properties.Resources.ws_proxy;
            this.pbxProxSet.Location = new System.Drawing.Point(46, 24);
            this.pbxProxSet.Name = "pbxProxSet";
            this.pbxProxSet.Size = new System.Drawing.Size(32, 32);
            this.pbxProxSet.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pbxProxSet.TabStop = false;
            this.pbxProxSet.Tag = "Proxy Settings";
            this.pbxProxSet.Click += new System.EventHandler(this.pbxProxSet_Click);
            this.pbxProxSet.MouseEnter += new System.EventHandler(this.ToolMenu_MouseEnter);
            this.pbxProxSet.MouseLeave += new System.EventHandler(this.ToolMenu_MouseLeave);
            // 
            // pbxTstConn
            // 
            this.pbxTstConn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pbxTstConn.Image = global::iFile.Properties.Resources.ws_updates;
            this.pbxTstConn.Location = new System.Drawing.Point(86, 24);
            this.pbxTstConn.Name = "pbxTstConn";
            this.pbxTstConn.Size = new System.Drawing.Size(32, 32);
            this.pbxTstConn.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pbxTstConn.TabStop = false;
            this.pbxTstConn.Tag = "Test Connection";
            this.pbxTstConn.Click += new System.EventHandler(this.pbxTstConn_Click);
            this.pbxTstConn.MouseEnter += new System.EventHandler(this.ToolMenu_MouseEnter);
            this.pbxTstConn.MouseLeave += new System.EventHandler(this.ToolMenu_MouseLeave);
            // 
            // panel16
            // 
            this.panel16.Controls.Add(this.label27);
            this.panel16.Controls.Add(this.pictureBox2);
            this.panel16.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel16.Name = "panel16";
            this.panel16.Size = new System.Drawing.Size(300, 62);
            this.panel16.TabIndex = 23;
            // 
            // label27
            // 
            this.label27.AutoSize = true;
            this.label27.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
            this.label27.Location = new System.Drawing.Point(6, 4);
            this.label27.Name = "label27";
            this.label27.Tag = "Fill the row from the web service";
            this.label27.Text = "Web Service";
            // 
            // pictureBox2
            // 
            this.pictureBox2.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBox2.Image = global::iFile.Properties.Resources.ws_PrePopulation;
            this.pictureBox2.Location = new System.Drawing.Point(6, 24);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(32, 32);
            this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox2.TabStop = false;
            this.pictureBox2.Tag = "Web Service Data";
            this.pictureBox2.Click += new System.EventHandler(this.pictureBox2_Click);
            this.pictureBox2.MouseEnter += new System.EventHandler(this.ToolMenu_MouseEnter);
            this.pictureBox2.MouseLeave += new System.EventHandler(this.ToolMenu_MouseLeave);
            // 
            // panel17
            // 
            this.panel17.Controls.Add(this.label28);
            this.panel17.Controls.Add(this.pictureBox5);
            this.panel17.Controls.Add(this.pictureBox4);
            this.panel17.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel17.Name = "panel17";
            this.panel17.Size = new System.Drawing.Size(300, 62);
            this.panel17.TabIndex = 24;
            // 
            // label28
            // 
            this.label28.AutoSize = true;
            this.label28.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
            this.label28.Location = new System.Drawing.Point(6, 4);
            this.label28.Name = "label28";
            this.label28.Tag = "Add or delete a typed domain";
            this.label28.Text = "Typed Domain";
            // 
            // pictureBox5
            // 
            this.pictureBox5.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBox5.Image = global::iFile.Properties.Resources.add_new;
            this.pictureBox5.Location = new System.Drawing.Point(6, 24);
            this.pictureBox5.Name = "pictureBox5";
            this.pictureBox5.Size = new System.Drawing.Size(32, 32);
            this.pictureBox5.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox5.TabStop = false;
            this.pictureBox5.Tag = "Add Typed Domain";
            this.pictureBox5.Click += new System.EventHandler(this.pictureBox5_Click);
            this.pictureBox5.MouseEnter += new System.EventHandler(this.ToolMenu_MouseEnter);
            this.pictureBox5.MouseLeave += new System.EventHandler(this.ToolMenu_MouseLeave);
            // 
            // pictureBox4
            // 
            this.pictureBox4.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBox4.Image = global::iFile.Properties.Resources.delete_new;
            this.pictureBox4.Location = new System.Drawing.Point(46, 24);
            this.pictureBox4.Name = "pictureBox4";
            this.pictureBox4.Size = new System.Drawing.Size(32, 32);
            this.pictureBox4.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox4.TabStop = false;
            this.pictureBox4.Tag = "Delete Typed Domain";
            this.pictureBox4.Click += new System.EventHandler(this.pictureBox4_Click);
            this.pictureBox4.MouseEnter += new System.EventHandler(this.ToolMenu_MouseEnter);
            this.pictureBox4.MouseLeave += new System.EventHandler(this.ToolMenu_MouseLeave);
            // 
            // panel18
            // 
            this.panel18.Controls.Add(this.label29);
            this.panel18.Controls.Add(this.pictureBoxannexture);
            this.panel18.Controls.Add(this.pictureBoxdeleteann);
            this.panel18.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel18.Name = "panel18";
            this.panel18.Size = new System.Drawing.Size(300, 62);
            this.panel18.TabIndex = 25;
            this.panel18.Paint += new System.Windows.Forms.PaintEventHandler(this.panel18_Paint);
            // 
            // label29
            // 
            this.label29.AutoSize = true;
            this.label29.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
            this.label29.Location = new System.Drawing.Point(6, 4);
            this.label29.Name = "label29";
            this.label29.Tag = "Add or delete annexure rows";
            this.label29.Text = "Annexure Rows";
            this.label29.Click += new System.EventHandler(this.label29_Click);
            // 
            // pictureBoxannexture
            // 
            this.pictureBoxannexture.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBoxannexture.Image = global::iFile.Properties.Resources.add_new;
            this.pictureBoxannexture.Location = new System.Drawing.Point(6, 24);
            this.pictureBoxannexture.Name = "pictureBoxannexture";
            this.pictureBoxannexture.Size = new System.Drawing.Size(32, 32);
            this.pictureBoxannexture.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBoxannexture.TabStop = false;
            this.pictureBoxannexture.Tag = "Add Annexure Rows";
            this.pictureBoxannexture.Click += new System.EventHandler(this.pictureBoxannexture_Click);
            this.pictureBoxannexture.MouseEnter += new System.EventHandler(this.ToolMenu_MouseEnter);
            this.pictureBoxannexture.MouseLeave += new System.EventHandler(this.ToolMenu_MouseLeave);
            // 
            // pictureBoxdeleteann
            // 
            this.pictureBoxdeleteann.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBoxdeleteann.Image = global::iFile.Properties.Resources.delete_new;
            this.pictureBoxdeleteann.Location = new System.Drawing.Point(46, 24);
            this.pictureBoxdeleteann.Name = "pictureBoxdeleteann";
            this.pictureBoxdeleteann.Size = new System.Drawing.Size(32, 32);
            this.pictureBoxdeleteann.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBoxdeleteann.TabStop = false;
            this.pictureBoxdeleteann.Tag = "Delete Annexure Rows";
            this.pictureBoxdeleteann.Click += new System.EventHandler(this.pictureBoxdeleteann_Click);
            this.pictureBoxdeleteann.MouseEnter += new System.EventHandler(this.ToolMenu_MouseEnter);
            this.pictureBoxdeleteann.MouseLeave += new System.EventHandler(this.ToolMenu_MouseLeave);
            // 
            // panel19
            // 
            this.panel19.Controls.Add(this.label30);
            this.panel19.Controls.Add(this.label31);
            this.panel19.Controls.Add(this.pictureBoxAnex9);
            this.panel19.Controls.Add(this.pictureBox7);
            this.panel19.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel19.Name = "panel19";
            this.panel19.Size = new System.Drawing.Size(300, 62);
            this.panel19.TabIndex = 26;
            // 
            // label30
            // 
            this.label30.AutoSize = true;
            this.label30.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
            this.label30.Location = new System.Drawing.Point(6, 4);
            this.label30.Name = "label30";
            this.label30.Tag = "Import annexure rows from a CSV file";
            this.label30.Text = "Import CSV";
            // 
            // label31
            // 
            this.label31.AutoSize = true;
            this.label31.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
            this.label31.Location = new System.Drawing.Point(146, 4);
            this.label31.Name = "label31";
            this.label31.Tag = "Validate the sheet";
            this.label31.Text = "Validation";
            // 
            // pictureBoxAnex9
            // 
            this.pictureBoxAnex9.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBoxAnex9.Image = global::iFile.Properties.Resources.import;
            this.pictureBoxAnex9.Location = new System.Drawing.Point(6, 24);
            this.pictureBoxAnex9.Name = "pictureBoxAnex9";
            this.pictureBoxAnex9.Size = new System.Drawing.Size(32, 32);
            this.pictureBoxAnex9.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBoxAnex9.TabStop = false;
            this.pictureBoxAnex9.Tag = "Import CSV";
            this.pictureBoxAnex9.Click += new System.EventHandler(this.pictureBoxAnex9_Click);
            this.pictureBoxAnex9.MouseEnter += new System.EventHandler(this.ToolMenu_MouseEnter);
            this.pictureBoxAnex9.MouseLeave += new System.EventHandler(this.ToolMenu_MouseLeave);
            // 
            // pictureBox7
            // 
            this.pictureBox7.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBox7.Image = global::iFile.Properties.Resources.validate;
            this.pictureBox7.Location = new System.Drawing.Point(46, 24);
            this.pictureBox7.Name = "pictureBox7";
            this.pictureBox7.Size = new System.Drawing.Size(32, 32);
            this.pictureBox7.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox7.TabStop = false;
            this.pictureBox7.Tag = "Validate Sheet";
            this.pictureBox7.Visible = false;
            this.pictureBox7.Click += new System.EventHandler(this.pictureBox7_Click);
            this.pictureBox7.MouseEnter += new System.EventHandler(this.ToolMenu_MouseEnter);
            this.pictureBox7.MouseLeave += new System.EventHandler(this.ToolMenu_MouseLeave);
            // 
            // panel20
            // 
            this.panel20.Controls.Add(this.label32);
            this.panel20.Controls.Add(this.FetchMaster_Btnbox);
            this.panel20.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel20.Name = "panel20";
            this.panel20.Size = new System.Drawing.Size(300, 62);
            this.panel20.TabIndex = 27;
            // 
            // label32
            // 
            this.label32.AutoSize = true;
            this.label32.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
            this.label32.Location = new System.Drawing.Point(6, 4);
            this.label32.Name = "label32";
            this.label32.Tag = "Fetch the master data";
            this.label32.Text = "Fetch Master Data";
            // 
            // FetchMaster_Btnbox
            // 
            this.FetchMaster_Btnbox.Cursor = System.Windows.Forms.Cursors.Hand;
            this.FetchMaster_Btnbox.Image = global::iFile.Properties.Resources.ws_Refresh;
            this.FetchMaster_Btnbox.Location = new System.Drawing.Point(6, 24);
            this.FetchMaster_Btnbox.Name = "FetchMaster_Btnbox";
            this.FetchMaster_Btnbox.Size = new System.Drawing.Size(32, 32);
            this.FetchMaster_Btnbox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.FetchMaster_Btnbox.TabStop = false;
            this.FetchMaster_Btnbox.Tag = "Fetch Master Data";
            this.FetchMaster_Btnbox.Click += new System.EventHandler(this.FetchMaster_Btnbox_Click);
            this.FetchMaster_Btnbox.MouseEnter += new System.EventHandler(this.ToolMenu_MouseEnter);
            this.FetchMaster_Btnbox.MouseLeave += new System.EventHandler(this.ToolMenu_MouseLeave);
            // 
            // lblTitle
            // 
            this.lblTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblTitle.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold);
            this.lblTitle.ForeColor = System.Drawing.Color.White;
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(300, 28);
            this.lblTitle.Text = "Tool Box";
            this.lblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Toolbox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.panel20);
            this.Controls.Add(this.panel19);
            this.Controls.Add(this.panel18);
            this.Controls.Add(this.panel17);
            this.Controls.Add(this.panel16);
            this.Controls.Add(this.panel15);
            this.Controls.Add(this.pnlTxVw);
            this.Controls.Add(this.panel14);
            this.Controls.Add(this.panel13);
            this.Controls.Add(this.panel12);
            this.Controls.Add(this.panel11);
            this.Controls.Add(this.panel10);
            this.Controls.Add(this.panel9);
            this.Controls.Add(this.pnlAutoSave);
            this.Controls.Add(this.panel8);
            this.Controls.Add(this.panel7);
            this.Controls.Add(this.panel5);
            this.Controls.Add(this.pnlDecimal);
            this.Controls.Add(this.panel6);
            this.Controls.Add(this.pnlRestatedOption);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel4);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.pnlReorder);
            this.Controls.Add(this.pnlDomain);
            this.Controls.Add(this.pnlCustomDate);
            this.Controls.Add(this.pnlCompanyOption);
            this.Controls.Add(this.pnlEditRepository);
            this.Controls.Add(this.lblTitle);
            this.Name = "Toolbox";
            this.Size = new System.Drawing.Size(300, 900);
            this.Load += new System.EventHandler(this.Toolbox_Load);
            this.MouseLeave += new System.EventHandler(this.Toolbox_MouseLeave);
            ((System.ComponentModel.ISupportInitialize)(this.btnEditRuleRepository)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbImportRuleRepository)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbExportRuleRepository)).EndInit();
            this.pnlEditRepository.ResumeLayout(false);
            this.pnlEditRepository.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnAddConsolidate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnDeleteConsolidated)).EndInit();
            this.pnlCompanyOption.ResumeLayout(false);
            this.pnlCompanyOption.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnDateAdd)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnDateEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnDateDelete)).EndInit();
            this.pnlCustomDate.ResumeLayout(false);
            this.pnlCustomDate.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnMoveup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnMovedown)).EndInit();
            this.pnlReorder.ResumeLayout(false);
            this.pnlReorder.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnRtx)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnClrRtx)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbxTxbPrv)).EndInit();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnFn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbDeleteSelectedFootnote)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbxFnPrv)).EndInit();
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnShowSerPlc)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnHideSerPlc)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnShowUsrLbl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnHideUsrLbl)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnSet)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnClear)).EndInit();
            this.pnlRestatedOption.ResumeLayout(false);
            this.pnlRestatedOption.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbShowUntagRow)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbHideUntagRow)).EndInit();
            this.panel6.ResumeLayout(false);
            this.panel6.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbIncDecimal)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbDecDecimal)).EndInit();
            this.pnlDecimal.ResumeLayout(false);
            this.pnlDecimal.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbClearTemplateData)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbViewTemplates)).EndInit();
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbSaveAgmCopy)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbGenerateXbrlDocument)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbTaxonomySearch)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnXbrlDetails)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbReviewCopy)).EndInit();
            this.panel7.ResumeLayout(false);
            this.panel7.PerformLayout();
            this.panel8.ResumeLayout(false);
            this.panel8.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbAddAutoSave)).EndInit();
            this.pnlAutoSave.ResumeLayout(false);
            this.pnlAutoSave.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbHideSelectedRange)).EndInit();
            this.panel9.ResumeLayout(false);
            this.panel9.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbCalcParaDom)).EndInit();
            this.panel10.ResumeLayout(false);
            this.panel10.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbChangeLang)).EndInit();
            this.panel11.ResumeLayout(false);
            this.panel11.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbxEditFiling)).EndInit();
            this.panel12.ResumeLayout(false);
            this.panel12.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            this.panel13.ResumeLayout(false);
            this.panel13.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btndeletcell)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbFreezePane)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbUnfreeze)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbDeleteSelected)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbPrintTemplate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnDelCurrDom)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnSaveDomComb)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnTupleDelete)).EndInit();
            this.pnlDomain.ResumeLayout(false);
            this.pnlDomain.PerformLayout();
            this.panel14.ResumeLayout(false);
            this.panel14.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbImportXbrlDocument)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbxReturnInfo)).EndInit();
            this.pnlTxVw.ResumeLayout(false);
            this.pnlTxVw.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbxUpdate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbxProxSet)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbxTstConn)).EndInit();
            this.panel15.ResumeLayout(false);
            this.panel15.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            this.panel16.ResumeLayout(false);
            this.panel16.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).EndInit();
            this.panel17.ResumeLayout(false);
            this.panel17.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxannexture)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxdeleteann)).EndInit();
            this.panel18.ResumeLayout(false);
            this.panel18.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxAnex9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox7)).EndInit();
            this.panel19.ResumeLayout(false);
            this.panel19.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.FetchMaster_Btnbox)).EndInit();
            this.panel20.ResumeLayout(false);
            this.panel20.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.PictureBox btnXbrlDetails;
    }
}
