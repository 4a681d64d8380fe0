/*
 * Shows, in a read-only grid, the instance elements passed to the constructor: one row per
 * element, plus one extra row for each further explicit dimension member. The user can export that
 * grid to an Excel workbook. Filling looks up each element's taxonomy detail, context, unit and
 * footnote, then turns every column except dimension and member into VMergedCell cells spanning
 * that element's rows. Resting the pointer on a cell for 500 ms shows its text block or footnote
 * in a PreviewRTF window. The export reads the same grid cell by cell through Excel interop,
 * rebuilding the merged spans.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using TaxonomyLoader;
using Excel = Microsoft.Office.Interop.Excel;
using System.Runtime.InteropServices;
using iFile.iFileCustom.Utility;
using iFile.iFileCustom.Classes;
using iFile.iFileCustom.UI.Forms;
using iFile.iFileCore.Utility;
using iFile.iFileCore.Classes;
using System.Drawing;
using System.Reflection;
using WinFormsApp = System.Windows.Forms.Application;
using iFile.Properties;
using ExtensionMethods = iFile.iFileCore.Classes.ExtensionMethods;
using InstanceData = TaxonomyLoader.InstanceData;
namespace iFile.iFileCore.UI.Forms
{
	/// <summary>
	/// Windows Form for Showing Unmatched Element
	/// </summary>
	public class UnMatchedElement : BaseForm
	{
		#region Private or Public Variable
		/// <summary>
		/// Need To Ask On Closing
		/// </summary>
		public bool AskOnClose = true;
		/// <summary>
		/// Instance of Global Taxonomy
		/// </summary>
		private TaxonomyManaging txm = new TaxonomyManaging();

		/// <summary>
		/// Delays the preview by 500 ms. CellMouseMove restarts it and puts the hovered cell in its
		/// Tag; the Tick handler reads that Tag.
		/// </summary>
		private Timer toolTipTimer = new Timer();

		/// <summary>
		/// this variable evaluate a grid row selection. by assign the last selected row to this variable can able to identify current selected row is a new row or same row
		/// </summary>
		private int prvRowIndex = -1;

		/// <summary>
		/// this variable evaluate a grid column selection. by assign the last selected column to this variable can able to identify current selected column is a new column or same column
		/// </summary>
		private int prvColIndex = -1;

		/// <summary>
		/// Signature used to call ExportToExcel with the chosen file name.
		/// </summary>
		delegate void delExportToExcel(string fileName);

		#endregion

		#region Designer Variable

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Panel pnlFrmContainer;
		private System.Windows.Forms.Label lblHeader;
		/// <summary>
		/// Each row's Tag holds the XsdElement found for its element, or null when the taxonomy has
		/// no match. Value and footnote cells keep their full text in Tag.
		/// </summary>
		private System.Windows.Forms.DataGridView dgUnMatchedInsEles;
		private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
		private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
		private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
		private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
		private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn5;
		private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn6;
		private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn7;
		private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn8;
		private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn9;
		private System.Windows.Forms.Button btnExport;
		/// <summary>
		/// Covered by the grid normally; brought to the front only while an export runs.
		/// </summary>
		private System.Windows.Forms.PictureBox imgLoading;
		private System.Windows.Forms.DataGridViewTextBoxColumn clmNo;
		private System.Windows.Forms.DataGridViewTextBoxColumn clmElementName;
		private System.Windows.Forms.DataGridViewTextBoxColumn clmValue;
		private System.Windows.Forms.DataGridViewTextBoxColumn clmUnit;
		private System.Windows.Forms.DataGridViewTextBoxColumn clmStartDate;
		private System.Windows.Forms.DataGridViewTextBoxColumn clmEndDate;
		private System.Windows.Forms.DataGridViewTextBoxColumn clmDimension;
		private System.Windows.Forms.DataGridViewTextBoxColumn clmMember;
		private System.Windows.Forms.DataGridViewTextBoxColumn clmFootNote;

		#endregion

		#region Constructor
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="insEls">Collection Instance Elements</param>
		/// <param name="insData">Instance data</param>
		public UnMatchedElement(List<InstanceElement> insEls, InstanceData insData)
		{
			// The designer must run before filling, because fillUnMatchedEles writes to the
			// columns it creates.
			InitializeComponent();

			this.IntializeValuesCommon();

			this.LostFocus += UnMatchedElement_LostFocus;

			toolTipTimer.Interval = 500;
			toolTipTimer.Tick += toolTipTimer_Tick;

			try
			{
				// Any exception while filling is swallowed, so the form still opens and shows
				// whatever rows were added before the failure.
				fillUnMatchedEles(insEls, insData);
			}
			catch
			{

			}

			this.SizeChanged += UnMatchedElement_SizeChanged;
		}

		#endregion

		#region Private Method

		/// <summary>
		/// Minimizing hides the preview window, which would otherwise stay on screen without its
		/// form.
		/// </summary>
		private void UnMatchedElement_SizeChanged(object sender, EventArgs e)
		{
			if (this.WindowState == FormWindowState.Minimized)
			{
				this.HideToolTip();
			}
		}

		private void UnMatchedElement_LostFocus(object sender, EventArgs e)
		{
			this.HideToolTip();
		}

		private void toolTipTimer_Tick(object sender, EventArgs e)
		{
			// The Tag holds the cell recorded by the last CellMouseMove; when no cell was
			// recorded, the timer keeps ticking until one is.
			DataGridViewCellEventArgs dgViewCell = toolTipTimer.Tag as DataGridViewCellEventArgs;

			if (dgViewCell != null)
			{
				Point curPoint = System.Windows.Forms.Cursor.Position;
				// A header row has index -1 and has no Tag text to preview.
				if (dgViewCell.RowIndex != -1)
				{
					ShowToolTip(dgViewCell, curPoint);
				}

				// Stopping here makes each hover show the preview once, not every 500 ms.
				toolTipTimer.Stop();
			}
		}

		private void btnExport_Click(object sender, EventArgs e)
		{
			SaveFileDialog svDg = new SaveFileDialog();

			svDg.Filter = "Excel Files(*.xls)|*.xls";
			svDg.FileName = Constant.UnMatchedElement.UnMatchedFileName;
			if (svDg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				// An existing file is removed first, so SaveAs in ExportToExcel writes a fresh
				// workbook.
				if (File.Exists(svDg.FileName))
				{
					try
					{
						File.Delete(svDg.FileName);
					}
					catch
					{
						// If the delete fails, the click is replayed, which opens the dialog again
						// so another name can be picked. Returning stops this call from also
						// exporting.
						btnExport.PerformClick();
						return;
					}
				}

				// The loading image is brought forward and painted right away, before the export
				// keeps the UI thread busy.
				imgLoading.BringToFront();
				this.Update();
				delExportToExcel exToExcel = this.ExportToExcel;
				// The export runs on the UI thread, which owns the grid it reads, so the form cannot
				// be closed or changed while Excel works.
				exToExcel.Invoke(svDg.FileName);
				ExportToExcelCallBack(null);
			}
		}

		private void ExportToExcelCallBack(IAsyncResult iAsynRes)
		{
			// Runs once the export is done; the completion UI is shown on the form's thread, where
			// the export ran.
			this.Invoke(new System.Action(ShowExportCompleted));
		}

		/// <summary>
		/// This method used to fill UnMatched Elements in DataGridView
		/// </summary>
		/// <param name="insEls">Collection Instance Elements</param>
		/// <param name="insData">Instance data</param>
		public void fillUnMatchedEles(List<InstanceElement> insEls, InstanceData insData)
		{
			// Clears earlier rows so the grid holds only the list passed in.
			dgUnMatchedInsEles.Rows.Clear();

			// Footnote numbers run 1, 2, 3 across the whole grid in row order; they are not the
			// footnote ids.
			int footNoteCount = 1;
			int rowNo = 1;
			foreach (InstanceElement ie in insEls)
			{
				dgUnMatchedInsEles.Rows.Add();
				// The row just added is always the last one.
				DataGridViewRow dgRow = dgUnMatchedInsEles.Rows[dgUnMatchedInsEles.Rows.Count - 1];
				XsdElement eleDetail = txm.GetElementDetailByHref(ie.ElementHref);
				dgRow.Tag = eleDetail;

				string cntxRef = ie.contextRef;

				// The context is looked up by the element's contextRef; its Id gives the name
				// suffix and its period gives the date columns.
				InstanceContext ctx = insData.insCtxs.Find(p => p.Id == cntxRef);

				dgRow.Cells[clmNo.Name].Value = rowNo;
				rowNo = rowNo + 1;
				// For example, element "Revenue" with context "fromtoCurrent" is shown as
				// "RevenueCurrent".
				dgRow.Cells[clmElementName.Name].Value = GetElementName(ie.Element, ctx.Id);
				dgRow.Cells[clmElementName.Name].Style.Alignment = DataGridViewContentAlignment.MiddleLeft;
				dgRow.Cells[clmValue.Name].Style.Alignment = DataGridViewContentAlignment.MiddleLeft;
				dgRow.Cells[clmDimension.Name].Style.Alignment = DataGridViewContentAlignment.MiddleLeft;
				dgRow.Cells[clmMember.Name].Style.Alignment = DataGridViewContentAlignment.MiddleLeft;
				if (eleDetail != null)
				{
					// A text block type shows a placeholder in the grid and keeps the real text in
					// the cell Tag, where ShowToolTip and ExportToExcel find it.
					if (XbrlType.IsTextBlockType(eleDetail.Type))
					{
						dgRow.Cells[clmValue.Name].Value = "[Text Block]";
						dgRow.Cells[clmValue.Name].Tag = ie.value;
					}
					else if (XbrlType.IsNumericType(eleDetail.Type))
					{
						dgRow.Cells[clmValue.Name].Value = ie.value;
					}
					else
					{
						dgRow.Cells[clmValue.Name].Value = ie.value;
					}
				}
				else
				{
					// With no taxonomy detail, a value starting with an XML declaration is treated
					// as a text block.
					if (ie.value.StartsWith("<?xml version="))
					{
						dgRow.Cells[clmValue.Name].Value = "[Text Block]";
						dgRow.Cells[clmValue.Name].Tag = ie.value;
					}
					else
					{
						dgRow.Cells[clmValue.Name].Value = ie.value;
					}
					dgRow.Cells[clmElementName.Name].ErrorText = "Element is not found in taxonomy.";
				}

				// Only elements with a unitRef get a unit; the unit's Measure is shown as found in
				// the instance data.
				if (!string.IsNullOrEmpty(ie.unitRef))
				{
					InstanceUnit unit = insData.insUns.Find(p => p.Id == ie.unitRef);
					dgRow.Cells[clmUnit.Name].Value = unit.Measure;
				}

				// A duration context fills both date columns; an instant context puts its single
				// date in End Date and leaves Start Date empty.
				if (ctx.IsInstant == false)
				{
					dgRow.Cells[clmStartDate.Name].Value = ctx.PeriodStartDate.ToShortDateString();
					dgRow.Cells[clmEndDate.Name].Value = ctx.PeriodEndDate.ToShortDateString();
				}
				else
				{
					dgRow.Cells[clmEndDate.Name].Value = ctx.InstanceDate.ToShortDateString();
				}

				if (!(string.IsNullOrEmpty(ie.footnoteId)))
				{
					// The grid shows the running number, while the footnote text goes into Tag for
					// the hover preview.
					InstanceFootNote footNote = insData.insFns.Find(p => p.Id == ie.footnoteId);
					dgRow.Cells[clmFootNote.Name].Value = footNoteCount;
					footNoteCount = footNoteCount + 1;
					dgRow.Cells[clmFootNote.Name].Tag = footNote.FootnoteText;
				}

				// startIndex and endIndex bracket the rows used by this element so they can be
				// merged below.
				int startIndex = dgRow.Index;
				if (ctx.explicitMembers != null && ctx.explicitMembers.Count > 0)
				{
					foreach (ExplicitMember explMembers in ctx.explicitMembers)
					{
						// The first member goes on the element's own row; each later member gets a
						// new, otherwise empty row.
						if (ctx.explicitMembers.IndexOf(explMembers) != 0)
						{
							dgUnMatchedInsEles.Rows.Add();
							dgRow = dgUnMatchedInsEles.Rows[dgUnMatchedInsEles.Rows.Count - 1];
						}

						// An empty DimensionHref means the dimension was not resolved, so the cell
						// is flagged with the same error text used for unknown elements.
						if (string.IsNullOrEmpty(explMembers.DimensionHref))
						{
							dgRow.Cells[clmDimension.Name].ErrorText = "Element is not found in taxonomy.";
						}

						dgRow.Cells[clmDimension.Name].Value = explMembers.Dimension;

						// Without an explicit Domain, the typed domain value is shown instead.
						if (!string.IsNullOrEmpty(explMembers.Domain))
						{
							if (string.IsNullOrEmpty(explMembers.DomainHref))
							{
								dgRow.Cells[clmMember.Name].ErrorText = "Element is not found in taxonomy.";
							}

							dgRow.Cells[clmMember.Name].Value = explMembers.Domain;
						}
						else
						{
							dgRow.Cells[clmMember.Name].Value = explMembers.TypedDomian;
						}

					}
				}

				int endIndex = dgRow.Index;
				// Merging happens only with two or more members. For example, 3 members at
				// startIndex 5 give rows 5 to 7, and every other column becomes a VMergedCell with
				// TopRow 5 and BottomRow 7.
				if (ctx.explicitMembers != null && ctx.explicitMembers.Count > 1)
				{
					int mergedCount = ctx.explicitMembers.Count;
					if (endIndex - startIndex > 0)
					{
						for (int columnIndex = 0; columnIndex < dgUnMatchedInsEles.Columns.Count; columnIndex++)
						{
							// Dimension and member columns stay ordinary cells because each row
							// there holds its own member.
							if (dgUnMatchedInsEles.Columns[columnIndex].Name == clmDimension.Name || dgUnMatchedInsEles.Columns[columnIndex].Name == clmMember.Name)
							{
								continue;
							}

							int k = startIndex;

							for (int rowIndex = k; rowIndex < k + mergedCount; rowIndex++)
							{
								string cellValue = string.Empty;
								object cellTag = null;
								if (dgUnMatchedInsEles.Rows[rowIndex].Cells[columnIndex].Value != null)
								{
									cellValue = dgUnMatchedInsEles.Rows[rowIndex].Cells[columnIndex].Value.ToString();
									cellTag = dgUnMatchedInsEles.Rows[rowIndex].Cells[columnIndex].Tag;
								}
								// A cell's type cannot change in place, so the cell is removed and
								// a VMergedCell is inserted at the same index. Its value and tag
								// are carried over, which leaves the later rows of a span empty.
								dgUnMatchedInsEles.Rows[rowIndex].Cells.RemoveAt(columnIndex);
								dgUnMatchedInsEles.Rows[rowIndex].Cells.Insert(columnIndex, new VMergedCell());

								VMergedCell targetCell = (VMergedCell)dgUnMatchedInsEles.Rows[rowIndex].Cells[columnIndex];
								targetCell.TopRow = k;
								targetCell.BottomRow = k + mergedCount - 1;
								targetCell.Value = cellValue;
								targetCell.Tag = cellTag;
							}
						}
					}

				}

			}

			// Wrapping plus AutoResizeRows lets long names and values grow row height instead of
			// being cut off.
			dgUnMatchedInsEles.DefaultCellStyle.WrapMode = DataGridViewTriState.True;
			dgUnMatchedInsEles.AutoResizeRows();
			int actualColWidth = 0;
			for (int columnIndex = 0; columnIndex < dgUnMatchedInsEles.Columns.Count; columnIndex++)
			{
				actualColWidth = actualColWidth + dgUnMatchedInsEles.Columns[columnIndex].Width;
			}

			// A filler column is added after the data columns to take up any spare grid width. At
			// the designer sizes the nine columns total 1256 pixels, more than the 763-pixel grid,
			// so the filler starts hidden.
			dgUnMatchedInsEles.Columns.Add("clmExtra", "");
			dgUnMatchedInsEles.Columns["clmExtra"].Width = Math.Max(dgUnMatchedInsEles.Width - actualColWidth, dgUnMatchedInsEles.Columns["clmExtra"].MinimumWidth);
			if (actualColWidth > dgUnMatchedInsEles.Width)
			{
				dgUnMatchedInsEles.Columns["clmExtra"].Visible = false;
			}

			// Width handlers are attached only after the filler exists, because both look up
			// "clmExtra" by name.
			dgUnMatchedInsEles.ColumnWidthChanged += dgUnMatchedInsEles_ColumnWidthChanged;
			dgUnMatchedInsEles.Resize += dgUnMatchedInsEles_Resize;
		}

		private void dgUnMatchedInsEles_Resize(object sender, EventArgs e)
		{
			int columnWidth = 0;
			// The last column is the filler, so only the columns before it are summed. For
			// example, columns totalling 700 in an 800-pixel grid give a 100-pixel filler.
			for (int i = 0; i < dgUnMatchedInsEles.Columns.Count - 1; i++)
			{
				columnWidth += dgUnMatchedInsEles.Columns[i].Width;
			}

			if (columnWidth >= dgUnMatchedInsEles.Width)
			{
				dgUnMatchedInsEles.Columns["clmExtra"].Visible = false;
			}
			else
			{
				dgUnMatchedInsEles.Columns["clmExtra"].Width = dgUnMatchedInsEles.Width -
																				   columnWidth;
				dgUnMatchedInsEles.Columns["clmExtra"].Visible = true;
			}
		}
		private void dgUnMatchedInsEles_ColumnWidthChanged(object sender, DataGridViewColumnEventArgs e)
		{
			int columnWidth = 0;
			// Same rule as the Resize handler, rerun when the user drags a column edge.
			for (int i = 0; i < dgUnMatchedInsEles.Columns.Count - 1; i++)
			{
				columnWidth += dgUnMatchedInsEles.Columns[i].Width;
			}

			if (columnWidth >= dgUnMatchedInsEles.Width)
			{
				dgUnMatchedInsEles.Columns["clmExtra"].Visible = false;
			}
			else
			{
				dgUnMatchedInsEles.Columns["clmExtra"].Width = dgUnMatchedInsEles.Width -
																				   columnWidth;
				dgUnMatchedInsEles.Columns["clmExtra"].Visible = true;
			}
		}
		/// <summary>
		/// Null inputs become empty strings. The markers "fromto" and "asof" are removed from the
		/// context id, and what remains is appended to the element name.
		/// </summary>
		public string GetElementName(string elementName, string contextId)
		{
			if (elementName == null)
			{
				elementName = string.Empty;
			}

			if (contextId == null)
			{
				contextId = string.Empty;
			}

			contextId = contextId.Replace("fromto", "");
			contextId = contextId.Replace("asof", "");
			contextId = elementName + contextId;
			return contextId;
		}

		private void ExportToExcel(string fileName)
		{
			// The export starts its own Excel instance; the workbook, sheet and application are
			// released at the end of the method.
			Excel.Application excelApp = new Excel.Application();
			Excel.Workbook excelWorkBook = excelApp.Workbooks.Add(Type.Missing);
			Excel.Worksheet excelWorkSheet = (Excel.Worksheet)excelWorkBook.Worksheets[1];
			// Columns.Count - 1 leaves out the filler column. Headers go on sheet row 2, and grid
			// row j goes on sheet row j + 3.
			for (int i = 0; i < dgUnMatchedInsEles.Columns.Count - 1; i++)
			{
				// The cell address is built from Chr(i + 1) and a row number, so grid column i
				// maps to one sheet column.
				Excel.Range hdrRng = excelWorkSheet.Range[ExtensionMethods.Chr(i + 1) + "2", System.Type.Missing];
				hdrRng.Value2 = dgUnMatchedInsEles.Columns[i].HeaderText;
				hdrRng.Font.Bold = true;
				hdrRng.Interior.ColorIndex = 20;
				hdrRng.Borders.LineStyle = Excel.XlLineStyle.xlDot;
				if (dgUnMatchedInsEles.Columns[i].Name == clmElementName.Name)
				{
					hdrRng.ColumnWidth = 30;
				}
				else if (dgUnMatchedInsEles.Columns[i].Name == clmValue.Name)
				{
					hdrRng.ColumnWidth = 15;
				}
				else if (dgUnMatchedInsEles.Columns[i].Name == clmUnit.Name)
				{
					hdrRng.ColumnWidth = 15;
				}
				else if (dgUnMatchedInsEles.Columns[i].Name == clmStartDate.Name)
				{
					hdrRng.ColumnWidth = 15;
				}
				else if (dgUnMatchedInsEles.Columns[i].Name == clmEndDate.Name)
				{
					hdrRng.ColumnWidth = 15;
				}
				else if (dgUnMatchedInsEles.Columns[i].Name == clmDimension.Name)
				{
					hdrRng.ColumnWidth = 25;
				}
				else if (dgUnMatchedInsEles.Columns[i].Name == clmMember.Name)
				{
					hdrRng.ColumnWidth = 25;
				}
				else if (dgUnMatchedInsEles.Columns[i].Name == clmFootNote.Name)
				{
					hdrRng.ColumnWidth = 10;
				}
				else if (dgUnMatchedInsEles.Columns[i].Name == clmNo.Name)
				{
					hdrRng.ColumnWidth = 6;
				}
				excelWorkSheet.Range[ExtensionMethods.Chr(i + 1) + "2", System.Type.Missing].EntireColumn.WrapText = true;
				// The "@" format makes Excel keep each cell as text, so values and dates are not
				// reinterpreted.
				excelWorkSheet.Range[ExtensionMethods.Chr(i + 1) + "2", System.Type.Missing].EntireColumn.NumberFormat = "@";
				// Element name and value columns are left-aligned; the rest are centered.
				if (dgUnMatchedInsEles.Columns[i].Name == clmValue.Name || dgUnMatchedInsEles.Columns[i].Name == clmElementName.Name)
				{
					excelWorkSheet.Range[ExtensionMethods.Chr(i + 1) + "2", System.Type.Missing].EntireColumn.VerticalAlignment = Excel.XlVAlign.xlVAlignCenter;
					excelWorkSheet.Range[ExtensionMethods.Chr(i + 1) + "2", System.Type.Missing].EntireColumn.HorizontalAlignment = Excel.XlHAlign.xlHAlignLeft;
				}
				else
				{
					excelWorkSheet.Range[ExtensionMethods.Chr(i + 1) + "2", System.Type.Missing].EntireColumn.VerticalAlignment = Excel.XlVAlign.xlVAlignCenter;
					excelWorkSheet.Range[ExtensionMethods.Chr(i + 1) + "2", System.Type.Missing].EntireColumn.HorizontalAlignment = Excel.XlHAlign.xlHAlignCenter;
				}
			}
			for (int i = 0; i < dgUnMatchedInsEles.Columns.Count - 1; i++)
			{
				for (int j = 0; j < dgUnMatchedInsEles.Rows.Count; j++)
				{
					if (dgUnMatchedInsEles.Columns[i].Name == clmFootNote.Name)
					{
						if (dgUnMatchedInsEles[i, j].Tag != null)
						{
							// Footnote text is not copied; a cell with a footnote gets this notice
							// instead of its number.
							excelWorkSheet.Range[ExtensionMethods.Chr(i + 1) + (j + 3).ToString(), System.Type.Missing].Value2 = "Foot note content cannot be reviewed. Please refer to the source document or the AGM financial statements.";
						}
					}
					if (dgUnMatchedInsEles.Columns[i].Name == clmValue.Name)
					{
						string strCellValue = Convert.ToString(dgUnMatchedInsEles[i, j].Value);
						if (strCellValue == "[Text Block]")
						{
							// Text block content is likewise replaced by a notice on the sheet.
							excelWorkSheet.Range[ExtensionMethods.Chr(i + 1) + (j + 3).ToString(), System.Type.Missing].Value2 = "Text block content cannot be reviewed. Please refer to the source document or the AGM financial statements.";
						}
					}
					// Every cell of a merged span repeats the same merge of sheet rows TopRow + 3
					// to BottomRow + 3, then writes the top grid row's value there. The value is
					// the top row's value whichever column the cell is in.
					if (dgUnMatchedInsEles[i, j].GetType() == typeof(VMergedCell))
					{
						VMergedCell mergedCell = dgUnMatchedInsEles[i, j] as VMergedCell;

						excelWorkSheet.Range[ExtensionMethods.Chr(i + 1) + (mergedCell.TopRow + 3).ToString(), ExtensionMethods.Chr(i + 1) + (mergedCell.BottomRow + 3).ToString()].Merge(Type.Missing);
						excelWorkSheet.Range[ExtensionMethods.Chr(i + 1) + (mergedCell.TopRow + 3).ToString(), System.Type.Missing].Value2 = dgUnMatchedInsEles[i, mergedCell.TopRow].Value;
					}
					else
					{
						// Ordinary cells are copied as is, except footnote cells and text block
						// placeholders, which got their notices above.
						if (dgUnMatchedInsEles.Columns[i].Name != clmFootNote.Name && !(dgUnMatchedInsEles.Columns[i].Name == clmValue.Name && Convert.ToString(dgUnMatchedInsEles[i, j].Value) == "[Text Block]"))
						{
							excelWorkSheet.Range[ExtensionMethods.Chr(i + 1) + (j + 3).ToString(), System.Type.Missing].Value2 = dgUnMatchedInsEles[i, j].Value;
						}
					}
				}
			}


			// The bordered range runs from row 2 to the last data row, Rows.Count + 2, across the
			// exported columns.
			Excel.Range range = excelWorkSheet.Range[ExtensionMethods.Chr(1) + "2", ExtensionMethods.Chr(dgUnMatchedInsEles.Columns.Count - 1) + (dgUnMatchedInsEles.Rows.Count + 2).ToString()];

			//Set outline borders  
			range.Borders[Excel.XlBordersIndex.xlEdgeBottom].LineStyle = Excel.XlLineStyle.xlDot;
			range.Borders[Excel.XlBordersIndex.xlEdgeTop].LineStyle = Excel.XlLineStyle.xlDot;
			range.Borders[Excel.XlBordersIndex.xlEdgeLeft].LineStyle = Excel.XlLineStyle.xlDot;
			range.Borders[Excel.XlBordersIndex.xlEdgeRight].LineStyle = Excel.XlLineStyle.xlDot;
			//Set inner borders  
			range.Borders[Excel.XlBordersIndex.xlInsideHorizontal].LineStyle = Excel.XlLineStyle.xlDot;
			range.Borders[Excel.XlBordersIndex.xlInsideVertical].LineStyle = Excel.XlLineStyle.xlDot;

			// Alerts are off so SaveAs raises no prompts.
			excelApp.DisplayAlerts = false;

			excelWorkBook.SaveAs(fileName, Excel.XlFileFormat.xlWorkbookNormal, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Excel.XlSaveAsAccessMode.xlExclusive, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);

			excelWorkBook.Close(true, Type.Missing, Type.Missing);
			excelApp.Quit();

			ReleaseObject(excelWorkSheet);
			ReleaseObject(excelWorkBook);
			ReleaseObject(excelApp);
		}

		/// <summary>
		/// Drops the COM reference and then forces a garbage collection.
		/// </summary>
		private void ReleaseObject(object obj)
		{
			try
			{
				Marshal.ReleaseComObject(obj);
				obj = null;
			}
			catch
			{
				obj = null;
			}
			finally
			{
				GC.Collect();
			}
		}


		/// <summary>
		/// Selecting a merged cell also selects every row in its span, so the whole element appears
		/// selected.
		/// </summary>
		private void dgUnMatchedInsEles_SelectionChanged(object sender, EventArgs e)
		{
			if (dgUnMatchedInsEles.CurrentCell is VMergedCell)
			{
				VMergedCell vCell = dgUnMatchedInsEles.CurrentCell as VMergedCell;

				for (int i = vCell.TopRow; i <= vCell.BottomRow; i++)
				{
					dgUnMatchedInsEles[vCell.ColumnIndex, i].Selected = true;
				}
			}
		}
		/// <summary>
		/// Hides only when the cell being left differs from the one CellMouseMove last recorded.
		/// Otherwise hiding is left to the next move into another cell, a minimize, or loss of
		/// focus.
		/// </summary>
		private void dgUnMatchedInsEles_CellMouseLeave(object sender, DataGridViewCellEventArgs e)
		{

			if (!(e.ColumnIndex == prvColIndex && e.RowIndex == prvRowIndex))
			{
				HideToolTip();
			}
		}

		private void dgUnMatchedInsEles_CellMouseEnter(object sender, DataGridViewCellEventArgs e)
		{

		}
		private void dgUnMatchedInsEles_CellMouseMove(object sender, DataGridViewCellMouseEventArgs e)
		{
			int rowIndex = e.RowIndex;
			int colIndex = e.ColumnIndex;
			// Headers and the row-header area never show a preview.
			if (e.ColumnIndex == -1 || e.RowIndex == -1)
			{
				HideToolTip();
			}
			else
			{
				// Moving within the same cell does not restart the timer; entering a new cell
				// hides the old preview and starts a fresh 500 ms wait.
				if (!(colIndex == prvColIndex && rowIndex == prvRowIndex))
				{
					HideToolTip();
					toolTipTimer.Stop();
					toolTipTimer.Start();
					toolTipTimer.Tag = new DataGridViewCellEventArgs(e.ColumnIndex, e.RowIndex);
				}
			}
			// Recorded on every move, so the next event can tell whether the pointer changed
			// cells.
			prvColIndex = colIndex;
			prvRowIndex = rowIndex;
		}

		private void ShowToolTip(DataGridViewCellEventArgs e, Point curPoint)
		{

			try
			{
				object result;
				string elename = string.Empty;
				// A merged cell's text and element name are read from the top row of its span,
				// where fillUnMatchedEles left them.
				if (dgUnMatchedInsEles[e.ColumnIndex, e.RowIndex].GetType() == typeof(VMergedCell))
				{
					VMergedCell mergedCell = dgUnMatchedInsEles[e.ColumnIndex, e.RowIndex] as VMergedCell;
					result = dgUnMatchedInsEles[e.ColumnIndex, mergedCell.TopRow].Tag;
					elename = Convert.ToString(dgUnMatchedInsEles[clmElementName.Index, mergedCell.TopRow].Value);
				}
				else
				{
					result = dgUnMatchedInsEles[e.ColumnIndex, e.RowIndex].Tag;
					elename = Convert.ToString(dgUnMatchedInsEles[clmElementName.Index, e.RowIndex].Value);
				}

				// Only cells with a Tag, meaning text blocks and footnotes, open a preview.
				if (result != null)
				{
					int rowIndex = e.RowIndex;
					if (dgUnMatchedInsEles[e.ColumnIndex, e.RowIndex].GetType() == typeof(VMergedCell))
					{
						VMergedCell mergedCell = dgUnMatchedInsEles[e.ColumnIndex, e.RowIndex] as VMergedCell;
						rowIndex = mergedCell.TopRow;
					}

					// The "[Text Block]" placeholder decides the heading. Any other tagged cell is
					// shown with the footnote heading.
					if (dgUnMatchedInsEles[e.ColumnIndex, rowIndex].Value.ToString() == "[Text Block]")
					{
						string text = result as string;

						string msg = "[Text Block]\n" + elename;
						PreviewRTF previewRTF = PreviewRTF.GetInstance(msg, text);
						previewRTF.Show(curPoint);
					}
					else
					{
						string text = result as string;

						string msg = Constant.UnMatchedElement.FootNoteText + "\n" + elename;
						PreviewRTF previewRTF = PreviewRTF.GetInstance(msg, text);
						previewRTF.Show(curPoint);
					}
				}
			}
			catch
			{

			}
		}

		private void HideToolTip()
		{
			// GetInstance() with no arguments is used to reach the preview window that ShowToolTip
			// opened.
			PreviewRTF.GetInstance().Hide();
		}

		#endregion

		private void UnMatchedElement_FormClosing(object sender, FormClosingEventArgs e)
		{
		}

		private void UnMatchedElement_Resize(object sender, EventArgs e)
		{
			if (this.WindowState == FormWindowState.Minimized)
			{
				this.HideToolTip();
			}
		}

		/// <summary>
		/// This method used for clean up
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose(bool disposing)
		{
			// CommonUtil.DetachEvents is called on the form before the designer components are
			// disposed.
			CommonUtil.DetachEvents(this);

			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			System.Windows.Forms.DataGridViewCellStyle headerCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle defaultCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle rowsCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
			this.pnlFrmContainer = new System.Windows.Forms.Panel();
			this.btnExport = new System.Windows.Forms.Button();
			this.lblHeader = new System.Windows.Forms.Label();
			this.dgUnMatchedInsEles = new System.Windows.Forms.DataGridView();
			this.clmNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.clmElementName = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.clmValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.clmUnit = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.clmStartDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.clmEndDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.clmDimension = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.clmMember = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.clmFootNote = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.imgLoading = new System.Windows.Forms.PictureBox();
			this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dataGridViewTextBoxColumn4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dataGridViewTextBoxColumn5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dataGridViewTextBoxColumn6 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dataGridViewTextBoxColumn7 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dataGridViewTextBoxColumn8 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dataGridViewTextBoxColumn9 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.pnlFrmContainer.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dgUnMatchedInsEles)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.imgLoading)).BeginInit();
			this.SuspendLayout();
			// 
			// pnlFrmContainer
			// 
			this.pnlFrmContainer.BackColor = System.Drawing.Color.Transparent;
			this.pnlFrmContainer.Controls.Add(this.btnExport);
			this.pnlFrmContainer.Controls.Add(this.lblHeader);
			this.pnlFrmContainer.Controls.Add(this.dgUnMatchedInsEles);
			this.pnlFrmContainer.Controls.Add(this.imgLoading);
			this.pnlFrmContainer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlFrmContainer.Location = new System.Drawing.Point(0, 0);
			this.pnlFrmContainer.Name = "pnlFrmContainer";
			this.pnlFrmContainer.Size = new System.Drawing.Size(787, 433);
			this.pnlFrmContainer.TabIndex = 0;
			// 
			// btnExport
			// 
			this.btnExport.Anchor = System.Windows.Forms.AnchorStyles.Top;
			this.btnExport.Location = new System.Drawing.Point(341, 33);
			this.btnExport.Name = "btnExport";
			this.btnExport.Size = new System.Drawing.Size(105, 23);
			this.btnExport.TabIndex = 2;
			this.btnExport.Text = "Export to Excel";
			this.btnExport.UseVisualStyleBackColor = true;
			this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
			// 
			// lblHeader
			// 
			this.lblHeader.Anchor = System.Windows.Forms.AnchorStyles.Top;
			this.lblHeader.AutoSize = true;
			this.lblHeader.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblHeader.Location = new System.Drawing.Point(195, 9);
			this.lblHeader.Name = "lblHeader";
			this.lblHeader.Size = new System.Drawing.Size(394, 16);
			this.lblHeader.TabIndex = 0;
			this.lblHeader.Text = "Below Elements Are Not Matched With Current Template";
			// 
			// dgUnMatchedInsEles
			// 
			this.dgUnMatchedInsEles.AllowUserToAddRows = false;
			this.dgUnMatchedInsEles.AllowUserToDeleteRows = false;
			this.dgUnMatchedInsEles.AllowUserToResizeRows = false;
			this.dgUnMatchedInsEles.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
			| System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.dgUnMatchedInsEles.BackgroundColor = System.Drawing.Color.White;
			headerCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			headerCellStyle.BackColor = System.Drawing.SystemColors.Control;
			headerCellStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			headerCellStyle.ForeColor = System.Drawing.SystemColors.WindowText;
			headerCellStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			headerCellStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			this.dgUnMatchedInsEles.ColumnHeadersDefaultCellStyle = headerCellStyle;
			this.dgUnMatchedInsEles.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dgUnMatchedInsEles.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
			this.clmNo,
			this.clmElementName,
			this.clmValue,
			this.clmUnit,
			this.clmStartDate,
			this.clmEndDate,
			this.clmDimension,
			this.clmMember,
			this.clmFootNote});
			defaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			defaultCellStyle.BackColor = System.Drawing.SystemColors.Window;
			defaultCellStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			defaultCellStyle.ForeColor = System.Drawing.SystemColors.ControlText;
			defaultCellStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			defaultCellStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			defaultCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
			this.dgUnMatchedInsEles.DefaultCellStyle = defaultCellStyle;
			this.dgUnMatchedInsEles.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
			this.dgUnMatchedInsEles.GridColor = System.Drawing.SystemColors.GradientInactiveCaption;
			this.dgUnMatchedInsEles.Location = new System.Drawing.Point(12, 62);
			this.dgUnMatchedInsEles.Name = "dgUnMatchedInsEles";
			this.dgUnMatchedInsEles.ReadOnly = true;
			this.dgUnMatchedInsEles.RowHeadersVisible = false;
			rowsCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			this.dgUnMatchedInsEles.RowsDefaultCellStyle = rowsCellStyle;
			this.dgUnMatchedInsEles.RowTemplate.DefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			this.dgUnMatchedInsEles.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.dgUnMatchedInsEles.Size = new System.Drawing.Size(763, 359);
			this.dgUnMatchedInsEles.TabIndex = 1;
			this.dgUnMatchedInsEles.CellMouseLeave += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgUnMatchedInsEles_CellMouseLeave);
			this.dgUnMatchedInsEles.CellMouseMove += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgUnMatchedInsEles_CellMouseMove);
			this.dgUnMatchedInsEles.CellMouseEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgUnMatchedInsEles_CellMouseEnter);
			this.dgUnMatchedInsEles.SelectionChanged += new System.EventHandler(this.dgUnMatchedInsEles_SelectionChanged);
			// 
			// clmNo
			// 
			this.clmNo.FillWeight = 40F;
			this.clmNo.HeaderText = "No";
			this.clmNo.Name = "clmNo";
			this.clmNo.ReadOnly = true;
			this.clmNo.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			this.clmNo.Width = 43;
			// 
			// clmElementName
			// 
			this.clmElementName.HeaderText = "ElementName";
			this.clmElementName.Name = "clmElementName";
			this.clmElementName.ReadOnly = true;
			this.clmElementName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			this.clmElementName.Width = 452;
			// 
			// clmValue
			// 
			this.clmValue.FillWeight = 80F;
			this.clmValue.HeaderText = "Value";
			this.clmValue.Name = "clmValue";
			this.clmValue.ReadOnly = true;
			this.clmValue.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			this.clmValue.Width = 197;
			// 
			// clmUnit
			// 
			this.clmUnit.FillWeight = 80F;
			this.clmUnit.HeaderText = "Unit";
			this.clmUnit.Name = "clmUnit";
			this.clmUnit.ReadOnly = true;
			this.clmUnit.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			this.clmUnit.Width = 87;
			// 
			// clmStartDate
			// 
			this.clmStartDate.FillWeight = 80F;
			this.clmStartDate.HeaderText = "Start Date";
			this.clmStartDate.Name = "clmStartDate";
			this.clmStartDate.ReadOnly = true;
			this.clmStartDate.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			this.clmStartDate.Width = 87;
			// 
			// clmEndDate
			// 
			this.clmEndDate.FillWeight = 80F;
			this.clmEndDate.HeaderText = "End Date";
			this.clmEndDate.Name = "clmEndDate";
			this.clmEndDate.ReadOnly = true;
			this.clmEndDate.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			this.clmEndDate.Width = 86;
			// 
			// clmDimension
			// 
			this.clmDimension.FillWeight = 90F;
			this.clmDimension.HeaderText = "Dimension";
			this.clmDimension.Name = "clmDimension";
			this.clmDimension.ReadOnly = true;
			this.clmDimension.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			this.clmDimension.Width = 98;
			// 
			// clmMember
			// 
			this.clmMember.FillWeight = 90F;
			this.clmMember.HeaderText = "Member";
			this.clmMember.Name = "clmMember";
			this.clmMember.ReadOnly = true;
			this.clmMember.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			this.clmMember.Width = 98;
			// 
			// clmFootNote
			// 
			this.clmFootNote.FillWeight = 60F;
			this.clmFootNote.HeaderText = "Foot Note";
			this.clmFootNote.Name = "clmFootNote";
			this.clmFootNote.ReadOnly = true;
			this.clmFootNote.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			this.clmFootNote.Width = 108;
			// 
			// imgLoading
			// 
			this.imgLoading.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.imgLoading.BackColor = System.Drawing.Color.White;
			this.imgLoading.Image = global::iFile.Properties.Resources.LoadGif;
			this.imgLoading.Location = new System.Drawing.Point(329, 205);
			this.imgLoading.Name = "imgLoading";
			this.imgLoading.Size = new System.Drawing.Size(117, 106);
			this.imgLoading.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.imgLoading.TabIndex = 9;
			this.imgLoading.TabStop = false;
			// 
			// dataGridViewTextBoxColumn1
			// 
			this.dataGridViewTextBoxColumn1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.dataGridViewTextBoxColumn1.FillWeight = 40F;
			this.dataGridViewTextBoxColumn1.HeaderText = "ElementName";
			this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
			this.dataGridViewTextBoxColumn1.ReadOnly = true;
			this.dataGridViewTextBoxColumn1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			// 
			// dataGridViewTextBoxColumn2
			// 
			this.dataGridViewTextBoxColumn2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.dataGridViewTextBoxColumn2.HeaderText = "Value";
			this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
			this.dataGridViewTextBoxColumn2.ReadOnly = true;
			this.dataGridViewTextBoxColumn2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			// 
			// dataGridViewTextBoxColumn3
			// 
			this.dataGridViewTextBoxColumn3.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.dataGridViewTextBoxColumn3.FillWeight = 80F;
			this.dataGridViewTextBoxColumn3.HeaderText = "Unit";
			this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
			this.dataGridViewTextBoxColumn3.ReadOnly = true;
			this.dataGridViewTextBoxColumn3.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			// 
			// dataGridViewTextBoxColumn4
			// 
			this.dataGridViewTextBoxColumn4.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.dataGridViewTextBoxColumn4.FillWeight = 80F;
			this.dataGridViewTextBoxColumn4.HeaderText = "Start Date";
			this.dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
			this.dataGridViewTextBoxColumn4.ReadOnly = true;
			this.dataGridViewTextBoxColumn4.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			// 
			// dataGridViewTextBoxColumn5
			// 
			this.dataGridViewTextBoxColumn5.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.dataGridViewTextBoxColumn5.FillWeight = 80F;
			this.dataGridViewTextBoxColumn5.HeaderText = "End Date";
			this.dataGridViewTextBoxColumn5.Name = "dataGridViewTextBoxColumn5";
			this.dataGridViewTextBoxColumn5.ReadOnly = true;
			this.dataGridViewTextBoxColumn5.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			// 
			// dataGridViewTextBoxColumn6
			// 
			this.dataGridViewTextBoxColumn6.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.dataGridViewTextBoxColumn6.FillWeight = 80F;
			this.dataGridViewTextBoxColumn6.HeaderText = "Dimension";
			this.dataGridViewTextBoxColumn6.Name = "dataGridViewTextBoxColumn6";
			this.dataGridViewTextBoxColumn6.ReadOnly = true;
			this.dataGridViewTextBoxColumn6.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			// 
			// dataGridViewTextBoxColumn7
			// 
			this.dataGridViewTextBoxColumn7.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.dataGridViewTextBoxColumn7.FillWeight = 90F;
			this.dataGridViewTextBoxColumn7.HeaderText = "Member";
			this.dataGridViewTextBoxColumn7.Name = "dataGridViewTextBoxColumn7";
			this.dataGridViewTextBoxColumn7.ReadOnly = true;
			this.dataGridViewTextBoxColumn7.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			// 
			// dataGridViewTextBoxColumn8
			// 
			this.dataGridViewTextBoxColumn8.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.dataGridViewTextBoxColumn8.FillWeight = 90F;
			this.dataGridViewTextBoxColumn8.HeaderText = "Foot Note";
			this.dataGridViewTextBoxColumn8.Name = "dataGridViewTextBoxColumn8";
			this.dataGridViewTextBoxColumn8.ReadOnly = true;
			this.dataGridViewTextBoxColumn8.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			// 
			// dataGridViewTextBoxColumn9
			// 
			this.dataGridViewTextBoxColumn9.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.dataGridViewTextBoxColumn9.FillWeight = 60F;
			this.dataGridViewTextBoxColumn9.HeaderText = "Foot Note";
			this.dataGridViewTextBoxColumn9.Name = "dataGridViewTextBoxColumn9";
			this.dataGridViewTextBoxColumn9.ReadOnly = true;
			this.dataGridViewTextBoxColumn9.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			// 
			// UnMatchedElement
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.ClientSize = new System.Drawing.Size(787, 433);
			this.Controls.Add(this.pnlFrmContainer);
			this.MinimumSize = new System.Drawing.Size(490, 38);
			this.Name = "UnMatchedElement";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.Resize += new System.EventHandler(this.UnMatchedElement_Resize);
			this.pnlFrmContainer.ResumeLayout(false);
			this.pnlFrmContainer.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.dgUnMatchedInsEles)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.imgLoading)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion

		private void ShowExportCompleted()
		{
			// Puts the loading image behind the grid again and repaints before showing the
			// completion message.
			imgLoading.SendToBack();
			this.Update();
			iFile.iFileCustom.Utility.MsgBox.Show(MessageResource.BP06_02_EM01, MessageBoxIcon.Asterisk);
		}

	}
}
