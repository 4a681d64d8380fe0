/*
 * Shows the MSIC list from MSIC.xml in a grid and writes a chosen code and its English description
 * into two neighbouring Excel cells. The caller must set the static ws and rng before the form is
 * shown, because the Load handler reads rng to preselect the current value. Search narrows a
 * DataView over the loaded table, and Reset reloads the file. OK and Clear unlock the sheets,
 * write to or null the cell pair next to rng, and lock them again. The layout's #PRIM# placeholder
 * and Codeflag decide which neighbour is used.
 */
using System;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Xml;

using iFile.iFileCore.Classes;
using iFile.iFileCustom.Utility;

using Worksheet = Microsoft.Office.Interop.Excel.Worksheet;
using Range = Microsoft.Office.Interop.Excel.Range;

namespace iFile.iFileCustom.UI.Forms
{
    public class MSIC : BaseForm
    {
        /// <summary>
        /// Replaced by the constructor argument; OK and Clear read its #PRIM# placeholder
        /// orientation, and OK reads its table placeholder bounds.
        /// </summary>
        public LayoutDetails _lytDet = new LayoutDetails();
        private DataSet ds = new DataSet();
        private DataView dv = new DataView();
        /// <summary>
        /// Static and shared by every instance, so ws and rng must point at the target sheet and
        /// cell before the form loads.
        /// </summary>
        public static Worksheet ws;
        public static Range rng;
        public const string MSICCode_El = "ssmt_MSICCode";
        public const string MSICCode_Desc = "ssmt_DescriptionOfBusiness";
        /// <summary>
        /// When true, rng receives the code and the next cell (below or right) receives the
        /// description; when false, rng receives the description and the previous cell (above or
        /// left) receives the code.
        /// </summary>
        public static bool Codeflag;

        private System.ComponentModel.IContainer components = null;
        private Button btnsearch;
        private TextBox txtsearch;
        private DataGridView dataGridView1;
        private Button txtreset;
        private Button btnclose;
        private Button btnok;
        private Panel panel1;
        private Panel panel2;
        private Panel panel3;
        private Panel panel4;
        private Panel panel5;
        private Button btnClrVal;

        public MSIC(TaxonomyLoader.XsdElement xsdEle, LayoutDetails lytDet)
        {
            InitializeComponent();
            IntializeValuesCommon();
            // Assigned after InitializeComponent; Load fires only when the form is shown, so the
            // handlers already see this layout.
            _lytDet = lytDet;
        }

        /// <summary>
        /// Binding is deferred to Load, so rng must already be set when Show or ShowDialog is
        /// called.
        /// </summary>
        private void MSIC_Load(object sender, EventArgs e)
        {
            BindData();
        }

        /// <summary>
        /// Each whitespace-separated word must match somewhere: the words are joined with "and",
        /// and each word may match any of the three columns. For example, "retail food" gives two
        /// bracketed clauses joined by " and ". Empty text leaves the current filter in place.
        /// </summary>
        private void btnsearch_Click(object sender, EventArgs e)
        {
            string[] words;
            if (!string.IsNullOrEmpty(txtsearch.Text))
            {
                words = txtsearch.Text.Split();
                string filter = string.Empty;
                foreach (string word in words)
                {
                    // Split() with no arguments yields empty entries for repeated spaces, and
                    // those are skipped here.
                    if (string.IsNullOrEmpty(word))
                    {
                        continue;
                    }
                    if (filter.Length > 0)
                    {
                        filter += " and ";
                    }
                    filter += string.Format("([MSIC Code] LIKE '%{0}%' or [Bahasa Malaysia Description] LIKE '%{0}%' or [English Description] LIKE '%{0}%')", EscapeLikeValue(word));
                }
                // The bracketed column names in the filter only exist after BindData has renamed
                // the columns of the table behind dv.
                dv.RowFilter = filter;
                dataGridView1.DataSource = dv;
            }
        }

        /// <summary>
        /// Makes a word literal inside a DataView LIKE pattern. Wildcard and bracket characters are
        /// each wrapped in brackets, and a single quote is doubled so the quoted literal stays
        /// closed. For example, "50%" becomes "50[%]" and "O'Neil" becomes "O''Neil".
        /// </summary>
        private static string EscapeLikeValue(string value)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char ch in value)
            {
                if (ch == '*' || ch == '%' || ch == '[' || ch == ']')
                {
                    sb.Append('[').Append(ch).Append(']');
                }
                else if (ch == '\'')
                {
                    sb.Append("''");
                }
                else
                {
                    sb.Append(ch);
                }
            }
            return sb.ToString();
        }

        private void txtreset_Click(object sender, EventArgs e)
        {
            txtsearch.Text = string.Empty;
            // A new DataSet is used because ReadXml into the old one would merge into its existing
            // tables; the grid is then bound straight to the new first table, not to dv.
            ds = new DataSet();
            string path = FilingInformation.Constant.CommonDir + @"\" + "MSIC.xml";
            this.ds.ReadXml(path);
            dataGridView1.DataSource = this.ds.Tables[0];
        }

        /// <summary>
        /// Loads the file, renames the first three columns by position, so the file's first table
        /// needs at least three columns, then binds the grid through dv and highlights the row
        /// matching the current cell value.
        /// </summary>
        public void BindData()
        {

            string selectedMSIC;
            string path;

            // Captures the cell's current text before binding, so an existing code or description
            // can be found again in the list.
            selectedMSIC = Convert.ToString(rng.Value2);
            path = FilingInformation.Constant.CommonDir + @"\" + "MSIC.xml";
            ds.ReadXml(path);

            ds.Tables[0].Columns[0].ColumnName = "MSIC Code";
            ds.Tables[0].Columns[1].ColumnName = "Bahasa Malaysia Description";
            ds.Tables[0].Columns[2].ColumnName = "English Description";
            dv.Table = ds.Tables[0];

            dataGridView1.DataSource = dv;

            // Only the code column is narrowed; the others keep the DisplayedCells auto-size mode.
            dataGridView1.Columns[0].Width = 50;

            // Clears the default first-row selection, then selects every row whose code (column 0)
            // or English description (column 2) equals the cell text. The grid scrolls to each
            // match in turn, so it ends up showing the last one.
            if (!string.IsNullOrEmpty(selectedMSIC))
            {
                dataGridView1.ClearSelection();
                foreach (DataGridViewRow row in dataGridView1.Rows)
                {
                    if ((string)row.Cells[0].Value == selectedMSIC || (string)row.Cells[2].Value == selectedMSIC)
                    {
                        dataGridView1.FirstDisplayedScrollingRowIndex = row.Index;
                        row.Selected = true;

                    }
                    else
                    {
                        row.Selected = false;

                    }
                }
            }
        }

        public void writeMSICCodeData()
        {
            // Create a new XML document.
            XmlDocument doc = new XmlDocument();

            // Add a new element.
            XmlElement parent = doc.CreateElement("GroupElement");
        }

        /// <summary>
        /// Takes code and English description from the selected rows; with several selected, the
        /// last one iterated wins, and with none both stay null, so the target cells are written
        /// empty.
        /// </summary>
        private void btnok_Click(object sender, EventArgs e)
        {
            string T44_col = null;
            string T44_desc = null;

            Startup.UnlockAllSheets(ws.Name as string);

            foreach (DataGridViewRow row in dataGridView1.SelectedRows)
            {
                int Index = row.Index;
                T44_col = Convert.ToString(row.Cells[0].Value);
                T44_desc = Convert.ToString(row.Cells[2].Value);
            }

            // A vertical #PRIM# placeholder pairs cells in the same column on adjacent rows;
            // otherwise they sit in the same row on adjacent columns.
            var prim = _lytDet.GetPrecedencePlaceholder("#PRIM#");

            if (_lytDet.IsPlaceholderVertical(prim))
            {
                if (Codeflag)
                {
                    string colCol, colDesc;
                    // With rng on row 10 and Codeflag set, the code goes to row 10 and the
                    // description to row 11 of the same column; without Codeflag, the code goes to
                    // row 9 and the description to row 10.
                    colCol = rng.Column.Chr() + (rng.Row + 1).ToString();
                    colDesc = rng.Column.Chr() + (rng.Row).ToString();
                    ws.Range[colDesc].Value2 = T44_col;
                    ws.Range[colCol].Value2 = T44_desc;
                    ws.Range[colDesc].Locked = true;
                    ws.Range[colCol].Locked = true;
                }
                else
                {
                    string colCol, colDesc;
                    colCol = rng.Column.Chr() + (rng.Row - 1).ToString();
                    colDesc = rng.Column.Chr() + (rng.Row).ToString();
                    ws.Range[colCol].Value2 = T44_col;
                    ws.Range[colDesc].Value2 = T44_desc;
                    ws.Range[colCol].Locked = true;
                    ws.Range[colDesc].Locked = true;
                }
            }
            else
            {
                if (Codeflag)
                {
                    string colCol, colDesc;
                    // Horizontal case: the description goes to column +1 when Codeflag is set;
                    // otherwise the code goes to column -1 and rng keeps the description.
                    colCol = (rng.Column + 1).Chr() + rng.Row.ToString();
                    colDesc = rng.Column.Chr() + (rng.Row);
                    ws.Range[colDesc].Value2 = T44_col;
                    ws.Range[colCol].Value2 = T44_desc;
                    ws.Range[colDesc].Locked = true;
                    ws.Range[colCol].Locked = true;
                }
                else
                {
                    string colCol, colDesc;
                    colCol = (rng.Column - 1).Chr() + rng.Row.ToString();
                    colDesc = rng.Column.Chr() + (rng.Row);
                    ws.Range[colCol].Value2 = T44_col;
                    ws.Range[colDesc].Value2 = T44_desc;
                    ws.Range[colCol].Locked = true;
                    ws.Range[colDesc].Locked = true;
                }
            }

            // For a dormant nature of business, non-empty values from the table's end column, rows
            // StartRow to EndRow, are joined with " , "; for example "A", empty, "B" gives "A ,
            // B". The result goes to the start column, ten rows above the layout's StartRow.
            if (ServiceElement.IsNatOfBussDormant())
            {
                var rng2 = ws.Range[_lytDet.TablePlaceholder.StartCol + (_lytDet.StartRow - 10)]; 
                string id = null;
                string result = string.Empty;
                for (int i = _lytDet.TablePlaceholder.StartRow; i <= _lytDet.TablePlaceholder.EndRow; i++)
                {
                    id = Convert.ToString(ws.Range[_lytDet.TablePlaceholder.EndCol + i].Value2);
                    if (string.IsNullOrEmpty(id))
                    { 
                        continue;
                    }
                    if (!string.IsNullOrEmpty(result))
                    {
                        result = result + " , ";
                    }
                    result = result + id;
                }
                rng2.Value2 = result;

            }

            // Relocks only after every write, because locked cells on a protected sheet cannot be
            // changed.
            Startup.LockAllSheets(ws.Name as string);

            this.Close();
        }

        private void btnclose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Enter (character 13) runs the search, but only if there is text, matching the button's
        /// own empty check.
        /// </summary>
        private void txtsearch_KeyPress(object sender, KeyPressEventArgs e)
        {
            if ((e.KeyChar == Convert.ToChar(13)) && (!string.IsNullOrEmpty(txtsearch.Text)))
            {
                btnsearch_Click(null, null);
            }
        }

        /// <summary>
        /// A double-click acts as OK with whatever rows are selected at that moment.
        /// </summary>
        private void dataGridView1_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            btnok_Click(null, null);
        }

        /// <summary>
        /// Checks the active cell rather than rng; if it is empty, it reports, relocks and closes
        /// without touching any cell. Otherwise it nulls the same cell pair that OK writes, leaves
        /// both locked and relocks the sheets.
        /// </summary>
        private void btnClrVal_Click(object sender, EventArgs e)
        {
            Startup.UnlockAllSheets(ws.Name as string);
            var prim = _lytDet.GetPrecedencePlaceholder("#PRIM#");

            var activeRng = ws.Application.ActiveCell;
            if (string.IsNullOrEmpty(Convert.ToString(activeRng.Value2)))
            {
                Utility.MsgBox.Show("No data to clear", MessageBoxIcon.Information);
                Startup.LockAllSheets(ws.Name as string);
                this.Close();
            }
            else
            {
                if (_lytDet.IsPlaceholderVertical(prim))
                {
                    if (Codeflag)
                    {
                        string colCol, colDesc;
                        colCol = rng.Column.Chr() + (rng.Row + 1);
                        colDesc = rng.Column.Chr() + (rng.Row);
                        ws.Range[colDesc].Value2 = null;
                        ws.Range[colCol].Value2 = null;
                        ws.Range[colDesc].Locked = true;
                        ws.Range[colCol].Locked = true;
                    }
                    else
                    {
                        string colCol, colDesc;
                        colCol = rng.Column.Chr() + (rng.Row - 1);
                        colDesc = rng.Column.Chr() + (rng.Row);
                        ws.Range[colCol].Value2 = null;
                        ws.Range[colDesc].Value2 = null;
                        ws.Range[colCol].Locked = true;
                        ws.Range[colDesc].Locked = true;
                    }
                }
                else
                {
                    if (Codeflag)
                    {
                        string colCol, colDesc;
                        colCol = (rng.Column + 1).Chr() + rng.Row;
                        colDesc = rng.Column.Chr() + (rng.Row);
                        ws.Range[colDesc].Value2 = null;
                        ws.Range[colCol].Value2 = null;
                        ws.Range[colDesc].Locked = true;
                        ws.Range[colCol].Locked = true;
                    }
                    else
                    {
                        string colCol, colDesc;
                        colCol = (rng.Column - 1).Chr() + rng.Row;
                        colDesc = rng.Column.Chr() + rng.Row;
                        ws.Range[colCol].Value2 = null;
                        ws.Range[colDesc].Value2 = null;
                        ws.Range[colCol].Locked = true;
                        ws.Range[colDesc].Locked = true;
                    }
                }

                Startup.LockAllSheets(ws.Name as string);
                this.Close();
            }
        }

        /// <summary>
        /// Disposes designer components, then lets the base form release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The search bar sits docked at the top, the buttons at the bottom and
        /// the read-only full-row-select grid fills the rest. Panels are added fill-first because
        /// docking is laid out from the last-added control, so the grid takes only the remaining
        /// space.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnsearch = new Button();
            this.txtsearch = new TextBox();
            this.dataGridView1 = new DataGridView();
            this.txtreset = new Button();
            this.btnclose = new Button();
            this.btnok = new Button();
            this.panel1 = new Panel();
            this.panel5 = new Panel();
            this.panel2 = new Panel();
            this.panel4 = new Panel();
            this.panel3 = new Panel();
            this.btnClrVal = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.panel1.SuspendLayout();
            this.panel5.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnsearch
            // 
            this.btnsearch.BackColor = Color.FromArgb(191, 161, 47);
            this.btnsearch.Font = new Font("Verdana", 9F, FontStyle.Bold);
            this.btnsearch.ForeColor = Color.White;
            this.btnsearch.Location = new Point(457, 15);
            this.btnsearch.Name = "btnsearch";
            this.btnsearch.Size = new Size(78, 26);
            this.btnsearch.TabIndex = 5;
            this.btnsearch.Text = "Search";
            this.btnsearch.UseVisualStyleBackColor = false;
            this.btnsearch.Click += new EventHandler(this.btnsearch_Click);
            // 
            // txtsearch
            // 
            this.txtsearch.Location = new Point(24, 18);
            this.txtsearch.Name = "txtsearch";
            this.txtsearch.Size = new Size(416, 20);
            this.txtsearch.TabIndex = 4;
            this.txtsearch.KeyPress += new KeyPressEventHandler(this.txtsearch_KeyPress);
            // 
            // dataGridView1
            // 
            this.dataGridView1.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.DisplayedCells;
            this.dataGridView1.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllHeaders;
            this.dataGridView1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Dock = DockStyle.Fill;
            this.dataGridView1.Location = new Point(0, 0);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.ReadOnly = true;
            this.dataGridView1.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView1.Size = new Size(639, 190);
            this.dataGridView1.TabIndex = 3;
            this.dataGridView1.CellMouseDoubleClick += new DataGridViewCellMouseEventHandler(this.dataGridView1_CellMouseDoubleClick);
            // 
            // txtreset
            // 
            this.txtreset.BackColor = Color.FromArgb(191, 161, 47);
            this.txtreset.Font = new Font("Verdana", 9F, FontStyle.Bold);
            this.txtreset.ForeColor = Color.White;
            this.txtreset.Location = new Point(548, 15);
            this.txtreset.Name = "txtreset";
            this.txtreset.Size = new Size(78, 26);
            this.txtreset.TabIndex = 6;
            this.txtreset.Text = "Reset";
            this.txtreset.UseVisualStyleBackColor = false;
            this.txtreset.Click += new EventHandler(this.txtreset_Click);
            // 
            // btnclose
            // 
            this.btnclose.BackColor = Color.FromArgb(191, 161, 47);
            this.btnclose.Font = new Font("Verdana", 9F, FontStyle.Bold);
            this.btnclose.ForeColor = Color.White;
            this.btnclose.Location = new Point(181, 8);
            this.btnclose.Name = "btnclose";
            this.btnclose.Size = new Size(78, 26);
            this.btnclose.TabIndex = 8;
            this.btnclose.Text = "Cancel";
            this.btnclose.UseVisualStyleBackColor = false;
            this.btnclose.Click += new EventHandler(this.btnclose_Click);
            // 
            // btnok
            // 
            this.btnok.BackColor = Color.FromArgb(191, 161, 47);
            this.btnok.Font = new Font("Verdana", 9F, FontStyle.Bold);
            this.btnok.ForeColor = Color.White;
            this.btnok.Location = new Point(96, 8);
            this.btnok.Name = "btnok";
            this.btnok.Size = new Size(78, 26);
            this.btnok.TabIndex = 9;
            this.btnok.Text = "Ok";
            this.btnok.UseVisualStyleBackColor = false;
            this.btnok.Click += new EventHandler(this.btnok_Click);
            // 
            // panel1
            // 
            this.panel1.BackColor = Color.White;
            this.panel1.Controls.Add(this.panel5);
            this.panel1.Dock = DockStyle.Top;
            this.panel1.Location = new Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(639, 55);
            this.panel1.TabIndex = 11;
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.btnsearch);
            this.panel5.Controls.Add(this.txtreset);
            this.panel5.Controls.Add(this.txtsearch);
            this.panel5.Dock = DockStyle.Right;
            this.panel5.Location = new Point(0, 0);
            this.panel5.Name = "panel5";
            this.panel5.Size = new Size(639, 55);
            this.panel5.TabIndex = 0;
            // 
            // panel2
            // 
            this.panel2.BackColor = Color.White;
            this.panel2.Controls.Add(this.panel4);
            this.panel2.Dock = DockStyle.Bottom;
            this.panel2.Location = new Point(0, 245);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(639, 39);
            this.panel2.TabIndex = 12;
            // 
            // panel4
            // 
            this.panel4.BackColor = Color.White;
            this.panel4.Controls.Add(this.btnClrVal);
            this.panel4.Controls.Add(this.btnok);
            this.panel4.Controls.Add(this.btnclose);
            this.panel4.Dock = DockStyle.Right;
            this.panel4.Location = new Point(367, 0);
            this.panel4.Name = "panel4";
            this.panel4.Size = new Size(272, 39);
            this.panel4.TabIndex = 13;
            // 
            // panel3
            // 
            this.panel3.BackColor = Color.White;
            this.panel3.Controls.Add(this.dataGridView1);
            this.panel3.Dock = DockStyle.Fill;
            this.panel3.Location = new Point(0, 55);
            this.panel3.Name = "panel3";
            this.panel3.Size = new Size(639, 190);
            this.panel3.TabIndex = 13;
            // 
            // btnClrVal
            // 
            this.btnClrVal.BackColor = Color.FromArgb(191, 161, 47);
            this.btnClrVal.Font = new Font("Verdana", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnClrVal.ForeColor = Color.White;
            this.btnClrVal.Location = new Point(11, 8);
            this.btnClrVal.Margin = new Padding(4);
            this.btnClrVal.Name = "btnClrVal";
            this.btnClrVal.Size = new Size(78, 26);
            this.btnClrVal.TabIndex = 32;
            this.btnClrVal.Text = "Clear";
            this.btnClrVal.UseVisualStyleBackColor = false;
            this.btnClrVal.Click += new EventHandler(this.btnClrVal_Click);
            // 
            // MSIC
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(639, 284);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MSIC";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "MSIC";
            this.Load += new EventHandler(this.MSIC_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
