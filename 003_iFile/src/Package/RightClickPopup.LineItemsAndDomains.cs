/*
 * Handlers for the context pane that add, delete, inspect or reorder line items and domain members
 * in a layout on the active Excel worksheet. Each handler first passes CheckDoubleClick, refuses
 * the configured startup sheet, and calls GetPlaceholderLayoutForActiveCell to resolve the active
 * cell into a column string, a row number, its Placeholder and the sheet's LayoutDetails. It then
 * checks the placeholder id ("#PRIM#" for line items, "#DOM#" for domains) and reads labels and
 * stored hrefs from the sheet. Work is handed on to AddItem classes, detail dialogs or
 * LayoutEditorBL. Handlers that edit rows unlock the sheets before editing and lock them again
 * afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Microsoft.Office.Core;
using iFile.Classes;
using iFile.Project;
using Placeholder = iFile.iFileCore.Classes.Placeholder;

namespace iFile.Package
{
    partial class RightClickPopup
    {
        /// <summary>
        /// Deletes a line item the user added, for a cell in the primary placeholder. The element
        /// href comes from the primary column (vertical layouts) or the primary row (horizontal
        /// layouts). A marker cell just outside the layout must hold TextData.NewElementKey. A
        /// NewElement is then built and passed to LineItemProcessing.Delete.
        /// </summary>
        public void btnDelNewLineItem_Click(object sender, EventArgs e)
        {
            // When CheckDoubleClick returns false, the click is ignored with no message.
            if (!CheckDoubleClick())
                return;
            
            Microsoft.Office.Interop.Excel.Worksheet CurrentWk = CommonData._WORKBOOK.ActiveSheet as Microsoft.Office.Interop.Excel.Worksheet;
            // The startup sheet holds no layout, so every cell-based action here is refused on it.
            if (CurrentWk.Name == CommonData._PROJECTCONFIG.StartupSheet)
            {
                MessageBox.Show(LngLbl.Get("This option is not available for ") + " Startup Sheet");
                return;
            }
            
            string colPost = "";
            int rowNumber = 0;
            Placeholder pl = null;
            LayoutDetails ld = null;
            // On success, colPost is the column part of the cell address, rowNumber its row, pl
            // the placeholder and ld the layout. A false result means the cell or sheet could not
            // be resolved.
            bool bResult = GetPlaceholderLayoutForActiveCell(ref colPost, ref rowNumber, ref pl, ref ld);
            if (!bResult)
            {
                MessageBox.Show(LngLbl.Get("Invalid Cell or Sheet"));
                return;
            }

            // A row number of 0 means the active cell lies outside every layout placeholder.
            if (rowNumber == 0)
            {
                MessageBox.Show(LngLbl.Get("Please select a Cell that is part of layout"));
                return;
            }

            if (pl.PlaceholderId != "#PRIM#")
            {
                MessageBox.Show(LngLbl.Get("Please select a Cell in Primary placeholder only"));
                return;
            }
            
            // An empty label cell ends the handler silently, before any message or dialog.
            object vlu = ((Microsoft.Office.Interop.Excel.Worksheet)CurrentWk).get_Range(colPost + rowNumber).Value2;
            if (vlu == null)
            {
                return;
            }

            string strElHref = "";
            string strLabelValue= ((Microsoft.Office.Interop.Excel.Worksheet)CurrentWk).get_Range(colPost + rowNumber).Value2.ToString();
            bool bIsNewElement = false;
            // Vertical placeholder: the href is in the left primary column on the same row. The
            // marker sits one column past ld.EndCol on that row.
            if (ld.IsPlaceholderVertical(pl))
            {   
                strElHref = ((Microsoft.Office.Interop.Excel.Worksheet)CurrentWk).get_Range(ld.GetLeftPrimaryCol() + rowNumber).Value2.ToString();
                object objVlu = ((Microsoft.Office.Interop.Excel.Worksheet)CurrentWk).get_Range((ld.EndCol.Asc() + 1).Chr() + rowNumber).Value2;
                if (objVlu != null && objVlu.ToString() == TextData.NewElementKey)
                {
                    bIsNewElement = true;
                }
            }
            else
            {
                // Horizontal placeholder: the href is in the top primary row of the same column.
                // The marker is in row EndRow + 1, so with EndRow 40 and colPost "H" the cell
                // "H41" is read.
                strElHref = ((Microsoft.Office.Interop.Excel.Worksheet)CurrentWk).get_Range(colPost + ld.GetTopPrimaryRow()).Value2.ToString();
                object objVlu = ((Microsoft.Office.Interop.Excel.Worksheet)CurrentWk).get_Range(colPost + (ld.EndRow + 1)).Value2;
                if (objVlu != null && objVlu.ToString() == TextData.NewElementKey)
                {
                    bIsNewElement = true;
                }
            }

            // Only rows carrying the new-element marker count as user-added; every other line item
            // is refused.
            if (!bIsNewElement)
            {
                MessageBox.Show(LngLbl.Get("Cannot delete this lineitem as it is not added by the user"));
                return;
            }

            PrimaryElement pel = new PrimaryElement();
            // Parses the stored href string, after which pel.ElHref and pel.LabelRole are used
            // below.
            pel.SetElHrfLabRol(strElHref);
            TaxonomyViewer.NewElement ne = null;
            string strConceptNameDp = null;
            // Hrefs of user-created elements are looked up in the new-element repository. Any
            // other href is rebuilt from the taxonomy's XsdElement as a "PrimaryElement".
            if (pel.ElHref.IsHrefNewElement())
            {
                TaxonomyViewer.NewElementRep ner = new TaxonomyViewer.NewElementRep();
                ne = ner.GetNewElementDetailsByHref(pel.ElHref);
            }
            else
            {
                //find it from taxonomy 
                TaxonomyLoader.TaxonomyManaging tm = new TaxonomyLoader.TaxonomyManaging();
                TaxonomyLoader.XsdElement xe = tm.GetElementDetailByHref(pel.ElHref);
                ne = new TaxonomyViewer.NewElement();
                ne.ElName = xe.Name;
                ne.BalanceType = xe.Balance;
                ne.DataType = xe.Type;
                ne.ElType = "PrimaryElement";
                ne.PeriodType = xe.PeriodType;
                // The label is stored under the element's label role. It goes into ArabicLabels
                // when the taxonomy language is "ar", otherwise into Labels.
                if (TaxonomyLoader.TaxonomyManaging.language == "ar")
                {
                    ne.ArabicLabels = new Dictionary<string, string>();
                    ne.ArabicLabels.Add(pel.LabelRole, strLabelValue);
                }
                else
                {
                    ne.Labels = new Dictionary<string, string>();
                    ne.Labels.Add(pel.LabelRole, strLabelValue);
                }
                // strConceptNameDp is set only for taxonomy elements and stays null for
                // user-created ones when passed to Delete.
                strConceptNameDp = pel.ElHref;
            }

            // Only the repository lookup in the new-element branch can leave ne null here.
            if (ne == null)
            {
                MessageBox.Show(LngLbl.Get("Cannot find schema element for ") + pel.ElHref);
                return;
            }

            AddItem.LineItemProcessing lip = new AddItem.LineItemProcessing();
            lip.Delete(ne, strLabelValue, ld, CurrentWk, strConceptNameDp);
        }

        /// <summary>
        /// Opens the NewDomain dialog to add a member to the dimension of a domain placeholder,
        /// after a Yes/No confirmation that names the dimension.
        /// </summary>
        public void btnAddDom_Click(object sender, EventArgs e)
        {
            if (!CheckDoubleClick())
                return;
            
            Microsoft.Office.Interop.Excel.Worksheet CurrentWk = CommonData._WORKBOOK.ActiveSheet as Microsoft.Office.Interop.Excel.Worksheet;
            if (CurrentWk.Name == CommonData._PROJECTCONFIG.StartupSheet)
            {
                MessageBox.Show(LngLbl.Get("This option is not available for ") + " Startup Sheet");
                return;
            }
            
            string colPost = "";
            int rowNumber = 0;
            Placeholder pl = null;
            LayoutDetails ld = null;
            bool bResult = GetPlaceholderLayoutForActiveCell(ref colPost, ref rowNumber, ref pl, ref ld);
            if (!bResult)
            {
                MessageBox.Show(LngLbl.Get("Invalid Cell or Sheet"));
                return;
            }

            if (rowNumber == 0)
            {
                MessageBox.Show(LngLbl.Get("Please select a Cell that is part of layout"));
                return;
            }

            if (pl.PlaceholderId != "#DOM#")
            {
                MessageBox.Show(LngLbl.Get("Please select a Cell in Domain placeholder only"));
                return;
            }

            //Hypercube | dimension
            string s = ld.GetHycDimensionForDomainPlaceholder(pl,ref CurrentWk);
            // The combined string is split with DomainElement.S_HycDimDom as a regular-expression
            // pattern. Part 0 is the hypercube and part 1 is passed on as the parent member, so
            // the separator must be present.
            string strHyc = Regex.Split(s, DomainElement.S_HycDimDom)[0];
            string strParentMember = Regex.Split(s, DomainElement.S_HycDimDom)[1];
            string strDimensionLabel = "";
            // The dimension label is a header cell. For vertical placeholders it is in the row
            // just above the table, in the placeholder's column. For horizontal ones it is in the
            // column just left of the table, in the placeholder's row.
            if (ld.IsPlaceholderVertical(pl))
                strDimensionLabel = ((Microsoft.Office.Interop.Excel.Worksheet)CurrentWk).get_Range(pl.StartCol + (ld.TablePlaceholder.StartRow - 1)).Value2.ToString();
            else
                strDimensionLabel = ((Microsoft.Office.Interop.Excel.Worksheet)CurrentWk).get_Range((ld.TablePlaceholder.StartCol.Asc() - 1).Chr() + pl.StartRow).Value2.ToString();


            // A YesNo box can return only Yes or No, so any answer other than No opens the dialog.
            if (MessageBox.Show(LngLbl.Get("Do you want to add new domain for Dimension '") + strDimensionLabel + "'?",
                LngLbl.Get("Confirm Add Domain"), MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.No)
                return;

            AddItem.NewDomain ai = new AddItem.NewDomain(pl, ld, ref CurrentWk, strParentMember, strHyc);
            ai.ShowDialog();
        }

        /// <summary>
        /// Deletes a user-added domain member shown in the active cell. It finds the member's href
        /// among the domain hrefs stored for that row or column, then matches it against the
        /// repository's user-added domains before calling DeleteDomain.Delete.
        /// </summary>
        public void btnDelCurrDom_Click(object sender, EventArgs e)
        {
            if (!CheckDoubleClick())
                return;
            Microsoft.Office.Interop.Excel.Worksheet CurrentWk = CommonData._WORKBOOK.ActiveSheet as Microsoft.Office.Interop.Excel.Worksheet;
            if (CurrentWk.Name == CommonData._PROJECTCONFIG.StartupSheet)
            {
                MessageBox.Show(LngLbl.Get("This option is not available for ") + " Startup Sheet");
                return;
            }
            string colPost = "";
            int rowNumber = 0;
            Placeholder pl = null;
            LayoutDetails ld = null;
            bool bResult = GetPlaceholderLayoutForActiveCell(ref colPost, ref rowNumber, ref pl, ref ld);

            if (!bResult)
            {
                MessageBox.Show(LngLbl.Get("Invalid Cell or Sheet"));
                return;
            }

            if (rowNumber == 0)
            {
                MessageBox.Show(LngLbl.Get("Please select a Cell that is part of layout"));
                return;
            }

            if (pl.PlaceholderId != "#DOM#")
            {
                MessageBox.Show(LngLbl.Get("Please select a Cell in Domain placeholder only"));
                return;
            }

            object vlu = ((Microsoft.Office.Interop.Excel.Worksheet)CurrentWk).get_Range(colPost + rowNumber).Value2;
            if (vlu == null)
            {
                return;
            }

            // The same hypercube and dimension split as in btnAddDom_Click. Here part 1 is kept as
            // the dimension, which is later stored in ParentDim.
            string strHycDim = ld.GetHycDimensionForDomainPlaceholder(pl,ref CurrentWk);
            string strHyc = Regex.Split(strHycDim, DomainElement.S_HycDimDom)[0];
            string strDim = Regex.Split(strHycDim, DomainElement.S_HycDimDom)[1];

            string strHref = "";
            string strLabel = ((Microsoft.Office.Interop.Excel.Worksheet)CurrentWk).get_Range(colPost + rowNumber).Value2.ToString();
            // The domain href cell can hold several domains, one per domain placeholder. i becomes
            // the ordinal of pl among the "#DOM#" left placeholders, matched by StartCol. With
            // left placeholders DOM at A, PRIM at B and DOM at C, a cell under C gives i = 1, so
            // deList[1] is used.
            if (ld.IsPlaceholderVertical(pl))
            {
                string strDomainHrefCol = ((Microsoft.Office.Interop.Excel.Worksheet)CurrentWk).get_Range(ld.GetLeftDomainCol() + rowNumber).Value2.ToString();
                List<DomainElement> deList = DomainElement.GetDomainList(strDomainHrefCol);
                int i = -1;
                foreach (Placeholder pl1 in ld.LeftPlaceholders())
                {
                    if (pl1.PlaceholderId == "#DOM#")
                    {
                        i++;
                        if (pl1.StartCol == pl.StartCol)
                        {
                            break;
                        }
                    }
                }
                strHref = deList[i].DomHref;
            }
            else if (ld.IsPlaceholderHorizontal(pl))
            {
                string strDomainHrefRow = ((Microsoft.Office.Interop.Excel.Worksheet)CurrentWk).get_Range(colPost + ld.GetTopDomainRow()).Value2.ToString();
                List<DomainElement> deList = DomainElement.GetDomainList(strDomainHrefRow);

                int i = - 1 ;
                foreach (Placeholder pl1 in ld.TopPlaceholders())
                {
                    if (pl1.PlaceholderId == "#DOM#")
                    {
                        i++;
                        if (pl1.StartRow == pl.StartRow)
                        {
                            break;
                        }
                    }
                }
                strHref = deList[i].DomHref;
            }

            TaxonomyViewer.NewElementRep ner = new TaxonomyViewer.NewElementRep();
            List<TaxonomyViewer.NewElement> ne = ner.GetDomainElements();

            // A null or empty repository list means no domains were ever added by the user.
            if (ne == null || ne.Count == 0)
            {
                MessageBox.Show(LngLbl.Get("No user-added domains found"));
                return;
            }

            TaxonomyViewer.NewElement ne1 = null;
            // The first user-added domain with the same href is taken. With no match, the member
            // belongs to the taxonomy and is refused.
            foreach (var i in ne)
            {
                if (i.ElHref == strHref)
                {
                    ne1 = i;
                    break;
                }
            }
            if (ne1 == null)
            {
                MessageBox.Show(LngLbl.Get("Cannot delete this domain as it is not added by the user"));
                return;
            }
            // Parent dimension and hypercube are set on the repository object before Delete, since
            // the deletion acts within that hypercube and dimension.
            ne1.ParentDim = strDim;
            ne1.ParentHyc = strHyc;
            AddItem.DeleteDomain dd = new AddItem.DeleteDomain();
            dd.Delete(ne1, strLabel, ld, CurrentWk);
        }

        /// <summary>
        /// Removes a dimension from a vertical layout by deleting the table rows that carry a value
        /// in its domain column. It applies only to the domain column directly left of the table,
        /// and only when more than one domain placeholder exists on the left.
        /// </summary>
        public void btnShwHidDom_Click(object sender, EventArgs e)
        {
            if (!CheckDoubleClick())
                return;
            Microsoft.Office.Interop.Excel.Worksheet CurrentWk = CommonData._WORKBOOK.ActiveSheet as Microsoft.Office.Interop.Excel.Worksheet;
            if (CurrentWk.Name == CommonData._PROJECTCONFIG.StartupSheet)
            {
                MessageBox.Show(LngLbl.Get("This option is not available for Startup Sheet"));
                return;
            }
            
            string colPost = "";
            int rowNumber = 0;
            Placeholder pl = null;
            LayoutDetails ld = null;
            bool bResult = GetPlaceholderLayoutForActiveCell(ref colPost, ref rowNumber, ref pl, ref ld);

            if (!bResult)
            {
                MessageBox.Show(LngLbl.Get("Invalid Cell or Sheet"));
                return;
            }

            if (rowNumber == 0)
            {
                MessageBox.Show(LngLbl.Get("Please select a Cell that is part of layout"));
                return;
            }

            if (pl.PlaceholderId != "#DOM#")
            {
                MessageBox.Show(LngLbl.Get("Please select a Cell in Domain placeholder only"));
                return;
            }

            if (!ld.IsPlaceholderVertical(pl))
            {
                MessageBox.Show(LngLbl.Get("Cannot reset the dimension for horizontal placeholders"));
                return;
            }

            // The last domain placeholder is the one in the column just before the table's start
            // column.
            if (pl.StartCol != (ld.TablePlaceholder.StartCol.Asc() - 1).Chr())
            {
                MessageBox.Show(LngLbl.Get("This option is available for last domain placeholder only"));
                return;
            }

            // Counts the "#DOM#" left placeholders. A single one is the first dimension and cannot
            // be removed here.
            int TotalDom = 0;
            foreach (Placeholder pl2 in ld.LeftPlaceholders())
            {
                if (pl2.PlaceholderId == "#DOM#")
                {
                    TotalDom++;
                }
            }

            if (TotalDom == 1)
            {
                MessageBox.Show(LngLbl.Get("This option is not available for first domain placeholder"));
                return;
            }

            string strDimensionLabel = ((Microsoft.Office.Interop.Excel.Worksheet)CurrentWk).get_Range(pl.StartCol + (ld.TablePlaceholder.StartRow - 1)).Value2.ToString();

            if (MessageBox.Show(LngLbl.Get("Confirm Removing Dimension ") + strDimensionLabel + LngLbl.Get(" from layout?")
                + Environment.NewLine + LngLbl.Get("Please note this action cannot be undone"),
                LngLbl.Get("Confirm Delete Dimension"), MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.No)
                return;

            
            LayoutEditorBL leb = new LayoutEditorBL();
            int del = 0;
            Startup sp = new Startup();
            // Sheets are unlocked before rows are deleted and relocked at the end on both
            // outcomes.
            sp.UnlockAllSheets(CurrentWk.Name);
            if (ld.IsPlaceholderVertical(pl))
            {
                // Reads the placeholder column across every table row as a 1-based two-dimensional
                // array, read as (row, 1) below.
                Array ary = CommonData.ReadAllValues(((Microsoft.Office.Interop.Excel.Worksheet)CurrentWk).get_Range(pl.StartCol + ld.TablePlaceholder.StartRow, pl.StartCol + ld.TablePlaceholder.EndRow));
                bool bUnique = true;
                string strFirst = "";
                // Checks whether all rows share one value, with null counted as "". If the column
                // holds a single member, the dimension cannot be cleared and the user is pointed
                // to delete domain.
                for (int i = 1; i <= ary.Length; i++)
                {
                    object o = ary.GetValue(i, 1);
                    string v = "";
                    if (o != null)
                        v = o.ToString();
                    if (i == 1)
                    {
                        strFirst = v;
                        continue;
                    }
                    if (v != strFirst)
                    {
                        bUnique = false;
                        break;
                    }
                }
                if (bUnique)
                {
                    MessageBox.Show(LngLbl.Get("Cannot clear the dimension. Please use delete domain option"));
                }
                else
                {
                    // Every row whose cell in this column is non-null is deleted. Each deletion
                    // shifts later rows up by one, so del is subtracted. With StartRow 10 and
                    // values at i = 2 and 3, row 11 is deleted twice: first the original row, then
                    // the row that moved into it.
                    for (int i = 1; i <= ary.Length; i++)
                    {
                        object o = ary.GetValue(i, 1);
                        if (o != null)
                        {
                            leb.DeleteRowsFromTable(1, ref CurrentWk, ld.TablePlaceholder.StartRow + i - 1 - del, ld.TablePlaceholder.StartCol, false);
                            del++;
                        }
                    }
                    // The end row shrinks by the deleted count before the layout details are
                    // re-read and the layout is reformatted.
                    ld.EndRow = ld.EndRow - del;
                    leb.GetLayoutDetailsFromLayoutCordinates(ref CurrentWk, ref ld, true);
                    leb.ReFormatLayout(ld, ref CurrentWk);
                    MessageBox.Show(LngLbl.Get("Dimension cleared successfully"));
                }
            }

            sp.LockAllSheets(CurrentWk.Name);
        }

        /// <summary>
        /// Shows the TaxonomyElementDetails dialog for the line item or domain member in the active
        /// cell, built from the href stored for that row or column.
        /// </summary>
        private void btnXbrlDetails_Click(object sender, EventArgs e)
        {
            if (!CheckDoubleClick())
                return;
            Microsoft.Office.Interop.Excel.Worksheet CurrentWk = CommonData._WORKBOOK.ActiveSheet as Microsoft.Office.Interop.Excel.Worksheet;
            if (CurrentWk.Name == CommonData._PROJECTCONFIG.StartupSheet)
            {
                MessageBox.Show(LngLbl.Get("This option is not available for Startup Sheet"));
                return;
            }

            string colPost = "";
            int rowNumber = 0;
            Placeholder pl = null;
            LayoutDetails ld = null;
            bool bResult = GetPlaceholderLayoutForActiveCell(ref colPost, ref rowNumber, ref pl, ref ld);

            if (!bResult)
            {
                MessageBox.Show(LngLbl.Get("Invalid Cell or Sheet"));
                return;
            }

            if (rowNumber == 0)
            {
                MessageBox.Show(LngLbl.Get("Please select a Cell that is part of layout"));
                return;
            }

            if (pl.PlaceholderId != "#DOM#" && pl.PlaceholderId != "#PRIM#")
            {
                MessageBox.Show(LngLbl.Get("Please select a Cell in either Lineitem or Domain placeholder only"));
                return;
            }

            // ToNullString may yield null or ""; both end the handler silently.
            string lblValue = ((Microsoft.Office.Interop.Excel.Worksheet)CurrentWk).get_Range(colPost + rowNumber).Value2.ToNullString();
            if (lblValue == "" || lblValue == null)
                return;

            if (pl.PlaceholderId == "#PRIM#")
            {
                string p = "";
                if (ld.IsPlaceholderVertical(pl))
                    p = ((Microsoft.Office.Interop.Excel.Worksheet)CurrentWk).get_Range(ld.GetLeftPrimaryCol() + rowNumber).Value2.ToNullString();
                else
                    p = ((Microsoft.Office.Interop.Excel.Worksheet)CurrentWk).get_Range(colPost + ld.GetTopPrimaryRow()).Value2.ToNullString();
                // A missing href cell also ends the handler without a message.
                if (p == null || p == "")
                    return;
                PrimaryElement pe = new PrimaryElement();
                pe.SetElHrfLabRol(p);
                
                iFile.iFileCore.UI.Forms.TaxonomyElementDetails fls = new iFile.iFileCore.UI.Forms.TaxonomyElementDetails(pe, lblValue);
                fls.ShowDialog();

            }
            else if (pl.PlaceholderId == "#DOM#")
            {
                string p = "";
                if (ld.IsPlaceholderVertical(pl))
                    p = ((Microsoft.Office.Interop.Excel.Worksheet)CurrentWk).get_Range(ld.GetLeftDomainCol() + rowNumber).Value2.ToNullString();
                else
                    p = ((Microsoft.Office.Interop.Excel.Worksheet)CurrentWk).get_Range(colPost + ld.GetTopDomainRow()).Value2.ToNullString();
                if (p == null || p == "")
                    return;
                // The domain href cell lists one domain per domain placeholder.
                // GetCurrentDomainPosition picks this placeholder's entry.
                int P = ld.GetCurrentDomainPosition(pl);
                DomainElement de = DomainElement.GetDomainList(p)[P];
                iFile.iFileCore.UI.Forms.TaxonomyElementDetails fls = new iFile.iFileCore.UI.Forms.TaxonomyElementDetails(de, lblValue);
                fls.ShowDialog();
            }

        }

        /// <summary>
        /// Hides the task-pane command bar and removes every control from the actions pane. ToList
        /// takes a snapshot, so removing controls does not change the collection being enumerated.
        /// </summary>
        public static void DeleteFromActionPane()
        {
            CommonData._WORKBOOK.Application.CommandBars[iFileConstants.TaskPane].Visible = false;
            foreach (System.Windows.Forms.Control c in CommonData._WORKBOOK.ActionsPane.Controls.Cast<System.Windows.Forms.Control>().ToList())
            {
                CommonData._WORKBOOK.ActionsPane.Controls.Remove(c);
            }
        }

        /// <summary>
        /// Shows the actions pane docked on the right at width 350 and replaces its contents with a
        /// new RightClickPopup. After Clear, the new control is the only one, so Controls[0] is
        /// that control.
        /// </summary>
        public static void AddToActionPane()
        {
            CommonData._WORKBOOK.ActionsPane.Visible = true;
            CommonData._WORKBOOK.Application.DisplayDocumentActionTaskPane = true;
            CommonData._WORKBOOK.Application.CommandBars[iFileConstants.TaskPane].Visible = true;
            CommonData._WORKBOOK.Application.CommandBars[iFileConstants.TaskPane].Position = MsoBarPosition.msoBarRight;
            CommonData._WORKBOOK.Application.CommandBars[iFileConstants.TaskPane].Width = 350;
            CommonData._WORKBOOK.ActionsPane.Controls.Clear();
            CommonData._WORKBOOK.ActionsPane.Controls.Add(new RightClickPopup());
            CommonData._WORKBOOK.ActionsPane.Controls[0].Dock = System.Windows.Forms.DockStyle.Fill;
            CommonData._WORKBOOK.ActionsPane.Controls[0].BringToFront();
        }

        /// <summary>
        /// With "More Options", the standard toolbox is added only while the "Task Pane" command
        /// bar is hidden. Any other text adds it unconditionally.
        /// </summary>
        public static void ShowMoreOptions(string textToDisplay)
        {
            if (textToDisplay == "More Options")
            {
                if (!CommonData._WORKBOOK.Application.CommandBars["Task Pane"].Visible)
                {
                    StandardToolBox.AddStandardToolbox();
                    // AddToolbox runs only when no control keyed "StandardToolBox" is already in
                    // the actions pane, so the toolbox is not added twice.
                    if (!CommonData._WORKBOOK.ActionsPane.Controls.ContainsKey("StandardToolBox"))
                    {
                        StandardToolBox.AddToolbox();
                    }
                }
            }
            else
            {
                StandardToolBox.AddStandardToolbox();
                if (!CommonData._WORKBOOK.ActionsPane.Controls.ContainsKey("StandardToolBox"))
                {
                    StandardToolBox.AddToolbox();
                }
            }
        }

        /// <summary>
        /// Opens the DeleteLineitem dialog without resolving the active cell. It also requires the
        /// application's active workbook to be this workbook, compared by name.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            if (!CheckDoubleClick())
                return;
            if (CommonData._WORKBOOK.Application.ActiveWorkbook.Name != CommonData._WORKBOOK.Name)
                return;
            Microsoft.Office.Interop.Excel.Worksheet CurrentWk = CommonData._WORKBOOK.ActiveSheet as Microsoft.Office.Interop.Excel.Worksheet;
            if (CurrentWk.Name == CommonData._PROJECTCONFIG.StartupSheet)
            {
                MessageBox.Show(LngLbl.Get("This option is not available for ") + " Startup Sheet");
                return;
            }
          
            AddItem.DeleteLineitem dl = new AddItem.DeleteLineitem();
            dl.ShowDialog();
        }

        /// <summary>
        /// Moves a line item in a vertical layout, with the rows beneath it, above the nearest
        /// earlier element at the same indent level. It does this by cutting the rows and inserting
        /// them at that sibling's row.
        /// </summary>
        private void btnMoveup_Click(object sender, EventArgs e)
        {
            if (!CheckDoubleClick())
                return;
            Microsoft.Office.Interop.Excel.Worksheet CurrentWk = CommonData._WORKBOOK.ActiveSheet as Microsoft.Office.Interop.Excel.Worksheet;
            if (CurrentWk.Name == CommonData._PROJECTCONFIG.StartupSheet)
            {
                MessageBox.Show(LngLbl.Get("This option is not available for ") + " Startup Sheet");
                return;
            }
            string colPost = "";
            int rowNumber = 0;
            Placeholder pl = null;
            LayoutDetails ld = null;
            bool bResult = GetPlaceholderLayoutForActiveCell(ref colPost, ref rowNumber, ref pl, ref ld);
            if (!bResult)
            {
                MessageBox.Show(LngLbl.Get("Invalid Cell or Sheet"));
                return;
            }

            if (rowNumber == 0)
            {
                MessageBox.Show(LngLbl.Get("Please select a Cell that is part of layout"));
                return;
            }

            if (pl.PlaceholderId != "#PRIM#")
            {
                MessageBox.Show(LngLbl.Get("Please select a Cell in Primary placeholder only"));
                return;
            }

            object vlu = ((Microsoft.Office.Interop.Excel.Worksheet)CurrentWk).get_Range(colPost + rowNumber).Value2;
            if (vlu == null)
            {
                return;
            }

            string strLabelValue = ((Microsoft.Office.Interop.Excel.Worksheet)CurrentWk).get_Range(colPost + rowNumber).Value2.ToString();

            LayoutTaxonomy ts = new LayoutTaxonomy(ld);
            List<PrimaryElement> pelList = new List<PrimaryElement>();
            List<PrimaryElement> topPelList = new List<PrimaryElement>();
            bool bVertical = false;
            // Both lists are read, but only pelList, the left primary elements, drives the move
            // below.
            if (pl.PlaceholderId == "#PRIM#")
            {
                if (ld.IsPlaceholderVertical(pl))
                {
                    bVertical = true;
                    pelList = ts.GetLeftPrimaryElements(ref CurrentWk, pl);
                    if (pelList == null)
                        pelList = new List<PrimaryElement>();
                }
                else if (ld.IsPlaceholderHorizontal(pl))
                {
                    bVertical = false;
                    topPelList = ts.GetTopPrimaryElements(ref CurrentWk, pl);
                    if (topPelList == null)
                        topPelList = new List<PrimaryElement>();
                }
            }

            Startup sp = new Startup();
            // Protection and sheet locks are lifted before the cells are cut and inserted. Both
            // the early exit and the end restore them.
            Startup.UnProtect();
            sp.UnlockAllSheets(CurrentWk.Name);
            PrimaryElement pel = GetPlaceholderValue.GetPrimaryElementForCell(colPost, rowNumber, ref CurrentWk, ref ld, pl);
            // The element on the row above is compared with the selected one. A top-level item
            // with nothing above it cannot move.
            PrimaryElement parentPel = GetPlaceholderValue.GetPrimaryElementForCell(colPost, rowNumber - 1, ref CurrentWk, ref ld, pl);
            if (pel.IndentLevel == 0 && parentPel == null)
            {
                sp.LockAllSheets(CurrentWk.Name);
                Startup.Protect();
                return;
            }
            if (bVertical)
            {
                // When the row above has a smaller indent, it is the item's parent and nothing is
                // moved.
                if (!(parentPel.IndentLevel < pel.IndentLevel))
                {
                    List<PrimaryElement> sameLevelList = new List<PrimaryElement>();
                    PrimaryElement parentOfSameLevel = new PrimaryElement();
                    PrimaryElement nextUpperElementWithSelectedElement = new PrimaryElement();
                    GetSameLevelElementList(pelList, pel, ref sameLevelList);
                    GetExpansionOfElement(pelList, pel, ref nextUpperElementWithSelectedElement);
                    // cPel is the first same-level element with the selected label text.
                    PrimaryElement cPel = sameLevelList.Find(b => b.LabelValue == pel.LabelValue);
                    // parentOfSameLevel ends as the last same-level element, in list order, whose
                    // row is above cPel.
                    foreach (PrimaryElement sl in sameLevelList)
                    {
                        if (sl.LabelValue == cPel.LabelValue) continue;
                        if (cPel.Row > sl.Row)
                        {
                            parentOfSameLevel = sl;
                        }
                    }
                    // A null LabelValue is treated as meaning no earlier sibling was found, so
                    // nothing moves.
                    if (parentOfSameLevel.LabelValue != null)
                    {
                        int moveFrom = 0, moveTill = 0, moveTo = 0, moveToEnd = 0;
                        moveFrom = cPel.Row;
                        // The block runs from the item's row to the row before the element found
                        // by GetExpansionOfElement. Without that element, it runs to the row
                        // before EndRow.
                        if (nextUpperElementWithSelectedElement.LabelValue != null)
                            moveTill = nextUpperElementWithSelectedElement.Row - 1;
                        else
                            moveTill = ld.EndRow - 1;

                        moveTo = parentOfSameLevel.Row;
                        moveToEnd = parentOfSameLevel.Row;

                        Microsoft.Office.Interop.Excel.Range sourceRange = CurrentWk.get_Range(ld.GetActualStartCol() + moveFrom, ld.GetActualEndCol() + moveTill);
                        Microsoft.Office.Interop.Excel.Range destRange = CurrentWk.get_Range(ld.GetActualStartCol() + moveTo, ld.GetActualEndCol() + moveToEnd);

                        // Cutting rows 15–17 and inserting them at row 12 shifts the former rows
                        // 12–14 down to 15–17, across the layout's actual start and end columns.
                        destRange.Insert(Microsoft.Office.Interop.Excel.XlDirection.xlDown, sourceRange.Cut());
                    }
                }
            }
            sp.LockAllSheets(CurrentWk.Name);
            Startup.Protect();
        }
    }
}
