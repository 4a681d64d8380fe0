/*
 * Shows a read-only dialog with the details of one taxonomy tree item, which is either a
 * PrimaryElement or a DomainElement passed in as object. The constructor builds the controls
 * first. It fills them from NewElementRep when the href marks a user-added element, and from
 * TaxonomyManaging otherwise. For a domain it also renames two captions, hides the balance row and
 * shortens the form. The OK button only closes the dialog.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using iFile.iFileCore.Classes;
using TaxonomyLoader;

namespace iFile.iFileCore.UI.Forms
{
    public class TaxonomyElementDetails : Form
    {
        /// <summary>
        /// obj must be a PrimaryElement or a DomainElement. Any other object leaves every text box
        /// empty and the element type label showing its designer text. The label argument is shown
        /// only for a PrimaryElement.
        /// </summary>
        public TaxonomyElementDetails(object obj, string label)
        {
            InitializeComponent();
       
            if (obj is PrimaryElement)
            {
                PrimaryElement prEl = obj as PrimaryElement;

                txtLabel.Text = label;
                txtLabelRole.Text = LabelRole.GetShortFromLabelRole(prEl.LabelRole);
                txtElHref.Text = prEl.ElHref;
                // User-added elements are not in the loaded taxonomy schemas, so their name, data
                // type, period type and balance come from NewElementRep instead of
                // TaxonomyManaging.
                if (prEl.ElHref.IsHrefNewElement())
                {
                    NewElementRep neRep = new NewElementRep();
                    NewElement neEl = neRep.GetNewElementDetailsByHref(prEl.ElHref);

                    txtElName.Text = neEl.ElName;
                    txtDataType.Text = XbrlType.GetShortFromXbrlDataType(neEl.DataType);
                    txtPerType.Text = neEl.PeriodType;
                    txtBalType.Text = neEl.BalanceType;
                    lblElTyp.Text = "User-Added Lineitem";
                }
                else
                {
                    TaxonomyManaging txm = new TaxonomyManaging();
                    XsdElement xsdEl = txm.GetElementDetailByHref(prEl.ElHref);

                    txtElName.Text = xsdEl.Name;
                    txtDataType.Text = XbrlType.GetShortFromXbrlDataType(xsdEl.Type);
                    txtPerType.Text = xsdEl.PeriodType;
                    txtBalType.Text = xsdEl.Balance;
                    lblElTyp.Text = "Lineitem";
                }
                labBalTyp.Visible = true;
                txtBalType.Visible = true;
            }
            else if (obj is DomainElement)
            {
                DomainElement domEl = obj as DomainElement;

                // The domain layout reuses the first two rows: the Label row shows the hypercube
                // href and the Label Role row shows the dimension.
                labLabel.Text = "Hypercube";
                labLabelRole.Text = "Dimension";

                // A user-added dimension has no taxonomy label, so its raw href is shown;
                // otherwise its label in the standard label role is looked up.
                if (domEl.DimHref.IsHrefNewElement())
                {
                    txtLabelRole.Text = domEl.DimHref;
                }
                else
                {
                    TaxonomyManaging txm = new TaxonomyManaging();
                    txtLabelRole.Text = txm.GetLabelValue(domEl.DimHref, "http://www.xbrl.org/2003/role/label");
                }

                txtLabel.Text = domEl.HycHref;
                txtElHref.Text = domEl.DomHref;
                if (domEl.DomHref.IsHrefNewElement())
                {
                    NewElementRep neRep = new NewElementRep();
                    NewElement neEl = neRep.GetNewElementDetailsByHref(domEl.DomHref);

                    txtElName.Text = neEl.ElName;
                    txtDataType.Text = XbrlType.GetShortFromXbrlDataType(neEl.DataType);
                    txtPerType.Text = neEl.PeriodType;
                    txtBalType.Text = neEl.BalanceType;
                    lblElTyp.Text = "User-Added Domain";
                }
                else
                {
                    TaxonomyManaging txm = new TaxonomyManaging();
                    XsdElement xsdEl = txm.GetElementDetailByHref(domEl.DomHref);

                    txtElName.Text = xsdEl.Name;
                    txtDataType.Text = XbrlType.GetShortFromXbrlDataType(xsdEl.Type);
                    txtPerType.Text = xsdEl.PeriodType;
                    txtBalType.Text = xsdEl.Balance;
                    lblElTyp.Text = "Domain";
                }
                // Balance type does not apply to domains, so that row is hidden, and the OK button
                // and the form both move up by 30 pixels to close the gap the hidden row leaves.
                labBalTyp.Visible = false;
                txtBalType.Visible = false;

                btnOk.Top = btnOk.Top - 30;
                this.Height -= 30;
            }
        }
        private void btnOk_Click(object sender, EventArgs e)
        {
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the fixed layout. ControlBox is false, so the form has no title-bar control box
        /// and OK is its on-screen close control.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnOk = new Button();
            this.txtElHref = new TextBox();
            this.label7 = new Label();
            this.txtBalType = new TextBox();
            this.txtPerType = new TextBox();
            this.labBalTyp = new Label();
            this.label6 = new Label();
            this.lblElTyp = new Label();
            this.label4 = new Label();
            this.txtDataType = new TextBox();
            this.txtElName = new TextBox();
            this.label2 = new Label();
            this.label3 = new Label();
            this.txtLabelRole = new TextBox();
            this.txtLabel = new TextBox();
            this.labLabelRole = new Label();
            this.labLabel = new Label();
            this.label1 = new Label();
            this.SuspendLayout();
            // 
            // btnOk
            // 
            this.btnOk.Location = new Point(142, 317);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new Size(148, 30);
            this.btnOk.TabIndex = 12;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            // 
            // txtElHref
            // 
            this.txtElHref.BackColor = Color.White;
            this.txtElHref.BorderStyle = BorderStyle.FixedSingle;
            this.txtElHref.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.txtElHref.Location = new Point(125, 207);
            this.txtElHref.Name = "txtElHref";
            this.txtElHref.ReadOnly = true;
            this.txtElHref.Size = new Size(290, 21);
            this.txtElHref.TabIndex = 32;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new Point(19, 207);
            this.label7.Name = "label7";
            this.label7.Size = new Size(79, 15);
            this.label7.TabIndex = 31;
            this.label7.Text = "Element Href";
            // 
            // txtBalType
            // 
            this.txtBalType.BackColor = Color.White;
            this.txtBalType.BorderStyle = BorderStyle.FixedSingle;
            this.txtBalType.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.txtBalType.Location = new Point(125, 277);
            this.txtBalType.Name = "txtBalType";
            this.txtBalType.ReadOnly = true;
            this.txtBalType.Size = new Size(288, 21);
            this.txtBalType.TabIndex = 30;
            // 
            // txtPerType
            // 
            this.txtPerType.BackColor = Color.White;
            this.txtPerType.BorderStyle = BorderStyle.FixedSingle;
            this.txtPerType.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.txtPerType.Location = new Point(125, 241);
            this.txtPerType.Name = "txtPerType";
            this.txtPerType.ReadOnly = true;
            this.txtPerType.Size = new Size(290, 21);
            this.txtPerType.TabIndex = 29;
            // 
            // labBalTyp
            // 
            this.labBalTyp.AutoSize = true;
            this.labBalTyp.Location = new Point(19, 274);
            this.labBalTyp.Name = "labBalTyp";
            this.labBalTyp.Size = new Size(81, 15);
            this.labBalTyp.TabIndex = 28;
            this.labBalTyp.Text = "Balance Type";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new Point(19, 241);
            this.label6.Name = "label6";
            this.label6.Size = new Size(72, 15);
            this.label6.TabIndex = 27;
            this.label6.Text = "Period Type";
            // 
            // lblElTyp
            // 
            this.lblElTyp.AutoSize = true;
            this.lblElTyp.Location = new Point(122, 38);
            this.lblElTyp.Name = "lblElTyp";
            this.lblElTyp.Size = new Size(50, 15);
            this.lblElTyp.TabIndex = 26;
            this.lblElTyp.Text = "lblElTyp";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new Point(19, 38);
            this.label4.Name = "label4";
            this.label4.Size = new Size(82, 15);
            this.label4.TabIndex = 25;
            this.label4.Text = "Element Type";
            // 
            // txtDataType
            // 
            this.txtDataType.BackColor = Color.White;
            this.txtDataType.BorderStyle = BorderStyle.FixedSingle;
            this.txtDataType.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.txtDataType.Location = new Point(125, 174);
            this.txtDataType.Name = "txtDataType";
            this.txtDataType.ReadOnly = true;
            this.txtDataType.Size = new Size(288, 21);
            this.txtDataType.TabIndex = 24;
            // 
            // txtElName
            // 
            this.txtElName.BackColor = Color.White;
            this.txtElName.BorderStyle = BorderStyle.FixedSingle;
            this.txtElName.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.txtElName.Location = new Point(125, 138);
            this.txtElName.Name = "txtElName";
            this.txtElName.ReadOnly = true;
            this.txtElName.Size = new Size(290, 21);
            this.txtElName.TabIndex = 23;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(19, 171);
            this.label2.Name = "label2";
            this.label2.Size = new Size(62, 15);
            this.label2.TabIndex = 22;
            this.label2.Text = "Data Type";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(19, 138);
            this.label3.Name = "label3";
            this.label3.Size = new Size(90, 15);
            this.label3.TabIndex = 21;
            this.label3.Text = "Element Name";
            // 
            // txtLabelRole
            // 
            this.txtLabelRole.BackColor = Color.White;
            this.txtLabelRole.BorderStyle = BorderStyle.FixedSingle;
            this.txtLabelRole.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.txtLabelRole.Location = new Point(125, 102);
            this.txtLabelRole.Name = "txtLabelRole";
            this.txtLabelRole.ReadOnly = true;
            this.txtLabelRole.Size = new Size(288, 21);
            this.txtLabelRole.TabIndex = 20;
            // 
            // txtLabel
            // 
            this.txtLabel.BackColor = Color.White;
            this.txtLabel.BorderStyle = BorderStyle.FixedSingle;
            this.txtLabel.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.txtLabel.Location = new Point(125, 68);
            this.txtLabel.Name = "txtLabel";
            this.txtLabel.ReadOnly = true;
            this.txtLabel.Size = new Size(290, 21);
            this.txtLabel.TabIndex = 19;
            // 
            // labLabelRole
            // 
            this.labLabelRole.AutoSize = true;
            this.labLabelRole.Location = new Point(19, 100);
            this.labLabelRole.Name = "labLabelRole";
            this.labLabelRole.Size = new Size(67, 15);
            this.labLabelRole.TabIndex = 18;
            this.labLabelRole.Text = "Label Role";
            // 
            // labLabel
            // 
            this.labLabel.AutoSize = true;
            this.labLabel.Location = new Point(19, 68);
            this.labLabel.Name = "labLabel";
            this.labLabel.Size = new Size(38, 15);
            this.labLabel.TabIndex = 17;
            this.labLabel.Text = "Label";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new Point(7, 8);
            this.label1.Name = "label1";
            this.label1.Size = new Size(109, 15);
            this.label1.TabIndex = 14;
            this.label1.Text = "Element Details";
            // 
            // TaxonomyElementDetails
            // 
            this.AutoScaleDimensions = new SizeF(7F, 15F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(445, 359);
            this.ControlBox = false;
            this.Controls.Add(this.txtElHref);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.txtBalType);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.txtPerType);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.labBalTyp);
            this.Controls.Add(this.labLabel);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.labLabelRole);
            this.Controls.Add(this.lblElTyp);
            this.Controls.Add(this.txtLabel);
            this.Controls.Add(this.txtLabelRole);
            this.Controls.Add(this.txtDataType);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.txtElName);
            this.Controls.Add(this.label2);
            this.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.Name = "TaxonomyElementDetails";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "XBRL Details";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.ComponentModel.IContainer components = null;
        private Button btnOk;
        private TextBox txtLabelRole;
        private TextBox txtLabel;
        private Label labLabelRole;
        private Label labLabel;
        private Label label1;
        private TextBox txtDataType;
        private TextBox txtElName;
        private Label label2;
        private Label label3;
        private Label label4;
        private Label lblElTyp;
        private TextBox txtBalType;
        private TextBox txtPerType;
        private Label labBalTyp;
        private Label label6;
        private TextBox txtElHref;
        private Label label7;
    }
}
