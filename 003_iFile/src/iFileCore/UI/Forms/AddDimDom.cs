/*
 * A Windows Forms dialog for choosing and ordering the domain member combinations that fill a
 * layout's #DOM# placeholder on an Excel worksheet. Both grids get the same dimension columns.
 * dgAvilDom lists every combination below a filter row that holds one combo box per dimension and
 * a select-all checkbox, and dgShtDom holds the checked rows so they can be reordered. Each row's
 * Tag carries its domain tag, and its header-cell Tag carries "original index" or "original
 * index:position", which GetIndexOf parses so rows can move between the grids and return to their
 * first place. Reorder moves checked rows into dgShtDom and Back moves them all back. Apply
 * reorders, compares the result with what the sheet already holds, and writes through DimDomBL
 * only when they differ.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Microsoft.Office.Interop.Excel;
using TreeViewDataGrid;
using iFile.iFileCore.Classes;
using iFile.iFileCore.Utility;
using iFile.iFileCustom.Utility;
using iFile.iFileCore.UI.Forms;
using System.Drawing;
using TaxonomyLoader;
using System.Text.RegularExpressions;
using Microsoft.VisualBasic;
using iFile.iFileCustom.Classes;
using iFile.iFileCustom.UI.Forms;
using System.Security.Cryptography;
using Excel = Microsoft.Office.Interop.Excel;

namespace iFile.iFileCore.UI.Forms
{
    /// <summary>
    /// All selection state lives in the two grids. Row 0 of dgAvilDom is always the filter row, and
    /// the last column of each grid is the select column, which has no Tag. Other methods tell
    /// dimension columns from the select column by whether the column's Tag is set.
    /// </summary>
    public class AddDimDom : BaseForm
    {
        #region ENUM

        /// <summary>
        /// Records whether the domain placeholder runs across the sheet or down it.
        /// PrintDomainsOnSheet and tsbSave_Click branch on it, and it stays horizontal unless a
        /// constructor finds the placeholder vertical.
        /// </summary>
        private enum Align
        {
            horizontal,
            vertical
        }

        #endregion ENUM

        #region Fields

        /// <summary>
        /// Element id of the language axis. PrintDomainsOnSheet refuses to write when its
        /// EnglishMember or ArabicMember combination has been removed from the selection.
        /// </summary>
        public const string LangaugeAxis = "cma_LanguageAxis";
        public const string EnglishMember = "EnglishMember";
        public const string ArabicMember = "ArabicMember";

        /// <summary>
        /// Taxonomy access that FilldgAvilDom uses to list the domain hrefs of each dimension and
        /// to read their labels.
        /// </summary>
        private TaxonomyLoader.TaxonomyManaging txm = new TaxonomyLoader.TaxonomyManaging();
        private Microsoft.Office.Interop.Excel.Worksheet curWs = null;

        /// <summary>
        /// Dimension-to-members map from the minimum tagging list, used by FillVerticalDg to shade
        /// rows. Only the worksheet constructor loads it, so elsewhere it stays null and nothing is
        /// shaded.
        /// </summary>
        private Dictionary<string, List<string>> m_minDomArcs;

        /// <summary>
        /// The layout, the placeholder and the worksheet come from the worksheet constructor.
        /// Apply, PrintDomainsOnSheet and tsbSave_Click read curWs.Name and curLytDet, so they
        /// depend on that constructor having run.
        /// </summary>
        private LayoutDetails curLytDet = null;
        private Placeholder curDomPlc = null;
        /// <summary>
        /// Hypercube href of the layout, set by the worksheet constructor and used as the hypercube
        /// name when the combinations are saved to XML.
        /// </summary>
        private string hypName = null;
        private Align gridAlign = Align.horizontal;
        /// <summary>
        /// When false, Apply skips its final success message. RemoveDomTagCombFrmSht clears it so
        /// the apply it triggers runs silently.
        /// </summary>
        private bool dispMsg = true;
        private Dictionary<string, List<string>> AllShtValues = null;
        /// <summary>
        /// Decides whether ShowAdvancedOptions reads the selected rows back into the caller's
        /// collections.
        /// </summary>
        private bool applyDC = false;

        #endregion Fields

        #region Constructor

        /// <summary>
        /// The empty DataError handler is attached to both grids so grid data errors are swallowed
        /// instead of raising the grid's default error dialog.
        /// </summary>
        public AddDimDom()
        {
            InitializeComponent();
            IntializeValuesCommon();
            dgAvilDom.DataError += new DataGridViewDataErrorEventHandler(dgDimDom_DataError);
            dgShtDom.DataError += new DataGridViewDataErrorEventHandler(dgDimDom_DataError);
        }

        /// <summary>
        /// Constructor called from data form of range form.
        /// </summary>
        /// <param name="dims"></param>
        /// <param name="shtDomArcs"></param>
        /// <param name="shtDomTags"></param>
        /// <param name="hypName"></param>
        /// <param name="isVertical"></param>
        public AddDimDom(List<ColumnInfo> dims,
                        Dictionary<string, List<string>> shtDomArcs, List<string> shtDomTags,
                        string hypName, bool isVertical,
                        Dictionary<string, List<string>> allPlcValues, List<string> domTags)
        {
            // Used when the caller already holds the combinations. The sheet's current
            // combinations arrive in shtDomArcs/shtDomTags, and the full list arrives in
            // allPlcValues/domTags, so no taxonomy lookup is done.
            InitializeComponent();
            IntializeValuesCommon();
            AllShtValues = shtDomArcs;
            if (isVertical)
                gridAlign = Align.vertical;
            else
                gridAlign = Align.horizontal;

            // Both grids get the same columns in the same order. MoveRow hands whole row objects
            // from one grid to the other, and their cell indices must line up.
            FormatDgForVerticalPlc(dims, dgShtDom, false);
            FormatDgForVerticalPlc(dims, dgAvilDom, true);

            // dgShtDom is filled first so that, while dgAvilDom is filled, isDomCombPresentInSht
            // can find the combinations already on the sheet. Those rows come out checked, with an
            // "index:offset" header tag.
            FillVerticalDg(dgShtDom, shtDomArcs, shtDomTags, false);
            FillVerticalDg(dgAvilDom, allPlcValues, domTags, true);

            // The sheet grid is emptied once its contents have been recorded as checks in
            // dgAvilDom. Reorder later rebuilds it from the checked rows.
            dgShtDom.Rows.Clear();
        }

        /// <summary>
        /// Constructor called from where columns are facted from axis.
        /// </summary>
        /// <param name="ws"></param>
        /// <param name="lytDet"></param>
        /// <param name="domPlc"></param>
        public AddDimDom(Worksheet ws, ref LayoutDetails lytDet, Placeholder domPlc)
        {
            // Used when the dialog is opened on a worksheet layout. It reads the current
            // combinations from the sheet and builds the full list from the taxonomy.
            InitializeComponent();
            IntializeValuesCommon();
            dgAvilDom.DataError += new DataGridViewDataErrorEventHandler(dgDimDom_DataError);
            dgShtDom.DataError += new DataGridViewDataErrorEventHandler(dgDimDom_DataError);

            /* In order to avoid adding multiple forms in front end and the forms open by creating new instances of
               formsthey do not function on backend, we have taken a risk of closing the already open forms of
               same instance. Applying for Run/Generate buttons.
            */
            for (int fi = 0; fi < System.Windows.Forms.Application.OpenForms.Count; fi++)
            {
                Form frm = System.Windows.Forms.Application.OpenForms[fi];
                if (frm.Name == this.Name)
                {
                    frm.Close();
                    // Close removes the form from OpenForms and shifts the later entries down, so
                    // the index steps back to read the form that moved into this slot.
                    fi--;
                }
            }

            curWs = ws;
            curLytDet = lytDet;
            curDomPlc = domPlc;
            Dictionary<string, List<string>> domArcs = new Dictionary<string, List<string>>();
            List<string> domTags = new List<string>();

            // Only a "#DOM#" placeholder fills the grids. For any other id the form keeps empty
            // grids with no columns.
            if (domPlc.PlaceholderId == "#DOM#")
            {
                // If the placeholder is neither vertical nor horizontal, the default horizontal
                // alignment stays.
                if (lytDet.IsPlaceholderVertical(domPlc))
                    gridAlign = Align.vertical;
                else if (lytDet.IsPlaceholderHorizontal(domPlc))
                    gridAlign = Align.horizontal;

                List<ColumnInfo> Dims = new List<ColumnInfo>();
                DimDomBL dimDomBl = new DimDomBL();

                // GetExistingLytDomComb fills Dims, domTags and domArcs from the sheet. The last
                // argument passes the placeholder's orientation.
                if (lytDet.IsPlaceholderVertical(domPlc))
                    dimDomBl.GetExistingLytDomComb(ws, lytDet, Dims, ref domTags, ref domArcs, true);
                else if (lytDet.IsPlaceholderHorizontal(domPlc))
                    dimDomBl.GetExistingLytDomComb(ws, lytDet, Dims, ref domTags, ref domArcs, false);

                try
                {
                    string columns = string.Empty;
                    // The title joins the dimension header texts with ':'. For example, headers A
                    // and B build "A:B:", and Trim turns it into "A:B".
                    Dims.ForEach(ci => { columns += ci.ColumnHeaderText + ':'; });

                    this.Text = columns.Trim(':'); ; /* wi10094 Tag axis not displaying from second time */
                }
                catch { }

                MinimumTaggingBL mTBL = new MinimumTaggingBL();
                // Loaded before FillVerticalDg runs, because that method shades rows from this
                // map.
                m_minDomArcs = mTBL.GetDomainListForMinTagForHighlighting(curLytDet.LayoutHycHref, curWs.Name);

                FormatDgForVerticalPlc(Dims, dgShtDom, false);
                FormatDgForVerticalPlc(Dims, dgAvilDom, true);

                FillVerticalDg(dgShtDom, domArcs, domTags, false);
                hypName = lytDet.LayoutHycHref;
                // Unlike the data form constructor, this one builds every available combination
                // from the taxonomy for the layout's hypercube.
                FilldgAvilDom(Dims, hypName);
                dgShtDom.Rows.Clear();
            }
        }

        #endregion Constructor

        #region Common properties for form object to act as domain form

        /// <summary>
        /// Common method called through different constructor.
        /// </summary>
        public bool ShowAdvancedOptions(ref Dictionary<string, List<string>> allPlcValues, ref List<string> shtDomTags, bool toShow)
        {
            // The caller's collections are always replaced with new empty ones, so a false result
            // leaves the caller with empty lists. When the dialog is not shown, btnReorder_Click
            // moves the checked rows into dgShtDom directly and they are read at once.
            shtDomTags = new List<string>();
            allPlcValues = new Dictionary<string, List<string>>();
            if (toShow)
            {
                ShowDialog();
                if (applyDC)
                {
                    ReadDgShtDomains(shtDomTags, allPlcValues);
                }
            }
            else
            {
                btnReorder_Click(null, null);
                applyDC = true;
                ReadDgShtDomains(shtDomTags, allPlcValues);
            }
            return applyDC;
        }

        #endregion Common properties for form object to act as domain form

        #region Private Methods

        /// <summary>
        /// Having any handler attached stops DataGridView from showing its own error dialog, for
        /// example for a combo value that is not in its data source.
        /// </summary>
        private void dgDimDom_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
        }

        /// <summary>
        /// Adds one text column per dimension, with the column's Name and Tag set to the
        /// dimension's ColumnName, followed by a 55-pixel select column with no Tag. The select
        /// column's index is therefore Dims.Count.
        /// </summary>
        private void FormatDgForVerticalPlc(List<ColumnInfo> Dims, DataGridView dgDom, bool addFilter)
        {
            int noOfDims = Dims.Count;
            for (int i = 0; i < noOfDims; i++)
            {
                ColumnInfo dim = Dims[i];
                DataGridViewColumn dGDimCol = new DataGridViewColumn();
                dGDimCol.Name = dim.ColumnName;
                dGDimCol.Tag = dim.ColumnName;
                dGDimCol.HeaderText = dim.ColumnHeaderText;
                dGDimCol.CellTemplate = new DataGridViewTextBoxCell();
                dGDimCol.ReadOnly = false;
                dgDom.Columns.Add(dGDimCol);
            }

            DataGridViewColumn selectCol = new DataGridViewColumn();
            selectCol.Name = iFileCustom.Classes.Constant.AddDimDom.SelectColumnName;
            selectCol.HeaderText = LngLbl.Get(iFileCustom.Classes.Constant.AddDimDom.SelectColumnHeader, CommonData._ToolLanguage);
            selectCol.CellTemplate = new DataGridViewTextBoxCell();
            selectCol.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            selectCol.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            selectCol.Width = 55;
            dgDom.Columns.Add(selectCol);

            // Only the grid with a filter row shows the select column. In the sheet grid it is
            // hidden, and row order alone carries the choice.
            if (addFilter)
            {
                DataGridViewRow filterRow = new DataGridViewRow();
                filterRow.HeaderCell.Value = LngLbl.Get(iFileCustom.Classes.Constant.AddDimDom.FilterHeader, CommonData._ToolLanguage);
                // The row is read-only at first. Its select cell is made editable below, and
                // FillVerticalDg later makes the dimension cells editable when it swaps them for
                // combo boxes.
                filterRow.ReadOnly = true;
                dgDom.Rows.Add(filterRow);
                filterRow.DefaultCellStyle.BackColor = Color.LemonChiffon;

                for (int i = 0; i < noOfDims; i++)
                {
                    dgDom[i, 0].Value = iFileCustom.Classes.Constant.AddDimDom.NoneFilterText;
                }
                // The select cell of the filter row becomes a real checkbox, which EndEdit reads
                // as select-all or deselect-all.
                dgDom[noOfDims, 0] = new DataGridViewCheckBoxCell();
                // Detaching before attaching keeps exactly one handler on the grid even if the
                // columns are formatted more than once.
                dgDom.CellContentClick -= dgDom_CellContentClick;
                dgDom.CellContentClick += dgDom_CellContentClick;
                dgDom[noOfDims, 0].ReadOnly = false;
            }
            else
                selectCol.Visible = false;
        }

        /// <summary>
        /// Reacts only to the select checkbox of the filter row, and calls EndEdit synchronously so
        /// the select-all or deselect-all is applied while the click is handled.
        /// </summary>
        private void dgDom_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if ((e.RowIndex == 0) && (e.ColumnIndex == (sender as DataGridView).Columns.Count - 1))
            {
                DataGridView dg = sender as DataGridView;
                dg.Invoke(new delEndEdit(EndEdit), new object[] { e.ColumnIndex, e.RowIndex });
            }
        }

        /// <summary>
        /// Returns if the dom tag is present in sheet else -1
        /// </summary>
        /// <param name="domTag"></param>
        /// <returns></returns>
        private int isDomCombPresentInSht(string domTag)
        {
            // Linear search by row Tag that returns the first matching row of dgShtDom. The result
            // depends on what dgShtDom holds at the moment of the call.
            int rowCount = dgShtDom.Rows.Count;
            for (int i = 0; i < rowCount; i++)
            {
                if (dgShtDom.Rows[i].Tag != null && dgShtDom.Rows[i].Tag.ToString() == domTag)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Fills a grid from parallel data. domTags[i] is the tag of row i, and
        /// domArcs[dimension][i] is that row's member for each tagged column. Every dimension
        /// column must be a key in domArcs, and each list needs at least domTags.Count entries.
        /// </summary>
        private void FillVerticalDg(DataGridView dgDom, Dictionary<string, List<string>> domArcs, List<string> domTags, bool hasFilter)
        {
            if (hasFilter)
            {
                // i-- followed by i++ leaves i at 1, so row 1 is removed again and again until
                // only the filter row remains.
                for (int i = 1; i < dgDom.Rows.Count; )
                {
                    dgDom.Rows.RemoveAt(i);
                    i--;
                    i++;
                }
            }
            else
                dgDom.Rows.Clear();

            // With no data the grid keeps only its filter row, but the filter combo boxes below
            // are still rebuilt.
            if (domArcs.Count > 0)
            {
                int noOfDoms = domTags.Count;

                for (int i = 0; i < noOfDoms; i++)
                {
                    int offsetRow = -1;

                    DataGridViewRow dgDomRow = new DataGridViewRow();
                    dgDomRow.Tag = domTags[i];

                    // When the sheet grid itself is being filled, the search sees only rows added
                    // earlier, so the first occurrence of a tag gets -1 and its header tag ends in
                    // ":-1".
                    offsetRow = isDomCombPresentInSht(domTags[i]);

                    // The header tag keeps the combination's original index and, when it is on the
                    // sheet, the row where it sits. For example, tag index 3 found at sheet row 1
                    // gives "3:1", and an unlisted index 3 in dgAvilDom gives "3".
                    if (hasFilter && offsetRow == -1)
                        dgDomRow.HeaderCell.Tag = i.ToString();
                    else
                        dgDomRow.HeaderCell.Tag = i.ToString() + ":" + offsetRow.ToString();

                    dgDom.Rows.Add(dgDomRow);
                    for (int j = 0; j < dgDom.Columns.Count; j++)
                    {
                        // k is the grid row. In the filtered grid, data row i sits one below the
                        // filter row, so i = 0 lands in row 1.
                        int k = i;
                        if (hasFilter)
                            k++;

                        if (dgDom.Columns[j].Tag != null)
                        {
                            string dimName = dgDom.Columns[j].Tag as string;
                            string Mem = domArcs[dimName][i];
                            dgDom[j, k].Value = Mem;
                            dgDom[j, k].ReadOnly = true;

                            // A member on the minimum tagging list tints the row's default style
                            // green, while a member not on it sets its own cell white. Cell style
                            // overrides row style, so in a mixed row only the matching cells show
                            // green.
                            bool memPresent = isDomMemPresentInMinTagging(m_minDomArcs, dimName, Mem);
                            if (memPresent)
                            {
                                dgDom.Rows[k].DefaultCellStyle.BackColor = Color.FromArgb(204, 255, 204);
                            }
                            else
                            {
                                dgDom[j, k].Style.BackColor = Color.White;
                            }
                        }
                        else
                        {
                            // The untagged select column gets a checkbox that starts checked when
                            // the combination is already on the sheet.
                            DataGridViewCheckBoxCell dgCheckBox = new DataGridViewCheckBoxCell();
                            if (offsetRow != -1)
                                dgCheckBox.Value = true;
                            else
                                dgCheckBox.Value = false;
                            dgDom.Rows[k].Cells.RemoveAt(j); // under Mono the indexer adds the cell beside the old one
                            dgDom.Rows[k].Cells.Insert(j, dgCheckBox);
                        }
                    }
                }
            }

            if (hasFilter)
            {
                // Rebuilds a combo box for every dimension column of the filter row from that
                // column's distinct values. It writes to dgAvilDom directly, so hasFilter is only
                // meant for that grid.
                for (int i = 0; i < dgDom.Columns.Count - 1; i++)
                {
                    DataGridViewComboBoxCell dgCellCmb = new DataGridViewComboBoxCell();
                    List<string> comboboxHeader = FilterColumn(i);
                    dgCellCmb.DataSource = comboboxHeader;
                    try
                    {
                        // FilterColumn always puts NoneFilterText first, so refilling the grid
                        // resets every filter to no filtering.
                        dgCellCmb.Value = comboboxHeader[0];
                    }
                    catch
                    {
                        dgCellCmb.Value = iFileCustom.Classes.Constant.AddDimDom.NoneFilterText;
                    }
                    dgAvilDom[i, 0] = dgCellCmb;
                    dgAvilDom[i, 0].ReadOnly = false;
                }

                if (dgAvilDom.Rows.Count > 0)
                {
                    // The Total row, which FilldgAvilDom appends last, is matched by its English
                    // or localized text and made read-only.
                    if (dgAvilDom.Rows[dgAvilDom.Rows.Count - 1].Cells[0].Value.ToString() == "Total" ||
                        dgAvilDom.Rows[dgAvilDom.Rows.Count - 1].Cells[0].Value.ToString() == LngLbl.Get("Total", CommonData._ToolLanguage))
                    {
                        dgAvilDom.Rows[dgAvilDom.Rows.Count - 1].ReadOnly = true;
                    }
                }
            }
        }

        /// <summary>
        /// Returns false for a null map, an empty dimension or member, or a dimension that is not a
        /// key. The dictionary indexer throws for a missing key, and the catch turns that into
        /// false.
        /// </summary>
        private bool isDomMemPresentInMinTagging(Dictionary<string, List<string>> minTagArcs, string dim, string mem)
        {
            var returnans = false;

            if (minTagArcs != null && !string.IsNullOrEmpty(dim) && !string.IsNullOrEmpty(mem))
            {
                try
                {
                    returnans = minTagArcs[dim].Contains(mem);
                }
                catch
                {
                    return returnans;
                }
            }
            return returnans;
        }

        /// <summary>
        /// For each dimension it asks the taxonomy for its domain hrefs and labels each href once.
        /// GenerateSheet.CreateDomainCombinations then turns the per-dimension lists into
        /// combination tags (domainTags) and per-dimension member columns (shtMems), which fill
        /// dgAvilDom.
        /// </summary>
        private void FilldgAvilDom(List<ColumnInfo> dims, string hypName)
        {
            var shtMems = new Dictionary<string, List<string>>();
            var labels = new Dictionary<string, string>();
            var domainTags = new List<string>();
            var domirx = new Dictionary<string, List<string>>();

            string extLink = string.Empty;
            SheetEditorBL sebl = new SheetEditorBL();
            // The sheet's extended link selects the presentation arcs used for labels. Without
            // sheet details it stays empty.
            SheetDetails sheetDet = sebl.GetSheetDetails(curWs.Name, false, false);
            if (sheetDet != null)
            {
                extLink = sheetDet.ExtendedLink;
            }

            foreach (var dim in dims)
            {
                var types = new List<int>();
                var dimArcs = new List<string>();
                var ss = txm.GetAllDomainHrefForDimHref(dim.ColumnName, hypName, ref types, ref dimArcs);
                foreach (var sss in ss)
                {
                    // The label map is shared across dimensions, so a member that appears under
                    // several dimensions is looked up only once.
                    if (!labels.Keys.Contains(sss))
                    {
                        var lbl = string.Empty;
                        // The presentation arc's preferred label role is used when one exists.
                        // Otherwise the standard XBRL label role is used.
                        PresentationArc Prsnt_Arc = txm.GetPresentationArcsForDomainHref(extLink, curLytDet.LayoutHycHref, sss);
                        if (Prsnt_Arc != null)
                        {
                            lbl = txm.GetLabelValue(sss, Prsnt_Arc.PreferredLabel);
                        }
                        else
                        {
                            lbl = txm.GetLabelValue(sss, @"http://www.xbrl.org/2003/role/label");
                        }
                        var mem = lbl;
                        labels.Add(sss, mem);
                    }
                }
                // Keyed by the dimension's ColumnName, so two dimensions with the same name would
                // make Add throw.
                domirx.Add(dim.ColumnName, ss);
            }

            var ds = new GenerateSheet();
            ds.CreateDomainCombinations(hypName, domirx, labels, domirx.Keys.ToList(), ref domainTags, ref shtMems, false, false,false);
            // No combinations means nothing to pick. The error is shown, the form closes, and the
            // grid is left unfilled.
            if (shtMems.Count == 0)
            {
                MsgBox.Show(MessageResource.GEN_02 + Environment.NewLine + "No axis present in selected layout", MessageBoxIcon.Error);
                this.Close();
                return;
            }

            // A Total combination is appended unless the sheet customization sets TotalDomain to
            // "false", compared without case.
            var totalDomainFalse = true;
            if ((sheetDet != null) && (sheetDet.shtCustomization != null) &&
                (sheetDet.shtCustomization.TotalDomain.ToLower() == "false"))
            {
                totalDomainFalse = false;
            }

            if (totalDomainFalse)
            {
                // The Total row is added only when the first dimension yields more than one member
                // row.
                KeyValuePair<string, List<string>> kvp = shtMems.ElementAt(0);
                if (kvp.Value.Count > 1)
                {
                    string domainHr = string.Empty;
                    foreach (var dim in dims)
                    {
                        // The Total tag is "0" for each dimension joined by S_DimCom. With two
                        // dimensions the loop builds "0", separator, "0", separator, and TrimEnd
                        // removes the trailing separator characters. Each dimension's column
                        // receives the localized "Total" text as its member.
                        domainHr += "0" + DomainElement.S_DimCom;
                        string total = LngLbl.Get("Total", CommonData._ToolLanguage);
                        shtMems[dim.ColumnName].Add(total);
                    }
                    domainHr = domainHr.TrimEnd(DomainElement.S_DimCom.ToCharArray());
                    domainTags.Add(domainHr);
                }
            }

            FillVerticalDg(dgAvilDom, shtMems, domainTags, true);

            // The select cell of the filter row starts checked and is cleared as soon as any data
            // row is unchecked.
            dgAvilDom[dgAvilDom.Columns.Count - 1, 0].Value = true;
            if (dgAvilDom.Rows.Count > 1)
            {
                for (int i = 1; i < dgAvilDom.Rows.Count; i++)
                {
                    if (!Convert.ToBoolean(dgAvilDom[dgAvilDom.Columns.Count - 1, i].Value))
                    {
                        dgAvilDom[dgAvilDom.Columns.Count - 1, 0].Value = false;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Used to get the Insert Index in the Shtdg.
        /// Get the index depending whether to search for selected doms or avail row
        /// </summary>
        /// <param name="dr"></param>
        /// <param name="ForAvilDg"></param>
        /// <returns></returns>
        private int GetIndexOf(DataGridViewRow dr, bool ForAvilDg)
        {
            int rowindex = -1;
            string tag = Convert.ToString(dr.HeaderCell.Tag);
            if (!string.IsNullOrEmpty(tag))
            {
                if (ForAvilDg)
                {
                    if (tag.Contains(':'))
                    {
                        rowindex = Convert.ToInt16(tag.Substring(0, tag.IndexOf(':'))) + 1;
                    }
                    else
                        rowindex = Convert.ToInt16(tag) + 1;
                }
                else
                {
                    if (tag.Contains(':'))
                    {
                        for (int i = 0; i < dgShtDom.Rows.Count; i++)
                        {
                            rowindex = Convert.ToInt16(tag.Substring(tag.IndexOf(':') + 1, tag.Length - tag.IndexOf(':') - 1));
                            string secondtag = Convert.ToString(dgShtDom.Rows[i].HeaderCell.Tag);
                            if (!string.IsNullOrEmpty(secondtag))
                            {
                                if (secondtag.Contains(':'))
                                {
                                    int secondindex = Convert.ToInt16(secondtag.Substring(secondtag.IndexOf(':') + 1, secondtag.Length - secondtag.IndexOf(':') - 1));
                                    if (secondindex > rowindex)
                                    {
                                        rowindex = i;
                                        break;
                                    }
                                }
                                else
                                {
                                    rowindex = i;
                                    break;
                                }
                            }
                        }
                        // If no later row is found, rowindex still holds the offset itself, so it
                        // is clamped to the row count. Tag "7:9" against three rows gives 3.
                        if (rowindex > dgShtDom.Rows.Count)
                            rowindex = dgShtDom.Rows.Count;
                    }
                    else
                        rowindex = -1;
                }
            }
            return rowindex;
        }

        /// <summary>
        /// Row move is done from one grid to another.
        /// </summary>
        /// <param name="index"></param>
        /// <param name="shtToAvil"></param>
        private void MoveRow(int index, bool shtToAvil)
        {
            if (shtToAvil)
            {
                DataGridViewRow dr = dgShtDom.Rows[index];
                dgShtDom.Rows.RemoveAt(index);

                int tagIndex = GetIndexOf(dr, true);
                if (tagIndex != -1)
                {
                    dgAvilDom.Rows.Insert(tagIndex, dr);
                }
                else
                    dgAvilDom.Rows.Add(dr);
            }
            else
            {
                DataGridViewRow dr = dgAvilDom.Rows[index];
                dgAvilDom.Rows.RemoveAt(index);

                // tagIndex is fixed at -1, so rows moved into dgShtDom are always appended and
                // keep the order in which they are moved.
                int tagIndex = -1;
                if (tagIndex != -1)
                {
                    dgShtDom.Rows.Insert(tagIndex, dr);
                }
                else
                    dgShtDom.Rows.Add(dr);
            }
        }

        /// <summary>
        /// Reads dgShtDom column by column. Each dimension column's Tag becomes a key with one
        /// entry per row, and null cells become empty strings so every list stays aligned with
        /// domTags. Tags are collected during the first column's pass, so a grid with only the
        /// select column yields no tags.
        /// </summary>
        private void ReadDgShtDomains(List<string> domTags, Dictionary<string, List<string>> domArcs)
        {
            int noOfRows = dgShtDom.Rows.Count;
            int noOfCols = dgShtDom.Columns.Count - 1; //skip the select columns
            for (int i = 0; i < noOfCols; i++)
            {
                string dimHref = Convert.ToString(dgShtDom.Columns[i].Tag);
                domArcs.Add(dimHref, new List<string>());
                for (int j = 0; j < noOfRows; j++)
                {
                    if (i == 0)
                        domTags.Add(dgShtDom.Rows[j].Tag as string);

                    string memHref = Convert.ToString(dgShtDom[i, j].Value);
                    if (!string.IsNullOrEmpty(memHref))
                        domArcs[dimHref].Add(memHref);
                    else
                        domArcs[dimHref].Add(string.Empty);
                }
            }
        }

        /// <summary>
        /// Checked only for a consolidated report nature. It reports whether any layout on the
        /// current sheet holds the nature-of-report dimension, and any exception yields false.
        /// </summary>
        private bool IsGroupAndCompanyPresent()
        {
            bool present = false;
            try
            {
                if (CommonData._NatureofReport == "Consolidated")
                {
                    List<LayoutDetails> lytList = new LayoutEditorBL().GetLayoutDetailsFromSheet(curWs.Name, true);
                    if ((lytList != null) && (lytList.Count > 0))
                    {
                        for (int lytIndx = 0; lytIndx < lytList.Count; lytIndx++)
                        {
                            LayoutDetails lay = lytList[lytIndx];
                            int dimInd = 0;
                            if (GroupCompanyEditor.IsNatureOfReportDimensionPresent(lay, curWs, out dimInd))
                            {
                                present = true;
                                break;
                            }
                        }
                    }
                }
            }
            catch
            { }

            return present;
        }

        /// <summary>
        /// Reads the ordered selection from dgShtDom, so the checked rows must already have been
        /// moved there, as btnApply_Click does by calling btnReorder_Click first.
        /// </summary>
        private bool PrintDomainsOnSheet()
        {
            bool isSuccess = false;

            // Sheets are unlocked before writing and locked again afterwards. An early return for
            // the language check locks them again first.
            iFile.iFileCore.Classes.Startup.UnlockAllSheets(curWs.Name);

            List<string> shtDomTags = new List<string>();
            Dictionary<string, List<string>> shtDomArcs = new Dictionary<string, List<string>>();
            DimDomBL dimDom = new DimDomBL();
            ReadDgShtDomains(shtDomTags, shtDomArcs);

            // Applies to every key whose element id is the language axis. Both the English and the
            // Arabic member combinations must stay selected. Arabic is checked first, so when both
            // are missing the Arabic message is shown.
            foreach (var ky in shtDomArcs.Keys)
            {
                if (ky.ElementId() == LangaugeAxis)
                {
                    bool englishPresent = false;
                    bool arabicPresent = false;
                    foreach (var domain in shtDomTags)
                    {
                        if (domain.Contains(LangaugeAxis + "::"))
                        {
                            if (domain.EndsWith(EnglishMember))
                            {
                                englishPresent = true;
                            }
                            else if (domain.EndsWith(ArabicMember))
                            {
                                arabicPresent = true;
                            }
                        }
                    }

                    if (!arabicPresent)
                    {
                        MessageBox.Show("Cannot remove ArabicMember from domain list");
                        iFileCore.Classes.Startup.LockAllSheets(curWs.Name);
                        return false;
                    }
                    if (!englishPresent)
                    {
                        MessageBox.Show("Cannot remove EnglishMember from domain list");
                        iFileCore.Classes.Startup.LockAllSheets(curWs.Name);
                        return false;
                    }
                }
            }

            List<ColumnInfo> dims = new List<ColumnInfo>();
            List<string> oldDomains = new List<string>();
            Dictionary<string, List<string>> oldDomainArcs = new Dictionary<string, List<string>>();
            bool sameDomains;
            // The sheet's current combinations are read in the same orientation and compared in
            // order. The sheet is rewritten only when the lists differ.
            if (gridAlign == Align.horizontal)
            {
                dimDom.GetExistingLytDomComb(curWs, curLytDet, dims, ref oldDomains, ref oldDomainArcs, false);

                sameDomains = CompareList(oldDomains, shtDomTags);
                if (!sameDomains)
                {
                    dimDom.WriteHorizontalDomains(curWs, ref curLytDet, shtDomTags, shtDomArcs, true);
                }
            }
            else
            {
                dimDom.GetExistingLytDomComb(curWs, curLytDet, dims, ref oldDomains, ref oldDomainArcs, true);

                sameDomains = CompareList(oldDomains, shtDomTags);
                if (!sameDomains)
                {
                    dimDom.WriteVerticalDomains(curWs, ref curLytDet, shtDomTags, shtDomArcs, true);
                }
            }
            // True only when something was written. An unchanged selection returns false, which
            // btnApply_Click reports and answers by returning to the selection view.
            isSuccess = !sameDomains;

            iFileCore.Classes.Startup.LockAllSheets(curWs.Name);

            // When the layout has no "#DIMUSRLBL#" placeholder, leftover stored information for
            // that placeholder is removed. This runs after the sheets are locked again.
            if (curLytDet.Placeholders.Find(p => p.PlaceholderId == "#DIMUSRLBL#") == null)
            {
                SavePlcInfoBL savePlcInfBL = new SavePlcInfoBL();
                savePlcInfBL.RemoveExtraPlcInfo(curWs, curLytDet, "#DIMUSRLBL#");
            }

            return isSuccess;
        }

        /// <summary>
        /// Comparison is position by position with ordinal string equality. The same tags in a
        /// different order count as different, so a reorder alone triggers a rewrite.
        /// </summary>
        private bool CompareList(List<string> list1, List<string> list2)
        {
            bool isEqual = true;
            if (list1.Count == list2.Count)
            {
                for (int i = 0; i < list1.Count; i++)
                {
                    if (list1[i] != list2[i])
                    {
                        isEqual = false;
                        break;
                    }
                }
            }
            else
                isEqual = false;

            return isEqual;
        }

        public bool RemoveDomTagCombFrmSht(string domTagWithRestated)
        {
            // Showing and at once hiding the form creates its window while keeping it off screen
            // for the programmatic apply below.
            base.Show();
            this.Hide();

            //Fix for Seperator Issue
            string ReqDomTag = string.Empty;
            // Regex.Split treats S_DimCom as a pattern. Any leading parts beyond the number of
            // dimension columns are dropped. For example, parts p0, p1, p2 against two dimension
            // columns give dimCount 1, and the kept tag is p1 and p2 joined by S_DimCom.
            string[] arrDomTag = Regex.Split(domTagWithRestated, DomainElement.S_DimCom).ToArray();
            int dimCount = arrDomTag.Count() - (dgShtDom.Columns.Count - 1); //Restated Cnt-(Current Sheet Cnt(Exclude check box))

            if (dimCount > 0)
            {
                for (int arrheaderIndex = dimCount; arrheaderIndex < arrDomTag.Count(); arrheaderIndex++)
                {
                    ReqDomTag += arrDomTag[arrheaderIndex] + DomainElement.S_DimCom;
                }
                ReqDomTag = ReqDomTag.TrimEnd(DomainElement.S_DimCom.ToCharArray());
            }
            else
            {
                ReqDomTag = domTagWithRestated;
            }

            int total = dgAvilDom.Rows.Count;
            // Only the first available row with the matching tag is unchecked. The form then
            // applies silently and reselects the worksheet. When no row matches, nothing is
            // applied and false is returned.
            for (int i = 0; i <= total - 1; i++)
            {
                if (Convert.ToString(dgAvilDom.Rows[i].Tag) == ReqDomTag)
                {
                    dgAvilDom[dgAvilDom.Columns.Count - 1, i].Value = false;
                    dispMsg = false;
                    btnApply.PerformClick();
                    (curWs as Excel._Worksheet).Select(true);
                    return true;
                }
            }
            return false;
        }

        #endregion Private Methods

        #region Event handlers

        /// <summary>
        /// Swaps the selected row with the one above it by moving the upper row below it. The first
        /// row cannot move up, and the last row is never moved.
        /// </summary>
        private void btnUp_Click(object sender, EventArgs e)
        {
            if (dgShtDom.SelectedRows.Count == 1)
            {
                int index = dgShtDom.SelectedRows[0].Index;
                if (index != 0 && index != dgShtDom.Rows.Count - 1)
                {
                    DataGridViewRow dr = dgShtDom.Rows[index - 1];
                    dgShtDom.Rows.Remove(dr);
                    dgShtDom.Rows.Insert(index, dr);
                    // After the swap, both rows are re-tagged with their original index, recovered
                    // as GetIndexOf(row, true) - 1, and their new position. For example, original
                    // index 4 moved to position 3 gives "4:3".
                    dr.HeaderCell.Tag = (GetIndexOf(dr, true) - 1).ToString() + ":" + index.ToString();
                    dgShtDom.Rows[index - 1].HeaderCell.Tag = (GetIndexOf(dgShtDom.Rows[index - 1], true) - 1).ToString() + ":" + (index - 1).ToString();
                }
            }
        }

        /// <summary>
        /// Swaps the selected row with the one below it. The last two rows are excluded, so no row
        /// is ever moved into the last slot.
        /// </summary>
        private void btnDown_Click(object sender, EventArgs e)
        {
            if (dgShtDom.SelectedRows.Count == 1)
            {
                int index = dgShtDom.SelectedRows[0].Index;
                if ((index != (dgShtDom.Rows.Count - 1)) && index != dgShtDom.Rows.Count - 2)
                {
                    DataGridViewRow dr = dgShtDom.Rows[index + 1];
                    dgShtDom.Rows.Remove(dr);
                    dgShtDom.Rows.Insert(index, dr);
                    dr.HeaderCell.Tag = (GetIndexOf(dr, true) - 1).ToString() + ":" + (index).ToString();
                    dgShtDom.Rows[index + 1].HeaderCell.Tag = (GetIndexOf(dgShtDom.Rows[index + 1], true) - 1).ToString() + ":" + (index + 1).ToString();
                }
            }
        }

        /// <summary>
        /// At least one data row of dgAvilDom must be checked. The filter row 0 is skipped in the
        /// check.
        /// </summary>
        private void btnApply_Click(object sender, EventArgs e)
        {
            int cols = dgAvilDom.Columns.Count - 1;
            int rows = dgAvilDom.Rows.Count - 1;
            bool dgAllCheckItemUncheck = true;
            for (int i = 1; i < dgAvilDom.Rows.Count; i++)
            {
                bool domTagChecked = Convert.ToBoolean(dgAvilDom.Rows[i].Cells[cols].Value);
                if (domTagChecked)
                {
                    dgAllCheckItemUncheck = false;
                    break;
                }
            }

            if (dgAllCheckItemUncheck)
            {
                MsgBox.Show("Cannot uncheck all rows and apply", MessageBoxIcon.Error);
                return;
            }

            try
            {
                CommonData._WORKBOOK.Activate();
            }
            catch
            {
            }

            Excel.Worksheet curWrkSht;
            try
            {
                // The sheet is looked up again by name in the workbook. If the lookup fails, an
                // error is shown and the form closes without writing.
                curWrkSht = CommonData._WORKBOOK.Worksheets[curWs.Name] as Excel.Worksheet;
                (curWrkSht as Excel._Worksheet).Select(true);
            }
            catch
            {
                MsgBox.Show(iFile.MessageResource.BP06_11_EM13, System.Windows.Forms.MessageBoxIcon.Error);
                this.Close();
                return;
            }

            // Checked rows are moved into dgShtDom first, because PrintDomainsOnSheet reads its
            // selection from that grid.
            btnReorder_Click(null, null);
            // A zero opacity hides the form while it stays open, so it can be shown again if
            // nothing was written.
            this.Opacity = 0;

            //show/hide
            try
            {
                (CommonData._WORKBOOK.Application as Excel.Application).ScreenUpdating = false; //SH:009
                // Screen updating is off while the sheet is rewritten, and the finally block turns
                // it back on on every path.
                bool isSuccess = PrintDomainsOnSheet();
                if (!isSuccess)
                {
                    MsgBox.Show(MessageResource.BP06_11_EM07, System.Windows.Forms.MessageBoxIcon.Information);

                    // An unchanged selection moves the rows back to the selection view, makes the
                    // form visible again and returns without closing.
                    btnBack_Click(null, null);
                    this.Opacity = 1;
                    this.Show();
                    return;
                }

                ScopingShowHide scopingShowHide = new ScopingShowHide();
                // Show and hide settings for the sheet's rows and columns are applied again after
                // the placeholder is rewritten.
                scopingShowHide.SetAllShowHideSheetRowColumns(curWs.Name);
                (curWs as Excel._Worksheet).Select(true);

                if (dispMsg && isSuccess)
                {
                    MsgBox.Show(MessageResource.BP06_11_EM06, System.Windows.Forms.MessageBoxIcon.Information);
                }
            }
            catch (Exception ex)
            {
                // Any failure is reported with the full exception text, and the form then closes
                // as on success.
                System.Windows.Forms.MessageBox.Show(ex.ToString());
            }
            finally
            {
                (CommonData._WORKBOOK.Application as Excel.Application).ScreenUpdating = true;
            }

            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// The target is dgShtDom when it has focus, and dgAvilDom otherwise, starting at row 1 to
        /// skip the filter row. Only visible rows are checked, so filtered-out rows keep their
        /// state.
        /// </summary>
        private void miSelectAll_Click(object sender, EventArgs e)
        {
            DataGridView dgTemp;
            int colIndx;
            if (dgShtDom.Focused)
            {
                dgTemp = dgShtDom;
                colIndx = 0;
            }
            else
            {
                dgTemp = dgAvilDom;
                colIndx = 1;
            }

            for (int j = colIndx; (j < dgTemp.Rows.Count); j++)
            {
                if (dgTemp.Rows[j].Visible == true)
                    dgTemp[dgTemp.Columns.Count - 1, j].Value = true;
            }

            // The index comes from dgTemp but is applied to dgAvilDom. Both grids have the same
            // column count, so it always points at the select column of the filter row.
            dgAvilDom[dgTemp.Columns.Count - 1, 0].Value = true;
            dgTemp.EndEdit();
            dgTemp.ClearSelection();
        }

        /// <summary>
        /// Like select-all, but the loop stops before the last row, so the last row keeps its
        /// check.
        /// </summary>
        private void miDeselectAll_Click(object sender, EventArgs e)
        {
            DataGridView dgTemp;
            int colIndx;
            if (dgShtDom.Focused)
            {
                dgTemp = dgShtDom;
                colIndx = 0;
            }
            else
            {
                dgTemp = dgAvilDom;
                colIndx = 1;
            }

            for (int j = colIndx; j < dgTemp.Rows.Count - 1; j++)
            {
                if (dgTemp.Rows[j].Visible == true)
                    dgTemp[dgTemp.Columns.Count - 1, j].Value = false;
            }
            dgAvilDom[dgTemp.Columns.Count - 1, 0].Value = false;
            dgTemp.EndEdit();

            dgTemp.ClearSelection();
        }

        /// <summary>
        /// Each pass finds the remaining sheet row with the smallest original index and moves it
        /// back. i stays 0 because the move shrinks dgShtDom, and the loop ends when it is empty.
        /// Moving in ascending order ensures every row with a smaller index is already back when a
        /// row is inserted at its original index plus one.
        /// </summary>
        private void btnBack_Click(object sender, EventArgs e)
        {
            btnReorder.Enabled = true;
            btnBack.Enabled = false;

            for (int i = 0; i < dgShtDom.Rows.Count; )
            {
                int IndxOffset1 = GetIndexOf(dgShtDom.Rows[i], true);
                int index = i;
                for (int j = i + 1; j < dgShtDom.Rows.Count; j++)
                {
                    int IndxOffset2 = GetIndexOf(dgShtDom.Rows[j], true);
                    if (IndxOffset1 > IndxOffset2)
                    {
                        index = j;
                        IndxOffset1 = IndxOffset2;
                    }
                }
                MoveRow(index, true);
                i--;
                i++;
            }
            // Rows that return are visible, so the current filter selections are applied again.
            FilterRowColumn();
            grbAvilDom.Visible = true;
            grbShtDom.Visible = false;
            grbAvilDom.BringToFront();
        }

        /// <summary>
        /// Moves every checked data row into dgShtDom in grid order. i-- is needed because the
        /// removal shifts the next row into the same index.
        /// </summary>
        private void btnReorder_Click(object sender, EventArgs e)
        {
            DataGridViewRow totalRow = null;
            btnBack.Enabled = true;
            btnReorder.Enabled = false;

            for (int i = 1; i < dgAvilDom.Rows.Count; i++)
            {
                if ((bool)dgAvilDom[dgAvilDom.Columns.Count - 1, i].Value)
                {
                    string TotalText = LngLbl.Get("Total", "ms");
                    // A row whose first cell is null or holds the Total text, in English or
                    // localized, is remembered as the Total row.
                    if (dgAvilDom[0, i].Value == null || dgAvilDom[0, i].Value.ToString() == "Total" ||
                        dgAvilDom[0, i].Value.ToString() == TotalText)
                    {
                        totalRow = dgAvilDom.Rows[i];
                    }
                    MoveRow(i, false);
                    i--;
                }
            }

            // The Total row is moved to the end of the sheet grid, and btnUp_Click and
            // btnDown_Click keep the last row in place.
            if (totalRow != null)
            {
                dgShtDom.Rows.Remove(totalRow);
                dgShtDom.Rows.Add(totalRow);
            }

            for (int i = 0; i < dgShtDom.Rows.Count; i++)
            {
                // Each row is tagged with its original index and its new position, for example
                // "4:0". Rows hidden by a filter become visible here.
                dgShtDom.Rows[i].HeaderCell.Tag = (GetIndexOf(dgShtDom.Rows[i], true) - 1).ToString() + ":" + (i).ToString();
                dgShtDom.Rows[i].Visible = true;
            }

            grbAvilDom.Visible = false;
            grbShtDom.Visible = true;
            grbShtDom.BringToFront();
        }

        /// <summary>
        /// Also makes the filter row visible again.
        /// </summary>
        private void ShowAllRows()
        {
            int rows = dgAvilDom.Rows.Count;
            for (int i = 0; i < rows; i++)
            {
                dgAvilDom.Rows[i].Visible = true;
            }
        }

        private void dgAvilDom_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            dgAvilDom.BeginInvoke(new delEndEdit(EndEdit), new object[] { e.ColumnIndex, e.RowIndex }); /* to avoid "Yes/No" popup in initial load */

            if (e.RowIndex == 0)
            {
                // An edit on the filter row reapplies the filters once the grid has finished the
                // edit.
                this.BeginInvoke(new delFilter(FilterRowColumn));
            }
        }

        /// <summary>
        /// Collects the distinct non-null values of one column from the data rows, sorts them, and
        /// puts NoneFilterText first. For example, values B, A, B give None, A, B.
        /// </summary>
        List<string> FilterColumn(int indx)
        {
            List<string> comboDataSource = new List<string>();

            int rows = dgAvilDom.Rows.Count;
            for (int i = 1; i < rows; i++)
            {
                if (dgAvilDom[indx, i].Value != null)
                {
                    string celValue = dgAvilDom[indx, i].Value.ToString();
                    if (comboDataSource.Find(p => p == celValue) == null)
                        comboDataSource.Add(celValue);
                }
            }

            comboDataSource.Sort();
            comboDataSource.Insert(0, iFileCustom.Classes.Constant.AddDimDom.NoneFilterText);
            return comboDataSource;
        }

        private void dgAvilDom_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
        }

        /// <summary>
        /// All rows are shown first. Then each dimension column with a filter other than
        /// NoneFilterText or "false" (in any case) hides rows whose value differs, so several
        /// filters combine and only rows matching all of them stay visible. Rows with a null cell
        /// are never hidden.
        /// </summary>
        private void FilterRowColumn()
        {
            dgAvilDom.SuspendLayout();
            ShowAllRows();
            int cols = dgAvilDom.Columns.Count;
            for (int i = 0; i < cols - 1; i++)
            {
                if (dgAvilDom[i, 0].Value != null && dgAvilDom[i, 0].Value.ToString() != iFileCustom.Classes.Constant.AddDimDom.NoneFilterText)
                {
                    if (dgAvilDom[i, 0].Value.ToString().ToLower() != "false")
                    {
                        int rows = dgAvilDom.Rows.Count;
                        for (int j = 1; j < rows; j++)
                        {
                            if (dgAvilDom[i, j].Value != null && dgAvilDom[i, j].Value.ToString() != dgAvilDom[i, 0].Value.ToString())
                                dgAvilDom.Rows[j].Visible = false;
                        }
                    }
                }
            }
            dgAvilDom.ResumeLayout();
        }

        /// <summary>
        /// The select checkbox of the filter row triggers select-all or deselect-all.
        /// </summary>
        private void EndEdit(int columnIndex, int rowIndex)
        {
            if (rowIndex == 0)
            {
                if (columnIndex == dgAvilDom.Columns.Count - 1)
                {
                    if (dgAvilDom[columnIndex, rowIndex].GetType() == typeof(DataGridViewCheckBoxCell))
                    {
                        bool Checked = Convert.ToBoolean((dgAvilDom[columnIndex, rowIndex] as DataGridViewCheckBoxCell).Value);
                        if (Checked)
                            miSelectAll_Click(null, null);
                        else
                            miDeselectAll_Click(null, null);
                    }
                }
            }

            // Unchecking a row's select cell strips ":offset" from its header tag, so the row no
            // longer counts as placed on the sheet. For example, "3:1" becomes "3", which
            // GetIndexOf still reads as original index 3.
            if (columnIndex == dgAvilDom.Columns.Count - 1)
            {
                if (!(bool)dgAvilDom[columnIndex, rowIndex].Value)
                {
                    string tag = Convert.ToString(dgAvilDom.Rows[rowIndex].HeaderCell.Tag);
                    if (!string.IsNullOrEmpty(tag))
                    {
                        if (tag.Contains(':'))
                        {
                            tag = tag.Substring(0, tag.IndexOf(':'));
                            dgAvilDom.Rows[rowIndex].HeaderCell.Tag = tag;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Saves only the combinations currently in dgShtDom, with tags in row order and one href
        /// list per dimension column. The XML is a DomainCombinations root that holds the extended
        /// link name and a hypercube element built by DimDomBL.
        /// </summary>
        private void tsbSave_Click(object sender, EventArgs e)
        {
            List<string> domTags = new List<string>();
            Dictionary<string, List<string>> domArcs = new Dictionary<string, List<string>>();

            int noOfrow = dgShtDom.Rows.Count;
            for (int i = 0; i < noOfrow; i++)
            {
                domTags.Add(dgShtDom.Rows[i].Tag as string);
            }

            int noOfCols = dgShtDom.Columns.Count;
            for (int i = 0; i < noOfCols - 1; i++) // -1 for Check box Column
            {
                List<string> hrefs = new List<string>();
                for (int j = 0; j < noOfrow; j++)
                {
                    string href = Convert.ToString(dgShtDom[i, j].Value);
                    if (href == null)
                        hrefs.Add(string.Empty);
                    else
                        hrefs.Add(href);
                }

                domArcs.Add(dgShtDom.Columns[i].Tag as string, hrefs);
            }

            XDocument xmlFile = new XDocument();
            SheetEditorBL sebl = new SheetEditorBL();
            DimDomBL dimDomBl = new DimDomBL();
            SheetDetails sheetDet = sebl.GetSheetDetails(curWs.Name, false, false);

            XElement root = new XElement("DomainCombinations");
            xmlFile.Add(root);

            //Create Extended Link.
            XElement extLinkName = new XElement("Name");
            extLinkName.Value = sheetDet.ExtendedLink;
            XElement extLink = new XElement("ExtendedLink");
            extLink.Add(extLinkName);

            //Create Hypercube.
            XElement hyper = new XElement("hypercube");
            XElement hyperName = new XElement("hypName");
            hyperName.Value = hypName;
            hyper.Add(hyperName);
            // The placeholder type given to DimDomBL follows the grid alignment: Top for
            // horizontal and Left for vertical.
            if (gridAlign == Align.horizontal)
            {
                hyper.Add(dimDomBl.GetXElementForShtDom(domTags, domArcs, PlaceholderType.Top));
            }
            else
            {
                hyper.Add(dimDomBl.GetXElementForShtDom(domTags, domArcs, PlaceholderType.Left));
            }
            extLink.Add(hyper);

            root.Add(extLink);

            SaveFileDialog sfd = new SaveFileDialog();
            sfd.InitialDirectory = CommonData.FolderSettingsPath;
            sfd.Filter = "Xml Files(*.xml) | *.xml";
            // The suggested file name ends with the element id of the hypercube href.
            sfd.FileName = "Domain Combination#" + hypName.ElementId();

            if (sfd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                xmlFile.Save(sfd.FileName);
        }

        private void tsbImport_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Used to "click on a combobox and drop down it".
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgAvilDom_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Opens a filter combo box with a single click. It reacts only to filter-row cells,
            // not to the select column, and not to the row header, whose column index is -1.
            if (e.RowIndex == 0 && e.ColumnIndex != (sender as DataGridView).Columns.Count - 1 && e.ColumnIndex >= 0)
            {
                if (!(sender as DataGridView).IsCurrentCellInEditMode)
                {
                    (sender as DataGridView).CurrentCell = (sender as DataGridView)[e.ColumnIndex, e.RowIndex];
                    if ((sender as DataGridView)[e.ColumnIndex, e.RowIndex].GetType() == typeof(DataGridViewComboBoxCell))
                    {
                        (sender as DataGridView).BeginEdit(false);
                        if ((sender as DataGridView).EditingControl.GetType() == typeof(DataGridViewComboBoxEditingControl))
                        {
                            ComboBox cb = (ComboBox)((sender as DataGridView).EditingControl);
                            cb.Select();
                            cb.DroppedDown = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Remove previous event before attaching to new one.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgAvilDom_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            // The grid reuses its combo editing control, so a handler is attached each time it is
            // shown. cmbx_SelectedIndexChanged detaches itself after one call, so handlers do not
            // pile up.
            if (e.Control.GetType() == typeof(DataGridViewComboBoxEditingControl))
            {
                ComboBox cmb = (e.Control as ComboBox);
                cmb.SelectedIndexChanged += new EventHandler(cmbx_SelectedIndexChanged);
            }
        }

        /// <summary>
        /// Suggested "Workaround" on net to avoid DataError on databinding combobox.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmbx_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The commit is queued with BeginInvoke so it runs after the selection change has
            // finished. Ending the edit raises CellEndEdit, which applies the filter at once.
            if (!string.IsNullOrEmpty(Convert.ToString((sender as ComboBox).SelectedValue)))
            {
                dgAvilDom.BeginInvoke((Action)
                    (delegate
                    {
                        dgAvilDom.EndEdit(DataGridViewDataErrorContexts.Commit);
                    }));
            }
            (sender as ComboBox).SelectedIndexChanged -= cmbx_SelectedIndexChanged;
        }

        #endregion Event handlers

        #region Delegates

        private delegate void delMoveRow(int index, bool shtToAvil);
        /// <summary>
        /// Signatures used with Invoke and BeginInvoke to run EndEdit and FilterRowColumn through
        /// the grid's and the form's message queue.
        /// </summary>
        private delegate void delEndEdit(int columnIndex, int rowIndex);
        private delegate void delFilter();

        #endregion Delegates

        #region Export to excel

        private void btnExportToExcel_Click(object sender, EventArgs e)
        {
            ActionExportToExcel objExportToExcel = new ActionExportToExcel();
            objExportToExcel.ExportToExcel(this, true, false);
        }

        #endregion Export to excel

        #region Dispose
        /// <summary>
        /// Used to Dispose all the commponents and elements of this form
        /// </summary>
        /// <param name="disposing">Value of disposing flag</param>
        protected override void Dispose(bool disposing)
        {
            iFile.iFileCustom.Utility.CommonUtil.DetachEvents(this);
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion Dispose

        #region Designer

        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Button btnBack;
        private System.Windows.Forms.Button btnReorder;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnApply;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton tsbSave;
        private System.Windows.Forms.GroupBox grbShtDom;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Button btnUp;
        private System.Windows.Forms.Button btnDown;
        private System.Windows.Forms.DataGridView dgShtDom;
        private System.Windows.Forms.ContextMenuStrip cmsSelectOption;
        private System.Windows.Forms.ToolStripMenuItem miSelectAll;
        private System.Windows.Forms.ToolStripMenuItem miDeselectAll;
        private System.Windows.Forms.GroupBox grbAvilDom;
        private System.Windows.Forms.DataGridView dgAvilDom;
        private System.Windows.Forms.Button btnImport;
        private System.Windows.Forms.Button btnSaveDomainCombination;
        private System.Windows.Forms.Button btnExportToExcel;

        /// <summary>
        /// Designer layout. Neither grid lets the user add or delete rows, and dgShtDom selects
        /// whole rows, which btnUp and btnDown rely on through SelectedRows. Back, Reorder, the
        /// toolbar, Import, Save and Export start hidden, and dgAvilDom carries the Select All and
        /// Deselect All context menu.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddDimDom));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            this.btnBack = new System.Windows.Forms.Button();
            this.btnReorder = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnApply = new System.Windows.Forms.Button();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbSave = new System.Windows.Forms.ToolStripButton();
            this.grbShtDom = new System.Windows.Forms.GroupBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.btnUp = new System.Windows.Forms.Button();
            this.btnDown = new System.Windows.Forms.Button();
            this.dgShtDom = new System.Windows.Forms.DataGridView();
            this.cmsSelectOption = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miSelectAll = new System.Windows.Forms.ToolStripMenuItem();
            this.miDeselectAll = new System.Windows.Forms.ToolStripMenuItem();
            this.grbAvilDom = new System.Windows.Forms.GroupBox();
            this.dgAvilDom = new System.Windows.Forms.DataGridView();
            this.btnImport = new System.Windows.Forms.Button();
            this.btnSaveDomainCombination = new System.Windows.Forms.Button();
            this.btnExportToExcel = new System.Windows.Forms.Button();
            this.toolStrip1.SuspendLayout();
            this.grbShtDom.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgShtDom)).BeginInit();
            this.cmsSelectOption.SuspendLayout();
            this.grbAvilDom.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgAvilDom)).BeginInit();
            this.SuspendLayout();
            // 
            // btnBack
            // 
            this.btnBack.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnBack.BackColor = System.Drawing.Color.FromArgb(191, 161, 47);
            this.btnBack.Enabled = false;
            this.btnBack.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnBack.ForeColor = System.Drawing.Color.White;
            this.btnBack.Location = new System.Drawing.Point(545, 371);
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new System.Drawing.Size(75, 26);
            this.btnBack.TabIndex = 28;
            this.btnBack.Text = "Back";
            this.btnBack.UseVisualStyleBackColor = false;
            this.btnBack.Visible = false;
            this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
            // 
            // btnReorder
            // 
            this.btnReorder.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnReorder.BackColor = System.Drawing.Color.FromArgb(191, 161, 47);
            this.btnReorder.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnReorder.ForeColor = System.Drawing.Color.White;
            this.btnReorder.Location = new System.Drawing.Point(620, 371);
            this.btnReorder.Name = "btnReorder";
            this.btnReorder.Size = new System.Drawing.Size(75, 26);
            this.btnReorder.TabIndex = 27;
            this.btnReorder.Text = "Reorder";
            this.btnReorder.UseVisualStyleBackColor = false;
            this.btnReorder.Visible = false;
            this.btnReorder.Click += new System.EventHandler(this.btnReorder_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.BackColor = System.Drawing.Color.FromArgb(191, 161, 47);
            this.btnCancel.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCancel.ForeColor = System.Drawing.Color.White;
            this.btnCancel.Location = new System.Drawing.Point(770, 371);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 26);
            this.btnCancel.TabIndex = 26;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnApply
            // 
            this.btnApply.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnApply.BackColor = System.Drawing.Color.FromArgb(191, 161, 47);
            this.btnApply.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnApply.ForeColor = System.Drawing.Color.White;
            this.btnApply.Location = new System.Drawing.Point(695, 371);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new System.Drawing.Size(75, 26);
            this.btnApply.TabIndex = 25;
            this.btnApply.Text = "Apply";
            this.btnApply.UseVisualStyleBackColor = false;
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            // 
            // toolStrip1
            // 
            this.toolStrip1.BackColor = System.Drawing.Color.Transparent;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripSeparator1,
            this.tsbSave});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(864, 25);
            this.toolStrip1.TabIndex = 23;
            this.toolStrip1.Text = "toolStrip1";
            this.toolStrip1.Visible = false;
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            this.toolStripSeparator1.Visible = false;
            // 
            // tsbSave
            // 
            this.tsbSave.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tsbSave.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbSave.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbSave.Name = "tsbSave";
            this.tsbSave.Size = new System.Drawing.Size(172, 22);
            this.tsbSave.Text = "Save Domain Combinations";
            this.tsbSave.Visible = false;
            this.tsbSave.Click += new System.EventHandler(this.tsbSave_Click);
            // 
            // grbShtDom
            // 
            this.grbShtDom.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grbShtDom.Controls.Add(this.label6);
            this.grbShtDom.Controls.Add(this.label8);
            this.grbShtDom.Controls.Add(this.flowLayoutPanel1);
            this.grbShtDom.Controls.Add(this.dgShtDom);
            this.grbShtDom.Location = new System.Drawing.Point(6, 2);
            this.grbShtDom.Name = "grbShtDom";
            this.grbShtDom.Size = new System.Drawing.Size(848, 363);
            this.grbShtDom.TabIndex = 24;
            this.grbShtDom.TabStop = false;
            this.grbShtDom.Visible = false;
            // 
            // label6
            // 
            this.label6.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.Location = new System.Drawing.Point(55, 16);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(265, 15);
            this.label6.TabIndex = 17;
            this.label6.Text = "Classes pertaining to minimum requirement list";
            this.label6.Visible = false;
            // 
            // label8
            // 
            this.label8.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label8.AutoSize = true;
            this.label8.BackColor = System.Drawing.Color.FromArgb(204, 255, 204);
            this.label8.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label8.Location = new System.Drawing.Point(6, 16);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(42, 15);
            this.label8.TabIndex = 15;
            this.label8.Text = "           ";
            this.label8.Visible = false;
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.flowLayoutPanel1.Controls.Add(this.btnUp);
            this.flowLayoutPanel1.Controls.Add(this.btnDown);
            this.flowLayoutPanel1.Location = new System.Drawing.Point(800, 148);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(42, 79);
            this.flowLayoutPanel1.TabIndex = 13;
            // 
            // btnUp
            // 
            this.btnUp.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnUp.Image = ((System.Drawing.Image)(resources.GetObject("btnUp.Image")));
            this.btnUp.Location = new System.Drawing.Point(3, 3);
            this.btnUp.Name = "btnUp";
            this.btnUp.Size = new System.Drawing.Size(36, 32);
            this.btnUp.TabIndex = 17;
            this.btnUp.UseVisualStyleBackColor = true;
            this.btnUp.Click += new System.EventHandler(this.btnUp_Click);
            // 
            // btnDown
            // 
            this.btnDown.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnDown.Image = ((System.Drawing.Image)(resources.GetObject("btnDown.Image")));
            this.btnDown.Location = new System.Drawing.Point(3, 41);
            this.btnDown.Name = "btnDown";
            this.btnDown.Size = new System.Drawing.Size(36, 32);
            this.btnDown.TabIndex = 19;
            this.btnDown.UseVisualStyleBackColor = true;
            this.btnDown.Click += new System.EventHandler(this.btnDown_Click);
            // 
            // dgShtDom
            // 
            this.dgShtDom.AllowUserToAddRows = false;
            this.dgShtDom.AllowUserToDeleteRows = false;
            this.dgShtDom.AllowUserToResizeRows = false;
            this.dgShtDom.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgShtDom.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgShtDom.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.dgShtDom.BackgroundColor = System.Drawing.SystemColors.ControlLightLight;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgShtDom.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgShtDom.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgShtDom.DefaultCellStyle = dataGridViewCellStyle2;
            this.dgShtDom.GridColor = System.Drawing.Color.DodgerBlue;
            this.dgShtDom.Location = new System.Drawing.Point(6, 42);
            this.dgShtDom.Name = "dgShtDom";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgShtDom.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.dgShtDom.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dgShtDom.RowTemplate.DefaultCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgShtDom.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgShtDom.Size = new System.Drawing.Size(791, 314);
            this.dgShtDom.TabIndex = 2;
            // 
            // cmsSelectOption
            // 
            this.cmsSelectOption.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miSelectAll,
            this.miDeselectAll});
            this.cmsSelectOption.Name = "cmsSelectOption";
            this.cmsSelectOption.Size = new System.Drawing.Size(136, 48);
            // 
            // miSelectAll
            // 
            this.miSelectAll.Name = "miSelectAll";
            this.miSelectAll.Size = new System.Drawing.Size(135, 22);
            this.miSelectAll.Text = "Select All";
            this.miSelectAll.Click += new System.EventHandler(this.miSelectAll_Click);
            // 
            // miDeselectAll
            // 
            this.miDeselectAll.Name = "miDeselectAll";
            this.miDeselectAll.Size = new System.Drawing.Size(135, 22);
            this.miDeselectAll.Text = "Deselect All";
            this.miDeselectAll.Click += new System.EventHandler(this.miDeselectAll_Click);
            // 
            // grbAvilDom
            // 
            this.grbAvilDom.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grbAvilDom.BackColor = System.Drawing.Color.Transparent;
            this.grbAvilDom.Controls.Add(this.dgAvilDom);
            this.grbAvilDom.Location = new System.Drawing.Point(4, 0);
            this.grbAvilDom.Name = "grbAvilDom";
            this.grbAvilDom.Size = new System.Drawing.Size(851, 365);
            this.grbAvilDom.TabIndex = 29;
            this.grbAvilDom.TabStop = false;
            // 
            // dgAvilDom
            // 
            this.dgAvilDom.AllowUserToAddRows = false;
            this.dgAvilDom.AllowUserToDeleteRows = false;
            this.dgAvilDom.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgAvilDom.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgAvilDom.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.dgAvilDom.BackgroundColor = System.Drawing.SystemColors.ControlLightLight;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgAvilDom.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle4;
            this.dgAvilDom.ContextMenuStrip = this.cmsSelectOption;
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle5.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle5.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle5.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle5.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle5.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgAvilDom.DefaultCellStyle = dataGridViewCellStyle5;
            this.dgAvilDom.GridColor = System.Drawing.Color.DodgerBlue;
            this.dgAvilDom.Location = new System.Drawing.Point(8, 18);
            this.dgAvilDom.Name = "dgAvilDom";
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle6.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle6.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle6.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle6.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle6.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgAvilDom.RowHeadersDefaultCellStyle = dataGridViewCellStyle6;
            this.dgAvilDom.RowHeadersWidth = 60;
            this.dgAvilDom.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dgAvilDom.RowTemplate.DefaultCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgAvilDom.Size = new System.Drawing.Size(834, 336);
            this.dgAvilDom.TabIndex = 6;
            this.dgAvilDom.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgAvilDom_CellDoubleClick);
            this.dgAvilDom.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgAvilDom_CellMouseDown);
            this.dgAvilDom.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgAvilDom_CellEndEdit);
            this.dgAvilDom.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.dgAvilDom_EditingControlShowing);
            // 
            // btnImport
            // 
            this.btnImport.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnImport.Location = new System.Drawing.Point(232, 0);
            this.btnImport.Name = "btnImport";
            this.btnImport.Size = new System.Drawing.Size(214, 26);
            this.btnImport.TabIndex = 30;
            this.btnImport.Text = "Import Domain Combinations";
            this.btnImport.UseVisualStyleBackColor = true;
            this.btnImport.Visible = false;
            this.btnImport.Click += new System.EventHandler(this.tsbImport_Click);
            // 
            // btnSaveDomainCombination
            // 
            this.btnSaveDomainCombination.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnSaveDomainCombination.Location = new System.Drawing.Point(12, 0);
            this.btnSaveDomainCombination.Name = "btnSaveDomainCombination";
            this.btnSaveDomainCombination.Size = new System.Drawing.Size(214, 26);
            this.btnSaveDomainCombination.TabIndex = 31;
            this.btnSaveDomainCombination.Text = "Save Domain Combinations";
            this.btnSaveDomainCombination.UseVisualStyleBackColor = true;
            this.btnSaveDomainCombination.Visible = false;
            this.btnSaveDomainCombination.Click += new System.EventHandler(this.tsbSave_Click);
            // 
            // btnExportToExcel
            // 
            this.btnExportToExcel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnExportToExcel.BackColor = System.Drawing.Color.FromArgb(110, 108, 108);
            this.btnExportToExcel.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnExportToExcel.ForeColor = System.Drawing.Color.White;
            this.btnExportToExcel.Location = new System.Drawing.Point(723, 371);
            this.btnExportToExcel.Name = "btnExportToExcel";
            this.btnExportToExcel.Size = new System.Drawing.Size(122, 26);
            this.btnExportToExcel.TabIndex = 32;
            this.btnExportToExcel.Text = "Export to Excel";
            this.btnExportToExcel.UseVisualStyleBackColor = false;
            this.btnExportToExcel.Visible = false;
            this.btnExportToExcel.Click += new System.EventHandler(this.btnExportToExcel_Click);
            // 
            // AddDimDom
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(864, 400);
            this.Controls.Add(this.grbAvilDom);
            this.Controls.Add(this.grbShtDom);
            this.Controls.Add(this.btnSaveDomainCombination);
            this.Controls.Add(this.btnImport);
            this.Controls.Add(this.btnBack);
            this.Controls.Add(this.btnReorder);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnApply);
            this.Controls.Add(this.btnExportToExcel);
            this.Controls.Add(this.toolStrip1);
            this.MaximizeBox = false;
            this.Name = "AddDimDom";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.grbShtDom.ResumeLayout(false);
            this.grbShtDom.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgShtDom)).EndInit();
            this.cmsSelectOption.ResumeLayout(false);
            this.grbAvilDom.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgAvilDom)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion Designer
    }
}
