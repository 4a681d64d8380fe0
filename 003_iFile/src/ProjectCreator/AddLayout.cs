using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using iFile.Classes;
using TaxonomyLoader;

using Microsoft.Office.Interop.Excel;
using Excel = Microsoft.Office.Interop.Excel;
using Placeholder = iFile.iFileCore.Classes.Placeholder;

namespace iFile.ProjectCreator
{
    public partial class AddLayout : Form
    {
        /// <summary>
        /// Set the Object of the class
        /// </summary>
        public static AddLayout AddLyt = null;
        string SheetName = "";
        LayoutDetails LayoutDet = null;

        /// <summary>
        /// Defualt Constructor
        /// </summary>
        public AddLayout(string SName, LayoutDetails LytDet)
        {
            InitializeComponent();
            SheetName = SName;
            LayoutDet = LytDet;
        }

        /// <summary>
        /// To get the instance of the class
        /// </summary>
        /// <param name="SName">to get the name of the sheet</param>
        /// <param name="LytDet">name of the object of LayoutDetails Class which conatin the details of the layout detils to Edit. set the null value to add new layout</param>
        /// <returns>object of the class</returns>
        public static AddLayout GetInstance(string SName, LayoutDetails LytDet)
        {
            // Only one dialog is kept in the static field. Asking again closes the open one and
            // creates a new one, so the sheet name and layout passed here always win.
            if (AddLyt == null)
            {
                AddLyt = new AddLayout(SName, LytDet);
                return AddLyt;
            }
            else
            {
                AddLyt.Close();
                AddLyt = new AddLayout(SName, LytDet);
                return AddLyt;
            }
        }

        /// <summary>
        /// To add the new layout or to save the information of the Layout being editied.
        /// all the validation happen here to check input by the user.
        /// </summary>
        /// <param name="sender">object which raised the event</param>
        /// <param name="e">arguments provided by the system to catch the cases</param>
        private void button1_Click(object sender, EventArgs e)
        {
            LayoutEditorBL CBL = new LayoutEditorBL();
            Excel.Worksheet CurrentWorkingSheet = CommonData._WORKBOOK.Sheets[SheetName] as Excel.Worksheet;
            LabelArc SelectedHypercube = cmb_HypCub.SelectedItem as LabelArc;
            // A non-null LayoutDet means edit mode. Only the name and hypercube are updated; row
            // and column counts are locked in the Load handler and are not read here.
            if (LayoutDet != null)
            {
                LayoutDet.LayoutName = txt_LayoutName.Text;
                if (SelectedHypercube != null)
                    LayoutDet.LayoutHycHref = SelectedHypercube.FromHref;
                else
                    LayoutDet.LayoutHycHref = "";
                LayoutDet.WriteLayoutInformation(ref CurrentWorkingSheet);
                Hide();
            }
            else
            {
                // These lists start empty and are handed to GetLayoutObject together with the
                // start cell, name and counts.
                List<Placeholder> hypercubes = new List<Placeholder>();
                List<Placeholder> openaxes = new List<Placeholder>();
                List<Placeholder> pholders = new List<Placeholder>();
                // A new layout always starts at column number 1; only the start row comes from the
                // active cell.
                int FirstColNumber = 1;
                int TempVal;
                bool ErrorFound = false;
                // Each field is checked even after an earlier one fails, so every bad input gets
                // its error mark in a single click.
                if (!int.TryParse(txt_NoOfCol.Text, out TempVal))
                {

                    errorProvider.SetError(txt_NoOfCol, "Please enter the integer value");
                    ErrorFound = true;
                }
                else
                {
                    // TryParse has already succeeded here, so Convert.ToInt32 cannot throw. Zero
                    // and negative counts are rejected.
                    if (Convert.ToInt32(txt_NoOfCol.Text) < 1)
                    {
                        errorProvider.SetError(txt_NoOfCol, "Please enter the integer value greater than 0");
                        ErrorFound = true;
                    }

                }
                if (!int.TryParse(txt_NoOfRow.Text, out TempVal))
                {

                    errorProvider.SetError(txt_NoOfRow, "Please enter the integer value");
                    ErrorFound = true;
                }
                else
                {
                    if (Convert.ToInt32(txt_NoOfRow.Text) < 1)
                    {
                        errorProvider.SetError(txt_NoOfRow, "Please enter the integer value greater than 0");
                        ErrorFound = true;
                    }

                }
                if (txt_LayoutName.Text == "")
                {
                    errorProvider.SetError(txt_LayoutName, "Please enter the layout name");
                    ErrorFound = true;
                }
                // Nothing is written to the sheet unless all three inputs pass.
                if (ErrorFound)
                {
                    return;
                }
                Excel.Range CurrRange = CommonData._WORKBOOK.Application.ActiveCell;
                int FirstRowNumber = CurrRange.Row;
                // A non-empty name means the start cell falls inside an existing layout on this
                // sheet. The dialog is then hidden without adding anything.
                string LayoutName = CBL.GetOverlappingLayout(SheetName, FirstRowNumber, FirstColNumber.Chr());
                if (LayoutName != "")
                {
                    MessageBox.Show("The start range of the new layout is overlapping the layout '[" + LayoutName + "]' on the sheet");
                    Hide();
                }
                else
                {
                    LayoutDetails Layout = new LayoutDetails();
                    if (SelectedHypercube != null)
                    {
                        Layout = CBL.GetLayoutObject(hypercubes, openaxes, pholders, FirstRowNumber, FirstColNumber.Chr(), SelectedHypercube.FromHref, txt_LayoutName.Text, Convert.ToInt32(txt_NoOfRow.Text), Convert.ToInt32(txt_NoOfCol.Text));
                    }
                    else
                    {
                        Layout = CBL.GetLayoutObject(hypercubes, openaxes, pholders, FirstRowNumber, FirstColNumber.Chr(), "", txt_LayoutName.Text, Convert.ToInt32(txt_NoOfRow.Text), Convert.ToInt32(txt_NoOfCol.Text));
                    }
                    CBL.PrintLayoutToTheSheet(Layout, SheetName);
                    Hide();
                }
            }
        }

        /// <summary>
        /// To close the frame
        /// </summary>
        /// <param name="sender">object which raised the event</param>
        /// <param name="e">arguments provided by the system to catch the cases</param>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Close the frame
            Close();
        }

        /// <summary>
        /// To load the data on loading of the frame
        /// </summary>
        /// <param name="sender">object which raised the event</param>
        /// <param name="e">arguments provided by the system to catch the cases</param>
        private void AddLayout_Load(object sender, EventArgs e)
        {
            TaxonomyManaging TManage = new TaxonomyManaging();
            List<string> allHypercubes = new List<string>();
            // Get all labels arc on the label role which is from these hypercubes
            List<LabelArc> allLabels = new List<LabelArc>();
            foreach (string fromHref in allHypercubes)
            {
                // Only the first label arc returned for each hypercube href is used.
                allLabels.Add(TManage.GetLabelArcs("", fromHref, "http://www.xbrl.org/2003/role/label")[0]);
            }
            // Sort the labels based on the labelvalue
            allLabels = allLabels.OrderBy(p => p.LabelValue).ToList();
            cmb_HypCub.DisplayMember = "LabelValue";
            cmb_HypCub.DataSource = allLabels;
            // Index -1 leaves no hypercube selected, so OK treats the layout as having none unless
            // the user picks one or the edited layout already has one.
            cmb_HypCub.SelectedIndex = -1;
            if (LayoutDet != null)
            {
                txt_LayoutName.Text = LayoutDet.LayoutName;
                // While editing, the size can't be changed, so the counts are shown read-only.
                txt_NoOfCol.ReadOnly = true;
                txt_NoOfRow.ReadOnly = true;
                // Inclusive count: a table from row 5 to row 9 gives 9 - (5 - 1) = 5 rows. The
                // column count below uses the same inclusive formula on the Asc() values.
                txt_NoOfRow.Text = (LayoutDet.TablePlaceholder.EndRow - (LayoutDet.TablePlaceholder.StartRow - 1)).ToString();
                txt_NoOfCol.Text = (LayoutDet.TablePlaceholder.EndCol.Asc() - (LayoutDet.TablePlaceholder.StartCol.Asc() - 1)).ToString();
                cmb_HypCub.SelectedIndex = allLabels.FindIndex(p => p.FromHref == LayoutDet.LayoutHycHref);
            }
        }
    }
}
