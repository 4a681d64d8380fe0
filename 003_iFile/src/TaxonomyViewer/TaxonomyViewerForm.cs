/*
 * A single window hosts the shared taxonomy search control and, unless the project is in package
 * mode, lets the user write the element picked in its presentation tree into the active Excel
 * sheet. Set Tag refreshes the sheet and active cell, checks that the cell lies in a table
 * placeholder and that a Cell, Column or Row mode is chosen, resolves the selected node to an
 * element id through the label arcs, and then writes either a primary element or a
 * dimension-domain string. Next steps the tree to the following node, moves the Excel selection on
 * and tags again, reusing the tree view, label arcs and node state left in fields by an earlier
 * Set Tag. Closing by the user only hides the window.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using iFile.iFileCore.Classes;
using iFile.iFileCore.UI.UserControls;
using iFile.iFileCustom.Utility;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Excel;
using Name = Microsoft.Office.Interop.Excel.Name;
using TaxonomyLoader;

namespace iFile.iFileCore.UI.Forms
{
    public partial class TaxonomyViewerForm : Form
    {
        #region Variable declaration
        /// <summary>
        /// The one shared instance, built by GetTaxonomyViewerForm and dropped by
        /// ClearTaxonomyViewerForm.
        /// </summary>
        static TaxonomyViewerForm obj = null;
        /// <summary>
        /// Reloaded on every Set Tag by InitializeCommon; Next reuses whatever the last Set Tag
        /// loaded.
        /// </summary>
        static List<LabelArc> LabelArcs = null;

        TaxonomyManaging txm = new TaxonomyManaging();
        TreeView PresentationTreeView = null;

        /// <summary>
        /// Column letters and row number of the cell being tagged, set by SetActRowAndCol and
        /// passed by reference to the placeholder lookup in CheckInitialConditions.
        /// </summary>
        private string ActCol = "";
        private int ActRow = 0;

        TreeNode SelectedNode = null;
        PresentationArc SelectedPresArc = null;
        string ElementLabel = null;
        string ElementId = null;
        LabelArc SelectedNodeLabelArc = null;

        /// <summary>
        /// These initial values are read when the form is built; both button handlers read them
        /// again before use.
        /// </summary>
        Microsoft.Office.Interop.Excel.Worksheet ws = CommonData._WORKBOOK.ActiveSheet as Microsoft.Office.Interop.Excel.Worksheet;
        Microsoft.Office.Interop.Excel.Range ActCell = CommonData._WORKBOOK.Application.ActiveCell;

        /// <summary>
        /// Filled through the placeholder lookup in CheckInitialConditions and read only after it
        /// returns true.
        /// </summary>
        Placeholder Plc = null;
        LayoutDetails LayoutDetail = null;
        string RangeName = "";

        #endregion

        //Getting the object of Taxonomy viewer form
        public static TaxonomyViewerForm GetTaxonomyViewerForm()
        {
            // The form is placed against the right screen edge and centred vertically, each axis
            // only when the form fits; for a 1920 by 1080 screen and a 500 by 760 form, Left
            // becomes 1420 and Top 160. StartPosition is Manual, so these values are kept when the
            // form is shown.
            if (obj == null)
            {
                obj = new TaxonomyViewerForm();
                int WindowWidth = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width;
                int WindowHeight = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height;
                if (WindowWidth - obj.Width > 0)
                    obj.Left = WindowWidth - obj.Width;
                if (WindowHeight - obj.Height > 0)
                    obj.Top = (WindowHeight - obj.Height) / 2;
            }
            return obj;
        }

        static TaxonomySearchUserControl objUc = null;
        //Getting the shared Taxonomy search user control shown in the task pane
        public static TaxonomySearchUserControl GetTaxonomyViewerUC()
        {
            // One instance is kept, so the task pane can tell whether it already shows it.
            if (objUc == null || objUc.IsDisposed)
                objUc = new TaxonomySearchUserControl();
            return objUc;
        }

        /// <summary>
        /// Raising flagToClose lets the FormClosing handler allow the close instead of hiding, and
        /// clearing obj makes the next GetTaxonomyViewerForm build a fresh form.
        /// </summary>
        public static void ClearTaxonomyViewerForm()
        {
            if (obj != null)
            {
                flagToClose = true;
                obj.Close();
                flagToClose = false;
                obj = null;
            }
        }

        #region Form related events

        /// <summary>
        /// Default constructor
        /// </summary>
        private TaxonomyViewerForm()
        {
            try
            {
                InitializeComponent();
                //The shared search user control (the one the task pane shows) is added to the Form Controls
                TaxonomySearchUserControl uc = GetTaxonomyViewerUC();
                uc.Dock = DockStyle.Fill;

                panelUc.Controls.Add(uc);

                // In package mode the tagging controls are hidden and the bottom panel shrinks to
                // 31 pixels; otherwise it is set to 79 to show them.
                if (CommonData._PROJECTCONFIG.ProjectMode == ProjectModeKeys.Package)
                {
                    gbApplyTag.Visible = false;
                    panel1.Height = 31;
                }
                else
                {
                    gbApplyTag.Visible = true;
                    panel1.Height = 79;
                }
            }
            catch 
            {
            }
        }

        static bool flagToClose = false; // flag to close the form either a user x or programattically

        private void chkTopMost_CheckedChanged(object sender, EventArgs e)
        {
            this.TopMost = chkTopMost.Checked;
        }

        /// <summary>
        /// A close by the user is turned into a hide, so the singleton and its search state
        /// survive; only ClearTaxonomyViewerForm gets past this.
        /// </summary>
        private void TaxonomyViewerForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!flagToClose)
            {
                this.Hide();
                e.Cancel = true;
            }           
        }

        #endregion

        #region Common methods

        private void SetTag_Click(object sender, EventArgs e)
        {
            // Sheet and cell are read at the click rather than kept from construction, so the tag
            // goes to whatever cell is active now.
            ws = CommonData._WORKBOOK.ActiveSheet as Microsoft.Office.Interop.Excel.Worksheet;
            ActCell = CommonData._WORKBOOK.Application.ActiveCell;
            SetActRowAndCol();
            if (CheckInitialConditions())
            {
                InitializeCommon();
                InitializeCurrent();
                // InitializeCurrent only shows a message when nothing is selected, so the stop has
                // to happen here.
                if (SelectedNode == null)
                    return;
                SetElementId();
                SetElement();
            }        
        }

        private void InitializeCommon()
        {
            // The tree is looked up by name anywhere inside the form's controls; First throws if
            // no such tree exists. Clearing ElementId and RangeName keeps values from the previous
            // tag out of this one.
            PresentationTreeView = (TreeView)obj.Controls.Find("trvwPres", true).First();
            LabelArcs = txm.GetLabelArcs("", "", "");
            ElementId = "";
            RangeName = "";
        }

        private void InitializeCurrent()
        {
            SelectedNode = PresentationTreeView.SelectedNode;
            if (SelectedNode == null)
            {
                MessageBox.Show("Select a node...");
                return;
            }
            // The node's Tag must hold a PresentationArc; any other object makes this cast throw.
            SelectedPresArc = (PresentationArc)SelectedNode.Tag;
            ElementLabel = SelectedNode.Text;
        }

        private void SetElementId()
        {
            try
            {
                PrimaryElement objPrimaryElement;
                // There is no break, so if several label arcs match both the label text and the
                // href, the last one wins. If none match, ElementId stays "" and
                // SelectedNodeLabelArc stays null.
                SelectedNodeLabelArc = null;
                // A match needs both the arc's label text to equal the node text and its source
                // href to equal the presentation arc's target; the element id is then built from
                // that href and the arc's label role.
                foreach (LabelArc la in LabelArcs)
                {
                    if (la.LabelValue == ElementLabel)
                    {
                        if (la.FromHref == SelectedPresArc.ToHref)
                        {
                            SelectedNodeLabelArc = la;
                            objPrimaryElement = new PrimaryElement();
                            objPrimaryElement.ElHref = la.FromHref;
                            objPrimaryElement.LabelRole = la.Role;
                            ElementId = objPrimaryElement.GetElHrfLabRol();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is shown and swallowed, so SetElement still runs with whatever
                // ElementId holds.
                MessageBox.Show(ex.ToString());
            }
        }

        /// <summary>
        /// Checks run in order and stop at the first failure with a message: the active cell must
        /// map to a placeholder and layout, a mode radio button must be chosen, and the placeholder
        /// id must be #TABLE#. ActCol, ActRow, Plc and LayoutDetail go in by reference, so the
        /// lookup may overwrite them.
        /// </summary>
        private bool CheckInitialConditions()
        {
            // Initial conditions to add the element id to the respective active cells.
            if (!ActionToolMenu.GetPlaceholderLayoutForActiveCell(ref ActCol, ref ActRow, ref Plc, ref LayoutDetail))
            {
                MessageBox.Show("select cell from table placeholder");
                return false;
            }
            else if (!rbCellWise.Checked && !rbColumnWise.Checked && !rbRowWise.Checked)
            {
                MessageBox.Show("select cell wise or row wise or column wise radio button");
                return false;
            }
            else if (Plc.PlaceholderId != "#TABLE#")
            {
                MessageBox.Show("select cell from table placeholder");
                return false;
            }
            else
                return true;
        }

        private void SetPrimaryElement()
        {  
            // Row mode writes ElementId into the layout's left primary column on the active row,
            // so a column of B and row 7 give B7; column mode writes into the active column at the
            // layout's top primary row, so D and 3 give D3. Anything else falls to cell mode.
            if (rbRowWise.Checked)
            {
                ((Microsoft.Office.Interop.Excel._Worksheet)ws).get_Range(LayoutDetail.GetLeftPrimaryCol() + ActRow, Type.Missing).Value2 = ElementId;
            }
            else if (rbColumnWise.Checked)
            {
                ((Microsoft.Office.Interop.Excel._Worksheet)ws).get_Range(ActCol + LayoutDetail.GetTopPrimaryRow(), Type.Missing).Value2 = ElementId;
            }
            else
            {
                SetCellWisePrimary();
            }
        }

        private void SetCellWisePrimary()
        {
            // Cell mode needs the arc found by SetElementId, since the href, label and role all
            // come from it.
            if (SelectedNodeLabelArc == null)
            {
                MessageBox.Show("No label found for the selected node...");
                return;
            }
            var obj = new CustomLineItem();
            obj.href = SelectedNodeLabelArc.FromHref;
            obj.label = SelectedNodeLabelArc.LabelValue;
            obj.labelRole = SelectedNodeLabelArc.Role;

            // A name already pointing at the active cell is reused; RangeName stays empty when
            // none does.
            SetRangeName();

            Microsoft.Office.Interop.Excel.Range rng;
            if (RangeName != "")
            {
                obj.RangeName = RangeName;
                obj.SheetID = ((Microsoft.Office.Interop.Excel._Worksheet)ws).Name;
            }
            else
            {
                // The new name joins the cell address, the sheet's current name count and the day
                // as ddMMyyyy, so C5 on a sheet with 3 names gives fn_C5_3_ followed by the date.
                obj.RangeName = "fn_" + ActCol + ActRow + "_" + ((Microsoft.Office.Interop.Excel._Worksheet)ws).Names.Count + "_" + DateTime.Now.ToString("ddMMyyyy");
                rng = ((Microsoft.Office.Interop.Excel._Worksheet)ws).get_Range(ActCol + ActRow, Type.Missing);
                ((Microsoft.Office.Interop.Excel._Worksheet)ws).Names.Add(obj.RangeName, rng, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                obj.SheetID = ((Microsoft.Office.Interop.Excel._Worksheet)ws).Name;
            }


            // Stored line item data for this name and cell is loaded, then given the selected
            // node's href, label and role.
            var liCurrentItem = CustomLineItem.GetLineItemData(obj.SheetID, obj.RangeName, ActRow, ActCol, ref ws);
            liCurrentItem.href = obj.href;
            liCurrentItem.label = obj.label;
            liCurrentItem.labelRole = obj.labelRole;

            ActCell = ((Microsoft.Office.Interop.Excel._Worksheet)ws).get_Range(ActCol + ActRow, Type.Missing);

            // The cell comment is written only when SetLineItems reports success.
            if (obj.SetLineItems(liCurrentItem))
                CommentData.SetPrimaryElement(ref ActCell, SelectedNodeLabelArc.LabelValue);


        }

        private void SetRangeName()
        {
            Microsoft.Office.Interop.Excel.Name name;
            Microsoft.Office.Interop.Excel.Range activecell;

            // Row and Column of a range give its first cell, so a name matches when its range
            // starts at the active cell. Worksheet names come back as Sheet!Name, so only the part
            // after the bang is kept; with several matches the last wins. A name whose range
            // cannot be read throws, which is shown before the loop goes on.
            foreach (var naeObj in ((Microsoft.Office.Interop.Excel._Worksheet)ws).Names)
            {
                name = naeObj as  Name;
                if (name != null)
                {
                    try
                    {
                        activecell = name.RefersToRange;
                        if (activecell.Row == ActRow && activecell.Column.Chr() == ActCol)
                            RangeName = name.Name.Split('!')[1];
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.ToString());
                    }
                }
            }
        }

        private void SetDimensionDomain()
        {
            string rolID = SelectedPresArc.FromHref.Split('#')[1];
            string rolHref = txm.GetHrefById(rolID);
            string destValue = "";
            List<XsdElement> listDims = txm.GetAllDimensionXSDElements();
            string dimHrf;
            List<DefinitionArc> defArcs;
            // For each dimension, any definition arc from its domains whose target equals
            // ElementId sets destValue to the dimension href, two colons and ElementId; the last
            // match wins, and with no match destValue stays empty.
            foreach (XsdElement xe in listDims)
            {
                dimHrf = txm.GetHrefById(xe.Id);
                defArcs = new List<DefinitionArc>();
                txm.GetAllDomainsForDimension(dimHrf, ref defArcs);

                foreach (DefinitionArc da in defArcs)
                {
                    if (da.ToHref == ElementId)
                    {
                        destValue = dimHrf + "::" + ElementId;
                    }
                }
            }
         
            Microsoft.Office.Interop.Excel.Range range;
            // Row mode targets the layout's left domain column on the active row, column mode the
            // active column at the top domain row; cell mode is refused here.
            if(rbRowWise.Checked)
                range = ((Microsoft.Office.Interop.Excel._Worksheet)ws).get_Range(LayoutDetail.GetLeftDomainCol() + ActRow, Type.Missing);
            else if (rbColumnWise.Checked)
                range = ((Microsoft.Office.Interop.Excel._Worksheet)ws).get_Range(ActCol + LayoutDetail.GetTopDomainRow(), Type.Missing);
            else
            {
                MessageBox.Show("Select row wise or column wise radiobutton...");
                return;
            }

            // A filled cell keeps its content and gets the new value after ":::", so "d1::e1" plus
            // "d2::e2" becomes "d1::e1:::d2::e2"; an empty cell just takes the value.
            object obj = range.Value2;
            if(obj != null)
                range.Value2 = obj.ToString() + ":::" + destValue;
            else
                range.Value2 = destValue;
        }

        private void SetActRowAndCol()
        {
            ActCol = ActCell.Column.Chr();
            ActRow = ActCell.Row;
        }

        /// <summary>
        /// Set the element to the excel sheet
        /// </summary>
        private void SetElement()
        {
            // The Dimension check box picks between the two write paths, and the radio buttons
            // then pick the target cell within each.
            if (!cbDimension.Checked)
                SetPrimaryElement();  // To set primary element
            else
                SetDimensionDomain(); // To set dimensional domain
        }

        #endregion those methods are to manage common and current methods

        #region Next/Move button
        private void btnNext_Click(object sender, EventArgs e)
        {
            // ActCell is read before InitializeNext moves the Excel selection, so SetActRowAndCol
            // below picks up the cell active at the click, while InitializeNext works out the cell
            // to select from ActCol and ActRow as left by the previous tag.
            ws = CommonData._WORKBOOK.ActiveSheet as Microsoft.Office.Interop.Excel.Worksheet;
            ActCell = CommonData._WORKBOOK.Application.ActiveCell;

            InitializeNext();
            if (SelectedNode == null)
                return;

            SetActRowAndCol();
         
            // Unlike Set Tag, InitializeCommon is not called here, so the tree view and label arcs
            // kept from the last Set Tag are reused.
            if (CheckInitialConditions())
            {
                SetElementId();
                SetElement();
            }
           
        }

        private void InitializeNext()
        {
            // Steps the tree in pre-order: first child, else next sibling, else the nearest
            // ancestor's next sibling. This relies on SelectedNode already having been set by an
            // earlier Set Tag; on a first click it is still null and nothing is tagged.
            if (SelectedNode == null)
            {
                MessageBox.Show("Select a node...");
                return;
            }
            if (SelectedNode.Nodes.Count > 0)
            {
                PresentationTreeView.SelectedNode = PresentationTreeView.SelectedNode.Nodes[0];
            }
            else if (SelectedNode.NextNode != null)
            {
                PresentationTreeView.SelectedNode = PresentationTreeView.SelectedNode.NextNode;
            }
            else
            {
                // If no ancestor has a next sibling, the end of the tree is reached and
                // SelectedNode is cleared so that nothing is tagged.
                TreeNode ancestor = PresentationTreeView.SelectedNode.Parent;
                // The walk climbs until an ancestor has a next sibling: from the last leaf under
                // A's last child, it passes that child and A, then selects A's next sibling.
                while (ancestor != null && ancestor.NextNode == null)
                    ancestor = ancestor.Parent;
                if (ancestor == null)
                {
                    MessageBox.Show("No next node...");
                    SelectedNode = null;
                    return;
                }
                PresentationTreeView.SelectedNode = ancestor.NextNode;
            }

            // The new node's arc and text replace the old ones so SetElementId resolves the next
            // element.
            SelectedNode = PresentationTreeView.SelectedNode;
            SelectedPresArc = (PresentationArc)SelectedNode.Tag;
            ElementLabel = SelectedNode.Text;

            ((Microsoft.Office.Interop.Excel._Worksheet)ws).Activate();

            // ActCol holds the column letters, so the next column is taken from its number.
            // The row-wise branch below only adds one to the row number.
            if (rbColumnWise.Checked)
                ((Microsoft.Office.Interop.Excel._Worksheet)ws).get_Range((ActCol.Asc() + 1).Chr() + ActRow, Type.Missing).Select();
            // The two checks are separate ifs; in cell mode neither matches and the Excel
            // selection stays where it is.
            if (rbRowWise.Checked)
                ((Microsoft.Office.Interop.Excel._Worksheet)ws).get_Range(ActCol + (ActRow + 1), Type.Missing).Select();
            
        }

        #endregion
    }

}
