/*
 * Reads typed dimension domains out of layouts and writes them back into an Excel worksheet. Two
 * overloads build maps from dimension href to distinct domain values: one filters a
 * dimension/domain dictionary through a taxonomy lookup, the other reads data table columns whose
 * caption matches a dimension label. SaveTypedDimensionDomainInLayout can capture existing layout
 * data, writes the domains on the left or top side, then restores that data. The remaining methods
 * edit single domain cells and renumber left-side domain columns, carrying the new numbers into
 * linked child columns.
 */
using iFile.iFileCustom.Utility;
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using TaxonomyLoader;

namespace iFile.iFileCore.Classes
{
	internal partial class TypedMembers
	{
		/// <summary>
		/// A key is kept only when the taxonomy lookup returns an element with a non-empty
		/// TypedDomainRef; keys with no element or an untyped one are dropped. Its value list is
		/// copied without duplicates.
		/// </summary>
		public static Dictionary<string, List<string>> GetTypedDomainFromLayout(Dictionary<string, List<string>> globDimDoms, List<string> domTags)
		{
			Dictionary<string, List<string>> dictionary = new Dictionary<string, List<string>>();
			TaxonomyManaging taxonomyManaging = new TaxonomyManaging();
			for (int i = 0; i < globDimDoms.Count; i++)
			{
				XsdElement elementDetailByHref = taxonomyManaging.GetElementDetailByHref(globDimDoms.Keys.ElementAt(i));
				if (elementDetailByHref != null)
				{
					if (!string.IsNullOrEmpty(elementDetailByHref.TypedDomainRef))
					{
						List<string> domains = globDimDoms[globDimDoms.Keys.ElementAt(i)];
						domains = domains.Distinct().ToList();
						dictionary.Add(globDimDoms.Keys.ElementAt(i), domains);
					}
				}
			}
			return dictionary;
		}

		/// <summary>
		/// Only keys that are typed and not numeric are read. The first column whose caption equals
		/// strLabel supplies its distinct row values, in row order. The result is keyed by strHref,
		/// so two keys sharing an href make Add throw.
		/// </summary>
		public static Dictionary<string, List<string>> GetTypedDomainFromLayout(Dictionary<LabelHref, List<LabelHref>> globDimDoms, System.Data.DataTable dtTemp)
		{
			Dictionary<string, List<string>> dictionary = new Dictionary<string, List<string>>();
			foreach (LabelHref current in globDimDoms.Keys)
			{
				if (current.IsTyped && !current.IsNumeric)
				{
					for (int i = 0; i < dtTemp.Columns.Count; i++)
					{
						if (current.strLabel == dtTemp.Columns[i].Caption)
						{
							List<string> values = new List<string>();
							for (int j = 0; j < dtTemp.Rows.Count; j++)
							{
								if (!values.Contains(Convert.ToString(dtTemp.Rows[j][i])))
								{
									values.Add(Convert.ToString(dtTemp.Rows[j][i]));
								}
							}
							// A table with no rows adds no entry for that dimension.
							if (values.Count > 0)
							{
								dictionary.Add(current.strHref, values);
							}
							break;
						}
					}
				}
			}
			return dictionary;
		}

		public static bool SaveTypedDimensionDomainInLayout(Worksheet currWs, LayoutDetails lyt, System.Data.DataTable dtTemp, Dictionary<LabelHref, List<LabelHref>> globDimDoms, List<string> lstTypedDimHref, bool IsShowErr, bool IsDataToRetain, List<string> lstOfCurrency = null)
		{
			try
			{
				// The existing cell data is captured before the domains are rewritten, so that
				// SetDataInLayout can put it back afterwards.
				List<TypedDimLayoutData> layoutData = null;
				if (IsDataToRetain)
				{
					layoutData = TypedMembers.GetDataFromLayout(currWs, lyt);
				}
				string typedDimensionPositionInLayout = TypedMembers.GetTypedDimensionPositionInLayout(currWs, lyt);
				// If the position is neither Left nor Top, no domains are written.
				if (typedDimensionPositionInLayout == PlaceholderType.Left)
				{
					TypedMembers.WriteLeftTypedDimensionDomainInLayout(currWs, ref lyt, dtTemp, globDimDoms, lstTypedDimHref, lstOfCurrency);
				}
				else if (typedDimensionPositionInLayout == PlaceholderType.Top)
				{
					TypedMembers.WriteTopTypedDimensionDomainInLayout(currWs, ref lyt, dtTemp, globDimDoms, lstTypedDimHref);
				}
				if (IsDataToRetain)
				{
					TypedMembers.SetDataInLayout(layoutData, currWs, lyt, typedDimensionPositionInLayout);
				}
			}
			catch (Exception ex)
			{
				// When IsShowErr is set, the error is shown and the method still returns true.
				// Otherwise the exception is rethrown, so true means only that no exception
				// escaped.
				ApplicationLog.WriteLog(ex);
				if (IsShowErr)
				{
					ApplicationLog.WriteLog(ex);
					MsgBox.Show(MessageResource.GEN_02, ex);
				}
				else
				{
					throw;
				}
			}
			return true;
		}

		/// <summary>
		/// A vertical placeholder edits the left domain cell in the given row. Any other
		/// placeholder edits the top domain cell in the given column. Each cell holds domains
		/// joined by S_DimCom, and the entry at the placeholder's position is replaced by dimdom.
		/// Example: "a", "b", "c" at position 1 becomes "a", dimdom, "c".
		/// </summary>
		internal static void SetDomainStringForPlaceholder(Worksheet currWs, LayoutDetails lyt, Placeholder plc, string col, int row, string dimdom)
		{
			if (lyt.IsPlaceholderVertical(plc))
			{
				string domainString = Convert.ToString(currWs.Range[lyt.GetLeftDomainCol() + row, Type.Missing].Value2);
				List<string> list = new List<string>();
				int currentDomainPosition = lyt.GetCurrentDomainPosition(plc);
				if (!string.IsNullOrEmpty(domainString))
				{
					list = Regex.Split(domainString, DomainElement.S_DimCom).ToList();
					// A cell holding "0" splits to ["0"] and is written back unchanged, because
					// nothing is removed or inserted.
					if (domainString != "0")
					{
						list.RemoveAt(currentDomainPosition);
					}
				}
				if (domainString != "0")
				{
					list.Insert(currentDomainPosition, dimdom);
				}
				currWs.Range[lyt.GetLeftDomainCol() + row, Type.Missing].Value2 = string.Join(DomainElement.S_DimCom, list.ToArray());
			}
			else
			{
				string domainString2 = Convert.ToString(currWs.Range[col + lyt.GetTopDomainRow(), Type.Missing].Value2);
				List<string> list2 = new List<string>();
				int currentDomainPosition2 = lyt.GetCurrentDomainPosition(plc);
				if (!string.IsNullOrEmpty(domainString2))
				{
					list2 = Regex.Split(domainString2, DomainElement.S_DimCom).ToList();
					list2.RemoveAt(currentDomainPosition2);
				}
				// On an empty cell the list is empty, so only position 0 can be inserted without
				// Insert throwing.
				list2.Insert(currentDomainPosition2, dimdom);
				currWs.Range[col + lyt.GetTopDomainRow(), Type.Missing].Value2 = string.Join(DomainElement.S_DimCom, list2.ToArray());
			}
		}

		/// <summary>
		/// Only left-positioned layouts are renumbered. Rows are numbered from 1 in each #DOM#
		/// column, and in its copy column when that is a different column.
		/// </summary>
		public static void UpdateSerialNumbersInLayout(Worksheet currWs, LayoutDetails lyt)
		{
			string typedDimensionPositionInLayout = TypedMembers.GetTypedDimensionPositionInLayout(currWs, lyt);
			if (typedDimensionPositionInLayout == PlaceholderType.Left)
			{
				List<Placeholder> placeholderInRegion = lyt.GetPlaceholderInRegion("#DOM#", PlaceholderType.Left);
				using (List<Placeholder>.Enumerator enumerator = placeholderInRegion.GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						Placeholder current = enumerator.Current;
						string copyColumn = SheetCustomization.GetCopyColumn(current.StartCol, currWs.Name, lyt.LayoutName);
						string parentColumn = string.Empty;
						// The parent column is the placeholder's own column if it is flagged as a
						// parent. Otherwise it is the copy column, when that differs and is
						// flagged.
						if (SheetCustomization.IsParentColCheck(current.StartCol, currWs.Name, lyt.LayoutName))
						{
							parentColumn = current.StartCol;
						}
						else if (copyColumn != current.StartCol && SheetCustomization.IsParentColCheck(copyColumn, currWs.Name, lyt.LayoutName))
						{
							parentColumn = copyColumn;
						}
						List<string> childValues = new List<string>();
						LayoutDetails childLayout = null;
						string childColumn = string.Empty;
						if (!string.IsNullOrEmpty(parentColumn))
						{
							string layoutAndChildColumn = SheetCustomization.GetLayoutAndChildColumn(parentColumn, lyt.LayoutName, currWs.Name);
							if (!string.IsNullOrEmpty(layoutAndChildColumn))
							{
								// The lookup result has the form "layout|column"; the named layout
								// in this sheet gives the row range of the child values.
								string layoutName = layoutAndChildColumn.Split('|')[0];
								childColumn = layoutAndChildColumn.Split('|')[1];
								SheetEditorBL sheetEditor = new SheetEditorBL();
								SheetDetails sheetDetails = sheetEditor.GetSheetDetails(currWs.Name, true, true);
								childLayout = sheetDetails.Layouts.Find((LayoutDetails l) => l.LayoutName == layoutName);
								childValues = CommonData.GetListValues(currWs.Range[childColumn + childLayout.TablePlaceholder.StartRow, childColumn + childLayout.TablePlaceholder.EndRow], false);
							}
						}
						// Matches are tested against this unchanged snapshot, so a child value
						// that was already replaced cannot match a later row's old value.
						List<string> oldChildValues = new List<string>(childValues);
						int num = 0;
						for (int i = lyt.TablePlaceholder.StartRow; i <= lyt.TablePlaceholder.EndRow; i++)
						{
							num++;
							// Example: the third row gets "0003". If that cell held "0007" before,
							// every child value equal to "0007" becomes "0003".
							string serialNumber = num.ToString("0000");
							if (childValues.Count > 0)
							{
								string cellValue = Convert.ToString(currWs.Range[current.StartCol + i, Type.Missing].Value2);
								for (int j = 0; j < childValues.Count; j++)
								{
									if (oldChildValues[j] == cellValue)
									{
										childValues[j] = serialNumber;
									}
								}
							}
							// Text format keeps the leading zeros, which a numeric cell would
							// lose.
							currWs.Range[current.StartCol + i, Type.Missing].NumberFormat = "@";
							currWs.Range[current.StartCol + i, Type.Missing].Value2 = serialNumber;
							if (copyColumn != current.StartCol)
							{
								currWs.Range[copyColumn + i, Type.Missing].NumberFormat = "@";
								currWs.Range[copyColumn + i, Type.Missing].Value2 = serialNumber;
							}
						}
						if (childValues.Count > 0)
						{
							// Child values are written back in row order; each index is offset by
							// the child table's start row.
							for (int k = childLayout.TablePlaceholder.StartRow; k <= childLayout.TablePlaceholder.EndRow; k++)
							{
								currWs.Range[childColumn + k, Type.Missing].NumberFormat = "@";
								currWs.Range[childColumn + k, Type.Missing].Value2 = childValues[k - childLayout.TablePlaceholder.StartRow];
							}
						}
					}
				}
			}
		}
	}
}
