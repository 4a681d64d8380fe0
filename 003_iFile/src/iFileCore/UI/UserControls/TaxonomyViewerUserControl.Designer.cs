using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using TaxonomyLoader;
using System.IO;
using iFile.iFileCore.Classes;
using iFile.iFileCustom.Utility;
using Worksheet = Microsoft.Office.Interop.Excel.Worksheet;
using iFile.iFileCore.Utility;
using System.Drawing;

namespace iFile.iFileCore.UI.UserControls
{
    public partial class TaxonomyViewerUserControl : UserControl
    {
        private TaxonomyManaging txm = new TaxonomyManaging();
        TaxonomyHelper txh = new TaxonomyHelper();
        bool syncLink = false;
        bool exactMatch = false;
        public static string Srchtxt;
        private ActionAutoTag aat = new ActionAutoTag();
        bool isStep2Complete = false;
        bool isStep1Complete = false;
        bool isSearchFound = false;
        bool showResWindow = false;

        private TabPage objTbPgEle;
        private TabPage objTbPgLbl;
        private TabPage objTbPgDef;
        private TabPage objTbPgImp;
        private TabPage objTbPgTuple;
        private TabPage objTbPgCT;

        private System.Windows.Forms.TextBox txtTaxPath;
        private System.Windows.Forms.SplitContainer splitContainer5;
        private System.Windows.Forms.ComboBox comboBox1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TabControl tabControl2;
        private System.Windows.Forms.TabPage tbPgElDet;
        private System.Windows.Forms.PropertyGrid prpGrdElDet;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ContextMenuStrip ctxMnuStrRtClick;
        private System.Windows.Forms.ToolStripMenuItem selectAllChildrenToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deselectAllToolStripMenuItem;
        private System.Windows.Forms.Panel panel6;
        private System.Windows.Forms.Panel panel7;
        private System.Windows.Forms.CheckBox chkDt;
        private System.Windows.Forms.CheckBox chkSyncLink;
        private System.Windows.Forms.Button btnBrw;
        private System.Windows.Forms.Button btnRel;
        private System.Windows.Forms.CheckBox chkCalc;
        private System.Windows.Forms.CheckBox chkSort;
        private System.Windows.Forms.TabPage tbPgRef;
        private System.Windows.Forms.CheckBox chkExpAll;
        private System.Windows.Forms.TextBox txtRefDet;

        private bool doneByDoubleClick = false;
        private System.Windows.Forms.CheckBox chkHttpPath;
        private System.Windows.Forms.TextBox txtHttpPath;
        private System.Windows.Forms.Panel panel10;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tbPgLbl;
        private System.Windows.Forms.TreeView trvwLab;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.ComboBox cmbxLblRole;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.ComboBox cmbxLblFile;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ComboBox cmbxLabLang;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TabPage tbPgPres;
        public System.Windows.Forms.TreeView trvwPres;
        private System.Windows.Forms.Panel panel3;
        public System.Windows.Forms.ComboBox cmbxPrsLink;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TabPage tbPgCal;
        private System.Windows.Forms.TreeView trVwCalc;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.ComboBox cmbxCalLink;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TabPage tbPgDef;
        private System.Windows.Forms.TreeView trVwDef;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.ComboBox cmbxDefLink;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TabPage tbPgImp;
        private System.Windows.Forms.TreeView trVwImp;
        private System.Windows.Forms.TabPage tbPgTpl;
        private System.Windows.Forms.TreeView trVwTuple;
        private System.Windows.Forms.TabPage tbPgArcDet;
        private System.Windows.Forms.PropertyGrid prpGrdArcDet;
        private System.Windows.Forms.Button btnSearch;
        private TabPage tabPage1;
        private TreeView trVwDataTyps;
        private Panel panel8;
        private ComboBox cmbxCusTypSchFile;
        private Label label10;
        private TabPage tbPgSrch;
        private TextBox txtSearch;
        private ListBox lsBxSrchRes;
        private Button btnSrch;
        private TextBox txtNewSearch;
        private Button btnNewSearch;
        private Label label11;
        public ComboBox cmbxNewPrsLink;
        public ComboBox cmbxNewCalcLink;
        private TabPage tbPgEl;
        private TreeView trvwSchema;
        private Panel panel1;
        private Label label2;
        private Panel panel9;
        private ComboBox cmbxSchemaFile;
        private Label label12;
        private Panel panel11;
        private Panel panel12;
        public TreeView trvwResult;

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public TaxonomyViewerUserControl()
        {
            try
            {
                InitializeComponent();

                iFile.iFileCustom.UI.Forms.BaseForm.IntializeValuesCommon(this);

                if (CommonData._PROJECTCONFIG.ProjectMode == ProjectModeKeys.Package)
                {
                    chkCalc.Visible = false;
                    chkSort.Visible = false;
                }

                cmbxCalLink.DropDownHeight = 300;
                cmbxDefLink.DropDownHeight = 300;
                cmbxPrsLink.DropDownHeight = 300;

                txtTaxPath.Text = TaxonomyManaging._DTS.EntryPath;

                chkDt.Checked = true;
                chkSort.Checked = true;
                chkCalc.Checked = true;

                TaxonomyHelper.m_font = this.trvwPres.Font;

                // Get the language from the app config file
                string strLang = System.Configuration.ConfigurationManager.AppSettings["labelLang"];
                string[] arrLangs = strLang.Split(':');
                cmbxLabLang.DataSource = arrLangs;

                // Populate the Schema File combo box
                List<string> files = this.txm.GetSchemaFileNames(true);
                files.Insert(0, "ALL");
                cmbxSchemaFile.DataSource = files;

                // Populate the Label File combo box
                List<string> lblFiles = this.txm.GetLabelFileNames();
                lblFiles.Insert(0, "ALL");
                cmbxLblFile.DataSource = lblFiles;

                chkSyncLink.Checked = false;

                List<TaxonomyManaging.ExtendedLink>
                    prsLinks = this.txm.GetExtendedLinks("http://www.xbrl.org/2003/role/presentationLinkbaseRef");
                prsLinks.Add(new TaxonomyManaging.ExtendedLink() { RoleUri = "ALL", Title = "ALL" });

                cmbxPrsLink.DisplayMember = "Title";
                cmbxPrsLink.DataSource = prsLinks;

                List<TaxonomyManaging.ExtendedLink>
                    clcLinks = this.txm.GetExtendedLinks("http://www.xbrl.org/2003/role/calculationLinkbaseRef");
                clcLinks.Add(new TaxonomyManaging.ExtendedLink() { RoleUri = "ALL", Title = "ALL" });

                cmbxCalLink.DisplayMember = "Title";
                cmbxCalLink.DataSource = clcLinks;

                List<TaxonomyManaging.ExtendedLink>
                    defLinks = this.txm.GetExtendedLinks("http://www.xbrl.org/2003/role/definitionLinkbaseRef");
                defLinks.Add(new TaxonomyManaging.ExtendedLink() { RoleUri = "ALL", Title = "ALL" });

                cmbxDefLink.DisplayMember = "Title";
                cmbxDefLink.DataSource = defLinks;

                chkSyncLink.Checked = true;

                string taxFileName = TaxonomyManaging._DTS.EntryPath;

                string[] tmp = taxFileName.Split('/');
                taxFileName = tmp[tmp.Length - 1];

                tmp = taxFileName.Split('\\');
                taxFileName = tmp[tmp.Length - 1];

                TreeNode trn = txh.GetImportTree(taxFileName);
                trVwImp.Nodes.Add(trn);

                trn.Expand();

                TreeNode trntuple = txh.GetTupleTree("ALL");
                trVwTuple.Nodes.Add(trntuple);

                List<string> CusTypFiles = this.txm.GetSchemaFileNames(false);
                CusTypFiles.Insert(0, "ALL");
                cmbxCusTypSchFile.DataSource = CusTypFiles;

                if (CommonData._PROJECTCONFIG.ProjectMode == ProjectModeKeys.Package)
                {
                    btnRel.Visible = false;
                    btnBrw.Visible = false;
                }
            }
            catch
            {
            }
        }

        private void cmbxSchemaFile_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cmbxSchemaFile.SelectedIndex < 0)
                return;
            string schemaFile = cmbxSchemaFile.SelectedValue.ToString();
            if (schemaFile == "ALL")
            {
                schemaFile = "";
            }

            this.trvwSchema.Nodes.Clear();
            List<XsdElement> els = txm.GetSchemaElements(schemaFile);
            foreach (XsdElement e1 in els)
            {
                TreeNode trn = new TreeNode(e1.Name);
                trn.Tag = e1;
                trvwSchema.Nodes.Add(trn);
            }
            trvwSchema.Focus();
        }

        private void cmbxLblFile_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cmbxLblFile.SelectedIndex < 0)
                return;
            if (cmbxLabLang.SelectedIndex < 0)
                return;
            string labelFile = cmbxLblFile.SelectedValue.ToString();
            if (labelFile == "ALL")
            {
                labelFile = "";
            }
            this.trvwLab.Nodes.Clear();
            string lang = cmbxLabLang.SelectedValue.ToString();
            List<TaxonomyLoader.LabelArc> labels = this.txm.GetLabelArcs(labelFile, "", "");
            labels.Sort();
            foreach (TaxonomyLoader.LabelArc label in labels)
            {
                TreeNode trn = new TreeNode(label.LabelValue);
                trn.Tag = label;
                trvwLab.Nodes.Add(trn);
            }
            trvwLab.Focus();
        }

        private void cmbxPrsLink_SelectedIndexChanged(object sender, EventArgs e)
        {
            ComboBox cmb = sender as ComboBox;
            if (cmb.SelectedIndex < 0 || this.syncLink==true)
                return;
            string linkname = (cmb.SelectedValue as TaxonomyManaging.ExtendedLink).RoleUri;
            this.trvwPres.Nodes.Clear();
            
            if (linkname == "ALL")
            {
                List<TaxonomyLoader.TaxonomyManaging.ExtendedLink> links =
                    cmb.DataSource as List<TaxonomyLoader.TaxonomyManaging.ExtendedLink>;
                foreach (TaxonomyLoader.TaxonomyManaging.ExtendedLink link in links)
                {
                    if (link.RoleUri == "ALL")
                        continue;
                    TreeNode trn = txh.GetPresentationTree(link.RoleUri);
                    this.trvwPres.Nodes.Add(trn);
                }
            }

            else
            {
                if (chkSyncLink.Checked)
                {
                    SyncLoadExtendLinks(linkname);
                }
                else
                {
                    TreeNode trn = txh.GetPresentationTree(linkname);
                    this.trvwPres.Nodes.Add(trn);
                    trn.Expand();
                    foreach (TreeNode tn in trn.Nodes)
                        tn.Expand();
                    trvwPres.SelectedNode = trn;
                }
            }

            if ((CommonData.ShowTrvwExpanded))
            { this.trvwPres.ExpandAll(); }

            this.trvwPres.Focus();
        }

        private void cmbxCalLink_SelectedIndexChanged(object sender, EventArgs e)
        {
            ComboBox cmb = sender as ComboBox;
            if (cmb.SelectedIndex < 0 || this.syncLink==true)
                return;
            string linkname = (cmb.SelectedValue as TaxonomyManaging.ExtendedLink).RoleUri;
            this.trVwCalc.Nodes.Clear();
            
            if (linkname == "ALL")
            {
                List<TaxonomyLoader.TaxonomyManaging.ExtendedLink> links =
                    cmb.DataSource as List<TaxonomyLoader.TaxonomyManaging.ExtendedLink>;
                foreach (TaxonomyLoader.TaxonomyManaging.ExtendedLink link in links)
                {
                    if (link.RoleUri == "ALL")
                        continue;
                    TreeNode trn = txh.GetCalculationTree(link.RoleUri);
                    this.trVwCalc.Nodes.Add(trn);
                }
            }

            else
            {
                if (chkSyncLink.Checked)
                {
                    SyncLoadExtendLinks(linkname);
                }
                else
                {
                    TreeNode trn = txh.GetCalculationTree(linkname);
                    this.trVwCalc.Nodes.Add(trn);
                    trn.Expand();
                    foreach (TreeNode tn in trn.Nodes)
                        tn.Expand();
                    trVwCalc.SelectedNode = trn;
                }
            }

            if ((CommonData.ShowTrvwExpanded))
            { this.trVwCalc.ExpandAll(); }
            
            this.trVwCalc.Focus();
        }

        private void cmbxDefLink_SelectedIndexChanged(object sender, EventArgs e)
        {
            ComboBox cmb = this.cmbxDefLink;
            if (cmb.SelectedIndex < 0 || this.syncLink==true)
                return;
            string linkname = (cmb.SelectedValue as TaxonomyManaging.ExtendedLink).RoleUri;
            this.trVwDef.Nodes.Clear();
            if (linkname == "ALL")
            {
                List<TaxonomyLoader.TaxonomyManaging.ExtendedLink> links =
                    cmb.DataSource as List<TaxonomyLoader.TaxonomyManaging.ExtendedLink>;
                foreach (TaxonomyLoader.TaxonomyManaging.ExtendedLink link in links)
                {
                    if (link.RoleUri == "ALL")
                        continue;
                    TreeNode trn = txh.GetDefinitionTree(link.RoleUri);
                    this.trVwDef.Nodes.Add(trn);
                }
            }
            else
            {
                if (chkSyncLink.Checked)
                {
                    SyncLoadExtendLinks(linkname);
                }
                else
                {
                    TreeNode trn = txh.GetDefinitionTree(linkname);
                    this.trVwDef.Nodes.Add(trn);
                    trn.Expand();
                    foreach (TreeNode tn in trn.Nodes)
                        tn.Expand();
                    trVwDef.SelectedNode = trn;
                }
            }

            if ((CommonData.ShowTrvwExpanded))
            { this.trVwDef.ExpandAll(); }
            
            this.trVwDef.Focus();
        }

        private void cmbxCusTypSchFile_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cmbxCusTypSchFile.SelectedIndex < 0)
                return;
            string schemaFile = cmbxCusTypSchFile.SelectedValue.ToString();
            if (schemaFile == "ALL")
            {
                schemaFile = "";
            }

            this.trVwDataTyps.Nodes.Clear();
            foreach (CustomItemType ctyp in TaxonomyLoader.TaxonomyManaging._DTS.CustType)
            {
                if (schemaFile != "")
                {
                    if (ctyp.SchemaFileName != schemaFile)
                    {
                        continue;
                    }
                }
                TreeNode trn = new TreeNode(ctyp.ItemTye);
                trn.Tag = ctyp;
                this.trVwDataTyps.Nodes.Add(trn);
            }
            this.trVwDataTyps.Focus();
        }

        private void lsBxSrchRes_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lsBxSrchRes.SelectedIndex >= 0 && lsBxSrchRes.SelectedItem.ToString()!="No Result Found")
            {
                System.Collections.Generic.KeyValuePair<string, List<string>> srchRes =
                    (System.Collections.Generic.KeyValuePair<string, List<string>>)this.lsBxSrchRes.SelectedItem;
                List<string> srchResVal = srchRes.Value;
                string linkRole = srchRes.Key;
                List<TaxonomyLoader.TaxonomyManaging.ExtendedLink> exlinks = null;

                if (srchRes.Key.Contains(" :Presentation"))
                {
                    this.tabControl1.SelectedTab = tbPgPres;
                    linkRole = linkRole.Replace(" :Presentation", "");
                    exlinks = (List<TaxonomyLoader.TaxonomyManaging.ExtendedLink>)cmbxPrsLink.DataSource;
                }
                if (srchRes.Key.Contains(" :Calculation"))
                {
                    this.tabControl1.SelectedTab = tbPgCal;
                    linkRole = linkRole.Replace(" :Calculation", "");
                    exlinks = (List<TaxonomyLoader.TaxonomyManaging.ExtendedLink>)cmbxCalLink.DataSource;
                }
                if (srchRes.Key.Contains(" :Defination"))
                {
                    this.tabControl1.SelectedTab = tbPgDef;
                    linkRole = linkRole.Replace(" :Defination", "");
                    exlinks = (List<TaxonomyLoader.TaxonomyManaging.ExtendedLink>)cmbxDefLink.DataSource;
                }

                int index;
                for (index = 0; index < exlinks.Count; index++)
                {
                    if (linkRole == exlinks[index].RoleUri.ToString())
                        break;
                }

                if (srchRes.Key.Contains(" :Presentation"))
                {
                    this.cmbxPrsLink.SelectedItem = null;
                    this.cmbxPrsLink.SelectedItem = exlinks[index];

                    for (int i = 0; i < (this.trvwPres.Nodes.Count); i++)
                    {
                        TreeNode trn1 = trvwPres.Nodes[i];
                        HighlightTreeRec(trn1);
                    }
                }
                if (srchRes.Key.Contains(" :Calculation"))
                {
                    this.cmbxCalLink.SelectedItem = null;
                    this.cmbxCalLink.SelectedItem = exlinks[index];

                    for (int i = 0; i < (this.trVwCalc.Nodes.Count); i++)
                    {
                        TreeNode trn1 = trVwCalc.Nodes[i];
                        HighlightTreeRec(trn1);
                    }
                }
                if (srchRes.Key.Contains(" :Defination"))
                {
                    this.cmbxDefLink.SelectedItem = null;
                    this.cmbxDefLink.SelectedItem = exlinks[index];

                    for (int i = 0; i < (this.trVwDef.Nodes.Count); i++)
                    {
                        TreeNode trn1 = trVwDef.Nodes[i];
                        HighlightTreeRec(trn1);
                    }
                }
            }
        }

        private void chkDt_CheckedChanged(object sender, EventArgs e)
        {
            if (this.chkDt.Checked)
            {
                this.chkDt.Text = "Details ON";
            }
            else
            {
                this.chkDt.Text = "Details OFF";
            }
        }

        private void chkSyncLink_CheckedChanged(object sender, EventArgs e)
        {
            if (this.chkSyncLink.Checked)
            {
                this.chkSyncLink.Text = "Sync Link ON";
            }
            else
            {
                this.chkSyncLink.Text = "Sync Link OFF";
            }
        }

        private void chkSort_CheckedChanged(object sender, EventArgs e)
        {
            CommonData.DoSorting = this.chkSort.Checked;
        }

        private void chkCalc_CheckedChanged(object sender, EventArgs e)
        {
            CommonData.DoCalculation = this.chkCalc.Checked;
        }

        private void chkExpAll_CheckedChanged(object sender, EventArgs e)
        {
            CommonData.ShowTrvwExpanded = this.chkExpAll.Checked;
        }

        private void chkHttpPath_CheckedChanged(object sender, EventArgs e)
        {
            if (chkHttpPath.Checked)
            {
                this.txtHttpPath.Enabled = true;
                this.txtTaxPath.Enabled = false;
                btnBrw.Enabled = false;
            }
            else
            {
                this.txtHttpPath.Enabled = false;
                this.txtTaxPath.Enabled = true;
                btnBrw.Enabled = true;
            }
        }

        private void prpGrdElDet_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            this.prpGrdElDet.SelectedGridItem.PropertyDescriptor.SetValue(this.prpGrdElDet.SelectedObject, e.OldValue);
        }

        private void prpGrdArcDet_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            this.prpGrdArcDet.SelectedGridItem.PropertyDescriptor.SetValue(this.prpGrdArcDet.SelectedObject, e.OldValue);

        }

        private void trvwSchema_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (this.trvwSchema.SelectedNode == null) return;
            this.prpGrdElDet.SelectedObject = null;
            this.prpGrdArcDet.SelectedObject = null;
            if (chkDt.Checked)
            {
                XsdElement xel = this.trvwSchema.SelectedNode.Tag as XsdElement;
                this.prpGrdElDet.SelectedObject = xel;
            }
        }

        private void trvwLab_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (this.trvwLab.SelectedNode == null) return;
            this.prpGrdElDet.SelectedObject = null;
            this.prpGrdArcDet.SelectedObject = null;
            if (chkDt.Checked)
            {
                LabelArc lbl = this.trvwLab.SelectedNode.Tag as LabelArc;
                this.prpGrdArcDet.SelectedObject = lbl;
                XsdElement ele = txm.GetElementDetailByHref(lbl.FromHref);
                this.prpGrdElDet.SelectedObject = ele;
            }
        }

        private void trvwPres_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (this.trvwPres.SelectedNode == null) return;
            this.prpGrdElDet.SelectedObject = null;
            this.prpGrdArcDet.SelectedObject = null;
            this.txtRefDet.Text = "NA";
            if (chkDt.Checked)
            {
                object o = this.trvwPres.SelectedNode.Tag;
                if (o==null) 
                { 
                    return; 
                }
                PresentationArc praArc = o as PresentationArc;
                XsdElement ele = txm.GetElementDetailByHref(praArc.ToHref);
                ReferenceNode refn = txm.GetReferenceDetailByHref(praArc.ToHref);
                this.prpGrdElDet.SelectedObject = ele;
                this.prpGrdArcDet.SelectedObject = praArc;

                if (refn != null)
                {
                    this.txtRefDet.Text = refn.GetRefString();
                }
            }
        }

        private void trVwCalc_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (this.trVwCalc.SelectedNode == null) return;
            this.prpGrdElDet.SelectedObject = null;
            this.prpGrdArcDet.SelectedObject = null;
            if (chkDt.Checked)
            {
                object o = this.trVwCalc.SelectedNode.Tag;
                if (o == null) 
                { 
                    return; 
                }
                CalculationArc pnp = o as CalculationArc;
                XsdElement ele = txm.GetElementDetailByHref(pnp.ToHref);
                this.prpGrdElDet.SelectedObject = ele;
                this.prpGrdArcDet.SelectedObject = pnp;
            }
        }

        private void trVwDef_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (this.trVwDef.SelectedNode == null) return;
            this.prpGrdElDet.SelectedObject = null;
            this.prpGrdArcDet.SelectedObject = null;
            if (chkDt.Checked)
            {
                object o = this.trVwDef.SelectedNode.Tag;
                if (o == null) 
                { 
                    return; 
                }
                DefinitionArc pnp = o as DefinitionArc;
                XsdElement ele = txm.GetElementDetailByHref(pnp.ToHref);
                this.prpGrdElDet.SelectedObject = ele;
                this.prpGrdArcDet.SelectedObject = pnp;
            }
        }

        private void trVwDataTyps_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (this.trVwDataTyps.SelectedNode == null) return;
            this.prpGrdElDet.SelectedObject = null;
            this.prpGrdArcDet.SelectedObject = null;
            if (chkDt.Checked)
            {
                CustomItemType refType = this.trVwDataTyps.SelectedNode.Tag as CustomItemType;

                this.prpGrdElDet.SelectedObject = refType;
            }
        }

        private void CheckAllChildNodes(TreeNode trn)
        {
            if (trn.Tag != null)
            {
                PresentationArc pra = trn.Tag as PresentationArc;
                XsdElement ele = txm.GetElementDetailByHref(pra.ToHref);
                if (ele.SubstitutionGroup == "http://xbrl.org/2005/xbrldt:hypercubeItem" || 
                    ele.SubstitutionGroup == "http://xbrl.org/2005/xbrldt:dimensionItem")
                {
                    return;
                }
            }

            trn.Checked = true;

            foreach (TreeNode tn in trn.Nodes)
            {
                this.CheckAllChildNodes(tn);
            }
        }

        private void UncheckAllChildNodes(TreeNode trn)
        {
            trn.Checked = false;

            foreach (TreeNode tn in trn.Nodes)
            {
                this.UncheckAllChildNodes(tn);
            }
        }

        private void CheckParentNode(TreeNode trn)
        {
            trn.Checked = true;

            if (trn.Parent != null)
            {
                CheckParentNode(trn.Parent);
            }
        }

        private void CheckParentForCheckedNodes(TreeNode trn)
        {
            if (trn.Checked)
            {
                CheckParentNode(trn);
            }

            foreach (TreeNode tn in trn.Nodes)
            {
                this.CheckParentForCheckedNodes(tn);
            }
        }

        private void ClearAllCheckedNodes(TreeNode treeNode)
        {
            treeNode.Checked = false;

            foreach (TreeNode tn in treeNode.Nodes)
            {
                this.ClearAllCheckedNodes(tn);
            }
        }

        private bool DeleteUncheckedNodes(ref TreeNode trnSl)
        {
            if (!trnSl.Checked)
            {
                trnSl.Remove();
                return true;
            }
            else
            {
                for (int i = 0; i < trnSl.Nodes.Count; i++)
                {
                    TreeNode trn = trnSl.Nodes[i];
                    if (DeleteUncheckedNodes(ref trn))
                    {
                        i--;
                    }
                }
                return false;
            }
        }

        private void trvwPres_ItemDrag(object sender, ItemDragEventArgs e)
        {
        }

        private void trVwCalc_ItemDrag(object sender, ItemDragEventArgs e)
        {
        }

        private void trVwDef_ItemDrag(object sender, ItemDragEventArgs e)
        {
        }

        private void trvwPres_MouseClick(object sender, MouseEventArgs e)
        {
            TreeNode trn = this.trvwPres.GetNodeAt(e.X, e.Y);
            if (trn != null)
            {
                this.trvwPres.SelectedNode = trn;
            }
        }

        private void trvwSchema_MouseClick(object sender, MouseEventArgs e)
        {
            TreeNode trn = this.trvwSchema.GetNodeAt(e.X, e.Y);
            if (trn != null)
            {
                this.trvwSchema.SelectedNode = trn;
            }
        }

        private void trvwLab_MouseClick(object sender, MouseEventArgs e)
        {
            TreeNode trn = this.trvwLab.GetNodeAt(e.X, e.Y);
            if (trn != null)
            {
                this.trvwLab.SelectedNode = trn;
            }
        }

        private void trVwCalc_MouseClick(object sender, MouseEventArgs e)
        {
            TreeNode trn = this.trVwCalc.GetNodeAt(e.X, e.Y);
            if (trn != null)
            {
                this.trVwCalc.SelectedNode = trn;
            }
        }

        private void trVwDef_MouseClick(object sender, MouseEventArgs e)
        {
            TreeNode trn = this.trVwDef.GetNodeAt(e.X, e.Y);
            if (trn != null)
            {
                this.trVwDef.SelectedNode = trn;
            }
        }

        private void btnBrw_Click(object sender, EventArgs e)
        {
            DialogResult dr = MessageBox.Show("Do you really want to load another taxonomy? Existing template may not work with another taxonmy",
                "Confirm Taxonomy Change", MessageBoxButtons.OKCancel);
            if (dr == DialogResult.Cancel)
            {
                return;
            }
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Title = "Please select a XBRL schema file";
            ofd.Filter = "(Schema Files)|*.xsd";
            DialogResult dresult = ofd.ShowDialog();
            if (dresult == DialogResult.OK)
            {
                if ((Path.GetExtension(ofd.FileName)).ToLower() == ".xsd")
                {
                    this.txtTaxPath.Text = ofd.FileName;
                }
            }
        }

        private void btnSrch_Click(object sender, EventArgs e)
        {
            string srch = txtSearch.Text;
            if (srch.Trim(' ').Length < 3)
            {
                MessageBox.Show("Please enter three or more characters", "Error", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            this.lsBxSrchRes.DataSource = null;
            this.lsBxSrchRes.Items.Clear();
            this.lsBxSrchRes.Items.Add("Searching ...");
            this.lsBxSrchRes.Update();
            TaxonomySearch tsx = new TaxonomySearch();
            tsx.SearchPresentation(txtSearch.Text);
            this.lsBxSrchRes.Items.Clear();
            if (tsx == null || tsx.hs == null || tsx.hs.Count == 0)
            {
                this.lsBxSrchRes.Items.Add("No Result Found");
                this.lsBxSrchRes.DataSource = null;
                return;
            }

            Srchtxt = txtSearch.Text;

            this.lsBxSrchRes.DataSource = new System.Windows.Forms.BindingSource(tsx.hs, null);
            this.lsBxSrchRes.DisplayMember = "Key";
        }

        private void ResetHighlighter(TreeNode tn, System.Drawing.Color highlighter)
        {
            tn.BackColor = highlighter;
            foreach (TreeNode tn1 in tn.Nodes)
                ResetHighlighter(tn1, highlighter);
        }

        private void btnNewSearch_Click(object sender, EventArgs e)
        {
            //Start Processing
            this.trvwResult.Visible = false;
            Srchtxt = this.txtNewSearch.Text.Trim();
            if (Srchtxt.StartsWith("\"") && Srchtxt.EndsWith("\""))
            {
                exactMatch = true;
                Srchtxt = Srchtxt.Trim('\"');
            }
            else
            {
                Srchtxt = Srchtxt.ToLower();
                exactMatch = false;
            }
            
            //Clear the selection for all trees
            foreach (TreeNode tn in trvwPres.Nodes)
                ResetHighlighter(tn, System.Drawing.Color.White);
            foreach (TreeNode tn in trVwCalc.Nodes)
                ResetHighlighter(tn, System.Drawing.Color.White);

            if (string.IsNullOrEmpty(Srchtxt)) return;
            isSearchFound = false;
            isStep2Complete = false;
            bool isSearchFoundInStep3 = false;
            isStep1Complete = false;
            showResWindow = false;

            iFile.iFileCustom.Classes.DataStructure.DelimitersForLabelSplitCheck = CommonData.LoadDelimiters();

            //Loop for all elements in presentation tree
            Step1Search();

            List<string> eleIds = aat.GetElementTagFromSynonymMaster(Srchtxt, 75);
            foreach (string elementId in eleIds)
            {
                Step2Search(elementId, false);

                //another enchancement, find in calculation tree all usage
                if (!isStep2Complete)
                {
                    isSearchFoundInStep3 = Step3Search(elementId);
                }
            }

            Step3SearchForLabel(Srchtxt);
            if (showResWindow)
            {
                this.trvwResult.Visible = true;
            }
            
            if (!isSearchFound)
            {
                string tstr = "";
                tstr = MessageResource.GEN_01;
                tstr = tstr.Replace("['input text']", "'" + this.txtNewSearch.Text + "'");
                MsgBox.Show(tstr, MessageBoxIcon.Information);            
            }
        }

        private void selectAllChildrenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (this.tabControl1.SelectedIndex == 0 || this.tabControl1.SelectedIndex == 1)
            {
                return;
            }

            TreeNode trn = null;
            if (this.tabControl1.SelectedIndex == 2)
            {
                trn = trvwPres.SelectedNode;
            }

            if (trn != null)
            {
                foreach (TreeNode tn in trn.Nodes)
                {
                    this.CheckAllChildNodes(tn);
                }
            }
        }

        private void deselectAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (this.tabControl1.SelectedIndex == 0 || this.tabControl1.SelectedIndex == 1)
            {
                return;
            }

            TreeNode trn = null;
            if (this.tabControl1.SelectedIndex == 2)
            {
                trn = trvwPres.SelectedNode;
            }

            if (trn != null)
            {
                foreach (TreeNode tn in trn.Nodes)
                {
                    this.UncheckAllChildNodes(tn);
                }
            }
        }

        public void LoadNewPresentation(List<TaxonomyLoader.TaxonomyManaging.ExtendedLink> prsLinks)
        {
            this.trvwResult.Visible = false;
            cmbxNewPrsLink.DisplayMember = "Title";
            cmbxNewPrsLink.DataSource = prsLinks;
            cmbxNewCalcLink.DisplayMember = "Title";
            cmbxNewCalcLink.DataSource = prsLinks;

            if (prsLinks == null || prsLinks.Count <= 0)
                return;
            this.cmbxNewPrsLink.SelectedIndex = 0;
            trvwPres.CheckBoxes = false;
            this.cmbxPrsLink_SelectedIndexChanged(cmbxNewPrsLink, null);
            this.cmbxNewCalcLink.SelectedIndex = 0;
            trVwCalc.CheckBoxes = false;
            this.cmbxCalLink_SelectedIndexChanged(cmbxNewCalcLink, null);
        }

        public void SelectExtendedLink(string exLinkRoleUri, Worksheet ws)
        {
            this.trvwResult.Visible = false;

            List<TaxonomyLoader.TaxonomyManaging.ExtendedLink> exLinks = this.cmbxNewPrsLink.DataSource as List<TaxonomyLoader.TaxonomyManaging.ExtendedLink>;
            int linkIndex = exLinks.FindIndex(p => p.RoleUri == exLinkRoleUri);
            if (linkIndex == -1) return;
            cmbxNewPrsLink.SelectedIndex = linkIndex;
            cmbxNewCalcLink.SelectedIndex = linkIndex;

            MinimumTaggingBL mtbl = new MinimumTaggingBL();
            List<MinimumTagSheetsMinimumTagSheetElement> mins = null;
            MinimumTagSheetsMinimumTagSheet mtse = null;
            if(mtbl.IsMinimumTaggingPresentInExtLink(exLinkRoleUri, ref mtse))
            {
                if (mtse != null)
                {
                    mins = mtse.Element;
                }

                if (mins != null)
                {
                    this.trvwPres.CheckBoxes = false;
                    this.trVwCalc.CheckBoxes = false;
                    this.ctxMnuStrRtClick.Visible = false;

                    TreeNode prelowNode = trvwPres.Nodes[0];
                    mtbl.SetMinimumTaggingTreeView(prelowNode, mins, ws, false);
                    this.trvwPres.Update();
                }
            }
            else
            {
                this.trvwPres.CheckBoxes = false;
                this.trVwCalc.CheckBoxes = false;
                this.ctxMnuStrRtClick.Visible = false;

                this.trvwPres.Nodes[0].Expand();
                foreach (TreeNode tn in this.trvwPres.Nodes[0].Nodes)
                {
                    tn.Expand();
                }
            }
        }

        private void SyncLoadExtendLinks(string linkname)
        {
            syncLink = true;
            List<TaxonomyLoader.TaxonomyManaging.ExtendedLink> prslinks =
                cmbxPrsLink.DataSource as List<TaxonomyLoader.TaxonomyManaging.ExtendedLink>;
            if (prslinks != null)
            {
                for (int i = 0; i < prslinks.Count; i++)
                {
                    if (prslinks[i].RoleUri == linkname)
                    {
                        trvwPres.Nodes.Clear();
                        cmbxPrsLink.SelectedIndex = i;
                        TreeNode trn = txh.GetPresentationTree(linkname);
                        this.trvwPres.Nodes.Add(trn);
                        trn.Expand();
                        foreach (TreeNode tn in trn.Nodes)
                            tn.Expand();
                        trvwPres.SelectedNode = trn;
                        break;
                    }
                }
            }
          
            List<TaxonomyLoader.TaxonomyManaging.ExtendedLink> 
                calinks = cmbxCalLink.DataSource as List<TaxonomyLoader.TaxonomyManaging.ExtendedLink>;
            if (calinks != null)
            {
                for (int i = 0; i < calinks.Count; i++)
                {
                    if (calinks[i].RoleUri == linkname)
                    {
                        trVwCalc.Nodes.Clear();
                        cmbxCalLink.SelectedIndex = i;
                        TreeNode trn = txh.GetCalculationTree(linkname);
                        this.trVwCalc.Nodes.Add(trn);
                        trn.Expand();
                        foreach (TreeNode tn in trn.Nodes)
                            tn.Expand();
                        trVwCalc.SelectedNode = trn;
                        break;
                    }
                }
            }
          
            List<TaxonomyLoader.TaxonomyManaging.ExtendedLink>
                deflinks = cmbxDefLink.DataSource as List<TaxonomyLoader.TaxonomyManaging.ExtendedLink>;
            if (deflinks != null)
            {
                for (int i = 0; i < deflinks.Count; i++)
                {
                    if (deflinks[i].RoleUri == linkname)
                    {
                        trVwDef.Nodes.Clear();
                        cmbxDefLink.SelectedIndex = i;
                        TreeNode trn = txh.GetDefinitionTree(linkname);
                        this.trVwDef.Nodes.Add(trn);
                        trn.Expand();
                        foreach (TreeNode tn in trn.Nodes)
                            tn.Expand();
                        trVwDef.SelectedNode = trn;
                        break;
                    }
                }
            }
            syncLink = false;
        }

        /// <summary>
        /// Step 1 Search for perfect match using the whole word phrase
        /// </summary>
        private void Step1Search()
        {
            foreach (TreeNode tn in this.trvwPres.Nodes)
            {
                this.Step1SearchRec(tn);
            }
            foreach (TreeNode tn in this.trVwCalc.Nodes)
            {
                this.Step1SearchRec(tn);
            }            
        }

        private void Step1SearchRec(TreeNode tn)
        {
            if (tn.Tag != null)
            {
                if (MatchString(tn.Text, Srchtxt))
                {
                    this.HighlightSearch(tn, System.Drawing.Color.Yellow);
                    isStep1Complete = true;
                }
            }

            foreach (TreeNode tn1 in tn.Nodes)
            {
                this.Step1SearchRec(tn1);
            }
        }

        private void Step2Search(string eleId, bool forStep3)
        {
            foreach (TreeNode tn in this.trvwPres.Nodes)
            {
                this.step2SearchRec(tn, eleId, forStep3);
            }
            foreach (TreeNode tn in this.trVwCalc.Nodes)
            {
                this.step2SearchRec(tn, eleId, forStep3);
            }
        }

        private void step2SearchRec(TreeNode tn, string eleId, bool forStep3)
        {
            string ahref = null;
            if (tn.Tag != null)
            {
                if(tn.Tag.GetType() == typeof(PresentationArc))
                {
                    ahref = (tn.Tag as PresentationArc).ToHref;
                }
                else if (tn.Tag.GetType() == typeof(CalculationArc))
                {
                    ahref = (tn.Tag as CalculationArc).ToHref;
                }
            }

            if (ahref != null &&
                ahref.ElementId() == eleId)
            {
                isStep2Complete = true;
                if (forStep3)
                {
                    this.HighlightSearch(tn, System.Drawing.Color.Tomato);
                }
                else
                {
                    this.HighlightSearch(tn, System.Drawing.Color.Violet);
                }
            }

            foreach (TreeNode tn1 in tn.Nodes)
            {
                this.step2SearchRec(tn1, eleId, forStep3);
            }
        }

        private bool Step3SearchForLabel(string label)
        {
            foreach (TaxonomyLoader.CalculationLinkbase clb in TaxonomyLoader.TaxonomyManaging._DTS.CalculationLinkbases)
            {
                foreach (TaxonomyLoader.CalculationLink cl in clb.CalculationLinks)
                {
                    foreach (TaxonomyLoader.CalculationArc pa in cl.CalcArcs)
                    {
                        string hue = Step3SearchForLabelRec(pa, label, pa.ToHref.ElementId());
                        if (!string.IsNullOrEmpty(hue))
                        {
                            LoadTrvwResult(cl.Role, hue);
                            showResWindow = true;
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        private string Step3SearchForLabelRec(TaxonomyLoader.CalculationArc ca, string label, string ultimateCalcParent)
        {
            bool isStep3 = false;
            List<TaxonomyLoader.LabelArc> lla = txm.GetLabelArcs(string.Empty, ca.ToHref, string.Empty);
            foreach (TaxonomyLoader.LabelArc val in lla)
            {
                if (!string.IsNullOrEmpty(val.LabelValue) && aat.MatchPartialString(val.LabelValue, label, 100)
                    && ca.ToHref.ElementId() == ultimateCalcParent)
                {
                    isStep3 = true;
                    break;
                }
            }

            if (isStep3)
            {
                isStep2Complete = false;
                this.Step2Search(ultimateCalcParent, true);
                if (isStep2Complete)
                {
                    return ca.ToHref;
                }
            }

            foreach (TaxonomyLoader.CalculationArc tmp in ca.Children)
            {
                string ret = Step3SearchForLabelRec(tmp, label, ultimateCalcParent);
                if (!string.IsNullOrEmpty(ret))
                {
                    return ret;
                }
            }
            return "";
        }

        private void LoadTrvwResult(string calLinkRole, string elementHref)
        {
            if (string.IsNullOrEmpty(calLinkRole) || string.IsNullOrEmpty(elementHref))
                { return; }
            TreeNode tn = txh.GetCalculationTree(calLinkRole);
            trvwResult.CheckBoxes = false;
            trvwResult.Nodes.Clear();
            trvwResult.Nodes.Add(tn);
            if (tn != null)
            {
                tn.Expand();
            }
            foreach (TreeNode trn in trvwResult.Nodes)
            {
                step2SearchRec(trn, elementHref.ElementId(), true);
            }
        }

        private bool Step3Search(string eleId)
        {
            foreach (TaxonomyLoader.CalculationLinkbase clb in TaxonomyLoader.TaxonomyManaging._DTS.CalculationLinkbases)
            {
                foreach (TaxonomyLoader.CalculationLink cl in clb.CalculationLinks)
                {
                    foreach (TaxonomyLoader.CalculationArc pa in cl.CalcArcs)
                    {
                        string hue = Step3SearchRec(pa, eleId, pa.ToHref.ElementId());
                        if (!string.IsNullOrEmpty(hue))
                        {
                            LoadTrvwResult(cl.Role, hue);
                            showResWindow = true;
                            return true;
                        }
                    }
                }
            }
            return false;
        }
        
        private string Step3SearchRec(TaxonomyLoader.CalculationArc ca, string eleId, string ultimateCalcParent)
        {
            if (ca.ToHref.ElementId() == eleId)
            {
                isStep2Complete = false;
                this.Step2Search(ultimateCalcParent, true);
                if (isStep2Complete)
                {
                    return ca.ToHref;
                }
            }
            foreach (TaxonomyLoader.CalculationArc tmp in ca.Children)
            {
                string ret = Step3SearchRec(tmp, eleId, ultimateCalcParent);
                if (!string.IsNullOrEmpty(ret))
                {
                    return ret;
                }
            }
            return "";
        }

        private void HighlightSearch(TreeNode res, System.Drawing.Color highlighter)
        {
            res.BackColor = Color.FromArgb(192, 187, 131);
            TreeNode tmp = res;
            while (tmp.Parent != null)
            {
                tmp.Expand();
                tmp = tmp.Parent;
            }

            res.TreeView.Select();
            res.TreeView.SelectedNode = res;
            res.TreeView.SelectedNode = null;
            isSearchFound = true;
        }

        #region Search Functions
        private void HighlightTreeRec(System.Windows.Forms.TreeNode tn)
        {
            if (MatchString(tn.Text, Srchtxt))
            {
                HighLightSearchItem(ref tn);
            }

            for (int i = 0; i < tn.Nodes.Count; i++)
            {
                TreeNode trn1 = tn.Nodes[i];
                HighlightTreeRec(trn1);
            }
        }

        private void HighLightSearchItem(ref TreeNode trn1)
        {
            trn1.ForeColor = System.Drawing.Color.Red;

            TreeNode trn = trn1;

            while (trn.Parent != null)
            {
                trn.Parent.Expand();
                trn = trn.Parent;
            }
            trn.Expand();
        }

        public Boolean MatchString(string Source, string strMatch)
        {
            if (exactMatch)
            {
                if (Source == strMatch)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                Source = Source.ToLower();
                string[] match = strMatch.Split(' ');
                int max = match.Count();
                for (int i = 0; i < max; i++)
                {
                    if (!Source.ToLower().Contains(match[i]))
                    {
                        return false;
                    }
                    else
                    {
                        Source = Source.Remove(Source.IndexOf(match[i]), match[i].Length);
                    }
                }
                return true;
            }
        }
        #endregion

        public void HideExtraTabs()
        {
            if (tabControl1.TabPages.Contains(tbPgEl))
            {
                this.objTbPgEle = this.tbPgEl;
                this.objTbPgImp = this.tbPgImp;
                this.objTbPgLbl = this.tbPgLbl;
                this.objTbPgDef = this.tbPgDef;
                this.objTbPgTuple = this.tbPgTpl;
                this.objTbPgCT = this.tabPage1;

                this.tabControl1.TabPages.Remove(this.tbPgEl);
                this.tabControl1.TabPages.Remove(this.tbPgImp);
                this.tabControl1.TabPages.Remove(this.tbPgLbl);
                this.tabControl1.TabPages.Remove(this.tbPgDef);
                this.tabControl1.TabPages.Remove(this.tbPgTpl);
                this.tabControl1.TabPages.Remove(this.tabPage1);
            }
        }

        public void ShowExtraTabs()
        {
            if (!tabControl1.TabPages.Contains(tbPgEl))
            {
                this.tabControl1.TabPages.Insert(0, this.objTbPgLbl);
                this.tabControl1.TabPages.Insert(0, this.objTbPgEle);
                this.tabControl1.TabPages.Insert(4, this.objTbPgCT);
                this.tabControl1.TabPages.Insert(4, this.objTbPgTuple);
                this.tabControl1.TabPages.Insert(4, this.objTbPgImp);
                this.tabControl1.TabPages.Insert(4, this.objTbPgDef);
            }
        }

        private void btnApply_Click(object sender, EventArgs e)
        {
            Worksheet ws = CommonData._WORKBOOK.Application.ActiveSheet as Worksheet;

            SheetEditorBL seb = new SheetEditorBL();
            SheetDetails sd = seb.GetSheetDetails(ws.Name, false, false);
            if (sd.SheetID == "" || sd.SheetID == null)
            {
                return;
            }
            TaxonomyLoader.TaxonomyManaging.ExtendedLink exlnk = (TaxonomyLoader.TaxonomyManaging.ExtendedLink)this.cmbxNewPrsLink.SelectedItem;
            if (exlnk == null || exlnk.RoleUri.ToLower() != sd.ExtendedLink.ToLower())
            {
                return;
            }
            bool isMinTagAvailable = false;
            MinimumTaggingBL mtbl = new MinimumTaggingBL();
            List<MinimumTagSheetsMinimumTagSheetElement> mins = null;
            MinimumTagSheetsMinimumTagSheet mtse = null;
            if (mtbl.IsMinimumTaggingPresentInExtLink(sd.ExtendedLink, ref mtse))
            {
                mins = mtse.Element;

                if (mins != null)
                {
                    isMinTagAvailable = true;
                }
            }
            if (isMinTagAvailable)
            {
                TreeNode tmpNode = (TreeNode)trvwPres.Nodes[0].Clone();

                tmpNode = (TreeNode)tmpNode.Clone();
                TaxVwSelect tvxCtl = new TaxVwSelect();
                List<LayoutTreeNode> ltns = tvxCtl.GetTreeNodeListForPresentationLink(sd.ExtendedLink, false, true, true);
                for (int i = 0; i < ltns.Count; i++)
                {
                    bool AbsPrimEl = true;
                    TreeNode trn = ltns[i].LytTreeNode;
                    Dictionary<string, List<TreeNode>> eleChecked = new Dictionary<string, List<TreeNode>>();
                    eleChecked = mtbl.GetElementsAddDeleteInLayout(ref trn, ws, i, ltns[i].AbsPrimEl, ref AbsPrimEl, ltns[i].RowsToHide);
                }
            }
        }

        private void NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            doneByDoubleClick = true;
            if (e.Node.Tag != null)
            {
                PrimaryElement elToSelect = null;
                if (e.Node.Tag.GetType() == typeof(PresentationArc))
                {
                    PresentationArc pa = e.Node.Tag as PresentationArc;

                    elToSelect = new PrimaryElement();
                    elToSelect.ElHref = pa.ToHref;
                    elToSelect.LabelRole = pa.PreferredLabel;
                    elToSelect.LabelValue = e.Node.Text;
                }
                else
                {
                    if (e.Node.Tag.GetType() == typeof(CalculationArc))
                    {
                        CalculationArc ca = e.Node.Tag as CalculationArc;

                        elToSelect = new PrimaryElement();
                        elToSelect.ElHref = ca.ToHref;
                        elToSelect.LabelRole = "http://www.xbrl.org/2003/role/label";
                        elToSelect.LabelValue = e.Node.Text;
                    }
                }
                if (elToSelect != null)
                {
                    iFile.iFileCustom.Utility.CommonUtilExcel.SelectElementOnTemplate(elToSelect, null);
                }
            }
        }

        private void BeforeCollapse(object sender, TreeViewCancelEventArgs e)
        {
            if (doneByDoubleClick)
            {
                e.Cancel = true;
                doneByDoubleClick = false;
            }
        }

        private void BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            if (doneByDoubleClick)
            {
                e.Cancel = true;
                doneByDoubleClick = false;
            }
        }

        private void txtNewSearch_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                this.btnNewSearch.PerformClick();
                e.Handled = true;
            }
        }

        private void ctxMnuStrRtClick_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            e.Cancel = true;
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.ctxMnuStrRtClick = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.selectAllChildrenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deselectAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.txtTaxPath = new System.Windows.Forms.TextBox();
            this.splitContainer5 = new System.Windows.Forms.SplitContainer();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tbPgEl = new System.Windows.Forms.TabPage();
            this.trvwSchema = new System.Windows.Forms.TreeView();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel9 = new System.Windows.Forms.Panel();
            this.cmbxSchemaFile = new System.Windows.Forms.ComboBox();
            this.label12 = new System.Windows.Forms.Label();
            this.tbPgLbl = new System.Windows.Forms.TabPage();
            this.trvwLab = new System.Windows.Forms.TreeView();
            this.panel2 = new System.Windows.Forms.Panel();
            this.cmbxLblRole = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.cmbxLblFile = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.cmbxLabLang = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.tbPgPres = new System.Windows.Forms.TabPage();
            this.panel12 = new System.Windows.Forms.Panel();
            this.trvwPres = new System.Windows.Forms.TreeView();
            this.trvwResult = new System.Windows.Forms.TreeView();
            this.panel3 = new System.Windows.Forms.Panel();
            this.label7 = new System.Windows.Forms.Label();
            this.cmbxNewPrsLink = new System.Windows.Forms.ComboBox();
            this.cmbxPrsLink = new System.Windows.Forms.ComboBox();
            this.tbPgCal = new System.Windows.Forms.TabPage();
            this.trVwCalc = new System.Windows.Forms.TreeView();
            this.panel4 = new System.Windows.Forms.Panel();
            this.cmbxNewCalcLink = new System.Windows.Forms.ComboBox();
            this.cmbxCalLink = new System.Windows.Forms.ComboBox();
            this.label8 = new System.Windows.Forms.Label();
            this.tbPgDef = new System.Windows.Forms.TabPage();
            this.trVwDef = new System.Windows.Forms.TreeView();
            this.panel5 = new System.Windows.Forms.Panel();
            this.cmbxDefLink = new System.Windows.Forms.ComboBox();
            this.label9 = new System.Windows.Forms.Label();
            this.tbPgImp = new System.Windows.Forms.TabPage();
            this.trVwImp = new System.Windows.Forms.TreeView();
            this.tbPgTpl = new System.Windows.Forms.TabPage();
            this.trVwTuple = new System.Windows.Forms.TreeView();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.trVwDataTyps = new System.Windows.Forms.TreeView();
            this.panel8 = new System.Windows.Forms.Panel();
            this.cmbxCusTypSchFile = new System.Windows.Forms.ComboBox();
            this.label10 = new System.Windows.Forms.Label();
            this.tabControl2 = new System.Windows.Forms.TabControl();
            this.tbPgElDet = new System.Windows.Forms.TabPage();
            this.prpGrdElDet = new System.Windows.Forms.PropertyGrid();
            this.tbPgArcDet = new System.Windows.Forms.TabPage();
            this.prpGrdArcDet = new System.Windows.Forms.PropertyGrid();
            this.tbPgRef = new System.Windows.Forms.TabPage();
            this.txtRefDet = new System.Windows.Forms.TextBox();
            this.tbPgSrch = new System.Windows.Forms.TabPage();
            this.txtSearch = new System.Windows.Forms.TextBox();
            this.lsBxSrchRes = new System.Windows.Forms.ListBox();
            this.btnSrch = new System.Windows.Forms.Button();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.panel6 = new System.Windows.Forms.Panel();
            this.panel11 = new System.Windows.Forms.Panel();
            this.label11 = new System.Windows.Forms.Label();
            this.btnNewSearch = new System.Windows.Forms.Button();
            this.txtNewSearch = new System.Windows.Forms.TextBox();
            this.panel10 = new System.Windows.Forms.Panel();
            this.btnRel = new System.Windows.Forms.Button();
            this.txtHttpPath = new System.Windows.Forms.TextBox();
            this.btnBrw = new System.Windows.Forms.Button();
            this.chkHttpPath = new System.Windows.Forms.CheckBox();
            this.panel7 = new System.Windows.Forms.Panel();
            this.chkExpAll = new System.Windows.Forms.CheckBox();
            this.chkCalc = new System.Windows.Forms.CheckBox();
            this.chkSort = new System.Windows.Forms.CheckBox();
            this.chkDt = new System.Windows.Forms.CheckBox();
            this.chkSyncLink = new System.Windows.Forms.CheckBox();
            this.btnSearch = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.ctxMnuStrRtClick.SuspendLayout();
            this.splitContainer5.Panel1.SuspendLayout();
            this.splitContainer5.Panel2.SuspendLayout();
            this.splitContainer5.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tbPgEl.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel9.SuspendLayout();
            this.tbPgLbl.SuspendLayout();
            this.panel2.SuspendLayout();
            this.tbPgPres.SuspendLayout();
            this.panel12.SuspendLayout();
            this.panel3.SuspendLayout();
            this.tbPgCal.SuspendLayout();
            this.panel4.SuspendLayout();
            this.tbPgDef.SuspendLayout();
            this.panel5.SuspendLayout();
            this.tbPgImp.SuspendLayout();
            this.tbPgTpl.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.panel8.SuspendLayout();
            this.tabControl2.SuspendLayout();
            this.tbPgElDet.SuspendLayout();
            this.tbPgArcDet.SuspendLayout();
            this.tbPgRef.SuspendLayout();
            this.tbPgSrch.SuspendLayout();
            this.panel6.SuspendLayout();
            this.panel11.SuspendLayout();
            this.panel10.SuspendLayout();
            this.panel7.SuspendLayout();
            this.SuspendLayout();
            // 
            // ctxMnuStrRtClick
            // 
            this.ctxMnuStrRtClick.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.selectAllChildrenToolStripMenuItem,
            this.deselectAllToolStripMenuItem});
            this.ctxMnuStrRtClick.Name = "contextMenuStrip1";
            this.ctxMnuStrRtClick.Size = new System.Drawing.Size(198, 48);
            this.ctxMnuStrRtClick.Opening += new System.ComponentModel.CancelEventHandler(this.ctxMnuStrRtClick_Opening);
            // 
            // selectAllChildrenToolStripMenuItem
            // 
            this.selectAllChildrenToolStripMenuItem.Name = "selectAllChildrenToolStripMenuItem";
            this.selectAllChildrenToolStripMenuItem.Size = new System.Drawing.Size(197, 22);
            this.selectAllChildrenToolStripMenuItem.Text = "Select all child nodes";
            this.selectAllChildrenToolStripMenuItem.Click += new System.EventHandler(this.selectAllChildrenToolStripMenuItem_Click);
            // 
            // deselectAllToolStripMenuItem
            // 
            this.deselectAllToolStripMenuItem.Name = "deselectAllToolStripMenuItem";
            this.deselectAllToolStripMenuItem.Size = new System.Drawing.Size(197, 22);
            this.deselectAllToolStripMenuItem.Text = "Deselect all child nodes";
            this.deselectAllToolStripMenuItem.Click += new System.EventHandler(this.deselectAllToolStripMenuItem_Click);
            // 
            // txtTaxPath
            // 
            this.txtTaxPath.BackColor = System.Drawing.Color.White;
            this.txtTaxPath.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtTaxPath.Location = new System.Drawing.Point(0, 0);
            this.txtTaxPath.Name = "txtTaxPath";
            this.txtTaxPath.ReadOnly = true;
            this.txtTaxPath.Size = new System.Drawing.Size(414, 20);
            this.txtTaxPath.TabIndex = 1;
            this.txtTaxPath.Visible = false;
            // 
            // splitContainer5
            // 
            this.splitContainer5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer5.Location = new System.Drawing.Point(0, 35);
            this.splitContainer5.Name = "splitContainer5";
            this.splitContainer5.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer5.Panel1
            // 
            this.splitContainer5.Panel1.Controls.Add(this.tabControl1);
            // 
            // splitContainer5.Panel2
            // 
            this.splitContainer5.Panel2.Controls.Add(this.tabControl2);
            this.splitContainer5.Panel2Collapsed = true;
            this.splitContainer5.Size = new System.Drawing.Size(467, 620);
            this.splitContainer5.SplitterDistance = 455;
            this.splitContainer5.TabIndex = 14;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tbPgEl);
            this.tabControl1.Controls.Add(this.tbPgLbl);
            this.tabControl1.Controls.Add(this.tbPgPres);
            this.tabControl1.Controls.Add(this.tbPgCal);
            this.tabControl1.Controls.Add(this.tbPgDef);
            this.tabControl1.Controls.Add(this.tbPgImp);
            this.tabControl1.Controls.Add(this.tbPgTpl);
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(467, 620);
            this.tabControl1.TabIndex = 0;
            // 
            // tbPgEl
            // 
            this.tbPgEl.Controls.Add(this.trvwSchema);
            this.tbPgEl.Controls.Add(this.panel1);
            this.tbPgEl.Location = new System.Drawing.Point(4, 22);
            this.tbPgEl.Name = "tbPgEl";
            this.tbPgEl.Padding = new System.Windows.Forms.Padding(3);
            this.tbPgEl.Size = new System.Drawing.Size(459, 594);
            this.tbPgEl.TabIndex = 0;
            this.tbPgEl.Text = "Elements";
            this.tbPgEl.UseVisualStyleBackColor = true;
            // 
            // trvwSchema
            // 
            this.trvwSchema.Dock = System.Windows.Forms.DockStyle.Fill;
            this.trvwSchema.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.trvwSchema.Location = new System.Drawing.Point(3, 30);
            this.trvwSchema.Name = "trvwSchema";
            this.trvwSchema.Size = new System.Drawing.Size(453, 561);
            this.trvwSchema.TabIndex = 3;
            this.trvwSchema.AfterSelect += trvwSchema_AfterSelect;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.panel9);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(3, 3);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(453, 27);
            this.panel1.TabIndex = 2;
            // 
            // panel9
            // 
            this.panel9.Controls.Add(this.cmbxSchemaFile);
            this.panel9.Controls.Add(this.label12);
            this.panel9.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel9.Location = new System.Drawing.Point(0, 0);
            this.panel9.Name = "panel9";
            this.panel9.Size = new System.Drawing.Size(453, 27);
            this.panel9.TabIndex = 3;
            // 
            // cmbxSchemaFile
            // 
            this.cmbxSchemaFile.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cmbxSchemaFile.DropDownHeight = 300;
            this.cmbxSchemaFile.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbxSchemaFile.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmbxSchemaFile.FormattingEnabled = true;
            this.cmbxSchemaFile.IntegralHeight = false;
            this.cmbxSchemaFile.Location = new System.Drawing.Point(65, 0);
            this.cmbxSchemaFile.Name = "cmbxSchemaFile";
            this.cmbxSchemaFile.Size = new System.Drawing.Size(388, 23);
            this.cmbxSchemaFile.TabIndex = 1;
            this.cmbxSchemaFile.SelectedIndexChanged += new System.EventHandler(this.cmbxSchemaFile_SelectedIndexChanged);
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Dock = System.Windows.Forms.DockStyle.Left;
            this.label12.Location = new System.Drawing.Point(0, 0);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(65, 13);
            this.label12.TabIndex = 0;
            this.label12.Text = "Schema File";
            // 
            // tbPgLbl
            // 
            this.tbPgLbl.Controls.Add(this.trvwLab);
            this.tbPgLbl.Controls.Add(this.panel2);
            this.tbPgLbl.Location = new System.Drawing.Point(4, 22);
            this.tbPgLbl.Name = "tbPgLbl";
            this.tbPgLbl.Padding = new System.Windows.Forms.Padding(3);
            this.tbPgLbl.Size = new System.Drawing.Size(459, 594);
            this.tbPgLbl.TabIndex = 4;
            this.tbPgLbl.Text = "Labels";
            this.tbPgLbl.UseVisualStyleBackColor = true;
            // 
            // trvwLab
            // 
            this.trvwLab.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.trvwLab.Dock = System.Windows.Forms.DockStyle.Fill;
            this.trvwLab.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.trvwLab.Location = new System.Drawing.Point(3, 35);
            this.trvwLab.Name = "trvwLab";
            this.trvwLab.Size = new System.Drawing.Size(453, 556);
            this.trvwLab.TabIndex = 4;
            this.trvwLab.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.trvwLab_AfterSelect);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.cmbxLblRole);
            this.panel2.Controls.Add(this.label6);
            this.panel2.Controls.Add(this.cmbxLblFile);
            this.panel2.Controls.Add(this.label5);
            this.panel2.Controls.Add(this.cmbxLabLang);
            this.panel2.Controls.Add(this.label3);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(3, 3);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(453, 32);
            this.panel2.TabIndex = 3;
            // 
            // cmbxLblRole
            // 
            this.cmbxLblRole.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbxLblRole.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmbxLblRole.FormattingEnabled = true;
            this.cmbxLblRole.Location = new System.Drawing.Point(58, 36);
            this.cmbxLblRole.Name = "cmbxLblRole";
            this.cmbxLblRole.Size = new System.Drawing.Size(276, 23);
            this.cmbxLblRole.TabIndex = 3;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(3, 37);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(58, 13);
            this.label6.TabIndex = 2;
            this.label6.Text = "Label Role";
            // 
            // cmbxLblFile
            // 
            this.cmbxLblFile.DropDownHeight = 300;
            this.cmbxLblFile.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbxLblFile.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmbxLblFile.FormattingEnabled = true;
            this.cmbxLblFile.IntegralHeight = false;
            this.cmbxLblFile.Location = new System.Drawing.Point(58, 3);
            this.cmbxLblFile.Name = "cmbxLblFile";
            this.cmbxLblFile.Size = new System.Drawing.Size(387, 23);
            this.cmbxLblFile.TabIndex = 1;
            this.cmbxLblFile.SelectedIndexChanged += new System.EventHandler(this.cmbxLblFile_SelectedIndexChanged);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(340, 39);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(45, 13);
            this.label5.TabIndex = 13;
            this.label5.Text = "xml:lang";
            // 
            // cmbxLabLang
            // 
            this.cmbxLabLang.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbxLabLang.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmbxLabLang.FormattingEnabled = true;
            this.cmbxLabLang.Location = new System.Drawing.Point(386, 36);
            this.cmbxLabLang.Name = "cmbxLabLang";
            this.cmbxLabLang.Size = new System.Drawing.Size(59, 23);
            this.cmbxLabLang.TabIndex = 12;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(3, 6);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(52, 13);
            this.label3.TabIndex = 0;
            this.label3.Text = "Label File";
            // 
            // tbPgPres
            // 
            this.tbPgPres.Controls.Add(this.panel12);
            this.tbPgPres.Controls.Add(this.panel3);
            this.tbPgPres.Location = new System.Drawing.Point(4, 22);
            this.tbPgPres.Name = "tbPgPres";
            this.tbPgPres.Padding = new System.Windows.Forms.Padding(3);
            this.tbPgPres.Size = new System.Drawing.Size(459, 594);
            this.tbPgPres.TabIndex = 1;
            this.tbPgPres.Text = "Presentation";
            this.tbPgPres.UseVisualStyleBackColor = true;
            // 
            // panel12
            // 
            this.panel12.Controls.Add(this.trvwPres);
            this.panel12.Controls.Add(this.trvwResult);
            this.panel12.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel12.Location = new System.Drawing.Point(3, 30);
            this.panel12.Name = "panel12";
            this.panel12.Size = new System.Drawing.Size(453, 561);
            this.panel12.TabIndex = 4;
            // 
            // trvwPres
            // 
            this.trvwPres.CheckBoxes = true;
            this.trvwPres.ContextMenuStrip = this.ctxMnuStrRtClick;
            this.trvwPres.Dock = System.Windows.Forms.DockStyle.Fill;
            this.trvwPres.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.trvwPres.HideSelection = false;
            this.trvwPres.Location = new System.Drawing.Point(0, 0);
            this.trvwPres.Name = "trvwPres";
            this.trvwPres.Size = new System.Drawing.Size(453, 384);
            this.trvwPres.TabIndex = 1;
            this.trvwPres.NodeMouseDoubleClick += NodeMouseDoubleClick;
            this.trvwPres.BeforeExpand += BeforeExpand;
            this.trvwPres.BeforeCollapse += BeforeCollapse;
            this.trvwPres.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.trvwPres_AfterSelect);
            // 
            // trvwResult
            // 
            this.trvwResult.CheckBoxes = true;
            this.trvwResult.ContextMenuStrip = this.ctxMnuStrRtClick;
            this.trvwResult.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.trvwResult.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.trvwResult.HideSelection = false;
            this.trvwResult.Location = new System.Drawing.Point(0, 384);
            this.trvwResult.Name = "trvwResult";
            this.trvwResult.Size = new System.Drawing.Size(453, 177);
            this.trvwResult.TabIndex = 2;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.label7);
            this.panel3.Controls.Add(this.cmbxNewPrsLink);
            this.panel3.Controls.Add(this.cmbxPrsLink);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel3.Location = new System.Drawing.Point(3, 3);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(453, 27);
            this.panel3.TabIndex = 3;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Dock = System.Windows.Forms.DockStyle.Left;
            this.label7.Location = new System.Drawing.Point(0, 0);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(75, 13);
            this.label7.TabIndex = 0;
            this.label7.Text = "Extended Link";
            // 
            // cmbxNewPrsLink
            // 
            this.cmbxNewPrsLink.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbxNewPrsLink.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbxNewPrsLink.Enabled = false;
            this.cmbxNewPrsLink.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmbxNewPrsLink.FormattingEnabled = true;
            this.cmbxNewPrsLink.Location = new System.Drawing.Point(75, 0);
            this.cmbxNewPrsLink.Name = "cmbxNewPrsLink";
            this.cmbxNewPrsLink.Size = new System.Drawing.Size(378, 23);
            this.cmbxNewPrsLink.TabIndex = 2;
            this.cmbxNewPrsLink.SelectedIndexChanged += new System.EventHandler(this.cmbxPrsLink_SelectedIndexChanged);
            // 
            // cmbxPrsLink
            // 
            this.cmbxPrsLink.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbxPrsLink.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbxPrsLink.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmbxPrsLink.FormattingEnabled = true;
            this.cmbxPrsLink.Location = new System.Drawing.Point(75, 0);
            this.cmbxPrsLink.Name = "cmbxPrsLink";
            this.cmbxPrsLink.Size = new System.Drawing.Size(378, 23);
            this.cmbxPrsLink.TabIndex = 1;
            this.cmbxPrsLink.Visible = false;
            this.cmbxPrsLink.SelectedIndexChanged += new System.EventHandler(this.cmbxPrsLink_SelectedIndexChanged);
            // 
            // tbPgCal
            // 
            this.tbPgCal.Controls.Add(this.trVwCalc);
            this.tbPgCal.Controls.Add(this.panel4);
            this.tbPgCal.Location = new System.Drawing.Point(4, 22);
            this.tbPgCal.Name = "tbPgCal";
            this.tbPgCal.Padding = new System.Windows.Forms.Padding(3);
            this.tbPgCal.Size = new System.Drawing.Size(459, 594);
            this.tbPgCal.TabIndex = 2;
            this.tbPgCal.Text = "Calculation";
            this.tbPgCal.UseVisualStyleBackColor = true;
            // 
            // trVwCalc
            // 
            this.trVwCalc.CheckBoxes = true;
            this.trVwCalc.Dock = System.Windows.Forms.DockStyle.Fill;
            this.trVwCalc.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.trVwCalc.HideSelection = false;
            this.trVwCalc.Location = new System.Drawing.Point(3, 30);
            this.trVwCalc.Name = "trVwCalc";
            this.trVwCalc.Size = new System.Drawing.Size(453, 561);
            this.trVwCalc.TabIndex = 1;
            this.trVwCalc.NodeMouseDoubleClick += NodeMouseDoubleClick;
            this.trVwCalc.BeforeExpand += BeforeExpand;
            this.trVwCalc.BeforeCollapse += BeforeCollapse;
            this.trVwCalc.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.trVwCalc_AfterSelect);
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.cmbxNewCalcLink);
            this.panel4.Controls.Add(this.cmbxCalLink);
            this.panel4.Controls.Add(this.label8);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel4.Location = new System.Drawing.Point(3, 3);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(453, 27);
            this.panel4.TabIndex = 4;
            // 
            // cmbxNewCalcLink
            // 
            this.cmbxNewCalcLink.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbxNewCalcLink.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbxNewCalcLink.Enabled = false;
            this.cmbxNewCalcLink.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmbxNewCalcLink.FormattingEnabled = true;
            this.cmbxNewCalcLink.Location = new System.Drawing.Point(80, 0);
            this.cmbxNewCalcLink.Name = "cmbxNewCalcLink";
            this.cmbxNewCalcLink.Size = new System.Drawing.Size(372, 23);
            this.cmbxNewCalcLink.TabIndex = 3;
            this.cmbxNewCalcLink.SelectedIndexChanged += new System.EventHandler(this.cmbxCalLink_SelectedIndexChanged);
            // 
            // cmbxCalLink
            // 
            this.cmbxCalLink.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cmbxCalLink.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbxCalLink.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmbxCalLink.FormattingEnabled = true;
            this.cmbxCalLink.Location = new System.Drawing.Point(75, 0);
            this.cmbxCalLink.Name = "cmbxCalLink";
            this.cmbxCalLink.Size = new System.Drawing.Size(378, 23);
            this.cmbxCalLink.TabIndex = 1;
            this.cmbxCalLink.Visible = false;
            this.cmbxCalLink.SelectedIndexChanged += new System.EventHandler(this.cmbxCalLink_SelectedIndexChanged);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Dock = System.Windows.Forms.DockStyle.Left;
            this.label8.Location = new System.Drawing.Point(0, 0);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(75, 13);
            this.label8.TabIndex = 0;
            this.label8.Text = "Extended Link";
            // 
            // tbPgDef
            // 
            this.tbPgDef.Controls.Add(this.trVwDef);
            this.tbPgDef.Controls.Add(this.panel5);
            this.tbPgDef.Location = new System.Drawing.Point(4, 22);
            this.tbPgDef.Name = "tbPgDef";
            this.tbPgDef.Padding = new System.Windows.Forms.Padding(3);
            this.tbPgDef.Size = new System.Drawing.Size(459, 594);
            this.tbPgDef.TabIndex = 3;
            this.tbPgDef.Text = "Definition";
            this.tbPgDef.UseVisualStyleBackColor = true;
            // 
            // trVwDef
            // 
            this.trVwDef.CheckBoxes = true;
            this.trVwDef.Dock = System.Windows.Forms.DockStyle.Fill;
            this.trVwDef.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.trVwDef.HideSelection = false;
            this.trVwDef.Location = new System.Drawing.Point(3, 30);
            this.trVwDef.Name = "trVwDef";
            this.trVwDef.Size = new System.Drawing.Size(453, 561);
            this.trVwDef.TabIndex = 1;
            this.trVwDef.NodeMouseDoubleClick += NodeMouseDoubleClick;
            this.trVwDef.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.trVwDef_AfterSelect);
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.cmbxDefLink);
            this.panel5.Controls.Add(this.label9);
            this.panel5.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel5.Location = new System.Drawing.Point(3, 3);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(453, 27);
            this.panel5.TabIndex = 5;
            // 
            // cmbxDefLink
            // 
            this.cmbxDefLink.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cmbxDefLink.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbxDefLink.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmbxDefLink.FormattingEnabled = true;
            this.cmbxDefLink.Location = new System.Drawing.Point(75, 0);
            this.cmbxDefLink.Name = "cmbxDefLink";
            this.cmbxDefLink.Size = new System.Drawing.Size(378, 23);
            this.cmbxDefLink.TabIndex = 1;
            this.cmbxDefLink.SelectedIndexChanged += new System.EventHandler(this.cmbxDefLink_SelectedIndexChanged);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Dock = System.Windows.Forms.DockStyle.Left;
            this.label9.Location = new System.Drawing.Point(0, 0);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(75, 13);
            this.label9.TabIndex = 0;
            this.label9.Text = "Extended Link";
            // 
            // tbPgImp
            // 
            this.tbPgImp.Controls.Add(this.trVwImp);
            this.tbPgImp.Location = new System.Drawing.Point(4, 22);
            this.tbPgImp.Name = "tbPgImp";
            this.tbPgImp.Padding = new System.Windows.Forms.Padding(3);
            this.tbPgImp.Size = new System.Drawing.Size(459, 594);
            this.tbPgImp.TabIndex = 5;
            this.tbPgImp.Text = "Imports";
            this.tbPgImp.UseVisualStyleBackColor = true;
            // 
            // trVwImp
            // 
            this.trVwImp.Dock = System.Windows.Forms.DockStyle.Fill;
            this.trVwImp.HideSelection = false;
            this.trVwImp.Location = new System.Drawing.Point(3, 3);
            this.trVwImp.Name = "trVwImp";
            this.trVwImp.Size = new System.Drawing.Size(453, 588);
            this.trVwImp.TabIndex = 0;
            // 
            // tbPgTpl
            // 
            this.tbPgTpl.Controls.Add(this.trVwTuple);
            this.tbPgTpl.Location = new System.Drawing.Point(4, 22);
            this.tbPgTpl.Name = "tbPgTpl";
            this.tbPgTpl.Padding = new System.Windows.Forms.Padding(3);
            this.tbPgTpl.Size = new System.Drawing.Size(459, 594);
            this.tbPgTpl.TabIndex = 7;
            this.tbPgTpl.Text = "Tuples";
            this.tbPgTpl.UseVisualStyleBackColor = true;
            // 
            // trVwTuple
            // 
            this.trVwTuple.Dock = System.Windows.Forms.DockStyle.Fill;
            this.trVwTuple.HideSelection = false;
            this.trVwTuple.Location = new System.Drawing.Point(3, 3);
            this.trVwTuple.Name = "trVwTuple";
            this.trVwTuple.Size = new System.Drawing.Size(453, 588);
            this.trVwTuple.TabIndex = 3;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.trVwDataTyps);
            this.tabPage1.Controls.Add(this.panel8);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(459, 594);
            this.tabPage1.TabIndex = 8;
            this.tabPage1.Text = "Complex Types";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // trVwDataTyps
            // 
            this.trVwDataTyps.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.trVwDataTyps.Dock = System.Windows.Forms.DockStyle.Fill;
            this.trVwDataTyps.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.trVwDataTyps.Location = new System.Drawing.Point(3, 30);
            this.trVwDataTyps.Name = "trVwDataTyps";
            this.trVwDataTyps.Size = new System.Drawing.Size(453, 561);
            this.trVwDataTyps.TabIndex = 5;
            this.trVwDataTyps.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.trVwDataTyps_AfterSelect);
            // 
            // panel8
            // 
            this.panel8.Controls.Add(this.cmbxCusTypSchFile);
            this.panel8.Controls.Add(this.label10);
            this.panel8.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel8.Location = new System.Drawing.Point(3, 3);
            this.panel8.Name = "panel8";
            this.panel8.Size = new System.Drawing.Size(453, 27);
            this.panel8.TabIndex = 6;
            // 
            // cmbxCusTypSchFile
            // 
            this.cmbxCusTypSchFile.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cmbxCusTypSchFile.DropDownHeight = 300;
            this.cmbxCusTypSchFile.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbxCusTypSchFile.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmbxCusTypSchFile.FormattingEnabled = true;
            this.cmbxCusTypSchFile.IntegralHeight = false;
            this.cmbxCusTypSchFile.Location = new System.Drawing.Point(65, 0);
            this.cmbxCusTypSchFile.Name = "cmbxCusTypSchFile";
            this.cmbxCusTypSchFile.Size = new System.Drawing.Size(388, 23);
            this.cmbxCusTypSchFile.TabIndex = 1;
            this.cmbxCusTypSchFile.SelectedIndexChanged += new System.EventHandler(this.cmbxCusTypSchFile_SelectedIndexChanged);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Dock = System.Windows.Forms.DockStyle.Left;
            this.label10.Location = new System.Drawing.Point(0, 0);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(65, 13);
            this.label10.TabIndex = 0;
            this.label10.Text = "Schema File";
            // 
            // tabControl2
            // 
            this.tabControl2.Alignment = System.Windows.Forms.TabAlignment.Bottom;
            this.tabControl2.Controls.Add(this.tbPgElDet);
            this.tabControl2.Controls.Add(this.tbPgArcDet);
            this.tabControl2.Controls.Add(this.tbPgRef);
            this.tabControl2.Controls.Add(this.tbPgSrch);
            this.tabControl2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl2.Location = new System.Drawing.Point(0, 0);
            this.tabControl2.Name = "tabControl2";
            this.tabControl2.Padding = new System.Drawing.Point(6, 6);
            this.tabControl2.SelectedIndex = 0;
            this.tabControl2.Size = new System.Drawing.Size(150, 46);
            this.tabControl2.TabIndex = 0;
            this.tabControl2.Visible = false;
            // 
            // tbPgElDet
            // 
            this.tbPgElDet.Controls.Add(this.prpGrdElDet);
            this.tbPgElDet.Location = new System.Drawing.Point(4, 4);
            this.tbPgElDet.Name = "tbPgElDet";
            this.tbPgElDet.Padding = new System.Windows.Forms.Padding(3);
            this.tbPgElDet.Size = new System.Drawing.Size(142, 14);
            this.tbPgElDet.TabIndex = 0;
            this.tbPgElDet.Text = "Element Details";
            this.tbPgElDet.UseVisualStyleBackColor = true;
            // 
            // prpGrdElDet
            // 
            this.prpGrdElDet.Dock = System.Windows.Forms.DockStyle.Fill;
            this.prpGrdElDet.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.prpGrdElDet.HelpVisible = false;
            this.prpGrdElDet.Location = new System.Drawing.Point(3, 3);
            this.prpGrdElDet.Name = "prpGrdElDet";
            this.prpGrdElDet.Size = new System.Drawing.Size(136, 8);
            this.prpGrdElDet.TabIndex = 0;
            this.prpGrdElDet.ToolbarVisible = false;
            this.prpGrdElDet.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.prpGrdElDet_PropertyValueChanged);
            // 
            // tbPgArcDet
            // 
            this.tbPgArcDet.Controls.Add(this.prpGrdArcDet);
            this.tbPgArcDet.Location = new System.Drawing.Point(4, 4);
            this.tbPgArcDet.Name = "tbPgArcDet";
            this.tbPgArcDet.Padding = new System.Windows.Forms.Padding(3);
            this.tbPgArcDet.Size = new System.Drawing.Size(142, 14);
            this.tbPgArcDet.TabIndex = 1;
            this.tbPgArcDet.Text = "Arc Details";
            this.tbPgArcDet.UseVisualStyleBackColor = true;
            // 
            // prpGrdArcDet
            // 
            this.prpGrdArcDet.Dock = System.Windows.Forms.DockStyle.Fill;
            this.prpGrdArcDet.HelpVisible = false;
            this.prpGrdArcDet.Location = new System.Drawing.Point(3, 3);
            this.prpGrdArcDet.Name = "prpGrdArcDet";
            this.prpGrdArcDet.Size = new System.Drawing.Size(136, 8);
            this.prpGrdArcDet.TabIndex = 1;
            this.prpGrdArcDet.ToolbarVisible = false;
            this.prpGrdArcDet.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.prpGrdArcDet_PropertyValueChanged);
            // 
            // tbPgRef
            // 
            this.tbPgRef.Controls.Add(this.txtRefDet);
            this.tbPgRef.Location = new System.Drawing.Point(4, 4);
            this.tbPgRef.Name = "tbPgRef";
            this.tbPgRef.Padding = new System.Windows.Forms.Padding(3);
            this.tbPgRef.Size = new System.Drawing.Size(142, 14);
            this.tbPgRef.TabIndex = 4;
            this.tbPgRef.Text = "Reference Detail";
            this.tbPgRef.UseVisualStyleBackColor = true;
            // 
            // txtRefDet
            // 
            this.txtRefDet.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtRefDet.Location = new System.Drawing.Point(3, 3);
            this.txtRefDet.Multiline = true;
            this.txtRefDet.Name = "txtRefDet";
            this.txtRefDet.Size = new System.Drawing.Size(136, 8);
            this.txtRefDet.TabIndex = 0;
            // 
            // tbPgSrch
            // 
            this.tbPgSrch.Controls.Add(this.txtSearch);
            this.tbPgSrch.Controls.Add(this.lsBxSrchRes);
            this.tbPgSrch.Controls.Add(this.btnSrch);
            this.tbPgSrch.Location = new System.Drawing.Point(4, 4);
            this.tbPgSrch.Name = "tbPgSrch";
            this.tbPgSrch.Size = new System.Drawing.Size(142, 14);
            this.tbPgSrch.TabIndex = 5;
            this.tbPgSrch.Text = "Search";
            this.tbPgSrch.UseVisualStyleBackColor = true;
            // 
            // txtSearch
            // 
            this.txtSearch.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtSearch.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtSearch.Location = new System.Drawing.Point(6, 5);
            this.txtSearch.Name = "txtSearch";
            this.txtSearch.Size = new System.Drawing.Size(72, 21);
            this.txtSearch.TabIndex = 0;
            // 
            // lsBxSrchRes
            // 
            this.lsBxSrchRes.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lsBxSrchRes.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lsBxSrchRes.FormattingEnabled = true;
            this.lsBxSrchRes.ItemHeight = 15;
            this.lsBxSrchRes.Location = new System.Drawing.Point(3, 29);
            this.lsBxSrchRes.Name = "lsBxSrchRes";
            this.lsBxSrchRes.Size = new System.Drawing.Size(136, 4);
            this.lsBxSrchRes.TabIndex = 2;
            this.lsBxSrchRes.SelectedIndexChanged += new System.EventHandler(this.lsBxSrchRes_SelectedIndexChanged);
            // 
            // btnSrch
            // 
            this.btnSrch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSrch.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSrch.Location = new System.Drawing.Point(82, 2);
            this.btnSrch.Name = "btnSrch";
            this.btnSrch.Size = new System.Drawing.Size(55, 26);
            this.btnSrch.TabIndex = 1;
            this.btnSrch.Text = "Search";
            this.btnSrch.UseVisualStyleBackColor = true;
            this.btnSrch.Click += new System.EventHandler(this.btnSrch_Click);
            // 
            // comboBox1
            // 
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Location = new System.Drawing.Point(69, 6);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(377, 21);
            this.comboBox1.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Schema File";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Dock = System.Windows.Forms.DockStyle.Left;
            this.label4.Location = new System.Drawing.Point(0, 0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(61, 13);
            this.label4.TabIndex = 15;
            this.label4.Text = "Folder Path";
            this.label4.Visible = false;
            // 
            // panel6
            // 
            this.panel6.BackColor = System.Drawing.Color.Transparent;
            this.panel6.Controls.Add(this.panel11);
            this.panel6.Controls.Add(this.panel10);
            this.panel6.Controls.Add(this.panel7);
            this.panel6.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel6.Location = new System.Drawing.Point(0, 0);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(467, 35);
            this.panel6.TabIndex = 4;
            // 
            // panel11
            // 
            this.panel11.Controls.Add(this.label11);
            this.panel11.Controls.Add(this.btnNewSearch);
            this.panel11.Controls.Add(this.txtNewSearch);
            this.panel11.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel11.Location = new System.Drawing.Point(0, 0);
            this.panel11.Name = "panel11";
            this.panel11.Size = new System.Drawing.Size(467, 32);
            this.panel11.TabIndex = 23;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(2, 0);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(56, 26);
            this.label11.TabIndex = 22;
            this.label11.Text = "Taxonomy\r\nSearch";
            // 
            // btnNewSearch
            // 
            this.btnNewSearch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnNewSearch.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnNewSearch.Location = new System.Drawing.Point(408, 3);
            this.btnNewSearch.Name = "btnNewSearch";
            this.btnNewSearch.Size = new System.Drawing.Size(55, 26);
            this.btnNewSearch.TabIndex = 21;
            this.btnNewSearch.Text = "Search";
            this.btnNewSearch.UseVisualStyleBackColor = true;
            this.btnNewSearch.Click += new System.EventHandler(this.btnNewSearch_Click);
            // 
            // txtNewSearch
            // 
            this.txtNewSearch.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtNewSearch.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtNewSearch.Location = new System.Drawing.Point(64, 3);
            this.txtNewSearch.Name = "txtNewSearch";
            this.txtNewSearch.Size = new System.Drawing.Size(339, 21);
            this.txtNewSearch.TabIndex = 20;
            this.txtNewSearch.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtNewSearch_KeyDown);
            // 
            // panel10
            // 
            this.panel10.Controls.Add(this.label4);
            this.panel10.Controls.Add(this.btnRel);
            this.panel10.Controls.Add(this.txtTaxPath);
            this.panel10.Controls.Add(this.txtHttpPath);
            this.panel10.Controls.Add(this.btnBrw);
            this.panel10.Controls.Add(this.chkHttpPath);
            this.panel10.Location = new System.Drawing.Point(0, 35);
            this.panel10.Name = "panel10";
            this.panel10.Size = new System.Drawing.Size(467, 24);
            this.panel10.TabIndex = 22;
            // 
            // btnRel
            // 
            this.btnRel.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnRel.Location = new System.Drawing.Point(361, 0);
            this.btnRel.Name = "btnRel";
            this.btnRel.Size = new System.Drawing.Size(53, 24);
            this.btnRel.TabIndex = 18;
            this.btnRel.Text = "Load";
            this.btnRel.UseVisualStyleBackColor = true;
            this.btnRel.Visible = false;
            // 
            // txtHttpPath
            // 
            this.txtHttpPath.Enabled = false;
            this.txtHttpPath.Location = new System.Drawing.Point(80, 23);
            this.txtHttpPath.Name = "txtHttpPath";
            this.txtHttpPath.Size = new System.Drawing.Size(383, 20);
            this.txtHttpPath.TabIndex = 21;
            this.txtHttpPath.Visible = false;
            // 
            // btnBrw
            // 
            this.btnBrw.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnBrw.Location = new System.Drawing.Point(414, 0);
            this.btnBrw.Name = "btnBrw";
            this.btnBrw.Size = new System.Drawing.Size(53, 24);
            this.btnBrw.TabIndex = 19;
            this.btnBrw.Text = "Browse";
            this.btnBrw.UseVisualStyleBackColor = true;
            this.btnBrw.Visible = false;
            this.btnBrw.Click += new System.EventHandler(this.btnBrw_Click);
            // 
            // chkHttpPath
            // 
            this.chkHttpPath.AutoSize = true;
            this.chkHttpPath.Location = new System.Drawing.Point(3, 26);
            this.chkHttpPath.Name = "chkHttpPath";
            this.chkHttpPath.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.chkHttpPath.Size = new System.Drawing.Size(71, 17);
            this.chkHttpPath.TabIndex = 20;
            this.chkHttpPath.Text = "Http Path";
            this.chkHttpPath.UseVisualStyleBackColor = true;
            this.chkHttpPath.Visible = false;
            this.chkHttpPath.CheckedChanged += new System.EventHandler(this.chkHttpPath_CheckedChanged);
            // 
            // panel7
            // 
            this.panel7.Controls.Add(this.chkExpAll);
            this.panel7.Controls.Add(this.chkCalc);
            this.panel7.Controls.Add(this.chkSort);
            this.panel7.Controls.Add(this.chkDt);
            this.panel7.Controls.Add(this.chkSyncLink);
            this.panel7.Location = new System.Drawing.Point(0, 0);
            this.panel7.Name = "panel7";
            this.panel7.Size = new System.Drawing.Size(467, 25);
            this.panel7.TabIndex = 17;
            this.panel7.Visible = false;
            // 
            // chkExpAll
            // 
            this.chkExpAll.AutoSize = true;
            this.chkExpAll.Dock = System.Windows.Forms.DockStyle.Left;
            this.chkExpAll.Location = new System.Drawing.Point(344, 0);
            this.chkExpAll.Name = "chkExpAll";
            this.chkExpAll.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.chkExpAll.Size = new System.Drawing.Size(76, 25);
            this.chkExpAll.TabIndex = 21;
            this.chkExpAll.Text = "Expand All";
            this.chkExpAll.UseVisualStyleBackColor = true;
            this.chkExpAll.CheckedChanged += new System.EventHandler(this.chkExpAll_CheckedChanged);
            // 
            // chkCalc
            // 
            this.chkCalc.AutoSize = true;
            this.chkCalc.Dock = System.Windows.Forms.DockStyle.Left;
            this.chkCalc.Location = new System.Drawing.Point(247, 0);
            this.chkCalc.Name = "chkCalc";
            this.chkCalc.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.chkCalc.Size = new System.Drawing.Size(97, 25);
            this.chkCalc.TabIndex = 20;
            this.chkCalc.Text = "Calculation ON";
            this.chkCalc.UseVisualStyleBackColor = true;
            // 
            // chkSort
            // 
            this.chkSort.AutoSize = true;
            this.chkSort.Dock = System.Windows.Forms.DockStyle.Left;
            this.chkSort.Location = new System.Drawing.Point(169, 0);
            this.chkSort.Name = "chkSort";
            this.chkSort.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.chkSort.Size = new System.Drawing.Size(78, 25);
            this.chkSort.TabIndex = 19;
            this.chkSort.Text = "Sorting ON";
            this.chkSort.UseVisualStyleBackColor = true;
            // 
            // chkDt
            // 
            this.chkDt.AutoSize = true;
            this.chkDt.Dock = System.Windows.Forms.DockStyle.Left;
            this.chkDt.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkDt.Location = new System.Drawing.Point(92, 0);
            this.chkDt.Name = "chkDt";
            this.chkDt.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.chkDt.Size = new System.Drawing.Size(77, 25);
            this.chkDt.TabIndex = 18;
            this.chkDt.Text = "Details ON";
            this.chkDt.UseVisualStyleBackColor = true;
            this.chkDt.CheckedChanged += new System.EventHandler(this.chkDt_CheckedChanged);
            // 
            // chkSyncLink
            // 
            this.chkSyncLink.AutoSize = true;
            this.chkSyncLink.Dock = System.Windows.Forms.DockStyle.Left;
            this.chkSyncLink.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkSyncLink.Location = new System.Drawing.Point(0, 0);
            this.chkSyncLink.Name = "chkSyncLink";
            this.chkSyncLink.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.chkSyncLink.Size = new System.Drawing.Size(92, 25);
            this.chkSyncLink.TabIndex = 17;
            this.chkSyncLink.Text = "Sync Link ON";
            this.chkSyncLink.UseVisualStyleBackColor = true;
            this.chkSyncLink.CheckedChanged += new System.EventHandler(this.chkSyncLink_CheckedChanged);
            // 
            // btnSearch
            // 
            this.btnSearch.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnSearch.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSearch.Location = new System.Drawing.Point(405, 0);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new System.Drawing.Size(55, 26);
            this.btnSearch.TabIndex = 7;
            this.btnSearch.Text = "Search";
            this.btnSearch.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Dock = System.Windows.Forms.DockStyle.Left;
            this.label2.Location = new System.Drawing.Point(0, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(65, 13);
            this.label2.TabIndex = 0;
            // 
            // TaxonomyViewerUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.Controls.Add(this.splitContainer5);
            this.Controls.Add(this.panel6);
            this.MinimumSize = new System.Drawing.Size(200, 200);
            this.Name = "TaxonomyViewerUserControl";
            this.Size = new System.Drawing.Size(467, 655);
            this.ctxMnuStrRtClick.ResumeLayout(false);
            this.splitContainer5.Panel1.ResumeLayout(false);
            this.splitContainer5.Panel2.ResumeLayout(false);
            this.splitContainer5.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tbPgEl.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel9.ResumeLayout(false);
            this.panel9.PerformLayout();
            this.tbPgLbl.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.tbPgPres.ResumeLayout(false);
            this.panel12.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.tbPgCal.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.tbPgDef.ResumeLayout(false);
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            this.tbPgImp.ResumeLayout(false);
            this.tbPgTpl.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.panel8.ResumeLayout(false);
            this.panel8.PerformLayout();
            this.tabControl2.ResumeLayout(false);
            this.tbPgElDet.ResumeLayout(false);
            this.tbPgArcDet.ResumeLayout(false);
            this.tbPgRef.ResumeLayout(false);
            this.tbPgRef.PerformLayout();
            this.tbPgSrch.ResumeLayout(false);
            this.tbPgSrch.PerformLayout();
            this.panel6.ResumeLayout(false);
            this.panel11.ResumeLayout(false);
            this.panel11.PerformLayout();
            this.panel10.ResumeLayout(false);
            this.panel10.PerformLayout();
            this.panel7.ResumeLayout(false);
            this.panel7.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
