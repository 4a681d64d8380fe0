/*
 * Builds the add-in's top-level popup in the host application's worksheet menu bar from a MenuItem
 * tree, and turns each click on one of its buttons into an action chosen by the button's Parameter
 * string. CreateiFileMenu reads the tree and refuses to build a second copy when a popup with the
 * same caption already exists; in that case it schedules a save-and-close instead. Otherwise it
 * adds popups and buttons recursively through CreateMenu. The new popup is kept in the static
 * MAINMENU, so DeleteiFileMenu and the startup-menu toggles can reach it from any instance,
 * including the fresh instances the mode-switch routines create. menuItem_Click checks the active
 * sheet and cell before it opens forms or edits cells, and in Package mode it relocks the sheets
 * after every command.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using iFile.Package;
using Excel = Microsoft.Office.Interop.Excel;
using Placeholder = iFile.iFileCore.Classes.Placeholder;

namespace iFile.Classes
{
	/// <summary>
	/// Creates IFile Menu
	/// </summary>
	public partial class MenuItemManager
	{
		/// <summary>
		/// Workbook passed to the constructor; the constructor uses it to reach the application's
		/// CommandBars.
		/// </summary>
		private ZenvaNia.ThisWorkbook _wb;

		/// <summary>
		/// Menubar contains different menu like File, View,Insert, etc
		/// </summary>
		private Microsoft.Office.Core.CommandBar m_ExcelMenuBar;

		/// <summary>
		/// iFile menu buttons
		/// </summary>
		private List<Microsoft.Office.Core.CommandBarButton> m_btnList;

		/// <summary>
		/// Main menu containing all the sub-menus related to iFile
		/// </summary>
		private static Microsoft.Office.Core.CommandBarPopup MAINMENU=null;

		/// <summary>
		/// Array of MenuItem objects
		/// Each object denotes the Menu items that appears on excel.
		/// </summary>
		private List<MenuItem> menuList=null;

		/// <summary>
		/// Initializes the menu
		/// </summary>
		public MenuItemManager(ZenvaNia.ThisWorkbook wb)
		{
			// The menu bar is captured once, here. CreateiFileMenu sets m_ExcelMenuBar to null in
			// its finally block, so each instance builds the menu at most once. The mode-switch
			// routines construct a new instance before every rebuild.
			_wb=wb;
			// CommandBars is indexed by the bar's name. The lookup runs when the object is
			// constructed, not when the menu is built.
			m_ExcelMenuBar=_wb.Application.CommandBars["Worksheet Menu Bar"];
		}

		/// <summary>
		/// Initialize and add all menus
		/// </summary>
		public void CreateiFileMenu()
		{
			try
			{
				// The root item gives the caption of the top-level popup, and its children become
				// the popup's contents. The root's own tooltip and tag are not used here.
				MenuItem mMenuItem=new MenuItem().ReadMenuItem();
				//  menu bar item control collection
				foreach(Microsoft.Office.Core.CommandBarPopup popup in m_ExcelMenuBar.Controls)
				{
					// Exact, case-sensitive caption match. Any existing top-level popup with the
					// same caption counts as another open copy of the template.
					if(popup.Caption == mMenuItem.name)
					{
						System.Windows.Forms.MessageBox.Show("There is already 1 "+mMenuItem.name+" open on the machine."+Environment.NewLine+"It is recommended to open and use only one "+mMenuItem.name+" template at any time."+Environment.NewLine+"Please close one of the open iFile templates","BRADENO iFile");
						try
						{
							// Setting the shared exit flag silences the error dialogs here and in
							// menuItem_Click while the workbook is being closed.
							iFile.Package.Startup.ToExit = true;
							// The save-and-close runs on a BackgroundWorker thread, so this method
							// can return first. The worker's exceptions are not observed here,
							// because no RunWorkerCompleted handler is attached.
							BackgroundWorker bgw1 = new BackgroundWorker();
							bgw1.DoWork += new DoWorkEventHandler(bgw1_DoWork);
							bgw1.RunWorkerAsync();
						}
						catch
						{}
						// Returning here leaves MAINMENU unchanged and adds no controls to the
						// menu bar.
						return;
					}
				}

				//Add iFile Menu Dropdown
				Microsoft.Office.Core.CommandBarPopup TopMenu=(Microsoft.Office.Core.CommandBarPopup)m_ExcelMenuBar.Controls.Add(Microsoft.Office.Core.MsoControlType.msoControlPopup, System.Type.Missing, System.Type.Missing, System.Type.Missing,true);
				//Set caption for iFile Menu
				TopMenu.Caption=mMenuItem.name;
				// MAINMENU is static, so the popup built last replaces any earlier reference for
				// every instance of this class.
				MAINMENU=TopMenu;
				// When the root has no children, the popup stays empty and m_btnList is never
				// created.
				if(mMenuItem.children!=null)
				{
					// The button list is created only when there are children to build.
					m_btnList=new List<Microsoft.Office.Core.CommandBarButton>();
					foreach(MenuItem menuItem in mMenuItem.children)
					{
						CreateMenu(menuItem,TopMenu);
					}
				}
			}
			catch(Exception ex)
			{
				// While the exit flag is set, build errors are swallowed silently. Otherwise the
				// full exception text is shown. In both cases the finally block still releases the
				// menu bar reference.
				if (!Startup.ToExit)
					MessageBox.Show(ex.ToString());
			}
			finally
			{
				//clean up
				m_ExcelMenuBar = null;
			}
		}

		/// <summary>
		/// Runs on the worker thread started by CreateiFileMenu. Marking the workbook as saved
		/// after Save means closing it raises no save prompt.
		/// </summary>
		private void bgw1_DoWork(object sender, DoWorkEventArgs e)
		{
			// Works on the shared CommonData workbook, not on the _wb field of this instance.
			CommonData._WORKBOOK.Save();
			CommonData._WORKBOOK.Saved = true;
			// When this is the only open workbook, the whole application quits. Otherwise only
			// this workbook is closed, so the user's other workbooks stay open.
			if (CommonData._WORKBOOK.Application.Workbooks.Count == 1)
				CommonData._WORKBOOK.Application.Quit();
			else
				CommonData._WORKBOOK.Close(Missing.Value, Missing.Value, Missing.Value);
		}

		/// <summary>
		/// Delete iFile Menu
		/// </summary>
		public void DeleteiFileMenu()
		{
			// Deletes the popup held in the static field. Because of that, a freshly constructed
			// instance can remove the menu that an earlier instance built. If no menu has been
			// built yet in this process, MAINMENU is null and the call throws.
			MAINMENU.Delete(Missing.Value);
		}

		/// <summary>
		/// Create all Menu/SubMenus for the iFile Menu
		/// </summary>
		/// <param name="root">Root MenuItem</param>
		/// <param name="mainMenu">CommandBarPopup control in excel</param>
		public void CreateMenu(MenuItem root,Microsoft.Office.Core.CommandBarPopup mainMenu)
		{
			// Recursive builder: an item with null children becomes a button under mainMenu, and
			// any other item becomes a popup whose children are built inside it. Example: an item
			// "Layouts" with children "Add" and "Delete" gives a "Layouts" popup holding two
			// buttons. An item whose children list is non-null but empty gives an empty popup.
			if(root.children==null)
			{
				AddMenuItem(root.name,root.tooltip,root.tag,mainMenu);
			}
			else
			{
				// The new popup becomes the parent for this item's children, so the nesting of the
				// menu mirrors the nesting of the MenuItem tree.
				Microsoft.Office.Core.CommandBarPopup submenuPopup = AddMenuPopup(root.name, root.tooltip, mainMenu);

				foreach (MenuItem submenu in root.children)
				{
					CreateMenu(submenu, submenuPopup);
				}
			}
		}

		/// <summary>
		/// Add a popup menu
		/// </summary>
		/// <param name="menuPopupCaption">Caption of popup</param>
		/// <param name="menuTooltip">ToolTip of menu</param>
		/// <param name="m_AddInMenu">MenuBar Controls</param>
		/// <returns>CommandBarPopup for popup added to the controls of popup</returns>
		private Microsoft.Office.Core.CommandBarPopup AddMenuPopup( string menuPopupCaption, string menuTooltip, Microsoft.Office.Core.CommandBarPopup m_AddInMenu) 
		{
			Microsoft.Office.Core.CommandBarPopup submenuPopup;
			// The last argument is the Office Temporary flag. The popup is added at the end of the
			// parent's controls.
			submenuPopup = (Microsoft.Office.Core.CommandBarPopup)m_AddInMenu.Controls.Add(Microsoft.Office.Core.MsoControlType.msoControlPopup, System.Type.Missing, System.Type.Missing, System.Type.Missing,true);
			submenuPopup.Caption = menuPopupCaption;
			// An empty tooltip leaves the control's default tooltip in place.
			if(menuTooltip!="") submenuPopup.TooltipText=menuTooltip;
			// The popup is made visible explicitly after its caption is set.
			submenuPopup.Visible=true;
			return submenuPopup;
		}

		/// <summary>
		/// Show the menu only on the Startup sheet
		/// </summary>
		public void ShowStartupMenu()
		{
			// Only the top-level controls under MAINMENU are touched. The popup captioned "Startup
			// Menu" and its direct children are enabled. Every other top-level popup and button is
			// disabled, and the contents of those other popups are left unchanged.
			string strStartupMenuItemCaption ="Startup Menu";
			
			foreach(Microsoft.Office.Core.CommandBarControl iControl in MAINMENU.Controls)
			{
				// The `as` tests separate popups from buttons. A control of any other type is left
				// unchanged.
				if(iControl as  Microsoft.Office.Core.CommandBarPopup != null)
				{
					if(iControl.Caption==strStartupMenuItemCaption)
					{
						iControl.Enabled=true;
						// Only direct children are enabled. Controls nested more deeply keep their
						// current state.
						foreach(Microsoft.Office.Core.CommandBarControl ISubControl in ((Microsoft.Office.Core.CommandBarPopup)iControl).Controls)
						{
							ISubControl.Enabled=true;
						}
					}
					else
					{
						iControl.Enabled=false;
					}
				}
				else if(iControl as Microsoft.Office.Core.CommandBarButton !=null)
				{
					iControl.Enabled= false;
				}
			}
		}
		
		/// <summary>
		/// Disable the Startup menu and enable all the other menus
		/// </summary>
		public void HideStartupMenu()
		{
			// Mirror of ShowStartupMenu: the "Startup Menu" popup and its direct children are
			// disabled, and every other top-level popup and button is enabled. The caption match
			// is exact, so a renamed startup popup would be treated like any other menu.
			string strStartupMenuItemCaption ="Startup Menu";
			foreach(Microsoft.Office.Core.CommandBarControl iControl in MAINMENU.Controls)
			{
				if(iControl as  Microsoft.Office.Core.CommandBarPopup != null)
				{
					if(iControl.Caption==strStartupMenuItemCaption)
					{
						iControl.Enabled=false;
						foreach(Microsoft.Office.Core.CommandBarControl ISubControl in ((Microsoft.Office.Core.CommandBarPopup)iControl).Controls)
						{
							ISubControl.Enabled=false;
						}
					}
					else
					{
						iControl.Enabled=true;
					}
				}
				else if(iControl as Microsoft.Office.Core.CommandBarButton !=null)
				{
					iControl.Enabled=true;
				}
			}
		}

		/// <summary>
		/// Checks whether the cell is locked and greyed out; if so its comment is removed
		/// </summary>
		public bool LockCells(Microsoft.Office.Interop.Excel.Range oRng)
		{
			// A cell counts as greyed out only when it is locked and its interior color index is
			// exactly 15. Example: a locked cell with color index 15 that carries a comment loses
			// the comment, and the method returns true. The same cell unlocked returns false and
			// keeps its comment.
			bool bLocked=Convert.ToBoolean(oRng.Locked);
			int _interior=Convert.ToInt32(oRng.Interior.ColorIndex);
			if(bLocked && _interior==15)
			{
				if(oRng.Comment!=null)
					oRng.Comment.Delete();
				return true;
			}
			return false;
		}

		/// <summary>
		/// Checks whether the cell is locked
		/// </summary>
		public bool LockCells2(Microsoft.Office.Interop.Excel.Range oRng)
		{
			// Reports only the Locked flag; color and comments are not examined.
			bool bLocked=Convert.ToBoolean(oRng.Locked);
			return bLocked;
		}

		/// <summary>
		/// Raised when any control is clicked
		/// </summary>
		public void menuItem_Click(Microsoft.Office.Core.CommandBarButton Ctrl,ref bool CancelDefault) 
		{
			// This first try only probes whether the application accepts commands. While a cell is
			// being edited, the Select call fails and the handler asks the user to leave edit
			// mode.
			try
			{
				// If the active sheet is not a worksheet (a chart sheet, for example), the `as`
				// cast gives null and Select throws. That case is treated like edit mode.
				Excel.Worksheet activeSheet = ((CommonData._WORKBOOK.Application.ActiveSheet) as Excel.Worksheet);
				activeSheet.Select();
			}
			catch
			{
				MessageBox.Show(LngLbl.Get("Worksheet is in edit-mode. Press Esc and then click any iFile Menu"), "BRADENO iFile");
				// This return comes before the main try block, so the Package-mode relock in the
				// final finally block does not run on this path.
				return;
			}

			try
			{
				// These locals are shared by every case below, because all switch sections share
				// one scope. Several helpers overwrite them through ref parameters, and the
				// initial values are the defaults those calls start from.
				Excel.Worksheet ws8=CommonData._WORKBOOK.ActiveSheet  as Excel.Worksheet;
				Excel.Range anRng8=CommonData._WORKBOOK.Application.ActiveCell;
				LayoutEditorBL _LayoutEditorBL=null;
				List<LayoutDetails> _listLayoutDetails=null;
				string activeCol="";
				int activeRow=0;
				LayoutDetails _LayoutDetails8=null;
				string _strSheetName="";
				int actRow=0;
				Placeholder _placeholder=null;

				// The button's Parameter string picks the action. A value with no matching case
				// does nothing, and the finally block below still runs. A null Parameter throws,
				// and the outer catch reports it.
				switch (Ctrl.Parameter.ToString())
				{
					case "FormulaMap":

						ZenvaNia.Classes.FormulaHelper.GenerateFormulaXml();
						break;

					case "EleMaster":
						ElementMasterProperties.GetElementMasterData();
						break;
					case "LytcDump":
						ElementMasterProperties.GetLayoutCellPropertiesDump();
						break;
					case "WriteValues":
						ZenvaNia.Package.InsGen.AutoFillValues.FillRandomValues();
						break;

					case "ShtEdit":
						iFile.Project.SheetEditor oSheetEditor=new iFile.Project.SheetEditor();
						oSheetEditor.Show();
						break;

					case "GrpEdit":
						iFile.Project.GroupEditor oGrpEdit=new iFile.Project.GroupEditor();
						oGrpEdit.ShowDialog();   
						break;
					case "Addlyt":
					{
						// Layouts can be added only to sheets registered through sheet management.
						// That check comes before the taxonomy check.
						if (!SheetEditorBL.IsiFileSheet(ws8.Name))
						{
							MessageBox.Show("Cannot add layouts to the current sheet as it is not added through sheet management option in iFile menu", "BRADENO iFile",
								MessageBoxButtons.OK, MessageBoxIcon.Error);
							break;
						}
						if (TaxonomyLoader.TaxonomyManaging._DTS==null)
						{
							MessageBox.Show("No Taxonomy Loaded!", "BRADENO iFile");
						}
						else
						{
							// A null layout argument opens the form for a new layout. The Edlyt
							// case passes the layout found at the active cell instead.
							iFile.ProjectCreator.AddLayout AddLayout=new iFile.ProjectCreator.AddLayout(ws8.Name,null);			
							AddLayout.Show();
						}
						break;
					}

					case "Dellyt":
						// CheckLayout resolves the layout under the active cell into
						// _LayoutDetails8 by ref. When it returns false, this case ends without a
						// message of its own.
						if  (CommonData.CheckLayout(ref ws8,ref anRng8,ref _LayoutDetails8))
						{
							if(MessageBox.Show("Do you want to delete Layout?","BRADENO iFile",MessageBoxButtons.YesNo,MessageBoxIcon.Question)==DialogResult.Yes)
							{
								LayoutEditorBL oLayoutEditorBL=new LayoutEditorBL();
								// The success message appears only when DeleteLayoutFromSheet
								// reports true. A false result ends silently.
								if (oLayoutEditorBL.DeleteLayoutFromSheet(_LayoutDetails8,ws8.Name))
									MessageBox.Show("Layout deleted Successfully","BRADENO iFile");
							}
						}
						break;
					case "Edlyt":
					{
						if  (CommonData.CheckLayout(ref ws8,ref anRng8,ref _LayoutDetails8))
						{
							if (TaxonomyLoader.TaxonomyManaging._DTS==null)
							{
								MessageBox.Show("No Taxonomy Loaded!","BRADENO iFile");
							}
							else
							{
								iFile.ProjectCreator.AddLayout AddLayout=new iFile.ProjectCreator.AddLayout(ws8.Name,_LayoutDetails8);			
								AddLayout.Show();
							}
						}
						break;
					}
		
					case "SetPrElRow":
						// All three primary-element cases require the active cell to be in a
						// "#TABLE#" placeholder of a layout. The Parameter string is passed to
						// GetInstance so the form knows whether the row, the column or the single
						// cell is being tagged.
						if  (CommonData.LayoutAndTableValidations(ws8.Name,ref _placeholder,ref _LayoutDetails8,"#TABLE#"))
						{
							iFile.ProjectCreator.AddPrimaryTag AddPrimaryRow=iFile.ProjectCreator.AddPrimaryTag.GetInstance(Ctrl.Parameter.ToString(),_LayoutDetails8);			
							AddPrimaryRow.Show();
						}
						break;
						
					case "SetPrElCol":
						if  (CommonData.LayoutAndTableValidations(ws8.Name,ref _placeholder,ref _LayoutDetails8,"#TABLE#"))
						{
							iFile.ProjectCreator.AddPrimaryTag AddPrimaryCol=iFile.ProjectCreator.AddPrimaryTag.GetInstance(Ctrl.Parameter.ToString(),_LayoutDetails8);			
							AddPrimaryCol.Show();
						}
						break;

					case "SetPrElCell":
						if  (CommonData.LayoutAndTableValidations(ws8.Name,ref _placeholder,ref _LayoutDetails8,"#TABLE#"))
						{
							iFile.ProjectCreator.AddPrimaryTag AddPrimaryCell=iFile.ProjectCreator.AddPrimaryTag.GetInstance(Ctrl.Parameter.ToString(),_LayoutDetails8);			
							AddPrimaryCell.Show();
						}
						break;

					case "AddPlcCustTop":
					{
						if  (CommonData.CheckLayout(ref ws8,ref anRng8,ref _LayoutDetails8))
						{
							_LayoutEditorBL=new LayoutEditorBL();
							// RowsTo is modal, so its Count is read only after the user closes it.
							// The loop then adds that many custom placeholders, each anchored at
							// the same active row and column. Example: Count 3 gives three
							// AddPlaceholderToLayout calls; a Count of 0 or less adds nothing.
							iFile.Project.RowsTo rowsTo=new iFile.Project.RowsTo(false,false,true);
							rowsTo.ShowDialog();
							int i=1;
							while(i<=rowsTo.Count)
							{
								// As the get_Range calls further down show, Chr turns the column
								// number into the column part of an A1 address. The layout details
								// are passed by ref, so each call sees the placeholders added by
								// the call before it.
								_LayoutEditorBL.AddPlaceholderToLayout("#CustPlc#",true,ref _LayoutDetails8,ref ws8,anRng8.Row,ExtensionMethods.Chr(anRng8.Column),PlaceholderType.Top);
								i++;
							}
						}
						break;
					}

					case "AddPlcCustLeft":
					{
						if (CommonData.CheckLayout(ref ws8,ref anRng8,ref _LayoutDetails8))
						{
							_LayoutEditorBL=new LayoutEditorBL();
							// Same flow as AddPlcCustTop, except that the placeholders are placed
							// to the left of the table instead of on top.
							iFile.Project.RowsTo rowsTo=new iFile.Project.RowsTo(false,false,true);
							rowsTo.ShowDialog();
							int i=1;
							while(i<=rowsTo.Count)
							{
								_LayoutEditorBL.AddPlaceholderToLayout("#CustPlc#",true,ref _LayoutDetails8,ref ws8,anRng8.Row,ExtensionMethods.Chr(anRng8.Column),PlaceholderType.Left);
								i++;
							}
						}
						break;
					}

					case "AddPlcCustInTbl":
						if  (CommonData.CheckLayout(ref ws8,ref anRng8,ref _LayoutDetails8))
						{
							// Custom placeholders inside a table are chosen per column in the
							// Select_Table_Columns form, which receives the placeholder id to
							// apply.
							iFile.ProjectCreator.Select_Table_Columns AddCustPlc=new iFile.ProjectCreator.Select_Table_Columns(_LayoutDetails8,"#CustPlc#");
							AddCustPlc.Show();
						}
						break;

					case "AddPlcSerialNo":

						if(CommonData.CheckLayout(ref ws8,ref anRng8,ref _LayoutDetails8))
						{
							// A layout may hold at most one "#SERIAL#" placeholder. The search
							// goes through the placeholders already stored on the layout.
							Placeholder SerialPlaceholder = _LayoutDetails8.Placeholders.Find(p => p.PlaceholderId == "#SERIAL#");

							if(SerialPlaceholder!=null)
							{
								MessageBox.Show("Only single serial placeholder is allowed per layout.","BRADENO iFile");
								break;
							}

							_LayoutEditorBL=new LayoutEditorBL();
							// The serial placeholder is always placed on the left, at the active
							// cell.
							_LayoutEditorBL.AddPlaceholderToLayout("#SERIAL#",true,ref _LayoutDetails8,ref ws8,anRng8.Row,ExtensionMethods.Chr(anRng8.Column),PlaceholderType.Left);
							
						}
						break;

					case "AddPlcTypLeft":
					{
						if  (CommonData.CheckLayout(ref ws8,ref anRng8,ref _LayoutDetails8))
						{
							_LayoutEditorBL=new LayoutEditorBL();
							// The placeholder is added before the taxonomy and cell checks below.
							// If one of those checks then fails, the new placeholder stays in
							// place and only the dimension dialog is skipped.
							if (_LayoutEditorBL.AddPlaceholderToLayout("#TYPDIM#",true,ref _LayoutDetails8,ref ws8,anRng8.Row,ExtensionMethods.Chr(anRng8.Column),PlaceholderType.Left))
							{
								if (TaxonomyLoader.TaxonomyManaging._DTS == null)
								{
									MessageBox.Show("Please load a Taxonomy", "BRADENO iFile");
									break;
								}
								// The active cell is looked up again after the add, so
								// _placeholder now describes the placeholder that was just created
								// at that cell.
								if(!RightClickPopup.GetPlaceholderLayoutForActiveCell(ref activeCol, ref activeRow, ref _placeholder, ref _LayoutDetails8))
								{
									MessageBox.Show("Please select a Valid Layout or Cell","BRADENO iFile");
									break;
								}
								if (_placeholder.PlaceholderId=="#TYPDIM#")
								{
									iFile.ProjectCreator.SetTypDim SetDim=new iFile.ProjectCreator.SetTypDim();
									// Hiding the control box and the cancel button leaves no way
									// to dismiss this dialog other than completing it. The
									// SetTypDim case shows the same form with both visible.
									SetDim.ControlBox=false;
									SetDim.btnCancel.Visible=false;
									SetDim.ShowDialog();
								}
								else
								{
									MessageBox.Show("Please select a Valid Placeholder Cell","BRADENO iFile");
									break;
								}
							}
						}
						break;
					}

					case "SetTypDim":
					{
						activeCol=ExtensionMethods.Chr(anRng8.Column);
						activeRow=anRng8.Row;
						_LayoutEditorBL=new LayoutEditorBL();
						// Layouts are read from the sheet before the sheet is confirmed as a
						// registered sheet. The result is used only when that check passes.
						_listLayoutDetails = _LayoutEditorBL.GetLayoutDetailsFromSheet(ws8.Name,true);
						_LayoutDetails8=_LayoutEditorBL.GetLayoutForCell(activeCol,activeRow,ref _listLayoutDetails);

						//check if the sheet is a valid iFile sheet
						if (SheetEditorBL.IsiFileSheet(ws8.Name))
						{
							// A null layout short-circuits the test, so the list's Count is
							// checked only when a layout was found.
							if(_LayoutDetails8 == null || _listLayoutDetails.Count==0)
							{
								MessageBox.Show("Please select a valid Layout","BRADENO iFile");
								break;
							}
							//check taxonomy is loaded or not
							else if (TaxonomyLoader.TaxonomyManaging._DTS==null)
							{
								MessageBox.Show("Please load a Taxonomy", "BRADENO iFile");
								break;
							}
							else
							{ 
								if(RightClickPopup.GetPlaceholderLayoutForActiveCell(ref activeCol, ref activeRow, ref _placeholder, ref _LayoutDetails8))
								{								
									// Only a "#TYPDIM#" placeholder may open the typed-dimension
									// dialog. Here the dialog can be cancelled.
									if (_placeholder.PlaceholderId=="#TYPDIM#")
									{
										iFile.ProjectCreator.SetTypDim SetDim=new iFile.ProjectCreator.SetTypDim();
										SetDim.ControlBox=true;
										SetDim.btnCancel.Visible=true;
										SetDim.ShowDialog();
									}
									else
									{
										MessageBox.Show("Please select a Valid Placeholder Cell","BRADENO iFile");
										break;
									}
								}
								else
								{
									MessageBox.Show("Please select a Valid Layout or Cell","BRADENO iFile");
									break;
								}
							}
						}
						else
						{
							MessageBox.Show("Please select a valid iFile Sheet","BRADENO iFile");
							break;
						}
						break;
					}
					case "DelCurrPlc":
						
						// Placeholders cannot be deleted on the configured startup sheet. This is
						// checked before the cell lookup.
						if (ws8.Name==CommonData._PROJECTCONFIG.StartupSheet)
						{
							MessageBox.Show("This option is not available for Startup Sheet","BRADENO iFile");
							break;
						}
						
						if(!RightClickPopup.GetPlaceholderLayoutForActiveCell(ref activeCol, ref activeRow, ref _placeholder, ref _LayoutDetails8))
						{
							MessageBox.Show("Invalid Cell or Sheet","BRADENO iFile");
							break;
						}
						if (MessageBox.Show("Do you want to delete this Placeholder?","BRADENO iFile",MessageBoxButtons.YesNo,MessageBoxIcon.Question)==DialogResult.Yes)
						{
							//Clear the contents from layout container
							_LayoutEditorBL=new LayoutEditorBL();
							// DeletePlaceholderFromLayout takes no arguments, and its returned
							// text is shown to the user as is.
							MessageBox.Show(_LayoutEditorBL.DeletePlaceholderFromLayout());
						}
						break;

					case "Validate":
						// The validator is created even when no taxonomy is loaded, but Validation
						// runs only when one is.
						iFile.ProjectCreator.ValidateTemplate VT=new iFile.ProjectCreator.ValidateTemplate();
						if (TaxonomyLoader.TaxonomyManaging._DTS!=null)
						{
							VT.Validation();
						}
						else
						{
							MessageBox.Show("NO Taxonomy Loaded !!!!","BRADENO iFile");
						}
						break;
						
					case "AddPlcDynDom":
					{
						if  (CommonData.CheckLayout(ref ws8,ref anRng8,ref _LayoutDetails8))
						{
							if (TaxonomyLoader.TaxonomyManaging._DTS!=null)
							{
								// Dynamic-domain placeholders added from this menu start at the
								// layout's first column. SetDimension below passes the active
								// column instead.
								string colAddress=_LayoutDetails8.StartCol;
								iFile.ProjectCreator.ListOfDimensions ListOfDimensions=new iFile.ProjectCreator.ListOfDimensions(_LayoutDetails8,colAddress,false);
								ListOfDimensions.ShowDialog();
							}
							else
							{
								MessageBox.Show("NO Taxonomy Loaded !!!!","BRADENO iFile");
							}
						}
						break;
					}

					case "AddPlcDynInTable":
						if  (CommonData.CheckLayout(ref ws8,ref anRng8,ref _LayoutDetails8))
						{
							if (TaxonomyLoader.TaxonomyManaging._DTS!=null)
							{
								iFile.ProjectCreator.Select_Table_Columns AddDynDomPlc=new iFile.ProjectCreator.Select_Table_Columns(_LayoutDetails8,"#DYNDOM#");
								AddDynDomPlc.Show();
							}
							else
							{
								MessageBox.Show("NO Taxonomy Loaded !!!!","BRADENO iFile");
							}
						}
						break;

					case "SetDimension":
					{
						// SetDimension works only on a "#DYNDOM#" placeholder outside the startup
						// sheet, and only with a taxonomy loaded. Each failed condition shows its
						// own message.
						if (ws8.Name!=CommonData._PROJECTCONFIG.StartupSheet)
						{	
							if (RightClickPopup.GetPlaceholderLayoutForActiveCell(ref activeCol,ref activeRow, ref _placeholder,ref _LayoutDetails8))
							{	
								if(TaxonomyLoader.TaxonomyManaging._DTS!=null)
								{
									if(_placeholder.PlaceholderId=="#DYNDOM#")
									{
										iFile.ProjectCreator.ListOfDimensions ListOfDimensions=new iFile.ProjectCreator.ListOfDimensions(_LayoutDetails8,activeCol,false);
										ListOfDimensions.ShowDialog();
									}
									else
									{
										MessageBox.Show("This option is not valid for this placeholder.","BRADENO iFile");
									}
								}
								else
								{
									MessageBox.Show("NO Taxonomy Loaded !!!!","BRADENO iFile");
								}
							}
							else
							{
								MessageBox.Show("Invalid Cell or Sheet","BRADENO iFile");
							}
						}
						else
						{
							MessageBox.Show("This option is not available for Startup Sheet","BRADENO iFile");
						}
						break;
					}
			
					case "AddRow":
					{
						// The Startup object is created outside the try block so the finally block
						// can relock the sheet even after an exception. LoadOptimizedSettings and
						// RestoreSettings are paired through that finally block.
						Startup st=new Startup();
						
						try
						{
							CommonData.LoadOptimizedSettings();
							int intRowPlaceholder;
							string strColPlaceholder;

							//get the active row
							intRowPlaceholder=ws8.Application.ActiveCell.Row;

							//get the active col
							strColPlaceholder = ExtensionMethods.Chr(ws8.Application.ActiveCell.Column);

							string options= String.Empty;

							// The column and row are passed by ref and may be updated by the
							// lookup. The placeholder and layout come back through the ref
							// arguments.
							if(RightClickPopup.GetPlaceholderLayoutForActiveCell(ref strColPlaceholder,ref intRowPlaceholder,ref _placeholder,ref _LayoutDetails8))
							{
								// Custom placeholders never gather options, so for them the code
								// always reaches the invalid-cell message below.
								if(_placeholder.PlaceholderId!="#CustPlc#")
								{
									// If no group has Type "TypeDim", Find returns null and
									// reading listSheetRange throws. The catch below then logs the
									// exception and shows the technical-error message.
									List<ZenvaNia.Classes.CustomSheetDetails> TypeDimLst = CommonData.listCustomSheetDetails.Find(p=>p.Type == "TypeDim").listSheetRange;
									List<ZenvaNia.Classes.CustomSheetDetails> temp = TypeDimLst.FindAll(p => p.SheetName == ws8.Name);
									if(temp!=null)
									{
										/* 
										 * This is required so that distinction can be made whether the typeddim may be valid for this layout with even number or its 
										 * situated in a windows like parts which have layout names like Layout018_12Months etc.
										 */
										foreach(ZenvaNia.Classes.CustomSheetDetails i in temp)
										{
											// Entries whose name contains "Even" match any layout
											// whose name is "Layout" followed by a positive even
											// integer. Other entries must match the layout name
											// exactly. Later entries can only set the value again,
											// and the loop never stops early.
											if(i.LayoutName.Contains("Even"))
											{
												string layoutNo=_LayoutDetails8.LayoutName.Replace("Layout",string.Empty);
												// If the text left after removing "Layout" is not an
												// integer, the entry does not match this layout.
												int evenNo;
												// Example: "Layout4" leaves "4", which parses and is
												// even, so options becomes "TypeDim". "Layout3" is
												// odd and "Layout018_12Months" does not parse, so
												// neither matches through this rule.
												if(int.TryParse(layoutNo, out evenNo) && evenNo > 0 && evenNo % 2 == 0)
												{
													options= "TypeDim";
												}
											}
											else
											{
												if(i.LayoutName == _LayoutDetails8.LayoutName)
												{
													options= "TypeDim";
												}
											}
										}
									}

									List<ZenvaNia.Classes.CustomSheetDetails> DynamicDimLst = CommonData.listCustomSheetDetails.Find(p=>p.Type == "DynamicDim").listSheetRange;
									// A DynamicDim entry must match both the layout name and the
									// sheet name. Its option is appended with a colon separator,
									// so a layout matching both kinds yields "TypeDim:DynamicDim".
									if(DynamicDimLst.Find(p => p.LayoutName == _LayoutDetails8.LayoutName && p.SheetName == ws8.Name)!=null)
									{
										if(string.IsNullOrEmpty(options))
											options= "DynamicDim";
										else
											options+=":DynamicDim";

									}
								}

								//No empty check ensures that atleast either typeddim or dynamicdim snippet is available in a layout for a correct desired behaviour 
								
								if(!string.IsNullOrEmpty(options))
								{							
									/*
									 * options may contain any of the two values "TypeDim" or "DynamicDim"
									 */
									ZenvaNia.Package.MultipleAddRow somethg=new ZenvaNia.Package.MultipleAddRow(_LayoutDetails8,ref ws8,options);
									// MultipleAddRow receives the colon-separated options string
									// together with the layout and the sheet.
									somethg.ShowDialog();
								}
								else
								{
									MessageBox.Show("Invalid Cell or Sheet for Adding Rows to layout","BRADENO iFile",MessageBoxButtons.OK,MessageBoxIcon.Warning);
									// A break inside the try block still passes through the
									// finally block, so the sheet is relocked and the settings
									// restored on every exit from this case.
									break;
								}
							}
							else
							{
								MessageBox.Show("Invalid Cell or Sheet for Adding Rows to layout","BRADENO iFile",MessageBoxButtons.OK,MessageBoxIcon.Warning);
								break;
							}
						}
						catch (Exception EAddRow)
						{
							// Unlike the other cases, failures here are both logged and reported
							// with a generic message, and the finally block still relocks the
							// sheet.
							ZenvaNia.Classes.AppLog.AddtoExceptionLog(EAddRow);
							MessageBox.Show("A technical error has occured, please retry the action you had performed","BRADENO iFile",MessageBoxButtons.OK,MessageBoxIcon.Error);
						}
						finally
						{
							st.LockAllSheets(ws8.Name);
							CommonData.RestoreSettings();
						}
						break;
					}
					case "DeleteRow":
					{
						Startup st2=new Startup();
						
						try
						{
							CommonData.LoadOptimizedSettings();
							int intRowPlaceholder;
							string strColPlaceholder;

							//get the active row
							intRowPlaceholder=ws8.Application.ActiveCell.Row;

							//get the active col
							strColPlaceholder = ExtensionMethods.Chr(ws8.Application.ActiveCell.Column);

							string options= String.Empty;
						
							if(RightClickPopup.GetPlaceholderLayoutForActiveCell(ref strColPlaceholder,ref intRowPlaceholder,ref _placeholder,ref _LayoutDetails8))
							{
								// Deleting rows is refused when CheckPrimaryElement reports the
								// layout as disabled. That check is made before any options are
								// gathered.
								if (CheckPrimaryElement.IsLayoutDisable(ws8, _LayoutDetails8))
								{
									MessageBox.Show("Invalid Cell or Sheet for Deletion of Rows from layout", "BRADENO iFile", MessageBoxButtons.OK, MessageBoxIcon.Warning);
									break;
								}
                                
								if(_placeholder.PlaceholderId!="#CustPlc#")
								{
									// The options are built the same way as in AddRow, so both
									// commands accept the same layouts.
									List<ZenvaNia.Classes.CustomSheetDetails> TypeDimLst = CommonData.listCustomSheetDetails.Find(p=>p.Type == "TypeDim").listSheetRange;
									List<ZenvaNia.Classes.CustomSheetDetails> temp = TypeDimLst.FindAll(p => p.SheetName == ws8.Name);
									if(temp!=null)
									{
										/* 
										 * This is required so that distinction can be made whether the typeddim may be valid for this layout with even number or its 
										 * situated in a windows like parts which have layout names like Layout018_12Months etc.
										 */
										foreach(ZenvaNia.Classes.CustomSheetDetails i in temp)
										{
											if(i.LayoutName.Contains("Even"))
											{
												string layoutNo=_LayoutDetails8.LayoutName.Replace("Layout",string.Empty);
												int evenNo = Convert.ToInt32(layoutNo);
												if(evenNo > 0 && evenNo % 2 == 0)
												{
													options= "TypeDim";
												}
											}
											else
											{
												if(i.LayoutName == _LayoutDetails8.LayoutName)
												{
													options= "TypeDim";
												}
											}
										}
									}
									
									List<ZenvaNia.Classes.CustomSheetDetails> DynamicDimLst = CommonData.listCustomSheetDetails.Find(p=>p.Type == "DynamicDim").listSheetRange;
									if(DynamicDimLst.Find(p => p.LayoutName == _LayoutDetails8.LayoutName && p.SheetName == ws8.Name)!=null)
									{
										if(string.IsNullOrEmpty(options))
											options= "DynamicDim";
										else
											options+=":DynamicDim";

									}
								}

								//No empty check ensures that atleast either typeddim or dynamicdim snippet is available in a layout for a correct desired behaviour 
								
								if(!string.IsNullOrEmpty(options))
								{			
									/*
									 * options may contain any of the two values "TypeDim" or "DynamicDim"
									 */
									ZenvaNia.Package.MultipleAddRow somethg=new ZenvaNia.Package.MultipleAddRow(_LayoutDetails8,ref ws8,options);
									// The add-row dialog is reused for deletion; only its action
									// button's caption changes before it is shown.
									somethg.btnAdd.Text="Delete";
									somethg.ShowDialog();
								}
								else
								{
									MessageBox.Show("Invalid Cell or Sheet for Deleting Rows from layout","BRADENO iFile",MessageBoxButtons.OK,MessageBoxIcon.Warning);
									break;
								}
							}
							else
							{
								MessageBox.Show("Invalid Cell or Sheet for Deleting Rows from layout","BRADENO iFile",MessageBoxButtons.OK,MessageBoxIcon.Warning);
								break;
							}
						}
						catch (Exception EAddRow)
						{
							ZenvaNia.Classes.AppLog.AddtoExceptionLog(EAddRow);
							MessageBox.Show("A technical error has occured, please retry the action you had performed","BRADENO iFile",MessageBoxButtons.OK,MessageBoxIcon.Error);
						}
						finally
						{
							st2.LockAllSheets(ws8.Name);
							CommonData.RestoreSettings();
						}
						break;
					}

					case "AddFootnote":
					{
						try
						{
							CommonData.LoadOptimizedSettings();
							actRow=ws8.Application.ActiveCell.Row;
						
							activeCol=ExtensionMethods.Chr(ws8.Application.ActiveCell.Column);
							Excel.Range _range=ws8.Application.ActiveCell;

							// Cells with the Gray16 pattern or color index 15 are rejected before
							// any placeholder lookup. These are the same appearance tests that
							// LockCells applies to locked cells.
							if(Convert.ToInt32(_range.Interior.Pattern)==Convert.ToInt32(Excel.XlPattern.xlPatternGray16) || Convert.ToInt32(_range.Interior.ColorIndex)==15)
							{
								MessageBox.Show("Invalid Cell or Sheet for addition of Footnotes", "BRADENO iFile", MessageBoxButtons.OK, MessageBoxIcon.Warning);
								break;
							}

							if(RightClickPopup.GetPlaceholderLayoutForActiveCell(ref activeCol, ref actRow, ref _placeholder,ref _LayoutDetails8))
							{
								// The footnote element list is reloaded from XML on every call and
								// stored in the shared CommonData field, where other code can read
								// the fresh copy.
								CommonData.FootnoteElements = ZenvaNia.Classes.FootnoteElementValue.GetFootnoteElementsFromXml();

								// Two paths make a cell eligible. The first is an entry naming
								// this exact address, column letters plus row: column "C" and row
								// 12 give "C12". The second is a sheet-wide entry with an empty
								// address, for which the eligible cells are computed from the
								// layout.
								if(CommonData.FootnoteElements.Find(p => p.CellAddress == (activeCol + actRow) && p.SheetName == ws8.Name )!=null)
								{
									if(_placeholder.PlaceholderId == "#TABLE#")
									{
										// A cell qualifies only if its value is non-null and
										// non-blank after trimming; a value of "   " is rejected.
										string holdText=ExtensionMethods.ToNullString(_range.Value2);

										if(holdText==null)
										{
											MessageBox.Show("Footnote addition is permitted only if cell contains value", "BRADENO iFile", MessageBoxButtons.OK, MessageBoxIcon.Warning);
											break;
										}

										holdText=holdText.Trim();

										if(string.IsNullOrEmpty(holdText))
										{
											MessageBox.Show("Footnote addition is permitted only if cell contains value", "BRADENO iFile", MessageBoxButtons.OK, MessageBoxIcon.Warning);
											break;
										}

										// The first constructor argument is true here, for
										// footnotes. The textblock commands pass false.
										iFile.Package.HtmlEditor oHtmlEditor = new iFile.Package.HtmlEditor(true,actRow, activeCol);
										oHtmlEditor.ShowDialog();
									}
									else
									{
										MessageBox.Show("Invalid Cell or Sheet for addition of Footnotes", "BRADENO iFile", MessageBoxButtons.OK, MessageBoxIcon.Warning);
										break;
									}
								}
								else if (CommonData.FootnoteElements.Find(p => p.CellAddress == string.Empty && p.SheetName == ws8.Name) != null) //Class
								{
									/*The below mentioned code was added to allow footnote addition to the first column of the class tables, to achieve the same, a new
									 * method by name ChkToApplyForFootnote,as the same method by name ChkToApply was dealing with the first column specifically for
									 * data validations module, so the same method also got it constaining footnote addition details too*/
									ZenvaNia.Classes.DataValidations dataValidations = new ZenvaNia.Classes.DataValidations();

									List<ZenvaNia.Classes.DataValidations.Cell> dataValidationCells = new List<ZenvaNia.Classes.DataValidations.Cell>();

									// ChkToApplyFootnote fills dataValidationCells by ref. The
									// active cell is eligible only if its column letters and row
									// appear in that list.
									dataValidations.ChkToApplyFootnote(ws8, _LayoutDetails8, ref dataValidationCells);

									//if cell found

									if (dataValidationCells.Where(f => f.col == activeCol && f.row == actRow).Count() > 0)
									{
										if(_placeholder.PlaceholderId == "#TABLE#")
										{
											string holdText=ExtensionMethods.ToNullString(_range.Value2);

											if(holdText==null)
											{
												MessageBox.Show("Footnote Addition is permitted only if cell contains value", "BRADENO iFile", MessageBoxButtons.OK, MessageBoxIcon.Warning);
												break;
											}

											holdText=holdText.Trim();

											if(string.IsNullOrEmpty(holdText))
											{
												MessageBox.Show("Footnote Addition is permitted only if cell contains value", "BRADENO iFile", MessageBoxButtons.OK, MessageBoxIcon.Warning);
												break;
											}

											iFile.Package.HtmlEditor oHtmlEditor = new iFile.Package.HtmlEditor(true,actRow, activeCol);
											oHtmlEditor.ShowDialog();
										}
										else
										{
											MessageBox.Show("Invalid Cell or Sheet for Addition of Footnote", "BRADENO iFile", MessageBoxButtons.OK, MessageBoxIcon.Warning);
											break;
										}
									}
									else
									{
										MessageBox.Show("Invalid Cell or Sheet for Addition of Footnote", "BRADENO iFile", MessageBoxButtons.OK, MessageBoxIcon.Warning);
										break;
									}
								}
								else
								{
									MessageBox.Show("Invalid Cell or Sheet for addition of Footnotes", "BRADENO iFile", MessageBoxButtons.OK, MessageBoxIcon.Warning);
									break;
								}
							}
							else
							{
								MessageBox.Show("Invalid Cell or Sheet for addition of Footnotes", "BRADENO iFile", MessageBoxButtons.OK, MessageBoxIcon.Warning);
								break;
							}
						}
						catch{}
						finally
						{
							CommonData.RestoreSettings();
						}
						break;
					}

					case "DeleteFootnote":
					{
						try
						{
							CommonData.LoadOptimizedSettings();
							activeRow=ws8.Application.ActiveCell.Row;
							activeCol=ExtensionMethods.Chr(ws8.Application.ActiveCell.Column);

							Excel.Range _range=ws8.Application.ActiveCell;
							if(Convert.ToInt32(_range.Interior.Pattern)==Convert.ToInt32(Excel.XlPattern.xlPatternGray16) || Convert.ToInt32(_range.Interior.ColorIndex)==15)
							{
								MessageBox.Show("Invalid Cell or Sheet for deletion of Footnotes", "BRADENO iFile", MessageBoxButtons.OK, MessageBoxIcon.Warning);
								break;
							}

							if(RightClickPopup.GetPlaceholderLayoutForActiveCell(ref activeCol, ref activeRow, ref _placeholder,ref _LayoutDetails8))
							{
								if(_placeholder.PlaceholderId == "#TABLE#")
								{
									// The stored footnote is looked up by sheet name, column
									// letters and row. A null result means the cell has none.
									FootnoteText footnote = LayoutData.GetSingleFootnoteText(ws8.Name, ExtensionMethods.Chr(_range.Column), _range.Row);

									if (footnote != null)
									{

										DialogResult result1 = MessageBox.Show("Are you sure you want to delete the Footnote for current cell?", "BRADENO iFile", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);

										if (result1 == System.Windows.Forms.DialogResult.OK)
										{
											bool Result = LayoutData.DeleteFootnoteText(footnote);
											if (Result)
											{
												// The sheet is unlocked only long enough to clear
												// the comment that marks the cell, and then
												// relocked. The comment is cleared only after
												// DeleteFootnoteText reports success.
												Startup startup = new Startup();
												startup.UnlockAllSheets(ws8.Name);
												CommonData.ClearFootnoteTextAddedComment(ref _range);
												startup.LockAllSheets(ws8.Name);
											}
										}
									}
									else
									{
										MessageBox.Show("No Footnote present on selected cell", "BRADENO iFile", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
										break;
									}
								}
								else
								{
									MessageBox.Show("Invalid Cell or Sheet for deletion of Footnotes", "BRADENO iFile", MessageBoxButtons.OK, MessageBoxIcon.Warning);
									break;
								}
							}
							else
							{
								MessageBox.Show("Invalid Cell or Sheet for deletion of Footnotes", "BRADENO iFile", MessageBoxButtons.OK, MessageBoxIcon.Warning);
								break;
							}
						}
						catch{}
						finally
						{
							CommonData.RestoreSettings();
						}
						break;
					}
					case "AddTextblock":
					{
						try
						{
							CommonData.LoadOptimizedSettings();
							int actualRow=ws8.Application.ActiveCell.Row;
							string actualCol=ExtensionMethods.Chr(ws8.Application.ActiveCell.Column);
							Excel.Range _range=ws8.Application.ActiveCell;

							LayoutDetails layoutDetailsAdd=null;

							// The boolean result of the lookup is ignored. This case relies on the
							// placeholder and layout staying null when the lookup fails.
							RightClickPopup.GetPlaceholderLayoutForActiveCell(ref actualCol, ref actualRow, ref _placeholder,ref layoutDetailsAdd);
							if (_placeholder==null || layoutDetailsAdd==null)
							{
								MessageBox.Show("Invalid Cell or Sheet for addition of Text block","BRADENO iFile",MessageBoxButtons.OK,MessageBoxIcon.Information);
								break;
							}

							iFile.Package.CheckPrimaryElement CheckPrimary=new iFile.Package.CheckPrimaryElement();
							string primaryVal=string.Empty;
							string primaryValCol=string.Empty;
							string primaryValRow=string.Empty;
							// The primary value is read from two cells: in the active column at
							// the layout's top primary row, and in the active row at the layout's
							// left primary column. The row's value is preferred. Example: if the
							// left primary cell for row 12 is empty, the value above the column is
							// used instead.
							primaryValCol=ExtensionMethods.ToNullString(ws8.get_Range(ExtensionMethods.Chr(_range.Column)+layoutDetailsAdd.GetTopPrimaryRow(),Missing.Value).Value2);
							primaryValRow=ExtensionMethods.ToNullString(ws8.get_Range(layoutDetailsAdd.GetLeftPrimaryCol()+_range.Row,Missing.Value).Value2);

							if(!string.IsNullOrEmpty(primaryValRow))
								primaryVal=primaryValRow;
							else
								primaryVal=primaryValCol;

							// A textblock is allowed only when the cell itself qualifies and the
							// chosen primary value is of a textblock type.
							if (CheckPrimaryElement.IsCurrentCellTextBlock(actualCol,actualRow,ref ws8) && CommonData.IsTextblockType(primaryVal))
							{
								iFile.Package.HtmlEditor oHtmlEditor = new iFile.Package.HtmlEditor(false,actualRow, actualCol);
								oHtmlEditor.ShowDialog();
							}
							else
							{
								MessageBox.Show("Addition of Textblock is not allowed for current cell","BRADENO iFile",MessageBoxButtons.OK,MessageBoxIcon.Warning);
								break;
							}                            
						}
						catch{}
						finally
						{
							CommonData.RestoreSettings();
						}
						break;
					}
					case "DeleteTextblock":
					{
						try
						{
							CommonData.LoadOptimizedSettings();
							int actualRow=ws8.Application.ActiveCell.Row;
							string actualCol=ExtensionMethods.Chr(ws8.Application.ActiveCell.Column);
							Excel.Range _range=ws8.Application.ActiveCell;
							// The cell's displayed value is read before anything else. It must
							// equal TextData.RichTextKey for the cell to count as holding a
							// textblock.
							string placeholderId=ExtensionMethods.ToNullString(_range.Value2);

							LayoutDetails layoutDetailsAdd=null;

							RightClickPopup.GetPlaceholderLayoutForActiveCell(ref actualCol, ref actualRow, ref _placeholder,ref layoutDetailsAdd);
							if (_placeholder==null || layoutDetailsAdd==null)
							{
								MessageBox.Show("Invalid Cell or Sheet for deletion of Text block","BRADENO iFile",MessageBoxButtons.OK,MessageBoxIcon.Information);
								break;
							}

							iFile.Package.CheckPrimaryElement CheckPrimary=new iFile.Package.CheckPrimaryElement();
							string primaryVal=string.Empty;
							string primaryValCol=string.Empty;
							string primaryValRow=string.Empty;
							primaryValCol=ExtensionMethods.ToNullString(ws8.get_Range(ExtensionMethods.Chr(_range.Column)+layoutDetailsAdd.GetTopPrimaryRow(),Missing.Value).Value2);
							primaryValRow=ExtensionMethods.ToNullString(ws8.get_Range(layoutDetailsAdd.GetLeftPrimaryCol()+_range.Row,Missing.Value).Value2);

							if(!string.IsNullOrEmpty(primaryValRow))
								primaryVal=primaryValRow;
							else
								primaryVal=primaryValCol;

							TextblockText textblock = LayoutData.GetSingleTextblockText(ws8.Name, actualCol, actualRow);

							// Both conditions must hold: the marker value in the cell and a stored
							// textblock for that sheet, column and row. Either one alone is
							// reported as no textblock present.
							if (placeholderId == TextData.RichTextKey && textblock!=null)
							{
								DialogResult result1 = MessageBox.Show("Are you sure you want to delete the Textblock for current cell?", "BRADENO iFile", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);

								if (result1 == System.Windows.Forms.DialogResult.OK)
								{
									bool Result = LayoutData.DeleteTextblockText(textblock);
									if (!Result)
									{
										MessageBox.Show("Clearing Texblock data failed","BRADENO iFile",MessageBoxButtons.OK,MessageBoxIcon.Warning);
									}
									else
									{
										Startup startup = new Startup();
										
										startup.UnlockAllSheets(ws8.Name);
										// The cell is cleared and locked again while the sheet is
										// unlocked, then the sheet's protection is restored.
										_range.Value2 = string.Empty;
										_range.Locked = true;
										startup.LockAllSheets(ws8.Name);
									}
								}
							}
							else
							{
								MessageBox.Show("No Textblock present on current cell","BRADENO iFile",MessageBoxButtons.OK,MessageBoxIcon.Warning);
								break;
							}
							
						}
						catch{}
						finally
						{
							CommonData.RestoreSettings();
						}
						break;
					}

					case "TxnVw":
						// With no taxonomy loaded, the chosen schema path is written to the
						// project configuration before the load starts.
						if (TaxonomyLoader.TaxonomyManaging._DTS==null)
						{
							System.Windows.Forms.OpenFileDialog fileOpenDlg = new System.Windows.Forms.OpenFileDialog() ;
							fileOpenDlg.Title="Please select a XBRL schema file";
							fileOpenDlg.Filter = "(Schema Files)|*.xsd"; 
							System.Windows.Forms.DialogResult fileOpenResult=fileOpenDlg.ShowDialog();	
							if ( fileOpenResult == System.Windows.Forms.DialogResult.OK) 
							{
								string paths=fileOpenDlg.FileName;
								CommonData._PROJECTCONFIG.TaxonomyPath=paths;
								CommonData._PROJECTCONFIG.WriteProjectConfig();
								iFile.TaxonomyViewer.TaxonomyHelper tH = new iFile.TaxonomyViewer.TaxonomyHelper();
								tH.LoadTaxonomy(paths,CommonData.GetPath("Download"),null,true);
							}
							else
							{
								MessageBox.Show("NO Taxonomy Loaded !!","BRADENO iFile");
							}
						}
						else
						{
							// With a taxonomy already loaded, the single shared viewer form is
							// shown and brought to the front instead of a new one being created.
							iFile.iFileCore.UI.Forms.TaxonomyViewerForm TaxonomyViewer = iFile.iFileCore.UI.Forms.TaxonomyViewerForm.GetTaxonomyViewerForm();
							TaxonomyViewer.Show();
							TaxonomyViewer.Activate();
						}
						break;
					case "Generate_Instance":
					{
						ZenvaNia.Package.ValidationNote validationNote = new ZenvaNia.Package.ValidationNote();
						// The note dialog is modal; its toContinue flag decides whether generation
						// goes ahead.
						validationNote.ShowDialog();
						if (validationNote.toContinue == false)
						{
							MessageBox.Show("Generation of XBRL Instance has been cancelled by the user", "BRADENO iFile", MessageBoxButtons.OK, MessageBoxIcon.Warning);
							break;
						}

						if (TaxonomyLoader.TaxonomyManaging._DTS!=null)
						{
							// SetCellAddress and GetCellAddress are paired around the generation.
							// Existing validation windows are closed and the validate-only flag is
							// cleared before generation starts.
							CommonData.SetCellAddress();
							CommonData.isOnlyValidate = false;
							ZenvaNia.Package.ValidationWindow.CloseExistingWindows();

							iFile.Package.InsGen.GenerateInstance ConInst = new iFile.Package.InsGen.GenerateInstance(false);
							// CreateInstance runs through BackgroundForm while an overlay with the
							// given text is shown.
							BackgroundForm formOverlay = new BackgroundForm(ConInst.CreateInstance, "Generating XBRL Instance");
							formOverlay.RunBackgroundForm();

							CommonData.GetCellAddress();
						}
						else
						{
							MessageBox.Show("Please browse the Taxonomy","BRADENO iFile");
						}
						break;
					}
					case "Clear_Text":

						Excel.Worksheet currentSheet = ((CommonData._WORKBOOK.Application.ActiveSheet) as Excel.Worksheet);
						int PlaceholderRow=currentSheet.Application.ActiveCell.Row;
						string PlaceholderColumn = ExtensionMethods.Chr(currentSheet.Application.ActiveCell.Column);
						Excel.Range ActiveCurrentCell=currentSheet.Application.ActiveCell;
						string CellValue=ExtensionMethods.ToNullString(ActiveCurrentCell.Value2);


						// The "FilingInfo" sheet is excluded by name before any placeholder
						// lookup.
						if (currentSheet.Name=="FilingInfo")
						{
							MessageBox.Show("Invalid Cell or Sheet for Clear Text","BRADENO iFile",MessageBoxButtons.OK,MessageBoxIcon.Information);
							break;
						}
						else
						{
							Placeholder _placeholderValue=null;
							LayoutDetails _layoutDetailsvalue=null;

							RightClickPopup.GetPlaceholderLayoutForActiveCell(ref PlaceholderColumn, ref PlaceholderRow, ref _placeholderValue,ref _layoutDetailsvalue);
							if (_placeholderValue==null || _layoutDetailsvalue==null)
							{
								MessageBox.Show("Invalid Cell or Sheet for Clear Text","BRADENO iFile",MessageBoxButtons.OK,MessageBoxIcon.Information);
								break;
							}
							if  (_placeholderValue.PlaceholderId!="#TABLE#")
							{
								MessageBox.Show("Invalid Cell or Sheet for Clear Text","BRADENO iFile",MessageBoxButtons.OK,MessageBoxIcon.Information);
								break;
							}	
							
							// Cells holding a default value and greyed-out cells cannot be
							// cleared. Each refusal shows the same message.
							if(CheckPrimaryElement.IsCurrentCellWithDefaultValue(PlaceholderColumn,PlaceholderRow,ref currentSheet))
							{
								MessageBox.Show("Invalid Cell or Sheet for Clear Text","BRADENO iFile",MessageBoxButtons.OK,MessageBoxIcon.Information);
								break;
							}
							
							if(CheckPrimaryElement.IsCurrentCellGrayout(PlaceholderColumn,PlaceholderRow,ref currentSheet))
							{
								MessageBox.Show("Invalid Cell or Sheet for Clear Text","BRADENO iFile",MessageBoxButtons.OK,MessageBoxIcon.Information);
								break;
							}
							string strFormula=string.Empty;
							// If the cell's formula cannot be read, strFormula stays empty and the
							// formula check below does not apply.
							try
							{
								strFormula=ActiveCurrentCell.Formula.ToString();
							}
							catch{}
							// A locked formula cell can be cleared only if it carries a date
							// comment.
							if (strFormula.StartsWith("=") && Convert.ToBoolean(ActiveCurrentCell.Locked))
							{
								if(!CommentData.HasDateComment(ref ActiveCurrentCell))
								{
									MessageBox.Show("Invalid Cell or Sheet for Clear Text","BRADENO iFile",MessageBoxButtons.OK,MessageBoxIcon.Information);
									break;
								}
							}

							// This return skips the rest of the handler, but the outer finally
							// block still runs. An empty cell therefore ends silently.
							if(string.IsNullOrEmpty(CellValue))
								return;
							else
								CommonData.ClearCellText(currentSheet,PlaceholderRow,PlaceholderColumn,_layoutDetailsvalue);
						}
						break;

					case "MoreOptions":
						RightClickPopup.ShowMoreOptions("More Options");
						break;

					case "AddTable":
						Excel.Worksheet ws9=CommonData._WORKBOOK.Application.ActiveSheet  as Excel.Worksheet;
						actRow=ws9.Application.ActiveCell.Row;
						activeCol = ExtensionMethods.Chr(ws9.Application.ActiveCell.Column);
						// Table copying needs at least one copy-details entry for the active
						// sheet. Sheets flagged as coming from scoping (the string "true") and
						// "FilingInfo" are refused.
						if (CommonData.tblcpydetails.Count == 0)
						{
							MessageBox.Show("Addition of Table is not allow for current cell","BRADENO iFile",MessageBoxButtons.OK,MessageBoxIcon.Information);
							break;
						}
						else
						{
							if (CommonData.tblcpydetails.Where(f => f.SheetName == ws9.Name).Count() == 0)
							{
								MessageBox.Show("Addition of Table is not allow for current sheet","BRADENO iFile",MessageBoxButtons.OK,MessageBoxIcon.Information);
								break;
							}
							string st_fromScoping = CommonData.tblcpydetails.Find(p => p.SheetName == ws9.Name).isfromScoping;
							if (ws9.Name == "FilingInfo" || st_fromScoping == "true")
							{
								MessageBox.Show("Invalid Cell or Sheet for Add Table", "BRADENO iFile", MessageBoxButtons.OK, MessageBoxIcon.Information);
								break;
							}

							_placeholder = null;
							LayoutDetails _LayoutDetails2 = null;
							RightClickPopup.GetPlaceholderLayoutForActiveCell(ref activeCol, ref actRow, ref _placeholder,ref _LayoutDetails2);
							if (_placeholder == null || _LayoutDetails2 == null)
							{
								MessageBox.Show("Invalid Cell or Sheet for Add Table", "BRADENO iFile", MessageBoxButtons.OK, MessageBoxIcon.Information);
								break;
							}
							// On the sheet named by the first return code, the currency dialog is
							// shown before the table is copied.
							if(ws9.Name == iFileConstants.ReturnCodes[0])
							{
								CommonData.CurrencyName=string.Empty;
								List<string> CurrName=ZenvaNia.Classes.CopyTable.GetCurrencyDetails();
								ZenvaNia.Package.AddEnumerationValue addEnm=new ZenvaNia.Package.AddEnumerationValue(activeCol,actRow,_LayoutDetails2,false,String.Empty,String.Empty,CurrName,true,false);
								addEnm.ShowDialog();
								addEnm.Activate();
							}

							SheetEditorBL sEdit=new SheetEditorBL();
							SheetDetails sDets = sEdit.GetSheetDetails(ws9.Name,true,false);
							List< ZenvaNia.Classes.CopyTable > Tablelayout = ZenvaNia.Classes.CopyTable.getlaoutset(ws9);
							List<LayoutDetails> NewLayoutDet = new List<LayoutDetails>();
							
							string NewTab = string.Empty;
							// This finds the group whose layouts include the active layout. First
							// throws when there is none, which is turned into an empty result, so
							// no copy is made.
							try	{NewTab=Tablelayout.Where(f => f.layouts.Contains(_LayoutDetails2.LayoutName)).Select(f => f.SheetName).First();}
							catch	{NewTab=string.Empty;}
							
							if(NewTab!=string.Empty)
							{
								foreach (LayoutDetails newlayoutDet in sDets.Layouts)
								{
									// The group's SheetName value is converted to an integer and
									// used as the index into Tablelayout. The layouts of that
									// group are collected in the sheet's own layout order.
									if(Tablelayout[Convert.ToInt32(NewTab)].layouts.Contains(newlayoutDet.LayoutName))
									{
										NewLayoutDet.Add(newlayoutDet);
									}

								}
								// The copy starts six rows below the end of the group's last
								// layout, in that layout's start column. Example: a last layout
								// ending at row 40 puts the copy at row 46.
								actRow =NewLayoutDet[NewLayoutDet.Count - 1].GetActualEndRow()+6;
								activeCol=NewLayoutDet[NewLayoutDet.Count - 1].GetActualStartCol();
								ZenvaNia.Classes.CopyTable.CopyLayouts(ws9,actRow,activeCol);
							}
						}
						break;
					case "DeleteTable":
						try
						{
							Excel.Worksheet ws10=CommonData._WORKBOOK.Application.ActiveSheet  as Excel.Worksheet;
							actRow=ws10.Application.ActiveCell.Row;
							activeCol=ExtensionMethods.Chr(ws10.Application.ActiveCell.Column);
							if(CommonData.tblcpydetails.Count == 0)
							{
								MessageBox.Show("Invalid Cell or Sheet for Delete Table", "BRADENO iFile", MessageBoxButtons.OK, MessageBoxIcon.Information);
								break;
							}
							if(CommonData.tblcpydetails.Where(f => f.SheetName == ws10.Name).Count()== 0)
							{
								MessageBox.Show("Deletion of Table is not allow for current sheet","BRADENO iFile", MessageBoxButtons.OK, MessageBoxIcon.Information);
								break;
							}
							string fromScoping = CommonData.tblcpydetails.Find(p => p.SheetName == ws10.Name).isfromScoping;
							if (ws10.Name == "FilingInfo" || fromScoping == "true")
							{
								MessageBox.Show("Invalid Cell or Sheet for Delete Table","BRADENO iFile", MessageBoxButtons.OK, MessageBoxIcon.Information);
								break;
							}
							_placeholder=null;
							LayoutDetails _LayoutDetails3 = null;
							RightClickPopup.GetPlaceholderLayoutForActiveCell(ref activeCol, ref actRow, ref _placeholder,ref _LayoutDetails3);
							if (_placeholder == null || _LayoutDetails3 == null)
							{
								MessageBox.Show("Invalid Cell or Sheet for Delete Table","BRADENO iFile", MessageBoxButtons.OK, MessageBoxIcon.Information);
								break;
							}
							// The layouts making up the table at the active cell are returned in
							// order. The first gives the top-left corner and the last gives the
							// bottom-right corner of the block to delete.
							List<LayoutDetails> LayoutDetail = ZenvaNia.Classes.CopyTable.getlayouttoDelete(ws10, actRow, activeCol,_LayoutDetails3); 
							if(LayoutDetail.Count > 0)
							{
								LayoutDetails FirstLayout = null;
								LayoutDetails LastLayout = null;
								FirstLayout=LayoutDetail[0];
								LastLayout=LayoutDetail[LayoutDetail.Count-1];
								// Example: a first layout starting at B10 and a last layout ending
								// at H40 select B10:H40. The rows below move up to fill the gap.
								Excel.Range TabletoDelete = ws10.get_Range(FirstLayout.GetActualStartCol() + FirstLayout.GetActualStartRow(), LastLayout.GetActualEndCol()+LastLayout.GetActualEndRow());
								Startup stTable = new Startup();
								stTable.UnlockAllSheets(ws10.Name);
								TabletoDelete.Delete(Excel.XlDeleteShiftDirection.xlShiftUp);
								stTable.LockAllSheets(ws10.Name);
							}
						}
						catch(Exception ex)
						{
							// Failures are only logged; the user sees no message.
							ZenvaNia.Classes.AppLog.AddtoExceptionLog(ex);
						}
						break;
					case "EditTableHeader":
						Excel.Worksheet ws11=CommonData._WORKBOOK.Application.ActiveSheet  as Excel.Worksheet;
						actRow=ws11.Application.ActiveCell.Row;
						activeCol=ExtensionMethods.Chr(ws11.Application.ActiveCell.Column);
						if (CommonData.tblcpydetails.Count == 0)
						{
							MessageBox.Show("Edit Table Header is not allowed for current sheet","BRADENO iFile", MessageBoxButtons.OK, MessageBoxIcon.Information);
							break;
						}
						// Header editing is limited to the sheet named "CAR0110", and refused for
						// the layout named "Layout1".
						if (ws11.Name != "CAR0110")
						{
							MessageBox.Show("Edit Table Header is not allowed for current sheet","BRADENO iFile", MessageBoxButtons.OK, MessageBoxIcon.Information);
							break;
						}
						_placeholder=null;
						LayoutDetails _LayoutDetails4 = null;
						RightClickPopup.GetPlaceholderLayoutForActiveCell(ref activeCol, ref actRow, ref _placeholder,ref _LayoutDetails4);
						if (_placeholder == null || _LayoutDetails4 == null)
						{
							MessageBox.Show("Invalid Cell or Sheet for Edit Table Header","BRADENO iFile", MessageBoxButtons.OK, MessageBoxIcon.Information);
							break;
						}
						if (_LayoutDetails4.LayoutName == "Layout1")
						{
							MessageBox.Show("Edit Table Header is not allowed for current table","BRADENO iFile", MessageBoxButtons.OK, MessageBoxIcon.Information);
							break;
						}
						// CurrencyName is cleared before the dialog and read after it.
						// SetTableHeader gets whatever value the dialog left there, or an empty
						// string if none was set.
						CommonData.CurrencyName=string.Empty;
						List<string> CurrencyName1=ZenvaNia.Classes.CopyTable.GetCurrencyDetails();
						ZenvaNia.Package.AddEnumerationValue addEnum=new ZenvaNia.Package.AddEnumerationValue(activeCol,actRow,_LayoutDetails4,false,String.Empty,String.Empty,CurrencyName1,true,false);
						addEnum.ShowDialog();
						addEnum.Activate();
						ZenvaNia.Classes.CopyTable.SetTableHeader( _LayoutDetails4, ws11, CommonData.CurrencyName);
						break;

					case "MovCol":
						iFile.ProjectCreator.MoveCol moveCol = new iFile.ProjectCreator.MoveCol();
						moveCol.ShowDialog();
						break;

					case "AddSht":
						// The command name itself is passed to the AddSheet form.
						iFile.ProjectCreator.AddSheet _AddSheet = new iFile.ProjectCreator.AddSheet(Ctrl.Parameter.ToString());
						_AddSheet.ShowDialog();
						break;

					case "DelSht":

						//We do not allow deletion of any other sheets
						if(SheetEditorBL.IsiFileSheet(ws8.Name))
						{
							if(MessageBox.Show("Do you want to delete Sheet "+(CommonData._WORKBOOK.ActiveSheet as Excel.Worksheet).Name +" ?","BRADENO iFile",MessageBoxButtons.YesNo,MessageBoxIcon.Question)==DialogResult.Yes)
							{
								// Workbook protection is lifted with the project's security code
								// for the deletion. It is then applied again with structure and
								// window protection both on.
								CommonData._WORKBOOK.Unprotect(CommonData._PROJECTCONFIG.SecurityCode);
								(CommonData._WORKBOOK.ActiveSheet as Excel.Worksheet).Delete();
								CommonData._WORKBOOK.Protect(CommonData._PROJECTCONFIG.SecurityCode, true, true);
							}
						}
						else
							MessageBox.Show("This option is not available for Startup Sheet","BRADENO iFile");
						break;

					case "AddHyperlink":
						
						if (SheetEditorBL.IsiFileSheet(ws8.Name))
						{
							iFile.Template_Specific_Data.CustomizationToAddSheets customize = new iFile.Template_Specific_Data.CustomizationToAddSheets();
							// Links are added for the active sheet at the active cell.
							customize.AddLinksInSheet(ws8,anRng8);
						}
						else
						{
							MessageBox.Show("Cannot add Hyperlink in the current sheet as it is not added through sheet management option in iFile menu", "BRADENO iFile",
								MessageBoxButtons.OK, MessageBoxIcon.Error);
						}
						break;
					case "SetDomRow":
					{
						// When the lookup fails, a message is shown only if no placeholder was
						// found; otherwise the case ends silently. The Parameter string tells the
						// form whether row or column combinations are being set.
						if (!RightClickPopup.GetPlaceholderLayoutForActiveCell(ref _strSheetName, ref actRow, ref _placeholder, ref _LayoutDetails8))
						{
							if (_placeholder == null)
								MessageBox.Show("Please Select the Table Placeholder Cell of iFile Sheet.", "BRADENO iFile");
							break;
						}
						if (TaxonomyLoader.TaxonomyManaging._DTS == null)
						{
							MessageBox.Show("No Taxonomy Loaded!", "BRADENO iFile");
							break;
						}
						if (_placeholder.PlaceholderId == "#TABLE#")
						{
							iFile.ProjectCreator.Add_Domain_Combinations addDomComb = new iFile.ProjectCreator.Add_Domain_Combinations(Ctrl.Parameter.ToString(), _LayoutDetails8);
							addDomComb.ShowDialog();
						}
						else
							MessageBox.Show("Can not Set dimension domain combination at this location", "BRADENO iFile");
						break;
					}
					case "SetDomCol":
					{
						if (!RightClickPopup.GetPlaceholderLayoutForActiveCell(ref _strSheetName, ref actRow, ref _placeholder, ref _LayoutDetails8))
						{
							if (_placeholder == null)
								MessageBox.Show("Please Select the Table Placeholder Cell of iFile Sheet.", "BRADENO iFile");
							break;
						}
						if (TaxonomyLoader.TaxonomyManaging._DTS == null)
						{
							MessageBox.Show("No Taxonomy Loaded!", "BRADENO iFile");
							break;
						}
						if (_placeholder.PlaceholderId == "#TABLE#")
						{
							iFile.ProjectCreator.Add_Domain_Combinations addDomComb = new iFile.ProjectCreator.Add_Domain_Combinations(Ctrl.Parameter.ToString(), _LayoutDetails8);
							addDomComb.ShowDialog();
						}
						else
							MessageBox.Show("Can not Set dimension domain combination at this location", "BRADENO iFile");
						break;
					}
					case "AddPlcSclTop":
						// Each scale, unit and date command adds a placeholder of one kind on the
						// whole active sheet, either on top or to the left.
						if (!iFile.Project.SetPlaceHolderValue.AddNewPlaceholder(ws8.Name, PlaceholderType.Top,"#SCL#"))
						{
							MessageBox.Show("Could not add Scale Placeholder", "BRADENO iFile");
						}
						break;
					case "AddPlcSclLeft":
						if (!iFile.Project.SetPlaceHolderValue.AddNewPlaceholder(ws8.Name,  PlaceholderType.Left,"#SCL#"))
						{
							MessageBox.Show("Could not add Scale Placeholder", "BRADENO iFile");
						}
						break;
					case "AddPlcUnitTop":
						if (!iFile.Project.SetPlaceHolderValue.AddNewPlaceholder(ws8.Name, PlaceholderType.Top,"#UN#"))
						{
							MessageBox.Show("Could not add Unit Placeholder", "BRADENO iFile");
						}
						break;
					case "AddPlcUnitLeft":
						if (!iFile.Project.SetPlaceHolderValue.AddNewPlaceholder(ws8.Name,  PlaceholderType.Left,"#UN#"))
						{
							MessageBox.Show("Could not add Unit Placeholder", "BRADENO iFile");
						}
						break;
					case "AddPlcDateTop":
						// The end-date placeholder is added first. Because of the short-circuit
						// `||`, the start date is not attempted when the end date fails, and one
						// message covers both cases.
						if (!iFile.Project.SetPlaceHolderValue.AddNewPlaceholder(ws8.Name, PlaceholderType.Top,"#ENDT#") ||
							!iFile.Project.SetPlaceHolderValue.AddNewPlaceholder(ws8.Name, PlaceholderType.Top, "#STDT#"))
						{
							MessageBox.Show("Could not add Date Placeholders", "BRADENO iFile");
						}
						break;
					case "AddPlcDateLeft":
						if (!iFile.Project.SetPlaceHolderValue.AddNewPlaceholder(ws8.Name, PlaceholderType.Left, "#ENDT#") ||
							!iFile.Project.SetPlaceHolderValue.AddNewPlaceholder(ws8.Name, PlaceholderType.Left, "#STDT#"))
						{
							MessageBox.Show("Could not add Date Placeholders", "BRADENO iFile");
						}
						break;
					case "XbrlDet":

						if (CommonData.CheckLayout(ref ws8, ref anRng8, ref _LayoutDetails8))
						{
							// At most one XBRL details form is opened; a click while one is open
							// does nothing more.
							if (!isXBRLDetailsOpen())
							{
								iFile.ProjectCreator.XBRLDetails AddXbrlDets = new iFile.ProjectCreator.XBRLDetails();
								AddXbrlDets.Show();
							}
						}
						break;

					case "SetPrcHigh":
						break;
					case "SetPrcLow":
						break;
					case "SetScaleRow":
						// The scale, unit and date forms take their scope as a string: "Entire
						// Row", "Entire Col" or "Current Cell".
						iFile.ProjectCreator.SetScale AddScaleRow = new iFile.ProjectCreator.SetScale("Entire Row");
						AddScaleRow.Show();
						break;
					case "SetScaleCol":
						iFile.ProjectCreator.SetScale AddScaleCol = new iFile.ProjectCreator.SetScale("Entire Col");
						AddScaleCol.Show();
						break;
					case "SetScaleCell":
						iFile.ProjectCreator.SetScale AddScaleCell = new iFile.ProjectCreator.SetScale("Current Cell");
						AddScaleCell.Show();
						break;
					case "SetUnitRow":
						iFile.ProjectCreator.SetUnit AddUnitRow = new iFile.ProjectCreator.SetUnit("Entire Row");
						AddUnitRow.Show();
						break;
					case "SetUnitCol":
						iFile.ProjectCreator.SetUnit AddUnitCol = new iFile.ProjectCreator.SetUnit("Entire Col");
						AddUnitCol.Show();
						break;
					case "SetUnitCell":
						iFile.ProjectCreator.SetUnit AddUnitCell = new iFile.ProjectCreator.SetUnit("Current Cell");
						AddUnitCell.Show();
						break;
					case "SetDateRow":
						iFile.ProjectCreator.SetDate SetDateRow = new iFile.ProjectCreator.SetDate("Entire Row");
						SetDateRow.Show();
						break;
					case "SetDateCol":
						iFile.ProjectCreator.SetDate SetDateCol = new iFile.ProjectCreator.SetDate("Entire Col");
						SetDateCol.Show();
						break;
					case "MapCustom":
						ZenvaNia.ProjectCreator.MapCustomElements.SetCustomElements();
						break;
					case "FmtSht":
					{
						if(MessageBox.Show("Are you sure, you want to Format Sheets","Format sheets ?", MessageBoxButtons.YesNo)==DialogResult.Yes)
						{
							iFile.AutoGenerate.GenerateFormat GnFormat = new iFile.AutoGenerate.GenerateFormat();
							try
							{
								// Errors from Format are dropped. Footnote formatting and the
								// completion message still follow.
								GnFormat.Format(null);
							}
							catch
							{
							}
							GnFormat.SetFormatForFootnoteElements();
							MessageBox.Show("Formatting complete", "BRADENO iFile");
						}
						break;
					}
					case "PkgMode":
						CommonData.LoadOptimizedSettings();

						// If project configuration validation fails, the switch is skipped. The
						// optimized settings are restored on that path.
						if (!CommonData.ProjectConfigValidation())
						{
							CommonData.RestoreSettings();
							break;
						}

						// The switch runs through BackgroundForm while an overlay is shown. The
						// optimized settings are restored when it returns.
						BackgroundForm formOverlay2 = new BackgroundForm(SwitchToPackageMode, "Switching to Package mode...");
						formOverlay2.RunBackgroundForm();

						CommonData.RestoreSettings();

						break;
					case "PrjMode":
					{
						CommonData.LoadOptimizedSettings();

						// Unlike PkgMode, no configuration validation is done before the switch to
						// Project mode.
						BackgroundForm formOverlay = new BackgroundForm(SwitchToProjectMode, "Switching to Project mode...");
						formOverlay.RunBackgroundForm();

						CommonData.RestoreSettings();
						break;
					}
					case "CngFileDet":

						// Any FilingInformation form already open is closed before a new modal one
						// is shown. Leaving the loop right after Close avoids enumerating
						// OpenForms after it has changed.
						foreach (Form frmBase in Application.OpenForms)
						{
							if (frmBase.GetType() == typeof(iFile.Package.FilingInformation))
							{
								frmBase.Close();                                
								break;
							}
						}
						new iFile.Package.FilingInformation { ControlBox = true }.ShowDialog();
						break;
					case "ChgProjConfig":
						iFile.Project.ProjectConfiguration projectConfig = new iFile.Project.ProjectConfiguration();
						projectConfig.ShowDialog();
						break;

					case "GenTemp":
					{
						if (MessageBox.Show("Do you really want to generate template ?", "BRADENO iFile", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
						{
							iFile.AutoGenerate.GenerateFormat GnFormat = new iFile.AutoGenerate.GenerateFormat();
							// Sheets are formatted before the Save As dialog opens, so they stay
							// formatted even if the user cancels. The project's package name is
							// the default file name.
							GnFormat.Format(null);

							System.Windows.Forms.SaveFileDialog _saveDialog = new System.Windows.Forms.SaveFileDialog();
							_saveDialog.FileName = CommonData._PROJECTCONFIG.PackageName;
							_saveDialog.Filter = "EXCEL File(*.xls)|*.xls";

							if (_saveDialog.ShowDialog() == DialogResult.OK)
							{
								// Saved as .xls with exclusive access mode; the other save options
								// keep their defaults.
								CommonData._WORKBOOK.SaveAs(_saveDialog.FileName, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Excel.XlSaveAsAccessMode.xlExclusive, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value);
							}
						}
						break;
					}
					case "EncIns":
						System.Windows.Forms.OpenFileDialog _openDialog = new System.Windows.Forms.OpenFileDialog();
						_openDialog.Filter = "XML File(*.xml)|*.xml";
						string strPath = string.Empty;
						if (_openDialog.ShowDialog() == DialogResult.OK)
						{
							if (_openDialog.FileName != string.Empty)
							{
								try
								{
									System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
									// With a null XmlResolver, the loader resolves no external
									// resources such as DTDs.
									xmlDoc.XmlResolver = null;
									xmlDoc.Load(_openDialog.FileName);
									System.Xml.XmlNodeList oNodes = xmlDoc.GetElementsByTagName("xbrli:xbrl", "http://www.xbrl.org/2003/instance");
									if (oNodes == null)
									{
										System.Windows.Forms.MessageBox.Show("Instance file is not valid.", "BRADENO iFile");
										break;
									}
									else
									{
										// The whole file text is handed to the encryption form;
										// any load or read error is shown by its message.
										strPath = System.IO.File.ReadAllText(_openDialog.FileName);
										iFile.Package.DigitalSignature.EncryptionMethod _encrpt = new iFile.Package.DigitalSignature.EncryptionMethod(strPath);
										_encrpt.ShowDialog();
									}
								}
								catch (Exception _ex)
								{
									System.Windows.Forms.MessageBox.Show(_ex.Message);
								}
							}
						}

						break;
				}
			}
			catch(Exception ex)
			{
				// Errors not handled inside a case reach this catch. The full exception text is
				// shown unless the workbook is already being closed.
				if(!Startup.ToExit)
				{
					MessageBox.Show(ex.ToString(),"BRADENO iFile");
				}
			}
			finally
			{
				// This runs after every command: when the project mode is the Package key, all
				// sheets are relocked and screen updating is turned back on.
				if (CommonData._PROJECTCONFIG.ProjectMode == ProjectModeKeys.Package)
				{
					//Relock all the sheets
					Startup st = new Startup();
					st.LockAllSheets("");
					CommonData._WORKBOOK.Application.ScreenUpdating = true;
				}
			}

		}

		#region Package Mode switch
		/// <summary>
		/// Runs inside BackgroundForm and is static, so it works only through CommonData. The order
		/// matters: the project mode is set before the right-click items are reloaded, because
		/// ReadRightClickItems is passed the current mode. The menu is deleted through the static
		/// MAINMENU and rebuilt on a fresh instance, since an instance releases its menu bar
		/// reference after one build.
		/// </summary>
		private static void SwitchToPackageMode()
		{
			BackgroundForm.SetLabel("Switching to Package mode...");
			// Protection is removed before formatting and restored at the very end, after the
			// menus, the action pane and startup have been refreshed.
			Startup.UnProtect();

			FormatSheets.OpenAsFormatting(ProjectModeKeys.Package);

			MenuItemManager oMenuItemManager = new MenuItemManager(CommonData._WORKBOOK);
			oMenuItemManager.DeleteiFileMenu();

			CommonData._PROJECTCONFIG.ProjectMode = ProjectModeKeys.Package;

			//Update the config file
			CommonData._PROJECTCONFIG.WriteProjectConfig();

			Startup iStartup = new Startup();
			// In Package mode, all sheets are unlocked before the menu is rebuilt and startup
			// runs.
			iStartup.UnlockAllSheets("");
			MenuItemManager oMenuItemManager2 = new MenuItemManager(CommonData._WORKBOOK);
			oMenuItemManager2.CreateiFileMenu();

			RightClickItemManager oRightClickItemManager = new RightClickItemManager();
			CommonData._RIGHTCLICKLIST = oRightClickItemManager.ReadRightClickItems(CommonData._PROJECTCONFIG.Culture, CommonData._PROJECTCONFIG.ProjectMode);

			CommonData._WORKBOOK.DoStartup();
			RightClickPopup.AddToActionPane();

			RightClickPopup.ShowMoreOptions("");
			Startup.Protect();
		}
		#endregion

		#region Project Mode switch
		/// <summary>
		/// Same sequence as the Package switch with three differences: sheets are not unlocked,
		/// protection is not restored at the end, and DoStartup runs last instead of before the
		/// action pane is refreshed.
		/// </summary>
		private static void SwitchToProjectMode()
		{
			BackgroundForm.SetLabel("Switching to Project mode...");
			Startup.UnProtect();
            
			FormatSheets.OpenAsFormatting(ProjectModeKeys.Project);


			MenuItemManager oMenuItemManager = new MenuItemManager(CommonData._WORKBOOK);
			oMenuItemManager.DeleteiFileMenu();

			CommonData._PROJECTCONFIG.ProjectMode = ProjectModeKeys.Project;

			//Update the config file
			CommonData._PROJECTCONFIG.WriteProjectConfig();

			MenuItemManager oMenuItemManager2 = new MenuItemManager(CommonData._WORKBOOK);
			oMenuItemManager2.CreateiFileMenu();

			RightClickItemManager oRightClickItemManager = new RightClickItemManager();
			CommonData._RIGHTCLICKLIST = oRightClickItemManager.ReadRightClickItems(CommonData._PROJECTCONFIG.Culture, CommonData._PROJECTCONFIG.ProjectMode);

			RightClickPopup.AddToActionPane();

			RightClickPopup.ShowMoreOptions("");


			CommonData._WORKBOOK.DoStartup();
		}
		#endregion

		/// <summary>
		/// Checks whether the XBRL details form is open
		/// </summary>
		private bool isXBRLDetailsOpen()
		{

			// The type comparison is exact, so a form derived from XBRLDetails would not count as
			// open.
			foreach (Form frm in Application.OpenForms)
			{
				if (frm.GetType() == typeof(iFile.ProjectCreator.XBRLDetails))
				{
					return true;
				}
			}

			return false;
		}
	}
}
