/*
 * Writes Excel formulas into worksheet cells so that each total named in a taxonomy calculation
 * link becomes a weighted sum of its contributing cells. ValidateAll unprotects the workbook and
 * walks each eligible active sheet and each of its layouts. For each layout it reads the element
 * references along the primary placeholder and looks up calculation arcs for each element through
 * the TaxonomyManaging field. For every matched arc it picks the nearest contributing column or
 * row that shares the same context signature, period label role and hidden state. ExcelFormulaPart
 * then turns the chosen weights and positions into formula text. Protection is restored at the end
 * even when an error is caught.
 */
using System;
using System.Collections.Generic;
using TaxonomyLoader;
using iFile.Classes;
using iFile.XML;
using Excel = Microsoft.Office.Interop.Excel;
using Placeholder = iFile.iFileCore.Classes.Placeholder;

namespace iFile.Package.Validation
{
	class ValidateCalculation
	{
		#region Declarations 
		/// <summary>
		/// Shared taxonomy lookup, used both for the calculation links of a sheet's extended link
		/// and for the arcs leaving each element.
		/// </summary>
		private TaxonomyManaging txm = new TaxonomyManaging();
		#endregion
	
		/// <summary>
		/// When shtXml is null every iFile sheet is processed; otherwise only sheets whose name
		/// appears in it are processed. Unprotecting must come first because the method writes
		/// formulas, colours and locks cells. The closing LockAllSheets and Protect calls sit after
		/// the catch, so protection comes back even when a step throws.
		/// </summary>
		public void ValidateAll(List<SheetTablesSheet> shtXml)
		{
			// Stays true, so the formula-writing blocks below always run.
			bool FormulaInserted = true;
			Startup shtprtct = new Startup();
			Startup.UnProtect();
			shtprtct.UnlockAllSheets(string.Empty);
			try
			{
				SheetEditorBL blSheetEditor = new SheetEditorBL();
				foreach (Excel.Worksheet ws in CommonData._WORKBOOK.Sheets)
				{
					// The name is upper-cased before the lookup, so entries in the locked list
					// match only in upper case.
					if (CommonData._LOCKEDSHEETNAMES.Contains(ws.Name.ToUpper())) continue;
					if (!SheetEditorBL.IsiFileSheet(ws.Name)) continue;
					if (shtXml != null)
					{
						if (shtXml.Find(p => (p.SheetName == ws.Name)) == null)
						{
							continue;
						}
					}
					// The sheet is made visible before the active check, so an inactive sheet that
					// is skipped stays visible.
					ws.Visible = Excel.XlSheetVisibility.xlSheetVisible;
					SheetDetails sdet = blSheetEditor.GetSheetDetails(ws.Name, true, true);
					if (!sdet.IsActive)
					{
						continue;
					}
					string extendedLink = sdet.ExtendedLink;
					Excel.Worksheet xlSheet = ws;
					ws.Select(Type.Missing);
					// Links keep their order: the nth link is matched to the nth occurrence of an
					// element on the sheet, as the counting loop below works out.
					List<string> CalculationLinks = this.txm.GetCalculationLinksForExtendedLink(extendedLink);
					List<PrimaryElement> lstPrimaryElements = new List<PrimaryElement>();
					foreach (LayoutDetails locLyt in sdet.Layouts)
					{
						//Primary placeholder details
						Placeholder locPlcPlc = locLyt.GetPrecedencePlaceholder("#PRIM#");
						// Orientation decides everything below. Horizontal means element
						// references run across row topRow and a total is computed per column;
						// vertical means they run down column leftCol and a total is computed per
						// row.
						bool wasHorizontal = locLyt.IsPlaceholderHorizontal(locPlcPlc);
						int topRow = locLyt.GetTopPrimaryRow();
						string leftCol = locLyt.GetLeftPrimaryCol();
						List<string> tempStr = new List<string>();
						Excel.Range locRng = null;
						// Reads the element references across row topRow from the placeholder's
						// StartCol to EndCol, or down column leftCol from StartRow to EndRow;
						// GetListValues is told which direction applies.
						if (wasHorizontal)
						{
							locRng = ws.get_Range(locPlcPlc.StartCol + topRow.ToString(), locPlcPlc.EndCol + topRow.ToString());
						}
						else
						{
							locRng = ws.get_Range(leftCol + locPlcPlc.StartRow.ToString(), leftCol + locPlcPlc.EndRow.ToString());
						}
						List<string> primaryHref = CommonData.GetListValues(locRng, wasHorizontal);
						List<PrimaryElement> lstPrimEls = new List<PrimaryElement>();
						for (int j = 0; j < primaryHref.Count; j++)
						{
							string lclHref = primaryHref[j];
							PrimaryElement locPrme = new PrimaryElement();
							// Blank cells still produce a PrimaryElement with an empty ElHref, so
							// list position j keeps matching the cell offset used for Row and
							// Column.
							if (lclHref != null && lclHref != "")
								locPrme.SetElHrfLabRol(lclHref);
							else
								locPrme.ElHref = "";
							// Horizontal: the element sits j columns to the right of StartCol on
							// StartRow, so StartCol C with j = 2 gives column E.
							if (wasHorizontal)
							{
								locPrme.Row = locPlcPlc.StartRow;
								locPrme.Column = (locPlcPlc.StartCol.Asc() + j).Chr();
							}
							else
							{
								locPrme.Row = locPlcPlc.StartRow + j;
								locPrme.Column = locPlcPlc.StartCol;
							}
							lstPrimEls.Add(locPrme);
						}
						// lstPrimaryElements grows across all layouts of the sheet and is used for
						// occurrence counting, while lstPrimEls holds this layout only and
						// supplies the arc targets.
						lstPrimaryElements.AddRange(lstPrimEls);
						if (wasHorizontal)
						{
							// Collects the layout's other horizontal placeholders, those not on
							// the primary row; the cells they hold in a given column form that
							// column's context signature below.
							List<Placeholder> lstVerticalPlc = new List<Placeholder>();
							foreach (var plc in locLyt.Placeholders)//identify vertical placeholders to be used for mapping
							{
								Placeholder lclPlc = plc;
								if (locLyt.IsPlaceholderHorizontal(lclPlc) && lclPlc.StartRow != locPlcPlc.StartRow)
								{
									lstVerticalPlc.Add(lclPlc);
								}
							}
							// Each table column is a possible total; a blank cell on topRow means
							// no element, and the column is skipped.
							for (int i = locLyt.TablePlaceholder.StartCol.Asc(); i <= locLyt.TablePlaceholder.EndCol.Asc(); i++)//doing for each column
							{
								//if value is NULL then skip
								object locVal = ws.get_Range(i.Chr() + topRow, Type.Missing).Value2;
								if (locVal == null)
								{
									continue;
								}
								string locTag = locVal.ToString();
								PrimaryElement locPrme = new PrimaryElement();
								locPrme.SetElHrfLabRol(locTag);
								locPrme.Column = i.Chr();
								locPrme.Row = locPlcPlc.StartRow;
								// Hidden state of the total's column; only contributing columns
								// with the same state may be chosen.
								bool sheet_IsHidden = Convert.ToBoolean(ws.get_Range(i.Chr() + topRow, Type.Missing).EntireColumn.Hidden);
								bool isFound = false;
								List<CalculationArc> arcs = null;
								// Looks for the first link that has arcs starting at this element
								// and whose index equals this cell's occurrence number.
								for (int j = 0; j < CalculationLinks.Count; j++)//getting the arcs from taxonomy
								{
									//looking for calculation in taxonomy
									arcs = txm.GetCalculationArcs(CalculationLinks[j], locPrme.ElHref);
									if (arcs == null || arcs.Count == 0)
									{
										continue;
									}
									isFound = true;
									//found in calculation of taxonomy so checking if it is the first
									int ctrr = -1;
									#region  loop
									// Counts, zero-based, how many primary cells up to and
									// including this position carry the same href. For example,
									// the second such cell on the sheet gives ctrr = 1 and so
									// takes its arcs from CalculationLinks[1].
									foreach (PrimaryElement pEl in lstPrimaryElements)
									{
										if (pEl.ElHref == locPrme.ElHref)
										{
											ctrr++;
										}
										if (pEl.Column == locPrme.Column && pEl.Row == locPrme.Row)
										{
											break;
										}
									}
									#endregion
									// With a single link, any arcs found are used whatever the
									// count. With several links, a mismatched link is rejected and
									// the search goes on, and isFound ends false if no later link
									// matches.
									if (j != ctrr && CalculationLinks.Count > 1)
									{
										//if its not the first then skipping that one
										isFound = false;
									}
									else
									{
										break;
									}
								}
								// Elements without calculation arcs get no formula; the cell is
								// left unchanged and the next column follows.
								if (!isFound)
								{
									//no calculation
									var Newvg1 = ws.get_Range(i.Chr() + topRow, Type.Missing).Formula;
									if (Newvg1.ToString().StartsWith("="))
									{
										//has formulae
										continue;
									}
								}
								else
								{
									// Signature of the total's column: for each context row in
									// placeholder order, the formula text (when it begins with =)
									// followed by the value. A contributing column is accepted
									// only when its signature is identical.
									var rrx1 = "";
									foreach (var item in lstVerticalPlc)//putting values and formulae in a string
									{
										Placeholder locPlc1 = item;
										var wq1 = ws.get_Range(i.Chr() + locPlc1.StartRow, Type.Missing).Value2;
										var Newvg2 = ws.get_Range(i.Chr() + locPlc1.StartRow, Type.Missing).Formula;
										if (Newvg2.ToString().StartsWith("=")) rrx1 += Newvg2;
										if (wq1 != null) rrx1 += wq1.ToString();
									}
									List<ExcelFormulaPart> lstofparts = new List<ExcelFormulaPart>();
									foreach (CalculationArc arc in arcs)//getting all the parts according to the arc
									{
										CalculationArc locArc = arc;
										PrimaryElement refprt = null;
										List<PrimaryElement> reqdEls = new List<PrimaryElement>();
										// Only the current layout's elements are searched, in
										// primary placeholder order; each one whose href equals
										// the arc's target is a candidate.
										foreach (var prtEl in lstPrimEls)//iteration through the primary elements according to the primary placeholder order
										{
											PrimaryElement locprt = prtEl;
											if (locprt.ElHref == locArc.ToHref)
											{
												//found an element equal to to-element in corresponding primary placeholder order
												//processing
												string rrx2 = "";
												foreach (var item in lstVerticalPlc)//putting values and formulae in a string
												{
													Placeholder locPlc1 = item;
													var wq2 = ws.get_Range(locprt.Column + locPlc1.StartRow, Type.Missing).Value2;
													var Newvg2 = ws.get_Range(locprt.Column + locPlc1.StartRow, Type.Missing).Formula;
													if (Newvg2.ToString().StartsWith("=")) rrx2 += Newvg2;
													if (wq2 != null) rrx2 += wq2.ToString();
												}
												// Candidates also need a matching period role. A
												// period start label total takes only period start
												// contributions, a period end label total takes only
												// period end ones, and any other role takes only
												// contributions that are neither.
												if (rrx1 == rrx2)
												{
													//found 1st primary atom with the given to-atom with corresponding values
													//Check if it's dependent
													if (locPrme.LabelRole == "http://www.xbrl.org/2003/role/periodStartLabel")
													{
														if (locprt.LabelRole == "http://www.xbrl.org/2003/role/periodStartLabel")
															reqdEls.Add(locprt);
													}
													else if (locPrme.LabelRole == "http://www.xbrl.org/2003/role/periodEndLabel")
													{
														if (locprt.LabelRole == "http://www.xbrl.org/2003/role/periodEndLabel")
															reqdEls.Add(locprt);
													}
													else if (locPrme.LabelRole != "http://www.xbrl.org/2003/role/periodStartLabel" && locPrme.LabelRole != "http://www.xbrl.org/2003/role/periodEndLabel")
													{
														//not period dependant
														if (locprt.LabelRole != "http://www.xbrl.org/2003/role/periodStartLabel" && locprt.LabelRole != "http://www.xbrl.org/2003/role/periodEndLabel")
															reqdEls.Add(locprt);
													}
												}
											}
										}
										//testing hidden property
										if (reqdEls.Count > 0)
										{
											// Picks the candidate nearest to column i whose column
											// hidden state equals the total's; on equal distance
											// the earlier candidate wins because the comparison is
											// strict. For a total in F with candidates in D and G,
											// the distances are 2 and 1, so G is chosen unless its
											// hidden state differs.
											int MinDiff = int.MaxValue;
											for (int ctt = 0; ctt < reqdEls.Count; ctt++)
											{
												bool isHidden = Convert.ToBoolean(ws.get_Range(reqdEls[ctt].Column + topRow, Type.Missing).EntireColumn.Hidden);
												int cumulDiff = Math.Abs(reqdEls[ctt].Column.Asc() - i);
												if (cumulDiff < MinDiff)
												{
													//Require nearest allowed
													if (sheet_IsHidden == isHidden)
													{
														refprt = reqdEls[ctt];
														MinDiff = cumulDiff;
													}
												}
											}
										}
										// Arcs with no acceptable candidate are dropped, so the
										// formula sums only the contributions that were found.
										if (refprt == null) continue;
										// Col holds the contributing column; the row is filled in
										// for each table row when the formulas are built.
										lstofparts.Add(new ExcelFormulaPart { weight = locArc.Weight, Col = refprt.Column });
										// In this orientation every referenced column is recorded
										// for a comment, whatever the arc's weight.
										if (!tempStr.Contains(refprt.Column)) tempStr.Add(refprt.Column);
									}
									string ctFormula = ws.get_Range(i.Chr() + locLyt.TablePlaceholder.StartRow, Type.Missing).Formula.ToString();
									string csFormula = ExcelFormulaPart.GetFormulaByRow(lstofparts, locLyt.TablePlaceholder.StartRow);
									if (FormulaInserted)
									{
										// The same weights and columns are repeated for each table
										// row: parts (1, C) and (-1, D) give =1*C7+-1*D7 in row 7.
										// Written cells are coloured and locked, and the lock
										// takes effect once LockAllSheets runs.
										for (int j = locLyt.TablePlaceholder.StartRow; j <= locLyt.TablePlaceholder.EndRow; j++)
										{
											string tmpFrmla = ExcelFormulaPart.GetFormulaByRow(lstofparts, j);
											if (tmpFrmla != "")
											{
												Excel.Range curRng = ws.get_Range(i.Chr() + j, Type.Missing);
												curRng.Value2 = tmpFrmla;
												curRng.Interior.ColorIndex = 37;
												curRng.Locked = true;
											}
										}
									}
								}
							}
						}
						else
						{
							// Mirror of the horizontal case: the other vertical placeholders,
							// those not in the primary column, give each row's context signature.
							List<Placeholder> lstHorizPlc = new List<Placeholder>();
							foreach (var plc in locLyt.Placeholders)//identify horizontal placeholders to be used for mapping
							{
								Placeholder lclPlc = plc;
								if (locLyt.IsPlaceholderVertical(lclPlc) && lclPlc.StartCol != locPlcPlc.StartCol)
								{
									lstHorizPlc.Add(lclPlc);
								}
							}
							// Each table row is a possible total, identified by the element
							// reference in column leftCol.
							for (int i = locLyt.TablePlaceholder.StartRow; i <= locLyt.TablePlaceholder.EndRow; i++)//doing for each row
							{
								//if value is NULL then skip
								object locVal = ws.get_Range(leftCol + i, Type.Missing).Value2;
								if (locVal == null)
								{
									continue;
								}
								string locTag = locVal.ToString();
								PrimaryElement locPrme = new PrimaryElement();
								locPrme.SetElHrfLabRol(locTag);
								locPrme.Row = i;
								locPrme.Column = locPlcPlc.StartCol;
								// Hidden state of the total's row; contributing rows must match
								// it.
								bool sheet_IsHidden = Convert.ToBoolean(ws.get_Range(leftCol + i, Type.Missing).EntireRow.Hidden);
								bool isFound = false;
								List<CalculationArc> arcs = null;
								for (int j = 0; j < CalculationLinks.Count; j++)//getting the arcs from taxonomy
								{
									//looking for calculation in taxonomy
									arcs = txm.GetCalculationArcs(CalculationLinks[j], locPrme.ElHref);
									if (arcs == null || arcs.Count == 0)
									{
										continue;
									}
									isFound = true;
									//found in calculation of taxonomy so checking if it is the first
									int ctrr = -1;
									#region loop
									foreach (PrimaryElement pEl in lstPrimaryElements)
									{
										if (pEl.ElHref == locPrme.ElHref)
										{
											ctrr++;
										}
										if (pEl.Column == locPrme.Column && pEl.Row == locPrme.Row)
										{
											break;
										}
									}
									#endregion
									if (j != ctrr && CalculationLinks.Count > 1)
									{
										//if its not the first then skipping that one
										isFound = false;
									}
									else
									{
										break;
									}
								}
								// Unlike the horizontal case, rows without arcs are skipped
								// without checking for an existing formula.
								if (!isFound)
								{
									//no calculation
									continue;
								}
								else
								{
									// Row signature built from each context column's formula text
									// and value in this row; candidates must produce the identical
									// string.
									var rrx1 = "";
									foreach (var item in lstHorizPlc)//putting values and formulae in a string
									{
										Placeholder locPlc1 = item;
										var wq1 = ws.get_Range(locPlc1.StartCol + i, Type.Missing).Value2;
										var Newvg2 = ws.get_Range(locPlc1.StartCol + i, Type.Missing).Formula;
										if (Newvg2.ToString().StartsWith("=")) rrx1 += Newvg2;
										if (wq1 != null) rrx1 += wq1.ToString();
									}
									List<ExcelFormulaPart> lstofparts = new List<ExcelFormulaPart>();
									foreach (CalculationArc arc in arcs)//getting all the parts according to the arc
									{
										CalculationArc locArc = arc;
										PrimaryElement refprt = null;
										List<PrimaryElement> reqdEls = new List<PrimaryElement>();
										foreach (var prtEl in lstPrimEls)//iteration through the primary elements according to the primary placeholder order
										{
											PrimaryElement locprt = prtEl;
											if (locprt.ElHref == locArc.ToHref)
											{
												//found an element equal to to-element in corresponding primary placeholder order
												//processing
												string rrx2 = "";
												foreach (var item in lstHorizPlc)//putting values and formulae in a string
												{
													Placeholder locPlc1 = item;
													var wq2 = ws.get_Range(locPlc1.StartCol + locprt.Row, Type.Missing).Value2;
													var Newvg2 = ws.get_Range(locPlc1.StartCol + locprt.Row, Type.Missing).Formula;
													if (Newvg2.ToString().StartsWith("=")) rrx2 += Newvg2;
													if (wq2 != null) rrx2 += wq2.ToString();
												}
												if (rrx1 == rrx2)
												{
													//found 1st primary atom with the given to-atom with corresponding values
													//Check if it's dependent
													if (locPrme.LabelRole == "http://www.xbrl.org/2003/role/periodStartLabel")
													{
														if (locprt.LabelRole == "http://www.xbrl.org/2003/role/periodStartLabel")
															reqdEls.Add(locprt);
													}
													else if (locPrme.LabelRole == "http://www.xbrl.org/2003/role/periodEndLabel")
													{
														if (locprt.LabelRole == "http://www.xbrl.org/2003/role/periodEndLabel")
															reqdEls.Add(locprt);
													}
													else if (locPrme.LabelRole != "http://www.xbrl.org/2003/role/periodStartLabel" && locPrme.LabelRole != "http://www.xbrl.org/2003/role/periodEndLabel")
													{
														//not period dependant
														if (locprt.LabelRole != "http://www.xbrl.org/2003/role/periodStartLabel" && locprt.LabelRole != "http://www.xbrl.org/2003/role/periodEndLabel")
															reqdEls.Add(locprt);
													}
												}
											}
										}
										//testing hidden property
										if (reqdEls.Count > 0)
										{
											// The nearest row with the same hidden state as the
											// total wins; ties keep the earlier candidate.
											int MinDiff = int.MaxValue;
											for (int ctt = 0; ctt < reqdEls.Count; ctt++)
											{
												bool isHidden = Convert.ToBoolean(ws.get_Range(leftCol + reqdEls[ctt].Row, Type.Missing).EntireRow.Hidden);
												int cumulDiff = Math.Abs(reqdEls[ctt].Row - i);
												if (cumulDiff < MinDiff)
												{
													//Require nearest allowed
													if (sheet_IsHidden == isHidden)
													{
														refprt = reqdEls[ctt];
														MinDiff = cumulDiff;
													}
												}
											}
										}
										if (refprt == null) continue;
										// Row holds the contributing row; the column is supplied
										// for each table column when the formulas are built.
										lstofparts.Add(new ExcelFormulaPart { weight = locArc.Weight, Row = refprt.Row });
										// Here only rows feeding a total with a negative weight
										// are recorded for a comment.
										if (locArc.Weight < 0)
										{
											//negative weight encountered
											if (!tempStr.Contains(refprt.Row.ToString())) tempStr.Add(refprt.Row.ToString());
										}
									}
									string ctFormula = ws.get_Range(locLyt.TablePlaceholder.StartCol + i, Type.Missing).Formula.ToString();
									string csFormula = ExcelFormulaPart.GetFormulaByColumn(lstofparts, locLyt.TablePlaceholder.StartCol);
									if (FormulaInserted)
									{
										// The formula is repeated across each table column: parts
										// (1, row 4) and (-1, row 9) give =1*E4+-1*E9 in column E.
										for (int j = locLyt.TablePlaceholder.StartCol.Asc(); j <= locLyt.TablePlaceholder.EndCol.Asc(); j++)
										{
											string tmpFrmla = ExcelFormulaPart.GetFormulaByColumn(lstofparts, j.Chr());
											if (tmpFrmla != "")
											{
												Excel.Range curRng = ws.get_Range(j.Chr() + i, Type.Missing);
												curRng.Value2 = tmpFrmla;
												curRng.Interior.ColorIndex = 37;
												curRng.Locked = true;
											}
										}
									}
								}
							}
						}
						// tempStr holds row numbers in the vertical case and column letters in the
						// horizontal case, so the comment cell is built from the primary
						// placeholder's start column or start row to match.
						foreach (var item in tempStr)//Adding Comment
						{
							if (!wasHorizontal)
							{
								var Newvg = xlSheet.get_Range(locPlcPlc.StartCol + item, Type.Missing);
								CommentData.AddNegativeValueComment(ref Newvg);
							}
							else
							{
								var Newvg = xlSheet.get_Range(item + (locPlcPlc.StartRow).ToString(), Type.Missing);
								CommentData.AddNegativeValueComment(ref Newvg);
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				// Any failure abandons the remaining sheets and is shown in a message box;
				// execution then carries on to re-protection.
				System.Windows.Forms.MessageBox.Show(ex.ToString());
			}
			shtprtct.LockAllSheets(string.Empty);
			Startup.Protect();
		}
	}
	/// <summary>
	/// Builds formula text from weighted parts. Callers fill Col for row-wise formulas and Row for
	/// column-wise formulas, and the other field is ignored.
	/// </summary>
	class ExcelFormulaPart
	{
		public double weight;
		public string Col;
		public int Row;
		/// <summary>
		/// Returns an empty string for no parts, which callers treat as no formula to write. Each
		/// weight uses default number formatting, so a negative weight appears as +-1 rather than
		/// -1.
		/// </summary>
		public static string GetFormulaByRow(List<ExcelFormulaPart> xlFormlParts, int row)
		{ 
			if (xlFormlParts.Count == 0) return ""; 
			string FinalStr = "=";
			for (int i = 0; i < xlFormlParts.Count; i++)
			{
				if (i > 0) FinalStr += "+";
				var newVar = FinalStr;
				FinalStr = newVar + xlFormlParts[i].weight + "*" + xlFormlParts[i].Col + row;
			}
			return FinalStr;
		}
		/// <summary>
		/// Column counterpart: column col stays fixed and each part adds a term for its own row, so
		/// weights 1 and 1 on rows 3 and 4 with col F give =1*F3+1*F4.
		/// </summary>
		public static string GetFormulaByColumn(List<ExcelFormulaPart> xlFormlParts, string col)
		{
			if (xlFormlParts.Count == 0) return ""; 
			string FinalStr = "=";
			for (int i = 0; i < xlFormlParts.Count; i++)
			{
				if (i > 0) FinalStr += "+";
				var newVar = FinalStr;
				FinalStr = newVar + xlFormlParts[i].weight + "*" + col + xlFormlParts[i].Row;
			}
			return FinalStr;
		}
	}
}
