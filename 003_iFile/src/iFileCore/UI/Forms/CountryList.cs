/*
 * Shows a searchable popup list of countries near the mouse pointer and writes the chosen entry
 * into the active Excel cell. Load reads the full list from CommonData into the countries field,
 * fills the list box, and preselects the entry matching the cell's current value before wiring the
 * list box events. Typing in the search box filters the list by prefix, the arrow keys move the
 * selection, and Enter picks an exact match. Before writing, each selection change checks that the
 * active cell is on a visible row inside its layout's table placeholder and belongs to a country
 * element. GetActiveInstance reuses a form that is already open.
 */
using iFile.iFileCore.Classes;
using iFile.iFileCore.UI.UserControls;
using iFile.iFileCustom.UI.Forms;
using iFile.iFileCustom.UI.UserControls;
using iFile.iFileCustom.Utility;
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace iFile.iFileCore.UI.Forms
{
    public class CountryList : BaseForm
    {
        /// <summary>
        /// Full, unfiltered country list. The list box shows only a filtered view of it, so the
        /// filter rebuilds the list box from this field rather than from the list box's current
        /// items.
        /// </summary>
        List<string> countries = new List<string>();

        public CountryList()
        {
            InitializeComponent();
            this.IntializeValuesCommon();
        }

        private void CountryList_Load(object sender, EventArgs e)
        {
            try
            {
                // Places the form's top-left corner at the pointer. If that would run past the
                // primary screen's bottom or right edge, the form flips above or to the left
                // instead. For example, with the cursor at Y 900, a form height of 250 and a
                // screen height of 1080, 1150 exceeds 1080, so Top becomes 650.
                System.Drawing.Point position = Cursor.Position;
                this.Left = position.X;
                this.Top = position.Y;
                int height = Screen.PrimaryScreen.Bounds.Height;
                System.Drawing.Rectangle bounds = Screen.PrimaryScreen.Bounds;
                int width = bounds.Width;
                if (position.Y + this.Height > height)
                {
                    this.Top = position.Y - this.Height;
                }
                if (position.X + this.Width > width)
                {
                    this.Left = position.X - this.Width;
                }
                // The box is cleared before the TextChanged handler is attached, so clearing it
                // here does not trigger filtering.
                txtbxSearchCountry.Clear();
                this.txtbxSearchCountry.TextChanged += new System.EventHandler(this.txtbxSearchCountry_TextChanged);
                this.txtbxSearchCountry.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtbxSearchCountry_KeyDown);
                countries = new List<string>();
                countries = CommonData.GetCountryListFromXML();
                foreach (string item in countries)
                {
                    lstbxCountry.Items.Add(item);
                }
                // Value2 is the cell's raw value and is null for an empty cell; in that case
                // nothing is preselected.
                Range activeCell = CommonData._WORKBOOK.Application.ActiveCell as Microsoft.Office.Interop.Excel.Range;
                var activecelldata = activeCell.Value2;
                if (activecelldata != null)
                {
                    #region ActiveCellData Is Not Null

                    int cnt = 0;

                    // The key lookup does not depend on the item, so cnt counts every item
                    // visited. It therefore equals the item's position plus one, and cnt - 1 is
                    // its index in the list box, which holds countries in the same order at this
                    // point.
                    foreach (string item in countries)
                    {
                        if (CommonData._COUNTRY.ContainsKey(activecelldata.ToString()))
                        {
                            cnt++;
                            // Builds the display form "name (code)" from the _COUNTRY entry keyed
                            // by the cell text, so a cell holding a code finds its list entry.
                            string country = CommonData._COUNTRY[activecelldata.ToString()] + " (" + activecelldata.ToString() + ")";

                            if (country == item)
                            {
                                lstbxCountry.SelectedIndex = cnt - 1;
                                lstbxCountry.Focus();
                                break;
                            }
                        }
                    }

                    #endregion ActiveCellData Is Not Null
                }
                // The list box handlers are attached only after the preselection above. Otherwise
                // setting SelectedIndex would raise SelectedIndexChanged and write the value back
                // to the cell during load.
                lstbxCountry.SelectedIndexChanged += new System.EventHandler(this.lstbxCountry_SelectedIndexChanged);
                this.lstbxCountry.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lstbxCountry_KeyDown);
                this.lstbxCountry.DoubleClick += new System.EventHandler(this.lstbxCountry_DoubleClick);
            }
            catch { }
        }

        /// <summary>
        /// Repeats the cell checks from lstbxCountry_SelectedIndexChanged, and each branch closes
        /// the form. The value itself is written by SelectedIndexChanged when the click changes the
        /// selection.
        /// </summary>
        private void lstbxCountry_DoubleClick(object sender, EventArgs e)
        {
            Microsoft.Office.Interop.Excel.Range activecell = CommonData._WORKBOOK.Application.ActiveCell as Microsoft.Office.Interop.Excel.Range;
            Microsoft.Office.Interop.Excel.Worksheet wsheet = CommonData._WORKBOOK.ActiveSheet as Microsoft.Office.Interop.Excel.Worksheet;
            Placeholder plcholder = null; LayoutDetails layout = null; int rownumber = 0; string sectionName = null;
            Toolbox.GetPlaceholderLayoutForActiveCell(ref sectionName, ref rownumber, ref plcholder, ref layout);
            if (layout == null)
            {
                this.Close();
                return;
            }
            if (Convert.ToBoolean(activecell.EntireRow.Hidden))
            {
                this.Close();
                return;
            }

            // The cell must lie inside the table placeholder: columns are compared through
            // StartCol.Asc() and EndCol.Asc(), rows directly. With StartRow 5 and EndRow 20, a
            // cell on row 21 fails the check and the form closes.
            if (!(activecell.Column >= layout.TablePlaceholder.StartCol.Asc() && activecell.Row >= layout.TablePlaceholder.StartRow && activecell.Column <= layout.TablePlaceholder.EndCol.Asc() && activecell.Row <= layout.TablePlaceholder.EndRow))
            {
                this.Close();
                return;
            }

            string elId;

            PrimaryElement targetElement = GetPlaceholderValue.GetPrimaryElementForCell(sectionName, rownumber, ref wsheet, ref layout, plcholder, true);
            elId = targetElement.ElHref.ElementId();
            if (!CommonData._COUNTRYELEMENT.Contains(elId))
            {
                this.Close();
                return;
            }
            else
            {
                this.Close();
                return;
            }
        }

        /// <summary>
        /// Down only refocuses the list and leaves the move to the list box's default handling. Up
        /// moves the selection itself and sets Handled so the default does not move it a second
        /// time.
        /// </summary>
        private void lstbxCountry_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Down)
            {
                lstbxCountry.Focus();
            }
            if (e.KeyCode == Keys.Up)
            {
                if (lstbxCountry.SelectedIndex > 0)
                {
                    lstbxCountry.SelectedIndex--;
                }
                lstbxCountry.Focus();
                e.Handled = true;
            }
            // Enter runs the same cell checks as the double-click path and closes the form on
            // every branch.
            if (e.KeyCode == Keys.Enter)
            {
                Microsoft.Office.Interop.Excel.Range activecell = CommonData._WORKBOOK.Application.ActiveCell as Microsoft.Office.Interop.Excel.Range;
                Microsoft.Office.Interop.Excel.Worksheet wsheet = CommonData._WORKBOOK.ActiveSheet as Microsoft.Office.Interop.Excel.Worksheet;
                Placeholder plcholder = null; LayoutDetails layout = null; int rownumber = 0; string sectionName = null;
                Toolbox.GetPlaceholderLayoutForActiveCell(ref sectionName, ref rownumber, ref plcholder, ref layout);
                if (layout == null)
                {
                    this.Close();
                    return;
                }
                if (Convert.ToBoolean(activecell.EntireRow.Hidden))
                {
                    this.Close();
                    return;
                }

                if (!(activecell.Column >= layout.TablePlaceholder.StartCol.Asc() && activecell.Row >= layout.TablePlaceholder.StartRow && activecell.Column <= layout.TablePlaceholder.EndCol.Asc() && activecell.Row <= layout.TablePlaceholder.EndRow))
                {
                    this.Close();
                    return;
                }

                string elId;

                PrimaryElement targetElement = GetPlaceholderValue.GetPrimaryElementForCell(sectionName, rownumber, ref wsheet, ref layout, plcholder, true);
                elId = targetElement.ElHref.ElementId();
                if (!CommonData._COUNTRYELEMENT.Contains(elId))
                {
                    this.Close();
                    return;
                }
                else
                {
                    this.Close();
                    return;
                }
            }
        }

        /// <summary>
        /// Lets the arrow keys drive the list while typing. Down stops at the last item. Up from
        /// index 0 goes to -1, which clears the selection, and it does nothing further once nothing
        /// is selected.
        /// </summary>
        private void txtbxSearchCountry_KeyDown(object sender, KeyEventArgs e)
        {
            Microsoft.Office.Interop.Excel.Range activecell = CommonData._WORKBOOK.Application.ActiveCell as Microsoft.Office.Interop.Excel.Range;
            if (e.KeyCode == Keys.Down)
            {
                if (lstbxCountry.SelectedIndex < lstbxCountry.Items.Count - 1)
                {
                    lstbxCountry.SelectedIndex++;
                }
                lstbxCountry.Focus();
            }
            if (e.KeyCode == Keys.Up)
            {
                if (lstbxCountry.SelectedIndex > -1)
                {
                    lstbxCountry.SelectedIndex--;
                }
                lstbxCountry.Focus();
                e.Handled = true;
            }
            // Enter accepts only a case-insensitive exact match against the items currently shown.
            // The explicit handler call performs the write even when the matched index was already
            // selected, because then no change event fires.
            if (e.KeyCode == Keys.Enter)
            {
                List<string> searchedcountries = new List<string>();
                foreach (string items in lstbxCountry.Items)
                {
                    searchedcountries.Add(items.ToLower());
                }
                if (searchedcountries.Contains(txtbxSearchCountry.Text.ToLower()))
                {
                    lstbxCountry.SelectedIndex = searchedcountries.IndexOf(txtbxSearchCountry.Text.ToLower());
                    lstbxCountry_SelectedIndexChanged(lstbxCountry, EventArgs.Empty);
                    this.Close();
                }
            }
        }

        /// <summary>
        /// Filters by case-insensitive prefix after trimming, so " Ge " matches any item starting
        /// with "ge". An empty or whitespace-only box restores the full list. Rebuilding the items
        /// discards the current selection.
        /// </summary>
        private void txtbxSearchCountry_TextChanged(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(txtbxSearchCountry.Text.Trim()))
            {
                lstbxCountry.Items.Clear();
                foreach (var item in countries)
                {
                    var lowerCaseName = item;
                    lowerCaseName = lowerCaseName.ToLower();

                    if (lowerCaseName.StartsWith(txtbxSearchCountry.Text.ToLower().Trim()))
                        lstbxCountry.Items.Add(item);
                }
            }
            else
            {
                if (txtbxSearchCountry.Text.Trim() == "")
                {
                    lstbxCountry.Items.Clear();
                    foreach (var item in countries)
                    {
                        lstbxCountry.Items.Add(item);
                    }
                }
            }
        }

        /// <summary>
        /// Writes the selected item to the active cell only when a layout is found, the row is
        /// visible, the cell lies inside the table placeholder and the cell's element id is listed
        /// in _COUNTRYELEMENT. Any exception is swallowed, leaving the cell unchanged.
        /// </summary>
        private void lstbxCountry_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                Microsoft.Office.Interop.Excel.Range activecell = CommonData._WORKBOOK.Application.ActiveCell as Microsoft.Office.Interop.Excel.Range;
                Microsoft.Office.Interop.Excel.Worksheet wsheet = CommonData._WORKBOOK.ActiveSheet as Microsoft.Office.Interop.Excel.Worksheet;
                Placeholder plcholder = null; LayoutDetails layout = null; int rownumber = 0; string sectionName = null;
                Toolbox.GetPlaceholderLayoutForActiveCell(ref sectionName, ref rownumber, ref plcholder, ref layout);
                if (layout == null)
                {
                    return;
                }
                if (Convert.ToBoolean(activecell.EntireRow.Hidden))
                {
                    return;
                }

                if (!(activecell.Column >= layout.TablePlaceholder.StartCol.Asc() && activecell.Row >= layout.TablePlaceholder.StartRow && activecell.Column <= layout.TablePlaceholder.EndCol.Asc() && activecell.Row <= layout.TablePlaceholder.EndRow))
                    return;

                string elId;

                PrimaryElement targetElement = GetPlaceholderValue.GetPrimaryElementForCell(sectionName, rownumber, ref wsheet, ref layout, plcholder, true);
                elId = targetElement.ElHref.ElementId();
                if (CommonData._COUNTRYELEMENT.Contains(elId))
                {
                    // Writes the item only when the selected text equals an entry of the full
                    // countries list.
                    foreach (string item in countries)
                    {
                        int pos = 0;
                        if (lstbxCountry.SelectedItem == null)
                        {
                            activecell.Value2 = Convert.ToString(lstbxCountry.SelectedItem).Substring(pos + 1, 2);
                            break;
                        }
                        else if (lstbxCountry.SelectedItem.ToString() == item)
                        {
                            activecell.Value2 = item;
                            break;
                        }
                    }
                }
            }
            catch { }
        }
        #region Singleton Instance

        /// <summary>
        /// Returns the first open form whose Name is "CountryList" after bringing it to the front,
        /// so repeated calls do not stack popups. A new instance is created only when none is open
        /// and is not shown here.
        /// </summary>
        public static CountryList GetActiveInstance()
        {

            for (int i = 0; i < System.Windows.Forms.Application.OpenForms.Count; i++)
            {
                Form openform = System.Windows.Forms.Application.OpenForms[i];
                if (openform.Name == "CountryList")
                {
                    openform.Activate();
                    return openform as CountryList;
                }
            }
            return new CountryList();
        }

        #endregion Singleton Instance
        /// <summary>
        /// Detaches event handlers before the designer components and the base form are disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            CommonUtil.DetachEvents(this);
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CountryList));
            this.txtbxSearchCountry = new System.Windows.Forms.TextBox();
            this.lstbxCountry = new System.Windows.Forms.ListBox();
            this.pbSearchCountry = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pbSearchCountry)).BeginInit();
            this.SuspendLayout();
            // 
            // txtbxSearchCountry
            // 
            this.txtbxSearchCountry.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtbxSearchCountry.Location = new System.Drawing.Point(2, 3);
            this.txtbxSearchCountry.Name = "txtbxSearchCountry";
            this.txtbxSearchCountry.Size = new System.Drawing.Size(247, 22);
            this.txtbxSearchCountry.TabIndex = 0;
            // 
            // lstbxCountry
            // 
            this.lstbxCountry.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lstbxCountry.FormattingEnabled = true;
            this.lstbxCountry.ItemHeight = 16;
            this.lstbxCountry.Location = new System.Drawing.Point(2, 31);
            this.lstbxCountry.Name = "lstbxCountry";
            this.lstbxCountry.Size = new System.Drawing.Size(281, 196);
            this.lstbxCountry.TabIndex = 1;
            // 
            // pbSearchCountry
            // 
            this.pbSearchCountry.Image = global::iFile.Properties.Resources.search_icon_mini;
            this.pbSearchCountry.Location = new System.Drawing.Point(255, 3);
            this.pbSearchCountry.Name = "pbSearchCountry";
            this.pbSearchCountry.Size = new System.Drawing.Size(28, 20);
            this.pbSearchCountry.TabIndex = 2;
            this.pbSearchCountry.TabStop = false;
            // 
            // CountryList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(284, 233);
            this.Controls.Add(this.pbSearchCountry);
            this.Controls.Add(this.lstbxCountry);
            this.Controls.Add(this.txtbxSearchCountry);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CountryList";
            this.Load += new System.EventHandler(this.CountryList_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pbSearchCountry)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #region Component Variables
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TextBox txtbxSearchCountry;
        private System.Windows.Forms.ListBox lstbxCountry;
        private System.Windows.Forms.PictureBox pbSearchCountry;

        #endregion Component Variables
    }
}
