/*
 * Base for every form here. It sets the title, icon and font scaling. IntializeValuesCommon, which
 * subclasses call after their InitializeComponent, finds the form's ToolTip by reflection. When
 * LauncherScreen.ToolLanguage is set, it walks all controls to translate text and tooltips, set
 * Verdana 10 and colour the buttons.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace FilingInformation
{
    public class BaseForm : Form
    {
        public ToolTip FrmToolTip = null;
        /// <summary>
        /// Button colours applied by ChangeControlLanguage.
        /// </summary>
        public static Color Ctrl_BackColor = Color.FromArgb(0, 56, 96);
        public static Color Ctrl_ForeColor = Color.White;
        public BaseForm()
        {
            this.Text = "MBRS Preparation Tool";
            this.Icon = Properties.Resources.Logo;
            this.AutoScaleMode = AutoScaleMode.Font;
        }

        /// <summary>
        /// Must run after InitializeComponent, because it reads the components container and the
        /// control tree built there.
        /// </summary>
        public void IntializeValuesCommon()
        {
            if (this != null)
            {
                this.FrmToolTip = null;
                this.SetFormToolTip(this);
                this.AutoScaleMode = AutoScaleMode.Font;
            }
            if (!string.IsNullOrEmpty(LauncherScreen.ToolLanguage)) ChangeControlLanguage(this);
        }

        /// <summary>
        /// Reads the private instance field named "components" on the form's runtime type. The
        /// first ToolTip in that container is kept; otherwise FrmToolTip stays null.
        /// </summary>
        private void SetFormToolTip(Form frm)
        {
            Type type = frm.GetType();
            var frmCompFld = type.GetField("components", BindingFlags.Instance | BindingFlags.NonPublic);
            if (frmCompFld != null)
            {
                var obj = frmCompFld.GetValue(frm);
                if (obj != null)
                {
                    List<ToolTip> tooltips = ((IContainer)obj).Components.OfType<ToolTip>().ToList();
                    if (tooltips != null && tooltips.Count > 0)
                    {
                        FrmToolTip = tooltips[0];
                    }
                }
            }
        }

        /// <summary>
        /// Recurses through all child controls. Example: a button with text "Submit" gets
        /// LngLbl.Get("Submit", language), Verdana 10 in its old style, and white on dark blue.
        /// </summary>
        private void ChangeControlLanguage(Control ctrl)
        {
            if (!string.IsNullOrEmpty(ctrl.Text)) ctrl.Text = LngLbl.Get(ctrl.Text, LauncherScreen.ToolLanguage);
            ctrl.Font = new Font("Verdana", 10, ctrl.Font.Style);
            if (FrmToolTip != null)
            {
                string ctrlTooltip = FrmToolTip.GetToolTip(ctrl);
                if (!string.IsNullOrEmpty(ctrlTooltip))
                {
                    FrmToolTip.SetToolTip(ctrl, LngLbl.Get(ctrlTooltip, LauncherScreen.ToolLanguage));
                }
            }
            // The exact type is compared, so subclasses of Button keep their own colours.
            if (ctrl.GetType() == typeof(Button))
            {
                Button btn = ctrl as Button;
                btn.ForeColor = Ctrl_ForeColor;
                btn.BackColor = Ctrl_BackColor;
            }

            if (ctrl.Controls != null && ctrl.Controls.Count > 0)
            {
                foreach (Control c in ctrl.Controls)
                {
                    ChangeControlLanguage(c);
                }
            }
        }
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // BaseForm
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(292, 273);
            this.Name = "BaseForm";
            this.ResumeLayout(false);
        }
    }
}
