/*
 * Hides the rows of the active worksheet's layout tables that hold no data, writing the text BCH
 * beside each row it hides. For each layout it first gathers the formulas related to the table's
 * first-cell formula, per column for horizontal layouts or per row for vertical ones. It then
 * scans every visible table row and keeps it when any cell holds a typed value or an abstract
 * element. A locked formula cell also keeps the row, unless its result is 0 and
 * ZeroFormulaCalculation.CheckIfChildCellContains0 returns false for it. Vertical layouts get a
 * second pass over abstract rows, and when every table row ends up hidden the header rows above
 * the table are hidden as well.
 */
using System;
using System.Collections.Generic;
using iFile.iFileCore.Classes;
using TaxonomyLoader;

namespace iFile.iFileCustom.Utility
{
    public partial class ActionToolMenu
    {
        /// <summary>
        /// Works only on the active sheet of CommonData._WORKBOOK. Every sheet is unlocked before
        /// any row is hidden or any BCH marker is written, and locked again at the end, whether or
        /// not the sheet has layouts.
        /// </summary>
        private void HideUntaggedRows()
		{
			Microsoft.Office.Interop.Excel.Worksheet worksheetObj;
			var layoutEditor = new LayoutEditorBL();
			List<LayoutDetails> layoutDetailsList;
			TaxonomyManaging taxonomyManaging;
			SheetDetails sheetDetails;
			int i;
			Placeholder primaryPlaceholder;
			bool layoutIsHorizontal;
			Dictionary<string, List<string>> relatedFormulaDictionary;
			List<string> relatedFormula;
			string originalFormula;
            int k2;
            Microsoft.Office.Interop.Excel.Range oTemp1;
			int i2;
			PrimaryElement nPrim;
            XsdElement elementDetails;
			string cellFormula;
			List<string> relatedFormula2;
			string rowOrColName;
			bool differenceObjExists;
			bool childCellContainsValue;
			LayoutTaxonomy layoutTaxonomy;
			List<PrimaryElement> primaryElements;
			List<PrimaryElement> sameLevelElements;
			PrimaryElement origPrimaryElement;
			PrimaryElement preserveBlankLabel;
			Predicate<PrimaryElement> tmpP;
			// Only used as the row index in the vertical abstract-row scan. It is declared here,
			// so it keeps its last value between iterations.
			int x = 0;

			worksheetObj = CommonData._WORKBOOK.ActiveSheet as Microsoft.Office.Interop.Excel.Worksheet;


			// Each LayoutDetails is one table on this sheet. A null or empty list skips straight
			// to re-locking the sheets.
			layoutDetailsList = layoutEditor.GetLayoutDetailsFromSheet(worksheetObj.Name, true);
			taxonomyManaging = new TaxonomyLoader.TaxonomyManaging();


            sheetDetails = new SheetDetails(worksheetObj.Name);
			
			if(sheetDetails != null)
			{
				// Hiding rows and writing the BCH markers below both need the sheets unlocked.
				Startup.UnlockAllSheets(worksheetObj.Name);
				differenceObjExists = false;
				
				if( ! (layoutDetailsList == null) && layoutDetailsList.Count > 0)
				{


					for (int k = 0; k < layoutDetailsList.Count; k++)
					{
						LayoutDetails layoutDetails_1 = layoutDetailsList[k];

						// The #PRIM# placeholder's orientation decides several things: whether
						// related formulas are keyed by column letter or by row number, what
						// rowOrColName holds later, and whether the abstract-row pass runs.
						primaryPlaceholder = layoutDetails_1.GetPrecedencePlaceholder("#PRIM#");
						layoutIsHorizontal = layoutDetails_1.IsPlaceholderHorizontal(primaryPlaceholder);
						
						// This dictionary is built fresh for each layout, so a key is never added
						// twice across layouts. For sheets in CommonData.ListFixSheets it stays
						// empty, and every zero-formula check then gets a null list.
						relatedFormulaDictionary = new Dictionary<string, List<string>>();


						if(!CommonData.ListFixSheets.Contains(sheetDetails.SheetName))
						{
							
							if(layoutIsHorizontal)
	                        {
	                            oTemp1 = null;
	
	                            for (i = layoutDetails_1.TablePlaceholder.StartCol.Asc(); i <= layoutDetails_1.TablePlaceholder.EndCol.Asc(); i++)
	                            {
									// Child and child-copy columns get no entry, so a zero formula
									// in such a column is later checked with a null
									// related-formula list.
									if(SheetCustomization.IsChildColumnCheck(sheetDetails.SheetName,layoutDetails_1.LayoutName, i.Chr()) || SheetCustomization.IsChildCopyColumnCheck(sheetDetails.SheetName,layoutDetails_1.LayoutName, i.Chr()))
									{
										continue;
									}
									else
									{
                                        // Only the table's first row is read in each column. Its
                                        // formula stands for the whole column, e.g. column D with
                                        // StartRow 10 reads D10.
                                        oTemp1 = worksheetObj.Range[i.Chr() + "" + layoutDetails_1.TablePlaceholder.StartRow];
	                                    
	                                    relatedFormula = new List<string>();
	                                    originalFormula = ZeroFormulaCalculation.GetFormulaForCell(ref oTemp1);
	                                    if (!string.IsNullOrEmpty(originalFormula))
	                                    {
	                                        // Drops the first character (the = of an Excel
	                                        // formula) before the text is handed to
	                                        // GetRelatedFormula.
	                                        originalFormula = originalFormula.Substring(1);
		                                        ZeroFormulaCalculation.GetRelatedFormula(originalFormula, worksheetObj, ref relatedFormula, layoutIsHorizontal, layoutDetails_1.TablePlaceholder.StartRow.ToString());
		                                    }

                                            // A column with no formula still gets an entry,
                                            // holding an empty list.
                                            relatedFormulaDictionary.Add(i.Chr(), relatedFormula);
									}
	                            }
	                            
	                        }
	                        else
	                        {
	                            //Vertical
	
	                            for (i = layoutDetails_1.TablePlaceholder.StartRow; i <= layoutDetails_1.TablePlaceholder.EndRow; i++)
	                            {
	                                // In a vertical layout the formula is read from the table's
	                                // StartCol cell of each row, and the entry is keyed by the row
	                                // number as text.
	                                oTemp1 = worksheetObj.Range[layoutDetails_1.TablePlaceholder.StartCol + "" + i];
	
	                                relatedFormula = new List<string>();
	                                originalFormula = ZeroFormulaCalculation.GetFormulaForCell(ref oTemp1);
	                                if (!string.IsNullOrEmpty(originalFormula))
	                                {
	                                    originalFormula = originalFormula.Substring(1);
	                                    ZeroFormulaCalculation.GetRelatedFormula(originalFormula, worksheetObj, ref relatedFormula, layoutIsHorizontal, layoutDetails_1.TablePlaceholder.StartCol);
	                                }
	                                
                                    relatedFormulaDictionary.Add(i.ToString(), relatedFormula);
	                            }
							}
						}

						
						// Counts table rows that are hidden, whether they were hidden before this
						// run or are hidden by it. It is compared with the table's row count at
						// the end.
						var HiddenCount = 0;

						oTemp1 = null;

						// First pass: every table row is tested cell by cell from StartCol to
						// EndCol. The flag is reset per row, and once set it is never cleared
						// within that row.
						for(i = layoutDetails_1.TablePlaceholder.StartRow; i <= layoutDetails_1.TablePlaceholder.EndRow; i++)
						{
						    differenceObjExists = false;
						    oTemp1 = worksheetObj.Range[layoutDetails_1.TablePlaceholder.StartCol + "" + i];
						    // Rows that were already hidden are counted but not retested, so they
						    // are never marked a second time.
						    if (Convert.ToBoolean(oTemp1.EntireRow.Hidden))
						    {
						        HiddenCount = HiddenCount + 1;
                                continue;
						    }

                            for (k2 = layoutDetails_1.TablePlaceholder.StartCol.Asc(); k2 <= layoutDetails_1.TablePlaceholder.EndCol.Asc(); k2++)
                            {
                                var currentColName = k2.Chr();
                                nPrim = GetPlaceholderValue.GetPrimaryElementForCell(k2.Chr(), i, ref worksheetObj, ref layoutDetails_1, primaryPlaceholder, true);
                                if (nPrim != null)
                                {
                                    elementDetails = taxonomyManaging.GetElementDetailByHref(nPrim.ElHref);
                                    // An abstract element keeps the row in this pass, but scanning
                                    // carries on. In vertical layouts the second pass decides
                                    // again whether such rows should be hidden.
                                    if(elementDetails.IsAbstract)
                                    {
                                        differenceObjExists = true;
                                        continue;
                                    }
                                }
                                
                                oTemp1 = worksheetObj.Range[k2.Chr() + "" + i];

                                // A constant cell keeps the row only if it is non-empty. An empty
                                // constant cell says nothing, so scanning moves to the next
                                // column.
                                if (Convert.ToBoolean(oTemp1.HasFormula) == false)
                                {
                                    if (string.IsNullOrEmpty(Convert.ToString(oTemp1.Value2)) == false)
                                    {
                                        // this is primary element for sure
                                        differenceObjExists = true;
                                        break;
                                    }

                                    continue;
                                }

                                cellFormula = string.Empty;
                                // If the formula cannot be read, cellFormula stays empty. The cell
                                // then skips the locked-formula branch and is judged only by its
                                // value.
                                try
                                {
                                    cellFormula = oTemp1.Formula.ToString();
                                }
                                catch
                                {
                                }
                                
                                // Only locked formula cells are treated as computed totals. An
                                // unlocked formula cell falls through to the plain non-empty test
                                // below.
                                if (cellFormula.StartsWith("=") && Convert.ToBoolean(oTemp1.Locked))
                                {
                                    // this is a formula primary element

                                    if (string.IsNullOrEmpty(Convert.ToString(oTemp1.Value2)) == false && Convert.ToString(oTemp1.Value2) == "0")
                                    {
                                        relatedFormula2 = null;
                                        rowOrColName = "";
                                        // Horizontal layouts look up the column's formulas and
                                        // pass the row number. Vertical layouts look up the row's
                                        // formulas and pass the column letter. E.g. a cell in
                                        // column E of row 12 gives ("E", "12") or ("12", "E").
                                        if (layoutIsHorizontal)
                                        {
                                            if (relatedFormulaDictionary.ContainsKey(currentColName))
                                            {
                                                relatedFormula2 = relatedFormulaDictionary[currentColName];
                                            }

                                            rowOrColName = i.ToString();
                                        }
                                        else
                                        {
                                            if (relatedFormulaDictionary.ContainsKey(i.ToString()))
                                            {
                                                relatedFormula2 = relatedFormulaDictionary[i.ToString()];
                                            }

                                            rowOrColName = currentColName;
                                        }

                                        // A true result means the zero is backed by child data, so
                                        // the row is kept. A false result lets the scan go on to
                                        // the next column.
                                        childCellContainsValue = ZeroFormulaCalculation.CheckIfChildCellContains0(worksheetObj, relatedFormula2, rowOrColName, layoutIsHorizontal);
                                        if (childCellContainsValue)
                                        {
                                            differenceObjExists = true;
                                            break;
                                        }

                                        continue;
                                    }

                                    differenceObjExists = true;
                                    break;
                                }

                                // this is a primary element

                                if (string.IsNullOrEmpty(Convert.ToString(oTemp1.Value2)) == false)
                                {
                                    // this is primary element for sure
                                    differenceObjExists = true;
                                    break;
                                }
                            }

                            if (differenceObjExists == false)
                            {
                                // Marks the row with BCH three character codes past the layout's
                                // EndCol (an EndCol of F gives column I), then hides it.
                                worksheetObj.Range[(layoutDetails_1.EndCol.Asc() + 3).Chr() + "" + i].Value2 = "BCH";
                                worksheetObj.Range[layoutDetails_1.TablePlaceholder.StartCol + "" + i].EntireRow.Hidden = true;
                                HiddenCount = HiddenCount + 1;
                            }
                        }
                        oTemp1 = null;

                        // Second pass, for vertical layouts only. It revisits visible rows whose
                        // StartCol element is abstract, which the first pass always kept.
                        if (layoutIsHorizontal == false)
                        {
                            oTemp1 = null;

                            for (i = layoutDetails_1.TablePlaceholder.StartRow; i <= layoutDetails_1.TablePlaceholder.EndRow; i++)
                            {
                                tmpP = null;
                                var primaryMatch = new RowPrimaryElement();

                                differenceObjExists = false;
                                oTemp1 = worksheetObj.Range[layoutDetails_1.TablePlaceholder.StartCol + "" + i];
                                // Rows hidden in the first pass are skipped here without being
                                // counted again, so HiddenCount never counts a row twice.
                                if (Convert.ToBoolean(oTemp1.EntireRow.Hidden))
                                {
                                    continue;
                                }

                                primaryMatch.prel = GetPlaceholderValue.GetPrimaryElementForCell(layoutDetails_1.TablePlaceholder.StartCol, i, ref worksheetObj, ref layoutDetails_1, primaryPlaceholder, true);
                                if (primaryMatch.prel == null)
                                {
                                    continue;
                                }
                                if (primaryMatch.prel != null)
                                {

                                    elementDetails = taxonomyManaging.GetElementDetailByHref(primaryMatch.prel.ElHref);
                                    // Non-abstract rows were already settled by the first pass.
                                    if (elementDetails.IsAbstract == false)
                                    {
                                        continue;
                                    }

                                    layoutTaxonomy = new LayoutTaxonomy(layoutDetails_1);
                                    primaryElements = layoutTaxonomy.GetLeftPrimaryElements(ref worksheetObj, primaryPlaceholder);
                                    sameLevelElements = new List<PrimaryElement>();
                                    origPrimaryElement = new PrimaryElement();
                                    preserveBlankLabel = new PrimaryElement();
                                    // Collects the abstract element's siblings among the left-side
                                    // primary elements, limited to the sheet's extended link.
                                    GetSameLevelElementList(primaryElements, primaryMatch.prel, ref sameLevelElements, sheetDetails.ExtendedLink);

                                    tmpP = new Predicate<PrimaryElement>(primaryMatch.IsSameElement);
                                    // Find returns the first sibling with the same href and row,
                                    // or null if there is none.
                                    origPrimaryElement = sameLevelElements.Find(tmpP);


                                    // Fills preserveBlankLabel, whose Row is taken as the last row
                                    // covered by the abstract element's expansion.
                                    GetExpansionOfElement(origPrimaryElement, ref preserveBlankLabel);

                                    for (i2 = layoutDetails_1.TablePlaceholder.StartCol.Asc(); i2 <= layoutDetails_1.TablePlaceholder.EndCol.Asc(); i2++)
                                    {
                                        // Scans from the abstract row itself down to the
                                        // expansion's last row, in every table column. If that Row
                                        // is before the abstract row, nothing is scanned and the
                                        // row gets hidden.
                                        for (x = primaryMatch.prel.Row; x <= preserveBlankLabel.Row; x++)
                                        {
                                            oTemp1 = worksheetObj.Range[i2.Chr() + "" + x];
                                            // Rows that are already hidden, such as empty children
                                            // hidden in the first pass, do not count as content.
                                            if (Convert.ToBoolean(oTemp1.EntireRow.Hidden))
                                            {
                                                continue;
                                            }

                                            if (string.IsNullOrEmpty(Convert.ToString(oTemp1.Value2)) == false)
                                            {
                                                // this is primary element for sure
                                                differenceObjExists = true;
                                                break;
                                            }
                                        }


                                        // The inner break only leaves the row loop, so the column
                                        // loop has to be stopped here.
                                        if (differenceObjExists == true)
                                        {
                                            break;
                                        }
                                    }
                                }

                                if (differenceObjExists == false)
                                {
                                    worksheetObj.Range[(layoutDetails_1.EndCol.Asc() + 3).Chr() + "" + i].Value2 = "BCH";
                                    worksheetObj.Range[layoutDetails_1.TablePlaceholder.StartCol + "" + i].EntireRow.Hidden = true;
                                    HiddenCount = HiddenCount + 1;
                                }

                                oTemp1 = null;
							}
							oTemp1 = null;
						}

						// Compares against the table's total row count, e.g. rows 10 to 14 give 5.
						// If 2 were hidden beforehand and 3 were hidden now, the headers go too.
						if(HiddenCount == (layoutDetails_1.TablePlaceholder.EndRow - layoutDetails_1.TablePlaceholder.StartRow + 1 ))
						{
							// Each top placeholder row that is still visible gets a BCH marker and
							// is hidden.
							foreach(Placeholder temporaryPlaceholder in layoutDetails_1.TopPlaceholders())
							{
								oTemp1 = worksheetObj.Range[temporaryPlaceholder.StartCol + (""+ temporaryPlaceholder.StartRow)];
								if (Convert.ToBoolean(oTemp1.EntireRow.Hidden))
								{
									continue;
								}
								worksheetObj.Range[(layoutDetails_1.EndCol.Asc() + 3).Chr() + "" + temporaryPlaceholder.StartRow].Value2 = "BCH";
	                            oTemp1.EntireRow.Hidden = true;   
							}
							// The row just above the table's StartRow is hidden without a BCH
							// marker.
							oTemp1 = worksheetObj.Range[layoutDetails_1.TablePlaceholder.StartCol + "" + (layoutDetails_1.TablePlaceholder.StartRow - 1)];
							oTemp1.EntireRow.Hidden = true;
						}

						
					}
					
					// Selecting A1 runs once, after all layouts, and only when the sheet has
					// layouts.
					worksheetObj.Range["A1"].Select();
				}
				
	            Startup.LockAllSheets(worksheetObj.Name);
			}
		}

		/// <summary>
		/// The primary element of a row, and the test that finds the same element (same href, same
		/// row) among its siblings.
		/// </summary>
		private class RowPrimaryElement
		{
			public PrimaryElement prel;

			/// <summary>
			/// Used as the Predicate for List.Find over sameLevelElements. Matching both href and
			/// row tells apart several occurrences of the same element.
			/// </summary>
			public bool IsSameElement(PrimaryElement x)
			{
				return x.ElHref == prel.ElHref && x.Row == prel.Row;
			}
		}
	}
}
