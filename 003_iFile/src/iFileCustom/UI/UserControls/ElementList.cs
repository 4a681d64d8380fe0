/*
 * Builds a tree panel that mirrors the active worksheet's layouts as numbered sections and turns
 * picks in that tree into Excel cell selections and note, footnote or clear actions. Tree building
 * reads each layout's #PRIM# placeholder and its table placeholder, and gives each cell leaf a
 * Name of the form column-dash-row, such as "D-12". Selecting or clicking a named node selects
 * that cell and stores the name in RowCol. The Insert Notes and Insert FootNote menu handlers
 * later split RowCol back into column and row, find the cell's layout again and open FrmHtmlEditor
 * with the matching header text. GetElementList hands out one shared instance.
 */
using iFile.iFileCore.Classes;
using iFile.iFileCustom.Utility;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using FrmHtmlEditor = iFile.iFileCustom.UI.Forms.FrmHtmlEditor;

namespace iFile.iFileCustom.UI.UserControls
{
    public class ElementList : System.Windows.Forms.UserControl
    {
        #region Constructor
        /// <summary>
        /// Last picked node Name in "Column-Row" form, such as "C-7"; it stays null until a named
        /// node is picked, and the insert handlers do nothing while it is null.
        /// </summary>
        private string RowCol = null;
        /// <summary>
        /// Backing field for GetElementList; it is created on first request and reused afterwards.
        /// </summary>
        private static ElementList eleInstance = null;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Constructor
        /// </summary>
        public ElementList()
        {
            InitializeComponent();
            iFileCustom.UI.Forms.BaseForm.IntializeValuesCommon(this);
        }
        #endregion

        #region Methods
        /// <summary>
        /// Lazily creates the shared panel on the first call, then returns that same object on
        /// every later call, so all callers share one tree and one RowCol.
        /// </summary>
        public static ElementList GetElementList()
        {
            if (eleInstance == null)
            {
                eleInstance = new ElementList();
            }
            return eleInstance;
        }

        public TreeView TreeViewListNotes;
        private ContextMenuStrip ContextMenuTree;
        private ToolStripMenuItem ToolStripMenuInsertNote;
        private ToolStripMenuItem ToolStripMenuFootNote;
        private ToolStripSeparator ToolStripSeparatorCtx;
        private ToolStripMenuItem ToolStripMenuClearRichText;
        private ToolStripMenuItem ToolStripMenuClearFN;

        // Method to Create List of Notes,FootNotes,Placeholders for a Sheet
        private void GetElementAddress(object sh)
        {
            try
            {
                Worksheet ws = sh as Worksheet;
                string wsName = ws.Name;
                SheetEditorBL obj = new SheetEditorBL();
                SheetDetails sheetElement = obj.GetSheetDetails(ws.Name,true,true);
                // The tree is cleared first, so a rebuild replaces the previous sheet's nodes
                // instead of appending to them.
                TreeViewListNotes.Nodes.Clear();


                TreeNode oNode = null;
                oNode = new TreeNode(ws.Name);
                TreeNode oItemNode = new TreeNode();

                // One section node per layout, labelled with the localized SectionText plus a
                // 1-based index, so the first layout becomes "...1".
                for (int i = 0; i < sheetElement.Layouts.Count; i++)
                {
                    LayoutDetails obos = sheetElement.Layouts[i];


                    oItemNode = new System.Windows.Forms.TreeNode(ManageResourceReader.ReadResources().GetString("SectionText") + (i + 1));
                    List<Placeholder> objPlaceholders = obos.Placeholders;
                    Placeholder EleValue=null;
                    // The #PRIM# placeholder holds the header cells; only the first match is used.
                    foreach (var s in objPlaceholders)
                    {
                         if (s.PlaceholderId == "#PRIM#")
                         {
                             EleValue = s;
                             break;
                         }
                    }
                    Placeholder objTable = obos.TablePlaceholder;

                    int rw = EleValue.StartRow;
                    // A #PRIM# placeholder one column wide holds row headers, one per row; a wider
                    // one holds column headers along its start row.
                    if (EleValue.StartCol == EleValue.EndCol)
                    {
                        // With a one-column table each row becomes a single leaf whose text is the
                        // header value and whose Name addresses the table cell in that row.
                        if (objTable.StartCol == objTable.EndCol)
                        {
                            for (int j = EleValue.StartRow; j <= EleValue.EndRow; j++)
                            {
                                oItemNode.Nodes.Add(objTable.StartCol + "-" + j, Convert.ToString((object)ws.Range[EleValue.StartCol + j].Value2));    //changed from _ to - ,because range split split preceding String shud be CellAddress mandatory
                             }
                         }
                        else
                        {
                            // With a wider table each header row becomes a group node. For
                            // example, headers in B5:B7 and a table spanning C to E give a group
                            // per row 5 to 7, each with leaves "C-5", "D-5", "E-5" labelled "Cell
                            // - C5" and so on. Group nodes get no Name, so picking them selects
                            // nothing.
                            for (int j = EleValue.StartRow; j <= EleValue.EndRow; j++)
                            {
                                TreeNode nd = new TreeNode(Convert.ToString((object)ws.Range[EleValue.StartCol + j].Value2));

                                // Columns are walked by converting the start and end letters with
                                // Asc and turning each step back with Chr.
                                for (int x = ExtensionMethods.Asc(objTable.StartCol); x <= ExtensionMethods.Asc(objTable.EndCol); x++)
                                { 
                                    nd.Nodes.Add(ExtensionMethods.Chr(x) + "-" + j, "Cell - " + ExtensionMethods.Chr(x) + j);
                                }
                                oItemNode.Nodes.Add(nd);
                            }                          
                        }
                       
                        oNode.Nodes.Add(oItemNode);
                    }   
                    // Column headers: one group per header column, labelled with the value in the
                    // #PRIM# start row, with a leaf for every table row in that column.
                    if (EleValue.StartCol != EleValue.EndCol)
                    {
                        for (int k = ExtensionMethods.Asc(EleValue.StartCol); k <= ExtensionMethods.Asc(EleValue.EndCol); k++)
                        {
                            TreeNode nd = new TreeNode(Convert.ToString((object)ws.Range[ExtensionMethods.Chr(k) + EleValue.StartRow ].Value2));
                            for (int l = objTable.StartRow; l <= objTable.EndRow; l++)
                            {
                                nd.Nodes.Add(ExtensionMethods.Chr(k) + "-" + l, "Cell  - " + ExtensionMethods.Chr(k) + l);
                            }
                            oItemNode.Nodes.Add(nd);
                        }
                        oNode.Nodes.Add(oItemNode);
                     }
                }

                // The root and the first section are expanded so the first layout's entries are
                // visible when the tree appears.
                oNode.Expand();
                oNode.Nodes[0].Expand();
                TreeViewListNotes.Nodes.Add(oNode);
           
            }
            catch (Exception e)
            {
                // Any failure while reading the sheet is logged and shown as the general error
                // message, and the tree keeps whatever nodes were added before the failure.
                ApplicationLog.WriteLog(e);
                MsgBox.Show(MessageResource.GEN_02, e);
            }

        }

        // To perform Click Event on Notes Treeview Node Mouse Click.
        private void TreeViewListNotes_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            try
            {
                // Only named nodes are cell leaves. Removing the dash turns "C-7" into the Excel
                // address "C7".
                if (e.Node.Name != "")
                {
                    Worksheet ws = CommonData._WORKBOOK.ActiveSheet as Worksheet;
                    ws.Range[e.Node.Name.Replace("-", "")].Select();
                    // The dashed form is kept so the menu handlers can split column and row apart.
                    RowCol = e.Node.Name;
                }

            }
            catch (Exception ex)
            {
                ApplicationLog.WriteLog(ex);
                MsgBox.Show(MessageResource.GEN_02, ex);
            }

        }

        // Click Event on Insert Notes Context Menu
        private void ToolStripMenuInsertNote_Click(object sender, EventArgs e)
        {
            try
            {
                if (RowCol != null)
                {
                    string colNote = "";
                    // rowCol[0] is the column letters and rowCol[1] is the row number as text.
                    string[] rowCol = RowCol.Split('-');
                    Worksheet  objSheet = CommonData._WORKBOOK.ActiveSheet as Worksheet;

                    // The note editor opens only when this check accepts the cell as a text block;
                    // otherwise the click does nothing.
                    if (CheckPrimaryElement.IsCurrentCellTextBlock(rowCol[0], Convert.ToInt32(rowCol[1]), ref  objSheet))
                    {
                        SheetEditorBL obj = new SheetEditorBL();
                        SheetDetails sheetElement = obj.GetSheetDetails(objSheet.Name, true, true);
                        LayoutEditorBL layoutObj = new LayoutEditorBL();
                        // The sheet details are reloaded on each click, so the layout lookup
                        // reflects the sheet as it is now.
                        LayoutDetails layoutElement = layoutObj.GetLayoutForCell(rowCol[0],
                            Convert.ToInt32(rowCol[1]), ref sheetElement.Layouts);

                        Placeholder EleValue = null;
                        foreach (var s in layoutElement.Placeholders)
                        {
                            if (s.PlaceholderId == "#PRIM#")
                            {
                                EleValue = s;
                                break;
                            }
                        }

                    

                        // The header text for the editor comes from the same cell the tree used as
                        // a label. Row headers are read at the #PRIM# column and the picked row;
                        // column headers are read at the picked column and the #PRIM# start row.
                        if (EleValue.StartCol == EleValue.EndCol)
                        {
                            colNote = Convert.ToString((object)objSheet.Range[EleValue.StartCol + rowCol[1]].Value2);
                        }
                        else
                        {
                            colNote = Convert.ToString((object)objSheet.Range[rowCol[0] + EleValue.StartRow].Value2);
                        }
                        // The editor runs modally and receives false here, while the footnote
                        // handler passes true for the same argument.
                        FrmHtmlEditor frmNotes = new FrmHtmlEditor(false, Convert.ToInt32(rowCol[1]), rowCol[0], colNote, objSheet);
                        frmNotes.ShowDialog();
                        frmNotes.Close();

                    }


                }
            }
            catch (Exception ex)
            {
                ApplicationLog.WriteLog(ex);
                MsgBox.Show(MessageResource.GEN_02, ex);
            }

        }

        /// <summary>
        /// Does the same as the mouse-click handler, so keyboard navigation also moves the Excel
        /// selection and updates RowCol.
        /// </summary>
        private void TreeViewListNotes_AfterSelect(object sender, TreeViewEventArgs e)
        {
            try
            {
                if (e.Node.Name != "")
                {
                    Worksheet ws = CommonData._WORKBOOK.ActiveSheet as Worksheet;
                    ws.Range[e.Node.Name.Replace("-","")].Select();
                    RowCol = e.Node.Name;
                }

            }
            catch (Exception ex)
            {
                ApplicationLog.WriteLog(ex);
                MsgBox.Show(MessageResource.GEN_02, ex);
            }

        }

        #endregion

        /// <summary>
        /// Works on the tree's current SelectedNode rather than RowCol, and refreshes RowCol from
        /// it.
        /// </summary>
        private void ToolStripMenuClearRichText_Click(object sender, EventArgs e)
        {
            try
            {
                TreeNode nde = TreeViewListNotes.SelectedNode;
                Worksheet objSheet = CommonData._WORKBOOK.ActiveSheet as Worksheet;
                if(nde!=null)
                if (nde.Name != "")
                {
                    RowCol = nde.Name;
                    string[] rowCol = RowCol.Split('-');
                    FootNotesBL objfn = new FootNotesBL(false);

                    // If DeleteFootNote reports false, the method stops here and the cell is left
                    // as it is.
                    if (!objfn.DeleteFootNote(Convert.ToInt32(rowCol[1]), rowCol[0], ref objSheet))
                        return;

                    // The row text is parsed to an int and appended again, so "C-7" addresses C7.
                    // The cell is emptied and then unlocked.
                    objSheet.Range[rowCol[0]+Convert.ToInt32(rowCol[1])].Value2 = "";
                    objSheet.Range[rowCol[0] + Convert.ToInt32(rowCol[1])].Locked = false;

                }

            }
            catch(Exception ex)
            {
                ApplicationLog.WriteLog(ex);
                MsgBox.Show(MessageResource.GEN_02, ex);
            }
        }

        /// <summary>
        /// Unlike Insert Notes, this handler skips the text-block check and only requires the
        /// picked cell to hold a value; an empty cell leaves the menu item with no effect.
        /// </summary>
        private void ToolStripMenuFootNote_Click(object sender, EventArgs e)
        {
            try
            {
                string colNote = "";
                Worksheet objSheet = CommonData._WORKBOOK.ActiveSheet as Worksheet;
                if (RowCol != null)
                {
                    string[] rowCol = RowCol.Split('-');
                    if (objSheet.Range[rowCol[0] + rowCol[1]].Value2!=null)
                    {
                        SheetEditorBL obj = new SheetEditorBL();
                        SheetDetails sheetElement = obj.GetSheetDetails(objSheet.Name, true, true);
                        LayoutEditorBL layoutObj = new LayoutEditorBL();
                        LayoutDetails layoutElement = layoutObj.GetLayoutForCell(rowCol[0],
                            Convert.ToInt32(rowCol[1]), ref sheetElement.Layouts);

                        Placeholder EleValue = null;
                        foreach (var s in layoutElement.Placeholders)
                        {
                            if (s.PlaceholderId == "#PRIM#")
                            {
                                EleValue = s;
                                break;
                            }
                        }

                        // This uses the same header rule as Insert Notes: row headers come from
                        // the #PRIM# column, and column headers come from its start row.
                        if (EleValue.StartCol == EleValue.EndCol)
                        {
                            colNote = Convert.ToString((object)objSheet.Range[EleValue.StartCol + rowCol[1]].Value2);
                        }
                        else
                        {
                            colNote = Convert.ToString((object)objSheet.Range[rowCol[0] + EleValue.StartRow].Value2);
                        }
                        // Passing true opens the editor in footnote mode for the picked row and
                        // column.
                        FrmHtmlEditor frmNotes = new FrmHtmlEditor(true, Convert.ToInt32(rowCol[1]), rowCol[0], colNote, objSheet);
                        frmNotes.ShowDialog();
                    }
                }
            }
            catch(Exception ex)
            {
                ApplicationLog.WriteLog(ex);
                MsgBox.Show(MessageResource.GEN_02, ex);
            }
        }


        #region Dispose
        protected override void Dispose(bool disposing)
        {
            // Event handlers are detached before the child components are disposed.
            CommonUtil.DetachEvents(this);
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Sets up a tree that fills the control and has a context menu. It wires the select and
        /// click handlers, plus Click handlers for Insert Notes, Insert FootNote and Clear Rich
        /// Text.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.TreeViewListNotes = new System.Windows.Forms.TreeView();
            this.ContextMenuTree = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ToolStripMenuInsertNote = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuFootNote = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripSeparatorCtx = new System.Windows.Forms.ToolStripSeparator();
            this.ToolStripMenuClearRichText = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuClearFN = new System.Windows.Forms.ToolStripMenuItem();
            this.ContextMenuTree.SuspendLayout();
            this.SuspendLayout();
            // 
            // TreeViewListNotes
            // 
            this.TreeViewListNotes.ContextMenuStrip = this.ContextMenuTree;
            this.TreeViewListNotes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TreeViewListNotes.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TreeViewListNotes.Location = new System.Drawing.Point(0, 0);
            this.TreeViewListNotes.Name = "TreeViewListNotes";
            this.TreeViewListNotes.Size = new System.Drawing.Size(251, 371);
            this.TreeViewListNotes.TabIndex = 1;
            this.TreeViewListNotes.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.TreeViewListNotes_AfterSelect);
            this.TreeViewListNotes.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.TreeViewListNotes_NodeMouseClick);
            // 
            // ContextMenuTree
            // 
            this.ContextMenuTree.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuInsertNote,
            this.ToolStripMenuFootNote,
            this.ToolStripSeparatorCtx,
            this.ToolStripMenuClearRichText,
            this.ToolStripMenuClearFN});
            this.ContextMenuTree.Name = "ContextMenuTree";
            this.ContextMenuTree.Size = new System.Drawing.Size(157, 98);
            // 
            // ToolStripMenuInsertNote
            // 
            this.ToolStripMenuInsertNote.Name = "ToolStripMenuInsertNote";
            this.ToolStripMenuInsertNote.Size = new System.Drawing.Size(156, 22);
            this.ToolStripMenuInsertNote.Text = "Insert Notes";
            this.ToolStripMenuInsertNote.Click += new System.EventHandler(this.ToolStripMenuInsertNote_Click);
            // 
            // ToolStripMenuFootNote
            // 
            this.ToolStripMenuFootNote.Name = "ToolStripMenuFootNote";
            this.ToolStripMenuFootNote.Size = new System.Drawing.Size(156, 22);
            this.ToolStripMenuFootNote.Text = "Insert FootNote";
            this.ToolStripMenuFootNote.Click += new System.EventHandler(this.ToolStripMenuFootNote_Click);
            // 
            // ToolStripSeparatorCtx
            // 
            this.ToolStripSeparatorCtx.Name = "ToolStripSeparatorCtx";
            this.ToolStripSeparatorCtx.Size = new System.Drawing.Size(153, 6);
            // 
            // ToolStripMenuClearRichText
            // 
            this.ToolStripMenuClearRichText.Name = "ToolStripMenuClearRichText";
            this.ToolStripMenuClearRichText.Size = new System.Drawing.Size(156, 22);
            this.ToolStripMenuClearRichText.Text = "Clear Rich Text";
            this.ToolStripMenuClearRichText.Click += new System.EventHandler(this.ToolStripMenuClearRichText_Click);
            // 
            // ToolStripMenuClearFN
            // 
            this.ToolStripMenuClearFN.Name = "ToolStripMenuClearFN";
            this.ToolStripMenuClearFN.Size = new System.Drawing.Size(156, 22);
            this.ToolStripMenuClearFN.Text = "Clear FootNote";
            // 
            // ElementList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.TreeViewListNotes);
            this.Name = "ElementList";
            this.Size = new System.Drawing.Size(251, 371);
            this.ContextMenuTree.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
