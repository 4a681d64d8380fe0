/*
 * Shows, sets or clears the primary taxonomy element of an Excel cell, of its row or of its
 * column; the mode string passed to the constructor picks which. On load the form reads the active
 * cell, fetches label arcs, drops empty and abstract ones, binds them to a filterable list and
 * shows the tag already stored for that cell. Set New stores the selected element's href and role.
 * In row or column mode it writes them to a primary cell of the layout. In cell mode it uses a
 * worksheet name plus line-item data. Get re-targets the dialog to the active cell, and Clear
 * removes the stored tag. The handlers share ws, LayoutDetail, LabelArcValue and rangeName, which
 * Load and Get refresh before Set New or Clear read them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using TaxonomyLoader;
using ListView = System.Windows.Forms.ListView;
using MessageBox = System.Windows.Forms.MessageBox;
using iFile.Classes;
using Excel = Microsoft.Office.Interop.Excel;
using iFile.Package;
using System.Reflection;
using System.Windows;
using Placeholder = iFile.iFileCore.Classes.Placeholder;
using ExtensionMethods = iFile.Classes.ExtensionMethods;
using CustomLineItem = iFile.iFileCore.Classes.CustomLineItem;

namespace iFile.ProjectCreator
{
    public partial class AddPrimaryTag : System.Windows.Forms.Form
    {
        /// <summary>
        /// Single dialog handed out by GetInstance.
        /// </summary>
        public static AddPrimaryTag PrimTag = null;

        /// <summary>
        /// Any dialog already held in PrimTag is closed and replaced, so at most one dialog made
        /// through this method is open at a time.
        /// </summary>
        public static AddPrimaryTag GetInstance(string primaryTag, LayoutDetails LytDt)
        {
            if (PrimTag == null)
            {
                PrimTag = new AddPrimaryTag(primaryTag, LytDt);
            }
            else
            {
                PrimTag.Close();
                PrimTag = new AddPrimaryTag(primaryTag, LytDt);
            }
            return PrimTag;
        }

        LayoutDetails LayoutDetail = null;
        TaxonomyManaging Taxonomy = new TaxonomyManaging();
        /// <summary>
        /// Captured when the form is built, so every read and write below targets the sheet that
        /// was active at construction.
        /// </summary>
        Excel.Worksheet ws = CommonData._WORKBOOK.ActiveSheet as Excel.Worksheet;
        /// <summary>
        /// Created in code rather than in the designer; Load docks it inside prpGrdPnl.
        /// </summary>
        ReadOnlyPropertyGrid propertyGrid1 = new ReadOnlyPropertyGrid();
        List<LabelArc> LabelArcValue = new List<LabelArc>();
        string rangeName = "";
        /// <summary>
        /// Expected values are "SetPrElRow", "SetPrElCol" or "SetPrElCell"; any other value leaves
        /// the default title and makes Set New and Clear do nothing after their prompts.
        /// </summary>
        string SetPrimaryTagFor = "";
        /// <summary>
        /// InitializeComponent must run first so the controls exist before Load and the handlers
        /// touch them.
        /// </summary>
        public AddPrimaryTag(string primaryTag ,LayoutDetails LytDt)
        {
            this.InitializeComponent();
            this.SetPrimaryTagFor = primaryTag;
            LayoutDetail = LytDt;
        }

        private void AddPrimaryTag_Load(object sender, EventArgs e)
        {
            try
            {
                Microsoft.Office.Interop.Excel.Range tempCell = CommonData._WORKBOOK.Application.ActiveCell;

                // Column number turned into the text that, joined with the row, forms the address
                // kept in txt_CurrCell and later passed to ws.Range.
                string Col = ExtensionMethods.Chr(tempCell.Column);
                int Row = tempCell.Row;

                txt_CurrCell.Text = Col + Row;

                List<LabelArc> tempLabels = Taxonomy.GetLabelArcs("", "", "");

                prpGrdPnl.Controls.Add(propertyGrid1);
                propertyGrid1.HelpVisible = false;
                propertyGrid1.Dock = DockStyle.Fill;
                propertyGrid1.ReadOnly = true;
                propertyGrid1.ToolbarVisible = false;
                propertyGrid1.Width = this.Width;

                // Prunes in place: labels with empty text and labels whose element is abstract are
                // removed, and i is stepped back so the item shifted into slot i is checked too.
                // With four items and removal at index 1, old index 2 moves to 1 and is tested on
                // the next pass.
                for (int i = 0; i < tempLabels.Count(); i++)
                {
                    if (tempLabels[i].LabelValue == "")
                    {
                        tempLabels.RemoveAt(i);
                        i--;
                    }
                    else
                    {
                        string hrf = tempLabels[i].FromHref;
                        XsdElement el = Taxonomy.GetElementDetailByHref(hrf);
                        if (el.IsAbstract)
                        {
                            tempLabels.RemoveAt(i);
                            i--;
                        }
                    }
                }
                // Sorted alphabetically by label text, which is the order shown in the list and
                // kept in LabelArcValue.
                tempLabels = tempLabels.OrderBy(x => x.LabelValue).ToList();
                tempLabels.Distinct();

                list_SchemaElements.DataSource = tempLabels;
                list_SchemaElements.DisplayMember = "LabelValue";
                // Clears the selection that binding would otherwise place on the first item, so
                // nothing is preselected and the property grid stays empty.
                list_SchemaElements.SelectedIndex = -1;
                // Full pruned list kept so the filter box can rebuild subsets from it and restore
                // it when emptied.
                LabelArcValue = tempLabels;

                if (SetPrimaryTagFor == "SetPrElRow")
                {
                    this.Text = "Set Primary Element For Row";
                }
                if (SetPrimaryTagFor == "SetPrElCol")
                {
                    this.Text = "Set Primary Element For Column";
                }
                if (SetPrimaryTagFor == "SetPrElCell")
                {
                    this.Text = "Set Primary Element For Cell";
                }
                // Runs last so the title, the list and LabelArcValue are ready before the stored
                // tag is looked up against the labels.
                populateCurrPrimTag(Col, Row, tempLabels);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void btn_SetNewPrimaryTag_Click(object sender, EventArgs e)
        {
            try
            {
                // Acts on the cell captured by Load or the last Get, not on whatever cell is
                // active now.
                string range = txt_CurrCell.Text;

                Microsoft.Office.Interop.Excel.Range cell = ws.Range[range];
                string Col = cell.Column.Chr();
                int Row = cell.Row;

                Placeholder PlHolder = null;

                // Col, Row, PlHolder and LayoutDetail are passed by ref for the lookup; when it
                // reports false the handler returns without any message.
                if (!RightClickPopup.GetPlaceholderLayoutForActiveCell(ref Col, ref Row, ref PlHolder, ref LayoutDetail))
                { return; }

                // Primary tags are only handled for cells inside a "#TABLE#" placeholder.
                if (PlHolder.PlaceholderId == "#TABLE#")
                {
                    if (list_SchemaElements.SelectedIndex > -1)
                    {
                        if (MessageBox.Show("Do you want to Set the Primary Tag or the cell " + Col + Row + "?", "Confirmation Box", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            if (SetPrimaryTagFor == "SetPrElRow")
                            {
                                PrimaryElement pe = new PrimaryElement();
                                LabelArc el = list_SchemaElements.SelectedItem as LabelArc;

                                pe.ElHref = el.FromHref;
                                pe.LabelRole = el.Role;
                                // Row mode stores the encoded href and role in the layout's left
                                // primary column on the same row, e.g. column "B" and row 12 give
                                // "B12".
                                ws.Range[LayoutDetail.GetLeftPrimaryCol() + Row].Value2 = pe.GetElHrfLabRol();
                            }
                            if (SetPrimaryTagFor == "SetPrElCol")
                            {
                                PrimaryElement pe = new PrimaryElement();
                                LabelArc el = list_SchemaElements.SelectedItem as LabelArc;

                                pe.ElHref = el.FromHref;
                                pe.LabelRole = el.Role;
                                // Column mode stores it in the layout's top primary row under the
                                // same column.
                                ws.Range[Col + LayoutDetail.GetTopPrimaryRow()].Value2 = pe.GetElHrfLabRol();
                            }
                            if (SetPrimaryTagFor == "SetPrElCell")
                            {
                                LabelArc el = list_SchemaElements.SelectedItem as LabelArc;

                                CustomLineItem li = new CustomLineItem();
                                li.href = el.FromHref;
                                li.label = el.LabelValue;
                                li.labelRole = el.Role;

                                // rangeName was filled by populateCurrPrimTag when a worksheet
                                // name already points at this cell; that name is reused instead of
                                // adding another.
                                if (rangeName != "")
                                {
                                    li.RangeName = rangeName;
                                    li.SheetID = ws.Name;
                                }
                                else
                                {
                                    // New name built from cell, current name count and today's
                                    // date in ddMMyyyy form, e.g. cell C12 on a sheet with 5 names
                                    // gives "fn_C12_5_" followed by the date.
                                    li.RangeName = "fn_" + Col + Row + "_" + ws.Names.Count + "_" + DateTime.Now.ToString("ddMMyyyy");
                                    Microsoft.Office.Interop.Excel.Range cells = ws.get_Range(Col + Row);
                                    ws.Names.Add(li.RangeName, cells, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                                    li.SheetID = ws.Name;
                                }

                                // Existing line-item data for the named cell is loaded, then its
                                // href, label and role are overwritten with the selection.
                                CustomLineItem licell = CustomLineItem.GetLineItemData(li.SheetID, li.RangeName, Row, Col, ref ws);
                                licell.href = li.href;
                                licell.label = li.label;
                                licell.labelRole = li.labelRole;

                                cell = ws.get_Range(Col + Row);

                                // The CommentData entry for the cell is set only when saving the
                                // line item reports success.
                                if (li.SetLineItems(licell))
                                    CommentData.SetPrimaryElement(ref cell, el.LabelValue);                                            
                            }
                        }
                    }
                    else
                        MessageBox.Show("Please Select the Primary Tag from the List.");
                }
                else
                {
                    MessageBox.Show("Please Select the cell from table Placeholder");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// An empty box restores the full list; otherwise the list is narrowed to labels that
        /// contain every space-separated word.
        /// </summary>
        private void txt_SearchPrim_TextChanged_1(object sender, EventArgs e)
        {
            string text = txt_SearchPrim.Text;
            if (text.Length == 0)
            {
                // DataSource is reset to null before rebinding so the ListBox rebinds even when
                // the same list object is assigned again.
                list_SchemaElements.DataSource = null;
                list_SchemaElements.DataSource = LabelArcValue;
                list_SchemaElements.DisplayMember = "LabelValue";
                list_SchemaElements.SelectedIndex = -1;
            }
            else
            {
                string Upi = text.ToUpper();
                List<string> splParents = Upi.Split(' ').ToList();

                List<LabelArc> items = LabelArcValue;
                foreach (string spls in splParents)
                {
                    // Each word narrows the previous result, compared in upper case so matching
                    // ignores case. "total assets" keeps "Total current assets" and drops "Total
                    // liabilities". Double spaces produce empty words, which every label contains,
                    // so they filter nothing.
                    items = items.FindAll(p => p.LabelValue.ToUpper().Contains(spls));
                }

                list_SchemaElements.DataSource = null;
                list_SchemaElements.DataSource = items;
                list_SchemaElements.DisplayMember = "LabelValue";
                list_SchemaElements.SelectedIndex = -1;
            }
        }

        /// <summary>
        /// Deletes the stored tag for the current cell in the active mode after a confirmation,
        /// then blanks the three display boxes.
        /// </summary>
        private void btn_Clear_Click(object sender, EventArgs e)
        {
            string range = txt_CurrCell.Text;

            Microsoft.Office.Interop.Excel.Range cell = ws.Range[range];
            // Tooltips set by populateCurrPrimTag are dropped first so stale text doesn't stay on
            // the cleared boxes.
            toolTip1.RemoveAll();
            string Col = cell.Column.Chr();
            int Row = cell.Row;
            LayoutEditorBL layoutEditorBL = new LayoutEditorBL();
            // Unlike Set New, the placeholder is resolved through CheckLayout and
            // GetPlaceholderForCell; if CheckLayout fails nothing happens and no message is shown.
            if (CommonData.CheckLayout(ref ws, ref cell, ref LayoutDetail))
            {
                Placeholder PlHolder = layoutEditorBL.GetPlaceholderForCell(Col, Row, ref LayoutDetail);
                if (PlHolder.PlaceholderId == "#TABLE#")
                {
                    if (MessageBox.Show("Do you want to Delete the Primary Tag?", "Confirmation Box", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        if (SetPrimaryTagFor == "SetPrElRow")
                        {
                            // Blanking the left primary column cell of the row removes the
                            // row-level tag.
                            ws.Range[LayoutDetail.GetLeftPrimaryCol() + Row].Value2 = null;
                            MessageBox.Show("Primary Tag For entire Row deleted Succussfully");
                        }
                        if (SetPrimaryTagFor == "SetPrElCol")
                        {
                            ws.Range[Col + LayoutDetail.GetTopPrimaryRow()].Value2 = null;
                            MessageBox.Show("Primary Tag For Entire Column deleted Succussfully"); 
                        }
                        if (SetPrimaryTagFor == "SetPrElCell")
                        {
                            CustomLineItem cLi = new CustomLineItem();
                            // For cell mode the CommentData entry is removed only when
                            // DeleteLineItems reports success.
                            if (cLi.DeleteLineItems(Row, Col, ref ws))
                            {
                                MessageBox.Show("Custom Primary Tag deleted Succussfully");
                                CommentData.RemovePrimaryElement(ref cell);
                            }           
                        }
                        txt_CurrLabel.Text = "";
                        txt_CurrPriTag.Text = "";
                        txt_CurrLblRole.Text = "";
                    }

                }
                else
                {
                    MessageBox.Show("Please Select the cell from table Placeholder");
                }
            }
        }

        /// <summary>
        /// Shows the taxonomy element details of the selected label; the grid is cleared first so a
        /// selection of -1 leaves it empty.
        /// </summary>
        private void list_SchemaElements_SelectedValueChanged(object sender, EventArgs e)
        {
            propertyGrid1.SelectedObject = null;
            if (list_SchemaElements.SelectedIndex >= 0)
            {
                LabelArc el = list_SchemaElements.SelectedItem as LabelArc;

                XsdElement e1 = Taxonomy.GetElementDetailByHref(el.FromHref);
                propertyGrid1.SelectedObject = e1;
            }
        }

        /// <summary>
        /// Reads the tag already stored for the cell in the active mode and shows its href, label
        /// and role, enabling Clear when one is found.
        /// </summary>
        private void populateCurrPrimTag(string Col, int Row, List<LabelArc> LabelArcs)
        {
            if (SetPrimaryTagFor == "SetPrElRow")
            {

                if (ws.get_Range(LayoutDetail.GetLeftPrimaryCol() + Row).Value2 != null)
                {
                    PrimaryElement pel = new PrimaryElement();
                    // The stored text is decoded back into href and role by SetElHrfLabRol.
                    string Tag = ws.get_Range(LayoutDetail.GetLeftPrimaryCol() + Row).Value2.ToString();
                    try
                    {
                        pel.SetElHrfLabRol(Tag);

                        txt_CurrPriTag.Text = pel.ElHref;
                        toolTip1.SetToolTip(txt_CurrPriTag, pel.ElHref);
                        // Find returns null when no label matches both href and role; reading
                        // LabelValue then throws, and the catch reports the element as missing
                        // from the taxonomy.
                        string ToolTipText = LabelArcs.Find(p => p.FromHref == pel.ElHref && p.Role == pel.LabelRole).LabelValue;
                        txt_CurrLabel.Text = ToolTipText;
                        toolTip1.SetToolTip(txt_CurrLabel, ToolTipText);
                        txt_CurrLblRole.Text = pel.LabelRole;
                        toolTip1.SetToolTip(txt_CurrLblRole, pel.LabelRole);
                        btn_Clear.Enabled = true;
                    }
                    catch
                    {
                        MessageBox.Show("Primary element is not present in the taxonomy");
                    }
                }
            }
            if (SetPrimaryTagFor == "SetPrElCol")
            {
                if (ws.get_Range(Col + LayoutDetail.GetTopPrimaryRow()).Value2 != null)
                {
                    PrimaryElement pel = new PrimaryElement();
                    string Tag = ws.get_Range(Col + LayoutDetail.GetTopPrimaryRow()).Value2.ToString();
                    try
                    {
                        pel.SetElHrfLabRol(Tag);

                        txt_CurrPriTag.Text = pel.ElHref;
                        toolTip1.SetToolTip(txt_CurrPriTag, pel.ElHref);
                        string ToolTipText = LabelArcs.Find(p => p.FromHref == pel.ElHref && p.Role == pel.LabelRole).LabelValue;
                        txt_CurrLabel.Text = ToolTipText;
                        toolTip1.SetToolTip(txt_CurrLabel, ToolTipText);
                        txt_CurrLblRole.Text = pel.LabelRole;
                        toolTip1.SetToolTip(txt_CurrLblRole, pel.LabelRole);
                        btn_Clear.Enabled = true;
                    }
                    catch
                    {
                        MessageBox.Show("Primary element is not present in the taxonomy");
                    }
                }
            }
            if (SetPrimaryTagFor == "SetPrElCell")
            {
                this.Text = "Set Primary Element For Cell";
                // Reset so a name found for an earlier cell isn't reused by Set New for this one.
                rangeName = "";
                // Scans the sheet's names for one whose range starts at this cell, matched by row
                // and column text.
                foreach (Microsoft.Office.Interop.Excel.Name nm in ws.Names)
                {
                    if (nm != null)
                    {
                        try
                        {
                            Microsoft.Office.Interop.Excel.Range r1 = nm.RefersToRange;

                            if (r1.Cells.Row == Row && r1.Cells.Column.Chr() == Col)
                            {
                                // Only the part after '!' is kept, as sheet-scoped names carry a
                                // sheet prefix. A name without '!' or without a range throws,
                                // which the empty catch swallows so the scan moves on.
                                rangeName = nm.Name.Split('!')[1];
                                break;
                            }
                        }
                        catch { }
                    }
                }

                // Line-item data is read through the found name, and the three boxes show its
                // label, href and role.
                if (rangeName != "" && rangeName != null)
                {
                    CustomLineItem licell = CustomLineItem.GetLineItemData(ws.Name, rangeName, Row, Col, ref ws);

                    txt_CurrLabel.Text = licell.label;
                    txt_CurrPriTag.Text = licell.href;
                    txt_CurrLblRole.Text = licell.labelRole;
                    btn_Clear.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Re-targets the dialog to the cell active now; the boxes are blanked before repopulating
        /// so values from the previous cell don't remain when no tag is stored.
        /// </summary>
        private void btn_Get_Click(object sender, EventArgs e)
        {
            Microsoft.Office.Interop.Excel.Range tempCell = (CommonData._WORKBOOK.ActiveSheet as Microsoft.Office.Interop.Excel.Worksheet).Application.ActiveCell;

            string Col = ExtensionMethods.Chr(tempCell.Column);
            int Row = tempCell.Row;

            Placeholder PlHolder = null;

            // The boxes and txt_CurrCell change only when the placeholder lookup succeeds;
            // otherwise the dialog keeps its previous cell.
            if (RightClickPopup.GetPlaceholderLayoutForActiveCell(ref Col, ref Row, ref PlHolder, ref LayoutDetail))
            {
                txt_CurrCell.Text = Col + Row;

                txt_CurrLabel.Text = "";
                txt_CurrPriTag.Text = "";
                txt_CurrLblRole.Text = "";

                populateCurrPrimTag(Col, Row, LabelArcValue);
            }
        }
    }
}
