namespace iFile.Package
{
    partial class RightClickPopup
    {
        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RightClickPopup));
            this.xpPanel1 = new UIComponents.XPPanel(75);
            this.panel6 = new System.Windows.Forms.Panel();
            this.PxbEditSt = new System.Windows.Forms.PictureBox();
            this.pxbDelSht = new System.Windows.Forms.PictureBox();
            this.pxbAddSht = new System.Windows.Forms.PictureBox();
            this.label6 = new System.Windows.Forms.Label();
            this.xpPanel2 = new UIComponents.XPPanel(75);
            this.panel1 = new System.Windows.Forms.Panel();
            this.pxbEditLyt = new System.Windows.Forms.PictureBox();
            this.pxbDelLyt = new System.Windows.Forms.PictureBox();
            this.pxbAddLyt = new System.Windows.Forms.PictureBox();
            this.label1 = new System.Windows.Forms.Label();
            this.xpPanel3 = new UIComponents.XPPanel(395);
            this.panel12 = new System.Windows.Forms.Panel();
            this.pxbMovPlc = new System.Windows.Forms.PictureBox();
            this.label12 = new System.Windows.Forms.Label();
            this.panel10 = new System.Windows.Forms.Panel();
            this.pxbDelSelectedPlc = new System.Windows.Forms.PictureBox();
            this.label10 = new System.Windows.Forms.Label();
            this.panel9 = new System.Windows.Forms.Panel();
            this.pxbSerialAdd = new System.Windows.Forms.PictureBox();
            this.label9 = new System.Windows.Forms.Label();
            this.panel8 = new System.Windows.Forms.Panel();
            this.pbxEditTypedDimen = new System.Windows.Forms.PictureBox();
            this.pxbTypedDomAdd = new System.Windows.Forms.PictureBox();
            this.label8 = new System.Windows.Forms.Label();
            this.panel7 = new System.Windows.Forms.Panel();
            this.pxbEdtDynDom = new System.Windows.Forms.PictureBox();
            this.pxbDynDomAdd = new System.Windows.Forms.PictureBox();
            this.label7 = new System.Windows.Forms.Label();
            this.panel5 = new System.Windows.Forms.Panel();
            this.pxbCustLft = new System.Windows.Forms.PictureBox();
            this.pxbCustTop = new System.Windows.Forms.PictureBox();
            this.label5 = new System.Windows.Forms.Label();
            this.panel4 = new System.Windows.Forms.Panel();
            this.pxbDateLft = new System.Windows.Forms.PictureBox();
            this.pxbDateTop = new System.Windows.Forms.PictureBox();
            this.label4 = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.pxbUntLft = new System.Windows.Forms.PictureBox();
            this.pxbUntTop = new System.Windows.Forms.PictureBox();
            this.label3 = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.pxbScaleLft = new System.Windows.Forms.PictureBox();
            this.pxbScaleTop = new System.Windows.Forms.PictureBox();
            this.label2 = new System.Windows.Forms.Label();
            this.xpPanel4 = new UIComponents.XPPanel(158);
            this.panel14 = new System.Windows.Forms.Panel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.label14 = new System.Windows.Forms.Label();
            this.panel13 = new System.Windows.Forms.Panel();
            this.pxbGetTableXml = new System.Windows.Forms.PictureBox();
            this.label13 = new System.Windows.Forms.Label();
            this.panel11 = new System.Windows.Forms.Panel();
            this.pxbFmtSht = new System.Windows.Forms.PictureBox();
            this.label11 = new System.Windows.Forms.Label();
            this.xpPanel5 = new UIComponents.XPPanel(117);
            this.panel16 = new System.Windows.Forms.Panel();
            this.pxbXbrlDet = new System.Windows.Forms.PictureBox();
            this.label16 = new System.Windows.Forms.Label();
            this.panel15 = new System.Windows.Forms.Panel();
            this.pxbTxmViewer = new System.Windows.Forms.PictureBox();
            this.label15 = new System.Windows.Forms.Label();
            this.xpPanel6 = new UIComponents.XPPanel(240);
            this.panel21 = new System.Windows.Forms.Panel();
            this.pxbSetUnt = new System.Windows.Forms.PictureBox();
            this.label21 = new System.Windows.Forms.Label();
            this.panel20 = new System.Windows.Forms.Panel();
            this.pxbSetScale = new System.Windows.Forms.PictureBox();
            this.label20 = new System.Windows.Forms.Label();
            this.panel19 = new System.Windows.Forms.Panel();
            this.pxbSetDate = new System.Windows.Forms.PictureBox();
            this.label19 = new System.Windows.Forms.Label();
            this.panel18 = new System.Windows.Forms.Panel();
            this.pxbDimEle = new System.Windows.Forms.PictureBox();
            this.label18 = new System.Windows.Forms.Label();
            this.pxbPriTag = new System.Windows.Forms.Panel();
            this.pxbPriEle = new System.Windows.Forms.PictureBox();
            this.label17 = new System.Windows.Forms.Label();
            this.panel23 = new System.Windows.Forms.Panel();
            this.pxbGenIns = new System.Windows.Forms.PictureBox();
            this.label24 = new System.Windows.Forms.Label();
            this.panel25 = new System.Windows.Forms.Panel();
            this.pxbChgFilDet = new System.Windows.Forms.PictureBox();
            this.label26 = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.pxbDeleteRow = new System.Windows.Forms.PictureBox();
            this.pxbAddRow = new System.Windows.Forms.PictureBox();
            this.pxbDelTextblock = new System.Windows.Forms.PictureBox();
            this.pxbAddTextblock = new System.Windows.Forms.PictureBox();
            this.pxbDelDate = new System.Windows.Forms.PictureBox();
            this.pxbDeleteFootnote = new System.Windows.Forms.PictureBox();
            this.pxbAddFootnote = new System.Windows.Forms.PictureBox();
            this.pbxDeletetable = new System.Windows.Forms.PictureBox();
            this.pbxCopyTable = new System.Windows.Forms.PictureBox();
            this.pxbEditTblHeader = new System.Windows.Forms.PictureBox();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.PanelPackage = new System.Windows.Forms.Panel();
            this.panel28 = new System.Windows.Forms.Panel();
            this.lbl_chkconnection = new System.Windows.Forms.Label();
            this.panel27 = new System.Windows.Forms.Panel();
            this.label_Paste = new System.Windows.Forms.Label();
            this.panel26 = new System.Windows.Forms.Panel();
            this.label30 = new System.Windows.Forms.Label();
            this.panel24 = new System.Windows.Forms.Panel();
            this.label29 = new System.Windows.Forms.Label();
            this.pnlFootnote = new System.Windows.Forms.Panel();
            this.label27 = new System.Windows.Forms.Label();
            this.pnlDeleteVal = new System.Windows.Forms.Panel();
            this.label25 = new System.Windows.Forms.Label();
            this.panel17 = new System.Windows.Forms.Panel();
            this.label28 = new System.Windows.Forms.Label();
            this.pnlAddDeleteRow = new System.Windows.Forms.Panel();
            this.label22 = new System.Windows.Forms.Label();
            this.panel22 = new System.Windows.Forms.Panel();
            this.label23 = new System.Windows.Forms.Label();

            this.xpPanel1.SuspendLayout();
            this.panel6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PxbEditSt)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pxbDelSht)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pxbAddSht)).BeginInit();
            this.xpPanel2.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pxbEditLyt)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pxbDelLyt)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pxbAddLyt)).BeginInit();
            this.xpPanel3.SuspendLayout();
            this.panel12.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pxbMovPlc)).BeginInit();
            this.panel10.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pxbDelSelectedPlc)).BeginInit();
            this.panel9.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pxbSerialAdd)).BeginInit();
            this.panel8.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbxEditTypedDimen)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pxbTypedDomAdd)).BeginInit();
            this.panel7.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pxbEdtDynDom)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pxbDynDomAdd)).BeginInit();
            this.panel5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pxbCustLft)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pxbCustTop)).BeginInit();
            this.panel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pxbDateLft)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pxbDateTop)).BeginInit();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pxbUntLft)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pxbUntTop)).BeginInit();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pxbScaleLft)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pxbScaleTop)).BeginInit();
            this.xpPanel4.SuspendLayout();
            this.panel14.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.panel13.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pxbGetTableXml)).BeginInit();
            this.panel11.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pxbFmtSht)).BeginInit();
            this.xpPanel5.SuspendLayout();
            this.panel16.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pxbXbrlDet)).BeginInit();
            this.panel15.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pxbTxmViewer)).BeginInit();
            this.xpPanel6.SuspendLayout();
            this.panel21.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pxbSetUnt)).BeginInit();
            this.panel20.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pxbSetScale)).BeginInit();
            this.panel19.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pxbSetDate)).BeginInit();
            this.panel18.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pxbDimEle)).BeginInit();
            this.pxbPriTag.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pxbPriEle)).BeginInit();
            this.panel23.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pxbGenIns)).BeginInit();
            this.panel25.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pxbChgFilDet)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pxbDeleteRow)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pxbAddRow)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pxbDelTextblock)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pxbAddTextblock)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pxbDelDate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pxbDeleteFootnote)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pxbAddFootnote)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbxDeletetable)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbxCopyTable)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pxbEditTblHeader)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            this.PanelPackage.SuspendLayout();
            this.panel28.SuspendLayout();
            this.panel27.SuspendLayout();
            this.panel26.SuspendLayout();
            this.panel24.SuspendLayout();
            this.pnlFootnote.SuspendLayout();
            this.pnlDeleteVal.SuspendLayout();
            this.panel17.SuspendLayout();
            this.pnlAddDeleteRow.SuspendLayout();
            this.panel22.SuspendLayout();
            this.SuspendLayout();
            // 
            // xpPanel1
            // 
            this.xpPanel1.BackColor = System.Drawing.Color.Transparent;
            this.xpPanel1.Caption = "Sheet Options";
            this.xpPanel1.CaptionCornerType = UIComponents.CornerType.TopLeftAndRight;
            this.xpPanel1.CaptionGradient.End = System.Drawing.Color.Lavender;
            this.xpPanel1.CaptionGradient.Start = System.Drawing.Color.LightSteelBlue;
            this.xpPanel1.CaptionGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Horizontal;
            this.xpPanel1.CaptionUnderline = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.xpPanel1.Controls.Add(this.panel6);
            resources.ApplyResources(this.xpPanel1, "xpPanel1");
            this.xpPanel1.ForeColor = System.Drawing.SystemColors.WindowText;
            this.xpPanel1.HorzAlignment = System.Drawing.StringAlignment.Near;
            this.xpPanel1.ImageItems.ImageSet = null;
            this.xpPanel1.Name = "xpPanel1";
            this.xpPanel1.OutlineColor = System.Drawing.Color.PowderBlue;
            this.xpPanel1.PanelGradient.End = System.Drawing.SystemColors.Window;
            this.xpPanel1.PanelGradient.Start = System.Drawing.SystemColors.Window;
            this.xpPanel1.PanelGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Horizontal;
            this.xpPanel1.TextColors.Foreground = System.Drawing.Color.Black;
            this.xpPanel1.TextHighlightColors.Foreground = System.Drawing.Color.Gray;
            this.xpPanel1.VertAlignment = System.Drawing.StringAlignment.Center;
            this.xpPanel1.XPPanelStyle = UIComponents.XPPanelStyle.Default;
            this.xpPanel1.Expanded += new System.EventHandler(this.xpPanel1_Expanded);
            // 
            // panel6
            // 
            resources.ApplyResources(this.panel6, "panel6");
            this.panel6.Controls.Add(this.PxbEditSt);
            this.panel6.Controls.Add(this.pxbDelSht);
            this.panel6.Controls.Add(this.pxbAddSht);
            this.panel6.Controls.Add(this.label6);
            this.panel6.Name = "panel6";
            // 
            // PxbEditSt
            // 
            resources.ApplyResources(this.PxbEditSt, "PxbEditSt");
            this.PxbEditSt.BackColor = System.Drawing.Color.Transparent;
            this.PxbEditSt.Name = "PxbEditSt";
            this.PxbEditSt.TabStop = false;
            this.PxbEditSt.Tag = "";
            this.toolTip1.SetToolTip(this.PxbEditSt, resources.GetString("PxbEditSt.ToolTip"));
            this.PxbEditSt.Click += new System.EventHandler(this.PxbEditSt_Click);
            // 
            // pxbDelSht
            // 
            resources.ApplyResources(this.pxbDelSht, "pxbDelSht");
            this.pxbDelSht.BackColor = System.Drawing.Color.Transparent;
            this.pxbDelSht.Name = "pxbDelSht";
            this.pxbDelSht.TabStop = false;
            this.pxbDelSht.Tag = "";
            this.toolTip1.SetToolTip(this.pxbDelSht, resources.GetString("pxbDelSht.ToolTip"));
            this.pxbDelSht.Click += new System.EventHandler(this.pxbDelSht_Click);
            // 
            // pxbAddSht
            // 
            resources.ApplyResources(this.pxbAddSht, "pxbAddSht");
            this.pxbAddSht.BackColor = System.Drawing.Color.Transparent;
            this.pxbAddSht.Name = "pxbAddSht";
            this.pxbAddSht.TabStop = false;
            this.pxbAddSht.Tag = "";
            this.toolTip1.SetToolTip(this.pxbAddSht, resources.GetString("pxbAddSht.ToolTip"));
            this.pxbAddSht.Click += new System.EventHandler(this.pxbAddSht_Click);
            // 
            // label6
            // 
            this.label6.BackColor = System.Drawing.Color.White;
            this.label6.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.label6, "label6");
            this.label6.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(70)))), ((int)(((byte)(144)))), ((int)(((byte)(199)))));
            this.label6.Name = "label6";
            // 
            // xpPanel2
            // 
            this.xpPanel2.BackColor = System.Drawing.Color.Transparent;
            this.xpPanel2.Caption = "Layout Options";
            this.xpPanel2.CaptionCornerType = UIComponents.CornerType.TopLeftAndRight;
            this.xpPanel2.CaptionGradient.End = System.Drawing.Color.Lavender;
            this.xpPanel2.CaptionGradient.Start = System.Drawing.Color.LightSteelBlue;
            this.xpPanel2.CaptionGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Horizontal;
            this.xpPanel2.CaptionUnderline = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.xpPanel2.Controls.Add(this.panel1);
            resources.ApplyResources(this.xpPanel2, "xpPanel2");
            this.xpPanel2.ForeColor = System.Drawing.SystemColors.WindowText;
            this.xpPanel2.HorzAlignment = System.Drawing.StringAlignment.Near;
            this.xpPanel2.ImageItems.ImageSet = null;
            this.xpPanel2.Name = "xpPanel2";
            this.xpPanel2.OutlineColor = System.Drawing.Color.PowderBlue;
            this.xpPanel2.PanelGradient.End = System.Drawing.SystemColors.Window;
            this.xpPanel2.PanelGradient.Start = System.Drawing.SystemColors.Window;
            this.xpPanel2.PanelGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Horizontal;
            this.xpPanel2.TextColors.Foreground = System.Drawing.Color.Black;
            this.xpPanel2.TextHighlightColors.Foreground = System.Drawing.Color.Gray;
            this.xpPanel2.VertAlignment = System.Drawing.StringAlignment.Center;
            this.xpPanel2.XPPanelStyle = UIComponents.XPPanelStyle.Default;
            this.xpPanel2.Expanded += new System.EventHandler(this.xpPanel2_Expanded);
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Controls.Add(this.pxbEditLyt);
            this.panel1.Controls.Add(this.pxbDelLyt);
            this.panel1.Controls.Add(this.pxbAddLyt);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Name = "panel1";
            // 
            // pxbEditLyt
            // 
            resources.ApplyResources(this.pxbEditLyt, "pxbEditLyt");
            this.pxbEditLyt.BackColor = System.Drawing.Color.Transparent;
            this.pxbEditLyt.Name = "pxbEditLyt";
            this.pxbEditLyt.TabStop = false;
            this.pxbEditLyt.Tag = "";
            this.toolTip1.SetToolTip(this.pxbEditLyt, resources.GetString("pxbEditLyt.ToolTip"));
            this.pxbEditLyt.Click += new System.EventHandler(this.pxbEditLyt_Click);
            // 
            // pxbDelLyt
            // 
            resources.ApplyResources(this.pxbDelLyt, "pxbDelLyt");
            this.pxbDelLyt.BackColor = System.Drawing.Color.Transparent;
            this.pxbDelLyt.Name = "pxbDelLyt";
            this.pxbDelLyt.TabStop = false;
            this.pxbDelLyt.Tag = "";
            this.toolTip1.SetToolTip(this.pxbDelLyt, resources.GetString("pxbDelLyt.ToolTip"));
            this.pxbDelLyt.Click += new System.EventHandler(this.pxbDelLyt_Click);
            // 
            // pxbAddLyt
            // 
            resources.ApplyResources(this.pxbAddLyt, "pxbAddLyt");
            this.pxbAddLyt.BackColor = System.Drawing.Color.Transparent;
            this.pxbAddLyt.Name = "pxbAddLyt";
            this.pxbAddLyt.TabStop = false;
            this.pxbAddLyt.Tag = "";
            this.toolTip1.SetToolTip(this.pxbAddLyt, resources.GetString("pxbAddLyt.ToolTip"));
            this.pxbAddLyt.Click += new System.EventHandler(this.pxbAddLyt_Click);
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.White;
            this.label1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.label1, "label1");
            this.label1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(70)))), ((int)(((byte)(144)))), ((int)(((byte)(199)))));
            this.label1.Name = "label1";
            // 
            // xpPanel3
            // 
            this.xpPanel3.BackColor = System.Drawing.Color.Transparent;
            this.xpPanel3.Caption = "Placeholder Options";
            this.xpPanel3.CaptionCornerType = UIComponents.CornerType.TopLeftAndRight;
            this.xpPanel3.CaptionGradient.End = System.Drawing.Color.Lavender;
            this.xpPanel3.CaptionGradient.Start = System.Drawing.Color.LightSteelBlue;
            this.xpPanel3.CaptionGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Horizontal;
            this.xpPanel3.CaptionUnderline = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.xpPanel3.Controls.Add(this.panel12);
            this.xpPanel3.Controls.Add(this.panel10);
            this.xpPanel3.Controls.Add(this.panel9);
            this.xpPanel3.Controls.Add(this.panel8);
            this.xpPanel3.Controls.Add(this.panel7);
            this.xpPanel3.Controls.Add(this.panel5);
            this.xpPanel3.Controls.Add(this.panel4);
            this.xpPanel3.Controls.Add(this.panel3);
            this.xpPanel3.Controls.Add(this.panel2);
            resources.ApplyResources(this.xpPanel3, "xpPanel3");
            this.xpPanel3.ForeColor = System.Drawing.SystemColors.WindowText;
            this.xpPanel3.HorzAlignment = System.Drawing.StringAlignment.Near;
            this.xpPanel3.ImageItems.ImageSet = null;
            this.xpPanel3.Name = "xpPanel3";
            this.xpPanel3.OutlineColor = System.Drawing.Color.PowderBlue;
            this.xpPanel3.PanelGradient.End = System.Drawing.SystemColors.Window;
            this.xpPanel3.PanelGradient.Start = System.Drawing.SystemColors.Window;
            this.xpPanel3.PanelGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Horizontal;
            this.xpPanel3.TextColors.Foreground = System.Drawing.Color.Black;
            this.xpPanel3.TextHighlightColors.Foreground = System.Drawing.Color.Gray;
            this.xpPanel3.VertAlignment = System.Drawing.StringAlignment.Center;
            this.xpPanel3.XPPanelStyle = UIComponents.XPPanelStyle.Default;
            this.xpPanel3.Expanded += new System.EventHandler(this.xpPanel3_Expanded);
            // 
            // panel12
            // 
            resources.ApplyResources(this.panel12, "panel12");
            this.panel12.Controls.Add(this.pxbMovPlc);
            this.panel12.Controls.Add(this.label12);
            this.panel12.Name = "panel12";
            // 
            // pxbMovPlc
            // 
            resources.ApplyResources(this.pxbMovPlc, "pxbMovPlc");
            this.pxbMovPlc.BackColor = System.Drawing.Color.Transparent;
            this.pxbMovPlc.Name = "pxbMovPlc";
            this.pxbMovPlc.TabStop = false;
            this.pxbMovPlc.Tag = "";
            this.toolTip1.SetToolTip(this.pxbMovPlc, resources.GetString("pxbMovPlc.ToolTip"));
            this.pxbMovPlc.Click += new System.EventHandler(this.pxbMovPlc_Click);
            // 
            // label12
            // 
            this.label12.BackColor = System.Drawing.Color.White;
            this.label12.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.label12, "label12");
            this.label12.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(70)))), ((int)(((byte)(144)))), ((int)(((byte)(199)))));
            this.label12.Name = "label12";
            // 
            // panel10
            // 
            resources.ApplyResources(this.panel10, "panel10");
            this.panel10.Controls.Add(this.pxbDelSelectedPlc);
            this.panel10.Controls.Add(this.label10);
            this.panel10.Name = "panel10";
            // 
            // pxbDelSelectedPlc
            // 
            resources.ApplyResources(this.pxbDelSelectedPlc, "pxbDelSelectedPlc");
            this.pxbDelSelectedPlc.BackColor = System.Drawing.Color.Transparent;
            this.pxbDelSelectedPlc.Name = "pxbDelSelectedPlc";
            this.pxbDelSelectedPlc.TabStop = false;
            this.pxbDelSelectedPlc.Tag = "";
            this.toolTip1.SetToolTip(this.pxbDelSelectedPlc, resources.GetString("pxbDelSelectedPlc.ToolTip"));
            this.pxbDelSelectedPlc.Click += new System.EventHandler(this.pxbDelSelectedPlc_Click);
            // 
            // label10
            // 
            this.label10.BackColor = System.Drawing.Color.White;
            this.label10.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.label10, "label10");
            this.label10.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(70)))), ((int)(((byte)(144)))), ((int)(((byte)(199)))));
            this.label10.Name = "label10";
            // 
            // panel9
            // 
            resources.ApplyResources(this.panel9, "panel9");
            this.panel9.Controls.Add(this.pxbSerialAdd);
            this.panel9.Controls.Add(this.label9);
            this.panel9.Name = "panel9";
            // 
            // pxbSerialAdd
            // 
            resources.ApplyResources(this.pxbSerialAdd, "pxbSerialAdd");
            this.pxbSerialAdd.BackColor = System.Drawing.Color.Transparent;
            this.pxbSerialAdd.Name = "pxbSerialAdd";
            this.pxbSerialAdd.TabStop = false;
            this.pxbSerialAdd.Tag = "";
            this.toolTip1.SetToolTip(this.pxbSerialAdd, resources.GetString("pxbSerialAdd.ToolTip"));
            this.pxbSerialAdd.Click += new System.EventHandler(this.pxbSerialAdd_Click);
            // 
            // label9
            // 
            this.label9.BackColor = System.Drawing.Color.White;
            this.label9.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.label9, "label9");
            this.label9.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(70)))), ((int)(((byte)(144)))), ((int)(((byte)(199)))));
            this.label9.Name = "label9";
            // 
            // panel8
            // 
            resources.ApplyResources(this.panel8, "panel8");
            this.panel8.Controls.Add(this.pbxEditTypedDimen);
            this.panel8.Controls.Add(this.pxbTypedDomAdd);
            this.panel8.Controls.Add(this.label8);
            this.panel8.Name = "panel8";
            // 
            // pbxEditTypedDimen
            // 
            resources.ApplyResources(this.pbxEditTypedDimen, "pbxEditTypedDimen");
            this.pbxEditTypedDimen.BackColor = System.Drawing.Color.Transparent;
            this.pbxEditTypedDimen.Name = "pbxEditTypedDimen";
            this.pbxEditTypedDimen.TabStop = false;
            this.pbxEditTypedDimen.Tag = "";
            this.toolTip1.SetToolTip(this.pbxEditTypedDimen, resources.GetString("pbxEditTypedDimen.ToolTip"));
            this.pbxEditTypedDimen.Click += new System.EventHandler(this.pbxEditTypedDimen_Click);
            // 
            // pxbTypedDomAdd
            // 
            resources.ApplyResources(this.pxbTypedDomAdd, "pxbTypedDomAdd");
            this.pxbTypedDomAdd.BackColor = System.Drawing.Color.Transparent;
            this.pxbTypedDomAdd.Name = "pxbTypedDomAdd";
            this.pxbTypedDomAdd.TabStop = false;
            this.pxbTypedDomAdd.Tag = "";
            this.toolTip1.SetToolTip(this.pxbTypedDomAdd, resources.GetString("pxbTypedDomAdd.ToolTip"));
            this.pxbTypedDomAdd.Click += new System.EventHandler(this.pxbTypedDomAdd_Click);
            // 
            // label8
            // 
            this.label8.BackColor = System.Drawing.Color.White;
            this.label8.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.label8, "label8");
            this.label8.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(70)))), ((int)(((byte)(144)))), ((int)(((byte)(199)))));
            this.label8.Name = "label8";
            // 
            // panel7
            // 
            resources.ApplyResources(this.panel7, "panel7");
            this.panel7.Controls.Add(this.pxbEdtDynDom);
            this.panel7.Controls.Add(this.pxbDynDomAdd);
            this.panel7.Controls.Add(this.label7);
            this.panel7.Name = "panel7";
            // 
            // pxbEdtDynDom
            // 
            resources.ApplyResources(this.pxbEdtDynDom, "pxbEdtDynDom");
            this.pxbEdtDynDom.BackColor = System.Drawing.Color.Transparent;
            this.pxbEdtDynDom.Name = "pxbEdtDynDom";
            this.pxbEdtDynDom.TabStop = false;
            this.pxbEdtDynDom.Tag = "";
            this.toolTip1.SetToolTip(this.pxbEdtDynDom, resources.GetString("pxbEdtDynDom.ToolTip"));
            this.pxbEdtDynDom.Click += new System.EventHandler(this.pxbEdtDynDom_Click);
            // 
            // pxbDynDomAdd
            // 
            resources.ApplyResources(this.pxbDynDomAdd, "pxbDynDomAdd");
            this.pxbDynDomAdd.BackColor = System.Drawing.Color.Transparent;
            this.pxbDynDomAdd.Name = "pxbDynDomAdd";
            this.pxbDynDomAdd.TabStop = false;
            this.pxbDynDomAdd.Tag = "";
            this.toolTip1.SetToolTip(this.pxbDynDomAdd, resources.GetString("pxbDynDomAdd.ToolTip"));
            this.pxbDynDomAdd.Click += new System.EventHandler(this.pxbDynDomAdd_Click);
            // 
            // label7
            // 
            this.label7.BackColor = System.Drawing.Color.White;
            this.label7.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.label7, "label7");
            this.label7.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(70)))), ((int)(((byte)(144)))), ((int)(((byte)(199)))));
            this.label7.Name = "label7";
            // 
            // panel5
            // 
            resources.ApplyResources(this.panel5, "panel5");
            this.panel5.Controls.Add(this.pxbCustLft);
            this.panel5.Controls.Add(this.pxbCustTop);
            this.panel5.Controls.Add(this.label5);
            this.panel5.Name = "panel5";
            // 
            // pxbCustLft
            // 
            resources.ApplyResources(this.pxbCustLft, "pxbCustLft");
            this.pxbCustLft.BackColor = System.Drawing.Color.Transparent;
            this.pxbCustLft.Name = "pxbCustLft";
            this.pxbCustLft.TabStop = false;
            this.pxbCustLft.Tag = "";
            this.toolTip1.SetToolTip(this.pxbCustLft, resources.GetString("pxbCustLft.ToolTip"));
            this.pxbCustLft.Click += new System.EventHandler(this.pxbCustLft_Click);
            // 
            // pxbCustTop
            // 
            resources.ApplyResources(this.pxbCustTop, "pxbCustTop");
            this.pxbCustTop.BackColor = System.Drawing.Color.Transparent;
            this.pxbCustTop.Name = "pxbCustTop";
            this.pxbCustTop.TabStop = false;
            this.pxbCustTop.Tag = "";
            this.toolTip1.SetToolTip(this.pxbCustTop, resources.GetString("pxbCustTop.ToolTip"));
            this.pxbCustTop.Click += new System.EventHandler(this.pxbCustTop_Click);
            // 
            // label5
            // 
            this.label5.BackColor = System.Drawing.Color.White;
            this.label5.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.label5, "label5");
            this.label5.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(70)))), ((int)(((byte)(144)))), ((int)(((byte)(199)))));
            this.label5.Name = "label5";
            // 
            // panel4
            // 
            resources.ApplyResources(this.panel4, "panel4");
            this.panel4.Controls.Add(this.pxbDateLft);
            this.panel4.Controls.Add(this.pxbDateTop);
            this.panel4.Controls.Add(this.label4);
            this.panel4.Name = "panel4";
            // 
            // pxbDateLft
            // 
            resources.ApplyResources(this.pxbDateLft, "pxbDateLft");
            this.pxbDateLft.BackColor = System.Drawing.Color.Transparent;
            this.pxbDateLft.Name = "pxbDateLft";
            this.pxbDateLft.TabStop = false;
            this.pxbDateLft.Tag = "";
            this.toolTip1.SetToolTip(this.pxbDateLft, resources.GetString("pxbDateLft.ToolTip"));
            this.pxbDateLft.Click += new System.EventHandler(this.pxbDateLft_Click);
            // 
            // pxbDateTop
            // 
            resources.ApplyResources(this.pxbDateTop, "pxbDateTop");
            this.pxbDateTop.BackColor = System.Drawing.Color.Transparent;
            this.pxbDateTop.Name = "pxbDateTop";
            this.pxbDateTop.TabStop = false;
            this.pxbDateTop.Tag = "";
            this.toolTip1.SetToolTip(this.pxbDateTop, resources.GetString("pxbDateTop.ToolTip"));
            this.pxbDateTop.Click += new System.EventHandler(this.pxbDateTop_Click);
            // 
            // label4
            // 
            this.label4.BackColor = System.Drawing.Color.White;
            this.label4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.label4, "label4");
            this.label4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(70)))), ((int)(((byte)(144)))), ((int)(((byte)(199)))));
            this.label4.Name = "label4";
            // 
            // panel3
            // 
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.Controls.Add(this.pxbUntLft);
            this.panel3.Controls.Add(this.pxbUntTop);
            this.panel3.Controls.Add(this.label3);
            this.panel3.Name = "panel3";
            // 
            // pxbUntLft
            // 
            resources.ApplyResources(this.pxbUntLft, "pxbUntLft");
            this.pxbUntLft.BackColor = System.Drawing.Color.Transparent;
            this.pxbUntLft.Name = "pxbUntLft";
            this.pxbUntLft.TabStop = false;
            this.pxbUntLft.Tag = "";
            this.toolTip1.SetToolTip(this.pxbUntLft, resources.GetString("pxbUntLft.ToolTip"));
            this.pxbUntLft.Click += new System.EventHandler(this.pxbUntLft_Click);
            // 
            // pxbUntTop
            // 
            resources.ApplyResources(this.pxbUntTop, "pxbUntTop");
            this.pxbUntTop.BackColor = System.Drawing.Color.Transparent;
            this.pxbUntTop.Name = "pxbUntTop";
            this.pxbUntTop.TabStop = false;
            this.pxbUntTop.Tag = "";
            this.toolTip1.SetToolTip(this.pxbUntTop, resources.GetString("pxbUntTop.ToolTip"));
            this.pxbUntTop.Click += new System.EventHandler(this.pxbUntTop_Click);
            // 
            // label3
            // 
            this.label3.BackColor = System.Drawing.Color.White;
            this.label3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.label3, "label3");
            this.label3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(70)))), ((int)(((byte)(144)))), ((int)(((byte)(199)))));
            this.label3.Name = "label3";
            // 
            // panel2
            // 
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Controls.Add(this.pxbScaleLft);
            this.panel2.Controls.Add(this.pxbScaleTop);
            this.panel2.Controls.Add(this.label2);
            this.panel2.Name = "panel2";
            // 
            // pxbScaleLft
            // 
            resources.ApplyResources(this.pxbScaleLft, "pxbScaleLft");
            this.pxbScaleLft.BackColor = System.Drawing.Color.Transparent;
            this.pxbScaleLft.Name = "pxbScaleLft";
            this.pxbScaleLft.TabStop = false;
            this.pxbScaleLft.Tag = "";
            this.toolTip1.SetToolTip(this.pxbScaleLft, resources.GetString("pxbScaleLft.ToolTip"));
            this.pxbScaleLft.Click += new System.EventHandler(this.pxbScaleLft_Click);
            // 
            // pxbScaleTop
            // 
            resources.ApplyResources(this.pxbScaleTop, "pxbScaleTop");
            this.pxbScaleTop.BackColor = System.Drawing.Color.Transparent;
            this.pxbScaleTop.Name = "pxbScaleTop";
            this.pxbScaleTop.TabStop = false;
            this.pxbScaleTop.Tag = "";
            this.toolTip1.SetToolTip(this.pxbScaleTop, resources.GetString("pxbScaleTop.ToolTip"));
            this.pxbScaleTop.Click += new System.EventHandler(this.pxbScaleTop_Click);
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.Color.White;
            this.label2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.label2, "label2");
            this.label2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(70)))), ((int)(((byte)(144)))), ((int)(((byte)(199)))));
            this.label2.Name = "label2";
            // 
            // xpPanel4
            // 
            this.xpPanel4.BackColor = System.Drawing.Color.Transparent;
            this.xpPanel4.Caption = "Admin Options";
            this.xpPanel4.CaptionCornerType = UIComponents.CornerType.TopLeftAndRight;
            this.xpPanel4.CaptionGradient.End = System.Drawing.Color.Lavender;
            this.xpPanel4.CaptionGradient.Start = System.Drawing.Color.LightSteelBlue;
            this.xpPanel4.CaptionGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Horizontal;
            this.xpPanel4.CaptionUnderline = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.xpPanel4.Controls.Add(this.panel14);
            this.xpPanel4.Controls.Add(this.panel13);
            this.xpPanel4.Controls.Add(this.panel11);
            resources.ApplyResources(this.xpPanel4, "xpPanel4");
            this.xpPanel4.ForeColor = System.Drawing.SystemColors.WindowText;
            this.xpPanel4.HorzAlignment = System.Drawing.StringAlignment.Near;
            this.xpPanel4.ImageItems.ImageSet = null;
            this.xpPanel4.Name = "xpPanel4";
            this.xpPanel4.OutlineColor = System.Drawing.Color.PowderBlue;
            this.xpPanel4.PanelGradient.End = System.Drawing.Color.LightBlue;
            this.xpPanel4.PanelGradient.Start = System.Drawing.Color.SteelBlue;
            this.xpPanel4.PanelGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Horizontal;
            this.xpPanel4.TextColors.Foreground = System.Drawing.Color.Black;
            this.xpPanel4.TextHighlightColors.Foreground = System.Drawing.Color.Gray;
            this.xpPanel4.VertAlignment = System.Drawing.StringAlignment.Center;
            this.xpPanel4.XPPanelStyle = UIComponents.XPPanelStyle.Default;
            this.xpPanel4.Expanded += new System.EventHandler(this.xpPanel4_Expanded);
            // 
            // panel14
            // 
            resources.ApplyResources(this.panel14, "panel14");
            this.panel14.Controls.Add(this.pictureBox1);
            this.panel14.Controls.Add(this.label14);
            this.panel14.Name = "panel14";
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.BackColor = System.Drawing.Color.White;
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Tag = "";
            this.pictureBox1.Click += new System.EventHandler(this.pictureBox1_Click);
            // 
            // label14
            // 
            this.label14.BackColor = System.Drawing.Color.White;
            this.label14.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.label14, "label14");
            this.label14.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(70)))), ((int)(((byte)(144)))), ((int)(((byte)(199)))));
            this.label14.Name = "label14";
            // 
            // panel13
            // 
            resources.ApplyResources(this.panel13, "panel13");
            this.panel13.Controls.Add(this.pxbGetTableXml);
            this.panel13.Controls.Add(this.label13);
            this.panel13.Name = "panel13";
            // 
            // pxbGetTableXml
            // 
            resources.ApplyResources(this.pxbGetTableXml, "pxbGetTableXml");
            this.pxbGetTableXml.BackColor = System.Drawing.Color.White;
            this.pxbGetTableXml.Name = "pxbGetTableXml";
            this.pxbGetTableXml.TabStop = false;
            this.pxbGetTableXml.Tag = "";
            this.toolTip1.SetToolTip(this.pxbGetTableXml, resources.GetString("pxbGetTableXml.ToolTip"));
            this.pxbGetTableXml.Click += new System.EventHandler(this.pxbGetTableXml_Click);
            // 
            // label13
            // 
            this.label13.BackColor = System.Drawing.Color.White;
            this.label13.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.label13, "label13");
            this.label13.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(70)))), ((int)(((byte)(144)))), ((int)(((byte)(199)))));
            this.label13.Name = "label13";
            // 
            // panel11
            // 
            resources.ApplyResources(this.panel11, "panel11");
            this.panel11.Controls.Add(this.pxbFmtSht);
            this.panel11.Controls.Add(this.label11);
            this.panel11.Name = "panel11";
            // 
            // pxbFmtSht
            // 
            resources.ApplyResources(this.pxbFmtSht, "pxbFmtSht");
            this.pxbFmtSht.BackColor = System.Drawing.Color.White;
            this.pxbFmtSht.Name = "pxbFmtSht";
            this.pxbFmtSht.TabStop = false;
            this.pxbFmtSht.Tag = "";
            this.toolTip1.SetToolTip(this.pxbFmtSht, resources.GetString("pxbFmtSht.ToolTip"));
            this.pxbFmtSht.Click += new System.EventHandler(this.pxbFmtSht_Click);
            // 
            // label11
            // 
            this.label11.BackColor = System.Drawing.Color.White;
            this.label11.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.label11, "label11");
            this.label11.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(70)))), ((int)(((byte)(144)))), ((int)(((byte)(199)))));
            this.label11.Name = "label11";
            // 
            // xpPanel5
            // 
            this.xpPanel5.BackColor = System.Drawing.Color.Transparent;
            this.xpPanel5.Caption = "Taxonomy Options";
            this.xpPanel5.CaptionCornerType = UIComponents.CornerType.TopLeftAndRight;
            this.xpPanel5.CaptionGradient.End = System.Drawing.Color.Lavender;
            this.xpPanel5.CaptionGradient.Start = System.Drawing.Color.LightSteelBlue;
            this.xpPanel5.CaptionGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Horizontal;
            this.xpPanel5.CaptionUnderline = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.xpPanel5.Controls.Add(this.panel16);
            this.xpPanel5.Controls.Add(this.panel15);
            resources.ApplyResources(this.xpPanel5, "xpPanel5");
            this.xpPanel5.ForeColor = System.Drawing.SystemColors.WindowText;
            this.xpPanel5.HorzAlignment = System.Drawing.StringAlignment.Near;
            this.xpPanel5.ImageItems.ImageSet = null;
            this.xpPanel5.Name = "xpPanel5";
            this.xpPanel5.OutlineColor = System.Drawing.Color.PowderBlue;
            this.xpPanel5.PanelGradient.End = System.Drawing.Color.LightBlue;
            this.xpPanel5.PanelGradient.Start = System.Drawing.Color.SteelBlue;
            this.xpPanel5.PanelGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Horizontal;
            this.xpPanel5.TextColors.Foreground = System.Drawing.Color.Black;
            this.xpPanel5.TextHighlightColors.Foreground = System.Drawing.Color.Gray;
            this.xpPanel5.VertAlignment = System.Drawing.StringAlignment.Center;
            this.xpPanel5.XPPanelStyle = UIComponents.XPPanelStyle.Default;
            this.xpPanel5.Expanded += new System.EventHandler(this.xpPanel5_Expanded);
            // 
            // panel16
            // 
            resources.ApplyResources(this.panel16, "panel16");
            this.panel16.Controls.Add(this.pxbXbrlDet);
            this.panel16.Controls.Add(this.label16);
            this.panel16.Name = "panel16";
            // 
            // pxbXbrlDet
            // 
            resources.ApplyResources(this.pxbXbrlDet, "pxbXbrlDet");
            this.pxbXbrlDet.BackColor = System.Drawing.Color.White;
            this.pxbXbrlDet.Name = "pxbXbrlDet";
            this.pxbXbrlDet.TabStop = false;
            this.pxbXbrlDet.Tag = "";
            this.toolTip1.SetToolTip(this.pxbXbrlDet, resources.GetString("pxbXbrlDet.ToolTip"));
            this.pxbXbrlDet.Click += new System.EventHandler(this.pxbXbrlDet_Click);
            // 
            // label16
            // 
            this.label16.BackColor = System.Drawing.Color.White;
            this.label16.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.label16, "label16");
            this.label16.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(70)))), ((int)(((byte)(144)))), ((int)(((byte)(199)))));
            this.label16.Name = "label16";
            // 
            // panel15
            // 
            resources.ApplyResources(this.panel15, "panel15");
            this.panel15.Controls.Add(this.pxbTxmViewer);
            this.panel15.Controls.Add(this.label15);
            this.panel15.Name = "panel15";
            // 
            // pxbTxmViewer
            // 
            resources.ApplyResources(this.pxbTxmViewer, "pxbTxmViewer");
            this.pxbTxmViewer.BackColor = System.Drawing.Color.White;
            this.pxbTxmViewer.Name = "pxbTxmViewer";
            this.pxbTxmViewer.TabStop = false;
            this.pxbTxmViewer.Tag = "";
            this.toolTip1.SetToolTip(this.pxbTxmViewer, resources.GetString("pxbTxmViewer.ToolTip"));
            this.pxbTxmViewer.Click += new System.EventHandler(this.pxbTxmViewer_Click);
            // 
            // label15
            // 
            this.label15.BackColor = System.Drawing.Color.White;
            this.label15.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.label15, "label15");
            this.label15.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(70)))), ((int)(((byte)(144)))), ((int)(((byte)(199)))));
            this.label15.Name = "label15";
            // 
            // xpPanel6
            // 
            this.xpPanel6.BackColor = System.Drawing.Color.Transparent;
            this.xpPanel6.Caption = "Set Placeholder Options";
            this.xpPanel6.CaptionCornerType = UIComponents.CornerType.TopLeftAndRight;
            this.xpPanel6.CaptionGradient.End = System.Drawing.Color.Lavender;
            this.xpPanel6.CaptionGradient.Start = System.Drawing.Color.LightSteelBlue;
            this.xpPanel6.CaptionGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Horizontal;
            this.xpPanel6.CaptionUnderline = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.xpPanel6.Controls.Add(this.panel21);
            this.xpPanel6.Controls.Add(this.panel20);
            this.xpPanel6.Controls.Add(this.panel19);
            this.xpPanel6.Controls.Add(this.panel18);
            this.xpPanel6.Controls.Add(this.pxbPriTag);
            resources.ApplyResources(this.xpPanel6, "xpPanel6");
            this.xpPanel6.ForeColor = System.Drawing.SystemColors.WindowText;
            this.xpPanel6.HorzAlignment = System.Drawing.StringAlignment.Near;
            this.xpPanel6.ImageItems.ImageSet = null;
            this.xpPanel6.Name = "xpPanel6";
            this.xpPanel6.OutlineColor = System.Drawing.Color.PowderBlue;
            this.xpPanel6.PanelGradient.End = System.Drawing.Color.LightBlue;
            this.xpPanel6.PanelGradient.Start = System.Drawing.Color.SteelBlue;
            this.xpPanel6.PanelGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Horizontal;
            this.xpPanel6.TextColors.Foreground = System.Drawing.Color.Black;
            this.xpPanel6.TextHighlightColors.Foreground = System.Drawing.Color.Gray;
            this.xpPanel6.VertAlignment = System.Drawing.StringAlignment.Center;
            this.xpPanel6.XPPanelStyle = UIComponents.XPPanelStyle.Default;
            this.xpPanel6.Expanded += new System.EventHandler(this.xpPanel6_Expanded);
            // 
            // panel21
            // 
            resources.ApplyResources(this.panel21, "panel21");
            this.panel21.Controls.Add(this.pxbSetUnt);
            this.panel21.Controls.Add(this.label21);
            this.panel21.Name = "panel21";
            // 
            // pxbSetUnt
            // 
            resources.ApplyResources(this.pxbSetUnt, "pxbSetUnt");
            this.pxbSetUnt.BackColor = System.Drawing.Color.White;
            this.pxbSetUnt.Name = "pxbSetUnt";
            this.pxbSetUnt.TabStop = false;
            this.pxbSetUnt.Tag = "";
            this.toolTip1.SetToolTip(this.pxbSetUnt, resources.GetString("pxbSetUnt.ToolTip"));
            this.pxbSetUnt.Click += new System.EventHandler(this.pxbSetUnt_Click);
            // 
            // label21
            // 
            this.label21.BackColor = System.Drawing.Color.White;
            this.label21.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.label21, "label21");
            this.label21.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(70)))), ((int)(((byte)(144)))), ((int)(((byte)(199)))));
            this.label21.Name = "label21";
            // 
            // panel20
            // 
            resources.ApplyResources(this.panel20, "panel20");
            this.panel20.Controls.Add(this.pxbSetScale);
            this.panel20.Controls.Add(this.label20);
            this.panel20.Name = "panel20";
            // 
            // pxbSetScale
            // 
            resources.ApplyResources(this.pxbSetScale, "pxbSetScale");
            this.pxbSetScale.BackColor = System.Drawing.Color.White;
            this.pxbSetScale.Name = "pxbSetScale";
            this.pxbSetScale.TabStop = false;
            this.pxbSetScale.Tag = "";
            this.toolTip1.SetToolTip(this.pxbSetScale, resources.GetString("pxbSetScale.ToolTip"));
            this.pxbSetScale.Click += new System.EventHandler(this.pxbSetScale_Click);
            // 
            // label20
            // 
            this.label20.BackColor = System.Drawing.Color.White;
            this.label20.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.label20, "label20");
            this.label20.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(70)))), ((int)(((byte)(144)))), ((int)(((byte)(199)))));
            this.label20.Name = "label20";
            // 
            // panel19
            // 
            resources.ApplyResources(this.panel19, "panel19");
            this.panel19.Controls.Add(this.pxbSetDate);
            this.panel19.Controls.Add(this.label19);
            this.panel19.Name = "panel19";
            // 
            // pxbSetDate
            // 
            resources.ApplyResources(this.pxbSetDate, "pxbSetDate");
            this.pxbSetDate.BackColor = System.Drawing.Color.White;
            this.pxbSetDate.Name = "pxbSetDate";
            this.pxbSetDate.TabStop = false;
            this.pxbSetDate.Tag = "";
            this.toolTip1.SetToolTip(this.pxbSetDate, resources.GetString("pxbSetDate.ToolTip"));
            this.pxbSetDate.Click += new System.EventHandler(this.pxbSetDate_Click);
            // 
            // label19
            // 
            this.label19.BackColor = System.Drawing.Color.White;
            this.label19.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.label19, "label19");
            this.label19.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(70)))), ((int)(((byte)(144)))), ((int)(((byte)(199)))));
            this.label19.Name = "label19";
            // 
            // panel18
            // 
            resources.ApplyResources(this.panel18, "panel18");
            this.panel18.Controls.Add(this.pxbDimEle);
            this.panel18.Controls.Add(this.label18);
            this.panel18.Name = "panel18";
            // 
            // pxbDimEle
            // 
            resources.ApplyResources(this.pxbDimEle, "pxbDimEle");
            this.pxbDimEle.BackColor = System.Drawing.Color.White;
            this.pxbDimEle.Name = "pxbDimEle";
            this.pxbDimEle.TabStop = false;
            this.pxbDimEle.Tag = "";
            this.toolTip1.SetToolTip(this.pxbDimEle, resources.GetString("pxbDimEle.ToolTip"));
            this.pxbDimEle.Click += new System.EventHandler(this.pxbDimEle_Click);
            // 
            // label18
            // 
            this.label18.BackColor = System.Drawing.Color.White;
            this.label18.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.label18, "label18");
            this.label18.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(70)))), ((int)(((byte)(144)))), ((int)(((byte)(199)))));
            this.label18.Name = "label18";
            // 
            // pxbPriTag
            // 
            resources.ApplyResources(this.pxbPriTag, "pxbPriTag");
            this.pxbPriTag.Controls.Add(this.pxbPriEle);
            this.pxbPriTag.Controls.Add(this.label17);
            this.pxbPriTag.Name = "pxbPriTag";
            // 
            // pxbPriEle
            // 
            resources.ApplyResources(this.pxbPriEle, "pxbPriEle");
            this.pxbPriEle.BackColor = System.Drawing.Color.White;
            this.pxbPriEle.Name = "pxbPriEle";
            this.pxbPriEle.TabStop = false;
            this.pxbPriEle.Tag = "";
            this.toolTip1.SetToolTip(this.pxbPriEle, resources.GetString("pxbPriEle.ToolTip"));
            this.pxbPriEle.Click += new System.EventHandler(this.pxbPriEle_Click);
            // 
            // label17
            // 
            this.label17.BackColor = System.Drawing.Color.White;
            this.label17.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.label17, "label17");
            this.label17.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(70)))), ((int)(((byte)(144)))), ((int)(((byte)(199)))));
            this.label17.Name = "label17";
            // 
            // panel23
            // 
            resources.ApplyResources(this.panel23, "panel23");
            this.panel23.Controls.Add(this.pxbGenIns);
            this.panel23.Controls.Add(this.label24);
            this.panel23.Name = "panel23";
            // 
            // pxbGenIns
            // 
            resources.ApplyResources(this.pxbGenIns, "pxbGenIns");
            this.pxbGenIns.BackColor = System.Drawing.Color.White;
            this.pxbGenIns.Name = "pxbGenIns";
            this.pxbGenIns.TabStop = false;
            this.pxbGenIns.Tag = "";
            this.toolTip1.SetToolTip(this.pxbGenIns, resources.GetString("pxbGenIns.ToolTip"));
            this.pxbGenIns.Click += new System.EventHandler(this.pxbGenIns_Click);
            // 
            // label24
            // 
            this.label24.BackColor = System.Drawing.Color.White;
            this.label24.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.label24, "label24");
            this.label24.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(70)))), ((int)(((byte)(144)))), ((int)(((byte)(199)))));
            this.label24.Name = "label24";
            // 
            // panel25
            // 
            resources.ApplyResources(this.panel25, "panel25");
            this.panel25.Controls.Add(this.pxbChgFilDet);
            this.panel25.Controls.Add(this.label26);
            this.panel25.Name = "panel25";
            // 
            // pxbChgFilDet
            // 
            resources.ApplyResources(this.pxbChgFilDet, "pxbChgFilDet");
            this.pxbChgFilDet.BackColor = System.Drawing.Color.White;
            this.pxbChgFilDet.Name = "pxbChgFilDet";
            this.pxbChgFilDet.TabStop = false;
            this.pxbChgFilDet.Tag = "";
            this.toolTip1.SetToolTip(this.pxbChgFilDet, resources.GetString("pxbChgFilDet.ToolTip"));
            this.pxbChgFilDet.Click += new System.EventHandler(this.pxbChgFilDet_Click);
            // 
            // label26
            // 
            this.label26.BackColor = System.Drawing.Color.White;
            this.label26.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.label26, "label26");
            this.label26.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(70)))), ((int)(((byte)(144)))), ((int)(((byte)(199)))));
            this.label26.Name = "label26";
            // 
            // pxbDeleteRow
            // 
            resources.ApplyResources(this.pxbDeleteRow, "pxbDeleteRow");
            this.pxbDeleteRow.BackColor = System.Drawing.Color.White;
            this.pxbDeleteRow.Name = "pxbDeleteRow";
            this.pxbDeleteRow.TabStop = false;
            this.pxbDeleteRow.Tag = "";
            this.toolTip1.SetToolTip(this.pxbDeleteRow, resources.GetString("pxbDeleteRow.ToolTip"));
            this.pxbDeleteRow.Click += new System.EventHandler(this.pxbDeleteRow_Click);
            // 
            // pxbAddRow
            // 
            resources.ApplyResources(this.pxbAddRow, "pxbAddRow");
            this.pxbAddRow.BackColor = System.Drawing.Color.White;
            this.pxbAddRow.Name = "pxbAddRow";
            this.pxbAddRow.TabStop = false;
            this.pxbAddRow.Tag = "";
            this.toolTip1.SetToolTip(this.pxbAddRow, resources.GetString("pxbAddRow.ToolTip"));
            this.pxbAddRow.Click += new System.EventHandler(this.pxbAddRow_Click);
            // 
            // pxbDelTextblock
            // 
            resources.ApplyResources(this.pxbDelTextblock, "pxbDelTextblock");
            this.pxbDelTextblock.BackColor = System.Drawing.Color.White;
            this.pxbDelTextblock.Name = "pxbDelTextblock";
            this.pxbDelTextblock.TabStop = false;
            this.pxbDelTextblock.Tag = "";
            this.toolTip1.SetToolTip(this.pxbDelTextblock, resources.GetString("pxbDelTextblock.ToolTip"));
            this.pxbDelTextblock.Click += new System.EventHandler(this.pxbDelTextblock_Click);
            // 
            // pxbAddTextblock
            // 
            resources.ApplyResources(this.pxbAddTextblock, "pxbAddTextblock");
            this.pxbAddTextblock.BackColor = System.Drawing.Color.White;
            this.pxbAddTextblock.Name = "pxbAddTextblock";
            this.pxbAddTextblock.TabStop = false;
            this.pxbAddTextblock.Tag = "";
            this.toolTip1.SetToolTip(this.pxbAddTextblock, resources.GetString("pxbAddTextblock.ToolTip"));
            this.pxbAddTextblock.Click += new System.EventHandler(this.pxbAddTextblock_Click);
            // 
            // pxbDelDate
            // 
            resources.ApplyResources(this.pxbDelDate, "pxbDelDate");
            this.pxbDelDate.BackColor = System.Drawing.Color.White;
            this.pxbDelDate.Name = "pxbDelDate";
            this.pxbDelDate.TabStop = false;
            this.pxbDelDate.Tag = "";
            this.toolTip1.SetToolTip(this.pxbDelDate, resources.GetString("pxbDelDate.ToolTip"));
            this.pxbDelDate.Click += new System.EventHandler(this.pxbDelDate_Click);
            // 
            // pxbDeleteFootnote
            // 
            resources.ApplyResources(this.pxbDeleteFootnote, "pxbDeleteFootnote");
            this.pxbDeleteFootnote.BackColor = System.Drawing.Color.White;
            this.pxbDeleteFootnote.Name = "pxbDeleteFootnote";
            this.pxbDeleteFootnote.TabStop = false;
            this.pxbDeleteFootnote.Tag = "";
            this.toolTip1.SetToolTip(this.pxbDeleteFootnote, resources.GetString("pxbDeleteFootnote.ToolTip"));
            this.pxbDeleteFootnote.Click += new System.EventHandler(this.pxbDeleteFootnote_Click);
            // 
            // pxbAddFootnote
            // 
            resources.ApplyResources(this.pxbAddFootnote, "pxbAddFootnote");
            this.pxbAddFootnote.BackColor = System.Drawing.Color.White;
            this.pxbAddFootnote.Name = "pxbAddFootnote";
            this.pxbAddFootnote.TabStop = false;
            this.pxbAddFootnote.Tag = "";
            this.toolTip1.SetToolTip(this.pxbAddFootnote, resources.GetString("pxbAddFootnote.ToolTip"));
            this.pxbAddFootnote.Click += new System.EventHandler(this.pxbAddFootnote_Click);
            // 
            // pbxDeletetable
            // 
            resources.ApplyResources(this.pbxDeletetable, "pbxDeletetable");
            this.pbxDeletetable.BackColor = System.Drawing.Color.White;
            this.pbxDeletetable.Name = "pbxDeletetable";
            this.pbxDeletetable.TabStop = false;
            this.pbxDeletetable.Tag = "";
            this.toolTip1.SetToolTip(this.pbxDeletetable, resources.GetString("pbxDeletetable.ToolTip"));
            this.pbxDeletetable.Click += new System.EventHandler(this.pbxDeletetable_Click);
            // 
            // pbxCopyTable
            // 
            resources.ApplyResources(this.pbxCopyTable, "pbxCopyTable");
            this.pbxCopyTable.BackColor = System.Drawing.Color.White;
            this.pbxCopyTable.Name = "pbxCopyTable";
            this.pbxCopyTable.TabStop = false;
            this.pbxCopyTable.Tag = "";
            this.toolTip1.SetToolTip(this.pbxCopyTable, resources.GetString("pbxCopyTable.ToolTip"));
            this.pbxCopyTable.Click += new System.EventHandler(this.pbxCopyTable_Click);
            // 
            // pxbEditTblHeader
            // 
            resources.ApplyResources(this.pxbEditTblHeader, "pxbEditTblHeader");
            this.pxbEditTblHeader.BackColor = System.Drawing.Color.White;
            this.pxbEditTblHeader.Name = "pxbEditTblHeader";
            this.pxbEditTblHeader.TabStop = false;
            this.pxbEditTblHeader.Tag = "";
            this.toolTip1.SetToolTip(this.pxbEditTblHeader, resources.GetString("pxbEditTblHeader.ToolTip"));
            this.pxbEditTblHeader.Click += new System.EventHandler(this.pxbEditTblHeader_Click);
            // 
            // pictureBox2
            // 
            resources.ApplyResources(this.pictureBox2, "pictureBox2");
            this.pictureBox2.BackColor = System.Drawing.Color.White;
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.TabStop = false;
            this.pictureBox2.Tag = "";
            this.toolTip1.SetToolTip(this.pictureBox2, resources.GetString("pictureBox2.ToolTip"));
            this.pictureBox2.Click += new System.EventHandler(this.pictureBox2_Click);
            // 
            // pictureBox3
            // 
            resources.ApplyResources(this.pictureBox3, "pictureBox3");
            this.pictureBox3.BackColor = System.Drawing.Color.White;
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.TabStop = false;
            this.pictureBox3.Tag = "";
            this.toolTip1.SetToolTip(this.pictureBox3, resources.GetString("pictureBox3.ToolTip"));
            this.pictureBox3.Click += new System.EventHandler(this.pictureBox3_Click);
            // 
            // PanelPackage
            // 
            this.PanelPackage.BackColor = System.Drawing.SystemColors.Control;
            this.PanelPackage.Controls.Add(this.panel28);
            this.PanelPackage.Controls.Add(this.panel27);
            this.PanelPackage.Controls.Add(this.panel26);
            this.PanelPackage.Controls.Add(this.panel24);
            this.PanelPackage.Controls.Add(this.pnlFootnote);
            this.PanelPackage.Controls.Add(this.pnlDeleteVal);
            this.PanelPackage.Controls.Add(this.panel17);
            this.PanelPackage.Controls.Add(this.pnlAddDeleteRow);
            this.PanelPackage.Controls.Add(this.panel23);
            this.PanelPackage.Controls.Add(this.panel22);
            this.PanelPackage.Controls.Add(this.panel25);
            resources.ApplyResources(this.PanelPackage, "PanelPackage");
            this.PanelPackage.Name = "PanelPackage";
            // 
            // panel28
            // 
            resources.ApplyResources(this.panel28, "panel28");
            this.panel28.Controls.Add(this.pictureBox2);
            this.panel28.Controls.Add(this.lbl_chkconnection);
            this.panel28.Name = "panel28";
            // 
            // lbl_chkconnection
            // 
            this.lbl_chkconnection.BackColor = System.Drawing.Color.White;
            this.lbl_chkconnection.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.lbl_chkconnection, "lbl_chkconnection");
            this.lbl_chkconnection.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(70)))), ((int)(((byte)(144)))), ((int)(((byte)(199)))));
            this.lbl_chkconnection.Name = "lbl_chkconnection";
            // 
            // panel27
            // 
            resources.ApplyResources(this.panel27, "panel27");
            this.panel27.Controls.Add(this.pictureBox3);
            this.panel27.Controls.Add(this.label_Paste);
            this.panel27.Name = "panel27";
            // 
            // label_Paste
            // 
            this.label_Paste.BackColor = System.Drawing.Color.White;
            this.label_Paste.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.label_Paste, "label_Paste");
            this.label_Paste.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(70)))), ((int)(((byte)(144)))), ((int)(((byte)(199)))));
            this.label_Paste.Name = "label_Paste";
            // 
            // panel26
            // 
            resources.ApplyResources(this.panel26, "panel26");
            this.panel26.Controls.Add(this.pxbEditTblHeader);
            this.panel26.Controls.Add(this.label30);
            this.panel26.Name = "panel26";
            // 
            // label30
            // 
            this.label30.BackColor = System.Drawing.Color.White;
            this.label30.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.label30, "label30");
            this.label30.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(70)))), ((int)(((byte)(144)))), ((int)(((byte)(199)))));
            this.label30.Name = "label30";
            // 
            // panel24
            // 
            resources.ApplyResources(this.panel24, "panel24");
            this.panel24.Controls.Add(this.pbxDeletetable);
            this.panel24.Controls.Add(this.pbxCopyTable);
            this.panel24.Controls.Add(this.label29);
            this.panel24.Name = "panel24";
            // 
            // label29
            // 
            this.label29.BackColor = System.Drawing.Color.White;
            this.label29.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.label29, "label29");
            this.label29.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(70)))), ((int)(((byte)(144)))), ((int)(((byte)(199)))));
            this.label29.Name = "label29";
            // 
            // pnlFootnote
            // 
            resources.ApplyResources(this.pnlFootnote, "pnlFootnote");
            this.pnlFootnote.Controls.Add(this.pxbDeleteFootnote);
            this.pnlFootnote.Controls.Add(this.pxbAddFootnote);
            this.pnlFootnote.Controls.Add(this.label27);
            this.pnlFootnote.Name = "pnlFootnote";
            // 
            // label27
            // 
            this.label27.BackColor = System.Drawing.Color.White;
            this.label27.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.label27, "label27");
            this.label27.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(70)))), ((int)(((byte)(144)))), ((int)(((byte)(199)))));
            this.label27.Name = "label27";
            // 
            // pnlDeleteVal
            // 
            resources.ApplyResources(this.pnlDeleteVal, "pnlDeleteVal");
            this.pnlDeleteVal.Controls.Add(this.pxbDelDate);
            this.pnlDeleteVal.Controls.Add(this.label25);
            this.pnlDeleteVal.Name = "pnlDeleteVal";
            // 
            // label25
            // 
            this.label25.BackColor = System.Drawing.Color.White;
            this.label25.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.label25, "label25");
            this.label25.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(70)))), ((int)(((byte)(144)))), ((int)(((byte)(199)))));
            this.label25.Name = "label25";
            // 
            // panel17
            // 
            resources.ApplyResources(this.panel17, "panel17");
            this.panel17.Controls.Add(this.pxbDelTextblock);
            this.panel17.Controls.Add(this.pxbAddTextblock);
            this.panel17.Controls.Add(this.label28);
            this.panel17.Name = "panel17";
            // 
            // label28
            // 
            this.label28.BackColor = System.Drawing.Color.White;
            this.label28.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.label28, "label28");
            this.label28.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(70)))), ((int)(((byte)(144)))), ((int)(((byte)(199)))));
            this.label28.Name = "label28";
            // 
            // pnlAddDeleteRow
            // 
            resources.ApplyResources(this.pnlAddDeleteRow, "pnlAddDeleteRow");
            this.pnlAddDeleteRow.Controls.Add(this.pxbDeleteRow);
            this.pnlAddDeleteRow.Controls.Add(this.pxbAddRow);
            this.pnlAddDeleteRow.Controls.Add(this.label22);
            this.pnlAddDeleteRow.Name = "pnlAddDeleteRow";
            // 
            // label22
            // 
            this.label22.BackColor = System.Drawing.Color.White;
            this.label22.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.label22, "label22");
            this.label22.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(70)))), ((int)(((byte)(144)))), ((int)(((byte)(199)))));
            this.label22.Name = "label22";
            // 
            // panel22
            // 
            this.panel22.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.panel22.Controls.Add(this.label23);
            resources.ApplyResources(this.panel22, "panel22");
            this.panel22.Name = "panel22";
            // 
            // label23
            // 
            resources.ApplyResources(this.label23, "label23");
            this.label23.Name = "label23";
            // 
            // RightClickPopup
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.PanelPackage);
            this.Controls.Add(this.xpPanel6);
            this.Controls.Add(this.xpPanel5);
            this.Controls.Add(this.xpPanel4);
            this.Controls.Add(this.xpPanel3);
            this.Controls.Add(this.xpPanel2);
            this.Controls.Add(this.xpPanel1);
            this.Name = "RightClickPopup";

            this.xpPanel1.ResumeLayout(false);
            this.panel6.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.PxbEditSt)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pxbDelSht)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pxbAddSht)).EndInit();
            this.xpPanel2.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pxbEditLyt)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pxbDelLyt)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pxbAddLyt)).EndInit();
            this.xpPanel3.ResumeLayout(false);
            this.panel12.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pxbMovPlc)).EndInit();
            this.panel10.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pxbDelSelectedPlc)).EndInit();
            this.panel9.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pxbSerialAdd)).EndInit();
            this.panel8.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbxEditTypedDimen)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pxbTypedDomAdd)).EndInit();
            this.panel7.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pxbEdtDynDom)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pxbDynDomAdd)).EndInit();
            this.panel5.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pxbCustLft)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pxbCustTop)).EndInit();
            this.panel4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pxbDateLft)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pxbDateTop)).EndInit();
            this.panel3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pxbUntLft)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pxbUntTop)).EndInit();
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pxbScaleLft)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pxbScaleTop)).EndInit();
            this.xpPanel4.ResumeLayout(false);
            this.panel14.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.panel13.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pxbGetTableXml)).EndInit();
            this.panel11.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pxbFmtSht)).EndInit();
            this.xpPanel5.ResumeLayout(false);
            this.panel16.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pxbXbrlDet)).EndInit();
            this.panel15.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pxbTxmViewer)).EndInit();
            this.xpPanel6.ResumeLayout(false);
            this.panel21.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pxbSetUnt)).EndInit();
            this.panel20.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pxbSetScale)).EndInit();
            this.panel19.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pxbSetDate)).EndInit();
            this.panel18.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pxbDimEle)).EndInit();
            this.pxbPriTag.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pxbPriEle)).EndInit();
            this.panel23.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pxbGenIns)).EndInit();
            this.panel25.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pxbChgFilDet)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pxbDeleteRow)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pxbAddRow)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pxbDelTextblock)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pxbAddTextblock)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pxbDelDate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pxbDeleteFootnote)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pxbAddFootnote)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbxDeletetable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbxCopyTable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pxbEditTblHeader)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            this.PanelPackage.ResumeLayout(false);
            this.panel28.ResumeLayout(false);
            this.panel27.ResumeLayout(false);
            this.panel26.ResumeLayout(false);
            this.panel24.ResumeLayout(false);
            this.pnlFootnote.ResumeLayout(false);
            this.pnlDeleteVal.ResumeLayout(false);
            this.panel17.ResumeLayout(false);
            this.pnlAddDeleteRow.ResumeLayout(false);
            this.panel22.ResumeLayout(false);
            this.panel22.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
