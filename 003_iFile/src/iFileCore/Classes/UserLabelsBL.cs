/*
 * Shows, hides, fills and reloads the user-label placeholders "#PRMUSRLBL#" and "#DIMUSRLBL#"
 * beside the table placeholder of each worksheet layout. SetUserLabel writes one label into a
 * label cell whose value is split by AddUserLabel.s_Lbl, with one slot per domain element of the
 * matching header cell. ReloadUserLabel replays the non-empty label cells through AddUserLabel.
 * ShowUserLabel adds any missing label placeholders and styles them through ReFormat, while
 * HideUserLabel saves placeholder info and deletes them; both unlock the sheets first and lock
 * them again at the end. DeleteSelectedCompanyLabel clears the non-empty cells of a selection that
 * fall inside any label placeholder.
 */
using iFile.iFileCore.UI.Forms;
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using AddUserLabel = iFile.Project.UsrLabelPlc.AddUserLabel;

namespace iFile.iFileCore.Classes
{
	/// <summary>
	/// Has no fields; every method builds its own editor helpers, so calls do not share state
	/// through the instance.
	/// </summary>
	internal class UserLabelsBL
	{
		/// <summary>
		/// Walks the table's header cells: the columns of the table's start row when the label
		/// placeholder is horizontal, or the rows of its start column when it is vertical. For each
		/// header cell whose domain list holds DomHref, it rebuilds the label cell so that
		/// UserLabel sits in that domain's slot. Returns true in every case, even when the
		/// placeholder is neither horizontal nor vertical and nothing is written.
		/// </summary>
		public bool SetUserLabel(Worksheet ws, LayoutDetails lytDet, string DomHref, string UserLabel, Placeholder usrLblPlc)
		{
			if (lytDet.IsPlaceholderHorizontal(usrLblPlc))
			{
				int num = ExtensionMethods.Asc(lytDet.TablePlaceholder.StartCol);
				int num2 = ExtensionMethods.Asc(lytDet.TablePlaceholder.EndCol);
				for (int i = num; i <= num2; i++)
				{
					// The domain list of this header cell sets how many slots the label cell has;
					// a null list means the column is skipped.
					List<DomainElement> list = GetPlaceholderValue.GetTopDimensionDomainForCell(ExtensionMethods.Chr(i), lytDet.TablePlaceholder.StartRow, ref ws, ref lytDet);
					if (list != null)
					{
						DomainElement domainElement = list.Find((DomainElement p) => p.DomHref == DomHref);
						if (domainElement != null)
						{
							// index is the slot the new label takes and count is the number of
							// slots, so the rebuilt value always has count-1 separators.
							int index = list.IndexOf(domainElement);
							int count = list.Count;
							string[] array = null;
							// The label cell is in the same column at the label placeholder's row,
							// with its address built as column text plus row number; an empty cell
							// leaves array null.
							string arg = System.Convert.ToString(ws.Range[ExtensionMethods.Chr(i) + usrLblPlc.StartRow].Value2);
							bool flag = !string.IsNullOrEmpty(arg);
							if (flag)
							{
								array = arg.Split(new char[]
								{
									AddUserLabel.s_Lbl
								});
							}
							string text = string.Empty;
							// Rebuilds the text slot by slot with a separator after every slot but
							// the last. Example: three domains, index 1, existing "a|b|c" with '|'
							// as separator gives "a|X|c"; an empty cell gives "|X|". Existing
							// slots are read by position; slots past the stored parts start empty.
							for (int j = 0; j < count; j++)
							{
								bool flag2 = j == index;
								if (flag2)
								{
									bool flag3 = j == count - 1;
									if (flag3)
									{
										text += UserLabel;
									}
									else
									{
										text = text + UserLabel + AddUserLabel.s_Lbl;
									}
								}
								else
								{
									// The last slot gets no trailing separator, and if the stored
									// value had fewer parts this slot stays empty.
									bool flag4 = j == count - 1;
									if (flag4)
									{
										bool flag5 = array != null && j < array.Length;
										if (flag5)
										{
											text += array[j];
										}
									}
									else
									{
										bool flag6 = array != null && j < array.Length;
										if (flag6)
										{
											text = text + array[j] + AddUserLabel.s_Lbl;
										}
										else
										{
											text += AddUserLabel.s_Lbl;
										}
									}
								}
							}
							// text2 is the value of a cell with every slot empty, which is count-1
							// separators. Example: with three domains and an empty UserLabel in a
							// blank cell, text is two separators, matches text2, and the cell is
							// cleared instead of being left holding separators only.
							string text2 = string.Empty;
							int num3 = list.Count;
							for (int k = 0; k < num3 - 1; k++)
							{
								text2 += AddUserLabel.s_Lbl;
							}
							bool flag7 = text == text2;
							if (flag7)
							{
								text = string.Empty;
							}
							// The write happens for every matching header cell, so one DomHref
							// used by several columns updates each of their label cells.
							ws.Range[ExtensionMethods.Chr(i) + usrLblPlc.StartRow].Value2 = text;
						}
					}
				}
			}
			else
			{
				// This branch mirrors the horizontal case across rows: the header cell is at the
				// table's start column in row l, and the label cell is at the placeholder's column
				// in the same row.
				bool flag8 = lytDet.IsPlaceholderVertical(usrLblPlc);
				if (flag8)
				{
					int startRow = lytDet.TablePlaceholder.StartRow;
					int endRow = lytDet.TablePlaceholder.EndRow;
					for (int l = startRow; l <= endRow; l++)
					{
						List<DomainElement> list2 = GetPlaceholderValue.GetLftDimenstionDomainForCell(lytDet.TablePlaceholder.StartCol, l, ref ws, ref lytDet);
						if (list2 != null)
						{
							DomainElement domainElement2 = list2.Find((DomainElement p) => p.DomHref == DomHref);
							if (domainElement2 != null)
							{
								int num4 = list2.IndexOf(domainElement2);
								int count2 = list2.Count;
								string[] array2 = null;
								// The address is the placeholder column text followed by the row
								// number; a blank cell leaves array2 null, so the other slots
								// start empty.
								string arg2 = System.Convert.ToString(ws.Range[usrLblPlc.StartCol + l].Value2);
								bool flag9 = !string.IsNullOrEmpty(arg2);
								if (flag9)
								{
									array2 = arg2.Split(new char[]
									{
										AddUserLabel.s_Lbl
									});
								}
								string text3 = string.Empty;
								for (int m = 0; m < count2; m++)
								{
									bool flag10 = m == num4;
									if (flag10)
									{
										bool flag11 = m == count2 - 1;
										if (flag11)
										{
											text3 += UserLabel;
										}
										else
										{
											text3 = text3 + UserLabel + AddUserLabel.s_Lbl;
										}
									}
									else
									{
										bool flag12 = m == count2 - 1;
										if (flag12)
										{
											bool flag13 = array2 != null && m < array2.Length;
											if (flag13)
											{
												text3 += array2[m];
											}
										}
										else
										{
											bool flag14 = array2 != null && m < array2.Length;
											if (flag14)
											{
												text3 = text3 + array2[m] + AddUserLabel.s_Lbl;
											}
											else
											{
												text3 += AddUserLabel.s_Lbl;
											}
										}
									}
								}
								// This uses the same collapse rule as the horizontal case: a value
								// of separators only is written back as an empty string.
								string text4 = string.Empty;
								int num5 = list2.Count;
								for (int n = 0; n < num5 - 1; n++)
								{
									text4 += AddUserLabel.s_Lbl;
								}
								bool flag15 = text3 == text4;
								if (flag15)
								{
									text3 = string.Empty;
								}
								ws.Range[usrLblPlc.StartCol + l].Value2 = text3;
							}
						}
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Finds "#DIMUSRLBL#" among the left placeholders (vertical) or the top placeholders
		/// (horizontal), and does nothing if it is absent. Each non-empty cell along it is loaded
		/// into one AddUserLabel instance with FillDetails and applied with UpdateUserLabels only
		/// when FillDetails returns true. The instance is closed once after the loop.
		/// </summary>
		public void ReloadUserLabel(Worksheet ws, LayoutDetails lytDet, bool isHorizontal)
		{
			bool flag = !isHorizontal;
			if (flag)
			{
				List<Placeholder> list = lytDet.LeftPlaceholders();
				Placeholder uplc = list.Find((Placeholder p) => p.PlaceholderId == "#DIMUSRLBL#");
				bool flag2 = uplc != null;
				if (flag2)
				{
					// Rows run from the placeholder's own start row down to the table's end row
					// inclusive.
					int startRow = uplc.StartRow;
					int endRow = lytDet.TablePlaceholder.EndRow;
					// One instance is reused for every cell, so FillDetails must reset it for each
					// cell before UpdateUserLabels is called.
					AddUserLabel addUserLabel = new AddUserLabel();
					for (int i = startRow; i <= endRow; i++)
					{
						string arg = System.Convert.ToString(ws.Range[uplc.StartCol + i].Value2);
						bool flag3 = !string.IsNullOrEmpty(arg);
						if (flag3)
						{
							bool flag4 = addUserLabel.FillDetails(uplc.StartCol, i, ws, lytDet, uplc, false);
							bool flag5 = flag4;
							if (flag5)
							{
								addUserLabel.UpdateUserLabels();
							}
						}
					}
					addUserLabel.Close();
				}
			}
			else
			{
				List<Placeholder> list2 = lytDet.TopPlaceholders();
				Placeholder uplc2 = list2.Find((Placeholder p) => p.PlaceholderId == "#DIMUSRLBL#");
				bool flag6 = uplc2 != null;
				if (flag6)
				{
					// Columns run from the placeholder's start column up to the layout's EndCol,
					// and the < test leaves that end column out.
					int num = ExtensionMethods.Asc(uplc2.StartCol);
					int num2 = ExtensionMethods.Asc(lytDet.EndCol);
					AddUserLabel addUserLabel2 = new AddUserLabel();
					for (int j = num; j < num2; j++)
					{
						string arg2 = System.Convert.ToString(ws.Range[ExtensionMethods.Chr(j) + uplc2.StartRow].Value2);
						bool flag7 = !string.IsNullOrEmpty(arg2);
						if (flag7)
						{
							bool flag8 = addUserLabel2.FillDetails(ExtensionMethods.Chr(j), uplc2.StartRow, ws, lytDet, uplc2, false);
							bool flag9 = flag8;
							if (flag9)
							{
								addUserLabel2.UpdateUserLabels();
							}
						}
					}
					addUserLabel2.Close();
				}
			}
		}

		/// <summary>
		/// Adds every missing label placeholder to each eligible layout, then formats, shades,
		/// locks and sizes them. Returns true when at least one placeholder was added, and that
		/// result also gates the row autofit at the end.
		/// </summary>
		public bool ShowUserLabel(Worksheet ws, bool suppressWidth = false)
		{
			bool result = false;
			SheetEditorBL sheetEditorBL = new SheetEditorBL();
			// The layout list is reversed in place, so layouts are handled in the opposite order
			// to the one GetSheetDetails returns.
			SheetDetails sheetDetails = sheetEditorBL.GetSheetDetails(ws.Name, true, true);
			LayoutEditorBL layoutEditorBL = new LayoutEditorBL();
			Startup.UnlockAllSheets(ws.Name);
			sheetDetails.Layouts.Reverse();
			bool flag = false;
			// A missing setting reads as null, and Convert.ToBoolean turns null into false, so
			// "LytTxb" layouts are skipped unless the setting is true.
			flag = System.Convert.ToBoolean(ConfigurationManager.AppSettings["ShowCmpnyLblForTextblock"]);
			for (int i = 0; i < sheetDetails.Layouts.Count; i++)
			{
				LayoutDetails ld = sheetDetails.Layouts[i];
				bool flag2 = !flag && ld.LayoutType == "LytTxb";
				if (!flag2)
				{
					// "LytTpl" layouts never get label placeholders.
					bool flag3 = ld.LayoutType != "LytTpl";
					if (flag3)
					{
						// The left primary label is added only when a left #PRIM# exists and no
						// left #PRMUSRLBL# is present yet, so calling this again does not create
						// duplicates.
						bool flag4 = ld.GetPlaceholderInRegion("#PRIM#", PlaceholderType.Left).Count > 0;
						bool flag5 = flag4;
						if (flag5)
						{
							flag5 = (ld.LeftPlaceholders().Find((Placeholder p) => p.PlaceholderId == "#PRMUSRLBL#") == null);
						}
						bool flag6 = flag5;
						if (flag6)
						{
							// The label goes one column left of the table, or two when a left
							// #SERIAL# already holds that column. Example: with the table starting
							// at D, the label lands in C, or in B when a serial column exists.
							flag6 = (ld.LeftPlaceholders().Find((Placeholder p) => p.PlaceholderId == "#SERIAL#") == null);
							bool flag7 = flag6;
							if (flag7)
							{
								layoutEditorBL.AddPlaceholderToLayout("#PRMUSRLBL#", false, ref ld, ref ws, ld.TablePlaceholder.StartRow, ExtensionMethods.Chr(ExtensionMethods.Asc(ld.TablePlaceholder.StartCol) - 1), PlaceholderType.Left);
							}
							else
							{
								layoutEditorBL.AddPlaceholderToLayout("#PRMUSRLBL#", false, ref ld, ref ws, ld.TablePlaceholder.StartRow, ExtensionMethods.Chr(ExtensionMethods.Asc(ld.TablePlaceholder.StartCol) - 2), PlaceholderType.Left);
							}
							this.ReFormat(ref ws, ref ld, "#PRMUSRLBL#", suppressWidth);
							result = true;
						}
						bool flag8 = ld.GetPlaceholderInRegion("#PRIM#", PlaceholderType.Top).Count > 0;
						bool flag9 = flag8;
						if (flag9)
						{
							flag9 = (ld.TopPlaceholders().Find((Placeholder p) => p.PlaceholderId == "#PRMUSRLBL#") == null);
						}
						bool flag10 = flag9;
						if (flag10)
						{
							// The top primary label uses the top #PRIM# row. Both branches below
							// pass the same arguments, so #SERIAL# does not move it.
							Placeholder placeholder = ld.TopPlaceholders().Find((Placeholder p) => p.PlaceholderId == "#PRIM#");
							int startRow = placeholder.StartRow;
							flag10 = (ld.TopPlaceholders().Find((Placeholder p) => p.PlaceholderId == "#SERIAL#") == null);
							bool flag11 = flag10;
							if (flag11)
							{
								layoutEditorBL.AddPlaceholderToLayout("#PRMUSRLBL#", false, ref ld, ref ws, startRow, ld.TablePlaceholder.StartCol, PlaceholderType.Top);
							}
							else
							{
								layoutEditorBL.AddPlaceholderToLayout("#PRMUSRLBL#", false, ref ld, ref ws, startRow, ld.TablePlaceholder.StartCol, PlaceholderType.Top);
							}
							Placeholder placeholder2 = ld.TopPlaceholders().Find((Placeholder p) => p.PlaceholderId == "#PRMUSRLBL#");
							bool flag12 = placeholder2 != null;
							if (flag12)
							{
								// Fixes the new label row at height 22.
								ws.Range[placeholder2.StartCol + placeholder2.StartRow].EntireRow.RowHeight = 22;
							}
							this.ReFormat(ref ws, ref ld, "#PRMUSRLBL#", suppressWidth);
							result = true;
						}
						bool flag13 = ld.GetPlaceholderInRegion("#DOM#", PlaceholderType.Left).Count > 0;
						if (flag13)
						{
							flag13 = (ld.LeftPlaceholders().Find((Placeholder p) => p.PlaceholderId == "#DIMUSRLBL#") == null);
							bool flag14 = flag13;
							if (flag14)
							{
								// The left domain label always goes one column left of the table,
								// whether or not a serial column exists.
								layoutEditorBL.AddPlaceholderToLayout("#DIMUSRLBL#", false, ref ld, ref ws, ld.TablePlaceholder.StartRow, ExtensionMethods.Chr(ExtensionMethods.Asc(ld.TablePlaceholder.StartCol) - 1), PlaceholderType.Left);
								this.ReFormat(ref ws, ref ld, "#DIMUSRLBL#", suppressWidth);
								result = true;
							}
						}
						bool flag15 = ld.GetPlaceholderInRegion("#DOM#", PlaceholderType.Top).Count > 0;
						bool flag16 = flag15;
						if (flag16)
						{
							flag16 = (ld.TopPlaceholders().Find((Placeholder p) => p.PlaceholderId == "#DIMUSRLBL#") == null);
							bool flag17 = flag16;
							if (flag17)
							{
								int num;
								int startRow2;
								// The top domain label is added only when both returned rows are
								// nonzero, and it uses the second one. ReFormat below still runs
								// when it is not added, but result is then left unchanged.
								ld.GetActualDomainStartEndRow(ws, out num, out startRow2);
								bool flag18 = num != 0 && startRow2 != 0;
								if (flag18)
								{
									layoutEditorBL.AddPlaceholderToLayout("#DIMUSRLBL#", false, ref ld, ref ws, startRow2, ld.TablePlaceholder.StartCol, PlaceholderType.Top);
									result = true;
								}
								Placeholder placeholder3 = ld.TopPlaceholders().Find((Placeholder p) => p.PlaceholderId == "#DIMUSRLBL#");
								bool flag19 = placeholder3 != null;
								if (flag19)
								{
									ws.Range[placeholder3.StartCol + placeholder3.StartRow].EntireRow.RowHeight = 22;
								}
								this.ReFormat(ref ws, ref ld, "#DIMUSRLBL#", suppressWidth);
							}
						}
						// In non-root layouts the label ranges are hatched and locked, so users
						// cannot edit them there.
						bool isRoot = ld.IsRoot;
						if (!isRoot)
						{
							List<Placeholder> list = ld.Placeholders.FindAll((Placeholder p) => p.PlaceholderId == "#PRMUSRLBL#" || p.PlaceholderId == "#DIMUSRLBL#");
							foreach (Placeholder placeholder4 in list)
							{
								ws.Range[placeholder4.StartCol + placeholder4.StartRow, placeholder4.EndCol + placeholder4.EndRow].Interior.Pattern = XlPattern.xlPatternLightDown;
								ws.Range[placeholder4.StartCol + placeholder4.StartRow, placeholder4.EndCol + placeholder4.EndRow].Locked = true;
							}
						}
						// text is three columns past the table's end. Column width 22 is applied
						// from the table's start through that column unless suppressWidth is set.
						string text = ExtensionMethods.Chr(ExtensionMethods.Asc(ld.TablePlaceholder.EndCol) + 3);
						if (!suppressWidth)
						{
							ws.Range[ld.TablePlaceholder.StartCol + ld.TablePlaceholder.StartRow, text + ld.TablePlaceholder.EndRow].EntireColumn.ColumnWidth = 22;
						}
						ws.Range[text + ld.TablePlaceholder.StartRow, text + ld.TablePlaceholder.EndRow].ShrinkToFit = false;
						SavePlcInfoBL savePlcInfoBL = new SavePlcInfoBL();
						// Runs for every processed layout, whether or not a placeholder was added
						// in this pass.
						savePlcInfoBL.RestoreLayoutPlcInfo(ref ws, ref ld, "#DIMUSRLBL#");
					}
				}
			}
			CommonData.ResizeTablePlaceholdersWithLinkDataInstructions(sheetDetails, ws);
			// The row autofit runs only when something was added, widths are not suppressed, and
			// this sheet's ExtendedLink is in CommonData._AdjSheetWidth.
			bool flag20 = result && !suppressWidth;
			if (flag20)
			{
				flag20 = (CommonData._AdjSheetWidth != null && CommonData._AdjSheetWidth.Count > 0);
				bool flag21 = flag20;
				if (flag21)
				{
					flag21 = CommonData._AdjSheetWidth.Contains(sheetDetails.ExtendedLink);
					bool flag22 = flag21;
					if (flag22)
					{
						// Sheet details are fetched again so that the layouts include the
						// placeholders just added; this list is not reversed.
						sheetDetails = sheetEditorBL.GetSheetDetails(ws.Name, true, true);
						flag22 = (sheetDetails.Layouts != null && sheetDetails.Layouts.Count > 0);
						bool flag23 = flag22;
						if (flag23)
						{
							for (int j = 0; j < sheetDetails.Layouts.Count; j++)
							{
								LayoutDetails layoutDetails = sheetDetails.Layouts[j];
								flag23 = (layoutDetails != null && layoutDetails.GetPlaceholderInRegion("#DOM#", PlaceholderType.Left).Count > 0);
								bool flag24 = flag23;
								if (flag24)
								{
									// A layout with a left #DOM# may have no top #PRIM#; that row
									// autofit is then skipped.
									Placeholder placeholder5 = layoutDetails.TopPlaceholders().Find((Placeholder ph) => ph.PlaceholderId == "#PRIM#");
									if (placeholder5 != null) ws.Range[placeholder5.StartCol + placeholder5.StartRow].EntireRow.AutoFit();
									// Also autofits the row just above the table's start row of
									// each such layout.
									ws.Range[layoutDetails.StartCol + (layoutDetails.TablePlaceholder.StartRow - 1)].EntireRow.AutoFit();
								}
							}
						}
					}
				}
			}
			// Sheets are locked again only on this normal path, after all layouts are done.
			Startup.LockAllSheets(ws.Name);
			return result;
		}

		/// <summary>
		/// For each layout except "LytTpl", saves placeholder info when a label placeholder exists
		/// and then deletes every label placeholder. Unless suppressWidth is set, the table columns
		/// are reset to width 22. Returns true when at least one placeholder was deleted.
		/// </summary>
		public bool HideUserLabel(Worksheet curWs, bool suppressWidth = false)
		{
			bool result = false;
			bool result2;
			try
			{
				Startup.UnlockAllSheets(curWs.Name);
				SheetEditorBL sheetEditorBL = new SheetEditorBL();
				LayoutEditorBL layoutEditorBL = new LayoutEditorBL();
				SheetDetails sheetDetails = sheetEditorBL.GetSheetDetails(curWs.Name, true, true);
				sheetDetails.Layouts.Reverse();
				SavePlcInfoBL savePlcInfoBL = new SavePlcInfoBL();
				for (int i = 0; i < sheetDetails.Layouts.Count; i++)
				{
					LayoutDetails ld = sheetDetails.Layouts[i];
					bool flag = ld.LayoutType == "LytTpl";
					if (flag)
					{
						continue;
					}
					Placeholder placeholder = ld.Placeholders.Find((Placeholder p) => p.PlaceholderId == "#PRMUSRLBL#" || p.PlaceholderId == "#DIMUSRLBL#");
					bool flag2 = placeholder != null;
					if (flag2)
					{
						// The save happens once per layout, before any deletion, and only when
						// there is something to delete.
						savePlcInfoBL.SaveLayoutPlcInfo(ref curWs, ref ld, "#PRMUSRLBL#");
					}
					// Deletion changes the layout's placeholder list, so the list is searched
					// again after each deletion until no label placeholder remains.
					while (placeholder != null)
					{
						layoutEditorBL.DeletePlaceholderFromLayout(ref curWs, ref ld, ref placeholder);
						placeholder = ld.Placeholders.Find((Placeholder p) => p.PlaceholderId == "#PRMUSRLBL#" || p.PlaceholderId == "#DIMUSRLBL#");
						result = true;
					}
					bool flag4 = !suppressWidth;
					if (flag4)
					{
						curWs.Range[ld.TablePlaceholder.StartCol + ld.TablePlaceholder.StartRow, ld.TablePlaceholder.EndCol + ld.TablePlaceholder.EndRow].EntireColumn.ColumnWidth = 22;
					}
				}
				CommonData.ResizeTablePlaceholdersWithLinkDataInstructions(sheetDetails, curWs);
				Startup.LockAllSheets(curWs.Name);
			}
			catch
			{
			}
			// Any exception inside the try is swallowed, and the method returns whether a deletion
			// happened before the exception.
			result2 = result;
			return result2;
		}

		/// <summary>
		/// Styles a layout after a label placeholder is added. Unless suppressWidth is set, it
		/// sizes the table and label columns to 22. It centres and text-formats the label ranges,
		/// autofits hidden top-placeholder rows, and copies shading and locking from the table's
		/// primary cells to the left placeholder named plcId row by row.
		/// </summary>
		private void ReFormat(ref Worksheet ws, ref LayoutDetails lytDet, string plcId, bool suppressWidth)
		{
			int num = ExtensionMethods.Asc(lytDet.TablePlaceholder.StartCol);
			int num2 = ExtensionMethods.Asc(lytDet.TablePlaceholder.EndCol);
			for (int i = num; i <= num2; i++)
			{
				bool flag = !suppressWidth;
				if (flag)
				{
					ws.Range[ExtensionMethods.Chr(i) + lytDet.TablePlaceholder.StartRow].EntireColumn.ColumnWidth = 22;
				}
			}
			foreach (Placeholder placeholder in lytDet.LeftPlaceholders())
			{
				bool flag2 = placeholder.PlaceholderId == "#SERIAL#" || placeholder.PlaceholderId == "#PRMUSRLBL#" || placeholder.PlaceholderId == "#DIMUSRLBL#";
				if (flag2)
				{
					bool flag3 = !suppressWidth;
					if (flag3)
					{
						ws.Range[placeholder.StartCol + placeholder.StartRow].EntireColumn.ColumnWidth = 22;
					}
				}
			}
			foreach (Placeholder placeholder2 in lytDet.TopPlaceholders())
			{
				// The hidden state is tested on column A of each top placeholder row, and only
				// hidden rows are autofitted.
				bool flag4 = System.Convert.ToBoolean(ws.Range["A" + placeholder2.StartRow].EntireRow.Hidden);
				if (flag4)
				{
					ws.Range["A" + placeholder2.StartRow].EntireRow.AutoFit();
				}
			}
			foreach (Placeholder placeholder3 in lytDet.Placeholders)
			{
				bool flag5 = placeholder3.PlaceholderId == "#DIMUSRLBL#" || placeholder3.PlaceholderId == "#PRMUSRLBL#";
				if (flag5)
				{
					ws.Range[placeholder3.StartCol + placeholder3.StartRow, placeholder3.EndCol + placeholder3.EndRow].HorizontalAlignment = XlHAlign.xlHAlignCenter;
					// The "@" format stores the label cells as text, so Excel leaves typed labels
					// as they are.
					ws.Range[placeholder3.StartCol + placeholder3.StartRow, placeholder3.EndCol + placeholder3.EndRow].NumberFormat = "@";
				}
			}
			// The row-by-row pass needs both a left #PRIM# and a left placeholder with plcId. When
			// plcId was added only on top, the search finds nothing and the pass is skipped.
			Placeholder placeholder4 = lytDet.LeftPlaceholders().Find((Placeholder p) => p.PlaceholderId == "#PRIM#");
			Placeholder placeholder5 = lytDet.LeftPlaceholders().Find((Placeholder p) => p.PlaceholderId == plcId);
			bool flag6 = placeholder4 != null && placeholder5 != null;
			if (flag6)
			{
				int endRow = placeholder4.EndRow;
				int i;
				for (i = placeholder4.StartRow; i <= endRow; i++)
				{
					// Rows whose table cell is abstract get a gray pattern in the label column and
					// are locked.
					bool flag7 = CheckPrimaryElement.IsCurrentCellAbstract(lytDet.TablePlaceholder.StartCol, i, ref ws);
					if (flag7)
					{
						ws.Range[placeholder5.StartCol + i].Interior.Pattern = XlPattern.xlPatternGray25;
						ws.Range[placeholder5.StartCol + i].Locked = true;
					}
					// When the table cell's ColorIndex is 15, that index is copied onto the label
					// cell in the same row.
					flag6 = (int)ws.Range[lytDet.TablePlaceholder.StartCol + i].Interior.ColorIndex == 15;
					if (flag6)
					{
						ws.Range[placeholder5.StartCol + i].Interior.ColorIndex = ws.Range[lytDet.TablePlaceholder.StartCol + i].Interior.ColorIndex;
					}
					if (placeholder5.PlaceholderId == "#SERIAL#" || placeholder5.PlaceholderId == "#DIMUSRLBL#" || placeholder5.PlaceholderId == "#PRMUSRLBL#")
					{
						// For the listed ids, a label cell is locked when the table cell's colour
						// index equals ExcelColor2003.Gray25.
						flag6 = ((ExcelColor2003)ws.Range[lytDet.TablePlaceholder.StartCol + i].Interior.ColorIndex == ExcelColor2003.Gray25);
					}
					else
					{
						flag6 = false;
					}
					bool flag8 = flag6;
					if (flag8)
					{
						ws.Range[placeholder5.StartCol + i].Locked = true;
					}
				}
				bool flag9 = placeholder5.PlaceholderId == "#SERIAL#";
				if (flag9)
				{
					ws.Range[placeholder5.StartCol + placeholder5.StartRow, placeholder5.EndCol + placeholder5.EndRow].HorizontalAlignment = XlHAlign.xlHAlignCenter;
				}
			}
		}

		/// <summary>
		/// Clears every cell that GetValidSelectedCells returns and reports true if at least one
		/// cell was cleared. The placeholder bounds come from GetLayoutDetailsFromSheet for this
		/// sheet.
		/// </summary>
		public bool DeleteSelectedCompanyLabel(Worksheet ws, Range rng)
		{
			bool result = false;
			foreach (UserLabelsBL.CellInfo cellInfo in this.GetValidSelectedCells(rng, new LayoutEditorBL().GetLayoutDetailsFromSheet(ws.Name, true)))
			{
				ws.Range[cellInfo.Column + cellInfo.Row].Value2 = null;
				result = true;
			}
			return result;
		}

		/// <summary>
		/// Gathers the label placeholders of all layouts and returns the non-empty selected cells
		/// that lie inside one of them. The list is empty when the whole sheet is selected or the
		/// selection holds 1000 or more cells.
		/// </summary>
		private List<UserLabelsBL.CellInfo> GetValidSelectedCells(Range selection, List<LayoutDetails> lytDet)
		{
			LayoutEditorBL layoutEditorBL = new LayoutEditorBL();
			List<UserLabelsBL.CellInfo> list = new List<UserLabelsBL.CellInfo>();
			List<Placeholder> list2 = new List<Placeholder>();
			foreach (LayoutDetails layoutDetails in lytDet)
			{
				List<Placeholder> list3 = layoutDetails.Placeholders.FindAll((Placeholder p) => p.PlaceholderId == "#DIMUSRLBL#" || p.PlaceholderId == "#PRMUSRLBL#");
				list2.AddRange(list3);
			}
			bool flag = !layoutEditorBL.isWholeSheetSelected();
			if (flag)
			{
				bool flag2 = selection.Cells.Count < 1000;
				if (flag2)
				{
					foreach (object obj in selection.Cells)
					{
						Range range = (Range)obj;
						int col = range.Column;
						int row = range.Row;
						// A cell matches the first label placeholder whose column span, compared
						// through Asc, and row span both contain it.
						Placeholder placeholder = list2.Find((Placeholder p) => ExtensionMethods.Asc(p.StartCol) <= col && ExtensionMethods.Asc(p.EndCol) >= col && p.StartRow <= row && p.EndRow >= row);
						bool flag3 = placeholder != null;
						if (flag3)
						{
							UserLabelsBL.CellInfo cellInfo = new UserLabelsBL.CellInfo();
							cellInfo.Column = ExtensionMethods.Chr(col);
							cellInfo.TargetPlc = placeholder;
							cellInfo.Row = row;
							// The value is read from the selection's own worksheet, and empty
							// cells are left out, so only cells with content are cleared.
							object value2 = ((Worksheet)selection.Worksheet).Range[cellInfo.Column + cellInfo.Row].Value2;
							bool flag6 = !string.IsNullOrEmpty(System.Convert.ToString(value2));
							if (flag6)
							{
								list.Add(cellInfo);
							}
						}
					}
				}
			}
			return list;
		}

		/// <summary>
		/// Holds a cell's column text and row number, which are joined to form its range address,
		/// along with the placeholder it falls in.
		/// </summary>
		private class CellInfo
		{
			public Placeholder TargetPlc { get; set; }

			public int Row { get; set; }

			public string Column { get; set; }
		}
	}
}
