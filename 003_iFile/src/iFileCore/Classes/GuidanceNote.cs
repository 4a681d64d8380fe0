/*
 * Marks worksheet cells with an "[i]" hyperlink wherever a guidance note exists for the primary
 * element shown beside them. For each layout of the sheet, the orientation of the "#PRIM#"
 * placeholder picks the scan. A horizontal table is read along its top primary row, with markers
 * placed in the row just above the table. A vertical table is read down its left primary column,
 * with markers placed in the reference column. Each cell value becomes a key of element id, ELR
 * code and label role, which is looked up in CommonData._GUIDANCENOTESELEMENT.
 */
using System;
using Microsoft.Office.Interop.Excel;

namespace iFile.iFileCore.Classes
{
    class GuidanceNote
    {
        /// <summary>
        /// Every marker link gets this screen tip, and its cell shows the Hyperlink text.
        /// </summary>
        public const string HyperlinkToolTip = "GuidanceNotes";
        public const string Hyperlink = "[i]";

        public void SetNotes(Microsoft.Office.Interop.Excel.Worksheet ws, SheetDetails sht)
        {
            // Nothing is marked when the sheet details or their layouts are null.
            if ((sht != null) && (sht.Layouts != null))
            {
                if (ws.Name != iFileCustom.Classes.Constant.WorkBookSheetNames.FilingInformation)
                {
                    LayoutEditorBL layoutEditor = new LayoutEditorBL();

                    foreach (LayoutDetails layout in sht.Layouts)
                    {
                        // The orientation comes from the "#PRIM#" placeholder chosen by precedence
                        // and decides which branch below runs.
                        Placeholder primPH = layout.GetPrecedencePlaceholder("#PRIM#");
                        bool isHorPH = layout.IsPlaceholderHorizontal(primPH);

                        TaxonomyLoader.TaxonomyManaging taxonomyManaging = new TaxonomyLoader.TaxonomyManaging();
                        TaxonomyLoader.TaxonomyManaging.ExtendedLink extendedLink = taxonomyManaging.GetExtendedLinkByPresRoleUri(sht.ExtendedLink);

                        // The ELR code is the title up to and including its first ']', so "[100]
                        // Balance" gives "[100]". A title with no ']' makes IndexOf return -1,
                        // which gives an empty code.
                        string ELRcode = extendedLink.Title.Substring(0, extendedLink.Title.IndexOf(']') + 1);

                        string InNotesMappingLabelRole = "";

                        // If table is horizontal
                        if (isHorPH)
                        {
                            int startRow = layout.GetTopPrimaryRow();
                            // Markers go one row above the table, so a table starting at row 10
                            // gets its markers in row 9.
                            int endRow = layout.TablePlaceholder.StartRow - 1;

                            // Columns are walked as character codes from StartCol to EndCol
                            // inclusive, and Chr turns each code back into a column reference.
                            for (int colCounter = ExtensionMethods.Asc(layout.TablePlaceholder.StartCol); colCounter <= ExtensionMethods.Asc(layout.TablePlaceholder.EndCol); colCounter += 1)
                            {
                                Range rg = (Range)ws.Range[ExtensionMethods.Chr(colCounter) + startRow.ToString()];
                                // Empty label cells are skipped, so they never get a marker.
                                if (!(rg.Value2 == null))
                                {
                                    InNotesMappingLabelRole = "";
                                    PrimaryElement elPrim = new PrimaryElement();
                                    elPrim.SetElHrfLabRol(Convert.ToString(rg.Value2));


                                    // The role "label" is renamed to "standard label" for the key.
                                    // Every other role is used as ElrPart returns it.
                                    if (ExtensionMethods.ElrPart(elPrim.LabelRole) == "label")
                                    {
                                        InNotesMappingLabelRole = "standard label";
                                    }
                                    else
                                    {
                                        InNotesMappingLabelRole = ExtensionMethods.ElrPart(elPrim.LabelRole);
                                    }
                                    // For element id E, ELR code "[100]" and the standard role,
                                    // the key is "E_[100]_standard label".
                                    string elementid = ExtensionMethods.ElementId(elPrim.ElHref) + "_" + ELRcode + "_" + InNotesMappingLabelRole;

                                    if (IsGuidanceNotePresent(elementid))
                                    {
                                        Range colRg1 = (Range)ws.Range[ExtensionMethods.Chr(colCounter) + (endRow).ToString()];
                                        // Address and SubAddress are empty, so the link is only a
                                        // visible marker with a tooltip.
                                        ws.Hyperlinks.Add(Anchor: colRg1, Address: string.Empty, SubAddress: string.Empty, ScreenTip: GuidanceNote.HyperlinkToolTip, TextToDisplay: GuidanceNote.Hyperlink);
                                        colRg1.VerticalAlignment = XlVAlign.xlVAlignCenter;
                                    }
                                }
                            }
                        }
                        else
                        {
                            string leftCol = layout.GetLeftPrimaryCol();
                            string refrenceCol = layout.GetReferenceCol();

                            // In a vertical table, rows StartRow through EndRow inclusive are read
                            // from the left primary column, and a marker goes in the reference
                            // column of the same row.
                            for (int rowCounter = layout.TablePlaceholder.StartRow; rowCounter <= layout.TablePlaceholder.EndRow; rowCounter += 1)
                            {
                                Range rg = (Range)ws.Range[leftCol + rowCounter.ToString()];
                                if (!(rg.Value2 == null))
                                {
                                    InNotesMappingLabelRole = "";
                                    PrimaryElement elPrim = new PrimaryElement();
                                    elPrim.SetElHrfLabRol(Convert.ToString(rg.Value2));

                                    if (ExtensionMethods.ElrPart(elPrim.LabelRole) == "label")
                                    {
                                        InNotesMappingLabelRole = "standard label";
                                    }
                                    else
                                    {
                                        InNotesMappingLabelRole = ExtensionMethods.ElrPart(elPrim.LabelRole);
                                    }
                                    string elementid = ExtensionMethods.ElementId(elPrim.ElHref) + "_" + ELRcode + "_" + InNotesMappingLabelRole;

                                    if (IsGuidanceNotePresent(elementid))
                                    {
                                        Range colRg1 = (Range)ws.Range[refrenceCol + rowCounter.ToString()];
                                        ws.Hyperlinks.Add(Anchor: colRg1, Address: string.Empty, SubAddress: string.Empty, ScreenTip: GuidanceNote.HyperlinkToolTip, TextToDisplay: GuidanceNote.Hyperlink);
                                        colRg1.HorizontalAlignment = XlHAlign.xlHAlignCenter;


                                    }
                                }
                            }
                        }
                    }
                    ((Range)ws.Range["C1"]).EntireColumn.ColumnWidth = 3;
                }
            }
        }

        /// <summary>
        /// True only when the key, built exactly as above, is in the shared guidance-note element
        /// collection.
        /// </summary>
        private bool IsGuidanceNotePresent(string elementid)
        {
            if (CommonData._GUIDANCENOTESELEMENT.Contains(elementid))
                return true;
            else
                return false;
        }

    }
}
