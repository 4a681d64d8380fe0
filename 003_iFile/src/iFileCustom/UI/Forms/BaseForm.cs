/*
 * Base window for the tool's forms: it sets a shared title, icon, font-based scaling and shared
 * colours. IntializeValuesCommon, as a static method for any control or as an instance method for
 * this form, walks the whole control tree through ChangeControlLanguage when
 * CommonData._ToolLanguage is set. That walk translates each control's Text through LngLbl.Get,
 * sets Verdana 9 while keeping the font style, gives buttons the shared colours and, under "ms",
 * docks left-docked controls to the right. Font scaling is then applied whether or not a language
 * is set.
 */
using iFile.iFileCore;
using iFile.iFileCore.Classes;
using System.Windows.Forms;

namespace iFile.iFileCustom.UI.Forms
{
    /// <summary>
    /// Base form used by all the forms.
    /// </summary>
    public class BaseForm : Form
    {
        /// <summary>
        /// Default colors used.
        /// </summary>
        public static System.Drawing.Color Ctrl_HighlightBackColor = System.Drawing.Color.MidnightBlue;
        /// <summary>
        /// Default background color across the tool.
        /// </summary>
        public static System.Drawing.Color Ctrl_BackColor = System.Drawing.Color.FromArgb(0,56,96);
        /// <summary>
        /// Default color for the labels used accross the tool
        /// </summary>
        public static System.Drawing.Color Ctrl_ForeColor = System.Drawing.Color.White;
        /// <summary>
        /// The base constructor runs first, so a derived form that sets Text in its own setup, as
        /// DropdownGrid does, replaces this title.
        /// </summary>
        public BaseForm()
        {
            this.Text = "MBRS Preparation Tool";
            Icon = iFile.Properties.Resources.Logo;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }
        /// <summary>
        /// Changes the controls and theme according to the language
        /// </summary>
        /// <param name="ctrl"></param>
        public static void IntializeValuesCommon(Control ctrl)
        {
            // Translation runs only when a language is set; an empty or null language skips it,
            // but the scaling mode below is still set.
            if (!string.IsNullOrEmpty(iFileCore.Classes.CommonData._ToolLanguage))
            {
                ChangeControlLanguage(ctrl);
            }
            // The as cast yields null for other control types, so only a Form or a UserControl
            // gets its AutoScaleMode set here.
            if (ctrl as Form != null)
            {
                (ctrl as Form).AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            }
            if (ctrl as UserControl != null)
            {
                (ctrl as UserControl).AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            }
        }
        /// <summary>
        /// Changes the controls and theme according to the language initialized in iFile.iFileCore.Classes.CommonData._ToolLanguage.
        /// </summary>
        public void IntializeValuesCommon()
        {
            if (!string.IsNullOrEmpty(iFileCore.Classes.CommonData._ToolLanguage))
            {
                ChangeControlLanguage(this);
            }
            if (this != null)
            {
                this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            }
        }
        /// <summary>
        /// Recursive function to go over all the controls
        /// </summary>
        /// <param name="ctrl"></param>
        private static void ChangeControlLanguage(Control ctrl)
        {
            TaxonomyLoader.TaxonomyManaging tax = new TaxonomyLoader.TaxonomyManaging();
            if (iFileCore.Classes.CommonData._ToolLanguage == "ms")
            {
                ctrl.RightToLeft = RightToLeft.No;
            }
            else
            {
                ctrl.RightToLeft = RightToLeft.No;
            }
            // The control named textBoxSelectedElement keeps its current text; every other
            // control's text is used as the lookup key for its translation.
            if (ctrl.Name != "textBoxSelectedElement")
            {
                ctrl.Text = iFileCore.Classes.LngLbl.Get(ctrl.Text, iFileCore.Classes.CommonData._ToolLanguage);
            }
            // Family and size are replaced on every control, while the current style is kept; for
            // example, a Bold 12pt Arial label becomes Bold 9pt Verdana.
            ctrl.Font = new System.Drawing.Font("Verdana", 9f, ctrl.Font.Style);
            // With "ms", controls docked left are docked right; in English the designer's docking holds.
            if (iFileCore.Classes.CommonData._ToolLanguage == "ms" && ctrl.Dock == System.Windows.Forms.DockStyle.Left)
            {
                ctrl.Dock = DockStyle.Right;
            }
            if (ctrl.GetType() == typeof(System.Windows.Forms.TreeView))
            {
                System.Windows.Forms.TreeView tre = ctrl as System.Windows.Forms.TreeView;
                if (iFileCore.Classes.CommonData._ToolLanguage == "ms")
                {
                    tre.RightToLeftLayout = false;
                }
                else
                {
                    tre.RightToLeftLayout = false;
                }
            }
            if (ctrl.GetType() == typeof(TXTextControl.TextControl))
            {
                TXTextControl.TextControl txt = ctrl as TXTextControl.TextControl;
                if (iFileCore.Classes.CommonData._ToolLanguage == "ms")
                {
                    ((Control)txt).RightToLeft = RightToLeft.No;
                }
                else
                {
                    ((Control)txt).RightToLeft = RightToLeft.No;
                }
            }
            if (ctrl.GetType() == typeof(System.Windows.Forms.Label))
            {
                System.Windows.Forms.Label lbl = ctrl as System.Windows.Forms.Label;
                if (lbl.Name == "lblValue")
                {
                    ctrl.RightToLeft = RightToLeft.No;
                }
            }
            // Buttons get Ctrl_ForeColor and Ctrl_BackColor, which overrides designer colours such
            // as DropdownGrid's gold buttons.
            if (ctrl.GetType() == typeof(System.Windows.Forms.Button))
            {
                System.Windows.Forms.Button btn = ctrl as System.Windows.Forms.Button;
                btn.ForeColor = Ctrl_ForeColor;
                btn.BackColor = Ctrl_BackColor;
                if (btn.Name == "btnPreviousYear")
                {
                    btn.RightToLeft = RightToLeft.No;
                }
                else if (btn.Name == "btnNextYear")
                {
                    btn.RightToLeft = RightToLeft.No;
                }
            }
            // Only the grid named dgUnMatchedInsEles gets its column headers translated, and each
            // header's current text serves as the lookup key.
            if (ctrl.GetType() == typeof(System.Windows.Forms.DataGridView))
            {
                System.Windows.Forms.DataGridView dg = ctrl as System.Windows.Forms.DataGridView;
                if (dg.Name == "dgUnMatchedInsEles")
                {
                    for (int i = 0; i < dg.Columns.Count; i++)
                    {
                        string cName = dg.Columns[i].HeaderText;
                        dg.Columns[i].HeaderText = iFileCore.Classes.LngLbl.Get(cName, iFileCore.Classes.CommonData._ToolLanguage);
                    }
                }
            }
            // Children are handled after their parent, so the walk is depth-first and applies
            // every rule above, including the "ms" docking change, at each nesting level.
            if (ctrl.Controls != null && ctrl.Controls.Count > 0)
            {
                foreach (Control ct in ctrl.Controls)
                {
                    ChangeControlLanguage(ct);
                }
            }
        }
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // BaseForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(292, 273);
            this.Name = "BaseForm";
            this.ResumeLayout(false);
        }
    }
}
