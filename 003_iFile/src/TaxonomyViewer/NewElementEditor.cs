/*
 * Dialog that collects the details of one taxonomy element, either to create it or to change an
 * existing one, and hands the result to NewElementRep. The constructor fills the drop-downs from
 * the TaxonomyLoader lookups, fixes the element type and, when editing, loads the given NewElement
 * into the controls. Labels are kept only in the list box, as strings of the form "text :: role".
 * The add, delete and submit handlers split those strings apart again, so that format is shared
 * between them. Submit checks the inputs in a set order, builds a NewElement, adds or edits it
 * depending on the mode chosen at construction, and closes the form only when that call succeeds.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TaxonomyLoader;
using System.Text.RegularExpressions;


namespace iFile.TaxonomyViewer
{
    /// <summary>
    /// The element type is fixed by the caller and cannot be changed here. Only the panel of extra
    /// fields for that type is shown.
    /// </summary>
    public class NewElementEditor : Form
    {
        private Label label1;

        private Label label2;

        private Label label3;

        private Label label4;

        private ListBox lsBxLabs;

        private Label label5;

        private Button btnLabDel;

        private Button btnAddLabel;

        private Panel pnlPrel;

        private Label label7;

        private Label label6;

        private Label label8;

        private Panel pnlDim;

        private Label label9;

        private Label lblErr;

        private Button btnSubmit;

        private TextBox txtElName;

        private ComboBox ddlElType;

        private TextBox txtLabel;

        private ComboBox ddlLabelRole;

        private ComboBox ddlDataType;

        private ComboBox ddlBalType;

        private ComboBox ddlPerType;

        private TextBox txtParDim;

        private Button btnParDimSet;

        private Panel pnlHyc;

        private ComboBox cmbxCtxEl;

        private Label label10;

        /// <summary>
        /// Set once in the constructor. Decides whether submit calls AddNewElement or
        /// EditNewElement.
        /// </summary>
        private bool ToAdd = false;

        /// <summary>
        /// Designer container. Dispose releases it when it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Created and placed but left invisible. No handler reads its value.
        /// </summary>
        private ComboBox cmbxLabLng;

        private Label label11;

        /// <summary>
        /// toAdd picks the mode. elDet is read only in edit mode and may be null, which leaves the
        /// fields empty. elType preselects the type before elDet can override it.
        /// </summary>
        public NewElementEditor(bool toAdd, NewElement elDet, string elType)
        {
            InitializeComponent();
            // The data sources must be bound before any SelectedItem assignment below. Otherwise
            // there would be nothing to select.
            this.ddlElType.DataSource = ElementType.GetElementTypes();
            this.ddlLabelRole.DataSource = LabelRole.GetShortLabelRoles();
            this.ddlDataType.DataSource = XbrlType.GetShortXbrlDataTypes();
            this.ddlDataType.DisplayMember = "Name";
            this.ddlPerType.DataSource = XbrlPeriodType.GetXbrlPeriodTypes();
            this.ddlBalType.DataSource = XbrlBalanceType.GetXbrlBalanceTypes();
            this.cmbxCtxEl.DataSource = XbrlContextType.GetXbrlContextTypes();
            // Setting the item raises SelectedIndexChanged, which shows the matching panel.
            // Disabling afterwards keeps the user from switching type.
            this.ddlElType.SelectedItem = elType;
            this.ddlElType.Enabled = false;
            this.ToAdd = toAdd;
            if (toAdd)
            {
                this.Text = "Add Element";
                this.txtElName.ReadOnly = false;
            }
            else
            {
                this.Text = "Update Element";
                if (elDet != null)
                {
                    // The name is locked when editing because it identifies the element being
                    // edited.
                    this.txtElName.ReadOnly = true;
                    this.txtElName.Text = elDet.ElName;
                    this.ddlElType.SelectedItem = elDet.ElType;
                    List<string> list = new List<string>();
                    // Labels are keyed by role with the text as value. Each pair is flattened to
                    // "text :: role", the same format btnAddLabel_Click produces. For example,
                    // role R with text "Net Income" becomes "Net Income :: R".
                    foreach (string key in elDet.Labels.Keys)
                    {
                        list.Add(elDet.Labels[key] + " :: " + key);
                    }
                    this.lsBxLabs.DataSource = list;
                    if (elDet.ElType == "PrimaryElement")
                    {
                        this.ddlBalType.SelectedItem = elDet.BalanceType;
                        // The stored data type is the full form. The drop-down holds short forms,
                        // so it is converted before selecting.
                        this.ddlDataType.SelectedItem = XbrlType.GetShortFromXbrlDataType(elDet.DataType);
                        this.ddlPerType.SelectedItem = elDet.PeriodType;
                    }
                    else
                    {
                        if (elDet.ElType == "DomainElement")
                        {
                            this.txtParDim.Text = elDet.ParentDim;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// When the label box gains focus while empty, it is prefilled from the element name. A
        /// space is inserted before each character from 'A' through '['. For example, "NetIncome"
        /// becomes " Net Income", with a leading space because the first letter is upper case. Text
        /// the user already typed is never overwritten.
        /// </summary>
        private void txtLabel_Enter(object sender, EventArgs e)
        {
            string text = this.txtElName.Text;
            if (text != "" && this.txtLabel.Text == "")
            {
                string str = text;
                string str2 = "";
                for (int i = 0; i < str.Length; i++)
                {
                    if (str[i] >= 'A' && str[i] <= '[')
                    {
                        str2 = str2 + " " + str[i];
                    }
                    else
                    {
                        str2 += str[i];
                    }
                }
                this.txtLabel.Text = str2;
            }
        }

        /// <summary>
        /// Reverse of txtLabel_Enter: an empty name is filled from the label through
        /// NewElementRep.GetNameFromLabel, but only when a label exists.
        /// </summary>
        private void txtElName_Enter(object sender, EventArgs e)
        {
            if (this.txtLabel.Text != "" && this.txtElName.Text == "")
            {
                this.txtElName.Text = NewElementRep.GetNameFromLabel(this.txtLabel.Text);
            }
        }

        /// <summary>
        /// All three panels are hidden first because pnlDim and pnlHyc overlap on the form. At most
        /// one is then shown. Any other type shows none.
        /// </summary>
        private void ddlElType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.ddlElType.SelectedIndex >= 0)
            {
                this.pnlDim.Visible = false;
                this.pnlPrel.Visible = false;
                this.pnlHyc.Visible = false;
                if (this.ddlElType.SelectedItem.ToString() == "DomainElement")
                {
                    this.pnlDim.Visible = true;
                }
                else
                {
                    if (this.ddlElType.SelectedItem.ToString() == "PrimaryElement")
                    {
                        this.pnlPrel.Visible = true;
                    }
                    else
                    {
                        if (this.ddlElType.SelectedItem.ToString() == "HypercubeElement")
                        {
                            this.pnlHyc.Visible = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Removes the selected entry from the bound list. Nothing happens when no row is selected.
        /// </summary>
        private void btnLabDel_Click(object sender, EventArgs e)
        {
            if (this.lsBxLabs.SelectedIndex >= 0)
            {
                int selectedIndex = this.lsBxLabs.SelectedIndex;
                List<string> list = this.lsBxLabs.DataSource as List<string>;
                list.RemoveAt(selectedIndex);
                // A List<string> raises no change events, so the ListBox only shows the new
                // contents after the data source is cleared and set again.
                this.lsBxLabs.DataSource = null;
                this.lsBxLabs.DataSource = list;
            }
        }

        /// <summary>
        /// Adds "text :: role" only when a role is selected and the text is not empty. Both
        /// failures are silent.
        /// </summary>
        private void btnAddLabel_Click(object sender, EventArgs e)
        {
            if (this.ddlLabelRole.SelectedIndex >= 0)
            {
                if (!(this.txtLabel.Text == ""))
                {
                    List<string> list = this.lsBxLabs.DataSource as List<string>;
                    // On the first label, no list is bound yet, so a new one is created. It is
                    // bound below.
                    if (list == null)
                    {
                        list = new List<string>();
                    }
                    // Enforces at most one label per role. This keeps role keys unique, which the
                    // dictionary built in btnSubmit_Click relies on.
                    foreach (string text in list)
                    {
                        string[] array = Regex.Split(text, " :: ");
                        if (array[1] == this.ddlLabelRole.SelectedItem.ToString())
                        {
                            MessageBox.Show("Cannot add another label with same label-role");
                            return;
                        }
                    }
                    string item = this.txtLabel.Text + " :: " + this.ddlLabelRole.SelectedItem.ToString();
                    list.Add(item);
                    this.lsBxLabs.DataSource = null;
                    this.lsBxLabs.DataSource = list;
                }
            }
        }

        /// <summary>
        /// Validation runs in order: name, type, at least one label, a standard-role label, then
        /// the type-specific fields. The first failure shows a message, moves focus to the relevant
        /// control and stops.
        /// </summary>
        private void btnSubmit_Click(object sender, EventArgs e)
        {
            if (this.txtElName.Text == "")
            {
                MessageBox.Show("Element Name cannot be blank");
                this.txtElName.Focus();
            }
            else
            {
                if (this.ddlElType.SelectedIndex < 0)
                {
                    MessageBox.Show("Please select an ElType");
                    this.ddlElType.Focus();
                }
                else
                {
                    if (this.lsBxLabs.DataSource == null || (this.lsBxLabs.DataSource as List<string>).Count == 0)
                    {
                        MessageBox.Show("Please add 1 label into listbox using Add Label button");
                        this.btnAddLabel.Focus();
                    }
                    else
                    {
                        // At least one label must carry the standard label role before anything is
                        // saved.
                        bool flag = false;
                        foreach (string text in this.lsBxLabs.DataSource as List<string>)
                        {
                            string[] array2 = Regex.Split(text, " :: ");
                            if (array2[1] == "http://www.xbrl.org/2003/role/label")
                            {
                                flag = true;
                                break;
                            }
                        }
                        if (!flag)
                        {
                            MessageBox.Show("No Label with LabelRole as Standard Label found");
                            this.btnAddLabel.Focus();
                        }
                        else
                        {
                            string text2 = this.ddlElType.SelectedItem.ToString();
                            if (text2 == "PrimaryElement")
                            {
                                if (this.ddlDataType.SelectedIndex < 0)
                                {
                                    MessageBox.Show("Please select data-type for the primary element");
                                    this.ddlDataType.Focus();
                                    return;
                                }
                                // Balance type is required only for the monetary data type. Other
                                // primary-element data types may leave it unset.
                                if (XbrlType.GetXbrlTypeFromShort(this.ddlDataType.SelectedValue.ToString()) == "http://www.xbrl.org/2003/instance:monetaryItemType" && this.ddlBalType.SelectedIndex < 0)
                                {
                                    MessageBox.Show("Please select balance-type for the primary element");
                                    this.ddlBalType.Focus();
                                    return;
                                }
                                if (this.ddlPerType.SelectedIndex < 0)
                                {
                                    MessageBox.Show("Please select Period-type for the primary element");
                                    this.ddlPerType.Focus();
                                    return;
                                }
                            }
                            else
                            {
                                if (text2 == "DomainElement")
                                {
                                    if (this.txtParDim.Text == "")
                                    {
                                        MessageBox.Show("Please select a parent dimension for the New Domain Element");
                                        this.btnParDimSet.Focus();
                                        return;
                                    }
                                }
                            }
                            // Built only after every check has passed. Fields that do not belong
                            // to the chosen type are left unset.
                            NewElement newElement = new NewElement();
                            newElement.ElName = this.txtElName.Text;
                            newElement.ElType = this.ddlElType.SelectedItem.ToString();
                            newElement.Labels = new Dictionary<string, string>();
                            List<string> list = this.lsBxLabs.DataSource as List<string>;
                            foreach (string item in list)
                            {
                                string[] array = Regex.Split(item, " :: ");
                                // Role becomes the key and text the value, reversing the
                                // flattening done in the constructor. Role uniqueness from
                                // btnAddLabel_Click keeps Add from meeting a duplicate key.
                                newElement.Labels.Add(array[1], array[0]);
                            }
                            if (newElement.ElType == "PrimaryElement")
                            {
                                newElement.DataType = XbrlType.GetXbrlTypeFromShort(this.ddlDataType.SelectedValue.ToString());
                                // The balance type is copied only for the monetary type, matching
                                // the check above.
                                if (newElement.DataType == "http://www.xbrl.org/2003/instance:monetaryItemType")
                                {
                                    newElement.BalanceType = this.ddlBalType.SelectedItem.ToString();
                                }
                                newElement.PeriodType = this.ddlPerType.SelectedItem.ToString();
                            }
                            else
                            {
                                if (newElement.ElType == "DomainElement")
                                {
                                    newElement.ParentDim = this.txtParDim.Text;
                                }
                                else
                                {
                                    if (newElement.ElType == "HypercubeElement")
                                    {
                                        newElement.ContextElementType = this.cmbxCtxEl.SelectedItem.ToString();
                                    }
                                }
                            }
                            NewElementRep newElementRep = new NewElementRep();
                            // On failure the form stays open with the entered data, so the user
                            // can correct it and submit again. A false from AddNewElement is
                            // reported as a name clash.
                            if (this.ToAdd)
                            {
                                if (!newElementRep.AddNewElement(newElement))
                                {
                                    MessageBox.Show("Element with name '" + newElement.ElName + "' already exists");
                                    return;
                                }
                            }
                            else
                            {
                                if (!newElementRep.EditNewElement(newElement))
                                {
                                    MessageBox.Show("Error editing element");
                                    return;
                                }
                            }
                            // Reached only after a successful add or edit.
                            this.Close();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Each time focus leaves the name box, a non-empty name is rewritten through
        /// GetNameFromLabel. This normalises whatever the user typed.
        /// </summary>
        private void txtElName_Leave(object sender, EventArgs e)
        {
            if (this.txtElName.Text != "")
            {
                this.txtElName.Text = NewElementRep.GetNameFromLabel(this.txtElName.Text);
            }
        }

        /// <summary>
        /// txtParDim is read-only, so this picker and the constructor are the only ways to fill it.
        /// An empty SelectedHref after the dialog closes keeps the previous value.
        /// </summary>
        private void btnParDimSet_Click(object sender, EventArgs e)
        {
            AddElementForLayout addElementForLayout = new AddElementForLayout("Select Parent Dimension");
            addElementForLayout.ShowDialog();
            if (addElementForLayout.SelectedHref != "")
            {
                this.txtParDim.Text = addElementForLayout.SelectedHref;
            }
        }

        /// <summary>
        /// Standard form disposal: the designer container is released before the base class cleans
        /// up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds and positions every control and wires the Click, Enter, Leave and
        /// SelectedIndexChanged handlers this class depends on. Layout is suspended around the
        /// setup so the controls are arranged once at the end.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.lsBxLabs = new System.Windows.Forms.ListBox();
            this.label5 = new System.Windows.Forms.Label();
            this.btnLabDel = new System.Windows.Forms.Button();
            this.btnAddLabel = new System.Windows.Forms.Button();
            this.pnlPrel = new System.Windows.Forms.Panel();
            this.ddlBalType = new System.Windows.Forms.ComboBox();
            this.ddlPerType = new System.Windows.Forms.ComboBox();
            this.ddlDataType = new System.Windows.Forms.ComboBox();
            this.label8 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.pnlDim = new System.Windows.Forms.Panel();
            this.pnlHyc = new System.Windows.Forms.Panel();
            this.cmbxCtxEl = new System.Windows.Forms.ComboBox();
            this.label10 = new System.Windows.Forms.Label();
            this.btnParDimSet = new System.Windows.Forms.Button();
            this.txtParDim = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.lblErr = new System.Windows.Forms.Label();
            this.btnSubmit = new System.Windows.Forms.Button();
            this.txtElName = new System.Windows.Forms.TextBox();
            this.ddlElType = new System.Windows.Forms.ComboBox();
            this.txtLabel = new System.Windows.Forms.TextBox();
            this.ddlLabelRole = new System.Windows.Forms.ComboBox();
            this.cmbxLabLng = new System.Windows.Forms.ComboBox();
            this.label11 = new System.Windows.Forms.Label();
            this.pnlPrel.SuspendLayout();
            this.pnlDim.SuspendLayout();
            this.pnlHyc.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(15, 19);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(76, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Element Name";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(14, 51);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(72, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "Element Type";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(15, 92);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(33, 13);
            this.label3.TabIndex = 2;
            this.label3.Text = "Label";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(15, 126);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(58, 13);
            this.label4.TabIndex = 3;
            this.label4.Text = "Label Role";
            // 
            // lsBxLabs
            // 
            this.lsBxLabs.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lsBxLabs.FormattingEnabled = true;
            this.lsBxLabs.ItemHeight = 15;
            this.lsBxLabs.Location = new System.Drawing.Point(18, 182);
            this.lsBxLabs.Name = "lsBxLabs";
            this.lsBxLabs.Size = new System.Drawing.Size(332, 109);
            this.lsBxLabs.TabIndex = 4;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(18, 157);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(126, 13);
            this.label5.TabIndex = 5;
            this.label5.Text = "All Labels for this element";
            // 
            // btnLabDel
            // 
            this.btnLabDel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnLabDel.Location = new System.Drawing.Point(356, 182);
            this.btnLabDel.Name = "btnLabDel";
            this.btnLabDel.Size = new System.Drawing.Size(61, 23);
            this.btnLabDel.TabIndex = 6;
            this.btnLabDel.Text = "Delete";
            this.btnLabDel.UseVisualStyleBackColor = true;
            this.btnLabDel.Click += new System.EventHandler(this.btnLabDel_Click);
            // 
            // btnAddLabel
            // 
            this.btnAddLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnAddLabel.Location = new System.Drawing.Point(337, 121);
            this.btnAddLabel.Name = "btnAddLabel";
            this.btnAddLabel.Size = new System.Drawing.Size(80, 23);
            this.btnAddLabel.TabIndex = 7;
            this.btnAddLabel.Text = "Add Label";
            this.btnAddLabel.UseVisualStyleBackColor = true;
            this.btnAddLabel.Click += new System.EventHandler(this.btnAddLabel_Click);
            // 
            // pnlPrel
            // 
            this.pnlPrel.Controls.Add(this.ddlBalType);
            this.pnlPrel.Controls.Add(this.ddlPerType);
            this.pnlPrel.Controls.Add(this.ddlDataType);
            this.pnlPrel.Controls.Add(this.label8);
            this.pnlPrel.Controls.Add(this.label7);
            this.pnlPrel.Controls.Add(this.label6);
            this.pnlPrel.Location = new System.Drawing.Point(8, 376);
            this.pnlPrel.Name = "pnlPrel";
            this.pnlPrel.Size = new System.Drawing.Size(399, 117);
            this.pnlPrel.TabIndex = 8;
            // 
            // ddlBalType
            // 
            this.ddlBalType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ddlBalType.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ddlBalType.FormattingEnabled = true;
            this.ddlBalType.Location = new System.Drawing.Point(89, 78);
            this.ddlBalType.Name = "ddlBalType";
            this.ddlBalType.Size = new System.Drawing.Size(305, 23);
            this.ddlBalType.TabIndex = 18;
            // 
            // ddlPerType
            // 
            this.ddlPerType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ddlPerType.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ddlPerType.FormattingEnabled = true;
            this.ddlPerType.Location = new System.Drawing.Point(89, 44);
            this.ddlPerType.Name = "ddlPerType";
            this.ddlPerType.Size = new System.Drawing.Size(305, 23);
            this.ddlPerType.TabIndex = 17;
            // 
            // ddlDataType
            // 
            this.ddlDataType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ddlDataType.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ddlDataType.FormattingEnabled = true;
            this.ddlDataType.Location = new System.Drawing.Point(89, 10);
            this.ddlDataType.Name = "ddlDataType";
            this.ddlDataType.Size = new System.Drawing.Size(305, 23);
            this.ddlDataType.TabIndex = 16;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(10, 78);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(73, 13);
            this.label8.TabIndex = 3;
            this.label8.Text = "Balance Type";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(10, 47);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(64, 13);
            this.label7.TabIndex = 2;
            this.label7.Text = "Period Type";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(9, 13);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(57, 13);
            this.label6.TabIndex = 1;
            this.label6.Text = "Data Type";
            // 
            // pnlDim
            // 
            this.pnlDim.Controls.Add(this.btnParDimSet);
            this.pnlDim.Controls.Add(this.txtParDim);
            this.pnlDim.Controls.Add(this.label9);
            this.pnlDim.Location = new System.Drawing.Point(5, 305);
            this.pnlDim.Name = "pnlDim";
            this.pnlDim.Size = new System.Drawing.Size(412, 65);
            this.pnlDim.TabIndex = 9;
            // 
            // pnlHyc
            // 
            this.pnlHyc.Controls.Add(this.cmbxCtxEl);
            this.pnlHyc.Controls.Add(this.label10);
            this.pnlHyc.Location = new System.Drawing.Point(13, 313);
            this.pnlHyc.Name = "pnlHyc";
            this.pnlHyc.Size = new System.Drawing.Size(412, 43);
            this.pnlHyc.TabIndex = 10;
            // 
            // cmbxCtxEl
            // 
            this.cmbxCtxEl.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbxCtxEl.FormattingEnabled = true;
            this.cmbxCtxEl.Location = new System.Drawing.Point(93, 7);
            this.cmbxCtxEl.Name = "cmbxCtxEl";
            this.cmbxCtxEl.Size = new System.Drawing.Size(287, 21);
            this.cmbxCtxEl.TabIndex = 1;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(3, 10);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(84, 13);
            this.label10.TabIndex = 0;
            this.label10.Text = "Context Element";
            // 
            // btnParDimSet
            // 
            this.btnParDimSet.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnParDimSet.Location = new System.Drawing.Point(351, 27);
            this.btnParDimSet.Name = "btnParDimSet";
            this.btnParDimSet.Size = new System.Drawing.Size(48, 24);
            this.btnParDimSet.TabIndex = 2;
            this.btnParDimSet.Text = "Set";
            this.btnParDimSet.UseVisualStyleBackColor = true;
            this.btnParDimSet.Click += new System.EventHandler(this.btnParDimSet_Click);
            // 
            // txtParDim
            // 
            this.txtParDim.BackColor = System.Drawing.Color.White;
            this.txtParDim.Location = new System.Drawing.Point(13, 29);
            this.txtParDim.Name = "txtParDim";
            this.txtParDim.ReadOnly = true;
            this.txtParDim.Size = new System.Drawing.Size(332, 20);
            this.txtParDim.TabIndex = 1;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(3, 10);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(90, 13);
            this.label9.TabIndex = 0;
            this.label9.Text = "Parent Dimension";
            // 
            // lblErr
            // 
            this.lblErr.AutoSize = true;
            this.lblErr.Location = new System.Drawing.Point(15, 434);
            this.lblErr.Name = "lblErr";
            this.lblErr.Size = new System.Drawing.Size(78, 13);
            this.lblErr.TabIndex = 10;
            this.lblErr.Text = "Error Message:";
            // 
            // btnSubmit
            // 
            this.btnSubmit.Location = new System.Drawing.Point(143, 458);
            this.btnSubmit.Name = "btnSubmit";
            this.btnSubmit.Size = new System.Drawing.Size(125, 28);
            this.btnSubmit.TabIndex = 11;
            this.btnSubmit.Text = "Submit";
            this.btnSubmit.UseVisualStyleBackColor = true;
            this.btnSubmit.Click += new System.EventHandler(this.btnSubmit_Click);
            // 
            // txtElName
            // 
            this.txtElName.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtElName.Location = new System.Drawing.Point(97, 19);
            this.txtElName.Name = "txtElName";
            this.txtElName.Size = new System.Drawing.Size(296, 21);
            this.txtElName.TabIndex = 12;
            this.txtElName.Leave += new System.EventHandler(this.txtElName_Leave);
            this.txtElName.Enter += new System.EventHandler(this.txtElName_Enter);
            // 
            // ddlElType
            // 
            this.ddlElType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ddlElType.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ddlElType.FormattingEnabled = true;
            this.ddlElType.Location = new System.Drawing.Point(97, 51);
            this.ddlElType.Name = "ddlElType";
            this.ddlElType.Size = new System.Drawing.Size(234, 23);
            this.ddlElType.TabIndex = 13;
            this.ddlElType.SelectedIndexChanged += new System.EventHandler(this.ddlElType_SelectedIndexChanged);
            // 
            // txtLabel
            // 
            this.txtLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtLabel.Location = new System.Drawing.Point(97, 89);
            this.txtLabel.Name = "txtLabel";
            this.txtLabel.Size = new System.Drawing.Size(296, 21);
            this.txtLabel.TabIndex = 14;
            this.txtLabel.Enter += new System.EventHandler(this.txtLabel_Enter);
            // 
            // ddlLabelRole
            // 
            this.ddlLabelRole.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ddlLabelRole.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ddlLabelRole.FormattingEnabled = true;
            this.ddlLabelRole.Location = new System.Drawing.Point(97, 121);
            this.ddlLabelRole.Name = "ddlLabelRole";
            this.ddlLabelRole.Size = new System.Drawing.Size(234, 23);
            this.ddlLabelRole.TabIndex = 15;
            // 
            // cmbxLabLng
            // 
            this.cmbxLabLng.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbxLabLng.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmbxLabLng.FormattingEnabled = true;
            this.cmbxLabLng.Location = new System.Drawing.Point(96, 157);
            this.cmbxLabLng.Name = "cmbxLabLng";
            this.cmbxLabLng.Size = new System.Drawing.Size(234, 23);
            this.cmbxLabLng.TabIndex = 17;
            this.cmbxLabLng.Visible = false;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(14, 162);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(55, 13);
            this.label11.TabIndex = 16;
            this.label11.Text = "Language";
            this.label11.Visible = false;
            // 
            // NewElementEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(419, 500);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.cmbxLabLng);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.pnlHyc);
            this.Controls.Add(this.pnlDim);
            this.Controls.Add(this.pnlPrel);
            this.Controls.Add(this.ddlLabelRole);
            this.Controls.Add(this.txtLabel);
            this.Controls.Add(this.ddlElType);
            this.Controls.Add(this.txtElName);
            this.Controls.Add(this.btnSubmit);
            this.Controls.Add(this.lblErr);
            this.Controls.Add(this.btnAddLabel);
            this.Controls.Add(this.btnLabDel);
            this.Controls.Add(this.lsBxLabs);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Name = "NewElementEditor";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ElementDetail";
            this.pnlPrel.ResumeLayout(false);
            this.pnlPrel.PerformLayout();
            this.pnlDim.ResumeLayout(false);
            this.pnlDim.PerformLayout();
            this.pnlHyc.ResumeLayout(false);
            this.pnlHyc.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Plain string key/value pair with pass-through properties and no validation.
        /// </summary>
        private class ItemKeyValue
        {
            private string itemKey;

            private string itemValue;

            public string Key
            {
                get
                {
                    return this.itemKey;
                }
                set
                {
                    this.itemKey = value;
                }
            }

            public string Value
            {
                get
                {
                    return this.itemValue;
                }
                set
                {
                    this.itemValue = value;
                }
            }
        }
    }
}
