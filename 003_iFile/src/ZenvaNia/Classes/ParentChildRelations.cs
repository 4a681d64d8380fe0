/*
 * Links table layouts on one Excel worksheet as parents and children and reads their rows. Each
 * method gets the sheet's layouts from LayoutEditorBL and the "TypeDim" entry of
 * CommonData.listCustomSheetDetails. Most of them pick the related layout from a matching
 * customization entry or, for "+" and "Parent-1" setups, from the sheet's copy tables or the
 * layout number, and then scan that layout's table rows. GetDataFromChildLayout and
 * GetDataFromParentLayout return one record per filled row with its serial number. The
 * GetDataFromDependentChildren overloads take one record and map the rows of child layouts that
 * carry that serial number to their layout names, adding the bottom row first.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using iFile.Classes;
using Excel = Microsoft.Office.Interop.Excel;

namespace ZenvaNia.Classes
{
    /// <summary>
    /// An instance is both one result row and the object the lookup methods are called on; the
    /// methods keep no state in its fields and build new instances instead.
    /// </summary>
    public class ParentChildRelations
    {
        /// <summary>
        /// Serial number read with Convert.ToInt32 from the typed column; the dependent-children
        /// lookups match child rows against this value.
        /// </summary>
        private int m_ElementSrNo;
        public int ElementSrNo
        {
            get { return this.m_ElementSrNo; }
            set { this.m_ElementSrNo = value; }
        }

        /// <summary>
        /// Worksheet row the record was read from, within the layout's StartRow..EndRow range.
        /// </summary>
        private int m_ElementRowNo;
        public int ElementRowNo
        {
            get { return this.m_ElementRowNo; }
            set { this.m_ElementRowNo = value; }
        }

        /// <summary>
        /// Raw text of the value-column cell (TypedValueParentColName when set, else
        /// TypedValueColName); it is never empty, because empty rows are skipped.
        /// </summary>
        private string m_ParentColValue;
        public string ParentColValue
        {
            get { return this.m_ParentColValue; }
            set { this.m_ParentColValue = value; }
        }

        /// <summary>
        /// Column letters of the typed column, so each record carries where its serial number came
        /// from.
        /// </summary>
        private string m_ParentTypedColName;
        public string ParentTypedColName
        {
            get { return this.m_ParentTypedColName; }
            set { this.m_ParentTypedColName = value; }
        }

        /// <summary>
        /// Picks the layout related to lytDet on the sheet and returns one record per non-empty row
        /// of it. The first lookup takes the entry that names lytDet as its ParentLayountName.
        /// Failing that, a "+" entry with parent "Parent-1" sends the lookup to the sheet's copy
        /// tables. With no selection, or a selection that is not among the sheet's layouts, the
        /// list comes back empty.
        /// </summary>
        public List<ZenvaNia.Classes.ParentChildRelations> GetDataFromChildLayout(ref Excel.Worksheet ws,
            iFile.Classes.LayoutDetails lytDet)
        {
            try
            {
                iFile.Classes.LayoutEditorBL bl = new iFile.Classes.LayoutEditorBL();
                List<ZenvaNia.Classes.ParentChildRelations> listParentChildRelations = new List<ParentChildRelations>();
                List<iFile.Classes.LayoutDetails> listLayoutDetails = bl.GetLayoutDetailsFromSheet(ws.Name, true);

                // A missing "TypeDim" entry leaves custSheet null, so the next Find throws and the
                // catch returns an empty list.
                SheetCustomization custSheet = iFile.Classes.CommonData.listCustomSheetDetails.Find(p => p.Type == "TypeDim");
                // layoutName holds the worksheet name and filters customization entries by
                // SheetName.
                string layoutName = ws.Name;

                string selectedLayoutName = string.Empty;
                // Primary case: an entry on this sheet whose ParentLayountName equals lytDet's
                // name; its LayoutName becomes the layout to read. For example, lytDet "Layout1"
                // with entry {LayoutName "Layout2", ParentLayountName "Layout1"} selects
                // "Layout2".
                CustomSheetDetails css = custSheet.listSheetRange.Find(p => p.ParentLayountName == lytDet.LayoutName && p.SheetName == layoutName);
                if (css != null)
                    selectedLayoutName = css.LayoutName;
                else
                {
                    // Fallback for sheets whose entry has a "+" in LayoutName and a parent name;
                    // only the "Parent-1" parent is handled, and any other leaves nothing
                    // selected.
                    CustomSheetDetails cs = custSheet.listSheetRange.Find(p => p.LayoutName.Contains("+") && p.SheetName == layoutName && !string.IsNullOrEmpty(p.ParentLayountName));
                    if (cs != null)
                    {
                        if (cs.ParentLayountName == "Parent-1")
                        {
                            List<CopyTable> copytables = CopyTable.getlaoutset(ws);

                            for (int i = 0; i < copytables.Count; i++)
                            {
                                CopyTable lcopytab = copytables[i];
                                // The first copy table whose layouts[2] equals lytDet's name
                                // selects its layouts[1]; css is set only on a match, and the read
                                // loop below requires it.
                                if (lcopytab.layouts[2] == lytDet.LayoutName)
                                {
                                    selectedLayoutName = lcopytab.layouts[1];
                                    css = cs;
                                    break;
                                }
                            }
                        }
                    }
                }

                // Only the layout whose name equals the selection is read, and the break after its
                // rows stops at the first such layout.
                foreach (var lyt in listLayoutDetails)
                {
                    if (selectedLayoutName == lyt.LayoutName)
                    {
                        if (css != null)
                        {
                            // Column names come from the selected layout's own entry, or else from
                            // the sheet's entry with no parent name; if neither exists the names
                            // stay empty.
                            CustomSheetDetails customSheetDetail = custSheet.listSheetRange.Find(p => p.LayoutName == lyt.LayoutName && p.SheetName == layoutName);

                            if (customSheetDetail == null)
                                customSheetDetail = custSheet.listSheetRange.Find(p => p.SheetName == layoutName && string.IsNullOrEmpty(p.ParentLayountName));

                            string hBoxTypedColName = string.Empty;
                            string hBoxTypedValueColName = string.Empty;

                            if (customSheetDetail != null)
                            {
                                hBoxTypedColName = customSheetDetail.TypedColName;

                                hBoxTypedValueColName = customSheetDetail.TypedValueColName;
                                // TypedValueParentColName, when set, replaces TypedValueColName as
                                // the column that decides which rows count and supplies
                                // ParentColValue.
                                if (!string.IsNullOrEmpty(customSheetDetail.TypedValueParentColName))
                                    hBoxTypedValueColName = customSheetDetail.TypedValueParentColName;
                            }

                            // Both ends are inclusive: StartRow 10 and EndRow 12 read rows 10, 11
                            // and 12, with cells addressed like "B10" by joining the column
                            // letters and the row number.
                            for (int row = lyt.TablePlaceholder.StartRow; row <= lyt.TablePlaceholder.EndRow; row++)
                            {
                                string elementNumberValue =
                                    ws.Range[hBoxTypedValueColName + row.ToString()].Value2.ToNullString();
                                // Rows with an empty value cell produce no record.
                                if (string.IsNullOrEmpty(elementNumberValue)) continue;
                                listParentChildRelations.Add(
                                    new ParentChildRelations()
                                    {
                                        ElementSrNo = Convert.ToInt32(ws.Range[hBoxTypedColName + row.ToString()].Value2.ToNullString()),
                                        ParentColValue = ws.Range[hBoxTypedValueColName + row.ToString()].Value2.ToNullString(),
                                        ParentTypedColName = hBoxTypedColName,
                                        ElementRowNo = row
                                    }
                                    );
                            }
                            break;
                        }
                    }
                }
                return listParentChildRelations;
            }
            catch (Exception)
            {
                // Any exception, from a missing configuration entry to an unparsable cell, yields
                // an empty list instead of reaching the caller.
                return new List<ParentChildRelations>();
            }

        }

        /// <summary>
        /// Same as GetDataFromChildLayout with the direction reversed: lytDet must have its own
        /// entry with a parent name, and that ParentLayountName is the layout read. Column choice,
        /// row scan, record contents and error handling match the child variant.
        /// </summary>
        public List<ZenvaNia.Classes.ParentChildRelations> GetDataFromParentLayout(ref Excel.Worksheet ws,
            iFile.Classes.LayoutDetails lytDet)
        {
            try
            {
                iFile.Classes.LayoutEditorBL bl = new iFile.Classes.LayoutEditorBL();
                List<ZenvaNia.Classes.ParentChildRelations> listParentChildRelations = new List<ParentChildRelations>();
                List<iFile.Classes.LayoutDetails> listLayoutDetails = bl.GetLayoutDetailsFromSheet(ws.Name, true);

                SheetCustomization custSheet = iFile.Classes.CommonData.listCustomSheetDetails.Find(p => p.Type == "TypeDim");
                string layoutName = ws.Name;

                string selectedLayoutName = string.Empty;
                // For example, the entry {LayoutName "Layout2", ParentLayountName "Layout1"} for
                // lytDet "Layout2" selects "Layout1".
                CustomSheetDetails css = custSheet.listSheetRange.Find(p => p.LayoutName == lytDet.LayoutName && p.SheetName == layoutName && !string.IsNullOrEmpty(p.ParentLayountName));
                if (css != null)
                    selectedLayoutName = css.ParentLayountName;
                else
                {
                    CustomSheetDetails cs = custSheet.listSheetRange.Find(p => p.LayoutName.Contains("+") && p.SheetName == layoutName && !string.IsNullOrEmpty(p.ParentLayountName));
                    if (cs != null)
                    {
                        string lytName = lytDet.LayoutName;
                        if (cs.ParentLayountName == "Parent-1")
                        {
                            // For "Parent-1" the layout read is the one numbered one lower, so
                            // "Layout3" becomes "Layout2". A name that is not "Layout" followed by
                            // digits makes Convert.ToInt32 throw, giving an empty result.
                            int lytNumber = Convert.ToInt32(lytName.Replace("Layout", string.Empty)) - 1;
                            selectedLayoutName = "Layout" + lytNumber.ToString();
                            css = cs;
                        }
                    }

                }

                foreach (var lyt in listLayoutDetails)
                {
                    if (selectedLayoutName == lyt.LayoutName)
                    {
                        if (css != null)
                        {
                            // Same column lookup as the child variant, keyed on the selected
                            // layout's entry.
                            CustomSheetDetails customSheetDetail = custSheet.listSheetRange.Find(p => p.LayoutName == lyt.LayoutName && p.SheetName == layoutName);

                            if (customSheetDetail == null)
                                customSheetDetail = custSheet.listSheetRange.Find(p => p.SheetName == layoutName && string.IsNullOrEmpty(p.ParentLayountName));

                            string hBoxTypedColName = string.Empty;
                            string hBoxTypedValueColName = string.Empty;

                            if (customSheetDetail != null)
                            {
                                hBoxTypedColName = customSheetDetail.TypedColName;

                                hBoxTypedValueColName = customSheetDetail.TypedValueColName;
                                if (!string.IsNullOrEmpty(customSheetDetail.TypedValueParentColName))
                                    hBoxTypedValueColName = customSheetDetail.TypedValueParentColName;
                            }

                            for (int row = lyt.TablePlaceholder.StartRow; row <= lyt.TablePlaceholder.EndRow; row++)
                            {
                                string elementNumberValue =
                                    ws.Range[hBoxTypedValueColName + row.ToString()].Value2.ToNullString();
                                if (string.IsNullOrEmpty(elementNumberValue)) continue;
                                listParentChildRelations.Add(
                                     new ParentChildRelations()
                                     {
                                         ElementSrNo = Convert.ToInt32(ws.Range[hBoxTypedColName + row.ToString()].Value2.ToNullString()),
                                         ParentColValue = ws.Range[hBoxTypedValueColName + row.ToString()].Value2.ToNullString(),
                                         ParentTypedColName = hBoxTypedColName,
                                         ElementRowNo = row
                                     }
                                     );
                            }
                            break;
                        }
                    }
                }
                return listParentChildRelations;
            }
            catch (Exception)
            {
                return new List<ParentChildRelations>();
            }
        }

        /// <summary>
        /// Scans every layout on the sheet whose entry names a parent for rows whose parent-typed
        /// column holds parentExposure.ElementSrNo, and returns them as row number to layout name.
        /// Each such layout is appended to childLayout whether or not it has matching rows, and the
        /// list is not cleared first. Exceptions are not caught here.
        /// </summary>
        public Dictionary<int, string> GetDataFromDependentChildren(ref Excel.Worksheet ws, ParentChildRelations parentExposure, ref List<iFile.Classes.LayoutDetails> childLayout)
        {
            Dictionary<int, string> dictChildRows = new Dictionary<int, string>();
            iFile.Classes.LayoutEditorBL bl = new iFile.Classes.LayoutEditorBL();
            List<ZenvaNia.Classes.ParentChildRelations> listParentChildRelations = new List<ParentChildRelations>();
            List<iFile.Classes.LayoutDetails> listLayoutDetails = bl.GetLayoutDetailsFromSheet(ws.Name, true);

            SheetCustomization custSheet = iFile.Classes.CommonData.listCustomSheetDetails.Find(p => p.Type == "TypeDim");
            string layoutName = ws.Name;

            foreach (var lyt in listLayoutDetails)
            {
                // Any entry for this layout with a non-empty parent name marks it as a child
                // layout.
                if (custSheet.listSheetRange.Find(p => p.LayoutName == lyt.LayoutName && p.SheetName == layoutName && !string.IsNullOrEmpty(p.ParentLayountName)) != null)
                {
                    childLayout.Add(lyt);

                    // This Find drops the parent-name condition, so when one layout has several
                    // entries it returns the first one, which may differ from the entry matched
                    // above.
                    string parentTypedColName = custSheet.listSheetRange.Find(p => p.LayoutName == lyt.LayoutName && p.SheetName == layoutName).ParentTypedColName;

                    for (int row = lyt.TablePlaceholder.StartRow; row <= lyt.TablePlaceholder.EndRow; row++)
                    {
                        // .Text is the cell's displayed text, so number formatting matters: "12"
                        // parses, while a display like "1,200" fails Int32.TryParse and the row is
                        // skipped.
                        string elementNumberValue =
                            ws.Range[parentTypedColName + row.ToString()].Text.ToNullString();

                        if (string.IsNullOrEmpty(elementNumberValue)) continue;

                        int elementNumber = -1;
                        if (Int32.TryParse(elementNumberValue, out elementNumber))
                        {
                            // Rows are dictionary keys, so reaching the same row twice would make
                            // Add throw ArgumentException.
                            if (elementNumber == parentExposure.ElementSrNo)
                                dictChildRows.Add(row, lyt.LayoutName);
                        }
                    }
                }
            }

            Dictionary<int, string> dictChildRowsOrdered = new Dictionary<int, string>();

            if (dictChildRows.Count > 0)
            {
                // Rebuilds the map by adding entries from highest row to lowest; matches at rows
                // 14, 9 and 21 are inserted as 21, 14, 9.
                foreach (KeyValuePair<int, string> pair in dictChildRows.OrderByDescending(p => p.Key))
                {
                    dictChildRowsOrdered.Add(pair.Key, pair.Value);
                }
            }

            return dictChildRowsOrdered;
        }

        /// <summary>
        /// Variant scoped to one parent layout. It finds the single layout that parentLyt leads to,
        /// appends it to childLayout, and returns that layout's rows whose parent-typed column
        /// equals parentExposure.ElementSrNo, highest row first. The entry naming parentLyt as
        /// ParentLayountName is tried first, then the "Parent-1" copy-table mapping. If neither
        /// applies, the result is empty and childLayout is unchanged.
        /// </summary>
        public Dictionary<int, string> GetDataFromDependentChildren(ref Excel.Worksheet ws, ParentChildRelations parentExposure, ref List<iFile.Classes.LayoutDetails> childLayout, iFile.Classes.LayoutDetails parentLyt)
        {
            Dictionary<int, string> dictChildRows = new Dictionary<int, string>();
            iFile.Classes.LayoutEditorBL bl = new iFile.Classes.LayoutEditorBL();
            List<ZenvaNia.Classes.ParentChildRelations> listParentChildRelations = new List<ParentChildRelations>();
            List<iFile.Classes.LayoutDetails> listLayoutDetails = bl.GetLayoutDetailsFromSheet(ws.Name, true);

            SheetCustomization custSheet = iFile.Classes.CommonData.listCustomSheetDetails.Find(p => p.Type == "TypeDim");
            string layoutName = ws.Name;
            string selectedLayout = string.Empty;

            CustomSheetDetails customSheetDetail = null;


            customSheetDetail = custSheet.listSheetRange.Find(p => p.ParentLayountName == parentLyt.LayoutName && p.SheetName == layoutName);

            if (customSheetDetail == null)
            {
                // The copy-table mapping runs the opposite way to GetDataFromChildLayout: the
                // table whose layouts[1] equals parentLyt's name selects its layouts[2] as the
                // layout to scan.
                CustomSheetDetails cs = custSheet.listSheetRange.Find(p => p.ParentLayountName == "Parent-1" && p.SheetName == layoutName);

                if (cs != null)
                {
                    List<CopyTable> copytables = CopyTable.getlaoutset(ws);

                    for (int i = 0; i < copytables.Count; i++)
                    {
                        CopyTable lcopytable = copytables[i];
                        if (lcopytable.layouts[1] == parentLyt.LayoutName)
                        {
                            customSheetDetail = cs;
                            selectedLayout = lcopytable.layouts[2];
                            break;
                        }
                    }
                }
            }
            else
            {
                selectedLayout = customSheetDetail.LayoutName;
            }

            if (customSheetDetail != null)
            {
                foreach (var lyt in listLayoutDetails)
                {
                    if (selectedLayout == lyt.LayoutName)
                    {

                        {
                            childLayout.Add(lyt);

                            // The column comes from the first entry on this sheet that has any
                            // parent name, not from customSheetDetail.
                            string parentTypedColName = custSheet.listSheetRange.Find(p => !string.IsNullOrEmpty(p.ParentLayountName) && p.SheetName == layoutName).ParentTypedColName;

                            for (int row = lyt.TablePlaceholder.StartRow; row <= lyt.TablePlaceholder.EndRow; row++)
                            {
                                string elementNumberValue =
                                    ws.Range[parentTypedColName + row.ToString()].Text.ToNullString();

                                // Skipping, matching and the descending reorder below work as in
                                // the three-argument overload.
                                if (string.IsNullOrEmpty(elementNumberValue)) continue;

                                int elementNumber = -1;
                                if (Int32.TryParse(elementNumberValue, out elementNumber))
                                {
                                    if (elementNumber == parentExposure.ElementSrNo)
                                        dictChildRows.Add(row, lyt.LayoutName);
                                }
                            }
                        }

                    }

                }
            }

            Dictionary<int, string> dictChildRowsOrdered = new Dictionary<int, string>();

            if (dictChildRows.Count > 0)
            {
                foreach (KeyValuePair<int, string> pair in dictChildRows.OrderByDescending(p => p.Key))
                {
                    dictChildRowsOrdered.Add(pair.Key, pair.Value);
                }
            }

            return dictChildRowsOrdered;
        }
    }
}
