/*
 * Merges repeated header labels inside an Excel table placeholder and hides the layout's
 * surrounding metadata. MergeRowForPlaceHolder joins a header cell with an identical cell directly
 * above it. MergeColumnForPlaceHolder joins runs of identical cells along the placeholder's start
 * row and records each span, so blank cells under a merged span get the same width. Both walk
 * column letters from the layout table's StartCol to EndCol through Asc and Chr, and compare text
 * after stripping leading spaces.
 */
using System;
using System.Collections.Generic;
using iFile.iFileCustom.Utility;
using Microsoft.Office.Interop.Excel;

namespace iFile.iFileCore.Classes
{
	internal partial class GenerateFormat
	{
		/// <summary>
		/// Vertical pass: for each column, the start-row cell is merged with the cell one row up
		/// when their trimmed texts match. Empty start-row cells are skipped.
		/// </summary>
		private void MergeRowForPlaceHolder(Placeholder plc, LayoutDetails lyt, Worksheet ws)
		{
			try
			{
				int num = ExtensionMethods.Asc(lyt.TablePlaceholder.StartCol);
				while (num <= ExtensionMethods.Asc(lyt.TablePlaceholder.EndCol))
				{
					int num2 = plc.StartRow;
					Range range3 = ws.get_Range(ExtensionMethods.Chr(num) + num2, Type.Missing);
					string text = Convert.ToString(range3.Value2);
					if (!string.IsNullOrEmpty(text))
					{
						if (text.StartsWith(" "))
						{
							text = text.TrimStart();
						}
						int num3 = num2 - 1;
						Range range4 = ws.get_Range(ExtensionMethods.Chr(num) + num3, Type.Missing);
						string text2 = Convert.ToString(range4.Value2);
						if (!string.IsNullOrEmpty(text2) && text2 != null && text2.StartsWith(" "))
						{
							text2 = text2.TrimStart();
						}
						if (text == text2 && range3.Columns.Count == range4.Columns.Count)
						{
							// Merging two cells that both hold text raises Excel's data-loss
							// prompt, so alerts are off only around the merge.
							CommonData._WORKBOOK.Application.DisplayAlerts = false;
							string cell = ExtensionMethods.Chr(num) + num3;
							string cell2 = ExtensionMethods.Chr(num) + num2;
							ws.get_Range(cell, cell2).Merge(false);
							ws.get_Range(ExtensionMethods.Chr(num) + num3, ExtensionMethods.Chr(num) + num2).Merge(false);
							CommonData._WORKBOOK.Application.DisplayAlerts = true;
						}
					}
					num++;
				}
			}
			catch (Exception ex)
			{
				ApplicationLog.WriteLog(ex);
				throw ex;
			}
		}

		/// <summary>
		/// Horizontal pass on plc.StartRow. The dictionary key is the column code followed by the
		/// row number, and its value is how many extra columns the span at that cell covers.
		/// </summary>
		private void MergeColumnForPlaceHolder(Placeholder plc, LayoutDetails lyt, Worksheet ws)
		{
			Dictionary<string, int> dictionary = new Dictionary<string, int>();
			int startRow = plc.StartRow;
			int num = ExtensionMethods.Asc(lyt.TablePlaceholder.StartCol);
			while (num <= ExtensionMethods.Asc(lyt.TablePlaceholder.EndCol))
			{
				int num2 = 0;
				string text = Convert.ToString((ws.get_Range(ExtensionMethods.Chr(num) + startRow, Type.Missing) as Range).Value2);
				if (!string.IsNullOrEmpty(text))
				{
					if (text.StartsWith(" "))
					{
						text = text.TrimStart();
					}
					int num3 = num + 1;
					while (num3 <= ExtensionMethods.Asc(lyt.TablePlaceholder.EndCol))
					{
						string text2 = Convert.ToString((ws.get_Range(ExtensionMethods.Chr(num3) + startRow, Type.Missing) as Range).Value2);
						if (text2 != null)
						{
							string text3 = text2.ToString();
							if (!string.IsNullOrEmpty(text3) && text3 != null && text3.StartsWith(" "))
							{
								text3 = text3.TrimStart();
							}
							int num4 = 0;
							string text4 = string.Empty;
							string text5 = string.Empty;
							// Below the layout's first row, a run continues only if the rows above
							// agree. The loop scans column num3 upward for the nearest cell equal
							// to text3, and column num at that row becomes text5. Example:
							// B4=C4="Q1", C3="Q1", B3="Q2" gives text4 "Q1" and text5 "Q2", so the
							// run stops. If no match is found, text4 keeps the last non-empty
							// value read and text5 stays empty, which also stops the run.
							if (startRow > lyt.StartRow)
							{
								for (int i = startRow; i >= lyt.StartRow; i--)
								{
									object value = (ws.get_Range(ExtensionMethods.Chr(num3) + (i - 1), Type.Missing) as Range).Value2;
									if (value != null)
									{
										string text6 = Convert.ToString(value);
										if (!string.IsNullOrEmpty(text6))
										{
											text4 = text6.ToString();
											if (!string.IsNullOrEmpty(text4) && text4 != null && text4.StartsWith(" "))
											{
												text4 = text4.TrimStart();
											}
											if (text3 == text4)
											{
												num4 = i;
												break;
											}
										}
									}
								}
								if (num4 > 0)
								{
									object value2 = (ws.get_Range(ExtensionMethods.Chr(num) + (num4 - 1), Type.Missing) as Range).Value2;
									if (value2 != null)
									{
										text5 = Convert.ToString(value2);
										if (!string.IsNullOrEmpty(text5) && text5 != null && text5.StartsWith(" "))
										{
											text5 = text5.TrimStart();
										}
									}
								}
							}
							// On the layout's first row both upper values stay empty, so only the
							// start-row texts decide.
							if (!(text == text3) || !(text5 == text4))
							{
								break;
							}
							num2++;
						}
						num3++;
					}
					if (num2 > 0)
					{
						CommonData._WORKBOOK.Application.DisplayAlerts = false;
						string cell = ExtensionMethods.Chr(num) + startRow;
						// num2 counts matching neighbours, so three equal cells give a span from
						// num to num+2.
						string cell2 = ExtensionMethods.Chr(num + num2) + startRow;
						ws.get_Range(cell, cell2).Merge(true);
						CommonData._WORKBOOK.Application.DisplayAlerts = true;
						dictionary.Add(num.ToString() + startRow, num2);
						// Together with num++ below, this moves the scan just past the merged
						// span.
						num += num2;
					}
				}
				else
				{
					// Blank cell: if the cell above starts a merged area in this column, that
					// width minus one is stored under the row-above key, and the lookup below
					// repeats the span here. For example, B3:D3 merged with B4 empty makes B4:D4.
					string key = num.ToString() + (startRow - 1).ToString();
					Range range5 = (ws.get_Range(ExtensionMethods.Chr(num) + (startRow - 1), Type.Missing) as Range).MergeArea;
					if (Convert.ToBoolean(range5.MergeCells) && range5.Column == (ws.get_Range(ExtensionMethods.Chr(num) + startRow, Type.Missing) as Range).Column)
					{
						dictionary.Add(key, range5.Columns.Count - 1);
					}
					foreach (KeyValuePair<string, int> keyValuePair in dictionary)
					{
						if (keyValuePair.Key == key)
						{
							num2 = keyValuePair.Value;
							CommonData._WORKBOOK.Application.DisplayAlerts = false;
							string cell = ExtensionMethods.Chr(num) + startRow;
							string cell2 = ExtensionMethods.Chr(num + num2) + startRow;
							ws.get_Range(cell, cell2).Merge(true);
							CommonData._WORKBOOK.Application.DisplayAlerts = true;
							dictionary.Add(num.ToString() + startRow, num2);
							num += num2;
							break;
						}
					}
				}
				num++;
			}
		}

		public void WhiteLayoutMetaInfo(Worksheet ws, LayoutDetails lyt)
		{
			// Palette index 2 is white in Excel's default palette. The four ranges are the columns
			// from the actual start through the reference column, the rows through the reference
			// row, the rows after EndRow, and the columns after EndCol.
			Range range = ws.get_Range(lyt.GetActualStartCol() + lyt.GetActualStartRow(), lyt.GetReferenceCol() + lyt.GetActualEndRow());
			range.Font.ColorIndex = 2;
			range.ShrinkToFit = false;
			range = ws.get_Range(lyt.GetActualStartCol() + lyt.GetActualStartRow(), lyt.GetActualEndCol() + lyt.GetReferenceRow());
			range.Font.ColorIndex = 2;
			range.ShrinkToFit = false;
			range = ws.get_Range(lyt.GetActualStartCol() + (lyt.EndRow + 1), lyt.GetActualEndCol() + lyt.GetActualEndRow());
			range.Font.ColorIndex = 2;
			range.ShrinkToFit = false;
			range = ws.get_Range(ExtensionMethods.Chr(ExtensionMethods.Asc(lyt.EndCol) + 1) + lyt.GetActualStartRow(), lyt.GetActualEndCol() + lyt.GetActualEndRow());
			range.Font.ColorIndex = 2;
			range.ShrinkToFit = false;
		}
	}
}
