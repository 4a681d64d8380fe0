/*
 * Handles worksheet menu actions on layout cells: it shows taxonomy details for a line-item or
 * domain cell, deletes or adds domain combinations, saves them, and adds a custom date. Most
 * actions start with CheckDoubleClick, then use GetPlaceholderLayoutForActiveCell to turn the
 * active cell into a column, a row, a placeholder and a layout. They stop when the row is 0 or the
 * placeholder id is not the expected "#DOM#" or "#PRIM#". Deleting and typed-domain adding unlock
 * the sheet before editing and lock it again afterwards. Two recursive helpers walk PrimaryElement
 * trees.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using iFile.iFileCore.Classes;
using iFile.iFileCore.UI.Forms;
using iFile.iFileCore.UI.UserControls;

using iFile.iFileCustom.Utility;
using TaxonomyLoader;

namespace iFile.iFileCustom.Utility
{
    public partial class ActionToolMenu
    {

        /// <summary>
        /// Adds to prelList every element in the tree that has prelNew's IndentLevel and whose
        /// presentation arc in extLink has the same FromHref, that is, the same presentation
        /// parent. The search goes depth first. A matching element is added but its Children are
        /// not searched, and any other element is searched through its Children. prelNew itself is
        /// added if it appears in the tree.
        /// </summary>
        private void GetSameLevelElementList(List<PrimaryElement> PrimaryElements, PrimaryElement prelNew, ref List<PrimaryElement> prelList, string extLink)
        {
            // The parent href of the new element's arc is the reference that every candidate's arc
            // is compared against.
            PresentationArc parcCurrent = txm.GetPresentationArcForElement(extLink, prelNew.ElHref, prelNew.LabelRole);

            foreach (PrimaryElement prelLocal in PrimaryElements)
            {
                PresentationArc parcLocal = txm.GetPresentationArcForElement(extLink, prelLocal.ElHref, prelLocal.LabelRole);
                if (prelLocal.IndentLevel == prelNew.IndentLevel && parcLocal.FromHref == parcCurrent.FromHref)
                {
                    prelList.Add(prelLocal);
                }
                else
                {
                    this.GetSameLevelElementList(prelLocal.Children, prelNew, ref prelList, extLink);
                }
            }
        }

        /// <summary>
        /// Leaves prel at the element reached by following the last child at each level, because
        /// every recursive call overwrites prel. Example: A has children B (child D) and C, so prel
        /// becomes A, B, D, C and ends as C. If C has child E, it ends as E. With no children, prel
        /// is prelNew.
        /// </summary>
        private void GetExpansionOfElement(PrimaryElement prelNew, ref PrimaryElement prel)
        {
            prel = prelNew;
            if (prelNew.Children != null && prelNew.Children.Count > 0)
            {
                foreach (PrimaryElement prelChild in prelNew.Children)
                {
                    GetExpansionOfElement(prelChild, ref prel);
                }
            }
            else
            {
                return;
            }
        }

        private void ShowXbrlDetails()
        {
            if (CheckDoubleClick() == false)
            {
                return;
            }
            Worksheet objWorksheet = iFile.iFileCore.Classes.CommonData._WORKBOOK.ActiveSheet as Worksheet;
            // The startup sheet holds no layout, so there is no cell to describe.
            if (objWorksheet.Name == iFile.iFileCore.Classes.CommonData._PROJECTCONFIG.StartupSheet)
            {
                MsgBox.Show("This option is not available for Startup Sheet", MessageBoxIcon.Asterisk);
                return;
            }
            string strCol = "";
            int intRow = 0;
            Placeholder objPlaceholder = null;
            LayoutDetails layout = null;
            if (!GetPlaceholderLayoutForActiveCell(ref strCol, ref intRow, ref objPlaceholder, ref layout))
            {
                MsgBox.Show("Invalid Cell or Sheet", MessageBoxIcon.Asterisk);
                return;
            }
            // Row 0 means the active cell is outside the layout rows, so there is nothing to
            // describe.
            if (intRow == 0)
            {
                MsgBox.Show("Please select a Cell that is part of layout", MessageBoxIcon.Asterisk);
                return;
            }
            else if (objPlaceholder.PlaceholderId.ToString() != "#DOM#" && objPlaceholder.PlaceholderId.ToString() != "#PRIM#")
            {
                MsgBox.Show("Please select a Cell in either Lineitem or Domain placeholder only", MessageBoxIcon.Asterisk);
                return;
            }
            // The selected cell's own text goes to the dialog. An empty cell stops the action
            // without a message.
            string strLabelsOfElements = Convert.ToString(objWorksheet.Range[strCol + intRow.ToString()].Value2);
            if (strLabelsOfElements == "" || strLabelsOfElements == null)
            {
                return;
            }

            if (objPlaceholder.PlaceholderId == "#PRIM#")
            {
                string strCurrentFromLabel = "";
                // Check if placeholder is horizontal or vertical 
                if (layout.IsPlaceholderVertical(objPlaceholder) == true)
                {
                    // For a vertical placeholder the header label is on the same row in the left
                    // primary column. For a horizontal one it is in the same column on the top
                    // primary row. Example: a vertical cell D12 reads the label from the left
                    // primary column at row 12.
                    strCurrentFromLabel = Convert.ToString(objWorksheet.Range[layout.GetLeftPrimaryCol() + intRow.ToString()].Value2);       // Fetch Data
                }
                else
                {
                    strCurrentFromLabel = Convert.ToString(objWorksheet.Range[strCol + layout.GetTopPrimaryRow()].Value2);       // Fetch Data
                }
                if (strCurrentFromLabel == "" || strCurrentFromLabel == null)
                {
                    return;
                }

                PrimaryElement objPrimaryElCurrent = new PrimaryElement();
                // The header text is parsed into the element's href and label role, which are used
                // to identify it.
                objPrimaryElCurrent.SetElHrfLabRol(strCurrentFromLabel);

                TaxonomyElementDetails objTaxonomyElementDetails = new TaxonomyElementDetails(objPrimaryElCurrent, strLabelsOfElements);
                objTaxonomyElementDetails.ShowDialog();
            }
            else if (objPlaceholder.PlaceholderId.ToString() == "#DOM#")
            {
                string strCurrentFromLabel = "";

                // Check if placeholder is horizontal or vertical 
                if (layout.IsPlaceholderVertical(objPlaceholder) == true)
                {
                    strCurrentFromLabel = Convert.ToString(objWorksheet.Range[layout.GetLeftDomainCol() + intRow.ToString()].Value2);       // Fetch Data
                }
                else
                {
                    strCurrentFromLabel = Convert.ToString(objWorksheet.Range[strCol + layout.GetTopDomainRow()].Value2);       // Fetch Data
                }

                if (strCurrentFromLabel == "" || strCurrentFromLabel == null)
                {
                    return;
                }
                // A domain header cell can hold several domains. GetDomainList splits the header
                // text, and the placeholder's domain position selects the one this placeholder
                // stands for.
                int intCurrentDomainPosition = layout.GetCurrentDomainPosition(objPlaceholder);

                DomainElement objDomainElementCurrent = DomainElement.GetDomainList(strCurrentFromLabel)[intCurrentDomainPosition];
                TaxonomyElementDetails objTaxonomyElementDetails = new TaxonomyElementDetails(objDomainElementCurrent, strLabelsOfElements);
                objTaxonomyElementDetails.ShowDialog();
            }
        }
        
        /// <summary>
        /// Deletes the domain combination of the selected domain cell: its row of a left domain
        /// placeholder, or its column of a top one.
        /// </summary>
        private void DeleteCurrentDomain()
        {
            if (CheckDoubleClick() == false)
            {
                return;
            }

            Worksheet objWorksheet = iFile.iFileCore.Classes.CommonData._WORKBOOK.ActiveSheet as Worksheet;
            string strCol = string.Empty;
            int intRow = 0;
            Placeholder objPlaceholder = null;
            LayoutDetails layout = null;

            // A failed lookup and a non-domain cell give the same message, because both mean no
            // domain combination is selected.
            if (!GetPlaceholderLayoutForActiveCell(ref strCol, ref intRow, ref objPlaceholder, ref layout) || objPlaceholder.PlaceholderId != "#DOM#")
            {
                MsgBox.Show("Please select a Cell in Domain placeholder only", MessageBoxIcon.Asterisk);
                return;
            }

            // The sheet is unlocked only for the delete and locked again right after.
            Startup.UnlockAllSheets(objWorksheet.Name);
            DimDomBL dimDomBL = new DimDomBL();
            // Vertical placeholders delete by the cell's row and horizontal ones by its column
            // letter.
            if (layout.IsPlaceholderVertical(objPlaceholder))
            {
                dimDomBL.DeleteVerticalDomComb(ref objWorksheet, ref layout, ref objPlaceholder, intRow);
            }
            else
            {
                dimDomBL.DeleteHorizontalDomComb(ref objWorksheet, ref layout, ref objPlaceholder, strCol);
            }
            Startup.LockAllSheets(objWorksheet.Name);
        }

        public static void AddDom()
        {
            if (CheckDoubleClick() == false)
            {
                return;
            }

            Worksheet objWorksheet = iFile.iFileCore.Classes.CommonData._WORKBOOK.ActiveSheet as Worksheet;
            string strCol = string.Empty;
            int intRow = 0;
            Placeholder objPlaceholder = null;
            LayoutDetails layout = null;

            // The return value is ignored. A null layout is handled because the placeholder then
            // stays whatever the lookup left and is checked below.
            GetPlaceholderLayoutForActiveCell(ref strCol, ref intRow, ref objPlaceholder, ref layout);

            if (layout != null)
            {
                // When a layout is found, the placeholder is replaced by the one bound to this
                // sheet's DPL table, named "<sheet name>_<DplTables name>". The active cell's own
                // placeholder is discarded, but intRow still comes from the active cell. If there
                // is no such table, the placeholder becomes null and the method returns.
                ListObject objListObject = objWorksheet.ListObjects.Cast<ListObject>().Where(delegate (ListObject x) { return x.Name == objWorksheet.Name + "_" + iFile.iFileCore.Classes.CommonData._XMLTABS.DplTables.Name; }).FirstOrDefault();
                objPlaceholder = objListObject == null ? null : layout.Placeholders.Find(delegate (Placeholder val) { return val.TableId == objListObject.Name; });
            }

            if (objPlaceholder == null) return;
            if (intRow == 0)
            {
                return;
            }

            if (objPlaceholder.PlaceholderId != "#DOM#")
            {
                return;
            }

            List<XsdElement> typedmembersrequired = new List<XsdElement>();

            // If the layout contains typed members, typedmembersrequired is filled with them and
            // the typed-domain dialog is used. Otherwise the explicit dimension/domain form is
            // used.
            if (TypedMembers.IsTypedMemberPresentInLayout(objWorksheet, layout, ref typedmembersrequired))
            {

                // The sheet stays unlocked while the modal typed-domain dialog edits it, and is
                // locked again once the dialog closes.
                Startup.UnlockAllSheets(objWorksheet.Name);

                TaxonomyManaging txm = new TaxonomyManaging();
                LayoutEditorBL editor = new LayoutEditorBL();
                string positionoftypeddim = TypedMembers.GetTypedDimensionPositionInLayout(objWorksheet, layout);
                List<Placeholder> dplholder = layout.GetPlaceholderInRegion("#DOM#", positionoftypeddim);

                bool isnumerictmn = false;
                foreach (XsdElement typedmbr in typedmembersrequired)
                {
                    CustomItemType citype = new CustomItemType();
                    if (TypedMembers.IsNumericTypeTypedMember(typedmbr.TypedDomainRef, ref citype))
                    {
                        isnumerictmn = true;
                        break;
                    }
                }
                if (isnumerictmn == false)
                {
                    AddTypedDomain AddTypedomain = new AddTypedDomain(ref layout, ref objWorksheet, typedmembersrequired);
                    AddTypedomain.ShowDialog();
                }
                else
                {
                    AddTypedDomain AddTypedomain = new AddTypedDomain(ref layout, ref objWorksheet, typedmembersrequired);
                    AddTypedomain.ShowDialog();
                }

                Startup.LockAllSheets(objWorksheet.Name);

            }
            else
            {
                // The hypercube dimension string is split on the S_HycDimDom separator into a
                // dimension part at [0] and a domain part at [1]. Index [1] requires the separator
                // to be present.
                string strHycDimension = layout.GetHycDimensionForDomainPlaceholder(objPlaceholder, ref objWorksheet);
                string strDimensionTag = System.Text.RegularExpressions.Regex.Split(strHycDimension, DomainElement.S_HycDimDom)[0];
                string strDomainTag = System.Text.RegularExpressions.Regex.Split(strHycDimension, DomainElement.S_HycDimDom)[1];

                // AddDimDom is shown modelessly with Show, unlike the modal typed dialog, so this
                // method returns while the form is still open. Any exception from Show is caught
                // and ignored.
                AddDimDom frmAddProp = new AddDimDom(objWorksheet, ref layout, objPlaceholder);
                try
                {
                    frmAddProp.Show();
                }
                catch { }
            }
        }

        private void SaveDomainCombination()
        {
            // Nothing is saved unless the user answers Yes.
            var choice = System.Windows.Forms.MessageBox.Show("Do you want to save domain combinations", "Confirmation?", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question);
            if (choice == System.Windows.Forms.DialogResult.Yes)
            {
                Worksheet objWorksheet = iFile.iFileCore.Classes.CommonData._WORKBOOK.ActiveSheet as Worksheet;
                DimDomBL dimdom = new DimDomBL();
                dimdom.SaveExistingDomComb();
                // The active sheet is reselected after saving, replacing the current selection.
                objWorksheet.Select(true);
            }
        }

        /// <summary>
        /// Checks, in order, that the sheet's extended link allows "Custom Date", that the active
        /// cell is in a layout, that the row is nonzero, that "Date" is allowed, and that the
        /// layout is not "LytTxb". Only then does it open the custom date form at that cell. Each
        /// failed check shows a message and stops.
        /// </summary>
        private void AddCustomDate()
        {

            if (CheckDoubleClick() == false)
            {
                return;
            }

            Worksheet objWorksheet = iFile.iFileCore.Classes.CommonData._WORKBOOK.ActiveSheet as Worksheet;


            string strCol = string.Empty;
            int intRow = 0;
            Placeholder objPlaceholder = null;
            LayoutDetails layout = null;
            SheetDetails objSheetDetails = new SheetDetails(objWorksheet.Name);
            if (iFile.iFileCore.Classes.CommonData.IsAttributeAllowed(objSheetDetails.ExtendedLink, "Custom Date") == false)
            {
                MsgBox.Show(MessageResource.BP03_01_EM15, MessageBoxIcon.Hand);
                return;
            }
            if (!GetPlaceholderLayoutForActiveCell(ref strCol, ref intRow, ref objPlaceholder, ref layout))
            {
                MsgBox.Show(MessageResource.BP03_01_EM04, MessageBoxIcon.Hand);
                return;
            }
            if (intRow == 0)
            {
                MsgBox.Show(MessageResource.BP03_01_EM04, MessageBoxIcon.Hand);
                return;
            }
            SheetDetails objsheet = new SheetDetails(objWorksheet.Name);
            if (iFile.iFileCore.Classes.CommonData.IsAttributeAllowed(objsheet.ExtendedLink, "Date") == false)
            {
                MsgBox.Show(MessageResource.BP03_01_EM04, MessageBoxIcon.Hand);
                return;
            }
            // Layouts of type "LytTxb" are rejected with their own message before the form opens.
            if (layout.LayoutType == "LytTxb")
            {
                MsgBox.Show(MessageResource.BP03_01_EM11, MessageBoxIcon.Hand);
                return;
            }

            // The form gets the worksheet by reference together with the active cell's column and
            // row, so the date is added at that position.
            AddCustomdate frm = new AddCustomdate(ref objWorksheet, strCol, intRow, false, false);
            frm.ShowDialog();
        }



    }
}
