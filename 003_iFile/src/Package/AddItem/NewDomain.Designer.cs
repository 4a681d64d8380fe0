using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using iFile.Classes;
using Placeholder = iFile.iFileCore.Classes.Placeholder;

namespace iFile.Package.AddItem
{
    public class NewDomain : System.Windows.Forms.Form
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NewDomain));
            this.label1 = new System.Windows.Forms.Label();
            this.txtDimLab = new System.Windows.Forms.TextBox();
            this.lsbxDomlab = new System.Windows.Forms.ListBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txtNewDomLab = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.btnAppTemp = new System.Windows.Forms.Button();
            this.txtDimName = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.chkShwAll = new System.Windows.Forms.CheckBox();
            this.label4 = new System.Windows.Forms.Label();
            this.txtDomLabArr = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.btnDelFrmTmplt = new System.Windows.Forms.Button();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.btnDelTmpltAr = new System.Windows.Forms.Button();
            this.btnAddDomSelAr = new System.Windows.Forms.Button();
            this.lsbxDomLabArr = new System.Windows.Forms.ListBox();
            this.btnClose = new System.Windows.Forms.Button();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AccessibleDescription = null;
            this.label1.AccessibleName = null;
            resources.ApplyResources(this.label1, "label1");
            this.label1.Font = null;
            this.label1.Name = "label1";
            // 
            // txtDimLab
            // 
            this.txtDimLab.AccessibleDescription = null;
            this.txtDimLab.AccessibleName = null;
            resources.ApplyResources(this.txtDimLab, "txtDimLab");
            this.txtDimLab.BackColor = System.Drawing.Color.White;
            this.txtDimLab.BackgroundImage = null;
            this.txtDimLab.Font = null;
            this.txtDimLab.Name = "txtDimLab";
            this.txtDimLab.ReadOnly = true;
            // 
            // lsbxDomlab
            // 
            this.lsbxDomlab.AccessibleDescription = null;
            this.lsbxDomlab.AccessibleName = null;
            resources.ApplyResources(this.lsbxDomlab, "lsbxDomlab");
            this.lsbxDomlab.BackgroundImage = null;
            this.lsbxDomlab.Font = null;
            this.lsbxDomlab.FormattingEnabled = true;
            this.lsbxDomlab.Name = "lsbxDomlab";
            // 
            // label2
            // 
            this.label2.AccessibleDescription = null;
            this.label2.AccessibleName = null;
            resources.ApplyResources(this.label2, "label2");
            this.label2.Font = null;
            this.label2.Name = "label2";
            // 
            // txtNewDomLab
            // 
            this.txtNewDomLab.AccessibleDescription = null;
            this.txtNewDomLab.AccessibleName = null;
            resources.ApplyResources(this.txtNewDomLab, "txtNewDomLab");
            this.txtNewDomLab.BackgroundImage = null;
            this.txtNewDomLab.Font = null;
            this.txtNewDomLab.Name = "txtNewDomLab";
            this.txtNewDomLab.Leave += new System.EventHandler(this.txtNewDomLab_Leave);
            // 
            // label3
            // 
            this.label3.AccessibleDescription = null;
            this.label3.AccessibleName = null;
            resources.ApplyResources(this.label3, "label3");
            this.label3.Font = null;
            this.label3.Name = "label3";
            // 
            // button1
            // 
            this.button1.AccessibleDescription = null;
            this.button1.AccessibleName = null;
            resources.ApplyResources(this.button1, "button1");
            this.button1.BackColor = System.Drawing.Color.LightGreen;
            this.button1.BackgroundImage = null;
            this.button1.Font = null;
            this.button1.Name = "button1";
            this.button1.UseVisualStyleBackColor = false;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // btnAppTemp
            // 
            this.btnAppTemp.AccessibleDescription = null;
            this.btnAppTemp.AccessibleName = null;
            resources.ApplyResources(this.btnAppTemp, "btnAppTemp");
            this.btnAppTemp.BackColor = System.Drawing.Color.LightGreen;
            this.btnAppTemp.BackgroundImage = null;
            this.btnAppTemp.Font = null;
            this.btnAppTemp.Name = "btnAppTemp";
            this.btnAppTemp.UseVisualStyleBackColor = false;
            this.btnAppTemp.Click += new System.EventHandler(this.btnAppTemp_Click);
            // 
            // txtDimName
            // 
            this.txtDimName.AccessibleDescription = null;
            this.txtDimName.AccessibleName = null;
            resources.ApplyResources(this.txtDimName, "txtDimName");
            this.txtDimName.BackColor = System.Drawing.Color.White;
            this.txtDimName.BackgroundImage = null;
            this.txtDimName.Font = null;
            this.txtDimName.Name = "txtDimName";
            this.txtDimName.ReadOnly = true;
            // 
            // label5
            // 
            this.label5.AccessibleDescription = null;
            this.label5.AccessibleName = null;
            resources.ApplyResources(this.label5, "label5");
            this.label5.Font = null;
            this.label5.Name = "label5";
            // 
            // chkShwAll
            // 
            this.chkShwAll.AccessibleDescription = null;
            this.chkShwAll.AccessibleName = null;
            resources.ApplyResources(this.chkShwAll, "chkShwAll");
            this.chkShwAll.BackgroundImage = null;
            this.chkShwAll.Checked = true;
            this.chkShwAll.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkShwAll.Font = null;
            this.chkShwAll.Name = "chkShwAll";
            this.chkShwAll.UseVisualStyleBackColor = true;
            // 
            // label4
            // 
            this.label4.AccessibleDescription = null;
            this.label4.AccessibleName = null;
            resources.ApplyResources(this.label4, "label4");
            this.label4.Font = null;
            this.label4.Name = "label4";
            // 
            // txtDomLabArr
            // 
            this.txtDomLabArr.AccessibleDescription = null;
            this.txtDomLabArr.AccessibleName = null;
            resources.ApplyResources(this.txtDomLabArr, "txtDomLabArr");
            this.txtDomLabArr.BackgroundImage = null;
            this.txtDomLabArr.Font = null;
            this.txtDomLabArr.Name = "txtDomLabArr";
            // 
            // label9
            // 
            this.label9.AccessibleDescription = null;
            this.label9.AccessibleName = null;
            resources.ApplyResources(this.label9, "label9");
            this.label9.Font = null;
            this.label9.ForeColor = System.Drawing.Color.DarkRed;
            this.label9.Name = "label9";
            // 
            // tabControl1
            // 
            this.tabControl1.AccessibleDescription = null;
            this.tabControl1.AccessibleName = null;
            resources.ApplyResources(this.tabControl1, "tabControl1");
            this.tabControl1.BackgroundImage = null;
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Font = null;
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            // 
            // tabPage1
            // 
            this.tabPage1.AccessibleDescription = null;
            this.tabPage1.AccessibleName = null;
            resources.ApplyResources(this.tabPage1, "tabPage1");
            this.tabPage1.BackgroundImage = null;
            this.tabPage1.Controls.Add(this.btnDelFrmTmplt);
            this.tabPage1.Controls.Add(this.btnAppTemp);
            this.tabPage1.Controls.Add(this.lsbxDomlab);
            this.tabPage1.Font = null;
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // btnDelFrmTmplt
            // 
            this.btnDelFrmTmplt.AccessibleDescription = null;
            this.btnDelFrmTmplt.AccessibleName = null;
            resources.ApplyResources(this.btnDelFrmTmplt, "btnDelFrmTmplt");
            this.btnDelFrmTmplt.BackColor = System.Drawing.Color.LightGreen;
            this.btnDelFrmTmplt.BackgroundImage = null;
            this.btnDelFrmTmplt.Font = null;
            this.btnDelFrmTmplt.Name = "btnDelFrmTmplt";
            this.btnDelFrmTmplt.UseVisualStyleBackColor = false;
            this.btnDelFrmTmplt.Click += new System.EventHandler(this.btnDelFrmTmplt_Click);
            // 
            // tabPage2
            // 
            this.tabPage2.AccessibleDescription = null;
            this.tabPage2.AccessibleName = null;
            resources.ApplyResources(this.tabPage2, "tabPage2");
            this.tabPage2.BackgroundImage = null;
            this.tabPage2.Controls.Add(this.btnDelTmpltAr);
            this.tabPage2.Controls.Add(this.btnAddDomSelAr);
            this.tabPage2.Controls.Add(this.lsbxDomLabArr);
            this.tabPage2.Font = null;
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // btnDelTmpltAr
            // 
            this.btnDelTmpltAr.AccessibleDescription = null;
            this.btnDelTmpltAr.AccessibleName = null;
            resources.ApplyResources(this.btnDelTmpltAr, "btnDelTmpltAr");
            this.btnDelTmpltAr.BackColor = System.Drawing.Color.LightGreen;
            this.btnDelTmpltAr.BackgroundImage = null;
            this.btnDelTmpltAr.Font = null;
            this.btnDelTmpltAr.Name = "btnDelTmpltAr";
            this.btnDelTmpltAr.UseVisualStyleBackColor = false;
            this.btnDelTmpltAr.Click += new System.EventHandler(this.btnDelTmpltAr_Click);
            // 
            // btnAddDomSelAr
            // 
            this.btnAddDomSelAr.AccessibleDescription = null;
            this.btnAddDomSelAr.AccessibleName = null;
            resources.ApplyResources(this.btnAddDomSelAr, "btnAddDomSelAr");
            this.btnAddDomSelAr.BackColor = System.Drawing.Color.LightGreen;
            this.btnAddDomSelAr.BackgroundImage = null;
            this.btnAddDomSelAr.Font = null;
            this.btnAddDomSelAr.Name = "btnAddDomSelAr";
            this.btnAddDomSelAr.UseVisualStyleBackColor = false;
            this.btnAddDomSelAr.Click += new System.EventHandler(this.btnAddDomSelAr_Click);
            // 
            // lsbxDomLabArr
            // 
            this.lsbxDomLabArr.AccessibleDescription = null;
            this.lsbxDomLabArr.AccessibleName = null;
            resources.ApplyResources(this.lsbxDomLabArr, "lsbxDomLabArr");
            this.lsbxDomLabArr.BackgroundImage = null;
            this.lsbxDomLabArr.Font = null;
            this.lsbxDomLabArr.FormattingEnabled = true;
            this.lsbxDomLabArr.Name = "lsbxDomLabArr";
            // 
            // btnClose
            // 
            this.btnClose.AccessibleDescription = null;
            this.btnClose.AccessibleName = null;
            resources.ApplyResources(this.btnClose, "btnClose");
            this.btnClose.BackColor = System.Drawing.Color.Salmon;
            this.btnClose.BackgroundImage = null;
            this.btnClose.Font = null;
            this.btnClose.Name = "btnClose";
            this.btnClose.UseVisualStyleBackColor = false;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // NewDomain
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.ControlBox = false;
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.txtDomLabArr);
            this.Controls.Add(this.chkShwAll);
            this.Controls.Add(this.txtDimName);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.txtNewDomLab);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtDimLab);
            this.Controls.Add(this.label1);
            this.Font = null;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = null;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NewDomain";
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        public NewDomain(iFile.iFileCore.Classes.Placeholder plc, iFile.Classes.LayoutDetails lytDet, ref Microsoft.Office.Interop.Excel.Worksheet ws, string dimHref, string hycHref)
        {
            InitializeComponent();

            lyt = lytDet;
            domPlc = plc;

            String dimLabel = "";
            if (lytDet.IsPlaceholderVertical(plc))
                dimLabel = ((Microsoft.Office.Interop.Excel.Range)ws.Range[plc.StartCol + (lytDet.TablePlaceholder.StartRow - 1).ToString()]).Value2.ToString();
            else
                dimLabel = ((Microsoft.Office.Interop.Excel.Range)ws.Range[iFile.Classes.ExtensionMethods.Chr(iFile.Classes.ExtensionMethods.Asc(lytDet.TablePlaceholder.StartCol) - 1) + plc.StartRow.ToString()]).Value2.ToString();

            txtDimLab.Text = dimLabel;

            TaxonomyLoader.XsdElement el = txm.GetElementDetailByHref(dimHref);
            txtDimName.Text = el.Name;
            txtDimName.Tag = dimHref;

            iFile.TaxonomyViewer.NewElementRep rep = new iFile.TaxonomyViewer.NewElementRep();
            List<iFile.TaxonomyViewer.NewElement> domLabs = rep.GetDomainElements();

            lsbxDomlab.DataSource = domLabs;
            lsbxDomlab.DisplayMember = "StdLabel";


            lsbxDomLabArr.DataSource = domLabs;
            lsbxDomLabArr.DisplayMember = "StdArabicLabel";

            if (TaxonomyLoader.TaxonomyManaging.language == "ar")
            {
                tabControl1.SelectedIndex = 1;

            }
            else
            {
                tabControl1.SelectedIndex = 0;
            }
        }

        private void ApplyNewDomainToTemplate(iFile.TaxonomyViewer.NewElement nel)
        {
            String domlabel = nel.StdLabel;
            if (TaxonomyLoader.TaxonomyManaging.language == "ar")
                domlabel = nel.StdArabicLabel;

            Microsoft.Office.Interop.Excel.Worksheet ws = iFile.Classes.CommonData._WORKBOOK.ActiveSheet as Microsoft.Office.Interop.Excel.Worksheet;
            Array values = iFile.Classes.CommonData.ReadAllValues((Microsoft.Office.Interop.Excel.Range)ws.Range[(domPlc.StartCol + domPlc.StartRow), (domPlc.EndCol + domPlc.EndRow)]);
            Boolean isvertical = lyt.IsPlaceholderVertical(domPlc);
            Placeholder precedeStart = lyt.GetPrecedencePlaceholder("#STDT#");
            Placeholder precedeEnd = lyt.GetPrecedencePlaceholder("#ENDT#");

            if (precedeStart != null)
            {
                if (isvertical)
                {
                    if (!lyt.IsPlaceholderVertical(precedeStart))
                        precedeStart = null;
                }
                else
                {
                    if (lyt.IsPlaceholderVertical(precedeStart))
                        precedeStart = null;
                }
            }

            if (precedeEnd != null)
            {
                if (isvertical)
                {
                    if (!lyt.IsPlaceholderVertical(precedeEnd))
                        precedeEnd = null;
                }
                else
                {
                    if (lyt.IsPlaceholderVertical(precedeEnd))
                        precedeEnd = null;
                }
            }


            List<String> existLabels = new List<string>();
            for (int k = 1; k <= values.Length; k++)
            {
                object o = null;
                if (isvertical)
                    o = values.GetValue(k, 1);
                else
                    o = values.GetValue(1, k);
                if (o == null)
                    existLabels.Add("");
                else
                    existLabels.Add(o.ToString());
            }


            //check for existing labels
            foreach (String el in existLabels)
            {
                if (el.ToUpper() == domlabel.ToUpper())
                {
                    System.Windows.Forms.MessageBox.Show(LngLbl.Get("This Domain-member is already added to the sheet"));
                    return;
                }
            }


            List<Int32> rowsList = new List<int>();
            String val0 = existLabels[0];
            Boolean isspace = false;
            Boolean isfuncreturned = false;
            for (int k = 1; k < existLabels.Count; k++)
            {
                if (existLabels[k] != val0)
                {
                    isspace = true;
                    isfuncreturned = false;
                }
                if (existLabels[k] == val0 && isspace)
                {
                    int lastrow = k - 1;
                    while (lastrow >= 0)
                    {
                        if (existLabels[lastrow] != "")
                        {
                            rowsList.Add(lastrow + 1);
                            isfuncreturned = true;
                            break;
                        }
                        lastrow--;
                    }
                    isspace = false;
                }
                if (!isfuncreturned && k == (existLabels.Count - 1))
                {
                    int tempvar = k;
                    while (tempvar >= 0)
                    {
                        if (existLabels[tempvar] != "")
                        {
                            rowsList.Add(tempvar + 1);
                            isfuncreturned = true;
                            break;
                        }
                        tempvar--;
                    }
                    if (!isfuncreturned)
                    {
                        rowsList.Add(0);
                        isfuncreturned = true;
                    }
                }
            }

            if (existLabels.Count == 1)
            {
                if (existLabels[0] == "")
                    rowsList.Add(0);
                else
                    rowsList.Add(1);
            }
            String existDimHrefs = "";
            if (isvertical)
                existDimHrefs = ((Microsoft.Office.Interop.Excel.Range)ws.Range[(domPlc.StartCol + lyt.GetTopDomainRow())]).Value2.ToString();
            else
                existDimHrefs = ((Microsoft.Office.Interop.Excel.Range)ws.Range[(lyt.GetLeftDomainCol() + domPlc.StartRow)]).Value2.ToString();

            String domcol = lyt.GetLeftDomainCol();
            Int32 domrow = lyt.GetTopDomainRow();
            Int32 rowslength = lyt.TablePlaceholder.EndRow - lyt.TablePlaceholder.StartRow;


            Startup objnoreq = new Startup();
            objnoreq.UnlockAllSheets(ws.Name);
            ws.Application.ScreenUpdating = false;
            try
            {


            iFile.Classes.LayoutEditorBL ledit = new iFile.Classes.LayoutEditorBL();


            Int32 colcountadded = 0;
            Int32 rowcountadded = 0;
            for (int j = 0; j < rowsList.Count; j++)
            {
                if (isvertical)
                {
                    Int32 curcaptionrow = rowsList[j] + rowcountadded + lyt.TablePlaceholder.StartRow;
                    Int32 lsNo = 0;

                    foreach (Placeholder plh in lyt.LeftPlaceholders())
                    {
                        Placeholder pl = plh;
                        if (pl.PlaceholderId == "#DOM#")
                        {
                            if (pl.StartCol == domPlc.StartCol)
                            {
                                break;
                            }
                            else
                                lsNo++;
                        }
                    }

                    if (curcaptionrow == lyt.TablePlaceholder.StartRow)
                    {
                        foreach (String s in existLabels)
                        {
                            if (s != "")
                                throw new Exception(LngLbl.Get("Row adding number is 0 when domains are not empty"));
                        }
                        for (int r = lyt.TablePlaceholder.StartRow; r <= lyt.TablePlaceholder.EndRow; r++)
                        {
                            object cellobj = ((Microsoft.Office.Interop.Excel.Range)ws.Range[domcol + r]).Value2;
                            String cellval = cellobj == null ? "0" : cellobj.ToString();
                            List<DomainElement> doms = DomainElement.GetDomainList(cellval);
                            DomainElement emptyd = new DomainElement();
                            String lastd = existDimHrefs + DomainElement.S_HycDimDom + nel.ElHref;
                            doms[lsNo] = new DomainElement(lastd);
                            ((Microsoft.Office.Interop.Excel.Range)ws.Range[domcol + r]).Value2 = DomainElement.GetDomainString(doms);
                            ((Microsoft.Office.Interop.Excel.Range)ws.Range[domPlc.StartCol + r]).Value2 = domlabel;
                        }
                    }
                    else
                    {
                        Int32 rowscounttocopy = 1;
                        String prevwritealready = iFile.Classes.ExtensionMethods.ToNullString(((Microsoft.Office.Interop.Excel.Range)ws.Range[domPlc.StartCol + (curcaptionrow - 1).ToString()]).Value2);
                        for (int b = curcaptionrow - 2; b >= lyt.TablePlaceholder.StartRow; b--)
                        {
                            if (prevwritealready != iFile.Classes.ExtensionMethods.ToNullString(((Microsoft.Office.Interop.Excel.Range)ws.Range[domPlc.StartCol + b.ToString()]).Value2))
                            {
                                break;
                            }
                            rowscounttocopy++;
                        }

                        ledit.AddRowsToTable(rowscounttocopy, false, ref ws, curcaptionrow - 1, domPlc.StartCol, false);


                        Int32 writtenrows = 0;
                        while (rowscounttocopy > 0)
                        {
                            Int32 copyfrom = curcaptionrow - rowscounttocopy;
                            Int32 copyto = curcaptionrow + writtenrows;
                            Microsoft.Office.Interop.Excel.Range rg1 = ((Microsoft.Office.Interop.Excel.Range)ws.Range[lyt.GetActualStartCol() + copyfrom.ToString(), lyt.GetActualEndCol() + copyfrom.ToString()]);
                            Microsoft.Office.Interop.Excel.Range rg2 = ((Microsoft.Office.Interop.Excel.Range)ws.Range[lyt.GetActualStartCol() + copyto.ToString(), lyt.GetActualEndCol() + copyto.ToString()]);
                            rg1.Copy(rg2);

                            for (int p = iFile.Classes.ExtensionMethods.Asc(lyt.TablePlaceholder.StartCol); p <= iFile.Classes.ExtensionMethods.Asc(lyt.TablePlaceholder.EndCol); p++)
                            {
                                Microsoft.Office.Interop.Excel.Range chkifLocked = (Microsoft.Office.Interop.Excel.Range)ws.Range[iFile.Classes.ExtensionMethods.Chr(p) + copyto.ToString()];
                                if (!Convert.ToBoolean(chkifLocked.Locked))
                                {
                                    ((Microsoft.Office.Interop.Excel.Range)ws.Range[iFile.Classes.ExtensionMethods.Chr(p) + copyto.ToString()]).Value2 = "";
                                }
                            }

                            if (precedeStart != null)
                            {
                                try
                                {
                                    ((Microsoft.Office.Interop.Excel.Range)ws.Range[precedeStart.StartCol + copyto.ToString()]).Value2 = ((Microsoft.Office.Interop.Excel.Range)ws.Range[precedeStart.StartCol + copyfrom.ToString()]).Formula.ToString();
                                }
                                catch
                                {
                                }
                            }
                            if (precedeEnd != null)
                            {
                                try
                                {
                                    ((Microsoft.Office.Interop.Excel.Range)ws.Range[precedeEnd.StartCol + copyto.ToString()]).Value2 = ((Microsoft.Office.Interop.Excel.Range)ws.Range[precedeEnd.StartCol + copyfrom.ToString()]).Formula.ToString();
                                }
                                catch
                                {
                                }
                            }

                            ((Microsoft.Office.Interop.Excel.Range)ws.Range[domPlc.StartCol + copyto.ToString()]).Value2 = domlabel;

                            String cellvalold = ((Microsoft.Office.Interop.Excel.Range)ws.Range[domcol + copyto.ToString()]).Value2.ToString();
                            List<DomainElement> domolds = DomainElement.GetDomainList(cellvalold);
                            DomainElement emptydold = new DomainElement();
                            String lastdold = existDimHrefs + DomainElement.S_HycDimDom + nel.ElHref;
                            domolds[lsNo] = new DomainElement(lastdold);
                            ((Microsoft.Office.Interop.Excel.Range)ws.Range[domcol + copyto.ToString()]).Value2 = DomainElement.GetDomainString(domolds);

                            rowscounttocopy--;
                            writtenrows++;
                        }
                        rowcountadded += writtenrows;

                    }
                }
                else//horizontal
                {
                    Int32 curcaptioncol = rowsList[j] + colcountadded + iFile.Classes.ExtensionMethods.Asc(lyt.TablePlaceholder.StartCol);
                    Int32 lsNo = 0;

                    foreach (Placeholder plh in lyt.TopPlaceholders())
                    {
                        Placeholder pl = plh;
                        if (pl.PlaceholderId == "#DOM#")
                        {
                            if (pl.StartRow == domPlc.StartRow)
                            {
                                break;
                            }
                            else
                                lsNo++;
                        }
                    }

                    if (curcaptioncol == iFile.Classes.ExtensionMethods.Asc(lyt.TablePlaceholder.StartCol))
                    {
                        foreach (String s in existLabels)
                        {
                            if (s != "")
                                throw new Exception(LngLbl.Get("Row adding number is 0 when domains are not empty"));
                        }
                        for (int r = iFile.Classes.ExtensionMethods.Asc(lyt.TablePlaceholder.StartCol); r <= iFile.Classes.ExtensionMethods.Asc(lyt.TablePlaceholder.EndCol); r++)
                        {
                            object cellobj = ((Microsoft.Office.Interop.Excel.Range)ws.Range[iFile.Classes.ExtensionMethods.Chr(r) + domrow]).Value2;
                            String cellval = cellobj == null ? null : cellobj.ToString();
                            if (cellval == null)
                                cellval = "0";
                            List<DomainElement> doms = DomainElement.GetDomainList(cellval);
                            DomainElement emptyd = new DomainElement();
                            String lastd = existDimHrefs + DomainElement.S_HycDimDom + nel.ElHref;
                            doms[lsNo] = new DomainElement(lastd);
                            ((Microsoft.Office.Interop.Excel.Range)ws.Range[iFile.Classes.ExtensionMethods.Chr(r) + domrow]).Value2 = DomainElement.GetDomainString(doms);
                            ((Microsoft.Office.Interop.Excel.Range)ws.Range[iFile.Classes.ExtensionMethods.Chr(r) + domPlc.StartRow]).Value2 = domlabel;
                        }
                    }
                    else
                    {
                        Int32 rowscounttocopy = 1;
                        String prevwritealready = iFile.Classes.ExtensionMethods.ToNullString(((Microsoft.Office.Interop.Excel.Range)ws.Range[iFile.Classes.ExtensionMethods.Chr(curcaptioncol - 1) + domPlc.StartRow]).Value2);
                        for (int b = curcaptioncol - 2; b >= iFile.Classes.ExtensionMethods.Asc(lyt.TablePlaceholder.StartCol); b--)
                        {
                            if (prevwritealready != iFile.Classes.ExtensionMethods.ToNullString(((Microsoft.Office.Interop.Excel.Range)ws.Range[iFile.Classes.ExtensionMethods.Chr(b) + domPlc.StartRow]).Value2))
                            {
                                break;
                            }
                            rowscounttocopy++;
                        }

                        ledit.AddColumnsToTable(rowscounttocopy, false, ref ws, domPlc.StartRow, iFile.Classes.ExtensionMethods.Chr(curcaptioncol - 1), false);


                        Int32 writtenrows = 0;
                        while (rowscounttocopy > 0)
                        {
                            Int32 copyfrom = curcaptioncol - rowscounttocopy;
                            Microsoft.Office.Interop.Excel.Range rg1 = ((Microsoft.Office.Interop.Excel.Range)ws.Range[iFile.Classes.ExtensionMethods.Chr(copyfrom) + lyt.GetActualStartRow(), iFile.Classes.ExtensionMethods.Chr(copyfrom) + lyt.GetActualEndRow()]);
                            Int32 copyto = curcaptioncol + writtenrows;
                            Microsoft.Office.Interop.Excel.Range rg2 = ((Microsoft.Office.Interop.Excel.Range)ws.Range[iFile.Classes.ExtensionMethods.Chr(copyto) + lyt.GetActualStartRow(), iFile.Classes.ExtensionMethods.Chr(copyto) + lyt.GetActualEndRow()]);
                            rg1.Copy(rg2);

                            for (int p = lyt.TablePlaceholder.StartRow; p <= lyt.TablePlaceholder.EndRow; p++)
                            {
                                Microsoft.Office.Interop.Excel.Range chkifLocked = (Microsoft.Office.Interop.Excel.Range)ws.Range[iFile.Classes.ExtensionMethods.Chr(copyto) + p];
                                if (!Convert.ToBoolean(chkifLocked.Locked))
                                {
                                    ((Microsoft.Office.Interop.Excel.Range)ws.Range[iFile.Classes.ExtensionMethods.Chr(copyto) + p]).Value2 = "";
                                }
                            }

                            if (precedeStart != null)
                            {
                                try
                                {
                                    ((Microsoft.Office.Interop.Excel.Range)ws.Range[iFile.Classes.ExtensionMethods.Chr(copyto) + precedeStart.StartRow]).Value2 = ((Microsoft.Office.Interop.Excel.Range)ws.Range[iFile.Classes.ExtensionMethods.Chr(copyfrom) + precedeStart.StartRow]).Formula.ToString();
                                }
                                catch
                                {
                                }
                            }
                            if (precedeEnd != null)
                            {
                                try
                                {
                                    ((Microsoft.Office.Interop.Excel.Range)ws.Range[iFile.Classes.ExtensionMethods.Chr(copyto) + precedeEnd.StartRow]).Value2 = ((Microsoft.Office.Interop.Excel.Range)ws.Range[iFile.Classes.ExtensionMethods.Chr(copyfrom) + precedeEnd.StartRow]).Formula.ToString();
                                }
                                catch
                                {
                                }
                            }

                            ((Microsoft.Office.Interop.Excel.Range)ws.Range[iFile.Classes.ExtensionMethods.Chr(copyto) + domPlc.StartRow]).Value2 = domlabel;

                            String cellvalold = ((Microsoft.Office.Interop.Excel.Range)ws.Range[iFile.Classes.ExtensionMethods.Chr(copyto) + domrow]).Value2.ToString();
                            List<DomainElement> domolds = DomainElement.GetDomainList(cellvalold);
                            DomainElement emptydold = new DomainElement();
                            String lastdold = existDimHrefs + DomainElement.S_HycDimDom + nel.ElHref;
                            domolds[lsNo] = new DomainElement(lastdold);
                            ((Microsoft.Office.Interop.Excel.Range)ws.Range[iFile.Classes.ExtensionMethods.Chr(copyto) + domrow]).Value2 = DomainElement.GetDomainString(domolds);

                            rowscounttocopy--;
                            writtenrows++;
                        }
                        colcountadded += writtenrows;
                    }
                }
            }



            if (isvertical)
            {
                lyt.EndRow = lyt.EndRow + rowcountadded;
                lytbl.GetLayoutDetailsFromLayoutCordinates(ref ws, ref lyt, true);
            }
            else
            {
                lyt.EndCol = iFile.Classes.ExtensionMethods.Chr(iFile.Classes.ExtensionMethods.Asc(lyt.EndCol) + colcountadded);
                lytbl.GetLayoutDetailsFromLayoutCordinates(ref ws, ref lyt, true);
            }

            ledit.ReFormatLayout(lyt, ref ws);
            }
            finally
            {
            ws.Application.ScreenUpdating = true;
            objnoreq.LockAllSheets(ws.Name);
            this.Enabled = true;
            }
            System.Windows.Forms.MessageBox.Show(LngLbl.Get("New domain added successfully"));
        }

        #region Independent variables
        private iFile.iFileCore.Classes.Placeholder domPlc = null;
        private iFile.Classes.LayoutDetails lyt = null;
        private iFile.Classes.LayoutEditorBL lytbl = new iFile.Classes.LayoutEditorBL();
        private TaxonomyLoader.TaxonomyManaging txm = new TaxonomyLoader.TaxonomyManaging();

        #endregion

        #region Events

        private void button1_Click(object sender, EventArgs e)
        {
            if (txtNewDomLab.Text == "")
            {
                System.Windows.Forms.MessageBox.Show(LngLbl.Get("Please enter English text for new domain label"));
                txtNewDomLab.Focus();
                return;
            }
            if (txtDomLabArr.Text == "")
            {
                if (TaxonomyLoader.TaxonomyManaging.language == "ar")
                {
                    System.Windows.Forms.MessageBox.Show(LngLbl.Get("Please enter Arabic label for the new domain"));
                    txtDomLabArr.Focus();
                    return;
                }
                else
                {
                    if (System.Windows.Forms.MessageBox.Show(LngLbl.Get("You have not provided 'Arabic' label for the new domain") + System.Environment.NewLine + LngLbl.Get("The template will show the english-label only in Arabic mode") + System.Environment.NewLine + LngLbl.Get("Do you want to proceed ?"),
                        LngLbl.Get("Confirm No Arabic Label"), System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Warning) == System.Windows.Forms.DialogResult.No)
                        return;
                }
            }

            String newdomlabel = txtNewDomLab.Text;
            newdomlabel = iFile.Classes.ExtensionMethods.GetDisplayLabel(newdomlabel);
            foreach (char c in newdomlabel)
            {
                int ascc = c;
                if (ascc >= 32 && ascc <= 126)
                {
                    continue;
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show(LngLbl.Get("Invalid character in English label '") + c + "'");
                    txtNewDomLab.Focus();
                    return;
                }
            }

            if (newdomlabel.Contains<char>('!') || newdomlabel.Contains<char>('&') || newdomlabel.Contains<char>('\"') || newdomlabel.Contains<char>('\'') || newdomlabel.Contains<char>('>') || newdomlabel.Contains<char>('<'))
            {
                System.Windows.Forms.MessageBox.Show(LngLbl.Get("English Domain Label contains invalid characters. Please remove the following characters ") + "! & \" ' > <");
                txtNewDomLab.Focus();
                return;
            }

            String newdomlabelarr = txtDomLabArr.Text;
            if (newdomlabelarr.Contains<char>('!') || newdomlabelarr.Contains<char>('&') || newdomlabelarr.Contains<char>('\"') || newdomlabelarr.Contains<char>('\'') || newdomlabelarr.Contains<char>('>') || newdomlabelarr.Contains<char>('<'))
            {
                System.Windows.Forms.MessageBox.Show(LngLbl.Get("Arabic Domain Label contains invalid characters. Please remove the following characters ") + "! & \" ' > <");
                txtDomLabArr.Focus();
                return;
            }


            String elname = newdomlabel.Replace("member", "Member");
                elname = iFile.Classes.ExtensionMethods.GetXmlElementName(elname);
            if (elname.ToUpper() == "MEMBER")
            {
                System.Windows.Forms.MessageBox.Show(LngLbl.Get("No valid characters entered by the user"));
                return;
            }

            if (System.Windows.Forms.MessageBox.Show(LngLbl.Get("Conifrm Apply Domain ") + (TaxonomyLoader.TaxonomyManaging.language == "ar" ? newdomlabelarr : newdomlabel)
                + LngLbl.Get(" to the template ?"), "", System.Windows.Forms.MessageBoxButtons.YesNo) == DialogResult.No) return;

            iFile.TaxonomyViewer.NewElement el = new iFile.TaxonomyViewer.NewElement();
            el.ElType = "DomainElement";
            el.ElName = elname;
            el.Labels = new Dictionary<string, string>();
            el.Labels.Add("http://www.xbrl.org/2003/role/label", newdomlabel);
            el.ArabicLabels = new Dictionary<string, string>();
            if (newdomlabelarr != "")
            {
                el.ArabicLabels.Add("http://www.xbrl.org/2003/role/label", newdomlabelarr);
            }
            else
            {
                el.ArabicLabels.Add("http://www.xbrl.org/2003/role/label", newdomlabel);
            }
            el.ParentDim = txtDimName.Tag.ToString();
            el.DataType = "http://www.xbrl.org/dtr/type/non-numeric:domainItemType";
            el.PeriodType = "duration";

            List<iFile.TaxonomyViewer.NewElement> g = null;
            g = lsbxDomlab.DataSource as List<iFile.TaxonomyViewer.NewElement>;
            if (g != null)
            {
                foreach (iFile.TaxonomyViewer.NewElement ee in g)
                {
                    if (ee.ElName == el.ElName)
                    {
                        System.Windows.Forms.MessageBox.Show(LngLbl.Get("Cannot add duplicate labels for same dimension"));
                        return;
                    }

                }
            }

            iFile.TaxonomyViewer.NewElementRep rep = new iFile.TaxonomyViewer.NewElementRep();
            if (!rep.AddNewElement(el))
            {
                System.Windows.Forms.MessageBox.Show(LngLbl.Get("Failed to add new element : This Domain-member already exists for a dimension"));
            }
            else
            {
                g.Add(el);
                lsbxDomlab.SelectedIndex = -1;
                lsbxDomlab.DataSource = null;
                lsbxDomlab.DataSource = g;
                lsbxDomlab.DisplayMember = "StdLabel";

                lsbxDomLabArr.SelectedIndex = -1;
                lsbxDomLabArr.DataSource = null;
                lsbxDomLabArr.DataSource = g;
                lsbxDomLabArr.DisplayMember = "StdArabicLabel";
                txtNewDomLab.Text = "";
                txtDomLabArr.Text = "";
                this.Enabled = false;
                ApplyNewDomainToTemplate(el);
                this.Close();
            }

        }

        private void btnAppTemp_Click(object sender, EventArgs e)
        {
            if (lsbxDomlab.SelectedIndex < 0)
            {
                System.Windows.Forms.MessageBox.Show(LngLbl.Get("No Domain is selected from 'New Domains List'"));
                return;
            }

            iFile.TaxonomyViewer.NewElement nel = lsbxDomlab.SelectedItem as iFile.TaxonomyViewer.NewElement;

            if (System.Windows.Forms.MessageBox.Show(LngLbl.Get("Conifrm Apply Domain ") + nel.StdLabel
                + LngLbl.Get(" to the template ?"), "", System.Windows.Forms.MessageBoxButtons.YesNo) == DialogResult.No) return;

            this.Enabled = false;
            ApplyNewDomainToTemplate(nel);
            this.Close();
        }


        private void txtNewDomLab_Leave(object sender, EventArgs e)
        {
            txtNewDomLab.Text = txtNewDomLab.Text.Trim();
            if (txtNewDomLab.Text.ToLower().EndsWith("member"))
            {
                txtNewDomLab.Text = txtNewDomLab.Text.Substring(0, txtNewDomLab.Text.Length - "member".Length);
                txtNewDomLab.Text = txtNewDomLab.Text.Trim();
                txtNewDomLab.Text = txtNewDomLab.Text + " [member]";
            }
            else if (txtNewDomLab.Text.ToLower().EndsWith("[member]"))
            {
                txtNewDomLab.Text = txtNewDomLab.Text.Substring(0, txtNewDomLab.Text.Length - "[member]".Length);
                txtNewDomLab.Text = txtNewDomLab.Text.Trim();
                txtNewDomLab.Text = txtNewDomLab.Text + " [member]";
            }
            else
            {
                txtNewDomLab.Text = txtNewDomLab.Text.Trim();
                txtNewDomLab.Text = txtNewDomLab.Text + " [member]";
            }
        }

        private void btnAddDomSelAr_Click(object sender, EventArgs e)
        {
            if (lsbxDomLabArr.SelectedIndex < 0)
            {
                System.Windows.Forms.MessageBox.Show(LngLbl.Get("No Domain is selected from 'New Domains List'"));
                return;
            }

            iFile.TaxonomyViewer.NewElement nel = lsbxDomLabArr.SelectedItem as iFile.TaxonomyViewer.NewElement;

            if (System.Windows.Forms.MessageBox.Show(LngLbl.Get("Conifrm Apply Domain ") + nel.StdArabicLabel
                + LngLbl.Get(" to the template ?"), "", System.Windows.Forms.MessageBoxButtons.YesNo) == DialogResult.No) return;

            this.Enabled = false;
            ApplyNewDomainToTemplate(nel);
            this.Close();
        }

        private void btnDelFrmTmplt_Click(object sender, EventArgs e)
        {
            if (lsbxDomlab.SelectedIndex < 0)
            {
                System.Windows.Forms.MessageBox.Show(LngLbl.Get("No Domain is selected from 'New Domains List'"));
                return;
            }

            iFile.TaxonomyViewer.NewElement nel = lsbxDomLabArr.SelectedItem as iFile.TaxonomyViewer.NewElement;

            if (System.Windows.Forms.MessageBox.Show(LngLbl.Get("Conifrm Delete Domain ") + nel.StdLabel
                + LngLbl.Get(" from the template ? This action cannot be rollbacked"), "", System.Windows.Forms.MessageBoxButtons.YesNo) == DialogResult.No) return;

            this.Enabled = false;
            DeleteDomain dd = new DeleteDomain();
            dd.DeleteDomainFromSheet(nel);
            this.Close();
        }

        private void btnDelTmpltAr_Click(object sender, EventArgs e)
        {
            if (lsbxDomLabArr.SelectedIndex < 0)
            {
                System.Windows.Forms.MessageBox.Show(LngLbl.Get("No Domain is selected from 'New Domains List'"));
                return;
            }

            iFile.TaxonomyViewer.NewElement nel = lsbxDomLabArr.SelectedItem as iFile.TaxonomyViewer.NewElement;

            if (System.Windows.Forms.MessageBox.Show(LngLbl.Get("Conifrm Delete Domain ") + nel.StdArabicLabel
                + LngLbl.Get(" from the template ? This action cannot be rollbacked"), "", System.Windows.Forms.MessageBoxButtons.YesNo) == DialogResult.No) return;

            this.Enabled = false;
            DeleteDomain dd = new DeleteDomain();
            dd.DeleteDomainFromSheet(nel);
            this.Close();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        #endregion


        #region Not added designer code
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtDimLab;
        private System.Windows.Forms.ListBox lsbxDomlab;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtNewDomLab;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button btnAppTemp;
        private System.Windows.Forms.TextBox txtDimName;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.CheckBox chkShwAll;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox txtDomLabArr;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.Button btnAddDomSelAr;
        private System.Windows.Forms.ListBox lsbxDomLabArr;
        private System.Windows.Forms.Button btnDelFrmTmplt;
        private System.Windows.Forms.Button btnDelTmpltAr;
        private System.Windows.Forms.Button btnClose;
        #endregion
    }
}
