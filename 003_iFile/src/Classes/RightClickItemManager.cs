/*
 * Builds Excel's cell right-click menu from an XML definition and sends the chosen entries to
 * worksheet editing routines. ReadRightClickItems turns the XML element for one project mode and
 * culture into a tree of RightClickMenuItem objects. AddRightClickMenu finds the layout,
 * placeholder and region under the clicked cell. It then walks the tree held in
 * CommonData._RIGHTCLICKLIST and adds popups and buttons to the "Cell" command bar, keeping only
 * entries whose allow and deny lists accept that region and placeholder id. Each control carries
 * its item's Tag, and menuItem_Click switches on that tag after looking up the active cell's
 * layout and placeholder again. m_btnList is created by AddRightClickMenu and used by
 * AddMenuBarButton, so a menu build must start through AddRightClickMenu.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Microsoft.Office.Interop.Excel;
using iFile.Project;
using TaxonomyLoader;
using Microsoft.Office.Core;
using System.Windows.Forms;
using iFile.Package;
using Excel = Microsoft.Office.Interop.Excel;
using RightClickMenuLib;
using System.Web;
using System.Runtime.CompilerServices;
using Placeholder = iFile.iFileCore.Classes.Placeholder;

namespace iFile.Classes
{
    /// <summary>
    /// Per-instance state is the button list of the current menu build; the click delegate is
    /// static, so every instance shares it.
    /// </summary>
    class RightClickItemManager
    {
        /// <summary>
        /// Holds a managed reference to each button added in the current build. An unreferenced COM
        /// wrapper can be collected, and its Click subscription goes with it, so the list keeps the
        /// buttons reachable until the next build replaces it.
        /// </summary>
        private List<CommandBarButton> m_btnList;
        /// <summary>
        /// One delegate shared by every button. AddMenuBarButton detaches it and then attaches it
        /// on each new button.
        /// </summary>
        private static _CommandBarButtonEvents_ClickEventHandler handler;

        /// <summary>
        /// Returns null when no root child matches both projectMode and culture. It returns an
        /// empty list when the matching element has no children, so callers must handle both cases.
        /// </summary>
        public List<RightClickMenuItem> ReadRightClickItems(string culture, String projectMode)
        {
            List<RightClickMenuItem> rightClickItemsList = new List<RightClickMenuItem>();

            XDocument xdoc = CommonData.GetXml("RightClickMenu");

            // The string projectMode converts implicitly to an XName with no namespace, so only
            // unqualified element names can match. The Culture attribute is read on every root
            // child, so each one must carry it.
            var xelRightClick = from xele in xdoc.Root.Elements()
                            where xele.Name == projectMode && xele.Attribute("Culture").Value == culture
                            select xele;

            // When several root children match, only the first in document order is used and the
            // rest are ignored.
            if (xelRightClick.Count()>0)
            {
                XElement xeleTop_Lv1 = xelRightClick.ToList()[0];

                // Each direct child of the matched element becomes one top-level menu entry, in
                // document order. Deeper levels are handled by the recursive reader.
                foreach (XElement xelTop_Lv1 in xeleTop_Lv1.Elements())
                {
                    RightClickMenuItem rtm_lv1 = ReadRightClickItemsRecursive(xelTop_Lv1);
                    rightClickItemsList.Add(rtm_lv1);
                }
                return rightClickItemsList;
            }
            return null;
        }

        /// <summary>
        /// Maps one XML element and all its descendants to a RightClickMenuItem. Label, Tag,
        /// PlaceholdersAllowed, PlaceholdersNotAllowed, RegionsAllowed and RegionsNotAllowed are
        /// read with .Value and no null check, so every element at every depth must have all six,
        /// even if some are empty.
        /// </summary>
        private RightClickMenuItem ReadRightClickItemsRecursive(XElement xeleItem)
        {
            RightClickMenuItem rtmNewItem = new RightClickMenuItem();
            rtmNewItem.Label = xeleItem.Attribute("Label").Value;
            rtmNewItem.Tag = xeleItem.Attribute("Tag").Value;
            string[] arrSplit = null; string str = null;
            // An empty attribute leaves the list null, and CheckMenuAdd reads null as "no
            // restriction". A non-empty value is split on '|': "#STDT#|#ENDT#" gives the two
            // entries "#STDT#" and "#ENDT#". A doubled separator such as "a||b" adds an empty
            // string entry.
            if (xeleItem.Attribute("PlaceholdersAllowed").Value != "")
            {
            rtmNewItem.PlaceholdersAllowed = new List<string>();
            arrSplit = xeleItem.Attribute("PlaceholdersAllowed").Value.Split('|');
                foreach (string item in arrSplit)
                {
                    str = item;
                    rtmNewItem.PlaceholdersAllowed.Add(str);
                }
            }
            // Same rule as above. A null list means nothing is excluded by placeholder id.
            if (xeleItem.Attribute("PlaceholdersNotAllowed").Value != "")
            {
                rtmNewItem.PlaceholdersNotAllowed = new List<string>();
                arrSplit = xeleItem.Attribute("PlaceholdersNotAllowed").Value.Split('|');
                foreach (string item in arrSplit)
                {
                    str = item;
                    rtmNewItem.PlaceholdersNotAllowed.Add(str);
                }
            }
            // Same rule as above. Once this list has entries, only the regions named in it let the
            // item through.
            if (xeleItem.Attribute("RegionsAllowed").Value != "")
            {
                rtmNewItem.RegionsAllowed = new List<string>();
                arrSplit = xeleItem.Attribute("RegionsAllowed").Value.Split('|');
                foreach (string item in arrSplit)
                {
                    str = item;
                    rtmNewItem.RegionsAllowed.Add(str);
                }
            }
            // Same rule as above, applied to the region string that AddRightClickMenu gets from
            // the layout.
            if (xeleItem.Attribute("RegionsNotAllowed").Value != "")
            {
                rtmNewItem.RegionsNotAllowed = new List<string>();
                arrSplit = xeleItem.Attribute("RegionsNotAllowed").Value.Split('|');
                foreach (string item in arrSplit)
                {
                    str = item;
                    rtmNewItem.RegionsNotAllowed.Add(str);
                }
            }

            // An element with child elements becomes a submenu. Its Tag then only labels the popup
            // control, because only leaf items become clickable buttons.
            if (xeleItem.Elements().Count() > 0)
            {
                rtmNewItem.Children = new List<RightClickMenuItem>();
                foreach (XElement xelTop_Lv2 in xeleItem.Elements())
                {
                    RightClickMenuItem rtm_lv2 = ReadRightClickItemsRecursive(xelTop_Lv2);
                    if (rtm_lv2 != null)
                        rtmNewItem.Children.Add(rtm_lv2);
                }
            }
            return rtmNewItem;
        }

        /// <summary>
        /// Adds nothing and returns early when the sheet has no layouts, the cell lies outside
        /// every layout, or no placeholder covers the cell. The column number goes through Chr()
        /// before the layout lookups, which take the column in that form.
        /// </summary>
        public void AddRightClickMenu(int row, int column, ref Worksheet ws)
        {
            LayoutEditorBL lyoBL = new LayoutEditorBL();
            List<LayoutDetails> layouts = lyoBL.GetLayoutDetailsFromSheet(ws.Name, true);

            if (layouts == null || layouts.Count == 0) return; //no layouts
            LayoutDetails lyo = lyoBL.GetLayoutForCell(column.Chr(), row, ref layouts);
            if (lyo == null) return;
            Placeholder plc = lyoBL.GetPlaceholderForCell(column.Chr(), row, ref lyo);
            if (plc == null) return;
            // The region is worked out once here and then used to filter every item in the tree.
            string oRegion = lyo.GetPlaceholderRegion(plc);

            // A fresh list drops the references from the previous build. It must exist before
            // AddMenuBarButton runs, because that method adds to it without a null check.
            m_btnList = new List<CommandBarButton>();
            CommandBar oPopup = CommonData._WORKBOOK.Application.CommandBars["Cell"];

            // STARTUP-tagged entries are added only on the configured startup sheet. On the
            // startup sheet in Package mode, every entry is skipped. So a startup sheet in any
            // other mode gets all entries, and any other sheet gets everything except STARTUP.
            foreach (RightClickMenuItem mt1 in CommonData._RIGHTCLICKLIST)   //build required menu
            {
                if (mt1.Tag == "STARTUP" && CommonData._PROJECTCONFIG.StartupSheet != ws.Name) continue;
                if (CommonData._PROJECTCONFIG.StartupSheet == ws.Name && CommonData._PROJECTCONFIG.ProjectMode == ProjectModeKeys.Package ) continue;
                // The "Cell" command bar is the root container, so top-level items go straight
                // into Excel's cell context menu.
                AddRightClickMenuRecursive(mt1, CommonData._WORKBOOK.Application.CommandBars["Cell"], oRegion, plc.PlaceholderId);
            }
        }

        /// <summary>
        /// The popup parameter is typed object because it is a CommandBar at the top level and a
        /// CommandBarPopup at deeper levels. The add helpers tell the two apart.
        /// </summary>
        private void AddRightClickMenuRecursive(RightClickMenuItem mt1, object popup , string region, string placeholderid)
        {
            // The filter runs before the children are visited, so a rejected parent hides its
            // whole subtree, even children whose own lists would accept the cell.
            if (!CheckMenuAdd(region, placeholderid, mt1)) return;
            // A null or empty Children list makes the item a button. Anything with children
            // becomes a popup, and the recursion fills it.
            if (mt1.Children == null || mt1.Children.Count == 0)
            {
                AddMenuBarButton(popup, mt1);
            }
            else     //CommandBarPopup
            {
                CommandBarPopup pixy = null;
                pixy = AddMenuBarPopup(popup, mt1);
                foreach (RightClickMenuItem mt2 in mt1.Children)
                {
                    AddRightClickMenuRecursive(mt2, pixy, region, placeholderid);
                }
            }
        }

        /// <summary>
        /// Returns true when the item may be shown for this region and placeholder id. Exclusions
        /// are checked first and win over inclusions. Null or empty lists put no restriction on the
        /// item.
        /// </summary>
        private bool CheckMenuAdd(string region, string placeholderid, RightClickMenuItem mt)
        {

            // Example: with RegionsNotAllowed ["Header"] and region "Header", the item is rejected
            // here whatever its allowed lists say.
            if (mt.RegionsNotAllowed != null && mt.RegionsNotAllowed.Count > 0)
            {
                if (mt.RegionsNotAllowed.Contains(region)) return false;
            }
            if (mt.PlaceholdersNotAllowed != null && mt.PlaceholdersNotAllowed.Count > 0)
            {
                if (mt.PlaceholdersNotAllowed.Contains(placeholderid)) return false;
            }
            // bAdd starts true, so an item with no allowed lists passes. A non-empty allowed list
            // flips it to false unless the value is present.
            bool bAdd = true;
            // Example: with RegionsAllowed ["Body"] and region "Header", bAdd becomes false and
            // the method returns false before placeholders are checked.
            if (mt.RegionsAllowed != null && mt.RegionsAllowed.Count > 0)
            {
                bAdd = false;
                if (mt.RegionsAllowed.Contains(region)) bAdd = true;
            }
            if (!bAdd) return false;

            // When both allowed lists are set, the region and the placeholder id must each be
            // listed; passing only one of them is not enough.
            if (mt.PlaceholdersAllowed != null && mt.PlaceholdersAllowed.Count > 0)
            {
                bAdd = false;
                if (mt.PlaceholdersAllowed.Contains(placeholderid)) bAdd = true;
            }
            if (!bAdd) return false;

            return true;
        }

        /// <summary>
        /// Adds a popup (submenu) control under either a command bar or another popup and copies
        /// the item's Tag and Label onto it. The new popup is returned so the recursion can add
        /// children to it.
        /// </summary>
        private CommandBarPopup AddMenuBarPopup(object popup, RightClickMenuItem rtm)
        {
            CommandBarPopup pixy = null;
            // The `as` test picks the container kind. Any popup argument that is not a CommandBar
            // is cast to CommandBarPopup, so it must be one of those two types.
            if (popup as CommandBar != null)
            {
                // The final true is the Temporary argument of Controls.Add, so the control is not
                // kept in Excel's command bar settings after the application closes.
                pixy = (CommandBarPopup) ((CommandBar) popup).Controls.Add(MsoControlType.msoControlPopup, System.Type.Missing, System.Type.Missing, System.Type.Missing, true);
            }
            else
            {
                pixy = (CommandBarPopup)((CommandBarPopup)popup).Controls.Add(MsoControlType.msoControlPopup, System.Type.Missing, System.Type.Missing, System.Type.Missing, true);
            }
            // Tag is what identifies the control. Label is the text shown in the menu.
            pixy.Tag = rtm.Tag;
            pixy.Caption = rtm.Label;
            pixy.Visible = true;
            return pixy;
        }

        /// <summary>
        /// Adds a clickable button for a leaf item, copies its Tag and Label, wires the shared
        /// Click delegate and records the button in m_btnList.
        /// </summary>
        private void AddMenuBarButton(object popup, RightClickMenuItem rtm)
        {
            CommandBarButton btn = null;
            if (popup as CommandBar != null)
            {
                btn = (CommandBarButton)((CommandBar)popup).Controls.Add(MsoControlType.msoControlButton, System.Type.Missing, System.Type.Missing, System.Type.Missing, true);
            }
            else
            {
                btn = (CommandBarButton)((CommandBarPopup)popup).Controls.Add(MsoControlType.msoControlButton, System.Type.Missing, System.Type.Missing, System.Type.Missing, true);
            }
            // menuItem_Click dispatches on this Tag, so it must equal one of the case strings
            // there. Other tags reach the default branch and do nothing.
            btn.Tag = rtm.Tag;
            btn.Caption = rtm.Label;
            btn.Visible = true;
            // Removing the delegate before adding it keeps it from being attached twice to the
            // same control. Any exception from the removal is swallowed so that the add below
            // still runs.
            try
            {
                btn.Click -= handler;
            }
            catch { }
            btn.Click += handler;
            // Keeps the button reachable for the rest of this build; see m_btnList.
            m_btnList.Add(btn);
        }

        /// <summary>
        /// Its signature matches the Office _CommandBarButtonEvents_ClickEventHandler delegate. It
        /// works on Excel's active cell and active sheet, not on the row and column the menu was
        /// built for.
        /// </summary>
        private static void menuItem_Click(CommandBarButton Ctrl, ref bool CancelDefault)
        {
            // If another handler has already cancelled the default action, this click is ignored.
            // Otherwise the default is cancelled and the command runs.
            if (CancelDefault) return;
            CancelDefault = true;

            try
            {
                // The cell is read again from the application. Row and column-letter strings are
                // then passed to the editing routines in the same form the layout lookups use.
                Range oActiveCell = CommonData._WORKBOOK.Application.ActiveCell;
                int iRow = oActiveCell.Row; string sColumn = oActiveCell.Column.Chr();
                Worksheet oWs = oActiveCell.Worksheet;

                LayoutEditorBL lyrEditorBL = new LayoutEditorBL();

                RowsTo rwsTo = null; SheetDetails sheetDet = null; 
                LayoutDetails lyoDetail = null; Placeholder currPlc = null;

                SheetEditorBL sheetEditBL = new SheetEditorBL();
                // lyoDetail and currPlc are filled only when the sheet has layouts and the cell
                // falls inside one. Otherwise they stay null for the cases below.
                sheetDet = sheetEditBL.GetSheetDetails(oWs.Name, true, true);
                if (sheetDet.Layouts != null)
                {
                    var lyoBL = new LayoutEditorBL();
                    lyoDetail = lyoBL.GetLayoutForCell(sColumn, iRow, ref sheetDet.Layouts);
                    if (lyoDetail != null)
                    {
                        currPlc = lyoBL.GetPlaceholderForCell(sColumn, iRow, ref lyoDetail);
                    }
                }

                TaxonomyManaging tm = new TaxonomyManaging();

                // Each case string corresponds to a Tag value set on a menu button from the XML.
                switch (Ctrl.Tag)
                {
                    case "AddPlc":
                        var addForm = new AddPlaceholder();
                        addForm.ShowDialog();
                        break;
                    case "DelCurrPlc":     //DELETE CURRENT PLACEHOLDER
                        // A No answer returns at once. Anything else goes on to the delete.
                        var res = MessageBox.Show("Are you sure you want to delete the placeholder ?\nAll the data in the placeholder will be lost","Delete placeholder confirmation",MessageBoxButtons.YesNo,MessageBoxIcon.Question);
                        if (res == System.Windows.Forms.DialogResult.No) return;
                        // The delete returns an empty string on success. Any other string is shown
                        // as the message.
                        var delRes = lyrEditorBL.DeletePlaceholderFromLayout();
                        if (delRes != "")
                        {
                            MessageBox.Show(delRes);
                        }
                        break;
                    case "TblAddRow":
                        // The three constructor flags differ per table case. Only a dialog Count
                        // above zero leads to any sheet change, so zero does nothing.
                        rwsTo = new RowsTo(true, true,false);
                        rwsTo.ShowDialog();
                        if (rwsTo.Count > 0 )
                        {
                            lyrEditorBL.AddRowsToTableForCustomeTemplate(rwsTo.Count, rwsTo.LftAbv, ref oWs, iRow, sColumn, true);
                        }
                        break;
                    case "TblAddCol":
                        rwsTo = new RowsTo(false, true, false);
                        rwsTo.ShowDialog();
                        if (rwsTo.Count > 0)
                        {
                            lyrEditorBL.AddColumnsToTableForCustomeTemplate(rwsTo.Count, rwsTo.LftAbv, ref oWs, iRow, sColumn, true);
                        }
                        break;
                    case "TblDelRow":
                        rwsTo = new RowsTo(true, false, false);
                        rwsTo.ShowDialog();
                        if (rwsTo.Count > 0)
                        {
                            // A non-empty result string is shown to the user as returned. An empty
                            // string means no message.
                            string delTblRwsRes = lyrEditorBL.DeleteRowsFromTable(rwsTo.Count, ref oWs, iRow, sColumn, true);
                            if (delTblRwsRes != "") MessageBox.Show(delTblRwsRes);
                        }
                        break;
                    case "TblDelCol":
                        rwsTo = new RowsTo(false, false, false);
                        rwsTo.ShowDialog();
                        if (rwsTo.Count > 0)
                        {
                            string delTblClsRes = lyrEditorBL.DeleteColumnsFromTable(rwsTo.Count, ref oWs, iRow, sColumn,true);
                            if (delTblClsRes != "") MessageBox.Show(delTblClsRes);
                        }
                        break;
                    case "TblMovCol":
                        {
                            // TblMovCol and TblMovRow open the same form, and the tag passed in
                            // tells it which of the two to do.
                            MoveColRows movColRowFrm = new MoveColRows(Ctrl.Tag, oWs, lyoDetail);
                            movColRowFrm.ShowDialog();
                            break;
                        }
                    case "TblMovRow":
                        {
                            MoveColRows movColRowFrm = new MoveColRows(Ctrl.Tag, oWs, lyoDetail);
                            movColRowFrm.ShowDialog();
                            break;
                        }
                    case "Set_AutoIncrement":
                        {
                            // Acts only on #EXTDOM# placeholders laid out vertically. bAdd is the
                            // negation, so the write happens when IsPlaceholderVertical returns
                            // true. Other placeholders do nothing.
                            if (currPlc.PlaceholderId == "#EXTDOM#")
                            {
                                bool bAdd = !lyoDetail.IsPlaceholderVertical(currPlc);
                                if (!bAdd)
                                {
                                    // The marker goes in the cell just below the placeholder, in
                                    // its start column. With StartCol "C" and EndRow 10, the
                                    // address is "C" + 11 = "C11". The parentheses matter: without
                                    // them string concatenation would give "C101".
                                    oWs.Range[currPlc.StartCol + (currPlc.EndRow + 1), Type.Missing].Value2 = TextData.AutoIncrement;
                                }
                            }
                            break;
                        }
                    case "Reset_AutoIncrement":
                        {
                            if (currPlc.PlaceholderId == "#EXTDOM#")
                            {
                                bool bAdd = !lyoDetail.IsPlaceholderVertical(currPlc);
                                if (!bAdd)
                                {
                                    // Clears the same cell that Set_AutoIncrement writes, for the
                                    // same #EXTDOM# vertical case.
                                    oWs.Range[currPlc.StartCol + (currPlc.EndRow + 1), Type.Missing].Value2 = "";
                                }

                            }
                            break;
                        }
                    case "MvPlcLeft":
                        break;
                    case "MvPlcRight":
                        break;
                    case "MvPlcTop":
                        break;
                    case "MvPlcBottom":
                        break;
                    case "AddLstVal":
                        {
                            // List values are allowed only on cells that CheckPrimaryElement
                            // reports as a text item or a text drop-down. The drop-down check runs
                            // only when the text check fails.
                            bool bAdd = CheckPrimaryElement.IsCurrentCellText(sColumn, iRow, ref oWs); //Text item
                            if (!bAdd) bAdd = CheckPrimaryElement.IsCurrentCellTextDropDown(sColumn, iRow, ref oWs); //DropDown item
                            if (bAdd)
                            {
                                FormList frmMember = new FormList(iRow, sColumn);
                                frmMember.Text = "Insert List values";
                                frmMember.ShowDialog();
                            }
                            else
                            {
                                MessageBox.Show("Cannot add List-Values for this cell");
                            }
                            break;
                        }
                    case "SetCurDt":
                        {
                            // Start-date placeholders (#STDT#, #GLSTDT#) get the current start
                            // date, end-date placeholders (#ENDT#, #GLENDT#) get the current end
                            // date, and any other placeholder does nothing.
                            bool bAdd = currPlc.PlaceholderId == "#STDT#";
                            if (!bAdd) bAdd = currPlc.PlaceholderId == "#GLSTDT#";
                            if (bAdd)
                            {
                                SetPlaceholders.SetPlaceholderCurrentStartDate(sColumn, iRow, ref oWs);
                            }
                            else
                            {
                                if (currPlc.PlaceholderId == "#ENDT#" || currPlc.PlaceholderId == "#GLENDT#")
                                {
                                    SetPlaceholders.SetPlaceholderCurrentEndDate(sColumn, iRow, ref oWs);
                                }
                            }
                            break;
                        }
                    case "SetPrvDt":
                        {
                            // Same id split as SetCurDt, but it calls the previous-period setters.
                            bool bAdd = currPlc.PlaceholderId == "#STDT#";
                            if (!bAdd) bAdd = currPlc.PlaceholderId == "#GLSTDT#";
                            if (bAdd)
                            {
                                SetPlaceholders.SetPlaceholderPreviousStartDate(sColumn, iRow, ref oWs);
                            }
                            else
                            {
                                if (currPlc.PlaceholderId == "#ENDT#" || currPlc.PlaceholderId == "#GLENDT#")
                                {
                                    SetPlaceholders.SetPlaceholderPreviousEndDate(sColumn, iRow, ref oWs);
                                }
                            }
                            break;
                        }
                    case "RstDt":
                        {
                            // Unlike the two setters above, this reset makes no placeholder-id
                            // check before calling.
                            SetPlaceholders.ResetPlaceholderDate(sColumn, iRow, ref oWs);
                            break;
                        }
                    case "SetGlbCurrStDt":
                        {
                            // Every Set and Clear global tag below goes to SetGlobal with the tag
                            // itself, so the tag string passed decides which value is set or
                            // cleared.
                            SetPlaceholders.SetGlobal(Ctrl.Tag, sColumn, iRow, ref oWs);
                            break;
                        }
                    case "ClearGlbCurrStDt":
                        {
                            SetPlaceholders.SetGlobal(Ctrl.Tag, sColumn, iRow, ref oWs);
                            break;
                        }
                    case "InsertGlbCurrStDt":
                        {
                            // Every Insert and Delete global tag below goes to InsertGlobal in the
                            // same way, and the passed tag tells insert from delete.
                            SetPlaceholders.InsertGlobal(Ctrl.Tag, sColumn, iRow, ref oWs);
                            break;
                        }
                    case "DeleteGlbCurrStDt":
                        {
                            SetPlaceholders.InsertGlobal(Ctrl.Tag, sColumn, iRow, ref oWs);
                            break;
                        }
                    case "SetGlbCurrEnDt":
                        {
                            SetPlaceholders.SetGlobal(Ctrl.Tag, sColumn, iRow, ref oWs);
                            break;
                        }
                    case "ClearGlbCurrEnDt":
                        {
                            SetPlaceholders.SetGlobal(Ctrl.Tag, sColumn, iRow, ref oWs);
                            break;
                        }
                    case "InsertGlbCurrEnDt":
                        {
                            SetPlaceholders.InsertGlobal(Ctrl.Tag, sColumn, iRow, ref oWs);
                            break;
                        }
                    case "DeleteGlbCurrEnDt":
                        {
                            SetPlaceholders.InsertGlobal(Ctrl.Tag, sColumn, iRow, ref oWs);
                            break;
                        }
                    case "SetGlbPrvStDt":
                        {
                            SetPlaceholders.SetGlobal(Ctrl.Tag, sColumn, iRow, ref oWs);
                            break;
                        }
                    case "ClearGlbPrvStDt":
                        {
                            SetPlaceholders.SetGlobal(Ctrl.Tag, sColumn, iRow, ref oWs);
                            break;
                        }
                    case "InsertGlbPrvStDt":
                        {
                            SetPlaceholders.InsertGlobal(Ctrl.Tag, sColumn, iRow, ref oWs);
                            break;
                        }
                    case "DeleteGlbPrvStDt":
                        {
                            SetPlaceholders.InsertGlobal(Ctrl.Tag, sColumn, iRow, ref oWs);
                            break;
                        }
                    case "SetGlbPrvEnDt":
                        {
                            SetPlaceholders.SetGlobal(Ctrl.Tag, sColumn, iRow, ref oWs);
                            break;
                        }
                    case "ClearGlbPrvEnDt":
                        {
                            SetPlaceholders.SetGlobal(Ctrl.Tag, sColumn, iRow, ref oWs);
                            break;
                        }
                    case "InsertGlbPrvEnDt":
                        {
                            SetPlaceholders.InsertGlobal(Ctrl.Tag, sColumn, iRow, ref oWs);
                            break;
                        }
                    case "DeleteGlbPrvEnDt":
                        {
                            SetPlaceholders.InsertGlobal(Ctrl.Tag, sColumn, iRow, ref oWs);
                            break;
                        }
                    case "SetGlbUn":
                        {
                            SetPlaceholders.SetGlobal(Ctrl.Tag, sColumn, iRow, ref oWs);
                            break;
                        }
                    case "ClearGlbUn":
                        {
                            SetPlaceholders.SetGlobal(Ctrl.Tag, sColumn, iRow, ref oWs);
                            break;
                        }
                    case "InsertGlbUn":
                        {
                            SetPlaceholders.InsertGlobal(Ctrl.Tag, sColumn, iRow, ref oWs);
                            break;
                        }
                    case "DeleteGlbUn":
                        {
                            SetPlaceholders.InsertGlobal(Ctrl.Tag, sColumn, iRow, ref oWs);
                            break;
                        }
                    case "SetGlbSc":
                        {
                            SetPlaceholders.SetGlobal(Ctrl.Tag, sColumn, iRow, ref oWs);
                            break;
                        }
                    case "ClearGlbSc":
                        {
                            SetPlaceholders.SetGlobal(Ctrl.Tag, sColumn, iRow, ref oWs);
                            break;
                        }
                    case "InsertGlbSc":
                        {
                            SetPlaceholders.InsertGlobal(Ctrl.Tag, sColumn, iRow, ref oWs);
                            break;
                        }
                    case "DeleteGlbSc":
                        {
                            SetPlaceholders.InsertGlobal(Ctrl.Tag, sColumn, iRow, ref oWs);
                            break;
                        }
                    case "SetIdent":
                        {
                            SetPlaceholders.SetGlobal(Ctrl.Tag, sColumn, iRow, ref oWs);
                            break;
                        }
                    case "ClearIdent":
                        {
                            SetPlaceholders.SetGlobal(Ctrl.Tag, sColumn, iRow, ref oWs);
                            break;
                        }
                    case "InsertIdent":
                        {
                            SetPlaceholders.InsertGlobal(Ctrl.Tag, sColumn, iRow, ref oWs);
                            break;
                        }
                    case "DeleteIdent":
                        {
                            SetPlaceholders.InsertGlobal(Ctrl.Tag, sColumn, iRow, ref oWs);
                            break;
                        }
                    case "SetOpt":
                        {
                            // SetOpt and ClearOpt make the identical call with the same arguments,
                            // so the two tags cannot behave differently here.
                            SetPlaceholders.SetStartupOptional(sColumn, iRow, ref oWs);
                            break;
                        }
                    case "ClearOpt":
                        {
                            SetPlaceholders.SetStartupOptional(sColumn, iRow, ref oWs);
                            break;
                        }
                    // The LngOpt tags follow the same split: LngOpt and ClearLngOpt go to
                    // SetGlobal, Insert and Delete go to InsertGlobal.
                    case "LngOpt":
                        {
                            SetPlaceholders.SetGlobal(Ctrl.Tag, sColumn, iRow, ref oWs);
                            break;
                        }
                    case "ClearLngOpt":
                        {
                            SetPlaceholders.SetGlobal(Ctrl.Tag, sColumn, iRow, ref oWs);
                            break;
                        }
                    case "InsertLngOpt":
                        {
                            SetPlaceholders.InsertGlobal(Ctrl.Tag, sColumn, iRow, ref oWs);
                            break;
                        }
                    case "DeleteLngOpt":
                        {
                            SetPlaceholders.InsertGlobal(Ctrl.Tag, sColumn, iRow, ref oWs);
                            break;
                        }
                    case "Footnote_Editor":
                        {
                            // A cell whose Value2 is null, which is how Excel reports an empty
                            // cell, cannot receive a footnote.
                            if (oWs.Range[sColumn + iRow, Type.Missing].Value2 == null)
                            {
                                System.Windows.Forms.MessageBox.Show("Footnote cannot be entered for blank value");
                            }
                            else
                            {
                                // The first HtmlEditor argument is true for footnote editing and
                                // false for the rich-text editor in the next case.
                                var fh = new HtmlEditor(true, iRow, sColumn);
                                fh.ShowDialog();
                            }
                            break;
                        }
                    case "Text_Editor":
                        {
                            if (CheckPrimaryElement.IsCurrentCellTextBlock(sColumn, iRow, ref oWs))
                            {
                                var fh = new HtmlEditor(false, iRow, sColumn);
                                fh.ShowDialog();
                            }
                            else
                            {
                                System.Windows.Forms.MessageBox.Show("Selected row is not a text item type, Select a row which is String Item Type");
                            }
                            break;
                        }
                    case "Footnote_Editor_Clear":
                        // Cancel leaves the whole handler. OK goes on to the delete.
                        if (System.Windows.Forms.MessageBox.Show("Do you want to delete footnote for this cell?",
                            "Confirm Delete",
                            MessageBoxButtons.OKCancel) == System.Windows.Forms.DialogResult.Cancel)
                        {
                            return;
                        }
                            
                        // DeleteFootnote returns false on failure, and only that produces a
                        // message.
                        if (!FootNotesBL.DeleteFootnote(iRow, sColumn, ref oWs))
                        {
                            System.Windows.Forms.MessageBox.Show("Clearing footnote failed");
                        }
                        break;
                    case "Text_Editor_Clear":
                        {
                            // The confirmation is shown only after the cell passes the text-block
                            // check. The clear itself uses the same DeleteFootnote call as the
                            // footnote case.
                            if (CheckPrimaryElement.IsCurrentCellTextBlock(sColumn, iRow, ref oWs))
                            {
                                if (System.Windows.Forms.MessageBox.Show("Do you want to delete rich-text for this cell?",
                                    "Confirm Delete",
                                    MessageBoxButtons.OKCancel) == System.Windows.Forms.DialogResult.Cancel)
                                {
                                    return;
                                }

                                if (!FootNotesBL.DeleteFootnote(iRow, sColumn, ref oWs))
                                {
                                    System.Windows.Forms.MessageBox.Show("Clearing Rich Text failed");
                                }
                            }
                            else
                            {
                                System.Windows.Forms.MessageBox.Show("Selected row is not a text item type, Select a row which is String Item Type");
                            }
                            break;
                        }
                    #region "ADD DYNAMIC EXTENSION ROW"
                    case "AddDynExtRow":
                        // The add-row form opens only for #DYNDOM# and #EXTDOM# placeholders and
                        // gets the active cell's layout.
                        if (currPlc.PlaceholderId == "#DYNDOM#" || currPlc.PlaceholderId == "#EXTDOM#")
                        {
                            Package.AddDynExtRows addExtRow = new Package.AddDynExtRows(sColumn, iRow, lyoDetail);
                            addExtRow.ShowDialog();
                        }
                        else
                        {
                            System.Windows.Forms.MessageBox.Show("This option can be used only for adding domains only");
                        }
                        break;

                    case "DelDynExtRow":
                        // The confirmation comes before the placeholder check, so confirming on
                        // any other placeholder closes without a message and deletes nothing.
                        if (System.Windows.Forms.MessageBox.Show("Do you want to delete current Domain-Row?",
                            "Confirm Delete",
                            MessageBoxButtons.OKCancel) == System.Windows.Forms.DialogResult.Cancel)
                        {
                            return;
                        }

                        if (currPlc.PlaceholderId == "#DYNDOM#" || currPlc.PlaceholderId == "#EXTDOM#")
                        { 
                            AddDynExtRows.DeleteDomainRow(sColumn, iRow, lyoDetail);
                        }
                        break;
                    #endregion
                    #region "ADD NEW LINEITEM"
                    case "AddNewLnItm":
                        break;
                    
                    case "DelNewLnItm":
                        if (System.Windows.Forms.MessageBox.Show("Do you want to delete the new lineitem?",
                            "Confirm Delete",
                            MessageBoxButtons.OKCancel) == System.Windows.Forms.DialogResult.Cancel)
                        {
                            return;
                        }
                        // The call takes no cell arguments; it decides for itself which line item
                        // is affected.
                        CheckPrimaryElement.DeleteIfNewLineItem();
                        break;
                    #endregion
                    #region "SET LOCKED FOR SELECTION"
                    case "SetLocked":
                        // Each cell of the current selection is found again on oWs by column
                        // letter and row, so the changes go to the active cell's sheet. Fill index
                        // 15 is set together with Locked = true, and RemoveLocked undoes both.
                        Excel.Range locked = ZenvaNia.Globals.ThisWorkbook.Application.Selection as Excel.Range;
                        foreach(Excel.Range cell in locked){
                        oWs.Range[cell.Column.Chr() + cell.Row, Type.Missing].Interior.ColorIndex = 15;
                        // Excel's Locked flag only restricts editing while the sheet is protected.
                        oWs.Range[cell.Column.Chr() + cell.Row, Type.Missing].Locked = true;
                        }
                        break;
                    #endregion
                    #region "REMOVE LOCKED FOR SELECTION"
                    case "RemoveLocked":
                        Excel.Range  unlocked = ZenvaNia.Globals.ThisWorkbook.Application.Selection as Excel.Range;
                        foreach(Excel.Range cell in unlocked){
                        // Reverses SetLocked: fill index 2 and Locked = false.
                        oWs.Range[cell.Column.Chr() + cell.Row, Type.Missing].Interior.ColorIndex = 2;
                        oWs.Range[cell.Column.Chr() + cell.Row, Type.Missing].Locked = false;
                        }
                        break;
                    #endregion
                    #region"REMOVE SINGLE LINE DOM SELECTION"
                    case "RemoveSleDom":
                        Excel.Range  sleDom = ZenvaNia.Globals.ThisWorkbook.Application.Selection as Excel.Range;
                        foreach(Excel.Range cell in sleDom){
                        // Placeholders are looked up in the active cell's layout. The cell is
                        // reset (fill index 2, locked) only when it belongs to a #DYNDOM#
                        // placeholder.
                        var plcExtDom =lyrEditorBL.GetPlaceholderForCell(cell.Column.Chr(),cell.Row,ref lyoDetail);
                        if (plcExtDom.PlaceholderId =="#DYNDOM#"){
                        oWs.Range[cell.Column.Chr() + cell.Row, Type.Missing].Interior.ColorIndex = 2;
                        oWs.Range[cell.Column.Chr() + cell.Row, Type.Missing].Locked = true;
                        }else{
                        // The first cell that fails is selected and named in the message.
                        oWs.Range[cell.Column.Chr() + cell.Row, Type.Missing].Select();
                        MessageBox.Show("This option is not for this placeholder at cell: "+cell.Column.Chr() + cell.Row);
                        // This break leaves only the foreach. Cells handled before the failing one
                        // keep their changes, and the break after the loop then leaves the switch.
                        break;
                        }}
                        break;
                    #endregion
                    #region"SET SINGLE LINE DOM"
                    case "SetSleDom":
                        // Only the active cell is changed: fill index 35 and unlocked.
                        // RemoveSleDom puts both back.
                        if (currPlc.PlaceholderId == "#DYNDOM#"){
                        oWs.Range[sColumn + iRow, Type.Missing].Interior.ColorIndex = 35;
                        oWs.Range[sColumn + iRow, Type.Missing].Locked = false;
                        }else{
                        MessageBox.Show("This option is not for this placeholder");
                        }
                        break;
                        #endregion
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                // An exception from any case ends up here, and the user sees the full exception
                // text, including the stack trace.
                MessageBox.Show(ex.ToString());
            }
        }
    }
}
