/*
 * Lets the user pick an XBRL dimension for a dynamic-domain column of a layout and writes that
 * choice into the active worksheet. On load it collects every dimension element from the taxonomy
 * with its standard label, sorts them by label and binds them to the list. It also shows whatever
 * the column's top domain row already holds. Typing in the search box refilters the cached list.
 * Set either rewrites the dimension of an existing column (edit mode) or first adds a #DYNDOM#
 * placeholder at the active cell, then stores the chosen element's href and a header label in the
 * sheet.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using iFile.Classes;
using TaxonomyLoader;
using Excel = Microsoft.Office.Interop.Excel;
using Placeholder = iFile.iFileCore.Classes.Placeholder;

namespace iFile.ProjectCreator
{
    public partial class ListOfDimensions : Form
    {
        #region Variable Declarations
        TaxonomyManaging txm = new TaxonomyManaging();
        /// <summary>
        /// The full sorted label list kept after load; the search filter always starts from it, so
        /// clearing the box restores every entry.
        /// </summary>
        List<LabelArc> AllDimLbl = new List<LabelArc>();
        LayoutDetails LytDetails = null;
        /// <summary>
        /// Column letter of the dynamic-domain column; it is joined with a row number to form cell
        /// addresses, such as "C" + 5 giving "C5".
        /// </summary>
        string Col = null;
        private bool _isEditDim = false;
        #endregion

        /// <summary>
        /// Set by the field initializer before the constructor body runs, so the form acts on
        /// whichever sheet was active when it was created.
        /// </summary>
        Excel.Worksheet ws = CommonData._WORKBOOK.ActiveSheet as Excel.Worksheet;

        #region constructor
        public ListOfDimensions(LayoutDetails LytDet, string Column, bool isEditDim)
        {
            InitializeComponent();
            LytDetails = LytDet;
            Col = Column;
            _isEditDim = isEditDim;

        }
        #endregion

        private void ListOfDimensions_Load(object sender, EventArgs e)
        {
            List<string> AllDims = new List<string>();
            List<LabelArc> AllDimLabelArc = new List<LabelArc>();

            AllDims = txm.GetAllDimensionElements();

            foreach (var Dim in AllDims)
            {
                // Takes the first label arc with the standard label role, so each dimension
                // element is expected to have at least one.
                AllDimLabelArc.Add(txm.GetLabelArcs("", Dim, "http://www.xbrl.org/2003/role/label")[0]);
            }
            // The top domain row of this column holds the dimension href that Set writes, so an
            // existing value is shown as the current dimension.
            object o = ws.get_Range(Col + LytDetails.GetTopDomainRow()).Value2;
            if (o != null)
            {
                txt_CurrDim.Text = o.ToString();
            }
            list_Dim.DisplayMember = "LabelValue";
            AllDimLabelArc = AllDimLabelArc.OrderBy(p => p.LabelValue).ToList();
            list_Dim.DataSource = AllDimLabelArc;
            AllDimLbl = AllDimLabelArc;
        }

        private void btn_SetDim_Click(object sender, EventArgs e)
        {

            if (list_Dim.SelectedIndex > -1)
            {
                LayoutEditorBL Bl = new LayoutEditorBL();
                Excel.Range actCell = CommonData._WORKBOOK.Application.ActiveCell;
                LabelArc currItem = list_Dim.SelectedItem as LabelArc;

                // Every #DYNDOM# placeholder in the layout other than this column is checked, so
                // the same dimension href cannot be used twice; the comparison is exact,
                // case-sensitive text.
                List<Placeholder> DYNDOMPLlist = LytDetails.GetPlaceholderOfType("#DYNDOM#", PlaceholderType.Left);
                for (int i = 0; i < DYNDOMPLlist.Count; i++)
                {
                    if (Col != DYNDOMPLlist[i].StartCol)
                    {
                        string tempdim = Convert.ToString((object)ws.get_Range(DYNDOMPLlist[i].StartCol + LytDetails.GetTopDomainRow()).Value2);

                        if (tempdim == currItem.FromHref)
                        {
                            MessageBox.Show("This Dimension is already present in the layout.");
                            return;
                        }
                    }
                }

                // In edit mode the column already has its placeholder, so only the href is
                // replaced; otherwise a placeholder is added at the active cell, and nothing is
                // written if that fails.
                if (_isEditDim)
                {
                    ws.get_Range(Col + LytDetails.GetTopDomainRow()).Value2 = currItem.FromHref;
                    this.Close();
                }

                else
                {
                    if (!Bl.AddPlaceholderToLayout("#DYNDOM#", true, ref LytDetails, ref ws, actCell.Row, actCell.Column.Chr(), PlaceholderType.Left))
                    {
                        MessageBox.Show("Could not add Dynamic Domain Placeholder.");
                        return;
                    }
                }

                ws.get_Range(Col + LytDetails.GetTopDomainRow()).Value2 = currItem.FromHref;
                // Writes the header in the layout's start row: the placeholder's label, then " for
                // ", then the dimension label.
                ws.get_Range(Col + LytDetails.StartRow).Value2 = Placeholder.GetLabelForExcel("#DYNDOM#") + " for " + currItem.LabelValue;
                this.Close();
            }
        }

        private void txt_Dim_TextChanged(object sender, EventArgs e)
        {
            string searchString = txt_Dim.Text;


            if (searchString.Length > 0)
            {
                string searchStringUC = searchString.ToUpper();

                // Each space-separated word must appear somewhere in the label, ignoring case, so
                // typing "total assets" keeps only labels containing both TOTAL and ASSETS. Two
                // spaces in a row give an empty word, which matches every label.
                List<string> spltStrings = searchStringUC.Split(' ').ToList();
                List<LabelArc> filteredLabelArcElements = AllDimLbl;

                foreach (string spls in spltStrings)
                {
                    filteredLabelArcElements = filteredLabelArcElements.FindAll(p => p.LabelValue.ToUpper().Contains(spls));
                }
                // Clearing DataSource first forces the list to rebind; DisplayMember is set again
                // after rebinding, and the selection is cleared so Set needs a fresh choice.
                list_Dim.DataSource = null;
                list_Dim.DataSource = filteredLabelArcElements;
                list_Dim.DisplayMember = "LabelValue";
                list_Dim.SelectedIndex = -1;
            }
            else
            {
                list_Dim.DataSource = null;
                list_Dim.DataSource = AllDimLbl;
                list_Dim.DisplayMember = "LabelValue";
                list_Dim.SelectedIndex = -1;
            }
        }

        private void btn_cancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
