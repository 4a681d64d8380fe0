/*
 * Shows a small popup list of currency units for the active Excel cell and writes the chosen
 * unit's UnitID into that cell. On load the form places itself at the mouse cursor, fills the list
 * with the labels from Unit.GetUnits, leaving out the unit whose UnitID is "0", and preselects the
 * entry whose UnitID equals the cell's current value. Typing in the search box filters the labels
 * by prefix, and the arrow keys move the selection. A selection change writes to the cell only
 * when the cell's row is visible, the cell lies inside the layout's table placeholder and its
 * primary element id is listed in CommonData._CURRENCYELEMENT. The isFiltering flag keeps list
 * rebuilds from writing to the cell, and Enter or a double-click closes the form.
 */
using Excel = Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using iFile.iFileCore.Classes;
using iFile.iFileCore.UI.UserControls;
using iFile.iFileCustom.UI.Forms;
using iFile.iFileCustom.Utility;

namespace iFile.iFileCore.UI.Forms
{
    public class CurrencyList : BaseForm
    {
        private ListBox lstbxCurrency;
        private TextBox txtbxSearchCurrency;
        private PictureBox pbSearchCurrency;

        /// <summary>
        /// Units loaded at form load; used both to rebuild the filtered list and to map a selected
        /// label back to its UnitID.
        /// </summary>
        List<Unit> units = new List<Unit>();
        /// <summary>
        /// True only while txtbxSearch_TextChanged rebuilds the list, so selection changes caused
        /// by clearing or refilling Items are ignored.
        /// </summary>
        private bool isFiltering;
        private System.ComponentModel.IContainer components = null;

        public CurrencyList()
        {
            InitializeComponent();
            IntializeValuesCommon();
        }

        private void CurrencyList_Load(object sender, EventArgs e)
        {
            // If the form would cross the bottom or right screen edge, it is flipped above or left
            // of the cursor. For example, with a screen height of 1080, a form height of 400 and a
            // cursor at Y 900, 900 + 400 = 1300 exceeds 1080, so Top becomes 500.
            Point cursorPosition = Cursor.Position;

            // Place the dropdown at the cursor position
            Left = cursorPosition.X;
            Top = cursorPosition.Y;

            int screenHeight = Screen.PrimaryScreen.Bounds.Height;
            int screenWidth = Screen.PrimaryScreen.Bounds.Width;

            // If the dropdown extends beyond the screen's bottom, place it above the cursor
            if (cursorPosition.Y + Height > screenHeight)
            {
                Top = cursorPosition.Y - Height;
            }

            // If the dropdown extends beyond the screen's right edge, place it left of the cursor
            if (cursorPosition.X + Width > screenWidth)
            {
                Left = cursorPosition.X - Width;
            }
            txtbxSearchCurrency.Clear();
            txtbxSearchCurrency.TextChanged += new EventHandler(txtbxSearch_TextChanged);
            txtbxSearchCurrency.KeyDown += new KeyEventHandler(txtbxSearchCurrency_KeyDown);
            // The list is filled in the same order as units, skipping UnitID "0", so list
            // positions line up with the filtered order of units.
            units = new List<Unit>();
            units = Unit.GetUnits(false, true, false, false);

            foreach (Unit unit in units)
            {
                if (unit.UnitID == "0")
                {

                }
                else
                {
                    lstbxCurrency.Items.Add(unit.UnitLabel);
                }
            }
            Excel.Range activeCell = CommonData._WORKBOOK.Application.ActiveCell;
            object singleValue = activeCell.Value2;
            if (singleValue != null)
            {
                // count advances only for units that were added to the list, so count - 1 is the
                // matching list index. With UnitIDs 0, A and B and a cell holding B, count reaches
                // 2 and index 1 is selected.
                int count = 0;
                foreach (Unit unit in units)
                {
                    if (unit.UnitID == "0")
                    {

                    }
                    else
                    {
                        count++;
                        if (singleValue.ToString() == unit.UnitID)
                        {
                            lstbxCurrency.SelectedIndex = count - 1;
                            lstbxCurrency.Focus();
                            break;
                        }
                    }

                }
            }
            // Key and double-click handlers are attached only after the list has been filled and
            // preselected.
            lstbxCurrency.SelectedIndexChanged += new EventHandler(lstbxCurrency_SelectedIndexChanged);
            lstbxCurrency.KeyDown += new KeyEventHandler(lstbxCurrency_KeyDown);
            lstbxCurrency.DoubleClick += new EventHandler(lstbxCurrency_DoubleClick);
        }

        /// <summary>
        /// Dismisses the form; every path here ends in Close. Writing the value to the cell is done
        /// by lstbxCurrency_SelectedIndexChanged when the selection changes, not by this handler.
        /// </summary>
        private void lstbxCurrency_DoubleClick(object sender, EventArgs e)
        {
            Excel.Range activeCell = CommonData._WORKBOOK.Application.ActiveCell;
            Excel.Worksheet activeSheet = CommonData._WORKBOOK.ActiveSheet as Excel.Worksheet;
            iFile.iFileCore.Classes.Placeholder _placeholder = null;
            LayoutDetails _layout = null;
            int _currentMatchId = 0;
            string _currentLayoutModel = null;
            // Resolves the layout model, match id, placeholder and layout for the active cell
            // through ref parameters; a null layout means the cell belongs to no layout, and the
            // form simply closes.
            iFile.iFileCore.UI.UserControls.Toolbox.GetPlaceholderLayoutForActiveCell(ref _currentLayoutModel, ref _currentMatchId, ref _placeholder, ref _layout);
            if (_layout == null)
            {
                for (int j = 0; j < Application.OpenForms.Count; j++)
                {
                    if (Application.OpenForms[j].Name.Contains("CurrencyList"))
                    {
                        this.Close();
                        return;
                    }
                }
                this.Close();
                return;
            }
            // A cell on a hidden row is left untouched and the form closes.
            if (Convert.ToBoolean(activeCell.EntireRow.Hidden))
            {
                this.Close();
                return;
            }
            // Cell row and column are compared against the table placeholder's StartRow/EndRow and
            // the Asc() values of StartCol/EndCol, all bounds inclusive.
            if (activeCell.Column >= _layout.TablePlaceholder.StartCol.Asc() && activeCell.Row >= _layout.TablePlaceholder.StartRow &&
                       activeCell.Column <= _layout.TablePlaceholder.EndCol.Asc() && activeCell.Row <= _layout.TablePlaceholder.EndRow)
            {
                // The id of the cell's primary element decides whether the cell counts as a
                // currency cell, by lookup in CommonData._CURRENCYELEMENT.
                PrimaryElement pe = iFile.iFileCore.Classes.GetPlaceholderValue.GetPrimaryElementForCell(_currentLayoutModel, _currentMatchId, ref activeSheet, ref _layout, _placeholder, true);
                string id = pe.ElHref.ElementId();

                if (!CommonData._CURRENCYELEMENT.Contains(id))
                {
                    for (int j = 0; j < Application.OpenForms.Count; j++)
                    {
                        if (Application.OpenForms[j].Name.Contains("CurrencyList"))
                        {
                            this.Close();
                            return;
                        }
                    }
                }
            }
            else
            {
                for (int j = 0; j < Application.OpenForms.Count; j++)
                {
                    if (Application.OpenForms[j].Name.Contains("CurrencyList"))
                    {
                        this.Close();
                    }
                }
            }
            this.Close();
        }

        /// <summary>
        /// Keyboard handling inside the list: Up steps the selection back without going below index
        /// 0, and Return runs the same checks and closing as a double-click.
        /// </summary>
        private void lstbxCurrency_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Down)
            {
                lstbxCurrency.Focus();
            }
            if (e.KeyCode == Keys.Up)
            {
                if (lstbxCurrency.SelectedIndex > 0)
                {
                    lstbxCurrency.SelectedIndex--;
                }
                lstbxCurrency.Focus();
                e.Handled = true;
            }
            // Same sequence as lstbxCurrency_DoubleClick: whatever the layout, row or element
            // checks find, the form ends up closed.
            if (e.KeyCode == Keys.Return)
            {
                Excel.Range activeCell = CommonData._WORKBOOK.Application.ActiveCell;
                Excel.Worksheet activeSheet = CommonData._WORKBOOK.ActiveSheet as Excel.Worksheet;
                iFile.iFileCore.Classes.Placeholder _placeholder = null;
                LayoutDetails _layout = null;
                int _currentMatchId = 0;
                string _currentLayoutModel = null;
                iFile.iFileCore.UI.UserControls.Toolbox.GetPlaceholderLayoutForActiveCell(ref _currentLayoutModel, ref _currentMatchId, ref _placeholder, ref _layout);
                if (_layout == null)
                {
                    for (int j = 0; j < Application.OpenForms.Count; j++)
                    {
                        if (Application.OpenForms[j].Name.Contains("CurrencyList"))
                        {
                            this.Close();
                            return;
                        }
                    }
                    this.Close();
                    return;
                }
                if (Convert.ToBoolean(activeCell.EntireRow.Hidden))
                {
                    this.Close();
                    return;
                }
                if (activeCell.Column >= _layout.TablePlaceholder.StartCol.Asc() && activeCell.Row >= _layout.TablePlaceholder.StartRow &&
                        activeCell.Column <= _layout.TablePlaceholder.EndCol.Asc() && activeCell.Row <= _layout.TablePlaceholder.EndRow)
                {
                    PrimaryElement pe = iFile.iFileCore.Classes.GetPlaceholderValue.GetPrimaryElementForCell(_currentLayoutModel, _currentMatchId, ref activeSheet, ref _layout, _placeholder, true);
                    string id = pe.ElHref.ElementId();

                    if (!CommonData._CURRENCYELEMENT.Contains(id))
                    {
                        for (int j = 0; j < Application.OpenForms.Count; j++)
                        {
                            if (Application.OpenForms[j].Name.Contains("CurrencyList"))
                            {
                                this.Close();
                                return;
                            }
                        }
                    }
                }
                else
                {
                    for (int j = 0; j < Application.OpenForms.Count; j++)
                    {
                        if (Application.OpenForms[j].Name.Contains("CurrencyList"))
                        {
                            this.Close();
                        }
                    }
                }
                this.Close();
            }
        }

        /// <summary>
        /// Arrow keys in the search box move the list selection and hand focus to the list; Return
        /// picks an exact label match.
        /// </summary>
        private void txtbxSearchCurrency_KeyDown(object sender, KeyEventArgs e)
        {
            Excel.Range activeCell = CommonData._WORKBOOK.Application.ActiveCell;
            if (e.KeyCode == Keys.Down)
            {
                // Down stops at the last item, so the index never passes Items.Count - 1.
                if (lstbxCurrency.SelectedIndex < lstbxCurrency.Items.Count - 1)
                {
                    lstbxCurrency.SelectedIndex++;
                }
                lstbxCurrency.Focus();
            }
            if (e.KeyCode == Keys.Up)
            {
                // From index 0 this steps to -1, which clears the list selection.
                if (lstbxCurrency.SelectedIndex > -1)
                {
                    lstbxCurrency.SelectedIndex--;
                }
                lstbxCurrency.Focus();
                e.Handled = true;
            }
            if (e.KeyCode == Keys.Return)
            {
                // Return compares the typed text, case-insensitively, against the labels currently
                // shown. On an exact match that item is selected, the selection handler is called
                // directly to write the UnitID, and the form closes. Text with no exact match
                // leaves everything as it is.
                List<Unit> units1 = Unit.GetUnits(false, true, false, false);
                List<string> items = new List<string>();
                foreach (string s in this.lstbxCurrency.Items)
                {
                    items.Add(s.ToLower());
                }
                if (items.Contains(this.txtbxSearchCurrency.Text.ToLower()))
                {
                    lstbxCurrency.SelectedIndex = items.IndexOf(this.txtbxSearchCurrency.Text.ToLower());
                    foreach (Unit unit in units1)
                    {
                        if (Convert.ToString(lstbxCurrency.SelectedItem) == unit.UnitLabel.ToString())
                        {
                            lstbxCurrency_SelectedIndexChanged(lstbxCurrency, EventArgs.Empty);
                            this.Close();
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the list from units each time the search text changes, keeping labels whose
        /// lowercase form starts with the trimmed, lowercased text. For example, " ab " keeps any
        /// label beginning with "Ab" or "ab". Empty or whitespace-only text restores the full list.
        /// </summary>
        private void txtbxSearch_TextChanged(object sender, EventArgs e)
        {
            isFiltering = true;
            if (!string.IsNullOrEmpty(this.txtbxSearchCurrency.Text.Trim()))
            {
                // Clearing Items can change the selection; isFiltering, set above, makes the
                // selection handler return at once during this.
                lstbxCurrency.Items.Clear();
                foreach (Unit unit in units)
                {
                    if (unit.UnitID == "0")
                    {

                    }
                    else
                    {
                        var ee = unit.UnitLabel;
                        var ipsum = ee.ToLower();

                    if (ipsum.StartsWith(txtbxSearchCurrency.Text.ToLower().Trim()))
                        lstbxCurrency.Items.Add(ee);
                    }
                }
            }
            else
            {
                if (this.txtbxSearchCurrency.Text.Trim() == "")
                {
                    lstbxCurrency.Items.Clear();
                    foreach (Unit unit in units)
                    {
                        if (unit.UnitID == "0")
                        {

                        }
                        else
                        {
                            var getUnitLabels = unit.UnitLabel;
                            lstbxCurrency.Items.Add(getUnitLabels);
                        }
                    }
                }
            }
            isFiltering = false;
        }

        /// <summary>
        /// Writes the selected unit's UnitID into the active cell. This happens only when the cell
        /// is on a layout, its row is visible, it lies inside the table placeholder and its element
        /// id is in CommonData._CURRENCYELEMENT. Otherwise it returns without touching the cell.
        /// </summary>
        private void lstbxCurrency_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (isFiltering)
            {
                return;
            }
            Excel.Range activeCell = CommonData._WORKBOOK.Application.ActiveCell;
            Excel.Worksheet activeSheet = CommonData._WORKBOOK.ActiveSheet as Excel.Worksheet;
            iFile.iFileCore.Classes.Placeholder _placeholder = null;
            LayoutDetails _layout = null;
            int _currentMatchId = 0;
            string _currentLayoutModel = null;
            iFile.iFileCore.UI.UserControls.Toolbox.GetPlaceholderLayoutForActiveCell(ref _currentLayoutModel, ref _currentMatchId, ref _placeholder, ref _layout);
            if (_layout == null)
            {

            }
            else
            {
                if (Convert.ToBoolean(activeCell.EntireRow.Hidden))
                {
                    return;
                }
                if (activeCell.Column >= _layout.TablePlaceholder.StartCol.Asc() && activeCell.Row >= _layout.TablePlaceholder.StartRow &&
                          activeCell.Column <= _layout.TablePlaceholder.EndCol.Asc() && activeCell.Row <= _layout.TablePlaceholder.EndRow)
                {
                    PrimaryElement pe = iFile.iFileCore.Classes.GetPlaceholderValue.GetPrimaryElementForCell(_currentLayoutModel, _currentMatchId, ref activeSheet, ref _layout, _placeholder, true);
                    string id = pe.ElHref.ElementId();

                    if (CommonData._CURRENCYELEMENT.Contains(id))
                    {
                        // Scans units to turn the selected label back into its UnitID; the first
                        // unit with an equal label wins.
                        foreach (Classes.Unit unit in units)
                        {
                            // With no selection, Convert.ToString of null yields an empty string,
                            // which is written to the cell. This branch runs only if units holds
                            // at least one entry, since it sits inside the loop.
                            if (lstbxCurrency.SelectedItem == null)
                            {
                                activeCell.Value2 = Convert.ToString(lstbxCurrency.SelectedItem);
                                break;
                            }
                            if (Convert.ToString(lstbxCurrency.SelectedItem) == unit.UnitLabel.ToString())
                            {
                                var dsd = unit.UnitID;
                                activeCell.Value2 = dsd;
                                break;
                            }
                        }
                    }
                    else
                    {
                        return;
                    }
                }
                else
                {
                    return; 
                }
            }           
        }

        /// Used to keep a single instance of the currency list form at a time
        public static CurrencyList GetActiveInstance()
        {
            // Looks for an open form named "CurrencyList", the Name set in InitializeComponent. A
            // found form is activated and returned; otherwise a new, not yet shown instance is
            // returned and the caller must show it.
            for (int i = 0; i < Application.OpenForms.Count; i++)
            {
                var item = Application.OpenForms[i];
                if (item.Name == "CurrencyList")
                {
                    item.Activate();
                    return item as CurrencyList;
                }
            }
            return new CurrencyList();
        }

       
        #region Dispose method 
        /** To dispose  allocated  resources */
        protected override void Dispose(bool disposing)
        {
            // Events are detached through CommonUtil.DetachEvents before the designer components
            // and the base form are disposed.
            CommonUtil.DetachEvents(this);
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lstbxCurrency = new System.Windows.Forms.ListBox();
            this.txtbxSearchCurrency = new System.Windows.Forms.TextBox();
            this.pbSearchCurrency = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pbSearchCurrency)).BeginInit();
            this.SuspendLayout();
            // 
            // lstbxCurrency
            // 
            this.lstbxCurrency.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lstbxCurrency.FormattingEnabled = true;
            this.lstbxCurrency.ItemHeight = 23;
            this.lstbxCurrency.Location = new System.Drawing.Point(4, 64);
            this.lstbxCurrency.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.lstbxCurrency.Name = "lstbxCurrency";
            this.lstbxCurrency.Size = new System.Drawing.Size(481, 280);
            this.lstbxCurrency.TabIndex = 0;
            this.lstbxCurrency.SelectedIndexChanged += new System.EventHandler(this.lstbxCurrency_SelectedIndexChanged);
            // 
            // txtbxSearchCurrency
            // 
            this.txtbxSearchCurrency.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtbxSearchCurrency.Location = new System.Drawing.Point(4, 14);
            this.txtbxSearchCurrency.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.txtbxSearchCurrency.Name = "txtbxSearchCurrency";
            this.txtbxSearchCurrency.Size = new System.Drawing.Size(430, 30);
            this.txtbxSearchCurrency.TabIndex = 1;
            // 
            // pbSearchCurrency
            // 
            this.pbSearchCurrency.Image = global::iFile.Properties.Resources.search_icon_mini;
            this.pbSearchCurrency.Location = new System.Drawing.Point(446, 14);
            this.pbSearchCurrency.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.pbSearchCurrency.Name = "pbSearchCurrency";
            this.pbSearchCurrency.Size = new System.Drawing.Size(42, 31);
            this.pbSearchCurrency.TabIndex = 2;
            this.pbSearchCurrency.TabStop = false;
            // 
            // CurrencyList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(490, 358);
            this.Controls.Add(this.pbSearchCurrency);
            this.Controls.Add(this.txtbxSearchCurrency);
            this.Controls.Add(this.lstbxCurrency);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CurrencyList";
            this.Load += new System.EventHandler(this.CurrencyList_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pbSearchCurrency)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
